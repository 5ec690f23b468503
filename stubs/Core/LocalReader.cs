// Part of the stand-in for the native log-reading core: reads a file on this machine for the engine agent.
using System;
using System.IO;

namespace SelsaRen.Engine
{
    /// <summary>Opens a file named by its caller, reads blocks of it from an offset and closes it.</summary>
    public class LocalReader
    {
        private readonly string m_fileName;
        private FileStream m_stream;

        public LocalReader(uint sqlProcessId, short dbId, short fileId, string fileName)
        {
            m_fileName = fileName;
        }

        public bool OpenFile()
        {
            if (m_stream == null)
                m_stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            return true;
        }

        public bool ReadFile(ulong offset, uint length, out byte[] buffer, out uint readBytes)
        {
            OpenFile();
            buffer = new byte[length];
            m_stream.Position = (long)offset;
            int total = 0, read;
            while (total < buffer.Length && (read = m_stream.Read(buffer, total, buffer.Length - total)) > 0)
                total += read;
            if (total < buffer.Length)
                Array.Resize(ref buffer, total);
            readBytes = (uint)total;
            return true;
        }

        public void CloseFile()
        {
            m_stream?.Dispose();
            m_stream = null;
        }
    }
}
