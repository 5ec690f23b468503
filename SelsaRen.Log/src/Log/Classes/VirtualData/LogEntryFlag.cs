/*
 * Flags for one log entry, packed into one byte and using bits 0 through 4.
 */
using System;

namespace SelsaRen.Log.Classes.VirtualData
{
    [Flags]
    public enum LogEntryFlag : byte
    {
        None = 0,
        IsDml = 1 << 0,
        IsUserKnown = 1 << 1,
        /// <summary>
        /// TransactionStateLo and TransactionStateHi are bits 2 and 3 of the byte.
        /// </summary>
        TransactionStateLo = 1 << 2,
        TransactionStateHi = 1 << 3,
        TableIsKnown = 1 << 4
    }
}
