using System;
using System.Reflection;
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.Engine;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>
    /// Represents log operation created by inserting row(s) on table.
    /// </summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    [DefaultMember("Item")]
    public sealed class InsertRowOperation : InsertDeleteRowOperation
    {
        /// <inheritdoc />    
        public sealed override Object Accept(IDmlLogOperationVisitor visitor)
        {
            return visitor.Visit(this);
        }

        /// <inheritdoc />  
        public sealed override Object Accept(ILogOperationVisitor visitor)
        {
            // double dispatching to concrete visiting method (method having type of CurrentClass as argument 
            // instead of interface
            return VisitorPatternHelper.AcceptVisitor<ILogOperation, InsertRowOperation, Object>(this,
                visitor);
        }

        protected sealed override BlobDataToOperationRelation GetBlobDataRelation()
        {
            // Blob data for an insert refers to the state after the operation.
            return BlobDataToOperationRelation.AfterOperation;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected sealed override bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation,
            int columnId
        )
        {
            // Tests bit 2 of the reading hint; for example, a hint value of 4 or 5 returns true.
            // The relation and columnId arguments are not used.
            return (((int) ReadingHint >> 2) & 1) == 1;
        }

        /// <summary>
        /// This is called when operation is "Read" by code inside the log classes of this library from
        /// user-friendly operations for general object consumption.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="coreOperation"></param>
        /// <param name="table"></param>
        /// <param name="readingHint"></param>
        internal unsafe InsertRowOperation(ILogOperationSource source, LogOperationSharedPtr* coreOperation, ITable table,
            LogReadingHint readingHint) : base(source, coreOperation, table, readingHint)
        {
        }
    }
}
