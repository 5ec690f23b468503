/*
 * Classifies a transaction as user or system, with Unknown as 0; the values are 0, 1 and 3.
 */
namespace SelsaRen.Engine
{
    public enum TransactionType
    {
        Unknown = 0,
        User = 1,
        System = 3
    }
}
