using System;

namespace SelsaRen.Engine.Agent
{
    /// <summary>
    /// Class that represents key for LocalReader dictionary.
    /// </summary>
    internal class LocalReaderKey
    {
        public uint SqlProcessId { get; set; }
        public short DbId { get; set; }
        public short FileId { get; set; }
        public string FileName { get; set; }

        public LocalReaderKey(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            SqlProcessId = sqlProcessId;
            DbId = dbId;
            FileId = fileId;
            FileName = fileName;
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            LocalReaderKey readerKey = obj as LocalReaderKey;
            if (readerKey == null)
                return false;

            return SqlProcessId == readerKey.SqlProcessId &&
                DbId == readerKey.DbId &&
                FileId == readerKey.FileId &&
                String.Equals(FileName, readerKey.FileName, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>The System.Int32 hash code of the System.Object.</returns>
        public override int GetHashCode()
        {
            return SqlProcessId.GetHashCode() ^ DbId.GetHashCode() ^ FileId.GetHashCode() ^
                (FileName == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(FileName));
        }

    }
}
