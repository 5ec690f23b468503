using SelsaRen.Common.Metro;

namespace SelsaRen.Log.Gui.Controls
{
    using System.Windows.Forms;

    partial class AxTableMappings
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
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout MappingsGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.Common.Layouts.JanusLayoutReference MappingsGrid_InheritedLayout = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column2.HeaderImage");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxTableMappings));
            Janus.Windows.Common.Layouts.JanusLayoutReference MappingsGrid_InheritedLayout1 = new Janus.Windows.Common.Layouts.JanusLayoutReference("GridEXLayoutData.RootTable.Columns.Column2.Image");
            this.GroupByTableCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.MappingsGrid = new Janus.Windows.GridEX.GridEX();
            this.WarningLabel = new System.Windows.Forms.Label();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.WarningPictureBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblOldTableIDMappings = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.MappingsGrid)).BeginInit();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupByTableCheckBox
            // 
            this.GroupByTableCheckBox.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.GroupByTableCheckBox, 2);
            this.GroupByTableCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.GroupByTableCheckBox.Location = new System.Drawing.Point(3, 386);
            this.GroupByTableCheckBox.Name = "GroupByTableCheckBox";
            this.GroupByTableCheckBox.Size = new System.Drawing.Size(90, 17);
            this.GroupByTableCheckBox.TabIndex = 3;
            this.GroupByTableCheckBox.Text = "Group by table";
            this.GroupByTableCheckBox.CheckedChanged += new System.EventHandler(this.GroupByTableCheckBox_CheckedChanged);
            // 
            // MappingsGrid
            // 
            this.MappingsGrid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.MappingsGrid.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.MappingsGrid.ColumnAutoResize = true;
            this.tlpMain.SetColumnSpan(this.MappingsGrid, 2);
            MappingsGrid_InheritedLayout.Instance = ((object)(resources.GetObject("MappingsGrid_DesignTimeLayout_Reference_0.Instance")));
            MappingsGrid_InheritedLayout1.Instance = ((object)(resources.GetObject("MappingsGrid_DesignTimeLayout_Reference_1.Instance")));
            MappingsGrid_DesignTimeLayout.LayoutReferences.AddRange(new Janus.Windows.Common.Layouts.JanusLayoutReference[] {
            MappingsGrid_InheritedLayout,
            MappingsGrid_InheritedLayout1});
            MappingsGrid_DesignTimeLayout.LayoutString = resources.GetString("MappingsGrid_DesignTimeLayout.LayoutString");
            this.MappingsGrid.DesignTimeLayout = MappingsGrid_DesignTimeLayout;
            this.MappingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MappingsGrid.GroupByBoxVisible = false;
            this.MappingsGrid.Location = new System.Drawing.Point(3, 3);
            this.MappingsGrid.Name = "MappingsGrid";
            this.MappingsGrid.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.MappingsGrid.Size = new System.Drawing.Size(562, 377);
            this.MappingsGrid.TabIndex = 0;
            this.MappingsGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.MappingsGrid_FormattingRow);
            this.MappingsGrid.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.MappingsGrid_EditingCell);
            this.MappingsGrid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.MappingsGrid_ColumnButtonClick);
            this.MappingsGrid.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.MappingsGrid_ColumnHeaderClick);
            this.MappingsGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MappingsGrid_KeyUp);
            // 
            // WarningLabel
            // 
            this.WarningLabel.AutoSize = true;
            this.WarningLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WarningLabel.Location = new System.Drawing.Point(25, 409);
            this.WarningLabel.Margin = new System.Windows.Forms.Padding(3);
            this.WarningLabel.Name = "WarningLabel";
            this.WarningLabel.Size = new System.Drawing.Size(540, 33);
            this.WarningLabel.TabIndex = 4;
            this.WarningLabel.Text = "Setting an incorrect table ID mapping can easily introduce a large number of error" +
    "s into the traced history of the table. Please make sure to verify your name pai" +
    "rings are correct.";
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.MappingsGrid, 0, 0);
            this.tlpMain.Controls.Add(this.GroupByTableCheckBox, 0, 1);
            this.tlpMain.Controls.Add(this.WarningLabel, 1, 2);
            this.tlpMain.Controls.Add(this.WarningPictureBox, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(23, 24);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(568, 445);
            this.tlpMain.TabIndex = 6;
            // 
            // WarningPictureBox
            // 
            this.WarningPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WarningPictureBox.Location = new System.Drawing.Point(3, 409);
            this.WarningPictureBox.Name = "WarningPictureBox";
            this.WarningPictureBox.Size = new System.Drawing.Size(16, 33);
            this.WarningPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.WarningPictureBox.TabIndex = 5;
            this.WarningPictureBox.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.tlpMain, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblOldTableIDMappings, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(591, 478);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // lblOldTableIDMappings
            // 
            this.lblOldTableIDMappings.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblOldTableIDMappings, 2);
            this.lblOldTableIDMappings.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOldTableIDMappings.Location = new System.Drawing.Point(3, 0);
            this.lblOldTableIDMappings.Name = "lblOldTableIDMappings";
            this.lblOldTableIDMappings.Size = new System.Drawing.Size(168, 21);
            this.lblOldTableIDMappings.TabIndex = 5;
            this.lblOldTableIDMappings.Text = "Old Table ID Mappings";
            // 
            // AxTableMappings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AxTableMappings";
            this.Size = new System.Drawing.Size(591, 478);
            ((System.ComponentModel.ISupportInitialize)(this.MappingsGrid)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WarningPictureBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.EditControls.UICheckBox GroupByTableCheckBox;
        private Janus.Windows.GridEX.GridEX MappingsGrid;
        private Label WarningLabel;
        private TableLayoutPanel tlpMain;
        private PictureBox WarningPictureBox;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblOldTableIDMappings;

    }

}
