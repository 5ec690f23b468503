using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    /// <summary>A row of a table: its fields by column id or column name.</summary>
    public interface IRow : IEnumerable<IField>
    {
        int Count { get; }
        SortedDictionary<int, IField>.ValueCollection Fields { get; }
        SortedDictionary<int, IField>.KeyCollection ColumnIds { get; }
        bool IsValid { get; }
        IField this[int columnId] { get; }
        IField this[string columnName] { get; }
        ushort SlotId { get; }
        ITable Table { get; }
    }
}
