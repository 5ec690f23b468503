/*
 * Identifies one row to pull into a filtered copy by table name, key value and column type, with a
 * hash cached at construction so it can be used as a set or dictionary key.
 */
using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.ArrayOfflineMetadata.Types
{
    internal class FilterIncident : IEquatable<FilterIncident>
    {
        private readonly ColumnType m_columnType;
        private readonly int m_hash;
#region constructors
        internal FilterIncident(string tableName, object id, ColumnType columnType)
        {
            TableName = tableName;
            Id = id;
            m_columnType = columnType;
            // Example: CombineHashCodes(1, 2) is ((1 << 5) + 1) ^ 2 = 33 ^ 2 = 35. A null
            // tableName or id throws here.
            m_hash = CombineHashCodes(CombineHashCodes(TableName.GetHashCode(), Id.GetHashCode()),
                (int)m_columnType);
        }
#endregion constructors
        public object Id { get; }
        public string TableName { get; }
        public bool Equals(FilterIncident other)
        {
            // Unequal cached hashes reject quickly; a null other has no hash and also returns
            // false.
            if (m_hash != other?.m_hash)
            {
                return false;
            }
            return TableName.Equals(other.TableName) &&
                   TypeHelper.EqualsValues(m_columnType, m_columnType, Id, m_columnType, other.Id);
        }
        private static int CombineHashCodes(int h1, int h2)
        {
            return (((h1 << 5) + h1) ^ h2);
        }
        public override int GetHashCode()
        {
            return m_hash;
        }
    }
}
