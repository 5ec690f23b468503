using System;
using SelsaRen.EngineCore;

namespace SelsaRen.Common
{
    /// <summary>The half of NativeOperationHandle that holds one reference to the core's operation.</summary>
    public unsafe partial class NativeOperationHandle
    {
        public NativeOperationHandle(LogOperationSharedPtr* operation)
        {
            m_ptr = NativeHeap.New(*operation);
            NativeHeap.AddRef(m_ptr);
        }

        ~NativeOperationHandle()
        {
            Dispose(false);
        }

        private void DeleteNativePointer()
        {
            LogOperationSharedPtr* ptr = m_ptr;
            m_ptr = null;
            if (ptr == null)
                return;
            NativeHeap.Release(ptr);
            NativeHeap.Delete(ptr);
        }
    }

    /// <summary>The half of FieldHandle that owns the core's field.</summary>
    public unsafe partial class FieldHandle
    {
        internal FieldHandle(std.NativeField* field)
        {
            m_ptr = field;
        }

        ~FieldHandle()
        {
            Dispose(false);
        }

        /// <summary>The stand-in core's record of the field.</summary>
        internal CoreField Record
        {
            get { return (CoreField)NativeHeap.Target(Ptr->Record); }
        }

        private void DisposeClass()
        {
            std.NativeField* ptr = m_ptr;
            m_ptr = null;
            NativeHeap.DeleteField(ptr);
        }
    }

    /// <summary>The half of BlobHandle that owns the core's blob.</summary>
    public unsafe partial class BlobHandle
    {
        internal BlobHandle(std.NativeBlob* blob)
        {
            m_ptr = blob;
        }

        ~BlobHandle()
        {
            Dispose(false);
        }

        private void DisposeClass()
        {
            std.NativeBlob* ptr = m_ptr;
            m_ptr = null;
            NativeHeap.DeleteHolder(ptr);
        }
    }

    /// <summary>The native field factory of a thread.</summary>
    public sealed class FieldFactoryHandle
    {
    }
}
