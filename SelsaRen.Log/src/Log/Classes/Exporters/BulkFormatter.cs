using System;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Variant of a SqlScriptFormatter that doesn't format as SQL script but
    /// rather for CSV files that are used in BULK operation
    /// </summary>
    public sealed class BulkFormatter : Formatter
    {
        /// <summary>
        /// Gets the string representation of N/A value
        /// </summary>
        public override string RawNotAvailable
        {
            // Bulk output has no separate N/A text; a missing value is written the same as NULL.
            get { return RawNull; }
        }

        /// <summary>
        /// Formats a string to raw
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>Raw string</returns>
        public override string FormatBlobPartToRaw(string value)
        {
            return ExportVisitorHelpers.FixNonPrintChars(value);
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>String</returns>
        public override string FormatToRaw(string value)
        {
            // Returns null rather than RawNull, so the caller decides how an empty cell is
            // written.
            if (value == null)
                return null;

            // Control characters, tab and line breaks included, become '?' so that row and column
            // separators stay intact.
            return ExportVisitorHelpers.FixNonPrintChars(value);
        }

        /// <summary>
        /// Formats a field to raw
        /// </summary>
        /// <param name="value">The field</param>
        /// <returns>String</returns>
        public override string FormatToRaw(Field value)
        {
            // The cast assumes Bit fields are non-null; unlike the base version there is no null
            // check here.
            if (value.Column.Type == DatabaseFieldType.Bit)
                return ExportVisitorHelpers.BoolToBit((bool)value.GetValue());

            return FormatToRaw(value.ToString());
        }

        /// <summary>
        /// Formats a DateTime to raw
        /// </summary>
        /// <param name="value">DateTime</param>
        /// <returns>String</returns>
        public override string FormatToRaw(DateTime value)
        {
            // Uses the unseparated SQL date form, e.g. "20210305 14:07:09.123".
            return FormatToRaw(ExportVisitorHelpers.DateToSqlString(value));
        }

        /// <summary>
        /// Gets a raw blob prefix
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="xtype">XType</param>
        /// <returns>String prefix</returns>
        public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
        {
            // Only truly binary columns get the 0x prefix; text blobs get none.
            return ExportVisitorHelpers.GetPrefixOnlyIfBinaryColumn(type, xtype);
        }
    }
}
