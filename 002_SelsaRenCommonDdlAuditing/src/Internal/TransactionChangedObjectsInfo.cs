/*
 * Collects the distinct int ids read from the rows of DML log operations, grouped by table full
 * name, and separately the ids from operations flagged as main. ProcessDmlOperation extracts ids
 * through GetChangedIds and stores them with ProcessId. Prepare then sorts each table's list, and
 * callers read the lists through GetChangedValues or by enumerating the tables in key order. Clear
 * resets both stores for reuse.
 */
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Log;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;
using SelsaRen.Common.ArrayOfflineMetadata.Types;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Class that contain the Transaction Changed Objects Info
    /// </summary>
    [System.Serializable]
    internal class TransactionChangedObjectsInfo : System.Collections.Generic.IEnumerable<KeyValuePair<string, List<int>>>
    {
        /// <summary>
        /// Maps a table full name to its distinct ids; the SortedDictionary enumerates tables in
        /// key order.
        /// </summary>
        private readonly SortedDictionary<string, List<int>> m_data =
            new SortedDictionary<string, List<int>>();

        /// <summary>
        /// A default pair, which has a null list, means no main operation has been seen yet. The
        /// key is the table of the first main id and stays so, even if later main ids come from
        /// other tables.
        /// </summary>
        private KeyValuePair<string, List<int>> m_mainObjectChanges;

        /// <summary>
        /// Property that return the MainObjectChanges
        /// </summary>
        internal KeyValuePair<string, List<int>> MainObjectChanges
        {
            get { return m_mainObjectChanges; }
        }

        #region IEnumerable<KeyValuePair<string, List<int>>> Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Method that return the Enumerator
        /// </summary>
        /// <returns>An enumerator</returns>
        public IEnumerator<KeyValuePair<string, List<int>>> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Clears the per-table ids and MainObjectChanges.
        /// </summary>
        internal void Clear()
        {
            m_data.Clear();
            m_mainObjectChanges = default(KeyValuePair<string, List<int>>);
        }

        /// <summary>
        /// Returns null when no id was recorded for the table.
        /// </summary>
        internal List<int> GetChangedValues(string fullTableName)
        {
            List<int> collection;
            m_data.TryGetValue(fullTableName, out collection);
            return collection;
        }

        internal void Prepare()
        {
            foreach (KeyValuePair<string, List<int>> info in m_data)
            {
                info.Value.Sort();
            }
        }

        internal void ProcessDmlOperation(DmlLogOperation operation, bool isMain, ArrayOfflineDataSource dataSource)
        {
            List<KeyValuePair<string, int>> changedObjectIds = GetChangedIds(operation, dataSource);

            foreach (KeyValuePair<string, int> idPair in changedObjectIds)
            {
                // Ids are stored under the operation's table name; the column name carried in each
                // pair is not used here.
                ProcessId(operation.Table.FullName, idPair.Value, isMain);
            }
        }

        private static List<KeyValuePair<string, int>> GetChangedIds(DmlLogOperation dmlOperation, ArrayOfflineDataSource dataSource)
        {
            ArrayTable table = dataSource.GetTableByName(dmlOperation.Table.FullName);
            List<KeyValuePair<string, int>> updatedIds = new List<KeyValuePair<string, int>>();

            // Tables without a filtered column yield no ids.
            if (table.FilteredColumn != null)
            {
                string columnOuterObjectId = null;
                // For these two system object tables the parent object column is read too, so a
                // row change records both the object's id and its parent's id.
                switch (dmlOperation.Table.FullName)
                {
                    case "[sys].[sysschobjs]":
                        columnOuterObjectId = "pid";
                        break;
                    case "[dbo].[sysobjects]":
                        columnOuterObjectId = "parent_obj";
                        break;
                }

                switch (dmlOperation.OperationType)
                {
                    case DmlOperationType.Insert:
                        foreach (Row row in ((InsertDeleteRowOperation)(InsertRowOperation)dmlOperation).Rows)
                        {
                            GetChangedObjectIds(table.FilteredColumn.Name, row, updatedIds);
                            if (!string.IsNullOrEmpty(columnOuterObjectId))
                                GetChangedObjectIds(columnOuterObjectId, row, updatedIds);
                        }
                        break;
                    case DmlOperationType.Update:
                        // Only the after-image of an update is read, so ids present solely in the
                        // row before the change are not recorded.
                        UpdateRowOperation updateRow = (UpdateRowOperation)dmlOperation;
                        GetChangedObjectIds(table.FilteredColumn.Name, updateRow.RowAfter, updatedIds);
                        if (!string.IsNullOrEmpty(columnOuterObjectId))
                            GetChangedObjectIds(columnOuterObjectId, updateRow.RowAfter, updatedIds);
                        break;
                    case DmlOperationType.Delete:
                        foreach (Row row in ((InsertDeleteRowOperation)(DeleteRowOperation)dmlOperation).Rows)
                        {
                            GetChangedObjectIds(table.FilteredColumn.Name, row, updatedIds);
                            if (!string.IsNullOrEmpty(columnOuterObjectId))
                                GetChangedObjectIds(columnOuterObjectId, row, updatedIds);
                        }
                        break;
                }
            }
            return updatedIds;
        }

        private static void GetChangedObjectIds(string columnName, IRow row, ICollection<KeyValuePair<string, int>> ids)
        {
            if (row != null)
            {
                // The column value must unbox to int, or the cast throws.
                ids.Add(new KeyValuePair<string, int>(columnName, (int)OfflineDataReaderHelper.GetValue(row[columnName].GetValue())));
            }
        }

        private void ProcessId(string fullTableName, int value, bool isMain)
        {
            if (isMain)
            {
                if (m_mainObjectChanges.Value == null)
                {
                    m_mainObjectChanges = new KeyValuePair<string, List<int>>(fullTableName, new List<int>());
                }
                // IndexOf keeps each list free of duplicates, at the cost of a linear scan per id.
                if (m_mainObjectChanges.Value.IndexOf(value) == -1)
                    m_mainObjectChanges.Value.Add(value);
            }
            List<int> values;
            // Main ids are recorded here as well. For example, an insert into [sys].[sysschobjs]
            // whose row has filtered column 100 and pid 50 gives this table the list [100, 50],
            // which Prepare turns into [50, 100].
            if (m_data.TryGetValue(fullTableName, out values))
            {
                if (values.IndexOf(value) == -1)
                    values.Add(value);
            }
            else
            {
                values = new List<int>();
                values.Add(value);
                m_data.Add(fullTableName, values);
            }
        }
    }
}
