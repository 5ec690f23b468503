/*
 * Presents one row of an ArrayTable as an IRow over an array of fields. Lookups by column id or by
 * column name ask the owning table's GetColumnIndex for the array position, so positions in the
 * array follow the indexes that table reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class ArrayRow : IRow
    {
        private readonly ArrayTable m_table;
        private readonly IField[] m_values;

        internal ArrayRow(ArrayTable table, IField[] values)
        {
            m_table = table;
            // The array is kept as given, not copied, so later changes to it show through the row.
            m_values = values;
        }

        public bool IsValid
        {
            get { return true; }
        }

        public int Count
        {
            get { return m_values.Length; }
        }
        public ITable Table
        {
            get { return null; }
        }
        public ushort SlotId
        {
            get { throw new NotImplementedException(); }
        }
        public IField this[int columnId]
        {
            get
            {
                // The table turns the column id into an array index; the index is used on the
                // array without any further check.
                return m_values[m_table.GetColumnIndex(columnId)];
            }
        }
        public IField this[string columnName]
        {
            get
            {
                return m_values[m_table.GetColumnIndex(columnName)];
            }
        }
        public SortedDictionary<int, IField>.ValueCollection Fields
        {
            get { return null; }
        }
        SortedDictionary<int, IField>.KeyCollection IRow.ColumnIds
        {
            get { return null; }
        }

        #region IEnumerable Members
        public IEnumerator GetEnumerator()
        {
            return m_values.GetEnumerator();
        }
        #endregion
        #region IEnumerable<IField> Members
        IEnumerator<IField> IEnumerable<IField>.GetEnumerator()
        {
            // The generic enumerator walks a List copy of the array, while the non-generic one
            // above enumerates the array directly.
            return new List<IField>(m_values).GetEnumerator();
        }
        #endregion
    }
}
