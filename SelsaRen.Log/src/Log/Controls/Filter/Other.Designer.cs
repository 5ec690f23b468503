namespace SelsaRen.Log.Controls.Filter
{
    partial class Other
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
            this.lblSpids = new System.Windows.Forms.Label();
            this.spidLink = new System.Windows.Forms.LinkLabel();
            this.lblDescriptions = new System.Windows.Forms.Label();
            this.descriptionsLink = new System.Windows.Forms.LinkLabel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSpids
            // 
            this.lblSpids.AutoSize = true;
            this.lblSpids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSpids.Location = new System.Drawing.Point(3, 5);
            this.lblSpids.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblSpids.Name = "lblSpids";
            this.lblSpids.Size = new System.Drawing.Size(68, 13);
            this.lblSpids.TabIndex = 0;
            this.lblSpids.Text = "SPIDs:";
            // 
            // spidLink
            // 
            this.spidLink.AutoSize = true;
            this.spidLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spidLink.Location = new System.Drawing.Point(77, 5);
            this.spidLink.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.spidLink.Name = "spidLink";
            this.spidLink.Size = new System.Drawing.Size(97, 13);
            this.spidLink.TabIndex = 1;
            this.spidLink.TabStop = true;
            this.spidLink.Text = "not set";
            this.spidLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(spidLink_LinkClicked);
            //
            // lblDescriptions
            //
            this.lblDescriptions.AutoSize = true;
            this.lblDescriptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescriptions.Location = new System.Drawing.Point(3, 28);
            this.lblDescriptions.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.lblDescriptions.Name = "lblDescriptions";
            this.lblDescriptions.Size = new System.Drawing.Size(68, 127);
            this.lblDescriptions.TabIndex = 0;
            this.lblDescriptions.Text = "Descriptions:";
            // 
            // descriptionsLink
            // 
            this.descriptionsLink.AutoSize = true;
            this.descriptionsLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionsLink.Location = new System.Drawing.Point(77, 28);
            this.descriptionsLink.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.descriptionsLink.Name = "descriptionsLink";
            this.descriptionsLink.Size = new System.Drawing.Size(97, 127);
            this.descriptionsLink.TabIndex = 1;
            this.descriptionsLink.TabStop = true;
            this.descriptionsLink.Text = "not set";
            this.descriptionsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(descriptionsLink_LinkClicked);
            // 
            // tlpMain
            // 
            this.tlpMain.AutoScroll = true;
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.descriptionsLink, 1, 3);
            this.tlpMain.Controls.Add(this.lblDescriptions, 0, 3);
            this.tlpMain.Controls.Add(this.spidLink, 1, 2);
            this.tlpMain.Controls.Add(this.lblSpids, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(177, 160);
            this.tlpMain.TabIndex = 2;
            // 
            // Other
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "Other";
            this.Size = new System.Drawing.Size(177, 160);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lblSpids;
        private System.Windows.Forms.LinkLabel spidLink;
        private System.Windows.Forms.Label lblDescriptions;
        private System.Windows.Forms.LinkLabel descriptionsLink;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
    }
}
