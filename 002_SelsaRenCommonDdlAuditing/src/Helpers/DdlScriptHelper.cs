/*
 * Produces undo and redo T-SQL for a DDL log operation by comparing object definitions from two
 * scripting catalogs with a CoreProject comparison engine. GetUndoRedoScript first builds the
 * project once, then sets how enabled state is treated and reloads the catalog. It then collects
 * source/modified object pairs, resolving the log operation's object ids against both catalogs
 * through ScripterHelper lookups. Each pair goes through Synchronize. Synchronize returns an
 * sp_rename statement when the two objects differ only in name. Otherwise it marks just that
 * catalog object for comparison and synchronization and takes the generated script. Undo runs left
 * to right and redo right to left, and the per-pair scripts are concatenated onto the operation.
 */
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Log;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
namespace SelsaRen.Common.DdlAuditing.Helpers
{
    internal partial class DdlScriptHelper
    {
        /// <summary>
        /// The first catalog becomes the project's Database1, the left side of every comparison.
        /// </summary>
        private readonly Scripting.Scripting m_scripting1;
        /// <summary>
        /// The second catalog becomes the project's Database2, the right side of every comparison.
        /// </summary>
        private readonly Scripting.Scripting m_scripting2; 
        /// <summary>
        /// Created lazily by InitializeCoreProject and kept for the helper's lifetime, so options
        /// set there persist across calls.
        /// </summary>
        private CoreProject m_project;

        public DdlScriptHelper(Scripting.Scripting scripting1, Scripting.Scripting scripting2)
        {
            m_scripting1 = scripting1;
            m_scripting2 = scripting2;
        }

        #region static
        /// <summary>
        /// Looks up one object by integer id in the given scripting catalog. GetObjectPair calls it
        /// once per catalog to build a pair.
        /// </summary>
        private delegate SqlObject GetSqlObjectDelegate(int id, Scripting.Scripting scripting);

        /// <summary>
        /// Uses a status mask of 0x100.
        /// </summary>
        public static bool AreCheckConstraintTypeAndStatus(UpdateRowOperation updateRowOperation, int typeColumnId, int statusColumnId)
        {
            return AreCheckConstraintTypeAndStatus(updateRowOperation, typeColumnId, statusColumnId, 0x100); 
        }

        /// <summary>
        /// Reads the type from the after-image column typeColumnId and matches it ordinally against
        /// "C " and "F ", including the trailing space. For those types, it reports whether the
        /// masked status bits differ between the before and after images. Example: status 0x101
        /// before and 0x001 after, masked with 0x100, gives 0x100 versus 0, so the result is true.
        /// A null or empty type returns false.
        /// </summary>
        public static bool AreCheckConstraintTypeAndStatus(UpdateRowOperation updateRowOperation, int typeColumnId, int statusColumnId, int statusCheck)
        {

            bool result = false;
            string type = OfflineDataReaderHelper.GetValue(updateRowOperation.RowAfter[typeColumnId].GetValue()) as string;
            if (!string.IsNullOrEmpty(type))
            {
                if (type.Equals("C ", StringComparison.Ordinal) || type.Equals("F ", StringComparison.Ordinal))
                {
                    int statusBefore = (int)OfflineDataReaderHelper.GetValue(updateRowOperation.RowBefore[statusColumnId].GetValue());
                    int statusAfter = (int)OfflineDataReaderHelper.GetValue(updateRowOperation.RowAfter[statusColumnId].GetValue());
                    int before = statusBefore & statusCheck;
                    int after = statusAfter & statusCheck;
                    result = before != after;
                }
            }
            return result;
        }

