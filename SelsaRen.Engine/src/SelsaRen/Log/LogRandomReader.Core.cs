using SelsaRen.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Log
{
    /// <summary>The half of LogRandomReader that reads an operation by its LSN through the core's reader.</summary>
    public sealed partial class LogRandomReader
    {
        internal LogRandomReader(LogSource source, NativeLogReaderWrapper coreReader, LogReadingHint readingHint)
        {
            m_source = source;
            m_coreReader = coreReader;
            m_readingHint = readingHint;
        }

        /// <summary>The operation with this LSN, or null if the source has none.</summary>
        public unsafe ILogOperation ReadLogOperation(Lsn lsn)
        {
            var reader = (CoreRandomReader)NativeHeap.Target(m_coreReader.Ptr->Record);
            return reader.Read(lsn, m_readingHint);
        }
    }
}
