/*
 * Folds the separate log operations that make up a primary key create or drop, seen as
 * [dbo].[sysobjects] and [dbo].[sysindexes] row changes, into the single DDL operation that
 * carries the sysobjects change. Each public Group method walks the list backwards and recognises
 * a main operation from a sysobjects row of type PK. It then checks earlier list entries for the
 * expected sysindexes inserts, deletes and internal updates. When the whole pattern matches,
 * GroupOperations moves their DML into the main operation, removes them from the list and re-sorts
 * the DML by LSN. Because the list changes in place, the loops re-read the main operation's
 * position with IndexOf after each grouping.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    static class PrimaryKey2000GroupingHelper
    {
        #region Constants

        /// <summary>
        /// Index id compared with column 4 of sysindexes rows: exactly this value marks the primary
        /// key index, and larger values mark the other indexes matched during grouping.
        /// </summary>
        private const int CLUSTERED_INDEX_VALUE = 1;
        /// <summary>
        /// Value of column 3 of a sysobjects row, compared case-insensitively, that marks a primary
        /// key object.
        /// </summary>
        private const string PRIMARY_KEY_TYPE = "PK";

        #endregion

        #region Public methods

        /// <summary>
        /// Scans backwards for sysobjects PK inserts and tries to pull the matching preceding
        /// sysindexes deletes into each one. A successful grouping removes entries that sat before
        /// the main operation, so its index drops and IndexOf is used to continue just before it;
        /// on failure the scan moves one step back.
        /// </summary>
        public static void GroupCreateOperations(List<DdlLogOperation> operations)
        {
            for (int i = operations.Count - 1; i >= 0; )
            {
                DdlLogOperation operation = operations[i];

                PrimaryKeyOperationContext mainOperationContext = FindMainOperation(operation);
                if (mainOperationContext == null)
                {
                    i = i - 1;
                    continue;
                }

                if (GroupCreateOperations(operations, i, mainOperationContext))
                    i = operations.IndexOf(operation) - 1;
                else
                    i--;
            }
        }

        /// <summary>
        /// Handles the pattern where the PK insert is directly preceded by a delete and, one step
        /// further back, an insert of the sysindexes row with the same id and index id 1. Example:
        /// with the main operation at i = 5, entries 4 and 3 are grouped, the main operation moves
        /// to 3, and scanning resumes at 2.
        /// </summary>
        public static void GroupCreateOperations2(List<DdlLogOperation> operations)
        {
            int i = operations.Count - 1;
            while (i >= 0)
            {
                DdlLogOperation operation = operations[i];

                PrimaryKeyOperationContext mainOperationContext = FindMainOperation(operation);
                if (mainOperationContext != null)
                {
                    PrimaryKeyOperationContext contextInsertUq = null;
                    // Takes the first DML insert into sysindexes with the main id and index id 1;
                    // GetInsertUqOperationContext2 requires the index id to equal 1, unlike
                    // GetInsertUqOperationContext.
                    foreach (DmlLogOperation dmlOperation in mainOperationContext.DdlOperation.DmlOperations)
                    {
                        contextInsertUq = GetInsertUqOperationContext2(dmlOperation, mainOperationContext.Id);
                        if (contextInsertUq != null)
                            break;
                    }
                    // i >= 2 ensures both operations[i - 1] and operations[i - 2] exist before
                    // they are read.
                    if (contextInsertUq != null && i >= 2 &&
                        CheckPreviousOperation(operations[i - 1], DmlOperationType.Delete, contextInsertUq.Id, contextInsertUq.IndId) &&
                        CheckPreviousOperation(operations[i - 2], DmlOperationType.Insert, contextInsertUq.Id, contextInsertUq.IndId))
                    {
                        List<DdlLogOperation> operationsToGroup = new List<DdlLogOperation>();

                        operationsToGroup.Add(operations[i - 1]);
                        operationsToGroup.Add(operations[i - 2]);

                        GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);
                    }

                    // Runs whether or not grouping happened; without grouping it equals i - 1.
                    i = operations.IndexOf(operation) - 1;
                }
                else
                    i--;
            }
        }

        /// <summary>
        /// Same backward scan as GroupCreateOperations, but here the main operation is a sysobjects
        /// PK delete, and the grouped entries are the earlier sysindexes drops and recreates found
        /// by GetDropOperationsToGroup.
        /// </summary>
        public static void GroupDropOperations(List<DdlLogOperation> operations)
        {
            for (int i = operations.Count - 1; i >= 0; )
            {
                DdlLogOperation operation = operations[i];

                PrimaryKeyOperationContext mainOperationContext = GetMainDropOperationContext(operation);
                if (mainOperationContext == null)
                {
                    i = i - 1;
                    continue;
                }

                if (GroupDropOperations(operations, i, mainOperationContext))
                    i = operations.IndexOf(operation) - 1;
                else
                    i = i - 1;
            }
        }

        /// <summary>
        /// Moves the DML of every grouped operation into mainOperation and takes the grouped
        /// operation out of the list. The appended DML would otherwise sit after the main
        /// operation's own DML, so sorting by LSN restores log order. An empty operationsToGroup
        /// changes nothing.
        /// </summary>
        public static void GroupOperations(DdlLogOperation mainOperation, IList<DdlLogOperation> operations, List<DdlLogOperation> operationsToGroup)
        {
            foreach (DdlLogOperation toGroup in operationsToGroup)
            {
                mainOperation.DmlOperations.AddRange(toGroup.DmlOperations);
                operations.Remove(toGroup);
            }

            if (operationsToGroup.Count > 0)
                mainOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// True when the main operation is an insert or delete whose OperationType equals
        /// operationType, on a sysindexes row whose column 1 equals id and whose column 4 equals
        /// indId; any other table yields false.
        /// </summary>
        private static bool CheckPreviousOperation(DdlLogOperation operation, DmlOperationType operationType, int id, int indId)
        {
            if (!(operation.MainOperation is InsertDeleteRowOperation mainOperation))
                return false;

            if (mainOperation.OperationType != operationType)
                return false;

            if (mainOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
            {
                IRow row = mainOperation[mainOperation.SlotId];

                int rowId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                if (rowId != id)
                    return false;

                short rowIndId = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                if (rowIndId != indId)
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks operations[startIndex..endIndex] expecting only two kinds of entries. Internal
        /// sysindexes updates are kept as they are. Each re-insert of an index must match the next
        /// drop in dropContexts, in queue order, and adds that drop's operation followed by itself.
        /// Any other entry, a mismatched id, running out of drops, or drops left over at the end
        /// makes the whole range fail with null.
        /// </summary>
        private static List<DdlLogOperation> CompressRecreateUqOperations(IList<DdlLogOperation> operations, int startIndex, int endIndex,
            int mainOperationId, Queue<PrimaryKeyOperationContext> dropContexts)
        {
            List<DdlLogOperation> operationsToGroup = new List<DdlLogOperation>();

            for (int i = startIndex; i <= endIndex; i++)
            {
                DdlLogOperation operation = operations[i];

                if (!IsInternalUpdateOperation(operation, mainOperationId))
                {
                    // Checking if an index is inserted and the current index is deleted
                    PrimaryKeyOperationContext insertUqContext = GetInsertUqOperationContext(operation, mainOperationId);
                    if (insertUqContext == null || dropContexts.Count <= 0)
                        return null;

                    // Checking if the right index is being deleted
                    PrimaryKeyOperationContext dropUqContext = dropContexts.Dequeue();
                    if (dropUqContext.Id != insertUqContext.Id)
                        return null;

                    operationsToGroup.Add(dropUqContext.DdlOperation);
                }

                operationsToGroup.Add(operation);
            }

            if (dropContexts.Count > 0)
                return null;

            return operationsToGroup;
        }

        /// <summary>
        /// Collects consecutive sysindexes index drops for mainOperationId starting at startIndex,
        /// and stops at the first entry that is not one, so only the unbroken run directly after
        /// the primary key drop is queued.
        /// </summary>
        private static Queue<PrimaryKeyOperationContext> FindDropContexts(IList<DdlLogOperation> operations, int startIndex,
            int endIndex, int mainOperationId)
        {
            Queue<PrimaryKeyOperationContext> dropContexts = new Queue<PrimaryKeyOperationContext>();
            for (int i = startIndex; i <= endIndex; i++)
            {
                PrimaryKeyOperationContext dropUqContext = GetDropUqOperationContext(operations[i], mainOperationId);
                if (dropUqContext == null)
                    break;

                dropContexts.Enqueue(dropUqContext);
            }
            return dropContexts;
        }

        /// <summary>
        /// Searches the DML of operation for the sysindexes insert of the primary key index: column
        /// 1 equal to pid, status bit 2048 set and index id 1. The returned context gets the DML
        /// position i as its third argument, which GetCreateOperationsToGroup reads as IndId.
        /// </summary>
        private static PrimaryKeyOperationContext FindInsertPkOperation(DdlLogOperation operation, int pid)
        {
            for (int i = 0; i < operation.DmlOperations.Count; i++)
            {
                if (operation.DmlOperations[i] is InsertRowOperation dmlOperation && dmlOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                {
                    IRow dmlOperationRow = dmlOperation[dmlOperation.SlotId];

                    int rowId = (int)OfflineDataReaderHelper.GetValue(dmlOperationRow[1].GetValue());
                    if (rowId == pid &&
                        IsPrimaryKeyStatus((int)OfflineDataReaderHelper.GetValue(dmlOperationRow[2].GetValue())))
                    {
                        int rowIndId = (int)(short)OfflineDataReaderHelper.GetValue(dmlOperationRow[4].GetValue());
                        if (rowIndId == CLUSTERED_INDEX_VALUE)
                            return new PrimaryKeyOperationContext(operation, rowId, i);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A main create operation is an insert into sysobjects whose column 3 is PK. Its column 9
        /// value is passed as pid so the matching sysindexes insert can be found inside the same
        /// operation; null if any check fails.
        /// </summary>
        private static PrimaryKeyOperationContext FindMainOperation(DdlLogOperation operation)
        {
            if (!(operation.MainOperation is InsertRowOperation mainOperation) ||
                !mainOperation.Table.FullName.Equals("[dbo].[sysobjects]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow mainOperationRow = mainOperation[mainOperation.SlotId];

            string type = OfflineDataReaderHelper.GetValue(mainOperationRow[3].GetValue()) as string;
            if (string.IsNullOrEmpty(type) || !type.Equals(PRIMARY_KEY_TYPE, StringComparison.OrdinalIgnoreCase))
                return null;

            int pid = (int)OfflineDataReaderHelper.GetValue(mainOperationRow[9].GetValue());
            return FindInsertPkOperation(operation, pid);
        }

        /// <summary>
        /// Each sysindexes insert of a higher index id that follows the PK insert in the main
        /// operation's DML must be matched by a delete of the same id and index id. Candidates are
        /// taken backwards from mainOperationIndex - 1, one per insert. Example: inserts of index
        /// ids 2 then 3 after the PK insert require mainOperationIndex - 1 to delete index 3 and
        /// mainOperationIndex - 2 to delete index 2.
        /// </summary>
        private static List<DdlLogOperation> GetCreateOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex,
            PrimaryKeyOperationContext mainOperationContext)
        {
            int mainOperationDmlIndex = mainOperationContext.IndId;

            int currentOperationIndex = mainOperationIndex - 1;
            // A main operation at the head of the list has nothing before it, so grouping fails
            // even when no further indexes were inserted.
            if (currentOperationIndex < 0)
                return null;

            List<DdlLogOperation> operationsToGroup = new List<DdlLogOperation>();

            DdlLogOperation mainOperation = mainOperationContext.DdlOperation;

            for (int i = mainOperation.DmlOperations.Count - 1; i > mainOperationDmlIndex; i--)
            {
                PrimaryKeyOperationContext uqContext = GetInsertUqOperationContext(mainOperation.DmlOperations[i], mainOperationContext.Id);
                if (uqContext != null)
                {
                    if (currentOperationIndex < 0)
                        return null;

                    DdlLogOperation currentOperation = operations[currentOperationIndex--];

                    if (!IsDeleteUqOperation(currentOperation, uqContext))
                        return null;

                    operationsToGroup.Add(currentOperation);
                }
            }

            // Can be empty when the main operation inserts no further indexes;
            // GroupCreateOperations still reports success then.
            return operationsToGroup;
        }

        /// <summary>
        /// Expects the list before the main drop to hold a primary key drop, then an unbroken run
        /// of index drops, then re-inserts of those indexes mixed with internal updates, reaching
        /// right up to the main operation. Example with the main drop at 10: PK drop at 4, drops of
        /// index ids 2 and 3 at 5 and 6, a re-insert of 2 at 7, an internal update at 8, and a
        /// re-insert of 3 at 9. The result is 4, 5, 7, 8, 6, 9.
        /// </summary>
        private static List<DdlLogOperation> GetDropOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex,
            PrimaryKeyOperationContext mainOperationContext)
        {
            int currentOperationIndex = mainOperationIndex - 1;

            int indexDropPkOperation = GetIndexOfDropPkOperation(operations, currentOperationIndex, mainOperationContext.Id);
            if (indexDropPkOperation == -1)
                return null;

            int startIndex = indexDropPkOperation + 1;

            List<DdlLogOperation> operationsToGroup = new List<DdlLogOperation>();
            operationsToGroup.Add(operations[indexDropPkOperation]);

            Queue<PrimaryKeyOperationContext> dropContexts = FindDropContexts(operations, startIndex, currentOperationIndex,
                mainOperationContext.Id);
            if (dropContexts.Count <= 0)
                return null;

            // Skips past the queued drops so the compression range starts at the first re-insert.
            startIndex += dropContexts.Count;

            List<DdlLogOperation> operationsToRemove = CompressRecreateUqOperations(operations, startIndex, currentOperationIndex,
                    mainOperationContext.Id, dropContexts);

            if (operationsToRemove == null || operationsToRemove.Count <= 0)
                return null;

            operationsToGroup.AddRange(operationsToRemove);
            return operationsToGroup;
        }

        /// <summary>
        /// Recognises a sysindexes delete for mainOperationId whose index id is above 1; the
        /// context carries that index id so a later re-insert can be paired with it.
        /// </summary>
        private static PrimaryKeyOperationContext GetDropUqOperationContext(DdlLogOperation operation, int mainOperationId)
        {
            if (!(operation.MainOperation is DeleteRowOperation mainOperation) ||
                !mainOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow mainOperationRow = mainOperation[mainOperation.SlotId];

            int newId = (int)OfflineDataReaderHelper.GetValue(mainOperationRow[1].GetValue());
            if (newId != mainOperationId)
                return null;

            short rowIndId = (short)OfflineDataReaderHelper.GetValue(mainOperationRow[4].GetValue());
            if (rowIndId <= CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(operation, rowIndId);
        }

        /// <summary>
        /// Searches backwards from startIndex, so the primary key drop nearest the main operation
        /// wins; returns -1 when none exists or when startIndex is negative.
        /// </summary>
        private static int GetIndexOfDropPkOperation(IList<DdlLogOperation> operations, int startIndex, int mainOperationId)
        {
            for (int i = startIndex; i >= 0; i--)
            {
                if (IsDropPkOperation(operations[i], mainOperationId))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Variant taking a single DML operation: an insert of a sysindexes row with column 1 equal
        /// to id and index id above 1, returned with both values so IsDeleteUqOperation can compare
        /// them.
        /// </summary>
        private static PrimaryKeyOperationContext GetInsertUqOperationContext(DmlLogOperation operation, int id)
        {
            if (!(operation is InsertRowOperation insertOperation) ||
                !insertOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow operationRow = insertOperation[insertOperation.SlotId];

            int rowId = (int)OfflineDataReaderHelper.GetValue(operationRow[1].GetValue());
            if (rowId != id)
                return null;

            short indId = (short)OfflineDataReaderHelper.GetValue(operationRow[4].GetValue());
            if (indId <= CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(rowId, indId);
        }

        /// <summary>
        /// Variant used by CompressRecreateUqOperations: looks only at the operation's main DML and
        /// stores the index id in the context, for pairing with a queued drop.
        /// </summary>
        private static PrimaryKeyOperationContext GetInsertUqOperationContext(DdlLogOperation operation, int mainOperationId)
        {
            if (!(operation.MainOperation is InsertRowOperation mainOperation) ||
                !mainOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow mainOperationRow = mainOperation[mainOperation.SlotId];

            int newId = (int)OfflineDataReaderHelper.GetValue(mainOperationRow[1].GetValue());
            if (newId != mainOperationId)
                return null;

            short rowIndId = (short)OfflineDataReaderHelper.GetValue(mainOperationRow[4].GetValue());
            if (rowIndId <= CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(operation, rowIndId);
        }

        /// <summary>
        /// Same checks as the DML variant of GetInsertUqOperationContext, except that the index id
        /// must be exactly 1.
        /// </summary>
        private static PrimaryKeyOperationContext GetInsertUqOperationContext2(DmlLogOperation operation, int id)
        {
            if (!(operation is InsertRowOperation insertOperation) ||
                !insertOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow operationRow = insertOperation[insertOperation.SlotId];

            int rowId = (int)OfflineDataReaderHelper.GetValue(operationRow[1].GetValue());
            if (rowId != id)
                return null;

            short indId = (short)OfflineDataReaderHelper.GetValue(operationRow[4].GetValue());
            if (indId != CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(rowId, indId);
        }

        /// <summary>
        /// The main drop is a delete of a sysobjects row of type PK, and the context holds its
        /// column 9 value as the id that later sysindexes rows must match. Unlike the create path,
        /// the operation's own DML is not checked.
        /// </summary>
        private static PrimaryKeyOperationContext GetMainDropOperationContext(DdlLogOperation operation)
        {
            if (!(operation.MainOperation is DeleteRowOperation mainOperation) ||
                !mainOperation.Table.FullName.Equals("[dbo].[sysobjects]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow mainOperationRow = mainOperation[mainOperation.SlotId];

            string type = OfflineDataReaderHelper.GetValue(mainOperationRow[3].GetValue()) as string;
            if (string.IsNullOrEmpty(type) || !type.Equals(PRIMARY_KEY_TYPE, StringComparison.OrdinalIgnoreCase))
                return null;

            int pid = (int)OfflineDataReaderHelper.GetValue(mainOperationRow[9].GetValue());

            return new PrimaryKeyOperationContext(operation, pid);
        }

        /// <summary>
        /// Returns false and leaves the list untouched when the expected preceding deletes are not
        /// all there.
        /// </summary>
        private static bool GroupCreateOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            List<DdlLogOperation> operationsToGroup = GetCreateOperationsToGroup(operations, mainOperationIndex, mainOperationContext);
            if (operationsToGroup == null)
                return false;

            GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);
            return true;
        }

        private static bool GroupDropOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            List<DdlLogOperation> operationsToGroup = GetDropOperationsToGroup(operations, mainOperationIndex, mainOperationContext);
            if (operationsToGroup == null)
                return false;

            GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);
            return true;
        }

        /// <summary>
        /// True only for a sysindexes delete whose column 1 and index id both equal those of the
        /// given insert context.
        /// </summary>
        private static bool IsDeleteUqOperation(DdlLogOperation operation, PrimaryKeyOperationContext insertUqOperationContext)
        {
            if (!(operation.MainOperation is DeleteRowOperation dmlOperation) ||
                !dmlOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            IRow operationRow = dmlOperation[dmlOperation.SlotId];

            int rowId = (int)OfflineDataReaderHelper.GetValue(operationRow[1].GetValue());
            short indId = (short)OfflineDataReaderHelper.GetValue(operationRow[4].GetValue());

            return rowId == insertUqOperationContext.Id &&
                   indId == insertUqOperationContext.IndId;
        }

        /// <summary>
        /// The primary key index drop: a sysindexes delete for mainOperationId with status bit 2048
        /// set and index id exactly 1.
        /// </summary>
        private static bool IsDropPkOperation(DdlLogOperation operation, int mainOperationId)
        {
            if (!(operation.MainOperation is DeleteRowOperation mainOperation) ||
                !mainOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            IRow mainOperationRow = mainOperation[mainOperation.SlotId];

            int rowId = (int)OfflineDataReaderHelper.GetValue(mainOperationRow[1].GetValue());
            if (rowId != mainOperationId)
                return false;

            int status = (int)OfflineDataReaderHelper.GetValue(mainOperationRow[2].GetValue());
            if (!IsPrimaryKeyStatus(status))
                return false;

            short rowIndId = (short)OfflineDataReaderHelper.GetValue(mainOperationRow[4].GetValue());
            return rowIndId == CLUSTERED_INDEX_VALUE;
        }

        /// <summary>
        /// Accepts an internal operation with exactly one sysindexes update in which
        /// GetModifiedFields finds no modified field, and whose after-row has mainOperationId and
        /// index id 0. Such entries may sit between re-inserts and are grouped without consuming a
        /// drop.
        /// </summary>
        private static bool IsInternalUpdateOperation(DdlLogOperation operation, int mainOperationId)
        {
            if (!operation.IsInternalOperation || operation.DmlOperations.Count != 1)
                return false;

            if (!(operation.DmlOperations[0] is UpdateRowOperation internalOperation) ||
                !internalOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            if (DdlAuditingHelper.GetModifiedFields(internalOperation).Count > 0)
                return false;

            IRow rowAfter = internalOperation.RowAfter;

            int rowId = (int)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
            if (rowId != mainOperationId)
                return false;

            short rowIndId = (short)OfflineDataReaderHelper.GetValue(rowAfter[4].GetValue());
            return rowIndId == 0;
        }

        /// <summary>
        /// Tests bit 2048 of the sysindexes status value; all other bits are ignored.
        /// </summary>
        private static bool IsPrimaryKeyStatus(int status)
        {
            return (status & 2048) > 0;
        }

        #endregion
    }
}
