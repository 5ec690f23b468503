using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

using SelsaRen.Common;
using SelsaRen.Engine;

namespace SelsaRen.Log
{
	public sealed partial class TableDataReader : ITableDataReader
	{
		#region Fields

		// Common
		private DataSource m_dataSource;
		/// <summary>
		/// Serialises the end-of-data finalisation in Read against the background threads.
		/// </summary>
		private object m_monitor;
		/// <summary>
		/// Padding fields keep the fields the reading and converting threads each write on separate
		/// cache lines, avoiding false sharing between the threads.
		/// </summary>
		private readonly CpuCacheLineSeparator m_separator1;
		private NativeTableReaderWrapper m_pImpl;
		private readonly CpuCacheLineSeparator m_separator2;

		// Reading
		private Thread m_readThread;
		private ITable m_table;
		private Exception m_readException;
		private readonly CpuCacheLineSeparator m_separator3;
		/// <summary>
		/// Raw records pass from the read thread to the convert thread; converted rows then pass
		/// from the convert thread to Read. Each buffer has exactly one producer and one consumer.
		/// </summary>
		private readonly OneOnOneBoundedBuffer<RawLogRecord> m_readRows;
		private readonly CpuCacheLineSeparator m_separator4;

		// Conversion
		private Row m_currentRow;
		private Dictionary<int, int> m_ordinalToColumnId;
		private Dictionary<string, int> m_nameToOrdinal;
		private Thread m_convertThread;
		private const int ROWS_QUEUE_SIZE = 5000;
		private readonly OneOnOneBoundedBuffer<Row> m_convertedRows;
		private Exception m_convertException;
		private bool m_closed;

		#endregion Fields

		#region Properties

		// ITableDataReader

		/// <summary>
		/// Data structure, representing row at the current (table data reader) location.
		/// </summary>
		public IRow CurrentRow
		{
			get
			{
				Debug.Assert(null != m_currentRow);
				return m_currentRow;
			}
		}

		/// <summary>
		/// Table, which is a source of the data.
		/// </summary>
		public ITable Table
		{
			get
			{
				Debug.Assert(null != m_table);
				return m_table;
			}
		}

		/// <summary>
		/// Number of columns in the current (internal) result set.
		/// </summary>
		public int FieldCount
		{
			get
			{
				Debug.Assert(null != m_currentRow);
				return m_currentRow.Count;
			}
		}

		/// <summary>
		/// Get the column value as an object given its field name.
		/// </summary>
		/// <param name="name">Column name.</param>
		/// <returns>The column value.</returns>
		public object this[string name]
		{
			get
			{
				// A missing name or a non-Field value yields null rather than an exception.
				return m_currentRow[name] as Field;
			}
		}

		/// <summary>
		/// Get the column value as an object given its zero based position.
		/// </summary>
		/// <param name="ordinalPosition">Zero based column position.</param>
		/// <returns>The column value.</returns>
		public object this[int ordinalPosition]
		{
			get
			{
				return GetField(ordinalPosition);
			}
		}

		#endregion Properties

		#region IDataRecord

