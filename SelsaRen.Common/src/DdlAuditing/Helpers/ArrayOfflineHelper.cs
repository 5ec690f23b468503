using System;
using System.Collections.Generic;

using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;

using ArrayOfflineSource = SelsaRen.Common.ArrayOfflineMetadata.Types.ArrayOfflineDataSource;
using ArrayTable = SelsaRen.Common.ArrayOfflineMetadata.Types.ArrayTable;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    /// <summary>
    /// Helper which allows to prepare array offline data for state before DML operations.
    /// </summary>
    internal static class ArrayOfflineHelper
    {

        /// <summary>
        /// Prepares the data source with information from the specified DDL log operation.
        /// </summary>
        /// <param name="inDataSource">Data source to updata with the specified DDL operation.</param>
        /// <param name="ddlOperation">DDL to use for preparing the data source.</param>
        /// <param name="direction">Directions of reading changes.</param>
        internal static void PrepareDdlOperation(ArrayOfflineSource inDataSource, DdlLogOperation ddlOperation, LogReadingHint direction)
        {
            // Only the DML rows carried by the DDL operation are replayed; the DDL change itself
            // does not alter the table data here.
            PrepareDmlOperations(inDataSource, ddlOperation.DmlOperations, direction);
        }

        /// <summary>
        /// Prepares the data source with information from the specified DML log operation.
        /// </summary>
        /// <param name="inDataSource">Data source to update with the specified DML operation.</param>
        /// <param name="operation">Operation to use for preparing the data source.</param>
        /// <param name="readingHint">Directions of reading changes.</param>
        internal static void PrepareDmlOperation(ArrayOfflineSource inDataSource, DmlLogOperation operation, LogReadingHint readingHint)
        {
            // Operations on tables missing from the offline source are skipped silently.
            var table = inDataSource.GetTableByName(operation.Table.FullName);
            if (table == null)
                return;

            switch (operation.OperationType)
            {
                case DmlOperationType.Insert:
                case DmlOperationType.Delete:
                    // Applying an insert forward or a delete backward both mean adding the row.
                    // For example, undoing a delete restores the deleted row.
                    var rowOperation = operation as InsertDeleteRowOperation;
                    if ((readingHint.HasFlag(LogReadingHint.ApplyRedo) && operation.OperationType == DmlOperationType.Insert)
                        || (readingHint.HasFlag(LogReadingHint.ApplyUndo) && operation.OperationType == DmlOperationType.Delete))
                    {
                        PrepareInsertRowOperation(rowOperation, table);
                    }
                    else
                    {
                        // All other combinations remove the row: a delete applied forward, an
                        // insert applied backward, or no direction flag set.
                        PrepareDeleteRowOperation(rowOperation, table);
                    }
                    break;

                case DmlOperationType.Update:
                    PrepareUpdateRowOperation(operation as UpdateRowOperation, table, readingHint);
                    break;
                // Truncate and unknown operation types leave the data unchanged.
                case DmlOperationType.Truncate:
                default:
                    break;
            }
        }

        /// <summary>
        /// Prepares the data source with information from the specified DML list.
        /// </summary>
        /// <param name="inDataSource">Data source to update with the specified DML operation.</param>
        /// <param name="operations">List of operations to use for preparing the data source.</param>
        /// <param name="readingHint">Directions of reading changes.</param>
        internal static void PrepareDmlOperations(ArrayOfflineSource inDataSource,
            IEnumerable<DmlLogOperation> operations, LogReadingHint readingHint)
        {
            IEnumerable<DmlLogOperation> orderedOperations = operations;
            // When undoing, operations must be applied newest first so each row is restored to the
            // state it had before the later changes.
            if (readingHint.HasFlag(LogReadingHint.ApplyUndo))
            {
                // Copied into a new list so the caller's sequence is not reversed in place.
                var reversedOperations = new List<DmlLogOperation>(orderedOperations);
                reversedOperations.Reverse();
                orderedOperations = reversedOperations;
            }

            foreach (DmlLogOperation operation in orderedOperations)
            {
                PrepareDmlOperation(inDataSource, operation, readingHint);
            }
        }

        /// <summary>
        /// Prepares the specified data source with specified operation and applied direction.
        /// </summary>
        /// <param name="operation">Operation to use for preparing the data source.</param>
        /// <param name="table">Target table to update.</param>
        private static void PrepareDeleteRowOperation(InsertDeleteRowOperation operation, ArrayTable table)
        {
            foreach (var row in operation.Rows)
            {
                // Each row is passed as its own field array; an operation with no rows changes
                // nothing.
                List<IField> fields = new List<IField>();

                foreach (var field in row.Fields)
                {
                    fields.Add(field);
                }

                table.PrepareDelete(fields.ToArray());
            }
        }

        /// <summary>
        /// Prepares the data source with information from the specified DML list.
        /// </summary>
        /// <param name="operation">Operation to use for preparing the data source.</param>
        /// <param name="table">Target table to update.</param>
        private static void PrepareInsertRowOperation(InsertDeleteRowOperation operation, ArrayTable table)
        {
            foreach (var row in operation.Rows)
            {
                List<IField> fields = new List<IField>();

                foreach (var field in row.Fields)
                {
                    fields.Add(field);
                }

                table.PrepareInsert(fields.ToArray());
            }
        }

        /// <summary>
        /// Prepares the specified data source with speciofied operation and direction applied.
        /// </summary>
        /// <param name="operation">Operation to use for preparing the data source.</param>
        /// <param name="table">Target table to update.</param>
        /// <param name="readingHint">Direction of reding change.</param>
        private static void PrepareUpdateRowOperation(UpdateRowOperation operation, ArrayTable table, LogReadingHint readingHint)
        {
            // Updates missing either row image are skipped, since the values cannot be paired.
            if(operation.RowAfter == null || operation.RowBefore == null)
            {
                return;
            }
            
            List<IField> fieldArrayBefore = new List<IField>();
            List<IField> fieldArrayAfter = new List<IField>();

            // Only the columns listed in ColumnIds are carried, so both arrays have the same
            // length and order.
            foreach (int indexId in operation.ColumnIds)
            {
                IField fieldBefore = null;
                if (operation.RowBefore != null)
                {
                    fieldBefore = operation.RowBefore[indexId];
                }

                if (fieldBefore == null)
                {
                    // A missing column value is treated as database NULL so the before and after
                    // arrays stay aligned.
                    fieldBefore = new ValueField(DBNull.Value);
                }

                IField fieldAfter = null;
                if (operation.RowAfter != null)
                {
                    fieldAfter = operation.RowAfter[indexId];
                }

                if (fieldAfter == null)
                {
                    fieldAfter = new ValueField(DBNull.Value);
                }

                fieldArrayBefore.Add(fieldBefore);
                fieldArrayAfter.Add(fieldAfter);
            }

            // The before and after arrays are swapped into these names. Together with the argument
            // order below, redo ends up passing (before values, after values) and undo passes
            // (after values, before values).
            var fieldsBefore = fieldArrayAfter.ToArray();
            var fieldsAfter = fieldArrayBefore.ToArray();

            // Redo is checked first, so when both flags are set the update is applied forward.
            if (readingHint.HasFlag(LogReadingHint.ApplyRedo))
            {
                table.PrepareUpdate(fieldsAfter, fieldsBefore);
            }
            else if (readingHint.HasFlag(LogReadingHint.ApplyUndo))
            {
                table.PrepareUpdate(fieldsBefore, fieldsAfter);
            }
        }
    }
}
