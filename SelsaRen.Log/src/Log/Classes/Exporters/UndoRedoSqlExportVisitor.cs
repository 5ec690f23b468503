/*
 * Turns log operations into a T-SQL script that either reverses them (UNDO) or replays them
 * (REDO), depending on a flag fixed at construction. Open must run first, because it creates the
 * formatter and writer; then OutputHeader, one OutputOperation overload per operation, and
 * OutputFooter or OutputFooterForSingleOperation. Row inserts and deletes become the opposite
 * statement for UNDO and the same statement for REDO, updates assign old or new values, and DDL
 * operations emit their stored scripts. Each DML statement runs in its own transaction that
 * commits only if at most one row was hit. Shared fields carry IDENTITY_INSERT state and GO
 * batching from one operation to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelsaRen.Engine;
using SelsaRenType = SelsaRen.Engine.DatabaseFieldType;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using System.Linq;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Generates UNDO and REDO scripts. In lack of a more appropriate place, also contains some methods used in other scripting code (used in the base class).
    /// </summary>
    public class UndoRedoSqlExportVisitor : SqlTextExportVisitor
    {
        /// <summary>
        /// In case we're writing this script to memory, we can limit the output.
        /// This way we can avoid OutOfMemory exception.
        /// </summary>
        private const int IN_MEMORY_BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS = 10 * 1000 * 1000;

        private const int OPERATION_HEADER_BUILDER_INITIAL_CAPACITY = 100;

        /// <summary>
        /// These pieces build one header line per operation: "--\t&lt;type&gt; (&lt;lsn&gt;) done
        /// at &lt;end time&gt; by &lt;user&gt; in transaction &lt;id&gt; (&lt;state&gt;)".
        /// </summary>
        private const string OPERATION_HEADER_TEXT_1 = "--\t";

        private const string OPERATION_HEADER_TEXT_2 = " done at ";

        private const string OPERATION_HEADER_TEXT_3 = " by ";

        private const string OPERATION_HEADER_TEXT_4 = " in transaction ";

        private const string OPERATION_HEADER_LEFT_PARENTHESIS = " (";

        private const string OPERATION_HEADER_RIGHT_PARENTHESIS = ")";

        /// <summary>
        /// SQL script to check whether a statement affected single row only
        /// </summary>
        private const string CHECK_ROWCOUNT_END_TRANSACTION_SQL = "IF @@ROWCOUNT <= 1 COMMIT TRANSACTION ELSE BEGIN ROLLBACK TRANSACTION; PRINT 'ERROR: STATEMENT AFFECTED MORE THAN ONE ROW. ALL THE CHANGES WERE ROLLED BACK.' END";

        /// <summary>
        /// Same as <see cref="CHECK_ROWCOUNT_END_TRANSACTION_SQL" />
        /// </summary>
        private const string DELETE_STATEMENT_END = CHECK_ROWCOUNT_END_TRANSACTION_SQL;

        /// <summary>
        /// WHERE conditions are joined with " AND "; column names go inside brackets after
        /// EscapeName has doubled any "]".
        /// </summary>
        private const string WHERE_AND = " AND ";

        private const string WHERE_FIELD_IS_NULL_FORMAT = "[{0}] IS NULL";

        private const string WHERE_FIELD_EQUALS_VALUE_FORMAT = "[{0}] = {1}";

        /// <summary>
        /// This and the next warning are block comments put at the start of the WHERE text itself,
        /// so they sit between WHERE and the first condition and the statement still runs.
        /// </summary>
        private const string NO_PRIMARY_KEY_OR_CLUSTERED_INDEX_WARNING = "/*** WARNING: WHERE CLAUSE FOR THIS STATEMENT WAS GENERATED FOR A TABLE WITH NO PRIMARY KEY AND NO CLUSTERED INDEX ***/";

        private const string PK_OR_CI_WITH_BLOB_WARNING = "/*** WARNING: WHERE CLAUSE FOR THIS STATEMENT WAS GENERATED FOR A TABLE WITH A PRIMARY KEY CONTAINING TIMESTAMP COLUMN WHICH MAKES IT INHERENTLY UNRELIABLE ***/";

        /// <summary>
        /// Written as a line comment through OutputError when no usable WHERE can be built, and no
        /// statement is emitted for that operation.
        /// </summary>
        private const string PK_OR_CI_WITH_ONLY_BLOB_EXISTS_WARNING = "/*** UNDO OR REDO STATEMENT CANNOT BE CREATED FOR TABLES WITH NO FIELDS BUT BLOB AND TIMESTAMP ***/";

        private const string RECORD_CHANGE_HISTORY_NOT_CONSTRUCTED_WARNING = "RECORD CHANGE HISTORY COULD NOT BE RECONSTRUCTED";

        /// <summary>
        /// An INSERT reads "INSERT INTO &lt;table&gt; (&lt;columns&gt;) VALUES (&lt;values&gt;)";
        /// the opening parenthesis comes from OPERATION_HEADER_LEFT_PARENTHESIS.
        /// </summary>
        private const string INSERT_INTO_MIDDLE = ") VALUES (";

        private const string INSERT_INTO_END = ")";

        private const string UPDATE_TABLE_MIDDLE = " WHERE ";

        private const string UPDATE_TABLE_END = CHECK_ROWCOUNT_END_TRANSACTION_SQL;

        private const string COMMA_AND_SPACE = ", ";

        private const string NON_EXISTING_TABLE_USE_WARNING = "UNDO/REDO CANNOT BE GENERATED FOR OPERATIONS ON NONEXISTENT TABLES";

        private const string ROW_COULD_NOT_BE_CONSTRUCTED_WARNING = "ROW COULD NOT BE RECONSTRUCTED";

        private const string ROW_NOT_AVAILABLE_FORMAT = "ROW DATA NOT AVAILABLE";

        private const string UPDATED_FIELDS_NOT_AVAILABLE_FORMAT = "FIELD DATA NOT AVAILABLE";

        /// <summary>
        /// Within one transaction WriteGoIfNeeded counts operations and starts a new batch once the
        /// counter has reached this value.
        /// </summary>
        private const uint MAX_OPERATIONS_BETWEEN_GO_STATEMENTS = 10000;

        /// <summary>
        /// Selects REDO (true) or UNDO (false) for every choice below: visiting order, which row
        /// image is used and which statement is written.
        /// </summary>
        private readonly bool m_generateRedo;
        /// <summary>
        /// True only for the stream constructor; Open then writes to that stream and limits value
        /// size, and every operation is flushed.
        /// </summary>
        private readonly bool m_writeToMemory;
        /// <summary>
        /// Created in Open; GetWhereClause formats key values with it, so no operation may be
        /// output before Open.
        /// </summary>
        private SqlScriptFormatter m_formatter;
        /// <summary>
        /// True while a SET IDENTITY_INSERT ... ON for m_lastIdentityTableName is in effect and has
        /// not yet been turned off.
        /// </summary>
        private bool m_identityInserted;
        /// <summary>
        /// Set by CleanupAfterOutput; WriteGoIfNeeded writes GO only when the previously output
        /// operation was DML.
        /// </summary>
        private bool m_lastOutputOperationIsDml;
        /// <summary>
        /// Set by PrepareForOutput to whether the most recent prepared operation was DML;
        /// OutputFooter writes a closing GO only then.
        /// </summary>
        private bool m_operationSelected;
        /// <summary>
        /// Operations seen in the current transaction since the last counter reset; compared
        /// against MAX_OPERATIONS_BETWEEN_GO_STATEMENTS.
        /// </summary>
        private uint m_operationsSinceLastGo;
        private Stream m_scriptStream;
        private string m_lastIdentityTableName = string.Empty;
        /// <summary>
        /// Zero means no operation has been prepared yet, so the first call of WriteGoIfNeeded only
        /// records its transaction.
        /// </summary>
        private TransactionId m_transactionIdOnLastGo = TransactionId.Zero;
        /// <summary>
        /// Transaction in which IDENTITY_INSERT was last turned on; reset to Zero when it is turned
        /// off.
        /// </summary>
        private TransactionId m_transactionIdOnLastIdentity = TransactionId.Zero;

        /// <summary>
        /// SomeOperationsNotProcessed
        /// </summary>
        /// <value>
        ///   <c>true</c> if [some operations not processed]; otherwise, <c>false</c>.
        /// </value>
        public bool SomeOperationsNotProcessed { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoRedoSqlExportVisitor" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="generateRedo">if set to <c>true</c> [generate redo].</param>
        /// <param name="isServerUnderEvaluation">if set to <c>true</c> [is server under evaluation].</param>
        public UndoRedoSqlExportVisitor(string fileName, bool generateRedo, bool isServerUnderEvaluation)
            : base(fileName, isServerUnderEvaluation, null)
        {
            // m_writeToMemory stays false, so Open creates a file writer from the FileName passed
            // to the base class.
            m_generateRedo = generateRedo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoRedoSqlExportVisitor" /> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="generateRedo">if set to <c>true</c> [generate redo].</param>
        /// <param name="isServerUnderEvaluation">if set to <c>true</c> [is server under evaluation].</param>
        public UndoRedoSqlExportVisitor(Stream stream, bool generateRedo, bool isServerUnderEvaluation)
            : base(null, isServerUnderEvaluation, null)
        {
            // No file name goes to the base; Open wraps this caller-owned stream instead.
            m_scriptStream = stream;
            m_writeToMemory = true;
            m_generateRedo = generateRedo;
        }

        /// <summary>
        /// Gets a value indicating whether [export only state after operation].
        /// </summary>
        public override bool ExportOnlyStateAfterOperation => m_generateRedo;

        /// <summary>
        /// Gets a value indicating whether [export only state before operation].
        /// </summary>
        public override bool ExportOnlyStateBeforeOperation => !m_generateRedo;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UndoRedoSqlExportVisitor" /> should be used to visit
        /// operations sorted by time ascending.
        /// </summary>
        public override bool ForwardVisiting => m_generateRedo;

        /// <summary>
        /// Performs initialization activities that must be performed before any operations are output or export is finalized.
        /// </summary>
        /// <param name="append">If true, existing contents are not replaced but new contents are appended to them.</param>
        public override void Open(bool append)
        {
            // The same formatter is handed to the base writer and kept for WHERE values, so both
            // format field values alike.
            m_formatter = new SqlScriptFormatter(this);
            if (m_writeToMemory)
            {
                // UTF-16 writer over the caller's stream; values are capped at 10,000,000
                // characters so large BLOBs held in memory stay bounded, and the return skips the
                // file branch.
                SetTextWriterAndFormatter(new StreamWriter(m_scriptStream, Encoding.Unicode), m_formatter);
                ValueSizeOutputLimit = IN_MEMORY_BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS;
                return;
            }

            // File output also uses UTF-16; append decides whether existing file text is kept.
            SetTextWriterAndFormatter(StreamWriterCreator.Create(FileName, append, Encoding.Unicode), m_formatter);
        }

        /// <summary>
        /// Outputs the footer text.
        /// </summary>
        public override void OutputFooter()
        {
            DateTime endTime = DateTime.Now;
            // Passing Zero makes the comparison with the last identity transaction fail, so an
            // IDENTITY_INSERT left ON by the last INSERT is turned off before the footer.
            WriteIdentityInsertOffIfNeeded(TransactionId.Zero);
            if (m_operationSelected)
            {
                WriteGo();
            }

            WriteEmptyLineRaw();
            // The footer is made only of comment lines, so the script remains runnable after the
            // final GO.
            WriteLineRaw("--\tFINISHED ON " + ExportVisitorHelpers.DateToString(endTime));
            WriteLineRaw(string.Format("--\tTOTAL OPERATIONS PROCESSED {0}", VisitedOperationsCount));
            WriteLineRaw("--\tEND OF FILE");
        }

        /// <summary>
        /// Outputs the footer for single operation.
        /// </summary>
        public void OutputFooterForSingleOperation()
        {
            // Ends a one-operation script without GO or footer text: only the IDENTITY_INSERT
            // cleanup and a flush.
            WriteIdentityInsertOffIfNeeded(TransactionId.Zero);
            FlushStreamWriter();
        }

        /// <summary>
        /// Outputs the header text.
        /// </summary>
        public override void OutputHeader()
        {
            DateTime outputTime = DateTime.Now;

            // The first header line names the mode, so a reader can tell an UNDO script from a
            // REDO one.
            WriteLineRaw("--\tThis " + (m_generateRedo ? "REDO" : "UNDO") +
                         " script was generated with " +
                         ApplicationFeatures.ProductNameAndVersion + " on " +
                         ExportVisitorHelpers.DateToString(outputTime));

            if (m_generateRedo)
            {
                WriteLineRaw("--\tNOTE: Operations in REDO scripts are always output in ascending order.");
            }
            else
            {
                WriteLineRaw("--\tNOTE: Operations in UNDO scripts are always output in descending order.");
            }

            WriteLineRaw("--\tSERVER " + ServerName);
            WriteLineRaw("--\tDATABASE " + DatabaseName);
            WriteEmptyLineRaw();

            // The evaluation notice is written as PRINT statements in their own GO batch, so it
            // appears when the script runs, not only when it is read.
            if (IsServerUnderEvaluation)
            {
                WriteLineRaw("PRINT '********************************************************************************************************'");

                WriteLineRaw("PRINT 'WARNING: " + ApplicationFeatures.ProductNameAndVersion + " is under evaluation on this server and only every 10th operation has been exported.'");

                WriteLineRaw("PRINT '********************************************************************************************************'");

                WriteGo();
                WriteEmptyLineRaw();
            }
        }

        /// <summary>
        /// Flushes the output after an operation when the script is written to memory.
        /// </summary>
        protected override void EndOperationOutput()
        {
            // In memory mode each operation is flushed right away, so the caller's stream holds
            // its text as soon as it is written.
            if (m_writeToMemory)
            {
                FlushStreamWriter();
            }
        }

        protected override void OutputOperation(InsertRowOperation operation)
        {
            // OperationValidForOutput has already written an error comment and set
            // SomeOperationsNotProcessed when it returns false.
            if (!OperationValidForOutput(operation))
            {
                return;
            }

            PrepareForOutput(operation);
            foreach (Row row in operation)
            {
                if (row.IsValid)
                {
                    // A true third argument makes OutputRow write a DELETE, false an INSERT; so
                    // UNDO removes the inserted row and REDO inserts it again.
                    OutputRow(operation, row, !m_generateRedo);
                }
                else
                {
                    // An unreadable row yields only a comment line; the other rows of the same
                    // operation are still output.
                    OutputError(operation, ROW_COULD_NOT_BE_CONSTRUCTED_WARNING);
                }
            }

            CleanupAfterOutput(operation);
        }

        protected override void OutputOperation(UpdateRowOperation operation)
        {
            try
            {
                if (operation == null)
                {
                    Logger.Error("Exporter error - operation is null.");
                    OutputError(operation, RECORD_CHANGE_HISTORY_NOT_CONSTRUCTED_WARNING);
                    return;
                }

                // OperationHasValidTable writes its own error comment, so nothing more is needed
                // here.
                if (!OperationHasValidTable(operation))
                {
                    return;
                }

                Row rowBefore = operation.RowBefore;
                Row rowAfter = operation.RowAfter;

                // At least one row image must exist, and any image that does exist must be valid;
                // otherwise the change cannot be expressed.
                if (((rowBefore == null) && (rowAfter == null)) || ((rowBefore != null) && !rowBefore.IsValid) || ((rowAfter != null) && !rowAfter.IsValid))
                {
                    SomeOperationsNotProcessed = true;
                    OutputError(operation, RECORD_CHANGE_HISTORY_NOT_CONSTRUCTED_WARNING);
                    return;
                }

                List<LogExportVisitor.UpdatedField> updatedFields = GetUpdatedFieldsToOutput(operation);
                if (updatedFields.Count == 0)
                {
                    SomeOperationsNotProcessed = true;
                    OutputError(operation, UPDATED_FIELDS_NOT_AVAILABLE_FORMAT);
                    return;
                }

                string where;
                // The WHERE must match the row as it stands when the script runs: REDO runs before
                // the update so it uses rowBefore, UNDO runs after it so it uses rowAfter.
                if (GetWhereClause(m_generateRedo ? rowBefore : rowAfter, operation, out where) == GetWhereFieldsResult.AllFieldsAreBlob)
                {
                    SomeOperationsNotProcessed = true;
                    OutputError(operation, PK_OR_CI_WITH_ONLY_BLOB_EXISTS_WARNING);
                    return;
                }

                // The header, GO and IDENTITY_INSERT handling happen only after all checks pass,
                // so a skipped update leaves just its error comment.
                PrepareForOutput(operation);
                if (operation.PartiallyReconstructed)
                {
                    // Emitted as PRINT so the warning shows at run time, with the LSN of the
                    // operation.
                    WriteLineRaw($"PRINT 'WARNING: THIS STATEMENT HAS BEEN GENERATED FROM A PARTIALLY RECONSTRUCTED ROW AT OPERATION {operation.Lsn}'");
                }

                // Assignments follow on the same line; firstUpdateField is passed by ref so
                // OutputColumnChange puts a comma only between assignments.
                WriteRaw("BEGIN TRANSACTION \r\n" + "UPDATE " + operation.Table.FullName + " SET ");
                bool firstUpdateField = true;
                foreach (LogExportVisitor.UpdatedField field in updatedFields)
                {
                    //ignore computed columns
                    if ((field.m_oldValue != null &&
                        field.m_oldValue.Column.IsComputed) ||
                        (field.m_newValue != null &&
                        field.m_newValue.Column.IsComputed))
                    {
                        continue;
                    }

                    // The column name is taken from the new value when present, else from the old
                    // one.
                    Field namingField = field.m_newValue ?? field.m_oldValue;
                    if (namingField == null)
                    {
                        Logger.Error("Naming field is null.");
                    }

                    OutputColumnChange(namingField, field.m_oldValue, field.m_newValue, ref firstUpdateField);
                }

                // The WHERE text may begin with a warning block comment; the next line commits
                // only if @@ROWCOUNT is 0 or 1 and otherwise rolls back and prints an error.
                WriteRaw(UPDATE_TABLE_MIDDLE);
                WriteLineRaw(where);
                WriteLineRaw(UPDATE_TABLE_END);
                CleanupAfterOutput(operation);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the export goes on with the next
                // operation.
                Logger.Exception(ex);
            }
        }

        protected override void OutputOperation(DeleteRowOperation operation)
        {
            if (!OperationValidForOutput(operation))
            {
                return;
            }

            PrepareForOutput(operation);
            foreach (Row row in operation)
            {
                if (row.IsValid)
                {
                    // REDO replays the delete as a DELETE; UNDO restores the deleted row with an
                    // INSERT.
                    OutputRow(operation, row, m_generateRedo);
                }
                else
                {
                    OutputError(operation, ROW_COULD_NOT_BE_CONSTRUCTED_WARNING);
                }
            }

            CleanupAfterOutput(operation);
        }

        /// <summary>
        /// DDL text is written verbatim from the stored REDO or UNDO script; when it is missing, an
        /// error is logged and a comment line stands in its place.
        /// </summary>
        protected override void OutputOperation(DdlLogOperation operation)
        {
            PrepareForOutput(operation);
            if (m_generateRedo)
            {
                if (string.IsNullOrEmpty(operation.RedoScript))
                {
                    Logger.Error("Missing REDO script for {0} at {1}.", operation.Name, operation.Lsn);
                    WriteLineRaw(string.Format("--\tERROR: Operation {0} at {1} is missing REDO script.", operation.Name, operation.Lsn));
                }
                else
                {
                    WriteLineRaw(operation.RedoScript);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(operation.UndoScript))
                {
                    Logger.Error("Missing UNDO script for {0} at {1}.", operation.Name, operation.Lsn);
                    WriteLineRaw(string.Format("--\tERROR: Operation {0} at {1} is missing UNDO script.", operation.Name, operation.Lsn));
                }
                else
                {
                    WriteLineRaw(operation.UndoScript);
                }
            }

            // Marks the last output as DDL, so the next transaction change does not add a GO
            // before the following operation.
            CleanupAfterOutput(operation);
        }

        /// <summary>
        /// Overload chosen by the static type of the argument; both record whether the last output
        /// was DML, which WriteGoIfNeeded reads.
        /// </summary>
        private void CleanupAfterOutput(DdlLogOperation operation)
        {
            m_lastOutputOperationIsDml = false;
        }

        private void CleanupAfterOutput(DmlLogOperation operation)
        {
            m_lastOutputOperationIsDml = true;
        }

        /// <summary>
        /// Counts non-null fields that are BLOB or timestamp; for example [int, timestamp, int]
        /// gives 1. GetWhereFields uses this both to reject keys and to detect rows with nothing
        /// else.
        /// </summary>
        private static int CountBlobColumns(IEnumerable<Field> list)
        {
            int count = 0;
            foreach (Field field in list)
            {
                if (field != null)
                {
                    if (field.IsBlob || (field.Type == SelsaRenType.Timestamp))
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Doubling "]" keeps a name inside [ ] a single identifier, so a column named a]b becomes
        /// [a]]b]; null is returned as null.
        /// </summary>
        private static string EscapeName(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// When the result is AllFieldsAreBlob, where stays null and the method returns early, so
        /// callers must check the result before using the text. Otherwise a two-field key such as
        /// Id and Code yields "[Id] = &lt;formatted Id&gt; AND [Code] IS NULL", possibly preceded
        /// by a warning comment.
        /// </summary>
        private GetWhereFieldsResult GetWhereClause(Row row, DmlLogOperation operation, out string where)
        {
            where = null;

            List<Field> whereFields;
            StringBuilder whereBuilder = new StringBuilder();

            GetWhereFieldsResult whereFieldsResult = GetWhereFields(row, operation, out whereFields);

            if (whereFieldsResult == GetWhereFieldsResult.PrimaryKeyNotExsits)
            {
                whereBuilder.Append(NO_PRIMARY_KEY_OR_CLUSTERED_INDEX_WARNING);
            }
            else if (whereFieldsResult == GetWhereFieldsResult.PrimaryKeyWithBlobExists)
            {
                whereBuilder.Append(PK_OR_CI_WITH_BLOB_WARNING);
            }
            else if (whereFieldsResult == GetWhereFieldsResult.AllFieldsAreBlob)
            {
                return whereFieldsResult;
            }

            bool firstField = true;
            foreach (Field field in whereFields)
            {
                // I can't easily call String.Join here because I'd have to build a temp list 
                // of SQL expressions. That would require creating a List, a StringBuilder and
                // then still calling String.Join to combine the results ... So I'm going to
                // hackily append the delimiters manually.
                if (firstField)
                {
                    firstField = false;
                }
                else
                {
                    whereBuilder.Append(WHERE_AND);
                }

                // A null value becomes IS NULL, because "= NULL" does not match any row in SQL
                // Server's default null handling.
                if (field.IsNull || field.GetValue() == null)
                {
                    whereBuilder.AppendFormat(WHERE_FIELD_IS_NULL_FORMAT, EscapeName(field.Name));
                }
                else
                {
                    whereBuilder.AppendFormat(WHERE_FIELD_EQUALS_VALUE_FORMAT, EscapeName(field.Name), m_formatter.FormatToRaw(field));
                }
            }

            where = whereBuilder.ToString();
            return whereFieldsResult;
        }

        /// <summary>
        /// Picks the columns that identify a row: the primary key first, then the clustered index.
        /// A key containing a BLOB or timestamp is dropped, and so is a missing one; in both cases
        /// all row fields are used. Last, fields that cannot be compared are filtered out.
        /// </summary>
        private static GetWhereFieldsResult GetWhereFields(Row row, DmlLogOperation operation, out List<Field> whereFields)
        {
            GetWhereFieldsResult result;
            List<Field> fields = null;

            if (operation.Table.HasPrimaryKey)
            {
                fields = GetWhereFieldsFromPrimaryKey(row.PrimaryKey);
            }
            else if (operation.Table.HasClusteredIndex)
            {
                fields = GetWhereFieldsFromClusteredIndex(row.ClusteredKey);
            }

            // A key is accepted only if it yielded at least one field; the result value still
            // records whether a key existed.
            if ((fields != null) && (fields.Count > 0))
            {
                if (CountBlobColumns(fields) > 0)
                {
                    result = GetWhereFieldsResult.PrimaryKeyWithBlobExists;
                    fields = null; //always ignore PK if it contains BLOB value because it is inherently unreliable
                }
                else
                {
                    result = GetWhereFieldsResult.PrimaryKeyExsits;
                }
            }
            else
            {
                result = GetWhereFieldsResult.PrimaryKeyNotExsits;
            }

            // The fallback keeps the PrimaryKeyWithBlobExists or PrimaryKeyNotExsits result unless
            // every row field is BLOB or timestamp, which overrides it with AllFieldsAreBlob.
            if ((fields == null) || (fields.Count == 0))
            {
                fields = ExportVisitorHelpers.GetFields(row);
                if (CountBlobColumns(fields) == fields.Count)
                {
                    result = GetWhereFieldsResult.AllFieldsAreBlob;
                }
            }

            List<Field> whereFieldsReturn = new List<Field>(fields.Count);
            // Nulls, BLOBs, timestamps, geography, geometry and xml columns are left out of the
            // equality tests, whether they came from a key or from the whole row.
            foreach (Field field in fields)
            {
                if (field == null || field.IsBlob || field.Type == SelsaRenType.Timestamp || field.Type == SelsaRenType.Geography ||
                    field.Type == SelsaRenType.Geometry || field.Type == SelsaRenType.Xml)
                {
                    Logger.Debug("Skipping column {0} because it's null, BLOB, timestamp, geography, geometry or xml ",
                        field?.Name);
                    continue;
                }

                whereFieldsReturn.Add(field);
            }

            whereFields = whereFieldsReturn;

            return result;
        }

        /// <summary>
        /// A missing or invalid clustered key gives null after logging, which GetWhereFields treats
        /// like no key and falls back to all columns.
        /// </summary>
        private static List<Field> GetWhereFieldsFromClusteredIndex(Row clusteredIndex)
        {
            if (clusteredIndex == null)
            {
                Logger.Error("Row's clustered index couldn't be retrieved.");
                return null;
            }
            if (!clusteredIndex.IsValid)
            {
                Logger.Error("Row's clustered index is not valid.");
                return null;
            }

            return ExportVisitorHelpers.GetFields(clusteredIndex);
        }

        /// <summary>
        /// Same contract as GetWhereFieldsFromClusteredIndex: null on a missing or invalid key
        /// makes the caller fall back to all row columns.
        /// </summary>
        private static List<Field> GetWhereFieldsFromPrimaryKey(Row primaryKey)
        {
            if (primaryKey == null)
            {
                Logger.Error("Row's primary key couldn't be retrieved.");
                return null;
            }
            if (!primaryKey.IsValid)
            {
                Logger.Error("Row's primary key is not valid.");
                return null;
            }

            return ExportVisitorHelpers.GetFields(primaryKey);
        }

        /// <summary>
        /// A missing table marks the export as incomplete and leaves a comment line naming the
        /// table as UNKNOWN.
        /// </summary>
        private bool OperationHasValidTable(DmlLogOperation operation)
        {
            if (operation.Table == null)
            {
                SomeOperationsNotProcessed = true;
                OutputError(operation, NON_EXISTING_TABLE_USE_WARNING);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Insert and delete operations also need at least one row; an empty one is reported with
        /// ROW_NOT_AVAILABLE_FORMAT.
        /// </summary>
        private bool OperationValidForOutput(InsertDeleteRowOperation operation)
        {
            if (!OperationHasValidTable(operation))
            {
                return false;
            }

            if (operation.RowCount == 0)
            {
                SomeOperationsNotProcessed = true;
                OutputError(operation, ROW_NOT_AVAILABLE_FORMAT);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes one "[col] = value" assignment, using the new value for REDO and the old one for
        /// UNDO, for example [Name] = old value when undoing a rename. It is skipped when that
        /// value is a timestamp, since SQL Server does not allow setting timestamp columns
        /// explicitly. The name falls back to UNKNOWN when field, column or name is missing.
        /// </summary>
        private void OutputColumnChange(Field field, Field oldValue, Field newValue, ref bool firstValue)
        {
            if ((m_generateRedo && ((newValue == null) || newValue.Type != SelsaRenType.Timestamp)) ||
                (!m_generateRedo && ((oldValue == null) || oldValue.Type != SelsaRenType.Timestamp)))
            {
                if (firstValue)
                {
                    firstValue = false;
                }
                else
                {
                    WriteRaw(COMMA_AND_SPACE);
                }

                string columnName = "UNKNOWN";
                if ((field != null) && (field.Column != null) && !string.IsNullOrEmpty(field.Column.Name))
                {
                    columnName = field.Column.Name;
                }

                WriteRaw("[" + EscapeName(columnName) + "] = ");
                if (m_generateRedo)
                {
                    Write(newValue);
                }
                else
                {
                    Write(oldValue);
                }
            }
        }

        /// <summary>
        /// Errors are written as "--\t&lt;lsn&gt;: &lt;text&gt; FOR &lt;type&gt; ON &lt;table&gt;"
        /// comment lines, so the script stays executable around them.
        /// </summary>
        private void OutputError(DmlLogOperation operation, string errorTxt)
        {
            WriteLineRaw($"--\t{operation.Lsn}: {errorTxt} FOR {ExportVisitorHelpers.GetOperationTypeName(operation.OperationType)} " + "ON " + (operation.Table == null ? "UNKNOWN" : operation.Table.FullName));

        }

        /// <summary>
        /// Reads the transaction's end time, user and state, so operation.Transaction must be set
        /// for every prepared operation.
        /// </summary>
        private void OutputOperationHeader(ILogOperation operation)
        {
            StringBuilder builder = new StringBuilder(OPERATION_HEADER_BUILDER_INITIAL_CAPACITY);

            builder.Append(OPERATION_HEADER_TEXT_1);
            builder.Append(ExportVisitorHelpers.GetOperationTypeName(operation));
            builder.Append(OPERATION_HEADER_LEFT_PARENTHESIS);
            builder.Append(operation.Lsn);
            builder.Append(OPERATION_HEADER_RIGHT_PARENTHESIS);
            builder.Append(OPERATION_HEADER_TEXT_2);
            builder.Append(ExportVisitorHelpers.DateToString(operation.Transaction.EndTime));
            builder.Append(OPERATION_HEADER_TEXT_3);
            builder.Append(operation.Transaction.UserName);
            builder.Append(OPERATION_HEADER_TEXT_4);
            builder.Append(operation.TransId);
            builder.Append(OPERATION_HEADER_LEFT_PARENTHESIS);
            builder.Append(operation.Transaction.State);
            builder.Append(OPERATION_HEADER_RIGHT_PARENTHESIS);

            WriteLineRaw(builder.ToString());
        }

        /// <summary>
        /// When isInsertRow is true, writes a DELETE located by the row's WHERE clause. Otherwise
        /// writes an INSERT of the row, preceded when needed by IDENTITY_INSERT ON so identity
        /// values can be given explicitly. Both forms close with the matching end line.
        /// </summary>
        private void OutputRow(DmlLogOperation operation, Row row, bool isInsertRow)
        {
            ITable table = operation.Table;

            if (table == null)
            {
                SomeOperationsNotProcessed = true;
                OutputError(operation, "COULD NOT RETRIEVE TABLE INFORMATION");
                return;
            }

            if (isInsertRow)
            {
                string where;
                if (GetWhereClause(row, operation, out where) == GetWhereFieldsResult.AllFieldsAreBlob)
                {
                    // A row with only BLOB or timestamp fields cannot be located, so no DELETE is
                    // written and only the comment remains.
                    OutputError(operation, PK_OR_CI_WITH_ONLY_BLOB_EXISTS_WARNING);
                    return;
                }

                WriteLineRaw("BEGIN TRANSACTION\r\n" + "DELETE FROM " + table.FullName + UPDATE_TABLE_MIDDLE + where);
                WriteLineRaw(DELETE_STATEMENT_END);
            }
            else
            {
                WriteIdentityInsertOnIfNeeded(table, operation.TransId);
                WriteRaw("INSERT INTO " + table.FullName + OPERATION_HEADER_LEFT_PARENTHESIS);
                bool firstField = true;
                // Column names and values are written in two passes with the same filter (no
                // timestamp, no computed columns), so both lists stay in the same order and
                // length.
                foreach (Field field in row)
                {
                    if (field.Type != SelsaRenType.Timestamp && !field.Column.IsComputed)
                    {
                        if (firstField)
                        {
                            firstField = false;
                        }
                        else
                        {
                            WriteRaw(COMMA_AND_SPACE);
                        }

                        WriteRaw("[" + EscapeName(field.Name) + "]");
                    }
                }

                WriteRaw(INSERT_INTO_MIDDLE);
                firstField = true;
                foreach (Field field in row)
                {
                    if (field.Type != SelsaRenType.Timestamp && !field.Column.IsComputed)
                    {
                        if (firstField)
                        {
                            firstField = false;
                        }
                        else
                        {
                            WriteRaw(COMMA_AND_SPACE);
                        }

                        Write(field);
                    }
                }

                WriteLineRaw(INSERT_INTO_END);
            }
        }

        /// <summary>
        /// Order matters: any IDENTITY_INSERT from an earlier transaction is closed first, then
        /// DML-ness is recorded, then a GO may be written, and only then the header.
        /// </summary>
        private void PrepareForOutput(ILogOperation operation)
        {
            WriteIdentityInsertOffIfNeeded(operation.TransId);
            m_operationSelected = operation is DmlLogOperation;
            WriteGoIfNeeded(operation.TransId);
            OutputOperationHeader(operation);
        }

        /// <summary>
        /// The first call only records the transaction. After that, a change of transaction or a
        /// full counter resets the counter and writes GO if the last output was DML. Otherwise the
        /// counter grows. For example, operations in T1, T1, T2: the first records T1, the second
        /// raises the counter to 1, the third writes GO and resets it to 0.
        /// </summary>
        private void WriteGoIfNeeded(TransactionId transId)
        {
            if (!m_transactionIdOnLastGo.IsZero)
            {
                if ((m_transactionIdOnLastGo != transId) || (m_operationsSinceLastGo >= MAX_OPERATIONS_BETWEEN_GO_STATEMENTS))
                {
                    if (m_lastOutputOperationIsDml)
                    {
                        WriteGo();
                    }
                    m_operationsSinceLastGo = 0;
                }
                else
                {
                    m_operationsSinceLastGo++;
                }
            }
            m_transactionIdOnLastGo = transId;
        }

        /// <summary>
        /// Writes OFF only if IDENTITY_INSERT is on and was set in another transaction; callers
        /// pass Zero to force it off whenever it was set in a nonzero transaction.
        /// </summary>
        private void WriteIdentityInsertOffIfNeeded(TransactionId transId)
        {
            if (m_identityInserted && (m_transactionIdOnLastIdentity != transId))
            {
                WriteLineRaw("SET IDENTITY_INSERT " + m_lastIdentityTableName + " OFF");
                m_identityInserted = false;
                m_transactionIdOnLastIdentity = TransactionId.Zero;
            }
        }

        /// <summary>
        /// In a new transaction, ON is written for any table with an identity column, since
        /// PrepareForOutput has already closed the old one. In the same transaction, it is switched
        /// only for a different table or when it is off. The old table is turned OFF first, because
        /// SQL Server allows IDENTITY_INSERT ON for only one table per session.
        /// </summary>
        private void WriteIdentityInsertOnIfNeeded(ITable table, TransactionId transId)
        {
            bool identityOn = false;
            if (m_transactionIdOnLastIdentity != transId)
            {
                if (table.HasIdentityColumn)
                {
                    identityOn = true;
                }
            }
            else if (table.HasIdentityColumn)
            {
                if ((table.FullName != m_lastIdentityTableName) || !m_identityInserted)
                {
                    identityOn = true;
                    WriteIdentityInsertOffIfNeeded(TransactionId.Zero);
                }
            }

            if (identityOn)
            {
                WriteLineRaw("SET IDENTITY_INSERT " + table.FullName + " ON");
                m_identityInserted = true;
                m_lastIdentityTableName = table.FullName;
                m_transactionIdOnLastIdentity = transId;
            }
        }

        /// <summary>
        /// AllFieldsAreBlob tells callers to skip the statement; PrimaryKeyWithBlobExists and
        /// PrimaryKeyNotExsits make GetWhereClause prepend a warning comment.
        /// </summary>
        private enum GetWhereFieldsResult
        {
            PrimaryKeyExsits,
            PrimaryKeyWithBlobExists,
            PrimaryKeyNotExsits,
            AllFieldsAreBlob
        }
    }
}
