/*
 * Wraps an AuditorEngine bound to one Database, passing start, stop, restart and lookup calls
 * through to it and relaying its events to this class's own subscribers. Start zeroes the per-type
 * counters, stores and logs the parameters, and resets the filter's statistics when the filter is
 * an AuditingFilter. It then copies the four DDL flags and the lazy-initialization setting onto
 * the engine before starting it. Restart copies the same settings but keeps the parameters,
 * counters and filter statistics from the last Start. Counters grow in the engine's match handler,
 * and Dispose disposes the engine.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Auditing
{
    
    public sealed class Auditor : IDisposable
    {
        #region Constants

        private const string DELETE_OPERATION_NAME = "Delete";
        private const string INSERT_OPERATION_NAME = "Insert";
        private const int MAX_NUMBER_OF_LSNS_LEFT_TO_NOTIFY = 10000;
        private const int OPERATION_CACHE_SIZE = 10000;
        private const string UNKNOWN_OPERATION_NAME = "Unknown";
        private const string UPDATE_OPERATION_NAME = "Update";
        
        #endregion

        #region Fields

        /// <summary>
        /// Created in the constructor and disposed by Dispose; all reading and lookups are done by
        /// this engine.
        /// </summary>
        AuditorEngine _clientSideAuditor;
        ReadOnlyCollection<string> _knownTransactionDescriptions = new List<string>().AsReadOnly();
        List<Lsn> _lsnsForNotification = new List<Lsn>();
        object _monitor = new object();
        Database _sourceSmlLog;
        /// <summary>
        /// Assigned only in Start, so AuditingFilterStatistics and the state logging need Start to
        /// have run first.
        /// </summary>
        AuditingParameters _parameters;
        /// <summary>
        /// These four counters are zeroed by Start and incremented only in UpdateOperationsStats,
        /// one per matching operation.
        /// </summary>
        int _totalDeleteOperations;
        int _totalInsertOperations;
        int _totalOtherOperations;
        int _totalUpdateOperations;
        
        #endregion
        
        #region Constructor

        internal Auditor(Database sourceSmlLog)
        {
            // All four DDL flags default to true. The engine sees them only when Start or Restart
            // copies them, so changing them mid-run has no effect until then.
            CreateDdlPrevious = true;
            CreateDdlSubsequent = true;
            CreateDdlUndo = true;
            CreateDdlRedo = true;
            _sourceSmlLog = sourceSmlLog;
            _clientSideAuditor = new AuditorEngine(sourceSmlLog);
            // The engine's events are routed through private handlers so that counting happens
            // alongside the public events.
            _clientSideAuditor.OnMatchingOperationFound += ClientSideAuditorOnMatchingOperationFound;
            _clientSideAuditor.OnAuditingCompleted += ClientSideAuditorOnAuditingCompleted;
        }
        
        #endregion

        #region Properties

        public event Action OnAuditingCompleted;
        public event Action<ILogOperation> OnMatchingOperationFound;

        public AuditingFilter.Statistics AuditingFilterStatistics
        {
            get
            {
                // When the filter is some other type, a new empty Statistics is returned, so
                // callers never receive null from here.
                if (_parameters.Filter is AuditingFilter)
                    return ((AuditingFilter)_parameters.Filter).FilterStatistics;
                else 
                    return new AuditingFilter.Statistics();
            }
        }
        public bool CreateDdlPrevious { get; set; }
        public bool CreateDdlRedo { get; set; }
        public bool CreateDdlSubsequent { get; set; }
        public bool CreateDdlUndo { get; set; }
        public Database DataSource
        {
            get { return _sourceSmlLog; }
        }
        /// <summary>
        /// Stored inverted as the engine's LazyInitialize: true here means eager initialization.
        /// </summary>
        public bool IsExportToGrid { get; set; }
        public bool IsProcessing
        {
            get { return _clientSideAuditor.IsProcessing; }
        }
        public ReadOnlyCollection<string> KnownTransactionDescriptions
        {
            // Read from the source database on every call.
            get { return _sourceSmlLog.KnownTransactionDescriptions; }
        }
        public int TotalDeleteOperations
        {
            get { return _totalDeleteOperations; }
        }
        public int TotalInsertOperations
        {
            get { return _totalInsertOperations; }
        }
        public int TotalOtherOperations
        {
            get { return _totalOtherOperations; }
        }
        public int TotalUpdateOperations
        {
            get { return _totalUpdateOperations; }
        }
        public bool WasStopped
        {
            get { return _clientSideAuditor.WasStopped; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Maps a DML type to its display name; any value other than Insert, Update or Delete
        /// yields "Unknown".
        /// </summary>
        public static string GetOperation(DmlOperationType op)
        {
            switch (op)
            {
                case DmlOperationType.Insert :
                    return INSERT_OPERATION_NAME;
                case DmlOperationType.Update :
                    return UPDATE_OPERATION_NAME;
                case DmlOperationType.Delete :
                    return DELETE_OPERATION_NAME;
                default :
                    return UNKNOWN_OPERATION_NAME;
            }
        }

        public void Abort()
        {
            _clientSideAuditor.Abort();
        }

        public void Dispose()
        {
            _clientSideAuditor.Dispose();
        }

        public string GetCellData(Lsn lsn, OutputColumn column)
        {
            return _clientSideAuditor.GetCellData(lsn, column);
        }

        public ReadOnlyCollection<LogOperationData> GetCellsData(ReadOnlyCollection<Lsn> lsns,
            ReadOnlyCollection<OutputColumn> columns)
        {
            // Empty input returns null without calling the engine, so callers must handle null
            // rather than an empty collection.
            if (columns.Count == 0 || lsns.Count == 0)
                return null;

            return _clientSideAuditor.GetCellsData(lsns, columns);
        }

        public ILogOperation GetOperation(Lsn lsn)
        {
            return _clientSideAuditor.GetOperation(lsn);
        }

        public FieldsMap GetOperationDetails(Lsn lsn)
        {
            return _clientSideAuditor.GetOperationDetails(lsn);
        }

        public ReadOnlyCollection<ILogOperation> GetOperations(ReadOnlyCollection<Lsn> lsns)
        {
            return _clientSideAuditor.GetOperations(lsns);
        }

        public DmlOperationType GetOperationType(Lsn lsn)
        {
            return _clientSideAuditor.GetOperationType(lsn);
        }

        public bool GetOperationUpdateDetails(Lsn lsn, ref FieldsMap oldRowDetails, ref FieldsMap newRowDetails)
        {
            // The engine fills both ref arguments; its boolean result is returned unchanged.
            return _clientSideAuditor.GetOperationUpdateDetails(lsn, ref oldRowDetails, ref newRowDetails);
        }

        public RowHistory GetRowHistory(Lsn lsn)
        {
            return _clientSideAuditor.GetRowHistory(lsn);
        }

        public bool IsDmlOperation(Lsn lsn)
        {
            // True only when the engine returns a DmlLogOperation; a null or non-DML result gives
            // false.
            return GetOperation(lsn) is DmlLogOperation;
        }

        public void Restart()
        {
            // Same settings as in Start, but counters, parameters and filter statistics are left
            // as they were.
            _clientSideAuditor.LazyInitialize = !IsExportToGrid;
            _clientSideAuditor.CreateDdlPreviousState = CreateDdlPrevious;
            _clientSideAuditor.CreateDdlSubsequentState = CreateDdlSubsequent;
            _clientSideAuditor.CreateDdlUndo = CreateDdlUndo;
            _clientSideAuditor.CreateDdlRedo = CreateDdlRedo;
            _clientSideAuditor.Restart();
        }

        public void RethrowAuditorExceptionIfExists()
        {
            // Surfaces an exception the engine captured during processing, if any.
            if (_clientSideAuditor != null)
                _clientSideAuditor.RethrowInnerExceptionIfExists();
        }

        public void Start(AuditingParameters parameters)
        {
            // Only one run at a time; a second Start while the engine is processing throws instead
            // of restarting.
            if ((IsProcessing))
                throw new EngineException("Auditing process is already running.");

            // Zeroed before starting so the totals describe this run alone.
            _totalDeleteOperations = _totalInsertOperations = _totalUpdateOperations = _totalOtherOperations = 0;
            _parameters = parameters;
            // Must follow the assignment of _parameters, which it reads.
            LogAuditorAndFilterState();
            
            // Null when the filter is not an AuditingFilter, in which case there are no statistics
            // to reset.
            var auditingFilter = (parameters.Filter as AuditingFilter);
            if (auditingFilter != null)
                auditingFilter.ResetStatistics();
            _clientSideAuditor.LazyInitialize = !IsExportToGrid;
            _clientSideAuditor.CreateDdlPreviousState = CreateDdlPrevious;
            _clientSideAuditor.CreateDdlSubsequentState = CreateDdlSubsequent;
            _clientSideAuditor.CreateDdlUndo = CreateDdlUndo;
            _clientSideAuditor.CreateDdlRedo = CreateDdlRedo;
            // Started last so the engine runs with the settings copied above.
            _clientSideAuditor.Start(parameters);
        }

        public void Stop()
        {
            _clientSideAuditor.Stop();
        }

        void ClientSideAuditorOnAuditingCompleted()
        {
            if (OnAuditingCompleted != null)
                OnAuditingCompleted();
        }

        void ClientSideAuditorOnMatchingOperationFound(ILogOperation operation)
        {
            // Subscribers are called before the counters change, so a handler reading the totals
            // sees counts without this operation.
            if (OnMatchingOperationFound != null)
                OnMatchingOperationFound(operation);

            UpdateOperationsStats(operation);
        }

        void LogAuditorAndFilterState()
        {
            Common.Logging.Logger.Info("----- Start auditing -----");
            Common.Logging.Logger.Info("\tUpdate reconstruction: {0}", _parameters.ReconstructionLevel.ToString());
            Common.Logging.Logger.Info("\tReading hint: {0}", _parameters.ReadingHint);
            Common.Logging.Logger.Info("\tOperations: {0}", _parameters.OutputOption);
            // The limit is logged only when positive; zero or less is left out of the log.
            if (_parameters.RequestedOperations > 0)
                Common.Logging.Logger.Info("\tMaximum number of matching operations: {0}", _parameters.RequestedOperations);
            // The filter writes its own state, so Filter must be non-null here.
            _parameters.Filter.LogState();
        }

        void UpdateOperationsStats(ILogOperation operation)
        {
            // Any non-DML operation, and any DML operation whose type is not Insert, Update or
            // Delete, counts as "other"; for example, three inserts and one DDL change give Insert
            // 3 and Other 1.
            var dmlOperation = (operation as DmlLogOperation);
            if (dmlOperation == null)
            {
                _totalOtherOperations++;
                return;
            }
            switch (dmlOperation.OperationType)
            {
                case DmlOperationType.Insert:
                    _totalInsertOperations++;
                    break;
                case DmlOperationType.Update:
                    _totalUpdateOperations++;
                    break;
                case DmlOperationType.Delete:
                    _totalDeleteOperations++;
                    break;
                default:
                    _totalOtherOperations++;
                    break;
            }
        }

        #endregion
    }
}
