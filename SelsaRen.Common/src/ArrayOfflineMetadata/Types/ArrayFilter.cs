/*
 * Collects table-and-key filter incidents in first-in, first-out order and drops duplicates.
 * ArrayOfflineDataSource.FilterData drains them one at a time through CurrentFilterIncident and
 * MoveToNextFilterIncident.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public class ArrayFilter
    {
        private readonly ArrayOfflineDataSource m_dataSource;
        /// <summary>
        /// Never cleared, so an incident that was already processed and dequeued is still ignored
        /// if it is added again.
        /// </summary>
        private readonly HashSet<FilterIncident> m_existingIncidents = new HashSet<FilterIncident>();
        private readonly Queue<FilterIncident> m_unprocessedIncident = new Queue<FilterIncident>();

        internal ArrayFilter(ArrayOfflineDataSource dataSource)
        {
            m_dataSource = dataSource;
        }

        internal FilterIncident CurrentFilterIncident => m_unprocessedIncident.Count <= 0 ? null : m_unprocessedIncident.Peek();

        public void AddFilterIncident(string tableName, object id)
        {
            // Stays the enum default when the table is unknown or has no filtered column.
            ColumnType type = default(ColumnType);
            var table = m_dataSource.GetTableByName(tableName);
            if (table!=null && table.FilteredColumn != null)
            {
                type = ((ArrayColumn)table.FilteredColumn).ColumnType;
            }

            var incident = new FilterIncident(tableName, id, type);

            if (!m_existingIncidents.Contains(incident))
            {
                m_existingIncidents.Add(incident);
                m_unprocessedIncident.Enqueue(incident);
            }
        }

        internal void MoveToNextFilterIncident()
        {
            // Throws InvalidOperationException if the queue is empty.
            m_unprocessedIncident.Dequeue();
        }
    }
}
