namespace SelsaRen.Log.Classes.Exporters
{
    using System.Collections.Generic;
    using SelsaRen.Engine;
    using SelsaRen.Common.DdlAuditing.Operations;

    /// <summary>
    /// Exports operations states before or after their execution
    /// </summary>
    public class BeforeAfterXmlExportVisitor : XmlExportVisitor
    {
        #region XML TAGS AND ATTRIBUTES

        /// <summary>
        /// The name of the label attribute of the state tag
        /// </summary>
        private const string CREATED_ATTRIBUTE = "CreatedBy";
        
        /// <summary>
        /// The name of the creation time attribute
        /// </summary>
        private const string CREATION_TIME_ATTRIBUTE = "On";
        
        /// <summary>
        /// The name of the operation tag
        /// </summary>
        private const string OPERATION_TAG = "Operation";
        
        /// <summary>
        /// The name of the time attribute
        /// </summary>
        private const string TIME_ATTRIBUTE = "Time";
        
        /// <summary>
        /// The name of the operation attribute
        /// </summary>
        private const string OPERATION_ATTRIBUTE = "OperationType";
        
        /// <summary>
        /// The name of the schema attribute
        /// </summary>
        private const string SCHEMA_ATTRIBUTE = "Schema";
        
        /// <summary>
        /// The name of the table attribute
        /// </summary>
        private const string TABLE_ATTRIBUTE = "Table";
        
        /// <summary>
        /// The name of the user attribute
        /// </summary>
        private const string USER_ATTRIBUTE = "User";
        
        /// <summary>
        /// The name of the transaction duration attribute
        /// </summary>
        private const string TRANS_DURATION_ATTRIBUTE = "Duration";
        
        /// <summary>
        /// The name of the row reconstructed attribute. Used only if the row could
        /// not be reconstructed.
        /// </summary>
        private const string RECONSTRUCTED_ATTRIBUTE = "Reconstructed";
                
        /// <summary>
        /// The name of the clustered key tag
        /// </summary>
        private const string KEY_TAG = "Key";

        /// <summary>
        /// The name of the column tag 
        /// </summary>
        private const string COLUMN_TAG = "Column";

        /// <summary>
        /// The name of the field name attribute 
        /// </summary>
        private const string NAME_ATTRIBUTE = "Name";

        /// <summary>
        /// The name of the is NULL attribute 
        /// </summary>
        private const string NULL_ATTRIBUTE = "IsNull";

        /// <summary>
        /// The name of the before value tag 
        /// </summary>
        private const string BEFORE_VALUE_TAG = "Before";

        /// <summary>
        /// The name of the after value tag 
        /// </summary>
        private const string AFTER_VALUE_TAG = "After";

        #endregion

        /// <summary>
        /// Warning that is output in the before/after output for an operation where row data is not
        /// available
        /// </summary>
        private const string ROW_NOT_AVAILABLE_MESSAGE = "ROW DATA NOT AVAILABLE";

        /// <summary>
        /// Constructor
        /// </summary>
        public BeforeAfterXmlExportVisitor( string fileName, bool isServerUnderEvaluation,
            ExportVisitorColumns includedColumns )
            : base( fileName, isServerUnderEvaluation, includedColumns )
        {            
        }     

        /// <summary>
        /// Overridden to output any file footer that may be needed
        /// </summary>
        public override void OutputFooter()
        {
            m_writer.Flush();
        }

        /// <summary>
        /// Overridden to "visit" the DDL operation
        /// </summary>
        protected override void OutputOperation( DdlLogOperation operation )
        {
            // No implementation
        }

        /// <summary>
        /// Overridden to visit the insert operation
        /// </summary>
        /// <param name="operation">Insert operation</param>
        protected override void OutputOperation( InsertRowOperation operation )
        {
            OutputInsertDeleteOperation( operation, true );
        }

        /// <summary>
        /// Overridden to visit the delete operation
        /// </summary>
        /// <param name="operation">Delete operation</param>
        protected override void OutputOperation( DeleteRowOperation operation )
        {
            OutputInsertDeleteOperation( operation, false );
        }

