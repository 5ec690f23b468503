/*
 * Decides which transaction-log operations pass a configurable set of filters, and counts why each
 * item was kept or dropped. A caller sets the filter properties, whose setters build sorted,
 * de-duplicated lookup lists, and then streams operations through GetFilteredEnumerator or calls
 * Passes directly. Passes on an operation checks its LSN range and then sends DML and DDL
 * operations through type checks, the table filter and the transaction filter. DML operations also
 * go through a row visitor that evaluates field comparisons against each row. Per-table and
 * per-transaction verdicts are cached, and each step increments Interlocked counters in a shared
 * Statistics object that LogStatistics reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
	/// <summary>
	/// Serializable so a configured filter can be persisted; only the filter settings travel, while
	/// the database link, table map, caches, row visitor and statistics are NonSerialized and are
	/// not restored, so CreateNonSerializableObjects has to run after deserialization before any
	/// Passes call.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class AuditingFilter : IAuditingFilter
	{
		/// <summary>
		/// Starts permissive: every time range is open, durations span the whole TimeSpan range,
		/// and invalid rows, unknown tables, unknown users and user tables pass. PassSystemTables
		/// is not set here, so it stays false and system tables are rejected until a caller enables
		/// them; m_ddlOperationsToPass likewise starts at the enum's zero value until
		/// DdlOperationTypesToPass is set.
		/// </summary>
		public AuditingFilter(Database db)
		{
			PassInvalidRows = true;
			PassUnknownTables = true;
			PassUnknownUsers = true;
			PassUserTables = true;

			BeginTimeRangeType = TimeRange.Everything;
			EndTimeRangeType = TimeRange.Everything;
			MaxDurationToPass = TimeSpan.MaxValue;
			MinDurationToPass = TimeSpan.MinValue;
			DeltaTimeSpan = TimeSpan.MaxValue;
			FirstTransactionBeginTime = DateTime.MinValue;
			LastTransactionEndTime = DateTime.MaxValue;

			m_database = db;

			// The visitor keeps a reference to this filter so it can call back into Passes(IRow)
			// for each row of a DML operation.
			m_rowFilterVisitor = new RowFilterVisitor(this);
		}

		#region Properties

		/// <summary>
		/// Reading goes through GetTimeFromTimeRange, so the stored value is returned only for
		/// Custom and TimeSpanFromFirstOperation; Everything yields DateTime.MinValue and
		/// TimeSpanToLastOperation yields LastTransactionEndTime minus DeltaTimeSpan.
		/// </summary>
		public DateTime BeginTimeRangeFrom
		{
			get { return GetTimeFromTimeRange(BeginTimeRangeType, m_beginTimeFrom); }
			set { m_beginTimeFrom = value; }
		}

		public DateTime BeginTimeRangeTo
		{
			// Exclusive upper bound of a transaction's begin time. With TimeSpanFromFirstOperation
			// the window is anchored at the first transaction: for FirstTransactionBeginTime 08:00
			// and DeltaTimeSpan 3 hours the bound is 11:00. Everything and TimeSpanToLastOperation
			// leave it open at DateTime.MaxValue, and the stored m_beginTimeTo is used only for
			// Custom.
			get
			{
				switch (BeginTimeRangeType)
				{
					case TimeRange.Custom:
						return m_beginTimeTo;
					case TimeRange.TimeSpanFromFirstOperation:
						return (FirstTransactionBeginTime + DeltaTimeSpan);
					default:
						return DateTime.MaxValue ;
				}
			}

			set { m_beginTimeTo = value; }
		}

		public TimeRange BeginTimeRangeType { get; set; }

        /// <summary>
        /// Exposes the DDL mask as an array of single values; setting it ORs the values into
        /// m_ddlOperationsToPass, with a null array meaning All and an empty array meaning None.
        /// </summary>
        public DdlOperationTypes[] DdlOperationTypesToPass
        {
            get { return ConvertFlagsToValues(m_ddlOperationsToPass); }
            set { m_ddlOperationsToPass = ConvertValuesToFlags(value); }
        }
        
        /// <summary>
        /// Raw mask read by Passes(IDdlLogOperation); an operation passes the type check only if
        /// all of its bits are in this mask.
        /// </summary>
        public DdlOperationTypes DdlOperationTypesToPassMask
        {
            get { return m_ddlOperationsToPass; }
        }

        public TimeSpan DeltaTimeSpan { get; set; }

		/// <summary>
		/// Setting the array also rebuilds m_sortedDescriptionsToExclude with upper-cased,
		/// de-duplicated entries, which is what PassesAllFilters consults; the array itself serves
		/// reporting.
		/// </summary>
		public string[] DescriptionsToExclude
		{
			get { return m_descriptionsToExclude; }

			set
			{
				m_descriptionsToExclude = value;
				m_sortedDescriptionsToExclude = GetSortedStringList(value);
			}
		}

		/// <summary>
		/// Returns a read-only view so callers cannot change the stored list without going through
		/// the setter, which keeps m_sortedDescriptionsToPass in step with it.
		/// </summary>
		public ReadOnlyCollection<string> DescriptionsToPass
		{
			get
			{
				if (m_descriptionsToPass == null) return null;
				return m_descriptionsToPass.AsReadOnly();
			}

			set 
			{ 
				// A non-null but empty collection leaves an empty list here and a null sorted
				// list, so descriptions are then not filtered at all, exactly as with null.
				if (value != null)
				{
					m_descriptionsToPass = new List<string>(value);

					m_sortedDescriptionsToPass = GetSortedStringList(value); 
				}
				else // value == null
				{
					m_descriptionsToPass = null;
					m_sortedDescriptionsToPass = null;
				}
			}
		}

		public DateTime EndTimeRangeFrom
		{
			get { return GetTimeFromTimeRange(EndTimeRangeType, m_endTimeFrom); }
			set { m_endTimeFrom = value;}
		}

		public DateTime EndTimeRangeTo
		{
			// Same rules as BeginTimeRangeTo applied to the end time: Custom returns m_endTimeTo,
			// TimeSpanFromFirstOperation returns FirstTransactionBeginTime plus DeltaTimeSpan, and
			// any other range type leaves the bound open.
			get
			{
				switch (EndTimeRangeType)
				{
					case TimeRange.Custom:
						return m_endTimeTo;
					case TimeRange.TimeSpanFromFirstOperation:
						return (FirstTransactionBeginTime + DeltaTimeSpan);
					default:
						return DateTime.MaxValue;					
				}
			}
			set { m_endTimeTo = value; }
		}

		public TimeRange EndTimeRangeType { get; set; }

		/// <summary>
		/// Top-level comparers, at most one per table id when built by
		/// RowFieldComparisonItemsToPass, each possibly carrying further conditions chained with
		/// And or Or.
		/// </summary>
		public FieldComparer[] FieldComparerItemsToPass { get; set; }

		/// <summary>
		/// The setter lets a caller swap in another counter object; every Passes overload writes to
		/// whichever instance is current at the time of the increment.
		/// </summary>
		public AuditingFilter.Statistics FilterStatistics
		{
			get { return m_statistics; }
			set { m_statistics = value; }
		}

		/// <summary>
		/// Anchor for TimeSpanFromFirstOperation windows; the constructor leaves it at
		/// DateTime.MinValue, so the caller sets it before the upper bounds are read.
		/// </summary>
		public DateTime FirstTransactionBeginTime { get; set; }

		/// <summary>
		/// Anchor for TimeSpanToLastOperation: the begin and end lower bounds become this value
		/// minus DeltaTimeSpan.
		/// </summary>
		public DateTime LastTransactionEndTime { get; set; }

		/// <summary>
		/// Exclusive upper duration bound: a transaction whose duration equals or exceeds this
		/// value is rejected.
		/// </summary>
		public TimeSpan MaxDurationToPass { get; set; }

		/// <summary>
		/// Inclusive lower duration bound: a transaction shorter than this is rejected. Running
		/// transactions skip both duration checks.
		/// </summary>
		public TimeSpan MinDurationToPass { get; set; }

		/// <summary>
		/// Exclusive lower LSN bound, with Lsn.Zero disabling it; an operation whose LSN equals
		/// this value is rejected.
		/// </summary>
		public Lsn OperationRangeFrom { get; set; }

		/// <summary>
		/// Inclusive upper LSN bound, with Lsn.Zero disabling it; an operation whose LSN equals
		/// this value still passes.
		/// </summary>
		public Lsn OperationRangeTo { get; set; }

        /// <summary>
        /// Same conversion as DdlOperationTypesToPass: null means every DML type, an empty array
        /// means none, and reading returns each enum value whose bits are all in the mask.
        /// </summary>
        public DmlOperationType[] OperationTypesToPass
        {
            get { return ConvertFlagsToValues(m_dmlOperationsToPass); }
            set { m_dmlOperationsToPass = ConvertValuesToFlags(value); }
        }

        /// <summary>
        /// Pass or not rows that comparisons cannot be evaluated for
        /// including fields for which data types differ from the ones 
        /// being filtered or fields for which the data cannot be analyzed
        /// e.g. fields that contain null values, etc.
        /// </summary>
        public bool PassInvalidRows { get; set; }

        /// <summary>
        /// Pass/not pass system tables;
        /// </summary>
		public bool PassSystemTables { get; set; }

        /// <summary>
        /// Pass/not pass unknown tables;
        /// </summary>
        public bool PassUnknownTables { get; set; }

        /// <summary>
        /// Pass/not pass unknown users;
        /// </summary>
		public bool PassUnknownUsers { get; set; }

		/// <summary>
		/// Write-only: groups the flat comparison items by table into FieldComparer trees. The
		/// first item for a table becomes the top-level comparer and later items for that table are
		/// appended to its Conditions in input order. Example: items for tables 5, 2, 5 give two
		/// comparers, table 2 first because SortedList orders by key, then table 5 with one nested
		/// condition.
		/// </summary>
		public RowFieldComparisonItem[] RowFieldComparisonItemsToPass
		{
			set
			{
				// A null input disables field filtering entirely, because PassesRows treats a null
				// array as pass-all.
				if (value == null)
				{
					FieldComparerItemsToPass = null;
					return;
				}
			// optimization for filtering
				SortedList<int, FieldComparer> items = new SortedList<int, FieldComparer>();
				foreach (RowFieldComparisonItem item in value)
				{
					if (items.ContainsKey(item.table) == true)
					{
						items[item.table].Conditions.Add(new FieldComparer(item));
					}
					else
					{
						items.Add(item.table, new FieldComparer(item));
					}
				}

				// An empty input array clears FieldComparerItemsToPass, so no field comparers
				// remain active.
				if (items.Count > 0)
				{
					FieldComparerItemsToPass = new FieldComparer[items.Count];
					int idx = 0;
					foreach (FieldComparer comparer in items.Values)
					{
						FieldComparerItemsToPass[idx] = comparer;
						idx++;
					}
				}
				else
				{
					FieldComparerItemsToPass = new FieldComparer[0];
				}
			}
		}

		/// <summary>
		/// Setting rebuilds m_sortedSpidsToPass. An empty array yields an empty sorted list, which
		/// PassedByFilter treats as no restriction, so both null and empty pass every SPID.
		/// </summary>
		public short[] SpidsToPass
		{
			get { return m_spidsToPass; }
			set
			{
				m_spidsToPass = value;
				m_sortedSpidsToPass = GetSortedList(value);
			}
		}

		/// <summary>
		/// Same rule as SpidsToPass: null or empty means every transaction state passes.
		/// </summary>
		public TransactionState[] StatesToPass
		{
			get { return m_statesToPass; }

			set
			{
				m_statesToPass = value;
				m_sortedStatesToPass = GetSortedList(value);
			}
		}

		/// <summary>
		/// Setting rebuilds the sorted lookup and recomputes the combined list used by LogState.
		/// Unlike SPIDs, an empty non-null array here rejects every system table in
		/// PassesAllFilters, while null lets all of them through.
		/// </summary>
		public int[] SystemTableIdsToPass
		{
			get { return m_systemTableIdsToPass; }
			
			set
			{
				m_systemTableIdsToPass = value;
				m_sortedSystemTableIdsToPass = GetSortedList(m_systemTableIdsToPass);
				
                CreateAllTableList();
			}
		}

		/// <summary>
		/// Names are matched case-insensitively: both the stored names and the looked-up user name
		/// are upper-cased with the current culture.
		/// </summary>
		public string[] UserNamesToExclude
		{
			get { return m_userNamesToExclude; }

			set
			{
				m_userNamesToExclude = value;
				m_sortedUserNamesToExclude = GetSortedStringList(value);
			}
		}

		public string[] UserNamesToPass
		{
			get { return m_userNamesToPass; }

			set
			{
				m_userNamesToPass = value;
				// An empty array is kept as an empty sorted list rather than null, so
				// PassedByFilterWithZeroCountTest rejects every known user. For example, after
				// UserNamesToPass = new string[0] only transactions with an unknown user can pass,
				// and then only if PassUnknownUsers is true.
				m_sortedUserNamesToPass = (value != null && value.Length == 0) ? new SortedList<string, object>() : GetSortedStringList(value);
			}
		}

		/// <summary>
		/// Same pattern as SystemTableIdsToPass for user tables: null admits all known user tables,
		/// an empty array rejects them all, and setting recomputes the combined list.
		/// </summary>
		public int[] UserTableIdsToPass
		{
			get { return m_userTableIdsToPass; }

			set
			{
				m_userTableIdsToPass = value;
				m_sortedUserTableIdsToPass = GetSortedList(m_userTableIdsToPass);
				
                CreateAllTableList();
			}
		}

		/// <summary>
		/// Ids here are removed from the combined pass list and are checked in PassesAllFilters
		/// against the mapped table id, before any pass list is consulted.
		/// </summary>
		public int[] TableIdsToExclude
		{
			get { return m_tableIdsToExclude; }

			set
			{
				m_tableIdsToExclude = value;
				m_sortedTableIdsToExclude = GetSortedList(m_tableIdsToExclude);
				
                CreateAllTableList();
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Rebuilds the NonSerialized state: fresh statistics, empty verdict caches, a new row
		/// visitor and the database link. It must run after deserialization and before any Passes
		/// call. m_cachedTables is left as it is, and GetTable fills it on first use whenever it is
		/// null.
		/// </summary>
		public void CreateNonSerializableObjects(Database db)
		{
			m_statistics = new Statistics();
			m_transactionStatesCache = new ObjectCache<TransactionId, bool>(TransactionStatesCacheSize);
			m_tableStatesCache = new ObjectCache<int, bool>(TableStatesCacheSize);

			m_rowFilterVisitor = new RowFilterVisitor(this);

			m_database = db;
		}

		/// <summary>
		/// Lazy iterator: nothing is filtered until the caller enumerates, and each item pulled
		/// runs the full Passes check and updates the statistics. The caller keeps ownership of the
		/// source enumerator.
		/// </summary>
		public IEnumerator<ILogOperation> GetFilteredEnumerator(IEnumerator<ILogOperation> enumerator)
		{
			while (enumerator.MoveNext())
			{
				ILogOperation item = enumerator.Current;

				if (Passes(item))
					yield return item;
			}
		}

		/// <summary>
		/// Wraps the lazy iterator for places that need an IEnumerable; filtering still happens
		/// only as items are consumed.
		/// </summary>
		public IEnumerable<ILogOperation> GetFilteredOperations(IEnumerator<ILogOperation> enumerator)
		{
			return new EnumeratorToEnumerable<ILogOperation>(GetFilteredEnumerator(enumerator));
		}

		/// <summary>
		/// Writes the active configuration to the log, one line per setting or list entry. Relative
		/// time ranges are reported as hour counts, while Custom and Everything print the resolved
		/// begin and end bounds.
		/// </summary>
		public void LogState()
		{
			Logger.Info("Filter information");

			switch (BeginTimeRangeType)
			{
				case TimeRange.TimeSpanToLastOperation:
					Logger.Info("\tLast {0} hours", DeltaTimeSpan.TotalHours);
					break;

				case TimeRange.TimeSpanFromFirstOperation:
					Logger.Info("\tFirst {0} hours", DeltaTimeSpan.TotalHours);
					break;

				default:
					Logger.Info("\tBegin time range: {0} - {1}", BeginTimeRangeFrom, BeginTimeRangeTo);
					Logger.Info("\tEnd time range: {0} - {1}", EndTimeRangeFrom, EndTimeRangeTo);
					break;
			}

			// Duration bounds are reported only when either one differs from its permissive
			// default.
			if (MinDurationToPass != TimeSpan.MinValue || MaxDurationToPass != TimeSpan.MaxValue)
			{
				Logger.Info("\tTransaction duration range: {0} - {1} ", MinDurationToPass, MaxDurationToPass);
			}

			if (IsEmpty(StatesToPass))
			{
				Logger.Info("\tPass all transaction states.");
			}
			else
			{
				Logger.Info("\tTransaction states:");

				foreach (TransactionState state in StatesToPass)
				{
					Logger.Info("\t\t{0}", state);
				}
			}

			if (OperationRangeFrom != Lsn.Zero)
			{
				Logger.Info("\tMin operation to pass: {0}", OperationRangeFrom);
			}

			if (OperationRangeTo != Lsn.Zero)
			{
				Logger.Info("\tMax operation to pass: {0}", OperationRangeTo);
			}

			// Mask All and mask 0 each get one summary line; otherwise each value returned by
			// ConvertFlagsToValues is listed, with None skipped.
			if (m_dmlOperationsToPass == DmlOperationType.All)
			{
				Logger.Info("\tPass all DML operations.");
			}
			else if (m_dmlOperationsToPass == 0)
			{
				Logger.Info("\tPass no DML operations.");
			}
			else
			{
				Logger.Info("\tDML Operations:");
				foreach (DmlOperationType operation in OperationTypesToPass)
				{
					if (operation != DmlOperationType.None)
						Logger.Info("\t\t{0}", operation);
				}
			}            

            if (m_ddlOperationsToPass == DdlOperationTypes.All)
            {
                Logger.Info("\tPass all DDL operations.");
            }
            else if (m_ddlOperationsToPass == DdlOperationTypes.None)
            {
                Logger.Info("\tPass no DDL operations.");
            }
            else
            {
                Logger.Info("\tDDL Operations:");
                foreach (DdlOperationTypes operation in DdlOperationTypesToPass)
                {
                    if (operation != DdlOperationTypes.None)
                        Logger.Info("\t\t{0}", operation);
                }
            }
            
			Logger.Info("\tPass unknown tables: {0}", PassUnknownTables.ToString());
            Logger.Info("\tPass system tables: {0}", PassSystemTables.ToString());
            Logger.Info("\tPass user tables: {0}", PassUserTables.ToString());

			// m_tableIdsToPass is the combined user and system list built by CreateAllTableList;
			// it feeds only this report, not the filtering itself.
			if (IsEmpty(m_tableIdsToPass) && IsEmpty(m_tableIdsToExclude))
			{
				Logger.Info("\tPass all tables.");
			}
			else
			{
				if (IsEmpty(m_tableIdsToPass) == false)
				{
					Logger.Info("\tTable Ids to Pass:");

					foreach (int id in m_tableIdsToPass)
					{
						Logger.Info("\t\t{0}", id);
					}
				}

				if (IsEmpty(m_tableIdsToExclude) == false)
				{
					Logger.Info("\tTable Ids to Exclude:");
			
					foreach (int id in m_tableIdsToExclude)
					{
						Logger.Info("\t\t{0}", id);
					}
				}
			}

			Logger.Info("\tPass unknown users: {0}", PassUnknownUsers.ToString());

			// Null and empty mean opposite things for user names: null passes all users and an
			// empty array passes none, matching the zero-count test in PassesAllFilters.
			if (IsEmpty(UserNamesToPass))
			{
				if (UserNamesToPass == null)
				{
					Logger.Info("\tPass all users.");
				}
				else
				{
					Logger.Info("\tPass no users.");
				}
			}
			else
			{
				Logger.Info("\tUsers:");
				foreach (string name in UserNamesToPass)
				{
					Logger.Info("\t\t{0}", name);
				}
			}

			if (IsEmpty(UserNamesToExclude) == false)
			{
				if (UserNamesToExclude != null)
				{
					Logger.Info("\tUsers to exclude:");
					foreach (string name in UserNamesToExclude)
					{
						Logger.Info("\t\t{0}", name);
					}
				}
			}

			if (IsEmpty(DescriptionsToPass) && IsEmpty(DescriptionsToExclude))
			{
				Logger.Info("\tPass all transaction descriptions.");
			}
			else
			{
				if (IsEmpty(DescriptionsToPass) == false)
				{
					Logger.Info("\tTransaction descriptions to pass:");

					foreach (string description in DescriptionsToPass)
					{
						Logger.Info("\t\t{0}", description);
					}
				}

				if (IsEmpty(DescriptionsToExclude) == false)
				{
					Logger.Info("\tTransaction descriptions to exclude:");
					
					foreach (string description in DescriptionsToExclude)
					{
						Logger.Info("\t\t{0}", description);
					}
				}
			}

			if (IsEmpty(SpidsToPass))
			{
				Logger.Info("\tPass all Spids.");
			}
			else
			{
				Logger.Info("\tSpids:");

				foreach (short spid in SpidsToPass)
				{
					Logger.Info("\t\t{0}", spid);
				}
			}

			// Field filters are logged only when comparers exist. Rendering needs table and column
			// metadata from the database, and any exception there is swallowed so that whatever
			// text was built, possibly partial, is still logged.
			if (IsEmpty(FieldComparerItemsToPass) == false)
			{
				Logger.Info("\tField filters:");
                Logger.Info("\tPass invalid rows: {0}", PassInvalidRows);

				foreach (FieldComparer item in FieldComparerItemsToPass)
				{
					StringBuilder output = new StringBuilder();
					output.Append("\t\t");
					
                    try
                    {
					    LogFieldComparer(output, item, true);
                    }
                    catch { } // maybe no public database metadata
					Logger.Info(output.ToString());
				}
			}
		}

		/// <summary>
		/// Each group of counters is logged only when its analyzed count is non-zero, and each
		/// exclusion count only when non-zero. Transactions are counted on every Passes call, cache
		/// hits included, while tables are counted only on cache misses.
		/// </summary>
		public void LogStatistics()
		{
			Logger.Info("Filtering statistics including possible duplicates:");

			if (m_statistics.m_operationsAnalyzed > 0)
			{
				Logger.Info("\tOperations analyzed: {0}", m_statistics.m_operationsAnalyzed);
				Logger.Info("\tOperations passed: {0}", m_statistics.m_operationsPassed);
				LogStatisticsValue("\tOperations excluded due to begin operations range filter: {0}", m_statistics.m_beginOperationsRangeExcluded);
				LogStatisticsValue("\tOperations excluded due to end operations range filter: {0}", m_statistics.m_endOperationsRangeExcluded);
			}

			if (m_statistics.m_transactionsAnalyzed > 0)
			{
				Logger.Info("\tTransactions analyzed: {0}", m_statistics.m_transactionsAnalyzed);
				Logger.Info("\tTransactions passed: {0}", m_statistics.m_transactionsPassed);
				LogStatisticsValue("\tTransactions excluded due to begin time range: {0}", m_statistics.m_beginTimeRangeExcluded);
				LogStatisticsValue("\tTransactions excluded due to end time range: {0}", m_statistics.m_endTimeRangeExcluded);
				LogStatisticsValue("\tTransactions excluded due to transaction state filter: {0}", m_statistics.m_stateExcluded);
				LogStatisticsValue("\tTransactions excluded due to user name filter: {0}", m_statistics.m_userNameExcluded);
				LogStatisticsValue("\tTransactions excluded due to unknown user filter: {0}", m_statistics.m_unknownUserExcluded);
				LogStatisticsValue("\tTransactions excluded due to description filter: {0}", m_statistics.m_descriptionExcluded);
				LogStatisticsValue("\tTransactions excluded due to transaction duration filter: {0}", m_statistics.m_durationExcluded);
				LogStatisticsValue("\tTransactions excluded due to SPIDs filter: {0}", m_statistics.m_spidsExcluded);
			}

			if (m_statistics.m_dmlOperationsAnalyzed > 0)
			{
				Logger.Info("\tDML operations analyzed: {0}", m_statistics.m_dmlOperationsAnalyzed);
				Logger.Info("\tDML operations passed: {0}", m_statistics.m_dmlOperationsPassed);
				LogStatisticsValue("\tDML operations excluded due to operation type filter: {0}", m_statistics.m_dmlTypeExcluded);
			}

			if (m_statistics.m_tablesAnalyzed > 0)
			{
				Logger.Info("\tTables analyzed: {0}", m_statistics.m_tablesAnalyzed);
				Logger.Info("\tTables passed: {0}", m_statistics.m_tablesPassed);
				LogStatisticsValue("\tTables excluded due to unknown tables filter: {0}", m_statistics.m_unknownTableExcluded);
				LogStatisticsValue("\tTables excluded due to table IDs filter: {0}", m_statistics.m_tableIdExcluded);
				LogStatisticsValue("\tTables excluded due to system tables filter: {0}", m_statistics.m_systemTableExcluded);
				LogStatisticsValue("\tTables excluded due to user tables filter: {0}", m_statistics.m_userTableExcluded);
			}

			if (m_statistics.m_rowsAnalyzed > 0)
			{
				Logger.Info("\tRows analyzed: {0}", m_statistics.m_rowsAnalyzed);
				Logger.Info("\tRows passed: {0}", m_statistics.m_rowsPassed);
				LogStatisticsValue("\tRows excluded due to invalid row filter: {0}", m_statistics.m_invalidRowExcluded);
				LogStatisticsValue("\tRows excluded due to field operation chaining filter: {0}", m_statistics.m_fieldOperationChainingExcluded);
			}

			if (m_statistics.m_fieldsAnalyzed > 0)
			{
				Logger.Info("\tFields analyzed: {0}", m_statistics.m_fieldsAnalyzed);
				Logger.Info("\tFields passed: {0}", m_statistics.m_fieldsPassed);
				LogStatisticsValue("\tFields excluded due to field comparison filter: {0}", m_statistics.m_fieldComparisonExcluded);
			}

            // The DDL group is gated on the passed count rather than the analyzed count, so it
            // stays silent when no DDL operation passed.
            if (m_statistics.m_ddlOperationsPassed > 0)
            {
                Logger.Info("\tDDL operations analyzed: {0}", m_statistics.m_ddlOperationsAnalyzed);
                Logger.Info("\tDDL operations passed: {0}", m_statistics.m_ddlOperationsPassed);
                LogStatisticsValue("\tDDL operations excluded due to operation type filter: {0}", m_statistics.m_ddlTypeExcluded);
            }
		}

        /// <summary>
        /// Entry point for one log operation: counts it, rejects null and out-of-range LSNs, then
        /// sends DML and DDL operations to their overloads. Any other operation type keeps result
        /// false and is dropped. Only the top-level pass count is kept here; the reason for a
        /// rejection is counted by whichever check rejected it.
        /// </summary>
        public bool Passes(ILogOperation operation)
        {
            Interlocked.Increment(ref m_statistics.m_operationsAnalyzed);

            if (operation == null)
                return false;

            if (!PassesOperationsRange(operation))
                return false;

            bool result = false;

            DmlLogOperation dmlOperation = operation as DmlLogOperation;
            if (dmlOperation != null)
            {
                result = Passes(dmlOperation);
            }
            else
            {
                DdlLogOperation ddlOperation = operation as DdlLogOperation;
                if (ddlOperation != null)
                    result = Passes(ddlOperation);
            }

            if (result)
                Interlocked.Increment(ref m_statistics.m_operationsPassed);

            return result;
        }

        /// <summary>
        /// Only transactions of type TransactionLogBackup are evaluated; every other type is
        /// rejected without touching the cache or any exclusion counter. The verdict for an id is
        /// cached, so later operations of the same transaction reuse it and do not increment
        /// m_transactionsPassed again.
        /// </summary>
        public bool Passes(Transaction transaction)
        {
            Interlocked.Increment(ref m_statistics.m_transactionsAnalyzed);
            if (transaction == null)
                return false;

            if (transaction.Type != TransactionType.TransactionLogBackup)
                return false;
            
            bool passes;
            if (m_transactionStatesCache.Query(transaction.Id, out passes))
                return passes;

            passes = PassesAllFilters(transaction);
            m_transactionStatesCache.Add(transaction.Id, passes);

            return passes;
        }

        /// <summary>
        /// Cached by table id. m_tablesAnalyzed is incremented only on a cache miss, after the
        /// filters have run, so it counts evaluations rather than calls.
        /// </summary>
        public bool Passes(ITable table)
        {
            if (table == null)
                return false;

            bool result;
            if (m_tableStatesCache.Query(table.Id, out result))
                return result;

			result = PassesAllFilters(table);
            m_tableStatesCache.Add(table.Id, result);
			Interlocked.Increment(ref m_statistics.m_tablesAnalyzed);

			return result;
        }

        /// <summary>
        /// Evaluates the field comparers that belong to this row's table, chaining their results
        /// left to right. Comparers for other tables are skipped, so a row whose table has no
        /// comparer keeps result true and passes. The loop needs FieldComparerItemsToPass to be
        /// non-null; the visitor only reaches here after PassesRows has checked that.
        /// </summary>
        public bool Passes(IRow row)
        {
            Interlocked.Increment(ref m_statistics.m_rowsAnalyzed);

            if (row == null)
                return false;

            // check for Invalid rows
            if (PassInvalidRows == false && row.IsValid == false)
            {
				Interlocked.Increment(ref m_statistics.m_invalidRowExcluded);
                return false;
            }

			// now check each comparison filter in FieldComparerItemsToPass array for the Table ID
			// if match then check row fields for matching Column
			// then logically string the equations together
			bool result = true;
			bool firstItem = true;
			foreach (FieldComparer comparer in FieldComparerItemsToPass)
			{
				if (comparer.Table != row.Table.Id)
					continue;

				// this is an optimization for chaining
				// if the 1st one failed for an AND then don't need to check anymore
				// if there is one other item and it is an OR but result is false then don't bother to check anymore
				if (firstItem == false)
				{
                    // Example with comparers A, B (And) and C (Or): if A is false the loop stops
                    // at B and C is never evaluated; if A is true and B false, C is evaluated and
                    // the result becomes C's value.
                    if ((comparer.LogicalOp == DmlFilterFieldLogicalOperator.And && result == false) ||
                        ((comparer.LogicalOp == DmlFilterFieldLogicalOperator.Or) && result == true))
					{
						break;
					}
				}

				bool fieldResult = PassesFieldComparer(row, comparer);
					
				if (firstItem)
				{
					result = fieldResult;
				}
				else
				{
					if (comparer.LogicalOp == DmlFilterFieldLogicalOperator.Or)
					{
						result = result | fieldResult;
					}
					else
					{
						result = result & fieldResult;
					}
				}

				firstItem = false;
			}

			if (result == false)
			{
				Interlocked.Increment(ref m_statistics.m_fieldOperationChainingExcluded);
				return false;
			}
			else
			{
				Interlocked.Increment(ref m_statistics.m_rowsPassed);
				return true;
			}
        }

        /// <summary>
        /// Checks a DDL operation in order: type mask, owning transaction, then the affected table.
        /// Nested DML operations are only counted here, not filtered. An implementation that is not
        /// a DdlLogOperation throws LogException rather than returning false.
        /// </summary>
        public bool Passes(IDdlLogOperation operation)
        {
            Interlocked.Increment(ref m_statistics.m_ddlOperationsAnalyzed);

            DdlLogOperation ddlOperation = operation as DdlLogOperation;
            if (ddlOperation == null)
                throw new LogException("DDL operation object is of unexpected type.");

            if (ddlOperation.DmlOperations != null)
                Interlocked.Add(ref m_statistics.m_dmlInDdlAnalyzed, ddlOperation.DmlOperations.Count);                

            if (m_ddlOperationsToPass == DdlOperationTypes.None)
            {
                Interlocked.Increment(ref m_statistics.m_ddlTypeExcluded);
                return false;
            }

            // Every bit of the operation's type must be in the mask. Example: with mask
            // CreateTable|DropTable, a CreateTable operation passes the type check and an
            // AlterTable operation is excluded.
            if ((ddlOperation.OperationType & m_ddlOperationsToPass) != ddlOperation.OperationType)
            {
                Interlocked.Increment(ref m_statistics.m_ddlTypeExcluded);
                return false;
            }

            if (!(Passes(ddlOperation.Transaction)))
                return false;

            // The table is looked up by the affected object's qualified name first, falling back
            // to the parent object's name when that finds nothing.
            ITable table = GetTable(ddlOperation.AffectedObjectQualifiedName);
            if (table == null)
                table = GetTable(ddlOperation.ParentObjectQualifiedName);

            if (table == null)
            {
                // When no table is found, only the types listed in IsTableRelatedOperation are
                // blocked by PassUnknownTables; other DDL such as grants or checkpoints passes
                // regardless.
                if (IsTableRelatedOperation(ddlOperation) && !PassUnknownTables)
                    return false;
            }
            else
            {
                if (!(Passes(table)))
                    return false;
            }

			// Passing operations are counted overall and in the per-type slot chosen by
			// Statistics.GetDdlIndex.
			Interlocked.Increment(ref m_statistics.m_ddlOperationsPassed);
            m_statistics.UpdateDdlStats(ddlOperation.OperationType);
            return true;
        }

        /// <summary>
        /// Checks a DML operation in order: type mask, system-table rule, table, transaction, then
        /// rows, stopping at the first failure. The mask tests cost least, table and transaction
        /// verdicts can come from cache, and row and field comparison, the costliest step, runs
        /// last.
        /// </summary>
        public bool Passes(DmlLogOperation operation)
        {
            Interlocked.Increment(ref m_statistics.m_dmlOperationsAnalyzed);

            if (operation == null)
                return false;

            if (m_dmlOperationsToPass == DmlOperationType.None)
            {
                Interlocked.Increment(ref m_statistics.m_dmlTypeExcluded);
                return false;
            }

            if ((operation.OperationType & m_dmlOperationsToPass) != operation.OperationType)
            {
                Interlocked.Increment(ref m_statistics.m_dmlTypeExcluded);
                return false;
            }

            // A DML operation on a system table is rejected, and counted as a type exclusion,
            // whenever the DDL mask is not None.
            if (operation.Table.IsSystemTable && m_ddlOperationsToPass != DdlOperationTypes.None)
            {
                Interlocked.Increment(ref m_statistics.m_dmlTypeExcluded);
                return false;
            }

            if (!(Passes(operation.Table))) 
                return false;

			if (!(Passes(operation.Transaction)))
				return false;

			if (!(PassesRows(operation)))
				return false;

			Interlocked.Increment(ref m_statistics.m_dmlOperationsPassed);
			// Per-type pass counters; any type other than Delete, Insert or Update lands in
			// m_dmlUnknownPassed.
			switch (operation.OperationType)
			{
				case DmlOperationType.Delete:
					Interlocked.Increment(ref m_statistics.m_dmlDeletesPassed);
					break;

				case DmlOperationType.Insert:
					Interlocked.Increment(ref m_statistics.m_dmlInsertsPassed);
					break;

				case DmlOperationType.Update:
					Interlocked.Increment(ref m_statistics.m_dmlUpdatesPassed);
					break;

				default:
					Interlocked.Increment(ref m_statistics.m_dmlUnknownPassed);
					break;
			}
			return true;
        }

		/// <summary>
		/// Replaces the counter object rather than zeroing it, so a Statistics instance obtained
		/// earlier through FilterStatistics keeps its old totals.
		/// </summary>
		public void ResetStatistics()
		{
			m_statistics = new Statistics();
		}
		
		#endregion

		#region Helper Functions

		/// <summary>
		/// Expands a flag mask into the enum values it contains, skipping All. A value is included
		/// when all its bits are set in the mask, so composite members other than All can appear
		/// alongside their parts.
		/// </summary>
		private static DmlOperationType[] ConvertFlagsToValues(DmlOperationType flags)
		{
			List<DmlOperationType> dmlOperations = new List<DmlOperationType>();
			foreach (DmlOperationType operationType in Enum.GetValues(typeof(DmlOperationType)))
			{
				if (operationType != DmlOperationType.All && 
					(flags & operationType) == operationType)
				{
					dmlOperations.Add(operationType);
				}
			}

			return dmlOperations.ToArray();
		}

        private static DdlOperationTypes[] ConvertFlagsToValues(DdlOperationTypes flags)
        {
            List<DdlOperationTypes> ddlOperations = new List<DdlOperationTypes>();
            foreach (DdlOperationTypes operationType in Enum.GetValues(typeof(DdlOperationTypes)))
            {
                if (operationType != DdlOperationTypes.All &&
                    (flags & operationType) == operationType)
                {
                    ddlOperations.Add(operationType);
                }
            }
            return ddlOperations.ToArray();
        }

        /// <summary>
        /// ORs the values into one mask. Null means no restriction and returns All; an empty
        /// sequence returns None, which makes Passes reject every DML operation.
        /// </summary>
        private static DmlOperationType ConvertValuesToFlags(IEnumerable<DmlOperationType> values)
        {
            if (values == null)
                return DmlOperationType.All;

            DmlOperationType flags = DmlOperationType.None;
            foreach (DmlOperationType operationType in values)
            {
                flags |= operationType;
            }
            return flags;
        }
        
        private static DdlOperationTypes ConvertValuesToFlags(IEnumerable<DdlOperationTypes> values)
        {
            if (values == null)
                return DdlOperationTypes.All;

            DdlOperationTypes flags = DdlOperationTypes.None;
            foreach (DdlOperationTypes operationType in values)
            {
                flags |= operationType;
            }
            return flags;
        }

		/// <summary>
		/// Returns true and bumps the counter when the value is in a non-empty exclusion list; a
		/// null or empty list excludes nothing.
		/// </summary>
		private static bool ExcludedByFilter<TValueType>(SortedList<TValueType, object> sortedListToExclude, TValueType value, ref int excludeStatsCounter)
		{
            if (sortedListToExclude != null && sortedListToExclude.Count != 0 && sortedListToExclude.ContainsKey(value))
            {
                Interlocked.Increment(ref excludeStatsCounter);
                return true;
            }

            return false;
		}

		/// <summary>
		/// String version: the value is upper-cased with the current culture to match keys built by
		/// GetSortedStringList, so 'Admin' and 'ADMIN' are treated alike.
		/// </summary>
		private static bool ExcludedByFilter(SortedList<string, object> sortedListToExclude, string value, ref int excludeStatsCounter)
		{
            if (sortedListToExclude == null || sortedListToExclude.Count == 0)
                return false;

            string valueToLookFor = value.ToUpper(CultureInfo.CurrentCulture);
            if (sortedListToExclude.ContainsKey(valueToLookFor))
            {
                Interlocked.Increment(ref excludeStatsCounter);
                return true;
            }

            return false;
		}

        /// <summary>
        /// Generate the comparison value for a field by parsing the string.
        /// </summary>
        /// <param name="type"> Field type enumeration. </param>
        /// <param name="comparisonItem"> Field to base the comparison on. </param>
        static private void GenerateComparisonValue(DatabaseFieldType type, FieldComparer comparisonItem)
        {
            if (comparisonItem == null)
                return;

            // only generate once
            if (comparisonItem.HasBeenInitialized)
                return;

            // Equal with UseRegex needs a compiled pattern instead of a parsed value, so it
            // branches off and the parsing below never runs for such comparers.
            if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.Equal && comparisonItem.UseRegex == true)
            {
                GenerateRegexObject(type, comparisonItem);
                return;
            }
            
            // need to generate other comparison
            try
            {
                // Turns the filter text into something comparable with the column's field values:
                // numbers, dates and GUIDs become the matching Sql or CLR type, text types keep
                // the string, and binary-like types fill ComparableByteArray through
                // HexStringToByteArray.
                switch (type)
                {
                    case (DatabaseFieldType.Bigint):
                    {
                        comparisonItem.ComparableValue = Int64.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
                        break;
                    }
                    case (DatabaseFieldType.Binary):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.Bit):
                    {
                        comparisonItem.ComparableValue = Boolean.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.Char):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.Date):
                    {
                        comparisonItem.ComparableValue = DateTime.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
                        break;
                    }
                    case (DatabaseFieldType.DateTime):
                    {
                        comparisonItem.ComparableValue = SqlDateTime.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.DateTimeN):
                    {
                        comparisonItem.ComparableValue = DateTime.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
                        break;
                    }
                    case (DatabaseFieldType.DatetimeOffset):
                    {
                        comparisonItem.ComparableValue = DateTimeOffset.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
                        break;
                    }
                    case (DatabaseFieldType.Decimal):
                    {
                        comparisonItem.ComparableValue = SqlDecimal.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.Float):
                    {
                        comparisonItem.ComparableValue = SqlDouble.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.Geography):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.Geometry):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.HierarchyId):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.Image):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.Int):
                    {
                        comparisonItem.ComparableValue = SqlInt32.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.Money):
                    {
                        comparisonItem.ComparableValue = SqlMoney.Parse(comparisonItem.Value);
                            break;
                    }
                    case (DatabaseFieldType.NChar):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.NText):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.Numeric):
                    {
                        comparisonItem.ComparableValue = SqlDecimal.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.NVarChar):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.Real):
                    {
                        comparisonItem.ComparableValue = SqlSingle.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.SmallDateTime):
                    {
                        comparisonItem.ComparableValue = SqlDateTime.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.SmallInt):
                    {
                        comparisonItem.ComparableValue = SqlInt16.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.SmallMoney):
                    {
                        comparisonItem.ComparableValue = SqlMoney.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.SQLVariant):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.Sysname):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.Text):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.Time):
                    {
                        comparisonItem.ComparableValue = TimeSpan.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.Timestamp):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.TinyInt):
                    {
                        comparisonItem.ComparableValue = SqlByte.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.UniqueIdentifier):
                    {
                        comparisonItem.ComparableValue = SqlGuid.Parse(comparisonItem.Value);
                        break;
                    }
                    case (DatabaseFieldType.UserDefinedType):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.VarBinary):
                    {
					    HexStringToByteArray(comparisonItem);
                        break;
                    }
                    case (DatabaseFieldType.VarChar):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.Xml):
                    {
                        comparisonItem.ComparableValue = comparisonItem.Value;
                        break;
                    }
                    case (DatabaseFieldType.None):
                    {
						break;
                    }
                }
            }
            catch(Exception ex) 
            {
                // A parse failure leaves ComparableValue null and is logged; HasBeenInitialized is
                // still set below, so the parse is not retried and Passes(IField) then lets such
                // fields through.
                comparisonItem.ComparableValue = null;
                Logger.Exception(ex);
            }

            comparisonItem.HasBeenInitialized = true;
        }

        /// <summary>
        /// Create the regex object depending on data type.
        /// </summary>
        /// <param name="type"> Field type enumeration. </param>
        /// <param name="comparisonItem"> Field to base the comparison on. </param>
        static private void GenerateRegexObject(DatabaseFieldType type, FieldComparer comparisonItem)
        {
            switch (type)
            {
                // types without letter case
                case (DatabaseFieldType.Bigint):
                case (DatabaseFieldType.Binary):
                case (DatabaseFieldType.Bit):
                case (DatabaseFieldType.Date):
                case (DatabaseFieldType.DateTime):
                case (DatabaseFieldType.DateTimeN):
                case (DatabaseFieldType.DatetimeOffset):
                case (DatabaseFieldType.Decimal):
                case (DatabaseFieldType.Float):
                case (DatabaseFieldType.Geography):
                case (DatabaseFieldType.Geometry):
                case (DatabaseFieldType.HierarchyId):
                case (DatabaseFieldType.Image):
                case (DatabaseFieldType.Int):
                case (DatabaseFieldType.Money):
                case (DatabaseFieldType.Numeric):
                case (DatabaseFieldType.Real):
                case (DatabaseFieldType.SmallDateTime):
                case (DatabaseFieldType.SmallInt):
                case (DatabaseFieldType.SmallMoney):
                case (DatabaseFieldType.SQLVariant):
                case (DatabaseFieldType.Time):
                case (DatabaseFieldType.Timestamp):
                case (DatabaseFieldType.TinyInt):
                case (DatabaseFieldType.UniqueIdentifier):
                case (DatabaseFieldType.UserDefinedType):
                case (DatabaseFieldType.VarBinary):
                {
                    // Types without letter case are matched ignoring case, so a pattern's letter
                    // case does not matter against their text or hex rendering.
                    comparisonItem.MatchCase = false;
                    break;
                }
            }

            switch (comparisonItem.ComparisonOp)
            {
                case DmlFilterFieldComparisonOperator.Equal:
                {
					// The regex is built only once per comparer; MatchCase decides whether
					// IgnoreCase is set.
					if (comparisonItem.Regex == null && comparisonItem.UseRegex == true)
					{
						if (comparisonItem.MatchCase == true)
						{
							comparisonItem.Regex = new Regex(comparisonItem.Value);
						}
						else
						{
							comparisonItem.Regex = new Regex(comparisonItem.Value, RegexOptions.IgnoreCase);
						}
					}
					break;
                }

				case DmlFilterFieldComparisonOperator.Like:
                {
                    string comparisonValue = comparisonItem.Value;
					
					// Translates SQL LIKE wildcards, % into .* and _ into a single-character dot,
					// so 'ab%c_' becomes 'ab.*c.'. The pattern is not anchored, and other regex
					// metacharacters in the value keep their regex meaning.
					comparisonValue = Regex.Replace(comparisonValue, "%", ".*");
					comparisonValue = Regex.Replace(comparisonValue, "_", ".");
					if (comparisonItem.MatchCase == true)
					{
						comparisonItem.Regex = new Regex(comparisonValue);
					}
					else
					{
						comparisonItem.Regex = new Regex(comparisonValue, RegexOptions.IgnoreCase);
					}
					break;
				}
				
				default:
				{
					break;
				}
            }
            
            comparisonItem.HasBeenInitialized = true;
        }

		/// <summary>
		/// Renders an operator for LogFieldComparer; any operator not listed renders as an empty
		/// string.
		/// </summary>
		private static string GetComparisonOperatorString(DmlFilterFieldComparisonOperator comparisonOperator)
		{
			switch (comparisonOperator)
			{
                case DmlFilterFieldComparisonOperator.Equal:
					return "=";

                case DmlFilterFieldComparisonOperator.GreaterThan:
					return ">";

                case DmlFilterFieldComparisonOperator.GreaterThanOrEqual:
					return ">=";

                case DmlFilterFieldComparisonOperator.IsNull:
					return "IS NULL";

                case DmlFilterFieldComparisonOperator.LessThan:
					return "<";

                case DmlFilterFieldComparisonOperator.LessThanOrEqual:
					return "<=";

                case DmlFilterFieldComparisonOperator.Like:
					return "LIKE";

                case DmlFilterFieldComparisonOperator.NotEqual:
					return "<>";

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Builds a duplicate-free lookup keyed by the items; the object values are unused
		/// placeholders. Null stays null, but an empty array gives an empty list, which the
		/// zero-count helpers treat as pass-nothing and PassedByFilter as pass-all.
		/// </summary>
		private static SortedList<ItemType, object> GetSortedList<ItemType>(ItemType[] items)
		{
			if (items == null)
				return null;

			SortedList<ItemType, object> sortedList = new SortedList<ItemType, object>();

			foreach (ItemType item in items)
			{
				if (!sortedList.ContainsKey(item))
				{
					sortedList.Add(item, null);
				}
			}

			return sortedList;
		}

		/// <summary>
		/// Same as GetSortedList for strings, upper-casing each entry with the current culture so
		/// lookups can be case-insensitive; 'abc' and 'ABC' collapse into one key.
		/// </summary>
		private static SortedList<string, object> GetSortedStringList(IEnumerable<string> items)
		{
			if (items == null)
				return null;

			SortedList<string, object> sortedList = new SortedList<string, object>();

			foreach (string item in items)
			{
				string upperString = item.ToUpper(CultureInfo.CurrentCulture);

				if (!sortedList.ContainsKey(upperString))
				{
					sortedList.Add(upperString, null);
				}
			}

            // An empty or null input returns null, so an empty name or description list behaves
            // like "no filter". UserNamesToPass keeps an empty list itself for the zero-count test.
            if (sortedList.Count > 0)
                return sortedList;
            else
                return null;
		}

		/// <summary>
		/// Reads the filter value as pairs of hex digits, one byte per pair: '0A1B' gives {0x0A,
		/// 0x1B}. An odd-length value makes Substring throw on the last pair, which
		/// GenerateComparisonValue catches and logs.
		/// </summary>
		private static void HexStringToByteArray(FieldComparer comparisonItem)
		{
			int NumberChars = comparisonItem.Value.Length;
			byte[] bytes = new byte[NumberChars / 2];
			for (int i = 0; i < NumberChars; i += 2)
			{
				bytes[i / 2] = Convert.ToByte(
					comparisonItem.Value.Substring(i, 2), 16);
			}

			comparisonItem.ComparableByteArray = bytes;
		}

		private static bool IsEmpty<T>(ICollection<T> collection)
		{
			return (collection == null || collection.Count == 0);
		}

		/// <summary>
		/// DDL types that refer to a table-level object; only these are blocked by
		/// PassUnknownTables when no table can be resolved.
		/// </summary>
		private static bool IsTableRelatedOperation(DdlLogOperation ddlOperation)
		{
			return
				ddlOperation.OperationType == DdlOperationTypes.Alter ||
				ddlOperation.OperationType == DdlOperationTypes.Create ||
				ddlOperation.OperationType == DdlOperationTypes.Drop ||
				ddlOperation.OperationType == DdlOperationTypes.CreateView ||
				ddlOperation.OperationType == DdlOperationTypes.DropView ||
				ddlOperation.OperationType == DdlOperationTypes.CreateIndex ||
				ddlOperation.OperationType == DdlOperationTypes.DropIndex ||
				ddlOperation.OperationType == DdlOperationTypes.CreateDefault ||
				ddlOperation.OperationType == DdlOperationTypes.CreateRule ||
				ddlOperation.OperationType == DdlOperationTypes.CreateTable ||
				ddlOperation.OperationType == DdlOperationTypes.DropDefault ||
				ddlOperation.OperationType == DdlOperationTypes.DropRule ||
				ddlOperation.OperationType == DdlOperationTypes.DropTable;
		}

		private static void LogStatisticsValue(string message, long value)
		{
			if (value != 0)
			{
				Logger.Info(message, value);
			}
		}

		/// <summary>
		/// A null or empty pass list admits everything; otherwise the value must be present, and a
		/// miss increments the counter.
		/// </summary>
		private static bool PassedByFilter<TValueType>(SortedList<TValueType, object> sortedListToPass, TValueType value, ref int excludeStatsCounter)
		{
            if (sortedListToPass == null || sortedListToPass.Count == 0 || sortedListToPass.ContainsKey(value))
                return true;
            
            Interlocked.Increment(ref excludeStatsCounter);
            return false;
		}

		/// <summary>
		/// Case-insensitive string version, upper-casing the value with the current culture to
		/// match the stored keys.
		/// </summary>
		private static bool PassedByFilter(SortedList<string, object> sortedListToPass, string value, ref int excludeStatsCounter)
		{
			if (sortedListToPass == null || sortedListToPass.Count == 0)
				return true;

			string passValue = value.ToUpper(CultureInfo.CurrentCulture);
			if (sortedListToPass.ContainsKey(passValue))
			{
				return true;
			}
			Interlocked.Increment(ref excludeStatsCounter);
			return false;
		}

		// some filtering properties allow empty collections, but the filter should
		// pass nothing if the collection is empty
		private static bool PassedByFilterWithZeroCountTest<TValueType>(SortedList<TValueType, object> sortedListToPass, TValueType value, ref int excludeStatsCounter)
		{
			// Only a non-null empty list is rejected here; a null list falls through to
			// PassedByFilter and admits every value.
			if (sortedListToPass != null && sortedListToPass.Count == 0)
			{
				Interlocked.Increment(ref excludeStatsCounter);
				return false;
			}

			return PassedByFilter(sortedListToPass, value, ref excludeStatsCounter);
		}

		// some filtering properties allow empty collections, but the filter should
		// pass nothing if the collection is empty
		private static bool PassedByFilterWithZeroCountTest(SortedList<string, object> sortedListToPass, string value, ref int excludeStatsCounter)
		{
			if (sortedListToPass != null && sortedListToPass.Count == 0)
			{
				Interlocked.Increment(ref excludeStatsCounter);
				return false;
			}

			return PassedByFilter(sortedListToPass, value, ref excludeStatsCounter);
		}

		/// <summary>
		/// Renders bytes as hex text so regex filters can match binary-like fields.
		/// </summary>
		static private string ToHexString(byte[] data)
		{
            return Utility.ConvertBytesToHexString(data, data.Length, false);
		}

		private void AddDescriptionToExclude(string description)
		{
			if (m_descriptionsToExclude == null)
			{
				DescriptionsToExclude = new string[] { description };
				return;
			}

			string[] newDescriptionsToExclude = new string[m_descriptionsToExclude.Length + 1];
			m_descriptionsToExclude.CopyTo(newDescriptionsToExclude, 0);
			newDescriptionsToExclude[newDescriptionsToExclude.Length - 1] = description;
			DescriptionsToExclude = newDescriptionsToExclude;
		}

        /// <summary>
        /// Combines the user and system pass lists and removes excluded ids, for LogState only.
        /// Example: user {5, 7}, system {3} and exclude {7} give {5, 3}; an id present in both pass
        /// lists appears twice.
        /// </summary>
        private void CreateAllTableList()
        {
            List<int> tables = new List<int>();

            if (m_userTableIdsToPass != null)
            {
                tables.AddRange(m_userTableIdsToPass);
            }

            if (m_systemTableIdsToPass != null)
            {
                tables.AddRange(m_systemTableIdsToPass);
            }

            if (m_tableIdsToExclude != null)
            {
                m_tableIdsToPass = tables.Where(p => !m_tableIdsToExclude.Any(p2 => p2 == p)).ToArray();
            }
            else
            {
                m_tableIdsToPass = tables.ToArray();
            }
        }

        /// <summary>
        /// Resolves a qualified name through a name-to-table map built from the database on first
        /// use and then kept. Full names must be unique, since SortedList.Add throws on a duplicate
        /// key; lookups use the default string comparer, so they are case-sensitive, and an
        /// unmatched name gives null.
        /// </summary>
        private ITable GetTable(string fullName)
        {
            if (fullName == null)
                return null;

			if (m_cachedTables == null)
			{
				m_cachedTables = new SortedList<string, ITable>();
				foreach (ITable table in m_database.TablesCollection)
				{
					m_cachedTables.Add(table.FullName, table);
				}
			}


            ITable result = null;
			m_cachedTables.TryGetValue(fullName, out result);

            return result;
        }

		/// <summary>
		/// Resolves the lower bound for either time window. Example: for TimeSpanToLastOperation
		/// with LastTransactionEndTime 12:00 and DeltaTimeSpan 2 hours the bound is 10:00.
		/// TimeSpanFromFirstOperation falls through to the stored value, since only its upper bound
		/// is derived.
		/// </summary>
		private DateTime GetTimeFromTimeRange(TimeRange type, DateTime date)
		{
			switch (type)
			{
				case TimeRange.Everything:
					return DateTime.MinValue;

				case TimeRange.Custom:
					return date;
					
				case TimeRange.TimeSpanToLastOperation:
					return LastTransactionEndTime.Subtract(DeltaTimeSpan);

				case TimeRange.TimeSpanFromFirstOperation:
				default:
					return date;
			}
		}

        /// <summary>
        /// Appends a readable form of a comparer tree, recursing into Conditions. Nested conditions
        /// are prefixed with their logical operator and the chain is wrapped in parentheses, giving
        /// text such as '(T.c = 1 Or T.d = 2)'. Table names are looked up among user tables first,
        /// then system tables.
        /// </summary>
        private void LogFieldComparer(StringBuilder output, FieldComparer comparer, bool topLevelField)
        {
            if (topLevelField == false)
            {
                output.AppendFormat(CultureInfo.InvariantCulture,
                                    " {0} ",
                                    comparer.LogicalOp);
            }

            if (comparer.Conditions.Count > 0)
                output.Append("(");
            
            string tableName = string.Empty;
            
            // User tables
            foreach (TableName user in m_database.UserTableNames)
            {
                if (user.Id == comparer.Table)
                {
                    tableName = user.Name;
                    break;
                }
            }

            // if the table isn't a user table, look in system tables
            if (string.IsNullOrEmpty(tableName))
            {
                // Sys tables
                foreach (TableName sys in m_database.SystemTableNames)
                {
                    if (sys.Id == comparer.Table)
                    {
                        tableName = sys.Name;
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(tableName))
            {
                output.AppendFormat("Unknown table id: {0}", comparer.Table);
                return;
            }

            var columns = m_database.GetTableColumns(comparer.Table);
            // Comparer column ids are 1-based positions in the table's column list, hence the
            // minus one when indexing below.
            if (columns.Count < comparer.Column)
            {
                output.AppendFormat("Unknown column id: {0}", comparer.Column);
                return;
            }

            output.AppendFormat(CultureInfo.InvariantCulture,
                                "{0}.{1} {2} {3}",
                                tableName,
                                columns[(int) comparer.Column - 1].name,
                                GetComparisonOperatorString(comparer.ComparisonOp),
                                comparer.Value);

            // log sub chains
            if (comparer.Conditions.Count > 0)
            {
                foreach(FieldComparer subComparer in comparer.Conditions)
                {
                    LogFieldComparer(output, subComparer, false);
                }

                output.Append(")");
            }

            if (topLevelField && comparer.MatchCase)
            {
                output.Append(" Match Case");
            }
        }

		/// <summary>
		/// Records the outcome of one field comparison in the field counters and returns it
		/// unchanged.
		/// </summary>
		private bool LogOperatorPassed(bool passes)
		{
			if (!passes)
			{
				Interlocked.Increment(ref m_statistics.m_fieldComparisonExcluded);
				return false;
			}

			Interlocked.Increment(ref m_statistics.m_fieldsPassed);
			return true;
		}

		/// <summary>
		/// Compares one field against one comparer. A field of another table returns true, while a
		/// different column of the same table returns false so PassesFieldComparer keeps scanning
		/// the row for the right column. Nulls are settled before any parsing: a null field matches
		/// only IsNull, and IsNull fails on any non-null field. Fields whose comparison value could
		/// not be prepared return true, so an unparseable filter does not drop data.
		/// </summary>
		private bool Passes(IField field, FieldComparer comparisonItem)
		{
			Interlocked.Increment(ref m_statistics.m_fieldsAnalyzed);

			if (field == null)
			    return false;

			if (field.Column.TableOwnerId != comparisonItem.Table)
                return true;
			
	        // check the column and datatype
			if (field.Column.Id != comparisonItem.Column)
			    return false;
			
            if (field.IsNull)
            {
                if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.IsNull)
                    return true;
                
                return false;
            }
            else if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.IsNull)
                return false;

			int comparisonResult = 0;
            // The column's type id, cast to DatabaseFieldType, selects both how the filter text is
            // parsed and which comparison below is used.
            DatabaseFieldType columnType = (DatabaseFieldType)field.Column.TypeId;
			GenerateComparisonValue(columnType, comparisonItem);

			// need to use regular expressions on these string types
			if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.Equal && comparisonItem.UseRegex == true)
			{
				return PassesRegex(field, comparisonItem);
			}
			// for datatypes that only contain string characters it is best to
			// do a case sensitive or case insensitive comparison
			switch (columnType)
			{
				case (DatabaseFieldType.Char):
				case (DatabaseFieldType.NChar):
				case (DatabaseFieldType.NText):
				case (DatabaseFieldType.NVarChar):
				case (DatabaseFieldType.Sysname):
				case (DatabaseFieldType.Text):
				case (DatabaseFieldType.VarChar):
				case (DatabaseFieldType.Xml):
					// the filter may not be able to be initialized for parsing.
					// if that is the case return true so that the operation is
					// not filtered out.
					if (comparisonItem.ComparableValue == null)
						return true;
						
					return PassesStringCompare(field, comparisonItem);
			}

			// for datatypes that only contain binary characters it is best to
			// do a byte comparison
			switch (columnType)
			{
				case (DatabaseFieldType.Binary):
				case (DatabaseFieldType.Geography):
				case (DatabaseFieldType.Geometry):
				case (DatabaseFieldType.HierarchyId):
				case (DatabaseFieldType.Image):
				case (DatabaseFieldType.SQLVariant):
				case (DatabaseFieldType.UserDefinedType):
				case (DatabaseFieldType.VarBinary):
					// the filter may not be able to be initialized for parsing.
					// if that is the case return true so that the operation is
					// not filtered out.
					if (comparisonItem.ComparableByteArray == null)
						return true;

					return PassesHexCompare(field, comparisonItem);
			}

			// there are some datatypes that the library can't initialize
			// the actual data for but we can at least match on the column id
			// and the datatype.  If we can't get the data then return true
			// so that the operation isn't filtered out.
			if (comparisonItem.ComparableValue == null)
				return true;

            // Remaining scalar types compare the field's value with the parsed filter value
            // through IComparable, so the two need compatible types, for example SqlInt32 against
            // SqlInt32 for an Int column.
            comparisonResult = ((field.GetValue() as IComparable).CompareTo(comparisonItem.ComparableValue));
			return PassesOperator(comparisonResult, comparisonItem.ComparisonOp);
		}

		/// <summary>
		/// Table checks run from fixed rules to configured lists: reserved ids 99 and 0 are always
		/// dropped, then come the system, user and unknown-table switches, the exclusion list and
		/// finally the pass lists. An empty non-null system or user id array rejects that whole
		/// class of tables before any id lookup.
		/// </summary>
		private bool PassesAllFilters(ITable table)
		{
			// we don't care about the system views or structural tables
			// so skip them
            if (table.Id == DboAllocationId || table.Id == SystemTableZeroId)
	        {
	            Interlocked.Increment(ref m_statistics.m_tableIdExcluded);
		        return false;
	        }

            if (table.IsSystemTable)
            {
                if (PassSystemTables == false || (m_systemTableIdsToPass != null && m_systemTableIdsToPass.Length == 0))
                {
                    Interlocked.Increment(ref m_statistics.m_systemTableExcluded);
                    return false;
                }
            }
            else if (table.IsKnown)
            {
                if (PassUserTables == false || (m_userTableIdsToPass != null && m_userTableIdsToPass.Length == 0))
                {
                    Interlocked.Increment(ref m_statistics.m_userTableExcluded);
                    return false;
                }
            }

            if (PassUnknownTables == false && table.IsKnown == false)
            {
                Interlocked.Increment(ref m_statistics.m_unknownTableExcluded);
                return false;
            }
            
            // some tables have their metadata changed during the scan
            // optimization for heaps and BLOBs where the Table Id fits only the allocation unit
            int tableId = table.Id;
            // Ids are mapped through the database before the lists are consulted, so a list entry
            // matches whenever FindTableMapping maps the scanned id to it.
            if (m_database != null)
                tableId = m_database.FindTableMapping(tableId);

        	if (ExcludedByFilter(m_sortedTableIdsToExclude, tableId, ref m_statistics.m_tableIdExcluded))
            {
	            return false;
            }

            // unknown tables without a table mapping are not checked against the table ID lists
            if (table.IsKnown || tableId != table.Id)
            {
                // A known table, or an unknown one that mapped to another id, must appear in the
                // system or user pass list chosen by IsSystemTable; a null list admits it.
                if (table.IsSystemTable)
                {
                    if (PassedByFilterWithZeroCountTest(m_sortedSystemTableIdsToPass, tableId, ref m_statistics.m_tableIdExcluded) == false)
                        return false;
                }
                else if (PassedByFilterWithZeroCountTest(m_sortedUserTableIdsToPass, tableId, ref m_statistics.m_tableIdExcluded) == false)
                    return false;
            }

			Interlocked.Increment(ref m_statistics.m_tablesPassed);
            return true;
		}

		/// <summary>
		/// Applies the transaction filters in a fixed order and counts only the first reason for
		/// rejection. Time windows are half-open, [From, To), and apply only when the state is
		/// known. Example: with BeginTimeRangeTo 11:00, a transaction beginning exactly at 11:00 is
		/// excluded.
		/// </summary>
		private bool PassesAllFilters(Transaction trans)
		{
			// only compare begin and end times if the transaction state is known
			if (trans.State != TransactionState.Unknown)
			{
				if (trans.BeginTime < BeginTimeRangeFrom || trans.BeginTime >= BeginTimeRangeTo)
				{
					Interlocked.Increment(ref m_statistics.m_beginTimeRangeExcluded);
					return false;
				}
				
				// Running transactions have no end time yet, so only their begin time is checked.
				if (trans.State != TransactionState.Running)
				{
					if (trans.EndTime < EndTimeRangeFrom || trans.EndTime >= EndTimeRangeTo)
					{
						Interlocked.Increment(ref m_statistics.m_endTimeRangeExcluded);
						return false;
					}
				}
			}

			if (PassedByFilter(m_sortedStatesToPass, trans.State, ref m_statistics.m_stateExcluded) == false)
				return false;

			if (PassedByFilter(m_sortedSpidsToPass, trans.Spid, ref m_statistics.m_spidsExcluded) == false)
				return false;				
				
			// Known users go through the pass list, where an empty array rejects everyone, and
			// then the exclude list; unknown users are decided only by PassUnknownUsers.
			if (trans.UserIsKnown == true)
			{
				if (PassedByFilterWithZeroCountTest(m_sortedUserNamesToPass, trans.UserName, ref m_statistics.m_userNameExcluded) == false)
					return false;

				if (ExcludedByFilter(m_sortedUserNamesToExclude, trans.UserName, ref m_statistics.m_userNameExcluded) == true)
					return false;
			}
			else 
			{
				if (PassUnknownUsers == false)
				{
					Interlocked.Increment(ref m_statistics.m_unknownUserExcluded);
					return false;
				}
			}

			// running transactions won't have a duration specified
			if (trans.State != TransactionState.Running)
			{
				// Duration window is [MinDurationToPass, MaxDurationToPass): with Min 1 second and
				// Max 10 seconds, 1 second passes and 10 seconds is rejected.
				if (trans.Duration < MinDurationToPass || MaxDurationToPass <= trans.Duration)
				{
					Interlocked.Increment(ref m_statistics.m_durationExcluded);
					return false;
				}
			}

			// Descriptions are matched case-insensitively, first against the pass list and then
			// against the exclude list, so a description in both lists is rejected.
			if (PassedByFilter(m_sortedDescriptionsToPass, trans.Description, ref m_statistics.m_descriptionExcluded) == false)
				return false;

			if (ExcludedByFilter(m_sortedDescriptionsToExclude, trans.Description, ref m_statistics.m_descriptionExcluded))
				return false;

			Interlocked.Increment(ref m_statistics.m_transactionsPassed);
			switch (trans.State)
			{				
				case TransactionState.Aborted:
					Interlocked.Increment(ref m_statistics.m_abortedTransactionsPassed);
					break;

				case TransactionState.Committed:
					Interlocked.Increment(ref m_statistics.m_committedTransactionsPassed);
					break;

				case TransactionState.Running:
					Interlocked.Increment(ref m_statistics.m_runningTransactionsPassed);
					break;

				case TransactionState.Unknown:
					Interlocked.Increment(ref m_statistics.m_unknownTransactionsPassed);
					break;
			}
			return true;
		}

		/// <summary>
		/// Succeeds if any field of the row passes the comparer, then folds in nested conditions
		/// left to right. A false result stops at the next And condition and a true one at the next
		/// Or condition, skipping the rest. Example: base true with conditions (And false, Or true)
		/// gives true and false = false, then false or true = true.
		/// </summary>
		private bool PassesFieldComparer(IRow row, FieldComparer comparer)
		{
        	bool result = false;

            // pass any rows containing fields that do not match what we are filtering on.
	        foreach (Field field in row)
	        {
				if (Passes(field, comparer))
				{
					result = true;
					break;
				}
			}

            // evaluate all children
			bool chainResult = false;
				
			foreach (FieldComparer subComparer in comparer.Conditions)
			{
				// Found a failure in AND chain, no reason to keep looking
				if (result == false && subComparer.LogicalOp == DmlFilterFieldLogicalOperator.And)
					break;

				// Found a success in OR chain, no reason to keep looking
				if (result == true && subComparer.LogicalOp == DmlFilterFieldLogicalOperator.Or)
					break;

				chainResult = PassesFieldComparer(row, subComparer);
					
				// we store the result of the current item
				if (subComparer.LogicalOp == DmlFilterFieldLogicalOperator.Or)
				{
					result = result | chainResult;
				}
				else
				{
					result = result & chainResult;
				}
			}
            
			return result;
		}
		
		/// <summary>
		/// Orders binary values by length first and only then byte by byte, so {0xFF} sorts before
		/// {0x00, 0x00}. For equal lengths the first differing byte decides: field {01, 02} against
		/// filter {01, 03} gives -1, which passes LessThan. A stream that ends early also gives -1.
		/// </summary>
		private bool PassesHexCompare(IField field, FieldComparer comparisonItem)
		{
			if (comparisonItem.ComparableByteArray == null)
				return true;

			int comparisonResult = 0;
			byte[] b = new byte[1];
			using (BinaryStream stream = field.GetBinaryStream())
			{
				if (stream.Length < comparisonItem.ComparableByteArray.Length)
				{
					comparisonResult = -1;
				}
				else if (stream.Length > comparisonItem.ComparableByteArray.Length)
				{
					comparisonResult = 1;
				}
				else
				{
					for (int index = 0; index < comparisonItem.ComparableByteArray.Length; ++index)
					{
						if (stream.Read(b, 0, 1) > 0)
						{
							if (b[0] < comparisonItem.ComparableByteArray[index])
							{
								comparisonResult = -1;
								break;
							}
							if (b[0] > comparisonItem.ComparableByteArray[index])
							{
								comparisonResult = 1;
								break;
							}
						}
						else
						{
							comparisonResult = -1;
							break;
						}
					}
				}
			}

			return PassesOperator(comparisonResult, comparisonItem.ComparisonOp);
		}

		/// <summary>
		/// Lsn.Zero on either side leaves that side open. The lower bound is exclusive and the
		/// upper inclusive, so with both set an operation passes only if From &lt; LSN &lt;= To.
		/// </summary>
		private bool PassesOperationsRange(ILogOperation operation)
		{
			if (!OperationRangeFrom.IsZero && operation.Lsn <= OperationRangeFrom)
			{
				Interlocked.Increment(ref m_statistics.m_beginOperationsRangeExcluded);
				return false;
			}

			if (!OperationRangeTo.IsZero && operation.Lsn > OperationRangeTo)
			{
				Interlocked.Increment(ref m_statistics.m_endOperationsRangeExcluded);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Turns a three-way comparison result into the operator's verdict and records it in the
		/// field counters. Like is treated as equality because PassesStringCompare encodes a
		/// substring hit as 0. An unrecognized operator is logged and passes without being counted.
		/// </summary>
		private bool PassesOperator(int comparisonResult, DmlFilterFieldComparisonOperator comparisonOp)
		{
			bool result;
			
			switch (comparisonOp)
			{
                case DmlFilterFieldComparisonOperator.Equal:
				{
					result = (comparisonResult == 0);
					break;
				}
				
                case DmlFilterFieldComparisonOperator.NotEqual:
				{
					result = (comparisonResult != 0);
					break;
				}

				case DmlFilterFieldComparisonOperator.GreaterThan:
				{
					result = (comparisonResult > 0);
					break;
				}
				
                case DmlFilterFieldComparisonOperator.LessThan:
				{
					result = (comparisonResult < 0);
					break;
				}
				
                case DmlFilterFieldComparisonOperator.GreaterThanOrEqual:
				{
					result = (comparisonResult >= 0);
					break;
				}
				
                case DmlFilterFieldComparisonOperator.LessThanOrEqual:
				{
					result = (comparisonResult <= 0);
					break;
				}
				
                case DmlFilterFieldComparisonOperator.Like:
				{
					// the regex match will have matched afterwards so
                    // if it has only passed here then we have a match
					result = (comparisonResult == 0);
					break;
				}
				
				default:
				{
					Logger.Error("Unknown comparison operator: {0}", comparisonOp);
					return true;
				}
			}

			return LogOperatorPassed(result);
		}
		
		/// <summary>
		/// Matches the compiled regex against a text form of the field: listed scalar types use the
		/// field's ToString, single-byte text types decode as ASCII, Unicode text and XML as
		/// UTF-16, and anything else becomes hex. A missing regex lets the field pass.
		/// </summary>
		private bool PassesRegex(IField field, FieldComparer comparisonItem)
		{
			if (comparisonItem.Regex == null)
				return true;

			string fieldValue;
			DatabaseFieldType fieldType = (DatabaseFieldType)field.Column.TypeId;

			if (fieldType == DatabaseFieldType.Bigint ||
				fieldType == DatabaseFieldType.Bit ||
				fieldType == DatabaseFieldType.DateTime ||
				fieldType == DatabaseFieldType.Date ||
				fieldType == DatabaseFieldType.DateTimeN ||
				fieldType == DatabaseFieldType.DatetimeOffset ||
				fieldType == DatabaseFieldType.Decimal ||
				fieldType == DatabaseFieldType.Float ||
				fieldType == DatabaseFieldType.Int ||
				fieldType == DatabaseFieldType.Money ||
				fieldType == DatabaseFieldType.Numeric ||
				fieldType == DatabaseFieldType.Real ||
				fieldType == DatabaseFieldType.SmallDateTime ||
				fieldType == DatabaseFieldType.SmallInt ||
				fieldType == DatabaseFieldType.SmallMoney ||
				fieldType == DatabaseFieldType.Time ||
				fieldType == DatabaseFieldType.Timestamp ||
				fieldType == DatabaseFieldType.UniqueIdentifier ||
				fieldType == DatabaseFieldType.Sysname)
			{
				fieldValue = field.ToString();
			}
			else
	        {
				int length = (int)field.GetBinaryStream().Length;
		        byte[] bytes = new byte[length];

		        // Reading is capped at 10 MiB (10 * 1024 * 1024 bytes) of the field.
		        if (length > (10 * 1024 * 1024)) // limit memory but this probably never happens
		        {
					length = 10 * 1024 * 1024;
		        }

                using (BinaryStream stream = field.GetBinaryStream())
			    {
			    stream.Read(bytes, 0, length);
			    }

		        if (fieldType == DatabaseFieldType.Char ||
			        fieldType == DatabaseFieldType.VarChar ||
			        fieldType == DatabaseFieldType.Text)
		        {
			        fieldValue = Encoding.ASCII.GetString(bytes);
		        }
		        else if (fieldType == DatabaseFieldType.NChar || 
			        fieldType == DatabaseFieldType.NVarChar || 
			        fieldType == DatabaseFieldType.NText ||
					fieldType == DatabaseFieldType.Xml)
		        {
			        fieldValue = Encoding.Unicode.GetString(bytes);
		        }
		        else
		        {
					fieldValue = ToHexString(bytes);
		        }
	        }

	        return LogOperatorPassed(comparisonItem.Regex.IsMatch(fieldValue));
		}

		/// <summary>
		/// Field filtering applies only when comparers exist; otherwise every row passes. The
		/// visitor returns a boxed bool, and anything other than true counts as failure.
		/// </summary>
		private bool PassesRows(DmlLogOperation operation)
		{
			if (FieldComparerItemsToPass == null || FieldComparerItemsToPass.Length == 0)
				return true;

			object passes = operation.Accept(m_rowFilterVisitor);
			if (passes is bool && (bool)passes)
				return true;

			return false;
		}
		/// <summary>
		/// Compares a text field's raw bytes with the filter string, ordinal and case-insensitive
		/// unless MatchCase is set. Char, VarChar and Text decode as ASCII, every other type here
		/// as UTF-16.
		/// </summary>
		private bool PassesStringCompare(IField field, FieldComparer comparisonItem)
		{
			StringComparison comparisonType = StringComparison.Ordinal;
			if (comparisonItem.MatchCase == false)
			{
				comparisonType = StringComparison.OrdinalIgnoreCase;
			}

			// Like is handled as a substring test on the whole field, so '%' and '_' in the value
			// are compared literally here; every other operator needs a full ordered comparison.
			bool takeExactFieldLength = comparisonItem.ComparisonOp != DmlFilterFieldComparisonOperator.Like;

			int comparisonResult = 0;
            DatabaseFieldType fieldType = (DatabaseFieldType) field.Column.TypeId;

            int length = (int) field.GetBinaryStream().Length;

			string comparisonValue = comparisonItem.ComparableValue as string;
			// For ordered comparisons only a prefix is read when the field is longer: (comparison
			// length + 1) * 2 bytes. Example: filter 'abc' and a 20-byte field read 8 bytes,
			// enough to tell that the field is longer than 'abc'.
			if (takeExactFieldLength && ((comparisonValue.Length * 2) < length))
			{
				length = Math.Min(length, (comparisonValue.Length + 1) * 2);
			}

			byte[] bytes = new byte[length];
			using (BinaryStream stream = field.GetBinaryStream())
			{
				stream.Read(bytes, 0, length);
			}

            string fieldValue;
            if (fieldType == DatabaseFieldType.Char || 
                fieldType == DatabaseFieldType.VarChar || 
                fieldType == DatabaseFieldType.Text)
            {
                fieldValue = Encoding.ASCII.GetString(bytes);
            }
            else 
            {
                fieldValue = Encoding.Unicode.GetString(bytes);
            }

			if (takeExactFieldLength == false)
			{
				bool result = false;

				// the overloaded string.contains function does not support a string comparison option
				if (comparisonType == StringComparison.OrdinalIgnoreCase)
				{
                    result = fieldValue.ToUpperInvariant().Contains(comparisonValue.ToUpperInvariant());
				}
				else
				{
				    result = fieldValue.Contains(comparisonValue);
				}				
				// A substring hit becomes 0 and a miss 1, so PassesOperator's Like case, which
				// tests for 0, reports the hit.
				comparisonResult = (result == true ? 0 : 1);
			}
			else
			{
				comparisonResult = string.Compare(fieldValue, comparisonValue, comparisonType);
				// A zero result with unequal lengths is turned into a length ordering, so only
				// strings of the same length count as equal.
				if( comparisonResult == 0 )
				{
					if( fieldValue.Length > comparisonValue.Length )
					{
						comparisonResult = 1;
					}
					else if( fieldValue.Length < comparisonValue.Length )
					{
						comparisonResult = -1;
					}
				}
			}
			return PassesOperator(comparisonResult, comparisonItem.ComparisonOp);
		}

		#endregion

        #region Helper Structs and Classes

        /// <summary>
        /// Counters shared by every Passes overload; each is a public volatile int updated with
        /// Interlocked, so several filtering threads can increment them without a lock.
        /// </summary>
        [Serializable]
		[Obfuscation(Exclude = true, ApplyToMembers = true)]
		public class Statistics
		{
			volatile public int m_abortedTransactionsPassed = 0;
			volatile public int m_beginOperationsRangeExcluded = 0;
			volatile public int m_beginTimeRangeExcluded = 0;
			volatile public int m_committedTransactionsPassed = 0;
            volatile public int m_ddlOperationsAnalyzed = 0;
			volatile public int m_ddlOperationsPassed = 0;
            volatile public int m_ddlTypeExcluded = 0;
            /// <summary>
            /// Per-type pass counts for DDL operations, indexed by GetDdlIndex; slot 0 is None and
            /// the last slot collects any type not named in the switch.
            /// </summary>
            volatile private int[] m_ddls;
			volatile public int m_descriptionExcluded = 0;
			volatile public int m_dmlDeletesPassed = 0;
			volatile public int m_dmlInDdlAnalyzed = 0;
			volatile public int m_dmlInsertsPassed = 0;
			volatile public int m_dmlOperationsAnalyzed = 0;
			volatile public int m_dmlOperationsPassed = 0;
			volatile public int m_dmlTypeExcluded = 0;
			volatile public int m_dmlUnknownPassed = 0;
			volatile public int m_dmlUpdatesPassed = 0;
			volatile public int m_durationExcluded = 0;
			volatile public int m_endOperationsRangeExcluded = 0;
			volatile public int m_endTimeRangeExcluded = 0;
			volatile public int m_fieldComparisonExcluded = 0;
			volatile public int m_fieldOperationChainingExcluded = 0;
			volatile public int m_fieldsAnalyzed = 0;
			volatile public int m_fieldsPassed = 0;
			volatile public int m_invalidRowExcluded = 0;
			volatile public int m_operationsAnalyzed = 0;
			volatile public int m_operationsPassed = 0;
			volatile public int m_rowsAnalyzed = 0;
			volatile public int m_rowsPassed = 0;
			volatile public int m_runningTransactionsPassed = 0;
			volatile public int m_spidsExcluded = 0;
			volatile public int m_stateExcluded = 0;
			volatile public int m_systemTableExcluded = 0;
			volatile public int m_tableIdExcluded = 0;
			volatile public int m_tablesAnalyzed = 0;
			volatile public int m_tablesPassed = 0;
			volatile public int m_transactionsAnalyzed = 0;
			volatile public int m_transactionsPassed = 0;
			volatile public int m_unknownTableExcluded = 0;
			volatile public int m_unknownTransactionsPassed = 0;
			volatile public int m_unknownUserExcluded = 0;
			volatile public int m_userNameExcluded = 0;
			volatile public int m_userTableExcluded = 0;

			public Statistics()
			{
                // The array is sized one past the index of All, which falls to the default branch
                // and gives 43, so that slot 43 counts every type not named in GetDdlIndex.
                m_ddls = new int[GetDdlIndex(DdlOperationTypes.All) + 1];
			}

            /// <summary>
            /// Sums the alter-type slots; a type that fell into the catch-all slot is not included
            /// in any of these group totals.
            /// </summary>
            public int GetDdlAlters()
            {
                return m_ddls[GetDdlIndex(DdlOperationTypes.AlterColumn)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.AlterTable)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.AlterDefault)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.Alter)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.AlterEventNotification)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.AlterView)];
            }
            
            /// <summary>
            /// Sums the creation-type slots, including AddConstraint and AddColumn.
            /// </summary>
            public int GetDdlCreates()
            {
                return m_ddls[GetDdlIndex(DdlOperationTypes.CreateDefault)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateFunction)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateRule)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateTable)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateTrigger)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateIndex)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateView)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateProcedure)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateXMLIndex)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateXMLSchemaCollection)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateStatistics)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateSpatialIndex)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.CreateSchema)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.Create)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.AddConstraint)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.AddColumn)];
            }

            /// <summary>
            /// Sums the drop-type slots, including DropConstraint and DropColumn.
            /// </summary>
            public int GetDdlDrops()
            {
                return m_ddls[GetDdlIndex(DdlOperationTypes.DropDefault)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropFunction)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropRule)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropTable)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropTrigger)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropIndex)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropView)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropProcedure)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropXMLIndex)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropXMLSchemaCollection)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropStatistics)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropSpatialIndex)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropSchema)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.Drop)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropConstraint)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.DropColumn)];
            }

            /// <summary>
            /// Sums the permission and checkpoint slots.
            /// </summary>
            public int GetDdlOther()
            {
                return m_ddls[GetDdlIndex(DdlOperationTypes.GrantObject)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.RevokeObject)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.Deny)] +
                       m_ddls[GetDdlIndex(DdlOperationTypes.Checkpoint)];
            }

            public int GetDdlStats(DdlOperationTypes type)
            {
                return m_ddls[GetDdlIndex(type)];
            }

            /// <summary>
            /// Increments the slot for one operation type; a value that matches no case in
            /// GetDdlIndex lands in the catch-all slot.
            /// </summary>
            public void UpdateDdlStats(DdlOperationTypes type)
            {
                Interlocked.Increment(ref m_ddls[GetDdlIndex(type)]);
            }

		    /// <summary>
		    /// Fixed mapping from DDL type to array slot; the numbering stays dense from 0 to 42
		    /// because the constructor sizes m_ddls from the default branch.
		    /// </summary>
		    private int GetDdlIndex(DdlOperationTypes type)
		    {
			    switch (type)
			    {
				    case DdlOperationTypes.None:
					    return 0;
				    case DdlOperationTypes.Create:
					    return 1;
				    case DdlOperationTypes.Drop:
					    return 2;
				    case DdlOperationTypes.Alter:
					    return 3;
				    case DdlOperationTypes.AddColumn:
					    return 4;
				    case DdlOperationTypes.DropColumn:
					    return 5;
				    case DdlOperationTypes.AlterView:
					    return 6;
				    case DdlOperationTypes.CreateProcedure:
					    return 7;
				    case DdlOperationTypes.DropProcedure:
					    return 8;
				    case DdlOperationTypes.AlterTable:
					    return 9;
				    case DdlOperationTypes.CreateIndex:
					    return 10;
				    case DdlOperationTypes.DropIndex:
					    return 11;
				    case DdlOperationTypes.CreateTrigger:
					    return 12;
				    case DdlOperationTypes.DropTrigger:
					    return 13;
				    case DdlOperationTypes.AlterColumn:
					    return 14;
				    case DdlOperationTypes.CreateSchema:
					    return 15;
				    case DdlOperationTypes.DropSchema:
					    return 16;
				    case DdlOperationTypes.AlterEventNotification:
					    return 17;
				    case DdlOperationTypes.GrantObject:
					    return 18;
				    case DdlOperationTypes.CreateXMLIndex:
					    return 19;
				    case DdlOperationTypes.DropXMLIndex:
					    return 20;
				    case DdlOperationTypes.Deny:
					    return 21;
				    case DdlOperationTypes.CreateView:
					    return 22;
				    case DdlOperationTypes.DropView:
					    return 23;
				    case DdlOperationTypes.CreateTable:
					    return 24;
				    case DdlOperationTypes.DropTable:
					    return 25;
				    case DdlOperationTypes.CreateFunction:
					    return 26;
				    case DdlOperationTypes.DropFunction:
					    return 27;
				    case DdlOperationTypes.CreateRule:
					    return 28;
				    case DdlOperationTypes.DropRule:
					    return 29;
				    case DdlOperationTypes.CreateDefault:
					    return 30;
				    case DdlOperationTypes.DropDefault:
					    return 31;
				    case DdlOperationTypes.AddConstraint:
					    return 32;
				    case DdlOperationTypes.DropConstraint:
					    return 33;
				    case DdlOperationTypes.CreateSpatialIndex:
					    return 34;
				    case DdlOperationTypes.DropSpatialIndex:
					    return 35;
				    case DdlOperationTypes.RevokeObject:
					    return 36;
				    case DdlOperationTypes.Checkpoint:
					    return 37;
				    case DdlOperationTypes.CreateXMLSchemaCollection:
					    return 38;
				    case DdlOperationTypes.DropXMLSchemaCollection:
					    return 39;
				    case DdlOperationTypes.CreateStatistics:
					    return 40;
				    case DdlOperationTypes.AlterDefault:
					    return 41;
				    case DdlOperationTypes.DropStatistics:
					    return 42;
				    default:
					    return 43;
			    }
		    }
        }

		/// <summary>
		/// Routes each DML operation kind to the row filter: inserts and deletes pass if any of
		/// their rows passes, updates if the before image, the after image or the clustered key
		/// passes. Results are boxed bools read by PassesRows.
		/// </summary>
		[Obfuscation(Exclude = true, ApplyToMembers = true)]
		private class RowFilterVisitor : IDmlLogOperationVisitor
		{
			public RowFilterVisitor(IRowFilter filter)
			{
				m_filter = filter;
			}

			#region IDmlLogOperationVisitor Members

			public object Visit(InsertRowOperation operation)
			{
				return PassesRows(operation);
			}

			public object Visit(UpdateRowOperation operation)
			{
				// Short-circuit OR: later images are not evaluated once one passes, so row and
				// field counters reflect only the images actually checked.
				return (m_filter.Passes(operation.RowBefore) ||
						m_filter.Passes(operation.RowAfter) ||
						m_filter.Passes(operation.ClusteredKey));
			}

			public object Visit(DeleteRowOperation operation)
			{
				return PassesRows(operation);
			}
            #endregion

            private bool PassesRows(InsertDeleteRowOperation operation)
			{
				foreach (SelsaRen.Engine.Row row in operation)
				{
					if (m_filter.Passes(row))
						return true;
				}

				return false;
			}

			private IRowFilter m_filter;
		}

		#endregion
		
		#region Typedefs
        
		/// <summary>
		/// Selects how the time bounds are resolved: Custom uses the stored values and Everything
		/// leaves them open. TimeSpanToLastOperation derives the lower bound from
		/// LastTransactionEndTime, and TimeSpanFromFirstOperation derives the upper bound from
		/// FirstTransactionBeginTime, both using DeltaTimeSpan.
		/// </summary>
		public enum TimeRange
		{
			Custom,
			Everything,
			TimeSpanToLastOperation,
			TimeSpanFromFirstOperation
		}

		#endregion

        #region Member Variables
        /// <summary>
        /// Name-to-table map filled lazily by GetTable from m_database.
        /// </summary>
        [NonSerialized]
		private SortedList<string, ITable> m_cachedTables;

        [NonSerialized]
        private Database m_database;

        /// <summary>
        /// Zero value until DdlOperationTypesToPass is set; read directly by the DDL and DML
        /// checks.
        /// </summary>
        private DdlOperationTypes m_ddlOperationsToPass;

        private string[] m_descriptionsToExclude;

        private List<string> m_descriptionsToPass;

        [NonSerialized]
        private RowFilterVisitor m_rowFilterVisitor;

        private SortedList<string, object> m_sortedDescriptionsToExclude;

		private SortedList<string, object> m_sortedDescriptionsToPass;

        private SortedList<short, object> m_sortedSpidsToPass;

		private SortedList<TransactionState, object> m_sortedStatesToPass;

        private SortedList<int, object> m_sortedSystemTableIdsToPass;

        private SortedList<string, object> m_sortedUserNamesToExclude;

        private SortedList<string, object> m_sortedUserNamesToPass;

        private SortedList<int, object> m_sortedUserTableIdsToPass;

        private SortedList<int, object> m_sortedTableIdsToExclude;

        private short[] m_spidsToPass;

        private TransactionState[] m_statesToPass;

        private int[] m_systemTableIdsToPass;

        private int[] m_tableIdsToPass;

        /// <summary>
        /// Verdict caches keyed by table id and by transaction id; field initializers fill them for
        /// a new filter, and CreateNonSerializableObjects replaces them.
        /// </summary>
        [NonSerialized]
        private ObjectCache<int, bool> m_tableStatesCache = new
            ObjectCache<int, bool>(TableStatesCacheSize);

        [NonSerialized]
        private ObjectCache<TransactionId, bool> m_transactionStatesCache = new
            ObjectCache<TransactionId, bool>(TransactionStatesCacheSize);

        private string[] m_userNamesToExclude;

        private string[] m_userNamesToPass;

        private int[] m_userTableIdsToPass;

        private int[] m_tableIdsToExclude;

        /// <summary>
        /// Shared counter object, replaced wholesale by ResetStatistics, the FilterStatistics
        /// setter and CreateNonSerializableObjects.
        /// </summary>
        [NonSerialized]
        private Statistics m_statistics = new Statistics();

        /// <summary>
        /// Pass user tables;
        /// </summary>
        public bool PassUserTables = true;

        /// <summary>
        /// Stored bounds, used for Custom and, for the lower bounds, TimeSpanFromFirstOperation;
        /// the defaults leave every window open.
        /// </summary>
        private DateTime m_beginTimeFrom = DateTime.MinValue;

        private DateTime m_beginTimeTo = DateTime.MaxValue;

        /// <summary>
        /// Every DML type passes until OperationTypesToPass is set.
        /// </summary>
        private DmlOperationType m_dmlOperationsToPass = DmlOperationType.All;

        private DateTime m_endTimeFrom = DateTime.MinValue;

        private DateTime m_endTimeTo = DateTime.MaxValue;

		/// <summary>
		/// Table id rejected outright by PassesAllFilters, together with SystemTableZeroId, before
		/// any configured switch or list is consulted.
		/// </summary>
		private const int DboAllocationId = 99;
		private const string AllocateRootDescription = "Allocate Root";
		private const string MoveIndexPageDescription = "MoveIndexPage";
		private const string ShrinkFileDescription = "ShrinkFile";
		private const string SplitNextDescription = "SplitNext";
		private const string SplitNextRootDescription = "SplitNextRoot";
		private const int SystemTableZeroId = 0;
		/// <summary>
		/// Capacities handed to the ObjectCache instances for table and transaction verdicts.
		/// </summary>
		private const int TableStatesCacheSize = 3000;
		private const int TransactionStatesCacheSize = 1000;


        #endregion
    }
}
