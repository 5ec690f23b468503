/*
 * Provides a find panel that turns its text box and check boxes into a SearchOptions object and
 * hands the actual search to subscribers through events. A Find Next or Check All click checks the
 * options and saves them, with the text, into ApplicationOptions. It then raises OnShowProgress,
 * passing the control itself as IProgressInfo. When StartWork is later called, the control raises
 * OnFind or OnCheckAll, whichever mode the button set, and passes itself as ISearchProgress, so
 * the search can report through ProgressUpdate and poll StopNeeded, which CancelWork sets. Find
 * Next flags a new search whenever the options differ from the ones it last used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinNative;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Controls.Project;
using SelsaRen.Log.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Log.Controls.Grid
{
    /// <summary>
    /// The same object serves as the progress source shown by the host and as the progress sink
    /// handed to the search handler.
    /// </summary>
    public class Search : BaseProjectControl, ISearchProgress, IProgressInfo
    {
        /// <summary>
        /// isNewSearch receives FindFirstRequired; the three flags mirror the Grid, Details and
        /// History check boxes.
        /// </summary>
        public delegate void FindEventHandler(SearchOptions options, bool isNewSearch, bool searchGrid, bool searchDetails, bool searchHistory, ISearchProgress searchProgress);
        public delegate void FindAndCheckEventHandler(SearchOptions options, bool searchGrid, bool searchDetails, bool searchHistory, ISearchProgress searchProgress);

        /// <summary>
        /// Options of the last Find Next; a click whose options are not Equal to these counts as a
        /// new search and replaces them. Check All neither reads nor updates this field.
        /// </summary>
        private SearchOptions m_currentSearchOptions;
        /// <summary>
        /// True for Check All, false for Find Next; the click handler sets it just before
        /// StartSearch, and StartWork reads it later.
        /// </summary>
        private bool m_findAndCheck;

        private int m_maxSteps;
        private string m_progressTitle;
        /// <summary>
        /// Cleared at the start of each StartWork and set by CancelWork; search handlers read it
        /// through StopNeeded.
        /// </summary>
        private bool m_stopNeeded;
        
        private string m_textToFind;
        /// <summary>
        /// Minimum time that has to pass before progress is updated in counts, counts
        /// for ~200 milliseconds
        /// </summary>
        private long m_updateMessageCounts = 50;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl lcMain;
        private DevExpress.XtraEditors.SimpleButton btnCheckAll;
        private DevExpress.XtraEditors.SimpleButton btnFind;
        private DevExpress.XtraEditors.CheckEdit chkHistory;
        private DevExpress.XtraEditors.CheckEdit chkDetails;
        private DevExpress.XtraEditors.CheckEdit chkGrid;
        private DevExpress.XtraEditors.CheckEdit chkRegular;
        private DevExpress.XtraEditors.CheckEdit chkUp;
        private DevExpress.XtraEditors.CheckEdit chkWholeWord;
        private DevExpress.XtraEditors.CheckEdit chkMatchCase;
        private DevExpress.XtraEditors.ComboBoxEdit cmbFindWhat;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutFind;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup lcgWhere;
        private DevExpress.XtraLayout.LayoutControlItem lcRowHistory;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlGroup lcgOptions;
        private GroupTitle lblFind;
        private GroupTitle lblSearchIn;
        private GroupTitle lblOption;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        public Search()
        {
            InitializeComponent();
            
            SetIcons();
            ApplyUILanguage();

            // Starts true so the first Find Next is treated as a new search; within this class it
            // is only ever set to true.
            FindFirstRequired = true;

            // Hides the row-history check box when the feature is absent; the button state is
            // computed now so the buttons are disabled while the find text is empty.
            lcRowHistory.Visibility = Utils.SetVisible(ApplicationFeatures.HasRowHistory);
            UpdateButtonState();
        }

        public bool FindFirstRequired { get; set; }

        #region ISearchProgress Members

        public bool StopNeeded
        {
            get { return m_stopNeeded; }
        }

        public event FindEventHandler OnFind;

        public event FindAndCheckEventHandler OnCheckAll;

        public event Action<IProgressInfo> OnShowProgress;

        #endregion

        #region IProgressInfo Members

        public IProgressUpdate ProgressUpdate { get; set; }

        public void CancelWork()
        {
            m_stopNeeded = true;
        }

        public override void ControlInitialize(ProjectViewModel model)
        {
            base.ControlInitialize(model);

            long ticksPerSecond;
            if (NativeMethods.QueryPerformanceFrequency(out ticksPerSecond))
            {
                // Converts 0.2 seconds into performance-counter ticks: a frequency of 10,000,000
                // ticks per second gives 2,000,000. If the query fails, the default of 50 stays.
                m_updateMessageCounts = (long)(.2 * ticksPerSecond);
            }

            chkMatchCase.Checked = ApplicationOptions.Instance.MatchCase;
            chkWholeWord.Checked = ApplicationOptions.Instance.MatchWholeWord;
            chkRegular.Checked = ApplicationOptions.Instance.UseRegularExpressions;
            chkUp.Checked = ApplicationOptions.Instance.SearchUp;
            chkDetails.Checked = ApplicationOptions.Instance.SearchDetails;
            chkGrid.Checked = ApplicationOptions.Instance.SearchGrid;
            // History stays unchecked when row history is unavailable, whatever the saved option
            // says.
            chkHistory.Checked = ApplicationOptions.Instance.SearchHistory && ApplicationFeatures.HasRowHistory;

            // Called explicitly because assigning chkRegular.Checked raises CheckedChanged only
            // when the value actually changes.
            DisableCheckBoxes();
        }

        public void ForceUpdateProgress(int progress)
        {
            // Does nothing until a ProgressUpdate has been assigned, as do Start and
            // UpdateProgress.
            if (null == ProgressUpdate)
            {
                return;
            }
            ProgressUpdate.SetProgress(progress);
        }

        public List<string> InitializeSteps()
        {
            // A single step, titled with the text StartSearch prepared.
            return new List<string>() { m_progressTitle };
        }

        public void OnShown()
        {
            // Fills the drop-down with the saved recent finds and puts the caret in the text box.
            cmbFindWhat.Properties.Items.AddRange(ApplicationOptions.Instance.Finds);
            cmbFindWhat.Focus();
        }

        public void Start(int maxSteps)
        {
            // Stores maxSteps and, when a display is attached, opens a progress step of that size.
            m_maxSteps = maxSteps;
            if (null == ProgressUpdate)
            {
                return;
            }
            ProgressUpdate.StartStep(maxSteps);
        }

        public bool StartWork()
        {
            // The stop flag is cleared before the subscriber check so a cancel from an earlier run
            // cannot end this one. Returns false without searching unless both events have
            // subscribers.
            m_stopNeeded = false;
            if (null == OnFind || null == OnCheckAll)
            {
                return false;
            }

            // Options are rebuilt from the controls here, so they reflect the check boxes as they
            // stand when work starts.
            if (m_findAndCheck)
            {
                OnCheckAll(GetSearchOptions(), chkGrid.Checked, chkDetails.Checked, chkHistory.Checked, this);
            }
            else
            {
                OnFind(GetSearchOptions(), FindFirstRequired, chkGrid.Checked, chkDetails.Checked, chkHistory.Checked, this);
            }
            return true;
        }

        public void UpdateProgress(int progress, int total)
        {
            if (null == ProgressUpdate)
            {
                return;
            }
            // Only progress is forwarded; total is not passed on.
            ProgressUpdate.SetProgress(progress);
        }

        #endregion

        /// <summary>
        /// Replaces the designer captions with localized strings from GuiStrings.
        /// </summary>
        protected void ApplyUILanguage()
        {
            
            Text = GuiStrings.FindCaption;

            chkMatchCase.Text = GuiStrings.MatchCase;
            chkWholeWord.Text = GuiStrings.MatchWholeWord;
            chkUp.Text = GuiStrings.SearchUp;
            chkRegular.Text = GuiStrings.UseRegExps;
            chkGrid.Text = GuiStrings.Grid;
            chkDetails.Text = GuiStrings.Details;
            chkHistory.Text = GuiStrings.History;

            btnFind.Text = GuiStrings.FindNext;
            btnCheckAll.Text = GuiStrings.FindCheckAll;
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            SearchOptions options = GetSearchOptions();
            // Rejected options show a warning and return before the mode or any saved option
            // changes.
            if (options.RegularExpressionWarning)
            {                
                MetroMessage.Warning(Parent, GuiStrings.RegularExpressionWarning, MessageBoxButtons.OK);
                return;
            }
            m_findAndCheck = true;
            StartSearch(options);
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            m_textToFind = cmbFindWhat.Text;
            SearchOptions options = GetSearchOptions();
            if (options.RegularExpressionWarning)
            {
                MetroMessage.Warning(Parent, GuiStrings.RegularExpressionWarning, MessageBoxButtons.OK);
                return;
            }
            // Changed text or options raise FindFirstRequired; repeating identical options leaves
            // it as it is.
            if ((null == m_currentSearchOptions) || (false == m_currentSearchOptions.Equals(options)))
            {
                FindFirstRequired = true;
                m_currentSearchOptions = options;
            }

            m_findAndCheck = false;
            StartSearch(options);
            // Focus returns to the text box so Enter can repeat Find Next.
            cmbFindWhat.Focus();
        }

        /// <summary>
        /// Shared by the Grid, Details and History check boxes, since unchecking any of them can
        /// leave no area to search.
        /// </summary>
        private void chkGrid_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonState();
        }

        private void chkRegular_CheckedChanged(object sender, EventArgs e)
        {
            DisableCheckBoxes();
        }

        private void cmbFindWhat_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts as Find Next; that handler ignores its sender and arguments, so nulls are
            // passed.
            if (e.KeyCode == Keys.Return)
            {
                btnFind_Click(null, null);
            }
        }

        private void cmbFindWhat_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonState();
        }

        private void DisableCheckBoxes()
        {
            // With regular expressions on, match case and whole word are greyed out, but their
            // Checked values still go into GetSearchOptions.
            chkMatchCase.Enabled = false == chkRegular.Checked;
            chkWholeWord.Enabled = false == chkRegular.Checked;
        }

        private SearchOptions GetSearchOptions()
        {
            // The model's visible grid columns are bundled into the options along with the text
            // and flags.
            return new SearchOptions(chkRegular.Checked, chkWholeWord.Checked, chkMatchCase.Checked, chkUp.Checked, cmbFindWhat.Text, Model.GridVisibleColumns);
        }

        private void SetIcons()
        {
        }

        private void StartSearch(SearchOptions options)
        {
            // Without a progress subscriber, nothing is saved or started.
            if (null == OnShowProgress)
            {
                return;
            }

            // The text is added to the recent finds before the check box states are saved as the
            // new defaults.
            ApplicationOptions.Instance.AddRecentFind(options.FindWhat);

            ApplicationOptions.Instance.MatchCase = chkMatchCase.Checked;
            ApplicationOptions.Instance.MatchWholeWord = chkWholeWord.Checked;
            ApplicationOptions.Instance.UseRegularExpressions = chkRegular.Checked;
            ApplicationOptions.Instance.SearchUp = chkUp.Checked;
            ApplicationOptions.Instance.SearchDetails = chkDetails.Checked;
            ApplicationOptions.Instance.SearchGrid = chkGrid.Checked;
            ApplicationOptions.Instance.SearchHistory = chkHistory.Checked;

            // Example: Find Next with "error" formats GuiStrings.SearchingFor with "error", while
            // Check All uses CheckAllWith instead.
            m_progressTitle = string.Format(m_findAndCheck ? GuiStrings.CheckAllWith : GuiStrings.SearchingFor, options.FindWhat);
                
            OnShowProgress(this);
        }


        private void UpdateButtonState()
        {
            // Example: text "x" with only Grid checked enables both buttons; empty text, or all
            // three areas unchecked, disables both.
            btnFind.Enabled = cmbFindWhat.Text.Length > 0;
            btnFind.Enabled = btnFind.Enabled && (chkDetails.Checked || chkGrid.Checked || chkHistory.Checked);
            btnCheckAll.Enabled = btnFind.Enabled;
        }

        /// <summary>
        /// Disposes the designer container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the Find title and text box, the Options group, the Search in group,
        /// then the two buttons. It also wires the check boxes, text box and buttons to the
        /// handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            lcMain = new DevExpress.XtraLayout.LayoutControl();
            lblFind = new GroupTitle();
            lblSearchIn = new GroupTitle();
            lblOption = new GroupTitle();
            btnCheckAll = new DevExpress.XtraEditors.SimpleButton();
            btnFind = new DevExpress.XtraEditors.SimpleButton();
            chkHistory = new DevExpress.XtraEditors.CheckEdit();
            chkDetails = new DevExpress.XtraEditors.CheckEdit();
            chkGrid = new DevExpress.XtraEditors.CheckEdit();
            chkRegular = new DevExpress.XtraEditors.CheckEdit();
            chkUp = new DevExpress.XtraEditors.CheckEdit();
            chkWholeWord = new DevExpress.XtraEditors.CheckEdit();
            chkMatchCase = new DevExpress.XtraEditors.CheckEdit();
            cmbFindWhat = new DevExpress.XtraEditors.ComboBoxEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutFind = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lcgWhere = new DevExpress.XtraLayout.LayoutControlGroup();
            lcRowHistory = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            lcgOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(lcMain)).BeginInit();
            lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chkHistory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkGrid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkRegular.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkWholeWord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkMatchCase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbFindWhat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutFind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcgWhere)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcRowHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcgOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.Controls.Add(lblFind);
            lcMain.Controls.Add(lblSearchIn);
            lcMain.Controls.Add(lblOption);
            lcMain.Controls.Add(btnCheckAll);
            lcMain.Controls.Add(btnFind);
            lcMain.Controls.Add(chkHistory);
            lcMain.Controls.Add(chkDetails);
            lcMain.Controls.Add(chkGrid);
            lcMain.Controls.Add(chkRegular);
            lcMain.Controls.Add(chkUp);
            lcMain.Controls.Add(chkWholeWord);
            lcMain.Controls.Add(chkMatchCase);
            lcMain.Controls.Add(cmbFindWhat);
            lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            lcMain.Location = new System.Drawing.Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.OptionsView.UseParentAutoScaleFactor = true;
            lcMain.Root = layoutControlGroup1;
            lcMain.Size = new System.Drawing.Size(239, 463);
            lcMain.TabIndex = 1;
            lcMain.Text = "layoutControl1";
            // 
            // lblFind
            // 
            lblFind.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            lblFind.BottomSpacing = false;
            lblFind.Image = null;
            lblFind.Location = new System.Drawing.Point(2, 2);
            lblFind.Name = "lblFind";
            lblFind.Size = new System.Drawing.Size(235, 24);
            lblFind.TabIndex = 18;
            lblFind.Title = "Find";
            lblFind.TopSpacing = false;
            // 
            // lblSearchIn
            // 
            lblSearchIn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            lblSearchIn.BottomSpacing = false;
            lblSearchIn.Image = null;
            lblSearchIn.Location = new System.Drawing.Point(2, 183);
            lblSearchIn.Name = "lblSearchIn";
            lblSearchIn.Size = new System.Drawing.Size(235, 33);
            lblSearchIn.TabIndex = 17;
            lblSearchIn.Title = "Search in";
            lblSearchIn.TopSpacing = true;
            // 
            // lblOption
            // 
            lblOption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            lblOption.BottomSpacing = false;
            lblOption.Image = null;
            lblOption.Location = new System.Drawing.Point(2, 54);
            lblOption.Name = "lblOption";
            lblOption.Size = new System.Drawing.Size(235, 33);
            lblOption.TabIndex = 16;
            lblOption.Title = "Options";
            lblOption.TopSpacing = true;
            // 
            // btnCheckAll
            // 
            btnCheckAll.Location = new System.Drawing.Point(77, 339);
            btnCheckAll.Name = "btnCheckAll";
            btnCheckAll.Size = new System.Drawing.Size(71, 22);
            btnCheckAll.StyleController = lcMain;
            btnCheckAll.TabIndex = 13;
            btnCheckAll.Text = "Check &All";
            btnCheckAll.Click += new System.EventHandler(btnCheckAll_Click);
            // 
            // btnFind
            // 
            btnFind.Location = new System.Drawing.Point(2, 339);
            btnFind.Name = "btnFind";
            btnFind.Size = new System.Drawing.Size(71, 22);
            btnFind.StyleController = lcMain;
            btnFind.TabIndex = 12;
            btnFind.Text = "&Find Next";
            btnFind.Click += new System.EventHandler(btnFind_Click);
            // 
            // chkHistory
            // 
            chkHistory.Location = new System.Drawing.Point(22, 266);
            chkHistory.Name = "chkHistory";
            chkHistory.Properties.Caption = "Row his&tory";
            chkHistory.Size = new System.Drawing.Size(215, 19);
            chkHistory.StyleController = lcMain;
            chkHistory.TabIndex = 11;
            chkHistory.CheckedChanged += new System.EventHandler(chkGrid_CheckedChanged);
            // 
            // chkDetails
            // 
            chkDetails.Location = new System.Drawing.Point(22, 243);
            chkDetails.Name = "chkDetails";
            chkDetails.Properties.Caption = "Operation &details";
            chkDetails.Size = new System.Drawing.Size(215, 19);
            chkDetails.StyleController = lcMain;
            chkDetails.TabIndex = 10;
            chkDetails.CheckedChanged += new System.EventHandler(chkGrid_CheckedChanged);
            // 
            // chkGrid
            // 
            chkGrid.EditValue = true;
            chkGrid.Location = new System.Drawing.Point(22, 220);
            chkGrid.Name = "chkGrid";
            chkGrid.Properties.Caption = "&Grid";
            chkGrid.Size = new System.Drawing.Size(215, 19);
            chkGrid.StyleController = lcMain;
            chkGrid.TabIndex = 9;
            chkGrid.CheckedChanged += new System.EventHandler(chkGrid_CheckedChanged);
            // 
            // chkRegular
            // 
            chkRegular.Location = new System.Drawing.Point(22, 160);
            chkRegular.Name = "chkRegular";
            chkRegular.Properties.Caption = "&Use regular expressions";
            chkRegular.Size = new System.Drawing.Size(215, 19);
            chkRegular.StyleController = lcMain;
            chkRegular.TabIndex = 8;
            chkRegular.CheckedChanged += new System.EventHandler(chkRegular_CheckedChanged);
            // 
            // chkUp
            // 
            chkUp.Location = new System.Drawing.Point(22, 137);
            chkUp.Name = "chkUp";
            chkUp.Properties.Caption = "&Search up";
            chkUp.Size = new System.Drawing.Size(215, 19);
            chkUp.StyleController = lcMain;
            chkUp.TabIndex = 7;
            // 
            // chkWholeWord
            // 
            chkWholeWord.Location = new System.Drawing.Point(22, 114);
            chkWholeWord.Name = "chkWholeWord";
            chkWholeWord.Properties.Caption = "Match &whole word";
            chkWholeWord.Size = new System.Drawing.Size(215, 19);
            chkWholeWord.StyleController = lcMain;
            chkWholeWord.TabIndex = 6;
            // 
            // chkMatchCase
            // 
            chkMatchCase.Location = new System.Drawing.Point(22, 91);
            chkMatchCase.Name = "chkMatchCase";
            chkMatchCase.Properties.Caption = "Match &case";
            chkMatchCase.Size = new System.Drawing.Size(215, 19);
            chkMatchCase.StyleController = lcMain;
            chkMatchCase.TabIndex = 5;
            // 
            // cmbFindWhat
            // 
            cmbFindWhat.Location = new System.Drawing.Point(22, 30);
            cmbFindWhat.Name = "cmbFindWhat";
            cmbFindWhat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbFindWhat.Size = new System.Drawing.Size(215, 20);
            cmbFindWhat.StyleController = lcMain;
            cmbFindWhat.TabIndex = 4;
            cmbFindWhat.TextChanged += new System.EventHandler(cmbFindWhat_TextChanged);
            cmbFindWhat.KeyDown += new System.Windows.Forms.KeyEventHandler(cmbFindWhat_KeyDown);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutFind,
                layoutControlItem1,
                layoutControlItem9,
                emptySpaceItem1,
                lcgWhere,
                lcgOptions,
                layoutControlItem13,
                emptySpaceItem5,
                emptySpaceItem2});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(239, 463);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutFind
            // 
            layoutFind.Control = cmbFindWhat;
            layoutFind.Location = new System.Drawing.Point(20, 28);
            layoutFind.Name = "layoutFind";
            layoutFind.Size = new System.Drawing.Size(219, 24);
            layoutFind.Text = "Find:";
            layoutFind.TextSize = new System.Drawing.Size(0, 0);
            layoutFind.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = btnFind;
            layoutControlItem1.Location = new System.Drawing.Point(0, 337);
            layoutControlItem1.MaxSize = new System.Drawing.Size(75, 26);
            layoutControlItem1.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(75, 26);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = btnCheckAll;
            layoutControlItem9.Location = new System.Drawing.Point(75, 337);
            layoutControlItem9.MaxSize = new System.Drawing.Size(75, 26);
            layoutControlItem9.MinSize = new System.Drawing.Size(75, 26);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new System.Drawing.Size(75, 26);
            layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(150, 337);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(89, 26);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgWhere
            // 
            lcgWhere.GroupBordersVisible = false;
            lcgWhere.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                lcRowHistory,
                layoutControlItem7,
                layoutControlItem6,
                emptySpaceItem3,
                layoutControlItem12,
                emptySpaceItem6});
            lcgWhere.Location = new System.Drawing.Point(0, 181);
            lcgWhere.Name = "lcgWhere";
            lcgWhere.Size = new System.Drawing.Size(239, 156);
            lcgWhere.Text = "Search In";
            lcgWhere.TextVisible = false;
            // 
            // lcRowHistory
            // 
            lcRowHistory.Control = chkHistory;
            lcRowHistory.Location = new System.Drawing.Point(20, 83);
            lcRowHistory.Name = "lcRowHistory";
            lcRowHistory.Size = new System.Drawing.Size(219, 23);
            lcRowHistory.TextSize = new System.Drawing.Size(0, 0);
            lcRowHistory.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = chkDetails;
            layoutControlItem7.Location = new System.Drawing.Point(20, 60);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(219, 23);
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = chkGrid;
            layoutControlItem6.Location = new System.Drawing.Point(20, 37);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(219, 23);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(0, 37);
            emptySpaceItem3.MaxSize = new System.Drawing.Size(20, 0);
            emptySpaceItem3.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(20, 69);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = lblSearchIn;
            layoutControlItem12.Location = new System.Drawing.Point(0, 0);
            layoutControlItem12.MaxSize = new System.Drawing.Size(0, 37);
            layoutControlItem12.MinSize = new System.Drawing.Size(89, 37);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Size = new System.Drawing.Size(239, 37);
            layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new System.Drawing.Point(0, 106);
            emptySpaceItem6.MaxSize = new System.Drawing.Size(0, 50);
            emptySpaceItem6.MinSize = new System.Drawing.Size(10, 50);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new System.Drawing.Size(239, 50);
            emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lcgOptions
            // 
            lcgOptions.GroupBordersVisible = false;
            lcgOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                emptySpaceItem4,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4,
                layoutControlItem5,
                layoutControlItem10});
            lcgOptions.Location = new System.Drawing.Point(0, 52);
            lcgOptions.Name = "lcgOptions";
            lcgOptions.Size = new System.Drawing.Size(239, 129);
            lcgOptions.Text = "Options";
            lcgOptions.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(0, 37);
            emptySpaceItem4.MaxSize = new System.Drawing.Size(20, 0);
            emptySpaceItem4.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(20, 92);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = chkMatchCase;
            layoutControlItem2.Location = new System.Drawing.Point(20, 37);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(219, 23);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = chkWholeWord;
            layoutControlItem3.Location = new System.Drawing.Point(20, 60);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(219, 23);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = chkUp;
            layoutControlItem4.Location = new System.Drawing.Point(20, 83);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(219, 23);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = chkRegular;
            layoutControlItem5.Location = new System.Drawing.Point(20, 106);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(219, 23);
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = lblOption;
            layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            layoutControlItem10.MaxSize = new System.Drawing.Size(0, 37);
            layoutControlItem10.MinSize = new System.Drawing.Size(57, 37);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(239, 37);
            layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = lblFind;
            layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            layoutControlItem13.MaxSize = new System.Drawing.Size(0, 28);
            layoutControlItem13.MinSize = new System.Drawing.Size(34, 28);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Size = new System.Drawing.Size(239, 28);
            layoutControlItem13.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(0, 28);
            emptySpaceItem5.MaxSize = new System.Drawing.Size(20, 0);
            emptySpaceItem5.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(20, 24);
            emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 363);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(239, 100);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // Search
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(lcMain);
            Name = "Search";
            Size = new System.Drawing.Size(239, 463);
            ((System.ComponentModel.ISupportInitialize)(lcMain)).EndInit();
            lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(chkHistory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkGrid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkRegular.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkUp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkWholeWord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkMatchCase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbFindWhat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutFind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lcgWhere)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lcRowHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lcgOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ResumeLayout(false);
        }
    }
}
