/*
 * Counts seat-belt violations per seat from a time-ordered sequence of snapshots. Analyze keeps
 * one _seatCompliance per seat, keyed by the record's MsgID, and adds up the seconds spent
 * occupied and unbuckled and the seconds spent out of that state. The reset helper clears that
 * state and is used on an empty snapshot, on the debounce path and when a seat is first seen. The
 * returned dictionary holds only seats that appeared in at least one SeatStateRecord.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;

namespace com.peldenia.PC.VDR.Viewer
{
    public static class SeatViolations
    {
        #region Methods (2) 

        /// <summary>
        /// For each seat with data: -1 when it was never occupied, else the number of violations.
        /// A violation is the seat occupied and unbuckled for longer than
        /// FormVDRMain.OCCUPIED_THRESHOLD_SECONDS (TIMER); leaving that state resets the seat only
        /// once it has lasted DEBOUNCE_THRESHOLD_SECONDS, so short flips do not (BOUNCE). A record
        /// break resets every seat.
        /// </summary>
        public static Dictionary<MsgID, int> Analyze(IEnumerable<VDRecordCache.Snapshot> snapshots)
        {
            // Per-seat running state; it lives only for this call.
            Dictionary<MsgID, _seatCompliance> seats = new Dictionary<MsgID, _seatCompliance>();
            Dictionary<MsgID, int> violations = new Dictionary<MsgID, int>();

            foreach (VDRecordCache.Snapshot snapshot in snapshots)
            {
                if (snapshot.Records.Count == 0)
                {
                    // Only seats already seen are reset; a seat first met after the break starts
                    // fresh anyway.
                    foreach (_seatCompliance seat in seats.Values)
                        reset(seat, snapshot.DateTime);
                    continue;
                }

                foreach (SeatStateRecord record in snapshot.Records.Values.OfType<SeatStateRecord>())
                {
                    _seatCompliance seat;
                    if (!seats.TryGetValue(record.MsgID, out seat))
                    {
                        // The list starts with one zero entry because reset reads Last(), which
                        // throws on an empty list.
                        seat = new _seatCompliance() { timeToCompliance = new List<TimeSpan>() { TimeSpan.Zero } };
                        reset(seat, snapshot.DateTime);
                        seats.Add(record.MsgID, seat);
                        violations.Add(record.MsgID, 0);
                    }

                    // Seconds since this seat's previous record, truncated to int. It is zero
                    // right after a reset, so the gap across a record break is not counted.
                    // Snapshots must be in ascending time or this goes negative. Example:
                    // unbuckled records at 0, 10 and 20 s give elapsed values of 0, 10 and 10 and
                    // an occupiedTimer of 20.
                    int elapsed = seat.wasReset ? 0 : (int)(snapshot.DateTime - seat.lastTime).TotalSeconds;
                    seat.wasReset = false;
                    seat.lastTime = snapshot.DateTime;
                    seat.lastState = record.RecordValue;
                    if (record.RecordValue == SeatStateRecord.SeatState.OCCUPIED_BUCKLED || record.RecordValue == SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED)
                        seat.wasEverInUse = true;

                    // A violation is counted once, when occupiedTimer first exceeds the threshold.
                    // While inViolation, further unbuckled seconds go into the current
                    // timeToCompliance entry instead of adding more violations. Any unbuckled
                    // record clears the bounce timer.
                    if (record.RecordValue == SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED)
                    {
                        seat.bounceTimer = 0;
                        seat.occupiedTimer += elapsed;
                        if (seat.inViolation)
                        {
                            int last = seat.timeToCompliance.Count - 1;
                            seat.timeToCompliance[last] = seat.timeToCompliance[last].Add(TimeSpan.FromSeconds(elapsed));
                        }
                        else if (seat.occupiedTimer > FormVDRMain.OCCUPIED_THRESHOLD_SECONDS)
                        {
                            seat.inViolation = true;
                            violations[record.MsgID]++;
                        }
                    }
                    else if (seat.occupiedTimer > 0)
                    {
                        // Other states only matter once unbuckled time has built up; with
                        // occupiedTimer at 0 nothing changes. Example: if
                        // DEBOUNCE_THRESHOLD_SECONDS were 5, buckled records 3 s apart would make
                        // bounceTimer 3 and then 6, and the seat would reset at the second record.
                        seat.bounceTimer += elapsed;
                        if (seat.bounceTimer >= FormVDRMain.DEBOUNCE_THRESHOLD_SECONDS)
                            reset(seat, snapshot.DateTime);
                    }
                }
            }

            foreach (KeyValuePair<MsgID, _seatCompliance> seat in seats)
            {
                // A count of -1 marks a seat never seen occupied. Its count would be 0 anyway,
                // since only an unbuckled record can raise it and that record also sets
                // wasEverInUse.
                if (!seat.Value.wasEverInUse)
                    violations[seat.Key] = -1;
            }
            return violations;
        }

        private static void reset(_seatCompliance targetSeat, DateTime recordTime)
        {
            targetSeat.wasReset = true;

                    targetSeat.bounceTimer = 0;
                    targetSeat.occupiedTimer = 0;
                    targetSeat.inViolation = false;
                    targetSeat.lastTime = new DateTime(recordTime.Ticks);
                    // A new zero entry opens the next compliance span only when the current one
                    // holds time, so repeated resets don't stack zero entries.
                    if (targetSeat.timeToCompliance.Last().TotalSeconds > 0)
                    {
                        // when there have been some violations recorded, but we are clear and now resetting
                        targetSeat.timeToCompliance.Add(new TimeSpan(0,0,0)); // but we will not record 0 as a
                        // reportable value, we simply need a new timespan to compare to.
                    }
        }
        #endregion Methods 

        #region Nested Classes (3) 

        private class _seatCompliance
        {
            public int bounceTimer;
            public int occupiedTimer;
            public bool inViolation;
            public DateTime lastTime;
            public SeatStateRecord.SeatState lastState;
            public bool wasEverInUse;
            public bool wasReset;
            public List<TimeSpan> timeToCompliance;

            public float avgComplianceTimeInSeconds
            {
                get
                {
                    float totalSeconds = (float)timeToCompliance.Sum(val => val.TotalSeconds);
                    // Zero entries are left out of the average. When no entry is positive this is
                    // 0/0, which gives NaN for a float.
                    int nonZeroCount = timeToCompliance.Where(val => val.TotalSeconds > 0).Count();
                    return totalSeconds / nonZeroCount;
                }
            }

            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(" btimer:" + bounceTimer.ToString());
                sb.Append(" otimer:" + occupiedTimer.ToString());
                sb.Append(" v:" + inViolation.ToString());
                return sb.ToString();
            }
        }

        public struct result
        {
            public int violationCount;
            public float timeToCompliance;

            public result(int violationCountArg, float timeToComplianceArg)
            {
                violationCount = violationCountArg;
                timeToCompliance = timeToComplianceArg;
            }
        }

        public enum VIOLATION_TYPE
        {
            TIMER,
            BOUNCE,
            UNOCC_BUCK
        }

        #endregion Nested Classes 
    }
}
