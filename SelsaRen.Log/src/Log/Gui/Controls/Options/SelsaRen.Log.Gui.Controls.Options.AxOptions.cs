/*
 * A WinForms control that shows option pages in a tab control with hidden tabs and switches
 * between them from a column of buttons built in the constructor. Assigning Options hands the same
 * options object to each page control and loads the operation and transaction filters from it.
 * ValidateControls checks the pages and, only if they all pass, writes the filter choices back
 * into that object. The tab control cancels its own page changes, so only button clicks can switch
 * pages.
 */
namespace SelsaRen.Log.Gui.Controls.Options
{
	using SelsaRen.Common.Metro;
	using SelsaRen.Common.DdlAuditing;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	
	using Janus.Windows.UI.Tab;
	
	using SelsaRen.Log.Gui.Controls.Wizard;
	using SelsaRen.Log.Gui.Properties;
	
	public class AxOptions : UserControl
	{
		/// <summary>
		/// Holds the object last given to Options; ValidateControls writes into it on success, so
		/// Options must be set to a non-null value before validation passes.
		/// </summary>
		private GuiOptions options;
		/// <summary>
		/// The button bar is built last because it looks up pages by Key and uses each page's Text
		/// as the button caption, so localized captions need LocalizeControls to run first.
		/// </summary>
		public AxOptions()
		{
			this.InitializeComponent();
			this.LocalizeControls();
			this.InitializeButtonBar();
		}
		[Browsable(false)]
		public GuiOptions Options
		{
			get
			{
				return this.options;
			}
			set
			{
				this.options = value;
				// The general, script editor and application log pages receive the value even when
				// it is null, while the filter pages are loaded only for a non-null value.
				this.usrGeneral.Options = value;
				this.usrScriptEditor.Options = value;
				this.usrCleanAppLogData.Options = value;
				if (value != null)
				{
					this.options = value;
					// A null array is passed on as null; otherwise the array is copied into a new
					// list so the filter does not share the options' array.
					if (this.options.DefaultDmlOperationsToDisplay == null)
					{
						this.usrLogOperationFilter.InitDataModificationOperationFilter(null);
					}
					else
					{
						this.usrLogOperationFilter.InitDataModificationOperationFilter(new List<DmlOperationType>(this.options.DefaultDmlOperationsToDisplay));
					}
					if (this.options.DefaultDdlOperationsToDisplay == null)
					{
						this.usrLogOperationFilter.InitDataDefinitionOperationFilter(null);
					}
					else
					{
						this.usrLogOperationFilter.InitDataDefinitionOperationFilter(new List<DdlOperationTypes>(this.options.DefaultDdlOperationsToDisplay));
					}
					this.usrLogOperationFilter.WarningVisible = false;
					this.usrTransactionFilter.OptionsTransactionState = this.options.TransState;
					this.usrTransactionFilter.UpdateUIFromProject();
				}
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.tabOptions = new UITab();
			this.tpGeneral = new UITabPage();
			this.usrGeneral = new AxGeneral();
			this.tpScriptEditor = new UITabPage();
			this.usrScriptEditor = new AxScriptEditor();
			this.tpApplicationLog = new UITabPage();
			this.usrCleanAppLogData = new AxCleanAppLogData();
			this.tpTransactions = new UITabPage();
			this.usrTransactionFilter = new AxTransactionFilter();
			this.tpOperations = new UITabPage();
			this.usrLogOperationFilter = new AxLogOperationFilter();
			this.tlpMain = new TableLayoutPanel();
			this.tlpButtonBar = new TableLayoutPanel();
			this.tabOptions.BeginInit();
			this.tabOptions.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.tpScriptEditor.SuspendLayout();
			this.tpApplicationLog.SuspendLayout();
			this.tpTransactions.SuspendLayout();
			this.tpOperations.SuspendLayout();
			this.tlpMain.SuspendLayout();
			base.SuspendLayout();
			this.tabOptions.BackColor = Color.White;
			this.tabOptions.Dock = DockStyle.Fill;
			this.tabOptions.FlatBorderColor = Color.White;
			this.tabOptions.Location = new Point(149, 11);
			this.tabOptions.Name = "tabOptions";
			this.tabOptions.Padding = new Padding(12, 0, 7, 5);
			this.tabOptions.PageBorder = PageBorder.None;
			this.tabOptions.ShowTabs = false;
			this.tabOptions.ShowToolTips = false;
			this.tabOptions.Size = new Size(681, 460);
			this.tabOptions.TabIndex = 7;
			this.tabOptions.TabPages.AddRange(new UITabPage[]
			{
				this.tpGeneral,
				this.tpScriptEditor,
				this.tpApplicationLog,
				this.tpTransactions,
				this.tpOperations
			});
			this.tabOptions.TabStop = false;
			this.tabOptions.UseThemes = false;
			this.tabOptions.VisualStyle = TabVisualStyle.Standard;
			this.tabOptions.ChangingSelectedTab += new TabCancelEventHandler(this.tabOptions_ChangingSelectedTab);
			this.tpGeneral.Controls.Add(this.usrGeneral);
			this.tpGeneral.Key = "General";
			this.tpGeneral.Location = new Point(0, 0);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Size = new Size(681, 460);
			this.tpGeneral.TabStop = true;
			this.tpGeneral.Text = "General";
			this.usrGeneral.BackColor = Color.White;
			this.usrGeneral.Dock = DockStyle.Fill;
			this.usrGeneral.Location = new Point(0, 0);
			this.usrGeneral.Name = "usrGeneral";
			this.usrGeneral.Options = null;
			this.usrGeneral.Padding = new Padding(8, 0, 8, 0);
			this.usrGeneral.Size = new Size(681, 460);
			this.usrGeneral.TabIndex = 0;
			this.tpScriptEditor.Controls.Add(this.usrScriptEditor);
			this.tpScriptEditor.Key = "ScriptEditor";
			this.tpScriptEditor.Location = new Point(0, 0);
			this.tpScriptEditor.Name = "tpScriptEditor";
			this.tpScriptEditor.Size = new Size(676, 459);
			this.tpScriptEditor.TabStop = true;
			this.tpScriptEditor.Text = "Script Editor";
			this.usrScriptEditor.BackColor = Color.White;
			this.usrScriptEditor.Dock = DockStyle.Fill;
			this.usrScriptEditor.Location = new Point(0, 0);
			this.usrScriptEditor.Name = "usrScriptEditor";
			this.usrScriptEditor.Options = null;
			this.usrScriptEditor.Padding = new Padding(8, 0, 8, 0);
			this.usrScriptEditor.Size = new Size(676, 459);
			this.usrScriptEditor.TabIndex = 6;
			this.tpApplicationLog.Controls.Add(this.usrCleanAppLogData);
			this.tpApplicationLog.Key = "CleanAppLogData";
			this.tpApplicationLog.Location = new Point(0, 0);
			this.tpApplicationLog.Name = "tpApplicationLog";
			this.tpApplicationLog.Size = new Size(0, 0);
			this.tpApplicationLog.TabStop = true;
			this.tpApplicationLog.Text = "Application log";
			this.usrCleanAppLogData.BackColor = Color.White;
			this.usrCleanAppLogData.Dock = DockStyle.Fill;
			this.usrCleanAppLogData.Location = new Point(0, 0);
			this.usrCleanAppLogData.Name = "usrCleanAppLogData";
			this.usrCleanAppLogData.Options = null;
			this.usrCleanAppLogData.Padding = new Padding(8, 0, 8, 0);
			this.usrCleanAppLogData.Size = new Size(0, 0);
			this.usrCleanAppLogData.TabIndex = 1;
			this.tpTransactions.Controls.Add(this.usrTransactionFilter);
			this.tpTransactions.Key = "FilterTransactions";
			this.tpTransactions.Location = new Point(0, 0);
			this.tpTransactions.Name = "tpTransactions";
			this.tpTransactions.Size = new Size(676, 459);
			this.tpTransactions.TabStop = true;
			this.tpTransactions.Text = "Transactions";
			this.usrTransactionFilter.BackColor = Color.White;
			this.usrTransactionFilter.Dock = DockStyle.Fill;
			this.usrTransactionFilter.Location = new Point(0, 0);
			this.usrTransactionFilter.Name = "usrTransactionFilter";
			this.usrTransactionFilter.OptionsTransactionState = null;
			this.usrTransactionFilter.Padding = new Padding(8, 0, 8, 0);
			this.usrTransactionFilter.Project = null;
			this.usrTransactionFilter.Size = new Size(676, 459);
			this.usrTransactionFilter.TabIndex = 1;
			this.tpOperations.Controls.Add(this.usrLogOperationFilter);
			this.tpOperations.Key = "FilterOperations";
			this.tpOperations.Location = new Point(0, 0);
			this.tpOperations.Name = "tpOperations";
			this.tpOperations.Size = new Size(676, 459);
			this.tpOperations.TabStop = true;
			this.tpOperations.Text = "Operations";
			this.usrLogOperationFilter.BackColor = Color.White;
			this.usrLogOperationFilter.Dock = DockStyle.Fill;
			this.usrLogOperationFilter.Location = new Point(0, 0);
			this.usrLogOperationFilter.Name = "usrLogOperationFilter";
			this.usrLogOperationFilter.Padding = new Padding(8, 0, 8, 0);
			this.usrLogOperationFilter.Project = null;
			this.usrLogOperationFilter.Size = new Size(676, 459);
			this.usrLogOperationFilter.TabIndex = 1;
			this.tlpMain.ColumnCount = 3;
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3f));
			this.tlpMain.ColumnStyles.Add(new ColumnStyle());
			this.tlpMain.Controls.Add(this.tabOptions, 2, 0);
			this.tlpMain.Controls.Add(this.tlpButtonBar, 0, 0);
			this.tlpMain.Dock = DockStyle.Fill;
			this.tlpMain.Location = new Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.Padding = new Padding(3, 8, 3, 8);
			this.tlpMain.RowCount = 1;
			this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.tlpMain.Size = new Size(826, 482);
			this.tlpMain.TabIndex = 8;
			this.tlpButtonBar.BackColor = Color.Transparent;
			this.tlpButtonBar.ColumnCount = 1;
			this.tlpButtonBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tlpButtonBar.Dock = DockStyle.Fill;
			this.tlpButtonBar.Location = new Point(3, 8);
			this.tlpButtonBar.Margin = new Padding(0);
			this.tlpButtonBar.Name = "tlpButtonBar";
			this.tlpButtonBar.RowCount = 1;
			this.tlpButtonBar.RowStyles.Add(new RowStyle());
			this.tlpButtonBar.Size = new Size(140, 466);
			this.tlpButtonBar.TabIndex = 8;
			base.AutoScaleMode = AutoScaleMode.Inherit;
			this.BackColor = Color.Transparent;
			base.Controls.Add(this.tlpMain);
			base.Name = "AxOptions";
			base.Size = new Size(826, 482);
			this.tabOptions.EndInit();
			this.tabOptions.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpScriptEditor.ResumeLayout(false);
			this.tpApplicationLog.ResumeLayout(false);
			this.tpTransactions.ResumeLayout(false);
			this.tpOperations.ResumeLayout(false);
			this.tlpMain.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		
		/// <summary>
		/// The checks short-circuit in order (script editor, transaction filter, operation filter);
		/// if any fails, false is returned and the options are left unchanged.
		/// </summary>
		public bool ValidateControls()
		{
			bool result;
			if (!this.usrScriptEditor.ValidateControls() || !this.usrTransactionFilter.CheckCorrectness() || !this.usrLogOperationFilter.CheckCorrectness())
			{
				result = false;
			}
			else
			{
				this.usrTransactionFilter.UpdateProjectFromUI();
				this.usrLogOperationFilter.UpdateProjectFromUI();
				// The options get new arrays built from the operation types the filter now lets
				// through.
				this.options.DefaultDdlOperationsToDisplay = new List<DdlOperationTypes>(this.usrLogOperationFilter.DdlOperationTypesToPass).ToArray();
				this.options.DefaultDmlOperationsToDisplay = new List<DmlOperationType>(this.usrLogOperationFilter.DmlOperationTypesToPass).ToArray();
				this.usrCleanAppLogData.UpdateOptionsFromUI();
				result = true;
			}
			return result;
		}
		
