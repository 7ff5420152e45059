/*
 * Float record reported under MsgID.VSPEED. BuildVDRecord scales its value to the configured unit
 * system before construction.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class VehicleSpeedRecord : FloatRecord
    {
        public VehicleSpeedRecord(DateTime recordTime, float recordValue) : base(recordTime, recordValue)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.VSPEED; }
        }

        protected override bool ValidateRecordValue()
        {
            // Passes from 0 through 250.996 inclusive, and NaN fails because both comparisons are
            // false.
            return (RecordValue >= 0 && RecordValue.CompareTo(250.996f) <= 0);
        }
    }
}
