/*
 * Flag set over uint: Dml and Ddl are single bits, and All sets all 32 bits.
 */
using System;

namespace SelsaRen.Log.Classes.Auditing
{
    [Flags]
    public enum AuditingOutputOption : uint
    {
        None = 0,
        Dml = 1,
        Ddl = 2,
        All = 0xFFFFFFFF
    }
}
