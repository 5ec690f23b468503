/*
 * Reports a change when any masked bit differs between the before and after values of the named
 * field.
 */
namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    internal class ChangedBitChecker : ChangedValueChecker
    {
        private readonly int[] m_bits;

        /// <summary>
        /// The value is used directly as a mask, not as a bit position. With bit 4, a change from 5
        /// to 1 gives 4 versus 0 and reports true, and a change from 6 to 4 reports false.
        /// </summary>
        public ChangedBitChecker(string fieldName, int bit):base(fieldName)
        {
            m_bits = new[] { bit };
        }

        protected override bool IsInternalAllowed(object valueBefore, object valueAfter)
        {
            // Both values must be boxed ints, or the casts throw InvalidCastException.
            int before = (int) valueBefore;
            int after = (int) valueAfter;

            foreach (var bit in m_bits)
            {
                int bMatched = before & bit;
                int aMatched = after & bit;

                if (bMatched != aMatched)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
