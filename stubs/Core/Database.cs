// Stand-in for the native core's view of a database (engine-side DataSource, Database, OfflineDatabase): what the
// core reads from a database of the stand-in SQL Server, whose folder holds its database.txt, and from detached
// files and backups: name, version, tables and their columns, users, transaction names, log files.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using SelsaRen.EngineCore;
using SelsaRen.Log;

namespace SelsaRen.Engine
{
    /// <summary>A source of tables: a database, or the files of one.</summary>
    public class DataSource : IDataSource
    {
        private readonly Dictionary<int, TableDefinition> m_definitions = new Dictionary<int, TableDefinition>();
        private readonly List<Table> m_tables = new List<Table>();

        internal DataSource()
        {
        }

        public string Name { get; protected set; }
        public SqlServerVersion Version { get; protected set; }
        /// <summary>The database's collation id, as sys.collations' collationproperty 'CollationID' gives it.</summary>
        public int Collation { get; protected set; }

        public string CollationName { get; protected set; }

        /// <summary>The tables, user and system, ordered by id.</summary>
        public ReadOnlyCollection<Table> Tables
        {
            get { return m_tables.AsReadOnly(); }
        }

        public ReadOnlyCollection<ITable> TablesCollection
        {
            get { return new List<ITable>(m_tables).AsReadOnly(); }
        }

        /// <summary>Takes the file's name, version, collation and tables (a table already known keeps its first
        /// definition).</summary>
        internal void Load(LogFile file)
        {
            if (Name == null)
                Name = file.DatabaseName;
            if (Version == SqlServerVersion.Unknown)
                Version = file.Version;
            if (CollationName == null)
            {
                CollationName = file.Collation;
                Collation = file.CollationId;
            }
            foreach (TableDefinition definition in file.Tables)
            {
                if (m_definitions.ContainsKey(definition.Id))
                    continue;
                m_definitions.Add(definition.Id, definition);
                m_tables.Add(new Table(this, new TableName(definition.Id, definition.Schema, definition.Name, definition.IsSystem, definition.IsView), true));
            }
            m_tables.Sort((a, b) => a.Id.CompareTo(b.Id));
        }

        public Table FindTable(int id)
        {
            return m_tables.Find(t => t.Id == id);
        }

        internal Table FindTable(string name)
        {
            string bare = name.Replace("[", "").Replace("]", "");
            return m_tables.Find(t => string.Equals(t.SchemaName + "." + t.Name, bare, StringComparison.OrdinalIgnoreCase))
                ?? m_tables.Find(t => string.Equals(t.Name, bare, StringComparison.OrdinalIgnoreCase));
        }

        internal TableDefinition FindDefinition(int id)
        {
            m_definitions.TryGetValue(id, out TableDefinition definition);
            return definition;
        }

        /// <summary>The columns of a table, for Table's lazy initialization.</summary>
        internal IEnumerable<Column> GetColumns(int tableId)
        {
            TableDefinition definition = FindDefinition(tableId);
            if (definition == null)
                yield break;
            foreach (ColumnDefinition column in definition.Columns)
                yield return column.ToColumn();
        }

        public ReadOnlyCollection<TableName> UserTableNames
        {
            get { return TableNames(false); }
        }

        public ReadOnlyCollection<TableName> SystemTableNames
        {
            get { return TableNames(true); }
        }

        private ReadOnlyCollection<TableName> TableNames(bool system)
        {
            var names = new List<TableName>();
            foreach (TableDefinition definition in m_definitions.Values)
                if (definition.IsSystem == system)
                    names.Add(new TableName(definition.Id, definition.Schema, definition.Name, definition.IsSystem, definition.IsView));
            names.Sort((a, b) => string.Compare(a.FullName, b.FullName, StringComparison.OrdinalIgnoreCase));
            return names.AsReadOnly();
        }
    }

    /// <summary>A database of the stand-in SQL Server, as CoreEngineer.CreateDatabase opens it.</summary>
    public class Database : DataSource
    {
        /// <summary>How to reach the database; server names the stand-in server (any name reaches the one folder).</summary>
        [Serializable]
        public class ConnectionProperties
        {
            public string server;
            public string user;
            public string password;
            public string database;
            public bool ntAuthentication;
            public string application;
            public bool caseSensitive;
            public string additionalOptions;
            public bool disableSerialization;
        }

        public class ColumnName
        {
            public int id;
            public string name;
        }

        [Serializable]
        public class TableMapping
        {
            public int oldTableId;
            public int newTableId;
        }

        public class BackupDeviceInformation
        {
            public string physicalDeviceName;
        }

        private readonly List<TableMapping> m_tableMappings = new List<TableMapping>();
        private LogFile m_file;

        internal Database(ConnectionProperties properties)
        {
            Properties = properties;
            Name = properties.database;
            Connect();
        }

        public ConnectionProperties Properties { get; }

        /// <summary>The database's file in the stand-in server's folder.</summary>
        public string FilePath
        {
            get { return StandInServer.DatabaseFile(Properties.database); }
        }

        internal LogFile File
        {
            get { return m_file; }
        }

        public bool Connected
        {
            get { return m_file != null; }
        }

