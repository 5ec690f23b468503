/*
 * Shows the counts from an AuditingFilter.Statistics object in a small fixed-size dialog with
 * three sections: data changes (inserts, updates, deletes and a total), schema changes (a total)
 * and transactions (committed, running, aborted). The constructor first builds the DevExpress
 * layout, then attaches an icon to each counter row, then writes each counter into its label. The
 * values are read once at construction and nothing in the form refreshes them afterwards.
 */
using System.Drawing;
using DevExpress.Utils;
using SelsaRen.Common.UI;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Log.Forms
{
    /// <summary>
    /// Statistics for schema modifications and transactions
    /// </summary>
    public class SummaryForm : XtraForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Root host for every label, button and group title; the layout items, not the controls'
        /// own Location values, decide where each control appears.
        /// </summary>
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup1;
        private LabelControl lblTotalUpdates;
        private LabelControl lblTotalDeletes;
        private LabelControl lblTotalDml;
        private LabelControl lblTotalInserts;
        private LabelControl lblTotalCommited;
        private LabelControl lblTotalNotCommited;
        private LabelControl lblTotalRolledBack;
        private LabelControl lblTotalDdl;
        private SimpleButton btnOk;
        /// <summary>
        /// Item numbers don't follow screen order: 4 and 8 hold the DML and DDL totals, 9 holds the
        /// OK button, and 13, 10 and 11 hold the three group titles.
        /// </summary>
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem8;
        /// <summary>
        /// Items 1–3 are 10-pixel vertical gaps before the DDL title, before the transactions title
        /// and above the button; items 4–6 are 20-pixel-wide left indents beside each section's
        /// rows.
        /// </summary>
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private GroupTitle groupTitle1;
        private LayoutControlItem layoutControlItem9;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItem13;
        private GroupTitle groupTitle3;
        private GroupTitle groupTitle2;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem11;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;

        /// <summary>
        /// stats must not be null. The designer's "9999" label texts are only placeholders and are
        /// replaced here.
        /// </summary>
        public SummaryForm(AuditingFilter.Statistics stats)
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the layout items that get images
            // are created there.
            SetIcons();

            // Each counter goes to exactly one label and is formatted with the user's current
            // culture rather than the invariant culture.
            lblTotalInserts.Text = stats.m_dmlInsertsPassed.ToString(CultureInfo.CurrentCulture);
            lblTotalUpdates.Text = stats.m_dmlUpdatesPassed.ToString(CultureInfo.CurrentCulture);
            lblTotalDeletes.Text = stats.m_dmlDeletesPassed.ToString(CultureInfo.CurrentCulture);
            // The DML total is shown as given, not summed from the three counts above.
            lblTotalDml.Text = stats.m_dmlOperationsPassed.ToString(CultureInfo.CurrentCulture);
            lblTotalDdl.Text = stats.m_ddlOperationsPassed.ToString(CultureInfo.CurrentCulture);
            lblTotalCommited.Text = stats.m_committedTransactionsPassed.ToString(CultureInfo.CurrentCulture);
            // Running transactions go in the "Running:" row, whose label is lblTotalNotCommited.
            lblTotalNotCommited.Text = stats.m_runningTransactionsPassed.ToString(CultureInfo.CurrentCulture);
            // Aborted transactions go in the row captioned "Aborted:", whose label is
            // lblTotalRolledBack.
            lblTotalRolledBack.Text = stats.m_abortedTransactionsPassed.ToString(CultureInfo.CurrentCulture);
        }


        /// <summary>
        /// set Icons
        /// </summary>
        private void SetIcons()
        {
            // Items 1–3 are the insert, update and delete rows, 5–7 are the committed, running and
            // aborted rows, and 4 and 8 are the two totals.
            layoutControlItem1.Image = Icons.LowPrioritySmall.Small();
            layoutControlItem2.Image = Icons.WhiteFlagSmall.Small();
            layoutControlItem3.Image = Icons.HighPrioritySmall.Small();
            layoutControlItem5.Image = Icons.CommitSmall.Small();
            layoutControlItem6.Image = Icons.CriticalErrorSmall.Small();
            layoutControlItem7.Image = Icons.RedBallSmall.Small();
            // Both totals use the same icon, so the DML and DDL "Total:" rows differ only by the
            // group title above them.
            layoutControlItem4.Image = Icons.MixedChangesSmall.Small();
            layoutControlItem8.Image = Icons.MixedChangesSmall.Small();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not components is set, so the form and the controls it
            // contains are still released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnOk is both AcceptButton and CancelButton, so Enter, Esc and a click all close the
        /// dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl = new LayoutControl();
            this.groupTitle3 = new GroupTitle();
            this.groupTitle2 = new GroupTitle();
            this.groupTitle1 = new GroupTitle();
            this.btnOk = new SimpleButton();
            this.lblTotalInserts = new LabelControl();
            this.lblTotalUpdates = new LabelControl();
            this.lblTotalDeletes = new LabelControl();
            this.lblTotalDml = new LabelControl();
            this.lblTotalCommited = new LabelControl();
            this.lblTotalNotCommited = new LabelControl();
            this.lblTotalRolledBack = new LabelControl();
            this.lblTotalDdl = new LabelControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem5 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem7 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.emptySpaceItem2 = new EmptySpaceItem();
            this.layoutControlItem9 = new LayoutControlItem();
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.layoutControlItem13 = new LayoutControlItem();
            this.layoutControlItem10 = new LayoutControlItem();
            this.layoutControlItem11 = new LayoutControlItem();
            this.emptySpaceItem4 = new EmptySpaceItem();
            this.emptySpaceItem5 = new EmptySpaceItem();
            this.emptySpaceItem6 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.AutoSize = true;
            this.layoutControl.Controls.Add(this.groupTitle3);
            this.layoutControl.Controls.Add(this.groupTitle2);
            this.layoutControl.Controls.Add(this.groupTitle1);
            this.layoutControl.Controls.Add(this.btnOk);
            this.layoutControl.Controls.Add(this.lblTotalInserts);
            this.layoutControl.Controls.Add(this.lblTotalUpdates);
            this.layoutControl.Controls.Add(this.lblTotalDeletes);
            this.layoutControl.Controls.Add(this.lblTotalDml);
            this.layoutControl.Controls.Add(this.lblTotalCommited);
            this.layoutControl.Controls.Add(this.lblTotalNotCommited);
            this.layoutControl.Controls.Add(this.lblTotalRolledBack);
            this.layoutControl.Controls.Add(this.lblTotalDdl);
            this.layoutControl.Location = new Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1019, 231, 250, 350);
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new Size(185, 350);
            this.layoutControl.TabIndex = 0;
            this.layoutControl.Text = "layoutControl1";
            // 
            // groupTitle3
            // 
            this.groupTitle3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.groupTitle3.BottomSpacing = true;
            this.groupTitle3.Image = null;
            this.groupTitle3.Location = new Point(12, 209);
            this.groupTitle3.Name = "groupTitle3";
            this.groupTitle3.Size = new Size(161, 42);
            this.groupTitle3.TabIndex = 11;
            this.groupTitle3.Title = "Transactions";
            this.groupTitle3.TopSpacing = true;
            // 
            // groupTitle2
            // 
            this.groupTitle2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.groupTitle2.BottomSpacing = true;
            this.groupTitle2.Image = null;
            this.groupTitle2.Location = new Point(12, 136);
            this.groupTitle2.Name = "groupTitle2";
            this.groupTitle2.Size = new Size(161, 42);
            this.groupTitle2.TabIndex = 10;
            this.groupTitle2.Title = "Schema changes (DDL)";
            this.groupTitle2.TopSpacing = true;
            // 
            // groupTitle1
            // 
            this.groupTitle1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.groupTitle1.BottomSpacing = true;
            this.groupTitle1.Image = null;
            this.groupTitle1.Location = new Point(12, 12);
            this.groupTitle1.Name = "groupTitle1";
            this.groupTitle1.Size = new Size(161, 42);
            this.groupTitle1.TabIndex = 9;
            this.groupTitle1.Title = "Data changes (DML)";
            this.groupTitle1.TopSpacing = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(53, 316);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(78, 22);
            this.btnOk.StyleController = this.layoutControl;
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            // 
            // lblTotalInserts
            // 
            this.lblTotalInserts.Location = new Point(86, 58);
            this.lblTotalInserts.Name = "lblTotalInserts";
            this.lblTotalInserts.Size = new Size(24, 13);
            this.lblTotalInserts.StyleController = this.layoutControl;
            this.lblTotalInserts.TabIndex = 4;
            this.lblTotalInserts.Text = "9999";
            // 
            // lblTotalUpdates
            // 
            this.lblTotalUpdates.Location = new Point(86, 75);
            this.lblTotalUpdates.Name = "lblTotalUpdates";
            this.lblTotalUpdates.Size = new Size(24, 13);
            this.lblTotalUpdates.StyleController = this.layoutControl;
            this.lblTotalUpdates.TabIndex = 4;
            this.lblTotalUpdates.Text = "9999";
            // 
            // lblTotalDeletes
            // 
            this.lblTotalDeletes.Location = new Point(86, 92);
            this.lblTotalDeletes.Name = "lblTotalDeletes";
            this.lblTotalDeletes.Size = new Size(24, 13);
            this.lblTotalDeletes.StyleController = this.layoutControl;
            this.lblTotalDeletes.TabIndex = 4;
            this.lblTotalDeletes.Text = "9999";
            // 
            // lblTotalDml
            // 
            this.lblTotalDml.Location = new Point(86, 109);
            this.lblTotalDml.Name = "lblTotalDml";
            this.lblTotalDml.Size = new Size(24, 13);
            this.lblTotalDml.StyleController = this.layoutControl;
            this.lblTotalDml.TabIndex = 4;
            this.lblTotalDml.Text = "9999";
            // 
            // lblTotalCommited
            // 
            this.lblTotalCommited.Location = new Point(86, 255);
            this.lblTotalCommited.Name = "lblTotalCommited";
            this.lblTotalCommited.Size = new Size(24, 13);
            this.lblTotalCommited.StyleController = this.layoutControl;
            this.lblTotalCommited.TabIndex = 4;
            this.lblTotalCommited.Text = "9999";
            // 
            // lblTotalNotCommited
            // 
            this.lblTotalNotCommited.Location = new Point(86, 272);
            this.lblTotalNotCommited.Name = "lblTotalNotCommited";
            this.lblTotalNotCommited.Size = new Size(24, 13);
            this.lblTotalNotCommited.StyleController = this.layoutControl;
            this.lblTotalNotCommited.TabIndex = 4;
            this.lblTotalNotCommited.Text = "9999";
            // 
            // lblTotalRolledBack
            // 
            this.lblTotalRolledBack.Location = new Point(86, 289);
            this.lblTotalRolledBack.Name = "lblTotalRolledBack";
            this.lblTotalRolledBack.Size = new Size(24, 13);
            this.lblTotalRolledBack.StyleController = this.layoutControl;
            this.lblTotalRolledBack.TabIndex = 4;
            this.lblTotalRolledBack.Text = "9999";
            // 
            // lblTotalDdl
            // 
            this.lblTotalDdl.Location = new Point(86, 182);
            this.lblTotalDdl.Name = "lblTotalDdl";
            this.lblTotalDdl.Size = new Size(24, 13);
            this.lblTotalDdl.StyleController = this.layoutControl;
            this.lblTotalDdl.TabIndex = 4;
            this.lblTotalDdl.Text = "9999";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem4,
            this.layoutControlItem8,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItem9,
            this.emptySpaceItem3,
            this.layoutControlItem13,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.emptySpaceItem4,
            this.emptySpaceItem5,
            this.emptySpaceItem6});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new Size(185, 350);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblTotalInserts;
            this.layoutControlItem1.Location = new Point(20, 46);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(145, 17);
            this.layoutControlItem1.Text = "Inserts:";
            this.layoutControlItem1.TextSize = new Size(51, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblTotalUpdates;
            this.layoutControlItem2.CustomizationFormText = "Updates:";
            this.layoutControlItem2.Location = new Point(20, 63);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(145, 17);
            this.layoutControlItem2.Text = "Updates:";
            this.layoutControlItem2.TextSize = new Size(51, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblTotalDeletes;
            this.layoutControlItem3.CustomizationFormText = "Deletes:";
            this.layoutControlItem3.Location = new Point(20, 80);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(145, 17);
            this.layoutControlItem3.Text = "Deletes:";
            this.layoutControlItem3.TextSize = new Size(51, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.lblTotalCommited;
            this.layoutControlItem5.CustomizationFormText = "Commited:";
            this.layoutControlItem5.Location = new Point(20, 243);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new Size(145, 17);
            this.layoutControlItem5.Text = "Commited:";
            this.layoutControlItem5.TextSize = new Size(51, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lblTotalNotCommited;
            this.layoutControlItem6.CustomizationFormText = "Running:";
            this.layoutControlItem6.Location = new Point(20, 260);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(145, 17);
            this.layoutControlItem6.Text = "Running:";
            this.layoutControlItem6.TextSize = new Size(51, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lblTotalRolledBack;
            this.layoutControlItem7.CustomizationFormText = "Aborted:";
            this.layoutControlItem7.Location = new Point(20, 277);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new Size(145, 17);
            this.layoutControlItem7.Text = "Aborted:";
            this.layoutControlItem7.TextSize = new Size(51, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblTotalDml;
            this.layoutControlItem4.CustomizationFormText = "Total:";
            this.layoutControlItem4.Location = new Point(20, 97);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(145, 17);
            this.layoutControlItem4.Text = "Total:";
            this.layoutControlItem4.TextSize = new Size(51, 13);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.lblTotalDdl;
            this.layoutControlItem8.CustomizationFormText = "Total:";
            this.layoutControlItem8.Location = new Point(20, 170);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new Size(145, 17);
            this.layoutControlItem8.Text = "Total:";
            this.layoutControlItem8.TextSize = new Size(51, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 114);
            this.emptySpaceItem1.MaxSize = new Size(0, 10);
            this.emptySpaceItem1.MinSize = new Size(10, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(165, 10);
            this.emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new Point(0, 187);
            this.emptySpaceItem2.MaxSize = new Size(0, 10);
            this.emptySpaceItem2.MinSize = new Size(10, 10);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new Size(165, 10);
            this.emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.btnOk;
            this.layoutControlItem9.ControlAlignment = ContentAlignment.TopCenter;
            this.layoutControlItem9.Location = new Point(0, 304);
            this.layoutControlItem9.MaxSize = new Size(82, 26);
            this.layoutControlItem9.MinSize = new Size(82, 26);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new Size(165, 26);
            this.layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem9.TextSize = new Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new Point(0, 294);
            this.emptySpaceItem3.MaxSize = new Size(0, 10);
            this.emptySpaceItem3.MinSize = new Size(10, 10);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new Size(165, 10);
            this.emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.groupTitle1;
            this.layoutControlItem13.Location = new Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new Size(165, 46);
            this.layoutControlItem13.TextSize = new Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.groupTitle2;
            this.layoutControlItem10.Location = new Point(0, 124);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new Size(165, 46);
            this.layoutControlItem10.TextSize = new Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.groupTitle3;
            this.layoutControlItem11.Location = new Point(0, 197);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new Size(165, 46);
            this.layoutControlItem11.TextSize = new Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new Point(0, 46);
            this.emptySpaceItem4.MaxSize = new Size(20, 0);
            this.emptySpaceItem4.MinSize = new Size(20, 10);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new Size(20, 68);
            this.emptySpaceItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.CustomizationFormText = "emptySpaceItem4";
            this.emptySpaceItem5.Location = new Point(0, 170);
            this.emptySpaceItem5.MaxSize = new Size(20, 0);
            this.emptySpaceItem5.MinSize = new Size(20, 10);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new Size(20, 17);
            this.emptySpaceItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem5.Text = "emptySpaceItem4";
            this.emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.CustomizationFormText = "emptySpaceItem4";
            this.emptySpaceItem6.Location = new Point(0, 243);
            this.emptySpaceItem6.MaxSize = new Size(20, 0);
            this.emptySpaceItem6.MinSize = new Size(20, 10);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new Size(20, 51);
            this.emptySpaceItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem6.Text = "emptySpaceItem4";
            this.emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // SummaryForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnOk;
            this.ClientSize = new Size(239, 447);
            this.Controls.Add(this.layoutControl);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SummaryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Statistics";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
