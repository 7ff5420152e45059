/*
 * Records one seat's occupancy and belt state, and the MsgID itself identifies the seat, from
 * SEAT_STATE_00 through SEAT_STATE_13. The value exports as readable text. Sorting breaks time
 * ties by MsgID, so seats recorded at one instant come out in seat order.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class SeatStateRecord : VDRecordBase<SeatStateRecord.SeatState>
    {
        /// <summary>
        /// Bit 0 of the byte marks the seat occupied and bit 1 marks it buckled, so 3 is occupied
        /// and buckled. The serializer writes this byte in hex.
        /// </summary>
        public enum SeatState : byte
        {
            UNOCCUPIED_UNBUCKLED = 0,
            UNOCCUPIED_BUCKLED = 2,
            OCCUPIED_UNBUCKLED = 1,
            OCCUPIED_BUCKLED = 3
        }

        private MsgID _msgID;

        public SeatStateRecord(DateTime recordTime, SeatStateRecord.SeatState recordValue, MsgID msgID)
            : base(recordTime, recordValue)
        {
            // Range check on the numeric MsgID, inclusive at both ends. Anything outside throws,
            // so every instance holds a seat MsgID.
            if (msgID > MsgID.SEAT_STATE_13 || msgID < MsgID.SEAT_STATE_00)
            {
                throw new InvalidOperationException("SeatStateRecord constructor called with message ID " + (UInt16)msgID);
            }

            _msgID = msgID;
        }

        /// <summary>
        /// Adds the index to SEAT_STATE_00's number, so index 0 gives SEAT_STATE_00. A sum beyond
        /// SEAT_STATE_13 is rejected by the other constructor.
        /// </summary>
        public SeatStateRecord(DateTime recordTime, SeatStateRecord.SeatState recordValue, UInt16 seatIndex)
            : this(recordTime, recordValue, (MsgID)Enum.ToObject(typeof(MsgID), (UInt16)MsgID.SEAT_STATE_00 + seatIndex))
        {
        }

        public override MsgID MsgID
        {
            get { return _msgID; }
        }

        public new static string GetExportFormatValue(SeatStateRecord.SeatState value)
        {
            // Byte values with no SeatState member, such as 4, get through BuildVDRecord but throw
            // NotImplementedException here.
            switch (value)
            {
                case SeatState.UNOCCUPIED_UNBUCKLED:
                    return "Vacant/Unbuckled";
                    
                case SeatState.UNOCCUPIED_BUCKLED:
                    return "Vacant/Buckled";
                    
                case SeatState.OCCUPIED_UNBUCKLED:
                    return "Seated/Unbuckled";

                case SeatState.OCCUPIED_BUCKLED:
                    return "Seated/Buckled";

                default:
                    throw new NotImplementedException("SeatStateRecord.GetExportFormatValue is not implemented for value " + value);
            }
        }

        public override string ExportFormatValue { get { return GetExportFormatValue(RecordValue); } }

        public override int CompareTo(IVDRecord other)
        {
            int result = base.CompareTo(other);

            // SEAT_STATE records of the same time are sorted by their seat index; the same seat
            // compares equal.
            if (result == 0 && other is SeatStateRecord)
                return (MsgID > other.MsgID ? 1 : MsgID < other.MsgID ? -1 : 0);

            return result;
        }
    }
}
