using System.Threading;
using System.Collections.Generic;

namespace SelsaRen.Common
{
	/// <summary>
	/// The loop in Enqueue waits while Count equals bufferSize, so the queue holds at most
	/// bufferSize items. When the queue is full, Enqueue blocks until some other thread
	/// dequeues.
	/// </summary>
	public class BoundedBuffer<T>
	{
		public BoundedBuffer (int bufferSize)
		{
			m_queue = new Queue<T> ();
			m_producersWaiting = 0;
			m_consumersWaiting = 0;
			m_bufferSize = bufferSize;
		}

		public void Enqueue (T obj)
		{
			using (Lock l = new Lock (m_queue))
			{
				// A while loop, not an if, because after PulseAll another producer may fill the
				// slot before this thread gets the lock back.
				while (m_queue.Count == m_bufferSize)
				{
					++m_producersWaiting;
					// Monitor.Wait releases the lock while waiting and takes it back before
					// returning.
					l.Wait ();
					--m_producersWaiting;
				}
				m_queue.Enqueue (obj);
				// Pulses only when someone is waiting. PulseAll is used because producers and
				// consumers wait on the same monitor.
				if (m_consumersWaiting > 0)
				{
					l.PulseAll ();
				}
			}
		}

		public T Dequeue ()
		{
			T obj;
			using (Lock l = new Lock (m_queue))
			{
				while (m_queue.Count == 0)
				{
					++m_consumersWaiting;
					l.Wait ();
					--m_consumersWaiting;
				}
				obj = m_queue.Dequeue ();
				if (m_producersWaiting > 0)
				{
					l.PulseAll ();
				}
			}

			return obj;
		}
		
		private readonly Queue<T> m_queue;
		private int m_consumersWaiting;
		private int m_producersWaiting;
		private int m_bufferSize;
	}
}
