/*
 * Audits transaction log operations with four background threads joined by bounded buffers. A
 * reader streams operations between LSN limits taken from the filter. A preprocessor may expand
 * them through the DDL processor. A filter stage keeps the ones that match, and a notifier raises
 * an event for each match and a completion event at the end. Start stores the parameters under a
 * lock and calls Restart, which rebuilds the source, buffers, caches and threads. Each stage
 * records its own exception for RethrowInnerExceptionIfExists. Separate random-access methods read
 * single operations by LSN through two bounded caches and format them as column strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Auditing;

public class AuditorEngine : IDisposable {
    private const string INSERT = "Insert";
    private const string DELETE = "Delete";
    private const string UPDATE = "Update";
    private const string NA_STRING = "N/A";
    private const string ABORTED = "Aborted";
    private const string COMMITTED = "Committed";
    private const string RUNNING = "Running";
    private const string UNKNOWN = "Unknown";

    /// <summary>
    /// Held during Start so that the IsProcessing check and the storing of new parameters happen as
    /// one step when callers run concurrently.
    /// </summary>
    private readonly object m_monitor = new();
    private readonly Database m_database;
    private LogSource m_source;
    /// <summary>
    /// Capacity of each of the three inter-stage buffers: reader to preprocessor, preprocessor to
    /// filter, and filter to notifier.
    /// </summary>
    private const int QUEUE_SIZE = 10000;
    /// <summary>
    /// The DML cache holds up to 1000 operations and the DDL cache up to 100. Operations of any
    /// other type are never cached.
    /// </summary>
    private const int OPERATION_CACHE_SIZE = 1000;
    private const int DDL_OPERATION_CACHE_SIZE = 100;
    private LogReconstructionLevel m_reconstructionLevel;
    private LogReadingHint m_readingHint;
    private ReadOnlyCollection<SourceProperties> m_sources;
    private ReadOnlyCollection<IBackup> m_backupSources;
    private ObjectCache<Lsn, ILogOperation> m_cachedOperations;
    private ObjectCache<Lsn, ILogOperation> m_cachedDdlOperations;
    private bool m_disposed;

    private Thread m_readingThread;
    private Exception m_readingThreadException;
    private OneOnOneBoundedBuffer<ILogOperation> m_readOperations;
    /// <summary>
    /// Volatile because Stop writes it on the caller's thread while every stage thread reads it
    /// through AuditAborted. The reading thread clears it when it begins.
    /// </summary>
    private volatile bool m_readingStopped;

    /// <summary>
    /// Non-null only when the output option includes Ddl. The preprocessing stage and the
    /// single-LSN reads both pass operations through it.
    /// </summary>
    private DmlOperationProcessor m_ddlProcessor;

    private Thread m_preprocessingThread;
    private Exception m_preprocessingThreadException;
    private AuditingOutputOption m_outputOption;
    private OneOnOneBoundedBuffer<ILogOperation> m_preprocessedOperations;

    private Thread m_filteringThread;
    private Exception m_filteringThreadException;
    private Exception m_notifyingThreadException;
    private AuditingFilter m_filter;
    private OneOnOneBoundedBuffer<ILogOperation> m_filteredOperations;

    private Thread m_notifyingThread;
    public event Action OnAuditingCompleted;
    public event Action<ILogOperation> OnMatchingOperationFound;
    /// <summary>
    /// When true, the filter stage schedules lazy initialization on each DML operation that passes,
    /// after the operation is already queued for the notifier.
    /// </summary>
    public bool LazyInitialize { get; set; } = false;

    /// <summary>
    /// These four flags are copied into the DDL processor at Restart, so changing them during a run
    /// has no effect until the next Start.
    /// </summary>
    public bool CreateDdlPreviousState { get; set; } = true;
    public bool CreateDdlSubsequentState { get; set; } = true;
    public bool CreateDdlUndo { get; set; } = true;
    public bool CreateDdlRedo { get; set; } = true;

    /// <summary>
    /// True while any of the four stage threads is alive, and false before the first Start.
    /// </summary>
    public bool IsProcessing {
        get {
            EnforceNotDisposed();
            return IsReadingThreadAlive || IsPreProcessingThreadAlive || IsFilteringThreadAlive || IsNotifyingThreadAlive;
        }
    }

    /// <summary>
    /// Set by Stop, and cleared again when the next run's reading thread begins.
    /// </summary>
    public bool WasStopped => m_readingStopped;

    /// <summary>
    /// Checked once per item by every stage. Either Stop or cancelling the Auditing job in the user
    /// interface aborts the run; a null user interface object counts as not cancelled.
    /// </summary>
    private bool AuditAborted =>
        m_readingStopped ||
        CoreEngineer.UserInterfaceObject?.IsJobCancelled(EngineJob.Auditing) == true;

    private bool IsFilteringThreadAlive => m_filteringThread != null && m_filteringThread.IsAlive;

    private bool IsNotifyingThreadAlive => m_notifyingThread != null && m_notifyingThread.IsAlive;

    private bool IsPreProcessingThreadAlive => m_preprocessingThread != null && m_preprocessingThread.IsAlive;

    private bool IsReadingThreadAlive => m_readingThread != null && m_readingThread.IsAlive;

    /// <summary>
    /// Stores only the database. The source, caches and filter are created by Start through
    /// Restart, so the random-access reads and AuditingFilterStatistics depend on an earlier Start.
    /// </summary>
    public AuditorEngine(Database database) {
        m_database = database;
    }

    ~AuditorEngine() {
        Dispose(false);
    }

    /// <summary>
    /// Names match case-insensitively, so "update" gives Update. Any other text, including null,
    /// gives Unknown.
    /// </summary>
    public static DmlOperationType GetDmlOperationType(string operationName) {
        if (string.Compare(operationName, INSERT, true) == 0) {
            return DmlOperationType.Insert;
        }

        if (string.Compare(operationName, UPDATE, true) == 0) {
            return DmlOperationType.Update;
        }

        return string.Compare(operationName, DELETE, true) == 0 ? DmlOperationType.Delete : DmlOperationType.Unknown;
    }

    /// <summary>
    /// Unlike Stop, this neither signals the buffers nor waits. It calls Abort on each live stage
    /// thread and then detaches the filter's statistics handler.
    /// </summary>
    public void Abort() {
        EnforceNotDisposed();
        if (IsProcessing) {
            if (IsReadingThreadAlive) {
                m_readingThread.Abort();
            }

            if (IsPreProcessingThreadAlive) {
                m_preprocessingThread.Abort();
            }

            if (IsFilteringThreadAlive) {
                m_filteringThread.Abort();
            }

            if (IsNotifyingThreadAlive) {
                m_notifyingThread.Abort();
            }
        }

        UnregisterFilterLogging();
    }

    /// <summary>
    /// The source is disposed here because Dispose(bool) only sets the flag. Afterwards, members
    /// that call EnforceNotDisposed throw ObjectDisposedException; the random-access read methods
    /// do not check the flag.
    /// </summary>
    public void Dispose() {
        m_source?.Dispose();

        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public bool IsDmlOperation(Lsn lsn) {
        return GetOperation(lsn) is DmlLogOperation;
    }

    /// <summary>
    /// Looks in the DML cache, then the DDL cache, and only then reads with a new random reader.
    /// The DDL processor, when present, may replace the operation before it is cached according to
    /// its resulting type. A result that is neither DML nor DDL is returned but not cached, so it
    /// is read again on every call.
    /// </summary>
    public ILogOperation GetOperation(Lsn lsn) {
        ILogOperation result;
        if (m_cachedOperations.Query(lsn, out result)) {
            return result;
        }

        if (m_cachedDdlOperations.Query(lsn, out result)) {
            return result;
        }

        result = m_source.CreateRandomReader().ReadLogOperation(lsn);

        if (m_ddlProcessor != null) {
            result = m_ddlProcessor.ProcessSingle(result);
        }

        if (result is DdlLogOperation) {
            m_cachedDdlOperations.Add(lsn, result);
            return result;
        }

        if (result is DmlLogOperation) {
            m_cachedOperations.Add(lsn, result);
            return result;
        }

        return result;
    }

    /// <summary>
    /// Follows the same lookup, processing and caching path as GetOperation for each LSN. A failed
    /// read or processing step is logged and does not stop the batch.
    /// </summary>
    public ReadOnlyCollection<ILogOperation> GetOperations(ReadOnlyCollection<Lsn> lsns) {
        m_source.CreateRandomReader();

        var list = new List<ILogOperation>();
        foreach (var lsn in lsns) {
            if (!m_cachedOperations.Query(lsn, out var result) &&
                !m_cachedDdlOperations.Query(lsn, out result)) {
                try {
                    result = m_source.CreateRandomReader().ReadLogOperation(lsn);
                    if (m_ddlProcessor != null) {
                        result = m_ddlProcessor.ProcessSingle(result);
                    }

                    if (result is DdlLogOperation) {
                        m_cachedDdlOperations.Add(lsn, result);
                    }
                    else if (result is DmlLogOperation) {
                        m_cachedOperations.Add(lsn, result);
                    }
                } catch (Exception e) {
                    Logger.Exception(e);
                }
            }

            // An entry is added even when the read failed, so the output stays one-to-one and in
            // order with the input LSNs.
            list.Add(result);
        }

        return new ReadOnlyCollection<ILogOperation>(list);
    }

    /// <summary>
    /// Returns the statistics of the filter passed to the most recent Start; Start resets them
    /// before each run.
    /// </summary>
    public AuditingFilter.Statistics AuditingFilterStatistics => m_filter.FilterStatistics;

    /// <summary>
    /// Rebuilds every per-run object from the values stored by Start: a new log source, fresh
    /// buffers, cleared stage exceptions, empty caches, the DDL processor and four new threads. The
    /// caches are replaced here, so operations cached during a previous run are dropped.
    /// </summary>
    public void Restart() {
        EnforceNotDisposed();

        m_source?.Dispose();

        m_source = CoreEngineer.CreateLogSource(m_database, m_sources, m_backupSources, m_reconstructionLevel);
        m_source.DefaultReadingHint = m_readingHint;

        // Subscribed on each Restart. UnregisterFilterLogging removes it when the notifier
        // finishes or when Abort is called.
        DotNetStatisticsMonitor.OnLogStatistics += m_filter.LogStatistics;

        m_readOperations = new OneOnOneBoundedBuffer<ILogOperation>(QUEUE_SIZE);
        m_readingThreadException = null;

        m_preprocessedOperations = new OneOnOneBoundedBuffer<ILogOperation>(QUEUE_SIZE);
        m_preprocessingThreadException = null;

        m_filteredOperations = new OneOnOneBoundedBuffer<ILogOperation>(QUEUE_SIZE);
        m_filteringThreadException = null;
        m_notifyingThreadException = null;

        m_cachedOperations = new ObjectCache<Lsn, ILogOperation>(OPERATION_CACHE_SIZE);
        m_cachedDdlOperations = new ObjectCache<Lsn, ILogOperation>(DDL_OPERATION_CACHE_SIZE);

        // Tests the Ddl bit of the flags value; other output bits do not affect whether the
        // processor is created.
        if ((m_outputOption & AuditingOutputOption.Ddl) != AuditingOutputOption.Ddl) {
            m_ddlProcessor = null;
        }
        else {
            m_ddlProcessor = new DmlOperationProcessor(m_database, m_readingHint) {
                CreatePreviousStateScript = CreateDdlPreviousState,
                CreateSubsequentStateScript = CreateDdlSubsequentState,
                CreateUndoScript = CreateDdlUndo,
                CreateRedoScript = CreateDdlRedo
            };
        }

        // Each entry point is wrapped so that an exception escaping it is logged before it is
        // rethrown on that thread.
        m_readingThread = new Thread(ExecuteThreadWithLogException(ReadingThreadEntryPoint));
        m_preprocessingThread = new Thread(ExecuteThreadWithLogException(PreProcessingThreadEntryPoint));
        m_filteringThread = new Thread(ExecuteThreadWithLogException(FilteringThreadEntryPoint));
        m_notifyingThread = new Thread(ExecuteThreadWithLogException(NotifyingThreadEntryPoint));
        GC.Collect();
        // Background threads do not keep the process running after the foreground threads exit.
        m_readingThread.IsBackground = true;
        m_preprocessingThread.IsBackground = true;
        m_filteringThread.IsBackground = true;
        m_notifyingThread.IsBackground = true;

        // Threads start from consumer to producer. Each producer stops as soon as its downstream
        // thread is not alive, so starting the reader first would end it after one item when the
        // preprocessor had not yet started.
        m_notifyingThread.Start();
        m_filteringThread.Start();
        m_preprocessingThread.Start();
        m_readingThread.Start();
    }

    /// <summary>
    /// Throws EngineException if a run is still active. Null or empty Sources fall back to the
    /// database's online transaction logs; BackupSources is taken as given.
    /// </summary>
    public void Start(AuditingParameters parameters) {
        EnforceNotDisposed();
        lock (m_monitor) {
            if (IsProcessing) {
                throw new EngineException("Auditing process is already running.");
            }

            LogAuditorAndFilterState(parameters);
            // Reset before the run so that the filter's counts cover this run only.
            parameters.Filter.ResetStatistics();
            m_readingHint = parameters.ReadingHint;
            if (parameters.Sources != null && parameters.Sources.Count > 0) {
                m_sources = parameters.Sources;
            }
            else {
                m_sources = m_database.OnlineTransactionLogs;
            }

            m_backupSources = parameters.BackupSources;
            m_reconstructionLevel = parameters.ReconstructionLevel;
            m_filter = parameters.Filter;
            m_outputOption = parameters.OutputOption;
            Restart();
        }
    }

    private void LogAuditorAndFilterState(AuditingParameters parameters) {
        Logger.Info("----- Start auditing -----");
        Logger.Info("\tUpdate reconstruction: {0}", parameters.ReconstructionLevel);
        Logger.Info("\tReading hint: {0}", parameters.ReadingHint);
        Logger.Info("\tOperations: {0}", parameters.OutputOption);
        parameters.Filter.LogState();
    }

    /// <summary>
    /// Sets the stop flag, aborts all three buffers, and then joins the reading, preprocessing and
    /// filtering threads in pipeline order. The notifying thread is not joined.
    /// </summary>
    public void Stop() {
        EnforceNotDisposed();

        m_readingStopped = true;
        m_readOperations.Abort();
        m_preprocessedOperations.Abort();
        m_filteredOperations.Abort();

        if (IsProcessing) {
            if (IsReadingThreadAlive) {
                m_readingThread.Join();
            }

            if (IsPreProcessingThreadAlive) {
                m_preprocessingThread.Join();
            }

            if (IsFilteringThreadAlive) {
                m_filteringThread.Join();
            }
        }
    }

    /// <summary>
    /// Checks the stages in pipeline order, so only the earliest recorded exception is thrown. If
    /// the reader failed and the notifier also recorded a cancellation, the reader's exception is
    /// thrown. Cancellation is recorded as JobCanceledException, so a cancelled run also throws
    /// here.
    /// </summary>
    public void RethrowInnerExceptionIfExists() {
        if (m_readingThreadException != null) {
            throw m_readingThreadException;
        }

        if (m_preprocessingThreadException != null) {
            throw m_preprocessingThreadException;
        }

        if (m_filteringThreadException != null) {
            throw m_filteringThreadException;
        }

        if (m_notifyingThreadException != null) {
            throw m_notifyingThreadException;
        }
    }

    /// <summary>
    /// Only marks the object disposed. Both the finalizer and Dispose arrive here, and only the
    /// public Dispose disposes the source.
    /// </summary>
    private void Dispose(bool disposing) {
        m_disposed = true;
    }

    private void EnforceNotDisposed() {
        if (m_disposed) {
            throw new ObjectDisposedException("Object already disposed");
        }
    }

    /// <summary>
    /// Most stage bodies catch their own exceptions. This wrapper logs whatever still escapes, such
    /// as an exception from enumerating the notifier's buffer or from the completion handlers.
    /// </summary>
    private ThreadStart ExecuteThreadWithLogException(ThreadStart entryFunction) {
        return delegate {
            try {
                entryFunction();
            }
            catch (Exception ex) {
                Logger.Exception(ex);
                throw;
            }
        };
    }

    /// <summary>
    /// Reads preprocessed operations and forwards those the filter accepts; a null filter accepts
    /// everything. A cancellation or an exception is recorded in the filtering exception field.
    /// </summary>
    private void FilteringThreadEntryPoint() {
        try {
            foreach (ILogOperation operation in m_preprocessedOperations) {
                if (AuditAborted) {
                    m_filteringThreadException = new JobCanceledException("Job canceled.");
                    break;
                }

                if (m_filter == null || m_filter.Passes(operation)) {
                    m_filteredOperations.Enqueue(operation);
                    if (LazyInitialize && operation is DmlLogOperation dmlOperation && LazyInitialize) {
                        dmlOperation.ScheduleLazyInitialization();
                    }
                }

                // Stops when the notifying thread has exited, because nothing would drain the
                // filtered buffer any more.
                if (!IsNotifyingThreadAlive) {
                    break;
                }
            }
        }
        catch (Exception innerEx) {
            Logger.Exception(innerEx);
            m_filteringThreadException = innerEx;
        }

        // Runs after the try/catch, so the end marker is sent on normal completion, cancellation
        // and error alike, and the notifier's loop can finish.
        m_filteredOperations.EnqueueEnd();
        Logger.Info("Finished filtering pre-processed operations.");
    }

    /// <summary>
    /// With no filter the lower limit is Lsn.Zero. With no start time, that is BeginTimeRangeFrom
    /// equal to DateTime.MinValue, it is OperationRangeFrom. Otherwise it is the later of
    /// OperationRangeFrom and the approximate LSN before the start time. For example, if the time
    /// maps to an LSN past OperationRangeFrom, the time bound is used.
    /// </summary>
    private Lsn GetLowerOperationLimit() {
        if (m_filter == null) {
            return Lsn.Zero;
        }

        if (m_filter.BeginTimeRangeFrom == DateTime.MinValue) {
            return m_filter.OperationRangeFrom;
        }

        var approximateOperationBeforeTime = m_source.GetApproximateOperationBeforeTime(m_filter.BeginTimeRangeFrom);
        if (m_filter.OperationRangeFrom > approximateOperationBeforeTime) {
            return m_filter.OperationRangeFrom;
        }

        return approximateOperationBeforeTime;
    }

    /// <summary>
    /// Mirror of the lower limit. It uses OperationRangeTo when BeginTimeRangeTo is
    /// DateTime.MaxValue, and otherwise the earlier of OperationRangeTo and the approximate LSN
    /// after that time. With no filter it returns Lsn.Zero.
    /// </summary>
    private Lsn GetUpperOperationLimit() {
        if (m_filter == null) {
            return Lsn.Zero;
        }

        if (m_filter.BeginTimeRangeTo == DateTime.MaxValue) {
            return m_filter.OperationRangeTo;
        }

        var approximateOperationAfterTime = m_source.GetApproximateOperationAfterTime(m_filter.BeginTimeRangeTo);
        if (m_filter.OperationRangeTo < approximateOperationAfterTime) {
            return m_filter.OperationRangeTo;
        }

        return approximateOperationAfterTime;
    }

    /// <summary>
    /// For each filtered operation, updates the progress shown by the user interface and raises
    /// OnMatchingOperationFound. An exception from a handler ends the loop, but OnAuditingCompleted
    /// still fires. Cancellation returns at once, without the completion event or the statistics
    /// log.
    /// </summary>
    private void NotifyingThreadEntryPoint() {
        foreach (ILogOperation operation in m_filteredOperations) {
            if (AuditAborted) {
                m_notifyingThreadException = new JobCanceledException("Job canceled.");
                UnregisterFilterLogging();
                return;
            }

            CoreEngineer.UserInterfaceObject?.UpdateProgress(EngineJob.Auditing, operation.Lsn);
            try {
                OnMatchingOperationFound?.Invoke(operation);
            }
            catch (Exception ex) {
                Logger.Exception(ex);
                m_notifyingThreadException = ex;
                Logger.Warning("Stopping auditing due to exception.");
                break;
            }
        }

        OnAuditingCompleted?.Invoke();
        UnregisterFilterLogging();

        Logger.Info("----- Auditing completed -----");
        // Logs the filter's statistics for the completed run.
        m_filter.LogStatistics();
    }

    /// <summary>
    /// Without a DDL processor operations pass through unchanged. With one, Process may return any
    /// number of operations for each input. After the loop, whether it ended or broke,
    /// DumpStoredOperations(null) flushes the operations the processor still holds.
    /// </summary>
    private void PreProcessingThreadEntryPoint() {
        try {
            foreach (ILogOperation operation in m_readOperations) {
                if (AuditAborted) {
                    m_preprocessingThreadException = new JobCanceledException("Job canceled.");
                    break;
                }

                if (m_ddlProcessor == null) {
                    m_preprocessedOperations.Enqueue(operation);
                }
                else {
                    QueueOperations(m_ddlProcessor.Process(operation));
                }

                // Stops when the filtering thread has exited, since nothing would consume the
                // preprocessed buffer.
                if (!IsFilteringThreadAlive) {
                    break;
                }
            }

            if (m_ddlProcessor != null) {
                QueueOperations(m_ddlProcessor.DumpStoredOperations(null));
            }
        }
        catch (Exception innerEx) {
            Logger.Exception(innerEx);
            m_preprocessingThreadException = innerEx;
        }

        m_preprocessedOperations.EnqueueEnd();
        Logger.Info("Finished pre-processing read operations.");
    }

    /// <summary>
    /// A null or empty list enqueues nothing.
    /// </summary>
    private void QueueOperations(List<ILogOperation> processedOperations) {
        if (processedOperations == null || processedOperations.Count <= 0) {
            return;
        }

        processedOperations.ForEach(delegate(ILogOperation p) { m_preprocessedOperations.Enqueue(p); });
    }

    /// <summary>
    /// Clears the stop flag and gives the filter the source's first and last transaction times. It
    /// then computes the LSN limits, reports the range to the user interface, and streams
    /// operations from a sequential reader between those limits.
    /// </summary>
    private void ReadingThreadEntryPoint() {
        try {
            m_readingStopped = false;
            m_filter.FirstTransactionBeginTime = m_source.FirstTransactionTime;
            m_filter.LastTransactionEndTime = m_source.LastUserTransactionTime;

            var lower = GetLowerOperationLimit();
            var upper = GetUpperOperationLimit();

            // let interface know engine has started...
            if (CoreEngineer.UserInterfaceObject != null) {
                // The progress range is the source's first LSN raised to the lower limit, and its
                // last LSN lowered to the upper limit. A zero upper limit means no upper limit for
                // this range.
                var firstLsn = m_source.FirstLsn;
                if (lower > firstLsn) {
                    firstLsn = lower;
                }

                var lastLsn = m_source.LastLsn;
                if (!upper.IsZero && upper < lastLsn) {
                    lastLsn = upper;
                }

                CoreEngineer.UserInterfaceObject.StartingJob(EngineJob.Auditing, firstLsn, lastLsn);
                CoreEngineer.UserInterfaceObject.UpdateProgress(EngineJob.Auditing, "Filtering operations...");
            }

            foreach (var logOperation in m_source.CreateSequentialReader(m_readingHint, lower, upper)) {
                if (AuditAborted) {
                    m_readingThreadException = new JobCanceledException("Job canceled.");
                    break;
                }

                m_readOperations.Enqueue(logOperation);
                // Also stops if Stop was called after the enqueue, or if the preprocessing thread
                // has exited.
                if (m_readingStopped || !IsPreProcessingThreadAlive) {
                    break;
                }
            }
        }
        catch (Exception ex) {
            Logger.Exception(ex);
            m_readingThreadException = ex;
        }

        // Sent in every case, so the preprocessor's loop can end.
        m_readOperations.EnqueueEnd();
        Logger.Info("Finished reading operations from transaction log sources.");
    }

    /// <summary>
    /// Can run twice, once at completion and once from Abort; removing a handler that is no longer
    /// attached has no effect on the event.
    /// </summary>
    private void UnregisterFilterLogging() {
        DotNetStatisticsMonitor.OnLogStatistics -= m_filter.LogStatistics;
    }

    /// <summary>
    /// Renders one column of an operation as a string, and gives "N/A" for a null operation or a
    /// column that does not apply. Page and slot give an empty string for operations that are not
    /// DML, and State gives "Unknown" when there is no transaction. End time and duration give
    /// "N/A" while the transaction is Running.
    /// </summary>
    public static string GetOperationData(ILogOperation operation, OutputColumn column) {
        if (operation == null) {
            return NA_STRING;
        }

        var dmlLogOperation = operation as DmlLogOperation;
        var ddlLogOperation = operation as DdlLogOperation;
        switch (column) {
            case OutputColumn.BeginTime:
                if (operation.Transaction == null || !operation.Transaction.BeginTime.HasValue) {
                    return NA_STRING;
                }

                // BeginTime was checked to have a value, so the NULL marker from Converter cannot
                // appear here.
                return Converter.DateToString(operation.Transaction.BeginTime);

            case OutputColumn.TransactionId:
                return operation.TransId.ToString();

            case OutputColumn.EndTime:
                if (operation.Transaction == null || !operation.Transaction.EndTime.HasValue ||
                    operation.Transaction.State == TransactionState.Running) {
                    return NA_STRING;
                }

                return Converter.DateToString(operation.Transaction.EndTime);

            case OutputColumn.Operation:
                if (dmlLogOperation != null) {
                    return GetDmlOperationName(dmlLogOperation.OperationType);
                }

                if (ddlLogOperation != null) {
                    return ddlLogOperation.Name;
                }

                return NA_STRING;

            case OutputColumn.AffectedObjectSchema:
                if (dmlLogOperation != null && dmlLogOperation.Table != null) {
                    return dmlLogOperation.Table.SchemaName;
                }

                if (ddlLogOperation != null) {
                    return ddlLogOperation.AffectedObjectSchema;
                }

                return NA_STRING;

            case OutputColumn.AffectedObjectName:
                if (dmlLogOperation != null && dmlLogOperation.Table != null) {
                    return dmlLogOperation.Table.Name;
                }

                if (ddlLogOperation != null) {
                    return ddlLogOperation.AffectedObjectName;
                }

                return NA_STRING;

            case OutputColumn.ParentObjectSchema:
                if (ddlLogOperation != null) {
                    return ddlLogOperation.ParentObjectSchema;
                }

                return NA_STRING;

            case OutputColumn.ParentObjectName:
                if (ddlLogOperation != null) {
                    return ddlLogOperation.ParentObjectName;
                }

                return NA_STRING;

            case OutputColumn.User:
                if (operation.Transaction == null) {
                    return NA_STRING;
                }

                return operation.Transaction.UserName;

            case OutputColumn.Description:
                if (operation.Transaction == null) {
                    return NA_STRING;
                }

                return operation.Transaction.Description;

            case OutputColumn.Lsn:
                return operation.Lsn.ToString();

            case OutputColumn.PreviousLsn:
                return operation.PreviousOperationLsn.ToString();

            case OutputColumn.TransactionDuration:
                if (operation.Transaction == null || !operation.Transaction.Duration.HasValue ||
                    operation.Transaction.State == TransactionState.Running) {
                    return NA_STRING;
                }

                return operation.Transaction.Duration.ToString();

            case OutputColumn.Spid:
                if (operation.Transaction == null) {
                    return NA_STRING;
                }

                return operation.Transaction.Spid.ToString(CultureInfo.InvariantCulture);

            case OutputColumn.UserIdOrSid:
                if (operation.Transaction == null) {
                    return NA_STRING;
                }

                return operation.Transaction.UserIdSid;

            case OutputColumn.PageId:
                if (dmlLogOperation == null) {
                    return string.Empty;
                }

                return dmlLogOperation.PageId.ToString();

            case OutputColumn.SlotId:
                if (dmlLogOperation == null) {
                    return string.Empty;
                }

                return dmlLogOperation.SlotId.ToString(CultureInfo.InvariantCulture);

            case OutputColumn.State:
                if (operation.Transaction == null) {
                    return UNKNOWN;
                }

                return GetTransactionStateName(operation.Transaction.State);

            default:
                return NA_STRING;
        }
    }

    /// <summary>
    /// Reads one cell through the cached single-LSN lookup.
    /// </summary>
    public string GetCellData(Lsn lsn, OutputColumn column) {
        return GetOperationData(GetOperation(lsn), column);
    }

    /// <summary>
    /// Builds one LogOperationData per LSN, with a DML flag and one string for each requested
    /// column. An entry whose operation is null gets "N/A" in every column and DmlOperation set to
    /// false.
    /// </summary>
    public ReadOnlyCollection<LogOperationData> GetCellsData(ReadOnlyCollection<Lsn> lsns,
        ReadOnlyCollection<OutputColumn> columns) {
        var list = new List<LogOperationData>();
        foreach (var operation in GetOperations(lsns)) {
            var fields = new LogOperationData {
                DmlOperation = operation is DmlLogOperation
            };
            
            foreach (var column in columns) {
                fields[column] = GetOperationData(operation, column);
            }

            list.Add(fields);
        }

        return list.AsReadOnly();
    }

    /// <summary>
    /// Operations that are not DML give an empty map. For DML operations the visitor decides the
    /// fields: updates give only the clustered-key fields, and inserts and deletes give every field
    /// of every row.
    /// </summary>
    public FieldsMap GetOperationDetails(Lsn lsn) {
        if (!(GetOperation(lsn) is DmlLogOperation dmlLogOperation)) {
            return new FieldsMap();
        }

        return dmlLogOperation.Accept(new GetOperationDetailsVisitor()) as FieldsMap;
    }

    /// <summary>
    /// Returns None for operations that are not DML. This differs from GetDmlOperationType, which
    /// returns Unknown for unrecognised names.
    /// </summary>
    public DmlOperationType GetOperationType(Lsn lsn) {
        return GetOperation(lsn) is DmlLogOperation operation ? operation.OperationType : DmlOperationType.None;
    }

    /// <summary>
    /// Only updates have before and after images; each side is replaced only when present and
    /// valid, and true means at least one was set.
    /// </summary>
    public bool GetOperationUpdateDetails(Lsn lsn, ref FieldsMap rowBeforeDetails, ref FieldsMap rowAfterDetails) {
        if (!(GetOperation(lsn) is UpdateRowOperation operation)) {
            return false;
        }

        bool result = false;
        if (operation.RowBefore != null && operation.RowBefore.IsValid) {
            rowBeforeDetails = new FieldsMap(operation.RowBefore);
            result = true;
        }

        if (operation.RowAfter != null && operation.RowAfter.IsValid) {
            rowAfterDetails = new FieldsMap(operation.RowAfter);
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Delegates to the current log source, so it needs a prior Start.
    /// </summary>
    public RowHistory GetRowHistory(Lsn lsn) {
        return m_source.GetRowHistory(lsn);
    }

    #region Private Helpers

    /// <summary>
    /// Produces the same names that GetDmlOperationType parses, so Update becomes "Update" and
    /// parses back to Update. Any other type gives "N/A", which parses to Unknown.
    /// </summary>
    private static string GetDmlOperationName(DmlOperationType type) {
        return type switch {
            DmlOperationType.Insert => INSERT,
            DmlOperationType.Update => UPDATE,
            DmlOperationType.Delete => DELETE,
            _ => NA_STRING,
        };
    }

    /// <summary>
    /// RollbackedTransaction is shown as "Aborted" and CommitedTransaction as "Committed". Any
    /// unlisted state gives "Unknown".
    /// </summary>
    private static string GetTransactionStateName(TransactionState state) {
        return state switch {
            TransactionState.RollbackedTransaction => ABORTED,
            TransactionState.CommitedTransaction => COMMITTED,
            TransactionState.Running => RUNNING,
            _ => UNKNOWN,
        };
    }

    #endregion

    /// <summary>
    /// Each Visit returns an object that GetOperationDetails casts to FieldsMap.
    /// </summary>
    private class GetOperationDetailsVisitor : IDmlLogOperationVisitor {
        public object Visit(UpdateRowOperation visited) {
            var list = new List<FieldsMap.Pair>();
            var clusteredKey = visited.ClusteredKey;
            if (clusteredKey != null) {
                foreach (var field in clusteredKey) {
                    // The prefix marks the update's key columns in the details. The changed column
                    // values are not part of this map; GetOperationUpdateDetails returns those.
                    list.Add(new FieldsMap.Pair("[CLUSTERED] " + field.Column.Name, field));
                }
            }

            return new FieldsMap(list);
        }

        public object Visit(DeleteRowOperation visited) => VisitImpl(visited);

        public object Visit(InsertRowOperation visited) => VisitImpl(visited);

        private object VisitImpl(InsertDeleteRowOperation operation) {
            var list = new List<FieldsMap.Pair>();
            foreach (var row in operation) {
                // Each element of the operation is cast to Row, and every one of its fields is
                // listed under its column name.
                foreach (var field in (Row)row) {
                    list.Add(new FieldsMap.Pair(field.Column.Name, field));
                }
            }

            return new FieldsMap(list);
        }
    }
}
