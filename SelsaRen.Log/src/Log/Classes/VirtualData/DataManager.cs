/*
 * Collects parsed log operations into an in-memory row index and serves filtered, paged and
 * searched views of it to the log grid. A DataFiller, run on a background thread by StartFiller
 * after Initialize, drains the operation buffer and hands each DML or DDL operation to
 * DataManager.Add. Add appends the operation's LSN to the row list and a matching filter entry to
 * the CachedList under one lock. ApplyFilter runs predicate lists over those entries to build a
 * second LSN list, and the m_filtered flag decides which of the two lists counts, paging and
 * search read. Row contents are fetched from the AuditorController by LSN on demand, and
 * subscribers hear of new rows through OnNewDataAvailable, throttled to about once a second unless
 * forced.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Controller;
using SelsaRen.Log.Classes.Data;
using SelsaRen.Log.Controls.Project;
using System;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Log.Classes.VirtualData
{
    /// <summary>
    /// Pumps operations from the bounded buffer into the owning DataManager until the buffer ends
    /// or Stop is called; it keeps no rows of its own.
    /// </summary>
    internal class DataFiller
    {
        private OneOnOneBoundedBuffer<ILogOperation> m_filteredOperations = null;
        private DataManager m_DataManager;
        /// <summary>
        /// Cleared by Stop or when Start finishes; Start reads it before each operation, so the
        /// operation being added when Stop is called still completes.
        /// </summary>
        private bool m_running = true;
        /// <summary>
        /// Static, so one lock object is shared by every DataFiller instance.
        /// </summary>
        private static object s_locked = new object();


        public DataFiller(DataManager dataManager, OneOnOneBoundedBuffer<ILogOperation> filteredOperations)
        {
            m_DataManager = dataManager;
            m_filteredOperations = filteredOperations;
        }

        /// <summary>
        /// Locked access to m_running, so that Stop from another thread and the end of Start both
        /// write it under s_locked.
        /// </summary>
        private bool Running
        {
            get
            {
                lock (s_locked)
                {
                    return m_running;
                }
            }

            set
            {
                lock (s_locked)
                {
                    m_running = value;
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Runs for the whole enumeration of the buffer, which is why DataManager.StartFiller runs
        /// it on its own thread. After the loop a forced notification tells listeners the final row
        /// count even if the last throttled one was dropped.
        /// </summary>
        public void Start()
        {
            foreach (ILogOperation operation in m_filteredOperations)
            {
                if (!m_running)
                {
                    break;
                }

                var ddlOperation = operation as DdlLogOperation;

                // Unknown users get id 0; known names are registered in UserFastSearch, and the id
                // it returns is what the filter entry stores.
                ushort userId = operation.Transaction.UserIsKnown ? GetUserId(operation) : (ushort)0;

                if (ddlOperation != null)
                {
                    // A DDL operation with no affected object name keeps object id 0 instead of
                    // being registered in DdlObjects.
                    int objectId = 0;
                    if (!string.IsNullOrEmpty(ddlOperation.AffectedObjectName))
                    {
                        objectId = m_DataManager.DdlObjects.AddObject(ddlOperation.OperationType,
                            ddlOperation.AffectedObjectName, ddlOperation.AffectedObjectSchema);
                    }

                    m_DataManager.Add(ddlOperation, objectId, userId);
                }
                else
                {
                    m_DataManager.Add(operation as DmlLogOperation, userId);
                }

                // Not forced, so during a fast fill listeners are told at most about once per
                // second (see UpdateNeeded).
                m_DataManager.NotifyUpdateAvailable(false);
            }

            m_DataManager.NotifyUpdateAvailable(true);

            Running = false;
        }

        private ushort GetUserId(ILogOperation operation)
        {
            return m_DataManager.UserFastSearch.Add(operation.Transaction.UserName);
        }

        public void Stop()
        {
            Running = false;
        }
    }

    /// <summary>
    /// Owns the row and filtered LSN lists and the filter entries. Initialize must run before
    /// StartFiller, ApplyFilter, paging or search, because they use the auditor and filler it sets.
    /// </summary>
    public class DataManager : IDisposable
    {
        public delegate void NewDataAvailableHandler();
        /// <summary>
        /// Called by FindNext for each match; setting shouldContinue to true makes the search keep
        /// going past that row.
        /// </summary>
        public delegate void RowFoundEventHandler(int index, ref bool shouldContinue);

        /// <summary>
        /// Minimum milliseconds between non-forced OnNewDataAvailable raises.
        /// </summary>
        private const int NEW_DATA_AVAILABLE_UPDATE_INTERVAL = 1000;

        /// <summary>
        /// Holds one LogDataFilterEntry per added operation, in the same order as m_rowList;
        /// ApplyFilter tests these instead of loading full operations.
        /// </summary>
        private CachedList m_filterBoost = new CachedList();
        /// <summary>
        /// Guards m_rowList, m_filteredList and m_filterBoost between the filler thread and
        /// readers.
        /// </summary>
        private object m_lockObject = new object();
        /// <summary>
        /// LSNs that passed the last ApplyFilter; read only while m_filtered is true.
        /// </summary>
        private List<Lsn> m_filteredList = new List<Lsn>();
        /// <summary>
        /// Every LSN added by the filler, in arrival order.
        /// </summary>
        private List<Lsn> m_rowList = new List<Lsn>();
        private AuditorController m_auditor = null;
        private LogProjectFilter m_currentFilter = null;
        private DataFiller m_filler = null;
        private Thread m_fillerThread = null;
        private DdlObjects m_ddlObjects = null;
        private int m_lastUpdateTick = 0;
        /// <summary>
        /// Selects which list the views read: false means m_rowList, true means m_filteredList.
        /// </summary>
        private bool m_filtered = false;
        /// <summary>
        /// Search cursor state set by FindFirst and moved by FindNext and SearchEntries; an
        /// exhausted or failed search sets the indices to -1.
        /// </summary>
        private int m_findCurrentIndex = 0;
        private int m_findStartIndex = 0;
        private int m_totalToSearch = 0;
        /// <summary>
        /// Null means no search is active, and FindNext then returns -1 at once.
        /// </summary>
        private SearchOptions m_searchOptions;
        /// <summary>
        /// When true, GetLogOperations blurs nine rows out of every ten.
        /// </summary>
        private bool m_isTrial = false;
        private ReadOnlyCollection<OutputColumn> m_AuditorColumns;
        /// <summary>
        /// Rows examined since the progress display was last started; reset by
        /// InitializeSearchForm.
        /// </summary>
        private int m_operationsSearchCount = 0;
        private bool m_progressInitialized = false;
        private bool m_searchDetails = false;
        private bool m_searchGrid = false;
        private bool m_searchHistory = false;


        public event NewDataAvailableHandler OnNewDataAvailable;
        public SearchList UserFastSearch { get; } = new SearchList();
        public ReadOnlyCollection<OutputColumn> AuditorColumns { get => m_AuditorColumns; set => m_AuditorColumns = value; }
        public bool CancelFiltering { get; set; }
        /// <summary>
        /// Created on first access, so an instance that never receives a DDL operation never
        /// allocates one.
        /// </summary>
        internal DdlObjects DdlObjects
        {
            get
            {
                if (m_ddlObjects == null)
                {
                    m_ddlObjects = new DdlObjects();
                }
                return m_ddlObjects;
            }
        }

        /// <summary>
        /// Row count of whichever list is current; NumberOfOperation returns the same value.
        /// </summary>
        public int FilteredOperationsCount
        {
            get
            {
                return m_filtered ? m_filteredList.Count : m_rowList.Count;
            }
        }

        public int NumberOfOperation
        {
            get
            {
                return m_filtered ? m_filteredList.Count : m_rowList.Count;
            }
        }

        /// <summary>
        /// Only releases the filter entry cache; it does not stop the filler, so StopFiller is
        /// called separately.
        /// </summary>
        public void Dispose()
        {
            if (m_filterBoost != null)
            {
                m_filterBoost.Dispose();
                m_filterBoost = null;
            }
        }

        /// <summary>
        /// Both Add overloads append the LSN and its filter entry under the same lock, keeping the
        /// two collections aligned by position for readers.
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

        /// <summary>
        /// Takes no lock of its own; the Add overloads call it while already holding m_lockObject.
        /// </summary>
        public void AddFilterBoost(LogDataFilterEntry entry)
        {
            m_filterBoost.Add(entry);
        }

        /// <summary>
        /// Shape of every filter predicate: it takes an entry and the current filter and returns
        /// whether the entry passes.
        /// </summary>
        public delegate TResult FilterFunc<TResult, TOperation, TFilter>(TOperation operation, TFilter filter);

        /// <summary>
        /// Rebuilds m_filteredList from the filter entries and switches the views to it; returns
        /// true when CancelFiltering stopped the run and false when it completed. An entry is kept
        /// if it passes every predicate for its kind (DML or DDL) and every additional predicate.
        /// Enumerable.All is true on an empty list, so with no active filter parts every entry is
        /// kept. Example: with only a user filter active, the DML and DDL lists are empty and an
        /// entry is kept exactly when PassUserFilter accepts it.
        /// </summary>
        public bool ApplyFilter(LogProjectFilter logProjectFilter)
        {
            CancelFiltering = false;
            m_currentFilter = logProjectFilter;
            // Entries store user ids rather than names, so the user filter needs the same
            // name-to-id table the filler filled.
            m_currentFilter.UsersFilter.UserFastSearch = UserFastSearch;
            
            // The views fall back to the full row list while the filtered list is rebuilt.
            m_filtered = false;
            m_filteredList.Clear();


            List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> dmlFilterFunc = PrepareDmlFilter();
            List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> ddlFilterFunc = PrepareDdlFilter();
            List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> additionalFilterFunc = PrepareAdditionalFilter();
            // The description test loads the Description cell from the auditor for each candidate,
            // so it is checked last, only for rows that passed every other predicate.
            bool descriptionFilter = m_currentFilter.IsDescriptionFilterApplied();

            lock (m_lockObject)
            {
                foreach (LogDataFilterEntry operation in m_filterBoost.GetAllEntries())
                {
                    // Polled before each entry; returning here leaves a partial m_filteredList
                    // with m_filtered still false, so the views keep showing all rows.
                    if (CancelFiltering) return true;

                    if (operation.IsDml)
                    {
                        if (!dmlFilterFunc.All(p => p(operation, m_currentFilter)))
                        {
                            continue;
                        }
                    }
                    else if (!ddlFilterFunc.All(p => p(operation, m_currentFilter)))
                    {
                        continue;

                    }
                    if (additionalFilterFunc.All(p => p(operation, m_currentFilter)))
                    {
                        if (descriptionFilter)
                        {
                            string dataCell = m_auditor.GetCellData(operation.Lsn, OutputColumn.Description);
                            if (!m_currentFilter.OtherFilter.Descriptions.Contains(dataCell))
                            {
                                continue;
                            }
                        }
                        m_filteredList.Add(operation.Lsn);
                    }
                }
            }
            // A cancellation before this point leaves m_filtered unset, so the full row list is shown.
            if (CancelFiltering) return true;

            m_filtered = true;
            // Forced, so listeners refresh at once with the filtered count.
            NotifyUpdateAvailable(true);
            // A handler may set CancelFiltering during the notification; the views are then
            // reverted to the full list.
            if (CancelFiltering)
            {
                m_filtered = false;
                m_filteredList.Clear();
                return true;
            }
            return false;
        }

        public int FindFirst(SearchOptions searchOption, bool searchGrid, bool searchDetails, bool searchHistory, int fromIndex, int toIndex, ISearchProgress searchProgress)
        {
            return FindFirst(searchOption, searchGrid, searchDetails, searchHistory, fromIndex, toIndex, searchProgress, false);
        }

        /// <summary>
        /// Starts a new search: stores the options and scopes for later FindNext calls and resets
        /// progress so it is started only once for this search. Testing begins at the row after
        /// fromIndex in the search direction, so a downward search from -1 tests row 0 first. With
        /// ignoreSearchUp true the search runs downward whatever the options say.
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

        /// <summary>
        /// Continues a search from currentPosition with new details and history scopes; the options
        /// and grid scope stay as FindFirst set them, and the direction follows the options.
        /// </summary>
        public int FindNext(int currentPosition, int toPosition, ISearchProgress searchProgress, bool searchDetails, bool searchHistory)
        {
            m_searchHistory = searchHistory;
            m_searchDetails = searchDetails;
            return FindNext(currentPosition, toPosition, searchProgress, false, false, null);
        }

        /// <summary>
        /// Steps one row from currentPosition in the search direction, then runs SearchEntries on a
        /// background thread while this thread pumps Windows messages every 100 ms. Returns the
        /// matching index, -1 when nothing more matches or the edge was already reached, and -2
        /// when the progress object reported StopNeeded.
        /// </summary>
        public int FindNext(int currentPosition, int toPosition, ISearchProgress searchProgress, bool ignoreSearchUp, bool initializeProgressOnce, RowFoundEventHandler onRowFound)
        {
            m_findCurrentIndex = currentPosition;

            if (m_searchOptions == null)
            {
                return -1;
            }

            // Example: searching up from row 0, or down from the last row, has no next row, so the
            // search ends here and its state is cleared.
            if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
            {
                if (m_findCurrentIndex > 0)
                {
                    m_findCurrentIndex--;
                }
                else
                {
                    // nothing to search anymore
                    m_searchOptions = null;
                    m_findCurrentIndex = -1;
                    m_findStartIndex = -1;
                    return -1;
                }
            }
            else
            {
                if (m_findCurrentIndex < FilteredOperationsCount - 1)
                {
                    m_findCurrentIndex++;
                }
                else
                {
                    // nothing to search anymore
                    m_searchOptions = null;
                    m_findCurrentIndex = -1;
                    m_findStartIndex = -1;
                    return -1;
                }
            }

            int result = -1;

            Thread searchThread = new Thread(delegate ()
            {
                if (m_searchOptions == null)
                    return;

                if (m_findCurrentIndex < 0)
                    return;

                InitializeSearchForm(searchProgress, toPosition, initializeProgressOnce, ignoreSearchUp);
                result = SearchEntries(
                    searchProgress, ignoreSearchUp, onRowFound, m_findCurrentIndex, toPosition, m_filtered);
            });
            searchThread.IsBackground = true;
            searchThread.Start();

            // Polls instead of blocking on the thread so that Application.DoEvents keeps UI
            // messages flowing while the worker searches.
            do
            {
                Application.DoEvents();
                Thread.Sleep(100);
            } while (searchThread.ThreadState != System.Threading.ThreadState.Stopped);

            // Any negative result, including -2 for a stop, clears the search, so later FindNext
            // calls return -1 until FindFirst starts a new one.
            if (result < 0)
            {
                m_searchOptions = null;
                m_findCurrentIndex = -1;
                m_findStartIndex = -1;
            }

            return result;
        }

        /// <summary>
        /// Starts the progress display with the number of rows the search may examine. With
        /// initializeProgressOnce false it restarts on every call; with true only the first call
        /// after FindFirst does. Example: with 100 rows and current index 40, searching down with
        /// toIndex -1 gives 60 and searching up gives 41; any other toIndex is passed on unchanged.
        /// </summary>
        private void InitializeSearchForm(ISearchProgress searchProgress, int toIndex,
            bool initializeProgressOnce, bool ignoreSearchUp)
        {
            if (!initializeProgressOnce ||
                (initializeProgressOnce && m_progressInitialized == false))
            {
                int totalOperationCount = 0;

                if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
                    totalOperationCount = m_findCurrentIndex + 1;
                else
                {
                    if (toIndex == -1)
                    {
                        totalOperationCount = (FilteredOperationsCount) - m_findCurrentIndex;
                    }
                    else
                    {
                        totalOperationCount = toIndex;
                    }
                }

                searchProgress.Start(totalOperationCount);
                m_progressInitialized = true;
                m_operationsSearchCount = 0;
            }
        }

        /// <summary>
        /// Tests rows one at a time from fromIndex in the search direction until a match, a stop
        /// request or the end of the list. GetLogOperationsFiltered returns null for an index
        /// outside the current list, which ends an upward search below row 0 and a downward search
        /// past the last row with -1.
        /// </summary>
        private int SearchEntries(ISearchProgress searchProgress, bool ignoreSearchUp,
            RowFoundEventHandler onRowFound, int fromIndex, int toIndex, bool filtered)
        {
            int foundIndex = -1;
            bool found = false;

            while (!found)
            {
                if (searchProgress.StopNeeded)
                {
                    foundIndex = -2;
                    break;
                }

                searchProgress.UpdateProgress(m_operationsSearchCount, fromIndex - toIndex);

                ILogOperation operation = GetLogOperationsFiltered(fromIndex);
                if (operation == null)
                {
                    break;
                }

                if (Extensions.Matches(operation, m_auditor, m_searchOptions, m_searchGrid, m_searchDetails, m_searchHistory))
                {
                    foundIndex = fromIndex;
                    found = true;

                    // If the callback asks to continue, the loop goes on and foundIndex keeps the
                    // latest match, so the result is the last row handed to the callback.
                    if (onRowFound != null)
                    {
                        bool shouldContinue = false;
                        onRowFound(fromIndex, ref shouldContinue);
                        if (shouldContinue)
                        {
                            found = false;
                        }
                    }
                }

                if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
                {
                    fromIndex--;
                }
                else
                {
                    fromIndex++;
                }

                m_operationsSearchCount++;

                // toIndex is exclusive and only compared with rising indices; -1 means no limit.
                // Example: fromIndex 8 and toIndex 10 test rows 8 and 9.
                if (toIndex != -1 && fromIndex >= toIndex)
                {
                    break;
                }
            }

            searchProgress.ForceUpdateProgress(m_operationsSearchCount);

            // Leaves the cursor on the row after the match in the search direction.
            if (foundIndex >= 0)
            {
                if (m_searchOptions.IsSearchUp && !ignoreSearchUp)
                {
                    m_findCurrentIndex = foundIndex - 1;
                }
                else
                {
                    m_findCurrentIndex = foundIndex + 1;
                }
            }

            return foundIndex;
        }

        /// <summary>
        /// Builds the predicates that both DML and DDL entries must pass, adding one only for each
        /// part of the current filter that is active, so inactive parts cost nothing per entry.
        /// </summary>
        private List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> PrepareAdditionalFilter()
        {
            List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> functions = new List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>>();

            // Minimum duration applies only when it is enabled and greater than zero.
            if (m_currentFilter.TransactionFilter.UseMinimumTransactionDuration.Value && m_currentFilter.TransactionFilter.MinimumTransactionDuration > 0)
            {
                functions.Add(LogDataFilterEntry.PassTransactionMinDurationFilter);
            }

            if (m_currentFilter.IsTransactionsFilterApplied())
            {
                functions.Add(LogDataFilterEntry.PassTransactionStateFilter);
            }

            // Date, time and day-of-week predicates are considered only when the date/time filter
            // as a whole is applied.
            if (m_currentFilter.IsDateTimeFilterApplied())
            {
                if (m_currentFilter.IsDateFilterApplied())
                {
                    functions.Add(LogDataFilterEntry.PassDateFilter);
                }

                if (m_currentFilter.IsTimeFilterApplied())
                {
                    functions.Add(LogDataFilterEntry.PassTimeFilter);
                }

                if (m_currentFilter.IsDaysFilterApplied())
                {
                    functions.Add(LogDataFilterEntry.PassDaysFilter);
                }
            }

            // A null answer from IsUserFilterApplied counts as not applied.
            if (m_currentFilter.IsUserFilterApplied() != null)
            {
                if (m_currentFilter.IsUserFilterApplied().Value)
                {
                    functions.Add(LogDataFilterEntry.PassUserFilter);
                }
            }

            // Only the SPID part of the other filter becomes a predicate here; descriptions are
            // checked separately in ApplyFilter.
            if (m_currentFilter.IsOtherFilterApplied())
            {
                if (m_currentFilter.IsSpidFilterApplied())
                {
                    functions.Add(LogDataFilterEntry.PassSpidFilter);
                }
            }

            return functions;
        }

        /// <summary>
        /// Predicates only DDL entries must pass: the include list and the excluded objects, each
        /// only when applied.
        /// </summary>
        private List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> PrepareDdlFilter()
        {
            List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> functions = new List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>>();

            if (m_currentFilter.IsIncludeDdlFilterApplied())
            {
                functions.Add(LogDataFilterEntry.PassDdlFilter);
            }

            if (m_currentFilter.IsExcludeDdlFilterApplied())
            {
                functions.Add(LogDataFilterEntry.PassDdlObjectFilter);
            }


            return functions;
        }

        /// <summary>
        /// Predicates only DML entries must pass; the operation type and table id predicates are
        /// added together, and a null answer counts as not applied.
        /// </summary>
        private List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> PrepareDmlFilter()
        {
            List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>> functions = new List<FilterFunc<bool, LogDataFilterEntry, LogProjectFilter>>();

            if (m_currentFilter.IsDataOperationsFilterApplied() != null)
            {
                if (m_currentFilter.IsDataOperationsFilterApplied().Value)
                {
                    functions.Add(LogDataFilterEntry.PassDmlFilter);

                    functions.Add(LogDataFilterEntry.PassTableIdFilter);
                }
            }

            return functions;
        }

        /// <summary>
        /// Loads every row of the current view with its cell data in one call.
        /// </summary>
        internal ReadOnlyCollection<LogOperationWrapper> GetAllLogOperations()
        {
            return GetLogOperations(0, NumberOfOperation);
        }

        /// <summary>
        /// Returns a read-only wrapper over the live list, not a copy, so rows the filler adds
        /// later show through it.
        /// </summary>
        internal ReadOnlyCollection<Lsn> GetAllLsns()
        {
            if (!m_filtered)
            {
                return m_rowList.AsReadOnly();
            }
            else
            {
                return m_filteredList.AsReadOnly();
            }
        }

        /// <summary>
        /// When filtered, the cache is asked for entries by the LSNs in m_filteredList.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<LogDataFilterEntry> GetAllOperationFilteredData()
        {
            if (!m_filtered)
            {
                return m_filterBoost.GetAllEntries();
            }
            else
            {
                return m_filterBoost.GetAllFilteredEntries(this.m_filteredList);
            }
        }

        /// <summary>
        /// Builds grid rows for a page of the current view: takes the LSN range, fetches the
        /// AuditorColumns cells for those LSNs in one auditor call, and pairs each LSN with the
        /// cell data at the same position.
        /// </summary>
        internal ReadOnlyCollection<SelsaRen.Log.Controls.Project.LogOperationWrapper> GetLogOperations(
            int index, int count)
        {
            ReadOnlyCollection<Lsn> lsns = GetLsns(
                index, count, true);

            ReadOnlyCollection<LogOperationData> data =
                m_auditor.GetCellsData(lsns, AuditorColumns);

            List<LogOperationWrapper> list = new List<LogOperationWrapper>();

            int i = 0;

            foreach (Lsn lsn in lsns)
            {
                // Trial mode leaves only rows whose position in the view is a multiple of ten
                // unblurred. Example: index 25 and count 10 cover rows 25 to 34, and only row 30
                // is shown plainly.
                bool blurData = m_isTrial && ((index + i) % 10) != 0;

                LogOperationWrapper entry = new LogOperationWrapper(lsn, data[i], blurData);
                list.Add(entry);
                i++;
            }

            return list.AsReadOnly();
        }

        /// <summary>
        /// Initialize must have run first, because DoStartFiller calls Start on the filler it
        /// created.
        /// </summary>
        public void StartFiller()
        {
            m_fillerThread = new Thread(new ThreadStart(DoStartFiller));
            m_fillerThread.IsBackground = true;
            m_fillerThread.Start();
        }

        /// <summary>
        /// Only signals the filler; the thread is not waited for and ends after the operation it is
        /// adding.
        /// </summary>
        public void StopFiller()
        {
            if (m_filler != null)
            {
                m_filler.Stop();
            }
        }

        private void DoStartFiller()
        {
            m_filler.Start();
        }

        /// <summary>
        /// The trial flag is read from the auditor once here and then used by every later
        /// GetLogOperations call.
        /// </summary>
        public void Initialize(AuditorController auditor,
            OneOnOneBoundedBuffer<ILogOperation> filteredOperations,
            ReadOnlyCollection<OutputColumn> columns)
        {
            m_auditor = auditor;
            m_isTrial = auditor.GetServerUnderEvaluation();
            AuditorColumns = columns;
            m_filler = new DataFiller(this, filteredOperations);
        }

        /// <summary>
        /// Drops the filtered list and notifies listeners at once.
        /// </summary>
        internal void ClearFilter()
        {
            m_filtered = false;
            m_filteredList.Clear();
            NotifyUpdateAvailable(true);
        }

        /// <summary>
        /// Maps a row of the current view to its full operation; a zero LSN from GetSingleLsn means
        /// the index is out of range and becomes null.
        /// </summary>
        private ILogOperation GetLogOperationsFiltered(int index)
        {
            Lsn lsn = GetSingleLsn(index, true);

            if (lsn.IsZero)
            {
                return null;
            }

            return m_auditor.GetOperation(lsn);
        }

        /// <summary>
        /// Clamps the count to the rows left after index and returns an empty collection for a
        /// negative index or one past the end. Example: 50 rows, index 45 and count 10 give 5 LSNs;
        /// index 50 gives none.
        /// </summary>
        private ReadOnlyCollection<Lsn> GetLsns(int index, int count, bool useFilteredList)
        {
            lock (m_lockObject)
            {
                List<Lsn> list = (useFilteredList && m_filtered) ? m_filteredList : m_rowList;

                int actualCount = Math.Min(count, list.Count - index);

                if (((list.Count - index) < 0) || (index < 0))
                {
                    return (new List<Lsn>()).AsReadOnly();
                }

                return list.GetRange(index, actualCount).AsReadOnly();
            }
        }

        /// <summary>
        /// Returns Lsn.Zero for an out-of-range index, which callers treat as the end of the list.
        /// </summary>
        private Lsn GetSingleLsn(int index, bool useFilteredList)
        {
            lock (m_lockObject)
            {
                List<Lsn> list = (useFilteredList && m_filtered) ? m_filteredList : m_rowList;

                if ((index >= list.Count) || (index < 0))
                {
                    return Lsn.Zero;
                }

                return list[index];
            }
        }

        /// <summary>
        /// Returns true and records the tick only when more than 1000 ms have passed since it last
        /// returned true.
        /// </summary>
        private bool UpdateNeeded()
        {
            int tick = Environment.TickCount;
            if ((tick - m_lastUpdateTick) > NEW_DATA_AVAILABLE_UPDATE_INTERVAL)
            {
                m_lastUpdateTick = tick;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Non-forced calls are dropped while UpdateNeeded says the interval has not passed. The
        /// handler runs on the calling thread, which for DataFiller calls is the filler thread, and
        /// inside lock(this), so two raises do not overlap.
        /// </summary>
        public void NotifyUpdateAvailable(bool forceUpdate)
        {
            if (!forceUpdate)
            {
                if (!UpdateNeeded())
                {
                    return;
                }
            }

            lock (this)
            {
                NewDataAvailableHandler newDataAvailableHandler = OnNewDataAvailable;
                if (newDataAvailableHandler != null)
                {
                    newDataAvailableHandler();
                }
            }
        }

        public DataManager()
        {
        }
    }
}
