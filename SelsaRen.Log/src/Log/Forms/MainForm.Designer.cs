namespace SelsaRen.Log.Forms
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(SplashScreen), true, true);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.rbnMain = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnNewProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpenProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnProjectSettings = new DevExpress.XtraBars.BarButtonItem();
            this.btnSaveProject = new DevExpress.XtraBars.BarButtonItem();
            this.popupSave = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnSaveAsProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshProject = new DevExpress.XtraBars.BarButtonItem();
            this.btnUndo = new DevExpress.XtraBars.BarButtonItem();
            this.btnRedo = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfter = new DevExpress.XtraBars.BarButtonItem();
            this.popupBeforeAfter = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnBeforeAfterXML = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterHTML = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterSQLScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterSQLBulk = new DevExpress.XtraBars.BarButtonItem();
            this.btnBeforeAfterDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.popupExport = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnExportXML = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportCSV = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportHTML = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportSQLScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportSQLBulk = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportDatabase = new DevExpress.XtraBars.BarButtonItem();
            this.btnFind = new DevExpress.XtraBars.BarButtonItem();
            this.btnCopyToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.btnSelectAllOperationsInTransaction = new DevExpress.XtraBars.BarButtonItem();
            this.btnOldTableIDMappings = new DevExpress.XtraBars.BarButtonItem();
            this.btnApplicationOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowFilter = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowOperationDetails = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowRowHistory = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowUndoScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowRedoScript = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowTransactionInformation = new DevExpress.XtraBars.BarButtonItem();
            this.lblDatabase = new DevExpress.XtraBars.BarStaticItem();
            this.lblServer = new DevExpress.XtraBars.BarStaticItem();
            this.btnSummary = new DevExpress.XtraBars.BarButtonItem();
            this.btnAutoSizeColumns = new DevExpress.XtraBars.BarButtonItem();
            this.btnSelectColumns = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataRecoveryDelete = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataRecoveryTruncate = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataRecoveryDrop = new DevExpress.XtraBars.BarButtonItem();
            this.btnDropBlob = new DevExpress.XtraBars.BarButtonItem();
            this.btnActiveBlob = new DevExpress.XtraBars.BarButtonItem();
            this.btnOtherDatabaseBackup = new DevExpress.XtraBars.BarButtonItem();
            this.btnDataRecoveryTlog = new DevExpress.XtraBars.BarButtonItem();
            this.lblTrial = new DevExpress.XtraBars.BarStaticItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgProject = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgRecover = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgExtract = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgActions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgResults = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgShowPanels = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.pnlMainContainer = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupBeforeAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // splashScreenManager
            // 
            splashScreenManager.ClosingDelay = 500;
            // 
            // rbnMain
            // 
            this.rbnMain.AllowMinimizeRibbon = true;
            this.rbnMain.ExpandCollapseItem.Id = 0;
            this.rbnMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.rbnMain.ExpandCollapseItem,
            this.btnNewProject,
            this.btnOpenProject,
            this.btnProjectSettings,
            this.btnSaveProject,
            this.btnRefreshProject,
            this.btnSaveAsProject,
            this.btnUndo,
            this.btnRedo,
            this.btnBeforeAfter,
            this.btnExport,
            this.btnFind,
            this.btnCopyToClipboard,
            this.btnSelectAllOperationsInTransaction,
            this.btnOldTableIDMappings,
            this.btnApplicationOptions,
            this.btnShowFilter,
            this.btnShowOperationDetails,
            this.btnShowRowHistory,
            this.btnShowUndoScript,
            this.btnShowRedoScript,
            this.btnShowTransactionInformation,
            this.lblDatabase,
            this.lblServer,
            this.btnSummary,
            this.btnBeforeAfterXML,
            this.btnBeforeAfterHTML,
            this.btnBeforeAfterSQLScript,
            this.btnBeforeAfterSQLBulk,
            this.btnBeforeAfterDatabase,
            this.btnExportXML,
            this.btnExportCSV,
            this.btnExportHTML,
            this.btnExportSQLScript,
            this.btnExportSQLBulk,
            this.btnExportDatabase,
            this.btnAutoSizeColumns,
            this.btnSelectColumns,
            this.btnDataRecoveryDelete,
            this.btnDataRecoveryTruncate,
            this.btnDataRecoveryDrop,
            this.btnDropBlob,
            this.btnActiveBlob,
            this.btnOtherDatabaseBackup,
            this.btnDataRecoveryTlog,
            this.lblTrial});
            this.rbnMain.Location = new System.Drawing.Point(0, 0);
            this.rbnMain.MaxItemId = 16;
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpView});
            this.rbnMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.rbnMain.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.rbnMain.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.rbnMain.ShowToolbarCustomizeItem = false;
            this.rbnMain.Size = new System.Drawing.Size(998, 147);
            this.rbnMain.StatusBar = this.ribbonStatusBar;
            this.rbnMain.Toolbar.ShowCustomizeItem = false;
            this.rbnMain.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // btnNewProject
            // 
            this.btnNewProject.Caption = "New";
            this.btnNewProject.Id = 1;
            this.btnNewProject.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.btnNewProject.Name = "btnNewProject";
            this.btnNewProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnNewProject.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
            this.btnNewProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewProject_ItemClick);
            // 
            // btnOpenProject
            // 
            this.btnOpenProject.Caption = "Open";
            this.btnOpenProject.Id = 2;
            this.btnOpenProject.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
            this.btnOpenProject.Name = "btnOpenProject";
            this.btnOpenProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnOpenProject.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
            this.btnOpenProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpenProject_ItemClick);
            // 
            // btnProjectSettings
            // 
            this.btnProjectSettings.Caption = "Settings";
            this.btnProjectSettings.Id = 3;
            this.btnProjectSettings.Name = "btnProjectSettings";
            this.btnProjectSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnProjectSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnProjectSettings_ItemClick);
            // 
            // btnSaveProject
            // 
            this.btnSaveProject.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnSaveProject.Caption = "Save";
            this.btnSaveProject.DropDownControl = this.popupSave;
            this.btnSaveProject.Id = 4;
            this.btnSaveProject.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.btnSaveProject.Name = "btnSaveProject";
            this.btnSaveProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSaveProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveProject_ItemClick);
            // 
            // popupSave
            // 
            this.popupSave.ItemLinks.Add(this.btnSaveAsProject);
            this.popupSave.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.popupSave.Name = "popupSave";
            this.popupSave.Ribbon = this.rbnMain;
            // 
            // btnSaveAsProject
            // 
            this.btnSaveAsProject.Caption = "Save as";
            this.btnSaveAsProject.Id = 6;
            this.btnSaveAsProject.Name = "btnSaveAsProject";
            this.btnSaveAsProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSaveAsProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSaveAsProject_ItemClick);
            // 
            // btnRefreshProject
            // 
            this.btnRefreshProject.Caption = "Refresh";
            this.btnRefreshProject.Id = 5;
            this.btnRefreshProject.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.btnRefreshProject.Name = "btnRefreshProject";
            this.btnRefreshProject.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnRefreshProject.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefreshProject_ItemClick);
            // 
            // btnUndo
            // 
            this.btnUndo.Caption = "Undo";
            this.btnUndo.Id = 7;
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUndo_ItemClick);
            // 
            // btnRedo
            // 
            this.btnRedo.Caption = "Redo";
            this.btnRedo.Id = 8;
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRedo_ItemClick);
            // 
            // btnBeforeAfter
            // 
            this.btnBeforeAfter.ActAsDropDown = true;
            this.btnBeforeAfter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnBeforeAfter.Caption = "Before-After";
            this.btnBeforeAfter.DropDownControl = this.popupBeforeAfter;
            this.btnBeforeAfter.Id = 9;
            this.btnBeforeAfter.Name = "btnBeforeAfter";
            this.btnBeforeAfter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // popupBeforeAfter
            // 
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterXML);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterHTML);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterSQLScript);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterSQLBulk);
            this.popupBeforeAfter.ItemLinks.Add(this.btnBeforeAfterDatabase);
            this.popupBeforeAfter.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.popupBeforeAfter.Name = "popupBeforeAfter";
            this.popupBeforeAfter.Ribbon = this.rbnMain;
            // 
            // btnBeforeAfterXML
            // 
            this.btnBeforeAfterXML.Caption = "XML";
            this.btnBeforeAfterXML.Id = 34;
            this.btnBeforeAfterXML.Name = "btnBeforeAfterXML";
            this.btnBeforeAfterXML.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnBeforeAfterXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterXML_ItemClick);
            // 
            // btnBeforeAfterHTML
            // 
            this.btnBeforeAfterHTML.Caption = "HTML";
            this.btnBeforeAfterHTML.Id = 35;
            this.btnBeforeAfterHTML.Name = "btnBeforeAfterHTML";
            this.btnBeforeAfterHTML.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnBeforeAfterHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterHTML_ItemClick);
            // 
            // btnBeforeAfterSQLScript
            // 
            this.btnBeforeAfterSQLScript.Caption = "SQL Script";
            this.btnBeforeAfterSQLScript.Id = 36;
            this.btnBeforeAfterSQLScript.Name = "btnBeforeAfterSQLScript";
            this.btnBeforeAfterSQLScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnBeforeAfterSQLScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterSQLScript_ItemClick);
            // 
            // btnBeforeAfterSQLBulk
            // 
            this.btnBeforeAfterSQLBulk.Caption = "SQL Bulk";
            this.btnBeforeAfterSQLBulk.Id = 37;
            this.btnBeforeAfterSQLBulk.Name = "btnBeforeAfterSQLBulk";
            this.btnBeforeAfterSQLBulk.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnBeforeAfterSQLBulk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterSQLBulk_ItemClick);
            // 
            // btnBeforeAfterDatabase
            // 
            this.btnBeforeAfterDatabase.Caption = "Database";
            this.btnBeforeAfterDatabase.Id = 38;
            this.btnBeforeAfterDatabase.Name = "btnBeforeAfterDatabase";
            this.btnBeforeAfterDatabase.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnBeforeAfterDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnBeforeAfterDatabase_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.ActAsDropDown = true;
            this.btnExport.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.btnExport.Caption = "Export";
            this.btnExport.DropDownControl = this.popupExport;
            this.btnExport.Id = 10;
            this.btnExport.Name = "btnExport";
            this.btnExport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // popupExport
            // 
            this.popupExport.ItemLinks.Add(this.btnExportXML);
            this.popupExport.ItemLinks.Add(this.btnExportCSV);
            this.popupExport.ItemLinks.Add(this.btnExportHTML);
            this.popupExport.ItemLinks.Add(this.btnExportSQLScript);
            this.popupExport.ItemLinks.Add(this.btnExportSQLBulk);
            this.popupExport.ItemLinks.Add(this.btnExportDatabase);
            this.popupExport.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.popupExport.Name = "popupExport";
            this.popupExport.Ribbon = this.rbnMain;
            // 
            // btnExportXML
            // 
            this.btnExportXML.Caption = "XML";
            this.btnExportXML.Id = 39;
            this.btnExportXML.Name = "btnExportXML";
            this.btnExportXML.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExportXML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportXML_ItemClick);
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.Caption = "CSV";
            this.btnExportCSV.Id = 40;
            this.btnExportCSV.Name = "btnExportCSV";
            this.btnExportCSV.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExportCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportCSV_ItemClick);
            // 
            // btnExportHTML
            // 
            this.btnExportHTML.Caption = "HTML";
            this.btnExportHTML.Id = 41;
            this.btnExportHTML.Name = "btnExportHTML";
            this.btnExportHTML.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExportHTML.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportHTML_ItemClick);
            // 
            // btnExportSQLScript
            // 
            this.btnExportSQLScript.Caption = "SQL Script";
            this.btnExportSQLScript.Id = 42;
            this.btnExportSQLScript.Name = "btnExportSQLScript";
            this.btnExportSQLScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExportSQLScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportSQLScript_ItemClick);
            // 
            // btnExportSQLBulk
            // 
            this.btnExportSQLBulk.Caption = "SQL Bulk";
            this.btnExportSQLBulk.Id = 43;
            this.btnExportSQLBulk.Name = "btnExportSQLBulk";
            this.btnExportSQLBulk.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExportSQLBulk.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportSQLBulk_ItemClick);
            // 
            // btnExportDatabase
            // 
            this.btnExportDatabase.Caption = "Database";
            this.btnExportDatabase.Id = 44;
            this.btnExportDatabase.Name = "btnExportDatabase";
            this.btnExportDatabase.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnExportDatabase.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportDatabase_ItemClick);
            // 
            // btnFind
            // 
            this.btnFind.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnFind.Caption = "Find";
            this.btnFind.Id = 11;
            this.btnFind.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
            this.btnFind.Name = "btnFind";
            this.btnFind.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFind.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
            this.btnFind.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFind_DownChanged);
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Caption = "Copy";
            this.btnCopyToClipboard.Id = 12;
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnCopyToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCopyToClipboard_ItemClick);
            // 
            // btnSelectAllOperationsInTransaction
            // 
            this.btnSelectAllOperationsInTransaction.Caption = "Select transaction";
            this.btnSelectAllOperationsInTransaction.Id = 13;
            this.btnSelectAllOperationsInTransaction.Name = "btnSelectAllOperationsInTransaction";
            this.btnSelectAllOperationsInTransaction.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSelectAllOperationsInTransaction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectAllOperationsInTransaction_ItemClick);
            // 
            // btnOldTableIDMappings
            // 
            this.btnOldTableIDMappings.Caption = "Old table ID mappings";
            this.btnOldTableIDMappings.Id = 14;
            this.btnOldTableIDMappings.Name = "btnOldTableIDMappings";
            this.btnOldTableIDMappings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnOldTableIDMappings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOldTableIDMappings_ItemClick);
            // 
            // btnApplicationOptions
            // 
            this.btnApplicationOptions.Caption = "Application options";
            this.btnApplicationOptions.Id = 15;
            this.btnApplicationOptions.Name = "btnApplicationOptions";
            this.btnApplicationOptions.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnApplicationOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnApplicationOptions_ItemClick);
            // 
            // btnShowFilter
            // 
            this.btnShowFilter.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowFilter.Caption = "Filter";
            this.btnShowFilter.Down = true;
            this.btnShowFilter.Id = 16;
            this.btnShowFilter.Name = "btnShowFilter";
            this.btnShowFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowFilter_ItemClick);
            // 
            // btnShowOperationDetails
            // 
            this.btnShowOperationDetails.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowOperationDetails.Caption = "Operation details";
            this.btnShowOperationDetails.Down = true;
            this.btnShowOperationDetails.Id = 17;
            this.btnShowOperationDetails.Name = "btnShowOperationDetails";
            this.btnShowOperationDetails.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowOperationDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowOperationDetails_ItemClick);
            // 
            // btnShowRowHistory
            // 
            this.btnShowRowHistory.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowRowHistory.Caption = "Row history";
            this.btnShowRowHistory.Down = true;
            this.btnShowRowHistory.Id = 18;
            this.btnShowRowHistory.Name = "btnShowRowHistory";
            this.btnShowRowHistory.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowRowHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowRowHistory_ItemClick);
            // 
            // btnShowUndoScript
            // 
            this.btnShowUndoScript.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowUndoScript.Caption = "Undo script";
            this.btnShowUndoScript.Down = true;
            this.btnShowUndoScript.Id = 19;
            this.btnShowUndoScript.Name = "btnShowUndoScript";
            this.btnShowUndoScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowUndoScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowUndoScript_ItemClick);
            // 
            // btnShowRedoScript
            // 
            this.btnShowRedoScript.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowRedoScript.Caption = "Redo script";
            this.btnShowRedoScript.Down = true;
            this.btnShowRedoScript.Id = 20;
            this.btnShowRedoScript.Name = "btnShowRedoScript";
            this.btnShowRedoScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowRedoScript.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowRedoScript_ItemClick);
            // 
            // btnShowTransactionInformation
            // 
            this.btnShowTransactionInformation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnShowTransactionInformation.Caption = "Transaction information";
            this.btnShowTransactionInformation.Down = true;
            this.btnShowTransactionInformation.Id = 21;
            this.btnShowTransactionInformation.Name = "btnShowTransactionInformation";
            this.btnShowTransactionInformation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnShowTransactionInformation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowTransactionInformation_ItemClick);
            // 
            // lblDatabase
            // 
            this.lblDatabase.Caption = "Database:";
            this.lblDatabase.Id = 31;
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // lblServer
            // 
            this.lblServer.Caption = "Server:";
            this.lblServer.Id = 32;
            this.lblServer.Name = "lblServer";
            this.lblServer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnSummary
            // 
            this.btnSummary.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnSummary.Caption = "Checked:";
            this.btnSummary.Id = 33;
            this.btnSummary.Name = "btnSummary";
            this.btnSummary.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.btnSummary.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSummary_ItemClick);
            // 
            // btnAutoSizeColumns
            // 
            this.btnAutoSizeColumns.Caption = "Auto size columns";
            this.btnAutoSizeColumns.Id = 3;
            this.btnAutoSizeColumns.Name = "btnAutoSizeColumns";
            this.btnAutoSizeColumns.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnAutoSizeColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAutoSizeColumns_ItemClick);
            // 
            // btnSelectColumns
            // 
            this.btnSelectColumns.Caption = "Select columns";
            this.btnSelectColumns.Id = 4;
            this.btnSelectColumns.Name = "btnSelectColumns";
            this.btnSelectColumns.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSelectColumns.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSelectColumns_ItemClick);
            // 
            // btnDataRecoveryDelete
            // 
            this.btnDataRecoveryDelete.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDataRecoveryDelete.Caption = "Deleted data";
            this.btnDataRecoveryDelete.Id = 8;
            this.btnDataRecoveryDelete.Name = "btnDataRecoveryDelete";
            this.btnDataRecoveryDelete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDataRecoveryDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataRecoveryDelete_ItemClick);
            // 
            // btnDataRecoveryTruncate
            // 
            this.btnDataRecoveryTruncate.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDataRecoveryTruncate.Caption = "Truncated data";
            this.btnDataRecoveryTruncate.Id = 9;
            this.btnDataRecoveryTruncate.Name = "btnDataRecoveryTruncate";
            this.btnDataRecoveryTruncate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDataRecoveryTruncate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataRecoveryTruncate_ItemClick);
            // 
            // btnDataRecoveryDrop
            // 
            this.btnDataRecoveryDrop.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDataRecoveryDrop.Caption = "Dropped table";
            this.btnDataRecoveryDrop.Id = 10;
            this.btnDataRecoveryDrop.Name = "btnDataRecoveryDrop";
            this.btnDataRecoveryDrop.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDataRecoveryDrop.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataRecoveryDrop_ItemClick);
            // 
            // btnDropBlob
            // 
            this.btnDropBlob.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDropBlob.Caption = "Deleted blobs";
            this.btnDropBlob.Id = 11;
            this.btnDropBlob.Name = "btnDropBlob";
            this.btnDropBlob.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDropBlob.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDropBlob_ItemClick);
            // 
            // btnActiveBlob
            // 
            this.btnActiveBlob.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnActiveBlob.Caption = "Blobs";
            this.btnActiveBlob.Id = 12;
            this.btnActiveBlob.Name = "btnActiveBlob";
            this.btnActiveBlob.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnActiveBlob.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnActiveBlob_ItemClick);
            // 
            // btnOtherDatabaseBackup
            // 
            this.btnOtherDatabaseBackup.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnOtherDatabaseBackup.Caption = "Data from backup";
            this.btnOtherDatabaseBackup.Id = 13;
            this.btnOtherDatabaseBackup.Name = "btnOtherDatabaseBackup";
            this.btnOtherDatabaseBackup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnOtherDatabaseBackup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOtherDatabaseBackup_ItemClick);
            // 
            // btnDataRecoveryTlog
            // 
            this.btnDataRecoveryTlog.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnDataRecoveryTlog.Caption = "Transaction log data";
            this.btnDataRecoveryTlog.Id = 14;
            this.btnDataRecoveryTlog.Name = "btnDataRecoveryTlog";
            this.btnDataRecoveryTlog.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnDataRecoveryTlog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDataRecoveryTlog_ItemClick);
            // 
            // lblTrial
            // 
            this.lblTrial.Caption = "Trial version: Only details of every 10th row will be available";
            this.lblTrial.Id = 15;
            this.lblTrial.Name = "lblTrial";
            this.lblTrial.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgProject,
            this.rpgRecover,
            this.rpgExtract,
            this.rpgActions,
            this.rpgResults,
            this.rpgTools});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // rpgProject
            // 
            this.rpgProject.AllowTextClipping = false;
            this.rpgProject.ItemLinks.Add(this.btnNewProject);
            this.rpgProject.ItemLinks.Add(this.btnOpenProject);
            this.rpgProject.ItemLinks.Add(this.btnProjectSettings);
            this.rpgProject.ItemLinks.Add(this.btnSaveProject);
            this.rpgProject.ItemLinks.Add(this.btnRefreshProject);
            this.rpgProject.Name = "rpgProject";
            this.rpgProject.ShowCaptionButton = false;
            this.rpgProject.Text = "Project";
            // 
            // rpgRecover
            // 
            this.rpgRecover.ItemLinks.Add(this.btnDataRecoveryTlog);
            this.rpgRecover.ItemLinks.Add(this.btnDataRecoveryDelete);
            this.rpgRecover.ItemLinks.Add(this.btnDataRecoveryTruncate);
            this.rpgRecover.ItemLinks.Add(this.btnDataRecoveryDrop);
            this.rpgRecover.ItemLinks.Add(this.btnDropBlob);
            this.rpgRecover.Name = "rpgRecover";
            this.rpgRecover.ShowCaptionButton = false;
            this.rpgRecover.Text = "Recover";
            // 
            // rpgExtract
            // 
            this.rpgExtract.ItemLinks.Add(this.btnActiveBlob);
            this.rpgExtract.ItemLinks.Add(this.btnOtherDatabaseBackup);
            this.rpgExtract.Name = "rpgExtract";
            this.rpgExtract.ShowCaptionButton = false;
            this.rpgExtract.Text = "Extract";
            // 
            // rpgActions
            // 
            this.rpgActions.ItemLinks.Add(this.btnUndo);
            this.rpgActions.ItemLinks.Add(this.btnRedo);
            this.rpgActions.ItemLinks.Add(this.btnBeforeAfter);
            this.rpgActions.ItemLinks.Add(this.btnExport);
            this.rpgActions.Name = "rpgActions";
            this.rpgActions.ShowCaptionButton = false;
            this.rpgActions.Text = "Actions";
            // 
            // rpgResults
            // 
            this.rpgResults.ItemLinks.Add(this.btnFind);
            this.rpgResults.ItemLinks.Add(this.btnCopyToClipboard);
            this.rpgResults.ItemLinks.Add(this.btnSelectAllOperationsInTransaction);
            this.rpgResults.ItemLinks.Add(this.btnAutoSizeColumns);
            this.rpgResults.Name = "rpgResults";
            this.rpgResults.ShowCaptionButton = false;
            this.rpgResults.Text = "Results";
            // 
            // rpgTools
            // 
            this.rpgTools.ItemLinks.Add(this.btnSelectColumns);
            this.rpgTools.ItemLinks.Add(this.btnOldTableIDMappings);
            this.rpgTools.ItemLinks.Add(this.btnApplicationOptions);
            this.rpgTools.Name = "rpgTools";
            this.rpgTools.ShowCaptionButton = false;
            this.rpgTools.Text = "Tools";
            // 
            // rpView
            // 
            this.rpView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgShowPanels});
            this.rpView.Name = "rpView";
            this.rpView.Text = "View";
            // 
            // rpgShowPanels
            // 
            this.rpgShowPanels.ItemLinks.Add(this.btnShowFilter);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowOperationDetails);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowRowHistory);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowUndoScript);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowRedoScript);
            this.rpgShowPanels.ItemLinks.Add(this.btnShowTransactionInformation);
            this.rpgShowPanels.Name = "rpgShowPanels";
            this.rpgShowPanels.ShowCaptionButton = false;
            this.rpgShowPanels.Text = "Show panels";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.lblTrial);
            this.ribbonStatusBar.ItemLinks.Add(this.lblServer);
            this.ribbonStatusBar.ItemLinks.Add(this.lblDatabase);
            this.ribbonStatusBar.ItemLinks.Add(this.btnSummary);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 706);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.rbnMain;
            this.ribbonStatusBar.Size = new System.Drawing.Size(998, 23);
            // 
            // pnlMainContainer
            // 
            this.pnlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainContainer.Location = new System.Drawing.Point(0, 147);
            this.pnlMainContainer.Name = "pnlMainContainer";
            this.pnlMainContainer.Size = new System.Drawing.Size(998, 559);
            this.pnlMainContainer.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(998, 729);
            this.Controls.Add(this.pnlMainContainer);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.rbnMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 730);
            this.Name = "MainForm";
            this.Ribbon = this.rbnMain;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.MainForm_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewMainForm_FormClosing);
            this.Load += new System.EventHandler(this.NewMainForm_Load);
            this.Shown += new System.EventHandler(this.NewMainForm_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupBeforeAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraBars.Ribbon.RibbonControl rbnMain;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgProject;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpView;
        private DevExpress.XtraBars.BarButtonItem btnNewProject;
        private DevExpress.XtraBars.BarButtonItem btnOpenProject;
        private DevExpress.XtraBars.BarButtonItem btnProjectSettings;
        private DevExpress.XtraBars.BarButtonItem btnSaveProject;
        private DevExpress.XtraBars.BarButtonItem btnRefreshProject;
        private DevExpress.XtraBars.PopupMenu popupSave;
        private DevExpress.XtraBars.BarButtonItem btnSaveAsProject;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgActions;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgResults;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTools;
        private DevExpress.XtraBars.BarButtonItem btnUndo;
        private DevExpress.XtraBars.BarButtonItem btnRedo;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfter;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.PopupMenu popupBeforeAfter;
        private DevExpress.XtraBars.PopupMenu popupExport;
        private DevExpress.XtraBars.BarButtonItem btnFind;
        private DevExpress.XtraBars.BarButtonItem btnCopyToClipboard;
        private DevExpress.XtraBars.BarButtonItem btnSelectAllOperationsInTransaction;
        private DevExpress.XtraBars.BarButtonItem btnOldTableIDMappings;
        private DevExpress.XtraBars.BarButtonItem btnApplicationOptions;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgShowPanels;
        private DevExpress.XtraBars.BarButtonItem btnShowFilter;
        private DevExpress.XtraBars.BarButtonItem btnShowOperationDetails;
        private DevExpress.XtraBars.BarButtonItem btnShowRowHistory;
        private DevExpress.XtraBars.BarButtonItem btnShowUndoScript;
        private DevExpress.XtraBars.BarButtonItem btnShowRedoScript;
        private DevExpress.XtraBars.BarButtonItem btnShowTransactionInformation;
        private DevExpress.XtraBars.BarStaticItem lblDatabase;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraBars.BarStaticItem lblServer;
        private DevExpress.XtraBars.BarButtonItem btnSummary;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterXML;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterHTML;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterSQLScript;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterSQLBulk;
        private DevExpress.XtraBars.BarButtonItem btnBeforeAfterDatabase;
        private DevExpress.XtraBars.BarButtonItem btnExportXML;
        private DevExpress.XtraBars.BarButtonItem btnExportCSV;
        private DevExpress.XtraBars.BarButtonItem btnExportHTML;
        private DevExpress.XtraBars.BarButtonItem btnExportSQLScript;
        private DevExpress.XtraBars.BarButtonItem btnExportSQLBulk;
        private DevExpress.XtraBars.BarButtonItem btnExportDatabase;
        private System.Windows.Forms.Panel pnlMainContainer;
        private DevExpress.XtraBars.BarButtonItem btnAutoSizeColumns;
        private DevExpress.XtraBars.BarButtonItem btnSelectColumns;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgRecover;
        private DevExpress.XtraBars.BarButtonItem btnDataRecoveryDelete;
        private DevExpress.XtraBars.BarButtonItem btnDataRecoveryTruncate;
        private DevExpress.XtraBars.BarButtonItem btnDataRecoveryDrop;
        private DevExpress.XtraBars.BarButtonItem btnDropBlob;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgExtract;
        private DevExpress.XtraBars.BarButtonItem btnActiveBlob;
        private DevExpress.XtraBars.BarButtonItem btnOtherDatabaseBackup;
        private DevExpress.XtraBars.BarButtonItem btnDataRecoveryTlog;
        private DevExpress.XtraBars.BarStaticItem lblTrial;
    }
}
