/*
 * Runs one session through an AuditorController and turns its filter into display texts. Start
 * first sets Summary to the console command line and announces it, then blocks in Process, then
 * announces Statistics. The output properties read only the first entry of Project.Outputs, so
 * they need at least one output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Controller;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Classes.ViewModel
{
    /// <summary>
    /// View model of the export run (ProcessToFile): runs the session's outputs through the auditor controller and
    /// describes the filter, the command line and the result for the window.
    /// </summary>
    public class ProcessToFileViewModel : AuditingBaseViewModel, IDisposable
    {
        /// <summary>
        /// The controller is created with the view model and released in Dispose. After disposal it
        /// is null, so Start and Cancel must not be called.
        /// </summary>
        private AuditorController m_controller = new AuditorController();

        public ProcessToFileViewModel(LogProject project)
            : base(project)
        {
        }

        /// <summary>
        /// Both statistics properties return the same controller object, and Start raises a change
        /// only for the name Statistics.
        /// </summary>
        public AuditingFilter.Statistics AuditingStatistics => m_controller.AuditingStatistics;

        public AuditingFilter.Statistics Statistics => m_controller.AuditingStatistics;

        /// <summary>The command line that runs the same session from the console.</summary>
        public string Summary { get; private set; }

        public bool IsExportToDatabase => Project.Outputs[0] is ExportTypeOutputDatabase;

        public bool IsSqlOutput => Project.Outputs[0] is ExportTypeSql || Project.Outputs[0] is ExportTypeUndo
            || Project.Outputs[0] is ExportTypeRedo || Project.Outputs[0] is ExportTypeBeforeAfterSql;

        public string OutputFileName => (Project.Outputs[0] as ExportTypeOutputPath)?.OutputPath;

        public string ErrorFilename => (Project.Outputs[0] as ExportTypeOutputDatabase)?.ErrorFilePath;

        /// <summary>
        /// Unlike the neighbouring properties, this checks every database output, not just the
        /// first.
        /// </summary>
        public bool DbExportHasErrors => Project.Outputs.OfType<ExportTypeOutputDatabase>().Any(o => o.HasExecutionErrors);

        #region Filter state texts
        public string FilterStateTimeRange
        {
            get
            {
                AuditingFilter filter = Project.LogFilter;
                switch (filter.BeginTimeRangeType)
                {
                    case AuditingFilter.TimeRange.TimeSpanToLastOperation:
                        // TotalHours can be fractional: a 90-minute span gives "Last 1.5 hours".
                        return string.Format(CultureInfo.CurrentCulture, "Last {0} hours", filter.DeltaTimeSpan.TotalHours);
                    case AuditingFilter.TimeRange.TimeSpanFromFirstOperation:
                        return string.Format(CultureInfo.CurrentCulture, "First {0} hours", filter.DeltaTimeSpan.TotalHours);
                    case AuditingFilter.TimeRange.Custom:
                        // DateTime.MinValue and MaxValue mark an open end and are shown as
                        // beginning or end of data. Other dates are formatted in the current
                        // culture.
                        return string.Format("{0} - {1}",
                            filter.BeginTimeRangeFrom == DateTime.MinValue ? GuiStrings.BeginningOfData : filter.BeginTimeRangeFrom.ToString(CultureInfo.CurrentCulture),
                            filter.BeginTimeRangeTo == DateTime.MaxValue ? GuiStrings.EndOfData : filter.BeginTimeRangeTo.ToString(CultureInfo.CurrentCulture));
                    default:
                        return GuiStrings.WholeTransactionLog;
                }
            }
        }

        /// <summary>
        /// Only a positive minimum counts. The seconds are truncated, so 90.7 seconds shows as 90.
        /// </summary>
        public string FilterStateTransactionDuration => Project.LogFilter.MinDurationToPass > TimeSpan.Zero
            ? string.Format(CultureInfo.CurrentCulture, "{0} {1} sec", GuiStrings.Minimum, (long)Project.LogFilter.MinDurationToPass.TotalSeconds)
            : GuiStrings.NoMinimumTransactionDuration;

        public string FilterStateTransactionStates => List(Project.LogFilter.StatesToPass, GuiStrings.All);

        /// <summary>
        /// Unknown is removed before listing, so a filter holding only Unknown reads as All.
        /// </summary>
        public string FilterStateDmlOperations => List(Project.LogFilter.OperationTypesToPass?.Where(o => o != SelsaRen.Engine.DmlOperationType.Unknown), GuiStrings.All);

        public string FilterStateDdlOperations => List(Project.LogFilter.DdlOperationTypesToPass, GuiStrings.None);

        public string FilterStateUserTables => Tables(Project.LogFilter.PassUserTables, Project.LogFilter.UserTableIdsToPass);

        public string FilterStateSystemTables => Tables(Project.LogFilter.PassSystemTables, Project.LogFilter.SystemTableIdsToPass);

        public string FilterStateUnknownTables => YesNo(Project.LogFilter.PassUnknownTables);

        public string FilterStateUsers => List(Project.LogFilter.UserNamesToPass, GuiStrings.All);

        public string FilterStateUnknownUsers => YesNo(Project.LogFilter.PassUnknownUsers);

        /// <summary>
        /// A non-null pass list takes precedence. Otherwise the exclusions are listed with a "not "
        /// prefix, and if both are null or empty the text is All.
        /// </summary>
        public string FilterStateDescriptions => Project.LogFilter.DescriptionsToPass != null
            ? List(Project.LogFilter.DescriptionsToPass, GuiStrings.All)
            : List(Project.LogFilter.DescriptionsToExclude, GuiStrings.All, "not ");

        public string FilterStateSpids => List(Project.LogFilter.SpidsToPass, GuiStrings.All);
        #endregion

        public override void Start(bool processToGrid)
        {
            Summary = CliTranslator.Translate(Project);
            OnPropertyChanged("Summary");
            m_controller.Process(Project);
            OnPropertyChanged("Statistics");
        }

        public override void Cancel()
        {
            m_controller.Stop();
        }

        public void Dispose()
        {
            m_controller?.Dispose();
            m_controller = null;
        }

        /// <summary>
        /// Null and empty sequences both give whenEmpty. Otherwise the distinct items are joined
        /// with ", " after the prefix, and the sequence is enumerated twice.
        /// </summary>
        private static string List<T>(IEnumerable<T> items, string whenEmpty, string prefix = "")
        {
            // Enum members with aliases repeat a value; each value is named once.
            return items == null || !items.Any() ? whenEmpty : prefix + string.Join(", ", items.Distinct());
        }

        private static string Tables(bool pass, int[] ids)
        {
            // Excluded tables read None, and a null id list means every table passes. An empty
            // array still gives a count, as in "0 Selected".
            if (!pass)
                return GuiStrings.None;
            return ids == null ? GuiStrings.All : string.Format(CultureInfo.CurrentCulture, "{0} {1}", ids.Length, GuiStrings.Selected);
        }

        private static string YesNo(bool value)
        {
            // The pass flags are shown as All or None rather than yes or no.
            return value ? GuiStrings.All : GuiStrings.None;
        }
    }
}
