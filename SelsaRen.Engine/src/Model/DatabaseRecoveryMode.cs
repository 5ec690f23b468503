namespace SelsaRen.Engine
{
    /// <summary>A database's recovery model (sys.databases.recovery_model); NULL when it could not be read.</summary>
    public enum DatabaseRecoveryMode
    {
        Unknown = 0,
        UnknownRecoveryMode = Unknown,
        Full = 1,
        BulkLogged = 2,
        Simple = 3,
        NULL = 4
    }
}
