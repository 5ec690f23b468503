using SelsaRen.Log.Properties;
using Janus.Windows.GridEX;

namespace SelsaRen.Log.Controls.Filter
{
    partial class DataOperations
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            GridEXLayout gexFilterGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataOperations));
            this.systemTablesLink = new System.Windows.Forms.LinkLabel();
            this.userTablesLink = new System.Windows.Forms.LinkLabel();
            this.showOperationsCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.systemTablesLabel = new System.Windows.Forms.Label();
            this.userTablesLabel = new System.Windows.Forms.Label();
            this.gexFilterGrid = new Janus.Windows.GridEX.GridEX();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelTables = new System.Windows.Forms.Panel();
            this.lblTables = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblOperations = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gexFilterGrid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelTables.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemTablesLink
            // 
            this.systemTablesLink.AutoSize = true;
            this.systemTablesLink.Location = new System.Drawing.Point(84, 22);
            this.systemTablesLink.Name = "systemTablesLink";
            this.systemTablesLink.Size = new System.Drawing.Size(31, 13);
            this.systemTablesLink.TabIndex = 2;
            this.systemTablesLink.TabStop = true;
            this.systemTablesLink.Text = "none";
            this.systemTablesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.systemTablesLink_LinkClicked);
            // 
            // userTablesLink
            // 
            this.userTablesLink.AutoSize = true;
            this.userTablesLink.Location = new System.Drawing.Point(84, 0);
            this.userTablesLink.Name = "userTablesLink";
            this.userTablesLink.Size = new System.Drawing.Size(17, 13);
            this.userTablesLink.TabIndex = 2;
            this.userTablesLink.TabStop = true;
            this.userTablesLink.Text = "all";
            this.userTablesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.userTablesLink_LinkClicked);
            // 
            // showOperationsCheckBox
            // 
            this.showOperationsCheckBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showOperationsCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.showOperationsCheckBox.Location = new System.Drawing.Point(3, 50);
            this.showOperationsCheckBox.Name = "showOperationsCheckBox";
            this.showOperationsCheckBox.Size = new System.Drawing.Size(243, 23);
            this.showOperationsCheckBox.TabIndex = 1;
            this.showOperationsCheckBox.Text = "Show operations on dropped tables";
            this.showOperationsCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            // 
            // systemTablesLabel
            // 
            this.systemTablesLabel.AutoSize = true;
            this.systemTablesLabel.Location = new System.Drawing.Point(3, 22);
            this.systemTablesLabel.Name = "systemTablesLabel";
            this.systemTablesLabel.Size = new System.Drawing.Size(78, 13);
            this.systemTablesLabel.TabIndex = 0;
            this.systemTablesLabel.Text = "System tables:";
            // 
            // userTablesLabel
            // 
            this.userTablesLabel.AutoSize = true;
            this.userTablesLabel.Location = new System.Drawing.Point(3, 0);
            this.userTablesLabel.Name = "userTablesLabel";
            this.userTablesLabel.Size = new System.Drawing.Size(65, 13);
            this.userTablesLabel.TabIndex = 0;
            this.userTablesLabel.Text = "User tables:";
            // 
            // gexFilterGrid
            // 
            this.gexFilterGrid.AllowChildTableGroups = true;
            this.gexFilterGrid.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.gexFilterGrid.ColumnAutoResize = true;
            this.gexFilterGrid.ColumnAutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayedCellsAndHeader;
            this.gexFilterGrid.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            gexFilterGrid_DesignTimeLayout.LayoutString = resources.GetString("gexFilterGrid_DesignTimeLayout.LayoutString");
            this.gexFilterGrid.DesignTimeLayout = gexFilterGrid_DesignTimeLayout;
            this.gexFilterGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.gexFilterGrid.ExpandableGroups = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gexFilterGrid.FlatBorderColor = System.Drawing.SystemColors.Window;
            this.gexFilterGrid.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.gexFilterGrid.FocusStyle = Janus.Windows.GridEX.FocusStyle.Dotted;
            this.gexFilterGrid.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gexFilterGrid.GridLines = Janus.Windows.GridEX.GridLines.Both;
            this.gexFilterGrid.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexFilterGrid.GroupByBoxFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.gexFilterGrid.GroupByBoxFormatStyle.BackgroundImageDrawMode = Janus.Windows.GridEX.BackgroundImageDrawMode.Translate;
            this.gexFilterGrid.GroupByBoxInfoFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.gexFilterGrid.GroupByBoxVisible = false;
            this.gexFilterGrid.GroupRowFormatStyle.Alpha = 1;
            this.gexFilterGrid.GroupRowFormatStyle.BackColor = System.Drawing.Color.MediumAquamarine;
            this.gexFilterGrid.GroupRowFormatStyle.BackColorAlphaMode = Janus.Windows.GridEX.AlphaMode.UseAlpha;
            this.gexFilterGrid.GroupRowFormatStyle.BackColorGradient = System.Drawing.SystemColors.InfoText;
            this.gexFilterGrid.GroupRowFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.ForwardDiagonal;
            this.gexFilterGrid.GroupRowFormatStyle.BackgroundImageDrawMode = Janus.Windows.GridEX.BackgroundImageDrawMode.Stretch;
            this.gexFilterGrid.GroupRowFormatStyle.ForeColor = System.Drawing.Color.SteelBlue;
            this.gexFilterGrid.HeaderFormatStyle.BackColorGradient = System.Drawing.Color.FromArgb(255, 128, 128);
            this.gexFilterGrid.HeaderFormatStyle.BackgroundGradientMode = Janus.Windows.GridEX.BackgroundGradientMode.Vertical;
            this.gexFilterGrid.Location = new System.Drawing.Point(23, 22);
            this.gexFilterGrid.Name = "gexFilterGrid";
            this.gexFilterGrid.Size = new System.Drawing.Size(277, 56);
            this.gexFilterGrid.TabIndex = 3;
            this.gexFilterGrid.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gexFilterGrid.UseCompatibleTextRendering = false;
            this.gexFilterGrid.UseGroupRowSelector = true;
            this.gexFilterGrid.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gexFilterGrid.VisualStyleAreas.GroupRowsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gexFilterGrid.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(this.gexFilterGrid_RowCheckStateChanged);
            this.gexFilterGrid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gexFilterGrid_CellValueChanged);
            this.gexFilterGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.gexFilterGrid_FormattingRow);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.panelTables, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblTables, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 101);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(303, 121);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // panelTables
            // 
            this.panelTables.AutoSize = true;
            this.panelTables.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelTables.Controls.Add(this.systemTablesLink);
            this.panelTables.Controls.Add(this.userTablesLink);
            this.panelTables.Controls.Add(this.showOperationsCheckBox);
            this.panelTables.Controls.Add(this.systemTablesLabel);
            this.panelTables.Controls.Add(this.userTablesLabel);
            this.panelTables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTables.Location = new System.Drawing.Point(23, 22);
            this.panelTables.Name = "panelTables";
            this.panelTables.Size = new System.Drawing.Size(277, 76);
            this.panelTables.TabIndex = 3;
            // 
            // lblTables
            // 
            this.lblTables.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblTables, 2);
            this.lblTables.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTables.Location = new System.Drawing.Point(3, 3);
            this.lblTables.Margin = new System.Windows.Forms.Padding(3);
            this.lblTables.Name = "lblTables";
            this.lblTables.Size = new System.Drawing.Size(39, 13);
            this.lblTables.TabIndex = 5;
            this.lblTables.Text = "Tables";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.gexFilterGrid, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblOperations, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(303, 101);
            this.tableLayoutPanel2.TabIndex = 9;
            // 
            // lblOperations
            // 
            this.lblOperations.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.lblOperations, 2);
            this.lblOperations.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperations.Location = new System.Drawing.Point(3, 3);
            this.lblOperations.Margin = new System.Windows.Forms.Padding(3);
            this.lblOperations.Name = "lblOperations";
            this.lblOperations.Size = new System.Drawing.Size(65, 13);
            this.lblOperations.TabIndex = 5;
            this.lblOperations.Text = "Operations";
            // 
            // DataOperations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DataOperations";
            this.Size = new System.Drawing.Size(303, 236);
            ((System.ComponentModel.ISupportInitialize)(this.gexFilterGrid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelTables.ResumeLayout(false);
            this.panelTables.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.LinkLabel systemTablesLink;
        private System.Windows.Forms.LinkLabel userTablesLink;
        private Janus.Windows.EditControls.UICheckBox showOperationsCheckBox;
        private System.Windows.Forms.Label systemTablesLabel;
        private System.Windows.Forms.Label userTablesLabel;
        private Janus.Windows.GridEX.GridEX gexFilterGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblTables;
        private System.Windows.Forms.Panel panelTables;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblOperations;
    }
}
