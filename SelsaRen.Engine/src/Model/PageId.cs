/*
 * An immutable pair of file id and page number that compares by value and prints as zero-padded
 * hex. It has no ordering or parsing.
 */
using System;
using System.Globalization;

namespace SelsaRen.Engine
{
    /// <summary>A database page: file id and page number, written "0001:00000050".</summary>
    [Serializable]
    public struct PageId : IEquatable<PageId>
    {
        public PageId(ushort fileId, uint pageNumber)
        {
            FileId = fileId;
            PageNumber = pageNumber;
        }

        public ushort FileId { get; }
        public uint PageNumber { get; }

        public bool Equals(PageId other)
        {
            return FileId == other.FileId && PageNumber == other.PageNumber;
        }

        public override bool Equals(object other)
        {
            return other is PageId && Equals((PageId)other);
        }

        public override int GetHashCode()
        {
            // The file id is shifted into the high bits and XORed with the page number, so file 1,
            // page 0x50 hashes to 0x01000050.
            return FileId << 24 ^ (int)PageNumber;
        }

        public override string ToString()
        {
            // File 1, page 80 prints as "0001:00000050".
            return string.Format(CultureInfo.InvariantCulture, "{0:x4}:{1:x8}", FileId, PageNumber);
        }
    }
}
