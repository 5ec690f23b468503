/*
 * Shows a wizard page that offers three ways to handle results as large buttons, and reports the
 * choice through one event. The constructor builds the layout, then swaps the button texts and
 * descriptions for strings from GuiStrings. Each button's click raises CommandButtonClicked with
 * its own ResultOptions value (Grid, Export or Batch). FocusFirst lets the hosting wizard put
 * focus on the grid button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using SelsaRen.Common.Metro;

namespace SelsaRen.Log.Gui.Controls.Wizard
{
    /// <summary>
    /// Custom control for result options
    /// </summary>
    public class AxResult : UserControl
    {
        private IContainer components;
        private AxMetroButton cmdOpenGrid;
        private AxMetroButton cmdExportToFile;
        private AxMetroButton cmdBatchFile;
        private TableLayoutPanel tableLayoutPanel1;

        public AxResult()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the buttons and assigns the texts
            // this call overwrites.
            UIReset();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons sit in the auto-sized rows 1, 3 and 5 of the middle column, flanked by 30%/70%
        /// side columns, with percent rows between them as spacers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AxResult));
            tableLayoutPanel1 = new TableLayoutPanel();
            cmdOpenGrid = new AxMetroButton();
            cmdBatchFile = new AxMetroButton();
            cmdExportToFile = new AxMetroButton();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tableLayoutPanel1.Controls.Add(cmdOpenGrid, 1, 1);
            tableLayoutPanel1.Controls.Add(cmdBatchFile, 1, 5);
            tableLayoutPanel1.Controls.Add(cmdExportToFile, 1, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 10.52632F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 10.52632F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 78.94736F));
            tableLayoutPanel1.Size = new Size(565, 418);
            tableLayoutPanel1.TabIndex = 3;
            // 
            // cmdOpenGrid
            // 
            cmdOpenGrid.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            cmdOpenGrid.BackColor = Color.Transparent;
            cmdOpenGrid.Description = "This option displays the results in a grid and allows additional filtering, advanced transaction selection and operation";
            cmdOpenGrid.Dock = DockStyle.Fill;
            cmdOpenGrid.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cmdOpenGrid.LargeFont = true;
            cmdOpenGrid.Location = new Point(15, 30);
            cmdOpenGrid.Margin = new Padding(3, 20, 3, 20);
            cmdOpenGrid.Name = "cmdOpenGrid";
            cmdOpenGrid.ShowImage = true;
            cmdOpenGrid.Size = new Size(517, 81);
            cmdOpenGrid.TabIndex = 0;
            cmdOpenGrid.Text = "Open results in grid";
            cmdOpenGrid.TitleImage = Properties.Resources.Grid_Wizzard;
            cmdOpenGrid.Click += new EventHandler(cmdOpenGrid_Click);
            // 
            // cmdBatchFile
            // 
            cmdBatchFile.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            cmdBatchFile.BackColor = Color.Transparent;
            cmdBatchFile.Description = resources.GetString("cmdBatchFile.Description");
            cmdBatchFile.Dock = DockStyle.Fill;
            cmdBatchFile.LargeFont = true;
            cmdBatchFile.Location = new Point(15, 278);
            cmdBatchFile.Margin = new Padding(3, 20, 3, 20);
            cmdBatchFile.Name = "cmdBatchFile";
            cmdBatchFile.ShowImage = true;
            cmdBatchFile.Size = new Size(517, 96);
            cmdBatchFile.TabIndex = 2;
            cmdBatchFile.Text = "Create a batch file";
            cmdBatchFile.TitleImage = Properties.Resources.Command_Prompt;
            cmdBatchFile.Click += new EventHandler(cmdBatchFile_Click);
            // 
            // cmdExportToFile
            // 
            cmdExportToFile.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            cmdExportToFile.BackColor = Color.Transparent;
            cmdExportToFile.Description = "This option exports the results to a specified file format, create undo and redo script. The supported file formats are HTML, XML, SQL, CSV, SQL Bulk files";
            cmdExportToFile.Dock = DockStyle.Fill;
            cmdExportToFile.LargeFont = true;
            cmdExportToFile.Location = new Point(15, 154);
            cmdExportToFile.Margin = new Padding(3, 20, 3, 20);
            cmdExportToFile.Name = "cmdExportToFile";
            cmdExportToFile.ShowImage = true;
            cmdExportToFile.Size = new Size(517, 81);
            cmdExportToFile.TabIndex = 1;
            cmdExportToFile.Text = "Export results to file";
            cmdExportToFile.TitleImage = Properties.Resources.Table_Export;
            cmdExportToFile.Click += new EventHandler(cmdExportToFile_Click);
            // 
            // AxResult
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.White;
            Controls.Add(tableLayoutPanel1);
            Name = "AxResult";
            Size = new Size(565, 418);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        private void UIReset()
        {
            cmdOpenGrid.Text = Properties.GuiStrings.OpenResultsInGrid;
            cmdOpenGrid.Description = Properties.GuiStrings.OpenResultsInGridDescription;

            cmdExportToFile.Text = Properties.GuiStrings.ExportResultsToFile;
            cmdExportToFile.Description = Properties.GuiStrings.ExportResultsToFileDescription;

            cmdBatchFile.Text = Properties.GuiStrings.CreateBatchFile;
            cmdBatchFile.Description = Properties.GuiStrings.CreateBatchFileDescription;
        }

        public event CommandButtonClickedDelegate CommandButtonClicked;

        private void cmdBatchFile_Click(object sender, EventArgs e)
        {
            // With no subscriber attached, a click does nothing.
            if (CommandButtonClicked != null)
            {
                CommandButtonClicked(ResultOptions.Batch);
            }
        }

        private void cmdExportToFile_Click(object sender, EventArgs e)
        {
            if (CommandButtonClicked != null)
            {
                CommandButtonClicked(ResultOptions.Export);
            }
        }

        private void cmdOpenGrid_Click(object sender, EventArgs e)
        {
            if (CommandButtonClicked != null)
            {
                CommandButtonClicked(ResultOptions.Grid);
            }
        }       

        /// <summary>
        /// Sets the initial focus to the first control 
        /// </summary>
        public void FocusFirst()
        {
            cmdOpenGrid.Focus();
        }
    }
}
