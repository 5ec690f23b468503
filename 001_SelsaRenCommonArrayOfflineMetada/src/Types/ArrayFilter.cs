/*
 * Collects (table name, id) incidents that decide which rows a filtered copy of an
 * ArrayOfflineDataSource receives. AddFilterIncident drops any incident equal to one seen before
 * and queues each new one. ArrayOfflineDataSource.FilterData then reads CurrentFilterIncident,
 * passes the filter to the table copy, and calls MoveToNextFilterIncident until the queue is
 * empty. The set of seen incidents is never emptied, so an incident is queued at most once in a
 * filter's lifetime, even after it has been processed.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public class ArrayFilter
    {
        internal class FilterIncident
        {
            private readonly ColumnType m_columnType;
            private readonly int m_hash;
            private readonly object m_id;
            private readonly string m_tableName;

            internal FilterIncident(string tableName, object id, ColumnType columnType)
            {
                m_tableName = tableName;
                m_id = id;
                m_columnType = columnType;
                // The hash mixes the table name and id with XOR and is computed once. The id must
                // be non-null, or id.GetHashCode throws NullReferenceException.
                m_hash = tableName.GetHashCode() ^ id.GetHashCode();
            }

            public object Id
            {
                get { return m_id; }
            }
            public string TableName
            {
                get { return m_tableName; }
            }

            public bool Equals(FilterIncident other)
            {
                // Table names are compared with ordinal, case-sensitive string equality, and ids
                // are compared through TypeHelper.EqualsValues.
                return TableName.Equals(other.TableName)
                       && TypeHelper.EqualsValues(m_columnType, m_columnType, Id, m_columnType, other.Id);
            }
            public override int GetHashCode()
            {
                return m_hash;
            }
        }

        private readonly ArrayOfflineDataSource m_dataSource;
        private readonly Queue<FilterIncident> m_unprocessedIncident = new Queue<FilterIncident>();
        private readonly SortedCollection<FilterIncident> m_existingIncidents = new SortedCollection<FilterIncident>();
        private static readonly FilterIncidentComparer s_comparer = new FilterIncidentComparer();

        internal ArrayFilter(ArrayOfflineDataSource dataSource)
        {
            m_dataSource = dataSource;
        }

        internal FilterIncident CurrentFilterIncident
        {
            get
            {
                // Returns the head of the queue, or null once every queued incident has been moved
                // past; callers loop while this is non-null.
                return m_unprocessedIncident.Count == 0 ? null : m_unprocessedIncident.Peek();
            }
        }

        public void AddFilterIncident(string tableName, Object id)
        {
            ColumnType columnType = ColumnType.NotSet;
            // The column type comes from the table's filtered column. An unknown table name, or a
            // table without a filtered column, leaves it NotSet. The cast requires that column to
            // be an ArrayColumn.
            ArrayTable table = m_dataSource.GetTableByName(tableName);

            if (table != null && table.FilteredColumn != null)
            {
                columnType = ((ArrayColumn)table.FilteredColumn).ColumnType;
            }
            FilterIncident incident = new FilterIncident(tableName, id, columnType);
            // The sorted collection remembers every incident ever added, so a duplicate is neither
            // stored nor queued again.
            if (m_existingIncidents.FindItem(incident, s_comparer) == null)
            {
                m_existingIncidents.AddWithSort(incident);
                m_unprocessedIncident.Enqueue(incident);
            }
        }
        internal void MoveToNextFilterIncident()
        {
            // Queue.Dequeue throws InvalidOperationException on an empty queue, so call this only
            // while CurrentFilterIncident is non-null.
            m_unprocessedIncident.Dequeue();
        }

        /// <summary>
        /// Lets the duplicate lookup use FilterIncident's own Equals and its cached hash.
        /// </summary>
        private class FilterIncidentComparer : IEqualityComparer<FilterIncident>
        {
            #region IEqualityComparer<FilterIncident> Members
            public bool Equals(FilterIncident x, FilterIncident y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(FilterIncident obj)
            {
                return obj.GetHashCode();
            }
            #endregion
        }
    }
}
