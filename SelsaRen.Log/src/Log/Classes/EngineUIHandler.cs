using System;
using System.Globalization;
using SelsaRen.Common.UI.Controls;
using WinNative; 

namespace SelsaRen.Log.Classes
{
    //This component will trigger progress information messages from a long running job that will be
    //initiated from StartGui, that method will also need to assign this component to the 
    //UserInterface property
    internal sealed class EngineUIHandler : Engine.UserInterface
    {
        // Defines the types of ticks used to update the UI. If the tick types get expanded the
        // TICKS_TYPE_COUNT constant needs to be modified. 
        const int PROGRESS_AND_TEXT = 2;
        /// <summary>
        /// The bar runs 0 to 1000 for file walking and LSN filtering, so 45% of the work shows as
        /// 450.
        /// </summary>
        const int PROGRESS_BAR_RESOLUTION = 1000;
        /// <summary>
        /// These three values index m_lastUpdateTick, so each must stay below TICKS_TYPE_COUNT.
        /// </summary>
        const int PROGRESS_ONLY = 0;
        const int TEXT_ONLY = 1;
        const int TICKS_TYPE_COUNT = 3;

        // Initialized to an array of 3 counts of 0 to reset the update counters
        private long[] m_lastUpdateTick = new long[TICKS_TYPE_COUNT];

        // Number of ticks to wait until UI update in 1/5Sec
        private long m_updateMessageCounts = 50;

        /// <summary>
        /// Starts at 1 when file locks are acquired and is increased once per file walked, so the
        /// text reads "file 1 out of N" before any file finishes.
        /// </summary>
        private ulong m_currentFileNo;
        private ulong m_currentFileProgress;
        private Engine.Lsn m_endLsn;
        private int m_filteringProgress;
        private ulong m_noOfSourceFiles;
        private ulong m_sourceFilesSize;
        /// <summary>
        /// Sum of the last reported byte offset of every finished file; progress for the current
        /// file is added on top of it.
        /// </summary>
        private ulong m_sourceFilesSizeProcessed;
        private Engine.Lsn m_startLsn;

        public EngineUIHandler()
            : base()
        {
        }

        /// <summary>
        /// Polled by the engine through IsJobCancelled; setting it to true asks the running job to
        /// stop, and Initialize clears it.
        /// </summary>
        public bool IsStopping { get; set; }
        public Common.UI.Controls.IProgressUpdate ProgressComponent { get; set; }

        #region UserInterface Interface

        public void FinishCurrentStep()
        {
        }

        public void FinishedJob(Engine.EngineJob job)
        {
            FinishCurrentStep();
        }

        public void IncrementCurrentSubStepProgress()
        {
            if (null != ProgressComponent)
                ProgressComponent.SetProgress(-1);
        }

        public void IncrementStep(Engine.EngineJob job)
        {
            if (Engine.EngineJob.WalkingLogFile == job)
            {
                m_currentFileNo++;
                // The last offset seen for the file just walked is counted as its full size. If
                // the final update was throttled away, the total comes out short.
                m_sourceFilesSizeProcessed += m_currentFileProgress;
            }
            else
            {
                IncrementCurrentSubStepProgress();
            }
        }

        /// <summary>
        /// Called by the engine to see if the job should be stopped
        /// </summary>
        /// <returns>true if the job should be stopped</returns>
        public bool IsJobCancelled(Engine.EngineJob job)
        {
            return IsStopping;
        }

        public void SetCurrentSubStepProgress(int progress)
        {
            if (null != ProgressComponent)
                ProgressComponent.SetProgress(progress);
        }

        public void SetCurrentSubStepText(string progressText)
        {
        }

        public void StartingJob(Engine.EngineJob job, ulong maxSteps)
        {
            // Lock acquisition reports the file count rather than a size, which is the N in "file
            // x out of N".
            if (Engine.EngineJob.AcquireFileLocks == job)
            {
                m_noOfSourceFiles = maxSteps;
                m_currentFileNo = 1;
            }

            if (Engine.EngineJob.WalkingLogFile == job)
            {
                m_sourceFilesSize = maxSteps;
                m_sourceFilesSizeProcessed = 0;
                // Walking is shown against a fixed 1000-unit scale rather than byte counts,
                // because the byte total can exceed the int that StartStep takes.
                StartStep(job, PROGRESS_BAR_RESOLUTION);
            }
            else if(Engine.EngineJob.JoiningTransactions == job)
            {
                // Update progress bar with pulsating progress bar view
                StartStep(PROGRESS_ONLY);
            }
            else
                StartStep((int)maxSteps);
        }

        public void StartingJob(Engine.EngineJob job, Engine.Lsn startLsn, Engine.Lsn endLsn)
        {
            // Progress is reset so that a reading left over from an earlier LSN range cannot
            // appear before the first new value.
            m_filteringProgress = 0;
            m_startLsn = startLsn;
            m_endLsn = endLsn;
            StartStep(PROGRESS_BAR_RESOLUTION);
        }

        public void StartStep(Engine.EngineJob jobType, int maxSubSteps)
        {
            StartStep(maxSubSteps);
        }

        /// <summary>
        /// Called by the engine with a LSN to trigger a progress update
        /// </summary>
        /// <param name="lsn">The LSN to be used for progress calculation</param>
        public void UpdateProgress(Engine.EngineJob job, Engine.Lsn lsn)
        {
            // Only one call per throttle interval gets through; the rest are dropped, not queued.
            if (!UpdateNeeded(PROGRESS_ONLY))
                return;

            if (Engine.EngineJob.OptimizeLsnTailSearch == job)
            {
                int progress = CalculateLsnProgress(lsn);

                // -1 means the range is empty, so the last good value is shown again.
                if (progress > -1)
                    m_filteringProgress = progress;
            }

            SetCurrentSubStepProgress(m_filteringProgress);
        }

