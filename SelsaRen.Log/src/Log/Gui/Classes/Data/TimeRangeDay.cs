/*
 * Days of the week as single bits, so any set of days fits in one value; All sets all seven bits.
 */
using System;

namespace SelsaRen.Log.Gui.Classes.Data
{
    [Flags]
    public enum TimeRangeDay : short
    {
        None = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64,
        All = 127
    }
}
