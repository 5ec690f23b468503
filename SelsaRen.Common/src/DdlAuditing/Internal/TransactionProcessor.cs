/*
 * Turns the row changes a transaction made to database system tables into grouped DDL operations,
 * and prepares the metadata needed to script them. After construction, InitializeResources must
 * run first: it picks a version-specific splitter, builds an in-memory copy of selected system
 * tables with filter and reference columns, seeds some of them, and clones that structure into the
 * committed, aborted and two filtered data sources. SplitOnDdlOperations drops incomplete updates,
 * sorts by LSN and groups DML rows through a stack of pairwise joins. It then applies
 * version-specific regrouping, merges operations on system objects and drops those marked
 * internal. LoadOperationInfo filters committed data down to the objects an operation touched,
 * reloads the two scripting instances from the two filtered sources, and replaces the operation
 * with a create, drop, alter, grant or revoke subtype.
 */
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.RowConditions;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using Column = SelsaRen.Log.Column;
using ColumnType = SelsaRen.Common.Scripting.Types.ColumnType;
using IColumn = SelsaRen.Engine.IColumn;
using Logger = SelsaRen.Common.Logging.Logger;
using Table = SelsaRen.Log.Table;

namespace SelsaRen.Common.DdlAuditing.Internal
{
	/// <summary>
	/// Owns five ArrayOfflineDataSource instances, which Dispose releases. It also holds two
	/// Scripting instances that are shared with ScriptHelper and the DDL info loader, so any reload
	/// here changes what those helpers read.
	/// </summary>
	internal class TransactionProcessor : IDisposable
	{
		/// <summary>
		/// Transaction descriptions that ProcessDmlOperations treats as system work. A transaction
		/// whose first remaining DML operation carries one of these descriptions becomes a single
		/// internal operation and is never split.
		/// </summary>
		private const string ALLOCATE_ROOT_DESCRIPTION = "Allocate Root";
		private const string SPLIT_NEXT_ROOT_DESCRIPTION = "SplitNextRoot";
		private const string SPLIT_NEXT_DESCRIPTION = "SplitNext";
		private const string SHRINK_FILE_DESCRIPTION = "ShrinkFile";
		private const string MOVE_INDEX_PAGE_DESCRIPTION = "MoveIndexPage";
		private const string SPLIT_PAGES = "SplitPage";
		private const string UPGRADE_DATABASE = "upgradeDatabase";

		/// <summary>
		/// Full table names used both as switch labels and as filter-incident keys; they must match
		/// ArrayTable.FullName exactly, brackets included.
		/// </summary>
		private const string PERMISSIONS = "[sys].[sysprivs]";
		private const string TYPES = "[sys].[sysscalartypes]";

		/// <summary>
		/// Uses the default string comparer, so a description only matches when it has exactly the
		/// same case and spelling.
		/// </summary>
		private readonly HashSet<string> m_systemTransactionDescriptions;
		/// <summary>
		/// m_defaultDataSource holds the structure and seeded rows. The other sources are cloned
		/// from it in InitializeDataSources, and each filtered source is bound to one scripting
		/// instance there.
		/// </summary>
		private ArrayOfflineDataSource m_abortedDataSource;
		private Database m_database;
		private ArrayOfflineDataSource m_defaultDataSource;
		private ArrayOfflineDataSource m_filteredDataSource1;
		private ArrayOfflineDataSource m_filteredDataSource2;

		private LoadDdlOperationInfoHelper m_loadDdlOperationHelper;
		private SplitByDdlCommandHelper m_splitByDdlCommandHelper;

		/// <summary>
		/// Set by InitializeSplitByDdlCommand to the 2005, 2008 or 2011 splitter. Each later
		/// splitter calls the earlier one, then regroups its result. Versions outside the listed
		/// cases leave it null.
		/// </summary>
		private Func<List<DmlLogOperation>, List<DdlLogOperation>> m_splitTransactionByDdlCommand;

		/// <summary>
		/// m_scripting1 reads m_filteredDataSource1 and m_scripting2 reads m_filteredDataSource2.
		/// ReloadScripterData decides which of the pairs gets the data snapshot taken before
		/// ExecutePrepared.
		/// </summary>
		private Scripting.Scripting m_scripting1 = new Scripting.Scripting();
		private Scripting.Scripting m_scripting2 = new Scripting.Scripting();

		public TransactionProcessor(Database database)
		{
			m_database = database;
			m_systemTransactionDescriptions = new HashSet<string>
			{
				ALLOCATE_ROOT_DESCRIPTION,
				SPLIT_NEXT_ROOT_DESCRIPTION,
				SPLIT_NEXT_DESCRIPTION,
				SHRINK_FILE_DESCRIPTION,
				MOVE_INDEX_PAGE_DESCRIPTION,
				SPLIT_PAGES,
				UPGRADE_DATABASE
			};

			// Both instances get identical flags, so swapping their roles in ReloadScripterData
			// changes only the data each one sees.
			m_scripting1.UseDecry = true;
			m_scripting1.UseDecry2005 = true;
			m_scripting2.UseDecry = true;
			m_scripting2.UseDecry2005 = true;

			// ScriptHelper and the info loader receive the same two instances in the same order,
			// so they script from whatever the last ReloadScripterData call loaded.
			ScriptHelper = new DdlScriptHelper(m_scripting1, m_scripting2);
			m_loadDdlOperationHelper = new LoadDdlOperationInfoHelper(m_scripting1, m_scripting2, database);
		}

		/// <summary>
		/// Set in InitializeDataSources to a structural clone that also receives the default
		/// source's rows through CopyData. It is null before InitializeResources and after Dispose.
		/// </summary>
		public ArrayOfflineDataSource CommittedDataSource { get; private set; }

		internal DdlScriptHelper ScriptHelper { get; private set; }

		#region IDisposable members

