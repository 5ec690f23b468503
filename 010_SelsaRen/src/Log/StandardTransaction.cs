using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SelsaRen.Common;
using SelsaRen.Engine;
using SelsaRen.Log.Low;

namespace SelsaRen.Log
{
	/// <summary>
	/// A transaction in a log.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public sealed class Transaction : IEnumerable<ILogOperation>, IEquatable<Transaction>, IComparable<Transaction>, IComparable
	{
		private bool m_userIsKnown;
		private DateTime? m_beginTime;
		private DateTime? m_endTime;
		private DateTime? m_logOnTime;
		/// <summary>
		/// The source is not serialized, so after deserialization it is null and enumerating
		/// operations throws.
		/// </summary>
		[NonSerialized]
		private ILogOperationSource m_source;
		private Int16 m_spid;
		private Lsn m_beginLsn;
		private Lsn m_endLsn;
		private string m_userName;
		private string m_description;
		private string m_userIdSid;
		private TransactionId m_id;
		private TransactionState m_state;
		private TransactionType m_type;

		/// <summary>
		/// Construct a new instance.
		/// </summary>
		public Transaction(
			ILogOperationSource source, TransactionId id, TransactionState state, TransactionType type,
			DateTime? beginTime, DateTime? endTime, string userName, bool userIsKnown, Int16 spid, string description,
			DateTime? logOnTime, string userIdSid, Lsn beginLsn, Lsn endLsn)
		{
			m_source = source;
			m_id = id;
			m_state = state;
			m_type = type;
			m_beginTime = beginTime;
			m_endTime = endTime;
			m_userName = userName;
			m_userIsKnown = userIsKnown;
			m_spid = spid;
			m_description = description;
			m_logOnTime = logOnTime;
			m_userIdSid = userIdSid;
			m_beginLsn = beginLsn;
			m_endLsn = endLsn;
		}


		#region IEnumerable<ILogOperation> Members

		/// <summary>
		/// Returns an enumerator which visits all the operations in the transaction in the default order.
		/// </summary>
		/// <returns>An enumerator instance.</returns>
		public IEnumerator<ILogOperation> GetEnumerator()
		{
			// The reader covers every operation in the LSN range, including those of other
			// transactions running at the same time, so operations are matched by transaction id
			// and nulls are skipped.
			foreach (ILogOperation operation in
				m_source.CreateSequentialReader(LogReadingHint.ForwardDirection, m_beginLsn, m_endLsn))
			{
				if (operation != null && operation.TransId == Id)
					yield return operation;
			}
		}

		/// <summary>
		/// Returns an enumerator which visits all transaction operations in the default order and which pass
		/// the filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>An enumerator instance.</returns>
		public IEnumerator<ILogOperation> GetFilteredEnumerator(ILogOperationFilter filter)
		{
			// filter must not be null; each operation of the transaction is tested one at a time
			// in forward order.
			foreach (ILogOperation operation in this)
			{
				if (filter.Passes(operation))
					yield return operation;
			}
		}

		/// <summary>
		/// Returns an enumerable which visits all transaction operations in the default order and which pass
		/// the filter.
		/// </summary>
		/// <param name="filter">The filter.</param>
		/// <returns>An enumerable instance.</returns>
		public IEnumerable<ILogOperation> GetFilteredOperations(ILogOperationFilter filter)
		{
			// The returned enumerable wraps a single enumerator, so it can be iterated only once.
			return new EnumeratorToEnumerable<ILogOperation>(GetFilteredEnumerator(filter));
		}

		/// <summary>
		/// Returns an enumerator which visits all the operations in the transaction in the reverse order.
		/// </summary>
		/// <returns>An enumerator instance.</returns>
		public IEnumerator<ILogOperation> GetReversedEnumerator()
		{
			foreach (ILogOperation operation in
				m_source.CreateSequentialReader(LogReadingHint.ReverseDirection, m_endLsn, m_beginLsn))
			{
				if (operation != null && operation.TransId == Id)
					yield return operation;
			}
		}

		/// <summary>
		/// Returns an enumerable which visits all the operations in the transaction in the reverse order.
		/// </summary>
		public IEnumerable<ILogOperation> GetReversedOperations()
		{
			return new EnumeratorToEnumerable<ILogOperation>(GetReversedEnumerator());
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Indicates if the user who is recorded as the author of the transaction (<see cref="Transaction.UserName"/>) was
		/// an actual user or a deduced value.
		/// </summary>
		/// <remarks>
		/// In some cases the user is deduced from permission information or from the database file name. This is,
		/// however, only a deduction and should not be viewed as the authentic truth. In other cases when the truth is
		/// available  <see cref="Transaction.UserName"/> returns the actual user. To differentiate between the two cases use
		/// <see cref="UserIsKnown"/>.
		/// </remarks>
		public bool UserIsKnown
		{
			get
			{
				return m_userIsKnown;
			}
		}


		/// <summary>
		/// The time when the transaction started.
		/// </summary>
		public DateTime? BeginTime
		{
			get
			{
				return m_beginTime;
			}
		}

		/// <summary>
		/// The time when the transaction finished, committed or otherwise.
		/// </summary>
		public DateTime? EndTime
		{
			get
			{
				return m_endTime;
			}
		}

		/// <summary>
		/// The time when the user logged on.
		/// </summary>
		public DateTime? LogOnTime
		{
			get
			{
				return m_logOnTime;
			}
		}


		/// <summary>
		/// The source of the transaction which in particular defines, indirectly, ownership rights.
		/// </summary>
		public ILogOperationSource Source
		{
			get
			{
				return m_source;
			}
		}

		/// <summary>
		/// Session identifier for a logged-in user whose activity we are following.
		/// </summary>
		public Int16 Spid
		{
			get
			{
				return m_spid;
			}
		}

		/// <summary>
		/// The LSN of the first operation in the transaction. May be null if the transaction was not fully recorded.
		/// </summary>
		public Lsn BeginLsn
		{
			get
			{
				return m_beginLsn;
			}
		}

		/// <summary>
		/// The LSN of the last operation in the transaction. May be null if the transaction was still active at the log
		/// end or if it was not fully recorded.
		/// </summary>
		public Lsn EndLsn
		{
			get
			{
				return m_endLsn;
			}
		}

		/// <summary>
		/// Description, in plain text.
		/// </summary>
		public string Description
		{
			get
			{
				return m_description;
			}
		}

		/// <summary>
		/// The transaction user's id as an SID.
		/// </summary>
		public string UserIdSid
		{
			get
			{
				return m_userIdSid;
			}
		}

		/// <summary>
		/// The transaction username.
		/// </summary>
		public string UserName
		{
			get
			{
				return m_userName;
			}
		}


		/// <summary>
		/// The time spanning from transaction begin to end. May be null if one or both times are unknown.
		/// </summary>
		public TimeSpan? Duration
		{
			get
			{
				// For example, a begin of 10:00:00 and an end of 10:00:05 give five seconds; if
				// either time is missing the result is null.
				if (EndTime == null || BeginTime == null)
					return null;
				DateTime? endTime = EndTime;
				DateTime? beginTime = BeginTime;
				if (endTime != null && beginTime != null)
					return endTime.Value - beginTime.Value;
				return null;
			}
		}

		/// <summary>
		/// Unique id of this transaction, which can be interpreted in the form [highPart:lowPart].
		/// </summary>
		public TransactionId Id
		{
			get
			{
				return m_id;
			}
		}

		/// <summary>
		/// The state the transaction was in when the log file was written.
		/// </summary>
		public TransactionState State
		{
			get
			{
				return m_state;
			}
		}

		/// <summary>
		/// The type of the transaction.
		/// </summary>
		public TransactionType Type
		{
			get
			{
				return m_type;
			}
		}

		#region IComparable<Transaction> Members

		/// <summary>
		/// Lexicographically compare this transaction with another transaction from the same source. Transactions are
		/// compared by their id.
		/// </summary>
		/// <param name="other">The transaction to compare to.</param>
		/// <returns>
		/// -1, if this transaction is "less than" the other transaction; 0, if this transaction is "equal to" the other
		/// transaction; 1, if this transaction is "greater than" the other transaction. Any <code>null</code> value is
		/// considered "less than" to any non-<code>null</code> value.
		/// </returns>
		public int CompareTo(Transaction other)
		{
			// A null other counts as less than this instance, so the result is 1.
			if (other == null)
				return 1;

			// Ordering uses only the id, so transactions from different sources with the same id
			// compare as 0 even though Equals returns false for them.
			return m_id.CompareTo(other.m_id);
		}
		#endregion

		#region IComparable Members

		/// <summary>
		/// Lexicographically compare this value with another value.
		/// </summary>
		/// <param name="other">The object value to compare to, should be a Transaction instance.</param>
		/// <returns>-1, if the this value is "less than" the other value; 0, if the this value is "equal to" the other value; 1, if
		/// the this value is "greater than" the other value. Any null value is considered "less than" to any non-null value.
		/// </returns>
		public int CompareTo(object other)
		{
			return CompareTo(other as Transaction);
		}
		#endregion

		#region Overrides of object

		/// <summary>Tests if this object is considered equal to another.</summary>
		/// <param name="other">The object to test for equality, should be a Transaction instance.</param>
		/// <returns><code>true</code> if the objects are considered equal, <code>false</code> if they are not.</returns>
		public override bool Equals(object other)
		{
			return Equals(other as Transaction);
		}

		#endregion

		#region IEquatable<Transaction> Members

		/// <summary>Tests if this transaction is considered equal to another transaction. Two transactions are considered equal
		/// if and only if they are the same instance, since identical transactions from different sources could exist.</summary>
		/// <param name="other">The transaction to test for equality.</param>
		/// <returns><code>true</code> if the values are considered equal, <code>false</code> if they are not.</returns>
		public bool Equals(Transaction other)
		{
			// Equality is by identity, but the hash code comes from the id, so two equal instances
			// always share a hash code.
			return ReferenceEquals(this, other);
		}

		#endregion

		#region Overrides of object

		/// <summary>Gets a hash code for this transaction. It depends only on the transaction identifier and not its source.</summary>
		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}


		#endregion


		#region Operators

		/// <summary>Lexicographical less-than operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator <(Transaction first, Transaction second)
		{
			return ReferenceComparisonHelper.OperatorLessThan(first, second);
		}

		/// <summary>Lexicographical less-than-or-equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator <=(Transaction first, Transaction second)
		{
			return ReferenceComparisonHelper.OperatorLessThanOrEqualTo(first, second);
		}

		/// <summary>Identity not-equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(Transaction first, Transaction second)
		{
			return ReferenceComparisonHelper.OperatorNotEqual(first, second);
		}

		/// <summary>Identity equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(Transaction first, Transaction second)
		{
			return ReferenceComparisonHelper.OperatorEqual(first, second);
		}

		/// <summary>Lexicographical greater-than-or-equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator >=(Transaction first, Transaction second)
		{
			return ReferenceComparisonHelper.OperatorGreaterThanOrEqualTo(first, second);
		}

		/// <summary>Lexicographical greater-than operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator >(Transaction first, Transaction second)
		{
			return ReferenceComparisonHelper.OperatorGreaterThan(first, second);
		}
		#endregion
	}

