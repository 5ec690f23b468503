using System;
using System.Collections.Generic;

using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Class that compare the Lsn
    /// </summary>
    internal class DmlLogOperationComparerByLsn : IComparer<DmlLogOperation>, IComparer<Lsn>
    {
        /// <summary>
        /// One shared, stateless instance; the private constructor makes callers go through
        /// Instance.
        /// </summary>
        private static readonly DmlLogOperationComparerByLsn s_instance=new DmlLogOperationComparerByLsn();
        private DmlLogOperationComparerByLsn(){}

        /// <summary>
        /// Static property that return the Instance
        /// </summary>
        public static DmlLogOperationComparerByLsn Instance
        {
            get { return s_instance; }
        }

        #region IComparer<DmlLogOperation> Members

        /// <summary>
        /// Method that compare two Operations
        /// </summary>
        /// <param name="x">The first Operation</param>
        /// <param name="y">The second Operations</param>
        /// <returns>An integer</returns>
        public int Compare(DmlLogOperation x, DmlLogOperation y)
        {
            // Null operations throw instead of sorting first or last.
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }
            if (y == null)
            {
                throw new ArgumentNullException("y");
            }
            return Compare(x.Lsn, y.Lsn);
        }

        #endregion

        /// <summary>
        /// method that compare two Lsn
        /// </summary>
        /// <param name="x">The first Lsn</param>
        /// <param name="y">The second Lsn</param>
        /// <returns>An integer</returns>
        public int Compare(Lsn x, Lsn y)
        {
            // Orders by Lsn1, then Lsn2, then Lsn3, and returns 0 only when all three match. For
            // example, (5,1,9) sorts before (5,2,0).
            int result = x.Lsn1.CompareTo(y.Lsn1);
            if (result == 0)
                result = x.Lsn2.CompareTo(y.Lsn2);

            if (result == 0)
                result = x.Lsn3.CompareTo(y.Lsn3);
            return result;
        }
    }
}
