/*
 * Holds in-memory array tables under the offline data source interface, with a name index for
 * lookup. A structural clone can receive data copied from another source, or receive only
 * unfiltered tables plus the rows selected by each queued ArrayFilter incident. Tables are cast to
 * ArrayTable throughout, so the casts throw for other table types.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData;
using SelsaRen.Common.ArrayOfflineMetadata.Storage;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    public sealed class ArrayOfflineDataSource : IOfflineDataSource
    {
        private readonly CorrectNotFullDataHelper m_correctNotFullDataHelper = new CorrectNotFullDataHelper();
        /// <summary>
        /// Filled only by AddTable, so tables added straight to the Tables list are not found by
        /// GetTableByName.
        /// </summary>
        private readonly SortedDictionary<string, ITable> m_tableByName = new SortedDictionary<string, ITable>();

        public List<ITable> Tables { get; } = new List<ITable>();
        
        public string Name { get; set; } = string.Empty;

        public ArrayOfflineDataSource(SqlServerVersion version)
        {
            Version = version;
        }

        /// <summary>
        /// Collation, DateCreated and Id return fixed minimum values rather than stored data.
        /// </summary>
        public int Collation => int.MinValue;

        public DateTime DateCreated => DateTime.MinValue;

        public Guid FamilyGuid { get; set; }

        public short Id => short.MinValue;

        public ISystemProperties SystemProperties { get; set; }
        
        public ReadOnlyCollection<ITable> TablesCollection => Tables.AsReadOnly();

        public SqlServerVersion Version { get; set; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public ITableDataReader GetTableReader(ITable table)
        {
            return new ArrayTableDataReader((ArrayTable)table);
        }

        public ulong GetTableRowCount(ITable table)
        {
            return (ulong)(((ArrayTable)table).Rows.Count);
        }
        
        public void AddTable(ITable  table)
        {
            Tables.Add(table);
            // SortedDictionary.Add throws ArgumentException on a duplicate FullName, and by then
            // the table has already been appended to Tables.
            m_tableByName.Add(table.FullName, table);
        }

        public void ClearData()
        {
            foreach (var table in Tables)
            {
                ((ArrayTable)table).Clear();
            }
        }

        public ArrayOfflineDataSource CloneByStructure()
        {
            // SystemProperties is assigned by reference, so both sources share it; each table goes
            // through ArrayTable.Clone.
            ArrayOfflineDataSource clone = new ArrayOfflineDataSource(Version);
            clone.Name = Name;
            clone.FamilyGuid = FamilyGuid;
            clone.SystemProperties = SystemProperties;

            foreach (var arrayTable in Tables.Cast<ArrayTable>())
            {
                clone.AddTable((ArrayTable)arrayTable.Clone());
            }
            return clone;
        }

        public void CopyData(ArrayOfflineDataSource inDataSource)
        {
            // ReSharper disable once PossibleInvalidCastExceptionInForeachLoop
            foreach (ArrayTable table in Tables)
            {
                // This source's table list drives the loop, so tables that exist only in the input
                // source are ignored.
                var inTable = inDataSource.GetTableByName(table.FullName);
                table.CopyData(inTable);
            }
        }

        public void CorrectNotFullData(GetData getData)
        {
            // The helper field is reused across calls, so Initialize must run before each
            // ProcessArrayDataSource to set the version and data callback.
            m_correctNotFullDataHelper.Initialize(Version, getData);
            m_correctNotFullDataHelper.ProcessArrayDataSource(this);
        }

        public ArrayFilter CreateFilter()
        {
            return new ArrayFilter(this);
        }

        public void ExecutePrepared()
        {
            // ReSharper disable once PossibleInvalidCastExceptionInForeachLoop
            foreach (ArrayTable table in Tables)
            {
                table.ExecutePrepared();
            }
        }
        public void FilterData(ArrayFilter filter, ArrayOfflineDataSource filteredDataSource)
        {
            filteredDataSource.ClearData();
            foreach (ArrayTable table in Tables)
            {
                if (table.FilteredColumn == null)
                {
                    // filteredDataSource must hold a table for every FullName in this source, as a
                    // CloneByStructure copy does; otherwise GetTableByName returns null here and
                    // the call throws.
                    filteredDataSource.GetTableByName(table.FullName).CopyData(table);
                }
            }


            // Drains the filter: after this loop its queue is empty, so the same ArrayFilter
            // yields nothing on a second call. Incidents whose table is missing from either source
            // are skipped.
            while (filter.CurrentFilterIncident != null)
            {
                var table = GetTableByName(filter.CurrentFilterIncident.TableName);
                var filteredTable = filteredDataSource.GetTableByName(filter.CurrentFilterIncident.TableName);
                if (filteredTable != null && table != null)
                {
                    filteredTable.CopyData(table, filter);
                }
                filter.MoveToNextFilterIncident();
            }
        }

        public ArrayTable GetTableByName(string inName)
        {
            m_tableByName.TryGetValue(inName, out ITable result);
            return result as ArrayTable;
        }
    }
}
