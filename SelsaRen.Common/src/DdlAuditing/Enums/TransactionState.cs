namespace SelsaRen.Common.DdlAuditing.Enums
{
    /// <summary>
    /// States of a transaction as the DDL auditing sees them: its DML committed explicitly,
    /// committed implicitly (auto-commit), not committed, or the whole transaction committed.
    /// The engine's SelsaRen.Engine.TransactionState carries the same names for the log's
    /// transactions; this one names them for the DDL auditing's own bookkeeping.
    /// </summary>
    public enum TransactionState
    {
        NonCommitDml = 0,
        CommitDml = 1,
        ImpliciteCommitDml = 2,
        Commit = 3,
        Committed = Commit
    }
}
