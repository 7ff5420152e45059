/*
 * Base for on/off records. It stores a bool through VDRecordBase<bool>, exports it as
 * Engaged/Disengaged text, and builds filter predicates over the value. Subclasses supply only the
 * MsgID and make the protected export mapping public.
 */
using System;
using System.Linq.Expressions;

namespace com.peldenia.PC.VDR
{
    public abstract class BoolRecord : VDRecordBase<bool>
    {
        protected BoolRecord(DateTime recordTime, bool recordValue) : base(recordTime, recordValue)
        {
        }

        #region BoolRecord specific members.

        /// <summary>
        /// Returns a delegate that can be used to compare the RecordValue of an IVDRecord&lt;bool&gt; against the specified boolean.
        /// </summary>
        protected static Func<IVDRecord<bool>, bool> GetValueComparisonDelegate(ExpressionType binaryType, bool rightOperand)
        {
            // Only equality tests apply to a bool, so any other ExpressionType, such as LessThan,
            // throws.
            switch (binaryType)
            {
                case ExpressionType.Equal:      return record => record.RecordValue.Equals(rightOperand);
                case ExpressionType.NotEqual:   return record => (!record.RecordValue.Equals(rightOperand));
                default:                        throw new Exception(binaryType.ToString() + " is an invalid ExpressionType for GetValueComparisonDelegate.");
            }
        }

        /// <summary>
        /// Protected so that each subclass can expose it publicly through a new static wrapper.
        /// True gives Engaged and false gives Disengaged.
        /// </summary>
        protected static string GetExportFormatValue(bool value)
        {
            return (value ? "Engaged" : "Disengaged");
        }

        public override string ExportFormatValue { get { return GetExportFormatValue(RecordValue); } }

        #endregion
    }
}
