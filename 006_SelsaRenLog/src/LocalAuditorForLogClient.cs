using System;using System.Linq;using System.Text;using System.Text.RegularExpressions;using System.ComponentModel;using System.Data;using System.Diagnostics.CodeAnalysis;using System.Diagnostics;using System.Globalization;using System.Reflection;using System.Collections.ObjectModel;
using System.Collections.Generic;
using SelsaRen.Log.Logger;
using SelsaRen.LogCore.Operations;
using SelsaRen.Log.LogManager;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log
{
    /// <summary>
    /// Turns recorded log operations into display strings per column and exposes row details for
    /// DML operations; every DDL script option is switched on at construction.
    /// </summary>
    public class LocalAuditorForLogClient : LocalAuditor
    {
        #region Enumerations

        /// <summary>
        /// Represents the column for which the column data is requested
        /// </summary>
        public enum Column
        {
            /// <summary>
            /// None
            /// </summary>
            None,
            /// <summary>
            /// Represents the column that shows the time of the log operations
            /// </summary>
            BeginTime,
            /// <summary>
            /// Represents the column that shows the state of the log operations
            /// </summary>
            State,
            /// <summary>
            /// Represents the column that shows the type of the log operations
            /// </summary>
            Operation,
            /// <summary>
            /// Represents the column that shows the schema of the tables of the log operations
            /// </summary>
            AffectedObjectSchema,
            /// <summary>
            /// Represents the column that shows the name of the affected object
            /// </summary>
            AffectedObjectName,
            /// <summary>
            /// Represents the column that shows the parent schema of the affected object
            /// </summary>
            ParentObjectSchema,
            /// <summary>
            /// Represents the column that shows the parent name of the affected object
            /// </summary>
            ParentObjectName,
            /// <summary>
            /// Represents the column that shows the name of the users of the log operations
            /// </summary>
            User,
            /// <summary>
            /// Represents the column that shows the user ID or sid of the log operations
            /// </summary>
            UserIdOrSid,
            /// <summary>
            /// Represents the column that shows the end time of the log operations
            /// </summary>
            EndTime,
            /// <summary>
            /// Represents the column that shows the description of the log operations
            /// </summary>
            Description,
            /// <summary>
            /// Represents the column that shows the ids of the transactions of the log operations
            /// </summary>
            TransactionId,
            /// <summary>
            /// Represents the column that shows the duration of transaction the log operations
            /// </summary>
            TransactionDuration,
            /// <summary>
            /// Represents the column that shows the log sequence numbers
            /// </summary>
            Lsn,
            /// <summary>
            /// Represents the column that shows the server process id of the log operations
            /// </summary>
            Spid,
            /// <summary>
            /// Represents the column that shows the page id of the log operations
            /// </summary>
            PageId,
            /// <summary>
            /// Represents the column that shows the slot ids of the log operations
            /// </summary>
            SlotId,
            /// <summary>
            /// Represents the column that shows the log sequence numbers of the previous log operation
            /// </summary>
            PreviousLsn,
            /// <summary>
            /// Represents the column that shows the time of logons for the sessions
            /// </summary>
            LogOnTime,
            /// <summary>
            /// Simple log operation column data such as timestamp, LSN, source DB, context, etc.
            /// </summary>
            LogOperation,
            /// <summary>
            /// Additional context-specific log operation flags.
            /// </summary>
            LogContext,
        }
        #endregion

        #region Constants

        /// <summary>
        /// These three names are both the display text and the accepted input of
        /// GetDmlOperationType, which compares them ignoring case, so changing one changes what
        /// that parser accepts.
        /// </summary>
        private const string INSERT = "Insert";
        private const string DELETE = "Delete";
        private const string UPDATE = "Update";

        /// <summary>
        /// Returned whenever a column has no value for an operation, for example a missing
        /// transaction or a DML-only column asked of a DDL operation.
        /// </summary>
        private const string NA_STRING = "N/A";
        private const string ABORTED = "Aborted";
        private const string COMMITTED = "Committed";
        private const string RUNNING = "Running";
        /// <summary>
        /// Used for an unrecognised transaction state and also for the State column when the
        /// operation has no transaction.
        /// </summary>
        private const string UNKNOWN = "Unknown";

        #endregion

        #region Visitors

        /// <summary>
        /// Excluded from renaming because the visitor interfaces are matched by their members;
        /// renaming would break dispatch through Accept.
        /// </summary>
        [Obfuscation(Exclude=true, ApplyToMembers=true)]
        private class GetOperationDetailsVisitor : IDmlLogOperationVisitor, SelsaRen.Common.IVisitor<InsertRowOperation, object>, SelsaRen.Common.IVisitor<UpdateRowOperation, object>, SelsaRen.Common.IVisitor<DeleteRowOperation, object>
        {

            /// <summary>
            /// Visits the specified visited.
            /// </summary>
            /// <param name="visited">The visited.</param>
            /// <returns></returns>
            public object Visit(UpdateRowOperation visited)
            {
                // For an update only the clustered key is listed here; before and after images
                // come from GetOperationUpdateDetails instead.
                List<FieldsMap.Pair> pairList = new List<FieldsMap.Pair>();

                Row clusteredKey = visited.ClusteredKey;

                // With no clustered key the result is an empty FieldsMap rather than null, so
                // callers can always enumerate it.
                if (clusteredKey != null)
                {
                    foreach (Field field in clusteredKey)
                    {
                        // The "[CLUSTERED] " prefix keeps key fields apart from ordinary column
                        // names, so a key column named like a data column stays distinguishable in
                        // the map.
                        pairList.Add(new FieldsMap.Pair(string.Format("[CLUSTERED] {0}", field.Column.Name), field));
                    }
                }

                return new FieldsMap(pairList);
            }

            /// <summary>
            /// Visits the specified visited.
            /// </summary>
            /// <param name="visited">The visited.</param>
            /// <returns></returns>
            public object Visit(DeleteRowOperation visited)
            {
                return VisitImpl(visited);
            }

            /// <summary>
            /// Visits the specified visited.
            /// </summary>
            /// <param name="visited">The visited.</param>
            /// <returns></returns>
            object SelsaRen.Common.IVisitor<InsertRowOperation, object>.Visit(InsertRowOperation visited)
            {
                return VisitImpl(visited);
            }

            /// <summary>
            /// Visits the impl.
            /// </summary>
            /// <param name="operation">The operation.</param>
            /// <returns></returns>
            private object VisitImpl(InsertDeleteRowOperation operation)
            {
                List<FieldsMap.Pair> pairList = new List<FieldsMap.Pair>();

                // An insert or delete can enumerate several rows; every field of every row is
                // added in order, so a column name appears once per row and may repeat.
                foreach (object obj in operation)
                {
                    // The cast assumes the operation only yields Row items; any other element type
                    // throws InvalidCastException.
                    Row row = (Row)obj;

                    foreach (Field field in row)
                    {
                        pairList.Add(new FieldsMap.Pair(field.Column.Name, field));
                    }
                }

                return new FieldsMap(pairList);
            }
        }

        #endregion

		#region Private Static Data Members
		
		/// <summary>
		/// Shared by all instances and filled nowhere in this class, so it starts empty.
		/// </summary>
		private static Dictionary<string, DdlOperationTypes> s_ddlOperationsDictionary;

		static LocalAuditorForLogClient()
		{
			s_ddlOperationsDictionary = new Dictionary<string, DdlOperationTypes>();
		}

		#endregion

        #region Construction

        ///<summary>
        /// Creates a new instance of LocalAuditorForLogClient initialized to the local instance of an audit client
        ///</summary>
        ///<param name="db">The log attached to the audit client</param>
        public LocalAuditorForLogClient(Database db) :
            base(db)
        {
            // All four DDL scripts are produced by default; callers turn off the ones they do not
            // need after construction to save work.
            CreateDdlPreviousState = true;
            CreateDdlSubsequentState = true;
            CreateDdlRedo = true;
            CreateDdlUndo = true;
        }
		
        #endregion

        #region Auditing

        /// <summary>
        /// Enables lazy initialization when filtering
        /// </summary>
        public bool LazyInitialize { get; set; }

        /// <summary>
        /// Create DDL previous state script
        /// </summary>
        public bool CreateDdlPreviousState { get; set; }

        /// <summary>
        /// Create DDL subsequent state script
        /// </summary>
        public bool CreateDdlSubsequentState { get; set; }

        /// <summary>
        /// Create DDL undo script
        /// </summary>
        public bool CreateDdlUndo { get; set; }

        /// <summary>
        /// Create DDL redo script
        /// </summary>
        public bool CreateDdlRedo { get; set; }

        /// <summary>
        /// Filtering should enabled or not
        /// </summary>
        protected override bool LazyInitializeWhenFiltering
        {
            get
            {
                return LazyInitialize;
            }
        }

        /// <summary>
        /// Create DDL previous state should be enabled or not
        /// </summary>
        protected override bool DdlCreatePreviousStateScript
        {
            get
            {
                return CreateDdlPreviousState;
            }
        }

        /// <summary>
        /// Create DDL subsequent state should be enabled or not
        /// </summary>
        protected override bool DdlCreateSubsequentStateScript
        {
            get
            {
                return CreateDdlSubsequentState;
            }
        }

        /// <summary>
        /// Create DDL undo should be enabled or not
        /// </summary>
        protected override bool DdlCreateUndoScript
        {
            get
            {
                return CreateDdlUndo;
            }
        }

        /// <summary>
        /// Create DDL redo should be enabled or not
        /// </summary>
        protected override bool DdlCreateRedoScript
        {
            get
            {
                return CreateDdlRedo;
            }
        }

        #endregion
		
        /// <summary>
        /// Returns operation type name
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GetDmlOperationName(DmlOperationType type)
        {
            switch (type)
            {
                case DmlOperationType.Insert:
                    return INSERT;
                case DmlOperationType.Update:
                    return UPDATE;
                case DmlOperationType.Delete:
                    return DELETE;
                default:
                    return NA_STRING;
            }

        }

        /// <summary>
        /// Returns operation type for the operation name
        /// </summary>
        /// <param name="operationName"></param>
        public static DmlOperationType GetDmlOperationType(string operationName)
        {
            // Matching ignores case, so "insert" and "INSERT" both parse; any other text,
            // including null, gives None.
            if (string.Compare(operationName, INSERT, true) == 0)
            {
                return DmlOperationType.Insert;
            }

            if (string.Compare(operationName, UPDATE, true) == 0)
            {
                return DmlOperationType.Update;
            }

            if (string.Compare(operationName, DELETE, true) == 0)
            {
                return DmlOperationType.Delete;
            }

            return DmlOperationType.None;
        }

        /// <summary>
        /// Returns transaction state name
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private static string GetTransactionStateName(TransactionState state)
        {
            switch (state)
            {
                case TransactionState.Aborted:
                    return ABORTED;
                case TransactionState.Committed:
                    return COMMITTED;
                case TransactionState.Running:
                    return RUNNING;
                default:
                    return UNKNOWN;
            }
        }

        /// <summary>
        /// Return operation data that belong to specific column
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="column"></param>
        public static string GetOperationData(ILogOperation operation, Column column)
        {
            // A null operation, for example an LSN that resolved to nothing, yields N/A for every
            // column instead of throwing.
            if (operation == null) { return NA_STRING; }

            // At most one of these casts succeeds; when both are null only the columns that rely
            // on the shared ILogOperation members give real values.
            DmlLogOperation dmlOperation = operation as DmlLogOperation;
            SelsaRen.Common.DdlAuditing.Operations.DdlLogOperation ddlOperation =
                operation as SelsaRen.Common.DdlAuditing.Operations.DdlLogOperation;
            switch (column)
            {
                case Column.BeginTime:
                    if (operation.Transaction == null ||
                        !operation.Transaction.BeginTime.HasValue ||
                        !operation.Transaction.BeginTime.HasValue)
                    {
                        return NA_STRING;
                    }

                    return Converter.DateToString(operation.Transaction.BeginTime);
                case Column.TransactionId:
                    return operation.TransId.ToString();
                case Column.EndTime:
                    // End time is hidden while the transaction is running, since it would not be
                    // final yet.
                    if (operation.Transaction == null ||
                        !operation.Transaction.EndTime.HasValue ||
                        !operation.Transaction.EndTime.HasValue ||
                        operation.Transaction.State == TransactionState.Running)
                    {
                        return NA_STRING;
                    }

                    return Converter.DateToString(operation.Transaction.EndTime);
                case Column.Operation:
                    if (dmlOperation != null)
                    {
                        return GetDmlOperationName(dmlOperation.OperationType);
                    }
                    if (ddlOperation != null)
                    {
                        return ddlOperation.Name;
                    }

                    return NA_STRING;
                case Column.AffectedObjectSchema:
                    if (dmlOperation != null &&
                        dmlOperation.Table != null)
                    {
                        // A DML operation whose table could not be resolved falls through to the
                        // DDL check and then to N/A.
                        return dmlOperation.Table.SchemaName;
                    }
                    if (ddlOperation != null)
                    {
                        return ddlOperation.AffectedObjectSchema;
                    }

                    return NA_STRING;
                case Column.AffectedObjectName:
                    if (dmlOperation != null &&
                        dmlOperation.Table != null)
                    {
                        return dmlOperation.Table.Name;
                    }
                    if (ddlOperation != null)
                    {
                        return ddlOperation.AffectedObjectName;
                    }

                    return NA_STRING;
                case Column.ParentObjectSchema:
                    if (ddlOperation != null)
                    {
                        return ddlOperation.ParentObjectSchema;
                    }

                    return NA_STRING;
                case Column.ParentObjectName:
                    if (ddlOperation != null)
                    {
                        return ddlOperation.ParentObjectName;
                    }

                    return NA_STRING;
                                    
                case Column.User:
                    if (operation.Transaction == null)
                    {
                        return NA_STRING;
                    }

                    return operation.Transaction.UserName;
                case Column.Description:
                    if (operation.Transaction == null)
                    {
                        return NA_STRING;
                    }

                    return operation.Transaction.Description;
                case Column.Lsn:
                    return operation.Lsn.ToString();
                case Column.PreviousLsn:
                    return operation.PreviousOperationLsn.ToString();
                case Column.TransactionDuration:
                    // Like end time, the duration is shown only for transactions that are no
                    // longer running.
                    if (operation.Transaction == null ||
                        !operation.Transaction.Duration.HasValue ||
                        !operation.Transaction.Duration.HasValue ||
                        operation.Transaction.State == TransactionState.Running)
                    {
                        return NA_STRING;
                    }

                    return operation.Transaction.Duration.ToString();
                case Column.Spid:
                    if (operation.Transaction == null)
                    {
                        return NA_STRING;
                    }

                    // Invariant culture keeps the number free of culture-specific formatting, so
                    // the text compares the same on every machine.
                    return operation.Transaction.Spid.ToString(CultureInfo.InvariantCulture);
                case Column.UserIdOrSid:
                    if (operation.Transaction == null)
                    {
                        return NA_STRING;
                    }
                    return operation.Transaction.UserIdSid;

                case Column.LogOnTime:
                    if (operation.Transaction == null ||
                        !operation.Transaction.LogOnTime.HasValue ||
                        !operation.Transaction.LogOnTime.HasValue)
                    {
                        return NA_STRING;
                    }

                    return Converter.DateToString(operation.Transaction.LogOnTime);
                case Column.PageId:
                    // Page and slot give an empty string, not N/A, for non-DML operations, so the
                    // cell stays blank.
                    if (dmlOperation == null) { return string.Empty; }

                    return dmlOperation.PageId.ToString();
                case Column.SlotId:
                    if (dmlOperation == null) { return string.Empty; }

                    return dmlOperation.SlotId.ToString(CultureInfo.InvariantCulture);
                // These columns have no text form here; they always return an empty string.
                case Column.LogOperation:
                    return string.Empty;
                case Column.LogContext:
                    return string.Empty;
                case Column.State:
                    if (operation.Transaction == null)
                    {
                        return UNKNOWN;
                    }

                    return GetTransactionStateName(operation.Transaction.State);
                default:
                    return NA_STRING;
            }
        }
        
        /// <summary>
        /// Return operation data of a single column
        /// </summary>
        /// <param name="lsn"></param>
        /// <param name="column"></param>
        public string GetCellData(Lsn lsn, Column column)
        {
            // A missing operation is passed on as null and becomes N/A in GetOperationData.
            return GetOperationData(GetOperation(lsn), column);
        }

        /// <summary>
        /// Return operations data of a list of LSNs
        /// </summary>
        /// <param name="lsns"></param>
        /// <param name="columns"></param>
        public ReadOnlyCollection<LogOperationData> GetCellsData(ReadOnlyCollection<Lsn> lsns, ReadOnlyCollection<Column> columns)
        {
            List<LogOperationData> result = new List<LogOperationData>();

            // One result is made per operation returned, in that order; every requested column is
            // filled, so the indexer can read them without a missing key.
            foreach (ILogOperation operation in GetOperations(lsns))
            {  
                LogOperationData dataHolder = new LogOperationData();
                // Recorded so consumers can tell DML rows apart without re-reading the operation.
                dataHolder.DmlOperation = operation is DmlLogOperation;
                foreach (Column column in columns)
                {
                    dataHolder[column] = GetOperationData(operation, column);
                }
                result.Add(dataHolder);
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Returns operation details
        /// </summary>
        /// <param name="lsn"></param>
        public FieldsMap GetOperationDetails(Lsn lsn)
        {
            // Non-DML or unknown LSNs give an empty FieldsMap rather than null.
            DmlLogOperation operation = GetOperation(lsn) as DmlLogOperation;

            if (operation == null)
            {
                return new FieldsMap();
            }

            // Dispatches to the visitor method for the operation's row kind; the as-cast gives
            // null if Accept returns something other than a FieldsMap.
            return operation.Accept(new GetOperationDetailsVisitor()) as FieldsMap;
        }

        /// <summary>
        /// Returns operation type
        /// </summary>
        /// <param name="lsn"></param>
        public DmlOperationType GetOperationType(Lsn lsn)
        {
            DmlLogOperation operation = GetOperation(lsn) as DmlLogOperation;

            if (operation == null)
            {
                return DmlOperationType.None;
            }

            return operation.OperationType;
        }

        /// <summary>
        /// Returns operation update details
        /// </summary>
        /// <param name="lsn"></param>
        /// <param name="rowBeforeDetails"></param>
        /// <param name="rowAfterDetails"></param>
        public bool GetOperationUpdateDetails(Lsn lsn, ref FieldsMap rowBeforeDetails, ref FieldsMap rowAfterDetails)
        {
            // Only updates have before and after images; anything else returns false and leaves
            // both ref arguments untouched.
            UpdateRowOperation operation = GetOperation(lsn) as UpdateRowOperation;
            if (operation == null)
            {
                return false;
            }

            bool result = false;
            Row rowBefore = operation.RowBefore;
            // Each image is replaced only when present and valid, so one side can be set while the
            // other keeps the caller's value; true means at least one was set.
            if (rowBefore != null && rowBefore.IsValid)
            {
                rowBeforeDetails = new FieldsMap(rowBefore);
                result = true;
            }

            Row rowAfter = operation.RowAfter;
            if (rowAfter != null && rowAfter.IsValid)
            {
                rowAfterDetails = new FieldsMap(rowAfter);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns prior and post image row lists per each column and per row version
        /// that were affected by an LSN operation
        /// </summary>
        /// <param name="lsn"></param>
        public RowHistory GetRowHistory(Lsn lsn)
        {
            return Source.GetRowHistory(lsn);
        }
    }
}
