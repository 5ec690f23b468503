namespace SelsaRen.Log.Classes.Exporters
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using SelsaRen.Engine;
    using SelsaRen.Common.DdlAuditing.Operations;

    /// <summary>
    /// Generates SQL script to insert data into before/after views.
    /// </summary>
    public class BeforeAfterSqlExportVisitor : SqlTextExportVisitor
    {
        /// <summary>
        /// Script that is output to the insert script if the database that these operations are from
        /// is not yet registered in the export table. It is formatted with the table name,
        /// server name, database name and database string hash
        /// </summary>
        const string DATABASE_INSERT_SCRIPT =
            "IF NOT EXISTS (SELECT * FROM {0}_BEFORE_AFTER_DATABASE WHERE [SERVER] = '{1}' AND [DATABASE] = '{2}')\r\n" +
            "BEGIN\r\n" +
            "\tINSERT INTO {0}_BEFORE_AFTER_DATABASE VALUES({3}, '{1}', '{2}');\r\n" +
            "END";

        /// <summary>
        /// Minimum line number for any logical operation detail line
        /// </summary>
        const int LINE_NO_START = 1;

        /// <summary>
        /// Minimim row ordinal value
        /// </summary>
        const int ROW_ORDINAL_START = 1;

        /// <summary>
        /// The line that separates the script matter from the header in the export script.
        /// </summary>
        const string SCRIPT_HEADER_LINE = "-- '********************************************************************************************************'";

        /// <summary>
        /// Hash of the server name+database name string, the database key of every operation and
        /// detail row and of the database row. It is taken when written, once the names are set,
        /// and is the same in every run, so rows from separate runs join the same database row.
        /// </summary>
        int DatabaseStringHash
        {
            get { return ExportVisitorHelpers.GetStableHash( ServerName + DatabaseName ); }
        }

        /// <summary>
        /// Set to a formatter that outputs data that is not specially formatted for any output
        /// language on Open
        /// </summary>
        protected SqlFormatter m_formatter;

        /// <summary>
        /// Constructor
        /// </summary>
        public BeforeAfterSqlExportVisitor( string fileName, bool isServerUnderEvaluation )
            : base( fileName, isServerUnderEvaluation, null )
        {                        
        }

        /// <summary>
        /// Specifies that only the operation's state after it has been executed should be exported
        /// </summary>
        public override bool ExportOnlyStateAfterOperation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Specifies that only the operation's state before it has been executed should be exported
        /// </summary>
        public override bool ExportOnlyStateBeforeOperation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Specifies whether operations are visited forward from the start of the operation
        /// sequence
        /// </summary>
        public override bool ForwardVisiting
        {
            get
            {
                return true;
            }
        }        

        /// <summary>
        /// Opens the output files
        /// </summary>
        public override void Open( bool append )
        {
            m_formatter = new SqlFormatter();
            // The append argument is ignored here. The script is always overwritten, because it
            // carries its own DDL and database registration header.
            SetTextWriterAndFormatter( StreamWriterCreator.Create( FileName, false,
                               Encoding.Unicode ), m_formatter );
        }

        /// <summary>
        /// Writes the file footer
        /// </summary>
        public override void OutputFooter()
        {
            FlushStreamWriter();
        }

        /// <summary>
        /// Writes the header
        /// </summary>
        public override void OutputHeader()
        {
            DateTime currentTime = DateTime.Now;

            // Output header and script
            WriteLineRaw( "--\tCREATED WITH " + ApplicationFeatures.ProductNameAndVersion +
                " ON " + m_formatter.FormatToRaw( currentTime ) );
            WriteEmptyLineRaw();                        

            if ( IsServerUnderEvaluation )
            {
                WriteLineRaw( SCRIPT_HEADER_LINE );
                WriteLineRaw( "--\t'WARNING: " + ApplicationFeatures.ProductNameAndVersion +
                    " is under evaluation on this server and only every 10th operation has been exported.'" );
                WriteLineRaw( SCRIPT_HEADER_LINE );
                WriteEmptyLineRaw();
            }

            // GO splits the script into batches. The table DDL has to be in a batch of its own,
            // before the inserts that use those tables.
            WriteLineRaw( string.Format( ExportVisitorHelpers.BeforeAfterDdl, m_companyName ) );
            WriteGo();
            WriteEmptyLineRaw();            

            // Single quotes in the names are doubled so that they stay inside the SQL literals. A
            // null name is registered as an empty string.
            WriteLineRaw( string.Format( DATABASE_INSERT_SCRIPT, m_companyName,
                ( ServerName ?? string.Empty ).Replace( "'", "''" ),
                ( DatabaseName ?? string.Empty ).Replace( "'", "''" ), DatabaseStringHash ) );
            WriteGo();
            WriteEmptyLineRaw();

            // SET NOCOUNT ON stops the script from printing a row-count message for every INSERT.
            WriteLineRaw( "SET NOCOUNT ON" );
            WriteGo();
            WriteEmptyLineRaw();
        }

        /// <summary>
        /// Outputs the module notice that specifies that row data is not available for an operation
        /// </summary>
        /// <param name="operation">The operation that has no data</param>
        protected virtual void OutputNoRowsAvailableError( DmlLogOperation operation )
        {
            WriteLineRaw( string.Format( "PRINT 'ROW DATA NOT AVAILABLE FOR {0}'",
                operation.Lsn ) );
        }

        /// <summary>
        /// Overridden to output an insert operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        protected override void OutputOperation( InsertRowOperation operation )
        {
            OutputInsertDeleteOperation( operation, true );
        }

        /// <summary>
        /// Overridden to output an update operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        protected override void OutputOperation( UpdateRowOperation operation )
        {
            bool rowReconstructed = operation.RowAfter != null && operation.RowBefore != null &&
                operation.RowAfter.IsValid && operation.RowBefore.IsValid;

            // The operation row is written even when the row images are missing, with the
            // reconstructed flag set to 0, so that the operation is still on record.
            OutputOperationHeader( operation, rowReconstructed );

            // Key lines and changed-field lines both number from 1 under the same LSN and row
            // ordinal, and they are told apart by the primary-key flag.
            OutputClusteredKey( operation );

            if ( !rowReconstructed )
            {
                // Can't output updated values => output notice and return
                WriteLineRaw( string.Format( "PRINT 'RECORD CHANGE HISTORY COULD NOT BE RECONSTRUCTED FOR {0}'",
                    operation.Lsn ) );
                // This return skips OutputOperationFooter, so no GO is written for this operation.
                // Its INSERTs stay in the same batch as whatever operation comes next.
                return;
            }

            // Get updated fields to output
            List<UpdatedField> updatedFields = GetUpdatedFieldsToOutput( operation );

            // Output one line in the details per field
            uint lineNumber = LINE_NO_START;

            foreach ( UpdatedField updatedField in updatedFields )
            {
                Field field = ( updatedField.m_newValue != null ) ? updatedField.m_newValue :
                    updatedField.m_oldValue;

                // Fields that have neither an old nor a new value are skipped and do not use up a
                // line number.
                string fieldName = ( field != null ) ? field.Name : string.Empty;

                if ( field != null )
                {
                    OutputDetailsLine( operation.Lsn, fieldName, ROW_ORDINAL_START, lineNumber,
                        false, updatedField.m_oldValue, updatedField.m_newValue );
                    lineNumber++;
                }
            }

            // Need footer here to go out
            OutputOperationFooter();
        }

        /// <summary>
        /// Overridden to output a delete operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        protected override void OutputOperation( DeleteRowOperation operation )
        {
            OutputInsertDeleteOperation( operation, false );
        }

        /// <summary>
        /// Overridden to output a DDL operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        /// <remarks>Does nothing</remarks>
        protected override void OutputOperation( DdlLogOperation operation )
        {
            // Not dependent on DDL
        }

        /// <summary>
        /// Outputs a clustered key
        /// </summary>
        /// <param name="operation">The operation that the clustered key is from</param>
        private void OutputClusteredKey( UpdateRowOperation operation )
        {
            if ( operation.ClusteredKey == null || !operation.ClusteredKey.IsValid )
            {
                return;
            }

            uint lineNumber = LINE_NO_START;

            foreach ( Field field in operation.ClusteredKey )
            {
                OutputDetailsLine( operation.Lsn, field.Name, ROW_ORDINAL_START, lineNumber, true, field, null );
                lineNumber++;
            }
        }

        /// <summary>
        /// Outputs a line that should go in the details table
        /// </summary>
        /// <param name="lsn">The LSN of the operation</param>
        /// <param name="fieldName">The name of the field that is updated</param>
        /// <param name="rowOrdinal">The ordinal of the row that is updated</param>
        /// <param name="lineNumber">The line ordinal in the whole script</param>
        /// <param name="isPrimaryKey">Specifies whether the field is part of the primary key</param>
        /// <param name="oldValue">The old value of the field. 
        /// If the old value is not to be saved, use null.</param>
        /// <param name="newValue">The new value of the field.
        /// If the new value is not to be saved, use null.</param>
        private void OutputDetailsLine( Lsn lsn, string fieldName, uint rowOrdinal, uint lineNumber,
            bool isPrimaryKey, Field oldValue, Field newValue )
        {
            // Every value goes through the formatter, which renders it as an SQL literal. The
            // values must follow the column order of _BEFORE_AFTER_DETAIL.
            WriteRaw( "INSERT INTO " + m_companyName + "_BEFORE_AFTER_DETAIL VALUES(" +
                m_formatter.FormatToRaw( lsn ) + ", " +
                m_formatter.FormatToRaw( DatabaseStringHash ) + ", " +
                m_formatter.FormatToRaw( rowOrdinal ) + ", " +
                m_formatter.FormatToRaw( lineNumber ) + ", " +
                m_formatter.FormatToRaw( isPrimaryKey ) + ", " +
                m_formatter.FormatToRaw( fieldName ) + ", " +
                m_formatter.FormatToRaw( oldValue ) + ", " +
                m_formatter.FormatToRaw( newValue ) + ");\r\n" );   
        }

        /// <summary>
        /// Outputs an insert or delete operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        /// <param name="isInsert">Specifies whether the operation is an insert</param>
        private void OutputInsertDeleteOperation( InsertDeleteRowOperation operation, bool isInsert )
        {
            // With no rows, one operation INSERT is written, flagged as not reconstructed,
            // followed by a PRINT notice.
            if ( operation.RowCount == 0 )
            {
                // No rows only output this once
                OutputOperationHeader( operation, false );
                OutputNoRowsAvailableError( operation );
                OutputOperationFooter();
                return;
            }

            // Loop rows
            uint rowOrdinal = ROW_ORDINAL_START;

            foreach ( Row row in operation )
            {
                // A row that is null or invalid gets a header flagged 0 and no detail lines, but
                // it still uses up a row ordinal. This keeps the ordinals aligned with the row
                // positions.
                bool rowValid = ( row != null && row.IsValid );

                OutputOperationHeader( operation, rowValid );

                if ( rowValid )
                {
                    uint lineNumber = LINE_NO_START;

                    foreach ( Field field in row )
                    {
                        Field oldValue = ( isInsert ) ? ( null ) : ( field );
                        Field newValue = ( isInsert ) ? ( field ) : ( null );

                        OutputDetailsLine( operation.Lsn, field.Name, rowOrdinal, lineNumber, false, oldValue, newValue );

                        lineNumber++;
                    }                    
                }

                rowOrdinal++;
            }

            // Output the operation footer
            OutputOperationFooter();
        }

        /// <summary>
        /// Outputs an operation footer
        /// </summary>
        private void OutputOperationFooter()
        {
            WriteGo();
        }

        /// <summary>
        /// Outputs an operation header
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <param name="rowReconstructed">Specifies whether the row could be reconstructed</param>
        private void OutputOperationHeader( DmlLogOperation operation, bool rowReconstructed )
        {
            string tableName = "UNKNOWN";
            string schemaName = "UNKNOWN";

            if ( operation.Table != null )
            {
                tableName = operation.Table.Name;
                schemaName = operation.Table.SchemaName;
            }

            // Output the operation header
            WriteLineRaw( "INSERT INTO " + m_companyName + "_BEFORE_AFTER_OPERATION VALUES(" +                 
                m_formatter.FormatToRaw( operation.Lsn ) + ", " +
                m_formatter.FormatToRaw( DatabaseStringHash ) + ", " +
                ( operation.Transaction.BeginTime.HasValue ? m_formatter.FormatToRaw( ExportVisitorHelpers.DateToSqlString( operation.Transaction.BeginTime.Value ) ) : "NULL" ) + ", " +
                m_formatter.FormatToRaw( ExportVisitorHelpers.GetOperationTypeName( operation.OperationType ) ) + ", " +
                m_formatter.FormatToRaw( schemaName ) + ", " +
                m_formatter.FormatToRaw( tableName ) + ", " +
                m_formatter.FormatToRaw( operation.Transaction.UserName ) + ", " +
                ( operation.Transaction.Duration.HasValue ?
                    m_formatter.FormatToRaw( operation.Transaction.Duration.Value.TotalMilliseconds )
                    : "NULL" ) + ", " +
                m_formatter.FormatToRaw( rowReconstructed ) + ");" );
        }
    }
}
