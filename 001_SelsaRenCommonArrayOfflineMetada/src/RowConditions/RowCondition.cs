/*
 * Tests one column of a row against a constant for equality or inequality, reading both sides
 * through column-reference objects and comparing them with object.Equals.
 */
using SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public class RowCondition : IRowCondition
    {
        #region Fields

        private readonly ConditionType m_conditionType;

        private readonly IReferencedColumn m_value;

        private readonly ReferencedColumn m_column;

        #endregion Fields

        #region Constructors

        public RowCondition(int columnId, object value, ConditionType type)
        {
            this.m_column = new ReferencedColumn(columnId);
            // The constant is wrapped so that both sides are read the same way, through GetValue
            // on the row.
            this.m_value = new ConstReferencedColumn(value);
            this.m_conditionType = type;
        }

        public RowCondition(int columnId, object value)
            : this(columnId, value, ConditionType.Equal)
        {
        }

        #endregion Constructors

        #region Methods

        public bool IsTrue(IRow row)
        {
            object leftValue = this.m_column.GetValue(row);

            object rightValue = this.m_value.GetValue(row);

            switch (this.m_conditionType)
            {
                case ConditionType.Equal:
                    // object.Equals also compares types, so a boxed int 5 against a boxed long 5
                    // is unequal. Any condition type other than Equal or NotEqual yields false.
                    return leftValue.Equals(rightValue);
                case ConditionType.NotEqual:
                    return !(leftValue.Equals(rightValue));
                default:
                    return false;
            }
        }

        #endregion Methods
    }
}
