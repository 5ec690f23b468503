/*
 * Runs a four-stage pipeline on background threads. The stages read operations from transaction
 * log sources, optionally rewrite them through a DDL processor, filter them, and raise an event
 * for each match. Start stores the parameters under a lock and calls Restart. Restart rebuilds the
 * log source, the three buffers that link the stages, two LSN caches and the processor, then
 * starts the threads from the notifying end back to the reading end. Each stage drains its input
 * buffer with foreach and pushes results into the next buffer, and it always calls EnqueueEnd when
 * it leaves so its consumer's loop can finish. Errors and cancellations are kept per stage for
 * RethrowInnerExceptionIfExists, while GetOperation and GetOperations serve random lookups by LSN
 * through the caches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using SelsaRen.Common;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.DdlAuditing.Operations;

namespace SelsaRen.Log
{
   public class LocalAuditor : IDisposable
   {
      #region Constructors

      /// <summary>
      /// Protected, so only derived classes create instances. Only the database is set here;
      /// sources, filter, buffers and threads stay null until Start has run.
      /// </summary>
      protected LocalAuditor(Database dataSource)
      {
         m_database = dataSource;
      }

      #endregion

      #region Destructor

      /// <summary>
      /// The finalizer only marks the object disposed; it leaves the log source alone.
      /// </summary>
      ~LocalAuditor()
      {
         Dispose(false);
      }

      #endregion

      #region Delegates

      public delegate void AuditingCompletedEventHandler(LocalAuditor sender);

      public delegate void MatchingOperationFoundEventHandler(LocalAuditor sender, ILogOperation operation);

      #endregion

      #region Events

      /// <summary>
      /// Both events are raised from the notifying thread, not from the thread that called Start.
      /// </summary>
      public event AuditingCompletedEventHandler OnAuditingCompleted;
      public event MatchingOperationFoundEventHandler OnMatchingOperationFound;


      #endregion

      #region Properties

      public Database DataSource
      {
         get
         {
            return m_database;
         }
      }
      
      /// <summary>
      /// True while any of the four stage threads is still alive; throws ObjectDisposedException
      /// once the object is disposed.
      /// </summary>
      public bool IsProcessing
      {
         get
         {
            EnforceNotDisposed();

            return IsReadingThreadAlive || IsPreProcessingThreadAlive || IsFilteringThreadAlive || IsNotifyingThreadAlive;
         }
      }

      /// <summary>
      /// Stop sets this flag and the reading thread clears it when it begins. It therefore reads
      /// true from a Stop call until the next run's reading thread starts.
      /// </summary>
      public bool WasStopped
      {
         get
         {
            return m_readingStopped;
         }
      }

      /// <summary>
      /// When true, the filtering thread schedules lazy initialization of each DML operation that
      /// passes the filter, right after queuing it for notification.
      /// </summary>
      protected virtual bool LazyInitializeWhenFiltering
      {
         get
         {
            return true;
         }
      }

      /// <summary>
      /// This hook and the three below are read only in Restart. They are copied onto the
      /// DmlOperationProcessor, which exists only when the output option includes DdlScripts.
      /// </summary>
      protected virtual bool DdlCreatePreviousStateScript
      {
         get
         {
            return true;
         }
      }

      protected virtual bool DdlCreateSubsequentStateScript
      {
         get
         {
            return true;
         }
      }

      protected virtual bool DdlCreateUndoScript
      {
         get
         {
            return true;
         }
      }

      protected virtual bool DdlCreateRedoScript
      {
         get
         {
            return true;
         }
      }

      protected LogSource Source
      {
         get
         {
            return m_source;
         }
      }

      /// <summary>
      /// Checked once per operation by every stage. It becomes true after Stop, or when a user
      /// interface object is present and reports the auditing job as cancelled.
      /// </summary>
      private bool AuditAborted
      {
         get
         {
            return m_readingStopped ||
                   CoreEngineer.UserInterfaceObject != null && CoreEngineer.UserInterfaceObject.IsJobCancelled(EngineJob.OperationAuditing);
         }
      }

      private bool IsFilteringThreadAlive
      {
         get
         {
            return m_filteringThread != null && m_filteringThread.IsAlive;
         }
      }

      private bool IsNotifyingThreadAlive
      {
         get
         {
            return m_notifyingThread != null && m_notifyingThread.IsAlive;
         }
      }

      private bool IsPreProcessingThreadAlive
      {
         get
         {
            return m_preprocessingThread != null && m_preprocessingThread.IsAlive;
         }
      }

      private bool IsReadingThreadAlive
      {
         get
         {
            return m_readingThread != null && m_readingThread.IsAlive;
         }
      }

      #endregion

      #region Public methods

      /// <summary>
      /// Calls Thread.Abort on each stage thread that is still alive, without ending the buffers.
      /// It then removes the filter's statistics handler that Restart registered.
      /// </summary>
      public void Abort()
      {
         EnforceNotDisposed();

         if (IsProcessing)
         {
            if (IsReadingThreadAlive)
            {
               m_readingThread.Abort();
            }

            if (IsPreProcessingThreadAlive)
            {
               m_preprocessingThread.Abort();
            }

            if (IsFilteringThreadAlive)
            {
               m_filteringThread.Abort();
            }

            if (IsNotifyingThreadAlive)
            {
               m_notifyingThread.Abort();
            }
         }

         UnregisterFilterLogging();
      }

      /// <summary>
      /// Disposes the current log source and then marks the object disposed, so later calls guarded
      /// by EnforceNotDisposed throw.
      /// </summary>
      public void Dispose()
      {
         if (m_source != null)
         {
            m_source.Dispose();
         }

         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Tries the DML cache, then the DDL cache. On a miss it reads the LSN through a fresh random
      /// reader and runs it through the DDL processor when one exists. The result is cached by its
      /// type; an operation of any other type is returned without being cached.
      /// </summary>
      public ILogOperation GetOperation(Lsn lsn)
      {
         ILogOperation operation;

         if (!m_cachedOperations.Query(lsn, out operation))
         {
            if (m_cachedDdlOperations.Query(lsn, out operation))
            {
               return operation;
            }
            else
            {
               operation = m_source.CreateRandomReader().ReadLogOperation(lsn);

               if (m_ddlProcessor != null)
               {
                  operation = m_ddlProcessor.Process(operation);
               }

               if (operation is SelsaRen.Common.DdlAuditing.Operations.DdlLogOperation)
               {
                  m_cachedDdlOperations.Add(lsn, operation);
               }
               else if (operation is DmlLogOperation)
               {
                  m_cachedOperations.Add(lsn, operation);
               }
            }
         }

         return operation;
      }

      /// <summary>
      /// Does the same lookup as GetOperation for each LSN and returns the results in the order of
      /// the input list.
      /// </summary>
      public ReadOnlyCollection<ILogOperation> GetOperations(ReadOnlyCollection<Lsn> lsns)
      {
         m_source.CreateRandomReader();
         List<ILogOperation> list = new List<ILogOperation>();

         foreach (Lsn lsn in lsns)
         {
            ILogOperation operation;

            // The second Query runs only when the first misses, so a DDL cache hit is what ends up
            // in operation.
            if (!m_cachedOperations.Query(lsn, out operation) &&
                !m_cachedDdlOperations.Query(lsn, out operation))
            {
               operation = m_source.CreateRandomReader().ReadLogOperation(lsn);

               if (m_ddlProcessor != null)
               {
                  operation = m_ddlProcessor.Process(operation);
               }

               if (operation is SelsaRen.Common.DdlAuditing.Operations.DdlLogOperation)
               {
                  m_cachedDdlOperations.Add(lsn, operation);
               }
               else if (operation is DmlLogOperation)
               {
                  m_cachedOperations.Add(lsn, operation);
               }
            }

            list.Add(operation);
         }

         return new ReadOnlyCollection<ILogOperation>(list);
      }

      /// <summary>
      /// Rebuilds all per-run state from the fields that Start stored, so it needs Start, or an
      /// earlier run, to have set them.
      /// </summary>
      public void Restart()
      {
         EnforceNotDisposed();

         if (m_source != null)
         {
            m_source.Dispose();
         }

         // A new source replaces the one just disposed, built from the chosen online logs, the
         // backups and the reconstruction level.
         m_source = CoreEngineer.CreateLogSource(m_database, m_sources, m_backupSources, m_reconstructionLevel);
         m_source.DefaultReadingHint = m_readingHint;

         // Registered once per run. UnregisterFilterLogging removes it when notifying finishes or
         // is cancelled, and Abort removes it too.
         DotNetStatisticsMonitor.OnLogStatistics += m_filter.LogStatistics;

         // Each buffer is written by one stage thread and read by the next, with capacity
         // QUEUE_SIZE.
         m_readOperations = new OneOnOneBoundedBuffer<ILogOperation>(QUEUE_SIZE);
         // The stored exceptions are cleared so RethrowInnerExceptionIfExists does not report the
         // previous run's errors.
         m_readingThreadException = null;

         m_preprocessedOperations = new OneOnOneBoundedBuffer<ILogOperation>(QUEUE_SIZE);
         m_preprocessingThreadException = null;

         m_filteredOperations = new OneOnOneBoundedBuffer<ILogOperation>(QUEUE_SIZE);
         m_filteringThreadException = null;
         
         m_notifyingThreadException = null;

         // New caches mean random lookups after a restart read again from the new source.
         m_cachedOperations = new ObjectCache<Lsn, ILogOperation>(OPERATION_CACHE_SIZE);
         m_cachedDdlOperations = new ObjectCache<Lsn, ILogOperation>(DDL_OPERATION_CACHE_SIZE);

         // Tests the DdlScripts bit alone. For example, an option holding DdlScripts plus another
         // flag still passes, because masking leaves exactly DdlScripts.
         if ((m_outputOption & AuditingOutputOption.DdlScripts) == AuditingOutputOption.DdlScripts)
         {
            m_ddlProcessor = new DmlOperationProcessor(m_database, m_readingHint);
            
            DmlOperationProcessor dmlDdlOp = m_ddlProcessor as DmlOperationProcessor;
            dmlDdlOp.CreatePreviousStateScript = DdlCreatePreviousStateScript;
            dmlDdlOp.CreateSubsequentStateScript = DdlCreateSubsequentStateScript;
            dmlDdlOp.CreateUndoScript = DdlCreateUndoScript;
            dmlDdlOp.CreateRedoScript = DdlCreateRedoScript;
         }
         else
         {
            // With no processor, pre-processing passes operations through unchanged and the random
            // lookups skip processing.
            m_ddlProcessor = null;
         }

         // Every entry point is wrapped, so an exception that escapes it is logged before it is
         // rethrown on that thread.
         m_readingThread = new Thread(ExecuteThreadWithLogException(ReadingThreadEntryPoint));
         m_preprocessingThread = new Thread(ExecuteThreadWithLogException(PreProcessingThreadEntryPoint));
         m_filteringThread = new Thread(ExecuteThreadWithLogException(FilteringThreadEntryPoint));
         m_notifyingThread = new Thread(ExecuteThreadWithLogException(NotifyingThreadEntryPoint));

         // starts threads.
         GC.Collect();

         // Background threads do not keep the process alive if the application exits during
         // auditing.
         m_readingThread.IsBackground = true;
         m_preprocessingThread.IsBackground = true;
         m_filteringThread.IsBackground = true;
         m_notifyingThread.IsBackground = true;
         
         // Consumers start first. Reading and pre-processing stop when their consumer thread is
         // not alive, and IsAlive is false before Start, so starting a producer first could make
         // it quit at once.
         m_notifyingThread.Start();
         m_filteringThread.Start();
         m_preprocessingThread.Start();
         m_readingThread.Start();

      }

      /// <summary>
      /// Runs under m_monitor so that two concurrent calls cannot both pass the IsProcessing check
      /// and start two pipelines.
      /// </summary>
      public void Start(AuditingParameters parameters)
      {
         EnforceNotDisposed();

         lock (m_monitor)
         {
            if (IsProcessing)
            {
               throw new LogException("Auditing process is already running.");
            }

            m_readingHint = parameters.ReadingHint;

            // A null or empty source list falls back to the database's online transaction logs.
            if (parameters.Sources != null && parameters.Sources.Count > 0)
            {
               m_sources = parameters.Sources;
            }
            else
            {
               m_sources = m_database.OnlineTransactionLogs;
            }

            m_backupSources = parameters.BackupSources;

            // Zero means no limit; the filtering thread compares against it only when it is
            // nonzero.
            m_noRequestedOperations = parameters.RequestedOperations;
            m_reconstructionLevel = parameters.ReconstructionLevel;
            m_filter = parameters.Filter;
            m_outputOption = parameters.OutputOption;

            Restart();
         }
      }
      
      /// <summary>
      /// Sets the stop flag and calls Abort on all three buffers, then waits for the reading,
      /// pre-processing and filtering threads. The notifying thread is not joined, so
      /// OnAuditingCompleted can still run after Stop returns.
      /// </summary>
      public void Stop()
      {
         EnforceNotDisposed();
         m_readingStopped = true;
         m_readOperations.Abort();
         m_preprocessedOperations.Abort();
         m_filteredOperations.Abort();

         if (IsProcessing)
         {
            if (IsReadingThreadAlive)
            {
               m_readingThread.Join();
            }

            if (IsPreProcessingThreadAlive)
            {
               m_preprocessingThread.Join();
            }

            if (IsFilteringThreadAlive)
            {
               m_filteringThread.Join();
            }
         }
      }

      #endregion

      #region Protected methods

      /// <summary>
      /// Throws the first stored exception in pipeline order: reading, pre-processing, filtering,
      /// notifying. A cancellation therefore surfaces as the JobCanceledException of the earliest
      /// stage that recorded one.
      /// </summary>
      protected void RethrowInnerExceptionIfExists()
      {
         if (m_readingThreadException != null)
         {
            throw m_readingThreadException;
         }

         if (m_preprocessingThreadException != null)
         {
            throw m_preprocessingThreadException;
         }

         if (m_filteringThreadException != null)
         {
            throw m_filteringThreadException;
         }

         if (m_notifyingThreadException != null)
         {
            throw m_notifyingThreadException;
         }
      }

      #endregion

      #region Private methods

      /// <summary>
      /// Only sets the disposed flag, whichever path calls it.
      /// </summary>
      private void Dispose(bool disposing)
      {
         m_disposed = true;
      }

      private void EnforceNotDisposed()
      {
         if (m_disposed)
         {
            throw new ObjectDisposedException("Object already disposed");
         }
      }

      /// <summary>
      /// Returns a delegate that runs entryFunction, logs any exception it throws, and rethrows it
      /// so the thread still ends with that exception.
      /// </summary>
      private ThreadStart ExecuteThreadWithLogException(ThreadStart entryFunction)
      {
         ThreadStart threadWithException = delegate()
         {
            try
            {
               entryFunction();
            }
            catch(Exception ex)
            {
               Logger.Exception(ex);
               throw;
            }
         };

         return threadWithException;
      }

      /// <summary>
      /// The third stage: it moves operations that pass the filter, or all of them when there is no
      /// filter, into the buffer read by the notifying thread.
      /// </summary>
      private void FilteringThreadEntryPoint()
      {
         try
         {
            uint passedFilterOperations = 0;

            foreach (var operation in m_preprocessedOperations)
            {
               if (AuditAborted)
               {
                  // Recording the cancellation lets RethrowInnerExceptionIfExists report it after
                  // the loop ends.
                  m_filteringThreadException = new JobCanceledException("Job canceled.");
                  break;
               }

               if (m_filter == null || m_filter.Passes(operation))
               {
                  m_filteredOperations.Enqueue(operation);
                  
                  if (LazyInitializeWhenFiltering)
                  {
                     DmlLogOperation filteredOperation = operation as DmlLogOperation;

                     if (filteredOperation != null && LazyInitializeWhenFiltering)
                     {
                        filteredOperation.ScheduleLazyInitialization();
                     }
                  }
                  
                  passedFilterOperations++;

                  // With a limit of 50, the loop ends right after the 50th passing operation; with
                  // 0 it runs until its input ends.
                  if (m_noRequestedOperations != 0 && passedFilterOperations >= m_noRequestedOperations)
                  {
                     break;
                  }
               }

               // Once the notifying thread has ended, for example after a handler threw, filtering
               // has no consumer and stops.
               if (!IsNotifyingThreadAlive)
               {
                  break;
               }
            }
         }
         catch (Exception ex)
         {
            Logger.Exception(ex);
            m_filteringThreadException = ex;
         }

         // Runs after normal end, break or error alike, so the notifying loop always gets its end
         // marker.
         m_filteredOperations.EnqueueEnd();
         Logger.Info("Finished filtering pre-processed operations.");
      }

      /// <summary>
      /// Returns Lsn.Zero with no filter. It returns the filter's lower LSN when there is no start
      /// time. Otherwise it returns the larger of that LSN and the source's approximate LSN before
      /// the start time; with 500 versus 800 it returns 800.
      /// </summary>
      private Lsn GetLowerOperationLimit()
      {
         if (m_filter == null)
         {
            return Lsn.Zero;
         }

         if (m_filter.BeginTimeRangeFrom == DateTime.MinValue)
         {
            return m_filter.OperationRangeFrom;
         }

         Lsn approximateLsn = m_source.GetApproximateOperationBeforeTime(m_filter.BeginTimeRangeFrom);

         if (m_filter.OperationRangeFrom > approximateLsn)
         {
            return m_filter.OperationRangeFrom;
         }
         else
         {
            return approximateLsn;
         }
      }

      /// <summary>
      /// The mirror of the lower limit: Lsn.Zero with no filter, the filter's upper LSN when the
      /// end time is DateTime.MaxValue, and otherwise the smaller of that LSN and the approximate
      /// LSN after the end time.
      /// </summary>
      private Lsn GetUpperOperationLimit()
      {
         if (m_filter == null)
         {
            return Lsn.Zero;
         }

         if (m_filter.BeginTimeRangeTo == DateTime.MaxValue)
         {
            return m_filter.OperationRangeTo;
         }

         Lsn approximateLsn = m_source.GetApproximateOperationAfterTime(m_filter.BeginTimeRangeTo);

         if (m_filter.OperationRangeTo < approximateLsn)
         {
            return m_filter.OperationRangeTo;
         }
         else
         {
            return approximateLsn;
         }
      }

      /// <summary>
      /// The last stage: it reports progress and raises OnMatchingOperationFound for each filtered
      /// operation.
      /// </summary>
      private void NotifyingThreadEntryPoint()
      {
         // Invoke a callback for every filtered operations.
         foreach (var operation in m_filteredOperations)
         {
            if (AuditAborted)
            {
               // When cancelled it returns early, so neither OnAuditingCompleted nor the final
               // statistics log runs.
               m_notifyingThreadException = new JobCanceledException("Job canceled.");

               UnregisterFilterLogging();

               return;
            }

            if (CoreEngineer.UserInterfaceObject != null)
            {
               CoreEngineer.UserInterfaceObject.UpdateProgress(EngineJob.OperationAuditing, operation.Lsn);
            }

            // A handler exception is stored and stops notifying. The filtering thread then sees
            // this thread is no longer alive and stops as well.
            try
            {
               if (OnMatchingOperationFound != null)
               {
                  OnMatchingOperationFound(this, operation);
               }
            }
            catch (Exception ex)
            {
               Logger.Exception(ex);
               m_notifyingThreadException = ex;
               Logger.Warning("Stopping auditing due to exception.");
               break;
            }
         }

         // Raised after the buffer ends or after a handler failure, but not after a cancellation.
         if (OnAuditingCompleted != null)
         {
            OnAuditingCompleted(this);
         }

         // Unregister the filter log statistics method from the .Net statistics monitor and output the statistics.
         UnregisterFilterLogging();
         Logger.Info("----- Auditing completed -----");
         m_filter.LogStatistics();
      }

      /// <summary>
      /// The second stage: without a processor it copies operations through unchanged; with one it
      /// queues the processor's result.
      /// </summary>
      private void PreProcessingThreadEntryPoint()
      {
         try
         {
            foreach (var operation in m_readOperations)
            {
               if (AuditAborted)
               {
                  m_preprocessingThreadException = new JobCanceledException("Job canceled.");
                  break;
               }

               if (m_ddlProcessor == null)
               {
                  m_preprocessedOperations.Enqueue(operation);
               }
               else
               {
                  ILogOperation nextOperation = m_ddlProcessor.Process(operation);

                  // A null result from the processor drops that operation from the pipeline.
                  if (nextOperation != null)
                  {
                     m_preprocessedOperations.Enqueue(nextOperation);                     
                  }
               }

               // If we are no longer needed, stop.
               if (!IsFilteringThreadAlive)
               {
                  break;
               }
            }
         }
         catch (Exception ex)
         {
            Logger.Exception(ex);
            m_preprocessingThreadException = ex;
         }

         // Always marks the end, so the filtering loop finishes even after an error or a break.
         m_preprocessedOperations.EnqueueEnd();
         Logger.Info("Finished pre-processing read operations.");
      }

      /// <summary>
      /// The first stage: it sets up the filter's time bounds and the LSN limits, then streams
      /// operations from a sequential reader into the first buffer.
      /// </summary>
      private void ReadingThreadEntryPoint()
      {
         try
         {
            // Set the state to not stopped.
            m_readingStopped = false;

            // Register the first available log time.
            ((ITransactionFilter)m_filter).FirstTransactionBeginTime = m_source.FirstTransactionTime;
            ((ITransactionFilter)m_filter).LastTransactionEndTime = m_source.LastUserTransactionTime;

            // Determine the lower lsn bound.
            Lsn lowerLimit = GetLowerOperationLimit();

            // Determine the upper lsn bound.
            Lsn upperLimit = GetUpperOperationLimit();

            // The progress range is the source's LSN span narrowed by the limits. With a source
            // spanning 100 to 900 and limits 300 and 0, it reports 300 to 900, because a zero
            // upper limit leaves the last LSN unchanged.
            if (CoreEngineer.UserInterfaceObject != null)
            {
               Lsn first = m_source.FirstLsn;
               if (lowerLimit > first)
               {
                  first = lowerLimit;
               }
               Lsn last = m_source.LastLsn;
               if (!upperLimit.IsZero && upperLimit < last)
               {
                  last = upperLimit;
               }
                
               CoreEngineer.UserInterfaceObject.StartingJob(EngineJob.OperationAuditing, first, last);
               CoreEngineer.UserInterfaceObject.UpdateProgress(EngineJob.OperationAuditing, "Filtering operations...");
            }

            // Start the processing.
            foreach (var operation in (IEnumerable<ILogOperation>)m_source.CreateSequentialReader(m_readingHint, lowerLimit, upperLimit))
            {
               // Stop sets m_readingStopped, which makes this true, so a stopped run also records
               // a JobCanceledException here.
               if (AuditAborted)
               {
                  m_readingThreadException = new JobCanceledException("Job canceled.");
                  break;
               }

               // Add the logged operation for futher processing.
               m_readOperations.Enqueue(operation);

               // If we are no longer needed, stop.
               if (m_readingStopped || !IsPreProcessingThreadAlive)
               {
                  break;
               }
            }
         }
         catch (Exception ex)
         {
            Logger.Exception(ex);
            m_readingThreadException = ex;
         }

         // Signals the pre-processing thread that no more operations will come, whatever ended the
         // loop.
         m_readOperations.EnqueueEnd();
         Logger.Info("Finished reading operations from transaction log sources.");
      }

      /// <summary>
      /// This can run from both Abort and the notifying thread; removing a delegate that is no
      /// longer subscribed leaves the event unchanged.
      /// </summary>
      private void UnregisterFilterLogging()
      {
         DotNetStatisticsMonitor.OnLogStatistics -= m_filter.LogStatistics;
      }

      #endregion

      /// <summary>
      /// Adds no members of its own; the copy constructor passes an existing instance to the base
      /// class.
      /// </summary>
      public class Statistics : AuditingStatistics
      {

         public Statistics(Statistics stats) : base(stats) { }

         public Statistics() { }
      }

      #region Data Members

      #region Common

      /// <summary>
      /// Capacity of each of the three stage buffers.
      /// </summary>
      private const int QUEUE_SIZE = 10000;
      /// <summary>
      /// Capacities of the two LSN caches built in Restart, for DML and DDL operations.
      /// </summary>
      private const int OPERATION_CACHE_SIZE = 1000;
      private const int DDL_OPERATION_CACHE_SIZE = 100;

      private Database m_database;
      private LogSource m_source;
      private LogReconstructionLevel m_reconstructionLevel;
      private LogReadingHint m_readingHint;      
      private ReadOnlyCollection<SourceProperties> m_sources;
      private ReadOnlyCollection<IBackup> m_backupSources;
      private ObjectCache<Lsn, ILogOperation> m_cachedOperations;
      private ObjectCache<Lsn, ILogOperation> m_cachedDdlOperations;
      private bool m_disposed = false;
      private object m_monitor = new object();
      
      #endregion
      
      #region Read phase
      
      private CpuCacheLineSeparator m_readingThreadSeparator;

      private OneOnOneBoundedBuffer<ILogOperation> m_readOperations;
      /// <summary>
      /// Volatile because Stop writes this flag on the caller's thread while the stage threads read
      /// it through AuditAborted.
      /// </summary>
      private volatile bool m_readingStopped;
      private Thread m_readingThread;
      private Exception m_readingThreadException;

      #endregion

      #region Preprocessing phase

      private CpuCacheLineSeparator m_preprocessingThreadSeparator;

      private OneOnOneBoundedBuffer<ILogOperation> m_preprocessedOperations;
      private ILogOperationProcessor m_ddlProcessor;
      private Thread m_preprocessingThread;
      private Exception m_preprocessingThreadException;
      private AuditingOutputOption m_outputOption;

      #endregion
      
      #region Filter phase

      private CpuCacheLineSeparator m_filteringThreadSeparator;
      
      private OneOnOneBoundedBuffer<ILogOperation> m_filteredOperations;
      /// <summary>
      /// Maximum number of operations that may pass the filter in one run; zero means unlimited.
      /// </summary>
      private uint m_noRequestedOperations;
      private IAuditingFilter m_filter;
      private Thread m_filteringThread;
      private Exception m_filteringThreadException;
      private Exception m_notifyingThreadException;

      #endregion
      
      #region Notify phase

      private CpuCacheLineSeparator m_notifyingThreadSeparator;

      private Thread m_notifyingThread;

      #endregion
      
      #endregion
   }
}
