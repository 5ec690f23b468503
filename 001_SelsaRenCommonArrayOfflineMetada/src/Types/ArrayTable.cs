/*
 * Holds an in-memory table as a list of field arrays kept sorted by the clustered-index columns,
 * plus lookups that map column names and ids to column positions. Changes are staged as prepared
 * insert, update and delete actions and then applied in one pass by ExecutePrepared. Every row
 * search uses binary search through the find predicate, so columns, including at least one index
 * column, must be added before rows are searched or stored. Incoming rows are normalised to one
 * field per column and bound to their columns before use. CopyData with a filter copies only rows
 * whose filter column matches the current filter incident, and reports the values of referenced
 * columns back to the filter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.ArrayOfflineMetadata.PreparedActions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public class ArrayTable : ITable, ICloneable
    {
        #region Fields

        private readonly int m_id;

        private readonly string m_name;

        /// <summary>
        /// Holds the position of the column being added inside AddColumn; after each call it equals
        /// the number of columns.
        /// </summary>
        private int m_lastColumnId;

        /// <summary>
        /// Orders and finds rows by the index columns. It holds a reference to
        /// m_indexColumnsDictionary, so index columns added after construction are still used.
        /// </summary>
        private RowPredicate m_findRowPredicate;

        /// <summary>
        /// Matches rows against the filter value on the filter column. It is built from a snapshot
        /// dictionary, so it must be rebuilt whenever the filter column changes.
        /// </summary>
        private RowPredicate m_filterRowPredicate;

        /// <summary>
        /// Rows are kept in ascending order of the index columns as defined by m_findRowPredicate;
        /// every binary search on this list depends on that order.
        /// </summary>
        private readonly List<IField[]> m_rows = new List<IField[]>();

        private readonly PreparedActionCollection m_preparedActions = new PreparedActionCollection();

        /// <summary>
        /// Keyed by column position, not column id; m_columnsId and m_columnsName map ids and names
        /// to those positions.
        /// </summary>
        private Dictionary<int, IColumn> m_columnsDictionary = new Dictionary<int, IColumn>();

        /// <summary>
        /// Subset of m_columnsDictionary holding the clustered-index columns, keyed by position;
        /// these columns are the sort key of m_rows.
        /// </summary>
        private Dictionary<int, IColumn> m_indexColumnsDictionary = new Dictionary<int, IColumn>();

        private Dictionary<int, int> m_columnsId = new Dictionary<int, int>();

        private Dictionary<string, int> m_columnsName = new Dictionary<string, int>();

        /// <summary>
        /// Position of the filter column, or -1 when SetFilterColumn has not been called.
        /// </summary>
        private int m_filterColumnIndex = -1;

        private List<ArrayColumn> m_columns = new List<ArrayColumn>();

        /// <summary>
        /// Columns whose values, for each row copied under a filter, are registered with that
        /// filter against another table's name.
        /// </summary>
        private List<ReferencedColumn> m_referencedColumns = new List<ReferencedColumn>();

        #endregion Fields

        #region Constructors

        public ArrayTable(int id, string name)
        {
            this.m_id = id;
            this.m_name = name;

            InitializeFindPredicate();

            InitializeFilterPredicate();
        }

        #endregion Constructors

        #region Properties

        public Dictionary<int, IColumn>.ValueCollection Columns
        {
            get { return m_columnsDictionary.Values; }
        }

        public Dictionary<int, IColumn>.KeyCollection ColumnIds
        {
            get { return m_columnsDictionary.Keys; }
        }

        public bool HasClusteredIndex
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasIdentityColumn
        {
            get { throw new NotImplementedException(); }
        }

        public bool HasPrimaryKey
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsApplicationTable
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsKnown
        {
            get { return true; }
        }

        public bool IsSystemTable
        {
            get { return true; }
        }

        public IColumn FilteredColumn
        {
            get
            {
                // Null when no filter column has been set.
                if (this.m_filterColumnIndex < 0)
                {
                    return null;
                }

                return GetColumn(this.m_filterColumnIndex);
            }
        }

        public int Id
        {
            get { return this.m_id; }
        }

        public ReadOnlyCollection<IField[]> Rows
        {
            get { return this.m_rows.AsReadOnly(); }
        }

        public string FullName
        {
            get { return this.m_name; }
        }

        public string Name
        {
            get { throw new NotImplementedException(); }
        }

        public string SchemaName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Builds a new dictionary on each call, holding at most the filter column, so callers get
        /// a snapshot that later SetFilterColumn calls do not change.
        /// </summary>
        internal Dictionary<int, IColumn> FilteredColumnDictionary
        {
            get
            {
                Dictionary<int, IColumn> dictionary = new Dictionary<int, IColumn>();
                if (this.m_filterColumnIndex >= 0)
                {
                    dictionary.Add(this.m_filterColumnIndex, GetColumn(this.m_filterColumnIndex));
                }

                return dictionary;
            }
        }

        #endregion Properties

        #region Indexers

        /// <summary>
        /// Despite the parameter name, this indexes by column position, the same as GetColumn.
        /// </summary>
        public IColumn this[int columnId]
        {
            get { return this.m_columns[columnId]; }
        }

        #endregion Indexers

        #region Methods

        public void AddColumn(IColumn inColumn)
        {
            ArrayColumn arrayColumn = new ArrayColumn(inColumn);

            // The new column's position is the current count, so the third column added gets
            // position 2. That position is the value stored in the name and id lookups and the key
            // in the dictionaries.
            this.m_lastColumnId = this.m_columns.Count;
            this.m_columns.Add(arrayColumn);

            // Dictionary.Add throws ArgumentException on a duplicate column name or id.
            this.m_columnsName.Add(arrayColumn.Name, this.m_lastColumnId);

            this.m_columnsId.Add(arrayColumn.Id, this.m_lastColumnId);

            this.m_columnsDictionary.Add(this.m_lastColumnId, arrayColumn);

            // Index columns join the sort key used for rows.
            if (inColumn.IsPartOfClusteredIndex)
            {
                this.m_indexColumnsDictionary.Add(this.m_lastColumnId, arrayColumn);
            }

            this.m_lastColumnId++;
        }

        /// <summary>
        /// Same bookkeeping as the IColumn overload, but the caller states whether the column
        /// belongs to the index.
        /// </summary>
        public void AddColumn(string columnName, int columnId, string fullTypeName, DatabaseFieldType databaseFieldType, ColumnType columnType, bool isIndexColumn)
        {
            ArrayColumn column = new ArrayColumn(columnName, columnId, fullTypeName, databaseFieldType, columnType);

            this.m_lastColumnId = this.m_columns.Count;
            this.m_columns.Add(column);

            this.m_columnsName.Add(columnName, this.m_lastColumnId);

            this.m_columnsId.Add(columnId, this.m_lastColumnId);

            this.m_columnsDictionary.Add(this.m_lastColumnId, column);

            if (isIndexColumn)
            {
                this.m_indexColumnsDictionary.Add(this.m_lastColumnId, column);
            }

            this.m_lastColumnId++;
        }

        public void AddReferenceColumn(string columnName, string referencedTable)
        {
            AddReferenceColumn(columnName, referencedTable, ColumnType.None);
        }

        public void AddReferenceColumn(int inIndex, string referencedTable)
        {
            AddReferenceColumn(inIndex, referencedTable, ColumnType.None);
        }

        /// <summary>
        /// Resolves the column id to a position, then records the column's own type as the source
        /// type. That lets values be converted to convertToType when references are collected;
        /// ColumnType.None skips the conversion.
        /// </summary>
        public void AddReferenceColumn(int inIndex, string referencedTable, ColumnType convertToType)
        {
            int columnIndex = GetColumnIndex(inIndex);
            if (columnIndex == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }

            ArrayColumn column = GetColumn(columnIndex) as ArrayColumn;
            if (column != null)
            {
                this.m_referencedColumns.Add(new ReferencedColumn(columnIndex, referencedTable, column.ColumnType, convertToType));
            }
        }

        /// <summary>
        /// Same as the id overload, but looks the column up by name.
        /// </summary>
        public void AddReferenceColumn(string columnName, string referencedTable, ColumnType convertToType)
        {
            int columnIndex = GetColumnIndex(columnName);
            if (columnIndex == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }

            ArrayColumn column = GetColumn(columnIndex) as ArrayColumn;
            if (column != null)
            {
                this.m_referencedColumns.Add(new ReferencedColumn(columnIndex, referencedTable, column.ColumnType, convertToType));
            }
        }

        /// <summary>
        /// ConditionalReferencedColumn first tests the condition against the source row. It then applies
        /// getValue before the DBNull check, so getValue can suppress a reference by returning
        /// DBNull.
        /// </summary>
        public void AddReferenceColumn(int inIndex, string referencedTable, ColumnType convertToType, RowConditions.IRowCondition condition, GetValue getValue)
        {
            int columnIndex = GetColumnIndex(inIndex);
            if (columnIndex == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }

            ArrayColumn column = GetColumn(columnIndex) as ArrayColumn;
            if (column != null)
            {
                // Either condition or getValue may be null; a null value skips the test or the
                // transformation respectively.
                this.m_referencedColumns.Add(new ConditionalReferencedColumn(columnIndex, referencedTable, column.ColumnType, convertToType, getValue, condition));
            }
        }

        /// <summary>
        /// Drops staged actions and rows but keeps the columns, the lookups and the filter column.
        /// </summary>
        public void Clear()
        {
            this.m_preparedActions.Clear();
            this.m_rows.Clear();
        }

        /// <summary>
        /// The clone shares the column list, lookups and referenced columns with this table by
        /// reference, while its rows and prepared actions start empty. The predicates are rebuilt
        /// because the constructor built them over the new table's own empty dictionaries before
        /// the initializer replaced those dictionaries.
        /// </summary>
        public object Clone()
        {
            ArrayTable arrayTable = new ArrayTable(this.m_id, this.m_name)
            {
                m_columns = this.m_columns,
                m_columnsName = this.m_columnsName,
                m_columnsId = this.m_columnsId,
                m_columnsDictionary = this.m_columnsDictionary,
                m_indexColumnsDictionary = this.m_indexColumnsDictionary,
                m_filterColumnIndex = this.m_filterColumnIndex,
                m_referencedColumns = this.m_referencedColumns
            };

            arrayTable.InitializeFindPredicate();
            arrayTable.InitializeFilterPredicate();

            return arrayTable;
        }

        /// <summary>
        /// Appends clones of every row of inTable at their sorted positions. Rows already present
        /// are kept, so rows with equal keys end up side by side.
        /// </summary>
        public void CopyData(ArrayTable inTable)
        {
            foreach (IField[] row in inTable.m_rows)
            {
                CopyRow(row);
            }
        }

        /// <summary>
        /// Applies staged actions in the order the collection enumerates them. Each action's old
        /// row is located by binary search. Inserts and updates remove that row if it is present
        /// and then put the new row at its sorted position; deletes only remove it.
        /// </summary>
        public void ExecutePrepared()
        {
            int findIndex;

            foreach (PreparedAction action in this.m_preparedActions)
            {
                findIndex = this.m_rows.BinarySearch(action.GetOldValues(), this.m_findRowPredicate);

                switch (action.ActionType)
                {
                    case PreparedAction.PreparedActionType.Insert:
                    case PreparedAction.PreparedActionType.Update:

                        if (findIndex >= 0)
                        {
                            this.m_rows.RemoveAt(findIndex);
                        }

                        int insertIndex = this.m_rows.BinarySearch(action.GetNewValues(), this.m_findRowPredicate);
                        // A negative BinarySearch result is the bitwise complement of the
                        // insertion point, so -3 means insert at index 2.
                        this.m_rows.Insert(insertIndex < 0 ? ~insertIndex : insertIndex, action.GetNewValues());

                        break;

                    case PreparedAction.PreparedActionType.Delete:

                        if (findIndex >= 0)
                        {
                            this.m_rows.RemoveAt(findIndex);
                        }

                        break;
                }
            }

            this.m_preparedActions.Clear();
        }

        public IColumn GetColumn(int index)
        {
            return this.m_columns[index];
        }

        /// <summary>
        /// Returns -1 rather than throwing when the name is unknown; callers check for -1.
        /// </summary>
        public int GetColumnIndex(string inName)
        {
            int index;

            if (this.m_columnsName.TryGetValue(inName, out index))
            {
                return index;
            }

            return -1;
        }

        /// <summary>
        /// Maps a column id, as given when the column was added, to its position, or returns -1.
        /// </summary>
        public int GetColumnIndex(int inId)
        {
            int index;
            if (this.m_columnsId.TryGetValue(inId, out index))
            {
                return index;
            }

            return -1;
        }

        public IColumn GetFilteredColumns(int index)
        {
            return this.m_columns[index];
        }

        /// <summary>
        /// The row to delete is normalised. When the action collection accepts it and no row with
        /// the same key is present, the row is inserted into m_rows, so a later search by key finds
        /// a row there.
        /// </summary>
        public void PrepareDelete(IField[] values)
        {
            IField[] fields = PrepareDataRowValues(values);

            if (this.m_preparedActions.AddDeleteAction(fields))
            {
                int findIndex = this.m_rows.BinarySearch(fields, this.m_findRowPredicate);

                if (findIndex < 0)
                {
                    this.m_rows.Insert(~findIndex, fields);
                }
            }
        }

        /// <summary>
        /// Unlike delete and update, an insert touches no rows until ExecutePrepared.
        /// </summary>
        public void PrepareInsert(IField[] values)
        {
            IField[] fields = PrepareDataRowValues(values);

            this.m_preparedActions.AddInsertAction(fields);
        }

        /// <summary>
        /// Both rows are normalised. When the collection accepts the update and the old key is
        /// missing, the old row is placed in m_rows, so ExecutePrepared has a row to remove before
        /// it inserts the new one.
        /// </summary>
        public void PrepareUpdate(IField[] oldValues, IField[] newValues)
        {
            IField[] oldFields = PrepareDataRowValues(oldValues);

            IField[] newFields = PrepareDataRowValues(newValues);

            if (this.m_preparedActions.AddUpdateAction(oldFields, newFields))
            {
                int findIndex = this.m_rows.BinarySearch(oldFields, this.m_findRowPredicate);

                if (findIndex < 0)
                {
                    this.m_rows.Insert(~findIndex, oldFields);
                }
            }
        }

        /// <summary>
        /// Throws ColumnNotFoundException for an unknown name. The filter predicate is rebuilt
        /// because it holds a copy of the filter column dictionary.
        /// </summary>
        public void SetFilterColumn(string inName)
        {
            int index = GetColumnIndex(inName);
            if (index == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }

            this.m_filterColumnIndex = index;

            InitializeFilterPredicate();
        }

        /// <summary>
        /// Takes a column id, not a position.
        /// </summary>
        public void SetFilterColumn(int inIndex)
        {
            int index = GetColumnIndex(inIndex);
            if (index == -1)
            {
                throw new ColumnNotFoundException("Wrong name for filter column");
            }

            this.m_filterColumnIndex = index;

            InitializeFilterPredicate();
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture,
                                 "Name '{0}', Row count '{1}'", m_name, m_rows.Count);
        }

        /// <summary>
        /// Unwraps each field's value with OfflineDataReaderHelper, giving plain objects in column
        /// order.
        /// </summary>
        internal static object[] ConvertToValues(IField[] values)
        {
            object[] parameters = new object[values.Length];
            for (int index = 0; index < values.Length; index++)
            {
                parameters[index] = OfflineDataReaderHelper.GetValue(values[index].GetValue());
            }

            return parameters;
        }

        /// <summary>
        /// Static entry point that lets code holding a table reach its private row normalisation.
        /// </summary>
        internal static IField[] PrepareDataRowValues(IField[] values, ArrayTable arrayTable)
        {
            return arrayTable.PrepareDataRowValues(values);
        }

        /// <summary>
        /// A filter column must be set first: with none, the predicate has no key columns and
        /// IsTrue throws ColumnNotFoundException. Each source row whose filter column equals the
        /// current incident id is cloned into this table, and each referenced column then reports
        /// that row's value to the filter.
        /// </summary>
        internal void CopyData(ArrayTable inTable, ArrayFilter filter)
        {
            // A one-element origin array is shorter than a row, so RowPredicate compares it
            // positionally: element 0 is matched against the filter column.
            this.m_filterRowPredicate.OriginValues = new object[] { filter.CurrentFilterIncident.Id };

            foreach (IField[] row in inTable.m_rows)
            {
                if (this.m_filterRowPredicate.IsTrue(row))
                {
                    CopyRow(row);

                    foreach (ReferencedColumn column in this.m_referencedColumns)
                    {
                        column.FindReferences(filter, inTable, row);
                    }
                }
            }
        }

        /// <summary>
        /// When the field count already matches the column count, the array is left as it is and
        /// assumed to be in column order. Otherwise each field is placed at the position of its
        /// ColumnId and the gaps become DBNull. With columns of ids 10, 20 and 30 and a single
        /// field for id 30, the result is DBNull, DBNull, that field. Fields with unknown ids are
        /// dropped.
        /// </summary>
        private static void CheckFields(ref IField[] values, ArrayTable table)
        {
            if (values == null)
            {
                return;
            }

            if (values.Length != table.Columns.Count)
            {
                IField[] fields = new IField[table.Columns.Count];

                for (int index = 0; index < fields.Length; index++)
                {
                    fields[index] = null;
                }

                foreach (IField field in values)
                {
                    int columnIndex = table.GetColumnIndex(field.ColumnId);
                    if (columnIndex >= 0)
                    {
                        fields[columnIndex] = field;
                    }
                }

                for (int index = 0; index < fields.Length; index++)
                {
                    if (fields[index] == null)
                    {
                        fields[index] = new ValueField(DBNull.Value);
                    }
                }

                values = fields;
            }
        }

        /// <summary>
        /// Each field must implement ICloneable, or the cast throws InvalidCastException. On a key
        /// match the copy is inserted before the existing row, so duplicates are kept rather than
        /// replaced.
        /// </summary>
        private void CopyRow(IField[] row)
        {
            IField[] newRow = new IField[row.Length];
            for (int index = 0; index < row.Length; index++)
            {
                newRow[index] = (IField)((ICloneable)row[index]).Clone();
            }

            int findIndex = this.m_rows.BinarySearch(newRow, this.m_findRowPredicate);

            if (findIndex < 0)
            {
                this.m_rows.Insert(~findIndex, newRow);
            }
            else
            {
                this.m_rows.Insert(findIndex, newRow);
            }
        }

        private void InitializeFilterPredicate()
        {
            this.m_filterRowPredicate = new RowPredicate(FilteredColumnDictionary);
        }

        private void InitializeFindPredicate()
        {
            this.m_findRowPredicate = new RowPredicate(this.m_indexColumnsDictionary);

            // The prepared action collection gets the same predicate, so it compares rows by the
            // same key.
            this.m_preparedActions.SetRowPredicate(this.m_findRowPredicate);
        }

        /// <summary>
        /// ValueField instances are reused and bound to their column in place, which changes the
        /// caller's objects. Other fields are wrapped in a new Field bound to the column at the
        /// same position.
        /// </summary>
        private IField[] PrepareDataRowValues(IField[] values)
        {
            CheckFields(ref values, this);

            IField[] fields = new IField[values.Length];
            for (int index = 0; index < values.Length; index++)
            {
                ValueField innerField = values[index] as ValueField;
                if (innerField != null)
                {
                    innerField.InternalColumn = this.m_columns[index];
                    fields[index] = innerField;
                }
                else
                {
                    fields[index] = new Field(values[index], this.m_columns[index]);
                }
            }

            return fields;
        }

        #endregion Methods

        /// <summary>
        /// Records one column whose values in copied rows point at rows of another table.
        /// </summary>
        private class ReferencedColumn
        {
            #region Fields

            protected readonly ColumnType m_srcColumnType;

            protected readonly ColumnType m_dstColumnType;

            protected readonly int m_columnIndex;

            protected readonly string m_referencedTable;

            #endregion Fields

            #region Constructors

            internal ReferencedColumn(int columnIndex, string referencedTable, ColumnType srcColumnType,
                                      ColumnType dstColumnType)
            {
                this.m_columnIndex = columnIndex;
                this.m_referencedTable = referencedTable;
                this.m_srcColumnType = srcColumnType;
                this.m_dstColumnType = dstColumnType;
            }

            #endregion Constructors

            #region Methods

            /// <summary>
            /// DBNull values are skipped. Other values are converted when a destination type was
            /// given, then registered with the filter under the referenced table name.
            /// </summary>
            internal virtual void FindReferences(ArrayFilter filter, ArrayTable sourceTable, IField[] srcRow)
            {
                object value = OfflineDataReaderHelper.GetValue(srcRow[m_columnIndex].GetValue());

                if (!(value is DBNull))
                {
                    if (this.m_dstColumnType != ColumnType.None)
                    {
                        value = TypeHelper.ConvertValue(value, m_srcColumnType, m_dstColumnType);
                    }
                    filter.AddFilterIncident(this.m_referencedTable, value);
                }
            }

            #endregion Methods
        }

        private class ConditionalReferencedColumn : ReferencedColumn
        {
            #region Fields

            private readonly GetValue m_getValue;

            private readonly RowConditions.IRowCondition m_condition;

            #endregion Fields

            #region Constructors

            internal ConditionalReferencedColumn(int columnIndex, string referencedTable, ColumnType srcColumnType,
                                       ColumnType dstColumnType, GetValue getValue, RowConditions.IRowCondition condition)
                : base(columnIndex, referencedTable, srcColumnType, dstColumnType)
            {
                this.m_getValue = getValue;
                this.m_condition = condition;
            }

            #endregion Constructors

            #region Methods

            internal override void FindReferences(ArrayFilter filter, ArrayTable sourceTable, IField[] srcRow)
            {
                // Wraps the source row in an ArrayRow over the source table so the condition can
                // read it by column.
                if (this.m_condition != null && !this.m_condition.IsTrue(new ArrayRow(sourceTable, srcRow)))
                {
                    return;
                }

                object value = OfflineDataReaderHelper.GetValue(srcRow[m_columnIndex].GetValue());
                if (this.m_getValue != null)
                {
                    value = this.m_getValue(value);
                }

                if (!(value is DBNull))
                {
                    if (this.m_dstColumnType != ColumnType.None)
                    {
                        value = TypeHelper.ConvertValue(value, m_srcColumnType, m_dstColumnType);
                    }
                    filter.AddFilterIncident(this.m_referencedTable, value);
                }
            }

            #endregion Methods
        }
    }
}
