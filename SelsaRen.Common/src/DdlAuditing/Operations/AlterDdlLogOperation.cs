/*
 * Represents a Rebuild DDL operation that merges an index or primary-key drop, insert and create
 * sequence into one entry. The two merging constructors copy names and metadata from one source
 * operation and gather DML rows from the parts. They leave the undo and state scripts empty and
 * set a redo script that rebuilds the parent table.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Engine;


namespace SelsaRen.Common.DdlAuditing.Operations
{
    [Serializable]
    public class AlterDdlLogOperation : DdlLogOperation
    {
        /// <summary>
        /// Copies every field through the base copy constructor and keeps the other operation's
        /// type.
        /// </summary>
        internal AlterDdlLogOperation(DdlLogOperation other) : base(other) { }

        /// <summary>
        /// The base receives the main operation's transaction. DML rows are gathered only from the
        /// listed operations, not from the main operation itself.
        /// </summary>
        internal AlterDdlLogOperation(DdlLogOperation mainOperation, List<ILogOperation> operations) : base(mainOperation.Transaction)
        {
            OperationType = DdlOperationTypes.Rebuild;
            Description = mainOperation.Description;
            ModifiedObject = mainOperation.ModifiedObject;
            ParentObject = mainOperation.ParentObject;

            UndoScript = "";
            // ParentObject is inserted through its string form, so the script reads ALTER TABLE
            // followed by that text and REBUILD.
            RedoScript = $"ALTER TABLE {mainOperation.ParentObject} REBUILD";

            // DDL entries contribute their own DML rows, DML entries are added directly, and
            // entries of any other kind are ignored.
            foreach (var op in operations)
            {
                if (op is DdlLogOperation dop)
                {
                    DmlOperations.AddRange(dop.DmlOperations);
                }
                else if (op is DmlLogOperation dml)
                {
                    DmlOperations.Add(dml);
                }
            }

            MainOperation = mainOperation.MainOperation;
            ChangedObjectsInfo = mainOperation.ChangedObjectsInfo;

            PreviousStateScript = "";
            SubsequentStateScript = "";

            ParentObjectQualifiedName = mainOperation.ParentObjectQualifiedName;
            ParentObjectName = mainOperation.ParentObjectName;
            ParentObjectSchema = mainOperation.ParentObjectSchema;
            AffectedObjectQualifiedName = mainOperation.AffectedObjectQualifiedName;
            AffectedObjectName = mainOperation.AffectedObjectName;
            AffectedObjectSchema = mainOperation.AffectedObjectSchema;
            IsInternalOperation = mainOperation.IsInternalOperation;
        }

        /// <summary>
        /// Rows are ordered inserts, then drop rows, then create rows. Metadata comes from the
        /// create operation, except MainOperation, which comes from the drop.
        /// </summary>
        internal AlterDdlLogOperation(List<DmlLogOperation> inserts, DdlLogOperation drop, DdlLogOperation create) : base(create.Transaction)
        {
            OperationType = DdlOperationTypes.Rebuild;
            Description = create.Description;
            ModifiedObject = create.ModifiedObject;
            ParentObject = create.ParentObject;

            UndoScript = "";
            RedoScript = $"ALTER TABLE {create.ParentObject} REBUILD";

            DmlOperations.AddRange(inserts);
            DmlOperations.AddRange(drop.DmlOperations);
            DmlOperations.AddRange(create.DmlOperations);

            MainOperation = drop.MainOperation;
            ChangedObjectsInfo = create.ChangedObjectsInfo;

            PreviousStateScript = "";
            SubsequentStateScript = "";

            ParentObjectQualifiedName = create.ParentObjectQualifiedName;
            ParentObjectName = create.ParentObjectName;
            ParentObjectSchema = create.ParentObjectSchema;
            AffectedObjectQualifiedName = create.AffectedObjectQualifiedName;
            AffectedObjectName = create.AffectedObjectName;
            AffectedObjectSchema = create.AffectedObjectSchema;
            IsInternalOperation = create.IsInternalOperation;
        }

        
        /// <summary>
        /// Dispatches through the shared DDL-hierarchy helper with this instance.
        /// </summary>
        public override object Accept(ILogOperationVisitor visitor)
        {
            return AcceptVisitorForDdlHierarchy(this, visitor);
        }
    }
}
