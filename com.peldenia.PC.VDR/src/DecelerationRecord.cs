/*
 * Float record reported under MsgID.DECELERATION. Comparison, export and validation all come
 * unchanged from FloatRecord and VDRecordBase.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class DecelerationRecord : FloatRecord
    {
        public DecelerationRecord(DateTime recordTime, float recordValue) : base(recordTime, recordValue)
        {
        }

        public override MsgID MsgID
        {
            get { return MsgID.DECELERATION; }
        }
    }
}
