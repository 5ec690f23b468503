/*
 * Turns log field values into text: the base visitor returns an XML field's value as it is and
 * picks a date-time format by fractional-second scale. The SQL visitor builds string literals with
 * an N prefix for Unicode types, doubled quotes and, when the server knows the collation, the
 * collation suffix and name.
 */
using System.Data.SqlTypes;
using System.Text;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
    internal partial class FieldToStringVisitor
    {
        public virtual object Visit(IncomparableFieldImplementation<SqlXml> field)
        {
            // VariableSize value
            return field.Value.Value;
        }

        /// <summary>The format for the column's fractional-second scale; scales outside 0..7 take the largest.</summary>
        protected static string GetDateTimeFormatByScale(string[] formatsByScale, int scale)
        {
            // A scale below zero or past the end of the array falls back to the last format. For
            // example, with eight formats, a scale of 9 becomes 7.
            if (scale < 0 || scale >= formatsByScale.Length)
                scale = formatsByScale.Length - 1;
            return formatsByScale[scale];
        }
    }

    internal partial class FieldToSqlStringVisitor
    {
        /// <summary>A string literal: N'…' for Unicode columns, quotes doubled, and the column's collation if the
        /// server knows it.</summary>
        private static string PrepareForSql(string value, IColumn column)
        {
            // The capacity covers the N prefix and the two quotes. Doubled quotes or a collation
            // only make the string grow past it.
            StringBuilder sb = new StringBuilder(value.Length + 3);
            if (IsUnicode(column.Type))
                sb.Append('N');
            sb.Append(SINGLE_QUOTE);
            // Doubling each quote keeps the value inside the literal, so O'Neil becomes 'O''Neil'.
            sb.Append(value.Replace("'", "''"));
            sb.Append(SINGLE_QUOTE);
            // The COLLATE part is added only when SystemProperties knows the column's collation
            // id.
            if (SystemProperties.Instance().CollationExists(column.CollationId))
            {
                sb.Append(COLLATE_SUFFIX);
                sb.Append(SystemProperties.Instance().GetCollationName(column.CollationId));
            }
            return sb.ToString();
        }

        private static bool IsUnicode(DatabaseFieldType type)
        {
            // Xml counts as Unicode here, so its literals also get the N prefix.
            return type == DatabaseFieldType.NChar || type == DatabaseFieldType.NVarChar || type == DatabaseFieldType.NText
                || type == DatabaseFieldType.Xml;
        }
    }
}
