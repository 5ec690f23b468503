using System.Collections.Generic;
using System.Globalization;
using System.Text;

using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;

using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Options;

using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.Scripting;

using SelsaRenSynchronizationFilteringOwners = SelsaRen.Diff.Engine.FilteringOwners;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    /// <summary>
    /// Helper class for creating DDL scripts
    /// </summary>
    internal partial class DdlScriptHelper
    {
        #region fields

        /// <summary>
        /// Scripting
        /// </summary>
        private readonly Scripting.Scripting m_scripting1;
        /// <summary>
        /// Scripting2
        /// </summary>
        private readonly Scripting.Scripting m_scripting2;
        /// <summary>
        /// Diff project for scripting of SQL scripts
        /// </summary>
        private CoreProject m_project;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the DdlScriptHelper class
        /// </summary>
        /// <param name="scripting1">Start scripting parametar</param>
        /// <param name="scripting2">End scripting parametar</param>
        public DdlScriptHelper(Scripting.Scripting scripting1, Scripting.Scripting scripting2)
        {
            m_scripting1 = scripting1;
            m_scripting2 = scripting2;
        }
        #endregion

        #region methods


        /// <summary>
        /// Checks if operation is operation on check constraints i.e. enabling/disabling check constraint
        /// </summary>
        /// <param name="updateRowOperation">Update row operation</param>
        /// <param name="typeColumnId">Primary object type column</param>
        /// <param name="statusColumnId">Column which store whether check constraint is enabled</param>
        /// <returns>Whether operation is about check constraint or not</returns>
        public static bool AreCheckConstraintTypeAndStatus(UpdateRowOperation updateRowOperation, int typeColumnId, int statusColumnId)
        {
            // 0x100 is the status bit that is compared by default when a constraint row's status
            // changes.
            return AreCheckConstraintTypeAndStatus(updateRowOperation, typeColumnId, statusColumnId, 0x100);
        }

        /// <summary>
        /// Checks if operation is operation on check constraints i.e. enabling/disabling check constraint
        /// </summary>
        /// <param name="updateRowOperation">Update row operation</param>
        /// <param name="typeColumnId">Primary object type column</param>
        /// <param name="statusColumnId">Column which store whether check constraint is enabled</param>
        /// <param name="statusCheck">Bit to be checked</param>
        /// <returns>Whether operation</returns>
        public static bool AreCheckConstraintTypeAndStatus(UpdateRowOperation updateRowOperation, int typeColumnId, int statusColumnId, int statusCheck)
        {
            bool typeAndStatusAreChanged = false;
            string type = OfflineDataReaderHelper.GetValue(updateRowOperation.RowAfter[typeColumnId].GetValue()) as string;
            if (!string.IsNullOrEmpty(type))
            {
                // Type codes are two characters with a trailing space, so the comparison must keep
                // the padding. Only the types "C " and "F " are checked.
                if (type.Equals("C ", System.StringComparison.Ordinal)
                    || type.Equals("F ", System.StringComparison.Ordinal))
                {
                    // These casts assume the status column holds a non-null int on both row
                    // images.
                    int statusBefore = (int)OfflineDataReaderHelper.GetValue(updateRowOperation.RowBefore[statusColumnId].GetValue());
                    int statusAfter = (int)OfflineDataReaderHelper.GetValue(updateRowOperation.RowAfter[statusColumnId].GetValue());
                    int statusBeforeCheck = statusBefore & statusCheck;
                    int statusAfterCheck = statusAfter & statusCheck;
                    // The result is true only when the masked bit differs between the before image
                    // and the after image. Changes to other status bits return false.
                    typeAndStatusAreChanged = statusBeforeCheck != statusAfterCheck;
                }
            }
            return typeAndStatusAreChanged;
        }

        /// <summary>
        /// Checks whether operation is operation on check constraints i.e. enabling/disabling check constraint
        /// </summary>
        /// <param name="operation">Operation to be checked</param>
        /// <returns>If operation is on check constraints</returns>
        public static bool IsCheckConstraintOperation(DmlLogOperation operation)
        {
            UpdateRowOperation updateRowOperation = operation as UpdateRowOperation;
            if (updateRowOperation == null)
            {
                return false;
            }
            // Only updates to sysschobjs that change the status column and nothing else count. Any
            // extra modified column rules the operation out.
            if (!updateRowOperation.Table.FullName.Equals("[sys].[sysschobjs]", System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            List<string> modifiedFields = DdlAuditingHelper.GetModifiedFields(updateRowOperation);
            if (modifiedFields.Count != 1 || !modifiedFields[0].Equals("status", System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // Column 6 is read as the type code and column 5 as the status.
            return AreCheckConstraintTypeAndStatus(updateRowOperation, 6, 5);
        }

        /// <summary>
        /// Gets undo and redo script operation
        /// </summary>
        /// <param name="ddlOperation">DDL operation it script should be created for</param>
        /// <param name="createUndoScript">Should undo script be created</param>
        /// <param name="createRedoScript">Should redo script be created</param>
        /// <param name="sqlVersion">SQL Server version</param>
        internal void GetUndoRedoScript(DdlLogOperation ddlOperation, bool createUndoScript, bool createRedoScript, SqlServerVersion sqlVersion)
        {
            if (!createUndoScript && !createRedoScript)
            {
                return;
            }

            //Project is used for scripting of SQL scripts
            InitializeCoreProject(sqlVersion);
            bool shouldIgnoreEnableState = ddlOperation.OperationType != DdlOperationTypes.EnableDisableTrigger
                                        && !IsCheckConstraintOperation(ddlOperation);
            // Enabled state is compared only when the operation itself toggles it, which is either
            // a trigger enable or disable or a check or foreign key status change. Otherwise a
            // differing enabled flag would add unrelated statements to the script. The same flag
            // is written to the project options and to both scripting providers, so the comparison
            // and the formatting agree.
            m_scripting2.FormatProvider.Options.IgnoreEnabledState = m_project.Options.IgnoreEnabledState = shouldIgnoreEnableState;
            m_scripting1.FormatProvider.Options.IgnoreEnabledState = shouldIgnoreEnableState;
            //Refresh objects
            m_project.Catalog.Reload();

            List<SqlObjectPair> sourceObjects, modifiedObjects;
            // Undo pairs are built before and separately from redo pairs. For drop operations the
            // undo list can hold extra dependent objects that the redo list never contains.
            CollectCompareSqlObjectPairs(ddlOperation, out sourceObjects, out modifiedObjects, createUndoScript, createRedoScript);

            //Generate undo script
            if (createUndoScript)
            {
                StringBuilder undoscript = new StringBuilder();
                foreach (SqlObjectPair objects in sourceObjects)
                {
                    // For undo the direction is passed as true, for redo as false. The same pair
                    // is therefore synchronized toward opposite databases.
                    string script = Synchronize(objects.SrcObject, objects.ModObject, true);
                    undoscript.Append(script);
                }
                ddlOperation.UndoScript = undoscript.ToString();
            }

            //Generate redo script
            if (createRedoScript)
            {
                StringBuilder redoscript = new StringBuilder();
                foreach (SqlObjectPair objects in modifiedObjects)
                {
                    string script = Synchronize(objects.SrcObject, objects.ModObject, false);
                    redoscript.Append(script);
                }
                ddlOperation.RedoScript = redoscript.ToString();
            }

            // Both providers are reset to compare enabled state. Later callers therefore do not
            // inherit the per-operation value. This reset is skipped if any earlier step throws.
            m_scripting1.FormatProvider.Options.IgnoreEnabledState = false;
            m_scripting2.FormatProvider.Options.IgnoreEnabledState = false;
        }

        /// <summary>
        /// Collects compare sql objects pairs for undo and redo script
        /// i.e. sql objects whose scripts will be created
        /// </summary>
        /// <param name="ddlOperation">DDL Operation</param>
        /// <param name="undoObjs">Objects to be used for undo script</param>
        /// <param name="redoObjs">Objects to be used for redo script</param>
        /// <param name="collectUndo">Determines should undo pairs be collected</param>
        /// <param name="collectRedo">Determines should redo pairs be collected</param>
        private void CollectCompareSqlObjectPairs(DdlLogOperation ddlOperation, out List<SqlObjectPair> undoObjs, out List<SqlObjectPair> redoObjs, bool collectUndo, bool collectRedo)
        {
            List<string> removedObjects = new List<string>();
            undoObjs = new List<SqlObjectPair>();
            redoObjs = new List<SqlObjectPair>();
            var objs = GetMainObjectPair(ddlOperation);
            //On create/drop trigger the parent table is left out
            if(ddlOperation.OperationType == DdlOperationTypes.CreateTrigger
                || ddlOperation.OperationType == DdlOperationTypes.DropTrigger)
            {
                for(int i = 0; i < objs.Count; i++)
                {
                    if(objs[i].SrcObject is SqlTable)
                    {
                        objs.RemoveAt(i);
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
                    if (collectUndo)
                    {
                        undoObjs.AddRange(objs);
                        // Keys of the main objects are recorded first, so that a changed object
                        // that is also a main object is not scripted twice. For example, a key
                        // "T1@T1" already added from objs blocks a later pair with the same key.
                        foreach (SqlObjectPair objectPair in objs)
                        {
                            removedObjects.Add(objectPair.Key);
                        }
                        foreach (var additionalObject in ddlOperation.ChangedObjectsInfo)
                        {
                            foreach (SqlObjectPair objectPair in GetObjectPair(additionalObject))
                            {
                                // The key combines the source and modified object keys. An object
                                // present on only one side therefore gets a key such as "T1@" that
                                // differs from "T1@T1".
                                if (removedObjects.IndexOf(objectPair.Key) == -1)
                                {
                                    undoObjs.Add(objectPair);
                                    removedObjects.Add(objectPair.Key);
                                }
                            }
                        }
                    }
                    // Redo for a drop uses only the main objects. Re-applying the drop does not
                    // need the dependent objects that undo has to recreate.
                    if(collectRedo)
                    {
                        redoObjs.AddRange(objs);
                    }
                    break;
                default:
                    if (collectUndo)
                    {
                        undoObjs.AddRange(objs);
                    }
                    if (collectRedo)
                    {
                        redoObjs.AddRange(objs);
                    }
                    break;
            }
        }

        /// <summary>
        /// Generates script for renaming of <paramref name="obj1"/> objects to name of
        /// object <paramref name="obj2"/>
        /// Returns empty string if objects are not renaming of same objects
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <param name="fromSourceToDestination"><value>true</value> is object is being renamed from source
        /// object to destination object, <value>false</value> otherwise</param>
        /// <returns>Rename script</returns>
        private static string GenerateRenameScript(ISqlObject obj1, ISqlObject obj2, bool fromSourceToDestination)
        {
            // No rename is produced when either side is missing or the names already match. The
            // caller then falls back to a full compare and synchronize.
            if (obj1 == null || obj2 == null || obj1.Name == obj2.Name)
            {
                return string.Empty;
            }
            // Renames are detected only for user-defined types, for XML schema collections, or for
            // a commented object whose class matches on both sides. Every other object class
            // returns empty here.
            if(obj1.ObjectClass != SqlObjClass.SqlObjClassUDT
                || obj2.ObjectClass != SqlObjClass.SqlObjClassUDT)
            {
                if (obj1.ObjectClass != obj2.ObjectClass
                    || !(obj1 is SqlCommentedObject))
                {
                    if (obj1.ObjectClass != SqlObjClass.SqlObjClassXMLSchemaCollection
                        || obj2.ObjectClass != SqlObjClass.SqlObjClassXMLSchemaCollection)
                    {
                        return string.Empty;
                    }
                }
            }

            string oldScript, newScript;
            string obj2Name = obj2.Name;
            try
            {
                // Both objects are scripted under the same name for the comparison. If the CREATE
                // texts then match, the name is the only difference. The finally block restores
                // the original name even if scripting throws.
                obj2.Name = obj1.Name;
                obj1.ScriptCreate(out oldScript);
                obj2.ScriptCreate(out newScript);
            }
            finally
            {
                obj2.Name = obj2Name;
            }
            if (!string.Equals(oldScript, newScript))
            {
                return string.Empty;
            }
            // Single quotes in names are doubled so each name stays inside its T-SQL string
            // literal. For example, O'Brien becomes O''Brien.
            return fromSourceToDestination
                       ? "EXEC sp_rename '" + obj2.QualifiedName.Replace("'", "''") + "', '" + obj1.Name.Replace("'", "''") + "'" + obj1.Formater.Delimiter
                       : "EXEC sp_rename '" + obj1.QualifiedName.Replace("'", "''") + "', '" + obj2.Name.Replace("'", "''") + "'" + obj1.Formater.Delimiter;
        }

        /// <summary>
        /// Gets main object affected by ddl operation
        /// </summary>
        /// <param name="operation">DDL operation</param>
        /// <returns>Main object</returns>
        private List<SqlObjectPair> GetMainObjectPair(DdlLogOperation operation)
        {
            switch (operation.MainOperation.Table.FullName)
            {
                case "[sys].[sysprivs]":
                    Row row = DdlAuditingHelper.GetRowFromDmlOperation(operation.MainOperation);
                    byte classValue = (byte)OfflineDataReaderHelper.GetValue(row["class"].GetValue());
                    int id = (int)OfflineDataReaderHelper.GetValue(row["id"].GetValue());
                    // A permission row whose class is 0x06 refers to a type, so its id is looked
                    // up among the scalar types. Every other class is treated as an object id in
                    // sysschobjs.
                    if (classValue == 0x06)
                    {
                        return GetObjectPair(new KeyValuePair<string, List<int>>("[sys].[sysscalartypes]", new List<int> { id }));
                    }
                    return GetObjectPair(new KeyValuePair<string, List<int>>("[sys].[sysschobjs]", new List<int> { id }));
                case "[sys].[sysschobjs]":
                    Row objectRow = DdlAuditingHelper.GetRowFromDmlOperation(operation.MainOperation);
                    // Column 6 of a sysschobjs row holds the type code, and column 7 holds the
                    // parent id. The same indexes are used in IsCheckConstraintOperation.
                    string type = OfflineDataReaderHelper.GetValue(objectRow[6].GetValue()) as string;
                    bool isTriggerOperation;
                    if (string.IsNullOrEmpty(type))
                    {
                        isTriggerOperation = false;
                    }
                    else
                    {
                        isTriggerOperation = type.Equals("TR", System.StringComparison.Ordinal)
                                          || type.Equals("TA", System.StringComparison.Ordinal);
                    }
                    if (isTriggerOperation)
                    {
                        // A trigger row with a parent id of 0 has no parent table, so it is loaded
                        // as a DDL trigger rather than through the top-level object lookup.
                        if ((!objectRow[7].IsNull) && ((int)OfflineDataReaderHelper.GetValue(objectRow[7].GetValue()) == 0))
                        {
                            //if parent id is 0 it is DDL trigger
                            return GetObjectPair(operation.ChangedObjectsInfo.MainObjectChanges, ScripterHelper.GetDdlTriggerById);
                        }
                    }
                    // Rows that are not triggers, and triggers that have a parent, fall through to
                    // the default lookup below.
                    break;
            }
            return GetObjectPair(operation.ChangedObjectsInfo.MainObjectChanges);
        }

        /// <summary>
        /// Gets object pairs for specified operations namely object-class and list of
        /// object ids
        /// </summary>
        /// <param name="pair">Object class and object ids</param>
        /// <returns>Object pairs</returns>
        private List<SqlObjectPair> GetObjectPair(KeyValuePair<string, List<int>> pair)
        {
            return GetObjectPair(pair, null);
        }

        /// <summary>
        /// Gets object pairs for specified operations namely object-class and list of
        /// object ids
        /// </summary>
        /// <param name="pair">Object class and object ids</param>
        /// <param name="getSqlObjectDelegate">Get sql object delegate</param>
        /// <returns>Object pairs</returns>
        private List<SqlObjectPair> GetObjectPair(KeyValuePair<string, List<int>> pair, GetSqlObjectDelegate getSqlObjectDelegate)
        {
            List<SqlObjectPair> objects = new List<SqlObjectPair>();
            // When no delegate is supplied, the lookup is chosen from the system table name. Types
            // and schemas use their own getters, and everything else is treated as a top-level
            // object.
            if (getSqlObjectDelegate == null)
            {
                switch (pair.Key)
                {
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
            foreach (int objectId in pair.Value)
            {
                SqlObjectPair objectPair = new SqlObjectPair(
                                                getSqlObjectDelegate(objectId, m_scripting1),
                                                getSqlObjectDelegate(objectId, m_scripting2));
                // A pair is kept when the object exists on at least one side. One-sided pairs
                // stand for a create or a drop, while ids missing on both sides are skipped.
                if (objectPair.SrcObject != null || objectPair.ModObject != null)
                {
                    objects.Add(objectPair);
                }
            }
            return objects;
        }

        /// <summary>
        /// Initializes core project
        /// </summary>
        /// <param name="sqlVersion">SQL Server version</param>
        private void InitializeCoreProject(SqlServerVersion sqlVersion)
        {
            // The project is created once per helper instance. Later calls reuse it and only
            // change the enabled-state flag.
            if (m_project != null)
            {
                return;
            }
            m_project = CoreProject.NewProject();
            CoreProject.IsConsoleMode = true;
            Options options = m_project.Options;
            options.UseDropCreateInsteadOfAlter = false;
            options.IgnorePermissions = false;
            options.ReloadObjectsToScripter = false;
            options.CompareObjectsOwnedBy = SelsaRenSynchronizationFilteringOwners.SelsaRenSynchronizationFilteringOwnersOnlyDb;
            options.SuppressScriptHeader = true;
            options.IgnoreReformattingObjectNames = true;
            options.AddOwnerCommentForParser = false;
            options.AddWithEncryption = false;
            options.CheckForExistence = false;
            options.CheckObjectBeforeCreate = false;
            options.CheckObjectBeforeDrop = false;
            options.IgnoreANSIOptions = false;
            options.IgnoreAnsiPadding = true;
            options.IgnoreBoundDefaults = false;
            options.IgnoreBoundRules = false;
            options.IgnoreChecks = false;
            options.IgnoreCollations = false;
            options.IgnoreConstraintNames = false;
            options.IgnoreDefaults = false;
            options.IgnoreEnabledState = true;
            options.IgnoreExtendedProperties = false;
            options.IgnoreFileGroups = false;
            options.IgnoreFillfactor = false;
            options.IgnoreForeignKeys = false;
            options.IgnoreForeignKeysActions = false;
            options.IgnoreFullTextIndexes = false;
            options.IgnoreIdentity = false;
            options.IgnoreIdentitySeedAndIncrement = false;
            options.IgnoreIndexes = false;
            options.IgnoreIndexesName = false;
            options.IgnoreIndexFilter = false;
            options.IgnoreIndexLock = false;
            options.IgnoreIndexSortOrder = false;
            options.IgnoreIndexSpatial = false;
            options.IgnoreNotForReplication = false;
            options.IgnorePermissions = false;
            options.IgnorePrimaryKeys = false;
            options.IgnoreReplicationTriggers = false;
            options.IgnoreSecondaryAttributes = false;
            options.IgnoreSpace = false;
            options.IgnoreStatistics = false;
            options.IgnoreUniques = false;
            options.IgnoreUserDefinedDataTypes = false;
            options.IgnoreWithNoCheck = false;
            options.IncludeError = false;
            options.LoadCLRObjects = true;
            options.Backup = false;
            options.SuppressComments = true;
            options.SuppressPrintStatements = true;
            options.SuppressScriptHeader = true;
            options.StructureSynchronization.ScriptUseForDatabase = false;
            options.ProcessDatasourcesAsNotEmpty = false;
            // Loading is switched on for every object class, so the catalog can pair any object
            // that the log operation touches.
            foreach (SqlObjClass loadObject in System.Enum.GetValues(typeof(SqlObjClass)))
            {
                m_project.Options.Load[loadObject] = true;
            }

            // The first scripting source becomes database 1 and the second becomes database 2. The
            // comparison direction in Synchronize depends on this order.
            m_project.Database1.Catalog = m_scripting1;
            m_project.Database2.Catalog = m_scripting2;
            m_project.Server1Version = (int)sqlVersion;
            m_project.Server2Version = (int)sqlVersion;
            // Both providers share the project's options instance. A change made through one
            // provider's Options is therefore visible to the project as well.
            m_scripting2.FormatProvider.Options = options;
            m_scripting1.FormatProvider.Options = options;
        }

        /// <summary>
        /// Checks if operation is operation on check constraints i.e. enabling/disabling check constraint
        /// </summary>
        /// <param name="operation">Operation to be checked</param>
        /// <returns>Whether operation is an operation on check constraint</returns>
        private static bool IsCheckConstraintOperation(DdlLogOperation operation)
        {
            // Only AlterTable operations are examined, and their main operation must be an update
            // of a check or foreign key status.
            return operation.OperationType == DdlOperationTypes.AlterTable
                && IsCheckConstraintOperation(operation.MainOperation);
        }

        /// <summary>
        /// Generates script for altering and dropping of <paramref name="obj1"/> objects to <paramref name="obj2"/> one
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <param name="fromSourceToDestination"><value>true</value> is object is being renamed from source
        /// object to destination object, <value>false</value> otherwise</param>
        /// <returns>Synchronization script</returns>
        private string Synchronize(ISqlObject obj1, ISqlObject obj2, bool fromSourceToDestination)
        {
            // A pure rename is scripted with sp_rename instead of a drop and create, which keeps
            // the object's data and dependents.
            string renameScript = GenerateRenameScript(obj1, obj2, fromSourceToDestination);
            if (!string.IsNullOrEmpty(renameScript))
            {
                return renameScript;
            }

            //Diff library doesn't generate scripts if object
            //values for both objects are not set
            if (obj1 == null && obj2 == null)
            {
                return string.Empty;
            }
            ClearRowCount(obj1);
            ClearRowCount(obj2);
            // Comparison is narrowed to the single catalog entry whose two sides are exactly obj1
            // and obj2, matched by reference. If no entry matches, nothing is compared or
            // scripted.
            foreach (MatchedObjectsCollection catalog in m_project.Catalog.CollectionsByObjectClass.Values)
            {
                catalog.CompareAll = false;
            }
            foreach (CatalogObject catalog in m_project.Catalog.Objects)
            {
                catalog.CheckedForComparison = false;
                if (catalog.SqlObjectCore1 == obj1 && catalog.SqlObjectCore2 == obj2)
                {
                    catalog.CheckedForComparison = true;
                }
            }

            m_project.ComparisonDirection = fromSourceToDestination ? ComparisonDirection.SelsaRenSynchronizationFromDbAtoDbB : ComparisonDirection.SelsaRenSynchronizationFromDbBtoDbA;
            m_project.Catalog.Compare();
            // Dependent objects are excluded so the script covers only the selected pair.
            m_project.Options.IncludeDependentObjects = false;
            // The selection for synchronization is set again after Compare, using the same
            // reference match, so only this pair is scripted.
            foreach (CatalogObject catalog in m_project.Catalog.Objects)
            {
                catalog.CheckedForSynchronize = false;
                if (catalog.SqlObjectCore1 == obj1
                    && catalog.SqlObjectCore2 == obj2)
                {
                    catalog.CheckedForSynchronize = true;
                }
            }

            string script;
            m_project.Catalog.Synchronize(out script);
            return script;
        }

        #endregion

        #region internal type

        /// <summary>
        /// Holds pair of objects for comparing in diff component
        /// </summary>
        private class SqlObjectPair
        {
            #region properties

            /// <summary>
            /// Gets objects id of this object
            /// </summary>
            internal string Key { get; }

            /// <summary>
            /// Gets modified version of compared database object
            /// </summary>
            public ISqlObject ModObject { get; }

            /// <summary>
            /// Gets source version of compared database object
            /// </summary>
            public ISqlObject SrcObject { get; }

            #endregion

            #region constructor

            /// <summary>
            /// Initializes a new instance of the SqlObjectPair class
            /// </summary>
            /// <param name="srcObject">Source version of compared database object</param>
            /// <param name="modObject">Modified version of compared database object</param>
            public SqlObjectPair(ISqlObject srcObject, ISqlObject modObject)
            {
                SrcObject = srcObject;
                ModObject = modObject;
                Key = string.Format(CultureInfo.InvariantCulture, "{0}@{1}",
                                              srcObject != null ? srcObject.Key : string.Empty,
                                              modObject != null ? modObject.Key : string.Empty);
            }
            #endregion
        }

        /// <summary>
        /// Delegate for getting sql objects
        /// </summary>
        /// <param name="id">Id of object to get</param>
        /// <param name="scripting">Scripting</param>
        /// <returns>Sql object</returns>
        private delegate SqlObject GetSqlObjectDelegate(int id, Scripting.Scripting scripting);

        #endregion

    }
}
