/*
 * Holds the counters and dates gathered during an auditing run: transactions begun, committed and
 * aborted, the first and last transaction dates, log operation counts and byte totals. All fields
 * are public and mutable, so code filling the statistics writes them directly, and the copy
 * constructor takes a snapshot that later changes to the source do not affect.
 */
namespace SelsaRen.Log.Classes.Auditing
{
    using System;

    [Serializable]
    public class AuditingStatistics
    {
        public UInt64 m_abortedTransactionsCount;
        public UInt64 m_begunTransactionsCount;
        public UInt64 m_committedTransactionsCount;
        public DateTime m_firstTransactionDate;
        public DateTime m_lastTransactionDate;
        public UInt64 m_possiblyRelevantDmlLogOperationsCount;
        public UInt64 m_totalLengthOfTransactionLogs;
        public UInt64 m_totalReadBytes;
        public UInt64 m_totalTransactionLogOperations;

        public AuditingStatistics()
        {
            this.m_begunTransactionsCount = 0;
            this.m_committedTransactionsCount = 0;
            this.m_abortedTransactionsCount = 0;
            // Until set, the first date is DateTime.MinValue and the last is DateTime.MaxValue, so
            // a fresh instance spans the whole date range.
            this.m_firstTransactionDate = DateTime.MinValue;
            this.m_lastTransactionDate = DateTime.MaxValue;
            this.m_totalTransactionLogOperations = 0;
            this.m_possiblyRelevantDmlLogOperationsCount = 0;
            this.m_totalReadBytes = 0;
            this.m_totalLengthOfTransactionLogs = 0;
        }

        public AuditingStatistics(AuditingStatistics stats)
        {
            // Copies each field one by one; all are value types, so the new instance shares
            // nothing with stats, and a null stats throws NullReferenceException.
            this.m_begunTransactionsCount = stats.m_begunTransactionsCount;
            this.m_committedTransactionsCount = stats.m_committedTransactionsCount;
            this.m_abortedTransactionsCount = stats.m_abortedTransactionsCount;
            this.m_firstTransactionDate = stats.m_firstTransactionDate;
            this.m_lastTransactionDate = stats.m_lastTransactionDate;
            this.m_totalTransactionLogOperations = stats.m_totalTransactionLogOperations;
            this.m_possiblyRelevantDmlLogOperationsCount = stats.m_possiblyRelevantDmlLogOperationsCount;
            this.m_totalReadBytes = stats.m_totalReadBytes;
            this.m_totalLengthOfTransactionLogs = stats.m_totalLengthOfTransactionLogs;
        }
    }
}
