using System;
using System.Collections.Generic;
using SelsaRen.Common.ArrayOfflineMetadata;
using SelsaRen.Common.ArrayOfflineMetadata.RowConditions;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Engine;
using SelsaRen.Log;
using ColumnType = SelsaRen.Common.Scripting.Types.ColumnType;
using OfflineDataReaderHelper = SelsaRen.Common.OfflineMetadata.Helpers.OfflineDataReaderHelper;

namespace SelsaRen.Common.DdlAuditing.Internal
{
    /// <summary>
    /// The main helper for log transactions processing.
    /// </summary>
    internal class TransactionProcessingHelper: IDisposable
    {
        #region Private members

        /// <summary>
        /// Describes a transaction that corresponds to the allocation of the root page within a B-tree.
        /// </summary>
        private const string ALLOCATE_ROOT_DESCRIPTION = "Allocate Root";
        /// <summary>
        /// Describes a transaction that corresponds to growing the B-tree by one level. Specifically, the root of the B-tree is split.
        /// </summary>
        private const string SPLIT_NEXT_ROOT_DESCRIPTION = "SplitNextRoot";
        /// <summary>
        /// Describes a transaction that corresponds to growing the B-tree by an additional level. Specifically, an intermediate level page is split.
        /// </summary>
        private const string SPLIT_NEXT_DESCRIPTION = "SplitNext";
        /// <summary>
        /// Describes a transaction that corresponds to a file-shrink process.
        /// </summary>
        private const string SHRINK_FILE_DESCRIPTION = "ShrinkFile";
        /// <summary>
        /// Describes a transaction that corresponds to moving an index page from one page allocation or extent to another.
        /// </summary>
        private const string MOVE_INDEX_PAGE_DESCRIPTION = "MoveIndexPage";
        /// <summary>
        /// Describes a transaction that corresponds to a page-split operation during an index update.
        /// </summary>
        private const string SPLIT_PAGES = "SplitPage";
        /// <summary>
        /// Describes a transaction that corresponds to database upgrading processing.
        /// </summary>
        private const string UPGRADE_DATABASE = "upgradeDatabase";
        /// <summary>
        /// The name of the sysprivs system table for SQL Server 2000.
        /// </summary>
        private const string PERMISSIONS = "[sys].[sysprivs]";
        /// <summary>
        /// The name of the sysscalartypes system table for SQL Server 2005+.
        /// </summary>
        private const string TYPES = "[sys].[sysscalartypes]";

        /// <summary>
        /// The database.
        /// </summary>
        private SelsaRen.Log.Database m_database;
        /// <summary>
        /// Sorted descriptions of system transactions that are processed as internal operations.
        /// </summary>
        private readonly List<string> m_systemTransactionDescriptions;
        /// <summary>
        /// Default (on empty database).
        /// </summary>
        private ArrayOfflineDataSource m_defaultDataSource;
        /// <summary>
        /// Represents committed data.
        /// </summary>
        private ArrayOfflineDataSource m_committedDataSource;
        /// <summary>
        /// A data source for aborted transactions.
        /// </summary>
        private ArrayOfflineDataSource m_abortedDataSource;
        /// <summary>
        /// Filtered ('Redo'|{'Redone','Undo'}) or ('Undone'|{'Redo','Undo'}) data for the scripting.
        /// </summary>
        private ArrayOfflineDataSource m_filteredDataSource1, m_filteredDataSource2;
        /// <summary>
        /// Scripting for the first filtered data source.
        /// </summary>
        private Scripting.Scripting m_scripting1 = new Scripting.Scripting();
        /// <summary>
        /// Scripting for the second filtered data source.
        /// </summary>
        private Scripting.Scripting m_scripting2 = new Scripting.Scripting();
        /// <summary>
        /// Backing field for GetRecoveredDataEventHandler; GetData consults it whenever a filtered
        /// data source asks for missing field values, and while it is null the fields are passed
        /// back unchanged.
        /// </summary>
        private GetRecoveredDataEventHandler m_getRecoveredDataEventHandler;
        /// <summary>
        /// Built in the constructor over both scripting instances and the database;
        /// LoadOperationInfo hands it each operation only after ReloadScripterData has refreshed
        /// both scripting states.
        /// </summary>
        private Helpers.LoadDdlOperationInfoHelper m_loadDdlOperationHelper;
        /// <summary>
        /// Created in InitializeSplitByDdlCommand and passed to every TryJoin and
        /// AllowedJoinOperations call, so it must exist before SplitOnDdlOperations runs; Dispose
        /// sets it back to null.
        /// </summary>
        private SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand.SplitByDdlCommandHelper m_splitByDdlCommandHelper;
        /// <summary>
        /// Chosen in InitializeSplitByDdlCommand from the database version; it stays unassigned for
        /// any version that the switch there does not match, and ProcessDmlOperations invokes it
        /// directly.
        /// </summary>
        private SplitTransactionByDdlCommandDelegate m_splitTransactionByDdlCommand;
        /// <summary>
        /// Set through the write-only ProcessThrownException property; when it is null,
        /// InternalProcessThrownException rethrows the exception instead of handing it over.
        /// </summary>
        private ThrowExceptionDelegate m_processThrownException;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates the helper for the specified database.
        /// </summary>
        /// <param name="database">The database.</param>
        public TransactionProcessingHelper(SelsaRen.Log.Database database)
        {
            // The database supplies the version that drives every version switch, the table list
            // and column metadata for InitializeSystemTablesStructure, and the collation used when
            // seeding type tables.
            m_database = database;
            // Each description in this list marks a whole transaction as internal;
            // ProcessDmlOperations compares it with the first operation's Transaction.Description.
            m_systemTransactionDescriptions = new List<string>
            {
                ALLOCATE_ROOT_DESCRIPTION,
                SPLIT_NEXT_ROOT_DESCRIPTION,
                SPLIT_NEXT_DESCRIPTION,
                SHRINK_FILE_DESCRIPTION,
                MOVE_INDEX_PAGE_DESCRIPTION,
                SPLIT_PAGES,
                UPGRADE_DATABASE
            };
            // The sort must come after every entry is added, because ProcessDmlOperations looks
            // descriptions up with BinarySearch, which only finds items reliably in a list sorted
            // with the same default comparer.
            m_systemTransactionDescriptions.Sort();

            // Both scripting instances get identical UseDecry and UseDecry2005 settings, so
            // whichever one ReloadScripterData assigns to the earlier or later state scripts under
            // the same options.
            m_scripting1.UseDecry = true;
            m_scripting1.UseDecry2005 = true;
            m_scripting2.UseDecry = true;
            m_scripting2.UseDecry2005 = true;

            // ScriptHelper receives both scripting instances; GetUndoRedoScript relies on them
            // already holding the two states loaded by ReloadScripterData for the same operation.
            ScriptHelper = new DdlScriptHelper(m_scripting1, m_scripting2);
            // The operation-info loader shares the same two scripting instances, so it reads
            // exactly the states that ReloadScripterData just reloaded.
            m_loadDdlOperationHelper = new Helpers.LoadDdlOperationInfoHelper(m_scripting1, m_scripting2, database);
        }

        #endregion

        #region Internal delegates

        /// <summary>
        /// Works on operations splitting by the DDL operations.
        /// </summary>
        private delegate List<DdlLogOperation> SplitTransactionByDdlCommandDelegate(List<DmlLogOperation> dmlOperations);

        /// <summary>
        /// Processes the transaction progress information.
        /// </summary>
        /// <param name="text">Indicate the progress information.</param>
        public delegate void UpdateProgressInfoDelegate(string text);

        /// <summary>
        /// Method which process the thrown exceptions.
        /// </summary>
        /// <param name="e">The source exception.</param>
        public delegate void ThrowExceptionDelegate(Exception e);

        #endregion
        #region Internal properties

        /// <summary>
        /// Gets a data source which contains data, recreated during processing log transactions.
        /// </summary>
        public ArrayOfflineDataSource CommittedDataSource => m_committedDataSource;

        /// <summary>
        /// The helper which creates undo and redo scripts.
        /// </summary>
        internal DdlScriptHelper ScriptHelper { get; private set; }

        /// <summary>
        /// Method which processes the thrown exceptions.
        /// </summary>
        public ThrowExceptionDelegate ProcessThrownException
        {
            // Write-only: the callback is only ever invoked through
            // InternalProcessThrownException, which falls back to rethrowing when nothing was
            // assigned here.
            set { m_processThrownException = value; }
        }

