/*
 * Supplies one fixed value through the referenced-column interface, whatever row is passed, so a
 * condition can compare a column against a constant.
 */
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    internal class ConstReferencedColumn : IReferencedColumn
    {
        private readonly object m_value;
        public ConstReferencedColumn(object constValue)
        {
            m_value = constValue;
        }
        public object GetValue(IRow row)
        {
            return m_value;
        }
    }
}
