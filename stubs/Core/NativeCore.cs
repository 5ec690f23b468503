// Stand-in for the native log-reading core's data structures (namespaces SelsaRen.EngineCore and std of the native
// library): the structs the managed log model holds pointers to, kept in unmanaged memory, each pointing through a
// GCHandle to the stand-in's managed record of the operation, field, blob or reader it stands for.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using SelsaRen.Engine;
using SelsaRen.Log;

namespace SelsaRen.EngineCore
{
    public struct LSN
    {
        public uint Lsn1;
        public uint Lsn2;
        public ushort Lsn3;
    }

    public struct TransactionId
    {
        public ushort HighId;
        public uint LowId;
    }

    /// <summary>A log operation: its addresses and its record.</summary>
    public struct LogOperation
    {
        public LSN Lsn;
        public LSN PreviousLsn;
        public TransactionId TransactionId;
        public IntPtr Record;
    }

    /// <summary>A shared pointer to a log operation (the operation and its reference count).</summary>
    public unsafe struct LogOperationSharedPtr
    {
        public LogOperation* Ptr;
        public int* RefCount;
    }

    public struct DatabaseField
    {
        public IntPtr Record;
    }

    public struct Blob
    {
        public IntPtr Record;
    }

    public struct LogSourceRandomReader
    {
        public IntPtr Record;
    }

    public struct NativeTableDataReader
    {
        public IntPtr Record;
    }

    /// <summary>The record of one DML operation as the stand-in server's file holds it.</summary>
    public sealed class CoreOperation
    {
        public DmlOperationType Type;
        public Lsn Lsn;
        public Lsn PreviousLsn;
        public SelsaRen.Engine.TransactionId TransactionId;
        public PageId Page;
        public ushort Slot;
        public ITable Table;
        /// <summary>Inserted or deleted rows.</summary>
        public List<CoreRow> Rows = new List<CoreRow>();
        /// <summary>An update's row before and after it.</summary>
        public CoreRow Before;
        public CoreRow After;
        /// <summary>The ids of the columns an update's row images hold.</summary>
        public List<int> ColumnIds = new List<int>();
        /// <summary>True when an update's rows hold only some of the table's columns.</summary>
        public bool PartiallyReconstructed;
    }

    public sealed class CoreRow
    {
        public ushort Slot;
        public bool IsValid = true;
        public List<CoreField> Fields = new List<CoreField>();
    }

    /// <summary>One value: its column, the value converted to the managed type of the column's type, its bytes.</summary>
    public sealed class CoreField
    {
        public Column Column;
        public object Value;
        public bool IsNull;
        public bool IsValid = true;
        public string Error;
        public bool IsBlob;
        public byte[] Data = new byte[0];
        /// <summary>The value inside a sql_variant.</summary>
        public CoreField Inner;
    }