		private void LocalizeControls()
		{
			this.tpGeneral.Text = GuiStrings.General;
			this.tpScriptEditor.Text = GuiStrings.ScriptEditor;
			this.tpApplicationLog.Text = GuiStrings.ApplicationLog;
			this.tpTransactions.Text = GuiStrings.Transactions;
			this.tpOperations.Text = GuiStrings.Operations;
		}
		
		private void InitializeButtonBar()
		{
			List<UITabPage> tabPagesList = new List<UITabPage>();
			foreach (UITabPage item in this.tabOptions.TabPages)
			{
				tabPagesList.Add(item);
			}
			
			// First throws if no page has the key, so these keys must match the ones set in
			// InitializeComponent; the call order sets the button order, with a separator after
			// the third button.
			this.AddItem(tabPagesList.Where((UITabPage page) => page.Key == "General").First(), true);
			this.AddItem(tabPagesList.Where((UITabPage page) => page.Key == "ScriptEditor").First(), false);
			this.AddItem(tabPagesList.Where((UITabPage page) => page.Key == "CleanAppLogData").First(), false);
			this.AddSeparator();
			this.AddItem(tabPagesList.Where((UITabPage page) => page.Key == "FilterTransactions").First(), false);
			this.AddItem(tabPagesList.Where((UITabPage page) => page.Key == "FilterOperations").First(), false);
		}
		
