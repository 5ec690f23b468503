/*
 * Supplies one fixed value wherever a referenced column is needed, whatever row is passed.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    using SelsaRen.Engine;

    internal class ConstReferencedColumn : IReferencedColumn
    {
        private readonly object m_value;

        public ConstReferencedColumn(object constValue)
        {
            m_value = constValue;
        }

        public object GetValue(IRow row)
        {
            // The row is unused, so each call returns the object given to the constructor.
            return m_value;
        }
    }
}
