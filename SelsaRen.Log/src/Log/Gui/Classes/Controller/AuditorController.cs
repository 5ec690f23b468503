/*
 * Drives log auditing for a project and routes each matching operation to export visitors, a
 * bounded queue feeding the grid's data manager, or both. Process builds the visitors from the
 * project outputs, creates and configures the auditor, and runs a forward pass and then a reverse
 * pass, waiting on each while the auditor raises events on its own thread. MatchingOperationFound
 * counts each operation, queues it for the grid and the visitor workers, and advances the last
 * audited LSN that is written back to the tracking file. Export, the script getters and the
 * details getters reuse the same auditor afterwards to revisit single operations by LSN. Stop,
 * Abort and Dispose coordinate through the m_stopped and m_exporting flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Exports;
using System.Data;

using Cmd = SelsaRen.Log.Gui.Classes.Cli.LogConsoleHelper;
using Log = SelsaRen.Common.Logging.Logger;
using NativeMethods = WinNative.NativeMethods;
using Prp = SelsaRen.Log.Gui.Properties;

namespace SelsaRen.Log.Gui.Classes.Controller
{
	public class AuditorController
		: IDisposable
	{
		/// <summary>
		/// Poll interval in milliseconds, used when the grid queue is full and while waiting for
		/// the auditor or for processing to end.
		/// </summary>
		private const int ARBITRARY_SLEEP_DURATION = 50;
		/// <summary>
		/// Character cap passed to the GUI formatter for each field value shown in the row details
		/// grid.
		/// </summary>
		private const uint BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS = 10000000;
		private const string COLUMN_FIELD = "Field";
		private const string COLUMN_ICON = "Icon";
		private const string COLUMN_NEW_VALUE = "NewValue";
		/// <summary>
		/// COLUMN_OLD_VALUE and COLUMN_VALUE are both "Value", so the old value of an update and
		/// the single value of an insert or delete use the same column key.
		/// </summary>
		private const string COLUMN_OLD_VALUE = "Value";
		private const string COLUMN_TYPE = "Type";
		private const string COLUMN_VALUE = "Value";
		/// <summary>
		/// Capacity of the FilteredOperations buffer; when it holds this many operations,
		/// MatchingOperationFound retries until the data manager has taken some.
		/// </summary>
		private const int MAX_NO_OPERATIONS_IN_PRODUCER_QUEUE = 5000;
		private const string NULL_STRING = "NULL";
		/// <summary>
		/// Groups digits and prints at least one digit, so zero formats as "0" and 1234567 as
		/// "1,234,567" in a culture that uses commas.
		/// </summary>
		private const string NUMBER_FORMAT = "###,###,###,##0";

		private Auditor m_auditor;
		/// <summary>
		/// The four DDL flags are OR-ed across every output by CreateAndAddVisitor and copied onto
		/// the auditor in CreateAuditor.
		/// </summary>
		private bool m_createDdlPrevious;
		private bool m_createDdlRedo;
		private bool m_createDdlSubsequent;
		private bool m_createDdlUndo;
		/// <summary>
		/// Workers for the pass in progress; replaced by SetupVisitorWorkers and emptied by
		/// WaitForVisitorWorkersToFinish, so AbortVisitors finds nothing to abort once a pass has
		/// ended.
		/// </summary>
		private List<ExportVisitorWorker> m_currentVisitorWorkers;
		private List<LogExportVisitor> m_currentVisitors = new List<LogExportVisitor>();
		/// <summary>
		/// Set by Export and cleared only by Process; while it is true, Stop and Abort return
		/// without ending the grid queue.
		/// </summary>
		private bool m_exporting;
		/// <summary>
		/// True when some output produced no visitor, meaning operations go to the grid through
		/// FilteredOperations.
		/// </summary>
		private bool m_exportLsnsForGrid;
		private AuditingFilter.Statistics m_forwardStatistics;
		private long m_lastUpdateTick;
		/// <summary>
		/// Highest LSN seen in this run; seeded from the tracking file and written back to it when
		/// auditing ends.
		/// </summary>
		private Lsn m_lastAuditedLsn = Lsn.Zero;
		private object m_lock = new object();
		private ulong m_noOfMatchingOperations;
		private bool m_processing;
		private AuditingFilter.Statistics m_reverseStatistics;
		/// <summary>
		/// Volatile because Stop and Dispose set it on one thread while MatchingOperationFound
		/// reads it on the auditor thread.
		/// </summary>
		private volatile bool m_stopped;
		/// <summary>
		/// Minimum number of performance counter ticks between progress messages; InitializeAuditor
		/// replaces the default 1000 with half a second's worth.
		/// </summary>
		private long m_updateMessageCounts = 1000;


		public delegate void ProgressUpdateHandler(string text, int progress);
		public event ProgressUpdateHandler ProgressUpdate;

		/// <summary>
		/// Unlike FilterStatistics, this returns an empty statistics object rather than null when
		/// there is no auditor.
		/// </summary>
		public AuditingFilter.Statistics AuditingStatistics
		{
			get
			{
				if (m_auditor != null)
					return m_auditor.AuditingFilterStatistics;

				return new AuditingFilter.Statistics();
			}
		}

		public VirtualData.DataManager DataManager { get; private set; }

		public OneOnOneBoundedBuffer<ILogOperation> FilteredOperations { get; private set; }

		public AuditingFilter.Statistics FilterStatistics
		{
			get
			{
				if (m_auditor != null)
					return m_auditor.AuditingFilterStatistics;

				return null;
			}
		}

		public AuditingFilter.Statistics ForwardStatistics
		{
			get { return m_forwardStatistics; }
		}

		public LogProject LogProject { get; private set; }

		public AuditingFilter.Statistics ReverseStatistics
		{
			get { return m_reverseStatistics; }
		}

		/// <summary>
		/// The data manager is created at once so Stop and Dispose can use it before any
		/// processing; Dispose sets it to null.
		/// </summary>
		public AuditorController()
		{
			DataManager = new VirtualData.DataManager();
		}

		/// <summary>
		/// Returns the string representation of the Blob operation field
		/// </summary>
		/// <param name="f">The field</param>
		/// <param name="fieldLimit">The field limit</param>
		/// <returns>The string representation</returns>
		public static string GetBlobFieldValue(Field f, ulong fieldLimit)
		{
			// Delegates to the nested visitor so callers outside this class get the same grid
			// formatting.
			return GridDetailsVisitor.GetFieldValue(f, fieldLimit);
		}

		public void Abort()
		{
			// During an export the grid queue is left alone.
			if (m_exporting)
				return;

			FilteredOperations.EnqueueEnd();
		}

		public void Cleanup()
		{
			// Dispose everything first
			Dispose();

			// Collects only generation 0 after the dispose, then pauses briefly before returning.
			GC.Collect(0);
			System.Threading.Thread.Sleep(100);
		}

		public void CloseVisitors()
		{
			try
			{
				// Visitors are closed and removed under the list's lock, the same lock used when
				// they are added, initialized and given footers.
				lock (m_currentVisitors)
				{
					foreach (var visitor in m_currentVisitors)
						visitor.Close();

					m_currentVisitors.Clear();
				}

				// Any exception from closing or collecting is logged and not passed on.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}
		}

		public void Dispose()
		{
			// Set first so MatchingOperationFound ignores operations still arriving from the
			// auditor thread.
			m_stopped = true;

			if (DataManager != null)
			{
				DataManager.Dispose();
				DataManager = null;
			}

			if (m_auditor != null)
			{
				// Ending the queue before disposing the auditor lets the data manager's consumer
				// see the end of input.
				if (FilteredOperations != null)
					FilteredOperations.EnqueueEnd();

				m_auditor.Dispose();
				m_auditor = null;
			}
		}

		/// <summary>
		/// Writes the operations at the given LSNs to one newly created visitor, one at a time
		/// through the existing auditor, reporting progress per LSN.
		/// </summary>
		public bool Export(ExportType exportType, ExportVisitorColumns selectedColumns, ReadOnlyCollection<Lsn> exportLsns)
		{
			// Blocks until a running Process call clears m_processing, so the auditor is not read
			// while it is still being built or run.
			WaitForProcessingToFinish();

			// Start the notification object
			EngineUIHandler notificationObject = null;
			if (Engine.UserInterfaceObject != null)
			{
				notificationObject = (EngineUIHandler)Engine.UserInterfaceObject;
				if (notificationObject != null)
					notificationObject.StartingJob(EngineJob.LoggingToCsv, (ulong)exportLsns.Count);
			}

			// From here Stop and Abort return early and leave the export to finish or be
			// cancelled.
			m_exporting = true;

			// Create the visitors
			m_currentVisitors.Clear();
			// Export builds a single visitor, so the loop below visits only m_currentVisitors[0].
			CreateAndAddVisitor(exportType, GetServerUnderEvaluation(), selectedColumns);

			// Initialize the visitors
			InitializeVisitors();

			// Create worker threads (one for each visitor) used to work in parallel with the Auditor
			SetupVisitorWorkers(m_currentVisitors);

			if (notificationObject != null)
				notificationObject.UpdateProgress(EngineJob.LoggingToCsv, "Exporting...");

			// Visit operations according to selected Lsns
			for (int i = 0; i < exportLsns.Count; i++)
			{
				if (notificationObject != null)
				{
					// Check if the job is cancelled
					if (notificationObject.IsJobCancelled(EngineJob.LoggingToCsv))
					{
						AbortVisitors();
						throw new JobCanceledException("Job canceled.");
					}

					// Update the notification object
					notificationObject.UpdateProgress(EngineJob.LoggingToCsv, i);
				}

				// Visit the operation
				m_auditor.GetOperation(exportLsns[i]).Accept(m_currentVisitors[0]);
			}

			// Writes footers unless the project disables headers, then closes the visitors.
			DeinitializeVisitors();

			// Finish the notification object
			if (notificationObject != null)
				notificationObject.FinishedJob(EngineJob.LoggingToCsv);

			return true;
		}

		public string GetCellData(Lsn lsn, LocalAuditorForLogClient.Column column)
		{
			if (m_auditor != null)
				return m_auditor.GetCellData(lsn, column);

			return string.Empty;
		}

		public ReadOnlyCollection<LogOperationData> GetCellsData(ReadOnlyCollection<Lsn> lsns, ReadOnlyCollection<LocalAuditorForLogClient.Column> columns)
		{
			if (m_auditor != null)
				return m_auditor.GetCellsData(lsns, columns);

			return new List<LogOperationData>().AsReadOnly();
		}

		/// <summary>
		/// Builds a table with one row for each DML operation contained in the DDL operation at the
		/// LSN; returns null when that LSN is not a DDL operation.
		/// </summary>
		public DataTable GetDdlRowDetails(Lsn lsn, IEnumerable<LocalAuditorForLogClient.Column> columns)
		{
			var lo = GetOperation(lsn) as DdlLogOperation;
			if (lo == null)
				return null;

			var ret = new DataTable();
			ret.Locale = CultureInfo.CurrentCulture;
			ret.DefaultView.AllowEdit = false;

			var columnTypes = new List<LocalAuditorForLogClient.Column>();
			// Columns follow the enum's declaration order, not the order of the requested list,
			// and ObjectName is always included even when not requested.
			foreach (LocalAuditorForLogClient.Column columnType in Enum.GetValues(typeof(LocalAuditorForLogClient.Column)))
			{
				if (columnType == LocalAuditorForLogClient.Column.InvalidColumn)
					continue;

				if (!columns.Any(t => t == columnType) && columnType != LocalAuditorForLogClient.Column.ObjectName)
					continue;

				ret.Columns.Add(columnType.ToString()).Caption = LogGridColumns.GetColumnName(columnType);
				columnTypes.Add(columnType);
			}

			// Populate the data table
			foreach (var operation in lo.DmlOperations)
			{
				// Add a new row
				var details = ret.NewRow();

				// Populate the row with all the requested column values
				int i = 0;
				// GetOperationData returns one value per column in columnTypes order, so index i
				// names the column each value belongs to.
				foreach (var colValue in GetOperationData(operation, columnTypes.AsReadOnly()))
				{
					var value = colValue;
					if (columnTypes[i] == LocalAuditorForLogClient.Column.OperationType
					 || columnTypes[i] == LocalAuditorForLogClient.Column.Transactionstate)
					{
						value = LogCommon.ProperCase(value);
					}

					// Null or empty values are skipped and leave the cell as DBNull.
					if (value != null && value.Length > 0)
						details[columnTypes[i].ToString()] = value;
					i++;
				}

				// Add the row to the table
				ret.Rows.Add(details);
			}

			return ret;
		}

		public ILogOperation GetOperation(Lsn lsn)
		{
			if (m_auditor != null)
				return m_auditor.GetOperation(lsn);

			return null;
		}

		public ReadOnlyCollection<string> GetOperationData(ILogOperation operation, ReadOnlyCollection<LocalAuditorForLogClient.Column> columns)
		{
			var result = new List<string>();
			if (m_auditor != null)
			{
				foreach (var col in columns)
				{
					result.Add(LocalAuditorForLogClient.GetOperationData(operation, col));
				}
			}

			return result.AsReadOnly();
		}

		public FieldsMap GetOperationDetails(Lsn lsn)
		{
			// A zero LSN is treated as no selection and returns null without asking the auditor.
			if (m_auditor != null && !lsn.IsZero)
				return m_auditor.GetOperationDetails(lsn);

			return null;
		}

		public ReadOnlyCollection<ILogOperation> GetOperations(ReadOnlyCollection<Lsn> lsns)
		{
			if (m_auditor != null)
				return m_auditor.GetOperations(lsns);

			return null;
		}

		public DmlOperationType GetOperationType(Lsn lsn)
		{
			if (m_auditor != null)
				return m_auditor.GetOperationType(lsn);

			// Zero stands in as the operation type when there is no auditor.
			return 0;
		}

		public bool GetOperationUpdateDetails(Lsn lsn, ref FieldsMap oldRowDetails, ref FieldsMap newRowDetails)
		{
			if (m_auditor != null)
				return m_auditor.GetOperationUpdateDetails(lsn, ref oldRowDetails, ref newRowDetails);

			return false;
		}

		public string GetRedoScript(Lsn lsn)
		{
			return GetUndoRedoScript(lsn, true);
		}

		public DataTable GetRowDetails(Lsn lsn, out DmlOperationType operationType)
		{
			// Returns null and leaves operationType at 0 when the lookup throws or the LSN is not
			// a DML operation; a lookup failure is logged.
			var guiVisitor = new GridDetailsVisitor(m_auditor);
			DmlLogOperation dmlLogOperation = null;
			operationType = 0;

			try
			{
				dmlLogOperation = m_auditor.GetOperation(lsn) as DmlLogOperation;
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}

			if (dmlLogOperation == null)
				return null;

			operationType = dmlLogOperation.OperationType;
			// The visitor builds a field table whose shape depends on whether the operation is an
			// update.
			return dmlLogOperation.Accept(guiVisitor) as DataTable;
		}

		public RowHistory GetRowHistory(Lsn lsn)
		{
			if (m_auditor != null)
				return m_auditor.GetRowHistory(lsn);

			return null;
		}

		public bool GetServerUnderEvaluation()
		{
			// Defaults to true, and any failure while reading the activation state, including a
			// missing project, is swallowed and keeps that default.
			var ret = true;
			try
			{
				var manager = Rebranding.CreateActivationManager(new SelsaRen.Engine.Communication.SqlServerName(LogProject.ProjectDatabase.ServerInstanceName, LogProject.ProjectDatabase.ServerNetBiosName));
				// Only a fully licensed activation state counts as not under evaluation; the
				// result is passed to every visitor that is created.
				ret = manager.State != Activation.ActivationState.ActivationStateFullLicensed;
			}
			catch
			{
			}
			return ret;
		}

		public string GetUndoScript(Lsn lsn)
		{
			return GetUndoRedoScript(lsn, false);
		}

		public bool IsDmlOperation(Lsn lsn)
		{
			if (m_auditor != null)
				return m_auditor.IsDmlOperation(lsn);

			return false;
		}

		public void Process(LogProject logProject)
		{
			this.LogProject = logProject;

			m_exporting = false;

			try
			{
				// Export polls this flag, so it stays set for the whole auditing run.
				m_processing = true;

				// Initialize the Auditor
				InitializeAuditor();
			}
			finally
			{
				// In the finally block footers are written and visitors closed even when auditing
				// throws.
				DeinitializeVisitors();

				m_processing = false;
			}
		}

		public void Stop()
		{
			// The filler is stopped first, before the flag and queue changes below.
			if (DataManager != null)
				DataManager.StopFiller();

			// Set before the export check so a running export still stops feeding new operations
			// from the auditor thread.
			m_stopped = true;

			if (m_exporting)
				return;

			if (FilteredOperations != null)
				FilteredOperations.EnqueueEnd();

			// Stop the auditor
			if (m_auditor != null)
				m_auditor.Stop();

			// Abort Visitors
			AbortVisitors();
		}

		private void AbortVisitors()
		{
			// Becomes true only when at least one worker exists; with none, there is nothing to
			// wait for and the visitors are not closed here.
			var visitorsWorkerRunning = false;

			// Abort visitors
			foreach (var worker in m_currentVisitorWorkers)
			{
				visitorsWorkerRunning = true;

				worker.Abort();
			}

			if (visitorsWorkerRunning == false)
				return;

			WaitForVisitorWorkersToFinish();

			// Close the visitors
			CloseVisitors();
		}

		/// <summary>
		/// Raised by the auditor at the end of each pass; it tells each worker of the pass that no
		/// more operations follow and forces a final progress message.
		/// </summary>
		private void AuditingCompleted(Auditor sender)
		{
			// Signal the visitors to stop working
			foreach (var worker in m_currentVisitorWorkers)
			{
				worker.EnqueueEnd();
			}

			// The grid queue is ended only when the grid is a target, so the data manager stops
			// waiting.
			if (m_exportLsnsForGrid)
				FilteredOperations.EnqueueEnd();

			UpdateProgress(m_noOfMatchingOperations, true);
		}

		private void CreateAndAddVisitor(ExportType export, bool serverUnderEvaluation, ExportVisitorColumns includedColumns)
		{
			// A null visitor marks this output as the grid, which is fed through
			// FilteredOperations instead of a visitor.
			var visitor = export.CreateVisitor(serverUnderEvaluation, includedColumns);
			if (visitor != null)
			{
				lock (m_currentVisitors)
					m_currentVisitors.Add(visitor);
			}
			else
				m_exportLsnsForGrid = true;

			// OR-ing means one output asking for a DDL script enables it for the whole run;
			// outputs asking for undo and for redo set both flags.
			m_createDdlPrevious = m_createDdlPrevious || export.CreateDdlPrevious;
			m_createDdlSubsequent = m_createDdlSubsequent || export.CreateDdlSubsequent;
			m_createDdlUndo = m_createDdlUndo || export.CreateDdlUndo;
			m_createDdlRedo = m_createDdlRedo || export.CreateDdlRedo;
		}

		private AuditingParameters CreateAuditingParameters()
		{
			var ret = new AuditingParameters();

			// If no sources are specified, retrieve all online logs
			List<SourceProperties> sourceList;
			// With no sources configured, every online log is read as an active log source.
			if (LogProject.Sources == null)
				sourceList = new List<SourceProperties>(
					Utils.CreateSources(Cmd.GetAllOnlineLogs(LogProject.Session), Engine.SourceType.ActiveLogReaderLogSource));
			else
				sourceList = new List<SourceProperties>(LogProject.Sources.ExtractSelectedItems());

			// Wildcard entries are expanded before each source is checked.
			ret.Sources = Utils.ExtractLogSourcesWithWildcards(sourceList);
			foreach (var source in ret.Sources)
			{
				try
				{
					Utility.CheckSource(LogProject.ProjectDatabase, source.Type, source.FileName);
				}
				catch (CannotAccessLogSourceException)
				{
					throw new Exception(string.Format("Insufficient permissions to access {0}", source.FileName));
				}
				catch { }
			}

			// The tracking file's last audited LSN seeds m_lastAuditedLsn, which
			// MatchingOperationFound then moves forward.
			LogProject.LoadTrackingFile();
			if (LogProject.TrackingFile != null)
				m_lastAuditedLsn = LogProject.TrackingFile.LastAuditedLsn;

			ret.Filter = LogProject.LogFilter;
			ret.ReconstructionLevel = LogProject.ReconstructionLevel;
			// When the filter passes no DDL operation types, the auditor is asked for NullRow
			// output instead of all columns.
			if (LogProject.LogFilter.DdlOperationTypesToPassMask == DdlOperationTypes.None)
				ret.OutputOption = AuditingOutputOption.NullRow;
			else
			{
				// Unless stated otherwise, all output columns will be returned
				ret.OutputOption = AuditingOutputOption.All;
			}

			// Hints accumulate across visitors; each visitor adds the hint for its first matching
			// flag, so a before-only visitor plus a default one yields DmlUndo, DmlOldContents and
			// DmlFormatUpdateOps together.
			foreach (var visitor in m_currentVisitors)
			{
				if (visitor.ExportOnlyStateBeforeOperation)
					ret.ReadingHint |= LogReadingHint.DmlUndo |
							           LogReadingHint.DmlOldContents;

				else if (visitor.ExportOnlyStateAfterOperation)
					ret.ReadingHint |= LogReadingHint.DmlRedo |
										LogReadingHint.DmlNewContents;

				else if (visitor.ExportUnchangedFields)
					ret.ReadingHint |= LogReadingHint.DmlRedo |
								       LogReadingHint.DmlUndo;
				else
					ret.ReadingHint |= LogReadingHint.DmlFormatUpdateOps;
			}

			return ret;
		}

		private void CreateAuditor()
		{
			// A new auditor is created for the project database each run.
			m_auditor = Engine.CreateAuditor(LogProject.ProjectDatabase);

			// Create an event handler for matching operation found
			m_auditor.OnMatchingOperationFound -= MatchingOperationFound;
			m_auditor.OnMatchingOperationFound += MatchingOperationFound;

			// Create an event handler for auditing completion
			m_auditor.OnAuditingCompleted -= AuditingCompleted;
			m_auditor.OnAuditingCompleted += AuditingCompleted;

			// The auditor should return all LSNs
			m_auditor.IsExportToGrid = m_exportLsnsForGrid;

			// DDL auditing flags
			m_auditor.CreateDdlPrevious = m_createDdlPrevious;
			m_auditor.CreateDdlSubsequent = m_createDdlSubsequent;
			m_auditor.CreateDdlUndo = m_createDdlUndo;
			m_auditor.CreateDdlRedo = m_createDdlRedo;
		}

		private void CreateVisitors()
		{
			var serverUnderEvaluation = GetServerUnderEvaluation();

			// The DDL and grid flags are reset because CreateAndAddVisitor only ORs into them, so
			// values from an earlier run would otherwise carry over.
			m_createDdlPrevious = false;
			m_createDdlSubsequent = false;
			m_createDdlUndo = false;
			m_createDdlRedo = false;
			m_exportLsnsForGrid = false;
			m_currentVisitors.Clear();
			
			// Create new visitors
			foreach (var export in LogProject.Outputs)
			{
				CreateAndAddVisitor(export, serverUnderEvaluation, LogProject.SelectedColumns);
			}
		}

		private void DeinitializeVisitors()
		{
			try
			{
				// Footers are written only when headers are enabled; a failure is logged and
				// closing still happens.
				if (LogProject.NoHeader == false)
				{
					lock (m_currentVisitors)
					{
						foreach (var visitor in m_currentVisitors)
							visitor.OutputFooter();
					}
				}
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
			}

			CloseVisitors();
		}

		/// <summary>
		/// Runs one pass in the given direction with the visitors for that direction; returns false
		/// and skips the pass when it has no work.
		/// </summary>
		private bool DoAuditing(AuditingParameters auditingParameters, bool forwardAuditing)
		{
			// Get visitors
			var visitors = GetVisitorsByForwardVisitingFlag(forwardAuditing);

			// Create worker threads (each for one visitor) used to work in parallel with the auditor
			SetupVisitorWorkers(visitors);

			// The grid only keeps the forward pass alive; a reverse pass with no reverse visitors
			// is skipped.
			if ((visitors.Count() == 0) && !(m_exportLsnsForGrid && forwardAuditing))
				return false;

			// Setup ReadingHint to show that given log records should be read in forward/backward way
			auditingParameters.ReadingHint &= ~(LogReadingHint.Forward | LogReadingHint.Reverse);
			auditingParameters.ReadingHint |= forwardAuditing ? LogReadingHint.Forward : LogReadingHint.Reverse;

			// Execute async call to Auditor
			m_auditor.Start(auditingParameters);

			return true;
		}

		private void DoForwardAuditing(AuditingParameters auditingParameters)
		{
			if (DoAuditing(auditingParameters, true))
			{
				// The auditor finishes first, then the workers drain what is already queued, and
				// only then are the statistics copied.
				WaitForAuditorToFinish();

				// Wait visitors (workers) to finish work (in parallel mode)
				WaitForVisitorWorkersToFinish();

				if (m_auditor != null)
					m_forwardStatistics = m_auditor.AuditingFilterStatistics;
			}
		}

		private void DoReverseAuditing(AuditingParameters auditingParameters)
		{
			if (DoAuditing(auditingParameters, false))
			{
				// Same sequence as the forward pass; the statistics are kept apart in
				// m_reverseStatistics.
				WaitForAuditorToFinish();

				// Wait visitors (workers) to finish work (in parallel mode)
				WaitForVisitorWorkersToFinish();

				if (m_auditor != null)
					m_reverseStatistics = m_auditor.AuditingFilterStatistics;
			}
		}

		private string GetUndoRedoScript(Lsn lsn, bool isRedo)
		{
			// The script is written into memory and read back as text rather than to a file.
			var ms = new MemoryStream();
			var sr = new StreamReader(ms);

			// Create the sql visitor
			var visitor = new UndoRedoSqlExportVisitor(ms, isRedo, false, "SelsaRen Log");
			visitor.Open();

			// Visit the operation
			var operation = m_auditor.GetOperation(lsn);
			// When the LSN has no operation, only what Open wrote to the stream is returned.
			if (operation != null)
			{
				operation.Accept(visitor);
				visitor.OutputFooterForSingleOperation();
			}

			// Readout the result
			ms.Seek(0, SeekOrigin.Begin);
			var undoRedo = sr.ReadToEnd();
			visitor.Close();

			return undoRedo;
		}

		private List<LogExportVisitor> GetVisitorsByForwardVisitingFlag(bool forwardVisiting)
		{
			var visitors = new List<LogExportVisitor>();

			// Create list
			foreach (var visitor in m_currentVisitors)
			{
				// Each visitor belongs to exactly one pass, chosen by its ForwardVisiting flag.
				if (visitor.ForwardVisiting == forwardVisiting)
					visitors.Add(visitor);
			}

			return visitors;
		}

		private void InitializeAuditor()
		{
			long performanceFrequency;
			// The frequency is ticks per second, so half of it throttles progress to about two
			// messages per second; at 10,000,000 ticks per second the gap is 5,000,000 ticks. If
			// the call fails, the previous value stays.
			if (NativeMethods.QueryPerformanceFrequency(out performanceFrequency))
				m_updateMessageCounts = (long)(0.5 * performanceFrequency);

			m_forwardStatistics = null;
			m_reverseStatistics = null;

			m_noOfMatchingOperations = 0;

			// Update the LogProject table mappings
			LogProject.UpdateTableMappings();

			// Create visitors
			CreateVisitors();

			// Any auditor left from an earlier run is disposed before a new one replaces it.
			if (m_auditor != null)
			{
				m_auditor.Dispose();
				m_auditor = null;
			}
			CreateAuditor();

			// Create the auditing parameters
			var auditingParameters = CreateAuditingParameters();

			// Initialize all visitors
			InitializeVisitors();

			/***** GET DATA PART *****/
			if (m_exportLsnsForGrid)
			{
				// A new bounded queue is created each run and handed to the data manager, whose
				// filler consumes it while the auditor produces.
				FilteredOperations = new OneOnOneBoundedBuffer<ILogOperation>(MAX_NO_OPERATIONS_IN_PRODUCER_QUEUE);
				DataManager.Initialize(this, FilteredOperations, LogGridColumns.AllColumns);
				DataManager.StartFiller();
			}

			/***** PROCESS PART *****/
			// Execute forward auditing
			DoForwardAuditing(auditingParameters);

			// Execute backward auditing
			DoReverseAuditing(auditingParameters);

			LogProject.SetKnownTransactionDescription(m_auditor.KnownTransactionDescriptions);

			// Persists the highest LSN seen so a later run can start from it.
			LogProject.UpdateTrackingFile(m_lastAuditedLsn);
		}

		private void InitializeVisitor(LogExportVisitor visitor, bool outputHeader)
		{
			visitor.ServerName = LogProject.ProjectDatabase.ServerInstanceName;
			visitor.DatabaseName = LogProject.ProjectDatabase.Name;
			visitor.ExportUnchangedFields = LogProject.ExportUnchangedFields;
			// Opens the output, appending when the project asks for it.
			visitor.Open(LogProject.AppendOutput);

			if (outputHeader == true)
				visitor.OutputHeader();
		}

		private void InitializeVisitors()
		{
			lock (m_currentVisitors)
			{
				foreach (var visitor in m_currentVisitors)
					InitializeVisitor(visitor, (LogProject.NoHeader == false));
			}
		}

		/// <summary>
		/// Runs on the auditor's event for each matching operation; once stopped, operations are
		/// dropped without counting.
		/// </summary>
		private void MatchingOperationFound(Auditor sender, ILogOperation operation)
		{
			if (m_stopped == true)
				return;

			m_noOfMatchingOperations++;

			// Export for the grid?
			if (m_exportLsnsForGrid)
			{
				// While the grid queue is full this retries every 50 ms, and it leaves at once if
				// a stop arrives during the wait.
				while (!FilteredOperations.TryEnqueue(operation))
				{
					System.Threading.Thread.Sleep(ARBITRARY_SLEEP_DURATION);
					if (m_stopped == true)
						return;
				}
			}
			// An export visitor?
			if (m_currentVisitorWorkers.Count > 0)
			{
				VisitOperation(operation);
			}

			// Keeps the maximum LSN, so operations arriving in reverse order do not move it
			// backwards.
			if (operation.Lsn > m_lastAuditedLsn)
				m_lastAuditedLsn = operation.Lsn;

			// Throttled; most calls return without raising the event.
			UpdateProgress(m_noOfMatchingOperations, false);
		}

		private void SetupVisitorWorkers(List<LogExportVisitor> visitors)
		{
			// One worker per visitor; the list replaces the previous one instead of adding to it.
			var ret = new List<ExportVisitorWorker>();

			// Create worker for each visitor
			foreach (var visitor in visitors)
				ret.Add(new ExportVisitorWorker(visitor));

			m_currentVisitorWorkers = ret;
		}

		private void UpdateProgress(ulong noOfMatchingOperations, bool forceUpdate)
		{
			if (ProgressUpdate == null)
				return;

			long currentTick;
			NativeMethods.QueryPerformanceCounter(out currentTick);
			// Without forceUpdate a message is raised only when more than m_updateMessageCounts
			// ticks have passed since the last one.
			if (!forceUpdate && ((currentTick - m_lastUpdateTick) <= m_updateMessageCounts))
				return;
			m_lastUpdateTick = currentTick;

			string progressString = string.Format(CultureInfo.CurrentCulture, Prp.GuiStrings.LogEntriesReturned, noOfMatchingOperations.ToString(NUMBER_FORMAT, CultureInfo.CurrentCulture));
			// The count goes in the text and the progress value is -1 rather than a percentage.
			ProgressUpdate(progressString, -1);
		}

		private void VisitOperation(ILogOperation operation)
		{
			// Each worker receives the same operation object.
			foreach (var visitor in m_currentVisitorWorkers)
				visitor.EnqueueOperation(operation);
		}

		private void WaitForAuditorToFinish()
		{
			while (m_auditor != null && m_auditor.IsProcessing)
			{
				// Pumps window messages between polls so the calling UI thread stays responsive
				// while the auditor runs.
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(ARBITRARY_SLEEP_DURATION);

				if (m_auditor != null)
					// Rethrow the exception from the auditor thread if there are any
					m_auditor.RethrowAuditorExceptionIfExists();
			}
		}

		private void WaitForProcessingToFinish()
		{
			while (m_processing)
			{
				// Polls without pumping messages, unlike WaitForAuditorToFinish.
				System.Threading.Thread.Sleep(ARBITRARY_SLEEP_DURATION);
			}
		}

		private void WaitForVisitorWorkersToFinish()
		{
			EngineUIHandler notificationObject = null;
			if (Engine.UserInterfaceObject != null)
			{
				notificationObject = (EngineUIHandler)Engine.UserInterfaceObject;
			}

			// The "Exporting..." message is shown only for file exports with workers, not when the
			// grid is a target.
			if (notificationObject != null && m_currentVisitorWorkers.Count > 0 && m_exportLsnsForGrid == false)
				notificationObject.UpdateProgress(EngineJob.LoggingToCsv, "Exporting...");

			foreach (var worker in m_currentVisitorWorkers)
				worker.WaitUntilFinished();

			// Clearing the list means a later AbortVisitors has nothing to abort or wait for.
			m_currentVisitorWorkers.Clear();

			// Finish the UI producer for the current step
			if (notificationObject != null)
				notificationObject.FinishCurrentStep();
		}

		/// <summary>
		/// A visitor class which returns a DataTable with all the field names, values and types
		/// </summary>
		private class GridDetailsVisitor
			: IDmlLogOperationVisitor
		{
			/// <summary>
			/// Shown for the field name and type when neither the old nor the new value of an
			/// updated column is present.
			/// </summary>
			private const string NOT_AVAILABLE = "N/A";
			private Auditor m_auditor;

			internal GridDetailsVisitor(Auditor auditor)
			{
				m_auditor = auditor;
			}

			/// <summary>
			/// Returns the string representation of the Blob operation field
			/// </summary>
			/// <param name="f">The field</param>
			/// <param name="fieldLimit">The field limit</param>
			/// <returns>The string representation</returns>
			public static string GetFieldValue(Field f, ulong fieldLimit)
			{
				// The GUI formatter truncates long values according to fieldLimit while the field
				// is written into the builder.
				var sb = new StringBuilder();
				(new StringBuilderWriterAdapter(sb, new ExportVisitorHelpers.GuiFormatter(fieldLimit))).Write(f);
				return sb.ToString();
			}

			public object Visit(InsertRowOperation operation)
			{
				return OutputInsertDelete(operation);
			}

			public object Visit(UpdateRowOperation operation)
			{
				// Builds one table row per changed column id, taking name, type and icon from the
				// new value, then the old value, then the N/A placeholder.
				if (operation == null)
					throw new ArgumentNullException("operation");

				// Create a new data table
				var dt = CreateRowDetailsDataTable(operation.OperationType);
				var before = operation.RowBefore;
				var after = operation.RowAfter;

				// When either row image is missing, the table is filled from the auditor's stored
				// details instead, and may come back as null.
				if (before == null || after == null)
				{
					dt = PopulateUpdateDetails(operation.Lsn, dt);
				}
				else
				{
					foreach (int i in operation.ColumnIds)
					{
						var oldValue = before[i];
						var newValue = after[i];

						// Insert a new row in the new data table
						DataRow dr = dt.NewRow();
						if (newValue != null)
						{
							dr[COLUMN_FIELD] = newValue.Name;
							dr[COLUMN_TYPE] = newValue.FullTypeDeclaration;
							dr[COLUMN_ICON] = GetColumnIcon(newValue.IsPartOfPrimaryKey, newValue.IsPartOfClusteredIndex);
						}
						else if (oldValue != null)
						{
							dr[COLUMN_FIELD] = oldValue.Name;
							dr[COLUMN_TYPE] = oldValue.FullTypeDeclaration;
							dr[COLUMN_ICON] = GetColumnIcon(oldValue.IsPartOfPrimaryKey, oldValue.IsPartOfClusteredIndex);
						}
						else
						{
							dr[COLUMN_FIELD] = NOT_AVAILABLE;
							dr[COLUMN_TYPE] = NOT_AVAILABLE;
							dr[COLUMN_ICON] = GetColumnIcon(false, false);
						}

						// Both values are formatted even when one is null, so a missing side
						// appears as whatever the formatter writes for null.
						dr[COLUMN_OLD_VALUE] = GetFieldValue(oldValue, BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS);
						dr[COLUMN_NEW_VALUE] = GetFieldValue(newValue, BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS);

						dt.Rows.Add(dr);
					}
				}

				return dt;
			}

			public object Visit(DeleteRowOperation operation)
			{
				return OutputInsertDelete(operation);
			}

			/// <summary>
			/// Update tables get separate old and new value columns, every other type a single
			/// value column; because of the shared "Value" name the update columns are "Value" and
			/// "NewValue".
			/// </summary>
			private static DataTable CreateRowDetailsDataTable(DmlOperationType operation)
			{
				var details = new DataTable();
				details.Locale = CultureInfo.CurrentCulture;

				// Add the static columns
				details.Columns.Add(COLUMN_FIELD).Caption = Prp.GuiStrings.Field;
				details.Columns.Add(COLUMN_TYPE).Caption = Prp.GuiStrings.Type;

				// Add the columns for the update operation
				if (operation == DmlOperationType.OpUpdate)
				{
					details.Columns.Add(COLUMN_OLD_VALUE).Caption = Prp.GuiStrings.OldValue;
					details.Columns.Add(COLUMN_NEW_VALUE).Caption = Prp.GuiStrings.NewValue;
				}
				// Add the single column for the others
				else
					details.Columns.Add(COLUMN_VALUE).Caption = Prp.GuiStrings.Value;

				// The icon column is typed as an image, unlike the text columns above it.
				details.Columns.Add(COLUMN_ICON, typeof(System.Drawing.Image));

				return details;
			}

			private static System.Drawing.Image GetColumnIcon(bool primaryKey, bool clusteredIndex)
			{
				// Key and index flags map to four icons: both set gives the clustered primary key
				// icon, primary key alone the index icon, clustered index alone the foreign key
				// object icon, and neither the plain field icon.
				if (primaryKey || clusteredIndex)
				{
					if (primaryKey && clusteredIndex)
						return Prp.Resources.PK_Clustered_small;

					if (primaryKey)
						return Prp.Resources.Index_small;

					return Prp.Resources.Object_FK_small;
				}
				return Prp.Resources.Field_small;
			}

			private static object OutputInsertDelete(InsertDeleteRowOperation operation)
			{
				// Create a new data table
				var details = CreateRowDetailsDataTable(operation.OperationType);

				// Each row of the operation adds one table row per field, so an operation with
				// several rows lists all of their fields in order.
				foreach (var row in operation)
				{
					foreach (Field field in (Row)row)
					{
						// Insert a new row in the new data table
						DataRow dr = details.NewRow();
						dr[COLUMN_FIELD] = field.Name;
						dr[COLUMN_TYPE] = field.FullTypeDeclaration;
                        dr[COLUMN_VALUE] = GetFieldValue(field, BLOB_OUTPUT_SIZE_LIMIT_IN_CHARACTERS);
						dr[COLUMN_ICON] = GetColumnIcon(field.IsPartOfPrimaryKey, field.IsPartOfClusteredIndex);

						details.Rows.Add(dr);
					}
				}
				return details;
			}

			/// <summary>
			/// A method which fetches the details about an operation and stores them in a DataTable
			/// for the GUI mode software
			/// </summary>
			/// <param name="lsn">The operation for which to parse details</param>
            /// <param name="detailsTable">The DataTable in which to store the details</param>
            /// <returns>The filled DataTable</returns>
            private DataTable PopulateUpdateDetails(Lsn lsn, DataTable detailsTable)
            {
                // Get the operation Row details
                var rowDetails = m_auditor.GetOperationDetails(lsn);
                // No stored details means no table at all; the caller then returns null from
                // Visit.
                if (rowDetails == null)
                    return null;

                for (int i = 0; i < rowDetails.Count; i++)
                {
                    // Insert a new row in the data table
                    DataRow dr = detailsTable.NewRow();
                    
					// The field name comes from the map's key at this position, not from the field
					// object.
					dr[COLUMN_FIELD] = rowDetails.GetKey(i);

                    var f = rowDetails.GetField(i);
                    dr[COLUMN_TYPE] = f.FullTypeDeclaration;
                    dr[COLUMN_VALUE] = NULL_STRING;
                    // The map holds one field per key, so the old and new value columns get the
                    // same text.
                    dr[COLUMN_OLD_VALUE] = f.ToString();
                    dr[COLUMN_NEW_VALUE] = f.ToString();
                    dr[COLUMN_ICON] = GetColumnIcon(f.IsPartOfPrimaryKey, f.IsPartOfClusteredIndex);

                    // Add a row
                    detailsTable.Rows.Add(dr);
                }

                return detailsTable;
            }
		}
	}
}
