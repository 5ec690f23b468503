/*
 * Supplies small unsafe helpers that work on raw native memory: they return or reinterpret pointer
 * arguments, copy or clear the first eight bytes of a block, compare two handles by those bytes,
 * and return fixed maximum counts. A smaller group does real work. It requests blocks through
 * shared helpers with a per-family constant, releases owned byte buffers and string wrappers,
 * narrows and range-checks 64-bit sizes to 32 bits, and sets up or deletes Win32 critical
 * sections. The only state touched is the pointed-to memory. Several methods treat a block's first
 * eight bytes as an owned pointer that is read, replaced, freed or zeroed. Order matters where
 * ownership moves: a buffer takes its new pointer before the old one is freed, and a string
 * wrapper is zeroed after release so a repeat call skips it.
 */
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.Common.Policies;
using SelsaRen.Common.Win;
using boost.numeric;
using Loki;
using std;

internal partial class Module1
{
	/// <summary>
	/// Returns self and ignores the tag argument, so the caller gets back the same allocator
	/// pointer it passed in; the other helpers named ReturnFirst follow this pattern.
	/// </summary>
	internal unsafe static NodeAllocator* ReturnFirstAllocator(NodeAllocator* self, ArgTag* _Right)
	{
		return self;
	}

	/// <summary>
	/// Stores the float read from _Args_0 into the first four bytes of target and returns target;
	/// the context, hash and tag arguments are never read. Example: if *_Args_0 is 1.5f, target's
	/// first four bytes hold 1.5f afterwards.
	/// </summary>
	internal unsafe static Block4Slot043* WriteFloatThroughPointer(Block4Slot043* target, _One_then_variadic_args_t _Context_arg, HashArg* _Val1, _One_then_variadic_args_t* _Context, FloatTag* _Tag, float* _Args_0)
	{
		*(float*)target = *_Args_0;
		return target;
	}

