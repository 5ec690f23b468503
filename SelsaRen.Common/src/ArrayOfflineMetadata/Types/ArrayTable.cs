/*
 * Holds an in-memory table whose rows are field arrays kept sorted by the clustered-index columns,
 * using m_findRowPredicate as the comparer. PrepareInsert, PrepareUpdate and PrepareDelete put
 * values into column order and queue them in PreparedActionCollection; ExecutePrepared then
 * applies the queue to the sorted list. A second predicate on the single filter column drives the
 * filtered CopyData, which copies matching rows from another table and lets each referenced column
 * report values to an ArrayFilter. Add columns before rows, because the find predicate reads the
 * index-column dictionary live and stored rows are never re-sorted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelsaRen.Common.ArrayOfflineMetadata.PreparedActions;
using SelsaRen.Common.ArrayOfflineMetadata.RowConditions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public class ArrayTable : ITable, ICloneable
    {
        /// <summary>
        /// Uses the same RowPredicate as m_findRowPredicate, which InitializeFindPredicate
        /// installs.
        /// </summary>
        private readonly PreparedActionCollection m_preparedActions = new PreparedActionCollection();
        /// <summary>
        /// Kept sorted by m_findRowPredicate; every BinarySearch and Insert on this list depends on
        /// that order.
        /// </summary>
        private readonly List<IField[]> m_rows = new List<IField[]>();
        private RowPredicate m_filterRowPredicate;
        private RowPredicate m_findRowPredicate;
        /// <summary>
        /// A column's position in this list is the column index used by the dictionaries, the
        /// predicates and the field arrays.
        /// </summary>
        private List<ArrayColumn> m_columns = new List<ArrayColumn>();
        private Dictionary<int, IColumn> m_columnsDictionary = new Dictionary<int, IColumn>();
        /// <summary>
        /// Maps a source column Id to its position, while m_columnsName maps a column name to its
        /// position.
        /// </summary>
        private Dictionary<int, int> m_columnsId = new Dictionary<int, int>();
        private Dictionary<string, int> m_columnsName = new Dictionary<string, int>();
        /// <summary>
        /// -1 means no filter column has been set.
        /// </summary>
        private int m_filterColumnIndex = -1;
        /// <summary>
        /// Holds the columns marked as part of the clustered index. This same dictionary object is
        /// the find predicate's key set, so index columns added later join the key.
        /// </summary>
        private Dictionary<int, IColumn> m_indexColumnsDictionary = new Dictionary<int, IColumn>();
        public IColumn FilteredColumn => m_filterColumnIndex < 0 ? null : GetColumn(m_filterColumnIndex);
        internal Dictionary<int, IColumn> FilteredColumnDictionary
        {
            get
            {
                // Rebuilt on every read, holding the filter column or nothing.
                // InitializeFilterPredicate keeps one such snapshot, so the filter predicate
                // changes only when SetFilterColumn runs again.
                var filterColumnsDictionary = new Dictionary<int, IColumn>();
                if (m_filterColumnIndex >= 0)
                {
                    filterColumnsDictionary.Add(m_filterColumnIndex, GetColumn(m_filterColumnIndex));
                }
                return filterColumnsDictionary;
            }
        }
        private int m_lastColumnId;
        private List<ReferencedColumn> m_referencedColumns = new List<ReferencedColumn>();
        public ArrayTable(int id, string name)
        {
            Id = id;
            FullName = name;
            // The find predicate is built first so the action queue has a comparer before any
            // Prepare call.
            InitializeFindPredicate();
            InitializeFilterPredicate();
        }
        public bool IsApplicationTable => throw new NotSupportedException();
        public ReadOnlyCollection<IField[]> Rows => m_rows.AsReadOnly();
        public object Clone()
        {
            // The clone shares the column list, the dictionaries and the referenced columns with
            // this table: the same objects, not copies. It starts with no rows and no queued
            // actions, and a column added to either table appears in both.
            var clone = new ArrayTable(Id, FullName)
            {
                m_columns = m_columns,
                m_columnsName = m_columnsName,
                m_columnsId = m_columnsId,
                m_columnsDictionary = m_columnsDictionary,
                m_indexColumnsDictionary = m_indexColumnsDictionary,
                m_filterColumnIndex = m_filterColumnIndex,
                m_referencedColumns = m_referencedColumns
            };
            // The constructor built predicates over the clone's own empty dictionaries before the
            // initializer replaced them, so both predicates are rebuilt here against the shared
            // columns.
            clone.InitializeFindPredicate();
            clone.InitializeFilterPredicate();
            return clone;
        }
        public Dictionary<int, IColumn>.KeyCollection ColumnIds => m_columnsDictionary.Keys;
        public Dictionary<int, IColumn>.ValueCollection Columns => m_columnsDictionary.Values;
        public string FullName { get; }
        public bool HasClusteredIndex => throw new NotSupportedException();
        public bool HasIdentityColumn => throw new NotSupportedException();
        public bool HasPrimaryKey => throw new NotSupportedException();
        public int Id { get; }
        public bool IsKnown => true;
        public bool IsSystemTable => true;
        /// <summary>
        /// Takes a position in m_columns, not a column Id.
        /// </summary>
        public IColumn this[int columnId] => m_columns[columnId];
        public string Name => throw new NotSupportedException();
        public string SchemaName => throw new NotSupportedException();
        public void AddColumn(IColumn inColumn)
        {
            // The new column's position is the current column count, so the third column added
            // gets 2. A duplicate name or Id throws from Dictionary.Add after the column has
            // already been appended to m_columns.
            var newColumn = new ArrayColumn(inColumn);
            m_lastColumnId = m_columns.Count;
            m_columns.Add(newColumn);
            m_columnsName.Add(newColumn.Name, m_lastColumnId);
            m_columnsId.Add(newColumn.Id, m_lastColumnId);
            m_columnsDictionary.Add(m_lastColumnId, newColumn);
            if (inColumn.IsPartOfClusteredIndex)
            {
                m_indexColumnsDictionary.Add(m_lastColumnId, newColumn);
            }
            m_lastColumnId++;
        }
        public void AddReferenceColumn(string columnName, string referencedTable)
        {
            // default(ColumnType) means no conversion: FindReferences skips
            // TypeHelper.ConvertValue for it.
            AddReferenceColumn(columnName, referencedTable, default(ColumnType));
        }
        public void AddReferenceColumn(int inIndex, string referencedTable)
        {
            AddReferenceColumn(inIndex, referencedTable, default(ColumnType));
        }
        public void AddReferenceColumn(int inIndex, string referencedTable, ColumnType convertToType)
        {
            // inIndex is a source column Id, resolved to a position through m_columnsId.
            int columnIndex = GetColumnIndex(inIndex);
            if (columnIndex == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }
            // m_columns holds only ArrayColumn, so this match always succeeds and supplies the
            // source type for conversion.
            if (GetColumn(columnIndex) is ArrayColumn column)
            {
                m_referencedColumns.Add(new ReferencedColumn(columnIndex, referencedTable, column.ColumnType, convertToType));
            }
        }
        public void AddReferenceColumn(string columnName, string referencedTable, ColumnType convertToType)
        {
            int columnIndex = GetColumnIndex(columnName);
            if (columnIndex == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }
            if (GetColumn(columnIndex) is ArrayColumn column)
            {
                m_referencedColumns.Add(new ReferencedColumn(columnIndex, referencedTable, column.ColumnType, convertToType));
            }
        }
        /// <summary>
        /// The conditional variant first tests the source row with condition and may map the value
        /// through getValue. Either may be null.
        /// </summary>
        public void AddReferenceColumn(int inIndex, string referencedTable, ColumnType convertToType, IRowCondition condition, GetValue getValue = null)
        {
            int columnIndex = GetColumnIndex(inIndex);
            if (columnIndex == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }
            if (GetColumn(columnIndex) is ArrayColumn column)
            {
                m_referencedColumns.Add(new ConditionalReferencedColumn(columnIndex, referencedTable, column.ColumnType, convertToType, getValue,
                    condition));
            }
        }
        /// <summary>
        /// Removes rows and queued actions but keeps the columns and predicates.
        /// </summary>
        public void Clear()
        {
            m_preparedActions.Clear();
            m_rows.Clear();
        }
        public void CopyData(ArrayTable inTable)
        {
            // Every row is copied with cloned fields at its sorted place, and rows with equal keys
            // are all kept.
            foreach (IField[] values in inTable.m_rows)
            {
                CopyRow(values);
            }
        }
        /// <summary>
        /// Applies the queued actions in the order they were queued. Each is located by its old
        /// values: Insert and Update remove a row with an equal key and insert the new values at
        /// their sorted position; Delete removes only an existing row. The queue is emptied
        /// afterwards.
        /// </summary>
        public void ExecutePrepared()
        {
            foreach (PreparedAction prepareAction in m_preparedActions)
            {
                // Throws ColumnNotFoundException through RowPredicate.Compare when the table has
                // no clustered-index columns. With duplicate keys, BinarySearch finds any one of
                // them.
                int index = m_rows.BinarySearch(prepareAction.GetOldValues(), m_findRowPredicate);

                switch (prepareAction.ActionType)
                {
                    case PreparedAction.PreparedActionType.Insert:
                    case PreparedAction.PreparedActionType.Update:
                        if (index >= 0)
                        {
                            m_rows.RemoveAt(index);
                        }
                        // The new values may carry another key, so their place is searched again.
                        // BinarySearch returns the bitwise complement of the insertion point
                        // when nothing matches, so ~newIndex keeps the list sorted.
                        int newIndex = m_rows.BinarySearch(prepareAction.GetNewValues(), m_findRowPredicate);
                        m_rows.Insert(newIndex < 0 ? ~newIndex : newIndex, prepareAction.GetNewValues());
                        break;
                    case PreparedAction.PreparedActionType.Delete:
                        if (index >= 0)
                        {
                            m_rows.RemoveAt(index);
                        }
                        break;
                }
            }
            m_preparedActions.Clear();
        }
        public IColumn GetColumn(int index)
        {
            return m_columns[index];
        }
        public int GetColumnIndex(string inName)
        {
            // Returns the position or -1; callers test for -1 and throw ColumnNotFoundException.
            if (m_columnsName.TryGetValue(inName, out int id))
            {
                return id;
            }
            return -1;
        }
        public int GetColumnIndex(int inId)
        {
            if (m_columnsId.TryGetValue(inId, out int id))
            {
                return id;
            }
            return -1;
        }
        public IColumn GetFilteredColumns(int index)
        {
            return m_columns[index];
        }
        /// <summary>
        /// Unwraps each field through OfflineDataReaderHelper.GetValue into a plain object array in
        /// column order, the form RowPredicate.IsTrue expects for its origin values.
        /// </summary>
        internal static object[] ConvertToValues(IField[] values)
        {
            var resultValues = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                resultValues[i] = OfflineDataReaderHelper.GetValue(values[i].GetValue());
            }
            return resultValues;
        }
        internal void CopyData(ArrayTable inTable, ArrayFilter filter)
        {
            // Only rows whose filter column equals the Id of the current filter incident are
            // copied. SetFilterColumn must have been called, or the predicate has no key column
            // and throws. A one-element origin still works, because IsTrue reads origins by key
            // order when the lengths differ.
            m_filterRowPredicate.OriginValues = new[] { filter.CurrentFilterIncident.Id };
            foreach (var rowValues in inTable.m_rows)
            {
                if (!m_filterRowPredicate.IsTrue(rowValues))
                {
                    continue;
                }
                CopyRow(rowValues);
                // Each copied row lets every referenced column add the values it points to as new
                // incidents on the filter.
                foreach (var column in m_referencedColumns)
                {
                    column.FindReferences(filter, inTable, rowValues);
                }
            }
        }
        internal static IField[] PrepareDataRowValues(IField[] values, ArrayTable arrayTable)
        {
            return arrayTable.PrepareDataRowValues(values);
        }
        public void PrepareDelete(IField[] values)
        {
            // The delete is always queued. If no queued insert has the same key, the old row is
            // also inserted into the list now when missing. Example: deleting key 5 from an empty
            // table adds the row with key 5 here, and ExecutePrepared then removes it.
            var resultValues = PrepareDataRowValues(values);
            if (m_preparedActions.AddDeleteAction(resultValues))
            {
                int nearestIndex = m_rows.BinarySearch(resultValues, m_findRowPredicate);
                if (nearestIndex < 0)
                {
                    m_rows.Insert(~nearestIndex, resultValues);
                }
            }
        }
        public void PrepareInsert(params IField[] values)
        {
            // Only queues the row; it appears in Rows after ExecutePrepared.
            var resultValues = PrepareDataRowValues(values);
            m_preparedActions.AddInsertAction(resultValues);
        }
        public void PrepareUpdate(IField[] oldValues, IField[] newValues)
        {
            var resultOldValues = PrepareDataRowValues(oldValues);
            var resultNewValues = PrepareDataRowValues(newValues);
            // As in PrepareDelete, the old row is inserted at once when it is missing and no
            // queued insert has its key. ExecutePrepared then removes it and stores the new values
            // at their sorted place.
            if (m_preparedActions.AddUpdateAction(resultOldValues, resultNewValues))
            {
                int nearestIndex = m_rows.BinarySearch(resultOldValues, m_findRowPredicate);
                if (nearestIndex < 0)
                {
                    m_rows.Insert(~nearestIndex, resultOldValues);
                }
            }
        }
        public void SetFilterColumn(string inName)
        {
            int index = GetColumnIndex(inName);
            if (index == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }
            m_filterColumnIndex = index;
            // The filter predicate must be rebuilt because it holds a snapshot of
            // FilteredColumnDictionary.
            InitializeFilterPredicate();
        }
        public void SetFilterColumn(int inIndex)
        {
            int index = GetColumnIndex(inIndex);
            if (index == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }
            m_filterColumnIndex = index;
            InitializeFilterPredicate();
        }
        public override string ToString()
        {
            return $"Name '{FullName}', Row count '{m_rows.Count}'";
        }

        /// <summary>
        /// When the array length differs from the column count, rebuilds the array in column order
        /// by matching each field's ColumnId to the column Ids. Fields with unknown Ids are dropped
        /// and unfilled columns get DBNull. Example: for columns with Ids 10 and 20 and input
        /// [field for 20], the result is [DBNull, field for 20]. An array of the right length is
        /// kept in the order given.
        /// </summary>
        private static void CheckFields(ref IField[] values, ArrayTable table)
        {
            if (values == null)
            {
                return;
            }
            if (values.Length != table.Columns.Count)
            {
                var newFields = new IField[table.Columns.Count];
                for (int i = 0; i < newFields.Length; i++)
                {
                    newFields[i] = null;
                }
                foreach (IField field in values)
                {
                    int index = table.GetColumnIndex(field.ColumnId);
                    if (index >= 0)
                    {
                        newFields[index] = field;
                    }
                }
                for (int i = 0; i < newFields.Length; i++)
                {
                    if (newFields[i] == null)
                    {
                        newFields[i] = new ValueField(DBNull.Value);
                    }
                }
                values = newFields;
            }
        }
        private void CopyRow(IField[] row)
        {
            // Cloning each field leaves the source table's arrays untouched. Every field must
            // implement ICloneable, or the cast throws.
            var copyRow = new IField[row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                copyRow[i] = (IField)((ICloneable)row[i]).Clone();
            }
            int nearestIndex = m_rows.BinarySearch(copyRow, m_findRowPredicate);
            if (nearestIndex < 0)
            {
                m_rows.Insert(~nearestIndex, copyRow);
            }
            else
            {
                // On an equal key the copy goes in before the existing match, so duplicates are
                // kept.
                m_rows.Insert(nearestIndex, copyRow);
            }
        }
        private void InitializeFilterPredicate()
        {
            m_filterRowPredicate = new RowPredicate(FilteredColumnDictionary);
        }
        private void InitializeFindPredicate()
        {
            m_findRowPredicate = new RowPredicate(m_indexColumnsDictionary);
            m_preparedActions.SetRowPredicate(m_findRowPredicate);
        }
        private IField[] PrepareDataRowValues(IField[] values)
        {
            // After CheckFields the array has one field per column, so position i matches
            // m_columns[i].
            CheckFields(ref values, this);
            var resultFields = new IField[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] is ValueField field)
                {
                    // The caller's ValueField object itself is bound to the column; any other
                    // field is wrapped in a new Field.
                    field.InternalColumn = m_columns[i];
                    resultFields[i] = field;
                }
                else
                {
                    resultFields[i] = new Field(values[i], m_columns[i]);
                }
            }
            return resultFields;
        }
        /// <summary>
        /// Describes a column whose values identify rows in another table. FindReferences reads the
        /// value from the source row, skips DBNull, converts the value when a destination type is
        /// set, and adds it as a filter incident for that table.
        /// </summary>
        private class ReferencedColumn
        {
            protected readonly int m_columnIndex;
            protected readonly ColumnType m_dstColumnType;
            protected readonly string m_referencedTable;
            protected readonly ColumnType m_srcColumnType;
            internal ReferencedColumn(int columnIndex, string referencedTable, ColumnType srcColumnType, ColumnType dstColumnType)
            {
                m_columnIndex = columnIndex;
                m_referencedTable = referencedTable;
                m_srcColumnType = srcColumnType;
                m_dstColumnType = dstColumnType;
            }
            internal virtual void FindReferences(ArrayFilter filter, ArrayTable sourceTable, IField[] srcRow)
            {
                var srcValue = OfflineDataReaderHelper.GetValue(srcRow[m_columnIndex].GetValue());
                if (srcValue is DBNull)
                {
                    return;
                }
                if (m_dstColumnType != default(ColumnType))
                {
                    srcValue = TypeHelper.ConvertValue(srcValue, m_srcColumnType, m_dstColumnType);
                }
                filter.AddFilterIncident(m_referencedTable, srcValue);
            }
        }
        private class ConditionalReferencedColumn : ReferencedColumn
        {
            private readonly IRowCondition m_condition;
            private readonly GetValue m_getValue;
            internal ConditionalReferencedColumn(int columnIndex, string referencedTable, ColumnType srcColumnType, ColumnType dstColumnType, GetValue getValue, IRowCondition condition) : base(columnIndex, referencedTable, srcColumnType, dstColumnType)
            {
                m_getValue = getValue;
                m_condition = condition;
            }
            internal override void FindReferences(ArrayFilter filter, ArrayTable sourceTable, IField[] srcRow)
            {
                // The row is wrapped as an ArrayRow of the source table so the condition can read
                // its columns. A null condition lets every row through.
                if (m_condition != null && m_condition.IsTrue(new ArrayRow(sourceTable, srcRow)) == false)
                {
                    return;
                }
                var srcValue = OfflineDataReaderHelper.GetValue(srcRow[m_columnIndex].GetValue());
                // getValue runs before the DBNull check, unlike in the base class, so it can turn
                // a value into DBNull to skip it.
                if (m_getValue != null)
                {
                    srcValue = m_getValue(srcValue);
                }
                if (!(srcValue is DBNull))
                {
                    if (m_dstColumnType != default(ColumnType))
                    {
                        srcValue = TypeHelper.ConvertValue(srcValue, m_srcColumnType, m_dstColumnType);
                    }
                    filter.AddFilterIncident(m_referencedTable, srcValue);
                }
            }
        }
    }
}
