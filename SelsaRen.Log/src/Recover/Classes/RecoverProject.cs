using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Db;
using Database = SelsaRen.Engine.Database;
using SelsaRen.Engine;
using SelsaRen.Log.Classes;
using SelsaRen.LogRecover.Classes;

namespace SelsaRen.Recover.Classes
{
    /// <summary>
    /// A recovery session: what was lost (ProjectType), where to look (Session, Sources), when (time range), which
    /// tables, and where the recovered data goes (a script file, or a database); the controller fills in the result.
    /// </summary>
    public class RecoverProject : LogRecoverProjectBase
    {
        public RecoverProject(RecoverType projectType)
            : base(projectType)
        {
            SelectedTables = new List<int>();
            RecoverySession = new CurrentSession(Session);
            RecoveryAction = OutputType.CreateScript;
            TimeRangeOption = TimeRangeOption.TimeUnknown;
            LastNHours = 24;
            TimeFrom = DateTime.Now.AddDays(-1);
            TimeTo = DateTime.Now;
            OutputScriptPath = Path.Combine(ApplicationOptions.Instance.DefaultOutputDir ?? string.Empty,
                projectType == RecoverType.LostBlobs || projectType == RecoverType.ActiveBlobs ? "RecoveredBlobs.sql" : "Recovery.sql");
        }

        public override Database Database { get; set; }

        #region What to recover
        /// <summary>Ids of the tables to recover.</summary>
        public List<int> SelectedTables { get; private set; }

        public TimeRangeOption TimeRangeOption { get; set; }

        /// <summary>Hours back from the last operation, for TimeRangeOption.LastNHours.</summary>
        public int LastNHours { get; set; }

        public DateTime TimeFrom { get; set; }

        public DateTime TimeTo { get; set; }

        /// <summary>Dropped objects: recreate their structure only, without their rows.</summary>
        public bool StructureOnly { get; set; }
        #endregion

        #region Where it goes
        public OutputType RecoveryAction { get; set; }

        /// <summary>The database recovered data is written to, for OutputType.RecoverToDatabase.</summary>
        public CurrentSession RecoverySession { get; set; }

        public string OutputScriptPath { get; set; }
        #endregion

        #region Result
        public string ErrorFilePath { get; set; }

        public bool HasExecutionErrors { get; set; }

        public int ObjectsRecovered { get; set; }

        public int RowsRecovered { get; set; }
        #endregion
    }
}