        /// <summary>
        /// A handler which supplies recovered data for rows with missing fields.
        /// </summary>
        internal GetRecoveredDataEventHandler GetRecoveredDataEventHandler
        {
            get
            {
                return this.m_getRecoveredDataEventHandler;
            }
            // GetData reads the handler on every call, so assigning a new one affects the next
            // CorrectNotFullData pass in ReloadScripterData without any re-initialization.
            set
            {
                this.m_getRecoveredDataEventHandler = value;
            }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Prepares log information prior to load an object definition with object scripting.
        /// </summary>
        public void InitializeResources()
        {
            // The order matters: InitializeSystemTablesStructure creates m_defaultDataSource,
            // InitializeSystemTables fills its rows, and InitializeDataSources clones it; calling
            // the last two earlier would dereference a null source.
            InitializeSplitByDdlCommand();
            // Builds the empty default source with only the system tables needed for scripting,
            // plus the filter and reference columns that FilterCommittedData depends on.
            InitializeSystemTablesStructure();
            // Seeds the default source with built-in rows before cloning, so the committed copy
            // made next starts with that data.
            InitializeSystemTables();
            // Must run last, since cloning copies whatever structure and data the default source
            // holds at this moment.
            InitializeDataSources();
        }


        /// <summary>
        /// Enricher warnings stack and loader of operation (include compose of script) information.
        /// </summary>
        /// <param name="dataSource">Data source that contains actual data of current log transaction.</param>
        /// <param name="ddlOperation">Operation which information we need to enrich.</param>
        /// <param name="readingHint">The transaction state of associated transactions.</param>
        /// <param name="createPreviousStateScript">Indicates whether we need to create a script for the history operation.</param>
        /// <param name="createSubsequentStateScript">Indicates whether we need to create a script for the operation on
        /// the current state of the database.</param>
        /// <param name="createUndoScript">Indicates whether we need to create an undo script for the specified
        /// operation.</param>
        /// <param name="createRedoScript">Indicates whether we need to create a redo script for the specified
        /// operation.</param>
        public void LoadOperationInfo(ArrayOfflineDataSource dataSource, ref DdlLogOperation ddlOperation, LogReadingHint readingHint,
            bool createPreviousStateScript, bool createSubsequentStateScript, bool createUndoScript, bool createRedoScript)
        {
            // Two nested layers: every failure inside is wrapped as InternalException, so the
            // outer catch can decide by transaction state whether to report it through the
            // callback or just log it.
            try
            {
                try
                {
                    // IgnoreAnsiPadding is set to false on both instances on each call, so the
                    // option has a known value for every operation regardless of what earlier
                    // processing left in it.
                    m_scripting1.FormatProvider.Options.IgnoreAnsiPadding = false;
                    m_scripting2.FormatProvider.Options.IgnoreAnsiPadding = false;
                    // A false result covers both a failed reload and a reading hint that selects
                    // neither filtered source; the operation is then marked internal and returned
                    // with no scripts or type recreation.
                    if (!ReloadScripterData(dataSource, ddlOperation, readingHint))
                    {
                        ddlOperation.IsInternalOperation = true;
                        return;
                    }
                    // LoadDdlOperationInfo may itself mark the operation internal, which is
                    // checked next; the two flags choose which state scripts it builds.
                    m_loadDdlOperationHelper.LoadDdlOperationInfo(ddlOperation, createPreviousStateScript, createSubsequentStateScript);
                    // An operation found internal here leaves early, so it keeps its base
                    // DdlLogOperation type and gets no undo or redo script.
                    if (ddlOperation.IsInternalOperation)
                    {
                        return;
                    }

                    try
                    {
                        try
                        {
                            // Builds the undo and/or redo script from the two scripting states
                            // prepared by ReloadScripterData, as requested by the flags.
                            ScriptHelper.GetUndoRedoScript(ddlOperation, createUndoScript, createRedoScript);
                        }
                        catch (Exception exception)
                        {
                            // Wrapping here lets the catch just below handle script failures
                            // separately: they are reported and then ignored, so the operation
                            // still comes back with its other information.
                            throw new InternalException(exception);
                        }
                        finally
                        {
                            // Running in finally means the caller's ref variable receives the
                            // concrete Create, Drop, Alter, Grant or Revoke subclass even when
                            // script generation throws.
                            ddlOperation = RecreateDdlOperation(ddlOperation);
                        }
                    }
                    catch (InternalException scriptException)
                    {
                        // Script failures go to the callback whatever the transaction state. With
                        // no callback the exception is rethrown, caught by the general catch
                        // below, wrapped again, and then logged or passed on by the outer handler.
                        InternalProcessThrownException(scriptException.InnerException);
                        // By now ddlOperation already refers to the recreated object, whose
                        // DmlOperations are reported with the exception.
                        PrintIgnoredExceptionInformation(ddlOperation.DmlOperations, scriptException.InnerException);
                    }
                }
                catch (Exception exception)
                {
                    // Any other failure, including one rethrown from the script handler above, is
                    // wrapped so the outer catch treats it under the transaction-state rule.
                    throw new InternalException(exception);
                }
            }
            catch (InternalException e)
            {
                // For aborted transactions the failure goes to the callback and propagates out of
                // this method if none is set; for any other state it is only logged and
                // ddlOperation keeps whatever it reached.
                if (ddlOperation.Transaction.State == TransactionState.Aborted)
                {
                    PrintIgnoredExceptionInformation(ddlOperation.DmlOperations, e.InnerException);
                    InternalProcessThrownException(e.InnerException);
                }
                else
                {
                    // Logging swallows the exception, so the caller cannot tell from the return
                    // that enrichment stopped part way.
                    Logger.Exception(e.InnerException); 
                }
            }
        }

        /// <summary>
        /// Reload scripter data.
        /// </summary>
        /// <param name="currentDataSource">Data source that contains actual data of current log transaction.</param>
        /// <param name="ddlOperation">Operation which information we need to enrich.</param>
        /// <param name="readingHint">The transaction state of associated transactions.</param>
        public bool ReloadScripterData(ArrayOfflineDataSource currentDataSource, DdlLogOperation ddlOperation,
            LogReadingHint readingHint)
        {
            // PrepareDdlOperation receives the source, the operation and the hint first; it can
            // mark the operation internal, which is checked next, and whatever it prepares is run
            // later by ExecutePrepared.
            Helpers.ArrayOfflineHelper.PrepareDdlOperation(currentDataSource, ddlOperation, readingHint);
            // Stays true unless one of the two snapshot steps below throws.
            bool reloadedSuccessfully = true;
            // Internal operations still have their prepared changes executed, so the current
            // source keeps in step for later operations, but no scripting state is reloaded.
            if (ddlOperation.IsInternalOperation)
            {
                currentDataSource.ExecutePrepared();
                return true;
            }
            try
            {
                ArrayOfflineDataSource filtered;
                IScripting filteredScripting;
                ArrayOfflineDataSource cleared;
                IScripting clearedScripting;
                // The hint chooses which filtered source and scripting instance get the state
                // before ExecutePrepared; the other pair gets the state after it. If both flags
                // are set, UseFilteredData1 wins because it is tested first.
                if (DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.UseFilteredData1))
                {
                    // With UseFilteredData1, source 1 and scripting 1 hold the earlier state and
                    // source 2 and scripting 2 the later one.
                    filtered = m_filteredDataSource1;
                    filteredScripting = m_scripting1;
                    cleared = m_filteredDataSource2;
                    clearedScripting = m_scripting2;
                }
                else if (DdlAuditingHelper.HasFlag(readingHint, LogReadingHint.UseFilteredData2))
                {
                    // With UseFilteredData2 the roles swap: source 2 holds the earlier state and
                    // source 1 the later one.
                    filtered = m_filteredDataSource2;
                    filteredScripting = m_scripting2;
                    cleared = m_filteredDataSource1;
                    clearedScripting = m_scripting1;
                }
                else
                {
                    // With neither flag the prepared changes are still executed to keep the
                    // current source in step, but false makes LoadOperationInfo mark the operation
                    // internal.
                    currentDataSource.ExecutePrepared();
                    return false;
                }

                try
                {
                    // The earlier snapshot: FilterCommittedData copies only rows tied to the
                    // objects this operation changed, CorrectNotFullData asks GetData to fill
                    // incomplete rows, and Reload refreshes the scripting instance bound to that
                    // source.
                    FilterCommittedData(currentDataSource, filtered, ddlOperation);
                    filtered.CorrectNotFullData(GetData);
                    filteredScripting.Reload();
                }
                catch (Exception exception)
                {
                    // Wrapping lets the outer catch report the failure and return false; a failure
                    // here also means ExecutePrepared below is not reached for this operation.
                    throw new InternalException(exception);
                }

                // Here we execute command.
                currentDataSource.ExecutePrepared();
                // The later snapshot is taken from the same current source after ExecutePrepared,
                // so the two scripting instances see one object in its two states.
                try
                {
                    // Filtering again uses the same ChangedObjectsInfo, so both snapshots cover
                    // the same set of object ids.
                    FilterCommittedData(currentDataSource, cleared, ddlOperation);
                    cleared.CorrectNotFullData(GetData);
                    clearedScripting.Reload();
                }
                catch (Exception exception)
                {
                    throw new InternalException(exception);
                }
            }
            catch (InternalException e)
            {
                // Either snapshot failing is reported through the callback, which rethrows when
                // none is set; otherwise the method returns false so the operation is marked
                // internal.
                PrintIgnoredExceptionInformation(ddlOperation.DmlOperations, e.InnerException);
                InternalProcessThrownException(e.InnerException);

                reloadedSuccessfully = false;
            }
            return reloadedSuccessfully;
        }



        /// <summary>
        /// Prepares and separates given list of DML operations by the DDL operations.
        /// </summary>
        /// <param name="transactionState">State of the transaction.</param>
        /// <param name="dmlOperations">The list of DML operations.</param>
        /// <returns>The list of DDL operations.</returns>
        public List<DdlLogOperation> SplitOnDdlOperations(TransactionState transactionState, List<DmlLogOperation> dmlOperations)
        {
            // The list is returned filled only with operations that are not internal; on a logged
            // failure it holds whatever was added before the exception.
            var result = new List<DdlLogOperation>();
            // Empty input returns at once, so ProcessDmlOperations is never called with nothing to
            // examine.
            if (dmlOperations.Count == 0)
            {
                return result;
            }

            try
            {
                try
                {
                    List<DdlLogOperation> ddlOperations;
                    // ProcessDmlOperations changes the caller's list in place: it removes updates
                    // missing a before or after row and sorts the rest by LSN.
                    ProcessDmlOperations(dmlOperations, out ddlOperations);

                    foreach (var ddlOperation in ddlOperations)
                    {
                        // CheckOnSystemObject can turn an operation internal when its main row
                        // carries a system-range id, which removes it from the result below.
                        CheckOnSystemObject(ddlOperation);
                        if (!ddlOperation.IsInternalOperation)
                        {
                            // Internal operations are dropped here, so a transaction recognized as
                            // a system transaction yields an empty list.
                            result.Add(ddlOperation);
                        }
                    }
                }
                catch (Exception exception)
                {
                    throw new InternalException(exception);
                }
            }
            catch (InternalException e)
            {
                // Same policy as LoadOperationInfo: aborted transactions report the failure
                // through the callback (or rethrow), others only log it and return the partial
                // result.
                if (transactionState == TransactionState.Aborted)
                {
                    PrintIgnoredExceptionInformation(dmlOperations, e.InnerException);
                    InternalProcessThrownException(e.InnerException);
                }
                else
                {
                    Logger.Exception(e.InnerException); 
                }
            }

            return result;
        }

        #endregion

        #region Private methods

        private void InitializeSplitByDdlCommand()
        {
            // Each version maps to one splitter; the later ones build on earlier ones, since the
            // 2011 splitter calls the 2008 one, which calls the 2005 one, while the 2000 splitter
            // stands alone.
            switch (m_database.Version)
            {
                case SqlServerVersion.Sql2000:
                case SqlServerVersion.Sql2000X64:
                    m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2000;
                    break;
                case SqlServerVersion.Sql2005:
                    m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2005;
                    break;
                case SqlServerVersion.Sql2008:
                case SqlServerVersion.Sql2008R2:
                    m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2008;
                    break;
                case SqlServerVersion.Sql2012:
                case SqlServerVersion.Sql2014:
                case SqlServerVersion.Sql2016:
                    m_splitTransactionByDdlCommand = SplitTransactionByDdlCommand2011;
                    break;
            }
            // The join helper is created whatever the version, since TryJoinOperation and the
            // later join passes use it on every splitter path.
            m_splitByDdlCommandHelper = new SplitByDdlCommandHelper(m_database);
        }



        /// <summary>
        /// Sets operations on system objects as not user defined.
        /// </summary>
        private static void CheckOnSystemObject(DdlLogOperation ddlOperation)
        {
            // Operations already internal are never reconsidered, so this method can only turn a
            // user operation internal.
            if (ddlOperation.IsInternalOperation)
            {
                return;
            }

            // Operations without a main operation are left as they are.
            if (ddlOperation.MainOperation != null)
            {
                // A missing main row leaves the flag untouched instead of guessing.
                var mainRow = DdlAuditingHelper.GetRowFromDmlOperation(ddlOperation.MainOperation);
                if (mainRow == null)
                {
                    return;
                }
                int id;
                bool isInternalOperation = false;
                // Each listed table has one id field that decides the case: most treat negative
                // ids as internal, while systypes and sysscalartypes treat ids below 256 as
                // internal. Example: a sysobjects row with -105 in field 2 becomes internal; a
                // sysscalartypes row with 300 in field 1 stays a user operation.
                switch (ddlOperation.MainOperation.Table.FullName)
                {
                    case "[dbo].[sysobjects]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[2].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[dbo].[systypes]":
                        // Each cast must match the boxed type exactly, since unboxing to another
                        // numeric type throws InvalidCastException; here the value is a short,
                        // unboxed as Int16 and then widened to int.
                        id = (Int16)OfflineDataReaderHelper.GetValue(mainRow[4].GetValue());
                        isInternalOperation = id < 256;
                        break;
                    case "[dbo].[syscolumns]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[2].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[dbo].[sysindexes]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[dbo].[syscomments]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[dbo].[syspermissions]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[sys].[sysschobjs]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case TYPES:
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 256;
                        break;
                    case "[sys].[syscolpars]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[sys].[sysidxstats]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case "[sys].[sysobjvalues]":
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[2].GetValue());
                        isInternalOperation = id < 0;
                        break;
                    case PERMISSIONS:
                        // For sysprivs the byte in field 1 picks the rule: 1 treats negative ids
                        // in field 2 as internal, 6 treats ids below 256 as internal, and any
                        // other value is internal outright. Example: class 1 with id 5 stays a
                        // user operation.
                        byte classId = (byte)OfflineDataReaderHelper.GetValue(mainRow[1].GetValue());
                        id = (int)OfflineDataReaderHelper.GetValue(mainRow[2].GetValue());
                        switch (classId)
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
                // Tables not listed in the switch leave isInternalOperation false, so the operation
                // becomes non-internal even if it was not internal before.
                ddlOperation.IsInternalOperation = isInternalOperation;
            }
        }

