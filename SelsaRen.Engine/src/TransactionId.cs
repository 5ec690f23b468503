/*
 * Identifies a transaction by a 16-bit high part and a 32-bit low part. Equality and hashing use
 * both parts, ordering compares HighId before LowId, and ToString prints the parts as fixed-width
 * hexadecimal joined by a colon. The ordering operators and the object overloads hand off to
 * shared comparison helpers, while == and != rely on Equals(TransactionId).
 */
using SelsaRen.Common;
using System;

namespace SelsaRen.Engine
{
    [Serializable]
    public struct TransactionId :
        IEquatable<TransactionId>, IComparable<TransactionId>, IComparable
    {
        private const int THIS_IS_LESS_THAN_OTHER_RETURN_VALUE = -1;
        private const int THIS_IS_EQUAL_TO_OTHER_RETURN_VALUE = 0;
        private const int THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE = 1;
        /// <summary>
        /// Pads HighId to 4 and LowId to 8 upper-case hex digits: HighId 1 and LowId 0x2A give
        /// "0001:0000002A".
        /// </summary>
        private const string TRANSACTION_ID_FORMAT = "{0:X4}:{1:X8}";

        public static TransactionId Zero
        {
            // The same value as default(TransactionId), since both parts are zero.
            get { return new TransactionId(0, 0); }
        }

        public bool IsZero
        {
            // True for Zero and for default(TransactionId).
            get { return this.LowId == 0 && this.HighId == 0; }
        }

        public ushort HighId { get; }
        public uint LowId { get; }

        public TransactionId(ushort highId, uint lowId)
        {
            this.HighId = highId;
            this.LowId = lowId;
        }

        public static bool operator !=(TransactionId first, TransactionId second)
        {
            return !(first == second);
        }

        public static bool operator ==(TransactionId first, TransactionId second)
        {
            return first.Equals(second);
        }

        public static bool operator <(TransactionId first, TransactionId second)
        {
            return ValueComparisonHelper.OperatorLessThan(first, second);
        }

        public static bool operator <=(TransactionId first, TransactionId second)
        {
            return ValueComparisonHelper.OperatorLessThanOrEqualTo(first, second);
        }

        public static bool operator >(TransactionId first, TransactionId second)
        {
            return ValueComparisonHelper.OperatorGreaterThan(first, second);
        }

        public static bool operator >=(TransactionId first, TransactionId second)
        {
            return ValueComparisonHelper.OperatorGreaterThanOrEqualTo(first, second);
        }

        public int CompareTo(TransactionId other)
        {
            // HighId decides first: (1, 0) is greater than (0, 0xFFFFFFFF) despite the smaller
            // LowId.
            if (this.HighId < other.HighId)
                return THIS_IS_LESS_THAN_OTHER_RETURN_VALUE;

            if (this.HighId > other.HighId)
                return THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE;

            if (this.LowId < other.LowId)
                return THIS_IS_LESS_THAN_OTHER_RETURN_VALUE;

            if (this.LowId > other.LowId)
                return THIS_IS_GREATER_THAN_OTHER_RETURN_VALUE;

            // Reached only when both parts match, which is exactly when Equals returns true.
            return THIS_IS_EQUAL_TO_OTHER_RETURN_VALUE;
        }

        public int CompareTo(object other)
        {
            return ValueComparisonHelper.CompareTo(this, other);
        }

        public override bool Equals(object other)
        {
            return ValueComparisonHelper.Equals(this, other);
        }

        public bool Equals(TransactionId other)
        {
            return (this.HighId == other.HighId) && (this.LowId == other.LowId);
        }

        public override int GetHashCode()
        {
            int combinedHash = 0;

            // Mixes LowId and then HighId into one value; equal ids have equal parts and so give
            // the same inputs.
            Hasher.Combine(ref combinedHash, this.LowId);
            Hasher.Combine(ref combinedHash, this.HighId);

            return combinedHash;
        }

        public override string ToString()
        {
            return string.Format(TRANSACTION_ID_FORMAT, this.HighId, this.LowId);
        }
    }
}
