/*
 * Turns one logged insert, delete or update into a DataTable with one row per field, for a grid to
 * show. Insert and delete share OutputInsertDelete, which lists each field with a single value.
 * The update visit pairs before and after fields by column id into old and new value columns. When
 * an update lacks either row image, PopulateUpdateDetails asks the auditor engine for the fields
 * at the operation's LSN instead. All tables come from CreateRowDetailsDataTable, whose column
 * layout depends on the operation type, and values are rendered as text by GetFieldValue under a
 * blob length cap.
 */
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;
using System.Data;
using System.Globalization;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Exporters;
using static SelsaRen.Log.Classes.Exporters.ExportVisitorHelpers;
using System;

namespace SelsaRen.Log.Classes.Controller
{
    /// <summary>
    /// Builds the details table (fields, types and values) of a DML log operation for display in a grid.
    /// </summary>
    public class GridDetailsVisitor : IDmlLogOperationVisitor
    {
        /// <summary>
        /// Output limit for Blob data types, in characters.
        /// </summary>
        private const uint BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS = 10000000;

        /// <summary>
        /// COLUMN_OLD_VALUE and COLUMN_VALUE both name "Value", so the old-value column of an
        /// update table and the value column of an insert/delete table have the same name, and
        /// writes through either constant land in one column.
        /// </summary>
        private const string COLUMN_FIELD = "Field";
        private const string COLUMN_NEW_VALUE = "NewValue";
        private const string COLUMN_OLD_VALUE = "Value";
        private const string COLUMN_TYPE = "Type";
        private const string COLUMN_VALUE = "Value";

        /// <summary>
        /// These are added by name only, so they have no caption and, being string columns, store
        /// the boolean key flags as text.
        /// </summary>
        private const string COLUMN_PK = "PK";
        private const string COLUMN_CI = "CI";

        /// <summary>
        /// N/A fills Field and Type when a changed column has neither a before nor an after field.
        /// </summary>
        private const string NOT_AVAILABLE = "N/A";
        private const string NULL_STRING = "NULL";
        /// <summary>
        /// Used only by PopulateUpdateDetails to recover update details from the engine.
        /// </summary>
        private AuditorEngine m_auditor;

        internal GridDetailsVisitor(AuditorEngine auditor)
        {
            m_auditor = auditor;
        }

        /// <summary>
        /// Visit the row.
        /// </summary>
        public object Visit(DeleteRowOperation operation)
        {
            // Delete and insert share the single-value layout and the same filling code.
            return OutputInsertDelete(operation);
        }

        /// <summary>
        /// Visit the row.
        /// </summary>
        public object Visit(InsertRowOperation operation)
        {
            return OutputInsertDelete(operation);
        }

        /// <summary>
        /// Visit the row.
        /// </summary>
        /// <param name="operation"></param>
        public object Visit(UpdateRowOperation operation)
        {
            if (null == operation)
            {
                throw new ArgumentNullException("operation");
            }

            // For an update the layout is Field, Type, Value (old), NewValue, PK, CI.
            DataTable columnDetails = CreateRowDetailsDataTable(operation.OperationType);
            Row before = operation.RowBefore;
            Row after = operation.RowAfter;

            // In case either row is null, try to populate details from repair script
            if (null == before || null == after)
            {
                // The fallback's result replaces the table, so the visit returns null when the
                // engine has no details.
                columnDetails = PopulateUpdateDetails(operation.Lsn, columnDetails);
            }
            else
            {
                // Only changed column ids are listed, each looked up in both row images, and
                // either lookup may be null.
                foreach (int columnId in operation.ColumnIds)
                {
                    Field oldField = before[columnId];
                    Field newField = after[columnId];

                    DataRow newRow = columnDetails.NewRow();
                    // Name and type come from the after field first, then from the before field.
                    if (null != newField)
                    {
                        newRow[COLUMN_FIELD] = newField.Name;
                        newRow[COLUMN_TYPE] = newField.FullTypeDeclaration;
                    }
                    
                    else if (null != oldField)
                    {
                        newRow[COLUMN_FIELD] = oldField.Name;
                        newRow[COLUMN_TYPE] = oldField.FullTypeDeclaration;
                    }
                    else
                    {
                        newRow[COLUMN_FIELD] = NOT_AVAILABLE;
                        newRow[COLUMN_TYPE] = NOT_AVAILABLE;
                    }

                    // Both values go through GetFieldValue with the same blob cap.
                    newRow[COLUMN_OLD_VALUE] = GetFieldValue(oldField, BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS);
                    newRow[COLUMN_NEW_VALUE] = GetFieldValue(newField, BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS);

                    Field keyField = null != newField ? newField : oldField;
                    // If both fields are null, PK and CI are left empty (DBNull).
                    if (null != keyField)
                    {
                        newRow[COLUMN_PK] = keyField.IsPartOfPrimaryKey;
                        newRow[COLUMN_CI] = keyField.IsPartOfClusteredIndex;
                    }

                    columnDetails.Rows.Add(newRow);
                }
            }

