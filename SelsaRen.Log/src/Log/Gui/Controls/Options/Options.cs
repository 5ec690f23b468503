/*
 * Hosts the options dialog body: a left accordion with five items picks one of five pages in a
 * navigation frame, and each page holds one sub-editor control. Assigning GuiOptions hands the
 * same options object to the general, script editor and application-log editors. It also seeds the
 * operation and transaction filters from the options' default DML/DDL operation lists and
 * transaction state. ValidateControls goes the other way: it checks the general page and both
 * filters first, and only when all pass does it write each page's UI state back into the shared
 * options object.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraBars.Navigation;

using SelsaRen.Log.Gui.Controls.Wizard;
using SelsaRen.Common.DdlAuditing;

namespace SelsaRen.Log.Gui.Controls.Options
{
    public class Options : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Shared options object; the GuiOptions setter passes this same reference to the general,
        /// script editor and application-log pages.
        /// </summary>
        private GuiOptions m_options;

        private System.ComponentModel.IContainer components;
        private NavigationFrame navigationFrame;
        private NavigationPage pageGeneral;
        private General usrGeneral;
        private NavigationPage pageScriptEditor;
        private ScriptEditor usrScriptEditor;
        private NavigationPage pageApplicationLog;
        private NavigationPage pageTransactions;
        private NavigationPage pageOperations;
        private AccordionControl navigation;
        private CleanAppLogData usrCleanAppLogData;
        private AccordionControlElement accordionControlElement1;
        private AccordionControlElement itemGeneral;
        private AccordionControlElement itemScriptEditor;
        private AccordionControlElement itemApplicationLog;
        private AccordionControlElement itemTransactions;
        private AccordionControlElement itemOperations;
        private TransactionFilter usrTransactionFilter;
        private LogOperationsFilter usrLogOperationFilter;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Options()
        {
            this.InitializeComponent();
            // Starts the accordion on the General item; the frame's initial index 0 is also
            // pageGeneral, so the list and the visible page agree.
            this.navigation.SelectedElement = this.itemGeneral;
        }

        /// <summary>
        /// Get or set gui options.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public GuiOptions GuiOptions
        {
            get
            {
                return this.m_options;
            }
            set
            {
                this.m_options = value;
                // These three sub-editors receive the value even when it is null; the filter
                // seeding below runs only for a non-null value.
                this.usrGeneral.Options = value;
                this.usrScriptEditor.Options = value;
                this.usrCleanAppLogData.Options = value;

                if (value != null)
                {
                    m_options = value;
                    // A null default list is passed to the filter as null rather than as an empty
                    // list; a non-null array is copied into a new List, so the filter does not
                    // hold the options array itself.
                    if (m_options.DefaultDmlOperationsToDisplay == null)
                    {
                        this.usrLogOperationFilter.InitDataModificationOperationFilter(null);
                    }
                    else
                    {
                        this.usrLogOperationFilter.InitDataModificationOperationFilter
                            (new List<DmlOperationType>(m_options.DefaultDmlOperationsToDisplay));
                    }
                    if (m_options.DefaultDdlOperationsToDisplay== null)
                    {
                        this.usrLogOperationFilter.InitDataDefinitionOperationFilter(null);
                    }
                    else
                    {
                        this.usrLogOperationFilter.InitDataDefinitionOperationFilter
                            (new List<DdlOperationTypes>(m_options.DefaultDdlOperationsToDisplay));
                    }
                    this.usrLogOperationFilter.WarningVisible = false;
                    // The transaction state is assigned before UpdateUIFromProject so the refresh
                    // that follows has it available.
                    this.usrTransactionFilter.OptionsTransactionState = m_options.TransState;
                    this.usrTransactionFilter.UpdateUIFromProject();
                }
            }
        }

        /// <summary>
        /// Check the UI for correctness while changing the option page.
        /// </summary>
        /// <returns>True if all options are valid</returns>
        public bool ValidateControls()
        {
            // Stops at the first failing page, checked in the order General, transaction filter,
            // operation filter; on any failure nothing is written back and the caller gets false.
            if (!this.usrGeneral.ValidateControls()  || !this.usrTransactionFilter.CheckCorrectness() ||
                !this.usrLogOperationFilter.CheckCorrectness())
            {
                return false;
            }
            // Write-back starts only after every check has passed, so a failed validation leaves
            // the options object as it was.
            this.usrScriptEditor.UpdateOptionsFromUI();
            this.usrTransactionFilter.UpdateProjectFromUI();
            this.usrLogOperationFilter.UpdateProjectFromUI();
            // The filter's pass lists are copied into new arrays owned by the options object; the
            // GuiOptions setter seeds the filter from these arrays the next time it is assigned.
            m_options.DefaultDdlOperationsToDisplay = new List<DdlOperationTypes>(this.usrLogOperationFilter.DdlOperationTypesToPass).ToArray();
            m_options.DefaultDmlOperationsToDisplay = new List<DmlOperationType>(this.usrLogOperationFilter.DmlOperationTypesToPass).ToArray();

            this.usrCleanAppLogData.UpdateOptionsFromUI();
            return true;
        }

        /// <summary>
        /// Navigation element has changed.
        /// </summary>
        private void navigation_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            // Maps each accordion item to its page; an element outside this chain, such as the
            // group with its hidden header, leaves the current page unchanged.
            if(e.Element == this.itemGeneral)
            {
                this.navigationFrame.SelectedPage = this.pageGeneral;
            }
            else if(e.Element == this.itemScriptEditor)
            {
                this.navigationFrame.SelectedPage = this.pageScriptEditor;
            }
            else if(e.Element == this.itemApplicationLog)
            {
                this.navigationFrame.SelectedPage = this.pageApplicationLog;
            }
            else if (e.Element == this.itemTransactions)
            {
                this.navigationFrame.SelectedPage = this.pageTransactions;
            }
            else if (e.Element == this.itemOperations)
            {
                this.navigationFrame.SelectedPage = this.pageOperations;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The accordion docks left at width 149 and the frame fills the rest; each page hosts one
        /// sub-editor docked to fill it. The accordion holds a single expanded group with a hidden
        /// header, and that group contains the five items.
        /// </summary>
        private void InitializeComponent()
        {
            this.navigationFrame = new NavigationFrame();
            this.pageGeneral = new NavigationPage();
            this.usrGeneral = new General();
            this.pageScriptEditor = new NavigationPage();
            this.usrScriptEditor = new ScriptEditor();
            this.pageApplicationLog = new NavigationPage();
            this.usrCleanAppLogData = new CleanAppLogData();
            this.pageTransactions = new NavigationPage();
            this.usrTransactionFilter = new TransactionFilter();
            this.pageOperations = new NavigationPage();
            this.usrLogOperationFilter = new LogOperationsFilter();
            this.navigation = new AccordionControl();
            this.accordionControlElement1 = new AccordionControlElement();
            this.itemGeneral = new AccordionControlElement();
            this.itemScriptEditor = new AccordionControlElement();
            this.itemApplicationLog = new AccordionControlElement();
            this.itemTransactions = new AccordionControlElement();
            this.itemOperations = new AccordionControlElement();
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
            this.navigationFrame.Dock = DockStyle.Fill;
            this.navigationFrame.Location = new System.Drawing.Point(149, 0);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new NavigationPageBase[] {
                this.pageGeneral,
                this.pageScriptEditor,
                this.pageApplicationLog,
                this.pageTransactions,
                this.pageOperations});
            this.navigationFrame.SelectedPage = this.pageScriptEditor;
            this.navigationFrame.SelectedPageIndex = 0;
            this.navigationFrame.Size = new System.Drawing.Size(588, 639);
            this.navigationFrame.TabIndex = 5;
            this.navigationFrame.Text = "navigationFrame1";
            this.navigationFrame.TransitionAnimationProperties.FrameCount = 50;
            // 
            // pageGeneral
            // 
            this.pageGeneral.Caption = "pageGeneral";
            this.pageGeneral.Controls.Add(this.usrGeneral);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.Size = new System.Drawing.Size(588, 639);
            // 
            // usrGeneral
            // 
            this.usrGeneral.AutoSize = true;
            this.usrGeneral.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.usrGeneral.Dock = DockStyle.Fill;
            this.usrGeneral.Location = new System.Drawing.Point(0, 0);
            this.usrGeneral.Name = "usrGeneral";
            this.usrGeneral.Options = null;
            this.usrGeneral.Size = new System.Drawing.Size(588, 639);
            this.usrGeneral.TabIndex = 0;
            // 
            // pageScriptEditor
            // 
            this.pageScriptEditor.Controls.Add(this.usrScriptEditor);
            this.pageScriptEditor.Name = "pageScriptEditor";
            this.pageScriptEditor.Size = new System.Drawing.Size(588, 639);
            // 
            // usrScriptEditor
            // 
            this.usrScriptEditor.Dock = DockStyle.Fill;
            this.usrScriptEditor.Location = new System.Drawing.Point(0, 0);
            this.usrScriptEditor.Name = "usrScriptEditor";
            this.usrScriptEditor.Options = null;
            this.usrScriptEditor.Size = new System.Drawing.Size(588, 639);
            this.usrScriptEditor.TabIndex = 0;
            // 
            // pageApplicationLog
            // 
            this.pageApplicationLog.Caption = "pageApplicationLog";
            this.pageApplicationLog.Controls.Add(this.usrCleanAppLogData);
            this.pageApplicationLog.Name = "pageApplicationLog";
            this.pageApplicationLog.Size = new System.Drawing.Size(588, 639);
            // 
            // usrCleanAppLogData
            // 
            this.usrCleanAppLogData.AutoSize = true;
            this.usrCleanAppLogData.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.usrCleanAppLogData.Dock = DockStyle.Fill;
            this.usrCleanAppLogData.Location = new System.Drawing.Point(0, 0);
            this.usrCleanAppLogData.Name = "usrCleanAppLogData";
            this.usrCleanAppLogData.Options = null;
            this.usrCleanAppLogData.Size = new System.Drawing.Size(588, 639);
            this.usrCleanAppLogData.TabIndex = 0;
            // 
            // pageTransactions
            // 
            this.pageTransactions.Caption = "pageTransactions";
            this.pageTransactions.Controls.Add(this.usrTransactionFilter);
            this.pageTransactions.Name = "pageTransactions";
            this.pageTransactions.Size = new System.Drawing.Size(588, 639);
            // 
            // usrTransactionFilter
            // 
            this.usrTransactionFilter.AutoSize = true;
            this.usrTransactionFilter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.usrTransactionFilter.Dock = DockStyle.Fill;
            this.usrTransactionFilter.Location = new System.Drawing.Point(0, 0);
            this.usrTransactionFilter.Name = "usrTransactionFilter";
            this.usrTransactionFilter.OptionsTransactionState = null;
            this.usrTransactionFilter.Project = null;
            this.usrTransactionFilter.Size = new System.Drawing.Size(588, 639);
            this.usrTransactionFilter.TabIndex = 0;
            // 
            // pageOperations
            // 
            this.pageOperations.Caption = "pageOperations";
            this.pageOperations.Controls.Add(this.usrLogOperationFilter);
            this.pageOperations.Name = "pageOperations";
            this.pageOperations.Size = new System.Drawing.Size(588, 639);
            // 
            // usrLogOperationFilter
            // 
            this.usrLogOperationFilter.Dock = DockStyle.Fill;
            this.usrLogOperationFilter.Location = new System.Drawing.Point(0, 0);
            this.usrLogOperationFilter.Name = "usrLogOperationFilter";
            this.usrLogOperationFilter.Project = null;
            this.usrLogOperationFilter.Size = new System.Drawing.Size(588, 639);
            this.usrLogOperationFilter.TabIndex = 0;
            // 
            // navigation
            // 
            this.navigation.AllowItemSelection = true;
            this.navigation.AnimationType = AnimationType.Simple;
            this.navigation.Dock = DockStyle.Left;
            this.navigation.Elements.AddRange(new AccordionControlElement[] {
                this.accordionControlElement1});
            this.navigation.Location = new System.Drawing.Point(0, 0);
            this.navigation.Name = "navigation";
            this.navigation.ScrollBarMode = ScrollBarMode.Auto;
            this.navigation.ShowGroupExpandButtons = false;
            this.navigation.Size = new System.Drawing.Size(149, 639);
            this.navigation.TabIndex = 4;
            this.navigation.Text = "accordionControl1";
            this.navigation.SelectedElementChanged += new SelectedElementChangedEventHandler(this.navigation_SelectedElementChanged);
            // 
            // accordionControlElement1
            // 
            this.accordionControlElement1.Elements.AddRange(new AccordionControlElement[] {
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
            this.itemGeneral.Style = ElementStyle.Item;
            this.itemGeneral.Text = "General";
            // 
            // itemScriptEditor
            // 
            this.itemScriptEditor.Name = "itemScriptEditor";
            this.itemScriptEditor.Style = ElementStyle.Item;
            this.itemScriptEditor.Text = "Script editor";
            // 
            // itemApplicationLog
            // 
            this.itemApplicationLog.Name = "itemApplicationLog";
            this.itemApplicationLog.Style = ElementStyle.Item;
            this.itemApplicationLog.Text = "Application log";
            // 
            // itemTransactions
            // 
            this.itemTransactions.Name = "itemTransactions";
            this.itemTransactions.Style = ElementStyle.Item;
            this.itemTransactions.Text = "Transactions";
            // 
            // itemOperations
            // 
            this.itemOperations.Name = "itemOperations";
            this.itemOperations.Style = ElementStyle.Item;
            this.itemOperations.Text = "Operations";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.navigationFrame);
            this.Controls.Add(this.navigation);
            this.Name = "Options";
            this.Size = new System.Drawing.Size(737, 639);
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
    }
}
