/*
 * Holds a set of in-memory array tables as an IOfflineDataSource, indexed both in insertion order
 * and by full table name. Besides serving readers and row counts, it builds filtered copies.
 * CloneByStructure creates a twin with cloned tables, and FilterData fills that twin by copying
 * unfiltered tables whole and then draining the ArrayFilter's incident queue table by table.
 * CorrectNotFullData runs a helper over the whole source, and ClearData and ExecutePrepared
 * forward to every table. The table loops cast each entry to ArrayTable, so only ArrayTable
 * instances may be added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Engine;
using SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public sealed class ArrayOfflineDataSource : IOfflineDataSource
    {
        private Guid m_familyGuid = Guid.Empty;
        private ISystemProperties m_systemProperties;
        private SqlServerVersion m_version;

        private readonly CorrectNotFullDataHelper m_correctNotFullDataHelper = new CorrectNotFullDataHelper();
        private readonly List<ITable> m_tables = new List<ITable>();
        /// <summary>
        /// This name index is used by GetTableByName. Only AddTable fills it, keyed by
        /// ITable.FullName.
        /// </summary>
        private readonly SortedDictionary<string, ITable> m_tableByName = new SortedDictionary<string, ITable>();
        private string m_name = string.Empty;

        public ArrayOfflineDataSource(SqlServerVersion version)
        {
            m_version = version;
        }

        public DateTime DateCreated
        {
            get
            {
                // DateCreated, Collation and Id return fixed minimum values; no field backs them.
                return DateTime.MinValue;
            }
        }
        public Guid FamilyGuid
        {
            get
            {
                return m_familyGuid;
            }
            set
            {
                m_familyGuid = value;
            }
        }
        public int Collation
        {
            get
            {
                return Int32.MinValue;
            }
        }
        public ISystemProperties SystemProperties
        {
            get
            {
                return m_systemProperties;
            }
            set
            {
                m_systemProperties = value;
            }
        }
        public List<ITable> Tables
        {
            get
            {
                // Returns the live list. A table added through it never enters the name index, so
                // GetTableByName and FilterData will not find it.
                return m_tables;
            }
        }
        public ReadOnlyCollection<ITable> TablesCollection
        {
            get
            {
                return m_tables.AsReadOnly();
            }
        }

        public short Id
        {
            get
            {
                return short.MinValue;
            }
        }
        public SqlServerVersion Version
        {
            get
            {
                return m_version;
            }
            set
            {
                m_version = value;
            }
        }
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public void AddTable(ITable table)
        {
            m_tables.Add(table);
            // A second table with the same FullName makes this Add throw ArgumentException.
            m_tableByName.Add(table.FullName, table);
        }
        public void ClearData()
        {
            foreach (ArrayTable table in m_tables)
            {
                table.Clear();
            }
        }
        public ArrayOfflineDataSource CloneByStructure()
        {
            ArrayOfflineDataSource dataSource = new ArrayOfflineDataSource(m_version);
            dataSource.m_name = m_name;
            dataSource.m_familyGuid = m_familyGuid;
            // The copy gets the same name, family GUID and version, and shares the same system
            // properties object. Each table is cloned through ArrayTable.Clone and re-added
            // through AddTable, so table order and the name index match the source.
            dataSource.m_systemProperties = m_systemProperties;

            foreach (ArrayTable sourceTable in m_tables)
            {
                dataSource.AddTable((ArrayTable)sourceTable.Clone());
            }
            return dataSource;
        }
        public void CopyData(ArrayOfflineDataSource inDataSource)
        {
            foreach (ArrayTable sourceTable in m_tables)
            {
                // Each table's CopyData receives the table of the same name from inDataSource. If
                // inDataSource has no such table, null is passed.
                ArrayTable destinationDataTable = inDataSource.GetTableByName(sourceTable.FullName);
                sourceTable.CopyData(destinationDataTable);
            }
        }
        public void CorrectNotFullData(GetData getData)
        {
            // Initialize must come first, because it gives the helper the version and the getData
            // delegate that ProcessArrayDataSource then uses. The same helper instance is
            // reinitialized on each call.
            m_correctNotFullDataHelper.Initialize(m_version, getData);
            m_correctNotFullDataHelper.ProcessArrayDataSource(this);
        }
        public ArrayFilter CreateFilter()
        {
            return new ArrayFilter(this);
        }
        public void Dispose()
        {
            // Disposing only suppresses finalization; there is no other state to release.
            GC.SuppressFinalize(this);
        }

        public void ExecutePrepared()
        {
            foreach (ArrayTable table in m_tables)
            {
                table.ExecutePrepared();
            }
        }

        public ArrayOfflineDataSource FilterData(ArrayFilter filter)
        {
            // Builds a new structural twin on every call; the two-argument overload refills an
            // existing target instead.
            ArrayOfflineDataSource filteredDataSource = CloneByStructure();

            FilterData(filter, filteredDataSource);

            return filteredDataSource;
        }
        public void FilterData(ArrayFilter filter, ArrayOfflineDataSource filteredDataSource)
        {
            // Clearing first keeps rows from an earlier fill out of the result. The target needs a
            // table for every source table name, as a twin from CloneByStructure has; otherwise
            // the lookup below returns null and the CopyData call throws NullReferenceException.
            filteredDataSource.ClearData();

            //Copy not filtered tables
            foreach (ArrayTable sourceTable in m_tables)
            {
                if (sourceTable.FilteredColumn == null)
                {
                    filteredDataSource.GetTableByName(sourceTable.FullName).CopyData(sourceTable);
                }
            }

            // The queue head is re-read on each pass, so incidents added to the filter during a
            // table copy are processed too. When the loop ends the queue is empty, so passing the
            // same filter again adds no filtered rows, and its deduplication stops old incidents
            // from being queued again.
            while (filter.CurrentFilterIncident != null)
            {
                ArrayTable sourceTable = GetTableByName(filter.CurrentFilterIncident.TableName);
                ArrayTable destinationTable = filteredDataSource.GetTableByName(filter.CurrentFilterIncident.TableName);
                // An incident that names a table missing from either source is skipped but still
                // dequeued.
                if (destinationTable != null && sourceTable != null)
                {
                    destinationTable.CopyData(sourceTable, filter);
                }
                filter.MoveToNextFilterIncident();
            }
        }
        public ArrayTable GetTableByName(string inName)
        {
            ITable table;
            // Returns null for a missing name and for a table that is not an ArrayTable. A null
            // name makes SortedDictionary throw ArgumentNullException.
            m_tableByName.TryGetValue(inName, out table);
            return table as ArrayTable;
        }
        public ITableDataReader GetTableReader(ITable table)
        {
            return new ArrayTableDataReader((ArrayTable)table);
        }
        public ulong GetTableRowCount(ITable table)
        {
            // The count is the size of the table's Rows collection, widened to ulong.
            return (ulong)((ArrayTable)table).Rows.Count;
        }
    }
}
