/*
 * Selects DML log operations by table id, transaction state and transaction description. Passes is
 * the single test. It rejects anything that is not a DmlLogOperation, then checks the table id
 * against a pass list, and the transaction against a state pass list and a description exclude
 * list. GetFilteredOperations applies Passes to every item of an enumerator and collects the
 * survivors into a list, which GetFilteredEnumerator wraps. All three lists are searched with
 * BinarySearch, so each must be sorted by its element type's default ordering for the checks to
 * give correct answers.
 */
using System.Collections.Generic;

using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal class DmlOperationFilter : ILogOperationFilter
    {
        /// <summary>
        /// Both range bounds return Lsn.Zero; none of the checks below compares an operation's LSN.
        /// </summary>
        public Lsn OperationRangeFrom
        {
            get { return Lsn.Zero; }
        }

        public Lsn OperationRangeTo
        {
            get { return Lsn.Zero; }
        }

        #region Fields

        private const string ALLOCATE_ROOT_DESCRIPTION = "Allocate Root";
        private const string SPLIT_NEXT_ROOT_DESCRIPTION = "SplitNextRoot";
        private const string SPLIT_NEXT_DESCRIPTION = "SplitNext";
        private const string SHRINK_FILE_DESCRIPTION = "ShrinkFile";
        private const string MOVE_INDEX_PAGE_DESCRIPTION = "MoveIndexPage";

        private readonly List<int> m_tableIdsToPass;
        private readonly List<string> m_descriptionsToExclude;
        private readonly List<TransactionState> m_statesToPass;
        #endregion

        /// <summary>
        /// Filters a sequence of <see cref="ILogOperation"/> instances basing on underlying criteria.
        /// </summary>
        /// <param name="enumerator">An <see cref="IEnumerator{ILogOperation}"/> object that represents a sequence of operations to be filtered.</param>
        /// <returns>An <see cref="IEnumerator{ILogOperation}"/> object that contains only operations passed the filter.</returns>
        public IEnumerator<ILogOperation> GetFilteredEnumerator(IEnumerator<ILogOperation> enumerator)
        {
            return GetFilteredOperations(enumerator).GetEnumerator();
        }

        /// <summary>
        /// Reads the enumerator to its end before returning, so the caller gets a finished list
        /// rather than a lazy sequence. An empty source yields an empty list, and a null one throws
        /// ArgumentNullException.
        /// </summary>
        public IEnumerable<ILogOperation> GetFilteredOperations(IEnumerator<ILogOperation> enumerator)
        {
            if (enumerator == null)
            {
                throw new System.ArgumentNullException("enumerator");
            }

            var filteredOperations = new List<ILogOperation>();
            while (enumerator.MoveNext())
            {
                var operation = enumerator.Current;
                if (Passes(operation))
                {
                    filteredOperations.Add(operation);
                }
            }
            return filteredOperations;
        }

        public bool Passes(ILogOperation operation)
        {
            var dmlOperation = operation as DmlLogOperation;

            if (dmlOperation == null)
                return false;

            if (!PassesTableFilter(dmlOperation))
                return false;

            return PassesTransactionFilter(dmlOperation);
        }

        public bool PassesTableFilter(DmlLogOperation dmlOperation)
        {
            // Includes filtering by system and/or others tables
            return m_tableIdsToPass.BinarySearch(dmlOperation.Table.Id) >= 0;
        }

        public bool PassesTransactionFilter(DmlLogOperation dmlOperation)
        {
            // Includes filter by state, allocation, shrink, etc.
            var transaction = dmlOperation.Transaction;
            // A negative BinarySearch result means the state is absent from the pass list. Such a
            // transaction is rejected before its description is looked at.
            if (m_statesToPass.BinarySearch(transaction.State) < 0)
                return false;
            // Here the test is inverted: a description found in the list rejects the operation,
            // and any description not found passes.
            if (m_descriptionsToExclude.BinarySearch(transaction.Description) >= 0)
                return false;
            return true;
        }
  }
}
