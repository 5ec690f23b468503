/*
 * Folds a value into a running hash as hash * 31 plus its hash code, with null counting as 0 and
 * overflow wrapping.
 */
namespace SelsaRen.Common
{
    /// <summary>Folds values into a hash code.</summary>
    public static class Hasher
    {
        public static void Combine<T>(ref int hash, T value)
        {
            unchecked
            {
                hash = hash * 31 + (value == null ? 0 : value.GetHashCode());
            }
        }
    }
}