        /// <summary>Reads the database's file; a database without one does not exist.</summary>
        public void Connect()
        {
            if (string.IsNullOrEmpty(Properties.database) || !System.IO.File.Exists(FilePath))
                throw new EngineException(string.Format("Cannot open database \"{0}\" on server \"{1}\": there is no {2}.",
                    Properties.database, Properties.server, FilePath));
            m_file = LogFile.Read(FilePath);
            Load(m_file);
        }

        public void CloseConnection()
        {
        }

        public void ClearErrors()
        {
        }

        public int DBVersion
        {
            get { return (int)Version; }
        }

        public DatabaseRecoveryMode DatabaseRecoveryModel
        {
            get { return m_file.RecoveryModel; }
        }

        public string ServerInstanceName
        {
            get { return string.IsNullOrEmpty(Properties.server) ? m_file.ServerName : Properties.server; }
        }

        public string ServerNetBiosName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>The stand-in server runs on this machine.</summary>
        public bool IsServerLocal
        {
            get { return true; }
        }

        public bool IsSQLAzure
        {
            get { return false; }
        }

        public bool IsSQLOnLinux
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix; }
        }

        public string ServerDefaultBackupPath
        {
            get { return StandInServer.DatabaseFolder(Properties.database); }
        }

        public Guid FamilyGuid
        {
            get { return Guid.Empty; }
        }

        public ISystemProperties SystemProperties
        {
            get { return SelsaRen.Log.SystemProperties.Instance(); }
        }

        /// <summary>The online log: the database's own file.</summary>
        public ReadOnlyCollection<SourceProperties> OnlineTransactionLogs
        {
            get { return new List<SourceProperties> { new SourceProperties(SourceType.Online, FilePath) }.AsReadOnly(); }
        }

        public ReadOnlyCollection<string> TransactionLogs
        {
            get { return new List<string> { FilePath }.AsReadOnly(); }
        }

        /// <summary>The backup files in the database's folder (*.bak full backups, *.trn log backups).</summary>
        public ReadOnlyCollection<BackupDeviceInformation> DatabaseBackupDevicesInformation
        {
            get { return BackupFiles("*.bak"); }
        }

        public ReadOnlyCollection<BackupDeviceInformation> TransactionLogBackupDevicesInformation
        {
            get { return BackupFiles("*.trn"); }
        }

        private ReadOnlyCollection<BackupDeviceInformation> BackupFiles(string pattern)
        {
            var list = new List<BackupDeviceInformation>();
            foreach (string path in Directory.GetFiles(StandInServer.DatabaseFolder(Properties.database), pattern))
                list.Add(new BackupDeviceInformation { physicalDeviceName = path });
            return list.AsReadOnly();
        }

        /// <summary>The users named by the database's transactions.</summary>
        public ReadOnlyCollection<string> UserNames
        {
            get { return Distinct(t => t.UserName); }
        }

        /// <summary>The transaction names (descriptions) that occur in the database's log.</summary>
        public ReadOnlyCollection<string> KnownTransactionDescriptions
        {
            get { return Distinct(t => t.Name); }
        }

        private ReadOnlyCollection<string> Distinct(Func<TransactionRecord, string> select)
        {
            var set = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (TransactionRecord transaction in m_file.Transactions)
                if (!string.IsNullOrEmpty(select(transaction)))
                    set.Add(select(transaction));
            return new List<string>(set).AsReadOnly();
        }

        public List<ColumnName> GetTableColumns(int tableId)
        {
            var columns = new List<ColumnName>();
            foreach (Column column in GetColumns(tableId))
                columns.Add(new ColumnName { id = column.Id, name = column.Name });
            return columns;
        }

        public List<ColumnName> GetTableColumns(ITable table)
        {
            return GetTableColumns(table.Id);
        }

        /// <summary>Tables of the log that were dropped and recreated: the old id's operations belong to the new table.</summary>
        public List<TableMapping> TableMappings
        {
            get { return m_tableMappings; }
        }

        public void AddTableMapping(int oldTableId, int newTableId)
        {
            m_tableMappings.RemoveAll(m => m.oldTableId == oldTableId);
            m_tableMappings.Add(new TableMapping { oldTableId = oldTableId, newTableId = newTableId });
        }

        public void AddTableMapping(int oldTableId, string existingTableName)
        {
            Table table = FindTable(existingTableName);
            if (table == null)
                throw new EngineException(string.Format("There is no table {0} in database {1}.", existingTableName, Name));
            AddTableMapping(oldTableId, table.Id);
        }

        public void ClearTableMappings()
        {
            m_tableMappings.Clear();
        }

        /// <summary>The table id an old id maps to, or the id itself.</summary>
        public int FindTableMapping(int tableId)
        {
            TableMapping mapping = m_tableMappings.Find(m => m.oldTableId == tableId);
            return mapping == null ? tableId : mapping.newTableId;
        }
    }

    /// <summary>The tables of detached files or backups, read without a database.</summary>
    public class OfflineDatabase : DataSource
    {
        internal OfflineDatabase(IEnumerable<SourceProperties> sources)
        {
            foreach (SourceProperties source in sources)
                Load(LogFile.Read(source.FileName));
        }
    }
}
