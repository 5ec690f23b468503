using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    [Serializable]
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public abstract class LogOperation : ILogOperation
    {
        /// <summary>
        /// NonSerialized, so deserialization must restore it through SetupMonitor or
        /// OnDeserializing before the lazy transaction lookup runs.
        /// </summary>
        [NonSerialized] protected object m_monitor;

        [NonSerialized] private ILogOperationSource m_source;

        private Lsn m_lsn;
        private Lsn m_previousLsn;
        private TransactionId m_transId;
        private Transaction m_transaction;

        public abstract Object Accept(ILogOperationVisitor visitor);

        /// <summary>
        /// Gets log operation lsn (MS SQL LSN format)
        /// </summary> 
        public virtual Lsn Lsn
        {
            get { return m_lsn; }
        }

        /// <summary>
        /// PreviousOperationLsn of log operation lsn (MS SQL LSN format)
        /// </summary>
        public virtual Lsn PreviousOperationLsn
        {
            get { return m_previousLsn; }
        }

        /// <summary>
        /// Gets transaction Id of log operation
        /// </summary>
        public virtual TransactionId TransId
        {
            get { return m_transId; }
        }

        /// <summary>
        /// Gets Transaction refered by log operation
        /// </summary>
        public virtual Transaction Transaction
        {
            get
            {
                LazyTransactionInitialization();
                return m_transaction;
            }
        }

        /// <summary>
        /// The hash uses only the LSN, matching Equals and CompareTo, which also compare only by
        /// LSN.
        /// </summary>
        public override int GetHashCode()
        {
            return m_lsn.GetHashCode();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Equals(ILogOperation other)
        {
            return CompareTo(other) == 0;
        }

        /// <summary>
        /// Can be used in scenarios when cached result table is modified by user and auto-generated script is created
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(Object other)
        {
            return Equals(other as ILogOperation);
        }

        /// <summary>
        /// CompareTo two ILogOperation according to Lsn
        /// </summary> 
        /// <param name="other">object for comparison</param>
        public virtual int CompareTo(ILogOperation other)
        {
            if (other == null)
            {
                // A null or non-ILogOperation argument sorts before this one, so Equals with such
                // an argument is false.
                return 1; /*shouldn't happen...*/
            }

            return m_lsn.CompareTo(other.Lsn);
        }

        /// <summary>
        /// CompareTo two objects.
        /// If object is not comparable (not ILogOperation) then it returns 1 like other is null    
        /// </summary>
        /// <param name="other">object for comparison</param>
        public virtual int CompareTo(Object other)
        {
            return CompareTo(other as ILogOperation);
        }

        /// <summary>
        /// This MUST be named with method naming
        /// This method ensures that iterator is lazy initialized before serialization starts
        /// </summary> 
        /// <param name="context">Streaming Context</param>
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            // The transaction is loaded before serializing, because m_source is not serialized and
            // cannot be used after deserialization.
            LazyTransactionInitialization(); //thread-safe through locking
        }

        internal void SetupMonitor()
        {
            m_monitor = new object();
        }

        /// <summary>
        /// The native pointers must be valid during the call; their values are copied into managed
        /// LSN and transaction id values.
        /// </summary>
        protected unsafe LogOperation(ILogOperationSource source, LSN* coreLsn, LSN* corePreviousLsn,
            SelsaRen.EngineCore.TransactionId* coreTransactionId)
        {
            m_monitor = new object();
            m_source = source;
            m_lsn = NativeInterop.ToLsn(*coreLsn);
            m_previousLsn = NativeInterop.ToLsn(*corePreviousLsn);
            m_transId = NativeInterop.ToTransactionId(*coreTransactionId);
        }

        /// <summary>
        /// Leaves m_monitor null, so SetupMonitor has to run before anything takes the lock.
        /// </summary>
        protected LogOperation()
        {
        }

        /// <summary>
        /// Double-checked locking: the first check skips the lock once the transaction is set, and
        /// the second stops a duplicate GetTransaction when two threads race.
        /// </summary>
        private void LazyTransactionInitialization()
        {
            if (m_transaction == null)
            {
                using (Lock @lock = new Lock(m_monitor))
                {
                    if (m_transaction != null)
                    {
                        return;
                    }

                    m_transaction = m_source.GetTransaction(m_transId);
                }
            }
        }
    }
}
