namespace SelsaRen.Log.Controls.Filter
{
    partial class Users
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout gexFilter_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof (Users));
            this.gexFilter = new Janus.Windows.GridEX.GridEX();
            this.showUnknownUsersCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize) (this.gexFilter)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.pbWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // gexFilter
            // 
            this.gexFilter.AllowChildTableGroups = true;
            this.gexFilter.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.gexFilter.ColumnAutoResize = true;
            this.gexFilter.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayedCellsAndHeader;
            this.tableLayoutPanel1.SetColumnSpan(this.gexFilter, 2);
            gexFilter_DesignTimeLayout.LayoutString = resources.GetString("gexFilter_DesignTimeLayout.LayoutString");
            this.gexFilter.DesignTimeLayout = gexFilter_DesignTimeLayout;
            this.gexFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexFilter.ExpandableGroups = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gexFilter.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.Line;
            this.gexFilter.FocusStyle = Janus.Windows.GridEX.FocusStyle.Dotted;
            this.gexFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gexFilter.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.gexFilter.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexFilter.GroupByBoxFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.gexFilter.GroupByBoxFormatStyle.BackgroundImageDrawMode =
                Janus.Windows.GridEX.BackgroundImageDrawMode.Tile;
            this.gexFilter.GroupByBoxInfoFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.gexFilter.GroupByBoxVisible = false;
            this.gexFilter.GroupIndent = 10;
            this.gexFilter.GroupRowFormatStyle.Alpha = 1;
            this.gexFilter.GroupRowFormatStyle.BackColor = System.Drawing.Color.MediumAquamarine;
            this.gexFilter.GroupRowFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.Background;
            this.gexFilter.GroupRowFormatStyle.BackColorGradient = System.Drawing.SystemColors.InfoText;
            this.gexFilter.GroupRowFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.To;
            this.gexFilter.GroupRowFormatStyle.BackgroundImageDrawMode =
                Janus.Windows.GridEX.BackgroundImageDrawMode.BestFit;
            this.gexFilter.GroupRowFormatStyle.ForeColor = System.Drawing.Color.SteelBlue;
            this.gexFilter.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.Outlook;
            this.gexFilter.HeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.gexFilter.Indent = 20;
            this.gexFilter.Location = new System.Drawing.Point(3, 3);
            this.gexFilter.Name = "gexFilter";
            this.gexFilter.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.gexFilter.Office2007CustomColor = System.Drawing.Color.White;
            this.gexFilter.Size = new System.Drawing.Size(317, 395);
            this.gexFilter.TabIndex = 3;
            this.gexFilter.TreeLines = false;
            this.gexFilter.UseCompatibleTextRendering = false;
            this.gexFilter.VisualStyleAreas.GroupRowsStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.gexFilter.RowCheckStateChanged +=
                new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.gexFilter_RowCheckStateChanged);
            this.gexFilter.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexFilter_FormattingRow);
            // 
            // showUnknownUsersCheckBox
            // 
            this.showUnknownUsersCheckBox.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.showUnknownUsersCheckBox, 2);
            this.showUnknownUsersCheckBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.showUnknownUsersCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.showUnknownUsersCheckBox.Location = new System.Drawing.Point(3, 404);
            this.showUnknownUsersCheckBox.Name = "showUnknownUsersCheckBox";
            this.showUnknownUsersCheckBox.Size = new System.Drawing.Size(276, 17);
            this.showUnknownUsersCheckBox.TabIndex = 0;
            this.showUnknownUsersCheckBox.Text = "Show operations made by dropped (nonexistent) users";
            this.showUnknownUsersCheckBox.CheckedChanged +=
                new System.EventHandler(this.showUnknownUsersCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(
                System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.gexFilter, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.showUnknownUsersCheckBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.pbWarning, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(
                System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(323, 446);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.Location = new System.Drawing.Point(25, 424);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(295, 22);
            this.lblWarning.TabIndex = 4;
            this.lblWarning.Text = "No users selected. Filter will be ignored";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbWarning
            // 
            this.pbWarning.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.Warning);
            this.pbWarning.Location = new System.Drawing.Point(3, 427);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(16, 16);
            this.pbWarning.TabIndex = 5;
            this.pbWarning.TabStop = false;
            // 
            // Users
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScrollMinSize = new System.Drawing.Size(280, 0);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Users";
            this.Size = new System.Drawing.Size(329, 452);
            ((System.ComponentModel.ISupportInitialize) (this.gexFilter)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.pbWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Janus.Windows.GridEX.GridEX gexFilter;
        private Janus.Windows.EditControls.UICheckBox showUnknownUsersCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.PictureBox pbWarning;
    }
}
