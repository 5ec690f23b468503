using System;
using System.Text;
using SelsaRen.Engine;
using SelsaRen.Log.Classes.Exporters;

namespace SelsaRen.Log.Classes.Exporters
{
    /// <summary>
    /// Tranforms different types to string form that can be used in constructing
    /// SQL script statements
    /// </summary>
    public sealed class SqlScriptFormatter : Formatter
    {
        /// <summary>
        /// Prefix string for text data
        /// </summary>
        private const string TEXT_PREFIX = "(N'";
        /// <summary>
        /// Suffix string for text data
        /// </summary>
        private const string TEXT_SUFFIX = "')";
        /// <summary>
        /// Collate suffix string
        /// </summary>
        private const string COLLATE_SUFFIX = " COLLATE ";

        /// <summary>
        /// Used visitor
        /// </summary>
        private LogExportVisitor m_visitor;

        /// <summary>
        /// Gets value size output limit
        /// </summary>
        public override ulong ValueSizeOutputLimit
        {
            // Without a visitor the limit falls back to 0.
            get { return (m_visitor != null ? m_visitor.ValueSizeOutputLimit : base.ValueSizeOutputLimit); }
        }

        /// <summary>
        /// Initializes the instance
        /// </summary>
        /// <param name="visitor">Visitor</param>
        public SqlScriptFormatter(LogExportVisitor visitor)
        {
            m_visitor = visitor;
        }

        /// <summary>
        /// Initializes the instance without a visitor
        /// </summary>
        public SqlScriptFormatter()
        {
        }

        /// <summary>
        /// Formats a string to raw
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>Raw string</returns>
        public override string FormatBlobPartToRaw(string value)
        {
            // The flag passed here is true, while whole values use false.
            return Utility.PrepareStringForSqlOutput(value, true);
        }

        /// <summary>
        /// Formats a value to raw
        /// </summary>
        /// <param name="value">String</param>
        /// <returns>String</returns>
        public override string FormatToRaw(string value)
        {
            if (value == null)
                return RawNull;

            return Utility.PrepareStringForSqlOutput(value, false);
        }

        /// <summary>
        /// Formats a DateTime to raw
        /// </summary>
        /// <param name="value">DateTime</param>
        /// <returns>String</returns>
        public override string FormatToRaw(DateTime value)
        {
            // Returned without the string overload, so the date is not put through string
            // preparation for SQL output.
            return ExportVisitorHelpers.DateToSqlString(value);
        }

        /// <summary>
        /// Formats a field to raw
        /// </summary>
        /// <param name="value">The field</param>
        /// <returns>String</returns>
        public override string FormatToRaw(Field value)
        {
            // The null check must come before the Bit cast, which would fail on a null value.
            if (value == null || value.IsNull)
                return RawNull;
            if (value.Column.Type == DatabaseFieldType.Bit)
                return ExportVisitorHelpers.BoolToBit((bool) value.GetValue());

            return value.GetValueAsSqlString();
        }

        /// <summary>
        /// Gets a raw blob prefix
        /// </summary>
        /// <param name="type">Type</param>
        /// <param name="xtype">XType</param>
        /// <returns>String prefix</returns>
        public override string GetRawBlobPrefix(DatabaseFieldType type, int xtype)
        {
            // Binary blobs start with 0x; text blobs open an N'...' literal in parentheses that
            // GetRawBlobSuffix closes.
            return ExportVisitorHelpers.IsBinaryColumn(type, xtype) ? ExportVisitorHelpers.BINARY_DATA_PREFIX : TEXT_PREFIX;
        }

        /// <summary>
        /// Get a raw blob suffix
        /// </summary>
        /// <param name="column">Column</param>
        /// <returns>Suffix</returns>
        public override string GetRawBlobSuffix(IColumn column)
        {
            // Binary blobs need no closing text, which keeps this suffix paired with the prefix
            // above.
            if (ExportVisitorHelpers.IsBinaryColumn(column.Type, column.TypeId))
                return string.Empty;

            StringBuilder collationSuffix = new StringBuilder();
            collationSuffix.Append(TEXT_SUFFIX);
            // COLLATE is added only for collations that the server table knows, e.g. "') COLLATE
            // <name>".
            if (SystemProperties.Instance().CollationExists(column.CollationId))
            {
                collationSuffix.Append(COLLATE_SUFFIX);
                collationSuffix.Append(SystemProperties.Instance().GetCollationName(column.CollationId));
            }
            return collationSuffix.ToString();
        }
    }
}
