using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using SelsaRen.Common;

namespace SelsaRen.Log
{
    /// <summary>
    /// Base class for delete and insert log operation.
    /// </summary>
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public abstract partial class InsertDeleteRowOperation : DmlLogOperation
    {
        [NonSerialized] private NativeOperationHandle m_coreOperation;

        /// <summary>
        /// Keyed by slot id so the rows are ordered by slot and each slot holds at most one row.
        /// </summary>
        private SortedDictionary<UInt16, Row> m_rows;

        /// <summary>
        /// Gets count of inserted or deleted rows in Operation
        /// affectedRows collection
        /// </summary>
        public UInt32 RowCount
        {
            get
            {
                // Blocks until the rows are loaded, even if a background load is already running.
                LazyInitializationWaitForLock();
                return (UInt32) m_rows.Count;
            }
        }

        /// <summary>
        /// The enumerator for this collection.  Usually AffectedRows.Values contains the enumerator.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            LazyInitializationWaitForLock();
            return m_rows.Values.GetEnumerator();
        }

        /// <summary>
        /// Collection of unique slot Ids for affected rows.
        /// Dictionary is used so user can check if any row occupied some slot with carefree
        /// </summary>
        /// <remarks>Slot Id is unique identifier of row occupied in database page</remarks>
        public SortedDictionary<UInt16, Row>.KeyCollection SlotIds
        {
            get
            {
                LazyInitializationWaitForLock();
                return m_rows.Keys;
            }
        }

        /// <summary>
        /// Gets collection of affected rows as Dictionary (key is slot Id)
        /// </summary>
        /// <remarks>Slot Id is unique identifier of row occupied in database page</remarks>
        public SortedDictionary<UInt16, Row>.ValueCollection Rows
        {
            get
            {
                LazyInitializationWaitForLock();
                return m_rows.Values;
            }
        }

        /// <summary>
        /// Accesses row with specified slot Id
        /// </summary>
        /// <remarks>
        /// Returns null if such row does not exists
        /// Slot Id is unique identifier of row occupied in database page
        /// </remarks>
        public Row this[UInt16 slotId]
        {
            get
            {
                LazyInitializationWaitForLock();
                if (m_rows.ContainsKey(slotId))
                {
                    return m_rows[slotId];
                }
                return null;
            }
        }

        protected abstract BlobDataToOperationRelation GetBlobDataRelation();

        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            // Deserialization skips constructors and m_monitor is NonSerialized, so a fresh
            // monitor is needed before any lazy call takes the lock.
            m_monitor = new object();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected override bool IsInitializedDirty()
        {
            // A null handle counts as initialized; it is never serialized, so a deserialized
            // operation never tries to read native data.
            return m_coreOperation == null;
        }

        protected override void LazyInitializationNoLock()
        {
            LazyReadCoreOperation();
        }

        private void LazyReadCoreOperation()
        {
            // The rows are read only while the native handle is present.
            if (m_coreOperation != null)
            {
                ReadCoreOperation(GetBlobDataRelation());
            }
        }
    }
}
