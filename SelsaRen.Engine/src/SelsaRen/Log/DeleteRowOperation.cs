/*
 * Represents a row-delete log operation. Both Accept overloads send visitors to their Visit
 * overload for this type. Blob data is marked as the state before the delete. Background
 * preparation of blob streams is allowed only when the reading hint includes
 * PrepareDeletedBlobFields. Construction passes every argument to the base class unchanged.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>
    /// Represents log operation created by deleting row(s) from table.
    /// </summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    [DefaultMember("Item")]
    public sealed class DeleteRowOperation : InsertDeleteRowOperation
    {
        /// <summary>
        /// DML visitors are dispatched directly to their DeleteRowOperation overload.
        /// </summary>
        public sealed override Object Accept(IDmlLogOperationVisitor visitor)
        {
            return visitor.Visit(this);
        }

        /// <summary>
        /// General log visitors are dispatched through VisitorPatternHelper, typed as ILogOperation
        /// and DeleteRowOperation.
        /// </summary>
        public sealed override Object Accept(ILogOperationVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor<ILogOperation, DeleteRowOperation, Object>(this,
                visitor);
        }

        protected sealed override BlobDataToOperationRelation GetBlobDataRelation()
        {
            // Blob data for a delete refers to the state before the operation.
            return BlobDataToOperationRelation.BeforeOperation;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected sealed override bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation,
            int columnId)
        {
            // The relation and column id are not consulted, so one flag decides for every blob
            // column of a deleted row.
            return (ReadingHint & LogReadingHint.PrepareDeletedBlobFields) != 0;
        }

        internal unsafe DeleteRowOperation(ILogOperationSource source, LogOperationSharedPtr* coreOperation, ITable table,
            LogReadingHint readingHint) : base(source, coreOperation, table, readingHint)
        {
        }
    }
}
