/*
 * Builds a DML log operation from a native core operation. The base class gets pointers to the
 * record's LSN, previous LSN and transaction id. The record read through NativeHeap supplies the
 * operation type, page and slot, and the table and reading hint are stored as given. A static work
 * method resolves a weak reference and runs lazy initialization without waiting for the lock.
 */
using System;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of DmlLogOperation that reads the core's operation.</summary>
    public abstract partial class DmlLogOperation
    {
        /// <summary>
        /// coreOperation and its Ptr are dereferenced before the body runs, so both must point to a
        /// live operation.
        /// </summary>
        internal unsafe DmlLogOperation(ILogOperationSource source, LogOperationSharedPtr* coreOperation, ITable table,
            LogReadingHint readingHint)
            : base(source, &coreOperation->Ptr->Lsn, &coreOperation->Ptr->PreviousLsn, &coreOperation->Ptr->TransactionId)
        {
            CoreOperation record = NativeHeap.Operation(coreOperation->Ptr);
            m_dmlLogOperation = record.Type;
            m_table = table;
            m_readingHint = readingHint;
            m_pageId = record.Page;
            m_slotId = record.Slot;
        }

        private static void InvokeLazyInitializationWorkMethod(object state)
        {
            // Target is null once the operation has been collected, and then no work runs.
            DmlLogOperation operation = (state as WeakReference).Target as DmlLogOperation;
            if (!ReferenceEquals(operation, null))
                operation.LazyInitializationNoWaitForLock();
        }
    }
}
