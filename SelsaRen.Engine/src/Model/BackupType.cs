namespace SelsaRen.Engine
{
    /// <summary>Kinds of backup set (msdb.dbo.backupset.type D, L, F, I, G, P, Q).</summary>
    public enum BackupType
    {
        Unknown = 0,
        Database = 1,
        Full = Database,
        TransactionLog = 2,
        Log = TransactionLog,
        File = 3,
        DifferentialDatabase = 4,
        Differential = DifferentialDatabase,
        DifferentialFile = 5,
        Partial = 6,
        DifferentialPartial = 7
    }
}
