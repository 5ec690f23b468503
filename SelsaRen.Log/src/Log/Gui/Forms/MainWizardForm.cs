/*
 * Drives a step-by-step wizard that fills in a LogProject: connect to a SQL Server database,
 * choose data sources, set filters, pick a result option, then open the result or export it. A
 * Wizard object owns the step order, the current result option and the button states. The form
 * maps each WizardSteps value to a NavigationPage, and each page's Tag holds the control that
 * reads from and writes to the project. Pages change only through ChangeStep, button_Click and
 * WizardForm_Shown: they detach the handler that cancels every page change, complete the page
 * being left, then load and show the target page. A background delegate reads the database
 * recovery model and passes the result back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SelsaRen.Engine;
using SelsaRen.Log.Gui.Classes;
using SelsaRen.Log.Gui.Controls.Wizard;
using SelsaRen.Common.Win32;
using DevExpress.XtraEditors;
using SelsaRen.Log.Gui.Controls.Export;
using DevExpress.Utils;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Docking2010.Base;
using DevExpress.XtraLayout.Utils;
using SelsaRen.Common.Db;
using SelsaRen.Log.Gui.Properties;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Log.Gui.Forms
{
    /// <summary>
    /// Main wizard form that holds all controls that belong to the wizard.
    /// </summary>
    public partial class MainWizardForm : XtraForm
    {
        /// <summary>
        /// Page whose input is completed when the user moves away. It is set only by
        /// ValidateCurrentPage and WizardForm_Shown, and it is null until the form is first shown.
        /// </summary>
        NavigationPage m_currentPage;
        /// <summary>
        /// True once every filter control has been given the project. CompleteLoginStep resets it
        /// when the connection changes, so the filters load again with the new data.
        /// </summary>
        bool m_filtersStepLoaded;
        /// <summary>
        /// Database name from the constructor or from the last completed login. CompleteLoginStep
        /// compares against it to decide whether Project.Sources must be cleared.
        /// </summary>
        string m_lastDatabase;
        /// <summary>
        /// Lazy-load flag for the data source page, reset together with the other load flags when
        /// the connection changes.
        /// </summary>
        bool m_logsStepLoaded;
        /// <summary>
        /// Connection details of the last completed login. It is null before the first login, and
        /// CompareSessions treats null as "changed".
        /// </summary>
        CurrentSession m_previousSession;
        LogProject m_project;

        /// <summary>
        /// used to mark if save project was successful
        /// </summary>
        bool m_saveSuccess;

        /// <summary>
        /// Stores the currently selected element for filtering.
        /// We need this because of bug in DevExpress the OnSelectedElementChanged event is not fired
        /// when clicking on the element unless the element we select was not the selected one.
        /// </summary>
        AccordionControlElement m_selectedAccordionElement;
        /// <summary>
        /// Maps each wizard step to its page. The FiltersStep entry is overwritten with the last
        /// filter page shown, so Prev and Next return to that page rather than to the time range
        /// page.
        /// </summary>
        Dictionary<WizardSteps, NavigationPage> m_stepTabMap;
        /// <summary>
        /// Lazy-load flag for the table mappings page.
        /// </summary>
        bool m_tableMappingsStepLoaded;
        /// <summary>
        /// Asked for the next or previous step and for button visibility. Go is called only after
        /// the page being left has been validated.
        /// </summary>
        Wizard m_wizard;
        /// <summary>
        /// In Edit mode, LoadTransactionLogsStep passes false to usrLogs.SetProject.
        /// </summary>
        ConnectionWizardMode m_wizardMode;

        /// <summary>
        /// Accordion entries hidden while the Before/After result option is active. InitButtonBar
        /// fills it with Operations, Advanced and Additional.
        /// </summary>
        private List<AccordionControlElement> m_beforeAfterFilterHide = new List<AccordionControlElement>();

        /// <summary>
        /// Runs the private constructor first, which builds the controls, the step map and the page
        /// tags, and then stores the mode and the project. The project must not be null, because
        /// Project is read straight away.
        /// </summary>
        public MainWizardForm(LogProject project, ConnectionWizardMode mode)
            : this()
        {
            m_wizardMode = mode;
            m_project = project;
            // InitButtonBar clears the list before adding, so calling it again here still leaves
            // exactly three elements.
            InitButtonBar();

            // Takes the remembered database from the project database if there is one, otherwise
            // from the session. If both are null, it stays null and the first login will not clear
            // Sources on the name comparison.
            if (Project.ProjectDatabase != null)
            {
                m_lastDatabase = Project.ProjectDatabase.Name;
            }
            else if (Project.Session != null)
            {
                m_lastDatabase = Project.Session.DatabaseName;
            }
        }

        /// <summary>
        /// The order matters: the designer controls must exist before the accordion selection, the
        /// step map and the tags are set, and m_wizard must exist before SetUIStepStates reads from
        /// it.
        /// </summary>
        MainWizardForm()
        {
            InitializeComponent();
            // Stores the preselected element so that acFilter_SelectedElementChanged can put it
            // back.
            m_selectedAccordionElement = acTimeRange;
            acFilter.SelectedElement = acTimeRange;
            InitSteps();
            m_wizard = new Wizard();

            //register tabpages with their respective filter panes
            npLogin.Tag = usrConnectToDb;
            // Tags link each page to its control. LoadWizardStep and CompleteWizardStep treat any
            // page whose Tag implements ILogWizardControl as a filter page, once the login, logs
            // and mappings pages have been ruled out.
            npLogs.Tag = usrLogs;
            npTableMappings.Tag = usrMappings;
            npTables.Tag = usrTableFilter;
            npTimeRange.Tag = usrTimeRangeFilter;
            npTransactions.Tag = usrTransactionFilter;
            npUsers.Tag = usrUserFilter;
            npFieldValues.Tag = usrFieldValuesFilter;
            npDescriptions.Tag = usrDescriptionsFilter;
            npOperations.Tag = usrOperationsFilter;
            npSpids.Tag = usrSpidFilter;
            npColumns.Tag = usrColumnsFilter;
            npResult.Tag = resultsPage;
            npExport.Tag = usrExport;

            ApplyUILanguage();
            InitButtonBar();
            // Multicast handlers run in the order they were added, so the wizard records the
            // chosen result option before usrResultPage_CommandButtonClicked moves to the next
            // step.
            resultsPage.CommandButtonClicked += m_wizard.ResultOptionSelected;
            resultsPage.CommandButtonClicked += usrResultPage_CommandButtonClicked;
            // Each change in the connection editor starts a new background recovery model check.
            usrConnectToDb.OptionsChanged += usrConnectToDb_OptionsChanged;
            // Sets the buttons, the title and the accordion visibility to match the wizard's
            // starting step.
            SetUIStepStates();
        }

        public LogProject Project
        {
            get { return m_project; }
        }

        ConnectionWizardMode WizardMode { get { return m_wizardMode; } set { m_wizardMode = value; } }

        /// <summary>
        /// Run current project and close wizard preserving created output settings.
        /// </summary>
        /// <param name="skipEvaluationDialog">True if Evaluation dialog should be skipped.</param>
        /// <returns>True if project completed successfully.</returns>
        public bool RunNowProject(bool skipEvaluationDialog)
        {
            bool result = CompleteWizard(true, skipEvaluationDialog);
            Close();
            return result;
        }

        #region UI

        /// <summary>
        /// Applies translation to all GUI elements in the wizard.
        /// </summary>
        protected void ApplyUILanguage()
        {
            btnSave.Text = SelsaRen.Log.Gui.Properties.GuiStrings.Save;
            // SetUIStepStates later overwrites this with m_wizard.NextText, so the step-specific
            // label wins.
            btnNextFinish.Text = SelsaRen.Log.Gui.Properties.GuiStrings.Next;
            btnPrev.Text = SelsaRen.Log.Gui.Properties.GuiStrings.Prev;
            btnCancel.Text = SelsaRen.Log.Gui.Properties.GuiStrings.Cancel;
        }

        #endregion

        /// <summary>
        /// Returns false when either side is null. Otherwise it compares database, server,
        /// authentication mode, login and password with ordinal, case-sensitive equality, so
        /// "Sales" and "sales" count as different sessions.
        /// </summary>
        static bool CompareSessions(IDatabaseInfo dbInfo1, IDatabaseInfo dbInfo2)
        {
            if (dbInfo1 == null || dbInfo2 == null)
                return false;

            if ((dbInfo1.DatabaseName == dbInfo2.DatabaseName) &&
                (dbInfo1.ServerName == dbInfo2.ServerName) &&
                (dbInfo1.TrustedConnection == dbInfo2.TrustedConnection) &&
                (dbInfo1.Login == dbInfo2.Login) && (dbInfo1.Password == dbInfo2.Password))
            {
                return true;
            }
            return false;
        }

        #region Methods

        #region Events

        /// <summary>
        /// Each accordion handler passes its element and the matching page to button_Click.
        /// </summary>
        private void acDesc_Click(object sender, EventArgs e)
        {
            button_Click(acDesc, npDescriptions);
        }

        private void acDisplay_Click(object sender, EventArgs e)
        {
            button_Click(acDisplay, npColumns);
        }

        private void acFieldValues_Click(object sender, EventArgs e)
        {
            button_Click(acFieldValues, npFieldValues);
        }

        private void acFilter_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            // Puts the stored element back, which undoes the accordion's own selection change.
            // Only button_Click changes the stored element, and only after validation passes, so a
            // click whose page fails validation leaves the old item highlighted.
            acFilter.SelectedElement = m_selectedAccordionElement;
        }

        private void acMappings_Click(object sender, EventArgs e)
        {
            button_Click(acMappings, npTableMappings);
        }

        private void acOperations_Click(object sender, EventArgs e)
        {
            button_Click(acOperations, npOperations);
        }

        private void acSpids_Click(object sender, EventArgs e)
        {
            button_Click(acSpids, npSpids);
        }

        private void acTables_Click(object sender, EventArgs e)
        {
            button_Click(acTables, npTables);
        }

        private void acTimeRange_Click(object sender, EventArgs e)
        {
            button_Click(acTimeRange, npTimeRange);
        }

        private void acTransactions_Click(object sender, EventArgs e)
        {
            button_Click(acTransactions, npTransactions);
        }

        private void acUsers_Click(object sender, EventArgs e)
        {
            button_Click(acUsers, npUsers);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // When the wizard has no next step, this button acts as Finish. Grid opens the
            // project, Export, BeforeAfter and UndoRedo export it, and any other option does
            // nothing.
            if (!m_wizard.CanGoNext())
            {
                switch (m_wizard.ResultOption)
                {
                    case ResultOptions.Grid:
                        OpenProject();
                        break;
                    case ResultOptions.Export:
                    case ResultOptions.BeforeAfter:
                    case ResultOptions.UndoRedo:
                        Export();
                        break;
                }
                return;
            }
            ChangeStep(false);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            ChangeStep(true);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveProject(true);
        }

        /// <summary>
        /// A direct jump from the accordion. It does not call m_wizard.Go and passes setupUI false,
        /// so the wizard step and the button states stay as they are.
        /// </summary>
        private void button_Click(AccordionControlElement element, NavigationPage page)
        {
            if (page == null)
                return;

            // The cancel handler is removed so that the page assignment in ButtonBarChange goes
            // through. It is attached again whether or not validation passed.
            nfMain.SelectedPageChanging -= nfMain_SelectedPageChanging;
            // Passes prev as false, so the page being left must complete successfully before the
            // jump.
            if (ValidateCurrentPage(page, false))
            {
                ButtonBarChange(page, false);
                m_selectedAccordionElement = element;
                acFilter.SelectedElement = element;
                // Repaints the accordion at once so the new selection is shown.
                acFilter.Invalidate();
                acFilter.Refresh();
            }
            nfMain.SelectedPageChanging += nfMain_SelectedPageChanging;
        }

        /// <summary>
        /// Change current tabpages and load all settings related to that step
        /// </summary>
        /// <param name="newTabPage">The new tab that needs to be loaded</param>
        /// <param name="setupUI">Whether to setup UI state for stepping</param>
        private void ButtonBarChange(NavigationPage newTabPage, bool setupUI)
        {
            // The page is loaded before it is selected, so its control already has the project
            // when it appears.
            LoadWizardStep(newTabPage);

            //set tabpages accordingly
            nfMain.SelectedPage = newTabPage;

            if (setupUI)
                SetUIStepStates();
        }

        /// <summary>
        /// Checks if current page has valid input, and directs returned current step to prev or current location .
        /// </summary>
        /// <param name="prev">If Prev control has been clicked or not.</param>
        void ChangeStep(bool prev)
        {
            // Asks only for the target step and does not move the wizard; Go runs later, after
            // validation. NoStep means there is nowhere to go.
            WizardSteps newStep = m_wizard.SubsequentStep(prev);
            if (newStep == WizardSteps.NoStep)
            {
                return;
            }

            nfMain.SelectedPageChanging -= nfMain_SelectedPageChanging;
            NavigationPage newPage = m_stepTabMap[newStep];

            // When going back, the current page is not completed, so invalid input never blocks
            // Prev.
            if (ValidateCurrentPage(newPage, prev))
            {
                m_wizard.Go(prev);
                ButtonBarChange(newPage, true);
            }
            nfMain.SelectedPageChanging += nfMain_SelectedPageChanging;

            // Checked after a possible move. On the filters step, the accordion entries are shown
            // or hidden to suit the chosen result option.
            if (m_wizard.CurrentStep == WizardSteps.FiltersStep)
            {
                SetBeforeAfterUiOptions(m_wizard.ResultOption == ResultOptions.BeforeAfter);
                SetUndoRedoUiOptions(m_wizard.ResultOption == ResultOptions.UndoRedo);
            }

            // On the final step, the Finish button shows the UAC shield when the project database
            // needs elevation.
            if (!m_wizard.CanGoNext() && Project != null)
            {
                SetNextFinishShieldIcon(Utils.ElevationNeeded(Project.ProjectDatabase));
            }
            else
            {
                SetNextFinishShieldIcon(false);
            }
        }

        /// <summary>
        /// Completes current wizard step by updating project accordingly.
        /// </summary>
        /// <param name="skipLoginStep">True if login step should be skipped.</param>
        /// <returns>True if completed successfully, false otherwise.</returns>
        private bool CompleteCurrentWizardStep(bool skipLoginStep)
        {
            return CompleteWizardStep(nfMain.SelectedPage as NavigationPage, skipLoginStep);
        }

        bool CompleteFilterStep()
        {
            // Works on the page currently shown, not on m_currentPage.
            NavigationPage page = nfMain.SelectedPage as NavigationPage;
            if (page == null)
                return false;
            ILogWizardControl control = page.Tag as ILogWizardControl;
            
            // A control whose Project has not been set yet has nothing to validate, so it counts
            // as complete.
            if (control.Project != null)
            {
                if (!control.CheckCorrectness())
                {
                    return false;
                }
                control.UpdateProjectFromUI();
            }

            return true;
        }

        /// <summary>
        /// Each check shows its own warning and returns false on failure. Only after all of them
        /// pass is the editor copied into the session and the project database created.
        /// </summary>
        bool CompleteLoginStep(bool skipEvaluationDialog = false)
        {
            if (!usrConnectToDb.ValidateUserInput(false))
            {
                return false;
            }

            if (!usrConnectToDb.CheckConnection())
            {
                return false;
            }

            if (Utils.IsSqlAzure(usrConnectToDb))
            {
                MetroMessage.Warning(this, GuiStrings.AzureIsNotSupported, MessageBoxButtons.OK);
                return false;
            }

            if (Utils.IsDatabaseVirtual(usrConnectToDb, true))
            {
                MetroMessage.Warning(this, GuiStrings.VirtualRestoreIsNotSupported, MessageBoxButtons.OK);
                return false;
            }

            if (!Utils.IsDatabaseVersion90OrMore(usrConnectToDb))
            {
                Rebranding.ShowOldVersionWarning(this);
                return false;
            }

            // The old database and server names are kept before Clone overwrites the session, so
            // they can be compared afterwards.
            string databaseName = Project.Session.DatabaseName;
            string serverName = Project.Session.ServerName;

            Project.Session.Clone(usrConnectToDb);

            try
            {
                Project.ProjectDatabase = Utils.CreateDatabase(Project.Session, true);

                // Sources are cleared when the database name differs from the remembered one. For
                // example, if the remembered name is "A" and the new name is "B", the sources are
                // cleared. They are also cleared when the session's server or database changed
                // while a remembered name exists.
                if (m_lastDatabase != null && m_lastDatabase != Project.ProjectDatabase.Name)
                {
                    Project.Sources = null;
                }
                else if (databaseName != Project.Session.DatabaseName ||
                         serverName != Project.Session.ServerName)
                {
                    if (m_lastDatabase != null && Project.Sources != null)
                    {
                        Project.Sources = null;
                    }
                }

                m_lastDatabase = Project.ProjectDatabase.Name;
            }
            catch (LogException ex)
            {
                // A LogException whose message contains "too low" is treated as an unsupported
                // server version. Any other LogException shows the connection warning, with the
                // default name used when the database name is empty.
                if (ex.Message.Contains("too low"))
                {
                    Rebranding.ShowOldVersionWarning(this);
                    return false;
                }

                string serverVersion = Project.Session.ServerName;
                string databaseVersionName = string.IsNullOrEmpty(Project.Session.DatabaseName) ?
                    GuiStrings.DefultDbName : Project.Session.DatabaseName;
                string message = string.Format(SelsaRen.Log.Gui.Properties.GuiStrings
                        .ConncetionWizardCompleteLoginMessage, databaseVersionName, serverVersion);

                MetroMessage.Warning(this,
                                     message,
                                     MessageBoxButtons.OK);
                return false;
            }

            // For a local server on Windows 10 or later that needs elevation, a successful
            // elevated restart closes this form with Abort.
            if (Windows10ElevationNeeded(Project.ProjectDatabase.IsServerLocal) && Utils.RestartGuiElevated(null))
            {
                DialogResult = DialogResult.Abort;
                Close();
                return false;
            }

            //Make sure the appropriate SSC version is installed
            if (!SscInstaller.Instance.CheckAndInstallSsc(Project.ProjectDatabase, this))
                return false;

            // ShowEvaluation stays true while the evaluation dialog is pending and is cleared only
            // after the dialog passes. If the dialog fails, it remains true.
            if (skipEvaluationDialog)
            {
                Project.ShowEvaluation = false;
            }
            else
            {
                Project.ShowEvaluation = true;
                if (!LogCommon.ShowEvaluation(this, Project.ProjectDatabase))
                {
                    return false;
                }
                Project.ShowEvaluation = false;
            }

            // The lazy-load flags are reset only when the connection differs from the previous
            // completed login, so filters keep their state when the user reconnects to the same
            // database.
            if (!CompareSessions(m_previousSession, usrConnectToDb))
            {
                m_filtersStepLoaded = false;
                m_logsStepLoaded = false;
                m_tableMappingsStepLoaded = false;

                if (m_previousSession == null)
                {
                    m_previousSession = new CurrentSession(usrConnectToDb);
                }
                else
                {
                    m_previousSession.Clone(usrConnectToDb);
                }
            }

            // Records the last used session. The password is blanked unless the session stores it
            // encrypted.
            LogCommon.RootOptions.LastUsedSession = new CurrentSession(usrConnectToDb);
            if (LogCommon.RootOptions.LastUsedSession.StoreEncryptedPassword == false)
            {
                LogCommon.RootOptions.LastUsedSession.Password = String.Empty;
            }

            return true;
        }

        bool CompleteLogsStep()
        {
            if (!usrLogs.CheckCorrectness())
            {
                return false;
            }
            usrLogs.UpdateProjectFromUI();

            return true;
        }

        bool CompleteTableMappingsStep()
        {
            // Never fails; it only copies the mappings into the project.
            usrMappings.UpdateProjectFromUI();

            return true;
        }

        /// <summary>
        /// Completes all steps of the wizard and produces the project based on user input.
        /// </summary>
        /// <param name="preserverOutput">True if all output settings should be preserved, false otherwise.</param>
        /// <returns>True if completed successfuly, false otherwise.</returns>
        bool CompleteWizard(bool preserverOutput, bool skipEvaluationDialog = false)
        {
            if (!preserverOutput || m_project.Outputs.Count == 0)
            {
                //Remove any removed output types from the wizard
                m_project.ClearOutputs();
                //Add grid output, always the first to be created
                m_project.AddOutput(new ExportTypeGrid());
            }

            if (!CompleteLoginStep(skipEvaluationDialog))
            {
                return false;
            }

            if (!CompleteCurrentWizardStep(true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Order matters. The login, logs and mappings pages are tested before the Tag check,
        /// because those controls may also implement the interface. A null page counts as complete,
        /// and an unknown page fails.
        /// </summary>
        bool CompleteWizardStep(NavigationPage tpPage, bool skipLoginStep)
        {
            if (tpPage == null)
                return true;

            if (tpPage == npLogin)
            {
                if (skipLoginStep)
                    return true;
                return CompleteLoginStep();
            }
            if (tpPage == npLogs)
            {
                return CompleteLogsStep();
            }
            if (tpPage.Tag is ILogWizardControl)
            {
                return CompleteFilterStep();
            }
            if (tpPage == npTableMappings)
            {
                return CompleteTableMappingsStep();
            }
            if (tpPage == npResult)
            {
                return true;
            }
            if (tpPage == npExport)
            {
                usrExport.UpdateProjectFromUI();
                return true;
            }

            return false;
        }

        void Export()
        {
            if (!CompleteWizard(false))
            {
                return;
            }
            
            // Removes the grid output that CompleteWizard(false) has just added.
            m_project.RemoveGridOutput();

            if (usrExport.Export())
            {
                // After a successful export, the form closes with OK, or with Abort when an
                // elevated restart was started. If elevation is needed but the restart fails, the
                // form stays open.
                if (!Utils.ElevationNeeded(Project.ProjectDatabase))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else if (Utils.RestartGuiElevated(Project))
                {
                    DialogResult = DialogResult.Abort;
                    Close();
                }
            }
        }

        void InitButtonBar()
        {
            m_beforeAfterFilterHide.Clear();
            m_beforeAfterFilterHide.Add(acOperations);
            m_beforeAfterFilterHide.Add(acAdvanced);
            m_beforeAfterFilterHide.Add(acAdditional);
        }

        void InitSteps()
        {
            // FiltersStep starts at the time range page. LoadWizardStep repoints it to whichever
            // filter page was shown last.
            m_stepTabMap = new Dictionary<WizardSteps, NavigationPage>();
            m_stepTabMap.Add(WizardSteps.ConnectionStep, npLogin);
            m_stepTabMap.Add(WizardSteps.DataSourcesStep, npLogs);
            m_stepTabMap.Add(WizardSteps.FiltersStep, npTimeRange);
            m_stepTabMap.Add(WizardSteps.ResultOptionStep, npResult);
            m_stepTabMap.Add(WizardSteps.ExportStep, npExport);
        }

        void LoadExportStep()
        {
            // Runs on every visit so the export control sees the current result option.
            usrExport.SetProject(m_project, m_wizard.ResultOption);
        }

        void LoadFilterStep()
        {
            // Hands the project to every filter control once. The flag is set even when m_project
            // is null.
            if (!m_filtersStepLoaded)
            {
                if (m_project != null)
                {
                    usrTimeRangeFilter.Project = m_project;
                    usrTableFilter.Project = m_project;
                    usrDescriptionsFilter.Project = m_project;
                    usrFieldValuesFilter.Project = m_project;
                    usrOperationsFilter.Project = m_project;
                    usrSpidFilter.Project = m_project;
                    usrTransactionFilter.Project = m_project;
                    usrUserFilter.Project = m_project;
                    usrColumnsFilter.Project = m_project;
                }

                m_filtersStepLoaded = true;
            }
        }

        void LoadLoginStep()
        {
            // Runs on every visit. It reloads the editor from the session and starts a fresh
            // recovery model check.
            usrConnectToDb.Initialize(Project.Session, true, true);
            ScheduleUpdateRecoveryModelCheck();
        }

        void LoadTableMappingsStep()
        {
            if (!m_tableMappingsStepLoaded)
            {
                usrMappings.Project = m_project;

                m_tableMappingsStepLoaded = true;
            }
        }

        void LoadTransactionLogsStep()
        {
            if (!m_logsStepLoaded)
            {
                // Edit mode passes false, and the logs control is loaded only once per connection.
                usrLogs.SetProject(m_project, !(WizardMode == ConnectionWizardMode.Edit));

                m_logsStepLoaded = true;
            }
        }

        /// <summary>
        /// Looks for the special pages first, then any ILogWizardControl page.
        /// </summary>
        void LoadWizardStep(NavigationPage pageToLoad)
        {
            if (pageToLoad == npLogin)
            {
                LoadLoginStep();
            }
            else if (pageToLoad == npLogs)
            {
                LoadTransactionLogsStep();
            }
            else if (pageToLoad == npTableMappings)
            {
                LoadTableMappingsStep();
            }
            else if (pageToLoad.Tag is ILogWizardControl)
            {
                LoadFilterStep();
                //Special case for filter step since it is the only tabpage with multiple instances
                //Labeled it by accordion element name
                m_stepTabMap[WizardSteps.FiltersStep] = pageToLoad;
            }
            else if (pageToLoad == npResult)
            {
                resultsPage.FocusFirst();
            }
            else if (pageToLoad == npExport)
            {
                LoadExportStep();
                btnNextFinish.Focus();
            }
        }

        void NewConnectionWizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Persists the connection editor's options.
            usrConnectToDb.SaveOptions();
        }

        void nfMain_SelectedPageChanging(object sender, SelectedPageChangingEventArgs e)
        {
            // Cancels every page change made by the frame itself. Pages change only while form
            // code has detached this handler.
            e.Cancel = true;
        }

        void OnFileSaved(string filePath)
        {
            // Subscribed only during a save-as call. Setting m_saveSuccess tells SaveProject's
            // finally block that the file was written.
            LogCommon.AddToRecentList(filePath);
            m_saveSuccess = true;
        }

        void OpenProject()
        {
            // On success the form closes with OK, or with Abort when an elevated restart was
            // started. If elevation is needed but the restart fails, the form stays open.
            if (CompleteWizard(false))
            {
                if (!Utils.ElevationNeeded(Project.ProjectDatabase))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else if (Utils.RestartGuiElevated(Project))
                {
                    DialogResult = DialogResult.Abort;
                    Close();
                }
            }
        }

        /// <summary>
        /// Stores current project to disk.
        /// </summary>
        /// <param name="saveAs">True if bring up the save dialog, false if don't bring it up (i.e. used when new)</param>
        void SaveProject(bool saveAs)
        {
            // On the login page the editor values are copied into the session without any
            // validation or connection. Any other page must complete before saving.
            if (nfMain.SelectedPage == npLogin)
            {
                Project.Session.Clone(usrConnectToDb);
            }
            else if (!CompleteCurrentWizardStep(false))
            {
                return;
            }

            if (m_project == null)
                return;

            if (m_project.IsNew || saveAs)
            {
                try
                {
                    // A new project gets the default name for the dialog. If no FileSave event
                    // reports success, the finally block resets the file name to null.
                    if (m_project.IsNew)
                    {
                        m_project.FileName = m_project.DefaultProjectName;
                        m_saveSuccess = false;
                    }
                    m_project.FileSave += OnFileSaved;
                    Utils.SaveProjectAs(this, m_project);
                }
                catch (Exception ex)
                {
                    MetroMessage.Exception(this, ex);
                }
                finally
                {
                    if (m_project.IsNew && !m_saveSuccess)
                    {
                        m_project.FileName = null;
                    }
                    // Unsubscribes so that repeated saves do not stack handlers.
                    m_project.FileSave -= OnFileSaved;
                }
            }
            else
            {
                Utils.SaveProject(this, m_project);
            }
        }

        private void ScheduleUpdateRecoveryModelCheck()
        {
            // Runs UpdateRecoveryModel on a worker thread. The delegate is passed as state so the
            // callback can call EndInvoke on it.
            UpdateRecoveryModelDelegate del = UpdateRecoveryModel;
            del.BeginInvoke(UpdateRecoveryModelCallback, del);
        }

        /// <summary>
        /// Updates the UI so that filter options relevant to Before/After queries are hidden.
        /// </summary>
        /// <param name="beforeAfterEnabled">True if we need to enable Before/After options.</param>
        void SetBeforeAfterUiOptions(bool beforeAfterEnabled)
        {
            // With Before/After on, Operations, Advanced and Additional are hidden and the form
            // always jumps to Time range. With it off, the current page is kept when it is Time
            // range or Tables; otherwise the form switches to Time range.
            foreach (AccordionControlElement element in m_beforeAfterFilterHide)
            {
                element.Visible = !beforeAfterEnabled;
            }

            if (!beforeAfterEnabled && nfMain != null && nfMain.SelectedPage != null
                && (nfMain.SelectedPage == npTimeRange || nfMain.SelectedPage == npTables))
            {
                return;
            }
            acTimeRange_Click(null, null);
        }

        private void SetControlVisibility(LayoutControlItem item, bool visible)
        {
            // Never removes the item, so hidden buttons take no space in the layout.
            item.Visibility = visible ? LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void SetNextFinishShieldIcon(bool uacShieldActive)
        {
            if (uacShieldActive)
            {
                btnNextFinish.Image = UAC.GetShieldIcon().ToBitmap();
            }
            else
            {
                btnNextFinish.Image = null;
            }
        }

        delegate void SetRecoveryModelCallback(DatabaseRecoveryMessage message);

        private void SetRecoveryModel(DatabaseRecoveryMessage message)
        {
            // Called from the worker thread as well, so the call is marshalled to the UI thread
            // first.
            if (lbDbRecoveryModel.InvokeRequired)
            {
                Invoke(new SetRecoveryModelCallback(SetRecoveryModel), message);
            }
            else
            {
                // With no connection, both the label and the shield are hidden.
                if (!message.IsConnected)
                {
                    //hide Shield icon for UAC if was visible
                    SetNextFinishShieldIcon(false);

                    layoutRecoveryModel.Visibility = LayoutVisibility.Never;
                }
                else
                {
                    SetNextFinishShieldIcon(Windows10ElevationNeeded(message.IsServerLocal));

                    // Mode NULL shows the custom text if one was given, otherwise the unknown
                    // model text.
                    if (message.Mode == DatabaseRecoveryMode.NULL)
                    {
                        lbDbRecoveryModel.Text = string.IsNullOrEmpty(message.CustomMessage) ? GuiStrings.UnknownRecoveryModel : message.CustomMessage;
                        lbDbRecoveryModel.ToolTipTitle = string.Empty;
                        lbDbRecoveryModel.ToolTip = GuiStrings.UnknownRecoveryModel;
                        //showing database recovery mode label
                        layoutRecoveryModel.Visibility = LayoutVisibility.Always;
                    }
                    else
                    {
                        lbDbRecoveryModel.Text = string.Format(GuiStrings.ThisDbIsInParamRecoveryMode, message.Mode);

                        // Full and BulkLogged need no warning. Any other model, such as Simple,
                        // shows the label with an explanatory tooltip.
                        if (message.Mode == DatabaseRecoveryMode.Full || message.Mode == DatabaseRecoveryMode.BulkLogged)
                        {
                            //hide database recovery mode label
                            layoutRecoveryModel.Visibility = LayoutVisibility.Never;
                        }
                        else
                        {
                            layoutRecoveryModel.Visibility = LayoutVisibility.Always;

                            lbDbRecoveryModel.ToolTipTitle = $"{message.Mode} recovery model";
                            lbDbRecoveryModel.ToolTip = GuiStrings.SimpleRecoveryModelMessage;
                            //sets the super tip max width to 400 since the default one is to small for this kind of message
                            lbDbRecoveryModel.ToolTipController.SuperTipMaxWidth = 400;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the wizard's button visibility, title, Next text and accordion visibility into
        /// the form.
        /// </summary>
        private void SetUIStepStates()
        {
            layoutControl.BeginInit();
            SetControlVisibility(lcNextFinish, m_wizard.NextVisible);
            SetControlVisibility(lcPrev, m_wizard.PrevVisible);
            SetControlVisibility(lcSave, m_wizard.SaveVisible);
            Text = m_wizard.CurrentStepTitle;
            btnNextFinish.Text = m_wizard.NextText;
            acFilter.Visible = m_wizard.ButtonBarVisible;
            layoutControl.EndInit();
        }

        /// <summary>
        /// Updates UI depending on undo/redo selection. If undo/redo is selected, the column page is disabled.
        /// </summary>
        /// <param name="isUndoRedo">True if undo/redo output is enabled, false otherwise.</param>
        void SetUndoRedoUiOptions(bool isUndoRedo)
        {
            // Hides Display columns under Undo/Redo. The form leaves for Time range only when
            // Undo/Redo is on and the current page is the columns page or no page is selected.
            acDisplay.Visible = !isUndoRedo;
            if (!isUndoRedo || (nfMain != null && nfMain.SelectedPage != null && nfMain.SelectedPage != npColumns))
            {
                return;
            }
            acTimeRange_Click(null, null);
        }

        /// <summary>
        /// Runs on a worker thread. It first hides the label by sending a not-connected message. A
        /// null database name also counts as not connected.
        /// </summary>
        DatabaseRecoveryMessage UpdateRecoveryModel()
        {
            SetRecoveryModel(new DatabaseRecoveryMessage());
            try
            {
                if (usrConnectToDb.DatabaseName == null)
                {
                    return new DatabaseRecoveryMessage();
                }
                Database db = Utils.CreateDatabase(usrConnectToDb, true);

                return new DatabaseRecoveryMessage(db.DatabaseRecoveryModel, db.IsServerLocal);
            }
            catch (LogException ex)
            {
                // "too low" produces a connected NULL result carrying the exception text. "Error
                // opening connection" produces not connected. Any other failure produces a
                // connected NULL result, which shows the unknown model text.
                if (ex.Message.Contains("too low"))
                {
                    return new DatabaseRecoveryMessage(DatabaseRecoveryMode.NULL, false, ex.Message);
                }
                if (ex.Message.Contains("Error opening connection"))
                {
                    return new DatabaseRecoveryMessage();
                }
                return new DatabaseRecoveryMessage(DatabaseRecoveryMode.NULL, false);
            }
            catch
            {
                return new DatabaseRecoveryMessage(DatabaseRecoveryMode.NULL, false);
            }
        }

        void UpdateRecoveryModelCallback(IAsyncResult ar)
        {
            // EndInvoke rethrows any exception from UpdateRecoveryModel.
            UpdateRecoveryModelDelegate del = (UpdateRecoveryModelDelegate)ar.AsyncState;
            try
            {
                DatabaseRecoveryMessage result = del.EndInvoke(ar);

                SetRecoveryModel(result);
            }
            catch (InvalidOperationException)
            {
                // The form was closed or disposed before the check finished; there is nothing left to update.
            }
        }

        /// <summary>
        /// The parameterless constructor means "no connection". The other constructor marks the
        /// message as connected.
        /// </summary>
        class DatabaseRecoveryMessage
        {
            public DatabaseRecoveryMessage(DatabaseRecoveryMode mode, bool isServerLocal, string customMessage = "")
            {
                Mode = mode;
                IsServerLocal = isServerLocal;
                CustomMessage = customMessage;
                IsConnected = true;
            }

            public DatabaseRecoveryMessage()
            {
                IsConnected = false;
            }

            public string CustomMessage { get; private set; }
            public bool IsServerLocal { get; private set; }
            public DatabaseRecoveryMode Mode { get; private set; }
            public bool IsConnected { get; set; }
        }

        delegate DatabaseRecoveryMessage UpdateRecoveryModelDelegate();

        private void usrConnectToDb_OptionsChanged()
        {
            ScheduleUpdateRecoveryModelCheck();
        }

        /// <summary>
        /// Called when the CommandButtonClicked event of resultPage is fired.
        /// </summary>
        /// <param name="option">Selected result option.</param>
        void usrResultPage_CommandButtonClicked(ResultOptions option)
        {
            // The wizard has already stored the option through its earlier-subscribed handler, so
            // ChangeStep sees the new choice.
            ChangeStep(false);
        }

        /// <summary>
        /// Checks if the current page has valid input if prev is false.
        /// </summary>
        /// <param name="newTabPage">The new tab page</param>
        /// <param name="prev">If Prev control has been clicked or not.</param>
        /// <returns></returns>
        bool ValidateCurrentPage(NavigationPage newTabPage, bool prev)
        {
            if (newTabPage == null || newTabPage == m_currentPage)
            {
                return false;
            }

            if (!prev && !CompleteWizardStep(m_currentPage, false))
            {
                return false;
            }

            m_currentPage = newTabPage;

            return true;
        }

        private bool Windows10ElevationNeeded(bool isServerLocal)
        {
            // All three conditions must hold; a remote server never needs it.
            return isServerLocal &&
                   WindowsVersion.IsWindows10OrGreater &&
                   Utils.ElevationNeeded();
        }

        void WizardForm_Shown(object sender, EventArgs e)
        {
            // Clears any loading-error flag before the first page is shown.
            if (m_project.ContainsLoadingError)
            {
                m_project.ContainsLoadingError = false;
            }

            nfMain.SelectedPageChanging -= nfMain_SelectedPageChanging;
            // ButtonBarChange does not set m_currentPage, so it is set here. Completion on the
            // first real move then applies to this page.
            ButtonBarChange(m_stepTabMap[m_wizard.CurrentStep], true);
            m_currentPage = m_stepTabMap[m_wizard.CurrentStep];
            nfMain.SelectedPageChanging += nfMain_SelectedPageChanging;
        }

        #endregion

        #endregion
    }
}
