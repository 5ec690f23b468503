namespace SelsaRen.Log.Gui.Controls.Grid
{
    partial class MainGrid
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.usrVirtualGrid = new VirtualGrid();
            this.lblTrial = new global::SelsaRen.Common.UI.Controls.GroupTitle();
            this.gridPopup = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mnuRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.mnuFind = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSelectTransaction = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUncheckAll = new DevExpress.XtraBars.BarButtonItem();
            this.mnuAutoResize = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSelectColumns = new DevExpress.XtraBars.BarButtonItem();
            this.mnuUndo = new DevExpress.XtraBars.BarButtonItem();
            this.mnuRedo = new DevExpress.XtraBars.BarButtonItem();
            this.mnuBeforeAfter = new DevExpress.XtraBars.BarSubItem();
            this.mnuBaXml = new DevExpress.XtraBars.BarButtonItem();
            this.mnuBaHtml = new DevExpress.XtraBars.BarButtonItem();
            this.mnuBaSql = new DevExpress.XtraBars.BarButtonItem();
            this.mnuBaSqlBulk = new DevExpress.XtraBars.BarButtonItem();
            this.mnuBaDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.mnuExport = new DevExpress.XtraBars.BarSubItem();
            this.mnuXml = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCsv = new DevExpress.XtraBars.BarButtonItem();
            this.mnuHtml = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSql = new DevExpress.XtraBars.BarButtonItem();
            this.mnuSqlBulk = new DevExpress.XtraBars.BarButtonItem();
            this.mnuDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.mnuCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.progressControl = new global::SelsaRen.Common.UI.Controls.InlineProgress();
            ((System.ComponentModel.ISupportInitialize)(this.gridPopup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // usrVirtualGrid
            // 
            this.usrVirtualGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrVirtualGrid.Location = new System.Drawing.Point(0, 102);
            this.usrVirtualGrid.Name = "usrVirtualGrid";
            this.usrVirtualGrid.Size = new System.Drawing.Size(742, 478);
            this.usrVirtualGrid.TabIndex = 1;
            // 
            // lblTrial
            // 
            this.lblTrial.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrial.Appearance.Options.UseFont = true;
            this.lblTrial.AutoSize = true;
            this.lblTrial.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lblTrial.BottomSpacing = false;
            this.lblTrial.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTrial.Image = global::SelsaRen.Log.Gui.Properties.Resources.Warning_medium;
            this.lblTrial.Location = new System.Drawing.Point(0, 0);
            this.lblTrial.Margin = new System.Windows.Forms.Padding(0);
            this.lblTrial.Name = "lblTrial";
            this.lblTrial.Size = new System.Drawing.Size(742, 34);
            this.lblTrial.TabIndex = 12;
            this.lblTrial.Title = "Trial version: Only details of every 10th row will be available";
            this.lblTrial.TopSpacing = false;
            this.lblTrial.Visible = false;
            // 
            // gridPopup
            // 
            this.gridPopup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRefresh),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFind),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSelectTransaction, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUncheckAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuAutoResize, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSelectColumns),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndo, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuBeforeAfter),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuExport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopy, true)});
            this.gridPopup.Manager = this.barManager;
            this.gridPopup.Name = "gridPopup";
            this.gridPopup.BeforePopup += new System.ComponentModel.CancelEventHandler(this.gridPopup_BeforePopup);
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Caption = "Refresh";
            this.mnuRefresh.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Refresh_small;
            this.mnuRefresh.Id = 1;
            this.mnuRefresh.Name = "mnuRefresh";
            this.mnuRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuRefresh_ItemClick);
            // 
            // mnuFind
            // 
            this.mnuFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.mnuFind.Caption = "Find";
            this.mnuFind.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Edit_Find_small;
            this.mnuFind.Id = 2;
            this.mnuFind.Name = "mnuFind";
            this.mnuFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuFind_ItemClick);
            // 
            // mnuSelectTransaction
            // 
            this.mnuSelectTransaction.Caption = "Select transaction";
            this.mnuSelectTransaction.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.SelectTransaction_small;
            this.mnuSelectTransaction.Id = 3;
            this.mnuSelectTransaction.Name = "mnuSelectTransaction";
            this.mnuSelectTransaction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSelectTransaction_ItemClick);
            // 
            // mnuCheckAll
            // 
            this.mnuCheckAll.Caption = "Check all";
            this.mnuCheckAll.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.CheckAll_small;
            this.mnuCheckAll.Id = 4;
            this.mnuCheckAll.Name = "mnuCheckAll";
            this.mnuCheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCheckAll_ItemClick);
            // 
            // mnuUncheckAll
            // 
            this.mnuUncheckAll.Caption = "Uncheck all";
            this.mnuUncheckAll.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.UncheckAll_small;
            this.mnuUncheckAll.Id = 5;
            this.mnuUncheckAll.Name = "mnuUncheckAll";
            this.mnuUncheckAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuUncheckAll_ItemClick);
            // 
            // mnuAutoResize
            // 
            this.mnuAutoResize.Caption = "Auto size columns";
            this.mnuAutoResize.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Column_Size;
            this.mnuAutoResize.Id = 6;
            this.mnuAutoResize.Name = "mnuAutoResize";
            this.mnuAutoResize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuAutoResize_ItemClick);
            // 
            // mnuSelectColumns
            // 
            this.mnuSelectColumns.Caption = "Select columns";
            this.mnuSelectColumns.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Select_Columns_small;
            this.mnuSelectColumns.Id = 7;
            this.mnuSelectColumns.Name = "mnuSelectColumns";
            this.mnuSelectColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSelectColumns_ItemClick);
            // 
            // mnuUndo
            // 
            this.mnuUndo.Caption = "Create undo script";
            this.mnuUndo.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.CreateUndo_Script_small;
            this.mnuUndo.Id = 8;
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuUndo_ItemClick);
            // 
            // mnuRedo
            // 
            this.mnuRedo.Caption = "Create redo script";
            this.mnuRedo.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.CreateRedo_Script_small;
            this.mnuRedo.Id = 9;
            this.mnuRedo.Name = "mnuRedo";
            this.mnuRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuRedo_ItemClick);
            // 
            // mnuBeforeAfter
            // 
            this.mnuBeforeAfter.Caption = "Create Before-After report";
            this.mnuBeforeAfter.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.BeforeAfter_small;
            this.mnuBeforeAfter.Id = 10;
            this.mnuBeforeAfter.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuBaXml),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuBaHtml),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuBaSql),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuBaSqlBulk),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuBaDatabase)});
            this.mnuBeforeAfter.Name = "mnuBeforeAfter";
            // 
            // mnuBaXml
            // 
            this.mnuBaXml.Caption = "XML file";
            this.mnuBaXml.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Export_XML_small;
            this.mnuBaXml.Id = 13;
            this.mnuBaXml.Name = "mnuBaXml";
            this.mnuBaXml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBaXml_ItemClick);
            // 
            // mnuBaHtml
            // 
            this.mnuBaHtml.Caption = "HTML file";
            this.mnuBaHtml.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Export_HTML_small;
            this.mnuBaHtml.Id = 14;
            this.mnuBaHtml.Name = "mnuBaHtml";
            this.mnuBaHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBaHtml_ItemClick);
            // 
            // mnuBaSql
            // 
            this.mnuBaSql.Caption = "SQL script";
            this.mnuBaSql.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Script_small;
            this.mnuBaSql.Id = 15;
            this.mnuBaSql.Name = "mnuBaSql";
            this.mnuBaSql.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBaSql_ItemClick);
            // 
            // mnuBaSqlBulk
            // 
            this.mnuBaSqlBulk.Caption = "SQL bulk";
            this.mnuBaSqlBulk.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Bulk_small;
            this.mnuBaSqlBulk.Id = 16;
            this.mnuBaSqlBulk.Name = "mnuBaSqlBulk";
            this.mnuBaSqlBulk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBaSqlBulk_ItemClick);
            // 
            // mnuBaDatabase
            // 
            this.mnuBaDatabase.Caption = "Database";
            this.mnuBaDatabase.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.ExportToDatabase_small;
            this.mnuBaDatabase.Id = 22;
            this.mnuBaDatabase.Name = "mnuBaDatabase";
            this.mnuBaDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuBaDatabase_ItemClick);
            // 
            // mnuExport
            // 
            this.mnuExport.Caption = "Export";
            this.mnuExport.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Table_Export_small;
            this.mnuExport.Id = 11;
            this.mnuExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuXml),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCsv),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuHtml),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSql),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuSqlBulk),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDatabase)});
            this.mnuExport.Name = "mnuExport";
            // 
            // mnuXml
            // 
            this.mnuXml.Caption = "XML file";
            this.mnuXml.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Export_XML_small;
            this.mnuXml.Id = 17;
            this.mnuXml.Name = "mnuXml";
            this.mnuXml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuXml_ItemClick);
            // 
            // mnuCsv
            // 
            this.mnuCsv.Caption = "CSV file";
            this.mnuCsv.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Export_CSV_small;
            this.mnuCsv.Id = 18;
            this.mnuCsv.Name = "mnuCsv";
            this.mnuCsv.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCsv_ItemClick);
            // 
            // mnuHtml
            // 
            this.mnuHtml.Caption = "HTML file";
            this.mnuHtml.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Export_HTML_small;
            this.mnuHtml.Id = 19;
            this.mnuHtml.Name = "mnuHtml";
            this.mnuHtml.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHtml_ItemClick);
            // 
            // mnuSql
            // 
            this.mnuSql.Caption = "SQL script";
            this.mnuSql.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Script_small;
            this.mnuSql.Id = 20;
            this.mnuSql.Name = "mnuSql";
            this.mnuSql.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSql_ItemClick);
            // 
            // mnuSqlBulk
            // 
            this.mnuSqlBulk.Caption = "SQL bulk";
            this.mnuSqlBulk.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.ExportToSQL_Bulk_small;
            this.mnuSqlBulk.Id = 21;
            this.mnuSqlBulk.Name = "mnuSqlBulk";
            this.mnuSqlBulk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuSqlBulk_ItemClick);
            // 
            // mnuDatabase
            // 
            this.mnuDatabase.Caption = "Database";
            this.mnuDatabase.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.ExportToDatabase_small;
            this.mnuDatabase.Id = 23;
            this.mnuDatabase.Name = "mnuDatabase";
            this.mnuDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuDatabase_ItemClick);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Caption = "Copy rows to clipboard";
            this.mnuCopy.Glyph = global::SelsaRen.Log.Gui.Properties.Resources.Copy_small;
            this.mnuCopy.Id = 12;
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopy_ItemClick);
            // 
            // barManager
            // 
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.mnuRefresh,
            this.mnuFind,
            this.mnuSelectTransaction,
            this.mnuCheckAll,
            this.mnuUncheckAll,
            this.mnuAutoResize,
            this.mnuSelectColumns,
            this.mnuUndo,
            this.mnuRedo,
            this.mnuBeforeAfter,
            this.mnuExport,
            this.mnuCopy,
            this.mnuBaXml,
            this.mnuBaHtml,
            this.mnuBaSql,
            this.mnuBaSqlBulk,
            this.mnuXml,
            this.mnuCsv,
            this.mnuHtml,
            this.mnuSql,
            this.mnuSqlBulk,
            this.mnuBaDatabase,
            this.mnuDatabase});
            this.barManager.MaxItemId = 24;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(742, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 580);
            this.barDockControlBottom.Size = new System.Drawing.Size(742, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 580);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(742, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 580);
            // 
            // progressControl
            // 
            this.progressControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.progressControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressControl.Location = new System.Drawing.Point(0, 34);
            this.progressControl.Name = "progressControl";
            this.progressControl.Size = new System.Drawing.Size(742, 68);
            this.progressControl.TabIndex = 18;
            // 
            // MainGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.usrVirtualGrid);
            this.Controls.Add(this.progressControl);
            this.Controls.Add(this.lblTrial);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "MainGrid";
            this.Size = new System.Drawing.Size(742, 580);
            ((System.ComponentModel.ISupportInitialize)(this.gridPopup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private VirtualGrid usrVirtualGrid;
        private global::SelsaRen.Common.UI.Controls.GroupTitle lblTrial;
        private DevExpress.XtraBars.PopupMenu gridPopup;
        private DevExpress.XtraBars.BarButtonItem mnuRefresh;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem mnuFind;
        private DevExpress.XtraBars.BarButtonItem mnuSelectTransaction;
        private DevExpress.XtraBars.BarButtonItem mnuCheckAll;
        private DevExpress.XtraBars.BarButtonItem mnuUncheckAll;
        private DevExpress.XtraBars.BarButtonItem mnuAutoResize;
        private DevExpress.XtraBars.BarButtonItem mnuSelectColumns;
        private DevExpress.XtraBars.BarButtonItem mnuUndo;
        private DevExpress.XtraBars.BarButtonItem mnuRedo;
        private DevExpress.XtraBars.BarSubItem mnuBeforeAfter;
        private DevExpress.XtraBars.BarSubItem mnuExport;
        private DevExpress.XtraBars.BarButtonItem mnuCopy;
        private DevExpress.XtraBars.BarButtonItem mnuBaXml;
        private DevExpress.XtraBars.BarButtonItem mnuBaHtml;
        private DevExpress.XtraBars.BarButtonItem mnuBaSql;
        private DevExpress.XtraBars.BarButtonItem mnuBaSqlBulk;
        private DevExpress.XtraBars.BarButtonItem mnuXml;
        private DevExpress.XtraBars.BarButtonItem mnuCsv;
        private DevExpress.XtraBars.BarButtonItem mnuHtml;
        private DevExpress.XtraBars.BarButtonItem mnuSql;
        private DevExpress.XtraBars.BarButtonItem mnuSqlBulk;
        private DevExpress.XtraBars.BarButtonItem mnuBaDatabase;
        private DevExpress.XtraBars.BarButtonItem mnuDatabase;
        private global::SelsaRen.Common.UI.Controls.InlineProgress progressControl;
    }
}
