/*
 * Shows a multi-step long operation as a list of step rows beside a panel for the current step's
 * progress, with a Cancel button. A host calls Initialize with a title and an IProgressInfo2, then
 * RunLongOperation, which asks that object for step names, builds one row per step and runs its
 * StartWork on a BackgroundWorker. The work reports back through StartStep, SetStepProgress,
 * IncrementSubStep, FinishStep and the error methods; each moves itself to the UI thread with
 * Invoke and, under _syncLock, acts only in the state it expects. The shared _progressType moves
 * on to Finishing, Error, Canceling or Canceled, and OnFinish tells the host whether the run
 * succeeded or was canceled.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Common.Metro;

namespace SelsaRen.Log.Gui.Controls.General
{
    public partial class ProgressController : UserControl, IProgressUpdate
    {
        /// <summary>
        /// Read only by Initialize and by the Initializing and Running branches of UpdateProgress,
        /// so setting the property alone does not change btnCancel.
        /// </summary>
        private bool _cancelButtonVisible = true;
        private string _title = string.Empty;

        /// <summary>
        /// Set just before the switch to Error, whose branch in UpdateProgress builds the error
        /// panel from these two strings.
        /// </summary>
        private string _errorHeader = string.Empty;
        private string _errorDetails = string.Empty;
        /// <summary>
        /// Guards step and state changes. Callers take it only after Invoke has moved them to the
        /// UI thread, and the lock is re-entrant, so UpdateProgress and Finish can run while it is
        /// held.
        /// </summary>
        private object _syncLock = new object();

        /// <summary>
        /// Raised with true when the last step finishes and with false when a cancel completes.
        /// </summary>
        public delegate void FinishDelegate(bool success);
        public event FinishDelegate OnFinish;

        /// <summary>
        /// Supplies the step names, runs the work and receives CancelWork; when it is null,
        /// RunLongOperation stops before building any steps.
        /// </summary>
        private IProgressInfo2 _progressInfo2;

        private string[] _initializedSteps;

        /// <summary>
        /// Starts as Initializing, the enum's zero value, until RunLongOperation sets Running; the
        /// step-reporting methods act only in those two states, so reports arriving after
        /// Finishing, Error or Canceled are ignored.
        /// </summary>
        private ProgressType _progressType;

        /// <summary>
        /// Position in _visibleSteps of the step in progress; only FinishStep advances it, and it
        /// equals Count once every step is done, which is why the error methods bounds-check it.
        /// </summary>
        private int _currentStepIndex;

        /// <summary>
        /// One entry per name from InitializeSteps, in that order.
        /// </summary>
        private List<StepInfo> _visibleSteps;

        /// <summary>
        /// The one control shown in pnlStepProgress: an incrementing bar, a waiting header, the
        /// error panel or the canceling header; each replacement disposes the previous one.
        /// </summary>
        private UserControl _currentStepProgress;
        private const string CANCEL_BUTTON_TEXT = "Cancel";
        /// <summary>
        /// Raised after the error panel is shown and the lock released, with the exception and
        /// extra strings given to ReportUnknownError.
        /// </summary>
        public event UnknownErrorEventDelegate OnUnknownError;

        public delegate void UnknownErrorEventDelegate(Exception exception, string options, string forum, string collationInfo);

        /// <summary>
        /// Raised by SetStepProgress after each accepted update, whatever kind of step control is
        /// shown.
        /// </summary>
        public event UpdateNeededDelegate OnUpdateNeeded;
        public delegate void UpdateNeededDelegate();

        /// <summary>
        /// Signatures matching the public and private methods, so each can pass itself to
        /// Control.Invoke and rerun on the UI thread.
        /// </summary>
        private delegate void SimpleDelegateString(string text);
        private delegate void SimpleDelegateStringArray(string[] texts);
        private delegate void SimpleDelegateInt(int value);
        private delegate void SimpleDelegate();
        private delegate void SimpleDelegateStringTwo(string first, string second);
        private delegate void SimpleDelegateExceptionAllString(string first, string second, Exception exception, string third, string fourth, string fifth);
        private delegate void SimpleDelegateStringInt(string text, int value);
        private delegate void SimpleDelegateStringIntBool(string text, int value, bool flag);

        private enum ProgressType
        {
            Initializing = 0,
            Running = 1,
            Finishing = 2,
            Error = 3,
            Canceling = 4,
            Canceled = 5,
        }

        /// <summary>
        /// Pairs a step name with its row control; VisualPart stays null until AddStepPerformers
        /// creates the row.
        /// </summary>
        private class StepInfo
        {
            private AxProgressBarStep _visualPart;
            private string _name;

            public StepInfo(string name, AxProgressBarStep visualPart)
            {
                _name = name;
                _visualPart = visualPart;
            }

            public StepInfo(string name)
            {
                _name = name;
            }

            public AxProgressBarStep VisualPart
            {
                get { return _visualPart; }
                set { _visualPart = value; }
            }

            public string Name
            {
                get { return _name; }
            }
        }

        public ProgressController()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the designer-created children already exist when
            // the control is passed to MetroBase.SetTheme.
            MetroBase.SetTheme(this);
        }

        public bool CancelButtonVisible
        {
            get { return _cancelButtonVisible; }
            set { _cancelButtonVisible = value; }
        }

        /// <summary>
        /// Polled by the work: when a cancel is pending it completes it, so the state becomes
        /// Canceled and OnFinish(false) is raised, and returns true so the work can stop; any
        /// exception is swallowed and reported as false.
        /// </summary>
        public bool CheckAndStopIfCanceled()
        {
            try
            {
                if (_progressType == ProgressType.Canceling)
                {
                    FinishCanceling();
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Raises OnFinish without changing state; UpdateProgress calls it with true for Finishing
        /// and false for Canceled.
        /// </summary>
        public void Finish(bool success)
        {
            if (OnFinish != null)
                OnFinish(success);
        }


        public void FinishStep()
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegate(FinishStep));
                return;
            }

            lock (_syncLock)
            {
                if (_progressType == ProgressType.Running || _progressType == ProgressType.Initializing)
                {
                    // Finish Current Step
                    StepInfo stepInfo = _visibleSteps[_currentStepIndex];
                    stepInfo.VisualPart.UpdateStepType(ProgressBarStepState.STATE_FINISHED);

                    // Move to the next step
                    _currentStepIndex++;
                    // With three steps, the third FinishStep moves the index from 2 to 3, which
                    // equals Count, so the state becomes Finishing and OnFinish(true) is raised.
                    if (_currentStepIndex == _visibleSteps.Count)
                    {
                        // We have reached the end. Finish the process.
                        UpdateProgress(ProgressType.Finishing);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the state without the lock and, unlike CheckAndStopIfCanceled, does not complete
        /// the cancel.
        /// </summary>
        public bool IfCanceling()
        {
            return (_progressType == ProgressType.Canceling);
        }

        /// <summary>
        /// Increments the sub step for the current task
        /// </summary>
        public void IncrementSubStep()
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegate(IncrementSubStep));
                return;
            }

            lock (_syncLock)
            {
                if (_progressType == ProgressType.Running || _progressType == ProgressType.Initializing)
                {
                    // Only an incrementing bar counts sub-steps; while a waiting header is shown
                    // the call has no effect.
                    if (_currentStepProgress is AxProgressBarIncrementing)
                    {
                        ((AxProgressBarIncrementing)_currentStepProgress).IncrementStep();
                    }
                }
            }
        }

        public void Initialize(string title, IProgressInfo2 progressInfo, bool cancelButtonVisible = true)
        {
            // This method is used to set the initial parameters

            CancelButtonVisible = cancelButtonVisible;
            // Applied here because RunLongOperation sets Running directly instead of through
            // UpdateProgress; this method must run first, since RunLongOperation reads
            // _progressInfo2.
            btnCancel.Visible = CancelButtonVisible;
            _title = title;
            _progressInfo2 = progressInfo;
        }

        public void ReportError(string errorHeader, string errorDetails)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegateStringTwo(ReportError), errorHeader, errorDetails);
                return;
            }

            lock (_syncLock)
            {
                // This does not check the state. If it is called after the last step has
                // finished, _currentStepIndex equals the count and no step is marked.
                if (_currentStepIndex < _visibleSteps.Count)
                {
                    StepInfo stepInfo = (StepInfo)_visibleSteps[_currentStepIndex];
                    stepInfo.VisualPart.UpdateStepType(ProgressBarStepState.STATE_FINISHED_WITH_ERROR);
                }

                _errorHeader = errorHeader;
                _errorDetails = errorDetails;

                // After this, the guarded step methods ignore further reports, and the Error
                // branch raises no OnFinish.
                UpdateProgress(ProgressType.Error);
            }
        }

        public void ReportUnknownError(string errorHeader, string errorDetails, Exception exception, string options, string forum, string collationInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegateExceptionAllString(ReportUnknownError), errorHeader, errorDetails, exception, options, forum, collationInfo);
                return;
            }

            lock (_syncLock)
            {
                if (_currentStepIndex < _visibleSteps.Count)
                {
                    StepInfo stepInfo = (StepInfo)_visibleSteps[_currentStepIndex];
                    stepInfo.VisualPart.UpdateStepType(ProgressBarStepState.STATE_FINISHED_WITH_ERROR);
                }

                _errorHeader = errorHeader;
                _errorDetails = errorDetails;

                UpdateProgress(ProgressType.Error);
            }


            // Outside the lock and after the panel update, so handlers see the control already in
            // Error.
            if (OnUnknownError != null)
                OnUnknownError(exception, options, forum, collationInfo);
        }


        /// <summary>
        /// Starts a long operation
        /// </summary>
        public void RunLongOperation()
        {
            // We are already running

            _progressType = ProgressType.Running;

            // The state is set before these checks, so the control is left in Running even when no
            // progress info or steps are given.
            if (_progressInfo2 == null)
                return;

            _initializedSteps = _progressInfo2.InitializeSteps();
            if (_initializedSteps == null)
                return;

            // Create Step Info
            _visibleSteps = new List<StepInfo>();
            // The list must be complete before AddStepPerformers, which creates one row for each
            // entry of _visibleSteps.
            foreach (string visibleStep in _initializedSteps)
            {
                StepInfo stepInfo = new StepInfo(visibleStep);
                _visibleSteps.Add(stepInfo);
            }
            AddStepPerformers(_initializedSteps);

            // Update details
            UpdateDetails();


            // Start Initialize
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            // StartWork runs on a pool thread; the calls it makes back into this control reach the
            // UI thread through Invoke.
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.RunWorkerAsync();
        }

        public void SetStepProgress(int progress)
        {
            SetStepProgress(string.Empty, progress);
        }

        public void SetStepProgress(string text)
        {
            SetStepProgress(text, -1);
        }

        /// <summary>
        /// Empty text leaves the details unchanged and a negative progress skips the bar. For
        /// example, SetStepProgress(5) passes 5 to IncrementStep with no text change, and
        /// SetStepProgress("Reading") only updates the details.
        /// </summary>
        public void SetStepProgress(string text, int progress)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegateStringInt(SetStepProgress), text, progress);
                return;
            }

            lock (_syncLock)
            {
                if (_progressType != ProgressType.Running && _progressType != ProgressType.Initializing)
                    return;

                var stepProgressControl = _currentStepProgress as AxProgressBarIncrementing;
                var imageHeaderProgressControl = _currentStepProgress as AxProgressBarImageHeader;

                if (stepProgressControl != null)
                {
                    if (!string.IsNullOrEmpty(text))
                    {
                        stepProgressControl.UpdateDetails(text);
                    }
                    if (progress >= 0)
                    {
                        stepProgressControl.IncrementStep(progress);
                    }
                }
                else if (imageHeaderProgressControl != null)
                {
                    // A waiting header has no count, so only the text is applied and progress is
                    // dropped.
                    if (!string.IsNullOrEmpty(text))
                    {
                        imageHeaderProgressControl.UpdateDetails(text);
                    }
                }

                if (OnUpdateNeeded != null)
                    OnUpdateNeeded();
            }
        }

        /// <summary>
        /// Passes maxSteps 0, so AddStepProgress always shows a waiting header for this overload.
        /// </summary>
        public void StartStep(string stepInfo)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegateString(StartStep), stepInfo);
                return;
            }

            lock (_syncLock)
            {
                if (_progressType == ProgressType.Running || _progressType == ProgressType.Initializing)
                {
                    StepInfo stepInfoObj = _visibleSteps[_currentStepIndex];
                    stepInfoObj.VisualPart.UpdateStepType(ProgressBarStepState.STATE_RUNNING);
                    AddStepProgress(stepInfo, 0, false);
                }
            }
        }

        public void StartStep(string stepInfo, int maxSteps, bool useWaitingControl)
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegateStringIntBool(StartStep), stepInfo, maxSteps, useWaitingControl);
                return;
            }

            lock (_syncLock)
            {
                if (_progressType == ProgressType.Running || _progressType == ProgressType.Initializing)
                {
                    // Marks the current row running without moving the index; only FinishStep does
                    // that, so two StartStep calls in a row restart the same row with a new
                    // progress control.
                    StepInfo stepInfoObj = _visibleSteps[_currentStepIndex];
                    stepInfoObj.VisualPart.UpdateStepType(ProgressBarStepState.STATE_RUNNING);
                    AddStepProgress(stepInfo, maxSteps, useWaitingControl);
                }
            }
        }

        private void AddCurrentStepProgressControl()
        {
            // Add the progress control

            pnlStepProgress.Controls.Add(_currentStepProgress);
            // Callers set _currentStepProgress to a new control first; top docking stacks it at
            // the panel's top edge.
            _currentStepProgress.Parent = pnlStepProgress;
            _currentStepProgress.Dock = DockStyle.Top;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            StopOperation();
        }

        private void StopOperation()
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegate(StopOperation));
                return;
            }
            lock (_syncLock)
            {
                // Acts only while the run is live. The button is disabled so repeated clicks do
                // nothing, and Canceling is set before CancelWork so the work finds a pending
                // cancel when it next polls.
                if (_progressType == ProgressType.Running || _progressType == ProgressType.Initializing)
                {
                    btnCancel.Enabled = false;
                    UpdateProgress(ProgressType.Canceling);
                    CancelOperation();
                }
            }
        }

        private void FinishCanceling()
        {
            if (InvokeRequired)
            {
                Invoke(new SimpleDelegate(FinishCanceling));
                return;
            }
            lock (_syncLock)
            {
                // Called both from CheckAndStopIfCanceled and after StartWork returns; only the
                // first call finds Canceling, so OnFinish(false) is raised once.
                if (_progressType == ProgressType.Canceling)
                {
                    UpdateProgress(ProgressType.Canceled);
                }
            }
        }

        private void AddStepPerformers(string[] initializedSteps)
        {
            if (InvokeRequired)
            {
                // The array is wrapped because a string[] passed on its own would be taken as the
                // whole argument list, its elements becoming separate arguments.
                Invoke(new SimpleDelegateStringArray(AddStepPerformers), new object[] { initializedSteps });
                return;
            }
            lock (_syncLock)
            {
                foreach (StepInfo visibleStep in _visibleSteps)
                {
                    AxProgressBarStep stepInfo = new AxProgressBarStep(visibleStep.Name, ProgressBarStepState.STATE_WAITING);
                    pnlSteps.Controls.Add(stepInfo);
                    stepInfo.Parent = pnlSteps;
                    stepInfo.Dock = DockStyle.Top;
                    // Top-docked controls are laid out from the back of the z-order, so bringing
                    // each new row to the front places it below the earlier ones and the rows read
                    // in step order.
                    stepInfo.BringToFront();
                    visibleStep.VisualPart = stepInfo;
                    pnlSteps.PerformLayout();
                }
            }
        }

        private void AddStepProgress(string current_step, int maxSteps, bool useWaitingControl)
        {
            if (_currentStepProgress != null)
            {
                // The step is over
                HideCurrentStepProgressControl();
            }

            // A positive count without the waiting flag gives a counting bar: ("Copy", 10, false)
            // gets an incrementing bar of 10, while ("Copy", 10, true) or ("Copy", 0, false) gets
            // a waiting header.
            if (maxSteps > 0 && !useWaitingControl)
            {
                // Add the current step with progress
                _currentStepProgress = new AxProgressBarIncrementing(current_step, maxSteps);
            }
            else
            {
                // Add the current step with in progress
                _currentStepProgress = new AxProgressBarImageHeader(current_step, true);
            }
            _currentStepProgress.AutoSize = true;
            _currentStepProgress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AddCurrentStepProgressControl();
        }

        private void CancelOperation()
        {
            if (_progressInfo2 != null)
            {
                _progressInfo2.CancelWork();
            }
        }

        /// <summary>
        /// Runs on the worker thread, so it must not touch controls directly.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_progressInfo2 != null)
                {
                    _progressInfo2.StartWork();
                }
            }
            catch (Exception exc)
            {
                // BeginInvoke does not wait, so the error display is queued on the UI thread and
                // the code below may run before it appears.
                BeginInvoke(new SimpleDelegateStringTwo(ReportError), "Unexpected error:", exc.Message);
            }
            try
            {
                // Completes a cancel the work did not finish by polling; in any other state it
                // does nothing, and any exception from marshalling is swallowed.
                FinishCanceling();
            }
            catch { }
        }

        private void HideCurrentStepProgressControl()
        {
            if (_currentStepProgress != null)
            {
                pnlStepProgress.Controls.Remove(_currentStepProgress);
                _currentStepProgress.Parent = null;
                _currentStepProgress.Dispose();
                // Cleared so a later AddStepProgress or state change does not try to remove the
                // disposed control again.
                _currentStepProgress = null;
            }
        }

        /// <summary>
        /// Updates the form details based on the progress type
        /// </summary>
        private void UpdateDetails()
        {
            // The suffix follows the state: a title of "Export" in Error gives "Export - Error",
            // while Initializing, Finishing and Canceled show the bare title.
            Text = _title;
            switch (_progressType)
            {
                case ProgressType.Running:
                    Text = _title + " - Running";
                    break;
                case ProgressType.Error:
                    Text = _title + " - Error";
                    break;
                case ProgressType.Canceling:
                    Text = _title + " - Canceling";
                    break;
            }
        }

        private void UpdateProgress(ProgressType progressType)
        {
            // Changes controls, so it must run on the UI thread; every caller reaches it after
            // Invoke or from the button click.
            _progressType = progressType;

            switch (progressType)
            {
                case ProgressType.Initializing:
                    // We are already initializing

                    btnCancel.Visible = CancelButtonVisible;
                    break;
                case ProgressType.Running:

                    // We are already running

                    btnCancel.Visible = CancelButtonVisible;
                    break;
                case ProgressType.Finishing:

                    // We are ready

                    Finish(true);
                    break;
                case ProgressType.Error:

                    // We have an error

                    btnCancel.Enabled = false;
                    HideCurrentStepProgressControl();
                    // Replaces whatever step control was shown, so the error text takes the step
                    // panel's place.
                    _currentStepProgress = new AxProgressBarError(_errorHeader, _errorDetails);
                    AddCurrentStepProgressControl();
                    break;
                case ProgressType.Canceling:

                    HideCurrentStepProgressControl();
                    // A waiting header stays up until the work stops and FinishCanceling moves the
                    // state to Canceled.
                    _currentStepProgress = new AxProgressBarImageHeader(
                        "Canceling current operation",
                        true);
                    AddCurrentStepProgressControl();


                    break;
                case ProgressType.Canceled:
                    // We are ready

                    Finish(false);

                    break;
            }
            UpdateDetails();
        }
    }
}
