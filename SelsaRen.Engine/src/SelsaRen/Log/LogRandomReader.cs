/*
 * Wraps a log source and a native random-access log reader for managed callers. LogRandomReader
 * owns a NativeLogReaderWrapper and disposes it once, then drops the reference. The wrapper holds
 * a pointer to a native shared-pointer block whose first word is the raw reader pointer; Ptr and
 * Ref read that word, and IsNull checks both levels.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.EngineCore;
using SelsaRen.Log;

namespace SelsaRen.Log
{
    public sealed partial class LogRandomReader : ILogOperationSourceRandomReader, IDisposable
    {
        #region Properties

        LogSource m_source;

        public ILogOperationSource Source { get { return m_source; } }

        NativeLogReaderWrapper m_coreReader;

        LogReadingHint m_readingHint;

        public LogReadingHint ReadingHint { get { return m_readingHint; } }

        #endregion Properties

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Clearing the field after disposing makes a second Dispose call do nothing.
            if (disposing && m_coreReader != null)
            {
                m_coreReader.Dispose();
                m_coreReader = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace SelsaRen.Common
{
    public partial class NativeLogReaderWrapper : IDisposable
    {
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // ReleaseNative runs whether disposing is true or false.
            ReleaseNative();
        }

        public unsafe EngineCore.LogSourceRandomReader* Ptr
        {
            get
            {
                // Dereferences m_ptr without a check, so callers must confirm IsNull is false
                // first.
                return *(EngineCore.LogSourceRandomReader**)m_ptr;
            }
        }

        public unsafe bool IsNull
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The short-circuit avoids dereferencing m_ptr when the block itself is null.
                return m_ptr == null || *(void**)m_ptr == null;
            }
        }

        public unsafe EngineCore.LogSourceRandomReader* Ref
        {
            get
            {
                return *(EngineCore.LogSourceRandomReader**)m_ptr;
            }
        }

        private unsafe std.RandomReaderSharedPtr* m_ptr;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
  		
    }
}
