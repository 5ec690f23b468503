/*
 * Sends the before/after SQL script from the base SQL export visitor straight into a database
 * instead of a file. Open wraps the database in a DatabaseStreamWriter behind a UTF-16
 * StreamWriter, so text written by the base visitor flows into it, and each batch separator
 * becomes a flush instead of a GO line. The error file opened in the constructor is handed to that
 * writer, and Close shuts it only after the base visitor has closed.
 */
using SelsaRen.Common.Db;
using SelsaRen.Engine;
using System.IO;
using System.Text;
using Database = SelsaRen.Common.Db.Database;

namespace SelsaRen.Log.Classes.Exporters
{
    public class BeforeAfterDatabaseExportVisitor : BeforeAfterSqlExportVisitor
    {
        private Database m_database;

        private DatabaseStreamWriter m_databaseStreamWriter;

        private Stream m_errorStream;

        public BeforeAfterDatabaseExportVisitor(Database database, string errorFilePath, bool isServerUnderEvaluation)
            : base(string.Empty, isServerUnderEvaluation)
        {
            m_database = database;
            // FileMode.Create truncates any existing file at this path.
            m_errorStream = new FileStream(errorFilePath, FileMode.Create);
        }

        public bool HasExecutionErrors
        {
            // False until Open has created the writer.
            get { return m_databaseStreamWriter != null && m_databaseStreamWriter.HasExecutionErrors; }
        }

        public override void Close(bool closing)
        {
            base.Close(closing);

            if (m_errorStream != null)
            {
                m_errorStream.Flush();
                m_errorStream.Close();
                m_errorStream = null;
            }
        }

        public override ulong OperationsPerFile
        {
            get { return 0; }
            // Fixed at 0; assigned values are discarded.
            set { }
        }

        public override void Open(bool append)
        {
            m_formatter = new SqlFormatter();
            m_databaseStreamWriter = new DatabaseStreamWriter(m_database, m_errorStream);
            SetTextWriterAndFormatter(new StreamWriter(m_databaseStreamWriter, Encoding.Unicode), m_formatter);
        }

        protected override void OutputNoRowsAvailableError(DmlLogOperation operation)
        {
        }

        protected override void WriteEmptyLineRaw()
        {
        }

        protected override void WriteGo()
        {
            FlushStreamWriter();
        }
    }
}
