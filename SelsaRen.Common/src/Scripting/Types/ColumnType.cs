namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// The kind of value a column of an offline catalog table holds. Unknown (the default) means
    /// "take it from the value". Type is used as a conversion target only: the value is an id
    /// that refers to another catalog row (a type, object or schema id).
    /// </summary>
    public enum ColumnType
    {
        Unknown = 0,
        BigInt,
        Bit,
        Byte,
        Char,
        DateTime,
        Float,
        Guid,
        Int,
        Real,
        SmallInt,
        SmallMoney,
        Timestamp,
        TinyInt,
        VarBinary,
        Variant,
        Type
    }
}
