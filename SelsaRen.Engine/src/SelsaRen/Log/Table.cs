using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace SelsaRen.Log
{
    /// <summary>
    /// Data access layer object class for all table operations
    /// </summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public sealed partial class Table : SelsaRen.Engine.ITable, ISerializable, IDisposable
    {
        [NonSerialized]
        private DataSource m_dataSource;

        /// <summary>
        /// Guards lazy initialization of the column and index data.
        /// </summary>
        private readonly object m_monitor;

        // NOTE: this controls lazy initialization for Table class
        private volatile bool m_initialized;

        // Table properties below:
        private TableName m_tableName;

        private bool m_isKnown;
        private bool m_hasClusteredIndex;
        private bool m_hasPrimaryKey;
        private bool m_hasIdentityColumn;
        private Dictionary<int, SelsaRen.Engine.IColumn> m_columns;

        private void DisposeManaged()
        {
        }

        /// <inheritdoc />
        public sealed override String ToString()
        {
            return m_tableName.FullName;
        }

        /// <summary>
        /// Internal tabled Id.
        /// </summary>
        public int Id
        {
            get { return m_tableName.Id; }
        }

        /// <summary>
        /// Full table name made of schema name, ".", and table name.  Proper syntax for SQL query.
        /// </summary>
        public String FullName
        {
            get { return m_tableName.FullName; }
        }

        /// <summary>
        /// Collection of columns in the table.
        /// </summary>
        public Dictionary<int, SelsaRen.Engine.IColumn>.ValueCollection Columns
        {
            get
            {
                // The columns and the index flags below are filled lazily; every accessor must
                // call LazyInitialization before it reads them.
                LazyInitialization();
                return m_columns.Values;
            }
        }

        /// <summary>
        /// Returns the column for this table with the specified colid, or null if there is no such column in this table.
        /// </summary>
        /// <param name="colid"></param>
        /// <returns></returns>
        public SelsaRen.Engine.IColumn this[int colid]
        {
            get
            {
                LazyInitialization();
                if (m_columns.ContainsKey(colid))
                {
                    return m_columns[colid];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns True if table is in schema "sys"
        /// </summary>
        public Boolean IsSystemTable
        {
            get { return m_tableName.IsSystem; }
        }

        /// <summary>
        /// Schema name.
        /// </summary>
        public String SchemaName
        {
            get { return m_tableName.Schema; }
        }

        /// <summary>
        /// Table name.
        /// </summary>
        public String Name
        {
            get { return m_tableName.Name; }
        }

        public Boolean IsKnown
        {
            get { return m_isKnown; }
        }

        public Boolean HasClusteredIndex
        {
            get
            {
                LazyInitialization();
                return m_hasClusteredIndex;
            }
        }

        public Boolean HasPrimaryKey
        {
            get
            {
                LazyInitialization();
                return m_hasPrimaryKey;
            }
        }

        public Boolean HasIdentityColumn
        {
            get
            {
                LazyInitialization();
                return m_hasIdentityColumn;
            }
        }

        public Boolean IsVirtual
        {
            get { return m_tableName.IsView; }
        }

        public UInt64 RowCount
        {
            get
            {
                // Row counts come only from an offline data source; any other source throws.
                SelsaRen.Engine.IOfflineDataSource dataSourceTest = m_dataSource as SelsaRen.Engine.IOfflineDataSource;
                if (dataSourceTest == null)
                {
                    throw new LogException("Internal error: type of object is incorrect (4)");
                }
                return ((SelsaRen.Engine.IOfflineDataSource) m_dataSource).GetTableRowCount(this);
            }
        }

        public Dictionary<int, SelsaRen.Engine.IColumn>.KeyCollection ColumnIds
        {
            get
            {
                LazyInitialization();
                return m_columns.Keys;
            }
        }

        #region ISerializable Pattern Implementation

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialization copies every member, so lazy data is loaded first so that it is not
            // written in an uninitialized state.
            LazyInitialization(); // Make sure everything is lazy-initialized, eventually to null/blank/etc
            Utility.SerializeAllMembers(this, info, context);
        }

        /// <summary>
        /// m_dataSource is NonSerialized, so a deserialized table has no data source and RowCount
        /// throws.
        /// </summary>
        public Table(SerializationInfo info, StreamingContext context)
        {
            // Field initializers do not run for this constructor, so m_monitor stays unset after
            // deserialization.
            Utility.DeserializeAllMembers(this, info, context);
        }

        #endregion

        internal DataSource DataSource
        {
            get { return m_dataSource; }
        }

        #region IDisposable Implementation

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)]
            bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
