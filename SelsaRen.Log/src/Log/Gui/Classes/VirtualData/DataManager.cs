/*
 * Keeps the log operations shown in a grid as ordered lists of Lsn keys, filled on a background
 * thread and fetched from the auditor only when rows are needed. DataFiller drains a bounded
 * buffer and hands each operation to DataManager, which records its Lsn and a compact filter entry
 * under m_lockObject and raises throttled OnNewDataAvailable events. ApplyFilter scans those
 * entries to build a second Lsn list, and from then on row indices refer to that list until
 * ClearFilter. Find methods walk the active list one row at a time on a worker thread while the UI
 * thread keeps pumping messages. Initialize must run before StartFiller, because it creates the
 * filler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Log.Core;

using SelsaRen.Log.Gui.Classes.Data;
using SelsaRen.Log.Gui.Classes.Controller;
using SelsaRen.Log.Gui.Controls.Project;

using LocalAuditorForLogClient;

namespace SelsaRen.Log.Gui.Classes.VirtualData
{
	class DataFiller
	{
		/// <summary>
		/// Static, so the Running flag of every DataFiller instance shares this one lock.
		/// </summary>
		private static object s_locked = new object();

		private OneOnOneBoundedBuffer<ILogOperation> m_filteredOperations;

		private DataManager m_DataManager;

		private bool m_running = true;

		public DataFiller(DataManager dataManager,
									OneOnOneBoundedBuffer<ILogOperation> filteredOperations)
		{
			m_DataManager = dataManager;
			m_filteredOperations = filteredOperations;
		}
		private bool Running
		{
			get { lock (s_locked) { return m_running; } }
			set { lock (s_locked) { m_running = value; } }
		}
		public void Dispose()
		{
			Stop();
		}

		/// <summary>
		/// Runs on the thread made by DataManager.StartFiller and returns once the buffer
		/// enumeration ends or Stop has been called. Unknown users get id 0, and DDL operations
		/// without an object name get object id 0. Per-operation notifications are throttled by
		/// DataManager, so the forced one after the loop ensures the last rows are announced.
		/// </summary>
		public void Start()
		{
			foreach (ILogOperation operation in m_filteredOperations)
			{
				// Checked before each operation, so Stop takes effect at the next item the buffer
				// yields.
				if (!m_running)
					break;

				// Anything that is not a DdlLogOperation is passed on as a DmlLogOperation.
				DdlLogOperation ddlOperation = operation as DdlLogOperation;
				ushort userId = operation.Transaction.UserIsKnown ? GetUserId(operation) : (ushort)0;
				if (ddlOperation != null)
				{
					int objectId = 0;
					if (!String.IsNullOrEmpty(ddlOperation.AffectedObjectName))
					{
						objectId = m_DataManager.DdlObjects.AddObject(ddlOperation.OperationType,
																					 ddlOperation.AffectedObjectName,
																					 ddlOperation.AffectedObjectSchema);
					}
					m_DataManager.Add(ddlOperation, objectId, userId);
				}
				else
					m_DataManager.Add(operation as DmlLogOperation, userId);

				m_DataManager.NotifyUpdateAvailable(false);
			}
			m_DataManager.NotifyUpdateAvailable(true);
			Running = false;
		}

		/// <summary>
		/// Returns the id that UserFastSearch assigns to the transaction's user name.
		/// </summary>
		private ushort GetUserId(ILogOperation operation)
		{
			return m_DataManager.UserFastSearch.Add(operation.Transaction.UserName);
		}

		public void Stop()
		{
			Running = false;
		}
	}

	public class DataManager : IDisposable
    {
		public delegate void NewDataAvailableHandler();
		public delegate TResult FilterFunc<TResult, TOperation, TFilter>(TOperation operation, TFilter filter);
		public delegate void RowFoundEventHandler(int index, ref bool shouldContinue);

		private const int NEW_DATA_AVAILABLE_UPDATE_INTERVAL = 1000;

		private AuditorController m_auditor;
		private LogProjectFilter m_currentFilter;
		private bool m_isTrial;

		public ReadOnlyCollection<LocalAuditorForLogClient.Column> AuditorColumns { get; set; }
        /// <summary>
        /// Lsns of every operation added, in arrival order; row indices index this list when no
        /// filter is active.
        /// </summary>
        private List<Lsn> m_rowList = new List<Lsn>();

		/// <summary>
		/// One filter entry per added operation, scanned by ApplyFilter without asking the auditor
		/// for operations.
		/// </summary>
		CachedList m_filterBoost = new CachedList();

		/// <summary>
		/// Lsns that passed the last ApplyFilter; used instead of m_rowList only while m_filtered
		/// is true.
		/// </summary>
		private List<Lsn> m_filteredList = new List<Lsn>();
		private bool m_filtered;

		#region Find Next
		int m_findStartIndex = 0;
		int m_findCurrentIndex = 0;		
		#endregion

		private int m_operationsSearchCount = 0;
		private int m_totalToSearch = 0;

		private bool m_searchGrid;
		private bool m_searchDetails;
		private bool m_searchHistory;
		private SearchOptions m_searchOptions = null;
		private bool m_progressInitialized = false;

		private DdlObjects m_ddlObjects = null;
		private SearchList m_userFastList = new SearchList();

		/// <summary>
		/// Environment.TickCount of the last event raised through UpdateNeeded.
		/// </summary>
		private int m_lastUpdateTick = 0;

		/// <summary>
		/// Guards m_rowList, m_filterBoost and the filtered list against the filler thread adding
		/// rows while they are read or scanned.
		/// </summary>
		private object m_lockObject = new object();

		public event NewDataAvailableHandler OnNewDataAvailable;

		private DataFiller m_filler;
		private Thread m_fillerThread;

		public DataManager()
		{
		}

		public int FilteredOperationsCount
		{
			get { return m_filtered ? m_filteredList.Count : m_rowList.Count; }
		}

		public int NumberOfOperation
		{
			get
			{ 
				return m_filtered ? m_filteredList.Count : m_rowList.Count;
			}
		}

		public SearchList UserFastSearch
		{
			get { return m_userFastList; }
		}

		/// <summary>
		/// Called from the filler thread; the Lsn and its filter entry are added under one lock so
		/// both collections grow together.
		/// </summary>
		public void Add(DdlLogOperation operation, int objectId, ushort userId)
		{
			lock (m_lockObject)
			{
				m_rowList.Add(operation.Lsn);
				AddFilterBoost(new LogDataFilterEntry(operation, objectId, userId));
			}
		}

		public void Add(DmlLogOperation operation, ushort userId)
		{
			lock (m_lockObject)
			{
				m_rowList.Add(operation.Lsn);
				AddFilterBoost(new LogDataFilterEntry(operation, userId));
			}
		}

		public void AddFilterBoost(LogDataFilterEntry entry)
		{
			m_filterBoost.Add(entry);
		}

		/// <summary>
		/// m_filterBoost is set to null after disposal, so a second Dispose does nothing.
		/// </summary>
		public void Dispose()
		{
			if (m_filterBoost != null)
			{
				m_filterBoost.Dispose();
				m_filterBoost = null;
			}
		}

        public int FindFirst(SearchOptions searchOption, bool searchGrid, bool searchDetails, bool searchHistory, int fromIndex, int toIndex, ISearchProgress searchProgress)
        {
			return FindFirst(searchOption, searchGrid, searchDetails, searchHistory, fromIndex, toIndex, searchProgress, false);
        }

		/// <summary>
		/// Records the search settings for later FindNext calls and resets progress so it is
		/// started again. FindNext moves one step before testing, so the row at fromIndex itself is
		/// not tested.
		/// </summary>
		public int FindFirst(SearchOptions searchOption, bool searchGrid, bool searchDetails, bool searchHistory, int fromIndex, int toIndex, ISearchProgress searchProgress, bool ignoreSearchUp)
		{
			m_searchOptions = searchOption;
			m_findStartIndex = fromIndex;
			m_findCurrentIndex = fromIndex;

            m_searchGrid = searchGrid;
            m_searchHistory = searchHistory;
            m_searchDetails = searchDetails;

			m_progressInitialized = false;
			m_totalToSearch = toIndex - fromIndex;

			return FindNext(m_findCurrentIndex, toIndex, searchProgress, ignoreSearchUp, true, null);
		}

		public int FindNext(int currentPosition, int toPosition, ISearchProgress searchProgress, bool searchDetails, bool searchHistory)
		{
			m_searchHistory = searchHistory;
			m_searchDetails = searchDetails;
			return FindNext(currentPosition, toPosition, searchProgress, false, false, null);
		}

		/// <summary>
		/// Steps the cursor one row past currentPosition (back for an upward search), then
		/// searches. Example: currentPosition 5 searching down tests row 6 first. If the cursor is
		/// already on the first row (up) or the last row (down), the search state is cleared and -1
		/// is returned. Returns the matching index, -1 when nothing matched or -2 when the user
		/// stopped the search.
		/// </summary>
		public int FindNext(int currentPosition, int toPosition, ISearchProgress searchProgress, bool ignoreSearchUp, bool initializeProgressOnce, RowFoundEventHandler onRowFound)
		{
			if (m_searchOptions == null)
				return -1;
			m_findCurrentIndex = currentPosition;
			if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
			{
				if (m_findCurrentIndex > 0)
					m_findCurrentIndex--;
				else
				{
					m_searchOptions = null;
					m_findCurrentIndex = -1;
					m_findStartIndex = -1;
					return -1;
				}
			}
			else
			{
				if (m_findCurrentIndex < FilteredOperationsCount - 1)
					m_findCurrentIndex++;
				else
				{
					m_searchOptions = null;
					m_findCurrentIndex = -1;
					m_findStartIndex = -1;
					return -1;
				}
			}

			int result = -1;
			// The search runs on a background thread while this thread calls Application.DoEvents
			// every 100 ms, so the window keeps responding during a long scan; result is written
			// by the lambda and read after the thread has stopped.
			Thread t = new Thread(() =>
			{
				if (m_searchOptions == null || m_findCurrentIndex < 0)
					return;

				InitializeSearchForm(searchProgress, toPosition, initializeProgressOnce, ignoreSearchUp);
				result = SearchEntries(searchProgress, ignoreSearchUp, onRowFound, m_findCurrentIndex, toPosition, m_filtered);
			});

			t.IsBackground = true;
			t.Start();
			do
			{
				Application.DoEvents();
				Thread.Sleep(100);
			} while (t.ThreadState != ThreadState.Stopped);

			// Any failure or stop ends the current search, so the next FindNext returns -1 until
			// FindFirst is called again.
			if (result < 0)
			{
				m_searchOptions = null;
				m_findCurrentIndex = -1;
				m_findStartIndex = -1;
			}

			return result;
		}

		/// <summary>
		/// Tests rows one at a time starting at fromIndex. When onRowFound sets shouldContinue,
		/// scanning goes on and result keeps the last match. A toIndex of -1 means no upper bound;
		/// otherwise the loop also ends when fromIndex reaches toIndex. Running past either end of
		/// the list gives a null operation and ends the loop.
		/// </summary>
		private int SearchEntries(ISearchProgress searchProgress, bool ignoreSearchUp, RowFoundEventHandler onRowFound, int fromIndex, int toIndex, bool filtered)
		{
			int result = -1;
			bool found = false;
			while (!found)
			{
				if (searchProgress.StopNeeded)
				{
					result = -2;
					break;
				}

				searchProgress.UpdateProgress(m_operationsSearchCount, fromIndex - toIndex);
				ILogOperation o = GetLogOperationsFiltered(fromIndex);

				if (o == null)
					break; //end is reached
				
				if (Extensions.Matches(o, m_auditor, m_searchOptions, m_searchGrid, m_searchDetails, m_searchHistory))
				{
					result = fromIndex;
					found = true;
					if (onRowFound != null)
					{
						bool shouldContinue = false;
						onRowFound(fromIndex, ref shouldContinue);
						if (shouldContinue)
							found = false;
					}					
				}

				// Same direction rule as FindNext: up only if the options say so and the caller
				// did not ask to ignore it.
				if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
					fromIndex--;
				else
					fromIndex++;

				m_operationsSearchCount++;

				if (toIndex != -1 && fromIndex >= toIndex)
					break;
			}

			searchProgress.ForceUpdateProgress(m_operationsSearchCount);

			// Leaves the cursor next to the match, in the search direction.
			if (result >=0)
			{
				if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
					m_findCurrentIndex = result - 1;
				else
					m_findCurrentIndex = result + 1;
			}

			return result;
		}

        public void Initialize(AuditorController auditor, OneOnOneBoundedBuffer<ILogOperation> filteredOperations, ReadOnlyCollection<LocalAuditorForLogClient.Column> columns)
        {
			m_auditor = auditor;
			m_isTrial = auditor.GetServerUnderEvaluation();
            AuditorColumns = columns;

			m_filler = new DataFiller(this, filteredOperations);
        }

        /// <summary>
        /// Unforced calls raise the event at most once per NEW_DATA_AVAILABLE_UPDATE_INTERVAL
        /// milliseconds; forced calls always raise it.
        /// </summary>
        public void NotifyUpdateAvailable(bool forceUpdate)
        {
			if (!forceUpdate && !UpdateNeeded())
				return;

			lock (this)
			{
				if (OnNewDataAvailable != null)
					OnNewDataAvailable();
			}
        }

		public void StartFiller()
		{
			// Background thread, so a filler still blocked on the buffer does not keep the process
			// alive.
			m_fillerThread = new Thread(DoStartFiller);
			m_fillerThread.IsBackground = true;
			m_fillerThread.Start();
		}

		public void StopFiller()
		{
			if (m_filler != null)
				m_filler.Stop();
		}

		private void DoStartFiller()
		{
			m_filler.Start();
		}

		public bool CancelFiltering { get; set; }

		/// <summary>
		/// Returns true when CancelFiltering was set during the run, in which case the filtered
		/// view is dropped and all rows are shown again; returns false when the filter was applied.
		/// Test lists are built once per call, and an empty list passes every entry, since All on
		/// an empty list is true.
		/// </summary>
		public bool ApplyFilter(LogProjectFilter logProjectFilter)
		{
			CancelFiltering = false;
			m_currentFilter = logProjectFilter;
			// Gives the user filter the same name-to-id table the filler fills, so it can compare
			// the ushort user ids stored in entries.
			m_currentFilter.UsersFilter.UserFastSearch = m_userFastList;
			m_filteredList.Clear();

			List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> dmlOperationsActiveTests = PrepareDmlFilter();
			List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> ddlOperationsActiveTests = PrepareDdlFilter();
			List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> additionallyActiveTests = PrepareAdditionalFilter();

			bool needDescription = m_currentFilter.IsDescriptionFilterApplied();

			// The lock keeps the filler from adding entries during the scan, so new rows wait
			// until filtering ends.
			lock (m_lockObject)
			{
				foreach (var nextOperation in m_filterBoost.GetAllEntries())
				{
					// CancelFiltering can be set from another thread, so it is checked on each
					// entry and again after the scan and after the notification.
					if (CancelFiltering)
					{
						m_filtered = false;
						m_filteredList.Clear();
						return true;
					}

					if (nextOperation.IsDml)
					{
						if (!dmlOperationsActiveTests.All(p => p.Invoke(nextOperation, m_currentFilter)))
							continue;
					}
					else
					{
						if (!ddlOperationsActiveTests.All(p => p.Invoke(nextOperation, m_currentFilter)))
							continue;
					}

					if (!additionallyActiveTests.All(p => p.Invoke(nextOperation, m_currentFilter)))
						continue;

					// The only test that asks the auditor for cell data per entry, so it runs
					// after all cheaper tests have passed.
					if (needDescription)
					{
						string descriptionFilterValue = m_auditor.GetCellData(nextOperation.Lsn, LocalAuditorForLogClient.Column.OperationDescription);
						if (!m_currentFilter.OtherFilter.Descriptions.Contains(descriptionFilterValue))
							continue;
					}
					m_filteredList.Add(nextOperation.Lsn);
				}
			}

			if (CancelFiltering)
			{
				m_filtered = false;
				m_filteredList.Clear();
				return true;
			}

			m_filtered = true;
			NotifyUpdateAvailable(true);

			if (CancelFiltering)
			{
				m_filtered = false;
				m_filteredList.Clear();
				return true;
			}

			return false;
		}

        internal void ClearFilter()
        {
            m_filtered = false;
            m_filteredList.Clear();
            NotifyUpdateAvailable(true);
        }

        internal ReadOnlyCollection<LogOperationWrapper> GetAllLogOperations()
        {
            return GetLogOperations(0, NumberOfOperation);
        }

        /// <summary>
        /// Lists handed out as read-only views, not copies, so they can change when rows are added
        /// or a filter is applied.
        /// </summary>
        internal ReadOnlyCollection<Lsn> GetAllLsns()
        {
			return m_filtered ? m_filteredList.AsReadOnly() : m_rowList.AsReadOnly();
        }

		internal IEnumerable<LogDataFilterEntry> GetAllOperationFilteredData()
		{
			if (!m_filtered)
				return m_filterBoost.GetAllEntries();

			return m_filterBoost.GetAllFilteredEntries(m_filteredList);
		}

		/// <summary>
		/// Fetches cell data for a page of the active list in one auditor call. On a server under
		/// evaluation only rows whose absolute index is a multiple of 10 are built with isTrial
		/// false; for example index 20 gives false and index 21 gives true.
		/// </summary>
		internal ReadOnlyCollection<LogOperationWrapper> GetLogOperations(int index, int count)
        {
			ReadOnlyCollection<Lsn> lsns = this.GetLsns(index, count, true);
			ReadOnlyCollection<LogOperationData> cellData = m_auditor.GetCellsData(lsns, AuditorColumns);

			List<LogOperationWrapper> operations = new List<LogOperationWrapper>();
			int cellIndex = 0;
			foreach (Lsn lsn in lsns)
			{
				bool isTrial = m_isTrial && (index + cellIndex) % 10 != 0;
				LogOperationWrapper newItem = new LogOperationWrapper(lsn, cellData[cellIndex], isTrial);
				operations.Add(newItem);
				cellIndex++;
			}

			return operations.AsReadOnly();
		}

		/// <summary>
		/// Yields operations in batches of NEW_DATA_AVAILABLE_UPDATE_INTERVAL, holding the lock
		/// only while each batch is fetched. Example: from 0, to 2500 with 2300 rows gives batches
		/// of 1000, 1000 and 300.
		/// </summary>
		private IEnumerable<ILogOperation> GetAllOperationsUnfiltered(int from, int to)
		{
			int currentOperationIndex = from;
			int countToGet = DataManager.NEW_DATA_AVAILABLE_UPDATE_INTERVAL;

			int maxOperations = Math.Min(m_rowList.Count, to);
			while (currentOperationIndex < maxOperations)
			{
				if (currentOperationIndex + countToGet > maxOperations)
					countToGet = maxOperations - currentOperationIndex;

				ReadOnlyCollection<ILogOperation> operations;

				lock (m_lockObject)
				{
					operations = m_auditor.GetOperations(GetLsns(currentOperationIndex, countToGet, false));
				}

				foreach (ILogOperation next in operations)
					yield return next;

				currentOperationIndex += countToGet;
			}
		}

		/// <summary>
		/// Returns null for an index outside the active list, which is how SearchEntries detects
		/// the end.
		/// </summary>
		private ILogOperation GetLogOperationsFiltered(int index)
		{
			Lsn lsn = GetSingleLsn(index, true);
			if (lsn.IsZero)
				return null;

			return m_auditor.GetOperation(lsn);
		}

		/// <summary>
		/// Clamps count to what is left after index. Example: 4 rows, index 3, count 5 gives one
		/// Lsn. An index below 0 or past the end gives an empty collection.
		/// </summary>
		private ReadOnlyCollection<Lsn> GetLsns(int index, int count, bool useFilteredList)
		{
			lock (m_lockObject)
			{
				List<Lsn> lsnList = useFilteredList && m_filtered ? m_filteredList : m_rowList;
				int numberToGet = Math.Min(count, lsnList.Count - index);

				if (lsnList.Count - index < 0 || index < 0)
					return new List<Lsn>().AsReadOnly();

				return lsnList.GetRange(index, numberToGet).AsReadOnly();
			}
		}

		/// <summary>
		/// Lsn.Zero marks an out-of-range index.
		/// </summary>
		private Lsn GetSingleLsn(int index, bool useFilteredList)
		{
			lock (m_lockObject)
			{
				List<Lsn> lsnList = useFilteredList && m_filtered ? m_filteredList : m_rowList;

				if (index >= lsnList.Count || index < 0)
					return Lsn.Zero;

				return lsnList[index];
			}
		}

        /// <summary>
        /// With initializeProgressOnce, progress is started only on the first call after FindFirst
        /// reset m_progressInitialized; otherwise on every call. For an unbounded downward search
        /// the total is the rows left, for example 50 rows with the cursor at 10 gives 40.
        /// </summary>
        private void InitializeSearchForm(ISearchProgress searchProgress, int toIndex, bool initializeProgressOnce, bool ignoreSearchUp)
        {
            if (!initializeProgressOnce || (initializeProgressOnce && !m_progressInitialized))
            {
                int end = 0;
                if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
                    end = m_findCurrentIndex + 1;
                else
                {
                    if (toIndex == -1)
                        end = FilteredOperationsCount - m_findCurrentIndex;
                    else
                        end = toIndex;
                }

                searchProgress.Start(end);
                m_progressInitialized = true;

                m_operationsSearchCount = 0;
            }
        }

        /// <summary>
        /// Created on first use, normally from the filler thread when the first named DDL object is
        /// added.
        /// </summary>
        internal DdlObjects DdlObjects
        {
			get
			{
				if (m_ddlObjects == null)
					m_ddlObjects = new DdlObjects();

				return m_ddlObjects;
			}
        }

		/// <summary>
		/// Each Is...Applied check decides whether its test joins the list; a filter that is not
		/// applied costs nothing per entry.
		/// </summary>
		private List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> PrepareAdditionalFilter()
		{
			List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> activeTests = new List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>>();

			if (m_currentFilter.IsTransactionsFilterApplied())
			{
				activeTests.Add(LogDataFilterEntry.PassTransactionMinDurationFilter );
				activeTests.Add(LogDataFilterEntry.PassTransactionStateFilter);
			}

			if (m_currentFilter.IsDateTimeFilterApplied())
			{
				if (m_currentFilter.IsDateFilterApplied())
				{
					activeTests.Add(LogDataFilterEntry.PassDateFilter);
				}

				if (m_currentFilter.IsTimeFilterApplied())
				{
					activeTests.Add(LogDataFilterEntry.PassTimeFilter);
				}

				if (m_currentFilter.IsDaysFilterApplied())
				{
					activeTests.Add(LogDataFilterEntry.PassDaysFilter);
				}
			}

			// A null result counts as not applied, the same as false.
			if (m_currentFilter.IsUserFilterApplied().HasValue)
			{
				if (m_currentFilter.IsUserFilterApplied().Value)
					activeTests.Add(LogDataFilterEntry.PassUserFilter);
			}

			if (m_currentFilter.IsOtherFilterApplied() && m_currentFilter.IsSpidFilterApplied())
			{
				activeTests.Add(LogDataFilterEntry.PassSpidFilter);
			}

			return activeTests;
		}

		private List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> PrepareDdlFilter()
		{
			List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> activeTests = new List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>>();

			if (m_currentFilter.IsSchemaOperationsFilterApplied().HasValue)
			{
				if (m_currentFilter.IsSchemaOperationsFilterApplied().Value)
					activeTests.Add(LogDataFilterEntry.PassDdlFilter);
			}

			if (m_currentFilter.IsSchemaObjectsFilterApplied())
			{
				activeTests.Add(LogDataFilterEntry.PassDdlObjectFilter);
			}

			return activeTests;
		}

		private List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> PrepareDmlFilter()
		{
			List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> activeTests = new List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>>();

			if (m_currentFilter.IsDataOperationsFilterApplied().HasValue)
			{
				if (m_currentFilter.IsDataOperationsFilterApplied().Value)
				{
					activeTests.Add(LogDataFilterEntry.PassDmlFilter);
					activeTests.Add(LogDataFilterEntry.PassTableIdFilter);
				}
			}

			return activeTests;
		}

        /// <summary>
        /// Example: with the last update at tick 5000, a call at 5800 returns false and one at 6200
        /// returns true and records 6200.
        /// </summary>
        private bool UpdateNeeded()
        {
			int nowTick = Environment.TickCount;
			if (nowTick - m_lastUpdateTick > DataManager.NEW_DATA_AVAILABLE_UPDATE_INTERVAL)
			{
				m_lastUpdateTick = nowTick;
				return true;
			}

			return false;
        }
    }
}
