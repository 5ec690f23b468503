/*
 * Reads one cell by column id and normalizes it through OfflineDataReaderHelper.GetValue; GetValue
 * is virtual so subclasses can derive values differently.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    using Engine;
    using OfflineMetadata.Helpers;

    internal class ReferencedColumn : IReferencedColumn
    {
        public ReferencedColumn(int columnId)
        {
            ColumnId = columnId;
        }

        public int ColumnId { get; }

        public virtual object GetValue(IRow row)
        {
            return OfflineDataReaderHelper.GetValue(row[ColumnId].GetValue());
        }
    }
}
