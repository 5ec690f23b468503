/*
 * Holds one log operation as a flat set of text properties for display and selection. The main
 * constructor records whether trial masking applies and then fills the properties from a
 * LogOperationData lookup keyed by OutputColumn. SetValueForColumn routes each value to its
 * property and replaces most of them with a fixed warning text when TrialOnly is set. The copy
 * constructor and CopyTo duplicate every property field by field.
 */
using System;
using CommonEngine = SelsaRen.Engine;
using Entity = SelsaRen.Log.Classes.Auditing;

namespace SelsaRen.Log.Controls.Project
{
    #region LogOperationWrapper class definition

    /// <summary>
    /// Wrapper class for Log data
    /// </summary>
    public class LogOperationWrapper
    {
        /// <summary>
        /// Initializes a new instance of LogOperationWrapper class
        /// </summary>
        public LogOperationWrapper(CommonEngine.Lsn lsn, Entity.LogOperationData data, bool removeTrialValues)
        {
            // TrialOnly must be set before Initialize, because SetValueForColumn reads it for each
            // column; swapping these lines would store the real values.
            TrialOnly = removeTrialValues;

            Initialize(lsn, data);
        }

        /// <summary>
        /// Initializes a new instance of LogOperationWrapper class
        /// </summary>
        public LogOperationWrapper(LogOperationWrapper original)
        {
            // A null original leaves every property at its default: null strings and false flags.
            if (original != null)
            {
                original.CopyTo(this);
            }
        }

        /// <summary>
        /// Initializes a new instance of LogOperationWrapper class
        /// </summary>
        public LogOperationWrapper()
        {
        }

        public string AffectedObjectName
        {
            get;
            set;
        }

        public string AffectedObjectSchema
        {
            get;
            set;
        }

        public string BeginTime
        {
            get;
            set;
        }

        /// <summary>
        /// Not filled by Initialize; it stays false until set directly or copied by CopyTo.
        /// </summary>
        public bool Checked
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string EndTime
        {
            get;
            set;
        }

        public bool IsDmlOperation
        {
            get;
            set;
        }

        /// <summary>
        /// Text form taken from the data and possibly masked, while LsnSource keeps the Lsn passed
        /// in unchanged.
        /// </summary>
        public string Lsn
        {
            get;
            set;
        }

        public CommonEngine.Lsn LsnSource
        {
            get;
            set;
        }

        public string Operation
        {
            get;
            set;
        }

        public string PageId
        {
            get;
            set;
        }

        public string ParentObjectName
        {
            get;
            set;
        }

        public string ParentObjectSchema
        {
            get;
            set;
        }

        public string PreviousLsn
        {
            get;
            set;
        }

        public string SlotId
        {
            get;
            set;
        }

        public string Spid
        {
            get;
            set;
        }

        public string State
        {
            get;
            set;
        }

        public string TransactionDuration
        {
            get;
            set;
        }

        public string TransactionId
        {
            get;
            set;
        }

        /// <summary>
        /// Read by SetValueForColumn at fill time, so changing it afterwards does not mask or
        /// unmask values already stored.
        /// </summary>
        public bool TrialOnly
        {
            get;
            set;
        }

        public string User
        {
            get;
            set;
        }

        public string UserIdOrSid
        {
            get;
            set;
        }

        /// <summary>
        /// Overwrites every property of destination, Checked and TrialOnly included, by plain
        /// assignment without cloning; a null destination is ignored.
        /// </summary>
        public void CopyTo(LogOperationWrapper destination)
        {
            if (destination == null)
            {
                return;
            }

            destination.AffectedObjectName = AffectedObjectName;
            destination.AffectedObjectSchema = AffectedObjectSchema;
            destination.BeginTime = BeginTime;
            destination.Checked = Checked;
            destination.Description = Description;
            destination.EndTime = EndTime;
            destination.IsDmlOperation = IsDmlOperation;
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
            // Copying bypasses SetValueForColumn, so the destination gets the source's values
            // exactly as already masked or not.
            destination.TrialOnly = TrialOnly;
        }

        /// <summary>
        /// Fills the properties of the object: either by using the constructor or by setting the properties directly
        /// </summary>
        public void Initialize(CommonEngine.Lsn lsn, Entity.LogOperationData data)
        {
            // These two are set whichever columns data contains.
            IsDmlOperation = data.DmlOperation;
            LsnSource = lsn;

            foreach (Entity.OutputColumn column in Enum.GetValues(typeof(Entity.OutputColumn)))
            {
                // Columns absent from data are skipped, so their properties keep their current
                // value; on a new wrapper that is null.
                if (data.ContainsKey(column))
                {
                    SetValueForColumn(column, data[column]);
                }
            }
        }

        private void SetValueForColumn(Entity.OutputColumn column, string value)
        {
            // Replacement text stored in masked columns when TrialOnly is true.
            const string TRIAL_WARNING = "Trial restricted";

            // Five columns pass through unmasked even in trial mode: affected object schema and
            // name, BeginTime, Operation and TransactionId; the other thirteen cases are masked.
            // Example: with TrialOnly true, an Lsn value becomes Trial restricted while
            // TransactionId keeps its real value. Enum values without a case are ignored.
            switch (column)
            {
                case Entity.OutputColumn.AffectedObjectSchema:
                    AffectedObjectSchema = value;
                    break;
                case Entity.OutputColumn.AffectedObjectName:
                    AffectedObjectName = value;
                    break;
                case Entity.OutputColumn.BeginTime:
                    BeginTime = value;
                    break;
                case Entity.OutputColumn.Description:
                    Description = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.EndTime:
                    EndTime = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.Lsn:
                    Lsn = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.Operation:
                    Operation = value;
                    break;
                case Entity.OutputColumn.PageId:
                    PageId = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.ParentObjectName:
                    ParentObjectName = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.ParentObjectSchema:
                    ParentObjectSchema = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.PreviousLsn:
                    PreviousLsn = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.SlotId:
                    SlotId = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.Spid:
                    Spid = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.State:
                    State = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.TransactionDuration:
                    TransactionDuration = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.TransactionId:
                    TransactionId = value;
                    break;
                case Entity.OutputColumn.User:
                    User = TrialOnly ? TRIAL_WARNING : value;
                    break;
                case Entity.OutputColumn.UserIdOrSid:
                    UserIdOrSid = TrialOnly ? TRIAL_WARNING : value;
                    break;
            }
        }
    }
    #endregion
}
