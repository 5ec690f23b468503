using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Classes.Controller;

namespace SelsaRen.Recover.Classes
{
    /// <summary>
    /// Runs a recovery from the transaction log: the rows that were deleted (DataDelete, DataDrop, DataTruncate) are
    /// read from the log sources through the auditor and written as the undo script that inserts them back; for
    /// OutputType.RecoverToDatabase the script is then run on the recovery database. Recoveries that need the data
    /// pages themselves (large objects, backup extraction) are not possible from the log and are refused.
    /// </summary>
    public class RecoveryController : IDisposable
    {
        private readonly RecoverProject m_project;
        private AuditorController m_auditor;

        public RecoveryController(RecoverProject project)
        {
            m_project = project;
        }

        /// <summary>Progress on a scale of 0 to 1000.</summary>
        public event Action<int> OnUpdateProgress;

        public bool Process()
        {
            switch (m_project.ProjectType)
            {
                case RecoverType.DataDelete:
                case RecoverType.DataDrop:
                case RecoverType.DataTruncate:
                    break;
                default:
                    throw new NotSupportedException(m_project.ProjectType + " recovery reads the data pages, which this edition cannot read.");
            }

            var logProject = new LogProject { Session = m_project.Session, Sources = m_project.Sources };
            logProject.Database = m_project.Database;
            AuditingFilter filter = logProject.LogFilter;
            filter.OperationTypesToPass = new[] { DmlOperationType.Delete };
            filter.DdlOperationTypesToPass = new SelsaRen.Common.DdlAuditing.DdlOperationTypes[0];
            if (m_project.SelectedTables.Count > 0)
                filter.UserTableIdsToPass = m_project.SelectedTables.ToArray();
            filter.PassUnknownTables = m_project.ProjectType == RecoverType.DataDrop;
            switch (m_project.TimeRangeOption)
            {
                case TimeRangeOption.LastNHours:
                    filter.BeginTimeRangeType = filter.EndTimeRangeType = AuditingFilter.TimeRange.TimeSpanToLastOperation;
                    filter.DeltaTimeSpan = TimeSpan.FromHours(m_project.LastNHours);
                    break;
                case TimeRangeOption.TimeRange:
                    filter.BeginTimeRangeType = filter.EndTimeRangeType = AuditingFilter.TimeRange.Custom;
                    filter.BeginTimeRangeFrom = filter.EndTimeRangeFrom = m_project.TimeFrom;
                    filter.BeginTimeRangeTo = filter.EndTimeRangeTo = m_project.TimeTo;
                    break;
                default:
                    filter.BeginTimeRangeType = filter.EndTimeRangeType = AuditingFilter.TimeRange.Everything;
                    break;
            }
            logProject.ClearOutputs();
            logProject.AddOutput(new ExportTypeUndo(m_project.OutputScriptPath));

            OnUpdateProgress?.Invoke(0);
            m_auditor = new AuditorController();
            m_auditor.Process(logProject);
            var statistics = m_auditor.AuditingStatistics;
            m_project.RowsRecovered = statistics.m_dmlDeletesPassed;
            m_project.ObjectsRecovered = statistics.m_tablesPassed;
            OnUpdateProgress?.Invoke(500);

            if (m_project.RecoveryAction == OutputType.RecoverToDatabase)
                RunScript();
            OnUpdateProgress?.Invoke(1000);
            return true;
        }

        public void Cancel()
        {
            m_auditor?.Stop();
        }

        public void Dispose()
        {
            m_auditor?.Dispose();
            m_auditor = null;
        }

        /// <summary>Runs the recovery script on the recovery database; a failure is written to the error file.</summary>
        private void RunScript()
        {
            m_project.ErrorFilePath = Path.Combine(Utils.ApplicationLogFolder, "RecoveryErrors." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log");
            try
            {
                var database = new SelsaRen.Common.Db.Database(m_project.RecoverySession);
                database.Connect();
                try { database.Execute(File.ReadAllText(m_project.OutputScriptPath)); }
                finally { database.CloseConnection(); }
                m_project.HasExecutionErrors = false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                m_project.HasExecutionErrors = true;
                Directory.CreateDirectory(Path.GetDirectoryName(m_project.ErrorFilePath));
                File.WriteAllText(m_project.ErrorFilePath, ex.ToString());
            }
        }
    }
}
