/*
 * Lets the user choose one of four time-range modes (last N hours, first N hours, whole log, or a
 * custom From/To pair) and maps that choice to and from the project's LogFilter. Assigning Project
 * loads the controls through UpdateUIFromProject, CheckCorrectness validates the custom range, and
 * UpdateProjectFromUI writes the choice back and marks the project dirty. All four radio buttons
 * are wired to rbLast_CheckedChanged, which enables only the inputs of the selected mode. The
 * pickers show whole seconds, so milliseconds are entered and restored through separate
 * three-digit masked boxes.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    public partial class TimeRangeFilter : DevExpress.XtraEditors.XtraUserControl, ILogWizardControl
    {
        #region Constructor

        public TimeRangeFilter()
        {
            InitializeComponent();

            SetLanguageTexts();
        }

        #endregion Constructor

        #region Fields

        /// <summary>
        /// Backing field for Project; it is null until a project is assigned, and the interface
        /// methods read Project without a null check.
        /// </summary>
        LogProject _project;

        #endregion Fields

        #region Properties

        [System.ComponentModel.Browsable(false)]
        public LogProject Project
        {
            get { return _project; }
            // Assigning null only stores it; a non-null project immediately overwrites every
            // control from its LogFilter.
            set 
            { 
                _project = value;
                if (_project != null)
                {
                    UpdateUIFromProject();
                }
            }
        }

        #endregion Properties

        #region Interface members

        /// <summary>
        /// Rejects input only when Custom is selected, both pickers are checked and From is later
        /// than To; equal values pass. In that case a warning is shown and false is returned.
        /// </summary>
        public bool CheckCorrectness()
        {
            if (rbCustom.Checked && calendarFrom.Checked && calendarTo.Checked && calendarFrom.Value > calendarTo.Value)
            {
                MetroMessage.Warning(this, GuiStrings.TimeRangeFilterValidationMessage, MessageBoxButtons.OK);                
                return false;
            }
            return true;
        }

        /// <summary>
        /// From bounds are first reset to MinValue and To bounds to MaxValue, so bounds left over
        /// from an earlier Custom choice do not survive a switch to another mode. In every branch
        /// the Begin and End fields receive the same value.
        /// </summary>
        public void UpdateProjectFromUI()
        {
            Project.LogFilter.BeginTimeRangeFrom = DateTime.MinValue;
            Project.LogFilter.EndTimeRangeFrom = DateTime.MinValue;
            Project.LogFilter.BeginTimeRangeTo = DateTime.MaxValue;
            Project.LogFilter.EndTimeRangeTo = DateTime.MaxValue;
            if (rbWholeLog.Checked)
            {
                Project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Everything;
                Project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.Everything;
            }
            else if (rbLast.Checked)
            {
                Project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation;
                Project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation;
                // The decimal spinner value is cast to whole hours, e.g. 24 becomes a span of
                // 24:00:00.
                Project.LogFilter.DeltaTimeSpan = new TimeSpan((int)udLastNHours.Value, 0, 0);
            }
            else if (rbFirst.Checked)
            {
                Project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.TimeSpanFromFirstOperation;
                Project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.TimeSpanFromFirstOperation;
                Project.LogFilter.DeltaTimeSpan = new TimeSpan((int)udFirstNHours.Value, 0, 0);
            }
            else if (rbCustom.Checked)
            {
                Project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Custom;
                Project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.Custom;
                if (calendarFrom.Checked)
                {
                    int ms;
                    // Text that does not parse falls back to 0 ms. For example, a picker at
                    // 12:00:00 with "250" in the box yields 12:00:00.250.
                    if (!Int32.TryParse(mtbFromMilliseconds.Text, out ms))
                        ms = 0;
                    var date = calendarFrom.Value + TimeSpan.FromMilliseconds(ms);
                    Project.LogFilter.BeginTimeRangeFrom = date;
                    Project.LogFilter.EndTimeRangeFrom = date; 
                }
                else
                {
                    Project.LogFilter.BeginTimeRangeFrom = DateTime.MinValue;
                    Project.LogFilter.EndTimeRangeFrom = DateTime.MinValue;
                }
                if (calendarTo.Checked)
                {
                    int ms;
                    if (!Int32.TryParse(mtbToMilliseconds.Text, out ms))
                        ms = 0;
                    var date = calendarTo.Value + TimeSpan.FromMilliseconds(ms);
                    Project.LogFilter.BeginTimeRangeTo = date; 
                    Project.LogFilter.EndTimeRangeTo = date; 
                }
                else
                {
                    Project.LogFilter.BeginTimeRangeTo = DateTime.MaxValue;
                    Project.LogFilter.EndTimeRangeTo = DateTime.MaxValue;
                }
            }
            // The project is flagged dirty on every call, even when nothing changed.
            Project.IsDirty = true;
        }

        /// <summary>
        /// Any value outside 1..10000 is replaced by 24. For example, a stored span of 0 hours is
        /// shown as 24.
        /// </summary>
        void SetupCalendar(NumericUpDown updown, int value)
        {
            if (value < 1 || value > 10000)
                value = 24;
            updown.Value = value;
        }
        public void UpdateUIFromProject()
        {
            // Only BeginTimeRangeType is read; any value not listed falls back to the whole-log
            // option.
            switch (Project.LogFilter.BeginTimeRangeType)
            {
                case AuditingFilter.TimeRange.Custom:
                    rbCustom.Checked = true;
                    break;
                case AuditingFilter.TimeRange.Everything:
                    rbWholeLog.Checked = true;
                    break;
                case AuditingFilter.TimeRange.TimeSpanToLastOperation:
                    rbLast.Checked = true;
                    SetupCalendar(udLastNHours, (int)Project.LogFilter.DeltaTimeSpan.TotalHours);
                    break;
                case AuditingFilter.TimeRange.TimeSpanFromFirstOperation:
                    rbFirst.Checked = true;
                    SetupCalendar(udFirstNHours, (int)Project.LogFilter.DeltaTimeSpan.TotalHours);
                    break;
                default:
                    rbWholeLog.Checked = true;
                    break;
            }
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged event, which would leave the enabled states stale.
            rbLast_CheckedChanged(null, null);
            if (rbCustom.Checked)
            {
                // MinValue is the "no lower bound" value written by UpdateProjectFromUI, so it
                // leaves the picker unchecked.
                calendarFrom.Checked = Project.LogFilter.BeginTimeRangeFrom != DateTime.MinValue;
                if (calendarFrom.Checked)
                {
                    // The picker receives the time without its milliseconds, which go to the box
                    // instead. For example, 12:00:00.250 gives 12:00:00 and "250", and D3 pads 5
                    // ms to "005".
                    calendarFrom.Value = Project.LogFilter.BeginTimeRangeFrom - TimeSpan.FromMilliseconds(Project.LogFilter.BeginTimeRangeFrom.Millisecond);
                    mtbFromMilliseconds.Text = Project.LogFilter.BeginTimeRangeFrom.Millisecond.ToString("D3");
                }
                else
                {
                    calendarTo.Checked = false;
                }
                // MaxValue is the "no upper bound" value, so it leaves the To picker unchecked.
                calendarTo.Checked = Project.LogFilter.BeginTimeRangeTo != DateTime.MaxValue;
                if (calendarTo.Checked)
                {
                    calendarTo.Value = Project.LogFilter.BeginTimeRangeTo - TimeSpan.FromMilliseconds(Project.LogFilter.BeginTimeRangeTo.Millisecond);
                    mtbToMilliseconds.Text = Project.LogFilter.BeginTimeRangeTo.Millisecond.ToString("D3");
                }
                else
                {
                    calendarTo.Checked = false;
                }
            }
        }

        #endregion Interface members

        private void SetLanguageTexts()
        {
            rbWholeLog.Text = GuiStrings.WholeTransactionLog;
        }

        private void rbLast_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers are usable only in Custom mode, and each millisecond box additionally
            // needs its own picker to be checked.
            calendarFrom.Enabled = rbCustom.Checked;
            calendarTo.Enabled = rbCustom.Checked;
            mtbFromMilliseconds.Enabled = calendarFrom.Enabled && calendarFrom.Checked && rbCustom.Checked;
            mtbToMilliseconds.Enabled = calendarTo.Enabled && calendarTo.Checked && rbCustom.Checked;
            udLastNHours.Enabled = rbLast.Checked;
            udFirstNHours.Enabled = rbFirst.Checked;
        }

        private void calendarFrom_CheckedChanged(object sender, EventArgs e)
        {
           mtbFromMilliseconds.Enabled = calendarFrom.Enabled && calendarFrom.Checked && rbCustom.Checked;
        }

        private void calendarTo_CheckedChanged(object sender, EventArgs e)
        {
            mtbToMilliseconds.Enabled = calendarTo.Enabled && calendarTo.Checked && rbCustom.Checked;
        }

        /// <summary>
        /// Re-applies the From millisecond-box rule of rbLast_CheckedChanged whenever the picker
        /// raises ValueChanged.
        /// </summary>
        private void calendarFrom_ValueChanged(object sender, EventArgs e)
        {
            mtbFromMilliseconds.Enabled = calendarFrom.Enabled && calendarFrom.Checked && rbCustom.Checked;
        }

        /// <summary>
        /// Same rule as above, applied to the To picker and its millisecond box.
        /// </summary>
        private void calendarTo_ValueChanged(object sender, EventArgs e)
        {
            mtbToMilliseconds.Enabled = calendarTo.Enabled && calendarTo.Checked && rbCustom.Checked;
        }
    }
}
