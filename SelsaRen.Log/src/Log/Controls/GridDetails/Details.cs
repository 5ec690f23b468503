/*
 * A user control that shows one DevExpress TabPane with five pages: operation details, row
 * history, undo script, redo script and transaction information. Each page holds one child
 * control. ControlInitialize passes the same project model to the base and then to every child.
 * Each visibility property shows or hides a page and then calls UpdateSelection, so the pane moves
 * its selection to a page that can be seen.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Log.Controls.Project;
using DevExpress.XtraBars.Navigation;

namespace SelsaRen.Log.Controls.GridDetails
{
    /// <inheritdoc />
    public class Details : BaseProjectControl
    {
        private IContainer components;
        private TabPane tabDetails;
        private TabNavigationPage pageOperationDetails;
        private TabNavigationPage pageRowHistory;
        private TabNavigationPage pageUndoScript;
        private TabNavigationPage pageRedoScript;
        private TabNavigationPage pageTransactionInformation;
        private TransactionInformation usrTransactionInformation;
        private RedoScript usrRedoScript;
        private UndoScript usrUndoScript;
        private RowHistory usrRowHistory;
        private OperationDetails usrOperationDetails;

        /// <summary>
        /// Details constructor.
        /// </summary>
        public Details()
        {
            // This must run first, because the page and child fields are only created here and
            // every property and method below uses them.
            InitializeComponent();

            SetIcons();
        }

        /// <summary>
        /// Property that sets/gets operation details tab visibility.
        /// </summary>
        public bool OperationDetailsVisible
        {
            get => pageOperationDetails.PageVisible;
            set
            {
                pageOperationDetails.PageVisible = value;
                // Runs after the assignment because UpdateSelection reads the page's new
                // PageVisible value.
                UpdateSelection(pageOperationDetails);
            }
        }

        /// <summary>
        /// Property that sets/gets redo script tab page visibility.
        /// </summary>
        public bool RedoScriptVisible
        {
            get => pageRedoScript.PageVisible;
            set
            {
                pageRedoScript.PageVisible = value;
                UpdateSelection(pageRedoScript);
            }
        }

        /// <summary>
        /// Property that sets/gets row history tab page visibility.
        /// </summary>
        public bool RowHistoryVisible
        {
            get => pageRowHistory.PageVisible;
            set
            {
                pageRowHistory.PageVisible = value;
                UpdateSelection(pageRowHistory);
            }
        }

        /// <summary>
        /// Property that sets/gets transaction information tab visibility.
        /// </summary>
        public bool TransactionInformationVisible
        {
            get => pageTransactionInformation.PageVisible;
            set
            {
                pageTransactionInformation.PageVisible = value;
                UpdateSelection(pageTransactionInformation);
            }
        }

        /// <summary>
        /// Property that sets/gets undo script tab page visibility.
        /// </summary>
        public bool UndoScriptVisible
        {
            get => pageUndoScript.PageVisible;
            set
            {
                pageUndoScript.PageVisible = value;
                UpdateSelection(pageUndoScript);
            }
        }

        /// <inheritdoc />
        public override void ControlInitialize(ProjectViewModel model)
        {
            // The base receives the model before the five children, and all of them get the same
            // instance.
            base.ControlInitialize(model);

            usrOperationDetails.ControlInitialize(model);
            usrRowHistory.ControlInitialize(model);

            usrRedoScript.ControlInitialize(model);
            usrUndoScript.ControlInitialize(model);

            usrTransactionInformation.ControlInitialize(model);
        }

        /// <summary>
        /// Sets users controls icons.
        /// </summary>
        private void SetIcons()
        {
        }

        /// <summary>
        /// Updates tab pane selected tab.
        /// </summary>
        /// <param name="tabPage"></param>
        private void UpdateSelection(TabNavigationPage tabPage)
        {
            // A hidden page always moves the selection to the first visible page in Pages order,
            // even when another visible page was selected. For example, hiding Redo script while
            // Transaction information is selected selects Operation details. If no page is
            // visible, the selection stays as it was.
            if (false == tabPage.PageVisible)
            {
                foreach (TabNavigationPage page in tabDetails.Pages)
                {
                    if (page.PageVisible)
                    {
                        tabDetails.SelectedPage = page;

                        return;
                    }
                }
            }
            else if (tabDetails.SelectedPage == null || false == tabDetails.SelectedPage.PageVisible)
            {
                // A page that has just been shown is selected only when nothing is selected or the
                // selected page is hidden. Otherwise the current tab stays selected.
                tabDetails.SelectedPage = tabPage;
            }
        }

        /// <summary>
        /// Disposes control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The child controls are added to Controls and are released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab order comes from Pages.AddRange, not from the order of Controls.Add. Layout
        /// stays suspended until every page and child is configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabDetails = new TabPane();
            this.pageOperationDetails = new TabNavigationPage();
            this.usrOperationDetails = new OperationDetails();
            this.pageRedoScript = new TabNavigationPage();
            this.usrRedoScript = new RedoScript();
            this.pageUndoScript = new TabNavigationPage();
            this.usrUndoScript = new UndoScript();
            this.pageRowHistory = new TabNavigationPage();
            this.usrRowHistory = new RowHistory();
            this.pageTransactionInformation = new TabNavigationPage();
            this.usrTransactionInformation = new TransactionInformation();
            ((ISupportInitialize)(this.tabDetails)).BeginInit();
            this.tabDetails.SuspendLayout();
            this.pageOperationDetails.SuspendLayout();
            this.pageRedoScript.SuspendLayout();
            this.pageUndoScript.SuspendLayout();
            this.pageRowHistory.SuspendLayout();
            this.pageTransactionInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabDetails
            // 
            this.tabDetails.Controls.Add(this.pageOperationDetails);
            this.tabDetails.Controls.Add(this.pageRedoScript);
            this.tabDetails.Controls.Add(this.pageUndoScript);
            this.tabDetails.Controls.Add(this.pageRowHistory);
            this.tabDetails.Controls.Add(this.pageTransactionInformation);
            this.tabDetails.Dock = DockStyle.Fill;
            this.tabDetails.Location = new Point(0, 0);
            this.tabDetails.Name = "tabDetails";
            this.tabDetails.Pages.AddRange(new NavigationPageBase[] {
            this.pageOperationDetails,
            this.pageRowHistory,
            this.pageUndoScript,
            this.pageRedoScript,
            this.pageTransactionInformation});
            this.tabDetails.RegularSize = new Size(766, 339);
            this.tabDetails.SelectedPage = this.pageOperationDetails;
            this.tabDetails.Size = new Size(766, 339);
            this.tabDetails.TabIndex = 0;
            this.tabDetails.Text = "tabPane1";
            // 
            // pageOperationDetails
            // 
            this.pageOperationDetails.BackgroundPadding = new Padding(0, 2, 0, 0);
            this.pageOperationDetails.Caption = "Operation details";
            this.pageOperationDetails.Controls.Add(this.usrOperationDetails);
            this.pageOperationDetails.Name = "pageOperationDetails";
            this.pageOperationDetails.Size = new Size(764, 308);
            // 
            // usrOperationDetails
            // 
            this.usrOperationDetails.Dock = DockStyle.Fill;
            this.usrOperationDetails.Location = new Point(0, 0);
            this.usrOperationDetails.Name = "usrOperationDetails";
            this.usrOperationDetails.Size = new Size(764, 308);
            this.usrOperationDetails.TabIndex = 0;
            // 
            // pageRedoScript
            // 
            this.pageRedoScript.BackgroundPadding = new Padding(0);
            this.pageRedoScript.Caption = "Redo script";
            this.pageRedoScript.Controls.Add(this.usrRedoScript);
            this.pageRedoScript.Name = "pageRedoScript";
            this.pageRedoScript.Size = new Size(764, 308);
            // 
            // usrRedoScript
            // 
            this.usrRedoScript.Dock = DockStyle.Fill;
            this.usrRedoScript.Location = new Point(0, 0);
            this.usrRedoScript.Name = "usrRedoScript";
            this.usrRedoScript.Size = new Size(764, 308);
            this.usrRedoScript.TabIndex = 0;
            // 
            // pageUndoScript
            // 
            this.pageUndoScript.BackgroundPadding = new Padding(0);
            this.pageUndoScript.Caption = "Undo script";
            this.pageUndoScript.Controls.Add(this.usrUndoScript);
            this.pageUndoScript.Name = "pageUndoScript";
            this.pageUndoScript.Size = new Size(764, 308);
            // 
            // usrUndoScript
            // 
            this.usrUndoScript.Dock = DockStyle.Fill;
            this.usrUndoScript.Location = new Point(0, 0);
            this.usrUndoScript.Name = "usrUndoScript";
            this.usrUndoScript.Size = new Size(764, 308);
            this.usrUndoScript.TabIndex = 0;
            // 
            // pageRowHistory
            // 
            this.pageRowHistory.BackgroundPadding = new Padding(0, 2, 0, 0);
            this.pageRowHistory.Caption = "Row history";
            this.pageRowHistory.Controls.Add(this.usrRowHistory);
            this.pageRowHistory.Name = "pageRowHistory";
            this.pageRowHistory.Size = new Size(764, 308);
            // 
            // usrRowHistory
            // 
            this.usrRowHistory.Dock = DockStyle.Fill;
            this.usrRowHistory.Location = new Point(0, 0);
            this.usrRowHistory.Name = "usrRowHistory";
            this.usrRowHistory.Size = new Size(764, 308);
            this.usrRowHistory.TabIndex = 0;
            // 
            // pageTransactionInformation
            // 
            this.pageTransactionInformation.BackgroundPadding = new Padding(0, 2, 0, 0);
            this.pageTransactionInformation.Caption = "Transaction information";
            this.pageTransactionInformation.Controls.Add(this.usrTransactionInformation);
            this.pageTransactionInformation.Name = "pageTransactionInformation";
            this.pageTransactionInformation.Size = new Size(764, 308);
            // 
            // usrTransactionInformation
            // 
            this.usrTransactionInformation.Dock = DockStyle.Fill;
            this.usrTransactionInformation.Location = new Point(0, 0);
            this.usrTransactionInformation.Name = "usrTransactionInformation";
            this.usrTransactionInformation.Size = new Size(764, 308);
            this.usrTransactionInformation.TabIndex = 0;
            // 
            // Details
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.tabDetails);
            this.Name = "Details";
            this.Size = new Size(766, 339);
            ((ISupportInitialize)(this.tabDetails)).EndInit();
            this.tabDetails.ResumeLayout(false);
            this.pageOperationDetails.ResumeLayout(false);
            this.pageRedoScript.ResumeLayout(false);
            this.pageUndoScript.ResumeLayout(false);
            this.pageRowHistory.ResumeLayout(false);
            this.pageTransactionInformation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
