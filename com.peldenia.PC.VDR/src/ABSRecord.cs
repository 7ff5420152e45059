/*
 * Boolean record reported under MsgID.ABS. Its value exports as BoolRecord's Engaged/Disengaged
 * text, and the static wrapper makes that mapping public.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class ABSRecord : BoolRecord
    {
        public ABSRecord(DateTime recordTime, bool recordValue) : base(recordTime, recordValue)
        {
        }

        public new static string GetExportFormatValue(bool value)
        {
            return BoolRecord.GetExportFormatValue(value);
        }

        public override MsgID MsgID
        {
            get { return MsgID.ABS; }
        }
    }
}
