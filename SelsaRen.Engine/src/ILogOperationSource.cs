/*
 * Defines a readable store of log operations. It gives its Lsn and time bounds, creates
 * random-access readers and sequential readers that can be limited to an Lsn range, and looks up a
 * Transaction by id. Transaction enumerates its own operations by asking its source for a
 * sequential reader bounded by its begin and end Lsn.
 */
using System;

namespace SelsaRen.Engine
{
    public interface ILogOperationSource
    {
        LogReadingHint DefaultReadingHint { get; set; }

        Lsn FirstLsn { get; }
        DateTime FirstTransactionTime { get; }
        Lsn LastLsn { get; }
        DateTime LastTransactionTime { get; }

        ILogOperationSourceRandomReader CreateRandomReader();
        ILogOperationSourceRandomReader CreateRandomReader(LogReadingHint readingHint);

        ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint);
        ILogOperationSourceSequentialReader CreateSequentialReader(LogReadingHint readingHint,
            Lsn lowerLimit, Lsn upperLimit);

        Transaction GetTransaction(TransactionId id);
    }
}
