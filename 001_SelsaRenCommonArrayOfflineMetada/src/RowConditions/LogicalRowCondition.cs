/*
 * Combines several row conditions into one test that is true when all of them hold (And) or when
 * any of them holds (Or), stopping at the first child condition that decides the result.
 */
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public class LogicalRowCondition : IRowCondition
    {
        #region Fields

        private readonly IEnumerable<IRowCondition> m_conditions;

        private readonly LogicalConditionType m_conditionType;

        #endregion Fields

        #region Constructors

        public LogicalRowCondition(IEnumerable<IRowCondition> conditions, LogicalConditionType type)
        {
            // The List constructor copies the sequence, so later changes to the caller's
            // collection do not affect this condition.
            this.m_conditions = new List<IRowCondition>(conditions);
            this.m_conditionType = type;
        }

        public LogicalRowCondition(IEnumerable<IRowCondition> conditions)
            : this(conditions, LogicalConditionType.And)
        {
        }

        #endregion Constructors

        #region Methods

        public bool IsTrue(IRow row)
        {
            // Seeded with the result an empty condition list gives: true for And, false for Or.
            // Any other condition type makes the whole test false without evaluating the children.
            bool result;

            switch (this.m_conditionType)
            {
                case LogicalConditionType.And:
                    result = true;
                    break;
                case LogicalConditionType.Or:
                    result = false;
                    break;

                default:
                    return false;
            }

            // And returns false at the first false child and Or returns true at the first true
            // one, so later children are not evaluated. Reaching the end returns the seed.
            foreach (IRowCondition condition in this.m_conditions)
            {
                bool boolResult = condition.IsTrue(row);

                switch (this.m_conditionType)
                {
                    case LogicalConditionType.And:
                        if (boolResult == false)
                        {
                            return false;
                        }
                        break;
                    case LogicalConditionType.Or:
                        if (boolResult)
                        {
                            return true;
                        }
                        break;
                }
            }

            return result;
        }

        #endregion Methods
    }
}
