namespace SelsaRen.Log.Controls.Options
{
    partial class Options
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Overrides the <c>Dispose</c> method.
        /// </summary>
        /// <param name="disposing">
        ///  Boolean value that specifies if explicit placement of the object, such as 
        /// in <c>using</c> block has been used.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
        private void InitializeComponent()
        {
            this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.pageGeneral = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrGeneral = new SelsaRen.Log.Controls.Options.General();
            this.pageScriptEditor = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrScriptEditor = new SelsaRen.Log.Controls.Options.ScriptEditor();
            this.pageApplicationLog = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrCleanAppLogData = new SelsaRen.Log.Controls.Options.CleanAppLogData();
            this.pageTransactions = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrTransactionFilter = new SelsaRen.LogRecover.Controls.Wizard.TransactionFilter();
            this.pageOperations = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.usrLogOperationFilter = new SelsaRen.LogRecover.Controls.Wizard.OperationsFilter();
            this.navigation = new SelsaRen.Log.Controls.Options.CustomAccordionControl();
            this.accordionControlElement1 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemGeneral = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemScriptEditor = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemApplicationLog = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemTransactions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.itemOperations = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
            this.navigationFrame.SuspendLayout();
            this.pageGeneral.SuspendLayout();
            this.pageScriptEditor.SuspendLayout();
            this.pageApplicationLog.SuspendLayout();
            this.pageTransactions.SuspendLayout();
            this.pageOperations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navigation)).BeginInit();
            this.SuspendLayout();
            // 
            // navigationFrame
            // 
            this.navigationFrame.Controls.Add(this.pageGeneral);
            this.navigationFrame.Controls.Add(this.pageScriptEditor);
            this.navigationFrame.Controls.Add(this.pageApplicationLog);
            this.navigationFrame.Controls.Add(this.pageTransactions);
            this.navigationFrame.Controls.Add(this.pageOperations);
            this.navigationFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationFrame.Location = new System.Drawing.Point(149, 0);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.pageGeneral,
            this.pageScriptEditor,
            this.pageApplicationLog,
            this.pageTransactions,
            this.pageOperations});
            this.navigationFrame.SelectedPage = this.pageGeneral;
            this.navigationFrame.Size = new System.Drawing.Size(588, 556);
            this.navigationFrame.TabIndex = 5;
            this.navigationFrame.Text = "navigationFrame1";
            // 
            // 
            // 
            this.navigationFrame.TransitionAnimationProperties.FrameCount = 50;
            // 
            // pageGeneral
            // 
            this.pageGeneral.Caption = "pageGeneral";
            this.pageGeneral.Controls.Add(this.usrGeneral);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Size = new System.Drawing.Size(588, 556);
            // 
            // usrGeneral
            // 
            this.usrGeneral.AutoSize = true;
            this.usrGeneral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrGeneral.Location = new System.Drawing.Point(0, 0);
            this.usrGeneral.Name = "usrGeneral";
            this.usrGeneral.Options = null;
            this.usrGeneral.Size = new System.Drawing.Size(588, 556);
            this.usrGeneral.TabIndex = 0;
            // 
            // pageScriptEditor
            // 
            this.pageScriptEditor.Caption = "pageScriptEditor";
            this.pageScriptEditor.Controls.Add(this.usrScriptEditor);
            this.pageScriptEditor.Name = "pageScriptEditor";
            this.pageScriptEditor.Size = new System.Drawing.Size(588, 556);
            // 
            // usrScriptEditor
            // 
            this.usrScriptEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrScriptEditor.Location = new System.Drawing.Point(0, 0);
            this.usrScriptEditor.Name = "usrScriptEditor";
            this.usrScriptEditor.Options = null;
            this.usrScriptEditor.Size = new System.Drawing.Size(588, 556);
            this.usrScriptEditor.TabIndex = 0;
            // 
            // pageApplicationLog
            // 
            this.pageApplicationLog.Caption = "pageApplicationLog";
            this.pageApplicationLog.Controls.Add(this.usrCleanAppLogData);
            this.pageApplicationLog.Name = "pageApplicationLog";
            this.pageApplicationLog.Size = new System.Drawing.Size(588, 556);
            // 
            // usrCleanAppLogData
            // 
            this.usrCleanAppLogData.AutoSize = true;
            this.usrCleanAppLogData.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrCleanAppLogData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrCleanAppLogData.Location = new System.Drawing.Point(0, 0);
            this.usrCleanAppLogData.Name = "usrCleanAppLogData";
            this.usrCleanAppLogData.Options = null;
            this.usrCleanAppLogData.Size = new System.Drawing.Size(588, 556);
            this.usrCleanAppLogData.TabIndex = 0;
            // 
            // pageTransactions
            // 
            this.pageTransactions.Caption = "pageTransactions";
            this.pageTransactions.Controls.Add(this.usrTransactionFilter);
            this.pageTransactions.Name = "pageTransactions";
            this.pageTransactions.Size = new System.Drawing.Size(588, 556);
            // 
            // usrTransactionFilter
            // 
            this.usrTransactionFilter.AutoSize = true;
            this.usrTransactionFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrTransactionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrTransactionFilter.Location = new System.Drawing.Point(0, 0);
            this.usrTransactionFilter.Name = "usrTransactionFilter";
            this.usrTransactionFilter.OptionsTransactionState = null;
            this.usrTransactionFilter.Project = null;
            this.usrTransactionFilter.Size = new System.Drawing.Size(588, 556);
            this.usrTransactionFilter.TabIndex = 0;
            // 
            // pageOperations
            // 
            this.pageOperations.Caption = "pageOperations";
            this.pageOperations.Controls.Add(this.usrLogOperationFilter);
            this.pageOperations.Name = "pageOperations";
            this.pageOperations.Size = new System.Drawing.Size(588, 556);
            // 
            // usrLogOperationFilter
            // 
            this.usrLogOperationFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrLogOperationFilter.Location = new System.Drawing.Point(0, 0);
            this.usrLogOperationFilter.Name = "usrLogOperationFilter";
            this.usrLogOperationFilter.Project = null;
            this.usrLogOperationFilter.Size = new System.Drawing.Size(588, 556);
            this.usrLogOperationFilter.TabIndex = 0;
            // 
            // navigation
            // 
            this.navigation.AllowItemSelection = true;
            this.navigation.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.Default;
            this.navigation.Dock = System.Windows.Forms.DockStyle.Left;
            this.navigation.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.accordionControlElement1});
            this.navigation.Location = new System.Drawing.Point(0, 0);
            this.navigation.Name = "navigation";
            this.navigation.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
            this.navigation.ShowGroupExpandButtons = false;
            this.navigation.Size = new System.Drawing.Size(149, 556);
            this.navigation.TabIndex = 4;
            this.navigation.Text = "accordionControl1";
            this.navigation.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.navigation_SelectedElementChanged);
            // 
            // accordionControlElement1
            // 
            this.accordionControlElement1.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.itemGeneral,
            this.itemScriptEditor,
            this.itemApplicationLog,
            this.itemTransactions,
            this.itemOperations});
            this.accordionControlElement1.Expanded = true;
            this.accordionControlElement1.HeaderVisible = false;
            this.accordionControlElement1.Name = "accordionControlElement1";
            this.accordionControlElement1.Text = "Group";
            // 
            // itemGeneral
            // 
            this.itemGeneral.Name = "itemGeneral";
            this.itemGeneral.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemGeneral.Text = "General";
            // 
            // itemScriptEditor
            // 
            this.itemScriptEditor.Name = "itemScriptEditor";
            this.itemScriptEditor.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemScriptEditor.Text = "Script editor";
            // 
            // itemApplicationLog
            // 
            this.itemApplicationLog.Name = "itemApplicationLog";
            this.itemApplicationLog.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemApplicationLog.Text = "Application log";
            // 
            // itemTransactions
            // 
            this.itemTransactions.Name = "itemTransactions";
            this.itemTransactions.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemTransactions.Text = "Transactions";
            // 
            // itemOperations
            // 
            this.itemOperations.Name = "itemOperations";
            this.itemOperations.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            this.itemOperations.Text = "Operations";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.navigationFrame);
            this.Controls.Add(this.navigation);
            this.Name = "Options";
            this.Size = new System.Drawing.Size(737, 556);
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.pageGeneral.ResumeLayout(false);
            this.pageGeneral.PerformLayout();
            this.pageScriptEditor.ResumeLayout(false);
            this.pageApplicationLog.ResumeLayout(false);
            this.pageApplicationLog.PerformLayout();
            this.pageTransactions.ResumeLayout(false);
            this.pageTransactions.PerformLayout();
            this.pageOperations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navigation)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CustomAccordionControl navigation;
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;
        private DevExpress.XtraBars.Navigation.NavigationPage pageGeneral;
        private DevExpress.XtraBars.Navigation.NavigationPage pageScriptEditor;
        private ScriptEditor usrScriptEditor;
        private DevExpress.XtraBars.Navigation.NavigationPage pageApplicationLog;
        private CleanAppLogData usrCleanAppLogData;
        private DevExpress.XtraBars.Navigation.NavigationPage pageTransactions;
        private DevExpress.XtraBars.Navigation.NavigationPage pageOperations;
        private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement1;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemGeneral;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemScriptEditor;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemApplicationLog;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemTransactions;
        private DevExpress.XtraBars.Navigation.AccordionControlElement itemOperations;
        private SelsaRen.LogRecover.Controls.Wizard.TransactionFilter usrTransactionFilter;
        private SelsaRen.LogRecover.Controls.Wizard.OperationsFilter usrLogOperationFilter;
        private General usrGeneral;
    }
}
