using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;
using System;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Is used to create master-detail relations during 
    /// split operation
    /// </summary>
    internal class SplitCondition
    {
        /// <summary>
        /// Is used to compare a row field with a given value
        /// </summary>
        /// <param name="fieldName">The left row field name</param>
        /// <param name="value">The right row field value</param>
        /// <param name="checkLeftRow">If true, left value should be fixed</param>
        /// <param name="checkBit">If true, checks are performed on the masked value</param>
        internal SplitCondition(int fieldName, object value, bool checkLeftRow, bool checkBit)
        {
            // Only the field on the side being checked is set; the other field stays 0 and is
            // never read, because the delegates chosen below do not use it.
            m_userValue = value;
            if (checkLeftRow)
            {
                m_leftField = fieldName;
                // With checkBit, an int field value is ANDed with the user value before the
                // comparison. For example, field 6 and user value 4 give 4, so the check passes
                // when that bit is set.
                if (checkBit)
                    m_getValue1 = GetLeftFieldValueCheckBit;
                else
                    m_getValue1 = GetLeftFieldValue;
                m_getValue2 = GetUserValue;
            }
            else
            {
                m_rightField = fieldName;
                // The delegate order stays value1 = main-row side and value2 = dependent-row side,
                // even though the fixed value takes the first slot here.
                m_getValue1 = GetUserValue;
                if (checkBit)
                    m_getValue2 = GetRightFieldValueCheckBit;
                else
                    m_getValue2 = GetRightFieldValue;
            }
        }

        /// <summary>
        /// Is used to compare a row field with a given value
        /// </summary>
        /// <param name="fieldName">The left row field name</param>
        /// <param name="value">The right row field value</param>
        /// <param name="checkLeftRow">If true, left value should be fixed</param>
        internal SplitCondition(int fieldName, object value, bool checkLeftRow)
        {
            m_userValue = value;
            if (checkLeftRow)
            {
                m_leftField = fieldName;
                m_getValue1 = GetLeftFieldValue;
                m_getValue2 = GetUserValue;
            }
            else
            {
                m_rightField = fieldName;
                m_getValue1 = GetUserValue;
                m_getValue2 = GetRightFieldValue;
            }
        }

        /// <summary>
        /// Is used to reliate tables
        /// </summary>
        /// <param name="leftField">The left row field name</param>
        /// <param name="rightField">The right row field name</param>
        internal SplitCondition(int leftField, int rightField)
        {
            // This form compares a main-row column with a dependent-row column, with no fixed
            // value involved.
            m_leftField = leftField;
            m_rightField = rightField;
            m_getValue1 = GetLeftFieldValue;
            m_getValue2 = GetRightFieldValue;
        }

        /// <summary>
        /// Performs master-detail check
        /// </summary>
        /// <param name="mainRow">Main dataset row</param>
        /// <param name="dependRow">Depended dataset row</param>
        /// <returns>True, if relation condition is fullfilled</returns>
        internal virtual bool IsTrue(Row mainRow, Row dependRow)
        {
            var value1 = m_getValue1(mainRow, dependRow);
            var value2 = m_getValue2(mainRow, dependRow);
            // Equals on boxed objects also compares types, so an int field never matches a long or
            // short user value of the same number.
            return value1.Equals(value2);
        }

        private readonly Func<Row, Row, object> m_getValue1;
        private readonly Func<Row, Row, object> m_getValue2;

        object GetLeftFieldValue(Row mainRow, Row dependRow) { return OfflineDataReaderHelper.GetValue(mainRow[m_leftField].GetValue()); }

        object GetLeftFieldValueCheckBit(Row mainRow, Row dependRow)
        {
            object value = GetLeftFieldValue(mainRow, dependRow);
            // Only int values are masked; any other type is compared unmasked, and the user value
            // must then be an int or the cast throws.
            if (value is int)
                value = (int)value & (int)m_userValue;
            return value;
        }

        object GetRightFieldValue(Row mainRow, Row dependRow) { return OfflineDataReaderHelper.GetValue(dependRow[m_rightField].GetValue()); }

        object GetRightFieldValueCheckBit(Row mainRow, Row dependRow)
        {
            object value = GetRightFieldValue(mainRow, dependRow);
            if (value is int)
                value = (int)value & (int)m_userValue;
            return value;
        }

        object GetUserValue(Row mainRow, Row dependRow) { return m_userValue; }

        private readonly int m_leftField;
        private readonly int m_rightField;
        private readonly object m_userValue;
    }
}
