namespace SelsaRen.Log.Classes.Auditing
{
    /// <summary>
    /// Output column
    /// </summary>
    public enum OutputColumn
    {
        /// <summary>
        /// None is zero, the default for an unset column, and is not a real output column.
        /// </summary>
        None,
        /// <summary>
        /// Begin timestamp column
        /// </summary>
        BeginTime,
        /// <summary>
        /// State column
        /// </summary>
        State,
        /// <summary>
        /// Operation column
        /// </summary>
        Operation,
        /// <summary>
        /// Affected object schema column
        /// </summary>
        AffectedObjectSchema,
        /// <summary>
        /// Affected object name column
        /// </summary>
        AffectedObjectName,
        /// <summary>
        /// Parent object schema column
        /// </summary>
        ParentObjectSchema,
        /// <summary>
        /// Parent object name column
        /// </summary>
        ParentObjectName,
        /// <summary>
        /// User column
        /// </summary>
        User,
        /// <summary>
        /// User Id or Sid column
        /// </summary>
        UserIdOrSid,
        /// <summary>
        /// End timestamp column
        /// </summary>
        EndTime,
        /// <summary>
        /// Description column
        /// </summary>
        Description,
        /// <summary>
        /// Transaction ID column
        /// </summary>
        TransactionId,
        /// <summary>
        /// Transaction duration column
        /// </summary>
        TransactionDuration,
        /// <summary>
        /// Log sequence number
        /// </summary>
        Lsn,
        /// <summary>
        /// Process ID column
        /// </summary>
        Spid,
        /// <summary>
        /// Page ID column
        /// </summary>
        PageId,
        /// <summary>
        /// Slot ID column
        /// </summary>
        SlotId,
        /// <summary>
        /// Previous log sequence number
        /// </summary>
        PreviousLsn
    }
}
