// Stand-in for SQL Server as SelsaRen.Common.Db.Database reaches it (ADO.NET in the product). No SQL
// Server runs here: the stand-in server is the folder of stubs/Core/StandInServer.cs (environment
// variable SELSAREN_SQLSERVER, else appSettings "SqlServerFolder", else "sqlserver" beside the program),
// with one folder per database, <folder>/<DatabaseName>/, whose database.txt the stand-in log core reads. Each batch executed here is
// appended to <folder>/<DatabaseName>/executed.sql (the folder is created for a new database).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.EngineCore;

namespace SelsaRen.Common.Db
{
    /// <summary>A connection to one database of the server, running batches and simple queries.</summary>
    public class Database
    {
        private const string EXECUTED_FILE = "executed.sql";

        private readonly IDatabaseInfo m_info;

        public Database(IDatabaseInfo info)
        {
            m_info = info ?? throw new ArgumentNullException(nameof(info));
            SQLServerMessages = new List<SqlServerMessage>();
        }

        /// <summary>The stand-in server's folder (the one the stand-in log core reads).</summary>
        public static string ServerFolder => StandInServer.Folder;

        public bool Connected { get; private set; }

        /// <summary>Messages the server returned for the batches run since the last <see cref="ClearErrors"/>.</summary>
        public List<SqlServerMessage> SQLServerMessages { get; }

        /// <summary>The server's version number (80 for SQL Server 2000, 90 for 2005, … 160 for 2022).</summary>
        public int DBVersion { get; private set; }

        /// <summary>The server's version, as a <see cref="SqlServerVersion"/> (compatibility level).</summary>
        public SqlServerVersion ServerVersion => (SqlServerVersion)DBVersion;

        /// <summary>The stand-in server is a local server, neither Azure SQL Database nor SQL Server on Linux.</summary>
        public bool IsSQLAzure => false;

        public bool IsSQLOnLinux => false;

        private string DatabaseFolder => StandInServer.DatabaseFolder(m_info.DatabaseName ?? string.Empty);

        /// <summary>Connects to the server; fails when the server's folder does not exist.</summary>
        public void Connect()
        {
            if (!Directory.Exists(ServerFolder))
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                    "Cannot connect to server '{0}': the server folder '{1}' does not exist.", m_info.ServerName, ServerFolder));
            DBVersion = ReadServerVersion();
            Connected = true;
        }

        public void CloseConnection()
        {
            Connected = false;
        }

        public void ClearErrors()
        {
            SQLServerMessages.Clear();
        }

        /// <summary>Runs one batch: appends it, ended by GO, to the database's executed.sql.</summary>
        public void Execute(string batch)
        {
            EnsureConnected();
            try
            {
                Directory.CreateDirectory(DatabaseFolder);
                File.AppendAllText(Path.Combine(DatabaseFolder, EXECUTED_FILE), batch.TrimEnd() + Environment.NewLine + "GO" + Environment.NewLine, Encoding.UTF8);
            }
            catch (IOException ex)
            {
                SQLServerMessages.Add(new SqlServerMessage(16, 0, ex.Message));
            }
        }

        /// <summary>
        /// Answers the queries the program asks: the database's encryption state has no row, because
        /// the stand-in server does not encrypt databases.
        /// </summary>
        public object ExecuteScalar(string query)
        {
            EnsureConnected();
            if (query.IndexOf("dm_database_encryption_keys", StringComparison.OrdinalIgnoreCase) >= 0)
                return null;
            throw new NotSupportedException("The stand-in server cannot answer: " + query);
        }

        private void EnsureConnected()
        {
            if (!Connected)
                throw new InvalidOperationException("The connection is not open.");
        }

        /// <summary>
        /// The version of the database's database.txt; a database without one, such as a new export
        /// database, reports the newest version among the server's databases.
        /// </summary>
        private int ReadServerVersion()
        {
            string own = StandInServer.DatabaseFile(m_info.DatabaseName ?? string.Empty);
            if (File.Exists(own))
                return (int)LogFile.Read(own).Version;
            int newest = 0;
            foreach (string name in StandInServer.DatabaseNames())
            {
                try
                {
                    newest = Math.Max(newest, (int)LogFile.Read(StandInServer.DatabaseFile(name)).Version);
                }
                catch (LogFileFormatException)
                {
                }
            }
            return newest;
        }
    }

    /// <summary>One message the server returned: severity above 10 is an error.</summary>
    public class SqlServerMessage
    {
        public SqlServerMessage(int severity, int msgId, string message)
        {
            Severity = severity;
            MsgId = msgId;
            Message = message;
        }

        public int Severity { get; }

        public int MsgId { get; }

        public string Message { get; }
    }
}
