using System;
using System.Collections.Generic;
using SelsaRen.Common.DdlAuditing.Enums;
using SelsaRen.Common.DdlAuditing.Helpers;
using SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Log;
using SelsaRen.Log.Helpers;

namespace SelsaRen.Common.DdlAuditing.Operations
{
    /// <summary>
    /// DDL operation
    /// </summary>   
    [Serializable]
    public class DdlLogOperation : IDdlLogOperation
    {
        #region Data members
        /// <summary>
        /// Operations type
        /// </summary>
        private DdlOperationTypes m_operationType;
        /// <summary>
        /// Main operation for that DDL operation
        /// </summary>
        private DmlLogOperation m_mainOperation;
        /// <summary>
        /// Previous state script
        /// </summary>
        private string m_previousStateScript;
        /// <summary>
        /// Subsequent state script
        /// </summary>
        private string m_subsequentStateScript;
        /// <summary>
        /// Parent object full qualified name
        /// </summary>
        private string m_parentObjectQualifiedName;
        /// <summary>
        /// Parent object name
        /// </summary>
        private string m_parentObjectName;
        /// <summary>
        /// Parent object schema
        /// </summary>
        private string m_parentObjectSchema;
        /// <summary>
        /// Affected object name
        /// </summary>
        private string m_affectedObjectQualifiedName;
        /// <summary>
        /// Affected object name
        /// </summary>
        private string m_affectedObjectName;
        /// <summary>
        /// Affected object schema
        /// </summary>
        private string m_affectedObjectSchema;
        /// <summary>
        /// List of DML operations linked to ddl operations
        /// </summary>
        private readonly List<DmlLogOperation> m_dmlOperations = new List<DmlLogOperation>();
        /// <summary>
        /// Operation description
        /// </summary>
        private readonly string m_description = string.Empty;
        /// <summary>
        /// Class that holds number of changed objects in transation based on the DDL operation type (created, dropped, modified)
        /// </summary>
        private readonly TransactionChangedObjectsInfo m_changedObjectsInfo = new TransactionChangedObjectsInfo();
        /// <summary>
        /// Modified object
        /// </summary>
        private string m_modifiedObject = string.Empty;
        /// <summary>
        /// Parent object
        /// </summary>
        private string m_parentObject = string.Empty;
        /// <summary>
        /// Undo script for operation
        /// </summary>
        private string m_undoScript = string.Empty;
        /// <summary>
        /// Redo script for operation
        /// </summary>
        private string m_redoScript = string.Empty;
        /// <summary>
        /// Transaction for this DDL operation
        /// </summary>
        private readonly Transaction m_transaction;
        /// <summary>
        /// Internal operation.
        /// </summary>
        /// <remarks>
        /// When <see cref="SplitByDdlCommandHelper"/> is processing operations and one of them is with the type <see cref="OperationType.None"/>
        /// that DML operation will be translated to the DDL operation, but as it can be the system operation i.e. insert to the serachable table,
        /// it will be marked as internal. When that DML operation is found to belong to the another DDL operation of the known type, these internal
        /// operation will be removed because we don't need these operation separately.
        /// </remarks>
        private bool m_isInternalOperation;
        #endregion        

