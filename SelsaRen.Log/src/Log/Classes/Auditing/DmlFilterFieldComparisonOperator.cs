/*
 * Comparison operators for DML filter fields, numbered consecutively upward from 20050530.
 */
namespace SelsaRen.Log.Classes.Auditing
{
    public enum DmlFilterFieldComparisonOperator
    {
        Equal = 20050530,
        NotEqual,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual,
        Like,
        IsNull
    }
}
