/*
 * Builds a table over a data source and loads its column map and its clustered-index, primary-key
 * and identity flags on first use. The constructor only stores references. LazyInitialization
 * checks m_initialized once before the lock and once inside it, so when callers race on first use
 * only one of them reads the columns.
 */
using System.Collections.Generic;

namespace SelsaRen.Log
{
    /// <summary>The half of Table that loads its columns from its data source on first use.</summary>
    public sealed partial class Table
    {
        internal Table(DataSource dataSource, TableName tableName, bool isKnown)
        {
            m_monitor = new object();
            m_dataSource = dataSource;
            m_tableName = tableName;
            m_isKnown = isKnown;
        }

        /// <summary>Reads the columns once; the index and identity flags follow from them.</summary>
        private void LazyInitialization()
        {
            if (m_initialized)
                return;
            lock (m_monitor)
            {
                // Checked again inside the lock because another thread may have finished loading
                // while this one waited.
                if (m_initialized)
                    return;
                var columns = new Dictionary<int, SelsaRen.Engine.IColumn>();
                bool hasClusteredIndex = false, hasPrimaryKey = false, hasIdentityColumn = false;
                // A null data source leaves an empty column map with all three flags false.
                if (m_dataSource != null)
                {
                    foreach (Column column in m_dataSource.GetColumns(m_tableName.Id))
                    {
                        // A repeated column id keeps the later column. Each flag turns true if any
                        // one column has that property.
                        columns[column.Id] = column;
                        hasClusteredIndex |= column.IsPartOfClusteredIndex;
                        hasPrimaryKey |= column.IsPartOfPrimaryKey;
                        hasIdentityColumn |= column.IsIdentity;
                    }
                }
                m_columns = columns;
                m_hasClusteredIndex = hasClusteredIndex;
                m_hasPrimaryKey = hasPrimaryKey;
                m_hasIdentityColumn = hasIdentityColumn;
                // The flag is set last, after the map and the three flags have been assigned.
                m_initialized = true;
            }
        }
    }
}
