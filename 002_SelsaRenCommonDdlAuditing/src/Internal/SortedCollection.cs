/*
 * Keeps items in a list ordered by descending hash code, so that items with equal hashes sit next
 * to each other and can be found by binary search. AddWithSort keeps that order, while Add and
 * AddRange append without it, so Sort must run before FindFirstIndex, FindAll, FindItem or Remove
 * rely on the order. Lookups find the first item with the target's hash, then scan forward through
 * the run of equal hashes, using the caller's equality comparer to tell apart items whose hashes
 * collide.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal class SortedCollection<T> : IEnumerable<T>
        where T : class
    {
        readonly ComparerByHash m_comparerByHash = new ComparerByHash();
        readonly List<T> m_collection = new List<T>();

        internal int Count
        {
            get
            {
                return m_collection.Count;
            }
        }
        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return m_collection.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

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
            {
                AddWithSort(item);
            }
        }

        internal void AddWithSort(T item)
        {
            // A hit inserts right after the matched item, which keeps the run of equal hashes
            // together. A miss returns the bitwise complement of the insertion point, so -index -
            // 1 recovers it; for example, -3 becomes 2.
            int index = m_collection.BinarySearch(item, m_comparerByHash);
            if (index >= 0)
            {
                m_collection.Insert(index + 1, item);
            }
            else
            {
                index = -index - 1;

                m_collection.Insert(index, item);
            }
        }

        internal void Clear()
        {
            m_collection.Clear();
        }

        internal List<T> FindAll(T item, IEqualityComparer<T> comparer)
        {
            List<T> foundItems = new List<T>();
            int selectedIndex = FindFirstIndex(item);
            if (selectedIndex >= 0)
            {
                for (; selectedIndex < m_collection.Count; selectedIndex++)
                {
                    T itemToCompare = m_collection[selectedIndex];

                    // Leaving the run of equal hashes ends the search, since no later item can
                    // share the hash.
                    if (m_comparerByHash.Compare(itemToCompare, item) != 0)
                        break;

                    if (comparer.Equals(itemToCompare, item))
                    {
                        foundItems.Add(itemToCompare);
                    }
                }
            }
            return foundItems;
        }

        /// <summary>
        /// With compareByHash false, every item is tested in a linear scan, which does not depend
        /// on the list being sorted.
        /// </summary>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer, bool compareByHash)
        {
            if (compareByHash)
                return FindAll(item, comparer);
            else
            {
                List<T> foundItems = new List<T>();
                for (int selectedIndex = 0; selectedIndex < m_collection.Count; selectedIndex++)
                {
                    if (comparer.Equals(m_collection[selectedIndex], item))
                    {
                        foundItems.Add(m_collection[selectedIndex]);
                    }
                }

                return foundItems;
            }
        }

        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            if (m_collection.Count == 0)
                return null;
            int selectedIndex = FindFirstIndex(item);
            if (selectedIndex >= 0)
            {
                for (; selectedIndex < m_collection.Count; selectedIndex++)
                {
                    if (m_comparerByHash.Compare(m_collection[selectedIndex], item) != 0)
                        break;

                    if (comparer.Equals(m_collection[selectedIndex], item))
                    {
                        return m_collection[selectedIndex];
                    }
                }
            }
            return null;
        }

        internal void Remove(T item)
        {
            int selectedIndex = FindFirstIndex(item);
            if (selectedIndex >= 0)
            {
                for (; selectedIndex < m_collection.Count; selectedIndex++)
                {
                    if (m_collection[selectedIndex].GetHashCode() != item.GetHashCode())
                        break; //not find

                    // For a class type parameter, == compares references, so only the same
                    // instance is removed, and only its first occurrence.
                    if (m_collection[selectedIndex] == item)
                    {
                        m_collection.RemoveAt(selectedIndex);
                        return; //remove
                    }
                }
            }
        }

        internal void Sort()
        {
            m_collection.Sort(m_comparerByHash);
        }

        /// <summary>
        /// BinarySearch may land anywhere inside a run of equal hashes, so the loop steps back to
        /// the run's first index. The result is -1 when no item has the hash, including when the
        /// list is empty.
        /// </summary>
        private int FindFirstIndex(T item)
        {
            int selectedIndex = m_collection.BinarySearch(item, m_comparerByHash);
            if (selectedIndex < 0)
                return -1;

            selectedIndex--;
            while (selectedIndex >= 0)
            {
                int result = m_comparerByHash.Compare(m_collection[selectedIndex], item);
                if (result != 0)
                    break;
                selectedIndex--;
            }
            selectedIndex++;
            return selectedIndex;
        }

        internal class ComparerByHash : IComparer<T>
        {

            #region IComparer<T> Members

            /// <summary>
            /// The arguments are swapped so that larger hashes sort first: hashes 5 and 3 give
            /// 3.CompareTo(5) = -1, which places 5 before 3.
            /// </summary>
            public int Compare(T x, T y)
            {
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }
            #endregion
        }
    }
}