	/// <summary>
	/// Exchanges the two item pointers through a temporary, which is needed because the first
	/// assignment overwrites *_Left. Passing the same address twice leaves the value unchanged.
	/// </summary>
	internal unsafe static void SwapItemPointers(CacheTable.Item** _Left, CacheTable.Item** _Right)
	{
		CacheTable.Item* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal unsafe static ItemSlot* ReturnFirstValueHandle(ItemSlot* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* ReturnFirstCacheEntry(ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* _Val)
	{
		return _Val;
	}

	internal unsafe static SizeAllocator* ReturnFirstSizeAllocator(SizeAllocator* self, ConstructTag* _Right)
	{
		return self;
	}

	/// <summary>
	/// Empty body: the policy, cache and item arguments are accepted, and nothing is copied or
	/// changed.
	/// </summary>
	internal unsafe static void NoOpCachePolicyCopy(DefaultValueCachePolicy* self, CacheBase* cache, ItemSlot* item)
	{
	}

	/// <summary>
	/// Empty body, so the pointers between _First and _Last and the allocator are left untouched.
	/// </summary>
	internal unsafe static void NoOpRangeAllocate(RawPointer* _First, RawPointer* _Last, PointerAllocator* _Al)
	{
	}

	internal unsafe static NodeHandle** ReturnFirstNodeHandle(NodeHandle** _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpNodeErase(NodeBlockAllocator* self, NodeHandle** _Ptr)
	{
	}

	internal unsafe static ulong* ReturnFirstUlong(ulong* _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpNodeBlockErase(NodeBlockAllocator* self, ulong* _Ptr)
	{
	}

	internal unsafe static ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* ReturnFirstCacheEntryPtr(ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* _Val)
	{
		return _Val;
	}

	internal unsafe static ValueHandle* ReturnFirstValueHandlePtr(ValueHandle* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Reinterprets the handle's address as a ulong pointer without reading it, so callers see the
	/// handle's first eight bytes as an unsigned integer.
	/// </summary>
	internal unsafe static ulong* CastValueToUlong(ValueHandle* _Val)
	{
		return (ulong*)_Val;
	}

	/// <summary>
	/// Hands the caller-supplied result slot and key to tbh, then returns that same slot so the
	/// call can be chained; this method writes nothing to result itself.
	/// </summary>
	internal unsafe static std.axb* NodeHashInsert(SizedBlock64_074* self, std.axb* result, ulong* _Keyval)
	{
		tbh(self, result, _Keyval);
		return result;
	}

	internal unsafe static PairHandle** ReturnFirstPairHandle(PairHandle** _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpPairErase(TraitsAllocator* self, PairHandle** _Ptr)
	{
	}

	/// <summary>
	/// Builds default tag values and passes them to tgy, together with self cast to
	/// PointerAllocator*. The tags carry no data; only their types take part in the call. Whatever
	/// tgy returns is passed back unchanged.
	/// </summary>
	internal unsafe static RawPointer* FindPointerRange(NativeBlock24B* self, RawPointer* _First, RawPointer* _Last, RawPointer* _Ptr)
	{
		_Any_tag anyTag = default(_Any_tag);
		_General_ptr_iterator_tag iteratorTag = default(_General_ptr_iterator_tag);
		return tgy(_First, _Last, _Ptr, (PointerAllocator*)self, iteratorTag, anyTag);
	}

	internal unsafe static void NoOpElementRange(ElementPointer* _First, ElementPointer* _Last, ElementAllocator* _Al)
	{
	}

	internal unsafe static ElementHandle** ReturnFirstElementHandle(ElementHandle** _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpElementErase(ElementBlockAllocator* self, ElementHandle** _Ptr)
	{
	}

	internal unsafe static RawPointer* ReturnFirstRawPointer(RawPointer* _Val)
	{
		return _Val;
	}

	internal unsafe static RawPointer* ReturnFirstRawPointerAlt(RawPointer* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Works like FindPointerRange but for element pointers: it forwards to thb with self cast to
	/// ElementAllocator*.
	/// </summary>
	internal unsafe static ElementPointer* FindElementRange(NativeBlock24H* self, ElementPointer* _First, ElementPointer* _Last, ElementPointer* _Ptr)
	{
		_Any_tag anyTag = default(_Any_tag);
		_General_ptr_iterator_tag iteratorTag = default(_General_ptr_iterator_tag);
		return thb(_First, _Last, _Ptr, (ElementAllocator*)self, iteratorTag, anyTag);
	}

	internal unsafe static void NoOpElementValueErase(ElementBlockAllocator* self, ValueHandle* _Ptr)
	{
	}

	/// <summary>
	/// Copies *source into *_Ptr only when the destination is non-null, so a null destination makes
	/// the call a no-op. When _Ptr is non-null, source is dereferenced without a check.
	/// </summary>
	internal unsafe static void AssignPairHandle(TraitsAllocator* self, PairHandle** _Ptr, PairHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	/// <summary>
	/// Returns a fixed constant and ignores both arguments, so the result never depends on the
	/// allocator passed in.
	/// </summary>
	internal unsafe static ulong MaxAllocationCount(int __unnamed000, NodeAllocator* _Al)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Forwards to tbx with a default UnusedTag and passes the count unchanged, so a count of zero
	/// reaches tbx as zero.
	/// </summary>
	internal unsafe static void UninitFillPointers(RawPointer* _First, ulong _Count, RawPointer* _Pval, PointerAllocator* _Al)
	{
		UnusedTag unused = default(UnusedTag);
		tbx(_First, _Count, _Pval, _Al, unused);
	}

	internal unsafe static ElementPointer* ReturnFirstElement(ElementPointer* _Val)
	{
		return _Val;
	}

	internal unsafe static ElementPointer* ReturnFirstElementAlt(ElementPointer* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Returns the same constant as MaxAllocationCount; the allocator argument is not read.
	/// </summary>
	internal unsafe static ulong MaxElementCount(int __unnamed000, SizeAllocator* _Al)
	{
		return 2305843009213693951ul;
	}

	internal unsafe static void UninitFillElements(ElementPointer* _First, ulong _Count, ElementPointer* _Pval, ElementAllocator* _Al)
	{
		UnusedTag unused = default(UnusedTag);
		tcc(_First, _Count, _Pval, _Al, unused);
	}

	/// <summary>
	/// Treats the section as a Win32 CRITICAL_SECTION and deletes it. It must have been set up by
	/// InitLockSection first and must not be entered after this call.
	/// </summary>
	internal unsafe static void DeleteLockSection(Loki.avi.Initializer* section)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
	}

	/// <summary>
	/// Sets up the section in place through InitializeCriticalSection and returns it for chaining.
	/// Each section set up here needs one matching DeleteLockSection call.
	/// </summary>
	internal unsafe static Loki.avi.Initializer* InitLockSection(Loki.avi.Initializer* section)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)section);
		return section;
	}

	/// <summary>
	/// The NilTag argument only selects this overload; the result is the same fixed constant.
	/// </summary>
	internal unsafe static ulong MaxSizeNilAllocator(SizeAllocator* self, NilTag nil)
	{
		return 2305843009213693951ul;
	}

	internal unsafe static TraitsAllocator* ReturnFirstTraits(TraitsAllocator* self)
	{
		return self;
	}

	internal unsafe static ulong MaxSizeNilAllocatorRef(NodeAllocator* self, NilTag nil)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Compares only the first eight bytes of each block as a 64-bit value, so any later bytes
	/// cannot affect the result. Returns true when those bytes differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SharedHandleNotEqual(Block8Slot124* _Left, Block8Slot124* _Right)
	{
		return *(long*)_Left != *(long*)_Right;
	}

	/// <summary>
	/// Calls afmj to fill the caller-supplied result and returns that same pointer.
	/// </summary>
	internal unsafe static Block8Slot124* LookupKeyNode(Block64Slot083* self, Block8Slot124* result, ulong* _Keyval)
	{
		afmj(self, result, _Keyval);
		return result;
	}

	internal unsafe static ulong MaxSizeTag(MaxSizeAllocator* _Al)
	{
		return 2305843009213693951ul;
	}

	internal unsafe static PairBlockAllocator* ReturnFirstAwx(PairBlockAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// Returns a constant that differs from the one in MaxAllocationCount; the argument is ignored.
	/// </summary>
	internal unsafe static ulong MaxNodeCount(std.avq* self)
	{
		return 461168601842738790ul;
	}

	internal unsafe static ulong MaxSizeTagAlt(AllocatorTag* _Al)
	{
		return 2305843009213693951ul;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SharedHandleEqual(Block8Slot124* _Left, Block8Slot124* _Right)
	{
		return *(long*)_Left == *(long*)_Right;
	}

	/// <summary>
	/// Copies the map's first eight bytes into _Result and returns _Result; the map itself is not
	/// changed.
	/// </summary>
	internal unsafe static Block8Slot124* CopyHandleValue(MapBase* _Ptr, Block8Slot124* _Result)
	{
		*(long*)_Result = *(long*)_Ptr;
		return _Result;
	}

	internal unsafe static ulong MaxSizeTagSecond(MaxSizeAllocator* self)
	{
		return 2305843009213693951ul;
	}

	internal unsafe static ulong MaxNodeCountNil(TraitsAllocator* self, NilTag nil)
	{
		return 461168601842738790ul;
	}

	internal unsafe static TraitsAllocator* CastToTraits(Block16Slot089* self)
	{
		return (TraitsAllocator*)self;
	}

	internal unsafe static ulong MaxSizeAllocTag(AllocatorTag* self)
	{
		return 2305843009213693951ul;
	}

	internal unsafe static NodeHandle** CastToNodeHandle(Block16Slot103* self)
	{
		return (NodeHandle**)self;
	}

	internal unsafe static TraitsAllocator* CastToPairTraits(PairCast* self)
	{
		return (TraitsAllocator*)self;
	}

	internal unsafe static ulong MaxNodeCountAwx(PairBlockAllocator* _Al)
	{
		return 461168601842738790ul;
	}

	internal unsafe static ulong MaxNodeCountAwxAlt(PairBlockAllocator* self)
	{
		return 461168601842738790ul;
	}

	/// <summary>
	/// Loads a base address from the first eight bytes of self and adds _Pos times eight. Example:
	/// a base of 4096 and _Pos of 3 give 4096 + 24 = 4120. The multiplication is unchecked, so a
	/// very large _Pos wraps around.
	/// </summary>
	internal unsafe static RawPointer* OffsetPointer(NativeBlock24B* self, ulong _Pos)
	{
		return (RawPointer*)((long)(_Pos * 8ul) + *(long*)self);
	}

	internal unsafe static RawPointer* CopyHandleValueAlt(MapBase* _Ptr, RawPointer* _Result)
	{
		*(long*)_Result = *(long*)_Ptr;
		return _Result;
	}

	internal unsafe static CacheHandle** ReturnFirstCacheHandle(CacheHandle** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ArgTag* ReturnFirstArgTag(ArgTag* _Arg)
	{
		return _Arg;
	}

	internal unsafe static AllocatorTag* ReturnFirstAllocatorTag(AllocatorTag* self, ArgTag* tag)
	{
		return self;
	}

	internal unsafe static HashArg* ReturnFirstValueTag(HashArg* _Arg)
	{
		return _Arg;
	}

	internal unsafe static FloatTag* ReturnFirstFloatTag(FloatTag* _Arg)
	{
		return _Arg;
	}

	internal unsafe static float* ReturnFirstFloatPointer(float* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Writes the float from _Args_0 into target's first four bytes and returns target, like
	/// WriteFloatThroughPointer but with fewer unread arguments.
	/// </summary>
	internal unsafe static Block4Slot041* AssignFloatStorage(Block4Slot041* target, _One_then_variadic_args_t _Context_arg, FloatTag* _Val1, float* _Args_0)
	{
		*(float*)target = *_Args_0;
		return target;
	}

	internal unsafe static CacheTable.Item** ReturnFirstCacheItem(CacheTable.Item** _Arg)
	{
		return _Arg;
	}

	internal unsafe static NodeAllocator* ReturnFirstNodeAllocator(NodeAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ConstructTag* ReturnFirstConstructTag(ConstructTag* _Arg)
	{
		return _Arg;
	}

	internal unsafe static MaxSizeAllocator* ReturnFirstMaxSizeAllocator(MaxSizeAllocator* self, ConstructTag* tag)
	{
		return self;
	}

	internal unsafe static void NoOpRangeDeallocate(RawPointer* _First, RawPointer* _Last, PointerAllocator* _Al, UnusedTag __unnamed003)
	{
	}

	internal unsafe static void NoOpNodeAllocatorErase(NodeBlockAllocatorRef* _Al, NodeHandle** _Ptr)
	{
	}

	internal unsafe static void NoOpNodeAllocatorUlongErase(NodeBlockAllocatorRef* _Al, ulong* _Ptr)
	{
	}

	internal unsafe static SizeAllocator* ReturnFirstSizeAllocatorAlt(SizeAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void NoOpPairAllocatorErase(PairBlockAllocator* _Al, PairHandle** _Ptr)
	{
	}

	internal unsafe static ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* ReturnFirstCacheEntryAlt(ValueCacheUnoderedMapStoragePolicy.CacheNodeStorage.Entry* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards the source range and destination to tgy with default tag values and returns its
	/// result; CopyRawRangeAlt below takes the same steps.
	/// </summary>
	internal unsafe static RawPointer* CopyRawRange(RawPointer* _First, RawPointer* _Last, RawPointer* _Dest, PointerAllocator* _Al)
	{
		_Any_tag anyTag = default(_Any_tag);
		_General_ptr_iterator_tag iteratorTag = default(_General_ptr_iterator_tag);
		return tgy(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
	}

	internal unsafe static void NoOpElementRangeDeallocate(ElementPointer* _First, ElementPointer* _Last, ElementAllocator* _Al, UnusedTag __unnamed003)
	{
	}

	internal unsafe static void NoOpElementAllocatorErase(ElementAllocatorRef* _Al, ElementHandle** _Ptr)
	{
	}

	internal unsafe static RawPointer* ReturnFirstRawPointerSource(RawPointer* _Src)
	{
		return _Src;
	}

	internal unsafe static _Trivially_copyable_ptr_iterator_tag* ReturnFirstTrivialIterator(_Trivially_copyable_ptr_iterator_tag* self, RawPointer** first, RawPointer** last)
	{
		return self;
	}

	internal unsafe static ElementPointer* CopyElementRange(ElementPointer* _First, ElementPointer* _Last, ElementPointer* _Dest, ElementAllocator* _Al)
	{
		_Any_tag anyTag = default(_Any_tag);
		_General_ptr_iterator_tag iteratorTag = default(_General_ptr_iterator_tag);
		return thb(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
	}

	internal unsafe static void NoOpElementBlockErase(ElementAllocatorRef* _Al, ValueHandle* _Ptr)
	{
	}

	internal unsafe static PairHandle** ReturnFirstPairHandleAlt(PairHandle** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AssignPairHandleAlt(PairBlockAllocator* _Al, PairHandle** _Ptr, PairHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static ElementPointer* ReturnFirstElementSource(ElementPointer* _Src)
	{
		return _Src;
	}

	internal unsafe static _Trivially_copyable_ptr_iterator_tag* ReturnFirstTrivialElementIterator(_Trivially_copyable_ptr_iterator_tag* self, ElementPointer** first, ElementPointer** last)
	{
		return self;
	}

	/// <summary>
	/// Calls tco on the handle, then frees 312 bytes at its address only when bit 0 of flags is
	/// set. Example: flags of 1 or 3 free the block, while 0 or 2 leave it in place. The handle
	/// address is returned in both cases, so after a free the returned pointer must not be
	/// dereferenced.
	/// </summary>
	internal unsafe static void* ReleaseCacheHandle(CacheHandle* handle, uint flags)
	{
		tco(handle);
		if ((flags & 1u) != 0u)
		{
			@delete((void*)handle, 312ul);
		}
		return (void*)handle;
	}

	/// <summary>
	/// Calls tcx with self and two null arguments, and returns what it produces as the handle.
	/// </summary>
	internal unsafe static ElementHandle* CreateCacheHandle(Block16Slot101* self)
	{
		return tcx(self, null, null);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleEqual(Block8Slot118* _Left, Block8Slot118* _Right)
	{
		return *(long*)_Left == *(long*)_Right;
	}

	/// <summary>
	/// Writes zero into the first eight bytes and returns self, leaving the slot holding a null
	/// pointer. Nothing previously stored there is released.
	/// </summary>
	internal unsafe static RawPointer* ClearRawPointer(RawPointer* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static NodeHandle* CreateNodeHandle(Block16Slot103* self)
	{
		return tcz(self, null, null);
	}

	internal unsafe static void NoOpZfErase(Block64Slot083* self, NilTag nil)
	{
	}

	/// <summary>
	/// Passes the table to tdf as a CacheBase pointer; the cast does not change the address.
	/// </summary>
	internal unsafe static void ReleaseCacheTable(CacheTable* table)
	{
		tdf((CacheBase*)table);
	}

	/// <summary>
	/// Reads the first four bytes of the block as a float; CastToFloatPointer below returns the
	/// address of the same bytes.
	/// </summary>
	internal unsafe static float ReadFloatValue(Block64Slot083* self)
	{
		return *(float*)self;
	}

	/// <summary>
	/// Requests storage from rrp for _Count entries, passing the constant 32 and a true flag; the
	/// node allocators below pass 24 instead. self is never read, so every allocator of this type
	/// makes the same request.
	/// </summary>
	internal unsafe static ElementHandle* AllocateElements(ElementBlockAllocator* self, ulong _Count)
	{
		return (ElementHandle*)rrp(_Count, 32ul, true);
	}

	internal unsafe static NodeHandle* AllocateNodes(NodeBlockAllocator* self, ulong _Count)
	{
		return (NodeHandle*)rrp(_Count, 24ul, true);
	}

	internal unsafe static float* CastToFloatPointer(Block64Slot083* self)
	{
		return (float*)self;
	}

	internal unsafe static ElementHandle* AllocateElementsAlt(ElementAllocatorRef* self, ulong _Count)
	{
		return (ElementHandle*)rrp(_Count, 32ul, true);
	}

	internal unsafe static NodeHandle* AllocateNodesAlt(NodeBlockAllocatorRef* self, ulong _Count)
	{
		return (NodeHandle*)rrp(_Count, 24ul, true);
	}

	internal unsafe static float* CastToFloatPointerAlt(NativeBlock4Bytes88* self)
	{
		return (float*)self;
	}

	internal unsafe static float* CastToFloatPointerStorage(Block4Slot041* self)
	{
		return (float*)self;
	}

	internal unsafe static RawPointer* ReturnFirstRawPointerPtr(RawPointer* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static ElementPointer* ReturnFirstElementPtr(ElementPointer* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Passes the value to tfy, then truncates it to 32 bits. Whatever tfy does, the cast keeps
	/// only the low 32 bits, so 4294967296 becomes 0 and 4294967297 becomes 1.
	/// </summary>
	internal static uint NarrowToUint(ulong arg)
	{
		tfy(arg);
		return (uint)arg;
	}

	internal unsafe static PointerAllocator* ReturnFirstPointerAllocator(PointerAllocator* self, NodeAllocator* _Right)
	{
		return self;
	}

	internal unsafe static void NoOpPointerAllocatorErase(PointerAllocator* self, RawPointer* _Ptr)
	{
	}

	internal unsafe static void NoOpNodeAllocatorEraseAlt(NodeBlockAllocatorRef* self, NodeHandle** _Ptr)
	{
	}

	internal unsafe static void NoOpNodeAllocatorUlongEraseAlt(NodeBlockAllocatorRef* self, ulong* _Ptr)
	{
	}

	internal unsafe static ElementAllocator* ReturnFirstElementAllocator(ElementAllocator* self, SizeAllocator* _Right)
	{
		return self;
	}

	/// <summary>
	/// Stores the address value itself in the tuple's first eight bytes, so the tuple refers to the
	/// caller's ulong rather than holding a copy of it.
	/// </summary>
	internal unsafe static SizedBlock8_063* AssignUlongTuple(SizedBlock8_063* tuple, ulong* value)
	{
		*(ulong**)tuple = value;
		return tuple;
	}

	internal unsafe static ExactArgsHolder* ReturnFirstExactArgs(ExactArgsHolder* self)
	{
		return self;
	}

	internal unsafe static void NoOpPairAllocatorEraseAlt(PairBlockAllocator* self, PairHandle** _Ptr)
	{
	}

	internal unsafe static RawPointer* CopyRawRangeAlt(RawPointer* _First, RawPointer* _Last, RawPointer* _Dest, PointerAllocator* _Al)
	{
		_Any_tag anyTag = default(_Any_tag);
		_General_ptr_iterator_tag iteratorTag = default(_General_ptr_iterator_tag);
		return tgy(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
	}

	/// <summary>
	/// Writes _Src into *_Dest and returns _Dest for chaining; nothing is read from _Src.
	/// </summary>
	internal unsafe static RawPointer** AssignNodePointer(RawPointer** _Dest, RawPointer* _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	internal unsafe static void NoOpElementAllocatorEraseAlt(ElementAllocator* self, ElementPointer* _Ptr)
	{
	}

	internal unsafe static void NoOpElementAllocatorErasePtr(ElementAllocatorRef* self, ElementHandle** _Ptr)
	{
	}

	internal unsafe static ElementPointer* CopyElementRangeAlt(ElementPointer* _First, ElementPointer* _Last, ElementPointer* _Dest, ElementAllocator* _Al)
	{
		_Any_tag anyTag = default(_Any_tag);
		_General_ptr_iterator_tag iteratorTag = default(_General_ptr_iterator_tag);
		return thb(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
	}

	internal unsafe static ElementPointer** AssignElementPointer(ElementPointer** _Dest, ElementPointer* _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	internal unsafe static void NoOpElementBlockEraseAlt(ElementAllocatorRef* self, ValueHandle* _Ptr)
	{
	}

	internal unsafe static void AssignPairHandleChecked(PairBlockAllocator* self, PairHandle** _Ptr, PairHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static ArgHandle* ReturnFirstArgHandle(ArgHandle* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AssignElementHandleChecked(ElementBlockAllocator* self, ElementHandle** _Ptr, ElementHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static void AssignNodeHandleChecked(NodeBlockAllocator* self, NodeHandle** _Ptr, NodeHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static void NoOpDefaultCachePolicyErase(DefaultValueCachePolicy* self, CacheBase* cache)
	{
	}

	/// <summary>
	/// Takes the same steps as NarrowToUint: tfy first, then truncation to the low 32 bits.
	/// </summary>
	internal static uint NarrowToUintChecked(ulong s)
	{
		tfy(s);
		return (uint)s;
	}

	internal unsafe static SizeAllocator* SpecialAssignSizeAllocator(SizeAllocator* self, SizeAllocator* _Right)
	{
		return self;
	}

	internal unsafe static NodeAllocator* SpecialAssignAllocator(NodeAllocator* self, NodeAllocator* _Right)
	{
		return self;
	}

	/// <summary>
	/// Truncates without calling tfy, so out-of-range values silently lose their high 32 bits; for
	/// example, 4294967298 yields 2.
	/// </summary>
	internal static uint NarrowToUintUnchecked(ulong s)
	{
		return (uint)s;
	}

	internal unsafe static MaxSizeAllocator* SpecialAssignMaxSizeAllocator(MaxSizeAllocator* self, MaxSizeAllocator* _Right)
	{
		return self;
	}

	internal unsafe static AllocatorTag* SpecialAssignAllocatorTag(AllocatorTag* self, AllocatorTag* _Right)
	{
		return self;
	}

	/// <summary>
	/// Classifies s against uint.MaxValue: 4294967295 gives cInRange, and 4294967296 or more gives
	/// cPosOverflow. No negative case exists because the input is unsigned.
	/// </summary>
	internal static range_check_result RangeCheckUint(ulong s)
	{
		range_check_result result;
		if (s <= 4294967295ul)
		{
			result = range_check_result.cInRange;
		}
		else
		{
			result = range_check_result.cPosOverflow;
		}
		return result;
	}

	internal static range_check_result RangeCheckUintAlt(ulong s)
	{
		range_check_result result;
		if (s <= 4294967295ul)
		{
			result = range_check_result.cInRange;
		}
		else
		{
			result = range_check_result.cPosOverflow;
		}
		return result;
	}

	internal static range_check_result RangeCheckUintSecond(ulong s)
	{
		range_check_result result;
		if (s <= 4294967295ul)
		{
			result = range_check_result.cInRange;
		}
		else
		{
			result = range_check_result.cPosOverflow;
		}
		return result;
	}

	/// <summary>
	/// Reports cInRange whatever the value of s, unlike the three checks above.
	/// </summary>
	internal static range_check_result RangeCheckUintNoCheck(ulong s)
	{
		return range_check_result.cInRange;
	}

	internal static uint UintMaxValue()
	{
		return uint.MaxValue;
	}

	internal static uint UintZero()
	{
		return 0u;
	}

	/// <summary>
	/// Does nothing when _Ptr is null. Otherwise it calls tjd with _Ptr reinterpreted as the
	/// eraser, _Ptr itself, and the reference-count block; the third parameter is never read.
	/// </summary>
	internal unsafe static void ReleaseRefCounted(CacheHandle* _Ptr, _Ref_count_base* _Refptr, CacheHandle* __unnamed002)
	{
		if (_Ptr != null)
		{
			tjd((ElementEraser*)_Ptr, _Ptr, _Refptr);
		}
	}

	internal unsafe static Block8Slot124* ReturnFirstSharedHandle(Block8Slot124* _Arg)
	{
		return _Arg;
	}

	internal unsafe static bool* ReturnFirstBoolPointer(bool* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NodeBlockAllocator* ReturnFirstNodeRef(NodeBlockAllocator* self, ArgTag* _Right)
	{
		return self;
	}

	internal unsafe static void NoOpAllocatorErase(NodeAllocator* _Al, RawPointer* _Ptr)
	{
	}

	internal unsafe static ElementBlockAllocator* ReturnFirstAwuRef(ElementBlockAllocator* self, ConstructTag* _Right)
	{
		return self;
	}

	internal unsafe static SizedBlock8_063* AssignUlongTupleRef(SizedBlock8_063* tuple, ulong* _This_arg)
	{
		*(ulong**)tuple = _This_arg;
		return tuple;
	}

	internal unsafe static piecewise_construct_t* ReturnFirstPiecewiseTag(piecewise_construct_t* _Arg)
	{
		return _Arg;
	}

	internal unsafe static SizedBlock8_063* ReturnFirstTupleRef(SizedBlock8_063* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ExactArgsHolder* ReturnFirstExactArgsAlt(ExactArgsHolder* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ArgHandle* ReturnFirstArgHandleAlt(ArgHandle* _Arg)
	{
		return _Arg;
	}

	internal unsafe static _Any_tag* ReturnFirstAnyTag(_Any_tag* self, UnusedTag* unused)
	{
		return self;
	}

	internal unsafe static void NoOpElementAllocatorDeallocate(SizeAllocator* _Al, ElementPointer* _Ptr)
	{
	}

	internal unsafe static RawPointer* ReturnFirstRawPointerCopy(RawPointer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementPointer* ReturnFirstElementCopy(ElementPointer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementHandle** ReturnFirstElementPointerRef(ElementHandle** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AssignElementPointerChecked(ElementAllocatorRef* _Al, ElementHandle** _Ptr, ElementHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static NodeHandle** ReturnFirstNodePointerRef(NodeHandle** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void AssignNodePointerChecked(NodeBlockAllocatorRef* _Al, NodeHandle** _Ptr, NodeHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static ElementPointer* ZeroElementHandle(ElementPointer* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static TupleHandle* ZeroTupleHandle(TupleHandle* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static float ReadFloatFromValue(Block64Slot080* self)
	{
		return *(float*)self;
	}

	/// <summary>
	/// Returns a third distinct constant, shared by the node-count helpers that follow; the
	/// argument is ignored.
	/// </summary>
	internal unsafe static ulong MaxNodeCountAlt(MapBase* self)
	{
		return 768614336404564650ul;
	}

	internal unsafe static float* CastToFloatPointerValue(Block64Slot080* self)
	{
		return (float*)self;
	}

	internal unsafe static ulong MaxNodeCountNil(NodeBlockAllocator* self, NilTag nil)
	{
		return 768614336404564650ul;
	}

	internal unsafe static NodeBlockAllocator* CastToNodeAllocator(Block16Slot103* self)
	{
		return (NodeBlockAllocator*)self;
	}

	internal unsafe static NodeBlockAllocator* CastToNodeBlockAllocator(Block16Slot012* self)
	{
		return (NodeBlockAllocator*)self;
	}

	internal unsafe static ulong MaxNodeCountAllocator(NodeBlockAllocatorRef* _Al)
	{
		return 768614336404564650ul;
	}

	internal unsafe static ulong MaxNodeCountAllocatorAlt(NodeBlockAllocatorRef* self)
	{
		return 768614336404564650ul;
	}

	internal unsafe static RawPointer* ReturnFirstRawPointerAlt2(RawPointer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementPointer* ReturnFirstElementAlt2(ElementPointer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Unlike ReleaseRefCounted, this uses _Es as the eraser and calls tjd without checking _Ptr
	/// for null.
	/// </summary>
	internal unsafe static void ReleaseElementRefCounted(CacheHandle* _Ptr, ElementDeleter* _Es, _Ref_count_base* _Refptr)
	{
		tjd((ElementEraser*)_Es, _Ptr, _Refptr);
	}

	internal unsafe static NodeBlockAllocatorRef* ReturnFirstAllocatorRef(NodeBlockAllocatorRef* self, ArgTag* tag)
	{
		return self;
	}

	internal unsafe static void NoOpPlacementRawErase(NodeAllocator* __unnamed000, RawPointer* _Ptr, ConstructTag2 __unnamed002)
	{
	}

	internal unsafe static ElementAllocatorRef* ReturnFirstAwzRef(ElementAllocatorRef* self, ConstructTag* tag)
	{
		return self;
	}

	internal unsafe static ExactArgsHolder* ReturnFirstExactArgsHolder(ExactArgsHolder* self, _Exact_args_t tag)
	{
		return self;
	}

	internal unsafe static NativeBlock8Bytes85* AssignUlongTupleAlt(NativeBlock8Bytes85* tuple, ulong* _Arg)
	{
		*(ulong**)tuple = _Arg;
		return tuple;
	}

	internal unsafe static ValueHandle* ReturnFirstValueHandleAlt(ValueHandle* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void NoOpPlacementElementErase(SizeAllocator* __unnamed000, ElementPointer* _Ptr, ConstructTag2 __unnamed002)
	{
	}

	internal unsafe static void AssignElementPointerAlt(ElementAllocatorRef* self, ElementHandle** _Ptr, ElementHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static void AssignNodePointerAlt(NodeBlockAllocatorRef* self, NodeHandle** _Ptr, NodeHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}

	internal unsafe static CacheTable.Item** ReturnFirstCacheItemPtr(CacheTable.Item** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns yet another fixed constant, shared by the element-count helpers below; the arguments
	/// are ignored.
	/// </summary>
	internal unsafe static ulong MaxSizeVectorCount(MaxCountAllocator* self)
	{
		return 576460752303423487ul;
	}

	internal unsafe static ulong MaxSizeElementCount(ElementBlockAllocator* self, NilTag nil)
	{
		return 576460752303423487ul;
	}

	internal unsafe static ElementBlockAllocator* CastToElementBlockAllocator(Block16Slot101* self)
	{
		return (ElementBlockAllocator*)self;
	}

	internal unsafe static ElementBlockAllocator* CastToElementCast(Block16Slot010* self)
	{
		return (ElementBlockAllocator*)self;
	}

	internal unsafe static ulong MaxSizeElementAllocator(ElementAllocatorRef* _Al)
	{
		return 576460752303423487ul;
	}

	internal unsafe static ulong MaxSizeElementAllocatorAlt(ElementAllocatorRef* self)
	{
		return 576460752303423487ul;
	}

	internal unsafe static RawPointer* ReturnFirstRawPointerTail(RawPointer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ElementPointer* ReturnFirstElementTail(ElementPointer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies eight bytes from source to _Ptr when _Ptr is non-null. They are moved as a long, so
	/// the bit pattern is kept and unsigned values above long.MaxValue come through unchanged.
	/// </summary>
	internal unsafe static void AssignUlongPointer(NodeBlockAllocator* self, ulong* _Ptr, ulong* source)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)source;
		}
	}

	internal unsafe static void AssignUlongPointerAlt(NodeBlockAllocatorRef* _Al, ulong* _Ptr, ulong* source)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)source;
		}
	}

	internal unsafe static void AssignUlongPointerSecond(NodeBlockAllocatorRef* self, ulong* _Ptr, ulong* source)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)source;
		}
	}

	/// <summary>
	/// Zeroes the first eight bytes and returns self; like the other Zero helpers, it frees nothing
	/// that was stored there.
	/// </summary>
	internal unsafe static Block8Slot125* ZeroPointerTuple(Block8Slot125* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static Block8Slot118* ZeroEqualityHandle(Block8Slot118* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static ValueTuple* ZeroValueTuple(ValueTuple* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static SizedBlock8_063* ReturnFirstTupleRefAlt(SizedBlock8_063* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads back the pointer that AssignUlongTuple stored in the tuple's first eight bytes.
	/// </summary>
	internal unsafe static ulong* TupleFirstUlongPointer(SizedBlock8_063* _Tuple)
	{
		return *(ulong**)_Tuple;
	}

	internal static uint UintZeroAlt()
	{
		return 0u;
	}

	internal static uint UintMaxValueAlt()
	{
		return uint.MaxValue;
	}

	internal unsafe static ExactArgsHolder* ReturnFirstAiw(ExactArgsHolder* self)
	{
		return self;
	}

	internal unsafe static ulong* ReturnFirstUlongPointer(ulong* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// When nullArg is nonzero, raises a COM error through _com_issue_error before the pointer is
	/// read. Otherwise it reports whether the first eight bytes are zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullComPointer(ComPointer* pointer, int nullArg)
	{
		if (nullArg != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(long*)pointer == 0L;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotNullComPointer(ComPointer* pointer, int nullArg)
	{
		if (nullArg != 0)
		{
			_com_issue_error(-2147467261);
		}
		return *(long*)pointer != 0L;
	}

	/// <summary>
	/// Requests a 24-byte data block and runs tks on it only when the request returned non-null.
	/// The finally block frees the block only if tks threw, because constructed becomes true only
	/// after tks returns. The data pointer, which stays null if the request failed, is stored in
	/// target before the null test, and a null data pointer leads to a COM error.
	/// </summary>
	internal unsafe static BstrWrapper* BstrFromChars(BstrWrapper* target, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
	{
		BstrWrapper.Data_t* data = null;
		BstrWrapper.Data_t* storage = (BstrWrapper.Data_t*)AllocateBlock(24ul);
		bool constructed = false;
		try
		{
			if (storage != null)
			{
				data = tks(storage, bstr, fCopy);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				@delete((void*)storage, 24ul);
			}
		}
		*(BstrWrapper.Data_t**)target = data;
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}
		return target;
	}

	/// <summary>
	/// Passes every argument unchanged to the Win32 FormatMessageW and returns its result, which is
	/// the character count written or zero on failure.
	/// </summary>
	internal unsafe static uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, char* lpBuffer, uint nSize, sbyte** Arguments)
	{
		return FormatMessageW(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Adds 2147220992 to hr in unchecked arithmetic and reinterprets the sum as uint. Sums from 0
	/// through 65023 are returned as a ushort; all others give 0. Example: hr = -2147220992 gives
	/// 0, hr = -2147220991 gives 1, and hr = 0 gives 2147220992, which is out of range and yields
	/// 0. An hr below -2147220992 wraps to a large uint and also yields 0.
	/// </summary>
	internal static ushort HresultToFacility(int hr)
	{
		uint code = (uint)(hr + 2147220992);
		if (code <= 65023u)
		{
			return (ushort)code;
		}
		return 0;
	}

	internal static void NoOpVoid()
	{
	}

	/// <summary>
	/// Returns null whatever iterator is passed.
	/// </summary>
	internal unsafe static _Container_base0* NullContainerBase(_Iterator_base0* iterator)
	{
		return null;
	}

	/// <summary>
	/// Reads the counter as an int and casts it to uint, so the bit pattern is unchanged: a stored
	/// -1 comes back as 4294967295.
	/// </summary>
	internal unsafe static uint ReadCounterValue(uint* _Counter)
	{
		return (uint)(*(int*)_Counter);
	}

	internal unsafe static void NoOpContainerBase(_Container_base0* container)
	{
	}

	/// <summary>
	/// Adds _Idx to the base address held in the buffer's first eight bytes, with no bounds check.
	/// Example: a base of 4096 and _Idx of 10 give 4106.
	/// </summary>
	internal unsafe static byte* OffsetBytePointer(OwnedByteBuffer* buffer, ulong _Idx)
	{
		return (byte*)(*(long*)buffer + (long)_Idx);
	}

	internal unsafe static byte* BinaryDataOffsetPointer(BinaryData* data, ulong offset)
	{
		return (byte*)(*(long*)data + (long)offset);
	}

	/// <summary>
	/// Frees the stored pointer through abow when it is non-null. The slot is not cleared
	/// afterwards, so the same data must not be released twice.
	/// </summary>
	internal unsafe static void ReleaseBinaryData(BinaryData* data)
	{
		long pointer = *(long*)data;
		if (pointer != 0L)
		{
			abow((void*)pointer);
		}
	}

	internal unsafe static byte** ReturnFirstBytePointer(byte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the pointer held at source into the buffer's first eight bytes, so both now refer to
	/// the same bytes.
	/// </summary>
	internal unsafe static Block8Slot038* AssignOwnedBufferFromPointer(Block8Slot038* buffer, _Zero_then_variadic_args_t __unnamed000, byte** source)
	{
		*(long*)buffer = *(long*)source;
		return buffer;
	}

	internal unsafe static NativeBlock8Bytes91* AssignBufferFromPointer(NativeBlock8Bytes91* buffer, byte* _Ptr)
	{
		*(byte**)buffer = _Ptr;
		return buffer;
	}

	/// <summary>
	/// Clears the stored pointer without freeing it, so whatever block it held is no longer
	/// reachable through this buffer.
	/// </summary>
	internal unsafe static OwnedByteBuffer* ResetOwnedBuffer(OwnedByteBuffer* buffer)
	{
		*(long*)buffer = 0L;
		return buffer;
	}

	/// <summary>
	/// Takes the same steps as ReleaseBinaryData: it frees the stored pointer if it is non-null and
	/// leaves the slot unchanged.
	/// </summary>
	internal unsafe static void ReleaseOwnedBuffer(OwnedByteBuffer* buffer)
	{
		long pointer = *(long*)buffer;
		if (pointer != 0L)
		{
			abow((void*)pointer);
		}
	}

	internal unsafe static void ReleaseOwnedBufferAlt(OwnedByteBuffer* buffer)
	{
		long pointer = *(long*)buffer;
		if (pointer != 0L)
		{
			abow((void*)pointer);
		}
	}

	internal unsafe static byte** CastBufferToBytePointer(Block8Slot038* buffer)
	{
		return (byte**)buffer;
	}

	internal unsafe static byte** CastBufferRefToBytePointer(NativeBlock8Bytes91* buffer)
	{
		return (byte**)buffer;
	}

	internal unsafe static byte* OwnedBufferPointer(OwnedByteBuffer* buffer)
	{
		return *(byte**)buffer;
	}

	internal unsafe static byte** CastBufferToBytePointerAlt(Block8Slot038* buffer)
	{
		return (byte**)buffer;
	}

	internal unsafe static byte** CastBufferRefToBytePointerAlt(NativeBlock8Bytes91* buffer)
	{
		return (byte**)buffer;
	}

	/// <summary>
	/// Passes _Ptr straight to abow; buffer is never read, and no null test is made here.
	/// </summary>
	internal unsafe static void ReleaseBufferBase(BufferBase* buffer, byte* _Ptr)
	{
		abow((void*)_Ptr);
	}

	internal unsafe static BufferBase* CastBufferToBase(Block8Slot038* buffer)
	{
		return (BufferBase*)buffer;
	}

	internal unsafe static BufferBase* CastBufferRefToBase(NativeBlock8Bytes91* buffer)
	{
		return (BufferBase*)buffer;
	}

	/// <summary>
	/// Reads the old pointer, stores the new one, and only then frees the old one if it was
	/// non-null. Storing first means the buffer never refers to freed memory. Passing null clears
	/// the buffer and frees its previous block.
	/// </summary>
	internal unsafe static void ReplaceOwnedBuffer(OwnedByteBuffer* buffer, byte* _Ptr)
	{
		byte* previous = *(byte**)buffer;
		*(byte**)buffer = _Ptr;
		if (previous != null)
		{
			abow((void*)previous);
		}
	}

	/// <summary>
	/// Hands the stored value to tmu and then zeroes the slot, so a second call sees zero and skips
	/// the release. An already-zero slot is left alone.
	/// </summary>
	internal unsafe static void ReleaseBstrWrapper(BstrWrapper* wrapper)
	{
		ulong data = (ulong)(*(long*)wrapper);
		if (data != 0ul)
		{
			tmu(data);
			*(long*)wrapper = 0L;
		}
	}

	internal unsafe static char** ReturnFirstCharPointer(BstrWrapper.Data_t* data)
	{
		return (char**)data;
	}

	internal unsafe static void ReleaseBstrData(BstrWrapper.Data_t* data)
	{
		tmr(data);
	}

	/// <summary>
	/// Calls tmr, then frees the 24-byte block only when bit 0 of flags is set. The address is
	/// returned in both cases, as in ReleaseCacheHandle.
	/// </summary>
	internal unsafe static void* ReleaseBstrDataWithFree(BstrWrapper.Data_t* data, uint flags)
	{
		tmr(data);
		if ((flags & 1u) != 0u)
		{
			@delete((void*)data, 24ul);
		}
		return (void*)data;
	}

	internal unsafe static void ReleaseBstrWrapperAlt(BstrWrapper* wrapper)
	{
		ulong data = (ulong)(*(long*)wrapper);
		if (data != 0ul)
		{
			tmu(data);
			*(long*)wrapper = 0L;
		}
	}

	/// <summary>
	/// Forwards to AllocateBlock, the same helper BstrFromChars uses for its 24-byte data block.
	/// </summary>
	internal unsafe static void* AllocateRaw(ulong sz)
	{
		return AllocateBlock(sz);
	}

	internal static void NoOpVoidAlt()
	{
	}

	/// <summary>
	/// Empty two-pointer overload; neither pointer is read or freed.
	/// </summary>
	internal unsafe static void @delete(void* pointer, void* place)
	{
	}

	/// <summary>
	/// Sets up the handle in place as a Win32 critical section and returns it; the handle must not
	/// be used for locking before this call.
	/// </summary>
	internal unsafe static CriticalSectionHandle* InitLockHandle(CriticalSectionHandle* handle)
	{
		InitializeCriticalSection((_RTL_CRITICAL_SECTION*)handle);
		return handle;
	}

	internal unsafe static ArrayAllocator* ReturnFirstArrayAllocator(ArrayAllocator* self)
	{
		return self;
	}

	internal unsafe static ArrayAllocatorRef* ReturnFirstArrayAllocatorRef(ArrayAllocatorRef* self)
	{
		return self;
	}

	/// <summary>
	/// Requests _Count entries from rrp with the constant 32 and a true flag, the same request the
	/// element allocators make.
	/// </summary>
	internal unsafe static ArrayHandle* AllocateArrayElements(ArrayAllocator* self, ulong _Count)
	{
		return (ArrayHandle*)rrp(_Count, 32ul, true);
	}

	internal unsafe static ArrayHandle* AllocateArrayElementsAlt(ArrayAllocatorRef* self, ulong _Count)
	{
		return (ArrayHandle*)rrp(_Count, 32ul, true);
	}

	/// <summary>
	/// Copies *source into *_Ptr only when the destination is non-null; as with the other checked
	/// assigners, source itself is not tested.
	/// </summary>
	internal unsafe static void AssignArrayPointer(ArrayAllocator* self, ArrayHandle** _Ptr, ArrayHandle** source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *source;
		}
	}
}
