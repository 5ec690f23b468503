using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using SelsaRen.Log.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Classes.ViewModel;

namespace SelsaRen.Log.Controls.Options
{
    public class General : XtraUserControl
    {
        #region Private objects

        Classes.ViewModel.OptionsGeneralViewModel m_viewModel;
        IContainer components;
        LayoutControl layoutControl;
        LayoutControlGroup layoutControlGroup1;
        SelsaRen.Common.UI.Controls.GroupTitle groupStartupAction;
        LayoutControlItem layoutControlItem1;
        EmptySpaceItem emptySpaceItem1;
        CheckEdit NoneRadioButton;
        CheckEdit ShowLastOpenedProjectRadioButton;
        CheckEdit ShowNewProjectDialogRadioButton;
        LayoutControlItem layoutControlItem2;
        LayoutControlItem layoutControlItem3;
        LayoutControlItem layoutControlItem4;
        SelsaRen.Common.UI.Controls.GroupTitle groupRecentSessions;
        LayoutControlItem layoutControlItem5;
        SelsaRen.Common.UI.Controls.GroupTitle groupAdditional;
        DevExpress.XtraEditors.SimpleButton btnClear;
        SpinEdit MaximumRecentItemsNumericUpDown;
        LayoutControlItem MaximumRecentItemsLabel;
        LayoutControlItem layoutControlItem7;
        EmptySpaceItem emptySpaceItem2;
        LayoutControlItem layoutControlItem8;
        CheckEdit chkShowDroppedTables;
        CheckEdit chkShowUnknownUsers;
        CheckEdit chkLoadAdditional;
        LayoutControlItem layoutControlItem10;
        LayoutControlItem layoutControlItem11;
        LayoutControlItem layoutControlItem12;
        EmptySpaceItem emptySpaceItem4;
        EmptySpaceItem emptySpaceItem5;
        BindingSource generalBindingSource;
        ButtonEdit txtSynchronizeDir;
        ButtonEdit txtIntermediaryFolder;
        SelsaRen.Common.UI.Controls.GroupTitle groupOutput;
        LayoutControlItem layoutControlItem6;
        LayoutControlItem lblDefaultOutput;
        LayoutControlItem lblIntermediaryFolder;
        LayoutControlGroup lcgOutput;
        EmptySpaceItem emptySpaceItem7;
        SelsaRen.Common.UI.Controls.ThemeChooser themeChooser;
        DevExpress.XtraLayout.LayoutControlItem lcTheme;
        SelsaRen.Common.Controls.UpdateOptions updateOptions;
        DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        DevExpress.XtraLayout.LayoutControlGroup lcgStartup;
        LayoutControlGroup lcgRecent;
        LayoutControlGroup lcgAdditional;
        DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        DevExpress.XtraBars.BarManager barManager;
        DevExpress.XtraBars.Bar bar3;
        DevExpress.XtraBars.BarDockControl barDockControlTop;
        DevExpress.XtraBars.BarDockControl barDockControlBottom;
        DevExpress.XtraBars.BarDockControl barDockControlLeft;
        DevExpress.XtraBars.BarDockControl barDockControlRight;
        #endregion

        #region Constructor
        public General()
        {
            InitializeComponent();

            SetIcons();

            lcgStartup.Visibility = SelsaRen.Log.Classes.Utils.SetVisible(SelsaRen.Log.Classes.ApplicationFeatures.ShowRecentProjects);
            lcgRecent.Visibility = SelsaRen.Log.Classes.Utils.SetVisible(SelsaRen.Log.Classes.ApplicationFeatures.ShowRecentProjects);
            ApplyUILanguage();
        }
        #endregion
        #region Public Properties
        [Browsable(false)]
        public Classes.ApplicationOptions Options
        {
            get
            {
                if(m_viewModel == null) { return null; }
                return (m_viewModel.Options);
            }
            set
            {
                if (value != null)
                {
                    m_viewModel = new Classes.ViewModel.OptionsGeneralViewModel(value);
                    generalBindingSource.DataSource = m_viewModel;

                    // used for options specified in base classes for assemblies
                    themeChooser.ThemeOptions = value;
                    updateOptions.UpdaterOptions = value;

                    UpdateUIFromOptions();
                }
            }
        }
        #endregion

