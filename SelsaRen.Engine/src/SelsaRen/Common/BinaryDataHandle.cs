/*
 * Wraps a core-owned holder of binary data and frees it through Dispose or, failing that, the
 * finalizer. FileStreamEntry keeps a FILESTREAM value only as the path of its file.
 */
using System;
using System.Runtime.InteropServices;
using SelsaRen.EngineCore;

namespace SelsaRen.Common
{
    /// <summary>Owns binary data of the native core.</summary>
    public unsafe sealed class BinaryDataHandle : IDisposable
    {
        /// <summary>
        /// Points to the holder; the binary data itself is reached through the holder's Ptr field.
        /// </summary>
        private std.NativeBinaryData* m_ptr;

        public BinaryDataHandle(std.NativeBinaryData* data)
        {
            m_ptr = data;
        }

        ~BinaryDataHandle()
        {
            Release();
        }

        public BinaryData* Ptr
        {
            get { return m_ptr->Ptr; }
        }

        /// <summary>
        /// True when either the holder or the data it points to is missing; check it before reading
        /// Ptr, which dereferences the holder.
        /// </summary>
        public bool IsNull
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_ptr == null || m_ptr->Ptr == null; }
        }

        public void Dispose()
        {
            Release();
            // Release has already run, so the finalizer would have nothing left to do.
            GC.SuppressFinalize(this);
        }

        private void Release()
        {
            std.NativeBinaryData* ptr = m_ptr;
            // The field is cleared before deletion so later IsNull calls report null.
            m_ptr = null;
            NativeHeap.DeleteHolder(ptr);
        }
    }

    /// <summary>A FILESTREAM value: the file that holds it.</summary>
    [Serializable]
    public sealed class FileStreamEntry
    {
        public FileStreamEntry(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
