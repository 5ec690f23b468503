/*
 * Provides pointer-level helpers over variant values that hold engine values: text pointers, XML
 * data, binary data, and number and string handles. The per-type visitor callbacks return the
 * address of the stored value when the requested type matches the alternative being visited, and
 * null when it does not. Storage reads follow a sign rule: a non-negative internal_which means the
 * value lies inline in the storage, and a negative one means the storage's first 8 bytes hold a
 * pointer to it. The rest are equality wrappers that delegate to other Module1 helpers,
 * power-of-ten and storage-size arithmetic driven by a scale byte, buffer-length checks, and raw
 * fixed-offset reads of tree iterators and holder objects. All methods are static, and the only
 * Module1 fields they write are the three cached error categories set by the Refresh methods.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Returns null for every input, so a number-handle visitor sent through this unrolled step
    /// yields no value, whatever internal_which or logical_which hold.
    /// </summary>
    internal unsafe static std.NumberHandle* ApplyVisitorToNative(int internal_which, int logical_which, boost.detail.variant.NumberGetVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque46.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input. Its matching-type counterpart is VisitTextPointerStorage,
    /// which is the only one in this group that yields a non-null result.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ApplyVisitorToTextPointer(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque46.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// When the visitor asks for a text pointer but the visited alternative is a number handle, the
    /// answer is null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitNativeValue(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, std.NumberHandle* t, boost.BoostOpaque46.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// The visited alternative is the requested type, so the storage address itself is the result.
    /// Nothing is copied, and the returned pointer aliases the variant's storage and is only usable
    /// while that storage is.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitTextPointerStorage(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.BoostOpaque46.has_fallback_type_ fallback, int unused)
    {
        return (SelsaRen.EngineCore.textptr*)storage;
    }

    /// <summary>
    /// Returns null for every input, like the other unrolled steps here.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ApplyVisitorUnrolledTextPointer(int internal_which, int logical_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque46.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static std.StringHandle* ApplyVisitorToCaValue(int internal_which, boost.detail.variant.StringGetVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque47.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// Matching case for string-handle visitors: storage is reinterpreted in place and returned,
    /// with no copy and no check of internal_which.
    /// </summary>
    internal unsafe static std.StringHandle* VisitCaStorage(int internal_which, boost.detail.variant.StringGetVisitor* visitor, void* storage, std.StringHandle* t, boost.BoostOpaque47.has_fallback_type_ fallback, int unused)
    {
        return (std.StringHandle*)storage;
    }

    /// <summary>
    /// A string-handle visitor meeting a text-pointer alternative gets null.
    /// </summary>
    internal unsafe static std.StringHandle* VisitTextPointerAsCa(int internal_which, boost.detail.variant.StringGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.BoostOpaque47.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static std.StringHandle* ApplyVisitorUnrolledCa(int internal_which, int logical_which, boost.detail.variant.StringGetVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque47.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Text-pointer visitor variant for the BoostOpaque47 fallback family; returns null for every
    /// input.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ApplyVisitorToTextPointerCog(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque47.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// A text-pointer visitor meeting a string-handle alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitCaAsTextPointer(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, std.StringHandle* t, boost.BoostOpaque47.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// Matching case for the BoostOpaque47 family: returns storage cast to a text pointer, which
    /// aliases the variant's storage.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitTextPointerStorageCbm(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.BoostOpaque47.has_fallback_type_ fallback, int unused)
    {
        return (SelsaRen.EngineCore.textptr*)storage;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ApplyVisitorUnrolledTextPointerCbm(int internal_which, int logical_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque47.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Binary-data visitor step for the BoostOpaque43 fallback family; returns null for every
    /// input.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ApplyVisitorToBinaryData(int internal_which, boost.detail.variant.BinaryDataGetVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque43.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// A binary-data visitor meeting a text-pointer alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* VisitTextPointerAsBinaryData(int internal_which, boost.detail.variant.BinaryDataGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.BoostOpaque43.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ApplyVisitorUnrolledBinaryData(int internal_which, int logical_which, boost.detail.variant.BinaryDataGetVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque43.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ApplyVisitorToTextPointerDd(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque43.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// A text-pointer visitor meeting a binary-data alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitBinaryDataAsTextPointer(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.Common.BinaryData* t, boost.BoostOpaque43.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ApplyVisitorUnrolledTextPointerDd(int internal_which, int logical_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque43.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Default result for an XML-data lookup: always null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* DefaultXmlData()
    {
        return null;
    }

    /// <summary>
    /// Two storage layouts are handled. When internal_which is non-negative, the XML data sits
    /// inline and the storage address is returned. When it is negative, the storage holds an 8-byte
    /// pointer that is read and returned. For example, internal_which 1 returns storage itself,
    /// while internal_which -2 returns the address stored at storage.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* ReadXmlDataFromStorage(int internal_which, boost.detail.variant.XmlDataGetVisitor* visitor, void* storage, SelsaRen.EngineCore.XmlData* value, boost.mpl.LogicalTagM tag)
    {
        if (internal_which >= 0)
        {
            return (SelsaRen.EngineCore.XmlData*)storage;
        }
        // Reads the first 8 bytes of storage as a 64-bit address. This is only meaningful when
        // storage holds a pointer, which the negative internal_which signals.
        return (SelsaRen.EngineCore.XmlData*)(*(long*)storage);
    }

    /// <summary>
    /// A request for XML data from a text-pointer alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* VisitTextPointerAsXmlData(int internal_which, boost.detail.variant.XmlDataGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagM tag)
    {
        return null;
    }

    /// <summary>
    /// Default result for a text-pointer lookup: always null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* DefaultTextPointer()
    {
        return null;
    }

    /// <summary>
    /// A request for a text pointer from an XML-data alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitXmlDataAsTextPointer(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.EngineCore.XmlData* value, boost.mpl.LogicalTagM tag)
    {
        return null;
    }

    /// <summary>
    /// Same sign rule as ReadXmlDataFromStorage: non-negative internal_which returns the storage as
    /// an inline text pointer, and negative internal_which follows the pointer stored in its first
    /// 8 bytes.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ExtractTextPointerFromStorage(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagM tag)
    {
        if (internal_which >= 0)
        {
            return (SelsaRen.EngineCore.textptr*)storage;
        }
        return (SelsaRen.EngineCore.textptr*)(*(long*)storage);
    }

    /// <summary>
    /// Unlike the LogicalTagM overloads, there is no sign check on which here. The storage is
    /// always treated as holding the text pointer inline.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ReadTextPointerStorage(int which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagU tag)
    {
        return (SelsaRen.EngineCore.textptr*)storage;
    }

    /// <summary>
    /// Default result for a number-handle lookup: always null.
    /// </summary>
    internal unsafe static std.NumberHandle* DefaultNative()
    {
        return null;
    }

    /// <summary>
    /// Returns storage as an inline number handle whatever which holds, with no indirection through
    /// a stored pointer.
    /// </summary>
    internal unsafe static std.NumberHandle* ReadNativeFromStorage(int which, boost.detail.variant.NumberGetVisitor* visitor, void* storage, std.NumberHandle* value, boost.mpl.LogicalTagU tag)
    {
        return (std.NumberHandle*)storage;
    }

    /// <summary>
    /// A number-handle request from a text-pointer alternative gets null.
    /// </summary>
    internal unsafe static std.NumberHandle* VisitTextPointerAsNative(int which, boost.detail.variant.NumberGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagU tag)
    {
        return null;
    }

    /// <summary>
    /// A text-pointer request from a number-handle alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitNativeAsTextPointer(int which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, std.NumberHandle* value, boost.mpl.LogicalTagU tag)
    {
        return null;
    }

    /// <summary>
    /// Default result for a string-handle lookup: always null.
    /// </summary>
    internal unsafe static std.StringHandle* DefaultCa()
    {
        return null;
    }

    /// <summary>
    /// Returns storage as an inline string handle whatever which holds.
    /// </summary>
    internal unsafe static std.StringHandle* ReadCaFromStorage(int which, boost.detail.variant.StringGetVisitor* visitor, void* storage, std.StringHandle* value, boost.mpl.LogicalTagU tag)
    {
        return (std.StringHandle*)storage;
    }

    /// <summary>
    /// A string-handle request from a text-pointer alternative gets null.
    /// </summary>
    internal unsafe static std.StringHandle* VisitTextPointerAsCaValue(int which, boost.detail.variant.StringGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagU tag)
    {
        return null;
    }

    /// <summary>
    /// A text-pointer request from a string-handle alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitCaAsTextPointerValue(int which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, std.StringHandle* value, boost.mpl.LogicalTagU tag)
    {
        return null;
    }

    /// <summary>
    /// Default result for a binary-data lookup: always null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* DefaultBinaryData()
    {
        return null;
    }

    /// <summary>
    /// Non-negative internal_which means the binary data is inline at storage. Negative
    /// internal_which means storage carries an 8-byte pointer to it, which is read and returned.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ReadBinaryDataFromStorage(int internal_which, boost.detail.variant.BinaryDataGetVisitor* visitor, void* storage, SelsaRen.Common.BinaryData* value, boost.mpl.LogicalTagM tag)
    {
        if (internal_which >= 0)
        {
            return (SelsaRen.Common.BinaryData*)storage;
        }
        return (SelsaRen.Common.BinaryData*)(*(long*)storage);
    }

    /// <summary>
    /// A binary-data request from a text-pointer alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* VisitTextPointerAsBinaryDataValue(int internal_which, boost.detail.variant.BinaryDataGetVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagM tag)
    {
        return null;
    }

    /// <summary>
    /// A text-pointer request from a binary-data alternative gets null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* VisitBinaryDataAsTextPointerValue(int internal_which, boost.detail.variant.TextPointerGetVisitor* visitor, void* storage, SelsaRen.Common.BinaryData* value, boost.mpl.LogicalTagM tag)
    {
        return null;
    }

    /// <summary>
    /// Operand already has the requested type, so it is returned unchanged.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* UnwrapXmlData(boost.detail.variant.XmlDataGetVisitor* visitor, SelsaRen.EngineCore.XmlData* operand, int unused)
    {
        return operand;
    }

    /// <summary>
    /// Operand is a holder whose first 8 bytes store the address of the XML data. That address is
    /// returned, which mirrors the negative-which path of ReadXmlDataFromStorage.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* ReadXmlDataFromCel(boost.detail.variant.XmlDataGetVisitor* visitor, boost.detail.variant.XmlHolder* operand, int unused)
    {
        return (SelsaRen.EngineCore.XmlData*)(*(long*)operand);
    }

    /// <summary>
    /// Type mismatch: an XML-data visitor given a text pointer returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* XmlDataFromTextPointerStub(boost.detail.variant.XmlDataGetVisitor* visitor, SelsaRen.EngineCore.textptr* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch on a held text pointer: returns null without reading the holder.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* XmlDataFromBvm(boost.detail.variant.XmlDataGetVisitor* visitor, boost.detail.variant.TextPointerHolder* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromXmlData(boost.detail.variant.TextPointerGetVisitor* visitor, SelsaRen.EngineCore.XmlData* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch on a held XML value: returns null without reading the holder.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromCel(boost.detail.variant.TextPointerGetVisitor* visitor, boost.detail.variant.XmlHolder* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Matching type: the operand pointer is returned as is.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* UnwrapTextPointer(boost.detail.variant.TextPointerGetVisitor* visitor, SelsaRen.EngineCore.textptr* operand, int unused)
    {
        return operand;
    }

    /// <summary>
    /// Reads the text-pointer address from the first 8 bytes of the holder.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ReadTextPointerFromBvm(boost.detail.variant.TextPointerGetVisitor* visitor, boost.detail.variant.TextPointerHolder* operand, int unused)
    {
        return (SelsaRen.EngineCore.textptr*)(*(long*)operand);
    }

    /// <summary>
    /// Matching type: the operand pointer is returned as is.
    /// </summary>
    internal unsafe static std.NumberHandle* UnwrapNative(boost.detail.variant.NumberGetVisitor* visitor, std.NumberHandle* operand, int unused)
    {
        return operand;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static std.NumberHandle* NativeFromTextPointer(boost.detail.variant.NumberGetVisitor* visitor, SelsaRen.EngineCore.textptr* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromNative(boost.detail.variant.TextPointerGetVisitor* visitor, std.NumberHandle* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Matching type: the operand pointer is returned as is.
    /// </summary>
    internal unsafe static std.StringHandle* UnwrapCa(boost.detail.variant.StringGetVisitor* visitor, std.StringHandle* operand, int unused)
    {
        return operand;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static std.StringHandle* CaFromTextPointer(boost.detail.variant.StringGetVisitor* visitor, SelsaRen.EngineCore.textptr* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromCa(boost.detail.variant.TextPointerGetVisitor* visitor, std.StringHandle* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Matching type: the operand pointer is returned as is.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* UnwrapBinaryData(boost.detail.variant.BinaryDataGetVisitor* visitor, SelsaRen.Common.BinaryData* operand, int unused)
    {
        return operand;
    }

    /// <summary>
    /// Reads the binary-data address from the first 8 bytes of the holder.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ReadBinaryDataFromBvl(boost.detail.variant.BinaryDataGetVisitor* visitor, boost.detail.variant.BinaryDataHolder* operand, int unused)
    {
        return (SelsaRen.Common.BinaryData*)(*(long*)operand);
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromTextPointer(boost.detail.variant.BinaryDataGetVisitor* visitor, SelsaRen.EngineCore.textptr* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch on a held text pointer: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromBvm(boost.detail.variant.BinaryDataGetVisitor* visitor, boost.detail.variant.TextPointerHolder* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromBinaryData(boost.detail.variant.TextPointerGetVisitor* visitor, SelsaRen.Common.BinaryData* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch on a held binary value: returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromBvl(boost.detail.variant.TextPointerGetVisitor* visitor, boost.detail.variant.BinaryDataHolder* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Direct-visitor overloads take no extra int argument and follow the same rule as the Get
    /// overloads: a matching operand is returned unchanged, and every mismatched pairing below
    /// returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* UnwrapBinaryDataCoc(boost.detail.variant.BinaryDataDirectVisitor* visitor, SelsaRen.Common.BinaryData* operand)
    {
        return operand;
    }

    internal unsafe static std.StringHandle* UnwrapCaValue(boost.detail.variant.StringDirectVisitor* visitor, std.StringHandle* operand)
    {
        return operand;
    }

    internal unsafe static std.NumberHandle* UnwrapNativeValue(boost.detail.variant.NumberDirectVisitor* visitor, std.NumberHandle* operand)
    {
        return operand;
    }

    internal unsafe static SelsaRen.EngineCore.textptr* UnwrapTextPointerValue(boost.detail.variant.TextPointerDirectVisitor* visitor, SelsaRen.EngineCore.textptr* operand)
    {
        return operand;
    }

    internal unsafe static SelsaRen.EngineCore.XmlData* UnwrapXmlDataValue(boost.detail.variant.XmlDataDirectVisitor* visitor, SelsaRen.EngineCore.XmlData* operand)
    {
        return operand;
    }

    /// <summary>
    /// Mismatched pairing: returns null.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.XmlData* XmlDataFromTextPointerValue(boost.detail.variant.XmlDataDirectVisitor* visitor, SelsaRen.EngineCore.textptr* operand)
    {
        return null;
    }

    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromXmlDataValue(boost.detail.variant.TextPointerDirectVisitor* visitor, SelsaRen.EngineCore.XmlData* operand)
    {
        return null;
    }

    internal unsafe static std.NumberHandle* NativeFromTextPointerValue(boost.detail.variant.NumberDirectVisitor* visitor, SelsaRen.EngineCore.textptr* operand)
    {
        return null;
    }

    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromNativeValue(boost.detail.variant.TextPointerDirectVisitor* visitor, std.NumberHandle* operand)
    {
        return null;
    }

    internal unsafe static std.StringHandle* CaFromTextPointerValue(boost.detail.variant.StringDirectVisitor* visitor, SelsaRen.EngineCore.textptr* operand)
    {
        return null;
    }

    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromCaValue(boost.detail.variant.TextPointerDirectVisitor* visitor, std.StringHandle* operand)
    {
        return null;
    }

    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromTextPointerValue(boost.detail.variant.BinaryDataDirectVisitor* visitor, SelsaRen.EngineCore.textptr* operand)
    {
        return null;
    }

    internal unsafe static SelsaRen.EngineCore.textptr* TextPointerFromBinaryDataValue(boost.detail.variant.TextPointerDirectVisitor* visitor, SelsaRen.Common.BinaryData* operand)
    {
        return null;
    }

    /// <summary>
    /// The result is marshalled as a single byte (U1) for native callers. Comparison is left
    /// entirely to TextPointersEqual.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TextPointerEquals(SelsaRen.EngineCore.textptr* lhs, SelsaRen.EngineCore.textptr* rhs)
    {
        return TextPointersEqual(lhs, rhs);
    }

    /// <summary>
    /// Writes through AppendTextPointer, whose argument order is the value first and then the
    /// stream. Returning os lets calls be chained on the same stream.
    /// </summary>
    internal unsafe static std.OutputStream* AppendTextPointerToStream(std.OutputStream* os, SelsaRen.EngineCore.textptr* t)
    {
        AppendTextPointer(t, os);
        return os;
    }

    /// <summary>
    /// Stores the storage address in the first 8 bytes of target. Target then refers to that
    /// storage rather than copying it, so storage must stay valid while target is used.
    /// </summary>
    internal unsafe static boost.detail.variant.copy_into* CopyIntoStorage(boost.detail.variant.copy_into* target, void* storage)
    {
        *(long*)target = (long)storage;
        return target;
    }

    /// <summary>
    /// The optional's stored value starts at the optional's own address, so a plain cast gives
    /// access to it.
    /// </summary>
    internal unsafe static void* AsVoidPointer(boost.optional_detail.OptionalStorage* optional)
    {
        return optional;
    }

    /// <summary>
    /// Reinterprets the optional's address as a string handle. This assumes the handle is laid out
    /// at offset 0.
    /// </summary>
    internal unsafe static std.StringHandle* AsCaPointer(boost.optional_detail.OptionalStorage* optional)
    {
        return (std.StringHandle*)optional;
    }

    /// <summary>
    /// Same cast as AsCaPointer. Both return the identical address.
    /// </summary>
    internal unsafe static std.StringHandle* AsCaHandle(boost.optional_detail.OptionalStorage* optional)
    {
        return (std.StringHandle*)optional;
    }

    /// <summary>
    /// No release work is done for this type, and the value is left untouched.
    /// </summary>
    internal unsafe static void ReleaseSmallDateTime(SelsaRen.EngineCore.SmallDateTime* value)
    {
    }

    /// <summary>
    /// Compares the common prefix with CompareCharacters first, and a non-zero result there decides
    /// the order. Only when the prefixes match does length break the tie, with the shorter string
    /// ordering first. For example, left "ab" (size 2) against right "abc" (size 3) gives minSize
    /// 2, an equal prefix, and then -1 because 2 &lt; 3. Equal sizes with an equal prefix return 0.
    /// </summary>
    internal unsafe static int CompareStrings(char* _Left, ulong _Left_size, char* _Right, ulong _Right_size)
    {
        ulong minSize;
        if (_Left_size >= _Right_size)
        {
            minSize = _Right_size;
        }
        else
        {
            minSize = _Left_size;
        }
        int result;
        ulong count = minSize;
        // Only minSize characters are examined, so neither buffer is read past its own size.
        result = CompareCharacters(_Left, _Right, count);
        if (result != 0)
        {
            return result;
        }
        if (_Left_size < _Right_size)
        {
            return -1;
        }
        // Reached only when _Left_size >= _Right_size. Equality here means both sizes match, and
        // anything larger falls through to 1.
        if (_Left_size <= _Right_size)
        {
            return 0;
        }
        return 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CaEquals(std.StringHandle* _Left, std.StringHandle* _Right)
    {
        // Equality is defined as CompareStringHandles returning 0, so any ordering it reports
        // counts as unequal.
        return CompareStringHandles(_Left, _Right) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DecimalEquals2(SelsaRen.EngineCore.Decimal* lhs, SelsaRen.EngineCore.Decimal* rhs)
    {
        // Byte-marshalled wrapper; the comparison rule lives in DecimalEquals.
        return DecimalEquals(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SqlVariantEquals2(SelsaRen.EngineCore.SqlVariant* lhs, SelsaRen.EngineCore.SqlVariant* rhs)
    {
        // Byte-marshalled wrapper; the comparison rule lives in SqlVariantEquals.
        return SqlVariantEquals(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool BinaryDataEquals(SelsaRen.Common.BinaryData* lhs, SelsaRen.Common.BinaryData* rhs)
    {
        // Byte-marshalled wrapper over BinaryDataContentEquals.
        return BinaryDataContentEquals(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool UniqueIdentifierEquals(SelsaRen.EngineCore.UniqueIdentifier* lhs, SelsaRen.EngineCore.UniqueIdentifier* rhs)
    {
        // Byte-marshalled wrapper over UniqueIdentifierBytesEqual.
        return UniqueIdentifierBytesEqual(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ClrSqlTypeEquals2(SelsaRen.EngineCore.ClrSqlType* lhs, SelsaRen.EngineCore.ClrSqlType* rhs)
    {
        // Byte-marshalled wrapper over ClrSqlTypeEquals.
        return ClrSqlTypeEquals(lhs, rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsDefaultCollation(SelsaRen.EngineCore.Collation* collation)
    {
        // True only when the collation's first 32-bit field reads as zero. No other bytes are
        // checked.
        return *(int*)collation == 0;
    }

    /// <summary>
    /// Exponents 0 to 10 come from the table. Larger ones recurse on pow - 10 and multiply by
    /// 10^10. For example, pow 12 gives PowerOfTen(2) * 10^10 = 100 * 10000000000 = 10^12. The
    /// largest power of ten that fits in a ulong is 10^19, so only pow up to 19 gives an exact
    /// value.
    /// </summary>
    internal unsafe static ulong PowerOfTen(byte pow)
    {
        byte value = pow;
        switch (value)
        {
        case 0:
            return 1uL;
        case 1:
            return 10uL;
        case 2:
            return 100uL;
        case 3:
            return 1000uL;
        case 4:
            return 10000uL;
        case 5:
            return 100000uL;
        case 6:
            return 1000000uL;
        case 7:
            return 10000000uL;
        case 8:
            return 100000000uL;
        case 9:
            return 1000000000uL;
        case 10:
            return 10000000000uL;
        default:
            return PowerOfTen((byte)(pow - 10)) * PowerOfTen(10);
        }
    }

    /// <summary>
    /// Scales the stored tick count to a fixed 7-digit fraction. The multiplier is 10^(7 - scale),
    /// where the scale is the Time's first byte. For example, scale 3 gives exponent 4 and a
    /// multiplier of 10000, so a stored count of 123 becomes 1230000. Scale 7 leaves the count
    /// unchanged.
    /// </summary>
    internal unsafe static long TimeScaledTicks(SelsaRen.EngineCore.Time* time)
    {
        // The subtraction is done on uint and narrowed to byte. Scales 0 to 7 give exponents 7
        // down to 0.
        byte exponent = (byte)(7u - *(byte*)time);
        ulong multiplier;
        switch (exponent)
        {
        case 0:
            multiplier = 1uL;
            break;
        case 1:
            multiplier = 10uL;
            break;
        case 2:
            multiplier = 100uL;
            break;
        case 3:
            multiplier = 1000uL;
            break;
        case 4:
            multiplier = 10000uL;
            break;
        case 5:
            multiplier = 100000uL;
            break;
        case 6:
            multiplier = 1000000uL;
            break;
        case 7:
            multiplier = 10000000uL;
            break;
        case 8:
            multiplier = 100000000uL;
            break;
        case 9:
            multiplier = 1000000000uL;
            break;
        case 10:
            multiplier = 10000000000uL;
            break;
        default:
            // Same split as PowerOfTen for exponents above 10: 10^(exponent - 10) times 10^10.
            multiplier = PowerOfTen((byte)(exponent - 10)) * PowerOfTen(10);
            break;
        }
        // The multiplier is cast to long before multiplying the signed tick count from
        // ReadTimeTicks.
        return ReadTimeTicks(time) * (long)multiplier;
    }

    /// <summary>
    /// Returns the raw first 16 bits of the value with no decoding.
    /// </summary>
    internal unsafe static ushort ReadSmallDateTimeRaw(SelsaRen.EngineCore.SmallDateTime* value)
    {
        return *(ushort*)value;
    }

    /// <summary>
    /// Stores the visitor's address in the invoker's first 8 bytes, so the invoker refers to that
    /// visitor. The visitor must outlive the invoker's use.
    /// </summary>
    internal unsafe static boost.detail.variant.BinaryDataInvokeVisitor* SetVariantVisitor(boost.detail.variant.BinaryDataInvokeVisitor* invoker, boost.detail.variant.BinaryDataVisitor* visitor)
    {
        *(long*)invoker = (long)visitor;
        return invoker;
    }

    /// <summary>
    /// Reinterprets raw variant storage as inline binary data.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* AsBinaryData(void* storage)
    {
        return (SelsaRen.Common.BinaryData*)storage;
    }

    /// <summary>
    /// Returns v unchanged; the int argument plays no part.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* PassThroughBinaryData(SelsaRen.Common.BinaryData* v, int unused)
    {
        return v;
    }

    /// <summary>
    /// Reads the referenced binary-data address from the reference's first 8 bytes.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ReadBinaryDataPointer(boost.detail.BinaryDataReference* reference)
    {
        return (SelsaRen.Common.BinaryData*)(*(long*)reference);
    }

    /// <summary>
    /// Counterpart of ReadBinaryDataPointer: writes v's address into the first 8 bytes, so a later
    /// read returns v.
    /// </summary>
    internal unsafe static boost.detail.BinaryDataReference* WriteBinaryDataPointer(boost.detail.BinaryDataReference* reference, SelsaRen.Common.BinaryData* v)
    {
        *(long*)reference = (long)v;
        return reference;
    }

    /// <summary>
    /// Returns v unchanged.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* IdentityBinaryData(SelsaRen.Common.BinaryData* v)
    {
        return v;
    }

    /// <summary>
    /// Matching type: operand returned unchanged.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* UnwrapBinaryDataVisitor(boost.detail.variant.BinaryDataVisitor* visitor, SelsaRen.Common.BinaryData* operand)
    {
        return operand;
    }

    /// <summary>
    /// Matching type: operand returned unchanged.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* UnwrapBinaryDataVariant(boost.detail.variant.BinaryDataInvokeVisitor* invoker, SelsaRen.Common.BinaryData* operand, int unused)
    {
        return operand;
    }

    /// <summary>
    /// Reads the held binary-data address from the holder's first 8 bytes.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ReadBinaryDataBvl(boost.detail.variant.BinaryDataHolder* holder)
    {
        return (SelsaRen.Common.BinaryData*)(*(long*)holder);
    }

    /// <summary>
    /// Same read as ReadBinaryDataBvl, in the invoker-visitor signature.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ReadBinaryDataFromBvlVariant(boost.detail.variant.BinaryDataInvokeVisitor* invoker, boost.detail.variant.BinaryDataHolder* operand, int unused)
    {
        return (SelsaRen.Common.BinaryData*)(*(long*)operand);
    }

    /// <summary>
    /// Reinterprets storage as a binary-data holder, which is the layout used when the value is
    /// held by pointer.
    /// </summary>
    internal unsafe static boost.detail.variant.BinaryDataHolder* AsBvl(void* storage)
    {
        return (boost.detail.variant.BinaryDataHolder*)storage;
    }

    /// <summary>
    /// Sign rule again: non-negative internal_which means inline binary data at storage, and
    /// negative means the first 8 bytes of storage hold its address.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ExtractBinaryDataFromStorage(int internal_which, boost.detail.variant.BinaryDataInvokeVisitor* visitor, void* storage, SelsaRen.Common.BinaryData* value, boost.mpl.LogicalTagM tag)
    {
        if (internal_which >= 0)
        {
            return (SelsaRen.Common.BinaryData*)storage;
        }
        return (SelsaRen.Common.BinaryData*)(*(long*)storage);
    }

    /// <summary>
    /// Reinterprets storage as an inline text pointer.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* AsTextPointer(void* storage)
    {
        return (SelsaRen.EngineCore.textptr*)storage;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromTextPointerVisitor(boost.detail.variant.BinaryDataVisitor* visitor, SelsaRen.EngineCore.textptr* operand)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromTextPointerVariant(boost.detail.variant.BinaryDataInvokeVisitor* invoker, SelsaRen.EngineCore.textptr* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Reads the held text-pointer address from the holder's first 8 bytes.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.textptr* ReadTextPointerBvm(boost.detail.variant.TextPointerHolder* holder)
    {
        return (SelsaRen.EngineCore.textptr*)(*(long*)holder);
    }

    /// <summary>
    /// Type mismatch on a held text pointer: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromBvmVariant(boost.detail.variant.BinaryDataInvokeVisitor* invoker, boost.detail.variant.TextPointerHolder* operand, int unused)
    {
        return null;
    }

    /// <summary>
    /// Reinterprets storage as a text-pointer holder.
    /// </summary>
    internal unsafe static boost.detail.variant.TextPointerHolder* AsBvm(void* storage)
    {
        return (boost.detail.variant.TextPointerHolder*)storage;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* VisitTextPointerAsBinaryDataVariant(int internal_which, boost.detail.variant.BinaryDataInvokeVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* value, boost.mpl.LogicalTagM tag)
    {
        return null;
    }

    /// <summary>
    /// Type mismatch: returns null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromTextPointerDdVariant(int internal_which, boost.detail.variant.BinaryDataInvokeVisitor* visitor, void* storage, SelsaRen.EngineCore.textptr* t, boost.BoostOpaque43.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ApplyVisitorToBinaryDataVariant(int internal_which, boost.detail.variant.BinaryDataInvokeVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.BoostOpaque43.has_fallback_type_ fallback, int unused)
    {
        return null;
    }

    /// <summary>
    /// No state is reset here, and the cached category fields keep their values.
    /// </summary>
    internal static void ResetState()
    {
    }

    /// <summary>
    /// Default result for the invoker-visitor binary-data lookup: always null.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* DefaultBinaryDataVariant()
    {
        return null;
    }

    /// <summary>
    /// Returns null for every input.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* ApplyVisitorUnrolledBinaryDataVariant(int internal_which, int logical_which, boost.detail.variant.BinaryDataInvokeVisitor* visitor, void* storage, boost.mpl.LogicalTagU tag, boost.BoostOpaque43.has_fallback_type_ fallback, boost.mpl.EqualityTag* first, boost.detail.variant.ContentBer* last)
    {
        return null;
    }

    /// <summary>
    /// Returns p unchanged.
    /// </summary>
    internal unsafe static boost.mpl.LogicalTagU* IdentityBuPointer(boost.mpl.LogicalTagU* p)
    {
        return p;
    }

    /// <summary>
    /// Builds default-valued tag and fallback objects and passes null for both first and last. The
    /// whole dispatch is then forwarded to DispatchBinaryDataVariantVisitor, so the result depends
    /// only on internal_which, logical_which, the visitor and the storage.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* DispatchVariantBinaryData(int internal_which, int logical_which, boost.detail.variant.BinaryDataInvokeVisitor* visitor, void* storage)
    {
        boost.BoostOpaque43.has_fallback_type_ fallback = default(boost.BoostOpaque43.has_fallback_type_);
        boost.mpl.LogicalTagM tag = default(boost.mpl.LogicalTagM);
        return DispatchBinaryDataVariantVisitor(internal_which, logical_which, visitor, storage, tag, fallback, null, null);
    }

    /// <summary>
    /// Returns the aligned storage's own address, which is where the variant's value begins.
    /// </summary>
    internal unsafe static void* AsAlignedStorage(boost.detail.aligned_storage.AlignedStorage* storage)
    {
        return storage;
    }

    /// <summary>
    /// Returns the same address typed as void*.
    /// </summary>
    internal unsafe static void* AsBvi(boost.BoostOpaque09* value)
    {
        return value;
    }

    /// <summary>
    /// True only when the variant's first 32-bit field is negative. That is the encoding that
    /// DecodeSignMagnitude maps back to an index.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNegativeSign(boost.BoostOpaque43* variant)
    {
        return *(int*)variant < 0;
    }

    /// <summary>
    /// Non-negative values are returned as they are, and negative ones are mapped by -1 - which.
    /// For example, -1 becomes 0 and -3 becomes 2, while 2 stays 2. This means index 0 has two
    /// encodings, 0 and -1.
    /// </summary>
    internal unsafe static int DecodeSignMagnitude(boost.BoostOpaque43* variant)
    {
        int which = *(int*)variant;
        if (which < 0)
        {
            return -1 - which;
        }
        return which;
    }

    /// <summary>
    /// The error is neither inspected nor rethrown here; the call returns immediately.
    /// </summary>
    internal unsafe static void HandleException(std.exception* error)
    {
    }

    /// <summary>
    /// Conversion is left entirely to ConvertToBinaryData.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromDd(boost.BoostOpaque43* operand)
    {
        return ConvertToBinaryData(operand);
    }

    /// <summary>
    /// Performs the same call as BinaryDataFromDd, so both give the same result for the same
    /// operand.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromDdCopy(boost.BoostOpaque43* operand)
    {
        return ConvertToBinaryData(operand);
    }

    /// <summary>
    /// The control block's address is reinterpreted as the variant type before conversion, so its
    /// layout must start the way the variant does.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* BinaryDataFromControlBlock(SelsaRen.EngineCore.ControlBlock* block)
    {
        return ConvertToBinaryData((boost.BoostOpaque43*)block);
    }

    /// <summary>
    /// Pure reinterpretation: the DateTimeOffset is read through the DateTime2 layout at the same
    /// address, with no conversion.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.DateTime2* DateTimeOffsetAsDateTime2(SelsaRen.EngineCore.DateTimeOffset* value)
    {
        return (SelsaRen.EngineCore.DateTime2*)value;
    }

    /// <summary>
    /// Reads the first 32 bits and returns them as uint. A negative int keeps its bit pattern, for
    /// example -1 becomes 4294967295.
    /// </summary>
    internal unsafe static uint DateTimeRawBits(SelsaRen.EngineCore.DateTime* value)
    {
        return (uint)(*(int*)value);
    }

    /// <summary>
    /// Address reinterpretation only; no data is converted.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* TextPointerAsBinaryData(SelsaRen.EngineCore.textptr* value)
    {
        return (SelsaRen.Common.BinaryData*)value;
    }

    /// <summary>
    /// Address reinterpretation only.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* DecimalAsBinaryData(SelsaRen.EngineCore.Decimal* value)
    {
        return (SelsaRen.Common.BinaryData*)value;
    }

    /// <summary>
    /// Address reinterpretation only.
    /// </summary>
    internal unsafe static SelsaRen.Common.BinaryData* XmlDataAsBinaryData(SelsaRen.EngineCore.XmlData* value)
    {
        return (SelsaRen.Common.BinaryData*)value;
    }

    /// <summary>
    /// No release work is done for this type.
    /// </summary>
    internal unsafe static void ReleaseDateTimeOffset(SelsaRen.EngineCore.DateTimeOffset* value)
    {
    }

    /// <summary>
    /// The scale picks a width of 3 (scale 0 to 2), 4 (scale 3 to 4) or 5 (scale 5 and above), and
    /// 3 is then added. For example, scale 4 gives 4 + 3 = 7, and scale 7 gives 5 + 3 = 8. The
    /// thresholds are the same as in ScaleToByteCount.
    /// </summary>
    internal unsafe static ulong DecimalStorageSize(byte scale)
    {
        ulong size;
        if (scale < 3)
        {
            size = 3uL;
        }
        else
        {
            long bytes;
            if (scale < 5)
            {
                bytes = 4L;
            }
            else
            {
                bytes = 5L;
            }
            size = (ulong)bytes;
        }
        return size + 3uL;
    }

    /// <summary>
    /// The scale is the first byte of the Time value. TimeScaledTicks and TimeStorageSize read the
    /// same byte.
    /// </summary>
    internal unsafe static byte ReadTimeScale(SelsaRen.EngineCore.Time* time)
    {
        return *(byte*)time;
    }

    /// <summary>
    /// No release work is done for these types.
    /// </summary>
    internal unsafe static void ReleaseDateTime2(SelsaRen.EngineCore.DateTime2* value)
    {
    }

    internal unsafe static void ReleaseDate(SelsaRen.EngineCore.Date* value)
    {
    }

    internal unsafe static void ReleaseTime(SelsaRen.EngineCore.Time* value)
    {
    }

    /// <summary>
    /// Maps a scale to 3, 4 or 5 bytes with the thresholds 3 and 5. For example, scale 0 gives 3,
    /// scale 3 gives 4, and scale 6 gives 5. Any scale of 5 or more, including values above 7,
    /// gives 5.
    /// </summary>
    internal unsafe static ulong ScaleToByteCount(byte scale)
    {
        ulong result;
        if (scale < 3)
        {
            result = 3uL;
        }
        else
        {
            long bytes;
            if (scale < 5)
            {
                bytes = 4L;
            }
            else
            {
                bytes = 5L;
            }
            result = (ulong)bytes;
        }
        return result;
    }

    /// <summary>
    /// Applies the ScaleToByteCount mapping to the scale byte read from the Time itself. For
    /// example, a Time with scale 4 needs 4 bytes.
    /// </summary>
    internal unsafe static ulong TimeStorageSize(SelsaRen.EngineCore.Time* time)
    {
        byte scale = *(byte*)time;
        ulong size;
        if (scale < 3)
        {
            size = 3uL;
        }
        else
        {
            long bytes;
            if (scale < 5)
            {
                bytes = 4L;
            }
            else
            {
                bytes = 5L;
            }
            size = (ulong)bytes;
        }
        return size;
    }

    /// <summary>
    /// A zero-length buffer and a length above cchMax are both rejected with the same error code,
    /// -2147024809, and any other length returns 0. The | evaluates both tests, which gives the
    /// same result as || here. pszDest itself is not examined.
    /// </summary>
    internal unsafe static int ValidateStringBuffer2(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int hr = 0;
        if (cchDest == 0uL | cchDest > cchMax)
        {
            hr = -2147024809;
        }
        return hr;
    }

    /// <summary>
    /// Reads only the first 8 bytes of the holder, which hold the reader's address. No other holder
    /// field is read or changed.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.LogSourceSequentialReader* ReadLogSourceReader(std.SequentialReaderSharedPtr* holder)
    {
        return (SelsaRen.EngineCore.LogSourceSequentialReader*)(*(long*)holder);
    }

    /// <summary>
    /// Same first-8-byte read for the other holder type.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.LogSourceSequentialReader* ReadLogSourceReaderAlt(std.ReaderHolder* holder)
    {
        return (SelsaRen.EngineCore.LogSourceSequentialReader*)(*(long*)holder);
    }

    /// <summary>
    /// Same rule as ValidateStringBuffer2: cchDest must be between 1 and cchMax, otherwise
    /// -2147024809 is returned.
    /// </summary>
    internal unsafe static int ValidateStringBufferChecked(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int hr = 0;
        if (cchDest == 0uL | cchDest > cchMax)
        {
            hr = -2147024809;
        }
        return hr;
    }

    /// <summary>
    /// Each Refresh method overwrites one cached field with a fresh category. The first two both
    /// take the system category, and the third takes the generic one.
    /// </summary>
    internal unsafe static void RefreshFirstCache()
    {
        firstCachedCategory = GetSystemErrorCategory();
    }

    internal unsafe static void RefreshSecondCache()
    {
        secondCachedCategory = GetSystemErrorCategory();
    }

    internal unsafe static void RefreshThirdCache()
    {
        thirdCachedCategory = GetGenericErrorCategory();
    }

    /// <summary>
    /// Same length rule as the other ValidateStringBuffer variants.
    /// </summary>
    internal unsafe static int ValidateStringBufferLength(char* pszDest, ulong cchDest, ulong cchMax)
    {
        int hr = 0;
        if (cchDest == 0uL | cchDest > cchMax)
        {
            hr = -2147024809;
        }
        return hr;
    }

    /// <summary>
    /// p must come from an aligned allocation, because _aligned_free cannot release blocks from
    /// ordinary allocators.
    /// </summary>
    internal unsafe static void FreeAlignedBuffer(void* p)
    {
        _aligned_free(p);
    }

    /// <summary>
    /// The iterator's first 8 bytes hold a node address, and the node's value starts 32 bytes into
    /// the node.
    /// </summary>
    internal unsafe static std.TreeNodeValue* GetNodeValuePointer(std.NativeBlock8Bytes31* iterator)
    {
        return (std.TreeNodeValue*)(*(long*)iterator + 32L);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NodeNotEquals(std.NativeBlock8Bytes20* node, std.NativeBlock8Bytes20* _Right)
    {
        // Iterators are compared by the node address in their first 8 bytes, never by the values
        // those nodes hold.
        return *(long*)node != *(long*)_Right;
    }

    /// <summary>
    /// Only the node address is copied; other bytes of target are left unchanged.
    /// </summary>
    internal unsafe static std.NativeBlock8Bytes31* CopyIteratorState(std.TreeConstIterator* source, std.NativeBlock8Bytes31* target)
    {
        *(long*)target = *(long*)source;
        return target;
    }

    /// <summary>
    /// Returns the address held in the holder's first 8 bytes.
    /// </summary>
    internal unsafe static SelsaRen.EngineCore.LogSource* ReadLogSource(std.LogSourceSharedPtr* holder)
    {
        return (SelsaRen.EngineCore.LogSource*)(*(long*)holder);
    }

    /// <summary>
    /// Assignment is delegated to AssignNode with both headers viewed as allocator owners, and
    /// target is returned for chaining.
    /// </summary>
    internal unsafe static std.TreeHeader* CopyTreeHeader(std.TreeHeader* target, std.TreeHeader* _Right)
    {
        AssignNode((std.AllocatorOwner*)target, (std.AllocatorOwner*)_Right);
        return target;
    }

    /// <summary>
    /// Same +32 node offset as GetNodeValuePointer.
    /// </summary>
    internal unsafe static std.TreeNodeValue* GetNodeValuePointerAlt(std.NativeBlock8Bytes31* iterator)
    {
        return (std.TreeNodeValue*)(*(long*)iterator + 32L);
    }

    /// <summary>
    /// Only _Pnode is stored in the iterator, and _Plist is not recorded anywhere.
    /// </summary>
    internal unsafe static std.NativeBlock8Bytes31* SetIteratorNode(std.NativeBlock8Bytes31* iterator, std.StringKeyTreeNode* _Pnode, std.NativeBlock16Bytes75* _Plist)
    {
        *(long*)iterator = (long)_Pnode;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NodeEquals(std.NativeBlock8Bytes20* node, std.NativeBlock8Bytes20* _Right)
    {
        // Equal when both refer to the same node address.
        return *(long*)node == *(long*)_Right;
    }

    internal unsafe static std.NativeBlock8Bytes20* ResetNodeVisit(std.NativeBlock8Bytes20* node)
    {
        // Work is delegated to ResetNodeVisitCore on the same address viewed as a larger block,
        // and node is returned for chaining.
        ResetNodeVisitCore((std.NativeBlock8Bytes60*)node);
        return node;
    }

    internal unsafe static std.TreeNodeValue* GetNodeValueAddress(std.NativeBlock8Bytes20* node)
    {
        // Same +32 offset from the node address, read from this block type.
        return (std.TreeNodeValue*)(*(long*)node + 32L);
    }

    /// <summary>
    /// Same address as AsTreeListHandle returns, viewed as a node-pointer slot.
    /// </summary>
    internal unsafe static std.StringKeyTreeNode** AsTreeNodeHandle(std.NativeBlock16Bytes1* storage)
    {
        return (std.StringKeyTreeNode**)storage;
    }

    /// <summary>
    /// Same address as AsTreeNodeHandle returns, viewed as a list block.
    /// </summary>
    internal unsafe static std.NativeBlock16Bytes75* AsTreeListHandle(std.NativeBlock16Bytes1* storage)
    {
        return (std.NativeBlock16Bytes75*)storage;
    }

    internal unsafe static void FreeTreeStorage(std.NativeBlock16Bytes1* storage)
    {
        // Passes the node address stored in the first 8 bytes, together with the fixed values 1
        // and 120, to DeallocateBlock.
        DeallocateBlock(*(long*)storage, 1uL, 120uL);
    }

    internal unsafe static std.StringKeyTreeNode** ReadTreeNodeHandle(std.TreeConstIterator* iterator)
    {
        // Returns the iterator's stored address, typed as a pointer to a node pointer.
        return (std.StringKeyTreeNode**)(*(long*)iterator);
    }

    /// <summary>
    /// No properties are copied, and target, source and destination are all left as they were.
    /// </summary>
    internal unsafe static void CopySourceProperties(std.SizedBlock24_082* target, SelsaRen.EngineCore.SourceProperties* source, SelsaRen.EngineCore.SourceProperties* destination)
    {
    }
}
