using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Threading;
using SelsaRen.Common;
using SelsaRen.Engine;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public abstract partial class DmlLogOperation : LogOperation, IVisitable<IDmlLogOperationVisitor, Object>
    {
        private static WaitCallback s_lazyInitializationCallback;

        private DmlOperationType m_dmlLogOperation;
        private LogReadingHint m_readingHint;

        private ITable m_table;
        private PageId m_pageId;
        private UInt16 m_slotId;

        public abstract Object Accept(IDmlLogOperationVisitor visitor);

        ///<summary>
        ///Get log operation type
        ///</summary> 
        public DmlOperationType OperationType
        {
            get { return m_dmlLogOperation; }
        }

        ///<summary>
        ///Get reference to table on which log operation was executed
        ///</summary>       
        ///<remarks>
        ///It can be null if table cannot be determine from the log (i.e. the table is dropped so metadata is not found in log)
        ///</remarks>
        public ITable Table
        {
            get { return m_table; }
        }

        ///<summary>
        ///Get DB page Id on which log operation was executed
        ///</summary>
        public PageId PageId
        {
            get { return m_pageId; }
        }

        ///<summary>
        ///Get DB slot Id on which log operation was executed
        ///</summary>
        ///<remarks>
        ///Slot id is on which log operation was executed
        ///Insert/Delete log operations, for example, can have several rows if insert/delete is multiple and this slot id is first inserted or deleted
        ///</remarks>
        public UInt16 SlotId
        {
            get { return m_slotId; }
        }

        /// <summary>
        /// Queues background initialization through a WeakReference, so a pending work item does
        /// not keep an otherwise unreachable operation alive.
        /// </summary>
        public void ScheduleLazyInitialization()
        {
            // A true result from IsInitializedDirty means there is nothing left to load, so
            // nothing is queued.
            if (IsInitializedDirty())
            {
                return;
            }

            ThreadPoolThrottler.UnsafeQueueUserWorkItemWithRetry(s_lazyInitializationCallback, new WeakReference(this));
        }

        /// <summary> 
        /// This is named with method naming convention
        /// This method ensures that iterator is lazy initialized before serialization starts
        /// </summary> 
        /// <param name="context">Streaming Context</param>
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            LockAndDoLazyInitialization(false);
        }

        internal LogReadingHint ReadingHint
        {
            get { return m_readingHint; }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal bool ApplicablePrepareBlobFieldHintSet(BlobDataToOperationRelation relation, int columnId)
        {
            return ApplicablePrepareBlobFieldHintSetVirt(relation, columnId);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected abstract bool IsInitializedDirty();

        protected void LazyInitializationWaitForLock()
        {
            LockAndDoLazyInitialization(false);
        }

        private void LazyInitializationNoWaitForLock()
        {
            LockAndDoLazyInitialization(true);
        }

        protected abstract void LazyInitializationNoLock();

        [return: MarshalAs(UnmanagedType.U1)]
        protected abstract bool ApplicablePrepareBlobFieldHintSetVirt(BlobDataToOperationRelation relation,
            int columnId);

        /// <summary>
        /// When returnIfAlreadyLocked is true and another thread holds the monitor, it returns
        /// without loading, because that thread is already doing the work.
        /// </summary>
        private void LockAndDoLazyInitialization(
            [MarshalAs(UnmanagedType.U1)] bool returnIfAlreadyLocked)
        {
            if (!IsInitializedDirty())
            {
                using (Lock @lock =
                    new Lock(m_monitor, returnIfAlreadyLocked ? Lock.LockState.TryLocked : Lock.LockState.Locked))
                {
                    // Reached only in try mode, when the lock was not taken.
                    if (@lock.State == Lock.LockState.NotLocked)
                    {
                        return;
                    }

                    LazyInitializationNoLock();
                }
            }
        }

        static DmlLogOperation()
        {
            s_lazyInitializationCallback = new WaitCallback(InvokeLazyInitializationWorkMethod);
        }
    }
}
