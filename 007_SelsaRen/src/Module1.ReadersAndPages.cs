/*
 * Gives native engine objects a thin managed surface: it reads the first 8 bytes of holder,
 * iterator and variant storage blocks as typed pointers, swaps and passes raw pointers, runs
 * destructor-style cleanup that calls a destroy routine and can free a fixed byte count, and sorts
 * log operation types and contexts. The rest drives loading and unloading of the mixed module.
 * LoadModuleSafely raises the shared rch count, keeps a stage message in a GCHandle slot and
 * rethrows any failure as ModuleLoadException carrying that message. OnModuleUninitialize and
 * ReleaseLoadFailure lower rch, run exit callbacks and call abmw once the count reaches zero.
 * State shared across these calls includes rch, ErrorCount, Generation, rcg, rcj, rcm and the
 * native startup state.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Reads the first 8 bytes of the holder as the stored StringHandle pointer; the holder itself
	/// is not changed, and a zero field comes back as null.
	/// </summary>
	internal static unsafe std.StringHandle* GetPointerValue(std.crk* holder)
	{
		return *(std.StringHandle**)holder;
	}

	/// <summary>
	/// Same first-field read as GetPointerValue, typed for a random reader; GetPagePointer and
	/// GetReaderFromRandomReaderHolder below work the same way.
	/// </summary>
	internal static unsafe SelsaRen.EngineCore.LogSourceRandomReader* GetRandomReaderPointer(std.RandomReaderSharedPtr* holder)
	{
		return *(SelsaRen.EngineCore.LogSourceRandomReader**)holder;
	}

	internal static unsafe SelsaRen.EngineCore.Page* GetPagePointer(std.PageHolder* holder)
	{
		return *(SelsaRen.EngineCore.Page**)holder;
	}

	internal static unsafe SelsaRen.EngineCore.LogSourceRandomReader* GetReaderFromRandomReaderHolder(std.RandomReaderHolder* holder)
	{
		return *(SelsaRen.EngineCore.LogSourceRandomReader**)holder;
	}

	/// <summary>
	/// Returns the buffer's own address as an untyped pointer; nothing is read or moved.
	/// </summary>
	internal static unsafe void* AsVoidPointer(boost.BoostOpaque11* buffer)
	{
		return buffer;
	}

	internal static unsafe void ReleaseBuffer(boost.BoostOpaque11* buffer)
	{
	}

	internal static unsafe void* AlignedStorageAddress(boost.detail.aligned_storage.bcc* storage)
	{
		return storage;
	}

	/// <summary>
	/// The optional's storage address is reused as the DateTime address, so the value is taken from
	/// offset 0 of that block; no has-value check happens here, and ToDateTimeRef is identical.
	/// </summary>
	internal static unsafe SelsaRen.EngineCore.DateTime* AsDateTimePointer(boost.optional_detail.cum* optional)
	{
		return (SelsaRen.EngineCore.DateTime*)optional;
	}

	internal static unsafe SelsaRen.EngineCore.DateTime* ToDateTimeRef(boost.optional_detail.cum* optional)
	{
		return (SelsaRen.EngineCore.DateTime*)optional;
	}

	internal static unsafe void* AsOptionalVoidPointer(boost.optional_detail.cum* optional)
	{
		return optional;
	}

	/// <summary>
	/// Each call builds a new wrapper around the same native pointer, so several wrappers can refer
	/// to one reader.
	/// </summary>
	internal static unsafe SelsaRen.Common.NativeLogReaderWrapper WrapRandomReader(SelsaRen.EngineCore.LogSourceRandomReader* ptr)
	{
		return new SelsaRen.Common.NativeLogReaderWrapper(ptr);
	}

	internal static unsafe SelsaRen.Common.bhb WrapSequentialReader(SelsaRen.EngineCore.LogSourceSequentialReader* ptr)
	{
		return new SelsaRen.Common.bhb(ptr);
	}

	internal static unsafe std.RowHistorySharedPtr* IdentityCtuPointer(std.RowHistorySharedPtr* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.LogOperationSharedPtr* IdentitySmPointer(std.LogOperationSharedPtr* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchanges the two pointer values through a temporary; if both arguments name the same slot,
	/// its value is unchanged. The other Swap methods follow the same three steps.
	/// </summary>
	internal static unsafe void SwapRowHistoryPointers(SelsaRen.EngineCore.RowHistory** _Left, SelsaRen.EngineCore.RowHistory** _Right)
	{
		SelsaRen.EngineCore.RowHistory* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe void SwapTransactionPointers(SelsaRen.EngineCore.Transaction** _Left, SelsaRen.EngineCore.Transaction** _Right)
	{
		SelsaRen.EngineCore.Transaction* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe void SwapLogOperationPointers(SelsaRen.EngineCore.LogOperation** _Left, SelsaRen.EngineCore.LogOperation** _Right)
	{
		SelsaRen.EngineCore.LogOperation* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe void SwapLogSourcePointers(SelsaRen.EngineCore.LogSource** _Left, SelsaRen.EngineCore.LogSource** _Right)
	{
		SelsaRen.EngineCore.LogSource* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	/// <summary>
	/// Non-negative values come back as stored, and a negative value v becomes -1 - v: 5 stays 5,
	/// -1 becomes 0, -3 becomes 2. int.MinValue maps to int.MaxValue, so the subtraction never
	/// overflows.
	/// </summary>
	internal static unsafe int GetDecodedIntValue(boost.BoostOpaque44* which)
	{
		int value = *(int*)which;
		if (value < 0)
		{
			return -1 - value;
		}
		return value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNegativeInt(boost.BoostOpaque44* which)
	{
		return *(int*)which < 0;
	}

	internal static unsafe SelsaRen.EngineCore.RowHistory** IdentityRowHistoryPointer(SelsaRen.EngineCore.RowHistory** _Arg)
	{
		return _Arg;
	}

	internal static unsafe SelsaRen.EngineCore.Transaction** IdentityTransactionPointer(SelsaRen.EngineCore.Transaction** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void DestroyVariantStorage(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage)
	{
		// Index 0 and index 1 both run rst on the storage viewed as an Offset; any other index
		// leaves the storage untouched. internal_which and visitor are not read.
		switch (logical_which)
		{
		case 0:
			rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
			break;
		case 1:
			rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
			break;
		}
	}

	internal static unsafe SelsaRen.EngineCore.LogOperation** IdentityLogOperationPointer(SelsaRen.EngineCore.LogOperation** _Arg)
	{
		return _Arg;
	}

	internal static unsafe SelsaRen.EngineCore.LogSource** IdentityLogSourcePointer(SelsaRen.EngineCore.LogSource** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Runs DisposeRowHistory first, then frees the 136-byte block only when bit 0 of flags is set:
	/// flags 1 or 3 free the memory, flags 0 or 2 only dispose it. The pointer is returned in both
	/// cases, so after a free it must not be dereferenced.
	/// </summary>
	internal static unsafe void* DeleteRowHistory(SelsaRen.EngineCore.RowHistory* history, uint flags)
	{
		DisposeRowHistory(history);
		if ((flags & 1u) != 0u)
		{
			delete(history, 136uL);
		}
		return history;
	}

	internal static unsafe void DestroyVariantStorageFull(int internal_which, int logical_which, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.LogicalTagM logicalTag, boost.BoostOpaque44.has_fallback_type_ no_backup_flag, boost.mpl.BackupTag* backupTag, boost.detail.variant.bdo* backupContent)
	{
		// Same index dispatch as DestroyVariantStorage; the tag, fallback and backup parameters
		// are not read.
		switch (logical_which)
		{
		case 0:
			rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
			break;
		case 1:
			rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
			break;
		}
	}

	/// <summary>
	/// Cleans the reader with aazn, then frees its 72 bytes only when bit 0 of flags is set,
	/// following the same pattern as DeleteRowHistory.
	/// </summary>
	internal static unsafe void* DeleteRandomReader(SelsaRen.EngineCore.LogSourceRandomReader* reader, uint flags)
	{
		aazn(reader);
		if ((flags & 1u) != 0u)
		{
			delete(reader, 72uL);
		}
		return reader;
	}

	/// <summary>
	/// Cleanup here goes through aazm, and the freed size is 168 bytes, again only when bit 0 of
	/// flags is set.
	/// </summary>
	internal static unsafe void* DeleteSequentialReader(SelsaRen.EngineCore.LogSourceSequentialReader* reader, uint flags)
	{
		aazm(reader);
		if ((flags & 1u) != 0u)
		{
			delete(reader, 168uL);
		}
		return reader;
	}

	/// <summary>
	/// This alternative needs no cleanup, so the body is empty; the other NoOp visitors below are
	/// empty for the same reason.
	/// </summary>
	internal static unsafe void NoOpVisitorApply(int internalWhich, boost.detail.variant.destroyer* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque44.has_fallback_type_ fallback, int index)
	{
	}

	/// <summary>
	/// Cleans the iterator alternative in place with rst; the storage itself is not freed here.
	/// </summary>
	internal static unsafe void DestroyIteratorStorage(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.Common.Win.bbu.iterator* t, boost.BoostOpaque44.has_fallback_type_ fallback, int index)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
	}

	internal static unsafe void DestroyReverseIteratorStorage(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.Common.Win.bbu.reverse_iterator* t, boost.BoostOpaque44.has_fallback_type_ fallback, int index)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
	}

	internal static unsafe void NoOpSegmentPositionVisit(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.LogSourceMetadataTraits.LogOperationsSetSegmentPosition** t, boost.BoostOpaque44.has_fallback_type_ fallback, int index)
	{
	}

	internal static unsafe void NoOpBepVisit(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, boost.iterators.bep* t, boost.BoostOpaque44.has_fallback_type_ fallback, int index)
	{
	}

	internal static unsafe void NoOpVisit(int internalWhich, int logicalWhich, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.LogicalTagU logicalTag, boost.BoostOpaque44.has_fallback_type_ fallback, boost.mpl.EqualityTag* equalityTag, boost.detail.variant.ContentBer* content)
	{
	}

	internal static unsafe void DestroyIteratorVisit(int which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.Common.Win.bbu.iterator* operandType, boost.mpl.LogicalTagU logicalTag)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
	}

	internal static unsafe void DestroyReverseIteratorVisit(int which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.Common.Win.bbu.reverse_iterator* operandType, boost.mpl.LogicalTagU logicalTag)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)storage);
	}

	internal static unsafe void NoOpSegmentVisit(int which, boost.detail.variant.destroyer* visitor, void* storage, SelsaRen.EngineCore.LogSourceMetadataTraits.LogOperationsSetSegmentPosition** operandType, boost.mpl.LogicalTagU logicalTag)
	{
	}

	internal static unsafe void NoOpIteratorVisit(int which, boost.detail.variant.destroyer* visitor, void* storage, boost.iterators.bep* operandType, boost.mpl.LogicalTagU logicalTag)
	{
	}

	/// <summary>
	/// Only casts the address; the caller must already know that the active alternative is an
	/// iterator.
	/// </summary>
	internal static unsafe SelsaRen.Common.Win.bbu.iterator* AsIteratorStorage(void* storage)
	{
		return (SelsaRen.Common.Win.bbu.iterator*)storage;
	}

	internal static unsafe void DestroyIteratorOperand(boost.detail.variant.destroyer* visitor, SelsaRen.Common.Win.bbu.iterator* operand, int index)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)operand);
	}

	internal static unsafe SelsaRen.Common.Win.bbu.reverse_iterator* AsReverseIteratorStorage(void* storage)
	{
		return (SelsaRen.Common.Win.bbu.reverse_iterator*)storage;
	}

	internal static unsafe void DestroyReverseIteratorOperand(boost.detail.variant.destroyer* visitor, SelsaRen.Common.Win.bbu.reverse_iterator* operand, int index)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)operand);
	}

	internal static unsafe SelsaRen.EngineCore.LogSourceMetadataTraits.LogOperationsSetSegmentPosition** AsSegmentPositionStorage(void* storage)
	{
		return (SelsaRen.EngineCore.LogSourceMetadataTraits.LogOperationsSetSegmentPosition**)storage;
	}

	internal static unsafe void NoOpSegmentPositionOperand(boost.detail.variant.destroyer* visitor, SelsaRen.EngineCore.LogSourceMetadataTraits.LogOperationsSetSegmentPosition** operand, int index)
	{
	}

	internal static unsafe boost.iterators.bep* AsBepStorage(void* storage)
	{
		return (boost.iterators.bep*)storage;
	}

	internal static unsafe void NoOpBepOperand(boost.detail.variant.destroyer* visitor, boost.iterators.bep* operand, int index)
	{
	}

	/// <summary>
	/// rst runs first, then the 48-byte block is freed only when bit 0 of flags is set; the
	/// reverse-iterator version frees 72 bytes.
	/// </summary>
	internal static unsafe void* DeleteIterator(SelsaRen.Common.Win.bbu.iterator* iterator, uint flags)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)iterator);
		if ((flags & 1u) != 0u)
		{
			delete(iterator, 48uL);
		}
		return iterator;
	}

	internal static unsafe void* DeleteReverseIterator(SelsaRen.Common.Win.bbu.reverse_iterator* iterator, uint flags)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)iterator);
		if ((flags & 1u) != 0u)
		{
			delete(iterator, 72uL);
		}
		return iterator;
	}

	/// <summary>
	/// Runs rst only, with no free; DeleteReverseIterator is the variant that also releases the
	/// memory.
	/// </summary>
	internal static unsafe void DestroyReverseIterator(SelsaRen.Common.Win.bbu.reverse_iterator* iterator)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)iterator);
	}

	internal static unsafe void DestroyIterator(SelsaRen.Common.Win.bbu.iterator* iterator)
	{
		rst((SelsaRen.Common.Win.MappedFile.Offset*)iterator);
	}

	internal static unsafe SelsaRen.EngineCore.SysUser* GetSysUserPointer(std.SysUserHolder* holder)
	{
		return *(SelsaRen.EngineCore.SysUser**)holder;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSysUserFlagSet(SelsaRen.EngineCore.SysUser* user)
	{
		// True when the first byte of the user object is nonzero; no other field is read.
		return *(sbyte*)user != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSpecificOperationType(SelsaRen.EngineCore.LogOperationType op)
	{
		// Matches MODIFYDATA_USERTRANSACTION and nothing else.
		return op == SelsaRen.EngineCore.LogOperationType.MODIFYDATA_USERTRANSACTION;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsOperationTypeTwoOrThree(SelsaRen.EngineCore.LogOperationType op)
	{
		// True for MODIFYDATA_USERTRANSACTION and MODIFYDATA; every value accepted here is also
		// accepted by IsOperationTypeInSet.
		return op == SelsaRen.EngineCore.LogOperationType.MODIFYDATA_USERTRANSACTION || op == SelsaRen.EngineCore.LogOperationType.MODIFYDATA;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsOperationTypeInSet(SelsaRen.EngineCore.LogOperationType op)
	{
		// Exactly four operation types count, and every other value gives false.
		switch (op)
		{
		case SelsaRen.EngineCore.LogOperationType.INSERT_MODIFYDATA_IN_TRANSACTION:
		case SelsaRen.EngineCore.LogOperationType.INSERT_MODIFYDATA_IN_TRANSACTION_NO_CONTEXT:
		case SelsaRen.EngineCore.LogOperationType.MODIFYDATA_USERTRANSACTION:
		case SelsaRen.EngineCore.LogOperationType.MODIFYDATA:
			return true;
		default:
			return false;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsTrackedLogContext(SelsaRen.EngineCore.LogContext context)
	{
		// Only the delete, insert and update contexts are tracked; any other context gives false.
		switch (context)
		{
		case SelsaRen.EngineCore.LogContext.LCX_DELETE:
		case SelsaRen.EngineCore.LogContext.LCX_INSERT:
		case SelsaRen.EngineCore.LogContext.LCX_UPDATE:
			return true;
		default:
			return false;
		}
	}

	internal static unsafe int ValidateBufferArgs(char* pszDest, ulong cchDest, ulong cchMax)
	{
		// Returns 0 when cchDest lies between 1 and cchMax inclusive and the fixed negative error
		// code otherwise: with cchMax 10, a cchDest of 1 through 10 passes while 0 and 11 fail.
		// The destination buffer is not touched.
		int result = 0;
		if (cchDest == 0uL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	internal static unsafe std.NativeBlock8Bytes31* InitializeNode(std.NativeBlock8Bytes31* node)
	{
		// zud works on the same memory seen as NativeBlock8Bytes60, and the node is returned so
		// calls can be chained.
		zud((std.NativeBlock8Bytes60*)node);
		return node;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualPointers(std.AllocationUnitIdListIterator* iterator, std.AllocationUnitIdListIterator* _Right)
	{
		// Iterators compare by the node address held in their first 8 bytes; which list they
		// belong to is not compared.
		return *(long*)iterator != *(long*)_Right;
	}

	internal static unsafe SelsaRen.EngineCore.AllocationUnitId* GetAllocationUnitIdAt(std.AllocationUnitIdListIterator* iterator)
	{
		// The element sits 16 bytes into the node, so a node at address N yields the element at N
		// + 16.
		return (SelsaRen.EngineCore.AllocationUnitId*)(*(long*)iterator + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualPointers(std.AllocationUnitIdListIterator* iterator, std.AllocationUnitIdListIterator* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	internal static unsafe std.AllocationUnitIdListNode** AsNodePointer(std.AllocationUnitIdListNode* _Pnode)
	{
		return (std.AllocationUnitIdListNode**)_Pnode;
	}

	/// <summary>
	/// Copies only the 8-byte node address, leaving the source unchanged.
	/// </summary>
	internal static unsafe std.AllocationUnitIdListIterator* CopyIterator(std.cve* source, std.AllocationUnitIdListIterator* destination)
	{
		*(long*)destination = *(long*)source;
		return destination;
	}

	internal static unsafe std.AllocationUnitIdListIterator* InitIteratorFromNode(std.AllocationUnitIdListIterator* iterator, std.AllocationUnitIdListNode* _Pnode, std.cvc* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return iterator;
	}

	internal static unsafe std.AllocationUnitIdListNode** AsListNodeSlot(std.Block16Slot090* list)
	{
		// The list object's first 8 bytes hold the node pointer, so its address serves as a
		// node-pointer slot.
		return (std.AllocationUnitIdListNode**)list;
	}

	internal static unsafe std.cvc* AsListHeadPtr(std.Block16Slot090* list)
	{
		return (std.cvc*)list;
	}

	internal static unsafe std.AllocationUnitIdListNode** AsNodeSlot(std.AllocationUnitIdListNode* _Pnode)
	{
		return (std.AllocationUnitIdListNode**)_Pnode;
	}

	internal static unsafe std.cvc* AsListHead(std.cvg* list)
	{
		return (std.cvc*)list;
	}

	internal static unsafe std.cvh* InitListHead(std.cvh* iterator, std.AllocationUnitIdListNode* _Pnode, std.cvc* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return iterator;
	}

	internal static unsafe void SwapOfflineDatabasePointers(SelsaRen.EngineCore.OfflineDatabase** _Left, SelsaRen.EngineCore.OfflineDatabase** _Right)
	{
		SelsaRen.EngineCore.OfflineDatabase* temp = *_Left;
		*_Left = *_Right;
		*_Right = temp;
	}

	internal static unsafe SelsaRen.EngineCore.OfflineDatabase** IdentityOfflineDatabasePointer(SelsaRen.EngineCore.OfflineDatabase** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same range check as ValidateBufferArgs, giving the same result for the same counts.
	/// </summary>
	internal static unsafe int ValidateBufferArgsForOffline(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0uL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualListIterators(std.Block8Slot122* iterator, std.Block8Slot122* _Right)
	{
		// Same address comparison, applied to Block8Slot122 iterators.
		return *(long*)iterator != *(long*)_Right;
	}

	internal static unsafe std.cvm* GetListValueSlot(std.Block8Slot122* iterator)
	{
		// The element slot also begins 16 bytes past the node address.
		return (std.cvm*)(*(long*)iterator + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualBcrIterators(std.IntListIterator* iterator, std.IntListIterator* _Right)
	{
		return *(long*)iterator != *(long*)_Right;
	}

	internal static unsafe int* GetBcrValueSlot(std.IntListIterator* iterator)
	{
		// The int element lives at node + 16, so dereferencing the result reads the value held in
		// that node.
		return (int*)(*(long*)iterator + 16L);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualListIterators(std.Block8Slot122* iterator, std.Block8Slot122* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	internal static unsafe std.cvp** AsCvpNodePointer(std.cvp* _Pnode)
	{
		return (std.cvp**)_Pnode;
	}

	internal static unsafe std.Block8Slot122* CopyCvqIterator(std.cvq* source, std.Block8Slot122* destination)
	{
		*(long*)destination = *(long*)source;
		return destination;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualBcrIterators(std.IntListIterator* iterator, std.IntListIterator* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	internal static unsafe std.IntListNode** AsIntListNodePointer(std.IntListNode* _Pnode)
	{
		return (std.IntListNode**)_Pnode;
	}

	internal static unsafe std.IntListIterator* CopyBbfIterator(std.bbf* source, std.IntListIterator* destination)
	{
		*(long*)destination = *(long*)source;
		return destination;
	}

	internal static unsafe std.Block8Slot122* InitListIteratorFromNode(std.Block8Slot122* iterator, std.cvp* _Pnode, std.cvo* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return iterator;
	}

	internal static unsafe std.cvp** AsCvrNodePointer(std.Block16Slot099* list)
	{
		return (std.cvp**)list;
	}

	internal static unsafe std.cvo* AsCvrListHead(std.Block16Slot099* list)
	{
		return (std.cvo*)list;
	}

	internal static unsafe std.cvp** AsCvpNodeSlot(std.cvp* _Pnode)
	{
		return (std.cvp**)_Pnode;
	}

	internal static unsafe std.IntListIterator* InitBcrIteratorFromNode(std.IntListIterator* iterator, std.IntListNode* _Pnode, std.bcd* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return iterator;
	}

	internal static unsafe std.IntListNode** AsBbwNodePointer(std.Block16Slot094* list)
	{
		return (std.IntListNode**)list;
	}

	internal static unsafe std.bcd* AsBbwListHead(std.Block16Slot094* list)
	{
		return (std.bcd*)list;
	}

	internal static unsafe std.IntListNode** AsIntListNodeSlot(std.IntListNode* _Pnode)
	{
		return (std.IntListNode**)_Pnode;
	}

	internal static unsafe std.cvo* AsCvsListHead(std.Block16Slot008* list)
	{
		return (std.cvo*)list;
	}

	internal static unsafe std.cvt* InitCvtIteratorFromNode(std.cvt* iterator, std.cvp* _Pnode, std.cvo* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return iterator;
	}

	internal static unsafe std.bcd* AsBchListHead(std.Block16Slot003* list)
	{
		return (std.bcd*)list;
	}

	internal static unsafe std.ayg* InitAygIteratorFromNode(std.ayg* iterator, std.IntListNode* _Pnode, std.bcd* _Plist)
	{
		*(long*)iterator = (long)_Pnode;
		return iterator;
	}

	/// <summary>
	/// Same range check as ValidateBufferArgs.
	/// </summary>
	internal static unsafe int ValidateBufferArgsForList(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0uL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	internal static unsafe std.Block40Slot070* AsCugPointer(std.Block40Slot061* container)
	{
		// These casts reinterpret one container layout as another; no data is moved.
		return (std.Block40Slot070*)container;
	}

	internal static unsafe std.Block40Slot071* AsCuhPointer(std.Block40Slot062* container)
	{
		return (std.Block40Slot071*)container;
	}

	internal static unsafe std.Block40Slot070* AsCugFromCuj(std.cuj* container)
	{
		return (std.Block40Slot070*)container;
	}

	internal static unsafe std.Block40Slot071* AsCuhFromCuk(std.cuk* container)
	{
		return (std.Block40Slot071*)container;
	}

	/// <summary>
	/// Same range check as ValidateBufferArgs.
	/// </summary>
	internal static unsafe int ValidateBufferArgsForCud(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0uL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NotEqualCvuIterators(std.NativeBlock8Bytes126* iterator, std.NativeBlock8Bytes126* _Right)
	{
		// Compares the element addresses the iterators hold.
		return *(long*)iterator != *(long*)_Right;
	}

	internal static unsafe std.NativeBlock8Bytes126* AdvanceCvuIterator(std.NativeBlock8Bytes126* iterator)
	{
		*(long*)iterator = *(long*)iterator + 16L;
		return iterator;
	}

	internal static unsafe std.bar* GetCvuValue(std.NativeBlock8Bytes126* iterator)
	{
		// The stored address is the element address itself, so no offset is added, unlike the list
		// iterators above.
		return *(std.bar**)iterator;
	}

	internal static unsafe std.NativeBlock8Bytes126* CopyBanIterator(std.NativeBlock24L* source, std.NativeBlock8Bytes126* destination)
	{
		*(long*)destination = *(long*)source;
		return destination;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqualCvuIterators(std.NativeBlock8Bytes126* iterator, std.NativeBlock8Bytes126* _Right)
	{
		return *(long*)iterator == *(long*)_Right;
	}

	internal static unsafe std.NativeBlock8Bytes126* InitCvuIteratorFromNode(std.NativeBlock8Bytes126* iterator, std.bar* _Parg, std._Container_base0* _Pvector)
	{
		*(long*)iterator = (long)_Parg;
		return iterator;
	}

	internal static unsafe std.bar** AsBaqNodePointer(std.NativeBlock24Bytes115* vector)
	{
		// The vector's first 8 bytes act as a bar pointer slot.
		return (std.bar**)vector;
	}

	internal static unsafe std.bbs* AsBaqListHead(std.NativeBlock24Bytes115* vector)
	{
		return (std.bbs*)vector;
	}

	internal static unsafe std.bbs* AsBcbListHead(std.Block24Slot032* vector)
	{
		return (std.bbs*)vector;
	}

	/// <summary>
	/// The body is empty, so the iterator keeps its own value and other is not read.
	/// </summary>
	internal static unsafe void NoOpCvuAssign(std.NativeBlock8Bytes126* iterator, std.NativeBlock8Bytes126* other)
	{
	}

	/// <summary>
	/// Same range check as ValidateBufferArgs.
	/// </summary>
	internal static unsafe int ValidateBufferArgsForCu(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int result = 0;
		if (cchDest == 0uL || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	internal static void ThrowNestedLoadError(Exception innerException, Exception nestedException)
	{
		// Used when cleanup after a failed load throws again; the new exception carries both the
		// first failure and the cleanup failure.
		throw new j.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadError(string errorMessage)
	{
		throw new j.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadError(string errorMessage, Exception innerException)
	{
		throw new j.ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterUninitializeHandler(EventHandler handler)
	{
		// Adds the handler to the module uninitializer; RegisterUnloadEvents passes
		// OnModuleUninitialize here.
		j.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// The reason is unsigned, so the method returns false only for 0 and 1 and true for any
		// larger value.
		if (__scrt_native_dllmain_reason <= 1u)
		{
			return false;
		}
		return true;
	}

	[SecuritySafeCritical]
	internal static unsafe int ExitCallbackNoOp(void* cookie)
	{
		// Returns 0 whatever the cookie; the KeepAlive call has no other effect on the result.
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunNativeShutdown()
	{
		// True in two cases: abmb() holds while rcg is clear, or abmc() holds while rcm is clear
		// and the native startup state is 0. Any other combination gives false.
		if (abmb() && !rcg)
		{
			return true;
		}
		if (abmc() && !rcm && (int)__scrt_current_native_startup_state == 0)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupComplete()
	{
		// Reports rce as stored; nothing here sets it.
		return rce;
	}

	internal static void ClearInitCounter()
	{
		// OnModuleUninitialize does nothing while ErrorCount is 0, so clearing it turns that path
		// off.
		ErrorCount = 0;
	}

	internal static void ClearShutdownFlag()
	{
		// Putting Generation back to 0 lets the exchange in OnModuleUninitialize succeed once
		// more.
		Generation = 0;
	}

	internal static void ResetRckFlag()
	{
		IsInitialized = false;
	}

	internal static void ResetLanguageProgressRcl()
	{
		// Each of these Reset helpers sets one Progress field back to value 0.
		ProgressThree = (j.Progress)0;
	}

	internal static void ResetLanguageProgressRcb()
	{
		ProgressOne = (j.Progress)0;
	}

	internal static void ResetLanguageProgressRcn()
	{
		ProgressFour = (j.Progress)0;
	}

	internal static void ResetLanguageProgressRcd()
	{
		ProgressTwo = (j.Progress)0;
	}

	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(j.LanguageSupport* languageSupport)
	{
		// The message is stored before abmf runs, so if abmf throws, anyone reading the slot
		// through GetLoadErrorMessage gets this text.
		SetLoadErrorMessage((ErrorMessageHandleSlot*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		abmf();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void RegisterUnloadEvents(j.LanguageSupport* languageSupport)
	{
		// Same pattern: record the stage message first, then register OnModuleUninitialize.
		SetLoadErrorMessage((ErrorMessageHandleSlot*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializeHandler(OnModuleUninitialize);
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int RunExitCallbacks(void* cookie)
	{
		// _exit_callback runs first and rcg is cleared. _cexit runs only when rcj is set, and in
		// that case the native startup state goes back to 0 and rcj is cleared. rcm is cleared in
		// every case, and the method returns 0.
		_exit_callback();
		rcg = false;
		if (rcj)
		{
			_cexit();
			__scrt_current_native_startup_state = (__scrt_native_startup_state)0;
			rcj = false;
		}
		rcm = false;
		return 0;
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnModuleUninitialize(object sender, EventArgs e)
	{
		// Acts only when ErrorCount is nonzero and this is the first exchange of Generation from 0
		// to 1, so repeated unload events run the callbacks once until ClearShutdownFlag resets
		// the flag.
		if (ErrorCount != 0 && System.Threading.Interlocked.Exchange(ref Generation, 1) == 0)
		{
			// The test uses this single decrement: with rch at 2 the app exit callback runs but
			// abmw does not, and with rch at 1 both run.
			bool lastReference = System.Threading.Interlocked.Decrement(ref rch) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				abmw();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ReleaseLoadFailure(j.LanguageSupport* languageSupport, Exception innerException)
	{
		// Undoes the rch increment made by LoadModuleSafely. Both branches run the app exit
		// callback, and only the release that brings rch to zero also calls abmw.
		try
		{
			if (System.Threading.Interlocked.Decrement(ref rch) == 0)
			{
				RunAppExitCallback();
				abmw();
			}
			else
			{
				RunAppExitCallback();
			}
		}
		catch (Exception nestedException)
		{
			// A throw during cleanup is wrapped together with the original load failure, so the
			// caller sees the nested-failure exception instead of ModuleLoadException.
			ThrowNestedLoadError(innerException, nestedException);
		}
		catch
		{
			// The bare catch covers throws that are not Exception; the nested slot is then null.
			ThrowNestedLoadError(innerException, null);
		}
	}

	[SecurityCritical]
	internal static unsafe j.LanguageSupport* AllocateLanguageSupportHandle(j.LanguageSupport* languageSupport)
	{
		// Allocates the message handle into the first 8 bytes of languageSupport. This must happen
		// before any load message is set or read, and FreeLanguageSupportHandle must be the last
		// use.
		AllocErrorHandle((ErrorMessageHandleSlot*)languageSupport);
		return languageSupport;
	}

	[SecurityCritical]
	internal static unsafe void FreeLanguageSupportHandle(j.LanguageSupport* languageSupport)
	{
		FreeErrorHandle((ErrorMessageHandleSlot*)languageSupport);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void LoadModuleSafely(j.LanguageSupport* languageSupport)
	{
		// Tells the catch blocks whether rch was raised and so must be lowered again.
		bool counterIncremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetLoadErrorMessage((ErrorMessageHandleSlot*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The increment sits in the finally of an empty try inside a constrained region, so
			// rch and counterIncremented are updated together without being cut off between them.
			try
			{
			}
			finally
			{
				System.Threading.Interlocked.Increment(ref rch);
				counterIncremented = true;
			}
			// abmt does the actual loading, and any throw from it lands in the catches below.
			abmt(languageSupport);
		}
		catch (Exception innerException)
		{
			// A failure that comes before the increment releases nothing.
			if (counterIncremented)
			{
				ReleaseLoadFailure(languageSupport, innerException);
			}
			// The rethrown message is whatever the slot holds when the failure happens, so a stage
			// message set after the generic one takes its place.
			ThrowModuleLoadError(GetLoadErrorMessage((ErrorMessageHandleSlot*)languageSupport), innerException);
		}
		catch
		{
			if (counterIncremented)
			{
				ReleaseLoadFailure(languageSupport, null);
			}
			ThrowModuleLoadError(GetLoadErrorMessage((ErrorMessageHandleSlot*)languageSupport), null);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string GetLoadErrorMessage(ErrorMessageHandleSlot* errorHandle)
	{
		// The slot holds a GCHandle as a 64-bit value; converting it back gives the handle, whose
		// target is returned as a string and is null if no message has been set since
		// AllocErrorHandle.
		IntPtr value = new IntPtr(*(long*)errorHandle);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ErrorMessageHandleSlot* SetLoadErrorMessage(ErrorMessageHandleSlot* errorHandle, string message)
	{
		IntPtr value = new IntPtr(*(long*)errorHandle);
		GCHandle gCHandle = (GCHandle)value;
		// Only the handle's target changes and the slot value stays the same, so every reader of
		// this slot sees the new message.
		gCHandle.Target = message;
		return errorHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeErrorHandle(ErrorMessageHandleSlot* errorHandle)
	{
		IntPtr value = new IntPtr(*(long*)errorHandle);
		GCHandle gCHandle = (GCHandle)value;
		// The handle is freed and then the slot is zeroed, so it no longer holds the freed
		// handle's value.
		gCHandle.Free();
		*(long*)errorHandle = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ErrorMessageHandleSlot* AllocErrorHandle(ErrorMessageHandleSlot* errorHandle)
	{
		*(long*)errorHandle = ((IntPtr)GCHandle.Alloc(null)).ToInt64();
		return errorHandle;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		// Forwards to the overload that takes the count as ulong, with size and destructor
		// unchanged.
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetRequestValue()
	{
		// A req of 0 means no value is stored and null is returned; otherwise req is turned back
		// into a GCHandle and its target is returned as a ValueType.
		if (req != 0L)
		{
			IntPtr value = new IntPtr(req);
			return (ValueType)GCHandle.FromIntPtr(value).Target;
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void SetRequestValue(object value)
	{
		// req is cleared before abnj receives the new value.
		req = 0L;
		abnj(value);
	}
}
