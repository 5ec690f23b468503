/*
 * Merges the pieces of a primary key drop that the log records as separate DDL operations into the
 * main drop operation, editing the list in place. The list is scanned from the end. Each operation
 * that PrimaryKey2005GroupingHelper recognises as a main drop has its related operations collected
 * from earlier positions: one drop-primary-key operation, the drop contexts after it and the
 * rebuild operations up to just before the main operation.
 * PrimaryKey2000GroupingHelper.GroupOperations then folds them into the main one. If any piece is
 * missing, that operation is left as it is.
 */
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Operations;

namespace SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand
{
    internal static class PrimaryKey2008GroupingHelper
    {
        public static void GroupDropOperations(List<DdlLogOperation> operations)
        {
            // The loop has no increment. After a successful grouping the position is recomputed
            // from dropOperation, because merging earlier items shifts its index. Otherwise it
            // steps back by one.
            for (int i = operations.Count - 1; i >= 0; )
            {
                DdlLogOperation dropOperation = operations[i];

                var mainOperationContext = PrimaryKey2005GroupingHelper.GetMainDropOperationContext(dropOperation);

                i = (null != mainOperationContext && GroupDropOperations(operations, i, mainOperationContext))
                    ? operations.IndexOf(dropOperation) - 1
                    : i - 1;
            }
        }

        private static List<DdlLogOperation> GetDropOperationsToGroup(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            // The operation directly before the main drop is used as the bound of the range to
            // search.
            int indexOfRebuildUqOperation = mainOperationIndex - 1;

            int indexOfDropOperation = PrimaryKey2005GroupingHelper.GetIndexOfDropPkOperation(operations,
                                                                         indexOfRebuildUqOperation,
                                                                         mainOperationContext.Id);
            // Without a matching drop-primary-key operation there is nothing to group.
            if (-1 == indexOfDropOperation)
            {
                return null;
            }

            // The layout being matched is the drop-primary-key at d, then n drop contexts, then
            // rebuilds. For example, with d = 3 and two contexts the drops sit at 4 and 5, and
            // rebuilds run from 6 to the index just before the main operation.
            int firstDropOperationIndex = indexOfDropOperation + 1;

            List<DdlLogOperation> operationsToGroup = new List<DdlLogOperation>();
            operationsToGroup.Add(operations[indexOfDropOperation]);

            var dropUkContexts = PrimaryKey2005GroupingHelper.FindDropContexts(operations, firstDropOperationIndex,
                                                          indexOfRebuildUqOperation, mainOperationContext.Id);

            if (dropUkContexts.Count <= 0)
            {
                return null;
            }

            int firstRebuildUqOperationIndex = firstDropOperationIndex + dropUkContexts.Count;

            List<DdlLogOperation> recreateOperations = PrimaryKey2005GroupingHelper.CompressRecreateUqOperations(operations,
                                                                                                firstRebuildUqOperationIndex,
                                                                                                indexOfRebuildUqOperation,
                                                                                                mainOperationContext.Id,
                                                                                                dropUkContexts);
            // Grouping needs at least one compressed rebuild operation; otherwise the main
            // operation stays ungrouped.
            if (null == recreateOperations || recreateOperations.Count <= 0)
            {
                return null;
            }

            operationsToGroup.AddRange(recreateOperations);

            return operationsToGroup;
        }

        /// <summary>
        /// Returns true only when the group was built and merged.
        /// </summary>
        private static bool GroupDropOperations(IList<DdlLogOperation> operations, int mainOperationIndex, PrimaryKeyOperationContext mainOperationContext)
        {
            List<DdlLogOperation> operationsToGroup = GetDropOperationsToGroup(operations, mainOperationIndex, mainOperationContext);
            if (null == operationsToGroup)
            {
                return false;
            }
            PrimaryKey2000GroupingHelper.GroupOperations(mainOperationContext.DdlOperation, operations, operationsToGroup);
            return true;
        }
    }
}
