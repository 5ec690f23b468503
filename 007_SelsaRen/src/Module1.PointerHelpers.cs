/*
 * Static helpers that work on raw native memory through untyped pointers. Most members return an
 * argument unchanged or reinterpret its address as another pointer type. Others free or allocate
 * node blocks of fixed element sizes, step or index through arrays of 8-byte slots, and compare or
 * copy the first 64-bit word of small handle structs. A smaller group wraps Win32 and COM calls:
 * critical sections, overlapped ReadFile, VirtualFree, VARIANT copying and HRESULT conversion. The
 * single shared MemoryManager lives in the static memoryManager field. GetMemoryManager creates it
 * on first use, and DestroyMemoryManager disposes it, frees its memory, clears the field and sets
 * memoryManagerDestroyed.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>
  /// Returns _Self unchanged and never reads _Right, so assigning through this helper copies
  /// nothing from the right-hand side.
  /// </summary>
  internal static unsafe std.ValuePointer* ReturnPointer(std.ValuePointer* _Self, std.AllocatorRef* _Right)
  {
    return _Self;
  }

  /// <summary>
  /// Frees _Pnode as one 32-byte element. The list argument is not used, so the node must already
  /// be unlinked by the caller before this runs.
  /// </summary>
  internal static unsafe void ReleaseListNode(std.NativeBlock16Bytes8* _List, std.UintTreeNode* _Pnode)
  {
    Deallocate((void*)_Pnode, 1ul, 32ul);
  }

  /// <summary>
  /// Hands back the vector pointer as is; _Owner is ignored.
  /// </summary>
  internal static unsafe std.VectorBase* ReturnSecond(std.AllocatorOwner* _Owner, std.VectorBase* _Vector)
  {
    return _Vector;
  }

  internal static unsafe uint* ReturnUintPointer(uint* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Copies 4 bytes from _Value into _Ptr only when _Ptr is non-null. With a null _Ptr, _Value is
  /// never dereferenced and the call does nothing.
  /// </summary>
  internal static unsafe void CopyIntThroughPointer(std.ValuePointer* _Self, uint* _Ptr, uint* _Value)
  {
    if (_Ptr != null)
    {
      *(int*)_Ptr = *(int*)_Value;
    }
  }

  internal static unsafe std.ValuePointer* ReturnXmPointer(std.ValuePointer* _Arg)
  {
    return _Arg;
  }

  internal static unsafe std.AllocatorRef* ReturnAcl(std.AllocatorRef* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Same null-guarded 4-byte copy as CopyIntThroughPointer; the allocator argument is never read.
  /// </summary>
  internal static unsafe void StoreIntWithAcl(std.AllocatorRef* _Al, uint* _Ptr, uint* _Value)
  {
    if (_Ptr != null)
    {
      *(int*)_Ptr = *(int*)_Value;
    }
  }

  /// <summary>
  /// Identical behavior to StoreIntWithAcl: the copy is skipped for a null _Ptr, and _Al is unused.
  /// </summary>
  internal static unsafe void StoreIntThroughAclPointer(std.AllocatorRef* _Al, uint* _Ptr, uint* _Value)
  {
    if (_Ptr != null)
    {
      *(int*)_Ptr = *(int*)_Value;
    }
  }

  /// <summary>
  /// Returns the left pointer without reading _Right, so nothing is assigned.
  /// </summary>
  internal static unsafe std.ValuePointer* ReturnFirstXm(std.ValuePointer* _Self, std.ValuePointer* _Right)
  {
    return _Self;
  }

  internal static unsafe std.ValuePointer* ReturnXmArg(std.ValuePointer* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Returns _Self and never reads _Other, so the iterator at _Self keeps whatever bytes it already
  /// held.
  /// </summary>
  internal static unsafe std.ExactArgsHolder* AssignIterator(std.ExactArgsHolder* _Self, std.ExactArgsHolder* _Other)
  {
    return _Self;
  }

  /// <summary>
  /// Reads the slot's first 8 bytes as a DataSource pointer. There is no null check, so _Slot must
  /// point at readable memory.
  /// </summary>
  internal static unsafe SelsaRen.EngineCore.DataSource* GetDataSourceFromSlot(std.HandleSlot* _Slot)
  {
    return *(SelsaRen.EngineCore.DataSource**)_Slot;
  }

  /// <summary>
  /// Same layout assumption as GetDataSourceFromSlot: the DataSource pointer sits at offset 0 of
  /// the referenced struct.
  /// </summary>
  internal static unsafe SelsaRen.EngineCore.DataSource* GetDataSourceFromRef(std.HandleRef* _Ref)
  {
    return *(SelsaRen.EngineCore.DataSource**)_Ref;
  }

  /// <summary>
  /// Reads the first 4 bytes as a signed int and reinterprets the bits as uint, so a stored -1
  /// comes back as 4294967295.
  /// </summary>
  internal static unsafe uint GetUniqueIdentifierValue(SelsaRen.EngineCore.UniqueIdentifier* _UniqueIdentifier)
  {
    return (uint)(*(int*)_UniqueIdentifier);
  }

  internal static unsafe _variant_t* CopyVariant(_variant_t* _Right, _variant_t* varSrc)
  {
    // VariantCopy clears its destination before copying, so _Right must first be put into the
    // empty VT_EMPTY state or the clear would act on uninitialized bytes.
    VariantInit((tagVARIANT*)_Right);
    int _Hr = VariantCopy((tagVARIANT*)_Right, (tagVARIANT*)varSrc);
    // A negative HRESULT has its high bit set and marks failure. Success codes, including positive
    // ones, skip the error path.
    if (_Hr < 0)
    {
      _com_issue_error(_Hr);
    }
    return _Right;
  }

  /// <summary>
  /// Uses the same negative-means-failure test as CopyVariant and passes only failing codes to
  /// _com_issue_error.
  /// </summary>
  internal static void ThrowIfFailed(int _Hr)
  {
    if (_Hr < 0)
    {
      _com_issue_error(_Hr);
    }
  }

  /// <summary>
  /// Empty body; a UniqueIdentifier needs no cleanup here.
  /// </summary>
  internal static unsafe void DisposeUniqueIdentifier(SelsaRen.EngineCore.UniqueIdentifier* _Arg)
  {
  }

  /// <summary>
  /// Same 4-byte signed read reinterpreted as uint as GetUniqueIdentifierValue, applied to an LSN.
  /// </summary>
  internal static unsafe uint GetLsnValue(SelsaRen.EngineCore.LSN* _Arg)
  {
    return (uint)(*(int*)_Arg);
  }

  internal static int HRESULT_FROM_WIN32(uint x)
  {
    // Values that are zero or negative when read as int pass through unchanged. Any other value
    // keeps its low 16 bits and gets the failure/Win32 facility prefix. For example, x = 5 yields
    // 0x80070005, and x = 0 stays 0.
    return (int)x <= 0 ? (int)x : (int)((x & 0xFFFFu) | 0x80070000u);
  }

  /// <summary>
  /// Copies all 8 bytes of the id in one 64-bit store, then returns the destination so the call can
  /// be chained.
  /// </summary>
  internal static unsafe SelsaRen.EngineCore.AllocationUnitId* AssignAllocationUnitId(SelsaRen.EngineCore.AllocationUnitId* _Arg, SelsaRen.EngineCore.AllocationUnitId* _Right)
  {
    *(long*)_Arg = *(long*)_Right;
    return _Arg;
  }

  internal static unsafe void DestroyAllocationUnitId(SelsaRen.EngineCore.AllocationUnitId* _UnitId)
  {
  }

  internal static unsafe void DestroyPageId(SelsaRen.EngineCore.PageId* _PageId)
  {
  }

  /// <summary>
  /// Must run before any other use of this memory as a critical section. DeleteLock must be its
  /// last use, after no thread holds it.
  /// </summary>
  internal static unsafe Loki.LockableClass.Initializer* InitializeLock(Loki.LockableClass.Initializer* _Arg)
  {
    InitializeCriticalSection((_RTL_CRITICAL_SECTION*)_Arg);
    return _Arg;
  }

  /// <summary>
  /// Pairs with InitializeLock; calling it on memory that was never initialized, or calling it
  /// twice, is not supported by the Win32 API.
  /// </summary>
  internal static unsafe void DeleteLock(Loki.LockableClass.Initializer* _Arg)
  {
    DeleteCriticalSection((_RTL_CRITICAL_SECTION*)_Arg);
  }

  internal static unsafe std.VectorBase* ReturnVtArg(std.VectorBase* _Arg)
  {
    return _Arg;
  }

  internal static unsafe sbyte* ReturnSbytePointer(sbyte* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// The temporary _Bx is required: writing *_Left first would otherwise lose its old value before
  /// it reaches *_Right.
  /// </summary>
  internal static unsafe void SwapSbytes(sbyte* _Left, sbyte* _Right)
  {
    sbyte _Bx = *_Left;
    *_Left = *_Right;
    *_Right = _Bx;
  }

  internal static unsafe void AssignIteratorBase(std._Iterator_base12* _Iterator, std._Container_base12* _Parent)
  {
    // With a null parent the iterator is left untouched. Otherwise the parent's first 8 bytes are
    // copied into the iterator's first 8 bytes.
    if (_Parent != null)
    {
      *(long*)_Iterator = *(long*)_Parent;
    }
  }

  internal static unsafe void DestroyIteratorBase(std._Iterator_base12* _Iterator)
  {
  }

  internal static unsafe void DestroyTreeBase(std.TreeBase* _Tree)
  {
  }

  /// <summary>
  /// Splits the value into its 32-bit halves. For example, 0x0000000100000002 gives lo = 2 and hi =
  /// 1.
  /// </summary>
  internal static unsafe void SplitUlongToWords(ulong value, uint* lo, uint* hi)
  {
    *lo = (uint)value;
    *hi = (uint)(value >> 32);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ReadFileOverlapped(SelsaRen.Common.Win.HandleReadingPolicy* policy, void* buffer, uint numberOfBytesToRead, uint* numberOfBytesRead, _OVERLAPPED* overlapped)
  {
    // Win32 error code returned by GetLastError when an overlapped read has been queued but has
    // not yet finished.
    const uint ErrorIoPending = 997u;

    // The file handle is read from the first 8 bytes of the policy struct. A nonzero ReadFile
    // result means the read completed immediately.
    if (ReadFile(*(void**)policy, buffer, numberOfBytesToRead, numberOfBytesRead, overlapped) != 0)
    {
      return true;
    }

    // Any error other than a pending I/O is a real failure and is reported as false without
    // waiting.
    if (GetLastError() != ErrorIoPending)
    {
      return false;
    }

    // The last argument is nonzero, so GetOverlappedResult blocks until the queued read finishes
    // and fills numberOfBytesRead.
    return GetOverlappedResult(*(void**)policy, overlapped, numberOfBytesRead, 1) != 0;
  }

  internal static unsafe void FreeVirtualMemory(void* p)
  {
    // Passes a size of zero together with the fixed flag value. The BOOL result of VirtualFree is
    // discarded.
    VirtualFree(p, 0ul, 0x8000u);
  }

  internal static unsafe SelsaRen.EngineCore.MemoryManager* GetMemoryManager()
  {
    // After DestroyMemoryManager resets the field to null, the next call runs
    // InitializeMemoryManager again. This method does not consult memoryManagerDestroyed.
    if (memoryManager == null)
    {
      InitializeMemoryManager();
    }
    return memoryManager;
  }

  internal static unsafe void ReportBytesRead(SelsaRen.Common.Win.CacheHandle.Reader* reader, uint length, uint* bytesRead)
  {
    // Reports the full requested length as read whenever a counter is supplied. The reader
    // argument is not used, and a null bytesRead is skipped.
    if (bytesRead != null)
    {
      *(int*)bytesRead = (int)length;
    }
  }

  /// <summary>
  /// Reads the CacheHandle pointer stored at offset 0 of the slot.
  /// </summary>
  internal static unsafe SelsaRen.Common.Win.CacheHandle* GetAunFromSlot(std.ReaderSlot* _Slot)
  {
    return *(SelsaRen.Common.Win.CacheHandle**)_Slot;
  }

  /// <summary>
  /// Same offset-0 read as GetAunFromSlot, through the same slot type.
  /// </summary>
  internal static unsafe SelsaRen.Common.Win.CacheHandle* GetAunFromRef(std.ReaderSlot* _Slot)
  {
    return *(SelsaRen.Common.Win.CacheHandle**)_Slot;
  }

  internal static unsafe void ReleaseNodeBase(std.SizedBlock64_077* _Block)
  {
    // Forwards to ReleaseNodeStorage by reinterpreting the block as the related slot type at the
    // same address.
    ReleaseNodeStorage((std.Block64Slot083*)_Block);
  }

  internal static unsafe SelsaRen.EngineCore.MemoryManager* CreateMemoryManager()
  {
    // Reserves 136 bytes on a 16-byte boundary for the manager. A null result is returned to the
    // caller instead of being raised.
    void* p = _aligned_malloc(136ul, 16ul);
    if (p == null)
    {
      return null;
    }

    SelsaRen.EngineCore.MemoryManager* _Manager;
    SelsaRen.EngineCore.MemoryManager* _Target = (SelsaRen.EngineCore.MemoryManager*)p;
    // Stays false until construction returns normally, so the finally block can tell success apart
    // from an exception.
    bool _Success = false;

    try
    {
      // This overload runs in place on the raw memory. If it throws, _Success is never set.
      _Manager = CreateMemoryManager((SelsaRen.EngineCore.MemoryManager*)p);
      _Success = true;
    }
    finally
    {
      // Runs only when construction threw. It releases the raw block so it is not leaked, and the
      // exception then propagates.
      if (!_Success)
      {
        delete((void*)_Target, p);
      }
    }

    return _Manager;
  }

  internal static void NoOperation()
  {
  }

  /// <summary>
  /// Reads the Item pointer stored in the first 8 bytes of the slot.
  /// </summary>
  internal static unsafe SelsaRen.Common.Win.CacheTable.Item* GetItemFromVj(std.ItemSlot* _Slot)
  {
    return *(SelsaRen.Common.Win.CacheTable.Item**)_Slot;
  }

  /// <summary>
  /// Tears down a CriticalSectionLock that InitCriticalSectionLock set up; the same pairing and
  /// ordering rules as DeleteLock apply.
  /// </summary>
  internal static unsafe void DeleteCriticalSectionLock(Loki.CriticalSectionLock* _Arg)
  {
    DeleteCriticalSection((_RTL_CRITICAL_SECTION*)_Arg);
  }

  /// <summary>
  /// Initializes the lock's embedded critical section in place and returns the same pointer for
  /// chaining.
  /// </summary>
  internal static unsafe Loki.CriticalSectionLock* InitCriticalSectionLock(Loki.CriticalSectionLock* _Arg)
  {
    InitializeCriticalSection((_RTL_CRITICAL_SECTION*)_Arg);
    return _Arg;
  }

  internal static unsafe void ReleaseListHolder(std.ElementDeleter* _Holder)
  {
    // The holder and eraser types share an address, so the holder is released by treating it as
    // the eraser.
    ReleaseEraserList((std.ElementEraser*)_Holder);
  }

  internal static unsafe SelsaRen.Common.Win.CacheHandle* GetAunFromListNodeHolder(std.ElementEraser* _Holder)
  {
    // Reads the CacheHandle pointer stored at offset 0 of the holder.
    return *(SelsaRen.Common.Win.CacheHandle**)_Holder;
  }

  internal static unsafe void ReleaseHandleTable(SelsaRen.Common.Win.CacheTable* _Table)
  {
    // The table is released through its CacheBase view at the same address.
    ReleaseCacheBase((SelsaRen.Common.CacheBase*)_Table);
  }

  internal static unsafe SelsaRen.Common.Win.CacheTable* ResetHandleTable(SelsaRen.Common.Win.CacheTable* _Table)
  {
    // Passes a default-constructed policy together with the fixed 0x4002 argument to
    // InitializeCacheBase, reinitializing the table in place.
    var _Policy = default(SelsaRen.Common.Policies.DefaultValueCachePolicy);
    InitializeCacheBase((SelsaRen.Common.CacheBase*)_Table, 0x4002u, _Policy);
    return _Table;
  }

  internal static unsafe void DestroyMemoryManager()
  {
    // Disposal runs before _aligned_free so teardown still sees valid memory. The field is then
    // cleared so GetMemoryManager cannot return the freed pointer.
    SelsaRen.EngineCore.MemoryManager* p = memoryManager;
    DisposeMemoryManager(p);
    _aligned_free((void*)p);
    memoryManager = null;
    // Records that teardown has happened; this method sets the flag but does not read it.
    memoryManagerDestroyed = true;
  }

  internal static unsafe void FreeMemoryManager(SelsaRen.EngineCore.MemoryManager* p)
  {
    // Same dispose-then-free order as DestroyMemoryManager, but the static field and flag are left
    // alone. It therefore suits managers other than the shared one, unless the caller clears
    // memoryManager itself.
    DisposeMemoryManager(p);
    _aligned_free((void*)p);
  }

  internal static unsafe SelsaRen.Common.Win.CacheTable.Item* GetItemFromRef(std.ItemRef* _Ref)
  {
    return *(SelsaRen.Common.Win.CacheTable.Item**)_Ref;
  }

  internal static unsafe SelsaRen.Common.Win.CacheTable.Item* GetItemFromVjSlot(std.ItemSlot* _Slot)
  {
    return *(SelsaRen.Common.Win.CacheTable.Item**)_Slot;
  }

  internal static unsafe void ReleaseListBase(std.NativeBlock16C* _List)
  {
    ReleaseEraserList((std.ElementEraser*)_List);
  }

  internal static ulong AlignToPage(ulong _Off)
  {
    // Clears the low 16 bits, rounding down to a multiple of 65536. For example, 0x12345 becomes
    // 0x10000, and a value already on a boundary is unchanged.
    return _Off - (_Off & 0xFFFFul);
  }

  internal static unsafe void DestroyDequeBase(std.NativeBlock24B* _Deque)
  {
    ReleaseDequeStorage(_Deque);
  }

  internal static unsafe std.Block8Slot124* InsertNodeValue(std.Block64Slot083* _Map, std.Block8Slot124* _Result, ulong* _Keyval)
  {
    // Forwards to InsertNodeValueCore, which writes its result into _Result; the same pointer is
    // returned for chaining.
    InsertNodeValueCore(_Map, _Result, _Keyval);
    return _Result;
  }

  /// <summary>
  /// Only the first 4 bytes are written, set to 0.0f; the hash and key-equality arguments are
  /// ignored.
  /// </summary>
  internal static unsafe std.NativeBlock4Bytes88* ResetFloatHashTable(std.NativeBlock4Bytes88* _Table, std.HashArg _Hasharg, std.FloatTag _Keyeqarg)
  {
    *(float*)_Table = 0f;
    return _Table;
  }

  internal static unsafe std.ArgTag* ReturnArrayBase(std.ArgTag* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Bit 0 of _Flags decides whether the memory is freed after disposal; other bits have no effect.
  /// The pointer is returned whether or not it was freed.
  /// </summary>
  internal static unsafe void* DeleteMemoryManager(SelsaRen.EngineCore.MemoryManager* p, uint _Flags)
  {
    DisposeMemoryManager(p);
    if ((_Flags & 1u) != 0u)
    {
      // Frees with a size of 136 bytes, the same size CreateMemoryManager reserves.
      delete((void*)p, 136ul);
    }
    return (void*)p;
  }

  internal static unsafe void ReleaseListArg(std.SizedBlock64_074* _List)
  {
    ReleaseListArgCore((std.Block64Slot080*)_List);
  }

  internal static unsafe void ReleaseListRefBlock(std.Block16Slot117* _Block)
  {
    // The block holds a node pointer in its first 8 bytes. That node is freed as a single 24-byte
    // element.
    Deallocate((void*)*(long*)_Block, 1ul, 24ul);
  }

  internal static unsafe ulong* GetNodeCursorData(std.Block8Slot124* _Cursor)
  {
    // The cursor stores a node address, and the payload starts 16 bytes into the node. For
    // example, a node at 0x1000 gives data at 0x1010.
    return (ulong*)(*(long*)_Cursor + 16L);
  }

  internal static unsafe void ReleaseMapNodeBlock(std.Block16Slot103* _Block)
  {
    // Same pattern as ReleaseListRefBlock: the pointer at offset 0 is freed as one 24-byte
    // element.
    Deallocate((void*)*(long*)_Block, 1ul, 24ul);
  }

  internal static unsafe void ReleaseMapBase(std.MapBase* _Map)
  {
    // Forwards to ReleaseMapStorage.
    ReleaseMapStorage(_Map);
  }

  internal static unsafe float* CastNodeBaseToFloat(std.Block64Slot083* _Map)
  {
    // Reinterprets the map's address as a float pointer, so its first 4 bytes are read as a float;
    // no offset is applied.
    return (float*)_Map;
  }

  internal static unsafe ulong* ReturnUlongPointer(ulong* _Val)
  {
    return _Val;
  }

  internal static unsafe void ReleaseBlockBase(std.Block16Slot106* _Block)
  {
    // The stored pointer at offset 0 is freed as one 40-byte element.
    Deallocate((void*)*(long*)_Block, 1ul, 40ul);
  }

  internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* ReturnCacheEntry(SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* _Val)
  {
    return _Val;
  }

  internal static unsafe void ReleaseVectorIterator(std.NativeBlock24H* _Vector)
  {
    // Forwards to ReleaseVectorStorage.
    ReleaseVectorStorage(_Vector);
  }

  internal static unsafe std.ValueHandle* GetIteratorPointerFromAup(std.ArgHandle* _Handle)
  {
    // Reads the node address held by the handle and skips the first 16 bytes to reach the stored
    // value.
    return (std.ValueHandle*)(*(long*)_Handle + 16L);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAusEquals(std.Block8Slot123* _Left, std.Block8Slot123* _Right)
  {
    // Compares the stored node addresses, not the values they hold, so two cursors are equal only
    // when they point at the same node.
    return *(long*)_Left == *(long*)_Right;
  }

  internal static unsafe std.ArgHandle* InsertAup(std.Block64Slot080* _Map, std.ArgHandle* _Result, ulong* _Keyval)
  {
    // Forwards to InsertAupCore, which fills _Result; the same pointer is returned.
    InsertAupCore(_Map, _Result, _Keyval);
    return _Result;
  }

  internal static unsafe std.ConstructTag* ReturnAvw(std.ConstructTag* _Arg)
  {
    return _Arg;
  }

  internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* GetCacheEntryFromAuq(std.Block8Slot125* _Node)
  {
    // Reads the node address stored in _Node and adds 16 bytes to reach the entry.
    return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry*)(*(long*)_Node + 16L);
  }

  internal static unsafe void ReleaseVectorBlock(std.Block16Slot089* _Block)
  {
    // The pointer at offset 0 is freed as one 40-byte element.
    Deallocate((void*)*(long*)_Block, 1ul, 40ul);
  }

  internal static unsafe void ReleaseAvq(std.EntryQueue* _Queue)
  {
    // Forwards to ReleaseAvqCore.
    ReleaseAvqCore(_Queue);
  }

  internal static unsafe Loki.LockableObject.Lock* ReturnLockFromAvz(Loki.LockableObject.Lock* _Lock, Loki.LockableObject* _Host)
  {
    // Returns the lock pointer as passed; _Host is not read.
    return _Lock;
  }

  internal static unsafe void ReleaseNodeBlock(std.PointerAllocator* _Al, std.RawPointer* _Ptr, ulong _Count)
  {
    // Frees _Count elements of 8 bytes each. The allocator argument is unused, so _Count must
    // match the count used at allocation.
    Deallocate((void*)_Ptr, _Count, 8ul);
  }

  /// <summary>
  /// Reinterprets the block's address as the first of its pointer slots; the address itself is
  /// unchanged.
  /// </summary>
  internal static unsafe std.RawPointer** CastAemToNwPointer(std.NativeBlock24Bytes104* _Block)
  {
    return (std.RawPointer**)_Block;
  }

  internal static unsafe std.PointerAllocator* CastAemToAii(std.NativeBlock24Bytes104* _Block)
  {
    return (std.PointerAllocator*)_Block;
  }

  /// <summary>
  /// Empty body; the block needs no teardown here.
  /// </summary>
  internal static unsafe void DestroyAem(std.NativeBlock24Bytes104* _Block)
  {
  }

  /// <summary>
  /// Empty body: the range holds raw pointers, so destroying them frees nothing.
  /// </summary>
  internal static unsafe void DestroyDequeRange(std.NativeBlock24B* _Deque, std.RawPointer* _First, std.RawPointer* _Last)
  {
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareNwNotEquals(std.RawPointer* _Left, std.RawPointer* _Right)
  {
    // Inequality of the 64-bit words stored at each address, the complement of CompareNwEquals.
    return *(long*)_Left != *(long*)_Right;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareNwEquals(std.RawPointer* _Left, std.RawPointer* _Right)
  {
    return *(long*)_Left == *(long*)_Right;
  }

  /// <summary>
  /// Takes the address held in the first 8 bytes of _Piter and adds 16 to reach the data.
  /// </summary>
  internal static unsafe ulong* GetNwDataOffset(std.RawPointer* _Piter)
  {
    return (ulong*)(*(long*)_Piter + 16L);
  }

  internal static unsafe std.RawPointer* CopyNodeCursorToNw(std.Block8Slot124* _Cursor, std.RawPointer* _Target)
  {
    *(long*)_Target = *(long*)_Cursor;
    return _Target;
  }

  internal static unsafe std.NodeHandle** CastAehToAdx(std.Block16Slot103* _Block)
  {
    return (std.NodeHandle**)_Block;
  }

  internal static unsafe void ReleaseMapNode(std.Block16Slot103* _Block, std.NodeHandle* _Pnode)
  {
    // Frees one 24-byte node; the block argument is not used.
    Deallocate((void*)_Pnode, 1ul, 24ul);
  }

  internal static unsafe void ReleaseListRefNode(std.Block16Slot117* _Block, std.NodeHandle* _Pnode)
  {
    // Frees one 24-byte node, the same size as ReleaseMapNode.
    Deallocate((void*)_Pnode, 1ul, 24ul);
  }

  internal static unsafe float* CastAdzToFloat(std.NativeBlock4Bytes88* _Table)
  {
    return (float*)_Table;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareHashKeys(std.NativeBlock4Bytes88* _Table, ulong* _Keyval1, ulong* _Keyval2)
  {
    // Returns true when the two 64-bit keys differ and false when they are equal. The table
    // argument is not read.
    return *(long*)_Keyval1 != *(long*)_Keyval2;
  }

  internal static unsafe void ReleaseAwaBlock(std.Block16Slot115* _Block)
  {
    // The pointer at offset 0 is freed as one 32-byte element.
    Deallocate((void*)*(long*)_Block, 1ul, 32ul);
  }

  internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* ReturnCacheEntryPtr(SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* _Val)
  {
    return _Val;
  }

  internal static unsafe std.ValueHandle* ReturnIteratorPointer(std.ValueHandle* _Val)
  {
    return _Val;
  }

  internal static unsafe std.ValueHandle* GetIteratorFromAupPair(std.ArgHandle* _Handle)
  {
    // Same offset-16 payload access as GetIteratorPointerFromAup.
    return (std.ValueHandle*)(*(long*)_Handle + 16L);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAusNotEquals(std.Block8Slot123* _Left, std.Block8Slot123* _Right)
  {
    // True when the two stored node addresses differ.
    return *(long*)_Left != *(long*)_Right;
  }

  internal static unsafe void ReleaseAwfBlock(std.Block16Slot101* _Block)
  {
    // The pointer at offset 0 is freed as one 32-byte element.
    Deallocate((void*)*(long*)_Block, 1ul, 32ul);
  }

  internal static unsafe void DestroyAvv(std.MaxCountAllocator* _Al)
  {
    // Forwards to DestroyAvvCore.
    DestroyAvvCore(_Al);
  }

  internal static unsafe std.ArgHandle* CopyAvvToAup(std.MaxCountAllocator* _Al, std.ArgHandle* _Target)
  {
    *(long*)_Target = *(long*)_Al;
    return _Target;
  }

  internal static unsafe float* CastAvoToFloat(std.Block64Slot080* _Map)
  {
    return (float*)_Map;
  }

  internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* GetCacheEntryFromAuqPair(std.Block8Slot125* _Node)
  {
    return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry*)(*(long*)_Node + 16L);
  }

  internal static unsafe SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* GetCacheEntryFromAur(std.Block8Slot118* _Node)
  {
    // Same offset-16 entry access as GetCacheEntryFromAuq, through a different slot type.
    return (SelsaRen.Common.Policies.ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry*)(*(long*)_Node + 16L);
  }

  internal static unsafe std.PairHandle** CastAvxToAwi(std.Block16Slot089* _Block)
  {
    return (std.PairHandle**)_Block;
  }

  internal static unsafe void ReleaseAvxNode(std.Block16Slot089* _Block, std.PairHandle* _Pnode)
  {
    // Frees one 40-byte node; _Block is unused.
    Deallocate((void*)_Pnode, 1ul, 40ul);
  }

  internal static unsafe std.Block8Slot125* CopyAqToAuq(std.EntryQueue* _Queue, std.Block8Slot125* _Target)
  {
    *(long*)_Target = *(long*)_Queue;
    return _Target;
  }

  internal static unsafe std.PointerAllocator* CastAesToAii(std.DequeStorage* _Storage)
  {
    return (std.PointerAllocator*)_Storage;
  }

  internal static unsafe std.DequeAllocator* CastAemToAer(std.NativeBlock24Bytes104* _Block)
  {
    return (std.DequeAllocator*)_Block;
  }

  internal static unsafe std.NativeBlock8Bytes131* InsertRangeAip(std.NativeBlock24B* _Deque, std.NativeBlock8Bytes131* _Result, std.NativeBlock8Bytes122 _Where, ulong _Count, std.RawPointer* _Val)
  {
    // Forwards to InsertRangeAipCore, which fills _Result; _Result is returned.
    InsertRangeAipCore(_Deque, _Result, _Where, _Count, _Val);
    return _Result;
  }

  internal static unsafe std.RawPointer* GetNwAtPosition(std.NativeBlock24B* _Deque, ulong _Pos)
  {
    // The first 8 bytes of _Deque hold a base address, and each element is 8 bytes. For example,
    // _Pos = 2 yields base + 16. _Pos is not range-checked.
    return (std.RawPointer*)((long)(_Pos * 8ul) + *(long*)_Deque);
  }

  internal static unsafe ulong GetMaxSizeAee(std.NativeBlock24B* _Deque)
  {
    // The returned count equals 2^61 - 1, so multiplying any count up to it by 8 still fits in 64
    // bits.
    return 2305843009213693951ul;
  }

  internal static unsafe std.NativeBlock8Bytes131* CopyAeeToAip(std.NativeBlock24B* _Deque, std.NativeBlock8Bytes131* _Target)
  {
    *(long*)_Target = *(long*)_Deque;
    return _Target;
  }

  internal static unsafe void ReleaseAinBlock(std.NodeAllocator* _Al, std.RawPointer* _Ptr, ulong _Count)
  {
    // Frees _Count elements of 8 bytes; the allocator is unused.
    Deallocate((void*)_Ptr, _Count, 8ul);
  }

  internal static unsafe std.NodeHandle* GetAdxFromNw(std.RawPointer* _Pnode)
  {
    // Reads the node pointer stored at _Pnode.
    return *(std.NodeHandle**)_Pnode;
  }

  internal static unsafe std.RawPointer* AssignNwNode(std.RawPointer* _Self, std.NodeHandle* _Pnode, std.NodeList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.NodeCursor* AssignAcdNode(std.NodeCursor* _Self, std.NodeHandle* _Pnode, std.NodeList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.NodeHandle** CastAdxToPointer(std.NodeHandle* _Pnode)
  {
    return (std.NodeHandle**)_Pnode;
  }

  internal static unsafe void ReleaseAefNodes(std.NodeBlockAllocator* _Al, std.NodeHandle* _Ptr, ulong _Count)
  {
    // Frees _Count elements of 24 bytes each.
    Deallocate((void*)_Ptr, _Count, 24ul);
  }

  internal static unsafe std.NodeList* CastAehToAdw(std.Block16Slot103* _Block)
  {
    return (std.NodeList*)_Block;
  }

  internal static unsafe std.NodeList* CastAehToListHead(std.Block16Slot103* _Block)
  {
    return (std.NodeList*)_Block;
  }

  internal static unsafe std.NodeBlockAllocator* CastAehToAef(std.Block16Slot103* _Block)
  {
    return (std.NodeBlockAllocator*)_Block;
  }

  internal static unsafe std.NodeHandle** CastAdxToNodeSlot(std.NodeHandle* _Pnode)
  {
    return (std.NodeHandle**)_Pnode;
  }

  internal static unsafe std.NodeIterator* CopyAccToAei(std.MapBase* _Map, std.NodeIterator* _Target)
  {
    *(long*)_Target = *(long*)_Map;
    return _Target;
  }

  internal static unsafe std.NodeCursor* CopyAccToAcd(std.MapBase* _Map, std.NodeCursor* _Target)
  {
    *(long*)_Target = *(long*)_Map;
    return _Target;
  }

  internal static unsafe std.Block4Slot041* CastAepToAeq(std.Block4Slot043* _Block)
  {
    return (std.Block4Slot041*)_Block;
  }

  internal static unsafe float* CastAeqToFloat(std.Block4Slot041* _Block)
  {
    return (float*)_Block;
  }

  internal static unsafe std.FloatTag* CastAdzToAej(std.NativeBlock4Bytes88* _Table)
  {
    return (std.FloatTag*)_Table;
  }

  internal static unsafe std.HashArg* CastAdzToAek(std.NativeBlock4Bytes88* _Table)
  {
    return (std.HashArg*)_Table;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAejKeys(std.FloatTag* _Comparer, ulong* _Left, ulong* _Right)
  {
    // Equality of the two 64-bit values; the comparer is not read.
    return *(long*)_Left == *(long*)_Right;
  }

  internal static unsafe void ReleaseAwjBlock(std.ElementAllocator* _Al, std.ElementPointer* _Ptr, ulong _Count)
  {
    // Frees _Count elements of 8 bytes each.
    Deallocate((void*)_Ptr, _Count, 8ul);
  }

  internal static unsafe std.ElementPointer** CastAwlToAuwSlot(std.NativeBlock24Bytes110* _Block)
  {
    return (std.ElementPointer**)_Block;
  }

  internal static unsafe std.ElementAllocator* CastAwlToAwj(std.NativeBlock24Bytes110* _Block)
  {
    return (std.ElementAllocator*)_Block;
  }

  internal static unsafe void DestroyAwl(std.NativeBlock24Bytes110* _Block)
  {
  }

  /// <summary>
  /// Empty body; nothing is destroyed for this range.
  /// </summary>
  internal static unsafe void DestroyRangeAvt(std.NativeBlock24H* _Vector, std.ElementPointer* _First, std.ElementPointer* _Last)
  {
  }

  internal static unsafe std.ValueHandle* GetAvuFromAuw(std.ElementPointer* _Element)
  {
    // Reads the address stored in _Element and adds 16 to reach the value.
    return (std.ValueHandle*)(*(long*)_Element + 16L);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAutNotEquals(std.TupleHandle* _Left, std.TupleHandle* _Right)
  {
    return *(long*)_Left != *(long*)_Right;
  }

  internal static unsafe std.ArgHandle* AssignAupNode(std.ArgHandle* _Self, std.ElementHandle* _Pnode, std.ElementList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.ValueHandle* GetAvuFromAus(std.Block8Slot123* _Node)
  {
    return (std.ValueHandle*)(*(long*)_Node + 16L);
  }

  internal static unsafe std.ElementHandle** CastAwfToAwmSlot(std.Block16Slot101* _Block)
  {
    return (std.ElementHandle**)_Block;
  }

  internal static unsafe std.ElementList* CastAwfToAwn(std.Block16Slot101* _Block)
  {
    return (std.ElementList*)_Block;
  }

  internal static unsafe void ReleaseAwfNode(std.Block16Slot101* _Block, std.ElementHandle* _Pnode)
  {
    // Frees one 32-byte node.
    Deallocate((void*)_Pnode, 1ul, 32ul);
  }

  internal static unsafe std.Block8Slot125* AssignAuqNode(std.Block8Slot125* _Self, std.PairHandle* _Pnode, std.PairList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe void ReleaseAwoBlock(std.TraitsAllocator* _Al, std.PairHandle* _Ptr, ulong _Count)
  {
    // Frees _Count elements of 40 bytes each.
    Deallocate((void*)_Ptr, _Count, 40ul);
  }

  internal static unsafe std.PairList* CastAvxToAwh(std.Block16Slot089* _Block)
  {
    return (std.PairList*)_Block;
  }

  internal static unsafe std.PairList* CastAvxToAwhList(std.Block16Slot089* _Block)
  {
    return (std.PairList*)_Block;
  }

  internal static unsafe std.TraitsAllocator* CastAvxToAwo(std.Block16Slot089* _Block)
  {
    return (std.TraitsAllocator*)_Block;
  }

  internal static unsafe std.PairHandle* GetHeadNode(std.Block16Slot089* _List)
  {
    // Passes null for both remaining arguments of CreateHeadNode and returns its result.
    return CreateHeadNode(_List, null, null);
  }

  internal static unsafe std.PairHandle** CastAwiToPointer(std.PairHandle* _Pnode)
  {
    return (std.PairHandle**)_Pnode;
  }

  internal static unsafe std.DequeAllocator* CastAesToAer(std.DequeStorage* _Storage)
  {
    return (std.DequeAllocator*)_Storage;
  }

  internal static unsafe std.NativeBlock8Bytes131* AssignAipFromParts(std.NativeBlock8Bytes131* _Self, std.RawPointer* _Parg, std._Container_base0* _Pvector)
  {
    *(long*)_Self = (long)_Parg;
    return _Self;
  }

  internal static unsafe ulong GetMaxSizeAii(std.PointerAllocator* _Al, std.NilTag _Tag)
  {
    return 2305843009213693951ul;
  }

  internal static unsafe std.RawPointer* AllocateNwArray(std.PointerAllocator* _Al, ulong _Count)
  {
    // Requests _Count elements of 8 bytes and returns the result typed as a raw pointer array.
    return (std.RawPointer*)Allocate(_Count, 8ul, true);
  }

  internal static unsafe std.RawPointer** CastAemToNwSlot(std.NativeBlock24Bytes104* _Block)
  {
    return (std.RawPointer**)_Block;
  }

  internal static unsafe std.PointerAllocator* CastAemToAiiBuffer(std.NativeBlock24Bytes104* _Block)
  {
    return (std.PointerAllocator*)_Block;
  }

  internal static unsafe void ReleaseAiuBlock(std.AllocatorTag* _Al, std.RawPointer* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 8ul);
  }

  internal static unsafe std.NodeList* CastAenToAdw(std.Block16Slot012* _Block)
  {
    return (std.NodeList*)_Block;
  }

  internal static unsafe std.NodeList* CastAenToListHead(std.Block16Slot012* _Block)
  {
    return (std.NodeList*)_Block;
  }

  internal static unsafe std.NodeBlockAllocator* CastAenToAef(std.Block16Slot012* _Block)
  {
    return (std.NodeBlockAllocator*)_Block;
  }

  internal static unsafe std.NodeIterator* AssignAeiNode(std.NodeIterator* _Self, std.NodeHandle* _Pnode, std.NodeList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.Block8Slot124* AssignNvNode(std.Block8Slot124* _Self, std.NodeHandle* _Pnode, std.NodeList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe void ReleaseAeoNodes(std.NodeBlockAllocatorRef* _Al, std.NodeHandle* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 24ul);
  }

  internal static unsafe std.Block4Slot041* CastAepToAeqPair(std.Block4Slot043* _Block)
  {
    return (std.Block4Slot041*)_Block;
  }

  internal static unsafe std.HashArg* CastAepToAek(std.Block4Slot043* _Block)
  {
    return (std.HashArg*)_Block;
  }

  internal static unsafe std.FloatTag* CastAeqToAej(std.Block4Slot041* _Block)
  {
    return (std.FloatTag*)_Block;
  }

  internal static unsafe std.ElementAllocator* CastAwqToAwj(std.ElementStorage* _Storage)
  {
    return (std.ElementAllocator*)_Storage;
  }

  internal static unsafe std.ElementRange* CastAwlToAwr(std.NativeBlock24Bytes110* _Block)
  {
    return (std.ElementRange*)_Block;
  }

  internal static unsafe std.NativeBlock8Bytes133* InsertRangeAws(std.NativeBlock24H* _Vector, std.NativeBlock8Bytes133* _Result, std.NativeBlock8Bytes124 _Where, ulong _Count, std.ElementPointer* _Val)
  {
    // Forwards to InsertRangeAwsCore, which fills _Result.
    InsertRangeAwsCore(_Vector, _Result, _Where, _Count, _Val);
    return _Result;
  }

  internal static unsafe ulong GetMaxSizeAvt(std.NativeBlock24H* _Vector)
  {
    // Same 2^61 - 1 limit as GetMaxSizeAee, which keeps count times 8 inside 64 bits.
    return 2305843009213693951ul;
  }

  internal static unsafe std.NativeBlock8Bytes133* CopyAvtToAws(std.NativeBlock24H* _Vector, std.NativeBlock8Bytes133* _Target)
  {
    *(long*)_Target = *(long*)_Vector;
    return _Target;
  }

  internal static unsafe void ReleaseAwdBlock(std.SizeAllocator* _Al, std.ElementPointer* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 8ul);
  }

  internal static unsafe std.ElementList* CastAwtToAwn(std.Block16Slot010* _Block)
  {
    return (std.ElementList*)_Block;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool CompareAutEquals(std.TupleHandle* _Left, std.TupleHandle* _Right)
  {
    return *(long*)_Left == *(long*)_Right;
  }

  internal static unsafe std.ValueHandle* GetAvuFromAut(std.TupleHandle* _Pnode)
  {
    return (std.ValueHandle*)(*(long*)_Pnode + 16L);
  }

  internal static unsafe std.ElementPointer* CopyAupToAuw(std.ArgHandle* _Handle, std.ElementPointer* _Target)
  {
    *(long*)_Target = *(long*)_Handle;
    return _Target;
  }

  internal static unsafe std.Block8Slot123* AssignAusNode(std.Block8Slot123* _Self, std.ElementHandle* _Pnode, std.ElementList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe void ReleaseAwuNodes(std.ElementBlockAllocator* _Al, std.ElementHandle* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 32ul);
  }

  internal static unsafe std.ElementList* CastAwfToAwnList(std.Block16Slot101* _Block)
  {
    return (std.ElementList*)_Block;
  }

  internal static unsafe std.ElementBlockAllocator* CastAwfToAwu(std.Block16Slot101* _Block)
  {
    return (std.ElementBlockAllocator*)_Block;
  }

  internal static unsafe std.ElementHandle** CastAwmToPointer(std.ElementHandle* _Pnode)
  {
    return (std.ElementHandle**)_Pnode;
  }

  internal static unsafe void ReleaseAwaNode(std.Block16Slot115* _Block, std.ElementHandle* _Pnode)
  {
    Deallocate((void*)_Pnode, 1ul, 32ul);
  }

  internal static unsafe std.ElementPointer* CopyAvvToAuw(std.MaxCountAllocator* _Al, std.ElementPointer* _Target)
  {
    *(long*)_Target = *(long*)_Al;
    return _Target;
  }

  internal static unsafe std.PairList* CastAwwToAwh(std.PairCast* _Pair)
  {
    return (std.PairList*)_Pair;
  }

  internal static unsafe std.PairList* CastAwwToAwhList(std.PairCast* _Pair)
  {
    return (std.PairList*)_Pair;
  }

  internal static unsafe std.TraitsAllocator* CastAwwToAwo(std.PairCast* _Pair)
  {
    return (std.TraitsAllocator*)_Pair;
  }

  internal static unsafe std.PairNode* AssignAwpNode(std.PairNode* _Self, std.PairHandle* _Pnode, std.PairList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.PairHandle* GetAwiFromAuu(std.ValueTuple* _Tuple)
  {
    // Reads the pair node pointer stored at offset 0 of the tuple.
    return *(std.PairHandle**)_Tuple;
  }

  internal static unsafe std.Block8Slot118* AssignAurNode(std.Block8Slot118* _Self, std.PairHandle* _Pnode, std.PairList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.PairHandle** CastAwiToPointerSlot(std.PairHandle* _Pnode)
  {
    return (std.PairHandle**)_Pnode;
  }

  internal static unsafe void ReleaseAwxBlock(std.PairBlockAllocator* _Al, std.PairHandle* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 40ul);
  }

  internal static unsafe std.PointerAllocator* CastAesToAiiBuffer(std.DequeStorage* _Storage)
  {
    return (std.PointerAllocator*)_Storage;
  }

  internal static unsafe std.NativeBlock8Bytes122* AssignNyFromParts(std.NativeBlock8Bytes122* _Self, std.RawPointer* _Parg, std._Container_base0* _Pvector)
  {
    *(long*)_Self = (long)_Parg;
    return _Self;
  }

  internal static unsafe ulong GetMaxSizeAin(std.NodeAllocator* _Al)
  {
    return 2305843009213693951ul;
  }

  internal static unsafe std.DequeAllocator* CastAemToAerBuffer(std.NativeBlock24Bytes104* _Block)
  {
    return (std.DequeAllocator*)_Block;
  }

  internal static unsafe void NoOpAeeRange(std.NativeBlock24B* _Deque, std.RawPointer* _First, std.RawPointer* _Last)
  {
  }

  internal static unsafe std.RawPointer* AllocateAinBlock(std.NodeAllocator* _Al, ulong _Count)
  {
    // Requests _Count elements of 8 bytes.
    return (std.RawPointer*)Allocate(_Count, 8ul, true);
  }

  internal static unsafe std.ElementRange* CastAwqToAwr(std.ElementStorage* _Storage)
  {
    return (std.ElementRange*)_Storage;
  }

  internal static unsafe std.NativeBlock8Bytes133* AssignAwsFromParts(std.NativeBlock8Bytes133* _Self, std.ElementPointer* _Parg, std._Container_base0* _Pvector)
  {
    *(long*)_Self = (long)_Parg;
    return _Self;
  }

  internal static unsafe ulong GetMaxSizeAwj(std.ElementAllocator* _Al, std.NilTag _Tag)
  {
    return 2305843009213693951ul;
  }

  internal static unsafe std.ElementPointer* AllocateAwjBlock(std.ElementAllocator* _Al, ulong _Count)
  {
    return (std.ElementPointer*)Allocate(_Count, 8ul, true);
  }

  internal static unsafe std.ElementPointer** CastAwlToAuwSlotAlt(std.NativeBlock24Bytes110* _Block)
  {
    return (std.ElementPointer**)_Block;
  }

  internal static unsafe std.ElementAllocator* CastAwlToAwjAlt(std.NativeBlock24Bytes110* _Block)
  {
    return (std.ElementAllocator*)_Block;
  }

  internal static unsafe std.ElementPointer* GetAuwAtPosition(std.NativeBlock24H* _Vector, ulong _Pos)
  {
    // Same indexing as GetNwAtPosition: base address from offset 0 plus _Pos times 8, with no
    // bounds check.
    return (std.ElementPointer*)((long)(_Pos * 8ul) + *(long*)_Vector);
  }

  internal static unsafe void ReleaseAwyBlock(std.MaxSizeAllocator* _Al, std.ElementPointer* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 8ul);
  }

  internal static unsafe std.ElementList* CastAwtToAwnAlt(std.Block16Slot010* _Block)
  {
    return (std.ElementList*)_Block;
  }

  internal static unsafe std.ElementBlockAllocator* CastAwtToAwu(std.Block16Slot010* _Block)
  {
    return (std.ElementBlockAllocator*)_Block;
  }

  internal static unsafe std.ElementPointer* AssignAuwNode(std.ElementPointer* _Self, std.ElementHandle* _Pnode, std.ElementList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.ElementHandle* GetAwmFromAut(std.TupleHandle* _Piter)
  {
    return *(std.ElementHandle**)_Piter;
  }

  internal static unsafe std.TupleHandle* AssignAutNode(std.TupleHandle* _Self, std.ElementHandle* _Pnode, std.ElementList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.ElementHandle** CastAwmToPointerSlot(std.ElementHandle* _Pnode)
  {
    return (std.ElementHandle**)_Pnode;
  }

  internal static unsafe void ReleaseAwzNodes(std.ElementAllocatorRef* _Al, std.ElementHandle* _Ptr, ulong _Count)
  {
    Deallocate((void*)_Ptr, _Count, 32ul);
  }

  internal static unsafe std.ValueTuple* AssignAuuNode(std.ValueTuple* _Self, std.PairHandle* _Pnode, std.PairList* _Plist)
  {
    *(long*)_Self = (long)_Pnode;
    return _Self;
  }

  internal static unsafe std.PairHandle* AllocateAwoBlock(std.TraitsAllocator* _Al, ulong _Count)
  {
    // Requests _Count elements of 40 bytes each, matching the size ReleaseAwoBlock frees.
    return (std.PairHandle*)Allocate(_Count, 40ul, true);
  }

  internal static unsafe std.DequeAllocator* CastAesToAerAlt(std.DequeStorage* _Storage)
  {
    return (std.DequeAllocator*)_Storage;
  }

  internal static unsafe std.NativeBlock8Bytes131* OffsetAipPointer(std.NativeBlock8Bytes131* _Self, long _Off)
  {
    *(long*)_Self = *(long*)_Self + _Off * 8L;
    return _Self;
  }

  internal static unsafe std.RawPointer* AllocateAiuBlock(std.AllocatorTag* _Al, ulong _Count)
  {
    return (std.RawPointer*)Allocate(_Count, 8ul, true);
  }

  internal static unsafe std.ElementAllocator* CastAwqToAwjAlt(std.ElementStorage* _Storage)
  {
    return (std.ElementAllocator*)_Storage;
  }

  internal static unsafe std.NativeBlock8Bytes124* AssignAuvFromParts(std.NativeBlock8Bytes124* _Self, std.ElementPointer* _Parg, std._Container_base0* _Pvector)
  {
    *(long*)_Self = (long)_Parg;
    return _Self;
  }

  internal static unsafe ulong GetMaxSizeAwd(std.SizeAllocator* _Al)
  {
    return 2305843009213693951ul;
  }

  internal static unsafe std.ElementRange* CastAwlToAwrAlt(std.NativeBlock24Bytes110* _Block)
  {
    return (std.ElementRange*)_Block;
  }

  internal static unsafe void DestroyRangeAvtPair(std.NativeBlock24H* _Vector, std.ElementPointer* _First, std.ElementPointer* _Last)
  {
  }

  internal static unsafe std.ElementPointer* AllocateAwdBlock(std.SizeAllocator* _Al, ulong _Count)
  {
    return (std.ElementPointer*)Allocate(_Count, 8ul, true);
  }

  internal static unsafe std.PairHandle* AllocateAwxBlock(std.PairBlockAllocator* _Al, ulong _Count)
  {
    // Requests _Count elements of 40 bytes, matching ReleaseAwxBlock.
    return (std.PairHandle*)Allocate(_Count, 40ul, true);
  }

  internal static unsafe std.NativeBlock8Bytes122* OffsetNyPointer(std.NativeBlock8Bytes122* _Self, long _Off)
  {
    *(long*)_Self = *(long*)_Self + _Off * 8L;
    return _Self;
  }

  internal static unsafe std.ElementRange* CastAwqToAwrAlt(std.ElementStorage* _Storage)
  {
    return (std.ElementRange*)_Storage;
  }

  internal static unsafe std.NativeBlock8Bytes133* OffsetAwsPointer(std.NativeBlock8Bytes133* _Self, long _Off)
  {
    *(long*)_Self = *(long*)_Self + _Off * 8L;
    return _Self;
  }

  internal static unsafe std.ElementPointer* AllocateAwyBlock(std.MaxSizeAllocator* _Al, ulong _Count)
  {
    return (std.ElementPointer*)Allocate(_Count, 8ul, true);
  }

  internal static unsafe std.NativeBlock8Bytes124* OffsetAuvPointer(std.NativeBlock8Bytes124* _Self, long _Off)
  {
    *(long*)_Self = *(long*)_Self + _Off * 8L;
    return _Self;
  }

  internal static unsafe uint* MaxUintPointer(uint* _Left, uint* _Right)
  {
    // Returns the pointer to the smaller value and prefers _Left on ties. For example, values 5
    // and 3 give _Right, and 4 and 4 give _Left.
    return *_Right >= *_Left ? _Left : _Right;
  }

  internal static unsafe std.InsertResult* InsertAguValue(std.Block64Slot083* _Map, std.InsertResult* _Result, ulong* _Val)
  {
    // Supplies a default NilTag to InsertAguValueCore and returns the filled _Result.
    InsertAguValueCore(_Map, _Result, _Val, default(std.NilTag));
    return _Result;
  }

  internal static unsafe void SwapAunPointers(SelsaRen.Common.Win.CacheHandle** _Left, SelsaRen.Common.Win.CacheHandle** _Right)
  {
    // Holds *_Left in _Temp before it is overwritten, so both pointers are exchanged without loss.
    SelsaRen.Common.Win.CacheHandle* _Temp = *_Left;
    *_Left = *_Right;
    *_Right = _Temp;
  }
}
