using System;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Bits of the status column of [sys].[sysidxstats].
    /// </summary>
    [Flags]
    public enum IndexStatuses
    {
        Index = 0x1,
        Statistics = 0x2,
        Unique = 0x8,
        PrimaryKey = 0x20,
        UniqueConstraint = 0x40
    }
}
