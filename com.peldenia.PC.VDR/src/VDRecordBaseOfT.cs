/*
 * Typed middle layer that stores one immutable value of struct type T beside the time and MsgID
 * from VDRecordBase. It exposes the value through IVDRecord<T> for the Bool, Float and SeatState
 * record families.
 */
using System;
using System.Linq.Expressions;

namespace com.peldenia.PC.VDR
{
    public abstract class VDRecordBase<T> : VDRecordBase, IVDRecord<T> where T : struct
    {
        private T _recordValue;

        protected VDRecordBase(DateTime recordTime, T recordValue) : base(recordTime)
        {
            _recordValue = recordValue;
        }

        #region IVDRecord<T> implementation.

        public T RecordValue
        {
            get { return _recordValue; }
        }

        #endregion

        public override string ToString()
        {
            string str = "";
            // ToLongTimeString gives only the time of day, formatted in the current culture, so
            // the date is absent from this text.
            str += "Time: " + RecordTime.ToLongTimeString();
            str += " Type: " + MsgID;
            str += " Value: " + RecordValue;
            return str;
        }
    }
}