		/// <summary>
		/// Each field is null-checked before disposal, so a second call does nothing extra. The
		/// scripting instances and helpers are only dereferenced, not disposed, and any later
		/// public call would hit the nulled fields.
		/// </summary>
		public void Dispose()
		{
			if (m_defaultDataSource != null)
			{
				m_defaultDataSource.Dispose();
				m_defaultDataSource = null;
			}
			if (CommittedDataSource != null)
			{
				CommittedDataSource.Dispose();
				CommittedDataSource = null;
			}
			if (m_abortedDataSource != null)
			{
				m_abortedDataSource.Dispose();
				m_abortedDataSource = null;
			}
			if (m_filteredDataSource1 != null)
			{
				m_filteredDataSource1.Dispose();
				m_filteredDataSource1 = null;
			}
			if (m_filteredDataSource2 != null)
			{
				m_filteredDataSource2.Dispose();
				m_filteredDataSource2 = null;
			}
			m_database = null;
			m_splitByDdlCommandHelper = null;
			m_scripting1 = null;
			m_scripting2 = null;
			ScriptHelper = null;
			m_loadDdlOperationHelper = null;
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// The order matters. The splitter needs only m_database. The structure step creates
		/// m_defaultDataSource, which the seeding step fills and the data-source step clones, so
		/// swapping the last three calls would dereference a null or clone an unseeded source.
		/// </summary>
		public void InitializeResources()
		{
			InitializeSplitByDdlCommand();
			InitializeSystemTablesStructure();
			InitializeSystemTables();
			InitializeDataSources();
		}

		/// <summary>
		/// ddlOperation is passed by ref because the finally block swaps it for a typed subclass
		/// built from it. Callers must use the returned reference. Internal operations return early
		/// and keep their original type, and no undo or redo script is created for them.
		/// </summary>
		public void LoadOperationInfo(ArrayOfflineDataSource dataSource, ref DdlLogOperation ddlOperation,
			LogReadingHint readingHint, bool createPreviousStateScript,
			bool createSubsequentStateScript, bool createUndoScript, bool createRedoScript)
		{
			try
			{
				// Reset on every call, so any change a previous script generation made to this
				// option does not leak into the next operation.
				m_scripting1.FormatProvider.Options.IgnoreAnsiPadding = false;
				m_scripting2.FormatProvider.Options.IgnoreAnsiPadding = false;

				// Must come before LoadDdlOperationInfo, because the loader scripts the previous
				// and subsequent states from the data this call filters into the scripting
				// instances.
				ReloadScripterData(dataSource, ddlOperation, readingHint);

				m_loadDdlOperationHelper.LoadDdlOperationInfo(ddlOperation, createPreviousStateScript,
					createSubsequentStateScript);

				if (ddlOperation.IsInternalOperation)
				{
					return;
				}

				try
				{
					ScriptHelper.GetUndoRedoScript(ddlOperation, createUndoScript, createRedoScript,
						dataSource.Version);
				}
				finally
				{
					// Runs even when GetUndoRedoScript throws, so the caller's reference is
					// already the recreated subtype when the outer catch decides whether to
					// rethrow.
					ddlOperation = RecreateDdlOperation(ddlOperation);
				}
			}
			catch (Exception exception)
			{
				// A failure in a committed transaction propagates to the caller. For any other
				// state the exception is logged and swallowed, and the operation keeps whatever
				// was loaded before the failure.
				if (ddlOperation.Transaction.State == TransactionState.Committed)
				{
					throw;
				}
				Logger.Exception(exception);
			}
		}

		/// <summary>
		/// PrepareDdlOperation runs outside the try, so its exceptions reach the caller. Everything
		/// after it is caught and logged here, including the InternalException wrappers, so
		/// filtering or reload failures never leave this method.
		/// </summary>
		public void ReloadScripterData(ArrayOfflineDataSource currentDataSource, DdlLogOperation ddlOperation,
			LogReadingHint readingHint)
		{
			ArrayOfflineHelper.PrepareDdlOperation(currentDataSource, ddlOperation, readingHint);
			// Internal operations only need the prepared step executed; neither scripting instance
			// is reloaded for them.
			if (ddlOperation.IsInternalOperation)
			{
				currentDataSource.ExecutePrepared();
				return;
			}
			try
			{
				ArrayOfflineDataSource filteredDataSource1;
				IScripting scripting1;
				ArrayOfflineDataSource filteredDataSource2;
				IScripting scripting2;
				// If both flags are set, ScriptPreviousState wins. With ScriptSubsequentState
				// alone, the pairs are swapped, so scripting2 gets the snapshot taken before
				// ExecutePrepared and scripting1 the one after. With neither flag, the method
				// returns without filtering, reloading or executing the prepared step.
				if (readingHint.HasFlag(LogReadingHint.ScriptPreviousState))
				{
					filteredDataSource1 = m_filteredDataSource1;
					scripting1 = m_scripting1;
					filteredDataSource2 = m_filteredDataSource2;
					scripting2 = m_scripting2;
				}
				else if (readingHint.HasFlag(LogReadingHint.ScriptSubsequentState))
				{
					filteredDataSource1 = m_filteredDataSource2;
					scripting1 = m_scripting2;
					filteredDataSource2 = m_filteredDataSource1;
					scripting2 = m_scripting1;
				}
				else
				{
					return;
				}
				try
				{
					// This first snapshot is taken before ExecutePrepared runs on the source. The
					// second one, after it, is what lets the two scripting instances differ.
					FilterCommittedData(currentDataSource, filteredDataSource1, ddlOperation);
					// GetData returns its fields unchanged, so rows are passed through as they
					// are.
					filteredDataSource1.CorrectNotFullData(GetData);
					scripting1.Reload();
				}
				catch (Exception exception)
				{
					throw new InternalException(exception);
				}
				// Placed between the two filter passes. Moving it before the first pass would give
				// both scripting instances the same data.
				currentDataSource.ExecutePrepared();
				try
				{
					FilterCommittedData(currentDataSource, filteredDataSource2, ddlOperation);
					filteredDataSource2.CorrectNotFullData(GetData);
					scripting2.Reload();
				}
				catch (Exception exception)
				{
					throw new InternalException(exception);
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}
		}

		/// <summary>
		/// The caller's list is modified in place: incomplete updates are removed and the rest are
		/// sorted by LSN. An empty input returns an empty list without touching the helpers.
		/// Operations marked internal, either by the splitter or by CheckOnSystemObject, are left
		/// out of the result.
		/// </summary>
		public List<DdlLogOperation> SplitOnDdlOperations(TransactionState transactionState,
			List<DmlLogOperation> dmlOperations)
		{
			var ddlOperations = new List<DdlLogOperation>();
			if (dmlOperations.Count == 0)
			{
				return ddlOperations;
			}
			try
			{
				// The inner catch wraps every exception so the outer catch can treat them
				// uniformly. For a committed transaction the original inner exception is thrown.
				// Otherwise it is logged, and the operations added before the failure are still
				// returned.
				try
				{
					List<DdlLogOperation> currentOperations;
					ProcessDmlOperations(dmlOperations, out currentOperations);
					foreach (DdlLogOperation operation in currentOperations)
					{
						CheckOnSystemObject(operation);
						if (!operation.IsInternalOperation)
						{
							ddlOperations.Add(operation);
						}
					}
				}
				catch (Exception exception)
				{
					throw new InternalException(exception);
				}
			}
			catch (InternalException exception)
			{
				if (transactionState == TransactionState.Committed)
				{
					throw exception.InnerException;
				}
				Logger.Exception(exception.InnerException);
			}
			return ddlOperations;
		}

		/// <summary>
		/// For each row of the object table, compares the value at GetColumnIndex(7) with every
		/// changed id. On the first match, it adds that row's GetColumnIndex(1) value as an
		/// incident on the same table, so at most one incident is added per row. Example:
		/// changedIds {100}, a row with 100 at the first index and 205 at the second adds incident
		/// 205. A null table, such as a non-ArrayTable cast to null by the caller, adds nothing.
		/// </summary>
		private static void AddSubItemsIncidents(ArrayTable table, IEnumerable<int> changedIds, ArrayFilter filter)
		{
			if (table == null)
			{
				return;
			}
			const int suserIndex = 7;
			const int idIndex = 1;
			int suserFieldIndex = table.GetColumnIndex(suserIndex);
			int idFieldIndex = table.GetColumnIndex(idIndex);
			foreach (IField[] row in table.Rows)
			{
				int suser = (int) OfflineDataReaderHelper.GetValue(row[suserFieldIndex].GetValue());
				foreach (int id in changedIds)
				{
					if (id != suser)
					{
						continue;
					}
					int subId = (int) OfflineDataReaderHelper.GetValue(row[idFieldIndex].GetValue());
					filter.AddFilterIncident(table.FullName, subId);
					break;
				}
			}
		}

		/// <summary>
		/// Returns false when the dependent field is null. Otherwise both fields are unboxed as int
		/// and compared. Example: main field 1 = 300 and dependent field 7 = 300 gives true.
		/// </summary>
		private static bool AreRowsLinkedById(IRow mainRow, int mainIdIndex, IRow dependentRow,
			int dependentIdIndex)
		{
			IField dependentIndidField = dependentRow[dependentIdIndex];
			if (dependentIndidField.IsNull)
			{
				return false;
			}
			int dependentIdIndidValue =
				(int) OfflineDataReaderHelper.GetValue(dependentIndidField.GetValue());
			int internalTableAddInfoIdValue = (int) OfflineDataReaderHelper.GetValue(
				mainRow[mainIdIndex].GetValue());
			return dependentIdIndidValue == internalTableAddInfoIdValue;
		}

		/// <summary>
		/// Looks through the current operation for a syscolpars update whose after-row fields 1 and
		/// 3 equal the previous insert's fields 1 and 3, and whose field 14 equals the current
		/// insert's field 1. Example: previous insert (1 = 500, 3 = 4), current insert field 1 =
		/// 600, and an update after-row with 500, 4 and 600 gives true. Updates with no after-row
		/// are skipped.
		/// </summary>
		private static bool AreSetDefaultConstraintOnTheSameColumns(DdlLogOperation currentOperation,
			InsertRowOperation previousMainOperation, InsertRowOperation currentMainOperation)
		{
			int previousIdColumnIndex = (int) OfflineDataReaderHelper.GetValue(
				DdlAuditingHelper.GetRowFromDmlOperation(previousMainOperation)[1]);
			int previousColidColumnIndex = (int) OfflineDataReaderHelper.GetValue(
				DdlAuditingHelper.GetRowFromDmlOperation(previousMainOperation)[3]);
			int currentDefaultObjectIdColumnIndex = (int) OfflineDataReaderHelper.GetValue(
				DdlAuditingHelper.GetRowFromDmlOperation(currentMainOperation)[1]);

			bool defaultOperationFound = false;
			foreach (DmlLogOperation dmlOperation in currentOperation.DmlOperations)
			{
				var updateDmlOperation = dmlOperation as UpdateRowOperation;
				if (updateDmlOperation == null ||
				    updateDmlOperation.Table.FullName != "[sys].[syscolpars]" ||
				    updateDmlOperation.RowAfter == null ||
				    !previousIdColumnIndex.Equals(
					    (int) OfflineDataReaderHelper.GetValue(updateDmlOperation.RowAfter[1])) ||
				    !previousColidColumnIndex.Equals(
					    (int) OfflineDataReaderHelper.GetValue(updateDmlOperation.RowAfter[3])) ||
				    !currentDefaultObjectIdColumnIndex.Equals(
					    (int) OfflineDataReaderHelper.GetValue(updateDmlOperation.RowAfter[14])))
				{
					continue;
				}
				defaultOperationFound = true;
				break;
			}
			return defaultOperationFound;
		}


		/// <summary>
		/// Decides from the main operation's row whether the change targets a system object.
		/// Because the method returns early when the flag is already set, it can only turn a false
		/// flag true. A null main operation, a null row or a table outside the switch leaves the
		/// flag false.
		/// </summary>
		private static void CheckOnSystemObject(DdlLogOperation ddlOperation)
		{
			if (ddlOperation.IsInternalOperation)
			{
				return;
			}
			if (ddlOperation.MainOperation != null)
			{
				int id;
				Row sysrow = DdlAuditingHelper.GetRowFromDmlOperation(ddlOperation.MainOperation);
				if (sysrow == null)
				{
					return;
				}
				bool isInternalOperation = false;
				switch (ddlOperation.MainOperation.Table.FullName)
				{
					// Thresholds per table: below 0 for these object tables, and below 256 for
					// scalar types. Example: a scalar type id of 200 is internal, while 300 is
					// not.
					case "[sys].[sysschobjs]": // object id < 0
						id = (int) OfflineDataReaderHelper.GetValue(sysrow[1].GetValue());
						isInternalOperation = id < 0;
						break;
					case TYPES: // object id < 256
						id = (int) OfflineDataReaderHelper.GetValue(sysrow[1].GetValue());
						isInternalOperation = id < 256;
						break;
					case "[sys].[syscolpars]": // object id < 0
						id = (int) OfflineDataReaderHelper.GetValue(sysrow[1].GetValue());
						isInternalOperation = id < 0;
						break;
					case "[sys].[sysidxstats]": // object id < 0
						id = (int) OfflineDataReaderHelper.GetValue(sysrow[1].GetValue());
						isInternalOperation = id < 0;
						break;
					case "[sys].[sysobjvalues]": // obj_id < 0
						id = (int) OfflineDataReaderHelper.GetValue(sysrow[2].GetValue()); // objId
						isInternalOperation = id < 0;
						break;
					// Field 1 holds a class byte. Class 1 uses the below-0 test, class 6 uses the
					// below-256 test, and any other class marks the operation internal regardless
					// of id.
					case PERMISSIONS: // type = 1 id < 0, 6 this.id < 256
						var type = (byte) OfflineDataReaderHelper.GetValue(sysrow[1].GetValue());
						id = (int) OfflineDataReaderHelper.GetValue(sysrow[2].GetValue());
						switch (type)
						{
							case 1:
								isInternalOperation = id < 0;
								break;
							case 6:
								isInternalOperation = id < 256;
								break;
							default:
								isInternalOperation = true;
								break;
						}
						break;
				}
				ddlOperation.IsInternalOperation = isInternalOperation;
			}
		}

		/// <summary>
		/// Rebuilds ChangedObjectsInfo from scratch for each non-internal operation. Each DML row
		/// is fed in with a flag saying whether it is the main operation (compared with ==), and
		/// Prepare is then called. FilterCommittedData reads the result through GetChangedValues,
		/// so this must run before any LoadOperationInfo call.
		/// </summary>
		private void CollectChangedObjectsInfo(IEnumerable<DdlLogOperation> ddlOperations)
		{
			foreach (DdlLogOperation ddlOperation in ddlOperations)
			{
				if (ddlOperation.IsInternalOperation)
				{
					continue;
				}
				ddlOperation.ChangedObjectsInfo.Clear();
				foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
				{
					bool isMain = dmlOperation == ddlOperation.MainOperation;
					ddlOperation.ChangedObjectsInfo.ProcessDmlOperation(dmlOperation, isMain,
						m_defaultDataSource);
				}
				ddlOperation.ChangedObjectsInfo.Prepare();
			}
		}

		/// <summary>
		/// Matches only inserts into sysschobjs (case-insensitive) whose field 7 equals id and
		/// whose field 6 equals "PK", ignoring case. The row is read from the slot the insert
		/// points to, and the first match returns true.
		/// </summary>
		private static bool ContainsPkInsertSysschobjsOperation(IEnumerable<DmlLogOperation> operations, int id)
		{
			foreach (DmlLogOperation operation in operations)
			{
				var op = operation as InsertRowOperation;
				if (op == null || !op.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				IRow currentOperationRow = op[op.SlotId];
				int currentMainIdFieldValue = (int) OfflineDataReaderHelper.GetValue(
					currentOperationRow[7].GetValue());
				if (currentMainIdFieldValue != id)
				{
					continue;
				}
				var type = OfflineDataReaderHelper.GetValue(currentOperationRow[6].GetValue()) as string;
				if (!string.IsNullOrEmpty(type) && type.Equals("PK", StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Builds a row filter from the ids the operation changed, then copies the matching rows
		/// into the cleared target. Tables with no changed-id list contribute nothing. Every
		/// changed id is added for its own table. Child tables also add the same id to sysschobjs,
		/// and permissions add it to scalar types too. Example: syscolpars ids {500} give incidents
		/// sysschobjs 500 and syscolpars 500.
		/// </summary>
		private static void FilterCommittedData(ArrayOfflineDataSource originDataSource, ArrayOfflineDataSource filteredDataSource,
			DdlLogOperation ddlOperation)
		{
			filteredDataSource.ClearData();
			ArrayFilter incidents = originDataSource.CreateFilter();
			for (int i = 0; i < originDataSource.Tables.Count; i++)
			{
				List<int> changedIds =
					ddlOperation.ChangedObjectsInfo.GetChangedValues(originDataSource.Tables[i].FullName);
				if (changedIds == null)
				{
					continue;
				}
				switch (originDataSource.Tables[i].FullName)
				{
					case "[sys].[sysobjvalues]":
						foreach (int id in changedIds)
						{
							incidents.AddFilterIncident("[sys].[sysschobjs]", id);
						}
						break;
					case PERMISSIONS:
						foreach (int id in changedIds)
						{
							incidents.AddFilterIncident("[sys].[sysschobjs]", id);
							incidents.AddFilterIncident(TYPES, id);
						}
						break;
					case "[sys].[sysidxstats]":
						foreach (int id in changedIds)
						{
							incidents.AddFilterIncident("[sys].[sysschobjs]", id);
						}
						break;
					case "[sys].[syscolpars]":
						foreach (int id in changedIds)
						{
							incidents.AddFilterIncident("[sys].[sysschobjs]", id);
						}
						break;
					case "[sys].[sysschobjs]":
						// The cast yields null for a table that is not an ArrayTable, and
						// AddSubItemsIncidents then adds nothing for it.
						AddSubItemsIncidents(originDataSource.Tables[i] as ArrayTable, changedIds, incidents);
						break;
				}
				foreach (int id in changedIds)
				{
					incidents.AddFilterIncident(originDataSource.Tables[i].FullName, id);
				}
			}
			originDataSource.FilterData(incidents, filteredDataSource);
		}

		/// <summary>
		/// Scans backwards from the last DML operation down to, but not including, the main
		/// operation, so the latest matching change wins. A match is a sysidxstats update with the
		/// same id (field 1) and indid (field 2) whose modified fields include "status"; its field
		/// 4 is returned. If the main operation is not in the list, IndexOf gives -1 and the whole
		/// list is scanned. With no match, status is -1 and the result is false.
		/// </summary>
		private static bool FindLastStatusUpdate(DdlLogOperation operation, int mainId, int mainIndid, out int status)
		{
			status = -1;
			int startPos = operation.DmlOperations.IndexOf(operation.MainOperation);
			int endPos = operation.DmlOperations.Count - 1;
			for (int i = endPos; i > startPos; i--)
			{
				var updateDmlOperation = operation.DmlOperations[i] as UpdateRowOperation;
				if (updateDmlOperation == null ||
				    !updateDmlOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				int updateOpId =
					(int) OfflineDataReaderHelper.GetValue(updateDmlOperation.RowAfter[1].GetValue());
				int updateOpIndid =
					(int) OfflineDataReaderHelper.GetValue(updateDmlOperation.RowAfter[2].GetValue());
				if (updateOpId != mainId || updateOpIndid != mainIndid ||
				    !DdlAuditingHelper.GetModifiedFields(updateDmlOperation).Contains("status"))
				{
					continue;
				}
				status = (int) OfflineDataReaderHelper.GetValue(updateDmlOperation.RowAfter[4].GetValue());
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns the first sysschobjs update in list order, not necessarily the only one, or null
		/// if there is none.
		/// </summary>
		private static UpdateRowOperation FindUpdateSysschobjsOperation(IEnumerable<DmlLogOperation> operations)
		{
			foreach (DmlLogOperation operation in operations)
			{
				var op = operation as UpdateRowOperation;
				if (op != null && op.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase))
				{
					return op;
				}
			}
			return null;
		}

		/// <summary>
		/// Callback for CorrectNotFullData that returns the supplied fields unchanged; the table
		/// argument is not read.
		/// </summary>
		private IField[] GetData(ITable table, IField[] fields)
		{
			return fields;
		}

		/// <summary>
		/// Keeps only the low 8 bits of an int; any other value passes through unchanged. Example:
		/// 0x1234 becomes 0x34 (52). It serves as the value converter for the sysobjvalues
		/// reference added for 2012 and later.
		/// </summary>
		private static object GetFirstByte(object value)
		{
			return value is int ? (int) value & 0xFF : value;
		}

		/// <summary>
		/// Every clone takes its structure from m_defaultDataSource after seeding, but only
		/// CommittedDataSource receives its rows through CopyData. The scripting instances are
		/// bound to the two filtered sources, so later FilterData calls into those sources decide
		/// what each Reload sees.
		/// </summary>
		private void InitializeDataSources()
		{
			m_abortedDataSource = m_defaultDataSource.CloneByStructure();
			m_filteredDataSource1 = m_defaultDataSource.CloneByStructure();
			m_filteredDataSource2 = m_defaultDataSource.CloneByStructure();
			CommittedDataSource = m_defaultDataSource.CloneByStructure();
			CommittedDataSource.CopyData(m_defaultDataSource);
			m_scripting1.Init(new ArrayMetadataSource(m_filteredDataSource1));
			m_scripting2.Init(new ArrayMetadataSource(m_filteredDataSource2));
		}

		/// <summary>
		/// The three splitters are layered: 2011 calls 2008, which calls 2005. The join helper is
		/// created for every version, because TryJoinOperation and the join passes need it
		/// whichever splitter is chosen.
		/// </summary>
		private void InitializeSplitByDdlCommand()
		{
			switch (m_database.Version)
			{
				case SqlServerVersion.SqlServer2005:
					m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2005;
					break;
				case SqlServerVersion.SqlServer2008:
				case SqlServerVersion.SqlServer2008R2:
					m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2008;
					break;
				case SqlServerVersion.SqlServer2012:
				case SqlServerVersion.SqlServer2014:
				case SqlServerVersion.SqlServer2016:
				case SqlServerVersion.SqlServer2017:
				case SqlServerVersion.SqlServer2019:
					m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2011;
					break;
			}
			m_splitByDdlCommandHelper = new SplitByDdlCommandHelper(m_database);
		}

		/// <summary>
		/// Fills reference rows into tables that m_defaultDataSource already holds. The cast
		/// requires m_database to be a DataSource, or it throws InvalidCastException. The 2008 type
		/// initializer is shared by 2008 and every later listed version, while owners use the 2011
		/// helper only from 2012 on. Unlisted versions seed nothing.
		/// </summary>
		private void InitializeSystemTables()
		{
			switch (m_database.Version)
			{
				case SqlServerVersion.SqlServer2005:
					SystemTableHelper2005.InitializeTypes2005(m_defaultDataSource.GetTableByName(TYPES),
						((DataSource) m_database).Collation);
					SystemTableHelper2005.InitializeSysClsObjs2005(
						m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]"));
					SystemTableHelper2005.InitializeOwners2005(m_defaultDataSource.GetTableByName("[sys].[sysowners]"));
					SystemTableHelper2005.InitializeSysSingleObjRefs2005(
						m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]"));
					break;
				case SqlServerVersion.SqlServer2008:
				case SqlServerVersion.SqlServer2008R2:
					SystemTableHelper2008.InitializeTypes2008(m_defaultDataSource.GetTableByName(TYPES),
						((DataSource) m_database).Collation);
					SystemTableHelper2005.InitializeSysClsObjs2005(
						m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]"));
					SystemTableHelper2005.InitializeOwners2005(m_defaultDataSource.GetTableByName("[sys].[sysowners]"));
					SystemTableHelper2005.InitializeSysSingleObjRefs2005(
						m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]"));
					break;
				case SqlServerVersion.SqlServer2012:
				case SqlServerVersion.SqlServer2014:
				case SqlServerVersion.SqlServer2016:
				case SqlServerVersion.SqlServer2017:
				case SqlServerVersion.SqlServer2019:
					SystemTableHelper2008.InitializeTypes2008(m_defaultDataSource.GetTableByName(TYPES),
						((DataSource) m_database).Collation);
					SystemTableHelper2005.InitializeSysClsObjs2005(
						m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]"));
					SystemTableHelper2011.InitializeOwners2011(m_defaultDataSource.GetTableByName("[sys].[sysowners]"));
					SystemTableHelper2005.InitializeSysSingleObjRefs2005(
						m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]"));
					break;
			}
		}

		/// <summary>
		/// Copies only tables named by GetSystemTablesForLoadToScripting, with all their columns.
		/// The version blocks then mark filter and reference columns. The blocks are cumulative:
		/// 2005 only, 2005 and later, 2008 and later, 2012 and later. The direct GetTableByName
		/// calls assume each named table was loaded; only sysxlgns and the two cdc tables are
		/// null-checked.
		/// </summary>
		private void InitializeSystemTablesStructure()
		{
			m_defaultDataSource = new ArrayOfflineDataSource(m_database.Version);

			HashSet<string> systemTablesForLoadToScripting =
				DdlAuditingHelper.GetSystemTablesForLoadToScripting(m_database);
			foreach (Table table in m_database.Tables)
			{
				if (!systemTablesForLoadToScripting.Contains(table.FullName))
				{
					continue;
				}
				var customTable = new ArrayTable(table.Id, table.FullName);
				foreach (Column column in table.Columns)
				{
					customTable.AddColumn(column);
				}
				m_defaultDataSource.AddTable(customTable);
			}

			#region TableInitialization Sql2005

			// sql2005
			if (m_database.Version == SqlServerVersion.SqlServer2005)
			{
				m_defaultDataSource.GetTableByName("[sys].[sysdbfiles]").SetFilterColumn(1);
			}

			#endregion

			#region TableInitialization from Sql2005

			// sql2005 or sql2008 or sql2008r2 or sql2012 or sql2014 or sql2016 or sql2017 or sql2019
			if (m_database.Version == SqlServerVersion.SqlServer2005 ||
			    m_database.Version == SqlServerVersion.SqlServer2008 ||
			    m_database.Version == SqlServerVersion.SqlServer2008R2 ||
			    m_database.Version == SqlServerVersion.SqlServer2012 ||
			    m_database.Version == SqlServerVersion.SqlServer2014 ||
			    m_database.Version == SqlServerVersion.SqlServer2016 ||
			    m_database.Version == SqlServerVersion.SqlServer2017 ||
			    m_database.Version == SqlServerVersion.SqlServer2019)
			{
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(3, "[sys].[sysclsobjs]");
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[syscolpars]");
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[sysobjvalues]");
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[sysidxstats]");
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(7, "[sys].[sysschobjs]");
				m_defaultDataSource.GetTableByName("[sys].[syscolpars]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[syscolpars]")
					.AddReferenceColumn(6, TYPES, ColumnType.Type);
				m_defaultDataSource.GetTableByName("[sys].[syscolpars]")
					.AddReferenceColumn(13, "[sys].[sysnsobjs]");
				m_defaultDataSource.GetTableByName("[sys].[syscolpars]")
					.AddReferenceColumn(14, "[sys].[sysschobjs]");
				m_defaultDataSource.GetTableByName("[sys].[syscolpars]")
					.AddReferenceColumn(15, "[sys].[sysschobjs]");
				m_defaultDataSource.GetTableByName(TYPES).SetFilterColumn(1);
				m_defaultDataSource.GetTableByName(TYPES).AddReferenceColumn(2, "[sys].[sysclsobjs]");
				m_defaultDataSource.GetTableByName(TYPES).AddReferenceColumn(4, TYPES, ColumnType.Type);
				m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]").AddReferenceColumn(2, "[sys].[syssingleobjrefs]");
				m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]")
					.AddReferenceColumn(4, "[sys].[sysclsobjs]");
				// Unlike the plain reference to sysclsobjs above, this one carries a RowCondition
				// on column 1 with the given byte and ColumnType.Type.
				m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]")
					.AddReferenceColumn(4, "[sys].[sysschobjs]", ColumnType.Type,
						new RowCondition(1, (byte) 27));
				m_defaultDataSource.GetTableByName("[sys].[sysrowsets]").SetFilterColumn(3);
				m_defaultDataSource.GetTableByName("[sys].[sysidxstats]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysidxstats]").AddReferenceColumn(1, "[sys].[sysschobjs]");
				m_defaultDataSource.GetTableByName("[sys].[sysidxstats]").AddReferenceColumn(9, "[sys].[sysclsobjs]");
				m_defaultDataSource.GetTableByName("[sys].[sysidxstats]").AddReferenceColumn(10, "[sys].[sysclsobjs]");
				m_defaultDataSource.GetTableByName("[sys].[sysidxstats]").AddReferenceColumn(1, "[sys].[sysiscols]");
				m_defaultDataSource.GetTableByName("[sys].[sysiscols]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysobjvalues]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[systypedsubobjs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysbinobjs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysbinsubobjs]").SetFilterColumn(3);
				m_defaultDataSource.GetTableByName("[sys].[sysowners]");
				m_defaultDataSource.GetTableByName("[sys].[sysftinds]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysnsobjs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(3, "[sys].[sysclsobjs]");
				m_defaultDataSource.GetTableByName(PERMISSIONS).SetFilterColumn(2);
				m_defaultDataSource.GetTableByName(PERMISSIONS).AddReferenceColumn(2, "[sys].[sysschobjs]");
				m_defaultDataSource.GetTableByName(PERMISSIONS).AddReferenceColumn(2, TYPES);
				m_defaultDataSource.GetTableByName("[sys].[syscerts]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysasymkeys]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysxprops]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysrts]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysmultiobjrefs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysguidrefs]").SetFilterColumn(2);
				m_defaultDataSource.GetTableByName("[sys].[sysremsvcbinds]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysxmlplacement]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysxmlfacet]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysxmlcomponent]").SetFilterColumn(1);
				m_defaultDataSource.GetTableByName("[sys].[sysqnames]").SetFilterColumn(3);
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[syssingleobjrefs]");
			}

			#endregion

			#region TableInitialization after Sql2008

			// from sql2008 or sql2008r2 or sql2012 or sql2014 or sql2016 or sql2017 or sql2019
			if (m_database.Version == SqlServerVersion.SqlServer2008 ||
			    m_database.Version == SqlServerVersion.SqlServer2008R2 ||
			    m_database.Version == SqlServerVersion.SqlServer2012 ||
			    m_database.Version == SqlServerVersion.SqlServer2014 ||
			    m_database.Version == SqlServerVersion.SqlServer2016 ||
			    m_database.Version == SqlServerVersion.SqlServer2017 ||
			    m_database.Version == SqlServerVersion.SqlServer2019)
			{
				m_defaultDataSource.GetTableByName("[sys].[sysftstops]").SetFilterColumn(1);
				ArrayTable table = m_defaultDataSource.GetTableByName("[sys].[sysxlgns]");
				if (table != null)
				{
					table.SetFilterColumn(1);
				}
				table = m_defaultDataSource.GetTableByName("[cdc].[change_tables]");
				if (table != null)
				{
					// The cdc tables are addressed by column name rather than by position, unlike
					// the system tables above.
					table.SetFilterColumn("source_object_id");
					table.AddReferenceColumn("object_id", "[cdc].[captured_columns]");
				}
				table = m_defaultDataSource.GetTableByName("[cdc].[captured_columns]");
				if (table != null)
				{
					table.SetFilterColumn("object_id");
				}
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]")
					.AddReferenceColumn(1, "[sys].[sysrowsets]");
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]")
					.AddReferenceColumn(1, "[cdc].[change_tables]");
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]")
					.AddReferenceColumn(1, "[sys].[syssingleobjrefs]");
			}
			#endregion

			#region TableInitialization after Sql2012

			// from sql2012,2014,2016,2017,2019
			if (m_database.Version == SqlServerVersion.SqlServer2012 ||
			    m_database.Version == SqlServerVersion.SqlServer2014 ||
			    m_database.Version == SqlServerVersion.SqlServer2016 ||
			    m_database.Version == SqlServerVersion.SqlServer2017 ||
			    m_database.Version == SqlServerVersion.SqlServer2019)
			{
				m_defaultDataSource.GetTableByName("[sys].[sysftproperties]").SetFilterColumn("property_list_id");
				// This reference applies under a RowCondition on column 1, and its value passes
				// through GetFirstByte before lookup, so only the low byte of an int is matched
				// against scalar types.
				m_defaultDataSource.GetTableByName("[sys].[sysobjvalues]")
					.AddReferenceColumn(4, TYPES, ColumnType.Type,
						new RowCondition(1, (byte) 63), GetFirstByte);
				m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]")
					.AddReferenceColumn(4, TYPES, ColumnType.Type, new RowCondition(1, (byte) 43));
				// This reference applies only when column 6 equals the given string.
				m_defaultDataSource.GetTableByName("[sys].[sysschobjs]")
					.AddReferenceColumn(1, "[sys].[syssingleobjrefs]", ColumnType.Type,
						new RowCondition(6, "SO"));
			}

			#endregion

			// Set on the default source after the tables are built and before
			// InitializeDataSources clones it.
			m_defaultDataSource.FamilyGuid = m_database.FamilyGuid;
			m_defaultDataSource.SystemProperties = m_database.SystemProperties;
		}

		/// <summary>
		/// Returns the new object's id when the main operation is an insert into table id 34 whose
		/// field 6 is exactly "U " (trailing space, ordinal compare), and when an update in the
		/// same operation on table 34, with the same field 1, has FILE_TABLE_STATUS2_BIT set in
		/// field 12. Any other shape returns null.
		/// </summary>
		private static int? IsCreateFileTableOperation(DdlLogOperation operation)
		{
			if (operation.MainOperation == null || operation.MainOperation.OperationType != DmlOperationType.Insert ||
			    operation.MainOperation.Table.Id != 34)
			{
				return null;
			}
			var insertMainAsSingleObjRefs = operation.MainOperation as InsertRowOperation;
			if (insertMainAsSingleObjRefs == null)
			{
				return null;
			}
			IRow primaryRow = insertMainAsSingleObjRefs[insertMainAsSingleObjRefs.SlotId];
			if (OfflineDataReaderHelper.GetValue(primaryRow[6].GetValue()) as string != "U ")
			{ // FileTable
				return null;
			}
			int id = (int) OfflineDataReaderHelper.GetValue(primaryRow[1].GetValue());
			foreach (DmlLogOperation dmlOperation in operation.DmlOperations)
			{
				var updateSingleOperation = dmlOperation as UpdateRowOperation;
				if (dmlOperation.OperationType != DmlOperationType.Update || dmlOperation.Table.Id != 34 ||
				    updateSingleOperation == null)
				{
					continue;
				}
				IRow rowAfter = updateSingleOperation.RowAfter;
				if ((int) OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue()) == id)
				{ // id
					var status2 = (int) OfflineDataReaderHelper.GetValue(rowAfter[12].GetValue());
					if ((status2 & Constants.FILE_TABLE_STATUS2_BIT) > 0)
					{
						return id;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Requires an insert into table 34 whose field 6 is "C ", "D " or "F " and whose field 7
		/// equals fileTableId. A null field 7 counts as 0. It also needs an update on the same id
		/// with FILE_TABLE_SUBOBJECT_STATUS2_BIT set in field 12.
		/// </summary>
		private static bool IsCreateFileTableSubObject(DdlLogOperation operation, int fileTableId)
		{
			if (operation.MainOperation == null || operation.MainOperation.OperationType != DmlOperationType.Insert ||
			    operation.MainOperation.Table.Id != 34)
			{
				return false;
			}
			var mainInsertOperation = operation.MainOperation as InsertRowOperation;
			if (mainInsertOperation == null)
			{
				return false;
			}
			IRow primaryRow = mainInsertOperation[mainInsertOperation.SlotId];
			var refClass = OfflineDataReaderHelper.GetValue(primaryRow[6].GetValue()) as string;
			int pId = primaryRow[7].IsNull ? 0 : (int) OfflineDataReaderHelper.GetValue(primaryRow[7].GetValue());
			if ((refClass != "C " && refClass != "D " && refClass != "F ") || pId != fileTableId)
			{ // FileTable
				return false;
			}
			int id = (int) OfflineDataReaderHelper.GetValue(primaryRow[1].GetValue());
			foreach (DmlLogOperation dmlOperation in operation.DmlOperations)
			{
				var updateSingleOperation = dmlOperation as UpdateRowOperation;
				if (dmlOperation.OperationType != DmlOperationType.Update || dmlOperation.Table.Id != 34 ||
				    updateSingleOperation == null)
				{
					continue;
				}
				IRow rowAfter = updateSingleOperation.RowAfter;
				if ((int) OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue()) == id)
				{ // id
					var status2 = (int) OfflineDataReaderHelper.GetValue(rowAfter[12].GetValue());
					if ((status2 & Constants.FILE_TABLE_SUBOBJECT_STATUS2_BIT) > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Matches only an operation holding exactly one DML row: an insert into table 60 whose
		/// field 2 equals fileTableId and whose byte in field 1 is either the computed-column or
		/// the file-table-option class constant.
		/// </summary>
		private static bool IsFileTableComputeColumnsOrOptions(DdlLogOperation operation, int fileTableId)
		{
			if (operation.MainOperation == null || operation.MainOperation.OperationType != DmlOperationType.Insert ||
			    operation.MainOperation.Table.Id != 60 || operation.DmlOperations.Count != 1)
			{
				return false;
			}
			var insertOperation = operation.MainOperation as InsertRowOperation;
			if (insertOperation == null)
			{
				return false;
			}
			IRow row = insertOperation[insertOperation.SlotId];
			var category = (byte) OfflineDataReaderHelper.GetValue(row[1].GetValue());
			return (int) OfflineDataReaderHelper.GetValue(row[2].GetValue()) == fileTableId &&
			       (category == Constants.COMPUTED_COLUMN_VALCLASS || category == Constants.FILE_TABLE_OPTION_VALCLASS);
		}

		/// <summary>
		/// Null or empty values give false; otherwise the value must equal "IT", ignoring case.
		/// </summary>
		private static bool IsOperationOnInternalTable(IRow operationRow, int typeFieldIndex)
		{
			var typeFieldValue = OfflineDataReaderHelper.GetValue(operationRow[typeFieldIndex].GetValue()) as string;
			return !string.IsNullOrEmpty(typeFieldValue) && typeFieldValue.Equals("IT", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Walks operations in order and appends each one, unless it is a sysschobjs update whose
		/// status goes from even to odd (for example 4 to 5, but not 5 to 7). Such an update is
		/// offered to each earlier result through TryJoin. When the first acceptor takes it, every
		/// result after that acceptor is folded into it and removed, and the merged DML list is
		/// re-sorted by LSN.
		/// </summary>
		private List<DdlLogOperation> JoinOperationOnSystemObjects(IEnumerable<DdlLogOperation> operations)
		{
			var ddlOperations = new List<DdlLogOperation>();
			foreach (DdlLogOperation operation in operations)
			{
				bool isJoined = false;
				DmlLogOperation dmlOperation = operation.MainOperation;
				// An internal operation with no main operation and exactly one DML row uses that
				// row as its candidate.
				if (dmlOperation == null && operation.IsInternalOperation && operation.DmlOperations.Count == 1)
				{
					dmlOperation = operation.DmlOperations[0];
				}
				if (dmlOperation != null && dmlOperation.Table.FullName == "[sys].[sysschobjs]")
				{
					var updateOperation = dmlOperation as UpdateRowOperation;
					if (updateOperation != null && updateOperation.RowAfter != null &&
					    updateOperation.RowBefore != null)
					{
						int oldStatus =
							(int) OfflineDataReaderHelper.GetValue(updateOperation.RowBefore["status"].GetValue());
						int newStatus =
							(int) OfflineDataReaderHelper.GetValue(updateOperation.RowAfter["status"].GetValue());

						if (newStatus%2 == 1 && oldStatus%2 == 0) //object created or was not/undeleted
						{
							// The update becomes the main operation, and the operation is kept
							// internal, so it still drops out of the final list if the join fails.
							if (operation.MainOperation == null)
							{
								operation.MainOperation = dmlOperation;
								operation.IsInternalOperation = true;
							}
							for (int j = 0; j < ddlOperations.Count; j++)
							{
								if (ddlOperations[j].TryJoin(operation, m_splitByDdlCommandHelper))
								{
									// Example: results [A, B, C] where B accepts the operation.
									// Then j becomes 2, C's DML is appended to B and C is removed,
									// leaving [A, B]. B is now the last element, which is why the
									// sort below indexes Count - 1.
									j++;
									while (ddlOperations.Count > j)
									{
										ddlOperations[j - 1].DmlOperations.AddRange(ddlOperations[j].DmlOperations);
										ddlOperations.RemoveAt(j);
									}
									ddlOperations[ddlOperations.Count - 1].DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
									isJoined = true;
									break;
								}
							}
						}
					}
				}
				if (!isJoined)
				{
					ddlOperations.Add(operation);
				}
			}
			return ddlOperations;
		}

		/// <summary>
		/// Handles a raw DML row that has not been grouped. It merges a sysrowsets update into the
		/// preceding operation when that operation's main is a syscolpars insert and the update
		/// changes maxnullbit, maxleaf and minleaf together. Name compares here are ordinal and
		/// case-sensitive. A true result tells the 2005 splitter to skip the row and keep the same
		/// previous operation.
		/// </summary>
		private static bool PrepareToProcessAddColumnWithDefaultConstraint2008(DmlLogOperation currentOperation,
			DdlLogOperation previousOperation)
		{
			if (previousOperation == null || currentOperation == null)
			{
				return false;
			}
			var previousInsertOperation = previousOperation.MainOperation as InsertRowOperation;
			var operation = currentOperation as UpdateRowOperation;
			const string tableName = "[sys].[syscolpars]";
			bool isNewOperationOnTheSameTable = operation != null &&
			                                    operation.Table.FullName.Equals("[sys].[sysrowsets]", StringComparison.Ordinal);
			bool isPreviousInsertOperation = previousInsertOperation != null &&
			                                 previousInsertOperation.Table.FullName.Equals(tableName, StringComparison.Ordinal);
			if (!isNewOperationOnTheSameTable || !isPreviousInsertOperation)
			{
				return false;
			}
			List<string> modifiedFields = DdlAuditingHelper.GetModifiedFields(operation);
			if (!modifiedFields.Contains("maxnullbit") || !modifiedFields.Contains("maxleaf") ||
			    !modifiedFields.Contains("minleaf"))
			{
				return false;
			}
			previousOperation.DmlOperations.Add(currentOperation);
			previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
			return true;
		}

		/// <summary>
		/// Merges the current operation into the previous one when the previous main is a
		/// syscolpars insert, the current main is a sysschobjs insert, and the current operation
		/// holds the matching syscolpars update checked by AreSetDefaultConstraintOnTheSameColumns.
		/// On success all current DML rows move over and are re-sorted by LSN.
		/// </summary>
		private static bool ProcessAddColumnWithDefaultConstraint(DdlLogOperation currentOperation,
			DdlLogOperation previousOperation)
		{
			if (previousOperation == null)
			{
				return false;
			}
			var previousInsertOperation = previousOperation.MainOperation as InsertRowOperation;
			var insertOperation = currentOperation.MainOperation as InsertRowOperation;
			const string tableName = "[sys].[syscolpars]";
			bool isNewMainOperationOnTheSameTable = insertOperation != null &&
			                                        insertOperation.Table.FullName.Equals("[sys].[sysschobjs]",
				                                        StringComparison.Ordinal);
			bool isPreviousInsertOperation = previousInsertOperation != null &&
			                                 previousInsertOperation.Table.FullName.Equals(tableName, StringComparison.Ordinal);
			if (!isNewMainOperationOnTheSameTable || !isPreviousInsertOperation)
			{
				return false;
			}
			if (!AreSetDefaultConstraintOnTheSameColumns(currentOperation, previousInsertOperation, insertOperation))
			{
				return false;
			}
			previousOperation.DmlOperations.AddRange(currentOperation.DmlOperations);
			previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
			return true;
		}

		/// <summary>
		/// Merges a sysidxstats insert into the previous operation when that operation holds the
		/// matching "PK" sysschobjs insert and the index status has the PrimaryKey bit. The latest
		/// status update after the main operation takes priority over the inserted row's field 4.
		/// Example: an insert with status 0 and a later update setting the bit still merges.
		/// </summary>
		private static bool ProcessCreatePkOperation(DdlLogOperation currentOperation, DdlLogOperation previousOperation)
		{
			if (previousOperation == null)
			{
				return false;
			}
			var insertOperation = currentOperation.MainOperation as InsertRowOperation;
			if (insertOperation == null ||
			    !insertOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			IRow operationRow = insertOperation[insertOperation.SlotId];
			var mainIdFieldValue = (int) OfflineDataReaderHelper.GetValue(operationRow[1].GetValue());
			bool containsProperOperation = ContainsPkInsertSysschobjsOperation(previousOperation.DmlOperations,
				mainIdFieldValue);
			if (!containsProperOperation)
			{
				return false;
			}
			var mainIndidFieldValue = (int) OfflineDataReaderHelper.GetValue(operationRow[2].GetValue());
			int lastStatus;
			if (!FindLastStatusUpdate(currentOperation, mainIdFieldValue, mainIndidFieldValue, out lastStatus))
			{
				lastStatus = (int) OfflineDataReaderHelper.GetValue(operationRow[4].GetValue());
			}
			bool isPrimaryKey = (lastStatus & (int) IndexStatuses.PrimaryKey) > 0;
			if (!isPrimaryKey)
			{
				return false;
			}
			previousOperation.DmlOperations.AddRange(currentOperation.DmlOperations);
			previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
			return true;
		}

		/// <summary>
		/// Both main operations must be sysidxstats inserts. The current one must also contain a
		/// sysschobjs update whose after-row type (field 6) is "IT" and whose field 7 equals the
		/// previous insert's field 1. Only then are the rows merged and re-sorted.
		/// </summary>
		private static bool ProcessCreateXmlIndexOperation(DdlLogOperation currentOperation,
			DdlLogOperation previousOperation)
		{
			if (previousOperation == null)
			{
				return false;
			}
			var insertOperation = currentOperation.MainOperation as InsertRowOperation;
			var prevInsertOperation = previousOperation.MainOperation as InsertRowOperation;
			bool isInsertOperation = insertOperation != null &&
			                         insertOperation.Table.FullName.Equals("[sys].[sysidxstats]",
				                         StringComparison.OrdinalIgnoreCase);
			bool isPrevInsertOperation = prevInsertOperation != null &&
			                          prevInsertOperation.Table.FullName.Equals("[sys].[sysidxstats]",
				                          StringComparison.OrdinalIgnoreCase);

			if (!isInsertOperation || !isPrevInsertOperation)
			{
				return false;
			}
			UpdateRowOperation updateOperation = FindUpdateSysschobjsOperation(currentOperation.DmlOperations);
			if (updateOperation == null)
			{
				return false;
			}
			bool isTheSameOperation =
				IsOperationOnInternalTable(updateOperation.RowAfter, 6) &&
				AreRowsLinkedById(prevInsertOperation[prevInsertOperation.SlotId], 1,
					updateOperation.RowAfter, 7);
			if (!isTheSameOperation)
			{
				return false;
			}
			previousOperation.DmlOperations.AddRange(currentOperation.DmlOperations);
			previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
			return true;
		}

		/// <summary>
		/// Removes updates lacking a before or after row in place; the index is not advanced after
		/// a removal, so consecutive bad rows are all dropped. A system-description transaction
		/// becomes one internal operation holding every remaining row, unsorted and without
		/// changed-object info. Otherwise rows are sorted by LSN before splitting, because the join
		/// steps assume log order.
		/// </summary>
		private void ProcessDmlOperations(List<DmlLogOperation> operations, out List<DdlLogOperation> ddlOperations)
		{
			int i = 0;
			while (i < operations.Count)
			{
				var updateOperation = operations[i] as UpdateRowOperation;
				if (updateOperation != null)
				{
					if (updateOperation.RowAfter == null || updateOperation.RowBefore == null)
					{
						operations.RemoveAt(i);
						continue;
					}
				}
				i++;
			}
			ddlOperations = new List<DdlLogOperation>();
			if (operations.Count > 0 &&
			    m_systemTransactionDescriptions.Contains(operations[0].Transaction.Description))
			{
				DdlLogOperation op = DdlLogOperation.CreateInternalOperation(operations[0]);
				// CreateInternalOperation is given only the first row, so its own list is cleared
				// before all rows are added, keeping that row from appearing twice.
				op.DmlOperations.Clear();
				op.DmlOperations.AddRange(operations);
				ddlOperations.Add(op);
				return;
			}

			operations.Sort(DmlLogOperationComparerByLsn.Instance);
			ddlOperations = m_splitTransactionByDdlCommand(operations);

			// Relies on the enum ordering of SqlServerVersion, so every version from 2005 up runs
			// the join pass.
			if (m_database.Version >= SqlServerVersion.SqlServer2005)
			{
				ddlOperations = JoinOperationOnSystemObjects(ddlOperations);
			}
			CollectChangedObjectsInfo(ddlOperations);
		}

		/// <summary>
		/// Joins the new item with the stack top repeatedly, so one arrival can collapse several
		/// stacked items into a single DDL operation. Example: stack [d1], and d2 joins it; d1 is
		/// popped, and the empty stack receives DdlLogOperation(d1, d2). If d3 then fails to join,
		/// the stack is [that operation, d3]. Only one of the two push sites runs per call.
		/// </summary>
		private void PushToStack(Stack<object> stack, object joinResult)
		{
			while (stack.Count > 0)
			{
				object result = TryJoinOperation(stack.Peek(), joinResult);
				if (result != null)
				{
					stack.Pop();
					joinResult = result;
				}
				else
				{
					stack.Push(joinResult);
					break;
				}
			}
			if (stack.Count == 0)
			{
				stack.Push(joinResult);
			}
		}

		/// <summary>
		/// Internal operations and types not listed here come back as the same instance. Listed
		/// types are wrapped in a new subclass instance built from the original.
		/// </summary>
		private static DdlLogOperation RecreateDdlOperation(DdlLogOperation ddlOperation)
		{
			if (ddlOperation.IsInternalOperation)
			{
				return ddlOperation;
			}
			switch (ddlOperation.OperationType)
			{
				case DdlOperationTypes.CreateTable:
				case DdlOperationTypes.CreateView:
				case DdlOperationTypes.CreateProcedure:
				case DdlOperationTypes.CreateIndex:
				case DdlOperationTypes.CreateFunction:
				case DdlOperationTypes.CreateTrigger:
				case DdlOperationTypes.CreateRule:
				case DdlOperationTypes.CreateForeignKey:
				case DdlOperationTypes.CreateDefault:
				case DdlOperationTypes.CreateDefaultConstraint:
				case DdlOperationTypes.CreateCheckConstraint:
				case DdlOperationTypes.CreateType:
				case DdlOperationTypes.CreateStatistics:
				case DdlOperationTypes.CreateSchema:
				case DdlOperationTypes.CreateSequence:
				case DdlOperationTypes.CreatePrimaryKey:
					return new CreateDdlLogOperation(ddlOperation);

				case DdlOperationTypes.DropTable:
				case DdlOperationTypes.DropView:
				case DdlOperationTypes.DropProcedure:
				case DdlOperationTypes.DropIndex:
				case DdlOperationTypes.DropTrigger:
				case DdlOperationTypes.DropRule:
				case DdlOperationTypes.DropForeignKey:
				case DdlOperationTypes.DropDefault:
				case DdlOperationTypes.DropDefaultConstraint:
				case DdlOperationTypes.DropCheckConstraint:
				case DdlOperationTypes.DropType:
				case DdlOperationTypes.DropStatistics:
				case DdlOperationTypes.DropSchema:
				case DdlOperationTypes.DropSequence:
				case DdlOperationTypes.DropPrimaryKey:
					return new DropDdlLogOperation(ddlOperation);

				case DdlOperationTypes.AlterTable:
				case DdlOperationTypes.AlterView:
				case DdlOperationTypes.AlterProcedure:
				case DdlOperationTypes.AlterFunction:
				case DdlOperationTypes.AlterTrigger:
				case DdlOperationTypes.RenameObject:
				case DdlOperationTypes.EnableDisableTrigger:
				case DdlOperationTypes.AlterSequence:
				case DdlOperationTypes.Rebuild:
					return new AlterDdlLogOperation(ddlOperation);

				case DdlOperationTypes.GrantPermissions:
					return new GrantDdlLogOperation(ddlOperation);

				case DdlOperationTypes.RevokePermissions:
					return new RevokeDdlLogOperation(ddlOperation);
			}
			return ddlOperation;
		}

		/// <summary>
		/// Phase one folds rows on a stack. A Stack enumerates top-first, so the copy is reversed
		/// to restore log order. Phase two walks the items: grouped operations may merge into the
		/// immediately preceding one, and permission rows build up in tableColumnsOperation. Any
		/// other item flushes that group through SplitPseudoPermission, so consecutive permission
		/// rows stay together. Primary-key grouping runs last on the full list.
		/// </summary>
		private List<DdlLogOperation> SplitTransactionByDdlCommand2005(List<DmlLogOperation> dmlOperations)
		{
			var stack = new Stack<object>();
			foreach (DmlLogOperation dmlOperation in dmlOperations)
			{
				PushToStack(stack, dmlOperation);
			}
			var operations = new List<object>(stack);
			operations.Reverse();
			DdlLogOperation tableColumnsOperation = null;
			DdlLogOperation prevOperation = null;
			var resultOperations = new List<DdlLogOperation>();
			foreach (object operation in operations)
			{
				var ddlOperation = operation as DdlLogOperation;
				if (ddlOperation != null)
				{
					// prevOperation stays on the absorbing operation after a merge, so a chain of
					// adjacent operations can merge into the same one. Any ungrouped row in
					// between resets it to null.
					if (ProcessAddColumnWithDefaultConstraint(ddlOperation, prevOperation) ||
					    ProcessCreateXmlIndexOperation(ddlOperation, prevOperation) ||
					    ProcessCreatePkOperation(ddlOperation, prevOperation))
					{
						continue;
					}
					if (tableColumnsOperation != null)
					{
						resultOperations.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(tableColumnsOperation));
						tableColumnsOperation = null;
					}
					prevOperation = ddlOperation;
				}
				else
				{
					var dmlOperation = operation as DmlLogOperation;
					// A null argument (an item that is neither type) makes this return false.
					if (PrepareToProcessAddColumnWithDefaultConstraint2008(dmlOperation, prevOperation))
					{
						continue;
					}
					prevOperation = null;
					if (dmlOperation != null)
					{
						switch (dmlOperation.Table.FullName)
						{
							case "[sys].[sysschobjs]":
								{
									if (tableColumnsOperation != null)
									{
										resultOperations.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(tableColumnsOperation));
										tableColumnsOperation = null;
									}
									var updateOperation = dmlOperation as UpdateRowOperation;
									bool isSet = false;
									// A check-constraint update matching (6, 5) starts its own
									// operation. One matching (6, 5, 1024) is attached to an
									// earlier sysschobjs insert with the same id from field 1 of
									// its before-row. If no such insert exists, it becomes an
									// internal operation.
									if (updateOperation != null &&
									    DdlScriptHelper.AreCheckConstraintTypeAndStatus(updateOperation, 6, 5))
									{
										ddlOperation = new DdlLogOperation(dmlOperation.Transaction)
										{
											MainOperation = dmlOperation
										};
										ddlOperation.DmlOperations.Add(dmlOperation);
										isSet = true;
									}
									if (!isSet && updateOperation != null &&
									    DdlScriptHelper.AreCheckConstraintTypeAndStatus(updateOperation, 6, 5, 1024))
									{
										int idConstraint = (int) OfflineDataReaderHelper.GetValue(updateOperation.RowBefore[1].GetValue());
										foreach (DdlLogOperation resultOperation in resultOperations)
										{
											if (resultOperation.MainOperation == null ||
											    resultOperation.MainOperation.OperationType != DmlOperationType.Insert ||
											    resultOperation.MainOperation.Table.FullName != "[sys].[sysschobjs]")
											{
												continue;
											}
											IRow updateMain = DdlAuditingHelper.GetRowFromDmlOperation(resultOperation.MainOperation);
											if ((int) OfflineDataReaderHelper.GetValue(updateMain[1].GetValue()) !=
											    idConstraint)
											{
												continue;
											}
											resultOperation.DmlOperations.Add(updateOperation);
											isSet = true;
											break;
										}
									}
									// When the update was attached to an earlier operation,
									// ddlOperation stays null, so nothing new is added below.
									if (isSet)
									{
										break;
									}
									ddlOperation = DdlLogOperation.CreateInternalOperation(dmlOperation);
									break;
								}
							case PERMISSIONS:
								{
									// Permission rows produce no operation here, so ddlOperation
									// stays null; they are emitted only when the group is flushed.
									if (tableColumnsOperation == null)
									{
										tableColumnsOperation = new DdlLogOperation(dmlOperation.Transaction);
									}
									tableColumnsOperation.DmlOperations.Add(dmlOperation);
									break;
								}
							case TYPES:
							case "[sys].[syscolpars]":
								if (tableColumnsOperation != null)
								{
									resultOperations.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(tableColumnsOperation));
									tableColumnsOperation = null;
								}
								// Only inserts and deletes on these tables start an operation of
								// their own; updates become internal.
								if (dmlOperation.OperationType == DmlOperationType.Insert ||
								    dmlOperation.OperationType == DmlOperationType.Delete)
								{
									ddlOperation = new DdlLogOperation(dmlOperation.Transaction) { MainOperation = dmlOperation };
									ddlOperation.DmlOperations.Add(dmlOperation);
								}
								else
								{
									ddlOperation = DdlLogOperation.CreateInternalOperation(dmlOperation);
								}
								break;
							case "[sys].[sysobjvalues]":
								if (tableColumnsOperation != null)
								{
									resultOperations.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(tableColumnsOperation));
									tableColumnsOperation = null;
								}
								// Only inserts start an operation here; updates and deletes become
								// internal.
								if (dmlOperation.OperationType == DmlOperationType.Insert)
								{
									ddlOperation = new DdlLogOperation(dmlOperation.Transaction) { MainOperation = dmlOperation };
									ddlOperation.DmlOperations.Add(dmlOperation);
								}
								else
								{
									ddlOperation = DdlLogOperation.CreateInternalOperation(dmlOperation);
								}
								break;
							default:
								{
									if (tableColumnsOperation != null)
									{
										resultOperations.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(tableColumnsOperation));
										tableColumnsOperation = null;
									}
									ddlOperation = DdlLogOperation.CreateInternalOperation(dmlOperation);
								}
								break;
						}
					}
				}
				if (ddlOperation != null)
				{
					ddlOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
					resultOperations.Add(ddlOperation);
				}
			}
			// Flushes a permission group that reached the end of the list, which no later item
			// would otherwise flush.
			if (tableColumnsOperation != null)
			{
				resultOperations.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(tableColumnsOperation));
			}
			PrimaryKey2005GroupingHelper.GroupCreateOperations(resultOperations);
			PrimaryKey2005GroupingHelper.GroupDropOperations(resultOperations);
			return resultOperations;
		}

		/// <summary>
		/// After the 2005 split, an internal operation whose first row is a sysrowsets insert or
		/// delete is offered to later non-internal operations. The first one whose TryJoin accepts
		/// the row takes it, and the internal operation is removed without advancing the index.
		/// Only operations after it are tried, and updates on sysrowsets are left in place.
		/// </summary>
		private List<DdlLogOperation> SplitTransactionByDdlCommand2008(List<DmlLogOperation> dmlOperations)
		{
			List<DdlLogOperation> ddlOperations = SplitTransactionByDdlCommand2005(dmlOperations);

			int i = 0;
			while (i < ddlOperations.Count)
			{
				DdlLogOperation operation = ddlOperations[i];
				if (!operation.IsInternalOperation)
				{
					i++;
					continue;
				}
				if (operation.DmlOperations.Count > 0 &&
				    operation.DmlOperations[0].Table.FullName == "[sys].[sysrowsets]")
				{
					bool removeElement = false;
					switch (operation.DmlOperations[0].OperationType)
					{
						case DmlOperationType.Insert:
						case DmlOperationType.Delete:
							{
								for (int j = i + 1; j < ddlOperations.Count; j++)
								{
									DdlLogOperation ddlOperation = ddlOperations[j];
									if (ddlOperation.IsInternalOperation ||
									    !ddlOperation.TryJoin(operation.DmlOperations[0], m_splitByDdlCommandHelper))
									{
										continue;
									}
									removeElement = true;
									break;
								}
								break;
							}
					}
					if (removeElement)
					{
						ddlOperations.RemoveAt(i);
						continue;
					}
				}
				i++;
			}
			PrimaryKey2008GroupingHelper.GroupDropOperations(ddlOperations);
			return ddlOperations;
		}

		/// <summary>
		/// A file-table create operation absorbs the sub-object and computed-column or option
		/// operations that directly follow it, removing them from the list. The first operation
		/// that does not qualify ends the run and is then itself checked as a new file-table
		/// create. fileTableId cannot be null inside the check, because mainOperation is set only
		/// together with it.
		/// </summary>
		private List<DdlLogOperation> SplitTransactionByDdlCommand2011(List<DmlLogOperation> dmlOperations)
		{
			List<DdlLogOperation> operations = SplitTransactionByDdlCommand2008(dmlOperations);
			int? fileTableId = null;
			DdlLogOperation mainOperation = null;
			int i = 0;
			while (i < operations.Count)
			{
				DdlLogOperation operation = operations[i];
				if (mainOperation != null)
				{
					if (IsCreateFileTableSubObject(operation, fileTableId.Value) ||
					    IsFileTableComputeColumnsOrOptions(operation, fileTableId.Value))
					{
						mainOperation.DmlOperations.AddRange(operation.DmlOperations);
						operations.RemoveAt(i);
						continue;
					}
					mainOperation = null;
				}
				int? mainIdValue = IsCreateFileTableOperation(operation);
				if (mainIdValue.HasValue)
				{
					mainOperation = operation;
					fileTableId = mainIdValue;
				}
				i++;
			}
			return operations;
		}

		/// <summary>
		/// op1 is the stack top, so the earlier item, and op2 is the new one; null means they
		/// cannot be joined. Two raw rows form a new DDL operation whose main row is chosen by the
		/// helper's out flag. A row and an operation join into the operation. Two operations first
		/// try op1 absorbing op2, then the reverse, and the first success is returned.
		/// </summary>
		private object TryJoinOperation(object op1, object op2)
		{
			object result = null;
			var dmlOperation1 = op1 as DmlLogOperation;
			var ddlOperation1 = op1 as DdlLogOperation;
			var dmlOperation2 = op2 as DmlLogOperation;
			var ddlOperation2 = op2 as DdlLogOperation;
			if (dmlOperation1 != null)
			{
				if (dmlOperation2 != null)
				{
					bool isMainOperation;
					if (m_splitByDdlCommandHelper.AllowedJoinOperations(dmlOperation1, dmlOperation2,
						out isMainOperation))
					{
						result = new DdlLogOperation(dmlOperation1.Transaction)
						{
							DmlOperations = { dmlOperation1, dmlOperation2 },
							MainOperation = isMainOperation ? dmlOperation1 : dmlOperation2
						};
					}
				}
				else if (ddlOperation2 != null && ddlOperation2.TryJoin(dmlOperation1, m_splitByDdlCommandHelper))
				{
					result = op2;
				}
			}
			else if (ddlOperation1 != null)
			{
				if (dmlOperation2 != null)
				{
					if (ddlOperation1.TryJoin(dmlOperation2, m_splitByDdlCommandHelper))
					{
						result = op1;
					}
				}
				else if (ddlOperation2 != null)
				{
					if (ddlOperation1.TryJoin(ddlOperation2, m_splitByDdlCommandHelper))
					{
						result = op1;
					}
					else if (ddlOperation2.TryJoin(ddlOperation1, m_splitByDdlCommandHelper))
					{
						result = op2;
					}
				}
			}

			return result;
		}
	}
}
