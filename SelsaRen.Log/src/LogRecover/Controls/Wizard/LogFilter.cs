/*
 * Runs the filter step of a wizard: an accordion of filter buttons on the left and a navigation
 * frame of pages on the right, with each page hosting one filter control that implements
 * ILogWizardControl. A button click finds its page in m_pages and checks and saves the outgoing
 * page's control, found through m_controls. It then switches the frame and reloads the incoming
 * control from the project. Initialize hands Model.LogProject to all ten controls and hides
 * buttons that the chosen result option does not use, which may send the user back to the time
 * range page. m_currentPage and m_selectedAccordionElement must stay in step with the frame and
 * the accordion, because the accordion's own selection changes are undone.
 */
using SelsaRen.Log.Classes;
using DevExpress.XtraBars.Navigation;
using System;
using System.Collections.Generic;

namespace SelsaRen.LogRecover.Controls.Wizard
{
  /// <summary>
  /// Filter selection UI
  /// </summary>
  public class LogFilter : WizardBase
  {        
    /// <summary> Currently selected page </summary>
    private NavigationPage m_currentPage;
    /// <summary> Currently selected Filter navigation button </summary>
    private AccordionControlElement m_selectedAccordionElement;
    /// <summary> Map buttons to ui selection pages </summary>
    private Dictionary<AccordionControlElement, NavigationPage> m_pages = new Dictionary<AccordionControlElement, NavigationPage>();
    /// <summary> Map pages to UI control implementing ILogWizardControl </summary>
    private Dictionary<NavigationPage, ILogWizardControl> m_controls = new Dictionary<NavigationPage, ILogWizardControl>();
    /// <summary> List of filters hidden in Before/After RL </summary>
    private List<AccordionControlElement> m_beforeAfterFilterHide = new List<AccordionControlElement>();
    #region Source Designer code
    /// <summary>
    /// Designer components container
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Filter accordion control
    /// </summary>
    private AccordionControl acFilter;
    /// <summary>
    /// Accordion control selection element
    /// </summary>
    private AccordionControlElement acMain;
    /// <summary>
    /// Accordion control time range selection
    /// </summary>
    private AccordionControlElement acTimeRange;
    /// <summary>
    /// Accordion control operations selection
    /// </summary>
    private AccordionControlElement acOperations;
    /// <summary>
    /// Accordion control table selection
    /// </summary>
    private AccordionControlElement acTables;
    /// <summary>
    /// Accordion control advanced settings
    /// </summary>
    private AccordionControlElement acAdvanced;
    /// <summary>
    /// Accordion control transaction selection
    /// </summary>
    private AccordionControlElement acTransactions;
    /// <summary>
    /// Accordion control user selection
    /// </summary>
    private AccordionControlElement acUsers;
    /// <summary>
    /// Accordion control field value selection
    /// </summary>
    private AccordionControlElement acFieldValues;
    /// <summary>
    /// Accordion control spid selection
    /// </summary>
    private AccordionControlElement acSpids;
    /// <summary>
    /// Accordion control transaction description selection
    /// </summary>
    private AccordionControlElement acDesc;
    /// <summary>
    /// Accordion control additional settings
    /// </summary>
    private AccordionControlElement acAdditional;
    /// <summary>
    /// Accordion control display columns selection
    /// </summary>
    private AccordionControlElement acDisplay;    
    /// <summary>
    /// Accordion control old table ID mappings
    /// </summary>
    private AccordionControlElement acMappings;
        