	/// <summary>
	/// A transaction identifier that at the same time serves as a Fully Qualified Id for a transaction. Transaction ids
	/// should not be confused with numeric identifiers for database objects.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public struct TransactionId : IEquatable<TransactionId>, IComparable<TransactionId>, IComparable
	{
		private const int THIS_IS_LESS_THAN_OTHER_RETURN_VALUE = -1;
		private const int THIS_IS_EQUAL_TO_OTHER_RETURN_VALUE = 0;
		private const int THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE = 1;

		/// <summary>Construct a new instance from the high and low parts.</summary>
		/// <param name="highId">The high part.</param>
		/// <param name="lowId">The low part.</param>
		public TransactionId(UInt16 highId, UInt32 lowId)
		{
			m_highId = highId;
			m_lowId = lowId;
		}

		/// <summary>Gets a special zero instance.</summary>
		public static TransactionId Zero
		{
			get
			{
				return new TransactionId(0, 0);
			}
		}

		/// <summary>Gets a code indicating whether the instance is the special zero instance.
		/// </summary>
		public bool IsZero
		{
			get
			{
				return m_lowId == 0 && m_highId == 0;
			}
		}


		/// <summary>The high part.</summary>
		public UInt16 HighId
		{
			get
			{
				return m_highId;
			}
		}

		/// <summary>The low part.</summary>
		public UInt32 LowId
		{
			get
			{
				return m_lowId;
			}
		}


		#region Overrides of System.Object

		/// <summary>Gets a hash code for this transaction id value.</summary>
		public override int GetHashCode()
		{
			int hashCode = 0;

			Hasher.Combine(ref hashCode, m_lowId);
			Hasher.Combine(ref hashCode, m_highId);

			return hashCode;
		}

		#endregion

		#region IComparable<TransactionId> Members

		/// <summary>Lexicographically compare this value with another value.</summary>
		/// <param name="other">The value to compare to.</param>
		/// <returns><see cref="THIS_IS_LESS_THAN_OTHER_RETURN_VALUE"/> if this value is "less than" the other value;
		///          <see cref="THIS_IS_EQUAL_TO_OTHER_RETURN_VALUE"/> if this value is "equal to" the other value;
		///          <see cref="THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE"/> if this value is "greater than" the other
		///          value.
		/// </returns>
		public int CompareTo(TransactionId other)
		{
			// The high part is compared first, so 0001:00000000 is greater than 0000:FFFFFFFF.
			if(m_highId < other.m_highId)
				return THIS_IS_LESS_THAN_OTHER_RETURN_VALUE;

			if(m_highId > other.m_highId)
				return THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE;

			if(m_lowId < other.m_lowId)
				return THIS_IS_LESS_THAN_OTHER_RETURN_VALUE;

			if(m_lowId > other.m_lowId)
				return THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE;

			return THIS_IS_EQUAL_TO_OTHER_RETURN_VALUE;
		}
		#endregion

		#region Overrides of System.ValueType
		/// <summary>Tests if this value is considered equal to another value.</summary>
		/// <param name="other">The object value to test for equality, should be a TransactionId instance.</param>
		/// <returns><code>true</code> if this value is considered equal to the other value, <code>false</code> otherwise.</returns>
		public override bool Equals(object other)
		{
			return ValueComparisonHelper.Equals<TransactionId>(this, other);
		}
		#endregion

		#region IComparable Members

		/// <summary>Lexicographically compare this value with another value.</summary>
		/// <param name="other">The object value to compare to, should be a TransactionId instance.</param>
		/// <returns><see cref="THIS_IS_LESS_THAN_OTHER_RETURN_VALUE"/> if this value is "less than" the other value;
		///          <see cref="THIS_IS_EQUAL_TO_OTHER_RETURN_VALUE"/> if this value is "equal to" the other value;
		///          <see cref="THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE"/> if this value is "greater than" the other
		///          value. Any <code>null</code> value is considered "less than" to any non-<code>null</code> value.
		/// </returns>
		public int CompareTo(object other)
		{
			return ValueComparisonHelper.CompareTo(this, other);
		}
		#endregion

		#region IEquatable<TransactionId> Members

		/// <summary>Tests if this value is considered equal to another value.</summary>
		/// <param name="other">The value to test for equality.</param>
		/// <returns><code>true</code> if this value is considered equal to the other value, <code>false</code> otherwise.</returns>
		public bool Equals(TransactionId other)
		{
			return m_highId == other.m_highId && m_lowId == other.m_lowId;
		}

		#endregion

		#region ToString() overriden function

		/// <summary>
		/// Implements ToString() overriden function for <see cref="Object"/>
		/// </summary>
		/// <returns><see cref="System.String"/> instance containing a fully qualified name of type <see cref="TransactionId"/></returns>
		public override string ToString()
		{
			// The high part prints as four hex digits and the low part as eight, so id (1, 255)
			// prints as 0001:000000FF.
			return String.Format(CultureInfo.InvariantCulture, TRANSACTION_ID_FORMAT, m_highId, m_lowId);
		}

		#endregion

		#region Overloaded Operators

		/// <summary>Lexicographical less-than operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator <(TransactionId first, TransactionId second)
		{
			return ValueComparisonHelper.OperatorLessThan(first, second);
		}

		/// <summary>Lexicographical less-than-or-equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator <=(TransactionId first, TransactionId second)
		{
			return ValueComparisonHelper.OperatorLessThanOrEqualTo(first, second);
		}

		/// <summary>Lexicographical not-equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(TransactionId first, TransactionId second)
		{
			return !(first == second);
		}

		/// <summary>Lexicographical equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(TransactionId first, TransactionId second)
		{
			return first.Equals(second);
		}

		/// <summary>Lexicographical greater-than-or-equal-to operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator >=(TransactionId first, TransactionId second)
		{
			return ValueComparisonHelper.OperatorGreaterThanOrEqualTo(first, second);
		}

		/// <summary>Lexicographical greater-than operator.</summary>
		/// <param name="first">The first value.</param>
		/// <param name="second">The second value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator >(TransactionId first, TransactionId second)
		{
			return ValueComparisonHelper.OperatorGreaterThan(first, second);
		}
		#endregion

		private ushort m_highId;
		private uint m_lowId;

		/// <summary>
		/// The widths match the ranges of ushort and uint, so every value prints with a fixed
		/// length.
		/// </summary>
		private const string TRANSACTION_ID_FORMAT = "{0:X4}:{1:X8}";
	}
}
