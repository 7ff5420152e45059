/*
 * Base for numeric records. It stores a float through VDRecordBase<float>, builds predicates that
 * compare the value with a threshold, and exports the value as current-culture text. Subclasses
 * supply the MsgID and may override validation or export.
 */
using System;
using System.Linq.Expressions;

namespace com.peldenia.PC.VDR
{
    public abstract class FloatRecord : VDRecordBase<float>
    {
        protected FloatRecord(DateTime recordTime, float recordValue) : base(recordTime, recordValue)
        {
        }

        /// <summary>
        /// Returns a delegate that can be used to compare the RecordValue of an IVDRecord&lt;float&gt; against the specified float.
        /// </summary>
        public static Func<IVDRecord<float>, bool> GetValueComparisonDelegate(ExpressionType binaryType, float rightOperand)
        {
            // The record value is the left operand, so GreaterThan with 50 keeps records whose
            // value is above 50. Equal uses float.Equals, which matches NaN to NaN, while the
            // ordered cases are all false for NaN. Unsupported types such as AndAlso throw.
            switch (binaryType)
            {
                case ExpressionType.Equal:              return record => record.RecordValue.Equals(rightOperand);
                case ExpressionType.NotEqual:           return record => (!record.RecordValue.Equals(rightOperand));
                case ExpressionType.LessThan:           return record => (record.RecordValue < rightOperand);
                case ExpressionType.GreaterThan:        return record => (record.RecordValue > rightOperand);
                case ExpressionType.LessThanOrEqual:    return record => (record.RecordValue <= rightOperand);
                case ExpressionType.GreaterThanOrEqual: return record => (record.RecordValue >= rightOperand);
                default:                                throw new Exception(binaryType.ToString() + " is an invalid ExpressionType for GetValueComparisonDelegate.");
            }
        }

        public static string GetExportFormatValue(float value)
        {
            // Uses the current culture, so 1.5 can export as 1,5 under some cultures. CSV
            // serialization instead writes with the invariant culture.
            return value.ToString();
        }

        public override string ExportFormatValue { get { return GetExportFormatValue(RecordValue); } }
    }
}
