/*
 * Links a main-table row to rows of a dependent table. An optional condition gates which main rows
 * are handled, main columns supply the search values, and depended columns pick the
 * dependent-table columns the predicate holds. Fail columns build the field row returned by
 * GetFailRowData.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    using System.Collections.Generic;
    using Engine;
    using RowConditions;
    using Types;

    internal class ReferencedData
    {
        private readonly IRowCondition m_condition;
        private readonly List<ReferencedColumn> m_dependedColumns;
        private readonly List<IReferencedColumn> m_mainColumns;
        private RowPredicate m_predicate;

        internal ReferencedData(
            string dependTable,
            IRowCondition condition,
            IEnumerable<IReferencedColumn> mainColumns,
            IEnumerable<ReferencedColumn> dependedColumns,
            IEnumerable<IReferencedColumn> failColumns)
        {
            m_condition = condition;
            DependTable = dependTable;
            m_mainColumns = new List<IReferencedColumn>(mainColumns);
            m_dependedColumns = new List<ReferencedColumn>(dependedColumns);
            FailColumns = new List<IReferencedColumn>(failColumns);
        }

        public string DependTable { get; }

        internal List<IReferencedColumn> FailColumns { get; }

        /// <summary>
        /// Evaluates each fail column against the main row in order and wraps each result in a
        /// ValueField; with no fail columns the array is empty.
        /// </summary>
        public IField[] GetFailRowData(ArrayRow mainRow)
        {
            IField[] fields = new IField[FailColumns.Count];            
            for (int i = 0; i < FailColumns.Count; i++)
            {
                fields[i] = new ValueField(FailColumns[i].GetValue(mainRow));
            }

            return fields;
        }

        public RowPredicate GetRowPredicate(ArrayRow mainRow, ArrayTable dependedTable)
        {
            // The identifier map is built only on the first call, from the dependedTable passed
            // then, and later calls reuse it whatever table they pass; two depended columns
            // resolving to one index make Dictionary.Add throw.
            if (m_predicate == null)
            {
                var identifiers = new Dictionary<int, IColumn>();
                foreach (ReferencedColumn referencedColumn in m_dependedColumns)
                {
                    int index = dependedTable.GetColumnIndex(referencedColumn.ColumnId);
                    identifiers.Add(index, dependedTable.GetColumn(index));
                }

                m_predicate = new RowPredicate(identifiers);
            }

            // The same predicate instance comes back on every call with its OriginValues replaced,
            // so use each result before calling again for another row.
            m_predicate.OriginValues = GetValuesForSearch(mainRow);
            return m_predicate;
        }

        public bool IsAllowedProcess(ArrayRow mainRow)
        {
            return m_condition == null || m_condition.IsTrue(mainRow);
        }

        private object[] GetValuesForSearch(ArrayRow mainRow)
        {
            var ids = new object[m_mainColumns.Count];
            for (int i = 0; i < m_mainColumns.Count; i++)
            {
                ids[i] = m_mainColumns[i].GetValue(mainRow);
            }

            return ids;
        }
    }
}
