/*
 * Gives a buffer's Consumer a one-pass enumerator: each MoveNext pulls the next item through the
 * consumer's Dequeue and keeps it as Current. Iteration ends once the consumer reports its end as
 * dequeued. Both Current properties return the same stored item, so typed and untyped callers see
 * one value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
	#region Class Separate1on1BoundedBuffer
	public partial class Separate1on1BoundedBuffer<T>
	{
		#region Class Consumer Interface
		public partial class Consumer:IEnumerable<T>
		{

			#region Class ConsumerEnumerator
			private partial class ConsumerEnumerator:IEnumerator<T>
			{
				/// <summary>The consumer read, and the item taken last.</summary>
				private Separate1on1BoundedBuffer<T>.Consumer m_consumer;
				private T m_current;

				public ConsumerEnumerator(Separate1on1BoundedBuffer<T>.Consumer consumer)
				{
					this.m_consumer = consumer;
				}

				public bool MoveNext()
				{
					this.m_current = m_consumer.Dequeue();
					// Read after Dequeue, so the step that reaches the end returns false and that
					// item is not read by a foreach loop.
					return !m_consumer.EndIsDequeued;
				}

				public void Reset()
				{
					return;
				}

				T IEnumerator<T>.Current
				{

					get { return m_current; }
				}

				public object Current
				{
					get { return m_current; }
				}

				protected virtual void Dispose(bool disposing)
				{
				}

				public void Dispose()
				{
					Dispose(true);
					System.GC.SuppressFinalize(this);
				}
			}
			#endregion
		}
		#endregion
	}
	#endregion


}
