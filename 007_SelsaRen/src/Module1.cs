internal partial class Module1
{
    /// <summary>
    /// Fills the wrapper's first eight bytes with a new GCHandle through AllocHandle and returns
    /// the same pointer, so the call can be chained. The handle starts with a null target.
    /// SetReaderInHandle has to run before GetReaderFromHandle can return a usable reader.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.ReaderWrapper* InitHandleSlot(SelsaRen.EngineCore.ReaderWrapper* self)
    {
        // The cast works only because the handle value sits at offset zero of the wrapper.
        // ReleaseWrapper and FreeWrapperHandle rely on the same layout when they free it.
        AllocHandle((RemoteReaderHandleSlot*)self);
        return self;
    }

    /// <summary>
    /// There are two levels of indirection. The first 64-bit field of the core reader holds a
    /// pointer to a handle slot, and that slot holds the GCHandle value. The managed reader is
    /// fetched from the handle and its OpenFile result comes back as a one-byte bool. If the
    /// handle's target was never set, the reader is null and the OpenFile call throws
    /// NullReferenceException.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool OpenRemoteReader(SelsaRen.EngineCore.CoreRemoteReader* self)
    {
        return GetReaderFromHandle((RemoteReaderHandleSlot*)(*(long*)(self))).OpenFile();
    }

    /// <summary>
    /// Rebuilds a GCHandle from the raw 64-bit value in the slot and casts its Target to
    /// RemoteReader. A null target passes through as null. A target of another type makes the cast
    /// throw InvalidCastException. After FreeHandle the slot holds zero, and reading Target from
    /// that zero handle throws InvalidOperationException.
    /// </summary>
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe global::SelsaRen.Engine.RemoteReader GetReaderFromHandle(RemoteReaderHandleSlot* self)
    {
        // AllocHandle stored the handle's IntPtr form as a long, so converting back through IntPtr
        // gives the same handle.
        nint address = new global::System.IntPtr(*(long*)(self));
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)(address);
        return (global::SelsaRen.Engine.RemoteReader)(handle.Target);
    }

    /// <summary>
    /// Changes the target of the handle already in the slot instead of allocating a new one. The
    /// slot value stays the same, and every holder of that handle value sees the new reader. The
    /// slot must already hold a live handle from AllocHandle.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe RemoteReaderHandleSlot* SetReaderInHandle(RemoteReaderHandleSlot* self, global::SelsaRen.Engine.RemoteReader t)
    {
        nint address = new global::System.IntPtr(*(long*)(self));
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)(address);
        handle.Target = t;
        return self;
    }

    /// <summary>
    /// Frees the GCHandle, so the runtime no longer keeps the reader alive through it, then writes
    /// zero into the slot. A second call would rebuild a zero handle, and GCHandle.Free on that
    /// throws InvalidOperationException, so each allocated handle is freed exactly once.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecurityCritical]
    internal static unsafe void FreeHandle(RemoteReaderHandleSlot* self)
    {
        nint address = new global::System.IntPtr(*(long*)(self));
        global::System.Runtime.InteropServices.GCHandle handle = (global::System.Runtime.InteropServices.GCHandle)(address);
        // Free has to come before the slot is cleared, because the handle value is read from the
        // slot.
        handle.Free();
        *(long*)(self) = 0L;
    }

    /// <summary>
    /// Allocates a GCHandle with a null target and stores its IntPtr form as a long in the slot's
    /// first eight bytes. Any value already in the slot is overwritten rather than freed. The call
    /// therefore belongs on a slot that holds no live handle, as InitHandleSlot uses it.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::System.Security.SecuritySafeCritical]
    internal static unsafe RemoteReaderHandleSlot* AllocHandle(RemoteReaderHandleSlot* self)
    {
        // The cast to object selects the Alloc(object) overload, which makes a normal handle. A
        // handle with a null target is valid and can be given a target later by SetReaderInHandle.
        global::System.IntPtr pointer = (global::System.IntPtr)(global::System.Runtime.InteropServices.GCHandle.Alloc((object)null));
        *(long*)(self) = (long)pointer.ToPointer();
        return self;
    }

    /// <summary>
    /// Reads the first 64-bit field and returns it as a wrapper pointer. No null check is done.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.ReaderWrapper* GetWrappedPointer(std.SizedBlock16_028* self)
    {
        return (SelsaRen.EngineCore.ReaderWrapper*)(*(long*)(self));
    }

    /// <summary>
    /// Does the same read as GetWrappedPointer, taking a different container type.
    /// </summary>
    internal static unsafe SelsaRen.EngineCore.ReaderWrapper* GetStoredPointer(std.dm* self)
    {
        return (SelsaRen.EngineCore.ReaderWrapper*)(*(long*)(self));
    }

    /// <summary>
    /// The arithmetic shift by 31 turns the first int into 0 or -1, and masking with 1 leaves just
    /// the sign bit. For example, -5 gives 1 (true) and 0 gives 0 (false).
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNegativeFlag(dl* self)
    {
        return (byte)((*(int*)(self) >> 31) & 1) != 0;
    }

    /// <summary>
    /// Returns true when rhx yields any non-zero value and false when it yields 0. The result is
    /// the opposite of a plain zero test on rhx.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEquivalent(dl* self, dl* v)
    {
        int value;

        if (rhx(self, v) == 0)
        {
            value = 0;
        }
        else
        {
            value = 1;
        }

        return (byte)(value) != 0;
    }

    /// <summary>
    /// Identity function that returns its argument unchanged.
    /// </summary>
    internal static unsafe std.SizedBlock16_028* PassThroughIterator(std.SizedBlock16_028* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two pointer slots through a temporary. Only the 64-bit slot contents move, and the
    /// wrappers they point to are not touched. Passing the same slot twice leaves it unchanged.
    /// </summary>
    internal static unsafe void SwapWrappers(SelsaRen.EngineCore.ReaderWrapper** _Left, SelsaRen.EngineCore.ReaderWrapper** _Right)
    {
        SelsaRen.EngineCore.ReaderWrapper* x = (SelsaRen.EngineCore.ReaderWrapper*)(*(long*)(_Left));
        *(long*)(_Left) = *(long*)(_Right);
        *(long*)(_Right) = (long)x;
    }

    internal static unsafe SelsaRen.EngineCore.ReaderWrapper** PassThroughWrapperSlot(SelsaRen.EngineCore.ReaderWrapper** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Always frees the handle first. The wrapper's 8-byte storage is passed to delete only when
    /// bit 0 of flags is set. For example, flags 1 frees the handle and the storage, while flags 0
    /// frees only the handle. self is returned either way, and after a delete it must not be
    /// dereferenced.
    /// </summary>
    internal static unsafe void* ReleaseWrapper(SelsaRen.EngineCore.ReaderWrapper* self, uint flags)
    {
        FreeHandle((RemoteReaderHandleSlot*)self);

        if ((flags & 1u) != 0u)
        {
            delete(self, 8ul);
        }

        return self;
    }

    /// <summary>
    /// Frees only the handle. The wrapper's own storage stays with the caller, unlike
    /// ReleaseWrapper with bit 0 set.
    /// </summary>
    internal static unsafe void FreeWrapperHandle(SelsaRen.EngineCore.ReaderWrapper* self)
    {
        FreeHandle((RemoteReaderHandleSlot*)self);
    }

    /// <summary>
    /// Empty body, so an assignment routed through here changes nothing.
    /// </summary>
    internal static unsafe void NoOpAssign(void* target, void* source)
    {
    }

    /// <summary>
    /// Returns null for every type_info it is given.
    /// </summary>
    internal static unsafe void* GetRefCountTypeInfo(std._Ref_count_base* self, type_info* typeInfo)
    {
        return null;
    }

    /// <summary>
    /// Identity function for a reference-count slot.
    /// </summary>
    internal static unsafe std._Ref_count_base** PassThroughRefCount(std._Ref_count_base** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same slot swap as SwapWrappers: the 64-bit values are exchanged and the pointees are
    /// untouched.
    /// </summary>
    internal static unsafe void SwapRefCounts(std._Ref_count_base** _Left, std._Ref_count_base** _Right)
    {
        std._Ref_count_base* x = (std._Ref_count_base*)(*(long*)(_Left));
        *(long*)(_Left) = *(long*)(_Right);
        *(long*)(_Right) = (long)x;
    }

    /// <summary>
    /// Nothing is thrown here. The object is reinterpreted as a NativeException pointer and passed
    /// to ReleaseNativeException.
    /// </summary>
    internal static unsafe void ThrowGenericWinError(SelsaRen.Common.GenericWinErrorException* self)
    {
        ReleaseNativeException((SelsaRen.Common.NativeException*)self);
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.CharTraitsRef* PassThroughAllocator(std.CharTraitsRef* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies nothing from other and returns self.
    /// </summary>
    internal static unsafe std.StringBuffer* AssignAllocatorHeader(std.StringBuffer* self, std.CharTraitsRef* other)
    {
        return self;
    }

    /// <summary>
    /// Ignores _Al and returns self.
    /// </summary>
    internal static unsafe std.CharTraitsRef* PassThroughAllocatorPair(std.CharTraitsRef* self, std.CharTraitsRef* _Al)
    {
        return self;
    }

    /// <summary>
    /// Returns _Right and ignores both self and the tag.
    /// </summary>
    internal static unsafe std.StringBuffer* SelectSecondHeader(std.StringBuffer* self, std.StringBuffer* _Right, std.NilTag tag)
    {
        return _Right;
    }

    /// <summary>
    /// Ignores other and returns self.
    /// </summary>
    internal static unsafe std.LocaleHandle* PassThroughNode(std.LocaleHandle* self, std.LocaleHandle* other)
    {
        return self;
    }

    /// <summary>
    /// Empty body: neither end of the range is touched.
    /// </summary>
    internal static unsafe void ReleaseNodeRange(std.LocaleHandle* _Left, std.LocaleHandle* _Right, std.ConstructTag2 tag)
    {
    }

    internal static unsafe void ReleaseNodeRange(std.LocaleHandle* _Left, std.LocaleHandle* _Right)
    {
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal static unsafe void NoOpNodeRelease(std.ke* self, std.LocaleHandle* _Al)
    {
    }

    /// <summary>
    /// Compares the stored 64-bit addresses, not the data they point to.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEqualPointers(std.RefCounter* self, std.RefCounter* _Right)
    {
        return (byte)(((long)(*(long*)(self)) == *(long*)(_Right)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Raw difference of two stored addresses in bytes, not divided by any element size. For 1-byte
    /// elements it equals the element count, for example 0x1010 - 0x1000 = 16.
    /// </summary>
    internal static unsafe long PointerDifference(std.bl* self, std.RefCounter* _Right)
    {
        return *(long*)(self) - *(long*)(_Right);
    }

    /// <summary>
    /// Reads the stored address as a byte pointer without checking it.
    /// </summary>
    internal static unsafe sbyte* GetPointerValue(std.RefCounter* self)
    {
        return (sbyte*)(*(long*)(self));
    }

    internal static unsafe sbyte* GetPointerValueAlt(std.bl* self)
    {
        return (sbyte*)(*(long*)(self));
    }

    /// <summary>
    /// Empty body: the stored pointer is left as it was.
    /// </summary>
    internal static unsafe void NoOpPointerAssign(std.RefCounter* self, std.RefCounter* other)
    {
    }

    /// <summary>
    /// Same byte-difference arithmetic as the std.bl overload above.
    /// </summary>
    internal static unsafe long PointerDifference(std.RefCounter* self, std.RefCounter* _Right)
    {
        return *(long*)(self) - *(long*)(_Right);
    }

    internal static unsafe void NoOpIteratorInit(std._Iterator_base0* self, void* container)
    {
    }

    /// <summary>
    /// Stores _Parg and ignores _Pstring, so the container argument has no effect.
    /// </summary>
    internal static unsafe std.RefCounter* SetPointerValue(std.RefCounter* self, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(long*)(self) = (long)_Parg;
        return self;
    }

    /// <summary>
    /// Same store as the RefCounter overload.
    /// </summary>
    internal static unsafe std.bl* SetPointerValue(std.bl* self, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(long*)(self) = (long)_Parg;
        return self;
    }

    internal static unsafe sbyte* PassThroughCharPointer(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte* PassThroughCharPointerAlt(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe sbyte* PassThroughNodeChar(std.LocaleHandle* self, sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The identity check makes x = x return at once, without calling rsg or ron, so x is left
    /// unchanged. Otherwise rsg runs on self before ron receives both self and _Right, and this
    /// order must be kept.
    /// </summary>
    internal static unsafe std.NumberHandle* MoveAssignContainer(std.NumberHandle* self, std.NumberHandle* _Right)
    {
        if (self != _Right)
        {
            rsg(self, true, 0uL);
            ron(self, _Right);
        }

        return self;
    }

    /// <summary>
    /// Assignment operator that copies nothing and returns self.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.CharTraitsRef* AssignAllocatorOperator(std.CharTraitsRef* self, std.CharTraitsRef* other)
    {
        return self;
    }

    internal static unsafe std.StringBuffer* PassThroughHeaderPair(std.StringBuffer* self, std.StringBuffer* _Right)
    {
        return self;
    }

    /// <summary>
    /// Identity function for a buffer header.
    /// </summary>
    internal static unsafe std.StringBuffer* PassThroughHeader(std.StringBuffer* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.StringBuffer* PassThroughHeaderAlt(std.StringBuffer* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.jt._Bxty* PassThroughBlock(std.jt._Bxty* self)
    {
        return self;
    }

    internal static unsafe void NoOpBlockRelease(std.jt._Bxty* self)
    {
    }

    internal static unsafe void NoOpBlockDestroy(std.jt* self)
    {
    }

    internal static unsafe void NoOpBlockAlloc(std.Block32Slot036* self)
    {
    }

    internal static unsafe void NoOpBlockPointer(std.StringBufferHandle* self)
    {
    }

    /// <summary>
    /// _N counts chars, and each C# char is two bytes, so the byte count passed to memmove is _N *
    /// 2. For example, 5 chars become 10 bytes. memmove allows the ranges to overlap, and its
    /// result, the destination, is returned.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        return (char*)(memmove(_S1, _S2, _N * 2ul));
    }

    /// <summary>
    /// A zero count returns _First1 without calling memmove. Otherwise this does the same
    /// 2-byte-per-char move as wmemmove.
    /// </summary>
    internal static unsafe char* CopyChars(char* _First1, char* _First2, ulong _Count)
    {
        char* result;

        if (_Count == 0uL)
        {
            result = _First1;
        }
        else
        {
            result = (char*)(memmove(_First1, _First2, _Count * 2ul));
        }

        return result;
    }

    /// <summary>
    /// Reinterprets the same address as another type; no data is converted or copied.
    /// </summary>
    internal static unsafe std.jt* CastToBlock(std.Block32Slot036* self)
    {
        return (std.jt*)(self);
    }

    internal static unsafe std.jt* CastToBlockFromHp(std.StringBufferHandle* self)
    {
        return (std.jt*)(self);
    }

    /// <summary>
    /// 9223372036854775807 is long.MaxValue, the limit reported for every CharTraitsRef.
    /// </summary>
    internal static unsafe ulong MaxSize(std.CharTraitsRef* self)
    {
        return 9223372036854775807uL;
    }

    internal static unsafe ulong MaxSize2(std.CharTraitsRef* _Al)
    {
        return 9223372036854775807uL;
    }

    /// <summary>
    /// Returns the same long.MaxValue limit as the CharTraitsRef overloads.
    /// </summary>
    internal static unsafe ulong MaxSize(std.StringBuffer* self, std.NilTag tag)
    {
        return 9223372036854775807uL;
    }

    internal static unsafe std.StringBuffer* CastToHeader(std.Block32Slot036* self)
    {
        return (std.StringBuffer*)(self);
    }

    internal static unsafe std.StringBuffer* CastToHeaderFromHp(std.StringBufferHandle* self)
    {
        return (std.StringBuffer*)(self);
    }

    /// <summary>
    /// Returns one less than long.MaxValue, unlike the other MaxSize overloads.
    /// </summary>
    internal static unsafe ulong MaxSizeMinusOne(std.StringHandle* self)
    {
        return 9223372036854775806uL;
    }

    /// <summary>
    /// Passes the count with element size 2 to rrp. Memory from here is returned through
    /// DeallocateChars, which hands rsc the same count and size 2.
    /// </summary>
    internal static unsafe char* AllocateChars(std.CharTraitsRef* self, ulong _Count)
    {
        return (char*)(rrp(_Count, 2ul, true));
    }

    internal static unsafe char* AllocateChars(std.StringBuffer* self, ulong _Count)
    {
        return (char*)(rrp(_Count, 2ul, true));
    }

    /// <summary>
    /// *_Newptr is copied into *_Ptr only when _Ptr is non-null, and _Newptr is read only in that
    /// case. A null destination makes the call a no-op.
    /// </summary>
    internal static unsafe void CopyPointerIfPresent(std.CharTraitsRef* self, char** _Ptr, char** _Newptr)
    {
        if (_Ptr != (char**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    internal static unsafe void CopyPointerIfPresent2(std.CharTraitsRef* _Al, char** _Ptr, char** _Newptr)
    {
        if (_Ptr != (char**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    internal static unsafe char** PassThroughCharPointerSlot(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same guarded copy as the CharTraitsRef overload, for a StringBuffer.
    /// </summary>
    internal static unsafe void CopyPointerIfPresent(std.StringBuffer* self, char** _Ptr, char** _Newptr)
    {
        if (_Ptr != (char**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    /// <summary>
    /// Empty body: the slot is left as it was.
    /// </summary>
    internal static unsafe void NoOpPointerSlot(std.CharTraitsRef* self, char** _Ptr)
    {
    }

    internal static unsafe void NoOpPointerSlot2(std.CharTraitsRef* _Al, char** _Ptr)
    {
    }

    internal static unsafe void NoOpPointerSlot(std.StringBuffer* self, char** _Ptr)
    {
    }

    /// <summary>
    /// Identity function for a char-pointer slot.
    /// </summary>
    internal static unsafe char** PassThroughCharSlot(char** _Val)
    {
        return _Val;
    }

    internal static unsafe std.jt._Bxty* CastToBxty(std.StringBufferHandle* self)
    {
        return (std.jt._Bxty*)(self);
    }

    /// <summary>
    /// Uses the same element size 2 as AllocateChars, so the count must be the one that allocation
    /// used.
    /// </summary>
    internal static unsafe void DeallocateChars(std.CharTraitsRef* self, char* _Ptr, ulong _Count)
    {
        rsc(_Ptr, _Count, 2ul);
    }

    internal static unsafe void DeallocateChars(std.StringBuffer* self, char* _Ptr, ulong _Count)
    {
        rsc(_Ptr, _Count, 2ul);
    }

    /// <summary>
    /// Reinterpreting cast; the same address is returned.
    /// </summary>
    internal static unsafe std.StringBuffer* CastToHeaderAlt(std.Block32Slot036* self)
    {
        return (std.StringBuffer*)(self);
    }

    internal static unsafe std.StringBuffer* CastToHeaderAlt(std.StringBufferHandle* self)
    {
        return (std.StringBuffer*)(self);
    }

    internal static unsafe std.jt* CastToBlockAlt(std.Block32Slot036* self)
    {
        return (std.jt*)(self);
    }

    internal static unsafe std.jt* CastToBlockAlt(std.StringBufferHandle* self)
    {
        return (std.jt*)(self);
    }

    /// <summary>
    /// Copies a single 16-bit code unit.
    /// </summary>
    internal static unsafe void CopyChar(char* _Left, char* _Right)
    {
        *(ushort*)(_Left) = *(ushort*)(_Right);
    }

    internal static unsafe char* PassThroughChar(char* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Returns true for any pair, so any two such allocators compare equal.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AlwaysEqual(std.ByteAllocator* left, std.ByteAllocator* right)
    {
        return true;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AlwaysEqual(std.LocaleHandle* _Left, std.LocaleHandle* _Right)
    {
        return true;
    }

    /// <summary>
    /// Returns false for any pair, the opposite of the LocaleHandle overload of AlwaysEqual.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NeverEqual(std.LocaleHandle* _Left, std.LocaleHandle* _Right)
    {
        return false;
    }

    /// <summary>
    /// Stores the bit pattern unchanged. For example, 0xFFFFFFFF is written as the int -1.
    /// </summary>
    internal static unsafe void StoreCounter(uint* _Counter, uint _Value)
    {
        *(int*)(_Counter) = (int)(_Value);
    }

    /// <summary>
    /// Identity function for a container pointer.
    /// </summary>
    internal static unsafe std.NumberHandle* PassThroughContainer(std.NumberHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.LocaleHandle* PassThroughNodeAlt(std.LocaleHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies nothing from other and returns self.
    /// </summary>
    internal static unsafe std.LocaleHandle* AssignNodePair(std.LocaleHandle* self, std.LocaleHandle* other)
    {
        return self;
    }

    internal static unsafe std.LocaleHandle* PassThroughNodeSlot(std.LocaleHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ByteAllocator* PassThroughByteAllocator(std.ByteAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies nothing from other and returns self.
    /// </summary>
    internal static unsafe std.LocaleHandle* AssignNodeFromByteAllocator(std.LocaleHandle* self, std.ByteAllocator* other)
    {
        return self;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ByteAllocator* AssignByteAllocatorOperator(std.ByteAllocator* self, std.ByteAllocator* other)
    {
        return self;
    }

    internal static unsafe std.ByteAllocator* PassThroughByteAllocatorPair(std.ByteAllocator* self, std.ByteAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Returns _Right and ignores both self and the tag.
    /// </summary>
    internal static unsafe std.LocaleHandle* SelectSecondNode(std.LocaleHandle* self, std.LocaleHandle* _Right, std.NilTag tag)
    {
        return _Right;
    }

    /// <summary>
    /// Builds a new flag set from bits of _Mode, and bits other than 1, 2, 4 and 8 are ignored. Bit
    /// 1 clear gives a base of 4, bit 1 set gives 0. Bit 2 clear adds 2, bit 8 adds 8 and bit 4
    /// adds 16. Traces: 0 gives 6, 1 gives 2, 2 gives 4, 3 gives 0, and 9 gives 10.
    /// </summary>
    internal static unsafe int ComputeOpenMode(std.lf* self, int _Mode)
    {
        int flags = 0;
        int baseFlags;

        if ((_Mode & 1) != 0)
        {
            baseFlags = flags;
        }
        else
        {
            baseFlags = 4;
        }

        // flags is still 0 here, so it matters only as the base chosen when bit 1 of _Mode is set.
        flags = baseFlags;

        if ((_Mode & 2) == 0)
        {
            flags |= 2;
        }

        if ((_Mode & 8) != 0)
        {
            flags |= 8;
        }

        if ((_Mode & 4) != 0)
        {
            flags |= 16;
        }

        return flags;
    }

    /// <summary>
    /// Compares a single signed byte from each pointer.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreCharsEqual(sbyte* _Left, sbyte* _Right)
    {
        return (byte)((*_Left == *_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// The -1 value, the same one EndOfFileValue returns, maps to 0, and every other value passes
    /// through. For example, 65 stays 65 and -1 becomes 0.
    /// </summary>
    internal static unsafe int GetMetaOrZero(int* _Meta)
    {
        int meta = *_Meta;
        int value;

        if (meta == -1)
        {
            value = 0;
        }
        else
        {
            value = meta;
        }

        return value;
    }

    /// <summary>
    /// Keeps only the low 8 bits. For example, 300 becomes 44 and -1 stays -1.
    /// </summary>
    internal static unsafe sbyte GetMetaAsSByte(int* _Meta)
    {
        return (sbyte)(*_Meta);
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreIntsEqual(int* _Left, int* _Right)
    {
        return (byte)((*_Left == *_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Going through byte gives a result from 0 to 255, so a byte never reads as EndOfFileValue's
    /// -1. For example, sbyte -1 becomes 255.
    /// </summary>
    internal static unsafe int GetCharCode(sbyte* _Ch)
    {
        return (byte)(*_Ch);
    }

    /// <summary>
    /// The -1 here is the value GetMetaOrZero maps to 0.
    /// </summary>
    internal static int EndOfFileValue()
    {
        return -1;
    }

    internal static unsafe std.ByteAllocator* PassThroughByteAllocatorAlt(std.ByteAllocator* self)
    {
        return self;
    }

    internal static unsafe std.LocaleHandle* PassThroughNodeAlt2(std.LocaleHandle* self)
    {
        return self;
    }

    /// <summary>
    /// Returns self unchanged.
    /// </summary>
    internal static unsafe std.jx._Bxty* PassThroughBxty(std.jx._Bxty* self)
    {
        return self;
    }

    internal static unsafe void NoOpBxtyRelease(std.jx._Bxty* self)
    {
    }

    internal static unsafe void NoOpBlockDestroyAlt(std.jx* self)
    {
    }

    internal static unsafe void NoOpMcRelease(std.mc* self)
    {
    }

    internal static unsafe void NoOpKeRelease(std.ke* self)
    {
    }

    /// <summary>
    /// Byte version of CopyChars. A zero count returns _First1 without a memmove call, and
    /// otherwise _Count bytes are moved.
    /// </summary>
    internal static unsafe sbyte* CopyBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        sbyte* result;

        if (_Count == 0uL)
        {
            result = _First1;
        }
        else
        {
            result = (sbyte*)(memmove(_First1, _First2, _Count));
        }

        return result;
    }

    /// <summary>
    /// Reinterpreting cast; the address is unchanged.
    /// </summary>
    internal static unsafe std.jx* CastToJx(std.mc* self)
    {
        return (std.jx*)(self);
    }

    internal static unsafe std.jx* CastToJxFromKe(std.ke* self)
    {
        return (std.jx*)(self);
    }

    /// <summary>
    /// Converting -1 to ulong gives 18446744073709551615, which is ulong.MaxValue.
    /// </summary>
    internal static unsafe ulong MaxCount(std.ByteAllocator* self)
    {
        return unchecked((ulong)(-1L));
    }

    internal static unsafe ulong MaxCount2(std.ByteAllocator* _Al)
    {
        return unchecked((ulong)(-1L));
    }

    internal static unsafe ulong MaxCount(std.LocaleHandle* self, std.NilTag tag)
    {
        return unchecked((ulong)(-1L));
    }

    internal static unsafe std.LocaleHandle* CastToNode(std.mc* self)
    {
        return (std.LocaleHandle*)(self);
    }

    internal static unsafe std.LocaleHandle* CastToNodeFromKe(std.ke* self)
    {
        return (std.LocaleHandle*)(self);
    }

    /// <summary>
    /// 18446744073709551614 is one less than the limit MaxCount reports.
    /// </summary>
    internal static unsafe ulong MaxCountMinusTwo(std.NumberHandle* self)
    {
        return 18446744073709551614uL;
    }

    /// <summary>
    /// Element size 1, paired with DeallocateBytes, which hands rsc the same size.
    /// </summary>
    internal static unsafe sbyte* AllocateBytes(std.ByteAllocator* self, ulong _Count)
    {
        return (sbyte*)(rrp(_Count, 1ul, true));
    }

    internal static unsafe sbyte* AllocateBytes(std.LocaleHandle* self, ulong _Count)
    {
        return (sbyte*)(rrp(_Count, 1ul, true));
    }

    /// <summary>
    /// Allocates nothing. It returns _Where and ignores _Size, so the caller supplies the storage.
    /// </summary>
    internal static unsafe void* PlacementNew(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Copies only when _Ptr is non-null, and _Newptr is read only then.
    /// </summary>
    internal static unsafe void CopyBytePointer(std.ByteAllocator* self, sbyte** _Ptr, sbyte** _Newptr)
    {
        if (_Ptr != (sbyte**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    internal static unsafe void CopyBytePointer2(std.ByteAllocator* _Al, sbyte** _Ptr, sbyte** _Newptr)
    {
        if (_Ptr != (sbyte**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    internal static unsafe sbyte** PassThroughBytePointerSlot(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyBytePointer(std.LocaleHandle* self, sbyte** _Ptr, sbyte** _Newptr)
    {
        if (_Ptr != (sbyte**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal static unsafe void NoOpBytePointerSlot(std.ByteAllocator* self, sbyte** _Ptr)
    {
    }

    internal static unsafe void NoOpBytePointerSlot2(std.ByteAllocator* _Al, sbyte** _Ptr)
    {
    }

    internal static unsafe void NoOpBytePointerSlot(std.LocaleHandle* self, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte** PassThroughByteSlot(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe std.jx._Bxty* CastToBxtyFromKe(std.ke* self)
    {
        return (std.jx._Bxty*)(self);
    }

    /// <summary>
    /// Element size 1, matching AllocateBytes. The count must be the one that allocation used.
    /// </summary>
    internal static unsafe void DeallocateBytes(std.ByteAllocator* self, sbyte* _Ptr, ulong _Count)
    {
        rsc(_Ptr, _Count, 1ul);
    }

    internal static unsafe void DeallocateBytes(std.LocaleHandle* self, sbyte* _Ptr, ulong _Count)
    {
        rsc(_Ptr, _Count, 1ul);
    }

    internal static unsafe std.LocaleHandle* CastToNodeAlt(std.mc* self)
    {
        return (std.LocaleHandle*)(self);
    }

    internal static unsafe std.LocaleHandle* CastToNodeAlt(std.ke* self)
    {
        return (std.LocaleHandle*)(self);
    }

    internal static unsafe std.jx* CastToJxAlt(std.mc* self)
    {
        return (std.jx*)(self);
    }

    internal static unsafe std.jx* CastToJxAlt(std.ke* self)
    {
        return (std.jx*)(self);
    }

    /// <summary>
    /// Copies a single byte.
    /// </summary>
    internal static unsafe void CopyByte(sbyte* _Left, sbyte* _Right)
    {
        *(sbyte*)(_Left) = *(sbyte*)(_Right);
    }

    internal static unsafe sbyte* PassThroughByte(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// self is not used; this only forwards to the static managed LogStatistics.
    /// </summary>
    internal static unsafe void LogDotNetStatistics(global::SelsaRen.EngineCore.DotNetStatisticsMonitor* self)
    {
        global::SelsaRen.Engine.DotNetStatisticsMonitor.LogStatistics();
    }

    /// <summary>
    /// Empty body: nothing is cleared.
    /// </summary>
    internal static unsafe void ClearPageHistoryId(global::SelsaRen.EngineCore.PageHistoryId* self)
    {
    }

    /// <summary>
    /// Both streams are reinterpreted as Offset pointers and passed to rss. self is returned so
    /// assignments can chain.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::SelsaRen.Common.Win.MappedFile.Stream* AssignStreamOffset(global::SelsaRen.Common.Win.MappedFile.Stream* self, global::SelsaRen.Common.Win.MappedFile.Stream* rhs)
    {
        rss((global::SelsaRen.Common.Win.MappedFile.Offset*)(self), (global::SelsaRen.Common.Win.MappedFile.Offset*)(rhs));
        return self;
    }

    /// <summary>
    /// Raises the exception with no arguments: the count is 0 and the argument array is null. The
    /// code and flags are passed through unchanged.
    /// </summary>
    internal static unsafe void RaiseSehException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }

    /// <summary>
    /// Writes hr into the object's first int and returns self for chaining.
    /// </summary>
    internal static unsafe global::ATL.CAtlException* SetCAtlHResult(global::ATL.CAtlException* self, int hr)
    {
        *(int*)(self) = hr;
        return self;
    }

    internal static unsafe void PrepareCriticalSection(global::ATL.CComCriticalSection* self)
    {
    }

    /// <summary>
    /// Returns 0 when InitCriticalSectionSpin reports success with a non-zero result. On failure
    /// the last Win32 error becomes an HRESULT: values that are 0 or negative as an int pass
    /// through as they are. Positive values keep their low 16 bits and are combined with
    /// 0x80070000, so error 5 becomes 0x80070005.
    /// </summary>
    internal static unsafe int TryEnterCriticalSection(global::ATL.CComCriticalSection* self)
    {
        uint lastError;

        int result = 0;

        if (InitCriticalSectionSpin((_RTL_CRITICAL_SECTION*)(self), 0u, 0u) == 0)
        {
            lastError = GetLastError();
            uint hresult;

            if (unchecked((int)(lastError)) <= 0)
            {
                hresult = lastError;
            }
            else
            {
                // 2147942400 is 0x80070000. The mask drops the high 16 bits before they are
                // combined.
                hresult = (lastError & 65535u) | 2147942400u;
            }

            result = unchecked((int)(hresult));
        }

        return result;
    }

    /// <summary>
    /// Returns 0 regardless of the outcome, since DeleteCriticalSection returns nothing.
    /// </summary>
    internal static unsafe int DeleteCriticalSectionResult(global::ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)(self));
        return 0;
    }

    /// <summary>
    /// A null BSTR gives null. Otherwise SysStringByteLen measures the byte length and
    /// SysAllocStringByteLen copies exactly that many bytes, so embedded null characters survive.
    /// The caller owns the new BSTR and releases it with SysFreeString.
    /// </summary>
    internal static unsafe char* CopyBstr(global::ATL.CComBSTR* self)
    {
        ulong bstr = unchecked((ulong)(*(long*)(self)));

        if ((byte)((bstr == 0uL) ? 1 : 0) != 0)
        {
            return null;
        }

        return SysAllocStringByteLen((sbyte*)(*(long*)(self)), SysStringByteLen((char*)(bstr)));
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsBstrNull(global::ATL.CComBSTR* self)
    {
        return (byte)((*(long*)(self) == 0L) ? 1 : 0) != 0;
    }

    /// <summary>
    /// self is the destination and pSrc the source. VariantCopy's HRESULT is returned unchanged.
    /// </summary>
    internal static unsafe int CopyVariant(global::ATL.CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)(self), pSrc);
    }

    /// <summary>
    /// Reads the source value, zeroes the source, then stores the value in self. Whatever self held
    /// before is overwritten, not closed. Assigning a handle to itself keeps it intact: the value
    /// is read first, the shared slot is zeroed, then the value is written back.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe global::ATL.CHandle* MoveHandleAssign(global::ATL.CHandle* self, global::ATL.CHandle* h)
    {
        void* pointer = (void*)(*(long*)(h));
        *(long*)(h) = 0L;
        *(long*)(self) = (long)pointer;
        return self;
    }

    /// <summary>
    /// Overwrites the stored value; any previous value is not closed.
    /// </summary>
    internal static unsafe void SetHandleValue(global::ATL.CHandle* self, void* h)
    {
        *(long*)(self) = (long)h;
    }

    /// <summary>
    /// The caller takes ownership of the returned value, and the slot is zeroed so it no longer
    /// refers to it.
    /// </summary>
    internal static unsafe void* DetachHandle(global::ATL.CHandle* self)
    {
        void* pointer = (void*)(*(long*)(self));
        *(long*)(self) = 0L;
        return pointer;
    }

    /// <summary>
    /// Reads the first 64-bit field as a BackupSet pointer without a check.
    /// </summary>
    internal static unsafe global::SelsaRen.EngineCore.BackupSet* GetBackupSetPointer(std.mx* self)
    {
        return (global::SelsaRen.EngineCore.BackupSet*)(*(long*)(self));
    }

    internal static unsafe global::SelsaRen.EngineCore.BackupSet* GetBackupSetFromUd(std.ud* self)
    {
        return (global::SelsaRen.EngineCore.BackupSet*)(*(long*)(self));
    }

    /// <summary>
    /// Reads the first 64-bit field as a DatabaseConnection pointer.
    /// </summary>
    internal static unsafe global::SelsaRen.EngineCore.DatabaseConnection* GetConnectionPointer(std.nj* self)
    {
        return (global::SelsaRen.EngineCore.DatabaseConnection*)(*(long*)(self));
    }

    /// <summary>
    /// Hands rsc the pointer in the first field as one element of 32 bytes, the node size
    /// AllocateNodes uses.
    /// </summary>
    internal static unsafe void DeallocateNodes(std.NativeBlock16Bytes8* self)
    {
        rsc((void*)(*(long*)(self)), 1ul, 32ul);
    }

    internal static unsafe global::SelsaRen.EngineCore.DatabaseConnection* GetConnectionFromVr(std.vr* self)
    {
        return (global::SelsaRen.EngineCore.DatabaseConnection*)(*(long*)(self));
    }

    /// <summary>
    /// Returns the address of the first field itself, not its contents.
    /// </summary>
    internal static unsafe std.UintTreeNode** GetNodeHeadSlot(std.NativeBlock16Bytes8* self)
    {
        return (std.UintTreeNode**)(self);
    }

    internal static unsafe std.ValuePointer* CastToNodeContainer(std.NativeBlock16Bytes8* self)
    {
        return (std.ValuePointer*)(self);
    }

    internal static unsafe std.ValuePointer* CastToNodeContainerAlt(std.NativeBlock16Bytes8* self)
    {
        return (std.ValuePointer*)(self);
    }

    internal static unsafe std.VectorBase* CastToVt(std.NativeBlock16Bytes8* self)
    {
        return (std.VectorBase*)(self);
    }

    /// <summary>
    /// Releases one 32-byte node, the same size AllocateNodes and AllocateNodeArray use.
    /// </summary>
    internal static unsafe void DeallocateNodeAt(std.NativeBlock16Bytes8* self, std.UintTreeNode* _Pnode)
    {
        rsc(_Pnode, 1ul, 32ul);
    }

    /// <summary>
    /// Copies the 8-byte position from self into target and returns target.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes23* CopyIteratorValue(std.AllocatorOwner* self, std.NativeBlock8Bytes23* target)
    {
        *(long*)(target) = *(long*)(self);
        return target;
    }

    internal static unsafe std.Block16Slot027* CastToZn(std.Block16Slot058* self)
    {
        return (std.Block16Slot027*)(self);
    }

    internal static unsafe std.Block16Slot027* CastToZnAlt(std.Block16Slot058* self)
    {
        return (std.Block16Slot027*)(self);
    }

    internal static unsafe std.VectorBase* CastToVtFromZm(std.Block16Slot058* self)
    {
        return (std.VectorBase*)(self);
    }

    internal static unsafe std.ValuePointer* CastToNodeContainerFromZn(std.Block16Slot027* self)
    {
        return (std.ValuePointer*)(self);
    }

    internal static unsafe std.ValuePointer* CastToNodeContainerFromZnAlt(std.Block16Slot027* self)
    {
        return (std.ValuePointer*)(self);
    }

    /// <summary>
    /// The negation of IsEqualIterator: true when the two stored addresses differ.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualIterator(std.NativeBlock8Bytes23* self, std.NativeBlock8Bytes23* _Right)
    {
        return (byte)((byte)(((*(long*)(self) == *(long*)(_Right)) ? 1 : 0) == 0 ? 1 : 0)) != 0;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualIterator(std.NativeBlock8Bytes23* self, std.NativeBlock8Bytes23* _Right)
    {
        return (byte)((*(long*)(self) == *(long*)(_Right)) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores _Pnode. _Plist is ignored.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes23* InitIteratorFromNode(std.NativeBlock8Bytes23* self, std.UintTreeNode* _Pnode, std.NativeBlock16Bytes78* _Plist)
    {
        *(long*)(self) = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Frees _Count elements of 32 bytes each. The count must match the one passed to
    /// AllocateNodes.
    /// </summary>
    internal static unsafe void DeallocateNodeBlock(std.ValuePointer* self, std.UintTreeNode* _Ptr, ulong _Count)
    {
        rsc(_Ptr, _Count, 32ul);
    }

    internal static unsafe std.NativeBlock16Bytes78* CastToNodeList2(std.NativeBlock16Bytes8* self)
    {
        return (std.NativeBlock16Bytes78*)(self);
    }

    /// <summary>
    /// Overwrites the first field with rzq's result, computed from the same object.
    /// </summary>
    internal static unsafe void ResetNodeHead(std.NativeBlock16Bytes8* self)
    {
        *(long*)(self) = (long)rzq(self);
    }

    /// <summary>
    /// The node's address is reinterpreted as the address of its first 8-byte field, at offset 0.
    /// </summary>
    internal static unsafe std.UintTreeNode** NodePointerAddress(std.UintTreeNode* _Pnode)
    {
        return (std.UintTreeNode**)(_Pnode);
    }

    /// <summary>
    /// Reads the node address from self and returns the address at offset 8 of that node.
    /// </summary>
    internal static unsafe std.UintTreeNode** GetNodeLeftLink(std.AllocatorOwner* self)
    {
        return (std.UintTreeNode**)(*(long*)(self) + 8);
    }

    /// <summary>
    /// Returns the address at offset 16 of the node whose address self holds. With 32-byte nodes,
    /// offsets 0, 8 and 16 fill the first 24 bytes.
    /// </summary>
    internal static unsafe std.UintTreeNode** GetNodeRightLink(std.AllocatorOwner* self)
    {
        return (std.UintTreeNode**)(*(long*)(self) + 16);
    }

    /// <summary>
    /// Returns the node address itself as a link address, the field at offset 0.
    /// </summary>
    internal static unsafe std.UintTreeNode** GetNodeParentLink(std.AllocatorOwner* self)
    {
        return (std.UintTreeNode**)(*(long*)(self));
    }

    internal static unsafe std.UintTreeNode* ReadNodePointer(std.NativeBlock8Bytes63* self)
    {
        return (std.UintTreeNode*)(*(long*)(self));
    }

    /// <summary>
    /// Stores _Pnode. _Plist is ignored, as in InitIteratorFromNode.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes63* InitNodeFromPointer(std.NativeBlock8Bytes63* self, std.UintTreeNode* _Pnode, std.NativeBlock16Bytes78* _Plist)
    {
        *(long*)(self) = (long)_Pnode;
        return self;
    }

    internal static unsafe std.NativeBlock16Bytes78* CastZnToList(std.Block16Slot027* self)
    {
        return (std.NativeBlock16Bytes78*)(self);
    }

    /// <summary>
    /// Passes the same address, viewed as a NativeBlock8Bytes63, to rzy and returns self.
    /// </summary>
    internal static unsafe std.NativeBlock8Bytes23* ResetIterator(std.NativeBlock8Bytes23* self)
    {
        rzy((std.NativeBlock8Bytes63*)(self));
        return self;
    }

    internal static unsafe std.UintTreeNode** NodePointerAddressAlt(std.UintTreeNode* _Pnode)
    {
        return (std.UintTreeNode**)(_Pnode);
    }

    internal static unsafe void DeallocateNodeArray(std.AllocatorRef* self, std.UintTreeNode* _Ptr, ulong _Count)
    {
        rsc(_Ptr, _Count, 32ul);
    }

    internal static unsafe std.UintTreeNode** GetNodeHeadSlotAlt(std.NativeBlock16Bytes8* self)
    {
        return (std.UintTreeNode**)(self);
    }

    /// <summary>
    /// Element size 32 is the node size shared by every deallocation helper in this class.
    /// </summary>
    internal static unsafe std.UintTreeNode* AllocateNodes(std.ValuePointer* self, ulong _Count)
    {
        return (std.UintTreeNode*)(rrp(_Count, 32ul, true));
    }

    internal static unsafe std.NativeBlock16Bytes78* CastToNodeList(std.NativeBlock16Bytes8* self)
    {
        return (std.NativeBlock16Bytes78*)(self);
    }

    internal static unsafe std.NativeBlock16Bytes78* CastToNodeList(std.Block16Slot027* self)
    {
        return (std.NativeBlock16Bytes78*)(self);
    }

    /// <summary>
    /// Same 32-byte element size as AllocateNodes, paired with DeallocateNodeArray.
    /// </summary>
    internal static unsafe std.UintTreeNode* AllocateNodeArray(std.AllocatorRef* self, ulong _Count)
    {
        return (std.UintTreeNode*)(rrp(_Count, 32ul, true));
    }

    /// <summary>
    /// Each ApplyCategoryName overload ignores pszCategoryName and returns self unchanged, so
    /// passing a name has no effect.
    /// </summary>
    internal static unsafe global::ATL.aet* ApplyCategoryName(global::ATL.aet* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.aev* ApplyCategoryName(global::ATL.aev* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.aex* ApplyCategoryName(global::ATL.aex* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.aez* ApplyCategoryName(global::ATL.aez* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afb* ApplyCategoryName(global::ATL.afb* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afd* ApplyCategoryName(global::ATL.afd* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.aff* ApplyCategoryName(global::ATL.aff* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afh* ApplyCategoryName(global::ATL.afh* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afj* ApplyCategoryName(global::ATL.afj* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afl* ApplyCategoryName(global::ATL.afl* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afn* ApplyCategoryName(global::ATL.afn* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afp* ApplyCategoryName(global::ATL.afp* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afr* ApplyCategoryName(global::ATL.afr* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.aft* ApplyCategoryName(global::ATL.aft* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afv* ApplyCategoryName(global::ATL.afv* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afx* ApplyCategoryName(global::ATL.afx* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.afz* ApplyCategoryName(global::ATL.afz* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.agb* ApplyCategoryName(global::ATL.agb* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.agd* ApplyCategoryName(global::ATL.agd* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.agf* ApplyCategoryName(global::ATL.agf* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.agh* ApplyCategoryName(global::ATL.agh* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.agj* ApplyCategoryName(global::ATL.agj* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe global::ATL.agl* ApplyCategoryName(global::ATL.agl* self, char* pszCategoryName)
    {
        return self;
    }

    /// <summary>
    /// Passes the same pointer on to rwg.
    /// </summary>
    internal static unsafe void ReleaseRl(global::ATL.rl* self)
    {
        rwg((global::ATL.rl*)(self));
    }

    internal static unsafe std.UintTreeNode** PassThroughNodeSlot(std.UintTreeNode** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal static unsafe void NoOpNodeSlot(std.ValuePointer* self, std.UintTreeNode** _Ptr)
    {
    }

    internal static unsafe uint* PassThroughCounter(uint* _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpCounter(std.ValuePointer* self, uint* _Ptr)
    {
    }

    /// <summary>
    /// Copies only when _Ptr is non-null, and _Newptr is read only then.
    /// </summary>
    internal static unsafe void CopyNodePointerIfPresent(std.ValuePointer* self, std.UintTreeNode** _Ptr, std.UintTreeNode** _Newptr)
    {
        if (_Ptr != (std.UintTreeNode**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    /// <summary>
    /// The Initializer's storage must have been set up by InitInitializerCriticalSection and be
    /// owned by no thread when this runs.
    /// </summary>
    internal static unsafe void DeleteInitializerCriticalSection(global::Loki.wb.Initializer* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)(self));
    }

    /// <summary>
    /// Sets up the critical section in place and returns self. It must be paired with
    /// DeleteInitializerCriticalSection.
    /// </summary>
    internal static unsafe global::Loki.wb.Initializer* InitInitializerCriticalSection(global::Loki.wb.Initializer* self)
    {
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)(self));
        return self;
    }

    internal static unsafe void NoOpAllocNodeSlot(std.AllocatorRef* _Al, std.UintTreeNode** _Ptr)
    {
    }

    internal static unsafe void NoOpAllocCounter(std.AllocatorRef* _Al, uint* _Ptr)
    {
    }

    internal static unsafe std.UintTreeNode** PassThroughNodeSlotAlt(std.UintTreeNode** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same guarded copy as the ValuePointer overload.
    /// </summary>
    internal static unsafe void CopyNodePointerIfPresent(std.AllocatorRef* _Al, std.UintTreeNode** _Ptr, std.UintTreeNode** _Newptr)
    {
        if (_Ptr != (std.UintTreeNode**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    /// <summary>
    /// Assignment operator that copies nothing and returns self.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.xt* AssignTreeOperator(std.xt* self, std.xt* other)
    {
        return self;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.zl* AssignListIteratorOperator(std.zl* self, std.zl* other)
    {
        return self;
    }

    /// <summary>
    /// Assignment operator that copies nothing and returns self.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.zp* AssignPairOperator(std.zp* self, std.zp* other)
    {
        return self;
    }

    internal static unsafe std._One_then_variadic_args_t* PassThroughVariadicTag(std._One_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Both tags are ignored. The call reduces to sfa on self viewed as a NativeBlock16Bytes8, with
    /// the same value pointer.
    /// </summary>
    internal static unsafe std.UintTreeNode* GetNodeFromIteratorCopy(std.AllocatorOwner* self, uint* _Val, std.AllocatorOwner._Copy_tag copyTag, std.ConstructTag2 tag)
    {
        return sfa((std.NativeBlock16Bytes8*)(self), _Val);
    }

    internal static unsafe void NoOpAllocNodeSlotAlt(std.AllocatorRef* self, std.UintTreeNode** _Ptr)
    {
    }

    internal static unsafe void NoOpAllocCounterAlt(std.AllocatorRef* self, uint* _Ptr)
    {
    }

    /// <summary>
    /// Copies only when _Ptr is non-null.
    /// </summary>
    internal static unsafe void CopyNodePointerIfPresent2(std.AllocatorRef* self, std.UintTreeNode** _Ptr, std.UintTreeNode** _Newptr)
    {
        if (_Ptr != (std.UintTreeNode**)(0))
        {
            *(long*)(_Ptr) = *(long*)(_Newptr);
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.IntTreeNodeAllocatorB* AssignIntTreeNodeAllocatorBOperator(std.IntTreeNodeAllocatorB* self, std.IntTreeNodeAllocatorB* other)
    {
        return self;
    }

    /// <summary>
    /// Returns _Right and ignores self and the tag.
    /// </summary>
    internal static unsafe std.ValuePointer* SelectSecondNodeContainer(std.ValuePointer* self, std.ValuePointer* _Right, std.NilTag tag)
    {
        return _Right;
    }

    internal static unsafe std.AllocatorRef* PassThroughAllocNode(std.AllocatorRef* self, std.AllocatorRef* _Right)
    {
        return self;
    }

    /// <summary>
    /// Copies nothing from other and returns self.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.AllocatorRef* AssignAllocNodeOperator(std.AllocatorRef* self, std.AllocatorRef* other)
    {
        return self;
    }
}
