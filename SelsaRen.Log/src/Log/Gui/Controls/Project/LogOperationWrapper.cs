/*
 * Holds one log operation row as display strings, filled either from a LogOperationData map keyed
 * by column or copied field by field from another wrapper. Initialize walks every value of the
 * column enum and assigns the ones present in the data. In trial mode most columns receive a fixed
 * warning text instead of their real value. TrialOnly must be set before Initialize runs, which
 * the main constructor does, because SetValueForColumn reads the flag for each column.
 */
using System;

namespace SelsaRen.Log.Gui.Controls.Project
{
    public class LogOperationWrapper
    {
        /// <summary>
        /// Replacement text stored in the restricted columns while TrialOnly is true.
        /// </summary>
        private const string TRIAL_WARNING = "Trial restricted";

        public LogOperationWrapper(Lsn lsn, LogOperationData data, bool removeTrialValues)
        {
            // Must come before Initialize: SetValueForColumn reads TrialOnly for each column, so
            // swapping these two lines would store real values in trial mode.
            TrialOnly = removeTrialValues;
            Initialize(lsn, data);
        }

        public LogOperationWrapper(LogOperationWrapper original)
        {
            // A null original leaves every property at its default value.
            if (original != null)
                original.CopyTo(this);
        }

        public LogOperationWrapper()
        {
            
        }


        public string AffectedObjectName { get; set; }
        public string AffectedObjectSchema { get; set; }
        public string BeginTime { get; set; }
        public bool Checked { get; set; }
        public string Description { get; set; }
        public string EndTime { get; set; }
        public bool IsDmlOperation { get; set; }
        public string LogContext { get; set; }

        public string LogOperation
        {
            get;
            set;
        }

        public string Lsn { get; set; }

        /// <summary>
        /// The Lsn object kept alongside the string Lsn column; Initialize stores it unchanged even
        /// in trial mode, while the string column may be masked.
        /// </summary>
        public Lsn LsnSource { get; set; }

        public string Operation { get; set; }
        public string PageId { get; set; }
        public string ParentObjectName { get; set; }
        public string ParentObjectSchema { get; set; }
        public string PreviousLsn { get; set; }
        public string SlotId { get; set; }
        public string Spid { get; set; }
        public string State { get; set; }
        public string TransactionDuration { get; set; }

        public string TransactionId
        {
            get;
            set;
        }

        /// <summary>
        /// When true, SetValueForColumn masks the restricted columns; the flag affects only values
        /// assigned after it is set.
        /// </summary>
        public bool TrialOnly { get; set; }

        public string User { get; set; }
        public string UserIdOrSid { get; set; }

        public void CopyTo(LogOperationWrapper destination)
        {
            // A null destination makes the copy a no-op.
            if (destination == null)
                return;

            destination.AffectedObjectName = AffectedObjectName;
            destination.AffectedObjectSchema = AffectedObjectSchema;
            destination.BeginTime = BeginTime;
            destination.Checked = Checked;
            destination.Description = Description;
            destination.EndTime = EndTime;
            destination.IsDmlOperation = IsDmlOperation;
            destination.LogContext = LogContext;
            destination.LogOperation = LogOperation;
            destination.Lsn = Lsn;

            destination.LsnSource = LsnSource;
            destination.Operation = Operation;
            destination.PageId = PageId;
            destination.ParentObjectName = ParentObjectName;
            destination.ParentObjectSchema = ParentObjectSchema;
            destination.PreviousLsn = PreviousLsn;
            destination.SlotId = SlotId;
            destination.Spid = Spid;
            destination.State = State;
            destination.TransactionDuration = TransactionDuration;
            destination.TransactionId = TransactionId;
            destination.User = User;
            destination.UserIdOrSid = UserIdOrSid;

            // The trial flag travels with the copy, and values are copied as already stored,
            // masked or not, so a copy never recovers hidden data.
            destination.TrialOnly = TrialOnly;
        }

        public void Initialize(Lsn lsn, LogOperationData data)
        {
            // These two fields are set directly from their sources and are never masked.
            IsDmlOperation = data.DmlOperation;
            LsnSource = lsn;

            // Each enum value is tried in turn; columns absent from the data are skipped and keep
            // whatever value the property already had.
            foreach (LocalAuditorForLogClient.Column fieldType in Enum.GetValues(typeof(LocalAuditorForLogClient.Column)))
            {
                if(data.ContainsKey(fieldType))
                    SetValueForColumn(fieldType, data[fieldType]);
            }
        }

        private void SetValueForColumn(LocalAuditorForLogClient.Column column, string value)
        {
            // In trial mode AffectedObjectSchema, AffectedObjectName, BeginTime, LogOperation,
            // Operation and TransactionId stay readable, and every other handled column gets
            // TRIAL_WARNING. For example, with TrialOnly true a Spid value of 57 is stored as
            // "Trial restricted", while a BeginTime value is stored unchanged. A column with no
            // case here is ignored.
            switch (column)
            {
	            case LocalAuditorForLogClient.Column.AffectedObjectSchema:
		            AffectedObjectSchema = value;
                    break;
                case LocalAuditorForLogClient.Column.AffectedObjectName:
                    AffectedObjectName = value;
                    break;
                case LocalAuditorForLogClient.Column.BeginTime:
                    BeginTime = value;
                    break;
                case LocalAuditorForLogClient.Column.Description:
                    Description = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.EndTime:
                    // BeginTime above stays readable, but EndTime is masked in trial mode.
                    EndTime = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.LogOperation:
                    LogOperation = value;
                    break;
                case LocalAuditorForLogClient.Column.Lsn:
                    // Only the Lsn string is masked; LsnSource, set in Initialize, still holds the
                    // real Lsn.
                    Lsn = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.Operation:
                    Operation = value;
                    break;
                case LocalAuditorForLogClient.Column.PageId:
                    PageId = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.ParentObjectName:
                    ParentObjectName = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.ParentObjectSchema:
                    ParentObjectSchema = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.PreviousLsn:
                    PreviousLsn = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.SlotId:
                    SlotId = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.Spid:
                    Spid = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.State:
                    State = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.TransactionDuration:
                    TransactionDuration = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.TransactionId:
                    TransactionId = value;
                    break;
                case LocalAuditorForLogClient.Column.User:
                    User = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case LocalAuditorForLogClient.Column.UserIdOrSid:
                    UserIdOrSid = TrialOnly ? TRIAL_WARNING : value;
                    break;
            }
        }
    }
}
