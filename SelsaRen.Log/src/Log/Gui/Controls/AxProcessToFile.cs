/*
 * Shows the settings, live progress and result of one export run over a log project. Process
 * disposes any earlier view model and builds a new ProcessToFileViewModel. It fills the header,
 * connection, data source and filter labels, checks the licence, and then hands the control to the
 * progress controller, which calls back into StartWork and InitializeSteps through IProgressInfo2.
 * During the run, OnUpdateNeeded copies the passed counts into the statistics labels and
 * PropertyChanged pushes Summary into the command line box. OnFinish then swaps the progress
 * controller for the result panel with file and folder links. All of these share m_process, and
 * InitializeSteps and SetInfo read it without a null check, so they throw a NullReferenceException
 * unless Process has created the view model first.
 */
#region usings

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Janus.Windows.GridEX.EditControls;

using SelsaRen.Engine;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.General;
using SelsaRen.Log.Gui.Classes.ViewModel;
using SelsaRen.Log.Gui.Forms;

using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Metro;

#endregion

namespace SelsaRen.Log.Gui.Controls
{
    /// <summary>
    /// Control for exporting to file
    /// </summary>
    public class AxProcessToFile : UserControl, IProgressInfo2
    {
        #region designer fields

        /// <summary>
        /// Designer container; Dispose also uses its being non-null as the condition for releasing
        /// the view model and forcing a collection.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Carries the Summary binding into txtCommandLine; the designer points it at the view
        /// model type, and PrepareProcess points it at the live instance.
        /// </summary>
        private BindingSource bindingSource1;
        private TableLayoutPanel tlpTrial;
        private PictureBox pbTrial;
        private Label lblTrial;
        private TableLayoutPanel tlpHeader;
        private PictureBox pbExport;
        private Label lblHeader;
        private TableLayoutPanel tlpMain;
        private EditBox txtCommandLine;
        private TableLayoutPanel tlpFilter;
        private Label lblUnknownUsers;
        private Label lblUsers;
        private Label lblUnknownTables;
        private Label lblSystemTables;
        private Label lblUserTables;
        private Label lblDdlOperations;
        private Label lblDmlOperations;
        private Label lblTransactionStates;
        private Label lblTransactionDuration;
        private Label lblUnknownUsersTitle;
        private Label lblSystemTablesTitle;
        private Label lblTimeFilterTitle;
        private Label lblTransactionDurationTitle;
        private Label lblTransactionStatesTitle;
        private Label lblDmlOperationsTitle;
        private Label lblDdlOperationsTitle;
        private Label lblUnknownTablesTitle;
        private Label lblUserTablesTitle;
        private Label lblUsersTitle;
        private Label lblDescriptionTitle;
        private Label lblSpidsTitle;
        private Label lblTimeRange;
        private Label lblDescription;
        private Label lblSpids;
        private TableLayoutPanel tlpDml;
        private Label lblInserts;
        private Label lblTotalDml;
        private Label lblUpdates;
        private Label lblTotalDeletes;
        private Label lblTotalUpdates;
        private Label lblTotalInserts;
        private Label lblDeletes;
        private Label lblTotalDmlTitle;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label lblTotalDdl;
        private Label label4;
        private Label label7;
        private Label label5;
        private Label label6;
        private Label lblTotalCommited;
        private Label lblTotalRunning;
        private Label lblTotalAborted;
        /// <summary>
        /// Drives the run: it is initialized with this control as its callback target and raises
        /// OnUpdateNeeded and OnFinish back here.
        /// </summary>
        private ProgressController pcProgress;
        /// <summary>
        /// Result panel, hidden by the designer and shown only by pcProgress_OnFinish in place of
        /// the progress controller.
        /// </summary>
        private TableLayoutPanel tlpSuccess;
        private Label lblResult;
        private Label lblFileTitle;
        private Label lblFolderTitle;
        private LinkLabel llblFolder;
        private LinkLabel llblFile;
        private PictureBox pbResult;
        /// <summary>
        /// Holds all visible content but starts hidden, so lblLoading, which also fills the
        /// control, is what shows until the licence check in Process passes.
        /// </summary>
        private Panel pnlMain;
        private Label lblLoading;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tlpConnection;
        private PictureBox pictureBox3;
        private Label lblServer;
        private Label lblServerTitle;
        private PictureBox pictureBox1;
        private Label lblDatasourcesTitle;
        private ListBox lbDatasources;
        private PictureBox pictureBox2;
        private Label lblDatabaseTitle;
        private Label lblDatabase;
        private Label lblDataSources;
        private TableLayoutPanel tableLayoutPanel5;
        private Label lblAuditingStatistics;
        private TableLayoutPanel tableLayoutPanel4;
        private Label lblFilter;
        private TableLayoutPanel tableLayoutPanel3;
        private Label lblCommandLine;
        private TableLayoutPanel tlpProgressMain;
        #endregion

        #region instance fileds

        /// <summary>
        /// View model of the current run: null before the first Process call and after
        /// DisposeProcess, and replaced on every Process call.
        /// </summary>
        private ProcessToFileViewModel m_process;
        #endregion

        #region constructors

        /// <summary>
        /// AxProcessToFile constructor
        /// </summary>
        public AxProcessToFile()
        {
            // Must run first, because the theme and trial lines below set properties on controls
            // this call creates.
            InitializeComponent();

            //set theme
            SelsaRen.Common.Metro.MetroBase.SetTheme(this);

            //set trial text and trial warning icon
            lblTrial.Text = Properties.GuiStrings.TrialWarning;
            // The trial banner still stays hidden, as the designer leaves it, until Process sets
            // its visibility from IsTrial.
            pbTrial.Image = Properties.Resources.Warning_small;
        }
        #endregion

        #region designer

