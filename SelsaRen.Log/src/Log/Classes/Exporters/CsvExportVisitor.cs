/*
 * Writes a log export as a CSV file. Open creates a CsvFormatter and a Unicode text writer for
 * FileName, and it precomputes the blank leading cells. OutputHeader writes a title line, an
 * optional evaluation warning and the column heading row. The OutputOperation overloads then write
 * each INSERT, DELETE, UPDATE or DDL operation, and OutputFooter closes the file with a finish
 * time. Each operation starts with a header row built by GetDmlHeaderAsRaw or GetDdlHeaderAsRaw,
 * whose cells follow the heading order, and optional cells are written only when ColumnIsIncluded
 * reports them. Open must run before any output method, because header cells are quoted through
 * m_formatter.
 */
using System;
using System.Text;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// Export visitor for constructing CSV export output
	/// </summary>
	public sealed class CsvExportVisitor : TextExportVisitor
    {
        /// <summary>
        /// Counts the cells that every row header always has before the Operation/Script heading:
        /// LSN, Row Reconstructed, Row Partially Reconstructed, ID Key, Server, Database and Row
        /// Ordinal; GetRowHeaderEmptyString starts from this.
        /// </summary>
        private const int FIXED_COLUMNS_COUNT = 7;
        /// <summary>
        /// Ordinals are one-based; OutputRows counts up from here, and single-row outputs such as
        /// updates and error lines always use it.
        /// </summary>
        private const int ROW_ORDINAL_START = 1;

        private const string COMMA = ",";
		private const string INSERTED = "INSERTED";
		private const string DELETED = "DELETED";
	    /// <summary>
	    /// One quoted empty cell with its separator; GetRowHeaderEmptyString repeats it and trims
	    /// the last comma.
	    /// </summary>
	    private const string EMPTY_COLUMN = "\"\",";
		private const string ROW_NOT_RECONSTRUCTED = "\"ROW NOT RECONSTRUCTED\"";
        private const string COLUMN_LSN = "LSN";
	    private const string COLUMN_PREVIOUS_LSN = "Previous LSN";
        private const string COLUMN_AFFECTED_OBJECT_SCHEMA = "Schema";
        private const string COLUMN_AFFECTED_OBJECT_NAME = "Object";
        private const string COLUMN_PARENT_OBJECT_SCHEMA = "Parent Schema";
        private const string COLUMN_PARENT_OBJECT_NAME = "Parent Object";
        private const string COLUMN_USER = "User";
        private const string COLUMN_TRANSACTION_ID = "Transaction ID";
        private const string COLUMN_STATE = "State";
        private const string COLUMN_BEGIN_TIME = "Begin Time";
        private const string COLUMN_END_TIME = "End Time";
        private const string COLUMN_DESCRIPTION = "Description";
        private const string COLUMN_ROW_RECONSTRUCTED = "Row Reconstructed";
        private const string COLUMN_ROW_PARTIALLY_RECONSTRUCTED = "Row Partially Reconstructed";
        private const string COLUMN_PAGE_ID = "Page ID";
        private const string COLUMN_SLOT_ID = "Slot ID";
        private const string COLUMN_ID_KEY = "ID Key";
        private const string COLUMN_SPID = "SPID";
        private const string COLUMN_SERVER = "Server";
        private const string COLUMN_DATABASE = "Database";
        private const string COLUMN_ROW_ORDINAL = "Row Ordinal";
        private const string COLUMN_USER_ID_OR_SID = "User ID or SID";
        private const string COLUMN_LOGIN_TIME = "Logon Time";
        private const string COLUMN_DURATION = "Duration";
        private const string COLUMN_OPERATION = "Operation/Script";
        private const string COLUMN_COLVALS = "Columns/Values/DDL";
		private const string COLUMN_DDL_STATE_SCRIPT = "DDL";
		private const string PREVIOUS_STATE_SCRIPT = "PRE-OPERATION";
		private const string SUBSEQUENT_STATE_SCRIPT = "POST-OPERATION";

		/// <summary>
		/// Created fresh in Open and shared with the base writer, so it is null until Open has been
		/// called.
		/// </summary>
		private CsvFormatter m_formatter;
		/// <summary>
		/// Blank cells written at the start of every value, update-history and DDL-script row, so
		/// that their content starts under the Operation/Script heading, or under
		/// Columns/Values/DDL when Operation is excluded.
		/// </summary>
		private string m_emptyRowHeader = string.Empty;

        #region interface

        /// <summary>
        /// Constructs CSV export visitor complete with it's own formatter, creating text writer for requested output file name.
        /// </summary>
        /// <param name="fileName">Output file name</param>
        /// <param name="isServerUnderEvaluation">Indication if server is under evaluation</param>
        /// <param name="includedColumns">The columns to include in exported document</param>
        public CsvExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns) : base(fileName, isServerUnderEvaluation, includedColumns)
        {
        }
        #endregion

        #region public properties
        /// <summary>
        /// Defines if CSV export visitor will export only DML operation state POST-ACTION.
        /// In this case false, both states
        /// </summary>
        public override bool ExportOnlyStateAfterOperation
        {
            // Returning false on both this and ExportOnlyStateBeforeOperation asks for both row
            // states, which the three-line update output (names, old values, new values) needs.
            get { return false; }
        }

        /// <summary>
        /// Defines if CSV export visitor will export only DML operation state PRE-ACTION.
        /// In this case false, both states
        /// </summary>
        public override bool ExportOnlyStateBeforeOperation
        {
            get { return false; }
        }

        /// <summary>
        /// Defines if CSV exporter needs visits to DML operations in forward order.
        /// In this case true, exporting will start from the begin state of opened document.
        /// </summary>
        public override bool ForwardVisiting
        {
            // Rows are written in log order, so row ordinals and update lines appear in the order
            // the operations happened.
            get { return true; }
        }
		#endregion
		
        /// <summary>
        /// Opens CSV export visitor
        /// </summary>
        /// <param name="append">Indication if data need to be appended</param>
        public override void Open(bool append)
        {
            // A new formatter per Open means a reopened visitor, for example with append set, does
            // not reuse an earlier writer's formatter.
            m_formatter = new CsvFormatter();
            // The file is written as UTF-16 (UnicodeEncoding.Unicode), and the append flag is
            // passed through to StreamWriterCreator.
            SetTextWriterAndFormatter(StreamWriterCreator.Create(FileName, append, UnicodeEncoding.Unicode), m_formatter);
			// Depends only on the included column set, so it is computed once here and reused for
			// every follow-on row instead of being rebuilt per operation.
			m_emptyRowHeader = GetRowHeaderEmptyString();
        }

        /// <summary>
        /// Outputs CSV footer.
        /// </summary>
        public override void OutputFooter()
        {
			// DateTime.Now gives local time; the whole text is one quoted cell so that spreadsheet
			// readers keep it in a single column.
			WriteLineRaw("\"FINISHED ON " + ExportVisitorHelpers.DateToString(DateTime.Now) + "\"");
			WriteLineRaw("\"END OF FILE\"");
        }

        /// <summary>
        /// Outputs CSV header.
        /// </summary>
        public override void OutputHeader()
        {
			// Taken once, so the time in the title line is fixed even if the header takes a moment
			// to write.
			DateTime dt = DateTime.Now;

			WriteLineRaw("\"CREATED WITH " + ApplicationFeatures.ProductNameAndVersion + " ON " +
				ExportVisitorHelpers.DateToString(dt) + "\"");

			// The warning is three extra single-cell lines placed before the heading row, so
			// readers that take the first multi-column line as headings still find it.
			if (IsServerUnderEvaluation)
			{
				WriteLineRaw("\"********************************************************************************************************\"");
				WriteLineRaw("\"WARNING: " + ApplicationFeatures.ProductNameAndVersion + " is under evaluation on this server and only every 10th operation has been exported.\"");
				WriteLineRaw("\"********************************************************************************************************\"");
			}

			// The order of headings built here must match the cell order in GetDmlHeaderAsRaw and
			// GetDdlHeaderAsRaw; adding, removing or moving one without the others shifts every
			// data cell under the wrong heading.
			StringBuilder sb = new StringBuilder();

	        // LSN is written unconditionally, even when OutputColumn.Lsn is not included, because
	        // both row-header builders always write operation.Lsn first.
	        AppendFirstColumn(sb, COLUMN_LSN);
	        AddFilteredColumnHeader(sb, OutputColumn.PreviousLsn, COLUMN_PREVIOUS_LSN);
	        AddFilteredColumnHeader(sb, OutputColumn.AffectedObjectSchema, COLUMN_AFFECTED_OBJECT_SCHEMA);
	        AddFilteredColumnHeader(sb, OutputColumn.AffectedObjectName, COLUMN_AFFECTED_OBJECT_NAME);
	        AddFilteredColumnHeader(sb, OutputColumn.ParentObjectSchema, COLUMN_PARENT_OBJECT_SCHEMA);
	        AddFilteredColumnHeader(sb, OutputColumn.ParentObjectName, COLUMN_PARENT_OBJECT_NAME);
	        AddFilteredColumnHeader(sb, OutputColumn.User, COLUMN_USER);
	        AddFilteredColumnHeader(sb, OutputColumn.TransactionId, COLUMN_TRANSACTION_ID);
	        AddFilteredColumnHeader(sb, OutputColumn.State, COLUMN_STATE);
	        AddFilteredColumnHeader(sb, OutputColumn.BeginTime, COLUMN_BEGIN_TIME);
	        AddFilteredColumnHeader(sb, OutputColumn.EndTime, COLUMN_END_TIME);
	        AddFilteredColumnHeader(sb, OutputColumn.TransactionDuration, COLUMN_DURATION);
	        AddFilteredColumnHeader(sb, OutputColumn.Description, COLUMN_DESCRIPTION);
	        // Unfiltered headings such as this one are always present; together with LSN they are
	        // the seven cells counted by FIXED_COLUMNS_COUNT, plus the final Columns/Values/DDL
	        // heading.
	        AppendFollowerColumn(sb, COLUMN_ROW_RECONSTRUCTED);
	        AppendFollowerColumn(sb, COLUMN_ROW_PARTIALLY_RECONSTRUCTED);
	        AddFilteredColumnHeader(sb, OutputColumn.PageId, COLUMN_PAGE_ID);
	        AddFilteredColumnHeader(sb, OutputColumn.SlotId, COLUMN_SLOT_ID);
	        AppendFollowerColumn(sb, COLUMN_ID_KEY);
	        AddFilteredColumnHeader(sb, OutputColumn.Spid, COLUMN_SPID);
	        AppendFollowerColumn(sb, COLUMN_SERVER);
	        AppendFollowerColumn(sb, COLUMN_DATABASE);
	        AppendFollowerColumn(sb, COLUMN_ROW_ORDINAL);
	        AddFilteredColumnHeader(sb, OutputColumn.UserIdOrSid, COLUMN_USER_ID_OR_SID);
	        AddFilteredColumnHeader(sb, OutputColumn.Operation, COLUMN_OPERATION);
	        // This last heading has no matching cell in GetDmlHeaderAsRaw; DML header lines put
	        // field names, and DDL headers put the DDL marker, in this column.
	        AppendFollowerColumn(sb, COLUMN_COLVALS);

			WriteLineRaw(sb.ToString());
        }

        #region protected methods
        /// <summary>
        /// Outputs operation: INSERT
        /// </summary>
        /// <param name="operation"></param>
        protected override void OutputOperation(InsertRowOperation operation)
        {
			// Each inserted row is written under the INSERTED label.
			OutputRows(INSERTED, operation);
        }

        /// <summary>
        /// Outputs operation: UPDATE
        /// </summary>
        /// <param name="operation"></param>
        protected override void OutputOperation(UpdateRowOperation operation)
        {
			// Both row images must exist and be valid to build the before/after history; otherwise
			// the operation gets a single line with the reconstructed flags at 0.
			if (operation.RowAfter == null || operation.RowBefore == null || 
				!operation.RowAfter.IsValid || !operation.RowBefore.IsValid)
			{
				// No row is passed, but the clustered key still goes to GetIdKey, so the ID Key
				// cell can still identify the record.
				WriteLineRaw(GetDmlHeaderAsRaw(operation, null, false, false, ROW_ORDINAL_START, operation.ClusteredKey) +
					", \"RECORD CHANGE HISTORY COULD NOT BE CONSTRUCTED\"");
				return;
			}

			// Produces three lines: a header line with the changed field names, an UPDATED FROM
			// line with old values and an UPDATED TO line with new values, each with one cell per
			// entry of updatedFields so the columns line up.
			var updatedFields = GetUpdatedFieldsToOutput(operation);
			OutputUpdateHeaderLine(operation, updatedFields);
			OutputUpdatedFromLine(updatedFields);
			OutputUpdatedToLine(updatedFields);
		}

        /// <summary>
        /// Outputs operation: DELETE
        /// </summary>
        /// <param name="operation"></param>
        protected override void OutputOperation(DeleteRowOperation operation)
        {
			// Each deleted row is written under the DELETED label.
			OutputRows(DELETED, operation);
        }

        /// <summary>
        /// Outputs operation: DDL
        /// </summary>
        /// <param name="operation"></param>
        protected override void OutputOperation(DdlLogOperation operation)
        {
			// The header line is followed by up to two script lines, PRE-OPERATION and then
			// POST-OPERATION; a script that is null is skipped.
			OutputDdlHeader(operation);
			OutputDdlStateScript(PREVIOUS_STATE_SCRIPT, operation.PreviousStateScript);
			OutputDdlStateScript(SUBSEQUENT_STATE_SCRIPT, operation.SubsequentStateScript);
		}
        #endregion

        #region private methods

        /// <summary>
        /// Keeps the heading row in step with the row builders, which test the same OutputColumn
        /// before writing each optional cell.
        /// </summary>
        private void AddFilteredColumnHeader(StringBuilder sb, OutputColumn column, string columnName)
        {
            if (ColumnIsIncluded(column))
            {
                AppendFollowerColumn(sb, columnName);
            }
        }

        /// <summary>
        /// Every value goes through the formatter, which wraps it in double quotes; null becomes
        /// the empty quoted cell, for example null gives "" and 42 gives "42".
        /// </summary>
        private void AppendFirstColumn(StringBuilder sb, object value)
		{
		    if (value == null)
		    {
				sb.Append(m_formatter.FormatToRaw(string.Empty));
				return;
			}

			sb.Append(m_formatter.FormatToRaw(value.ToString()));
		}

		/// <summary>
		/// Puts the separator before the cell, so a row is built as a first cell followed by
		/// follower cells and never ends with a trailing comma.
		/// </summary>
		private void AppendFollowerColumn(StringBuilder sb, object value)
		{
			sb.Append(COMMA);
			AppendFirstColumn(sb, value);
		}

		/// <summary>
		/// For values that the formatter has already turned into raw text, such as transaction
		/// times, where passing them through AppendFollowerColumn would quote them a second time.
		/// </summary>
		private static void AppendRawFollowerColumn(StringBuilder sb, string rawValue)
		{
			sb.Append(COMMA);
			sb.Append(rawValue);
		}

		/// <summary>
		/// Builds a DDL operation's first line in heading order. Object and parent names come from
		/// the operation, the row-specific cells are written empty, and the Columns/Values/DDL cell
		/// holds the DDL marker.
		/// </summary>
		private string GetDdlHeaderAsRaw(DdlLogOperation operation)
		{
			StringBuilder sb = new StringBuilder();

            AppendFirstColumn(sb, operation.Lsn);

            if (ColumnIsIncluded(OutputColumn.PreviousLsn))
            {
                AppendFollowerColumn(sb, operation.PreviousOperationLsn);
            }

            if (ColumnIsIncluded(OutputColumn.AffectedObjectSchema))
            {
                AppendFollowerColumn(sb, operation.AffectedObjectSchema);
            }

            if (ColumnIsIncluded(OutputColumn.AffectedObjectName))
            {
                AppendFollowerColumn(sb, operation.AffectedObjectName);
            }

            if (ColumnIsIncluded(OutputColumn.ParentObjectSchema))
            {
                AppendFollowerColumn(sb, operation.ParentObjectSchema);
            }

            if (ColumnIsIncluded(OutputColumn.ParentObjectName))
            {
                AppendFollowerColumn(sb, operation.ParentObjectName);
            }

            if (ColumnIsIncluded(OutputColumn.User))
            {
                // Transaction details are read from operation.Transaction, so a DDL operation must
                // carry its transaction here, as in the DML builder.
                AppendFollowerColumn(sb, operation.Transaction.UserName);
            }

            if (ColumnIsIncluded(OutputColumn.TransactionId))
            {
                AppendFollowerColumn(sb, operation.TransId);
            }

            if (ColumnIsIncluded(OutputColumn.State))
            {
                AppendFollowerColumn(sb, ExportVisitorHelpers.GetTransactionStateName(operation.Transaction.State));
            }

            if (ColumnIsIncluded(OutputColumn.BeginTime))
            {
                AppendRawFollowerColumn(sb, m_formatter.FormatToRaw(operation.Transaction.BeginTime));
            }

            if (ColumnIsIncluded(OutputColumn.EndTime))
            {
                AppendRawFollowerColumn(sb, m_formatter.FormatToRaw(operation.Transaction.EndTime));
            }

            if (ColumnIsIncluded(OutputColumn.TransactionDuration))
            {
                AppendFollowerColumn(sb, operation.Transaction.Duration);
            }

            if (ColumnIsIncluded(OutputColumn.Description))
            {
                AppendFollowerColumn(sb, operation.Transaction.Description);
            }

            // These two empties fill Row Reconstructed and Row Partially Reconstructed, which have
            // no meaning for DDL but must be present to keep the columns aligned.
            AppendFollowerColumn(sb, string.Empty);
            AppendFollowerColumn(sb, string.Empty);

			if (ColumnIsIncluded(OutputColumn.PageId))
            {
                AppendFollowerColumn(sb, string.Empty);
            }

            if (ColumnIsIncluded(OutputColumn.SlotId))
            {
                AppendFollowerColumn(sb, string.Empty);
            }

            // The empty ID Key cell.
            AppendFollowerColumn(sb, string.Empty);

            if (ColumnIsIncluded(OutputColumn.Spid))
            {
                AppendFollowerColumn(sb, operation.Transaction.Spid);
            }

            AppendFollowerColumn(sb, ServerName);
            AppendFollowerColumn(sb, DatabaseName);
			// The empty Row Ordinal cell, which is written unconditionally like its heading.
			AppendFollowerColumn(sb, string.Empty);

            if (ColumnIsIncluded(OutputColumn.UserIdOrSid))
            {
                AppendFollowerColumn(sb, operation.Transaction.UserIdSid);
            }

            if (ColumnIsIncluded(OutputColumn.Operation))
            {
                AppendFollowerColumn(sb, operation.Name);
            }

            // Fills the Columns/Values/DDL cell; the script lines written after this header carry
            // the actual DDL text in the same column.
            AppendFollowerColumn(sb, COLUMN_DDL_STATE_SCRIPT);

			return sb.ToString();
		}

		/// <summary>
		/// Builds a DML operation's first line in heading order but stops before
		/// Columns/Values/DDL, so that callers can append field names, a message, or nothing. The
		/// row, the two flags, the ordinal and the clustered key vary per call; everything else
		/// comes from the operation and its transaction.
		/// </summary>
		private string GetDmlHeaderAsRaw(DmlLogOperation operation, Row row, bool rowReconstructed, bool rowPartiallyReconstructed, uint rowOrdinal, Row clusteredIndexRow)
		{
			StringBuilder sb = new StringBuilder();

            AppendFirstColumn(sb, operation.Lsn);

            if (ColumnIsIncluded(OutputColumn.PreviousLsn))
            {
                AppendFollowerColumn(sb, operation.PreviousOperationLsn);
            }

            if (ColumnIsIncluded(OutputColumn.AffectedObjectSchema))
            {
                AppendFollowerColumn(sb, operation.Table.SchemaName);
            }

            if (ColumnIsIncluded(OutputColumn.AffectedObjectName))
            {
                AppendFollowerColumn(sb, operation.Table.Name);
            }

            // DML rows have no parent object, so both parent cells are written empty when included
            // to keep alignment.
            if (ColumnIsIncluded(OutputColumn.ParentObjectSchema))
            {
                AppendFollowerColumn(sb, string.Empty);
            }

            if (ColumnIsIncluded(OutputColumn.ParentObjectName))
            {
                AppendFollowerColumn(sb, string.Empty);
            }

            if (ColumnIsIncluded(OutputColumn.User))
            {
                AppendFollowerColumn(sb, operation.Transaction.UserName);
            }

            if (ColumnIsIncluded(OutputColumn.TransactionId))
            {
                AppendFollowerColumn(sb, operation.TransId);
            }

            if (ColumnIsIncluded(OutputColumn.State))
            {
                AppendFollowerColumn(sb, ExportVisitorHelpers.GetTransactionStateName(operation.Transaction.State));
            }

            if (ColumnIsIncluded(OutputColumn.BeginTime))
            {
                AppendRawFollowerColumn(sb, m_formatter.FormatToRaw(operation.Transaction.BeginTime));
            }

            if (ColumnIsIncluded(OutputColumn.EndTime))
            {
                AppendRawFollowerColumn(sb, m_formatter.FormatToRaw(operation.Transaction.EndTime));
            }

            if (ColumnIsIncluded(OutputColumn.TransactionDuration))
            {
                AppendFollowerColumn(sb, operation.Transaction.Duration);
            }

            if (ColumnIsIncluded(OutputColumn.Description))
            {
                AppendFollowerColumn(sb, operation.Transaction.Description);
            }

            // BoolToBit turns the flags into bit-style values; for example, OutputRows passes
            // row.IsValid here, so an invalid row shows as not reconstructed.
            AppendFollowerColumn(sb, ExportVisitorHelpers.BoolToBit(rowReconstructed));
            AppendFollowerColumn(sb, ExportVisitorHelpers.BoolToBit(rowPartiallyReconstructed));

            if (ColumnIsIncluded(OutputColumn.PageId))
            {
                AppendFollowerColumn(sb, operation.PageId);
            }

            if (ColumnIsIncluded(OutputColumn.SlotId))
            {
                AppendFollowerColumn(sb, operation.SlotId);
            }

            // Built from the table, the given row and the clustered key row; update and error
            // paths pass null for one of the two.
            AppendFollowerColumn(sb, ExportVisitorHelpers.GetIdKey(operation.Table, row, clusteredIndexRow));

            if (ColumnIsIncluded(OutputColumn.Spid))
            {
                AppendFollowerColumn(sb, operation.Transaction.Spid);
            }

            AppendFollowerColumn(sb, ServerName);
            AppendFollowerColumn(sb, DatabaseName);
            // Written as a number and then quoted like every other cell, for example 2 becomes
            // "2".
            AppendFollowerColumn(sb, rowOrdinal);

            if (ColumnIsIncluded(OutputColumn.UserIdOrSid))
            {
                AppendFollowerColumn(sb, operation.Transaction.UserIdSid);
            }

            if (ColumnIsIncluded(OutputColumn.Operation))
            {
                AppendFollowerColumn(sb, ExportVisitorHelpers.GetOperationTypeName(operation.OperationType));
            }

			return sb.ToString();
		}

		/// <summary>
		/// Returns the field names of a row as comma-separated quoted cells. A null or invalid row
		/// gives the ROW NOT RECONSTRUCTED cell, and a row without a table gives TABLE NOT
		/// AVAILABLE.
		/// </summary>
		private string GetRowColumnNamesAsRaw(Row row)
		{
			var sb = new StringBuilder();
			if (row != null && row.IsValid)
			{
				if (row.Table == null)
				{
					sb.Append("\"TABLE NOT AVAILABLE\"");
				}
				else
				{
					bool first = true;
					foreach (Field field in row)
					{
						if (first)
						{
							first = false;
						}
						else
						{
							sb.Append(COMMA);
						}

						// A null field still got its separator above, so it leaves an empty cell
						// and the following names stay aligned with their values.
						if (field != null)
						{
							sb.Append(m_formatter.FormatToRaw(field.Name));
						}
					}
				}
			}
			else
			{
				sb.Append(ROW_NOT_RECONSTRUCTED);
			}

			return sb.ToString();
		}

		/// <summary>
		/// The count is every included column plus the seven fixed cells, minus one if Lsn is
		/// counted among the included columns (LSN is already in the seven) and minus one if
		/// Operation is included (that cell is written separately by the callers).
		/// </summary>
		private string GetRowHeaderEmptyString()
		{
			var fixedEmptiesCount = IncludedColumnsCount + FIXED_COLUMNS_COUNT;

			if (ColumnIsIncluded(OutputColumn.Lsn))
			{
				fixedEmptiesCount--;
			}

			if (ColumnIsIncluded(OutputColumn.Operation))
			{
				fixedEmptiesCount--;
			}

			// For example, with IncludedColumnsCount 3 and both Lsn and Operation included, 3 + 7
			// - 2 = 8, giving eight "" cells joined by commas. Insert repeats EMPTY_COLUMN that
			// many times, and TrimEnd drops only the final comma because each cell ends with a
			// quote.
			return new StringBuilder().Insert(0, EMPTY_COLUMN, fixedEmptiesCount).ToString().TrimEnd(COMMA[0]);
		}

		private void OutputDdlHeader(DdlLogOperation operation)
		{
			WriteLineRaw(GetDdlHeaderAsRaw(operation));
		}

		/// <summary>
		/// Writes one script row: the blank leading cells, then the PRE-OPERATION or POST-OPERATION
		/// label when Operation is included, then the script text in the Columns/Values/DDL column.
		/// </summary>
		private void OutputDdlStateScript(string operationName, string ddlState)
		{
			if (ddlState == null)
			{
				return;
			}

            if (ColumnIsIncluded(OutputColumn.Operation))
            {
                WriteRaw(m_emptyRowHeader + COMMA + "\"" + operationName + "\"");
            }
            else
            {
                WriteRaw(m_emptyRowHeader);
            }

			WriteRaw(COMMA);
			// The script goes through Write rather than WriteRaw, so the base writer formats it
			// instead of it being emitted as raw CSV.
			Write(ddlState);

			WriteEmptyLineRaw();
		}

		/// <summary>
		/// Used when an insert or delete carries no rows; the line still has a full header so it
		/// can be matched to its LSN and object.
		/// </summary>
		private void OutputNoRowsAvailableError(DmlLogOperation operation)
		{
			WriteLineRaw(
				GetDmlHeaderAsRaw(operation, null, false, false, ROW_ORDINAL_START, null) + ", \"ROW DATA NOT AVAILABLE\"");
		}

		/// <summary>
		/// Writes the value line for one row, with each field in the column under its name from the
		/// previous line. The field order is the same enumeration GetRowColumnNamesAsRaw uses.
		/// </summary>
		private void OutputRow(string operationName, Row row)
		{
			OutputValuesHeader(operationName);

			foreach (Field field in row)
			{
				WriteRaw(COMMA);
				Write(field);
			}

			WriteEmptyLineRaw();
		}

		/// <summary>
		/// Each row gets up to two lines: a header line with its field names, then a values line
		/// labelled with operationName.
		/// </summary>
		private void OutputRows(string operationName, InsertDeleteRowOperation operation)
		{
			if (operation.RowCount == 0)
			{
				OutputNoRowsAvailableError(operation);
				return;
			}

			// Ordinals count every row, including invalid ones; for example, with three rows where
			// the second is invalid, the ordinals are 1, 2 and 3, and row 2 gets only its header
			// line.
			uint rowOrdinal = ROW_ORDINAL_START;

			foreach (Row row in operation)
			{
				var outputDmlString = GetDmlHeaderAsRaw(operation, row, row.IsValid, false, rowOrdinal, null);
				// An invalid row gets only its header, whose Row Reconstructed cell is 0, and has
				// no names or values.
				if (!row.IsValid)
				{
					WriteLineRaw(outputDmlString);
				}
				else
				{
					WriteLineRaw(outputDmlString + COMMA + GetRowColumnNamesAsRaw(row));
					OutputRow(operationName, row);
				}

				rowOrdinal++;
			}
		}

		/// <summary>
		/// Starts the old-values line of an update; the label sits in the Operation/Script column
		/// when that column is included.
		/// </summary>
		private void OutputUpdatedFromHeader()
        {
            if (ColumnIsIncluded(OutputColumn.Operation))
            {
                WriteRaw(m_emptyRowHeader + ",\"UPDATED FROM\"");
            }
            else
            {
                WriteRaw(m_emptyRowHeader ?? "");
            }
        }

        private void OutputUpdatedFromLine(System.Collections.Generic.List<LogExportVisitor.UpdatedField> updatedFields)
		{
			OutputUpdatedFromHeader();

			// Iterates the same list as the header line, so the n-th old value sits under the n-th
			// field name.
			foreach (var updatedField in updatedFields)
			{
				WriteRaw(COMMA);
				Write(updatedField.m_oldValue);
			}

			WriteEmptyLineRaw();
		}

		/// <summary>
		/// Starts the new-values line of an update, laid out the same way as
		/// OutputUpdatedFromHeader.
		/// </summary>
		private void OutputUpdatedToHeader()
        {
            if (ColumnIsIncluded(OutputColumn.Operation))
            {
                WriteRaw(m_emptyRowHeader + ",\"UPDATED TO\"");
            }
            else
            {
                WriteRaw(m_emptyRowHeader ?? "");
            }
        }

        private void OutputUpdatedToLine(System.Collections.Generic.List<LogExportVisitor.UpdatedField> updatedFields)
		{
			OutputUpdatedToHeader();

			foreach (var updatedField in updatedFields)
			{
				WriteRaw(COMMA);
				Write(updatedField.m_newValue);
			}

			WriteEmptyLineRaw();
		}

		/// <summary>
		/// Writes the update's header line. The reconstructed flag is always 1 here because
		/// OutputOperation only reaches this method with both row images valid; the partial flag
		/// comes from the operation.
		/// </summary>
		private void OutputUpdateHeaderLine(UpdateRowOperation operation, System.Collections.Generic.List<LogExportVisitor.UpdatedField> updatedFields)
		{
			WriteRaw(GetDmlHeaderAsRaw(operation, operation.RowAfter, true, operation.PartiallyReconstructed, ROW_ORDINAL_START, operation.ClusteredKey));

			foreach (var updatedField in updatedFields)
			{
				// The name is taken from the new field when present and from the old field
				// otherwise, so a field that has only an old value still gets its heading.
				Field field = updatedField.m_newValue != null ? updatedField.m_newValue : updatedField.m_oldValue;
				WriteRaw(COMMA);
				Write(field.Name);
			}

			WriteEmptyLineRaw();
		}

		/// <summary>
		/// Starts a row's value line with the blank leading cells and, when Operation is included,
		/// the INSERTED or DELETED label in that column.
		/// </summary>
		private void OutputValuesHeader(string operationName)
		{
            if (ColumnIsIncluded(OutputColumn.Operation))
            {
                WriteRaw(m_emptyRowHeader + COMMA + "\"" + operationName + "\"");
            }
            else
            {
                WriteRaw(m_emptyRowHeader);
            }
		}
		#endregion
	}
}
