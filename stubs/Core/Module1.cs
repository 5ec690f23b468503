// Stand-in for the native log-reading core's functions that the managed log model calls (global class Module1 of
// the native library): content comparisons of blobs and binary data, and resetting a table reader. Blobs and binary
// data are byte arrays here.
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.EngineCore;

internal static unsafe partial class Module1
{
    internal static bool IsBinaryEmpty(BinaryData* data)
    {
        return data == null || NativeHeap.Bytes(data->Record).Length == 0;
    }

    internal static bool BinaryEquals(BinaryData* first, BinaryData* second)
    {
        return Compare(NativeHeap.Bytes(first->Record), NativeHeap.Bytes(second->Record)) == 0;
    }

    internal static int CompareBinaries(BinaryData* first, BinaryData* second)
    {
        return Compare(NativeHeap.Bytes(first->Record), NativeHeap.Bytes(second->Record));
    }

    internal static bool BlobEquals(Blob* first, Blob* second)
    {
        return Compare(NativeHeap.Bytes(first->Record), NativeHeap.Bytes(second->Record)) == 0;
    }

    internal static bool BlobEqualsBinary(Blob* first, BinaryData* second)
    {
        return Compare(NativeHeap.Bytes(first->Record), NativeHeap.Bytes(second->Record)) == 0;
    }

    internal static int CompareBlobs(Blob* first, Blob* second)
    {
        return Compare(NativeHeap.Bytes(first->Record), NativeHeap.Bytes(second->Record));
    }

    internal static int CompareBlobToBinary(Blob* first, BinaryData* second)
    {
        return Compare(NativeHeap.Bytes(first->Record), NativeHeap.Bytes(second->Record));
    }

    /// <summary>Points the table reader's block at another reader (the block's first slot holds the pointer).</summary>
    internal static void ResetNativeTableDataReader(std.TableReaderSharedPtr* block, NativeTableDataReader* reader)
    {
        block->Ptr = reader;
    }

    /// <summary>Byte by byte; a content that is the beginning of the other sorts first.</summary>
    private static int Compare(byte[] first, byte[] second)
    {
        for (int i = 0; i < first.Length && i < second.Length; i++)
            if (first[i] != second[i])
                return first[i] < second[i] ? -1 : 1;
        return first.Length.CompareTo(second.Length);
    }
}
