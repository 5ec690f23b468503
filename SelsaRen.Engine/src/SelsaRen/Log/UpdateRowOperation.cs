using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>
    /// Represents log operation created by updating a row: the row before and after it, the ids of the changed
    /// columns and the row's clustered key.
    /// </summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public sealed class UpdateRowOperation : DmlLogOperation
    {
        [NonSerialized] private NativeOperationHandle m_coreOperation;
        private Row m_rowBefore;
        private Row m_rowAfter;
        private List<int> m_columnIds;
        private bool m_partiallyReconstructed;

        public sealed override Object Accept(IDmlLogOperationVisitor visitor)
        {
            return visitor.Visit(this);
        }

        public sealed override Object Accept(ILogOperationVisitor visitor)
        {
            return VisitorPatternHelper.AcceptVisitor<ILogOperation, UpdateRowOperation, Object>(this,
                visitor);
        }

        /// <summary>The row before the update (null if the log does not hold it).</summary>
        public Row RowBefore
        {
            get
            {
                LazyInitializationWaitForLock();
                return m_rowBefore;
            }
        }

        /// <summary>The row after the update (null if the log does not hold it).</summary>
        public Row RowAfter
        {
            get
            {
                LazyInitializationWaitForLock();
                return m_rowAfter;
            }
        }

        /// <summary>The ids of the columns the update's row images hold (all columns of the table when the log
        /// holds whole rows); the changed ones are those whose fields differ.</summary>
        public List<int> ColumnIds
        {
            get
            {
                LazyInitializationWaitForLock();
                return m_columnIds;
            }
        }

        /// <summary>True when the rows hold only some of the table's columns.</summary>
        public bool PartiallyReconstructed
        {
            get
            {
                LazyInitializationWaitForLock();
                return m_partiallyReconstructed;
            }
        }

        /// <summary>The fields of the clustered index of the updated row (taken from the row before, else after).</summary>
        public Row ClusteredKey
        {
            get
            {
                LazyInitializationWaitForLock();
                Row row = m_rowBefore ?? m_rowAfter;
                return row == null ? null : row.ClusteredKey;
            }
        }

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            m_monitor = new object();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected override bool IsInitializedDirty()
        {
            return m_coreOperation == null;
        }

        protected override unsafe void LazyInitializationNoLock()
        {
            if (m_coreOperation == null)
                return;
            CoreOperation record = NativeHeap.Operation(m_coreOperation.Ptr);
            m_rowBefore = record.Before == null ? null : Row.Create(this, BlobDataToOperationRelation.BeforeOperation, Table, record.Before);
            m_rowAfter = record.After == null ? null : Row.Create(this, BlobDataToOperationRelation.AfterOperation, Table, record.After);
            m_columnIds = new List<int>(record.ColumnIds);
            m_partiallyReconstructed = record.PartiallyReconstructed;
            m_coreOperation.Dispose();
            m_coreOperation = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected sealed override bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation,
            int columnId)
        {
            LogReadingHint hint = relation == BlobDataToOperationRelation.BeforeOperation
                ? LogReadingHint.PrepareBeforeUpdateBlobFields : LogReadingHint.PrepareAfterUpdateBlobFields;
            if ((ReadingHint & hint) == 0)
                return false;
            // With PrepareOnlyChangedBlobFields only the columns whose value the update changed are prepared.
            if ((ReadingHint & LogReadingHint.PrepareOnlyChangedBlobFields) == 0 || m_rowBefore == null || m_rowAfter == null)
                return true;
            return !Equals(m_rowBefore[columnId], m_rowAfter[columnId]);
        }

        internal unsafe UpdateRowOperation(ILogOperationSource source, LogOperationSharedPtr* coreOperation, ITable table,
            LogReadingHint readingHint) : base(source, coreOperation, table, readingHint)
        {
            m_coreOperation = new NativeOperationHandle(coreOperation);
            ScheduleLazyInitialization();
        }
    }
}
