/*
 * Declares one value of a row together with its column: the value as an object or as SQL text, its
 * type and size, and its bytes as a BinaryStream.
 */
using System;

namespace SelsaRen.Engine
{
    /// <summary>One value of a row: the value, its column and its binary form.</summary>
    public interface IField : IComparable, IComparable<IField>, IEquatable<IField>
    {
        object Accept(IFieldVisitor visitor);
        object GetValue();
        bool IsValid { get; }
        bool IsNull { get; }
        bool IsBlob { get; }
        string Name { get; }
        uint SizeInBytes { get; }
        string SqlServerTypeDeclaration { get; }
        string FullTypeDeclaration { get; }
        DatabaseFieldType Type { get; }
        int ColumnId { get; }
        IColumn Column { get; }
        bool IsPartOfPrimaryKey { get; }
        bool IsPartOfClusteredIndex { get; }
        BinaryStream GetBinaryStream();
        /// <summary>
        /// BeginGetBinaryStream and EndGetBinaryStream follow the .NET asynchronous pattern:
        /// EndGetBinaryStream takes the IAsyncResult that BeginGetBinaryStream returned and gives
        /// the same stream GetBinaryStream would.
        /// </summary>
        IAsyncResult BeginGetBinaryStream();
        BinaryStream EndGetBinaryStream(IAsyncResult asyncResult);
        void SetBinaryStream(BinaryStream stream);
        string GetValueAsSqlString();
    }
}