        /// <summary>
        /// Only an update to [dbo].[sysobjects] or [sys].[sysschobjs] qualifies, and its only
        /// changed column must be "status". This relies on GetModifiedFields returning the full set
        /// of changed names.
        /// </summary>
        public static bool IsCheckConstraintOperation(DmlLogOperation operation)
        {
            var updOperation = operation as UpdateRowOperation;
            if (updOperation == null)
            {
                return false;
            }
            var isSys8 = updOperation.Table.FullName.Equals("[dbo].[sysobjects]", StringComparison.OrdinalIgnoreCase);
            var isSys9 = updOperation.Table.FullName.Equals("[sys].[sysschobjs]", StringComparison.OrdinalIgnoreCase);
            if (!isSys8 && !isSys9)
            {
                return false;
            }
            var changedFields = DdlAuditingHelper.GetModifiedFields(updOperation);
            if (changedFields.Count != 1 || !changedFields[0].Equals("status", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // The column ordinals depend on the table: type is column 3 and status column 6 in
            // sysobjects, while type is 6 and status 5 in sysschobjs.
            var typeColumnId = isSys8 ? 3 : 6;
            var statusColumnId = isSys8 ? 6 : 5; 
            return AreCheckConstraintTypeAndStatus(updOperation, typeColumnId, statusColumnId);
        }
        #endregion

        /// <summary>
        /// Returns without touching the operation when neither script is requested. Pairs are
        /// collected after the catalog reload, because reloading is what makes the objects
        /// reachable through the ScripterHelper lookups.
        /// </summary>
        internal void GetUndoRedoScript(DdlLogOperation ddlOperation, bool createUndoScript, bool createRedoScript)
        {
            if (!createUndoScript && !createRedoScript)
            {
                return;
            }
            InitializeCoreProject();
            var enableDisableTrigger = (ddlOperation.OperationType == DdlOperationTypes.EnableDisableTrigger) || IsCheckConstraintOperation(ddlOperation);

            // Enabled state is honoured only for trigger enable/disable or a qualifying
            // check-constraint status change. Otherwise it is ignored, so those differences are
            // not scripted. The value goes to the project options and to both format providers.
            m_scripting2.FormatProvider.Options.IgnoreEnabledState = m_project.Options.IgnoreEnabledState
                                              = m_scripting1.FormatProvider.Options.IgnoreEnabledState
                                              = !enableDisableTrigger;
            ((IMatchedObjectsCollection)m_project.Catalog).Reload();
            
            List<SqlObjectPair> undoSqlObj, redoSqlObj;
            CollectCompareSqlObjectPairs(ddlOperation, out undoSqlObj, out redoSqlObj, createUndoScript, createRedoScript);
            if (createUndoScript)
            {
                var undoScript = new StringBuilder();
                foreach (var sqlObjectPair in undoSqlObj)
                {
                    // Undo compares with fromSourceToDestination set to true (LeftToRight). Redo
                    // below uses false (RightToLeft).
                    var script = Synchronize(sqlObjectPair.SrcObject, sqlObjectPair.ModObject, true);
                    undoScript.Append(script);
                }
                ddlOperation.UndoScript = undoScript.ToString();
            }
            if (createRedoScript)
            {
                var redoScript = new StringBuilder();
                foreach (var sqlObjectPair in redoSqlObj)
                {
                    var script = Synchronize(sqlObjectPair.SrcObject, sqlObjectPair.ModObject, false);
                    redoScript.Append(script);
                }
                ddlOperation.RedoScript = redoScript.ToString();
            }

            // Only the two format providers are reset here; m_project.Options keeps the last value
            // until the next call overwrites it.
            m_scripting1.FormatProvider.Options.IgnoreEnabledState = false;
            m_scripting2.FormatProvider.Options.IgnoreEnabledState = false;
        }

        /// <summary>
        /// Returns an sp_rename statement when two objects are identical apart from their names,
        /// and an empty string otherwise. This applies when both are assembly columns, or when they
        /// share a class and obj1 is a SqlCommentedObject or a GUID-ref column. Null objects and
        /// equal names also yield an empty string.
        /// </summary>
        private static string GenerateRenameScript(ISqlObject obj1, ISqlObject obj2, bool fromSourceToDestination)
        {
            if (obj1 == null || obj2 == null || obj1.Name == obj2.Name)
            {
                return string.Empty;
            }
            if ((obj1.ObjectClass == SqlObjClass.ssoAssemblyColumn && obj2.ObjectClass == SqlObjClass.ssoAssemblyColumn)
                || (obj1.ObjectClass == obj2.ObjectClass
                && (obj1 is SqlCommentedObject
                || obj1.ObjectClass == SqlObjClass.ssoGUIDRefColumn)))
            {
                string scriptCore1, scriptCore2;
                var name = obj2.Name;
                // obj2 briefly takes obj1's name so both CREATE scripts can be compared text for
                // text. The finally block restores the name even if ScriptCreate throws.
                try
                {
                    obj2.Name = obj1.Name;
                    obj1.ScriptCreate(out scriptCore1);
                    obj2.ScriptCreate(out scriptCore2);
                }
                finally
                {
                    obj2.Name = name;
                }
                if (string.Equals(scriptCore1, scriptCore2))
                {
                    if (fromSourceToDestination)
                    {
                        // Single quotes are doubled so the names stay valid inside the T-SQL
                        // string literals. With this direction, obj2's qualified name is renamed
                        // to obj1's name. The other branch renames obj1 to obj2's name.
                        return string.Format(CultureInfo.InvariantCulture, "EXEC sp_rename '{0}', '{1}'{2}", obj2.QualifiedName.Replace("'", "''"), obj1.Name.Replace("'", "''"), obj1.Formater.Delimiter);
                    }
                    else
                    {
                        return string.Format(CultureInfo.InvariantCulture, "EXEC sp_rename '{0}', '{1}'{2}", obj1.QualifiedName.Replace("'", "''"), obj2.Name.Replace("'", "''"), obj1.Formater.Delimiter);
                    }
                    
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Matches only ALTER TABLE operations whose main DML operation passes the update-level
        /// check.
        /// </summary>
        private static bool IsCheckConstraintOperation(DdlLogOperation operation)
        {
            return operation.OperationType == DdlOperationTypes.AlterTable && IsCheckConstraintOperation(operation.MainOperation);
        }
        
        /// <summary>
        /// Builds the pair lists for the requested directions. Both lists are always created, so
        /// callers can iterate them even when a side was not requested.
        /// </summary>
        private void CollectCompareSqlObjectPairs(DdlLogOperation ddlOperation, out List<SqlObjectPair> undoObjs, out List<SqlObjectPair> redoObjs, bool collectUndo, bool collectRedo)
        {
            var undoSqlObjNames = new List<string>();
            undoObjs = new List<SqlObjectPair>();
            redoObjs = new List<SqlObjectPair>();

            var mainObjPairs = GetMainObjectPair(ddlOperation);
            // For trigger create or drop, the first pair whose source is a table is removed, so
            // only the trigger is scripted. Only one such pair is removed.
            if (ddlOperation.OperationType == DdlOperationTypes.CreateTrigger || ddlOperation.OperationType == DdlOperationTypes.DropTrigger)
            {
                for (var i = 0; i < mainObjPairs.Count; i++)
                {
                    if (mainObjPairs[i].SrcObject is SqlTable)
                    {
                        mainObjPairs.RemoveAt(i);
                        break;
                    }
                }
            }
            switch (ddlOperation.OperationType)
            {
                case DdlOperationTypes.DropTable:
                case DdlOperationTypes.DropView:
                case DdlOperationTypes.DropProcedure:
                case DdlOperationTypes.DropFunction:
                case DdlOperationTypes.DropTrigger:
                case DdlOperationTypes.DropForeignKey:
                    {
                        // For drops, undo must recreate dependent objects too, so pairs for every
                        // entry in ChangedObjectsInfo are added. Duplicates are skipped by their
                        // "src@mod" Key, and main pairs are registered first so they are never
                        // repeated.
                        if (collectUndo)
                        {
                            undoObjs.AddRange(mainObjPairs);

                            // Collection undo sqlObject names
                            foreach (var sqlObjectPair in mainObjPairs)
                            {
                                undoSqlObjNames.Add(sqlObjectPair.Key);
                            }

                            foreach (var kvp in ddlOperation.ChangedObjectsInfo)
                            {
                                var pairs = GetObjectPair(kvp);
                                foreach (var sqlObjectPair in pairs)
                                {
                                    if (undoSqlObjNames.IndexOf(sqlObjectPair.Key) == -1)
                                    {
                                        undoObjs.Add(sqlObjectPair);
                                        undoSqlObjNames.Add(sqlObjectPair.Key);
                                    }
                                }
                            }
                        }
                        // Redo for a drop needs only the main objects.
                        if (collectRedo)
                        {
                            redoObjs.AddRange(mainObjPairs);
                        }
                        break;
                    }
                default:
                    {
                        if (collectUndo)
                        {
                            undoObjs.AddRange(mainObjPairs);
                        }
                        if (collectRedo)
                        {
                            redoObjs.AddRange(mainObjPairs);

                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// Chooses how to resolve the main object from the table that the main DML operation
        /// touched. The switch matches the table name exactly and is case-sensitive. Cases that do
        /// not return fall through to MainObjectChanges with the default lookup.
        /// </summary>
        private List<SqlObjectPair> GetMainObjectPair(DdlLogOperation operation)
        {
            switch (operation.MainOperation.Table.FullName)
            {
                case "[dbo].[systypes]":
                    {
                        // The xusertype value is read as a short and looked up as a type through
                        // the systypes key.
                        var id = (short)OfflineDataReaderHelper.GetValue(DdlAuditingHelper.GetRowFromDmlOperation(operation.MainOperation)["xusertype"].GetValue());
                        return GetObjectPair(new KeyValuePair<string, List<int>>("[dbo].[systypes]", new List<int> { id }));
                    }
                case "[sys].[sysprivs]":
                    {
                        var row = DdlAuditingHelper.GetRowFromDmlOperation(operation.MainOperation);
                        var type = (byte)OfflineDataReaderHelper.GetValue(row["class"].GetValue());
                        var id = (int)OfflineDataReaderHelper.GetValue(row["id"].GetValue());
                        // When class is 0x06, the id is resolved as a scalar type. Any other class
                        // resolves it through the sysschobjs key, which uses GetTopObjectById.
                        if (type == 0x06)
                        {
                            return GetObjectPair(new KeyValuePair<string, List<int>>("[sys].[sysscalartypes]", new List<int> { id }));
                        }
                        return GetObjectPair(new KeyValuePair<string, List<int>>("[sys].[sysschobjs]", new List<int> { id }));
                    }
                case "[sys].[sysschobjs]":
                    {
                        var row = DdlAuditingHelper.GetRowFromDmlOperation(operation.MainOperation);
                        var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                        bool isTrigger;
                        if (!string.IsNullOrEmpty(type) && type.Equals("TR", StringComparison.Ordinal))
                        {
                            isTrigger = true;
                        }
                        else if (!string.IsNullOrEmpty(type) && type.Equals("TA", StringComparison.Ordinal))
                        {
                            isTrigger = true;
                        }
                        else
                        {
                            isTrigger = false;
                        }
                        // A "TR" or "TA" row whose column 7 is non-null and equals 0 is resolved
                        // with GetDdlTriggerById instead of the default top-object lookup.
                        if (isTrigger && row[7].IsNull == false && (int)OfflineDataReaderHelper.GetValue(row[7].GetValue()) == 0)
                        {
                            return GetObjectPair(operation.ChangedObjectsInfo.MainObjectChanges, ScripterHelper.GetDdlTriggerById);
                        }
                        break;
                    }
            }
            return GetObjectPair(operation.ChangedObjectsInfo.MainObjectChanges);
        }
        private List<SqlObjectPair> GetObjectPair(KeyValuePair<string, List<int>> pair)
        {
            return GetObjectPair(pair, null);
        }

        /// <summary>
        /// When no delegate is given, one is chosen from the table key. The type tables use
        /// GetSqlTypeById, sysclsobjs uses GetSchemaById, and anything else uses GetTopObjectById.
        /// </summary>
        private List<SqlObjectPair> GetObjectPair(KeyValuePair<string, List<int>> pair, GetSqlObjectDelegate getSqlObjectDelegate)
        {
            var result = new List<SqlObjectPair>();
            if (getSqlObjectDelegate == null)
            {
                switch (pair.Key)
                {
                    case "[dbo].[systypes]":
                    case "[sys].[sysscalartypes]":
                        getSqlObjectDelegate = ScripterHelper.GetSqlTypeById;
                        break;
                    case "[sys].[sysclsobjs]":
                        getSqlObjectDelegate = ScripterHelper.GetSchemaById;
                        break;
                    default:
                        getSqlObjectDelegate = ScripterHelper.GetTopObjectById;
                        break;
                }
            }
            foreach (var value in pair.Value)
            {
                var pairItem = new SqlObjectPair(getSqlObjectDelegate(value, m_scripting1), getSqlObjectDelegate(value, m_scripting2));
                // A pair is kept when at least one side exists, so objects that are only created
                // or only dropped still produce a script. Ids found in neither catalog are
                // dropped.
                if (pairItem.SrcObject != null || pairItem.ModObject != null)
                {
                    result.Add(pairItem);
                }

            }
            return result;
        }
        /// <summary>
        /// Runs only once; later calls return immediately. The options fix how scripts are
        /// generated: no headers, comments or existence checks, ALTER preferred to drop/create, and
        /// every object class loaded. The project is wired to both scripting catalogs, and its
        /// options are given to both format providers.
        /// </summary>
        private void InitializeCoreProject()
        {
            if (m_project != null)
                return;
            m_project = CoreProject.NewProject();
            CoreProject.IsConsoleMode = true;
            m_project.Options.UseDropCreateInsteadOfAlter = false;
            m_project.Options.IgnorePermissions = false;
            m_project.Options.ReloadObjectsToScripter = false;
            m_project.Options.CompareObjectsOwnedBy = FilteringOwners.NoDifferentDboOwnedObjects;
            m_project.Options.SuppressScriptHeader = true;
            m_project.Options.IgnoreReformattingObjectNames = true;
            m_project.Options.AddOwnerCommentForParser = false;
            m_project.Options.AddWithEncryption = false;
            m_project.Options.CheckForExistence = false;
            m_project.Options.CheckObjectBeforeCreate = false;
            m_project.Options.CheckObjectBeforeDrop = false;
            m_project.Options.IgnoreANSIOptions = false;
            m_project.Options.IgnoreAnsiPadding = true;
            m_project.Options.IgnoreBoundDefaults = false;
            m_project.Options.IgnoreBoundRules = false;
            m_project.Options.IgnoreChecks = false;
            m_project.Options.IgnoreCollations = false;
            m_project.Options.IgnoreConstraintNames = false;
            m_project.Options.IgnoreDefaults = false;
            // This starting value is overwritten by GetUndoRedoScript on every call.
            m_project.Options.IgnoreEnabledState = true;
            m_project.Options.IgnoreExtendedProperties = false;
            m_project.Options.IgnoreFileGroups = false;
            m_project.Options.IgnoreFillfactor = false;
            m_project.Options.IgnoreForeignKeys = false;
            m_project.Options.IgnoreForeignKeysActions = false;
            m_project.Options.IgnoreFullTextIndexes = false;
            m_project.Options.IgnoreIdentity = false;
            m_project.Options.IgnoreIdentitySeedAndIncrement = false;
            m_project.Options.IgnoreIndexes = false;
            m_project.Options.IgnoreIndexesName = false;
            m_project.Options.IgnoreIndexFilter = false;
            m_project.Options.IgnoreIndexLock = false;
            m_project.Options.IgnoreIndexSortOrder = false;
            m_project.Options.IgnoreIndexSpatial = false;
            m_project.Options.IgnoreNotForReplication = false;
            m_project.Options.IgnorePermissions = false;
            m_project.Options.IgnorePrimaryKeys = false;
            m_project.Options.IgnoreReplicationTriggers = false;
            m_project.Options.IgnoreSecondaryAttributes = false;
            m_project.Options.IgnoreSpace = false;
            m_project.Options.IgnoreStatistics = false;
            m_project.Options.IgnoreUniques = false;
            m_project.Options.IgnoreUserDefinedDataTypes = false;
            m_project.Options.IgnoreWithNoCheck = false;
            m_project.Options.IncludeError = false;
            m_project.Options.LoadCLRObjects = true;
            m_project.Options.Backup = false;
            m_project.Options.SuppressComments = true;
            m_project.Options.SuppressPrintStatements = true;
            m_project.Options.SuppressScriptHeader = true;
            m_project.Options.StructureSynchronization.ScriptUseForDatabase = false;
            m_project.Options.ProcessDatasourcesAsNotEmpty = false;
            foreach (var objClass in Enum.GetValues(typeof(SqlObjClass)))
                m_project.Options.Load[(SqlObjClass)objClass] = true;

            m_project.Database1.Catalog = m_scripting1;
            m_project.Database2.Catalog = m_scripting2;
            var fp1 = m_scripting1.FormatProvider;
            var fp2 = m_scripting2.FormatProvider;
            var op = m_project.Options;
            fp2.Options = fp1.Options = op;
        }
        /// <summary>
        /// A rename script, when one applies, replaces the full comparison. Otherwise every
        /// collection's CompareAll is cleared and only the catalog object whose cores match this
        /// pair is checked, so Compare and Synchronize handle that object alone.
        /// </summary>
        private string Synchronize(ISqlObject obj1, ISqlObject obj2, bool fromSourceToDestination)
        {
            var scriptRename = GenerateRenameScript(obj1, obj2, fromSourceToDestination);
            if (!string.IsNullOrEmpty(scriptRename))
            {
                return scriptRename;
            }
            if (obj1 == null && obj2 == null)
            {
                return string.Empty;
            }

            ClearRowCount(obj1);
            ClearRowCount(obj2);

            foreach (MatchedObjectsCollection collection in m_project.Catalog.CollectionsByObjectClass.Values)
            {
                collection.CompareAll = false;
            }

            foreach (CatalogObject catalogObject in m_project.Catalog.Objects)
            {
                catalogObject.CheckedForComparison = false;
                if (catalogObject.SqlObjectCore1 == obj1 && catalogObject.SqlObjectCore2 == obj2)
                {
                    catalogObject.CheckedForComparison = true;
                }
            }
            // true (undo) compares LeftToRight and false (redo) compares RightToLeft, which
            // decides which side the generated script turns into the other.
            m_project.ComparisonDirection = fromSourceToDestination
                                                ? ComparisonDirection.LeftToRight
                                                : ComparisonDirection.RightToLeft;
            ((IMatchedObjectsCollection)m_project.Catalog).Compare();
            
            // Dependent objects are excluded so the script covers only the checked object. Related
            // objects come from separate pairs instead.
            m_project.Options.IncludeDependentObjects = false;
            foreach (CatalogObject catalogObject in m_project.Catalog.Objects)
            {
                catalogObject.CheckedForSynchronize = false;
                if (catalogObject.SqlObjectCore1 == obj1 && catalogObject.SqlObjectCore2 == obj2)
                {
                    catalogObject.CheckedForSynchronize = true;
                }
            }

            string synchScript;
            m_project.Catalog.Synchronize(out synchScript);

            return synchScript;
        }

        #region Nested Type: SqlObjectPair

        /// <summary>
        /// Holds a source object and a modified object, either of which may be null.
        /// </summary>
        private class SqlObjectPair
        {
            public SqlObjectPair(ISqlObject srcObject, ISqlObject modObject)
            {
                SrcObject = srcObject;
                ModObject = modObject;
                // The key joins both object keys with "@" and uses an empty string for a missing
                // side. For example, a pair whose modified side is null gives "K@" when the source
                // key is K. CollectCompareSqlObjectPairs uses the key for de-duplication.
                Key = string.Format(CultureInfo.InvariantCulture, "{0}@{1}",
                                     srcObject != null ? srcObject.Key : string.Empty,
                                     modObject != null ? modObject.Key : string.Empty);
            }

            public ISqlObject ModObject { get; private set; }
            public ISqlObject SrcObject { get; private set; }
            internal string Key { get; private set; }
        }

        #endregion
    }
}
