/*
 * Two comparison kinds, equal and not equal, with fixed numeric values.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public enum ConditionType
    {
        Equal = 0,
        NotEqual = 1
    }
}