            return columnDetails;
        }

        /// <summary>
        /// Writes the field through a StringBuilder adapter whose GuiFormatter limits output to
        /// fieldLimit, then returns the collected text; public and static, so other callers can
        /// reuse it.
        /// </summary>
        public static string GetFieldValue(Field f, ulong fieldLimit)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilderWriterAdapter writer = new StringBuilderWriterAdapter(builder, new GuiFormatter(fieldLimit));
            writer.Write(f);
            return builder.ToString();
        }

        /// <summary>
        /// Create existing columns on existing grid (Field, Type and Value OR OldValue and NewValue) and add them to a new DataTable.
        /// </summary>
        private static DataTable CreateRowDetailsDataTable(DmlOperationType operation)
        {
            DataTable changedRecordTable = new DataTable();
            // Uses the current culture so the table formats and compares text like the rest of the
            // UI.
            changedRecordTable.Locale = CultureInfo.CurrentCulture;
            changedRecordTable.Columns.Add(COLUMN_FIELD).Caption = GuiStrings.Field;
            changedRecordTable.Columns.Add(COLUMN_TYPE).Caption = GuiStrings.Type;

            // Update tables get separate old and new value columns; all other operations get one
            // value column.
            if (operation == DmlOperationType.Update)
            {
                changedRecordTable.Columns.Add(COLUMN_OLD_VALUE).Caption = GuiStrings.OldValue;
                changedRecordTable.Columns.Add(COLUMN_NEW_VALUE).Caption = GuiStrings.NewValue;
            }
            else
            {
                changedRecordTable.Columns.Add(COLUMN_VALUE).Caption = GuiStrings.Value;
            }

            changedRecordTable.Columns.Add(COLUMN_PK);
            changedRecordTable.Columns.Add(COLUMN_CI);

            return changedRecordTable;
        }

        /// <summary>
        /// Handle insert/delete row.
        /// </summary>
        /// <param name="operation">Operation containing an inserting/deleting row</param>
        private static object OutputInsertDelete(InsertDeleteRowOperation operation)
        {
            DataTable columnDetails = CreateRowDetailsDataTable(operation.OperationType);
            // Fields of every row are appended one after another, so a multi-row operation gives
            // consecutive field blocks with no separator row.
            foreach (Row row in operation)
            {
                foreach (Field field in row)
                {
                    DataRow newRow = columnDetails.NewRow();
                    newRow[COLUMN_FIELD] = field.Name;
                    newRow[COLUMN_TYPE] = field.FullTypeDeclaration;
                    newRow[COLUMN_VALUE] = GetFieldValue(field, BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS);
                    newRow[COLUMN_PK] = field.IsPartOfPrimaryKey;
                    newRow[COLUMN_CI] = field.IsPartOfClusteredIndex;

                    columnDetails.Rows.Add(newRow);
                }
            }
            return columnDetails;
        }

        private DataTable PopulateUpdateDetails(Lsn operation, DataTable detailsTable)
        {
            // A null map means nothing to show, and the caller gets null instead of the empty
            // table.
            FieldsMap map = m_auditor.GetOperationDetails(operation);
            if (null == map)
            {
                return null;
            }

            for (int i = 0; i < map.Count; i++)
            {
                DataRow newRow = detailsTable.NewRow();
                // The displayed name comes from the map key, not from the Field.
                newRow[COLUMN_FIELD] = map.GetKey(i);
                Field field = map.GetField(i);
                newRow[COLUMN_TYPE] = field.FullTypeDeclaration;
                newRow[COLUMN_VALUE] = NULL_STRING;
                // Because COLUMN_OLD_VALUE names the same column as COLUMN_VALUE, this text
                // replaces the NULL string written just above. Old and new get identical text from
                // ToString, so the blob cap does not apply here.
                newRow[COLUMN_OLD_VALUE] = field.ToString();
                newRow[COLUMN_NEW_VALUE] = field.ToString();
                newRow[COLUMN_PK] = field.IsPartOfPrimaryKey;
                newRow[COLUMN_CI] = field.IsPartOfClusteredIndex;
                detailsTable.Rows.Add(newRow);
            }
            return detailsTable;
        }
    }
}
