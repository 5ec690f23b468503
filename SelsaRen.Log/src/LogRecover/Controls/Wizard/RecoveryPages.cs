/*
 * Four wizard pages, each deriving from WizardBase, build fixed-position WinForms controls in
 * their constructors and share one object, Model.RecoverProject. Initialize copies the project's
 * values into the controls, and ValidateAndSaveData writes them back. ValidateAndSaveData returns
 * false after showing a warning, or true once every value is stored. RecoveryAction and OutputFile
 * both read and write the same OutputScriptPath property, so a path entered on one page is the
 * value the other page shows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Properties;
using SelsaRen.Recover.Classes;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Recovery wizard page: when the data was lost (unknown, the last N hours, or a time range).
    /// </summary>
    public class TimeRange : WizardBase
    {
        /// <summary>
        /// The three radio buttons are direct children of the page, so WinForms groups them
        /// automatically: checking one unchecks the other two.
        /// </summary>
        private readonly RadioButton rbUnknown = new RadioButton { Text = "I don't know when the data was lost", AutoSize = true, Location = new Point(20, 50), Name = "rbUnknown" };
        private readonly RadioButton rbLast = new RadioButton { Text = "Last", AutoSize = true, Location = new Point(20, 80), Name = "rbLast" };
        /// <summary>
        /// The 1 to 100000 range must match the clamp in Initialize, because NumericUpDown throws
        /// when Value is set outside Minimum and Maximum.
        /// </summary>
        private readonly NumericUpDown udHours = new NumericUpDown { Minimum = 1, Maximum = 100000, Value = 24, Location = new Point(90, 78), Width = 70, Name = "udHours" };
        private readonly RadioButton rbRange = new RadioButton { Text = "From", AutoSize = true, Location = new Point(20, 110), Name = "rbRange" };
        /// <summary>
        /// The custom format includes seconds, so both bounds of the range can be set to the
        /// second.
        /// </summary>
        private readonly DateTimePicker dtFrom = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Location = new Point(90, 108), Width = 170, Name = "dtFrom" };
        private readonly DateTimePicker dtTo = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Location = new Point(300, 108), Width = 170, Name = "dtTo" };

        public TimeRange()
        {
            Controls.Add(new Label { Text = GuiStrings.SpecifyWhenWasTheDataLost, AutoSize = true, Location = new Point(20, 15), Font = new Font("Segoe UI", 12F) });
            // The "hours" and "to" labels are created inline and not kept in fields, since no code
            // reads them again.
            Controls.AddRange(new Control[] { rbUnknown, rbLast, udHours, new Label { Text = "hours", AutoSize = true, Location = new Point(165, 82) },
                rbRange, dtFrom, new Label { Text = "to", AutoSize = true, Location = new Point(272, 112) }, dtTo });
        }

        public override string HeaderText => GuiStrings.SpecifyWhenWasTheDataLost;

        /// <summary>
        /// Only the range option is checked, and only for order. With From 10:00 and To 09:00 the
        /// page shows a warning and stays. Equal bounds pass.
        /// </summary>
        public override bool ValidateAndSaveData()
        {
            if (rbRange.Checked && dtFrom.Value > dtTo.Value)
            {
                MetroMessage.Warning(this, GuiStrings.TimeRangeFilterValidationMessage, MessageBoxButtons.OK);
                return false;
            }
            var project = Model.RecoverProject;
            // Last is tested first, then Range, and anything else is saved as TimeUnknown. If
            // Initialize checked no button because the stored option matched none, TimeUnknown is
            // what gets saved.
            project.TimeRangeOption = rbLast.Checked ? TimeRangeOption.LastNHours : rbRange.Checked ? TimeRangeOption.TimeRange : TimeRangeOption.TimeUnknown;
            // The hours and both bounds are stored whatever option is chosen, so returning to the
            // page shows the values last entered for each option.
            project.LastNHours = (int)udHours.Value;
            project.TimeFrom = dtFrom.Value;
            project.TimeTo = dtTo.Value;
            return true;
        }

        protected override void Initialize()
        {
            var project = Model.RecoverProject;
            // If TimeRangeOption matches none of the three values, no radio button ends up
            // checked.
            rbUnknown.Checked = project.TimeRangeOption == TimeRangeOption.TimeUnknown;
            rbLast.Checked = project.TimeRangeOption == TimeRangeOption.LastNHours;
            rbRange.Checked = project.TimeRangeOption == TimeRangeOption.TimeRange;
            // Clamping prevents the NumericUpDown exception for out-of-range stored values: 0
            // becomes 1, and 250000 becomes 100000.
            udHours.Value = Math.Max(1, Math.Min(100000, project.LastNHours));
            // The stored times must lie within the DateTimePicker's MinDate and MaxDate, or the
            // Value setter throws.
            dtFrom.Value = project.TimeFrom;
            dtTo.Value = project.TimeTo;
        }
    }

    /// <summary>
    /// Recovery wizard page: write the recovered data to a script file, run it on a database, or only create the
    /// undo/redo script.
    /// </summary>
    public class RecoveryAction : WizardBase
    {
        /// <summary>
        /// These radio buttons also share the page as their container, so exactly one of script,
        /// database or undo/redo can be checked at a time.
        /// </summary>
        private readonly RadioButton rbScript = new RadioButton { Text = "Create a recovery script", AutoSize = true, Location = new Point(20, 50), Name = "rbScript" };
        private readonly TextBox txtScript = new TextBox { Location = new Point(40, 75), Width = 400, Name = "txtScript" };
        private readonly Button btnBrowse = new Button { Text = "...", Location = new Point(445, 73), Width = 30, Name = "btnBrowse" };
        private readonly RadioButton rbDatabase = new RadioButton { Text = "Recover to a database", AutoSize = true, Location = new Point(20, 110), Name = "rbDatabase" };
        private readonly TextBox txtServer = new TextBox { Location = new Point(120, 135), Width = 200, Name = "txtServer" };
        private readonly TextBox txtDatabase = new TextBox { Location = new Point(120, 162), Width = 200, Name = "txtDatabase" };
        private readonly RadioButton rbUndoRedo = new RadioButton { Text = GuiStrings.GenerateRollbackUndoScript, AutoSize = true, Location = new Point(20, 200), Name = "rbUndoRedo" };

        public RecoveryAction()
        {
            Controls.Add(new Label { Text = GuiStrings.SelectRecoveryAction, AutoSize = true, Location = new Point(20, 15), Font = new Font("Segoe UI", 12F) });
            Controls.AddRange(new Control[] { rbScript, txtScript, btnBrowse, rbDatabase,
                new Label { Text = "Server", AutoSize = true, Location = new Point(40, 138) }, txtServer,
                new Label { Text = GuiStrings.Database, AutoSize = true, Location = new Point(40, 165) }, txtDatabase, rbUndoRedo });
            // The dialog starts from the current text. Cancelling leaves the text unchanged, and
            // the using block disposes the dialog either way.
            btnBrowse.Click += (s, e) =>
            {
                using (var dialog = new SaveFileDialog { Filter = GuiStrings.SqlFileSqlSql, FileName = txtScript.Text })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        txtScript.Text = dialog.FileName;
            };
        }

        public override string HeaderText => GuiStrings.SelectRecoveryAction;

        public override bool ValidateAndSaveData()
        {
            var project = Model.RecoverProject;
            // The script option and the undo/redo option both need the path. "C:\out\rec.sql"
            // passes, while "rec.sql" and an empty or blank entry fail the rooted check.
            if ((rbScript.Checked || rbUndoRedo.Checked) && !Path.IsPathRooted(txtScript.Text.Trim()))
            {
                MetroMessage.Warning(this, GuiStrings.ProvideAbsolutePath, MessageBoxButtons.OK);
                return false;
            }
            // Both fields are trimmed before the test, so a server name of only spaces counts as
            // empty.
            if (rbDatabase.Checked && (txtServer.Text.Trim().Length == 0 || txtDatabase.Text.Trim().Length == 0))
            {
                MetroMessage.Warning(this, GuiStrings.PleaseEnterNonEmptyValue, MessageBoxButtons.OK);
                return false;
            }
            // Database takes precedence, then undo/redo. With no button checked the action falls
            // back to CreateScript.
            project.RecoveryAction = rbDatabase.Checked ? OutputType.RecoverToDatabase : rbUndoRedo.Checked ? OutputType.UndoOrRedo : OutputType.CreateScript;
            // The path, server and database are all saved trimmed, even when the chosen action
            // does not use them.
            project.OutputScriptPath = txtScript.Text.Trim();
            project.RecoverySession.ServerName = txtServer.Text.Trim();
            project.RecoverySession.DatabaseName = txtDatabase.Text.Trim();
            return true;
        }

        protected override void Initialize()
        {
            var project = Model.RecoverProject;
            rbScript.Checked = project.RecoveryAction == OutputType.CreateScript;
            rbDatabase.Checked = project.RecoveryAction == OutputType.RecoverToDatabase;
            rbUndoRedo.Checked = project.RecoveryAction == OutputType.UndoOrRedo;
            txtScript.Text = project.OutputScriptPath;
            // RecoverySession must be non-null here and in ValidateAndSaveData, because both
            // dereference it directly.
            txtServer.Text = project.RecoverySession.ServerName;
            txtDatabase.Text = project.RecoverySession.DatabaseName;
        }
    }

    /// <summary>
    /// Recovery wizard page: the file the recovered large objects are written to.
    /// </summary>
    public class OutputFile : WizardBase
    {
        private readonly TextBox txtFile = new TextBox { Location = new Point(20, 50), Width = 420, Name = "txtFile" };
        private readonly Button btnBrowse = new Button { Text = "...", Location = new Point(445, 48), Width = 30, Name = "btnBrowse" };

        public OutputFile()
        {
            Controls.Add(new Label { Text = GuiStrings.SelectOutputFile, AutoSize = true, Location = new Point(20, 15), Font = new Font("Segoe UI", 12F) });
            Controls.AddRange(new Control[] { txtFile, btnBrowse });
            btnBrowse.Click += (s, e) =>
            {
                // The dialog uses the same filter as the script dialog on RecoveryAction, and it
                // starts from the current text.
                using (var dialog = new SaveFileDialog { Filter = GuiStrings.SqlFileSqlSql, FileName = txtFile.Text })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        txtFile.Text = dialog.FileName;
            };
        }

        public override string HeaderText => GuiStrings.SelectOutputFile;

        public override bool ValidateAndSaveData()
        {
            var path = txtFile.Text.Trim();
            // The rooted check runs first, so GetDirectoryName receives an absolute path. For
            // example, "C:\out\lob.sql" yields "C:\out".
            if (!Path.IsPathRooted(path))
            {
                MetroMessage.Warning(this, GuiStrings.ProvideAbsolutePath, MessageBoxButtons.OK);
                return false;
            }
            // Only the folder must already exist; the file itself may be new.
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                MetroMessage.Warning(this, string.Format(GuiStrings.FolderDoesNotExist, Path.GetDirectoryName(path)), MessageBoxButtons.OK);
                return false;
            }
            // This is the same OutputScriptPath that RecoveryAction edits, so the last page saved
            // wins.
            Model.RecoverProject.OutputScriptPath = path;
            return true;
        }

        protected override void Initialize()
        {
            txtFile.Text = Model.RecoverProject.OutputScriptPath;
        }
    }

    /// <summary>
    /// Recovery wizard page: recreate dropped tables with their rows, or their structure only.
    /// </summary>
    public class StructureData : WizardBase
    {
        /// <summary>
        /// Checked = true only sets the state before Initialize runs, which then overwrites both
        /// buttons from the project.
        /// </summary>
        private readonly RadioButton rbStructureAndData = new RadioButton { Text = GuiStrings.TableStructureAndData, AutoSize = true, Location = new Point(20, 50), Name = "rbStructureAndData", Checked = true };
        private readonly RadioButton rbStructureOnly = new RadioButton { Text = GuiStrings.TableStructureOnly, AutoSize = true, Location = new Point(20, 80), Name = "rbStructureOnly" };

        public StructureData()
        {
            Controls.Add(new Label { Text = GuiStrings.StructureOrData, AutoSize = true, Location = new Point(20, 15), Font = new Font("Segoe UI", 12F) });
            Controls.AddRange(new Control[] { rbStructureAndData, rbStructureOnly });
        }

        public override string HeaderText => GuiStrings.StructureOrData;

        public override bool ValidateAndSaveData()
        {
            // This page has nothing to reject: it only stores whether structure-only was chosen.
            Model.RecoverProject.StructureOnly = rbStructureOnly.Checked;
            return true;
        }

        protected override void Initialize()
        {
            // Both buttons are set explicitly from the one flag, so the page matches StructureOnly
            // whichever button was checked before.
            rbStructureOnly.Checked = Model.RecoverProject.StructureOnly;
            rbStructureAndData.Checked = !Model.RecoverProject.StructureOnly;
        }
    }
}
