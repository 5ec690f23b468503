using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine
{
    /// <summary>Which side a synchronization script changes.</summary>
    public enum ComparisonDirection
    {
        /// <summary>Make database B like database A.</summary>
        SelsaRenSynchronizationFromDbAtoDbB,
        /// <summary>Make database A like database B.</summary>
        SelsaRenSynchronizationFromDbBtoDbA
    }

    /// <summary>Whose objects are compared.</summary>
    public enum FilteringOwners
    {
        SelsaRenSynchronizationFilteringOwnersAll,
        SelsaRenSynchronizationFilteringOwnersOnlyDb
    }

    /// <summary>One side of a comparison: the catalog it reads.</summary>
    public class ProjectDatabase
    {
        public Scripting Catalog { get; set; }
    }

    /// <summary>
    /// A comparison of two catalogs (database A and database B) and the scripts that synchronize
    /// the objects chosen.
    /// </summary>
    public class CoreProject
    {
        private CoreProject()
        {
            Catalog = new Catalog(this);
        }

        /// <summary>No window is shown by a project run from a console.</summary>
        public static bool IsConsoleMode { get; set; }

        public Catalog Catalog { get; }
        public ComparisonDirection ComparisonDirection { get; set; }
        public ProjectDatabase Database1 { get; } = new ProjectDatabase();
        public ProjectDatabase Database2 { get; } = new ProjectDatabase();
        public global::SelsaRen.Diff.Engine.Options.Options Options { get; } = new global::SelsaRen.Diff.Engine.Options.Options();
        public int Server1Version { get; set; }
        public int Server2Version { get; set; }

        public static CoreProject NewProject()
        {
            return new CoreProject();
        }
    }
}
