/*
 * Holds one transaction's filtered DML operations, grouped under the DDL operations they make up,
 * together with a copy of the committed data source on which those operations are replayed. Create
 * is the entry point. It filters the transaction's operations and returns null if none are DML. It
 * then asks the helper to split them into DDL operations and clones the helper's committed data
 * source when any grouping results. Callers then feed operations through CommitDmlOperation and
 * CommitDdlOperation, which record each LSN for IsCommittedOperation. CommitIntoDataSource can
 * merge a committed transaction into a main data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Log;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    internal class TransactionInfo : IDisposable
    {
        private readonly TransactionState m_state;
        /// <summary>
        /// Used as a set of LSNs already committed. Values are always null and only the keys are
        /// read.
        /// </summary>
        private Dictionary<Lsn, object> m_committedOperations = new Dictionary<Lsn, object>();
        private List<DmlLogOperation> m_dmlOperations;

        /// <summary>
        /// Copy constructor: copies ids, LSN bounds, state, the committed flag, the operation list
        /// and a new dictionary with the same grouping pairs. DataSource is not copied, and the
        /// committed-LSN set starts empty.
        /// </summary>
        internal TransactionInfo(TransactionInfo transaction)
        {
            Id = transaction.Id;
            FirstLsn = transaction.FirstLsn;
            EndLsn = transaction.EndLsn;
            m_state = transaction.m_state;
            IsCommitted = transaction.IsCommitted;
            GroupedOperations = new Dictionary<DmlLogOperation, DdlLogOperation>(transaction.GroupedOperations);
            m_dmlOperations = new List<DmlLogOperation>(transaction.m_dmlOperations);
        }

        /// <summary>
        /// Create calls this only with a non-empty list, so FirstLsn and EndLsn come from the first
        /// and last operation in filter order. With an empty list they would keep their default
        /// values.
        /// </summary>
        private TransactionInfo(Transaction transaction, List<DmlLogOperation> dmlLogOperations)
        {
            Id = transaction.Id;
            m_dmlOperations = dmlLogOperations;
            if (dmlLogOperations.Count > 0)
            {
                FirstLsn = dmlLogOperations[0].Lsn;
                EndLsn = dmlLogOperations[dmlLogOperations.Count - 1].Lsn;
            }
            m_state = transaction.State;
        }

        public static TransactionInfo Create(Transaction transaction,
                                             TransactionProcessingHelper helper,
                                             ILogOperationFilter filter)
        {
            var dmlLogOperations = GetDmlOperations(transaction, filter);
            // A transaction with no DML operation left after filtering yields null instead of an
            // object, so callers must check the result.
            if (dmlLogOperations.Count == 0)
                return null;
            var transactionInfo = new TransactionInfo(transaction, dmlLogOperations);
            transactionInfo.GroupedOperations = new Dictionary<DmlLogOperation, DdlLogOperation>();
            foreach (var ddlOperation in helper.SplitOnDdlOperations(transaction.State, transactionInfo.m_dmlOperations))
            {
                foreach (var dmlOperation in ddlOperation.DmlOperations)
                {
                    // Dictionary.Add throws ArgumentException if the helper puts the same DML
                    // operation under two DDL operations, so each DML operation can belong to at
                    // most one group.
                    transactionInfo.GroupedOperations.Add(dmlOperation, ddlOperation);
                }
            }

            // The clone is made only when grouping produced entries. Otherwise DataSource stays
            // null, and the commit methods, which call into it directly, must not be used.
            transactionInfo.DataSource = transactionInfo.GroupedOperations.Count > 0
                                       ? CloneDataSource(helper.CommittedDataSource)
                                          : null;
            return transactionInfo;
        }

        public ArrayOfflineDataSource DataSource { get; private set; }

        public bool IsCommitted { get; set; }

        public Dictionary<DmlLogOperation, DdlLogOperation> GroupedOperations { get; private set; }

        public Lsn EndLsn { get; private set; }

        public Lsn FirstLsn { get; private set; }

        internal TransactionId Id { get; private set; }

        public void CommitDdlOperation(ref DdlLogOperation operation,
                                       TransactionProcessingHelper helper,
                                       LogReadingHint readingHint,
                                       bool createPreviousStateScript,
                                       bool createSubsequentStateScript,
                                       bool createUndoScript,
                                       bool createRedoScript)
        {
            // Runs the rows queued by earlier CommitDmlOperation calls before the helper reads the
            // data source. This way the DDL operation is loaded against the state those rows
            // produce.
            DataSource.ExecutePrepared();
            helper.LoadOperationInfo(DataSource, ref operation, readingHint, createPreviousStateScript,
                                     createSubsequentStateScript, createUndoScript, createRedoScript);
            // Add throws if the same LSN is committed twice, so each operation can be committed
            // only once per instance.
            m_committedOperations.Add(operation.Lsn, null);
        }

        public void CommitDmlOperation(DmlLogOperation operation, LogReadingHint readingHint)
        {
            // This only queues the change. It reaches DataSource at the next CommitDdlOperation,
            // whose ExecutePrepared runs it.
            ArrayOfflineHelper.PrepareDmlOperation(DataSource, operation, readingHint);
            m_committedOperations.Add(operation.Lsn, null);
        }

        public void CommitIntoDataSource(ArrayOfflineDataSource mainDataSource, LogReadingHint direction)
        {
            // Returns without effect for a null target, for a state other than Committed, or when
            // there are no DML operations. The check reads the transaction's state, not the
            // IsCommitted flag.
            if (mainDataSource == null || m_state != TransactionState.Committed || m_dmlOperations.Count <= 0) return;
            // Applies every DML operation of this transaction, including those never passed
            // through CommitDmlOperation.
            ArrayOfflineHelper.PrepareDmlOperations(mainDataSource, m_dmlOperations, direction);
            mainDataSource.ExecutePrepared();
        }

        public void Dispose()
        {
            if (DataSource != null)
            {
                DataSource.Dispose();
                DataSource = null;
            }
            // After disposal these fields are null, so IsCommittedOperation, UpdateDdlOperation
            // and the commit methods throw NullReferenceException if called.
            GroupedOperations = null;
            m_dmlOperations = null;
            m_committedOperations = null;
            GC.SuppressFinalize(this);
        }

        public bool IsCommittedOperation(ILogOperation operation)
        {
            return m_committedOperations.ContainsKey(operation.Lsn);
        }

        public void UpdateDdlOperation(DdlLogOperation ddlOperation)
        {
            // Keys are copied to an array first so the loop can reassign values without
            // enumerating the dictionary it changes. For example, if three DML operations map to a
            // DDL operation whose LSN equals ddlOperation.Lsn, all three end up mapped to the new
            // object.
            var dmlOperations =  GroupedOperations.Keys.ToArray();
            foreach (var dmlOperation in dmlOperations)
            {
                if (GroupedOperations[dmlOperation].Lsn.Equals(ddlOperation.Lsn))
                {
                    GroupedOperations[dmlOperation] = ddlOperation;
                }
            }
        }

        /// <summary>
        /// Unlike Dispose, this releases only the data source and leaves the grouping and
        /// committed-LSN lookups usable.
        /// </summary>
        internal void FreeDatasource()
        {
            if (DataSource != null)
            {
                DataSource.Dispose();
                DataSource = null;
            }
        }

        private static ArrayOfflineDataSource CloneDataSource(ArrayOfflineDataSource dataSource)
        {
            // The copy is a separate object built from the source's structure and then filled with
            // its data, so replays write to the clone rather than to the helper's committed data
            // source object.
            var clone = dataSource.CloneByStructure();
            clone.CopyData(dataSource);
            return clone;
        }

        private static List<DmlLogOperation> GetDmlOperations(Transaction transaction, ILogOperationFilter filter)
        {
            var dmlOperations = new List<DmlLogOperation>();

            // The transaction applies the filter, and the cast below then drops any result that is
            // not DML while keeping filter order.
            foreach (var logOperation in transaction.GetFilteredOperations(filter))
            {
                var dmlOperation = logOperation as DmlLogOperation;
                if (dmlOperation != null)
                {
                    dmlOperations.Add(dmlOperation);
                }
            }
            return dmlOperations;
        }
    }
}
