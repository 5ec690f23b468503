using System;
using System.Reflection;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    /// <summary>A column of a table as the log knows it: id, name, type and its declaration, key membership.</summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public sealed class Column : IColumn
    {
        internal Column(int id, string name, DatabaseFieldType type, string fullTypeDeclaration, string sqlServerTypeDeclaration,
            int length, int precision, int scale, bool isNullable, bool isIdentity, bool isComputed,
            bool isPartOfPrimaryKey, bool isPartOfClusteredIndex, int collationId, string collationName, int userTypeId,
            int tableOwnerId)
        {
            TableOwnerId = tableOwnerId;
            Id = id;
            Name = name;
            Type = type;
            FullTypeDeclaration = fullTypeDeclaration;
            SqlServerTypeDeclaration = sqlServerTypeDeclaration ?? fullTypeDeclaration;
            Length = length;
            Precision = precision;
            Scale = scale;
            IsNullable = isNullable;
            IsIdentity = isIdentity;
            IsComputed = isComputed;
            IsPartOfPrimaryKey = isPartOfPrimaryKey;
            IsPartOfClusteredIndex = isPartOfClusteredIndex;
            CollationId = collationId;
            CollationName = collationName;
            UserTypeId = userTypeId;
        }

        public int Id { get; }
        public string Name { get; }
        public DatabaseFieldType Type { get; }
        /// <summary>The system type id of the column's physical type.</summary>
        public int TypeId { get { return (int)Type; } }
        public int UserTypeId { get; }
        public int Length { get; }
        public int MinLength { get { return 0; } }
        public int Precision { get; }
        public int Scale { get; }
        public int CollationId { get; }
        public string CollationName { get; }
        /// <summary>The physical type as SQL declares it, e.g. nvarchar(50) or decimal(10,2).</summary>
        public string FullTypeDeclaration { get; }
        /// <summary>The type as the table declares it: a user type's name, else FullTypeDeclaration.</summary>
        public string SqlServerTypeDeclaration { get; }
        public bool IsNullable { get; }
        public bool IsIdentity { get; }
        public bool IsComputed { get; }
        public bool IsFileStream { get { return Type == DatabaseFieldType.FileStream; } }
        public bool IsPartOfPrimaryKey { get; }
        public bool IsPartOfClusteredIndex { get; }
        /// <summary>The id of the table the column belongs to.</summary>
        public int TableOwnerId { get; }

        /// <summary>True for the types that SQL Server 2005 brought in for large values (the (max) types and xml),
        /// which keep a short value in the row and the rest outside it.</summary>
        public static bool IsNewBlobType(DatabaseFieldType type)
        {
            return type == DatabaseFieldType.VarChar || type == DatabaseFieldType.NVarChar
                || type == DatabaseFieldType.VarBinary || type == DatabaseFieldType.Xml;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
