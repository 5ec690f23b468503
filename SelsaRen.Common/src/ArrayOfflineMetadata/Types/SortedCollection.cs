/*
 * Keeps items in a list ordered by descending hash code, so that lookups can binary-search for the
 * run of items sharing a hash and then test each one with a caller-supplied equality comparer.
 * AddWithSort and AddRangeWithSort insert in order, while Add and AddRange append without
 * ordering. Sort must therefore run after Add or AddRange before FindAll, FindItem or Remove are
 * used on the hash path. FindFirstIndex backs every hash lookup by moving from whichever match the
 * binary search hits to the first item of that run.
 */
using System.Collections.Generic;
using System.Collections;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class SortedCollection<T> : IEnumerable<T> where T : class
    {
        #region Comparer by hash

        /// <summary>
        /// Orders by descending hash code because y's hash is compared to x's; items with equal
        /// hashes compare as 0 whatever their identity.
        /// </summary>
        internal class ComparerByHash : IComparer<T>
        {
            public int Compare(T x, T y)
            {
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }
        }

        #endregion

        #region Properties

        internal int Count
        {
            get { return m_collection.Count; }
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return m_collection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Private data members

        private readonly List<T> m_collection = new List<T>();
        private readonly ComparerByHash m_comparerByHash = new ComparerByHash();

        #endregion

        #region Public methods

        internal void Add(T item)
        {
            m_collection.Add(item);
        }

        internal void AddRange(IEnumerable<T> items)
        {
            m_collection.AddRange(items);
        }

        internal void AddRangeWithSort(IEnumerable<T> range)
        {
            foreach (T item in range)
                AddWithSort(item);
        }

        /// <summary>
        /// BinarySearch returns either a match index or the bitwise complement of the insertion
        /// point. On a match the item goes right after the hit, which is still inside the
        /// equal-hash run. Otherwise -index - 1 recovers the insertion point; for example, -3 gives
        /// 2.
        /// </summary>
        internal void AddWithSort(T item)
        {
            int index = m_collection.BinarySearch(item, m_comparerByHash);
            if (index >= 0)
            {
                m_collection.Insert(index + 1, item);
                return;
            }

            index = (-index) - 1;
            m_collection.Insert(index, item);
        }

        internal void Clear()
        {
            m_collection.Clear();
        }

        /// <summary>
        /// Finds all items which match specific item and specific IEqualityComparer&lt;T&gt;
        /// </summary>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <returns>List of matched items (list will be empty in case that no items are found)</returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer)
        {
            var ret = new List<T>();

            int index = FindFirstIndex(item);

            if (index >= 0)
            {
                // Walks forward from the first equal-hash item and stops at the first different
                // hash, so only that run is tested with comparer; an empty list makes
                // FindFirstIndex return -1 and the result stays empty.
                for (; index < m_collection.Count; index++)
                {
                    T element = m_collection[index];
                    if (m_comparerByHash.Compare(element, item) != 0)
                        break;

                    if (comparer.Equals(element, item))
                        ret.Add(element);
                }
            }

            return ret;
        }

        /// <summary>
        /// Finds all items which match specific item and specific IEqualityComparer&lt;T&gt;
        /// </summary>
        /// <param name="item"></param>
        /// <param name="comparer"></param>
        /// <param name="compareByHash"></param>
        /// <returns>List of matched items (list will be empty in case that no items are found)</returns>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer, bool compareByHash)
        {
            // With compareByHash false the list is scanned linearly, which works whatever the
            // order but skips the hash shortcut.
            if (compareByHash)
                return FindAll(item, comparer);
            else
            {
                var ret = new List<T>();

                for (int i = 0; i < m_collection.Count; i++)
                    if (comparer.Equals(m_collection[i], item))
                        ret.Add(m_collection[i]);

                return ret;
            }

        }

        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            if (m_collection.Count == 0)
                return null;

            int index = FindFirstIndex(item);

            if (index >= 0)
            {
                for (; index < m_collection.Count; index++)
                {
                    T element = m_collection[index];
                    if (m_comparerByHash.Compare(element, item) != 0)
                        break;

                    if (comparer.Equals(element, item))
                        return element;
                }
            }

            return null;
        }

        /// <summary>
        /// Removes only the first item in the equal-hash run that is the same reference as item;
        /// equal but distinct objects and absent items leave the list unchanged.
        /// </summary>
        internal void Remove(T item)
        {
            int index = FindFirstIndex(item);

            if (index >= 0)
            {
                for (; index < m_collection.Count && m_collection[index].GetHashCode() == item.GetHashCode(); index++)
                {
                    if (object.ReferenceEquals(m_collection[index], item))
                    {
                        m_collection.RemoveAt(index);
                        break;
                    }
                }
            }
        }

        internal void Sort()
        {
            m_collection.Sort(m_comparerByHash);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Example: for hashes 9,5,5,5,2, a search for 5 may hit index 2; the loop steps back past
        /// index 1 to 0, where 9 differs, and the final increment returns 1. Returns -1 when no
        /// item has the hash.
        /// </summary>
        private int FindFirstIndex(T item)
        {
            int index = m_collection.BinarySearch(item, m_comparerByHash);
            if (index < 0)
                return -1;

            //find first item in list which matches index
            index--;
            for (; index >= 0 && m_comparerByHash.Compare(m_collection[index], item) == 0; index--)
            {

            }
            index++;

            return index;
        }

        #endregion
    }
}
