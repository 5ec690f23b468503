/*
 * Lists the kinds of source the engine reads: online, backup, detached log or data file, and
 * snapshot. None is 0, and the primary members have distinct consecutive non-zero values. Every
 * other name shares the value of one primary member, so comparisons and switches treat an alias
 * and its primary member as the same value.
 */
namespace SelsaRen.Engine
{
    public enum SourceType
    {
        None = 0,
        Online = 20130713,
        Backup = 20130714,
        DetachedLdf = 20130715,
        DetachedMdf = 20130716,
        Snapshot = 20130717,
        // Names other callers use for the same kinds of source.
        Undefined = None,
        TransactionLog = Online,
        OnlineTransactionLog = Online,
        LiveDatabaseCurrent = Online,
        HttpBackupFile = Backup,
        DatabaseBackupDisk = Backup,
        DetachedTransactionLog = DetachedLdf,
        Detached = DetachedLdf,
        DetachedDatabaseFile = DetachedLdf,
        DetachedDataFile = DetachedMdf,
        DatabaseSnapshot = Snapshot
    }
}
