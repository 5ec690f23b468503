using System;
using System.IO;

namespace SelsaRen.Engine
{
    /// <summary>A read-only stream over a field's binary value that can hand out independent copies of itself and
    /// compares by content.</summary>
    public abstract class BinaryStream : Stream, IEquatable<BinaryStream>, IComparable<BinaryStream>, IComparable
    {
        /// <summary>A new stream over the same bytes, positioned at the start; the caller disposes it.</summary>
        public abstract BinaryStream CreateFreshCloneStream();

        public abstract bool Equals(BinaryStream other);

        public abstract int CompareTo(BinaryStream other);

        public abstract int CompareTo(object other);
    }
}