        /// <summary>
        /// Outputs the update operation to file
        /// </summary>
        /// <param name="operation">Update operation</param>
        protected override void OutputOperation( UpdateRowOperation operation )
        {
            bool rowReconstructed = operation.RowAfter != null && operation.RowBefore != null &&
                operation.RowAfter.IsValid && operation.RowBefore.IsValid;

            // Print operation header 
            OutputOperationHeader( operation, rowReconstructed );

            // clustered key
            if ( operation.ClusteredKey != null && operation.ClusteredKey.IsValid  )
            {
                // The key is written as a Key element nested inside the Operation element that
                // OutputOperationHeader opened.
                m_writer.WriteStartElement( KEY_TAG );
                OutputRow( operation.ClusteredKey, operation );
                m_writer.WriteEndElement();
            }

            // field changes
            if ( operation.RowBefore != null && operation.RowAfter != null &&
                operation.RowAfter.IsValid && operation.RowBefore.IsValid )
            {
                // Get updated fields to output
                List<UpdatedField> updatedFields = GetUpdatedFieldsToOutput( operation );

                // Go through all changed columns and output
                foreach ( UpdatedField updatedField in updatedFields )
                {
                    Field field = ( updatedField.m_newValue != null ) ? updatedField.m_newValue :
                        updatedField.m_oldValue;
                    
                    string fieldName = ( field != null ) ? field.Name : string.Empty;
                    
                    // Both sides are always written for an update, and a null side comes out as
                    // IsNull="1".
                    OutputColumnChange( fieldName, updatedField.m_oldValue, false, updatedField.m_newValue, false );
                }
            }
                    
            // operation footer
            OutputOperationFooter();
        }

        /// <summary>
        /// Overridden to output an attribute that indicates the creator of the file
        /// </summary>
        protected override void WriteStateStartElementAttributes()
        {
            WriteAttribute( CREATED_ATTRIBUTE, ApplicationFeatures.ProductNameAndVersion );
            // m_startTime is the value that goes into the On attribute.
            WriteAttribute( CREATION_TIME_ATTRIBUTE, m_formatter.FormatToRaw( m_startTime ) );
        }