        #region Constructor
        /// <summary>
        /// Starts with no DML operations, so FirstLsn and Lsn are Lsn.Zero until one is added.
        /// </summary>
        internal DdlLogOperation(Transaction transaction)
        {
            m_transaction = transaction;
        }
        /// <summary>
        /// Copy constructor used to retype an operation. The DML list is duplicated, while the
        /// changed-objects info and transaction are shared with the source.
        /// </summary>
        internal DdlLogOperation(DdlLogOperation other)
        {
            m_operationType = other.m_operationType;
            m_transaction = other.m_transaction;
            m_description = other.m_description;
            m_modifiedObject = other.m_modifiedObject;
            m_parentObject = other.m_parentObject;
            m_undoScript = other.m_undoScript;
            m_redoScript = other.m_redoScript;
            // The list is copied so that joins on the new instance do not change the template's
            // list.
            m_dmlOperations = new List<DmlLogOperation>(other.m_dmlOperations);
            m_mainOperation = other.m_mainOperation;
            // This instance is shared, not copied, so counts updated through either operation are
            // seen by both.
            m_changedObjectsInfo = other.m_changedObjectsInfo;
            m_previousStateScript = other.m_previousStateScript;
            m_subsequentStateScript = other.m_subsequentStateScript;
            m_parentObjectQualifiedName = other.m_parentObjectQualifiedName;
            m_parentObjectName = other.m_parentObjectName;
            m_parentObjectSchema = other.m_parentObjectSchema;
            m_affectedObjectQualifiedName = other.m_affectedObjectQualifiedName;
            m_affectedObjectName = other.m_affectedObjectName;
            m_affectedObjectSchema = other.m_affectedObjectSchema;
            m_isInternalOperation = other.m_isInternalOperation;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Operation type
        /// </summary>
        public DdlOperationTypes OperationType
        {
            get { return m_operationType; }
            internal set { m_operationType = value; }
        }

        /// <summary>
        /// List of DML operations
        /// </summary>
        public List<DmlLogOperation> DmlOperations
        {
            get { return m_dmlOperations; }
        }

        /// <summary>
        /// First LSN
        /// </summary>
        public Lsn FirstLsn
        {
            // Relies on the DML operation with the lowest LSN being kept first; a join with a lower
            // LSN is inserted at the front. An empty list yields Lsn.Zero.
            get { return m_dmlOperations.Count > 0 ? m_dmlOperations[0].Lsn : Lsn.Zero; }
        }

        /// <summary>
        /// LSN of this operation
        /// </summary>
        public Lsn Lsn
        {
            get { return FirstLsn; }
        }

        /// <summary>
        /// Previous LSN of this operation
        /// </summary>
        public Lsn PreviousOperationLsn
        {
            get { return m_dmlOperations.Count > 0 ? m_dmlOperations[0].PreviousOperationLsn : Lsn.Zero; }
        }

        /// <summary>
        /// Affected object name
        /// </summary>
        public string AffectedObjectName
        {
            get { return m_affectedObjectName; }
            internal set { m_affectedObjectName = value; }
        }

        /// <summary>
        /// Affected object name
        /// </summary>
        public string AffectedObjectQualifiedName
        {
            get { return m_affectedObjectQualifiedName; }
            internal set { m_affectedObjectQualifiedName = value; }
        }

        /// <summary>
        /// Affected object schema
        /// </summary>
        public string AffectedObjectSchema
        {
            get { return m_affectedObjectSchema; }
            internal set { m_affectedObjectSchema = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Modified object
        /// </summary>
        public string ModifiedObject
        {
            get { return m_modifiedObject; }
            internal set { m_modifiedObject = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            // Resolved on every read from the translator; a type without a mapping gives "N/A".
            get { return DdlTypeNameTranslator.GetOperationName(m_operationType); }
        }
        
        /// <summary>
        /// Parent object
        /// </summary>
        public string ParentObject
        {
            get { return m_parentObject; }
            internal set { m_parentObject = value; }
        }

        /// <summary>
        /// Parent object name
        /// </summary>
        public string ParentObjectName
        {
            get { return m_parentObjectName; }
            internal set { m_parentObjectName = value; }
        }

        /// <summary>
        /// Parent object full qualified name
        /// </summary>
        public string ParentObjectQualifiedName
        {
            get { return m_parentObjectQualifiedName; }
            internal set { m_parentObjectQualifiedName = value; }
        }

        /// <summary>
        /// Parent object schema
        /// </summary>
        public string ParentObjectSchema
        {
            get { return m_parentObjectSchema; }
            internal set { m_parentObjectSchema = value; }
        }

        /// <summary>
        /// Previous state script
        /// </summary>
        public string PreviousStateScript
        {
            get { return m_previousStateScript; }
            internal set { m_previousStateScript = value; }
        }        

        /// <summary>
        /// Redo script
        /// </summary>
        public string RedoScript
        {
            get { return m_redoScript; }
            internal set { m_redoScript = value; }
        }

		/// <summary>
		/// subsequent state script
		/// </summary>
		public string SubsequentStateScript
		{
			get { return m_subsequentStateScript; }
			internal set { m_subsequentStateScript = value; }
		}

        /// <summary>
        /// Undo script
        /// </summary>
        public string UndoScript
        {
            get { return m_undoScript; }
            internal set { m_undoScript = value; }
        }

        /// <summary>
        /// Transaction linked to Ddl operations
        /// </summary>
        public Transaction Transaction
        {
            get { return m_transaction; }
        }

        /// <summary>
        /// Transaction ID linked to Ddl operations
        /// </summary>
        public TransactionId TransId
        {
            // Throws NullReferenceException when the operation was built with a null transaction.
            get { return m_transaction.Id; }
        }

        /// <summary>
        /// Determines if it is the internal operation. When the operation processor is processing the insert of the non-searchable table, it is internal operation, because
        /// it can be treated as DDL, but it is the part of the DDL operation that is missing parts in order to determine its operation type. In this situation operation will be internal
        /// in order to support removal of the internal operation when it finishes its role in the processing process.
        /// </summary>
        internal bool IsInternalOperation
        {
            get { return m_isInternalOperation; }
            set { m_isInternalOperation = value; }
        }

        /// <summary>
        /// Main operation for that DDL operation
        /// </summary>
        internal DmlLogOperation MainOperation
        {
            get { return m_mainOperation; }
            set { m_mainOperation = value; }
        }

        /// <summary>
        /// Class that holds number of changed objects in transation based on the DDL operation type (created, dropped, modified)
        /// </summary>
        internal TransactionChangedObjectsInfo ChangedObjectsInfo
        {
            get { return m_changedObjectsInfo; }
        }

        #endregion

        #region ILogOperation methods
        /// <summary>
        /// Accept visitor pattern
        /// </summary>
        /// <param name="visitor">Visitor
        /// pattern</param>
        /// <returns>Returns new operation</returns>
        public virtual object Accept( ILogOperationVisitor visitor )
        {
            return AcceptVisitorForDdlHierarchy( this, visitor );
        }

        /// <summary>
        /// Comperator to see which operation is raised first
        /// </summary>
        /// <param name="obj">Obj to compare</param>
        /// <returns>Bool determining which operation was raised first</returns>
        public int CompareTo( object obj )
        {
            // Any object that is not an ILogOperation becomes null and compares as greater (1).
            return CompareTo( obj as ILogOperation );
        }

        /// <summary>
        /// Comperator to see which operation is raised first
        /// </summary>
        /// <param name="other">Obj to compare</param>
        /// <returns>Bool determining which operation was raised first</returns>
        public int CompareTo( ILogOperation other )
        {
            if( other == null )
                return 1;

            // Ordering uses only the first LSN, so different operations starting at the same LSN
            // compare as equal.
            return Lsn.CompareTo( other.Lsn );
        }
        #endregion

        #region IEquatable methods
        /// <summary>
        /// Compares two DDL operations
        /// </summary>
        /// <param name="obj">DDL operation</param>
        /// <returns>Bool value which determines if two DDL operations are the same</returns>
        public override bool Equals( object obj )
        {
            DdlLogOperation operation = obj as DdlLogOperation;
            if( operation == null )
                return false;

            // Equality is by LSN, so two distinct DDL operations with the same first LSN are
            // equal. GetHashCode is still reference based, which does not match this.
            return CompareTo( operation ) == 0;
        }
        #endregion

        #region IEquatable<> methods
        /// <summary>
        /// Compares two DDL operations
        /// </summary>
        /// <param name="other">DDL operation</param>
        /// <returns>Bool value which determines if two DDL operations are the same</returns>
        public bool Equals( ILogOperation other )
        {
            return CompareTo( other ) == 0;
        }
        #endregion

        #region GetHashCode overridden method
        /// <summary>
        /// Get hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region CreateInternalOperation method
        /// <summary>
        /// Creaters internal operation based on the template. This is used in order to support splitting the table altering instructions when the DML operation for
        /// non-searchable table is encountered.
        /// </summary>
        /// <param name="dmlOperation">DML operation</param>
        /// <returns>DDL Log operation of the internal type</returns>
        internal static DdlLogOperation CreateInternalOperation(DmlLogOperation dmlOperation)
        {
            // Creates an operation with one DML entry and the internal flag. It has no main
            // operation and its type is left at the default.
            return new DdlLogOperation(dmlOperation.Transaction) { m_dmlOperations = { dmlOperation }, m_isInternalOperation = true };
        }
        #endregion

        #region TryJoin method
        /// <summary>
        /// Tries to join two DDL operations
        /// </summary>
        /// <param name="operation">DDL operation</param>
        /// <param name="helper">Helper which handles DDL operation</param>
        /// <returns>Bool value which determines if joining of two DDL operations is successfull or not</returns>
        internal bool TryJoin(DdlLogOperation operation, SplitByDdlCommandHelper helper)
        {
            // Only operations with a main DML operation can be merged, and only through that main
            // operation. On success the other members are appended, skipping the main one so it is
            // not added twice.
            if( operation.m_mainOperation != null )
            {
                // It is possible to have anonymous DML operations joined to the first operation. These operations need to be copied into the updatable log operation.
                if( TryJoin( operation.m_mainOperation, helper ) )
                {
                    foreach( DmlLogOperation dmlOperation in operation.DmlOperations )
                    {
                        if( !ReferenceEquals( dmlOperation, operation.m_mainOperation ) )
                            m_dmlOperations.Add( dmlOperation );
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries to join DDL operation and DML operation
        /// </summary>
        /// <param name="operation">Data manipulation language operation</param>
        /// <param name="helper">Helper which handles DDL operation</param>        
        /// <returns>Bool value which determines if DML operation can be joined to the DDL operation or not</returns>
        internal bool TryJoin(DmlLogOperation operation, SplitByDdlCommandHelper helper)
        {
            foreach( DmlLogOperation dmlOperation in m_dmlOperations )
            {
                bool returned;
                DmlLogOperation leftOperation, rightOperation;
                bool leftIsUpdatable;
                // The two operations are ordered by LSN so the helper always sees the earlier one
                // first. leftIsUpdatable records whether the earlier one already belongs to this
                // DDL operation.
                int comparisonResult = DmlLogOperationComparerByLsn.Instance.Compare( operation, dmlOperation );
                if( comparisonResult < 0 )
                {
                    leftOperation = operation;
                    rightOperation = dmlOperation;
                    leftIsUpdatable = false;
                }
                else
                {
                    leftOperation = dmlOperation;
                    rightOperation = operation;
                    leftIsUpdatable = true;
                }
                
                if( helper.AllowedJoinOperations( leftOperation, rightOperation, out returned ) )
                {
                    // The join is accepted when the helper picks the existing member as the main
                    // one, or when the existing member is already the main operation.
                    if( returned == leftIsUpdatable || ReferenceEquals( m_mainOperation, dmlOperation ) )
                    {
                        // The operation goes to the front when it has a lower LSN than the first
                        // member, otherwise it is appended; the rest is not sorted.
                        if( DmlLogOperationComparerByLsn.Instance.Compare( operation, m_dmlOperations[0] ) < 0 )
                            m_dmlOperations.Insert( 0, operation );
                        else
                            m_dmlOperations.Add( operation );
                        SetMainOperation( leftOperation, rightOperation, returned );
                        return true;
                    }

                }
            }
            return false;
        }
        #endregion

        #region Equality operators
        /// <summary>
        /// Compares which DDL operation is equal
        /// </summary>
        /// <param name="operation1">First operation for comparison</param>
        /// <param name="operation2">Second operation for comparison</param>
        /// <returns>Bool value which determines if DDL operations are equal</returns>
        public static bool operator ==( DdlLogOperation operation1, DdlLogOperation operation2 )
        {
            if( ReferenceEquals( operation1, operation2 ) )
                return true;

            // A null left side throws ArgumentNullException, but a null right side just compares
            // unequal through Equals.
            if( ReferenceEquals( operation1, null ) )
                throw new ArgumentNullException( "operation1" );

            return operation1.Equals( operation2 );
        }

        /// <summary>
        /// Compares which DDL operation is not equal
        /// </summary>
        /// <param name="operation1">First operation for comparison</param>
        /// <param name="operation2">Second operation for comparison</param>
        /// <returns>Bool value which determines if DDL operations are not equal</returns>
        public static bool operator !=( DdlLogOperation operation1, DdlLogOperation operation2 )
        {
            return !(operation1 == operation2);
        }

        /// <summary>
        /// Compares which DDL operation is less
        /// </summary>
        /// <param name="operation1">First operation for comparison</param>
        /// <param name="operation2">Second operation for comparison</param>
        /// <returns>Bool value which determines if first DDL operation is less than second one</returns>
        public static bool operator <( DdlLogOperation operation1, DdlLogOperation operation2 )
        {
            // This uses the overloaded ==, so a null operation1 throws there with the same
            // exception before this check.
            if( operation1 == null )
                throw new ArgumentNullException( "operation1" );

            return operation1.CompareTo( operation2 ) < 0;
        }

        /// <summary>
        /// Compares which DDL operation is greater
        /// </summary>
        /// <param name="operation1">First operation for comparison</param>
        /// <param name="operation2">Second operation for comparison</param>
        /// <returns>Bool value which determines if first operation is greater than second one</returns>
        public static bool operator >( DdlLogOperation operation1, DdlLogOperation operation2 )
        {
            if( operation1 == null )
                throw new ArgumentNullException( "operation1" );

            return operation1.CompareTo( operation2 ) > 0;
        }
        #endregion

        #region Other methods
        /// <summary>
        /// Sets the main operation
        /// </summary>
        /// <param name="leftOperation">Left operation</param>
        /// <param name="rightOperation">Right operation</param>
        /// <param name="leftIsMain">Bool determining if left operation is the main one</param>
        private void SetMainOperation( DmlLogOperation leftOperation, DmlLogOperation rightOperation, bool leftIsMain )
        {
            // The first join sets the main operation outright. Later joins only move it from one
            // side of the pair to the other.
            if( m_mainOperation == null )
                m_mainOperation = leftIsMain ? leftOperation : rightOperation;
            else
            {
                if( leftIsMain && ReferenceEquals( m_mainOperation, rightOperation ) )
                    m_mainOperation = leftOperation;
                else
                    if( !leftIsMain && ReferenceEquals( m_mainOperation, leftOperation ) )
                        m_mainOperation = rightOperation;
            }
        }

        /// <summary>
        /// Checks for the DDL flag
        /// </summary>
        /// <typeparam name="TVisitedType">DDL type</typeparam>
        /// <param name="operation">DDL operation</param>
        /// <param name="visitor">Visitor</param>
        /// <returns>Returns visitation pattern implemented as the interface</returns>
        protected static object AcceptVisitorForDdlHierarchy<TVisitedType>(TVisitedType operation, ILogOperationVisitor visitor)
            where TVisitedType : DdlLogOperation
        {
            // Tries visitors in order: the exact subtype, then DdlLogOperation, then
            // IDdlLogOperation as the last fallback.
            if (!VisitorPatternHelper.ImplementsVisitation<ILogOperation, TVisitedType, object>(operation, visitor))
            {
                DdlLogOperation ddlOperation = operation;
                if (VisitorPatternHelper.ImplementsVisitation<ILogOperation, DdlLogOperation, object>(ddlOperation, visitor))
                    return VisitorPatternHelper.AcceptVisitor<ILogOperation, DdlLogOperation, object>(ddlOperation, visitor);

                return VisitorPatternHelper.AcceptVisitor<ILogOperation, IDdlLogOperation, object>(operation, visitor);
            }
            return VisitorPatternHelper.AcceptVisitor<ILogOperation, TVisitedType, object>(operation, visitor);
        }
        #endregion
    }
}
