/*
 * Wraps Monitor.Enter and Monitor.Exit on a given object in a disposable that records whether this
 * instance holds the monitor, so a using block releases it on exit. Every constructor and Relock,
 * TryRelock and Unlock go through TransitionLockState. Wait, Pulse and PulseAll pass straight to
 * Monitor and need the monitor held.
 */
using System;
using System.Threading;
using System.Diagnostics;

namespace SelsaRen.Common
{
	internal class Lock : IDisposable
	{
		public enum LockState
		{
			Unknown,
			Locked,
			TryLocked,
			Unlocked,
			/// <summary>
			/// Alias with the same value as Unlocked, so IsUnlocked is true under either name.
			/// </summary>
			NotLocked = Unlocked,
		}

		public Lock (Object monitor, Boolean waitForLock)
		{
			m_monitor = monitor;
			m_state = LockState.Unlocked;
			// False makes one non-blocking attempt; a failed attempt leaves the state Unlocked, so
			// check IsLocked before relying on the lock.
			LockState locking = waitForLock ? LockState.Locked : LockState.TryLocked;
			TransitionLockState (locking);
		}

		public Lock (Object monitor, LockState state)
		{
			m_monitor = monitor;
			m_state = LockState.Unlocked;
			TransitionLockState (state);
		}

		public Lock (Object monitor)
		{
			m_monitor = monitor;
			m_state = LockState.Unlocked;
			TransitionLockState (LockState.Locked);
		}

		public Boolean IsLocked
		{
			get{ return m_state == LockState.Locked; }
		}

		public Boolean IsUnlocked
		{
			get{ return m_state == LockState.Unlocked; }
		}

		public LockState State
		{
			get{ return m_state; }
		}

		public Boolean Wait ()
		{
			return Monitor.Wait (m_monitor);
		}

		public void Pulse ()
		{
			Monitor.Pulse (m_monitor);
		}

		public void PulseAll ()
		{
			Monitor.PulseAll (m_monitor);
		}

		public void Relock ()
		{
			TransitionLockState (LockState.Locked);
		}

		public void TryRelock ()
		{
			TransitionLockState (LockState.TryLocked);
		}

		public void Unlock ()
		{
			TransitionLockState (LockState.Unlocked);
		}

		private void TransitionLockState (Lock.LockState state)
		{
			LockState curState = m_state;
			// A request for the current state is ignored, so Dispose after Unlock does not exit
			// the monitor a second time.
			if (state != curState)
			{
				Byte ok = (curState == LockState.TryLocked) ? (Byte)0 : (Byte)1;
				Debug.Assert (ok != 0);
				switch (state)
				{
					case LockState.Locked: 
						Monitor.Enter (m_monitor);
						m_state = LockState.Locked;
						break;

					case LockState.TryLocked:
						if (Monitor.TryEnter (m_monitor))
						{
							m_state = LockState.Locked;
						}
						else
						{
							// Recording Unlocked after a failed TryEnter keeps a later Unlock or
							// Dispose from exiting a monitor this thread never entered.
							m_state = LockState.Unlocked;
						}
						break;

					case LockState.Unlocked:
						Monitor.Exit (m_monitor);
						m_state = LockState.Unlocked;
						break;
				}
			}
		}

		protected virtual void Dispose (Boolean managed)
		{
			if (managed)
			{
				TransitionLockState (LockState.Unlocked);
			}
		}

		#region Implementation of IDisposable

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		#endregion

		private Object m_monitor;
		private LockState m_state;
	}
}
