using System;

namespace SelsaRen.Engine
{
    /// <summary>Kinds of DML operation, as flags so that a filter can pass several. Members spelled differently by
    /// different callers are aliases of one value.</summary>
    [Flags]
    public enum DmlOperationType
    {
        None = 0,
        Empty = None,
        Unknown = None,
        Insert = 0x1,
        INSERT = Insert,
        InsertRow = Insert,
        InsertInto = Insert,
        Update = 0x2,
        UPDATE = Update,
        UpdateRow = Update,
        OpUpdate = Update,
        Delete = 0x4,
        DELETE = Delete,
        DeleteRow = Delete,
        DeleteFrom = Delete,
        Truncate = 0x8,
        All = Insert | Update | Delete | Truncate
    }
}
