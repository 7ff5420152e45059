/*
 * Float record reported under MsgID.THROTTLE. It holds a fraction and exports it as a percentage.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class EngineThrottleRecord : FloatRecord
    {
        public EngineThrottleRecord(DateTime recordTime, float recordValue) : base(recordTime, recordValue)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.THROTTLE; }
        }

        protected override bool ValidateRecordValue()
        {
            // Inclusive range 0 to 1. For example, 1.2 fails, and NaN fails because both
            // comparisons are false.
            return (RecordValue >= 0 && RecordValue <= 1);
        }

        public new static string GetExportFormatValue(float value)
        {
            // Multiplies by 100 and formats in the current culture, so 0.25 exports as 25. The CSV
            // serializer still writes the raw fraction.
            return (value * 100).ToString();
        }

        public override string ExportFormatValue { get { return GetExportFormatValue(RecordValue); } }
    }
}
