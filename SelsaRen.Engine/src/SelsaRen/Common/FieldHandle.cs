/*
 * Holds a native pointer whose target stores the address of an engine DatabaseField, and frees it
 * via DisposeClass. Ptr and Ref both dereference that first eight-byte slot, so read IsNull before
 * either.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices; 

namespace SelsaRen.Common
{
    public unsafe partial class FieldHandle : IDisposable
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

        /// <summary>
        /// Runs the disposing path, then GC.SuppressFinalize so the runtime does not finalize this
        /// object afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);

            GC.SuppressFinalize(this);
        }

        public SelsaRen.EngineCore.DatabaseField* Ptr
        {
            get
            {
                return (SelsaRen.EngineCore.DatabaseField*)(*(long*)m_ptr);
            }
        }        
        
        public SelsaRen.EngineCore.DatabaseField* Ref
        {
            get
            {
                return (SelsaRen.EngineCore.DatabaseField*)(*(long*)m_ptr);
            }
        }

        public bool IsNull
        {            
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // True when there is no native object or its stored field address is zero; the
                // m_ptr test guards the dereference.
                return m_ptr == null || (*(long*)m_ptr) == 0;
            }
        }

        private std.NativeField* m_ptr;
        
    }
}
