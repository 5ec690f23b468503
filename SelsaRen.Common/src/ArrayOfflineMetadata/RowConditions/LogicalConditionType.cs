/*
 * Two ways of combining conditions, And and Or, with fixed values.
 */
namespace SelsaRen.Common.ArrayOfflineMetadata.RowConditions
{
    public enum LogicalConditionType
    {
        And = 0,
        Or = 1,
    }
}