        /// <summary>
        /// Called by the engine to indicate progress.
        /// </summary>
        /// <param name="progressDatum">A meaningful datum to explain the progress. This is the number 
        /// of bytes read from the curent source file.</param>
        public void UpdateProgress(Engine.EngineJob job, ulong progressDatum)
        {
            if (Engine.EngineJob.WalkingLogFile == job)
            {
                // Throttling happens before m_currentFileProgress is stored, so skipped calls do
                // not move the offset that IncrementStep adds in.
                if (!UpdateNeeded(PROGRESS_AND_TEXT))
                    return;

                m_currentFileProgress = progressDatum;
                // Example: 300 of 1000 bytes processed so far, 200 into the current file, gives
                // (200 + 300) / 1000 * 1000 = 500. If m_sourceFilesSize is 0, the float division
                // does not throw.
                int progress = (int)(((float)(progressDatum +
                        m_sourceFilesSizeProcessed) / m_sourceFilesSize) * PROGRESS_BAR_RESOLUTION);

                string progressText = string.Format(CultureInfo.CurrentCulture, 
                    "Processing file {0} out of {1}", m_currentFileNo, m_noOfSourceFiles);

                SetCurrentSubStepTextAndProgress(progressText, progress);
            }
        }

        /// <summary>
        /// Called by the engine to indicate progress
        /// </summary>
        /// <param name="progressTime">The time to be used for progress calculation</param>
        public void UpdateProgress(Engine.EngineJob job, System.DateTime progressTime)
        {
            if (Engine.EngineJob.OptimizeLsnTailSearch == job)
            {
                if (!UpdateNeeded(TEXT_ONLY))
                    return;

                string progressText = string.Format(CultureInfo.CurrentCulture, "Searching at {0}", 
                    progressTime.ToString()); 
                SetCurrentSubStepText(progressText);
            }
        }

        public void UpdateProgress(Engine.EngineJob job, string progressText)
        {
            if (!UpdateNeeded(TEXT_ONLY))
                return;

            SetCurrentSubStepText(progressText);
        }
        #endregion

        #region IUIHandler implementation

        /*! \brief Initializes this instance. */
        public void Initialize()
        {
            // If QueryPerformanceFrequency fails, the default of 50 counter ticks stays in place,
            // which is not a fifth of a second.
            long freq = 0;
            // Counter ticks in 0.2 s. Example: a frequency of 10,000,000 gives 2,000,000 ticks
            // between updates.
            if (NativeMethods.QueryPerformanceFrequency(out freq))
                m_updateMessageCounts = (long)(0.2 * freq);
            // Zeroing the last-update ticks makes the first call of each tick type pass, because
            // the counter is already well past zero.
            ResetProgressCounters();
            IsStopping = false;
        }

        /// <summary>
        /// Calls UI component to update progress and show text
        /// </summary>
        /// <param name="progressText">Text to be displayed to user - what is currently beeing done
        /// </param>
        /// <param name="progress">Number 0-1000 corresponding to progress in a long job</param>
        public void SetCurrentSubStepTextAndProgress(string progressText, int progress)
        {
            if (null != ProgressComponent)
                ProgressComponent.SetProgress(progress);
        }

        public void StartStep(int maxSubSteps)
        {
            if (null == ProgressComponent)
                return;
            // Resetting here lets the first update of a new step show at once instead of waiting
            // out the previous step's interval.
            ResetProgressCounters();
            ProgressComponent.StartStep(maxSubSteps);
        }

        public void UpdateProgress(Engine.EngineJob job, int progress)
        {
            if (!UpdateNeeded(PROGRESS_ONLY))
                return;

            SetCurrentSubStepProgress(progress);
        }
        #endregion

        private int CalculateLsnProgress(Engine.Lsn lsn)
        {
            if (m_startLsn <= m_endLsn)
            {
                // Only Lsn1 is used, so positions that differ only in later LSN parts count as the
                // same point. Example: start 100, end 300, lsn 150 gives 50 / 200 * 1000 = 250.
                uint totalLsnRange = (uint)(m_endLsn.Lsn1 - m_startLsn.Lsn1); 

                if (totalLsnRange > 0)
                {
                    return (int)(((float)(lsn.Lsn1 - m_startLsn.Lsn1) / totalLsnRange) * PROGRESS_BAR_RESOLUTION);
                }
            }
            else
            {
                // When the search runs from a higher LSN down to a lower one, progress is
                // reversed. Example: start 300, end 100, lsn 250 gives 1000 - 150 / 200 * 1000 =
                // 250.
                uint totalLsnRange = (uint)(m_startLsn.Lsn1 - m_endLsn.Lsn1); 
                
                if (totalLsnRange > 0)
                {
                    return (int)(PROGRESS_BAR_RESOLUTION - (((float)(lsn.Lsn1 - m_endLsn.Lsn1) / totalLsnRange) * PROGRESS_BAR_RESOLUTION));
                }
            }
            return -1;
        }

        private void ResetProgressCounters()
        {
            for (int i = 0; i < m_lastUpdateTick.Length; i++ )
                m_lastUpdateTick[i] = 0;
        }

        /// <summary>
        /// Determines if a progress tick should be rised (last time is further than m_updateMessageCounts).
        /// </summary>
        private bool UpdateNeeded(int tickType)
        {
            long nowTick = 0;
            NativeMethods.QueryPerformanceCounter(out nowTick);
            // Each tick type keeps its own timestamp, so a text update does not hold back a
            // progress update that is due.
            if (nowTick - m_lastUpdateTick[tickType] > m_updateMessageCounts)
            {
                m_lastUpdateTick[tickType] = nowTick;
                return true;
            }
            return false;
        }
    }
}
