// Stand-in for SQL Server itself: a folder on this machine holds one folder per database, and each holds
// database.txt, the database's one plain, hand-writable file (server version, tables and columns, transactions
// and their operations). Log backups, full backups and detached files are files in the same format. This file
// finds the folder and reads the format (described in the README, section "The stand-in SQL Server").
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.Log;

namespace SelsaRen.EngineCore
{
    /// <summary>The stand-in server's folder: SELSAREN_SQLSERVER, else appSettings "SqlServerFolder" of the running
    /// program's .config, else the folder "sqlserver" beside the program.</summary>
    public static class StandInServer
    {
        public const string DATABASE_FILE_NAME = "database.txt";

        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SELSAREN_SQLSERVER");
                if (string.IsNullOrEmpty(folder))
                {
                    try
                    {
                        folder = ConfigurationManager.AppSettings["SqlServerFolder"];
                    }
                    catch (ConfigurationErrorsException)
                    {
                        folder = null;
                    }
                }
                string programFolder = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(StandInServer).Assembly).Location);
                if (string.IsNullOrEmpty(folder))
                    folder = "sqlserver";
                return Path.GetFullPath(Path.Combine(programFolder, folder));
            }
        }

        public static string DatabaseFolder(string databaseName)
        {
            return Path.Combine(Folder, databaseName);
        }

        public static string DatabaseFile(string databaseName)
        {
            return Path.Combine(DatabaseFolder(databaseName), DATABASE_FILE_NAME);
        }

        /// <summary>The databases of the server: the folders that hold a database.txt.</summary>
        public static List<string> DatabaseNames()
        {
            var names = new List<string>();
            if (Directory.Exists(Folder))
                foreach (string folder in Directory.GetDirectories(Folder))
                    if (File.Exists(Path.Combine(folder, DATABASE_FILE_NAME)))
                        names.Add(Path.GetFileName(folder));
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }
    }

    /// <summary>A format error, with the file and line.</summary>
    public sealed class LogFileFormatException : UnknownFileFormatException
    {
        public LogFileFormatException(string path, int line, string message)
            : base(string.Format("{0}({1}): {2}", path, line, message))
        {
        }
    }

    public sealed class ColumnDefinition
    {
        public int Id;
        public int TableId;
        public string Name;
        public string TypeText;
        public DatabaseFieldType Type;
        public int Length;
        public int Precision;
        public int Scale;
        public bool IsNullable = true;
        public bool IsIdentity;
        public bool IsComputed;
        public bool IsPartOfPrimaryKey;
        public bool IsPartOfClusteredIndex;
        public string Collation;
        public string UserType;

        /// <summary>Values of (max) types, text, ntext, image and xml are kept outside the row.</summary>
        public bool IsBlob
        {
            get
            {
                return Length < 0 || Type == DatabaseFieldType.Text || Type == DatabaseFieldType.NText
                    || Type == DatabaseFieldType.Image || Type == DatabaseFieldType.Xml;
            }
        }

        public Column ToColumn()
        {
            return new Column(Id, Name, Type, TypeText, UserType, Length, Precision, Scale, IsNullable, IsIdentity, IsComputed,
                IsPartOfPrimaryKey, IsPartOfClusteredIndex, Collation == null ? 0 : Collations.Id(Collation), Collation,
                UserType == null ? (int)Type : 257, TableId);
        }
    }

    public sealed class TableDefinition
    {
        public int Id;
        public string Schema;
        public string Name;
        public bool IsSystem;
        public bool IsView;
        public List<ColumnDefinition> Columns = new List<ColumnDefinition>();

        public string FullName
        {
            get { return Schema + "." + Name; }
        }

        public ColumnDefinition FindColumn(string name)
        {
            return Columns.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public sealed class TransactionRecord
    {
        public SelsaRen.Engine.TransactionId Id;
        public string UserName;
        public string Name;
        public DateTime? BeginTime;
        public DateTime? EndTime;
        public DateTime? LogOnTime;
        public TransactionState State = TransactionState.Committed;
        public TransactionType Type = TransactionType.User;
        public short Spid;
        public string UserSid;
        public Lsn BeginLsn;
        public Lsn EndLsn;
        public List<OperationRecord> Operations = new List<OperationRecord>();
    }

    /// <summary>One operation line and its row lines, values still as written.</summary>
    public sealed class OperationRecord
    {
        public DmlOperationType Type;
        public Lsn Lsn;
        public string TableName;
        public PageId Page;
        public ushort Slot;
        public TransactionRecord Transaction;
        public List<List<KeyValuePair<string, string>>> Rows = new List<List<KeyValuePair<string, string>>>();
        public List<KeyValuePair<string, string>> Before;
        public List<KeyValuePair<string, string>> After;
        public int Line;
    }

    /// <summary>The backup set a backup file holds.</summary>
    public sealed class BackupDefinition : IBackup
    {
        public string DatabaseName { get; set; }
        public BackupType Type { get; set; }
        public uint Position { get; set; } = 1;
        public Lsn FirstLsn { get; set; }
        public Lsn LastLsn { get; set; }
        public Lsn CheckPointLsn { get; set; }
        public DateTime EndDate { get; set; }
        public string ServerName { get; set; }
        public string MediaName { get; set; }
        public string Path { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// One file of the stand-in server, read whole: database.txt of a database, or a log backup, full backup or
    /// detached file in the same format. Lines: "database", "server", "version", "recovery", "collation", "backup",
    /// "table", "column", "transaction", "insert"/"update"/"delete", "row"/"before"/"after"; '#' starts a comment.
    /// </summary>
    public sealed class LogFile
    {
        public string Path;
        public string DatabaseName;
        public string ServerName = Environment.MachineName;
        public SqlServerVersion Version = SqlServerVersion.SqlServer2016;
        public DatabaseRecoveryMode RecoveryModel = DatabaseRecoveryMode.Full;
        public string Collation = "SQL_Latin1_General_CP1_CI_AS";
        public int CollationId = 872468488;
        public BackupDefinition Backup;
        public List<TableDefinition> Tables = new List<TableDefinition>();
        public List<TransactionRecord> Transactions = new List<TransactionRecord>();
        public List<OperationRecord> Operations = new List<OperationRecord>();

        public TableDefinition FindTable(string name)
        {
            string bare = name.Replace("[", "").Replace("]", "");
            return Tables.Find(t => string.Equals(t.FullName, bare, StringComparison.OrdinalIgnoreCase))
                ?? Tables.Find(t => string.Equals(t.Name, bare, StringComparison.OrdinalIgnoreCase));
        }

        private static readonly Lazy<List<TableDefinition>> s_systemCatalog = new Lazy<List<TableDefinition>>(
            () => Parse("(system catalog)", SystemCatalog.Tables.Split('\n')).Tables);

        /// <summary>Reads a file; the system catalog tables it does not define are added.</summary>
        public static LogFile Read(string path)
        {
            LogFile file = Parse(path, File.ReadAllLines(path, Encoding.UTF8));
            foreach (TableDefinition table in s_systemCatalog.Value)
                if (!file.Tables.Exists(t => t.Id == table.Id))
                    file.Tables.Add(table);
            return file;
        }

        private static LogFile Parse(string path, string[] lines)
        {
            var file = new LogFile { Path = path, DatabaseName = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(path)) };
            TableDefinition table = null;
            TransactionRecord transaction = null;
            OperationRecord operation = null;
            for (int i = 0; i < lines.Length; i++)
            {
                int lineNumber = i + 1;
                string line = StripComment(lines[i]).Trim();
                if (line.Length == 0)
                    continue;
                string keyword = FirstWord(line, out string rest);
                try
                {
                    switch (keyword.ToLowerInvariant())
                    {
                        case "database":
                            file.DatabaseName = rest;
                            break;
                        case "server":
                            file.ServerName = rest;
                            break;
                        case "version":
                            file.Version = ParseVersion(rest);
                            break;
                        case "recovery":
                            file.RecoveryModel = (DatabaseRecoveryMode)Enum.Parse(typeof(DatabaseRecoveryMode), rest.Replace("-", "").Replace("_", ""), true);
                            break;
                        case "collation":
                            ParseCollation(rest, file);
                            break;
                        case "backup":
                            file.Backup = ParseBackup(rest, file);
                            break;
                        case "table":
                            table = ParseTable(rest);
                            file.Tables.Add(table);
                            break;
                        case "column":
                            if (table == null)
                                throw new FormatException("'column' before any 'table'");
                            table.Columns.Add(ParseColumn(rest, table.Columns.Count + 1));
                            table.Columns[table.Columns.Count - 1].TableId = table.Id;
                            break;
                        case "transaction":
                            transaction = ParseTransaction(rest);
                            file.Transactions.Add(transaction);
                            operation = null;
                            break;
                        case "insert":
                        case "update":
                        case "delete":
                            if (transaction == null)
                                throw new FormatException("'" + keyword + "' before any 'transaction'");
                            operation = ParseOperation(keyword, rest, transaction);
                            operation.Line = lineNumber;
                            transaction.Operations.Add(operation);
                            file.Operations.Add(operation);
                            break;
                        case "row":
                        case "before":
                        case "after":
                            if (operation == null)
                                throw new FormatException("'" + keyword + "' before any operation");
                            var values = ParseValues(rest);
                            if (keyword == "before")
                                operation.Before = values;
                            else if (keyword == "after")
                                operation.After = values;
                            else
                                operation.Rows.Add(values);
                            break;
                        default:
                            throw new FormatException("unknown line '" + keyword + "'");
                    }
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
                {
                    throw new LogFileFormatException(path, lineNumber, e.Message);
                }
            }
            foreach (TransactionRecord record in file.Transactions)
            {
                if (record.Operations.Count == 0)
                    continue;
                if (record.BeginLsn.IsZero)
                    record.BeginLsn = record.Operations[0].Lsn;
                if (record.EndLsn.IsZero)
                    record.EndLsn = record.Operations[record.Operations.Count - 1].Lsn;
            }
            file.Operations.Sort((a, b) => a.Lsn.CompareTo(b.Lsn));
            if (file.Backup != null)
            {
                file.Backup.Path = path;
                if (file.Backup.DatabaseName == null)
                    file.Backup.DatabaseName = file.DatabaseName;
                if (file.Backup.FirstLsn.IsZero && file.Operations.Count > 0)
                    file.Backup.FirstLsn = file.Operations[0].Lsn;
                if (file.Backup.LastLsn.IsZero && file.Operations.Count > 0)
                    file.Backup.LastLsn = file.Operations[file.Operations.Count - 1].Lsn;
            }
            return file;
        }

        private static string StripComment(string line)
        {
            char quote = '\0';
            for (int i = 0; i < line.Length; i++)
            {
                if (quote == '\0' && (line[i] == '\'' || line[i] == '"'))
                    quote = line[i];
                else if (line[i] == quote)
                    quote = '\0';
                else if (line[i] == '#' && quote == '\0')
                    return line.Substring(0, i);
            }
            return line;
        }

        private static string FirstWord(string line, out string rest)
        {
            int space = line.IndexOfAny(new[] { ' ', '\t' });
            rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            return space < 0 ? line : line.Substring(0, space);
        }

        /// <summary>Words separated by blanks; a word may be key=value, and a value in double quotes may hold blanks.</summary>
        private static List<string> Words(string text)
        {
            var words = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == '"')
                    quoted = !quoted;
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (current.Length > 0)
                        words.Add(current.ToString());
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            if (quoted)
                throw new FormatException("unclosed double quote");
            if (current.Length > 0)
                words.Add(current.ToString());
            return words;
        }

        private static bool KeyValue(string word, out string key, out string value)
        {
            int equals = word.IndexOf('=');
            key = equals < 0 ? word.ToLowerInvariant() : word.Substring(0, equals).ToLowerInvariant();
            value = equals < 0 ? null : word.Substring(equals + 1);
            return equals >= 0;
        }

        /// <summary>A year (2016), a compatibility level (130) or an enum name (SqlServer2016).</summary>
        public static SqlServerVersion ParseVersion(string text)
        {
            text = text.Trim();
            if (int.TryParse(text, out int number))
            {
                switch (number)
                {
                    case 2000: return SqlServerVersion.SqlServer2000;
                    case 2005: return SqlServerVersion.SqlServer2005;
                    case 2008: return SqlServerVersion.SqlServer2008;
                    case 2012: return SqlServerVersion.SqlServer2012;
                    case 2014: return SqlServerVersion.SqlServer2014;
                    case 2016: return SqlServerVersion.SqlServer2016;
                    case 2017: return SqlServerVersion.SqlServer2017;
                    case 2019: return SqlServerVersion.SqlServer2019;
                    default: return (SqlServerVersion)number;
                }
            }
            if (text.Equals("2008R2", StringComparison.OrdinalIgnoreCase))
                return SqlServerVersion.SqlServer2008R2;
            return (SqlServerVersion)Enum.Parse(typeof(SqlServerVersion), text, true);
        }

        /// <summary>The collation ids of the common collations; others are given as id=&lt;n&gt;.</summary>
        private static readonly Dictionary<string, int> s_collationIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "SQL_Latin1_General_CP1_CI_AS", 872468488 },
            { "Latin1_General_CI_AS", 53256 }
        };

        /// <summary>"collation &lt;name&gt; [id=&lt;collation id&gt;]"</summary>
        private static void ParseCollation(string text, LogFile file)
        {
            List<string> words = Words(text);
            if (words.Count == 0)
                throw new FormatException("collation: name missing");
            file.Collation = words[0];
            s_collationIds.TryGetValue(file.Collation, out file.CollationId);
            for (int i = 1; i < words.Count; i++)
            {
                if (!KeyValue(words[i], out string key, out string value) || key != "id")
                    throw new FormatException("collation: unknown word '" + words[i] + "'");
                file.CollationId = int.Parse(value, CultureInfo.InvariantCulture);
            }
            if (file.CollationId != 0)
                Collations.Register(file.Collation, file.CollationId);
        }

        private static BackupDefinition ParseBackup(string text, LogFile file)
        {
            var backup = new BackupDefinition { ServerName = file.ServerName };
            foreach (string word in Words(text))
            {
                if (!KeyValue(word, out string key, out string value))
                    throw new FormatException("backup: expected key=value, got '" + word + "'");
                switch (key)
                {
                    case "type": backup.Type = (BackupType)Enum.Parse(typeof(BackupType), value, true); break;
                    case "position": backup.Position = uint.Parse(value, CultureInfo.InvariantCulture); break;
                    case "database": backup.DatabaseName = value; break;
                    case "server": backup.ServerName = value; break;
                    case "media": backup.MediaName = value; break;
                    case "end": backup.EndDate = ParseTime(value); break;
                    case "first-lsn": backup.FirstLsn = Lsn.Parse(value); break;
                    case "last-lsn": backup.LastLsn = Lsn.Parse(value); break;
                    case "checkpoint-lsn": backup.CheckPointLsn = Lsn.Parse(value); break;
                    default: throw new FormatException("backup: unknown key '" + key + "'");
                }
            }
            return backup;
        }

        private static TableDefinition ParseTable(string text)
        {
            List<string> words = Words(text);
            if (words.Count == 0)
                throw new FormatException("table: name missing");
            var table = new TableDefinition();
            string name = words[0].Replace("[", "").Replace("]", "");
            int dot = name.IndexOf('.');
            table.Schema = dot < 0 ? "dbo" : name.Substring(0, dot);
            table.Name = dot < 0 ? name : name.Substring(dot + 1);
            for (int i = 1; i < words.Count; i++)
            {
                KeyValue(words[i], out string key, out string value);
                switch (key)
                {
                    case "id": table.Id = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "system": table.IsSystem = true; break;
                    case "view": table.IsView = true; break;
                    default: throw new FormatException("table: unknown word '" + words[i] + "'");
                }
            }
            if (table.Id == 0)
                throw new FormatException("table: id=<object id> missing");
            return table;
        }

        private static ColumnDefinition ParseColumn(string text, int defaultId)
        {
            List<string> words = Words(text);
            if (words.Count < 2)
                throw new FormatException("column: expected 'column <name> <type> [flags]'");
            var column = new ColumnDefinition { Id = defaultId, Name = words[0] };
            SetType(column, words[1]);
            for (int i = 2; i < words.Count; i++)
            {
                KeyValue(words[i], out string key, out string value);
                switch (key)
                {
                    case "id": column.Id = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "null": column.IsNullable = true; break;
                    case "not-null": column.IsNullable = false; break;
                    case "identity": column.IsIdentity = true; column.IsNullable = false; break;
                    case "computed": column.IsComputed = true; break;
                    case "primary-key": column.IsPartOfPrimaryKey = true; column.IsNullable = false; break;
                    case "clustered": column.IsPartOfClusteredIndex = true; break;
                    case "collate": column.Collation = value; break;
                    case "user-type": column.UserType = value; break;
                    default: throw new FormatException("column: unknown word '" + words[i] + "'");
                }
            }
            return column;
        }

        /// <summary>int, nvarchar(50), varchar(max), decimal(10,2), datetime2(3), sql_variant …</summary>
        public static void SetType(ColumnDefinition column, string typeText)
        {
            string text = typeText.ToLowerInvariant();
            string name = text, arguments = null;
            int open = text.IndexOf('(');
            if (open >= 0)
            {
                if (!text.EndsWith(")"))
                    throw new FormatException("type '" + typeText + "': missing ')'");
                name = text.Substring(0, open);
                arguments = text.Substring(open + 1, text.Length - open - 2);
            }
            switch (name)
            {
                case "sql_variant": column.Type = DatabaseFieldType.SQLVariant; break;
                case "rowversion": column.Type = DatabaseFieldType.Timestamp; break;
                case "sysname": column.Type = DatabaseFieldType.NVarChar; arguments = arguments ?? "128"; break;
                default:
                    if (!Enum.TryParse(name, true, out column.Type) || int.TryParse(name, out _))
                        throw new FormatException("unknown type '" + typeText + "'");
                    break;
            }
            column.TypeText = text;
            switch (column.Type)
            {
                case DatabaseFieldType.DateTime: column.Scale = 3; break;
                case DatabaseFieldType.DateTime2:
                case DatabaseFieldType.Time:
                case DatabaseFieldType.DatetimeOffset: column.Scale = 7; break;
            }
            if (arguments == null)
                return;
            string[] parts = arguments.Split(',');
            if (parts[0].Trim() == "max")
                column.Length = -1;
            else if (column.Type == DatabaseFieldType.Decimal || column.Type == DatabaseFieldType.Numeric)
            {
                column.Precision = int.Parse(parts[0], CultureInfo.InvariantCulture);
                column.Scale = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0;
            }
            else if (column.Type == DatabaseFieldType.DateTime2 || column.Type == DatabaseFieldType.Time || column.Type == DatabaseFieldType.DatetimeOffset)
                column.Scale = int.Parse(parts[0], CultureInfo.InvariantCulture);
            else
                column.Length = int.Parse(parts[0], CultureInfo.InvariantCulture);
        }

        private static TransactionRecord ParseTransaction(string text)
        {
            List<string> words = Words(text);
            if (words.Count == 0)
                throw new FormatException("transaction: id missing");
            var transaction = new TransactionRecord { Id = ParseTransactionId(words[0]) };
            for (int i = 1; i < words.Count; i++)
            {
                if (!KeyValue(words[i], out string key, out string value))
                    throw new FormatException("transaction: expected key=value, got '" + words[i] + "'");
                switch (key)
                {
                    case "user": transaction.UserName = value; break;
                    case "sid": transaction.UserSid = value; break;
                    case "name": transaction.Name = value; break;
                    case "begin": transaction.BeginTime = ParseTime(value); break;
                    case "end": transaction.EndTime = ParseTime(value); break;
                    case "logon": transaction.LogOnTime = ParseTime(value); break;
                    case "spid": transaction.Spid = short.Parse(value, CultureInfo.InvariantCulture); break;
                    case "begin-lsn": transaction.BeginLsn = Lsn.Parse(value); break;
                    case "end-lsn": transaction.EndLsn = Lsn.Parse(value); break;
                    case "type": transaction.Type = (TransactionType)Enum.Parse(typeof(TransactionType), value, true); break;
                    case "state":
                        switch (value.ToLowerInvariant())
                        {
                            case "committed": transaction.State = TransactionState.Committed; break;
                            case "aborted":
                            case "rolledback": transaction.State = TransactionState.Aborted; break;
                            case "running": transaction.State = TransactionState.Running; break;
                            default: throw new FormatException("transaction: state is committed, aborted or running");
                        }
                        break;
                    default: throw new FormatException("transaction: unknown key '" + key + "'");
                }
            }
            return transaction;
        }

        /// <summary>"0000:000003a1" (hex, as SQL Server writes transaction ids).</summary>
        public static SelsaRen.Engine.TransactionId ParseTransactionId(string text)
        {
            string[] parts = text.Split(':');
            if (parts.Length != 2)
                throw new FormatException("transaction id '" + text + "' is not xxxx:xxxxxxxx");
            return new SelsaRen.Engine.TransactionId(ushort.Parse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                uint.Parse(parts[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        /// <summary>2026-11-30T09:15:02.120 or, in double quotes, 2026-11-30 09:15:02.120.</summary>
        public static DateTime ParseTime(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
        }

        private static OperationRecord ParseOperation(string keyword, string text, TransactionRecord transaction)
        {
            List<string> words = Words(text);
            if (words.Count < 2)
                throw new FormatException(keyword + ": expected '" + keyword + " <lsn> <table> [page=f:p] [slot=n]'");
            var operation = new OperationRecord
            {
                Type = keyword == "insert" ? DmlOperationType.Insert : keyword == "update" ? DmlOperationType.Update : DmlOperationType.Delete,
                Lsn = Lsn.Parse(words[0]),
                TableName = words[1],
                Transaction = transaction
            };
            for (int i = 2; i < words.Count; i++)
            {
                if (!KeyValue(words[i], out string key, out string value))
                    throw new FormatException(keyword + ": expected key=value, got '" + words[i] + "'");
                switch (key)
                {
                    case "page":
                        string[] parts = value.Split(':');
                        operation.Page = new PageId(ushort.Parse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture),
                            uint.Parse(parts[parts.Length - 1], NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        break;
                    case "slot": operation.Slot = ushort.Parse(value, CultureInfo.InvariantCulture); break;
                    default: throw new FormatException(keyword + ": unknown key '" + key + "'");
                }
            }
            return operation;
        }

        /// <summary>column=value pairs separated by commas; values are SQL literals: NULL, numbers, 'text' (quotes
        /// doubled inside), N'text', 0x0A0B, and for sql_variant type:literal.</summary>
        public static List<KeyValuePair<string, string>> ParseValues(string text)
        {
            var values = new List<KeyValuePair<string, string>>();
            int i = 0;
            while (i < text.Length)
            {
                while (i < text.Length && (char.IsWhiteSpace(text[i]) || text[i] == ','))
                    i++;
                if (i >= text.Length)
                    break;
                int equals = text.IndexOf('=', i);
                if (equals < 0)
                    throw new FormatException("expected column=value at '" + text.Substring(i) + "'");
                string name = text.Substring(i, equals - i).Trim().Trim('[', ']');
                i = equals + 1;
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                    i++;
                var value = new StringBuilder();
                bool quoted = false;
                for (; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == '\'')
                    {
                        if (quoted && i + 1 < text.Length && text[i + 1] == '\'')
                        {
                            value.Append("''");
                            i++;
                            continue;
                        }
                        quoted = !quoted;
                    }
                    else if (c == ',' && !quoted)
                        break;
                    value.Append(c);
                }
                if (quoted)
                    throw new FormatException("unclosed quote in the value of " + name);
                values.Add(new KeyValuePair<string, string>(name, value.ToString().Trim()));
            }
            return values;
        }
    }
}
