/*
 * Queues a callback on the thread pool without flowing the caller's execution context. While the
 * pool refuses the work, or throws out-of-memory or not-supported, it waits 10 ms and tries again,
 * so the call returns only once the work is queued.
 */
using System;
using System.Threading;

namespace SelsaRen.Common
{
    /// <summary>Queues work on the thread pool, waiting and trying again while the pool refuses it.</summary>
    public static class ThreadPoolThrottler
    {
        private const int RETRY_DELAY_MILLISECONDS = 10;

        public static void UnsafeQueueUserWorkItemWithRetry(WaitCallback callback, object state)
        {
            while (true)
            {
                try
                {
                    if (ThreadPool.UnsafeQueueUserWorkItem(callback, state))
                        return;
                }
                catch (OutOfMemoryException)
                {
                }
                catch (NotSupportedException)
                {
                }
                Thread.Sleep(RETRY_DELAY_MILLISECONDS);
            }
        }
    }
}
