using System;
using System.Collections.Generic;
using System.Linq;

namespace com.peldenia.PC.VDR.Viewer
{
    public static partial class Aggregate
    {
        /// <summary>
        /// Counts the switches into targetState of msgID over the snapshots; a snapshot without
        /// records is a record break, which ends the current state.
        /// </summary>
        private static int countBoolRecordSwitches(List<VDRecordCache.Snapshot> snapshots, MsgID msgID, bool targetState)
        {
            return countBoolRecordSwitches(snapshots.Select(val => val.Records.Count == 0 ?
                !targetState : ((IVDRecord<bool>)val.Records[msgID]).RecordValue).ToList(), targetState);
        }

        /// <summary>
        /// By minute, the state of msgID at half past the minute: the last snapshot of the minute
        /// at or before :30. Null when that snapshot does not hold the message.
        /// </summary>
        public static Dictionary<int, bool?> CalculateStateAtHalfMinute(IEnumerable<VDRecordCache.Snapshot> iter, MsgID msgID)
        {
            return atHalfMinute(iter).ToDictionary(val => val.DateTime.Minute, val => val.Records.ContainsKey(msgID) ?
                ((IVDRecord<bool>)val.Records[msgID]).RecordValue : (bool?)null);
        }

        /// <summary>
        /// By minute, the seats in violation at half past the minute (occupied and unbuckled in the
        /// last snapshot of the minute at or before :30).
        /// </summary>
        public static Dictionary<int, int> CountViolationsAtHalfMinute(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            return atHalfMinute(iter).ToDictionary(val => val.DateTime.Minute, val => val.Records.Values.OfType<SeatStateRecord>()
                .Count(seat => seat.RecordValue == SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED));
        }

        private static IEnumerable<VDRecordCache.Snapshot> atHalfMinute(IEnumerable<VDRecordCache.Snapshot> iter)
        {
            return iter.Where(val => val.DateTime.Second <= 30)
                .GroupBy(val => val.DateTime.Minute)
                .Select(minute => minute.Last());
        }

        /// <summary>
        /// The distance driven: each snapshot's speed held for one second, in miles or kilometres
        /// as the speeds are.
        /// </summary>
        public static float CalculateDistance(this IEnumerable<VDRecordCache.Snapshot> iter)
        {
            return iter.Where(val => val.Records.ContainsKey(MessageIDs.SpeedMessageID))
                .Sum(val => ((IVDRecord<float>)val.Records[MessageIDs.SpeedMessageID]).RecordValue) / 3600f;
        }
    }
}
