/*
 * Describes a timestamped recorder record tagged with a MsgID and export text; the generic form
 * adds a value-type payload.
 */
using System;

namespace com.peldenia.PC.VDR
{
    public interface IVDRecord : IComparable<IVDRecord>
    {
        DateTime RecordTime
        {
            get;
        }

        MsgID MsgID
        {
            get;
        }

        string ExportFormatValue
        {
            get;
        }
    }

    public interface IVDRecord<T> : IVDRecord
        where T : struct
    {
        T RecordValue
        {
            get;
        }
    }
}
