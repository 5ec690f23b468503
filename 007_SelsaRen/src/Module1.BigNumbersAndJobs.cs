/*
 * Static helpers in this class handle several jobs: big-number and buffer assignment through vpk,
 * vpi and tmn; reads, writes and swaps of pointer slots; saturating buffer allocation; and GC
 * handle slots that keep managed loggers and workers alive. They also forward job progress to the
 * managed user interface and answer fixed type and size questions for database field kinds. Most
 * helpers treat a struct pointer as one 64-bit word and read, write or swap that word directly.
 * The job methods share one static object, SelsaRen.Log.CoreEngineer.UserInterfaceObject, and each
 * returns early while it is null. The engine pointer lives in the static kij: GetEngineImpl
 * creates it on demand and ResetEngineImpl tears it down.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using SelsaRen.Common;
using SelsaRen.EngineCore;
using boost;
using std;
using CryptoPP;

internal partial class Module1
{
	/// <summary>
	/// Copies A_1 into a by reinterpreting both as CryptoPP.bnr and calling vpk, then returns the
	/// destination so calls chain like an assignment operator; the other vpk-based methods here
	/// share this shape.
	/// </summary>
	[SpecialName]
	internal static unsafe bnl* AssignBigNumberFromBigNumber(bnl* a, bnl* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnp* AssignBigNumberFromPointer(bnp* a, bnp* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	/// <summary>
	/// Same assignment pattern, but through CryptoPP.bnt and vpi; the other vpi-based methods
	/// differ only in the pointer type they accept.
	/// </summary>
	[SpecialName]
	internal static unsafe bmz* AssignBigNumberFromBmz(bmz* a, bmz* A_1)
	{
		vpi((CryptoPP.bnt*) a, (CryptoPP.bnt*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnc* AssignBigNumberFromBnc(bnc* a, bnc* A_1)
	{
		vpi((CryptoPP.bnt*) a, (CryptoPP.bnt*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bng* AssignBigNumberFromBng(bng* a, bng* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnj* AssignBigNumberFromBnj(bnj* a, bnj* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnm* AssignBigNumberFromBnm(bnm* a, bnm* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bna* AssignBigNumberFromBna(bna* a, bna* A_1)
	{
		vpi((CryptoPP.bnt*) a, (CryptoPP.bnt*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnd* AssignBigNumberFromBnd(bnd* a, bnd* A_1)
	{
		vpi((CryptoPP.bnt*) a, (CryptoPP.bnt*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnh* AssignBigNumberFromBnh(bnh* a, bnh* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnk* AssignBigNumberFromBnk(bnk* a, bnk* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bnn* AssignBigNumberFromBnn(bnn* a, bnn* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bne* AssignBigNumberFromBne(bne* a, bne* A_1)
	{
		vpi((CryptoPP.bnt*) a, (CryptoPP.bnt*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe bno* AssignBigNumberFromBno(bno* a, bno* A_1)
	{
		vpk((CryptoPP.bnr*) a, (CryptoPP.bnr*) A_1);
		return a;
	}

	/// <summary>
	/// Returns the destination without reading A_1, so nothing from the source is transferred;
	/// AssignAlgorithm and AssignClonable behave the same way.
	/// </summary>
	[SpecialName]
	internal static unsafe CryptoPP.HashTransformation* AssignHashTransformation(CryptoPP.HashTransformation* a, CryptoPP.HashTransformation* A_1)
	{
		return a;
	}

	internal static unsafe void ReleaseHashTransformation(CryptoPP.HashTransformation* a)
	{
	}

	[SpecialName]
	internal static unsafe CryptoPP.Algorithm* AssignAlgorithm(CryptoPP.Algorithm* a, CryptoPP.Algorithm* A_1)
	{
		return a;
	}

	[SpecialName]
	internal static unsafe CryptoPP.Clonable* AssignClonable(CryptoPP.Clonable* a, CryptoPP.Clonable* A_1)
	{
		return a;
	}

	/// <summary>
	/// Chooses the order from BitConverter.IsLittleEndian, so on a little-endian host such as x64
	/// it returns LITTLE_ENDIAN_ORDER.
	/// </summary>
	internal static CryptoPP.ByteOrder GetNativeByteOrder()
	{
		return BitConverter.IsLittleEndian ? CryptoPP.ByteOrder.LITTLE_ENDIAN_ORDER : CryptoPP.ByteOrder.BIG_ENDIAN_ORDER;
	}

	/// <summary>
	/// Clears the slot's first 64-bit word before vqq runs, so vqq starts from an empty slot rather
	/// than leftover bytes; returns a for chaining.
	/// </summary>
	[SpecialName]
	internal static unsafe BoostOpaque18* AssignFunctionSlot(BoostOpaque18* a, BoostOpaque18* f)
	{
		*(long*) a = 0L;
		vqq(a, f);
		return a;
	}

	/// <summary>
	/// Masks off the lowest bit of the slot's first word before treating it as a pointer, so
	/// 0x70001001 becomes 0x70001000 and whatever the low bit holds never reaches the returned
	/// address.
	/// </summary>
	internal static unsafe boost.detail.function.bri* GetFunctionManager(BoostOpaque18* a)
	{
		return (boost.detail.function.bri*) (*(long*) a & -2L);
	}

	/// <summary>
	/// Returns _Val unchanged; the buffer argument is not read.
	/// </summary>
	internal static unsafe char* AssignCharPointer(StringBuffer* a, char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// This helper and IdentityCharPointerAlt return their argument unchanged.
	/// </summary>
	internal static unsafe char* IdentityCharPointer(char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Returns null for a zero count without allocating; otherwise asks AllocateFileBuffer for n *
	/// 8 bytes, for example 24 bytes when n = 3. Counts above 2305843009213693951 (2^61 - 1) would
	/// overflow that product, so the request saturates to ulong.MaxValue instead. vqs(n) runs
	/// first, even for zero.
	/// </summary>
	internal static unsafe ulong* AllocateBrqBuffer(brq* a, ulong n, void* __unnamed001)
	{
		vqs(n);
		if (n == 0L)
			return (ulong*) 0L;
		return (ulong*) AllocateFileBuffer(n > 2305843009213693951uL ? 18446744073709551615uL : n * 8uL);
	}

	/// <summary>
	/// Same scheme for 4-byte elements: the limit 4611686018427387903 is 2^62 - 1, the largest
	/// count whose product with 4 fits in a ulong, so n = 5 requests 20 bytes and any larger count
	/// requests ulong.MaxValue.
	/// </summary>
	internal static unsafe uint* AllocateBrrBuffer(brr* a, ulong n, void* __unnamed001)
	{
		vqt(n);
		if (n == 0L)
			return (uint*) 0L;
		return (uint*) AllocateFileBuffer(n <= 4611686018427387903uL ? n * 4uL : 18446744073709551615uL);
	}

	internal static unsafe void ReleaseUlongPointer(ulong* _Ptr)
	{
	}

	/// <summary>
	/// Copies the 64-bit value at _Val into _Ptr; a null destination makes the call a no-op, and
	/// _Val is only read when _Ptr is non-null.
	/// </summary>
	internal static unsafe void CopyUlongPointer(ulong* _Ptr, ulong* _Val)
	{
		if (_Ptr == null)
			return;
		*(long*) _Ptr = *(long*) _Val;
	}

	internal static unsafe char* IdentityCharPointerAlt(char* _Val)
	{
		return _Val;
	}

	internal static unsafe void ReleaseAtyHandle(aty* a)
	{
	}

	/// <summary>
	/// Each Get...From... helper reads the first 64-bit word of the given struct and returns it as
	/// a typed pointer; a itself is not checked for null.
	/// </summary>
	internal static unsafe qe* GetQeFromCaq(caq* a)
	{
		return *(qe**) a;
	}

	internal static unsafe BackupFile* GetBackupFileFromCar(car* a)
	{
		return *(BackupFile**) a;
	}

	internal static unsafe qe* GetQeFromCas(cas* a)
	{
		return *(qe**) a;
	}

	internal static unsafe BackupFile* GetBackupFileFromCat(cat* a)
	{
		return *(BackupFile**) a;
	}

	/// <summary>
	/// Returns 0 when cchDest lies in 1..cchMax and a negative error code otherwise: cchDest = 0
	/// fails, cchDest = cchMax passes, cchMax + 1 fails. pszDest is not examined, and the Alt, Wby
	/// and Whc variants are identical.
	/// </summary>
	internal static unsafe int CheckStringCopyBounds(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int num = 0;
		if (cchDest == 0L || cchDest > cchMax)
			num = -2147024809;
		return num;
	}

	/// <summary>
	/// Wraps the raw pointer in a managed BinaryDataHandle; WrapBoq builds the same handle type
	/// from a NativeBinaryData pointer.
	/// </summary>
	internal static unsafe BinaryDataHandle WrapBinaryData(BinaryData* ptr)
	{
		return new BinaryDataHandle(ptr);
	}

	internal static unsafe BinaryDataHandle WrapBoq(NativeBinaryData* ptr)
	{
		return new BinaryDataHandle(ptr);
	}

	internal static unsafe BinaryData* GetBinaryDataFromBrd(brd* a)
	{
		return *(BinaryData**) a;
	}

	internal static unsafe BinaryData* GetBinaryDataFromBoq(NativeBinaryData* a)
	{
		return *(BinaryData**) a;
	}

	internal static unsafe int CheckStringCopyBoundsAlt(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int num = 0;
		if (cchDest == 0L || cchDest > cchMax)
			num = -2147024809;
		return num;
	}

	/// <summary>
	/// Reads the owned pointer, zeroes the slot, and only then passes the old pointer to abow, so
	/// the slot no longer refers to memory being freed; an already-empty slot frees nothing.
	/// </summary>
	internal static unsafe void ResetAndFreePointer(OwnedByteBuffer* a, void* A_1)
	{
		byte* numPtr = *(byte**) a;
		*(long*) a = 0L;
		if (numPtr == null)
			return;
		abow((void*) numPtr);
	}

	/// <summary>
	/// Overwrites the slot with _Ptr; whatever pointer it held before is replaced, not freed.
	/// </summary>
	internal static unsafe OwnedByteBuffer* AssignBytePointer(OwnedByteBuffer* a, byte* _Ptr)
	{
		*(long*) a = (long) _Ptr;
		return a;
	}

	internal static unsafe byte** IdentityBytePointerRef(byte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Exchanges the two pointer values through a temporary; SwapBytePointersAlt and SwapJpPointers
	/// do the same on the first word.
	/// </summary>
	internal static unsafe void SwapBytePointers(byte** _Left, byte** _Right)
	{
		byte* numPtr = *(byte**) _Left;
		*(long*) _Left = (long) *(byte**) _Right;
		*(long*) _Right = (long) numPtr;
	}

	internal static unsafe void SwapBytePointersAlt(byte** _Left, byte** _Right)
	{
		byte* numPtr = *(byte**) _Left;
		*(long*) _Left = (long) *(byte**) _Right;
		*(long*) _Right = (long) numPtr;
	}

	/// <summary>
	/// Returns its argument; the two BufferBase swap helpers after it do nothing, so both objects
	/// keep their contents.
	/// </summary>
	internal static unsafe BufferBase* IdentityJo(BufferBase* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void SwapJoNoOp(BufferBase* _Left, BufferBase* _Right)
	{
	}

	internal static unsafe void SwapJoNoOpAlt(BufferBase* _Left, BufferBase* _Right)
	{
	}

	internal static unsafe void SwapJpPointers(OwnedByteBuffer* a, OwnedByteBuffer* _Right)
	{
		byte* numPtr = *(byte**) a;
		*(long*) a = (long) *(byte**) _Right;
		*(long*) _Right = (long) numPtr;
	}

	/// <summary>
	/// Delegates the resize entirely to vxv.
	/// </summary>
	internal static unsafe void ResizeBinaryData(BinaryData* a, ulong size)
	{
		vxv(a, size);
	}

	/// <summary>
	/// Orders two null flags. Both null gives 0, only left null gives ~0 = -1, only right null
	/// gives 1, and neither null gives 2, a value distinct from the three null outcomes.
	/// </summary>
	internal static int CompareNullFlags([MarshalAs(UnmanagedType.U1)] bool isLeftNull, [MarshalAs(UnmanagedType.U1)] bool isRightNull)
	{
		if (isLeftNull)
		{
			int num = 0;
			if (!isRightNull)
				num = ~num;
			return num;
		}
		return !isRightNull ? 2 : 1;
	}

	/// <summary>
	/// True when the block's first 64-bit word is non-zero; HasNonNullAya applies the same test to
	/// a NativeBlob.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasNonNullAuj(SizedBlock16_012* a)
	{
		return 0 != *(long*) a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasNonNullAya(NativeBlob* a)
	{
		return 0 != *(long*) a;
	}

	/// <summary>
	/// The Column, DatabaseField and FilestreamEntry lookups read the first word the same way;
	/// GetDatabaseFieldFromAycAlt matches GetDatabaseFieldFromAyc exactly.
	/// </summary>
	internal static unsafe Column* GetColumnFromBar(bar* a)
	{
		return *(Column**) a;
	}

	internal static unsafe DatabaseField* GetDatabaseFieldFromAyc(NativeField* a)
	{
		return *(DatabaseField**) a;
	}

	internal static unsafe FilestreamEntry* GetFilestreamEntryFromCcc(ccc* a)
	{
		return *(FilestreamEntry**) a;
	}

	internal static unsafe FilestreamEntry* GetFilestreamEntryFromAuj(SizedBlock16_012* a)
	{
		return *(FilestreamEntry**) a;
	}

	internal static unsafe DatabaseField* GetDatabaseFieldFromBrg(brg* a)
	{
		return *(DatabaseField**) a;
	}

	internal static unsafe Column* GetColumnFromCcf(ccf* a)
	{
		return *(Column**) a;
	}

	internal static unsafe DatabaseField* GetDatabaseFieldFromAycAlt(NativeField* a)
	{
		return *(DatabaseField**) a;
	}

	/// <summary>
	/// Wraps the pointer in a managed BlobHandle; WrapCax builds a FileStreamEntry around a
	/// SizedBlock16_012 pointer in the same way.
	/// </summary>
	internal static unsafe BlobHandle WrapCaw(NativeBlob* ptr)
	{
		return new BlobHandle(ptr);
	}

	internal static unsafe FileStreamEntry WrapCax(SizedBlock16_012* ptr)
	{
		return new FileStreamEntry(ptr);
	}

	internal static unsafe SizedBlock16_012* IdentityAuj(SizedBlock16_012* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NativeBlob* IdentityAya(NativeBlob* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Text and XML assignment both reinterpret their operands as BinaryData and reuse tmn,
	/// returning the destination.
	/// </summary>
	[SpecialName]
	internal static unsafe textptr* AssignTextPointer(textptr* a, textptr* A_1)
	{
		tmn((BinaryData*) a, (BinaryData*) A_1);
		return a;
	}

	[SpecialName]
	internal static unsafe XmlData* AssignXmlData(XmlData* a, XmlData* A_1)
	{
		tmn((BinaryData*) a, (BinaryData*) A_1);
		return a;
	}

	internal static unsafe void ReleaseCdm(cdm* a)
	{
	}

	internal static unsafe void ReleaseCdn(cdn* a)
	{
	}

	/// <summary>
	/// Frees the pointer held in the first word through abow when it is non-zero; unlike
	/// ResetAndFreePointer, the slot keeps the old value afterwards.
	/// </summary>
	internal static unsafe void ReleaseFilestreamField(FilestreamField* a)
	{
		long num = *(long*) a;
		if (0L == num)
			return;
		abow((void*) num);
	}

	/// <summary>
	/// Copies data into the field by treating the field as BinaryData and calling tmn.
	/// </summary>
	internal static unsafe FilestreamField* AssignFilestreamData(FilestreamField* a, BinaryData* data)
	{
		tmn((BinaryData*) a, data);
		return a;
	}

	/// <summary>
	/// Returns the pointer whose target value is the smaller one. When *_Right &gt;= *_Left it
	/// returns _Left, so ties keep _Left; with *_Left = 7 and *_Right = 3 it returns _Right.
	/// </summary>
	internal static unsafe ulong* MaxUlongPointer(ulong* _Left, ulong* _Right)
	{
		return *_Right >= *_Left ? _Left : _Right;
	}

	internal static unsafe int CheckStringCopyBoundsWby(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int num = 0;
		if (cchDest == 0L || cchDest > cchMax)
			num = -2147024809;
		return num;
	}

	/// <summary>
	/// Same selection for int targets: *_Left = -2 and *_Right = 5 returns _Left. The checked
	/// context has no effect because only a comparison runs.
	/// </summary>
	internal static unsafe int* MaxIntPointer(int* _Left, int* _Right)
	{
		return checked (*_Right >= *_Left ? _Left : _Right);
	}

	/// <summary>
	/// Thin wrappers over Environment.ProcessorCount and the GC collection, finalizer and
	/// memory-pressure calls.
	/// </summary>
	internal static int GetProcessorCount()
	{
		return Environment.ProcessorCount;
	}

	internal static void CollectGarbage()
	{
		GC.Collect();
	}

	internal static void WaitForPendingFinalizers()
	{
		GC.WaitForPendingFinalizers();
	}

	internal static void AddMemoryPressure(long bytesAllocated)
	{
		GC.AddMemoryPressure(bytesAllocated);
	}

	internal static void RemoveMemoryPressure(long bytesAllocated)
	{
		GC.RemoveMemoryPressure(bytesAllocated);
	}

	/// <summary>
	/// Routes a signed byte delta. Positive amounts go to GC.AddMemoryPressure; negative ones are
	/// negated for GC.RemoveMemoryPressure, so -4096 removes 4096. Zero makes no call, which
	/// matters because both GC methods reject non-positive arguments.
	/// </summary>
	internal static void AdjustMemoryPressure(long bytesAllocated)
	{
		if (bytesAllocated > 0L)
			GC.AddMemoryPressure(bytesAllocated);
		else if (bytesAllocated < 0L)
			GC.RemoveMemoryPressure(-bytesAllocated);
	}

	/// <summary>
	/// Every job callback ignores a and forwards to the static UserInterfaceObject, returning
	/// silently when none is set. Here both native LSN values are converted with sbh before
	/// StartingJob receives the range.
	/// </summary>
	internal static unsafe void StartJobWithLsnRange(MiddlewareUserInterface* a, EngineJob job, LSN startLsn, LSN endLsn)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return;
		SelsaRen.Log.Lsn end = sbh(endLsn);
		SelsaRen.Log.Lsn start = sbh(startLsn);
		SelsaRen.Log.CoreEngineer.UserInterfaceObject.StartingJob((SelsaRen.Log.EngineJob) job, start, end);
	}

	/// <summary>
	/// Starts a job measured in steps rather than an LSN range; IncrementJobStep then advances it
	/// one step per call.
	/// </summary>
	internal static unsafe void StartJobWithStepCount(MiddlewareUserInterface* a, EngineJob job, ulong maxSteps)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return;
		SelsaRen.Log.CoreEngineer.UserInterfaceObject.StartingJob((SelsaRen.Log.EngineJob) job, maxSteps);
	}

	internal static unsafe void IncrementJobStep(MiddlewareUserInterface* a, EngineJob job)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return;
		SelsaRen.Log.CoreEngineer.UserInterfaceObject.IncrementStep((SelsaRen.Log.EngineJob) job);
	}

	/// <summary>
	/// Progress is reported either as an LSN converted through sbh, or as a raw ulong in
	/// UpdateJobProgressValue; each calls the matching UpdateProgress overload.
	/// </summary>
	internal static unsafe void UpdateJobProgressLsn(MiddlewareUserInterface* a, EngineJob job, LSN lsn)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return;
		SelsaRen.Log.CoreEngineer.UserInterfaceObject.UpdateProgress((SelsaRen.Log.EngineJob) job, sbh(lsn));
	}

	internal static unsafe void UpdateJobProgressValue(MiddlewareUserInterface* a, EngineJob job, ulong progressDatum)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return;
		SelsaRen.Log.CoreEngineer.UserInterfaceObject.UpdateProgress((SelsaRen.Log.EngineJob) job, progressDatum);
	}

	internal static unsafe void FinishJob(MiddlewareUserInterface* a, EngineJob job)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return;
		SelsaRen.Log.CoreEngineer.UserInterfaceObject.FinishedJob((SelsaRen.Log.EngineJob) job);
	}

	/// <summary>
	/// With no user interface attached, a job is never reported as cancelled, so the caller carries
	/// on.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsJobCancelled(MiddlewareUserInterface* a, EngineJob job)
	{
		if (SelsaRen.Log.CoreEngineer.UserInterfaceObject == null)
			return false;
		return SelsaRen.Log.CoreEngineer.UserInterfaceObject.IsJobCancelled((SelsaRen.Log.EngineJob) job);
	}

	/// <summary>
	/// Passes level and message straight to CoreConfig.RaiseOnMessageLogged; the appender and
	/// logger arguments are not used.
	/// </summary>
	internal static unsafe void RaiseLogMessage(LoggingMessageDelegateLogAppender* a, Logger* __unnamed000, _LoggingLevel level, char* message)
	{
		SelsaRen.Log.CoreConfig.RaiseOnMessageLogged(level, message);
	}

	internal static unsafe void ReleaseLogAppender(LoggingMessageDelegateLogAppender* a)
	{
	}

	/// <summary>
	/// Hands A_0 to vqd as a slot of the same type that AssignFunctionSlot fills; the appender
	/// itself is not used.
	/// </summary>
	internal static unsafe void ForwardLogAppenderCall(LoggingMessageDelegateLogAppender* a, blv* A_0)
	{
		vqd((BoostOpaque18*) A_0);
	}

	/// <summary>
	/// Turns the stored word back into a GCHandle, frees it and zeroes the slot. The slot must have
	/// been filled by AllocateGcHandleForLogger, and it is empty afterwards.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(CoreLoggerHandleSlot* a)
	{
		IntPtr zero = new IntPtr(*(long*) a);
		GCHandle gcHandle = (GCHandle) zero;
		gcHandle.Free();
		*(long*) a = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle for the logger, which keeps the object from being collected
	/// while the handle lives. Stores the handle's value in the slot's first word and returns the
	/// slot.
	/// </summary>
	internal static unsafe CoreLoggerHandleSlot* AllocateGcHandleForLogger(CoreLoggerHandleSlot* a, SelsaRen.Log.CoreLogger t)
	{
		IntPtr intPtr = (IntPtr) GCHandle.Alloc((object) t);
		*(long*) a = (long) intPtr.ToPointer();
		return a;
	}

	/// <summary>
	/// Creates the engine via wfg when kij is null, then returns kij; after ResetEngineImpl this
	/// recreates it on the next call.
	/// </summary>
	internal static unsafe EngineImpl* GetEngineImpl()
	{
		if (Module1.kij == null)
			wfg();
		return Module1.kij;
	}

	internal static void NoOpEngine()
	{
	}

	/// <summary>
	/// Passes the current engine to wfs, clears kij so that GetEngineImpl builds a fresh one, and
	/// sets kii to true.
	/// </summary>
	internal static unsafe void ResetEngineImpl()
	{
		wfs(Module1.kij);
		Module1.kij = (EngineImpl*) null;
		Module1.kii = true;
	}

	/// <summary>
	/// Swaps the two UserInterface pointers through a temporary; SwapLogAppenderPointers does the
	/// same for LogAppender pointers.
	/// </summary>
	internal static unsafe void SwapUserInterfacePointers(SelsaRen.EngineCore.UserInterface** _Left, SelsaRen.EngineCore.UserInterface** _Right)
	{
		SelsaRen.EngineCore.UserInterface* numPtr = *(SelsaRen.EngineCore.UserInterface**) _Left;
		*(long*) _Left = *(long*) _Right;
		*(long*) _Right = (long) numPtr;
	}

	internal static unsafe SelsaRen.EngineCore.UserInterface** IdentityUserInterfaceRef(SelsaRen.EngineCore.UserInterface** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void SwapLogAppenderPointers(LogAppender** _Left, LogAppender** _Right)
	{
		LogAppender* numPtr = *(LogAppender**) _Left;
		*(long*) _Left = *(long*) _Right;
		*(long*) _Right = (long) numPtr;
	}

	internal static unsafe LogAppender** IdentityLogAppenderRef(LogAppender** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ReleaseLogAppenderPointer(LogAppender* a)
	{
	}

	internal static unsafe int CheckStringCopyBoundsWhc(char* pszDest, ulong cchDest, ulong cchMax)
	{
		int num = 0;
		if (cchDest == 0L || cchDest > cchMax)
			num = -2147024809;
		return num;
	}

	/// <summary>
	/// These StringBuffer release helpers do nothing; their arguments are left untouched.
	/// </summary>
	internal static unsafe void ReleaseHlWithAllocator(StringBuffer* A_0, StringBuffer* A_1, UnusedTag A_2)
	{
	}

	internal static unsafe void ReleaseHlRange(StringBuffer* _Left, StringBuffer* _Right)
	{
	}

	internal static unsafe void ReleaseHpWithAllocator(StringBufferHandle* a, StringBuffer* _Al)
	{
	}

	/// <summary>
	/// Copies _Right into a through rmq with 0 and ulong.MaxValue, and returns whatever rmq
	/// returns.
	/// </summary>
	internal static unsafe StringHandle* CopyCaRange(StringHandle* a, StringHandle* _Right)
	{
		return rmq(a, _Right, 0L, unchecked ((ulong) -1L));
	}

	/// <summary>
	/// Makes the same rmq call but skips it when a and _Right are the same object, and always
	/// returns a.
	/// </summary>
	internal static unsafe StringHandle* AssignCaIfDifferent(StringHandle* a, StringHandle* _Right)
	{
		if (a != _Right)
			rmq(a, _Right, 0UL, ulong.MaxValue);
		return a;
	}

	/// <summary>
	/// Maps the first byte of the Time value to a length: below 3 gives 3, 3 or 4 gives 4, and 5 or
	/// above gives 5. For example, 4 gives 4 and 7 gives 5.
	/// </summary>
	internal static unsafe ulong GetTimeLength(Time* time)
	{
		byte num = *(byte*) time;
		return num >= (byte) 3 ? (ulong) (5 > unchecked ((int) num) ? 4 : 5) : 3UL;
	}

	/// <summary>
	/// Fixed sizes that ignore the argument: 8 for the Int64 value here, 4 for the Int32 value
	/// below.
	/// </summary>
	internal static unsafe ulong GetCbzSize(SelsaRen.EngineCore.detail.DetailInt64Value* A_0)
	{
		return 8;
	}

	internal static unsafe ulong GetCbySize(SelsaRen.EngineCore.detail.DetailInt32Value* A_0)
	{
		return 4;
	}

	/// <summary>
	/// Forwards unchanged to GetSqlVariantSize; GetClrSqlTypeSize3 does the same with
	/// GetClrSqlTypeSize.
	/// </summary>
	internal static unsafe ulong GetSqlVariantSize3(SqlVariant* @var)
	{
		return GetSqlVariantSize(@var);
	}

	internal static unsafe ulong GetClrSqlTypeSize3(ClrSqlType* @var)
	{
		return GetClrSqlTypeSize(@var);
	}

	/// <summary>
	/// Recovers the worker from the handle stored by AllocateFieldFactoryWorkerHandle; the cast
	/// throws InvalidCastException if the target is another type.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe SelsaRen.Log.FieldFactoryWorker GetFieldFactoryWorker(FieldFactoryWorkerHandleSlot* a)
	{
		IntPtr intPtr = new IntPtr(*(long*) a);
		GCHandle gcHandle = (GCHandle) intPtr;
		return (SelsaRen.Log.FieldFactoryWorker) gcHandle.Target;
	}

	/// <summary>
	/// Frees the worker's handle and zeroes the slot, so GetFieldFactoryWorker must not be called
	/// on this slot afterwards.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeFieldFactoryWorkerHandle(FieldFactoryWorkerHandleSlot* a)
	{
		IntPtr zero = new IntPtr(*(long*) a);
		GCHandle gcHandle = (GCHandle) zero;
		gcHandle.Free();
		*(long*) a = 0L;
	}

	/// <summary>
	/// Pins the worker with a normal GCHandle and stores the handle's value in the slot's first
	/// word, mirroring the logger version.
	/// </summary>
	internal static unsafe FieldFactoryWorkerHandleSlot* AllocateFieldFactoryWorkerHandle(FieldFactoryWorkerHandleSlot* a, SelsaRen.Log.FieldFactoryWorker t)
	{
		IntPtr intPtr = (IntPtr) GCHandle.Alloc((object) t);
		*(long*) a = (long) intPtr.ToPointer();
		return a;
	}

	/// <summary>
	/// Each trait method returns a constant without reading a: the DatabaseFieldType for its traits
	/// type, or false from the Is...Nullable methods.
	/// </summary>
	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgb(XmlFieldTypeTraits* a)
	{
		return DatabaseFieldType.Xml;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgcNullable(UdtFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgc(UdtFieldTypeTraits* a)
	{
		return DatabaseFieldType.Udt;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgd(VarCharFieldTypeTraits* a)
	{
		return DatabaseFieldType.VarChar;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCge(VarBinaryFieldTypeTraits* a)
	{
		return DatabaseFieldType.VarBinary;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgfNullable(UniqueIdentifierFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgf(UniqueIdentifierFieldTypeTraits* a)
	{
		return DatabaseFieldType.UniqueIdentifier;
	}

	/// <summary>
	/// The SizeA and SizeB pairs always agree: 16 for UniqueIdentifier, 1 for TinyInt, 2 for
	/// SmallInt.
	/// </summary>
	internal static unsafe ulong GetCgfSizeA(UniqueIdentifierFieldTypeTraits* a)
	{
		return 16;
	}

	internal static unsafe ulong GetCgfSizeB(UniqueIdentifierFieldTypeTraits* a)
	{
		return 16;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCggNullable(TinyIntFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgg(TinyIntFieldTypeTraits* a)
	{
		return DatabaseFieldType.TinyInt;
	}

	internal static unsafe ulong GetCggSizeA(TinyIntFieldTypeTraits* a)
	{
		return 1;
	}

	internal static unsafe ulong GetCggSizeB(TinyIntFieldTypeTraits* a)
	{
		return 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCghNullable(TimestampFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgh(TimestampFieldTypeTraits* a)
	{
		return DatabaseFieldType.Timestamp;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgiNullable(TimeFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgi(TimeFieldTypeTraits* a)
	{
		return DatabaseFieldType.Time;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgj(TextFieldTypeTraits* a)
	{
		return DatabaseFieldType.Text;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgaNullable(SqlVariantFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCga(SqlVariantFieldTypeTraits* a)
	{
		return DatabaseFieldType.SqlVariant;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgkNullable(SmallMoneyFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgk(SmallMoneyFieldTypeTraits* a)
	{
		return DatabaseFieldType.SmallMoney;
	}

	/// <summary>
	/// SmallMoney, SmallDateTime, Real and Int report 4 bytes in both size methods, and Money
	/// reports 8.
	/// </summary>
	internal static unsafe ulong GetCgkSizeA(SmallMoneyFieldTypeTraits* a)
	{
		return 4;
	}

	internal static unsafe ulong GetCgkSizeB(SmallMoneyFieldTypeTraits* a)
	{
		return 4;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCglNullable(SmallIntFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgl(SmallIntFieldTypeTraits* a)
	{
		return DatabaseFieldType.SmallInt;
	}

	internal static unsafe ulong GetCglSizeA(SmallIntFieldTypeTraits* a)
	{
		return 2;
	}

	internal static unsafe ulong GetCglSizeB(SmallIntFieldTypeTraits* a)
	{
		return 2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgmNullable(SmallDateTimeFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgm(SmallDateTimeFieldTypeTraits* a)
	{
		return DatabaseFieldType.SmallDateTime;
	}

	internal static unsafe ulong GetCgmSizeA(SmallDateTimeFieldTypeTraits* a)
	{
		return 4;
	}

	internal static unsafe ulong GetCgmSizeB(SmallDateTimeFieldTypeTraits* a)
	{
		return 4;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgnNullable(RealFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgn(RealFieldTypeTraits* a)
	{
		return DatabaseFieldType.Real;
	}

	internal static unsafe ulong GetCgnSizeA(RealFieldTypeTraits* a)
	{
		return 4;
	}

	internal static unsafe ulong GetCgnSizeB(RealFieldTypeTraits* a)
	{
		return 4;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgo(NVarCharFieldTypeTraits* a)
	{
		return DatabaseFieldType.NVarChar;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgpNullable(NumericFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgp(NumericFieldTypeTraits* a)
	{
		return DatabaseFieldType.Numeric;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgq(NTextFieldTypeTraits* a)
	{
		return DatabaseFieldType.NText;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgrNullable(NCharFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgr(NCharFieldTypeTraits* a)
	{
		return DatabaseFieldType.NChar;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgsNullable(MoneyFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgs(MoneyFieldTypeTraits* a)
	{
		return DatabaseFieldType.Money;
	}

	internal static unsafe ulong GetCgsSizeA(MoneyFieldTypeTraits* a)
	{
		return 8;
	}

	internal static unsafe ulong GetCgsSizeB(MoneyFieldTypeTraits* a)
	{
		return 8;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsCgtNullable(IntFieldTypeTraits* a)
	{
		return false;
	}

	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgt(IntFieldTypeTraits* a)
	{
		return DatabaseFieldType.Int;
	}

	internal static unsafe ulong GetCgtSizeA(IntFieldTypeTraits* a)
	{
		return 4;
	}

	internal static unsafe ulong GetCgtSizeB(IntFieldTypeTraits* a)
	{
		return 4;
	}

	/// <summary>
	/// Returns DatabaseFieldType.Image for Image traits without reading a.
	/// </summary>
	internal static unsafe DatabaseFieldType GetDatabaseFieldTypeCgu(ImageFieldTypeTraits* a)
	{
		return DatabaseFieldType.Image;
	}
}
