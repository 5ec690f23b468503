namespace SelsaRen.Engine
{
    /// <summary>
    /// Kinds of DML operation, valued as bits so that a filter can pass several (All). Members spelled differently
    /// by different callers are aliases of one value; within each value the members stand in the order that makes
    /// ToString give None, Insert, Update and Delete.
    /// </summary>
    public enum DmlOperationType
    {
        Unknown = 0,
        None = Unknown,
        Empty = Unknown,
        Insert = 0x1,
        INSERT = Insert,
        InsertRow = Insert,
        InsertInto = Insert,
        OpUpdate = Update,
        Update = 0x2,
        UPDATE = Update,
        UpdateRow = Update,
        DeleteFrom = Delete,
        Delete = 0x4,
        DELETE = Delete,
        DeleteRow = Delete,
        Truncate = 0x8,
        All = Insert | Update | Delete | Truncate
    }
}
