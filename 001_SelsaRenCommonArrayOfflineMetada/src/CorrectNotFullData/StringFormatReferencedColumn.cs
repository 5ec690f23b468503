/*
 * Builds a text value for a row by reading several columns and formatting them into a composite
 * format string with the invariant culture.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    using System.Collections.Generic;
    using System.Globalization;
    using SelsaRen.Common.OfflineMetadata.Helpers;
    using SelsaRen.Engine;

    internal class StringFormatReferencedColumn : IReferencedColumn
    {
        private readonly string m_format;
        private readonly IEnumerable<int> m_columns;

        internal StringFormatReferencedColumn(string format, IEnumerable<int> columns)
        {
            m_format = format;
            // The sequence is stored as given, not copied, and is enumerated again on each
            // GetValue call.
            m_columns = columns;
        }

        public object GetValue(IRow row)
        {
            var values = new List<object>();
            foreach (var column in m_columns)
            {
                values.Add(OfflineDataReaderHelper.GetValue(row[column].GetValue()));
            }
            // For format "{0}-{1}" and columns whose helper values are 5 and 7, the result is
            // "5-7"; a placeholder beyond the column count throws FormatException.
            return string.Format(CultureInfo.InvariantCulture, m_format, values.ToArray());
        }
    }
}
