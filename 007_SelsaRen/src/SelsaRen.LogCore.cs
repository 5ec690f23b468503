/*
 * Supplies small unsafe helpers that other Module1 code calls on raw native memory. They
 * reinterpret one struct pointer as another, return arguments unchanged and report fixed size
 * limits. They also allocate and free tree nodes in 120-byte units and SourceProperties in 56-byte
 * units, and build SourceProperties in place under a try/finally guard. Key lookups go through
 * LoadNodeKey and LoadNodeKeyPv, which store LowerBoundNode's result, and key order comes from
 * CompareStrings in the LessThanCa helpers. Iterators are single 64-bit pointers that the Advance
 * helpers step in fixed byte strides, the Get helpers dereference, and the Release helpers dispose
 * an object before flag bits decide whether and how it is freed. The methods shown keep no state
 * of their own, so all state lives behind the pointers passed in.
 */
using System.Data.SqlTypes;
using System.IO;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copy-assigns _Right into target and returns target so calls can be chained. The address
    /// check matters: if target and _Right were the same, tidying first would release the very
    /// contents the copy then reads from.
    /// </summary>
    internal static unsafe std.AllocatorOwner* AssignNode(std.AllocatorOwner* target, std.AllocatorOwner* _Right)
    {
        if (target != _Right)
        {
            // Tidying runs before the copy so that target's earlier contents are released rather
            // than overwritten in place. The default _Copy_tag value carries no data, and only its
            // type goes to CopyAllocatorOwner.
            TidyAllocatorOwner(target);
            std.AllocatorOwner._Copy_tag tag = default(std.AllocatorOwner._Copy_tag);
            CopyAllocatorOwner(target, _Right, tag);
        }
        return target;
    }

    /// <summary>
    /// Returns _Val unchanged, so the caller gets back the exact address it passed, including null.
    /// </summary>
    internal static unsafe std.StringKeyPair* PassThroughPointer(std.StringKeyPair* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reinterprets the same address as another struct type without moving any bytes, so both views
    /// must share their layout from offset 0.
    /// </summary>
    internal static unsafe std.Block16Slot024* CastWfToWg(std.Block16Slot055* source)
    {
        return (std.Block16Slot024*)source;
    }

    /// <summary>
    /// Another pure reinterpretation of the same address; CastWgToTcB below does the identical
    /// conversion.
    /// </summary>
    internal static unsafe std.NativeBlock16Bytes75* CastWgToTc(std.Block16Slot024* source)
    {
        return (std.NativeBlock16Bytes75*)source;
    }

    /// <summary>
    /// Only the node pointer is written, into the first pointer-sized slot of link. The link is
    /// returned so the call can be used inside an expression.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes20* InitNodeLink(std.NativeBlock8Bytes20* link, std.StringKeyTreeNode* _Pnode, std.NativeBlock16Bytes75* _Plist)
    {
        *(std.StringKeyTreeNode**)link = _Pnode;
        return link;
    }

    internal static unsafe std.StringKeyTreeNode** CastTdToTbPtrPtr(std.NativeBlock16Bytes1* source)
    {
        return (std.StringKeyTreeNode**)source;
    }

    /// <summary>
    /// Frees exactly one node by passing count 1 and element size 120 to DeallocateBytes. That 120
    /// must match the node size AllocateNodes and AllocateZvNodes request, or the release would be
    /// told the wrong size.
    /// </summary>
    internal static unsafe void DeallocateNode(std.NativeBlock16Bytes1* allocator, std.StringKeyTreeNode* _Pnode)
    {
        DeallocateBytes((void*)_Pnode, 1ul, 120ul);
    }

    /// <summary>
    /// Reinterprets a node pointer as a pointer to its first field, which these helpers treat as a
    /// node pointer; no memory is read.
    /// </summary>
    internal static unsafe std.StringKeyTreeNode** NodeAsPtrPtr(std.StringKeyTreeNode* _Pnode)
    {
        return (std.StringKeyTreeNode**)_Pnode;
    }

    /// <summary>
    /// Reinterprets the 24-byte block as the address of its first field, read as a SourceProperties
    /// pointer.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.SourceProperties** CastToSourcePropsPtrPtr(std.NativeBlock24Bytes98* source)
    {
        return (SelsaRen.EngineCore.SourceProperties**)source;
    }

    /// <summary>
    /// Does nothing, so both blocks keep their contents after a call.
    /// </summary>
    internal static unsafe void NoOpSwapTf(std.NativeBlock24Bytes98* left, std.NativeBlock24Bytes98* _Right)
    {
    }

    /// <summary>
    /// Returns a fixed constant whatever the container. MaxAllocationSize, MaxXtSize and MaxXtCount
    /// return the same value, so all the SourceProperties-related limits agree.
    /// </summary>
    internal static unsafe ulong MaxNodeCount(std.SizedBlock24_082* container)
    {
        return 329406144173384850ul;
    }

    internal static unsafe std.VectorBase* CastVsToVt(std.NativeBlock16Bytes8* source)
    {
        return (std.VectorBase*)source;
    }

    /// <summary>
    /// Does nothing with either argument; calling it has no effect.
    /// </summary>
    internal static unsafe void NoOpVs(std.NativeBlock16Bytes8* target, std.ValuePointer* _Al)
    {
    }

    /// <summary>
    /// Stores _Pnode in the iterator's first pointer slot, which ReadIteratorNode later reads back.
    /// Only the node pointer is written.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes60* InitIterator(std.NativeBlock8Bytes60* iterator, std.StringKeyTreeNode* _Pnode, std.NativeBlock16Bytes75* _Plist)
    {
        *(std.StringKeyTreeNode**)iterator = _Pnode;
        return iterator;
    }

    internal static unsafe std.StringKeyTreeNode** NodePtrPtrCast(std.StringKeyTreeNode* _Pnode)
    {
        return (std.StringKeyTreeNode**)_Pnode;
    }

    /// <summary>
    /// Releases a block of _Count nodes by passing _Count and the 120-byte node size to
    /// DeallocateBytes. For example, a block from AllocateNodes with count 3 must come back here
    /// with count 3, so the call carries 3 and 120.
    /// </summary>
    internal static unsafe void DeallocateBlock(std.TreeNodeAllocator* allocator, std.StringKeyTreeNode* _Ptr, ulong _Count)
    {
        DeallocateBytes((void*)_Ptr, _Count, 120ul);
    }

    internal static unsafe std.NativeBlock16Bytes75* CastTdToTc(std.NativeBlock16Bytes1* source)
    {
        return (std.NativeBlock16Bytes75*)source;
    }

    internal static unsafe std.TreeNodeAllocator* CastTdToXs(std.NativeBlock16Bytes1* source)
    {
        return (std.TreeNodeAllocator*)source;
    }

    /// <summary>
    /// Writes the head node returned by AllocateHeadNode into the first pointer slot of node. Any
    /// pointer already there is overwritten by this method, so the caller must already have dealt
    /// with it.
    /// </summary>
    internal static unsafe void ResetNodeLink(std.NativeBlock16Bytes1* node)
    {
        *(void**)node = AllocateHeadNode(node);
    }

    /// <summary>
    /// Same fixed limit as MaxNodeCount, whatever the allocator or tag.
    /// </summary>
    internal static unsafe ulong MaxAllocationSize(std.SourcePropsAllocator* allocator, std.NilTag tag)
    {
        return 329406144173384850ul;
    }

    /// <summary>
    /// Requests _Count elements of 56 bytes each from AllocateBytes. AllocateXtProps uses the same
    /// 56-byte size, so blocks from either allocator type have one layout.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.SourceProperties* AllocateSourceProperties(std.SourcePropsAllocator* allocator, ulong _Count)
    {
        return (SelsaRen.EngineCore.SourceProperties*)AllocateBytes(_Count, 56ul, true);
    }

    internal static unsafe std.SourcePropsVectorData* CastTfToWi(std.NativeBlock24Bytes98* source)
    {
        return (std.SourcePropsVectorData*)source;
    }

    internal static unsafe std.SourcePropsAllocator* CastTfToTg(std.NativeBlock24Bytes98* source)
    {
        return (std.SourcePropsAllocator*)source;
    }

    internal static unsafe std.VectorBase* CastZmToVt(std.Block16Slot058* source)
    {
        return (std.VectorBase*)source;
    }

    /// <summary>
    /// Reads back the node pointer that InitIterator stored in the iterator's first slot.
    /// </summary>
    internal static unsafe std.StringKeyTreeNode* ReadIteratorNode(std.NativeBlock8Bytes60* iterator)
    {
        return *(std.StringKeyTreeNode**)iterator;
    }

    internal static unsafe std.Block16Slot024* CastWfToWgB(std.Block16Slot055* source)
    {
        return (std.Block16Slot024*)source;
    }

    internal static unsafe std.NativeBlock16Bytes75* CastWgToTcB(std.Block16Slot024* source)
    {
        return (std.NativeBlock16Bytes75*)source;
    }

    internal static unsafe std.TreeNodeAllocator* CastWgToXs(std.Block16Slot024* source)
    {
        return (std.TreeNodeAllocator*)source;
    }

    /// <summary>
    /// Same release as DeallocateBlock for the TreeNodeAllocatorB allocator type: _Count nodes of
    /// 120 bytes each.
    /// </summary>
    internal static unsafe void DeallocateZvBlock(std.TreeNodeAllocatorB* allocator, std.StringKeyTreeNode* _Ptr, ulong _Count)
    {
        DeallocateBytes((void*)_Ptr, _Count, 120ul);
    }

    /// <summary>
    /// Dereferences the tree's first field to reach its head node and returns the address 8 bytes
    /// into that node. If the head node starts at byte h, the result is h + 8.
    /// </summary>
    internal static unsafe std.StringKeyTreeNode** NodeNextPointer(std.StringKeyTree* tree)
    {
        return (std.StringKeyTreeNode**)(*(byte**)tree + 8);
    }

    /// <summary>
    /// Same as NodeNextPointer but 16 bytes in, so for a head node at h the result is h + 16, the
    /// slot after the one NodeNextPointer returns.
    /// </summary>
    internal static unsafe std.StringKeyTreeNode** NodeSecondPointer(std.StringKeyTree* tree)
    {
        return (std.StringKeyTreeNode**)(*(byte**)tree + 16);
    }

    internal static unsafe std.SourcePropsVectorData* CastWhToWi(std.SourcePropsVectorPair* source)
    {
        return (std.SourcePropsVectorData*)source;
    }

    internal static unsafe std.SourcePropsAllocator* CastWhToTg(std.SourcePropsVectorPair* source)
    {
        return (std.SourcePropsAllocator*)source;
    }

    /// <summary>
    /// Same fixed limit as MaxNodeCount and MaxAllocationSize.
    /// </summary>
    internal static unsafe ulong MaxXtSize(std.SourcePropsAllocatorB* _Al)
    {
        return 329406144173384850ul;
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* AllocateXtProps(std.SourcePropsAllocatorB* allocator, ulong _Count)
    {
        // Same 56-byte-per-element request as AllocateSourceProperties, for the
        // SourcePropsAllocatorB type.
        return (SelsaRen.EngineCore.SourceProperties*)AllocateBytes(_Count, 56ul, true);
    }

    /// <summary>
    /// Requests _Count nodes of 120 bytes. Pair each result with DeallocateBlock or DeallocateNode
    /// so the same count and size are passed back.
    /// </summary>
    internal static unsafe std.StringKeyTreeNode* AllocateNodes(std.TreeNodeAllocator* allocator, ulong _Count)
    {
        return (std.StringKeyTreeNode*)AllocateBytes(_Count, 120ul, true);
    }

    /// <summary>
    /// Same constant as MaxXtSize, so both limit queries on SourcePropsAllocatorB report one bound.
    /// </summary>
    internal static unsafe ulong MaxXtCount(std.SourcePropsAllocatorB* allocator)
    {
        return 329406144173384850ul;
    }

    /// <summary>
    /// 120-byte node allocation for TreeNodeAllocatorB; release these through DeallocateZvBlock
    /// with the same count.
    /// </summary>
    internal static unsafe std.StringKeyTreeNode* AllocateZvNodes(std.TreeNodeAllocatorB* allocator, ulong _Count)
    {
        return (std.StringKeyTreeNode*)AllocateBytes(_Count, 120ul, true);
    }

    /// <summary>
    /// InsertUint fills result; this wrapper only supplies the false flag and a default NilTag,
    /// then returns result for chaining.
    /// </summary>
    internal static unsafe std.UintInsertResult* BuildFromUintPointer(std.AllocatorOwner* owner, std.UintInsertResult* result, uint* _Val)
    {
        std.NilTag nil = default(std.NilTag);
        InsertUint(owner, result, false, _Val, nil);
        return result;
    }

    /// <summary>
    /// Identical to BuildFromUintPointer except that the work goes to InsertUintB.
    /// </summary>
    internal static unsafe std.UintInsertResult* BuildFromUintPointerAlt(std.AllocatorOwner* owner, std.UintInsertResult* result, uint* _Val)
    {
        std.NilTag nil = default(std.NilTag);
        InsertUintB(owner, result, false, _Val, nil);
        return result;
    }

    /// <summary>
    /// InsertKey writes its outcome into the caller-supplied result, which is then returned.
    /// </summary>
    internal static unsafe std.KeyInsertResult* InsertKeyValue(std.StringKeyMap* map, std.KeyInsertResult* result, std.StringHandle* _Keyval)
    {
        InsertKey(map, result, _Keyval);
        return result;
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* PassThroughSourceProps(SelsaRen.EngineCore.SourceProperties* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copy-constructs *source into the storage at _Ptr. The flag becomes true only after
    /// construction returns, so if CopyConstructSourceProperties throws, the finally block calls
    /// delete on the storage before the exception moves on. A null _Ptr constructs nothing, sets
    /// the flag and skips the delete.
    /// </summary>
    internal static unsafe void ConstructGuardedSourceProps(std.SourcePropsAllocator* allocator, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        // original keeps the address for the cleanup call; the two arguments handed to delete are
        // the same address.
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Same guarded copy-construction as ConstructGuardedSourceProps, step for step.
    /// </summary>
    internal static unsafe void ConstructGuardedSourcePropsAlt(std.SourcePropsAllocator* allocator, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    internal static unsafe std.SourcePropsAllocator* PassThroughTg(std.SourcePropsAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SizedBlock24_082* PassThroughNl(std.SizedBlock24_082* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns false for any pair of arguments; the pointers are not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareXmFalse(std.ValuePointer* _Left, std.ValuePointer* _Right)
    {
        return false;
    }

    internal static unsafe std.StringKeyPair* PassThroughPw(std.StringKeyPair* _Val)
    {
        return _Val;
    }

    internal static unsafe std.StringKeyTreeNode** PassThroughNodePtr(std.StringKeyTreeNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpXsNode(std.TreeNodeAllocator* allocator, std.StringKeyTreeNode** _Ptr)
    {
    }

    /// <summary>
    /// Hands _First, _Last and _Ptr to CopySourcePropsRange, with container reinterpreted as the
    /// allocator argument, and returns the pointer that call produces.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.SourceProperties* FindSourcePropsRange(std.SizedBlock24_082* container, SelsaRen.EngineCore.SourceProperties* _First, SelsaRen.EngineCore.SourceProperties* _Last, SelsaRen.EngineCore.SourceProperties* _Ptr)
    {
        return CopySourcePropsRange(_First, _Last, _Ptr, (std.SourcePropsAllocator*)container);
    }

    internal static unsafe void NoOpXm(std.ValuePointer* _Left, std.ValuePointer* _Right)
    {
    }

    /// <summary>
    /// Copies the node pointer held at source into *_Ptr only when _Ptr is non-null. With a null
    /// destination, source is not dereferenced and the call does nothing.
    /// </summary>
    internal static unsafe void CopyNodePointer(std.TreeNodeAllocator* allocator, std.StringKeyTreeNode** _Ptr, std.StringKeyTreeNode** source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Copies the tree's first 8 bytes, its head pointer, into link, so link then refers to the
    /// head node.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes20* CopyNodeLinkFromPy(std.StringKeyTree* tree, std.NativeBlock8Bytes20* link)
    {
        *(long*)link = *(long*)tree;
        return link;
    }

    internal static unsafe std.SourcePropsAllocator* PassThroughTgA(std.SourcePropsAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.StringKeyCompare* CastTdToTe(std.NativeBlock16Bytes1* source)
    {
        return (std.StringKeyCompare*)source;
    }

    /// <summary>
    /// Stores the node LowerBoundNode finds for _Keyval in the first slot of link, then returns
    /// link.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes20* LoadNodeKey(std.StringKeyTree* tree, std.NativeBlock8Bytes20* link, std.StringHandle* _Keyval)
    {
        *(void**)link = LowerBoundNode(tree, _Keyval);
        return link;
    }

    internal static unsafe std.SourcePropsAllocatorB* PassThroughXt(std.SourcePropsAllocatorB* allocator)
    {
        return allocator;
    }

    internal static unsafe std.StringKeyCompare* CastWfToTe(std.Block16Slot055* source)
    {
        return (std.StringKeyCompare*)source;
    }

    /// <summary>
    /// Reinterprets the pair's address as its key handle, which relies on the key sitting at offset
    /// 0 of the pair; the tree is not read.
    /// </summary>
    internal static unsafe std.StringHandle* CastPwToCa(std.StringKeyTree* tree, std.StringKeyPair* _Val)
    {
        return (std.StringHandle*)_Val;
    }

    internal static unsafe uint* PassThroughUintPtr(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* PassThroughSpPtr(SelsaRen.EngineCore.SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same guarded copy-construction pattern as ConstructGuardedSourceProps, for the
    /// SourcePropsAllocatorB allocator type.
    /// </summary>
    internal static unsafe void ConstructGuardedSpXt(std.SourcePropsAllocatorB* _Al, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* PassThroughSpAlt(SelsaRen.EngineCore.SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identical guarded copy-construction to ConstructGuardedSpXt.
    /// </summary>
    internal static unsafe void ConstructGuardedSpXtAlt(std.SourcePropsAllocatorB* _Al, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    internal static unsafe std.SourcePropsAllocator* PassThroughTgB(std.SourcePropsAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns true for any pair of arguments without reading either pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReturnTrueXm(std.ValuePointer* _Left, std.ValuePointer* _Right)
    {
        return true;
    }

    internal static unsafe void NoOpZvNode(std.TreeNodeAllocatorB* _Al, std.StringKeyTreeNode** _Ptr)
    {
    }

    internal static unsafe std.StringKeyCompare* PassThroughTe(std.StringKeyCompare* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoOpXmWithBz(std.ValuePointer* left, std.ValuePointer* right, std.UnusedTag tag)
    {
    }

    internal static unsafe std.StringKeyTreeNode** PassThroughNodePtrB(std.StringKeyTreeNode** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Null-guarded copy of a node pointer, the same as CopyNodePointer, for TreeNodeAllocatorB.
    /// </summary>
    internal static unsafe void CopyZvNodePointer(std.TreeNodeAllocatorB* _Al, std.StringKeyTreeNode** _Ptr, std.StringKeyTreeNode** source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe std.StringHandle* CastPwToCaB(std.StringKeyPair* _Val)
    {
        return (std.StringHandle*)_Val;
    }

    /// <summary>
    /// Disposes the LogSource and then frees its memory when bit 0 of flags is set. Bit 2 then
    /// chooses the free call: flags 1 calls _aligned_free, flags 5 calls the sized delete with 2776
    /// bytes, and flags 0 or 4 only dispose. The returned pointer is the input address even when
    /// the memory was freed, so callers must not read through it afterwards.
    /// </summary>
    internal static unsafe void* ReleaseLogSourceIfOwned(SelsaRen.EngineCore.LogSource* source, uint flags)
    {
        DisposeLogSource(source);
        if ((flags & 1u) != 0u)
        {
            if ((flags & 4u) == 0u)
            {
                _aligned_free((void*)source);
            }
            else
            {
                delete((void*)source, 2776ul);
            }
        }
        return (void*)source;
    }

    internal static unsafe std.TreeNodeAllocator* PassThroughXs(std.TreeNodeAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.StringKeyCompare* CastTdToTeB(std.NativeBlock16Bytes1* source)
    {
        return (std.StringKeyCompare*)source;
    }

    /// <summary>
    /// Orders keys by CompareStrings being negative, so equal strings compare false in both
    /// directions and count as the same key.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanCa(std.StringKeyTree* tree, std.StringHandle* _Left, std.StringHandle* _Right)
    {
        return CompareStrings(_Left, _Right) < 0;
    }

    /// <summary>
    /// Same lower-bound lookup as LoadNodeKey, with the node stored into a NativeBlock8Bytes31
    /// link.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes31* LoadNodeKeyPv(std.StringKeyTree* tree, std.NativeBlock8Bytes31* link, std.StringHandle* _Keyval)
    {
        *(void**)link = LowerBoundNode(tree, _Keyval);
        return link;
    }

    /// <summary>
    /// Returns the first allocator and does not read _Right.
    /// </summary>
    internal static unsafe std.SourcePropsAllocator* PassThroughTgFirst(std.SourcePropsAllocator* allocator, std.SourcePropsAllocator* _Right)
    {
        return allocator;
    }

    /// <summary>
    /// Reinterprets the block and resets it through ResetNativeTree, returning the original pointer
    /// for chaining.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes23* ResetNtTree(std.NativeBlock8Bytes23* tree)
    {
        ResetNativeTree((std.NativeBlock8Bytes63*)tree);
        return tree;
    }

    internal static unsafe std.ValuePointer* PassThroughXm(std.ValuePointer* value)
    {
        return value;
    }

    internal static unsafe uint* PassThroughUintSecond(std.AllocatorOwner* owner, uint* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpNu(std.AllocatorOwner* owner, std.NilTag tag)
    {
    }

    /// <summary>
    /// Compares the pointed-to values, not the addresses: values 3 and 7 give true, and 7 and 7
    /// give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanUint(std.VectorBase* vector, uint* _Left, uint* _Right)
    {
        return *_Left < *_Right;
    }

    internal static unsafe std.StringKeyCompare* CastWfToTeB(std.Block16Slot055* source)
    {
        return (std.StringKeyCompare*)source;
    }

    internal static unsafe std.TreeNodeAllocatorB* PassThroughZv(std.TreeNodeAllocatorB* allocator)
    {
        return allocator;
    }

    internal static unsafe std.AllocatorRef* PassThroughAcl(std.AllocatorRef* allocator)
    {
        return allocator;
    }

    internal static unsafe uint* PassThroughUintC(uint* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Returns true for any two allocator references; neither is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueAcl(std.AllocatorRef* left, std.AllocatorRef* right)
    {
        return true;
    }

    internal static unsafe uint* PassThroughUintD(uint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.StringHandle* PassThroughCa(std.StringHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the handle pointer in the tuple's first slot; GetCaFromTuple reads it back from the
    /// same slot.
    /// </summary>
    internal static unsafe std.SizedBlock8_061* StoreCaInTuple(std.SizedBlock8_061* tuple, std.StringHandle* value)
    {
        *(std.StringHandle**)tuple = value;
        return tuple;
    }

    /// <summary>
    /// Guarded copy-construction, the same as ConstructGuardedSpXt.
    /// </summary>
    internal static unsafe void ConstructGuardedSpXtB(std.SourcePropsAllocatorB* allocator, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Guarded copy-construction, the same as ConstructGuardedSpXt.
    /// </summary>
    internal static unsafe void ConstructGuardedSpXtC(std.SourcePropsAllocatorB* allocator, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                CopyConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void NoOpZvNodeB(std.TreeNodeAllocatorB* allocator, std.StringKeyTreeNode** _Ptr)
    {
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* PassThroughSpSrc(SelsaRen.EngineCore.SourceProperties* _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Writes _Src into the slot at _Dest and returns _Dest, not the stored value.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.SourceProperties** StoreSpPointer(SelsaRen.EngineCore.SourceProperties** _Dest, SelsaRen.EngineCore.SourceProperties* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Null-guarded node-pointer copy, the same as CopyZvNodePointer.
    /// </summary>
    internal static unsafe void CopyZvNodePointerB(std.TreeNodeAllocatorB* allocator, std.StringKeyTreeNode** _Ptr, std.StringKeyTreeNode** source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Returns a fixed constant different from the SourceProperties and node limits. MaxXmSize,
    /// MaxAclSize and MaxAclSizeB return this same value.
    /// </summary>
    internal static unsafe ulong MaxNuSize(std.AllocatorOwner* owner)
    {
        return 576460752303423487ul;
    }

    internal static unsafe ulong MaxXmSize(std.ValuePointer* value, std.NilTag tag)
    {
        return 576460752303423487ul;
    }

    internal static unsafe ulong MaxAclSize(std.AllocatorRef* _Al)
    {
        return 576460752303423487ul;
    }

    internal static unsafe ulong MaxAclSizeB(std.AllocatorRef* allocator)
    {
        return 576460752303423487ul;
    }

    /// <summary>
    /// Reinterprets owner as the block AllocateXlFromUint expects and returns the node that call
    /// builds from *_Val; the tag is not passed on.
    /// </summary>
    internal static unsafe std.UintTreeNode* AllocateNuFromUint(std.AllocatorOwner* owner, std.NilTag tag, uint* _Val)
    {
        return AllocateXlFromUint((std.NativeBlock16Bytes8*)owner, _Val);
    }

    internal static unsafe std.NativeBlock8Bytes23* PassThroughNtA(std.NativeBlock8Bytes23* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.NativeBlock8Bytes23* PassThroughNtB(std.NativeBlock8Bytes23* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as AllocateNuFromUint but forwards to AllocateXlFromUintB.
    /// </summary>
    internal static unsafe std.UintTreeNode* AllocateNuFromUintB(std.AllocatorOwner* owner, std.NilTag tag, uint* _Val)
    {
        return AllocateXlFromUintB((std.NativeBlock16Bytes8*)owner, _Val);
    }

    /// <summary>
    /// Only when _Ptr is non-null, passes _Ptr reinterpreted as a SharedPtrBase, along with _Ptr
    /// and _Refptr, to EnableSharedFromThis. A null _Ptr makes the call do nothing.
    /// </summary>
    internal static unsafe void ReleaseRefCountedLogSource(SelsaRen.EngineCore.LogSource* _Ptr, std._Ref_count_base* _Refptr, SelsaRen.EngineCore.LogSource* unused)
    {
        if (_Ptr != null)
        {
            EnableSharedFromThis((std.SharedPtrBase*)_Ptr, _Ptr, _Refptr);
        }
    }

    /// <summary>
    /// Same single-slot store as StoreCaInTuple.
    /// </summary>
    internal static unsafe std.SizedBlock8_061* StoreCaInTupleB(std.SizedBlock8_061* tuple, std.StringHandle* _This_arg)
    {
        *(std.StringHandle**)tuple = _This_arg;
        return tuple;
    }

    internal static unsafe std.SizedBlock8_061* PassThroughAivA(std.SizedBlock8_061* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.NativeBlock8Bytes31* PassThroughPv(std.NativeBlock8Bytes31* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.NativeBlock8Bytes31* PassThroughPvB(std.NativeBlock8Bytes31* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the link as an iterator so ClearIterator can reset it in place.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes20* ClearNodeLink(std.NativeBlock8Bytes20* link)
    {
        ClearIterator((std.NativeBlock8Bytes60*)link);
        return link;
    }

    /// <summary>
    /// Zeroes the link's 8 bytes directly instead of going through ClearIterator.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes20* ZeroNodeLink(std.NativeBlock8Bytes20* link)
    {
        *(long*)link = 0L;
        return link;
    }

    /// <summary>
    /// Same single-node release as DeallocateNode: count 1, 120 bytes.
    /// </summary>
    internal static unsafe void DeallocateNodeB(std.NativeBlock16Bytes1* allocator, std.StringKeyTreeNode* _Pnode)
    {
        DeallocateBytes((void*)_Pnode, 1ul, 120ul);
    }

    /// <summary>
    /// Writes zero into the iterator's 8-byte slot, so ReadIteratorNode would then return null.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes60* ZeroIterator(std.NativeBlock8Bytes60* iterator)
    {
        *(long*)iterator = 0L;
        return iterator;
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* PassThroughSpB(SelsaRen.EngineCore.SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Unlike ReleaseRefCountedLogSource, there is no null check, and _Es, not _Ptr, is passed as
    /// the SharedPtrBase.
    /// </summary>
    internal static unsafe void ReleaseLogSourceWithRefs(SelsaRen.EngineCore.LogSource* _Ptr, std.LogSourceOwner* _Es, std._Ref_count_base* _Refptr)
    {
        EnableSharedFromThis((std.SharedPtrBase*)_Es, _Ptr, _Refptr);
    }

    /// <summary>
    /// Stores the handle pointer in the holder's first slot and returns the holder.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes83* StoreCaInAli(std.NativeBlock8Bytes83* holder, std.StringHandle* _Arg)
    {
        *(std.StringHandle**)holder = _Arg;
        return holder;
    }

    /// <summary>
    /// Reinterprets the allocator as TreeNodeAllocatorB so both allocator types share the one
    /// ConstructPairInNode path.
    /// </summary>
    internal static unsafe void ConstructPairInPlace(std.TreeNodeAllocator* allocator, std.StringKeyPair* _Ptr, std.piecewise_construct_t* tag, std.SizedBlock8_061* keyArgs, std.ExactArgsHolder* valueArgs)
    {
        ConstructPairInNode((std.TreeNodeAllocatorB*)allocator, _Ptr, tag, keyArgs, valueArgs);
    }

    internal static unsafe std.StringKeyPair* PassThroughPwB(std.StringKeyPair* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Guarded construction like ConstructGuardedSourceProps, except that it calls
    /// MoveConstructSourceProperties. On a throw, the finally block deletes the storage at _Ptr.
    /// </summary>
    internal static unsafe void ConstructGuardedSpTg(std.SourcePropsAllocator* allocator, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                MoveConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Same ClearIterator reset as ClearNodeLink, for a NativeBlock8Bytes31 link.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes31* ClearPvLink(std.NativeBlock8Bytes31* link)
    {
        ClearIterator((std.NativeBlock8Bytes60*)link);
        return link;
    }

    /// <summary>
    /// Fixed node-count limit; MaxXsNodeCount, MaxZvCount and MaxZvCountB return the same value.
    /// </summary>
    internal static unsafe ulong MaxPyNodeCount(std.StringKeyTree* tree)
    {
        return 153722867280912930ul;
    }

    internal static unsafe ulong MaxXsNodeCount(std.TreeNodeAllocator* allocator, std.NilTag tag)
    {
        return 153722867280912930ul;
    }

    internal static unsafe std.TreeNodeAllocator* CastTdToXsB(std.NativeBlock16Bytes1* source)
    {
        return (std.TreeNodeAllocator*)source;
    }

    internal static unsafe std.TreeNodeAllocator* CastWgToXsB(std.Block16Slot024* source)
    {
        return (std.TreeNodeAllocator*)source;
    }

    internal static unsafe ulong MaxZvCount(std.TreeNodeAllocatorB* _Al)
    {
        return 153722867280912930ul;
    }

    internal static unsafe ulong MaxZvCountB(std.TreeNodeAllocatorB* allocator)
    {
        return 153722867280912930ul;
    }

    /// <summary>
    /// Copies the uint at source into *_Ptr only when _Ptr is non-null; a null destination leaves
    /// source unread.
    /// </summary>
    internal static unsafe void CopyUintValue(std.ValuePointer* allocator, uint* _Ptr, uint* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe void CopyUintValueB(std.ValuePointer* allocator, uint* _Ptr, uint* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Forwards straight to ConstructPairInNode; ConstructPairInPlace reaches the same call after a
    /// cast.
    /// </summary>
    internal static unsafe void ConstructPairInPlaceZv(std.TreeNodeAllocatorB* _Al, std.StringKeyPair* _Ptr, std.piecewise_construct_t* tag, std.SizedBlock8_061* keyArgs, std.ExactArgsHolder* valueArgs)
    {
        ConstructPairInNode(_Al, _Ptr, tag, keyArgs, valueArgs);
    }

    internal static unsafe std.StringKeyTreeNode* PassThroughNodeWithPw(std.StringKeyTree* tree, std.StringKeyTreeNode* _Node, std.StringKeyPair* unused)
    {
        return _Node;
    }

    internal static unsafe SelsaRen.EngineCore.SourceProperties* PassThroughSpC(SelsaRen.EngineCore.SourceProperties* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Guarded move-construction, the same as ConstructGuardedSpTg, for SourcePropsAllocatorB.
    /// </summary>
    internal static unsafe void ConstructGuardedSpXtD(std.SourcePropsAllocatorB* _Al, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                MoveConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Null-guarded uint copy; CopyUintAclB, CopyUintAclC and CopyUintAclD do the same.
    /// </summary>
    internal static unsafe void CopyUintAcl(std.AllocatorRef* _Al, uint* _Ptr, uint* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe void CopyUintAclB(std.AllocatorRef* _Al, uint* _Ptr, uint* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Guarded move-construction, the same as ConstructGuardedSpXtD.
    /// </summary>
    internal static unsafe void ConstructGuardedSpXtE(std.SourcePropsAllocatorB* allocator, SelsaRen.EngineCore.SourceProperties* _Ptr, SelsaRen.EngineCore.SourceProperties* source)
    {
        SelsaRen.EngineCore.SourceProperties* original = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                MoveConstructSourceProperties(_Ptr, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)original, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Reinterprets both sets as AllocatorOwner and assigns through AssignAllocatorOwner, so the
    /// set's layout must begin with an AllocatorOwner.
    /// </summary>
    internal static unsafe std.UintSet* AssignPt(std.UintSet* target, std.UintSet* _Right)
    {
        AssignAllocatorOwner((std.AllocatorOwner*)target, (std.AllocatorOwner*)_Right);
        return target;
    }

    internal static unsafe void NoOpVsPair(std.NativeBlock16Bytes8* target, std.NativeBlock16Bytes8* _Right)
    {
    }

    internal static unsafe void CopyUintAclC(std.AllocatorRef* allocator, uint* _Ptr, uint* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    internal static unsafe void CopyUintAclD(std.AllocatorRef* allocator, uint* _Ptr, uint* source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Builds the pair from the two argument tuples through ConstructPairFromTuples. The two
    /// default index-sequence values are passed with IndexSequenceB before IndexSequenceA; only
    /// their types carry meaning here.
    /// </summary>
    internal static unsafe std.StringKeyPair* ConstructPairPw(std.StringKeyPair* pair, std.piecewise_construct_t tag, std.SizedBlock8_061* _Val1, std.ExactArgsHolder* _Val2)
    {
        std.IndexSequenceA firstIndices = default(std.IndexSequenceA);
        std.IndexSequenceB secondIndices = default(std.IndexSequenceB);
        ConstructPairFromTuples(pair, _Val1, _Val2, secondIndices, firstIndices);
        return pair;
    }

    internal static unsafe std.UintSet* PassThroughPt(std.UintSet* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.AllocatorOwner* PassThroughNu(std.AllocatorOwner* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void NoOpVtPair(std.VectorBase* _Left, std.VectorBase* _Right)
    {
    }

    /// <summary>
    /// Exchanges the two node pointers through a temporary; the nodes themselves are not touched.
    /// </summary>
    internal static unsafe void SwapXlPointers(std.UintTreeNode** _Left, std.UintTreeNode** _Right)
    {
        std.UintTreeNode* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static unsafe void NoOpVtPairB(std.VectorBase* _Left, std.VectorBase* _Right)
    {
    }

    internal static unsafe void SwapXlPointersB(std.UintTreeNode** _Left, std.UintTreeNode** _Right)
    {
        std.UintTreeNode* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static unsafe std.VectorBase* PassThroughVt(std.VectorBase* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.UintTreeNode** PassThroughXlPtr(std.UintTreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.SizedBlock8_061* PassThroughAiv(std.SizedBlock8_061* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads back the handle pointer that StoreCaInTuple or StoreCaInTupleB stored in the tuple's
    /// first slot.
    /// </summary>
    internal static unsafe std.StringHandle* GetCaFromTuple(std.SizedBlock8_061* _Tuple)
    {
        return *(std.StringHandle**)_Tuple;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanCaB(std.StringHandle* _Left, std.StringHandle* _Right)
    {
        return CompareStrings(_Left, _Right) < 0;
    }

    /// <summary>
    /// Same key ordering as LessThanCa; equal strings give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessThanCaC(std.StringKeyCompare* comparer, std.StringHandle* _Left, std.StringHandle* _Right)
    {
        return CompareStrings(_Left, _Right) < 0;
    }

    internal static unsafe std.LogSourceSharedPtr* PassThroughNk(std.LogSourceSharedPtr* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ulong* PassThroughUlong(ulong* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchanges the two 64-bit values through a temporary.
    /// </summary>
    internal static unsafe void SwapUlongs(ulong* _Left, ulong* _Right)
    {
        ulong temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>
    /// Returns 0 when cchDest lies in 1..cchMax and the error code otherwise. With cchMax 260, a
    /// cchDest of 0 or 261 fails and 100 passes. The buffer pointer itself is not inspected.
    /// </summary>
    internal static unsafe int ValidateStringBuffer(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int result = 0;
        if (cchDest == 0ul || cchDest > cchMax)
        {
            // E_INVALIDARG
            result = -2147024809;
        }
        return result;
    }

    /// <summary>
    /// Wraps the native blob in a stream through BlobBinaryStream.CreateFromCoreBlob, builds a
    /// SqlXml over that stream and hands it to WriteSqlXml.
    /// </summary>
    internal static unsafe void WriteXmlBlob(std.XmlOutputStream* stream, std.NativeBlob* xmlBlob)
    {
        SqlXml xml = new SqlXml((Stream)SelsaRen.Log.BlobBinaryStream.CreateFromCoreBlob(xmlBlob));
        WriteSqlXml(stream, xml);
    }

    /// <summary>
    /// Reads the reader pointer held in the holder's first field.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.NativeTableDataReader* GetTableReaderA(std.TableReaderSharedPtr* holder)
    {
        return *(SelsaRen.EngineCore.NativeTableDataReader**)holder;
    }

    internal static unsafe SelsaRen.EngineCore.NativeTableDataReader* GetTableReaderB(std.TableReaderHolder* holder)
    {
        return *(SelsaRen.EngineCore.NativeTableDataReader**)holder;
    }

    /// <summary>
    /// Wraps the row pointer in a new managed RawLogRecord.
    /// </summary>
    internal static unsafe SelsaRen.Common.RawLogRecord WrapBha(std.RowSharedPtr* ptr)
    {
        return new SelsaRen.Common.RawLogRecord(ptr);
    }

    /// <summary>
    /// Exchanges two reader pointers through a temporary; the readers themselves are unchanged.
    /// </summary>
    internal static unsafe void SwapTableReaders(SelsaRen.EngineCore.NativeTableDataReader** _Left, SelsaRen.EngineCore.NativeTableDataReader** _Right)
    {
        SelsaRen.EngineCore.NativeTableDataReader* temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    internal static unsafe SelsaRen.EngineCore.NativeTableDataReader** PassThroughTableReaderPtr(SelsaRen.EngineCore.NativeTableDataReader** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Disposes the reader and, when bit 0 of flags is set, frees it with an 80-byte sized delete.
    /// Flags 1 disposes and frees, while flags 0 only disposes. The returned address may already be
    /// freed.
    /// </summary>
    internal static unsafe void* ReleaseTableReaderIfOwned(SelsaRen.EngineCore.NativeTableDataReader* reader, uint flags)
    {
        DisposeTableReader(reader);
        if ((flags & 1u) != 0u)
        {
            delete((void*)reader, 80ul);
        }
        return (void*)reader;
    }

    /// <summary>
    /// Same range check as ValidateStringBuffer: 0 for cchDest in 1..cchMax, the error code
    /// otherwise.
    /// </summary>
    internal static unsafe int ValidateStringBufferB(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int result = 0;
        if (cchDest == 0ul || cchDest > cchMax)
        {
            // E_INVALIDARG
            result = -2147024809;
        }
        return result;
    }

    /// <summary>
    /// Same range check again, with identical results for identical arguments.
    /// </summary>
    internal static unsafe int ValidateStringBufferC(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int result = 0;
        if (cchDest == 0ul || cchDest > cchMax)
        {
            // E_INVALIDARG
            result = -2147024809;
        }
        return result;
    }

    /// <summary>
    /// Iterators are compared by the raw 64-bit address they hold.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualCry(std.NativeBlock8Bytes119* iterator, std.NativeBlock8Bytes119* _Right)
    {
        return *(long*)iterator != *(long*)_Right;
    }

    /// <summary>
    /// Moves the iterator forward one 184-byte stride. From a start address s, three calls leave it
    /// at s + 552.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes128* AdvanceCrz(std.NativeBlock8Bytes128* iterator)
    {
        *(long*)iterator = *(long*)iterator + 184L;
        return iterator;
    }

    /// <summary>
    /// Reads the iterator's current address as a BackupDeviceInformation pointer.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.BackupDeviceInformation* GetBackupDeviceInfo(std.NativeBlock8Bytes128* iterator)
    {
        return *(SelsaRen.EngineCore.BackupDeviceInformation**)iterator;
    }

    internal static unsafe std.SizedBlock24_080* GetCsaA(std.SizedBlock16_045* holder)
    {
        return *(std.SizedBlock24_080**)holder;
    }

    internal static unsafe std.SizedBlock24_080* GetCsaB(std.SizedBlock16_045* holder)
    {
        return *(std.SizedBlock24_080**)holder;
    }

    /// <summary>
    /// Copies the address in the vector's first field into the iterator; AdvanceCrz then steps from
    /// there in 184-byte strides.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes128* AssignCrz(std.SizedBlock24_080* vector, std.NativeBlock8Bytes128* iterator)
    {
        *(long*)iterator = *(long*)vector;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualQa(std.NativeBlock8Bytes125* iterator, std.NativeBlock8Bytes125* _Right)
    {
        return *(long*)iterator != *(long*)_Right;
    }

    /// <summary>
    /// Moves the iterator forward one 32-byte stride. From s, two calls leave it at s + 64, where
    /// GetCaFromQb then reads a handle.
    /// </summary>
    internal static unsafe std.StringVectorIterator* AdvanceQb(std.StringVectorIterator* iterator)
    {
        *(long*)iterator = *(long*)iterator + 32L;
        return iterator;
    }

    internal static unsafe std.StringHandle* GetCaFromQb(std.StringVectorIterator* iterator)
    {
        return *(std.StringHandle**)iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqualCrs(std.NativeBlock8Bytes12* iterator, std.NativeBlock8Bytes12* _Right)
    {
        return *(long*)iterator != *(long*)_Right;
    }

    /// <summary>
    /// Reinterprets the iterator and hands it to ClearNativeBlock52 to reset in place.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes12* ClearCrs(std.NativeBlock8Bytes12* iterator)
    {
        ClearNativeBlock52((std.NativeBlock8Bytes52*)iterator);
        return iterator;
    }

    /// <summary>
    /// Unlike GetCaFromQb, this returns an address inside the node: the handle starts 32 bytes into
    /// the node the iterator points at.
    /// </summary>
    internal static unsafe std.StringHandle* GetCaFromCrs(std.NativeBlock8Bytes12* iterator)
    {
        return (std.StringHandle*)(*(byte**)iterator + 32);
    }

    /// <summary>
    /// Copies the holder's first 8 bytes into the iterator, so it starts at that address.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes12* AssignCrs(std.StringTreeHolder* holder, std.NativeBlock8Bytes12* iterator)
    {
        *(long*)iterator = *(long*)holder;
        return iterator;
    }

    internal static unsafe std.NativeBlock24I* GetCscA(std.SizedBlock16_049* holder)
    {
        return *(std.NativeBlock24I**)holder;
    }

    internal static unsafe std.NativeBlock24I* GetCscB(std.SizedBlock16_049* holder)
    {
        return *(std.NativeBlock24I**)holder;
    }

    /// <summary>
    /// Indexes the vector's element array in 40-byte records: _Pos 3 gives the first-field address
    /// plus 120. There is no bounds check against the vector's size.
    /// </summary>
    internal static unsafe std.RecordSlot* OffsetCsd(std.NativeBlock24I* vector, ulong _Pos)
    {
        return (std.RecordSlot*)(*(byte**)vector + _Pos * 40ul);
    }

    /// <summary>
    /// Reads the connection pointer held in the holder's first field.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.DatabaseConnection* GetDatabaseConnection(std.DatabaseConnectionHolder* holder)
    {
        return *(SelsaRen.EngineCore.DatabaseConnection**)holder;
    }

    internal static unsafe std.StringVectorHolder* GetSs(std.SizedBlock16_048* holder)
    {
        return *(std.StringVectorHolder**)holder;
    }

    /// <summary>
    /// Points the iterator at the address in the vector's first field; AdvanceQb steps from there
    /// in 32-byte strides.
    /// </summary>
    internal static unsafe std.StringVectorIterator* AssignQb(std.StringVectorHolder* vector, std.StringVectorIterator* iterator)
    {
        *(long*)iterator = *(long*)vector;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualCry(std.NativeBlock8Bytes119* iterator, std.NativeBlock8Bytes119* _Right)
    {
        return *(long*)iterator == *(long*)_Right;
    }

    /// <summary>
    /// Same 184-byte stride as AdvanceCrz, for the NativeBlock8Bytes119 iterator type.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes119* AdvanceCry(std.NativeBlock8Bytes119* iterator)
    {
        *(long*)iterator = *(long*)iterator + 184L;
        return iterator;
    }

    internal static unsafe SelsaRen.EngineCore.BackupDeviceInformation* GetBackupDeviceInfoB(std.NativeBlock8Bytes119* iterator)
    {
        return *(SelsaRen.EngineCore.BackupDeviceInformation**)iterator;
    }

    /// <summary>
    /// Stores _Parg as the iterator's address and returns the iterator; only that one pointer is
    /// written.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes128* StoreBackupDeviceInfo(std.NativeBlock8Bytes128* iterator, SelsaRen.EngineCore.BackupDeviceInformation* _Parg, std._Container_base0* _Pvector)
    {
        *(SelsaRen.EngineCore.BackupDeviceInformation**)iterator = _Parg;
        return iterator;
    }

    internal static unsafe SelsaRen.EngineCore.BackupDeviceInformation** CastCseToBdi(std.NativeBlock24Bytes96* source)
    {
        return (SelsaRen.EngineCore.BackupDeviceInformation**)source;
    }

    internal static unsafe SelsaRen.EngineCore.BackupDeviceInformation** CastCseToBdiB(std.NativeBlock24Bytes96* source)
    {
        return (SelsaRen.EngineCore.BackupDeviceInformation**)source;
    }

    /// <summary>
    /// Reinterprets the 24-byte block as the vector data at the same address.
    /// </summary>
    internal static unsafe std.BackupInfoVectorData* CastCseToCsf(std.NativeBlock24Bytes96* source)
    {
        return (std.BackupInfoVectorData*)source;
    }

    internal static unsafe std.SizedBlock24_080* GetCsaC(std.BackupInfoVectorHolder* holder)
    {
        return *(std.SizedBlock24_080**)holder;
    }

    /// <summary>
    /// Reinterprets the block's first field as a RecordSlot pointer, the same base OffsetCsd
    /// indexes from.
    /// </summary>
    internal static unsafe std.RecordSlot** CastCsiToCsd(std.NativeBlock24Bytes112* source)
    {
        return (std.RecordSlot**)source;
    }

    internal static unsafe std.RecordSlot** CastCsiToCsdB(std.NativeBlock24Bytes112* source)
    {
        return (std.RecordSlot**)source;
    }

    internal static unsafe std.NativeBlock24I* GetCscC(std.RecordVectorHolder* holder)
    {
        return *(std.NativeBlock24I**)holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualQa(std.NativeBlock8Bytes125* iterator, std.NativeBlock8Bytes125* _Right)
    {
        return *(long*)iterator == *(long*)_Right;
    }

    /// <summary>
    /// Same 32-byte stride as AdvanceQb, for the NativeBlock8Bytes125 iterator type.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes125* AdvanceQa(std.NativeBlock8Bytes125* iterator)
    {
        *(long*)iterator = *(long*)iterator + 32L;
        return iterator;
    }

    /// <summary>
    /// Reads the iterator's current address as a handle pointer.
    /// </summary>
    internal static unsafe std.StringHandle* GetCaFromQa(std.NativeBlock8Bytes125* iterator)
    {
        return *(std.StringHandle**)iterator;
    }
}
