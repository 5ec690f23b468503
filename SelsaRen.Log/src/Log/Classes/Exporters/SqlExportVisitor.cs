using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;
using System;
using System.Text;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Visitor for exporting to SQL Script file.
    /// </summary>
    public class SqlExportVisitor : SqlTextExportVisitor
    {
        #region constants
        /// <summary>
        /// Start of output row ordinal number.
        /// </summary>
        private const int ROW_ORDINAL_START = 1;

        /// <summary>
        /// Start of output line number.
        /// </summary>
        private const int LINE_NO_START = 1;
        #endregion

        #region fields
        /// <summary>
        /// Number (zero based) of change line (column/field print out).
        /// Used for output of change index in column list printout section.
        /// </summary>
        private int m_currentLineNo;

        /// <summary>
        /// Gets current tab depth for new-line start.
        /// </summary>
        private int m_currentTabDepth;

        /// <summary>
        /// Instance of the output formatter for this visitor.
        /// </summary>
        protected SqlFormatter m_formatter;

        /// <summary>
        /// Tabs used at new-line start.
        /// </summary>
        private string m_tabs = string.Empty;
        #endregion

        /// <summary>
        /// Initializes the sql export visitor
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="isServerUnderEvaluation">Value indicating whether SQL Server is under evaluation.</param>
        /// <param name="includedColumns">Columns to be included.</param>
        public SqlExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns)
            : base(fileName, isServerUnderEvaluation, includedColumns)
        {
        }

        /// <summary>
        /// Gets a value indicating whether only operations states after the actual operation should be exported.
        /// </summary>
        public override bool ExportOnlyStateAfterOperation
        {
            // Both state flags are false, so an update is exported with its before and after
            // values together rather than as two separate states.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether only operations states before the actual operation should be exported.
        /// </summary>
        public override bool ExportOnlyStateBeforeOperation
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating if this visitor visits log reader forward.
        /// </summary>
        public override bool ForwardVisiting
        {
            // The script is written while the log is read forward, so operations appear in the
            // file in log order.
            get { return true; }
        }

        /// <summary>
        /// Opens for export.
        /// </summary>
        /// <param name="append">if set to <c>true</c> indicates if export should be appended.</param>
        public override void Open(bool append)
        {
            // The formatter is created here, not in the constructor, so Open must run before the
            // header, the footer or any operation is written, since they all go through
            // m_formatter.
            m_formatter = new SqlFormatter();

            // Unicode (UTF-16) encoding keeps the N'...' literals intact for any character. A
            // second Open on the same visitor throws in SetTextWriterAndFormatter, because the
            // writer is already set.
            SetTextWriterAndFormatter(StreamWriterCreator.Create(this.FileName, append, Encoding.Unicode), m_formatter);
        }

        /// <summary>
        /// Outputs the footer of the export file.
        /// </summary>
        public override void OutputFooter()
        {
            DateTime finishTime = DateTime.Now;

            WriteEmptyLineRaw();
            // The finish time is written as a comment line, so the script still runs even though
            // it carries this text.
            WriteLineRaw("--\tFINISHED ON " + m_formatter.FormatToRaw(finishTime));

            WriteLineRaw("--\tEND OF FILE");
            // The writer is flushed but not closed, so the file is complete on disk even before
            // Close is called.
            FlushStreamWriter();
        }

        /// <summary>
        /// Outputs the header of the export file.
        /// </summary>
        public override void OutputHeader()
        {
            DateTime startTime = DateTime.Now;

            if (IsServerUnderEvaluation)
            {
                // Each warning line starts with "--", so the notice stays a comment and has no
                // effect when the script runs.
                WriteLineRaw("--\t'********************************************************************************************************'");
                WriteLineRaw("--\t'WARNING: " + ApplicationFeatures.ProductNameAndVersion + " is under evaluation on this server and only every 10th operation has been exported.'");
                WriteLineRaw("--\t'********************************************************************************************************'");
                WriteEmptyLineRaw();
            }
            
            WriteLineRaw("--\tCREATED WITH " + ApplicationFeatures.ProductNameAndVersion + " ON " + m_formatter.FormatToRaw(startTime));
            WriteLineRaw("--\tSERVER " + ServerName);
            WriteLineRaw("--\tDATABASE " + DatabaseName);

            WriteEmptyLineRaw();
            // This writes the table definitions for the audit tables before any INSERT, so the
            // tables exist by the time the generated rows are inserted.
            WriteLineRaw(string.Format(ExportVisitorHelpers.ExportDdl, m_companyName));
            WriteGo();
            WriteEmptyLineRaw();

            // SET NOCOUNT ON stops the server from reporting a row count for each of the many
            // single-row INSERTs.
            WriteLineRaw("SET NOCOUNT ON");
            WriteGo();
            WriteEmptyLineRaw();
        }

        /// <summary>
        /// Outputs an error if there are no row available.
        /// </summary>
        /// <param name="operation">The operation.</param>
        protected virtual void OutputNoRowsAvailableError(DmlLogOperation operation)
        {
            // This PRINT runs inside the script, so the missing row shows up in the server
            // messages, keyed by its LSN.
            WriteLineRaw(string.Format("PRINT 'ROW DATA NOT AVAILABLE FOR {0}'", operation.Lsn));
        }

        /// <summary>
        /// Outputs the specified insert operation.
        /// </summary>
        /// <param name="operation">Operation to output.</param>
        protected override void OutputOperation(InsertRowOperation operation)
        {
            StartOperationOutput();

            // With no rows, exactly one header with ordinal 1 and reconstructed = 0 is still
            // written, so the operation is never silently left out.
            if (operation.RowCount == 0)//If we have 0th rows this is unknown page operation probably unallocated
            {
                OutputOperationHeader(operation, null, null, false, false, ROW_ORDINAL_START);
                OutputNoRowsAvailableError(operation);
                OutputOperationFooter();
                return;
            }

            // Each row of a multi-row insert gets its own header row with the same LSN; the
            // ordinals run 1, 2, 3... and tell those rows apart.
            uint rowOrdinal = ROW_ORDINAL_START;
            foreach (Row row in operation)
            {
                bool rowReconstructed = row.IsValid;
                // The ordinal is post-incremented, so the first row is written as 1. A row that is
                // not valid still gets a header row, just with no detail rows under it.
                OutputOperationHeader(operation, row, null, rowReconstructed, false, rowOrdinal++);
                if (rowReconstructed)
                {
                    OutputRow(row, operation, true);
                }
                // The footer runs for every row, because each header raised the tab depth and each
                // footer lowers it again before writing GO.
                OutputOperationFooter();
            }
        }
        
        /// <summary>
        /// Outputs the specified update operation.
        /// </summary>
        /// <param name="operation">Operation to output.</param>
        protected override void OutputOperation(UpdateRowOperation operation)
        {
            StartOperationOutput();

            Row rowBefore = operation.RowBefore;
            Row rowAfter = operation.RowAfter;

            // If either image is missing or not valid, the clustered key alone is written, when it
            // is usable, together with a PRINT notice.
            if ((rowBefore == null) || (rowAfter == null) || !rowBefore.IsValid || !rowAfter.IsValid)
            {
                OutputOperationHeader(operation, null, operation.ClusteredKey, false, false, ROW_ORDINAL_START);
                if (operation.ClusteredKey != null && operation.ClusteredKey.IsValid)
                {
                    OutputRow(operation.ClusteredKey, operation, true);                    
                }
                // No footer is written on this path before the PRINT; the shared footer after the
                // if/else handles both branches.
                WriteLineRaw(string.Format("PRINT 'RECORD CHANGE HISTORY COULD NOT BE RECONSTRUCTED FOR {0}'", operation.Lsn));
            }
            else
            {
                // Reconstructed is always 1 on this path. Partial reconstruction is reported in
                // its own column, taken from the operation.
                OutputOperationHeader(operation, rowAfter, operation.ClusteredKey,
                    true, // we drop UPDATE completely reconstructed
                    operation.PartiallyReconstructed, ROW_ORDINAL_START);

                foreach (UpdatedField updatedField in GetUpdatedFieldsToOutput(operation))
                {
                    // The name and type come from the new value if there is one, else from the old
                    // value, so a change with only one side can still be named.
                    Field field = updatedField.m_newValue != null ? updatedField.m_newValue : updatedField.m_oldValue;
                    this.OutputColumnChange(operation, field, updatedField.m_oldValue, updatedField.m_newValue);
                    // The line number is only incremented here, after writing, so the detail rows
                    // of one operation are numbered 1, 2, 3...
                    m_currentLineNo++;
                }
            }

            OutputOperationFooter();
        }

        /// <summary>
        /// Outputs the specified delete operation.
        /// </summary>
        /// <param name="operation">Operation to output.</param>
        protected override void OutputOperation(DeleteRowOperation operation)
        {
            StartOperationOutput();

            if (operation.RowCount == 0)//If we have 0th rows this is unknown page operation probably unallocated
            {
                OutputOperationHeader(operation, null, null, false, false, ROW_ORDINAL_START);
                OutputNoRowsAvailableError(operation);
                OutputOperationFooter();
                return;
            }
            
            uint rowOrdinal = ROW_ORDINAL_START;
            foreach (Row row in operation)
            {
                bool rowReconstructed = row.IsValid;
                OutputOperationHeader(operation, row, null, rowReconstructed, false, rowOrdinal++);
                if (rowReconstructed)
                {
                    OutputRow(row, operation, false);
                }
                OutputOperationFooter();
            }
        }

        /// <summary>
        /// Outputs the specified DDL operation.
        /// </summary>
        /// <param name="operation">Operation to output.</param>
        protected override void OutputOperation(DdlLogOperation operation)
        {
            // The columns follow the positional order of the _LOG_OPERATION table. If a column is
            // added or moved here, OutputOperationHeader and the table DDL must change with it.
            // The NULLs and the 0 hold the row-level columns that do not apply to a DDL operation.
            WriteLineRaw("INSERT INTO " + 
                m_companyName + "_LOG_OPERATION VALUES(" +
                m_formatter.FormatToRaw((object)operation.Lsn) + ", " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.Operation, operation.Name)) + ", " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.AffectedObjectName, operation.AffectedObjectName)) + ", " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.User, operation.Transaction.UserName)) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.TransactionId, operation.TransId)) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded2(OutputColumn.BeginTime, operation.Transaction.BeginTime)) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded2(OutputColumn.EndTime, operation.Transaction.EndTime)) + ", " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.Description, operation.Transaction.Description)) + ", " +
                "NULL, NULL, NULL, NULL, " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.Spid, operation.Transaction.Spid)) + ", " +
                m_formatter.FormatToRaw(this.ServerName) + ", " +
                m_formatter.FormatToRaw(this.DatabaseName) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.State, operation.Transaction.State)) + ", " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.AffectedObjectSchema, operation.AffectedObjectSchema)) + ", " +
                "NULL, 0, " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.ParentObjectSchema, operation.ParentObjectSchema)) + ", " +
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.ParentObjectName, operation.ParentObjectName)) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.PreviousLsn, operation.PreviousOperationLsn)) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded2(OutputColumn.TransactionDuration, operation.Transaction.Duration)) + 
                ", NULL)"
                );

            // Unlike DML operations, no GO is written after a DDL operation, and the tab depth
            // goes back to where it was in this same method.
            IncrementTabDepth();
            WriteLineRaw(m_tabs + "INSERT INTO " +
                m_companyName + "_LOG_OPERATION_DETAIL VALUES(" +
                m_formatter.FormatToRaw((object)operation.Lsn) + ", " +
                "0, " +
                "NULL, " +
                "NULL, " +
                m_formatter.FormatToRaw(operation.PreviousStateScript) + ", " +
                m_formatter.FormatToRaw(operation.SubsequentStateScript) + ")"
                );

            DecrementTabDepth();
        }

        /// <summary>
        /// Gets ready for given operation.
        /// </summary>
        protected override void StartOperationOutput()
        {
            // Starting at 1 per operation means detail numbering restarts at 1 for each operation;
            // it is not shared across a whole multi-row operation.
            this.m_currentLineNo = LINE_NO_START;
        }

        #region methods - private
        /// <summary>
        /// Decrements the tab depth used for new-line start and resets tabs
        /// </summary>
        private void DecrementTabDepth()
        {
            // The depth never drops below zero, so an extra decrement is ignored.
            if (this.m_currentTabDepth > 0)
            {
                this.m_currentTabDepth--;

                this.m_tabs = this.GetTabs();
            }
        }

        /// <summary>
        /// Gets the tabs for new-line start according to current tab depth.
        /// </summary>
        /// <returns></returns>
        private string GetTabs()
        {
            StringBuilder result = new StringBuilder();
            // The depth is rebuilt as tabs on each change, e.g. a depth of 2 gives "\t\t".
            for (int i = 0; i < this.m_currentTabDepth; i++)
            {
                result.Append("\t");
            }
            return result.ToString();
        }

        /// <summary>
        /// Increments the tab depth used for new-line start and resets tabs.
        /// </summary>
        private void IncrementTabDepth()
        {
            this.m_currentTabDepth++;

            this.m_tabs = this.GetTabs();
        }

        /// <summary>
        /// Outputs the column change.
        /// </summary>
        /// <param name="operation">Operation owner of the field.</param>
        /// <param name="field">Field which is changed.</param>
        /// <param name="oldValue">Old field value.</param>
        /// <param name="newValue">New field value.</param>
        private void OutputColumnChange(DmlLogOperation operation, Field field, Field oldValue, Field newValue)
        {
            // The old and new values are written through the formatter as Field, so a null Field
            // or a SQL NULL becomes the raw null literal.
            WriteRaw(m_tabs + "INSERT INTO " + 
                m_companyName + "_LOG_OPERATION_DETAIL VALUES(" + 
                m_formatter.FormatToRaw((object)operation.Lsn) + ", " + 
                m_formatter.FormatToRaw(m_currentLineNo) + ", " + 
                m_formatter.FormatToRaw(field.Name) + ", " + 
                m_formatter.FormatToRaw(field.SqlServerTypeDeclaration) + 
                ", ");
            
            Write(oldValue);
            
            WriteRaw(", ");

            Write(newValue);

            WriteLineRaw(")");
        }

        /// <summary>
        /// Outputs the column for delete operation.
        /// </summary>
        /// <param name="field">Field which is changed.</param>
        /// <param name="operation">Operation owner of the field.</param>
        private void OutputColumnForDelete(Field field, DmlLogOperation operation)
        {
            WriteRaw(m_tabs + "INSERT INTO " + 
                m_companyName + "_LOG_OPERATION_DETAIL VALUES(" + 
                m_formatter.FormatToRaw((object)operation.Lsn) + ", " + 
                m_formatter.FormatToRaw(m_currentLineNo) + ", " + 
                m_formatter.FormatToRaw(field.Name) + ", " + 
                m_formatter.FormatToRaw(field.SqlServerTypeDeclaration) + 
                ", ");
            
            Write(field);
            
            // A delete has only a before value, so the new-value column is always NULL.
            WriteLineRaw(", NULL)");
        }

        /// <summary>
        /// Outputs the column for insert operation.
        /// </summary>
        /// <param name="field">Field which is changed.</param>
        /// <param name="operation">Operation owner of the field.</param>
        private void OutputColumnForInsert(Field field, DmlLogOperation operation)
        {
            WriteRaw(m_tabs + "INSERT INTO " + 
                m_companyName + "_LOG_OPERATION_DETAIL VALUES(" + 
                m_formatter.FormatToRaw((object)operation.Lsn) + ", " + 
                m_formatter.FormatToRaw(m_currentLineNo) + ", " + 
                m_formatter.FormatToRaw(field.Name) + ", " + 
                m_formatter.FormatToRaw(field.SqlServerTypeDeclaration) + 
                ", NULL, ");
            
            Write(field);
            
            WriteLineRaw(")");
        }

        /// <summary>
        /// Outputs the operation footer.
        /// </summary>
        private void OutputOperationFooter()
        {
            // Every header must be matched by exactly one footer. A missing one would leave later
            // lines over-indented, since the depth never resets on its own.
            DecrementTabDepth();
            WriteGo();
        }

        /// <summary>
        /// Outputs the operation header.
        /// </summary>
        /// <param name="operation">Operation to output.</param>
        /// <param name="rowOrdinal">Output operation ordinal number.</param>
        private void OutputOperationHeader(DmlLogOperation operation, Row row, Row clusteredIndexRow, bool rowReconstructed, bool rowPartiallyReconstructed, uint rowOrdinal)
        {
            // The column order must match the _LOG_OPERATION table and the DDL variant above.
            // Columns left out of the export are written as NULL, not dropped, so the positions
            // stay fixed.
            WriteLineRaw("INSERT INTO " +
                m_companyName + "_LOG_OPERATION VALUES(" + 
                m_formatter.FormatToRaw((object)operation.Lsn) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded( OutputColumn.Operation, operation.OperationType)) + ", " + 
                m_formatter.FormatToRaw(NullIfColumnNotIncluded( OutputColumn.AffectedObjectName, operation.Table.Name)) + ", " + 
                m_formatter.FormatToRaw(NullIfColumnNotIncluded(OutputColumn.User, operation.Transaction.UserName)) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded( OutputColumn.TransactionId, operation.TransId)) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded2( OutputColumn.BeginTime, operation.Transaction.BeginTime)) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded2( OutputColumn.EndTime, operation.Transaction.EndTime)) + ", " + 
                m_formatter.FormatToRaw(NullIfColumnNotIncluded( OutputColumn.Description, operation.Transaction.Description)) + ", " +
                m_formatter.FormatToRaw(rowReconstructed) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.PageId, operation.PageId)) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.SlotId, operation.SlotId)) + ", " + 
                m_formatter.FormatToRaw(ExportVisitorHelpers.GetIdKey(operation.Table, row, clusteredIndexRow)) + ", " + 
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded( OutputColumn.Spid, operation.Transaction.Spid)) + ", " + 
                m_formatter.FormatToRaw(this.ServerName) + ", " +
                m_formatter.FormatToRaw(this.DatabaseName) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded( OutputColumn.State, operation.Transaction.State)) + ", " + 
                m_formatter.FormatToRaw(NullIfColumnNotIncluded( OutputColumn.AffectedObjectSchema, operation.Table.SchemaName)) + ", " + 
                m_formatter.FormatToRaw(rowPartiallyReconstructed) + ", " +
                m_formatter.FormatToRaw(rowOrdinal) + ", " +
                "NULL, NULL, " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded(OutputColumn.PreviousLsn, operation.PreviousOperationLsn)) + ", " +
                m_formatter.FormatToRaw(NullableIfColumnNotIncluded2(OutputColumn.TransactionDuration, operation.Transaction.Duration)) + 
                ", NULL)");       

            IncrementTabDepth();
        }

        /// <summary>
        /// Outputs the row contained in the given operation.
        /// </summary>
        /// <param name="row">Row to output.</param>
        /// <param name="operation">Operation owner of the row.</param>
        /// <param name="isInsertRow">if set to <c>true</c> insert operation otherwise delete operation will be generated for row.</param>
        private void OutputRow(Row row, DmlLogOperation operation, bool isInsertRow)
        {
            // Without a table there are no columns to name, so only the header row is written and
            // the line number is left unchanged.
            if (operation.Table == null)
            {
                return;
            }

            foreach (Field field in row)
            {
                // Null fields are skipped without using up a line number, so the numbering has no
                // gaps.
                if (field != null)
                {
                    if (isInsertRow)
                    {
                        OutputColumnForInsert(field, operation);
                    }
                    else
                    {
                        OutputColumnForDelete(field, operation);
                    }
                    m_currentLineNo++;
                }
            }
        }
        #endregion
    }
}
