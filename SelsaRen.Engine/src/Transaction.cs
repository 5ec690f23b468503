/*
 * Holds one transaction's metadata and reads its operations on demand from the log source it was
 * built with. Enumeration asks that source for a sequential reader bounded by BeginLsn and EndLsn,
 * forward or reverse, and yields only operations whose TransId matches Id. The filtered form runs
 * the forward enumeration through an ILogOperationFilter. Equality, hashing and ordering use Id
 * alone. The source is left out of serialization, so a deserialized instance has a null Source and
 * cannot enumerate operations. BlobData is a separate holder for a blob's id, data stream and
 * table.
 */
using SelsaRen.Common;
using System;
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    [Serializable]
    public sealed class Transaction :
        IEnumerable<ILogOperation>,
        IEquatable<Transaction>, IComparable<Transaction>, IComparable

    {
        [NonSerialized]
        private ILogOperationSource m_source;

        public Lsn BeginLsn { get; }
        public DateTime? BeginTime { get; }
        public string Description { get; }
        public TimeSpan? Duration
        {
            get
            {
                // Null unless both times are known; a begin at 10:00:00 and an end at 10:00:05
                // give five seconds.
                if (EndTime.HasValue && BeginTime.HasValue)
                    return EndTime - BeginTime;

                return null;
            }
        }

        public Lsn EndLsn { get; }
        public DateTime? EndTime { get; }
        public TransactionId Id { get; }
        public DateTime? LogOnTime { get; }
        public ILogOperationSource Source
        {
            get { return this.m_source; }
        }
        public short Spid { get; }
        public TransactionState State { get; }
        public TransactionType Type { get; }
        public string UserIdSid { get; }
        public bool UserIsKnown { get; }
        public string UserName { get; }

        public Transaction(ILogOperationSource source, TransactionId id,
            TransactionState state, TransactionType type,
            DateTime? beginTime, DateTime? endTime,
            string userName, bool userIsKnown, short spid, string description,
            DateTime? logOnTime, string userIdSid,
            Lsn beginLsn, Lsn endLsn)
        {
            this.m_source = source;
            this.Id = id;
            this.State = state;
            this.Type = type;
            this.BeginTime = beginTime;
            this.EndTime = endTime;
            this.UserName = userName;
            this.UserIsKnown = userIsKnown;
            this.Spid = spid;
            this.Description = description;
            this.LogOnTime = logOnTime;
            this.UserIdSid = userIdSid;
            this.BeginLsn = beginLsn;
            this.EndLsn = endLsn;
        }

        public int CompareTo(object other)
        {
            return this.CompareTo(other as Transaction);
        }

        public int CompareTo(Transaction other)
        {
            // Any Transaction sorts after null, and CompareTo(object) passes a non-Transaction
            // through as null, so it also compares greater.
            if ((object)other == null)
                return 1;

            // Ordering follows TransactionId order: HighId first, then LowId.
            return this.Id.CompareTo(other.Id);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<ILogOperation> GetEnumerator()
        {
            // enumerate
            foreach (ILogOperation operation in this.m_source.CreateSequentialReader(
                LogReadingHint.ForwardDirection, this.BeginLsn, this.EndLsn))
            {
                // The reader covers the whole Lsn range, which may include operations of other
                // transactions, so only those with this Id are yielded; null entries from the
                // reader are skipped.
                if (operation != null && operation.TransId == this.Id)
                    yield return operation;
            }
        }

        public bool Equals(Transaction other)
        {
            // Two instances with the same id are equal even if their sources or other metadata
            // differ.
            return this.CompareTo(other) == 0;
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Transaction);
        }

        /// <summary>
        /// Runs the forward enumeration and yields only the operations that the filter's Passes
        /// accepts. As an iterator, it starts reading only on the first MoveNext. The inner
        /// enumerator is disposed when enumeration ends or when the caller disposes this one.
        /// </summary>
        public IEnumerator<ILogOperation> GetFilteredEnumerator(ILogOperationFilter filter)
        {
            // execute
            using (IEnumerator<ILogOperation> enumerator = this.GetEnumerator())
            {
                // enumerate
                while (enumerator.MoveNext())
                {
                    ILogOperation operation = enumerator.Current;
                    if (filter.Passes(operation))
                        yield return operation;
                }
            }
        }

        public IEnumerable<ILogOperation> GetFilteredOperations(ILogOperationFilter filter)
        {
            // Wraps the lazy enumerator so it can be used in foreach. The wrapper hands out the
            // same enumerator each time, so the result can be walked only once.
            return new EnumeratorToEnumerable<ILogOperation>(this.GetFilteredEnumerator(filter));
        }

        public override int GetHashCode()
        {
            // Matches Equals, which compares only Id.
            return this.Id.GetHashCode();
        }

        public IEnumerator<ILogOperation> GetReversedEnumerator()
        {
            // enumerate
            foreach (ILogOperation operation in this.m_source.CreateSequentialReader(
                LogReadingHint.ReverseDirection, this.EndLsn, this.BeginLsn))
            {
                // Reverse reading passes EndLsn as the first limit and BeginLsn as the second; as
                // in forward order, only this transaction's non-null operations are yielded.
                if (operation != null && operation.TransId == this.Id)
                    yield return operation;
            }
        }

        public IEnumerable<ILogOperation> GetReversedOperations()
        {
            // The same single-use wrapper as GetFilteredOperations, over the reverse enumeration.
            return new EnumeratorToEnumerable<ILogOperation>(this.GetReversedEnumerator());
        }

        public static bool operator ==(Transaction first, Transaction second)
        {
            return ReferenceComparisonHelper.OperatorEqual(first, second);
        }

        public static bool operator >(Transaction first, Transaction second)
        {
            return ReferenceComparisonHelper.OperatorGreaterThan(first, second);
        }

        public static bool operator >=(Transaction first, Transaction second)
        {
            return ReferenceComparisonHelper.OperatorGreaterThanOrEqualTo(first, second);
        }

        public static bool operator !=(Transaction first, Transaction second)
        {
            return ReferenceComparisonHelper.OperatorNotEqual(first, second);
        }

        public static bool operator <(Transaction first, Transaction second)
        {
            return ReferenceComparisonHelper.OperatorLessThan(first, second);
        }

        public static bool operator <=(Transaction first, Transaction second)
        {
            return ReferenceComparisonHelper.OperatorLessThanOrEqualTo(first, second);
        }
    }

    /// <summary>
    /// Pairs a blob's id with its data stream and its table; all three are fixed at construction.
    /// </summary>
    public sealed class BlobData
    {
        public uint Id { get; }
        public BinaryStream Stream { get; }
        public ITable Table { get; }

        public BlobData(BinaryStream blobStream, uint blobId, ITable table)
        {
            this.Stream = blobStream;
            this.Id = blobId;
            this.Table = table;
        }
    }
}
