using System;

namespace SelsaRen.Log.Classes.Data
{
    /// <summary>
    /// Time range day
    /// </summary>
    [Flags]
    public enum TimeRangeDay : short
    {
        /// <summary>
        /// None selected
        /// </summary>
        None = 0,
        /// <summary>
        /// Monday range option
        /// </summary>
        Monday = 1 << 0,
        /// <summary>
        /// Tuesday range option
        /// </summary>
        Tuesday = 1 << 1,
        /// <summary>
        /// Wednesday range option
        /// </summary>
        Wednesday = 1 << 2,
        /// <summary>
        /// Thursday range option
        /// </summary>
        Thursday = 1 << 3,
        /// <summary>
        /// Friday range option
        /// </summary>
        Friday = 1 << 4,
        /// <summary>
        /// Saturday range option
        /// </summary>
        Saturday = 1 << 5,
        /// <summary>
        /// Sunday range option
        /// </summary>
        Sunday = 1 << 6,
        /// <summary>
        /// All range options
        /// </summary>
        All = Monday | Tuesday | Wednesday | Thursday | Friday | Saturday |
            Sunday
    }
}
