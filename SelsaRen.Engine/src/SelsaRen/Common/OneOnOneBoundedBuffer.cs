using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common
{
    public partial class OneOnOneBoundedBuffer<T> : IEnumerable<T>
    {
        /// <summary>
        /// Two queues are kept so the producer fills one while the consumer drains the other;
        /// WaitUntilEndOrEnqueue swaps them under the monitor, so the consumer side is touched only
        /// by the consumer thread between swaps.
        /// </summary>
        private Queue<T> m_consumerQueue = new Queue<T>();
        private Queue<T> m_producerQueue = new Queue<T>();

        /// <summary>
        /// Padding object kept between the queue fields and the flag fields so the two threads do
        /// not share a cache line.
        /// </summary>
        private readonly CpuCacheLineSeparator m_separator = new CpuCacheLineSeparator();

        // Producer stuff
        private bool m_producerWaiting = false; // It is fine to be both
        // either being on wait queue or active (producer or not producer)
        // because producing or entering the lock is quick.
        private int m_bufferSize = 0;
        /// <summary>
        /// Volatile because EndIsEnqueued and Dequeue read these flags without taking the monitor.
        /// </summary>
        private volatile bool m_endIsEnqueued = false;

        // Consumer stuff
        private bool m_consumerWaiting = false;
        private volatile bool m_endIsDequeued = false;

        /// <summary>
        /// One monitor serves both producer and consumer; a single Pulse wakes whichever side is
        /// waiting, which works only because at most one producer and one consumer use the buffer.
        /// </summary>
        private object m_monitor = new Object();

        public bool EndIsEnqueued
        {
            get { return m_endIsEnqueued; }
        }

        public bool EndIsDequeued
        {
            get { return m_endIsDequeued; }
        }

        public OneOnOneBoundedBuffer(int bufferSize)
        {
            m_bufferSize = bufferSize;
        }

        /// <summary>
        /// Drops every queued item and wakes any waiter; the lock is taken before either is done.
        /// </summary>
        public void Abort()
        {
            using (Lock @lock = new Lock(m_monitor))
            {
                m_producerQueue.Clear();
                m_consumerQueue.Clear();

                if (m_producerWaiting)
                {
                    @lock.Pulse();
                }

                if (m_consumerWaiting)
                {
                    @lock.Pulse();
                }
            }
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new BufferEnumerator<T>(this);
        }

        public virtual IEnumerator<T> GetGenericEnumerator()
        {
            return new BufferEnumerator<T>(this);
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return GetGenericEnumerator();
        }

        public void Enqueue(T obj)
        {
            // Enqueue works only on producer queue

            using (Lock @lock = new Lock(m_monitor)) // We are either  going to leave or going to wait
            {
                // Once the end marker is set, Enqueue always throws; EnqueueEnd must be the
                // producer's last call.
                if (m_endIsEnqueued)
                {
                    throw new Exception("Objects cannot be enqueued once end is enqueued.");
                }

                InternalEnqueue(@lock, obj);
            }
        }

        public bool TryEnqueue(T obj)
        {
            // Enqueue works only on producer queue

            using (
                Lock @lock =
                    new Lock(m_monitor, Lock.LockState.TryLocked)
                ) // Do NOT wait if we can't get the lock right away
            {
                if (@lock.State == Lock.LockState.Locked)
                {
                    // Enqueues only while at least two slots are left, so a successful TryEnqueue
                    // never fills the queue and never reaches the blocking Wait in
                    // InternalEnqueue. With a size of 4, it succeeds only while the count is 0, 1
                    // or 2.
                    if (m_producerQueue.Count < m_bufferSize - 1)
                    {
                        InternalEnqueue(@lock, obj);
                        return true;
                    }
                }
            }
            return false;
        }

        public void EnqueueEnd()
        {
            // Enqueue works only on producer queue

            using (Lock @lock = new Lock(m_monitor)) // We are either  going to leave or going to wait
            {
                // The consumer is woken so it can see the end even if the producer queue is empty
                // and it would otherwise wait forever.
                m_endIsEnqueued = true;

                if (m_consumerWaiting)
                {
                    @lock.Pulse();
                }
            }
        }

        /// <summary>
        /// After the end has been dequeued, every call returns default(T), so callers cannot tell a
        /// stored default value from the end and should check EndIsDequeued.
        /// </summary>
        public T Dequeue()
        {
            // Should work even when buffer is unlocked, but end is enqueued
            if (m_endIsDequeued)
            {
                return default(T);
            }

            // Read without the lock; this is sound only because the consumer is the only thread
            // that changes this queue.
            if (m_consumerQueue.Count == 0) // Size of this queue is changed only by consumer!
            {
                Lock @lock = new Lock(m_monitor);
                try
                {
                    WaitUntilEndOrEnqueue(@lock);
                    // The wait found the end with nothing left, so default(T) stands for the end
                    // marker.
                    if (m_endIsDequeued)
                    {
                        return default(T);
                    }
                }
                finally
                {
                    @lock.Dispose();
                }
            }

            return m_consumerQueue.Dequeue();
        }

        /// <summary>
        /// Returns at most count items and sets dequeuedCount to the number returned; an empty list
        /// means the end has been reached.
        /// </summary>
        public IEnumerable<T> Dequeue(int count, ref int dequeuedCount)
        {
            Lock @lock = null;
            // Should work even when buffer is unlocked, but end is enqueued
            if (m_endIsDequeued)
            {
                dequeuedCount = 0;
                return new List<T>();
            }

            // Size of this queue is changed only by consumer!
            if (m_consumerQueue.Count == 0)
            {
                IEnumerable<T> retval;
                Lock lockInner = new Lock(m_monitor);
                try
                {
                    WaitUntilEndOrEnqueue(lockInner);

                    // After the swap, the recursive call takes one of the other branches, or the
                    // end-dequeued branch if the end arrived with nothing queued.
                    retval = Dequeue(count, ref dequeuedCount);
                }
                finally
                {
                    lockInner.Dispose();
                }
                return retval;
            }
            else if (m_consumerQueue.Count <= count)
            {
                Lock lockInner = new Lock(m_monitor);
                try
                {
                    @lock = lockInner;
                    return DequeueEntireConsumerQueue(@lock, ref dequeuedCount);
                }
                finally
                {
                    @lock.Dispose();
                }
            }
            else
            {
                return DequeueCountItems(count, ref dequeuedCount);
            }
        }

        /// <summary>
        /// Must be called with the monitor held. On return, either the end is marked as dequeued or
        /// the filled producer queue has become the consumer queue.
        /// </summary>
        private void WaitUntilEndOrEnqueue(Lock @lock)
        {
            if (!m_endIsEnqueued)
            {
                // A while loop is used so that a wake-up which brought no items puts the consumer
                // back to wait.
                while (m_producerQueue.Count == 0)
                {
                    m_consumerWaiting = true;
                    @lock.Wait();
                    m_consumerWaiting = false;

                    if (m_endIsEnqueued)
                    {
                        break;
                    }
                }
            }

            // It's possible that we fall out of loop above by end enqueued, without anything being enqueued
            if (m_endIsEnqueued && m_producerQueue.Count == 0)
            {
                m_endIsDequeued = true;
            }
            else
            {
                // Swap queues
                Queue<T> tmpQueue = m_consumerQueue;
                m_consumerQueue = m_producerQueue;
                m_producerQueue = tmpQueue;

                if (m_producerWaiting)
                {
                    @lock.Pulse();
                }
            }
        }

        /// <summary>
        /// The returned queue no longer belongs to the buffer, so the caller owns it and can
        /// enumerate it without locking.
        /// </summary>
        private IEnumerable<T> DequeueEntireConsumerQueue(Lock @lock, ref int dequeuedCount)
        {
            Queue<T> tmpReferenceQueue = m_consumerQueue;
            IEnumerable<T> retval = tmpReferenceQueue;
            dequeuedCount = tmpReferenceQueue.Count;
            m_consumerQueue = new Queue<T>();

            if (m_producerWaiting)
            {
                @lock.Pulse();
            }

            return retval;
        }

        /// <summary>
        /// Used only when the consumer queue holds more than count items, so it takes exactly count
        /// items and never waits. A count of zero or less returns an empty list.
        /// </summary>
        private IEnumerable<T> DequeueCountItems(int count, ref int dequeuedCount)
        {
            List<T> list = new List<T>(count);
            if (count > 0)
            {
                while (m_consumerQueue.Count > 0)
                {
                    list.Add(m_consumerQueue.Dequeue());
                    --count;
                    if (count <= 0)
                    {
                        break;
                    }
                }
            }

            dequeuedCount = list.Count;
            return list;
        }

        /// <summary>
        /// Must be called with the monitor held. The first item wakes a waiting consumer; reaching
        /// m_bufferSize blocks the producer until a swap empties its queue.
        /// </summary>
        private void InternalEnqueue(Lock @lock, T obj)
        {
            m_producerQueue.Enqueue(obj);

            if (m_producerQueue.Count == 1)
            {
                if (m_consumerWaiting)
                {
                    @lock.Pulse();
                }
            }
            else if (m_producerQueue.Count == m_bufferSize)
            {
                // Buffer producer queue is full.
                // There is no point in doing non-blocking spins here
                // because nobody is going to dequeue anyways until
                // buffers swap so any spinning is wasteful

                m_producerWaiting = true;
                @lock.Wait();
                m_producerWaiting = false;
            }
        }

        private void WakeConsumerIfWaiting(Lock @lock)
        {
            if (m_consumerWaiting)
            {
                @lock.Pulse();
            }
        }

        private void WakeProducerIfWaiting(Lock @lock)
        {
            if (m_producerWaiting)
            {
                @lock.Pulse();
            }
        }

        private void WaitForConsumer(Lock @lock)
        {
            m_producerWaiting = true;
            @lock.Wait();
            m_producerWaiting = false;
        }

        private void WaitForProducer(Lock @lock)
        {
            m_consumerWaiting = true;
            @lock.Wait();
            m_consumerWaiting = false;
        }
    }

    public partial class Separate1on1BoundedBuffer<T>
    {
        private object m_monitor = new Object();
        private int m_bufferSize = 0;
        private Producer m_producer = null;
        private Consumer m_consumer = null;
        /// <summary>
        /// These two flags record which side is parked inside the monitor waiting for a swap;
        /// Exchange clears both, and that is what ends the Wait loops.
        /// </summary>
        private bool m_producerAvailableForExchange;
        private bool m_consumerAvailableForExchange;

        public Separate1on1BoundedBuffer(int bufferSize)
        {
            m_bufferSize = bufferSize;
            m_producerAvailableForExchange = false;
            m_consumerAvailableForExchange = false;

            m_producer = new Producer(this, bufferSize);
            m_consumer = new Consumer(this);
        }

        // Producer and consumer endpoints are returned only by intent
        // Their state is relevant to this Buffer only. No need to expose it elsewhere.

        public Producer GetProducerSingleton()
        {
            return m_producer;
        }

        public Consumer GetConsumerSingleton()
        {
            return m_consumer;
        }

        // Consumer is actually locked, hence ForceConsumer...
        private void ForceConsumerExchange()
        {
            using (Lock @lock = new Lock(m_monitor))
            {
                // The producer is already waiting, so the swap happens here and the Pulse releases
                // it.
                if (m_producerAvailableForExchange)
                {
                    Exchange();
                    @lock.Pulse();
                    return;
                }
                else
                {
                    m_consumerAvailableForExchange = true;
                    // The loop keeps waiting after a spurious or unrelated pulse until a real
                    // Exchange has cleared the flag.
                    do
                    {
                        @lock.Wait();
                    } while (m_consumerAvailableForExchange);
                }
            }
        }

        // Producer is actually NOT locked, hence ForceProducer...
        private void ForceProducerExchange()
        {
            using (Lock @lock = new Lock(m_monitor))
            {
                if (m_consumerAvailableForExchange)
                {
                    Exchange();
                    @lock.Pulse();
                    return;
                }
                else
                {
                    m_producerAvailableForExchange = true;
                    do
                    {
                        @lock.Wait();
                    } while (m_producerAvailableForExchange);
                }
            }
        }

        /// <summary>
        /// Called after each non-full Enqueue. It swaps only if the consumer is parked and the lock
        /// can be taken without blocking, so the producer is never stalled here.
        /// </summary>
        private void OfferProducerForExchange()
        {
            // EnqueueTry attempts to exchange buffers when there is no contention.
            // EnqueueTry does not enter the lock if it's already locked (contention exists).
            // If lock cannot be entered, the exchange will be done by producer at some later time.

            Lock @lock = null;
            // Read outside the lock as a cheap hint; the swap itself happens only while the lock
            // is held.
            if (m_consumerAvailableForExchange)
            {
                using (
                    Lock lockInner =
                        new Lock(m_monitor, Lock.LockState.TryLocked)
                    ) // Do NOT wait if we can't get the lock right away
                {
                    if (lockInner.State == Lock.LockState.Locked)
                    {
                        Exchange();

                        lockInner.Pulse();
                    }
                }
            }
        }

        private void Exchange()
        {
            // Swap queues
            m_consumer.m_consumerQueue = Interlocked.Exchange(ref m_producer.m_producerQueue, m_consumer.m_consumerQueue);
            // The end flag is copied together with the queue, so the consumer sees the end only
            // after the items queued before it.
            m_consumer.m_endIsEnqueued = m_producer.m_endIsEnqueued;

            m_consumerAvailableForExchange = false;
            m_producerAvailableForExchange = false;
        }

        #region "Producer, consumer are nested classes."

        public class Producer
        {
            internal Separate1on1BoundedBuffer<T> m_buffer;
            internal Queue<T> m_producerQueue;
            internal int m_bufferSize;
            internal readonly CpuCacheLineSeparator m_separator;

            internal bool m_endIsEnqueued;

            public void Enqueue(T obj)
            {
                // Enqueue works only on producer queue

                if (m_endIsEnqueued)
                {
                    throw new Exception("Objects cannot be enqueued once end is enqueued.");
                }

                m_producerQueue.Enqueue(obj);

                // A full queue makes the producer block until the consumer takes it; below that,
                // an exchange is only offered.
                if (m_producerQueue.Count == m_bufferSize)
                {
                    // Buffer producer queue is full.
                    // We are not busy. We can compete for lock.
                    m_buffer.ForceProducerExchange();
                }
                else
                {
                    // We are not in danger of stalling the producer.
                    // Do not interfere with the producer.
                    // Trying to do the buffer exchange here.
                    // Non-blocking, lock will not be entered if already locked.
                    m_buffer.OfferProducerForExchange();
                }
            }

            public void EnqueueEnd()
            {
                // Enqueue works only on producer queue

                m_endIsEnqueued = true;
                // The exchange is forced so the end flag is always passed to the consumer, even
                // when the producer queue is empty.
                m_buffer.ForceProducerExchange();
                // Always compete for lock.
            }

            internal Producer(Separate1on1BoundedBuffer<T> buffer, int bufferSize)
            {
                m_buffer = buffer;
                m_producerQueue = new Queue<T>();
                m_bufferSize = bufferSize;
                m_separator = new CpuCacheLineSeparator();
            }
        }

        public partial class Consumer : IEnumerable<T>
        {
            internal Separate1on1BoundedBuffer<T> m_buffer;
            internal readonly CpuCacheLineSeparator m_separator1 = new CpuCacheLineSeparator();
            internal Queue<T> m_consumerQueue;

            internal bool m_endIsEnqueued;
            internal bool m_endIsDequeued;
            internal readonly CpuCacheLineSeparator m_separator2 = new CpuCacheLineSeparator();

            public bool EndIsDequeued
            {
                get { return m_endIsDequeued; }
            }

            public T Dequeue()
            {
                // Should work even when buffer is unlocked, but end is enqueued
                if (m_endIsDequeued)
                {
                    return default(T);
                }

                if (m_consumerQueue.Count == 0) // Size of this queue is changed only by consumer!
                {
                    // The local queue is empty and the copied end flag is set, so nothing more can
                    // come.
                    if (m_endIsEnqueued)
                    {
                        m_endIsDequeued = true;
                        return default(T);
                    }

                    // Blocks until the producer swaps in its queue; the recursive call then drains
                    // it or finds the end.
                    m_buffer.ForceConsumerExchange();

                    return Dequeue();
                }

                return m_consumerQueue.Dequeue();
            }

            public virtual IEnumerator GetEnumerator()
            {
                return new ConsumerEnumerator(this);
            }

            public virtual IEnumerator<T> GetGenericEnumerator()
            {
                return new ConsumerEnumerator(this);
            }

            IEnumerator<T> IEnumerable<T>.GetEnumerator()
            {
                return GetGenericEnumerator();
            }

            internal Consumer(Separate1on1BoundedBuffer<T> buffer)
            {
                m_buffer = buffer;
                m_consumerQueue = new Queue<T>();
            }
        }

        #endregion
    }
}
