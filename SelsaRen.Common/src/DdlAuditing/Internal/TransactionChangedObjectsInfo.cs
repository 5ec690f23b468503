/*
 * Collects, per table, the ids of rows touched by DML log operations. ProcessDmlOperation has
 * GetChangedIds read the table's filtered column (and, for [sys].[sysschobjs], also pid) from each
 * affected row, then ProcessId files every id under the operation's full table name without
 * duplicates, also adding it to MainObjectChanges when isMain is set. Lists keep arrival order
 * until Prepare sorts them, and Clear empties everything for reuse. Enumeration yields tables in
 * key order.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Engine;
using System.Collections;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.OfflineMetadata.Helpers;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Is used to store changed rows for transaction objects
    /// </summary>
    [Serializable]
    public class TransactionChangedObjectsInfo : IEnumerable<KeyValuePair<string, List<int>>>
    {
        /// <summary>
        /// Keyed by full table name; each list holds distinct ids.
        /// </summary>
        readonly SortedDictionary<string, List<int>> m_data = new SortedDictionary<string, List<int>>();

        /// <summary>
        /// Gets all changed ids for main object
        /// </summary>
        public KeyValuePair<string, List<int>> MainObjectChanges { get; private set; }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets enumerator, which contains every table and changed rows ids
        /// </summary>
        /// <returns>An enumerator with changed rows ids</returns>
        public IEnumerator<KeyValuePair<string, List<int>>> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        /// <summary>
        /// Gets changed rows ids list by fullTableName
        /// </summary>
        /// <param name="fullTableName">Full table name</param>
        /// <returns>Changed rows ids list or null</returns>
        public List<int> GetChangedValues(string fullTableName)
        {
            // TryGetValue leaves result null for an unknown table, so callers get null, not an
            // empty list; a found list is the stored one itself.
            m_data.TryGetValue(fullTableName, out List<int> result);
            return result;
        }

        internal void Clear()
        {
            m_data.Clear();
            // Resetting to default makes MainObjectChanges.Value null, which ProcessId checks to
            // start a fresh main list.
            MainObjectChanges = default(KeyValuePair<string, List<int>>);
        }

        internal void Prepare()
        {
            foreach (KeyValuePair<string, List<int>> table in m_data)
            {
                // Sorts ascending in place, e.g. ids added as 7, 2, 5 become 2, 5, 7. The
                // MainObjectChanges list is a separate object and keeps arrival order.
                table.Value.Sort();
            }
        }

        internal void ProcessDmlOperation(DmlLogOperation operation, bool isMain, ArrayOfflineDataSource dataSource)
        {
            List<KeyValuePair<string, int>> changedIds = GetChangedIds(operation, dataSource);
            foreach (KeyValuePair<string, int> pair in changedIds)
            {
                // Only the id in each pair is used; every id is filed under the operation's own
                // table, whichever column it came from.
                ProcessId(operation.Table.FullName, pair.Value, isMain);
            }
        }

        static List<KeyValuePair<string, int>> GetChangedIds(DmlLogOperation dmlOperation, ArrayOfflineDataSource dataSource)
        {
            ArrayTable currentTable = dataSource.GetTableByName(dmlOperation.Table.FullName);
            List<KeyValuePair<string, int>> changedIds = new List<KeyValuePair<string, int>>();
            // A table without a filtered column contributes no ids, and operation types outside
            // these three cases fall through the switch, so the list is then empty.
            if (currentTable.FilteredColumn != null)
            {
                // For [sys].[sysschobjs] each row yields two ids: its filtered-column value and
                // its pid.
                string additionalColumn = dmlOperation.Table.FullName == "[sys].[sysschobjs]" ? "pid" : null;
                switch (dmlOperation.OperationType)
                {
                    case DmlOperationType.INSERT:
                        foreach (Row row in ((InsertRowOperation)dmlOperation).Rows)
                        {
                            GetChangedObjectIds(currentTable.FilteredColumn.Name, row, changedIds);
                            if (!String.IsNullOrEmpty(additionalColumn))
                                GetChangedObjectIds(additionalColumn, row, changedIds);
                        }
                        break;
                    case DmlOperationType.UPDATE:
                        UpdateRowOperation updateOperation = (UpdateRowOperation)dmlOperation;
                        // An update contributes only the row after the change.
                        GetChangedObjectIds(currentTable.FilteredColumn.Name, updateOperation.RowAfter, changedIds);
                        if (!String.IsNullOrEmpty(additionalColumn))
                            GetChangedObjectIds(additionalColumn, updateOperation.RowAfter, changedIds);
                        break;
                    case DmlOperationType.DELETE:
                        foreach (Row row in ((DeleteRowOperation)dmlOperation).Rows)
                        {
                            GetChangedObjectIds(currentTable.FilteredColumn.Name, row, changedIds);
                            if (!String.IsNullOrEmpty(additionalColumn))
                                GetChangedObjectIds(additionalColumn, row, changedIds);
                        }
                        break;
                }
            }
            return changedIds;
        }

        static void GetChangedObjectIds(string columnName, IRow row, ICollection<KeyValuePair<string, int>> ids)
        {
            // A null row adds nothing. The value is unboxed straight to int, so a value that is
            // not a boxed int throws instead of being skipped.
            if (row != null)
                ids.Add(new KeyValuePair<string, int>(columnName, (int)OfflineDataReaderHelper.GetValue(row[columnName].GetValue())));
        }

        void ProcessId(string fullTableName, int value, bool isMain)
        {
            if (isMain)
            {
                // The first main id fixes the key to its table; later main ids from other tables
                // still join this list under that first key.
                if (MainObjectChanges.Value == null)
                {
                    MainObjectChanges = new KeyValuePair<string, List<int>>(fullTableName, new List<int>());
                }
                // IndexOf keeps duplicates out at linear cost per id: adding 5, 3, 5 leaves 5, 3.
                if (MainObjectChanges.Value.IndexOf(value) == -1)
                    MainObjectChanges.Value.Add(value);
            }
            if (m_data.TryGetValue(fullTableName, out List<int> items))
            {
                if (items.IndexOf(value) == -1)
                {
                    items.Add(value);
                }
            }
            else
            {
                items = new List<int>();
                items.Add(value);
                m_data.Add(fullTableName, items);
            }
        }
    }
}
