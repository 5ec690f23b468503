/*
 * Turns audit log operations into a bulk-load package made of one script file and two
 * tab-separated UTF-16 data files. The operations file gets one line per operation row. The
 * details file gets one line per column value, and both files carry the LSN as their first column.
 * Open must run first because it creates the shared formatter and all three writers that every
 * other method uses. OutputHeader writes the table DDL and the BULK INSERT statements that name
 * both data files. Each OutputOperation overload appends lines and raises the two counters, which
 * OutputFooter reports and Close flushes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes.Exporters
{
    public sealed class BulkExportVisitor : LogExportVisitor
    {
        /// <summary>
        /// Placeholders are {0} for the operation line count, {1} for the detail line count, {2}
        /// for the finish time and {3} for the table name prefix. The prefix must match the one
        /// used by BULK_SCRIPT and the DDL.
        /// </summary>
        private const string FOOTER = "\r\n--\tEXPORTED {0} ROW(S) FOR {3}_LOG_OPERATION table\r\n--\tEXPORTED {1} ROW(S) FOR {3}_LOG_OPERATION_DETAIL table\r\n--\tFINISHED ON {2}\r\n--\tEND OF FILE\r\n";
        /// <summary>
        /// {0} and {1} receive the operations and details file paths, already quote-escaped, and
        /// {2} receives the table prefix. The 'widechar' setting matches the Encoding.Unicode used
        /// for the data files in Open.
        /// </summary>
        private const string BULK_SCRIPT = "BULK INSERT {2}_LOG_OPERATION\r\n\tFROM \'{0}\'\r\n\tWITH(DATAFILETYPE = \'widechar\')\r\n\r\nBULK INSERT {2}_LOG_OPERATION_DETAIL\r\n\tFROM \'{1}\'\r\n\tWITH(DATAFILETYPE = \'widechar\')\r\nGO\r\n";
        private const string TAB = "\t";

        /// <summary>
        /// Detail lines within an operation are numbered from this value.
        /// </summary>
        private const int LINE_NO_START = 1;
        /// <summary>
        /// The first row of a multi-row operation gets this ordinal.
        /// </summary>
        private const int ROW_ORDINAL_START = 1;

        private const string RECORD_HISTORY_NOT_RECONSTRUCTED_FORMAT = "PRINT 'RECORD CHANGE HISTORY COULD NOT BE RECONSTRUCTED FOR {0}'";
        private const string ROW_NOT_AVAILABLE_FORMAT = "PRINT 'ROW DATA NOT AVAILABLE FOR {0}'";

        private const string SCRIPT_HEADER_LINE = "-- \'********************************************************************************************************\'";
        /// <summary>
        /// Each data file has a path, a raw writer and an adapter. The adapter is used to write
        /// lines, and the raw writer is kept so Close can flush and close it.
        /// </summary>
        private string m_evnoRoOperationDetailsFileName;
        private TextWriter m_evnoRoOperationDetailsWriter;
        private TextWriterAdapter m_evnoRoOperationDetailsWriterAdapter;
        private string m_evnoRoOperationFileName;
        private TextWriter m_evnoRoOperationWriter;
        private TextWriterAdapter m_evnoRoOperationWriterAdapter;
        private string m_bulkFileName;
        private TextWriter m_bulkWriter;
        private BulkFormatter m_formatter;
        /// <summary>
        /// Shared by OutputDetailsLine and its callers. Each DML overload resets it, and the loops
        /// raise it after every detail line.
        /// </summary>
        private int m_lineNumber;
        /// <summary>
        /// Counts operation lines and detail lines. Both are written into the footer and are never
        /// reset, so they total the whole export.
        /// </summary>
        private int m_recordCounter;
        private int m_recordDetailCounter;

        /// <summary>
        /// Derives both data file names from the script path. For example, C:\exp\audit.sql yields
        /// C:\exp\auditDetails.dat and C:\exp\auditOperations.dat, in the same folder as the
        /// script.
        /// </summary>
        public BulkExportVisitor(string bulkFileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns) :
            base(bulkFileName, isServerUnderEvaluation, includedColumns)
        {
            m_bulkFileName = bulkFileName;
            var directoryName = Path.GetDirectoryName(m_bulkFileName);
            var fileName = Path.GetFileNameWithoutExtension(m_bulkFileName);
            m_evnoRoOperationDetailsFileName = directoryName + Path.DirectorySeparatorChar + fileName + "Details.dat";
            m_evnoRoOperationFileName = directoryName + Path.DirectorySeparatorChar + fileName + "Operations.dat";
        }

        /// <summary>
        /// Returning false from both state properties asks for before and after values alike, so
        /// updates carry old and new values.
        /// </summary>
        public override bool ExportOnlyStateAfterOperation
        {
            get
            {
                return false;
            }
        }

        public override bool ExportOnlyStateBeforeOperation
        {
            get
            {
                return false;
            }
        }

        public override bool ForwardVisiting
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The setter ignores any value, so this always reports 0.
        /// </summary>
        public override ulong OperationsPerFile
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Each writer is flushed and closed only if it exists, so calling Close before Open
        /// touches no null writer.
        /// </summary>
        public override void Close(bool closing)
        {
            if (m_bulkWriter != null)
            {
                m_bulkWriter.Flush();
                m_bulkWriter.Close();
            }
            if (m_evnoRoOperationDetailsWriter != null)
            {
                m_evnoRoOperationDetailsWriter.Flush();
                m_evnoRoOperationDetailsWriter.Close();
            }
            if (m_evnoRoOperationWriter != null)
            {
                m_evnoRoOperationWriter.Flush();
                m_evnoRoOperationWriter.Close();
            }
        }

        /// <summary>
        /// The writers must be created before their adapters, which wrap them. Both adapters share
        /// the one formatter that the timestamp columns also use. UTF-16 output is required by the
        /// 'widechar' file type in BULK_SCRIPT.
        /// </summary>
        public override void Open(bool append)
        {
            m_formatter = new BulkFormatter();
            m_bulkWriter = StreamWriterCreator.Create(m_bulkFileName, append, Encoding.Unicode);
            m_evnoRoOperationWriter = StreamWriterCreator.Create(m_evnoRoOperationFileName, append, Encoding.Unicode);
            m_evnoRoOperationWriterAdapter = new TextWriterAdapter(m_evnoRoOperationWriter, m_formatter);
            m_evnoRoOperationDetailsWriter = StreamWriterCreator.Create(m_evnoRoOperationDetailsFileName, append, Encoding.Unicode);
            m_evnoRoOperationDetailsWriterAdapter = new TextWriterAdapter(m_evnoRoOperationDetailsWriter, m_formatter);
        }

        /// <summary>
        /// Any failure is logged instead of thrown, and the footer is then missing. The follow-up
        /// checks record whether Open never ran, and the inner empty catch keeps a failing logger
        /// from escaping.
        /// </summary>
        public override void OutputFooter()
        {
            try
            {
                var now = DateTime.Now;
                // Arguments are passed in placeholder order, with the counters formatted
                // invariantly so no culture separators appear in the counts.
                m_bulkWriter.Write(
                    FOOTER, 
                    m_recordCounter.ToString(CultureInfo.InvariantCulture),
                    m_recordDetailCounter.ToString(CultureInfo.InvariantCulture),
                    m_formatter.FormatToRaw(now),
                    m_companyName);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Exception(ex);
                try
                {
                    if (m_bulkWriter == null)
                        SelsaRen.Common.Logging.Logger.Error("m_bulkWriter was NULL");
                    if (m_formatter == null)
                        SelsaRen.Common.Logging.Logger.Error("m_formatter was NULL");
                }
                catch { }
            }
        }

        /// <summary>
        /// Requires Open. The script begins with a creation line, two blank lines and, only for
        /// evaluation servers, a banner. The table DDL follows, formatted with the company prefix
        /// and closed by GO, and then the BULK INSERT statements.
        /// </summary>
        public override void OutputHeader()
        {
            var now = DateTime.Now;
            m_bulkWriter.WriteLine(string.Format(
                CultureInfo.CurrentCulture, 
                "--\tCREATED WITH {0} ON {1}",
                ApplicationFeatures.ProductNameAndVersion,
                m_formatter.FormatToRaw(now)));
            m_bulkWriter.WriteLine(string.Empty);
            m_bulkWriter.WriteLine(string.Empty);
            if (IsServerUnderEvaluation)
            {
                m_bulkWriter.WriteLine(SCRIPT_HEADER_LINE);
                m_bulkWriter.WriteLine("-- \'WARNING: " + ApplicationFeatures.ProductNameAndVersion + " is under evaluation on this server and only every 10th operation has been exported.\'");
                m_bulkWriter.WriteLine(SCRIPT_HEADER_LINE);
                m_bulkWriter.WriteLine(string.Empty);
            }
            m_bulkWriter.WriteLine(string.Format(ExportVisitorHelpers.ExportDdl, m_companyName) + "\r\nGO\r\n");
            // The load statements are placed in the header, so they refer to the data files by
            // path rather than embedding any rows.
            OutputBulkScript();
        }

        /// <summary>
        /// When RowCount is 0, one operation line with ordinal 1 and the reconstructed flag cleared
        /// is written, the script gets a PRINT, and no details are written. Otherwise each row gets
        /// its own operation line.
        /// </summary>
        protected override void OutputOperation(InsertRowOperation operation)
        {
            if (operation.RowCount == 0)
            {
                OutputOperationHeader(operation, null, null, false, false, 1);
                OutputNoRowsAvailableError(operation);
                return;
            }
            uint rowOrdinal = ROW_ORDINAL_START;
            m_lineNumber = LINE_NO_START;
            foreach (Row newRow in operation)
            {
                // The post-increment gives the first row ordinal 1. A null or invalid row still
                // gets an operation line marked reconstructed, but no detail lines.
                OutputOperationHeader(operation, newRow, null, true, false, rowOrdinal++);
                if (newRow != null && newRow.IsValid)
                {
                    OutputNewRow(operation, newRow);
                } 
            }
            
        }

        protected override void OutputOperation(UpdateRowOperation operation)
        {
            // If either image is missing or invalid, one operation line is written with the
            // reconstructed flag cleared. When the clustered key is valid, its fields are written
            // as new values to identify the record. A PRINT in the script then reports the LSN.
            if (operation.RowAfter == null || 
                operation.RowBefore == null || 
                !operation.RowBefore.IsValid || 
                !operation.RowAfter.IsValid)
            {
                OutputOperationHeader(operation, null, operation.ClusteredKey, false, false, 1);
                if (operation.ClusteredKey != null && operation.ClusteredKey.IsValid)
                    OutputNewRow(operation, operation.ClusteredKey);
                m_bulkWriter.WriteLine(string.Format(CultureInfo.CurrentCulture, RECORD_HISTORY_NOT_RECONSTRUCTED_FORMAT, operation.Lsn));
                return;
            }
            // On the normal path, one operation line carries the partial-reconstruction flag and
            // each changed column becomes one detail line with both values.
            OutputOperationHeader(operation, null, operation.ClusteredKey, true, operation.PartiallyReconstructed, ROW_ORDINAL_START);
            var fields = GetUpdatedFieldsToOutput(operation);
            m_lineNumber = LINE_NO_START;
            foreach (var updatedField in fields)
            {
                // The new value supplies the name and type when present, and the old value
                // otherwise. If both are null the field is skipped without using a line number.
                var field = (updatedField.m_newValue != null) ? updatedField.m_newValue : updatedField.m_oldValue;
                if (field == null)
                    continue;
                OutputColumnChange(operation, field, updatedField.m_oldValue, updatedField.m_newValue);
                m_lineNumber++;
            }
        }

        /// <summary>
        /// Mirrors the insert overload, except that fields are written as old values with an empty
        /// new value.
        /// </summary>
        protected override void OutputOperation(DeleteRowOperation operation)
        {
            if (operation.RowCount == 0)
            {
                OutputOperationHeader(operation, null, null, false, false, 1);
                OutputNoRowsAvailableError(operation);
                return;
            }
            uint rowOrdinal = ROW_ORDINAL_START;
            m_lineNumber = LINE_NO_START;
            foreach (Row oldRow in operation)
            {
                OutputOperationHeader(operation, oldRow, null, true, false, rowOrdinal++);
                if (oldRow != null && oldRow.IsValid)
                {
                    OutputOldRow(operation, oldRow);
                }
            }
        }

        /// <summary>
        /// Builds an operation line in the same column order as OutputOperationHeader. Columns that
        /// have no meaning for DDL stay empty and the row ordinal is 0. Every column is followed by
        /// a tab even when it is excluded, so positions stay aligned with the table.
        /// </summary>
        protected override void OutputOperation(DdlLogOperation operation)
        {
            var detailsLine = new StringBuilder();

            // LSN
            detailsLine.Append(operation.Lsn.ToString());
            detailsLine.Append(TAB);

            // OPERATION
            if (ColumnIsIncluded(OutputColumn.Operation))
                detailsLine.Append(operation.Name);
            detailsLine.Append(TAB);

            // TABLE NAME
            detailsLine.Append(operation.AffectedObjectName ?? "NULL");
            detailsLine.Append(TAB);

            // USER
            if (ColumnIsIncluded(OutputColumn.User))
                detailsLine.Append(operation.Transaction.UserName);
            detailsLine.Append(TAB);

            // TransID
            if (ColumnIsIncluded(OutputColumn.TransactionId))
                detailsLine.Append(operation.TransId);
            detailsLine.Append(TAB);

            // BEGIN TIME
            if (ColumnIsIncluded(OutputColumn.BeginTime))
                detailsLine.Append(m_formatter.FormatToRaw(operation.Transaction.BeginTime));
            detailsLine.Append(TAB);

            // END TIME
            if (ColumnIsIncluded(OutputColumn.EndTime))
                detailsLine.Append(m_formatter.FormatToRaw(operation.Transaction.EndTime));
            detailsLine.Append(TAB);

            // DESCRIPTION
            if (ColumnIsIncluded(OutputColumn.Description))
                detailsLine.Append(operation.Transaction.Description);
            detailsLine.Append(TAB);

            // ROW RECONSTRUCTED
            detailsLine.Append(TAB);
           
            // PAGE ID
            detailsLine.Append(TAB);

            // SLOT ID
            detailsLine.Append(TAB);

            // ID KEY
            detailsLine.Append(TAB);

            // SPID
            if (ColumnIsIncluded(OutputColumn.Spid))
                detailsLine.Append(operation.Transaction.Spid.ToString(CultureInfo.InvariantCulture));
            detailsLine.Append(TAB);

            // SERVER NAME
            detailsLine.Append(ServerName);
            detailsLine.Append(TAB);

            // DATABASE NAME
            detailsLine.Append(DatabaseName);
            detailsLine.Append(TAB);

            // STATE
            if (ColumnIsIncluded(OutputColumn.State))
                detailsLine.Append(ExportVisitorHelpers.GetTransactionStateName(operation.Transaction.State));
            detailsLine.Append(TAB);

            // SCHEMA
            if (ColumnIsIncluded(OutputColumn.AffectedObjectSchema))
                detailsLine.Append(operation.AffectedObjectSchema ?? "NULL");
            detailsLine.Append(TAB);

            // ROW PARTIALLY RECONSTRUCTED
            detailsLine.Append(TAB);

            // ROW ORDINAL
            detailsLine.Append(0.ToString(CultureInfo.InvariantCulture));
            detailsLine.Append(TAB);

            // PARENT OBJECT SCHEMA
            if (ColumnIsIncluded(OutputColumn.ParentObjectSchema))
                detailsLine.Append(operation.ParentObjectSchema ?? "NULL");
            detailsLine.Append(TAB);

            // PARENT OBJECT NAME
            if (ColumnIsIncluded(OutputColumn.ParentObjectName))
                detailsLine.Append(operation.ParentObjectName ?? "NULL");
            detailsLine.Append(TAB);

            // PREVIOUS LSN
            if (ColumnIsIncluded(OutputColumn.PreviousLsn))
                detailsLine.Append(operation.PreviousOperationLsn.ToString() ?? "NULL");
            detailsLine.Append(TAB);

            // TRANSACTION DURATION
            if (ColumnIsIncluded(OutputColumn.TransactionDuration))
                detailsLine.Append(operation.Transaction.Duration.HasValue ? ExportVisitorHelpers.DoubleToString(operation.Transaction.Duration.Value.TotalMilliseconds) : "NULL");
            detailsLine.Append(TAB);
             

            // Exactly one operation line and one detail line are written per DDL operation, and
            // each counter rises by one to match.
            m_evnoRoOperationWriterAdapter.WriteLineRaw(detailsLine.ToString());
            m_recordCounter++;

            // The detail line uses line number 0 and "NULL" for name and type. The schema scripts
            // from before and after the change go in the old and new value columns.
            m_evnoRoOperationDetailsWriterAdapter.Write(operation.Lsn.ToString());
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw("\t");
            m_evnoRoOperationDetailsWriterAdapter.Write("0");
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw("\t");
            m_evnoRoOperationDetailsWriterAdapter.Write("NULL");
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw("\t");
            m_evnoRoOperationDetailsWriterAdapter.Write("NULL");
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw("\t");
            m_evnoRoOperationDetailsWriterAdapter.Write(operation.PreviousStateScript);
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw("\t");
            m_evnoRoOperationDetailsWriterAdapter.Write(operation.SubsequentStateScript);
            m_evnoRoOperationDetailsWriterAdapter.WriteLineRaw(string.Empty);
            m_recordDetailCounter++;
        }

        /// <summary>
        /// Single quotes are doubled so each path stays valid inside a T-SQL string literal. For
        /// example, C:\a'b\xOperations.dat becomes 'C:\a''b\xOperations.dat'.
        /// </summary>
        private void OutputBulkScript()
        {
            m_bulkWriter.WriteLine(string.Format(CultureInfo.CurrentCulture, BULK_SCRIPT, m_evnoRoOperationFileName.Replace("'", "''"), m_evnoRoOperationDetailsFileName.Replace("'", "''"), m_companyName));
        }

        /// <summary>
        /// Used for update columns and counts the detail line here. The caller advances
        /// m_lineNumber.
        /// </summary>
        private void OutputColumnChange(DmlLogOperation operation, Field field, Field oldValue, Field newValue)
        {
            OutputDetailsLine(operation, field, oldValue, newValue);
            m_recordDetailCounter++;
        }

        /// <summary>
        /// Writes the six detail columns: LSN, line number, column name, SQL type declaration, old
        /// value and new value. It changes neither counter, so every caller must count the line
        /// itself.
        /// </summary>
        private void OutputDetailsLine(DmlLogOperation operation, Field field, Field oldValue, Field newValue)
        {
            m_evnoRoOperationDetailsWriterAdapter.Write(operation.Lsn.ToString());
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw(TAB);
            m_evnoRoOperationDetailsWriterAdapter.Write(m_lineNumber.ToString(CultureInfo.CurrentCulture));
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw(TAB);
            m_evnoRoOperationDetailsWriterAdapter.Write(field.Name);
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw(TAB);
            m_evnoRoOperationDetailsWriterAdapter.Write(field.SqlServerTypeDeclaration);
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw(TAB);
            m_evnoRoOperationDetailsWriterAdapter.Write(oldValue);
            m_evnoRoOperationDetailsWriterAdapter.WriteRaw(TAB);
            m_evnoRoOperationDetailsWriterAdapter.Write(newValue);
            m_evnoRoOperationDetailsWriterAdapter.WriteLineRaw(string.Empty);
        }

        /// <summary>
        /// Writes each field as a new value with an empty old value. It numbers and counts each
        /// line, continuing from the current m_lineNumber.
        /// </summary>
        private void OutputNewRow(DmlLogOperation operation, Row newRow)
        {
            foreach (Field field in newRow)
            {
                OutputDetailsLine(operation, field, null, field);
                m_lineNumber++;
                m_recordDetailCounter++;
            }
        }

        /// <summary>
        /// The message goes into the script rather than the data files, so it shows only when the
        /// script is run.
        /// </summary>
        private void OutputNoRowsAvailableError(DmlLogOperation operation)
        {
            m_bulkWriter.WriteLine(string.Format(CultureInfo.CurrentCulture, ROW_NOT_AVAILABLE_FORMAT, operation.Lsn));
        }

        /// <summary>
        /// Writes each field as an old value with an empty new value, numbering and counting each
        /// line like OutputNewRow.
        /// </summary>
        private void OutputOldRow(DmlLogOperation operation, Row oldRow)
        {
            foreach (Field field in oldRow)
            {
                OutputDetailsLine(operation, field, field, null);
                m_lineNumber++;
                m_recordDetailCounter++;
            }
        }

        /// <summary>
        /// Writes one operation line, laid out in the same column order as the DDL variant. Table
        /// and schema fall back to "UNKNOWN" when the operation has no table. The parent object
        /// columns are always empty here.
        /// </summary>
        private void OutputOperationHeader(DmlLogOperation operation, Row row, Row clusteredIndexRow, bool rowReconstructed, bool rowPartiallyReconstructed, uint rowOrdinal)
        {
            var detailsLine = new StringBuilder();
            var tableName = "UNKNOWN";
            var schemaName = "UNKNOWN";

            if (operation.Table != null)
            {
                tableName = operation.Table.Name;
                schemaName = operation.Table.SchemaName;
            }
            
            // LSN
            detailsLine.Append(operation.Lsn.ToString());
            detailsLine.Append(TAB);

            // OPERATION
            if (ColumnIsIncluded(OutputColumn.Operation))
                detailsLine.Append(ExportVisitorHelpers.GetOperationTypeName(operation.OperationType));
            detailsLine.Append(TAB);

            // TABLE NAME
            detailsLine.Append(tableName);
            detailsLine.Append(TAB);

            // USER
            if (ColumnIsIncluded(OutputColumn.User))
                detailsLine.Append(operation.Transaction.UserName);
            detailsLine.Append(TAB);

            // TransID
            if (ColumnIsIncluded(OutputColumn.TransactionId))
                detailsLine.Append(operation.TransId);
            detailsLine.Append(TAB);

            // BEGIN TIME
            if (ColumnIsIncluded(OutputColumn.BeginTime))
                detailsLine.Append(m_formatter.FormatToRaw(operation.Transaction.BeginTime));
            detailsLine.Append(TAB);

            // END TIME
            if (ColumnIsIncluded(OutputColumn.EndTime))
                detailsLine.Append(m_formatter.FormatToRaw(operation.Transaction.EndTime));
            detailsLine.Append(TAB);

            // DESCRIPTION
            if (ColumnIsIncluded(OutputColumn.Description))
                detailsLine.Append(operation.Transaction.Description);
            detailsLine.Append(TAB);

            // ROW RECONSTRUCTED
            detailsLine.Append(ExportVisitorHelpers.BoolToBit(rowReconstructed));
            detailsLine.Append(TAB);

            // PAGE ID
            if (ColumnIsIncluded(OutputColumn.PageId))
                detailsLine.Append(operation.PageId);
            detailsLine.Append(TAB);

            // SLOT ID
            if (ColumnIsIncluded(OutputColumn.SlotId))
                detailsLine.Append(operation.SlotId);
            detailsLine.Append(TAB);

            // ID KEY
            detailsLine.Append(ExportVisitorHelpers.GetIdKey(operation.Table, row, clusteredIndexRow));
            detailsLine.Append(TAB);

            // SPID
            if (ColumnIsIncluded(OutputColumn.Spid))
                detailsLine.Append(operation.Transaction.Spid.ToString(CultureInfo.CurrentCulture));
            detailsLine.Append(TAB);

            // SERVER NAME
            detailsLine.Append(ServerName);
            detailsLine.Append(TAB);

            // DATABASE NAME
            detailsLine.Append(DatabaseName);
            detailsLine.Append(TAB);

            // STATE
            if (ColumnIsIncluded(OutputColumn.State))
                detailsLine.Append(ExportVisitorHelpers.GetTransactionStateName(operation.Transaction.State));
            detailsLine.Append(TAB);

            // SCHEMA
            if (ColumnIsIncluded(OutputColumn.AffectedObjectSchema))
                detailsLine.Append(schemaName);
            detailsLine.Append(TAB);

            // ROW PARTIALLY RECONSTRUCTED
            detailsLine.Append(ExportVisitorHelpers.BoolToBit(rowPartiallyReconstructed));
            detailsLine.Append(TAB);

            // ROW ORDINAL
            detailsLine.Append(rowOrdinal.ToString(CultureInfo.CurrentCulture));
            detailsLine.Append(TAB);

            // PARENT OBJECT SCHEMA
            detailsLine.Append(TAB);

            // PARENT OBJECT NAME
            detailsLine.Append(TAB);

            // PREVIOUS LSN
            if (ColumnIsIncluded(OutputColumn.PreviousLsn))
                detailsLine.Append(operation.PreviousOperationLsn);
            detailsLine.Append(TAB);

             // TRANSACTION DURATION
            if (ColumnIsIncluded(OutputColumn.TransactionDuration))
                detailsLine.Append(operation.Transaction.Duration.HasValue ? ExportVisitorHelpers.DoubleToString(operation.Transaction.Duration.Value.TotalMilliseconds) : "NULL");
            detailsLine.Append(TAB);

            m_evnoRoOperationWriterAdapter.WriteLineRaw(detailsLine.ToString());
            // Counts once per call. A three-row insert therefore adds 3 to the footer's operation
            // count.
            m_recordCounter++;
        }
    }
}
