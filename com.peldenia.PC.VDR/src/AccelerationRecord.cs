/*
 * Float record reported under MsgID.ACCELERATION. Comparison, export and validation all come
 * unchanged from FloatRecord and VDRecordBase.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public sealed class AccelerationRecord : FloatRecord
    {
        public AccelerationRecord(DateTime recordTime, float recordValue) : base(recordTime, recordValue)
        {
        }
       
        public override MsgID MsgID
        {
            get { return MsgID.ACCELERATION; }
        }
    }
}
