using SelsaRen.Engine;
using System;
using System.Globalization;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// SQL format for exporting elements to SQL
    /// </summary>
    public sealed class SqlFormatter : Formatter
    {
        #region constants
        /// <summary>
        /// Binary field as text prefix.
        /// </summary>
        private const string BINARY_FIELD_AS_TEXT_PREFIX = "(N'0x";

        /// <summary>
        /// Field as text prefix.
        /// </summary>
        private const string FIELD_AS_TEXT_PREFIX = "(N'";

        /// <summary>
        /// Field as text suffix.
        /// </summary>
        private const string FIELD_AS_TEXT_SUFFIX = "')";
        #endregion

        /// <summary>
        /// Gets raw value if value is not available.
        /// </summary>
        /// <value>The raw unavailable indicator.</value>
        public override string RawNotAvailable
        {
            // A value that is not available is written the same as a SQL NULL, so the script
            // cannot tell "unknown" apart from "null".
            get { return this.RawNull; }
        }

        /// <summary>
        ///  Formats a given string to raw format that can be output to file and ensures correct output
        ///  if string is a part of blob field.
        /// </summary>
        /// <param name="value">String to be quoted.</param>
        /// <returns>formatted string</returns>
        public override string FormatBlobPartToRaw(string value)
        {
            // The second argument marks a part of a blob, which the blob prefix and suffix wrap as
            // a single literal.
            return Utility.PrepareStringForSqlOutput(value, true);
        }

        /// <summary>
        /// Formats a a string to raw  format.
        /// Also applies quotation marks and replace special characters (like tab) with appropriate escape sequences.
        /// </summary>
        /// <param name="value">String to be quoted.</param>
        /// <returns> String in format suitable for output.</returns>
        public override string FormatToRaw(String value)
        {
            if (value == null)
            {
                return this.RawNull;
            }
            return Utility.PrepareStringForSqlOutput(value, false);
        }

        /// <summary>
        /// Formats a field to raw format that can be output to file if it is not null.
        /// </summary>
        /// <param name="value">Field to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(Field value)
        {
            // A null Field and a Field holding SQL NULL both give the raw null literal.
            if (value == null || value.IsNull)
            {
                return this.RawNull;
            }
            return Utility.PrepareStringForSqlOutput(value.ToString(), false);
        }

        /// <summary>
        /// Formats a datetime to raw format that can be output to file if it is not null.
        /// </summary>
        /// <param name="value">Datetime to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(DateTime value)
        {
            // The date is turned into a string first, so it is quoted and escaped like any other
            // string literal.
            return this.FormatToRaw(ExportVisitorHelpers.DateToSqlString(value));
        }

        /// <summary>
        /// Formats a integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(Int64 value)
        {
            // The invariant culture keeps numbers free of group separators and locale-specific
            // signs, so the server parses them the same on any client culture.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a unsigned integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Unsigned integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(UInt64 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(Int32 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a unsigned integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Unsigned integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(UInt32 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(Int16 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a unsigned integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Unsigned integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(UInt16 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a integer to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Integer to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(Byte value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Formats a double to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Double to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(double value)
        {
            return ExportVisitorHelpers.DoubleToString(value);
        }

        /// <summary>
        /// Formats a bool to raw format that can be output to file.
        /// </summary>
        /// <param name="value">Bool to format.</param>
        /// <returns>Value formatted for output.</returns>
        public override string FormatToRaw(bool value)
        {
            return ExportVisitorHelpers.BoolToBit(value);
        }

        /// <summary>
        /// Gets the raw blob prefix.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="xtype">The Xtype.</param>
        /// <returns>Raw blob prefix for the given type.
        /// Used for processing <c>Field</c> containing non-text data.
        /// </returns>
        public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
        {
            // A binary column's text is hex, so it is wrapped as (N'0x...') and other data as
            // (N'...'). Both share the same closing suffix.
            if (ExportVisitorHelpers.IsBinaryColumn(type, xtype))
            {
                return BINARY_FIELD_AS_TEXT_PREFIX;
            }

            return FIELD_AS_TEXT_PREFIX;
        }

        /// <summary>
        /// Gets the raw blob suffix.
        /// </summary>
        /// <param name="column">Column.</param>
        /// <returns>Raw blob suffix.
        /// Used for processing <c>Field</c> containing non-text data.
        /// </returns>
        public override string GetRawBlobSuffix(IColumn column)
        {
            return FIELD_AS_TEXT_SUFFIX;            
        }
    }
}
