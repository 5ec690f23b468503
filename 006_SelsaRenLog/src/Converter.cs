using System;
using System.Globalization;

namespace SelsaRen.Log
{
    /// <summary>
    /// Converter class
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Written unquoted, so a null date comes out as the SQL keyword, not as a string literal.
        /// </summary>
        internal const String NULL_STRING = "NULL";
        /// <summary>
        /// Uses 24-hour HH and no fractional seconds; for example, 5 March 2021 at 14:07:09.750
        /// becomes "2021-03-05 14:07:09".
        /// </summary>
        private const String DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Returns string representation of a nullable date
        /// </summary>
        /// <param name="date">Nullable date</param>
        /// <returns>The const "NULL" in case of a null date, otherwise the string conversion of the date</returns>
        public static String DateToString(DateTime? date)
        {
            if (date == null) 
            {
                return NULL_STRING;   
            }
            return DateToString(date.Value);
        }

        /// <summary>
        /// Converts a date to a string in SQL server format
        /// </summary>
        /// <param name="date">Date to convert</param>
        /// <returns>The date formatted as yyyy-MM-dd HH:mm:ss</returns>
        public static String DateToString(DateTime date)
        {
            // The invariant culture keeps the separators and digits fixed whatever the machine's
            // regional settings are.
            return date.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
        }
    }
}
