/*
 * Presents one positional array of field values as an engine row, resolving column ids and names
 * to array positions through the owning table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using IField = SelsaRen.Engine.IField;
using IRow = SelsaRen.Engine.IRow;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class ArrayRow : IRow
    {
        private readonly IField[] m_values;
        private readonly ArrayTable m_table;

        internal ArrayRow(ArrayTable table, IField[] values)
        {
            m_table = table;
            m_values = values;
        }
        public IEnumerator GetEnumerator()
        {
            return m_values.GetEnumerator();
        }

        IEnumerator<IField> IEnumerable<IField>.GetEnumerator()
        {
            // The generic enumerator walks a copy of the array, while the non-generic one walks
            // the array itself.
            return (new List<IField>(m_values)).GetEnumerator();
        }
        SortedDictionary<int, IField>.KeyCollection SelsaRen.Engine.IRow.ColumnIds => null;

        public int Count => m_values.Length;

        public SortedDictionary<int, IField>.ValueCollection Fields => null;

        public bool IsValid => true;

        /// <summary>
        /// The values array must follow the table's column order, because GetColumnIndex supplies
        /// the position used here.
        /// </summary>
        public IField this[int columnId] => this.m_values[m_table.GetColumnIndex(columnId)];

        public IField this[string columnName] => m_values[m_table.GetColumnIndex(columnName)];

        public ushort SlotId => throw new NotImplementedException();

        public SelsaRen.Engine.ITable Table => null;
    }
}
