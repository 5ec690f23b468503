/*
 * Builds one string from several cells by passing their normalized values, in column order, to a
 * composite format string.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata.Helpers;

namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    internal class StringFormatReferencedColumn : IReferencedColumn
    {
        private readonly IEnumerable<int> m_columns;
        private readonly string m_format;

        internal StringFormatReferencedColumn(string format, params int[] columns)
        {
            m_format = format;
            m_columns = columns;
        }

        public object GetValue(IRow row)
        {
            var args = new List<object>();
            foreach (var columnId in m_columns)
            {
                args.Add(OfflineDataReaderHelper.GetValue(row[columnId].GetValue()));
            }

            // Invariant culture makes numbers format alike under any thread culture; if the helper
            // returns 7 and "A" for columns 3 and 5, "{0}-{1}" gives "7-A".
            return string.Format(CultureInfo.InvariantCulture, m_format, args.ToArray());
        }
    }
}