    /// <summary>
    /// Log filter navigation pages visibility control
    /// </summary>
    private NavigationFrame nfLogFilters;
    /// <summary>
    /// Time range selection page
    /// </summary>
    private NavigationPage npTimeRange;
    /// <summary>
    /// Time range selection UI
    /// </summary>
    private TimeRangeFilter usrTimeRangeFilter;
    /// <summary>
    /// Operations filter page
    /// </summary>
    private NavigationPage npOperations;
    /// <summary>
    /// Operation selection UI
    /// </summary>
    private OperationsFilter usrOperationsFilter;
    /// <summary>
    /// Table selection page
    /// </summary>
    private NavigationPage npTables;
    /// <summary>
    /// Table/Column selection UI
    /// </summary>
    private TableFilter usrTableFilter;
    /// <summary>
    /// Transaction selection page
    /// </summary>
    private NavigationPage npTransaction;
    /// <summary>
    /// Transaction selection UI
    /// </summary>
    private TransactionFilter usrTransactionFilter;
    /// <summary>
    /// User selection page    
    /// </summary>
    private NavigationPage npUsers;
    /// <summary>
    /// User selection UI
    /// </summary>
    private UserFilter usrUserFilter;
    /// <summary>
    /// Field values selection page
    /// </summary>
    private NavigationPage npFieldValues;
    /// <summary>
    /// Field values selection UI
    /// </summary>
    private FieldValuesFilter usrFieldValuesFilter;
    /// <summary>
    /// Spid selection page
    /// </summary>
    private NavigationPage npSpid;
    /// <summary>
    /// Spid selection UI
    /// </summary>
    private SpidFilter usrSpidFilter;
    /// <summary>
    /// Transaction description selection page
    /// </summary>
    private NavigationPage npDescription;
    /// <summary>
    /// Transaction description selection UI
    /// </summary>
    private DescriptionFilter usrDescriptionsFilter;
    /// <summary>
    /// Display columns selection page
    /// </summary>
    private NavigationPage npColumns;
    /// <summary>
    /// Display columns selection UI
    /// </summary>
    private Columns usrColumnsFilter;
    /// <summary>
    /// Old table ID mappings page
    /// </summary>
    private NavigationPage npTableMappings;
    /// <summary>
    /// Table mappings
    /// </summary>
    private TableMappings usrMappings;
    #endregion

    /// <summary>
    /// Initializes a new instance of the LogFilter class.
    /// </summary>
    public LogFilter()
    {
      // The designer fields are null until this runs, and every statement below dereferences or
      // maps them.
      InitializeComponent();

      // Hiding a button only removes it from view; its page and control stay in both maps.
      acTransactions.Visible = ApplicationFeatures.HasTransactionFilter;
      acDesc.Visible = ApplicationFeatures.HasTransactionFilter;
      acSpids.Visible = ApplicationFeatures.HasSpidFilter;
      acDisplay.Visible = ApplicationFeatures.HasForensicColumns;

      // These elements are hidden while the Before/After result option is active; two of them are
      // group elements rather than item buttons.
      m_beforeAfterFilterHide.Add(acOperations);
      m_beforeAfterFilterHide.Add(acAdvanced);
      m_beforeAfterFilterHide.Add(acAdditional);

      //Map buttons with pages
      m_pages[acTimeRange] = npTimeRange;
      // Only item buttons are keys here; the group elements acMain, acAdvanced and acAdditional
      // have no entry, so FilterButtonClick ignores them.
      m_pages[acTables] = npTables;
      m_pages[acDesc] = npDescription;
      m_pages[acFieldValues] = npFieldValues;
      m_pages[acOperations] = npOperations;
      m_pages[acSpids] = npSpid;
      m_pages[acTransactions] = npTransaction;
      m_pages[acUsers] = npUsers;
      m_pages[acDisplay] = npColumns;
      m_pages[acMappings] = npTableMappings;

      //Map pages with controls
      m_controls[npTimeRange] = usrTimeRangeFilter;
      // ValidateAndSaveCurrentPage and ReinitializeNewPage reach a page's control only through
      // this map, so a page missing here is never validated or reloaded.
      m_controls[npTables] = usrTableFilter;
      m_controls[npDescription] = usrDescriptionsFilter;
      m_controls[npFieldValues] = usrFieldValuesFilter;
      m_controls[npOperations] = usrOperationsFilter;
      m_controls[npSpid] = usrSpidFilter;
      m_controls[npTransaction] = usrTransactionFilter;
      m_controls[npUsers] = usrUserFilter;
      m_controls[npColumns] = usrColumnsFilter;
      m_controls[npTableMappings] = usrMappings;

      //Current page
      m_currentPage = npTimeRange;
      // The tracked element is set before the accordion selection, so the SelectedElementChanged
      // handler that this assignment raises restores the same element.
      m_selectedAccordionElement = acTimeRange;
      acFilter.SelectedElement = acTimeRange;
    }

