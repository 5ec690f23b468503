/*
 * Builds a SQL recovery script from recovered tables, rows and blobs. A table yields an IF EXISTS
 * guarded CREATE TABLE, each valid row yields an INSERT, and each blob is copied to its own file.
 * Output is opened by the first row or by an explicit Open and writes its header once; Close
 * writes the footer, which switches off any pending IDENTITY_INSERT and closes the last table's
 * summary comment. Row output tracks the last table so it can emit start and end comments per
 * table, toggles IDENTITY_INSERT per table and writes a GO every 100 rows. Under evaluation only
 * every tenth row or blob is written, though all are counted.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using FieldType = SelsaRen.Engine.DatabaseFieldType;

namespace SelsaRen.Log.Classes.Exporters
{
	public class RecoverVisitor : SqlTextExportVisitor, IRecoverLostDataVisitor
	{
		protected const string DEFAULT_SCHEMA = "dbo";

		//UserTypeId >= 257 means user defined type.
		protected const int LOWEST_USER_DEFINED_TYPE_ID = 257;

		/// <summary>
		/// 32 MiB chunk size used to copy each blob stream into its file.
		/// </summary>
		private const int BUFFER_SIZE = 33554432;
		private const string COMMA_AND_SPACE = ", ";

		//Checks if table exists already, prints if it does
		private const string DDL_CHECK_IF_EXISTS = "IF EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'{0}') AND OBJECTPROPERTY(id, N'IsTable') = 1)\r\n\tPRINT 'Table {0} already exists.'\r\nELSE\r\n";

		private const string DDL_CREATE_TABLE = "\tCREATE TABLE {0} /* ID = {1} */\r\n\t(\r\n";
		private const string HEADER_EVALUATION = "PRINT '***************************************************************************************************'\r\n"+
			"PRINT 'WARNING: SelsaRen Recover is under evaluation on this server and only every 10th row has been recovered.'\r\n"+
			"PRINT '***************************************************************************************************'";
		private const string INSERT_INTO_END = ")";
		private const string INSERT_INTO_MIDDLE = ") VALUES (";
		/// <summary>
		/// Rows between GO statements; the counter also includes rows skipped under evaluation.
		/// </summary>
		private const uint MAX_OPERATIONS_BETWEEN_GO_STATEMENTS = 100;
		private const string NO_ROWS_RECOVERED = "--\tNO ROWS WERE RECOVERED. DATA HAS BEEN LOST.";

		private string m_server;

		private string m_databaseName;

		private string m_tempBlobFolder = string.Empty;
		/// <summary>
		/// Rises with every visited blob, written or not, so blob file names stay distinct within
		/// one run.
		/// </summary>
		private int m_uniqueIndex = 0;

		/// <summary>
		/// Table of the most recent output row. It drives the start and end comments around each
		/// table's inserts, and the counter below holds the rows written for that table.
		/// </summary>
		private ITable m_lastTable;
		private int m_noOfLastTableRecoveredRows;
		private uint m_operationsSinceLastGo;

		private SqlScriptFormatter m_formatter;

		/// <summary>
		/// Whether IDENTITY_INSERT is currently on, and for which bracketed table name; only one
		/// table is tracked at a time.
		/// </summary>
		private bool m_identityInserted;
		private string m_lastIdentityTableName = string.Empty;

		/// <summary>
		/// Guards Open so the stream and header are set up once, until Close clears it.
		/// </summary>
		private bool m_opened;

		private static char[] s_invalidPathChars;

		/// <summary>
		/// With blobOutput, fileName names a folder for the blob files, and the script gets no file
		/// name, so its stream becomes Stream.Null. A failure while resolving or creating the
		/// folder is ignored.
		/// </summary>
		public RecoverVisitor(string server, string database, string fileName, bool isServerUnderEvaluation, bool blobOutput, SqlServerVersion version)
			: this(server, database, blobOutput ? null : fileName, isServerUnderEvaluation, version)
		{
			if (blobOutput)
			{
				//Create the temp folder in the original destination folder
				try
				{
					// Determine whether the directory exists.
					m_tempBlobFolder = new DirectoryInfo(fileName).FullName;
					if (!Directory.Exists(m_tempBlobFolder))
					{
						// Try to create the directory.
						Directory.CreateDirectory(m_tempBlobFolder);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Starts with each table's own schema and with both DDL and DML export switched on.
		/// </summary>
		protected RecoverVisitor(string server, string database, string fileName, bool isServerUnderEvaluation, SqlServerVersion version)
			: base(fileName, isServerUnderEvaluation, null)
		{
			SqlVersion = version;
			UseDefaultSchema = false;
			ExportDdl = true;
			ExportDml = true;
			m_server = server;
			m_databaseName = database;
			TableList = new HashSet<ITable>();
		}

		private static char[] InvalidPathChars
		{
			// Fetched on first use and cached for later calls.
			get { return s_invalidPathChars ?? (s_invalidPathChars = Path.GetInvalidFileNameChars()); }
		}

		public virtual bool HasExecutionErrors { get { return false; } }
		public uint ObjectsRecovered { get; private set; }

		public Stream OutputStream { get; private set; }

		public uint RowsRecovered { get; private set; }

		public SqlServerVersion SqlVersion { get; }


		public HashSet<ITable> TableList { get; }

		public bool UseDefaultSchema { get; set; }

		#region IRecoverLostDataVisitor Members

		/// <summary>
		/// The file is named Blob_{table}_{index}.blob, or UnknownTable_{index} when the table is
		/// unknown, with characters that are invalid in file names replaced by underscores. The
		/// stream is copied chunk by chunk until Read returns 0.
		/// </summary>
		object IVisitor<BlobData, object>.Visit(BlobData visited)
		{
			if(OperationShouldBeOutput(RowsRecovered))
			{
				string fileName = string.Format(CultureInfo.InvariantCulture, "UnknownTable_{0}", m_uniqueIndex);

				if(visited.Table != null)
				{
					string blobName = ReplaceInvalidFilenameChars(visited.Table.Name);
					fileName = string.Format(CultureInfo.InvariantCulture, "Blob_{0}_{1}.blob", blobName, m_uniqueIndex);
				}

				//Write the blob data to target dir
				using(FileStream fs = new FileStream(Path.Combine(m_tempBlobFolder, fileName), FileMode.Create))
				{
					Byte[] buffer = new byte[RecoverVisitor.BUFFER_SIZE];

					int len;
					while((len = visited.Stream.Read(buffer, 0, RecoverVisitor.BUFFER_SIZE)) != 0)
					{
						fs.Write(buffer, 0, len);
					}
				}
			}

			//Update number of rows recovered here, since we output the operations.
			RowsRecovered++;
			m_uniqueIndex++;

			return null;
		}

		object IVisitor<IRow, object>.Visit(IRow visited)
		{
			//Doesn't wanna recover DML? No problem
			if(!ExportDml)
			{
				return null;
			}

			// Output is opened here if needed; invalid and all-null rows are then dropped before
			// they are counted.
			if(!this.m_opened)
			{
				Open(false);
			}

			//Rows should only be recovered if they're valid
			if(!RowIsValid(visited) ||
				AllFieldsAreNull(visited)) //In 3.6 and below, we didn't filter out all null rows. We still want to show these records even if they are within a non-clustered index.
			{
				return null;
			}

			// After 100 counted rows a GO is written, and IDENTITY_INSERT is issued again for the
			// same table so the next batch starts with it on.
			if(m_operationsSinceLastGo >= MAX_OPERATIONS_BETWEEN_GO_STATEMENTS)
			{
				//Give memory back
				WriteGo();

				if(m_identityInserted)
				{
					WriteIdentityInsertOn();
				}

				m_operationsSinceLastGo = 0;
			}

			// Sampling uses RowsRecovered before this row, so under evaluation rows 1, 11, 21 and
			// so on are written, yet every valid row is counted.
			if(OperationShouldBeOutput(RowsRecovered))
			{
				OutputRow(visited);
			}

			RowsRecovered++;
			m_operationsSinceLastGo++;

			return null;
		}

		/// <summary>
		/// FixTableName runs before the script is built so a subclass's renamed table is used in
		/// the CREATE TABLE statement.
		/// </summary>
		object IVisitor<ITable, object>.Visit(ITable visited)
		{
			//Checks for ddl
			if(!ExportDdl)
			{
				return null;
			}

			//Updates lists
			TableList.Add(visited);

			//If database table already exists there will be duplicate key constraint problems
			FixTableName(visited);

			//Creates create script
			WriteLineRaw(GetDdlCreateScript(visited));
			ObjectsRecovered++;

			return null;
		}

		/// <summary>
		/// Recovered user types are only reported on the console; no script text is written for
		/// them.
		/// </summary>
		object IVisitor<UserSqlType, object>.Visit(UserSqlType visited)
		{
			//Does not write
			Console.WriteLine("Type {0} recovered.", visited.FullTypeName);

			return null;
		}

		#endregion

		#region Properties

		public bool DdlExportActive
		{
			get; set;
		}

		/// <summary>
		/// Export DDL if set to true
		/// </summary>
		public bool ExportDdl
		{
			get;
			set;
		}

		/// <summary>
		/// Export DML if set to true
		/// </summary>
		public bool ExportDml
		{
			get;
			set;
		}

		/// <summary>
		/// These log-operation settings do not apply to recovery, and they throw if read.
		/// </summary>
		public override bool ExportOnlyStateAfterOperation
		{
			get { throw new NotSupportedException(); }
		}

		public override bool ExportOnlyStateBeforeOperation
		{
			get { throw new NotSupportedException(); }
		}

		public override bool ForwardVisiting
		{
			get { throw new NotSupportedException(); }
		}

		#endregion

		#region Methods

		public override void Close(bool closing)
		{
			// The footer is written before the base close so that it lands in the same stream.
			OutputFooter();
			base.Close(closing);
			m_opened = false;
		}

		public override void Open(bool append)
		{
			// A second Open while already open does nothing, so the header appears once for each
			// opened stream.
			if(!m_opened)
			{
				SetupOutputStream();
				m_opened = true;
				OutputHeader();
			}
		}

		public override void OutputFooter()
		{
			WriteIdentityInsertOffIfNeeded();
			AddCommentTableSummary();
			WriteEmptyLineRaw();
			WriteLineRaw("PRINT 'FINISHED RUNNING RECOVERY SCRIPT'\r\n--\tFINISHED ON " + DateTime.Now.ToString()
				+ "\r\n--\tEND OF FILE");
		}

		public override void OutputHeader()
		{
			// Only the major and minor parts of the entry assembly's version go into the header.
			Version assemblyVersion = Assembly.GetEntryAssembly().GetName().Version;

			WriteLineRaw(string.Format("--\tCreated with SelsaRen Recover {0}.{1} ON {2}",
				assemblyVersion.Major, assemblyVersion.Minor, DateTime.Now));

			if(!string.IsNullOrEmpty(m_server))
			{
				WriteLineRaw("--\tServer " + m_server);
			}

			if(!string.IsNullOrEmpty(m_databaseName))
			{
				WriteLineRaw("--\tDatabase " + m_databaseName);
			}

			if(IsServerUnderEvaluation)
			{
				WriteLineRaw("PRINT '***************************************************************************************************'\r\nPRINT 'WARNING: SelsaRen Recover is under evaluation on this server and only every 10th row has been recovered.'\r\nPRINT '***************************************************************************************************'");
			}

			WriteEmptyLineRaw();

			FlushStreamWriter();
		}

		protected virtual void FixTableName(ITable table)
		{
		}

		protected virtual string GetDeclaration(IColumn column)
		{
			return column.FullTypeDeclaration;
		}

		protected virtual string GetFullTableName(ITable table)
		{
			string tableName = (string)table.Name.Clone();
			// With UseDefaultSchema, the table is scripted into dbo instead of its own schema.
			string tableSchema = UseDefaultSchema ? DEFAULT_SCHEMA : table.SchemaName;
			return string.Format("[{0}].[{1}]", EscapeIdentifier(tableSchema), EscapeIdentifier(tableName));
		}

		protected static string EscapeIdentifier(string name)
		{
			// Example: a]b becomes a]]b, so the name stays inside one pair of brackets; null
			// passes through unchanged.
			return name == null ? null : name.Replace("]", "]]");
		}

		protected virtual Stream GetOutputStream()
		{
			// A null file name, or the device names nul and con, yield Stream.Null and nothing is
			// written; otherwise any existing file is overwritten.
			if (this.FileName == null || Path.GetFileName(this.FileName) == "nul" || Path.GetFileName(this.FileName) == "con")
			{
				return Stream.Null;
			}
			else
			{
				return new FileStream(this.FileName, FileMode.Create);
			}
		}

		/// <summary>
		/// Takes the counter before it is raised; under evaluation, counts 0, 10 and 20 pass.
		/// </summary>
		protected bool OperationShouldBeOutput(uint objectCounter)
		{
			//Evaluation? only every 10th row
			return (IsServerUnderEvaluation == false ||
				(objectCounter % 10) == 0);
		}

		/// <summary>
		/// Recovery works only through the row, table and blob visits, so the log-operation output
		/// paths throw.
		/// </summary>
		protected override void OutputOperation(InsertRowOperation operation)
		{
			throw new NotSupportedException();
		}

		protected override void OutputOperation(UpdateRowOperation operation)
		{
			throw new NotSupportedException();
		}

		protected override void OutputOperation(DeleteRowOperation operation)
		{
			throw new NotSupportedException();
		}

		protected override void OutputOperation(DdlLogOperation operation)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region Private Helpers
		#region Outputting Results
		/// <summary>
		/// A blank line separates this table's block from the previous table's block.
		/// </summary>
		private void AddCommentRecoveryStartForTable(ITable table)
		{
			//In cases where we started recover of another table and didn't finish it
			if (m_lastTable != null)
			{
				WriteEmptyLineRaw();
			}

			m_lastTable = table;
			WriteLineRaw(string.Format("--\tRECOVERED ROWS FROM {0}, ID = {1}", table.FullName, table.Id));
		}

		/// <summary>
		/// Writes the closing comment for the last table: RECOVERED 1 ROW., RECOVERED 3 ROWS., or
		/// the no-rows line when none were written.
		/// </summary>
		private void AddCommentTableSummary()
		{
			//Didn't start outputting rows yet
			if (m_lastTable == null)
			{
				return;
			}

			//Didn't recover any rows
			if (m_noOfLastTableRecoveredRows == 0)
			{
				WriteLineRaw(NO_ROWS_RECOVERED);
			}
			else
			{
				//Simple way to decrease the number of lines - append S
				string sPlural = m_noOfLastTableRecoveredRows == 1 ? "" : "S";
				WriteLineRaw(string.Format("--\tRECOVERED {0} ROW{1}.", m_noOfLastTableRecoveredRows, sPlural));
			}

			//Outputs summary
			WriteLineRaw(string.Format("--\tEND OF RECOVERED ROWS FROM {0}, ID = {1}", m_lastTable.FullName, m_lastTable.Id));
		}

		private static bool AllFieldsAreNull(IRow row)
		{
			foreach (IField field in row)
			{
				if (!field.IsNull)
				{
					return false;
				}
			}

			return true;
		}

		private string GetDdlCreateScript(ITable table)
		{
			string tableName = GetFullTableName(table);

			string tableIdAndNamePrintCheck = tableName.Replace("'", "''");

			StringBuilder sb = new StringBuilder();

			//append checking stuff
			sb.AppendFormat(DDL_CHECK_IF_EXISTS, tableIdAndNamePrintCheck);

			//Appends "Create Table Table_name
			sb.AppendFormat(DDL_CREATE_TABLE, tableName, table.Id);

			//appends columns
			bool isFirst = true;
			foreach (SelsaRen.Engine.IColumn column in table.Columns)
			{
                // Computed columns are left out of the table, matching OutputRow, which never
                // inserts them.
                if (column.IsComputed)
				{
					continue;
				}

				if (!isFirst)
				{
					sb.Append(",\r\n");
				}

				isFirst = false;

				//Column specific append
				SelsaRen.Log.Column innerColumn = column as SelsaRen.Log.Column;

				sb.AppendFormat("\t\t[{0}] {1}", EscapeIdentifier(column.Name), GetDeclaration(column));

                // A collation is added only for columns that have a collation id and a built-in
                // type.
                if (column.CollationId != 0 && column.UserTypeId < LOWEST_USER_DEFINED_TYPE_ID)
				{
					sb.AppendFormat(" COLLATE {0}", column.CollationName);
				}

				// Nullability and IDENTITY are known only for SelsaRen.Log.Column instances; other
				// columns get neither.
				if (innerColumn != null)
				{
					if (innerColumn.IsNullable)
					{
						sb.AppendFormat(" NULL");
					}
					else
					{
						sb.AppendFormat(" NOT NULL");
					}

					if (innerColumn.IsIdentity)
					{
						sb.AppendFormat(" IDENTITY");
					}
				}
			}//Inner foreach

			//Ends table creation
			sb.Append("\r\n\t)");

			return sb.ToString();
		}

		private void OutputError(IRow row, string errorTxt)
		{
			WriteLineRaw("--\t" + errorTxt + ": ON " + (row.Table == null ? "UNKNOWN" : row.Table.FullName));
		}

		private void OutputRow(IRow row)
		{
			ITable table = row.Table;
			// A row without table information gets an error comment instead of an insert and is
			// left out of the per-table row count.
			if (table == null)
			{
				OutputError(row, "COULD NOT RETRIEVE TABLE INFORMATION");

				return;
			}

			//Output comment lines
			UpdateRowScriptComments(row);

			//Only generate identity_insert if necessary
			WriteIdentityInsertOnIfNeeded(table);

			WriteRaw("INSERT INTO " + GetFullTableName(table) + " (");

			bool isFirst = true;
			// Both passes use the same filter, skipping unrecoverable and computed fields, so the
			// column names and the values line up position by position.
			foreach (Field field in row)
			{
				if ((field.Type != FieldType.Unrecoverable) //Checks for unrecoverables (Text/Image/varchar(max) or nvarchar(max))
					&& !field.Column.IsComputed) //Computed columns are not recovered
				{
					if (isFirst)
					{
						isFirst = false;
					}
					else
					{
						WriteRaw(COMMA_AND_SPACE);
					}

					WriteRaw("[" + EscapeIdentifier(field.Name) + "]");
				}
			}//Inner foreach

			WriteRaw(INSERT_INTO_MIDDLE);

			isFirst = true;
			foreach (Field field in row)
			{
				//Checks for unrecoverables (Text/Image/varchar(max) or nvarchar(max))
				if ((field.Type != FieldType.Unrecoverable) &&
					(field.Column.IsComputed == false))
				{
					if (isFirst)
					{
						isFirst = false;
					}
					else
					{
						WriteRaw(COMMA_AND_SPACE);
					}

					Write(field);
				}
			}//Inner foreach

			WriteLineRaw(")"); //Finishes up insert statement
			this.m_noOfLastTableRecoveredRows++;
		}

		private static string ReplaceInvalidFilenameChars(string inputFileName)
		{
			for (int i = 0; i < InvalidPathChars.Length; i++)
			{
				inputFileName = inputFileName.Replace(InvalidPathChars[i], '_');
			}

			return inputFileName;
		}

		/// <summary>
		/// Checks row is valid
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		private static bool RowIsValid(IRow row)
		{
			// Rejects rows flagged invalid, empty rows, and rows with more fields than their table
			// has columns.
			if (!row.IsValid || row.Count == 0 || (row.Table != null && row.Count > row.Table.Columns.Count))
			{
				return false;
			}

			return true;
		}

		private void SetupOutputStream()
		{
			m_formatter = new SqlScriptFormatter();
			// The script is written as UTF-16 through the base writer, using the script formatter.
			SetTextWriterAndFormatter(new StreamWriter(GetOutputStream(), Encoding.Unicode), m_formatter);
		}

		/// <summary>
		/// Outputs information in comments for the processed row
		/// </summary>
		/// <param name="row"></param>
		private void UpdateRowScriptComments(IRow row)
		{
			//No comments outputted yet
			if (m_lastTable == null)
			{
				AddCommentRecoveryStartForTable(row.Table);

				return;
			}

			// A change of table closes the previous table's comment block and resets its row count
			// before the new block opens.
			if (m_lastTable.Id != row.Table.Id)
			{
				//Raps up last comment
				AddCommentTableSummary();

				m_noOfLastTableRecoveredRows = 0;

				//Outputs comment about new table
				AddCommentRecoveryStartForTable(row.Table);
			}
		}

		private void WriteIdentityInsertOffIfNeeded()
		{
			if (m_identityInserted)
			{
				WriteLineRaw("SET IDENTITY_INSERT " + m_lastIdentityTableName + " OFF");
				m_identityInserted = false;
			}
		}

		private void WriteIdentityInsertOn()
		{
			WriteLineRaw("SET IDENTITY_INSERT " + m_lastIdentityTableName + " ON");
			m_identityInserted = true;
		}

		/// <summary>
		/// Keeps IDENTITY_INSERT on for one table at a time. A table with an identity column turns
		/// off whatever is on and turns its own on, unless it is already on under that name; a
		/// table without one just turns off whatever is on.
		/// </summary>
		private void WriteIdentityInsertOnIfNeeded(ITable table)
		{
			bool isTurningOn = false;
			if (table.HasIdentityColumn)
			{
				if ((table.FullName != m_lastIdentityTableName) || !m_identityInserted)
				{
					isTurningOn = true;

					//Turns off on other table
					WriteIdentityInsertOffIfNeeded();
				}
			}
			else
			{
				//Turns off on other table
				WriteIdentityInsertOffIfNeeded();
			}

			//Turns on on this table
			if (isTurningOn)
			{
				m_lastIdentityTableName = GetFullTableName(table);
				WriteIdentityInsertOn();
			}
		}
		#endregion
		#endregion
	}
}
