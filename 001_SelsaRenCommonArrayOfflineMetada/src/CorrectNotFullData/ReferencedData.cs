/*
 * Describes how a main-table row links to rows of a dependent table. An optional condition gates
 * processing, and main columns give the values to search for. Depended columns pick the dependent
 * table's columns to compare against, and fail columns build a separate row from the main row.
 * Callers check IsAllowedProcess, use GetRowPredicate to search the dependent table, and use
 * GetFailRowData to get field values built from the main row.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    using System.Collections.Generic;
    using RowConditions;
    using Types;

    internal class ReferencedData
    {
        private readonly string m_dependTable;
        private readonly IRowCondition m_condition;
        private readonly List<IReferencedColumn> m_mainColumns;
        private readonly List<ReferencedColumn> m_dependedColumns;
        private readonly List<IReferencedColumn> m_failColumns;
        /// <summary>
        /// Built lazily on the first GetRowPredicate call and reused afterwards; only its
        /// OriginValues change between calls.
        /// </summary>
        private RowPredicate m_predicate;

        internal ReferencedData(string dependTable, IRowCondition condition,
            IEnumerable<IReferencedColumn> mainColumns, IEnumerable<ReferencedColumn> dependedColumns,
            IEnumerable<IReferencedColumn> failColumns)
        {
            m_condition = condition;
            m_dependTable = dependTable;
            m_mainColumns = new List<IReferencedColumn>(mainColumns);
            m_dependedColumns = new List<ReferencedColumn>(dependedColumns);
            m_failColumns = new List<IReferencedColumn>(failColumns);
        }

        public string DependTable
        {
            get { return m_dependTable; }
        }

        internal List<IReferencedColumn> FailColumns
        {
            get { return m_failColumns; }
        }

        public bool IsAllowedProcess(ArrayRow mainRow)
        {
            // A null condition means every main row is processed.
            return m_condition == null || m_condition.IsTrue(mainRow);
        }

        public RowPredicate GetRowPredicate(ArrayRow mainRow, ArrayTable dependedTable)
        {
            // The column map comes from the table passed on the first call, and later calls reuse
            // it even if they pass a different table.
            if (m_predicate == null)
            {
                var columns = new Dictionary<int, SelsaRen.Engine.IColumn>();
                foreach (var dependedColumn in m_dependedColumns)
                {
                    var index = dependedTable.GetColumnIndex(dependedColumn.ColumnId);
                    // Dictionary.Add throws if two depended columns resolve to the same index.
                    columns.Add(index, dependedTable.GetColumn(index));
                }
                m_predicate = new RowPredicate(columns);
            }
            // The same predicate instance is returned every time, so a caller must finish with it
            // before the next call overwrites these values.
            m_predicate.OriginValues = GetValuesForSearch(mainRow);
            return m_predicate;
        }

        public SelsaRen.Engine.IField[] GetFailRowData(ArrayRow mainRow)
        {
            // One field per fail column, in list order; an empty list gives an empty array.
            var fields = new SelsaRen.Engine.IField[FailColumns.Count];
            for (int i = 0; i < FailColumns.Count; i++)
            {
                fields[i] = new ValueField(FailColumns[i].GetValue(mainRow));
            }
            return fields;
        }

        private object[] GetValuesForSearch(ArrayRow mainRow)
        {
            // Values follow the order of the main columns as given to the constructor, so two main
            // columns give a two-element array.
            var values = new object[m_mainColumns.Count];
            for (int i = 0; i < m_mainColumns.Count; i++)
            {
                values[i] = m_mainColumns[i].GetValue(mainRow);
            }
            return values;
        }
    }
}
