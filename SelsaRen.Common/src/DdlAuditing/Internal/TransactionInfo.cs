using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Engine;
using System.Collections.Generic;
using System.Linq;
using System;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.DdlAuditing.Operations;
namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// Single transaction support
    /// </summary>
    internal class TransactionInfo : IDisposable
    {
        #region Fields

        /// <summary>
        /// State of the transaction
        /// </summary>
        private readonly TransactionState m_state;

        /// <summary>
        /// List of the transaction dml operations
        /// </summary>
        private List<DmlLogOperation> m_dmlOperations;

        /// <summary>
        /// Collection with 'already committed' LSNs
        /// </summary>
        private Dictionary<Lsn, object> m_committedOperations = new Dictionary<Lsn, object>();

        #endregion
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="transaction">Source transaction</param>
        internal TransactionInfo(TransactionInfo transaction)
        {
            Id = transaction.Id;
            FirstLsn = transaction.FirstLsn;
            EndLsn = transaction.EndLsn;

            m_state = transaction.m_state;

            // The copy shares its DmlLogOperation and DdlLogOperation instances with the source;
            // only the dictionary and the DML list themselves are new, and
            // m_committedOperations starts empty. IsCommitted is kept, so the copy does not commit
            // the transaction into the main data source a second time.
            IsCommitted = transaction.IsCommitted;
            GroupedOperations =
                new Dictionary<DmlLogOperation, DdlLogOperation>(transaction.GroupedOperations);
            m_dmlOperations = new List<DmlLogOperation>(transaction.m_dmlOperations);
        }

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <param name="dmlLogOperations">List of the transaction dml operations</param>
        private TransactionInfo(Transaction transaction, List<DmlLogOperation> dmlLogOperations)
        {
            Id = transaction.Id;

            m_dmlOperations = dmlLogOperations;
            // With an empty list both LSNs keep their default value; Create never passes an empty
            // list.
            if (dmlLogOperations.Count > 0)
            {
                // The list is kept in the order returned by the filtered operations, so the first
                // and last items give the LSN range of the transaction.
                FirstLsn = dmlLogOperations[0].Lsn;
                EndLsn = dmlLogOperations[dmlLogOperations.Count - 1].Lsn;
            }

            m_state = transaction.State;
        }

        #endregion

        #region Properties

        /// <summary>
        /// DataSource for the internal engine
        /// </summary>
        public ArrayOfflineDataSource DataSource { get; private set; }
        
        /// <summary>
        /// End LSN in the transaction
        /// </summary>
        public Lsn EndLsn { get; }

        /// <summary>
        /// First LSN in the transaction
        /// </summary>
        public Lsn FirstLsn { get; }

        /// <summary>
        /// Dictionary of the transaction dml operations grouped by DDL operations inside the transaction
        /// </summary>
        public Dictionary<DmlLogOperation, DdlLogOperation> GroupedOperations { get; private set; }

        /// <summary>
        /// Id of the transaction
        /// </summary>
        internal TransactionId Id { get; }

        /// <summary>
        /// Transaction is committed
        /// </summary>
        public bool IsCommitted { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Dispose 
        /// </summary>
        public void Dispose()
        {
            if (DataSource != null)
            {
                DataSource.Dispose();
                DataSource = null;
            }

            // After Dispose, collections are null and every method that uses them throws
            // NullReferenceException.
            GroupedOperations = null;
            m_dmlOperations = null;

            m_committedOperations = null;

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Committing DDL operation and its dml operations to the internal engine
        /// </summary>
        /// <param name="operation">DDL log operation</param>
        /// <param name="helper">Transaction processor helper</param>
        /// <param name="readingHint">Reading hint - should be <see cref="LogReadingHint.Backward"/></param>
        /// <param name="createPreviousStateScript">Create previous state script</param>
        /// <param name="createSubsequentStateScript">Create subsequent state script</param>
        /// <param name="createUndoScript">Create undo script</param>
        /// <param name="createRedoScript">Create redo script</param>
        public void CommitDdlOperation(
            ref DdlLogOperation operation,
            TransactionProcessor helper,
            LogReadingHint readingHint,
            bool createPreviousStateScript,
            bool createSubsequentStateScript,
            bool createUndoScript,
            bool createRedoScript)
        {
            // Pending prepared changes must be executed before loading the operation info, so the
            // helper reads metadata that already reflects every DML operation committed before
            // this DDL operation.
            DataSource.ExecutePrepared();
            helper.LoadOperationInfo(
                DataSource,
                ref operation,
                readingHint,
                createPreviousStateScript,
                createSubsequentStateScript,
                createUndoScript,
                createRedoScript);

            // Dictionary.Add throws ArgumentException if this LSN was already committed, so each
            // DDL operation may be committed only once per transaction.
            m_committedOperations.Add(operation.Lsn, null);
        }

        /// <summary>
        /// Committing DML operation to the internal engine
        /// </summary>
        /// <param name="operation">DML log operation to commit</param>
        /// <param name="readingHint">Reading hint - should be <see cref="LogReadingHint.Backward"/></param>
        public void CommitDmlOperation(DmlLogOperation operation, LogReadingHint readingHint)
        {
            ArrayOfflineHelper.PrepareDmlOperation(DataSource, operation, readingHint);

            // Same rule as for DDL operations: committing a DML operation whose LSN is already
            // recorded throws, so callers check IsCommittedOperation first.
            m_committedOperations.Add(operation.Lsn, null);
        }

        /// <summary>
        /// Committing to the data source
        /// </summary>
        /// <param name="mainDataSource">Main data source</param>
        /// <param name="direction">Log reading direction</param>
        public void CommitIntoDataSource(
            ArrayOfflineDataSource mainDataSource,
            LogReadingHint direction)
        {
            // Only a transaction in the Committed state with at least one DML operation changes
            // the main data source; anything else leaves it untouched.
            if (mainDataSource == null ||
                m_state != TransactionState.Committed ||
                m_dmlOperations.Count <= 0)
            {
                return;
            }

            ArrayOfflineHelper.PrepareDmlOperations(
                mainDataSource,
                m_dmlOperations,
                direction);

            // Prepared operations take effect only when executed, so the main data source is
            // updated here in one step after all operations are prepared.
            mainDataSource.ExecutePrepared();
        }

        /// <summary>
        /// Transaction factory method - 
        /// creates and returns instance of the TransactionInfo that represents a separated transaction
        /// </summary>
        /// <param name="transaction">Complex transaction</param>
        /// <param name="helper">Transaction processor helper</param>
        /// <param name="filter">Filter interface</param>
        /// <returns>Instance of the TransactionInfo</returns>
        public static TransactionInfo Create(Transaction transaction, TransactionProcessor helper, ILogOperationFilter filter)
        {
            List<DmlLogOperation> dmlOperations = GetDmlOperations(transaction, filter);
            // A transaction without any DML operation after filtering produces no instance, so
            // callers must handle a null result.
            if (dmlOperations.Count == 0)
            {
                return null;
            }

            TransactionInfo info = new TransactionInfo(transaction, dmlOperations);

            info.GroupedOperations = new Dictionary<DmlLogOperation, DdlLogOperation>();
            foreach (DdlLogOperation ddlOperation in
                helper.SplitOnDdlOperations(transaction.State, info.m_dmlOperations))
            {
                foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                {
                    // Add throws if the helper places the same DML operation under two DDL
                    // operations, so each DML operation must belong to at most one group.
                    info.GroupedOperations.Add(dmlOperation, ddlOperation);
                }
            }

            // A private clone of the committed metadata is made only when at least one DML
            // operation belongs to a DDL group; otherwise DataSource stays null and
            // CommitDdlOperation or CommitDmlOperation would fail on it.
            info.DataSource =
                info.GroupedOperations.Count > 0 ? CloneDataSource(helper.CommittedDataSource) : null;

            return info;
        }


        /// <summary>
        /// Is operation committed
        /// </summary>
        /// <param name="operation">Log operation</param>
        /// <returns>true if the operation is committed</returns>
        public bool IsCommittedOperation(ILogOperation operation)
        {
            return m_committedOperations.ContainsKey(operation.Lsn);
        }

        /// <summary>
        /// Updates ddl operation in the grouped list in the transaction
        /// It's significant if DDL operation contains undo/redo script data
        /// </summary>
        /// <param name="ddlOperation">DDL operation</param>
        public void UpdateDdlOperation(DdlLogOperation ddlOperation)
        {
            // Keys are copied into an array first because assigning a value to an existing key
            // while enumerating the Keys collection invalidates the enumerator.
            DmlLogOperation[] keys = new DmlLogOperation[GroupedOperations.Keys.Count];
            GroupedOperations.Keys.CopyTo(keys, 0);

            foreach (DmlLogOperation dmlKey in keys)
            {
                // Matching is by LSN rather than by reference, because the updated DDL operation
                // may be a different instance from the one stored when the operations were
                // grouped.
                if (GroupedOperations[dmlKey].Lsn.Equals(ddlOperation.Lsn))
                {
                    GroupedOperations[dmlKey] = ddlOperation;
                }
            }
        }

        /// <summary>
        /// Free up transaction datasource - in order to decrease memory usage
        /// </summary>
        internal void FreeDatasource()
        {
            if (DataSource != null)
            {
                // The instance can still answer IsCommittedOperation after the data source is
                // freed, but committing further operations needs a new data source.
                DataSource.Dispose();
                DataSource = null;
            }
        }

        /// <summary>
        /// Copies all the structure and data from given data source
        /// </summary>
        /// <param name="dataSource">Data source to clone</param>
        /// <returns>Cloned data source</returns>
        private static ArrayOfflineDataSource CloneDataSource(ArrayOfflineDataSource dataSource)
        {
            // The structure is cloned first and the data copied into it, so later changes to the
            // private copy never reach the helper's committed data source.
            ArrayOfflineDataSource cloned = dataSource.CloneByStructure();
            cloned.CopyData(dataSource);

            return cloned;
        }

        /// <summary>
        /// Gets dml log operations
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <param name="filter">Filter instance</param>
        /// <returns>List of the dml log operations</returns>
        private static List<DmlLogOperation> GetDmlOperations(Transaction transaction, ILogOperationFilter filter)
        {
            List<DmlLogOperation> dmlOperations = new List<DmlLogOperation>();
            foreach (ILogOperation operation in transaction.GetFilteredOperations(filter))
            {
                // Operations that are not DML operations are dropped here, so DDL records are
                // never part of m_dmlOperations.
                DmlLogOperation dmlOperation = operation as DmlLogOperation;
                if (dmlOperation != null)
                {
                    dmlOperations.Add(dmlOperation);
                }
            }
            return dmlOperations;
        }

        #endregion
    }
}