    /// <summary>Unmanaged memory for the structs above, and the GCHandles from them to the managed records.</summary>
    public static unsafe class NativeHeap
    {
        public static IntPtr Handle(object record)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(record));
        }

        public static object Target(IntPtr handle)
        {
            return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
        }

        /// <summary>The bytes a blob's or binary data's record holds.</summary>
        public static byte[] Bytes(IntPtr record)
        {
            return Target(record) as byte[] ?? new byte[0];
        }

        public static void FreeHandle(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
                GCHandle.FromIntPtr(handle).Free();
        }

        public static T* New<T>(T value) where T : unmanaged
        {
            T* pointer = (T*)Marshal.AllocHGlobal(sizeof(T));
            *pointer = value;
            return pointer;
        }

        public static void Delete(void* pointer)
        {
            if (pointer != null)
                Marshal.FreeHGlobal((IntPtr)pointer);
        }

        /// <summary>
        /// Frees a handle block of the core (blob, binary data, table reader, random reader): the block, the holder its
        /// first field points to, and the handle of the record that holder keeps in its first field.
        /// </summary>
        public static void DeleteHolder(void* block)
        {
            if (block == null)
                return;
            IntPtr* holder = *(IntPtr**)block;
            if (holder != null)
            {
                FreeHandle(*holder);
                Delete(holder);
            }
            Delete(block);
        }

        /// <summary>A new shared pointer (one reference) to a log operation standing for this record.</summary>
        public static LogOperationSharedPtr NewOperation(CoreOperation record)
        {
            var operation = new LogOperation
            {
                Lsn = new LSN { Lsn1 = record.Lsn.Lsn1, Lsn2 = record.Lsn.Lsn2, Lsn3 = record.Lsn.Lsn3 },
                PreviousLsn = new LSN { Lsn1 = record.PreviousLsn.Lsn1, Lsn2 = record.PreviousLsn.Lsn2, Lsn3 = record.PreviousLsn.Lsn3 },
                TransactionId = new TransactionId { HighId = record.TransactionId.HighId, LowId = record.TransactionId.LowId },
                Record = Handle(record)
            };
            return new LogOperationSharedPtr { Ptr = New(operation), RefCount = New(1) };
        }

        public static void AddRef(LogOperationSharedPtr* block)
        {
            Interlocked.Increment(ref *block->RefCount);
        }

        /// <summary>Drops one reference; the last one frees the operation.</summary>
        public static void Release(LogOperationSharedPtr* block)
        {
            if (block->Ptr == null || Interlocked.Decrement(ref *block->RefCount) != 0)
                return;
            FreeHandle(block->Ptr->Record);
            Delete(block->Ptr);
            Delete(block->RefCount);
        }

        public static CoreOperation Operation(LogOperation* operation)
        {
            return (CoreOperation)Target(operation->Record);
        }

        /// <summary>A block holding a pointer to a new field struct that stands for this record.</summary>
        public static std.NativeField* NewField(CoreField record)
        {
            return New(new std.NativeField { Ptr = New(new DatabaseField { Record = Handle(record) }) });
        }

        public static void DeleteField(std.NativeField* field)
        {
            if (field == null)
                return;
            if (field->Ptr != null)
            {
                FreeHandle(field->Ptr->Record);
                Delete(field->Ptr);
            }
            Delete(field);
        }
    }
}

namespace SelsaRen.Common
{
    /// <summary>Binary data of the native core.</summary>
    public struct BinaryData
    {
        public IntPtr Record;
    }
}

namespace std
{
    public unsafe struct NativeField
    {
        public SelsaRen.EngineCore.DatabaseField* Ptr;
    }

    public unsafe struct NativeBlob
    {
        public SelsaRen.EngineCore.Blob* Ptr;
    }

    public unsafe struct NativeBinaryData
    {
        public SelsaRen.Common.BinaryData* Ptr;
    }

    /// <summary>A shared pointer to a table reader.</summary>
    public unsafe struct TableReaderSharedPtr
    {
        public SelsaRen.EngineCore.NativeTableDataReader* Ptr;
        public IntPtr RefCount;
    }

    /// <summary>A shared pointer to a random reader.</summary>
    public unsafe struct RandomReaderSharedPtr
    {
        public SelsaRen.EngineCore.LogSourceRandomReader* Ptr;
        public IntPtr RefCount;
    }
}

namespace SelsaRen.Common
{
    /// <summary>Converts the native core's LSN and transaction id to the managed ones.</summary>
    public static class NativeInterop
    {
        public static Lsn ToLsn(SelsaRen.EngineCore.LSN lsn)
        {
            return new Lsn(lsn.Lsn1, lsn.Lsn2, lsn.Lsn3);
        }

        public static SelsaRen.Engine.TransactionId ToTransactionId(SelsaRen.EngineCore.TransactionId id)
        {
            return new SelsaRen.Engine.TransactionId(id.HighId, id.LowId);
        }
    }
}

namespace SelsaRen.Common
{
    /// <summary>A raw row record read by the core's table reader.</summary>
    public sealed class RawLogRecord
    {
        public RawLogRecord(SelsaRen.EngineCore.CoreRow row)
        {
            Row = row;
        }

        public SelsaRen.EngineCore.CoreRow Row { get; }
    }
}