        #region Public Methods
        public bool ValidateControls()
        {
            if (Directory.Exists(txtSynchronizeDir.Text.Trim()) == false)
            {
                MetroMessage.Warning(this.Parent,
                    String.Format(GuiStrings.FolderDoesNotExist, txtSynchronizeDir.Text.Trim()),
                    MessageBoxButtons.OK);

                return false;
            }
            if (Directory.Exists(txtIntermediaryFolder.Text.Trim()) == false)
            {
                MetroMessage.Warning(this.Parent,
                    String.Format(GuiStrings.FolderDoesNotExist, txtIntermediaryFolder.Text.Trim()),
                    MessageBoxButtons.OK);

                return false;
            }
            if (HasWritePermissions(Path.Combine(txtSynchronizeDir.Text.Trim(), "$test$.sql")) == false)
            {
                MetroMessage.Warning(this.Parent,
                    String.Format(GuiStrings.LocationNotWritable, txtSynchronizeDir.Text.Trim()),
                    MessageBoxButtons.OK);

                txtSynchronizeDir.SelectAll();
                txtSynchronizeDir.Focus();

                return false;
            }
            if (HasWritePermissions(Path.Combine(txtIntermediaryFolder.Text.Trim(), "$test$.sql")) == false)
            {
                MetroMessage.Warning(this.Parent,
                    String.Format(GuiStrings.LocationNotWritable, txtIntermediaryFolder.Text.Trim()),
                    MessageBoxButtons.OK);

                txtIntermediaryFolder.SelectAll();
                txtIntermediaryFolder.Focus();

                return false;
            }

            return true;
        }
        #endregion

        #region Private methods
        void ApplyUILanguage()
        {
            //Startup action page
            this.groupStartupAction.Title = GuiStrings.StartupAction;
            this.NoneRadioButton.Text = GuiStrings.None; 
            this.ShowLastOpenedProjectRadioButton.Text = GuiStrings.ShowLastOpenedProject;
            this.ShowNewProjectDialogRadioButton.Text = GuiStrings.ShowNewProjectDialog;
            //Recent sessions page
            this.groupRecentSessions.Title = GuiStrings.RecentSessions;
            this.MaximumRecentItemsLabel.Text = GuiStrings.MaximumRecentItems;
            this.btnClear.Text = GuiStrings.Clear;
            //Additional page
            this.groupAdditional.Title = GuiStrings.AdditionalOptions;
            this.chkLoadAdditional.Text = GuiStrings.SessionWizzardAutoLoadsSqlLogsToAnalyze;
            this.chkShowUnknownUsers.Text = GuiStrings.ShowOperationMadeByDroppedUsers;
            this.chkShowDroppedTables.Text = GuiStrings.ShowOperationsOnDroppedTables;

            this.lblIntermediaryFolder.Text = GuiStrings.DefaultIntermediaryFolder;
            this.lblDefaultOutput.Text = GuiStrings.DeFaultOutputFolder;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            m_viewModel.ClearRecentList();
        }

        private static bool HasWritePermissions(string fileName)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    using (TextWriter tw = new StreamWriter(fs))
                    {
                        tw.WriteLine("test");
                    }
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            finally
            {
                try { File.Delete(fileName); }
                catch (UnauthorizedAccessException) { }
                catch (IOException) { }
            }
        }
        void SetIcons()
        {
            txtSynchronizeDir.Properties.Buttons[0].ImageOptions.Image = Icons.Folder.Grid();
            txtIntermediaryFolder.Properties.Buttons[0].ImageOptions.Image = Icons.Folder.Grid();
        }

