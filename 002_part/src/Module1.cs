/*
 * Keeps managed objects reachable from native memory by storing a GCHandle as a 64-bit integer in
 * the first 8 bytes of native "root" and "handle" structs, and reads, retargets, disposes and
 * frees them through typed helpers. A second group works on raw vector, string and owning-pointer
 * layouts: element addressing, growth sizing, byte-count limits, placement construction and
 * deleter calls. A third group takes native exporter and importer objects, follows their owning
 * pointer to a wrapper whose handle leads to IfcManagedExporter or IfcManagedImporter, converts
 * native arguments to managed ones and forwards the call. The last group covers module load and
 * unload: an interlocked load-guard count, an error-message handle, a reference-counted lock
 * object and encoded at-exit lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using dormeTro;
using Xbim.Ifc4.Interfaces;

internal partial class Module1
{
	/// <summary>
	/// Set to 1 by Interlocked.Exchange in OnAppDomainUnload, so the exit callback there runs at
	/// most once; only ResetExitGuardFlag puts it back to 0 and allows another run.
	/// </summary>
	[FixedAddressValueType]
	internal static int ExitGuardFlag;

	/// <summary>
	/// Holds a ModuleLoading.Progress stage for shutdown; ResetShutdownProgress puts it back to
	/// NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static ModuleLoading.Progress ShutdownProgress;

	/// <summary>
	/// Holds the startup stage as a ModuleLoading.Progress value; ResetStartupProgress puts it back
	/// to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static ModuleLoading.Progress StartupProgress;

	/// <summary>
	/// OnAppDomainUnload returns at once while this is 0, so unload work happens only after it has
	/// been raised; ResetExitHandlerCount stores 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int ExitHandlerCount;

	/// <summary>
	/// Cleared by ClearInitializedFlag; read it as "not initialized" after that reset.
	/// </summary>
	[FixedAddressValueType]
	internal static bool InitializedFlag;

	/// <summary>
	/// Progress stage for unloading; ResetUnloadProgress puts it back to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static ModuleLoading.Progress UnloadProgress;

	/// <summary>
	/// Progress stage for the module as a whole; ResetModuleProgress puts it back to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static ModuleLoading.Progress ModuleProgress;

	/// <summary>
	/// Current end of the per-appdomain exit-function list. _initatexit_app_domain sets it equal to
	/// the begin pointer, so begin equal to end means an empty list. Like the begin pointer it
	/// holds an EncodePointer result and must go through DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the saved lock state; null means nothing is stored, which
	/// GetSavedValue reports by returning null. SetSavedValue clears it before a new handle is
	/// allocated.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* SavedValueHandle;

	/// <summary>
	/// Nesting depth of EnterLockScope calls; ExitLockScope frees the saved handle when the depth
	/// returns to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockScopeDepth;

	/// <summary>
	/// Capacity of the per-appdomain exit list in entries. It is set to 32 because the block is 256
	/// bytes and each function pointer takes 8 bytes.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the 256-byte block from Marshal.AllocHGlobal, stored in encoded form; it must be
	/// decoded before use.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Windows API that reverses EncodePointer; any list head stored encoded, such as the at-exit
	/// begin pointers, has to pass through this before it is read or written through.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Windows API that encodes a pointer with a per-process value so a stored copy cannot be used
	/// directly; _initatexit_m and _initatexit_app_domain keep their list blocks in this form.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Copies the exception reference held in source into dest; CopyExceptionPtr wraps it and
	/// returns the destination.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __ExceptionPtrCopy(void* dest, void* source);

	/// <summary>
	/// Releases the exception reference held in an exception_ptr slot; DestroyExceptionPtr calls
	/// it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __ExceptionPtrDestroy(void* ptr);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void SizedDelete(void* ptr, ulong size);

	/// <summary>
	/// Frees a block given its byte size; the Delete helpers here pass 8, 24 or 32, matching the
	/// size of the object being freed.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void delete(void* ptr, ulong size);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __std_exception_destroy(__std_exception_data* data);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __std_exception_copy(__std_exception_data* from, __std_exception_data* to);

	/// <summary>
	/// Allocates size bytes from the native heap; AllocateBytes is the route small requests from
	/// AllocateAligned take to reach it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void* @new(ulong size);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __CxxUnregisterExceptionObject(void* storage, int rethrow);

	[SuppressUnmanagedCodeSecurity]
	internal static partial int __CxxQueryExceptionSize();

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial int __CxxDetectRethrow(void* exceptionRecord);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial int __CxxExceptionFilter(void* exception, void* type, int adjectives, void* buildObject);

	/// <summary>
	/// Counts UTF-16 code units up to, not including, the terminating zero; GetStringLength relies
	/// on it, so the text passed there must be zero-terminated.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial ulong wcslen(char* text);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void ThrowLengthError(sbyte* message);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// Copies count bytes and stays correct when source and destination overlap, which is why
	/// MoveChars uses it.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void* memmove(void* dest, void* source, ulong count);

	/// <summary>
	/// Copies count bytes with no overlap handling; CopyChars and CopyStringBytes use it, so their
	/// source and destination must not overlap.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void* memcpy(void* dest, void* source, ulong count);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

	/// <summary>
	/// Case-insensitive comparison of two zero-terminated wide strings; returns a negative, zero or
	/// positive value in the usual order sense.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial int _wcsicmp(char* left, char* right);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void** __current_exception_context();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void terminate();

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void** __current_exception();

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void* _getFiberPtrId();

	/// <summary>
	/// Runs CRT cleanup without ending the process; FinalizeNativeStartup calls it only while
	/// NativeCrtInitializedFlag is set, so cleanup is not repeated.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static partial void _cexit();

	/// <summary>
	/// Blocks the calling thread for the given number of milliseconds.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static partial void Sleep(uint milliseconds);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void abort();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void __security_init_cookie();

	/// <summary>
	/// Runs the base exception teardown on the object by viewing it as a std.exception; nothing is
	/// thrown here.
	/// </summary>
	internal unsafe static void ThrowBadAlloc(std.bad_alloc* self)
	{
		DestroyException((std.exception*)self);
	}

	/// <summary>
	/// Views the object as a bad_alloc and passes it on, so the same base teardown applies to both
	/// types.
	/// </summary>
	internal unsafe static void ThrowBadArrayNewLength(std.bad_array_new_length* self)
	{
		ThrowBadAlloc((std.bad_alloc*)self);
	}

	internal unsafe static void DestroyExceptionPtr(std.exception_ptr* self)
	{
		__ExceptionPtrDestroy(self);
	}

	[SpecialName]
	internal unsafe static std.exception_ptr* CopyExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(self, _Rhs);
		return self;
	}

	/// <summary>
	/// Same base teardown as ThrowBadAlloc, applied to a bad_cast object.
	/// </summary>
	internal unsafe static void ThrowBadCast(std.bad_cast* self)
	{
		DestroyException((std.exception*)self);
	}

	/// <summary>
	/// Copies only the first 8 bytes of _Right into self and returns self.
	/// </summary>
	internal unsafe static std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
	{
		*(long*)self = *(long*)_Right;
		return self;
	}

	/// <summary>
	/// Same base teardown as ThrowBadAlloc, applied to a bad_weak_ptr object.
	/// </summary>
	internal unsafe static void ThrowBadWeakPtr(std.bad_weak_ptr* self)
	{
		DestroyException((std.exception*)self);
	}

	internal unsafe static ClrBoltJointParams* CopyBoltJointParams(ClrBoltJointParams* self, ClrBoltJointParams* other)
	{
		return self;
	}

	/// <summary>
	/// Runs DestroyBoltJointParams, then frees the 8-byte object only when bit 0 of flags is set.
	/// With flags 0 the object is torn down in place and its storage stays with the caller; with
	/// flags 1 the memory is released too. Self is returned in both cases, and after a free that
	/// pointer must not be used.
	/// </summary>
	internal unsafe static void* DeleteBoltJointParams(ClrBoltJointParams* self, uint flags)
	{
		DestroyBoltJointParams(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Returns _Where unchanged: no memory is allocated and size is ignored. The tag argument
	/// exists only to pick this overload, so callers construct into storage they already own.
	/// </summary>
	internal unsafe static void* @new(ulong size, void* _Where, ah.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Reads the managed object through the GCHandle held in the root's first 8 bytes;
	/// DerefBoltJointParams below does exactly the same.
	/// </summary>
	internal unsafe static ManagedBoltJointParams GetBoltJointParams(msclr.BoltJointParamsRoot* self)
	{
		ManagedBoltJointParams managedBoltJointParams = ReadBoltJointParams((BoltJointParamsHandle*)self);
		return managedBoltJointParams;
	}

	internal unsafe static ManagedBoltJointParams DerefBoltJointParams(msclr.BoltJointParamsRoot* self)
	{
		ManagedBoltJointParams managedBoltJointParams = ReadBoltJointParams((BoltJointParamsHandle*)self);
		return managedBoltJointParams;
	}

	/// <summary>
	/// Assignment goes through ResetBoltJointParams, so the held object is disposed when _right is
	/// a different reference.
	/// </summary>
	internal unsafe static msclr.BoltJointParamsRoot* AssignBoltJointParams(msclr.BoltJointParamsRoot* self, ManagedBoltJointParams _right)
	{
		return ResetBoltJointParams(self, _right);
	}

	/// <summary>
	/// Allocates a new GCHandle for _ptr and writes it into the root. The old slot value is
	/// overwritten rather than freed, so call this only on a root that does not already hold a live
	/// handle.
	/// </summary>
	internal unsafe static msclr.BoltJointParamsRoot* InitBoltJointParamsRoot(msclr.BoltJointParamsRoot* self, ManagedBoltJointParams _ptr)
	{
		StoreBoltJointParams((BoltJointParamsHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Follows the handle in the exporter root to the IfcManagedExporter it keeps alive.
	/// </summary>
	internal unsafe static IfcManagedExporter ReadIfcManagedExporter(msclr.IfcExporterRoot* self)
	{
		IfcManagedExporter ifcManagedExporter = ReadIfcExporterHandle((IfcExporterHandle*)self);
		return ifcManagedExporter;
	}

	/// <summary>
	/// Stores a fresh handle to the exporter in the root; CreateIfcExporterWrapper calls this with
	/// a newly built IfcManagedExporter.
	/// </summary>
	internal unsafe static msclr.IfcExporterRoot* InitIfcExporterRoot(msclr.IfcExporterRoot* self, IfcManagedExporter _ptr)
	{
		StoreIfcExporter((IfcExporterHandle*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedBoltJointParams ReadBoltJointParams(BoltJointParamsHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedBoltJointParams)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeBoltJointParamsHandle(BoltJointParamsHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// GCHandle.Alloc with the default Normal type keeps the target alive without pinning it. The
	/// handle is written as a 64-bit integer to fit the 8-byte slot, and every Store call needs
	/// exactly one matching Free call.
	/// </summary>
	internal unsafe static BoltJointParamsHandle* StoreBoltJointParams(BoltJointParamsHandle* self, ManagedBoltJointParams target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasBoltJointParams(msclr.BoltJointParamsRoot* self)
	{
		int result;
		if ((object)ReadBoltJointParams((BoltJointParamsHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Returns self after the replace so calls can be chained like an assignment operator.
	/// </summary>
	internal unsafe static msclr.BoltJointParamsRoot* ResetBoltJointParams(msclr.BoltJointParamsRoot* self, ManagedBoltJointParams _right)
	{
		ReplaceBoltJointParams(self, _right);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static IfcManagedExporter ReadIfcExporterHandle(IfcExporterHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (IfcManagedExporter)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeIfcExporterHandle(IfcExporterHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static IfcExporterHandle* StoreIfcExporter(IfcExporterHandle* self, IfcManagedExporter target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcExporter(msclr.IfcExporterRoot* self)
	{
		int result;
		if ((object)ReadIfcExporterHandle((IfcExporterHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Acts only when _new_ptr is a different reference from the current target. An existing
	/// IDisposable target is disposed before the handle is retargeted, so the root owns what it
	/// holds. Example: holding A, assigning B disposes A and then points at B; assigning B again
	/// does nothing, so an object in use is never disposed by re-assignment. Assigning null
	/// disposes the current object and leaves the handle allocated with a null target.
	/// </summary>
	internal unsafe static void ReplaceBoltJointParams(msclr.BoltJointParamsRoot* self, ManagedBoltJointParams _new_ptr)
	{
		if ((object)ReadBoltJointParams((BoltJointParamsHandle*)self) != _new_ptr)
		{
			if (HasBoltJointParams(self))
			{
				if (ReadBoltJointParams((BoltJointParamsHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetBoltJointParamsTarget((BoltJointParamsHandle*)self, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static BoltJointParamsHandle* SetBoltJointParamsTarget(BoltJointParamsHandle* self, ManagedBoltJointParams target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, m.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrEntityParams* CopyEntityParams(ClrEntityParams* self, ClrEntityParams* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern as DeleteBoltJointParams; bit 0 of flags decides
	/// whether the 8-byte object is released.
	/// </summary>
	internal unsafe static void* DeleteEntityParams(ClrEntityParams* self, uint flags)
	{
		DestroyEntityParams(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	internal unsafe static ClrBuilding* CopyBuilding(ClrBuilding* self, ClrBuilding* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrBuilding; bit 0 of flags frees its 8 bytes.
	/// </summary>
	internal unsafe static void* DeleteBuilding(ClrBuilding* self, uint flags)
	{
		DestroyBuilding(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, am.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Returns the pointer held in the vector's first 8 bytes, which is where the element array of
	/// long ids starts.
	/// </summary>
	internal unsafe static long* GetIdVectorData(std.IdVector* self)
	{
		return PassLongPtr((long*)(*(long*)self));
	}

	[SecuritySafeCritical]
	internal unsafe static IIfcBuilding ReadIfcBuildingHandle(IfcBuildingHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (IIfcBuilding)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static IfcBuildingHandle* SetIfcBuildingTarget(IfcBuildingHandle* self, IIfcBuilding target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeIfcBuildingHandle(IfcBuildingHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a new handle for the building and stores it; each call must be balanced by
	/// FreeIfcBuildingHandle.
	/// </summary>
	internal unsafe static IfcBuildingHandle* StoreIfcBuilding(IfcBuildingHandle* self, IIfcBuilding target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static IIfcSite ReadIfcSiteHandle(IfcSiteHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (IIfcSite)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static IfcSiteHandle* SetIfcSiteTarget(IfcSiteHandle* self, IIfcSite target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeIfcSiteHandle(IfcSiteHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a new handle for the site; each call must be balanced by FreeIfcSiteHandle.
	/// </summary>
	internal unsafe static IfcSiteHandle* StoreIfcSite(IfcSiteHandle* self, IIfcSite target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	/// <summary>
	/// Returns the raw pointer held by the owning pointer without giving up ownership; the caller
	/// must not delete it.
	/// </summary>
	internal unsafe static ClrEntityParams* GetEntityParamsPtr(std.EntityParamsPtr* self)
	{
		return (ClrEntityParams*)(*(long*)self);
	}

	/// <summary>
	/// Calls the deleter only when the held pointer is nonzero, so an empty owning pointer is left
	/// alone. The deleter lives at the same address as the pointer because GetEntityParamsDeleter
	/// only reinterprets self. The slot itself is not zeroed here.
	/// </summary>
	internal unsafe static void DestroyEntityParamsPtr(std.EntityParamsPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeEntityParamsDeleter(GetEntityParamsDeleter((std.EntityParamsPtrPair*)self), (ClrEntityParams*)(*(long*)self));
		}
	}

	/// <summary>
	/// The deleter takes no storage of its own, so its address is the pair's own address.
	/// </summary>
	internal unsafe static std.EntityParamsDeleter* GetEntityParamsDeleter(std.EntityParamsPtrPair* self)
	{
		return (std.EntityParamsDeleter*)self;
	}

	internal unsafe static long* PassLongPtr(long* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Copies the 8-byte pointer value from *ptr into the pair; the tag carries no data and only
	/// selects this overload.
	/// </summary>
	internal unsafe static std.EntityParamsPtrPair* InitEntityParamsPair(std.EntityParamsPtrPair* self, std._Zero_then_variadic_args_t tag, ClrEntityParams** ptr)
	{
		*(long*)self = *(long*)ForwardEntityParams(ptr);
		return self;
	}

	internal unsafe static ClrEntityParams** ForwardEntityParams(ClrEntityParams** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ab.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void* @new(ulong size, void* _Where, w.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrCurveSegmentArray* CopyCurveSegmentArray(ClrCurveSegmentArray* self, ClrCurveSegmentArray* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrCurveSegmentArray, releasing 8 bytes when bit 0
	/// of flags is set.
	/// </summary>
	internal unsafe static void* DeleteCurveSegmentArray(ClrCurveSegmentArray* self, uint flags)
	{
		DestroyCurveSegmentArray(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	internal unsafe static ClrCurveGroup* CopyCurveGroup(ClrCurveGroup* self, ClrCurveGroup* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrCurveGroup, releasing 8 bytes when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeleteCurveGroup(ClrCurveGroup* self, uint flags)
	{
		DestroyCurveGroup(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Hands a nonzero curve-group pointer to its deleter; an empty pointer is skipped and the slot
	/// is not cleared.
	/// </summary>
	internal unsafe static void DestroyCurveGroupRange(std.CurveGroupPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeCurveGroupDeleter(GetCurveGroupDeleter((std.CurveGroupPtrPair*)self), (ClrCurveGroup*)(*(long*)self));
		}
	}

	internal unsafe static std.CurveGroupDeleter* GetCurveGroupDeleter(std.CurveGroupPtrPair* self)
	{
		return (std.CurveGroupDeleter*)self;
	}

	internal unsafe static std.CurveGroupDeleter* GetCurveGroupPtrDeleter(std.CurveGroupPtr* self)
	{
		return GetCurveGroupDeleter((std.CurveGroupPtrPair*)self);
	}

	internal unsafe static std.CurveGroupPtrPair* InitCurveGroupPair(std.CurveGroupPtrPair* self, std._Zero_then_variadic_args_t tag, ClrCurveGroup** ptr)
	{
		*(long*)self = *(long*)ForwardCurveGroup(ptr);
		return self;
	}

	internal unsafe static std.CurveGroupDeleter* ForwardCurveGroupDeleter(std.CurveGroupDeleter* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The deleter argument is passed through and its result dropped, so no deleter state is
	/// stored; only the pointer value from *ptr ends up in self.
	/// </summary>
	internal unsafe static std.CurveGroupPtrPair* InitCurveGroupPairWithDeleter(std.CurveGroupPtrPair* self, std._One_then_variadic_args_t tag, std.CurveGroupDeleter* _Val1, ClrCurveGroup** ptr)
	{
		ForwardCurveGroupDeleter(_Val1);
		*(long*)self = *(long*)ForwardCurveGroupMoved(ptr);
		return self;
	}

	/// <summary>
	/// Writes the new value into *_Val and returns what was there. Example: a slot holding P
	/// exchanged with a null value returns P and leaves the slot empty, the usual way to take
	/// ownership away without deleting.
	/// </summary>
	internal unsafe static ClrCurveGroup* ExchangeCurveGroup(ClrCurveGroup** _Val, void** _New_val)
	{
		ClrCurveGroup* old = (ClrCurveGroup*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrCurveGroup** ForwardCurveGroup(ClrCurveGroup** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrCurveGroup** ForwardCurveGroupMoved(ClrCurveGroup** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, af.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Returns the raw segment-array pointer held by the owning pointer; ownership stays with the
	/// owning pointer.
	/// </summary>
	internal unsafe static ClrCurveSegmentArray* ReadCurveSegmentArray(std.CurveSegmentArrayPtr* self)
	{
		return (ClrCurveSegmentArray*)(*(long*)self);
	}

	/// <summary>
	/// Reads the ManagedCurveGroup through the root's handle; DerefCurveGroup returns the same
	/// object.
	/// </summary>
	internal unsafe static ManagedCurveGroup GetCurveGroup(msclr.CurveGroupRoot* self)
	{
		ManagedCurveGroup managedCurveGroup = ReadManagedCurveGroup((CurveGroupHandle*)self);
		return managedCurveGroup;
	}

	internal unsafe static ManagedCurveGroup DerefCurveGroup(msclr.CurveGroupRoot* self)
	{
		ManagedCurveGroup managedCurveGroup = ReadManagedCurveGroup((CurveGroupHandle*)self);
		return managedCurveGroup;
	}

	internal unsafe static msclr.CurveGroupRoot* AssignCurveGroup(msclr.CurveGroupRoot* self, ManagedCurveGroup _right)
	{
		return ResetCurveGroup(self, _right);
	}

	/// <summary>
	/// Stores a new handle for _ptr; the slot's old value is overwritten, not freed, so use it only
	/// on an unset root.
	/// </summary>
	internal unsafe static msclr.CurveGroupRoot* InitCurveGroupRoot(msclr.CurveGroupRoot* self, ManagedCurveGroup _ptr)
	{
		StoreCurveGroup((CurveGroupHandle*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCurveGroup ReadManagedCurveGroup(CurveGroupHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedCurveGroup)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurveGroupHandle(CurveGroupHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static CurveGroupHandle* StoreCurveGroup(CurveGroupHandle* self, ManagedCurveGroup target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasManagedCurveGroup(msclr.CurveGroupRoot* self)
	{
		int result;
		if ((object)ReadManagedCurveGroup((CurveGroupHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.CurveGroupRoot* ResetCurveGroup(msclr.CurveGroupRoot* self, ManagedCurveGroup _right)
	{
		ReplaceCurveGroup(self, _right);
		return self;
	}

	/// <summary>
	/// Same dispose-then-retarget rule as ReplaceBoltJointParams: a different new object disposes
	/// the old IDisposable one first, and the same object is left untouched.
	/// </summary>
	internal unsafe static void ReplaceCurveGroup(msclr.CurveGroupRoot* self, ManagedCurveGroup _new_ptr)
	{
		if ((object)ReadManagedCurveGroup((CurveGroupHandle*)self) != _new_ptr)
		{
			if (HasManagedCurveGroup(self))
			{
				if (ReadManagedCurveGroup((CurveGroupHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCurveGroupTarget((CurveGroupHandle*)self, _new_ptr);
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static CurveGroupHandle* SetCurveGroupTarget(CurveGroupHandle* self, ManagedCurveGroup target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, j.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Hands a nonzero segment-array pointer to its deleter; an empty pointer is skipped.
	/// </summary>
	internal unsafe static void DestroyCurveSegmentArrayPtr(std.CurveSegmentArrayPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeCurveSegmentArrayDeleter(GetCurveSegmentArrayDeleter((std.CurveSegmentArrayPtrPair*)self), (ClrCurveSegmentArray*)(*(long*)self));
		}
	}

	internal unsafe static std.CurveSegmentArrayDeleter* GetCurveSegmentArrayDeleter(std.CurveSegmentArrayPtrPair* self)
	{
		return (std.CurveSegmentArrayDeleter*)self;
	}

	internal unsafe static std.CurveSegmentArrayDeleter* GetCurveSegmentArrayPtrDeleter(std.CurveSegmentArrayPtr* self)
	{
		return GetCurveSegmentArrayDeleter((std.CurveSegmentArrayPtrPair*)self);
	}

	internal unsafe static std.CurveSegmentArrayPtrPair* InitCurveSegmentArrayPair(std.CurveSegmentArrayPtrPair* self, std._Zero_then_variadic_args_t tag, ClrCurveSegmentArray** ptr)
	{
		*(long*)self = *(long*)ForwardCurveSegmentArray(ptr);
		return self;
	}

	internal unsafe static std.CurveSegmentArrayDeleter* ForwardCurveSegmentArrayDeleter(std.CurveSegmentArrayDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.CurveSegmentArrayPtrPair* InitCurveSegmentArrayPairWithDeleter(std.CurveSegmentArrayPtrPair* self, std._One_then_variadic_args_t tag, std.CurveSegmentArrayDeleter* _Val1, ClrCurveSegmentArray** ptr)
	{
		ForwardCurveSegmentArrayDeleter(_Val1);
		*(long*)self = *(long*)ForwardCurveSegmentArrayMoved(ptr);
		return self;
	}

	/// <summary>
	/// Returns the old segment-array pointer and stores the new one, so ownership of the old value
	/// passes to the caller.
	/// </summary>
	internal unsafe static ClrCurveSegmentArray* ExchangeCurveSegmentArray(ClrCurveSegmentArray** _Val, void** _New_val)
	{
		ClrCurveSegmentArray* old = (ClrCurveSegmentArray*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrCurveSegmentArray** ForwardCurveSegmentArray(ClrCurveSegmentArray** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrCurveSegmentArray** ForwardCurveSegmentArrayMoved(ClrCurveSegmentArray** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, e.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Plain placement form: returns _Where without allocating, whatever _Size says.
	/// </summary>
	internal unsafe static void* @new(ulong _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Returns long.MaxValue, the largest signed 64-bit value.
	/// </summary>
	internal static long GetMaxLong()
	{
		return long.MaxValue;
	}

	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		return @new(_Bytes);
	}

	internal unsafe static void ResetContainer(std._Container_base0* self)
	{
	}

	/// <summary>
	/// Returns self without touching the allocator or the container.
	/// </summary>
	internal unsafe static std._Fake_proxy_ptr_impl* InitFakeProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
	{
		return self;
	}

	internal unsafe static void ReleaseFakeProxy(std._Fake_proxy_ptr_impl* self)
	{
	}

	/// <summary>
	/// Reads the array start from the vector's first 8 bytes and adds _Pos * 24, the size of one
	/// ClrVector3D. Example: _Pos 2 gives an address 48 bytes past the start. No bounds check is
	/// made, so _Pos must be below the element count.
	/// </summary>
	internal unsafe static ClrVector3D* GetVector3DAt(std.Vector3DVector* self, ulong _Pos)
	{
		std.Vector3DVectorVal* ptr = (std.Vector3DVectorVal*)self;
		return (ClrVector3D*)(*(long*)ptr + (long)(_Pos * 24));
	}

	/// <summary>
	/// Forwards to EmplaceVector3D, which appends a copy of *_Val at the end of the vector.
	/// </summary>
	internal unsafe static void PushVector3D(std.Vector3DVector* self, ClrVector3D* _Val)
	{
		EmplaceVector3D(self, _Val);
	}

	/// <summary>
	/// Reads the ManagedCurveSegmentBase through the root's handle; the slot must hold a live
	/// handle.
	/// </summary>
	internal unsafe static ManagedCurveSegmentBase GetCurveSegment(msclr.CurveSegmentRoot* self)
	{
		ManagedCurveSegmentBase managedCurveSegmentBase = ReadManagedCurveSegment((CurveSegmentHandle*)self);
		return managedCurveSegmentBase;
	}

	internal unsafe static msclr.CurveSegmentRoot* AssignCurveSegment(msclr.CurveSegmentRoot* self, ManagedCurveSegmentBase _right)
	{
		return ResetCurveSegment(self, _right);
	}

	/// <summary>
	/// Stores a new handle for the segment; use only on a root without a live handle, since the old
	/// value is overwritten.
	/// </summary>
	internal unsafe static msclr.CurveSegmentRoot* InitCurveSegmentRoot(msclr.CurveSegmentRoot* self, ManagedCurveSegmentBase _ptr)
	{
		StoreCurveSegment((CurveSegmentHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Reads the ManagedCurveSegmentArray through the root's handle; DerefCurveSegmentArray returns
	/// the same object.
	/// </summary>
	internal unsafe static ManagedCurveSegmentArray GetCurveSegmentArray(msclr.CurveSegmentArrayRoot* self)
	{
		ManagedCurveSegmentArray managedCurveSegmentArray = ReadManagedCurveSegmentArray((CurveSegmentArrayHandle*)self);
		return managedCurveSegmentArray;
	}

	internal unsafe static ManagedCurveSegmentArray DerefCurveSegmentArray(msclr.CurveSegmentArrayRoot* self)
	{
		ManagedCurveSegmentArray managedCurveSegmentArray = ReadManagedCurveSegmentArray((CurveSegmentArrayHandle*)self);
		return managedCurveSegmentArray;
	}

	internal unsafe static msclr.CurveSegmentArrayRoot* AssignCurveSegmentArray(msclr.CurveSegmentArrayRoot* self, ManagedCurveSegmentArray _right)
	{
		return ResetCurveSegmentArray(self, _right);
	}

	internal unsafe static msclr.CurveSegmentArrayRoot* InitCurveSegmentArrayRoot(msclr.CurveSegmentArrayRoot* self, ManagedCurveSegmentArray _ptr)
	{
		StoreCurveSegmentArray((CurveSegmentArrayHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// The string value sits at the start of the pair, so initializing the pair means initializing
	/// that value through InitStringValue.
	/// </summary>
	internal unsafe static void InitStringStorage(std.WideStringPair* self)
	{
		InitStringValue((std.WideStringVal*)self);
	}

	internal unsafe static void InitStringValue(std.WideStringVal* self)
	{
		InitStringBuffer((std.WideStringVal._Bxty*)self);
	}

	/// <summary>
	/// The allocator sits at the start of the vector's pair, so the pair address is returned as the
	/// allocator.
	/// </summary>
	internal unsafe static std.Vector3DAllocator* GetVector3DAllocator(std.Vector3DVector* self)
	{
		return GetVector3DAllocatorFromPair((std.Vector3DVectorPair*)self);
	}

	internal unsafe static void DestroyVector3DRange(std.Vector3DVector* self, ClrVector3D* first, ClrVector3D* last)
	{
	}

	/// <summary>
	/// Follows the segment handle; the cast to ManagedCurveSegmentBase fails if the target is some
	/// other type.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ManagedCurveSegmentBase ReadManagedCurveSegment(CurveSegmentHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedCurveSegmentBase)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurveSegmentHandle(CurveSegmentHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static CurveSegmentHandle* StoreCurveSegment(CurveSegmentHandle* self, ManagedCurveSegmentBase target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCurveSegment(msclr.CurveSegmentRoot* self)
	{
		int result;
		if ((object)ReadManagedCurveSegment((CurveSegmentHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.CurveSegmentRoot* ResetCurveSegment(msclr.CurveSegmentRoot* self, ManagedCurveSegmentBase _right)
	{
		ReplaceCurveSegment(self, _right);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCurveSegmentArray ReadManagedCurveSegmentArray(CurveSegmentArrayHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedCurveSegmentArray)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurveSegmentArrayHandle(CurveSegmentArrayHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static CurveSegmentArrayHandle* StoreCurveSegmentArray(CurveSegmentArrayHandle* self, ManagedCurveSegmentArray target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCurveSegmentArray(msclr.CurveSegmentArrayRoot* self)
	{
		int result;
		if ((object)ReadManagedCurveSegmentArray((CurveSegmentArrayHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.CurveSegmentArrayRoot* ResetCurveSegmentArray(msclr.CurveSegmentArrayRoot* self, ManagedCurveSegmentArray _right)
	{
		ReplaceCurveSegmentArray(self, _right);
		return self;
	}

	internal unsafe static std.StringAllocator* GetStringAllocator(std.WideString* self)
	{
		return GetStringAllocatorFromPair((std.WideStringPair*)self);
	}

	/// <summary>
	/// Measures _Ptr with wcslen and assigns that many characters; the terminator is not counted.
	/// Example: "abc" gives a length of 3. _Ptr must be zero-terminated.
	/// </summary>
	internal unsafe static std.WideString* AssignString(std.WideString* self, char* _Ptr)
	{
		return AssignChars(self, _Ptr, ConvertSize(GetStringLength(_Ptr)));
	}

	internal unsafe static void InitStringBuffer(std.WideStringVal._Bxty* self)
	{
	}

	/// <summary>
	/// A string value keeps its characters either inline at its own start or, when UsesHeapBuffer
	/// is true, in a heap block whose pointer sits in its first 8 bytes; this returns whichever one
	/// holds them. The inline address is only valid while the string stays small, so it must not be
	/// kept across a change that grows the string.
	/// </summary>
	internal unsafe static char* GetStringPtr(std.WideStringVal* self)
	{
		char* result = (char*)self;
		if (UsesHeapBuffer(self))
		{
			result = UnfancyChars((char*)(*(long*)self));
		}
		return result;
	}

	internal unsafe static std.Vector3DAllocator* GetVector3DAllocatorFromPair(std.Vector3DVectorPair* self)
	{
		return (std.Vector3DAllocator*)self;
	}

	internal unsafe static void ReplaceCurveSegment(msclr.CurveSegmentRoot* self, ManagedCurveSegmentBase _new_ptr)
	{
		if ((object)ReadManagedCurveSegment((CurveSegmentHandle*)self) != _new_ptr)
		{
			if (HasCurveSegment(self))
			{
				if (ReadManagedCurveSegment((CurveSegmentHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCurveSegmentTarget((CurveSegmentHandle*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplaceCurveSegmentArray(msclr.CurveSegmentArrayRoot* self, ManagedCurveSegmentArray _new_ptr)
	{
		if ((object)ReadManagedCurveSegmentArray((CurveSegmentArrayHandle*)self) != _new_ptr)
		{
			if (HasCurveSegmentArray(self))
			{
				if (ReadManagedCurveSegmentArray((CurveSegmentArrayHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCurveSegmentArrayTarget((CurveSegmentArrayHandle*)self, _new_ptr);
		}
	}

	/// <summary>
	/// Returns the pointer to the larger value; on a tie _Left is returned because the test is
	/// strict.
	/// </summary>
	internal unsafe static ulong* MaxSize(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Left < *_Right)
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}
		return result;
	}

	internal unsafe static std.StringAllocator* GetStringAllocatorFromPair(std.WideStringPair* self)
	{
		return (std.StringAllocator*)self;
	}

	/// <summary>
	/// Converts a count of UTF-16 units to bytes at 2 each; example: 10 characters release 20
	/// bytes.
	/// </summary>
	internal unsafe static void DeallocateChars(std.StringAllocator* self, char* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 2);
	}

	/// <summary>
	/// Copies one 16-bit code unit from _Right to _Left.
	/// </summary>
	internal unsafe static void AssignChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal unsafe static ulong GetStringLength(char* _First)
	{
		return wcslen(_First);
	}

	/// <summary>
	/// Byte count is _Count * 2; memmove keeps the copy correct when the two ranges overlap.
	/// Returns the destination.
	/// </summary>
	internal unsafe static char* MoveChars(char* _First1, char* _First2, ulong _Count)
	{
		memmove(_First1, _First2, _Count * 2);
		return _First1;
	}

	/// <summary>
	/// Byte count is _Count * 2; memcpy requires that the ranges do not overlap. Returns the
	/// destination.
	/// </summary>
	internal unsafe static char* CopyChars(char* _First1, char* _First2, ulong _Count)
	{
		memcpy(_First1, _First2, _Count * 2);
		return _First1;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static CurveSegmentHandle* SetCurveSegmentTarget(CurveSegmentHandle* self, ManagedCurveSegmentBase target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static CurveSegmentArrayHandle* SetCurveSegmentArrayTarget(CurveSegmentArrayHandle* self, ManagedCurveSegmentArray target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static ClrVector3D* ForwardVector3D(ClrVector3D* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrVector3D* PassVector3D(ClrVector3D* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Placement new turns _Ptr into the target without allocating, then AssignVector3D copies
	/// source into it. The 24 matches the size of one ClrVector3D, and the allocator argument is
	/// not used.
	/// </summary>
	internal unsafe static void ConstructVector3D(std.Vector3DAllocator* allocator, ClrVector3D* _Ptr, ClrVector3D* source)
	{
		AssignVector3D((ClrVector3D*)@new(24uL, VoidifyVector3D(_Ptr)), ForwardVector3D(source));
	}

	/// <summary>
	/// Passes the allocator through, then builds the string value at the start of the pair; returns
	/// self.
	/// </summary>
	internal unsafe static std.WideStringPair* InitStringPair(std.WideStringPair* self, std._Zero_then_variadic_args_t tag)
	{
		PassStringAllocator((std.StringAllocator*)self);
		ConstructStringVal((std.WideStringVal*)self);
		return self;
	}

	internal unsafe static void DestroyCharPtr(char** _Obj)
	{
	}

	internal static ulong ConvertSize(ulong _Len)
	{
		return _Len;
	}

	internal unsafe static char* UnfancyChars(char* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Grows by half the current capacity unless that is too little or would pass the maximum.
	/// Example: capacity 10 with _Newsize 11 gives 15; with _Newsize 20 gives 20. The first test is
	/// written as old &gt; max - old / 2 rather than old + old / 2 &gt; max so the sum cannot
	/// overflow; when growth would pass the maximum, the maximum itself is returned.
	/// </summary>
	internal unsafe static ulong CalculateVector3DGrowth(std.Vector3DVector* self, ulong _Newsize)
	{
		ulong result;
		ulong oldCapacity = GetVector3DCapacity(self);
		ulong maxCount = GetMaxVector3DCount(self);
		if (oldCapacity > maxCount - oldCapacity / 2)
		{
			result = maxCount;
		}
		else
		{
			ulong geometric = oldCapacity + oldCapacity / 2;
			if (geometric < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = geometric;
			}
		}
		return result;
	}

	/// <summary>
	/// Element teardown goes through DestroyVector3Ds with this vector's allocator.
	/// </summary>
	internal unsafe static void DestroyVector3DElements(std.Vector3DVector* self, ClrVector3D* _First, ClrVector3D* _Last)
	{
		DestroyVector3Ds(_First, _Last, GetVector3DAllocator(self));
	}

	internal unsafe static ClrVector3D* MoveVector3DElements(std.Vector3DVector* self, ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest)
	{
		return MoveConstructVector3Ds(_First, _Last, _Dest, GetVector3DAllocator(self));
	}

	/// <summary>
	/// GetVector3DByteCount checks the count before the byte size is computed, then AllocateAligned
	/// picks the allocation path.
	/// </summary>
	internal unsafe static ClrVector3D* AllocateVector3D(std.Vector3DAllocator* self, ulong _Count)
	{
		return (ClrVector3D*)AllocateAligned(GetVector3DByteCount(_Count));
	}

	/// <summary>
	/// Frees _Count * 24 bytes; the count must be the same one used at allocation so the byte size
	/// matches.
	/// </summary>
	internal unsafe static void DeallocateVector3D(std.Vector3DAllocator* self, ClrVector3D* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 24);
	}

	/// <summary>
	/// Byte size comes from GetCharByteCount at 2 bytes per character, then AllocateAligned picks
	/// the path.
	/// </summary>
	internal unsafe static char* AllocateChars(std.StringAllocator* self, ulong _Count)
	{
		return (char*)AllocateAligned(GetCharByteCount(_Count));
	}

	internal unsafe static std.StringAllocator* PassStringAllocator(std.StringAllocator* self)
	{
		return self;
	}

	internal unsafe static std.Vector3DAllocator* GetVector3DAllocatorAlt(std.Vector3DVector* self)
	{
		return GetVector3DAllocatorFromPairAlt((std.Vector3DVectorPair*)self);
	}

	/// <summary>
	/// The tag only selects this overload; the elements are copy-constructed into _Dest through
	/// CopyConstructVector3Ds.
	/// </summary>
	internal unsafe static void MoveVector3DTail(std.Vector3DVector* self, ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest, std.fp tag)
	{
		CopyConstructVector3Ds(_First, _Last, _Dest, GetVector3DAllocator(self));
	}

	/// <summary>
	/// Largest element count whose size at 24 bytes each still fits in a ulong: 768614336404564650
	/// * 24 = 18446744073709551600, just under 2^64 - 1.
	/// </summary>
	internal unsafe static ulong GetVector3DMaxSize(std.Vector3DAllocator* allocator)
	{
		return 768614336404564650uL;
	}

	internal unsafe static std.StringAllocator* GetStringAllocatorAlt(std.WideString* self)
	{
		return GetStringAllocatorFromPairAlt((std.WideStringPair*)self);
	}

	/// <summary>
	/// Zeroes the first 8 bytes of the buffer, which is the slot that holds a heap pointer when the
	/// string is large.
	/// </summary>
	internal unsafe static std.WideStringVal._Bxty* ClearStringBuffer(std.WideStringVal._Bxty* self)
	{
		*(long*)self = 0L;
		return self;
	}

	/// <summary>
	/// Largest character count whose size at 2 bytes each fits in a ulong: 9223372036854775807 * 2
	/// = 18446744073709551614.
	/// </summary>
	internal unsafe static ulong GetStringMaxSize(std.StringAllocator* allocator)
	{
		return 9223372036854775807uL;
	}

	internal unsafe static std.Vector3DAllocator* GetVector3DAllocatorFromPairAlt(std.Vector3DVectorPair* self)
	{
		return (std.Vector3DAllocator*)self;
	}

	internal unsafe static std.StringAllocator* GetStringAllocatorFromPairAlt(std.WideStringPair* self)
	{
		return (std.StringAllocator*)self;
	}

	internal unsafe static void* VoidifyVector3D(ClrVector3D* _It)
	{
		return _It;
	}

	/// <summary>
	/// Placement-constructs an 8-byte pointer at _Obj and copies the pointer value from *source;
	/// only the pointer is copied, not the characters it points to.
	/// </summary>
	internal unsafe static void ConstructCharPtr(char** _Obj, char** source)
	{
		*(long*)@new(8uL, VoidifyCharPtr(AddressOfCharPtr(_Obj))) = *(long*)ForwardCharPtr(source);
	}

	internal unsafe static char** AddressOfCharPtr(char** _Val)
	{
		return _Val;
	}

	internal unsafe static void* VoidifyCharPtr(char** _It)
	{
		return _It;
	}

	/// <summary>
	/// Reads the element pointer stored at _It.
	/// </summary>
	internal unsafe static ClrVector3D* ReadVector3DPtr(ClrVector3D** _It)
	{
		return (ClrVector3D*)(*(long*)_It);
	}

	/// <summary>
	/// _Right is chosen only when it is strictly smaller, so a tie returns _Left.
	/// </summary>
	internal unsafe static ulong* MinSize(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Right < *_Left)
		{
			result = _Right;
		}
		else
		{
			result = _Left;
		}
		return result;
	}

	/// <summary>
	/// Calls ThrowBadArrayLength for counts whose byte size would overflow a ulong, then returns
	/// _Count * 24. Example: 768614336404564651 * 24 would exceed 2^64 - 1, so that count is
	/// rejected.
	/// </summary>
	internal static ulong GetVector3DByteCount(ulong _Count)
	{
		if (_Count > 768614336404564650)
		{
			ThrowBadArrayLength();
		}
		return _Count * 24;
	}

	/// <summary>
	/// Requests of 4096 bytes or more go to AllocateAlignedBytes, smaller nonzero requests to
	/// AllocateBytes, and a zero request returns null without allocating. The Deallocate helpers
	/// here give DeallocateBytes the same byte count the allocation used.
	/// </summary>
	internal unsafe static void* AllocateAligned(ulong _Bytes)
	{
		void* result;
		if (_Bytes >= 4096)
		{
			result = AllocateAlignedBytes(_Bytes);
		}
		else if (_Bytes != 0)
		{
			result = AllocateBytes(_Bytes);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Calls ThrowBadArrayLength when the count times 2 would overflow a ulong, then returns the
	/// byte size; the bound matches GetStringMaxSize.
	/// </summary>
	internal static ulong GetCharByteCount(ulong _Count)
	{
		if (_Count > 9223372036854775807)
		{
			ThrowBadArrayLength();
		}
		return _Count * 2;
	}

	internal unsafe static char** ForwardCharPtr(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Tears the element down with flags 0, so the memory is not freed; the element lives inside
	/// the vector's array, which is released as one block.
	/// </summary>
	internal unsafe static void DestroyVector3DAt(std.Vector3DAllocator* allocator, ClrVector3D* _Ptr)
	{
		DeleteVector3D(_Ptr, 0u);
	}

	internal unsafe static ClrVector3D* ForwardVector3DValue(ClrVector3D* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Runs DestroyVector3DValue, then frees the 24 bytes of one ClrVector3D only when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeleteVector3D(ClrVector3D* self, uint flags)
	{
		DestroyVector3DValue(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 24uL);
		}
		return self;
	}

	internal unsafe static ClrVector3D* ForwardVector3DCopy(ClrVector3D* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copy-constructs source into the storage at _Ptr by placement new and AssignVector3D; no
	/// allocation is made.
	/// </summary>
	internal unsafe static void ConstructVector3DCopy(std.Vector3DAllocator* allocator, ClrVector3D* _Ptr, ClrVector3D* source)
	{
		AssignVector3D((ClrVector3D*)@new(24uL, VoidifyVector3D(_Ptr)), ForwardVector3DCopy(source));
	}

	internal unsafe static ClrVector3D* ForwardVector3DMoved(ClrVector3D* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same as ConstructVector3DCopy; the source is passed through ForwardVector3DMoved and is
	/// still read by copy.
	/// </summary>
	internal unsafe static void ConstructVector3DMoved(std.Vector3DAllocator* allocator, ClrVector3D* _Ptr, ClrVector3D* source)
	{
		AssignVector3D((ClrVector3D*)@new(24uL, VoidifyVector3D(_Ptr)), ForwardVector3DMoved(source));
	}

	internal unsafe static void* @new(ulong size, void* _Where, aq.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void* @new(ulong size, void* _Where, l.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Does nothing; the swap helpers that call it rely on that.
	/// </summary>
	internal unsafe static void SwapContainers(std._Container_base0* self, std._Container_base0* other)
	{
	}

	/// <summary>
	/// Reads the property-set collection through the root's handle; DerefPropertySetCollection
	/// returns the same object.
	/// </summary>
	internal unsafe static ManagedPropertySetCollection ReadManagedPropertySetCollection(msclr.PropertySetCollectionRoot* self)
	{
		ManagedPropertySetCollection managedPropertySetCollection = ReadPropertySetCollectionHandle((PropertySetCollectionHandle*)self);
		return managedPropertySetCollection;
	}

	internal unsafe static ManagedPropertySetCollection DerefPropertySetCollection(msclr.PropertySetCollectionRoot* self)
	{
		ManagedPropertySetCollection managedPropertySetCollection = ReadPropertySetCollectionHandle((PropertySetCollectionHandle*)self);
		return managedPropertySetCollection;
	}

	internal unsafe static msclr.PropertySetCollectionRoot* AssignPropertySetCollection(msclr.PropertySetCollectionRoot* self, ManagedPropertySetCollection _right)
	{
		return ResetPropertySetCollection(self, _right);
	}

	internal unsafe static msclr.PropertySetCollectionRoot* InitPropertySetCollectionRoot(msclr.PropertySetCollectionRoot* self, ManagedPropertySetCollection _ptr)
	{
		StorePropertySetCollection((PropertySetCollectionHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Reads the ManagedPropertySet through the root's handle; the slot must hold a live handle.
	/// </summary>
	internal unsafe static ManagedPropertySet GetPropertySet(msclr.PropertySetRoot* self)
	{
		ManagedPropertySet managedPropertySet = ReadManagedPropertySet((PropertySetHandle*)self);
		return managedPropertySet;
	}

	internal unsafe static msclr.PropertySetRoot* AssignPropertySet(msclr.PropertySetRoot* self, ManagedPropertySet _right)
	{
		return ResetPropertySet(self, _right);
	}

	internal unsafe static msclr.PropertySetRoot* InitPropertySetRoot(msclr.PropertySetRoot* self, ManagedPropertySet _ptr)
	{
		StorePropertySet((PropertySetHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Reads the ManagedEntityParams through the root's handle; DerefEntityParams returns the same
	/// object.
	/// </summary>
	internal unsafe static ManagedEntityParams GetEntityParams(msclr.EntityParamsRoot* self)
	{
		ManagedEntityParams managedEntityParams = ReadManagedEntityParams((EntityParamsHandle*)self);
		return managedEntityParams;
	}

	internal unsafe static ManagedEntityParams DerefEntityParams(msclr.EntityParamsRoot* self)
	{
		ManagedEntityParams managedEntityParams = ReadManagedEntityParams((EntityParamsHandle*)self);
		return managedEntityParams;
	}

	internal unsafe static msclr.EntityParamsRoot* AssignEntityParams(msclr.EntityParamsRoot* self, ManagedEntityParams _right)
	{
		return ResetEntityParams(self, _right);
	}

	internal unsafe static msclr.EntityParamsRoot* InitEntityParamsRoot(msclr.EntityParamsRoot* self, ManagedEntityParams _ptr)
	{
		StoreEntityParams((EntityParamsHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Follows the collection handle and casts its target; a target of another type makes the cast
	/// fail.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ManagedPropertySetCollection ReadPropertySetCollectionHandle(PropertySetCollectionHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedPropertySetCollection)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreePropertySetCollectionHandle(PropertySetCollectionHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a new handle for the collection; every call must be balanced by
	/// FreePropertySetCollectionHandle.
	/// </summary>
	internal unsafe static PropertySetCollectionHandle* StorePropertySetCollection(PropertySetCollectionHandle* self, ManagedPropertySetCollection target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPropertySetCollection(msclr.PropertySetCollectionRoot* self)
	{
		int result;
		if ((object)ReadPropertySetCollectionHandle((PropertySetCollectionHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.PropertySetCollectionRoot* ResetPropertySetCollection(msclr.PropertySetCollectionRoot* self, ManagedPropertySetCollection _right)
	{
		ReplacePropertySetCollection(self, _right);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedPropertySet ReadManagedPropertySet(PropertySetHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedPropertySet)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePropertySetHandle(PropertySetHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static PropertySetHandle* StorePropertySet(PropertySetHandle* self, ManagedPropertySet target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPropertySet(msclr.PropertySetRoot* self)
	{
		int result;
		if ((object)ReadManagedPropertySet((PropertySetHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.PropertySetRoot* ResetPropertySet(msclr.PropertySetRoot* self, ManagedPropertySet _right)
	{
		ReplacePropertySet(self, _right);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedEntityParams ReadManagedEntityParams(EntityParamsHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedEntityParams)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeEntityParamsHandle(EntityParamsHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a new handle for the entity parameters; every call must be balanced by
	/// FreeEntityParamsHandle.
	/// </summary>
	internal unsafe static EntityParamsHandle* StoreEntityParams(EntityParamsHandle* self, ManagedEntityParams target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasEntityParams(msclr.EntityParamsRoot* self)
	{
		int result;
		if ((object)ReadManagedEntityParams((EntityParamsHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.EntityParamsRoot* ResetEntityParams(msclr.EntityParamsRoot* self, ManagedEntityParams _right)
	{
		ReplaceEntityParams(self, _right);
		return self;
	}

	/// <summary>
	/// Copies the whole 32-byte representation of _Right into self, then resets _Right to an empty
	/// string. Without that reset both strings would refer to the same heap buffer and free it
	/// twice.
	/// </summary>
	internal unsafe static void TakeStringContents(std.WideString* self, std.WideString* _Right)
	{
		CopyStringBytes(self, _Right);
		ResetToEmptyString(_Right);
	}

	/// <summary>
	/// Tidies self first so its own heap buffer is released before it is overwritten, then moves
	/// the allocator and takes the contents of _Right. MoveStringAllocator only forwards its
	/// argument, so no allocator state moves; the tag marks the case where the allocators compare
	/// equal.
	/// </summary>
	internal unsafe static void MoveAssignString(std.WideString* self, std.WideString* _Right, std._Equal_allocators tag)
	{
		TidyString(self);
		MoveStringAllocator(GetStringAllocator(self), GetStringAllocator(_Right));
		TakeStringContents(self, _Right);
	}

	/// <summary>
	/// Same dispose-then-retarget rule as ReplaceBoltJointParams, for the property-set collection.
	/// </summary>
	internal unsafe static void ReplacePropertySetCollection(msclr.PropertySetCollectionRoot* self, ManagedPropertySetCollection _new_ptr)
	{
		if ((object)ReadPropertySetCollectionHandle((PropertySetCollectionHandle*)self) != _new_ptr)
		{
			if (HasPropertySetCollection(self))
			{
				if (ReadPropertySetCollectionHandle((PropertySetCollectionHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetPropertySetCollectionTarget((PropertySetCollectionHandle*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplacePropertySet(msclr.PropertySetRoot* self, ManagedPropertySet _new_ptr)
	{
		if ((object)ReadManagedPropertySet((PropertySetHandle*)self) != _new_ptr)
		{
			if (HasPropertySet(self))
			{
				if (ReadManagedPropertySet((PropertySetHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetPropertySetTarget((PropertySetHandle*)self, _new_ptr);
		}
	}

	/// <summary>
	/// Same dispose-then-retarget rule, for entity parameters; passing the object already held does
	/// nothing.
	/// </summary>
	internal unsafe static void ReplaceEntityParams(msclr.EntityParamsRoot* self, ManagedEntityParams _new_ptr)
	{
		if ((object)ReadManagedEntityParams((EntityParamsHandle*)self) != _new_ptr)
		{
			if (HasEntityParams(self))
			{
				if (ReadManagedEntityParams((EntityParamsHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetEntityParamsTarget((EntityParamsHandle*)self, _new_ptr);
		}
	}

	/// <summary>
	/// Forwards to SwapContainers, which does nothing, so no container state is exchanged.
	/// </summary>
	internal unsafe static void SwapStringProxy(std.WideString* self, std.WideString* _Right)
	{
		SwapContainers((std._Container_base0*)self, (std._Container_base0*)_Right);
	}

	/// <summary>
	/// Raw 32-byte memcpy from _Right's string value into self's; the two must be distinct objects
	/// because memcpy does not handle overlap.
	/// </summary>
	internal unsafe static void CopyStringBytes(std.WideString* self, std.WideString* _Right)
	{
		byte* ptr = (byte*)AddressOfStringValue((std.WideStringVal*)self);
		byte* ptr2 = (byte*)AddressOfStringValueRight((std.WideStringVal*)_Right);
		memcpy(ptr, ptr2, 32uL);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static PropertySetCollectionHandle* SetPropertySetCollectionTarget(PropertySetCollectionHandle* self, ManagedPropertySetCollection target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static PropertySetHandle* SetPropertySetTarget(PropertySetHandle* self, ManagedPropertySet target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static EntityParamsHandle* SetEntityParamsTarget(EntityParamsHandle* self, ManagedEntityParams target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static std.WideString* AddressOfString(std.WideString* _Val)
	{
		return _Val;
	}

	internal unsafe static std.StringAllocator* ForwardStringAllocator(std.StringAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructCharPtrCopy(char** _Obj, char** source)
	{
		*(long*)@new(8uL, VoidifyCharPtr(AddressOfCharPtr(_Obj))) = *(long*)ForwardCharPtrCopy(source);
	}

	internal unsafe static void MoveStringAllocator(std.StringAllocator* _Left, std.StringAllocator* _Right)
	{
		ForwardStringAllocator(_Right);
	}

	internal unsafe static std.WideStringVal* AddressOfStringValue(std.WideStringVal* _Val)
	{
		return _Val;
	}

	internal unsafe static std.WideStringVal* AddressOfStringValueRight(std.WideStringVal* _Val)
	{
		return _Val;
	}

	internal unsafe static char** ForwardCharPtrCopy(char** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ai.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrFacesSetArray* CopyFacesSetArray(ClrFacesSetArray* self, ClrFacesSetArray* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrFacesSetArray, releasing 8 bytes when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeleteFacesSetArray(ClrFacesSetArray* self, uint flags)
	{
		DestroyFacesSetArray(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ak.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Reads the ManagedFacesSetArray through the root's handle; DerefFacesSetArray returns the
	/// same object.
	/// </summary>
	internal unsafe static ManagedFacesSetArray ReadManagedFacesSetArray(msclr.FacesSetArrayRoot* self)
	{
		ManagedFacesSetArray managedFacesSetArray = ReadFacesSetArrayHandle((FacesSetArrayHandle*)self);
		return managedFacesSetArray;
	}

	internal unsafe static ManagedFacesSetArray DerefFacesSetArray(msclr.FacesSetArrayRoot* self)
	{
		ManagedFacesSetArray managedFacesSetArray = ReadFacesSetArrayHandle((FacesSetArrayHandle*)self);
		return managedFacesSetArray;
	}

	internal unsafe static msclr.FacesSetArrayRoot* AssignFacesSetArray(msclr.FacesSetArrayRoot* self, ManagedFacesSetArray _right)
	{
		return ResetFacesSetArray(self, _right);
	}

	internal unsafe static msclr.FacesSetArrayRoot* InitFacesSetArrayRoot(msclr.FacesSetArrayRoot* self, ManagedFacesSetArray _ptr)
	{
		StoreFacesSetArray((FacesSetArrayHandle*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedFacesSetArray ReadFacesSetArrayHandle(FacesSetArrayHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedFacesSetArray)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeFacesSetArrayHandle(FacesSetArrayHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static FacesSetArrayHandle* StoreFacesSetArray(FacesSetArrayHandle* self, ManagedFacesSetArray target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFacesSetArray(msclr.FacesSetArrayRoot* self)
	{
		int result;
		if ((object)ReadFacesSetArrayHandle((FacesSetArrayHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.FacesSetArrayRoot* ResetFacesSetArray(msclr.FacesSetArrayRoot* self, ManagedFacesSetArray _right)
	{
		ReplaceFacesSetArray(self, _right);
		return self;
	}

	/// <summary>
	/// Same dispose-then-retarget rule as ReplaceBoltJointParams, for the faces-set array.
	/// </summary>
	internal unsafe static void ReplaceFacesSetArray(msclr.FacesSetArrayRoot* self, ManagedFacesSetArray _new_ptr)
	{
		if ((object)ReadFacesSetArrayHandle((FacesSetArrayHandle*)self) != _new_ptr)
		{
			if (HasFacesSetArray(self))
			{
				if (ReadFacesSetArrayHandle((FacesSetArrayHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetFacesSetArrayTarget((FacesSetArrayHandle*)self, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static FacesSetArrayHandle* SetFacesSetArrayTarget(FacesSetArrayHandle* self, ManagedFacesSetArray target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, p.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrHatchPattern* CopyHatchPattern(ClrHatchPattern* self, ClrHatchPattern* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrHatchPattern, releasing 8 bytes when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeleteHatchPattern(ClrHatchPattern* self, uint flags)
	{
		DestroyHatchPattern(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Hands a nonzero hatch-pattern pointer to its deleter; an empty pointer is skipped and the
	/// slot is not cleared.
	/// </summary>
	internal unsafe static void DestroyHatchPatternPtr(std.HatchPatternPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeHatchPatternDeleter(GetHatchPatternDeleter((std.HatchPatternPtrPair*)self), (ClrHatchPattern*)(*(long*)self));
		}
	}

	internal unsafe static std.HatchPatternDeleter* GetHatchPatternDeleter(std.HatchPatternPtrPair* self)
	{
		return (std.HatchPatternDeleter*)self;
	}

	internal unsafe static std.HatchPatternDeleter* GetHatchPatternPtrDeleter(std.HatchPatternPtr* self)
	{
		return GetHatchPatternDeleter((std.HatchPatternPtrPair*)self);
	}

	internal unsafe static std.HatchPatternPtrPair* InitHatchPatternPair(std.HatchPatternPtrPair* self, std._Zero_then_variadic_args_t tag, ClrHatchPattern** ptr)
	{
		*(long*)self = *(long*)ForwardHatchPattern(ptr);
		return self;
	}

	internal unsafe static std.HatchPatternDeleter* ForwardHatchPatternDeleter(std.HatchPatternDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.HatchPatternPtrPair* InitHatchPatternPairWithDeleter(std.HatchPatternPtrPair* self, std._One_then_variadic_args_t tag, std.HatchPatternDeleter* _Val1, ClrHatchPattern** ptr)
	{
		ForwardHatchPatternDeleter(_Val1);
		*(long*)self = *(long*)ForwardHatchPatternMoved(ptr);
		return self;
	}

	/// <summary>
	/// Returns the old hatch-pattern pointer and stores the new one, so the old one becomes the
	/// caller's to delete.
	/// </summary>
	internal unsafe static ClrHatchPattern* ExchangeHatchPattern(ClrHatchPattern** _Val, void** _New_val)
	{
		ClrHatchPattern* old = (ClrHatchPattern*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrHatchPattern** ForwardHatchPattern(ClrHatchPattern** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrHatchPattern** ForwardHatchPatternMoved(ClrHatchPattern** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ae.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Reads the array start from the vector's first 8 bytes and adds _Pos * 8, one double each.
	/// Example: _Pos 3 lands 24 bytes past the start. No bounds check is made.
	/// </summary>
	internal unsafe static double* GetDoubleAt(std.DoubleVector* self, ulong _Pos)
	{
		std.DoubleVectorVal* ptr = (std.DoubleVectorVal*)self;
		return (double*)(*(long*)ptr + (long)(_Pos * 8));
	}

	/// <summary>
	/// Clearing goes through TidyDoubles, which handles the vector's storage.
	/// </summary>
	internal unsafe static void ClearDoubles(std.DoubleVector* self)
	{
		TidyDoubles(self);
	}

	/// <summary>
	/// Reads the HatchPattern through the root's handle; DerefHatchPattern returns the same object.
	/// </summary>
	internal unsafe static HatchPattern GetHatchPattern(msclr.HatchPatternRoot* self)
	{
		HatchPattern hatchPattern = ReadManagedHatchPattern((HatchPatternHandle*)self);
		return hatchPattern;
	}

	internal unsafe static HatchPattern DerefHatchPattern(msclr.HatchPatternRoot* self)
	{
		HatchPattern hatchPattern = ReadManagedHatchPattern((HatchPatternHandle*)self);
		return hatchPattern;
	}

	internal unsafe static msclr.HatchPatternRoot* AssignHatchPattern(msclr.HatchPatternRoot* self, HatchPattern _right)
	{
		return ResetHatchPattern(self, _right);
	}

	internal unsafe static msclr.HatchPatternRoot* InitHatchPatternRoot(msclr.HatchPatternRoot* self, HatchPattern _ptr)
	{
		StoreHatchPattern((HatchPatternHandle*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static HatchPattern ReadManagedHatchPattern(HatchPatternHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (HatchPattern)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHatchPatternHandle(HatchPatternHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static HatchPatternHandle* StoreHatchPattern(HatchPatternHandle* self, HatchPattern target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasHatchPattern(msclr.HatchPatternRoot* self)
	{
		int result;
		if ((object)ReadManagedHatchPattern((HatchPatternHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.HatchPatternRoot* ResetHatchPattern(msclr.HatchPatternRoot* self, HatchPattern _right)
	{
		ReplaceHatchPattern(self, _right);
		return self;
	}

	internal unsafe static std.DoubleAllocator* GetDoubleAllocator(std.DoubleVector* self)
	{
		return GetDoubleAllocatorFromPair((std.DoubleVectorPair*)self);
	}

	/// <summary>
	/// Element teardown goes through DestroyDoubles, which has nothing to do because double has no
	/// destructor.
	/// </summary>
	internal unsafe static void DestroyDoubleRange(std.DoubleVector* self, double* _First, double* _Last)
	{
		DestroyDoubles(_First, _Last, GetDoubleAllocator(self));
	}

	/// <summary>
	/// Frees _Count * 8 bytes; the count must match the allocation's count.
	/// </summary>
	internal unsafe static void DeallocateDoubles(std.DoubleAllocator* self, double* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 8);
	}

	/// <summary>
	/// Same dispose-then-retarget rule as ReplaceBoltJointParams, for the hatch pattern.
	/// </summary>
	internal unsafe static void ReplaceHatchPattern(msclr.HatchPatternRoot* self, HatchPattern _new_ptr)
	{
		if ((object)ReadManagedHatchPattern((HatchPatternHandle*)self) != _new_ptr)
		{
			if (HasHatchPattern(self))
			{
				if (ReadManagedHatchPattern((HatchPatternHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetHatchPatternTarget((HatchPatternHandle*)self, _new_ptr);
		}
	}

	internal unsafe static std.DoubleAllocator* GetDoubleAllocatorFromPair(std.DoubleVectorPair* self)
	{
		return (std.DoubleAllocator*)self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static HatchPatternHandle* SetHatchPatternTarget(HatchPatternHandle* self, HatchPattern target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static void DestroyDoubles(double* _First, double* _Last, std.DoubleAllocator* _Al)
	{
	}

	internal unsafe static void* @new(ulong size, void* _Where, f.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrHeaderAttributes* CopyHeaderAttributes(ClrHeaderAttributes* self, ClrHeaderAttributes* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrHeaderAttributes, releasing 8 bytes when bit 0
	/// of flags is set.
	/// </summary>
	internal unsafe static void* DeleteHeaderAttributes(ClrHeaderAttributes* self, uint flags)
	{
		DestroyHeaderAttributes(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, h.__clr_placement_new_t tag)
	{
		return _Where;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedHeaderAttributes ReadManagedHeaderAttributes(HeaderAttributesHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedHeaderAttributes)handle.Target;
	}

	/// <summary>
	/// Copies r's target into self's existing handle. Afterwards both handles refer to the same
	/// object and each must still be freed separately. Unlike the Replace helpers, self's previous
	/// target is not disposed.
	/// </summary>
	internal unsafe static HeaderAttributesHandle* AssignHeaderAttributesRoot(HeaderAttributesHandle* self, HeaderAttributesHandle* r)
	{
		ManagedHeaderAttributes target = ReadHeaderAttributesTarget(r);
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHeaderAttributesHandle(HeaderAttributesHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static HeaderAttributesHandle* StoreHeaderAttributes(HeaderAttributesHandle* self, ManagedHeaderAttributes target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	/// <summary>
	/// Allocates a handle whose target is null, giving a valid slot that AssignHeaderAttributesRoot
	/// can retarget later; it must still be freed.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static HeaderAttributesHandle* StoreHeaderAttributes(HeaderAttributesHandle* self)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(null)).ToInt64();
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedHeaderAttributes ReadHeaderAttributesTarget(HeaderAttributesHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedHeaderAttributes)handle.Target;
	}

	internal unsafe static void* @new(ulong size, void* _Where, u.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void InitContainer(std._Container_base0* self, std._Fake_allocator* allocator)
	{
	}

	/// <summary>
	/// Same as AssignString: length from wcslen, then that many characters are assigned.
	/// </summary>
	internal unsafe static std.WideString* AssignStringFromChars(std.WideString* self, char* _Ptr)
	{
		return AssignString(self, _Ptr);
	}

	/// <summary>
	/// Same inline-or-heap choice as GetStringPtr: the first 8 bytes are read as a heap pointer
	/// only when UsesHeapBuffer is true.
	/// </summary>
	internal unsafe static char* GetStringData(std.WideStringVal* self)
	{
		char* result = (char*)self;
		if (UsesHeapBuffer(self))
		{
			result = UnfancyChars((char*)(*(long*)self));
		}
		return result;
	}

	/// <summary>
	/// Returns self and ignores _Al, so the string keeps its own allocator.
	/// </summary>
	internal unsafe static std.StringAllocator* SelectStringAllocator(std.StringAllocator* self, std.StringAllocator* _Al)
	{
		return self;
	}

	internal unsafe static std.WideString* AddressOfStringRef(std.WideString* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// The allocator argument is only passed through; the string value at the start of the pair is
	/// built empty.
	/// </summary>
	internal unsafe static std.WideStringPair* InitStringPairWithAllocator(std.WideStringPair* self, std._One_then_variadic_args_t tag, std.StringAllocator* _Val1)
	{
		ForwardStringAllocatorArg(_Val1);
		ConstructStringVal((std.WideStringVal*)self);
		return self;
	}

	internal unsafe static void SwapStringAllocators(std.StringAllocator* _Left, std.StringAllocator* _Right)
	{
	}

	internal unsafe static std.StringAllocator* ForwardStringAllocatorArg(std.StringAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, v.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrParametricSolid* CopyParametricSolid(ClrParametricSolid* self, ClrParametricSolid* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrParametricSolid, releasing 8 bytes when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeleteParametricSolid(ClrParametricSolid* self, uint flags)
	{
		DestroyParametricSolid(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Hands a nonzero parametric-solid pointer to its deleter; an empty pointer is skipped.
	/// </summary>
	internal unsafe static void DestroyParametricSolidPtr(std.ParametricSolidPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeParametricSolidDeleter(GetParametricSolidDeleter((std.ParametricSolidPtrPair*)self), (ClrParametricSolid*)(*(long*)self));
		}
	}

	internal unsafe static std.ParametricSolidDeleter* GetParametricSolidDeleter(std.ParametricSolidPtrPair* self)
	{
		return (std.ParametricSolidDeleter*)self;
	}

	internal unsafe static std.ParametricSolidDeleter* GetParametricSolidPtrDeleter(std.ParametricSolidPtr* self)
	{
		return GetParametricSolidDeleter((std.ParametricSolidPtrPair*)self);
	}

	internal unsafe static std.ParametricSolidPtrPair* InitParametricSolidPair(std.ParametricSolidPtrPair* self, std._Zero_then_variadic_args_t tag, ClrParametricSolid** ptr)
	{
		*(long*)self = *(long*)ForwardParametricSolid(ptr);
		return self;
	}

	internal unsafe static std.ParametricSolidDeleter* ForwardParametricSolidDeleter(std.ParametricSolidDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ParametricSolidPtrPair* InitParametricSolidPairWithDeleter(std.ParametricSolidPtrPair* self, std._One_then_variadic_args_t tag, std.ParametricSolidDeleter* _Val1, ClrParametricSolid** ptr)
	{
		ForwardParametricSolidDeleter(_Val1);
		*(long*)self = *(long*)ForwardParametricSolidMoved(ptr);
		return self;
	}

	/// <summary>
	/// Returns the old parametric-solid pointer and stores the new one, moving ownership of the old
	/// value to the caller.
	/// </summary>
	internal unsafe static ClrParametricSolid* ExchangeParametricSolid(ClrParametricSolid** _Val, void** _New_val)
	{
		ClrParametricSolid* old = (ClrParametricSolid*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrParametricSolid** ForwardParametricSolid(ClrParametricSolid** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrParametricSolid** ForwardParametricSolidMoved(ClrParametricSolid** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, k.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Forwards the string pointer to EmplaceString, which appends a copy at the end of the vector.
	/// </summary>
	internal unsafe static void PushString(std.StringVector* self, std.WideString* _Val)
	{
		EmplaceString(self, ForwardString(_Val));
	}

	/// <summary>
	/// Forwards the value pointer to EmplaceDouble, which appends it at the end of the vector.
	/// </summary>
	internal unsafe static void PushDouble(std.DoubleVector* self, double* _Val)
	{
		EmplaceDouble(self, ForwardDouble(_Val));
	}

	internal unsafe static ClrHatchPattern* GetHatchPatternPtr(std.HatchPatternPtr* self)
	{
		return (ClrHatchPattern*)(*(long*)self);
	}

	/// <summary>
	/// Reads the array start and adds _Pos * 4, one int each. Example: _Pos 5 lands 20 bytes past
	/// the start. No bounds check is made.
	/// </summary>
	internal unsafe static int* GetIntAt(std.IntVector* self, ulong _Pos)
	{
		std.IntVectorVal* ptr = (std.IntVectorVal*)self;
		return (int*)(*(long*)ptr + (long)(_Pos * 4));
	}

	internal unsafe static void PushInt(std.IntVector* self, int* _Val)
	{
		EmplaceInt(self, ForwardInt(_Val));
	}

	/// <summary>
	/// Each element is itself a 24-byte int vector, so the offset is _Pos * 24; the returned
	/// pointer addresses that inner vector, not its ints.
	/// </summary>
	internal unsafe static std.IntVector* GetIntVectorAt(std.IntVectors* self, ulong _Pos)
	{
		std.IntVectorsVal* ptr = (std.IntVectorsVal*)self;
		return (std.IntVector*)(*(long*)ptr + (long)(_Pos * 24));
	}

	internal unsafe static ClrVector3D* GetVector3DAtAlt(std.Vector3DVector* self, ulong _Pos)
	{
		std.Vector3DVectorVal* ptr = (std.Vector3DVectorVal*)self;
		return (ClrVector3D*)(*(long*)ptr + (long)(_Pos * 24));
	}

	internal unsafe static void PushVector3DValue(std.Vector3DVector* self, ClrVector3D* _Val)
	{
		EmplaceVector3DValue(self, ForwardVector3DValue(_Val));
	}

	/// <summary>
	/// TidyVector3Ds releases the vector's element storage; the 24-byte vector object itself stays
	/// in place.
	/// </summary>
	internal unsafe static void DestroyVector3DVector(std.Vector3DVector* self)
	{
		TidyVector3Ds(self);
	}

	/// <summary>
	/// Each element is a 24-byte Vector3D vector, so _Pos is scaled by 24.
	/// </summary>
	internal unsafe static std.Vector3DVector* GetVector3DVectorAt(std.Vector3DVectors* self, ulong _Pos)
	{
		std.Vector3DVectorsVal* ptr = (std.Vector3DVectorsVal*)self;
		return (std.Vector3DVector*)(*(long*)ptr + (long)(_Pos * 24));
	}

	internal unsafe static void DestroyVector3DVectors(std.Vector3DVectors* self)
	{
		TidyVector3DVectors(self);
	}

	/// <summary>
	/// Reads the ParametricSubEnt through the root's handle; the slot must hold a live handle.
	/// </summary>
	internal unsafe static ParametricSubEnt ReadParametricSubEnt(msclr.ParametricSubEntRoot* self)
	{
		ParametricSubEnt parametricSubEnt = ReadParametricSubEntity((ParametricSubEntHandle*)self);
		return parametricSubEnt;
	}

	/// <summary>
	/// Takes the object held by another root: _right is emptied first, then self replaces its own
	/// object with it.
	/// </summary>
	internal unsafe static msclr.ParametricSubEntRoot* AssignParametricSubEnt(msclr.ParametricSubEntRoot* self, msclr.ParametricSubEntRoot* _right)
	{
		return ResetParametricSubEnt(self, _right);
	}

	internal unsafe static msclr.ParametricSubEntRoot* AssignParametricSubEnt(msclr.ParametricSubEntRoot* self, ParametricSubEnt _right)
	{
		return ResetParametricSubEnt(self, _right);
	}

	internal unsafe static msclr.ParametricSubEntRoot* InitParametricSubEntRoot(msclr.ParametricSubEntRoot* self, ParametricSubEnt _ptr)
	{
		StoreParametricSubEnt((ParametricSubEntHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// The inverse of HasCoordinateGrid: true when the handle's target is null.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCoordinateGridEmpty(msclr.CoordinateGridRoot* self)
	{
		int result;
		if (!HasCoordinateGrid(self))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Reads the ManagedCoordinateGrid through the root's handle; the slot must hold a live handle.
	/// </summary>
	internal unsafe static ManagedCoordinateGrid ReadManagedCoordinateGrid(msclr.CoordinateGridRoot* self)
	{
		ManagedCoordinateGrid managedCoordinateGrid = ReadCoordinateGridHandle((CoordinateGridHandle*)self);
		return managedCoordinateGrid;
	}

	internal unsafe static msclr.CoordinateGridRoot* AssignCoordinateGrid(msclr.CoordinateGridRoot* self, ManagedCoordinateGrid _right)
	{
		return ResetCoordinateGrid(self, _right);
	}

	internal unsafe static msclr.CoordinateGridRoot* InitCoordinateGridRoot(msclr.CoordinateGridRoot* self, ManagedCoordinateGrid _ptr)
	{
		StoreCoordinateGrid((CoordinateGridHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Reads the ManagedParametricSolid through the root's handle; DerefParametricSolid returns the
	/// same object.
	/// </summary>
	internal unsafe static ManagedParametricSolid ReadManagedParametricSolid(msclr.ParametricSolidRoot* self)
	{
		ManagedParametricSolid managedParametricSolid = ReadParametricSolidHandle((ParametricSolidHandle*)self);
		return managedParametricSolid;
	}

	internal unsafe static ManagedParametricSolid DerefParametricSolid(msclr.ParametricSolidRoot* self)
	{
		ManagedParametricSolid managedParametricSolid = ReadParametricSolidHandle((ParametricSolidHandle*)self);
		return managedParametricSolid;
	}

	internal unsafe static msclr.ParametricSolidRoot* AssignParametricSolid(msclr.ParametricSolidRoot* self, ManagedParametricSolid _right)
	{
		return ResetParametricSolid(self, _right);
	}

	internal unsafe static msclr.ParametricSolidRoot* InitParametricSolidRoot(msclr.ParametricSolidRoot* self, ManagedParametricSolid _ptr)
	{
		StoreParametricSolid((ParametricSolidHandle*)self, _ptr);
		return self;
	}

	/// <summary>
	/// Returns the first character of the string, inline or on the heap, through GetStringData.
	/// </summary>
	internal unsafe static char* GetStringChars(std.WideString* self)
	{
		return GetStringData((std.WideStringVal*)self);
	}

	/// <summary>
	/// When the pointer is nonzero, tidies the pointed-to vector's storage; the 24-byte vector
	/// object itself is not freed here.
	/// </summary>
	internal unsafe static void DestroyVector3DVectorPtr(std.Vector3DVectorPtr* self)
	{
		if (*(long*)self != 0L)
		{
			TidyVector3Ds((std.Vector3DVector*)(*(long*)self));
		}
	}

	/// <summary>
	/// The allocator sits at the start of the string vector's pair, so the pair address is
	/// returned.
	/// </summary>
	internal unsafe static std.StringVectorAllocator* GetStringVectorAllocator(std.StringVector* self)
	{
		return GetStringVectorAllocatorFromPair((std.StringVectorPair*)self);
	}

	internal unsafe static void DestroyStringRange(std.StringVector* self, std.WideString* first, std.WideString* last)
	{
	}

	internal unsafe static void DestroyDoubleRangeNoop(std.DoubleVector* self, double* first, double* last)
	{
	}

	internal unsafe static std.IntAllocator* GetIntAllocator(std.IntVector* self)
	{
		return GetIntAllocatorFromPair((std.IntVectorPair*)self);
	}

	internal unsafe static void DestroyIntRange(std.IntVector* self, int* first, int* last)
	{
	}

	internal unsafe static std.Vector3DAllocator* SelectVector3DAllocator(std.Vector3DAllocator* self, std.Vector3DAllocator* _Al)
	{
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ParametricSubEnt ReadParametricSubEntity(ParametricSubEntHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ParametricSubEnt)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeParametricSubEntHandle(ParametricSubEntHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static ParametricSubEntHandle* StoreParametricSubEnt(ParametricSubEntHandle* self, ParametricSubEnt target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasParametricSubEnt(msclr.ParametricSubEntRoot* self)
	{
		int result;
		if ((object)ReadParametricSubEntity((ParametricSubEntHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// ReleaseParametricSubEnt runs first and empties _right, then the object is placed into self.
	/// Self-assignment: releasing sets the target to null, so Replace sees null differ from the
	/// object, finds nothing to dispose and stores the object back, so it ends up held and not
	/// disposed.
	/// </summary>
	internal unsafe static msclr.ParametricSubEntRoot* ResetParametricSubEnt(msclr.ParametricSubEntRoot* self, msclr.ParametricSubEntRoot* _right)
	{
		ReplaceParametricSubEnt(self, ReleaseParametricSubEnt(_right));
		return self;
	}

	/// <summary>
	/// Direct-object overload: the same dispose-then-retarget rule, with nothing taken from another
	/// root.
	/// </summary>
	internal unsafe static msclr.ParametricSubEntRoot* ResetParametricSubEnt(msclr.ParametricSubEntRoot* self, ParametricSubEnt _right)
	{
		ReplaceParametricSubEnt(self, _right);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCoordinateGrid ReadCoordinateGridHandle(CoordinateGridHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedCoordinateGrid)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCoordinateGridHandle(CoordinateGridHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a new handle for the grid; each call must be balanced by FreeCoordinateGridHandle.
	/// </summary>
	internal unsafe static CoordinateGridHandle* StoreCoordinateGrid(CoordinateGridHandle* self, ManagedCoordinateGrid target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCoordinateGrid(msclr.CoordinateGridRoot* self)
	{
		int result;
		if ((object)ReadCoordinateGridHandle((CoordinateGridHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.CoordinateGridRoot* ResetCoordinateGrid(msclr.CoordinateGridRoot* self, ManagedCoordinateGrid _right)
	{
		ReplaceCoordinateGrid(self, _right);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedParametricSolid ReadParametricSolidHandle(ParametricSolidHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedParametricSolid)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeParametricSolidHandle(ParametricSolidHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	/// <summary>
	/// Allocates a new handle for the solid; each call must be balanced by
	/// FreeParametricSolidHandle.
	/// </summary>
	internal unsafe static ParametricSolidHandle* StoreParametricSolid(ParametricSolidHandle* self, ManagedParametricSolid target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasParametricSolid(msclr.ParametricSolidRoot* self)
	{
		int result;
		if ((object)ReadParametricSolidHandle((ParametricSolidHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.ParametricSolidRoot* ResetParametricSolid(msclr.ParametricSolidRoot* self, ManagedParametricSolid _right)
	{
		ReplaceParametricSolid(self, _right);
		return self;
	}

	internal unsafe static std.StringVectorAllocator* GetStringVectorAllocatorFromPair(std.StringVectorPair* self)
	{
		return (std.StringVectorAllocator*)self;
	}

	internal unsafe static std.IntAllocator* GetIntAllocatorFromPair(std.IntVectorPair* self)
	{
		return (std.IntAllocator*)self;
	}

	internal unsafe static std.Vector3DVectorAllocator* GetVector3DVectorAllocator(std.Vector3DVectors* self)
	{
		return GetVector3DVectorAllocatorFromPair((std.Vector3DVectorsPair*)self);
	}

	/// <summary>
	/// Element teardown goes through DestroyVector3DVectorItems with the outer vector's allocator.
	/// </summary>
	internal unsafe static void DestroyVector3DVectorRange(std.Vector3DVectors* self, std.Vector3DVector* _First, std.Vector3DVector* _Last)
	{
		DestroyVector3DVectorItems(_First, _Last, GetVector3DVectorAllocator(self));
	}

	/// <summary>
	/// Frees _Count * 24 bytes, one inner vector object each.
	/// </summary>
	internal unsafe static void DeallocateVector3DVectors(std.Vector3DVectorAllocator* self, std.Vector3DVector* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 24);
	}

	/// <summary>
	/// Returns the current target and sets the handle's target to null without disposing it, so
	/// ownership passes to the caller; the handle stays allocated for reuse.
	/// </summary>
	internal unsafe static ParametricSubEnt ReleaseParametricSubEnt(msclr.ParametricSubEntRoot* self)
	{
		ParametricSubEnt parametricSubEnt = ReadParametricSubEntity((ParametricSubEntHandle*)self);
		SetParametricSubEntTarget((ParametricSubEntHandle*)self, null);
		return parametricSubEnt;
	}

	/// <summary>
	/// Same dispose-then-retarget rule as ReplaceBoltJointParams, for the sub-entity.
	/// </summary>
	internal unsafe static void ReplaceParametricSubEnt(msclr.ParametricSubEntRoot* self, ParametricSubEnt _new_ptr)
	{
		if ((object)ReadParametricSubEntity((ParametricSubEntHandle*)self) != _new_ptr)
		{
			if (HasParametricSubEnt(self))
			{
				if (ReadParametricSubEntity((ParametricSubEntHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetParametricSubEntTarget((ParametricSubEntHandle*)self, _new_ptr);
		}
	}

	/// <summary>
	/// Same dispose-then-retarget rule, for the coordinate grid.
	/// </summary>
	internal unsafe static void ReplaceCoordinateGrid(msclr.CoordinateGridRoot* self, ManagedCoordinateGrid _new_ptr)
	{
		if ((object)ReadCoordinateGridHandle((CoordinateGridHandle*)self) != _new_ptr)
		{
			if (HasCoordinateGrid(self))
			{
				if (ReadCoordinateGridHandle((CoordinateGridHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCoordinateGridTarget((CoordinateGridHandle*)self, _new_ptr);
		}
	}

	/// <summary>
	/// Same dispose-then-retarget rule, for the parametric solid.
	/// </summary>
	internal unsafe static void ReplaceParametricSolid(msclr.ParametricSolidRoot* self, ManagedParametricSolid _new_ptr)
	{
		if ((object)ReadParametricSolidHandle((ParametricSolidHandle*)self) != _new_ptr)
		{
			if (HasParametricSolid(self))
			{
				if (ReadParametricSolidHandle((ParametricSolidHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetParametricSolidTarget((ParametricSolidHandle*)self, _new_ptr);
		}
	}

	internal unsafe static std.Vector3DVectorAllocator* GetVector3DVectorAllocatorFromPair(std.Vector3DVectorsPair* self)
	{
		return (std.Vector3DVectorAllocator*)self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ParametricSubEntHandle* SetParametricSubEntTarget(ParametricSubEntHandle* self, ParametricSubEnt target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static CoordinateGridHandle* SetCoordinateGridTarget(CoordinateGridHandle* self, ManagedCoordinateGrid target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ParametricSolidHandle* SetParametricSolidTarget(ParametricSolidHandle* self, ManagedParametricSolid target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static std.WideString* ForwardString(std.WideString* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.WideString* ForwardStringCopy(std.WideString* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.WideString* PassString(std.WideString* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Placement-constructs a 32-byte string at _Ptr and copy-constructs it from source; the
	/// allocator argument is not used.
	/// </summary>
	internal unsafe static void ConstructString(std.StringVectorAllocator* allocator, std.WideString* _Ptr, std.WideString* source)
	{
		CopyConstructString((std.WideString*)@new(32uL, VoidifyString(_Ptr)), ForwardStringCopy(source));
	}

	internal unsafe static double* ForwardDouble(double* _Arg)
	{
		return _Arg;
	}

	internal unsafe static double* ForwardDoubleCopy(double* _Arg)
	{
		return _Arg;
	}

	internal unsafe static double* PassDouble(double* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Placement-constructs an 8-byte slot at _Ptr and copies the double into it.
	/// </summary>
	internal unsafe static void ConstructDouble(std.DoubleAllocator* allocator, double* _Ptr, double* source)
	{
		*(double*)@new(8uL, VoidifyDouble(_Ptr)) = *ForwardDoubleCopy(source);
	}

	internal unsafe static int* ForwardInt(int* _Arg)
	{
		return _Arg;
	}

	internal unsafe static int* ForwardIntCopy(int* _Arg)
	{
		return _Arg;
	}

	internal unsafe static int* PassInt(int* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Placement-constructs a 4-byte slot at _Ptr and copies the int into it.
	/// </summary>
	internal unsafe static void ConstructInt(std.IntAllocator* allocator, int* _Ptr, int* source)
	{
		*(int*)@new(4uL, VoidifyInt(_Ptr)) = *ForwardIntCopy(source);
	}

	/// <summary>
	/// The allocator is only passed through; ClearVector3DVectorVal prepares the vector value part
	/// as empty.
	/// </summary>
	internal unsafe static std.Vector3DVectorPair* InitVector3DPair(std.Vector3DVectorPair* self, std._One_then_variadic_args_t tag, std.Vector3DAllocator* _Val1)
	{
		ForwardVector3DAllocator(_Val1);
		ClearVector3DVectorVal((std.Vector3DVectorVal*)self);
		return self;
	}

	/// <summary>
	/// Despite being a move step, the elements are copy-constructed into _Dest through
	/// CopyConstructVector3Ds.
	/// </summary>
	internal unsafe static ClrVector3D* MoveVector3DRange(std.Vector3DVector* self, ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest)
	{
		return CopyConstructVector3Ds(_First, _Last, _Dest, GetVector3DAllocator(self));
	}

	/// <summary>
	/// Same rule as CalculateVector3DGrowth. Example: capacity 0 gives a geometric value of 0, so
	/// _Newsize is returned, e.g. 1; capacity 8 with _Newsize 9 gives 12.
	/// </summary>
	internal unsafe static ulong CalculateStringVectorGrowth(std.StringVector* self, ulong _Newsize)
	{
		ulong result;
		ulong oldCapacity = GetStringCapacity(self);
		ulong maxCount = GetMaxStringCount(self);
		if (oldCapacity > maxCount - oldCapacity / 2)
		{
			result = maxCount;
		}
		else
		{
			ulong geometric = oldCapacity + oldCapacity / 2;
			if (geometric < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = geometric;
			}
		}
		return result;
	}

	/// <summary>
	/// Element teardown goes through DestroyStrings with the vector's allocator.
	/// </summary>
	internal unsafe static void DestroyStringElements(std.StringVector* self, std.WideString* _First, std.WideString* _Last)
	{
		DestroyStrings(_First, _Last, GetStringVectorAllocator(self));
	}

	internal unsafe static std.WideString* MoveStringElements(std.StringVector* self, std.WideString* _First, std.WideString* _Last, std.WideString* _Dest)
	{
		return MoveConstructStrings(_First, _Last, _Dest, GetStringVectorAllocator(self));
	}

	/// <summary>
	/// GetStringByteCount checks the count at 32 bytes per string before AllocateAligned picks the
	/// path.
	/// </summary>
	internal unsafe static std.WideString* AllocateStrings(std.StringVectorAllocator* self, ulong _Count)
	{
		return (std.WideString*)AllocateAligned(GetStringByteCount(_Count));
	}

	/// <summary>
	/// Frees _Count * 32 bytes; the count must match the allocation's count.
	/// </summary>
	internal unsafe static void DeallocateStrings(std.StringVectorAllocator* self, std.WideString* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 32);
	}

	/// <summary>
	/// Same growth rule. Example: capacity 4 with _Newsize 5 gives 6; with _Newsize 8 gives 8.
	/// </summary>
	internal unsafe static ulong CalculateDoubleVectorGrowth(std.DoubleVector* self, ulong _Newsize)
	{
		ulong result;
		ulong oldCapacity = GetDoubleCapacity(self);
		ulong maxCount = GetMaxDoubleCount(self);
		if (oldCapacity > maxCount - oldCapacity / 2)
		{
			result = maxCount;
		}
		else
		{
			ulong geometric = oldCapacity + oldCapacity / 2;
			if (geometric < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = geometric;
			}
		}
		return result;
	}

	internal unsafe static double* MoveDoubles(std.DoubleVector* self, double* _First, double* _Last, double* _Dest)
	{
		return CopyConstructDoubles(_First, _Last, _Dest, GetDoubleAllocator(self));
	}

	/// <summary>
	/// GetDoubleByteCount checks the count at 8 bytes each before AllocateAligned picks the path.
	/// </summary>
	internal unsafe static double* AllocateDoubles(std.DoubleAllocator* self, ulong _Count)
	{
		return (double*)AllocateAligned(GetDoubleByteCount(_Count));
	}

	internal unsafe static std.EntityParamsDeleter* GetEntityParamsDeleterFromPtr(std.EntityParamsPtr* self)
	{
		return GetEntityParamsDeleter((std.EntityParamsPtrPair*)self);
	}

	/// <summary>
	/// Same growth rule. Example: capacity 1 gives 1 + 0 = 1, so _Newsize 2 is returned; capacity
	/// 100 with _Newsize 101 gives 150.
	/// </summary>
	internal unsafe static ulong CalculateIntVectorGrowth(std.IntVector* self, ulong _Newsize)
	{
		ulong result;
		ulong oldCapacity = GetIntCapacity(self);
		ulong maxCount = GetMaxIntCount(self);
		if (oldCapacity > maxCount - oldCapacity / 2)
		{
			result = maxCount;
		}
		else
		{
			ulong geometric = oldCapacity + oldCapacity / 2;
			if (geometric < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = geometric;
			}
		}
		return result;
	}

	internal unsafe static void DestroyIntElements(std.IntVector* self, int* _First, int* _Last)
	{
		DestroyInts(_First, _Last, GetIntAllocator(self));
	}

	/// <summary>
	/// Ints are copy-constructed into _Dest through CopyConstructInts.
	/// </summary>
	internal unsafe static int* MoveInts(std.IntVector* self, int* _First, int* _Last, int* _Dest)
	{
		return CopyConstructInts(_First, _Last, _Dest, GetIntAllocator(self));
	}

	/// <summary>
	/// GetIntByteCount checks the count at 4 bytes each before AllocateAligned picks the path.
	/// </summary>
	internal unsafe static int* AllocateInts(std.IntAllocator* self, ulong _Count)
	{
		return (int*)AllocateAligned(GetIntByteCount(_Count));
	}

	/// <summary>
	/// Frees _Count * 4 bytes; the count must match the allocation's count.
	/// </summary>
	internal unsafe static void DeallocateInts(std.IntAllocator* self, int* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 4);
	}

	internal unsafe static std.StringVectorAllocator* GetStringVectorAllocatorAlt(std.StringVector* self)
	{
		return GetStringVectorAllocatorFromPairAlt((std.StringVectorPair*)self);
	}

	/// <summary>
	/// The tag only selects this overload; the strings are move-constructed into _Dest.
	/// </summary>
	internal unsafe static void MoveStringTail(std.StringVector* self, std.WideString* _First, std.WideString* _Last, std.WideString* _Dest, std.hb tag)
	{
		MoveConstructStrings(_First, _Last, _Dest, GetStringVectorAllocator(self));
	}

	/// <summary>
	/// Largest string count whose size at 32 bytes each fits in a ulong: 576460752303423487 * 32 =
	/// 18446744073709551584.
	/// </summary>
	internal unsafe static ulong GetStringVectorMaxSize(std.StringVectorAllocator* allocator)
	{
		return 576460752303423487uL;
	}

	internal unsafe static std.DoubleAllocator* GetDoubleAllocatorAlt(std.DoubleVector* self)
	{
		return GetDoubleAllocatorFromPairAlt((std.DoubleVectorPair*)self);
	}

	internal unsafe static void MoveDoubleTail(std.DoubleVector* self, double* _First, double* _Last, double* _Dest, std.hb tag)
	{
		CopyConstructDoubles(_First, _Last, _Dest, GetDoubleAllocator(self));
	}

	/// <summary>
	/// Largest double count whose size at 8 bytes each fits in a ulong: 2305843009213693951 * 8 =
	/// 18446744073709551608.
	/// </summary>
	internal unsafe static ulong GetDoubleMaxSize(std.DoubleAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal unsafe static std.IntAllocator* GetIntAllocatorAlt(std.IntVector* self)
	{
		return GetIntAllocatorFromPairAlt((std.IntVectorPair*)self);
	}

	internal unsafe static void MoveIntTail(std.IntVector* self, int* _First, int* _Last, int* _Dest, std.hb tag)
	{
		CopyConstructInts(_First, _Last, _Dest, GetIntAllocator(self));
	}

	/// <summary>
	/// Largest int count whose size at 4 bytes each fits in a ulong: 4611686018427387903 * 4 =
	/// 18446744073709551612.
	/// </summary>
	internal unsafe static ulong GetIntMaxSize(std.IntAllocator* allocator)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static std.StringVectorAllocator* GetStringVectorAllocatorFromPairAlt(std.StringVectorPair* self)
	{
		return (std.StringVectorAllocator*)self;
	}

	internal unsafe static std.DoubleAllocator* GetDoubleAllocatorFromPairAlt(std.DoubleVectorPair* self)
	{
		return (std.DoubleAllocator*)self;
	}

	internal unsafe static std.IntAllocator* GetIntAllocatorFromPairAlt(std.IntVectorPair* self)
	{
		return (std.IntAllocator*)self;
	}

	internal unsafe static std.EntityParamsDeleter* ForwardEntityParamsDeleter(std.EntityParamsDeleter* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The deleter argument is passed through and dropped; only the pointer value from *ptr is
	/// stored in self.
	/// </summary>
	internal unsafe static std.EntityParamsPtrPair* InitEntityParamsPairWithDeleter(std.EntityParamsPtrPair* self, std._One_then_variadic_args_t tag, std.EntityParamsDeleter* _Val1, ClrEntityParams** ptr)
	{
		ForwardEntityParamsDeleter(_Val1);
		*(long*)self = *(long*)ForwardEntityParamsMoved(ptr);
		return self;
	}

	internal unsafe static void* VoidifyString(std.WideString* _It)
	{
		return _It;
	}

	internal unsafe static void* VoidifyDouble(double* _It)
	{
		return _It;
	}

	internal unsafe static void* VoidifyInt(int* _It)
	{
		return _It;
	}

	internal unsafe static std.Vector3DAllocator* ForwardVector3DAllocator(std.Vector3DAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.Vector3DVector* PassVector3DVector(std.Vector3DVector* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Tears down the inner vector with flags 0, so only its storage is tidied and the 24-byte
	/// object, which lives in the outer array, is not freed.
	/// </summary>
	internal unsafe static void DestroyVector3DVectorAt(std.Vector3DVectorAllocator* allocator, std.Vector3DVector* _Ptr)
	{
		DeleteVector3DVector(_Ptr, 0u);
	}

	internal unsafe static std.WideString* ReadStringPtr(std.WideString** _It)
	{
		return (std.WideString*)(*(long*)_It);
	}

	/// <summary>
	/// Calls ThrowBadArrayLength when the count exceeds GetStringVectorMaxSize, then returns _Count
	/// * 32.
	/// </summary>
	internal static ulong GetStringByteCount(ulong _Count)
	{
		if (_Count > 576460752303423487)
		{
			ThrowBadArrayLength();
		}
		return _Count * 32;
	}

	internal unsafe static double* ReadDoublePtr(double** _It)
	{
		return (double*)(*(long*)_It);
	}

	/// <summary>
	/// Calls ThrowBadArrayLength when the count exceeds GetDoubleMaxSize, then returns _Count * 8;
	/// AllocateIds uses it as well, since long is also 8 bytes.
	/// </summary>
	internal static ulong GetDoubleByteCount(ulong _Count)
	{
		if (_Count > 2305843009213693951)
		{
			ThrowBadArrayLength();
		}
		return _Count * 8;
	}

	/// <summary>
	/// Returns the old entity-params pointer and stores the new one, moving ownership of the old
	/// value to the caller.
	/// </summary>
	internal unsafe static ClrEntityParams* ExchangeEntityParams(ClrEntityParams** _Val, void** _New_val)
	{
		ClrEntityParams* old = (ClrEntityParams*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static void DestroyInts(int* _First, int* _Last, std.IntAllocator* _Al)
	{
	}

	internal unsafe static int* ReadIntPtr(int** _It)
	{
		return (int*)(*(long*)_It);
	}

	/// <summary>
	/// Calls ThrowBadArrayLength when the count exceeds GetIntMaxSize, then returns _Count * 4.
	/// </summary>
	internal static ulong GetIntByteCount(ulong _Count)
	{
		if (_Count > 4611686018427387903)
		{
			ThrowBadArrayLength();
		}
		return _Count * 4;
	}

	/// <summary>
	/// Tidies the vector's storage, then frees the 24-byte vector object only when bit 0 of flags
	/// is set.
	/// </summary>
	internal unsafe static void* DeleteVector3DVector(std.Vector3DVector* self, uint flags)
	{
		DestroyVector3DVector(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 24uL);
		}
		return self;
	}

	internal unsafe static ClrEntityParams** ForwardEntityParamsMoved(ClrEntityParams** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Tears down the string with flags 0, so the 32 bytes inside the vector's array are not freed
	/// on their own.
	/// </summary>
	internal unsafe static void DestroyStringAt(std.StringVectorAllocator* allocator, std.WideString* _Ptr)
	{
		DeleteString(_Ptr, 0u);
	}

	internal unsafe static double* ReadDoubleValuePtr(double** _Val)
	{
		return (double*)(*(long*)_Val);
	}

	internal unsafe static int* ReadIntValuePtr(int** _Val)
	{
		return (int*)(*(long*)_Val);
	}

	/// <summary>
	/// Runs DestroyString, then frees the 32-byte string object only when bit 0 of flags is set.
	/// </summary>
	internal unsafe static void* DeleteString(std.WideString* self, uint flags)
	{
		DestroyString(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 32uL);
		}
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, o.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static ClrPlacementsArray* CopyPlacementsArray(ClrPlacementsArray* self, ClrPlacementsArray* other)
	{
		return self;
	}

	/// <summary>
	/// Same destroy-then-maybe-free pattern for ClrPlacementsArray, releasing 8 bytes when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeletePlacementsArray(ClrPlacementsArray* self, uint flags)
	{
		DestroyPlacementsArray(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Hands a nonzero placements-array pointer to its deleter; an empty pointer is skipped.
	/// </summary>
	internal unsafe static void DestroyPlacementsArrayPtr(std.PlacementsArrayPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokePlacementsArrayDeleter(GetPlacementsArrayDeleter((std.PlacementsArrayPtrPair*)self), (ClrPlacementsArray*)(*(long*)self));
		}
	}

	internal unsafe static std.PlacementsArrayDeleter* GetPlacementsArrayDeleter(std.PlacementsArrayPtrPair* self)
	{
		return (std.PlacementsArrayDeleter*)self;
	}

	internal unsafe static std.PlacementsArrayDeleter* GetPlacementsArrayPtrDeleter(std.PlacementsArrayPtr* self)
	{
		return GetPlacementsArrayDeleter((std.PlacementsArrayPtrPair*)self);
	}

	internal unsafe static std.PlacementsArrayPtrPair* InitPlacementsArrayPair(std.PlacementsArrayPtrPair* self, std._Zero_then_variadic_args_t tag, ClrPlacementsArray** ptr)
	{
		*(long*)self = *(long*)ForwardPlacementsArray(ptr);
		return self;
	}

	internal unsafe static std.PlacementsArrayDeleter* ForwardPlacementsArrayDeleter(std.PlacementsArrayDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.PlacementsArrayPtrPair* InitPlacementsArrayPairWithDeleter(std.PlacementsArrayPtrPair* self, std._One_then_variadic_args_t tag, std.PlacementsArrayDeleter* _Val1, ClrPlacementsArray** ptr)
	{
		ForwardPlacementsArrayDeleter(_Val1);
		*(long*)self = *(long*)ForwardPlacementsArrayMoved(ptr);
		return self;
	}

	/// <summary>
	/// Returns the old placements-array pointer and stores the new one, moving ownership of the old
	/// value to the caller.
	/// </summary>
	internal unsafe static ClrPlacementsArray* ExchangePlacementsArray(ClrPlacementsArray** _Val, void** _New_val)
	{
		ClrPlacementsArray* old = (ClrPlacementsArray*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrPlacementsArray** ForwardPlacementsArray(ClrPlacementsArray** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrPlacementsArray** ForwardPlacementsArrayMoved(ClrPlacementsArray** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ap.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Reads the ManagedPlacementsArray through the root's handle; DerefPlacementsArray returns the
	/// same object.
	/// </summary>
	internal unsafe static ManagedPlacementsArray GetPlacementsArray(msclr.PlacementsArrayRoot* self)
	{
		ManagedPlacementsArray managedPlacementsArray = ReadManagedPlacementsArray((PlacementsArrayHandle*)self);
		return managedPlacementsArray;
	}

	internal unsafe static ManagedPlacementsArray DerefPlacementsArray(msclr.PlacementsArrayRoot* self)
	{
		ManagedPlacementsArray managedPlacementsArray = ReadManagedPlacementsArray((PlacementsArrayHandle*)self);
		return managedPlacementsArray;
	}

	internal unsafe static msclr.PlacementsArrayRoot* AssignPlacementsArray(msclr.PlacementsArrayRoot* self, ManagedPlacementsArray _right)
	{
		return ResetPlacementsArray(self, _right);
	}

	internal unsafe static msclr.PlacementsArrayRoot* InitPlacementsArrayRoot(msclr.PlacementsArrayRoot* self, ManagedPlacementsArray _ptr)
	{
		StorePlacementsArray((PlacementsArrayHandle*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedPlacementsArray ReadManagedPlacementsArray(PlacementsArrayHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (ManagedPlacementsArray)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreePlacementsArrayHandle(PlacementsArrayHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static PlacementsArrayHandle* StorePlacementsArray(PlacementsArrayHandle* self, ManagedPlacementsArray target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPlacementsArray(msclr.PlacementsArrayRoot* self)
	{
		int result;
		if ((object)ReadManagedPlacementsArray((PlacementsArrayHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.PlacementsArrayRoot* ResetPlacementsArray(msclr.PlacementsArrayRoot* self, ManagedPlacementsArray _right)
	{
		ReplacePlacementsArray(self, _right);
		return self;
	}

	/// <summary>
	/// Same dispose-then-retarget rule as ReplaceBoltJointParams, for the placements array.
	/// </summary>
	internal unsafe static void ReplacePlacementsArray(msclr.PlacementsArrayRoot* self, ManagedPlacementsArray _new_ptr)
	{
		if ((object)ReadManagedPlacementsArray((PlacementsArrayHandle*)self) != _new_ptr)
		{
			if (HasPlacementsArray(self))
			{
				if (ReadManagedPlacementsArray((PlacementsArrayHandle*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetPlacementsArrayTarget((PlacementsArrayHandle*)self, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static PlacementsArrayHandle* SetPlacementsArrayTarget(PlacementsArrayHandle* self, ManagedPlacementsArray target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where, q.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static void DestroyVector3DValue(ClrVector3D* self)
	{
	}

	/// <summary>
	/// Builds a new IfcManagedExporter and stores a handle to it in the wrapper's first 8 bytes.
	/// From then on the wrapper is the native route to that exporter, and DestroyExporterWrapper
	/// releases it through DisposeIfcExporterRoot.
	/// </summary>
	internal unsafe static IfcManagedExporterWrapper* CreateIfcExporterWrapper(IfcManagedExporterWrapper* self)
	{
		InitIfcExporterRoot((msclr.IfcExporterRoot*)self, new IfcManagedExporter());
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcExporterWrapper(IfcClrExporter* self)
	{
		int result;
		if (GetExporterWrapper((std.ExporterWrapperPtr*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Follows the owning pointer at self to the wrapper, then its handle to the managed exporter.
	/// The native entity parameters and segment array are converted to managed objects, and the
	/// three doubles pass through unchanged. The native objects are only borrowed; ownership stays
	/// with the owning pointers passed in.
	/// </summary>
	internal unsafe static void CreateReinforcingBarElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.CurveSegmentArrayPtr* segments, double diameter, double crossSectionArea, double barLength)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateReinforcingBar(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), GetManagedCurveSegmentArray((ClrCurveSegmentArrayImpl*)ReadCurveSegmentArray(segments)), diameter, crossSectionArea, barLength);
	}

	internal unsafe static void CreateCoordinateGridElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.DoubleVector* axisXValues, std.DoubleVector* axisYValues, std.DoubleVector* axisZValues, std.CharPtrVector* vXTag, std.CharPtrVector* vYTag, double length, double depth)
	{
		// The three axis vectors are copied into managed lists in index order; an empty vector
		// gives an empty list, which is still passed on.
		List<double> xValues = new List<double>();
		List<double> yValues = new List<double>();
		List<double> zValues = new List<double>();
		for (int i = 0; (ulong)i < GetDoubleCount(axisXValues); i++)
		{
			xValues.Add(*GetDoubleAt(axisXValues, (ulong)i));
		}
		for (int i = 0; (ulong)i < GetDoubleCount(axisYValues); i++)
		{
			yValues.Add(*GetDoubleAt(axisYValues, (ulong)i));
		}
		for (int i = 0; (ulong)i < GetDoubleCount(axisZValues); i++)
		{
			zValues.Add(*GetDoubleAt(axisZValues, (ulong)i));
		}
		// Each tag is copied with new string(char*), which reads up to the first zero character,
		// so every tag must be zero-terminated. Because the text is copied, the native buffers may
		// be released once the call returns.
		List<string> xTags = new List<string>();
		List<string> yTags = new List<string>();
		for (int i = 0; (ulong)i < GetCharPtrCount(vXTag); i++)
		{
			xTags.Add(new string(*GetCharPtrAt(vXTag, (ulong)i)));
		}
		for (int i = 0; (ulong)i < GetCharPtrCount(vYTag); i++)
		{
			yTags.Add(new string(*GetCharPtrAt(vYTag, (ulong)i)));
		}
		// Argument order differs from this method's own: length and depth come before the two tag
		// lists in the managed call.
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateCoordinateGrid(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), xValues, yValues, zValues, length, depth, xTags, yTags);
	}

	/// <summary>
	/// Forwards the converted entity parameters and faces-set array together with idLinkSurface and
	/// openingLabel unchanged.
	/// </summary>
	internal unsafe static void CreateBuildingElement2(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.FacesSetArrayPtr* facesSetArray, long idLinkSurface, int openingLabel)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateBuildingElement(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), GetManagedFacesSetArray((ClrFacesSetArrayImpl*)GetFacesSetArrayPtr(facesSetArray)), idLinkSurface, openingLabel);
	}

	/// <summary>
	/// Appends one managed curve group per element, in order. The target list is not cleared first,
	/// so items already in it stay ahead of the new ones.
	/// </summary>
	internal unsafe static void copyCurveGroups(std.CurveGroupPtrVector* curveGroups, List<ManagedCurveGroup> managedCurveGroups)
	{
		for (ulong index = 0uL; index < GetCurveGroupPtrCount(curveGroups); index++)
		{
			managedCurveGroups.Add(GetManagedCurveGroup((ClrCurveGroupImpl*)GetCurveGroupPtr(GetCurveGroupAt(curveGroups, index))));
		}
	}

	/// <summary>
	/// Converts the curve groups into a new list, then forwards them with the extrusion depth and
	/// converted placements array.
	/// </summary>
	internal unsafe static void CreateMetalProfileElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.CurveGroupPtrVector* curveGroups, double extrDepth, std.PlacementsArrayPtr* placementsArray)
	{
		List<ManagedCurveGroup> list = new List<ManagedCurveGroup>();
		copyCurveGroups(curveGroups, list);
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateMetalProfile(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), list, extrDepth, GetManagedPlacementsArray((ClrPlacementsArrayImpl*)GetPlacementsArrayPtr(placementsArray)));
	}

	/// <summary>
	/// Same conversion as CreateMetalProfileElement but without placements; only the curve groups
	/// and extrusion depth are passed.
	/// </summary>
	internal unsafe static void CreateContinuousConcreteElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.CurveGroupPtrVector* curveGroups, double extrDepth)
	{
		List<ManagedCurveGroup> list = new List<ManagedCurveGroup>();
		copyCurveGroups(curveGroups, list);
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateContinuousConcrete(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), list, extrDepth);
	}

	/// <summary>
	/// isNegatedExtrudeDir is marshalled as a single byte and forwarded with the thickness and
	/// converted segment array.
	/// </summary>
	internal unsafe static void CreateIronPlateElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.CurveSegmentArrayPtr* segments, double thickness, [MarshalAs(UnmanagedType.U1)] bool isNegatedExtrudeDir)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateIronPlate(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), GetManagedCurveSegmentArray((ClrCurveSegmentArrayImpl*)ReadCurveSegmentArray(segments)), thickness, isNegatedExtrudeDir);
	}

	/// <summary>
	/// Converts both the entity parameters and the bolt-joint parameters to managed objects before
	/// forwarding.
	/// </summary>
	internal unsafe static void CreateBoltJointElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.BoltJointParamsPtr* clrBoltJointParams)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateBoltJoint(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), GetManagedBoltJointParams((ClrBoltJointParamsImpl*)GetBoltJointParamsPtr(clrBoltJointParams)));
	}

	/// <summary>
	/// Returns the int produced by CreateOpening unchanged; recess is marshalled as a single byte.
	/// </summary>
	internal unsafe static int CreateOpeningElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.ParametricSolidPtr* clrParametricSolid, [MarshalAs(UnmanagedType.U1)] bool recess)
	{
		return ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateOpening(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), GetManagedParametricSolid((ClrParametricSolidImpl*)GetParametricSolidPtr(clrParametricSolid)), recess);
	}

	/// <summary>
	/// All geometric values and the id are forwarded unchanged; only the entity parameters are
	/// converted.
	/// </summary>
	internal unsafe static void CreateArcWallElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, double inRadius, double exRadius, double angle, double height, long id)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateArcWall(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), inRadius, exRadius, angle, height, id);
	}

	internal unsafe static void CreateParametricSolidElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams, std.ParametricSolidPtr* clrParametricSolid)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateParametricSolid(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), GetManagedParametricSolid((ClrParametricSolidImpl*)GetParametricSolidPtr(clrParametricSolid)));
	}

	internal unsafe static void CreateElementAssemblyElement(IfcClrExporter* self, std.EntityParamsPtr* entityParams)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateElementAssembly(GetManagedEntityParams((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)));
	}

	/// <summary>
	/// Returns the managed exporter's answer for whether an assembly with this id exists,
	/// marshalled as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ExistsAssembly(IfcClrExporter* self, long id)
	{
		return ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).IsAssemblyExists(id);
	}

	/// <summary>
	/// Returns the managed exporter's answer for whether a wire node with this id exists.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ExistsWireNode(IfcClrExporter* self, long id)
	{
		return ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).IsWireNodeExist(id);
	}

	/// <summary>
	/// Copies the zero-terminated siteName into a managed string and returns CreateModel's result
	/// as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CreateNamedModel(IfcClrExporter* self, char* siteName)
	{
		return ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateModel(new string(siteName));
	}

	/// <summary>
	/// The file name is copied into a managed string before SaveFile runs, so the native buffer
	/// need not outlive the call.
	/// </summary>
	internal unsafe static void SaveModelFile(IfcClrExporter* self, char* name, [MarshalAs(UnmanagedType.U1)] bool removeEmptySpatialElements)
	{
		string file = new string(name);
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).SaveFile(file, removeEmptySpatialElements);
	}

	/// <summary>
	/// Forwards straight to CreateDefBuilding on the managed exporter.
	/// </summary>
	internal unsafe static void CreateDefaultBuilding(IfcClrExporter* self)
	{
		ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)self)).CreateDefBuilding();
	}

	/// <summary>
	/// Subscribes the resolver to AssemblyResolve only once; the flag stops a second subscription.
	/// The importer variant keeps its own flag, so when both are set up the same handler is
	/// subscribed twice, and each done call removes one subscription.
	/// </summary>
	internal static void initManagedExporterResolver()
	{
		if (!ExporterResolverInstalled)
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
			ExporterResolverInstalled = true;
		}
	}

	/// <summary>
	/// Removing with a newly built delegate works because delegate removal matches on target and
	/// method rather than on the instance.
	/// </summary>
	internal static void doneManagedExporterResolver()
	{
		if (!ExporterResolverInstalled)
		{
			return;
		}
		AppDomain currentDomain = AppDomain.CurrentDomain;
		currentDomain.AssemblyResolve -= new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
		ExporterResolverInstalled = false;
	}

	/// <summary>
	/// Hands a nonzero building pointer to its deleter; an empty pointer is skipped.
	/// </summary>
	internal unsafe static void DestroyBuildingPtr(std.BuildingPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeBuildingDeleter(GetBuildingDeleter((std.BuildingPtrPair*)self), (ClrBuilding*)(*(long*)self));
		}
	}

	/// <summary>
	/// Hands a nonzero header-attributes pointer to its deleter; an empty pointer is skipped.
	/// </summary>
	internal unsafe static void DestroyHeaderAttributesPtr(std.HeaderAttributesPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeHeaderAttributesDeleter(GetHeaderAttributesDeleter((std.HeaderAttributesPtrPair*)self), (ClrHeaderAttributes*)(*(long*)self));
		}
	}

	internal unsafe static ClrParametricSolid* GetParametricSolidPtr(std.ParametricSolidPtr* self)
	{
		return (ClrParametricSolid*)(*(long*)self);
	}

	internal unsafe static ClrBoltJointParams* GetBoltJointParamsPtr(std.BoltJointParamsPtr* self)
	{
		return (ClrBoltJointParams*)(*(long*)self);
	}

	internal unsafe static void DestroyBoltJointParamsPtr(std.BoltJointParamsPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeBoltJointParamsDeleter(GetBoltJointParamsDeleter((std.BoltJointParamsPtrPair*)self), (ClrBoltJointParams*)(*(long*)self));
		}
	}

	internal unsafe static ClrPlacementsArray* GetPlacementsArrayPtr(std.PlacementsArrayPtr* self)
	{
		return (ClrPlacementsArray*)(*(long*)self);
	}

	internal unsafe static ClrCurveGroup* GetCurveGroupPtr(std.CurveGroupPtr* self)
	{
		return (ClrCurveGroup*)(*(long*)self);
	}

	/// <summary>
	/// Each element is an 8-byte owning pointer, so the offset is _Pos * 8; the result addresses
	/// that owning pointer, not the curve group itself.
	/// </summary>
	internal unsafe static std.CurveGroupPtr* GetCurveGroupAt(std.CurveGroupPtrVector* self, ulong _Pos)
	{
		std.CurveGroupPtrVectorVal* ptr = (std.CurveGroupPtrVectorVal*)self;
		return (std.CurveGroupPtr*)(*(long*)ptr + (long)(_Pos * 8));
	}

	internal unsafe static ClrFacesSetArray* GetFacesSetArrayPtr(std.FacesSetArrayPtr* self)
	{
		return (ClrFacesSetArray*)(*(long*)self);
	}

	internal unsafe static void DestroyFacesSetArrayPtr(std.FacesSetArrayPtr* self)
	{
		if (*(long*)self != 0L)
		{
			InvokeFacesSetArrayDeleter(GetFacesSetArrayDeleter((std.FacesSetArrayPtrPair*)self), (ClrFacesSetArray*)(*(long*)self));
		}
	}

	/// <summary>
	/// Each element is an 8-byte char pointer; the returned address must be dereferenced to reach
	/// the characters.
	/// </summary>
	internal unsafe static char** GetCharPtrAt(std.CharPtrVector* self, ulong _Pos)
	{
		std.CharPtrVectorVal* ptr = (std.CharPtrVectorVal*)self;
		return (char**)(*(long*)ptr + (long)(_Pos * 8));
	}

	internal unsafe static IfcManagedExporter DerefIfcExporter(msclr.IfcExporterRoot* self)
	{
		IfcManagedExporter ifcManagedExporter = ReadIfcExporterHandle((IfcExporterHandle*)self);
		return ifcManagedExporter;
	}

	/// <summary>
	/// Reads the wrapper pointer from the owning pointer's first 8 bytes; GetExporterWrapperRef
	/// reads the same value.
	/// </summary>
	internal unsafe static IfcManagedExporterWrapper* GetExporterWrapper(std.ExporterWrapperPtr* self)
	{
		return (IfcManagedExporterWrapper*)(*(long*)self);
	}

	internal unsafe static IfcManagedExporterWrapper* GetExporterWrapperRef(std.ExporterWrapperPtr* self)
	{
		return (IfcManagedExporterWrapper*)(*(long*)self);
	}

	/// <summary>
	/// When the owning pointer is nonzero, its deleter deletes the wrapper; an empty owning pointer
	/// is skipped.
	/// </summary>
	internal unsafe static void DestroyExporterWrapperPtr(std.ExporterWrapperPtr* self)
	{
		if (*(long*)self != 0L)
		{
			DeleteExporterWrapperIfAny(GetExporterWrapperDeleter((std.ExporterWrapperPtrPair*)self), (IfcManagedExporterWrapper*)(*(long*)self));
		}
	}

	internal unsafe static std.BuildingDeleter* GetBuildingDeleter(std.BuildingPtrPair* self)
	{
		return (std.BuildingDeleter*)self;
	}

	internal unsafe static std.HeaderAttributesDeleter* GetHeaderAttributesDeleter(std.HeaderAttributesPtrPair* self)
	{
		return (std.HeaderAttributesDeleter*)self;
	}

	internal unsafe static std.BoltJointParamsDeleter* GetBoltJointParamsDeleter(std.BoltJointParamsPtrPair* self)
	{
		return (std.BoltJointParamsDeleter*)self;
	}

	internal unsafe static std.FacesSetArrayDeleter* GetFacesSetArrayDeleter(std.FacesSetArrayPtrPair* self)
	{
		return (std.FacesSetArrayDeleter*)self;
	}

	internal unsafe static std.ExporterWrapperDeleter* GetExporterWrapperDeleter(std.ExporterWrapperPtrPair* self)
	{
		return (std.ExporterWrapperDeleter*)self;
	}

	/// <summary>
	/// Deletes with flags 1, so the wrapper is torn down and its 8 bytes are freed; a null pointer
	/// is ignored.
	/// </summary>
	internal unsafe static void DeleteExporterWrapperIfAny(std.ExporterWrapperDeleter* self, IfcManagedExporterWrapper* _Ptr)
	{
		if (_Ptr != null)
		{
			DeleteExporterWrapper(_Ptr, 1u);
		}
	}

	/// <summary>
	/// The wrapper occupies 8 bytes, the single handle slot, which is the size freed when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void* DeleteExporterWrapper(IfcManagedExporterWrapper* self, uint flags)
	{
		DestroyExporterWrapper(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Tearing the wrapper down means disposing its exporter root, which releases the managed
	/// exporter held there.
	/// </summary>
	internal unsafe static void DestroyExporterWrapper(IfcManagedExporterWrapper* self)
	{
		DisposeIfcExporterRoot((msclr.IfcExporterRoot*)self);
	}

	/// <summary>
	/// Zeroes the owning pointer, so a fresh one holds no wrapper and HasIfcExporterWrapper reports
	/// false.
	/// </summary>
	internal unsafe static std.ExporterWrapperPtr* InitExporterWrapperPtr(std.ExporterWrapperPtr* self)
	{
		std._Zero_then_variadic_args_t tag = default(std._Zero_then_variadic_args_t);
		ClearExporterWrapperPair((std.ExporterWrapperPtrPair*)self, tag);
		return self;
	}

	internal unsafe static std.ExporterWrapperPtr* MoveAssignExporterWrapperPtr(std.ExporterWrapperPtr* self, std.ExporterWrapperPtr* _Right)
	{
		// The address test skips self-moves, where releasing _Right would also empty self before
		// the reset.
		if ((nint)self != (nint)AddressOfExporterWrapperPtr(_Right))
		{
			ResetExporterWrapper(self, ReleaseExporterWrapper(_Right));
			ForwardExporterWrapperDeleter(GetExporterWrapperDeleter((std.ExporterWrapperPtrPair*)_Right));
			GetExporterWrapperDeleter((std.ExporterWrapperPtrPair*)self);
		}
		return self;
	}

	/// <summary>
	/// Returns the old wrapper pointer and stores the new one, moving ownership of the old value to
	/// the caller.
	/// </summary>
	internal unsafe static IfcManagedExporterWrapper* ExchangeExporterWrapper(IfcManagedExporterWrapper** _Val, IfcManagedExporterWrapper** _New_val)
	{
		IfcManagedExporterWrapper* old = (IfcManagedExporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static std.BuildingDeleter* GetBuildingPtrDeleter(std.BuildingPtr* self)
	{
		return GetBuildingDeleter((std.BuildingPtrPair*)self);
	}

	internal unsafe static std.HeaderAttributesDeleter* GetHeaderAttributesPtrDeleter(std.HeaderAttributesPtr* self)
	{
		return GetHeaderAttributesDeleter((std.HeaderAttributesPtrPair*)self);
	}

	internal unsafe static std.BoltJointParamsDeleter* GetBoltJointParamsPtrDeleter(std.BoltJointParamsPtr* self)
	{
		return GetBoltJointParamsDeleter((std.BoltJointParamsPtrPair*)self);
	}

	internal unsafe static std.FacesSetArrayDeleter* GetFacesSetArrayPtrDeleter(std.FacesSetArrayPtr* self)
	{
		return GetFacesSetArrayDeleter((std.FacesSetArrayPtrPair*)self);
	}

	internal unsafe static std.ExporterWrapperPtrPair* ClearExporterWrapperPair(std.ExporterWrapperPtrPair* self, std._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static std.ExporterWrapperPtrPair* InitExporterWrapperPair(std.ExporterWrapperPtrPair* self, std._Zero_then_variadic_args_t tag, IfcManagedExporterWrapper** ptr)
	{
		*(long*)self = *(long*)ForwardExporterWrapper(ptr);
		return self;
	}

	internal unsafe static std.ExporterWrapperPtr* AddressOfExporterWrapperPtr(std.ExporterWrapperPtr* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ExporterWrapperDeleter* ForwardExporterWrapperDeleter(std.ExporterWrapperDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.HeaderAttributesPtrPair* InitHeaderAttributesPair(std.HeaderAttributesPtrPair* self, std._Zero_then_variadic_args_t tag, ClrHeaderAttributes** ptr)
	{
		*(long*)self = *(long*)ForwardHeaderAttributes(ptr);
		return self;
	}

	internal unsafe static std.HeaderAttributesDeleter* ForwardHeaderAttributesDeleter(std.HeaderAttributesDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.HeaderAttributesPtrPair* InitHeaderAttributesPairWithDeleter(std.HeaderAttributesPtrPair* self, std._One_then_variadic_args_t tag, std.HeaderAttributesDeleter* _Val1, ClrHeaderAttributes** ptr)
	{
		ForwardHeaderAttributesDeleter(_Val1);
		*(long*)self = *(long*)ForwardHeaderAttributesMoved(ptr);
		return self;
	}

	internal unsafe static std.BoltJointParamsPtrPair* InitBoltJointParamsPair(std.BoltJointParamsPtrPair* self, std._Zero_then_variadic_args_t tag, ClrBoltJointParams** ptr)
	{
		*(long*)self = *(long*)ForwardBoltJointParams(ptr);
		return self;
	}

	internal unsafe static std.BoltJointParamsDeleter* ForwardBoltJointParamsDeleter(std.BoltJointParamsDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.BoltJointParamsPtrPair* InitBoltJointParamsPairWithDeleter(std.BoltJointParamsPtrPair* self, std._One_then_variadic_args_t tag, std.BoltJointParamsDeleter* _Val1, ClrBoltJointParams** ptr)
	{
		ForwardBoltJointParamsDeleter(_Val1);
		*(long*)self = *(long*)ForwardBoltJointParamsMoved(ptr);
		return self;
	}

	internal unsafe static std.FacesSetArrayPtrPair* InitFacesSetArrayPair(std.FacesSetArrayPtrPair* self, std._Zero_then_variadic_args_t tag, ClrFacesSetArray** ptr)
	{
		*(long*)self = *(long*)ForwardFacesSetArray(ptr);
		return self;
	}

	internal unsafe static std.FacesSetArrayDeleter* ForwardFacesSetArrayDeleter(std.FacesSetArrayDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.FacesSetArrayPtrPair* InitFacesSetArrayPairWithDeleter(std.FacesSetArrayPtrPair* self, std._One_then_variadic_args_t tag, std.FacesSetArrayDeleter* _Val1, ClrFacesSetArray** ptr)
	{
		ForwardFacesSetArrayDeleter(_Val1);
		*(long*)self = *(long*)ForwardFacesSetArrayMoved(ptr);
		return self;
	}

	internal unsafe static std.BuildingPtrPair* InitBuildingPair(std.BuildingPtrPair* self, std._Zero_then_variadic_args_t tag, ClrBuilding** ptr)
	{
		*(long*)self = *(long*)ForwardBuilding(ptr);
		return self;
	}

	internal unsafe static std.BuildingDeleter* ForwardBuildingDeleter(std.BuildingDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.BuildingPtrPair* InitBuildingPairWithDeleter(std.BuildingPtrPair* self, std._One_then_variadic_args_t tag, std.BuildingDeleter* _Val1, ClrBuilding** ptr)
	{
		ForwardBuildingDeleter(_Val1);
		*(long*)self = *(long*)ForwardBuildingMoved(ptr);
		return self;
	}

	internal unsafe static ClrBuilding* ExchangeBuilding(ClrBuilding** _Val, void** _New_val)
	{
		ClrBuilding* old = (ClrBuilding*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrHeaderAttributes* ExchangeHeaderAttributes(ClrHeaderAttributes** _Val, void** _New_val)
	{
		ClrHeaderAttributes* old = (ClrHeaderAttributes*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrBoltJointParams* ExchangeBoltJointParams(ClrBoltJointParams** _Val, void** _New_val)
	{
		ClrBoltJointParams* old = (ClrBoltJointParams*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static ClrFacesSetArray* ExchangeFacesSetArray(ClrFacesSetArray** _Val, void** _New_val)
	{
		ClrFacesSetArray* old = (ClrFacesSetArray*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static IfcManagedExporterWrapper* ExchangeExporterWrapperPtr(IfcManagedExporterWrapper** _Val, void** _New_val)
	{
		IfcManagedExporterWrapper* old = (IfcManagedExporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static IfcManagedExporterWrapper** ForwardExporterWrapper(IfcManagedExporterWrapper** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrHeaderAttributes** ForwardHeaderAttributes(ClrHeaderAttributes** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrHeaderAttributes** ForwardHeaderAttributesMoved(ClrHeaderAttributes** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrBoltJointParams** ForwardBoltJointParams(ClrBoltJointParams** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrBoltJointParams** ForwardBoltJointParamsMoved(ClrBoltJointParams** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrFacesSetArray** ForwardFacesSetArray(ClrFacesSetArray** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrFacesSetArray** ForwardFacesSetArrayMoved(ClrFacesSetArray** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrBuilding** ForwardBuilding(ClrBuilding** _Arg)
	{
		return _Arg;
	}

	internal unsafe static ClrBuilding** ForwardBuildingMoved(ClrBuilding** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ag.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Copies the zero-terminated path into a managed string, constructs an IfcManagedImporter with
	/// it and stores a handle to it in the wrapper.
	/// </summary>
	internal unsafe static IfcManagedImporterWrapper* CreateIfcImporterWrapper(IfcManagedImporterWrapper* self, char* filePath)
	{
		InitIfcImporterRoot((msclr.IfcImporterRoot*)self, new IfcManagedImporter(new string(filePath)));
		return self;
	}

	/// <summary>
	/// Both strings are copied into managed strings and passed to SetDataToLoadDll.
	/// </summary>
	internal unsafe static void SetModuleDirAndVersion(IfcClrImporter* self, char* moduleDir, char* appVersion)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetDataToLoadDll(new string(moduleDir), new string(appVersion));
	}

	internal unsafe static void SetNeedEmptyParamsFlag(IfcClrImporter* self, [MarshalAs(UnmanagedType.U1)] bool bNeedEmptyParams)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetNeedEmptyParams(bNeedEmptyParams);
	}

	internal unsafe static void SetNeedToCreateAsmFlag(IfcClrImporter* self, [MarshalAs(UnmanagedType.U1)] bool bNeedToCreateAsm)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetNeedToCreateAsm(bNeedToCreateAsm);
	}

	/// <summary>
	/// True whenever the owning pointer holds an importer wrapper; no state of the managed importer
	/// is consulted.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSuccessful(IfcClrImporter* self)
	{
		bool result;
		if (IsImporterWrapperNull((std.ImporterWrapperPtr*)self, null))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	internal unsafe static void SetImporterType(IfcClrImporter* self, char* type)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetType(new string(type));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcImporter(IfcClrImporter* self)
	{
		int result;
		if (GetImporterWrapper((std.ImporterWrapperPtr*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Returns the managed importer's entity count; like every importer forwarder here, the wrapper
	/// pointer is dereferenced without a null test.
	/// </summary>
	internal unsafe static int GetEntityCount(IfcClrImporter* self)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetEntitiesCount();
	}

	internal unsafe static int GetWallCount(IfcClrImporter* self)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetWallsCount();
	}

	internal unsafe static int GetSurfaceWithLinkCount(IfcClrImporter* self)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetSurfWithLinksCount();
	}

	/// <summary>
	/// Forwards iter unchanged; it indexes the surfaces counted by GetSurfaceWithLinkCount.
	/// </summary>
	internal unsafe static int GetLinkedElementCount(IfcClrImporter* self, int iter)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetLinkedElmCount(iter);
	}

	/// <summary>
	/// Forwards both indexes unchanged; iter2 ranges over the count returned by
	/// GetLinkedElementCount for iter1.
	/// </summary>
	internal unsafe static long GetLinkedElementId(IfcClrImporter* self, int iter1, int iter2)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetLinkedElmId(iter1, iter2);
	}

	internal unsafe static long GetSurfaceId2(IfcClrImporter* self, int iter)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetSurfaceId(iter);
	}

	/// <summary>
	/// Forwards the index, id and opening role unchanged to CreateOpeningStructure.
	/// </summary>
	internal unsafe static void AddOpeningStructure(IfcClrImporter* self, int iter, long id, int openingRole)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).CreateOpeningStructure(iter, id, openingRole);
	}

	internal unsafe static void SetNodeIdValue(IfcClrImporter* self, long nodeId)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetNodeId(nodeId);
	}

	internal unsafe static void SetEntityIdToAssembly(IfcClrImporter* self, long nMsId)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetEntIdToAssembly(nMsId);
	}

	internal unsafe static void SetFilterName(IfcClrImporter* self, char* filterName)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetFilter(new string(filterName));
	}

	/// <summary>
	/// All three strings are copied into managed strings; bGroupItem is marshalled as a single
	/// byte.
	/// </summary>
	internal unsafe static void AddFilterParameter(IfcClrImporter* self, char* strParamName, char* strParamValue, char* strParamCond, [MarshalAs(UnmanagedType.U1)] bool bGroupItem)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).AddFilterParam(new string(strParamName), new string(strParamValue), new string(strParamCond), bGroupItem);
	}

	internal unsafe static int GetAssemblyCount(IfcClrImporter* self)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).GetAsmCount();
	}

	internal unsafe static void SelectAssembly(IfcClrImporter* self, int n)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).SetAsm(n);
	}

	/// <summary>
	/// Moves the importer's current-assembly cursor down to internal assembly n, and
	/// ExitToParentAssembly moves it up through parrentAsm, so the two calls should pair up.
	/// Example: Enter(0), Enter(2), Exit leaves the cursor on child 0 of the starting assembly.
	/// </summary>
	internal unsafe static void EnterInternalAssembly(IfcClrImporter* self, int n)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).m_curAsm = GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).m_curAsm.GetInternalAsm(n);
	}

	internal unsafe static void ExitToParentAssembly(IfcClrImporter* self)
	{
		GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).m_curAsm = GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).m_curAsm.parrentAsm;
	}

	/// <summary>
	/// Counts assemblies at the cursor's current level, which changes as Enter and Exit move the
	/// cursor.
	/// </summary>
	internal unsafe static int GetCurrentAssemblyCount(IfcClrImporter* self)
	{
		return GetIfcImporter((msclr.IfcImporterRoot*)GetImporterWrapperRef((std.ImporterWrapperPtr*)self)).m_curAsm.GetAsmCount();
	}

	/// <summary>
	/// Same once-only subscription as initManagedExporterResolver, guarded by the importer's own
	/// flag.
	/// </summary>
	internal static void initManagedImporterResolver()
	{
		if (!ImporterResolverInstalled)
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
			ImporterResolverInstalled = true;
		}
	}

	internal static void doneManagedImporterResolver()
	{
		if (!ImporterResolverInstalled)
		{
			return;
		}
		AppDomain currentDomain = AppDomain.CurrentDomain;
		currentDomain.AssemblyResolve -= new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
		ImporterResolverInstalled = false;
	}

	/// <summary>
	/// Forwards the id pointer to EmplaceId, which appends the value at the end of the vector.
	/// </summary>
	internal unsafe static void PushId(std.IdVector* self, long* _Val)
	{
		EmplaceId(self, ForwardId(_Val));
	}

	/// <summary>
	/// Reads the IfcManagedImporter through the root's handle; DerefIfcImporter returns the same
	/// object.
	/// </summary>
	internal unsafe static IfcManagedImporter GetIfcImporter(msclr.IfcImporterRoot* self)
	{
		IfcManagedImporter ifcManagedImporter = ReadIfcImporterHandle((IfcImporterHandle*)self);
		return ifcManagedImporter;
	}

	internal unsafe static IfcManagedImporter DerefIfcImporter(msclr.IfcImporterRoot* self)
	{
		IfcManagedImporter ifcManagedImporter = ReadIfcImporterHandle((IfcImporterHandle*)self);
		return ifcManagedImporter;
	}

	internal unsafe static msclr.IfcImporterRoot* InitIfcImporterRoot(msclr.IfcImporterRoot* self, IfcManagedImporter _ptr)
	{
		StoreIfcImporter((IfcImporterHandle*)self, _ptr);
		return self;
	}

	internal unsafe static IfcManagedImporterWrapper* GetImporterWrapper(std.ImporterWrapperPtr* self)
	{
		return (IfcManagedImporterWrapper*)(*(long*)self);
	}

	internal unsafe static IfcManagedImporterWrapper* GetImporterWrapperRef(std.ImporterWrapperPtr* self)
	{
		return (IfcManagedImporterWrapper*)(*(long*)self);
	}

	/// <summary>
	/// When the owning pointer is nonzero, its deleter deletes the importer wrapper; an empty one
	/// is skipped.
	/// </summary>
	internal unsafe static void DestroyImporterWrapperPtr(std.ImporterWrapperPtr* self)
	{
		if (*(long*)self != 0L)
		{
			DeleteImporterWrapperIfAny(GetImporterWrapperDeleter((std.ImporterWrapperPtrPair*)self), (IfcManagedImporterWrapper*)(*(long*)self));
		}
	}

	internal unsafe static std.IdAllocator* GetIdAllocator(std.IdVector* self)
	{
		return GetIdAllocatorFromPair((std.IdVectorPair*)self);
	}

	internal unsafe static void DestroyIdRange(std.IdVector* self, long* first, long* last)
	{
	}

	[SecuritySafeCritical]
	internal unsafe static IfcManagedImporter ReadIfcImporterHandle(IfcImporterHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (IfcManagedImporter)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeIfcImporterHandle(IfcImporterHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static IfcImporterHandle* StoreIfcImporter(IfcImporterHandle* self, IfcManagedImporter target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcImporterRoot(msclr.IfcImporterRoot* self)
	{
		int result;
		if ((object)ReadIfcImporterHandle((IfcImporterHandle*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static std.ImporterWrapperDeleter* GetImporterWrapperDeleter(std.ImporterWrapperPtrPair* self)
	{
		return (std.ImporterWrapperDeleter*)self;
	}

	/// <summary>
	/// Deletes with flags 1, so the wrapper is torn down and its 8 bytes freed; a null pointer is
	/// ignored.
	/// </summary>
	internal unsafe static void DeleteImporterWrapperIfAny(std.ImporterWrapperDeleter* self, IfcManagedImporterWrapper* _Ptr)
	{
		if (_Ptr != null)
		{
			DeleteImporterWrapper(_Ptr, 1u);
		}
	}

	internal unsafe static void* DeleteImporterWrapper(IfcManagedImporterWrapper* self, uint flags)
	{
		DestroyImporterWrapper(self);
		if ((flags & 1u) != 0)
		{
			delete(self, 8uL);
		}
		return self;
	}

	/// <summary>
	/// Tearing the wrapper down disposes its importer root, which releases the managed importer
	/// held there.
	/// </summary>
	internal unsafe static void DestroyImporterWrapper(IfcManagedImporterWrapper* self)
	{
		DisposeIfcImporterRoot((msclr.IfcImporterRoot*)self);
	}

	internal unsafe static std.IdAllocator* GetIdAllocatorFromPair(std.IdVectorPair* self)
	{
		return (std.IdAllocator*)self;
	}

	/// <summary>
	/// Zeroes the owning pointer so IsSuccessful and HasIfcImporter report false until a wrapper is
	/// stored.
	/// </summary>
	internal unsafe static std.ImporterWrapperPtr* InitImporterWrapperPtr(std.ImporterWrapperPtr* self)
	{
		std._Zero_then_variadic_args_t tag = default(std._Zero_then_variadic_args_t);
		ClearImporterWrapperPair((std.ImporterWrapperPtrPair*)self, tag);
		return self;
	}

	internal unsafe static std.ImporterWrapperPtr* MoveAssignImporterWrapperPtr(std.ImporterWrapperPtr* self, std.ImporterWrapperPtr* _Right)
	{
		// The address test skips self-moves, where releasing _Right would also empty self before
		// the reset.
		if ((nint)self != (nint)AddressOfImporterWrapperPtr(_Right))
		{
			ResetImporterWrapper(self, ReleaseImporterWrapper(_Right));
			ForwardImporterWrapperDeleter(GetImporterWrapperDeleter((std.ImporterWrapperPtrPair*)_Right));
			GetImporterWrapperDeleter((std.ImporterWrapperPtrPair*)self);
		}
		return self;
	}

	/// <summary>
	/// The nullPtr argument is not read; the result depends only on whether the owning pointer
	/// holds a nonzero value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsImporterWrapperNull(std.ImporterWrapperPtr* _Left, void* nullPtr)
	{
		int result;
		if (!HasImporterWrapperPtr(_Left))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static long* ForwardId(long* _Arg)
	{
		return _Arg;
	}

	internal unsafe static long* ForwardIdCopy(long* _Arg)
	{
		return _Arg;
	}

	internal unsafe static long* PassId(long* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Placement-constructs an 8-byte slot at _Ptr and copies the id into it.
	/// </summary>
	internal unsafe static void ConstructId(std.IdAllocator* allocator, long* _Ptr, long* source)
	{
		*(long*)@new(8uL, VoidifyId(_Ptr)) = *ForwardIdCopy(source);
	}

	internal unsafe static IfcManagedImporterWrapper* ExchangeImporterWrapper(IfcManagedImporterWrapper** _Val, IfcManagedImporterWrapper** _New_val)
	{
		IfcManagedImporterWrapper* old = (IfcManagedImporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	/// <summary>
	/// Same growth rule as the other vectors. Example: capacity 6 with _Newsize 7 gives 9.
	/// </summary>
	internal unsafe static ulong CalculateIdVectorGrowth(std.IdVector* self, ulong _Newsize)
	{
		ulong result;
		ulong oldCapacity = GetIdCapacity(self);
		ulong maxCount = GetMaxIdCount(self);
		if (oldCapacity > maxCount - oldCapacity / 2)
		{
			result = maxCount;
		}
		else
		{
			ulong geometric = oldCapacity + oldCapacity / 2;
			if (geometric < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = geometric;
			}
		}
		return result;
	}

	internal unsafe static void DestroyIdElements(std.IdVector* self, long* _First, long* _Last)
	{
		DestroyIds(_First, _Last, GetIdAllocator(self));
	}

	internal unsafe static long* MoveIds(std.IdVector* self, long* _First, long* _Last, long* _Dest)
	{
		return CopyConstructIds(_First, _Last, _Dest, GetIdAllocator(self));
	}

	/// <summary>
	/// Uses the double byte count because long is also 8 bytes, so the size and the limit checked
	/// there match GetIdMaxSize.
	/// </summary>
	internal unsafe static long* AllocateIds(std.IdAllocator* self, ulong _Count)
	{
		return (long*)AllocateAligned(GetDoubleByteCount(_Count));
	}

	internal unsafe static void DeallocateIds(std.IdAllocator* self, long* _Ptr, ulong _Count)
	{
		DeallocateBytes(_Ptr, _Count * 8);
	}

	/// <summary>
	/// True when the owning pointer's first 8 bytes are nonzero, i.e. it holds a wrapper.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasImporterWrapperPtr(std.ImporterWrapperPtr* self)
	{
		byte result;
		if (*(long*)self != 0L)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	internal unsafe static std.IdAllocator* GetIdAllocatorAlt(std.IdVector* self)
	{
		return GetIdAllocatorFromPairAlt((std.IdVectorPair*)self);
	}

	internal unsafe static void MoveIdTail(std.IdVector* self, long* _First, long* _Last, long* _Dest, std.hb tag)
	{
		CopyConstructIds(_First, _Last, _Dest, GetIdAllocator(self));
	}

	/// <summary>
	/// Same limit as GetDoubleMaxSize because ids are 8 bytes each: 2305843009213693951 * 8 still
	/// fits in a ulong.
	/// </summary>
	internal unsafe static ulong GetIdMaxSize(std.IdAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal unsafe static std.IdAllocator* GetIdAllocatorFromPairAlt(std.IdVectorPair* self)
	{
		return (std.IdAllocator*)self;
	}

	internal unsafe static std.ImporterWrapperPtrPair* ClearImporterWrapperPair(std.ImporterWrapperPtrPair* self, std._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static std.ImporterWrapperPtrPair* InitImporterWrapperPair(std.ImporterWrapperPtrPair* self, std._Zero_then_variadic_args_t tag, IfcManagedImporterWrapper** ptr)
	{
		*(long*)self = *(long*)ForwardImporterWrapper(ptr);
		return self;
	}

	internal unsafe static std.ImporterWrapperPtr* AddressOfImporterWrapperPtr(std.ImporterWrapperPtr* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ImporterWrapperDeleter* ForwardImporterWrapperDeleter(std.ImporterWrapperDeleter* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void* VoidifyId(long* _It)
	{
		return _It;
	}

	internal unsafe static void DestroyIds(long* _First, long* _Last, std.IdAllocator* _Al)
	{
	}

	internal unsafe static long* ReadIdPtr(long** _It)
	{
		return (long*)(*(long*)_It);
	}

	internal unsafe static IfcManagedImporterWrapper* ExchangeImporterWrapperPtr(IfcManagedImporterWrapper** _Val, void** _New_val)
	{
		IfcManagedImporterWrapper* old = (IfcManagedImporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		return old;
	}

	internal unsafe static IfcManagedImporterWrapper** ForwardImporterWrapper(IfcManagedImporterWrapper** _Arg)
	{
		return _Arg;
	}

	internal unsafe static long* ReadIdValuePtr(long** _Val)
	{
		return (long*)(*(long*)_Val);
	}

	internal unsafe static void* @new(ulong size, void* _Where, ad.__clr_placement_new_t tag)
	{
		return _Where;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Used when cleanup after a failed load fails again; the thrown exception carries both the
	/// original and the cleanup exception.
	/// </summary>
	internal static void ThrowNestedException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoading.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoading.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoading.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the module uninitializer, which raises it during unload.
	/// </summary>
	internal static void RegisterUninitializeHandler(EventHandler handler)
	{
		ModuleLoading.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint reason = __scrt_native_dllmain_reason;
		if (reason != 0 && reason != 1)
		{
			return true;
		}
		return false;
	}

	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunUninitializers()
	{
		int result;
		if ((dbs() && !bld) || (dbt() && !blj && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsStartupComplete()
	{
		return StartupCompleteFlag;
	}

	/// <summary>
	/// Together with the reset helpers below it, puts the exit and progress fields back to their
	/// starting values so another load can begin from a known state.
	/// </summary>
	internal static void ResetExitHandlerCount()
	{
		ExitHandlerCount = 0;
	}

	internal static void ResetExitGuardFlag()
	{
		ExitGuardFlag = 0;
	}

	internal static void ClearInitializedFlag()
	{
		InitializedFlag = false;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgress = ModuleLoading.Progress.NotStarted;
	}

	internal static void ResetShutdownProgress()
	{
		ShutdownProgress = ModuleLoading.Progress.NotStarted;
	}

	internal static void ResetModuleProgress()
	{
		ModuleProgress = ModuleLoading.Progress.NotStarted;
	}

	internal static void ResetStartupProgress()
	{
		StartupProgress = ModuleLoading.Progress.NotStarted;
	}

	[SecuritySafeCritical]
	internal unsafe static void OnDefaultAppDomainFailure(ModuleLoading.LanguageSupport* self)
	{
		SetLoadErrorMessage((LoadErrorMessageHandle*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		dbw();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void OnUnloadRegistrationFailure(ModuleLoading.LanguageSupport* self)
	{
		SetLoadErrorMessage((LoadErrorMessageHandle*)self, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializeHandler(new EventHandler(OnAppDomainUnload));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal unsafe static int FinalizeNativeStartup(void* cookie)
	{
		_exit_callback();
		bld = false;
		if (NativeCrtInitializedFlag)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			NativeCrtInitializedFlag = false;
		}
		blj = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void OnAppDomainUnload(object sender, EventArgs e)
	{
		if (ExitHandlerCount != 0)
		{
			if (Interlocked.Exchange(ref ExitGuardFlag, 1) == 0)
			{
				bool flag = Interlocked.Decrement(ref LoadGuardCount) == 0;
				RunAppExitCallback();
				if (flag)
				{
					dcn();
				}
			}
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void ReleaseLoadGuard(ModuleLoading.LanguageSupport* self, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref LoadGuardCount) == 0;
			RunAppExitCallback();
			if (flag)
			{
				dcn();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedException(innerException, null);
		}
	}

	[SecurityCritical]
	internal unsafe static ModuleLoading.LanguageSupport* CreateLoadErrorHolder(ModuleLoading.LanguageSupport* self)
	{
		AllocLoadErrorMessage((LoadErrorMessageHandle*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void DestroyLoadErrorHolder(ModuleLoading.LanguageSupport* self)
	{
		FreeLoadErrorMessage((LoadErrorMessageHandle*)self);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void LoadNativeModule(ModuleLoading.LanguageSupport* self)
	{
		// flag records whether the guard count was raised, so the catch blocks undo the increment
		// only when it happened.
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// A generic message is set first so a failure before any later stage still yields a
			// readable error.
			SetLoadErrorMessage((LoadErrorMessageHandle*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// The increment sits in the finally of an empty try inside a constrained region,
				// so it cannot be cut off between the increment and setting flag; flag is true
				// exactly when the count was raised.
				Interlocked.Increment(ref LoadGuardCount);
				flag = true;
			}
			InitializeLanguageSupport(self);
		}
		catch (Exception nestedException)
		{
			// The guard is released before the load exception is thrown, and the stored message,
			// possibly changed by later stages, becomes the exception text.
			if (flag)
			{
				ReleaseLoadGuard(self, nestedException);
			}
			ThrowModuleLoadException(ReadLoadErrorMessage((LoadErrorMessageHandle*)self), nestedException);
		}
		catch
		{
			// Same cleanup for thrown objects that are not Exception; no inner exception is passed
			// on.
			if (flag)
			{
				ReleaseLoadGuard(self, null);
			}
			ThrowModuleLoadException(ReadLoadErrorMessage((LoadErrorMessageHandle*)self), null);
		}
	}

	[SecuritySafeCritical]
	internal unsafe static string ReadLoadErrorMessage(LoadErrorMessageHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static LoadErrorMessageHandle* SetLoadErrorMessage(LoadErrorMessageHandle* self, string target)
	{
		// Retargets the existing handle to the new message; no handle is allocated, so
		// AllocLoadErrorMessage must have run first.
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeLoadErrorMessage(LoadErrorMessageHandle* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static LoadErrorMessageHandle* AllocLoadErrorMessage(LoadErrorMessageHandle* self)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(null)).ToInt64();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetSavedValue()
	{
		if (SavedValueHandle != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(SavedValueHandle));
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetSavedValue(object value)
	{
		SavedValueHandle = null;
		AllocSavedValueHandle(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasLockObject()
	{
		int result;
		if (GetLockObject() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLockScope()
	{
		if (!HasLockObject())
		{
			SetSavedValue(new object());
			LockScopeDepth = 0;
		}
		LockScopeDepth++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLockScope()
	{
		LockScopeDepth--;
		if (LockScopeDepth == 0)
		{
			FreeSavedValueHandle();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterMonitor()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitMonitor()
	{
		Monitor.Exit(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterMonitor()
	{
		bool result = false;
		if (HasLockObject())
		{
			EnterMonitor();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitMonitor()
	{
		bool result = false;
		if (HasLockObject())
		{
			ExitMonitor();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLockObject()
	{
		EnterLockScope();
		return HasLockObject();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockScope()
	{
		ExitLockScope();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (EnsureLockObject())
		{
			AtExitBegin = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
			AtExitHead = AtExitBegin;
			AtExitListSize = 32uL;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_app_domain()
	{
		if (EnsureLockObject())
		{
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ModuleLoading.ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
	}
}
