/*
 * Wraps a native pointer whose target holds the address of an engine Blob in its first eight
 * bytes, and releases it through DisposeClass. Ptr and Ref both read that stored address, and
 * IsNull reports whether either level is empty.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace SelsaRen.Common
{
    public unsafe partial class BlobHandle : IDisposable
    {
        private void VirtualDisposableConstructorExtension()
        {
            DisposeClass();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeClass();
            else
            {   // Executed by GC
                DisposeClass();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dereferences m_ptr itself, so check IsNull before reading this property.
        /// </summary>
        public SelsaRen.EngineCore.Blob* Ptr
        {
            get
            {
                return (SelsaRen.EngineCore.Blob*)(*(long*)m_ptr);
            }
        }

        public SelsaRen.EngineCore.Blob* Ref
        {
            get
            {
                return (SelsaRen.EngineCore.Blob*)(*(long*)m_ptr);
            }
        }

        public bool IsNull
        {            
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The m_ptr null check comes first, so the stored Blob address is read only when
                // the native object exists.
                return m_ptr == null || (*(long*)m_ptr) == 0;
            }
        }

        private std.NativeBlob* m_ptr;
    }
}