        /// <summary>
        /// Builds the control tree with layout suspended on every panel so that adding children
        /// does not trigger repeated layout passes; each panel is resumed and laid out once at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            tlpTrial = new TableLayoutPanel();
            pbTrial = new PictureBox();
            lblTrial = new Label();
            tlpHeader = new TableLayoutPanel();
            pbExport = new PictureBox();
            lblHeader = new Label();
            tlpMain = new TableLayoutPanel();
            tlpProgressMain = new TableLayoutPanel();
            tlpSuccess = new TableLayoutPanel();
            lblResult = new Label();
            pbResult = new PictureBox();
            llblFile = new LinkLabel();
            lblFileTitle = new Label();
            lblFolderTitle = new Label();
            llblFolder = new LinkLabel();
            tableLayoutPanel5 = new TableLayoutPanel();
            tlpDml = new TableLayoutPanel();
            label7 = new Label();
            lblInserts = new Label();
            lblTotalDml = new Label();
            lblUpdates = new Label();
            lblTotalDeletes = new Label();
            lblTotalUpdates = new Label();
            lblTotalInserts = new Label();
            lblDeletes = new Label();
            lblTotalDmlTitle = new Label();
            label2 = new Label();
            label1 = new Label();
            label3 = new Label();
            lblTotalDdl = new Label();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            lblTotalCommited = new Label();
            lblTotalRunning = new Label();
            lblTotalAborted = new Label();
            lblAuditingStatistics = new Label();
            tableLayoutPanel4 = new TableLayoutPanel();
            tlpFilter = new TableLayoutPanel();
            lblUnknownUsers = new Label();
            lblUsers = new Label();
            lblUnknownTables = new Label();
            lblSystemTables = new Label();
            lblUserTables = new Label();
            lblDdlOperations = new Label();
            lblDmlOperations = new Label();
            lblTransactionStates = new Label();
            lblTransactionDuration = new Label();
            lblUnknownUsersTitle = new Label();
            lblSystemTablesTitle = new Label();
            lblTimeFilterTitle = new Label();
            lblTransactionDurationTitle = new Label();
            lblTransactionStatesTitle = new Label();
            lblDmlOperationsTitle = new Label();
            lblDdlOperationsTitle = new Label();
            lblUnknownTablesTitle = new Label();
            lblUserTablesTitle = new Label();
            lblUsersTitle = new Label();
            lblDescriptionTitle = new Label();
            lblSpidsTitle = new Label();
            lblTimeRange = new Label();
            lblDescription = new Label();
            lblSpids = new Label();
            lblFilter = new Label();
            tableLayoutPanel3 = new TableLayoutPanel();
            txtCommandLine = new EditBox();
            lblCommandLine = new Label();
            tableLayoutPanel2 = new TableLayoutPanel();
            tlpConnection = new TableLayoutPanel();
            pictureBox3 = new PictureBox();
            lblServer = new Label();
            lblServerTitle = new Label();
            pictureBox1 = new PictureBox();
            lblDatasourcesTitle = new Label();
            lbDatasources = new ListBox();
            pictureBox2 = new PictureBox();
            lblDatabaseTitle = new Label();
            lblDatabase = new Label();
            lblDataSources = new Label();
            pnlMain = new Panel();
            lblLoading = new Label();
            pcProgress = new ProgressController();
            bindingSource1 = new BindingSource(components);
            tlpTrial.SuspendLayout();
            ((ISupportInitialize)pbTrial).BeginInit();
            tlpHeader.SuspendLayout();
            ((ISupportInitialize)pbExport).BeginInit();
            tlpMain.SuspendLayout();
            tlpProgressMain.SuspendLayout();
            tlpSuccess.SuspendLayout();
            ((ISupportInitialize)pbResult).BeginInit();
            tableLayoutPanel5.SuspendLayout();
            tlpDml.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tlpFilter.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tlpConnection.SuspendLayout();
            ((ISupportInitialize)pictureBox3).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)pictureBox2).BeginInit();
            pnlMain.SuspendLayout();
            ((ISupportInitialize)bindingSource1).BeginInit();
            SuspendLayout();
            // 
            // tlpTrial
            // 
            tlpTrial.AutoSize = true;
            tlpTrial.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpTrial.BackColor = SystemColors.Info;
            tlpTrial.ColumnCount = 2;
            tlpTrial.ColumnStyles.Add(new ColumnStyle());
            tlpTrial.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTrial.Controls.Add(pbTrial, 0, 0);
            tlpTrial.Controls.Add(lblTrial, 1, 0);
            tlpTrial.Dock = DockStyle.Top;
            tlpTrial.Location = new Point(0, 0);
            tlpTrial.Name = "tlpTrial";
            tlpTrial.RowCount = 1;
            tlpTrial.RowStyles.Add(new RowStyle());
            tlpTrial.Size = new Size(890, 32);
            tlpTrial.TabIndex = 7;
            tlpTrial.Visible = false;
            // 
            // pbTrial
            // 
            pbTrial.Location = new Point(8, 8);
            pbTrial.Margin = new Padding(8, 8, 4, 8);
            pbTrial.Name = "pbTrial";
            pbTrial.Size = new Size(16, 16);
            pbTrial.TabIndex = 0;
            pbTrial.TabStop = false;
            // 
            // lblTrial
            // 
            lblTrial.AutoSize = true;
            lblTrial.Dock = DockStyle.Fill;
            lblTrial.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblTrial.Location = new Point(28, 0);
            lblTrial.Margin = new Padding(0);
            lblTrial.Name = "lblTrial";
            lblTrial.Size = new Size(862, 32);
            lblTrial.TabIndex = 1;
            lblTrial.Text = "Trial version: Only every 10th row will be exported";
            lblTrial.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlpHeader
            // 
            tlpHeader.AutoSize = true;
            tlpHeader.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpHeader.BackColor = Color.White;
            tlpHeader.ColumnCount = 2;
            tlpMain.SetColumnSpan(tlpHeader, 3);
            tlpHeader.ColumnStyles.Add(new ColumnStyle());
            tlpHeader.ColumnStyles.Add(new ColumnStyle());
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpHeader.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpHeader.Controls.Add(pbExport, 0, 0);
            tlpHeader.Controls.Add(lblHeader, 1, 0);
            tlpHeader.Dock = DockStyle.Fill;
            tlpHeader.Location = new Point(31, 3);
            tlpHeader.Name = "tlpHeader";
            tlpHeader.RowCount = 1;
            tlpHeader.RowStyles.Add(new RowStyle());
            tlpHeader.Size = new Size(828, 48);
            tlpHeader.TabIndex = 8;
            // 
            // pbExport
            // 
            pbExport.Location = new Point(8, 8);
            pbExport.Margin = new Padding(8, 8, 4, 8);
            pbExport.Name = "pbExport";
            pbExport.Size = new Size(32, 32);
            pbExport.TabIndex = 0;
            pbExport.TabStop = false;
            // 
            // lblHeader
            // 
            lblHeader.AutoSize = true;
            lblHeader.Dock = DockStyle.Fill;
            lblHeader.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblHeader.Location = new Point(44, 0);
            lblHeader.Margin = new Padding(0);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(784, 48);
            lblHeader.TabIndex = 1;
            lblHeader.Text = "Export";
            lblHeader.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 5;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 88F));
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6F));
            tlpMain.Controls.Add(tlpProgressMain, 1, 2);
            tlpMain.Controls.Add(tlpHeader, 1, 0);
            tlpMain.Controls.Add(tableLayoutPanel5, 3, 4);
            tlpMain.Controls.Add(tableLayoutPanel4, 2, 4);
            tlpMain.Controls.Add(tableLayoutPanel3, 1, 5);
            tlpMain.Controls.Add(tableLayoutPanel2, 1, 4);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new Point(0, 32);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 7;
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 5F));
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 90F));
            tlpMain.Size = new Size(890, 591);
            tlpMain.TabIndex = 10;
            // 
            // tlpProgressMain
            // 
            tlpProgressMain.AutoSize = true;
            tlpProgressMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpProgressMain.ColumnCount = 1;
            tlpMain.SetColumnSpan(tlpProgressMain, 3);
            tlpProgressMain.ColumnStyles.Add(new ColumnStyle());
            tlpProgressMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpProgressMain.Controls.Add(tlpSuccess, 0, 0);
            tlpProgressMain.Controls.Add(pcProgress, 0, 1);
            tlpProgressMain.Dock = DockStyle.Fill;
            tlpProgressMain.Location = new Point(31, 60);
            tlpProgressMain.Name = "tlpProgressMain";
            tlpProgressMain.RowCount = 2;
            tlpProgressMain.RowStyles.Add(new RowStyle());
            tlpProgressMain.RowStyles.Add(new RowStyle());
            tlpProgressMain.Size = new Size(828, 152);
            tlpProgressMain.TabIndex = 15;
            // 
            // tlpSuccess
            // 
            tlpSuccess.AutoSize = true;
            tlpSuccess.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpSuccess.ColumnCount = 3;
            tlpSuccess.ColumnStyles.Add(new ColumnStyle());
            tlpSuccess.ColumnStyles.Add(new ColumnStyle());
            tlpSuccess.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSuccess.Controls.Add(lblResult, 1, 0);
            tlpSuccess.Controls.Add(pbResult, 0, 0);
            tlpSuccess.Controls.Add(llblFile, 2, 1);
            tlpSuccess.Controls.Add(lblFileTitle, 1, 1);
            tlpSuccess.Controls.Add(lblFolderTitle, 1, 2);
            tlpSuccess.Controls.Add(llblFolder, 2, 2);
            tlpSuccess.Dock = DockStyle.Fill;
            tlpSuccess.Location = new Point(3, 3);
            tlpSuccess.Name = "tlpSuccess";
            tlpSuccess.RowCount = 4;
            tlpSuccess.RowStyles.Add(new RowStyle());
            tlpSuccess.RowStyles.Add(new RowStyle());
            tlpSuccess.RowStyles.Add(new RowStyle());
            tlpSuccess.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSuccess.Size = new Size(822, 60);
            tlpSuccess.TabIndex = 30;
            tlpSuccess.Visible = false;
            // 
            // lblResult
            // 
            lblResult.AutoSize = true;
            tlpSuccess.SetColumnSpan(lblResult, 2);
            lblResult.Dock = DockStyle.Fill;
            lblResult.Location = new Point(25, 3);
            lblResult.Margin = new Padding(3);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(794, 16);
            lblResult.TabIndex = 0;
            lblResult.Text = "Export finished successfully";
            lblResult.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pbResult
            // 
            pbResult.Dock = DockStyle.Fill;
            pbResult.Location = new Point(3, 3);
            pbResult.Name = "pbResult";
            pbResult.Size = new Size(16, 16);
            pbResult.TabIndex = 6;
            pbResult.TabStop = false;
            // 
            // llblFile
            // 
            llblFile.AutoSize = true;
            llblFile.Dock = DockStyle.Fill;
            llblFile.Location = new Point(104, 25);
            llblFile.Margin = new Padding(3);
            llblFile.Name = "llblFile";
            llblFile.Size = new Size(715, 13);
            llblFile.TabIndex = 5;
            llblFile.TabStop = true;
            llblFile.Text = "abc";
            llblFile.TextAlign = ContentAlignment.MiddleLeft;
            llblFile.LinkClicked += new LinkLabelLinkClickedEventHandler(llblFile_LinkClicked);
            // 
            // lblFileTitle
            // 
            lblFileTitle.AutoSize = true;
            lblFileTitle.Dock = DockStyle.Fill;
            lblFileTitle.Location = new Point(25, 25);
            lblFileTitle.Margin = new Padding(3);
            lblFileTitle.Name = "lblFileTitle";
            lblFileTitle.Size = new Size(73, 13);
            lblFileTitle.TabIndex = 1;
            lblFileTitle.Text = "Open file:";
            lblFileTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFolderTitle
            // 
            lblFolderTitle.AutoSize = true;
            lblFolderTitle.Dock = DockStyle.Fill;
            lblFolderTitle.Location = new Point(25, 44);
            lblFolderTitle.Margin = new Padding(3);
            lblFolderTitle.Name = "lblFolderTitle";
            lblFolderTitle.Size = new Size(73, 13);
            lblFolderTitle.TabIndex = 2;
            lblFolderTitle.Text = "Open folder:";
            lblFolderTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // llblFolder
            // 
            llblFolder.AutoSize = true;
            llblFolder.Dock = DockStyle.Fill;
            llblFolder.Location = new Point(104, 44);
            llblFolder.Margin = new Padding(3);
            llblFolder.Name = "llblFolder";
            llblFolder.Size = new Size(715, 13);
            llblFolder.TabIndex = 4;
            llblFolder.TabStop = true;
            llblFolder.Text = "abc";
            llblFolder.TextAlign = ContentAlignment.MiddleLeft;
            llblFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(llblFolder_LinkClicked);
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.AutoSize = true;
            tableLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel5.Controls.Add(tlpDml, 1, 2);
            tableLayoutPanel5.Controls.Add(lblAuditingStatistics, 0, 0);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new Point(701, 221);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.Padding = new Padding(10, 0, 0, 0);
            tableLayoutPanel5.RowCount = 3;
            tlpMain.SetRowSpan(tableLayoutPanel5, 2);
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel5.Size = new Size(158, 309);
            tableLayoutPanel5.TabIndex = 14;
            // 
            // tlpDml
            // 
            tlpDml.AutoSize = true;
            tlpDml.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpDml.ColumnCount = 2;
            tlpDml.ColumnStyles.Add(new ColumnStyle());
            tlpDml.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpDml.Controls.Add(label7, 0, 10);
            tlpDml.Controls.Add(lblInserts, 0, 1);
            tlpDml.Controls.Add(lblTotalDml, 1, 4);
            tlpDml.Controls.Add(lblUpdates, 0, 2);
            tlpDml.Controls.Add(lblTotalDeletes, 1, 3);
            tlpDml.Controls.Add(lblTotalUpdates, 1, 2);
            tlpDml.Controls.Add(lblTotalInserts, 1, 1);
            tlpDml.Controls.Add(lblDeletes, 0, 3);
            tlpDml.Controls.Add(lblTotalDmlTitle, 0, 4);
            tlpDml.Controls.Add(label2, 0, 0);
            tlpDml.Controls.Add(label1, 0, 5);
            tlpDml.Controls.Add(label3, 0, 6);
            tlpDml.Controls.Add(lblTotalDdl, 1, 6);
            tlpDml.Controls.Add(label4, 0, 7);
            tlpDml.Controls.Add(label5, 0, 8);
            tlpDml.Controls.Add(label6, 0, 9);
            tlpDml.Controls.Add(lblTotalCommited, 1, 8);
            tlpDml.Controls.Add(lblTotalRunning, 1, 9);
            tlpDml.Controls.Add(lblTotalAborted, 1, 10);
            tlpDml.Dock = DockStyle.Top;
            tlpDml.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tlpDml.Location = new Point(30, 27);
            tlpDml.Margin = new Padding(0);
            tlpDml.Name = "tlpDml";
            tlpDml.RowCount = 12;
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle());
            tlpDml.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpDml.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDml.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpDml.Size = new Size(128, 223);
            tlpDml.TabIndex = 10;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = DockStyle.Fill;
            label7.Location = new Point(15, 207);
            label7.Margin = new Padding(15, 3, 3, 3);
            label7.Name = "label7";
            label7.Size = new Size(62, 13);
            label7.TabIndex = 17;
            label7.Text = "Aborted:";
            label7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblInserts
            // 
            lblInserts.AutoSize = true;
            lblInserts.Dock = DockStyle.Fill;
            lblInserts.Location = new Point(15, 22);
            lblInserts.Margin = new Padding(15, 3, 3, 3);
            lblInserts.Name = "lblInserts";
            lblInserts.Size = new Size(62, 13);
            lblInserts.TabIndex = 0;
            lblInserts.Text = "Inserts:";
            lblInserts.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalDml
            // 
            lblTotalDml.AutoEllipsis = true;
            lblTotalDml.AutoSize = true;
            lblTotalDml.Dock = DockStyle.Fill;
            lblTotalDml.Location = new Point(83, 79);
            lblTotalDml.Margin = new Padding(3);
            lblTotalDml.Name = "lblTotalDml";
            lblTotalDml.Size = new Size(42, 13);
            lblTotalDml.TabIndex = 9;
            lblTotalDml.Text = "0";
            lblTotalDml.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUpdates
            // 
            lblUpdates.AutoSize = true;
            lblUpdates.Dock = DockStyle.Fill;
            lblUpdates.Location = new Point(15, 41);
            lblUpdates.Margin = new Padding(15, 3, 3, 3);
            lblUpdates.Name = "lblUpdates";
            lblUpdates.Size = new Size(62, 13);
            lblUpdates.TabIndex = 1;
            lblUpdates.Text = "Updates:";
            lblUpdates.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalDeletes
            // 
            lblTotalDeletes.AutoSize = true;
            lblTotalDeletes.Dock = DockStyle.Fill;
            lblTotalDeletes.Location = new Point(83, 60);
            lblTotalDeletes.Margin = new Padding(3);
            lblTotalDeletes.Name = "lblTotalDeletes";
            lblTotalDeletes.Size = new Size(42, 13);
            lblTotalDeletes.TabIndex = 5;
            lblTotalDeletes.Text = "0";
            lblTotalDeletes.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalUpdates
            // 
            lblTotalUpdates.AutoSize = true;
            lblTotalUpdates.Dock = DockStyle.Fill;
            lblTotalUpdates.Location = new Point(83, 41);
            lblTotalUpdates.Margin = new Padding(3);
            lblTotalUpdates.Name = "lblTotalUpdates";
            lblTotalUpdates.Size = new Size(42, 13);
            lblTotalUpdates.TabIndex = 4;
            lblTotalUpdates.Text = "0";
            lblTotalUpdates.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalInserts
            // 
            lblTotalInserts.AutoSize = true;
            lblTotalInserts.Dock = DockStyle.Fill;
            lblTotalInserts.Location = new Point(83, 22);
            lblTotalInserts.Margin = new Padding(3);
            lblTotalInserts.Name = "lblTotalInserts";
            lblTotalInserts.Size = new Size(42, 13);
            lblTotalInserts.TabIndex = 3;
            lblTotalInserts.Text = "0";
            lblTotalInserts.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDeletes
            // 
            lblDeletes.AutoSize = true;
            lblDeletes.Dock = DockStyle.Fill;
            lblDeletes.Location = new Point(15, 60);
            lblDeletes.Margin = new Padding(15, 3, 3, 3);
            lblDeletes.Name = "lblDeletes";
            lblDeletes.Size = new Size(62, 13);
            lblDeletes.TabIndex = 2;
            lblDeletes.Text = "Deletes:";
            lblDeletes.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalDmlTitle
            // 
            lblTotalDmlTitle.AutoSize = true;
            lblTotalDmlTitle.Dock = DockStyle.Fill;
            lblTotalDmlTitle.Location = new Point(15, 79);
            lblTotalDmlTitle.Margin = new Padding(15, 3, 3, 3);
            lblTotalDmlTitle.Name = "lblTotalDmlTitle";
            lblTotalDmlTitle.Size = new Size(62, 13);
            lblTotalDmlTitle.TabIndex = 8;
            lblTotalDmlTitle.Text = "Total:";
            lblTotalDmlTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            label2.AutoSize = true;
            tlpDml.SetColumnSpan(label2, 2);
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(3, 3);
            label2.Margin = new Padding(3);
            label2.Name = "label2";
            label2.Size = new Size(122, 13);
            label2.TabIndex = 11;
            label2.Text = "Data changes (DML)";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            label1.AutoSize = true;
            tlpDml.SetColumnSpan(label1, 2);
            label1.Dock = DockStyle.Fill;
            label1.Location = new Point(3, 105);
            label1.Margin = new Padding(3, 10, 3, 3);
            label1.Name = "label1";
            label1.Size = new Size(122, 13);
            label1.TabIndex = 10;
            label1.Text = "Schema changes (DDL)";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(15, 124);
            label3.Margin = new Padding(15, 3, 3, 3);
            label3.Name = "label3";
            label3.Size = new Size(62, 13);
            label3.TabIndex = 12;
            label3.Text = "Total:";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalDdl
            // 
            lblTotalDdl.AutoEllipsis = true;
            lblTotalDdl.AutoSize = true;
            lblTotalDdl.Dock = DockStyle.Fill;
            lblTotalDdl.Location = new Point(83, 124);
            lblTotalDdl.Margin = new Padding(3);
            lblTotalDdl.Name = "lblTotalDdl";
            lblTotalDdl.Size = new Size(42, 13);
            lblTotalDdl.TabIndex = 13;
            lblTotalDdl.Text = "0";
            lblTotalDdl.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            label4.AutoSize = true;
            tlpDml.SetColumnSpan(label4, 2);
            label4.Dock = DockStyle.Fill;
            label4.Location = new Point(3, 150);
            label4.Margin = new Padding(3, 10, 3, 3);
            label4.Name = "label4";
            label4.Size = new Size(122, 13);
            label4.TabIndex = 14;
            label4.Text = "Transactions";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(15, 169);
            label5.Margin = new Padding(15, 3, 3, 3);
            label5.Name = "label5";
            label5.Size = new Size(62, 13);
            label5.TabIndex = 15;
            label5.Text = "Commited:";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Location = new Point(15, 188);
            label6.Margin = new Padding(15, 3, 3, 3);
            label6.Name = "label6";
            label6.Size = new Size(62, 13);
            label6.TabIndex = 16;
            label6.Text = "Running:";
            label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalCommited
            // 
            lblTotalCommited.AutoEllipsis = true;
            lblTotalCommited.AutoSize = true;
            lblTotalCommited.Dock = DockStyle.Fill;
            lblTotalCommited.Location = new Point(83, 169);
            lblTotalCommited.Margin = new Padding(3);
            lblTotalCommited.Name = "lblTotalCommited";
            lblTotalCommited.Size = new Size(42, 13);
            lblTotalCommited.TabIndex = 18;
            lblTotalCommited.Text = "0";
            lblTotalCommited.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalRunning
            // 
            lblTotalRunning.AutoEllipsis = true;
            lblTotalRunning.AutoSize = true;
            lblTotalRunning.Dock = DockStyle.Fill;
            lblTotalRunning.Location = new Point(83, 188);
            lblTotalRunning.Margin = new Padding(3);
            lblTotalRunning.Name = "lblTotalRunning";
            lblTotalRunning.Size = new Size(42, 13);
            lblTotalRunning.TabIndex = 19;
            lblTotalRunning.Text = "0";
            lblTotalRunning.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalAborted
            // 
            lblTotalAborted.AutoEllipsis = true;
            lblTotalAborted.AutoSize = true;
            lblTotalAborted.Dock = DockStyle.Fill;
            lblTotalAborted.Location = new Point(83, 207);
            lblTotalAborted.Margin = new Padding(3);
            lblTotalAborted.Name = "lblTotalAborted";
            lblTotalAborted.Size = new Size(42, 13);
            lblTotalAborted.TabIndex = 20;
            lblTotalAborted.Text = "0";
            lblTotalAborted.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblAuditingStatistics
            // 
            lblAuditingStatistics.AutoSize = true;
            tableLayoutPanel5.SetColumnSpan(lblAuditingStatistics, 2);
            lblAuditingStatistics.Dock = DockStyle.Fill;
            lblAuditingStatistics.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblAuditingStatistics.Location = new Point(13, 3);
            lblAuditingStatistics.Margin = new Padding(3);
            lblAuditingStatistics.Name = "lblAuditingStatistics";
            lblAuditingStatistics.Size = new Size(142, 21);
            lblAuditingStatistics.TabIndex = 5;
            lblAuditingStatistics.Text = "Auditing statistics";
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.AutoSize = true;
            tableLayoutPanel4.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 15F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.Controls.Add(tlpFilter, 1, 1);
            tableLayoutPanel4.Controls.Add(lblFilter, 0, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new Point(541, 221);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.Padding = new Padding(10, 0, 0, 0);
            tableLayoutPanel4.RowCount = 3;
            tlpMain.SetRowSpan(tableLayoutPanel4, 2);
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel4.Size = new Size(154, 309);
            tableLayoutPanel4.TabIndex = 13;
            // 
            // tlpFilter
            // 
            tlpFilter.AutoSize = true;
            tlpFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpFilter.ColumnCount = 2;
            tlpFilter.ColumnStyles.Add(new ColumnStyle());
            tlpFilter.ColumnStyles.Add(new ColumnStyle());
            tlpFilter.Controls.Add(lblUnknownUsers, 1, 9);
            tlpFilter.Controls.Add(lblUsers, 1, 8);
            tlpFilter.Controls.Add(lblUnknownTables, 1, 7);
            tlpFilter.Controls.Add(lblSystemTables, 1, 6);
            tlpFilter.Controls.Add(lblUserTables, 1, 5);
            tlpFilter.Controls.Add(lblDdlOperations, 1, 4);
            tlpFilter.Controls.Add(lblDmlOperations, 1, 3);
            tlpFilter.Controls.Add(lblTransactionStates, 1, 2);
            tlpFilter.Controls.Add(lblTransactionDuration, 1, 1);
            tlpFilter.Controls.Add(lblUnknownUsersTitle, 0, 9);
            tlpFilter.Controls.Add(lblSystemTablesTitle, 0, 6);
            tlpFilter.Controls.Add(lblTimeFilterTitle, 0, 0);
            tlpFilter.Controls.Add(lblTransactionDurationTitle, 0, 1);
            tlpFilter.Controls.Add(lblTransactionStatesTitle, 0, 2);
            tlpFilter.Controls.Add(lblDmlOperationsTitle, 0, 3);
            tlpFilter.Controls.Add(lblDdlOperationsTitle, 0, 4);
            tlpFilter.Controls.Add(lblUnknownTablesTitle, 0, 7);
            tlpFilter.Controls.Add(lblUserTablesTitle, 0, 5);
            tlpFilter.Controls.Add(lblUsersTitle, 0, 8);
            tlpFilter.Controls.Add(lblDescriptionTitle, 0, 10);
            tlpFilter.Controls.Add(lblSpidsTitle, 0, 11);
            tlpFilter.Controls.Add(lblTimeRange, 1, 0);
            tlpFilter.Controls.Add(lblDescription, 1, 10);
            tlpFilter.Controls.Add(lblSpids, 1, 11);
            tlpFilter.Dock = DockStyle.Top;
            tlpFilter.Location = new Point(25, 27);
            tlpFilter.Margin = new Padding(0);
            tlpFilter.Name = "tlpFilter";
            tlpFilter.RowCount = 13;
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.RowStyles.Add(new RowStyle());
            tlpFilter.Size = new Size(129, 228);
            tlpFilter.TabIndex = 2;
            // 
            // lblUnknownUsers
            // 
            lblUnknownUsers.AutoEllipsis = true;
            lblUnknownUsers.AutoSize = true;
            lblUnknownUsers.Dock = DockStyle.Fill;
            lblUnknownUsers.Location = new Point(126, 174);
            lblUnknownUsers.Margin = new Padding(3);
            lblUnknownUsers.Name = "lblUnknownUsers";
            lblUnknownUsers.Size = new Size(1, 13);
            lblUnknownUsers.TabIndex = 23;
            lblUnknownUsers.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUsers
            // 
            lblUsers.AutoEllipsis = true;
            lblUsers.AutoSize = true;
            lblUsers.Dock = DockStyle.Fill;
            lblUsers.Location = new Point(126, 155);
            lblUsers.Margin = new Padding(3);
            lblUsers.Name = "lblUsers";
            lblUsers.Size = new Size(1, 13);
            lblUsers.TabIndex = 22;
            lblUsers.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUnknownTables
            // 
            lblUnknownTables.AutoEllipsis = true;
            lblUnknownTables.AutoSize = true;
            lblUnknownTables.Dock = DockStyle.Fill;
            lblUnknownTables.Location = new Point(126, 136);
            lblUnknownTables.Margin = new Padding(3);
            lblUnknownTables.Name = "lblUnknownTables";
            lblUnknownTables.Size = new Size(1, 13);
            lblUnknownTables.TabIndex = 21;
            lblUnknownTables.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSystemTables
            // 
            lblSystemTables.AutoEllipsis = true;
            lblSystemTables.AutoSize = true;
            lblSystemTables.Dock = DockStyle.Fill;
            lblSystemTables.Location = new Point(126, 117);
            lblSystemTables.Margin = new Padding(3);
            lblSystemTables.Name = "lblSystemTables";
            lblSystemTables.Size = new Size(1, 13);
            lblSystemTables.TabIndex = 20;
            lblSystemTables.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUserTables
            // 
            lblUserTables.AutoEllipsis = true;
            lblUserTables.AutoSize = true;
            lblUserTables.Dock = DockStyle.Fill;
            lblUserTables.Location = new Point(126, 98);
            lblUserTables.Margin = new Padding(3);
            lblUserTables.Name = "lblUserTables";
            lblUserTables.Size = new Size(1, 13);
            lblUserTables.TabIndex = 19;
            lblUserTables.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDdlOperations
            // 
            lblDdlOperations.AutoSize = true;
            lblDdlOperations.Dock = DockStyle.Fill;
            lblDdlOperations.Location = new Point(126, 79);
            lblDdlOperations.Margin = new Padding(3);
            lblDdlOperations.Name = "lblDdlOperations";
            lblDdlOperations.Size = new Size(1, 13);
            lblDdlOperations.TabIndex = 18;
            lblDdlOperations.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDmlOperations
            // 
            lblDmlOperations.AutoSize = true;
            lblDmlOperations.Dock = DockStyle.Fill;
            lblDmlOperations.Location = new Point(126, 60);
            lblDmlOperations.Margin = new Padding(3);
            lblDmlOperations.Name = "lblDmlOperations";
            lblDmlOperations.Size = new Size(1, 13);
            lblDmlOperations.TabIndex = 17;
            lblDmlOperations.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTransactionStates
            // 
            lblTransactionStates.AutoSize = true;
            lblTransactionStates.Dock = DockStyle.Fill;
            lblTransactionStates.Location = new Point(126, 41);
            lblTransactionStates.Margin = new Padding(3);
            lblTransactionStates.Name = "lblTransactionStates";
            lblTransactionStates.Size = new Size(1, 13);
            lblTransactionStates.TabIndex = 16;
            lblTransactionStates.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTransactionDuration
            // 
            lblTransactionDuration.AutoSize = true;
            lblTransactionDuration.Dock = DockStyle.Fill;
            lblTransactionDuration.Location = new Point(126, 22);
            lblTransactionDuration.Margin = new Padding(3);
            lblTransactionDuration.Name = "lblTransactionDuration";
            lblTransactionDuration.Size = new Size(1, 13);
            lblTransactionDuration.TabIndex = 15;
            lblTransactionDuration.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUnknownUsersTitle
            // 
            lblUnknownUsersTitle.AutoSize = true;
            lblUnknownUsersTitle.Dock = DockStyle.Fill;
            lblUnknownUsersTitle.Location = new Point(3, 174);
            lblUnknownUsersTitle.Margin = new Padding(3);
            lblUnknownUsersTitle.Name = "lblUnknownUsersTitle";
            lblUnknownUsersTitle.Size = new Size(117, 13);
            lblUnknownUsersTitle.TabIndex = 9;
            lblUnknownUsersTitle.Text = "Unknown users:";
            lblUnknownUsersTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSystemTablesTitle
            // 
            lblSystemTablesTitle.AutoSize = true;
            lblSystemTablesTitle.Dock = DockStyle.Fill;
            lblSystemTablesTitle.Location = new Point(3, 117);
            lblSystemTablesTitle.Margin = new Padding(3);
            lblSystemTablesTitle.Name = "lblSystemTablesTitle";
            lblSystemTablesTitle.Size = new Size(117, 13);
            lblSystemTablesTitle.TabIndex = 6;
            lblSystemTablesTitle.Text = "System tables:";
            lblSystemTablesTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTimeFilterTitle
            // 
            lblTimeFilterTitle.AutoSize = true;
            lblTimeFilterTitle.Dock = DockStyle.Fill;
            lblTimeFilterTitle.Location = new Point(3, 3);
            lblTimeFilterTitle.Margin = new Padding(3);
            lblTimeFilterTitle.Name = "lblTimeFilterTitle";
            lblTimeFilterTitle.Size = new Size(117, 13);
            lblTimeFilterTitle.TabIndex = 0;
            lblTimeFilterTitle.Text = "Time range:";
            lblTimeFilterTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTransactionDurationTitle
            // 
            lblTransactionDurationTitle.AutoSize = true;
            lblTransactionDurationTitle.Dock = DockStyle.Fill;
            lblTransactionDurationTitle.Location = new Point(3, 22);
            lblTransactionDurationTitle.Margin = new Padding(3);
            lblTransactionDurationTitle.Name = "lblTransactionDurationTitle";
            lblTransactionDurationTitle.Size = new Size(117, 13);
            lblTransactionDurationTitle.TabIndex = 1;
            lblTransactionDurationTitle.Text = "Transaction duration:";
            lblTransactionDurationTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTransactionStatesTitle
            // 
            lblTransactionStatesTitle.AutoSize = true;
            lblTransactionStatesTitle.Dock = DockStyle.Fill;
            lblTransactionStatesTitle.Location = new Point(3, 41);
            lblTransactionStatesTitle.Margin = new Padding(3);
            lblTransactionStatesTitle.Name = "lblTransactionStatesTitle";
            lblTransactionStatesTitle.Size = new Size(117, 13);
            lblTransactionStatesTitle.TabIndex = 2;
            lblTransactionStatesTitle.Text = "Transaction states:";
            lblTransactionStatesTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDmlOperationsTitle
            // 
            lblDmlOperationsTitle.AutoSize = true;
            lblDmlOperationsTitle.Dock = DockStyle.Fill;
            lblDmlOperationsTitle.Location = new Point(3, 60);
            lblDmlOperationsTitle.Margin = new Padding(3);
            lblDmlOperationsTitle.Name = "lblDmlOperationsTitle";
            lblDmlOperationsTitle.Size = new Size(117, 13);
            lblDmlOperationsTitle.TabIndex = 3;
            lblDmlOperationsTitle.Text = "DML operations:";
            lblDmlOperationsTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDdlOperationsTitle
            // 
            lblDdlOperationsTitle.AutoSize = true;
            lblDdlOperationsTitle.Dock = DockStyle.Fill;
            lblDdlOperationsTitle.Location = new Point(3, 79);
            lblDdlOperationsTitle.Margin = new Padding(3);
            lblDdlOperationsTitle.Name = "lblDdlOperationsTitle";
            lblDdlOperationsTitle.Size = new Size(117, 13);
            lblDdlOperationsTitle.TabIndex = 4;
            lblDdlOperationsTitle.Text = "DDL operations:";
            lblDdlOperationsTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUnknownTablesTitle
            // 
            lblUnknownTablesTitle.AutoSize = true;
            lblUnknownTablesTitle.Dock = DockStyle.Fill;
            lblUnknownTablesTitle.Location = new Point(3, 136);
            lblUnknownTablesTitle.Margin = new Padding(3);
            lblUnknownTablesTitle.Name = "lblUnknownTablesTitle";
            lblUnknownTablesTitle.Size = new Size(117, 13);
            lblUnknownTablesTitle.TabIndex = 5;
            lblUnknownTablesTitle.Text = "Unknown tables:";
            lblUnknownTablesTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUserTablesTitle
            // 
            lblUserTablesTitle.AutoSize = true;
            lblUserTablesTitle.Dock = DockStyle.Fill;
            lblUserTablesTitle.Location = new Point(3, 98);
            lblUserTablesTitle.Margin = new Padding(3);
            lblUserTablesTitle.Name = "lblUserTablesTitle";
            lblUserTablesTitle.Size = new Size(117, 13);
            lblUserTablesTitle.TabIndex = 8;
            lblUserTablesTitle.Text = "User tables:";
            lblUserTablesTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblUsersTitle
            // 
            lblUsersTitle.AutoSize = true;
            lblUsersTitle.Dock = DockStyle.Fill;
            lblUsersTitle.Location = new Point(3, 155);
            lblUsersTitle.Margin = new Padding(3);
            lblUsersTitle.Name = "lblUsersTitle";
            lblUsersTitle.Size = new Size(117, 13);
            lblUsersTitle.TabIndex = 8;
            lblUsersTitle.Text = "Users:";
            lblUsersTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDescriptionTitle
            // 
            lblDescriptionTitle.AutoSize = true;
            lblDescriptionTitle.Dock = DockStyle.Fill;
            lblDescriptionTitle.Location = new Point(3, 193);
            lblDescriptionTitle.Margin = new Padding(3);
            lblDescriptionTitle.Name = "lblDescriptionTitle";
            lblDescriptionTitle.Size = new Size(117, 13);
            lblDescriptionTitle.TabIndex = 10;
            lblDescriptionTitle.Text = "Descriptions:";
            lblDescriptionTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSpidsTitle
            // 
            lblSpidsTitle.AutoSize = true;
            lblSpidsTitle.Dock = DockStyle.Fill;
            lblSpidsTitle.Location = new Point(3, 212);
            lblSpidsTitle.Margin = new Padding(3);
            lblSpidsTitle.Name = "lblSpidsTitle";
            lblSpidsTitle.Size = new Size(117, 13);
            lblSpidsTitle.TabIndex = 11;
            lblSpidsTitle.Text = "Spids:";
            lblSpidsTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTimeRange
            // 
            lblTimeRange.AutoSize = true;
            lblTimeRange.Dock = DockStyle.Fill;
            lblTimeRange.Location = new Point(126, 3);
            lblTimeRange.Margin = new Padding(3);
            lblTimeRange.Name = "lblTimeRange";
            lblTimeRange.Size = new Size(1, 13);
            lblTimeRange.TabIndex = 14;
            lblTimeRange.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDescription
            // 
            lblDescription.AutoEllipsis = true;
            lblDescription.AutoSize = true;
            lblDescription.Dock = DockStyle.Fill;
            lblDescription.Location = new Point(126, 193);
            lblDescription.Margin = new Padding(3);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(1, 13);
            lblDescription.TabIndex = 24;
            lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblSpids
            // 
            lblSpids.AutoEllipsis = true;
            lblSpids.AutoSize = true;
            lblSpids.Dock = DockStyle.Fill;
            lblSpids.Location = new Point(126, 212);
            lblSpids.Margin = new Padding(3);
            lblSpids.Name = "lblSpids";
            lblSpids.Size = new Size(1, 13);
            lblSpids.TabIndex = 25;
            lblSpids.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFilter
            // 
            lblFilter.AutoSize = true;
            tableLayoutPanel4.SetColumnSpan(lblFilter, 2);
            lblFilter.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblFilter.Location = new Point(13, 3);
            lblFilter.Margin = new Padding(3);
            lblFilter.Name = "lblFilter";
            lblFilter.Size = new Size(45, 21);
            lblFilter.TabIndex = 5;
            lblFilter.Text = "Filter";
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel3.ColumnCount = 3;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tableLayoutPanel3.Controls.Add(txtCommandLine, 1, 1);
            tableLayoutPanel3.Controls.Add(lblCommandLine, 0, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(31, 397);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 3;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new Size(504, 133);
            tableLayoutPanel3.TabIndex = 13;
            // 
            // txtCommandLine
            // 
            txtCommandLine.DataBindings.Add(new Binding("Text", bindingSource1, "Summary", true, DataSourceUpdateMode.Never));
            txtCommandLine.Dock = DockStyle.Fill;
            txtCommandLine.Location = new Point(23, 30);
            txtCommandLine.Multiline = true;
            txtCommandLine.Name = "txtCommandLine";
            txtCommandLine.ReadOnly = true;
            txtCommandLine.Size = new Size(468, 100);
            txtCommandLine.TabIndex = 1;
            // 
            // lblCommandLine
            // 
            lblCommandLine.AutoSize = true;
            tableLayoutPanel3.SetColumnSpan(lblCommandLine, 2);
            lblCommandLine.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblCommandLine.Location = new Point(3, 3);
            lblCommandLine.Margin = new Padding(3);
            lblCommandLine.Name = "lblCommandLine";
            lblCommandLine.Size = new Size(116, 21);
            lblCommandLine.TabIndex = 5;
            lblCommandLine.Text = "Command Line";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(tlpConnection, 1, 1);
            tableLayoutPanel2.Controls.Add(lblDataSources, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(31, 221);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Size = new Size(504, 170);
            tableLayoutPanel2.TabIndex = 14;
            // 
            // tlpConnection
            // 
            tlpConnection.AutoSize = true;
            tlpConnection.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpConnection.ColumnCount = 3;
            tlpConnection.ColumnStyles.Add(new ColumnStyle());
            tlpConnection.ColumnStyles.Add(new ColumnStyle());
            tlpConnection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpConnection.Controls.Add(pictureBox3, 0, 2);
            tlpConnection.Controls.Add(lblServer, 2, 0);
            tlpConnection.Controls.Add(lblServerTitle, 1, 0);
            tlpConnection.Controls.Add(pictureBox1, 0, 0);
            tlpConnection.Controls.Add(lblDatasourcesTitle, 1, 2);
            tlpConnection.Controls.Add(lbDatasources, 2, 2);
            tlpConnection.Controls.Add(pictureBox2, 0, 1);
            tlpConnection.Controls.Add(lblDatabaseTitle, 1, 1);
            tlpConnection.Controls.Add(lblDatabase, 2, 1);
            tlpConnection.Dock = DockStyle.Fill;
            tlpConnection.Location = new Point(20, 27);
            tlpConnection.Margin = new Padding(0);
            tlpConnection.Name = "tlpConnection";
            tlpConnection.RowCount = 3;
            tlpConnection.RowStyles.Add(new RowStyle());
            tlpConnection.RowStyles.Add(new RowStyle());
            tlpConnection.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpConnection.Size = new Size(484, 143);
            tlpConnection.TabIndex = 9;
            // 
            // pictureBox3
            // 
            pictureBox3.Dock = DockStyle.Fill;
            pictureBox3.Image = Properties.Resources.Log_File_small;
            pictureBox3.Location = new Point(3, 47);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(16, 93);
            pictureBox3.TabIndex = 8;
            pictureBox3.TabStop = false;
            // 
            // lblServer
            // 
            lblServer.AutoSize = true;
            lblServer.Dock = DockStyle.Fill;
            lblServer.Location = new Point(104, 0);
            lblServer.Name = "lblServer";
            lblServer.Size = new Size(377, 22);
            lblServer.TabIndex = 1;
            lblServer.Text = "servername";
            lblServer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblServerTitle
            // 
            lblServerTitle.AutoSize = true;
            lblServerTitle.BackColor = Color.White;
            lblServerTitle.Dock = DockStyle.Fill;
            lblServerTitle.ImageAlign = ContentAlignment.MiddleLeft;
            lblServerTitle.Location = new Point(25, 0);
            lblServerTitle.Name = "lblServerTitle";
            lblServerTitle.Size = new Size(73, 22);
            lblServerTitle.TabIndex = 0;
            lblServerTitle.Text = "Server:";
            lblServerTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Image = Properties.Resources.Server_small;
            pictureBox1.Location = new Point(3, 3);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(16, 16);
            pictureBox1.TabIndex = 2;
            pictureBox1.TabStop = false;
            // 
            // lblDatasourcesTitle
            // 
            lblDatasourcesTitle.AutoSize = true;
            lblDatasourcesTitle.Dock = DockStyle.Fill;
            lblDatasourcesTitle.Location = new Point(25, 47);
            lblDatasourcesTitle.Margin = new Padding(3);
            lblDatasourcesTitle.Name = "lblDatasourcesTitle";
            lblDatasourcesTitle.Size = new Size(73, 93);
            lblDatasourcesTitle.TabIndex = 6;
            lblDatasourcesTitle.Text = "Datasources:";
            lblDatasourcesTitle.TextAlign = ContentAlignment.TopRight;
            // 
            // lbDatasources
            // 
            lbDatasources.BorderStyle = BorderStyle.None;
            lbDatasources.Dock = DockStyle.Fill;
            lbDatasources.ForeColor = Color.FromArgb(68, 68, 68);
            lbDatasources.FormattingEnabled = true;
            lbDatasources.Location = new Point(104, 47);
            lbDatasources.Name = "lbDatasources";
            lbDatasources.SelectionMode = SelectionMode.None;
            lbDatasources.Size = new Size(377, 93);
            lbDatasources.TabIndex = 7;
            // 
            // pictureBox2
            // 
            pictureBox2.Dock = DockStyle.Fill;
            pictureBox2.Image = Properties.Resources.Database_small;
            pictureBox2.Location = new Point(3, 25);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(16, 16);
            pictureBox2.TabIndex = 3;
            pictureBox2.TabStop = false;
            // 
            // lblDatabaseTitle
            // 
            lblDatabaseTitle.AutoSize = true;
            lblDatabaseTitle.BackColor = Color.White;
            lblDatabaseTitle.Dock = DockStyle.Fill;
            lblDatabaseTitle.ImageAlign = ContentAlignment.MiddleLeft;
            lblDatabaseTitle.Location = new Point(25, 22);
            lblDatabaseTitle.Name = "lblDatabaseTitle";
            lblDatabaseTitle.Size = new Size(73, 22);
            lblDatabaseTitle.TabIndex = 4;
            lblDatabaseTitle.Text = "Database:";
            lblDatabaseTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDatabase
            // 
            lblDatabase.AutoSize = true;
            lblDatabase.Dock = DockStyle.Fill;
            lblDatabase.Location = new Point(104, 22);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new Size(377, 22);
            lblDatabase.TabIndex = 5;
            lblDatabase.Text = "database";
            lblDatabase.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDataSources
            // 
            lblDataSources.AutoSize = true;
            tableLayoutPanel2.SetColumnSpan(lblDataSources, 2);
            lblDataSources.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblDataSources.Location = new Point(3, 3);
            lblDataSources.Margin = new Padding(3);
            lblDataSources.Name = "lblDataSources";
            lblDataSources.Size = new Size(101, 21);
            lblDataSources.TabIndex = 5;
            lblDataSources.Text = "Data Sources";
            // 
            // pnlMain
            // 
            pnlMain.Controls.Add(tlpMain);
            pnlMain.Controls.Add(tlpTrial);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(890, 623);
            pnlMain.TabIndex = 11;
            pnlMain.Visible = false;
            // 
            // lblLoading
            // 
            lblLoading.Dock = DockStyle.Fill;
            lblLoading.Location = new Point(0, 0);
            lblLoading.Name = "lblLoading";
            lblLoading.Size = new Size(890, 623);
            lblLoading.TabIndex = 12;
            lblLoading.Text = "Loading...";
            lblLoading.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pcProgress
            // 
            pcProgress.AutoSize = true;
            pcProgress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pcProgress.BackColor = Color.White;
            pcProgress.CancelButtonVisible = true;
            pcProgress.Dock = DockStyle.Fill;
            pcProgress.Location = new Point(0, 66);
            pcProgress.Margin = new Padding(0);
            pcProgress.Name = "pcProgress";
            pcProgress.Size = new Size(828, 86);
            pcProgress.TabIndex = 0;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(ProcessToFileViewModel);
            // 
            // AxProcessToFile
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.White;
            Controls.Add(pnlMain);
            Controls.Add(lblLoading);
            Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            Name = "AxProcessToFile";
            Size = new Size(890, 623);
            tlpTrial.ResumeLayout(false);
            tlpTrial.PerformLayout();
            ((ISupportInitialize)pbTrial).EndInit();
            tlpHeader.ResumeLayout(false);
            tlpHeader.PerformLayout();
            ((ISupportInitialize)pbExport).EndInit();
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            tlpProgressMain.ResumeLayout(false);
            tlpProgressMain.PerformLayout();
            tlpSuccess.ResumeLayout(false);
            tlpSuccess.PerformLayout();
            ((ISupportInitialize)pbResult).EndInit();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel5.PerformLayout();
            tlpDml.ResumeLayout(false);
            tlpDml.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            tlpFilter.ResumeLayout(false);
            tlpFilter.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tlpConnection.ResumeLayout(false);
            tlpConnection.PerformLayout();
            ((ISupportInitialize)pictureBox3).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)pictureBox2).EndInit();
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            ((ISupportInitialize)bindingSource1).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region properties

        /// <summary>
        /// Statistics of the current process
        /// </summary>
        public AuditingFilter.Statistics Statistics
        {
            get
            {
                // This returns null until Process has created a view model, and again after the
                // control is disposed.
                if (m_process != null)
                {
                    return m_process.Statistics;
                }
                return null;
            }
        }

        #endregion

        #region IProgressInfo2 members

        /// <summary>
        /// Cancel current job
        /// </summary>
        public void CancelWork()
        {
            // The explicit cast below throws InvalidCastException if the engine's user interface
            // object is of another type; it never yields null here, because the outer check
            // already excludes null.
            if (Engine.UserInterfaceObject != null)
            {
                // The engine's user interface object is cast to ProgressConsumer. Setting its
                // cancel flag is how a cancel request reaches the running job.
                ProgressConsumer sci = (ProgressConsumer)Engine.UserInterfaceObject;
                if (sci != null)
                {
                    sci.SetCancel(true);
                }
            }
        }

        /// <summary>
        /// Clear output
        /// </summary>
        public void Clear()
        {
            // Only the command line box is emptied; it is refilled by the next Summary change from
            // the view model.
            txtCommandLine.Clear();
        }

        /// <summary>
        /// Sets initial steps for progress bar
        /// </summary>
        /// <returns></returns>
        public string[] InitializeSteps()
        {
            // Worked example: a project with HTML export yields four step names, and any other
            // project yields the first three.
            List<string> steps = new List<string>();
            steps.Add("Opening Log Sources");
            steps.Add("Reading Log Sources");
            steps.Add("Filtering Log Sources");
            // The step list must match the steps the progress controller reports. HTML output adds
            // a fourth step for building the document.
            if (m_process.Project.HasHtmlExport)
            {
                steps.Add("Creating HTML Document");
            }
            
            return steps.ToArray();
        }

        /// <summary>
        /// Executes LogReader with given job
        /// </summary>
        /// <param name="logProject"></param>
        public void Process(LogProject logProject)
        {
            // Clearing before the new view model is created keeps the previous run's summary from
            // lingering in the box.
            Clear();
            // Must come before the trial flag and SetInfo, since both read m_process.
            PrepareProcess(logProject);

            //trial
            tlpTrial.Visible = m_process.IsTrial;

            SetInfo();
            // If the licence check fails the method returns here, so the loading label stays
            // visible and no progress run starts. SetInfo has already filled in the labels by
            // then.
            if (!ServerComponentsManager.LicenceCheck(logProject.ProjectDatabase, Parent.Handle.ToInt32(), false))
            {
                // The window handle comes from Parent, so the control must already be placed in a
                // container when Process runs, or this line throws before any progress starts.
                return;
            }
            // The main panel replaces the loading label only after the licence check passes.
            pnlMain.Visible = true;
            lblLoading.Visible = false;

            // Passing this registers the control as the IProgressInfo2 target whose StartWork,
            // InitializeSteps and CancelWork the controller calls.
            pcProgress.Initialize(Properties.GuiStrings.ProcessingLogs, this, true);

            // The update and finish handlers are attached on every call to Process.
            pcProgress.OnUpdateNeeded += new ProgressController.UpdateNeededDelegate(pcProgress_OnUpdateNeeded);
            pcProgress.OnFinish += new ProgressController.FinishDelegate(pcProgress_OnFinish);

            // The export itself runs through StartWork, which the progress controller calls
            // through IProgressInfo2.
            pcProgress.RunLongOperation();
        }

        /// <summary>
        /// Start processing logs
        /// </summary>
        public void StartWork()
        {
            // JobCanceledException ends the run quietly and tells the view model to cancel. Any
            // other exception propagates to the caller of StartWork.
            try
            {
                //progress
                if (Engine.UserInterfaceObject != null)
                {
                    // Same cast as in CancelWork: a user interface object of another type raises
                    // InvalidCastException here, and only JobCanceledException is caught below.
                    ProgressConsumer sci = (ProgressConsumer)Engine.UserInterfaceObject;
                    if (sci != null)
                    {
                        sci.InitializeProgress();
                        // The engine's progress consumer is reset and pointed at this control's
                        // progress controller before the export starts, so its reports reach this
                        // screen.
                        sci.SetDestination(pcProgress);
                    }
                }

                //export
                if (m_process != null)
                {
                    // The first progress step is opened before Start, so the engine initialization
                    // message shows while the view model starts up.
                    pcProgress.StartStep(Properties.GuiStrings.ProgressMessageInitializeEngine);
                    m_process.Start(false);
                }
            }
            catch (JobCanceledException)
            {
                // The null check matters because the cancel may arrive before a view model exists
                // or after it has been disposed.
                if (m_process != null)
                {
                    m_process.Cancel();
                }
            }
        }
        #endregion

        #region protected members

        /// <summary>
        /// Override Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The view model is disposed only on an explicit dispose with a designer container.
            // The forced collection then runs right after the process is released.
            if (disposing && (components != null))
            {
                // Disposing the container also disposes bindingSource1, which was created with it,
                // before the view model it points at is released.
                components.Dispose();
                DisposeProcess();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            // The base call runs in every case, including when disposing is false or no container
            // exists.
            base.Dispose(disposing);
        }
        #endregion

        #region private members

        /// <summary>
        /// Create process and bind
        /// </summary>
        /// <param name="logProject"></param>
        private void PrepareProcess(LogProject logProject)
        {
            // Any view model from an earlier run is disposed before a new one replaces it, so each
            // call to Process works with exactly one live view model.
            DisposeProcess();

            //create
            m_process = new ProcessToFileViewModel(logProject);

            //bind
            m_process.PropertyChanged += new PropertyChangedEventHandler(m_process_PropertyChanged);
            // Rebinding the binding source points the Summary binding at the new view model
            // instead of the designer's type placeholder.
            bindingSource1.DataSource = m_process;
        }

        /// <summary>
        /// Invoke is synchronous, so the worker thread that raised the change waits until the UI
        /// thread has finished handling it.
        /// </summary>
        private void m_process_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Property changes may be raised on the worker thread that runs the export. They
                // are marshalled to the UI thread before any control is touched, and the handler
                // then runs again there.
                this.Invoke(new PropertyChangedEventHandler(m_process_PropertyChanged), sender, e);
                return;
            }

            // Every other property name is ignored; statistics reach the screen through
            // pcProgress_OnUpdateNeeded instead.
            switch(e.PropertyName)
            {
                // Only Summary is handled. It feeds the command line box, which is also data-bound
                // with DataSourceUpdateMode.Never, so the box is never written back to the view
                // model.
                case "Summary":
                    txtCommandLine.Text = m_process.Summary;
                    // Refresh repaints the box at once, so the summary shows even while the UI
                    // thread is busy with progress updates.
                    txtCommandLine.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Disposes process
        /// </summary>
        private void DisposeProcess()
        {
            // Nulling the field after disposal makes a second call do nothing and makes the
            // Statistics property return null.
            if (m_process != null)
            {
                m_process.Dispose();
                m_process = null;
            }
        }

        /// <summary>
        /// Fills the static labels once per Process call from the new view model; the statistics
        /// counters are left to the progress updates.
        /// </summary>
        private void SetInfo()
        {
            //Header             
            ExportType exportType = m_process.Project.Outputs[0];
            // Only the first output decides the header; an output of any type not listed keeps the
            // designer text "Export" and no image.
            if (exportType is ExportTypeUndo)
            {
                pbExport.Image = Properties.Resources.CreateUndo_Script;
                lblHeader.Text = "Exporting undo script";
            }
            else if (exportType is ExportTypeRedo)
            {
                pbExport.Image = Properties.Resources.CreateRedo_Script;
                lblHeader.Text = "Exporting redo script";
            }
            else if (exportType is ExportTypeXml)
            {
                pbExport.Image = Properties.Resources.Export_XML;
                lblHeader.Text = "Exporting data to XML";
            }
            else if (exportType is ExportTypeHtml)
            {
                pbExport.Image = Properties.Resources.Export_HTML;
                lblHeader.Text = "Exporting data to HTML";
            }
            else if (exportType is ExportTypeCsv)
            {
                pbExport.Image = Properties.Resources.Export_CSV;
                lblHeader.Text = "Exporting data to CSV";
            }
            else if (exportType is ExportTypeSql)
            {
                pbExport.Image = Properties.Resources.ExportToSQL_Script;
                lblHeader.Text = "Exporting data to SQL script";
            }
            else if (exportType is ExportTypeBulk)
            {
                pbExport.Image = Properties.Resources.ExportToSQL_Bulk;
                lblHeader.Text = "Exporting data to SQL bulk files";
            }

            //Connection info
            lblServer.Text = m_process.Project.ProjectDatabase.Properties.server;
            // Server and database are taken from the project database properties, not from the log
            // sources.
            lblDatabase.Text = m_process.Project.ProjectDatabase.Properties.database;

            //Datasources
            if (m_process.Project.Sources == null)
            {
                // A project with no source list is shown as reading the online transaction log
                // alone.
                lbDatasources.Items.Add(Properties.GuiStrings.OnlineTransactionLog);
            }
            else
            {
                foreach (SelectedItem<SourceProperties> source in m_process.Project.Sources)
                {
                    // Sources that are not selected are skipped entirely and never shown.
                    if (source.Selected)
                    {
                        // Online log sources are listed by a fixed resource string rather than a
                        // file name.
                        if (source.Item.Type == ESourceType.ST_ONLINE_TRANSACTION_LOG)
                        {
                            lbDatasources.Items.Add(Properties.GuiStrings.OnlineTransactionLog);
                        }
                        else if (source.Item.BackupSetPositions != null && source.Item.BackupSetPositions.Count > 1)
                        {
                            // Only files with more than one backup set position get a position
                            // list; a single position falls through to the plain file name branch.
                            string poss = string.Empty;
                            foreach (uint pos in source.Item.BackupSetPositions)
                            {
                                // The first position starts the list and each later one is
                                // appended after a comma, so there is no leading or trailing
                                // separator.
                                if (String.IsNullOrEmpty(poss))
                                {
                                    poss = pos.ToString();
                                }
                                else
                                {
                                    poss = string.Format("{0}, {1}", poss, pos);
                                }
                            }
                            // Worked example: positions 1, 3 and 4 for file backup.bak give the
                            // entry "backup.bak (1, 3, 4)".
                            string dsrc = string.Format("{0} ({1})", source.Item.FileName, poss);
                            lbDatasources.Items.Add(dsrc);
                        }
                        else
                        {
                            lbDatasources.Items.Add(source.Item.FileName);
                        }
                    }
                }
            }
            
            //Filters
            lblTimeRange.Text = m_process.FilterStateTimeRange;
            // Each filter label shows a ready-made description string from the view model, one per
            // filter row in the designer layout.
            lblTransactionDuration.Text = m_process.FilterStateTransactionDuration;
            lblTransactionStates.Text = m_process.FilterStateTransactionStates;
            lblDmlOperations.Text = m_process.FilterStateDmlOperations;
            lblDdlOperations.Text = m_process.FilterStateDdlOperations;
            lblUserTables.Text = m_process.FilterStateUserTables;
            lblSystemTables.Text = m_process.FilterStateSystemTables;
            lblUnknownTables.Text = m_process.FilterStateUnknownTables;
            lblUsers.Text = m_process.FilterStateUsers;
            lblUnknownUsers.Text = m_process.FilterStateUnknownUsers;
            lblDescription.Text = m_process.FilterStateDescriptions;
            lblSpids.Text = m_process.FilterStateSpids;
        }

        #region link clicked events

        /// <summary>
        /// m_process is read here, and the links become visible only in pcProgress_OnFinish, after
        /// a view model exists.
        /// </summary>
        private void llblFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The file is opened through its shell association. If that fails, for example
                // because no program is registered for the file type, the containing folder is
                // opened instead.
                System.Diagnostics.Process.Start(m_process.OutputFileName);
            }
            catch
            {
                //try folder in case of file type not registered
                llblFolder_LinkClicked(sender, e);
            }
        }

        /// <summary>
        /// Any failure here is swallowed, so a click on the folder link that cannot open it does
        /// nothing.
        /// </summary>
        private void llblFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(m_process.OutputFileName));
            }
            catch
            { }
        }
        #endregion

        /// <summary>
        /// Runs when the progress controller finishes, whether the export completed or was
        /// cancelled.
        /// </summary>
        private void pcProgress_OnFinish(bool success)
        {
            // A false result is shown as cancelled. The file and folder links are shown either
            // way.
            if (success)
            {
                lblResult.Text = Properties.GuiStrings.ExportFinishedSuccessfully;
                pbResult.Image = Properties.Resources.CheckOut_small;
            }
            else
            {
                lblResult.Text = Properties.GuiStrings.ExportCanceled;
                pbResult.Image = Properties.Resources.Warning_small;
            }
            // The title texts come from resources, replacing the designer placeholders.
            lblFileTitle.Text = Properties.GuiStrings.OpenFile;
            lblFolderTitle.Text = Properties.GuiStrings.OpenFolder; 

            // The link labels show the file name and the directory taken from the same output path
            // that the click handlers open.
            string fn = m_process.OutputFileName;
            // Worked example: an output path C:\out\data.csv shows "data.csv" on the file link and
            // "C:\out" on the folder link.
            llblFile.Text = System.IO.Path.GetFileName(fn);
            llblFolder.Text = System.IO.Path.GetDirectoryName(fn);

            // The progress controller is swapped for the result panel, so only one of the two is
            // visible after a run.
            pcProgress.Visible = false;
            tlpSuccess.Visible = true;

            // Controls on the main window are enabled again only when the first open form is a
            // MainForm.
            MainForm mf = System.Windows.Forms.Application.OpenForms[0] as MainForm;
            if (mf != null)
            {
                mf.EnableControlsOnAuditingFinnished();
            }
        }

        /// <summary>
        /// Reads AuditingStatistics, not the Statistics property exposed publicly, and is skipped
        /// once the view model is gone.
        /// </summary>
        private void pcProgress_OnUpdateNeeded()
        {
            if (m_process != null)
            {
                // These counts are read from the view model's live auditing statistics on each
                // progress update. Each total shows only operations and transactions that passed
                // the filter.
                AuditingFilter.Statistics stats = m_process.AuditingStatistics;
                // Each label shows a counter directly from the statistics object; the DML total is
                // read from its own counter, not summed from the three labels above it.
                lblTotalInserts.Text = stats.m_dmlInsertsPassed.ToString();
                lblTotalDeletes.Text = stats.m_dmlDeletesPassed.ToString();
                lblTotalUpdates.Text = stats.m_dmlUpdatesPassed.ToString();
                lblTotalDml.Text = stats.m_dmlOperationsPassed.ToString();

                lblTotalDdl.Text = stats.m_ddlOperationsPassed.ToString();
                
                // Committed, running and aborted counts are likewise read from separate
                // passed-transaction counters on the same statistics object.
                lblTotalCommited.Text = stats.m_committedTransactionsPassed.ToString();
                lblTotalRunning.Text = stats.m_runningTransactionsPassed.ToString();
                lblTotalAborted.Text = stats.m_abortedTransactionsPassed.ToString();
            }
        }
        #endregion
    }
}
