/*
 * Boolean record reported under MsgID.SERVICEBRAKE. The public static wrapper exposes BoolRecord's
 * Engaged/Disengaged mapping for values that have no record around them.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class ServiceBrakeRecord : BoolRecord
    {
        public ServiceBrakeRecord(DateTime recordTime, bool recordValue) : base(recordTime, recordValue)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.SERVICEBRAKE; }
        }

        public new static string GetExportFormatValue(bool value)
        {
            return BoolRecord.GetExportFormatValue(value);
        }
    }
}
