/*
 * Works out which kind of DDL change a logged group of system-table row changes represents, and
 * fills a DdlLogOperation with the affected object, its parent, its schema and optional
 * before/after CREATE scripts. LoadDdlOperationInfo is the entry point. It chooses the 2000 path
 * or the 2005 path from the database version fixed in the constructor, then sends the main row
 * operation to an insert, delete or update loader according to its kind. Each loader reads fixed
 * column ordinals of the changed catalog row, maps the type code or flags to a DdlOperationTypes
 * value, and looks up objects through ScripterHelper in the previous-state scripter (m_scripting1)
 * or the current-state scripter (m_scripting2). The objects it finds are stored in a fresh
 * ScriptingObjects instance. InitializeOperationFields then copies names onto the operation and
 * scripts them. Each loader returns whether the change is internal, and any operation that ends
 * with type None is also marked internal.
 */
using SelsaRen.Base;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Engine;
using SelsaRen.Log;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    /// <summary>
    /// Loads (parses) ddl operation for DDL auditing
    /// </summary>
    internal class LoadDdlOperationInfoHelper
    {
        /// <summary>
        /// Holder for objects to be scripted
        /// </summary>
        private class ScriptingObjects
        {
            /// <summary>
            /// Slot 1 fields always hold objects resolved through m_scripting1 (the previous
            /// state), and slot 2 fields hold objects resolved through m_scripting2 (the current
            /// state). A loader fills only the slots that apply, so a create usually sets slot 2
            /// alone, a drop sets slot 1 alone, and a rename or alter sets both.
            /// </summary>
            private SqlConstraint m_modifiedSubObject1;
            private SqlObject m_modifiedObject1;
            private SqlObject m_parentObject1;
            private SqlConstraint m_modifiedSubObject2;
            private SqlObject m_modifiedObject2;
            private SqlObject m_parentObject2;

            /// <summary>
            /// Sub-object and parent properties are write-only because only
            /// InitializeOperationFields reads their backing fields. The loaders never need to read
            /// them back.
            /// </summary>
            public SqlConstraint ModifiedSubObject1
            {
                set { m_modifiedSubObject1 = value; }
            }

            public SqlConstraint ModifiedSubObject2
            {
                set { m_modifiedSubObject2 = value; }
            }

            /// <summary>
            /// ModifiedObject1 and ModifiedObject2 also have getters, because the syscomments and
            /// sysobjvalues branches read the resolved object back to test its class, to pick the
            /// alter type, or to take a trigger's parent.
            /// </summary>
            public SqlObject ModifiedObject1
            {
                get { return m_modifiedObject1; }
                set { m_modifiedObject1 = value; }
            }
            public SqlObject ModifiedObject2
            {
                get { return m_modifiedObject2; }
                set { m_modifiedObject2 = value; }
            }
            public SqlObject ParentObject1
            {
                set
                {
                    m_parentObject1 = value;
                }
            }
            public SqlObject ParentObject2
            {
                set
                {
                    m_parentObject2 = value;
                }
            }

            /// <summary>
            /// Initializes Modified subject, parent object and object out parameters for selected operation
            /// </summary>
            /// <param name="operation">Full operation information - out parameter</param>
            /// <param name="createPreviousStateScript">True if Previous state script should be created</param>
            /// <param name="createSubsequentStateScript">True if Subsequent state script should be created</param>
            internal void InitializeOperationFields(DdlLogOperation operation, bool createPreviousStateScript, bool createSubsequentStateScript)
            {
                // With ??, slot 1 wins over slot 2 for names. For a rename that resolves both
                // states, the affected and parent names come from the previous state, and slot 2
                // is used only when the previous-state lookup gave null (for example, a create).
                SqlObject sqlObject = m_modifiedObject1 ?? m_modifiedObject2;
                SqlConstraint constraint = m_modifiedSubObject1 ?? m_modifiedSubObject2;
                SqlObject sqlParent = m_parentObject1 ?? m_parentObject2;

                // A whole object takes priority over a constraint-like sub-object. An operation
                // with neither leaves the affected-object fields as they were.
                if (sqlObject != null)
                {
                    operation.ModifiedObject = sqlObject.QualifiedName;
                    operation.AffectedObjectQualifiedName = sqlObject.QualifiedName;
                    operation.AffectedObjectName = sqlObject.Name;

                    // A schema-scoped object reports its schema through SchemaName, and any other
                    // object falls back to Owner. The same rule is applied to the parent below.
                    ISql2005SchemaScopedObject sqlDatabaseScopedObject = sqlObject as ISql2005SchemaScopedObject;
                    // Schema create and drop skip this assignment, so AffectedObjectSchema is not
                    // set from the schema object itself. This test is why every caller assigns
                    // OperationType before calling this method.
                    if (operation.OperationType != DdlOperationTypes.CreateSchema &&
                        operation.OperationType != DdlOperationTypes.DropSchema)
                        operation.AffectedObjectSchema = sqlDatabaseScopedObject == null ? sqlObject.Owner : sqlDatabaseScopedObject.SchemaName;
                }
                else if (constraint != null)
                {
                    operation.ModifiedObject = constraint.QualifiedName;
                    operation.AffectedObjectQualifiedName = constraint.QualifiedName;
                    operation.AffectedObjectName = constraint.Name;
                }

                // The parent fields are filled on their own, so an operation can carry a parent
                // with a sub-object (for example, a key on its table) or with a whole object (for
                // example, a trigger on its table).
                if (sqlParent != null)
                {
                    operation.ParentObject = sqlParent.QualifiedName;
                    operation.ParentObjectQualifiedName = sqlParent.QualifiedName;
                    operation.ParentObjectName = sqlParent.Name;

                    ISql2005SchemaScopedObject sqlDatabaseScopedObject = sqlParent as ISql2005SchemaScopedObject;
                    operation.ParentObjectSchema = sqlDatabaseScopedObject == null ? sqlParent.Owner : sqlDatabaseScopedObject.SchemaName;
                }

                //Previous state script
                string scriptedText = null;

                // The previous-state script is built only from slot 1, whole object first and then
                // sub-object. If both are null or the flag is false, scriptedText stays null.
                if (createPreviousStateScript)
                {
                    if (m_modifiedObject1 != null)
                        m_modifiedObject1.ScriptCreate(out scriptedText);
                    else if (m_modifiedSubObject1 != null)
                        m_modifiedSubObject1.ScriptCreate(out scriptedText);
                }
                // Assigned on every call, so a disabled or unresolved script always leaves null in
                // PreviousStateScript rather than a stale value.
                operation.PreviousStateScript = scriptedText;

                //Subsequent state script
                scriptedText = null;
                // The subsequent-state script draws only on slot 2 objects. As with the previous
                // state, null is stored when scripting is disabled or nothing was resolved.
                if (createSubsequentStateScript)
                {
                    if (m_modifiedObject2 != null)
                        m_modifiedObject2.ScriptCreate(out scriptedText);
                    if (m_modifiedSubObject2 != null)
                        m_modifiedSubObject2.ScriptCreate(out scriptedText);
                }
                // Like the previous-state script, this is always written, so the operation never
                // keeps a script from an earlier load.
                operation.SubsequentStateScript = scriptedText;
            }
        }

        /// <summary>
        /// If method should use LoadDdlOperationInfo2005 or LoadDdlOperationInfo2000 method
        /// </summary>
        private readonly bool m_use2005Method;

        /// <summary>
        /// Previous database scripter
        /// </summary>
        private readonly Scripting.Scripting m_scripting1;

        /// <summary>
        /// Current database scripter
        /// </summary>
        private readonly Scripting.Scripting m_scripting2;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scripting1">Previous database scripter</param>
        /// <param name="scripting2">Current database scripter</param>
        /// <param name="database">Database object of scripters</param>
        internal LoadDdlOperationInfoHelper(Scripting.Scripting scripting1, Scripting.Scripting scripting2, IDataSource database)
        {
            // Both scripters are kept for the object's lifetime. Every lookup for the state before
            // the change goes to m_scripting1, and every lookup for the state after goes to
            // m_scripting2.
            m_scripting1 = scripting1;
            m_scripting2 = scripting2;

            // Only the version is read from the data source. Version70 and Version80 select the
            // 2000 loaders and the listed later versions select the 2005 loaders. Any other value
            // leaves the readonly field at its default false, so such databases go through the
            // 2000 loaders.
            switch (database.Version)
            {
                case SqlServerVersion.Version70:
                case SqlServerVersion.Version80:
                    m_use2005Method = false;
                    break;
                case SqlServerVersion.Version90:
                case SqlServerVersion.Version100:
                case SqlServerVersion.Version105:
                case SqlServerVersion.Version110:
                case SqlServerVersion.Version120:
                case SqlServerVersion.Version130:
                    m_use2005Method = true;
                    break;
            }
        }

        /// <summary>
        /// Loads DdlLogOperation object with all needed info
        /// </summary>
        /// <param name="ddlOperation">DdlLogOperation object - out parameter passed</param>
        /// <param name="createPreviousStateScript">True if Previous state script should be created</param>
        /// <param name="createSubsequentStateScript">True if Subsequent state script should be created</param>
        internal void LoadDdlOperationInfo(DdlLogOperation ddlOperation, bool createPreviousStateScript, bool createSubsequentStateScript)
        {
            // A DDL operation with no main row change cannot be classified. It is marked internal
            // and returned before OperationType or any name field is touched.
            if (ddlOperation.MainOperation == null)
            {
                // Internal operation
                ddlOperation.IsInternalOperation = true;
                return;
            }

            // Both branches fill the same fields on ddlOperation. They differ only in which
            // catalog tables and column ordinals they expect.
            if (m_use2005Method)
                LoadDdlOperationInfo2005(ddlOperation, createPreviousStateScript, createSubsequentStateScript);
            else
                LoadDdlOperationInfo2000(ddlOperation, createPreviousStateScript, createSubsequentStateScript);

            // The OR keeps an internal flag set by the loader. Any operation whose type stayed
            // None (unknown table, unknown type code, unsupported permission target) is also
            // treated as internal, so callers can rely on non-internal operations having a real
            // type.
            ddlOperation.IsInternalOperation = ddlOperation.IsInternalOperation ||
                                                ddlOperation.OperationType == DdlOperationTypes.None;

        }

        /// <summary>
        /// Scans every DML row change grouped under the DDL operation. Returns true as soon as one
        /// is a row delete on the named table, and false for an empty list. Callers use this to
        /// tell a fresh create (inserts only) from a body replacement (old rows deleted, new rows
        /// inserted).
        /// </summary>
        private static bool ContainsDeleteOperation(DdlLogOperation ddlOperation, string tableName)
        {
            foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
            {
                // The table name must match exactly, brackets included, because the comparison is
                // ordinal. For example, "[dbo].[syscomments]" matches but "dbo.syscomments" does
                // not.
                if (dmlOperation is DeleteRowOperation && dmlOperation.Table.FullName.Equals(tableName, StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        #region Load DDL info SQL 2000

        /// <summary>
        /// Dispatches on the kind of the main row change. Main operations other than insert, delete
        /// or update leave operationType at None and isInternal false, so LoadDdlOperationInfo
        /// later marks them internal.
        /// </summary>
        private void LoadDdlOperationInfo2000(DdlLogOperation ddlOperation, bool createPreviousStateScript, bool createSubsequentStateScript)
        {
            DdlOperationTypes operationType = DdlOperationTypes.None;
            bool isInternal = false;
            // A new holder is created per call, so nothing resolved for one operation can leak
            // into the next.
            ScriptingObjects scriptingObjects = new ScriptingObjects();

            switch (ddlOperation.MainOperation.OperationType)
            {
                case DmlOperationType.InsertRow:
                    isInternal = LoadInsertOperationInfo2000(ddlOperation, scriptingObjects, ref operationType);
                    break;
                case DmlOperationType.DeleteRow:
                    isInternal = LoadDeleteOperationInfo2000(ddlOperation, scriptingObjects, ref operationType);
                    break;
                case DmlOperationType.UpdateRow:
                    isInternal = LoadUpdateOperationInfo2000(ddlOperation, scriptingObjects, ref operationType);
                    break;
            }

            // OperationType must be set before InitializeOperationFields, because that method
            // tests it to decide whether to fill the schema.
            ddlOperation.OperationType = operationType;

            scriptingObjects.InitializeOperationFields(ddlOperation, createPreviousStateScript, createSubsequentStateScript);
            // Written after field initialization. This overwrites any IsInternalOperation value a
            // loader set directly on ddlOperation with the loader's return value.
            ddlOperation.IsInternalOperation = isInternal;
        }

        /// <summary>
        /// The cast guards against a main operation whose kind says insert but whose object is
        /// another type. Such an operation is reported internal with no type.
        /// </summary>
        private bool LoadInsertOperationInfo2000(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            bool isInternal = false;
            InsertRowOperation mainOperation = ddlOperation.MainOperation as InsertRowOperation;
            if (mainOperation == null)
                return true;//Internal

            // The inserted row is taken from the operation's own slot. All later column reads in
            // this method use this single row.
            Row row = mainOperation[mainOperation.SlotId];
            int objId, childId;

            // Only the listed catalog tables are recognised. An insert into any other table leaves
            // the type None.
            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[dbo].[sysobjects]":
                    {
                        // Column 3 holds a two-character type code and column 2 the object id.
                        // Codes are compared exactly, so one-letter codes carry a trailing space,
                        // for example "U " rather than "U".
                        var type = OfflineDataReaderHelper.GetValue(row[3].GetValue()) as string;
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // A null column 9 becomes 0. parentId is just a copy used where the id
                        // names the owning object, and 0 later means "no parent" for defaults.
                        if (!row[9].IsNull)
                            childId = (int)OfflineDataReaderHelper.GetValue(row[9].GetValue());
                        else
                            childId = 0;
                        int parentId = childId;
                        // Each case fixes the create type and resolves names only in the
                        // current-state scripter, since the object did not exist before. A code
                        // not listed leaves the type None.
                        switch (type)
                        {
                            case "U ":
                                operationType = DdlOperationTypes.CreateTable;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            case "V ":
                                operationType = DdlOperationTypes.CreateView;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            case "P ":
                            case "X ":
                                operationType = DdlOperationTypes.CreateProcedure;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            case "FN":
                            case "IF":
                            case "TF":
                                operationType = DdlOperationTypes.CreateFunction;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            // Trigger and parent are both looked up through GetObjectName, and
                            // each call writes isInternal. The flag from the parent lookup is the
                            // one that remains.
                            case "TR":
                                operationType = DdlOperationTypes.CreateTrigger;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                break;
                            case "R ":
                                operationType = DdlOperationTypes.CreateRule;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            // Keys and constraints are stored as sub-objects of the parent table.
                            // The primary key is found from the parent id alone, while foreign
                            // keys also need the constraint's own id.
                            case "PK":
                                operationType = DdlOperationTypes.CreatePrimaryKey;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetPrimaryKeyName(parentId, m_scripting2);
                                break;
                            case "F ":
                                operationType = DdlOperationTypes.CreateForeignKey;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetForeignKeyName(parentId, objId, m_scripting2);
                                break;
                            case "D ":
                                // A default whose column 9 was null (parentId 0) is a standalone
                                // default object. Any non-zero parent makes it a default
                                // constraint on that table.
                                if (parentId == 0)
                                {
                                    operationType = DdlOperationTypes.CreateDefault;
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                }
                                else
                                {
                                    operationType = DdlOperationTypes.CreateDefaultConstraint;
                                    scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                    scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetDefaultConstraintName(parentId, objId, m_scripting2);
                                }
                                break;
                            case "C ":
                                operationType = DdlOperationTypes.CreateCheckConstraint;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetCheckConstraintName(parentId, objId, m_scripting2);
                                break;
                            // A unique constraint is audited as an alteration of its parent table.
                            // The table is resolved in both states so that before and after
                            // scripts can be produced.
                            case "UQ":
                                operationType = DdlOperationTypes.AlterTable;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(parentId, m_scripting1);
                                break;
                        }
                        break;
                    }
                case "[dbo].[systypes]":
                    {
                        // In systypes the id sits in column 4 as a short. The value is unboxed as
                        // short and then widened to int, so reading it as int directly would
                        // throw.
                        objId = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                        operationType = DdlOperationTypes.CreateType;
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTypeName(objId, m_scripting2, out isInternal);
                        break;
                    }
                case "[dbo].[syscolumns]":
                    {
                        // A column row is reported as an alteration of the owning table (column
                        // 2), resolved in both states.
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        operationType = DdlOperationTypes.AlterTable;

                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                        break;
                    }
                case "[dbo].[sysindexes]":
                    {
                        // When column 26 is null the code sets the operation internal and leaves
                        // the type None. Either way, the operation ends up internal after
                        // LoadDdlOperationInfo.
                        if (row[26].IsNull)
                        {
                            //Internal
                            ddlOperation.IsInternalOperation = true;
                            break;
                        }
                        childId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objId = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                        int status = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // Statistics-like rows have bit 0x800000 set or both 0x40 and 0x20 set.
                        // Only the form with 0x40 set and 0x800000 clear becomes CreateStatistics.
                        // For example, status 0x60 gives CreateStatistics, 0x800040 is internal,
                        // and 0x20 falls to CreateIndex.
                        if ((status & 0x800000) > 0 || (status & 0x60) == 0x60)
                        {
                            if ((status & 0x40) > 0 && (status & 0x800000) != 0x800000)
                            {
                                operationType = DdlOperationTypes.CreateStatistics;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(childId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetStatisticName(childId, objId, m_scripting2);
                            }
                            else
                            {
                                //Internal
                                isInternal = true;
                            }
                        }
                        else
                        {
                            operationType = DdlOperationTypes.CreateIndex;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(childId, m_scripting2, out isInternal);
                            // GetIndexName receives operationType by reference, so it may replace
                            // CreateIndex with another type.
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetIndexName(childId, objId, m_scripting2, ref operationType);
                        }
                        break;
                    }
                // A zero id in column 1 is not tied to a schema object. That case breaks out with
                // the type None and no objects, so the operation becomes internal.
                case "[dbo].[syspermissions]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        if (objId == 0)
                        {
                            // DB or schema object permissions - Not supported
                            break;
                        }
                        else
                        {
                            // Any other object permission
                            operationType = DdlOperationTypes.GrantPermissions;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                            break;
                        }
                    }
                // The object whose text changed is resolved in both states. The current-state
                // object alone decides whether this is a create or an alter.
                case "[dbo].[syscomments]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                        SqlObject modObject = scriptingObjects.ModifiedObject2;
                        bool isCreateProcedure = false;
                        // Only procedures can be reported as CreateProcedure here: a procedure
                        // with no syscomments delete in the same DDL operation is new. Any other
                        // class, or a procedure whose old text rows were deleted, takes its type
                        // from GetOperationTypeForAlterBodyObject.
                        if ((modObject != null) && (modObject.ObjectClass == SqlObjClass.Procedure))
                        {
                            isCreateProcedure = !ContainsDeleteOperation(ddlOperation, "[dbo].[syscomments]");
                        }
                        operationType = isCreateProcedure ? DdlOperationTypes.CreateProcedure : ScripterHelper.GetOperationTypeForAlterBodyObject(modObject);

                        // Handle triggers
                        SqlTrigger modObjectTrigger;

                        // If the object in either state is a trigger, its parent table is recorded
                        // for that state, so parent names and schema are filled for trigger
                        // alters.
                        modObjectTrigger = scriptingObjects.ModifiedObject1 as SqlTrigger;
                        if (modObjectTrigger != null)
                            scriptingObjects.ParentObject1 = modObjectTrigger.Parent;

                        modObjectTrigger = scriptingObjects.ModifiedObject2 as SqlTrigger;
                        if (modObjectTrigger != null)
                            scriptingObjects.ParentObject2 = modObjectTrigger.Parent;

                        // The operation is internal when the object is unknown in both states, or
                        // when no type was assigned by the helper.
                        if (((scriptingObjects.ModifiedObject1 == null) && (scriptingObjects.ModifiedObject2 == null)) ||
                              (operationType == 0))
                        {
                            //Internal
                            isInternal = true;
                        }
                        break;
                    }
            }
            return isInternal;
        }

        /// <summary>
        /// Update loader for the 2000 catalog. Only a rename (the name field changed) or a status
        /// change on sysobjects, and any change to syspermissions or syscolumns, produce a type.
        /// </summary>
        private bool LoadUpdateOperationInfo2000(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            bool isInternal = false;
            int objId;
            string type;
            UpdateRowOperation mainOperation = ddlOperation.MainOperation as UpdateRowOperation;
            if (mainOperation == null)
                return true;//Internal

            // List<string>.BinarySearch is used below, which only gives correct results if
            // GetModifiedFields returns the names sorted with the default comparer.
            List<string> modifiedFields = DdlAuditingHelper.GetModifiedFields(mainOperation);

            Row rowAfter = mainOperation.RowAfter;
            Row rowBefore = mainOperation.RowBefore;

            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[dbo].[sysobjects]":
                    {
                        // Type code and column 9 come from the row after the update. Column 9
                        // stays null, not 0, when absent, and later branches tell the two apart.
                        type = OfflineDataReaderHelper.GetValue(rowAfter[3].GetValue()) as string;
                        int? childId = null;
                        if (!rowAfter[9].IsNull)
                            childId = (int)OfflineDataReaderHelper.GetValue(rowAfter[9].GetValue());

                        // A changed name is a rename. The object id is taken from column 2 of the
                        // new row, and both states are resolved so the old and new names can be
                        // compared.
                        if (modifiedFields.BinarySearch("name") >= 0)
                        {
                            objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[2].GetValue());
                            switch (type)
                            {
                                // Constraint renames need column 9 to be non-null. childId.Value
                                // throws InvalidOperationException otherwise. The previous-state
                                // parent lookup is the only one in this branch that sets
                                // isInternal.
                                case "F ":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetForeignKeyName(childId.Value, objId, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetForeignKeyName(childId.Value, objId, m_scripting2);
                                        break;
                                    }
                                case "PK":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetPrimaryKeyName(childId.Value, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetPrimaryKeyName(childId.Value, m_scripting2);
                                        break;
                                    }
                                // A unique constraint's index id comes from a sysindexes row
                                // change in the same DDL operation. If several match, the last one
                                // read wins. With none, the rename is marked internal.
                                case "UQ":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        int? indexId = null;
                                        foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                        {
                                            if (dmlOperation.Table.FullName == "[dbo].[sysindexes]")
                                            {
                                                Row row = DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation);
                                                if (rowAfter != null)
                                                    indexId = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                                            }
                                        }

                                        if (indexId != null)
                                        {
                                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetIndexName(childId.Value, indexId.Value, m_scripting1);
                                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetIndexName(childId.Value, indexId.Value, m_scripting2);
                                        }
                                        else
                                        {
                                            //internal
                                            isInternal = true;
                                        }
                                        break;
                                    }
                                case "C ":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetCheckConstraintName(childId.Value, objId, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetCheckConstraintName(childId.Value, objId, m_scripting2);
                                        break;
                                    }
                                // A default with no column 9 value is a standalone default and is
                                // renamed as an object. Otherwise it is renamed as a default
                                // constraint of that table.
                                case "D ":
                                    {
                                        if (childId == null)
                                        {
                                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                            operationType = DdlOperationTypes.RenameObject;
                                        }
                                        else
                                        {
                                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                            scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetDefaultConstraintName(childId.Value, objId, m_scripting1);
                                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetDefaultConstraintName(childId.Value, objId, m_scripting2);
                                            operationType = DdlOperationTypes.RenameObject;
                                        }
                                        break;
                                    }
                                // Every other type code (tables, views, procedures and so on) is
                                // renamed as a whole object.
                                default:
                                    {
                                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                        operationType = DdlOperationTypes.RenameObject;
                                        break;
                                    }
                            }
                        }
                        else if (modifiedFields.BinarySearch("status") >= 0)
                        {
                            // When the helper returns true for arguments 3 and 6, the object in
                            // column 9 is the one altered and the type is AlterTable. Otherwise
                            // the row's own object (column 2) is used and no type is chosen yet.
                            if (DdlScriptHelper.AreCheckConstraintTypeAndStatus(mainOperation, 3, 6))
                            {
                                //Parent - Affected table needs be alter
                                objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[9].GetValue());
                                operationType = DdlOperationTypes.AlterTable;
                            }
                            else
                            {
                                //Current object - Direct object must be altered
                                objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[2].GetValue());
                            }
                            // Both states are resolved in either branch. isInternal comes from the
                            // previous-state lookup only.
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                            // Trigger rows ("TR" or "TA") become EnableDisableTrigger, with the
                            // parent resolved when column 9 has a value. An AlterTable whose
                            // column 9 value is 0 is marked internal.
                            if (!string.IsNullOrEmpty(type) && (type.Equals("TR", StringComparison.Ordinal) || type.Equals("TA", StringComparison.Ordinal)))
                            {
                                operationType = DdlOperationTypes.EnableDisableTrigger;
                                if (childId.HasValue)
                                {
                                    scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                    scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                }
                            }
                            else if ((operationType == DdlOperationTypes.AlterTable) &&
                                     (childId.HasValue && childId.Value == 0))
                            {
                                //Internal
                                isInternal = true;
                            }
                        }
                        break;
                    }
                // Permission changes on the 2000 catalog default to GrantPermissions. The
                // comparisons below can turn the type into RevokePermissions.
                case "[dbo].[syspermissions]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                        if (objId == 0)
                        {
                            // DB or schema object permissions - not supported
                            break;
                        }
                        else
                        {
                            // Any other object permission
                            operationType = DdlOperationTypes.GrantPermissions;
                            // Without a before image nothing can be compared, so the type stays
                            // GrantPermissions.
                            if (rowBefore != null)
                            {
                                short actionBefore = (short)OfflineDataReaderHelper.GetValue(rowBefore[4].GetValue());
                                short columnBefore = (short)OfflineDataReaderHelper.GetValue(rowBefore[5].GetValue());
                                short actionAfter = (short)OfflineDataReaderHelper.GetValue(rowAfter[4].GetValue());
                                short columnAfter = (short)OfflineDataReaderHelper.GetValue(rowAfter[5].GetValue());

                                // in this case only one (table/column)level privilege can be present
                                if (columnBefore != columnAfter || actionBefore != actionAfter)
                                {
                                    // Each bit from 1 to 32 that was set before, in either the
                                    // action or the column value, and is clear in both afterwards,
                                    // marks a revoke. For example, actionBefore 3, actionAfter 1
                                    // and both column values 0 give a revoke at bit 2. The break
                                    // leaves only this loop.
                                    foreach (short testedAction in new[] { 1, 2, 4, 8, 16, 32 })
                                    {
                                        if ((actionBefore & testedAction) > 0 || (columnBefore & testedAction) > 0)
                                        {
                                            if ((actionAfter & testedAction) == 0 && (columnAfter & testedAction) == 0)
                                            {
                                                operationType = DdlOperationTypes.RevokePermissions;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Ordinals are read in pairs (6,7), (8,9), (10,11) as normal
                                    // and cascade bitmaps, with i stepping by 2. A null column
                                    // becomes a null array, which GetIsChecked and GetMinLength
                                    // treat as empty.
                                    int[] ordinals = new[] { 6, 7, 8, 9, 10, 11 };
                                    bool isRevoke = false;
                                    for (int i = 0; i < ordinals.Length; i += 2)
                                    {
                                        // Is true if Grant With Keep On or HIERARCHY Revoke
                                        int actionOrdinalNormal = ordinals[i];
                                        int actionOrdinalCascade = ordinals[i + 1];

                                        byte[] actionNormalBefore = rowBefore[actionOrdinalNormal].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(rowBefore[actionOrdinalNormal]);
                                        byte[] actionCascadeBefore = rowBefore[actionOrdinalCascade].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(rowBefore[actionOrdinalCascade]);
                                        byte[] actionNormalAfter = rowAfter[actionOrdinalNormal].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(rowAfter[actionOrdinalNormal]);
                                        byte[] actionCascadeAfter = rowAfter[actionOrdinalCascade].IsNull ? null : OfflineDataReaderHelper.ReadSqlBytes(rowAfter[actionOrdinalCascade]);

                                        // A pair with no bits before cannot show a revoke and is
                                        // skipped. A pair that had data before and has none after
                                        // is a revoke at once.
                                        if (actionNormalBefore != null || actionCascadeBefore != null)
                                        {
                                            if (actionNormalAfter == null && actionCascadeAfter == null)
                                            {
                                                operationType = DdlOperationTypes.RevokePermissions;
                                                break;
                                            }

                                            // When bitmaps shrink (shorter combined length after
                                            // the change), the code treats that as a revoke
                                            // without testing bits. When the lengths are equal,
                                            // each byte is tested bit by bit. A growing bitmap is
                                            // not treated as a revoke for that pair.
                                            int beforeMinLength = GetMinLength(actionNormalBefore, actionCascadeBefore);
                                            int afterMinLength = GetMinLength(actionNormalAfter, actionCascadeAfter);

                                            if (beforeMinLength > afterMinLength)
                                            {
                                                operationType = DdlOperationTypes.RevokePermissions;
                                                break;
                                            }
                                            if (beforeMinLength == afterMinLength)
                                            {
                                                // isRevoke is needed because a break from the inner
                                                // foreach only leaves that loop. The flag is checked
                                                // after each byte and again after each pair to stop
                                                // all three loops.
                                                byte[] tested = new byte[] { 1, 2, 4, 8, 16, 32, 64, 128 };
                                                for (int index = 0; index < beforeMinLength; ++index)
                                                {
                                                    foreach (byte flag in tested)
                                                    {
                                                        if (GetIsChecked(actionNormalBefore, index, flag) || GetIsChecked(actionCascadeBefore, index, flag))
                                                        {
                                                            if (!GetIsChecked(actionNormalAfter, index, flag) && !GetIsChecked(actionCascadeAfter, index, flag))
                                                            {
                                                                operationType = DdlOperationTypes.RevokePermissions;
                                                                isRevoke = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    if (isRevoke)
                                                        break;
                                                }
                                            }
                                        }
                                        if (isRevoke)
                                            break;
                                    }
                                }
                            }
                            // Whatever permission type was chosen, the object is resolved in both
                            // states. isInternal comes from the current-state lookup here.
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                            break;
                        }
                    }
                // A changed column row is reported as an alteration of the owning table, exactly
                // as for inserts and deletes on syscolumns.
                case "[dbo].[syscolumns]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[2].GetValue());

                        operationType = DdlOperationTypes.AlterTable;

                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                        break;
                    }
            }
            return isInternal;
        }

        /// <summary>
        /// A null bitmap or an index past its end counts as "bit not set". This lets bitmaps of
        /// different lengths, or missing ones, be compared without bounds checks at the call site.
        /// </summary>
        private static bool GetIsChecked(byte[] bitmap, int index, byte flag)
        {
            if (bitmap == null)
                return false;

            if ((index >= bitmap.Length))
                return false;

            // Example: bitmap = {0x05}, index 0 and flag 4 gives true; flag 2 gives false.
            return ((bitmap[index] & flag) > 0);
        }

        /// <summary>
        /// An empty side does not pull the minimum down. For example, null and a 3-byte array give
        /// 3, 2 bytes and 5 bytes give 2, and two nulls give 0.
        /// </summary>
        private static int GetMinLength(ICollection<byte> x, ICollection<byte> y)
        {
            int firstCount = x == null ? 0 : x.Count;
            int secondCount = y == null ? 0 : y.Count;
            if (firstCount == 0)
                return secondCount;
            if (secondCount == 0)
                return firstCount;
            return Math.Min(firstCount, secondCount);
        }

        /// <summary>
        /// Determines Delete operation type in DDLAuditing tables - Do not used for updates ow
        /// </summary>
        /// <param name="ddlOperation">operation to be processed, main operation must be Delete</param>
        /// <param name="operationType">Out parameter of the resulting DdlOperationType</param>
        /// <returns>true if dml operation is internal</returns>
        private bool LoadDeleteOperationInfo2000(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {Row row;
            // Mirrors the insert loader, but resolves objects in the previous-state scripter,
            // since a dropped object exists only before the change.
            bool isInternal = false;
            int objId, childId;
            DeleteRowOperation mainOperation = ddlOperation.MainOperation as DeleteRowOperation;
            if (mainOperation == null)
                return true;//Internal

            // The deleted row is read from the operation's slot, as in the insert loader.
            row = mainOperation[mainOperation.SlotId];
            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[dbo].[sysobjects]":
                    {
                        var type = OfflineDataReaderHelper.GetValue(row[3].GetValue()) as string;
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        if (!row[9].IsNull)
                            childId = (int)OfflineDataReaderHelper.GetValue(row[9].GetValue());
                        else
                            childId = 0;
                        // Same type-code mapping as for inserts, with Drop types and slot 1.
                        // Unlisted codes leave the type None.
                        switch (type)
                        {
                            case "U ":
                                operationType = DdlOperationTypes.DropTable;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "V ":
                                operationType = DdlOperationTypes.DropView;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "P ":
                            case "X ":
                                operationType = DdlOperationTypes.DropProcedure;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "FN":
                            case "TF":
                            case "IF":
                                operationType = DdlOperationTypes.DropFunction;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "TR":
                                operationType = DdlOperationTypes.DropTrigger;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                break;
                            case "R ":
                                operationType = DdlOperationTypes.DropRule;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "PK":
                                operationType = DdlOperationTypes.DropPrimaryKey;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetPrimaryKeyName(childId, m_scripting1);
                                break;
                            case "F ":
                                operationType = DdlOperationTypes.DropForeignKey;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetForeignKeyName(childId, objId, m_scripting1);
                                break;
                            case "D ":
                                if (childId == 0)
                                {
                                    operationType = DdlOperationTypes.DropDefault;
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                }
                                else
                                {
                                    operationType = DdlOperationTypes.DropDefaultConstraint;
                                    scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                    scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetDefaultConstraintName(childId, objId, m_scripting1);
                                }
                                break;
                            case "C ":
                                operationType = DdlOperationTypes.DropCheckConstraint;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetCheckConstraintName(childId, objId, m_scripting1);
                                break;
                            // Dropping a unique constraint is audited as altering the parent
                            // table, with the table resolved in both states. isInternal comes from
                            // the current-state lookup.
                            case "UQ":
                                operationType = DdlOperationTypes.AlterTable;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(childId, m_scripting1);
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(childId, m_scripting2, out isInternal);
                                break;
                        }
                        break;
                    }
                case "[dbo].[systypes]":
                    {
                        // As in the insert loader, the type id is read from column 4 as a short
                        // and widened.
                        objId = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                        operationType = DdlOperationTypes.DropType;
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTypeName(objId, m_scripting1, out isInternal);
                        break;
                    }
                case "[dbo].[syscolumns]":
                    {
                        // Column deletes are table alterations. Here the current-state lookup
                        // supplies isInternal.
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());

                        operationType = DdlOperationTypes.AlterTable;

                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                        break;
                    }
                case "[dbo].[sysindexes]":
                    {
                        // A null column 26 is handled as for inserts. The type stays None, so the
                        // operation ends up internal.
                        if (row[26].IsNull)
                        {
                            //Internal
                            ddlOperation.IsInternalOperation = true;
                            break;
                        }
                        childId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objId = (short)OfflineDataReaderHelper.GetValue(row[4].GetValue());
                        int status = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // Unlike the insert loader, every row passing the statistics test becomes
                        // DropStatistics, with no narrower check. For example, status 0x800000
                        // gives DropStatistics, and status 0x20 gives DropIndex.
                        if ((status & 0x800000) > 0 || (status & 0x60) == 0x60)
                        {
                            operationType = DdlOperationTypes.DropStatistics;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetStatisticName(childId, objId, m_scripting1);
                        }
                        else
                        {
                            operationType = DdlOperationTypes.DropIndex;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetIndexName(childId, objId, m_scripting1, ref operationType);
                        }
                        break;
                    }
                case "[dbo].[syspermissions]":
                    {
                        // A deleted permission row is always a revoke. A zero id still leaves no
                        // objects resolved.
                        operationType = DdlOperationTypes.RevokePermissions;
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        if (objId == 0)
                        {
                            // DB or schema object permissions - Not supported
                            break;
                        }
                        else
                        {
                            // Any other object permission
                            operationType = DdlOperationTypes.RevokePermissions;
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                            break;
                        }
                    }
            }
            return isInternal;
        }

        #endregion

        #region Load DDL info SQL 2005
        /// <summary>
        /// Same flow as the 2000 dispatcher, but every loader reads the 2005 catalog tables and
        /// their column layout.
        /// </summary>
        private void LoadDdlOperationInfo2005(DdlLogOperation ddlOperation, bool createPreviousStateScript, bool createSubsequentStateScript)
        {
            DdlOperationTypes operationType = DdlOperationTypes.None;
            ScriptingObjects scriptingObjects = new ScriptingObjects();
            bool isInternal = false;

            switch (ddlOperation.MainOperation.OperationType)
            {
                case DmlOperationType.InsertRow:
                    isInternal = LoadInsertOperationInfo2005(ddlOperation, scriptingObjects, ref operationType);
                    break;
                case DmlOperationType.DeleteRow:
                    isInternal = LoadDeleteOperationInfo2005(ddlOperation, scriptingObjects, ref operationType);
                    break;
                case DmlOperationType.UpdateRow:
                    isInternal = LoadUpdateOperationInfo2005(ddlOperation, scriptingObjects, ref operationType);
                    break;
            }

            ddlOperation.OperationType = operationType;

            scriptingObjects.InitializeOperationFields(ddlOperation, createPreviousStateScript, createSubsequentStateScript);
            ddlOperation.IsInternalOperation = isInternal;
        }

        /// <summary>
        /// Determines operation type based on change to the recorded database from operation on object to object
        /// </summary>
        /// <param name="ddlOperation">Operation to be processed by DdlHelper </param>
        /// <param name="operationType">In out parameter of the resulting DdlOperationType</param>
        /// <returns>True if operation is internal</returns>
        private bool LoadInsertOperationInfo2005(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            // Insert loader for the 2005 catalog. It covers more object kinds than the 2000
            // loader, including sequences, permissions with explicit state codes, object values
            // and schemas.
            bool isInternal = false;
            InsertRowOperation mainOperation = ddlOperation.MainOperation as InsertRowOperation;
            if (mainOperation == null)
                return true;//Internal

            Row row = mainOperation[mainOperation.SlotId];
            int objId, childId;
            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[sys].[sysschobjs]":
                    {
                        // In sysschobjs the type code is column 6, the object id column 1 and the
                        // owning id column 7. A null column 7 becomes 0, as in the 2000 loader.
                        var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        childId = row[7].IsNull ? 0 : (int)OfflineDataReaderHelper.GetValue(row[7].GetValue());
                        int parentId = childId;
                        switch (type)
                        {
                            case "U ":
                                operationType = DdlOperationTypes.CreateTable;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            case "V ":
                                operationType = DdlOperationTypes.CreateView;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            // Procedure codes "P " and "PC" both map to CreateProcedure. Five
                            // function codes map to CreateFunction.
                            case "P ":
                            case "PC":
                                operationType = DdlOperationTypes.CreateProcedure;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            case "FN":
                            case "FT":
                            case "FS":
                            case "IF":
                            case "TF":
                                operationType = DdlOperationTypes.CreateFunction;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            // A trigger with a non-zero owning id is a table trigger, resolved
                            // with its parent. A zero id means no owning table, and the trigger is
                            // found through GetDdlTrigger instead.
                            case "TA":
                            case "TR":
                                operationType = DdlOperationTypes.CreateTrigger;
                                if (childId != 0)
                                {
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                    scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                }
                                else
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetDdlTrigger(objId, m_scripting2, out isInternal);
                                break;
                            case "R ":
                                operationType = DdlOperationTypes.CreateRule;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                            // With exactly two DML rows, a syssingleobjrefs row whose column 1
                            // byte equals 93 marks the key as internal. The early break then
                            // leaves the type None and resolves nothing.
                            case "PK":
                                if (ddlOperation.DmlOperations.Count == 2)// Check to separate not like
                                {
                                    foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                    {
                                        if ((dmlOperation.Table.FullName == "[sys].[syssingleobjrefs]") &&
                                            ((byte)OfflineDataReaderHelper.GetValue(DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation)[1].GetValue()) == 93))
                                        {
                                            isInternal = true;
                                        }
                                    }
                                }
                                if (isInternal)
                                    break;
                                operationType = DdlOperationTypes.CreatePrimaryKey;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetPrimaryKeyName(parentId, m_scripting2);
                                break;
                            case "F ":
                                operationType = DdlOperationTypes.CreateForeignKey;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetForeignKeyName(parentId, objId, m_scripting2);
                                break;
                            case "D ":
                                if (parentId == 0)
                                {
                                    operationType = DdlOperationTypes.CreateDefault;
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                }
                                else
                                {
                                    operationType = DdlOperationTypes.CreateDefaultConstraint;
                                    scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                    scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetDefaultConstraintName(parentId, objId, m_scripting2);
                                }
                                break;
                            case "C ":
                                operationType = DdlOperationTypes.CreateCheckConstraint;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetCheckConstraintName(parentId, objId, m_scripting2);
                                break;
                            // Unlike the 2000 loader, only the current-state table is resolved
                            // here, so no previous-state script is made for this case.
                            case "UQ":
                                operationType = DdlOperationTypes.AlterTable;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternal);
                                break;
                            // "SO" rows map to CreateSequence, resolved in the current state.
                            case "SO":
                                operationType = DdlOperationTypes.CreateSequence;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                break;
                        }
                        break;
                    }
                case "[sys].[sysscalartypes]":
                    {
                        // In sysscalartypes the type id is column 1 and is read as an int, unlike
                        // the short read on the 2000 path.
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        operationType = DdlOperationTypes.CreateType;
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTypeName(objId, m_scripting2, out isInternal);
                        break;
                    }
                case "[sys].[syscolpars]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        operationType = DdlOperationTypes.AlterTable;

                        // Both states are looked up through GetObjectName, so isInternal reflects
                        // the current-state lookup, which runs last.
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);

                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                        break;
                    }
                case "[sys].[sysidxstats]":
                    {
                        // A null column 3 marks the row internal, as the existing note says. The
                        // type stays None and the operation is classified internal.
                        if (row[3].IsNull)
                        {
                            // Internal Op - Do bulk insert for UPDATE - ignore
                            ddlOperation.IsInternalOperation = true;
                            break;
                        }
                        childId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // Status comes from GetStatusForSysIndex, which can take a later value
                        // from an update in the same operation instead of the inserted row.
                        int status = GetStatusForSysIndex(ddlOperation);

                        // Bit 0x1 means index, checked first. Otherwise a set 0x2000 bit (0x1 is
                        // already excluded) means internal, and only then does bit 0x2 mean
                        // statistics. For example, 0x2002 is internal, 0x2 is CreateStatistics,
                        // and 0 leaves None.
                        if ((status & 0x1) == 0x1)
                        {
                            operationType = DdlOperationTypes.CreateIndex;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(childId, m_scripting2, out isInternal);
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetIndexName(childId, objId, m_scripting2, ref operationType);
                        }
                        else if ((status & 0x2001) != 0)
                        {
                            // Internal - do nothing
                            isInternal = true;
                        }
                        else if ((status & 0x2) == 0x2)
                        {
                            operationType = DdlOperationTypes.CreateStatistics;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(childId, m_scripting2, out isInternal);
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetStatisticName(childId, objId, m_scripting2);
                        }
                        break;
                    }
                case "[sys].[sysprivs]":
                    {
                        // Column 7 holds a state letter. "G", "W" and "D" all yield
                        // GrantPermissions and "R" yields RevokePermissions. Any other value
                        // leaves the type as received.
                        switch (OfflineDataReaderHelper.GetValue(row[7].GetValue()) as string)
                        {
                            case "G":
                            case "W":
                            case "D":
                                operationType = DdlOperationTypes.GrantPermissions;
                                break;
                            case "R":
                                operationType = DdlOperationTypes.RevokePermissions;
                                break;
                        }
                        byte action = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // The action byte (column 1) and object id (column 2) go to the helper.
                        // The helper receives the type by reference, so it can change it.
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetModifiedObjectForPermission(objId, action, m_scripting2, ref operationType, out isInternal);
                        break;
                    }
                case "[sys].[sysobjvalues]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // Column 1 is a value number that selects the kind of change. Only the
                        // four listed values are classified, and all others are internal.
                        byte valueNumber = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        switch (valueNumber)
                        {
                            // Value 1 follows the same create-or-alter test as syscomments on the
                            // 2000 path, except that the object class is not checked. Without a
                            // matching delete it becomes CreateProcedure, and the break skips
                            // trigger-parent handling.
                            case 1:
                                {
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                    var isCreateProcedure = !ContainsDeleteOperation(ddlOperation, "[sys].[sysobjvalues]");

                                    if (isCreateProcedure)
                                    {
                                        operationType = DdlOperationTypes.CreateProcedure;
                                        break;
                                    }
                                    // Otherwise the alter type comes from the current-state
                                    // object, and trigger parents are then taken from each state's
                                    // trigger object.
                                    operationType = ScripterHelper.GetOperationTypeForAlterBodyObject(scriptingObjects.ModifiedObject2);

                                    // Handle triggers
                                    SqlTrigger modObjectTrigger;

                                    modObjectTrigger = scriptingObjects.ModifiedObject1 as SqlTrigger;
                                    if (modObjectTrigger != null)
                                        scriptingObjects.ParentObject1 = modObjectTrigger.Parent;

                                    modObjectTrigger = scriptingObjects.ModifiedObject2 as SqlTrigger;
                                    if (modObjectTrigger != null)
                                        scriptingObjects.ParentObject2 = modObjectTrigger.Parent;
                                    break;
                                }
                            // Values 0x3F and 0x5F look up both states through GetObjectName, so
                            // the current-state lookup sets isInternal.
                            case 0x3F:
                                {
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                    operationType = DdlOperationTypes.AlterSequence;
                                    break;
                                }
                            case 0x5F:
                                {
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                                    operationType = DdlOperationTypes.AlterTable;
                                    break;
                                }
                            // Value 0x62 also yields AlterTable, but takes the current state from
                            // GetTopObjectById, so isInternal comes from the previous-state
                            // lookup.
                            case 0x62:
                                {
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                    operationType = DdlOperationTypes.AlterTable;
                                    break;
                                }
                            default:
                                //Internal
                                isInternal = true;
                                break;
                        }
                        break;
                    }
                case "[sys].[sysclsobjs]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // Only rows whose column 1 byte equals 0x32 are classified. The id is
                        // resolved as a schema in both states, and InitializeOperationFields then
                        // skips schema assignment for this type.
                        if ((byte)OfflineDataReaderHelper.GetValue(row[1].GetValue()) == 0x32)
                        {
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetSchemaById(objId, m_scripting1);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetSchemaById(objId, m_scripting2);
                            operationType = DdlOperationTypes.CreateSchema;
                        }
                        else
                        {
                            //Internal
                            isInternal = true;
                        }
                        break;
                    }
            }

            return isInternal;
        }

        private bool LoadUpdateOperationInfo2005(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            // Update loader for the 2005 catalog. It mirrors the 2000 update loader for renames
            // and status changes, and treats permission and column updates separately.
            bool isInternal = false;
            int objId;
            string type;
            UpdateRowOperation mainOperation = ddlOperation.MainOperation as UpdateRowOperation;
            if (mainOperation == null)
                return true;//Internal

            // As on the 2000 path, BinarySearch requires the field names to come back sorted.
            var modifiedFields = DdlAuditingHelper.GetModifiedFields(mainOperation);

            Row rowAfter = mainOperation.RowAfter;

            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[sys].[sysschobjs]":
                    {
                        type = OfflineDataReaderHelper.GetValue(rowAfter[6].GetValue()) as string;
                        int? childId = null;
                        if (!rowAfter[7].IsNull)
                            childId = (int)OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue());
                        // Rename handling matches the 2000 loader case for case, using columns 1
                        // and 7 of the new row. Constraint cases need column 7 to be non-null for
                        // childId.Value.
                        if (modifiedFields.BinarySearch("name") >= 0)
                        {
                            objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                            switch (type)
                            {
                                case "F ":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetForeignKeyName(childId.Value, objId, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetForeignKeyName(childId.Value, objId, m_scripting2);
                                        break;
                                    }
                                case "PK":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetPrimaryKeyName(childId.Value, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetPrimaryKeyName(childId.Value, m_scripting2);
                                        break;
                                    }
                                case "UQ":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        int? indexId = null;
                                        foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                        {
                                            // The index id for a unique constraint rename is read
                                            // from column 2 of a sysidxstats row change in the
                                            // same operation. The last such row wins, and none
                                            // makes the rename internal.
                                            if (dmlOperation.Table.FullName == "[sys].[sysidxstats]")
                                            {
                                                Row row = DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation);
                                                if (rowAfter != null)
                                                    indexId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                                            }
                                        }

                                        if (indexId != null)
                                        {
                                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetIndexName(childId.Value, indexId.Value, m_scripting1);
                                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetIndexName(childId.Value, indexId.Value, m_scripting2);
                                        }
                                        else
                                        {
                                            //internal
                                            isInternal = true;
                                        }
                                        break;
                                    }
                                case "C ":
                                    {
                                        operationType = DdlOperationTypes.RenameObject;
                                        scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                        scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetCheckConstraintName(childId.Value, objId, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetCheckConstraintName(childId.Value, objId, m_scripting2);
                                        break;
                                    }
                                case "D ":
                                    {
                                        if (childId == null)
                                        {
                                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                            operationType = DdlOperationTypes.RenameObject;
                                        }
                                        else
                                        {
                                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                            scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(childId.Value, m_scripting2);
                                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetDefaultConstraintName(childId.Value, objId, m_scripting1);
                                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetDefaultConstraintName(childId.Value, objId, m_scripting2);
                                            operationType = DdlOperationTypes.RenameObject;
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                        operationType = DdlOperationTypes.RenameObject;
                                        break;
                                    }
                            }
                        }
                        else if (modifiedFields.BinarySearch("status") >= 0)
                        {
                            // When the helper returns true for arguments 6 and 5, the object in
                            // column 7 is altered. Otherwise the row's own object in column 1 is
                            // used.
                            if (DdlScriptHelper.AreCheckConstraintTypeAndStatus(mainOperation, 6, 5))
                            {
                                //Parent - Affected table needs be alter
                                objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue());
                            }
                            else
                            {
                                // Direct object must be drop and created
                                objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                            }
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                            // Unlike the 2000 path, a status change always gets a type: trigger
                            // codes give EnableDisableTrigger and everything else gives
                            // AlterTable.
                            operationType = !string.IsNullOrEmpty(type) && (type.Equals("TR", StringComparison.Ordinal) || type.Equals("TA", StringComparison.Ordinal))
                                ? DdlOperationTypes.EnableDisableTrigger
                                : DdlOperationTypes.AlterTable;
                            if ((operationType == DdlOperationTypes.EnableDisableTrigger) &&
                                (childId != null))
                            {
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId.Value, m_scripting1, out isInternal);
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(childId.Value, m_scripting2, out isInternal);
                                // Inside a trigger branch, an owning id of 0 means the trigger has
                                // no table. Both states are then re-resolved by id with
                                // GetDdlTriggerById, replacing the objects found above.
                                if (childId == 0)
                                {
                                    // For DDL Triggers get the object by id - if we recreate the table name can change
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetDdlTriggerById(objId, m_scripting1);
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetDdlTriggerById(objId, m_scripting2);
                                }
                            }
                            else if ((operationType == DdlOperationTypes.AlterTable) && (childId != null)
                                && (childId.Value == 0))
                            {
                                //Internal
                                isInternal = true;
                            }
                        }
                        break;
                    }
                case "[sys].[sysprivs]":
                    {
                        // State letters map as in the insert loader.
                        switch (OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue()) as string)
                        {
                            case "G":
                            case "W":
                            case "D":
                                operationType = DdlOperationTypes.GrantPermissions;
                                break;
                            case "R":
                                operationType = DdlOperationTypes.RevokePermissions;
                                break;
                        }
                        byte action = (byte)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                        objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[2].GetValue());
                        // Both lookups share the same ref operationType, so the current-state call
                        // sees any change made by the previous-state call. isInternal comes from
                        // the second call.
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetModifiedObjectForPermission(objId, action, m_scripting1, ref operationType, out isInternal);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetModifiedObjectForPermission(objId, action, m_scripting2, ref operationType, out isInternal);
                        break;
                    }
                case "[sys].[syscolpars]":
                    {
                        // Column changes are table alterations. isInternal comes from the
                        // current-state GetObjectName call.
                        objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());

                        operationType = DdlOperationTypes.AlterTable;

                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                        break;
                    }
            }
            return isInternal;
        }

        /// <summary>
        /// Determines Delete operation type in DDLAuditing tables - Do not used for updates ow
        /// </summary>
        /// <param name="ddlOperation">Delete operation to be processed</param>
        /// <param name="operationType">Out parameter of the resulting DdlOperationType</param>
        /// <returns>True if DML operation is internal</returns>
        private bool LoadDeleteOperationInfo2005(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            // Drop loader for the 2005 catalog, resolving mostly in the previous state and
            // mirroring the insert loader's cases.
            bool isInternal = false;
            int objId, childId;
            DeleteRowOperation mainOperation = ddlOperation.MainOperation as DeleteRowOperation;
            if (mainOperation == null)
                return true;//Internal

            Row row = mainOperation[mainOperation.SlotId];
            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[sys].[sysschobjs]":
                    {
                        var type = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        // A null column 7 becomes 0, which the trigger and default cases use to
                        // pick their variant.
                        childId = row[7].IsNull ? 0 : (int)OfflineDataReaderHelper.GetValue(row[7].GetValue());
                        switch (type)
                        {
                            case "U ":
                                operationType = DdlOperationTypes.DropTable;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "V ":
                                operationType = DdlOperationTypes.DropView;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "P ":
                            case "PC":
                                operationType = DdlOperationTypes.DropProcedure;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            case "FN":
                            case "FS":
                            case "FT":
                            case "IF":
                            case "TF":
                                operationType = DdlOperationTypes.DropFunction;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            // A trigger with an owning table is dropped with its parent resolved.
                            // Otherwise it is looked up as a trigger with no table through
                            // GetDdlTrigger.
                            case "TA":
                            case "TR":
                                operationType = DdlOperationTypes.DropTrigger;
                                if (childId != 0)
                                {
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                    scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                }
                                else
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetDdlTrigger(objId, m_scripting1, out isInternal);
                                break;
                            case "R ":
                                operationType = DdlOperationTypes.DropRule;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                            // The same two-row syssingleobjrefs test as for inserts makes a key
                            // drop internal and leaves its type None.
                            case "PK":
                                if (ddlOperation.DmlOperations.Count == 2)
                                {
                                    foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                    {
                                        if ((dmlOperation.Table.FullName == "[sys].[syssingleobjrefs]") &&
                                            ((byte)OfflineDataReaderHelper.GetValue(DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation)[1].GetValue()) == 93))
                                        {
                                            isInternal = true;
                                        }
                                    }
                                }
                                if (isInternal)
                                    break;
                                operationType = DdlOperationTypes.DropPrimaryKey;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetPrimaryKeyName(childId, m_scripting1);
                                break;
                            case "F ":
                                operationType = DdlOperationTypes.DropForeignKey;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetForeignKeyName(childId, objId, m_scripting1);
                                break;
                            case "D ":
                                if (childId == 0)
                                {
                                    operationType = DdlOperationTypes.DropDefault;
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                }
                                else
                                {
                                    operationType = DdlOperationTypes.DropDefaultConstraint;
                                    scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                    scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetDefaultConstraintName(childId, objId, m_scripting1);
                                }
                                break;
                            case "C ":
                                operationType = DdlOperationTypes.DropCheckConstraint;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetCheckConstraintName(childId, objId, m_scripting1);
                                break;
                            // A dropped unique constraint is audited as altering its table in both
                            // states, matching the 2000 drop loader.
                            case "UQ":
                                operationType = DdlOperationTypes.AlterTable;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(childId, m_scripting1);
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(childId, m_scripting2, out isInternal);
                                break;
                            // "SO" rows map to DropSequence, resolved only in the previous state.
                            case "SO":
                                operationType = DdlOperationTypes.DropSequence;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                                break;
                        }
                        break;
                    }
                // The type id is column 1, read as an int, as in the 2005 insert loader.
                case "[sys].[sysscalartypes]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        operationType = DdlOperationTypes.DropType;
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTypeName(objId, m_scripting1, out isInternal);
                        break;
                    }
                case "[sys].[syscolpars]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());

                        operationType = DdlOperationTypes.AlterTable;

                        // Column deletes are table alterations. The current-state lookup supplies
                        // isInternal.
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objId, m_scripting1);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objId, m_scripting2, out isInternal);
                        break;
                    }
                case "[sys].[sysidxstats]":
                    {
                        // A null column 3 is handled as in the insert loader and leads to an
                        // internal operation.
                        if (row[3].IsNull)
                        {
                            // Internal Op - Do bulk insert for UPDATE - ignore
                            ddlOperation.IsInternalOperation = true;
                            break;
                        }
                        childId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        int status = GetStatusForSysIndex(ddlOperation);

                        // Same bit order as for inserts: 0x1 gives DropIndex, then a set 0x2000
                        // gives internal, then 0x2 gives DropStatistics.
                        if ((status & 0x1) == 0x1)
                        {
                            operationType = DdlOperationTypes.DropIndex;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetIndexName(childId, objId, m_scripting1, ref operationType);
                        }
                        else if ((status & 0x2001) != 0)
                        {
                            // Internal - do nothing
                            isInternal = true;
                        }
                        else if ((status & 0x2) == 0x2)
                        {
                            operationType = DdlOperationTypes.DropStatistics;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(childId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetStatisticName(childId, objId, m_scripting1);
                        }
                        break;
                    }
                case "[sys].[sysprivs]":
                    {
                        operationType = DdlOperationTypes.RevokePermissions;
                        byte action = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // A deleted permission row starts as RevokePermissions. The current-state
                        // lookup runs first here, and the previous-state call runs last and
                        // supplies isInternal.
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetModifiedObjectForPermission(objId, action, m_scripting2, ref operationType, out isInternal);
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetModifiedObjectForPermission(objId, action, m_scripting1, ref operationType, out isInternal);
                        break;
                    }
                case "[sys].[sysobjvalues]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        byte valueNumber = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        // Only value 0x5F is classified on delete, as AlterTable. Any other value
                        // number leaves the type None, so the operation becomes internal.
                        if (valueNumber == 0x5F)
                        {
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternal);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                            operationType = DdlOperationTypes.AlterTable;
                        }
                        break;
                    }
                case "[sys].[sysclsobjs]":
                    {
                        objId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                        // Schema drops use the same 0x32 test as schema creates and resolve the id
                        // as a schema in both states.
                        if ((byte)OfflineDataReaderHelper.GetValue(row[1].GetValue()) == 0x32)
                        {
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetSchemaById(objId, m_scripting1);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetSchemaById(objId, m_scripting2);
                            operationType = DdlOperationTypes.DropSchema;
                        }
                        else
                        {
                            //Internal
                            isInternal = true;
                        }
                        break;
                    }
            }
            return isInternal;
        }

        /// <summary>
        /// Reads the status from column 4 of the main operation's row as SqlInt32. The cast throws
        /// if that column holds another type, and .Value throws if it is SQL null.
        /// </summary>
        private static int GetStatusForSysIndex(DdlLogOperation logOperation)
        {
            int status = (int)((SqlInt32)DdlAuditingHelper.GetRowFromDmlOperation(logOperation.MainOperation)[4].GetValue()).Value;
            // Only for inserts, any update to the same table within the DDL operation replaces the
            // status with column 4 of its after-image. The last such update wins. For example, an
            // insert with status 0 followed by an update to 1 yields 1, so the row is classified
            // as an index.
            if (logOperation.MainOperation is InsertRowOperation)
            {
                foreach (DmlLogOperation dmlOperation in logOperation.DmlOperations)
                {
                    if (dmlOperation is UpdateRowOperation && dmlOperation.Table.FullName == logOperation.MainOperation.Table.FullName)
                    {
                        status = (int)((SqlInt32)((UpdateRowOperation)dmlOperation).RowAfter[4].GetValue()).Value;
                    }
                }
            }
            return status;
        }
        #endregion

    }
}
