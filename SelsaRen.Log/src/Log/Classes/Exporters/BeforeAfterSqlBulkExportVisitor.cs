namespace SelsaRen.Log.Classes.Exporters
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Globalization;
    using SelsaRen.Engine;
    using SelsaRen.Common.DdlAuditing.Operations;

    /// <summary>
    /// Exports operations for use with BULK loading
    /// </summary>
    public class BeforeAfterSqlBulkExportVisitor : LogExportVisitor
    {
        /// <summary>
        /// Script that is always output at the end of the insert script. Must be formatted
        /// with the name of the table, then operation file name, then details.
        /// </summary>
        const string BULK_SCRIPT =
            "BULK INSERT {0}_BEFORE_AFTER_OPERATION\r\n" +
            "\tFROM '{1}'\r\n" +
            "\tWITH(DATAFILETYPE = 'widechar')\r\n\r\n" +
            "BULK INSERT {0}_BEFORE_AFTER_DETAIL\r\n\tFROM '{2}'\r\n\tWITH(DATAFILETYPE = 'widechar')\r\nGO\r\n";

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
        const uint LINE_NO_START = 1;

        /// <summary>
        /// Module notice that output when the row history cannot be reconstructed
        /// </summary>
        const string RECORD_HISTORY_NOT_RECONSTRUCTED_FORMAT =
            "PRINT 'RECORD CHANGE HISTORY COULD NOT BE RECONSTRUCTED FOR {0}'";

        /// <summary>
        /// The module notice that is output where row data is not available for a logical operation
        /// </summary>
        const string ROW_NOT_AVAILABLE_FORMAT = "PRINT 'ROW DATA NOT AVAILABLE FOR {0}'";

        /// <summary>
        /// Minimim row ordinal value
        /// </summary>
        const uint ROW_ORDINAL_START = 1;

        /// <summary>
        /// The line that separates the script matter from the header in the export script.
        /// </summary>
        const string SCRIPT_HEADER_LINE = "-- '********************************************************************************************************'";

        /// <summary>
        /// The tab character
        /// </summary>
        const string TAB = "\t";

        /// <summary>
        /// Set to the bulk insert scripts writer on Open
        /// </summary>
        private System.IO.TextWriter m_bulkWriter;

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
        /// Name of the file where details are exported
        /// </summary>
        string m_detailsFileName;

        /// <summary>
        /// Set to the stream writer for the operation details file (on Open)
        /// </summary>
        System.IO.TextWriter m_detailsWriter;

        /// <summary>
        /// Set to the text writer adapter for the details writer. Set on Open.
        /// </summary>
        TextWriterAdapter m_detailsWriterAdapter;

        /// <summary>
        /// Set to a formatter that outputs data that is not specially formatted for any output
        /// language on Open
        /// </summary>
        BulkFormatter m_formatter;

        /// <summary>
        /// Name of the file where operations are exported
        /// </summary>
        string m_operationFileName;

        /// <summary>
        /// Set to the stream writer for the operations file (on Open)
        /// </summary>
        System.IO.TextWriter m_operationWriter;

        /// <summary>
        /// Set to the text writer adapter for the operations writer. Set on Open.
        /// </summary>
        TextWriterAdapter m_operationWriterAdapter;

        /// <summary>
        /// Constructor
        /// </summary>
        public BeforeAfterSqlBulkExportVisitor( string fileName, bool isServerUnderEvaluation,
            ExportVisitorColumns includedColumns )
            : base( fileName,  isServerUnderEvaluation, includedColumns )
        {
            // The data file paths are built next to the script file so the loader script can name
            // them; for "C:\out\Export.sql" they become "C:\out\ExportDetails.dat" and
            // "C:\out\ExportOperations.dat".
            string directoryName = System.IO.Path.GetDirectoryName( FileName );
            string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension( FileName );

            // The separator is a literal backslash, so a file name with no directory part gives a
            // path that starts with a backslash.
            m_detailsFileName = string.Format( "{0}" + System.IO.Path.DirectorySeparatorChar + "{1}Details.dat", directoryName,
                fileNameWithoutExtension );
            m_operationFileName = string.Format( "{0}" + System.IO.Path.DirectorySeparatorChar + "{1}Operations.dat", directoryName,
                fileNameWithoutExtension );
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
        /// Specifies that only the operation's state before is to be exported
        /// </summary>
        public override bool ExportOnlyStateBeforeOperation
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Specifies that the visitor should begin visiting from the start of the operation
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
        /// Specifies that the operations should not be divided into many output files
        /// </summary>
        public override ulong OperationsPerFile
        {
            get
            {
                // Zero means the output is never split, because the loader script names exactly
                // one operations file and one details file. The setter ignores any value so that
                // this cannot change.
                return 0;
            }
            set
            {
                // Nothing
            }
        }

        /// <summary>
        /// Flushes and closes the output files
        /// </summary>
        public override void Close( bool closing )
        {
            // Each writer is checked on its own so that Close can run after an Open that failed
            // partway, or with no Open at all.
            if ( m_bulkWriter != null )
            {
                m_bulkWriter.Flush();
                m_bulkWriter.Close();
            }

            if ( m_detailsWriter != null )
            {
                m_detailsWriter.Flush();
                m_detailsWriter.Close();
            }

            if ( m_operationWriter != null )
            {
                m_operationWriter.Flush();
                m_operationWriter.Close();
            }
        }

        /// <summary>
        /// Opens the output files
        /// </summary>
        public override void Open( bool append )
        {
            // The formatter has to exist before the adapters are built, because each adapter takes
            // it at construction.
            m_formatter = new BulkFormatter();
            // All three files are UTF-16, which is what DATAFILETYPE = 'widechar' in the loader
            // script expects. Writing them in another encoding would make the BULK INSERT misread
            // every column.
            m_bulkWriter = StreamWriterCreator.Create( FileName, append, Encoding.Unicode );
            m_operationWriter = StreamWriterCreator.Create( m_operationFileName, append, Encoding.Unicode );
            m_operationWriterAdapter = new TextWriterAdapter( m_operationWriter, m_formatter );
            m_detailsWriter = StreamWriterCreator.Create( m_detailsFileName, append, Encoding.Unicode );
            m_detailsWriterAdapter = new TextWriterAdapter( m_detailsWriter, m_formatter );
        }

        /// <summary>
        /// Writes the file footer
        /// </summary>
        public override void OutputFooter()
        {
        }

        /// <summary>
        /// Writes the header
        /// </summary>
        public override void OutputHeader()
        {
            DateTime currentTime = DateTime.Now;

            m_bulkWriter.WriteLine( "--\tCREATED WITH " + ApplicationFeatures.ProductNameAndVersion + " ON " +
                m_formatter.FormatToRaw( currentTime ) );

            m_bulkWriter.WriteLine( "" );

            if( IsServerUnderEvaluation )
            {
                m_bulkWriter.WriteLine( SCRIPT_HEADER_LINE );
                m_bulkWriter.WriteLine( "-- 'WARNING: " + ApplicationFeatures.ProductNameAndVersion +
                    " is under evaluation on this server and only every 10th operation has been exported.'" );
                m_bulkWriter.WriteLine( SCRIPT_HEADER_LINE );
                m_bulkWriter.WriteLine( "" );
            }

            // The table DDL goes first, and the database registration after it, because the
            // registration inserts into a table that the DDL creates. Each batch ends with GO.
            m_bulkWriter.WriteLine( string.Format( ExportVisitorHelpers.BeforeAfterDdl, m_companyName ) + "\r\n" +
                "GO\r\n" );
            // Single quotes are doubled so that server and database names can sit inside SQL
            // string literals. A null name is registered as an empty string.
            m_bulkWriter.WriteLine( DATABASE_INSERT_SCRIPT, m_companyName,
                ( ServerName ?? string.Empty ).Replace( "'", "''" ),
                ( DatabaseName ?? string.Empty ).Replace( "'", "''" ), DatabaseStringHash );
            m_bulkWriter.WriteLine( "GO\r\n" );

            // The BULK INSERT statements go into the header, before any operation has been
            // written. This works because they only reference the data files, which get loaded
            // when the script is run later, after export has finished.
            OutputBulkScript(); // first off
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
        /// Overridden to output a delete operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        protected override void OutputOperation( DeleteRowOperation operation )
        {
            OutputInsertDeleteOperation( operation, false );
        }

        /// <summary>
        /// Overridden to output an update operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        protected override void OutputOperation( UpdateRowOperation operation )
        {
            // An update can only be shown as before and after when both row images exist and are
            // valid. Otherwise only the header and the key go out, with the flag set to 0.
            bool rowReconstructed = operation.RowAfter != null && operation.RowBefore != null &&
                operation.RowAfter.IsValid && operation.RowBefore.IsValid;

            OutputOperationHeader( operation, rowReconstructed );

            // Key lines are numbered from 1 here, and changed-field lines below also restart at 1
            // for the same LSN and row ordinal 1, so line number alone does not identify a detail
            // row. IsPrimaryKey tells the two sets apart.
            OutputClusteredKey( operation );

            if ( !rowReconstructed )
            {
                // Can't output updated values => output notice and return
                m_bulkWriter.WriteLine( string.Format( CultureInfo.CurrentCulture,
                    RECORD_HISTORY_NOT_RECONSTRUCTED_FORMAT, operation.Lsn ) );
                return;
            }

            // Get updated fields to output
            List<UpdatedField> updatedFields = GetUpdatedFieldsToOutput( operation );

            // Output one line in the details per field
            uint lineNumber = LINE_NO_START;
            
            foreach ( UpdatedField updatedField in updatedFields )            
            {
                // The new value is preferred for the name. A field with neither value present is
                // skipped and does not use up a line number.
                Field field = ( updatedField.m_newValue != null ) ? updatedField.m_newValue :
                    updatedField.m_oldValue;

                string fieldName = ( field != null ) ? field.Name : string.Empty;
                
                if ( field != null )
                {
                    OutputDetailsLine( operation.Lsn, fieldName, ROW_ORDINAL_START, lineNumber,
                        false, updatedField.m_oldValue, updatedField.m_newValue );
                    lineNumber++;
                }
            }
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
        /// Outputs the default bulk script
        /// </summary>
        private void OutputBulkScript()
        {
            // String.Format positions: {0} is the table prefix, {1} the operations file and {2}
            // the details file. Swapping the two files would load each file into the other's
            // table.
            m_bulkWriter.WriteLine( string.Format( CultureInfo.CurrentCulture, BULK_SCRIPT, m_companyName,
                m_operationFileName.Replace( "'", "''" ), m_detailsFileName.Replace( "'", "''" ) ) );
        }

        /// <summary>
        /// Outputs a clustered key
        /// </summary>
        /// <param name="operation">The operation that the clustered key is from</param>
        private void OutputClusteredKey( UpdateRowOperation operation )
        {
            // A missing or invalid key writes no key lines at all, with no notice.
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
        /// Outputs one line in the details document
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
            // Put out
            m_detailsWriterAdapter.Write( lsn.ToString() );            
            // Tabs are written raw, not through the formatter, because they are the column
            // delimiters. The column order here must match the columns of the _BEFORE_AFTER_DETAIL
            // table: LSN, database hash, row ordinal, line number, key bit, name, old value, new
            // value.
            m_detailsWriterAdapter.WriteRaw( TAB );
            m_detailsWriterAdapter.Write( DatabaseStringHash.ToString() );
            m_detailsWriterAdapter.WriteRaw( TAB );
            m_detailsWriterAdapter.Write( rowOrdinal.ToString() );
            m_detailsWriterAdapter.WriteRaw( TAB );
            m_detailsWriterAdapter.Write( lineNumber.ToString( CultureInfo.CurrentCulture ) );
            m_detailsWriterAdapter.WriteRaw( TAB );
            m_detailsWriterAdapter.Write( ExportVisitorHelpers.BoolToBit( isPrimaryKey ) );
            m_detailsWriterAdapter.WriteRaw( TAB );
            m_detailsWriterAdapter.Write( fieldName );
            m_detailsWriterAdapter.WriteRaw( TAB );
            // A null old or new value is passed to the adapter as it is. That is how an insert
            // leaves the old column empty and a delete leaves the new column empty.
            m_detailsWriterAdapter.Write( oldValue );
            m_detailsWriterAdapter.WriteRaw( TAB );
            m_detailsWriterAdapter.Write( newValue );
            m_detailsWriterAdapter.WriteLineRaw( string.Empty );            
        }

        /// <summary>
        /// Outputs an insert or delete operation
        /// </summary>
        /// <param name="operation">The operation to output</param>
        /// <param name="isInsert">Specifies whether the operation is an insert</param>
        private void OutputInsertDeleteOperation( InsertDeleteRowOperation operation, bool isInsert )
        {
            // With no rows, exactly one operation line goes out, flagged as not reconstructed,
            // together with a PRINT notice.
            if ( operation.RowCount == 0 )
            {
                // No rows only output this once
                OutputOperationHeader( operation, false );
                OutputNoRowsAvailableError( operation );
                return;
            }

            uint rowOrdinal = ROW_ORDINAL_START;

            foreach ( Row row in operation )
            {
                // Each row of a multi-row operation gets its own operation line under the same
                // LSN. The rows are told apart only by the row ordinal in the detail lines.
                OutputOperationHeader( operation, true );

                // A null or invalid row still gets an operation line flagged 1 and still uses up a
                // row ordinal, but it gets no detail lines.
                if ( row != null && row.IsValid )
                {
                    uint lineNumber = LINE_NO_START;

                    foreach ( Field field in row )
                    {
                        // An insert has only an after image and a delete only a before image, so
                        // the other side is left null.
                        Field oldValue = ( isInsert ) ? ( null ) : ( field );
                        Field newValue = ( isInsert ) ? ( field ) : ( null );

                        OutputDetailsLine( operation.Lsn, field.Name, rowOrdinal, lineNumber, false, oldValue, newValue );

                        lineNumber++;
                    }
                }

                rowOrdinal++;
            }
        }

        /// <summary>
        /// Outputs the module notice that specifies that row data is not available for an operation
        /// </summary>
        /// <param name="operation">The operation that has no data</param>
        private void OutputNoRowsAvailableError( DmlLogOperation operation )
        {
            m_bulkWriter.WriteLine( string.Format( CultureInfo.CurrentCulture, ROW_NOT_AVAILABLE_FORMAT,
                operation.Lsn ) );
        }

        /// <summary>
        /// Outputs an operation header
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <param name="rowReconstructed">Specifies whether the row could be reconstructed</param>
        private void OutputOperationHeader( DmlLogOperation operation, bool rowReconstructed )
        {
            // The column order must match the _BEFORE_AFTER_OPERATION table: LSN, database hash,
            // begin time, operation type, schema, table, user, duration in milliseconds,
            // reconstructed bit.
            const char DELIMITER = '\t';

            // Get strings
            StringBuilder sb = new StringBuilder();
            string tableName = "UNKNOWN";
            string schemaName = "UNKNOWN";

            // With no table metadata, "UNKNOWN" is written for both names so the column count
            // stays fixed.
            if ( operation.Table != null )
            {
                tableName = operation.Table.Name;
                schemaName = operation.Table.SchemaName;
            }

            sb.Append( operation.Lsn.ToString() );
            sb.Append( DELIMITER );
            sb.Append( DatabaseStringHash );
            sb.Append( DELIMITER );
            sb.Append( m_formatter.FormatToRaw( operation.Transaction.BeginTime ) );
            sb.Append( DELIMITER );
            sb.Append( ExportVisitorHelpers.GetOperationTypeName( operation.OperationType ) );
            sb.Append( DELIMITER ); 
            sb.Append( schemaName ); 
            sb.Append( DELIMITER );
            sb.Append( tableName );
            sb.Append( DELIMITER );
            sb.Append( operation.Transaction.UserName );
            sb.Append( DELIMITER );

            // A missing duration is written as the text NULL. A duration of 1.5 seconds goes out
            // as 1500 milliseconds.
            sb.Append( operation.Transaction.Duration.HasValue ?
                ExportVisitorHelpers.DoubleToString( operation.Transaction.Duration.Value.TotalMilliseconds )
                : "NULL" );
                
            sb.Append( DELIMITER ); 
            sb.Append( ExportVisitorHelpers.BoolToBit( rowReconstructed ) );

            // Do output
            m_operationWriterAdapter.WriteLineRaw( sb.ToString() );
        }
    }
}
