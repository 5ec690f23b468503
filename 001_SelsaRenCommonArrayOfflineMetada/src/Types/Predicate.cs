/*
 * Provides row matching and ordering on a set of key columns, plus a list kept ordered by item
 * hash code. RowPredicate compares rows key column by key column through TypeHelper, using each
 * column's type. It serves either as an IComparer for sorting and binary search or, with preset
 * origin values, as a match test. SortedCollection keeps items in descending hash order, so a
 * lookup can binary-search to a run of equal hashes and test each item in that run with a
 * caller-supplied equality comparer.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.Scripting.Interfaces;
using SelsaRen.Engine;
using SelsaRen.Common.Scripting.Objects;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal abstract class Predicate
    {
        #region Methods

        internal abstract bool IsTrue(IField[] values);

        #endregion Methods
    }

    internal class RowPredicate : Predicate, IComparer<IField[]>
    {
        #region Fields

        /// <summary>
        /// Key columns keyed by their position in the row. Each value must be an ArrayColumn, since
        /// its ColumnType is read through a cast.
        /// </summary>
        private readonly Dictionary<int, IColumn> m_keyColumnsDictionary;

        /// <summary>
        /// Values that IsTrue matches against; they must be set before IsTrue is called.
        /// </summary>
        private object[] m_originValues;

        #endregion Fields

        #region Constructors

        internal RowPredicate(Dictionary<int, IColumn> keyColumnsDictionary)
        {
            this.m_keyColumnsDictionary = keyColumnsDictionary;
        }

        #endregion Constructors

        #region Properties

        internal object[] OriginValues
        {
            set { this.m_originValues = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Throws when there are no key columns. With equal lengths, both rows are read at each key
        /// column's position; otherwise origin is treated as a key-only array read in the order the
        /// dictionary enumerates its key columns. List.BinarySearch passes the stored row as
        /// origin. The first nonzero comparison decides the result, and all keys equal gives 0.
        /// </summary>
        public int Compare(IField[] origin, IField[] values)
        {
            if (this.m_keyColumnsDictionary.Count == 0)
            {
                throw new ColumnNotFoundException("No columns in keyColumnsDictionary to check rows");
            }

            if (origin.Length == values.Length)
            {
                foreach (var pair in m_keyColumnsDictionary)
                {
                    object originValue = OfflineDataReaderHelper.GetValue(origin[pair.Key].GetValue());
                    object value = OfflineDataReaderHelper.GetValue(values[pair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)pair.Value).ColumnType, originValue, value) !=
                        0)
                    {
                        return TypeHelper.CompareValues(((ArrayColumn)pair.Value).ColumnType, originValue, value);
                    }
                }
            }
            else
            {
                int index = 0;
                foreach (var pair in m_keyColumnsDictionary)
                {
                    object originValue = OfflineDataReaderHelper.GetValue(origin[index++].GetValue());
                    object value = OfflineDataReaderHelper.GetValue(values[pair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)pair.Value).ColumnType, originValue, value) != 0)
                    {
                        return TypeHelper.CompareValues(((ArrayColumn)pair.Value).ColumnType, originValue, value);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Uses the same two layouts as Compare, but the origin values are plain objects used
        /// without unwrapping, and it returns false at the first key that differs. With one origin
        /// value and a longer row, value 0 is compared with the first key column's field.
        /// </summary>
        internal override bool IsTrue(IField[] values)
        {
            if (this.m_keyColumnsDictionary.Count == 0)
            {
                throw new ColumnNotFoundException("No columns in keyColumnsDictionary to check rows");
            }

            if (this.m_originValues.Length == values.Length)
            {
                foreach (var pair in m_keyColumnsDictionary)
                {
                    object originValue = m_originValues[pair.Key];
                    object value = OfflineDataReaderHelper.GetValue(values[pair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)pair.Value).ColumnType, originValue, value) != 0)
                    {
                        return false;
                    }
                }
            }
            else
            {
                int index = 0;
                foreach (var pair in m_keyColumnsDictionary)
                {
                    object originValue = m_originValues[index++];
                    object value = OfflineDataReaderHelper.GetValue(values[pair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)pair.Value).ColumnType, originValue, value) != 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion Methods
    }

    /// <summary>
    /// Add and AddRange append without ordering, so Sort must run after them before any lookup that
    /// binary-searches; AddWithSort keeps the order itself.
    /// </summary>
    internal class SortedCollection<T> : IEnumerable<T> where T : class
    {
        /// <summary>
        /// Orders items by descending hash code, since it compares y's hash to x's.
        /// </summary>
        private readonly ComparerByHash m_comparerByHash = new ComparerByHash();

        private readonly List<T> m_collection = new List<T>();

        internal int Count
        {
            get { return this.m_collection.Count; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.m_collection.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(T item)
        {
            this.m_collection.Add(item);
        }

        internal void AddRange(IEnumerable<T> items)
        {
            this.m_collection.AddRange(items);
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
            // A found index means an item with an equal hash exists, so the new item goes right
            // after it, inside the same run.
            int ind = this.m_collection.BinarySearch(item, this.m_comparerByHash);

            if (ind >= 0)
            {
                this.m_collection.Insert(ind + 1, item);
                return;
            }

            // Turns the complement that BinarySearch returns into the insertion point, so -3
            // becomes 2; this equals ~ind.
            ind = -ind - 1;

            this.m_collection.Insert(ind, item);
        }

        internal void Clear()
        {
            this.m_collection.Clear();
        }

        /// <summary>
        /// Collects, from the run of equal-hash items, those the comparer calls equal. Items the
        /// comparer would call equal but whose hash differs are not found.
        /// </summary>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer)
        {
            List<T> outList = new List<T>();
            int index = FindFirstIndex(item);

            if (index >= 0)
            {
                for (; index < this.m_collection.Count; index++)
                {
                    var toItem = this.m_collection[index];
                    if (m_comparerByHash.Compare(toItem, item) != 0)
                    {
                        break;
                    }

                    if (comparer.Equals(toItem, item))
                    {
                        outList.Add(toItem);
                    }
                }
            }

            return outList;
        }

        /// <summary>
        /// With compareByHash false it scans the whole list, so the result does not depend on hash
        /// order.
        /// </summary>
        internal List<T> FindAll(T item, IEqualityComparer<T> comparer, bool compareByHash)
        {
            if (compareByHash)
            {
                return FindAll(item, comparer);
            }

            List<T> outList = new List<T>();
            for (int index = 0; index < this.m_collection.Count; index++)
            {
                if (comparer.Equals(this.m_collection[index], item))
                {
                    outList.Add(this.m_collection[index]);
                }
            }
            return outList;
        }

        /// <summary>
        /// Returns the first match in the equal-hash run, or null when nothing matches or the list
        /// is empty.
        /// </summary>
        internal T FindItem(T item, IEqualityComparer<T> comparer)
        {
            if (this.m_collection.Count == 0)
            {
                return default(T);
            }

            int index = FindFirstIndex(item);

            if (index >= 0)
            {
                for (; index < this.m_collection.Count; index++)
                {
                    var toItem = this.m_collection[index];
                    if (m_comparerByHash.Compare(toItem, item) != 0)
                    {
                        break;
                    }

                    if (comparer.Equals(toItem, item))
                    {
                        return toItem;
                    }
                }
            }

            return default(T);
        }

        /// <summary>
        /// Removes only the first item in the run that is the same reference as item; equal but
        /// distinct objects stay.
        /// </summary>
        internal void Remove(T item)
        {
            int index = FindFirstIndex(item);

            if (index >= 0)
            {
                for (; index < this.m_collection.Count && m_collection[index].GetHashCode() == item.GetHashCode(); index++)
                {
                    if (this.m_collection[index] == item)
                    {
                        this.m_collection.RemoveAt(index);
                        return;
                    }
                }
            }
        }

        internal void Sort()
        {
            this.m_collection.Sort(this.m_comparerByHash);
        }

        /// <summary>
        /// BinarySearch may land anywhere in a run of equal hashes, so this walks back to the start
        /// of the run. With hashes 9, 7, 7, 7, 3 and a search for hash 7 that lands at index 2, it
        /// steps back to index 1. Returns -1 when no item has that hash.
        /// </summary>
        private int FindFirstIndex(T item)
        {
            int index = this.m_collection.BinarySearch(item, this.m_comparerByHash);

            if (index < 0)
            {
                return -1;
            }

            index--;

            for (; index >= 0 && this.m_comparerByHash.Compare(this.m_collection[index], item) == 0; index--)
            {
            }
            index++;
            return index;
        }

        internal class ComparerByHash : IComparer<T>
        {
            #region Methods

            public int Compare(T x, T y)
            {
                return y.GetHashCode().CompareTo(x.GetHashCode());
            }

            #endregion Methods
        }
    }
}
