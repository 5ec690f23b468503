/*
 * Turns a stream of log operations into the entries a DDL tracker shows. ProcessInternal replaces
 * DML rows on system tables with the DDL operation they form, using a TransactionInfo for each
 * transaction. That info stays in an active map until the transaction's boundary row is read, then
 * moves as a copy to a processed map. ProcessOperation then buffers index and primary-key drop,
 * insert and create steps from one transaction; when such a chain is complete, the buffer is
 * replaced by a single Rebuild operation, which is cached by its first LSN. Callers receive a list
 * of operations that are ready, or null while operations are held back.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;


namespace SelsaRen.Common.DdlAuditing
{
    public sealed class DmlOperationProcessor : IDisposable
    {
        /// <summary>
        /// The reading direction decides which transaction boundary ends tracking in
        /// ProcessInternal, and it is passed on to every commit call.
        /// </summary>
        private readonly LogReadingHint m_readingHint;

        #region Index processing related
        /// <summary>
        /// Chain state shared by both kinds of chain: the three m_has flags record which steps have
        /// been seen, and m_transId is the transaction the chain belongs to. DumpStoredOperations
        /// resets all the flags and the main operation together.
        /// </summary>
        private bool m_indexChainStarted;
        private bool m_hasDrop;
        private bool m_hasCreate;
        private bool m_hasInsert;
        /// <summary>
        /// This is the first drop of the current chain. It supplies the metadata for a Rebuild, and
        /// it is listed first when the buffer is released without merging.
        /// </summary>
        private DdlLogOperation m_mainOperation;
        private TransactionId m_transId;
        #endregion


        #region Primary Key processing related

        /// <summary>
        /// A primary-key chain starts with an insert, not a drop. Each Add method flushes the
        /// buffer before moving to the other kind of chain, so this flag and m_indexChainStarted
        /// are never set together.
        /// </summary>
        private bool m_primaryKeyChainStarted;

        #endregion



        private DmlOperationFilter m_transactionFilter;
        private TransactionProcessor m_transactionProcessor;


        /// <summary>
        /// Holds info for transactions still being read. It owns these objects and disposes them,
        /// either on Dispose or when a transaction moves to the processed map.
        /// </summary>
        private Dictionary<TransactionId, TransactionInfo> m_activeTransactions = new Dictionary<TransactionId, TransactionInfo>();
        /// <summary>
        /// Holds Rebuild operations keyed by their first LSN. ProcessInternal checks this first, so
        /// a later read of that LSN returns the rebuild itself.
        /// </summary>
        private Dictionary<Lsn, DdlLogOperation> m_cachedOperations = new Dictionary<Lsn, DdlLogOperation>();
        /// <summary>
        /// Holds the buffered chain operations other than the main one, in arrival order.
        /// </summary>
        private List<ILogOperation> m_operations = new List<ILogOperation>();
        /// <summary>
        /// Holds copies of finished transactions, made after their data source is freed, so later
        /// reads of their rows can still be mapped to grouped operations.
        /// </summary>
        private Dictionary<TransactionId, TransactionInfo> m_processedTransactions = new Dictionary<TransactionId, TransactionInfo>();
        


        public DmlOperationProcessor(Database database, LogReadingHint readingHint)
        {
            m_readingHint = readingHint;
            
            // InitializeResources runs before anything uses the processor, because its
            // CommittedDataSource is the target of transaction commits below.
            m_transactionProcessor = new TransactionProcessor(database);
            m_transactionProcessor.InitializeResources();

            m_transactionFilter = new DmlOperationFilter(database);

            // All four scripts are enabled by default. The properties are read at each DDL commit,
            // so changing them affects only operations committed afterwards.
            CreatePreviousStateScript = true;
            CreateSubsequentStateScript = true;
            CreateUndoScript = true;
            CreateRedoScript = true;
        }

        public bool CreatePreviousStateScript { get; set; }

        public bool CreateRedoScript { get; set; }

        public bool CreateSubsequentStateScript { get; set; }

        public bool CreateUndoScript { get; set; }

        /// <summary>
        /// Release all allocated resources
        /// </summary>
        public void Dispose()
        {
            // Each TransactionInfo in both maps is disposed and the maps are set to null. The
            // rebuild cache and the buffered chain operations are left as they are.
            if (m_transactionProcessor != null)
            {
                m_transactionProcessor.Dispose();
                m_transactionProcessor = null;
            }

            if (m_activeTransactions != null)
            {
                foreach (var ta in m_activeTransactions.Values)
                {
                    ta.Dispose();
                }

                m_activeTransactions = null;
            }

            if (m_processedTransactions != null)
            {
                foreach (var ta in m_processedTransactions.Values)
                {
                    ta.Dispose();
                }

                m_processedTransactions = null;
            }

            m_transactionFilter = null;

            GC.SuppressFinalize(this);
        }



        /// <summary>
        /// A buffer holding a complete drop, insert and create chain is merged into one Rebuild;
        /// otherwise the main operation comes first, then the buffer. Example: insert, drop PK,
        /// create PK, then a CreateTable gives [Rebuild, CreateTable]. But insert, drop PK, then
        /// CreateTable gives [dropPk, insert, CreateTable], with the main operation placed ahead of
        /// the earlier insert. Any extra operation is added last, and all chain state is reset.
        /// </summary>
        public List<ILogOperation> DumpStoredOperations(ILogOperation additionalOperationToDump = null)
        {
            var list = new List<ILogOperation>();

            if ((m_indexChainStarted && m_hasDrop && m_hasInsert && m_hasCreate)
                || (m_primaryKeyChainStarted && m_hasInsert && m_hasDrop && m_hasCreate))
            {
                list.Add(CreateRebuildOperation());
            }
            else
            {
                if (m_mainOperation != null)
                {
                    list.Add(m_mainOperation);
                }

                list.AddRange(m_operations);
            }

            if (additionalOperationToDump != null)
            {
                list.Add(additionalOperationToDump);
            }

            m_operations.Clear();

            m_mainOperation = null;

            m_hasDrop = false;
            m_hasInsert = false;
            m_hasCreate = false;
            m_indexChainStarted = false;
            m_primaryKeyChainStarted = false;

            return list;
        }

        /// <summary>
        /// A create joins only an open index chain from the same transaction that already has a
        /// drop or insert. Otherwise the buffer is flushed with the create added at the end, so the
        /// create is shown on its own. A null return means the create was absorbed into the chain.
        /// </summary>
        private List<ILogOperation> AddCreateIndex(DdlLogOperation createIndex)
        {
            if (m_primaryKeyChainStarted || !m_indexChainStarted || (m_indexChainStarted && (((!m_hasDrop) && (!m_hasInsert)) || createIndex.TransId != m_transId)))
            {
                return DumpStoredOperations(createIndex);
            }
            
            m_operations.Add(createIndex);
            m_hasCreate = true;

            return null;
        }

        /// <summary>
        /// A primary-key create joins only an open primary-key chain from the same transaction that
        /// already has both an insert and a drop. A create arriving before the drop therefore
        /// flushes everything unmerged.
        /// </summary>
        private List<ILogOperation> AddCreatePrimaryKey(DdlLogOperation createPk)
        {
            if (m_indexChainStarted || !m_primaryKeyChainStarted || createPk.TransId != m_transId
                || (m_primaryKeyChainStarted && (!m_hasInsert || !m_hasDrop)))
            {
                return DumpStoredOperations(createPk);
            }
            
            m_operations.Add(createPk);
            m_hasCreate = true;

            return null;
        }

        /// <summary>
        /// This first flushes a primary-key chain, or an index chain that has moved past its drops
        /// or belongs to another transaction. After a flush the index flag is false, so the drop
        /// starts a new chain as its main operation; further drops from the same transaction are
        /// added to the buffer. The drop itself is never part of the returned list.
        /// </summary>
        private List<ILogOperation> AddDropIndex(DdlLogOperation dropIndex)
        {
            List<ILogOperation> result = null;

            if (m_primaryKeyChainStarted || (m_indexChainStarted && (m_hasCreate || m_hasInsert || dropIndex.TransId != m_transId)))
            {
                result = DumpStoredOperations();
            }

            if (!m_indexChainStarted)
            {
                m_mainOperation = dropIndex;
                m_transId = dropIndex.TransId;
                m_indexChainStarted = true;
                m_hasDrop = true;
            }
            else
            {
                m_operations.Add(dropIndex);
            }

            return result;
        }

        /// <summary>
        /// A primary-key drop is accepted only into an open primary-key chain from the same
        /// transaction that has no create yet; anything else flushes with the drop added at the
        /// end.
        /// </summary>
        private List<ILogOperation> AddDropPrimaryKey(DdlLogOperation dropPk)
        {
            if (m_indexChainStarted || !m_primaryKeyChainStarted || dropPk.TransId != m_transId
                || (m_primaryKeyChainStarted && m_hasCreate))
            {
                return DumpStoredOperations(dropPk);
            }
            
            // Only the first drop becomes the main operation; a later drop is held with the other
            // operations.
            if (!m_hasDrop)
            {
                m_mainOperation = dropPk;
            }
            else
            {
                m_operations.Add(dropPk);
            }

            m_hasDrop = true;

            return null;
        }

        /// <summary>
        /// When nothing is buffered, an insert starts a primary-key chain. An insert from another
        /// transaction, or one arriving after an index create, flushes the buffer and starts a
        /// fresh primary-key chain with itself. Otherwise it joins the open chain of either kind.
        /// </summary>
        private List<ILogOperation> AddInsert(InsertRowOperation insert)
        {
            if (insert.Table != null && insert.Table.IsKnown && insert.Table.IsSystemTable)
            {
                return DumpStoredOperations(insert);
            }

            if (!m_indexChainStarted && !m_primaryKeyChainStarted && m_operations.Count == 0)
            {
                StartPkChain(insert);

                return null;
            }

            if (insert.TransId != m_transId)
            {
                var result = DumpStoredOperations();
                StartPkChain(insert);

                return result;
            }

            if (m_indexChainStarted && m_hasCreate)
            {
                var result = DumpStoredOperations();
                StartPkChain(insert);

                return result;
            }

            m_operations.Add(insert);
            
            m_hasInsert = true;

            return null;
        }

        /// <summary>
        /// Add details of new transaction
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns>the transaction details, or null if they could not be created</returns>
        private TransactionInfo AddTransaction(Transaction transaction)
        {
            // The info is registered only when Create returns non-null. Dictionary.Add throws on a
            // duplicate id, and the only caller checks the active map first.
            var transactionInfo = TransactionInfo.Create(transaction, m_transactionProcessor, m_transactionFilter);

            if (transactionInfo != null)
            {
                m_activeTransactions.Add(transaction.Id, transactionInfo);
            }

            return transactionInfo;
        }

        /// <summary>
        /// Builds the merged operation from the main operation and the buffer, and caches it by
        /// first LSN. Dictionary.Add throws if a rebuild with the same first LSN is already cached.
        /// </summary>
        private AlterDdlLogOperation CreateRebuildOperation()
        {
            var rebuildOperation = new AlterDdlLogOperation(m_mainOperation, m_operations);

            m_cachedOperations.Add(rebuildOperation.FirstLsn, rebuildOperation);

            return rebuildOperation;
        }

        /// <summary>
        /// Process a log operation and replace the system table changes with the DDL operation they belong to
        /// </summary>
        /// <param name="operation">Log operation</param>
        /// <param name="skipFurtherProcessing">True if given log operation passed out of function without changes</param>
        /// <returns>Skipped, processed or null if operation should not be shown in DdlTracker</returns>
        private ILogOperation ProcessInternal(ILogOperation operation, out bool skipFurtherProcessing)
        {
            DdlLogOperation output;

            // check if all needed data are in memory
            if (m_cachedOperations.TryGetValue(operation.Lsn, out output))
            {
                // A cached rebuild is returned as it is and bypasses chain buffering.
                skipFurtherProcessing = true;
                return output;
            }

            var dmlOperation = operation as DmlLogOperation;
            if (dmlOperation == null)
            {
                // skipped transaction operation
                skipFurtherProcessing = true;
                return operation;
            }

            // From here on, Process passes the result into ProcessOperation for chain handling.
            skipFurtherProcessing = false;

            if (dmlOperation.Table == null || !dmlOperation.Table.IsKnown || !dmlOperation.Table.IsSystemTable)
            {
                // only changes of system tables belong to DDL operations,
                // return all other operations as they are
                return dmlOperation;
            }

            if (dmlOperation.Transaction == null)
            {
                // tracker is not able to show uncommitted operation so skip it
                return dmlOperation;
            }

            TransactionInfo transactionInfo = null;

            // The default result is the row itself, unless it is replaced below by its grouped DDL
            // operation or hidden by returning null.
            ILogOperation operationToReturn = dmlOperation;

            // checks if transaction passes the filter
            if (m_transactionFilter.PassesTransactionFilter(dmlOperation))
            {
                DdlLogOperation groupedOperation;

                if (m_processedTransactions.TryGetValue(dmlOperation.TransId, out transactionInfo))
                {
                    // transaction is processed and is operation to show

                    transactionInfo.GroupedOperations.TryGetValue(dmlOperation, out groupedOperation);
                    // Example: for a grouped operation whose FirstLsn is L1, the row at L1 returns
                    // the operation, and a row of the same operation at L2 returns null. Rows of
                    // internal operations are hidden as well.
                    if (groupedOperation != null && (groupedOperation.IsInternalOperation || !groupedOperation.FirstLsn.Equals(dmlOperation.Lsn)))
                    {
                        return null;
                    }

                    skipFurtherProcessing = groupedOperation != null;
                    // For processed transactions, a grouped operation is returned in place of its
                    // first DML row, otherwise the row itself.
                    var result = (ILogOperation)groupedOperation ?? dmlOperation;

                    // everything is done for this transaction, let's skip it from further processing
                    return result; // skipped operation
                }

                // On a miss, TryGetValue leaves transactionInfo null, so a new info is created.
                if (!m_activeTransactions.TryGetValue(dmlOperation.TransId, out transactionInfo))
                {
                    // this is a new transaction (it is not assigned to the DDL operations)
                    transactionInfo = AddTransaction(dmlOperation.Transaction);
                }

                if (transactionInfo == null)
                {
                    // transaction could not be added
                    return operation;
                }

                transactionInfo.GroupedOperations.TryGetValue(dmlOperation, out groupedOperation);

                if (groupedOperation != null)
                {
                    // operation is part of the ddl operation
                    // if it is the first operation for the selected DDL operation write final script, otherwise skip it

                    if (groupedOperation.FirstLsn.Equals(dmlOperation.Lsn))
                    {
                        // first operation from the DDL statement, 
                        // check for the COMMIT result and load scripts in this case

                        if (!transactionInfo.IsCommittedOperation(groupedOperation))
                        {
                            // The grouped operation is passed by ref so the commit can replace it;
                            // UpdateDdlOperation then stores the replacement, and that committed
                            // instance is what is returned.
                            transactionInfo.CommitDdlOperation(ref groupedOperation, m_transactionProcessor, m_readingHint,
                                CreatePreviousStateScript, CreateSubsequentStateScript, CreateUndoScript, CreateRedoScript);

                            transactionInfo.UpdateDdlOperation(groupedOperation);
                        }

                        if (!groupedOperation.IsInternalOperation)
                        {
                            operationToReturn = groupedOperation;
                        }
                    }
                    else if(!groupedOperation.IsInternalOperation)
                    {
                        // Later rows of a visible DDL operation are hidden so the operation is
                        // shown once. Rows of internal operations fall through and are returned as
                        // raw DML.
                        operationToReturn = null;
                    }
                }
                else
                {
                    // Rows that belong to no DDL operation are committed into the transaction's
                    // data source once each.
                    if (transactionInfo.DataSource != null && !transactionInfo.IsCommittedOperation(dmlOperation))
                    {
                        // no DDL operation, commit operation if not done already
                        transactionInfo.CommitDmlOperation(dmlOperation, m_readingHint);
                    }
                }
            }

            // If the filter rejected the row, transactionInfo is still null here. The processed
            // map is tried first, then the active map; TryGetValue leaves null on each miss.
            if (transactionInfo == null && !m_processedTransactions.TryGetValue(dmlOperation.TransId, out transactionInfo))
            {
                m_activeTransactions.TryGetValue(dmlOperation.TransId, out transactionInfo);
            }

            if (transactionInfo == null)
            {
                // no information about this operation return it
                return operationToReturn;
            }

            // check if commit is success and all DDL statements are committed

            if (dmlOperation.Lsn.Equals(transactionInfo.EndLsn)
                && dmlOperation.Transaction.State == TransactionState.Commit
                && !transactionInfo.IsCommitted)
            {
                // This runs once per transaction, at its EndLsn when its state is Commit.
                // IsCommitted stops it from repeating if that row is read again.
                transactionInfo.CommitIntoDataSource(m_transactionProcessor.CommittedDataSource, m_readingHint);
                transactionInfo.IsCommitted = true;

                // must be commited all other transaction from data source. Because this commited transaction
                // could interact with other opened transactions and we should make original data (before this commited transaction)
                // for other opened transactions
                foreach (var ta in m_activeTransactions.Values)
                {
                    // Every other active transaction also receives this commit in its own data
                    // source; the current one is skipped by reference comparison.
                    if (ta != transactionInfo)
                        transactionInfo.CommitIntoDataSource(ta.DataSource, m_readingHint);
                }
            }

            // check if current operation is equal to beginning or end of relevant transaction
            var boundaryLsn = Lsn.Zero;
            var haveBoundaryLsn = false;

            // The boundary is the transaction's last row in reading order: EndLsn when reading
            // forward, FirstLsn when reading backward. If both flags are set, forward wins. If
            // neither is set, the transaction is never moved out of the active map.
            if (m_readingHint.HasFlag(LogReadingHint.FromOldToNewTime))
            {
                boundaryLsn = transactionInfo.EndLsn;
                haveBoundaryLsn = true;
            }
            else if (m_readingHint.HasFlag(LogReadingHint.FromNewToOldTime))
            {
                boundaryLsn = transactionInfo.FirstLsn;
                haveBoundaryLsn = true;
            }

            // Remove returns false once the transaction has already left the active map, so the
            // move to the processed map happens only once.
            if (haveBoundaryLsn && dmlOperation.Lsn.Equals(boundaryLsn) && m_activeTransactions.Remove(transactionInfo.Id))
            {
                // all operations for this transaction are processed
                // free datasource and save only transaction
                transactionInfo.FreeDatasource();

                // A copy is stored before the original is disposed, so the processed map never
                // holds a disposed object.
                m_processedTransactions.Add(transactionInfo.Id, new TransactionInfo(transactionInfo));
                transactionInfo.Dispose();
            }
            
            return operationToReturn;
        }

        /// <summary>
        /// This overwrites m_transId. Every caller calls it only when the buffer is empty or has
        /// just been flushed.
        /// </summary>
        private void StartPkChain(InsertRowOperation insert)
        {
            m_primaryKeyChainStarted = true;
            m_operations.Add(insert);
            m_transId = insert.TransId;
            m_hasInsert = true;
        }


        /// <summary>
        /// Non-DML operations and operations that ProcessInternal marks as skipped come back as
        /// single-item lists, without buffering. Everything else goes through chain handling, which
        /// can return null while operations are held.
        /// </summary>
        public List<ILogOperation> Process(ILogOperation operation)
        {
            if (!(operation is DmlLogOperation))
            {
                return new List<ILogOperation>{operation};
            }

            var op = ProcessInternal(operation, out var skipFurtherProcessing);

            if (skipFurtherProcessing)
            {
                return new List<ILogOperation> { op };
            }

            return ProcessOperation(op);
        }


        /// <summary>
        /// A null input returns null, as does system-table DML, which holds rows hidden from
        /// display. Only non-internal DDL operations of the four index and primary-key types enter
        /// a chain. Any other operation, including internal DDL, flushes the buffer and is appended
        /// last.
        /// </summary>
        public List<ILogOperation> ProcessOperation(ILogOperation operation)
        {
            if (operation == null)
            {
                return null;
            }
            if (operation is DmlLogOperation dml && dml.Table?.IsKnown == true && dml.Table.IsSystemTable)
            {
                return null;
            }

            if (operation is InsertRowOperation insert)
            {
                return AddInsert(insert);
            }

            if (operation is DdlLogOperation dop && !dop.IsInternalOperation)
            {
                switch (dop.OperationType)
                {
                    case DdlOperationTypes.CreateIndex:
                        return AddCreateIndex(dop);
                    case DdlOperationTypes.DropIndex:
                        return AddDropIndex(dop);
                    case DdlOperationTypes.CreatePrimaryKey:
                        return AddCreatePrimaryKey(dop);
                    case DdlOperationTypes.DropPrimaryKey:
                        return AddDropPrimaryKey(dop);
                }
            }
            
            return DumpStoredOperations(operation);
        }

        /// <summary>
        /// Runs only the first stage and discards the skip flag, so no chain buffering or Rebuild
        /// merging takes place here, although rebuilds already cached are still returned.
        /// </summary>
        public ILogOperation ProcessSingle(ILogOperation operation)
        {
            return ProcessInternal(operation, out _);
        }
        
    }
}
