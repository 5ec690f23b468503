/*
 * Writes log operations to a UTF-16 XML file as one output root element that holds an operation
 * element for each DDL operation, each inserted or deleted row, or each update. Open must run
 * first, because it creates the writer, the formatter and the adapter and writes the root's
 * attributes. After that, OutputHeader adds comments, each OutputOperation overload adds operation
 * elements, OutputFooter adds the footer and closes the root, and Close ends the document.
 * Attribute values are cleaned by RemoveInvalidXmlChars and filtered through the base class's
 * ColumnIsIncluded. Field values go through XmlTextWriterAdapter, which applies the XmlFormatter
 * and streams blobs in pieces.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Classes.Exporters
{
    public class XmlExportVisitor : LogExportVisitor
    {
        #region Constants

        #region Tags

        /// <summary>
        /// Element and attribute names used in the output; renaming any of them changes the
        /// produced file format.
        /// </summary>
        private const string OUTPUT_TAG = "output";

        private const string APPLICATION_ATTRIBUTE = "application";
        private const string VERSION_ATTRIBUTE = "version";
        private const string UNDER_EVALUATION_ATTRIBUTE = "under_evaluation";
        private const string TIME_ATTRIBUTE = "time";
        private const string SERVER_ATTRIBUTE = "server";
        private const string DATABASE_ATTRIBUTE = "database";

        private const string FOOTER_TAG = "footer";

        private const string OPERATION_TAG = "operation";

        private const string TYPE_ATTRIBUTE = "type";
        private const string AFFECTED_OBJECT_SCHEMA_ATTRIBUTE = "schema";
        private const string AFFECTED_OBJECT_NAME_ATTRIBUTE = "object";
        private const string PARENT_OBJECT_SCHEMA_ATTRIBUTE = "parent_schema";
        private const string PARENT_OBJECT_NAME_ATTRIBUTE = "parent_object";
        private const string USER_ATTRIBUTE = "user";
        private const string TRANS_ID_ATTRIBUTE = "trans_id";
        private const string TRANS_BEGIN_ATTRIBUTE = "trans_begin";
        private const string TRANS_END_ATTRIBUTE = "trans_end";
        private const string TRANS_DESCRIPTION_ATTRIBUTE = "trans_description";
        private const string TRANS_DURATION_ATTRIBUTE = "trans_duration";
        private const string RECONSTRUCTED_ATTRIBUTE = "reconstructed";
        private const string PARTIALLY_RECONSTRUCTED_ATTRIBUTE = "partially_reconstructed";
        private const string LSN_ATTRIBUTE = "lsn";
        private const string PAGE_ID_ATTRIBUTE = "page_id";
        private const string SLOT_ID_ATTRIBUTE = "slot_id";
        private const string PREVIOUS_LSN_ATTRIBUTE = "previous_lsn";
        private const string ID_KEY_ATTRIBUTE = "id_key";
        private const string SPID_ATTRIBUTE = "spid";
        private const string STATE_ATTRIBUTE = "state";
        private const string USER_ID_OR_SID_ATTRIBUTE = "user_id_or_sid";
        private const string LOGON_TIME_ATTRIBUTE = "logon_time";
        private const string ROW_ORDINAL_ATTRIBUTE = "row_ordinal";

        private const string COLUMN_TAG = "column";
        private const string OLD_VALUE_TAG = "old_value";
        private const string NEW_VALUE_TAG = "new_value";
        private const string NULL_ATTRIBUTE = "null";

        private const string NAME_ATTRIBUTE = "name";
        private const string CLUSTERED_KEY_TAG = "clustered_key";

        private const string DDL_DETAILS_TAG = "ddl_details";
        private const string PREVIOUS_STATE_SCRIPT_TAG = "previous_state_script";
        private const string SUBSEQUENT_STATE_SCRIPT_TAG = "subsequent_state_script";

        #endregion Tags

        /// <summary>
        /// Both messages are written as XML comments inside an operation element, in place of row
        /// data.
        /// </summary>
        private const string FAILED_CHANGE_HISTORY_MESSAGE = "RECORD CHANGE HISTORY COULD NOT BE RECONSTRUCTED";
        private const string ROW_NOT_AVAILABLE_MESSAGE = "ROW DATA NOT AVAILABLE";

        #endregion Constants

        #region Member Variables

        /// <summary>
        /// Open sets these fields: CreateFormatter fills m_formatter, and Open builds m_writer and
        /// m_writerAdapter around it; Close sets m_writer back to null.
        /// </summary>
        protected XmlFormatter m_formatter;
        protected DateTime m_startTime;
        protected XmlTextWriter m_writer;
        protected XmlTextWriterAdapter m_writerAdapter;

        #endregion Member Variables

        #region Public Methods

        /// <summary>
        /// The start time is taken once here and reused for the root time attribute, the header
        /// comment, the footer time attribute and the finish comment, so all four show the same
        /// instant.
        /// </summary>
        public XmlExportVisitor(string fileName, bool isServerUnderEvaluation, ExportVisitorColumns includedColumns) :
            base(fileName, isServerUnderEvaluation, includedColumns)
        {
            m_startTime = DateTime.Now;
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Constant answers: this exporter reports neither state-only mode and asks for forward
        /// visiting.
        /// </summary>
        public override bool ExportOnlyStateAfterOperation
        {
            get { return false; }
        }

        public override bool ExportOnlyStateBeforeOperation
        {
            get { return false; }
        }

        public override bool ForwardVisiting
        {
            get { return true; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Does nothing once m_writer is null, so repeated calls are harmless. The END OF FILE
        /// comment follows the root that OutputFooter normally closes, and WriteEndDocument then
        /// closes any elements still open, for example when no footer was written.
        /// </summary>
        public override void Close( bool closing )
        {
            if( m_writer != null )
            {
                m_writer.WriteComment("END OF FILE");
                m_writer.WriteEndDocument();

                m_writer.Flush();
                m_writer.Close();
                m_writer = null;
            }
        }

        /// <summary>
        /// Order matters here. The formatter must exist before the adapter is built and before
        /// WriteStateStartElementAttributes formats the start time. All root attributes must also
        /// follow WriteStartElement directly, because XmlTextWriter accepts no attribute once a
        /// comment or child has been written.
        /// </summary>
        public override void Open( bool append )
        {
            m_writer = new XmlTextWriter(FileName, Encoding.Unicode);

            CreateFormatter();
            m_writerAdapter = new XmlTextWriterAdapter(m_writer, m_formatter);

            m_writer.Formatting = Formatting.Indented;
            m_writer.WriteStartDocument();

            m_writer.WriteStartElement(OUTPUT_TAG);

            // Derived classes can change the root's leading attributes here; they are written
            // before server, database and under_evaluation.
            WriteStateStartElementAttributes();

            WriteAttribute(SERVER_ATTRIBUTE, ServerName);
            WriteAttribute(DATABASE_ATTRIBUTE, DatabaseName);
            WriteAttribute(UNDER_EVALUATION_ATTRIBUTE, ExportVisitorHelpers.BoolToBit(IsServerUnderEvaluation));
        }

        /// <summary>
        /// Overridable hook whose result is used by the adapter and for every timestamp, so it must
        /// leave m_formatter non-null.
        /// </summary>
        protected virtual void CreateFormatter()
        {
            m_formatter = new XmlFormatter();
        }

        /// <summary>
        /// Writes application, version and the start time on the root element, formatting the time
        /// through m_formatter.
        /// </summary>
        protected virtual void WriteStateStartElementAttributes()
        {
            WriteAttribute(APPLICATION_ATTRIBUTE, ApplicationFeatures.ProductNameAndVersion);
            WriteAttribute(VERSION_ATTRIBUTE, CoreEngineer.Version);
            WriteAttribute(TIME_ATTRIBUTE, m_formatter.FormatToRaw(m_startTime));
        }

        /// <summary>
        /// Nothing happens if Open was not called, and any exception is swallowed so that a footer
        /// failure does not propagate.
        /// </summary>
        public override void OutputFooter()
        {
            try
            {
                if (m_writer != null && m_formatter != null)
                {
                    m_writer.WriteStartElement(FOOTER_TAG);

                    WriteAttribute(TIME_ATTRIBUTE, m_formatter.FormatToRaw(m_startTime));

                    // This first WriteEndElement closes the footer element.
                    m_writer.WriteEndElement();

                    // The FINISHED ON comment shows m_startTime, the same value as the root's time
                    // attribute.
                    m_writer.WriteComment(string.Format(CultureInfo.InvariantCulture, "FINISHED ON {0}", m_formatter.FormatToRaw(m_startTime)));
                    // This second WriteEndElement closes the output root, so no operation can be
                    // written inside it afterwards.
                    m_writer.WriteEndElement();


                    m_writer.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Must run after Open, since it uses m_writer and m_formatter. Its comments close the
        /// root's start tag, so no more root attributes can be added after it.
        /// </summary>
        public override void OutputHeader()
        {
            m_writer.Formatting = Formatting.Indented;
            m_writer.WriteComment("CREATED WITH " + ApplicationFeatures.ProductNameAndVersion + " ON " + m_formatter.FormatToRaw(m_startTime));

            // The evaluation warning is written only as XML comments; nothing in this method
            // limits which operations are exported.
            if( IsServerUnderEvaluation )
            {
                m_writer.WriteComment("'********************************************************************************************************'");
                m_writer.WriteComment("'WARNING: " + ApplicationFeatures.ProductNameAndVersion + " is under evaluation on this server and only every 10th operation has been exported.'");
                m_writer.WriteComment("'********************************************************************************************************'");
                m_writer.WriteComment("");
            }
        }

        /// <summary>
        /// Writes one operation element whose attributes are filtered by the included columns, then
        /// a ddl_details child, then closes the element. Unlike the row operations it has no
        /// reconstructed, id_key or row_ordinal attributes.
        /// </summary>
        protected override void OutputOperation(DdlLogOperation operation)
        {
            m_writer.WriteStartElement(OPERATION_TAG);

            // Operation
            WriteAttributeIfIncluded(OutputColumn.Lsn, LSN_ATTRIBUTE, operation.Lsn);
            WriteAttributeIfIncluded(OutputColumn.PreviousLsn, PREVIOUS_LSN_ATTRIBUTE, operation.PreviousOperationLsn);
            WriteAttributeIfIncluded(OutputColumn.Operation, TYPE_ATTRIBUTE, operation.Name);
            WriteAttributeIfIncluded(OutputColumn.AffectedObjectSchema, AFFECTED_OBJECT_SCHEMA_ATTRIBUTE, operation.AffectedObjectSchema);
            WriteAttributeIfIncluded(OutputColumn.AffectedObjectName, AFFECTED_OBJECT_NAME_ATTRIBUTE, operation.AffectedObjectName);
            WriteAttributeIfIncluded(OutputColumn.ParentObjectSchema, PARENT_OBJECT_SCHEMA_ATTRIBUTE, operation.ParentObjectSchema);
            WriteAttributeIfIncluded(OutputColumn.ParentObjectName, PARENT_OBJECT_NAME_ATTRIBUTE, operation.ParentObjectName);
            WriteAttributeIfIncluded(OutputColumn.User, USER_ATTRIBUTE, operation.Transaction.UserName);
            WriteAttributeIfIncluded(OutputColumn.TransactionId, TRANS_ID_ATTRIBUTE, operation.TransId);
            // Times are formatted before inclusion is checked, so the formatting runs even when
            // the column is filtered out.
            WriteAttributeIfIncluded(OutputColumn.BeginTime, TRANS_BEGIN_ATTRIBUTE, m_formatter.FormatToRaw(operation.Transaction.BeginTime));
            WriteAttributeIfIncluded(OutputColumn.EndTime, TRANS_END_ATTRIBUTE, m_formatter.FormatToRaw(operation.Transaction.EndTime));
            WriteAttributeIfIncluded(OutputColumn.Description, TRANS_DESCRIPTION_ATTRIBUTE, operation.Transaction.Description);
            WriteAttributeIfIncluded(OutputColumn.TransactionDuration, TRANS_DURATION_ATTRIBUTE, operation.Transaction.Duration);
            WriteAttributeIfIncluded(OutputColumn.Spid, SPID_ATTRIBUTE, operation.Transaction.Spid);
            WriteAttributeIfIncluded(OutputColumn.State, STATE_ATTRIBUTE, ExportVisitorHelpers.GetTransactionStateName(operation.Transaction.State));
            WriteAttributeIfIncluded(OutputColumn.UserIdOrSid, USER_ID_OR_SID_ATTRIBUTE, operation.Transaction.UserIdSid);

            OutputDdlDetails(operation);
            OutputOperationFooter();
        }

        /// <summary>
        /// Inserts and deletes share one path, which writes a separate operation element for each
        /// row.
        /// </summary>
        protected override void OutputOperation(InsertRowOperation operation)
        {
            OutputInsertDeleteOperation(operation);
        }

        protected override void OutputOperation(DeleteRowOperation operation)
        {
            OutputInsertDeleteOperation(operation);
        }

        /// <summary>
        /// If either row state is missing or invalid, the header is written without a row, with
        /// reconstructed=0 and a comment saying reconstruction failed. Otherwise RowAfter supplies
        /// the id_key and the partial flag comes from the operation.
        /// </summary>
        protected override void OutputOperation(UpdateRowOperation operation)
        {
            if( operation.RowAfter == null ||
                operation.RowBefore == null ||
                !operation.RowAfter.IsValid ||
                !operation.RowBefore.IsValid )
            {
                OutputOperationHeader(operation, null, operation.ClusteredKey, false, false, 1);
                m_writer.WriteComment(FAILED_CHANGE_HISTORY_MESSAGE);
            }
            else
            {
                OutputOperationHeader(operation, operation.RowAfter, operation.ClusteredKey, true, operation.PartiallyReconstructed, 1);
            }

            // The clustered key is written on its own validity, so even a failed update shows it
            // when the key is valid.
            if( operation.ClusteredKey != null &&
                operation.ClusteredKey.IsValid )
            {
                m_writer.WriteStartElement(CLUSTERED_KEY_TAG);
                OutputRow(operation.ClusteredKey, operation);
                m_writer.WriteEndElement();
            }

            if( operation.RowBefore != null &&
                operation.RowAfter != null &&
                operation.RowAfter.IsValid &&
                operation.RowBefore.IsValid )
            {
                // Each changed column is named and typed after its new value when that Field
                // exists, and after the old value otherwise.
                foreach( UpdatedField updatedField in GetUpdatedFieldsToOutput(operation) )
                {
                    Field field = (updatedField.m_newValue != null) ? updatedField.m_newValue : updatedField.m_oldValue;
                    OutputColumnChange(field, updatedField.m_oldValue, updatedField.m_newValue);
                }
            }

            OutputOperationFooter();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// The null attribute must precede the value, because writing text content makes
        /// XmlTextWriter close the start tag. A null reference and a Field whose IsNull is set are
        /// both written as null=1 with empty content.
        /// </summary>
        private void OutputColumnChange( Field field, Field oldValue, Field newValue )
        {
            m_writer.WriteStartElement(COLUMN_TAG);

            WriteAttribute(NAME_ATTRIBUTE, field.Name);
            WriteAttribute(TYPE_ATTRIBUTE, field.FullTypeDeclaration);
            m_writer.WriteStartElement(OLD_VALUE_TAG);
            if( oldValue != null && !oldValue.IsNull )
            {
                WriteAttribute(NULL_ATTRIBUTE, 0);
                m_writerAdapter.Write(oldValue);
            }
            else
            {
                WriteAttribute(NULL_ATTRIBUTE, 1);
            }
            m_writer.WriteEndElement();

            m_writer.WriteStartElement(NEW_VALUE_TAG);
            if( newValue != null && !newValue.IsNull )
            {
                WriteAttribute(NULL_ATTRIBUTE, 0);
                m_writerAdapter.Write(newValue);
            }
            else
            {
                WriteAttribute(NULL_ATTRIBUTE, 1);
            }
            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Both scripts are formatted first; with XmlFormatter a null script becomes an empty
        /// element. WriteElementString escapes markup characters in the script text.
        /// </summary>
        private void OutputDdlDetails( DdlLogOperation operation )
        {
            m_writer.WriteStartElement(DDL_DETAILS_TAG);

            var previousStateScript = m_formatter.FormatToRaw(operation.PreviousStateScript);
            m_writer.WriteElementString(PREVIOUS_STATE_SCRIPT_TAG, previousStateScript);

            var subsequentStateScript = m_formatter.FormatToRaw(operation.SubsequentStateScript);
            m_writer.WriteElementString(SUBSEQUENT_STATE_SCRIPT_TAG, subsequentStateScript);

            m_writer.WriteEndElement();
            m_writer.Flush();
        }

        /// <summary>
        /// Outputs the given operation (INSERT or DELETE) and row.
        /// </summary>
        /// <param name="operation">The operation to be output.</param>
        private void OutputInsertDeleteOperation( InsertDeleteRowOperation operation )
        {
            // An operation with no rows still yields one operation element, written by
            // OutputNoRowsAvailableError.
            if( operation.RowCount == 0 )
            {
                OutputNoRowsAvailableError(operation);
            }
            else
            {
                // Ordinals count from 1 within each operation, so three rows produce elements with
                // row_ordinal 1, 2 and 3.
                uint rowOrdinal = 1;

                foreach( Row row in operation )
                {
                    // No clustered key row is passed for inserts and deletes, so GetIdKey receives
                    // only the table and the row.
                    Row clusteredIndexRow = null;

                    OutputOperationHeader(operation, row, clusteredIndexRow, true, false, rowOrdinal++);

                    // An invalid row keeps its operation element but gets no column children.
                    if( row.IsValid )
                    {
                        OutputRow(row, operation);
                    }

                    OutputOperationFooter();
                }
            }
        }

        /// <summary>
        /// Writes a header with reconstructed=0, partially_reconstructed=0 and row_ordinal 1, puts
        /// a comment where the row data would go, and closes the element.
        /// </summary>
        private void OutputNoRowsAvailableError( DmlLogOperation operation )
        {
            OutputOperationHeader(operation, null, null, false, false, 1);

            m_writer.WriteComment(ROW_NOT_AVAILABLE_MESSAGE);

            OutputOperationFooter();
        }

        /// <summary>
        /// Closes the element opened by OutputOperationHeader or by the DDL OutputOperation. Each
        /// opening needs exactly one matching call, or later operations nest inside the unclosed
        /// one.
        /// </summary>
        protected void OutputOperationFooter()
        {
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Opens the operation element and writes only its attributes; the caller adds the children
        /// and must call OutputOperationFooter. The reconstructed, partially_reconstructed, id_key
        /// and row_ordinal attributes ignore the included-column filter and are always written.
        /// </summary>
        private void OutputOperationHeader( DmlLogOperation operation, Row row, Row clusteredIndexRow, bool rowReconstructed, bool rowPartiallyReconstructed, uint rowOrdinal )
        {
            m_writer.WriteStartElement(OPERATION_TAG);

            // Operation
            WriteAttributeIfIncluded(OutputColumn.Lsn, LSN_ATTRIBUTE, operation.Lsn);
            WriteAttributeIfIncluded(OutputColumn.PreviousLsn, PREVIOUS_LSN_ATTRIBUTE, operation.PreviousOperationLsn);
            WriteAttributeIfIncluded(OutputColumn.Operation, TYPE_ATTRIBUTE, ExportVisitorHelpers.GetOperationTypeName(operation.OperationType));
            WriteAttributeIfIncluded(OutputColumn.AffectedObjectSchema, AFFECTED_OBJECT_SCHEMA_ATTRIBUTE, operation.Table.SchemaName);
            WriteAttributeIfIncluded(OutputColumn.AffectedObjectName, AFFECTED_OBJECT_NAME_ATTRIBUTE, operation.Table.Name);
            WriteAttributeIfIncluded(OutputColumn.User, USER_ATTRIBUTE, operation.Transaction.UserName);
            WriteAttributeIfIncluded(OutputColumn.TransactionId, TRANS_ID_ATTRIBUTE, operation.TransId);
            WriteAttributeIfIncluded(OutputColumn.BeginTime, TRANS_BEGIN_ATTRIBUTE, m_formatter.FormatToRaw(operation.Transaction.BeginTime));
            WriteAttributeIfIncluded(OutputColumn.EndTime, TRANS_END_ATTRIBUTE, m_formatter.FormatToRaw(operation.Transaction.EndTime));
            WriteAttributeIfIncluded(OutputColumn.Description, TRANS_DESCRIPTION_ATTRIBUTE, operation.Transaction.Description);
            WriteAttributeIfIncluded(OutputColumn.TransactionDuration, TRANS_DURATION_ATTRIBUTE, operation.Transaction.Duration);
            WriteAttribute(RECONSTRUCTED_ATTRIBUTE, ExportVisitorHelpers.BoolToBit(rowReconstructed));
            WriteAttribute(PARTIALLY_RECONSTRUCTED_ATTRIBUTE, ExportVisitorHelpers.BoolToBit(rowPartiallyReconstructed));

            WriteAttributeIfIncluded(OutputColumn.PageId, PAGE_ID_ATTRIBUTE, operation.PageId);
            WriteAttributeIfIncluded(OutputColumn.SlotId, SLOT_ID_ATTRIBUTE, operation.SlotId);

            WriteAttribute(ID_KEY_ATTRIBUTE, ExportVisitorHelpers.GetIdKey(operation.Table, row, clusteredIndexRow));
            WriteAttributeIfIncluded(OutputColumn.Spid, SPID_ATTRIBUTE, operation.Transaction.Spid);
            WriteAttributeIfIncluded(OutputColumn.State, STATE_ATTRIBUTE, ExportVisitorHelpers.GetTransactionStateName(operation.Transaction.State));
            WriteAttributeIfIncluded(OutputColumn.UserIdOrSid, USER_ID_OR_SID_ATTRIBUTE, operation.Transaction.UserIdSid);
            WriteAttribute(ROW_ORDINAL_ATTRIBUTE, rowOrdinal);

            // Flushing after every header pushes the operation's start tag to the file before its
            // columns are written.
            m_writer.Flush();
        }

        /// <summary>
        /// Writes nothing when the operation has no table. Each field becomes a column element with
        /// name, type and a null flag, and non-null values go through the adapter, which streams
        /// blobs in pieces.
        /// </summary>
        private void OutputRow( Row row, DmlLogOperation operation )
        {
            if( operation.Table == null )
            {
                return;
            }

            foreach( Field field in row )
            {
                m_writer.WriteStartElement(COLUMN_TAG);
                WriteAttribute(NAME_ATTRIBUTE, field.Name);
                WriteAttribute(TYPE_ATTRIBUTE, field.FullTypeDeclaration);

                if( !field.IsNull )
                {
                    WriteAttribute(NULL_ATTRIBUTE, 0);
                    m_writerAdapter.Write(field);
                }
                else
                {
                    WriteAttribute(NULL_ATTRIBUTE, 1);
                }

                m_writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Drops every character that XmlConvert.IsXmlChar rejects. Null or empty input gives an
        /// empty string, and text with no invalid character comes back as the same instance, with
        /// no allocation.
        /// </summary>
        public static string RemoveInvalidXmlChars( string text )
        {
            if( string.IsNullOrEmpty(text) )
            {
                return "";
            }

            // Null value returned if no changes to be made
            StringBuilder sb = null;

            // Loop over characters and set aside valid ones
            for( int i = 0; i < text.Length; i++ )
            {
                char current = text[i];

                if( XmlConvert.IsXmlChar(current) )
                {
                    // Until an invalid character is seen, sb is null and valid characters are left
                    // in place, to be copied later as part of the prefix.
                    sb?.Append(current);
                }
                else if( sb == null )
                {
                    // Changes are to be made, so allocate and record valid section
                    sb = new StringBuilder();
                    // On the first invalid character, the valid prefix is copied and the bad
                    // character is skipped. For example, for "ab", then U+0001, then "c", i is 2,
                    // so "ab" is copied and "c" is appended later, giving "abc".
                    sb.Append(text.Substring(0, i));
                }
            }

            return sb?.ToString() ?? text;
        }

        /// <summary>
        /// Blank names are skipped, and a null value gives an empty attribute. Any writer
        /// exception, such as adding an attribute after content has closed the start tag, is logged
        /// as a warning and swallowed; failures of the logging itself are ignored too.
        /// </summary>
        protected void WriteAttribute( string name, object value )
        {
            if( string.IsNullOrWhiteSpace(name) )
            {
                return;
            }

            try
            {
                if( value == null )
                {
                    m_writer.WriteAttributeString(name, "");
                }
                else
                {
                    m_writer.WriteAttributeString(name, RemoveInvalidXmlChars(value.ToString()));
                }
            }
            catch( Exception ex )
            {
                try
                {
                    Common.Logging.Logger.Warning(string.Format("Error writing attribute '{0}': {1}", name, ex));
                    Common.Logging.Logger.Warning(string.Format("\t Attribute value: {0}", value));
                }
                catch( Exception )
                {
                }
            }
        }

        /// <summary>
        /// Excluded columns produce no attribute at all, rather than an empty one.
        /// </summary>
        protected void WriteAttributeIfIncluded( OutputColumn column, string name, object value )
        {
            if( ColumnIsIncluded(column) )
            {
                WriteAttribute(name, value);
            }
        }

        #endregion Private Methods
    }
}