    #region WizardBase overload methods
    /// <summary>
    /// Gets header text
    /// </summary>
    public override string HeaderText
    {
      get
      {
        // Taken from the localized GuiStrings resources.
        return Log.Properties.GuiStrings.FilterSetup;
      }
    }

    /// <summary>
    /// Validate and save data of the current page
    /// </summary>
    /// <returns>True if the current page is valid</returns>
    public override bool ValidateAndSaveData()
    {
      // Only the visible page is checked; other pages were saved when the user navigated away from
      // them.
      return ValidateAndSaveCurrentPage();
    }

    /// <summary>
    /// Initialize current UI
    /// </summary>
    protected override void Initialize()
    {
      // Without a project the controls keep Project null, and ValidateAndSaveCurrentPage then
      // accepts any page unchecked.
      if (Model.LogProject == null)
      {
        return;
      }
      // Every control receives the same project, so a value saved by one page is visible to the
      // others when they reload.
      usrTimeRangeFilter.Project = Model.LogProject;
      usrTableFilter.Project = Model.LogProject;
      usrDescriptionsFilter.Project = Model.LogProject;
      usrFieldValuesFilter.Project = Model.LogProject;
      usrOperationsFilter.Project = Model.LogProject;
      usrSpidFilter.Project = Model.LogProject;
      usrTransactionFilter.Project = Model.LogProject;
      usrUserFilter.Project = Model.LogProject;
      usrColumnsFilter.Project = Model.LogProject;
      usrMappings.Project = Model.LogProject;

      // Before/After runs first; both calls may redirect to the time range page, and the second
      // sees the page the first left selected.
      SetBeforeAfterUiOptions(Model.ResultOption == ResultOptions.BeforeAfter);
      SetUndoRedoUiOptions(Model.ResultOption == ResultOptions.UndoRedo);
    }
    #endregion

    #region UI Events
    /// <summary>
    /// Handles selected element changed event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void acFilter_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
    {
      // Any selection the accordion makes by itself is undone, so the highlight moves only when
      // FilterButtonClick has validated and switched pages.
      acFilter.SelectedElement = m_selectedAccordionElement;
    }

    /// <summary>
    /// Handles filter button click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FilterButtonClick(object sender, EventArgs e)
    {
      AccordionControlElement element;
      // Ignores senders that are not accordion elements, including the null sender passed by the
      // helper methods below.
      if ((element = sender as AccordionControlElement) == null)
      {
        return;
      }
      NavigationPage page;
      // Elements without a mapped page leave the current page unchanged.
      if (!m_pages.TryGetValue(element, out page))
      {
        return;
      }
      // Clicking the current page's button does nothing, so that page is neither saved nor
      // reloaded.
      if (page == null || page == m_currentPage)
      {
        return;
      }
      // A page that fails its correctness check blocks navigation, and the frame and highlight
      // stay where they are.
      if (!ValidateAndSaveCurrentPage())
      {
        return;
      }

      m_currentPage = page;
      nfLogFilters.SelectedPage = m_currentPage;
      // The tracked element is updated before the accordion selection for the same reason as in
      // the constructor.
      m_selectedAccordionElement = element;
      acFilter.SelectedElement = element;
      // Forces the accordion to redraw so the new highlight shows at once.
      acFilter.Invalidate();
      acFilter.Refresh();

      // Loads the new page from the project so it reflects values that other pages saved.
      ReinitializeNewPage();
    }
    #endregion

