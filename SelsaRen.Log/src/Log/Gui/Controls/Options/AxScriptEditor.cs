/*
 * Options page control for script output settings: an embedded editor control plus two folder
 * boxes bound through a BindingSource to a view model that wraps the GuiOptions given to the
 * Options property. Setting Options builds the view model, rebinds the boxes and loads the editor
 * control, and from then on each editor change is copied back into the view model's options.
 * ValidateControls checks that both folders exist and are writable, then runs the editor control's
 * own test. Browse buttons fill the folder boxes from a folder dialog, and resizing keeps those
 * buttons as tall as the boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using SelsaRen.Log.Gui.Classes.ViewModel;
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Properties;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Log.Gui.Controls.Options
{
    public class AxScriptEditor : UserControl
    {
        #region Fields

        /// <summary>
        /// Null until Options is set with a non-null value, so the Options getter returns null
        /// before then.
        /// </summary>
        private OptionsScriptEditorViewModel viewModel;
        private IDatabaseInfo dataBaseSession;

        private IContainer components;
        private AxEditors usrEditors;
        private BindingSource bindingSource;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblDefaultOutput;
        private EditBox txtSynchronizeDir;
        private EditBox txtIntermediaryFolder;
        private Button btnBrowseSynchronizeDir;
        private Label lblIntermediaryFolder;
        private Button btnBrowseIntermediaryFolder;
        private Panel gbxOutput;

        #endregion

        #region Constructors

        public AxScriptEditor()
        {
            // Must run first, because SetText and the tooltip calls below use the controls it
            // creates.
            InitializeComponent();

            SetText();

            // One tooltip is attached to the editor control and another to the panel that holds
            // the folder rows.
            ToolTipControl.SetDelay(new ToolTipControl(GuiStrings.OptionsOutputTooltipHeader, GuiStrings.OptionsOutputTooltipBody), usrEditors);
            ToolTipControl.SetDelay(new ToolTipControl(GuiStrings.OptionsFileOutputTooltipHeader, GuiStrings.OptionsFileOutputTooltipBody), gbxOutput);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Property for setting ScriptEditorOptions for the current session
        /// </summary>
        [Browsable(false)]
        public GuiOptions Options
        {
            get
            {
                if (viewModel == null)
                    return null;
                return viewModel.Options;
            }
            set
            { 
                // A null value is ignored, so the previous view model and bindings stay in place.
                if (value != null)
                {
                    viewModel = new OptionsScriptEditorViewModel(value);
                    bindingSource.DataSource = viewModel;
                    
                    //Setting trigger for that changes
                    usrEditors.OptionsChanged -= UsrEditors_OptionsChanged;

                    // Save test script to output directory, you cannot test a file in another directory
                    string testFilePath = Path.Combine(LogCommon.RootOptions.DefaultOutputDir, "$test$.sql");
                    usrEditors.TestFolderPath = LogCommon.RootOptions.DefaultOutputDir;
                    usrEditors.LoadOptions(value, DataBaseSession, testFilePath);

                    usrEditors.OptionsChanged += UsrEditors_OptionsChanged;
                }
            }
        }

        /// <summary>
        /// With no session assigned, every read creates a new CurrentSession rather than caching
        /// one.
        /// </summary>
        private IDatabaseInfo DataBaseSession
        {
            get
            {
                if (dataBaseSession == null)
                    return new CurrentSession();
                return dataBaseSession;
            }
            set { dataBaseSession = value; }
        }

        #endregion

        /// <summary>
        /// Method for testing the validity of the controls in any output pane
        /// </summary>
        /// <returns>True if the controls on any of the pane are valid otherwise false</returns>
        public bool ValidateControls()
        {
            // Checks run in a fixed order, existence of both folders before writability, and the
            // first failure shows one warning and returns false; paths are trimmed before each
            // check.
            if (!Directory.Exists(txtSynchronizeDir.Text.Trim()))
            {
                Messages.ShowWarning(string.Format(CultureInfo.CurrentCulture, GuiStrings.FolderDoesNotExist,
                    txtSynchronizeDir.Text.Trim()));
                return false;
            }
            if (!Directory.Exists(txtIntermediaryFolder.Text.Trim()))
            {
                Messages.ShowWarning(string.Format(CultureInfo.CurrentCulture, GuiStrings.FolderDoesNotExist,
                    txtIntermediaryFolder.Text.Trim()));
                return false;
            }

            // Writes a probe file named $test$.sql into the folder; FileMode.Create truncates any
            // existing file of that name, and TestLocation then deletes it.
            if (!TestLocation(Path.Combine(txtSynchronizeDir.Text.Trim(), "$test$.sql")))
            {
                Messages.ShowWarning(string.Format(CultureInfo.CurrentCulture, GuiStrings.LocationNotWritable, txtSynchronizeDir.Text.Trim()));
                txtSynchronizeDir.SelectAll();
                txtSynchronizeDir.Focus();
                return false;
            }

            if (!TestLocation(Path.Combine(txtIntermediaryFolder.Text.Trim(), "$test$.sql")))
            {
                Messages.ShowWarning(string.Format(CultureInfo.CurrentCulture, GuiStrings.LocationNotWritable, txtIntermediaryFolder.Text.Trim()));
                txtIntermediaryFolder.SelectAll();
                txtIntermediaryFolder.Focus();
                return false;
            }

            //Wait while testing the connection
            using (new WaitingOperation(this))
            {
                // Returning inside the using block disposes the WaitingOperation after the editor
                // test finishes, so the result of Test is the result of the whole validation.
                return usrEditors.Test(false);
            }
        }

        /// <summary>
        /// Returns true when the file can be created and written, false only on
        /// UnauthorizedAccessException; other exceptions, such as a missing directory or
        /// IOException, reach the caller.
        /// </summary>
        private static bool TestLocation(string targetLocation)
        {
            try
            {
                using (FileStream testFile = new FileStream(targetLocation, FileMode.Create))
                {
                    using (TextWriter tr = new StreamWriter(testFile))
                    {
                        tr.WriteLine("test");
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
                // Deletion runs on success and failure alike; File.Delete does nothing if the file
                // was never created, and access or IO errors while deleting are swallowed.
                try
                {
                    File.Delete(targetLocation);
                }
                catch (UnauthorizedAccessException) { }
                catch(IOException) {}
            }
        }

        #region Edit box change event
        
        private void UsrEditors_OptionsChanged()
        {
            // Copies the editor control's current state into viewModel.Options each time it
            // reports a change.
            usrEditors.SaveOptions(viewModel.Options);
        }

        #endregion

        #region Folder path buttons

        /// <summary>
        /// Button event for selecting the default output folder
        /// </summary>
        private void btnBrowseSynchronizeDir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog browserDialog = new FolderBrowserDialog())
            {
                // An empty, invalid or missing path in the box makes the dialog start at the
                // application's startup folder instead.
                if (Directory.Exists(txtSynchronizeDir.Text.Trim()))
                {
                    browserDialog.SelectedPath = txtSynchronizeDir.Text.Trim();
                }
                else
                {
                    browserDialog.SelectedPath = Application.StartupPath;
                }

                if (browserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Because the binding updates on property change, setting Text here also
                    // writes the path into the view model's SynchronizeFolder.
                    this.txtSynchronizeDir.Text = browserDialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Button event for selecting the folder containing intermediary files
        /// </summary>
        private void btnBrowseIntermediaryFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog browserDialog = new FolderBrowserDialog())
            {
                if (Directory.Exists(txtIntermediaryFolder.Text.Trim()))
                {
                    browserDialog.SelectedPath = txtIntermediaryFolder.Text.Trim();
                }
                else
                {
                    browserDialog.SelectedPath = Application.StartupPath;
                }

                if (browserDialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtIntermediaryFolder.Text = browserDialog.SelectedPath;
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Keeping the browse buttons as tall as the folder boxes
        /// </summary>
        private void AxScriptEditor_SizeChanged(object sender, EventArgs e)
        {
            // Only the height is copied; each button keeps its own width.
            this.btnBrowseSynchronizeDir.Size = new System.Drawing.Size(btnBrowseSynchronizeDir.Size.Width, this.txtSynchronizeDir.Size.Height);
            this.btnBrowseIntermediaryFolder.Size = new System.Drawing.Size(btnBrowseIntermediaryFolder.Size.Width, this.txtIntermediaryFolder.Size.Height);
        }
        #endregion

        private void SetText()
        {
            // Replaces the designer's literal captions with resource strings.
            lblIntermediaryFolder.Text = GuiStrings.DefaultIntermediaryFolder;
            lblDefaultOutput.Text = GuiStrings.DeFaultOutputFolder;
            usrEditors.Caption = GuiStrings.OutputFormatAndEditor;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the BindingSource, so disposing it releases the binding source too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Table layout: row 0 is a fixed 8-pixel spacer, rows 1 and 2 hold label, folder box and
        /// browse button, column 1 stretches to fill the width and column 3 is a fixed 12-pixel
        /// margin. Both folder boxes bind Text to the view model and push every edit immediately.
        /// usrEditors and gbxOutput are both docked Top; usrEditors is added last and is docked
        /// first, so it sits at the top with the folder panel below it at y = 228.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.usrEditors = new AxEditors();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblDefaultOutput = new Label();
            this.txtSynchronizeDir = new EditBox();
            this.bindingSource = new BindingSource(this.components);
            this.txtIntermediaryFolder = new EditBox();
            this.lblIntermediaryFolder = new Label();
            this.btnBrowseSynchronizeDir = new Button();
            this.btnBrowseIntermediaryFolder = new Button();
            this.gbxOutput = new Panel();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.bindingSource).BeginInit();
            this.gbxOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrEditors
            // 
            this.usrEditors.AutoSize = true;
            this.usrEditors.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.usrEditors.BackColor = Color.Transparent;
            this.usrEditors.Caption = "Output format and editor";
            this.usrEditors.Dock = DockStyle.Top;
            this.usrEditors.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.usrEditors.Location = new Point(0, 0);
            this.usrEditors.Margin = new Padding(3, 0, 3, 3);
            this.usrEditors.Name = "usrEditors";
            this.usrEditors.Size = new Size(647, 228);
            this.usrEditors.TabIndex = 3;
            this.usrEditors.OptionsChanged += new OptionsChangedEvent(this.UsrEditors_OptionsChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 12F));
            this.tableLayoutPanel1.Controls.Add(this.lblDefaultOutput, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtSynchronizeDir, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtIntermediaryFolder, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblIntermediaryFolder, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowseSynchronizeDir, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnBrowseIntermediaryFolder, 2, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(15, 7, 0, 0);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(647, 91);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // lblDefaultOutput
            // 
            this.lblDefaultOutput.AutoSize = true;
            this.lblDefaultOutput.Dock = DockStyle.Fill;
            this.lblDefaultOutput.Location = new Point(18, 18);
            this.lblDefaultOutput.Margin = new Padding(3);
            this.lblDefaultOutput.Name = "lblDefaultOutput";
            this.lblDefaultOutput.Padding = new Padding(0, 3, 0, 0);
            this.lblDefaultOutput.Size = new Size(132, 20);
            this.lblDefaultOutput.TabIndex = 0;
            this.lblDefaultOutput.Text = "Default output folder:";
            // 
            // txtSynchronizeDir
            // 
            this.txtSynchronizeDir.DataBindings.Add(new Binding("Text", this.bindingSource, "SynchronizeFolder", true, DataSourceUpdateMode.OnPropertyChanged));
            this.txtSynchronizeDir.Dock = DockStyle.Fill;
            this.txtSynchronizeDir.Location = new Point(156, 18);
            this.txtSynchronizeDir.Name = "txtSynchronizeDir";
            this.txtSynchronizeDir.Size = new Size(442, 20);
            this.txtSynchronizeDir.TabIndex = 1;
            this.txtSynchronizeDir.TextAlignment = TextAlignment.Near;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(OptionsScriptEditorViewModel);
            // 
            // txtIntermediaryFolder
            // 
            this.txtIntermediaryFolder.DataBindings.Add(new Binding("Text", this.bindingSource, "IntermediaryFolder", true, DataSourceUpdateMode.OnPropertyChanged));
            this.txtIntermediaryFolder.Dock = DockStyle.Fill;
            this.txtIntermediaryFolder.Location = new Point(156, 44);
            this.txtIntermediaryFolder.Name = "txtIntermediaryFolder";
            this.txtIntermediaryFolder.Size = new Size(442, 20);
            this.txtIntermediaryFolder.TabIndex = 8;
            this.txtIntermediaryFolder.TextAlignment = TextAlignment.Near;
            // 
            // lblIntermediaryFolder
            // 
            this.lblIntermediaryFolder.AutoSize = true;
            this.lblIntermediaryFolder.Dock = DockStyle.Fill;
            this.lblIntermediaryFolder.Location = new Point(18, 44);
            this.lblIntermediaryFolder.Margin = new Padding(3);
            this.lblIntermediaryFolder.Name = "lblIntermediaryFolder";
            this.lblIntermediaryFolder.Padding = new Padding(0, 3, 0, 0);
            this.lblIntermediaryFolder.Size = new Size(132, 20);
            this.lblIntermediaryFolder.TabIndex = 7;
            this.lblIntermediaryFolder.Text = "Default intermediary folder:";
            // 
            // btnBrowseSynchronizeDir
            // 
            this.btnBrowseSynchronizeDir.Dock = DockStyle.Fill;
            this.btnBrowseSynchronizeDir.Image = Resources.Folder_Open;
            this.btnBrowseSynchronizeDir.Location = new Point(604, 18);
            this.btnBrowseSynchronizeDir.Name = "btnBrowseSynchronizeDir";
            this.btnBrowseSynchronizeDir.Size = new Size(28, 20);
            this.btnBrowseSynchronizeDir.TabIndex = 6;
            this.btnBrowseSynchronizeDir.Click += new EventHandler(this.btnBrowseSynchronizeDir_Click);
            // 
            // btnBrowseIntermediaryFolder
            // 
            this.btnBrowseIntermediaryFolder.Dock = DockStyle.Fill;
            this.btnBrowseIntermediaryFolder.Image = Resources.Folder_Open;
            this.btnBrowseIntermediaryFolder.Location = new Point(604, 44);
            this.btnBrowseIntermediaryFolder.Name = "btnBrowseIntermediaryFolder";
            this.btnBrowseIntermediaryFolder.Size = new Size(28, 20);
            this.btnBrowseIntermediaryFolder.TabIndex = 9;
            this.btnBrowseIntermediaryFolder.Click += new EventHandler(this.btnBrowseIntermediaryFolder_Click);
            // 
            // gbxOutput
            // 
            this.gbxOutput.Controls.Add(this.tableLayoutPanel1);
            this.gbxOutput.Dock = DockStyle.Top;
            this.gbxOutput.Location = new Point(0, 228);
            this.gbxOutput.Name = "gbxOutput";
            this.gbxOutput.Size = new Size(647, 91);
            this.gbxOutput.TabIndex = 5;
            this.gbxOutput.Text = "File Output";
            // 
            // AxScriptEditor
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.gbxOutput);
            this.Controls.Add(this.usrEditors);
            this.Name = "AxScriptEditor";
            this.Size = new Size(647, 475);
            this.SizeChanged += new EventHandler(this.AxScriptEditor_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.bindingSource).EndInit();
            this.gbxOutput.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
