using System.Globalization;
using SelsaRen.Engine;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// This class can format all data in the setup that is needed for creating CSV export file
	/// </summary>
	public class CsvFormatter : Formatter
    {
        private const string BEGIN_QUOTE_FORMAT = "\"{0}";
        private const string END_QUOTE = "\"";

        private const string DOUBLE_QUOTES_COLUMN_FORMAT = "\"{0}\"";

        private const string EMPTY_RAW_VALUE = "\"\"";

        #region overridden methods

        /// <summary>
        /// Getting raw value if string value is not available
        /// </summary>
        public override string RawNotAvailable
        {
            get { return EMPTY_RAW_VALUE; }
        }

        /// <summary>
        /// Getting raw value if string value is NULL
        /// </summary>
        public override string RawNull
        {
            get { return "\"NULL\""; }
        }

        /// <summary>
        /// Converts text to acceptable output format
        /// </summary>
        /// <param name="value">Textual value which needs formatting</param>
        /// <returns>Formatted text raw value</returns>
        public override string FormatBlobPartToRaw(string value)
        {
            // Not wrapped in quotes, because blob parts are written between GetRawBlobPrefix and
            // GetRawBlobSuffix, which supply the quotes.
            return ExportVisitorHelpers.FixDoubleQuotes(ExportVisitorHelpers.FixNonPrintCharsExceptTab(value));
        }

        /// <summary>
        /// Converts text to acceptable output format
        /// </summary>
        /// <param name="value">Textual value which needs formatting</param>
        /// <returns>Formatted text raw value</returns>
        public override string FormatToRaw(string value)
        {
            // Quotes are escaped before the value is wrapped. Otherwise an embedded quote would
            // end the cell early.
            return string.Format(CultureInfo.CurrentCulture, DOUBLE_QUOTES_COLUMN_FORMAT, ExportVisitorHelpers.FixDoubleQuotes(ExportVisitorHelpers.FixNonPrintCharsExceptTab(value)));
        }

        /// <summary>
        /// Converts value to acceptable output format
        /// </summary>
        /// <param name="value">Value which needs formatting</param>
        /// <returns>Formatted text raw value</returns>
        public override string FormatToRaw(Field value)
        {
            // Bit columns are written in the form produced by BoolToBit instead of the boolean's
            // ToString text. This assumes GetValue returns a bool for Bit columns.
            if (value.Column.Type == DatabaseFieldType.Bit)
            {
                return FormatToRaw(ExportVisitorHelpers.BoolToBit((bool)value.GetValue()));
            }

			return FormatToRaw(value.ToString());
        }

        /// <summary>
        /// Converts value to acceptable output format
        /// </summary>
        /// <param name="type">Value type</param>
        /// <param name="xtype">Value data type id</param>
        /// <returns>Proper value separator raw values</returns>
        public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
        {
			// Opens the quote that GetRawBlobSuffix closes. Binary columns get their prefix inside
			// the quotes.
			return string.Format(CultureInfo.CurrentCulture, BEGIN_QUOTE_FORMAT, ExportVisitorHelpers.GetPrefixOnlyIfBinaryColumn(type, xtype));
        }

        /// <summary>
        /// Converts value blob suffix to acceptable
        /// </summary>
        /// <param name="column">Column value type</param>
        /// <returns>Proper value separator raw value</returns>
        public override string GetRawBlobSuffix(IColumn column)
        {
            return END_QUOTE;
        }
        #endregion
    }
}
