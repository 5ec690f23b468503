/*
 * Decides whether an update-row log operation matches this incident and which row image it yields.
 * AllowedOperation passes only when the columns that actually changed are exactly the configured
 * field set, and the optional ChangedValueChecker accepts the before and after rows. GetRows then
 * returns the after row or the before row, depending on the constructor flag.
 */
using System.Collections.Generic;
using SelsaRen.Log;
using System;
using System.Linq;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    /// <summary>
    /// Represent incident under Update DML operation condition
    /// </summary>
    internal class UpdateDmlOperationIncident : DmlOperationIncident

    {
        private readonly ChangedValueChecker m_changedValueChecker;
        private readonly List<int> m_modifiedFields;
        /// <summary>
        /// Defaults to true, so the table-name-only constructor yields the after row.
        /// </summary>
        private readonly bool m_getAfterRow = true;

        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields, bool getAfterRow, ChangedValueChecker changedValueChecker)
            : base(tableName)
        {
            // Copies the caller's sequence, so later changes to it have no effect here.
            m_modifiedFields = new List<int>(modifiedFields);
            m_getAfterRow = getAfterRow;
            m_changedValueChecker = changedValueChecker;
        }

        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields, ChangedValueChecker changedValueChecker)
            : this(tableName, modifiedFields, true, changedValueChecker)
        {
        }

        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields, bool getAfterRow)
            : this(tableName, modifiedFields, getAfterRow, null)
        {
        }

        public UpdateDmlOperationIncident(string tableName, IEnumerable<int> modifiedFields)
            : this(tableName, modifiedFields, true, null)
        {
        }

        /// <summary>
        /// Leaves the field list and checker null, so every update on any table is allowed.
        /// </summary>
        public UpdateDmlOperationIncident(string tableName) : base(tableName)
        {
        }

        internal override bool AllowedOperation(DmlLogOperation logOperation)
        {
            var tkUpdate = logOperation as UpdateRowOperation;

            if (tkUpdate == null)
                return false;

            // Both checks must pass; the field check runs first.
            return CheckModifiedFields(tkUpdate) && CheckValueChecker(tkUpdate) ;
        }

        internal override bool Equals(DmlOperationIncident other)
        {
            // Only operation type and table name are compared; the field set, checker and row
            // choice are ignored.
            return other.GetOperationType() == GetOperationType() && TableName.Equals(other.TableName);
        }

        internal override DmlOperationType GetOperationType()
        {
            return DmlOperationType.UpdateRow;
        }

        /// <summary>
        /// Returns an empty list for anything other than an update, otherwise exactly one row.
        /// </summary>
        internal override List<Row> GetRows(DmlLogOperation operation)
        {
            var rows = new List<Row>();

            var updateOperation = operation as UpdateRowOperation;
            if (updateOperation!=null)
            {
                if (m_getAfterRow)
                {
                    rows.Add(updateOperation.RowAfter);
                    
                }
                else
                {
                    rows.Add(updateOperation.RowBefore);
                }
            }
            return rows;

        }

        private bool CheckModifiedFields(UpdateRowOperation operation)
        {
            // if there are no user defined modified fields, return true
            if (m_modifiedFields == null || m_modifiedFields.Count == 0)
                return true;

            // copy the list of fields for checking
            var fieldsToCheck = new List<int>(m_modifiedFields);
            // Sorting is required for the BinarySearch below.
            fieldsToCheck.Sort();

            // loop columns of row
            foreach (int fieldId in operation.ColumnIds)
            {
                Field valueBefore = null;

                // get the field from before row
                if (operation.RowBefore != null)
                    valueBefore = operation.RowBefore[fieldId] as Field;

                Field valueAfter = null;

                // get the field from after row
                if (operation.RowAfter != null)
                    valueAfter = operation.RowAfter[fieldId] as Field;

                // Only columns whose value differs count. With configured {3,5}: changed 3 and 5
                // gives true; changed 3 alone leaves 5, so false; changed 3, 5 and 7 fails at 7.
                if (!DdlAuditingHelper.EqualsField(valueAfter, valueBefore))
                {
                    // Each match removes one entry, so a duplicated configured id is only cleared
                    // by a second changed column with that id.
                    int index = fieldsToCheck.BinarySearch(fieldId);
                    if (index >= 0)
                        fieldsToCheck.RemoveAt(index);
                    else
                        return false;
                }
            }
            return fieldsToCheck.Count == 0;
        }

        private bool CheckValueChecker(UpdateRowOperation updateRowOperation)
        {
            // A null checker lets every row pair through.
            return m_changedValueChecker == null || m_changedValueChecker.IsAllowed(updateRowOperation.RowBefore, updateRowOperation.RowAfter);
        }
    }
}
