using System;
using System.IO;
using System.Text;
using SelsaRen.Common.Db;

namespace SelsaRen.Log.Classes.Exporters
{
	/// <summary>
	/// Stream that buffers incoming data, and when flush is called 
	///	it invokes SQL execution for buffered data.
	/// </summary>
	class DatabaseStreamWriter : Stream
	{
		private readonly MemoryStream m_bufferMemoryStream = new MemoryStream();
		private readonly StreamWriter m_errorWriter;

		public DatabaseStreamWriter(Database database, Stream errorStream)
		{
			CurrentDatabase = database ?? throw new ArgumentNullException(nameof(database));
			HasExecutionErrors = false;
			m_errorWriter = new StreamWriter(errorStream);
		}

		#region override methods

		public override bool CanRead => false;

		public override bool CanSeek => false;

		public override bool CanWrite => true;

		/// <summary>
		/// Gets the length of the bufferMemoryStream (in bytes).
		/// </summary>
		public override long Length => m_bufferMemoryStream.Length;

		/// <summary>
		/// Gets the position within the bufferMemoryStream.
		/// </summary>
		public override long Position
		{
			get => m_bufferMemoryStream.Position;
			set => m_bufferMemoryStream.Position = value;
		}

		#endregion


		private Database CurrentDatabase { get; }

		public bool HasExecutionErrors { get; set; }

		public void ExecuteScript(string sqlScript)
		{
			// Ignore empty scripts
			if (string.IsNullOrWhiteSpace(sqlScript))
			{
				return;
			}

			// Ensure that database is connected
			if (!CurrentDatabase.Connected)
			{
				CurrentDatabase.Connect();
			}

			// Cleared first so messages from a previous script are not reported again for this
			// one.
			CurrentDatabase.ClearErrors();
			CurrentDatabase.Execute(sqlScript);

			foreach (var message in CurrentDatabase.SQLServerMessages)
			{
				// We need to ignore errors such as "duplicate key", since we do not have a reliable mechanism
				// to prevent duplicates. 
				if (message.Severity > 10 && message.MsgId != 2627)
				{
					HasExecutionErrors = true;
					m_errorWriter.WriteLine(message.Message);
				}
			}
		}

		public override void Flush()
		{
			// Executes the stream as TSQL batch
			var sqlScript = GetSqlScriptFromBuffer();
			// The buffer is read from position 0 and executed before being truncated. Reordering
			// would run an empty script or lose data.
			ExecuteScript(sqlScript);

			// Resets bufferMemoryStream to zero
			m_bufferMemoryStream.Position = 0;
			m_bufferMemoryStream.SetLength(0);
			// Flushed on every Flush so error text reaches errorStream even if the writer is never
			// disposed.
			m_errorWriter.Flush();
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			// Only the buffer is affected; nothing is executed.
			m_bufferMemoryStream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			m_bufferMemoryStream.Write(buffer, offset, count);
		}

		private string GetSqlScriptFromBuffer()
		{
			m_bufferMemoryStream.Position = 0;

			// The buffer is decoded as UTF-16, so writers feeding this stream must use Unicode
			// encoding or the script text will be garbled.
			return new StreamReader(m_bufferMemoryStream, Encoding.Unicode).ReadToEnd();
		}
	}
}
