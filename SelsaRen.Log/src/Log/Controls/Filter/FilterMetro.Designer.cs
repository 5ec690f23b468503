namespace SelsaRen.Log.Controls.Filter
{
    partial class FilterMetro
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
            this.dmlTabPage = new Janus.Windows.UI.Tab.UITabPage();
            this.filterTabs = new Janus.Windows.UI.Tab.UITab();
            this.tabDateTime = new Janus.Windows.UI.Tab.UITabPage();
            this.axDateTime = new SelsaRen.Log.Controls.Filter.DateAndTime();
            this.tabDataOperations = new Janus.Windows.UI.Tab.UITabPage();
            this.axDataOperations = new SelsaRen.Log.Controls.Filter.DataOperations();
            this.tabSchemaOperations = new Janus.Windows.UI.Tab.UITabPage();
            this.axSchemaOperations = new SelsaRen.Log.Controls.Filter.SchemaOp();
            this.tabUsers = new Janus.Windows.UI.Tab.UITabPage();
            this.axUsers = new SelsaRen.Log.Controls.Filter.Users();
            this.tabTransaction = new Janus.Windows.UI.Tab.UITabPage();
            this.axTransactions = new SelsaRen.Log.Controls.Filter.Transactions();
            this.tabOther = new Janus.Windows.UI.Tab.UITabPage();
            this.axOther = new SelsaRen.Log.Controls.Filter.Other();
            this.TopRebar2 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.tlpFilterCommands = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.filterTabs)).BeginInit();
            this.filterTabs.SuspendLayout();
            this.tabDateTime.SuspendLayout();
            this.tabDataOperations.SuspendLayout();
            this.tabSchemaOperations.SuspendLayout();
            this.tabUsers.SuspendLayout();
            this.tabTransaction.SuspendLayout();
            this.tabOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).BeginInit();
            this.SuspendLayout();
            // 
            // dmlTabPage
            // 
            this.dmlTabPage.Location = new System.Drawing.Point(1, 21);
            this.dmlTabPage.Name = "dmlTabPage";
            this.dmlTabPage.Size = new System.Drawing.Size(399, 486);
            this.dmlTabPage.TabStop = true;
            this.dmlTabPage.Text = "Data operations (DML)";
            // 
            // filterTabs
            // 
            this.filterTabs.BackColor = System.Drawing.Color.White;
            this.filterTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTabs.FlatBorderColor = System.Drawing.Color.White;
            this.filterTabs.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.filterTabs.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.filterTabs.Location = new System.Drawing.Point(0, 0);
            this.filterTabs.Margin = new System.Windows.Forms.Padding(4);
            this.filterTabs.Name = "filterTabs";
            this.filterTabs.Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Custom;
            this.filterTabs.Office2007CustomColor = System.Drawing.Color.White;
            this.filterTabs.PageBorder = Janus.Windows.UI.Tab.PageBorder.Flat;
            this.filterTabs.PanelFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.ShowFocusRectangle = false;
            this.filterTabs.Size = new System.Drawing.Size(362, 517);
            this.filterTabs.TabDisplay = Janus.Windows.UI.Tab.TabDisplay.ImageAndText;
            this.filterTabs.TabIndex = 7;
            this.filterTabs.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabDateTime,
            this.tabDataOperations,
            this.tabSchemaOperations,
            this.tabUsers,
            this.tabTransaction,
            this.tabOther});
            this.filterTabs.TabsStateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.TabsStateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.TabsStateStyles.HotFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.TabsStateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.TabsStateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.TabsStateStyles.SelectedFormatStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.filterTabs.TabsStateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.filterTabs.TabStripFormatStyle.BackColor = System.Drawing.Color.White;
            this.filterTabs.UseThemes = false;
            this.filterTabs.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Standard;
            // 
            // tabDateTime
            // 
            this.tabDateTime.Controls.Add(this.axDateTime);
            this.tabDateTime.Location = new System.Drawing.Point(0, 20);
            this.tabDateTime.Margin = new System.Windows.Forms.Padding(4);
            this.tabDateTime.Name = "tabDateTime";
            this.tabDateTime.Size = new System.Drawing.Size(362, 497);
            this.tabDateTime.TabStop = true;
            this.tabDateTime.Tag = "";
            this.tabDateTime.Text = "Time range";
            // 
            // axDateTime
            // 
            this.axDateTime.BackColor = System.Drawing.Color.White;
            this.axDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axDateTime.Location = new System.Drawing.Point(0, 0);
            this.axDateTime.Margin = new System.Windows.Forms.Padding(5);
            this.axDateTime.Name = "axDateTime";
            this.axDateTime.Size = new System.Drawing.Size(362, 497);
            this.axDateTime.TabIndex = 3;
            // 
            // tabDataOperations
            // 
            this.tabDataOperations.Controls.Add(this.axDataOperations);
            this.tabDataOperations.Location = new System.Drawing.Point(0, 20);
            this.tabDataOperations.Margin = new System.Windows.Forms.Padding(4);
            this.tabDataOperations.Name = "tabDataOperations";
            this.tabDataOperations.Size = new System.Drawing.Size(362, 497);
            this.tabDataOperations.TabStop = true;
            this.tabDataOperations.Tag = "";
            this.tabDataOperations.Text = "Data Operations";
            this.tabDataOperations.Visible = false;
            // 
            // axDataOperations
            // 
            this.axDataOperations.BackColor = System.Drawing.Color.White;
            this.axDataOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axDataOperations.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.axDataOperations.Location = new System.Drawing.Point(0, 0);
            this.axDataOperations.Margin = new System.Windows.Forms.Padding(5);
            this.axDataOperations.Name = "axDataOperations";
            this.axDataOperations.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.axDataOperations.Size = new System.Drawing.Size(362, 497);
            this.axDataOperations.TabIndex = 1;
            // 
            // tabSchemaOperations
            // 
            this.tabSchemaOperations.Controls.Add(this.axSchemaOperations);
            this.tabSchemaOperations.Location = new System.Drawing.Point(0, 20);
            this.tabSchemaOperations.Margin = new System.Windows.Forms.Padding(4);
            this.tabSchemaOperations.Name = "tabSchemaOperations";
            this.tabSchemaOperations.Size = new System.Drawing.Size(362, 497);
            this.tabSchemaOperations.TabStop = true;
            this.tabSchemaOperations.Tag = "";
            this.tabSchemaOperations.Text = "Schema Operations";
            this.tabSchemaOperations.Visible = false;
            // 
            // axSchemaOperations
            // 
            this.axSchemaOperations.AutoScroll = true;
            this.axSchemaOperations.AutoSize = true;
            this.axSchemaOperations.BackColor = System.Drawing.Color.White;
            this.axSchemaOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axSchemaOperations.Location = new System.Drawing.Point(0, 0);
            this.axSchemaOperations.Margin = new System.Windows.Forms.Padding(5);
            this.axSchemaOperations.Name = "axSchemaOperations";
            this.axSchemaOperations.Padding = new System.Windows.Forms.Padding(5);
            this.axSchemaOperations.Size = new System.Drawing.Size(362, 497);
            this.axSchemaOperations.TabIndex = 1;
            // 
            // tabUsers
            // 
            this.tabUsers.Controls.Add(this.axUsers);
            this.tabUsers.Location = new System.Drawing.Point(0, 20);
            this.tabUsers.Margin = new System.Windows.Forms.Padding(4);
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.Size = new System.Drawing.Size(362, 497);
            this.tabUsers.TabStop = true;
            this.tabUsers.Tag = "";
            this.tabUsers.Text = "Users";
            this.tabUsers.Visible = false;
            // 
            // axUsers
            // 
            this.axUsers.AutoScroll = true;
            this.axUsers.AutoScrollMinSize = new System.Drawing.Size(280, 0);
            this.axUsers.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axUsers.BackColor = System.Drawing.Color.White;
            this.axUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axUsers.Location = new System.Drawing.Point(0, 0);
            this.axUsers.Margin = new System.Windows.Forms.Padding(5);
            this.axUsers.Name = "axUsers";
            this.axUsers.Padding = new System.Windows.Forms.Padding(5);
            this.axUsers.Size = new System.Drawing.Size(362, 497);
            this.axUsers.TabIndex = 11;
            // 
            // tabTransaction
            // 
            this.tabTransaction.Controls.Add(this.axTransactions);
            this.tabTransaction.Location = new System.Drawing.Point(0, 20);
            this.tabTransaction.Name = "tabTransaction";
            this.tabTransaction.Size = new System.Drawing.Size(362, 497);
            this.tabTransaction.TabStop = true;
            this.tabTransaction.Text = "Transaction";
            // 
            // axTransactions
            // 
            this.axTransactions.AutoScroll = true;
            this.axTransactions.BackColor = System.Drawing.Color.White;
            this.axTransactions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axTransactions.Location = new System.Drawing.Point(0, 0);
            this.axTransactions.Margin = new System.Windows.Forms.Padding(5);
            this.axTransactions.Name = "axTransactions";
            this.axTransactions.Padding = new System.Windows.Forms.Padding(5);
            this.axTransactions.Size = new System.Drawing.Size(362, 497);
            this.axTransactions.TabIndex = 1;
            // 
            // tabOther
            // 
            this.tabOther.Controls.Add(this.axOther);
            this.tabOther.Location = new System.Drawing.Point(0, 20);
            this.tabOther.Name = "tabOther";
            this.tabOther.Size = new System.Drawing.Size(362, 497);
            this.tabOther.TabStop = true;
            this.tabOther.Text = "Other";
            // 
            // axOther
            // 
            this.axOther.AutoScroll = true;
            this.axOther.BackColor = System.Drawing.Color.White;
            this.axOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axOther.Location = new System.Drawing.Point(0, 0);
            this.axOther.Margin = new System.Windows.Forms.Padding(5);
            this.axOther.Name = "axOther";
            this.axOther.Padding = new System.Windows.Forms.Padding(5);
            this.axOther.Size = new System.Drawing.Size(362, 497);
            this.axOther.TabIndex = 1;
            // 
            // TopRebar2
            // 
            this.TopRebar2.CommandManager = null;
            this.TopRebar2.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar2.Location = new System.Drawing.Point(0, 0);
            this.TopRebar2.Name = "TopRebar2";
            this.TopRebar2.Size = new System.Drawing.Size(0, 0);
            // 
            // tlpFilterCommands
            // 
            this.tlpFilterCommands.AutoSize = true;
            this.tlpFilterCommands.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFilterCommands.ColumnCount = 5;
            this.tlpFilterCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFilterCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFilterCommands.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFilterCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpFilterCommands.Location = new System.Drawing.Point(0, 517);
            this.tlpFilterCommands.Name = "tlpFilterCommands";
            this.tlpFilterCommands.RowCount = 1;
            this.tlpFilterCommands.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFilterCommands.Size = new System.Drawing.Size(362, 0);
            this.tlpFilterCommands.TabIndex = 6;
            // 
            // AxFilterMetro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpFilterCommands);
            this.Controls.Add(this.filterTabs);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "FilterMetro";
            this.Size = new System.Drawing.Size(362, 517);
            ((System.ComponentModel.ISupportInitialize)(this.filterTabs)).EndInit();
            this.filterTabs.ResumeLayout(false);
            this.tabDateTime.ResumeLayout(false);
            this.tabDataOperations.ResumeLayout(false);
            this.tabSchemaOperations.ResumeLayout(false);
            this.tabSchemaOperations.PerformLayout();
            this.tabUsers.ResumeLayout(false);
            this.tabTransaction.ResumeLayout(false);
            this.tabOther.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Janus.Windows.UI.Tab.UITabPage dmlTabPage;
        private Janus.Windows.UI.Tab.UITab filterTabs;
        private Janus.Windows.UI.Tab.UITabPage tabDateTime;
        private Janus.Windows.UI.Tab.UITabPage tabDataOperations;
        private Janus.Windows.UI.Tab.UITabPage tabSchemaOperations;
        private Janus.Windows.UI.Tab.UITabPage tabUsers;
        private SelsaRen.Log.Controls.Filter.DateAndTime axDateTime;
        private SelsaRen.Log.Controls.Filter.DataOperations axDataOperations;
        private SelsaRen.Log.Controls.Filter.SchemaOp axSchemaOperations;
        private SelsaRen.Log.Controls.Filter.Users axUsers;
        private Janus.Windows.UI.Tab.UITabPage tabTransaction;
        private SelsaRen.Log.Controls.Filter.Transactions axTransactions;
        private Janus.Windows.UI.Tab.UITabPage tabOther;
        private SelsaRen.Log.Controls.Filter.Other axOther;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar2;
        private System.Windows.Forms.TableLayoutPanel tlpFilterCommands;
    }
}
