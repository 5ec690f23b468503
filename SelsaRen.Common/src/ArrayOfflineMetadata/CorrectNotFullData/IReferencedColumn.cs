/*
 * Contract for deriving one value from a row, used by ReferencedData.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.CorrectNotFullData
{
    using Engine;

    internal interface IReferencedColumn
    {
        object GetValue(IRow row);
    }
}
