/*
 * Presents an in-memory table's rows as a forward-only data reader. A cursor index starts before
 * the first row and only Read moves it. Every getter reads the field at the cursor, passes its
 * value through OfflineDataReaderHelper.GetValue, and the typed getters then convert that result
 * with Convert or a cast. Getters are meant for use only after Read has returned true.
 */
using System;
using System.Data;
using SelsaRen.Common.ArrayOfflineMetadata.Types;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Engine;

namespace SelsaRen.Common.ArrayOfflineMetadata.Storage
{
    /// <summary>
    /// Reads the rows of an in-memory catalog table forward, one row at a time. Values come back
    /// as plain CLR values (DBNull for NULL); ordinals are the table's column positions.
    /// </summary>
    internal sealed class ArrayTableDataReader : ITableDataReader
    {
        private readonly ArrayTable m_table;
        /// <summary>
        /// -1 places the cursor before the first row, so Current does not point at a row until Read
        /// has run.
        /// </summary>
        private int m_position = -1;
        private bool m_closed;

        internal ArrayTableDataReader(ArrayTable table)
        {
            m_table = table;
        }

        private IField[] Current => m_table.Rows[m_position];

        public IRow CurrentRow => new ArrayRow(m_table, Current);
        public ITable Table => m_table;
        public int FieldCount => m_table.Columns.Count;
        public object this[string name] => GetValue(GetOrdinal(name));
        public object this[int i] => GetValue(i);
        public int Depth => 0;
        public bool IsClosed => m_closed;
        public int RecordsAffected => -1;

        public bool Read()
        {
            // Past the end, or once closed, the cursor is parked at Rows.Count so that later calls
            // also return false. For example, with 2 rows the first two calls move the cursor to 0
            // and then 1, and the third call sees 2 >= 2 and stops.
            if (m_closed || m_position + 1 >= m_table.Rows.Count)
            {
                m_position = m_table.Rows.Count;
                return false;
            }
            m_position++;
            return true;
        }

        public object GetValue(int i) => OfflineDataReaderHelper.GetValue(Current[i].GetValue());

        public int GetValues(object[] values)
        {
            // Copies only as many values as both the array and the row can hold: an array of 3 for
            // a 5-column table fills 3 and returns 3.
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
            {
                values[i] = GetValue(i);
            }
            return count;
        }

        public int GetOrdinal(string name)
        {
            // GetColumnIndex reports an unknown name with a negative index, which is turned into
            // an IndexOutOfRangeException that names the column.
            int index = m_table.GetColumnIndex(name);
            if (index < 0)
            {
                throw new IndexOutOfRangeException(name);
            }
            return index;
        }

        public string GetName(int i) => m_table.GetColumn(i).Name;
        public string GetDataTypeName(int i) => m_table.GetColumn(i).FullTypeDeclaration;
        /// <summary>
        /// Every column reports object, whatever type it declares.
        /// </summary>
        public Type GetFieldType(int i) => typeof(object);
        public bool IsDBNull(int i) => GetValue(i) is DBNull;
        public bool GetBoolean(int i) => Convert.ToBoolean(GetValue(i));
        public byte GetByte(int i) => Convert.ToByte(GetValue(i));
        public char GetChar(int i) => Convert.ToChar(GetValue(i));
        public DateTime GetDateTime(int i) => Convert.ToDateTime(GetValue(i));
        public decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i));
        public double GetDouble(int i) => Convert.ToDouble(GetValue(i));
        public float GetFloat(int i) => Convert.ToSingle(GetValue(i));
        public Guid GetGuid(int i) => (Guid)GetValue(i);
        public short GetInt16(int i) => Convert.ToInt16(GetValue(i));
        public int GetInt32(int i) => Convert.ToInt32(GetValue(i));
        public long GetInt64(int i) => Convert.ToInt64(GetValue(i));
        public string GetString(int i) => Convert.ToString(GetValue(i));

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            var bytes = (byte[])GetValue(i);
            if (buffer == null)
            {
                // A null buffer asks only for the total length of the value.
                return bytes.Length;
            }
            // The count is clamped to both length and the bytes left after fieldOffset, and never
            // goes below zero. With 10 bytes, an offset of 8 and a length of 5 it copies 2; with
            // an offset of 12 it copies 0.
            int count = (int)Math.Max(0, Math.Min(length, bytes.Length - fieldOffset));
            Array.Copy(bytes, fieldOffset, buffer, bufferOffset, count);
            return count;
        }

        public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length)
        {
            // The characters come from the value's conversion to a string, so the same clamping
            // applies to that text.
            var chars = GetString(i).ToCharArray();
            if (buffer == null)
            {
                return chars.Length;
            }
            int count = (int)Math.Max(0, Math.Min(length, chars.Length - fieldOffset));
            Array.Copy(chars, fieldOffset, buffer, bufferOffset, count);
            return count;
        }

        public IDataReader GetData(int i) => throw new NotSupportedException();
        public DataTable GetSchemaTable() => throw new NotSupportedException();
        public bool NextResult() => false;
        /// <summary>
        /// Only sets the flag that Read checks; Dispose goes through here.
        /// </summary>
        public void Close() => m_closed = true;
        public void Dispose() => Close();
    }
}