		/// <summary>
		/// Gets the name of a field.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		/// <returns>Field's name.</returns>
		public string GetName(int columnOrdinal)
		{
			return m_table[ConvertOrdinalToColumnId(columnOrdinal)].Name;
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		public string GetDataTypeName(int columnOrdinal)
		{
			// NotSupported
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		public Type GetFieldType(int columnOrdinal)
		{
			// NotSupported
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		public object GetValue(int columnOrdinal)
		{
			// NotSupported
			throw new NotSupportedException();
		}

		/// <summary>
		/// Populates an array with the field values of the current row.
		/// </summary>
		/// <remarks>
		/// The array should have an element for each field in the current row to ensure that
		/// all field data gets copied to the supplied array.
		/// </remarks>
		/// <param name="values">Array receiving the field values of the current row.</param>
		/// <returns>Number of columns actually moved to the values array.</returns>
		public int GetValues(object[] values)
		{
			int valuesCount = 0;

			foreach (Field field in m_currentRow.Fields)
			{
				// Copies at most values.Length fields; extra fields are dropped and the count
				// actually written is returned.
				if (valuesCount >= values.Length)
				{
					break;
				}

				values[valuesCount++] = field.GetValue();
			}

			return valuesCount;
		}

		/// <summary>
		/// Get an Integer representing the column ordinal from the column name.
		/// </summary>
		/// <param name="columnName">Column name.</param>
		/// <returns>Ordinal of the Fields.</returns>
		public int GetOrdinal(string columnName)
		{
			// Lookup the name
			if (m_nameToOrdinal.ContainsKey(columnName))
			{
				return m_nameToOrdinal[columnName];
			}
			// IndexOutOfRangeException matches what IDataRecord callers expect for unknown names.
			throw new IndexOutOfRangeException(string.Format("Column {0} doesn't exist.", columnName));
		}

		/// <summary>
		/// Reads a stream of bytes from the specified column offset into the buffer
		/// as an array, starting at the given buffer offset. 
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		/// <param name="fieldOffset">Field offset.</param>
		/// <param name="buffer">Buffer.</param>
		/// <param name="bufferOffset">Buffer offset.</param>
		/// <param name="length">Length.</param>
		/// <returns>The actual number of bytes read.</returns>
		public long GetBytes(int columnOrdinal, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			return GetSqlBytes(columnOrdinal).Read(fieldOffset, buffer, bufferOffset, length);
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		[return: MarshalAs(UnmanagedType.U2)]
		public char GetChar(int columnOrdinal)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public long GetChars(int columnOrdinal, long dataIndex, char[] buffer, int bufferIndex, int length)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inherited interface: Get a data reader.
		/// Always returns null since the fields are not hierarchical.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		/// <returns>Always null.</returns>
		public IDataReader GetData(int columnOrdinal)
		{
			return null;
		}

		/// <summary>
		/// Return whether the field is missing or contains a null value.
		/// </summary>
		/// <returns>True/false.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsDBNull(int columnOrdinal)
		{
			Field value = GetField(columnOrdinal);
			return ((null == value) || (value.IsNull));
		}

		/// <summary>
		/// Current nesting depth.
		/// </summary>
		public int Depth
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Data reader closing indicator for clients.
		/// </summary>
		public bool IsClosed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_closed;
			}
		}

		/// <summary>
		/// Rows affected by a transaction.
		/// </summary>
		public int RecordsAffected
		{
			get
			{
				return -1;
			}
		}

		/// <summary>
		/// Closes current transaction data reader.
		/// </summary>
		public void Close()
		{
			m_closed = true;
			StopThreads();
		}

		/// <summary>
		/// Get schema table.
		/// </summary>
		/// <returns>Schema table.</returns>
		public DataTable GetSchemaTable()
		{
			// Not implemented, returns null.
			return null;
		}

		/// <summary>
		/// Moves to the next result set.
		/// </summary>
		/// <returns>Always false, there is only one result set.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool NextResult()
		{
			// Always return false since in out case there are no multiple resultsets.
			return false;
		}

		/// <summary>
		/// Moves to the next row in a result set.
		/// </summary>
		/// <returns>True if there are more rows, false otherwise.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Read()
		{
			// Try to dequeue the current operation from the ready queue.
			Row current = m_convertedRows.Dequeue();

			// Check if there is a current row in the queue.
			if (null != current)
			{
				// Set the current row ready.
				m_currentRow = current;

				// At least this "Read()" method can be considered as successful.
				// Since it means that the current row is read and is ready.
				return true;
			}
			else
			{
				// No more rows in the queue.
				// Do the finalization.
				using (new Lock(m_monitor))
				{
					// First of all destroy the threads.
					m_readThread = null;
					m_convertThread = null;

					// Check if there is an exception that reading thread
					// might have cached.
					Exception exception = m_readException;
					// A failure on the read thread is reported ahead of any convert-thread
					// failure, and only after all queued rows have been consumed.
					if (null != exception)
					{
						throw exception;
					}

					// Check if there is an exception that converting thread
					// might have cached.
					exception = m_convertException;
					if (null != exception)
					{
						throw exception;
					}

					// Clear the current row, to make sure that
					// no fault referencing proceeds if that's being done.
					m_currentRow = null;

					// The internal read operation is done, return false.
					m_closed = true;
				}
			}

			// No more records.
			return false;
		}

		#endregion IDataRecord

		#region ITableDataReader

		#region Private

		/// <summary>
		/// Private field accessor.
		/// </summary>
		/// <param name="columnName">Column name.</param>
		/// <returns>Field from database.</returns>
		private Field GetField(string columnName)
		{
			return m_currentRow[columnName];
		}

		/// <summary>
		/// Private field accessor.
		/// </summary>
		/// <param name="columnIndex">Column index.</param>
		/// <returns>Field from database.</returns>
		private Field GetField(int columnIndex)
		{
			int columnId = ConvertOrdinalToColumnId(columnIndex);
			return m_currentRow[columnId];
		}

		/// <summary>
		/// Service for converting column ordinals to column IDs.
		/// </summary>
		/// <param name="columnOrdinal">Column ordinal.</param>
		/// <returns>Column ID.</returns>
		private int ConvertOrdinalToColumnId(int columnOrdinal)
		{
			// Ordinals are mapped through a dictionary because column IDs need not be contiguous.
			if (m_ordinalToColumnId.ContainsKey(columnOrdinal))
			{
				return m_ordinalToColumnId[columnOrdinal];
			}
			throw new IndexOutOfRangeException(string.Format("Column {0} is out of range.", columnOrdinal));
		}

		/// <summary>
		/// Reading thread entry point.
		/// </summary>
		private static void ReadThreadEntryPoint(Object state)
		{
			// The thread argument is always this reader, passed in by StartThreads.
			TableDataReader reader = state as TableDataReader;
			reader.InternalRead();
		}

		/// <summary>
		/// Converting thread entry point.
		/// 
		/// This thread converts rows read with reading thread to <see cref="Row" />.
		/// </summary>
		private static void ConvertThreadEntryPoint(Object state)
		{
			TableDataReader reader = state as TableDataReader;
			reader.InternalConvert();
		}

		/// <summary>
		/// Start reading and converting threads.
		/// </summary>
		private void StartThreads()
		{
			// Create reading thread.
			Thread readThread = new Thread(ReadThreadEntryPoint);
			// The read thread is started before the convert thread, which consumes its output.
			m_readThread = readThread;
			readThread.Start(this);

			// Create converting thread.
			Thread convertThread = new Thread(ConvertThreadEntryPoint);
			m_convertThread = convertThread;
			convertThread.Start(this);
		}

		/// <summary>
		/// Stop reading and converting threads, if they are still running.
		/// </summary>
		private void StopThreads()
		{
			Thread readThread;
			Thread convertThread;
			using (new Lock(m_monitor))
			{
				readThread = m_readThread;
				convertThread = m_convertThread;
				m_readThread = null;
				m_convertThread = null;
			}
			foreach (Thread thread in new Thread[] { readThread, convertThread })
			{
				if (null != thread && thread != Thread.CurrentThread)
				{
					thread.Abort();
					thread.Join();
				}
			}
		}

		/// <summary>
		/// Get TableDataReader field value for BLOB types as SqlBytes.
		/// </summary>
		private SqlBytes GetSqlBytes(int columnOrdinal)
		{
			Field field = GetField(columnOrdinal);
			SqlBytes bytes = field.GetValue() as SqlBytes;
			if (null == bytes)
			{
				// Raised when the field does not hold a SqlBytes value, so GetBytes works only on
				// binary columns.
				throw new LogException("Internal error (27)");
			}
			return bytes;
		}

		#endregion Private

		[HandleProcessCorruptedStateExceptions]
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Close();
				if (null != m_pImpl)
				{
					m_pImpl.Dispose();
					m_pImpl = null;
				}
			}
		}

		#region IDisposable implementation

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable implementation

		#endregion ITableDataReader
	}
}

namespace SelsaRen.Common
{
	public partial class NativeTableReaderWrapper : IDisposable
	{
		private unsafe std.TableReaderSharedPtr* m_ptr;

		public unsafe void Reset(EngineCore.NativeTableDataReader* ptr)
		{
			// Does nothing when no native block exists.
			std.TableReaderSharedPtr* block = m_ptr;
			if (block != null)
			{
				global::Module1.ResetNativeTableDataReader(block, ptr);
			}
		}

		public unsafe EngineCore.NativeTableDataReader* Ptr
		{
			get
			{
				// m_ptr points to a block whose first slot holds the reader pointer; this
				// dereference requires m_ptr to be non-null.
				return *(EngineCore.NativeTableDataReader**)m_ptr;
			}
		}

		public unsafe EngineCore.NativeTableDataReader* Ref
		{
			get
			{
				return *(EngineCore.NativeTableDataReader**)m_ptr;
			}
		}

		public unsafe bool IsNull
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Null either when no block exists or when the block's stored pointer is null;
				// this check is what makes Ptr and Ref safe to call.
				return m_ptr == null || *(void**)m_ptr == null;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			ReleaseNative();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