		/// <summary>
		/// The button goes into the current last row, and then a row is added for the next item.
		/// For example, with RowCount 1 the first button goes into row 0 and RowCount becomes 2, so
		/// the second button goes into row 1.
		/// </summary>
		public void AddItem(Control control, bool setActive = false)
		{
			AxMetroButton metroButton = this.CreateButton(control);
			metroButton.IsSelected = setActive;
			this.tlpButtonBar.Controls.Add(metroButton, 0, this.tlpButtonBar.RowCount - 1);
			this.tlpButtonBar.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpButtonBar.RowCount++;
		}
		
		/// <summary>
		/// Uses the same row logic as AddItem but with a 22-pixel separator that has no click
		/// handler.
		/// </summary>
		public void AddSeparator()
		{
			AxMetroButton metroButton = new AxMetroButton
			{
				ShowImage = false,
				AutoSize = false,
				Height = 22,
				Dock = DockStyle.Fill,
				Text = "test"
			};
			metroButton.IsSeparator = true;
			metroButton.UseDarkColorScheme = false;
			this.tlpButtonBar.Controls.Add(metroButton, 0, this.tlpButtonBar.RowCount - 1);
			this.tlpButtonBar.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			this.tlpButtonBar.RowCount++;
		}
		
		/// <summary>
		/// The control is stored in Tag so that OnButtonClick can find the page to show.
		/// </summary>
		private AxMetroButton CreateButton(Control control)
		{
			AxMetroButton metroButton = new AxMetroButton
			{
				ShowImage = false,
				AutoSize = false,
				Height = 33,
				Dock = DockStyle.Fill
			};
			metroButton.Click += new EventHandler(this.OnButtonClick);
			metroButton.UseDarkColorScheme = false;
			metroButton.Text = control.Text;
			metroButton.Tag = control;
			return metroButton;
		}
		
