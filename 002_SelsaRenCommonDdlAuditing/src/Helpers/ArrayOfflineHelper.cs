/*
 * Replays or rolls back logged row changes against an offline array data source by preparing
 * inserts, deletes and updates on the matching tables. PrepareDdlOperation hands a DDL operation's
 * DML list to PrepareDmlOperations. PrepareDmlOperations fixes the order and sends each operation
 * to PrepareDmlOperation. PrepareDmlOperation finds the table by full name and picks the row-level
 * preparer from the operation type and the reading hint. Under rollback both the order of
 * operations and the direction of each change are inverted, so the table is walked back from the
 * after image to the before image.
 */
using System.Collections.Generic;
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    internal static class ArrayOfflineHelper
    {
        internal static void PrepareDdlOperation(ArrayOfflineDataSource inDataSource, DdlLogOperation ddlOperation, LogReadingHint direction)
        {
            PrepareDmlOperations(inDataSource, ddlOperation.DmlOperations, direction);
        }

        internal static void PrepareDmlOperation(ArrayOfflineDataSource inDataSource, DmlLogOperation operation, LogReadingHint readingHint)
        {
            // The table is found by the operation's full table name; when the data source has no
            // such table the operation is skipped without any error.
            ArrayTable table = inDataSource.GetTableByName(operation.Table.FullName);
            if (null == table)
            {
                return;
            }

            // currently offline mode supports operations only:
            // - update
            // - insert_into (insert_into_identity)
            // - delete_from
            switch (operation.OperationType)
            {
                case DmlOperationType.InsertInto:
                case DmlOperationType.DeleteFrom:
                    // Both insert and delete operations are cast to InsertDeleteRowOperation with
                    // as, so a different runtime type yields null here.
                    var operation2 = operation as InsertDeleteRowOperation;
                    // An insert read forward, or a delete read backward, adds the rows; every
                    // other combination removes them. For example, a DeleteFrom read under the
                    // rollback flag re-inserts the deleted rows.
                    if ((DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.ReplayStateMask) && operation.OperationType == DmlOperationType.InsertInto) ||
                       (DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.RollbackStateMask) && operation.OperationType == DmlOperationType.DeleteFrom)
                        )
                    {
                        PrepareInsertRowOperation(operation2, table);
                    }
                    else
                    {
                        PrepareDeleteRowOperation(operation2, table);
                    }

                    break;

                case DmlOperationType.Update:
                    // Updates receive the hint so they can decide which image is old and which is
                    // new.
                    PrepareUpdateRowOperation(operation as UpdateRowOperation, table, readingHint);
                    break;
            }
        }

        internal static void PrepareDmlOperations(ArrayOfflineDataSource inDataSource, IEnumerable<DmlLogOperation> operations, LogReadingHint readingHint)
        {
            IEnumerable<DmlLogOperation> targetOperations = operations;

            // Rollback undoes the most recent change first: operations A, B, C are replayed as A,
            // B, C but rolled back as C, B, A. The copy into a new list keeps the caller's
            // sequence unchanged by Reverse.
            if (DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.RollbackStateMask))
            {
                targetOperations = new List<DmlLogOperation>(targetOperations);
                ((List<DmlLogOperation>)targetOperations).Reverse();
            }

            foreach (var operation in targetOperations)
            {
                PrepareDmlOperation(inDataSource, operation, readingHint);
            }
        }

        /// <summary>
        /// Each logged row becomes one PrepareDelete call, and its fields are passed in the row's
        /// own field order.
        /// </summary>
        private static void PrepareDeleteRowOperation(InsertDeleteRowOperation operation, ArrayTable table)
        {
            List<IField> fieldsList = new List<IField>();
            foreach (Row row in operation.Rows)
            {
                // The list is reused across rows, so without clearing it each call would also
                // carry the fields of every earlier row.
                fieldsList.Clear();
                foreach (SelsaRen.Log.Field field in row.Fields)
                {
                    fieldsList.Add(field);
                }

                table.PrepareDelete(fieldsList.ToArray());
            }
        }

        /// <summary>
        /// Mirrors PrepareDeleteRowOperation but calls PrepareInsert, with one call per row and
        /// fields in row order.
        /// </summary>
        private static void PrepareInsertRowOperation(InsertDeleteRowOperation operation, ArrayTable table)
        {
            List<IField> fieldsList = new List<IField>();
            foreach (Row row in operation.Rows)
            {
                fieldsList.Clear();
                foreach (SelsaRen.Log.Field field in row.Fields)
                {
                    fieldsList.Add(field);
                }

                table.PrepareInsert(fieldsList.ToArray());
            }
        }

        /// <summary>
        /// Builds two parallel arrays, before and after, with one entry per id in ColumnIds and in
        /// that order. The table then receives them as a (from, to) pair.
        /// </summary>
        private static void PrepareUpdateRowOperation(UpdateRowOperation operation, ArrayTable table, LogReadingHint readingHint)
        {
            // An update needs both images; if either is missing, nothing is prepared.
            if (operation.RowAfter == null || operation.RowBefore == null)
            {
                return;
            }
            List<IField> oldFields = new List<IField>();
            List<IField> newFields = new List<IField>();

            foreach (int columnId in operation.ColumnIds)
            {
                IField oldField = null;
                if (operation.RowBefore != null)
                {
                    oldField = operation.RowBefore[columnId];
                }

                // A column missing from an image becomes a DBNull field, so position k in both
                // arrays always refers to the same column.
                if (null == oldField)
                {
                    oldField = new ValueField(System.DBNull.Value);
                }

                IField newField = null;

                if (operation.RowAfter != null)
                {
                    newField = operation.RowAfter[columnId];
                }

                if (null == newField)
                {
                    newField = new ValueField(System.DBNull.Value);
                }

                oldFields.Add(oldField);
                newFields.Add(newField);
            }

            IField[] newValues = newFields.ToArray();
            IField[] oldValues = oldFields.ToArray();

            // Replay moves the row from old to new values, and rollback swaps the arguments to
            // move it back. The replay flag is tested first, so a hint carrying both flags is
            // treated as replay. A hint with neither flag prepares nothing.
            if (DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.ReplayStateMask))
            {
                table.PrepareUpdate(oldValues, newValues);
            }
            else if (DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.RollbackStateMask))
            {
                table.PrepareUpdate(newValues, oldValues);
            }
        }

    }

}