        /// <summary>
        /// Finds in operations 'PK' update operation of 'sys.sysschobjs' and returns true it there is.
        /// </summary>
        private static bool ContainsPkInsertSysschobjsOperation(IEnumerable<DmlLogOperation> operations, int id)
        {
            // Returns on the first insert into sysschobjs (name compared case-insensitively) whose
            // field 7 equals id and whose field 6 equals "PK" ignoring case.
            foreach (var operation in operations)
            {
                // Only InsertRowOperation instances count; updates and deletes on the same table
                // are skipped.
                var insertRow = operation as InsertRowOperation;
                if (insertRow != null && insertRow.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase))
                {
                    // The row is read at the insert's own slot, the row the insert wrote.
                    var row = insertRow[insertRow.SlotId];
                    if ((int)OfflineDataReaderHelper.GetValue(row[7].GetValue()) == id)
                    {
                        // The as string cast gives null for non-string values, which the empty
                        // check then rejects instead of throwing.
                        var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                        if (!string.IsNullOrEmpty(type) && type.Equals("PK", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Filter committed data.
        /// </summary>
        private static void FilterCommittedData(ArrayOfflineDataSource originDataSource, ArrayOfflineDataSource filteredDataSource, DdlLogOperation ddlOperation)
        {
            // The target is cleared first, so rows kept for the previous operation cannot leak
            // into this operation's scripting state.
            filteredDataSource.ClearData();
            // The filter is created by the origin source and collects table/id incidents; nothing
            // is copied until FilterData runs at the end.
            var filter = originDataSource.CreateFilter();
            // Each table's changed ids come from ChangedObjectsInfo, filled by
            // CollectChangedObjectsInfo; a table with no recorded changes returns null and adds
            // nothing.
            for (int i = 0; i < originDataSource.Tables.Count; i++)
            {
                var triggersIds = ddlOperation.ChangedObjectsInfo.GetChangedValues(originDataSource.Tables[i].FullName);
                if (triggersIds != null)
                {
                    // Some tables also pull in related tables under the same ids. Example: a
                    // change to syscomments with id 42 adds incidents for sysobjects 42 here and
                    // for syscomments 42 in the loop below.
                    switch (originDataSource.Tables[i].FullName)
                    {
                        case "[dbo].[sysobjects]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[dbo].[sysreferences]", triggerId);
                            }
                            break;
                        case "[sys].[sysobjvalues]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[sys].[sysschobjs]", triggerId);
                            }
                            break;
                        case "[dbo].[syscomments]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[dbo].[sysobjects]", triggerId);
                            }
                            break;
                        case PERMISSIONS:
                            // Permission changes add each id for both sysschobjs and
                            // sysscalartypes, since the same id field is matched against both
                            // tables.
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[sys].[sysschobjs]", triggerId);
                                filter.AddFilterIncident(TYPES, triggerId);
                            }
                            break;
                        case "[sys].[sysidxstats]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[sys].[sysschobjs]", triggerId);
                            }
                            break;
                        case "[sys].[syscolpars]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[sys].[sysschobjs]", triggerId);
                            }
                            break;
                        case "[dbo].[syspermissions]":
                        case "[dbo].[sysindexes]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[dbo].[sysobjects]", triggerId);
                            }
                            break;
                        case "[dbo].[syscolumns]":
                            foreach (int triggerId in triggersIds)
                            {
                                filter.AddFilterIncident("[dbo].[sysobjects]", triggerId);
                            }
                            // Besides the sysobjects incidents, sysobjects rows whose field 9
                            // matches a changed id add their own field-2 ids, using the 2000
                            // column numbers.
                            AddSubItemsIncidents(originDataSource.GetTableByName("[dbo].[sysobjects]"), triggersIds, filter, true);
                            break;
                        case "[sys].[sysschobjs]":
                            // For sysschobjs the same table is scanned: rows whose field 7 matches
                            // a changed id add their field-1 ids.
                            AddSubItemsIncidents(originDataSource.Tables[i] as ArrayTable, triggersIds, filter, false);
                            break;
                    }
                    // Every changed id is also added for its own table, whatever the case above
                    // did.
                    foreach (int triggerId in triggersIds)
                    {
                        filter.AddFilterIncident(originDataSource.Tables[i].FullName, triggerId);
                    }
                }
            }
            // FilterData writes the rows selected by the collected incidents into the target,
            // which was emptied at the start.
            originDataSource.FilterData(filter, filteredDataSource);
        }

        /// <summary>
        /// Adds incidents for rows of table whose parent field holds one of changedIds, keyed by
        /// that row's own id; is2000Server selects the field numbers (9 and 2, otherwise 7 and 1).
        /// </summary>
        private static void AddSubItemsIncidents(ArrayTable table, IEnumerable<int> changedIds, ArrayFilter filter, bool is2000Server)
        {
            // A table the source lacks contributes nothing instead of failing.
            if (table == null)
            {
                return;
            }

            int objectIdIndName = is2000Server ? 9 : 7;
            int id2000 = is2000Server ? 2 : 1;

            // The field numbers are turned into row positions with GetColumnIndex before the rows
            // are read.
            var objectIdInd = table.GetColumnIndex(objectIdIndName);
            var id2000Ind = table.GetColumnIndex(id2000);
            foreach (var row in table.Rows)
            {
                // Example: a sysschobjs row with 100 in field 7 and 205 in field 1, with changed
                // ids {100}, adds the incident ("[sys].[sysschobjs]", 205).
                var objectId = (int)OfflineDataReaderHelper.GetValue(row[objectIdInd].GetValue());
                foreach (var changedId in changedIds)
                {
                    // The inner loop breaks on the first match, so each row adds at most one
                    // incident; the cost is rows times changed ids.
                    if (changedId == objectId)
                    {
                        var dependentId = (int)OfflineDataReaderHelper.GetValue(row[id2000Ind].GetValue());
                        filter.AddFilterIncident(table.FullName, dependentId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns value that corresponds to lack operation of SELECT (header of select don't exists).
        /// </summary>
        private static bool AreRowsLinkedById(Row mainRow, int mainIdIndex, Row dependentRow, int dependentIdIndex)
        {
            // A null id in the dependent row means no link, and returns false before any cast
            // could fail on the null.
            var field = dependentRow[dependentIdIndex];
            if (field.IsNull)
            {
                return false;
            }

            // Both ids are unboxed as int, so each field must hold an int for the comparison to
            // run.
            var id = (int)OfflineDataReaderHelper.GetValue(field.GetValue());
            var existsId = (int)OfflineDataReaderHelper.GetValue(mainRow[mainIdIndex].GetValue());
            return id == existsId;
        }

        /// <summary>
        /// Check set default constraint on the same column status.
        /// </summary>
        private static bool AreSetDefaultConstraintOnTheSameColumns(DdlLogOperation currentOperation, InsertRowOperation previousMainOperation,
            InsertRowOperation currentMainOperation)
        {
            // The previous main insert supplies the object id (field 1) and column id (field 3);
            // the current main insert supplies the id in its field 1.
            var previousObjId = (int)OfflineDataReaderHelper.GetValue(Helpers.DdlAuditingHelper.GetRowFromDmlOperation(previousMainOperation)[1]);
            var previousColId = (int)OfflineDataReaderHelper.GetValue(Helpers.DdlAuditingHelper.GetRowFromDmlOperation(previousMainOperation)[3]);
            var currentMainColId = (int)OfflineDataReaderHelper.GetValue(Helpers.DdlAuditingHelper.GetRowFromDmlOperation(currentMainOperation)[1]);
            bool result = false;
            // check operations on 'syscolpars' table of database
            foreach (var op in currentOperation.DmlOperations)
            {
                var update = op as UpdateRowOperation;
                // Updates without an after-row are skipped, since only the new values are
                // compared.
                if (update != null && update.Table.FullName == "[sys].[syscolpars]" && update.RowAfter != null)
                {
                    var objId =
                        (int)OfflineDataReaderHelper.GetValue(update.RowAfter[1]);
                    var colId =
                        (int)OfflineDataReaderHelper.GetValue(update.RowAfter[3]);
                    var defaultObjId =
                        (int)OfflineDataReaderHelper.GetValue(update.RowAfter[14]);

                    if (previousObjId.Equals(objId) && previousColId.Equals(colId) &&
                        currentMainColId.Equals(defaultObjId))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Prints DML operation information.
        /// </summary>
        /// <param name="operation">DML operation which we need to log.</param>
        private static void PrintDmlOperationInfo(DmlLogOperation operation)
        {
        }

        /// <summary>
        /// Prints ignored information on operation.
        /// </summary>
        /// <param name="operations">List of ignored operations.</param>
        /// <param name="e">Internal exception.</param>
        private static void PrintIgnoredExceptionInformation(IList<DmlLogOperation> operations, Exception e)
        {
        }

        /// <summary>
        /// Prints transaction information.
        /// </summary>
        /// <param name="transaction">Transaction, which need to log.</param>
        private static void PrintTransactionInfo(Transaction transaction)
        {
        }

        /// <summary>
        /// Tries to join two operations (DML or DDL) into one DDL operation.
        /// </summary>
        /// <param name="operation1">First operation.</param>
        /// <param name="operation2">Second operation.</param>
        /// <returns>'DdlLogOperation' which was created during joining.</returns>
        private object TryJoinOperation(object operation1, object operation2)
        {
            // Returns the merged operation or null. Two DML operations join into a new
            // DdlLogOperation; a DML and a DDL operation join by the DDL one absorbing the DML
            // one; two DDL operations are tried first one way and then the other.
            object result = null;
            var dmlOperation1 = operation1 as DmlLogOperation;
            var ddlOperation1 = operation1 as DdlLogOperation;
            var dmlOperation2 = operation2 as DmlLogOperation;
            var ddlOperation2 = operation2 as DdlLogOperation;
            if (dmlOperation1 != null)
            {
                if (dmlOperation2 != null)
                {
                    bool isMainOperation;
                    if (m_splitByDdlCommandHelper.AllowedJoinOperations(dmlOperation1, dmlOperation2, out isMainOperation))
                    {
                        // The new operation takes the first DML's transaction and keeps both DMLs
                        // in argument order; AllowedJoinOperations reports through isMainOperation
                        // which one becomes the main operation.
                        result = new DdlLogOperation(dmlOperation1.Transaction)
                        {
                            DmlOperations = { dmlOperation1, dmlOperation2 },
                            MainOperation = isMainOperation ? dmlOperation1 : dmlOperation2
                        };

                    }
                }
                else if (ddlOperation2 != null)
                {
                    // TryJoin changes ddlOperation2 in place, so the returned object is operation2
                    // itself, now holding dmlOperation1.
                    if (ddlOperation2.TryJoin(dmlOperation1, m_splitByDdlCommandHelper))
                    {
                        result = operation2;
                    }
                }
            }
            else if (ddlOperation1 != null)
            {
                if (dmlOperation2 != null)
                {
                    if (ddlOperation1.TryJoin(dmlOperation2, m_splitByDdlCommandHelper))
                    {
                        result = operation1;
                    }
                }
                else if (ddlOperation2 != null)
                {
                    // ddlOperation1 absorbing ddlOperation2 is tried first; only if that fails is
                    // the reverse tried, so the result is whichever object did the absorbing.
                    if (ddlOperation1.TryJoin(ddlOperation2, m_splitByDdlCommandHelper))
                    {
                        result = operation1;
                    }
                    else if (ddlOperation2.TryJoin(ddlOperation1, m_splitByDdlCommandHelper))
                    {
                        result = operation2;
                    }
                }
            }
            return result;
        }

        private void PushToStack(Stack<object> stack, object joinResult)
        {
            // Keeps joining the incoming item with the stack top, popping on success, so one push
            // can fold several entries. Example: stack A, B (top), push C: B+C join, then A+BC
            // join, leaving only ABC; if A refuses BC, the stack becomes A, BC.
            while (stack.Count > 0)
            {
                var tmpResult = TryJoinOperation(stack.Peek(), joinResult);
                if (tmpResult == null)
                {
                    // The first refused join ends the cascade, and only the merged result so far
                    // goes on top.
                    stack.Push(joinResult);
                    return;
                }
                stack.Pop();
                joinResult = tmpResult;
            }
            // Reached when the stack empties, either from the start or after every entry has been
            // merged.
            stack.Push(joinResult);
        }

        /// <summary>
        /// Join operation on the system objects.
        /// </summary>
        private List<DdlLogOperation> JoinOperationOnSystemObjects(IEnumerable<DdlLogOperation> operations)
        {
            // Operations are kept in input order; one that qualifies below can fold into an
            // earlier result together with everything after that result.
            var result = new List<DdlLogOperation>();
            foreach (var operation in operations)
            {
                bool found = false;
                var mainOperation = operation.MainOperation;
                // An internal operation with no main operation and exactly one DML uses that DML
                // as the candidate main operation.
                if (mainOperation == null && operation.IsInternalOperation &&
                    operation.DmlOperations.Count == 1)
                {
                    mainOperation = operation.DmlOperations[0];
                }
                // Only updates to sysobjects or sysschobjs that carry both a before and an after
                // row are candidates.
                if (mainOperation != null &&
                    (mainOperation.Table.FullName == "[dbo].[sysobjects]" ||
                     mainOperation.Table.FullName == "[sys].[sysschobjs]"))
                {
                    var mainUpdate = mainOperation as UpdateRowOperation;
                    if (mainUpdate != null && mainUpdate.RowAfter != null && mainUpdate.RowBefore != null)
                    {
                        // Status is read by column name, not by index.
                        int statusBeforeValue = (int)OfflineDataReaderHelper.GetValue(mainUpdate.RowBefore["status"].GetValue());
                        int statusAfterValue = (int)OfflineDataReaderHelper.GetValue(mainUpdate.RowAfter["status"].GetValue());
                        //check that curent operation trying to mark the object like 'not-changing'.
                        if ((statusAfterValue % 2) == 1 && (statusBeforeValue % 2) == 0)
                        {
                            // When the candidate came from an internal operation, it becomes the
                            // main operation and the operation stays marked internal.
                            if (operation.MainOperation == null)
                            {
                                operation.MainOperation = mainOperation;
                                operation.IsInternalOperation = true;
                            }

                            // The earliest result that accepts the operation takes it; every later
                            // result is then appended into that one and removed. Example: results
                            // X, Y, Z with X accepting gives a single X holding Y's and Z's DMLs.
                            for (int i = 0; i < result.Count; i++)
                            {
                                DdlLogOperation joinOperation = result[i];
                                if (joinOperation.TryJoin(operation, m_splitByDdlCommandHelper))
                                {
                                    i++;
                                    while (result.Count > i)
                                    {
                                        result[i - 1].DmlOperations.AddRange(result[i].DmlOperations);
                                        result.RemoveAt(i);
                                    }
                                    // After the merge loop the accepting result is the last entry,
                                    // so sorting the last entry by LSN restores log order in the
                                    // merged list.
                                    result[result.Count - 1].DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!found)
                {
                    // Operations that do not qualify, or that no earlier result accepted, are
                    // appended as they are.
                    result.Add(operation);
                }
            }
            return result;
        }


        /// <summary>
        /// Filter notfull mode data, for example in case of exists faulse 'SELECT' operation.
        /// </summary>
        private SelsaRen.Engine.IField[] GetData(SelsaRen.Engine.ITable table, SelsaRen.Engine.IField[] fields)
        {
            // Called by CorrectNotFullData for each incomplete row; the handler can return
            // recovered fields, and without one the original fields are kept.
            if (this.GetRecoveredDataEventHandler != null)
            {
                return this.GetRecoveredDataEventHandler(table, fields);
            }
            return fields;
        }
        private void CollectChangedObjectsInfo(IEnumerable<DdlLogOperation> ddlOperations)
        {
            foreach (var ddlOperation in ddlOperations)
            {
                // Internal operations keep their old ChangedObjectsInfo untouched, since they are
                // never filtered or scripted.
                if (!ddlOperation.IsInternalOperation)
                {
                    // Cleared first so a repeated call does not add ids from an earlier grouping.
                    ddlOperation.ChangedObjectsInfo.Clear();
                    foreach (var dmlLogOperation in ddlOperation.DmlOperations)
                    {
                        // The main operation is recognized by reference equality with
                        // MainOperation, not by content.
                        var isMainOperation = dmlLogOperation == ddlOperation.MainOperation;
                        // Each DML is recorded against the default data source, which holds the
                        // table structures and seeded rows.
                        ddlOperation.ChangedObjectsInfo.ProcessDmlOperation(dmlLogOperation, isMainOperation,
                            m_defaultDataSource);
                    }
                    // Prepare runs once after all DMLs are recorded, so it sees the operation's
                    // complete set of changes.
                    ddlOperation.ChangedObjectsInfo.Prepare();
                }
            }
        }

        /// <summary>
        /// Processes the list of dml operations.
        /// </summary>
        /// <param name="operations">The list of dml operations.</param>
        /// <param name="ddlOperations">The list of ddl operations.</param>
        private void ProcessDmlOperations(List<DmlLogOperation> operations, out List<DdlLogOperation> ddlOperations)
        {
            if (operations.Count > 0)
            {
                PrintTransactionInfo(operations[0].Transaction);
                foreach (var operation in operations)
                {
                    PrintDmlOperationInfo(operation);
                }
            }

            // Remove update operations without after or be row,
            int index = 0;
            // Removes in place; the index is not advanced after a removal because the next item
            // shifts into the same position.
            while (index < operations.Count)
            {
                var operation = operations[index] as UpdateRowOperation;
                bool remove = false;
                if (operation != null)
                {
                    if (operation.RowAfter == null || operation.RowBefore == null)
                    {
                        operations.RemoveAt(index);
                        remove = true;
                    }
                }
                if (!remove)
                {
                    index++;
                }
            }

            // return a single internal operation, if it's a system transaction
            ddlOperations = new List<DdlLogOperation>();
            // Only the first operation's transaction description is checked. Example: a
            // "SplitPage" transaction yields one internal operation holding every remaining DML,
            // which SplitOnDdlOperations then drops.
            if (operations.Count > 0 && m_systemTransactionDescriptions.BinarySearch(operations[0].Transaction.Description) >= 0)
            {
                // The operation created from the first DML has its list replaced by all remaining
                // operations in their current order; they are not sorted on this path, because the
                // LSN sort comes later.
                var ddlOperation = DdlLogOperation.CreateInternalOperation(operations[0]);
                ddlOperation.DmlOperations.Clear();
                ddlOperation.DmlOperations.AddRange(operations);

                ddlOperations.Add(ddlOperation);
                return;
            }

            // Sorting by LSN before splitting means the stack joining and the order-sensitive
            // passes work in log order.
            operations.Sort(DmlLogOperationComparerByLsn.Instance);
            try
            {
                // The version-specific splitter chosen in InitializeSplitByDdlCommand does the
                // grouping.
                ddlOperations = m_splitTransactionByDdlCommand(operations);

                // The comparison relies on the order of SqlServerVersion values, so every version
                // ordered at or after Sql2005 gets the system-object join pass.
                if (m_database.Version >= SqlServerVersion.Sql2005)
                {
                    ddlOperations = JoinOperationOnSystemObjects(ddlOperations);
                }
                // Runs after all grouping, so changed ids reflect each operation's final DML
                // membership.
                CollectChangedObjectsInfo(ddlOperations);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Separates operation for SQL Server 2000.
        /// </summary>
        /// <param name="dmlOperations">The list of DML operations.</param>
        /// <returns>list of DDL operations.</returns>
        private List<DdlLogOperation> SplitTransactionByDdlCommand2000(List<DmlLogOperation> dmlOperations)
        {

            // Each DML is pushed in LSN order, so joins only ever happen between neighbouring
            // results on the stack.
            var stack = new Stack<object>();
            foreach (var dmlOperation in dmlOperations)
            {
                PushToStack(stack, dmlOperation);
            }


            var result = new List<DdlLogOperation>();
            // Enumerating a Stack<T> goes from top to bottom, newest first; the Reverse call
            // afterwards restores log order.
            foreach (var obj in stack)
            {

                var ddlOperation = obj as DdlLogOperation;
                if (ddlOperation != null)
                {
                    // Joined DML lists are sorted by LSN, since stack merges can append them out
                    // of order.
                    ddlOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
                    result.Add(ddlOperation);
                }
                else
                {
                    var op = obj as DmlLogOperation;
                    if (op != null)
                    {
                        // A DML left alone on the stack becomes a user operation with itself as
                        // the main operation if any of these checks match; otherwise it becomes an
                        // internal operation.
                        if (IsAlterColumnOperation2000(op) || op.Table.FullName == "[dbo].[syspermissions]" || op.Table.FullName == "[dbo].[systypes]" || IsEnableDisableTriggerOperation2000(op) || IsRenameObjectOperation2000(op) || IsDropIndexOrStatisticsOperation2000(op) || IsCreateNumberedProcedureOperation2000(op) || DdlScriptHelper.IsCheckConstraintOperation(op))
                        {
                            ddlOperation = new DdlLogOperation(op.Transaction);
                            ddlOperation.MainOperation = op;
                            ddlOperation.DmlOperations.Add(op);
                        }
                        else
                        {
                            ddlOperation = DdlLogOperation.CreateInternalOperation(op);
                        }

                        result.Add(ddlOperation);
                    }
                }
            }
            // Turns the top-first order back into log order before the grouping helpers run.
            result.Reverse();
            // The three grouping passes run in this order on the log-ordered list and change it in
            // place.
            PrimaryKey2000GroupingHelper.GroupCreateOperations(result);
            PrimaryKey2000GroupingHelper.GroupCreateOperations2(result);
            PrimaryKey2000GroupingHelper.GroupDropOperations(result);

            return result;
        }

        /// <summary>
        /// Splits operation for SQL Server 2005.
        /// </summary>
        /// <param name="dmlOperations">The list of DML operations.</param>
        /// <returns>list of DDL operations.</returns>
        private List<DdlLogOperation> SplitTransactionByDdlCommand2005(List<DmlLogOperation> dmlOperations)
        {
            // Same stack folding as the 2000 splitter, in LSN order.
            var stack = new Stack<object>();
            foreach (var dmlOperation in dmlOperations)
            {
                PushToStack(stack, dmlOperation);
            }


            // Copying a stack into a list takes items from the top down; Reverse puts them back in
            // log order before the merge passes below.
            var tmpResult = new List<object>(stack);
            tmpResult.Reverse();
            // prevPseudoOperation gathers consecutive sysprivs DMLs until another kind of entry
            // arrives; prevOperation is the last DDL operation kept, which the following entries
            // may merge into.
            DdlLogOperation prevPseudoOperation = null;
            DdlLogOperation prevOperation = null;

            var result = new List<DdlLogOperation>();
            foreach (var obj in tmpResult)
            {

                var ddlOperation = obj as DdlLogOperation;
                if (ddlOperation != null)
                {
                    // If one of the three checks merges the current operation into prevOperation,
                    // it is skipped and prevOperation stays the same, so several operations can
                    // chain into one.
                    if (ProcessAddColumnWithDefaultConstraint(ddlOperation, prevOperation))
                        continue;
                    else if (ProcessCreateXmlIndexOperation(ddlOperation, prevOperation))
                        continue;
                    else if (ProcessCreatePkOperation(ddlOperation, prevOperation))
                        continue;

                    // Pending permissions are split and added before this operation, so the result
                    // keeps log order.
                    if (prevPseudoOperation != null)
                    {
                        result.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(prevPseudoOperation));
                        prevPseudoOperation = null;
                    }

                    // Only DDL operations that were not absorbed become the new merge target.
                    prevOperation = ddlOperation;
                }
                else
                {
                    // The cast gives null for objects that are neither type; the preparation call
                    // below and the null check then skip it.
                    var op = obj as DmlLogOperation;

                    // A sysrowsets update right after a syscolpars-insert operation is absorbed
                    // into it; this runs for every version that uses this splitter.
                    if (PrepareToProcessAddColumnWithDefaultConstraint2008(op, prevOperation))
                        continue;
                    // Any other DML breaks the merge chain, so later DDL operations cannot merge
                    // into the operation before it.
                    prevOperation = null;

                    if (op != null)
                    {
                        switch (op.Table.FullName)
                        {
                            case "[sys].[sysschobjs]":
                                if (prevPseudoOperation != null)
                                {
                                    result.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(prevPseudoOperation));
                                    prevPseudoOperation = null;
                                }
                                // A sysschobjs update is tried three ways: as its own
                                // check-constraint operation, as an addition to an earlier insert
                                // of the same object, or otherwise as an internal operation.
                                bool isSet = false;
                                {
                                    var updateRow = op as UpdateRowOperation;
                                    // Updates matching the check with 6 and 5 become their own
                                    // user operation with the update as the main operation.
                                    if (updateRow != null && DdlScriptHelper.AreCheckConstraintTypeAndStatus(updateRow, 6, 5))
                                    {
                                        ddlOperation = new DdlLogOperation(op.Transaction);
                                        ddlOperation.MainOperation = op;
                                        ddlOperation.DmlOperations.Add(op);
                                        isSet = true;
                                    }
                                }

                                if (!isSet)
                                {
                                    var updateRow = op as UpdateRowOperation;
                                    // With the extra 0x00000400 argument, the update is appended
                                    // to the first earlier result whose main operation inserted
                                    // into sysschobjs the same id as field 1 of the update's
                                    // before-row.
                                    if (updateRow != null && DdlScriptHelper.AreCheckConstraintTypeAndStatus(updateRow, 6, 5, 0x00000400))
                                    {
                                        var objectId = (int)OfflineDataReaderHelper.GetValue(updateRow.RowBefore[1].GetValue());
                                        foreach (var operation in result)
                                        {
                                            if (operation.MainOperation != null && operation.MainOperation.OperationType == DmlOperationType.Insert)
                                            {
                                                if (operation.MainOperation.Table.FullName == "[sys].[sysschobjs]")
                                                {
                                                    var insertRow = DdlAuditingHelper.GetRowFromDmlOperation(operation.MainOperation);
                                                    if ((int)OfflineDataReaderHelper.GetValue(insertRow[1].GetValue()) == objectId)
                                                    {
                                                        // In this branch ddlOperation stays null, so nothing
                                                        // new is added for the update; it lives on inside
                                                        // the earlier operation.
                                                        operation.DmlOperations.Add(updateRow);
                                                        isSet = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!isSet)
                                {
                                    ddlOperation = DdlLogOperation.CreateInternalOperation(op);
                                }
                                break;
                            case PERMISSIONS:
                                // sysprivs DMLs accumulate in one pseudo operation; ddlOperation
                                // stays null, so nothing is added until the group is split and
                                // flushed.
                                if (prevPseudoOperation == null)
                                {
                                    prevPseudoOperation = new DdlLogOperation(op.Transaction);
                                }
                                prevPseudoOperation.DmlOperations.Add(op);
                                break;
                            case TYPES:
                            case "[sys].[syscolpars]":
                                if (prevPseudoOperation != null)
                                {
                                    result.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(prevPseudoOperation));
                                    prevPseudoOperation = null;
                                }

                                // Inserts and deletes in sysscalartypes and syscolpars become user
                                // operations; updates there become internal.
                                if (op.OperationType == DmlOperationType.Insert || op.OperationType == DmlOperationType.Delete)
                                {
                                    ddlOperation = new DdlLogOperation(op.Transaction);
                                    ddlOperation.MainOperation = op;
                                    ddlOperation.DmlOperations.Add(op);
                                }
                                else
                                {
                                    ddlOperation = DdlLogOperation.CreateInternalOperation(op);
                                }
                                break;
                            case "[sys].[sysobjvalues]":
                                if (prevPseudoOperation != null)
                                {
                                    result.AddRange(
                                        SplitByDdlCommandHelper.SplitPseudoPermission(prevPseudoOperation));
                                    prevPseudoOperation = null;
                                }

                                // Only inserts into sysobjvalues become user operations; updates
                                // and deletes become internal.
                                if (op.OperationType == DmlOperationType.Insert)
                                {
                                    ddlOperation = new DdlLogOperation(op.Transaction);
                                    ddlOperation.MainOperation = op;
                                    ddlOperation.DmlOperations.Add(op);
                                }
                                else
                                {
                                    ddlOperation = DdlLogOperation.CreateInternalOperation(op);
                                }
                                break;
                            default:
                                if (prevPseudoOperation != null)
                                {
                                    result.AddRange(
                                        SplitByDdlCommandHelper.SplitPseudoPermission(prevPseudoOperation));
                                    prevPseudoOperation = null;
                                }
                                // DMLs on any other table become internal operations, after any
                                // pending permission group is flushed.
                                ddlOperation = DdlLogOperation.CreateInternalOperation(op);
                                break;
                        }
                    }
                }

                // Null when the DML was absorbed into a pending permission group or an earlier
                // operation.
                if (ddlOperation != null)
                {
                    // Sort the DML operation in this DDL operation.
                    ddlOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);

                    result.Add(ddlOperation);
                }
            }
            // A permission group still pending at the end is flushed so its DMLs are not lost.
            if (prevPseudoOperation != null)
            {
                result.AddRange(SplitByDdlCommandHelper.SplitPseudoPermission(prevPseudoOperation));
            }

            // The grouping helpers run after permissions are flushed, so they see the complete
            // list.
            PrimaryKey2005GroupingHelper.GroupCreateOperations(result);
            PrimaryKey2005GroupingHelper.GroupDropOperations(result);

            return result;
        }

        /// <summary>
        /// Separates operation for SQL Server 2008.
        /// </summary>
        /// <param name="dmlOperations">The list of DML operations.</param>
        /// <returns>list of DDL operations.</returns>
        private List<DdlLogOperation> SplitTransactionByDdlCommand2008(List<DmlLogOperation> dmlOperations)
        {
            // Starts from the 2005 grouping and then re-homes lone sysrowsets inserts and deletes.
            var result = SplitTransactionByDdlCommand2005(dmlOperations);

            // The index is advanced by hand, because removing an entry shifts the next one into
            // the same position.
            for (int i = 0; i < result.Count; )
            {
                var op = result[i];
                if (!op.IsInternalOperation)
                {
                    i++;
                    continue;
                }

                // Only internal operations whose first DML is a sysrowsets insert or delete are
                // offered to later user operations.
                if (op.DmlOperations.Count > 0 && op.DmlOperations[0].Table.FullName == "[sys].[sysrowsets]")
                {
                    bool found = false;
                    switch(op.DmlOperations[0].OperationType)
                    {
                        case DmlOperationType.Insert:
                        case DmlOperationType.Delete:
                            // Only operations after this one are tried, and the first user
                            // operation whose TryJoin accepts the DML takes it.
                            for (int j = i + 1; j < result.Count; j++)
                            {
                                var newOp = result[j];
                                if (!newOp.IsInternalOperation)
                                {
                                    if (newOp.TryJoin(op.DmlOperations[0], m_splitByDdlCommandHelper))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            break;
                    }

                    if (found)
                    {
                        // Once joined, the internal operation is removed; only its first DML was
                        // offered, so any other DMLs it held leave the list with it.
                        result.RemoveAt(i);
                        continue;
                    }
                }
                i++;
            }

            // Drop grouping runs after re-homing, on the reduced list.
            PrimaryKey2008GroupingHelper.GroupDropOperations(result);
            return result;
        }

        /// <summary>
        /// Prepares DDL operation list for SQL Server 2012 and later, grouping filetable creation operations.
        /// </summary>
        /// <param name="dmlOperations">The list of DML operations.</param>
        /// <returns>list of DDL operations.</returns>
        private List<DdlLogOperation> SplitTransactionByDdlCommand2011(List<DmlLogOperation> dmlOperations)
        {
            // Builds on the 2008 result and then folds filetable sub-objects into the filetable's
            // create operation.
            var result = SplitTransactionByDdlCommand2008(dmlOperations);
            int? filetableId = null;
            DdlLogOperation filetableCreateOperation = null;
            // Example: filetable create T (id 300), then sub-object C with parent 300, then
            // sysobjvalues entry V, then X: T absorbs C and V, and X ends the group.
            for (int index = 0; index < result.Count; )
            {
                var operation = result[index];
                if (filetableCreateOperation != null)
                {
                    // filetableId always has a value here, because it is set together with
                    // filetableCreateOperation.
                    if (IsCreateFileTableSubObject(operation, filetableId.Value) || IsFileTableComputeColumnsOrOptions(operation, filetableId.Value))
                    {
                        // Absorbed DMLs are appended to the create operation, and the absorbed
                        // entry is removed without advancing the index.
                        filetableCreateOperation.DmlOperations.AddRange(operation.DmlOperations);
                        result.RemoveAt(index);
                        continue;
                    }
                    // The first non-matching operation ends the group and is then itself tested as
                    // a possible new filetable create.
                    filetableCreateOperation = null;
                }

                var mainIdValue = IsCreateFileTableOperation(operation);
                if (mainIdValue != null)
                {
                    filetableCreateOperation = operation;
                    filetableId = mainIdValue;
                }
                index++;
            }

            return result;
        }

        private bool IsAlterColumnOperation2000(DmlLogOperation dmlOperation)
        {
            // Only syscolumns operations count; inserts and deletes always match, updates only if
            // a listed field changed. Example: an update whose only modified field is "colorder"
            // returns false.
            if (dmlOperation.Table.FullName == "[dbo].[syscolumns]")
            {
                var update = dmlOperation as UpdateRowOperation;
                if (update == null)
                {
                    return true;
                }
                string[] alterColumnFields = {"name", "xtype", "xusertype", "length", "xprec", "xscale", "colid", "cdefault", "domain", "autoval", "collationid", "typestat"};
                foreach (var modifiedField in DdlAuditingHelper.GetModifiedFields(update))
                {
                    if (Array.IndexOf(alterColumnFields, modifiedField) >= 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Gets null if this is not operation on filetable, id of filetable if this is create filetable operatin otherwise.
        /// </summary>
        /// <param name="operation">Management operation.</param>
        /// <returns>Null if this is not operation on filetable, id of filetable if this is create filetable operatin otherwise.</returns>
        private int? IsCreateFileTableOperation(DdlLogOperation operation)
        {
            // Requires an insert into the table with Id 34 whose field 6 is exactly "U " (trailing
            // space included) plus an update on the same table for the same id whose field 12 has
            // bit 2 set. Example: id 300 with field 12 = 6 returns 300.
            if (operation.MainOperation != null && operation.MainOperation.OperationType == DmlOperationType.Insert && operation.MainOperation.Table.Id == 34)
            {
                var op = operation.MainOperation as InsertRowOperation;
                if (op != null)
                {
                    var row = op[op.SlotId];
                    // The as string cast makes the == a string value comparison; comparing as
                    // objects would compare references instead.
                    if (OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string == "U ")
                    {
                        var id = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        foreach (var operation2 in operation.DmlOperations)
                        {
                            if (operation2.OperationType == DmlOperationType.Update && operation2.Table.Id == 34)
                            {
                                var update = operation2 as UpdateRowOperation;
                                if (update != null)
                                {
                                    var row2 = update.RowAfter;
                                    // The id in field 1 of the after-row must equal the inserted
                                    // id, so updates on other rows of the table do not qualify.
                                    if ((int) OfflineDataReaderHelper.GetValue(row2[1].GetValue()) == id && (2 & (int) OfflineDataReaderHelper.GetValue(row2[12].GetValue())) > 0)
                                    {
                                        return id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks if this is create filetable subobject operation.
        /// </summary>
        /// <param name="operation">Management operation.</param>
        /// <param name="fileTableId">Parent filetable id.</param>
        /// <returns>Returns true, if management operation is create filetable subobject operation.</returns>
        private bool IsCreateFileTableSubObject(DdlLogOperation operation, int fileTableId)
        {
            // Same pattern as IsCreateFileTableOperation but for child rows: type "C ", "D " or "F
            // ", parent field 7 equal to fileTableId, and a matching update whose field 12 has bit
            // 1 set.
            if (operation.MainOperation != null && operation.MainOperation.OperationType == DmlOperationType.Insert &&
                operation.MainOperation.Table.Id == 34)
            {
                var op = operation.MainOperation as InsertRowOperation;
                if (op != null)
                {
                    var row = op[op.SlotId];
                    var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                    // A null parent id is read as 0 instead of being cast.
                    var pId = row[7].IsNull
                        ? 0
                        : (int) OfflineDataReaderHelper.GetValue(row[7].GetValue());
                    if (type == "C " || type == "D " || type == "F ")
                    {
                        if (pId == fileTableId)
                        {
                            var id = (int) OfflineDataReaderHelper.GetValue((row[1].GetValue()));
                            foreach (var operation2 in operation.DmlOperations)
                            {
                                if (operation2.OperationType == DmlOperationType.Update &&
                                    operation2.Table.Id == 34)
                                {
                                    var update = operation2 as UpdateRowOperation;
                                    if (update != null)
                                    {
                                        var row2 = update.RowAfter;
                                        if ((int) OfflineDataReaderHelper.GetValue(row2[1].GetValue()) == id &&
                                            (1 & (int) OfflineDataReaderHelper.GetValue((row2[12].GetValue()))) > 0)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if this is one of given subobjects and contains operations which changes filetable secondary objects.
        /// </summary>
        /// <param name="operation">Current management operation.</param>
        /// <param name="fileTableId">Parent filetable id.</param>
        /// <returns>True if some of filetable secondary objects ha been changed, false otherwise.</returns>
        private bool IsFileTableComputeColumnsOrOptions(DdlLogOperation operation, int fileTableId)
        {
            // Requires an insert into the table with Id 60 as the only DML of the operation.
            if (operation.MainOperation != null && operation.MainOperation.OperationType == DmlOperationType.Insert &&
                operation.MainOperation.Table.Id == 60)
            {
                // Any extra DML disqualifies the operation, so only single-row additions join the
                // filetable create.
                if (operation.DmlOperations.Count != 1)
                {
                    return false;
                }
                var op = operation.MainOperation as InsertRowOperation;
                if (op != null)
                {
                    var row = op[op.SlotId];
                    // The class in field 1 is unboxed as byte and the owner id in field 2 as int;
                    // the class must equal one of the two Constants values.
                    var objectType = (byte) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    if ((int) OfflineDataReaderHelper.GetValue(row[2].GetValue()) == fileTableId)
                    {
                        if (objectType == Constants.COMPUTED_COLUMN_VALCLASS || objectType == Constants.FILE_TABLE_OPTION_VALCLASS)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool IsOperationOnInternalTable(Row operationRow, int typeFieldIndex)
        {
            // Compares the type field with "IT" ignoring case; null or empty gives false.
            var type = OfflineDataReaderHelper.GetValue(operationRow[typeFieldIndex].GetValue()) as string;
            return !string.IsNullOrEmpty(type) && type.Equals("IT", StringComparison.OrdinalIgnoreCase);
        }

        private bool IsRenameObjectOperation2000(DmlLogOperation dmlOperation)
        {
            // IndexOf == 0 requires "name" to be the first modified field, not merely one of them.
            return dmlOperation.Table.FullName == "[dbo].[sysobjects]" &&
                dmlOperation.OperationType == DmlOperationType.Update &&
                DdlAuditingHelper.GetModifiedFields((UpdateRowOperation)dmlOperation).IndexOf("name") == 0;
        }

        /// <summary>
        /// Checks the specified operation on 'CreateNumberedProcedure' for SQL Server 2000.
        /// </summary>
        private bool IsCreateNumberedProcedureOperation2000(DmlLogOperation dmlOperation)
        {
            // Every insert into syscomments counts under this check.
            return dmlOperation.Table.FullName == "[dbo].[syscomments]" && dmlOperation.OperationType == DmlOperationType.Insert;
        }

        /// <summary>
        /// Checks the specified operation on 'DropIndex' or 'DropStatistics' for SQL Server 2000.
        /// </summary>
        private bool IsDropIndexOrStatisticsOperation2000(DmlLogOperation dmlOperation)
        {
            // Every delete from sysindexes counts under this check.
            return dmlOperation.Table.FullName == "[dbo].[sysindexes]" && dmlOperation.OperationType == DmlOperationType.Delete;
        }

        /// <summary>
        /// Checks the specified operation on 'EnableDisableTrigger' for SQL Server 2000.
        /// </summary>
        private bool IsEnableDisableTriggerOperation2000(DmlLogOperation operation)
        {
            if (operation.Table.FullName != "[dbo].[sysobjects]" || operation.OperationType != DmlOperationType.Update)
            {
                return false;
            }
            // "status" must be the first modified field, matching the rename check's use of
            // position.
            if (DdlAuditingHelper.GetModifiedFields(operation as UpdateRowOperation).IndexOf("status") != 0)
            {
                return false;
            }
            // The type in field 3 must be exactly "TR" or "TA", compared case-sensitively.
            var type = OfflineDataReaderHelper.GetValue(DdlAuditingHelper.GetRowFromDmlOperation(operation)[3].GetValue()) as string;
            return string.Equals(type, "TR", StringComparison.Ordinal) || string.Equals(type, "TA", StringComparison.Ordinal);
        }


        /// <summary>
        /// Prepares to join operation where add column with constraint for SQL Server 2008.
        /// </summary>
        /// <param name="currentOperation">current operation.</param>
        /// <param name="previousOperation">previous operation.</param>
        private bool PrepareToProcessAddColumnWithDefaultConstraint2008(DmlLogOperation currentOperation, DdlLogOperation previousOperation)
        {
            // A missing previous operation or a non-DML entry never merges.
            if (previousOperation == null || currentOperation == null)
            {
                return false;
            }

            var prevMainOperation = previousOperation.MainOperation as InsertRowOperation;
            var curMainOperation = currentOperation as UpdateRowOperation;

            // The previous operation's main operation must be a syscolpars insert, and the current
            // DML a sysrowsets update.
            var operationsIsEqual = prevMainOperation != null && prevMainOperation.Table.FullName.Equals("[sys].[syscolpars]", StringComparison.Ordinal);
            if (curMainOperation == null || !curMainOperation.Table.FullName.Equals("[sys].[sysrowsets]", StringComparison.Ordinal) || !operationsIsEqual)
            {
                return false;
            }

            var modifiedFields = DdlAuditingHelper.GetModifiedFields(curMainOperation);
            // All three of maxnullbit, maxleaf and minleaf must be among the modified fields; any
            // one missing rejects the merge.
            if (!modifiedFields.Contains("maxnullbit") || !modifiedFields.Contains("maxleaf") || !modifiedFields.Contains("minleaf"))
            {
                return false;
            }

            // The update is appended and the list re-sorted by LSN; returning true tells the
            // splitter to skip it.
            previousOperation.DmlOperations.Add(currentOperation);
            previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);

            return true;
        }


        /// <summary>
        /// Processes add column with constraint for SQL Server 2008.
        /// </summary>
        /// <param name="currentOperation">current operation.</param>
        /// <param name="previousOperation">previous operation.</param>
        private bool ProcessAddColumnWithDefaultConstraint(DdlLogOperation currentOperation, DdlLogOperation previousOperation)
        {
            // The previous main operation must be a syscolpars insert and the current main
            // operation a sysschobjs insert; AreSetDefaultConstraintOnTheSameColumns then ties the
            // two together.
            if (previousOperation == null)
            {
                return false;
            }
            var prevMainOperation = previousOperation.MainOperation as InsertRowOperation;
            var curMainOperation = currentOperation.MainOperation as InsertRowOperation;

            var operationsIsEqual = prevMainOperation != null && prevMainOperation.Table.FullName.Equals("[sys].[syscolpars]", StringComparison.Ordinal);
            if (curMainOperation == null || !curMainOperation.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.Ordinal) || !operationsIsEqual)
            {
                return false;
            }

            if (!AreSetDefaultConstraintOnTheSameColumns(currentOperation, prevMainOperation, curMainOperation))
            {
                return false;
            }

            // On success every DML of the current operation moves into the previous one, re-sorted
            // by LSN, and the caller drops the current operation.
            previousOperation.DmlOperations.AddRange(currentOperation.DmlOperations);
            previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);

            return true;
        }


        /// <summary>
        /// Processes create 'PK' operation for SQL Server 2005 and later.
        /// </summary>
        /// <param name="currentOperation">current operation.</param>
        /// <param name="previousOperation">previous operation.</param>
        private bool ProcessCreatePkOperation(DdlLogOperation currentOperation, DdlLogOperation previousOperation)
        {
            if (previousOperation == null)
            {
                return false;
            }

            // Despite its name, this variable holds the current operation's main operation, which
            // must be an insert into sysidxstats.
            var prevMainOperation = currentOperation.MainOperation as InsertRowOperation;

            var operationsIsEqual =
                prevMainOperation != null && prevMainOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase);

            if (!operationsIsEqual)
            {
                return false;
            }

            var mainField = prevMainOperation[prevMainOperation.SlotId];
            // Field 1 of the inserted index row is the object id that the previous operation must
            // have inserted into sysschobjs with type "PK".
            int existsId = (int)OfflineDataReaderHelper.GetValue(mainField[1].GetValue());
            if (!ContainsPkInsertSysschobjsOperation(previousOperation.DmlOperations, existsId))
            {
                return false;
            }

            // Field 2 holds the index id used together with the object id to find later status
            // updates.
            var indid = (int)OfflineDataReaderHelper.GetValue(mainField[2].GetValue());

            int status;
            // The latest status update after the main insert takes priority; otherwise field 4 of
            // the inserted row is used.
            if (!FindLastStatusUpdate(currentOperation, existsId, indid, out status))
            {
                status = (int)OfflineDataReaderHelper.GetValue(mainField[4].GetValue());
            }

            // Bit 0x20 must be set. Example: status 0x22 gives 0x20 and merges; 0x12 gives 0 and
            // does not. The masked value is never negative, so "<= 0" acts as "== 0".
            if ((status & 0x20) <= 0)
            {
                return false;
            }

            // The current operation's DMLs move into the previous one, re-sorted by LSN, and the
            // caller skips the current operation.
            previousOperation.DmlOperations.AddRange(currentOperation.DmlOperations);
            previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);

            return true;
        }

        private bool FindLastStatusUpdate(DdlLogOperation operation, int mainId, int mainIndid, out int status)
        {
            status = -1;
            // If the main operation is not in the list, IndexOf returns -1 and the whole list is
            // searched.
            var startPos = operation.DmlOperations.IndexOf(operation.MainOperation);
            // Searching backwards from the end finds the latest matching update first, but never
            // looks at or before the main operation's position.
            for (int index = operation.DmlOperations.Count - 1; index > startPos; index--)
            {
                var update = operation.DmlOperations[index] as UpdateRowOperation;
                if (update != null && update.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase))
                {

                    // The after-row must match both the object id (field 1) and index id (field
                    // 2), and "status" must be among the modified fields.
                    if ((int)OfflineDataReaderHelper.GetValue(update.RowAfter[1].GetValue()) == mainId &&
                        (int)OfflineDataReaderHelper.GetValue(update.RowAfter[2].GetValue()) == mainIndid &&
                        DdlAuditingHelper.GetModifiedFields(update).Contains("status"))
                    {
                        status = (int)OfflineDataReaderHelper.GetValue(update.RowAfter[4].GetValue());
                        return true;
                    }
                }
            }
            return false;
        }

        private UpdateRowOperation FindUpdateSysschobjsOperation(IEnumerable<DmlLogOperation> operations)
        {
            // Returns the first sysschobjs update, compared case-insensitively, or null when there
            // is none.
            foreach (var operation in operations)
            {
                var update = operation as UpdateRowOperation;
                if (update != null && update.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase))
                {
                    return update;
                }
            }
            return null;
        }

        /// <summary>
        /// Processes operation XML index for SQL Server 2005 and later.
        /// </summary>
        /// <param name="currentOperation">current operation.</param>
        /// <param name="previousOperation">previous operation.</param>
        private bool ProcessCreateXmlIndexOperation(DdlLogOperation currentOperation, DdlLogOperation previousOperation)
        {
            if (previousOperation == null)
            {
                return false;
            }

            var curMainOperation = currentOperation.MainOperation as InsertRowOperation;
            var prevMainOperation = previousOperation.MainOperation as InsertRowOperation;

            // Both main operations must be inserts into sysidxstats, compared ignoring case.
            bool operationsIsEqualCur = curMainOperation != null && curMainOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase);
            bool operationsIsEqualPrev = prevMainOperation != null && prevMainOperation.Table.FullName.Equals("[sys].[sysidxstats]", StringComparison.OrdinalIgnoreCase);
            if (!operationsIsEqualCur || !operationsIsEqualPrev)
            {
                return false;
            }

            // Without a sysschobjs update in the current operation there is nothing to link, so no
            // merge happens.
            var updateSchobjsOperation = FindUpdateSysschobjsOperation(currentOperation.DmlOperations);
            if (updateSchobjsOperation == null)
            {
                return false;
            }

            // The update's after-row must have type "IT" in field 6 and, in field 7, the previous
            // main insert's field-1 id. Example: previous id 1000 and an after-row ("IT", 1000)
            // merges.
            if (!IsOperationOnInternalTable(updateSchobjsOperation.RowAfter, 6) || !AreRowsLinkedById(prevMainOperation[prevMainOperation.SlotId], 1, updateSchobjsOperation.RowAfter, 7))
            {
                return false;
            }

            // The current operation's DMLs move into the previous one, which stays the merge
            // target for the next operation.
            previousOperation.DmlOperations.AddRange(currentOperation.DmlOperations);
            previousOperation.DmlOperations.Sort(DmlLogOperationComparerByLsn.Instance);
            return true;
        }

        #endregion

        #region RecreateDdlOperation

        /// <summary>
        /// Re-creates <see cref="DdlLogOperation"/> object to its more concrete type.
        /// </summary>
        /// <param name="ddlOperation">A <see cref="DdlLogOperation"/> object to replace.</param>
        /// <returns>A replacing <see cref="DdlLogOperation"/> object.</returns>
        /// <seealso cref="CreateDdlLogOperation"/>
        /// <seealso cref="DropDdlLogOperation"/>
        /// <seealso cref="AlterDdlLogOperation"/>
        private DdlLogOperation RecreateDdlOperation(DdlLogOperation ddlOperation)
        {
            // Internal operations keep their base type.
            if (ddlOperation.IsInternalOperation)
            {
                return ddlOperation;
            }

            // Each listed type is wrapped in its concrete subclass through a constructor that
            // takes the generic operation; unlisted types come back unchanged.
            switch (ddlOperation.OperationType)
            {
                case DdlOperationTypes.CreateTable:
                case DdlOperationTypes.CreateView:
                case DdlOperationTypes.CreateProcedure:
                case DdlOperationTypes.CreateIndex:
                case DdlOperationTypes.CreateFunction:
                case DdlOperationTypes.CreateTrigger:
                case DdlOperationTypes.CreateRule:
                case DdlOperationTypes.CreatePrimaryKey:
                case DdlOperationTypes.CreateForeignKey:
                case DdlOperationTypes.CreateDefault:
                case DdlOperationTypes.CreateDefaultConstraint:
                case DdlOperationTypes.CreateCheckConstraint:
                case DdlOperationTypes.CreateType:
                case DdlOperationTypes.CreateStatistics:
                case DdlOperationTypes.CreateSchema:
                case DdlOperationTypes.CreateSequence:
                {
                    return new CreateDdlLogOperation(ddlOperation);
                }
                case DdlOperationTypes.DropTable:
                case DdlOperationTypes.DropView:
                case DdlOperationTypes.DropProcedure:
                case DdlOperationTypes.DropIndex:
                case DdlOperationTypes.DropTrigger:
                case DdlOperationTypes.DropRule:
                case DdlOperationTypes.DropPrimaryKey:
                case DdlOperationTypes.DropForeignKey:
                case DdlOperationTypes.DropDefault:
                case DdlOperationTypes.DropDefaultConstraint:
                case DdlOperationTypes.DropCheckConstraint:
                case DdlOperationTypes.DropType:
                case DdlOperationTypes.DropStatistics:
                case DdlOperationTypes.DropSchema:
                case DdlOperationTypes.DropSequence:
                {
                    return new DropDdlLogOperation(ddlOperation);
                }

                case DdlOperationTypes.AlterView:
                case DdlOperationTypes.AlterProcedure:
                case DdlOperationTypes.AlterFunction:
                case DdlOperationTypes.AlterTrigger:
                case DdlOperationTypes.AlterTable:
                case DdlOperationTypes.AlterSequence:
                case DdlOperationTypes.EnableDisableTrigger:
                case DdlOperationTypes.RenameObject:
                {
                    return new AlterDdlLogOperation(ddlOperation);
                }
                case DdlOperationTypes.GrantPermissions:
                {
                    return new GrantDdlLogOperation(ddlOperation);
                }
                case DdlOperationTypes.RevokePermissions:
                {
                    return new RevokeDdlLogOperation(ddlOperation);
                }
            }
            return ddlOperation;
        }
        #endregion

        #region InitializeSystemTables

        /// <summary>
        /// Initializes system tables.
        /// </summary>
        private void InitializeSystemTables()
        {
            // Seeds built-in rows per version; the 2008 and 2012-and-later branches differ only in
            // the owners initializer, and unmatched versions get no rows.
            switch (m_database.Version)
            {
                case SqlServerVersion.Sql2000:
                case SqlServerVersion.Sql2000X64:
                {
                    // The type tables are seeded with the database collation, so the built-in type
                    // rows carry it.
                    SystemTableHelper2000.InitializeTypes2000(m_defaultDataSource.GetTableByName("[dbo].[systypes]"), m_database.Collation);
                    SystemTableHelper2000.InitializeFilegroup2000(m_defaultDataSource.GetTableByName("[dbo].[sysfilegroups]"));
                    SystemTableHelper2000.InitializeOwners2000(m_defaultDataSource.GetTableByName("[dbo].[sysusers]"));
                    break;
                }
                case SqlServerVersion.Sql2005:
                {
                    SystemTableHelper2005.InitializeTypes2005(m_defaultDataSource.GetTableByName(TYPES), m_database.Collation);
                    SystemTableHelper2005.InitializeSysClsObjs2005(m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]"));
                    SystemTableHelper2005.InitializeOwners2005(m_defaultDataSource.GetTableByName("[sys].[sysowners]"));
                    SystemTableHelper2005.InitializeSysSingleObjRefs2005(m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]"));
                    break;
                }
                case SqlServerVersion.Sql2008:
                case SqlServerVersion.Sql2008R2:
                {
                    SystemTableHelper2008.InitializeTypes2008(m_defaultDataSource.GetTableByName(TYPES), m_database.Collation);
                    SystemTableHelper2005.InitializeSysClsObjs2005(m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]"));
                    SystemTableHelper2005.InitializeOwners2005(m_defaultDataSource.GetTableByName("[sys].[sysowners]"));
                    SystemTableHelper2005.InitializeSysSingleObjRefs2005(m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]"));
                    break;
                }
                case SqlServerVersion.Sql2012:
                case SqlServerVersion.Sql2014:
                case SqlServerVersion.Sql2016:
                {
                    SystemTableHelper2008.InitializeTypes2008(m_defaultDataSource.GetTableByName(TYPES), m_database.Collation);
                    SystemTableHelper2005.InitializeSysClsObjs2005(m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]"));
                    SystemTableHelper2011.InitializeOwners2011(m_defaultDataSource.GetTableByName("[sys].[sysowners]"));
                    SystemTableHelper2005.InitializeSysSingleObjRefs2005(m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]"));
                    break;
                }
            }

        }
        #endregion

        #region InitializeSystemTablesStructure
        /// <summary>
        /// Initializes system tables structure and filtering conditions.
        /// </summary>
        private void InitializeSystemTablesStructure()
        {
            // A new empty source for the database version; only tables selected below are added to
            // it.
            m_defaultDataSource = new ArrayOfflineDataSource(m_database.Version);
            // BinarySearch below only finds names reliably if this list is sorted under the
            // default string comparer.
            var systemTablesList = Helpers.DdlAuditingHelper.GetSystemTablesForLoadToScripting(m_database); //all system tables that used in log calculations and scripting.
            foreach (var sourceTable in m_database.Tables)
            {
                var table = (Table)sourceTable;
                if (systemTablesList.BinarySearch(table.FullName) >= 0)
                {
                    // Copies only the id, full name and columns, so the new table has structure
                    // and no rows.
                    var tmpTable = new ArrayTable(table.Id, table.FullName);
                    foreach (var column in table.Columns)
                    {
                        tmpTable.AddColumn(column);
                    }
                    m_defaultDataSource.AddTable(tmpTable);
                }
            }

            // sets indexes of columns that will be used as filter field
            // and adds filtering conditions by ref fields
            if (m_database.Version == SqlServerVersion.Sql2000 || m_database.Version == SqlServerVersion.Sql2000X64)
            {
                // Each 2000 table gets the column that filter incidents match on, and reference
                // columns pairing a field number with a related table.
                m_defaultDataSource.GetTableByName("[dbo].[sysobjects]").SetFilterColumn(2);
                m_defaultDataSource.GetTableByName("[dbo].[sysobjects]").AddReferenceColumn(2, "[dbo].[syscolumns]");
                m_defaultDataSource.GetTableByName("[dbo].[sysobjects]").AddReferenceColumn(2, "[dbo].[syscomments]");
                m_defaultDataSource.GetTableByName("[dbo].[sysobjects]").AddReferenceColumn(2, "[dbo].[sysindexes]");
                m_defaultDataSource.GetTableByName("[dbo].[sysobjects]").AddReferenceColumn(9, "[dbo].[sysobjects]");

                m_defaultDataSource.GetTableByName("[dbo].[sysindexes]").SetFilterColumn(1);
                m_defaultDataSource.GetTableByName("[dbo].[syscolumns]").SetFilterColumn(2);
                m_defaultDataSource.GetTableByName("[dbo].[syscolumns]").AddReferenceColumn(14, "[dbo].[sysobjects]");
                m_defaultDataSource.GetTableByName("[dbo].[syscolumns]").AddReferenceColumn(15, "[dbo].[sysobjects]");

                m_defaultDataSource.GetTableByName("[dbo].[systypes]");
                m_defaultDataSource.GetTableByName("[dbo].[syscomments]").SetFilterColumn(1);
                m_defaultDataSource.GetTableByName("[dbo].[syscomments]").AddReferenceColumn(1, "[dbo].[sysobjects]");

                m_defaultDataSource.GetTableByName("[dbo].[syspermissions]").SetFilterColumn(1);
                m_defaultDataSource.GetTableByName("[dbo].[syspermissions]").AddReferenceColumn(1, "[dbo].[sysobjects]");

                m_defaultDataSource.GetTableByName("[dbo].[sysusers]");

                m_defaultDataSource.GetTableByName("[dbo].[sysreferences]").SetFilterColumn(1);
                m_defaultDataSource.GetTableByName("[dbo].[sysreferences]").AddReferenceColumn(2, "[dbo].[sysobjects]");
                m_defaultDataSource.GetTableByName("[dbo].[sysreferences]").AddReferenceColumn(3, "[dbo].[sysobjects]");

                m_defaultDataSource.GetTableByName("[dbo].[sysfulltextcatalogs]");
                m_defaultDataSource.GetTableByName("[dbo].[sysfilegroups]");
                m_defaultDataSource.GetTableByName("[dbo].[sysproperties]");

            }
            if (m_database.Version == SqlServerVersion.Sql2005)
            {
                // Only the 2005 version gives sysdbfiles a filter column.
                m_defaultDataSource.GetTableByName("[sys].[sysdbfiles]").SetFilterColumn(1);
            }
            if (m_database.Version == SqlServerVersion.Sql2005 || m_database.Version == SqlServerVersion.Sql2008 || m_database.Version == SqlServerVersion.Sql2008R2 || m_database.Version == SqlServerVersion.Sql2012 || m_database.Version == SqlServerVersion.Sql2014 || m_database.Version == SqlServerVersion.Sql2016)
            {
                // sysschobjs filters on field 1, the same field whose ids FilterCommittedData adds
                // as incidents for this table.
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").SetFilterColumn(1);
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(3, "[sys].[sysclsobjs]");
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[syscolpars]");
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[sysobjvalues]");
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[sysidxstats]");
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(7, "[sys].[sysschobjs]");

                m_defaultDataSource.GetTableByName("[sys].[syscolpars]").SetFilterColumn(1);
                // The ColumnType.Id argument marks this reference as keyed by the type id.
                m_defaultDataSource.GetTableByName("[sys].[syscolpars]").AddReferenceColumn(6, TYPES, ColumnType.Id);
                m_defaultDataSource.GetTableByName("[sys].[syscolpars]").AddReferenceColumn(13, "[sys].[sysnsobjs]");
                m_defaultDataSource.GetTableByName("[sys].[syscolpars]").AddReferenceColumn(14, "[sys].[sysschobjs]");
                m_defaultDataSource.GetTableByName("[sys].[syscolpars]").AddReferenceColumn(15, "[sys].[sysschobjs]");

                m_defaultDataSource.GetTableByName(TYPES).SetFilterColumn(1);
                m_defaultDataSource.GetTableByName(TYPES).AddReferenceColumn(2, "[sys].[sysclsobjs]");
                m_defaultDataSource.GetTableByName(TYPES).AddReferenceColumn(4, TYPES, ColumnType.Id);

                m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]").SetFilterColumn(2);
                m_defaultDataSource.GetTableByName("[sys].[sysclsobjs]").AddReferenceColumn(2, "[sys].[syssingleobjrefs]");

                m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]").SetFilterColumn(2);
                m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]").AddReferenceColumn(4, "[sys].[sysclsobjs]");
                // This reference is restricted by a RowCondition built from column 1 and the byte
                // 27.
                m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]").AddReferenceColumn(4, "[sys].[sysschobjs]", ColumnType.Id, new RowCondition(1, (byte)27), null);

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
            if (m_database.Version == SqlServerVersion.Sql2008 || m_database.Version == SqlServerVersion.Sql2008R2 || m_database.Version == SqlServerVersion.Sql2012 || m_database.Version == SqlServerVersion.Sql2014 || m_database.Version == SqlServerVersion.Sql2016)
            {
                m_defaultDataSource.GetTableByName("[sys].[sysftstops]").SetFilterColumn(1);
                // Unlike the calls above, these three lookups are null-checked, so a database
                // without them still initializes; the unchecked calls need their tables to be
                // present.
                var loginTable = m_defaultDataSource.GetTableByName("[sys].[sysxlgns]");
                if (loginTable != null)
                {
                    loginTable.SetFilterColumn(1);
                }

                var changesTable = m_defaultDataSource.GetTableByName("[cdc].[change_tables]");
                if (changesTable != null)
                {
                    // These tables are set up by column name rather than by field number.
                    changesTable.SetFilterColumn("source_object_id");
                    changesTable.AddReferenceColumn("object_id", "[cdc].[captured_columns]");
                }

                var capturedColumns = m_defaultDataSource.GetTableByName("[cdc].[captured_columns]");
                if (capturedColumns != null)
                {
                    capturedColumns.SetFilterColumn("object_id");
                }

                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[sysrowsets]");
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[cdc].[change_tables]");
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[syssingleobjrefs]");
            }

            if (m_database.Version == SqlServerVersion.Sql2012 || m_database.Version == SqlServerVersion.Sql2014 || m_database.Version == SqlServerVersion.Sql2016)
            {
                m_defaultDataSource.GetTableByName("[sys].[sysftproperties]").SetFilterColumn("property_list_id");
                // GetFirstByte is passed as a value transform, so an int value from field 4 is
                // reduced to its low byte before the reference is followed.
                m_defaultDataSource.GetTableByName("[sys].[sysobjvalues]").AddReferenceColumn(4, TYPES, ColumnType.Id, new RowCondition(1, (byte)63), GetFirstByte);
                m_defaultDataSource.GetTableByName("[sys].[syssingleobjrefs]").AddReferenceColumn(4, TYPES, ColumnType.Id, new RowCondition(1, (byte)43), null);
                m_defaultDataSource.GetTableByName("[sys].[sysschobjs]").AddReferenceColumn(1, "[sys].[syssingleobjrefs]", ColumnType.Id, new RowCondition(6, "SO"), null);
            }

            // The family GUID and system properties are copied onto the default source before it
            // is cloned.
            m_defaultDataSource.FamilyGuid = m_database.FamilyGuid;
            m_defaultDataSource.SystemProperties = m_database.SystemProperties;
        }
        #endregion

        #region Work with internal

        /// <summary>
        /// Processes internal throw exceptions.
        /// </summary>
        private void InternalProcessThrownException(Exception e)
        {
            // Without a callback the same exception object is thrown again, so the caller sees the
            // original type, not InternalException, and its stack trace restarts here.
            if (m_processThrownException == null)
            {
                throw e;
            }
            m_processThrownException(e);
        }

        #endregion

        #region InitializeDataSources

        /// <summary>
        /// Initializes data sources.
        /// </summary>
        private void InitializeDataSources()
        {
            // All four clones share the default structure; only the committed source also receives
            // the default data.
            m_abortedDataSource = m_defaultDataSource.CloneByStructure();
            // The filtered sources start empty and are refilled for each operation by
            // FilterCommittedData, which clears them first.
            m_filteredDataSource1 = m_defaultDataSource.CloneByStructure();
            m_filteredDataSource2 = m_defaultDataSource.CloneByStructure();
            m_committedDataSource = m_defaultDataSource.CloneByStructure();
            m_committedDataSource.CopyData(m_defaultDataSource);

            // Each scripting instance is bound once to its filtered source; Reload later reuses
            // that binding, so the filtered sources are cleared and refilled rather than replaced.
            m_scripting1.Init(new ArrayMetadataSource(m_filteredDataSource1));
            m_scripting2.Init(new ArrayMetadataSource(m_filteredDataSource2));
        }
        #endregion

        public void Dispose()
        {
            // Each source is disposed and set to null, so a second Dispose call skips it.
            if (m_defaultDataSource != null)
            {
                m_defaultDataSource.Dispose();
                m_defaultDataSource = null;
            }

            if (m_committedDataSource != null)
            {
                m_committedDataSource.Dispose();
                m_committedDataSource = null;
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

            // References are dropped, so every other method fails after Dispose.
            m_database = null;
            m_splitByDdlCommandHelper = null;
            m_scripting1 = null;
            m_scripting2 = null;
            ScriptHelper = null;
            m_loadDdlOperationHelper = null;

            GC.SuppressFinalize(this); //to prevent finalization code for this object from executing a second time.
        }

        /// <summary>
        /// Masks an int to its low byte, for example 0x1234 to 0x34; values of any other type pass
        /// through unchanged.
        /// </summary>
        private static object GetFirstByte(object value)
        {
            if (value is int)
            {
                return ((int)value) & 0xFF;
            }
            return value;
        }
    }
}
