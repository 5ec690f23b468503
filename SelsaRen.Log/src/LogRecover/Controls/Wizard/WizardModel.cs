/*
 * Drives a multi-page recovery wizard: the project type given at construction fixes an ordered
 * list of steps, and an index into that list marks the current page. Each step maps to a page
 * control registered through AddControl, and header text and button state are read from that page.
 * GoNext first lets the page validate and save its data, then runs step-specific checks such as
 * login or backup reading, and only then advances, calls the new page's InitializeModel and raises
 * OnDisplayPage. A page must be registered for every step before InitializeWizard, since looking
 * up an unregistered step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Log.Classes;
using SelsaRen.Engine;
using SelsaRen.Log.Properties;
using SelsaRen.Common.Db;
using Database = SelsaRen.Common.Db.Database;
using SelsaRen.Recover.Classes;
using SelsaRen.LogRecover.Classes;
using SelsaRen.Log.Forms;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.LogRecover.Controls.Wizard
{
    /// <summary>
    /// Provides all 'wizard' operations and data.
    /// </summary>
    public class WizardModel
    {
        /// <summary>
        /// Position in m_wizardSteps, not a WizardStep value; GoNext and GoPrevious may move it by
        /// two to skip the Datasources step.
        /// </summary>
        private int m_currentStep; //0 based index

        private List<WizardStep> m_wizardSteps;
        /// <summary>
        /// Read through the dictionary indexer, so a step with no registered page makes
        /// CurrentControl throw KeyNotFoundException.
        /// </summary>
        private Dictionary<WizardStep, WizardBase> m_controls = new Dictionary<WizardStep, WizardBase>();

        /// <param name="logProject">Used when RecoverTypoe == TlogAuditing. If null new LogProject will be created</param>
        public WizardModel(MainForm owner, RecoverType type, LogProject logProject)
        {
            // Only TlogAuditing uses a LogProject, reusing the caller's one when given; every
            // other type gets a new RecoverProject built for that type.
            if (type == RecoverType.TlogAuditing)
            {
                if (logProject == null)
                {
                    logProject = new LogProject();
                    logProject.SetDefaultsFromOptions(ApplicationOptions.Instance);
                }
                Project = logProject;
            }
            else
                Project = new RecoverProject(type);

            TableNames = new List<TableName>();

            ParentForm = owner;

            LogCommon.ResetBackupLocation = true;

            // Must follow the Project assignment, because the step list is chosen from
            // Project.ProjectType.
            InitializeWizardSteps();

            IsTrial = false;

            // DataFromBackup has no Login step, so its trial state is read here with no database;
            // the other types set IsTrial in ValidateLogin.
            if (type == RecoverType.DataFromBackup)
                IsTrial = LogCommon.IsTrial(null);
        }

        /// <summary>
        /// Occurs once all needed data is initialzied and prompt should display next page.
        /// </summary>
        public event Action OnDisplayPage;

        public event Action OnLoginSuccess;

        public event Action OnHeaderUpdate;

        /// <summary>
        /// True if user explicitly confirmed that there is additional data to be used.
        /// </summary>
        public bool AdditionalSourcesAvailable { get; set; }

        /// <summary>
        /// Get current step.
        /// </summary>
        public WizardStep CurrentStep
        {
            get
            {
                return m_wizardSteps[m_currentStep];
            }
        }

        /// <summary>
        /// Get header text for current step.
        /// </summary>
        public string HeaderText
        {
            get { return CurrentControl.HeaderText; }
        }

        /// <summary>
        /// True if trial version is per server is used.
        /// </summary>
        public bool IsTrial { get; set; }

        /// <summary>
        /// LogProject
        /// </summary>
        public LogProject LogProject
        {
            get { return Project as LogProject; }
        }

        /// <summary>
        /// Get caption for next button. (Next - Finish)
        /// </summary>
        public string NextCaption
        {
            get 
            {
                // Same test GoNext uses to return Finish, so the button reads Finish exactly when
                // pressing it would finish.
                if (m_currentStep >= m_wizardSteps.Count - 1)
                    return GuiStrings.Finish;
                else
                    return GuiStrings.Next;
            }
        }

        /// <summary>
        /// Main from that is owner of wizard form.
        /// </summary>
        public MainForm ParentForm { get; private set; }

        /// <summary>
        /// LogRecoverProject
        /// </summary>
        public LogRecoverProjectBase Project { get; private set; }

        /// <summary>
        /// RecoverProject
        /// </summary>
        public RecoverProject RecoverProject
        {
            get { return Project as RecoverProject; }
        }

        /// <summary>
        /// Result option that user selected. Used when LogProject is in use only.
        /// </summary>
        public ResultOptions ResultOption { get; private set; }

        /// <summary>
        /// Returns true if user can press Next button. If 'Next' press results in ElevationRequired this still returns true.
        /// </summary>
        public bool ShowNext
        {
            get { return CurrentControl.ShowNext; }
        }

        /// <summary>
        /// Returns true if user can press Previous button.
        /// </summary>
        public bool ShowPrev
        {
            get { return m_currentStep > 0; }
        }

        /// <summary>
        /// User tables from selected source.
        /// </summary>
        public List<TableName> TableNames { get; private set; }

        /// <summary>
        /// Currentlly used WizardPage for CurrentStep.
        /// </summary>
        private WizardBase CurrentControl
        {
            get { return m_controls[CurrentStep]; }
        }

        /// <summary>
        /// Adds new pair of WizardStep-WizardPage.
        /// </summary>
        public void AddControl(WizardStep step, WizardBase control)
        {
            m_controls[step] = control;
        }

        /// <summary>
        /// Performs cancel operation.
        /// </summary>
        public void Cancel()
        {
            Project.CloseAllConnections();
        }

        /// <summary>
        /// Moves wizard to next step.
        /// </summary>
        public NextResult GoNext()
        {
            bool elevationNeeded = false;
            // Validation runs before any movement; a failing step keeps the index, and the
            // elevation flag only decides between ElevationRequired and StayCurrent.
            if (!ValidateCurrentStep(out elevationNeeded))
            {
                if (!elevationNeeded)
                    return NextResult.StayCurrent;
                else
                    return NextResult.ElevationRequired;
            }

            // On the last step the index is not moved; the caller gets Finish once that step has
            // validated.
            if (m_currentStep >= m_wizardSteps.Count - 1)
                return NextResult.Finish;
            // With no additional sources one extra step is skipped. Only the DataDelete and
            // DataDrop lists contain AdditionalSources, at index 1, so with the flag false the
            // index goes from 1 to 3, passing over Datasources and landing on TimeRange.
            if (Project.ProjectType != RecoverType.TlogAuditing)
                if (CurrentStep == WizardStep.AdditionalSources)
                    if (!AdditionalSourcesAvailable)
                        m_currentStep += 1;

            m_currentStep += 1;

            // Only forward moves initialise the new page with this model; GoPrevious shows the
            // earlier page without calling InitializeModel again.
            CurrentControl.InitializeModel(this);
            if (OnDisplayPage != null)
                OnDisplayPage();

            return NextResult.GoNext;
        }

        /// <summary>
        /// Moves wizard to previousstep.
        /// </summary>
        public void GoPrevious()
        {
            if (m_currentStep == 0)
                return;

            // Mirrors the skip in GoNext: from TimeRange at index 3 with no additional sources,
            // the index goes back to 1 rather than to Datasources at 2.
            if (Project.ProjectType == RecoverType.DataDelete || Project.ProjectType == RecoverType.DataDrop)
                if (CurrentStep == WizardStep.TimeRange)
                {
                    if (!AdditionalSourcesAvailable)
                        m_currentStep -= 1;
                }

            m_currentStep -= 1;

            if (OnDisplayPage != null)
                OnDisplayPage();
        }

        public void HeaderUpdate()
        {
            if (OnHeaderUpdate != null)
                OnHeaderUpdate();
        }

        /// <summary>
        /// Perfoms intial wiazrd flow.
        /// </summary>
        public void InitializeWizard()
        {
            // Starts on step 0 without validation; the first page gets its InitializeModel call
            // here rather than from GoNext.
            CurrentControl.InitializeModel(this);
            if (OnDisplayPage != null)
                OnDisplayPage();
        }

        /// <summary>
        /// Method to hide/show wizard step based on selected 
        /// </summary>
        public void ResultOptionSelected(ResultOptions option)
        {
            ResultOption = option;

            // Removing first and then appending keeps ExportOptions at most once and always as the
            // last step, however often the option changes; Remove does nothing when it is absent.
            m_wizardSteps.Remove(WizardStep.ExportOptions);

            if (ResultOption != ResultOptions.Grid)
            {
                m_wizardSteps.Add(WizardStep.ExportOptions);
            }
            else
            {
                // For Grid the outputs are replaced by a single grid output, and this happens only
                // when the project is a LogProject.
                if (LogProject != null)
                {
                    LogProject.ClearOutputs();
                    LogProject.AddOutput(new ExportTypeGrid());
                }
            }
        }

        /// <summary>
        /// Save project.
        /// </summary>
        public bool SaveProject()
        {
            bool elevationNeeded;
            // Saving runs the same validation as Next, side effects included, and returns false if
            // elevation would be needed or the project is not a LogProject.
            if (!ValidateCurrentStep(out elevationNeeded))
                return false;

            if (LogProject == null)
                return false;

            return Utils.SaveProject(ParentForm, LogProject, false);
        }

        private bool CheckAndLoadBackupTables()
        {
            try
            {
                // A file of unrecognised format is reported with its exception, and an
                // EngineException is reported as a corrupted backup; in both cases the step does
                // not advance.
                LoadOfflineTables();
            }
            catch (UnknownFileFormatException ex)
            {
                MetroMessage.Exception(ParentForm, ex);
                return false;
            }
            catch (EngineException)
            {
                MetroMessage.Warning(ParentForm,
                        GuiStrings.BackupCorrupted, 
                        MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        private bool CheckCurrentStep()
        {
            return m_currentStep >= 0 && m_currentStep < m_wizardSteps.Count;
        }

        /// <summary>
        /// Checks output databse for compatibility
        /// </summary>
        private bool CheckOutputDatabaseVersions()
        {
            Database outputDatabase = null;
            Database sourceDatabase = null;
            try
            {
                CurrentSession outputDatabaseSettings = new CurrentSession();
                // The output connection reuses the recovery session's settings with the database
                // name cleared, and is compared with a connection built from the project's own
                // session.
                outputDatabaseSettings.Clone(RecoverProject.RecoverySession);
                outputDatabaseSettings.DatabaseName = string.Empty;

                outputDatabase = new Database(outputDatabaseSettings);
                sourceDatabase = new Database(Project.Session);

                outputDatabase.Connect();
                sourceDatabase.Connect();

                // An output server with a lower version than the source fails the check; any
                // exception while connecting also returns false, and the finally block closes
                // whichever connections were created.
                if (outputDatabase.ServerVersion < sourceDatabase.ServerVersion)
                {
                    return false;
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (outputDatabase != null)
                    outputDatabase.CloseConnection(); 

                if (sourceDatabase != null)
                    sourceDatabase.CloseConnection();
            }
        }

        private void InitializeWizardSteps()
        {
            // always initlaize 'wizard layout'
            m_currentStep = 0;
            // List order is page order. An unlisted type gets an empty list, for which
            // CheckCurrentStep is false, so GoNext returns StayCurrent.
            switch (this.Project.ProjectType)
            {
                case RecoverType.DataDelete:
                    m_wizardSteps = new List<WizardStep> { WizardStep.Login,
                                                       WizardStep.AdditionalSources,
                                                       WizardStep.Datasources,
                                                       WizardStep.TimeRange,
                                                       WizardStep.TableSelection,
                                                       WizardStep.RecoveryAction };
                    break;
                case RecoverType.DataDrop:
                    m_wizardSteps = new List<WizardStep> { WizardStep.Login,
                                                       WizardStep.AdditionalSources,
                                                       WizardStep.Datasources,
                                                       WizardStep.TimeRange,
                                                       WizardStep.RecoveryAction,
                                                       WizardStep.StructureDataPrompt };
                    break;
                case RecoverType.DataTruncate:
                    m_wizardSteps = new List<WizardStep> { WizardStep.Login,
                                                       WizardStep.TableSelection,
                                                       WizardStep.RecoveryAction };
                    break;
                case RecoverType.LostBlobs:
                case RecoverType.ActiveBlobs:
                    m_wizardSteps = new List<WizardStep> { WizardStep.Login,
                                                       WizardStep.OutputFile };
                    break;
                case RecoverType.DataFromBackup:
                    m_wizardSteps = new List<WizardStep> { 
                                                       WizardStep.Datasources,
                                                       WizardStep.TableSelection,
                                                       WizardStep.RecoveryAction,
                                                       WizardStep.StructureDataPrompt };
                    break;
                case RecoverType.TlogAuditing:
                    m_wizardSteps = new List<WizardStep> { WizardStep.Login,
                                                           WizardStep.Datasources,
                                                           WizardStep.ResultOutput,
                                                           WizardStep.LogFilter };
                    break;
                default:
                    m_wizardSteps = new List<WizardStep>();
                    break;
            }
        }

        private void LoadOfflineTables()
        {
            // TableNames is cleared even when no offline database is returned, and system tables
            // are left out of the list.
            OfflineDatabase offlineDatabase = CoreEngineer.CreateOfflineDatabase(LogCommon.ExtractSelectedItems(Project.Sources).AsReadOnly());
            TableNames.Clear();
            if (offlineDatabase != null)
            {
                foreach (ITable table in offlineDatabase.Tables)
                {
                    if (!table.IsSystemTable)
                        TableNames.Add(new TableName(table.Id, table.SchemaName, table.Name, false, false));
                }
            }
        }

        private void LoadTables()
        {
            TableNames.Clear();
            // With no database, TableNames stays empty.
            if (Project.Database != null)
                TableNames.AddRange(Project.Database.UserTableNames);
        }

        private bool ValidateCurrentStep(out bool elevationNeeded)
        {
            elevationNeeded = false;

            if (!CheckCurrentStep())
                return false;

            // The page's own validation and saving runs before the step-specific checks below, so
            // those checks see the data it has just stored.
            if (!CurrentControl.ValidateAndSaveData())
                return false;

            switch (CurrentStep)
            {
                case WizardStep.Login:
                    return ValidateLogin(out elevationNeeded);
                case WizardStep.AdditionalSources:
                    return true;
                case WizardStep.Datasources:
                    return ValidateDatasources();
                case WizardStep.RecoveryAction:
                    return ValidateRecoveryAction();
                default:
                    return true;
            }
        }

        private bool ValidateDatasources()
        {
            if (Project.ProjectType == RecoverType.DataFromBackup)
            {
                return CheckAndLoadBackupTables();
            }
            return true;
        }

        private bool ValidateLogin(out bool elevationNeeded)
        {
            elevationNeeded = false;

            // The checks run in order and stop at the first failure: elevation, then the SSC
            // install check, then evaluation. Only the elevation case sets the flag that makes
            // GoNext return ElevationRequired.
            if (Utils.ElevationNeeded(Project.Database.IsServerLocal))
            {
                elevationNeeded = true;
                return false;
            }

            if (!SscInstaller.Instance.CheckAndInstallSsc(Project.Database, ParentForm))
                return false;

            if (!LogCommon.ShowEvaluation(ParentForm, Project))
                return false;

            // set trial after evluation checks to skip potential evlaution dialog
            IsTrial = LogCommon.IsTrial(Project.Database);

            // Tables are loaded before OnLoginSuccess is raised, so subscribers see the current
            // list.
            LoadTables();

            if (OnLoginSuccess != null)
                OnLoginSuccess();

            return true;
        }

        private bool ValidateRecoveryAction()
        {
            // UndoOrRedo skips the server version check. RecoveryAction appears only in step lists
            // of types that build a RecoverProject, so RecoverProject is not null here.
            if (RecoverProject.RecoveryAction == OutputType.UndoOrRedo)
                return true;

            // Validate server versions
            if (!CheckOutputDatabaseVersions())
            {
                // An older or unreachable output server leads to a Yes/No question; No keeps the
                // user on this step, and Yes lets the wizard proceed.
                if (MetroMessage.Question(ParentForm,
                        GuiStrings.RecoverToDBIncompatibleServerVersions,
                        MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    return false;
            }

            return true;
        }
    }
}
