/*
 * Walks a list of DDL log operations from its end towards its start and, for each operation that
 * PrimaryKey2005GroupingHelper yields a main-drop context for, collects a drop-primary-key
 * operation plus related drop and compressed recreate operations for the same Id, then hands them
 * to PrimaryKey2005GroupingHelper to group into the main operation. If any piece is missing,
 * nothing is grouped and the scan moves on.
 */
using System.Collections.Generic;

using SelsaRen.Common.DdlAuditing.Operations;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
	internal static class PrimaryKey2008GroupingHelper
	{
		public static void GroupDropOperations(List<DdlLogOperation> operations)
		{
			for (int operationIndex = operations.Count - 1; operationIndex >= 0; )
			{
				var dropOperation = operations[operationIndex];

				bool grouped = false;
				var operationContext = PrimaryKey2005GroupingHelper.GetMainDropOperationContext(dropOperation);
				if (operationContext != null)
				{
					grouped = GroupDropOperations(operations, operationIndex, operationContext);
				}

				if (grouped)
				{
					// After grouping, the main operation is found again with IndexOf and scanning
					// resumes one before it; if it is no longer in the list, IndexOf gives -1 and
					// the index becomes -2, ending the loop.
					operationIndex = operations.IndexOf(dropOperation) - 1;
				}
				else
				{
					operationIndex--;
				}
			}
		}

		private static List<DdlLogOperation> GetDropOperationsToGroup(IList<DdlLogOperation> operations,
			int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
		{
			int prevOperationIndex = mainOperationIndex - 1;
			int dropPkIndex = PrimaryKey2005GroupingHelper.GetIndexOfDropPkOperation(
				operations, prevOperationIndex, mainOperationContext.Id);
			if (dropPkIndex == -1)
			{
				return null;
			}

			// The drop search starts right after the drop-primary-key operation; the index then
			// advances by the number of drop contexts found, e.g. a drop-primary-key operation at
			// 3 with two contexts gives 6 as the start for compression.
			int dropOperationIndex = dropPkIndex + 1;

			List<DdlLogOperation> groupedOperations = new List<DdlLogOperation>();
			groupedOperations.Add(operations[dropPkIndex]);

			var dropContexts = PrimaryKey2005GroupingHelper.FindDropContexts(operations, dropOperationIndex,
				prevOperationIndex, mainOperationContext.Id);
			if (dropContexts.Count <= 0)
			{
				return null;
			}

			dropOperationIndex += dropContexts.Count;

			var compressedOperations = PrimaryKey2005GroupingHelper.CompressRecreateUqOperations(operations,
				dropOperationIndex, prevOperationIndex, mainOperationContext.Id, dropContexts);
			if (compressedOperations == null || compressedOperations.Count <= 0)
			{
				return null;
			}

			groupedOperations.AddRange(compressedOperations);
			return groupedOperations;
		}

		private static bool GroupDropOperations(IList<DdlLogOperation> operations, int mainOperationIndex,
			PrimaryKeyOperationContext mainOperationContext)
		{
			var operationsToGroup = GetDropOperationsToGroup(operations, mainOperationIndex, mainOperationContext);
			if (operationsToGroup == null)
			{
				return false;
			}

			PrimaryKey2005GroupingHelper.GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);
			return true;
		}
	}
}
