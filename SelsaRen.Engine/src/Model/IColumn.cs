/*
 * Declares the read-only metadata that describes one table column: its id and name, its SQL type
 * with length, precision, scale and collation, and flags for computed, filestream and key
 * membership.
 */
namespace SelsaRen.Engine
{
    /// <summary>A column's metadata.</summary>
    public interface IColumn
    {
        int Id { get; }
        string Name { get; }
        DatabaseFieldType Type { get; }
        int TypeId { get; }
        int UserTypeId { get; }
        int Length { get; }
        int MinLength { get; }
        int Precision { get; }
        int Scale { get; }
        int CollationId { get; }
        string CollationName { get; }
        string FullTypeDeclaration { get; }
        bool IsComputed { get; }
        bool IsFileStream { get; }
        bool IsPartOfClusteredIndex { get; }
        bool IsPartOfPrimaryKey { get; }
        int TableOwnerId { get; }
    }
}
