using System;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Log;
using SelsaRen.Log.Vocabulary;

namespace SelsaRen.Common.DdlAuditing
{
    /// <summary>
    /// Represents the processor of log operations used for DDL operations separation
    /// </summary>
    public sealed class DmlOperationProcessor : ILogOperationProcessor, IDisposable
    {
        #region Data members
        /// <summary>
        /// Reading hint used by LogReader
        /// </summary>
        private readonly LogReadingHint m_readingHint;
        /// <summary>
        /// Transaction filter
        /// </summary>
        private DmlOperationFilter m_transactionFilter;
        /// <summary>
        /// Helper for uncommited transactions
        /// </summary>
        private TransactionProcessingHelper m_transactionHelper;
        /// <summary>
        /// List of finished transactions
        /// Dictionary is used because TryGetValue is really fast, O(1). Alternative is SortedList, but it is based on the BinarySearch, which is fast, but
        /// we need this to be even faster, because this will be used for every processed DML operation to eliminate the processing of DDL operations.
        /// </summary>
        private Dictionary<TransactionId, TransactionInfo> m_processedTransactions = new Dictionary<TransactionId, TransactionInfo>();

        /// <summary>
        /// List of active transactions.
        /// 
        /// Dictionary is used because TryGetValue is really fast, O(1). Alternative is SortedList, but it is based on the BinarySearch, which is fast, but
        /// we need this to be even faster, because this will be used for every processed DML operation to eliminate the processing of DDL operations.
        /// </summary>
        private Dictionary<TransactionId, TransactionInfo> m_activeTransactions = new Dictionary<TransactionId, TransactionInfo>();
        #endregion

        #region Properties
        /// <summary>
        /// Property determining if the Previous State script will be created
        /// </summary>
        public bool CreatePreviousStateScript { get; set; }

        /// <summary>
        /// Property determining if the Subsequent State script will be created
        /// </summary>
        public bool CreateSubsequentStateScript { get; set; }

        /// <summary>
        /// Property determining if an Undo script will be created
        /// </summary>
        public bool CreateUndoScript { get; set; }

        /// <summary>
        /// Property determining if a Redo script will be created
        /// </summary>
        public bool CreateRedoScript { get; set; }

        /// <summary>
        /// Event raised when data is compressed or changed in cache
        /// </summary>
        public GetRecoveredDataEventHandler GetRecoveredDataEventHandler
        {
            get { return m_getRecoveredDataEventHandler; }
            set
            {
                m_getRecoveredDataEventHandler = value;
                if (m_transactionHelper != null)
                    m_transactionHelper.GetRecoveredDataEventHandler = value;
            }
        }
        private GetRecoveredDataEventHandler m_getRecoveredDataEventHandler;

        /// <summary>
        /// Event raised when exception was thrown
        /// </summary>
        public ProcessorExceptionEventHandler OnThrowException { get; set; }
        #endregion

        /// <summary>
        /// The transaction helper must exist before the filter and before any Process call, because
        /// Process and AddTransaction both pass it on.
        /// </summary>
        public DmlOperationProcessor(Database database, LogReadingHint readingHint)
        {
            m_readingHint = readingHint;
            // At this point GetRecoveredDataEventHandler is still null, so the helper receives
            // null. Setting the property later passes the new value to the helper.
            CreateTransactionHelper(database);
            m_transactionFilter = new DmlOperationFilter(database);

            // All four scripts are produced by default; callers turn them off after construction
            // and before processing.
            CreatePreviousStateScript = true;
            CreateSubsequentStateScript = true;
            CreateUndoScript = true;
            CreateRedoScript = true;
        }

