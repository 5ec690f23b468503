/*
 * Compares and matches field arrays on a set of key columns, given as a dictionary from column
 * position to ArrayColumn. As a comparer it orders ArrayTable rows for List.BinarySearch; as a
 * predicate it checks a row against origin values set beforehand. One instance is shared by
 * ArrayTable and its PreparedActionCollection, so each lookup overwrites OriginValues.
 */
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class RowPredicate : Predicate, IComparer<IField[]>
    {
        /// <summary>
        /// Must be set before IsTrue. It holds either a full row of plain values or only the key
        /// values, in key order.
        /// </summary>
        private object[] m_originValues;
        public Dictionary<int, IColumn> KeyColumnsDictionary { get; }
#region constructors
        internal RowPredicate(Dictionary<int, IColumn> keyColumnsDictionary)
        {
            KeyColumnsDictionary = keyColumnsDictionary;
        }
#endregion constructors
        internal object[] OriginValues
        {
            set { m_originValues = value; }
        }
#region overrides
        /// <summary>
        /// Returns the first nonzero key comparison, taking key columns in the order the dictionary
        /// enumerates them, so that order sets sort priority. When the arrays have equal length,
        /// both are indexed by column position. Otherwise origin is read as one value per key
        /// column, in that order. Example: with keys at positions 0 and 2, origin [a, b] and a
        /// three-field row, a is compared with field 0 and b with field 2.
        /// </summary>
        public int Compare(IField[] origin, IField[] values)
        {
            // An empty key set cannot order rows, so this throws instead of treating every row as
            // equal.
            if (KeyColumnsDictionary.Count == 0)
            {
                throw new ColumnNotFoundException("No columns in keyColumnsDictionary to check rows");
            }
            if (origin.Length == values.Length)
            {
                foreach (var columnKeyValuePair in KeyColumnsDictionary)
                {
                    var originValue = OfflineDataReaderHelper.GetValue(origin[columnKeyValuePair.Key].GetValue());
                    var rowValue = OfflineDataReaderHelper.GetValue(values[columnKeyValuePair.Key].GetValue());
                    // The cast requires each key column to be an ArrayColumn, which holds for the
                    // dictionaries ArrayTable builds.
                    if (TypeHelper.CompareValues(((ArrayColumn)columnKeyValuePair.Value).ColumnType, originValue, rowValue) !=
                        0)
                    {
                        return TypeHelper.CompareValues(((ArrayColumn)columnKeyValuePair.Value).ColumnType, originValue, rowValue);
                    }
                }
            }
            else
            {
                int i = 0;
                foreach (var columnKeyValuePair in KeyColumnsDictionary)
                {
                    var originValue = OfflineDataReaderHelper.GetValue(origin[i++].GetValue());
                    var rowValue = OfflineDataReaderHelper.GetValue(values[columnKeyValuePair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)columnKeyValuePair.Value).ColumnType, originValue, rowValue) !=
                        0)
                    {
                        return TypeHelper.CompareValues(((ArrayColumn)columnKeyValuePair.Value).ColumnType, originValue, rowValue);
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns true only when every key column compares equal. Origin values are used as
        /// stored, while row fields are unwrapped through OfflineDataReaderHelper.GetValue, which
        /// is why ArrayTable.ConvertToValues prepares origins in that unwrapped form.
        /// </summary>
        internal override bool IsTrue(IField[] values)
        {
            if (KeyColumnsDictionary.Count == 0)
            {
                throw new ColumnNotFoundException("No columns in keyColumnsDictionary to check rows");
            }
            if (m_originValues.Length == values.Length)
            {
                foreach (var columnKeyValuePair in KeyColumnsDictionary)
                {
                    var originValue = m_originValues[columnKeyValuePair.Key];
                    var rowValue = OfflineDataReaderHelper.GetValue(values[columnKeyValuePair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)columnKeyValuePair.Value).ColumnType, originValue, rowValue) !=
                        0)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // A short origin array supplies one value per key column in enumeration order;
                // fewer values than key columns throws IndexOutOfRangeException.
                int i = 0;
                foreach (var columnKeyValuePair in KeyColumnsDictionary)
                {
                    var originValue = m_originValues[i++];
                    var rowValue = OfflineDataReaderHelper.GetValue(values[columnKeyValuePair.Key].GetValue());
                    if (TypeHelper.CompareValues(((ArrayColumn)columnKeyValuePair.Value).ColumnType, originValue, rowValue) !=
                        0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
#endregion overrides
    }
}
