using System;
using System.Data.SqlClient;

namespace SelsaRen.Log
{
    /// <summary>
    /// The fields are public and writable, so this type has no invariant of its own; the copy
    /// constructor takes a snapshot that later changes to the source do not reach.
    /// </summary>
    [Serializable()]
    public class AuditingStatistics
    {
        /// <summary>
        /// The total number of begun transactions from the start date onwards
        /// If the start date is <code>DateTime.MinValue</code> then all begun
        /// transactions are contained in this count
        /// </summary>
        public UInt64 m_begunTransactionsCount;

        /// <summary>
        /// The total number of committed transactions from the start date onwards
        /// If the start date is <code>DateTime.MinValue</code> then all committed
        /// transactions are contained in this count
        /// </summary>
        public UInt64 m_committedTransactionsCount;

        /// <summary>
        /// The total number of aborted transactions from the start date onwards
        /// If the start date is <code>DateTime.MinValue</code> then all aborted
        /// transactions are contained in this count
        /// </summary>
        public UInt64 m_abortedTransactionsCount;

        /// <summary>
        /// The date of the transaction that happened first
        /// </summary>
        public DateTime m_firstTransactionDate;

        /// <summary>
        /// The date of the transaction that happened last
        /// </summary>
        public DateTime m_lastTransactionDate;

        /// <summary>
        /// Total number of individual transaction log operations
        /// </summary>
        public UInt64 m_totalTransactionLogOperations;

        /// <summary>
        /// Total number of individual transaction log operations that are of type
        /// INSERT, UPDATE, DELETE, SELECT INTO, WRITETEXT or UPDATETEXT
        /// </summary>
        public UInt64 m_possiblyRelevantDmlLogOperationsCount;

        /// <summary>
        /// Total number of transaction log bytes that were read
        /// </summary>
        public UInt64 m_totalReadBytes;

        /// <summary>
        /// Total number of transaction log bytes as reported by the transaction log back
        /// end implementation (only meaningful if it's a fixed size transaction log)
        /// </summary>
        public UInt64 m_totalLengthOfTransactionLogs;

        /// <summary>
        /// Create a zeroed instance
        /// </summary>
        public AuditingStatistics()
        {
            m_begunTransactionsCount = 0;
            m_committedTransactionsCount = 0;
            m_abortedTransactionsCount = 0;
            // The first date starts at the earliest possible value and the last date at the
            // latest, so a zeroed instance has no real date range yet.
            m_firstTransactionDate = DateTime.MinValue;
            m_lastTransactionDate = DateTime.MaxValue;
            m_totalTransactionLogOperations = 0;
            m_possiblyRelevantDmlLogOperationsCount = 0;
            m_totalReadBytes = 0;
            m_totalLengthOfTransactionLogs = 0;
        }

        /// <summary>
        /// Copy constructor to create a const object from a mutable one
        /// </summary>
        /// <param name="stats">Statistics to copy</param>
        public AuditingStatistics(AuditingStatistics stats)
        {
            // A null argument throws NullReferenceException here, before any field is set.
            m_begunTransactionsCount        = stats.m_begunTransactionsCount;
            m_committedTransactionsCount    = stats.m_committedTransactionsCount;
            m_abortedTransactionsCount      = stats.m_abortedTransactionsCount;
            m_firstTransactionDate          = stats.m_firstTransactionDate;
            m_lastTransactionDate           = stats.m_lastTransactionDate;
            m_totalTransactionLogOperations = stats.m_totalTransactionLogOperations;
            // Every field is a value type, so the copy is complete and shares no state with the
            // source.
            m_possiblyRelevantDmlLogOperationsCount = stats.m_possiblyRelevantDmlLogOperationsCount;
            m_totalReadBytes                = stats.m_totalReadBytes;
            m_totalLengthOfTransactionLogs  = stats.m_totalLengthOfTransactionLogs;
        }
    }
}
