/*
 * Builds a general-settings options page. Four stacked table layouts hold a header label and a
 * panel of radio buttons, a numeric box or check boxes. Most controls bind through bindingSource1
 * to an OptionsGeneralViewModel that wraps a GuiOptions object. Setting Options creates that view
 * model, puts it in the binding source and rebinds three check boxes directly to the options
 * object. Designer text is then overwritten with localized strings. The Clear button calls into
 * the view model, so Options must be set before it is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SelsaRen.Log.Gui.Classes.ViewModel;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.MasterDetailGrid;
using Janus.Windows.UI.Dock;
using SelsaRen.Log.Gui.Forms;

namespace SelsaRen.Log.Gui.Controls.Options
{
    public class AxGeneral : UserControl
    {
        private IContainer components;
        private Panel serverUsagePanel;
        private Panel startupActionPanel;
        private RadioButton ShowNewProjectDialogRadioButton;
        private RadioButton NoneRadioButton;
        private RadioButton ShowLastOpenedProjectRadioButton;
        private Panel recentProjectsPanel;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown MaximumRecentItemsNumericUpDown;
        private Label MaximumRecentItemsLabel;
        private BindingSource bindingSource1;
        private LinkLabel MoreInfoLinkLabel;
        private RadioButton AuditOffRadioButton;
        private Label AuditOffDescriptionLabel;
        private Label AuditOnDescriptionLabel;
        private RadioButton AuditOnRadioButton;
        private Button btnClear;
        private Janus.Windows.EditControls.UICheckBox chkLoadAdditional;
        private Label lblLogProcessing;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel3;
        private Label lblRecentSessions;
        private TableLayoutPanel tableLayoutPanel4;
        private Label lblStartupAction;
        private Janus.Windows.EditControls.UICheckBox chkShowVirtaulGridFindWarning;
        private TableLayoutPanel tableLayoutPanel5;
        private Panel gridOptionsPanel;
        private Label lblAdditionalOptions;
        private Janus.Windows.EditControls.UICheckBox chkShowDroppedTables;
        private Janus.Windows.EditControls.UICheckBox chkShowUnknownUsers;
        /// <summary>
        /// Stays null until Options is assigned a non-null value, and BindData and btnClear_Click
        /// dereference it.
        /// </summary>
        private OptionsGeneralViewModel _optionsGeneralViewModel;

        public AxGeneral()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized strings replace the designer's
            // literal text.
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            serverUsagePanel = new Panel();
            AuditOnDescriptionLabel = new Label();
            AuditOffDescriptionLabel = new Label();
            AuditOnRadioButton = new RadioButton();
            bindingSource1 = new BindingSource(components);
            AuditOffRadioButton = new RadioButton();
            MoreInfoLinkLabel = new LinkLabel();
            lblLogProcessing = new Label();
            startupActionPanel = new Panel();
            NoneRadioButton = new RadioButton();
            ShowLastOpenedProjectRadioButton = new RadioButton();
            ShowNewProjectDialogRadioButton = new RadioButton();
            btnClear = new Button();
            recentProjectsPanel = new Panel();
            MaximumRecentItemsLabel = new Label();
            MaximumRecentItemsNumericUpDown = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            chkLoadAdditional = new Janus.Windows.EditControls.UICheckBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel3 = new TableLayoutPanel();
            lblRecentSessions = new Label();
            tableLayoutPanel4 = new TableLayoutPanel();
            lblStartupAction = new Label();
            chkShowVirtaulGridFindWarning = new Janus.Windows.EditControls.UICheckBox();
            tableLayoutPanel5 = new TableLayoutPanel();
            gridOptionsPanel = new Panel();
            chkShowUnknownUsers = new Janus.Windows.EditControls.UICheckBox();
            chkShowDroppedTables = new Janus.Windows.EditControls.UICheckBox();
            lblAdditionalOptions = new Label();
            serverUsagePanel.SuspendLayout();
            ((ISupportInitialize)bindingSource1).BeginInit();
            startupActionPanel.SuspendLayout();
            recentProjectsPanel.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            gridOptionsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // serverUsagePanel
            // 
            serverUsagePanel.AutoSize = true;
            serverUsagePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            serverUsagePanel.Controls.Add(AuditOnDescriptionLabel);
            serverUsagePanel.Controls.Add(AuditOffDescriptionLabel);
            serverUsagePanel.Controls.Add(AuditOnRadioButton);
            serverUsagePanel.Controls.Add(AuditOffRadioButton);
            serverUsagePanel.Controls.Add(MoreInfoLinkLabel);
            serverUsagePanel.Dock = DockStyle.Top;
            serverUsagePanel.Location = new Point(23, 30);
            serverUsagePanel.Name = "serverUsagePanel";
            serverUsagePanel.Size = new Size(764, 69);
            serverUsagePanel.TabIndex = 1;
            serverUsagePanel.Text = "Remote Server Usage";
            // 
            // AuditOnDescriptionLabel
            // 
            AuditOnDescriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AuditOnDescriptionLabel.AutoSize = true;
            AuditOnDescriptionLabel.BackColor = Color.White;
            AuditOnDescriptionLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            AuditOnDescriptionLabel.Location = new Point(18, 56);
            AuditOnDescriptionLabel.Name = "AuditOnDescriptionLabel";
            AuditOnDescriptionLabel.Size = new Size(494, 13);
            AuditOnDescriptionLabel.TabIndex = 4;
            AuditOnDescriptionLabel.Text = "All transaction reading is performed on SQL server. Only the final result are sent to application to display.";
            AuditOnDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AuditOffDescriptionLabel
            // 
            AuditOffDescriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            AuditOffDescriptionLabel.AutoSize = true;
            AuditOffDescriptionLabel.BackColor = Color.White;
            AuditOffDescriptionLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            AuditOffDescriptionLabel.Location = new Point(18, 20);
            AuditOffDescriptionLabel.Name = "AuditOffDescriptionLabel";
            AuditOffDescriptionLabel.Size = new Size(236, 13);
            AuditOffDescriptionLabel.TabIndex = 3;
            AuditOffDescriptionLabel.Text = "The bulk of activities is performed by application.";
            AuditOffDescriptionLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // AuditOnRadioButton
            // 
            AuditOnRadioButton.AutoSize = true;
            AuditOnRadioButton.DataBindings.Add(new Binding("Checked", bindingSource1, "AuditTypeOn", true));
            AuditOnRadioButton.Location = new Point(3, 36);
            AuditOnRadioButton.Name = "AuditOnRadioButton";
            AuditOnRadioButton.Size = new Size(39, 17);
            AuditOnRadioButton.TabIndex = 3;
            AuditOnRadioButton.TabStop = true;
            AuditOnRadioButton.Text = "O&n";
            AuditOnRadioButton.UseVisualStyleBackColor = true;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(OptionsGeneralViewModel);
            // 
            // AuditOffRadioButton
            // 
            AuditOffRadioButton.AutoSize = true;
            AuditOffRadioButton.DataBindings.Add(new Binding("Checked", bindingSource1, "AuditTypeOff", true));
            AuditOffRadioButton.ForeColor = SystemColors.ControlText;
            AuditOffRadioButton.Location = new Point(3, 0);
            AuditOffRadioButton.Name = "AuditOffRadioButton";
            AuditOffRadioButton.Size = new Size(39, 17);
            AuditOffRadioButton.TabIndex = 3;
            AuditOffRadioButton.TabStop = true;
            AuditOffRadioButton.Text = "O&ff";
            AuditOffRadioButton.UseVisualStyleBackColor = true;
            // 
            // MoreInfoLinkLabel
            // 
            MoreInfoLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            MoreInfoLinkLabel.AutoSize = true;
            MoreInfoLinkLabel.BackColor = Color.White;
            MoreInfoLinkLabel.Location = new Point(1411, 30);
            MoreInfoLinkLabel.Name = "MoreInfoLinkLabel";
            MoreInfoLinkLabel.Size = new Size(88, 13);
            MoreInfoLinkLabel.TabIndex = 2;
            MoreInfoLinkLabel.TabStop = true;
            MoreInfoLinkLabel.Text = "More information.";
            MoreInfoLinkLabel.Visible = false;
            // 
            // lblLogProcessing
            // 
            lblLogProcessing.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(lblLogProcessing, 2);
            lblLogProcessing.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblLogProcessing.Location = new Point(3, 3);
            lblLogProcessing.Margin = new Padding(3);
            lblLogProcessing.Name = "lblLogProcessing";
            lblLogProcessing.Size = new Size(195, 21);
            lblLogProcessing.TabIndex = 5;
            lblLogProcessing.Text = "Transaction log proccesing";
            // 
            // startupActionPanel
            // 
            startupActionPanel.AutoSize = true;
            startupActionPanel.Controls.Add(NoneRadioButton);
            startupActionPanel.Controls.Add(ShowLastOpenedProjectRadioButton);
            startupActionPanel.Controls.Add(ShowNewProjectDialogRadioButton);
            startupActionPanel.Dock = DockStyle.Top;
            startupActionPanel.Location = new Point(23, 30);
            startupActionPanel.Name = "startupActionPanel";
            startupActionPanel.Size = new Size(738, 67);
            startupActionPanel.TabIndex = 3;
            startupActionPanel.Text = "Startup Action";
            // 
            // NoneRadioButton
            // 
            NoneRadioButton.AutoSize = true;
            NoneRadioButton.DataBindings.Add(new Binding("Checked", bindingSource1, "StartupActionNone", true));
            NoneRadioButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            NoneRadioButton.Location = new Point(3, 47);
            NoneRadioButton.Name = "NoneRadioButton";
            NoneRadioButton.Size = new Size(51, 17);
            NoneRadioButton.TabIndex = 2;
            NoneRadioButton.TabStop = true;
            NoneRadioButton.Text = "Non&e";
            NoneRadioButton.UseVisualStyleBackColor = true;
            // 
            // ShowLastOpenedProjectRadioButton
            // 
            ShowLastOpenedProjectRadioButton.AutoSize = true;
            ShowLastOpenedProjectRadioButton.DataBindings.Add(new Binding("Checked", bindingSource1, "StartupActionLastOpened", true));
            ShowLastOpenedProjectRadioButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ShowLastOpenedProjectRadioButton.Location = new Point(3, 25);
            ShowLastOpenedProjectRadioButton.Name = "ShowLastOpenedProjectRadioButton";
            ShowLastOpenedProjectRadioButton.Size = new Size(145, 17);
            ShowLastOpenedProjectRadioButton.TabIndex = 1;
            ShowLastOpenedProjectRadioButton.TabStop = true;
            ShowLastOpenedProjectRadioButton.Text = "Show l&ast opened project";
            ShowLastOpenedProjectRadioButton.UseVisualStyleBackColor = true;
            // 
            // ShowNewProjectDialogRadioButton
            // 
            ShowNewProjectDialogRadioButton.AutoSize = true;
            ShowNewProjectDialogRadioButton.DataBindings.Add(new Binding("Checked", bindingSource1, "StartupActionShowProject", true));
            ShowNewProjectDialogRadioButton.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            ShowNewProjectDialogRadioButton.ForeColor = SystemColors.ControlText;
            ShowNewProjectDialogRadioButton.Location = new Point(3, 3);
            ShowNewProjectDialogRadioButton.Name = "ShowNewProjectDialogRadioButton";
            ShowNewProjectDialogRadioButton.Size = new Size(141, 17);
            ShowNewProjectDialogRadioButton.TabIndex = 0;
            ShowNewProjectDialogRadioButton.TabStop = true;
            ShowNewProjectDialogRadioButton.Text = "Show new project dialog";
            ShowNewProjectDialogRadioButton.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            btnClear.Location = new Point(298, 1);
            btnClear.Margin = new Padding(3, 1, 3, 3);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(75, 22);
            btnClear.TabIndex = 15;
            btnClear.Text = "&Clear";
            btnClear.Click += new EventHandler(btnClear_Click);
            // 
            // recentProjectsPanel
            // 
            recentProjectsPanel.AutoSize = true;
            recentProjectsPanel.Controls.Add(MaximumRecentItemsLabel);
            recentProjectsPanel.Controls.Add(MaximumRecentItemsNumericUpDown);
            recentProjectsPanel.Controls.Add(btnClear);
            recentProjectsPanel.Dock = DockStyle.Top;
            recentProjectsPanel.Location = new Point(23, 30);
            recentProjectsPanel.Name = "recentProjectsPanel";
            recentProjectsPanel.Size = new Size(738, 26);
            recentProjectsPanel.TabIndex = 5;
            recentProjectsPanel.Text = "Recent projects";
            // 
            // MaximumRecentItemsLabel
            // 
            MaximumRecentItemsLabel.AutoSize = true;
            MaximumRecentItemsLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximumRecentItemsLabel.Location = new Point(3, 0);
            MaximumRecentItemsLabel.Name = "MaximumRecentItemsLabel";
            MaximumRecentItemsLabel.Padding = new Padding(0, 5, 0, 0);
            MaximumRecentItemsLabel.Size = new Size(224, 18);
            MaximumRecentItemsLabel.TabIndex = 0;
            MaximumRecentItemsLabel.Text = "Maximum items shown in Recent Sessions list:";
            // 
            // MaximumRecentItemsNumericUpDown
            // 
            MaximumRecentItemsNumericUpDown.DataBindings.Add(new Binding("Value", bindingSource1, "MaximumRecentItems", true));
            MaximumRecentItemsNumericUpDown.Location = new Point(249, 1);
            MaximumRecentItemsNumericUpDown.Maximum = 10;
            MaximumRecentItemsNumericUpDown.Name = "MaximumRecentItemsNumericUpDown";
            MaximumRecentItemsNumericUpDown.Size = new Size(43, 20);
            MaximumRecentItemsNumericUpDown.TabIndex = 1;
            MaximumRecentItemsNumericUpDown.Value = 1;
            // 
            // chkLoadAdditional
            // 
            chkLoadAdditional.AutoSize = true;
            chkLoadAdditional.DataBindings.Add(new Binding("Checked", bindingSource1, "LoadAdditionalSources", true));
            chkLoadAdditional.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            chkLoadAdditional.Location = new Point(3, 26);
            chkLoadAdditional.Name = "chkLoadAdditional";
            chkLoadAdditional.Size = new Size(260, 17);
            chkLoadAdditional.TabIndex = 0;
            chkLoadAdditional.Text = "The session wizard auto loads SQL logs to analyze";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(lblLogProcessing, 0, 0);
            tableLayoutPanel1.Controls.Add(serverUsagePanel, 1, 1);
            tableLayoutPanel1.Dock = DockStyle.Top;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel1.Size = new Size(764, 122);
            tableLayoutPanel1.TabIndex = 6;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.Controls.Add(recentProjectsPanel, 1, 1);
            tableLayoutPanel3.Controls.Add(lblRecentSessions, 0, 0);
            tableLayoutPanel3.Dock = DockStyle.Top;
            tableLayoutPanel3.Location = new Point(0, 242);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 3;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel3.Size = new Size(764, 79);
            tableLayoutPanel3.TabIndex = 8;
            // 
            // lblRecentSessions
            // 
            lblRecentSessions.AutoSize = true;
            tableLayoutPanel3.SetColumnSpan(lblRecentSessions, 2);
            lblRecentSessions.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblRecentSessions.Location = new Point(3, 3);
            lblRecentSessions.Margin = new Padding(3);
            lblRecentSessions.Name = "lblRecentSessions";
            lblRecentSessions.Size = new Size(119, 21);
            lblRecentSessions.TabIndex = 5;
            lblRecentSessions.Text = "Recent sessions";
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.AutoSize = true;
            tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.Controls.Add(startupActionPanel, 1, 1);
            tableLayoutPanel4.Controls.Add(lblStartupAction, 0, 0);
            tableLayoutPanel4.Dock = DockStyle.Top;
            tableLayoutPanel4.Location = new Point(0, 122);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 3;
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel4.Size = new Size(764, 120);
            tableLayoutPanel4.TabIndex = 9;
            // 
            // lblStartupAction
            // 
            lblStartupAction.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(lblStartupAction, 2);
            lblStartupAction.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblStartupAction.Location = new Point(3, 3);
            lblStartupAction.Margin = new Padding(3);
            lblStartupAction.Name = "lblStartupAction";
            lblStartupAction.Size = new Size(107, 21);
            lblStartupAction.TabIndex = 5;
            lblStartupAction.Text = "Startup action";
            // 
            // chkShowVirtaulGridFindWarning
            // 
            chkShowVirtaulGridFindWarning.AutoSize = true;
            chkShowVirtaulGridFindWarning.ForeColor = SystemColors.ControlText;
            chkShowVirtaulGridFindWarning.Location = new Point(3, 3);
            chkShowVirtaulGridFindWarning.Name = "chkShowVirtaulGridFindWarning";
            chkShowVirtaulGridFindWarning.Size = new Size(272, 17);
            chkShowVirtaulGridFindWarning.TabIndex = 10;
            chkShowVirtaulGridFindWarning.Text = "Show warning when grid search may take a long time";
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.AutoSize = true;
            tableLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel5.Controls.Add(gridOptionsPanel, 1, 1);
            tableLayoutPanel5.Controls.Add(lblAdditionalOptions, 0, 0);
            tableLayoutPanel5.Dock = DockStyle.Top;
            tableLayoutPanel5.Location = new Point(0, 321);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 3;
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel5.Size = new Size(764, 145);
            tableLayoutPanel5.TabIndex = 11;
            // 
            // gridOptionsPanel
            // 
            gridOptionsPanel.AutoSize = true;
            gridOptionsPanel.Controls.Add(chkShowUnknownUsers);
            gridOptionsPanel.Controls.Add(chkShowDroppedTables);
            gridOptionsPanel.Controls.Add(chkLoadAdditional);
            gridOptionsPanel.Controls.Add(chkShowVirtaulGridFindWarning);
            gridOptionsPanel.Dock = DockStyle.Top;
            gridOptionsPanel.Location = new Point(23, 30);
            gridOptionsPanel.Name = "gridOptionsPanel";
            gridOptionsPanel.Size = new Size(738, 92);
            gridOptionsPanel.TabIndex = 5;
            gridOptionsPanel.Text = "Recent projects";
            // 
            // chkShowUnknownUsers
            // 
            chkShowUnknownUsers.AutoSize = true;
            chkShowUnknownUsers.BackColor = Color.Transparent;
            chkShowUnknownUsers.ForeColor = SystemColors.ControlText;
            chkShowUnknownUsers.Location = new Point(3, 49);
            chkShowUnknownUsers.Name = "chkShowUnknownUsers";
            chkShowUnknownUsers.Size = new Size(279, 17);
            chkShowUnknownUsers.TabIndex = 13;
            chkShowUnknownUsers.Text = "Show operations made by dropped (non-existent) users";
            // 
            // chkShowDroppedTables
            // 
            chkShowDroppedTables.AutoSize = true;
            chkShowDroppedTables.BackColor = Color.Transparent;
            chkShowDroppedTables.ForeColor = SystemColors.ControlText;
            chkShowDroppedTables.Location = new Point(3, 72);
            chkShowDroppedTables.Name = "chkShowDroppedTables";
            chkShowDroppedTables.Size = new Size(188, 17);
            chkShowDroppedTables.TabIndex = 12;
            chkShowDroppedTables.Text = "Show operations on dropped tables";
            // 
            // lblAdditionalOptions
            // 
            lblAdditionalOptions.AutoSize = true;
            tableLayoutPanel5.SetColumnSpan(lblAdditionalOptions, 2);
            lblAdditionalOptions.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblAdditionalOptions.Location = new Point(3, 3);
            lblAdditionalOptions.Margin = new Padding(3);
            lblAdditionalOptions.Name = "lblAdditionalOptions";
            lblAdditionalOptions.Size = new Size(81, 21);
            lblAdditionalOptions.TabIndex = 5;
            lblAdditionalOptions.Text = "Additional";
            // 
            // AxGeneral
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel5);
            Controls.Add(tableLayoutPanel3);
            Controls.Add(tableLayoutPanel4);
            Controls.Add(tableLayoutPanel1);
            Name = "AxGeneral";
            Size = new Size(764, 466);
            serverUsagePanel.ResumeLayout(false);
            serverUsagePanel.PerformLayout();
            ((ISupportInitialize)bindingSource1).EndInit();
            startupActionPanel.ResumeLayout(false);
            startupActionPanel.PerformLayout();
            recentProjectsPanel.ResumeLayout(false);
            recentProjectsPanel.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel5.PerformLayout();
            gridOptionsPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        [Browsable(false)]
        public GuiOptions Options
        {
            // Returns null until a view model exists, so a reader cannot tell an unassigned page
            // from one that was never given options.
            get => _optionsGeneralViewModel == null ? null : _optionsGeneralViewModel.Options;
            set
            {
                // A null assignment is ignored, so the previous view model and its bindings stay
                // in place.
                if (value == null) return;
                _optionsGeneralViewModel = new OptionsGeneralViewModel(value);
                // At design time the source held only the view-model type. Assigning the instance
                // makes the bound radio buttons and numeric box show its current values.
                bindingSource1.DataSource = _optionsGeneralViewModel;
                // Must follow the view-model assignment, because BindData reads both the new view
                // model and Options through it.
                BindData();
            }
        }

        private void Localize()
        {
            serverUsagePanel.Text = GuiStrings.ServerUsage;
            MoreInfoLinkLabel.Text = GuiStrings.MoreInformation;
            startupActionPanel.Text = GuiStrings.StartupAction;
            NoneRadioButton.Text = GuiStrings.None;
            ShowLastOpenedProjectRadioButton.Text = GuiStrings.ShowLastOpenedProject;
            ShowNewProjectDialogRadioButton.Text = GuiStrings.ShowNewProjectDialog;
            recentProjectsPanel.Text = GuiStrings.RecentProjects;
            MaximumRecentItemsLabel.Text = GuiStrings.MaximumRecentItems;
            AuditOffRadioButton.Text = GuiStrings.AuditOff;
            AuditOnRadioButton.Text = GuiStrings.AuditOn;
            AuditOffDescriptionLabel.Text = GuiStrings.AuditOffDescription;
            AuditOnDescriptionLabel.Text = GuiStrings.AuditOnDescription;
            chkShowVirtaulGridFindWarning.Text = GuiStrings.ShowWarningGridSearch;
            lblLogProcessing.Text = GuiStrings.TransactionLogProcessing;
            lblStartupAction.Text = GuiStrings.StartupAction;
            lblRecentSessions.Text = GuiStrings.RecentSessions;
            lblAdditionalOptions.Text = GuiStrings.AdditionalOptions;
            chkLoadAdditional.Text = GuiStrings.SessionWizzardAutoLoadsSqlLogsToAnalyze;
            chkShowUnknownUsers.Text = GuiStrings.ShowOperationMadeByDroppedUsers;
            chkShowDroppedTables.Text = GuiStrings.ShowOperationsOnDroppedTables;
            btnClear.Text = GuiStrings.Clear;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            _optionsGeneralViewModel.ClearRecentList();
        }

        private void BindData()
        {
            // The enabled state is read once for each Options assignment.
            btnClear.Enabled = _optionsGeneralViewModel.ClearRecentListEnabled();

            // Clearing first lets Options be assigned repeatedly. WinForms throws if a second
            // binding is added for the same Checked property.
            chkShowVirtaulGridFindWarning.DataBindings.Clear();
            chkShowDroppedTables.DataBindings.Clear();
            chkShowUnknownUsers.DataBindings.Clear();

            // These three bind straight to the GuiOptions object rather than through
            // bindingSource1, so they follow the options object's property names, not the view
            // model's.
            chkShowVirtaulGridFindWarning.DataBindings.Add("Checked", Options, "ShowWarningMessageVirtualGridFind");
            chkShowDroppedTables.DataBindings.Add("Checked", Options, "DefaultShowDroppedTables");
            chkShowUnknownUsers.DataBindings.Add("Checked", Options, "DefaultShowUnknownUsers");
        }
    }
}