		/// <summary>
		/// The cancel handler is detached while the page is selected, so that this change is not
		/// cancelled, and then attached again; a button whose Tag is not a UITabPage selects
		/// nothing.
		/// </summary>
		private void OnButtonClick(object sender, EventArgs e)
		{
			AxMetroButton button = sender as AxMetroButton;
			UITabPage page = button.Tag as UITabPage;
			this.tabOptions.ChangingSelectedTab -= new TabCancelEventHandler(this.tabOptions_ChangingSelectedTab);
			if (page != null)
			{
				button.IsSelected = true;
				page.Selected = true;
				this.tlpButtonBar.Invalidate();
			}
			this.tabOptions.ChangingSelectedTab += new TabCancelEventHandler(this.tabOptions_ChangingSelectedTab);
		}
		
		/// <summary>
		/// Cancels every page change made while this handler is attached, so the tab control cannot
		/// switch pages by itself.
		/// </summary>
		private void tabOptions_ChangingSelectedTab(object sender, TabCancelEventArgs e)
		{
			e.Cancel = true;
		}
		
		private IContainer components;
		private AxGeneral usrGeneral;
		private AxScriptEditor usrScriptEditor;
		private UITab tabOptions;
		private UITabPage tpGeneral;
		private UITabPage tpScriptEditor;
		private TableLayoutPanel tlpMain;
		private UITabPage tpTransactions;
		private UITabPage tpOperations;
		private AxTransactionFilter usrTransactionFilter;
		private UITabPage tpApplicationLog;
		private AxCleanAppLogData usrCleanAppLogData;
		private TableLayoutPanel tlpButtonBar;
		private AxLogOperationFilter usrLogOperationFilter;
	}
}
