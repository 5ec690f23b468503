/*
 * Hosts a virtual log grid whose rows are pulled on demand from Model.DataManager, together with
 * three panels docked above it for filter status, reading progress and a trial notice.
 * ControlInitialize must run first: it connects the context menu, removes columns the project did
 * not select and subscribes to the grid filter and data manager events that drive refreshes.
 * Commands from the toolbar and context menu come in through commandManager_CommandClick and go to
 * selection, checking, find, print, clipboard, export and undo/redo script methods. Exports and
 * scripts map checked or selected grid positions to sequence numbers in GetSequenceNumbers order,
 * then hand them with an exporter to the model and AuditProgress. Filtering moves through the
 * FilterInfoState values, and ExecuteFiltering runs asynchronously while sharing the
 * cancelFiltering flag with the link handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using EvnoRoCore;
using SelsaRen.Log.Gui.Classes.VirtualData;
using LocalAuditorForLogClient;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using CommandType = Janus.Windows.UI.CommandBars.CommandType;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Log.Exports;
using SelsaRen.Common.Logging;
using SelsaRen.Log.Gui.Forms;
using SelsaRen.Common.Util;
using System.ComponentModel.Design;
using System.Threading;
using System.Globalization;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Metro;

namespace SelsaRen.Log.Gui.Controls.Project
{
    /// <summary>
    /// This class replaces the Log Explorer grid with custom grid engine. It holds visualization, fast 
    /// scrolling, viewing data that actually resides on disk and preparing data sets for export.
    /// </summary>
    public class AxMainGrid : AxBaseProjectControl, IProgressUpdate
    {
        /// <summary>
        /// Row count above which ShowFind may show a warning before it opens the find form. The
        /// comparison is strict, so exactly 100000 rows gives no warning.
        /// </summary>
        private const int _limitFindWarningMessage = 100000;

        /// <summary>
        /// AuditExport appends these extensions to the chosen file name when it does not already
        /// end with them. Bulk export has no extension of its own and keeps the .sql default.
        /// </summary>
        private const string _csvExtension = ".csv";
        private const string _htmlExtension = ".html";
        private const string _sqlExtension = ".sql";
        private const string _xmlExtension = ".xml";

        /// <summary>
        /// Designer container. Dispose detaches the model event handlers only when this is
        /// non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Virtual grid whose SelectedRows and CheckedRows are keyed by row position in the current
        /// result. GetCheckedIndexes, GetSelectedIndices and CreateGridFromOptimizedGridColumns
        /// treat position i as the i-th item of DataManager.GetSequenceNumbers.
        /// </summary>
        private AxOptimizedGrid axOptimizedGrid;
        /// <summary>
        /// Its icon, text and links are set only through SetFilterState.
        /// </summary>
        private TableLayoutPanel tlpFilterInfo;
        private PictureBox pbFilterInfo;
        private LinkLabel llbFilterInfo;
        private Label lblFilterProgress;
        /// <summary>
        /// Besides showing progress, its Visible value is read by Export and CreateUndoRedoScript
        /// as the sign that reading is still in progress, so they ask the user to stop auditing
        /// first. FinishStep hides it.
        /// </summary>
        private TableLayoutPanel tlpProgress;
        private Button btnStop;
        private Janus.Windows.EditControls.UIProgressBar pgFilteringProgress;
        /// <summary>
        /// Shown by ControlInitialize only when the model reports a trial.
        /// </summary>
        private TableLayoutPanel tlpTrial;
        private PictureBox pbTrial;
        private Label lblTrial;
        /// <summary>
        /// Fields with a numeric suffix are placements of a command key inside menus and sub-menus.
        /// commandManager_CommandClick compares e.Command only with the cmd-prefixed fields
        /// registered in commandManager.Commands.
        /// </summary>
        private UICommand CopyToClipboard;
        private UICommand Separator8;
        private UICommand CreateRedoScript1;
        private UICommand CreateUndoScript1;
        private UICommand Separator7;
        private UICommand ExportCheckedMain1;
        private UICommand Separator6;
        private UICommand menuGrid;
        private UICommand Separator4;
        private UICommand UncheckSelected1;
        private UICommand CheckSelected1;
        private UICommand UncheckAll1;
        private UICommand CheckAll1;
        private UICommand Separator5;
        private UICommand SelectTransaction1;
        private UICommand SelectAllRows1;
        private UICommand Separator2;
        private UICommand Find1;
        private UICommand Refresh1;
        private UIContextMenu contextMenu;
        private UICommandManager commandManager;
        private UIRebar BottomRebar1;
        /// <summary>
        /// Commands registered with commandManager. Their keys, shortcuts (F5, Ctrl+A, Ctrl+T,
        /// Ctrl+F, Ctrl+R) and images are set in InitializeComponent and LoadIcons.
        /// </summary>
        private UICommand cmdRefresh;
        private UICommand cmdSelectAllRows;
        private UICommand cmdCheckAll;
        private UICommand cmdUncheckAll;
        private UICommand cmdCheckSelected;
        private UICommand cmdUncheckSelected;
        private UICommand cmdSelectTransaction;
        private UICommand cmdExportCheckedMain;
        private UICommand ExportCheckedCSV1;
        private UICommand ExportCheckedHTML1;
        private UICommand ExportCheckedSQL1;
        private UICommand ExportCheckedXML1;
        private UICommand ExportCheckedBulk1;
        private UICommand cmdExportCheckedXML;
        private UICommand cmdExportCheckedSQL;
        private UICommand cmdExportCheckedCSV;
        private UICommand cmdCreateUndoScript;
        private UICommand cmdCreateRedoScript;
        private UICommand mnuGrid;
        private UICommand cmdFind;
        private UICommand cmdSelectColumns;
        private UICommand cmdAutoResize;
        private UICommand cmdFindOperation;
        private UICommand cmdCopyToClipboard;
        private UICommand cmdExportCheckedHTML;
        private UICommand cmdExportCheckedBulk;
        private UIRebar TopRebar1;
        private UIRebar LeftRebar1;
        private UIRebar RightRebar1;
        private UICommand SelectColumns1;
        private UICommand Separator13;
        private UICommand AutoResize1;
        private UICommand Refresh2;
        private UICommand Separator1;
        private UICommand SelectAllRows2;
        private UICommand SelectTransaction2;
        private UICommand Separator3;
        private UICommand CheckAll2;
        private UICommand UncheckAll2;
        private UICommand CheckSelected2;
        private UICommand UncheckSelected2;
        private UICommand Separator9;
        private UICommand menuGrid2;
        private UICommand Separator10;
        private UICommand ExportCheckedMain2;
        private UICommand Separator11;
        private UICommand CreateUndoScript2;
        private UICommand CreateRedoScript2;
        private UICommand Separator12;
        private UICommand CopyToClipboard1;
        private UICommand Find2;
        private UICommand cmdPrint;
        private UICommand cmdPrintPreview;
        private UICommand Separator14;
        private UICommand Print1;
        private UICommand PrintPreview1;

        /// <summary>
        /// Dispose the instance
        /// </summary>
        /// <param name="disposing">A value inidicating wheteher to disposing the instance</param>
        protected override void Dispose(bool disposing)
        {
            // Model event handlers are detached here so the data manager and grid filter stop
            // calling into a control that is being disposed.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    Model.DataManager.RequestRow -= DataManager_RequestRow;
                    Model.Project.GridFilter.FilterClearing -= new EventHandler<EventArgs>(GridFilter_FilterClearing);
                    Model.Project.GridFilter.FilterCleared -= new EventHandler<EventArgs>(GridFilter_FilterCleared);
                    // _disposed goes from 0 to 1. DataManager_RequestRow checks for exactly 1 so
                    // it can drop callbacks that were queued with BeginInvoke before disposal.
                    Interlocked.Increment(ref _disposed);
                }
            }
            // The base class is disposed after this control's own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and the command layout. The order of Controls.Add matters: docked
        /// controls added later are laid out first, so tlpTrial sits at the very top, tlpProgress
        /// below it, tlpFilterInfo below that, and axOptimizedGrid fills the rest. The designer
        /// locations of 0, 42, 94 and 139 show that order. Refresh is the first command in the
        /// context menu, and contextMenu_Popup always enables index 0. The grid's RequestRow event
        /// is wired here to axOptimizedGrid_RequestRow, which supplies page data.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UICommandCategory uiCommandCategory1 = new UICommandCategory();
            UICommandCategory uiCommandCategory2 = new UICommandCategory();
            UICommandCategory uiCommandCategory3 = new UICommandCategory();
            this.axOptimizedGrid = new AxOptimizedGrid();
            this.tlpFilterInfo = new TableLayoutPanel();
            this.pbFilterInfo = new PictureBox();
            this.llbFilterInfo = new LinkLabel();
            this.tlpProgress = new TableLayoutPanel();
            this.lblFilterProgress = new Label();
            this.btnStop = new Button();
            this.pgFilteringProgress = new Janus.Windows.EditControls.UIProgressBar();
            this.tlpTrial = new TableLayoutPanel();
            this.pbTrial = new PictureBox();
            this.lblTrial = new Label();
            this.CopyToClipboard = new UICommand("CopyToClipboard");
            this.Separator8 = new UICommand("Separator");
            this.CreateRedoScript1 = new UICommand("CreateRedoScript");
            this.CreateUndoScript1 = new UICommand("CreateUndoScript");
            this.Separator7 = new UICommand("Separator");
            this.ExportCheckedMain1 = new UICommand("ExportCheckedMain");
            this.Separator6 = new UICommand("Separator");
            this.menuGrid = new UICommand("menuGrid");
            this.Separator4 = new UICommand("Separator");
            this.UncheckSelected1 = new UICommand("UncheckSelected");
            this.CheckSelected1 = new UICommand("CheckSelected");
            this.UncheckAll1 = new UICommand("UncheckAll");
            this.CheckAll1 = new UICommand("CheckAll");
            this.Separator5 = new UICommand("Separator");
            this.SelectTransaction1 = new UICommand("SelectTransaction");
            this.SelectAllRows1 = new UICommand("SelectAllRows");
            this.Separator2 = new UICommand("Separator");
            this.Find1 = new UICommand("Find");
            this.Refresh1 = new UICommand("Refresh");
            this.contextMenu = new UIContextMenu();
            this.commandManager = new UICommandManager(this.components);
            this.BottomRebar1 = new UIRebar();
            this.cmdRefresh = new UICommand("Refresh");
            this.cmdSelectAllRows = new UICommand("SelectAllRows");
            this.cmdCheckAll = new UICommand("CheckAll");
            this.cmdUncheckAll = new UICommand("UncheckAll");
            this.cmdCheckSelected = new UICommand("CheckSelected");
            this.cmdUncheckSelected = new UICommand("UncheckSelected");
            this.cmdSelectTransaction = new UICommand("SelectTransaction");
            this.cmdExportCheckedMain = new UICommand("ExportCheckedMain");
            this.ExportCheckedXML1 = new UICommand("ExportCheckedXML");
            this.ExportCheckedCSV1 = new UICommand("ExportCheckedCSV");
            this.ExportCheckedHTML1 = new UICommand("ExportCheckedHTML");
            this.ExportCheckedSQL1 = new UICommand("ExportCheckedSQL");
            this.ExportCheckedBulk1 = new UICommand("ExportCheckedBulk");
            this.cmdExportCheckedXML = new UICommand("ExportCheckedXML");
            this.cmdExportCheckedSQL = new UICommand("ExportCheckedSQL");
            this.cmdExportCheckedCSV = new UICommand("ExportCheckedCSV");
            this.cmdCreateUndoScript = new UICommand("CreateUndoScript");
            this.cmdCreateRedoScript = new UICommand("CreateRedoScript");
            this.mnuGrid = new UICommand("menuGrid");
            this.SelectColumns1 = new UICommand("SelectColumns");
            this.Separator13 = new UICommand("Separator");
            this.AutoResize1 = new UICommand("AutoResize");
            this.cmdFind = new UICommand("Find");
            this.cmdSelectColumns = new UICommand("SelectColumns");
            this.cmdAutoResize = new UICommand("AutoResize");
            this.cmdFindOperation = new UICommand("cmdFindOperation");
            this.cmdCopyToClipboard = new UICommand("CopyToClipboard");
            this.cmdExportCheckedHTML = new UICommand("ExportCheckedHTML");
            this.cmdExportCheckedBulk = new UICommand("ExportCheckedBulk");
            this.LeftRebar1 = new UIRebar();
            this.RightRebar1 = new UIRebar();
            this.TopRebar1 = new UIRebar();
            this.Refresh2 = new UICommand("Refresh");
            this.Find2 = new UICommand("Find");
            this.Separator1 = new UICommand("Separator");
            this.SelectAllRows2 = new UICommand("SelectAllRows");
            this.SelectTransaction2 = new UICommand("SelectTransaction");
            this.Separator3 = new UICommand("Separator");
            this.CheckAll2 = new UICommand("CheckAll");
            this.UncheckAll2 = new UICommand("UncheckAll");
            this.CheckSelected2 = new UICommand("CheckSelected");
            this.UncheckSelected2 = new UICommand("UncheckSelected");
            this.Separator9 = new UICommand("Separator");
            this.menuGrid2 = new UICommand("menuGrid");
            this.Separator10 = new UICommand("Separator");
            this.ExportCheckedMain2 = new UICommand("ExportCheckedMain");
            this.Separator11 = new UICommand("Separator");
            this.CreateUndoScript2 = new UICommand("CreateUndoScript");
            this.CreateRedoScript2 = new UICommand("CreateRedoScript");
            this.Separator12 = new UICommand("Separator");
            this.CopyToClipboard1 = new UICommand("CopyToClipboard");
            this.cmdPrint = new UICommand("Print");
            this.cmdPrintPreview = new UICommand("PrintPreview");
            this.Separator14 = new UICommand("Separator");
            this.Print1 = new UICommand("Print");
            this.PrintPreview1 = new UICommand("PrintPreview");
            this.tlpFilterInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFilterInfo)).BeginInit();
            this.tlpProgress.SuspendLayout();
            this.tlpTrial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.SuspendLayout();
            // 
            // axOptimizedGrid
            // 
            this.axOptimizedGrid.Dock = DockStyle.Fill;
            this.axOptimizedGrid.Location = new Point(0, 139);
            this.axOptimizedGrid.Name = "axOptimizedGrid";
            this.axOptimizedGrid.Size = new Size(590, 388);
            this.axOptimizedGrid.TabIndex = 0;
            this.axOptimizedGrid.RequestRow += new RequestRowEventHandler(this.axOptimizedGrid_RequestRow);
            // 
            // tlpFilterInfo
            // 
            this.tlpFilterInfo.AutoSize = true;
            this.tlpFilterInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpFilterInfo.BackColor = Color.White;
            this.tlpFilterInfo.ColumnCount = 2;
            this.tlpFilterInfo.ColumnStyles.Add(new ColumnStyle());
            this.tlpFilterInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpFilterInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tlpFilterInfo.Controls.Add(this.pbFilterInfo, 0, 0);
            this.tlpFilterInfo.Controls.Add(this.llbFilterInfo, 1, 0);
            this.tlpFilterInfo.Dock = DockStyle.Top;
            this.tlpFilterInfo.Location = new Point(0, 94);
            this.tlpFilterInfo.Name = "tlpFilterInfo";
            this.tlpFilterInfo.RowCount = 1;
            this.tlpFilterInfo.RowStyles.Add(new RowStyle());
            this.tlpFilterInfo.Size = new Size(590, 45);
            this.tlpFilterInfo.TabIndex = 0;
            this.tlpFilterInfo.Visible = false;
            // 
            // pbFilterInfo
            // 
            this.pbFilterInfo.Location = new Point(3, 10);
            this.pbFilterInfo.Margin = new Padding(3, 10, 3, 3);
            this.pbFilterInfo.Name = "pbFilterInfo";
            this.pbFilterInfo.Size = new Size(32, 32);
            this.pbFilterInfo.TabIndex = 0;
            this.pbFilterInfo.TabStop = false;
            // 
            // llbFilterInfo
            // 
            this.llbFilterInfo.AutoSize = true;
            this.llbFilterInfo.Dock = DockStyle.Fill;
            this.llbFilterInfo.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.llbFilterInfo.LinkColor = Color.FromArgb(43, 87, 154);
            this.llbFilterInfo.Location = new Point(41, 10);
            this.llbFilterInfo.Margin = new Padding(3, 10, 3, 10);
            this.llbFilterInfo.Name = "llbFilterInfo";
            this.llbFilterInfo.Size = new Size(546, 25);
            this.llbFilterInfo.TabIndex = 1;
            this.llbFilterInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llbFilterInfo_LinkClicked);
            // 
            // tlpProgress
            // 
            this.tlpProgress.AutoSize = true;
            this.tlpProgress.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpProgress.BackColor = Color.White;
            this.tlpProgress.ColumnCount = 2;
            this.tlpProgress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpProgress.ColumnStyles.Add(new ColumnStyle());
            this.tlpProgress.Controls.Add(this.lblFilterProgress, 0, 0);
            this.tlpProgress.Controls.Add(this.btnStop, 1, 0);
            this.tlpProgress.Controls.Add(this.pgFilteringProgress, 0, 1);
            this.tlpProgress.Dock = DockStyle.Top;
            this.tlpProgress.Location = new Point(0, 42);
            this.tlpProgress.Name = "tlpProgress";
            this.tlpProgress.Padding = new Padding(0, 5, 10, 3);
            this.tlpProgress.RowCount = 2;
            this.tlpProgress.RowStyles.Add(new RowStyle());
            this.tlpProgress.RowStyles.Add(new RowStyle());
            this.tlpProgress.Size = new Size(590, 52);
            this.tlpProgress.TabIndex = 4;
            // 
            // lblFilterProgress
            // 
            this.lblFilterProgress.AutoSize = true;
            this.lblFilterProgress.Dock = DockStyle.Fill;
            this.lblFilterProgress.Location = new Point(3, 5);
            this.lblFilterProgress.Name = "lblFilterProgress";
            this.lblFilterProgress.Size = new Size(491, 13);
            this.lblFilterProgress.TabIndex = 4;
            // 
            // btnStop
            // 
            this.btnStop.Dock = DockStyle.Bottom;
            this.btnStop.FlatStyle = FlatStyle.Flat;
            this.btnStop.Location = new Point(502, 21);
            this.btnStop.Margin = new Padding(5, 3, 3, 3);
            this.btnStop.Name = "btnStop";
            this.tlpProgress.SetRowSpan(this.btnStop, 2);
            this.btnStop.Size = new Size(75, 25);
            this.btnStop.TabIndex = 1;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // pgFilteringProgress
            // 
            this.pgFilteringProgress.BackgroundFormatStyle.BackColor = Color.White;
            this.pgFilteringProgress.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.pgFilteringProgress.Dock = DockStyle.Fill;
            this.pgFilteringProgress.FlatBorderColor = Color.FromArgb(171, 171, 171);
            this.pgFilteringProgress.Location = new Point(3, 21);
            this.pgFilteringProgress.Name = "pgFilteringProgress";
            this.pgFilteringProgress.ProgressFormatStyle.BackColor = Color.FromArgb(43, 87, 154);
            this.pgFilteringProgress.Size = new Size(491, 25);
            this.pgFilteringProgress.TabIndex = 0;
            this.pgFilteringProgress.UseThemes = false;
            // 
            // tlpTrial
            // 
            this.tlpTrial.AutoSize = true;
            this.tlpTrial.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpTrial.BackColor = Color.White;
            this.tlpTrial.ColumnCount = 2;
            this.tlpTrial.ColumnStyles.Add(new ColumnStyle());
            this.tlpTrial.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpTrial.Controls.Add(this.pbTrial, 0, 0);
            this.tlpTrial.Controls.Add(this.lblTrial, 1, 0);
            this.tlpTrial.Dock = DockStyle.Top;
            this.tlpTrial.Location = new Point(0, 0);
            this.tlpTrial.Name = "tlpTrial";
            this.tlpTrial.RowCount = 1;
            this.tlpTrial.RowStyles.Add(new RowStyle());
            this.tlpTrial.Size = new Size(590, 42);
            this.tlpTrial.TabIndex = 7;
            this.tlpTrial.Visible = false;
            // 
            // pbTrial
            // 
            this.pbTrial.Location = new Point(8, 8);
            this.pbTrial.Margin = new Padding(8, 8, 4, 8);
            this.pbTrial.Name = "pbTrial";
            this.pbTrial.Size = new Size(16, 16);
            this.pbTrial.TabIndex = 0;
            this.pbTrial.TabStop = false;
            // 
            // lblTrial
            // 
            this.lblTrial.AutoSize = true;
            this.lblTrial.Dock = DockStyle.Fill;
            this.lblTrial.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTrial.Location = new Point(28, 0);
            this.lblTrial.Margin = new Padding(0);
            this.lblTrial.Name = "lblTrial";
            this.lblTrial.Size = new Size(562, 42);
            this.lblTrial.TabIndex = 1;
            this.lblTrial.Text = "Trial version: Only every 10th row will be exported into UNDO, REDO and other export scripts";
            this.lblTrial.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CopyToClipboard
            // 
            this.CopyToClipboard.Key = "CopyToClipboard";
            this.CopyToClipboard.Name = "CopyToClipboard";
            this.CopyToClipboard.Text = "Copy Rows To Clipboard";
            this.CopyToClipboard.ToolTipText = "Copy Rows To Clipboard";
            // 
            // Separator8
            // 
            this.Separator8.CommandType = CommandType.Separator;
            this.Separator8.Key = "Separator";
            this.Separator8.Name = "Separator8";
            // 
            // CreateRedoScript1
            // 
            this.CreateRedoScript1.Key = "CreateRedoScript";
            this.CreateRedoScript1.Name = "CreateRedoScript1";
            // 
            // CreateUndoScript1
            // 
            this.CreateUndoScript1.Key = "CreateUndoScript";
            this.CreateUndoScript1.Name = "CreateUndoScript1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = CommandType.Separator;
            this.Separator7.Key = "Separator";
            this.Separator7.Name = "Separator7";
            // 
            // ExportCheckedMain1
            // 
            this.ExportCheckedMain1.Key = "ExportCheckedMain";
            this.ExportCheckedMain1.Name = "ExportCheckedMain1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = CommandType.Separator;
            this.Separator6.Key = "Separator";
            this.Separator6.Name = "Separator6";
            // 
            // menuGrid
            // 
            this.menuGrid.Key = "menuGrid";
            this.menuGrid.Name = "menuGrid";
            this.menuGrid.Text = "Grid";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = CommandType.Separator;
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // UncheckSelected1
            // 
            this.UncheckSelected1.Key = "UncheckSelected";
            this.UncheckSelected1.Name = "UncheckSelected1";
            // 
            // CheckSelected1
            // 
            this.CheckSelected1.Key = "CheckSelected";
            this.CheckSelected1.Name = "CheckSelected1";
            // 
            // UncheckAll1
            // 
            this.UncheckAll1.Key = "UncheckAll";
            this.UncheckAll1.Name = "UncheckAll1";
            // 
            // CheckAll1
            // 
            this.CheckAll1.Key = "CheckAll";
            this.CheckAll1.Name = "CheckAll1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = CommandType.Separator;
            this.Separator5.Key = "Separator";
            this.Separator5.Name = "Separator5";
            // 
            // SelectTransaction1
            // 
            this.SelectTransaction1.ImageIndex = 67;
            this.SelectTransaction1.Key = "SelectTransaction";
            this.SelectTransaction1.Name = "SelectTransaction1";
            // 
            // SelectAllRows1
            // 
            this.SelectAllRows1.Key = "SelectAllRows";
            this.SelectAllRows1.Name = "SelectAllRows1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // Find1
            // 
            this.Find1.Key = "Find";
            this.Find1.Name = "Find1";
            // 
            // Refresh1
            // 
            this.Refresh1.Key = "Refresh";
            this.Refresh1.Name = "Refresh1";
            this.Refresh1.ToolTipText = "Refresh";
            // 
            // contextMenu
            // 
            this.contextMenu.CommandManager = this.commandManager;
            this.contextMenu.Commands.AddRange(new UICommand[] {
            this.Refresh2,
            this.Find2,
            this.Separator1,
            this.SelectAllRows2,
            this.SelectTransaction2,
            this.Separator3,
            this.CheckAll2,
            this.UncheckAll2,
            this.CheckSelected2,
            this.UncheckSelected2,
            this.Separator9,
            this.menuGrid2,
            this.Separator10,
            this.ExportCheckedMain2,
            this.Separator11,
            this.CreateUndoScript2,
            this.CreateRedoScript2,
            this.Separator12,
            this.CopyToClipboard1,
            this.Separator14,
            this.Print1,
            this.PrintPreview1});
            this.contextMenu.Key = "cmLog";
            this.contextMenu.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.contextMenu.Office2007CustomColor = Color.White;
            this.contextMenu.ShowShadowUnderMenus = Janus.Windows.UI.InheritableBoolean.False;
            this.contextMenu.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.contextMenu.Popup += new EventHandler(this.contextMenu_Popup);
            // 
            // commandManager
            // 
            this.commandManager.BottomRebar = this.BottomRebar1;
            uiCommandCategory1.CategoryName = "Show Group By";
            uiCommandCategory2.CategoryName = "Auto Resize";
            uiCommandCategory3.CategoryName = "Show Row Filter";
            this.commandManager.Categories.AddRange(new UICommandCategory[] {
            uiCommandCategory1,
            uiCommandCategory2,
            uiCommandCategory3});
            this.commandManager.Commands.AddRange(new UICommand[] {
            this.cmdRefresh,
            this.cmdSelectAllRows,
            this.cmdCheckAll,
            this.cmdUncheckAll,
            this.cmdCheckSelected,
            this.cmdUncheckSelected,
            this.cmdSelectTransaction,
            this.cmdExportCheckedMain,
            this.cmdExportCheckedXML,
            this.cmdExportCheckedSQL,
            this.cmdExportCheckedCSV,
            this.cmdCreateUndoScript,
            this.cmdCreateRedoScript,
            this.mnuGrid,
            this.cmdFind,
            this.cmdSelectColumns,
            this.cmdAutoResize,
            this.cmdFindOperation,
            this.cmdCopyToClipboard,
            this.cmdExportCheckedHTML,
            this.cmdExportCheckedBulk,
            this.cmdPrint,
            this.cmdPrintPreview});
            this.commandManager.ContainerControl = this;
            this.commandManager.ContextMenus.AddRange(new UIContextMenu[] {
            this.contextMenu});
            this.commandManager.Id = new Guid("2aecc0a0-b6dc-4452-afbe-9208f478cdda");
            this.commandManager.LeftRebar = this.LeftRebar1;
            this.commandManager.RightRebar = this.RightRebar1;
            this.commandManager.TopRebar = this.TopRebar1;
            this.commandManager.CommandClick += new CommandEventHandler(this.commandManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.commandManager;
            this.BottomRebar1.Dock = DockStyle.Bottom;
            this.BottomRebar1.Location = new Point(0, 0);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new Size(0, 0);
            this.BottomRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.ImageIndex = 13;
            this.cmdRefresh.Key = "Refresh";
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Shortcut = Shortcut.F5;
            this.cmdRefresh.Text = "Refresh";
            this.cmdRefresh.ToolTipText = "Refresh";
            // 
            // cmdSelectAllRows
            // 
            this.cmdSelectAllRows.ImageIndex = 32;
            this.cmdSelectAllRows.Key = "SelectAllRows";
            this.cmdSelectAllRows.Name = "cmdSelectAllRows";
            this.cmdSelectAllRows.Shortcut = Shortcut.CtrlA;
            this.cmdSelectAllRows.Text = "Select All";
            this.cmdSelectAllRows.ToolTipText = "Select All";
            // 
            // cmdCheckAll
            // 
            this.cmdCheckAll.ImageIndex = 28;
            this.cmdCheckAll.Key = "CheckAll";
            this.cmdCheckAll.Name = "cmdCheckAll";
            this.cmdCheckAll.Text = "Check All";
            this.cmdCheckAll.ToolTipText = "Check All";
            // 
            // cmdUncheckAll
            // 
            this.cmdUncheckAll.ImageIndex = 29;
            this.cmdUncheckAll.Key = "UncheckAll";
            this.cmdUncheckAll.Name = "cmdUncheckAll";
            this.cmdUncheckAll.Text = "Uncheck All";
            this.cmdUncheckAll.ToolTipText = "Uncheck All";
            // 
            // cmdCheckSelected
            // 
            this.cmdCheckSelected.ImageIndex = 59;
            this.cmdCheckSelected.Key = "CheckSelected";
            this.cmdCheckSelected.Name = "cmdCheckSelected";
            this.cmdCheckSelected.Text = "Check Selected";
            this.cmdCheckSelected.ToolTipText = "Check Selected";
            // 
            // cmdUncheckSelected
            // 
            this.cmdUncheckSelected.ImageIndex = 60;
            this.cmdUncheckSelected.Key = "UncheckSelected";
            this.cmdUncheckSelected.Name = "cmdUncheckSelected";
            this.cmdUncheckSelected.Text = "Uncheck Selected";
            this.cmdUncheckSelected.ToolTipText = "Uncheck Selected";
            // 
            // cmdSelectTransaction
            // 
            this.cmdSelectTransaction.Key = "SelectTransaction";
            this.cmdSelectTransaction.Name = "cmdSelectTransaction";
            this.cmdSelectTransaction.Shortcut = Shortcut.CtrlT;
            this.cmdSelectTransaction.Text = "Select Transaction";
            this.cmdSelectTransaction.ToolTipText = "Select All Operations in This Transaction";
            // 
            // cmdExportCheckedMain
            // 
            this.cmdExportCheckedMain.Commands.AddRange(new UICommand[] {
            this.ExportCheckedXML1,
            this.ExportCheckedCSV1,
            this.ExportCheckedHTML1,
            this.ExportCheckedSQL1,
            this.ExportCheckedBulk1});
            this.cmdExportCheckedMain.ImageIndex = 62;
            this.cmdExportCheckedMain.Key = "ExportCheckedMain";
            this.cmdExportCheckedMain.Name = "cmdExportCheckedMain";
            this.cmdExportCheckedMain.Text = "Export Checked As...";
            this.cmdExportCheckedMain.ToolTipText = "Export Checked As";
            // 
            // ExportCheckedXML1
            // 
            this.ExportCheckedXML1.Key = "ExportCheckedXML";
            this.ExportCheckedXML1.Name = "ExportCheckedXML1";
            this.ExportCheckedXML1.Text = "XML file";
            this.ExportCheckedXML1.ToolTipText = "XML file";
            // 
            // ExportCheckedCSV1
            // 
            this.ExportCheckedCSV1.Key = "ExportCheckedCSV";
            this.ExportCheckedCSV1.Name = "ExportCheckedCSV1";
            this.ExportCheckedCSV1.Text = "CSV file";
            this.ExportCheckedCSV1.ToolTipText = "CSV file";
            // 
            // ExportCheckedHTML1
            // 
            this.ExportCheckedHTML1.Key = "ExportCheckedHTML";
            this.ExportCheckedHTML1.Name = "ExportCheckedHTML1";
            this.ExportCheckedHTML1.Text = "HTML file";
            this.ExportCheckedHTML1.ToolTipText = "HTML file";
            // 
            // ExportCheckedSQL1
            // 
            this.ExportCheckedSQL1.Key = "ExportCheckedSQL";
            this.ExportCheckedSQL1.Name = "ExportCheckedSQL1";
            this.ExportCheckedSQL1.Text = "SQL script";
            this.ExportCheckedSQL1.ToolTipText = "SQL script";
            // 
            // ExportCheckedBulk1
            // 
            this.ExportCheckedBulk1.ImageIndex = 68;
            this.ExportCheckedBulk1.Key = "ExportCheckedBulk";
            this.ExportCheckedBulk1.Name = "ExportCheckedBulk1";
            // 
            // cmdExportCheckedXML
            // 
            this.cmdExportCheckedXML.ImageIndex = 63;
            this.cmdExportCheckedXML.Key = "ExportCheckedXML";
            this.cmdExportCheckedXML.Name = "cmdExportCheckedXML";
            this.cmdExportCheckedXML.Text = "Xml File";
            this.cmdExportCheckedXML.ToolTipText = "Xml File";
            // 
            // cmdExportCheckedSQL
            // 
            this.cmdExportCheckedSQL.ImageIndex = 23;
            this.cmdExportCheckedSQL.Key = "ExportCheckedSQL";
            this.cmdExportCheckedSQL.Name = "cmdExportCheckedSQL";
            this.cmdExportCheckedSQL.Text = "SQL Script";
            this.cmdExportCheckedSQL.ToolTipText = "SQL Script";
            // 
            // cmdExportCheckedCSV
            // 
            this.cmdExportCheckedCSV.ImageIndex = 64;
            this.cmdExportCheckedCSV.Key = "ExportCheckedCSV";
            this.cmdExportCheckedCSV.Name = "cmdExportCheckedCSV";
            this.cmdExportCheckedCSV.Text = "Csv File";
            this.cmdExportCheckedCSV.ToolTipText = "Csv File";
            // 
            // cmdCreateUndoScript
            // 
            this.cmdCreateUndoScript.ImageIndex = 24;
            this.cmdCreateUndoScript.Key = "CreateUndoScript";
            this.cmdCreateUndoScript.Name = "cmdCreateUndoScript";
            this.cmdCreateUndoScript.Text = "Create Undo Script";
            this.cmdCreateUndoScript.ToolTipText = "Creates SQL script that undoes the effects of the checked operations";
            // 
            // cmdCreateRedoScript
            // 
            this.cmdCreateRedoScript.ImageIndex = 23;
            this.cmdCreateRedoScript.Key = "CreateRedoScript";
            this.cmdCreateRedoScript.Name = "cmdCreateRedoScript";
            this.cmdCreateRedoScript.Text = "Create Redo Script";
            this.cmdCreateRedoScript.ToolTipText = "Creates sql script that redoes the effects of the checked operations";
            // 
            // mnuGrid
            // 
            this.mnuGrid.Commands.AddRange(new UICommand[] {
            this.SelectColumns1,
            this.Separator13,
            this.AutoResize1});
            this.mnuGrid.Key = "menuGrid";
            this.mnuGrid.Name = "mnuGrid";
            this.mnuGrid.Text = "&Grid";
            // 
            // SelectColumns1
            // 
            this.SelectColumns1.Key = "SelectColumns";
            this.SelectColumns1.Name = "SelectColumns1";
            this.SelectColumns1.Text = "Select columns...";
            // 
            // Separator13
            // 
            this.Separator13.CommandType = CommandType.Separator;
            this.Separator13.Key = "Separator";
            this.Separator13.Name = "Separator13";
            // 
            // AutoResize1
            // 
            this.AutoResize1.Key = "AutoResize";
            this.AutoResize1.Name = "AutoResize1";
            this.AutoResize1.Text = "Auto resize columns";
            // 
            // cmdFind
            // 
            this.cmdFind.ImageIndex = 1;
            this.cmdFind.Key = "Find";
            this.cmdFind.Name = "cmdFind";
            this.cmdFind.Shortcut = Shortcut.CtrlF;
            this.cmdFind.Text = "Find...";
            this.cmdFind.ToolTipText = "Find";
            // 
            // cmdSelectColumns
            // 
            this.cmdSelectColumns.ImageIndex = 48;
            this.cmdSelectColumns.Key = "SelectColumns";
            this.cmdSelectColumns.Name = "cmdSelectColumns";
            this.cmdSelectColumns.Text = "Select columns...";
            this.cmdSelectColumns.ToolTipText = "Select columns visible in the grid";
            // 
            // cmdAutoResize
            // 
            this.cmdAutoResize.CategoryName = "Auto Resize";
            this.cmdAutoResize.ImageIndex = 57;
            this.cmdAutoResize.Key = "AutoResize";
            this.cmdAutoResize.Name = "cmdAutoResize";
            this.cmdAutoResize.Text = "Auto resize columns";
            this.cmdAutoResize.ToolTipText = "Auto resize columns";
            // 
            // cmdFindOperation
            // 
            this.cmdFindOperation.Key = "cmdFindOperation";
            this.cmdFindOperation.Name = "cmdFindOperation";
            this.cmdFindOperation.Text = "Find this operation in the grid";
            // 
            // cmdCopyToClipboard
            // 
            this.cmdCopyToClipboard.Key = "CopyToClipboard";
            this.cmdCopyToClipboard.Name = "cmdCopyToClipboard";
            this.cmdCopyToClipboard.Shortcut = Shortcut.CtrlR;
            this.cmdCopyToClipboard.Text = "Copy rows to clipboard";
            this.cmdCopyToClipboard.ToolTipText = "Copy tows to clipboard";
            // 
            // cmdExportCheckedHTML
            // 
            this.cmdExportCheckedHTML.Key = "ExportCheckedHTML";
            this.cmdExportCheckedHTML.Name = "cmdExportCheckedHTML";
            this.cmdExportCheckedHTML.Text = "Html File";
            this.cmdExportCheckedHTML.ToolTipText = "Html File";
            // 
            // cmdExportCheckedBulk
            // 
            this.cmdExportCheckedBulk.Key = "ExportCheckedBulk";
            this.cmdExportCheckedBulk.Name = "cmdExportCheckedBulk";
            this.cmdExportCheckedBulk.Text = "SQL Bulk";
            this.cmdExportCheckedBulk.ToolTipText = "SQL Bulk";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.commandManager;
            this.LeftRebar1.Dock = DockStyle.Left;
            this.LeftRebar1.Location = new Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new Size(0, 0);
            this.LeftRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.commandManager;
            this.RightRebar1.Dock = DockStyle.Right;
            this.RightRebar1.Location = new Point(0, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new Size(0, 0);
            this.RightRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandManager = this.commandManager;
            this.TopRebar1.Dock = DockStyle.Top;
            this.TopRebar1.Location = new Point(0, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new Size(590, 0);
            this.TopRebar1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // Refresh2
            // 
            this.Refresh2.Key = "Refresh";
            this.Refresh2.Name = "Refresh2";
            // 
            // Find2
            // 
            this.Find2.Key = "Find";
            this.Find2.Name = "Find2";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // SelectAllRows2
            // 
            this.SelectAllRows2.Key = "SelectAllRows";
            this.SelectAllRows2.Name = "SelectAllRows2";
            this.SelectAllRows2.Text = "Select all";
            // 
            // SelectTransaction2
            // 
            this.SelectTransaction2.Key = "SelectTransaction";
            this.SelectTransaction2.Name = "SelectTransaction2";
            this.SelectTransaction2.Text = "Select transaction";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // CheckAll2
            // 
            this.CheckAll2.Key = "CheckAll";
            this.CheckAll2.Name = "CheckAll2";
            this.CheckAll2.Text = "Check all";
            // 
            // UncheckAll2
            // 
            this.UncheckAll2.Key = "UncheckAll";
            this.UncheckAll2.Name = "UncheckAll2";
            this.UncheckAll2.Text = "Uncheck all";
            // 
            // CheckSelected2
            // 
            this.CheckSelected2.Key = "CheckSelected";
            this.CheckSelected2.Name = "CheckSelected2";
            this.CheckSelected2.Text = "Check selected";
            // 
            // UncheckSelected2
            // 
            this.UncheckSelected2.Key = "UncheckSelected";
            this.UncheckSelected2.Name = "UncheckSelected2";
            this.UncheckSelected2.Text = "Uncheck selected";
            // 
            // Separator9
            // 
            this.Separator9.CommandType = CommandType.Separator;
            this.Separator9.Key = "Separator";
            this.Separator9.Name = "Separator9";
            // 
            // menuGrid2
            // 
            this.menuGrid2.Key = "menuGrid";
            this.menuGrid2.Name = "menuGrid2";
            this.menuGrid2.Text = "Grid";
            // 
            // Separator10
            // 
            this.Separator10.CommandType = CommandType.Separator;
            this.Separator10.Key = "Separator";
            this.Separator10.Name = "Separator10";
            // 
            // ExportCheckedMain2
            // 
            this.ExportCheckedMain2.Key = "ExportCheckedMain";
            this.ExportCheckedMain2.Name = "ExportCheckedMain2";
            this.ExportCheckedMain2.Text = "Export checked as...";
            // 
            // Separator11
            // 
            this.Separator11.CommandType = CommandType.Separator;
            this.Separator11.Key = "Separator";
            this.Separator11.Name = "Separator11";
            // 
            // CreateUndoScript2
            // 
            this.CreateUndoScript2.Key = "CreateUndoScript";
            this.CreateUndoScript2.Name = "CreateUndoScript2";
            this.CreateUndoScript2.Text = "Create undo script";
            // 
            // CreateRedoScript2
            // 
            this.CreateRedoScript2.Key = "CreateRedoScript";
            this.CreateRedoScript2.Name = "CreateRedoScript2";
            this.CreateRedoScript2.Text = "Create redo script";
            // 
            // Separator12
            // 
            this.Separator12.CommandType = CommandType.Separator;
            this.Separator12.Key = "Separator";
            this.Separator12.Name = "Separator12";
            // 
            // CopyToClipboard1
            // 
            this.CopyToClipboard1.Key = "CopyToClipboard";
            this.CopyToClipboard1.Name = "CopyToClipboard1";
            this.CopyToClipboard1.Text = "Copy rows to clipboard";
            // 
            // cmdPrint
            // 
            this.cmdPrint.Key = "Print";
            this.cmdPrint.Name = "cmdPrint";
            this.cmdPrint.Text = "Print";
            // 
            // cmdPrintPreview
            // 
            this.cmdPrintPreview.Key = "PrintPreview";
            this.cmdPrintPreview.Name = "cmdPrintPreview";
            this.cmdPrintPreview.Text = "Print Preview";
            // 
            // Separator14
            // 
            this.Separator14.CommandType = CommandType.Separator;
            this.Separator14.Key = "Separator";
            this.Separator14.Name = "Separator14";
            // 
            // Print1
            // 
            this.Print1.Key = "Print";
            this.Print1.Name = "Print1";
            // 
            // PrintPreview1
            // 
            this.PrintPreview1.Key = "PrintPreview";
            this.PrintPreview1.Name = "PrintPreview1";
            // 
            // AxMainGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.axOptimizedGrid);
            this.Controls.Add(this.tlpFilterInfo);
            this.Controls.Add(this.tlpProgress);
            this.Controls.Add(this.tlpTrial);
            this.Name = "AxMainGrid";
            this.Size = new Size(590, 527);
            this.tlpFilterInfo.ResumeLayout(false);
            this.tlpFilterInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFilterInfo)).EndInit();
            this.tlpProgress.ResumeLayout(false);
            this.tlpProgress.PerformLayout();
            this.tlpTrial.ResumeLayout(false);
            this.tlpTrial.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTrial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Members

        /// <summary>
        /// Starts true and is set to true again when a filter is applied. DataManager_RequestRow
        /// uses it once, after the first batch of rows, to focus the grid and move to row 0, then
        /// clears it.
        /// </summary>
        private bool _autoScrollToFirstOperation = true;
        private List<ILogOperation> selectedLogOperations = new List<ILogOperation>();

        /// <summary>
        /// Set by SetContextMenuEnabled. While it is false, contextMenu_Popup leaves the command
        /// states as SetContextMenuEnabled set them.
        /// </summary>
        bool contextMenuEnabled = true;

        /// <summary>
        /// True between FilterClearing and FilterCleared, so FilterChanged does not show the
        /// apply/cancel message for the property changes raised while the filter is being cleared.
        /// </summary>
        bool controlIniting;
        /// <summary>
        /// Passed by reference to DataManager.ExecuteFiltering during an asynchronous filter run.
        /// The CancelFiltering link sets it to true to ask that run to stop.
        /// </summary>
        bool cancelFiltering;
        /// <summary>
        /// Last state passed to SetFilterState. DisableContextMenu reads it to keep the popup from
        /// changing command states while filtering.
        /// </summary>
        FilterInfoState filterInfoState = FilterInfoState.NoMessage;
        /// <summary>
        /// An int rather than a bool so Dispose can change it with Interlocked.Increment.
        /// </summary>
        int _disposed;
        /// <summary>
        /// Replaced with a new form on each ShowFind call.
        /// </summary>
        LogFindForm frmLogFind;

        /// <summary>
        /// Set by StartStep only for the preview index step. SetStepProgress and FinishStep return
        /// at once while it is false, so progress from other steps does not move this bar or hide
        /// the panel.
        /// </summary>
        private bool waitStepForPreview;

        /// <summary>
        /// Creates the grid control.
        /// </summary>
        public AxMainGrid()
        {
            // The command objects must exist before LoadIcons assigns their images.
            InitializeComponent();
            LoadIcons();

            // SetStepProgress writes reported values to the bar unchanged, so callers report on
            // this 0..1000 scale. For example, 500 fills half the bar.
            pgFilteringProgress.Minimum = 0;
            pgFilteringProgress.Maximum = 1000;

            // Replaces the designer text of the trial label with the resource string.
            lblTrial.Text = GuiStrings.TrialWarningWithDetails;

            // Keeps Model.CurrentOperation in step with the grid's current row.
            axOptimizedGrid.CurrentRowChanged += new EventHandler<EventArgs>(axOptimizedGrid_CurrentRowChanged);

            // Applies the shared styling to the command manager and context menu after they are
            // fully built.
            MetroBase.SetComponentStyle(commandManager);
            MetroBase.SetComponentStyle(contextMenu);
        }

        /// <summary>
        /// Occurrs in relation to UI filter - when filter button apply is clicked starts waiting indication
        /// </summary>
        public event EventHandler<AplyingFilterEventArgs> ApplyingFilterEventHandler;

        /// <summary>
        /// UI grid was updated after auditing.
        /// </summary>
        public event EventHandler AuditingFinished;

        /// <summary>
        /// Fires when command state should be checked
        /// </summary>
        public event EventHandler<System.ComponentModel.CancelEventArgs> CommandsUpdate;

        /// <summary>
        /// Change page after Search click
        /// </summary>
        public event EventHandler<DetailsSearchEventsArgs> DetailsSearchRequested;

        /// <summary>
        /// Event raised by the grid, grid needs to be refreshed with new data.
        /// </summary>
        public event EventHandler<EventArgs> RefreshRequest;

        /// <summary>
        /// Gets the underlying grid
        /// </summary>
        public AxOptimizedGrid OptimizedGrid
        {
            get { return axOptimizedGrid; }
        }

        /// <summary>
        /// Gets number of logged rows that do not pass row filter (used by the status bar).
        /// </summary>
        public int TotalExcludedRows
        {
            get
            {
                // Rows that fail the filter are the total minus the rows the grid holds. For
                // example, 10000 logged rows with 2500 shown gives 7500.
                return Model.DataManager.GetTotalRowsCount() - axOptimizedGrid.RowsCount;
            }
        }

        /// <summary>
        /// Gets number of logged rows (used by the status bar).
        /// </summary>
        public int TotalRows
        {
            get { return Model.DataManager.GetTotalRowsCount(); }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Initializes the control with the project model.
        /// </summary>
        public override void ControlInitialize(ProjectViewModel model)
        {
            // The base call assigns Model, which every step below uses.
            base.ControlInitialize(model);

            tlpTrial.Visible = model.IsTrial;

            // Attaches the context menu to the inner GridEX, so right-clicks on rows open it and
            // raise contextMenu_Popup.
            commandManager.SetContextMenu(axOptimizedGrid.Grid, contextMenu);
            // RemoveUnselectedColumns and OnCommandsUpdate run after this, against the grid as
            // initialized with the model.
            axOptimizedGrid.ControlInitialize(model);

            RemoveUnselectedColumns();
            // Lets the host recompute command states once the grid is ready.
            OnCommandsUpdate();

            // PropertyChanged shows the apply/cancel message. FilterClearing and FilterCleared
            // bracket a clear so that message stays hidden during it. RequestRow from the data
            // manager can arrive on any thread, and its handler marshals to the UI thread itself.
            Model.Project.GridFilter.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(FilterChanged);
            Model.Project.GridFilter.FilterClearing += new EventHandler<EventArgs>(GridFilter_FilterClearing);
            Model.Project.GridFilter.FilterCleared += new EventHandler<EventArgs>(GridFilter_FilterCleared);
            Model.DataManager.RequestRow += DataManager_RequestRow;
        }

        /// <summary>
        /// Copies all checked rows to <see cref="System.Windows.Forms.Clipboard">Clipboard</see>
        /// </summary>
        public void CopySelectionToClipboard()
        {
            // With nothing selected the clipboard is left untouched.
            if (axOptimizedGrid.SelectedRows.Count == 0)
                return;

            try
            {
                // The whole text is built by GetClipboardData before the clipboard is touched.
                // Failures are shown to the user, not thrown.
                Clipboard.SetDataObject(GetClipboardData());
            }
            catch (Exception clipboardException)
            {
                Messages.ShowException(clipboardException,"");
            }
        }

        /// <summary>
        /// Creates the redo SQL script based on selected operations.
        /// </summary>
        public void CreateRedoScript()
        {
            // The second argument makes the script use checked rows, and selected rows when none
            // are checked.
            CreateUndoRedoScript(true, true);
        }

        /// <summary>
        /// Creates the undo SQL script based on selected operations.
        /// </summary>
        public void CreateUndoScript()
        {
            // Same row choice as CreateRedoScript, but with undo output and the rows in reverse
            // order.
            CreateUndoRedoScript(false, true);
        }

        /// <summary>
        /// Exports all checked (or all items if no checked items exist) into one of the supported file types.
        /// </summary>
        public void Export(FileType exportFileType, bool onlyChecked)
        {

            // With onlyChecked false every row in the current result is exported, so an empty
            // check set is allowed.
            if (onlyChecked && axOptimizedGrid.CheckedRows.Count == 0)
            {
                Messages.Show(GuiStrings.PleaseSelectAtLeastOneItemToExport);
                return;
            }

            // While the reading progress panel is visible, exporting requires the user to agree to
            // stop auditing. Declining cancels the export.
            if (tlpProgress.Visible)
            {
                if (StopAuditorForm.Show(ParentForm, GuiStrings.MainGridExportValidationInfo))
                    this.Model.StopAuditing(null);
                else
                    return;
            }
            

            // AuditExport handles the file dialog, exporter choice and progress.
            AuditExport(exportFileType, onlyChecked);
        }

        /// <summary>
        /// Shows the apply/cancel message when the grid filter changes.
        /// </summary>
        public void FilterChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //the filter is being cleared, so do not show the message
            if (controlIniting)
            {
                // Property changes raised while a filter is being cleared must not bring back the
                // message.
                return;
            }

            // Any other filter property change shows the message with Apply and Cancel links.
            SetFilterState(FilterInfoState.NormalFilter);
        }


        /// <summary>
        /// Part of IProgressUpdate. It has an effect only during the preview index step and
        /// re-posts itself to the UI thread with BeginInvoke before touching controls.
        /// </summary>
        public void FinishStep()
        {
            if (!waitStepForPreview) return;
            if (InvokeRequired)
            {
                BeginInvoke(new FinishStepDelegate(FinishStep));
                return;
            }

            // Hiding the panel also tells Export and CreateUndoRedoScript that reading has
            // finished.
            this.tlpProgress.Visible = false;

            //find rows will use this to close the wait dialog (show grid with results without any delay)
            if (AuditingFinished != null)
            {
                AuditingFinished(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sub-step increments do not change anything in this control.
        /// </summary>
        public void IncrementSubStep()
        {
        }

        /// <summary>
        /// Selects every row in the current result whose transaction id equals that of the current
        /// grid row. It adds to the existing selection and does not clear it.
        /// </summary>
        public void SelectTransactionRows()
        {
            GridEXRow row = axOptimizedGrid.Grid.GetRow();

            if (row == null)
            {
                return;
            }

            LogOperationWrapper operation = row.DataRow as LogOperationWrapper;
            // Tracks the position in the result set, which is the key SelectedRows uses. For
            // example, if positions 0 to 4 hold transactions A, B, A, C, A and the current row is
            // in A, rows 0, 2 and 4 are selected.
            int rowIndex = 0;
            TransactionId transId = GuiHelperClass.ConvertStringToTransactionId(operation.TransactionId);

            foreach (LogDataFilterEntry matchingItem in Model.DataManager.GetMemResultSet())
            {
                if (matchingItem.TransId == transId)
                {
                    axOptimizedGrid.SelectedRows[rowIndex] = true;
                }
                rowIndex++;
            }
            // Selection changed is raised once after the loop, not once per row.
            axOptimizedGrid.FireSelectionChanged();
        }

        /// <summary>
        /// A null text means the bar value is the only update.
        /// </summary>
        public void SetStepProgress(int progress)
        {
            SetStepProgress(null, progress);
        }

        /// <summary>
        /// A value of -1 fails the progress &gt; 0 check, so only the text is passed on.
        /// </summary>
        public void SetStepProgress(string progressText)
        {
            SetStepProgress(progressText, -1);
        }

        /// <summary>
        /// Updates the progress bar
        /// </summary>
        /// <param name="progressText"></param>
        /// <param name="progress"></param>
        public void SetStepProgress(string progressText, int progress)
        {
            // Progress from steps other than the preview index step is ignored.
            if (!waitStepForPreview) return;

            if (InvokeRequired)
            {
                // Posting with BeginInvoke lets the caller continue without waiting for the UI
                // thread.
                BeginInvoke(new SetStepProgressDelegate(SetStepProgress), progressText, progress);
            }
            else
            {
                //update progress
                if (progress > 0 && pgFilteringProgress.Minimum < progress &&
                    progress <= pgFilteringProgress.Maximum)
                    pgFilteringProgress.Value = progress;
            }
        }

        /// <summary>
        /// Calls the column chooser form, that allows displaying and hiding of bound columns.
        /// </summary>
        public void ShowSelectColumnsForm()
        {
            // The chooser form is disposed when the using block ends, including after cancel.
            using (FieldChooserForm fieldChooser = new FieldChooserForm())
            {
                fieldChooser.ShowHelpButton = true;

                fieldChooser.Icon = ParentForm.Icon;

                // Captions of grid columns outside the default set, supplied to the chooser as its
                // default unchecked columns.
                fieldChooser.DefaultUncheckedColumns = GetUncheckedColumns();
                fieldChooser.ShowDescriptionColumn = true;

                //load dialog layout - have to use StartPosition manual because
                //the fieldChooser dialog is regularly placed to the lowest corner on screen
                fieldChooser.StartPosition = FormStartPosition.Manual;

                // The chooser edits a separate GridEX that holds copies of the columns.
                // UpdateVisibleColumns copies visibility back only on OK, so Cancel leaves the
                // real grid unchanged.
                GridEX fieldChooserSource = new GridEX();
                AddColumnsToFieldChooserSourceGrid(fieldChooserSource);

                // LoadForm returns false when no saved layout exists, and the dialog is then
                // centered on its parent.
                if (!LogCommon.Layouts.LoadForm(fieldChooser))
                {
                    fieldChooser.StartPosition = FormStartPosition.CenterParent;
                }

                fieldChooser.Text = GuiStrings.SelectColumns;

                if (fieldChooser.ShowDialog(fieldChooserSource, ParentForm) == DialogResult.OK)
                {
                    UpdateVisibleColumns(fieldChooserSource);
                }

                // The dialog layout is saved whether the user pressed OK or cancelled.
                LogCommon.Layouts.SaveForm(fieldChooser);
            }
        }

        /// <summary>
        /// Shows the Find form.
        /// </summary>
        public void ShowFind()
        {
            // The warning applies only above the row limit and only while the option to show it is
            // on.
            if (this.axOptimizedGrid.RowsCount > _limitFindWarningMessage)
            {
                if (LogCommon.RootOptions.ShowWarningMessageVirtualGridFind)
                {
                    string message = string.Format(CultureInfo.CurrentCulture, GuiStrings.VirtualGridFindWarningMessage);
                    DoNotShowAgainDialogResult result = DoNotShowAgainDialog.Show(
                        ParentForm, 
                        ParentForm.Text, 
                        message, 
                        GuiStrings.DoNotShowThisMessageAgain);

                    // Cancel stops the find form from opening.
                    if (result == DoNotShowAgainDialogResult.Cancel)
                    {
                        return;
                    }

                    // Choosing "do not show again" turns the option off, and the find form still
                    // opens.
                    if (result == DoNotShowAgainDialogResult.DoNotShowAgain)
                    {
                        LogCommon.RootOptions.ShowWarningMessageVirtualGridFind = false;
                    }
                }
            }

            // The form receives the model's current visible columns, which UpdateVisibleColumns
            // keeps up to date.
            frmLogFind = new LogFindForm(this.Model.GridVisibleColumns);

            // BeginSearch goes to Search, which checks every hit. FindClicked goes to the handler
            // that moves the current row from hit to hit.
            frmLogFind.BeginSearch += new LogFindForm.BeginSearchEventHandler(Search);
            frmLogFind.FindClicked += new LogFindForm.FindClickEventHandler(frmLogFind_OperationFindClicked);

            frmLogFind.ShowFindForm(axOptimizedGrid.Grid, ParentForm);
        }

        public void StartStep(string stepInfo, int maxSteps, bool useWaitingControl)
        {
            // Each call resets the flag. Only a step named like EngineJob.BuildPreviewIndex
            // enables progress, and any later step with another name turns it off again.
            waitStepForPreview = stepInfo.CompareTo(EngineJob.BuildPreviewIndex.ToString()) == 0;    
        }

        #endregion

        #region Process functionality

        internal void PrintGrid()
        {
            // Returns at once when no printer is installed.
            if (!Printers.CheckPrintersInstalled()) return;

            // The print grid is hosted on this helper form. The form is shown, then moved to a
            // negative location.
            Form frmHelper = new Form();

            try
            {
                //create a GridEx based on the visible AxOptimizeGrid columns
                GridEX printGrid = CreateGridFromOptimizedGridColumns();

                //add the print grid on the form
                frmHelper.Controls.Add(printGrid);

                frmHelper.Size = new Size(50, 50);
                frmHelper.ShowInTaskbar = false;
                frmHelper.Show();

                //Moving the frame outside of the screen
                frmHelper.Location = new Point(-100, -100);

                //print the grid
                GridEXPrintDocument printDoc = new GridEXPrintDocument();
                printDoc.GridEX = printGrid;
                printDoc.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
                // Prints every page of the copied grid.
                printDoc.Print();
            }
            catch (System.ComponentModel.Win32Exception win32)
            {
                // Win32 errors appear as a warning, and invalid-printer errors as an exception
                // dialog. Both are logged. Other exceptions propagate after the finally block has
                // run.
                Logger.Exception(win32);
                Messages.ShowWarning(win32.Message);
            }
            catch (System.Drawing.Printing.InvalidPrinterException ipe)
            {
                Logger.Exception(ipe);
                Messages.ShowException(ipe, "");
            }
            finally
            {
                //cleaning the helper form controls
                frmHelper.Close();
                // Disposing the helper form also disposes the print grid it contains.
                frmHelper.Dispose();
            }
        }

        internal void PrintGridPreview()
        {
            // The preview is skipped when no printer is installed.
            if (!Printers.CheckPrintersInstalled()) return;

            // The preview form is disposed when the using block ends.
            using (PreviewForm frmPreview = new PreviewForm())
            {
                //create a GridEx based on the visible AxOptimizeGrid columns
                GridEX printGrid = CreateGridFromOptimizedGridColumns();

                //add the print grid on the form
                frmPreview.Controls.Add(printGrid);

                //Moving the frame outside of the screen
                printGrid.Location = new Point(-100, 100);
                // The grid is placed at a negative x with a 10 by 10 size while the preview
                // renders from printDoc.
                printGrid.Size = new Size(10, 10);

                //print the grid
                GridEXPrintDocument printDoc = new GridEXPrintDocument();
                printDoc.GridEX = printGrid;
                printDoc.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;

                frmPreview.ShowIcon = false;

                frmPreview.ShowPreview(printDoc, ParentForm);
            }
        }

        /// <summary>
        /// Builds a fixed-width text table of the selected rows. Each visible, non-selector column
        /// becomes a cell padded to 25 characters and followed by '|'. Longer values are not cut.
        /// </summary>
        internal string GetClipboardData()
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder labelSeparator = new StringBuilder();


            // One copy of this separator block is written under each visible column header.
            string separator = @"=========================|";
            foreach (GridEXColumn column in axOptimizedGrid.Grid.RootTable.Columns)
            {

                // The Checked column adds only a bare '|', both in the header and in every row. It
                // is tested before visibility, so it adds the '|' even when hidden.
                if (column.Key == "Checked")
                {
                    sb.Append("|");
                    labelSeparator.Append("|");
                    continue;
                }

                if (!column.ActAsSelector && column.Visible)
                {
                    //header
                    sb.Append(string.Format("{0,-25}|", column.Caption));


                    //separator
                    labelSeparator.Append(separator);
                }
            }
            // The output is the header line, then the separator line, then one line per selected
            // row.
            sb.Append(Environment.NewLine);
            sb.Append(labelSeparator.ToString());
            sb.Append(Environment.NewLine);
            LogOperationWrapper row = null;
            string item = null;
            // Keys of SelectedRows are row positions. Each row is fetched alone with GetRows(key,
            // 1), and rows appear in the order SelectedRows enumerates them.
            foreach (var selectedRow in axOptimizedGrid.SelectedRows)
            {
                row =
                    Model.DataManager.GetRows(selectedRow.Key, 1).First();

                foreach (GridEXColumn column in axOptimizedGrid.Grid.RootTable.Columns)
                {
                    if (column.Key == "Checked")
                    {
                        sb.Append("|");
                        continue;
                    }

                    if (!column.ActAsSelector && column.Visible)
                    {
                        // A column key must be a Column name, because the value is read by
                        // reflection from the wrapper property of the same name.
                        Column columnType =
                            (Column)Enum.Parse(typeof(Column), column.Key);

                        System.Reflection.PropertyInfo prop =
                            row.GetType().GetProperty(columnType.ToString());

                        object columnValue =
                            prop.GetValue(row, null);
                        //row columns
                        item =
                            string.Format("{0,-25}|", columnValue);

                        sb.Append(item);
                    }
                }
                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Shows the progress panel while the log is being read.
        /// </summary>
        internal void ShowReadingProgress()
        {
            // Resets the bar to zero and shows the reading label. The panel stays visible until
            // FinishStep runs for the preview step.
            tlpProgress.Visible = true;
            pgFilteringProgress.Value = 0;
            lblFilterProgress.Text = GuiStrings.ReadingLog;
        }

        /// <summary>
        /// Enables or disables all context menu commands.
        /// </summary>
        internal void SetContextMenuEnabled(bool enabled)
        {
            // Storing the flag keeps contextMenu_Popup from re-enabling commands that were
            // disabled here.
            contextMenuEnabled = enabled;

            for (int i = 0; i < contextMenu.Commands.Count; i++)
            {
                UICommand command = contextMenu.Commands[i];
                command.IsEnabled = enabled;
            }
        }

        /// <summary>
        /// Update UI controls when filter cleared/changed
        /// </summary>
        private void SetFilterState(FilterInfoState state)
        {
            // The state is stored first so DisableContextMenu sees it even if a popup opens during
            // the update.
            this.filterInfoState = state;
            switch (state)
            {
                case FilterInfoState.NoMessage:
                    tlpFilterInfo.Visible = false;
                    break;
                case FilterInfoState.NormalFilter:
                    // The info icon keeps its own size, while the progress states below stretch
                    // their image to 16 by 16.
                    pbFilterInfo.SizeMode = PictureBoxSizeMode.AutoSize;
                    pbFilterInfo.Image = Properties.Resources.Info_small;
                    llbFilterInfo.Text = GuiStrings.ApplyOrCancelFilter;
                    // Links from a previous state are cleared first so they cannot point at old
                    // text positions or overlap the new links.
                    llbFilterInfo.Links.Clear();
                    // Each link's range is found with IndexOf of the link word inside the full
                    // message, and its LinkData carries the link type read by
                    // llbFilterInfo_LinkClicked. For example, if the message started with the word
                    // Apply, that link would cover positions 0 to 4.
                    llbFilterInfo.Links.Add(
                        GuiStrings.ApplyOrCancelFilter.IndexOf(GuiStrings.ApplyOrCancelFilterApply),
                        GuiStrings.ApplyOrCancelFilterApply.Length,
                        FilterMessageLinkType.Apply);

                    llbFilterInfo.Links.Add(
                        GuiStrings.ApplyOrCancelFilter.IndexOf(GuiStrings.ApplyOrCancelFilterCancel),
                        GuiStrings.ApplyOrCancelFilterCancel.Length,
                        FilterMessageLinkType.Cancel);

                    tlpFilterInfo.Visible = true;
                    break;
                // While filtering, the only link is the one that asks to cancel.
                case FilterInfoState.ApplyingFilter:
                    pbFilterInfo.SizeMode = PictureBoxSizeMode.StretchImage;
                    pbFilterInfo.Image = Properties.Resources.Progress;
                    pbFilterInfo.Size = new Size(16, 16);
                    llbFilterInfo.Links.Clear();
                    llbFilterInfo.Text = GuiStrings.ApplyingFilterWithCancel;
                    llbFilterInfo.Links.Add(
                        GuiStrings.ApplyingFilterWithCancel.IndexOf(GuiStrings.ApplyingFilterCancelingText),
                        GuiStrings.ApplyingFilterCancelingText.Length,
                        FilterMessageLinkType.CancelFiltering);
                    tlpFilterInfo.Visible = true;
                    break;
                // While canceling there are no links, so nothing can be clicked until
                // ApplyFilterCompleted resets the state to NoMessage.
                case FilterInfoState.CancelingFilter:
                    pbFilterInfo.SizeMode = PictureBoxSizeMode.StretchImage;
                    pbFilterInfo.Image = Properties.Resources.Progress;
                    pbFilterInfo.Size = new Size(16, 16);
                    llbFilterInfo.Links.Clear();
                    llbFilterInfo.Text = GuiStrings.CancelingFilter;
                    tlpFilterInfo.Visible = true;
                    break;
            }
        }

        #endregion

        #region Event handlers

        private void axOptimizedGrid_CurrentRowChanged(object sender, EventArgs e)
        {
            this.Model.CurrentOperation = axOptimizedGrid.CurrentRow;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Stops reading in the model. The progress panel itself is hidden by FinishStep.
            Model.Stop();
        }

        /// <summary>
        /// Builds a GridEX that copies the key, caption and visibility of every column and binds
        /// each column by key to the LogOperationWrapper property of the same name. When more than
        /// one row is selected only those rows are printed, and otherwise, including with one or no
        /// selected row, every row is printed.
        /// </summary>
        private GridEX CreateGridFromOptimizedGridColumns()
        {
            GridEX printGrid = new GridEX();
            printGrid.RootTable = new GridEXTable();

            //adding columns from the AxOptimizedGrid to the print grid
            foreach (GridEXColumn column in axOptimizedGrid.Grid.RootTable.Columns)
            {
                GridEXColumn printColumn = new GridEXColumn();
                printColumn.Key = column.Key;
                printColumn.Visible = column.Visible;
                printColumn.Caption = column.Caption;
                printColumn.DataMember = column.Key;
                printColumn.BoundMode = ColumnBoundMode.Bound;

                printGrid.RootTable.Columns.Add(printColumn);
            }

            List<LogOperationWrapper> operations = new List<LogOperationWrapper>();

            //if more than one row is selected print only the selected rows
            if (axOptimizedGrid.SelectedRows.Count > 1)
            {
                // i counts positions in GetSequenceNumbers order. The sequence numbers themselves
                // are not used. For example, rows selected at positions 2, 5 and 9 give three
                // GetRows calls.
                int i = 0;
                foreach (Lsn _ in Model.DataManager.GetSequenceNumbers())
                {
                    if (axOptimizedGrid.SelectedRows.ContainsKey(i))
                    {
                        ReadOnlyCollection<LogOperationWrapper> logOperation =
                             Model.DataManager.GetRows(i, 1);
                        //pass data to the dataset
                        if (logOperation.Count > 0)
                        {
                            LogOperationWrapper logOperationWrapper = logOperation[0];
                            // Copies the grid's check mark so the printed Checked column matches
                            // the grid.
                            logOperationWrapper.Checked = axOptimizedGrid.CheckedRows.ContainsKey(i);
                            operations.Add(logOperationWrapper);
                        }
                    }
                    i++;
                }

                //set the datasource for the printgrid
                printGrid.DataSource = operations;
            }
            else
            {
                printGrid.DataSource = this.Model.DataManager.GetAllRows();
            }

            return printGrid;
        }

        /// <summary>
        /// Each command runs inside a WaitingOperation scope that ends when the handler returns.
        /// Commands are matched by reference against the cmd-prefixed fields, the first match wins,
        /// and a command with no match does nothing.
        /// </summary>
        private void commandManager_CommandClick(object sender, CommandEventArgs e)
        {
            using (new WaitingOperation(this))
            {
                if (e.Command == cmdSelectAllRows)
                {
                    axOptimizedGrid.SelectAllRows();
                }
                else if (e.Command == cmdCheckAll)
                {
                    axOptimizedGrid.CheckAll(true);
                }
                else if (e.Command == cmdUncheckAll)
                {
                    axOptimizedGrid.CheckAll(false);
                }
                else if (e.Command == cmdCheckSelected)
                {
                    axOptimizedGrid.CheckSelected(true);
                }
                else if (e.Command == cmdUncheckSelected)
                {
                    axOptimizedGrid.CheckSelected(false);
                }
                else if (e.Command == cmdAutoResize)
                {
                    axOptimizedGrid.AutoResizeGridExColumns();
                }
                else if (e.Command == cmdSelectColumns)
                {
                    ShowSelectColumnsForm();
                }
                else if (e.Command == cmdSelectTransaction)
                {
                    SelectTransactionRows();
                }
                else if (e.Command == cmdExportCheckedBulk)
                {
                    // Every export entry passes true, so only checked rows are exported and an
                    // empty check set shows a message.
                    Export(FileType.Bulk, true);
                }
                else if (e.Command == cmdExportCheckedCSV)
                {
                    Export(FileType.Csv, true);
                }
                else if (e.Command == cmdExportCheckedHTML)
                {
                    Export(FileType.Html, true);
                }
                else if (e.Command == cmdExportCheckedSQL)
                {
                    Export(FileType.Sql, true);
                }
                else if (e.Command == cmdExportCheckedXML)
                {
                    Export(FileType.Xml, true);
                }
                else if (e.Command == cmdCreateRedoScript)
                {
                    // These go straight to CreateUndoRedoScript with checked rows, falling back to
                    // selected rows, which is the same as the public CreateRedoScript and
                    // CreateUndoScript.
                    CreateUndoRedoScript(true, true);
                }
                else if (e.Command == cmdCreateUndoScript)
                {
                    CreateUndoRedoScript(false, true);
                }
                else if (e.Command == cmdCopyToClipboard)
                {
                    CopySelectionToClipboard();
                }
                else if (e.Command == cmdFind)
                {
                    ShowFind();
                }
                else if (e.Command == cmdRefresh)
                {
                    // Refresh only raises RefreshRequest. The reload itself is done by whoever
                    // handles that event.
                    OnRefreshRequest();
                }
                else if (e.Command == cmdPrint)
                {
                    PrintGrid();
                }
                else if (e.Command == cmdPrintPreview)
                {
                    PrintGridPreview();
                }
            }
        }

        private void contextMenu_Popup(object sender, System.EventArgs e)
        {
            // The states change only when the menu is enabled and no filter is being applied or
            // cancelled. Otherwise the existing states are kept.
            if (this.contextMenuEnabled && !DisableContextMenu())
            {
            bool containsData = (axOptimizedGrid.RowsCount > 0);

            for (int i = 0; i < contextMenu.Commands.Count; i++)
            {
                UICommand command = contextMenu.Commands[i];
                // With an empty grid every command is disabled, and with at least one row every
                // command is enabled.
                command.IsEnabled = containsData;
            }

            // always enable menu for grid's configuration
            contextMenu.Commands[0].IsEnabled = true;
        }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Copies every column except Checked into the chooser grid and adds each column's
        /// description as its header tooltip.
        /// </summary>
        private void AddColumnsToFieldChooserSourceGrid(GridEX fieldChooserSource)
        {
            fieldChooserSource.RootTable = new GridEXTable();

            foreach (GridEXColumn column in axOptimizedGrid.Grid.RootTable.Columns)
            {
                if (column.Key == "Checked")
                    continue;

                GridEXColumn columnToAdd = new GridEXColumn();
                columnToAdd.Key = column.Key;
                columnToAdd.Visible = column.Visible;
                columnToAdd.Caption = column.Caption;

                // The key must parse as a Column value, or Enum.Parse throws ArgumentException.
                Column columnDefinedAtDesigntime = (Column)Enum.Parse(typeof(Column), column.Key);
                columnToAdd.HeaderToolTip = LogGridColumns.GetColumnDescription(columnDefinedAtDesigntime);
                fieldChooserSource.RootTable.Columns.Add(columnToAdd);
            }
        }

        /// <summary>
        /// Handler for BeginSearch. It finds every matching row and checks it. It runs on the UI
        /// thread through a synchronous Invoke, so the caller waits until checking and messages
        /// have finished.
        /// </summary>
        private void Search(SearchOptions searchOptions, bool bSearchInVisibleColumns, bool bSearchUp,
                              bool bMarkRows, 
                              SelsaRen.Log.Gui.Classes.ISearchProgress searchProgress)
        {
            if (InvokeRequired)
            {
                Invoke(new LogFindForm.BeginSearchEventHandler(Search), searchOptions,
                       bSearchInVisibleColumns, bSearchUp, bMarkRows,
                       searchProgress);
                return;
            }

            // Becomes true when rows are already checked and the user answers anything but No.
            bool clearExistingMarker = false;

            // check if any rows are checked, clear them?
            if ((axOptimizedGrid.CheckedRows.Count > 0) 
                && (DialogResult.No != Messages.ShowQuestion(GuiStrings.ClearCurrentlyCheckedRows, MessageBoxButtons.YesNo)) )
            {
                clearExistingMarker = true;
            }

            
            int currentPos = -1;

            int searchHits = 0;
            // Found positions are kept in a dictionary, so a position reported twice is counted
            // once.
            Dictionary<int, bool> foundRows = new Dictionary<int, bool>();

            // do search, store results if any found
            currentPos = Model.DataManager.Search(searchOptions, bSearchInVisibleColumns, bSearchUp, bMarkRows,
                                     -1, -1, searchProgress, true);

            // The first Search call returns the first hit, or a negative value when there is none.
            if (currentPos >= 0)
            {
                if (!foundRows.ContainsKey(currentPos))
                {
                    foundRows.Add(currentPos, true);
                    searchHits++;
                }
            }

            // collect all remaining hits
            if (currentPos >= 0)
            {
                // Continues from the first hit, and the callback records each further position.
                // The returned value replaces currentPos, so -2 from this call also suppresses the
                // result.
                currentPos = Model.DataManager.Search(currentPos, -1, searchProgress, true, true,
                    (int foundPosition, ref bool handled) =>
                    {
                        handled = true;
                        if (!foundRows.ContainsKey(foundPosition))
                        {
                            foundRows.Add(foundPosition, true);
                            searchHits++;
                        }
                    });
            }

            // A result of -2 from either call means no rows are checked and no message is shown.
            if (searchHits > 0 && currentPos != -2)
            {
                if (clearExistingMarker)
                {
                    // erase old marks
                    axOptimizedGrid.CheckedRows.Clear();
                }

                // Counts only rows that became checked. For example, hits at 0, 3 and 7 with row 3
                // already checked and no clearing add 2, and the message reports 2.
                int addedCheckedItems = 0;
                // set marked ones
                foreach (int foundItem in foundRows.Keys)
                {
                    if (clearExistingMarker || !axOptimizedGrid.CheckedRows.ContainsKey(foundItem))
                    {
                        axOptimizedGrid.CheckedRows.Add(foundItem, foundRows[foundItem]);
                        addedCheckedItems++;
                    }
                }
                // Selection, row status and command states are refreshed once after all rows have
                // been checked.
                axOptimizedGrid.FireSelectionChanged();
                axOptimizedGrid.RefreshRowsStaus();
                // inform user how many rows was checked, with regards to ignore state or not
                Messages.Show(String.Format(GuiStrings.FindRowsChecked, addedCheckedItems));
            }
            else if (currentPos != -2)
            {
                Messages.Show(GuiStrings.FindNothingFound);
            }

            OnCommandsUpdate();
        }

        private void AuditExport(FileType exportType, bool exportCheckedRows)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();

            // Bulk keeps this .sql default for both the suggested name and the appended extension.
            string extension = _sqlExtension;

            switch (exportType)
            {
                case FileType.Xml:
                    saveDialog.Filter = GuiStrings.XMLFiles + GuiStrings.OrAllFiles;
                    extension = _xmlExtension;
                    break;
                case FileType.Csv:
                    saveDialog.Filter = GuiStrings.CSVFiles + GuiStrings.OrAllFiles;
                    extension = _csvExtension;
                    break;
                case FileType.Sql:
                    saveDialog.Filter = GuiStrings.SQLFiles + GuiStrings.OrAllFiles;
                    extension = _sqlExtension;
                    break;
                case FileType.Html:
                    saveDialog.Filter = GuiStrings.HtmlFiles + GuiStrings.OrAllFiles;
                    extension = _htmlExtension;
                    break;
                case FileType.Bulk:
                    saveDialog.Filter = GuiStrings.SQLFiles + GuiStrings.OrAllFiles;
                    break;
            }

            // The suggested name is "export" plus the extension, for example export.csv.
            saveDialog.FileName = "export" + extension;

            saveDialog.FilterIndex = 0;
            // Starts in the last used folder, or in the default output folder when none is stored.
            saveDialog.InitialDirectory = string.IsNullOrEmpty(LogCommon.RootOptions.LastUsedDirectory)
                                              ? LogCommon.RootOptions.DefaultOutputDir
                                              : LogCommon.RootOptions.LastUsedDirectory;

            if (saveDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;

            // Processes pending window messages after the dialog closes, before the longer work
            // begins.
            Application.DoEvents();

            ReadOnlyCollection<Lsn> checkedIndexes;
            string actualDataFile = String.Empty;
            string actualDataFileDetails = String.Empty;

            string filename = saveDialog.FileName;
            // Bulk export also writes two companion files beside the chosen one: the base name
            // with the operations suffix and the base name with the details suffix. Each file that
            // already exists needs an overwrite confirmation, and No cancels the whole export.
            if (exportType == FileType.Bulk)
            {
                actualDataFile = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + GuiStrings.BulkExportOperationsSuffix);
                actualDataFileDetails = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename) + GuiStrings.BulkExportDetailsSuffix);
                if (File.Exists(actualDataFile))
                {
                    if (Messages.ShowQuestion(string.Format(CultureInfo.CurrentCulture, GuiStrings.DoYouWantToOverwrite0, actualDataFile)) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (File.Exists(actualDataFileDetails))
                {
                    if (Messages.ShowQuestion(string.Format(CultureInfo.CurrentCulture, GuiStrings.DoYouWantToOverwrite0, actualDataFileDetails)) == DialogResult.No)
                    {
                        return;
                    }
                }
            }


            // Failures while storing the folder are ignored, so they never stop the export.
            try
            {  //remember last used directory
                LogCommon.RootOptions.LastUsedDirectory = Path.GetDirectoryName(filename);
            }
            catch
            {

            }

            // The check is case-insensitive, so "report.CSV" is kept and "report" becomes
            // "report.csv". Bulk companion paths were already built from the name before this
            // step.
            if (!filename.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                filename += extension;

            // When the project's auditing type differs from the options, the project is switched
            // to the options value and auditing restarts under a waiting scope before the export
            // is set up.
            if (Model.Project.AuditingType != LogCommon.RootOptions.AuditorType)
            {
                Model.Project.AuditingType = LogCommon.RootOptions.AuditorType;
                using (WaitingOperation wait = new WaitingOperation(this))
                {
                    Model.StartAuditing();
                }
            }

            ExportType exporter = null;

            switch (exportType)
            {
                case FileType.Xml:
                    exporter = new ExportTypeXml(filename);
                    break;
                case FileType.Csv:
                    exporter = new ExportTypeCsv(filename);
                    break;
                case FileType.Sql:
                    exporter = new ExportTypeSql(filename);
                    break;
                case FileType.Undo:
                    exporter = new ExportTypeUndo(filename);
                    break;
                case FileType.Redo:
                    exporter = new ExportTypeRedo(filename);
                    break;
                case FileType.Html:
                    exporter = new ExportTypeHtml(filename);
                    break;
                case FileType.Bulk:
                    exporter = new ExportTypeBulk(filename, actualDataFile, actualDataFileDetails);
                    break;
            }

            // Checked rows become their sequence numbers in grid order. Otherwise all sequence
            // numbers of the current result are used.
            if (exportCheckedRows)
            {
                checkedIndexes = GetCheckedIndexes().AsReadOnly();
            }
            else
            {
                checkedIndexes = GetAllIndexes();
            }

            // The model stores the exporter and sequence numbers, and AuditProgress.Show with the
            // Export type then drives the work. A false result ends the method before the user is
            // asked to open the file.
            Model.SetExportParameters(exporter, checkedIndexes);

            if (!AuditProgress.Show(this, this.Model, AuditProgressFormType.Export, null))
            {
                return;
            }

            try
            {

                // Bulk output is never offered for opening. For the other types the user is asked
                // first.
                if (exportType != FileType.Bulk)
                {
                    if (Messages.ShowQuestion(GuiStrings.OpenExportedFileQuestion) == DialogResult.Yes)
                    {
                        switch (exportType)
                        {
                            case FileType.Sql:
                                // Builds the external editor argument as the quoted editor string
                                // followed by its arguments. For example, editor ed.exe with -n
                                // becomes "ed.exe" -n.
                                string arg = String.Format(CultureInfo.InvariantCulture, @"""{0}"" {1}",
                                                   LogCommon.RootOptions.OtherEditorString,
                                                   LogCommon.RootOptions.OtherEditorArguments);

                                LogCommon.ShowScript(
                                    Model.Project.Session,
                                    filename,
                                    filename,
                                    true,
                                    Properties.Resources.Log,
                                    LogCommon.RootOptions.CurrentEditorType,
                                    arg);
                                break;
                            case FileType.Xml:
                            case FileType.Csv:
                            case FileType.Html:
                                // Opens the file with the program associated with its extension.
                                Process.Start(filename);
                                break;
                        }
                    }
                }
            }
            catch (NullReferenceException exception)
            {
                Logger.Exception(exception);
                throw;
            }
            catch (Exception exception)
            {
                Messages.ShowException(exception,"");
            }
        }

        private ReadOnlyCollection<Lsn> GetAllIndexes()
        {
            // Every sequence number in the current result, in grid order.
            return Model.DataManager.GetSequenceNumbers();
        }

        /// <summary>
        /// Maps checked positions to sequence numbers. For example, sequence numbers L10, L11, L12
        /// and L13 with rows 1 and 3 checked give L11 and L13. Checked keys beyond the result's
        /// length are never reached.
        /// </summary>
        private List<Lsn> GetCheckedIndexes()
        {
            List<Lsn> bitArray = new List<Lsn>();

            int i = 0;
            foreach (Lsn lsn in Model.DataManager.GetSequenceNumbers())
            {
                if (axOptimizedGrid.CheckedRows.ContainsKey(i)) bitArray.Add(lsn);
                i++;
            }

            return bitArray;
        }

        /// <summary>
        /// Returns the captions of grid columns whose Column value is not among the defaults. Keys
        /// that do not parse as a Column are skipped through the catch blocks.
        /// </summary>
        private string[] GetUncheckedColumns()
        {
            List<string> notAdded = new List<string>();

            foreach (GridEXColumn column in axOptimizedGrid.Grid.RootTable.Columns)
            {
                try
                {
                    Column newColumn = (Column)Enum.Parse(
                        typeof(Column), column.Key);
                    if (!LogGridColumns.DefaultColumns.Contains(newColumn))
                    {
                        notAdded.Add(column.Caption);
                    }
                }
                catch (ArgumentNullException)
                {
                }
                catch (ArgumentException)
                {
                }
            }

            return notAdded.ToArray();
        }

        /// <summary>
        /// Same mapping as GetCheckedIndexes, but over SelectedRows. CreateUndoRedoScript uses it
        /// when nothing is checked.
        /// </summary>
        private List<Lsn> GetSelectedIndices()
        {
            List<Lsn> bitArray = new List<Lsn>();

            int i = 0;
            foreach (Lsn lsn in Model.DataManager.GetSequenceNumbers())
            {
                if (axOptimizedGrid.SelectedRows.ContainsKey(i))
                {
                    bitArray.Add(lsn);
                }
                i++;
            }

            return bitArray;
        }

        /// <summary>
        /// Ends the suppression started in FilterClearing, stores the cleared filter, recounts the
        /// filtered records and then refreshes the grid.
        /// </summary>
        private void GridFilter_FilterCleared(object sender, EventArgs e)
        {
            controlIniting = false;

            Model.Project.GridFilter.SaveFilterState();
            Model.DataManager.UpdateFilteredRecordCount();

            axOptimizedGrid.FireSelectionChanged();
            axOptimizedGrid.RefreshGrid();
        }

        /// <summary>
        /// Suppresses FilterChanged for the coming property changes and hides any filter message.
        /// </summary>
        private void GridFilter_FilterClearing(object sender, EventArgs e)
        {
            controlIniting = true;
            SetFilterState(FilterInfoState.NoMessage);
        }

        /// <summary>
        /// Check if callings components are set to read-only mode
        /// </summary>
        /// <returns>true or false</returns>
        private bool DisableContextMenu()
        {
            // While a filter is being applied or cancelled, contextMenu_Popup leaves command
            // states as they are.
            return (this.filterInfoState == FilterInfoState.CancelingFilter ||
                    this.filterInfoState == FilterInfoState.ApplyingFilter);
        }

        /// <summary>
        /// Removes the grid columns that are not selected in the project.
        /// </summary>
        private void RemoveUnselectedColumns()
        {
            // Every Column value missing from the project's selected list is removed from the grid
            // by its name.
            IEnumerable<Column> allColumns = Enum.GetValues(typeof(Column)).Cast<Column>();

            foreach (Column column in allColumns)
            {
                if (!Model.Project.SelectedColumns.ColumnsList.Contains(column))
                {
                    axOptimizedGrid.Grid.RootTable.Columns.Remove(column.ToString());
                }
            }
        }

        /// <summary>
        /// Updates global visible columns list according to current selection.
        /// </summary>
        private void UpdateVisibleColumns(GridEX fieldChooserSource)
        {
            // Copies the chooser's visibility to the grid and skips chooser columns the grid no
            // longer has. The new visible set, in chooser column order, replaces
            // Model.GridVisibleColumns, which ShowFind passes to the find form.
            List<Column> visCols = new List<Column>();

            foreach (GridEXColumn column in fieldChooserSource.RootTable.Columns)
            {
                //skip columns that are not present in the grid
                if (!axOptimizedGrid.Grid.RootTable.Columns.Contains(column.Key))
                    continue;
                GridEXColumn columnToUpdate = axOptimizedGrid.Grid.RootTable.Columns[column.Key];

                columnToUpdate.Visible = column.Visible;

                if (columnToUpdate.Visible)
                {
                    Column enumOfColumn = (Column)Enum.Parse(
                        typeof(Column), column.Key);
                    visCols.Add(enumOfColumn);
                }
            }
            Model.GridVisibleColumns = visCols;
        }

        /// <summary>
        /// Handles the apply, cancel and cancel filtering links of the filter message.
        /// </summary>
        private void llbFilterInfo_LinkClicked(object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            // LinkData holds the FilterMessageLinkType stored by SetFilterState.
            if ((FilterMessageLinkType)e.Link.LinkData == FilterMessageLinkType.Apply)
            {//begin filtering
                // If validation fails nothing changes, and the Apply and Cancel message stays.
                if (Model.Project.GridFilter.Validate())
                {
                    // Both flags are reset before filtering starts, so the new result scrolls to
                    // row 0 and a cancel request from an earlier run has no effect.
                    this._autoScrollToFirstOperation = true;
                    this.cancelFiltering = false;
                    SetFilterState(FilterInfoState.ApplyingFilter);
                    OnApplyingFilter(true);
                    // StartFiltering receives the filter first. ApplyFilterAsync then runs
                    // ExecuteFiltering, and ApplyFilterCompleted receives its bool result.
                    Model.DataManager.StartFiltering(Model.Project.GridFilter);
                    Helper.CallAsyncUI<bool>(ApplyFilterAsync, ApplyFilterCompleted);
                }
            }
            else if ((FilterMessageLinkType)e.Link.LinkData == FilterMessageLinkType.Cancel)
            {
                // Undoes the filter edits that raised the message and hides the message.
                Model.Project.GridFilter.RollbackState();
                SetFilterState(FilterInfoState.NoMessage);
            }
            else if ((FilterMessageLinkType)e.Link.LinkData == FilterMessageLinkType.CancelFiltering)
            {//switch state to canceling
                // Raises the flag that ExecuteFiltering reads by reference. The Canceling state
                // removes all links until the run ends.
                this.cancelFiltering = true;
                SetFilterState(FilterInfoState.CancelingFilter);
            }
        }

        private bool ApplyFilterAsync(AsyncOperationEx operation)
        {
            // The returned bool reaches ApplyFilterCompleted as its canceled argument.
            return Model.DataManager.ExecuteFiltering(ref cancelFiltering);
        }

        private void ApplyFilterCompleted(bool canceled)
        {
            // On success the filter is saved, and checks and selections are cleared because their
            // position keys referred to the previous result.
            if (!canceled)
            {
                Model.Project.GridFilter.SaveFilterState();
                axOptimizedGrid.CheckedRows.Clear();
                axOptimizedGrid.SelectedRows.Clear();
                axOptimizedGrid.RefreshRowsStaus();
                axOptimizedGrid.RefreshGrid();
                axOptimizedGrid.FireSelectionChanged();
            }
            else
            {
                // On cancel the filter edits are undone.
                Model.Project.GridFilter.RollbackState();
            }

            // Both outcomes end with the message hidden and the host told that the wait is over.
            SetFilterState(FilterInfoState.NoMessage);
            OnApplyingFilter(false);
        }

        /// <summary>
        /// Called when the data manager has more rows. It re-posts itself to the UI thread and
        /// stops if the handle is not created yet or the control has been disposed.
        /// </summary>
        private void DataManager_RequestRow()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ThreadStart(this.DataManager_RequestRow));
                return;
            }
            if (!IsHandleCreated)
            {
                return;
            }

            if (_disposed == 1)
            {
                return;
            }

            // When UpdateRowsCount returns false, the rest of the refresh is skipped.
            if (!axOptimizedGrid.UpdateRowsCount(Model.DataManager.GetFilteredRowsCount()))
            {
                return;
            }

            // Shows the number of filtered records processed so far in the progress label.
            lblFilterProgress.Text = String.Format(GuiStrings.ReadingLogRecordsProcessed,
                                                   this.Model.DataManager.GetFilteredRowsCount());
            axOptimizedGrid.RefreshRowsStaus();
            axOptimizedGrid.RefreshGrid();


            if (_autoScrollToFirstOperation)
            {
                try
                {
                    // A failure to take focus is ignored, so the scroll to the first row still
                    // happens.
                    axOptimizedGrid.Focus();
                }
                catch
                {
                }
                axOptimizedGrid.CurrentRowPosition = 0;
                // Cleared so later batches do not pull the user back to the top.
                _autoScrollToFirstOperation = false;
            }
        }

        /// <summary>
        /// Hook into AxMainGrid ApplingFilter event with eventargs
        /// </summary>
        /// <param name="waitForDataManager">
        /// Should we wait for datamanager or we know that we already have data
        /// </param>
        private void OnApplyingFilter(bool waitForDataManager)
        {
            // Called with true when filtering starts, so the host waits for the data manager, and
            // with false when it ends.
            if (this.ApplyingFilterEventHandler != null)
            {
                this.ApplyingFilterEventHandler(this, new AplyingFilterEventArgs(waitForDataManager));
            }
        }

        /// <summary>
        /// Raises the CommandsUpdate event
        /// </summary>
        private void OnCommandsUpdate()
        {
            // A new CancelEventArgs is passed each time, and its Cancel value is not read
            // afterwards.
            if (CommandsUpdate != null)
            {
                CommandsUpdate(this, new System.ComponentModel.CancelEventArgs());
            }
        }

        /// <summary>
        /// Handler for FindClicked, run on the UI thread through a synchronous Invoke. A find-all
        /// click clears SearchIsFinished so a new search can offer to wrap around again. The search
        /// range runs from the current row to the row count.
        /// </summary>
        private void frmLogFind_OperationFindClicked(object sender, SearchOptions searchOptions, bool findAll, bool bSearchInVisibleColumns, bool bSearchUp, bool bMarkRows, ISearchProgress searchProgress)
        {
            if (InvokeRequired)
            {
                Invoke(new LogFindForm.FindClickEventHandler(frmLogFind_OperationFindClicked), sender, searchOptions,
                        findAll, bSearchInVisibleColumns, bSearchUp, bMarkRows, searchProgress);
                return;
            }

            // a new search starts, reset the finished state of the form
            if (findAll)
            {
                LogFindForm form = sender as LogFindForm;

                if (form != null) form.SearchIsFinished = false;
            }

            DoSearch(sender, searchOptions, findAll, bSearchInVisibleColumns, bSearchUp, bMarkRows, searchProgress, axOptimizedGrid.CurrentRowPosition, axOptimizedGrid.RowsCount);
        }

        /// <summary>
        /// A find-all search covers firstPosition to lastPosition. Otherwise the search steps from
        /// the current row. A hit moves the current row, and a search up or a mark-rows search also
        /// raises DetailsSearchRequested.
        /// </summary>
        private void DoSearch(object sender, SearchOptions searchOptions, bool findAll, bool bSearchInVisibleColumns, bool bSearchUp,
                              bool bMarkRows, 
                              SelsaRen.Log.Gui.Classes.ISearchProgress searchProgress, int firstPosition, int lastPosition)
        {
            int position;

            if (findAll)
            {
                position = Model.DataManager.Search(searchOptions, bSearchInVisibleColumns, bSearchUp, bMarkRows, firstPosition, lastPosition, searchProgress);
            }
            else
            {
                position = Model.DataManager.Search(axOptimizedGrid.CurrentRowPosition, lastPosition, searchProgress,
                                                    bSearchUp,
                                                    bMarkRows);
            }

            LogFindForm searchForm = sender as LogFindForm;

            if (position >= 0)
            {
                axOptimizedGrid.CurrentRowPosition = position;

                if (bSearchUp || bMarkRows)
                {
                    if (DetailsSearchRequested != null)
                    {
                        DetailsSearchRequested(this, new DetailsSearchEventsArgs(searchOptions, bSearchUp, bMarkRows));
                    }
                }

                if (searchForm != null)
                    searchForm.DisableSearchControlls(false);
            }
            else if (searchForm != null)
                searchForm.DisableSearchControlls(true);

            // A result of -1 means the end was reached without a hit. The first time, the user may
            // wrap around: an upward search then covers RowsCount down to firstPosition - 1, and a
            // downward search covers -1 up to firstPosition + 1. For example, a downward search
            // started at row 40 wraps to the range -1 to 41.
            if (position == -1)
            {
                if (!searchForm.SearchIsFinished)
                {
                    if (Messages.ShowQuestion(GuiStrings.SearchIsComplete) == DialogResult.Yes)
                    {
                        // Setting this before recursing limits the wrap to once. A second -1 shows
                        // "nothing found" instead.
                        searchForm.SearchIsFinished = true;

                        // start search from the start if is search up, and from the end of the log if is search down
                        if (searchOptions.IsSearchUp)
                            DoSearch(sender, searchOptions, true, bSearchInVisibleColumns, bSearchUp, bMarkRows, searchProgress, axOptimizedGrid.RowsCount, firstPosition - 1);
                        else
                            DoSearch(sender, searchOptions, true, bSearchInVisibleColumns, bSearchUp, bMarkRows, searchProgress, -1, firstPosition + 1); 
                    }
                }
                else
                {
                    Messages.Show(GuiStrings.FindNothingFound);
                }
            }
        }

        private void OnRefreshRequest()
        {
            if (RefreshRequest != null)
            {
                RefreshRequest(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fills the grid's row wrappers for one page. It fetches count rows from startRow and
        /// copies each into the matching wrapper in source order, keeping the wrapper's own Checked
        /// value. If fewer rows come back, for example at the end of the data, the page is left
        /// unchanged.
        /// </summary>
        private void axOptimizedGrid_RequestRow(IEnumerable<LogOperationWrapper> source, int startRow, int count)
        {
            if (this.Model != null && this.Model.DataManager != null)
            {
                ReadOnlyCollection<LogOperationWrapper> dataToDisplay = this.Model.DataManager.GetRows(startRow, count);

                //If count is the same as the grid's page size the dataset is valid and
                //the grid will be updated with new data.
                if (dataToDisplay.Count != count)
                {
                    return;
                }
                int i = 0;
                foreach (LogOperationWrapper fromGrid in source)
                {
                    bool check = fromGrid.Checked;

                    dataToDisplay[i].CopyTo(fromGrid);

                    fromGrid.Checked = check;
                    i++;
                }
                return;
            }
        }

        /// <summary>
        /// Assigns images to the cmd-prefixed commands and the trial icon. It must run after
        /// InitializeComponent has created them.
        /// </summary>
        private void LoadIcons()
        {
            this.cmdRefresh.Image = Properties.Resources.Refresh_small;
            this.cmdFind.Image = Properties.Resources.Edit_Find_small;
            this.cmdSelectAllRows.Image = Properties.Resources.SelectAll_small;
            this.cmdSelectTransaction.Image = Properties.Resources.SelectTransaction_small;
            this.cmdCheckAll.Image = Properties.Resources.CheckAll_small;
            this.cmdUncheckAll.Image = Properties.Resources.UncheckAll_small;
            this.cmdCheckSelected.Image = Properties.Resources.Check_Selected_Small;
            this.cmdUncheckSelected.Image = Properties.Resources.Uncheck_Selected_small;
            this.cmdAutoResize.Image = Properties.Resources.Column_Size;
            this.cmdSelectColumns.Image = Properties.Resources.Select_Columns_small;
            this.cmdExportCheckedMain.Image = Properties.Resources.Table_Export_small;
            this.cmdExportCheckedCSV.Image = Properties.Resources.Export_CSV_small;
            this.cmdExportCheckedXML.Image = Properties.Resources.Export_XML_small;
            this.cmdExportCheckedSQL.Image = Properties.Resources.ExportToSQL_Script_small;
            this.cmdExportCheckedHTML.Image = Properties.Resources.Export_HTML_small;
            this.cmdExportCheckedBulk.Image = Properties.Resources.ExportToSQL_Bulk_small;
            this.cmdCreateUndoScript.Image = Properties.Resources.CreateUndo_Script_small;
            this.cmdCreateRedoScript.Image = Properties.Resources.CreateRedo_Script_small;
            this.cmdCopyToClipboard.Image = Properties.Resources.Copy_Rows_Clipboard_small;
            this.cmdPrint.Image = Properties.Resources.Print_small;
            this.cmdPrintPreview.Image = Properties.Resources.Print_Preview_small;

            pbTrial.Image = Properties.Resources.Warning_small;
        }

        /// <summary>
        /// Creates the sql script based on multiple items.
        /// </summary>
        /// <param name="redo">if set to <c>true</c> it creates redo script, otherwise undo script</param>
        /// <param name="getCheckedIndexes">if set to <c>true</c> it uses checked indexes, otherwise all operations</param>
        private void CreateUndoRedoScript(bool redo, bool getCheckedIndexes)
        {
            // Uses checked rows, then selected rows when none are checked, or every row when
            // getCheckedIndexes is false. It does nothing but show a message when the list is
            // empty.
            List<Lsn> transactions = null;

            if (getCheckedIndexes)
            {
                //First try to use checked transactions
                transactions = GetCheckedIndexes();

                //if there are no checked transactions use selected transactions
                if (transactions.Count == 0)
                {
                    transactions = GetSelectedIndices();
                }
            }
            else
            {
                transactions = new List<Lsn>(GetAllIndexes());
            }

            if (transactions.Count == 0)
            {
                Messages.ShowMessage(GuiStrings.NoOperations, string.Empty);
                return;
            }

            // As in Export, a visible progress panel means auditing must be stopped first, and
            // declining cancels.
            if (tlpProgress.Visible)
            {
                if (StopAuditorForm.Show(ParentForm, GuiStrings.MainGridExportValidationInfo))
                    this.Model.StopAuditing(null);
                else
                    return;
            }

            string undoScript;
            List<Lsn> allTransactions = new List<Lsn>();

            if (!redo)
            {
                // An undo script takes the operations in reverse. For example, L1, L2, L3 becomes
                // L3, L2, L1, while a redo keeps L1, L2, L3.
                transactions.Reverse();
            }

            allTransactions = transactions;

            // The script always goes to the default output folder as RedoScript.sql or
            // UndoScript.sql, so the same name is used on every run.
            undoScript = Path.Combine(LogCommon.RootOptions.DefaultOutputDir, (redo ? "Redo" : "Undo") + "Script.sql");

            // A location that cannot be written to ends the method with a warning, before any
            // export starts.
            if (!LogCommon.CheckFileWritableStatus(undoScript))
            {
                Messages.ShowWarning(string.Format(CultureInfo.CurrentCulture, GuiStrings.LocationNotWritable, undoScript));
                return;
            }

            if (!String.IsNullOrEmpty(undoScript))
            {
                try
                {
                    if (redo)
                    {
                        Model.SetExportParameters(new ExportTypeRedo(undoScript), allTransactions.AsReadOnly());
                    }
                    else
                    {
                        Model.SetExportParameters(new ExportTypeUndo(undoScript), allTransactions.AsReadOnly());
                    }

                    // A false result from the progress form means the script is not opened.
                    if (!AuditProgress.Show(this, this.Model, AuditProgressFormType.Export, null))
                    {
                        return;
                    }
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    // Failures while setting up or running the export are logged and shown, and
                    // the script is not opened.
                    Logger.Exception(ex);
                    Messages.ShowException(ex, "");
                    return;
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    Messages.ShowException(ex, "");
                    return;
                }

                string title = string.Format("{0} Script", (redo ? "Redo" : "Undo"));

                string arg = String.Format(CultureInfo.InvariantCulture, @"""{0}"" {1}",
                                        LogCommon.RootOptions.OtherEditorString,
                                        LogCommon.RootOptions.OtherEditorArguments);

                // Opens the written script titled "Redo Script" or "Undo Script", using the
                // current editor type and the quoted external editor argument.
                LogCommon.ShowScript(Model.Project.Session, title, undoScript, false, null, LogCommon.RootOptions.CurrentEditorType,
                                     arg);
            }            
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Delegate that FinishStep uses to post itself to the UI thread.
        /// </summary>
        private delegate void FinishStepDelegate();

        /// <summary>
        /// Delegate that SetStepProgress uses to post itself to the UI thread.
        /// </summary>
        private delegate void SetStepProgressDelegate(string progressText, int progress);

        /// <summary>
        /// Stored as LinkData on filter message links and compared in llbFilterInfo_LinkClicked.
        /// </summary>
        private enum FilterMessageLinkType
        {
            Apply = 0,
            Cancel = 1,
            CancelFiltering = 2,
        }

        /// <summary>
        /// Drives the filter panel in SetFilterState and the popup rule in DisableContextMenu.
        /// NoMessage hides the panel and the other values show it.
        /// </summary>
        private enum FilterInfoState
        {
            NoMessage = 0,
            NormalFilter = 1,
            ApplyingFilter = 2,
            CancelingFilter = 3,
        }

        #endregion
    }
}
