/*
 * Runs the log-auditing command line. It reads the parsed switches, optionally merges them with a
 * saved project file, and builds a LogProject holding the connection, log sources, output columns,
 * filter and exporters. It then hands that project to an AuditorController and reports how many
 * operations matched. CreateSwitches supplies the switch collection, InitializeAndValidateOptions
 * validates it and builds the session and database, and Process gathers sources, checks server
 * components, activation and export paths, and runs the audit. Process relies on what the first
 * two leave in m_project and m_cliSwitches. Invalid input is reported through
 * LogConsoleHelper.ThrowCliException with a numeric exit code.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common;
using SelsaRen.Common.DdlAuditing;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Db;

using SelsaRen.Engine;
using Database = SelsaRen.Engine.Database;

using SelsaRen.Activation;

using SelsaRen.Log.Properties;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Controller;

using SelsaRen.Ssc.Installer;

#pragma warning disable 1591

namespace SelsaRen.Log.Classes.Cli
{
    /// <summary>
    /// Describes the command line interface behavior 
    /// </summary>
    public class LogConsole : CliProcessor, IDisposable
    {
        #region Fields

        /// <summary>
        /// Switch can be used to include all columns in output
        /// </summary>
        public const string ALL_COLUMNS = "operation|schema|object|parentschema|parentobject|user|" +
            "transactionid|begintime|endtime|description|transactionduration|lsn|pageid|slotid|" +
            "previouslsn|spid|state|userid";

        /// <summary>
        /// Lower-case switch names, one per selectable output column. GetIncludedColumns and
        /// ValidateSwitches lower-case the user's text with ToLowerInvariant before matching
        /// against them, so they must stay lower-case. Renaming one changes the accepted
        /// command-line text, and GetColumnNameSwitch and ALL_COLUMNS must change with it.
        /// </summary>
        private const string BEGINTIME_COLUMN_NAME = "begintime";
        private const string DESCRIPTION_COLUMN_NAME = "description";
        private const string ENDTIME_COLUMN_NAME = "endtime";
        private const string LSN_COLUMN_NAME = "lsn";

        /// <summary>
        /// Groups digits in threes, shows no decimals and always prints at least one digit. With a
        /// culture that uses commas, 1234567 becomes "1,234,567" and 0 becomes "0". FormatNumber
        /// uses it for the statistics line that StartAuditor prints.
        /// </summary>
        private const string NUMBER_FORMAT = "###,###,###,##0";

        private const string OBJECT_COLUMN_NAME = "object";
        private const string OPERATION_COLUMN_NAME = "operation";

        private const string PAGEID_COLUMN_NAME = "pageid";
        private const string PARENT_OBJECT_COLUMN_NAME = "parentobject";
        private const string PARENT_SCHEMA_COLUMN_NAME = "parentschema";
        private const string PREVIOUSLSN_COLUMN_NAME = "previouslsn";

        /// <summary>
        /// Columns name
        /// </summary>
        private const string SCHEMA_COLUMN_NAME = "schema";
        private const string SLOTID_COLUMN_NAME = "slotid";
        private const string SPID_COLUMN_NAME = "spid";
        private const string STATE_COLUMN_NAME = "state";
        private const string TRANSACTIONDURATION_COLUMN_NAME = "transactionduration";
        private const string TRANSACTIONID_COLUMN_NAME = "transactionid";
        private const string USER_COLUMN_NAME = "user";
        private const string USERID_COLUMN_NAME = "userid";

        /// <summary>
        /// Return values
        /// </summary>
        private const int EVALUATION_EXPIRED = 101;

        /// <summary>
        /// Runs the audit in StartAuditor and exposes the statistics read afterwards. It is created
        /// with the console object, and Dispose(bool) nulls it so that a later dispose skips it.
        /// </summary>
        private AuditorController m_auditorController = new AuditorController();
        /// <summary>
        /// Backup, detached and online file lists are copied from their switches in
        /// InitializeSwitches. GetLogSources turns each non-empty list into SourceProperties of its
        /// own SourceType.
        /// </summary>
        private string[] m_backupFiles;

        /// <summary>
        /// Assigned by CreateSwitches. Every later method reads switch values through this typed
        /// field, so CreateSwitches must run before InitializeAndValidateOptions or Process.
        /// </summary>
        private LogSwitchCollection m_cliSwitches;
        private string[] m_detachedFiles;
        /// <summary>
        /// Besides the switch value, GetLogSources may overwrite this with every online log of the
        /// session. That happens when a project file has no stored sources, or when no source
        /// switch at all is given.
        /// </summary>
        private string[] m_onlineFiles;
        /// <summary>
        /// Makes ClearOutputsIfNeeded clear the project's outputs only once. The first export
        /// switch therefore drops outputs loaded from a project file, and later export switches add
        /// to the list instead of wiping each other out.
        /// </summary>
        private bool m_outputsCleared;
        /// <summary>
        /// The project being built. It is created fresh in InitializeAndValidateOptions and
        /// optionally loaded from a file in ValidateSwitches. InitializeSwitches, the Get* methods
        /// and CreateFilter then fill it, and StartAuditor passes it to the controller.
        /// </summary>
        private LogProject m_project;

        #endregion

        #region Properties

        /// <summary>
        /// Returns summary text from command Console UI
        /// </summary>
        protected override string AppOptionsAsString
        {
            get { return string.Empty; }
        }

        protected override string ProductSupportForum
        {
            get
            {
                return "";
            }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Standard dispose pattern: Dispose(true) releases the controller, then finalization is
        /// suppressed for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Maps an OutputColumn back to the switch text that GetIncludedColumns accepts for it, the
        /// inverse of that method's switch. For example, OutputColumn.UserIdOrSid gives "userid".
        /// Any value not listed yields an empty string rather than an exception.
        /// </summary>
        public static string GetColumnNameSwitch(OutputColumn column)
        {
            string result;

            switch (column)
            {
                case OutputColumn.AffectedObjectName:
                    result = OBJECT_COLUMN_NAME;
                    break;
                case OutputColumn.AffectedObjectSchema:
                    result = SCHEMA_COLUMN_NAME;
                    break;
                case OutputColumn.BeginTime:
                    result = BEGINTIME_COLUMN_NAME;
                    break;
                case OutputColumn.Description:
                    result = DESCRIPTION_COLUMN_NAME;
                    break;
                case OutputColumn.TransactionDuration:
                    result = TRANSACTIONDURATION_COLUMN_NAME;
                    break;
                case OutputColumn.EndTime:
                    result = ENDTIME_COLUMN_NAME;
                    break;
                case OutputColumn.Lsn:
                    result = LSN_COLUMN_NAME;
                    break;
                case OutputColumn.Operation:
                    result = OPERATION_COLUMN_NAME;
                    break;
                case OutputColumn.PageId:
                    result = PAGEID_COLUMN_NAME;
                    break;
                case OutputColumn.ParentObjectName:
                    result = PARENT_OBJECT_COLUMN_NAME;
                    break;
                case OutputColumn.ParentObjectSchema:
                    result = PARENT_SCHEMA_COLUMN_NAME;
                    break;
                case OutputColumn.PreviousLsn:
                    result = PREVIOUSLSN_COLUMN_NAME;
                    break;
                case OutputColumn.SlotId:
                    result = SLOTID_COLUMN_NAME;
                    break;
                case OutputColumn.Spid:
                    result = SPID_COLUMN_NAME;
                    break;
                case OutputColumn.State:
                    result = STATE_COLUMN_NAME;
                    break;
                case OutputColumn.TransactionId:
                    result = TRANSACTIONID_COLUMN_NAME;
                    break;
                case OutputColumn.User:
                    result = USER_COLUMN_NAME;
                    break;
                case OutputColumn.UserIdOrSid:
                    result = USERID_COLUMN_NAME;
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Factory which creates appropriate arguments parser
        /// </summary>
        protected override CliSwitchCollection CreateSwitches()
        {
            // Keeps a typed reference to the collection it returns, so later methods can read the
            // log-specific switches without casting.
            m_cliSwitches = new LogSwitchCollection();

            return m_cliSwitches;
        }


        /// <remarks>
        /// Implements IDisposable Pattern to dispose properly
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // Releases managed objects only on explicit disposal. The controller is nulled after
            // disposing so a repeated call skips it, and the project reference is dropped.
            if (disposing)
            {
                if (m_auditorController != null)
                {
                    m_auditorController.Dispose();
                    m_auditorController = null;
                }

                m_project = null;
            }
        }

        /// <summary>
        /// Validat the given arguments
        /// </summary>
        protected override void InitializeAndValidateOptions(CliSwitchCollection switches)
        {
            // The cast succeeds only for a LogSwitchCollection, which is what CreateSwitches
            // returns. Any other collection type raises InvalidCastException here.
            var logSwitches = (LogSwitchCollection)switches;

            // A fresh project must exist before ValidateSwitches runs, because that method may
            // load a project file into it and sets NoHeader on it.
            m_project = new LogProject();

            // Order matters. Validation loads any project file first, InitializeSwitches then
            // overlays the switches on that file's session and creates the database, and the
            // verbose summary is printed last.
            ValidateSwitches(logSwitches);

            InitializeSwitches();

            OutputVerboseInfo(logSwitches);
        }

        /// <summary>
        /// Executes the cli process
        /// </summary>
        protected override int Process()
        {
            try
            {
                // Taken before any work, so the reported duration covers the server checks, source
                // gathering and the audit itself.
                var startTiming = DateTime.Now;

                if (m_cliSwitches.Timing.IsApplied)
                {
                    Logger.Info(CliStrings.VerboseTimingStarted, startTiming.ToString());
                    WriteLine(string.Format(CliStrings.VerboseTimingStarted, startTiming.ToString()));
                }

                // Server components are checked, and started if needed, against the database that
                // InitializeSwitches created, before anything reads the log.
                if (!CheckServerSideComponentsIsInstalled())
                {
                    LogConsoleHelper.ThrowCliException(1, CliStrings.ServerComponentsNotInstalledEx);
                }

                // Columns come first, then log sources, then backup data sources. GetLogSources
                // ends the run when it finds no log source, so a command naming only backup data
                // files still needs a log source. Backup entries are appended after the log
                // sources in m_project.Sources.
                GetIncludedColumns();

                GetLogSources();

                GetDataSources();

                // Elevation is judged from the database object, which already exists because
                // InitializeSwitches created it during validation.
                if (Utils.ElevationNeeded(m_project.Database))
                {
                    LogConsoleHelper.ThrowCliException(1, CliStrings.CliElevationNeeded);
                }
                
                // Activation is checked once the sources are known but before any export is
                // prepared. A failed check ends the run with the code chosen in CheckActivation.
                CheckActivation();

                // InitializeExporters turns each export switch into an output on the project. When
                // it reports false, the run fails with the same message used when no export switch
                // is given.
                if (!InitializeExporters())
                {
                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, CliStrings.ValidatingExportSwitches);
                }

                // Runs after InitializeExporters, so it tests the paths of outputs loaded from a
                // project file as well as those added from switches.
                CheckExportPaths();
                
                // Builds the filter and runs the audit. This is the step that reads the logs and
                // writes every output.
                StartAuditor();

                if (m_cliSwitches.Timing.IsApplied)
                {
                    var finishTiming = DateTime.Now;
                    Logger.Info(CliStrings.VerboseTimingFinished, finishTiming.ToString());
                    WriteLine(string.Format(CliStrings.VerboseTimingFinished, finishTiming.ToString()));
                    // Only whole seconds are reported: a run of 125.8 seconds is logged and
                    // printed as 125, because the cast truncates.
                    var duration = finishTiming - startTiming;
                    Logger.Info(CliStrings.VerboseTimingDuration, (int)duration.TotalSeconds);
                    WriteLine(string.Format(CliStrings.VerboseTimingDuration, (int)duration.TotalSeconds));
                }

                m_auditorController.Dispose();
                return 0;
            }
            catch (Exception ex)
            {
                // Every failure is logged first, whatever the mode.
                Logger.Exception(ex);

                // In GUI mode the error is shown in a dialog or passed to the crash handler, and
                // the method returns 1. In console mode the same exception object is rethrown to
                // the caller.
                if (Utils.GuiMode)
                {
                    if (ex is IOException)
                    {
                        // Only an IOException whose message mentions running out of space gets a
                        // dialog. Any other IOException is logged and still returns 1 without a
                        // message to the user.
                        if (ex.Message.Contains("not enough space"))
                        {
                            MetroMessage.Exception(null, ex);
                        }
                    }
                    else if (ex is UnauthorizedAccessException)
                    {
                        MetroMessage.Exception(null, ex);
                    }
                    else if (ex is EngineException)
                    {
                        MetroMessage.Exception(null, ex);
                    }
                    else
                    {
                        //
                        // Possible corruption -> no recovery
                        //

                        ErrorHandlingSupport.HandleCrash(null, ex, true, null);
                    }
                }
                else
                {
                    throw;
                }

                // Reached only in GUI mode, because the console path rethrows above.
                return 1;
            }
        }

        private void CheckActivation()
        {
            ActivationManager activationManager = null;

            try
            {
                // Creating the manager contacts the server named by the project's database. If it
                // throws, the message is printed and the exception is passed on as the inner cause
                // of a code 1 CliException with an empty text.
                activationManager = ApplicationFeatures.CreateActivationManager(
                    m_project.Database);
            }
            catch (Exception ex)
            {
                //
                // Ex when no RD installed, connection to SQL server not possible
                // or no suitable monitor found
                //
                WriteLine(ex.Message);
                LogConsoleHelper.ThrowCliException(1, string.Empty, ex);
            }

            // There are three outcomes. Under evaluation, the server name and remaining trial days
            // are printed and the run continues. Activated passes silently. Every other state is
            // logged and reported with EVALUATION_EXPIRED, code 101.
            if (activationManager.State == ActivationState.UnderEvaluation)
            {
                WriteLine(string.Format(CliStrings.UnderEvaluation, activationManager.ServerName, 
                    activationManager.TrialDaysLeft));
            }
            else if (activationManager.State != ActivationState.Activated)
            {
                Logger.Error(CliStrings.ExceptionEvaluationExpired);
                LogConsoleHelper.ThrowCliException(EVALUATION_EXPIRED,
                    CliStrings.ExceptionEvaluationExpired);
            }
        }

        private void CheckExportPaths()
        {
            // Only outputs that carry a file path are tested. IsValidFilename raises exit code 1
            // for a path the file system rejects outright.
            foreach (ExportType type in m_project.Outputs)
            {
                if (type is ExportTypeOutputPath)
                {
                    IsValidFilename(((ExportTypeOutputPath)type).OutputPath);
                }
            }
        }

        /// <summary>
        /// Used for the First and Last switches. The value must parse as a TimeSpan, such as
        /// "1:30:00" for ninety minutes, and must not be negative: "-0:10" fails the second test,
        /// while "0:00" passes both.
        /// </summary>
        private void CheckHoursSwitch(CliStringSwitch hoursSwitch)
        {
            TimeSpan result;

            if (!TimeSpan.TryParse(hoursSwitch.StringValue, out result))
            {
                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                    CliStrings.ValidatingSwitchHoursFormat, hoursSwitch.AppliedName));
                return;
            }

            if (result.TotalMilliseconds < 0)
            {
                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                    CliStrings.ValidatingSwitchPositiveFormat, hoursSwitch.AppliedName));
                return;
            }
        }

        /// <summary>
        /// Tests if intermediary files can be written at chosen location
        /// </summary>
        /// <param name="fileLocation"></param>
        private static bool CheckIntermediaryFilesLocation(string fileLocation)
        {
            try
            {
                // The caller appends a trailing backslash, so GetDirectoryName yields the folder
                // itself rather than its parent. A folder that does not exist gives false without
                // any write attempt.
                var directoryName = Path.GetDirectoryName(fileLocation);
                
                if (!Directory.Exists(directoryName))
                {
                    return false;
                }

                // Writability is proven by creating a randomly named file and deleting it again. A
                // random name avoids touching existing files. Any exception from the write or the
                // delete, such as a read-only folder, becomes false in the catch below.
                string tempFileName = Path.Combine(directoryName, Path.GetRandomFileName());

                File.AppendAllText(tempFileName, "Test");
                File.Delete(tempFileName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        private bool CheckServerSideComponentsIsInstalled()
        {
            try
            {
                // Returns true only when the installer reports the components present and running.
                // A false answer falls through to return false. An exception becomes exit code 1
                // with the server-components message and keeps the original as inner cause.
                if (SscInstaller.Instance.CheckAndStartSsc(m_project.Database))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogConsoleHelper.ThrowCliException(1, CliStrings.ServerComponentsERROR, ex);
            }

            return false;
        }

        private void CheckSwitchCombination(CliStringSwitch testSwitch,
            IEnumerable<CliSwitch> incompatibleSwitches)
        {
            // The message lists the names of every switch passed in, applied or not, joined with
            // ", ". For From checked against Last, First and Continuous, applying only Last still
            // names all three. The caller is responsible for calling this only when testSwitch
            // itself is applied.
            var combinationString = string.Empty;
            bool foundCombination = false, firstAppliedSwitch = true;

            foreach (SelsaRen.Common.Cli.CliSwitch cliSwitch in incompatibleSwitches)
            {
                if (cliSwitch.IsApplied)
                {
                    foundCombination = true;
                }

                // This flag only controls separators: no comma before the first name and one
                // before each later name, independent of which switches were applied.
                if (firstAppliedSwitch)
                {
                    firstAppliedSwitch = false;
                }
                else
                {
                    combinationString += ", ";
                }

                combinationString += cliSwitch.AppliedName;
            }

            if (foundCombination)
            {
                // A conflicting combination exits with code 4, while the other switch checks use
                // VALIDATION_ERROR.
                LogConsoleHelper.ThrowCliException(4, string.Format(
                    CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchInvalidCombination,
                    testSwitch.AppliedName, combinationString));
            }
        }

        private void CheckTableMappings()
        {
            // Reported only in verbose mode and only when the database has table mappings. Each
            // line gives the current table's full name together with its old and new id.
            if (m_project.Database.TableMappings.Count > 0 && m_cliSwitches.Verbose)
            {
                WriteVerboseLine(CliStrings.OldTableMappingsWarningMessage);
                WriteVerboseLine(CliStrings.OldTableMappingsFollowingInfo);

                foreach (Database.TableMapping t in m_project.Database.TableMappings)
                {
                    // FindTableNameById returns null when no table has the new id; string.Format
                    // renders that null as an empty name.
                    string NewTable = FindTableNameById(t.newTableId);
                    WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                        CliStrings.OldTableMappingsTableInfo, NewTable, t.oldTableId, t.newTableId));
                }

                WriteVerboseLine(string.Empty);
            }
        }

        private bool CleanUpServerLogs()
        {
            return true;
        }

        private void ClearOutputsIfNeeded()
        {
            if (!m_outputsCleared)
            {
                m_project.ClearOutputs();
                m_outputsCleared = true;
            }
        }

        private void CreateDatabase()
        {
            try
            {
                // The last argument is false when IgnoreCase is applied and true otherwise. Any
                // failure here, such as an unreachable server, becomes exit code 1 with the
                // cannot-connect message. Table mappings are reported only once the database
                // exists.
                m_project.Database = Utils.CreateDatabase(
                    m_project.Session, false, !m_cliSwitches.IgnoreCase.IsApplied);

                CheckTableMappings();
            }
            catch (Exception ex)
            {
                LogConsoleHelper.ThrowCliException(1, CliStrings.ExceptionCantConnectServer, ex);
            }
        }


        /// <summary>
        /// Called from StartAuditor after sources and exporters are set, so table, exclusion and
        /// field filters can resolve names against the database created in InitializeSwitches. Each
        /// applied switch overwrites the matching filter property. Switches not applied leave
        /// whatever the project file loaded, except the time ranges and tracking file, which are
        /// reset first.
        /// </summary>
        private void CreateFilter()
        {
            if (m_cliSwitches.TransactionStates.IsApplied)
            {
                m_project.LogFilter.StatesToPass = GetTransactionStatesFilter();
            }

            // Both time ranges and the tracking file are reset on every run, so a project file's
            // saved time range never survives. The switches below set them again.
            m_project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Everything;
            m_project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.Everything;
            m_project.TrackingFile = null;

            // A From value goes into both the begin-time and end-time lower bounds, and a To value
            // into both upper bounds. Each range type becomes Custom independently, so with only
            // From given, the end range type stays Everything.
            if (m_cliSwitches.From.IsApplied)
            {
                m_project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.Custom;
                m_project.LogFilter.BeginTimeRangeFrom = GetFilterTimeRange(true);
                m_project.LogFilter.EndTimeRangeFrom = GetFilterTimeRange(true);
            }

            if (m_cliSwitches.To.IsApplied)
            {
                m_project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.Custom;
                m_project.LogFilter.BeginTimeRangeTo = GetFilterTimeRange(false);
                m_project.LogFilter.EndTimeRangeTo = GetFilterTimeRange(false);
            }

            if (m_cliSwitches.Last.IsApplied)
            {
                // Last and First measure a span from the last or the first operation for both
                // ranges. ValidateSwitches forbids combining them with each other, with From, with
                // To or with Continuous, so at most one of these time blocks runs. TimeSpan.Parse
                // cannot fail here, because CheckHoursSwitch already accepted the same text.
                m_project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation;
                m_project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation;
                m_project.LogFilter.DeltaTimeSpan = TimeSpan.Parse(m_cliSwitches.Last.StringValue);
            }

            if (m_cliSwitches.First.IsApplied)
            {
                m_project.LogFilter.BeginTimeRangeType = AuditingFilter.TimeRange.TimeSpanFromFirstOperation;
                m_project.LogFilter.EndTimeRangeType = AuditingFilter.TimeRange.TimeSpanFromFirstOperation;
                m_project.LogFilter.DeltaTimeSpan = TimeSpan.Parse(m_cliSwitches.First.StringValue);
            }

            if (m_cliSwitches.Continuous.IsApplied)
            {
                // Continuous stores its value as the tracking file path. Validation makes it
                // exclusive with the four time switches.
                m_project.TrackingFile = new TrackingFile(m_cliSwitches.Continuous.StringValue);
            }

            if (m_cliSwitches.MinDuration.IsApplied)
            {
                // MinDuration is whole seconds converted to ticks: 5 gives 5 × 10,000,000 =
                // 50,000,000 ticks, a five-second minimum. ValidateSwitches already rejected
                // negative values.
                m_project.LogFilter.MinDurationToPass = new TimeSpan(m_cliSwitches.MinDuration.IntegerValue * TimeSpan.TicksPerSecond);
            }

            if (m_cliSwitches.Tables.IsApplied)
            {
                bool tableFilterAdded = false;

                int[] systemTablesIds;
                int[] userTablesIds;
                
                // Named tables are split into user and system ids. Unknown names go through
                // HandleError, so with IgnoreErrors set they are only reported and left out.
                GetTablesFilter(out userTablesIds, out systemTablesIds);

                m_project.LogFilter.UserTableIdsToPass = userTablesIds;
                m_project.LogFilter.SystemTableIdsToPass = systemTablesIds;

                bool hasSystemTableIds = m_project.LogFilter.SystemTableIdsToPass != null &&
                    m_project.LogFilter.SystemTableIdsToPass.Length != 0;

                tableFilterAdded = m_project.LogFilter.UserTableIdsToPass != null &&
                    m_project.LogFilter.UserTableIdsToPass.Length != 0;

                // Two conflicts end the run with code 1. One is naming a system table without
                // IncludeSystemTables. The other is naming a user table while ExcludeUserTables is
                // applied.
                if (hasSystemTableIds && !m_cliSwitches.IncludeSystemTables.IsApplied)
                {
                    LogConsoleHelper.ThrowCliException(1, 
                        CliStrings.ValidateSystemTablesNotInclude);
                }

                if (tableFilterAdded && m_cliSwitches.ExcludeUserTables.IsApplied)
                {
                    string sMsg = string.Format(CultureInfo.CurrentCulture,
                        CliStrings.ValidateUserTablesExclude,
                        m_cliSwitches.ExcludeUserTables.AppliedName);

                    LogConsoleHelper.ThrowCliException(1, sMsg);
                }
            }

            if (m_cliSwitches.ExcludeTables.IsApplied)
            {
                // Unknown names are handled as in the table filter: with IgnoreErrors they are
                // printed and omitted from the exclusion list, otherwise the run stops.
                m_project.LogFilter.TableIdsToExclude = GetExcludedTablesFilter();
            }

            if (m_cliSwitches.ExcludeDroppedTables.IsApplied)
            {
                // The switch value is inverted into the pass flag. A true ExcludeDroppedTables
                // makes PassUnknownTables false, and ExcludeDroppedUsers below works the same way
                // for users.
                m_project.LogFilter.PassUnknownTables = !m_cliSwitches.ExcludeDroppedTables.BooleanValue;
            }

            if (m_cliSwitches.Users.IsApplied)
            {
                m_project.LogFilter.UserNamesToPass = m_cliSwitches.Users.StringArray;
            }

            if (m_cliSwitches.SkipUsers.IsApplied)
            {
                m_project.LogFilter.UserNamesToExclude = m_cliSwitches.SkipUsers.StringArray;
            }

            if (m_cliSwitches.ExcludeDroppedUsers.IsApplied)
            {
                m_project.LogFilter.PassUnknownUsers = !m_cliSwitches.ExcludeDroppedUsers.BooleanValue;
            }

            if (m_cliSwitches.Operations.IsApplied)
            {
                // Both lists come from the same Operations switch. GetOperationsFilter sorts each
                // entry into the DML or the DDL list depending on which enum accepts its name.
                m_project.LogFilter.OperationTypesToPass = GetDmlOperationsFilter();
                m_project.LogFilter.DdlOperationTypesToPass = GetDdlOperationsFilter();
            }

            if (m_cliSwitches.Descriptions.IsApplied)
            {
                // The descriptions are copied into a new list and exposed through a read-only
                // wrapper, so the filter's collection is separate from the switch's array.
                m_project.LogFilter.DescriptionsToPass = new List<string>(
                        m_cliSwitches.Descriptions.StringArray).AsReadOnly();
            }

            if (m_cliSwitches.Spids.IsApplied)
            {
                m_project.LogFilter.SpidsToPass = GetSpidFilter();
            }

            if (m_cliSwitches.IncludeSystemTables.IsApplied)
            {
                Logger.Info(CliStrings.VerboseInfoIncludingSysTables);
                WriteVerboseLine(CliStrings.VerboseInfoIncludingSysTables);
                // IncludeSystemTables and ExcludeUserTables only ever move these flags in one
                // direction. When a switch is not applied, the project's value is kept.
                m_project.LogFilter.PassSystemTables = true;
            }

            if (m_cliSwitches.ExcludeUserTables.IsApplied)
            {
                m_project.LogFilter.PassUserTables = false;
            }

            if (m_cliSwitches.Fields.IsApplied)
            {
                // The switch array is copied before parsing so the parser works on its own array.
                // A null result means parsing failed: ParseError holds the reason, and it is
                // raised directly as a CliException with the validation code.
                var parser = new FieldFilterParser();
                var fieldFilter = new string[m_cliSwitches.Fields.StringArray.Length];

                m_cliSwitches.Fields.StringArray.CopyTo(fieldFilter, 0);

                m_project.LogFilter.FieldComparerItemsToPass =
                    parser.FieldFilterParse(fieldFilter, m_project.Database);

                if (m_project.LogFilter.FieldComparerItemsToPass == null)
                {
                    throw new CliException(CliSwitchCollection.VALIDATION_ERROR, parser.ParseError);
                }
            }
        }

        /// <summary>
        /// Returns false at once when no database exists. Otherwise it deletes any file at
        /// fileName, ignoring IO and access errors, and creates an empty file in its place with
        /// UTF-16 encoding. The result is true only if that creation succeeds.
        /// </summary>
        private static bool FindServerLogs(Database database, string fileName)
        {
            if (database == null)
            {
                return false;
            }

            try
            {
                File.Delete(fileName);
            }
            catch (IOException)
            {
                //
                // File might not exists -> no action required
                //
            }
            catch (UnauthorizedAccessException)
            {
                //
                // File might not exists -> no action required
                //
            }

            try
            {
                var sw = new StreamWriter(fileName, false, Encoding.Unicode);

                sw.Flush();
                sw.Close();

                return true;
            }
            catch (Exception)
            {
                //not needed to handle exception
            }
            return false;
        }

        private string FindTableNameById(int id)
        {
            // Linear scan over all tables: the first table with a matching id wins, and null means
            // no table has it.
            foreach (ITable table in m_project.Database.Tables)
            {
                if (table.Id == id)
                {
                    return table.FullName;
                }
            }

            return null;
        }

        private static string FormatNumber(int number)
        {
            return number.ToString(NUMBER_FORMAT, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Get the source databases as SourceProperties.
        /// The source databases can be specified as file names only with .BAK extension.
        /// </summary>
        private void GetDataSources()
        {
            // Patterns containing * or ? are expanded to every matching file name, each added as
            // its own selected backup source. A pattern that matches nothing adds nothing and
            // raises no error. Plain names are added as given, without checking that the file
            // exists.
            if (!m_cliSwitches.DbBackupFiles.IsApplied) return;

            foreach (string bf in m_cliSwitches.DbBackupFiles.StringArray)
            {
                if (bf.Contains("*") || bf.Contains("?"))
                {
                    string[] backupNames = Utils.GetFileNamesFromAsteriskString(bf);

                    if (backupNames != null && backupNames.Length > 0)
                    {
                        foreach (string bName in backupNames)
                        {
                            var bItem = new SelectedItem<SourceProperties>(true,
                                new SourceProperties(SourceType.DatabaseBackupDisk, bName));
                            m_project.Sources.Add(bItem);
                        }
                    }
                }
                else
                {
                    var bItem = new SelectedItem<SourceProperties>(true,
                        new SourceProperties(SourceType.DatabaseBackupDisk, bf));

                    m_project.Sources.Add(bItem);
                }
            }
        }

        private DdlOperationTypes[] GetDdlOperationsFilter()
        {
            // Passing true asks GetOperationsFilter for DDL values only; GetDmlOperationsFilter
            // below passes false for the DML ones.
            return GetOperationsFilter<DdlOperationTypes>(true);
        }

        private DmlOperationType[] GetDmlOperationsFilter()
        {
            return GetOperationsFilter<DmlOperationType>(false);
        }

        private int[] GetExcludedTablesFilter()
        {
            var tableNames = new List<int>();

            foreach (string tableName in m_cliSwitches.ExcludeTables.StringArray)
            {
                Table tableFromDb = LogConsoleHelper.GetTableFromDb(tableName, m_project.Database);

                if (tableFromDb != null)
                {
                    tableNames.Add(tableFromDb.Id);
                }
                else
                {
                    HandleError(new CliException(CliSwitchCollection.VALIDATION_ERROR,
                        string.Format(CliStrings.ErrorTableNotFoundInDb, tableName)));
                }
            }

            return tableNames.ToArray();
        }

        private IDatabaseInfo GetExportDatabase()
        {
          // Trusted authentication is used when the export trusted switch is applied or no export
          // user name is given. This mirrors how InitializeSwitches builds the source session from
          // the plain switches.
          return new CurrentSession(m_cliSwitches.ExportServer.StringValue,
                m_cliSwitches.ExportDatabase.StringValue,
                m_cliSwitches.ExportTrustedConnection.IsApplied ||
                !m_cliSwitches.ExportUsername.IsApplied,
                m_cliSwitches.ExportUsername.StringValue,
                m_cliSwitches.ExportPassword.StringValue);
        }

        private DateTime GetFilterTimeRange(bool from)
        {
            // Defaults to the widest bound, MinValue for From and MaxValue for To, and replaces it
            // only when the switch is applied. Parsing uses the current culture, like
            // ReadDateFromSwitch during validation, so a value accepted there parses the same way
            // here.
            DateTime result = from ? DateTime.MinValue : DateTime.MaxValue;
            
            CliStringSwitch dateSwitch = from ? m_cliSwitches.From : m_cliSwitches.To;

            if (dateSwitch.IsApplied)
            {
                result = DateTime.Parse(dateSwitch.StringValue, CultureInfo.CurrentCulture);
            }

            return result;
        }

        private void GetIncludedColumns()
        {
            // With no columns given, a project file keeps its stored column selection, while a run
            // without a project file resets the selection. When columns are given, the selection
            // is always reset first and then only the listed columns are included.
            if (m_cliSwitches.ExportColumns.IsApplied == false || 
                m_cliSwitches.ExportColumns.StringArray.Length == 0)
            {
                if (!m_cliSwitches.ProjectPath.IsApplied)
                {
                    m_project.SelectedColumns.Reset();
                }

                return;
            }

            m_project.SelectedColumns.Reset();

            foreach (string column in m_cliSwitches.ExportColumns.StringArray)
            {
                // Matching ignores case, so "LSN" selects OutputColumn.Lsn. An unknown name ends
                // the run with the validation code, the same check ValidateSwitches applies
                // earlier.
                switch (column.ToLowerInvariant())
                {
                    case OPERATION_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.Operation);
                        break;

                    case SCHEMA_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.AffectedObjectSchema);
                        break;

                    case OBJECT_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.AffectedObjectName);
                        break;

                    case PARENT_SCHEMA_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.ParentObjectSchema);
                        break;

                    case PARENT_OBJECT_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.ParentObjectName);
                        break;

                    case USER_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.User);
                        break;

                    case TRANSACTIONID_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.TransactionId);
                        break;

                    case BEGINTIME_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.BeginTime);
                        break;

                    case ENDTIME_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.EndTime);
                        break;

                    case DESCRIPTION_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.Description);
                        break;

                    case TRANSACTIONDURATION_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.TransactionDuration);
                        break;

                    case LSN_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.Lsn);
                        break;

                    case PAGEID_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.PageId);
                        break;

                    case SLOTID_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.SlotId);
                        break;

                    case PREVIOUSLSN_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.PreviousLsn);
                        break;

                    case SPID_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.Spid);
                        break;

                    case STATE_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.State);
                        break;

                    case USERID_COLUMN_NAME:
                        m_project.SelectedColumns.Include(OutputColumn.UserIdOrSid);
                        break;

                    default:
                        LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                            "Export column specified {0} is not valid.", column));
                        break;
                }
            }
        }

        private void GetLogSources()
        {
            var sources = new List<SourceProperties>();

            // With a project file, the stored sources are copied out and the project's list is
            // cleared, so they are re-added below together with any file switches. If the project
            // has no sources, or InitializeSwitches dropped them after a server or database
            // override, every online log of the session is used instead, replacing any OnlineFiles
            // switch value.
            if (m_cliSwitches.ProjectPath.IsApplied)
            {
                if (m_project.Sources != null && m_project.Sources.Count > 0)
                {
                    sources = new List<SourceProperties>(
                        LogCommon.ExtractSelectedItems(m_project.Sources));
                    m_project.Sources = null;
                }
                else
                {
                    m_onlineFiles = LogConsoleHelper.GetAllOnlineLogs(
                        m_project.Session);
                }
            }
            else if (!m_cliSwitches.BackupFiles.IsApplied &&
                !m_cliSwitches.DetachedFiles.IsApplied && !m_cliSwitches.OnlineFiles.IsApplied)
            {
                // If no source was specified, assume online log
                Logger.Info(CliStrings.VerboseInfoAssumingOnlineLog,
                    m_project.Session.DatabaseName);

                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseInfoAssumingOnlineLog, m_project.Session.DatabaseName));

                // Add all fn_dblog results if sources not informed
                m_onlineFiles = LogConsoleHelper.GetAllOnlineLogs(m_project.Session);
            }

            try
            {
                // Each non-empty list is converted with its own SourceType, online first, then
                // detached, then backup. A failure opening any of them becomes exit code 16 with
                // the underlying message.
                if (m_onlineFiles != null && m_onlineFiles.Length > 0)
                {
                    Logger.Info(CliStrings.VerboseOpeningLogs);
                    WriteVerboseLine(CliStrings.VerboseOpeningLogs);
                    sources.AddRange(Utils.CreateSources(m_onlineFiles, SourceType.LiveDatabaseCurrent));
                }

                if (m_detachedFiles != null && m_detachedFiles.Length > 0)
                {
                    Logger.Info(CliStrings.VerboseOpeningDetached);
                    WriteVerboseLine(CliStrings.VerboseOpeningDetached);
                    sources.AddRange(Utils.CreateSources(m_detachedFiles, SourceType.DetachedDatabaseFile));
                }

                if (m_backupFiles != null && m_backupFiles.Length > 0)
                {
                    Logger.Info(CliStrings.VerboseOpeningBackups);
                    WriteVerboseLine(CliStrings.VerboseOpeningBackups);
                    sources.AddRange(Utils.CreateSources(m_backupFiles, SourceType.DatabaseBackupDisk));
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                LogConsoleHelper.ThrowCliException(16, string.Format(
                    CliStrings.ErrorSomeSourcesNotAccessible, ex.Message));
            }

            // No source at all, for example a project whose sources were cleared and a database
            // with no online logs, ends the run. The message names the backup, detached and online
            // switches in long and short form.
            if (sources.Count == 0)
            {
                string message = string.Format(CultureInfo.CurrentCulture,
                    CliStrings.ValidationSources, m_cliSwitches.BackupFiles.FullName,
                    m_cliSwitches.BackupFiles.ShortName,
                    m_cliSwitches.DetachedFiles.FullName, m_cliSwitches.DetachedFiles.ShortName,
                    m_cliSwitches.OnlineFiles.FullName, m_cliSwitches.OnlineFiles.ShortName);

                LogConsoleHelper.ThrowCliException(1, message);
            }

            foreach (SourceProperties source in sources)
            {
                var item = new SelectedItem<SourceProperties>(true, source);

                // Sources may have been set to null by InitializeSwitches when the server or
                // database was overridden, or above after the project's sources were copied.
                if (m_project.Sources == null)
                {
                    m_project.Sources = new List<SelectedItem<SourceProperties>>();
                }

                m_project.Sources.Add(item);
            }
        }

        /// <summary>
        /// Called twice for the same switch, once per enum type. Each entry is tried as a
        /// DmlOperationType first and as a DdlOperationTypes only when that fails, and is kept only
        /// when it matches the requested kind. For "dmlall, ddlall", the DML call returns just All
        /// and the DDL call just AllOperation. A name neither enum knows ends the run. Returns null
        /// when the switch is not applied.
        /// </summary>
        private TOperationType[] GetOperationsFilter<TOperationType>(bool getDdlOperations)
        {
            if (!m_cliSwitches.Operations.IsApplied)
            {
                return null;
            }

            var list = new List<TOperationType>();

            foreach (string operationType in m_cliSwitches.Operations.StringArray)
            {
                // The keywords DMLALL and DDLALL, in any case, map to the All and AllOperation
                // members. Each is taken only by the matching call, and the third branch keeps the
                // other call from parsing it as a name.
                if (operationType.ToUpperInvariant() == "DMLALL" && !getDdlOperations)
                {
                    object enumValue = Enum.Parse(typeof(DmlOperationType), "All", true);
                    list.Add((TOperationType)enumValue);
                }
                else if (operationType.ToUpperInvariant() == "DDLALL" & getDdlOperations)
                {
                    object enumValue = Enum.Parse(typeof(DdlOperationTypes), "AllOperation", true);
                    list.Add((TOperationType)enumValue);
                }
                else if (operationType.ToUpperInvariant() != "DMLALL" &&
                    operationType.ToUpperInvariant() != "DDLALL")
                {
                    bool notDmlOperation = false;

                    try
                    {
                        object enumValue = Enum.Parse(typeof(DmlOperationType),
                            operationType.ToLowerInvariant().Trim(), true);
                        
                        // Repeated names are skipped through Contains, so naming an operation
                        // twice yields one entry.
                        if (!getDdlOperations && !list.Contains((TOperationType)enumValue))
                        {
                            list.Add((TOperationType)enumValue);
                        }
                    }
                    catch (ArgumentException)
                    {
                        notDmlOperation = true;
                    }

                    // A name that parsed as DML is never tried as DDL. In the DDL call it is
                    // simply skipped, so a DML name never causes an error there.
                    if (notDmlOperation)
                    {
                        try
                        {
                            object enumValue = Enum.Parse(typeof(DdlOperationTypes),
                                operationType.ToLowerInvariant().Trim(), true);
                            
                            if (getDdlOperations && !list.Contains((TOperationType)enumValue))
                            {
                                list.Add((TOperationType)enumValue);
                            }
                        }
                        catch (ArgumentException)
                        {
                            LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                                CliStrings.ExceptionUnknownOperationType, operationType));
                        }
                    }
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Only a non-blank value counts. The trimmed path goes to FindServerLogs, whose result is
        /// returned; otherwise the result is false.
        /// </summary>
        private bool GetServerLogs()
        {
            if (m_cliSwitches.GetServerLogs.IsApplied && 
                !string.IsNullOrEmpty(m_cliSwitches.GetServerLogs.StringValue.Trim()))
            {
                return
                    FindServerLogs(m_project.Database, m_cliSwitches.GetServerLogs.StringValue.Trim());
            }

            return false;
        }

        /// <summary>
        /// Each entry must parse as a 16-bit number in the current culture, so "52" passes, while
        /// "70000" or "abc" ends the run with a message naming the switch. An empty switch value
        /// gives null rather than an empty array.
        /// </summary>
        private short[] GetSpidFilter()
        {
            var list = new List<short>();

            foreach (string spid in m_cliSwitches.Spids.StringArray)
            {
                try
                {
                    var val = short.Parse(spid, CultureInfo.CurrentCulture);
                    list.Add(val);
                }
                catch (Exception)
                {
                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                        CliStrings.ValidatingSwitchNumber, m_cliSwitches.Spids.AppliedName));
                }
            }

            if (list.Count == 0)
            {
                return null;
            }

            return list.ToArray();
        }

        /// <summary>
        /// Each found table's id goes to the system or the user list according to IsSystemTable.
        /// Names not found go through HandleError. On normal completion both outputs are arrays,
        /// possibly empty.
        /// </summary>
        private void GetTablesFilter(out int[] userTables, out int[] systemTables)
        {
            var userTableList = new List<int>();
            var systemTableList = new List<int>();

            systemTables = null;
            userTables = null;

            foreach (string tableName in m_cliSwitches.Tables.StringArray)
            {
                Table tableFromDb = LogConsoleHelper.GetTableFromDb(tableName, m_project.Database);

                if (tableFromDb != null)
                {
                    if (tableFromDb.IsSystemTable)
                    {
                        systemTableList.Add(tableFromDb.Id);
                    }
                    else
                    {
                        userTableList.Add(tableFromDb.Id);
                    }
                }
                else
                {
                    HandleError(new CliException(CliSwitchCollection.VALIDATION_ERROR,
                        string.Format(CliStrings.ErrorTableNotFoundInDb, tableName)));
                }
            }

            systemTables = systemTableList.ToArray();
            userTables = userTableList.ToArray();
        }

        /// <summary>
        /// Matching trims and ignores case, so " commit " selects Commit, and any other word ends
        /// the run with code 1. An empty list of values falls back to all four states.
        /// </summary>
        private TransactionState[] GetTransactionStatesFilter()
        {
            List<TransactionState> list = new List<TransactionState>();
            foreach (string state in m_cliSwitches.TransactionStates.StringArray)
            {
                if (state.ToUpperInvariant().Trim() == "BEGIN")
                {
                    list.Add(TransactionState.Begin);
                }
                else if (state.ToUpperInvariant().Trim() == "COMMIT")
                {
                    list.Add(TransactionState.Commit);
                }
                else if (state.ToUpperInvariant().Trim() == "ROLLBACK")
                {
                    list.Add(TransactionState.Rollback);
                } 
                else if (state.ToUpperInvariant().Trim() == "UNKNOWN")
                {
                    list.Add(TransactionState.Unknown);
                } 
                else
                {
                    LogConsoleHelper.ThrowCliException(1,
                        string.Format(
                        CliStrings.ExceptionUnknownTransactionState, state));
                }
            }

            if (list.Count == 0)
            {
                list.Add(TransactionState.Commit);
                list.Add(TransactionState.Rollback);
                list.Add(TransactionState.Begin);
                list.Add(TransactionState.Unknown);

                return list.ToArray();
            }
            else
            {
                return list.ToArray();
            }
        }

        private void HandleError(Exception ex)
        {
            // An error is downgraded to a log entry and a console line only when IgnoreErrors is
            // both applied and true. Otherwise the given exception is thrown to the caller, which
            // stops the table filters.
            if (m_cliSwitches.IgnoreErrors.IsApplied && m_cliSwitches.IgnoreErrors.BooleanValue)
            {
                Logger.Info(ex.Message);
                WriteLine(ex.Message);
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each file switch with a non-blank value adds one export of its type, using the trimmed
        /// path. The first export added clears outputs loaded from a project file through
        /// ClearOutputsIfNeeded, so command-line exports replace the project's outputs rather than
        /// joining them.
        /// </summary>
        private bool InitializeExporters()
        {
            if (m_cliSwitches.UndoFile.IsApplied && 
                !string.IsNullOrEmpty(m_cliSwitches.UndoFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();
                Logger.Info(CliStrings.VerboseExportingUndo, m_cliSwitches.UndoFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingUndo, m_cliSwitches.UndoFile.StringValue));
                m_project.AddOutput(
                    new ExportTypeUndo(m_cliSwitches.UndoFile.StringValue.Trim()));
            }

            if (m_cliSwitches.RedoFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.RedoFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingRedo, m_cliSwitches.RedoFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingRedo, m_cliSwitches.RedoFile.StringValue));

                m_project.AddOutput(
                    new ExportTypeRedo(m_cliSwitches.RedoFile.StringValue.Trim()));
            }

            if (m_cliSwitches.CsvFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.CsvFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingCSV, m_cliSwitches.CsvFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingCSV, m_cliSwitches.CsvFile.StringValue));
                
                m_project.AddOutput(
                    new ExportTypeCsv(m_cliSwitches.CsvFile.StringValue.Trim()));
            }

            if (m_cliSwitches.SqlFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.SqlFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingSQL, m_cliSwitches.SqlFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingSQL, m_cliSwitches.SqlFile.StringValue));
                
                m_project.AddOutput(
                    new ExportTypeSql(m_cliSwitches.SqlFile.StringValue.Trim()));
            }

            if (m_cliSwitches.XmlFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.XmlFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();
                Logger.Info(CliStrings.VerboseExportingXML, m_cliSwitches.XmlFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingXML, m_cliSwitches.XmlFile.StringValue));

                m_project.AddOutput(
                    new ExportTypeXml(m_cliSwitches.XmlFile.StringValue.Trim()));
            }

            if (m_cliSwitches.HtmlFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.HtmlFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();
                Logger.Info(CliStrings.VerboseExportingHtml, m_cliSwitches.HtmlFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingHtml, m_cliSwitches.HtmlFile.StringValue));
                
                m_project.AddOutput(
                    new ExportTypeHtml(m_cliSwitches.HtmlFile.StringValue.Trim()));
            }

            if (m_cliSwitches.BaXmlFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.BaXmlFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingBaXml,
                    m_cliSwitches.BaXmlFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingBaXml, m_cliSwitches.BaXmlFile.StringValue));

                m_project.AddOutput(new ExportTypeBeforeAfterXml(m_cliSwitches.BaXmlFile.StringValue.Trim()));
            }

            if (m_cliSwitches.BaHtmlFile.IsApplied &&
                !string.IsNullOrEmpty(m_cliSwitches.BaHtmlFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingBaHtml,
                    m_cliSwitches.BaHtmlFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingBaHtml, m_cliSwitches.BaHtmlFile.StringValue));

                m_project.AddOutput(new ExportTypeBeforeAfterHtml(m_cliSwitches.BaHtmlFile.StringValue.Trim()));
            }

            if (m_cliSwitches.BaSqlFile.IsApplied && 
                !string.IsNullOrEmpty(m_cliSwitches.BaSqlFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingBaSql, m_cliSwitches.BaSqlFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingBaSql, m_cliSwitches.BaSqlFile.StringValue));

                m_project.AddOutput(new ExportTypeBeforeAfterSql(
                    m_cliSwitches.BaSqlFile.StringValue.Trim()));
            }

            if (m_cliSwitches.BaSqlBulkFile.IsApplied && 
                !string.IsNullOrEmpty(m_cliSwitches.BaSqlBulkFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingBaSqlBulk,
                    m_cliSwitches.BaSqlBulkFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingBaSqlBulk, m_cliSwitches.BaSqlBulkFile.StringValue));

                m_project.AddOutput(new ExportTypeBeforeAfterSqlBulk(
                    m_cliSwitches.BaSqlBulkFile.StringValue.Trim()));
            }

            if (m_cliSwitches.BulkFile.IsApplied && !string.IsNullOrEmpty(m_cliSwitches.BulkFile.StringValue.Trim()))
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingBulk, m_cliSwitches.BulkFile.StringValue);
                WriteVerboseLine(string.Format(CultureInfo.CurrentCulture,
                    CliStrings.VerboseExportingBulk, m_cliSwitches.BulkFile.StringValue));
                
                m_project.AddOutput(
                    new ExportTypeBulk(m_cliSwitches.BulkFile.StringValue.Trim()));
            }

            // Database exports need no path. Both use the connection built by GetExportDatabase
            // and are logged with the export database and server names.
            if (m_cliSwitches.ExportToDatabase.IsApplied)
            {
                ClearOutputsIfNeeded();
                Logger.Info(CliStrings.VerboseExportingToDatabase,
                    m_cliSwitches.ExportDatabase.StringValue,
                    m_cliSwitches.ExportServer.StringValue);
                
                WriteVerboseLine(string.Format(
                    CultureInfo.CurrentCulture, CliStrings.VerboseExportingToDatabase,
                    m_cliSwitches.ExportDatabase.StringValue, m_cliSwitches.ExportServer.StringValue));

                m_project.AddOutput(new ExportTypeDatabase(GetExportDatabase()));
            }
            
            if (m_cliSwitches.ExportBaToDatabase.IsApplied)
            {
                ClearOutputsIfNeeded();

                Logger.Info(CliStrings.VerboseExportingBaToDatabase,
                    m_cliSwitches.ExportDatabase.StringValue,
                    m_cliSwitches.ExportServer.StringValue);
                
                WriteVerboseLine(string.Format(
                    CultureInfo.CurrentCulture, CliStrings.VerboseExportingBaToDatabase,
                    m_cliSwitches.ExportDatabase.StringValue, m_cliSwitches.ExportServer.StringValue));

                m_project.AddOutput(new ExportTypeBeforeAfterDatabase(GetExportDatabase()));
            }

            // Succeeds when at least one output exists. Because || short-circuits, GetServerLogs
            // runs, and creates its file, only when no output was added.
            return m_project.Outputs.Count > 0 || GetServerLogs() || CleanUpServerLogs();
        }

        private void InitializeSwitches()
        {
            string database = m_cliSwitches.Database.StringValue;

            if (m_cliSwitches.IntermediaryFilesLocation.IsApplied)
            {
                string ifLocation = m_cliSwitches.IntermediaryFilesLocation.StringValue;
                
                // A trailing backslash makes GetDirectoryName return the folder itself. "C:\temp"
                // becomes "C:\temp\", whose directory name is "C:\temp"; without it the result
                // would be "C:\", and both the write test and the setting would target the parent.
                if (!ifLocation.EndsWith(@"\", StringComparison.Ordinal))
                {
                    ifLocation += @"\";
                }

                if (!CheckIntermediaryFilesLocation(ifLocation))
                {
                    string message = string.Format(CultureInfo.CurrentCulture,
                        CliStrings.ValidatingSwitchIfl, m_cliSwitches.IntermediaryFilesLocation.StringValue);

                    throw new CliException(CliSwitchCollection.VALIDATION_ERROR, message);
                }

                // Applied globally through ApplicationOptions, and only after the write test
                // passed.
                ApplicationOptions.Instance.IntermediaryDir = Path.GetDirectoryName(ifLocation);
            }

            m_project.AppendOutput = m_cliSwitches.Append.IsApplied;

            // Without a project file, the session comes from the switches alone. It is trusted
            // when the trusted switch is applied or no user name is given.
            if (!m_cliSwitches.ProjectPath.IsApplied)
            {
                m_project.Session = new CurrentSession(m_cliSwitches.Server.StringValue,
                    database, m_cliSwitches.TrustedConnection.IsApplied || !m_cliSwitches.Username.IsApplied,
                    m_cliSwitches.Username.StringValue, m_cliSwitches.Password.StringValue);
            }
            else
            {
                if (m_project.Session == null)
                {
                    m_project.Session = new CurrentSession();
                }

                // With a project file, each applied switch overrides the stored value. The trusted
                // flag starts from the project, a user name turns it off, and the trusted switch
                // turns it on and wins when both are given: a trusted project plus a user name
                // gives false, and adding the trusted switch gives true again.
                string server = m_cliSwitches.Server.IsApplied ?
                    m_cliSwitches.Server.StringValue : m_project.Session.ServerName;

                string databaseName = m_cliSwitches.Database.IsApplied ?
                    m_cliSwitches.Database.StringValue : m_project.Session.DatabaseName;

                bool trustedConnection = m_project.Session.TrustedConnection;
                
                trustedConnection = m_cliSwitches.Username.IsApplied ?
                    false : trustedConnection;

                trustedConnection = m_cliSwitches.TrustedConnection.IsApplied ?
                    true : trustedConnection;

                string login = m_project.Session.Login;

                login = m_cliSwitches.Username.IsApplied ?
                    m_cliSwitches.Username.StringValue : login;

                string password = m_cliSwitches.Password.IsApplied ?
                    m_cliSwitches.Password.StringValue : m_project.Session.Password;

                m_project.Session = new CurrentSession(server, databaseName,
                     trustedConnection, login, password);

                // Changing the server or database drops the stored sources. GetLogSources then
                // creates a new list and falls back to the session's online logs.
                if (m_cliSwitches.Server.IsApplied || m_cliSwitches.Database.IsApplied)
                {
                    m_project.Sources = null;
                }
            }

            m_project.ExportUnchangedFields = m_cliSwitches.ExportUnchangedFields.IsApplied;

            // Only a positive split count is applied. Zero, a negative value or a missing switch
            // keeps the project's value.
            if (m_cliSwitches.ExportSplitOutput.IsApplied && m_cliSwitches.ExportSplitOutput.IntegerValue > 0)
            {
                m_project.OperationsPerFile = (ulong) m_cliSwitches.ExportSplitOutput.IntegerValue;
            }

            // Never when the historic reconstruction switch is applied and All otherwise,
            // replacing any project value either way.
            m_project.ReconstructionLevel = m_cliSwitches.NoHistoricReconstruction.IsApplied ?
                LogReconstructionLevel.Never : LogReconstructionLevel.All;

            // Copied here, before CreateDatabase, and read later by GetLogSources.
            m_backupFiles = m_cliSwitches.BackupFiles.StringArray;
            m_detachedFiles = m_cliSwitches.DetachedFiles.StringArray;
            m_onlineFiles = m_cliSwitches.OnlineFiles.StringArray;

            // Must come last, because it connects with the session built above.
            CreateDatabase();
        }

        private static bool IsValidFilename(string fileName)
        {
            bool valid = false;

            try
            {
                // FileInfo's constructor throws for malformed paths, for example ones with invalid
                // characters, and that becomes exit code 1 with the path and reason. It does not
                // require the file to exist.
                var fileInfo = new FileInfo(fileName);

                if (fileInfo != null)
                {
                    valid = true;
                }
            }
            catch (Exception ex)
            {
                LogConsoleHelper.ThrowCliException(1, string.Format(
                    CliStrings.PathContainsError, fileName, ex.Message));
            }

            return valid;
        }

        private void OutputVerboseInfo(LogSwitchCollection logSwitches)
        {
            // Describes connection defaults in verbose mode only, and only when no project file
            // supplies them: no server switch given, a trusted connection, or Windows
            // authentication because no user name was given.
            if (!logSwitches.Verbose)
            {
                return;
            }

            if (!logSwitches.ProjectPath.IsApplied && !logSwitches.Server.IsApplied)
            {
                WriteVerboseLine(CliStrings.VerboseInitServer);
            }

            if (!logSwitches.ProjectPath.IsApplied && logSwitches.TrustedConnection.IsApplied)
            {
                WriteVerboseLine(CliStrings.VerboseTrustedConnectionUsed);
            }
            else if (!logSwitches.ProjectPath.IsApplied && !logSwitches.Username.IsApplied)
            {
                WriteVerboseLine(CliStrings.VerboseInitWinAuth);
            }
        }

        private void ProgressUpdateCallback(string text, int progress)
        {
            // A negative progress means a text-only message: ("Reading", 40) prints "Reading 40"
            // and ("Done", -1) prints "Done".
            if (progress >= 0)
            {
                WriteVerboseLine(string.Format("{0} {1}", text, progress));
            }
            else
            {
                WriteVerboseLine(string.Format("{0}", text));
            }
        }

        private DateTime ReadDateFromSwitch(CliStringSwitch dateSwitch)
        {
            try
            {
                // Parses with the current culture, like GetFilterTimeRange, so validation and
                // filter building read the same value. A FormatException becomes a validation
                // error naming the switch.
                return DateTime.Parse(dateSwitch.StringValue, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                    CliStrings.ValidatingSwitchTimeFormat, dateSwitch.AppliedName));
                return DateTime.Now;
            }
        }
        
        private void StartAuditor()
        {
            // The filter is built just before processing, so it sees the final database and
            // switches. The progress handler is attached before Process, so verbose progress lines
            // appear while the audit runs.
            CreateFilter();

            m_auditorController.ProgressUpdate += ProgressUpdateCallback;

            m_auditorController.Process(m_project);

            string resultText = CliStrings.AuditingFinished;

            if (m_auditorController.AuditingStatistics != null)
            {
                // Passed counts DDL plus DML operations, while analyzed also adds DML found within
                // DDL. With 10 DDL and 90 DML passed, and 40, 500 and 60 analyzed, the line reads
                // 100 of 600.
                string passed = FormatNumber(
                    m_auditorController.AuditingStatistics.m_ddlOperationsPassed +
                    m_auditorController.AuditingStatistics.m_dmlOperationsPassed);

                string analyzed = FormatNumber(
                    m_auditorController.AuditingStatistics.m_ddlOperationsAnalyzed +
                    m_auditorController.AuditingStatistics.m_dmlOperationsAnalyzed +
                    m_auditorController.AuditingStatistics.m_dmlInDdlAnalyzed);
                
                resultText += string.Format(CliStrings.VerboseMatching, passed, analyzed);
            }
            else
            {
                // Without statistics, both numbers are shown as 0.
                resultText += string.Format(CliStrings.VerboseMatching,
                    FormatNumber(0), FormatNumber(0));
            }

            WriteVerboseLine(resultText);
        }

        private void ValidateSwitches(LogSwitchCollection logSwitches)
        {
            #region Validate username and password switch

            // The condition reduces to: no trusted switch, a user name given and no password. A
            // password without a user name passes this check. A user name alone stops the run,
            // while a user name with a password, or the trusted switch, lets it continue.
            if (!logSwitches.TrustedConnection.IsApplied &&
                logSwitches.Username.IsApplied != logSwitches.Password.IsApplied &&
                !logSwitches.Password.IsApplied)
            {
                string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchXor,
                    logSwitches.Username.FullName, logSwitches.Username.ShortName,
                    logSwitches.Password.FullName, logSwitches.Password.ShortName);

                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
            }

            #endregion

            #region Validate switches for exporting to db

            // Either a database switch or a project file must name the source database.
            if (logSwitches.Database.IsApplied == false && logSwitches.ProjectPath.IsApplied == false)
            {
                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, CliStrings.ValidatingMissingDatabase);
            }

            // Database exports repeat the credential rule for the export connection, need an
            // export database unless a project file is used, and reject NoHeader and Append. Each
            // error message names both database export switches.
            if (logSwitches.ExportBaToDatabase.IsApplied || logSwitches.ExportToDatabase.IsApplied)
            {
                if (!logSwitches.ExportTrustedConnection.IsApplied &&
                    logSwitches.ExportUsername.IsApplied !=
                    logSwitches.ExportPassword.IsApplied && !logSwitches.ExportPassword.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchXor,
                        logSwitches.ExportUsername.FullName, logSwitches.ExportUsername.ShortName,
                        logSwitches.ExportPassword.FullName, logSwitches.ExportPassword.ShortName);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }

                if (!logSwitches.ExportDatabase.IsApplied && !logSwitches.ProjectPath.IsApplied)
                {
                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, CliStrings.ValidatingMissingDatabaseExport);
                }

                if (logSwitches.NoHeader.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchOr2,
                        logSwitches.NoHeader.FullName, logSwitches.NoHeader.ShortName,
                        logSwitches.ExportDatabase.FullName, logSwitches.ExportDatabase.ShortName,
                        logSwitches.ExportBaToDatabase.FullName, logSwitches.ExportBaToDatabase.ShortName);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }

                if (logSwitches.Append.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchOr2,
                        logSwitches.Append.FullName, logSwitches.Append.ShortName,
                        logSwitches.ExportDatabase.FullName, logSwitches.ExportDatabase.ShortName,
                        logSwitches.ExportBaToDatabase.FullName, logSwitches.ExportBaToDatabase.ShortName);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }
            }

            #endregion

            #region Validate xml output switch combination

            // XML outputs, plain or before-after, reject NoHeader and Append. The message names
            // the plain XML switch even when only the before-after one was used.
            if (logSwitches.XmlFile.IsApplied || logSwitches.BaXmlFile.IsApplied)
            {
                if (logSwitches.NoHeader.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchOr,
                        logSwitches.NoHeader.FullName, logSwitches.NoHeader.ShortName,
                        logSwitches.XmlFile.FullName, logSwitches.XmlFile.ShortName);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }

                if (logSwitches.Append.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchOr,
                        logSwitches.Append.FullName, logSwitches.Append.ShortName,
                        logSwitches.XmlFile.FullName, logSwitches.XmlFile.ShortName);
                    
                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }
            }

            // NoHeader is recorded only when no XML output is requested. HTML outputs reject
            // NoHeader in the checks below.
            if (logSwitches.NoHeader.IsApplied && !logSwitches.XmlFile.IsApplied &&
                !logSwitches.BaXmlFile.IsApplied)
            {
                m_project.NoHeader = true;
            }

            #endregion

            #region Validate html output switch combination

            if (logSwitches.HtmlFile.IsApplied || logSwitches.BaHtmlFile.IsApplied)
            {
                if (logSwitches.NoHeader.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchOr,
                        logSwitches.NoHeader.FullName, logSwitches.NoHeader.ShortName,
                        logSwitches.HtmlFile.FullName, logSwitches.HtmlFile.ShortName);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }

                if (logSwitches.Append.IsApplied)
                {
                    string fmt = string.Format(CultureInfo.CurrentCulture, CliStrings.ValidatingSwitchOr,
                        logSwitches.Append.FullName, logSwitches.Append.ShortName,
                        logSwitches.HtmlFile.FullName, logSwitches.HtmlFile.ShortName);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, fmt);
                }
            }

            #endregion

            #region Validate From and To dates' switch combination

            // Both start at the widest bounds, so the range test below can only fail when a given
            // date reaches the other bound, normally when both From and To are given.
            var fromDate = DateTime.MinValue;
            var toDate = DateTime.MaxValue;

            if (logSwitches.From.IsApplied)
            {
                // From and To may combine with each other, but neither may combine with First,
                // Last or Continuous, and those three exclude one another. First and Last must
                // also hold a non-negative TimeSpan.
                CheckSwitchCombination(logSwitches.From,
                    new CliSwitch[]
                    {
                        logSwitches.Last, logSwitches.First,
                        logSwitches.Continuous
                    });

                fromDate = ReadDateFromSwitch(logSwitches.From);
            }

            if (logSwitches.To.IsApplied)
            {
                CheckSwitchCombination(logSwitches.To,
                    new CliSwitch[]
                    {
                        logSwitches.Last, logSwitches.First,
                        logSwitches.Continuous
                    });

                toDate = ReadDateFromSwitch(logSwitches.To);
            }

            if (logSwitches.First.IsApplied)
            {
                CheckSwitchCombination(logSwitches.First,
                    new CliSwitch[]
                    {
                        logSwitches.From, logSwitches.To,
                        logSwitches.Last, logSwitches.Continuous
                    });

                CheckHoursSwitch(logSwitches.First);
            }

            if (logSwitches.Last.IsApplied)
            {
                CheckSwitchCombination(logSwitches.Last,
                    new CliSwitch[]
                    {
                        logSwitches.From, logSwitches.To, 
                        logSwitches.First, logSwitches.Continuous
                    });

                CheckHoursSwitch(logSwitches.Last);
            }

            if (logSwitches.Continuous.IsApplied)
            {
                CheckSwitchCombination(logSwitches.Continuous,
                    new CliSwitch[]
                    {
                        logSwitches.From, logSwitches.To,
                        logSwitches.First, logSwitches.Last
                    });
            }

            // An empty or reversed window is rejected. Equal From and To times also fail, because
            // the test uses >=.
            if (fromDate >= toDate)
            {
                string message = string.Format(CultureInfo.CurrentCulture,
                    CliStrings.ValidatingSwitchTimeRange, logSwitches.From.AppliedName, logSwitches.From.StringValue,
                    logSwitches.To.AppliedName, logSwitches.To.StringValue);

                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, message);
            }

            #endregion

            // A negative minimum duration is rejected. Zero is allowed.
            if (logSwitches.MinDuration.IsApplied && logSwitches.MinDuration.IntegerValue < 0)
            {
                string message = string.Format(CultureInfo.CurrentCulture,
                    CliStrings.ValidatingSwitchMinDuration,
                    logSwitches.MinDuration.AppliedName, logSwitches.MinDuration.IntegerValue);

                LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, message);
            }

            var validateExportLocations = true;

            if (m_cliSwitches.ProjectPath.IsApplied)
            {
                // Loading the project here, during validation, gives InitializeSwitches its stored
                // session, sources and outputs. A project with any output other than the grid
                // skips the check that some export switch is given, since its own outputs will be
                // used.
                if (m_project.LoadFromFile(m_cliSwitches.ProjectPath.StringValue) == false)
                {
                    string message = string.Format(CultureInfo.CurrentCulture,
                        CliStrings.ErrorProjectFileNotExist,
                        m_cliSwitches.ProjectPath.StringValue);

                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, message);
                }

                int outputCounter = 0;

                foreach (ExportType type in m_project.Outputs)
                {
                    if (!(type is ExportTypeGrid))
                    {
                        outputCounter++;
                    }
                }

                if (outputCounter > 0)
                {
                    validateExportLocations = false;
                }
            }

            // Server log switches also lift the export requirement.
            if (logSwitches.CleanUpServerLogs.IsApplied || logSwitches.GetServerLogs.IsApplied)
            {
                validateExportLocations = false;
            }

            #region Validate these if project file isn't used.

            if (validateExportLocations)
            {
                if (logSwitches.BulkFile.IsApplied == false &&
                    logSwitches.SqlFile.IsApplied == false &&
                    logSwitches.XmlFile.IsApplied == false &&
                    logSwitches.HtmlFile.IsApplied == false &&
                    logSwitches.CsvFile.IsApplied == false &&
                    logSwitches.UndoFile.IsApplied == false &&
                    logSwitches.RedoFile.IsApplied == false &&
                    logSwitches.BaXmlFile.IsApplied == false &&
                    logSwitches.BaHtmlFile.IsApplied == false &&
                    logSwitches.BaSqlFile.IsApplied == false &&
                    logSwitches.BaSqlBulkFile.IsApplied == false &&
                    logSwitches.ExportToDatabase.IsApplied == false &&
                    logSwitches.ExportBaToDatabase.IsApplied == false)
                {
                    LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, CliStrings.ValidatingExportSwitches);
                }
            }

            #endregion

            // Column names are checked here, before any connection is made, against the same names
            // GetIncludedColumns maps later. ExportColumns is read without an IsApplied test, so
            // its StringArray must not be null.
            if(logSwitches.ExportColumns.StringArray.Length > 0)
            {
                foreach (string column in logSwitches.ExportColumns.StringArray)
                {
                    switch (column.ToLowerInvariant())
                    {
                        case OPERATION_COLUMN_NAME:
                        case SCHEMA_COLUMN_NAME:
                        case OBJECT_COLUMN_NAME:
                        case PARENT_SCHEMA_COLUMN_NAME:
                        case PARENT_OBJECT_COLUMN_NAME:
                        case USER_COLUMN_NAME:
                        case TRANSACTIONID_COLUMN_NAME:
                        case BEGINTIME_COLUMN_NAME:
                        case ENDTIME_COLUMN_NAME:
                        case DESCRIPTION_COLUMN_NAME:
                        case TRANSACTIONDURATION_COLUMN_NAME:
                        case LSN_COLUMN_NAME:
                        case PAGEID_COLUMN_NAME:
                        case SLOTID_COLUMN_NAME:
                        case PREVIOUSLSN_COLUMN_NAME:
                        case SPID_COLUMN_NAME:
                        case STATE_COLUMN_NAME:
                        case USERID_COLUMN_NAME:
                            break;

                        default:
                            LogConsoleHelper.ThrowCliException(CliSwitchCollection.VALIDATION_ERROR, string.Format(
                                "Export column specified {0} is not valid.", column));
                            break;
                    }
                }
            }

            if (!m_cliSwitches.Append.IsApplied)
            {
                // Unless appending, the undo, redo, SQL, XML, HTML, CSV and bulk file outputs are
                // each checked for an existing file, with the ForceOverwrite switch passed along.
                LogConsoleHelper.CheckFileExists(m_cliSwitches.UndoFile.IsApplied,
                    m_cliSwitches.UndoFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);

                LogConsoleHelper.CheckFileExists(m_cliSwitches.RedoFile.IsApplied,
                    m_cliSwitches.RedoFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);

                LogConsoleHelper.CheckFileExists(m_cliSwitches.SqlFile.IsApplied,
                    m_cliSwitches.SqlFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);

                LogConsoleHelper.CheckFileExists(m_cliSwitches.XmlFile.IsApplied,
                    m_cliSwitches.XmlFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);

                LogConsoleHelper.CheckFileExists(m_cliSwitches.HtmlFile.IsApplied,
                    m_cliSwitches.HtmlFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);

                LogConsoleHelper.CheckFileExists(m_cliSwitches.CsvFile.IsApplied,
                    m_cliSwitches.CsvFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);

                LogConsoleHelper.CheckFileExists(m_cliSwitches.BulkFile.IsApplied,
                    m_cliSwitches.BulkFile.StringValue.Trim(),
                    m_cliSwitches.ForceOverwrite);
            }
        }

        #endregion
    }
}