        /// <summary>
        /// Outputs a single column
        /// </summary>
        /// <param name="value">The value of the column</param>
        /// <param name="isBefore">Specifies whether the value is from before or after</param>
        /// <param name="skipField">Specifies whether the column is to be skipped - if so nothing
        /// is written</param>
        private void OutputColumn( Field value, bool isBefore, bool skipField )
        {
            // Output value (before or after)
            string tagName = ( isBefore ) ? ( BEFORE_VALUE_TAG ) : ( AFTER_VALUE_TAG );
           
            // A skipped side writes no element at all. That is different from a null value, which
            // writes an element with IsNull="1".
            if ( skipField )
            {
                return;
            }

            m_writer.WriteStartElement( tagName );

            // A null Field and a Field whose IsNull is true are written the same way.
            if ( value != null && !value.IsNull )
            {
                WriteAttribute( NULL_ATTRIBUTE, "0" );
                m_writerAdapter.Write( value );
            }
            else
            {
                WriteAttribute( NULL_ATTRIBUTE, "1" );                
            }

            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Outputs the change of the specified value
        /// </summary>
        /// <param name="fieldName">The name of the field that has changed</param>
        /// <param name="oldValue">The value before</param>
        /// <param name="skipOld">Whether the value is unknown</param>
        /// <param name="newValue">The value after</param>
        /// <param name="skipNew">Whether the value is unknown</param>
        private void OutputColumnChange( string fieldName, Field oldValue, bool skipOld,
            Field newValue, bool skipNew )
        {
            m_writer.WriteStartElement( COLUMN_TAG );
            WriteAttribute( NAME_ATTRIBUTE, fieldName );
            OutputColumn( oldValue, true, skipOld );
            OutputColumn( newValue, false, skipNew );
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Outputs the specified insert/delete operationn
        /// </summary>
        /// <param name="operation">Operation to output</param>
        /// <param name="isInsert">Specifies whether this is an insert</param>
        private void OutputInsertDeleteOperation( InsertDeleteRowOperation operation, bool isInsert )
        {
            // With no rows, one Operation element is written, with Reconstructed="0" and a comment
            // in place of column data.
            if ( operation.RowCount == 0 )
            {
                OutputNoRowsAvailableError( operation );
                return;
            }

            // Go through the row and print as image element
            foreach ( Row row in operation )
            {
                // Each row gets its own Operation element under the same operation attributes.
                OutputOperationHeader( operation, true );
                
                // Go through all the fields and save the current value
                if ( row.IsValid && operation.Table != null )
                {
                    // For an insert, Before is skipped, and for a delete, After is skipped, so
                    // each Column element holds only the side that exists.
                    foreach ( Field field in row )
                    {
                        Field oldValue = ( isInsert ) ? ( null ) : ( field );
                        Field newValue = ( isInsert ) ? ( field ) : ( null );

                        OutputColumnChange( field.Name, oldValue, isInsert, newValue, !isInsert );
                    }
                }

                // operation footer, also for a row that is not valid, whose element stays empty
                OutputOperationFooter();
            }
        }

        /// <summary>
        /// Outputs the module notice that specifies that row data is not available for an operation
        /// </summary>
        /// <param name="operation">The operation that has no data</param>
        private void OutputNoRowsAvailableError( DmlLogOperation operation )
        {
            OutputOperationHeader( operation, false );
            m_writer.WriteComment( ROW_NOT_AVAILABLE_MESSAGE );
            OutputOperationFooter();
        }

        /// <summary>
        /// Outputs the operation header
        /// </summary>
        /// <param name="operation">The operation</param>
        /// <param name="rowReconstructed">Specifies whether the row could be reconstructed</param>
        private void OutputOperationHeader( DmlLogOperation operation, bool rowReconstructed )
        {
            m_writer.WriteStartElement( OPERATION_TAG );            
            WriteAttribute( TIME_ATTRIBUTE, m_formatter.FormatToRaw( operation.Transaction.BeginTime ) );
            WriteAttribute( OPERATION_ATTRIBUTE,
                ExportVisitorHelpers.GetOperationTypeName( operation.OperationType ) );
            // Unlike the SQL exporters, this method does not check Table for null, so callers need
            // to supply an operation that has a table.
            WriteAttribute( SCHEMA_ATTRIBUTE, operation.Table.SchemaName );
            WriteAttribute( TABLE_ATTRIBUTE, operation.Table.Name );
            WriteAttribute( USER_ATTRIBUTE, operation.Transaction.UserName );
            WriteAttribute( TRANS_DURATION_ATTRIBUTE, operation.Transaction.Duration );
            
            // The attribute is only written when its value is 0. When it is absent, the row was
            // reconstructed.
            if ( !rowReconstructed )
            {
                WriteAttribute( RECONSTRUCTED_ATTRIBUTE, ExportVisitorHelpers.BoolToBit( rowReconstructed ) );
            }

            // Flushing after each header gets the start tag onto the stream before any row data is
            // written.
            m_writer.Flush();
        }     

        /// <summary>
        /// Outputs a clustered or unclustered key to the details table
        /// </summary>
        /// <param name="row">Row to output</param>
        /// <param name="operation">The operation that the row is from</param>
        private void OutputRow( Row row, DmlLogOperation operation )
        {
            // With no table metadata, the key element stays empty.
            if ( operation.Table == null )
            {
                return;
            }

            foreach ( Field field in row )
            {
                m_writer.WriteStartElement( COLUMN_TAG );
                WriteAttribute( NAME_ATTRIBUTE, field.Name );
                                
                if ( !field.IsNull )
                {
                    WriteAttribute( NULL_ATTRIBUTE, "0" );
                    m_writerAdapter.Write( field );
                }
                else
                {
                    WriteAttribute( NULL_ATTRIBUTE, "1" );
                }

                m_writer.WriteEndElement();
            }
        }
    }
}
