/*
 * Float record reported under MsgID.ENGINERPM. Its value has its own validation range.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class EngineRPMRecord : FloatRecord
    {
        public EngineRPMRecord(DateTime recordTime, float recordValue) : base(recordTime, recordValue)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.ENGINERPM; }
        }

        protected override bool ValidateRecordValue()
        {
            // Passes from 0 through 8031.875 inclusive. A negative reading, a larger reading or
            // NaN fails, because every comparison with NaN is false.
            return (RecordValue >= 0 && RecordValue.CompareTo(8031.875f) <= 0);
        }
    }
}
