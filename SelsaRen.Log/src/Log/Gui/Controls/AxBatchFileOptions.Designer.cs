namespace SelsaRen.Log.Gui.Controls
{
	partial class AxBatchFileOptions
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be 
		/// disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.VerboseCheckBox = new Janus.Windows.EditControls.UICheckBox();
			this.OverwriteCheckBox = new Janus.Windows.EditControls.UICheckBox();
			this.ScriptRichTextBox = new System.Windows.Forms.RichTextBox();
			this.tlpScriptOptions = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblScriptOptions = new System.Windows.Forms.Label();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tlpBatchScript = new System.Windows.Forms.TableLayoutPanel();
			this.lblBatchScript = new System.Windows.Forms.Label();
			this.tlpScriptOptions.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tlpBatchScript.SuspendLayout();
			this.SuspendLayout();
			// 
			// VerboseCheckBox
			// 
			this.VerboseCheckBox.AutoSize = true;
			this.VerboseCheckBox.Checked = true;
			this.VerboseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.VerboseCheckBox.Location = new System.Drawing.Point(3, 3);
			this.VerboseCheckBox.Name = "VerboseCheckBox";
			this.VerboseCheckBox.Size = new System.Drawing.Size(60, 17);
			this.VerboseCheckBox.TabIndex = 1;
			this.VerboseCheckBox.Text = "Verbose";
			this.VerboseCheckBox.CheckedChanged += new System.EventHandler(this.VerboseCheckBox_CheckedChanged);
			// 
			// OverwriteCheckBox
			// 
			this.OverwriteCheckBox.AutoSize = true;
			this.OverwriteCheckBox.Checked = true;
			this.OverwriteCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OverwriteCheckBox.Location = new System.Drawing.Point(3, 26);
			this.OverwriteCheckBox.Name = "OverwriteCheckBox";
			this.OverwriteCheckBox.Size = new System.Drawing.Size(127, 17);
			this.OverwriteCheckBox.TabIndex = 2;
			this.OverwriteCheckBox.Text = "Overwrite exisiting files";
			this.OverwriteCheckBox.CheckedChanged += new System.EventHandler(this.OverwriteCheckBox_CheckedChanged);
			// 
			// ScriptRichTextBox
			// 
			this.ScriptRichTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.ScriptRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ScriptRichTextBox.Location = new System.Drawing.Point(23, 30);
			this.ScriptRichTextBox.Name = "ScriptRichTextBox";
			this.ScriptRichTextBox.ReadOnly = true;
			this.ScriptRichTextBox.Size = new System.Drawing.Size(464, 63);
			this.ScriptRichTextBox.TabIndex = 4;
			this.ScriptRichTextBox.Text = "";
			// 
			// tlpScriptOptions
			// 
			this.tlpScriptOptions.AutoSize = true;
			this.tlpScriptOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpScriptOptions.ColumnCount = 2;
			this.tlpScriptOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpScriptOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpScriptOptions.Controls.Add(this.panel1, 1, 1);
			this.tlpScriptOptions.Controls.Add(this.lblScriptOptions, 0, 0);
			this.tlpScriptOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpScriptOptions.Location = new System.Drawing.Point(499, 3);
			this.tlpScriptOptions.Name = "tlpScriptOptions";
			this.tlpScriptOptions.RowCount = 3;
			this.tlpScriptOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpScriptOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpScriptOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpScriptOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpScriptOptions.Size = new System.Drawing.Size(164, 116);
			this.tlpScriptOptions.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.VerboseCheckBox);
			this.panel1.Controls.Add(this.OverwriteCheckBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(23, 30);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(138, 46);
			this.panel1.TabIndex = 6;
			// 
			// lblScriptOptions
			// 
			this.lblScriptOptions.AutoSize = true;
			this.tlpScriptOptions.SetColumnSpan(this.lblScriptOptions, 2);
			this.lblScriptOptions.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblScriptOptions.Location = new System.Drawing.Point(3, 3);
			this.lblScriptOptions.Margin = new System.Windows.Forms.Padding(3);
			this.lblScriptOptions.Name = "lblScriptOptions";
			this.lblScriptOptions.Size = new System.Drawing.Size(109, 21);
			this.lblScriptOptions.TabIndex = 5;
			this.lblScriptOptions.Text = "Script Options";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
			this.tableLayoutPanel1.Controls.Add(this.tlpBatchScript, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tlpScriptOptions, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 106F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(666, 122);
			this.tableLayoutPanel1.TabIndex = 5;
			// 
			// tlpBatchScript
			// 
			this.tlpBatchScript.AutoSize = true;
			this.tlpBatchScript.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpBatchScript.ColumnCount = 2;
			this.tlpBatchScript.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpBatchScript.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBatchScript.Controls.Add(this.ScriptRichTextBox, 1, 1);
			this.tlpBatchScript.Controls.Add(this.lblBatchScript, 0, 0);
			this.tlpBatchScript.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpBatchScript.Location = new System.Drawing.Point(3, 3);
			this.tlpBatchScript.Name = "tlpBatchScript";
			this.tlpBatchScript.RowCount = 3;
			this.tlpBatchScript.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBatchScript.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBatchScript.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpBatchScript.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpBatchScript.Size = new System.Drawing.Size(490, 116);
			this.tlpBatchScript.TabIndex = 8;
			// 
			// lblBatchScript
			// 
			this.lblBatchScript.AutoSize = true;
			this.tlpBatchScript.SetColumnSpan(this.lblBatchScript, 2);
			this.lblBatchScript.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBatchScript.Location = new System.Drawing.Point(3, 3);
			this.lblBatchScript.Margin = new System.Windows.Forms.Padding(3);
			this.lblBatchScript.Name = "lblBatchScript";
			this.lblBatchScript.Size = new System.Drawing.Size(92, 21);
			this.lblBatchScript.TabIndex = 5;
			this.lblBatchScript.Text = "Batch Script";
			// 
			// AxBatchFileOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "AxBatchFileOptions";
			this.Size = new System.Drawing.Size(666, 124);
			this.tlpScriptOptions.ResumeLayout(false);
			this.tlpScriptOptions.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tlpBatchScript.ResumeLayout(false);
			this.tlpBatchScript.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Janus.Windows.EditControls.UICheckBox VerboseCheckBox;
		private Janus.Windows.EditControls.UICheckBox OverwriteCheckBox;
		private System.Windows.Forms.RichTextBox ScriptRichTextBox;
		private System.Windows.Forms.TableLayoutPanel tlpScriptOptions;
		private System.Windows.Forms.Label lblScriptOptions;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tlpBatchScript;
		private System.Windows.Forms.Label lblBatchScript;
		private System.Windows.Forms.Panel panel1;
	}
}
