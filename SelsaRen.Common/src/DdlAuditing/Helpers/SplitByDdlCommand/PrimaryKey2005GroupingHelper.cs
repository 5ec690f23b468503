/*
 * Finds runs of DDL log operations that together create or drop a primary key and folds them into
 * one main operation. Matching reads row images from [sys].[sysidxstats], [sys].[sysschobjs] and
 * [sys].[sysrowsets], and PrimaryKeyOperationContext carries the operation together with the Id
 * and IndId values used for pairing. GroupCreateOperations scans forward from clustered
 * sysidxstats inserts, while GroupDropOperations scans backward from PK-typed sysschobjs deletes.
 * Any mismatch yields null and leaves the list untouched. A full match moves the DML of the
 * matched operations into the main one and removes those operations from the list.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal static class PrimaryKey2005GroupingHelper
	{
		/// <summary>
		/// Column 7 of a sysidxstats row is compared against these two values; every test below
		/// requires one of them.
		/// </summary>
		private const byte CLUSTERED_TYPE = 1;
		private const byte NONCLUSTERED_TYPE = 2;
		private const string STATUS_COLUMN_NAME = "status";
		private const string PRIMARY_KEY_TYPE = "PK";

		/// <summary>
		/// Requires each operation from startIndex to endIndex to be a nonclustered sysidxstats
		/// insert for mainOperationId, matched in order against drop contexts dequeued from the
		/// caller's queue. It returns alternating drop and insert operations, or null if any
		/// operation does not match, the queue runs out, or contexts are left over. An empty range
		/// returns an empty list only when the queue is already empty.
		/// </summary>
		public static List<DdlLogOperation> CompressRecreateUqOperations(IList<DdlLogOperation> operations, int startIndex, int endIndex, int mainOperationId, Queue<PrimaryKeyOperationContext> dropContexts)
		{
			var groupedOperations = new List<DdlLogOperation>();

			for (var i = startIndex; i <= endIndex; i++)
			{
				var insertOperation = operations[i];
				var insertContext = GetInsertUqOperationContext(insertOperation, mainOperationId);

				if (insertContext == null || dropContexts.Count <= 0)
					return null;

				var dropContext = dropContexts.Dequeue();

				// The n-th insert must match the IndId of the n-th queued drop.
				if (dropContext.IndId != insertContext.Id)
					return null;

				groupedOperations.Add(dropContext.DdlOperation);
				groupedOperations.Add(insertOperation);
			}

			if (dropContexts.Count > 0)
				return null;

			return groupedOperations;
		}

		/// <summary>
		/// Collects the unbroken run of nonclustered sysidxstats deletes for mainOperationId that
		/// starts at startIndex; the first other operation ends the run, so the queue may be empty.
		/// </summary>
		public static Queue<PrimaryKeyOperationContext> FindDropContexts(IList<DdlLogOperation> operations, int startIndex, int endIndex, int mainOperationId)
		{
			var dropContexts = new Queue<PrimaryKeyOperationContext>();

			for (var i = startIndex; i <= endIndex; i++)
			{
				var dropContext = GetDropUqOperationContext(operations[i], mainOperationId);

				if (dropContext == null)
					break;

				dropContexts.Enqueue(dropContext);
			}

			return dropContexts;
		}

		/// <summary>
		/// Searches backward for a clustered sysidxstats delete of mainOperationId with the primary
		/// key status bit set; a startIndex of -1 returns -1 straight away.
		/// </summary>
		public static int GetIndexOfDropPkOperation(IList<DdlLogOperation> operations, int startIndex, int mainOperationId)
		{
			for (var i = startIndex; i >= 0; i--)
			{
				if (IsDropPkOperation(operations[i], mainOperationId))
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Recognises the main operation of a drop: a delete of a sysschobjs row whose column 6
		/// equals PK, ignoring case. Column 7 of that row becomes the Id that every later match is
		/// checked against.
		/// </summary>
		public static PrimaryKeyOperationContext GetMainDropOperationContext(DdlLogOperation operation)
		{
			var deleteOperation = operation.MainOperation as DeleteRowOperation;

			if (deleteOperation == null || !deleteOperation.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase))
				return null;

			var row = deleteOperation[deleteOperation.SlotId];
			var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;

			if (string.IsNullOrEmpty(type) || !type.Equals(PRIMARY_KEY_TYPE, StringComparison.OrdinalIgnoreCase))
				return null;

			var id = (int) OfflineDataReaderHelper.GetValue(row[7].GetValue());

			return new PrimaryKeyOperationContext(operation, id);
		}

		/// <summary>
		/// Tries each clustered sysidxstats insert as the main operation of a create. Grouping
		/// removes operations from the list, so the next index is recomputed from the current
		/// operation's new position.
		/// </summary>
		public static void GroupCreateOperations(List<DdlLogOperation> operations)
		{
			for (var i = 0; i < operations.Count; )
			{
				var currentOperation = operations[i];

				var mainOperationContext = GetMainCreateOperationContext(currentOperation);

				// If the current operation was itself folded into an earlier sysschobjs insert,
				// IndexOf returns -1 and the scan restarts at 0.
				i = mainOperationContext != null && GroupCreateOperations(operations, i, mainOperationContext)
				    	? operations.IndexOf(currentOperation) + 1
				    	: i + 1;
			}
		}

		/// <summary>
		/// Scans backward; the grouped operations all lie before the main drop, which stays in the
		/// list, and IndexOf finds its position after they are removed.
		/// </summary>
		public static void GroupDropOperations(List<DdlLogOperation> operations)
		{
			for (var i = operations.Count - 1; i >= 0; )
			{
				var currentOperation = operations[i];

				var mainOperationContext = GetMainDropOperationContext(currentOperation);

				i = mainOperationContext != null && GroupDropOperations(operations, i, mainOperationContext)
				    	? operations.IndexOf(currentOperation) - 1
				    	: i - 1;
			}
		}

		/// <summary>
		/// Appends the DML of each grouped operation to the main operation and removes the grouped
		/// operation from the list. The merged DML is then sorted by LSN, because the grouped list
		/// is built in matching order rather than log order.
		/// </summary>
		public static void GroupOperations(DdlLogOperation mainOperation, IList<DdlLogOperation> operations, List<DdlLogOperation> operationsToGroup)
		{
			foreach (var operationToGroup in operationsToGroup)
			{
				mainOperation.DmlOperations.AddRange(operationToGroup.DmlOperations);
				operations.Remove(operationToGroup);
			}

			if (operationsToGroup.Count > 0)
				mainOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
		}

		/// <summary>
		/// Expects one internal sysrowsets insert per queued drop, in queue order, each matching on
		/// both Id and IndId. The run ends at the first operation that is not such an insert. The
		/// result is null if contexts remain or if an insert finds the queue already empty.
		/// </summary>
		private static List<DdlLogOperation> CheckDropInternalOperations(IList<DdlLogOperation> operations, int startIndex, int endIndex, Queue<PrimaryKeyOperationContext> mainOperationsContexts)
		{
			var internalOperations = new List<DdlLogOperation>();

			for (var i = startIndex; i <= endIndex; i++)
			{
				var operation = operations[i];
				var internalContext = GetInternalOperationContext(operation);

				if (internalContext == null)
					break;

				if (mainOperationsContexts.Count <= 0)
					return null;

				var mainContext = mainOperationsContexts.Dequeue();

				if (internalContext.Id != mainContext.Id || internalContext.IndId != mainContext.IndId)
					return null;

				internalOperations.Add(operation);
			}

			if (mainOperationsContexts.Count > 0)
				return null;

			return internalOperations;
		}

		/// <summary>
		/// Requires the range to hold exactly one internal insert per context. The range is walked
		/// from its end while the contexts are taken from the start, because the contexts were
		/// gathered by scanning backward: contexts [A, B] pair A with endIndex and B with endIndex
		/// - 1.
		/// </summary>
		private static List<DdlLogOperation> CheckInternalInsertUqOperations(IList<DdlLogOperation> operations, int startIndex, int endIndex, IList<PrimaryKeyOperationContext> insertUqOperationContexts)
		{
			if (endIndex - startIndex + 1 != insertUqOperationContexts.Count)
				return null;

			var groupedOperations = new List<DdlLogOperation>();

			var contextIndex = 0;
			for (var i = endIndex; i >= startIndex; i--)
			{
				var operation = operations[i];

				if (!IsInternalInsertUqOperation(operation, insertUqOperationContexts[contextIndex]))
					return null;

				groupedOperations.Add(operation);
				contextIndex++;
			}

			return groupedOperations;
		}

		/// <summary>
		/// Searches forward for the closing status update of the main clustered entry; returns -1
		/// if there is none.
		/// </summary>
		private static int FindIndexOfLastOperation(IList<DdlLogOperation> operations, int startIndex, PrimaryKeyOperationContext mainOperationContext)
		{
			for (var i = startIndex; i < operations.Count; i++)
			{
				if (IsLastOperation(operations[i], mainOperationContext))
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Matches a create around the clustered insert at mainOperationIndex. After that insert
		/// come optional internal sysrowsets inserts, then nonclustered inserts, then the closing
		/// status update. Each nonclustered insert, read backward, pairs with a matching
		/// nonclustered delete read backward from just before the main insert. Example: [0
		/// sysschobjs PK insert, 1 delete A, 2 delete B, 3 main, 4 insert A, 5 insert B, 6 update]
		/// pairs 5 with 2 and 4 with 1, then makes 0 the main operation.
		/// </summary>
		private static List<DdlLogOperation> GetCreateOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
		{
			var deleteUqOperationIndex = mainOperationIndex - 1;

			// Pairing consumes deletes that come before the main insert, so a main insert at index
			// 0 cannot match.
			if (deleteUqOperationIndex < 0)
				return null;

			var groupedOperations = new List<DdlLogOperation>();
			var insertUqOperationsContexts = new List<PrimaryKeyOperationContext>();

			var lastOperationIndex = FindIndexOfLastOperation(operations, mainOperationIndex + 1, mainOperationContext);

			if (lastOperationIndex == -1)
				return null;

			groupedOperations.Add(operations[lastOperationIndex]);

			for (var i = lastOperationIndex - 1; i > mainOperationIndex; i--)
			{
				var insertUqOperation = operations[i];
				var insertUqContext = GetInsertUqOperationContext(insertUqOperation, mainOperationContext);

				// A non-insert ends the run of inserts. Everything left between the main insert
				// and here must be internal inserts, and at least two inserts must already be
				// paired.
				if (insertUqContext == null)
				{
					if (insertUqOperationsContexts.Count <= 1)
						return null;

					var internalOperations = CheckInternalInsertUqOperations(operations, mainOperationIndex + 1, i, insertUqOperationsContexts);

					if (internalOperations == null || internalOperations.Count <= 0)
						return null;

					groupedOperations.AddRange(internalOperations);
					break;
				}

				if (deleteUqOperationIndex < 0)
					return null;

				var deleteUqOperation = operations[deleteUqOperationIndex--];

				if (!IsDeleteUqOperation(deleteUqOperation, insertUqContext))
					return null;

				insertUqOperationsContexts.Add(insertUqContext);

				groupedOperations.Add(insertUqOperation);
				groupedOperations.Add(deleteUqOperation);
			}

			// If the operation before the paired deletes is the sysschobjs PK insert for the same
			// Id, it becomes the main operation and the clustered insert is grouped into it;
			// GroupOperations then uses this swapped DdlOperation.
			if (deleteUqOperationIndex >= 0 && IsMainCreateOperationOnObjects(operations[deleteUqOperationIndex], mainOperationContext.Id))
			{
				groupedOperations.Add(mainOperationContext.DdlOperation);
				mainOperationContext.DdlOperation = operations[deleteUqOperationIndex];
			}

			return groupedOperations;
		}

		/// <summary>
		/// Matches a drop ending at the sysschobjs delete at mainOperationIndex. The expected order
		/// is: the clustered primary key delete, nonclustered deletes, internal sysrowsets inserts
		/// when there is more than one such delete, then nonclustered inserts. Example: [0 PK
		/// delete, 1 delete A, 2 delete B, 3 internal A, 4 internal B, 5 insert A, 6 insert B, 7
		/// main] groups 0 to 6 into 7.
		/// </summary>
		private static List<DdlLogOperation> GetDropOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
		{
			var insertUqOperationIndex = mainOperationIndex - 1;

			var deleteUqOperationIndex = GetIndexOfDropPkOperation(operations, insertUqOperationIndex, mainOperationContext.Id);

			if (deleteUqOperationIndex == -1)
				return null;

			var dropUqIndex = deleteUqOperationIndex + 1;

			var groupedOperations = new List<DdlLogOperation>();

			groupedOperations.Add(operations[deleteUqOperationIndex]);

			var dropContexts = FindDropContexts(operations, dropUqIndex, insertUqOperationIndex, mainOperationContext.Id);

			if (dropContexts.Count <= 0)
				return null;

			dropUqIndex += dropContexts.Count;

			// With a single delete no internal inserts are checked, so any operation other than a
			// matching insert after that delete makes the compress step return null.
			if (dropContexts.Count > 1)
			{
				// A copy is passed so that dropContexts stays full for
				// CompressRecreateUqOperations.
				var mainOperationsContexts = new Queue<PrimaryKeyOperationContext>(dropContexts);

				var internalOperations = CheckDropInternalOperations(operations, dropUqIndex, insertUqOperationIndex, mainOperationsContexts);

				if (internalOperations == null || internalOperations.Count <= 0)
					return null;

				dropUqIndex += internalOperations.Count;

				groupedOperations.AddRange(internalOperations);
			}

			var operationsToGroup = CompressRecreateUqOperations(operations, dropUqIndex, insertUqOperationIndex, mainOperationContext.Id, dropContexts);

			if (operationsToGroup == null || operationsToGroup.Count <= 0)
				return null;

			groupedOperations.AddRange(operationsToGroup);

			return groupedOperations;
		}

		/// <summary>
		/// Builds the context for a nonclustered sysidxstats delete of the main object, with Id
		/// from column 1 and IndId from column 2; returns null for anything else.
		/// </summary>
		private static PrimaryKeyOperationContext GetDropUqOperationContext(DdlLogOperation operation, int mainOperationId)
		{
			var deleteOperation = operation.MainOperation as DeleteRowOperation;

			if (deleteOperation == null || !deleteOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return null;

			var row = deleteOperation[deleteOperation.SlotId];

			var id = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());

			if (id != mainOperationId)
				return null;

			if ((byte) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != NONCLUSTERED_TYPE)
				return null;

			var indId = (int) OfflineDataReaderHelper.GetValue(row[2].GetValue());

			return new PrimaryKeyOperationContext(operation, id, indId);
		}

		private static PrimaryKeyOperationContext GetInsertUqOperationContext(DdlLogOperation operation, PrimaryKeyOperationContext mainOperationContext)
		{
			var insertOperation = operation.MainOperation as InsertRowOperation;

			if (insertOperation == null || !insertOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return null;

			var row = insertOperation[insertOperation.SlotId];

			var id = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());

			if (id != mainOperationContext.Id)
				return null;

			if ((byte) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != NONCLUSTERED_TYPE)
				return null;

			var indId = (int) OfflineDataReaderHelper.GetValue(row[2].GetValue());

			return new PrimaryKeyOperationContext(operation, id, indId);
		}

		/// <summary>
		/// Variant for the drop path: it builds the context from the column-2 value alone, which
		/// CompressRecreateUqOperations compares against each drop's IndId.
		/// </summary>
		private static PrimaryKeyOperationContext GetInsertUqOperationContext(DdlLogOperation operation, int mainOperationId)
		{
			var insertOperation = operation.MainOperation as InsertRowOperation;

			if (insertOperation == null || !insertOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return null;

			var row = insertOperation[insertOperation.SlotId];

			if ((int) OfflineDataReaderHelper.GetValue(row[1].GetValue()) != mainOperationId)
				return null;

			if ((byte) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != NONCLUSTERED_TYPE)
				return null;

			var indId = (int) OfflineDataReaderHelper.GetValue(row[2].GetValue());

			return new PrimaryKeyOperationContext(operation, indId);
		}

		/// <summary>
		/// Recognises an internal operation whose only DML is a sysrowsets insert, taking Id from
		/// column 3 and IndId from column 4.
		/// </summary>
		private static PrimaryKeyOperationContext GetInternalOperationContext(DdlLogOperation operation)
		{
			if (!operation.IsInternalOperation || operation.DmlOperations.Count != 1)
				return null;

			var operationDml = operation.DmlOperations[0] as InsertRowOperation;

			if (operationDml == null || !operationDml.Table.FullName.Equals("[sys].[sysrowsets]", StringComparison.OrdinalIgnoreCase))
				return null;

			var row = operationDml[operationDml.SlotId];

			var id = (int) OfflineDataReaderHelper.GetValue(row[3].GetValue());
			var indId = (int) OfflineDataReaderHelper.GetValue(row[4].GetValue());

			return new PrimaryKeyOperationContext(operation, id, indId);
		}

		/// <summary>
		/// A clustered sysidxstats insert starts a candidate create; its Id and IndId, from columns
		/// 1 and 2, anchor all later pairing.
		/// </summary>
		private static PrimaryKeyOperationContext GetMainCreateOperationContext(DdlLogOperation operation)
		{
			var insertOperation = operation.MainOperation as InsertRowOperation;

			if (insertOperation == null || !insertOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return null;

			var row = insertOperation[insertOperation.SlotId];

			if ((byte) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != CLUSTERED_TYPE)
				return null;

			var id = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
			var indId = (int) OfflineDataReaderHelper.GetValue(row[2].GetValue());

			return new PrimaryKeyOperationContext(operation, id, indId);
		}

		private static bool GroupCreateOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
		{
			var operationsToGroup = GetCreateOperationsToGroup(operations, mainOperationIndex, mainOperationContext);

			if (operationsToGroup == null)
				return false;

			GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);

			return true;
		}

		private static bool GroupDropOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
		{
			var operationsToGroup = GetDropOperationsToGroup(operations, mainOperationIndex, mainOperationContext);

			if (operationsToGroup == null)
				return false;

			GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);

			return true;
		}

		/// <summary>
		/// A delete pairs with an insert context only if columns 1 and 2 match its Id and IndId and
		/// the deleted row is nonclustered.
		/// </summary>
		private static bool IsDeleteUqOperation(DdlLogOperation operation, PrimaryKeyOperationContext insertUqOperationContext)
		{
			var deleteOperation = operation.MainOperation as DeleteRowOperation;

			if (deleteOperation == null || !deleteOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return false;

			var row = deleteOperation[deleteOperation.SlotId];

			if ((int) OfflineDataReaderHelper.GetValue(row[1].GetValue()) != insertUqOperationContext.Id)
				return false;

			if ((int) OfflineDataReaderHelper.GetValue(row[2].GetValue()) != insertUqOperationContext.IndId)
				return false;

			if ((byte) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != NONCLUSTERED_TYPE)
				return false;

			return true;
		}

		private static bool IsDropPkOperation(DdlLogOperation operation, int mainOperationId)
		{
			var deleteOperation = operation.MainOperation as DeleteRowOperation;

			if (deleteOperation == null || !deleteOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return false;

			var row = deleteOperation[deleteOperation.SlotId];

			if ((int) OfflineDataReaderHelper.GetValue(row[1].GetValue()) != mainOperationId)
				return false;

			if (!IsPrimaryKeyStatus((int) OfflineDataReaderHelper.GetValue(row[4].GetValue())))
				return false;

			if ((byte) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != CLUSTERED_TYPE)
				return false;

			return true;
		}

		private static bool IsInternalInsertUqOperation(DdlLogOperation operation, PrimaryKeyOperationContext insertUqOperationContext)
		{
			var internalOperationContext = GetInternalOperationContext(operation);

			if (internalOperationContext == null)
				return false;

			return internalOperationContext.Id == insertUqOperationContext.Id && internalOperationContext.IndId == insertUqOperationContext.IndId;
		}

		/// <summary>
		/// Detects the closing operation of a create: an internal update of the main clustered
		/// sysidxstats row whose only changed column is status and whose new status has the primary
		/// key bit. All values are read from the after image.
		/// </summary>
		private static bool IsLastOperation(DdlLogOperation operation, PrimaryKeyOperationContext mainOperationContext)
		{
			if (!operation.IsInternalOperation || operation.DmlOperations.Count != 1)
				return false;

			var operationDml = operation.DmlOperations[0] as UpdateRowOperation;

			if (operationDml == null || !operationDml.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				return false;

			var modifiedFields = DdlAuditingHelper.GetModifiedFields(operationDml);

			if (modifiedFields.Count != 1 || !modifiedFields[0].Equals(STATUS_COLUMN_NAME, StringComparison.OrdinalIgnoreCase))
				return false;

			var rowAfter = operationDml.RowAfter;

			if ((int) OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue()) != mainOperationContext.Id)
				return false;

			if ((int) OfflineDataReaderHelper.GetValue(rowAfter[2].GetValue()) != mainOperationContext.IndId)
				return false;

			if (!IsPrimaryKeyStatus((int) OfflineDataReaderHelper.GetValue(rowAfter[4].GetValue())))
				return false;

			if ((byte) OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue()) != CLUSTERED_TYPE)
				return false;

			return true;
		}

		/// <summary>
		/// Mirrors GetMainDropOperationContext for inserts: column 7 must equal id and column 6
		/// must equal PK, ignoring case.
		/// </summary>
		private static bool IsMainCreateOperationOnObjects(DdlLogOperation operation, int id)
		{
			var insertOperation = operation.MainOperation as InsertRowOperation;

			if (insertOperation == null || !insertOperation.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase))
				return false;

			var row = insertOperation[insertOperation.SlotId];

			if ((int) OfflineDataReaderHelper.GetValue(row[7].GetValue()) != id)
				return false;

			var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;

			return !string.IsNullOrEmpty(type) && type.Equals(PRIMARY_KEY_TYPE, StringComparison.OrdinalIgnoreCase);
		}

		private static bool IsPrimaryKeyStatus(int status)
		{
			return (status & (int) IndexStatuses.PrimaryKey) > 0;
		}
	}
}
