/*
 * Answers fixed questions about database field types: whether a value can be null (every
 * nullability predicate here returns false), which DatabaseFieldType tag a traits type carries,
 * and how many bytes a value takes and how it must be aligned. Around these sit thin pointer
 * helpers that treat native layouts as raw memory: holders whose first 8 bytes are a pointer,
 * variants whose first int is a discriminator, and optional storage whose first byte is an engaged
 * flag. The process-wide collationManager static follows a fixed lifecycle: GetCollationManager
 * creates it on first use, and DisposeCollationManager tears it down, frees it and clears the
 * pointer. Most other methods either forward to a helper or return their argument unchanged, so
 * callers can reach them through a uniform set of entry points.
 */
using SelsaRen.EngineCore;
using SelsaRen.EngineCore.detail;

internal static unsafe partial class Module1 {
        /// <summary>
        /// FloatFieldTypeTraits always reports a non-nullable 8-byte, 8-aligned float column type;
        /// the four functions for it must agree, since a caller sizing a row slot reads them together.
        /// </summary>
        internal static unsafe bool IsNullableFloatTraits(FloatFieldTypeTraits* traits)
        {
            // The traits pointer is never dereferenced, so null is accepted here and in every
            // other traits function in this file; the answer depends only on the pointer's static
            // type.
            return false;
        }

        /// <summary>
        /// The tag is a compile-time constant per traits type, so two traits objects of the same
        /// type always report the same DatabaseFieldType.
        /// </summary>
        internal static unsafe DatabaseFieldType GetFieldTypeFloatTraits(FloatFieldTypeTraits* traits)
        {
            return DatabaseFieldType.Float;
        }

        internal static unsafe ulong GetSizeFloatTraits(FloatFieldTypeTraits* traits)
        {
            return 8;
        }

        internal static unsafe ulong GetAlignFloatTraits(FloatFieldTypeTraits* traits)
        {
            return 8;
        }

        internal static unsafe bool IsNullableDecimalTraits(DecimalFieldTypeTraits* traits)
        {
            return false;
        }

        /// <summary>
        /// Decimal traits report only nullability and the Decimal tag; like the other tag
        /// functions, the argument is ignored.
        /// </summary>
        internal static unsafe DatabaseFieldType GetFieldTypeDecimalTraits(DecimalFieldTypeTraits* traits)
        {
            return DatabaseFieldType.Decimal;
        }

        internal static unsafe bool IsNullableDateTimeOffsetTraits(DateTimeOffsetFieldTypeTraits* traits)
        {
            return false;
        }

        /// <summary>
        /// Returns the DateTimeOffset tag with no dependency on the instance, mirroring the other
        /// tag functions.
        /// </summary>
        internal static unsafe DatabaseFieldType GetFieldTypeDateTimeOffsetTraits(DateTimeOffsetFieldTypeTraits* traits)
        {
            return DatabaseFieldType.DateTimeOffset;
        }

