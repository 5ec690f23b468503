/*
 * Reads a table's rows from a native table reader in two stages joined by bounded buffers.
 * InternalRead moves core rows into m_readRows, and InternalConvert turns them into Row objects in
 * m_convertedRows. Each stage stores any exception in a field instead of letting it escape, and
 * always marks its buffer ended so the next stage can finish. The typed getters unwrap Sql* values
 * before converting them. The wrapper classes hold native reader pointers and release them through
 * NativeHeap.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of TableDataReader that starts it and feeds it: one thread reads the core's raw rows, another
    /// turns them into rows, and Read takes them; the typed getters convert a field's value.</summary>
    public sealed partial class TableDataReader
    {
        internal unsafe TableDataReader(DataSource dataSource, ITable table, NativeTableReaderWrapper reader)
        {
            m_dataSource = dataSource;
            m_table = table;
            m_pImpl = reader;
            m_monitor = new object();
            m_readRows = new OneOnOneBoundedBuffer<RawLogRecord>(ROWS_QUEUE_SIZE);
            m_convertedRows = new OneOnOneBoundedBuffer<Row>(ROWS_QUEUE_SIZE);
            m_ordinalToColumnId = new Dictionary<int, int>();
            m_nameToOrdinal = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            // Ordinals count from 0 in ColumnIds order; for example, ids 5 and 9 become ordinals 0
            // and 1. Names match case-insensitively, and a repeated name keeps the later ordinal.
            int ordinal = 0;
            foreach (int columnId in table.ColumnIds)
            {
                m_ordinalToColumnId[ordinal] = columnId;
                m_nameToOrdinal[table[columnId].Name] = ordinal;
                ordinal++;
            }
            // Called last, after both buffers and both maps exist.
            StartThreads();
        }

        private unsafe void InternalRead()
        {
            try
            {
                var rows = (IEnumerator<CoreRow>)NativeHeap.Target(m_pImpl.Ptr->Record);
                // m_closed is checked before each MoveNext, so closing stops reading after the
                // current row.
                while (!m_closed && rows.MoveNext())
                    m_readRows.Enqueue(new RawLogRecord(rows.Current));
            }
            catch (Exception e)
            {
                m_readException = e;
            }
            finally
            {
                // Runs after success, closing or failure alike, so InternalConvert's loop over
                // m_readRows can end.
                m_readRows.EnqueueEnd();
            }
        }

        private void InternalConvert()
        {
            try
            {
                // Each row is built with no owning operation and treated as after-operation data.
                foreach (RawLogRecord record in m_readRows)
                    m_convertedRows.Enqueue(Row.Create(null, BlobDataToOperationRelation.AfterOperation, m_table, record.Row));
            }
            catch (Exception e)
            {
                m_convertException = e;
            }
            finally
            {
                m_convertedRows.EnqueueEnd();
            }
        }

        /// <summary>The value of the field at this ordinal without its Sql* wrapper.</summary>
        private object GetPlainValue(int columnOrdinal)
        {
            object value = GetField(columnOrdinal).GetValue();
            // Sql* types implement INullable, and their Value property is read by reflection; for
            // example, a SqlInt32 holding 7 becomes the int 7. A null Sql* value makes the Value
            // getter throw.
            if (value is INullable)
                value = value.GetType().GetProperty("Value").GetValue(value, null);
            return value;
        }

        /// <summary>
        /// The Convert calls throw when a value is out of range; for example, GetInt32 on the long
        /// 5000000000 raises OverflowException.
        /// </summary>
        public bool GetBoolean(int columnOrdinal) { return Convert.ToBoolean(GetPlainValue(columnOrdinal)); }
        public byte GetByte(int columnOrdinal) { return Convert.ToByte(GetPlainValue(columnOrdinal)); }
        public DateTime GetDateTime(int columnOrdinal) { return Convert.ToDateTime(GetPlainValue(columnOrdinal)); }
        public decimal GetDecimal(int columnOrdinal) { return Convert.ToDecimal(GetPlainValue(columnOrdinal)); }
        public double GetDouble(int columnOrdinal) { return Convert.ToDouble(GetPlainValue(columnOrdinal)); }
        public float GetFloat(int columnOrdinal) { return Convert.ToSingle(GetPlainValue(columnOrdinal)); }
        /// <summary>
        /// A plain cast, so the value must already be a Guid; any other type throws
        /// InvalidCastException.
        /// </summary>
        public Guid GetGuid(int columnOrdinal) { return (Guid)GetPlainValue(columnOrdinal); }
        public short GetInt16(int columnOrdinal) { return Convert.ToInt16(GetPlainValue(columnOrdinal)); }
        public int GetInt32(int columnOrdinal) { return Convert.ToInt32(GetPlainValue(columnOrdinal)); }
        public long GetInt64(int columnOrdinal) { return Convert.ToInt64(GetPlainValue(columnOrdinal)); }
        public string GetString(int columnOrdinal) { return Convert.ToString(GetPlainValue(columnOrdinal)); }
    }
}

namespace SelsaRen.Common
{
    /// <summary>The half of NativeTableReaderWrapper that owns the core's table reader.</summary>
    public partial class NativeTableReaderWrapper
    {
        internal unsafe NativeTableReaderWrapper(std.TableReaderSharedPtr* reader)
        {
            m_ptr = reader;
        }

        ~NativeTableReaderWrapper()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            // The field is cleared before the holder is deleted, so it never points at a freed
            // holder.
            std.TableReaderSharedPtr* ptr = m_ptr;
            m_ptr = null;
            NativeHeap.DeleteHolder(ptr);
        }
    }

    /// <summary>The half of NativeLogReaderWrapper that owns the core's random reader.</summary>
    public partial class NativeLogReaderWrapper
    {
        internal unsafe NativeLogReaderWrapper(std.RandomReaderSharedPtr* reader)
        {
            m_ptr = reader;
        }

        ~NativeLogReaderWrapper()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            std.RandomReaderSharedPtr* ptr = m_ptr;
            m_ptr = null;
            NativeHeap.DeleteHolder(ptr);
        }
    }
}
