/*
 * Fixes the column set of the operations grid: a read-only list of all eighteen columns, a
 * ten-column default subset, and two lookups from a column to its header caption and to its
 * description text. DefaultColumns keeps the relative order of AllColumns and leaves out the
 * parent object, user ID, duration, SPID, page, slot and previous LSN columns. Each of the
 * eighteen columns has a case in both lookups, so adding a column means extending AllColumns and
 * both switches together.
 */
using System.Collections.ObjectModel;
using SelsaRen.Log.Classes.Auditing;
using SelsaRen.Log.Properties;

namespace SelsaRen.Log.Classes
{
    /// <summary>
    /// The columns of the operations grid and outputs: their order, the ones shown by default, and
    /// their captions and descriptions.
    /// </summary>
    public static class LogGridColumns
    {
        /// <summary>Every column, in grid order (the order of <see cref="OutputColumn"/>).</summary>
        public static readonly ReadOnlyCollection<OutputColumn> AllColumns = new ReadOnlyCollection<OutputColumn>(new[]
        {
            OutputColumn.BeginTime, OutputColumn.State, OutputColumn.Operation, OutputColumn.AffectedObjectSchema,
            OutputColumn.AffectedObjectName, OutputColumn.ParentObjectSchema, OutputColumn.ParentObjectName,
            OutputColumn.User, OutputColumn.UserIdOrSid, OutputColumn.EndTime, OutputColumn.Description,
            OutputColumn.TransactionId, OutputColumn.TransactionDuration, OutputColumn.Lsn, OutputColumn.Spid,
            OutputColumn.PageId, OutputColumn.SlotId, OutputColumn.PreviousLsn
        });

        /// <summary>The columns a new project shows.</summary>
        public static readonly ReadOnlyCollection<OutputColumn> DefaultColumns = new ReadOnlyCollection<OutputColumn>(new[]
        {
            OutputColumn.BeginTime, OutputColumn.State, OutputColumn.Operation, OutputColumn.AffectedObjectSchema,
            OutputColumn.AffectedObjectName, OutputColumn.User, OutputColumn.EndTime, OutputColumn.Description,
            OutputColumn.TransactionId, OutputColumn.Lsn
        });

        /// <summary>
        /// Captions are fixed English strings that differ from the enum names. For example,
        /// AffectedObjectSchema shows as "Schema" and Description as "Transaction Description", so
        /// code should match on the enum value and not parse captions back.
        /// </summary>
        public static string GetColumnName(OutputColumn column)
        {
            switch (column)
            {
                case OutputColumn.BeginTime: return "Begin Time";
                case OutputColumn.State: return "State";
                case OutputColumn.Operation: return "Operation";
                case OutputColumn.AffectedObjectSchema: return "Schema";
                case OutputColumn.AffectedObjectName: return "Object Name";
                case OutputColumn.ParentObjectSchema: return "Parent Object Schema";
                case OutputColumn.ParentObjectName: return "Parent Object Name";
                case OutputColumn.User: return "User";
                case OutputColumn.UserIdOrSid: return "User ID";
                case OutputColumn.EndTime: return "End Time";
                case OutputColumn.Description: return "Transaction Description";
                case OutputColumn.TransactionId: return "Transaction ID";
                case OutputColumn.TransactionDuration: return "Duration";
                case OutputColumn.Lsn: return "LSN";
                case OutputColumn.Spid: return "SPID";
                case OutputColumn.PageId: return "Page ID";
                case OutputColumn.SlotId: return "Slot ID";
                case OutputColumn.PreviousLsn: return "Previous LSN";
                // A column without a case still gets a header: the enum's own ToString text.
                default: return column.ToString();
            }
        }

        /// <summary>
        /// Unlike the captions, descriptions come from the GuiStrings resource class, so their text
        /// is changed in those resources and not in this switch.
        /// </summary>
        public static string GetColumnDescription(OutputColumn column)
        {
            switch (column)
            {
                case OutputColumn.BeginTime: return GuiStrings.ColDescBeginTime;
                case OutputColumn.State: return GuiStrings.ColDescState;
                case OutputColumn.Operation: return GuiStrings.ColDescOperation;
                case OutputColumn.AffectedObjectSchema: return GuiStrings.ColDescSchema;
                case OutputColumn.AffectedObjectName: return GuiStrings.ColDescObjectName;
                case OutputColumn.ParentObjectSchema: return GuiStrings.ColDescParentObjectSchema;
                case OutputColumn.ParentObjectName: return GuiStrings.ColDescParentObjectName;
                case OutputColumn.User: return GuiStrings.ColDescUser;
                case OutputColumn.UserIdOrSid: return GuiStrings.ColDescUserId;
                case OutputColumn.EndTime: return GuiStrings.ColDescEndTime;
                case OutputColumn.Description: return GuiStrings.ColDescTransactionDescription;
                case OutputColumn.TransactionId: return GuiStrings.ColDescTransactionId;
                case OutputColumn.TransactionDuration: return GuiStrings.ColDescDuration;
                case OutputColumn.Lsn: return GuiStrings.ColDescLsn;
                case OutputColumn.Spid: return GuiStrings.ColDescSpid;
                case OutputColumn.PageId: return GuiStrings.ColDescPageId;
                case OutputColumn.SlotId: return GuiStrings.ColDescSlotId;
                case OutputColumn.PreviousLsn: return GuiStrings.ColDescPrevLsn;
                // An unlisted column gets an empty string rather than null, so callers can use the
                // result as text without a null check.
                default: return string.Empty;
            }
        }
    }
}
