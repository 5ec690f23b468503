/*
 * ReferenceComparison sorts a pair into five cases. The Can methods tell whether a case already
 * settles the answer, and the Convert methods turn that case into an Equals boolean or a CompareTo
 * sign. The operator helpers run this check first. They call the type's own Equals or CompareTo
 * only when the two references are distinct and both non-null, so those methods never receive
 * null.
 */
using System;

namespace SelsaRen.Common
{
    /// <summary>
    /// Settles the comparisons that references alone decide (same object, nulls) and carries out the comparison
    /// operators of reference types: null equals null and sorts before anything else.
    /// </summary>
    public static class ReferenceComparisonHelper
    {
        /// <summary>
        /// Undecided is the only case left to the type's own comparison; every other case is
        /// settled by the references alone.
        /// </summary>
        public enum ReferenceComparisonResult
        {
            Undecided = 0,
            SameReference,
            BothNull,
            FirstNull,
            SecondNull
        }

        public static ReferenceComparisonResult ReferenceComparison(object first, object second)
        {
            // ReferenceEquals(null, null) is true, so two nulls land here and are told apart from
            // one shared object by testing first.
            if (ReferenceEquals(first, second))
                return first == null ? ReferenceComparisonResult.BothNull : ReferenceComparisonResult.SameReference;
            if (first == null)
                return ReferenceComparisonResult.FirstNull;
            if (second == null)
                return ReferenceComparisonResult.SecondNull;
            return ReferenceComparisonResult.Undecided;
        }

        /// <summary>As ReferenceComparison, for a first object known not to be null (this).</summary>
        public static ReferenceComparisonResult ReferenceComparisonRight(object first, object second)
        {
            // No FirstNull or BothNull outcome exists here, since first is taken as non-null; a
            // null first with a non-null second would give Undecided.
            if (ReferenceEquals(first, second))
                return ReferenceComparisonResult.SameReference;
            return second == null ? ReferenceComparisonResult.SecondNull : ReferenceComparisonResult.Undecided;
        }

        public static bool CanConvertResultToEqualsResult(ReferenceComparisonResult result)
        {
            return result != ReferenceComparisonResult.Undecided;
        }

        public static bool ConvertResultToEqualsResult(ReferenceComparisonResult result)
        {
            // FirstNull and SecondNull map to false, because one null and one object are never
            // equal.
            return result == ReferenceComparisonResult.SameReference || result == ReferenceComparisonResult.BothNull;
        }

        public static bool CanConvertResultToCompareToResult(ReferenceComparisonResult result)
        {
            return result != ReferenceComparisonResult.Undecided;
        }

        public static int ConvertResultToCompareToResult(ReferenceComparisonResult result)
        {
            // Nulls sort first: FirstNull gives -1, SecondNull gives 1, and SameReference or
            // BothNull give 0.
            switch (result)
            {
                case ReferenceComparisonResult.FirstNull:
                    return -1;
                case ReferenceComparisonResult.SecondNull:
                    return 1;
                default:
                    return 0;
            }
        }

        public static int InvertCompareToResult(int result)
        {
            // Flips only the sign and maps any magnitude to 1 or -1: 5 becomes -1, -3 becomes 1,
            // and 0 stays 0.
            return result < 0 ? 1 : result > 0 ? -1 : 0;
        }

        public static bool OperatorEqual<T>(T first, T second) where T : class, IEquatable<T>
        {
            ReferenceComparisonResult result = ReferenceComparison(first, second);
            // For (null, x) the result is FirstNull, so false is returned without calling Equals
            // on null.
            return CanConvertResultToEqualsResult(result) ? ConvertResultToEqualsResult(result) : first.Equals(second);
        }

        public static bool OperatorNotEqual<T>(T first, T second) where T : class, IEquatable<T>
        {
            return !OperatorEqual(first, second);
        }

        public static bool OperatorLessThan<T>(T first, T second) where T : class, IComparable<T>
        {
            // Compare is the shared path for all four ordering operators; (null, x) gives -1, so
            // null is less than x.
            return Compare(first, second) < 0;
        }

        public static bool OperatorLessThanOrEqualTo<T>(T first, T second) where T : class, IComparable<T>
        {
            return Compare(first, second) <= 0;
        }

        public static bool OperatorGreaterThan<T>(T first, T second) where T : class, IComparable<T>
        {
            return Compare(first, second) > 0;
        }

        public static bool OperatorGreaterThanOrEqualTo<T>(T first, T second) where T : class, IComparable<T>
        {
            return Compare(first, second) >= 0;
        }

        private static int Compare<T>(T first, T second) where T : class, IComparable<T>
        {
            ReferenceComparisonResult result = ReferenceComparison(first, second);
            // CompareTo runs only on two distinct non-null references.
            return CanConvertResultToCompareToResult(result) ? ConvertResultToCompareToResult(result) : first.CompareTo(second);
        }
    }
}
