/*
 * Wraps a native shared pointer to a LogOperation: Ptr and Ref both read the object pointer stored
 * at the start of that shared pointer, IsNull guards against a missing one, and Dispose releases
 * the native memory.
 */
using System;
using SelsaRen.EngineCore;
using SelsaRen.Log;
using SelsaRen.Common;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace SelsaRen.Common
{
    /// <summary>
    /// Wrapper of unamanaged STL smart pointer
    /// </summary> 
    public unsafe partial class NativeOperationHandle : IDisposable
    {
        /// <summary>
        /// Address of the native shared-pointer block; its first pointer-sized field holds the
        /// LogOperation address.
        /// </summary>
        private LogOperationSharedPtr* m_ptr;

        /// <summary>
        /// Gets raw wrapped native pointer
        /// </summary> 
        public SelsaRen.EngineCore.LogOperation* Ptr
        {
            get { return *(SelsaRen.EngineCore.LogOperation**) m_ptr; }
        }

        public SelsaRen.EngineCore.LogOperation* Ref
        {
            get { return *(SelsaRen.EngineCore.LogOperation**) m_ptr; }
        }

        public bool IsNull
        {
            // Reports null when the wrapper pointer is null or its stored object pointer reads as
            // zero.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_ptr == null || *(long*) m_ptr == 0L; }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]
            bool disposing)
        {
            // Both branches release the native pointer, so explicit disposal and finalization free
            // it the same way.
            if (disposing)
            {
                DeleteNativePointer();
            }
            else
            {
                DeleteNativePointer();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Called after release so the finalizer does not run again on this object.
            GC.SuppressFinalize(this);
        }
    }
}
