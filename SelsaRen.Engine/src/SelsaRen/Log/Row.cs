using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>
    /// A row as a log operation holds it: its fields by column id (the indexer takes a column id or a column name),
    /// the operation and whether the row is the state before or after it, and the key rows built from the fields
    /// of the clustered index and of the primary key.
    /// </summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public partial class Row : IRow
    {
        private readonly SortedDictionary<int, IField> m_fields = new SortedDictionary<int, IField>();
        [NonSerialized]
        private readonly DmlLogOperation m_operation;
        private readonly BlobDataToOperationRelation m_relation;
        private readonly ITable m_table;
        private readonly ushort m_slotId;
        private readonly bool m_isValid;
        private Row m_clusteredKey;
        private Row m_primaryKey;

        internal Row(DmlLogOperation operation, BlobDataToOperationRelation relation, ITable table, ushort slotId, bool isValid)
        {
            m_operation = operation;
            m_relation = relation;
            m_table = table;
            m_slotId = slotId;
            m_isValid = isValid;
        }

        internal void Add(Field field)
        {
            m_fields[field.ColumnId] = field;
        }

        /// <summary>The field of the column with this id, or null.</summary>
        public Field this[int columnId]
        {
            get
            {
                IField field;
                return m_fields.TryGetValue(columnId, out field) ? (Field)field : null;
            }
        }

        /// <summary>The field of the column with this name (any case), or null.</summary>
        public Field this[string columnName]
        {
            get
            {
                foreach (IField field in m_fields.Values)
                    if (string.Equals(field.Name, columnName, StringComparison.OrdinalIgnoreCase))
                        return (Field)field;
                return null;
            }
        }

        IField IRow.this[int columnId] { get { return this[columnId]; } }
        IField IRow.this[string columnName] { get { return this[columnName]; } }

        public int Count { get { return m_fields.Count; } }
        public SortedDictionary<int, IField>.ValueCollection Fields { get { return m_fields.Values; } }
        public SortedDictionary<int, IField>.KeyCollection ColumnIds { get { return m_fields.Keys; } }
        public bool IsValid { get { return m_isValid; } }
        public ushort SlotId { get { return m_slotId; } }
        public ITable Table { get { return m_table; } }
        public DmlLogOperation Operation { get { return m_operation; } }
        public BlobDataToOperationRelation RelationToOperation { get { return m_relation; } }

        /// <summary>The fields of the row's clustered index columns, as a row.</summary>
        public Row ClusteredKey
        {
            get { return m_clusteredKey ?? (m_clusteredKey = KeyRow(column => column.IsPartOfClusteredIndex)); }
        }

        /// <summary>The fields of the row's primary key columns, as a row.</summary>
        public Row PrimaryKey
        {
            get { return m_primaryKey ?? (m_primaryKey = KeyRow(column => column.IsPartOfPrimaryKey)); }
        }

        internal Row KeyRow(Func<IColumn, bool> isKeyColumn)
        {
            var key = new Row(m_operation, m_relation, m_table, m_slotId, m_isValid);
            foreach (IField field in m_fields.Values)
                if (isKeyColumn(field.Column))
                    key.Add((Field)field);
            return key;
        }

        public IEnumerator<Field> GetEnumerator()
        {
            foreach (IField field in m_fields.Values)
                yield return (Field)field;
        }

        IEnumerator<IField> IEnumerable<IField>.GetEnumerator()
        {
            return m_fields.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace SelsaRen.Log
{
    public partial class Row
    {
        /// <summary>A row of an operation built from the core's row: one field per core field.</summary>
        internal static unsafe Row Create(DmlLogOperation operation, BlobDataToOperationRelation relation, ITable table,
            SelsaRen.EngineCore.CoreRow coreRow)
        {
            var row = new Row(operation, relation, table, coreRow.Slot, coreRow.IsValid);
            foreach (SelsaRen.EngineCore.CoreField coreField in coreRow.Fields)
                row.Add(Field.Create(row, new SelsaRen.Common.FieldHandle(SelsaRen.EngineCore.NativeHeap.NewField(coreField))));
            return row;
        }
    }
}
