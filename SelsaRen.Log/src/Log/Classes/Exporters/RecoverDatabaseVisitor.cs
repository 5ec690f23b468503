/*
 * Runs the recovery script directly against a target database instead of writing a file. Script
 * text goes through a DatabaseStreamWriter, execution errors go to an error file created in the
 * constructor, and paging, blank lines and GO separators are suppressed. Every table is created in
 * dbo, and tables from other schemas are renamed so their names stay distinct.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using SelsaRen.Common.Db;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Exporters
{
	public class RecoverDatabaseVisitor : RecoverVisitor
	{
		private Common.Db.Database m_database;
		private DatabaseStreamWriter m_databaseStreamWriter;
		private Dictionary<ITable, string> m_changedTables = new Dictionary<ITable, string>();
		private Stream m_errorStream;


		public RecoverDatabaseVisitor(string server, string database, Common.Db.Database recoveringDatabase,
			bool isServerUnderEvaluation, string errorFilePath, SqlServerVersion version)
			: base(server, database, null, isServerUnderEvaluation, version)
		{
			m_database = recoveringDatabase;
			m_errorStream = new FileStream(errorFilePath, FileMode.Create);
		}

		public override bool HasExecutionErrors => m_databaseStreamWriter != null && m_databaseStreamWriter.HasExecutionErrors;

		/// <summary>
		/// Always 0, and the setter ignores values, so CheckPaging never splits the output.
		/// </summary>
		public override ulong OperationsPerFile { get { return 0; } set { } }

		public override void Close(bool closing)
		{
			// The base close, which writes the footer, runs before the error stream is flushed and
			// closed.
			base.Close(closing);

			if (m_errorStream != null)
			{
				m_errorStream.Flush();
				m_errorStream.Close();
				m_errorStream = null;
			}
		}

		protected override void FixTableName(ITable table)
		{
			// Example: dbo.Orders keeps the name Orders, while Sales.Orders becomes Sales_Orders,
			// and GetFullTableName then places both in dbo. Dictionary.Add throws if the same
			// table is visited twice.
			if (table.SchemaName == DEFAULT_SCHEMA)
			{
				this.m_changedTables.Add(table, table.Name);
			}
			else
			{
				this.m_changedTables.Add(table, string.Format("{0}_{1}", table.SchemaName, table.Name));
			}
		}

		/// <summary>
		/// User-defined types, with ids of 257 and up, are declared by their SQL Server type
		/// declaration instead of the full type declaration.
		/// </summary>
		protected override string GetDeclaration(IColumn column)
		{
			//If its user type, don't try to get the physical name.
			if ((column.UserTypeId >= LOWEST_USER_DEFINED_TYPE_ID))
				return (column as Column).SqlServerTypeDeclaration;
			else
				return column.FullTypeDeclaration;
		}

		protected override string GetFullTableName(ITable table)
		{
			string tableName = (string)table.Name.Clone();
			string tableSchema = UseDefaultSchema ? DEFAULT_SCHEMA : table.SchemaName;
			string alterName = null;

			if (m_changedTables.TryGetValue(table, out alterName))
			{
				tableName = alterName;
				tableSchema = DEFAULT_SCHEMA;
			}

			return string.Format("[{0}].[{1}]", EscapeIdentifier(tableSchema), EscapeIdentifier(tableName));
		}

		protected override Stream GetOutputStream()
		{
			// The writer is kept so that HasExecutionErrors can report on it.
			m_databaseStreamWriter = new DatabaseStreamWriter(m_database, m_errorStream);
			return m_databaseStreamWriter;
		}

		protected override void WriteEmptyLineRaw()
		{
			//Do nothing
		}

		/// <summary>
		/// Flushing sends the buffered text to the database writer in place of a GO separator.
		/// </summary>
		protected override void WriteGo()
		{
			FlushStreamWriter();
		}
	}
}
