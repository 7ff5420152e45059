/*
 * Boolean record reported under MsgID.PARKBRAKE. The public static wrapper exposes BoolRecord's
 * Engaged/Disengaged mapping for values that have no record around them.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class ParkBrakeRecord : BoolRecord
    {
        public ParkBrakeRecord(DateTime recordTime, bool recordValue) : base(recordTime, recordValue)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.PARKBRAKE; }
        }

        public new static string GetExportFormatValue(bool value)
        {
            return BoolRecord.GetExportFormatValue(value);
        }
    }
}
