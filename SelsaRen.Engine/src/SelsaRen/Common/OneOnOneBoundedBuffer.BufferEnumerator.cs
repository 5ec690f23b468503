/*
 * Lets a foreach loop read an OneOnOneBoundedBuffer: each MoveNext takes the next item with the
 * buffer's Dequeue and keeps it as Current. Iteration stops once the buffer reports that its end
 * has been dequeued.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common
{
	#region Class OneOnOneBoundedBuffer
	public partial class OneOnOneBoundedBuffer<T>:IEnumerable<T>
	{
		#region Class BufferEnumerator<T>
		private partial class BufferEnumerator<T>:IEnumerator<T>
		{
			/// <summary>The buffer read, and the item taken last.</summary>
			private OneOnOneBoundedBuffer<T> m_buffer;
			private T m_current;

			public BufferEnumerator(OneOnOneBoundedBuffer<T> buffer)
			{
				this.m_buffer = buffer;
			}

			public bool MoveNext()
			{
				this.m_current = m_buffer.Dequeue();
				// Checked after Dequeue, so the step whose Dequeue reaches the end returns false
				// and a foreach loop does not read that item as Current.
				return !m_buffer.EndIsDequeued;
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
