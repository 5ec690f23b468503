using System;

namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Compares, matches and converts the plain values held in offline catalog tables.
    /// </summary>
    public static class TypeHelper
    {
        /// <summary>
        /// Orders two values of a column: NULL (DBNull or null) first, numbers by value whatever
        /// their CLR width, strings without regard to case (as a case-insensitive catalog
        /// collation does), binaries byte by byte.
        /// </summary>
        public static int CompareValues(ColumnType type, object value1, object value2)
        {
            bool null1 = value1 == null || value1 is DBNull;
            bool null2 = value2 == null || value2 is DBNull;
            if (null1 || null2)
            {
                return null1 == null2 ? 0 : (null1 ? -1 : 1);
            }
            if (IsNumber(value1) && IsNumber(value2))
            {
                return Convert.ToDecimal(value1).CompareTo(Convert.ToDecimal(value2));
            }
            if (value1 is string || value2 is string)
            {
                return string.Compare(value1.ToString(), value2.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            if (value1 is byte[] bytes1 && value2 is byte[] bytes2)
            {
                for (int i = 0; i < Math.Min(bytes1.Length, bytes2.Length); i++)
                {
                    if (bytes1[i] != bytes2[i])
                    {
                        return bytes1[i].CompareTo(bytes2[i]);
                    }
                }
                return bytes1.Length.CompareTo(bytes2.Length);
            }
            if (value1.GetType() == value2.GetType() && value1 is IComparable comparable)
            {
                return comparable.CompareTo(value2);
            }
            return string.Compare(value1.ToString(), value2.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts a value read from a column of type <paramref name="sourceType"/> for a column
        /// of type <paramref name="destinationType"/>; Type stands for an id that refers to another
        /// catalog row and is kept as an int.
        /// </summary>
        public static object ConvertValue(object value, ColumnType sourceType, ColumnType destinationType)
        {
            if (value == null || value is DBNull || sourceType == destinationType)
            {
                return value;
            }
            switch (destinationType)
            {
                case ColumnType.Type:
                case ColumnType.Int:
                    return Convert.ToInt32(value);
                case ColumnType.SmallInt:
                    return Convert.ToInt16(value);
                case ColumnType.TinyInt:
                case ColumnType.Byte:
                    return Convert.ToByte(value);
                case ColumnType.BigInt:
                    return Convert.ToInt64(value);
                case ColumnType.Char:
                    return Convert.ToString(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// True when two values are equal once each is read as its own column type and the pair is
        /// compared as <paramref name="type"/>.
        /// </summary>
        public static bool EqualsValues(ColumnType type, ColumnType type1, object value1, ColumnType type2, object value2)
        {
            return CompareValues(type, ConvertValue(value1, type1, type), ConvertValue(value2, type2, type)) == 0;
        }

        /// <summary>
        /// The column type that holds a CLR value; values of no specific type are variants.
        /// </summary>
        public static ColumnType GetColumnTypeByValue(object value)
        {
            switch (value)
            {
                case byte _: return ColumnType.TinyInt;
                case short _: return ColumnType.SmallInt;
                case int _: return ColumnType.Int;
                case long _: return ColumnType.BigInt;
                case bool _: return ColumnType.Bit;
                case float _: return ColumnType.Real;
                case double _: return ColumnType.Float;
                case DateTime _: return ColumnType.DateTime;
                case Guid _: return ColumnType.Guid;
                case byte[] _: return ColumnType.VarBinary;
                default: return ColumnType.Variant;
            }
        }

        private static bool IsNumber(object value)
        {
            return value is byte || value is sbyte || value is short || value is ushort || value is int
                   || value is uint || value is long || value is ulong || value is decimal
                   || value is float || value is double;
        }
    }
}
