using System;
using System.Data.SqlTypes;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    /// <summary>
    /// Turns field values read from the log or from the offline tables into plain CLR values.
    /// </summary>
    public static class OfflineDataReaderHelper
    {
        /// <summary>
        /// Unwraps a SQL type (SqlInt32, SqlString …) into its CLR value; a SQL NULL or a null
        /// reference becomes DBNull.Value, anything else is returned as it is.
        /// </summary>
        public static object GetValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is INullable nullable && nullable.IsNull)
            {
                return DBNull.Value;
            }
            switch (value)
            {
                case SqlInt32 v: return v.Value;
                case SqlInt16 v: return v.Value;
                case SqlByte v: return v.Value;
                case SqlInt64 v: return v.Value;
                case SqlString v: return v.Value;
                case SqlBoolean v: return v.Value;
                case SqlDateTime v: return v.Value;
                case SqlGuid v: return v.Value;
                case SqlDouble v: return v.Value;
                case SqlSingle v: return v.Value;
                case SqlDecimal v: return v.Value;
                case SqlMoney v: return v.Value;
                case SqlBinary v: return v.Value;
                case SqlBytes v: return v.Value;
                case SqlChars v: return new string(v.Value);
            }
            return value;
        }

        /// <summary>
        /// The value type the offline tables keep for a column of the given SQL type. Character
        /// types are kept as variants (plain strings; char columns become SqlString).
        /// </summary>
        public static ColumnType GetColumnType(DatabaseFieldType type)
        {
            switch (type)
            {
                case DatabaseFieldType.TinyInt: return ColumnType.TinyInt;
                case DatabaseFieldType.SmallInt: return ColumnType.SmallInt;
                case DatabaseFieldType.Int: return ColumnType.Int;
                case DatabaseFieldType.BigInt: return ColumnType.BigInt;
                case DatabaseFieldType.Bit: return ColumnType.Bit;
                case DatabaseFieldType.Real: return ColumnType.Real;
                case DatabaseFieldType.Float: return ColumnType.Float;
                case DatabaseFieldType.SmallMoney: return ColumnType.SmallMoney;
                case DatabaseFieldType.DateTime: return ColumnType.DateTime;
                case DatabaseFieldType.UniqueIdentifier: return ColumnType.Guid;
                case DatabaseFieldType.Timestamp: return ColumnType.Timestamp;
                case DatabaseFieldType.Binary:
                case DatabaseFieldType.VarBinary:
                case DatabaseFieldType.ImageN:
                    return ColumnType.VarBinary;
                case DatabaseFieldType.Char:
                case DatabaseFieldType.VarChar:
                case DatabaseFieldType.NChar:
                case DatabaseFieldType.NVarChar:
                case DatabaseFieldType.SqlVariant:
                    return ColumnType.Variant;
                default:
                    return ColumnType.Unknown;
            }
        }
    }
}
