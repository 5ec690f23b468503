/*
 * Shows a job's progress inside a form. StartProcessing resets the display, hands itself to the
 * job as its IProgressUpdate and runs StartWork on a background thread. The job's StartStep,
 * SetProgress and ReportError calls arrive on that thread; they only change fields and post a
 * repaint to the UI thread, where ShowState reads them. Cancel and Finish run on the UI thread.
 * Finish gets its outcome from the job's return value, the cancel flag and any error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Runs an <see cref="IProgressInfo"/> on a worker thread and shows its current step, a bar
    /// and a Cancel button. OnFinish tells (on the UI thread) whether the job completed.
    /// </summary>
    public class InlineProgress : UserControl, IProgressUpdate
    {
        readonly Label m_lblStep = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        readonly ProgressBar m_bar = new ProgressBar { Dock = DockStyle.Fill };
        readonly Button m_btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, Width = 80 };
        List<string> m_steps = new List<string>();
        int m_step = -1;
        int m_max;
        int m_value;
        bool m_showStepNumbers;
        volatile bool m_canceled;
        volatile string m_error;
        /// <summary>
        /// 1 while a repaint is queued and has not yet run; updates in that gap post nothing more,
        /// since the queued repaint reads the newest fields when it runs.
        /// </summary>
        int m_updatePending;

        public InlineProgress()
        {
            var row = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(0, 2, 0, 2) };
            row.Controls.Add(m_bar);
            row.Controls.Add(m_btnCancel);
            Controls.Add(row);
            Controls.Add(m_lblStep);
            Height = 56;
            m_btnCancel.Click += (s, e) => Cancel();
        }

        /// <summary>The job being (or last) run.</summary>
        public IProgressInfo ProgressInfo { get; private set; }

        /// <summary>Raised once per run; true when the job completed, false when it was cancelled or failed.</summary>
        public event Action<bool> OnFinish;

        /// <summary>Raised (on the UI thread) after the job reported progress.</summary>
        public event Action OnProgressUpdate;

        public void StartProcessing(IProgressInfo progressInfo, bool showStepNumbers = false)
        {
            ProgressInfo = progressInfo;
            m_showStepNumbers = showStepNumbers;
            // A null step list counts as empty, and the label then shows no step name.
            m_steps = progressInfo.InitializeSteps() ?? new List<string>();
            m_step = -1;
            m_max = m_value = 0;
            m_canceled = false;
            m_error = null;
            m_btnCancel.Enabled = true;
            ShowState();
            progressInfo.ProgressUpdate = this;
            // Reading Handle creates the window now if it does not exist yet, so BeginInvoke from
            // the worker has a window to post to.
            IntPtr handle = Handle; // the worker posts back to this control

            var worker = new Thread(() =>
            {
                bool completed = false;
                try
                {
                    completed = progressInfo.StartWork();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    m_error = ex.Message;
                }
                // Counts as completed only if StartWork returned true, no cancel was asked for,
                // and no error was thrown or reported.
                Post(new Action<bool>(Finish), completed && !m_canceled && m_error == null);
            }) { IsBackground = true, Name = "InlineProgress" };
            worker.Start();
        }

        public void StartStep(int maxSubSteps)
        {
            // Each call moves to the next step but never past the last: with three steps, a fourth
            // call stays at index 2; with no steps the index stays 0.
            m_step = Math.Min(m_step + 1, Math.Max(m_steps.Count - 1, 0));
            m_max = Math.Max(maxSubSteps, 0);
            m_value = 0;
            PostUpdate();
        }

        public void SetProgress(int progress)
        {
            // A negative value counts one more sub-step, so SetProgress(-1) after each of 5 items
            // moves the bar through 1 to 5.
            m_value = progress < 0 ? m_value + 1 : progress;
            PostUpdate();
        }

        public void ReportError(string message)
        {
            // The message is only stored: the job keeps running, but the run then finishes as
            // failed and Finish shows the message as a warning.
            m_error = message;
        }

        void Cancel()
        {
            m_canceled = true;
            m_btnCancel.Enabled = false;
            m_lblStep.Text = "Cancelling...";
            // The label is set here because ShowState no longer touches it once the run is
            // cancelled.
            ProgressInfo?.CancelWork();
        }

        void PostUpdate()
        {
            // Nothing is posted before the window exists.
            if (!IsHandleCreated || Interlocked.Exchange(ref m_updatePending, 1) == 1)
                return;
            Post(new Action(() =>
            {
                Interlocked.Exchange(ref m_updatePending, 0);
                ShowState();
                OnProgressUpdate?.Invoke();
            }));
        }

        /// <summary>Runs on the UI thread later; nothing happens once the control is gone (its window was closed).</summary>
        void Post(Delegate method, params object[] args)
        {
            // BeginInvoke throws InvalidOperationException if the window goes away between the
            // check and the call; that post is dropped.
            try
            {
                if (!IsDisposed)
                    BeginInvoke(method, args);
            }
            catch (InvalidOperationException)
            {
            }
        }

        void ShowState()
        {
            if (m_canceled)
                return;
            int step = Math.Max(m_step, 0);
            string name = step < m_steps.Count ? m_steps[step] : string.Empty;
            m_lblStep.Text = m_showStepNumbers && m_steps.Count > 1 ? $"Step {step + 1} of {m_steps.Count}: {name}" : name;
            if (m_max <= 0)
                m_bar.Style = ProgressBarStyle.Marquee;
            else
            {
                m_bar.Style = ProgressBarStyle.Continuous;
                m_bar.Maximum = m_max;
                // Clamped into 0..Maximum, since a ProgressBar throws when Value lies outside its
                // range.
                m_bar.Value = Math.Min(Math.Max(m_value, 0), m_max);
            }
        }

        void Finish(bool completed)
        {
            m_btnCancel.Enabled = false;
            m_bar.Style = ProgressBarStyle.Continuous;
            // Raised once more so listeners see the final state; the error warning comes before
            // OnFinish.
            OnProgressUpdate?.Invoke();
            if (m_error != null)
                MetroMessage.Warning(FindForm(), m_error);
            OnFinish?.Invoke(completed);
        }
    }
}
