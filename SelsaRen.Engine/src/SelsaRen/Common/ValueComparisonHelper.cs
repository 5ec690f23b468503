/*
 * Gives value types shared bodies for CompareTo(object), Equals(object) and the four ordering
 * operators, all built on the type's own IComparable<T> or IEquatable<T>.
 */
using System;

namespace SelsaRen.Common
{
    /// <summary>Comparison members of value types written once: object arguments of another type are unequal and
    /// sort first, and the operators go through IComparable&lt;T&gt;.</summary>
    public static class ValueComparisonHelper
    {
        public static int CompareTo<T>(T value, object other) where T : struct, IComparable<T>
        {
            // A null or an object of another type fails this test, so the value counts as greater
            // and such arguments sort before it.
            if (!(other is T))
                return 1;
            return value.CompareTo((T)other);
        }

        public static bool Equals<T>(T value, object other) where T : struct, IEquatable<T>
        {
            // Null or another type is simply unequal, and no exception is thrown.
            return other is T && value.Equals((T)other);
        }

        public static bool OperatorLessThan<T>(T first, T second) where T : struct, IComparable<T>
        {
            return first.CompareTo(second) < 0;
        }

        public static bool OperatorLessThanOrEqualTo<T>(T first, T second) where T : struct, IComparable<T>
        {
            return first.CompareTo(second) <= 0;
        }

        public static bool OperatorGreaterThan<T>(T first, T second) where T : struct, IComparable<T>
        {
            return first.CompareTo(second) > 0;
        }

        public static bool OperatorGreaterThanOrEqualTo<T>(T first, T second) where T : struct, IComparable<T>
        {
            return first.CompareTo(second) >= 0;
        }
    }
}