        #region IDisposable methods
        /// <summary>
        /// Disposes allocated resources
        /// </summary>
        public void Dispose()
        {
            // Fields are set to null after disposal, so calling Dispose again is a no-op. Any
            // Process call after Dispose would fail on the null dictionaries.
            if (m_transactionHelper != null)
            {
                m_transactionHelper.Dispose();
                m_transactionHelper = null;
            }

            if (m_activeTransactions != null)
            {
                // Transactions still open and those already finished each own resources, so both
                // collections are disposed.
                foreach (TransactionInfo transInfo in m_activeTransactions.Values)
                    transInfo.Dispose();
                m_activeTransactions = null;
            }

            if (m_processedTransactions != null)
            {
                foreach (TransactionInfo transInfo in m_processedTransactions.Values)
                    transInfo.Dispose();
                m_processedTransactions = null;
            }

            m_transactionFilter = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region ILogOperationProcessor methods
        /// <summary>
        /// Joins DML operations into the DDL operation if it is necessary
        /// </summary>
        /// <param name="operation">Operation to be processed</param>
        /// <returns>Processed operation</returns>
        public ILogOperation Process(ILogOperation operation)
        {
            // Non-DML input is reported through OnThrowException and passed back unchanged rather
            // than thrown.
            DmlLogOperation dmlOperation = operation as DmlLogOperation;
            if (dmlOperation == null)
            {
                ThrowException(new ArgumentException("Only DML operations can be processed", "operation"));
                return operation;
            }

            // Only known system-table changes with a transaction can form DDL; everything else
            // passes through untouched.
            if (dmlOperation.Table == null || !dmlOperation.Table.IsKnown)
                return dmlOperation;

            if (!dmlOperation.Table.IsSystemTable)
                return dmlOperation;

            if (dmlOperation.Transaction == null)
                return dmlOperation;

            TransactionInfo transInfo = null;
            ILogOperation retVal = dmlOperation;

            if (m_transactionFilter.PassesTransactionFilter(dmlOperation))
            {
                // A finished transaction keeps only its grouping map, so a re-read operation
                // resolves to the DDL operation it was grouped into. Otherwise the plain DML
                // operation is returned.
                if (m_processedTransactions.TryGetValue(dmlOperation.TransId, out transInfo))
                {
                    DdlLogOperation beforeOperation;
                    transInfo.GroupedOperations.TryGetValue(dmlOperation, out beforeOperation);
                    if (beforeOperation != null && beforeOperation.IsInternalOperation)
                        return dmlOperation;
                    if (beforeOperation != null && !beforeOperation.FirstLsn.Equals(dmlOperation.Lsn))
                        return null;
                    return beforeOperation ?? (ILogOperation)dmlOperation;
                }

                // The first system-table operation of a transaction creates its tracking info.
                // TransactionInfo.Create may refuse and return null.
                if (!m_activeTransactions.TryGetValue(dmlOperation.TransId, out transInfo))
                    transInfo = AddTransaction(dmlOperation.Transaction);

                if (transInfo == null)
                {
                    return operation;
                }

                DdlLogOperation ddlOperation;
                transInfo.GroupedOperations.TryGetValue(dmlOperation, out ddlOperation);
                if (ddlOperation != null)
                {
                    // The DDL operation is emitted only at its first LSN and is committed once.
                    // Its other member DML operations are later replaced by null.
                    if (ddlOperation.FirstLsn.Equals(dmlOperation.Lsn))
                    {
                        if (!transInfo.IsCommittedOperation(ddlOperation))
                        {
                            transInfo.CommitDdlOperation(ref ddlOperation,
                                                       m_transactionHelper,
                                                       m_readingHint,
                                                       CreatePreviousStateScript,
                                                       CreateSubsequentStateScript,
                                                       CreateUndoScript,
                                                       CreateRedoScript);
                            // Stores the committed copy back, because CommitDdlOperation may
                            // replace the instance through the ref parameter.
                            transInfo.UpdateDdlOperation(ddlOperation);
                        }
                        // Internal operations are never emitted on their own; the DML operation is
                        // returned in their place.
                        if (!ddlOperation.IsInternalOperation)
                            retVal = ddlOperation;
                    }
                    else
                    {
                        if (!ddlOperation.IsInternalOperation)
                            retVal = null; //remove other operations that are grouped to the single DDL operation
                    }
                }
                else if (transInfo.DataSource != null)
                {
                    // DML operations that are not grouped into any DDL operation are committed into the transaction's data source
                    if (!transInfo.IsCommittedOperation(dmlOperation))
                        transInfo.CommitDmlOperation(dmlOperation, m_readingHint);
                }
            }

            // When the filter rejected the operation, the transaction is still looked up so that
            // end-of-transaction bookkeeping below runs.
            if (transInfo == null)
            {
                if (!m_processedTransactions.TryGetValue(dmlOperation.TransId, out transInfo))
                    m_activeTransactions.TryGetValue(dmlOperation.TransId, out transInfo);
            }

            if (transInfo != null)
            {
                // At the committed transaction's end LSN, its changes go into the shared committed
                // source and into every other active transaction's source. IsCommitted stops this
                // from happening twice.
                if (dmlOperation.Lsn.Equals(transInfo.EndLsn) && (dmlOperation.Transaction.State == Enums.TransactionState.Committed) && !transInfo.IsCommitted)
                {
                    transInfo.CommitIntoDataSource(m_transactionHelper.CommittedDataSource, m_readingHint);
                    transInfo.IsCommitted = true;

                    foreach (TransactionInfo trans in m_activeTransactions.Values)
                    {
                        if (!ReferenceEquals(trans, transInfo))
                            transInfo.CommitIntoDataSource(trans.DataSource, m_readingHint);
                    }
                }

                // The point at which a transaction counts as finished depends on read direction.
                // Forward reading ends at EndLsn and backward reading ends at FirstLsn; with
                // neither hint set, transactions stay active.
                Lsn checkedLsn = Lsn.Zero;
                bool support = false;
                if (DdlAuditingHelper.HasFlag(m_readingHint, LogReadingHint.ReadingFirstDdlOperation))
                {
                    checkedLsn = transInfo.EndLsn;
                    support = true;
                } else if (DdlAuditingHelper.HasFlag(m_readingHint, LogReadingHint.ReadingLastDdlOperation))
                {
                    checkedLsn = transInfo.FirstLsn;
                    support = true;
                }

                if (support)
                {
                    if (dmlOperation.Lsn.Equals(checkedLsn) && m_activeTransactions.Remove(transInfo.Id))
                    {
                        // The data source is freed and the info is moved to the processed list as
                        // a copy, then the active instance is disposed. Later lookups use the
                        // copy.
                        transInfo.FreeDatasource();
                        // Dictionary.Add throws if the same transaction id is finished twice.
                        m_processedTransactions.Add(transInfo.Id, new TransactionInfo(transInfo));
                        transInfo.Dispose();
                    }
                }
            }

            return retVal;
        }

        #endregion

        #region Private methods
        private TransactionInfo AddTransaction(Transaction transaction)
        {
            TransactionInfo transInfo = TransactionInfo.Create(transaction, m_transactionHelper, m_transactionFilter);
            if (transInfo != null)
                m_activeTransactions.Add(transaction.Id, transInfo);
            return transInfo;
        }

        private void CreateTransactionHelper(Database database)
        {
            m_transactionHelper = new TransactionProcessingHelper(database);
            m_transactionHelper.ProcessThrownException = ThrowException;
            // This copies the handler's current value at construction time, which is always null
            // here.
            m_transactionHelper.GetRecoveredDataEventHandler = GetRecoveredDataEventHandler;
            m_transactionHelper.InitializeResources();
        }
        private void ThrowException(Exception e)
        {
            if( OnThrowException != null)
                OnThrowException.BeginInvoke( this, e,  null, null); //continue processing in another thread
        }
        #endregion
    }
}
