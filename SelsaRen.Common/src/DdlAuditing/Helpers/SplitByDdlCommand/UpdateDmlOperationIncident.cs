using System;
using System.Collections.Generic;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    /// <summary>
    /// Incident internal class
    /// Represents update row operation. 
    /// </summary>
    class UpdateDmlOperationIncident: DmlOperationIncident
    {
        /// <summary>
        /// Do we have to take new or old row (later addded column can have valid field constructed by default ctor, that field doesn't have changed value)
        /// </summary>
        readonly bool m_getAfterRow = true;
        /// <summary>
        /// Concrete class for checking condition about updated values
        /// </summary>
        readonly ChangedValueChecker m_changedValueChecker;
        /// <summary>
        /// Collections of columns IDs for update operation, that have to be modified
        /// </summary>
        readonly List<int> m_modifiedFields;

        /// <summary>
        /// Ctor for update operation, concrete modified fiedls value checker is sent
        /// </summary>
        /// <param name="tableName">table to set for update row operation</param>
        /// <param name="modifiedFields">Modified fields's IDs</param>
        /// <param name="getAfterRow">Is after row for modifieing set</param>
        /// <param name="changedValueChecker">Value changing checker</param>
        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields, 
                                          bool getAfterRow, ChangedValueChecker changedValueChecker) :
            base(tableName)
        {
            // The IDs are copied, so later changes to the caller's sequence do not reach this
            // incident. A null sequence throws here.
            m_modifiedFields = new List<int>(modifiedFields);
            m_getAfterRow = getAfterRow;
            m_changedValueChecker = changedValueChecker;
        }

        /// <summary>
        /// Ctor for update operation with concrete value changed checker
        /// </summary>
        /// <param name="tableName">table to set for update operations</param>
        /// <param name="modifiedFields">Modified fields</param>
        /// <param name="changedValueChecker">Value changing checker</param>
        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields, 
                                          ChangedValueChecker changedValueChecker):
            this(tableName, modifiedFields, true, changedValueChecker)
        {
        }

        /// <summary>
        /// Ctor for update operation without value checker
        /// </summary>
        /// <param name="tableName">table to set for update row operation</param>
        /// <param name="modifiedFields">Modified fields's IDs</param>
        /// <param name="getAfterRow">Is after row for modifieing set</param>
        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields, 
                                          bool getAfterRow) : this(tableName, modifiedFields, getAfterRow, null)
        {
        }

        /// <summary>
        /// Ctor for update operation without value checker
        /// </summary>
        /// <param name="tableName">table to set for update row operation</param>
        /// <param name="modifiedFields">Modified fields's IDs</param>
        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields) : 
            this(tableName, modifiedFields, true, null)   
        {
        }

        /// <summary>
        /// Ctor for update operation without modified fields and value checker
        /// </summary>
        /// <param name="tableName">table to set for update row operation</param>
        public UpdateDmlOperationIncident(string tableName) : base(tableName)
        {
        }

                /// <summary>
        /// Checks if update operation can be logged
        /// - first checks the modified fields, and after that 
        /// - check for changing field value
        /// </summary>
        /// <param name="logOperation">Update row operation to check</param>
        internal override bool AllowedOperation(DmlLogOperation logOperation)
        {
            UpdateRowOperation operation = logOperation as UpdateRowOperation;
 
            // The column check runs first, and the value checker is only called when the columns
            // match. Any operation that is not an UpdateRowOperation is rejected.
            return operation != null && CheckModifiedFields(operation) && CheckValueChecker(operation);
        }

        /// <summary>
        /// Operation type for this incident
        /// </summary>
        internal override DmlOperationType OperationType
        {
            get
            {
                return DmlOperationType.Update;
            }
        }

        /// <summary>
        /// Getting row from concrete update operation - before or after one
        /// </summary>
        /// <param name="operation">Concrete update row operation</param>
        /// <returns>Collections of rows ( >= 0 )</returns>
        internal override List<Row> GetRows(DmlLogOperation operation)
        {
            List<Row> result = new List<Row>();

            UpdateRowOperation rowOperation = operation as UpdateRowOperation;

            // For a non-update operation the list comes back empty. For an update it always holds
            // exactly one entry, which may be null if that row is null.
            if (rowOperation != null)
            {
                if (m_getAfterRow)
                {
                    result.Add(rowOperation.RowAfter);
                }
                else
                {
                    result.Add(rowOperation.RowBefore);
                }
            }

            return result; 
        }

        /// <summary>
        /// Checks posibility for logging update operation, by checking modified fields
        /// </summary>
        /// <param name="operation">Update row operation to check</param>
        /// <returns>True, if posibility for logging exists, false - otherwise</returns>
        bool CheckModifiedFields(UpdateRowOperation operation)
        {
            // A null or empty list places no rule on columns, so every update passes this step.
            // The constructor that takes only a table name leaves the list null.
            if (m_modifiedFields == null || m_modifiedFields.Count == 0)
            {
                return true;
            }

            List<int> modifiedFields = new List<int>(m_modifiedFields);
            // Sorting a copy is what makes BinarySearch valid, and RemoveAt only changes the copy,
            // so the configured list stays whole for the next call. Without the sort, BinarySearch
            // can miss IDs that are present.
            modifiedFields.Sort();

            foreach (int columnId in operation.ColumnIds)
            {
                Field fieldBefore = null;

                if (operation.RowBefore != null)
                {
                    // The field stays null when a row is missing or the entry is not a Field, so a
                    // column present on one side only still counts as compared against null.
                    fieldBefore = operation.RowBefore[columnId] as Field;
                }

                Field fieldAfter = null;

                if (operation.RowAfter != null) 
                {
                    fieldAfter = operation.RowAfter[columnId] as Field;
                }

                // Only columns whose before and after fields differ take part. Columns listed in
                // ColumnIds with equal values are skipped, as are columns whose field is null in
                // both rows, if EqualsField treats two nulls as equal.
                if (!DdlAuditingHelper.EqualsField(fieldAfter, fieldBefore))
                {
                    int index = modifiedFields.BinarySearch(columnId);

                    if (index >= 0)
                    {
                        // Removing a matched ID means a repeated column ID in operation.ColumnIds
                        // finds nothing the second time and fails the check. Duplicates in the
                        // configured list each need their own changed column, so such a list can
                        // never pass.
                        modifiedFields.RemoveAt(index);
                    }
                    else
                    {
                        // A column changed that was not configured, so the update fails even when
                        // every configured column also changed. The match has to be exact, not a
                        // superset.
                        return false;
                    }
                }
            }

            // Any ID left over was configured but not changed. For example, with configured {3, 7}
            // and only column 3 changed, 7 remains and the result is false.
            return (modifiedFields.Count == 0);
        }

        /// <summary>
        /// Checks posibility for logging update operation, by checking if before and after fields are different
        /// </summary>
        /// <param name="updateRowOperation">Update row operation to check</param>
        /// <returns>True, if posibility for logging exists, false - otherwise</returns>
        bool CheckValueChecker(UpdateRowOperation updateRowOperation)
        {
            return m_changedValueChecker == null || 
                m_changedValueChecker.IsAllowed(updateRowOperation.RowBefore, updateRowOperation.RowAfter);
        }
    }
}
