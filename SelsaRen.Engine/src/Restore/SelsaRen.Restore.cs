/*
 * Enumerations naming the kind of restore performed and each distinct reason a set of restore
 * parameters is rejected, from missing names to misordered backups.
 */
namespace SelsaRen.Restore
{
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    public enum RestorationType
    {
        /// <summary>
        /// Zero, so an unset RestorationType field or default value reads as Native.
        /// </summary>
        Native = 0,
        Virtualized = 0x13304FB
    }

    public enum RestoreParametersExceptionType
    {
        /// <summary>
        /// Values run 0 to 11 in declaration order.
        /// </summary>
        MissingDatabaseName = 0,
        MissingServerName = 1,
        MissingBackups = 2,
        NoBackupsSpecified = 3,
        NullBackupSpecified = 4,
        BackupsAreNotOfTheSameDatabase = 5,
        MultipleFullBackupsSelected = 6,
        MultipleDiffBackupsSelected = 7,
        UnsupportedBackupType = 8,
        MissingFullBackup = 9,
        EarliestBackupIsNotFullBackup = 10,
        DiffBackupIsNotSecondEarliest = 11
    }
}