        private void txtIntermediaryFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string startPath = Application.StartupPath;
            if (System.IO.Directory.Exists(txtIntermediaryFolder.Text.Trim()))
                startPath = txtIntermediaryFolder.Text.Trim();
            string folder = DialogHelper.ShowFolderBrowserDialog(this, startPath, "", true);
            if (string.IsNullOrEmpty(folder))
                return;
            txtIntermediaryFolder.Text = folder;
        }

        private void txtSynchronizeDir_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            string startPath = Application.StartupPath;
            if (System.IO.Directory.Exists(txtSynchronizeDir.Text.Trim()))
                startPath = txtSynchronizeDir.Text.Trim();
            string folder = DialogHelper.ShowFolderBrowserDialog(this, startPath, "", true);
            if (string.IsNullOrEmpty(folder))
                return;
            txtSynchronizeDir.Text = folder;
        }

        private void UpdateUIFromOptions()
        {
            btnClear.Enabled = m_viewModel.ClearRecentListEnabled();

            chkShowDroppedTables.DataBindings.Clear();
            chkShowUnknownUsers.DataBindings.Clear();
            chkShowDroppedTables.DataBindings.Add("Checked", this.Options, "DefaultShowDroppedTables");
            chkShowUnknownUsers.DataBindings.Add("Checked", this.Options, "DefaultShowUnknownUsers");
        }
        #endregion

        //*******************************
        //GENERATED CODE BY DEVEXPRESS
        //*******************************
        #region Private auto-generated methods. Do not edit these lines!

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            components = new Container();
            layoutControl = new LayoutControl();
            updateOptions = new SelsaRen.Common.Controls.UpdateOptions();
            themeChooser = new SelsaRen.Common.UI.Controls.ThemeChooser();
            groupOutput = new SelsaRen.Common.UI.Controls.GroupTitle();
            chkShowDroppedTables = new CheckEdit();
            chkShowUnknownUsers = new CheckEdit();
            chkLoadAdditional = new CheckEdit();
            generalBindingSource = new BindingSource(components);
            groupAdditional = new SelsaRen.Common.UI.Controls.GroupTitle();
            btnClear = new DevExpress.XtraEditors.SimpleButton();
            MaximumRecentItemsNumericUpDown = new SpinEdit();
            groupRecentSessions = new SelsaRen.Common.UI.Controls.GroupTitle();
            NoneRadioButton = new CheckEdit();
            ShowLastOpenedProjectRadioButton = new CheckEdit();
            ShowNewProjectDialogRadioButton = new CheckEdit();
            groupStartupAction = new SelsaRen.Common.UI.Controls.GroupTitle();
            txtSynchronizeDir = new ButtonEdit();
            txtIntermediaryFolder = new ButtonEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            lcgOutput = new DevExpress.XtraLayout.LayoutControlGroup();
            lblDefaultOutput = new LayoutControlItem();
            lblIntermediaryFolder = new LayoutControlItem();
            layoutControlItem6 = new LayoutControlItem();
            emptySpaceItem7 = new EmptySpaceItem();
            lcTheme = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            lcgStartup = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem1 = new LayoutControlItem();
            lcgRecent = new DevExpress.XtraLayout.LayoutControlGroup();
            MaximumRecentItemsLabel = new LayoutControlItem();
            emptySpaceItem4 = new EmptySpaceItem();
            layoutControlItem7 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            layoutControlItem5 = new LayoutControlItem();
            lcgAdditional = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem5 = new EmptySpaceItem();
            layoutControlItem10 = new LayoutControlItem();
            layoutControlItem11 = new LayoutControlItem();
            layoutControlItem12 = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkShowDroppedTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowUnknownUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkLoadAdditional.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(MaximumRecentItemsNumericUpDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(NoneRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ShowLastOpenedProjectRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ShowNewProjectDialogRadioButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtSynchronizeDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtIntermediaryFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblDefaultOutput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lblIntermediaryFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcTheme)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStartup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgRecent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(MaximumRecentItemsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdditional)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(updateOptions);
            layoutControl.Controls.Add(themeChooser);
            layoutControl.Controls.Add(groupOutput);
            layoutControl.Controls.Add(chkShowDroppedTables);
            layoutControl.Controls.Add(chkShowUnknownUsers);
            layoutControl.Controls.Add(chkLoadAdditional);
            layoutControl.Controls.Add(groupAdditional);
            layoutControl.Controls.Add(btnClear);
            layoutControl.Controls.Add(MaximumRecentItemsNumericUpDown);
            layoutControl.Controls.Add(groupRecentSessions);
            layoutControl.Controls.Add(NoneRadioButton);
            layoutControl.Controls.Add(ShowLastOpenedProjectRadioButton);
            layoutControl.Controls.Add(ShowNewProjectDialogRadioButton);
            layoutControl.Controls.Add(groupStartupAction);
            layoutControl.Controls.Add(txtSynchronizeDir);
            layoutControl.Controls.Add(txtIntermediaryFolder);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill ;
            layoutControl.Location = new System.Drawing.Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(757, 160, 250, 350);
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new System.Drawing.Size(553, 523);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";
            // 
            // updateOptions
            // 
            this.updateOptions.Location = new System.Drawing.Point(2, 140);
            this.updateOptions.Name = "updateOptions";
            this.updateOptions.Size = new System.Drawing.Size(549, 97);
            this.updateOptions.TabIndex = 5;
            this.updateOptions.UpdaterOptions = null;
            // 
            // themeChooser
            // 
            this.themeChooser.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.themeChooser.Location = new System.Drawing.Point(2, 78);
            this.themeChooser.Name = "themeChooser";
            this.themeChooser.Size = new System.Drawing.Size(549, 58);
            this.themeChooser.TabIndex = 4;
            this.themeChooser.ThemeOptions = null;
            // 
            // groupOutput
            // 
            this.groupOutput.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupOutput.BottomSpacing = false;
            this.groupOutput.Image = null;
            this.groupOutput.Location = new System.Drawing.Point(2, 2);
            this.groupOutput.Name = "groupOutput";
            this.groupOutput.Size = new System.Drawing.Size(549, 24);
            this.groupOutput.TabIndex = 0;
            this.groupOutput.TabStop = false;
            this.groupOutput.Title = "Output";
            this.groupOutput.TopSpacing = false;
            // 
            // chkShowDroppedTables
            // 
            chkShowDroppedTables.AutoSizeInLayoutControl = true;
            this.chkShowDroppedTables.Location = new System.Drawing.Point(22, 493);
            this.chkShowDroppedTables.Name = "chkShowDroppedTables";
            this.chkShowDroppedTables.Properties.Caption = "Show operations on dropped tables";
            chkShowDroppedTables.Size = new System.Drawing.Size(192, 19);
            chkShowDroppedTables.StyleController = layoutControl;
            this.chkShowDroppedTables.TabIndex = 16;
            // 
            // chkShowUnknownUsers
            // 
            chkShowUnknownUsers.AutoSizeInLayoutControl = true;
            this.chkShowUnknownUsers.Location = new System.Drawing.Point(22, 470);
            this.chkShowUnknownUsers.Name = "chkShowUnknownUsers";
            this.chkShowUnknownUsers.Properties.Caption = "Show operations made by dropped (non-existent) users";
            chkShowUnknownUsers.Size = new System.Drawing.Size(290, 19);
            chkShowUnknownUsers.StyleController = layoutControl;
            this.chkShowUnknownUsers.TabIndex = 15;
            // 
            // chkLoadAdditional
            // 
            chkLoadAdditional.AutoSizeInLayoutControl = true;
            this.chkLoadAdditional.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", generalBindingSource, "LoadAdditionalSources", true));
            this.chkLoadAdditional.Location = new System.Drawing.Point(22, 447);
            this.chkLoadAdditional.Name = "chkLoadAdditional";
            this.chkLoadAdditional.Properties.Caption = "Automatically load SQL backups";
            chkLoadAdditional.Size = new System.Drawing.Size(173, 19);
            chkLoadAdditional.StyleController = layoutControl;
            this.chkLoadAdditional.TabIndex = 14;
            // 
            // generalBindingSource
            // 
            this.generalBindingSource.AllowNew = true;
            this.generalBindingSource.DataSource = typeof(Classes.ViewModel.OptionsGeneralViewModel);
            // 
            // groupAdditional
            // 
            this.groupAdditional.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupAdditional.BottomSpacing = false;
            this.groupAdditional.Image = null;
            this.groupAdditional.Location = new System.Drawing.Point(2, 410);
            this.groupAdditional.Name = "groupAdditional";
            this.groupAdditional.Size = new System.Drawing.Size(549, 33);
            this.groupAdditional.TabIndex = 13;
            this.groupAdditional.TabStop = false;
            this.groupAdditional.Title = "Additional";
            this.groupAdditional.TopSpacing = true;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(317, 384);
            this.btnClear.Name = "btnClear";
            btnClear.Size = new System.Drawing.Size(78, 22);
            btnClear.StyleController = layoutControl;
            this.btnClear.TabIndex = 12;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // MaximumRecentItemsNumericUpDown
            // 
            this.MaximumRecentItemsNumericUpDown.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", generalBindingSource, "MaximumRecentItems", true));
            MaximumRecentItemsNumericUpDown.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.MaximumRecentItemsNumericUpDown.Location = new System.Drawing.Point(243, 384);
            this.MaximumRecentItemsNumericUpDown.Name = "MaximumRecentItemsNumericUpDown";
            this.MaximumRecentItemsNumericUpDown.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            MaximumRecentItemsNumericUpDown.Properties.IsFloatValue = false;
            MaximumRecentItemsNumericUpDown.Properties.Mask.EditMask = "N00";
            this.MaximumRecentItemsNumericUpDown.Size = new System.Drawing.Size(70, 20);
            MaximumRecentItemsNumericUpDown.StyleController = layoutControl;
            this.MaximumRecentItemsNumericUpDown.TabIndex = 11;
            // 
            // groupRecentSessions
            // 
            this.groupRecentSessions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupRecentSessions.BottomSpacing = false;
            this.groupRecentSessions.Image = null;
            this.groupRecentSessions.Location = new System.Drawing.Point(2, 347);
            this.groupRecentSessions.Name = "groupRecentSessions";
            this.groupRecentSessions.Size = new System.Drawing.Size(549, 33);
            this.groupRecentSessions.TabIndex = 10;
            this.groupRecentSessions.TabStop = false;
            this.groupRecentSessions.Title = "Recent sessions";
            this.groupRecentSessions.TopSpacing = true;
            // 
            // NoneRadioButton
            // 
            NoneRadioButton.AutoSizeInLayoutControl = true;
            this.NoneRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", generalBindingSource, "StartupActionNone", true));
            this.NoneRadioButton.Location = new System.Drawing.Point(22, 324);
            this.NoneRadioButton.Name = "NoneRadioButton";
            this.NoneRadioButton.Properties.Caption = "None";
            this.NoneRadioButton.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            NoneRadioButton.Properties.RadioGroupIndex = 1;
            NoneRadioButton.Size = new System.Drawing.Size(47, 19);
            NoneRadioButton.StyleController = layoutControl;
            this.NoneRadioButton.TabIndex = 9;
            this.NoneRadioButton.TabStop = false;
            // 
            // ShowLastOpenedProjectRadioButton
            // 
            ShowLastOpenedProjectRadioButton.AutoSizeInLayoutControl = true;
            this.ShowLastOpenedProjectRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", generalBindingSource, "StartupActionLastOpened", true));
            this.ShowLastOpenedProjectRadioButton.Location = new System.Drawing.Point(22, 301);
            this.ShowLastOpenedProjectRadioButton.Name = "ShowLastOpenedProjectRadioButton";
            this.ShowLastOpenedProjectRadioButton.Properties.Caption = "Show last opened project";
            this.ShowLastOpenedProjectRadioButton.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            ShowLastOpenedProjectRadioButton.Properties.RadioGroupIndex = 1;
            ShowLastOpenedProjectRadioButton.Size = new System.Drawing.Size(144, 19);
            ShowLastOpenedProjectRadioButton.StyleController = layoutControl;
            this.ShowLastOpenedProjectRadioButton.TabIndex = 8;
            this.ShowLastOpenedProjectRadioButton.TabStop = false;
            // 
            // ShowNewProjectDialogRadioButton
            // 
            ShowNewProjectDialogRadioButton.AutoSizeInLayoutControl = true;
            this.ShowNewProjectDialogRadioButton.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", generalBindingSource, "StartupActionShowProject", true));
            this.ShowNewProjectDialogRadioButton.Location = new System.Drawing.Point(22, 278);
            this.ShowNewProjectDialogRadioButton.Name = "ShowNewProjectDialogRadioButton";
            this.ShowNewProjectDialogRadioButton.Properties.Caption = "Show new project dialog";
            this.ShowNewProjectDialogRadioButton.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            ShowNewProjectDialogRadioButton.Properties.RadioGroupIndex = 1;
            ShowNewProjectDialogRadioButton.Size = new System.Drawing.Size(139, 19);
            ShowNewProjectDialogRadioButton.StyleController = layoutControl;
            this.ShowNewProjectDialogRadioButton.TabIndex = 7;
            this.ShowNewProjectDialogRadioButton.TabStop = false;
            // 
            // groupStartupAction
            // 
            this.groupStartupAction.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupStartupAction.BottomSpacing = false;
            this.groupStartupAction.Image = null;
            this.groupStartupAction.Location = new System.Drawing.Point(2, 241);
            this.groupStartupAction.Name = "groupStartupAction";
            this.groupStartupAction.Size = new System.Drawing.Size(549, 33);
            this.groupStartupAction.TabIndex = 6;
            this.groupStartupAction.TabStop = false;
            this.groupStartupAction.Title = "Startup action";
            this.groupStartupAction.TopSpacing = true;
            // 
            // txtSynchronizeDir
            // 
            this.txtSynchronizeDir.DataBindings.Add(new System.Windows.Forms.Binding("Text", generalBindingSource, "SynchronizeFolder", true));
            this.txtSynchronizeDir.Location = new System.Drawing.Point(130, 30);
            this.txtSynchronizeDir.Name = "txtSynchronizeDir";
            this.txtSynchronizeDir.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis) });
            this.txtSynchronizeDir.Size = new System.Drawing.Size(421, 20);
            this.txtSynchronizeDir.StyleController = layoutControl;
            this.txtSynchronizeDir.TabIndex = 2;
            this.txtSynchronizeDir.ButtonClick += new ButtonPressedEventHandler(this.txtSynchronizeDir_ButtonClick);
            // 
            // txtIntermediaryFolder
            // 
            this.txtIntermediaryFolder.DataBindings.Add(new System.Windows.Forms.Binding("Text", generalBindingSource, "IntermediaryFolder", true));
            this.txtIntermediaryFolder.Location = new System.Drawing.Point(130, 54);
            this.txtIntermediaryFolder.Name = "txtIntermediaryFolder";
            this.txtIntermediaryFolder.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis) });
            this.txtIntermediaryFolder.Size = new System.Drawing.Size(421, 20);
            this.txtIntermediaryFolder.StyleController = layoutControl;
            this.txtIntermediaryFolder.TabIndex = 3;
            this.txtIntermediaryFolder.ButtonClick += new ButtonPressedEventHandler(this.txtIntermediaryFolder_ButtonClick);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { this.lcgOutput, this.lcTheme,this.layoutControlItem9, this.lcgStartup, this.lcgRecent, this.lcgAdditional });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(553, 523);
            layoutControlGroup1.TextVisible = false;
            // 
            // lcgOutput
            // 
            this.lcgOutput.GroupBordersVisible = false;
            this.lcgOutput.Items.AddRange(new BaseLayoutItem[] { lblDefaultOutput, lblIntermediaryFolder, layoutControlItem6, emptySpaceItem7});
            this.lcgOutput.Location = new System.Drawing.Point(0, 0);
            this.lcgOutput.Name = "lcgOutput";
            this.lcgOutput.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
            this.lcgOutput.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgOutput.Size = new System.Drawing.Size(553, 76);
            this.lcgOutput.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcgOutput.TextVisible = false;
            // 
            // lblDefaultOutput
            // 
            this.lblDefaultOutput.Control = this.txtSynchronizeDir;
            this.lblDefaultOutput.CustomizationFormText = "Default output folder:";
            this.lblDefaultOutput.Location = new System.Drawing.Point(20, 28);
            this.lblDefaultOutput.Name = "lblDefaultOutput";
            this.lblDefaultOutput.Size = new System.Drawing.Size(533, 24);
            this.lblDefaultOutput.Text = "Default output folder:";
            this.lblDefaultOutput.TextSize = new System.Drawing.Size(105, 13);
            // 
            // lblIntermediaryFolder
            // 
            this.lblIntermediaryFolder.Control = this.txtIntermediaryFolder;
            this.lblIntermediaryFolder.CustomizationFormText = "Intermediary folder:";
            this.lblIntermediaryFolder.Location = new System.Drawing.Point(20, 52);
            this.lblIntermediaryFolder.Name = "lblIntermediaryFolder";
            this.lblIntermediaryFolder.Size = new System.Drawing.Size(533, 24);
            this.lblIntermediaryFolder.Text = "Intermediary folder:";
            this.lblIntermediaryFolder.TextSize = new System.Drawing.Size(105, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.groupOutput;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 28);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(53, 28);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(553, 28);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 28);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(20, 0);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(20, 10);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(20, 48);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcTheme
            // 
            this.lcTheme.Control = this.themeChooser;
            this.lcTheme.Location = new System.Drawing.Point(0, 76);
            this.lcTheme.MaxSize = new System.Drawing.Size(0, 62);
            this.lcTheme.MinSize = new System.Drawing.Size(217, 62);
            this.lcTheme.Name = "lcTheme";
            this.lcTheme.Size = new System.Drawing.Size(553, 62);
            this.lcTheme.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lcTheme.TextSize = new System.Drawing.Size(0, 0);
            this.lcTheme.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.updateOptions;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 138);
            this.layoutControlItem9.MaxSize = new System.Drawing.Size(0, 101);
            this.layoutControlItem9.MinSize = new System.Drawing.Size(189, 101);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(553, 101);
            this.layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // lcgStartup
            // 
            this.lcgStartup.GroupBordersVisible = false;
            this.lcgStartup.Items.AddRange(new BaseLayoutItem[] { emptySpaceItem1,  layoutControlItem2, layoutControlItem3, layoutControlItem4,  layoutControlItem1});
            this.lcgStartup.Location = new System.Drawing.Point(0, 239);
            this.lcgStartup.Name = "lcgStartup";
            this.lcgStartup.Size = new System.Drawing.Size(553, 106);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 37);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(20, 0);
            emptySpaceItem1.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(20, 69);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = this.ShowNewProjectDialogRadioButton;
            layoutControlItem2.Location = new System.Drawing.Point(20, 37);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(533, 23);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = this.ShowLastOpenedProjectRadioButton;
            layoutControlItem3.Location = new System.Drawing.Point(20, 60);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(533, 23);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = this.NoneRadioButton;
            layoutControlItem4.Location = new System.Drawing.Point(20, 83);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(533, 23);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = this.groupStartupAction;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(0, 37);
            layoutControlItem1.MinSize = new System.Drawing.Size(98, 37);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(553, 37);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // lcgRecent
            // 
            this.lcgRecent.GroupBordersVisible = false;
            this.lcgRecent.Items.AddRange(new BaseLayoutItem[] { MaximumRecentItemsLabel, emptySpaceItem4, layoutControlItem7, emptySpaceItem2, layoutControlItem5 });
            this.lcgRecent.Location = new System.Drawing.Point(0, 345);
            this.lcgRecent.Name = "lcgRecent";
            this.lcgRecent.Size = new System.Drawing.Size(553, 63);
            // 
            // MaximumRecentItemsLabel
            // 
            MaximumRecentItemsLabel.Control = this.MaximumRecentItemsNumericUpDown;
            MaximumRecentItemsLabel.Location = new System.Drawing.Point(20, 37);
            MaximumRecentItemsLabel.MaxSize = new System.Drawing.Size(295, 26);
            MaximumRecentItemsLabel.MinSize = new System.Drawing.Size(295, 26);
            MaximumRecentItemsLabel.Name = "MaximumRecentItemsLabel";
            MaximumRecentItemsLabel.Size = new System.Drawing.Size(295, 26);
            MaximumRecentItemsLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            MaximumRecentItemsLabel.Text = "Maximum items shown in Recent Sessions list:";
            MaximumRecentItemsLabel.TextSize = new System.Drawing.Size(218, 13);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.CustomizationFormText = "emptySpaceItem1";
            emptySpaceItem4.Location = new System.Drawing.Point(0, 37);
            emptySpaceItem4.MaxSize = new System.Drawing.Size(20, 0);
            emptySpaceItem4.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(20, 26);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.Text = "emptySpaceItem1";
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = this.btnClear;
            layoutControlItem7.Location = new System.Drawing.Point(315, 37);
            layoutControlItem7.MaxSize = new System.Drawing.Size(82, 26);
            layoutControlItem7.MinSize = new System.Drawing.Size(82, 26);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(82, 26);
            layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(397, 37);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(156, 26);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = this.groupRecentSessions;
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.MaxSize = new System.Drawing.Size(0, 37);
            layoutControlItem5.MinSize = new System.Drawing.Size(112, 37);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(553, 37);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // lcgAdditional
            // 
            this.lcgAdditional.GroupBordersVisible = false;
            this.lcgAdditional.Items.AddRange(new BaseLayoutItem[] { emptySpaceItem5, layoutControlItem10, layoutControlItem11, layoutControlItem12, layoutControlItem8 });
            this.lcgAdditional.Location = new System.Drawing.Point(0, 408);
            this.lcgAdditional.Name = "lcgAdditional";
            this.lcgAdditional.Size = new System.Drawing.Size(553, 115);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.CustomizationFormText = "emptySpaceItem1";
            emptySpaceItem5.Location = new System.Drawing.Point(0, 37);
            emptySpaceItem5.MaxSize = new System.Drawing.Size(20, 0);
            emptySpaceItem5.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(20, 78);
            emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem5.Text = "emptySpaceItem1";
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = this.chkLoadAdditional;
            layoutControlItem10.Location = new System.Drawing.Point(20, 37);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(533, 23);
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            layoutControlItem10.TrimClientAreaToControl = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = this.chkShowUnknownUsers;
            layoutControlItem11.Location = new System.Drawing.Point(20, 60);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new System.Drawing.Size(533, 23);
            layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = this.chkShowDroppedTables;
            layoutControlItem12.Location = new System.Drawing.Point(20, 83);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new System.Drawing.Size(533, 32);
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = this.groupAdditional;
            layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            layoutControlItem8.MaxSize = new System.Drawing.Size(0, 37);
            layoutControlItem8.MinSize = new System.Drawing.Size(68, 37);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(553, 37);
            layoutControlItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(553, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 523);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(553, 29);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 523);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(553, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 523);
            // 
            // General
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "General";
            this.Size = new System.Drawing.Size(553, 552);
            ((System.ComponentModel.ISupportInitialize)(layoutControl)).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(chkShowDroppedTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkShowUnknownUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkLoadAdditional.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(MaximumRecentItemsNumericUpDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(NoneRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ShowLastOpenedProjectRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ShowNewProjectDialogRadioButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtSynchronizeDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtIntermediaryFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblDefaultOutput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lblIntermediaryFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcTheme)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgStartup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgRecent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(MaximumRecentItemsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgAdditional)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
