/*
 * Turns dates into invariant-culture "yyyy-MM-dd HH:mm:ss" text for audit output, and turns a
 * missing nullable date into the shared NULL marker.
 */
using System;
using System.Globalization;

namespace SelsaRen.Log.Classes.Auditing;

public static class Converter {
    internal const string NULL_STRING = "NULL";
    private const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

    public static string DateToString(DateTime? date) {
        return date == null ? NULL_STRING : DateToString(date.Value);
    }

    public static string DateToString(DateTime date) {
        return date.ToString(DATE_TIME_FORMAT, CultureInfo.InvariantCulture);
    }
}