        internal static unsafe bool IsNullableDateTime2Traits(DateTime2FieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeDateTime2Traits(DateTime2FieldTypeTraits* traits)
        {
            return DatabaseFieldType.DateTime2;
        }

        internal static unsafe bool IsNullableDateTimeTraits(DateTimeFieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeDateTimeTraits(DateTimeFieldTypeTraits* traits)
        {
            return DatabaseFieldType.DateTime;
        }

        /// <summary>
        /// DateTime values report the same 8-byte size and 8-byte alignment as the Float and BigInt
        /// traits, and as GetDateTimeSize and GetDateTimeAlign for raw DateTime pointers.
        /// </summary>
        internal static unsafe ulong GetSizeDateTimeTraits(DateTimeFieldTypeTraits* traits)
        {
            return 8;
        }

        internal static unsafe ulong GetAlignDateTimeTraits(DateTimeFieldTypeTraits* traits)
        {
            return 8;
        }

        internal static unsafe bool IsNullableDateTraits(DateFieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeDateTraits(DateFieldTypeTraits* traits)
        {
            return DatabaseFieldType.Date;
        }

        /// <summary>
        /// Date traits report size 3, matching GetDateSize for a raw Date pointer.
        /// </summary>
        internal static unsafe ulong GetSizeDateTraits(DateFieldTypeTraits* traits)
        {
            return 3;
        }

        /// <summary>
        /// Alignment reports the same value as the size, 3, matching GetDateAlign.
        /// </summary>
        internal static unsafe ulong GetAlignDateTraits(DateFieldTypeTraits* traits)
        {
            return 3;
        }

        internal static unsafe bool IsNullableCharTraits(CharFieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeCharTraits(CharFieldTypeTraits* traits)
        {
            return DatabaseFieldType.Char;
        }

        internal static unsafe bool IsNullableBitTraits(BitFieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeBitTraits(BitFieldTypeTraits* traits)
        {
            return DatabaseFieldType.Bit;
        }

        /// <summary>
        /// Bit values take one byte with byte alignment, matching GetBoolSize and GetBoolAlign.
        /// </summary>
        internal static unsafe ulong GetSizeBitTraits(BitFieldTypeTraits* traits)
        {
            return 1;
        }

        internal static unsafe ulong GetAlignBitTraits(BitFieldTypeTraits* traits)
        {
            return 1;
        }

        internal static unsafe bool IsNullableBinaryTraits(BinaryFieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeBinaryTraits(BinaryFieldTypeTraits* traits)
        {
            return DatabaseFieldType.Binary;
        }

        internal static unsafe bool IsNullableBigIntTraits(BigIntFieldTypeTraits* traits)
        {
            return false;
        }

        internal static unsafe DatabaseFieldType GetFieldTypeBigIntTraits(BigIntFieldTypeTraits* traits)
        {
            return DatabaseFieldType.BigInt;
        }

        /// <summary>
        /// BigInt traits use 8 bytes, the same as GetLongSize and GetInt64Size.
        /// </summary>
        internal static unsafe ulong GetSizeBigIntTraits(BigIntFieldTypeTraits* traits)
        {
            return 8;
        }

        internal static unsafe ulong GetAlignBigIntTraits(BigIntFieldTypeTraits* traits)
        {
            return 8;
        }

        /// <summary>
        /// Creates the shared manager on first call by running InitializeCollationManager, which is
        /// expected to set collationManager; later calls return the cached pointer until
        /// DisposeCollationManager clears it.
        /// </summary>
        internal static unsafe CollationManager* GetCollationManager()
        {
            if (collationManager == null)
            {
                InitializeCollationManager();
            }
            return collationManager;
        }

        /// <summary>
        /// Reads the first 8 bytes of the holder as the Collation pointer, so the stored pointer
        /// must sit at offset 0; the B variant performs the identical read.
        /// </summary>
        internal static unsafe Collation* GetCollationPointerA(std.CollationHolder* holder)
        {
            return (Collation*)*(long*)holder;
        }

        internal static unsafe Collation* GetCollationPointerB(std.CollationHolder* holder)
        {
            return (Collation*)*(long*)holder;
        }

        /// <summary>
        /// Reads the first 8 bytes of the column holder as a Column pointer; a null stored pointer
        /// comes back as null without any check.
        /// </summary>
        internal static unsafe Column* GetColumnPointerA(std.ColumnHolder* holder)
        {
            return (Column*)*(long*)holder;
        }

        internal static unsafe Column* GetColumnPointerB(std.ColumnHolder* holder)
        {
            return (Column*)*(long*)holder;
        }

        /// <summary>
        /// Reinterprets the value reference as the variant it wraps and asks for its text pointer,
        /// giving the same result as GetTextPointerFromBoostA on that address.
        /// </summary>
        internal static unsafe textptr* GetTextPointerA(SqlValueRefA* value)
        {
            return GetTextPtrFromVariantA((boost.BoostOpaque45*)value);
        }

        /// <summary>
        /// Treats the value reference as the same variant layout that GetTextPointerA uses, but
        /// extracts the XmlData alternative.
        /// </summary>
        internal static unsafe XmlData* GetXmlDataA(SqlValueRefA* value)
        {
            return GetXmlDataFromVariant((boost.BoostOpaque45*)value);
        }

        /// <summary>
        /// A ControlBlock is reinterpreted as the variant layout used by GetTextPtrFromVariantB, so
        /// its memory must start with that variant.
        /// </summary>
        internal static unsafe textptr* GetTextPointerB(ControlBlock* block)
        {
            return GetTextPtrFromVariantB((boost.BoostOpaque43*)block);
        }

        /// <summary>
        /// The C value reference shares one variant layout with GetStringPointerA; which
        /// alternative is read depends only on the helper called.
        /// </summary>
        internal static unsafe textptr* GetTextPointerC(SqlValueRefC* value)
        {
            return GetTextPtrFromVariantC((boost.BoostOpaque47*)value);
        }

        internal static unsafe std.StringHandle* GetStringPointerA(SqlValueRefC* value)
        {
            // Returns the string alternative from the same variant that GetTextPointerC reads for
            // text.
            return GetStringFromVariant((boost.BoostOpaque47*)value);
        }

        internal static unsafe textptr* GetTextPointerD(SqlValueRefD* value)
        {
            // The D value reference maps to the variant layout whose index is read by
            // GetBoostIndexB.
            return GetTextPtrFromVariantD((boost.BoostOpaque46*)value);
        }

        internal static unsafe std.NumberHandle* GetStringPointerB(SqlValueRefD* value)
        {
            // Despite the name, this returns the number-handle alternative of the D variant, which
            // can be compared with AreStringPointersEqual.
            return GetNumberFromVariant((boost.BoostOpaque46*)value);
        }

        /// <summary>
        /// The wrapped int is taken from the first 4 bytes, so DetailInt32Value must keep its value
        /// at offset 0; AreInt32Equal relies on the same layout.
        /// </summary>
        internal static unsafe int ReadInt32Value(DetailInt32Value* value)
        {
            return *(int*)value;
        }

        /// <summary>
        /// Reads the first 8 bytes as a signed long; GetInt64Size reports that same width.
        /// </summary>
        internal static unsafe long ReadInt64Value(DetailInt64Value* value)
        {
            return *(long*)value;
        }

        /// <summary>
        /// The shared pointer's first 8 bytes hold the FieldFactory address, which is returned
        /// without touching any reference count.
        /// </summary>
        internal static unsafe SelsaRen.Log.FieldFactory* GetFieldFactoryA(std.FieldFactorySharedPtr* block)
        {
            return (SelsaRen.Log.FieldFactory*)*(long*)block;
        }

        /// <summary>
        /// Uses the same offset-0 pointer read as the collation holders, applied to a CollationRef.
        /// </summary>
        internal static unsafe Collation* GetCollationPointerC(std.CollationRef* holder)
        {
            return (Collation*)*(long*)holder;
        }

        internal static unsafe CollationManager* CreateCollationManager()
        {
            // Reserves 160 bytes on a 16-byte boundary for the manager; on allocation failure the
            // method returns null instead of throwing, so callers must check the result.
            void* _Ptr = null;
            _Ptr = _aligned_malloc(160, 16);
            if (_Ptr == null)
            {
                return null;
            }

            CollationManager* pCollationManager = (CollationManager*)_Ptr;
            // The flag stays false until the in-place construction returns, which lets the finally
            // block tell whether construction threw.
            bool flag = false;
            CollationManager* result;
            try
            {
                // Builds the manager inside the block just allocated; the returned pointer is what
                // callers keep.
                result = CreateCollationManager((CollationManager*)_Ptr);
                flag = true;
            }
            finally
            {
                // Runs only when construction threw, handing the half-built block back so the
                // exception leaves no allocation behind.
                if (!flag)
                {
                    delete(pCollationManager, _Ptr);
                }
            }
            return result;
        }

        /// <summary>
        /// Like GetFieldFactoryA, this reads a pointer stored at offset 0, here of a
        /// FieldFactoryHolder.
        /// </summary>
        internal static unsafe SelsaRen.Log.FieldFactory* GetFieldFactoryB(std.FieldFactoryHolder* holder)
        {
            return (SelsaRen.Log.FieldFactory*)*(long*)holder;
        }

        /// <summary>
        /// Does nothing with the handle, so calling it any number of times has no effect.
        /// </summary>
        internal static unsafe void ReleaseBoostHandleA(boost.BoostOpaque10* handle) { }

        /// <summary>
        /// Tear-down order matters: the manager is disposed before its memory is freed, and only
        /// then is the static cleared so GetCollationManager sees null.
        /// </summary>
        internal static unsafe void DisposeCollationManager()
        {
            CollationManager* ptr = collationManager;
            DisposeCollationManager(ptr);
            _aligned_free(ptr);
            collationManager = null;
            // Records that tear-down has happened; this method itself does not read the flag.
            collationManagerDestroyed = true;
        }

        internal static unsafe void ReleaseBoostHandleB(boost.BoostOpaque09* handle) { }

        /// <summary>
        /// Stores the address of the operand in the first 8 bytes of the target and returns the
        /// target, so the visitor refers to the operand rather than copying it; the operand must
        /// outlive the visitor.
        /// </summary>
        internal static unsafe boost.detail.variant.ValueVisitorA* SetBoostValueRefA(boost.detail.variant.ValueVisitorA* target, boost.BoostOpaque43* lhs)
        {
            *(long*)target = (long)lhs;
            return target;
        }

        /// <summary>
        /// Same pointer store as SetBoostValueRefA for the C-layout variant.
        /// </summary>
        internal static unsafe boost.detail.variant.ValueVisitorB* SetBoostValueRefB(boost.detail.variant.ValueVisitorB* target, boost.BoostOpaque47* lhs)
        {
            *(long*)target = (long)lhs;
            return target;
        }

        internal static unsafe boost.detail.variant.ValueVisitorC* SetBoostValueRefC(boost.detail.variant.ValueVisitorC* target, boost.BoostOpaque46* lhs)
        {
            *(long*)target = (long)lhs;
            return target;
        }

        /// <summary>
        /// Pairs the visitor with the layout that GetTextPointerFromBoostA and GetXmlDataFromBoost
        /// read.
        /// </summary>
        internal static unsafe boost.detail.variant.ValueVisitorD* SetBoostValueRefD(boost.detail.variant.ValueVisitorD* target, boost.BoostOpaque45* lhs)
        {
            *(long*)target = (long)lhs;
            return target;
        }

        /// <summary>
        /// Disposes a manager given by the caller and frees it with the aligned allocator, matching
        /// CreateCollationManager's allocation; it leaves the collationManager static untouched.
        /// </summary>
        internal static unsafe void FreeCollationManager(CollationManager* p)
        {
            DisposeCollationManager(p);
            _aligned_free(p);
        }

        /// <summary>
        /// The discriminator is the first int of the variant. Non-negative values are returned as
        /// stored, and a negative value v maps to -1 - v: for example, -1 gives 0 and -3 gives 2,
        /// so both encodings yield the same index.
        /// </summary>
        internal static unsafe int GetBoostIndexA(boost.BoostOpaque45* variant)
        {
            int result = *(int*)variant;
            return result < 0 ? (-1 - result) : result;
        }

        /// <summary>
        /// Same index rule as GetBoostIndexA, applied to the D-layout variant.
        /// </summary>
        internal static unsafe int GetBoostIndexB(boost.BoostOpaque46* variant)
        {
            int result = *(int*)variant;
            return result < 0 ? (-1 - result) : result;
        }

        /// <summary>
        /// Same index rule again for the C-layout variant; IsBoostNegativeC tells the two encodings
        /// apart.
        /// </summary>
        internal static unsafe int GetBoostIndexC(boost.BoostOpaque47* variant)
        {
            int result = *(int*)variant;
            return result < 0 ? (-1 - result) : result;
        }

        /// <summary>
        /// Always disposes the manager; only when bit 0 of flags is set is the 160-byte block also
        /// released.
        /// </summary>
        internal static unsafe void* ReleaseCollationManager(CollationManager* manager, uint flags)
        {
            DisposeCollationManager(manager);
            if ((flags & 1u) != 0u)
            {
                delete(manager, 160uL);
            }
            // The same address is returned whether or not the block was released, so after a call
            // with bit 0 set the result must not be dereferenced.
            return manager;
        }

        /// <summary>
        /// True only for the negative discriminator encoding that GetBoostIndexA folds back into an
        /// index.
        /// </summary>
        internal static unsafe bool IsBoostNegativeA(boost.BoostOpaque45* variant)
        {
            return *(int*)variant < 0;
        }

        internal static unsafe bool IsBoostNegativeB(boost.BoostOpaque46* variant)
        {
            return *(int*)variant < 0;
        }

        internal static unsafe bool IsBoostNegativeC(boost.BoostOpaque47* variant)
        {
            return *(int*)variant < 0;
        }

        /// <summary>
        /// Exchanges the two bools through a temporary; passing the same pointer twice leaves the
        /// value unchanged.
        /// </summary>
        internal static unsafe void SwapBoolValues(bool* _Left, bool* _Right)
        {
            bool flag = *_Left;
            *_Left = *_Right;
            *_Right = flag;
        }

        /// <summary>
        /// Wraps the raw native field pointer in a FieldHandle; this method does not check for
        /// null.
        /// </summary>
        internal static unsafe SelsaRen.Common.FieldHandle WrapFieldFactoryA(std.NativeField* ptr)
        {
            return new SelsaRen.Common.FieldHandle(ptr);
        }

        /// <summary>
        /// Wraps a FieldFactory pointer, such as one returned by GetFieldFactoryA or
        /// GetFieldFactoryB, in a FieldFactoryHandle.
        /// </summary>
        internal static unsafe SelsaRen.Common.FieldFactoryHandle WrapFieldFactoryB(SelsaRen.Log.FieldFactory* ptr)
        {
            return new SelsaRen.Common.FieldFactoryHandle(ptr);
        }

        /// <summary>
        /// Forwards to ComputeValueRefLength, so the length depends on the value's contents rather
        /// than on a fixed width.
        /// </summary>
        internal static unsafe ulong GetValueRefLength(SqlValueRefA* t)
        {
            return ComputeValueRefLength(t);
        }

        internal static unsafe bool IsClrSqlTypeNullable(ClrSqlType* value)
        {
            return false;
        }

        /// <summary>
        /// Size of a CLR SQL type comes from GetClrSqlTypeSize, unlike the constant sizes around
        /// it.
        /// </summary>
        internal static unsafe ulong GetClrSqlTypeSize2(ClrSqlType* t)
        {
            return GetClrSqlTypeSize(t);
        }

        internal static unsafe ulong GetSqlValueRefSize(SqlValueRefD* t)
        {
            return ComputeSqlValueRefSize(t);
        }

        /// <summary>
        /// A ControlBlock's size is computed from the block itself through ComputeControlBlockSize.
        /// </summary>
        internal static unsafe ulong GetSqlValueRefSizeA(ControlBlock* t)
        {
            return ComputeControlBlockSize(t);
        }

        internal static unsafe bool IsUniqueIdentifierNullable(UniqueIdentifier* value)
        {
            return false;
        }

        /// <summary>
        /// Unique identifiers take 16 bytes and report 16-byte alignment.
        /// </summary>
        internal static unsafe ulong GetUniqueIdentifierSize(UniqueIdentifier* t)
        {
            return 16;
        }

        internal static unsafe ulong GetUniqueIdentifierAlign(UniqueIdentifier* value)
        {
            return 16;
        }

        internal static unsafe bool IsByteNullable(byte* value)
        {
            return false;
        }

        /// <summary>
        /// Raw bytes report size 1 and alignment 1, like bool.
        /// </summary>
        internal static unsafe ulong GetByteSize(byte* t)
        {
            return 1;
        }

        internal static unsafe ulong GetByteAlign(byte* value)
        {
            return 1;
        }

        internal static unsafe bool IsBinaryDataNullable(SelsaRen.Common.BinaryData* value)
        {
            return false;
        }

        internal static unsafe bool IsTimeNullable(Time* value)
        {
            return false;
        }

        internal static unsafe ulong GetTimeSize(Time* t)
        {
            // The size comes from the scale byte at offset 0 of the Time value.
            ulong result;
            byte scale = *(byte*)t;
            // Scales 0, 1 and 2 take 3 bytes.
            if (scale < 3)
            {
                result = 3;
            }
            else
            {
                // Scales 3 and 4 take 4 bytes, and 5 or above take 5; for example, scale 7 passes
                // both tests and gives 5.
                result = scale >= 5 ? 5uL : 4uL;
            }
            return result;
        }

        internal static unsafe bool IsSqlVariantNullable(SqlVariant* value)
        {
            return false;
        }

        /// <summary>
        /// SqlVariant size is computed per value by GetSqlVariantSize, since a variant's width
        /// depends on what it holds.
        /// </summary>
        internal static unsafe ulong GetSqlVariantSize2(SqlVariant* t)
        {
            return GetSqlVariantSize(t);
        }

        internal static unsafe bool IsInt32Nullable(DetailInt32Value* value)
        {
            return false;
        }

        internal static unsafe ulong GetInt32Size(DetailInt32Value* t)
        {
            return 4;
        }

        /// <summary>
        /// Compares the raw 4-byte values at offset 0; AreInt32EqualA performs the same comparison.
        /// </summary>
        internal static unsafe bool AreInt32Equal(DetailInt32Value* lhs, DetailInt32Value* rhs)
        {
            return *(int*)lhs == *(int*)rhs;
        }

        internal static unsafe bool IsInt16Nullable(short* value)
        {
            return false;
        }

        /// <summary>
        /// Int16 values report 2 bytes with 2-byte alignment.
        /// </summary>
        internal static unsafe ulong GetInt16Size(short* t)
        {
            return 2;
        }

        internal static unsafe ulong GetInt16Align(short* value)
        {
            return 2;
        }

        internal static unsafe bool IsSmallDateTimeNullable(SmallDateTime* value)
        {
            return false;
        }

        /// <summary>
        /// SmallDateTime values report 4 bytes with 4-byte alignment, matching the int and single
        /// entries.
        /// </summary>
        internal static unsafe ulong GetSmallDateTimeSize(SmallDateTime* t)
        {
            return 4;
        }

        internal static unsafe ulong GetSmallDateTimeAlign(SmallDateTime* value)
        {
            return 4;
        }

        internal static unsafe bool IsSingleNullable(float* value)
        {
            return false;
        }

        internal static unsafe ulong GetSingleSize(float* t)
        {
            return 4;
        }

        internal static unsafe ulong GetSingleAlign(float* value)
        {
            return 4;
        }

        /// <summary>
        /// Text-pointer size for the C value reference is computed by ComputeTextPointerSize rather
        /// than fixed.
        /// </summary>
        internal static unsafe ulong GetTextPointerSizeA(SqlValueRefC* t)
        {
            return ComputeTextPointerSize(t);
        }

        internal static unsafe bool IsDecimalNullable(Decimal* value)
        {
            return false;
        }

        internal static unsafe bool IsStringPointerNullable(std.StringHandle* value)
        {
            return false;
        }

        internal static unsafe bool IsInt64Nullable(DetailInt64Value* value)
        {
            return false;
        }

        internal static unsafe ulong GetInt64Size(DetailInt64Value* t)
        {
            return 8;
        }

        /// <summary>
        /// Compares the full 8-byte values, so two values are equal only when all 64 bits match.
        /// </summary>
        internal static unsafe bool AreInt64Equal(DetailInt64Value* lhs, DetailInt64Value* rhs)
        {
            return *(long*)lhs == *(long*)rhs;
        }

        internal static unsafe bool IsIntNullable(int* value)
        {
            return false;
        }

        internal static unsafe ulong GetIntSize(int* t)
        {
            return 4;
        }

        internal static unsafe ulong GetIntAlign(int* value)
        {
            return 4;
        }

        internal static unsafe bool IsDoubleNullable(double* value)
        {
            return false;
        }

        internal static unsafe ulong GetDoubleSize(double* t)
        {
            return 8;
        }

        internal static unsafe ulong GetDoubleAlign(double* value)
        {
            return 8;
        }

        internal static unsafe bool IsDateTimeOffsetNullable(DateTimeOffset* value)
        {
            return false;
        }

        internal static unsafe bool IsDateTime2Nullable(DateTime2* value)
        {
            return false;
        }

        internal static unsafe bool IsDateTimeNullable(DateTime* value)
        {
            return false;
        }

        internal static unsafe ulong GetDateTimeSize(DateTime* t)
        {
            return 8;
        }

        internal static unsafe ulong GetDateTimeAlign(DateTime* value)
        {
            return 8;
        }

        internal static unsafe bool IsDateNullable(Date* value)
        {
            return false;
        }

        /// <summary>
        /// Matches GetSizeDateTraits, so raw Date values and Date traits report the same 3-byte
        /// width.
        /// </summary>
        internal static unsafe ulong GetDateSize(Date* t)
        {
            return 3;
        }

        /// <summary>
        /// Returns 3, the same as the size, matching GetAlignDateTraits.
        /// </summary>
        internal static unsafe ulong GetDateAlign(Date* value)
        {
            return 3;
        }

        internal static unsafe bool IsStringPointerNullableA(std.NumberHandle* value)
        {
            return false;
        }

        /// <summary>
        /// Equality means a three-way comparison result of exactly 0; any negative or positive
        /// result counts as unequal.
        /// </summary>
        internal static unsafe bool AreStringPointersEqual(std.NumberHandle* _Left, std.NumberHandle* _Right)
        {
            return CompareNumberHandles(_Left, _Right) == 0;
        }

        internal static unsafe bool IsBoolNullable(bool* value)
        {
            return false;
        }

        /// <summary>
        /// A bool is treated as one byte with byte alignment.
        /// </summary>
        internal static unsafe ulong GetBoolSize(bool* t)
        {
            return 1;
        }

        internal static unsafe ulong GetBoolAlign(bool* value)
        {
            return 1;
        }

        internal static unsafe bool IsLongNullable(long* value)
        {
            return false;
        }

        internal static unsafe ulong GetLongSize(long* t)
        {
            return 8;
        }

        internal static unsafe ulong GetLongAlign(long* value)
        {
            return 8;
        }

        /// <summary>
        /// Direct variant entry point; the value-reference form GetTextPointerA reaches the same
        /// helper after a cast.
        /// </summary>
        internal static unsafe textptr* GetTextPointerFromBoostA(boost.BoostOpaque45* operand)
        {
            return GetTextPtrFromVariantA(operand);
        }

        /// <summary>
        /// Extracts the XmlData alternative from the same variant layout used for text pointers in
        /// GetTextPointerFromBoostA.
        /// </summary>
        internal static unsafe XmlData* GetXmlDataFromBoost(boost.BoostOpaque45* operand)
        {
            return GetXmlDataFromVariant(operand);
        }

        internal static unsafe textptr* GetTextPointerFromBoostB(boost.BoostOpaque43* operand)
        {
            return GetTextPtrFromVariantB(operand);
        }

        internal static unsafe textptr* GetTextPointerFromBoostC(boost.BoostOpaque47* operand)
        {
            return GetTextPtrFromVariantC(operand);
        }

        /// <summary>
        /// Same extraction as GetStringPointerA, taking the variant pointer directly.
        /// </summary>
        internal static unsafe std.StringHandle* GetStringPointerFromBoost(boost.BoostOpaque47* operand)
        {
            return GetStringFromVariant(operand);
        }

        internal static unsafe textptr* GetTextPointerFromBoostD(boost.BoostOpaque46* operand)
        {
            return GetTextPtrFromVariantD(operand);
        }

        /// <summary>
        /// Returns the number-handle alternative of the D-layout variant, the same value
        /// GetStringPointerB gives for a value reference.
        /// </summary>
        internal static unsafe std.NumberHandle* GetStringPointerFromBoostB(boost.BoostOpaque46* operand)
        {
            return GetNumberFromVariant(operand);
        }

        /// <summary>
        /// Stores the visitor's address at offset 0 of the comparer and returns the comparer, so
        /// the comparer reaches the operand through a visitor built by SetBoostValueRefA; both
        /// objects must stay alive while the comparer is used.
        /// </summary>
        internal static unsafe boost.detail.variant.ComparerE* SetVariantVisitorA(boost.detail.variant.ComparerE* target, boost.detail.variant.ValueVisitorA* visitor)
        {
            *(long*)target = (long)visitor;
            return target;
        }

        internal static unsafe boost.detail.variant.ComparerF* SetVariantVisitorB(boost.detail.variant.ComparerF* target, boost.detail.variant.ValueVisitorB* visitor)
        {
            *(long*)target = (long)visitor;
            return target;
        }

        internal static unsafe boost.detail.variant.ComparerG* SetVariantVisitorC(boost.detail.variant.ComparerG* target, boost.detail.variant.ValueVisitorC* visitor)
        {
            *(long*)target = (long)visitor;
            return target;
        }

        /// <summary>
        /// Same pointer store as the other SetVariantVisitor methods, for the D visitor built by
        /// SetBoostValueRefD.
        /// </summary>
        internal static unsafe boost.detail.variant.ComparerH* SetVariantVisitorD(boost.detail.variant.ComparerH* target, boost.detail.variant.ValueVisitorD* visitor)
        {
            *(long*)target = (long)visitor;
            return target;
        }

        /// <summary>
        /// The initializer's memory is treated as a Win32 critical section, so it must already have
        /// been set up by InitializeCriticalSectionWrapper and no thread may still hold it.
        /// </summary>
        internal static unsafe void DeleteCriticalSectionWrapper(Loki.ObjectLock.Initializer* initializer)
        {
            DeleteCriticalSection((_RTL_CRITICAL_SECTION*)initializer);
        }

        /// <summary>
        /// Initializes the critical section in the initializer's own storage and returns the same
        /// pointer, so the call can be chained; each initialization should be matched by one
        /// DeleteCriticalSectionWrapper.
        /// </summary>
        internal static unsafe Loki.ObjectLock.Initializer* InitializeCriticalSectionWrapper(Loki.ObjectLock.Initializer* initializer)
        {
            InitializeCriticalSection((_RTL_CRITICAL_SECTION*)initializer);
            return initializer;
        }

        /// <summary>
        /// Returns the handle's own address as an untyped pointer without reading it.
        /// </summary>
        internal static unsafe void* GetBoostVoidPointerA(boost.BoostOpaque10* handle)
        {
            return handle;
        }

        internal static unsafe boost.BoostOpaque10* GetBoostPointerA(boost.BoostOpaque10* handle)
        {
            return handle;
        }

        /// <summary>
        /// Like GetBoostVoidPointerA, this only changes the pointer's type.
        /// </summary>
        internal static unsafe void* GetBoostVoidPointerB(boost.BoostOpaque09* handle)
        {
            return handle;
        }

        internal static unsafe boost.BoostOpaque09* GetBoostPointerB(boost.BoostOpaque09* handle)
        {
            return handle;
        }

        internal static unsafe bool AreInt32EqualA(DetailInt32Value* lhs, DetailInt32Value* rhs)
        {
            return *(int*)lhs == *(int*)rhs;
        }

        internal static unsafe bool AreInt64EqualA(DetailInt64Value* lhs, DetailInt64Value* rhs)
        {
            return *(long*)lhs == *(long*)rhs;
        }

        /// <summary>
        /// The storage block's address is the address of the value it holds, so no offset is
        /// applied.
        /// </summary>
        internal static unsafe void* GetAlignedStoragePointer(boost.detail.aligned_storage.AlignedStorageBlock* storage)
        {
            return storage;
        }

        /// <summary>
        /// A nonzero first byte marks the optional as holding a value; only then should the string
        /// accessors below be used.
        /// </summary>
        internal static unsafe bool IsOptionalEngaged(boost.optional_detail.OptionalBase* storage)
        {
            return *(byte*)storage != 0;
        }

        /// <summary>
        /// The stored string starts at offset 0 of the storage, so the cast alone yields it;
        /// GetOptionalStringPointerB returns the identical pointer.
        /// </summary>
        internal static unsafe std.StringHandle* GetOptionalStringPointerA(boost.optional_detail.OptionalStringStorage* storage)
        {
            return (std.StringHandle*)storage;
        }

        internal static unsafe void* GetOptionalVoidPointer(boost.optional_detail.OptionalStringStorage* storage)
        {
            return storage;
        }

        internal static unsafe std.StringHandle* GetOptionalStringPointerB(boost.optional_detail.OptionalStringStorage* storage)
        {
            return (std.StringHandle*)storage;
        }

        /// <summary>
        /// Returns its argument unchanged; like every Identity method in this file, it performs no
        /// null check or copy.
        /// </summary>
        internal static unsafe bool* IdentityBoolPointer(bool* _Arg)
        {
            return _Arg;
        }

        internal static unsafe XmlFieldTypeTraits* IdentityXmlFieldTypeTraits(XmlFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryA* IdentityStringPointerA(std.HandleEntryA* _Arg)
        {
            return _Arg;
        }

        internal static unsafe UdtFieldTypeTraits* IdentityUdtFieldTypeTraits(UdtFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryB* IdentityStringPointerB(std.HandleEntryB* _Arg)
        {
            return _Arg;
        }

        internal static unsafe VarCharFieldTypeTraits* IdentityVarCharFieldTypeTraits(VarCharFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryC* IdentityStringPointerC(std.HandleEntryC* _Arg)
        {
            return _Arg;
        }

        internal static unsafe VarBinaryFieldTypeTraits* IdentityVarBinaryFieldTypeTraits(VarBinaryFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryD* IdentityStringPointerD(std.HandleEntryD* _Arg)
        {
            return _Arg;
        }

        internal static unsafe UniqueIdentifierFieldTypeTraits* IdentityUniqueIdentifierFieldTypeTraits(UniqueIdentifierFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryE* IdentityStringPointerE(std.HandleEntryE* _Arg)
        {
            return _Arg;
        }

        internal static unsafe TinyIntFieldTypeTraits* IdentityTinyIntFieldTypeTraits(TinyIntFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_001* IdentityStringPointerF(std.SizedBlock16_001* _Arg)
        {
            return _Arg;
        }

        internal static unsafe TimestampFieldTypeTraits* IdentityTimestampFieldTypeTraits(TimestampFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryG* IdentityStringPointerG(std.HandleEntryG* _Arg)
        {
            return _Arg;
        }

        internal static unsafe TimeFieldTypeTraits* IdentityTimeFieldTypeTraits(TimeFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryH* IdentityStringPointerH(std.HandleEntryH* _Arg)
        {
            return _Arg;
        }

        internal static unsafe TextFieldTypeTraits* IdentityTextFieldTypeTraits(TextFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryI* IdentityStringPointerI(std.HandleEntryI* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Returns the same SqlVariant traits pointer it receives, so the caller keeps whatever
        /// lifetime the original pointer has.
        /// </summary>
        internal static unsafe SqlVariantFieldTypeTraits* IdentitySqlVariantFieldTypeTraits(SqlVariantFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_009* IdentityStringPointerJ(std.SizedBlock16_009* _Arg)
        {
            return _Arg;
        }

        internal static unsafe SmallMoneyFieldTypeTraits* IdentitySmallMoneyFieldTypeTraits(SmallMoneyFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryK* IdentityStringPointerK(std.HandleEntryK* _Arg)
        {
            return _Arg;
        }

        internal static unsafe SmallIntFieldTypeTraits* IdentitySmallIntFieldTypeTraits(SmallIntFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_002* IdentityStringPointerL(std.SizedBlock16_002* _Arg)
        {
            return _Arg;
        }

        internal static unsafe SmallDateTimeFieldTypeTraits* IdentitySmallDateTimeFieldTypeTraits(SmallDateTimeFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_004* IdentityStringPointerM(std.SizedBlock16_004* _Arg)
        {
            return _Arg;
        }

        internal static unsafe RealFieldTypeTraits* IdentityRealFieldTypeTraits(RealFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_005* IdentityStringPointerN(std.SizedBlock16_005* _Arg)
        {
            return _Arg;
        }

        internal static unsafe NVarCharFieldTypeTraits* IdentityNVarCharFieldTypeTraits(NVarCharFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryO* IdentityStringPointerO(std.HandleEntryO* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Numeric traits pass through unchanged, as with the other traits types.
        /// </summary>
        internal static unsafe NumericFieldTypeTraits* IdentityNumericFieldTypeTraits(NumericFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryP* IdentityStringPointerP(std.HandleEntryP* _Arg)
        {
            return _Arg;
        }

        internal static unsafe NTextFieldTypeTraits* IdentityNTextFieldTypeTraits(NTextFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_010* IdentityStringPointerQ(std.SizedBlock16_010* _Arg)
        {
            return _Arg;
        }

        internal static unsafe NCharFieldTypeTraits* IdentityNCharFieldTypeTraits(NCharFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryR* IdentityStringPointerR(std.HandleEntryR* _Arg)
        {
            return _Arg;
        }

        internal static unsafe MoneyFieldTypeTraits* IdentityMoneyFieldTypeTraits(MoneyFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_006* IdentityStringPointerS(std.SizedBlock16_006* _Arg)
        {
            return _Arg;
        }

        internal static unsafe IntFieldTypeTraits* IdentityIntFieldTypeTraits(IntFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_003* IdentityStringPointerT(std.SizedBlock16_003* _Arg)
        {
            return _Arg;
        }

        internal static unsafe ImageFieldTypeTraits* IdentityImageFieldTypeTraits(ImageFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.HandleEntryU* IdentityStringPointerU(std.HandleEntryU* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Returns the float traits pointer unchanged; the nullability, tag, size and alignment
        /// functions above take the same pointer.
        /// </summary>
        internal static unsafe FloatFieldTypeTraits* IdentityFloatFieldTypeTraits(FloatFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_008* IdentityStringPointerV(std.SizedBlock16_008* _Arg)
        {
            return _Arg;
        }

        internal static unsafe DecimalFieldTypeTraits* IdentityDecimalFieldTypeTraits(DecimalFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryB* IdentityStringPointerW(std.TraitsEntryB* _Arg)
        {
            return _Arg;
        }

        internal static unsafe DateTimeOffsetFieldTypeTraits* IdentityDateTimeOffsetFieldTypeTraits(DateTimeOffsetFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryC* IdentityStringPointerX(std.TraitsEntryC* _Arg)
        {
            return _Arg;
        }

        internal static unsafe DateTime2FieldTypeTraits* IdentityDateTime2FieldTypeTraits(DateTime2FieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryD* IdentityStringPointerY(std.TraitsEntryD* _Arg)
        {
            return _Arg;
        }

        internal static unsafe DateTimeFieldTypeTraits* IdentityDateTimeFieldTypeTraits(DateTimeFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.SizedBlock16_007* IdentityStringPointerZ(std.SizedBlock16_007* _Arg)
        {
            return _Arg;
        }

        internal static unsafe DateFieldTypeTraits* IdentityDateFieldTypeTraits(DateFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryF* IdentityStringPointerAa(std.TraitsEntryF* _Arg)
        {
            return _Arg;
        }

        internal static unsafe CharFieldTypeTraits* IdentityCharFieldTypeTraits(CharFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryG* IdentityStringPointerAb(std.TraitsEntryG* _Arg)
        {
            return _Arg;
        }

        internal static unsafe BitFieldTypeTraits* IdentityBitFieldTypeTraits(BitFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryH* IdentityStringPointerAc(std.TraitsEntryH* _Arg)
        {
            return _Arg;
        }

        internal static unsafe BinaryFieldTypeTraits* IdentityBinaryFieldTypeTraits(BinaryFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryI* IdentityStringPointerAd(std.TraitsEntryI* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Returns the BigInt traits pointer unchanged; its size and alignment functions report 8.
        /// </summary>
        internal static unsafe BigIntFieldTypeTraits* IdentityBigIntFieldTypeTraits(BigIntFieldTypeTraits* _Arg)
        {
            return _Arg;
        }

        internal static unsafe std.TraitsEntryJ* IdentityStringPointerAe(std.TraitsEntryJ* _Arg)
        {
            return _Arg;
        }

        /// <summary>
        /// Calls the same helper as GetTextPointerFromBoostA on the same variant layout, so the two
        /// always return the same pointer.
        /// </summary>
        internal static unsafe textptr* GetTextPointerFromBoostE(boost.BoostOpaque45* operand)
        {
            return GetTextPtrFromVariantA(operand);
        }
    }
