/*
 * Thin unsafe helpers over native memory layouts. Each one reinterprets a pointer to a fixed-size
 * block, reads or writes its first 8 bytes as an address, steps that address by a fixed byte
 * offset, or forwards its arguments to another Module1 routine. They fall into four groups:
 * containers of StringTreeNode with 64-byte nodes, containers of IntTreeNode with 32-byte nodes,
 * TableSharedPtr arrays with 16-byte elements, and accessors that read the object address out of
 * shared-pointer and holder blocks. Module1 keeps no state here; all state lives in the memory the
 * caller passes in. Within each group the allocation size, release size and maximum count are
 * consistent with one another.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using SelsaRen.Common;
using SelsaRen.EngineCore;
using std;

internal partial class Module1
{
	/// <summary>
	/// Writes _Parg into the first 8 bytes of self and returns self so the call can be chained. A
	/// null _Parg is stored as is, and nothing it points to is touched.
	/// </summary>
	internal unsafe static qb* InitQbFromPointer(qb* self, StringHandle* _Parg, _Container_base0* _Pvector)
	{
		*(StringHandle**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Compares the first 8 bytes of both blocks as 64-bit integers. Two handles are therefore
	/// equal only when they hold the same address, not when their targets have equal contents. The
	/// U1 marshalling makes the bool cross to native code as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AreSamePointer(NativeBlock8Bytes12* self, NativeBlock8Bytes12* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	/// <summary>
	/// Only the node address is written into self. The list argument is not stored, so later reads
	/// through self yield just the node.
	/// </summary>
	internal unsafe static NativeBlock8Bytes12* InitCrsNode(NativeBlock8Bytes12* self, StringTreeNode* _Pnode, NativeBlock16Bytes67* _Plist)
	{
		*(StringTreeNode**)self = _Pnode;
		return self;
	}

	/// <summary>
	/// Returns the second argument unchanged. Neither self nor the NilTag marker affects the
	/// result.
	/// </summary>
	internal unsafe static StringTreeNodeAllocator* ReturnSecondStringTreeNodeAllocator(StringTreeNodeAllocator* self, StringTreeNodeAllocator* other, NilTag nil)
	{
		return other;
	}

	/// <summary>
	/// Same shape as the allocator variant above: the result is always other.
	/// </summary>
	internal unsafe static ts* ReturnSecondTs(ts* self, ts* other, NilTag nil)
	{
		return other;
	}

	/// <summary>
	/// Changes only the pointer type, reading no memory. The caller then reads or writes the node
	/// address kept in the first 8 bytes of the block.
	/// </summary>
	internal unsafe static StringTreeNode** CastToNodePtrPtr(NativeBlock16Bytes7* self)
	{
		return (StringTreeNode**)self;
	}

	internal unsafe static NativeBlock16Bytes67* CastToCsmFromCso(NativeBlock16Bytes7* self)
	{
		return (NativeBlock16Bytes67*)self;
	}

	internal unsafe static StringTreeNodeAllocator* CastToStringTreeNodeAllocatorFromCso(NativeBlock16Bytes7* self)
	{
		return (StringTreeNodeAllocator*)self;
	}

	/// <summary>
	/// Reads the node address stored at the start of the block and hands it to rsc with count 1 and
	/// element size 64. The block itself is not modified, so the old address stays in it after the
	/// call.
	/// </summary>
	internal unsafe static void DeallocateNodeBlock(NativeBlock16Bytes7* self)
	{
		void* ptr = *(void**)self;
		Module1.rsc(ptr, 1UL, 64UL);
	}

	/// <summary>
	/// Dereferences self once. The first 8 bytes of a crt are taken as the address of a
	/// node-pointer slot, and that address is returned.
	/// </summary>
	internal unsafe static StringTreeNode** GetHeadNodePtr(crt* self)
	{
		return *(StringTreeNode***)self;
	}

	/// <summary>
	/// Copies the 8-byte address from self into dest and returns dest. Both then name the same
	/// element; the element itself is not copied.
	/// </summary>
	internal unsafe static NativeBlock8Bytes125* CopyPointerValue(ss* self, NativeBlock8Bytes125* dest)
	{
		*(long*)dest = *(long*)self;
		return dest;
	}

	internal unsafe static csf* CastToCsfFromCsp(csp* self)
	{
		return (csf*)self;
	}

	/// <summary>
	/// The body is empty, so calling it leaves both blocks exactly as they were.
	/// </summary>
	internal unsafe static void AssignNoOpCry(NativeBlock8Bytes119* self, NativeBlock8Bytes119* other)
	{
	}

	/// <summary>
	/// Stores the device-information address in the first 8 bytes of self and returns self. The
	/// vector argument plays no part in the result.
	/// </summary>
	internal unsafe static NativeBlock8Bytes119* InitBackupDeviceRef(NativeBlock8Bytes119* self, BackupDeviceInformation* _Parg, _Container_base0* _Pvector)
	{
		*(BackupDeviceInformation**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Pointer reinterpretation only. The returned address equals self, so writes through either
	/// alias affect the same 24-byte block.
	/// </summary>
	internal unsafe static csf* CastToCsfFromCse(NativeBlock24Bytes96* self)
	{
		return (csf*)self;
	}

	/// <summary>
	/// Same layout as InitCrsNode: the node address goes into the first 8 bytes and the list
	/// argument is not kept.
	/// </summary>
	internal unsafe static NativeBlock8Bytes52* InitCshNode(NativeBlock8Bytes52* self, StringTreeNode* _Pnode, NativeBlock16Bytes67* _Plist)
	{
		*(StringTreeNode**)self = _Pnode;
		return self;
	}

	/// <summary>
	/// Both this method and the Alt version below return self under the csq type with no memory
	/// access.
	/// </summary>
	internal unsafe static csq* CastToCsqFromCsi(NativeBlock24Bytes112* self)
	{
		return (csq*)self;
	}

	internal unsafe static csq* CastToCsqFromCsiAlt(NativeBlock24Bytes112* self)
	{
		return (csq*)self;
	}

	/// <summary>
	/// Empty body; neither the target nor the source position changes.
	/// </summary>
	internal unsafe static void AssignNoOpQa(NativeBlock8Bytes125* self, NativeBlock8Bytes125* other)
	{
	}

	/// <summary>
	/// Records the StringHandle address as the block's only stored value and returns self for
	/// chaining.
	/// </summary>
	internal unsafe static NativeBlock8Bytes125* InitQaPointer(NativeBlock8Bytes125* self, StringHandle* _Parg, _Container_base0* _Pvector)
	{
		*(StringHandle**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Reinterprets the 16-byte slot type as another 16-byte slot type without reading or writing
	/// memory.
	/// </summary>
	internal unsafe static Block16Slot016* CastToCssFromCsr(Block16Slot054* self)
	{
		return (Block16Slot016*)self;
	}

	internal unsafe static Block16Slot016* CastToCssFromCsrAlt(Block16Slot054* self)
	{
		return (Block16Slot016*)self;
	}

	internal unsafe static NativeBlock16Bytes67* CastToCsmFromCss(Block16Slot016* self)
	{
		return (NativeBlock16Bytes67*)self;
	}

	internal unsafe static StringTreeNodeAllocator* CastToStringTreeNodeAllocatorFromCss(Block16Slot016* self)
	{
		return (StringTreeNodeAllocator*)self;
	}

	/// <summary>
	/// Returns self and ignores _Al, so the result never depends on the second allocator.
	/// </summary>
	internal unsafe static StringTreeNodeAllocatorB* ReturnFirstStringTreeNodeAllocatorB(StringTreeNodeAllocatorB* self, StringTreeNodeAllocatorB* _Al)
	{
		return self;
	}

	internal unsafe static zp* ReturnFirstZp(zp* self, zp* _Al)
	{
		return self;
	}

	internal unsafe static StringTreeNode** CastToNodePtrPtrAlt(NativeBlock16Bytes7* self)
	{
		return (StringTreeNode**)self;
	}

	internal unsafe static NativeBlock16Bytes67* CastToCsmFromCsoAlt(NativeBlock16Bytes7* self)
	{
		return (NativeBlock16Bytes67*)self;
	}

	/// <summary>
	/// Unlike DeallocateNodeBlock, this takes the node address from _Pnode instead of from self. It
	/// passes that address to rsc with count 1 and element size 64.
	/// </summary>
	internal unsafe static void FreeSingleNode(NativeBlock16Bytes7* self, StringTreeNode* _Pnode)
	{
		void* ptr = _Pnode;
		Module1.rsc(ptr, 1UL, 64UL);
	}

	/// <summary>
	/// Treats the start of a node as a node-pointer slot. The node's first 8-byte field can then be
	/// read or written as a StringTreeNode address.
	/// </summary>
	internal unsafe static StringTreeNode** CastNodeToPtrPtr(StringTreeNode* _Pnode)
	{
		return (StringTreeNode**)_Pnode;
	}

	internal unsafe static csf* CastToCsfFromCspAlt(csp* self)
	{
		return (csf*)self;
	}

	internal unsafe static csq* CastToCsqFromCsv(Block24Slot029* self)
	{
		return (csq*)self;
	}

	internal unsafe static csq* CastToCsqFromCsvAlt(Block24Slot029* self)
	{
		return (csq*)self;
	}

	internal unsafe static NativeBlock16Bytes67* CastToCsmFromCssAlt(Block16Slot016* self)
	{
		return (NativeBlock16Bytes67*)self;
	}

	internal unsafe static StringTreeNode** CastNodeToPtrPtrAlt(StringTreeNode* _Pnode)
	{
		return (StringTreeNode**)_Pnode;
	}

	/// <summary>
	/// Passes _Ptr, _Count and the 64-byte element size to rsc. For example, a _Count of 3 covers 3
	/// × 64 = 192 bytes. The count must match the one used with AllocateNodes for the same block.
	/// </summary>
	internal unsafe static void DeallocateNodeArray(StringTreeNodeAllocator* self, StringTreeNode* _Ptr, ulong _Count)
	{
		void* ptr = _Ptr;
		Module1.rsc(ptr, _Count, 64UL);
	}

	/// <summary>
	/// The SpecialName attribute marks the name as special to tools and the runtime. The body
	/// copies nothing from other and returns self.
	/// </summary>
	[SpecialName]
	internal unsafe static StringTreeNodeAllocatorB* AssignStringTreeNodeAllocatorB(StringTreeNodeAllocatorB* self, StringTreeNodeAllocatorB* other)
	{
		return self;
	}

	internal unsafe static StringTreeNodeAllocator* CastToStringTreeNodeAllocatorFromCsoAlt(NativeBlock16Bytes7* self)
	{
		return (StringTreeNodeAllocator*)self;
	}

	/// <summary>
	/// Overwrites the first 8 bytes of self with the address aajq returns for the same block,
	/// replacing any node address held there.
	/// </summary>
	internal unsafe static void ResetHeadToSentinel(NativeBlock16Bytes7* self)
	{
		*(long*)self = (long)Module1.aajq(self);
	}

	/// <summary>
	/// Returns the node address held in the block's first 8 bytes, the one InitCshNode stored.
	/// </summary>
	internal unsafe static StringTreeNode* GetCshNodePtr(NativeBlock8Bytes52* self)
	{
		return *(StringTreeNode**)self;
	}

	internal unsafe static StringTreeNodeAllocator* CastToStringTreeNodeAllocatorFromCssAlt(Block16Slot016* self)
	{
		return (StringTreeNodeAllocator*)self;
	}

	/// <summary>
	/// Same release call as DeallocateNodeArray: the count and 64-byte element size are passed
	/// through to rsc.
	/// </summary>
	internal unsafe static void DeallocateStringTreeNodeAllocatorBNodes(StringTreeNodeAllocatorB* self, StringTreeNode* _Ptr, ulong _Count)
	{
		void* ptr = _Ptr;
		Module1.rsc(ptr, _Count, 64UL);
	}

	/// <summary>
	/// Reads the address stored in self and adds 8 bytes, giving the field slot at offset 8 inside
	/// the pointed-to node. A stored 0x1000 yields 0x1008. GetHeadPlus16 below does the same with
	/// offset 16, so 0x1000 yields 0x1010.
	/// </summary>
	internal unsafe static StringTreeNode** GetHeadPlus8(crt* self)
	{
		return (StringTreeNode**)((*(long*)self) + 8L);
	}

	internal unsafe static StringTreeNode** GetHeadPlus16(crt* self)
	{
		return (StringTreeNode**)((*(long*)self) + 16L);
	}

	/// <summary>
	/// Calls rrp with the requested count, the 64-byte element size and true, then casts the result
	/// to a node pointer. The 64 matches the size the release helpers pass to rsc.
	/// </summary>
	internal unsafe static StringTreeNode* AllocateNodes(StringTreeNodeAllocator* self, ulong _Count)
	{
		return (StringTreeNode*)Module1.rrp(_Count, 64UL, true);
	}

	/// <summary>
	/// Identical request to AllocateNodes, reached through the second allocator type.
	/// </summary>
	internal unsafe static StringTreeNode* AllocateStringTreeNodeAllocatorBNodes(StringTreeNodeAllocatorB* self, ulong _Count)
	{
		return (StringTreeNode*)Module1.rrp(_Count, 64UL, true);
	}

	/// <summary>
	/// Forwards to aaln with false and a default NilTag. The caller owns the result storage, which
	/// aaln fills; the same pointer is returned so the call can sit inside an expression.
	/// </summary>
	internal unsafe static csw* InsertValueIntoList(crt* self, csw* result, StringHandle* _Val)
	{
		Module1.aaln(self, result, false, _Val, default(NilTag));
		return result;
	}

	internal unsafe static ts* ReturnTsSelf(ts* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Passes both 8-byte position blocks by value and reinterprets self as ts* for aalu. It
	/// returns whatever address aalu returns.
	/// </summary>
	internal unsafe static StringHandle* CopyRangeToPointer(ss* self, NativeBlock8Bytes125 _First, NativeBlock8Bytes125 _Last, StringHandle* _Ptr)
	{
		return Module1.aalu(_First, _Last, _Ptr, (ts*)self);
	}

	internal unsafe static StringTreeNodeAllocator* ReturnStringTreeNodeAllocatorSelf(StringTreeNodeAllocator* self, StringTreeNodeAllocatorB* _Right)
	{
		return self;
	}

	/// <summary>
	/// Returns self; the zp argument is not consulted.
	/// </summary>
	internal unsafe static ts* ReturnTsSelfAlt(ts* self, zp* _Right)
	{
		return self;
	}

	internal unsafe static StringTreeNode** ReturnNodePtrPtr(StringTreeNode** _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpStringTreeNodeAllocatorPtr(StringTreeNodeAllocator* self, StringTreeNode** _Ptr)
	{
	}

	/// <summary>
	/// Three-step swap through a temporary, so only the two stored addresses move. Null addresses
	/// swap like any other value. Passing the same slot twice leaves it unchanged.
	/// </summary>
	internal unsafe static void SwapConnections(DatabaseConnection** _Left, DatabaseConnection** _Right)
	{
		DatabaseConnection* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	/// <summary>
	/// Same three-step exchange as SwapConnections, applied to DataSource slots.
	/// </summary>
	internal unsafe static void SwapDataSources(DataSource** _Left, DataSource** _Right)
	{
		DataSource* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	/// <summary>
	/// Writes only when _Ptr is non-null, copying the 8-byte address from value into it. A null
	/// destination leaves everything untouched, and value is then not read.
	/// </summary>
	internal unsafe static void CopyNodePointerIfNotNull(StringTreeNodeAllocator* self, StringTreeNode** _Ptr, StringTreeNode** value)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)value;
		}
	}

	/// <summary>
	/// Returns value unchanged; self is not read.
	/// </summary>
	internal unsafe static te* ReturnTe(crt* self, te* value)
	{
		return value;
	}

	/// <summary>
	/// Reinterprets the 16-byte block as te without touching memory. The Csr and Alt variants below
	/// do the same for their source types.
	/// </summary>
	internal unsafe static te* CastToTeFromCso(NativeBlock16Bytes7* self)
	{
		return (te*)self;
	}

	internal unsafe static te* CastToTeFromCsr(Block16Slot054* self)
	{
		return (te*)self;
	}

	internal unsafe static csb* ReturnCsbSelf(csb* _Arg)
	{
		return _Arg;
	}

	internal unsafe static StringTreeNodeAllocator* ReturnStringTreeNodeAllocatorSelfAlt(StringTreeNodeAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ts* ReturnTsSelfB(ts* _Arg)
	{
		return _Arg;
	}

	internal unsafe static StringTreeNodeAllocatorB* ReturnStringTreeNodeAllocatorBSelfAlt(StringTreeNodeAllocatorB* _Arg)
	{
		return _Arg;
	}

	internal unsafe static zp* ReturnZpSelf(zp* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Empty body; both arguments are left as they are.
	/// </summary>
	internal unsafe static void NoOpStringTreeNodeAllocatorBPtr(StringTreeNodeAllocatorB* _Al, StringTreeNode** _Ptr)
	{
	}

	internal unsafe static DatabaseConnection** ReturnConnectionPtrPtr(DatabaseConnection** _Arg)
	{
		return _Arg;
	}

	internal unsafe static DataSource** ReturnDataSourcePtrPtr(DataSource** _Arg)
	{
		return _Arg;
	}

	internal unsafe static StringTreeNode** ReturnNodePtrPtrB(StringTreeNode** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded 8-byte copy as CopyNodePointerIfNotNull, reached through the second allocator
	/// type.
	/// </summary>
	internal unsafe static void CopyStringTreeNodeAllocatorBPointerIfNotNull(StringTreeNodeAllocatorB* _Al, StringTreeNode** _Ptr, StringTreeNode** value)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)value;
		}
	}

	/// <summary>
	/// Always runs DisposeDatabaseConnection first. When bit 0 of flags is set, it also passes the
	/// object with size 448 to delete. For example, flags 1 or 3 reach delete, while 0 or 2 do not.
	/// self is returned in both cases.
	/// </summary>
	internal unsafe static void* DisposeConnection(DatabaseConnection* self, uint flags)
	{
		Module1.DisposeDatabaseConnection(self);
		if ((flags & 1U) != 0U)
		{
			void* ptr = self;
			Module1.delete(ptr, 448UL);
		}
		return self;
	}

	/// <summary>
	/// Reinterprets self as the 8-byte node-position type and hands it to aamx, then returns self
	/// for chaining.
	/// </summary>
	internal unsafe static NativeBlock8Bytes12* ClearCrs2(NativeBlock8Bytes12* self)
	{
		Module1.aamx((NativeBlock8Bytes52*)self);
		return self;
	}

	internal unsafe static StringTreeNodeAllocator* ReturnStringTreeNodeAllocatorSelfB(StringTreeNodeAllocator* self)
	{
		return self;
	}

	internal unsafe static ts* ReturnTsFirst(ts* self, ts* _Right)
	{
		return self;
	}

	internal unsafe static te* CastToTeFromCsoAlt(NativeBlock16Bytes7* self)
	{
		return (te*)self;
	}

	/// <summary>
	/// Returns _Val as given; the crt argument does not take part.
	/// </summary>
	internal unsafe static StringHandle* ReturnCaValue(crt* self, StringHandle* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Empty body; the crt and the NilTag marker are left unchanged.
	/// </summary>
	internal unsafe static void NoOpCrt(crt* self, NilTag nil)
	{
	}

	internal unsafe static te* CastToTeFromCsrAlt(Block16Slot054* self)
	{
		return (te*)self;
	}

	internal unsafe static StringTreeNodeAllocatorB* ReturnStringTreeNodeAllocatorBSelf(StringTreeNodeAllocatorB* self)
	{
		return self;
	}

	internal unsafe static StringHandle* ReturnCaSelf(StringHandle* _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpStringTreeNodeAllocatorBPtrAlt(StringTreeNodeAllocatorB* self, StringTreeNode** _Ptr)
	{
	}

	/// <summary>
	/// A third copy of the null-guarded node-address write. A null _Ptr skips both the read of
	/// value and the write.
	/// </summary>
	internal unsafe static void CopyStringTreeNodeAllocatorBPointerIfNotNullAlt(StringTreeNodeAllocatorB* self, StringTreeNode** _Ptr, StringTreeNode** value)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)value;
		}
	}

	/// <summary>
	/// Returns the StringHandle address that InitQaPointer stored.
	/// </summary>
	internal unsafe static StringHandle* GetQaValue(NativeBlock8Bytes125* self)
	{
		return *(StringHandle**)self;
	}

	/// <summary>
	/// Returns 2^58 − 1, so the count times the 64-byte node size stays below 2^64. The three
	/// methods that follow return the same limit for the node allocators.
	/// </summary>
	internal unsafe static ulong MaxElementCountCrt(crt* self)
	{
		return 288230376151711743UL;
	}

	internal unsafe static ulong MaxElementCountStringTreeNodeAllocator(StringTreeNodeAllocator* self, NilTag nil)
	{
		return 288230376151711743UL;
	}

	internal unsafe static ulong MaxElementCountStringTreeNodeAllocatorB(StringTreeNodeAllocatorB* _Al)
	{
		return 288230376151711743UL;
	}

	internal unsafe static ulong MaxElementCountStringTreeNodeAllocatorBAlt(StringTreeNodeAllocatorB* self)
	{
		return 288230376151711743UL;
	}

	/// <summary>
	/// Nothing happens for a null _Ptr. Otherwise it calls aaoh, passing _Ptr itself reinterpreted
	/// as vr* as the first argument.
	/// </summary>
	internal unsafe static void ReleaseSharedConnection(DatabaseConnection* _Ptr, _Ref_count_base* _Refptr, DatabaseConnection* unused)
	{
		if (_Ptr != null)
		{
			Module1.aaoh((vr*)_Ptr, _Ptr, _Refptr);
		}
	}

	/// <summary>
	/// Reinterprets the crt as the 16-byte node block and lets aaoa build a node from _Val,
	/// returning that node.
	/// </summary>
	internal unsafe static StringTreeNode* EmplaceCaAt(crt* self, NilTag nil, StringHandle* _Val)
	{
		return Module1.aaoa((NativeBlock16Bytes7*)self, _Val);
	}

	internal unsafe static NativeBlock8Bytes12* ReturnCrsSelf(NativeBlock8Bytes12* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeBlock8Bytes12* ReturnCrsSelfAlt(NativeBlock8Bytes12* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The copy and construct tags only choose this overload. The work is delegated to aaoc with
	/// the same block and value.
	/// </summary>
	internal unsafe static StringTreeNode* ConstructCopyAt(crt* self, StringHandle* _Val, crt._Copy_tag copyTag, ConstructTag2 constructTag)
	{
		return Module1.aaoc((NativeBlock16Bytes7*)self, _Val);
	}

	/// <summary>
	/// Returns self; nothing is copied from _Right.
	/// </summary>
	internal unsafe static StringTreeNodeAllocator* AssignStringTreeNodeAllocator(StringTreeNodeAllocator* self, StringTreeNodeAllocator* _Right)
	{
		return self;
	}

	/// <summary>
	/// Unlike ReleaseSharedConnection, it has no null check and passes _Es, not _Ptr, as the first
	/// argument to aaoh.
	/// </summary>
	internal unsafe static void ReleaseConnectionShared(DatabaseConnection* _Ptr, alh* _Es, _Ref_count_base* _Refptr)
	{
		Module1.aaoh((vr*)_Es, _Ptr, _Refptr);
	}

	/// <summary>
	/// Forwards to aaoj with _Es reinterpreted as HandleSlot*, along with the data source and the
	/// reference-count block.
	/// </summary>
	internal unsafe static void ReleaseDataSourceShared(DataSource* _Ptr, cta* _Es, _Ref_count_base* _Refptr)
	{
		Module1.aaoj((HandleSlot*)_Es, _Ptr, _Refptr);
	}

	/// <summary>
	/// Passes both range bounds unchanged to aaop, with self reinterpreted as zp*.
	/// </summary>
	internal unsafe static void DestroyCaRange(ts* self, StringHandle* _Ptr, StringHandle* last)
	{
		Module1.aaop((zp*)self, _Ptr, last);
	}

	internal unsafe static StringTreeNodeAllocator* ReturnStringTreeNodeAllocatorSelfC(StringTreeNodeAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same call as FreeSingleNode: one node of 64 bytes passed to rsc.
	/// </summary>
	internal unsafe static void FreeNodeSingle(NativeBlock16Bytes7* self, StringTreeNode* _Pnode)
	{
		void* ptr = _Pnode;
		Module1.rsc(ptr, 1UL, 64UL);
	}

	/// <summary>
	/// Routes the range to aaoq. The Alt version below uses aaor with identical arguments, so the
	/// two are not interchangeable by signature alone.
	/// </summary>
	internal unsafe static void DestroyCaRangeStringTreeNodeAllocator(StringTreeNodeAllocator* self, StringHandle* _Ptr, StringHandle* last)
	{
		Module1.aaoq((StringTreeNodeAllocatorB*)self, _Ptr, last);
	}

	internal unsafe static StringHandle* ReturnCaSelfAlt(StringHandle* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void DestroyCaRangeStringTreeNodeAllocatorAlt(StringTreeNodeAllocator* self, StringHandle* _Ptr, StringHandle* last)
	{
		Module1.aaor((StringTreeNodeAllocatorB*)self, _Ptr, last);
	}

	/// <summary>
	/// Direct forward to aaop; DestroyCaRange reaches the same routine through a cast.
	/// </summary>
	internal unsafe static void DestroyCaRangeZp(zp* _Al, StringHandle* _Ptr, StringHandle* last)
	{
		Module1.aaop(_Al, _Ptr, last);
	}

	/// <summary>
	/// Routes to aaoq. The Alt version below routes to aaor.
	/// </summary>
	internal unsafe static void DestroyCaRangeStringTreeNodeAllocatorB(StringTreeNodeAllocatorB* _Al, StringHandle* _Ptr, StringHandle* last)
	{
		Module1.aaoq(_Al, _Ptr, last);
	}

	internal unsafe static void DestroyCaRangeStringTreeNodeAllocatorBAlt(StringTreeNodeAllocatorB* _Al, StringHandle* _Ptr, StringHandle* last)
	{
		Module1.aaor(_Al, _Ptr, last);
	}

	/// <summary>
	/// Returns 0 unless cchDest is zero or larger than cchMax, in which case it returns a fixed
	/// negative failure code. For example, with cchMax 10, a cchDest of 10 gives 0, while 11 or 0
	/// fail.
	/// </summary>
	internal unsafe static int ValidateBufferSize(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0UL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// Negation of an 8-byte address comparison. Positions differ exactly when their stored
	/// addresses differ.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualCte(NativeBlock8Bytes120* self, NativeBlock8Bytes120* _Right)
	{
		return !(*(long*)self == *(long*)_Right);
	}

	/// <summary>
	/// Adds 80 to the stored address and returns self. A position at 0x2000 moves to 0x2050, so
	/// steps are 80 bytes, not one byte.
	/// </summary>
	internal unsafe static NativeBlock8Bytes129* AdvanceCtf80(NativeBlock8Bytes129* self)
	{
		*(long*)self += 80L;
		return self;
	}

	/// <summary>
	/// Reads the current address as a TableName pointer. The address moves only when AdvanceCtf80
	/// is called.
	/// </summary>
	internal unsafe static TableName* GetTableNamePtrCtf(NativeBlock8Bytes129* self)
	{
		return *(TableName**)self;
	}

	/// <summary>
	/// Returns the object address kept in the first 8 bytes of the shared pointer, with no other
	/// action.
	/// </summary>
	internal unsafe static Table* GetTablePtr(TableSharedPtr* self)
	{
		return *(Table**)self;
	}

	/// <summary>
	/// Both this and the Alt version read the first 8 bytes of the 16-byte block as the address of
	/// a 24-byte block.
	/// </summary>
	internal unsafe static SizedBlock24_125* GetCtgPtrBge(SizedBlock16_046* self)
	{
		return *(SizedBlock24_125**)self;
	}

	internal unsafe static SizedBlock24_125* GetCtgPtrBgeAlt(SizedBlock16_046* self)
	{
		return *(SizedBlock24_125**)self;
	}

	/// <summary>
	/// Copies the first 8 bytes of the 24-byte block into the position and returns dest.
	/// </summary>
	internal unsafe static NativeBlock8Bytes129* CopyCtgToCtf(SizedBlock24_125* self, NativeBlock8Bytes129* dest)
	{
		*(long*)dest = *(long*)self;
		return dest;
	}

	/// <summary>
	/// True only when both positions hold the identical address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualCte(NativeBlock8Bytes120* self, NativeBlock8Bytes120* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	/// <summary>
	/// Moves the position 80 bytes forward. Because EqualCte and NotEqualCte compare raw addresses,
	/// walking to an end position with this step only meets it when the distance is a multiple of
	/// 80.
	/// </summary>
	internal unsafe static NativeBlock8Bytes120* AdvanceCte80(NativeBlock8Bytes120* self)
	{
		*(long*)self += 80L;
		return self;
	}

	/// <summary>
	/// Returns the TableName address the position currently holds.
	/// </summary>
	internal unsafe static TableName* GetTableNamePtrCte(NativeBlock8Bytes120* self)
	{
		return *(TableName**)self;
	}

	/// <summary>
	/// Stores the TableName address in the position block and returns the block; the vector
	/// argument is not stored.
	/// </summary>
	internal unsafe static NativeBlock8Bytes129* InitCtfTableName(NativeBlock8Bytes129* self, TableName* _Parg, _Container_base0* _Pvector)
	{
		*(TableName**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Views the start of the 24-byte block as a slot holding a TableName address. No memory is
	/// read.
	/// </summary>
	internal unsafe static TableName** CastToTableNamePtrPtr(NativeBlock24Bytes99* self)
	{
		return (TableName**)self;
	}

	internal unsafe static TableName** CastToTableNamePtrPtrAlt(NativeBlock24Bytes99* self)
	{
		return (TableName**)self;
	}

	internal unsafe static cti* CastToCtiFromCth(NativeBlock24Bytes99* self)
	{
		return (cti*)self;
	}

	/// <summary>
	/// Reads the first 8 bytes of ctj as the address of a 24-byte block.
	/// </summary>
	internal unsafe static SizedBlock24_125* GetCtgFromCtj(ctj* self)
	{
		return *(SizedBlock24_125**)self;
	}

	/// <summary>
	/// Empty body; the range is left untouched.
	/// </summary>
	internal unsafe static void NoOpAuf(TableSharedPtrVector* self, TableSharedPtr* first, TableSharedPtr* last)
	{
	}

	/// <summary>
	/// Views the start of the 24-byte block as a slot holding a TableSharedPtr address.
	/// </summary>
	internal unsafe static TableSharedPtr** CastToAuePtrPtr(NativeBlock24Bytes117* self)
	{
		return (TableSharedPtr**)self;
	}

	internal unsafe static void NoOpBbl(NativeBlock24Bytes117* self, NativeBlock24Bytes117* _Right)
	{
	}

	internal unsafe static cti* CastToCtiFromCtk(ctk* self)
	{
		return (cti*)self;
	}

	internal unsafe static void NoOpCte(NativeBlock8Bytes120* self, NativeBlock8Bytes120* other)
	{
	}

	internal unsafe static NativeBlock8Bytes120* InitCteTableName(NativeBlock8Bytes120* self, TableName* _Parg, _Container_base0* _Pvector)
	{
		*(TableName**)self = _Parg;
		return self;
	}

	internal unsafe static cti* CastToCtiFromCthAlt(NativeBlock24Bytes99* self)
	{
		return (cti*)self;
	}

	/// <summary>
	/// Returns 2^60 − 1, so the count times the 16-byte element size stays below 2^64. The
	/// allocator variants below return the same limit.
	/// </summary>
	internal unsafe static ulong MaxElementCountAuf(TableSharedPtrVector* self)
	{
		return 1152921504606846975UL;
	}

	internal unsafe static ulong MaxElementCountTableSharedPtrAllocator(TableSharedPtrAllocator* self, NilTag nil)
	{
		return 1152921504606846975UL;
	}

	/// <summary>
	/// Requests _Count elements of 16 bytes through rrp with true, consistent with the 2^60 − 1
	/// count limit above.
	/// </summary>
	internal unsafe static TableSharedPtr* AllocateAueNodes(TableSharedPtrAllocator* self, ulong _Count)
	{
		return (TableSharedPtr*)Module1.rrp(_Count, 16UL, true);
	}

	/// <summary>
	/// Reinterprets the 24-byte block without reading it. The following Bbl and Bbz casts follow
	/// the same rule.
	/// </summary>
	internal unsafe static bca* CastToBcaFromBbl(NativeBlock24Bytes117* self)
	{
		return (bca*)self;
	}

	internal unsafe static TableSharedPtrAllocator* CastToTableSharedPtrAllocatorFromBbl(NativeBlock24Bytes117* self)
	{
		return (TableSharedPtrAllocator*)self;
	}

	internal unsafe static cti* CastToCtiFromCtkAlt(ctk* self)
	{
		return (cti*)self;
	}

	internal unsafe static bca* CastToBcaFromBbz(Block24Slot034* self)
	{
		return (bca*)self;
	}

	internal unsafe static TableSharedPtrAllocator* CastToTableSharedPtrAllocatorFromBbz(Block24Slot034* self)
	{
		return (TableSharedPtrAllocator*)self;
	}

	internal unsafe static ulong MaxElementCountTableSharedPtrAllocatorB(TableSharedPtrAllocatorB* _Al)
	{
		return 1152921504606846975UL;
	}

	/// <summary>
	/// Same 16-byte element request as AllocateAueNodes, through the second allocator type.
	/// </summary>
	internal unsafe static TableSharedPtr* AllocateAueFromTableSharedPtrAllocatorB(TableSharedPtrAllocatorB* self, ulong _Count)
	{
		return (TableSharedPtr*)Module1.rrp(_Count, 16UL, true);
	}

	internal unsafe static ulong MaxElementCountTableSharedPtrAllocatorBAlt(TableSharedPtrAllocatorB* self)
	{
		return 1152921504606846975UL;
	}

	internal unsafe static TableSharedPtr* ReturnAueSelf(TableSharedPtr* _Val)
	{
		return _Val;
	}

	internal unsafe static TableSharedPtrAllocator* ReturnTableSharedPtrAllocatorSelf(TableSharedPtrAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static TableSharedPtrVector* ReturnAufSelf(TableSharedPtrVector* _Arg)
	{
		return _Arg;
	}

	internal unsafe static SizedBlock16_046* ReturnBgeSelf(SizedBlock16_046* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Delegates to aarq with self viewed as the element allocator. It returns aarq's result, which
	/// becomes the caller's next write position.
	/// </summary>
	internal unsafe static TableSharedPtr* UninitCopyAueRange(TableSharedPtrVector* self, TableSharedPtr* _First, TableSharedPtr* _Last, TableSharedPtr* _Ptr)
	{
		return Module1.aarq(_First, _Last, _Ptr, (TableSharedPtrAllocator*)self);
	}

	internal unsafe static TableSharedPtrAllocator* ReturnTableSharedPtrAllocatorSelfAlt(TableSharedPtrAllocator* self)
	{
		return self;
	}

	internal unsafe static TableSharedPtrAllocatorB* ReturnTableSharedPtrAllocatorBSelf(TableSharedPtrAllocatorB* self)
	{
		return self;
	}

	internal unsafe static TableSharedPtr* ReturnAueSelfAlt(TableSharedPtr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static TableSharedPtr* ReturnAueSelfB(TableSharedPtr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static TableSharedPtrAllocator* ReturnTableSharedPtrAllocatorSelfB(TableSharedPtrAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns self; _Right is not read.
	/// </summary>
	internal unsafe static TableSharedPtrAllocator* AssignTableSharedPtrAllocator(TableSharedPtrAllocator* self, TableSharedPtrAllocator* _Right)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static TableSharedPtrAllocatorB* AssignTableSharedPtrAllocatorB(TableSharedPtrAllocatorB* self, TableSharedPtrAllocatorB* other)
	{
		return self;
	}

	internal unsafe static TableSharedPtr* ReturnAueSource(TableSharedPtr* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Writes _Src into the slot and returns the slot, so chained assignments see the new address.
	/// </summary>
	internal unsafe static TableSharedPtr** StoreAuePointer(TableSharedPtr** _Dest, TableSharedPtr* _Src)
	{
		*_Dest = _Src;
		return _Dest;
	}

	internal unsafe static TableSharedPtr* ReturnAueSelfC(TableSharedPtr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static TableSharedPtr* ReturnAueSelfD(TableSharedPtr* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads the first 4 bytes of the TableName as a signed int.
	/// </summary>
	internal unsafe static int GetTableNameInt(TableName* self)
	{
		return *(int*)self;
	}

	/// <summary>
	/// Same check as ValidateBufferSize: a cchDest of zero or above cchMax yields the failure code,
	/// anything else yields 0.
	/// </summary>
	internal unsafe static int ValidateBufferSizeAlt(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0UL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// Address comparison over the first 8 bytes; returns true when the two positions hold
	/// different addresses.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool NotEqualNs(NativeBlock8Bytes10* self, NativeBlock8Bytes10* _Right)
	{
		return !(*(long*)self == *(long*)_Right);
	}

	/// <summary>
	/// Hands self, viewed as the 8-byte node block, to aatb. ClearNsAlt further down uses aawl
	/// instead.
	/// </summary>
	internal unsafe static NativeBlock8Bytes10* ClearNs(NativeBlock8Bytes10* self)
	{
		Module1.aatb((NativeBlock8Bytes50*)self);
		return self;
	}

	/// <summary>
	/// Adds 28 bytes to the stored node address and returns it as an int slot. A stored 0x3000
	/// gives 0x301C.
	/// </summary>
	internal unsafe static int* GetNsIntPtr(NativeBlock8Bytes10* self)
	{
		return (int*)((*(long*)self) + 28L);
	}

	/// <summary>
	/// Copies the 8-byte address from the sp block into the position and returns dest.
	/// </summary>
	internal unsafe static NativeBlock8Bytes10* CopySpToNs(sp* self, NativeBlock8Bytes10* dest)
	{
		*(long*)dest = *(long*)self;
		return dest;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EqualNs(NativeBlock8Bytes10* self, NativeBlock8Bytes10* _Right)
	{
		return *(long*)self == *(long*)_Right;
	}

	/// <summary>
	/// Stores the IntTreeNode address; the list argument is not kept.
	/// </summary>
	internal unsafe static NativeBlock8Bytes10* InitNsNode(NativeBlock8Bytes10* self, IntTreeNode* _Pnode, NativeBlock16Bytes65* _Plist)
	{
		*(IntTreeNode**)self = _Pnode;
		return self;
	}

	internal unsafe static IntTreeNode** CastToXjPtrPtr(NativeBlock16Bytes5* self)
	{
		return (IntTreeNode**)self;
	}

	internal unsafe static NativeBlock16Bytes65* CastToZkFromVo(NativeBlock16Bytes5* self)
	{
		return (NativeBlock16Bytes65*)self;
	}

	/// <summary>
	/// Reads the node address held at the start of the block and passes it to rsc with count 1 and
	/// element size 32. The int-node group uses 32 where the string group uses 64.
	/// </summary>
	internal unsafe static void FreeVoNodes(NativeBlock16Bytes5* self)
	{
		void* ptr = *(void**)self;
		Module1.rsc(ptr, 1UL, 32UL);
	}

	internal unsafe static IntTreeNode** GetXjPtrPtrFromSp(sp* self)
	{
		return *(IntTreeNode***)self;
	}

	internal unsafe static NativeBlock8Bytes50* InitZxNode(NativeBlock8Bytes50* self, IntTreeNode* _Pnode, NativeBlock16Bytes65* _Plist)
	{
		*(IntTreeNode**)self = _Pnode;
		return self;
	}

	internal unsafe static Block16Slot014* CastToZjFromZi(Block16Slot050* self)
	{
		return (Block16Slot014*)self;
	}

	internal unsafe static NativeBlock16Bytes65* CastToZkFromZj(Block16Slot014* self)
	{
		return (NativeBlock16Bytes65*)self;
	}

	internal unsafe static IntTreeNode** CastToXjPtrPtrAlt(NativeBlock16Bytes5* self)
	{
		return (IntTreeNode**)self;
	}

	internal unsafe static IntTreeNodeAllocator* CastToIntTreeNodeAllocatorFromVo(NativeBlock16Bytes5* self)
	{
		return (IntTreeNodeAllocator*)self;
	}

	/// <summary>
	/// Releases the given node, not the one stored in self, with count 1 and size 32.
	/// </summary>
	internal unsafe static void FreeVoSingleNode(NativeBlock16Bytes5* self, IntTreeNode* _Pnode)
	{
		void* ptr = _Pnode;
		Module1.rsc(ptr, 1UL, 32UL);
	}

	internal unsafe static IntTreeNode** CastXjToPtrPtr(IntTreeNode* _Pnode)
	{
		return (IntTreeNode**)_Pnode;
	}

	internal unsafe static IntTreeNodeAllocator* CastToIntTreeNodeAllocatorFromZj(Block16Slot014* self)
	{
		return (IntTreeNodeAllocator*)self;
	}

	internal unsafe static IntTreeNode** CastXjToPtrPtrAlt(IntTreeNode* _Pnode)
	{
		return (IntTreeNode**)_Pnode;
	}

	/// <summary>
	/// Passes _Count with the 32-byte size. For example, 4 nodes cover 128 bytes.
	/// </summary>
	internal unsafe static void DeallocateXjNodes(IntTreeNodeAllocator* self, IntTreeNode* _Ptr, ulong _Count)
	{
		void* ptr = _Ptr;
		Module1.rsc(ptr, _Count, 32UL);
	}

	internal unsafe static NativeBlock16Bytes65* CastToZkFromVoAlt(NativeBlock16Bytes5* self)
	{
		return (NativeBlock16Bytes65*)self;
	}

	internal unsafe static vp* CastToVpFromVo(NativeBlock16Bytes5* self)
	{
		return (vp*)self;
	}

	/// <summary>
	/// Replaces the block's first 8 bytes with the address aaul returns for it.
	/// </summary>
	internal unsafe static void ResetVoHead(NativeBlock16Bytes5* self)
	{
		*(long*)self = (long)Module1.aaul(self);
	}

	internal unsafe static IntTreeNode* GetXjFromZx(NativeBlock8Bytes50* self)
	{
		return *(IntTreeNode**)self;
	}

	internal unsafe static Block16Slot014* CastToZjFromZiAlt(Block16Slot050* self)
	{
		return (Block16Slot014*)self;
	}

	internal unsafe static vp* CastToVpFromZi(Block16Slot050* self)
	{
		return (vp*)self;
	}

	internal unsafe static NativeBlock16Bytes65* CastToZkFromZjAlt(Block16Slot014* self)
	{
		return (NativeBlock16Bytes65*)self;
	}

	internal unsafe static void DeallocateIntTreeNodeAllocatorBNodes(IntTreeNodeAllocatorB* self, IntTreeNode* _Ptr, ulong _Count)
	{
		void* ptr = _Ptr;
		Module1.rsc(ptr, _Count, 32UL);
	}

	/// <summary>
	/// Adds 8 bytes to the stored node address; GetXjPtrPlus16 below adds 16. A stored 0x4000 gives
	/// 0x4008 and 0x4010.
	/// </summary>
	internal unsafe static IntTreeNode** GetXjPtrPlus8(sp* self)
	{
		return (IntTreeNode**)((*(long*)self) + 8L);
	}

	internal unsafe static IntTreeNode** GetXjPtrPlus16(sp* self)
	{
		return (IntTreeNode**)((*(long*)self) + 16L);
	}

	/// <summary>
	/// Requests _Count 32-byte elements from rrp with true, matching the 32 passed to rsc by the
	/// release helpers.
	/// </summary>
	internal unsafe static IntTreeNode* AllocateXjNodes(IntTreeNodeAllocator* self, ulong _Count)
	{
		return (IntTreeNode*)Module1.rrp(_Count, 32UL, true);
	}

	internal unsafe static IntTreeNode* AllocateIntTreeNodeAllocatorBXjNodes(IntTreeNodeAllocatorB* self, ulong _Count)
	{
		return (IntTreeNode*)Module1.rrp(_Count, 32UL, true);
	}

	/// <summary>
	/// Forwards to aavv with false and a default NilTag, then returns the caller-owned result that
	/// aavv filled.
	/// </summary>
	internal unsafe static ago* InsertIntAt(sp* self, ago* result, int* _Val)
	{
		Module1.aavv(self, result, false, _Val, default(NilTag));
		return result;
	}

	/// <summary>
	/// Builds a NativeOperationHandle around the given shared-pointer address.
	/// </summary>
	internal unsafe static NativeOperationHandle WrapSmPtr(LogOperationSharedPtr* ptr)
	{
		return new NativeOperationHandle(ptr);
	}

	/// <summary>
	/// Three-step swap through a temporary, exchanging only the two Row addresses.
	/// </summary>
	internal unsafe static void SwapRows(Row** _Left, Row** _Right)
	{
		Row* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal unsafe static IntTreeNode** ReturnXjPtrPtr(IntTreeNode** _Val)
	{
		return _Val;
	}

	internal unsafe static void NoOpIntTreeNodeAllocatorPtr(IntTreeNodeAllocator* self, IntTreeNode** _Ptr)
	{
	}

	internal unsafe static void NoOpIntTreeNodeAllocatorIntPtr(IntTreeNodeAllocator* self, int* _Ptr)
	{
	}

	/// <summary>
	/// Copies the 8-byte node address only when _Ptr is non-null; otherwise value is not read.
	/// </summary>
	internal unsafe static void CopyXjPointerIfNotNull(IntTreeNodeAllocator* self, IntTreeNode** _Ptr, IntTreeNode** value)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)value;
		}
	}

	internal unsafe static int* ReturnIntPtrSp(sp* self, int* _Val)
	{
		return _Val;
	}

	internal unsafe static int* ReturnIntPtr(int* _Val)
	{
		return _Val;
	}

	internal unsafe static Row** ReturnRowPtrPtr(Row** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void NoOpIntTreeNodeAllocatorBPtr(IntTreeNodeAllocatorB* _Al, IntTreeNode** _Ptr)
	{
	}

	internal unsafe static vp* ReturnVpSelf(vp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void NoOpIntTreeNodeAllocatorBIntPtr(IntTreeNodeAllocatorB* _Al, int* _Ptr)
	{
	}

	internal unsafe static IntTreeNode** ReturnXjPtrPtrB(IntTreeNode** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void CopyIntTreeNodeAllocatorBPointerIfNotNull(IntTreeNodeAllocatorB* _Al, IntTreeNode** _Ptr, IntTreeNode** value)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)value;
		}
	}

	/// <summary>
	/// Same shape as ClearNs, but routes to aawl.
	/// </summary>
	internal unsafe static NativeBlock8Bytes10* ClearNsAlt(NativeBlock8Bytes10* self)
	{
		Module1.aawl((NativeBlock8Bytes50*)self);
		return self;
	}

	internal unsafe static IntTreeNodeAllocator* ReturnIntTreeNodeAllocatorSelf(IntTreeNodeAllocator* self)
	{
		return self;
	}

	internal unsafe static void NoOpSp(sp* self, NilTag nil)
	{
	}

	internal unsafe static IntTreeNodeAllocatorB* ReturnIntTreeNodeAllocatorBSelf(IntTreeNodeAllocatorB* self)
	{
		return self;
	}

	internal unsafe static void NoOpIntTreeNodeAllocatorBPtrAlt(IntTreeNodeAllocatorB* self, IntTreeNode** _Ptr)
	{
	}

	internal unsafe static void NoOpIntTreeNodeAllocatorBIntPtrAlt(IntTreeNodeAllocatorB* self, int* _Ptr)
	{
	}

	internal unsafe static void CopyIntTreeNodeAllocatorBPointerIfNotNullAlt(IntTreeNodeAllocatorB* self, IntTreeNode** _Ptr, IntTreeNode** value)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)value;
		}
	}

	/// <summary>
	/// Returns 2^59 − 1, so the count times the 32-byte node size stays below 2^64.
	/// </summary>
	internal unsafe static ulong MaxElementCountSp(sp* self)
	{
		return 576460752303423487UL;
	}

	internal unsafe static ulong MaxElementCountIntTreeNodeAllocator(IntTreeNodeAllocator* self, NilTag nil)
	{
		return 576460752303423487UL;
	}

	internal unsafe static IntTreeNodeAllocator* CastToIntTreeNodeAllocatorFromVoAlt(NativeBlock16Bytes5* self)
	{
		return (IntTreeNodeAllocator*)self;
	}

	internal unsafe static IntTreeNodeAllocator* CastToIntTreeNodeAllocatorFromZjAlt(Block16Slot014* self)
	{
		return (IntTreeNodeAllocator*)self;
	}

	internal unsafe static ulong MaxElementCountIntTreeNodeAllocatorB(IntTreeNodeAllocatorB* _Al)
	{
		return 576460752303423487UL;
	}

	internal unsafe static ulong MaxElementCountIntTreeNodeAllocatorBAlt(IntTreeNodeAllocatorB* self)
	{
		return 576460752303423487UL;
	}

	/// <summary>
	/// Views sp as the 16-byte node block and lets aawz build a node from the int, returning it.
	/// </summary>
	internal unsafe static IntTreeNode* EmplaceIntAt(sp* self, NilTag nil, int* _Val)
	{
		return Module1.aawz((NativeBlock16Bytes5*)self, _Val);
	}

	internal unsafe static NativeBlock8Bytes10* ReturnNsSelf(NativeBlock8Bytes10* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeBlock8Bytes10* ReturnNsSelfAlt(NativeBlock8Bytes10* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// One node of 32 bytes passed to rsc, the same as FreeVoSingleNode.
	/// </summary>
	internal unsafe static void FreeVoSingleNodeB(NativeBlock16Bytes5* self, IntTreeNode* _Pnode)
	{
		void* ptr = _Pnode;
		Module1.rsc(ptr, 1UL, 32UL);
	}

	/// <summary>
	/// Copies the 4-byte int only when the destination is non-null. The two variants below behave
	/// identically.
	/// </summary>
	internal unsafe static void CopyIntIfNotNull(IntTreeNodeAllocator* self, int* _Ptr, int* value)
	{
		if (_Ptr != null)
		{
			*_Ptr = *value;
		}
	}

	internal unsafe static void CopyIntIfNotNullIntTreeNodeAllocatorB(IntTreeNodeAllocatorB* _Al, int* _Ptr, int* value)
	{
		if (_Ptr != null)
		{
			*_Ptr = *value;
		}
	}

	internal unsafe static void CopyIntIfNotNullIntTreeNodeAllocatorBAlt(IntTreeNodeAllocatorB* self, int* _Ptr, int* value)
	{
		if (_Ptr != null)
		{
			*_Ptr = *value;
		}
	}

	/// <summary>
	/// Strict signed less-than: -1 orders before 0, and two equal values compare false in both
	/// directions.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LessThanInt(vp* self, int* _Left, int* _Right)
	{
		return *_Left < *_Right;
	}

	/// <summary>
	/// ModifyRow and ModifyColumns both map to Update. Any value not listed, including an undefined
	/// enum value, maps to None.
	/// </summary>
	internal unsafe static DmlOperation MapLogOperationToDml(LogOperationType op)
	{
		switch (op)
		{
		case LogOperationType.InsertRows:
			return DmlOperation.Insert;
		case LogOperationType.DeleteRows:
			return DmlOperation.Delete;
		case LogOperationType.ModifyRow:
		case LogOperationType.ModifyColumns:
			return DmlOperation.Update;
		default:
			return DmlOperation.None;
		}
	}

	/// <summary>
	/// Reads the first 4 bytes as a signed int and converts them to uint, so -1 becomes 4294967295.
	/// </summary>
	internal unsafe static uint GetTransactionIdValue(TransactionId* self)
	{
		return (uint)(*(int*)self);
	}

	/// <summary>
	/// Same bounds check again: 0 for a cchDest from 1 through cchMax, the failure code otherwise.
	/// </summary>
	internal unsafe static int ValidateBufferSizeB(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0UL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// True exactly when the first 8 bytes, the stored Row address, are non-zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasRowPointer(RowSharedPtr* self)
	{
		int result;
		if (*(long*)self == 0L)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Returns the stored Row address without any other action.
	/// </summary>
	internal unsafe static Row* GetRowPtr(RowSharedPtr* self)
	{
		return *(Row**)self;
	}

	/// <summary>
	/// Both this and the Alt version read the same first 8 bytes.
	/// </summary>
	internal unsafe static RowHistory* GetRowHistoryPtr(RowHistorySharedPtr* self)
	{
		return *(RowHistory**)self;
	}

	internal unsafe static RowHistory* GetRowHistoryPtrAlt(RowHistorySharedPtr* self)
	{
		return *(RowHistory**)self;
	}

	/// <summary>
	/// Returns false when the stored address is zero and true otherwise.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasSmPointer(LogOperationSharedPtr* self)
	{
		int result;
		if (*(long*)self == 0L)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Returns the LogOperation address held in the shared pointer.
	/// </summary>
	internal unsafe static LogOperation* GetLogOperationPtr(LogOperationSharedPtr* self)
	{
		return *(LogOperation**)self;
	}

	/// <summary>
	/// This and the two following variants read identical bytes, so any of them gives the same
	/// Transaction address.
	/// </summary>
	internal unsafe static Transaction* GetTransactionPtr(TransactionSharedPtr* self)
	{
		return *(Transaction**)self;
	}

	internal unsafe static Transaction* GetTransactionPtrAlt(TransactionSharedPtr* self)
	{
		return *(Transaction**)self;
	}

	internal unsafe static Transaction* GetTransactionPtrB(TransactionSharedPtr* self)
	{
		return *(Transaction**)self;
	}

	/// <summary>
	/// Both SysUser accessors return the first 8 bytes as the user address.
	/// </summary>
	internal unsafe static SysUser* GetSysUserPtr(SysUserSharedPtr* self)
	{
		return *(SysUser**)self;
	}

	internal unsafe static SysUser* GetSysUserPtrAlt(SysUserSharedPtr* self)
	{
		return *(SysUser**)self;
	}

	/// <summary>
	/// Reads the first 4 bytes as an int and reports whether they equal 2. Any other value,
	/// including 0, gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCtzTypeTwo(ctz* self)
	{
		return *(int*)self == 2;
	}

	/// <summary>
	/// Returns the Page address held in the first 8 bytes.
	/// </summary>
	internal unsafe static Page* GetPagePtr(PageSharedPtr* self)
	{
		return *(Page**)self;
	}

	/// <summary>
	/// Reads the block's first 8 bytes as a StringHandle address.
	/// </summary>
	internal unsafe static StringHandle* GetCaFromCrj(SizedBlock16_042* self)
	{
		return *(StringHandle**)self;
	}

	/// <summary>
	/// Holders store the RowHistory address first, so one 8-byte read returns it.
	/// </summary>
	internal unsafe static RowHistory* GetRowHistoryPtrB(RowHistoryHolder* self)
	{
		return *(RowHistory**)self;
	}

	/// <summary>
	/// The Transaction address is the holder's first 8 bytes and is returned directly.
	/// </summary>
	internal unsafe static Transaction* GetTransactionPtrC(TransactionHolder* self)
	{
		return *(Transaction**)self;
	}
}
