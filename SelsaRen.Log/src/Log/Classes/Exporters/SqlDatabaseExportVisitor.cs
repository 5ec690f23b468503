/*
 * Sends SQL export output straight to a database through a DatabaseStreamWriter, logging execution
 * errors to a file created at construction. Paging, blank lines and GO separators are suppressed,
 * and the no-rows error is dropped.
 */
using System.IO;
using System.Text;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Exporters
{
	public class SqlDatabaseExportVisitor : SqlExportVisitor
	{
		private Common.Db.Database m_database;
		private DatabaseStreamWriter m_databaseStreamWriter;
		private Stream m_errorStream;

		public SqlDatabaseExportVisitor(Common.Db.Database database, string errorFilePath,
			bool isServerUnderEvaluation, ExportVisitorColumns includedColumns) :
			base(string.Empty, isServerUnderEvaluation, includedColumns)
		{
			m_database = database;
			m_errorStream = new FileStream(errorFilePath, FileMode.Create);
		}

		public bool HasExecutionErrors => m_databaseStreamWriter != null && m_databaseStreamWriter.HasExecutionErrors;

		/// <summary>
		/// Always 0, with the setter ignored, so paging never closes and reopens the database
		/// writer.
		/// </summary>
		public override ulong OperationsPerFile { get { return 0; } set { } }

		public override void Close(bool closing)
		{
			base.Close(closing);

			if(m_errorStream != null)
			{
				m_errorStream.Flush();
				m_errorStream.Close();
				m_errorStream = null;
			}
		}

		public override void Open(bool append)
		{
			// Each Open builds a new formatter and a new database writer, and HasExecutionErrors
			// reports on the latest writer.
			m_formatter = new SqlFormatter();
			m_databaseStreamWriter = new DatabaseStreamWriter(m_database, m_errorStream);
			SetTextWriterAndFormatter(new StreamWriter(m_databaseStreamWriter, Encoding.Unicode), m_formatter);
		}

		protected override void OutputNoRowsAvailableError(DmlLogOperation operation)
		{
		}

		protected override void WriteEmptyLineRaw()
		{
			//Do nothing
		}

		protected override void WriteGo()
		{
			FlushStreamWriter();
		}
	}
}
