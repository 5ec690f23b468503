/*
 * Holds the settings of one comparison as plain settable properties with no logic of their own;
 * SchemaSynchronizer reads UseDropCreateInsteadOfAlter when it chooses how to script a changed
 * object. CoreProject creates one instance per project and exposes it through a getter only, so
 * callers change the settings on that instance rather than replacing it. Every flag starts false,
 * CompareObjectsOwnedBy starts at its first member, the Load map starts empty, and
 * StructureSynchronization is created together with the object.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// How two catalogs are compared and synchronization scripts are written.
    /// </summary>
    public class Options
    {
        public bool AddOwnerCommentForParser { get; set; }
        public bool AddWithEncryption { get; set; }
        public bool Backup { get; set; }
        public bool CheckForExistence { get; set; }
        public bool CheckObjectBeforeCreate { get; set; }
        public bool CheckObjectBeforeDrop { get; set; }
        /// <summary>
        /// With no initializer this starts at the enum's zero value,
        /// SelsaRenSynchronizationFilteringOwnersAll.
        /// </summary>
        public FilteringOwners CompareObjectsOwnedBy { get; set; }
        public bool IgnoreANSIOptions { get; set; }
        public bool IgnoreAnsiPadding { get; set; }
        public bool IgnoreBoundDefaults { get; set; }
        public bool IgnoreBoundRules { get; set; }
        public bool IgnoreChecks { get; set; }
        public bool IgnoreCollations { get; set; }
        public bool IgnoreConstraintNames { get; set; }
        public bool IgnoreDefaults { get; set; }
        public bool IgnoreEnabledState { get; set; }
        public bool IgnoreExtendedProperties { get; set; }
        public bool IgnoreFileGroups { get; set; }
        public bool IgnoreFillfactor { get; set; }
        public bool IgnoreForeignKeys { get; set; }
        public bool IgnoreForeignKeysActions { get; set; }
        public bool IgnoreFullTextIndexes { get; set; }
        public bool IgnoreIdentity { get; set; }
        public bool IgnoreIdentitySeedAndIncrement { get; set; }
        public bool IgnoreIndexes { get; set; }
        public bool IgnoreIndexesName { get; set; }
        public bool IgnoreIndexFilter { get; set; }
        public bool IgnoreIndexLock { get; set; }
        public bool IgnoreIndexSortOrder { get; set; }
        public bool IgnoreIndexSpatial { get; set; }
        public bool IgnoreNotForReplication { get; set; }
        public bool IgnorePermissions { get; set; }
        public bool IgnorePrimaryKeys { get; set; }
        public bool IgnoreReformattingObjectNames { get; set; }
        public bool IgnoreReplicationTriggers { get; set; }
        public bool IgnoreSecondaryAttributes { get; set; }
        public bool IgnoreSpace { get; set; }
        public bool IgnoreStatistics { get; set; }
        public bool IgnoreUniques { get; set; }
        public bool IgnoreUserDefinedDataTypes { get; set; }
        public bool IgnoreWithNoCheck { get; set; }
        public bool IncludeDependentObjects { get; set; }
        public bool IncludeError { get; set; }
        public bool LoadCLRObjects { get; set; }
        public bool ProcessDatasourcesAsNotEmpty { get; set; }
        public bool ReloadObjectsToScripter { get; set; }
        public bool SuppressComments { get; set; }
        public bool SuppressPrintStatements { get; set; }
        public bool SuppressScriptHeader { get; set; }
        /// <summary>
        /// Read by SchemaSynchronizer.Synchronize: when true, a changed commented module that could
        /// be altered in place is dropped and created instead. Tables are still altered column by
        /// column, because the table case is tested before this flag.
        /// </summary>
        public bool UseDropCreateInsteadOfAlter { get; set; }

        /// <summary>Which object classes are loaded into the comparison catalog.</summary>
        public Dictionary<SqlObjClass, bool> Load { get; } = new Dictionary<SqlObjClass, bool>();

        /// <summary>
        /// Getter-only and created with the options, so it is never null; callers set
        /// ScriptUseForDatabase on this instance.
        /// </summary>
        public StructureSynchronizationOptions StructureSynchronization { get; } = new StructureSynchronizationOptions();
    }

    /// <summary>
    /// Its single flag starts false.
    /// </summary>
    public class StructureSynchronizationOptions
    {
        /// <summary>Start the script with USE [database].</summary>
        public bool ScriptUseForDatabase { get; set; }
    }
}
