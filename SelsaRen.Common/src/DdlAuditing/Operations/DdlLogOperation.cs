using SelsaRen.Common.DdlAuditing.Helpers.SplitByDdlCommand;
using SelsaRen.Common.DdlAuditing.Internal;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.DdlAuditing.Operations
{
	/// <summary>
	/// Defines a log operation used to describe a ddl operation and contains other DML operations that represense changes in the database caused by the ddl operation.
	/// </summary>
	[Serializable]
	public class DdlLogOperation : ILogOperation
	{
		#region Constructor(s)
		/// <summary>
		/// Creates an empty operation bound to the transaction; the DML list starts empty, so Lsn
		/// and PreviousOperationLsn read as Lsn.Zero until an operation is added.
		/// </summary>
		internal DdlLogOperation(Transaction transaction)
		{
			Transaction = transaction;
		}

		/// <summary>
		/// Copy constructor used by the typed subclasses; the DML list is copied into a new list so
		/// adding to the copy leaves the source list unchanged, while ChangedObjectsInfo and
		/// MainOperation are shared by reference.
		/// </summary>
		internal DdlLogOperation(DdlLogOperation other)
		{
			OperationType = other.OperationType;
			Transaction = other.Transaction;
			Description = other.Description;
			ModifiedObject = other.ModifiedObject;
			ParentObject = other.ParentObject;
			UndoScript = other.UndoScript;
			RedoScript = other.RedoScript;
			DmlOperations = new List<DmlLogOperation>(other.DmlOperations);
			MainOperation = other.MainOperation;
			ChangedObjectsInfo = other.ChangedObjectsInfo;
			PreviousStateScript = other.PreviousStateScript;
			SubsequentStateScript = other.SubsequentStateScript;
			ParentObjectQualifiedName = other.ParentObjectQualifiedName;
			ParentObjectName = other.ParentObjectName;
			ParentObjectSchema = other.ParentObjectSchema;
			AffectedObjectQualifiedName = other.AffectedObjectQualifiedName;
			AffectedObjectName = other.AffectedObjectName;
			AffectedObjectSchema = other.AffectedObjectSchema;
			IsInternalOperation = other.IsInternalOperation;
		}
		#endregion //Constructor(s)

		#region Properties
		/// <summary>
		/// Holds information about the affected schema objects in this transaction.
		/// </summary>
		public TransactionChangedObjectsInfo ChangedObjectsInfo { get; protected set; } = new TransactionChangedObjectsInfo();

		/// <summary>
		/// Gets the description of the ddl operation.
		/// </summary>
		public string Description { get; protected set; } = string.Empty;

		/// <summary>
		/// Gets the list of the dml log operations, 
		/// that represent changes on the data which are result of the ddl change.
		/// </summary>
		public List<DmlLogOperation> DmlOperations { get; } = new List<DmlLogOperation>();

		/// <summary>
		/// Gets the name of the affected object.
		/// </summary>
		public string AffectedObjectName { get; internal set; }

		/// <summary>
		/// Gets the full 3-part name of the affected object. 
		/// </summary>
		public string AffectedObjectQualifiedName { get; internal set; }

		/// <summary>
		/// Gets the schema of the affected object.
		/// </summary>
		public string AffectedObjectSchema { get; internal set; }

		/// <summary>
		/// Gets the value of the first lsn.
		/// </summary>
		public Lsn FirstLsn => DmlOperations.Count > 0 ? DmlOperations[0].Lsn : Lsn.Zero;

		/// <summary>
		/// Idicates whether this operation is operation added internally for the invalidation of split by ddl.
		/// </summary>
		internal bool IsInternalOperation { get; set; }

		/// <summary>
		/// Gets the modified object.
		/// </summary>
		public string ModifiedObject { get; internal set; } = string.Empty;

		/// <summary>
		/// Gets the main and corresponding dml operation for this ddl operation.
		/// </summary>
		internal DmlLogOperation MainOperation { get; set; }

		/// <summary>
		/// Gets the name of the transaction.
		/// </summary>
		public string Name => DdlTypeNameTranslator.GetOperationName(OperationType);

		/// <summary>
		/// Gets the operation type.
		/// </summary>
		public DdlOperationTypes OperationType { get; internal set; }

		/// <summary>
		/// Gets the full 3-part name of the modified object. 
		/// </summary>
		public string ParentObject { get; internal set; } = string.Empty;

		/// <summary>
		/// Gets the name of the parent object.
		/// </summary>
		public string ParentObjectName { get; internal set; }

		/// <summary>
		/// Gets the full 3-part name of the parent object. 
		/// </summary>
		public string ParentObjectQualifiedName { get; internal set; }

		/// <summary>
		/// Gets the schema of the parent object.
		/// </summary>
		public string ParentObjectSchema { get; internal set; }

		/// <summary>
		/// Gets the script that represent the object which is deleted during a drop operation.
		/// </summary>
		public string PreviousStateScript { get; internal set; }

		/// <summary>
		/// Gets the script that represent the object which has been created during the ddl operation.
		/// </summary>
		public string RedoScript { get; internal set; } = string.Empty;

		/// <summary>
		/// Gets the script that represent the object which is the object after the change.
		/// </summary>
		public string SubsequentStateScript { get; internal set; }

		/// <summary>
		/// Gets the script that represent the object that was removed during the ddl operation.
		/// </summary>
		public string UndoScript { get; internal set; } = string.Empty;

		#endregion //Properties

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer 
		/// that indicates whether the current instance precedes, follows, or occurs in the same position 
		/// in the sort order as the other object. 
		/// </summary>
		/// <param name="obj">An object to compare with this instance</param>
		/// <returns>A value that indicates the relative order of the objects being compared. 
		/// Less then zero: This instance precedes obj in the sort order. 
		/// Zero: This instance occurs in the same position in the sort order as obj. 
		/// Greater than zero: This instance follows obj in the sort order.</returns>
		/// <exception cref="ArgumentException">obj is not the same type as this instance.</exception>
		public int CompareTo(object obj)
		{
			// An argument that is not an ILogOperation becomes null here and compares greater
			// instead of throwing.
			return CompareTo(obj as ILogOperation);
		}

		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer 
		/// that indicates whether the current instance precedes, follows, or occurs in the same position 
		/// in the sort order as the other object. 
		/// </summary>
		/// <param name="other">An object to compare with this instance</param>
		/// <returns>A value that indicates the relative order of the objects being compared. 
		/// Less then zero: This instance precedes obj in the sort order. 
		/// Zero: This instance occurs in the same position in the sort order as obj. 
		/// Greater than zero: This instance follows obj in the sort order.</returns>
		/// <exception cref="ArgumentException">obj is not the same type as this instance.</exception>
		public int CompareTo(ILogOperation other)
		{
			// A null operand sorts before every operation, so this instance compares greater.
			if (other == null)
			{
				return 1;
			}

			// Ordering and equality rest only on the first DML operation's LSN, so two operations
			// with the same first record compare as equal whatever their other fields hold.
			return Lsn.CompareTo(other.Lsn);
		}

		/// <summary>
		/// Returns a value that indicates whether this operation is same as other operation.
		/// </summary>
		/// <param name="other">Other operation.</param>
		/// <returns>True if are the same, otherwise false.</returns>
		public bool Equals(ILogOperation other)
		{
			return CompareTo(other) == 0;
		}

		/// <summary>
		/// Gets the log record identifier of the first log operation in the list.
		/// </summary>
		public Lsn Lsn => FirstLsn;

		/// <summary>
		/// Gets the logRecord identifier of the previous log operation.
		/// </summary>
		public Lsn PreviousOperationLsn => DmlOperations.Count > 0 ? DmlOperations[0].PreviousOperationLsn : Lsn.Zero;

		/// <summary>
		/// Gets the transaction that contains this operation.
		/// </summary>
		public Transaction Transaction { get; }

		/// <summary>
		/// Gets the transaction identifier.
		/// </summary>
		public TransactionId TransId => Transaction.Id;

		/// <summary>
		/// Performs the Visitor pattern.
		/// </summary>
		/// <param name="visitor">Visitor</param>
		/// <returns>result</returns>
		public virtual object Accept(ILogOperationVisitor visitor)
		{
			return AcceptVisitorForDdlHierarchy(this, visitor);
		}

		/// <summary>
		/// Determines whether the specified Object and the current object are equal.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>True if the specified Object is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			var other = obj as DdlLogOperation;

			if (other == null)
			{
				return false;
			}

			return CompareTo(other) == 0;
		}

		/// <summary>
		/// The hash function.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// Equality is by LSN but the hash is by reference, so equal operations can hash
			// differently; keep this in mind before using them as dictionary or set keys.
			return base.GetHashCode();
		}

		/// <summary>
		/// Specifies whether two DdlLogOperation objects are equal
		/// </summary>
		/// <param name="operation1">The operation on the left-hand</param>
		/// <param name="operation2">The operation on the right-hand</param>
		/// <returns>true if equal; otherwise, false.</returns>
		public static bool operator ==(DdlLogOperation operation1, DdlLogOperation operation2)
		{
			// Covers both operands null, and the same instance on both sides.
			if (ReferenceEquals(operation1, operation2))
			{
				return true;
			}
			// A null left operand throws, so comparing a variable against null with == only works
			// when the variable is the right operand or both are null.
			if (ReferenceEquals(operation1, null))
			{
				throw new ArgumentNullException(nameof(operation1));
			}
			return operation1.Equals(operation2);
		}

		/// <summary>
		/// Determines whether the specified Object is greater than a second Object.
		/// </summary>
		/// <param name="operation1">The first object to compare</param>
		/// <param name="operation2">The second object to compare.</param>
		/// <returns>True if the first object is greater than the second; otherwise, false.</returns>
		public static bool operator >(DdlLogOperation operation1, DdlLogOperation operation2)
		{
			// This uses the overloaded ==, which throws on a null left operand before this check
			// can return.
			if (operation1 == null)
			{
				throw new ArgumentNullException(nameof(operation1));
			}
			return operation1.CompareTo(operation2) > 0;
		}

		/// <summary>
		/// Compares two objects and checks whether they are not equal.
		/// </summary>
		/// <param name="operation1">The first object to compare</param>
		/// <param name="operation2">The second object to compare.</param>
		/// <returns>True if the first object is not equal to the second; otherwise, false.</returns>
		/// <remarks>Throws an exception if the first element is null.</remarks>
		public static bool operator !=(DdlLogOperation operation1, DdlLogOperation operation2)
		{
			// Inherits the == rule: a null left operand with a non-null right operand throws.
			return !(operation1 == operation2);
		}

		/// <summary>
		/// Determines whether the specified Object is less than a second Object.
		/// </summary>
		/// <param name="operation1">The first object to compare</param>
		/// <param name="operation2">The second object to compare.</param>
		/// <returns>True if the first object is less than the second object; otherwise, false.</returns>
		public static bool operator <(DdlLogOperation operation1, DdlLogOperation operation2)
		{
			// As in the > operator, the overloaded == throws before this branch is reached when
			// the operand is null.
			if (operation1 == null)
			{
				throw new ArgumentNullException(nameof(operation1));
			}
			return operation1.CompareTo(operation2) < 0;
		}

		/// <summary>
		/// Performs the Visitor pattern for DDL log operations.
		/// </summary>
		/// <param name="operation">Operation.</param>
		/// <param name="visitor">Visitor.</param>
		/// <typeparam name="TVisitedType">Type visited.</typeparam>
		/// <returns>Object.</returns>
		protected static object AcceptVisitorForDdlHierarchy<TVisitedType>(TVisitedType operation, ILogOperationVisitor visitor) where TVisitedType : DdlLogOperation
		{
			// First tries the visitor's overload for the most derived type; otherwise it falls
			// back to the DdlLogOperation overload.
			if (VisitorPatternHelper.ImplementsVisitation<ILogOperation, TVisitedType, object>(operation, visitor))
			{
				return VisitorPatternHelper.AcceptVisitor<ILogOperation, TVisitedType, object>(operation, visitor);
			}

			object retVal;

			var visited = operation;

			if (VisitorPatternHelper.ImplementsVisitation<ILogOperation, TVisitedType, object>(visited, visitor))
			{
				retVal = VisitorPatternHelper.AcceptVisitor<ILogOperation, TVisitedType, object>(visited, visitor);
			}
			else
			{
				// Fallback so a visitor that only handles the base DDL type still receives
				// subclass instances.
				retVal = VisitorPatternHelper.AcceptVisitor<ILogOperation, DdlLogOperation, object>(operation, visitor);
			}

			return retVal;
		}

		/// <summary>
		/// Wraps a single DML operation in an internal marker operation whose LSN is that DML
		/// operation's LSN.
		/// </summary>
		internal static DdlLogOperation CreateInternalOperation(DmlLogOperation dmlOperation)
		{
			return new DdlLogOperation(dmlOperation.Transaction) { DmlOperations = { dmlOperation }, IsInternalOperation = true };
		}

		/// <summary>
		/// Joins another DDL operation by linking through its main DML operation; on success its
		/// remaining DML operations are appended, while its main operation was already added by the
		/// DML overload.
		/// </summary>
		internal bool TryJoin(DdlLogOperation operation, SplitByDdlCommandHelper helper)
		{
			// An operation without a main DML operation is never joined.
			if (operation.MainOperation != null)
			{
				if (TryJoin(operation.MainOperation, helper))
				{
					foreach (var dmlOp in operation.DmlOperations)
					{
						// Skips the main operation so it is not added twice.
						if (dmlOp != operation.MainOperation)
						{
							DmlOperations.Add(dmlOp);
						}
					}
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Tries each held DML operation as a partner, ordering the pair by LSN so the helper
		/// always receives the earlier operation on the left; the first allowed pairing adds the
		/// operation and stops.
		/// </summary>
		internal bool TryJoin(DmlLogOperation operation, SplitByDdlCommandHelper helper)
		{
			foreach (var dmlOp in DmlOperations)
			{
				DmlLogOperation left, right;
				bool leftIsMain;

				// When LSNs are equal the existing operation is placed on the left and is expected
				// to be the main one.
				if (DmlLogOperationComparerByLsn.Instance.Compare(operation, dmlOp) < 0)
				{
					left = operation;
					right = dmlOp;
					leftIsMain = false;
				}
				else
				{
					left = dmlOp;
					right = operation;
					leftIsMain = true;
				}

				if (helper.AllowedJoinOperations(left, right, out var assignedAsMain))
				{
					//We want to check that the correct main operation is determined.
					if (assignedAsMain == leftIsMain || MainOperation == dmlOp)
					{
						// A lower LSN than the first member goes to the front, so FirstLsn stays the lowest.
						if (DmlLogOperationComparerByLsn.Instance.Compare(operation, DmlOperations[0]) < 0)
						{
							DmlOperations.Insert(0, operation);
						}
						else
						{
							DmlOperations.Add(operation);
						}
						SetMainOperation(left, right, assignedAsMain);
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Sets the main operation on the first join; afterwards it only moves when the current
		/// main operation is the one the helper marked as dependent in this pair.
		/// </summary>
		private void SetMainOperation(DmlLogOperation leftOperation, DmlLogOperation rightOperation, bool leftIsMain)
		{
			if (MainOperation == null)
			{
				MainOperation = leftIsMain ? leftOperation : rightOperation;
				return;
			}

			if (leftIsMain)
			{
				if (MainOperation == rightOperation)
				{
					MainOperation = leftOperation;
				}
			}
			else
			{
				if (MainOperation == leftOperation)
				{
					MainOperation = rightOperation;
				}
			}
		}
	}
}
