/*
 * Tests one column of a row against a constant for equality or inequality.
 */
using SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public class RowCondition : IRowCondition
    {
        private readonly ReferencedColumn m_column;
        private readonly ConditionType m_conditionType;
        private readonly IReferencedColumn m_value;
        public RowCondition(int columnId, object value, ConditionType type)
        {
            m_column = new ReferencedColumn(columnId);
            m_value = new ConstReferencedColumn(value);
            m_conditionType = type;
        }
        public RowCondition(int columnId, object value) : this(columnId, value, ConditionType.Equal) { }
        public bool IsTrue(IRow row)
        {
            var left = m_column.GetValue(row);
            var right = m_value.GetValue(row);
            switch (m_conditionType)
            {
                case ConditionType.Equal:
                    // Uses object.Equals on the boxed values, so a boxed int 1 and a boxed long 1
                    // are not equal, and a null column value throws NullReferenceException.
                    return left.Equals(right);
                case ConditionType.NotEqual:
                    return left.Equals(right) == false;
                // Any other condition type yields false.
                default:
                    return false;
            }
        }
    }
}
