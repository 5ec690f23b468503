using System.Collections.Generic;

namespace SelsaRen.Common
{
    /// <summary>
    /// Provides access to a generic enumerator by a generic enumerable.
    /// </summary>
    /// <typeparam name="T">Type of the objects to enumerate.</typeparam>
    public sealed class EnumeratorToEnumerable<T> : IEnumerable<T>
    {
        /// <summary>
        /// The same enumerator is handed out on every call, so this enumerable can be walked only
        /// once; a second foreach resumes or finds it exhausted.
        /// </summary>
        private IEnumerator<T> m_enumerator;

        public EnumeratorToEnumerable(IEnumerator<T> enumerator)
        {
            m_enumerator = enumerator;
        }

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.m_enumerator;
        }

        #endregion IEnumerable Members

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return this.m_enumerator;
        }

        #endregion IEnumerable<T> Members
    }
}
