/*
 * Inverts RowCondition by passing the same field, value and flags to the base constructors and
 * reporting the opposite of the base test.
 */
namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal class RowExclusiveCondition : RowCondition
    {
        internal RowExclusiveCondition(int fieldName, object value, bool checkLeftRow, bool checkBit) :
            base(fieldName, value, checkLeftRow, checkBit)
        { }

        internal RowExclusiveCondition(int fieldName, object value, bool checkLeftRow) :
            base(fieldName, value, checkLeftRow)
        { }

        internal override bool IsTrue(SelsaRen.Engine.Row mainRow, SelsaRen.Engine.Row dependRow)
        {
            // Both rows go to the base test unchanged; only its result is negated.
            return !base.IsTrue(mainRow, dependRow);
        }
    }
}
