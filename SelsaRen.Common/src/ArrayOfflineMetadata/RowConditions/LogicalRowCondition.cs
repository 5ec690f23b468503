/*
 * Combines several row conditions with And or Or, evaluating them in order and stopping at the
 * first result that settles the outcome.
 */
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public class LogicalRowCondition : IRowCondition
    {
        private readonly IEnumerable<IRowCondition> m_conditions;
        private readonly LogicalConditionType m_conditionType;
        public LogicalRowCondition(IEnumerable<IRowCondition> conditions, LogicalConditionType type)
        {
            // Copying into a list means later changes to the caller's collection don't alter this
            // condition, and a lazy sequence is run only once.
            m_conditions = new List<IRowCondition>(conditions);
            m_conditionType = type;
        }
        public LogicalRowCondition(IEnumerable<IRowCondition> conditions) : this(conditions, LogicalConditionType.And) { }
        public bool IsTrue(IRow row)
        {
            // The start value is the answer when the list is empty: And over no conditions is
            // true, Or over none is false. Any other type returns false without evaluating
            // anything.
            bool resultConditionValue;
            switch (m_conditionType)
            {
                case LogicalConditionType.And:
                    resultConditionValue = true;
                    break;
                case LogicalConditionType.Or:
                    resultConditionValue = false;
                    break;
                default:
                    return false;
            }
            // Example: Or over [false, true, x] returns true at the second item and never
            // evaluates x; And over [true, false] returns false at the second item.
            foreach (var condition in m_conditions)
            {
                var conditionResult = condition.IsTrue(row);
                switch (m_conditionType)
                {
                    case LogicalConditionType.And:
                        if (conditionResult == false)
                        {
                            return false;
                        }
                        break;
                    case LogicalConditionType.Or:
                        if (conditionResult)
                        {
                            return true;
                        }
                        break;
                }
            }
            return resultConditionValue;
        }
    }
}
