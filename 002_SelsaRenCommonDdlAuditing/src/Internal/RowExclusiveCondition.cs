/*
 * Reverses a RowCondition. IsTrue returns the negation of the base result for the same pair of
 * rows, and both constructors forward their arguments unchanged, so each argument keeps the
 * meaning it has in RowCondition.
 */
using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Helps searching not matching data.
    /// </summary>
    internal class RowExclusiveCondition : RowCondition
    {
        #region Constructors

        internal RowExclusiveCondition(int fieldName, object value, bool checkLeftRow, bool checkBit) :
            base(fieldName, value, checkLeftRow, checkBit)
        {
        }

        internal RowExclusiveCondition(int fieldName, object value, bool checkLeftRow)
            : base(fieldName, value, checkLeftRow)
        {

        }
        #endregion

        internal override bool IsTrue(Row mainRow, Row dependRow)
        {
            return !base.IsTrue(mainRow, dependRow);
        }
  }
}
