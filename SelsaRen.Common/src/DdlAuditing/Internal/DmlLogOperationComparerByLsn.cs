using System;
using System.Collections.Generic;

using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Is used to compare operations by their LSN
    /// </summary>
    internal class DmlLogOperationComparerByLsn : IComparer<DmlLogOperation>, IComparer<Lsn>
    {
        /// <summary>
        /// Gets the intance of DmlLogOperationComparerByLsn
        /// </summary>
        public static DmlLogOperationComparerByLsn Instance { get; } = new DmlLogOperationComparerByLsn();

        /// <summary>
        /// Private so that the shared Instance is the only comparer; it holds no state, so one
        /// object serves every sort.
        /// </summary>
        private DmlLogOperationComparerByLsn() { }

        /// <summary>
        /// Is used to compare operations by their LSN
        /// </summary>
        /// <param name="x">The first operation to compare</param>
        /// <param name="y">The second operation to compare</param>
        /// <returns>If the first object is 
        /// 1) before the second one - negative value 
        /// 2) at the equal position with the second one - zero
        /// 3) after the second one - positive value</returns>
        public int Compare(DmlLogOperation x, DmlLogOperation y)
        {
            // Null operations are rejected instead of being ordered, so a list holding nulls makes
            // the sort throw.
            if (x == null)
                throw new ArgumentNullException(nameof(x));
            if (y == null)
                throw new ArgumentNullException(nameof(y));
            return Compare(x.Lsn, y.Lsn);
        }

        /// <summary>
        /// Is used to compare two LSN
        /// </summary>
        /// <param name="x">The first LSN to compare</param>
        /// <param name="y">The second LSN to compare</param>
        /// <returns>If the first object is 
        /// 1) before the second one - negative value 
        /// 2) at the equal position with the second one - zero
        /// 3) after the second one - positive value</returns>
        public int Compare(Lsn x, Lsn y)
        {
            // Orders by Lsn1 first, then Lsn2, then Lsn3, so the first part that differs decides.
            // For example, (5,1,9) sorts before (5,2,0).
            int result = x.Lsn1.CompareTo(y.Lsn1);
            if (result == 0)
                result = x.Lsn2.CompareTo(y.Lsn2);
            if (result == 0)
                result = x.Lsn3.CompareTo(y.Lsn3);
            return result;
        }
    }
}
