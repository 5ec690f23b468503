/*
 * Lists the states a transaction can be in: unknown, running, committed or aborted. Every other
 * name is an alias sharing one of those four values, so a switch on the enum sees Rollback and
 * Aborted as the same case.
 */
namespace SelsaRen.Engine
{
    public enum TransactionState
    {
        Unknown = 0,
        Running = 20050531,
        Committed = 20050532,
        Aborted = 20050533,
        // Names other callers use for the same states.
        Begin = Running,
        Active = Running,
        Detached = Running,
        NonCommitDml = Running,
        Commit = Committed,
        CommitDml = Committed,
        CommitedTransaction = Committed,
        Rollback = Aborted,
        Rolledback = Aborted,
        RollbackedTransaction = Aborted,
        ImpliciteCommitDml = Committed,
        TransactionStateMask = Unknown
    }
}
