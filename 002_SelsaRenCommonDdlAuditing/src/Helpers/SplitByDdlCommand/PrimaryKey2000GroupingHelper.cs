/*
 * Merges the separate log entries that a SQL Server 2000 primary key create or drop leaves behind
 * into the one DDL operation that inserts or deletes the constraint's sysobjects row. Each public
 * pass walks the operation list from the end and recognises a main operation by its sysobjects row
 * of type PK. It then checks that the earlier entries around it form the expected pattern of
 * sysindexes inserts, deletes and updates for the same object id. When the pattern holds,
 * GroupOperations moves their DML into the main operation and removes them from the list, so the
 * list shrinks in place; a mismatch leaves it untouched for that main operation.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Log;
using SelsaRen.Engine;

using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.OfflineMetadata.Helpers;


namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    //http://msdn.microsoft.com/en-us/library/aa260645(v=sql.80).aspx
    internal static class PrimaryKey2000GroupingHelper
    {
        #region Constants

        /// <summary>
        /// indid of the clustered index row in sysindexes. The Uq helpers accept only rows with a
        /// larger indid, and internal updates are matched on indid 0.
        /// </summary>
        private const int CLUSTERED_INDEX_VALUE = 1;
        /// <summary>
        /// sysobjects type value, compared ignoring case against column 3 of the inserted or
        /// deleted row.
        /// </summary>
        private const string PRIMARY_KEY_TYPE = "PK";

        #endregion Constants

        #region Methods

        /// <summary>
        /// Pairs each PK create with the sysindexes deletes logged just before it. The loop walks
        /// backwards, so removals, which only hit lower indexes, never skip an unvisited entry.
        /// After a merge the current entry has moved down by the number removed, so its index is
        /// looked up again before stepping on. Example: with the main entry at 10 and entries 8 and
        /// 9 merged, the main now sits at 8 and the scan resumes at 7.
        /// </summary>
        public static void GroupCreateOperations(List<DdlLogOperation> operations)
        {
            for (int i = operations.Count - 1; i >= 0; )
            {
                DdlLogOperation currentOperation = operations[i];
                PrimaryKeyOperationContext mainOperationContext = FindMainOperation(currentOperation);
                // The short-circuit runs the grouping helper only for a recognised main operation.
                if (mainOperationContext != null && GroupCreateOperations(operations, i, mainOperationContext))
                {
                    i = operations.IndexOf(currentOperation);
                    i--;
                }
                else
                {
                    i--;
                }
            }
        }

        /// <summary>
        /// Second create pass. For a PK create it looks for a Delete and then an Update of the
        /// clustered sysindexes row in the two entries directly before it, and folds both into the
        /// main operation. Unlike GroupCreateOperations, it matches only indid 1 and only those two
        /// fixed neighbours.
        /// </summary>
        public static void GroupCreateOperations2(List<DdlLogOperation> operations)
        {
            int i = operations.Count - 1;
            while (i >= 0)
            {
                DdlLogOperation currentOperation = operations[i];
                PrimaryKeyOperationContext mainOperationContext = FindMainOperation(currentOperation);
                if (mainOperationContext != null)
                {
                    PrimaryKeyOperationContext insertUqOperationContext = null;
                    // Takes the first DML insert into sysindexes for the main id with indid 1.
                    // GetInsertUqOperationContext2 does not check the status bit, so any clustered
                    // row for that id qualifies.
                    foreach (DmlLogOperation dmlOperation in mainOperationContext.DdlOperation.DmlOperations)
                    {
                        insertUqOperationContext = GetInsertUqOperationContext2(dmlOperation, mainOperationContext.Id);
                        if (insertUqOperationContext != null)
                            break;
                    }

                    // i >= 2 keeps both neighbour reads inside the list. The entry at i-1 must be
                    // the Update and the one at i-2 the Delete, both on the same id with indid 1.
                    if (insertUqOperationContext != null && i >= 2
                        && CheckPreviousOperation(operations[i - 1], DmlOperationType.Update, insertUqOperationContext.Id, insertUqOperationContext.IndId)
                        && CheckPreviousOperation(operations[i - 2], DmlOperationType.Delete, insertUqOperationContext.Id, insertUqOperationContext.IndId))
                    {
                        List<DdlLogOperation> operationsToGroup = new List<DdlLogOperation>();
                        operationsToGroup.Add(operations[i - 1]);
                        operationsToGroup.Add(operations[i - 2]);

                        GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);
                    }

                    // The re-lookup runs even when nothing was grouped, and then simply yields i
                    // again.
                    i = operations.IndexOf(currentOperation);
                    i--;
                }
                else
                    i--;
            }
        }

        /// <summary>
        /// Folds a PK drop together with the entries logged before it: the clustered PK index
        /// delete, the unique index deletes right after it, and their re-inserts. It uses the same
        /// backward walk and index re-lookup as GroupCreateOperations, because merged entries
        /// always lie before the main one.
        /// </summary>
        public static void GroupDropOperations(List<DdlLogOperation> operations)
        {
            for (int i = operations.Count - 1; i >= 0; )
            {
                DdlLogOperation currentOperation = operations[i];
                PrimaryKeyOperationContext mainOperationContext = GetMainDropOperationContext(currentOperation);
                if (mainOperationContext != null && GroupDropOperations(operations, i, mainOperationContext))
                {
                    i = operations.IndexOf(currentOperation);
                    i--;
                }
                else
                {
                    i--;
                }
            }
        }

        /// <summary>
        /// Moves each listed operation's DML into mainOperation and removes that operation from the
        /// list. It then re-sorts by LSN, so DML taken from earlier entries, which is appended
        /// after the main operation's own, returns to log order. An empty list changes nothing.
        /// </summary>
        public static void GroupOperations(DdlLogOperation mainOperation, IList<DdlLogOperation> operations, List<DdlLogOperation> operationsToGroup)
        {
            foreach (DdlLogOperation operation in operationsToGroup)
            {
                mainOperation.DmlOperations.AddRange(operation.DmlOperations);
                operations.Remove(operation);
            }

            if (operationsToGroup.Count > 0)
                mainOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
        }

        #endregion Methods

        #region Implementation

        /// <summary>
        /// True only when the entry's main operation is of the given type on sysindexes, and the
        /// row at its SlotId has id (column 1) and indid (column 4) equal to the given values.
        /// </summary>
        private static bool CheckPreviousOperation(DdlLogOperation operation, DmlOperationType operationType, int id, int indId)
        {
            InsertDeleteRowOperation operationRow = operation.MainOperation as InsertDeleteRowOperation;

            if (operationRow == null)
                return false;
            if (operationRow.OperationType != operationType)
                return false;

            if (!operationRow.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            IRow row = operationRow[operationRow.SlotId];

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != id)
                return false;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            if (indid != indId)
                return false;

            return true;
        }

        /// <summary>
        /// Builds the drop and re-create sequence over startIndex..endIndex. Internal sysindexes
        /// updates are kept in place. Every other entry must re-insert a sysindexes row whose indid
        /// equals that of the next queued drop, and that drop is placed just before it. Example:
        /// with drops queued for indid 2 then 3 and the range [update, insert 2, insert 3], the
        /// result is [update, drop 2, insert 2, drop 3, insert 3].
        /// </summary>
        private static List<DdlLogOperation> CompressRecreateUqOperations(IList<DdlLogOperation> operations, int startIndex, int endIndex,
            int mainOperationId, Queue<PrimaryKeyOperationContext> dropContexts)
        {
            List<DdlLogOperation> compressedOperations = new List<DdlLogOperation>();
            for (int i = startIndex; i <= endIndex; i++)
            {
                DdlLogOperation operation = operations[i];
                if (!IsInternalUpdateOperation(operation, mainOperationId))
                {
                    PrimaryKeyOperationContext insertUqContext = GetInsertUqOperationContext(operation, mainOperationId);
                    if (insertUqContext == null || dropContexts.Count == 0)
                        return null;

                    PrimaryKeyOperationContext dropContext = dropContexts.Dequeue();
                    // Both contexts are built by the two-argument constructor from the indid, so
                    // Id compares indids here. Drops must be re-created in the same order they
                    // were dropped.
                    if (dropContext.Id != insertUqContext.Id)
                        return null;

                    compressedOperations.Add(dropContext.DdlOperation);
                }

                compressedOperations.Add(operation);
            }

            // A drop left in the queue was never re-created in the range, so the whole group is
            // rejected.
            return dropContexts.Count == 0
                ? compressedOperations
                : null;
        }

        /// <summary>
        /// Collects, in list order, the unbroken run of entries from startIndex that delete a
        /// sysindexes row of the main id with indid above 1, stopping at the first entry that does
        /// not. The queue is empty when the first entry already fails or when startIndex exceeds
        /// endIndex.
        /// </summary>
        private static Queue<PrimaryKeyOperationContext> FindDropContexts(IList<DdlLogOperation> operations, int startIndex, int endIndex, int mainOperationId)
        {
            Queue<PrimaryKeyOperationContext> pkContexts = new Queue<PrimaryKeyOperationContext>();
            for (int i = startIndex; i <= endIndex; i++)
            {
                PrimaryKeyOperationContext dropUqOperationContext = GetDropUqOperationContext(operations[i], mainOperationId);
                if (dropUqOperationContext == null)
                    break;

                pkContexts.Enqueue(dropUqOperationContext);
            }

            return pkContexts;
        }

        /// <summary>
        /// Searches the entry's own DML for the sysindexes insert for pid that has the primary-key
        /// status bit and indid 1. The returned context carries the position i of that DML, which
        /// GetCreateOperationsToGroup reads as IndId to scan only the DML after it.
        /// </summary>
        private static PrimaryKeyOperationContext FindInsertPkOperation(DdlLogOperation operation, int pid)
        {
            for (int i = 0; i < operation.DmlOperations.Count; i++)
            {
                InsertRowOperation insertOperation = operation.DmlOperations[i] as InsertRowOperation;
                if (insertOperation == null)
                    continue;
                if (!insertOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                    continue;

                IRow row = insertOperation[insertOperation.SlotId];

                int pid2 = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                if (pid2 != pid)
                    continue;

                int status = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                if (!IsPrimaryKeyStatus(status))
                    continue;

                short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                if (indid != CLUSTERED_INDEX_VALUE)
                    continue;

                return new PrimaryKeyOperationContext(operation, pid, i);
            }

            return null;
        }

        /// <summary>
        /// A main create is an entry whose main operation inserts a sysobjects row of type PK, with
        /// column 9 of that row giving the id. It counts only if the entry's own DML also holds the
        /// clustered PK insert into sysindexes for that id; otherwise null is returned.
        /// </summary>
        private static PrimaryKeyOperationContext FindMainOperation(DdlLogOperation operation)
        {
            InsertRowOperation mainOperation = operation.MainOperation as InsertRowOperation;
            if (mainOperation == null)
                return null;

            if (!mainOperation.Table.FullName.Equals("[dbo].[sysobjects]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow row = mainOperation[mainOperation.SlotId];

            string type = OfflineDataReaderHelper.GetValue(row[3].GetValue()) as string;
            if (string.IsNullOrEmpty(type))
                return null;
            if (!type.Equals(PRIMARY_KEY_TYPE, StringComparison.OrdinalIgnoreCase))
                return null;

            int pid = (int)OfflineDataReaderHelper.GetValue(row[9].GetValue());
            return FindInsertPkOperation(operation, pid);
        }

        /// <summary>
        /// Walks the main operation's DML backwards, from the last one down to just after the PK
        /// insert. Each unique index insert it meets must be matched by the next earlier list entry
        /// deleting the same id and indid, so later inserts pair with nearer entries. Example: with
        /// inserts for indid 2 then 3 and the main entry at 10, entry 9 must delete indid 3 and
        /// entry 8 indid 2. A missing or mismatched delete returns null, and no unique inserts
        /// gives an empty list.
        /// </summary>
        private static List<DdlLogOperation> GetCreateOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            int mainOperationDmlIndex = mainOperationContext.IndId;

            int currentOperationIndex = mainOperationIndex - 1;
            // With the main entry first in the list there is nothing before it to group.
            if (currentOperationIndex < 0)
                return null;

            List<DdlLogOperation> groupOperations = new List<DdlLogOperation>();
            DdlLogOperation mainDdlOperation = mainOperationContext.DdlOperation;
            for (int i = mainDdlOperation.DmlOperations.Count - 1; i > mainOperationDmlIndex; i--)
            {
                PrimaryKeyOperationContext insertUqOperationContext = GetInsertUqOperationContext(mainDdlOperation.DmlOperations[i], mainOperationContext.Id);
                if (insertUqOperationContext == null)
                    continue;

                if (currentOperationIndex < 0)
                    return null;

                DdlLogOperation operation = operations[currentOperationIndex--];

                if (!IsDeleteUqOperation(operation, insertUqOperationContext))
                    return null;

                groupOperations.Add(operation);
            }

            return groupOperations;
        }

        /// <summary>
        /// Finds the closest earlier delete of the clustered PK sysindexes row. Right after it
        /// there must be a run of unique index deletes, followed, up to the entry before the main
        /// one, by their re-inserts interleaved with internal updates. Example: 5 drop PK, 6 drop
        /// indid 2, 7 drop indid 3, 8 internal update, 9 insert 2, 10 insert 3, 11 main gives the
        /// group 5, 8, 6, 9, 7, 10.
        /// </summary>
        private static List<DdlLogOperation> GetDropOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            int operationIndex = mainOperationIndex - 1;
            // When the main entry is at index 0, the search starts at -1 and returns -1.
            int dropPkIndex = GetIndexOfDropPkOperation(operations, operationIndex, mainOperationContext.Id);
            if (dropPkIndex == -1)
                return null;

            int internalOperationIndex = dropPkIndex + 1;
            List<DdlLogOperation> groupOperations = new List<DdlLogOperation>();
            groupOperations.Add(operations[dropPkIndex]);

            Queue<PrimaryKeyOperationContext> dropContexts = FindDropContexts(operations, internalOperationIndex, operationIndex, mainOperationContext.Id);
            if (dropContexts.Count == 0)
                return null;

            // Skips the queued deletes so compression starts at the first entry after them.
            internalOperationIndex += dropContexts.Count;

            List<DdlLogOperation> compressedOperations = CompressRecreateUqOperations(operations, internalOperationIndex, operationIndex, mainOperationContext.Id, dropContexts);
            // An empty range leaves the queue unconsumed, so CompressRecreateUqOperations returns
            // null in that case too.
            if (compressedOperations == null || compressedOperations.Count == 0)
                return null;

            groupOperations.AddRange(compressedOperations);
            return groupOperations;
        }

        /// <summary>
        /// Recognises an entry whose main operation deletes a sysindexes row of the main id with
        /// indid above 1. The context is built from that indid so later matching compares indids.
        /// </summary>
        private static PrimaryKeyOperationContext GetDropUqOperationContext(DdlLogOperation operation, int mainOperationId)
        {
            DeleteRowOperation deleteOperation = operation.MainOperation as DeleteRowOperation;
            if (deleteOperation == null)
                return null;
            if (!deleteOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow row = deleteOperation[deleteOperation.SlotId];

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != mainOperationId)
                return null;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            if (indid <= CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(operation, indid);
        }

        /// <summary>
        /// Scans from startIndex down to 0 for the nearest delete of the main id's clustered
        /// primary-key sysindexes row, returning its index or -1. The search is unbounded, so
        /// unrelated entries between the match and the main entry make the run or compression
        /// checks fail, unless they are internal updates.
        /// </summary>
        private static int GetIndexOfDropPkOperation(IList<DdlLogOperation> operations, int startIndex, int mainOperationId)
        {
            for (int i = startIndex; i >= 0; i--)
            {
                DdlLogOperation operation = operations[i];
                if (IsDropPkOperation(operation, mainOperationId))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Tests a single DML operation for a sysindexes insert of the given id with indid above 1.
        /// The context carries the id and indid but no owning entry.
        /// </summary>
        private static PrimaryKeyOperationContext GetInsertUqOperationContext(DmlLogOperation operation, int id)
        {
            InsertRowOperation insertOperation = operation as InsertRowOperation;
            if (insertOperation == null)
                return null;

            if (!insertOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow row = insertOperation[insertOperation.SlotId];

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != id)
                return null;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            if (indid <= CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(pid, indid);
        }

        /// <summary>
        /// Applies the same test to an entry's main operation. The context holds the entry and the
        /// indid, matching the shape GetDropUqOperationContext builds so the two can be compared by
        /// Id.
        /// </summary>
        private static PrimaryKeyOperationContext GetInsertUqOperationContext(DdlLogOperation operation, int mainOperationId)
        {
            InsertRowOperation insertOperation = operation.MainOperation as InsertRowOperation;
            if (insertOperation == null)
                return null;
            if (!insertOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow row = insertOperation[insertOperation.SlotId];

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != mainOperationId)
                return null;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            if (indid <= CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(operation, (int)indid);
        }

        /// <summary>
        /// Accepts only indid 1 rows of the given id, with no status check.
        /// </summary>
        private static PrimaryKeyOperationContext GetInsertUqOperationContext2(DmlLogOperation operation, int id)
        {
            InsertRowOperation insertOperation = operation as InsertRowOperation;
            if (insertOperation == null)
                return null;

            if (!insertOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow row = insertOperation[insertOperation.SlotId];

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != id)
                return null;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            if (indid != CLUSTERED_INDEX_VALUE)
                return null;

            return new PrimaryKeyOperationContext(pid, indid);
        }

        /// <summary>
        /// Recognises a PK drop by its main operation deleting a sysobjects row of type PK, with
        /// column 9 as the id. Unlike FindMainOperation, it does not look for a sysindexes row in
        /// the entry's own DML.
        /// </summary>
        private static PrimaryKeyOperationContext GetMainDropOperationContext(DdlLogOperation operation)
        {
            DeleteRowOperation mainOperation = operation.MainOperation as DeleteRowOperation;
            if (mainOperation == null)
                return null;

            if (!mainOperation.Table.FullName.Equals("[dbo].[sysobjects]", StringComparison.OrdinalIgnoreCase))
                return null;

            IRow row = mainOperation[mainOperation.SlotId];

            string type = OfflineDataReaderHelper.GetValue(row[3].GetValue()) as string;
            if (string.IsNullOrEmpty(type))
                return null;
            if (!type.Equals(PRIMARY_KEY_TYPE, StringComparison.OrdinalIgnoreCase))
                return null;

            int pid = (int)OfflineDataReaderHelper.GetValue(row[9].GetValue());
            return new PrimaryKeyOperationContext(operation, pid);
        }

        /// <summary>
        /// Returns true even when the group found is empty, in which case GroupOperations changes
        /// nothing.
        /// </summary>
        private static bool GroupCreateOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            List<DdlLogOperation> groupOperations = GetCreateOperationsToGroup(operations, mainOperationIndex, mainOperationContext);
            if (groupOperations == null)
                return false;

            GroupOperations(mainOperationContext.DdlOperation, operations, groupOperations);
            return true;
        }

        /// <summary>
        /// Returns false when the drop pattern does not match; otherwise the list has already been
        /// shortened.
        /// </summary>
        private static bool GroupDropOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            List<DdlLogOperation> groupOperations = GetDropOperationsToGroup(operations, mainOperationIndex, mainOperationContext);
            if (groupOperations == null)
                return false;

            GroupOperations(mainOperationContext.DdlOperation, operations, groupOperations);
            return true;
        }

        /// <summary>
        /// Matches when the entry deletes the sysindexes row with exactly the id and indid of the
        /// given insert context.
        /// </summary>
        private static bool IsDeleteUqOperation(DdlLogOperation operation, PrimaryKeyOperationContext insertUqOperationContext)
        {
            DeleteRowOperation deleteOperation = operation.MainOperation as DeleteRowOperation;
            if (deleteOperation == null)
                return false;

            if (!deleteOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            Row deleteRow = deleteOperation[deleteOperation.SlotId];
            int id = (int)OfflineDataReaderHelper.GetValue(deleteRow[1].GetValue());
            short indId = (short)OfflineDataReaderHelper.GetValue(deleteRow[4].GetValue());

            return id == insertUqOperationContext.Id && indId == insertUqOperationContext.IndId;
        }

        /// <summary>
        /// True for the delete of the main id's sysindexes row that has the primary-key status bit
        /// and indid 1.
        /// </summary>
        private static bool IsDropPkOperation(DdlLogOperation operation, int mainOperationId)
        {
            DeleteRowOperation deleteOperation = operation.MainOperation as DeleteRowOperation;
            if (deleteOperation == null)
                return false;

            if (!deleteOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            IRow row = deleteOperation[deleteOperation.SlotId];

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != mainOperationId)
                return false;

            int status = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
            if (!IsPrimaryKeyStatus(status))
                return false;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            return indid == CLUSTERED_INDEX_VALUE;
        }

        /// <summary>
        /// Accepts an internal entry holding exactly one DML, an update on sysindexes for the main
        /// id with indid 0, for which GetModifiedFields reports no fields. Such entries stay inside
        /// a drop group without needing a matching drop.
        /// </summary>
        private static bool IsInternalUpdateOperation(DdlLogOperation operation, int mainOperationId)
        {
            if (!operation.IsInternalOperation)
                return false;
            if (operation.DmlOperations.Count != 1)
                return false;

            UpdateRowOperation updateOperation = operation.DmlOperations[0] as UpdateRowOperation;
            if (updateOperation == null || !updateOperation.Table.FullName.Equals("[dbo].[sysindexes]", StringComparison.OrdinalIgnoreCase))
                return false;

            List<int> modifiedFields = DdlAuditingHelper.GetModifiedFields(updateOperation);
            if (modifiedFields.Count > 0)
                return false;

            // id and indid are read from the after-image of the update.
            IRow row = updateOperation.RowAfter;

            int pid = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
            if (pid != mainOperationId)
                return false;

            short indid = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
            return indid == 0;
        }

        private static bool IsPrimaryKeyStatus(int status)
        {
            // Tests bit 0x800 of the sysindexes status column. Any status with that bit set
            // passes, whatever its other bits.
            return (status & 0x800) > 0; // 2048
        }

        #endregion Implementation
    }
}
