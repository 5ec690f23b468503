/*
 * Logical operators joining DML filter fields: And is 20050530 and Or is the next value.
 */
namespace SelsaRen.Log.Classes.Auditing
{
    public enum DmlFilterFieldLogicalOperator
    {
        And = 20050530,
        Or
    }
}