    #region Private helper methods
    /// <summary>
    /// Sets initial values and visual state for Before/After RL mode
    /// </summary>
    /// <param name="beforeAfterEnabled"></param>
    private void SetBeforeAfterUiOptions(bool beforeAfterEnabled)
    {
      // All listed elements are shown when Before/After is off and hidden when it is on.
      foreach (var filter in m_beforeAfterFilterHide)
      {
        filter.Visible = !beforeAfterEnabled;
      }
      // With Before/After off, the time range and tables pages are kept; every other case,
      // including Before/After on or no selected page, requests a jump to time range.
      if (!beforeAfterEnabled && nfLogFilters != null && nfLogFilters.SelectedPage != null)
      {
        //Keep current page if it is the time range or tables page
        if (nfLogFilters.SelectedPage == npTimeRange || nfLogFilters.SelectedPage == npTables)
        {
          return;
        }
      }
      // Example: with Before/After on and the Tables page open, the Tables page is validated first
      // and, if it passes, the time range page opens. If Time Range is already open, nothing
      // changes.
      FilterButtonClick(acTimeRange, null);
    }

    /// <summary>
    /// Sets Undo/Redo Columns Filter state
    /// </summary>
    /// <param name="isUndoRedo"></param>
    private void SetUndoRedoUiOptions(bool isUndoRedo)
    {
      // Display columns is shown only when the forensic columns feature exists and the mode is not
      // Undo/Redo.
      acDisplay.Visible = ApplicationFeatures.HasForensicColumns && !isUndoRedo;

      // The method leaves the page alone unless Undo/Redo is on and the columns page is open, or
      // the frame or its selected page is null.
      if (!isUndoRedo || (nfLogFilters != null && nfLogFilters.SelectedPage != null && nfLogFilters.SelectedPage != npColumns))
      {
        return;
      }
      // Example: switching to Undo/Redo while on the columns page moves to time range, but only if
      // the columns page passes validation.
      FilterButtonClick(acTimeRange, null);
    }

    /// <summary>
    /// Checks if current page is correct, updates project setting
    /// </summary>
    /// <returns></returns>
    private bool ValidateAndSaveCurrentPage()
    {
      ILogWizardControl control;
      // A page with no mapped control counts as valid and is not saved.
      if (!m_controls.TryGetValue(m_currentPage,out control))
      {
        return true;
      }
      // A control that never received a project is not checked.
      if (control.Project == null)
      {
        return true;
      }
      // On failure nothing is written to the project, and the caller keeps the user on this page.
      if (!control.CheckCorrectness())
      {
        return false;
      }
      // The UI is written into the project only after the check passes.
      control.UpdateProjectFromUI();
      return true;
    }

    /// <summary>
    /// Update UI with Project settings
    /// </summary>
    private void ReinitializeNewPage()
    {
      ILogWizardControl control;
      // A page with no mapped control has nothing to reload.
      if (!m_controls.TryGetValue(m_currentPage, out control))
      {
        return;
      }
      control.UpdateUIFromProject();
    }
    #endregion

