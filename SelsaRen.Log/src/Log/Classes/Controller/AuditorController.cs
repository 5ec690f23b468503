/*
 * Coordinates one log-auditing run and the lookups made after it. Process builds one export
 * visitor per project output, creates an AuditorEngine and auditing parameters, then runs a
 * forward pass and a reverse pass, each waiting for the engine and then for its visitor workers.
 * The engine reports each matching operation to MatchingOperationFound. That method either pushes
 * the operation into a bounded buffer that DataManager drains for the grid, or hands it to one
 * ExportVisitorWorker per visitor, and it tracks the highest LSN, which is saved to the tracking
 * file at the end. After a run, the query methods read operations back from the engine for cells,
 * row details and undo/redo scripts. Export first waits for processing to end, then feeds chosen
 * LSNs directly into a freshly opened visitor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Cli;
using SelsaRen.Log.Classes.Exporters;
using SelsaRen.Log.Classes.VirtualData;
using SelsaRen.Log.Properties;
using WinNative;
using AuditingOutputOption = SelsaRen.Log.Classes.Auditing.AuditingOutputOption;
using Application = System.Windows.Forms.Application;

namespace SelsaRen.Log.Classes.Controller
{
	/// <summary>
	/// Controller which will be used for all auditing operations.
	/// </summary>
	public class AuditorController : IDisposable
	{
        #region Constants & Delegates
        /// <summary>
        /// Polling interval in milliseconds for every wait loop here, and the retry delay when the
        /// grid buffer is full.
        /// </summary>
        private const int ARBITRARY_SLEEP_DURATION = 50;
        /// <summary>
        /// Capacity of FilteredOperations; once the buffer is full, MatchingOperationFound stalls
        /// the engine's callback in a sleep-and-retry loop until the grid filler has drained some
        /// entries.
        /// </summary>
        private const int MAX_NO_OPERATIONS_IN_PRODUCER_QUEUE = 5000;
        /// <summary>
        /// Groups thousands with the culture's separator and always shows at least one digit, so 0
        /// prints as "0" and 1234567 as "1,234,567" in an English culture.
        /// </summary>
        private const string NUMBER_FORMAT = "###,###,###,##0";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AuditorController"/> class.
        /// </summary>
        public AuditorController()
        {
            // Created here rather than in Process so that Stop and Dispose can reach it before any
            // run; Dispose sets it to null.
            DataManager = new DataManager();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Notifies subscribers that audit progress occurred.
        /// </summary>
        /// <param name="text">The update message.</param>
        /// <param name="progress">The auditing progress value. -1 means indeterminate.</param>
        public delegate void ProgressUpdateHandler(string text, int progress);
        /// <summary>
        /// Notifies subscribers that audit progress occurred.
        /// </summary>
        public event ProgressUpdateHandler ProgressUpdate;
        #endregion

        #region Private Members
        /// <summary>
        /// Replaced on every Process and set to null by Dispose; most query methods return an empty
        /// or null result while it is null.
        /// </summary>
        private AuditorEngine m_auditor;
        /// <summary>
        /// These four DDL flags are reset in CreateVisitors, OR-ed together across all output types
        /// in CreateAndAddVisitor, and copied onto the engine in CreateAuditor.
        /// </summary>
        private bool m_createDdlPrevious;
        private bool m_createDdlRedo;
        private bool m_createDdlSubsequent;
        private bool m_createDdlUndo;
        /// <summary>
        /// Iterated under a lock when visitors are initialized, footed and closed; Export and
        /// CreateVisitors rebuild it from scratch.
        /// </summary>
        private List<LogExportVisitor> m_currentVisitors = new List<LogExportVisitor>();
        /// <summary>
        /// Holds one worker per visitor taking part in the current pass; it is replaced by
        /// SetupVisitorWorkers and emptied once every worker has finished.
        /// </summary>
        private List<ExportVisitorWorker> m_currentVisitorWorkers = new List<ExportVisitorWorker>();
        /// <summary>
        /// Set by Export and reset only by Process; while it is true, Abort and Stop leave the
        /// buffer, engine and visitors alone.
        /// </summary>
        private bool m_exporting;
        /// <summary>
        /// Grid mode: true when some output type produced no visitor. Operations then go to
        /// FilteredOperations instead of workers, and the engine is initialized eagerly.
        /// </summary>
        private bool m_exportLsnsForGrid;
        /// <summary>
        /// Performance-counter value of the last progress message; it starts at 0, so the first
        /// non-forced update usually passes the throttle.
        /// </summary>
        private long m_lastUpdateTick;
        /// <summary>
        /// Seeded from the tracking file and raised to the highest LSN seen in either pass, then
        /// written back after both passes.
        /// </summary>
        private Lsn m_lastAuditedLsn = Lsn.Zero;
        private ulong m_noOfMatchingOperations;
        /// <summary>
        /// True only while Process runs; Export polls it before touching the shared visitor list.
        /// </summary>
        private bool m_processing;
        /// <summary>
        /// Once set, further engine callbacks are ignored and the buffer retry loop gives up.
        /// </summary>
        private bool m_stopped;
        /// <summary>
        /// Minimum counter ticks between progress messages; InitializeAuditor replaces it with half
        /// a second's worth of ticks when the performance frequency is available.
        /// </summary>
        private long m_updateMessageCounts = 1000;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the application auditing filter statistics.
        /// </summary>
        /// <value>The application auditing filter statistics.</value>
        public AuditingFilter.Statistics AuditingStatistics
        {
            get
            {
                // Without an engine a fresh, empty statistics object is returned, so callers never
                // receive null.
                if (m_auditor == null)
                    return new AuditingFilter.Statistics();

                return m_auditor.AuditingFilterStatistics;
            }
        }

        /// <summary>
        /// Manages access to the data rows.
        /// </summary>
        public DataManager DataManager { get; private set; }

        /// <summary>
        /// The filtered operations buffer
        /// </summary>
        public OneOnOneBoundedBuffer<ILogOperation> FilteredOperations { get; private set; }

        /// <summary>
        /// Gets the reference of associated log project file.
        /// </summary>
        /// <value>The reference of associated log project file.</value>
        public LogProject LogProject { get; private set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// Called when the object is no longer required.
        /// </summary>
        public void Dispose()
        {
            // Flagged first so that engine callbacks arriving during teardown return at once.
            m_stopped = true;
            DataManager?.Dispose();

            DataManager = null;
            if (m_auditor == null)
                return;
            // Signals end of input to the buffer's consumer before the engine is disposed.
            FilteredOperations?.EnqueueEnd();

            m_auditor.Dispose();
            m_auditor = null;
        }

        /// <summary>
        /// Gets content of blob field.
        /// </summary>
        /// <param name="field">The blob field.</param>
        /// <param name="fieldLimit">The maximum length of a blob to return.</param>
        public static string GetBlobFieldValue(Field field, ulong fieldLimit)
        {
            return GridDetailsVisitor.GetFieldValue(field, fieldLimit);
        }

        /// <summary>
        /// Aborts all operations being processed.
        /// </summary>
        public void Abort()
        {
            // An export runs on the caller's thread without the buffer, so there is nothing to end
            // here while it runs.
            if (m_exporting)
                return;

            FilteredOperations?.EnqueueEnd();
        }

        /// <summary>
        /// Disposes the controller and collects freed memory.
        /// </summary>
        public void Cleanup()
        {
            Dispose();
            // Only generation 0 is collected, followed by a fixed 100 ms pause.
            GC.Collect(0);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Tries to close the visitors associated with this auditor controller.
        /// </summary>
        public void CloseVisitors()
        {
            try
            {
                lock (m_currentVisitors)
                {
                    // Each visitor is closed with true, then the list is cleared so a later call
                    // cannot close the same visitor twice.
                    foreach (var visitor in m_currentVisitors)
                        visitor.Close(true);
                    m_currentVisitors.Clear();
                }

                // Invoking garbage collection to free unmanaged memory immediately
                GC.Collect();
                // Lets pending finalizers run before returning; any failure in closing or
                // collecting is logged, not thrown.
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Exports the operations with the specified LSNs.
        /// </summary>
        /// <param name="exportType">The export type.</param>
        /// <param name="selectedColumns">The selected columns.</param>
        /// <param name="exportLsns">The export LSNs.</param>
        /// <returns>System.Boolean indicating whether export was successful or not.</returns>
        public bool Export(ExportType exportType, ExportVisitorColumns selectedColumns, ReadOnlyCollection<Lsn> exportLsns)
        {
            // Blocks until a running Process ends, because the visitor list below is cleared and
            // rebuilt.
            WaitForProcessingToFinish();

            EngineUIHandler engineUIHandler = null;
            if (CoreEngineer.UserInterfaceObject != null)
            {
                engineUIHandler = (EngineUIHandler)CoreEngineer.UserInterfaceObject;
                // The job is sized by the LSN count so that UpdateProgress(i) in the loop reports
                // the position.
                engineUIHandler?.StartingJob(EngineJob.ExportDMLLsnsToTDL, (ulong)exportLsns.Count);
            }
            m_exporting = true;
            m_currentVisitors.Clear();
            // The list now holds at most this one export's visitor; the DDL flags it ORs in are
            // not reset here.
            CreateAndAddVisitor(exportType, GetServerUnderEvaluation(), selectedColumns);
            InitializeVisitors();

            // Workers are created for abort handling only: operations below are sent straight to
            // the first visitor on this thread.
            SetupVisitorWorkers(m_currentVisitors);
            engineUIHandler?.UpdateProgress(EngineJob.ExportDMLLsnsToTDL, "Exporting...");
            for (int i = 0; i < exportLsns.Count; i++)
            {
                // Checked before each LSN. On cancel, workers are aborted and visitors closed,
                // then JobCanceledException skips the footer and FinishedJob.
                if (engineUIHandler?.IsJobCancelled(EngineJob.ExportDMLLsnsToTDL) == true)
                {
                    AbortVisitors();
                    throw new JobCanceledException("Job canceled.");
                }
                engineUIHandler?.UpdateProgress(EngineJob.ExportDMLLsnsToTDL, i);
                m_auditor.GetOperation(exportLsns[i]).Accept(m_currentVisitors[0]);
            }

            // Writes footers unless NoHeader is set, then closes the visitor so the output is
            // complete.
            DeinitializeVisitors();
            engineUIHandler?.FinishedJob(EngineJob.ExportDMLLsnsToTDL);
            return true;
        }

        /// <summary>
        /// Gets the cell data as string.
        /// </summary>
        /// <param name="lsn">The LSN.</param>
        /// <param name="column">The requested column index.</param>
        public string GetCellData(Lsn lsn, OutputColumn column)
        {
            // Without an engine an empty string is returned instead of null.
            if (m_auditor == null)
                return string.Empty;

            return m_auditor.GetCellData(lsn, column);
        }

        /// <summary>
        /// Gets the cell data for row and column list and returns strings.
        /// </summary>
        /// <param name="lsns">The LSNs.</param>
        /// <param name="columns">The requested column list.</param>
        public ReadOnlyCollection<LogOperationData> GetCellsData(ReadOnlyCollection<Lsn> lsns, ReadOnlyCollection<OutputColumn> columns)
        {
            if (m_auditor == null)
                return new List<LogOperationData>().AsReadOnly();

            return m_auditor.GetCellsData(lsns, columns);
        }

        /// <summary>
        /// Returns a read-only table with one row per DML operation nested in the DDL operation at
        /// lsn, or null if that LSN is not a DDL operation. For CreateTable, DropTable and
        /// AlterTable, tableId is set to the first non-zero id in the main object changes;
        /// otherwise it stays 0.
        /// </summary>
        public DataTable GetDdlRowDetails(Lsn lsn, IEnumerable<OutputColumn> columns, out int tableId)
        {
            var ddlOperation = GetOperation(lsn) as DdlLogOperation;

            tableId = 0;
            if (ddlOperation == null)
                return null;

            if (ddlOperation.OperationType == DdlOperationTypes.CreateTable || ddlOperation.OperationType == DdlOperationTypes.DropTable || ddlOperation.OperationType == DdlOperationTypes.AlterTable)
            {
                var tableChanges = ddlOperation.ChangedObjectsInfo.MainObjectChanges;
                foreach (var id in tableChanges.Value)
                    if (id != 0)
                    {
                        tableId = id;
                        break;
                    }
            }

            // Create empty table
            var table = new DataTable();
            table.Locale = CultureInfo.CurrentCulture;
            table.DefaultView.AllowEdit = false;

            // Create columns for table
            var columnTypes = new List<OutputColumn>();
            // Columns follow the enum's declaration order rather than the order of the columns
            // argument; Lsn is always added, and None is skipped.
            foreach (OutputColumn columnType in Enum.GetValues(typeof(OutputColumn)))
            {
                if (columnType == OutputColumn.None)
                    continue;

                if (columns.Any(t => t == columnType) || columnType == OutputColumn.Lsn)
                {
                    // Each column is keyed by the enum name, with a display caption from
                    // LogGridColumns.
                    table.Columns.Add(columnType.ToString()).Caption = LogGridColumns.GetColumnName(columnType);
                    columnTypes.Add(columnType);
                }
            }

            // Add data to table
            foreach (var operation in ddlOperation.DmlOperations)
            {
                var newDataRow = table.NewRow();
                var columnIndex = 0;
                // GetOperationData returns one string per entry of columnTypes in the same order,
                // so columnIndex pairs each value with its column.
                foreach (var data in GetOperationData(operation, columnTypes.AsReadOnly()))
                {
                    var currentData = data;
                    if (columnTypes[columnIndex] == OutputColumn.Operation || columnTypes[columnIndex] == OutputColumn.State)
                        currentData = LogCommon.ProperCase(currentData);
                    // Null or empty values leave the cell as DBNull rather than an empty string.
                    if (currentData != null && currentData.Length > 0)
                        newDataRow[columnTypes[columnIndex].ToString()] = currentData;

                    columnIndex++;
                }
                table.Rows.Add(newDataRow);
            }

            return table;
        }

        /// <summary>
        /// Gets the operation by LSN.
        /// </summary>
        /// <param name="lsn">The LSN.</param>
        /// <returns><see cref="ILogOperation" /> instance with specified LSN.</returns>
        public ILogOperation GetOperation(Lsn lsn)
        {
            // Returns null when no engine exists, as GetRowHistory also does.
            if (m_auditor != null)
                return m_auditor.GetOperation(lsn);

            return null;
        }

        /// <summary>
        /// Gets the operation's data.
        /// </summary>
        /// <param name="operation">The row's operation.</param>
        /// <param name="columns">The grid's columns to get data for.</param>
        /// <returns>Operation's data as a collection of strings.</returns>
        public ReadOnlyCollection<string> GetOperationData(ILogOperation operation, ReadOnlyCollection<OutputColumn> columns)
        {
            var data = new List<string>();

            // Without an engine the result is empty rather than holding one entry per column.
            if (m_auditor != null)
                foreach (var column in columns)
                    data.Add(AuditorEngine.GetOperationData(operation, column));

            return data.AsReadOnly();
        }

        /// <summary>
        /// Gets the redo script for the exported log entry.
        /// </summary>
        /// <param name="lsn">The LSN.</param>
        /// <returns>The redo script.</returns>
        public string GetRedoScript(Lsn lsn)
        {
            return GetUndoRedoScript(lsn, true);
        }

        /// <summary>
        /// Gets the row details.
        /// </summary>
        /// <param name="lsn">The LSN.</param>
        /// <param name="operationType">Type of the operation.</param>
        /// <returns>A table containing details for <see cref="ILogOperation"> instance.</see></returns>
        public DataTable GetRowDetails(Lsn lsn, out DmlOperationType operationType)
        {
            // Builds the row-detail table for a DML operation; any failure while looking up the
            // operation is logged and treated as a missing row.
            var visitor = new GridDetailsVisitor(m_auditor);
            DmlLogOperation logOperation = null;
            operationType = DmlOperationType.Unknown;

            try                 {  logOperation = m_auditor.GetOperation(lsn) as DmlLogOperation;             }
            catch (Exception ex) { Logger.Exception(ex); }
            // A missing or non-DML operation returns null, with operationType left as Unknown.
            if (logOperation == null)
                return null;

            operationType = logOperation.OperationType;
            // The visitor's Accept result is the details table.
            return (DataTable)logOperation.Accept(visitor);
        }

        /// <summary>
        /// Gets the LSN for a current operation and the LSN of an associated DDL operation.
        /// </summary>
        /// <param name="lsn">The row's LSN.</param>
        /// <returns>LSNs for associated DML or DDL operations.</returns>
        public RowHistory GetRowHistory(Lsn lsn)
        {
            if (m_auditor != null)
                return m_auditor.GetRowHistory(lsn);

            return null;
        }

        /// <summary>
        /// Gets the value indicating is server under evaluation mode
        /// </summary>
        /// <returns>true if server under evaluation mode, false otherwise</returns>
        public bool GetServerUnderEvaluation()
        {
            // Defaults to evaluation mode; any failure while reading the activation state leaves
            // it true.
            bool serverUnderEvaluation = true;
            try                 { serverUnderEvaluation = !(((ActivationManager)ApplicationFeatures.CreateActivationManager(LogProject.Database)).State == ActivationState.Activated); }
            catch               { }

            return serverUnderEvaluation;
        }

        /// <summary>
        /// Gets the undo SQL.
        /// </summary>
        /// <param name="lsn">The LSN.</param>
        /// <returns>The undo script.</returns>
        public string GetUndoScript(Lsn lsn)
        {
            return GetUndoRedoScript(lsn, false);
        }

        /// <summary>
        /// Checks whether the operation is dml or ddl
        /// </summary>
        /// <param name="lsn">The row's LSN</param>
        /// <returns>true if operation is dml, false otherwise</returns>
        public bool IsDmlOperation(Lsn lsn)
        {
            // Returns false when no engine exists.
            return m_auditor != null && m_auditor.IsDmlOperation(lsn);
        }

        /// <summary>
        /// Processes the log.
        /// </summary>
        /// <param name="logProject">The log project</param>
        public void Process(LogProject logProject)
        {
            // Stored first because InitializeAuditor and the finally block read the project
            // throughout.
            LogProject = logProject;

            // Clears the export and stop flags left over from an earlier Export or Stop.
            m_exporting = false;
            m_stopped = false;
            try
            {
                m_processing = true;
                InitializeAuditor();
            }
            finally
            {
                // Runs even if auditing throws, so footers are written, visitors are closed and
                // Export can stop waiting on m_processing.
                DeinitializeVisitors();
                m_processing = false;
            }
        }

        /// <summary>
        /// Stops the processing.
        /// </summary>
        public void Stop()
        {
            // The grid filler is stopped whether or not an export is running.
            DataManager?.StopFiller();

            m_stopped = true;
            // While exporting, Stop only sets the flag; the export loop itself is interrupted only
            // through job cancellation.
            if (m_exporting)
                return;

            // Ends the grid feed, stops the engine, then aborts workers and closes visitors.
            FilteredOperations?.EnqueueEnd();
            m_auditor?.Stop();
            AbortVisitors();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Aborts every current worker, and only when at least one existed, waits for them and
        /// closes the visitors; with no workers the visitors stay open.
        /// </summary>
        private void AbortVisitors()
        {
            var abort = false;
            // The worker list is empty if it runs before any processing has set up workers.
            foreach (var worker in m_currentVisitorWorkers)
            {
                abort = true;
                worker.Abort();
            }

            if (!abort)
                return;

            WaitForVisitorWorkersToFinish();

            CloseVisitors();
        }

        /// <summary>
        /// Engine completion callback: ending each worker's queue lets WaitUntilFinished return
        /// once queued operations are drained, and the final count is always reported.
        /// </summary>
        private void AuditingCompleted()
        {
            foreach (var worker in m_currentVisitorWorkers)
                worker.EnqueueEnd();
            if (m_exportLsnsForGrid)
                FilteredOperations.EnqueueEnd();
            UpdateProgress(m_noOfMatchingOperations, true);
        }

        private void CreateAndAddVisitor(ExportType export, bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
        {
            // A null visitor marks an output type that is shown in the grid rather than written to
            // a file.
            var visitor = export.CreateVisitor(serverUnderEvaluation, includedColumns);
            if (visitor != null)
                lock (m_currentVisitors)
                    m_currentVisitors.Add(visitor);
            else
                m_exportLsnsForGrid = true;

            // OR-ing means that if any one output needs a DDL state or script, the engine produces
            // it for all outputs.
            m_createDdlPrevious |= export.CreateDdlPrevious;
            m_createDdlSubsequent |= export.CreateDdlSubsequent;
            m_createDdlUndo |= export.CreateDdlUndo;
            m_createDdlRedo |= export.CreateDdlRedo;
        }

        private AuditingParameters CreateAuditingParameters()
        {
            var auditingParameters = new AuditingParameters();

            // With no explicit sources, all online logs of the session are audited; otherwise only
            // the selected items are audited.
            List<SourceProperties> sources =  LogProject.Sources == null ?
                                              new List<SourceProperties>(Utils.CreateSources(LogConsoleHelper.GetAllOnlineLogs(LogProject.Session), SourceType.Online)) :
                                              new List<SourceProperties>(LogCommon.ExtractSelectedItems(LogProject.Sources));

            auditingParameters.Sources = Utils.ExtractLogSourcesWithWildcards(sources)  ;

            foreach (SourceProperties source in auditingParameters.Sources)
            {
                // A permission failure aborts the run with a message naming the file; any other
                // check failure is ignored and the source is kept.
                try                 { EngineUtility.CheckSource(LogProject.Database, source.Type, source.FileName); }
                catch (CannotAccessLogSourceException)
				{
                    throw new Exception(string.Format("Insufficient permissions to access {0}", source.FileName));
				}
                catch               { }
            }

            // The tracking file, when present, seeds the last audited LSN so that the saved value
            // never drops below it.
            LogProject.LoadTrackingFile();
            if (LogProject.TrackingFile != null)
                m_lastAuditedLsn = LogProject.TrackingFile.LastAuditedLsn;

            auditingParameters.Filter = LogProject.LogFilter;
            auditingParameters.ReconstructionLevel = LogProject.ReconstructionLevel;
            // With no DDL operation types passing the filter, the engine outputs DML only.
            if (LogProject.LogFilter.DdlOperationTypesToPassMask == DdlOperationTypes.None)
                auditingParameters.OutputOption = AuditingOutputOption.Dml;
            else
                auditingParameters.OutputOption = AuditingOutputOption.All;

            // Hints are OR-ed across visitors. For example, one before-only visitor and one
            // default visitor give LogicalRead, RolledBackState and BothStates together.
            foreach (var visitor in m_currentVisitors)
            {
                if (visitor.ExportOnlyStateBeforeOperation)
                    auditingParameters.ReadingHint |= LogReadingHint.LogicalRead | LogReadingHint.RolledBackState;
                else if (visitor.ExportOnlyStateAfterOperation)
                    auditingParameters.ReadingHint |= LogReadingHint.LogicalRead | LogReadingHint.CommittedState;
                else if (visitor.ExportUnchangedFields)
                    auditingParameters.ReadingHint |= LogReadingHint.RolledBackState | LogReadingHint.CommittedState;
                else
                    auditingParameters.ReadingHint |= LogReadingHint.LogicalRead | LogReadingHint.BothStates;
            }

            return auditingParameters;
        }

        private void CreateAuditor()
        {
            // A new engine is bound to the project's database for every run.
            m_auditor = new AuditorEngine(LogProject.Database);
            // Removing before adding keeps each handler subscribed exactly once.
            m_auditor.OnMatchingOperationFound -= MatchingOperationFound;
            m_auditor.OnMatchingOperationFound += MatchingOperationFound;
            m_auditor.OnAuditingCompleted -= AuditingCompleted;
            m_auditor.OnAuditingCompleted += AuditingCompleted;
            // The grid reads operations back right away, so the engine is initialized eagerly in
            // grid mode.
            m_auditor.LazyInitialize = !m_exportLsnsForGrid;  // Lazy initialization if it's not for grid
            m_auditor.CreateDdlPreviousState = m_createDdlPrevious;
            m_auditor.CreateDdlSubsequentState = m_createDdlSubsequent;
            m_auditor.CreateDdlUndo = m_createDdlUndo;
            m_auditor.CreateDdlRedo = m_createDdlRedo;
        }

        private void CreateVisitors()
        {
            // All DDL and grid flags are reset here before the project's outputs set them again.
            var serverUnderEvaluation = GetServerUnderEvaluation();
            m_createDdlPrevious = false;
            m_createDdlSubsequent = false;
            m_createDdlUndo = false;
            m_createDdlRedo = false;
            m_exportLsnsForGrid = false;

            m_currentVisitors.Clear();
            foreach (ExportType type in LogProject.Outputs)
                CreateAndAddVisitor(type, serverUnderEvaluation, LogProject.SelectedColumns);
        }

        private void DeinitializeVisitors()
        {
            try
            {
                // Footers are written only when headers were written; a footer failure is logged
                // and the visitors are still closed.
                if (!LogProject.NoHeader)
                    lock (m_currentVisitors)
                        foreach (var visitor in m_currentVisitors)
                            visitor.OutputFooter();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            CloseVisitors();
        }

        private bool DoAuditing(AuditingParameters auditingParameters, bool forwardAuditing)
        {
            // Retrieve visitors by current forward visiting flag
            var visitorsByDirection = GetVisitorsByForwardVisitingFlag(forwardAuditing);

            // Set up visitor workers
            SetupVisitorWorkers(visitorsByDirection);

            // Return false if there are no visitors that use the same value for ForwardVisiting flag and there are no grid visitors
            if (visitorsByDirection.Count == 0 && !(m_exportLsnsForGrid & forwardAuditing))
                return false;

            // Drop only the last two bits that define forward or backward scanning
            auditingParameters.ReadingHint = auditingParameters.ReadingHint & (LogReadingHint)(~3);
            // The same parameters object serves both passes, so the low two direction bits are
            // cleared first and the previous pass's direction cannot carry over.
            auditingParameters.ReadingHint |= forwardAuditing ? LogReadingHint.ForwardReading : LogReadingHint.BackwardReading;

            // Callers then poll IsProcessing to learn when this pass has ended.
            m_auditor.Start(auditingParameters);

            return true;
        }

        private void DoForwardAuditing(AuditingParameters auditingParameters)
        {
            // When the pass was skipped, neither wait runs.
            if (DoAuditing(auditingParameters, true))
            {
                WaitForAuditorToFinish();
                WaitForVisitorWorkersToFinish();
            }
        }

        private void DoReverseAuditing(AuditingParameters auditingParameters)
        {
            // Runs after the forward pass with the same parameters, changed only in direction.
            if (DoAuditing(auditingParameters, false))
            {
                WaitForAuditorToFinish();
                WaitForVisitorWorkersToFinish();
            }
        }

        private string GetUndoRedoScript(Lsn lsn, bool isRedo)
        {
            // The visitor writes into the memory stream; rewinding it lets the reader return
            // everything written. A missing LSN skips the visit and the footer.
            using (var memoryStream = new MemoryStream())
            {
                var streamReader = new StreamReader(memoryStream);
                var undoRedoVisitor = new UndoRedoSqlExportVisitor(memoryStream, isRedo, false);
                undoRedoVisitor.Open(false);

                var operation = m_auditor.GetOperation(lsn);
                if (operation != null)
                {
                    operation.Accept(undoRedoVisitor);
                    undoRedoVisitor.OutputFooterForSingleOperation();
                }

                memoryStream.Seek(0, SeekOrigin.Begin);

                var script = streamReader.ReadToEnd();

                undoRedoVisitor.Close(true);

                return script;
            }
        }

        /// <summary>
        /// Keeps the visitors' original order.
        /// </summary>
        private List<LogExportVisitor> GetVisitorsByForwardVisitingFlag(bool forwardVisiting)
        {
            var visitorsByFlag = new List<LogExportVisitor>();

            foreach (LogExportVisitor visitor in m_currentVisitors)
            {
                if (visitor.ForwardVisiting == forwardVisiting)
                    visitorsByFlag.Add(visitor);
            }

            return visitorsByFlag;
        }

        private void InitializeAuditor()
        {
            long performanceFrequency;
            // The frequency is in ticks per second, so 0.5 times it is half a second; for example,
            // 10,000,000 Hz gives 5,000,000 ticks.
            if (NativeMethods.QueryPerformanceFrequency(out performanceFrequency))
                m_updateMessageCounts = (long)(0.5 * performanceFrequency);

            m_noOfMatchingOperations = 0;
            // Table mappings are refreshed before the visitors and the engine are built.
            LogProject.UpdateTableMappings();
            CreateVisitors();

            // Any engine from an earlier run is disposed before its replacement is created.
            if (m_auditor != null)
            {
                m_auditor.Dispose();
                m_auditor = null;
            }
            CreateAuditor();

            // Built after CreateVisitors because the reading hints depend on the visitors; it also
            // loads the tracking file.
            var auditingParameters = CreateAuditingParameters();

            // Visitors are opened and headers written before any operation can reach them.
            InitializeVisitors();
            if (m_exportLsnsForGrid)
            {
                // The buffer exists only in grid mode; DataManager's filler consumes what
                // MatchingOperationFound enqueues.
                FilteredOperations = new OneOnOneBoundedBuffer<ILogOperation>(MAX_NO_OPERATIONS_IN_PRODUCER_QUEUE);
                DataManager.Initialize(this, FilteredOperations, LogGridColumns.AllColumns);
                DataManager.StartFiller();
            }

            // The forward pass runs fully, including its workers, before the reverse pass starts.
            DoForwardAuditing(auditingParameters);
            DoReverseAuditing(auditingParameters);

            // Fill requested columns with dynamic values from currently processed log
            LogProject.SetKnownTransactionDescription(LogProject.Database.KnownTransactionDescriptions);

            // Save last audited LSN to TrackingFile
            LogProject.UpdateTrackingFile(m_lastAuditedLsn);
        }

        /// <summary>
        /// OperationsPerFile is applied only when positive, so 0 keeps the visitor's own setting;
        /// AppendOutput decides how Open treats existing output.
        /// </summary>
        private void InitializeVisitor(LogExportVisitor visitor, bool outputHeader)
        {
            visitor.ServerName = LogProject.Database.ServerInstanceName;
            visitor.DatabaseName = LogProject.Database.Name;
            visitor.ExportUnchangedFields = LogProject.ExportUnchangedFields;
            if (LogProject.OperationsPerFile > 0)
                visitor.OperationsPerFile = LogProject.OperationsPerFile;

            visitor.Open(LogProject.AppendOutput);
            if (outputHeader)
                visitor.OutputHeader();
        }

        private void InitializeVisitors()
        {
            lock (m_currentVisitors)
                foreach (LogExportVisitor visitor in m_currentVisitors)
                    InitializeVisitor(visitor, !LogProject.NoHeader);
        }

        /// <summary>
        /// Engine callback for each matching operation; the count is raised before dispatch, so it
        /// includes operations still queued for workers.
        /// </summary>
        private void MatchingOperationFound(ILogOperation operation)
        {
            if (m_stopped)
                return;

            m_noOfMatchingOperations++;

            if (m_exportLsnsForGrid)
            {
                // Retries every 50 ms until the buffer accepts the operation; a stop during the
                // wait returns without updating the LSN or progress.
                while (!FilteredOperations.TryEnqueue(operation))
                {
                    Thread.Sleep(ARBITRARY_SLEEP_DURATION);
                    if (m_stopped)
                        return;
                }
            }
            else
            {
                // With no workers for this pass, the operation is only counted and tracked.
                if (m_currentVisitorWorkers.Count > 0)
                    VisitOperation(operation);
            }

            // Keeps the maximum, so the reverse pass, which visits lower LSNs later, cannot move
            // the saved position back.
            if (operation.Lsn > m_lastAuditedLsn)
                m_lastAuditedLsn = operation.Lsn;

            UpdateProgress(m_noOfMatchingOperations, false);
        }

        private void SetupVisitorWorkers(List<LogExportVisitor> visitors)
        {
            var visitorWorkers = new List<ExportVisitorWorker>();
            foreach (LogExportVisitor visitor in visitors)
                visitorWorkers.Add(new ExportVisitorWorker(visitor));

            // Replaces the list object rather than clearing it.
            m_currentVisitorWorkers = visitorWorkers;
        }

        private void UpdateProgress(ulong noOfMatchingOperations, bool forceUpdate)
        {
            // Without subscribers, neither the counter nor the timestamp is touched.
            if (ProgressUpdate == null)
                return;

            long currentTimerValue;
            NativeMethods.QueryPerformanceCounter(out currentTimerValue);
            // For example, with a threshold of 5,000,000 ticks and the last update at 100,000,000,
            // a call at 104,000,000 is skipped and one at 105,000,001 is sent; forceUpdate
            // bypasses the check.
            if (!forceUpdate && (currentTimerValue - m_lastUpdateTick <= m_updateMessageCounts))
                return;

            m_lastUpdateTick = currentTimerValue;
            var progressText = string.Format(CultureInfo.CurrentCulture, GuiStrings.LogEntriesReturned, noOfMatchingOperations.ToString(NUMBER_FORMAT, CultureInfo.CurrentCulture));
            // Progress -1 marks the count as indeterminate.
            ProgressUpdate(progressText, -1);
        }

        private void VisitOperation(ILogOperation operation)
        {
            // Every worker receives the same operation instance.
            foreach (var worker in m_currentVisitorWorkers)
                worker.EnqueueOperation(operation);
        }

        private void WaitForAuditorToFinish()
        {
            // Polls the engine; null-conditional calls tolerate the engine being released during
            // the wait, and a failure on the engine's side is rethrown on this thread, including
            // once the loop ends.
            while (m_auditor != null && m_auditor.IsProcessing)
            {
                // Only the windows have a message loop to pump (under Mono it needs a display).
                if (Utils.GuiMode)
                    Application.DoEvents();
                Thread.Sleep(ARBITRARY_SLEEP_DURATION);
                m_auditor?.RethrowInnerExceptionIfExists();
            }
            m_auditor?.RethrowInnerExceptionIfExists();
        }

        private void WaitForProcessingToFinish()
        {
            // Busy-waits in 50 ms steps until Process's finally block clears the flag.
            while (m_processing)
                Thread.Sleep(ARBITRARY_SLEEP_DURATION);
        }

        private void WaitForVisitorWorkersToFinish()
        {
            EngineUIHandler engineUIHandler = null;
            if (CoreEngineer.UserInterfaceObject != null)
            {
                engineUIHandler = (EngineUIHandler)CoreEngineer.UserInterfaceObject;
            }
            // "Exporting..." is shown only for file exports with workers, not for grid output.
            if (engineUIHandler != null)
                if (m_currentVisitorWorkers.Count > 0 && (!m_exportLsnsForGrid))
                    engineUIHandler.UpdateProgress(EngineJob.ExportDMLLsnsToTDL, "Exporting...");

            // Waits for each worker in turn, then empties the list so that AbortVisitors finds
            // nothing left to abort.
            foreach (var worker in m_currentVisitorWorkers)
                worker.WaitUntilFinished();

            m_currentVisitorWorkers.Clear();
            engineUIHandler?.FinishCurrentStep();
        }
        #endregion
    }
}
