/*
 * Runs a function once on a pool thread as soon as the object is built, stores its result or
 * exception, then sets a manual-reset event and calls the callback. End blocks on that event and
 * returns the stored result or rethrows the exception. The fields are written before the event is
 * set, so any reader woken by the event sees them.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace SelsaRen.Common
{
    /// <summary>Runs a function on the thread pool; End waits for its result (or rethrows its exception).</summary>
    public sealed class SimpleAsyncResult<T> : IAsyncResult
    {
        private readonly ManualResetEvent m_done = new ManualResetEvent(false);
        private T m_result;
        private Exception m_exception;
        private volatile bool m_completed;

        public SimpleAsyncResult(Func<T> function, AsyncCallback callback, object state)
        {
            AsyncState = state;
            ThreadPoolThrottler.UnsafeQueueUserWorkItemWithRetry(delegate
            {
                try
                {
                    m_result = function();
                }
                catch (Exception e)
                {
                    m_exception = e;
                }
                m_completed = true;
                m_done.Set();
                // Runs after Set, so a callback that reads End gets its value without blocking.
                callback?.Invoke(this);
            }, null);
        }

        public T End
        {
            get
            {
                m_done.WaitOne();
                if (m_exception != null)
                    ExceptionDispatchInfo.Capture(m_exception).Throw();
                return m_result;
            }
        }

        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle { get { return m_done; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get { return m_completed; } }
    }
}
