/*
 * Classifies a logged DDL transaction by reading its main row change against a system catalog
 * table, choosing a DdlOperationTypes value and resolving the affected objects, then fills the
 * operation's name, schema and script fields. LoadDdlOperationInfo sends the main change to one of
 * three classifiers, for inserts, deletes and updates. Each classifier switches on the catalog
 * table name and on type codes or class values read from fixed column positions of the row.
 * Objects as they were before the change are looked up through the first Scripting instance, and
 * objects as they are after it through the second; both sets are gathered in a ScriptingObjects
 * bag. Operations with no recognised type, or flagged internal by a lookup, are marked internal
 * and get no further fields; the rest pass through ScriptingObjects.InitializeOperationFields,
 * which copies names and can script the before and after objects.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using SelsaRen.Common.DdlAuditing.Enums;
using SelsaRen.Common.DdlAuditing.Operations;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Engine;

namespace SelsaRen.Common.DdlAuditing.Helpers
{
    /// <summary>
    /// Holds the two Scripting sources and turns a DdlLogOperation into an operation type plus
    /// affected-object details; LoadDdlOperationInfo is its only non-private entry point.
    /// </summary>
    internal class LoadDdlOperationInfoHelper
    {
        /// <summary>
        /// Source of object definitions as they were before the logged change; drop classifiers and
        /// the previous-state script read from objects resolved here.
        /// </summary>
        private readonly Scripting.Scripting m_scripting1;
        /// <summary>
        /// Source of object definitions after the logged change; create classifiers and the
        /// subsequent-state script read from objects resolved here.
        /// </summary>
        private readonly Scripting.Scripting m_scripting2;

        /// <summary>
        /// Keeps the two Scripting instances used for the before and after lookups.
        /// </summary>
        internal LoadDdlOperationInfoHelper(Scripting.Scripting scripting1, Scripting.Scripting scripting2, IDataSource database)
        {
            m_scripting1 = scripting1;
            m_scripting2 = scripting2;
        }

        /// <summary>
        /// Sets OperationType and IsInternalOperation on ddlOperation and, for non-internal
        /// operations, its object name, schema and script fields. The two flags choose whether
        /// CREATE scripts for the before and after states are generated.
        /// </summary>
        internal void LoadDdlOperationInfo(DdlLogOperation ddlOperation,
                                           bool createPreviousStateScript, bool createSubsequentStateScript)
        {
            // Without a main row change there is nothing to classify, so the operation is marked
            // internal and every other field is left as it was.
            if (ddlOperation.MainOperation == null)
            {
                ddlOperation.IsInternalOperation = true;
                return;
            }

            // All three classifiers dereference MainOperation, so this null check must come first.
            LoadDdlOperationInfo2005(ddlOperation, createPreviousStateScript, createSubsequentStateScript);
        }

        /// <summary>
        /// Reports whether any row change in the transaction is a delete from the named catalog
        /// table. Names are compared ordinally, so the caller must pass the exact bracketed,
        /// case-matching form, such as "[sys].[sysobjvalues]".
        /// </summary>
        private static bool ContainsDeleteOperation(DdlLogOperation ddlOperation, string tableName)
        {
            foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
            {
                if (dmlOperation is DeleteRowOperation &&
                    dmlOperation.Table.FullName.Equals(tableName, StringComparison.Ordinal))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the status from column 4 of the main row. For an insert, an update to the same
        /// catalog table within the transaction overrides it, and with several such updates the
        /// last one in DmlOperations wins, so the result reflects the final state of the new row.
        /// </summary>
        private static int GetStatusForSysIndex(DdlLogOperation logOperation)
        {
            // SqlInt32.Value throws SqlNullValueException when the value is SQL NULL, so this
            // column must hold a value.
            int status = ((SqlInt32)DdlAuditingHelper.GetRowFromDmlOperation(logOperation.MainOperation)[4].GetValue()).
                         Value;

            if (logOperation.MainOperation is InsertRowOperation)
            {
                foreach (DmlLogOperation dmlLogOperation in logOperation.DmlOperations)
                {
                    UpdateRowOperation updateRowOperation = dmlLogOperation as UpdateRowOperation;

                    if (updateRowOperation != null && dmlLogOperation.Table.FullName == logOperation.MainOperation.Table.FullName)
                    {
                        status = ((SqlInt32)updateRowOperation.RowAfter[4].GetValue()).Value;
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Runs the classifier that matches the kind of the main change. Each classifier fills
        /// scriptingObjects and operationType and returns whether the change is internal; any other
        /// kind of change keeps None.
        /// </summary>
        private void LoadDdlOperationInfo2005(DdlLogOperation ddlOperation, bool createPreviousStateScript, bool createSubsequentStateScript)
        {
            DdlOperationTypes operationType = DdlOperationTypes.None;
            ScriptingObjects scriptingObjects = new ScriptingObjects();
            bool isInternalOperation = false;

            switch (ddlOperation.MainOperation.OperationType)
            {
                case DmlOperationType.Insert:
                {
                    isInternalOperation = LoadInsertOperationInfo2005(ddlOperation, scriptingObjects, ref operationType);
                }
                break;
                case DmlOperationType.Delete:
                {
                    isInternalOperation = LoadDeleteOperationInfo2005(ddlOperation, scriptingObjects, ref operationType);
                }
                break;
                case DmlOperationType.Update:
                {
                    isInternalOperation = LoadUpdateOperationInfo2005(ddlOperation, scriptingObjects, ref operationType);
                }
                break;
            }
            
            ddlOperation.OperationType = operationType;
            // An operation left at None counts as internal even when its classifier returned
            // false. For example, a sysschobjs insert whose type code matches no case returns
            // false but keeps None, so it is marked internal here.
            ddlOperation.IsInternalOperation = isInternalOperation || ddlOperation.OperationType == DdlOperationTypes.None;
            
            // Internal operations stop before field initialisation, so their name, schema and
            // script fields are not touched.
            if (ddlOperation.IsInternalOperation) 
                return;

            // ScriptingObjects copies names, schemas and optional scripts into ddlOperation;
            // OperationType must already be set, because the schema rule there reads it.
            scriptingObjects.InitializeOperationFields(ddlOperation, createPreviousStateScript, createSubsequentStateScript);
        }

        /// <summary>
        /// Classifies a deleted catalog row as a drop, or for some tables as an alter or revoke.
        /// The deleted row supplies the ids, and because the object is gone after the change, most
        /// lookups go through m_scripting1, the before-state source.
        /// </summary>
        private bool LoadDeleteOperationInfo2005(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            bool isInternalOperation = false;

            DeleteRowOperation operation = ddlOperation.MainOperation as DeleteRowOperation;
            // A main change that is not a DeleteRowOperation cannot be read here, so it is
            // reported as internal.
            if (operation == null) 
                return true;

            var row = operation[operation.SlotId];
            int objectId;
            int parentId;

            // Catalog tables not listed below leave operationType at None, which the caller turns
            // into an internal operation.
            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[sys].[sysschobjs]":
                    // Column 6 holds the two-character type code, column 1 the object id and
                    // column 7 the parent id. A null parent is read as 0, which the trigger and
                    // default branches use to tell standalone objects from objects attached to a
                    // table.
                    string objectType = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                    objectId = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    parentId = row[7].IsNull ? 0 : (int) OfflineDataReaderHelper.GetValue(row[7].GetValue());
                    // Codes are compared with their trailing space, so "U " and "U" differ; a code
                    // that matches no case leaves operationType at None.
                    switch (objectType)
                    {
                        case "U ":
                            operationType = DdlOperationTypes.DropTable;
                            // The out flag reports whether the resolved object is internal, and it
                            // becomes this method's result.
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            break;
                        case "V ":
                            operationType = DdlOperationTypes.DropView;
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            break;
                        case "P ":
                        case "PC":
                            operationType = DdlOperationTypes.DropProcedure;
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            break;
                        case "FN":
                        case "FS":
                        case "FT":
                        case "IF":
                        case "TF":
                            operationType = DdlOperationTypes.DropFunction;
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            break;
                        case "TA":
                        case "TR":
                            operationType = DdlOperationTypes.DropTrigger;
                            // A trigger with parent 0 has no owning table and is looked up as a
                            // DDL trigger. Otherwise both the trigger and its table are resolved,
                            // and the flag from the parent lookup, written last, is the one
                            // returned.
                            if (parentId == 0)
                            {
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetDdlTrigger(objectId, m_scripting1, out isInternalOperation);
                            }
                            else
                            {
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                            }
                            break;
                        case "R ":
                            operationType = DdlOperationTypes.DropRule;
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            break;
                        case "PK":
                            // When the transaction holds exactly two row changes and one is a
                            // syssingleobjrefs row whose column 1 equals 93, the key drop is
                            // treated as internal and no type is set. Any other count skips this
                            // test.
                            if (ddlOperation.DmlOperations.Count == 2)
                            {
                                foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                {
                                    if (dmlOperation.Table.FullName == "[sys].[syssingleobjrefs]" &&
                                        ((byte) OfflineDataReaderHelper.GetValue(DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation)[1].GetValue()) == 93))
                                    {
                                        isInternalOperation = true;
                                    }
                                }
                            }
                            if (isInternalOperation) 
                                break;

                            operationType = DdlOperationTypes.DropPrimaryKey;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                            // GetPrimaryKeyName takes only the parent id, so the key is found
                            // through its table; the constraint's own object id is not used.
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetPrimaryKeyName(parentId, m_scripting1);
                            break;
                        case "F ":
                            operationType = DdlOperationTypes.DropForeignKey;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetForeignKeyName(parentId, objectId, m_scripting1);
                            break;
                        case "D ":
                            // Parent 0 means a standalone default; a default with a parent is a
                            // constraint on that table and is named through it.
                            if (parentId == 0)
                            {
                                operationType = DdlOperationTypes.DropDefault;
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            }
                            else
                            {
                                operationType = DdlOperationTypes.DropDefaultConstraint;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetDefaultConstraintName(parentId, objectId, m_scripting1);
                            }
                            break;
                        case "C ":
                            operationType = DdlOperationTypes.DropCheckConstraint;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetCheckConstraintName(parentId, objectId, m_scripting1);
                            break;
                        // Dropping a unique constraint is reported as altering its table, so the
                        // table is resolved in both sources to give before and after scripts.
                        case "UQ":
                            operationType = DdlOperationTypes.AlterTable;
                            // GetTopObjectById reports no internal flag, so here the flag is set
                            // only by the second lookup.
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(parentId, m_scripting1);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            break;
                        case "SO":
                            operationType = DdlOperationTypes.DropSequence;
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            break;
                    }
                    break;
                case "[sys].[sysscalartypes]":
                    // A deleted scalar type row is a type drop keyed by the id in column 1.
                    objectId = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    operationType = DdlOperationTypes.DropType;
                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetTypeName(objectId, m_scripting1, out isInternalOperation);
                    break;
                // Removing a column row alters the owning table. The table is resolved in both
                // sources so its before and after definitions can be scripted.
                case "[sys].[syscolpars]":
                    objectId = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    operationType = DdlOperationTypes.AlterTable;
                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objectId, m_scripting1);
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                    break;
                case "[sys].[sysidxstats]":
                    // A null column 3 marks the operation internal directly on ddlOperation.
                    // operationType stays None, so the caller sets IsInternalOperation to true
                    // again anyway.
                    if (row[3].IsNull)
                    {
                        ddlOperation.IsInternalOperation = true;
                    }
                    else
                    {
                        // Column 1 is the owning object id and column 2 the index or statistics id
                        // within it.
                        parentId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());

                        // The status may come from a later update in the same transaction rather
                        // than from this row.
                        int status = GetStatusForSysIndex(ddlOperation);

                        // The Index bit makes it an index drop. With none of the bits in 8193 set
                        // and the Statistics bit set, it is a statistics drop. With none of those
                        // bits and no Statistics bit, operationType stays None. Any other status
                        // is internal.
                        if ((status & (int) IndexStatuses.Index) == (int) IndexStatuses.Index)
                        {
                            operationType = DdlOperationTypes.DropIndex;
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                            // GetIndexName receives operationType by ref and can replace DropIndex
                            // with another type.
                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetIndexName(parentId, objectId, m_scripting1, ref operationType);
                        }
                        else if ((status & 8193) == 0)
                        {
                            if ((status & (int) IndexStatuses.Statistics) == (int) IndexStatuses.Statistics)
                            {
                                operationType = DdlOperationTypes.DropStatistics;
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId, m_scripting1, out isInternalOperation);
                                scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetStatisticName(parentId, objectId, m_scripting1);
                            }
                        }
                        else
                        {
                            isInternalOperation = true;
                        }
                    }
                    break;
                case "[sys].[sysprivs]":
                    // A removed permission row is a revoke; column 1 gives the securable class and
                    // column 2 its id.
                    operationType = DdlOperationTypes.RevokePermissions;
                    byte secureTypeDrop = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                    // Both lookups can adjust operationType by ref. The m_scripting1 lookup runs
                    // second, so its type and internal flag are the ones kept.
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetModifiedObjectForPermission(objectId, secureTypeDrop, m_scripting2, ref operationType, out isInternalOperation);
                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetModifiedObjectForPermission(objectId, secureTypeDrop, m_scripting1, ref operationType, out isInternalOperation);
                    break;
                case "[sys].[sysobjvalues]":
                    objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                    byte valclassDelete = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());

                    // Only class value 95 is handled, as a table alter; any other value leaves the
                    // type None and so becomes internal.
                    if (valclassDelete == 95)
                    {
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objectId, m_scripting2);
                        operationType = DdlOperationTypes.AlterTable;
                    }
                break;
                case "[sys].[sysclsobjs]":
                    objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());

                    // Only class value 50 is resolved, as a schema in both sources; any other
                    // value is internal.
                    if ((byte) OfflineDataReaderHelper.GetValue(row[1].GetValue()) == 50)
                    {
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetSchemaById(objectId, m_scripting1);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetSchemaById(objectId, m_scripting2);
                        operationType = DdlOperationTypes.DropSchema;
                    }
                    else
                    {
                        isInternalOperation = true;
                    }
                    break;
            }
            
            return isInternalOperation;
        }

        /// <summary>
        /// Classifies an inserted catalog row as a create, or as an alter, grant or revoke. The new
        /// object exists only after the change, so most lookups go through m_scripting2, and the
        /// previous-state script stays null unless a branch also fills a before-state object.
        /// </summary>
        private bool LoadInsertOperationInfo2005(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            bool isInternalOperation = false;

            InsertRowOperation operation = ddlOperation.MainOperation as InsertRowOperation;
            // A main change that is not an InsertRowOperation is reported as internal.
            if (operation == null) 
                return true;

            var row = operation[operation.SlotId];
            int objectId;
            int parentId;

            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[sys].[sysschobjs]":
                    string objectType = OfflineDataReaderHelper.GetValue(row[6].GetValue()) as string;
                    objectId = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    // Same column layout as the delete path: type code in column 6, id in column
                    // 1, and parent in column 7, with null read as 0.
                    parentId = row[7].IsNull ? 0 : (int) OfflineDataReaderHelper.GetValue(row[7].GetValue());
                    switch (objectType)
                    {
                        case "U ":
                            operationType = DdlOperationTypes.CreateTable;
                            // Only the after-state object is set, so just the subsequent-state
                            // script can be produced for a create.
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            break;
                        case "V ":
                            operationType = DdlOperationTypes.CreateView;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            break;
                        case "P ":
                        case "PC":
                            operationType = DdlOperationTypes.CreateProcedure;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            break;
                        case "FN":
                        case "FS":
                        case "FT":
                        case "IF":
                        case "TF":
                            operationType = DdlOperationTypes.CreateFunction;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            break;
                        case "TA":
                        case "TR":
                            operationType = DdlOperationTypes.CreateTrigger;
                            // Parent 0 means a DDL trigger. Otherwise the trigger and its table
                            // are resolved in the after-state source, and the flag from the parent
                            // lookup is the one kept.
                            if (parentId == 0)
                            {
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetDdlTrigger(objectId, m_scripting2, out isInternalOperation);
                            }
                            else
                            {
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            }
                            break;
                        case "R ":
                            operationType = DdlOperationTypes.CreateRule;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            break;
                        case "PK":
                            // Same two-row test as the drop path: with exactly two changes and a
                            // syssingleobjrefs row whose column 1 is 93, the key creation is
                            // internal.
                            if (ddlOperation.DmlOperations.Count == 2)
                            {
                                foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                {
                                    if (dmlOperation.Table.FullName == "[sys].[syssingleobjrefs]" &&
                                        ((byte)OfflineDataReaderHelper.GetValue(DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation)[1].GetValue()) == 93))
                                    {
                                        isInternalOperation = true;
                                    }
                                }
                            }
                            if (isInternalOperation) 
                                break;

                            operationType = DdlOperationTypes.CreatePrimaryKey;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetPrimaryKeyName(parentId, m_scripting2);
                            break;
                        case "F ":
                            operationType = DdlOperationTypes.CreateForeignKey;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetForeignKeyName(parentId, objectId, m_scripting2);
                            break;
                        case "D ":
                            // Parent 0 is a standalone default; otherwise it is a default
                            // constraint named through its table.
                            if (parentId == 0)
                            {

                                operationType = DdlOperationTypes.CreateDefault;
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            }
                            else
                            {
                                operationType = DdlOperationTypes.CreateDefaultConstraint;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetDefaultConstraintName(parentId, objectId, m_scripting2);
                            }
                            break;
                        case "C ":
                            operationType = DdlOperationTypes.CreateCheckConstraint;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetCheckConstraintName(parentId, objectId, m_scripting2);
                            break;
                        // Adding a unique constraint alters its table; here only the after-state
                        // table is resolved, while the drop path also fills ModifiedObject1.
                        case "UQ":
                            operationType = DdlOperationTypes.AlterTable;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            break;
                        case "SO":
                            operationType = DdlOperationTypes.CreateSequence;
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            break;
                    }
                    break;
                case "[sys].[sysscalartypes]":
                    objectId = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    // A new scalar type row is a type create keyed by column 1.
                    operationType = DdlOperationTypes.CreateType;
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetTypeName(objectId, m_scripting2, out isInternalOperation);
                    break;
                // Inserting a column alters an existing table, so the table is resolved in both
                // sources; the flag from the second lookup is the one returned.
                case "[sys].[syscolpars]":
                    objectId = (int) OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    operationType = DdlOperationTypes.AlterTable;
                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                    break;
                case "[sys].[sysidxstats]":
                    // A null column 3 is internal, as on the drop path; operationType stays None.
                    if (row[3].IsNull)
                    {
                        ddlOperation.IsInternalOperation = true;
                    }
                    else
                    {
                        parentId = (int)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                        objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());

                        int status = GetStatusForSysIndex(ddlOperation);

                        // Same status rules as the drop path, producing CreateIndex or
                        // CreateStatistics; GetIndexName may replace the type by ref.
                        if ((status & (int) IndexStatuses.Index) == (int) IndexStatuses.Index)
                        {
                            operationType = DdlOperationTypes.CreateIndex;
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetIndexName(parentId, objectId, m_scripting2, ref operationType);
                        }
                        else if ((status & 8193) == 0)
                        {
                            if ((status & (int) IndexStatuses.Statistics) == (int) IndexStatuses.Statistics)
                            {
                                operationType = DdlOperationTypes.CreateStatistics;
                                scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId, m_scripting2, out isInternalOperation);
                                scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetStatisticName(parentId, objectId, m_scripting2);
                            }
                        }
                        else
                        {
                            isInternalOperation = true;
                        }
                    }
                    break;
                case "[sys].[sysprivs]":
                    // Column 7 holds the action code. "G", "W" and "D" are grants and "R" is a
                    // revoke; any other value leaves operationType at None unless the lookup below
                    // replaces it.
                    string action = OfflineDataReaderHelper.GetValue(row[7].GetValue()) as string;
                    switch (action)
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

                    byte secureType = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());
                    objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                    // Only the after-state object is resolved. The lookup takes operationType by
                    // ref and may replace it.
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetModifiedObjectForPermission(objectId, secureType, m_scripting2, ref operationType, out isInternalOperation);
                    break;
                case "[sys].[sysobjvalues]":
                    objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());
                    byte valclass = (byte)OfflineDataReaderHelper.GetValue(row[1].GetValue());

                    // Column 1 holds the value class and column 2 the object id. Classes 1, 63, 95
                    // and 98 are handled; any other class is internal.
                    switch (valclass)
                    {
                        case 1:
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objectId, m_scripting1);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objectId, m_scripting2);
                            // A delete from sysobjvalues in the same transaction means the
                            // inserted row replaces a removed one. The type is then derived from
                            // the after-state object, and trigger parents are filled. Without such
                            // a delete, the insert is reported as CreateProcedure.
                            if (ContainsDeleteOperation(ddlOperation, "[sys].[sysobjvalues]"))
                            {
                                operationType = ScripterHelper.GetOperationTypeForAlterBodyObject(scriptingObjects.ModifiedObject2);
                                // A trigger's Parent fills the parent fields, so the owning table
                                // appears in the result for each state where the object is a
                                // trigger.
                                if (scriptingObjects.ModifiedObject1 is SqlTrigger)
                                    scriptingObjects.ParentObject1 = ((SqlTrigger)scriptingObjects.ModifiedObject1).Parent;
                                if (scriptingObjects.ModifiedObject2 is SqlTrigger)
                                    scriptingObjects.ParentObject2 = ((SqlTrigger)scriptingObjects.ModifiedObject2).Parent;
                            }
                            else
                            {
                                operationType = DdlOperationTypes.CreateProcedure;
                            }
                            break;
                        case 63:
                            // Both sources are resolved for this class, so before and after
                            // scripts can be produced; the internal flag comes from the second
                            // lookup.
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            operationType = DdlOperationTypes.AlterSequence;
                            break;
                        case 95:
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                            operationType = DdlOperationTypes.AlterTable;
                            break;
                        case 98:
                            scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objectId, m_scripting1, out isInternalOperation);
                            // For class 98 the after-state object comes from GetTopObjectById, so
                            // only the first lookup sets the internal flag.
                            scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objectId, m_scripting2);
                            operationType = DdlOperationTypes.AlterTable;
                            break;
                        default:
                            isInternalOperation = true;
                            break;
                    }
                    break;
                case "[sys].[sysclsobjs]":
                    objectId = (int)OfflineDataReaderHelper.GetValue(row[2].GetValue());

                    // Only class value 50 is resolved, as a schema in both sources; any other
                    // value is internal.
                    if ((byte) OfflineDataReaderHelper.GetValue(row[1].GetValue()) == 50)
                    {
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetSchemaById(objectId, m_scripting1);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetSchemaById(objectId, m_scripting2);
                        operationType = DdlOperationTypes.CreateSchema;
                    }
                    else
                    {
                        isInternalOperation = true;
                    }
                    break;
            }

            return isInternalOperation;
        }

        /// <summary>
        /// Classifies an updated catalog row. A changed "name" column on sysschobjs is a rename,
        /// and a changed "status" column is a trigger enable/disable or a table alter. Permission
        /// and column rows are handled by table. Values come from the after-image, and objects are
        /// resolved in both sources.
        /// </summary>
        private bool LoadUpdateOperationInfo2005(DdlLogOperation ddlOperation, ScriptingObjects scriptingObjects, ref DdlOperationTypes operationType)
        {
            bool isInternalOperation = false;

            UpdateRowOperation operation = ddlOperation.MainOperation as UpdateRowOperation;
            // A main change that is not an UpdateRowOperation is reported as internal.
            if (operation == null) 
                return true;

            // BinarySearch below gives correct answers only if this list is sorted by the default
            // string comparer.
            List<string> modifiedFields = DdlAuditingHelper.GetModifiedFields(operation);
            Row rowAfter = operation.RowAfter;

            switch (ddlOperation.MainOperation.Table.FullName)
            {
                case "[sys].[sysschobjs]":
                    string type = OfflineDataReaderHelper.GetValue(rowAfter[6].GetValue()) as string;
                    // The parent id stays null when column 7 is SQL NULL. Branches that read
                    // parentId.Value need it present; otherwise they throw
                    // InvalidOperationException.
                    int? parentId = null;
                    if (!rowAfter[7].IsNull)
                        parentId = (int) OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue());

                    // A name change takes priority, so a row whose name and status both changed is
                    // handled only as a rename; a sysschobjs update that changes neither leaves
                    // the type None.
                    if (modifiedFields.BinarySearch("name") >= 0)
                    {
                        int objId = (int) OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                        // Constraints are renamed on their table, so the table and the constraint
                        // are each resolved in both sources.
                        switch (type)
                        {
                            case "F ":
                            case "PK":
                            case "UQ":
                            case "C ":
                                scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId.Value, m_scripting1, out isInternalOperation);
                                scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(parentId.Value, m_scripting2);
                                switch (type)
                                {
                                    case "F ":
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetForeignKeyName(parentId.Value, objId, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetForeignKeyName(parentId.Value, objId, m_scripting2);
                                        break;
                                    case "PK":
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetPrimaryKeyName(parentId.Value, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetPrimaryKeyName(parentId.Value, m_scripting2);
                                        break;
                                    case "UQ":
                                        // The unique constraint's index id comes from a
                                        // sysidxstats change in the same transaction. With several
                                        // such changes the last one wins; with none, the rename is
                                        // marked internal.
                                        int? indexid = null;
                                        foreach (DmlLogOperation dmlOperation in ddlOperation.DmlOperations)
                                        {
                                            if (dmlOperation.Table.FullName == "[sys].[sysidxstats]")
                                            {
                                                Row rowIdxBeforeUpdate = DdlAuditingHelper.GetRowFromDmlOperation(dmlOperation);
                                                if (rowAfter != null)
                                                {
                                                    // Column 2 of the sysidxstats row holds the index id
                                                    // within the parent table.
                                                    indexid = (int)OfflineDataReaderHelper.GetValue(rowIdxBeforeUpdate[2].GetValue());
                                                }
                                            }
                                        }
                                        if (indexid.HasValue)
                                        {
                                            // GetIndexName is called here without the operation
                                            // type, so RenameObject is not replaced.
                                            scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetIndexName(parentId.Value, indexid.Value, m_scripting1);
                                            scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetIndexName(parentId.Value, indexid.Value, m_scripting2);
                                        }
                                        else
                                        {
                                            isInternalOperation = true;
                                        }
                                        break;
                                    case "C ":
                                        scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetCheckConstraintName(parentId.Value, objId, m_scripting1);
                                        scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetCheckConstraintName(parentId.Value, objId, m_scripting2);
                                        break;
                                }
                                // RenameObject is set even when the index id was missing; the
                                // caller still treats the operation as internal, because the
                                // returned flag is true.
                                operationType = DdlOperationTypes.RenameObject;
                                break;
                            case "D ":
                                // A default with a parent is renamed as a constraint on that
                                // table; without a parent it is a standalone object.
                                if (parentId.HasValue)
                                {
                                    scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId.Value, m_scripting1, out isInternalOperation);
                                    scriptingObjects.ParentObject2 = ScripterHelper.GetTopObjectById(parentId.Value, m_scripting2);
                                    scriptingObjects.ModifiedSubObject1 = ScripterHelper.GetDefaultConstraintName(parentId.Value, objId, m_scripting1);
                                    scriptingObjects.ModifiedSubObject2 = ScripterHelper.GetDefaultConstraintName(parentId.Value, objId, m_scripting2);
                                    operationType = DdlOperationTypes.RenameObject;
                                    break;
                                }
                                else
                                {
                                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternalOperation);
                                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                    operationType = DdlOperationTypes.RenameObject;
                                    break;
                                }
                            // Any other type code is reported as a rename of the object itself,
                            // resolved by its own id.
                            default:
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternalOperation);
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                                operationType = DdlOperationTypes.RenameObject;
                                break;
                        }
                    }
                    else if (modifiedFields.BinarySearch("status") >= 0)
                    {
                        int objId;
                        // When the helper, given the values 6 and 5, returns true, the id is read
                        // from column 7, the parent column, so the owning object is reported
                        // instead of the row's own object.
                        if (DdlScriptHelper.AreCheckConstraintTypeAndStatus(operation, 6, 5))
                        {
                            objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue());
                        }
                        else
                        {
                            objId = (int)OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                        }
                        scriptingObjects.ModifiedObject1 = ScripterHelper.GetObjectName(objId, m_scripting1, out isInternalOperation);
                        scriptingObjects.ModifiedObject2 = ScripterHelper.GetTopObjectById(objId, m_scripting2);
                        // Only type codes "TR" and "TA" count as triggers; every other status
                        // change is reported as a table alter.
                        bool triggerAfterInsteadOf = !string.IsNullOrEmpty(type) && (type.Equals("TR", StringComparison.Ordinal) || type.Equals("TA", StringComparison.Ordinal));
                        operationType = (!triggerAfterInsteadOf) ? DdlOperationTypes.AlterTable : DdlOperationTypes.EnableDisableTrigger;
                        
                        // For a trigger with a known parent, the parent is resolved in both
                        // sources. Parent 0 means a DDL trigger, so the modified objects are then
                        // replaced by DDL trigger lookups by id.
                        if (operationType == DdlOperationTypes.EnableDisableTrigger && parentId.HasValue)
                        {
                            scriptingObjects.ParentObject1 = ScripterHelper.GetObjectName(parentId.Value, m_scripting1, out isInternalOperation);
                            scriptingObjects.ParentObject2 = ScripterHelper.GetObjectName(parentId.Value, m_scripting2, out isInternalOperation);
                            if (parentId == 0)
                            {
                                scriptingObjects.ModifiedObject1 = ScripterHelper.GetDdlTriggerById(objId, m_scripting1);
                                scriptingObjects.ModifiedObject2 = ScripterHelper.GetDdlTriggerById(objId, m_scripting2);
                            }
                        }
                        else if (operationType == DdlOperationTypes.AlterTable && parentId.HasValue && parentId.Value == 0)
                        {
                            isInternalOperation = true;
                        }
                    }
                    break;
                case "[sys].[sysprivs]":
                    // Action codes in column 7 as on the insert path; an unrecognised code leaves
                    // operationType unchanged for the lookups below.
                    string action = OfflineDataReaderHelper.GetValue(rowAfter[7].GetValue()) as string;
                    switch (action)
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

                    byte secureType = (byte) OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                    int objectId = (int) OfflineDataReaderHelper.GetValue(rowAfter[2].GetValue());
                    // Both lookups take operationType by ref. The m_scripting2 lookup runs last,
                    // so its type and flag are the ones kept.
                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetModifiedObjectForPermission(objectId, secureType, m_scripting1, ref operationType, out isInternalOperation);
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetModifiedObjectForPermission(objectId, secureType, m_scripting2, ref operationType, out isInternalOperation);
                    break;
                case "[sys].[syscolpars]":
                    // objectId reuses the variable declared in the sysprivs section, which C#
                    // allows because all switch sections share one scope.
                    objectId = (int) OfflineDataReaderHelper.GetValue(rowAfter[1].GetValue());
                    operationType = DdlOperationTypes.AlterTable;
                    // The internal flag comes only from this after-state lookup, since
                    // GetTopObjectById reports none.
                    scriptingObjects.ModifiedObject2 = ScripterHelper.GetObjectName(objectId, m_scripting2, out isInternalOperation);
                    scriptingObjects.ModifiedObject1 = ScripterHelper.GetTopObjectById(objectId, m_scripting1);
                    break;
            }

            return isInternalOperation;
        }

        /// <summary>
        /// Collects the before-state objects (suffix 1) and after-state objects (suffix 2) found by
        /// a classifier. The sub-object and parent properties are write-only; their values are read
        /// only by InitializeOperationFields.
        /// </summary>
        private class ScriptingObjects
        {
            private SqlConstraint m_modifiedSubObject1;
            private SqlConstraint m_modifiedSubObject2;
            private SqlObject m_parentObject1;
            private SqlObject m_parentObject2;

            public SqlObject ModifiedObject1 { get; set; }
            public SqlObject ModifiedObject2 { get; set; }

            public SqlConstraint ModifiedSubObject1
            {
                set { m_modifiedSubObject1 = value; }
            }

            public SqlConstraint ModifiedSubObject2
            {
                set { m_modifiedSubObject2 = value; }
            }

            public SqlObject ParentObject1
            {
                set { m_parentObject1 = value; }
            }

            public SqlObject ParentObject2
            {
                set { m_parentObject2 = value; }
            }

            /// <summary>
            /// Copies names and schemas from the collected objects into operation and, when asked,
            /// scripts each state. It must run after operation.OperationType is set, because the
            /// schema rule reads it.
            /// </summary>
            internal void InitializeOperationFields(DdlLogOperation operation,
                                                    bool createPreviousStateScript, bool createSubsequentStateScript)
            {
                // The before-state object wins when both are set. For example, a column insert
                // fills both ModifiedObject1 and ModifiedObject2, and the names are taken from
                // ModifiedObject1.
                SqlObject topObject = ModifiedObject1 ?? ModifiedObject2;
                SqlConstraint subObject = m_modifiedSubObject1 ?? m_modifiedSubObject2;
                SqlObject parentObject = m_parentObject1 ?? m_parentObject2;

                // A top-level object supplies the names and the schema. A sub-object is used only
                // when no top object exists, and then no schema is set.
                if (topObject != null)
                {
                    operation.ModifiedObject = topObject.QualifiedName;
                    operation.AffectedObjectQualifiedName = topObject.QualifiedName;
                    operation.AffectedObjectName = topObject.Name;
                    // Schema-scoped objects give their schema name; other objects fall back to
                    // Owner.
                    ISql2005SchemaScopedObject topSchemaScopedObject = topObject as ISql2005SchemaScopedObject;
                    // Schema creates and drops leave AffectedObjectSchema untouched, because the
                    // affected object is itself the schema.
                    if (operation.OperationType != DdlOperationTypes.CreateSchema && operation.OperationType != DdlOperationTypes.DropSchema)
                        operation.AffectedObjectSchema = topSchemaScopedObject == null ? topObject.Owner : topSchemaScopedObject.SchemaName;
                }
                else if (subObject != null)
                {
                    operation.ModifiedObject = subObject.QualifiedName;
                    operation.AffectedObjectQualifiedName = subObject.QualifiedName;
                    operation.AffectedObjectName = subObject.Name;
                }

                // Parent fields are filled whether or not a top object exists, with the same
                // schema-or-owner rule.
                if (parentObject != null)
                {
                    operation.ParentObject = parentObject.QualifiedName;
                    operation.ParentObjectQualifiedName = parentObject.QualifiedName;
                    operation.ParentObjectName = parentObject.Name;
                    ISql2005SchemaScopedObject parentSchemaScopedObject = (parentObject as ISql2005SchemaScopedObject);
                    operation.ParentObjectSchema = parentSchemaScopedObject == null ? parentObject.Owner : parentSchemaScopedObject.SchemaName;
                }

                // script starts null, so when the flag is false or nothing can be scripted,
                // PreviousStateScript is set to null.
                string script = null;
                if (createPreviousStateScript)
                {
                    if (ModifiedObject1 != null)
                    {
                        // Scripts the before-state object as a CREATE statement into script.
                        ModifiedObject1.ScriptCreate(out script);
                    }
                    else
                    {
                        // With no before-state top object the sub-object is scripted; if that is
                        // also null, script stays null.
                        m_modifiedSubObject1?.ScriptCreate(out script);
                    }
                }
                operation.PreviousStateScript = script;
                // Resetting keeps the previous-state text out of SubsequentStateScript when the
                // second flag is false or no after-state object exists.
                script = null;
                if (createSubsequentStateScript)
                {
                    // Same order for the after state: the top object first, then the sub-object.
                    if (ModifiedObject2 != null)
                    {
                        ModifiedObject2.ScriptCreate(out script);
                    }
                    else
                    {
                        m_modifiedSubObject2?.ScriptCreate(out script);
                    }
                }
                operation.SubsequentStateScript = script;
            }
        }
    }
}
