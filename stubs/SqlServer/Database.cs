// Stand-in for SQL Server as SelsaRen.Common.Db.Database reaches it (ADO.NET in the product). No SQL
// Server runs here: the stand-in server is a folder (environment variable SELSAREN_SQLSERVER, else
// appSettings "SqlServerFolder", else "sqlserver" beside the program), with one folder per database,
// <folder>/<DatabaseName>/, whose database.txt the stand-in log core reads. Each batch executed here is
// appended to <folder>/<DatabaseName>/executed.sql (the folder is created for a new database).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Db
{
    /// <summary>A connection to one database of the server, running batches and simple queries.</summary>
    public class Database
    {
        private const string DATABASE_FILE = "database.txt";
        private const string EXECUTED_FILE = "executed.sql";

        private readonly IDatabaseInfo m_info;

        public Database(IDatabaseInfo info)
        {
            m_info = info ?? throw new ArgumentNullException(nameof(info));
            SQLServerMessages = new List<SqlServerMessage>();
        }

        /// <summary>The stand-in server's folder.</summary>
        public static string ServerFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SELSAREN_SQLSERVER");
                if (string.IsNullOrEmpty(folder))
                    folder = ConfigurationManager.AppSettings["SqlServerFolder"];
                if (string.IsNullOrEmpty(folder))
                    folder = "sqlserver";
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            }
        }

        public bool Connected { get; private set; }

        /// <summary>Messages the server returned for the batches run since the last <see cref="ClearErrors"/>.</summary>
        public List<SqlServerMessage> SQLServerMessages { get; }

        /// <summary>The server's version number (80 for SQL Server 2000, 90 for 2005, … 160 for 2022).</summary>
        public int DBVersion { get; private set; }

        /// <summary>The stand-in server is a local server, neither Azure SQL Database nor SQL Server on Linux.</summary>
        public bool IsSQLAzure => false;

        public bool IsSQLOnLinux => false;

        private string DatabaseFolder => Path.Combine(ServerFolder, m_info.DatabaseName ?? string.Empty);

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
        /// The version line of the database's database.txt ("version: 2019", "version: 150" or
        /// "version: 15.0.2000"); a database without one, such as a new export database, reports the
        /// newest version found among the server's databases.
        /// </summary>
        private int ReadServerVersion()
        {
            string own = Path.Combine(DatabaseFolder, DATABASE_FILE);
            if (File.Exists(own))
            {
                int version = ReadVersion(own);
                if (version > 0)
                    return version;
            }
            int newest = 0;
            foreach (string folder in Directory.GetDirectories(ServerFolder))
            {
                string file = Path.Combine(folder, DATABASE_FILE);
                if (File.Exists(file))
                    newest = Math.Max(newest, ReadVersion(file));
            }
            return newest;
        }

        private static int ReadVersion(string file)
        {
            foreach (string line in File.ReadLines(file))
            {
                Match match = Regex.Match(line, @"^\s*(?:server\s*)?version\s*[:=]?\s*(?:SQL\s*Server\s*)?(\d+)(?:\.(\d+))?", RegexOptions.IgnoreCase);
                if (!match.Success)
                    continue;
                int number = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                if (number >= 2000)
                    return YearToVersion(number);
                if (match.Groups[2].Success || number < 30)
                    return number * 10;
                return number;
            }
            return 0;
        }

        private static int YearToVersion(int year)
        {
            int[] years = { 2000, 2005, 2008, 2012, 2014, 2016, 2017, 2019, 2022 };
            int[] versions = { 80, 90, 100, 110, 120, 130, 140, 150, 160 };
            int result = 80;
            for (int i = 0; i < years.Length; i++)
                if (year >= years[i])
                    result = versions[i];
            return result;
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