    #region Source Designer Generated Code
    /// <summary>
    /// Releases all resources used by this System.Windows.Forms.UserControl.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // Releases designer components; base.Dispose still runs when there are none.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Initialize elements
    /// </summary>
    private void InitializeComponent()
    {
      this.acFilter = new DevExpress.XtraBars.Navigation.AccordionControl();
      this.acMain = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acTimeRange = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acOperations = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acTables = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acAdvanced = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acTransactions = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acUsers = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acFieldValues = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acSpids = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acDesc = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acAdditional = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acDisplay = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.acMappings = new DevExpress.XtraBars.Navigation.AccordionControlElement();
      this.nfLogFilters = new DevExpress.XtraBars.Navigation.NavigationFrame();
      this.npTimeRange = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrTimeRangeFilter = new SelsaRen.LogRecover.Controls.Wizard.TimeRangeFilter();
      this.npOperations = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrOperationsFilter = new SelsaRen.LogRecover.Controls.Wizard.OperationsFilter();
      this.npTables = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrTableFilter = new SelsaRen.LogRecover.Controls.Wizard.TableFilter();
      this.npTransaction = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrTransactionFilter = new SelsaRen.LogRecover.Controls.Wizard.TransactionFilter();
      this.npUsers = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrUserFilter = new SelsaRen.LogRecover.Controls.Wizard.UserFilter();
      this.npFieldValues = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrFieldValuesFilter = new SelsaRen.LogRecover.Controls.Wizard.FieldValuesFilter();
      this.npSpid = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrSpidFilter = new SelsaRen.LogRecover.Controls.Wizard.SpidFilter();
      this.npDescription = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrDescriptionsFilter = new SelsaRen.LogRecover.Controls.Wizard.DescriptionFilter();
      this.npColumns = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrColumnsFilter = new SelsaRen.LogRecover.Controls.Wizard.Columns();
      this.npTableMappings = new DevExpress.XtraBars.Navigation.NavigationPage();
      this.usrMappings = new SelsaRen.LogRecover.Controls.Wizard.TableMappings();
      ((System.ComponentModel.ISupportInitialize)(this.acFilter)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nfLogFilters)).BeginInit();
      this.nfLogFilters.SuspendLayout();
      this.npTimeRange.SuspendLayout();
      this.npOperations.SuspendLayout();
      this.npTables.SuspendLayout();
      this.npTransaction.SuspendLayout();
      this.npUsers.SuspendLayout();
      this.npFieldValues.SuspendLayout();
      this.npSpid.SuspendLayout();
      this.npDescription.SuspendLayout();
      this.npColumns.SuspendLayout();
      this.npTableMappings.SuspendLayout();
      this.SuspendLayout();
      // 
      // acFilter
      // 
      this.acFilter.AllowItemSelection = true;
      this.acFilter.Appearance.Group.Disabled.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Group.Disabled.Options.UseFont = true;
      this.acFilter.Appearance.Group.Hovered.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Group.Hovered.Options.UseFont = true;
      this.acFilter.Appearance.Group.Normal.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Group.Normal.Options.UseFont = true;
      this.acFilter.Appearance.Group.Pressed.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Group.Pressed.Options.UseFont = true;
      this.acFilter.Appearance.Item.Disabled.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Item.Disabled.Options.UseFont = true;
      this.acFilter.Appearance.Item.Hovered.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Item.Hovered.Options.UseFont = true;
      this.acFilter.Appearance.Item.Normal.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Item.Normal.Options.UseFont = true;
      this.acFilter.Appearance.Item.Pressed.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.acFilter.Appearance.Item.Pressed.Options.UseFont = true;
      this.acFilter.Cursor = System.Windows.Forms.Cursors.Default;
      this.acFilter.Dock = System.Windows.Forms.DockStyle.Left;
      this.acFilter.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acMain,
            this.acAdvanced,
            this.acAdditional});
      this.acFilter.Location = new System.Drawing.Point(0, 0);
      this.acFilter.Name = "acFilter";
      this.acFilter.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Touch;
      this.acFilter.ShowToolTips = false;
      this.acFilter.Size = new System.Drawing.Size(175, 583);
      this.acFilter.TabIndex = 3;
      this.acFilter.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.acFilter_SelectedElementChanged);
      // 
      // acMain
      // 
      this.acMain.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acTimeRange,
            this.acOperations,
            this.acTables});
      this.acMain.Expanded = true;
      this.acMain.HeaderVisible = false;
      this.acMain.Name = "acMain";
      this.acMain.Text = "Filter";
      // 
      // acTimeRange
      // 
      this.acTimeRange.Name = "acTimeRange";
      this.acTimeRange.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acTimeRange.Text = "Time range";
      this.acTimeRange.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acOperations
      // 
      this.acOperations.Name = "acOperations";
      this.acOperations.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acOperations.Text = "Operations";
      this.acOperations.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acTables
      // 
      this.acTables.Name = "acTables";
      this.acTables.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acTables.Text = "Tables";
      this.acTables.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acAdvanced
      // 
      this.acAdvanced.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acTransactions,
            this.acUsers,
            this.acFieldValues,
            this.acSpids,
            this.acDesc});
      this.acAdvanced.Name = "acAdvanced";
      this.acAdvanced.Text = "Advanced options";
      // 
      // acTransactions
      // 
      this.acTransactions.Name = "acTransactions";
      this.acTransactions.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acTransactions.Text = "Transactions";
      this.acTransactions.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acUsers
      // 
      this.acUsers.Name = "acUsers";
      this.acUsers.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acUsers.Text = "Users";
      this.acUsers.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acFieldValues
      // 
      this.acFieldValues.Name = "acFieldValues";
      this.acFieldValues.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acFieldValues.Text = "Field values";
      this.acFieldValues.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acSpids
      // 
      this.acSpids.Name = "acSpids";
      this.acSpids.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acSpids.Text = "Server process IDs";
      this.acSpids.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acDesc
      // 
      this.acDesc.Name = "acDesc";
      this.acDesc.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acDesc.Text = "Transaction descriptions";
      this.acDesc.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acAdditional
      // 
      this.acAdditional.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.acDisplay,
            this.acMappings});
      this.acAdditional.Name = "acAdditional";
      this.acAdditional.Text = "Additional options";
      // 
      // acDisplay
      // 
      this.acDisplay.Name = "acDisplay";
      this.acDisplay.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acDisplay.Text = "Display columns";
      this.acDisplay.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // acMappings
      // 
      this.acMappings.Name = "acMappings";
      this.acMappings.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
      this.acMappings.Text = "Old table ID mappings";
      this.acMappings.Click += new System.EventHandler(this.FilterButtonClick);
      // 
      // nfLogFilters
      // 
      this.nfLogFilters.Controls.Add(this.npTimeRange);
      this.nfLogFilters.Controls.Add(this.npOperations);
      this.nfLogFilters.Controls.Add(this.npTables);
      this.nfLogFilters.Controls.Add(this.npTransaction);
      this.nfLogFilters.Controls.Add(this.npUsers);
      this.nfLogFilters.Controls.Add(this.npFieldValues);
      this.nfLogFilters.Controls.Add(this.npSpid);
      this.nfLogFilters.Controls.Add(this.npDescription);
      this.nfLogFilters.Controls.Add(this.npColumns);
      this.nfLogFilters.Controls.Add(this.npTableMappings);
      this.nfLogFilters.Dock = System.Windows.Forms.DockStyle.Fill;
      this.nfLogFilters.Location = new System.Drawing.Point(175, 0);
      this.nfLogFilters.Name = "nfLogFilters";
      this.nfLogFilters.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.npTimeRange,
            this.npOperations,
            this.npTables,
            this.npTransaction,
            this.npUsers,
            this.npFieldValues,
            this.npSpid,
            this.npDescription,
            this.npColumns,
            this.npTableMappings});
      this.nfLogFilters.SelectedPage = this.npTimeRange;
      this.nfLogFilters.Size = new System.Drawing.Size(629, 583);
      this.nfLogFilters.TabIndex = 4;
      this.nfLogFilters.Text = "navigationFrame1";
      this.nfLogFilters.TransitionAnimationProperties.FrameCount = 100;
      this.nfLogFilters.TransitionAnimationProperties.FrameInterval = 1000;
      // 
      // npTimeRange
      // 
      this.npTimeRange.Caption = "npTimeRange";
      this.npTimeRange.Controls.Add(this.usrTimeRangeFilter);
      this.npTimeRange.Name = "npTimeRange";
      this.npTimeRange.Size = new System.Drawing.Size(629, 583);
      // 
      // usrTimeRangeFilter
      // 
      this.usrTimeRangeFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.usrTimeRangeFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrTimeRangeFilter.Location = new System.Drawing.Point(0, 0);
      this.usrTimeRangeFilter.Name = "usrTimeRangeFilter";
      this.usrTimeRangeFilter.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
      this.usrTimeRangeFilter.Project = null;
      this.usrTimeRangeFilter.Size = new System.Drawing.Size(629, 583);
      this.usrTimeRangeFilter.TabIndex = 1;
      // 
      // npOperations
      // 
      this.npOperations.Caption = "npOperations";
      this.npOperations.Controls.Add(this.usrOperationsFilter);
      this.npOperations.Name = "npOperations";
      this.npOperations.Size = new System.Drawing.Size(629, 583);
      // 
      // usrOperationsFilter
      // 
      this.usrOperationsFilter.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.usrOperationsFilter.Appearance.Options.UseFont = true;
      this.usrOperationsFilter.AutoSize = true;
      this.usrOperationsFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.usrOperationsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrOperationsFilter.Location = new System.Drawing.Point(0, 0);
      this.usrOperationsFilter.Name = "usrOperationsFilter";
      this.usrOperationsFilter.Project = null;
      this.usrOperationsFilter.Size = new System.Drawing.Size(629, 583);
      this.usrOperationsFilter.TabIndex = 7;
      // 
      // npTables
      // 
      this.npTables.Caption = "npTables";
      this.npTables.Controls.Add(this.usrTableFilter);
      this.npTables.Name = "npTables";
      this.npTables.Size = new System.Drawing.Size(629, 583);
      // 
      // usrTableFilter
      // 
      this.usrTableFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrTableFilter.Location = new System.Drawing.Point(0, 0);
      this.usrTableFilter.Name = "usrTableFilter";
      this.usrTableFilter.Project = null;
      this.usrTableFilter.Size = new System.Drawing.Size(629, 583);
      this.usrTableFilter.TabIndex = 1;
      // 
      // npTransaction
      // 
      this.npTransaction.Caption = "npTransaction";
      this.npTransaction.Controls.Add(this.usrTransactionFilter);
      this.npTransaction.Name = "npTransaction";
      this.npTransaction.Size = new System.Drawing.Size(629, 583);
      // 
      // usrTransactionFilter
      // 
      this.usrTransactionFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.usrTransactionFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrTransactionFilter.Location = new System.Drawing.Point(0, 0);
      this.usrTransactionFilter.Name = "usrTransactionFilter";
      this.usrTransactionFilter.OptionsTransactionState = null;
      this.usrTransactionFilter.Project = null;
      this.usrTransactionFilter.Size = new System.Drawing.Size(629, 583);
      this.usrTransactionFilter.TabIndex = 1;
      // 
      // npUsers
      // 
      this.npUsers.Caption = "npUsers";
      this.npUsers.Controls.Add(this.usrUserFilter);
      this.npUsers.Name = "npUsers";
      this.npUsers.Size = new System.Drawing.Size(629, 583);
      // 
      // usrUserFilter
      // 
      this.usrUserFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrUserFilter.Location = new System.Drawing.Point(0, 0);
      this.usrUserFilter.Name = "usrUserFilter";
      this.usrUserFilter.Project = null;
      this.usrUserFilter.Size = new System.Drawing.Size(629, 583);
      this.usrUserFilter.TabIndex = 1;
      // 
      // npFieldValues
      // 
      this.npFieldValues.Caption = "npFieldValues";
      this.npFieldValues.Controls.Add(this.usrFieldValuesFilter);
      this.npFieldValues.Name = "npFieldValues";
      this.npFieldValues.Size = new System.Drawing.Size(629, 583);
      // 
      // usrFieldValuesFilter
      // 
      this.usrFieldValuesFilter.AutoSize = true;
      this.usrFieldValuesFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.usrFieldValuesFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrFieldValuesFilter.Location = new System.Drawing.Point(0, 0);
      this.usrFieldValuesFilter.Name = "usrFieldValuesFilter";
      this.usrFieldValuesFilter.Project = null;
      this.usrFieldValuesFilter.Size = new System.Drawing.Size(629, 583);
      this.usrFieldValuesFilter.TabIndex = 8;
      // 
      // npSpid
      // 
      this.npSpid.Caption = "npSpid";
      this.npSpid.Controls.Add(this.usrSpidFilter);
      this.npSpid.Name = "npSpid";
      this.npSpid.Size = new System.Drawing.Size(629, 583);
      // 
      // usrSpidFilter
      // 
      this.usrSpidFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrSpidFilter.Location = new System.Drawing.Point(0, 0);
      this.usrSpidFilter.Name = "usrSpidFilter";
      this.usrSpidFilter.Project = null;
      this.usrSpidFilter.Size = new System.Drawing.Size(629, 583);
      this.usrSpidFilter.TabIndex = 1;
      // 
      // npDescription
      // 
      this.npDescription.Caption = "npDescription";
      this.npDescription.Controls.Add(this.usrDescriptionsFilter);
      this.npDescription.Name = "npDescription";
      this.npDescription.Size = new System.Drawing.Size(629, 583);
      // 
      // usrDescriptionsFilter
      // 
      this.usrDescriptionsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrDescriptionsFilter.Location = new System.Drawing.Point(0, 0);
      this.usrDescriptionsFilter.Name = "usrDescriptionsFilter";
      this.usrDescriptionsFilter.Project = null;
      this.usrDescriptionsFilter.Size = new System.Drawing.Size(629, 583);
      this.usrDescriptionsFilter.TabIndex = 1;
      // 
      // npColumns
      // 
      this.npColumns.Caption = "npColumns";
      this.npColumns.Controls.Add(this.usrColumnsFilter);
      this.npColumns.Name = "npColumns";
      this.npColumns.Size = new System.Drawing.Size(629, 583);
      // 
      // usrColumnsFilter
      // 
      this.usrColumnsFilter.ColumnList = null;
      this.usrColumnsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrColumnsFilter.Location = new System.Drawing.Point(0, 0);
      this.usrColumnsFilter.Name = "usrColumnsFilter";
      this.usrColumnsFilter.Project = null;
      this.usrColumnsFilter.ShowDefault = true;
      this.usrColumnsFilter.Size = new System.Drawing.Size(629, 583);
      this.usrColumnsFilter.TabIndex = 1;
      // 
      // npTableMappings
      // 
      this.npTableMappings.Caption = "npTableMappings";
      this.npTableMappings.Controls.Add(this.usrMappings);
      this.npTableMappings.Name = "npTableMappings";
      this.npTableMappings.Size = new System.Drawing.Size(629, 583);
      // 
      // usrMappings
      // 
      this.usrMappings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.usrMappings.Location = new System.Drawing.Point(0, 0);
      this.usrMappings.Name = "usrMappings";
      this.usrMappings.Project = null;
      this.usrMappings.Size = new System.Drawing.Size(629, 583);
      this.usrMappings.TabIndex = 1;
      // 
      // LogFilter
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.nfLogFilters);
      this.Controls.Add(this.acFilter);
      this.Name = "LogFilter";
      this.Size = new System.Drawing.Size(804, 583);
      ((System.ComponentModel.ISupportInitialize)(this.acFilter)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nfLogFilters)).EndInit();
      this.nfLogFilters.ResumeLayout(false);
      this.npTimeRange.ResumeLayout(false);
      this.npOperations.ResumeLayout(false);
      this.npOperations.PerformLayout();
      this.npTables.ResumeLayout(false);
      this.npTransaction.ResumeLayout(false);
      this.npUsers.ResumeLayout(false);
      this.npFieldValues.ResumeLayout(false);
      this.npFieldValues.PerformLayout();
      this.npSpid.ResumeLayout(false);
      this.npDescription.ResumeLayout(false);
      this.npColumns.ResumeLayout(false);
      this.npTableMappings.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
