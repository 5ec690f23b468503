/*
 * Decides which parsed transaction log operations pass a set of user-chosen criteria, and counts
 * why each one was kept or dropped. GetFilteredEnumerator feeds each ILogOperation to
 * Passes(ILogOperation), which checks the LSN range and then hands off to the DML or DDL overload.
 * Those overloads check operation-type masks, the table through Passes(ITable) and the transaction
 * through Passes(Transaction); for DML they also check the rows through RowFilterVisitor, which
 * calls Passes(IRow) and the field comparers. Table and transaction verdicts are memoized by id in
 * two ObjectCache instances, and every counter lives in a Statistics object updated through
 * Interlocked. The [NonSerialized] helpers must be rebuilt with CreateNonSerializableObjects after
 * deserialization, before any Passes call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using SelsaRen.Common;
using SelsaRen.Engine;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;

namespace SelsaRen.Log.Classes.Auditing
{
	/// <summary>
	/// Filter for dml auditing
	/// </summary>
	[Serializable()]
	// This class passes Filter parameters between the UI and the log file parsing engine where row filtering is performed.
	public class AuditingFilter : IRowFilter
	{
		/// <summary>
		/// Chooses how the begin and end time bounds are derived. Custom uses the stored values,
		/// Everything gives the full DateTime range, TimeSpanToLastOperation sets the lower bound
		/// to LastTransactionEndTime minus DeltaTimeSpan, and TimeSpanFromFirstOperation sets the
		/// upper bound to FirstTransactionBeginTime plus DeltaTimeSpan.
		/// </summary>
		public enum TimeRange
		{
			Custom,
			Everything,
			TimeSpanToLastOperation,
			TimeSpanFromFirstOperation
		}

		/// <summary>
		/// Counters filled during a parse; each "Analyzed" counter counts checks, and each
		/// "Excluded" counter counts the first rule that rejected an item. ResetStatistics and
		/// CreateNonSerializableObjects replace the whole object instead of zeroing it, so a
		/// reference held elsewhere keeps the old counts.
		/// </summary>
		[Serializable()]
		public class Statistics
		{
			/// <summary>
			/// Every increment in this class goes through Interlocked with a ref to the field, so
			/// counts stay exact when several threads filter through the same instance.
			/// </summary>
			public volatile int m_abortedTransactionsPassed;
			public volatile int m_beginOperationsRangeExcluded;
			public volatile int m_beginTimeRangeExcluded;
			public volatile int m_committedTransactionsPassed;
			public volatile int m_ddlOperationsAnalyzed;
			public volatile int m_ddlOperationsPassed;
			public volatile int m_ddlTypeExcluded;
			/// <summary>
			/// Per-type counts of passed DDL operations, indexed by GetDdlIndex.
			/// </summary>
			private volatile int[] m_ddls;
			public int m_descriptionExcluded;
			public volatile int m_dmlDeletesPassed;
			public volatile int m_dmlInDdlAnalyzed;
			public volatile int m_dmlInsertsPassed;
			public volatile int m_dmlOperationsAnalyzed;
			public volatile int m_dmlOperationsPassed;
			public volatile int m_dmlTypeExcluded;
			public volatile int m_dmlUnknownPassed;
			public volatile int m_dmlUpdatesPassed;
			public volatile int m_durationExcluded;
			public volatile int m_endOperationsRangeExcluded;
			public volatile int m_endTimeRangeExcluded;
			public volatile int m_fieldComparisonExcluded;
			public volatile int m_fieldOperationChainingExcluded;
			public volatile int m_fieldsAnalyzed;
			public volatile int m_fieldsPassed;
			public volatile int m_invalidRowExcluded;
			public volatile int m_operationsAnalyzed;
			public volatile int m_operationsPassed;
			public volatile int m_rowsAnalyzed;
			public volatile int m_rowsPassed;
			public volatile int m_runningTransactionsPassed;
			public int m_spidsExcluded;
			public int m_stateExcluded;
			public volatile int m_systemTableExcluded;
			public int m_tableIdExcluded;
			public volatile int m_tablesAnalyzed;
			public volatile int m_tablesPassed;
			public volatile int m_transactionsAnalyzed;
			public volatile int m_transactionsPassed;
			public volatile int m_unknownTableExcluded;
			public volatile int m_unknownTransactionsPassed;
			public volatile int m_unknownUserExcluded;
			public int m_userNameExcluded;
			public volatile int m_userTableExcluded;

			public Statistics()
			{
				// One slot for each index GetDdlIndex can return, 0 through 44.
				m_ddls = new int[45];
			}

			/// <summary>
			/// Called once for each DDL operation that passes; the Interlocked ref points straight
			/// at the array slot, so concurrent passes don't lose counts.
			/// </summary>
			public void UpdateDdlStats(DdlOperationTypes type)
			{
				Interlocked.Increment(ref m_ddls[GetDdlIndex(type)]);
			}

			/// <summary>
			/// Maps a flags value to a slot. Zero maps to 0, and a value with a single set bit at
			/// position k maps to k + 1; a negative value, or one with more than one bit set, maps
			/// to 44.
			/// </summary>
			private int GetDdlIndex(DdlOperationTypes type)
			{
				long value = (long)type;
				if (value == 0)
				{
					return 0;
				}
				// Only single operation types get their own slot; combinations and unknown values share the last one
				if (value < 0 || (value & (value - 1)) != 0)
				{
					return 44;
				}
				int index = 1;
				// Counts the shifts until one bit is left. For 8: 8 becomes 4 (index 2), 4 becomes
				// 2 (index 3), 2 becomes 1 (index 4), so slot 4 is returned.
				while (value > 1)
				{
					value >>= 1;
					++index;
				}
				// Bits 0 through 42 get slots 1 through 43; bit 43 and higher share slot 44 with
				// the combinations.
				return (index > 43) ? 44 : index;
			}
		}

		/// <summary>
		/// PassesAllFilters rejects this table id, and also SYSTEM_TABLE_ZERO_ID, before any other
		/// table rule, and counts it as a table-id exclusion.
		/// </summary>
		private const int DBO_ALLOCATION_ID = 99;

		private const int SYSTEM_TABLE_ZERO_ID = 0;

		/// <summary>
		/// Capacity given to the per-table verdict cache.
		/// </summary>
		private const int TABLE_STATES_CACHE_SIZE = 3000;

		/// <summary>
		/// Capacity given to the per-transaction verdict cache.
		/// </summary>
		private const int TRANSACTION_STATES_CACHE_SIZE = 1000;

		/// <summary>
		/// Begin-time bounds set by the user; the getters use them only when BeginTimeRangeType is
		/// Custom, and only for the lower bound when the type is TimeSpanFromFirstOperation.
		/// </summary>
		private DateTime m_beginTimeFrom = DateTime.MinValue;

		private DateTime m_beginTimeTo = DateTime.MaxValue;

		/// <summary>
		/// Map from table full name to table, built on first use by GetTable; it is null after
		/// deserialization, so the next lookup rebuilds it from m_database.
		/// </summary>
		[NonSerialized()]
		private SortedList<string, ITable> m_cachedTables;

		[NonSerialized()]
		private Database m_database;

		/// <summary>
		/// Bit mask of DML types to pass; the public property OperationTypesToPass converts it to
		/// and from an array.
		/// </summary>
		private DmlOperationType m_dmlOperationsToPass = DmlOperationType.All;

		/// <summary>
		/// End-time bounds, read by the getters under the same rules as the begin bounds.
		/// </summary>
		private DateTime m_endTimeFrom = DateTime.MinValue;

		private DateTime m_endTimeTo = DateTime.MaxValue;

		/// <summary>
		/// Raw arrays are kept for the getters and LogState, while each matching sorted list does
		/// the lookups. Every setter rebuilds the sorted list, so changing an array element in
		/// place afterwards does not change filtering.
		/// </summary>
		private string[] m_descriptionsToExclude;

		private List<string> m_descriptionsToPass;

		[NonSerialized()]
		private RowFilterVisitor m_rowFilterVisitor;

		/// <summary>
		/// Sorted lists use only their keys, and the values are null. A null list means "no
		/// criterion"; the string-keyed lists hold upper-cased keys.
		/// </summary>
		private SortedList<string, object> m_sortedDescriptionsToExclude;

		private SortedList<string, object> m_sortedDescriptionsToPass;

		/// <summary>
		/// SPID pass list; null or empty passes every SPID.
		/// </summary>
		private SortedList<short, object> m_sortedSpidsToPass;

		/// <summary>
		/// Transaction-state pass list; null or empty passes every state.
		/// </summary>
		private SortedList<TransactionState, object> m_sortedStatesToPass;

		/// <summary>
		/// System-table ids to pass. A non-null empty list rejects all system tables in
		/// PassesAllFilters.
		/// </summary>
		private SortedList<int, object> m_sortedSystemTableIdsToPass;

		private SortedList<int, object> m_sortedTableIdsToExclude;

		private SortedList<string, object> m_sortedUserNamesToExclude;

		private SortedList<string, object> m_sortedUserNamesToPass;

		private SortedList<int, object> m_sortedUserTableIdsToPass;

		/// <summary>
		/// Raw SPID array returned by SpidsToPass.
		/// </summary>
		private short[] m_spidsToPass;

		/// <summary>
		/// Field initializers are not run by binary deserialization, so these non-serialized fields
		/// stay null until CreateNonSerializableObjects assigns them.
		/// </summary>
		[NonSerialized()]
		private Statistics m_statistics = new Statistics();

		private TransactionState[] m_statesToPass;

		/// <summary>
		/// Memoizes Passes(ITable) by raw table id, so the table rules run once per id while the
		/// entry stays cached.
		/// </summary>
		[NonSerialized()]
		private ObjectCache<int, bool> m_tableStatesCache = new ObjectCache<int, bool>(TABLE_STATES_CACHE_SIZE);

		/// <summary>
		/// These three arrays feed CreateAllTableList, which recomputes m_tableIdsToPass whenever
		/// one of them is set.
		/// </summary>
		private int[] m_systemTableIdsToPass;

		private int[] m_tableIdsToExclude;

		/// <summary>
		/// Derived list: user and system pass ids minus the excluded ids. It is read only by
		/// LogState; filtering uses the sorted lists.
		/// </summary>
		private int[] m_tableIdsToPass;

		[NonSerialized()]
		private ObjectCache<TransactionId, bool> m_transactionStatesCache = new ObjectCache<TransactionId, bool>(TRANSACTION_STATES_CACHE_SIZE);

		/// <summary>
		/// User-name lists are matched case-insensitively through upper-cased keys.
		/// </summary>
		private string[] m_userNamesToExclude;

		private string[] m_userNamesToPass;

		private int[] m_userTableIdsToPass;

		/// <summary>
		/// true to include user tables, false otherwise
		/// </summary>
		public bool PassUserTables = true;

		/// <summary>
		/// Initializes a new instance of the AuditingFilter class
		/// </summary>
		/// <param name="db">The syndicated database</param>
		public AuditingFilter(Database db)
		{
			// The defaults let everything through except system tables: PassSystemTables keeps its
			// default of false.
			PassInvalidRows = true;
			PassUnknownTables = true;
			PassUnknownUsers = true;
			PassUserTables = true;
			BeginTimeRangeType = TimeRange.Everything;
			EndTimeRangeType = TimeRange.Everything;
			// With these bounds the duration check in PassesAllFilters rejects only a duration
			// equal to TimeSpan.MaxValue, because the upper bound is exclusive.
			MaxDurationToPass = TimeSpan.MaxValue;
			MinDurationToPass = TimeSpan.MinValue;
			DeltaTimeSpan = TimeSpan.MaxValue;
			FirstTransactionBeginTime = DateTime.MinValue;
			LastTransactionEndTime = DateTime.MaxValue;
			m_database = db;
			// The visitor keeps a reference to this filter and calls back into Passes(IRow) for
			// each row of a DML operation.
			m_rowFilterVisitor = new RowFilterVisitor(this);
		}

		/// <summary>
		/// Gets or sets the begin time range type
		/// </summary>
		public TimeRange BeginTimeRangeType { get; set; }

		/// <summary>
		/// Gets or sets the DDL operation types to pass
		/// </summary>
		public DdlOperationTypes[] DdlOperationTypesToPass
		{
			// Reading expands the mask into its single members; setting ORs the array into the
			// mask, where null means All and an empty array means None.
			get { return ConvertFlagsToValues(DdlOperationTypesToPassMask); }
			set { DdlOperationTypesToPassMask = ConvertValuesToFlags(value); }
		}

		/// <summary>
		/// Gets or sets the DDL operation types to pass mask
		/// </summary>
		public DdlOperationTypes DdlOperationTypesToPassMask { get; private set; }

		/// <summary>
		/// Gets or sets the delta time span
		/// </summary>
		public TimeSpan DeltaTimeSpan { get; set; }

		/// <summary>
		/// Gets or sets the descriptions to exclude
		/// </summary>
		public string[] DescriptionsToExclude
		{
			get { return m_descriptionsToExclude; }
			set
			{
				m_descriptionsToExclude = value;
				// Rebuilding here keeps the lookup list in step with the array; a null value
				// leaves the lookup list null, which excludes nothing.
				m_sortedDescriptionsToExclude = GetSortedList(value);
			}
		}

		/// <summary>
		/// Gets or sets the end time range from
		/// </summary>
		public DateTime EndTimeRangeFrom
		{
			// The lower end-time bound is computed on every read, so changes to
			// LastTransactionEndTime or DeltaTimeSpan take effect at once.
			get { return GetTimeFromTimeRange(EndTimeRangeType, m_endTimeFrom); }
			set { m_endTimeFrom = value; }
		}

		/// <summary>
		/// Gets or sets the end time range to
		/// </summary>
		public DateTime EndTimeRangeTo
		{
			get
			{
				// Everything and TimeSpanToLastOperation leave the upper bound open. For example,
				// a first begin at 10:00 with a two-hour delta gives an exclusive bound of 12:00.
				switch (EndTimeRangeType)
				{
					case TimeRange.Custom:
						return m_endTimeTo;
					case TimeRange.TimeSpanFromFirstOperation:
						return FirstTransactionBeginTime.Add(DeltaTimeSpan);
					default:
						return DateTime.MaxValue;
				}
			}
			set { m_endTimeTo = value; }
		}

		/// <summary>
		/// Gets or sets the end time range type
		/// </summary>
		public TimeRange EndTimeRangeType { get; set; }

		/// <summary>
		/// Gets or sets the field comparer items to pass
		/// </summary>
		public FieldComparer[] FieldComparerItemsToPass { get; set; }

		/// <summary>
		/// Sets the field comparer items to pass with the row field comparison items to pass
		/// </summary>
		public RowFieldComparisonItem[] RowFieldComparisonItemsToPass
		{
			// Comparison items are grouped by table id: the first item for a table becomes the
			// root, and later ones are attached as its nested Conditions. The output is ordered by
			// table id. An empty input clears the previous comparers.
			set
			{
				// Null removes all field filtering, because PassesRows treats a null array as
				// "pass every row".
				if (value == null)
				{
					FieldComparerItemsToPass = null;
					return;
				}
				SortedList<int, FieldComparer> tableToComparer = new SortedList<int, FieldComparer>();
				// Example: items (table 5, A), (table 7, B), (table 5, C) give two comparers
				// ordered by table id: A, with C in its Conditions, then B.
				foreach (RowFieldComparisonItem comparisonItem in value)
				{
					if (tableToComparer.ContainsKey(comparisonItem.table))
					{
						tableToComparer[comparisonItem.table].Conditions.Add(new FieldComparer(comparisonItem));
					}
					else
					{
						tableToComparer.Add(comparisonItem.table, new FieldComparer(comparisonItem));
					}
				}
				// An empty input gives a zero-length array, which PassesRows also treats as "no
				// field filter".
				if (tableToComparer.Count > 0)
				{
					FieldComparerItemsToPass = new FieldComparer[tableToComparer.Count];
					int i = 0;
					foreach (FieldComparer comparer in tableToComparer.Values)
					{
						FieldComparerItemsToPass[i] = comparer;
						++i;
					}
				}
				else
				{
					FieldComparerItemsToPass = new FieldComparer[0];
				}
			}
		}

		/// <summary>
		/// Gets the filter's statistics for the last parse
		/// </summary>
		public Statistics FilterStatistics
		{
			// The setter lets a caller swap in its own counter object; later Interlocked updates
			// go to whatever object is current.
			get { return m_statistics; }
			set { m_statistics = value; }
		}

		/// <summary>
		/// Gets or sets the max duration to pass
		/// </summary>
		public TimeSpan MaxDurationToPass { get; set; }

		/// <summary>
		/// Gets or sets the min duration to pass
		/// </summary>
		public TimeSpan MinDurationToPass { get; set; }

		/// <summary>
		/// Gets or sets the operation types to pass
		/// </summary>
		public DmlOperationType[] OperationTypesToPass
		{
			// Same conversion as DdlOperationTypesToPass: null becomes All, and an empty array
			// becomes None.
			get { return ConvertFlagsToValues(m_dmlOperationsToPass); }
			set { m_dmlOperationsToPass = ConvertValuesToFlags(value); }
		}

		/// <summary>
		/// True to include invalid rows, false otherwise
		/// </summary>
		public bool PassInvalidRows { get; set; }

		/// <summary>
		/// True to include system tables, false otherwise
		/// </summary>
		public bool PassSystemTables { get; set; }

		/// <summary>
		/// True to include unknown tables, false otherwise
		/// </summary>
		public bool PassUnknownTables { get; set; }

		/// <summary>
		/// True to include unknown users, false otherwise
		/// </summary>
		public bool PassUnknownUsers { get; set; }

		/// <summary>
		/// Gets or sets the spids to pass
		/// </summary>
		public short[] SpidsToPass
		{
			get { return m_spidsToPass; }
			set
			{
				m_spidsToPass = value;
				// GetSortedList keeps null as null, so assigning null removes the SPID criterion.
				m_sortedSpidsToPass = GetSortedList(value);
			}
		}

		/// <summary>
		/// Gets or sets the states to pass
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
		/// Gets or sets the list of the system table values to include in the result. New values can not be added or edited, this setter is required by the serialization.
		/// </summary>
		public int[] SystemTableIdsToPass
		{
			get { return m_systemTableIdsToPass; }
			set
			{
				m_systemTableIdsToPass = value;
				m_sortedSystemTableIdsToPass = GetSortedList(m_systemTableIdsToPass);
				// Each of the three table-list setters calls CreateAllTableList, so the derived
				// list stays correct whatever order they are assigned in during deserialization.
				CreateAllTableList();
			}
		}

		/// <summary>
		/// Gets or sets the list of the table values to exclude from the result. New values can not be added or edited, this setter is required by the serialization.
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

		/// <summary>
		/// Gets or sets the user names to exclude
		/// </summary>
		public string[] UserNamesToExclude
		{
			get { return m_userNamesToExclude; }
			set
			{
				m_userNamesToExclude = value;
				// Names are upper-cased with the current culture, as in ExcludedByFilter, so
				// lookups ignore case.
				m_sortedUserNamesToExclude = GetSortedStringList(value);
			}
		}

		/// <summary>
		/// Gets or sets the user names to pass
		/// </summary>
		public string[] UserNamesToPass
		{
			get { return m_userNamesToPass; }
			set
			{
				m_userNamesToPass = value;
				m_sortedUserNamesToPass = GetSortedStringList(value);
			}
		}

		/// <summary>
		/// Gets the list of the user table values to include in the result. New values can not be added or edited, this setter is required by the serialization.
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
		/// Gets the descriptions to pass
		/// </summary>
		public ReadOnlyCollection<string> DescriptionsToPass
		{
			// The getter wraps the internal list read-only, and the setter copies the input, so
			// callers cannot change the pass list without going through the setter.
			get { return (m_descriptionsToPass == null) ? null : m_descriptionsToPass.AsReadOnly(); }
			set
			{
				if (value != null)
				{
					m_descriptionsToPass = new List<string>(value);
					m_sortedDescriptionsToPass = GetSortedStringList(value);
				}
				else
				{
					m_descriptionsToPass = null;
					m_sortedDescriptionsToPass = null;
				}
			}
		}

		/// <summary>
		/// Logs filter to application log
		/// </summary>
		public void LogState()
		{
			// Writes the effective settings, as computed by the getters, to the application log;
			// it changes no filter state.
			Logger.Info("Filter information");
			switch (BeginTimeRangeType)
			{
				// For the two relative range types, only the delta is printed, in hours; the begin
				// and end ranges are printed for Custom and Everything.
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
			// Duration is printed only when either bound differs from its "no limit" default.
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
			// A zero Lsn means "no bound", matching the IsZero tests in PassesOperationsRange.
			if (OperationRangeFrom != Lsn.Zero)
			{
				Logger.Info("\tMin operation to pass: {0}", OperationRangeFrom);
			}
			if (OperationRangeTo != Lsn.Zero)
			{
				Logger.Info("\tMax operation to pass: {0}", OperationRangeTo);
			}
			if (m_dmlOperationsToPass == DmlOperationType.All)
			{
				Logger.Info("\tPass all DML operations.");
			}
			else if (m_dmlOperationsToPass == DmlOperationType.None)
			{
				Logger.Info("\tPass no DML operations.");
			}
			else
			{
				Logger.Info("\tDML Operations:");
				foreach (DmlOperationType dmlOperation in OperationTypesToPass)
				{
					// ConvertFlagsToValues keeps any member whose bits are all in the mask, so
					// None is left out here to avoid printing it as an operation.
					if (dmlOperation != DmlOperationType.None)
					{
						Logger.Info("\t\t{0}", dmlOperation);
					}
				}
			}
			if (DdlOperationTypesToPassMask == DdlOperationTypes.All)
			{
				Logger.Info("\tPass all DDL operations.");
			}
			else if (DdlOperationTypesToPassMask == DdlOperationTypes.None)
			{
				Logger.Info("\tPass no DDL operations.");
			}
			else
			{
				Logger.Info("\tDDL Operations:");
				foreach (DdlOperationTypes type in DdlOperationTypesToPass)
				{
					if (type != DdlOperationTypes.None)
					{
						Logger.Info("\t\t{0}", type);
					}
				}
			}
			Logger.Info("\tPass unknown tables: {0}", PassUnknownTables.ToString());
			Logger.Info("\tPass system tables: {0}", PassSystemTables.ToString());
			Logger.Info("\tPass user tables: {0}", PassUserTables.ToString());
			// These table lists are checked with IsEmpty, so a null list and an empty list print
			// the same line here.
			if (IsEmpty(m_tableIdsToPass) && IsEmpty(m_tableIdsToExclude))
			{
				Logger.Info("\tPass all tables.");
			}
			else
			{
				if (!IsEmpty(m_tableIdsToPass))
				{
					Logger.Info("\tTable Ids to Pass:");
					foreach (int tableId in m_tableIdsToPass)
					{
						Logger.Info("\t\t{0}", tableId);
					}
				}
				if (!IsEmpty(m_tableIdsToExclude))
				{
					Logger.Info("\tTable Ids to Exclude:");
					foreach (int tableId in m_tableIdsToExclude)
					{
						Logger.Info("\t\t{0}", tableId);
					}
				}
			}
			Logger.Info("\tPass unknown users: {0}", PassUnknownUsers.ToString());
			if (IsEmpty(UserNamesToPass))
			{
				// Null and empty are logged differently because filtering treats them differently:
				// null passes every known user, while an empty array passes none (see
				// PassedByFilterWithZeroCountTest).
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
				foreach (string userName in UserNamesToPass)
				{
					Logger.Info("\t\t{0}", userName);
				}
			}
			if (!IsEmpty(UserNamesToExclude) && UserNamesToExclude != null)
			{
				Logger.Info("\tUsers to exclude:");
				foreach (string userName in UserNamesToExclude)
				{
					Logger.Info("\t\t{0}", userName);
				}
			}
			if (IsEmpty(DescriptionsToPass) && IsEmpty(DescriptionsToExclude))
			{
				Logger.Info("\tPass all transaction descriptions.");
			}
			else
			{
				if (!IsEmpty(DescriptionsToPass))
				{
					Logger.Info("\tTransaction descriptions to pass:");
					foreach (string description in DescriptionsToPass)
					{
						Logger.Info("\t\t{0}", description);
					}
				}
				if (!IsEmpty(DescriptionsToExclude))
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
			// Field filters are printed only when present, one top-level comparer per line, with
			// its nested conditions inline.
			if (!IsEmpty(FieldComparerItemsToPass))
			{
				Logger.Info("\tField filters:");
				Logger.Info("\tPass invalid rows: {0}", PassInvalidRows.ToString());
				foreach (FieldComparer comparer in FieldComparerItemsToPass)
				{
					StringBuilder output = new StringBuilder();
					output.Append("\t\t");
					try
					{
						// Whatever LogFieldComparer appended before an exception is still logged
						// on the next line.
						LogFieldComparer(output, comparer, true);
					}
						// Swallow exceptions, logging is not that important
					catch
					{ }
					Logger.Info(output.ToString());
				}
			}
		}

		/// <summary>
		/// Logs statistics to application log
		/// </summary>
		public void LogStatistics()
		{
			// Counts may include duplicates because analyzed counters for transactions and rows
			// are bumped before cache lookups and before any short-circuit, so one transaction
			// seen by many operations is counted many times.
			Logger.Info("Filtering statistics including possible duplicates:");
			// Each section is printed only when its analyzed counter is nonzero, and
			// LogStatisticsValue drops zero exclusion lines.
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
			// The DDL section is printed when at least one DDL operation passed.
			if (m_statistics.m_ddlOperationsPassed > 0)
			{
				Logger.Info("\tDDL operations analyzed: {0}", m_statistics.m_ddlOperationsAnalyzed);
				Logger.Info("\tDDL operations passed: {0}", m_statistics.m_ddlOperationsPassed);
				LogStatisticsValue("\tDDL operations excluded due to operation type filter: {0}", m_statistics.m_ddlTypeExcluded);
			}
		}

		/// <summary>
		/// Returns true if passes this filter, false otherwise
		/// </summary>
		/// <param name="operation">DDL log operation to check against the filter</param>
		/// <returns>True if passes this filter, false otherwise</returns>
		public bool Passes(DdlLogOperation operation)
		{
			// Checks run in this order: operation type, transaction, then table. The first failure
			// returns false, so later counters are not touched.
			Interlocked.Increment(ref m_statistics.m_ddlOperationsAnalyzed);
			DdlLogOperation ddlOperation = operation;
			// A null DDL operation throws here, while the DML overload returns false for null.
			if (ddlOperation == null)
			{
				throw new EngineException("DDL operation object is of unexpected type.");
			}
			if (ddlOperation.DmlOperations != null)
			{
				// Counts DML operations nested in the DDL one; they are not filtered here.
				Interlocked.Add(ref m_statistics.m_dmlInDdlAnalyzed, ddlOperation.DmlOperations.Count);
			}
			if (DdlOperationTypesToPassMask == DdlOperationTypes.None)
			{
				Interlocked.Increment(ref m_statistics.m_ddlTypeExcluded);
				return false;
			}
			// Every bit of the operation type must be in the mask. For example, with a mask of
			// CreateTable | DropTable, an AlterTable operation gives AlterTable & mask !=
			// AlterTable and is rejected.
			if ((ddlOperation.OperationType & DdlOperationTypesToPassMask) != ddlOperation.OperationType)
			{
				Interlocked.Increment(ref m_statistics.m_ddlTypeExcluded);
				return false;
			}
			if (!Passes(ddlOperation.Transaction))
			{
				return false;
			}
			// The affected object's qualified name is tried first, then the parent's; the parent
			// fallback covers objects such as indexes or triggers whose table is the parent.
			ITable affectedTable = GetTable(ddlOperation.AffectedObjectQualifiedName);
			if (affectedTable == null)
			{
				affectedTable = GetTable(ddlOperation.ParentObjectQualifiedName);
			}
			if (affectedTable == null)
			{
				// A DDL operation with no resolvable table is rejected only when it is one of the
				// table-related types and unknown tables are not passed; other types pass this
				// check.
				if (IsTableRelatedOperation(ddlOperation)
						&& !PassUnknownTables)
				{
					return false;
				}
			}
			else
			{
				if (!Passes(affectedTable))
				{
					return false;
				}
			}
			Interlocked.Increment(ref m_statistics.m_ddlOperationsPassed);
			// Passed DDL operations are tallied per type in Statistics.m_ddls.
			m_statistics.UpdateDdlStats(ddlOperation.OperationType);
			return true;
		}

		/// <summary>
		/// Returns true if passes this filter, false otherwise
		/// </summary>
		/// <param name="operation">DML log operation to check against the filter</param>
		/// <returns>True if passes this filter, false otherwise</returns>
		public bool Passes(DmlLogOperation operation)
		{
			// DML checks run in this order: type mask, system-table rule, table, transaction, then
			// row fields. The first failure stops the chain.
			Interlocked.Increment(ref m_statistics.m_dmlOperationsAnalyzed);
			if (operation == null)
			{
				return false;
			}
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
			// When any DDL type is being passed, DML on system tables is dropped and counted as a
			// DML type exclusion.
			if (operation.Table.IsSystemTable && DdlOperationTypesToPassMask != DdlOperationTypes.None)
			{
				Interlocked.Increment(ref m_statistics.m_dmlTypeExcluded);
				return false;
			}
			if (!Passes(operation.Table))
			{
				return false;
			}
			if (!Passes(operation.Transaction))
			{
				return false;
			}
			// Row field filtering runs last; it is the only step that reads field values, and it
			// is skipped when no comparers are set.
			if (!PassesRows(operation))
			{
				return false;
			}
			Interlocked.Increment(ref m_statistics.m_dmlOperationsPassed);
			// A type outside the three listed cases, such as a combined flag value, is counted as
			// unknown.
			switch (operation.OperationType)
			{
				case DmlOperationType.DELETE:
					Interlocked.Increment(ref m_statistics.m_dmlDeletesPassed);
					break;
				case DmlOperationType.INSERT:
					Interlocked.Increment(ref m_statistics.m_dmlInsertsPassed);
					break;
				case DmlOperationType.UPDATE:
					Interlocked.Increment(ref m_statistics.m_dmlUpdatesPassed);
					break;
				default:
					Interlocked.Increment(ref m_statistics.m_dmlUnknownPassed);
					break;
			}
			return true;
		}

		/// <summary>
		/// Reads the file's operations, checks them against this filter and returns the ones that pass.
		/// </summary>
		/// <param name="enumerator"></param>
		/// <returns>The operations in the file that pass this filter.</returns>
		public IEnumerator<ILogOperation> GetFilteredEnumerator(IEnumerator<ILogOperation> enumerator)
		{
			// Lazy: operations are read and filtered only as the caller enumerates, so Statistics
			// grows during enumeration and is complete only once it ends.
			while (enumerator.MoveNext())
			{
				ILogOperation log = enumerator.Current;
				if (Passes(log))
				{
					yield return log;
				}
			}
		}

		/// <summary>
		/// Returns an enumerable collection of the operations that pass the filter criteria from the specified enumerator
		/// </summary>
		/// <param name="enumerator">The enumerator to read the log operations</param>
		/// <returns></returns>
		public IEnumerable<ILogOperation> GetFilteredOperations(IEnumerator<ILogOperation> enumerator)
		{
			// Wraps the lazy enumerator so callers can consume it as an IEnumerable.
			return new EnumeratorToEnumerable<ILogOperation>(GetFilteredEnumerator(enumerator));
		}

		/// <summary>
		/// Gets or sets the operation range from
		/// </summary>
		public Lsn OperationRangeFrom { get; set; }

		/// <summary>
		/// Gets or sets the operation range to
		/// </summary>
		public Lsn OperationRangeTo { get; set; }

		/// <summary>
		/// Returns true if passes this filter, false otherwise
		/// </summary>
		/// <param name="operation">ILogOperation to check against this filter</param>
		/// <returns>True if passes this filter, false otherwise</returns>
		public bool Passes(ILogOperation operation)
		{
			// Entry point for each operation. The LSN range is checked before the type-specific
			// overloads, and an operation that is neither DML nor DDL never passes.
			Interlocked.Increment(ref m_statistics.m_operationsAnalyzed);
			if (operation == null)
			{
				return false;
			}
			if (!PassesOperationsRange(operation))
			{
				return false;
			}
			bool passes = false;
			DmlLogOperation dmlOperation = operation as DmlLogOperation;
			if (dmlOperation != null)
			{
				passes = Passes(dmlOperation);
			}
			else
			{
				DdlLogOperation ddlOperation = operation as DdlLogOperation;
				if (ddlOperation != null)
				{
					passes = Passes(ddlOperation);
				}
			}
			if (passes)
			{
				Interlocked.Increment(ref m_statistics.m_operationsPassed);
			}
			return passes;
		}

		/// <summary>
		/// Returns true if this filter passes the row, false otherwise
		/// </summary>
		/// <param name="row">IRow to check against this filter</param>
		/// <returns>True if this filter passes the row, false otherwise</returns>
		public bool Passes(IRow row)
		{
			// Reached through RowFilterVisitor only after PassesRows has found comparers. Rows
			// count even when later rejected, and a null row fails without counting an exclusion.
			Interlocked.Increment(ref m_statistics.m_rowsAnalyzed);
			if (row == null)
			{
				return false;
			}
			if (!PassInvalidRows && !row.IsValid)
			{
				Interlocked.Increment(ref m_statistics.m_invalidRowExcluded);
				return false;
			}
			// First Filter
			bool passes = true;
			bool isFirst = true;
			// Only comparers for the row's table are combined, in array order; if none match the
			// table, passes stays true and the row passes.
			foreach (FieldComparer comparer in FieldComparerItemsToPass)
			{
				if (comparer.Table == row.Table.Id)
				{
					// Stops once the result can no longer change: an And after false, or an Or
					// after true. For example, A true followed by Or B skips B and passes.
					if (!isFirst &&
							((comparer.LogicalOp == DmlFilterFieldLogicalOperator.And && !passes) ||
							 comparer.LogicalOp == DmlFilterFieldLogicalOperator.Or & passes))
					{
						break;
					}
					// The first matching comparer sets the result, and later ones fold in with
					// their own LogicalOp.
					bool nextPass = PassesFieldComparer(row, comparer);
					if (isFirst)
					{
						passes = nextPass;
					}
					else if (comparer.LogicalOp == DmlFilterFieldLogicalOperator.Or)
					{
						passes |= nextPass;
					}
					else
					{
						passes &= nextPass;
					}
					isFirst = false;
				}
			}
			if (!passes)
			{
				Interlocked.Increment(ref m_statistics.m_fieldOperationChainingExcluded);
				return false;
			}
			Interlocked.Increment(ref m_statistics.m_rowsPassed);
			return true;
		}

		/// <summary>
		/// Returns true if passes this filter, false otherwise
		/// </summary>
		/// <param name="table">ITable to check against this filter</param>
		/// <returns>True if passes this filter, false otherwise</returns>
		public bool Passes(ITable table)
		{
			if (table == null)
			{
				return false;
			}
			bool passes;
			// A cache hit returns the stored verdict without touching any counter, so
			// tablesAnalyzed counts rule evaluations, not calls.
			if (m_tableStatesCache.Query(table.Id, out passes))
			{
				return passes;
			}
			passes = PassesAllFilters(table);
			// The cache key is the raw table id, before the mapping applied in PassesAllFilters.
			m_tableStatesCache.Add(table.Id, passes);
			Interlocked.Increment(ref m_statistics.m_tablesAnalyzed);
			return passes;
		}

		/// <summary>
		/// Gets or sets the begin time range from
		/// </summary>
		public DateTime BeginTimeRangeFrom
		{
			// The lower begin-time bound is derived like EndTimeRangeFrom.
			get { return GetTimeFromTimeRange(BeginTimeRangeType, m_beginTimeFrom); }
			set { m_beginTimeFrom = value; }
		}

		/// <summary>
		/// Gets or sets the begin time range to
		/// </summary>
		public DateTime BeginTimeRangeTo
		{
			get
			{
				// The upper begin-time bound is derived like EndTimeRangeTo, and is exclusive in
				// PassesAllFilters.
				switch (BeginTimeRangeType)
				{
					case TimeRange.Custom:
						return m_beginTimeTo;
					case TimeRange.TimeSpanFromFirstOperation:
						return FirstTransactionBeginTime.Add(DeltaTimeSpan);
					default:
						return DateTime.MaxValue;
				}
			}
			set { m_beginTimeTo = value; }
		}

		/// <summary>
		/// Gets or sets the first transaction begin time
		/// </summary>
		public DateTime FirstTransactionBeginTime { get; set; }

		/// <summary>
		/// Gets or sets the last transaction end time
		/// </summary>
		public DateTime LastTransactionEndTime { get; set; }

		/// <summary>
		/// Returns true if passes this filter, false otherwise
		/// </summary>
		/// <param name="transaction">Transaction to check against this filter</param>
		/// <returns>True if passes this filter, false otherwise</returns>
		public bool Passes(Transaction transaction)
		{
			// Analyzed is counted before the null, type and cache checks, so repeat visits of one
			// transaction are counted each time.
			Interlocked.Increment(ref m_statistics.m_transactionsAnalyzed);
			if (transaction == null)
			{
				return false;
			}
			// Transactions that are not of type User are rejected without any exclusion counter.
			if (transaction.Type != TransactionType.User)
			{
				return false;
			}
			bool passes;
			// The verdict is cached per transaction id; because of that, changing time bounds or
			// lists after filtering has started does not affect transactions already cached.
			if (m_transactionStatesCache.Query(transaction.Id, out passes))
			{
				return passes;
			}
			passes = PassesAllFilters(transaction);
			m_transactionStatesCache.Add(transaction.Id, passes);
			return passes;
		}

		/// <summary>
		/// Rebuilds every non-serialized helper after deserialization and binds the filter to a
		/// database. It also resets statistics and empties both verdict caches, so earlier verdicts
		/// are not reused.
		/// </summary>
		public void CreateNonSerializableObjects(Database db)
		{
			m_statistics = new Statistics();
			m_transactionStatesCache = new ObjectCache<TransactionId, bool>(TRANSACTION_STATES_CACHE_SIZE);
			m_tableStatesCache = new ObjectCache<int, bool>(TABLE_STATES_CACHE_SIZE);
			m_rowFilterVisitor = new RowFilterVisitor(this);
			m_database = db;
		}

		/// <summary>
		/// Resets current filtering statistics
		/// </summary>
		public void ResetStatistics()
		{
			// Only the counters are replaced; the verdict caches remain, so tables already cached
			// are not counted again in tablesAnalyzed.
			m_statistics = new Statistics();
		}

		/// <summary>
		/// Appends by copying into a new array one longer and assigning through
		/// DescriptionsToExclude, so the sorted lookup list is rebuilt too.
		/// </summary>
		private void AddDescriptionToExclude(string description)
		{
			if (m_descriptionsToExclude == null)
			{
				DescriptionsToExclude = new[] { description };
				return;
			}
			string[] copy = new string[m_descriptionsToExclude.Length + 1];
			m_descriptionsToExclude.CopyTo(copy, 0);
			copy[copy.Length - 1] = description;
			DescriptionsToExclude = copy;
		}

		private static DmlOperationType[] ConvertFlagsToValues(DmlOperationType flags)
		{
			List<DmlOperationType> values = new List<DmlOperationType>();
			// Keeps each member except All whose bits are all set in flags. A zero-valued member
			// always satisfies (flags & type) == type. Example: INSERT | DELETE yields INSERT and
			// DELETE.
			foreach (DmlOperationType type in Enum.GetValues(typeof(DmlOperationType)))
			{
				if (type != DmlOperationType.All
						&& (flags & type) == type)
				{
					values.Add(type);
				}
			}
			return values.ToArray();
		}

		private static DdlOperationTypes[] ConvertFlagsToValues(DdlOperationTypes flags)
		{
			List<DdlOperationTypes> values = new List<DdlOperationTypes>();
			foreach (DdlOperationTypes type in Enum.GetValues(typeof(DdlOperationTypes)))
			{
				if (type != DdlOperationTypes.All
						&& (flags & type) == type)
				{
					values.Add(type);
				}
			}
			return values.ToArray();
		}

		/// <summary>
		/// Null means no restriction (All), while an empty sequence ORs nothing and gives None,
		/// which rejects every DML operation.
		/// </summary>
		private static DmlOperationType ConvertValuesToFlags(IEnumerable<DmlOperationType> values)
		{
			if (values == null)
			{
				return DmlOperationType.All;
			}
			DmlOperationType flags = DmlOperationType.None;
			foreach (DmlOperationType value in values)
			{
				flags |= value;
			}
			return flags;
		}

		/// <summary>
		/// The same null-means-All and empty-means-None rule for DDL types.
		/// </summary>
		private static DdlOperationTypes ConvertValuesToFlags(IEnumerable<DdlOperationTypes> values)
		{
			if (values == null)
			{
				return DdlOperationTypes.All;
			}
			DdlOperationTypes flags = DdlOperationTypes.None;
			foreach (DdlOperationTypes value in values)
			{
				flags |= value;
			}
			return flags;
		}

		/// <summary>
		/// Example: user ids [5, 7], system ids [2] and excluded ids [7] give [5, 2]; user ids come
		/// first, then system ids, duplicates are kept, and the original order is preserved.
		/// </summary>
		private void CreateAllTableList()
		{
			List<int> allTableList = new List<int>();
			if (m_userTableIdsToPass != null)
			{
				allTableList.AddRange(m_userTableIdsToPass);
			}
			if (m_systemTableIdsToPass != null)
			{
				allTableList.AddRange(m_systemTableIdsToPass);
			}
			if (m_tableIdsToExclude != null)
			{
				m_tableIdsToPass = allTableList.Where(p => !m_tableIdsToExclude.Any(p2 => p2 == p)).ToArray();
			}
			else
			{
				m_tableIdsToPass = allTableList.ToArray();
			}
		}

		/// <summary>
		/// A null or empty exclude list excludes nothing. On a match, the ref counter, a field in
		/// Statistics, is incremented in place.
		/// </summary>
		private static bool ExcludedByFilter<TValueType>(SortedList<TValueType, object> sortedListToExclude, TValueType value, ref int excludeStatsCounter)
		{
			if (sortedListToExclude != null
					&& sortedListToExclude.Count != 0
					&& sortedListToExclude.ContainsKey(value))
			{
				Interlocked.Increment(ref excludeStatsCounter);
				return true;
			}
			return false;
		}

		private static bool ExcludedByFilter(SortedList<string, object> sortedListToExclude, string value, ref int excludeStatsCounter)
		{
			if (sortedListToExclude == null
					|| sortedListToExclude.Count == 0)
			{
				return false;
			}
			// Upper-cases with the current culture, the same transform GetSortedStringList applied
			// to the keys, so the match ignores case.
			string canonicalValue = value.ToUpper(CultureInfo.CurrentCulture);
			if (sortedListToExclude.ContainsKey(canonicalValue))
			{
				Interlocked.Increment(ref excludeStatsCounter);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Turns the comparer's text Value into a typed value once and caches it on the comparer,
		/// using the type of the first field it is checked against. A parse failure leaves
		/// ComparableValue null, and Passes(IField, …) then lets every field through.
		/// </summary>
		private static void GenerateComparisonValue(DatabaseFieldType type, FieldComparer comparisonItem)
		{
			if (comparisonItem == null)
			{
				return;
			}
			if (comparisonItem.HasBeenInitialized)
			{
				return;
			}
			// Equal with UseRegex builds a Regex instead of a typed value.
			if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.Equal
					&& comparisonItem.UseRegex)
			{
				GenerateRegexObject(type, comparisonItem);
				return;
			}
			try
			{
				switch (type)
				{
					case DatabaseFieldType.BIGINT:
						comparisonItem.ComparableValue = Int64.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
						break;
					// Binary-like types are stored as bytes in ComparableByteArray, not in
					// ComparableValue.
					case DatabaseFieldType.BINARY:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.BIT:
						comparisonItem.ComparableValue = Boolean.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.CHAR:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.DATE:
						comparisonItem.ComparableValue = DateTime.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
						break;
					case DatabaseFieldType.DATETIME:
						comparisonItem.ComparableValue = SqlDateTime.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.DATETIME2:
						comparisonItem.ComparableValue = DateTime.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
						break;
					case DatabaseFieldType.DATETIMEOFFSET:
						comparisonItem.ComparableValue = DateTimeOffset.Parse(comparisonItem.Value, CultureInfo.InvariantCulture);
						break;
					case DatabaseFieldType.DECIMAL:
						comparisonItem.ComparableValue = SqlDecimal.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.FLOAT:
						comparisonItem.ComparableValue = SqlDouble.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.FILESTREAM:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.GEOGRAPHY:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.GEOMETRY:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.HIERARCHYID:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.INT:
						comparisonItem.ComparableValue = SqlInt32.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.MONEY:
						comparisonItem.ComparableValue = SqlMoney.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.NCHAR:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.NTEXT:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.NUMERIC:
						comparisonItem.ComparableValue = SqlDecimal.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.NVARCHAR:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.REAL:
						comparisonItem.ComparableValue = SqlSingle.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.SMALLDATETIME:
						comparisonItem.ComparableValue = SqlDateTime.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.SMALLINT:
						comparisonItem.ComparableValue = SqlInt16.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.SMALLMONEY:
						comparisonItem.ComparableValue = SqlMoney.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.SQLVARIANT:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.UDT:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.TEXT:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.TIME:
						comparisonItem.ComparableValue = TimeSpan.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.TIMESTAMP:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.TINYINT:
						comparisonItem.ComparableValue = SqlByte.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.UNIQUEIDENTIFIER:
						comparisonItem.ComparableValue = SqlGuid.Parse(comparisonItem.Value);
						break;
					case DatabaseFieldType.VARBINARY:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.IMAGE:
						HexStringToByteArray(comparisonItem);
						break;
					case DatabaseFieldType.VARCHAR:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					case DatabaseFieldType.XML:
						comparisonItem.ComparableValue = comparisonItem.Value;
						break;
					// Unknown leaves ComparableValue as it was, so comparisons on such columns
					// depend on its prior value.
					case DatabaseFieldType.Unknown:
						// Nothing to do for unknown as it could be data that any number of inputs would be.
						break;
				}
			}
			catch (Exception ex)
			{
				// Parse errors are logged and not thrown, so one bad filter value does not stop
				// the parse.
				comparisonItem.ComparableValue = null;
				Logger.Exception(ex);
			}
			// Set even after a failure, so the failing parse and its log entry happen only once
			// for each comparer.
			comparisonItem.HasBeenInitialized = true;
		}

		private static void GenerateRegexObject(DatabaseFieldType type, FieldComparer comparisonItem)
		{
			switch (type)
			{
				case DatabaseFieldType.BIGINT:
				case DatabaseFieldType.BINARY:
				case DatabaseFieldType.BIT:
				case DatabaseFieldType.DATE:
				case DatabaseFieldType.DATETIME:
				case DatabaseFieldType.DATETIME2:
				case DatabaseFieldType.DATETIMEOFFSET:
				case DatabaseFieldType.DECIMAL:
				case DatabaseFieldType.FLOAT:
				case DatabaseFieldType.FILESTREAM:
				case DatabaseFieldType.GEOGRAPHY:
				case DatabaseFieldType.GEOMETRY:
				case DatabaseFieldType.HIERARCHYID:
				case DatabaseFieldType.INT:
				case DatabaseFieldType.MONEY:
				case DatabaseFieldType.NUMERIC:
				case DatabaseFieldType.REAL:
				case DatabaseFieldType.SMALLDATETIME:
				case DatabaseFieldType.SMALLINT:
				case DatabaseFieldType.SMALLMONEY:
				case DatabaseFieldType.SQLVARIANT:
				case DatabaseFieldType.TIME:
				case DatabaseFieldType.TIMESTAMP:
				case DatabaseFieldType.TINYINT:
				case DatabaseFieldType.UNIQUEIDENTIFIER:
				case DatabaseFieldType.VARBINARY:
				case DatabaseFieldType.IMAGE:
					// Case matching does not apply to these types.
					comparisonItem.MatchCase = false;
					break;
			}
			// For Equal, Value is used unchanged as a regex pattern; IsMatch is unanchored, so a
			// match anywhere in the text counts.
			switch (comparisonItem.ComparisonOp)
			{
				case DmlFilterFieldComparisonOperator.Equal:
					// A Regex that was already built is kept, so later calls do not rebuild it.
					if (comparisonItem.Regex == null
							&& comparisonItem.UseRegex)
					{
						if (comparisonItem.MatchCase)
						{
							comparisonItem.Regex = new Regex(comparisonItem.Value);
						}
						else
						{
							comparisonItem.Regex = new Regex(comparisonItem.Value, RegexOptions.IgnoreCase);
						}
					}
					break;
				case DmlFilterFieldComparisonOperator.Like:
					string newVal = comparisonItem.Value;
					// Replaces "%" with ".*" for Regex wildcard
					newVal = Regex.Replace(newVal, "%", ".*");
					// Replaces "_" with "." for Regex total match wildcard
					newVal = Regex.Replace(newVal, "_", ".");
					if (comparisonItem.MatchCase)
					{
						comparisonItem.Regex = new Regex(newVal);
					}
					else
					{
						comparisonItem.Regex = new Regex(newVal, RegexOptions.IgnoreCase);
					}
					break;
			}
			comparisonItem.HasBeenInitialized = true;
		}

		/// <summary>
		/// Gives the SQL-style operator text used only when logging comparers; an unknown operator
		/// renders as empty.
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
		/// Null stays null, meaning "no criterion"; duplicates collapse to one key, and an empty
		/// array gives an empty list, which the zero-count variants treat as "pass nothing".
		/// </summary>
		private static SortedList<TItemType, object> GetSortedList<TItemType>(TItemType[] items)
		{
			if (items == null)
			{
				return null;
			}
			SortedList<TItemType, object> sortedList = new SortedList<TItemType, object>();
			foreach (TItemType item in items)
			{
				if (!sortedList.ContainsKey(item))
				{
					sortedList.Add(item, null);
				}
			}
			return sortedList;
		}

		/// <summary>
		/// Names are upper-cased with the current culture so that lookups ignore case. The lookups
		/// use the same culture, and changing one side breaks matching. An empty input gives an
		/// empty list, not null.
		/// </summary>
		private static SortedList<string, object> GetSortedStringList(IEnumerable<string> items)
		{
			if (items == null)
			{
				return null;
			}
			SortedList<string, object> sortedList = new SortedList<string, object>();
			foreach (string item in items)
			{
				string itemNormalized = item.ToUpper(CultureInfo.CurrentCulture);
				if (!sortedList.ContainsKey(itemNormalized))
				{
					sortedList.Add(itemNormalized, null);
				}
			}
			return sortedList;
		}

		/// <summary>
		/// Resolves a qualified name to a table through the lazily built map; unknown or null names
		/// give null.
		/// </summary>
		private ITable GetTable(string fullName)
		{
			if (fullName == null)
			{
				return null;
			}
			if (m_cachedTables == null)
			{
				m_cachedTables = new SortedList<string, ITable>();
				// SortedList.Add needs each FullName to be unique, and lookups use the default
				// case-sensitive string comparer.
				foreach (ITable table in m_database.TablesCollection)
				{
					m_cachedTables.Add(table.FullName, table);
				}
			}
			ITable returnVal = null;
			m_cachedTables.TryGetValue(fullName, out returnVal);
			return returnVal;
		}

		/// <summary>
		/// Computes a lower time bound. Example: LastTransactionEndTime 18:00 with a three-hour
		/// DeltaTimeSpan gives 15:00; TimeSpanFromFirstOperation falls to the default and uses the
		/// stored date.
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
				default:
					return date;
			}
		}

		/// <summary>
		/// Reads two hex digits per byte. Example: "0A1F" becomes {0x0A, 0x1F}. With an odd length,
		/// Substring throws before ComparableByteArray is assigned, and the catch in
		/// GenerateComparisonValue logs it.
		/// </summary>
		private static void HexStringToByteArray(FieldComparer comparisonItem)
		{
			int length = comparisonItem.Value.Length;
			byte[] data = new byte[length / 2];
			for (int i = 0; i < length; i += 2)
			{
				data[i / 2] = Convert.ToByte(comparisonItem.Value.Substring(i, 2), 16);
			}
			comparisonItem.ComparableByteArray = data;
		}

		/// <summary>
		/// Null and zero count are both "empty" for logging decisions.
		/// </summary>
		private static bool IsEmpty<T>(ICollection<T> collection)
		{
			return collection == null || collection.Count == 0;
		}

		/// <summary>
		/// Uses exact equality, so only an operation whose type is exactly one of these listed
		/// types counts as table-related.
		/// </summary>
		private static bool IsTableRelatedOperation(DdlLogOperation ddlOperation)
		{
			return ddlOperation.OperationType == DdlOperationTypes.AlterTable
					|| ddlOperation.OperationType == DdlOperationTypes.CreateTable
					|| ddlOperation.OperationType == DdlOperationTypes.DropTable
					|| ddlOperation.OperationType == DdlOperationTypes.CreateCheckConstraint
					|| ddlOperation.OperationType == DdlOperationTypes.AlterCheckConstraint
					|| ddlOperation.OperationType == DdlOperationTypes.CreateDefaultConstraint
					|| ddlOperation.OperationType == DdlOperationTypes.AlterDefaultConstraint
					|| ddlOperation.OperationType == DdlOperationTypes.CreateIndex
					|| ddlOperation.OperationType == DdlOperationTypes.AlterIndex
					|| ddlOperation.OperationType == DdlOperationTypes.DropIndex
					|| ddlOperation.OperationType == DdlOperationTypes.CreateTrigger
					|| ddlOperation.OperationType == DdlOperationTypes.AlterTrigger
					|| ddlOperation.OperationType == DdlOperationTypes.DropTrigger
					|| ddlOperation.OperationType == DdlOperationTypes.TruncateTable;
		}

		/// <summary>
		/// Renders a comparer as "Table.Column op value". Nested conditions follow, each prefixed
		/// by its LogicalOp, inside parentheses; "Match Case" is added only at the top level.
		/// </summary>
		private void LogFieldComparer(StringBuilder output, FieldComparer comparer, bool topLevelField)
		{
			if (!topLevelField)
			{
				output.AppendFormat(CultureInfo.InvariantCulture, " {0} ", comparer.LogicalOp.ToString());
			}
			if (comparer.Conditions.Count > 0)
			{
				output.Append("(");
			}
			string tableName = string.Empty;
			// The table name is looked up first among user tables, then among system tables.
			foreach (TableName tableValuePair in m_database.UserTableNames)
			{
				if (tableValuePair.Id == comparer.Table)
				{
					tableName = tableValuePair.Name;
					break;
				}
			}
			if (string.IsNullOrEmpty(tableName))
			{
				foreach (TableName tableValuePair in m_database.SystemTableNames)
				{
					if (tableValuePair.Id == comparer.Table)
					{
						tableName = tableValuePair.Name;
						break;
					}
				}
			}
			if(string.IsNullOrEmpty(tableName))
			{
				output.AppendFormat("Unknown table id: {0}", comparer.Table);
				return;
			}
			var columns = m_database.GetTableColumns(comparer.Table);
			// Column ids are 1-based, hence the Column - 1 index below. For example, column 3
			// reads columns[2].
			if(columns.Count < comparer.Column)
			{
				output.AppendFormat("Unknown column id: {0}", comparer.Column);
				return;
			}
			output.AppendFormat(CultureInfo.InvariantCulture, "{0}.{1} {2} {3}", tableName,
				columns[comparer.Column - 1].name,
				GetComparisonOperatorString(comparer.ComparisonOp),
				comparer.Value);
			if (comparer.Conditions.Count > 0)
			{
				foreach (FieldComparer subComparer in comparer.Conditions)
				{
					LogFieldComparer(output, subComparer, false);
				}
				output.Append(")");
			}
			if (topLevelField
					&& comparer.MatchCase)
			{
				output.Append(" Match Case");
			}
		}

		/// <summary>
		/// Records one field verdict in Statistics and returns it unchanged.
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
		/// Suppresses zero counters so the log lists only rules that excluded something.
		/// </summary>
		private static void LogStatisticsValue(string message, long value)
		{
			if (value != 0)
			{
				Logger.Info(message, value);
			}
		}

		/// <summary>
		/// A null or empty pass list restricts nothing; otherwise the value must be a key, and a
		/// miss is counted through the ref counter.
		/// </summary>
		private static bool PassedByFilter<TValueType>(SortedList<TValueType, object> sortedListToPass, TValueType value, ref int excludeStatsCounter)
		{
			if (sortedListToPass == null
					|| sortedListToPass.Count == 0
					|| sortedListToPass.ContainsKey(value))
			{
				return true;
			}
			Interlocked.Increment(ref excludeStatsCounter);
			return false;
		}

		private static bool PassedByFilter(SortedList<string, object> sortedListToPass, string value, ref int excludeStatsCounter)
		{
			if (sortedListToPass == null
					|| sortedListToPass.Count == 0)
			{
				return true;
			}
			string canonicalValue = value.ToUpper(CultureInfo.CurrentCulture);
			if (sortedListToPass.ContainsKey(canonicalValue))
			{
				return true;
			}
			Interlocked.Increment(ref excludeStatsCounter);
			return false;
		}

		/// <summary>
		/// Treats an empty but non-null list as "pass nothing", unlike PassedByFilter, where empty
		/// means "pass all"; null still passes all.
		/// </summary>
		private static bool PassedByFilterWithZeroCountTest<TValueType>(SortedList<TValueType, object> sortedListToPass, TValueType value, ref int excludeStatsCounter)
		{
			if (sortedListToPass != null && sortedListToPass.Count == 0)
			{
				Interlocked.Increment(ref excludeStatsCounter);
				return false;
			}
			return PassedByFilter(sortedListToPass, value, ref excludeStatsCounter);
		}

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
		/// A field of another table counts as passing, and a field of the same table but another
		/// column counts as failing, so PassesFieldComparer keeps scanning until it reaches the
		/// target column.
		/// </summary>
		private bool Passes(IField field, FieldComparer comparisonItem)
		{
			Interlocked.Increment(ref m_statistics.m_fieldsAnalyzed);
			if (field == null)
			{
				return false;
			}
			if (field.Column.TableOwnerId != comparisonItem.Table)
			{
				return true;
			}
			if (field.Column.Id != comparisonItem.Column)
			{
				return false;
			}
			// A null field passes only the IsNull operator, and IsNull rejects every non-null
			// field.
			if (field.IsNull)
			{
				if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.IsNull)
				{
					return true;
				}
				return false;
			}
			if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.IsNull)
			{
				return false;
			}
			int compare = 0;
			DatabaseFieldType type = (DatabaseFieldType)field.Column.TypeId;
			// Parsing is deferred to here because the comparer's column type is known only from
			// the field.
			GenerateComparisonValue(type, comparisonItem);
			if (comparisonItem.ComparisonOp == DmlFilterFieldComparisonOperator.Equal
					&& comparisonItem.UseRegex)
			{
				return PassesRegex(field, comparisonItem);
			}
			switch (type)
			{
				case DatabaseFieldType.CHAR:
				case DatabaseFieldType.NCHAR:
				case DatabaseFieldType.NTEXT:
				case DatabaseFieldType.NVARCHAR:
				case DatabaseFieldType.TEXT:
				case DatabaseFieldType.UDT:
				case DatabaseFieldType.VARCHAR:
				case DatabaseFieldType.XML:
					// A value that failed to parse (null) lets the field pass instead of rejecting
					// it.
					if (comparisonItem.ComparableValue == null)
					{
						return true;
					}
					return PassesStringCompare(field, comparisonItem);

				case DatabaseFieldType.BINARY:
				case DatabaseFieldType.FILESTREAM:
				case DatabaseFieldType.GEOGRAPHY:
				case DatabaseFieldType.GEOMETRY:
				case DatabaseFieldType.HIERARCHYID:
				case DatabaseFieldType.VARBINARY:
				case DatabaseFieldType.IMAGE:
				case DatabaseFieldType.SQLVARIANT:
					if (comparisonItem.ComparableByteArray == null)
					{
						return true;
					}
					return PassesHexCompare(field, comparisonItem);
				default:
					if (comparisonItem.ComparableValue == null)
					{
						return true;
					}
					// The sign of CompareTo feeds PassesOperator. Example: field 42, filter 10,
					// GreaterThan gives compare > 0, so the field passes.
					compare = (field.GetValue() as IComparable).CompareTo(comparisonItem.ComparableValue);
					return PassesOperator(compare, comparisonItem.ComparisonOp);
			}
		}

		/// <summary>
		/// Table rules in order: fixed excluded ids, system or user table switches and empty pass
		/// lists, unknown tables, then exclusion and pass lists checked against the mapped id.
		/// </summary>
		private bool PassesAllFilters(ITable table)
		{
			if (table.Id == DBO_ALLOCATION_ID ||
					table.Id == SYSTEM_TABLE_ZERO_ID)
			{
				Interlocked.Increment(ref m_statistics.m_tableIdExcluded);
				return false;
			}
			if (table.IsSystemTable)
			{
				// A non-null empty system pass list rejects every system table, even when
				// PassSystemTables is true.
				if (!PassSystemTables ||
						(m_systemTableIdsToPass != null &&
						m_systemTableIdsToPass.Length == 0))
				{
					Interlocked.Increment(ref m_statistics.m_systemTableExcluded);
					return false;
				}
			}
			else if (table.IsKnown)
			{
				if (!PassUserTables ||
						(m_userTableIdsToPass != null &&
						m_userTableIdsToPass.Length == 0))
				{
					Interlocked.Increment(ref m_statistics.m_userTableExcluded);
					return false;
				}
			}
			if (!PassUnknownTables &&
					!table.IsKnown)
			{
				Interlocked.Increment(ref m_statistics.m_unknownTableExcluded);
				return false;
			}
			int id = table.Id;
			if (m_database != null)
			{
				// From here on, the list checks use whatever id FindTableMapping returns.
				id = m_database.FindTableMapping(id);
			}
			if (ExcludedByFilter(m_sortedTableIdsToExclude, id, ref m_statistics.m_tableIdExcluded))
			{
				return false;
			}
			// Pass lists apply only to known tables, or to tables whose id the mapping changed; an
			// unknown unmapped table skips them.
			if (table.IsKnown ||
					id != table.Id)
			{
				if (table.IsSystemTable)
				{
					if (!PassedByFilterWithZeroCountTest(m_sortedSystemTableIdsToPass, id, ref m_statistics.m_tableIdExcluded))
					{
						return false;
					}
				}
				else if (!PassedByFilterWithZeroCountTest(m_sortedUserTableIdsToPass, id, ref m_statistics.m_tableIdExcluded))
				{
					return false;
				}
			}
			Interlocked.Increment(ref m_statistics.m_tablesPassed);
			return true;
		}

		private bool PassesAllFilters(Transaction trans)
		{
			// Time ranges are skipped for Unknown state. Begin time must lie in [from, to): for a
			// range of 10:00 to 12:00, a begin at 12:00 is rejected and one at 10:00 is kept.
			if (trans.State != TransactionState.Unknown)
			{
				if (trans.BeginTime < BeginTimeRangeFrom
						|| trans.BeginTime >= BeginTimeRangeTo)
				{
					Interlocked.Increment(ref m_statistics.m_beginTimeRangeExcluded);
					return false;
				}
				// Detached transactions skip the end-time check, and later the duration check as
				// well.
				if (trans.State != TransactionState.Detached)
				{
					if (trans.EndTime < EndTimeRangeFrom
							|| trans.EndTime >= EndTimeRangeTo)
					{
						Interlocked.Increment(ref m_statistics.m_endTimeRangeExcluded);
						return false;
					}
				}
			}
			if (!PassedByFilter(m_sortedStatesToPass, trans.State, ref m_statistics.m_stateExcluded))
			{
				return false;
			}
			if (!PassedByFilter(m_sortedSpidsToPass, trans.Spid, ref m_statistics.m_spidsExcluded))
			{
				return false;
			}
			if (trans.UserIsKnown)
			{
				// The zero-count variant rejects every known user when UserNamesToPass was set to
				// an empty non-null array. A null list passes everyone.
				if (!PassedByFilterWithZeroCountTest(m_sortedUserNamesToPass, trans.UserName, ref m_statistics.m_userNameExcluded))
				{
					return false;
				}
				if (ExcludedByFilter(m_sortedUserNamesToExclude, trans.UserName, ref m_statistics.m_userNameExcluded))
				{
					return false;
				}
			}
			else if (!PassUnknownUsers)
			{
				Interlocked.Increment(ref m_statistics.m_unknownUserExcluded);
				return false;
			}
			// Duration must lie in [MinDurationToPass, MaxDurationToPass).
			if (trans.State != TransactionState.Detached
					&& (trans.Duration < MinDurationToPass
							|| MaxDurationToPass <= trans.Duration))
			{
				Interlocked.Increment(ref m_statistics.m_durationExcluded);
				return false;
			}
			// Description lists: an empty or null pass list passes every description; the exclude
			// list is then checked.
			if (!PassedByFilter(m_sortedDescriptionsToPass, trans.Description, ref m_statistics.m_descriptionExcluded))
			{
				return false;
			}
			if (ExcludedByFilter(m_sortedDescriptionsToExclude, trans.Description, ref m_statistics.m_descriptionExcluded))
			{
				return false;
			}
			Interlocked.Increment(ref m_statistics.m_transactionsPassed);
			// States outside these four cases pass without a per-state tally.
			switch (trans.State)
			{
				case TransactionState.Aborted:
					Interlocked.Increment(ref m_statistics.m_abortedTransactionsPassed);
					break;
				case TransactionState.Committed:
					Interlocked.Increment(ref m_statistics.m_committedTransactionsPassed);
					break;
				case TransactionState.Detached:
					Interlocked.Increment(ref m_statistics.m_runningTransactionsPassed);
					break;
				case TransactionState.Unknown:
					Interlocked.Increment(ref m_statistics.m_unknownTransactionsPassed);
					break;
			}
			return true;
		}

		/// <summary>
		/// The root comparer holds when any field of the row satisfies it, and the scan stops at
		/// the first match. Nested conditions then fold left to right with short-circuit.
		/// </summary>
		private bool PassesFieldComparer(IRow row, FieldComparer comparer)
		{
			bool current = false;
			bool next = false;
			foreach (Field field in row)
			{
				if (Passes(field, comparer))
				{
					current = true;
					break;
				}
			}
			foreach (FieldComparer subComparer in comparer.Conditions)
			{
				// Example: a false root followed by And B, then Or C, stops at B, so C is never
				// evaluated and the result is false.
				if (subComparer.LogicalOp == DmlFilterFieldLogicalOperator.And && !current)
				{
					break;
				}
				if (subComparer.LogicalOp == DmlFilterFieldLogicalOperator.Or & current)
				{
					break;
				}
				next = PassesFieldComparer(row, subComparer);
				if (subComparer.LogicalOp == DmlFilterFieldLogicalOperator.Or)
				{
					current |= next;
				}
				else
				{
					current &= next;
				}
			}
			return current;
		}

		/// <summary>
		/// Length decides first: a shorter stream gives -1 and a longer one gives 1 whatever its
		/// content. Equal lengths compare unsigned bytes in order; for example, {01, 02} against
		/// {01, 03} gives -1.
		/// </summary>
		private bool PassesHexCompare(IField field, FieldComparer comparisonItem)
		{
			if (comparisonItem.ComparableByteArray == null)
			{
				return true;
			}
			int comparisonResult = 0;
			byte[] readByte = new byte[1];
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
					for (int i = 0; i < comparisonItem.ComparableByteArray.Length; ++i)
					{
						// If we can read a byte from the stream...
						if (stream.Read(readByte, 0, 1) > 0)
						{
							if (readByte[0] < comparisonItem.ComparableByteArray[i])
							{
								comparisonResult = -1;
								break;
							}
							else if (readByte[0] > comparisonItem.ComparableByteArray[i])
							{
								comparisonResult = 1;
								break;
							}
						}
						else
						{
							// If the stream ends early, the field counts as less than the filter
							// value.
							comparisonResult = -1;
							break;
						}
					}
				}
			}
			return PassesOperator(comparisonResult, comparisonItem.ComparisonOp);
		}

		/// <summary>
		/// A zero Lsn leaves that end open. The lower bound is exclusive (an Lsn equal to
		/// OperationRangeFrom is rejected), and the upper bound is inclusive.
		/// </summary>
		private bool PassesOperationsRange(ILogOperation operation)
		{
			if (!OperationRangeFrom.IsZero
					&& operation.Lsn <= OperationRangeFrom)
			{
				Interlocked.Increment(ref m_statistics.m_beginOperationsRangeExcluded);
				return false;
			}
			if (!OperationRangeTo.IsZero
					&& operation.Lsn > OperationRangeTo)
			{
				Interlocked.Increment(ref m_statistics.m_endOperationsRangeExcluded);
				return false;
			}
			return true;
		}

		private bool PassesOperator(int comparisonResult, DmlFilterFieldComparisonOperator comparisonOp)
		{
			bool passes;
			switch (comparisonOp)
			{
				case DmlFilterFieldComparisonOperator.Equal:
					passes = comparisonResult == 0;
					break;
				case DmlFilterFieldComparisonOperator.NotEqual:
					passes = comparisonResult != 0;
					break;
				case DmlFilterFieldComparisonOperator.GreaterThan:
					passes = comparisonResult > 0;
					break;
				case DmlFilterFieldComparisonOperator.LessThan:
					passes = comparisonResult < 0;
					break;
				case DmlFilterFieldComparisonOperator.GreaterThanOrEqual:
					passes = comparisonResult >= 0;
					break;
				case DmlFilterFieldComparisonOperator.LessThanOrEqual:
					passes = comparisonResult <= 0;
					break;
				// Like passes on 0, which PassesStringCompare returns for a substring match.
				case DmlFilterFieldComparisonOperator.Like:
					passes = comparisonResult == 0;
					break;
				// An unknown operator logs an error and passes, without updating the field
				// counters.
				default:
					Logger.Error("Unknown comparison operator: {0}", comparisonOp);
					return true;
			}
			return LogOperatorPassed(passes);
		}

		private bool PassesRegex(IField field, FieldComparer comparisonItem)
		{
			// A comparer without a Regex lets the field pass.
			if (comparisonItem.Regex == null)
			{
				return true;
			}
			string stringVal;
			DatabaseFieldType type = (DatabaseFieldType)field.Column.TypeId;
			switch (type)
			{
				case DatabaseFieldType.BIGINT:
				case DatabaseFieldType.BIT:
				case DatabaseFieldType.DATE:
				case DatabaseFieldType.DATETIME:
				case DatabaseFieldType.DATETIME2:
				case DatabaseFieldType.DATETIMEOFFSET:
				case DatabaseFieldType.DECIMAL:
				case DatabaseFieldType.FLOAT:
				case DatabaseFieldType.INT:
				case DatabaseFieldType.MONEY:
				case DatabaseFieldType.NUMERIC:
				case DatabaseFieldType.REAL:
				case DatabaseFieldType.SMALLDATETIME:
				case DatabaseFieldType.SMALLINT:
				case DatabaseFieldType.SMALLMONEY:
				case DatabaseFieldType.TIME:
				case DatabaseFieldType.TIMESTAMP:
				case DatabaseFieldType.UNIQUEIDENTIFIER:
				case DatabaseFieldType.UDT:
					// Numeric, date, time, GUID and UDT values are matched against
					// field.ToString().
					stringVal = field.ToString();
					break;
				default: // Binary data and strings which are not represented nicely as strings
					int length = (int)field.GetBinaryStream().Length;
					byte[] data = new byte[length];
					// The read is capped at 10 MiB.
					if (length > 10 * 1024 * 1024)
					{
						length = 10 * 1024 * 1024;
					}
					using (BinaryStream stream = field.GetBinaryStream())
					{
						stream.Read(data, 0, length);
					}
					switch (type)
					{
						case DatabaseFieldType.CHAR:
						case DatabaseFieldType.TEXT:
						case DatabaseFieldType.VARCHAR:
							// Single-byte text types are decoded as ASCII; n-types and XML as
							// UTF-16 little-endian; other binary types are matched as hex text.
							stringVal = Encoding.ASCII.GetString(data);
							break;
						case DatabaseFieldType.NCHAR:
						case DatabaseFieldType.NTEXT:
						case DatabaseFieldType.NVARCHAR:
						case DatabaseFieldType.XML:
							stringVal = Encoding.Unicode.GetString(data);
							break;
						default:
							stringVal = ToHexString(data);
							break;
					}
					break;
			}
			return LogOperatorPassed(comparisonItem.Regex.IsMatch(stringVal));
		}

		private bool PassesRows(DmlLogOperation operation)
		{
			// With no comparers, rows are not visited at all, so the row and field counters stay
			// zero.
			if (FieldComparerItemsToPass == null
					|| FieldComparerItemsToPass.Length == 0)
			{
				return true;
			}
			// The visitor returns a boxed bool; any other result counts as failing.
			object isPass = operation.Accept(m_rowFilterVisitor);
			if (isPass is bool && (bool)isPass)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// For Equal-style operators the stored bytes are truncated before decoding to just over
		/// twice the filter's character count. Then the length check below decides
		/// order when the shared prefix matches. LIKE without a regex becomes a substring test that
		/// yields 0 for a match.
		/// </summary>
		private bool PassesStringCompare(IField field, FieldComparer comparisonItem)
		{
			// MatchCase false switches to OrdinalIgnoreCase for both the Compare and Like paths.
			StringComparison compareType = StringComparison.Ordinal;
			if (!comparisonItem.MatchCase)
			{
				compareType = StringComparison.OrdinalIgnoreCase;
			}
			var isEqualOp = (comparisonItem.ComparisonOp != DmlFilterFieldComparisonOperator.Like);
			int comparisonResult = 0;
			DatabaseFieldType type = (DatabaseFieldType)field.Column.TypeId;
			var dataLen = (int)field.GetBinaryStream().Length;
			// Non-null here because Passes(IField, …) returns early when ComparableValue is null.
			var filterValue = comparisonItem.ComparableValue as string;
			// if we need to find exact match then read enough for one character past the filter length
			if (isEqualOp && (filterValue.Length * 2 + 2 < dataLen))
				dataLen = filterValue.Length * 2 + 2;

			byte[] data = new byte[dataLen];
			using (BinaryStream stream = field.GetBinaryStream())
			{
				stream.Read(data, 0, dataLen);
			}
			string stringVal;
			switch (type)
			{
				case DatabaseFieldType.CHAR:
				case DatabaseFieldType.TEXT:
				case DatabaseFieldType.VARCHAR:
					stringVal = Encoding.ASCII.GetString(data);
					break;
				default:
					stringVal = Encoding.Unicode.GetString(data);
					break;
			}
			if (isEqualOp)
			{
				comparisonResult = String.Compare(stringVal, filterValue, compareType);
				if (comparisonResult == 0)
				{
					if (stringVal.Length > filterValue.Length)
					{
						comparisonResult = 1;
					}
					else if (stringVal.Length < filterValue.Length)
					{
						comparisonResult = -1;
					}
				}
			}
			else
			{
				bool isMatched = false;
				// Like is a plain substring test, so % and _ in the value are matched literally.
				// The ignore-case path upper-cases both sides with the invariant culture.
				if (compareType == StringComparison.OrdinalIgnoreCase)
					isMatched = stringVal.ToUpperInvariant().Contains(filterValue.ToUpperInvariant());
				else
					isMatched = stringVal.Contains(filterValue);
				comparisonResult = isMatched ? 0 : 1;
			}
			return PassesOperator(comparisonResult, comparisonItem.ComparisonOp);
		}

		/// <summary>
		/// Renders bytes through Utility.ConvertBytesToHexString so regex patterns can match binary
		/// columns.
		/// </summary>
		private static string ToHexString(byte[] data)
		{
			return Utility.ConvertBytesToHexString(data, data.Length, false);
		}

		/// <summary>
		/// Connects DML operation types to row checks. An insert or delete passes when any of its
		/// rows passes, and an update passes when its before image, after image or clustered key
		/// passes.
		/// </summary>
		private class RowFilterVisitor : IDmlLogOperationVisitor, IVisitor<InsertRowOperation, object>,
			IVisitor<UpdateRowOperation, object>, IVisitor<DeleteRowOperation, object>
		{
			private IRowFilter m_filter;

			public RowFilterVisitor(IRowFilter filter)
			{
				m_filter = filter;
			}

			#region IDmlLogOperationVisitor Members

			public object Visit(DeleteRowOperation operation)
			{
				return PassesRows(operation);
			}

			public object Visit(InsertRowOperation operation)
			{
				return PassesRows(operation);
			}

			public object Visit(UpdateRowOperation operation)
			{
				// Evaluation stops at the first image that passes, so later images are not checked
				// or counted.
				return (m_filter.Passes(operation.RowBefore)
						|| m_filter.Passes(operation.RowAfter)
						|| m_filter.Passes(operation.ClusteredKey));
			}

			#endregion

			/// <summary>
			/// An operation with no rows returns false.
			/// </summary>
			private bool PassesRows(InsertDeleteRowOperation operation)
			{
				foreach (Row row in operation)
				{
					if (m_filter.Passes(row))
					{
						return true;
					}
				}
				return false;
			}
		}
	}

}
