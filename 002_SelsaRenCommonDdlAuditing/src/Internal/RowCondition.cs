/*
 * Tests one equality between a field of a main row, a field of a dependent row, or a fixed value.
 * Each constructor picks two value getters once, so IsTrue only calls them and compares the
 * results. Left-side getters read the main row, and right-side getters read the dependent row.
 */
using System;
using SelsaRen.Log;
using SelsaRen.Common.OfflineMetadata.Helpers;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal class RowCondition
    {
        private delegate object GetValueDelegate(Row mainRow, Row dependRow);
        private readonly GetValueDelegate m_getValue1;
        private readonly GetValueDelegate m_getValue2;
        private readonly int m_leftField;
        private readonly int m_rightField;
        private readonly object m_userValue;

        /// <summary>
        /// When checkLeftRow is true, the field is read from the main row and compared with value;
        /// otherwise value is compared with the dependent row's field. With checkBit, an int field
        /// is masked by value first, so the test passes only when every bit of value is set. For
        /// example, field 6 with value 4 gives 6 &amp; 4 = 4, which is true, and field 6 with value
        /// 5 gives 4, not 5, which is false.
        /// </summary>
        internal RowCondition(int fieldName, object value, bool checkLeftRow, bool checkBit)
        {
            m_userValue = value;
            if (checkLeftRow)
            {
                m_leftField = fieldName;
                if (checkBit)
                    m_getValue1 = GetLeftFieldValueCheckBit;
                else
                    m_getValue1 = GetLeftFieldValue;
                m_getValue2 = GetUserValue;

            }
            else
            {
                m_rightField = fieldName;
                m_getValue1 = GetUserValue;
                if (checkBit)
                    m_getValue2 = GetRightFieldValueCheckBit;
                else
                    m_getValue2 = GetRightFieldValue;
            }

        }

        internal RowCondition(int fieldName, object value, bool checkLeftRow)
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

        internal RowCondition(int leftField, int rightField)
        {
            m_leftField = leftField;
            m_rightField = rightField;
            m_getValue1 = GetLeftFieldValue;
            m_getValue2 = GetRightFieldValue;
        }

        /// <summary>
        /// Equals on boxed values is type-sensitive, so a boxed int 4 does not equal a boxed long
        /// 4; both sides must have the same runtime type.
        /// </summary>
        internal virtual bool IsTrue(Row mainRow, Row dependRow)
        {
            object leftValue = m_getValue1(mainRow, dependRow);
            object rightValue = m_getValue2(mainRow, dependRow);

            return leftValue.Equals(rightValue);
        }

        private object GetLeftFieldValue(Row mainRow, Row dependRow)
        {
            return OfflineDataReaderHelper.GetValue(mainRow[m_leftField].GetValue());
        }

        private object GetLeftFieldValueCheckBit(Row mainRow, Row dependRow)
        {
            object leftValue = GetLeftFieldValue(mainRow, dependRow);
            // Values that are not int skip the mask and are compared unchanged. An int field needs
            // value to be an int, or the cast throws.
            if (leftValue is int)
                leftValue = ((int)leftValue) & ((int)m_userValue);
            return leftValue;
        }

        private object GetRightFieldValue(Row mainRow, Row dependRow)
        {
            return OfflineDataReaderHelper.GetValue(dependRow[m_rightField].GetValue());
        }

        private object GetRightFieldValueCheckBit(Row mainRow, Row dependRow)
        {
            object rightValue = GetRightFieldValue(mainRow, dependRow);
            if (rightValue is int)
                rightValue = ((int)rightValue) & ((int)m_userValue);
            return rightValue;
        }

        private object GetUserValue(Row mainRow, Row dependRow)
        {
            return m_userValue;
        }
    }
}
