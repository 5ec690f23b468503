// Stand-in for the native core's field factory: turns a value of the stand-in server's file (an SQL literal) into
// the core's field record for its column: the value in the managed type the log model expects for the column's
// type, its bytes, and whether it is NULL, a blob or not convertible.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Engine;

namespace SelsaRen.EngineCore
{
    public static class CoreFieldFactory
    {
        private static readonly Encoding s_singleByte = Encoding.GetEncoding(28591);

        /// <summary>The core's row, in the table's column order: one field per column the line names, and, for a
        /// whole row (an inserted or deleted one), NULL for each column it leaves out.</summary>
        public static CoreRow CreateRow(TableDefinition table, List<KeyValuePair<string, string>> values, ushort slot, bool wholeRow)
        {
            var row = new CoreRow { Slot = slot };
            foreach (ColumnDefinition column in table.Columns)
            {
                int index = values.FindIndex(v => string.Equals(v.Key, column.Name, StringComparison.OrdinalIgnoreCase));
                if (index >= 0)
                    row.Fields.Add(CreateField(column, values[index].Value));
                else if (wholeRow)
                    row.Fields.Add(CreateField(column, "NULL"));
            }
            foreach (KeyValuePair<string, string> value in values)
                if (table.FindColumn(value.Key) == null)
                    throw new FormatException("table " + table.FullName + " has no column " + value.Key);
            return row;
        }

        public static CoreField CreateField(ColumnDefinition column, string literal)
        {
            var field = new CoreField { Column = column.ToColumn(), IsBlob = column.IsBlob };
            if (string.Equals(literal, "NULL", StringComparison.OrdinalIgnoreCase))
            {
                field.IsNull = true;
                return field;
            }
            try
            {
                if (column.Type == DatabaseFieldType.SQLVariant)
                {
                    int colon = literal.IndexOf(':');
                    if (colon < 0)
                        throw new FormatException("a sql_variant value is written type:value, e.g. int:5");
                    var inner = new ColumnDefinition { Id = column.Id, TableId = column.TableId, Name = column.Name };
                    LogFile.SetType(inner, literal.Substring(0, colon).Trim());
                    field.Inner = CreateField(inner, literal.Substring(colon + 1).Trim());
                    field.Value = field.Inner.Value;
                    field.Data = field.Inner.Data;
                    return field;
                }
                field.Value = Convert(column, literal, out field.Data);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is XmlException || e is ArgumentException)
            {
                field.IsValid = false;
                field.Error = e.Message;
                field.Data = Encoding.UTF8.GetBytes(literal);
            }
            return field;
        }

        private static object Convert(ColumnDefinition column, string literal, out byte[] data)
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            switch (column.Type)
            {
                case DatabaseFieldType.Char:
                case DatabaseFieldType.VarChar:
                case DatabaseFieldType.Text:
                {
                    string text = Unquote(literal);
                    data = s_singleByte.GetBytes(text);
                    return new SqlString(text);
                }
                case DatabaseFieldType.NChar:
                case DatabaseFieldType.NVarChar:
                case DatabaseFieldType.NText:
                {
                    string text = Unquote(literal);
                    data = Encoding.Unicode.GetBytes(text);
                    return new SqlString(text);
                }
                case DatabaseFieldType.Xml:
                {
                    string text = Unquote(literal);
                    data = Encoding.Unicode.GetBytes(text);
                    return new SqlXml(XmlReader.Create(new StringReader(text), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }));
                }
                case DatabaseFieldType.Binary:
                case DatabaseFieldType.VarBinary:
                case DatabaseFieldType.Image:
                case DatabaseFieldType.Timestamp:
                case DatabaseFieldType.Udt:
                case DatabaseFieldType.HierarchyId:
                case DatabaseFieldType.Geometry:
                case DatabaseFieldType.Geography:
                case DatabaseFieldType.FileStream:
                    data = ParseHex(literal);
                    return new SqlBytes(data);
            }
            string plain = Unquote(literal);
            data = Encoding.UTF8.GetBytes(plain);
            switch (column.Type)
            {
                case DatabaseFieldType.Bit:
                    return plain == "1" || plain.Equals("true", StringComparison.OrdinalIgnoreCase) ? true
                        : plain == "0" || plain.Equals("false", StringComparison.OrdinalIgnoreCase) ? false
                        : throw new FormatException("'" + plain + "' is no bit");
                case DatabaseFieldType.TinyInt: return new SqlByte(byte.Parse(plain, invariant));
                case DatabaseFieldType.SmallInt: return new SqlInt16(short.Parse(plain, invariant));
                case DatabaseFieldType.Int: return new SqlInt32(int.Parse(plain, invariant));
                case DatabaseFieldType.Bigint: return long.Parse(plain, invariant);
                case DatabaseFieldType.Real: return new SqlSingle(float.Parse(plain, invariant));
                case DatabaseFieldType.Float: return new SqlDouble(double.Parse(plain, invariant));
                case DatabaseFieldType.Money:
                case DatabaseFieldType.SmallMoney: return new SqlMoney(decimal.Parse(plain, invariant));
                case DatabaseFieldType.Decimal:
                case DatabaseFieldType.Numeric: return SqlDecimal.Parse(decimal.Parse(plain, NumberStyles.Float, invariant).ToString(invariant));
                case DatabaseFieldType.DateTime:
                case DatabaseFieldType.SmallDateTime: return new SqlDateTime(DateTime.Parse(plain, invariant));
                case DatabaseFieldType.Date:
                case DatabaseFieldType.DateTime2: return DateTime.Parse(plain, invariant);
                case DatabaseFieldType.Time: return TimeSpan.Parse(plain, invariant);
                case DatabaseFieldType.DatetimeOffset: return DateTimeOffset.Parse(plain, invariant);
                case DatabaseFieldType.UniqueIdentifier: return new SqlGuid(Guid.Parse(plain));
                default: throw new FormatException("no value of type " + column.TypeText + " can be read");
            }
        }

        /// <summary>'text' or N'text' with doubled quotes inside; a literal without quotes stays as it is.</summary>
        public static string Unquote(string literal)
        {
            string text = literal.Trim();
            if (text.StartsWith("N'", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(1);
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
                return text.Substring(1, text.Length - 2).Replace("''", "'");
            return text;
        }

        public static byte[] ParseHex(string literal)
        {
            string text = literal.Trim();
            if (!text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                throw new FormatException("a binary value is written 0x…, not '" + literal + "'");
            text = text.Substring(2);
            if (text.Length % 2 != 0)
                text = "0" + text;
            var bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(text.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }
    }
}
