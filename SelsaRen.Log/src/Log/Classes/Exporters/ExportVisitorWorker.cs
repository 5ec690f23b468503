using System;
using System.Threading;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// Generic worker for any ILogOperationVisitor implementation
	/// </summary>
	public sealed class ExportVisitorWorker : IDisposable
	{
		/// <summary>
		/// Max pending operations in buffer
		/// </summary>
		private const int MAX_PENDING_OPERATIONS = 1000;

		/// <summary>
		/// Command to abort operations visit
		/// </summary>
		private volatile bool m_abort;
		
		/// <summary>
		/// Operations queue
		/// </summary>
		private OneOnOneBoundedBuffer<ILogOperation> m_operations;

		/// <summary>
		/// True if operations processing has been finished
		/// </summary>
		private bool m_processingFinished;

		/// <summary>
		/// Saved last visit exception
		/// </summary>
		private volatile Exception m_visitException = null;

		/// <summary>
		/// Used visitor
		/// </summary>
		private LogExportVisitor m_visitor;

		/// <summary>
		/// Initializes the visitor
		/// </summary>
		/// <param name="visitor">Visitor to use</param>
		public ExportVisitorWorker(LogExportVisitor visitor)
		{
			m_processingFinished = false;
			m_visitor = visitor;

			// The bounded buffer blocks the producer once 1000 operations are pending, which caps
			// memory use.
			m_operations = new OneOnOneBoundedBuffer<ILogOperation>(MAX_PENDING_OPERATIONS);

			// Operations are visited on a single pool thread, so the visitor itself is only used
			// from one thread.
			ThreadPool.QueueUserWorkItem(delegate
			{
				VisitAll();
			});
		}

		/// <summary>
		/// Disposes the visitor.
		/// </summary>
		public void Dispose()
		{
			// Disposes only the visitor; the background thread is not stopped here.
			if (m_visitor != null)
				m_visitor.Dispose();
		}

		/// <summary>
		/// Forces worker to abort processing operations
		/// </summary>
		public void Abort()
		{
			// The worker and the waiter only notice the flag at their next check.
			m_abort = true;
		}

		/// <summary>
		/// Enqueues the operations end
		/// </summary>
		public void EnqueueEnd()
		{
			if (m_operations != null)
				m_operations.EnqueueEnd();
		}

		/// <summary>
		/// Enqueues the operation into the queue
		/// </summary>
		/// <param name="operation">Operation to be visited</param>
        public void EnqueueOperation(ILogOperation operation)
        {
            // A visit failure surfaces to the producer on the next enqueue.
            if (m_abort)
                return;
            ThrowVisitExceptionIfExists();
            if (m_operations != null)
                m_operations.Enqueue(operation);
            // Rethrows the exception that the worker saved, on the caller's thread.
            ThrowVisitExceptionIfExists();
        }

		/// <summary>
		/// Waits until all the operations are visited
		/// </summary>
		public void WaitUntilFinished()
		{
			// Polls every 10 ms; an aborted run returns without waiting for the worker to finish.
			while (!m_processingFinished)
			{
                ThrowVisitExceptionIfExists();
				if (m_abort)
					return;
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Proccesses a single operation
		/// </summary>
		/// <param name="operation">Operation to visit</param>
		private void ProcessOperation(ILogOperation operation)
		{
			try
			{
				// Exceptions are kept rather than thrown, because the pool thread has no caller to
				// receive them.
				operation.Accept(m_visitor);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				m_visitException = ex;
			}
		}

		/// <summary>
		/// Throws an exception with thrown by a visitor thread
		/// </summary>
		private void ThrowVisitExceptionIfExists()
		{
			if (m_visitException != null)
				throw m_visitException; 
		}

		/// <summary>
		/// Visits all the operations until the end mark is dequeued
		/// </summary>
		private void VisitAll()
		{
			do
			{
				// After an abort or failure the loop exits and processing is never marked
				// finished. Aborting the buffer wakes a producer that waits for room.
				if (m_abort || (m_visitException != null))
				{
					m_operations.Abort();
					return;
				}

				ILogOperation operation = m_operations.Dequeue();
				// The end mark can dequeue as null, so null items are skipped.
				if (operation != null)
					ProcessOperation(operation);
			}
			while (!m_operations.EndIsDequeued);

			m_processingFinished = true;
		}
	}
}
