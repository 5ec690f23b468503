/*
 * Blocks Wait callers until Signal has been called count times; the event then stays set, so later
 * Wait and IsOpen calls return at once.
 */
using System;
using System.Threading;

namespace SelsaRen.Common
{
	internal class CountdownLatch
	{
		public CountdownLatch (int count)
		{
			m_event = new ManualResetEvent (false);
			m_remain = count;
		}

		public void Signal ()
		{
			if (Interlocked.Decrement (ref m_remain) == 0)
			{
				m_event.Set ();
			}
		}

		public void Wait ()
		{
			m_event.WaitOne ();
		}

		public Boolean IsOpen ()
		{
			return m_event.WaitOne (0);
		}

		private EventWaitHandle m_event;
		private int m_remain;
	}
}
