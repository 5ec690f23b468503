/*
 * Declares a table's identity, its names and structural flags, and its columns reachable by column
 * id.
 */
using System.Collections.Generic;

namespace SelsaRen.Engine
{
    /// <summary>A table's metadata: names, flags and columns by column id.</summary>
    public interface ITable
    {
        int Id { get; }
        string FullName { get; }
        string Name { get; }
        string SchemaName { get; }
        bool IsKnown { get; }
        bool IsSystemTable { get; }
        bool HasClusteredIndex { get; }
        bool HasPrimaryKey { get; }
        bool HasIdentityColumn { get; }
        /// <summary>
        /// These are live views of a dictionary keyed by column id, so their order is not promised
        /// to follow the ids.
        /// </summary>
        Dictionary<int, IColumn>.ValueCollection Columns { get; }
        Dictionary<int, IColumn>.KeyCollection ColumnIds { get; }
        IColumn this[int columnId] { get; }
    }
}
