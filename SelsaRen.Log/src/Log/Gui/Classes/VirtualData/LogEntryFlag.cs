/*
 * Per-entry bit flags packed into one byte and combined with bitwise OR.
 */
using System;

namespace SelsaRen.Log.Gui.Classes.VirtualData
{
    [Flags]
    public enum LogEntryFlag : byte
    {
        None = 0,
        IsDml = 1,
        IsUserKnown = 2,
        TransactionStateLo = 4,
        TransactionStateHi = 8,
        TableIsKnown = 16
    }
}
