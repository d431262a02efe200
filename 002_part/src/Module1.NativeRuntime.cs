/*
 * Reproduces on .NET the native C++ runtime that the bridge's pointer code expects. Allocation and
 * copying map to NativeMemory and Buffer, fatal CRT entry points end the process through
 * Environment.FailFast, and most exception-machinery hooks do nothing or return zero or null. Each
 * ClrXxxImpl is built in caller-supplied memory by its Create method, which stores a shared vtable
 * and puts a new managed object into the Impl's root; DeleteVirtual later calls vtable slot 0 with
 * flag 1, so the Delete method releases the handle and frees the block. The vector and wstring
 * helpers follow the MSVC three-pointer and small-buffer layouts, so native containers can be
 * grown, copied and tidied here.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using dormeTro;

// The native side of the bridge module: memory and CRT, the ClrXxxImpl classes and their vtables, the containers, strings and start-up.
internal partial class Module1
{
	internal static bool ExporterResolverInstalled;

	internal static bool ImporterResolverInstalled;

	internal static int LoadGuardCount;

	internal static bool StartupCompleteFlag;

	internal static bool bld;

	internal static bool blj;

	internal static bool NativeCrtInitializedFlag;

	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	internal unsafe static delegate*<void>* AtExitBegin;

	internal unsafe static delegate*<void>* AtExitHead;

	internal static ulong AtExitListSize;

	// The vtables of the ClrXxxImpl classes: slot 0 is the scalar deleting destructor.
	internal unsafe static readonly void** EntityParamsImplVtbl = NewVtbl((delegate*<ClrEntityParamsImpl*, uint, void*>)&DeleteEntityParamsImpl);

	/// <summary>
	/// Each vtable is built once, during static initialization, through NewVtbl. Every instance of
	/// its class shares it, so no per-object vtable memory exists.
	/// </summary>
	internal unsafe static readonly void** BoltJointParamsImplVtbl = NewVtbl((delegate*<ClrBoltJointParamsImpl*, uint, void*>)&DeleteBoltJointParamsImpl);

	internal unsafe static readonly void** CurveSegmentArrayImplVtbl = NewVtbl((delegate*<ClrCurveSegmentArrayImpl*, uint, void*>)&DeleteCurveSegmentArrayImpl);

	internal unsafe static readonly void** CurveGroupImplVtbl = NewVtbl((delegate*<ClrCurveGroupImpl*, uint, void*>)&DeleteCurveGroupImpl);

	internal unsafe static readonly void** FacesSetArrayImplVtbl = NewVtbl((delegate*<ClrFacesSetArrayImpl*, uint, void*>)&DeleteFacesSetArrayImpl);

	internal unsafe static readonly void** ParametricSolidImplVtbl = NewVtbl((delegate*<ClrParametricSolidImpl*, uint, void*>)&DeleteParametricSolidImpl);

	internal unsafe static readonly void** PlacementsArrayImplVtbl = NewVtbl((delegate*<ClrPlacementsArrayImpl*, uint, void*>)&DeletePlacementsArrayImpl);

	// Native memory and CRT.
	internal unsafe static partial void* @new(ulong size)
	{
		// A zero-byte request is rounded up to one byte, so each call returns a distinct non-null
		// block, as operator new must.
		return NativeMemory.Alloc((nuint)(size == 0 ? 1 : size));
	}

	internal unsafe static partial void delete(void* ptr, ulong size)
	{
		// The size argument is not used, because NativeMemory.Free needs only the pointer. Blocks
		// from @new come from NativeMemory.Alloc, which pairs with this call.
		NativeMemory.Free(ptr);
	}

	internal unsafe static partial void SizedDelete(void* ptr, ulong size)
	{
		// Behaves like delete; the size is ignored here as well.
		NativeMemory.Free(ptr);
	}

	internal unsafe static partial void* memmove(void* dest, void* source, ulong count)
	{
		// Buffer.MemoryCopy copies overlapping ranges correctly, which memmove requires. The count
		// is also passed as the destination size, so the size check can never fail.
		Buffer.MemoryCopy(source, dest, count, count);
		return dest;
	}

	internal unsafe static partial void* memcpy(void* dest, void* source, ulong count)
	{
		// Uses the same routine as memmove, so overlapping input is copied correctly here too.
		Buffer.MemoryCopy(source, dest, count, count);
		return dest;
	}

	internal unsafe static partial ulong wcslen(char* text)
	{
		// Counts characters up to the first '\0', not including it; for example "abc\0" gives 3.
		return (ulong)MemoryMarshal.CreateReadOnlySpanFromNullTerminated(text).Length;
	}

	internal unsafe static partial int _wcsicmp(char* left, char* right)
	{
		// Both null-terminated strings are copied into managed strings and compared ordinally,
		// ignoring case. Only the sign of the result carries meaning: negative, zero or positive.
		return string.Compare(new string(left), new string(right), StringComparison.OrdinalIgnoreCase);
	}

	internal unsafe static partial void ThrowLengthError(sbyte* message)
	{
		// The message is read as a null-terminated byte string, as PushBack and AssignChars pass
		// it, and becomes the exception text with no parameter name.
		throw new ArgumentOutOfRangeException(null, new string(message));
	}

	internal static partial void Sleep(uint milliseconds)
	{
		// uint.MaxValue wraps to -1, which Thread.Sleep treats as an infinite wait. Any other
		// value above int.MaxValue becomes a negative number, which Thread.Sleep rejects with an
		// exception.
		Thread.Sleep((int)milliseconds);
	}

	internal static partial void _invalid_parameter_noinfo_noreturn()
	{
		// Each of these CRT failure paths ends the process at once through Environment.FailFast,
		// so no finally blocks run.
		Environment.FailFast(null);
	}

	internal static partial void terminate()
	{
		Environment.FailFast(null);
	}

	internal static partial void abort()
	{
		Environment.FailFast(null);
	}

	internal unsafe static partial void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo)
	{
		// The native exception object and its throw info are discarded. Catch blocks see only an
		// SEHException and cannot recover the thrown value.
		throw new SEHException();
	}

	/// <summary>
	/// The exception-runtime hooks from here on keep their native signatures but have no effect:
	/// the copy, destroy and register hooks are empty, the query and filter hooks return 0, and the
	/// context and fiber accessors return null.
	/// </summary>
	internal unsafe static partial void __ExceptionPtrCopy(void* dest, void* source)
	{
	}

	internal unsafe static partial void __ExceptionPtrDestroy(void* ptr)
	{
	}

	internal unsafe static partial void __std_exception_destroy(__std_exception_data* data)
	{
	}

	internal unsafe static partial void __std_exception_copy(__std_exception_data* from, __std_exception_data* to)
	{
	}

	internal unsafe static partial void __CxxUnregisterExceptionObject(void* storage, int rethrow)
	{
	}

	internal static partial int __CxxQueryExceptionSize()
	{
		return 0;
	}

	internal unsafe static partial int __CxxDetectRethrow(void* exceptionRecord)
	{
		return 0;
	}

	internal unsafe static partial int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage)
	{
		return 0;
	}

	internal unsafe static partial int __CxxExceptionFilter(void* exception, void* type, int adjectives, void* buildObject)
	{
		return 0;
	}

	internal unsafe static partial int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers)
	{
		return 0;
	}

	internal unsafe static partial void** __current_exception_context()
	{
		return null;
	}

	internal unsafe static partial void** __current_exception()
	{
		return null;
	}

	internal unsafe static partial void* _getFiberPtrId()
	{
		return null;
	}

	internal static partial void _cexit()
	{
	}

	internal static partial void __security_init_cookie()
	{
	}

	internal unsafe static void DestroyException(std.exception* self)
	{
		// Only the embedded _Data is passed on, and the vtable pointer is left as it is. Because
		// __std_exception_destroy is empty here, this call releases nothing.
		__std_exception_destroy(&self->_Data);
	}

	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
	{
		// Destroys count elements of size bytes each, last element first, as C++ array destruction
		// requires. For example, size 24 and count 3 start item at ptr + 72, then destroy ptr +
		// 48, ptr + 24 and ptr.
		byte* item = (byte*)ptr + size * count;
		// The test comes before the decrement, so a count of 0 runs no iterations and calls no
		// destructor.
		while (count-- != 0)
		{
			item -= size;
			destructor(item);
		}
	}

	// _Allocate_manually_vector_aligned and _Deallocate: blocks of 4096 bytes or more are 32-byte aligned.
	internal unsafe static void* AllocateAlignedBytes(ulong _Bytes)
	{
		return NativeMemory.AlignedAlloc((nuint)_Bytes, 32);
	}

	internal unsafe static void DeallocateBytes(void* _Ptr, ulong _Bytes)
	{
		// Blocks of 4096 bytes or more go to AlignedFree and smaller ones go to delete. Callers
		// must pass the same byte count they allocated with, so the matching path is taken. For
		// example, 600 doubles (4800 bytes) take AlignedFree, while 100 doubles (800 bytes) take
		// delete.
		if (_Bytes >= 4096)
		{
			NativeMemory.AlignedFree(_Ptr);
		}
		else
		{
			delete(_Ptr, _Bytes);
		}
	}

	internal static void ThrowBadArrayLength()
	{
		// Raised as an OutOfMemoryException carrying the bad_array_new_length message.
		throw new OutOfMemoryException("bad array new length");
	}

	// Native -> managed: the object a ClrXxxImpl holds.
	internal unsafe static ManagedEntityParams GetManagedEntityParams(ClrEntityParamsImpl* self)
	{
		// Each getter reads the managed object out of the Impl's m_managed root. The Impl must
		// have been built by its Create method and not yet deleted, so that the root still holds a
		// live handle.
		return GetEntityParams(&self->m_managed);
	}

	internal unsafe static ManagedCurveSegmentArray GetManagedCurveSegmentArray(ClrCurveSegmentArrayImpl* self)
	{
		return GetCurveSegmentArray(&self->m_managed);
	}

	internal unsafe static ManagedFacesSetArray GetManagedFacesSetArray(ClrFacesSetArrayImpl* self)
	{
		return ReadManagedFacesSetArray(&self->m_managed);
	}

	internal unsafe static ManagedCurveGroup GetManagedCurveGroup(ClrCurveGroupImpl* self)
	{
		return GetCurveGroup(&self->m_managed);
	}

	internal unsafe static ManagedPlacementsArray GetManagedPlacementsArray(ClrPlacementsArrayImpl* self)
	{
		return GetPlacementsArray(&self->m_managed);
	}

	internal unsafe static ManagedBoltJointParams GetManagedBoltJointParams(ClrBoltJointParamsImpl* self)
	{
		return GetBoltJointParams(&self->m_managed);
	}

	internal unsafe static ManagedParametricSolid GetManagedParametricSolid(ClrParametricSolidImpl* self)
	{
		return ReadManagedParametricSolid(&self->m_managed);
	}

	// The ClrXxxImpl classes: constructors (over memory from @new) and scalar deleting destructors.
	internal unsafe static void** NewVtbl(void* deletingDestructor)
	{
		// The vtable is a single 8-byte slot, one function pointer on x64, allocated with @new.
		// Native code reaches it through vfptr, and slot 0 holds the scalar deleting destructor.
		void** vtbl = (void**)@new(8uL);
		*vtbl = deletingDestructor;
		return vtbl;
	}

	/// <summary>
	/// Reads the object's first word as its vtable pointer, takes slot 0 and calls it with flags 1,
	/// so the Delete method also frees the object's memory. This works for any object whose first
	/// field is a vfptr set by a Create method. A null pointer would be dereferenced, so callers
	/// must check for null first.
	/// </summary>
	internal unsafe static void DeleteVirtual(void* self)
	{
		((delegate*<void*, uint, void*>)(**(void***)self))(self, 1u);
	}

	internal unsafe static ClrEntityParamsImpl* CreateEntityParamsImpl(ClrEntityParamsImpl* self, IfcClrExporter* exporter)
	{
		self->Base.vfptr = EntityParamsImplVtbl;
		// The exporter's unique_ptr gives its wrapper, and the wrapper's root gives the managed
		// exporter, which the new ManagedEntityParams receives. The exporter must already hold a
		// wrapper from CreateIfcClrExporter.
		InitEntityParamsRoot(&self->m_managed, new ManagedEntityParams(ReadIfcManagedExporter((msclr.IfcExporterRoot*)GetExporterWrapperRef((std.ExporterWrapperPtr*)exporter))));
		return self;
	}

	internal unsafe static void* DeleteEntityParamsImpl(ClrEntityParamsImpl* self, uint flags)
	{
		// Teardown runs in this order: clear the root, free its GC handle, run the empty interface
		// destructor, then free the block only if bit 0 of flags is set. DeleteVirtual passes 1;
		// flags 0 destroys in place and leaves the memory to the caller.
		ResetEntityParams(&self->m_managed, null);
		FreeEntityParamsHandle((EntityParamsHandle*)&self->m_managed);
		DestroyEntityParams(&self->Base);
		if ((flags & 1u) != 0)
		{
			// 16 bytes is the Impl size on x64: the 8-byte vfptr plus the 8-byte handle. delete
			// does not use it.
			delete(self, 16uL);
		}
		return self;
	}

	internal unsafe static ClrBoltJointParamsImpl* CreateBoltJointParamsImpl(ClrBoltJointParamsImpl* self)
	{
		// Follows the same pattern as CreateEntityParamsImpl, except that the managed object is
		// built without an exporter.
		self->Base.vfptr = BoltJointParamsImplVtbl;
		InitBoltJointParamsRoot(&self->m_managed, new ManagedBoltJointParams());
		return self;
	}

	internal unsafe static void* DeleteBoltJointParamsImpl(ClrBoltJointParamsImpl* self, uint flags)
	{
		// Uses the same teardown order and flag rule as DeleteEntityParamsImpl.
		ResetBoltJointParams(&self->m_managed, null);
		FreeBoltJointParamsHandle((BoltJointParamsHandle*)&self->m_managed);
		DestroyBoltJointParams(&self->Base);
		if ((flags & 1u) != 0)
		{
			delete(self, 16uL);
		}
		return self;
	}

	internal unsafe static ClrCurveSegmentArrayImpl* CreateCurveSegmentArrayImpl(ClrCurveSegmentArrayImpl* self)
	{
		// Follows the same pattern: the vtable first, then a new, empty managed array in the root.
		self->Base.vfptr = CurveSegmentArrayImplVtbl;
		InitCurveSegmentArrayRoot(&self->m_managed, new ManagedCurveSegmentArray());
		return self;
	}

	internal unsafe static void* DeleteCurveSegmentArrayImpl(ClrCurveSegmentArrayImpl* self, uint flags)
	{
		// Clears and frees the root, then frees the block only when bit 0 of flags is set.
		ResetCurveSegmentArray(&self->m_managed, null);
		FreeCurveSegmentArrayHandle((CurveSegmentArrayHandle*)&self->m_managed);
		DestroyCurveSegmentArray(&self->Base);
		if ((flags & 1u) != 0)
		{
			delete(self, 16uL);
		}
		return self;
	}

	internal unsafe static ClrCurveGroupImpl* CreateCurveGroupImpl(ClrCurveGroupImpl* self)
	{
		self->Base.vfptr = CurveGroupImplVtbl;
		InitCurveGroupRoot(&self->m_managed, new ManagedCurveGroup());
		return self;
	}

	internal unsafe static void* DeleteCurveGroupImpl(ClrCurveGroupImpl* self, uint flags)
	{
		// Uses the same four steps as the other Delete methods; the self pointer is returned even
		// after the block has been freed.
		ResetCurveGroup(&self->m_managed, null);
		FreeCurveGroupHandle((CurveGroupHandle*)&self->m_managed);
		DestroyCurveGroup(&self->Base);
		if ((flags & 1u) != 0)
		{
			delete(self, 16uL);
		}
		return self;
	}

	internal unsafe static ClrFacesSetArrayImpl* CreateFacesSetArrayImpl(ClrFacesSetArrayImpl* self)
	{
		self->Base.vfptr = FacesSetArrayImplVtbl;
		InitFacesSetArrayRoot(&self->m_managed, new ManagedFacesSetArray());
		return self;
	}

	internal unsafe static void* DeleteFacesSetArrayImpl(ClrFacesSetArrayImpl* self, uint flags)
	{
		ResetFacesSetArray(&self->m_managed, null);
		FreeFacesSetArrayHandle((FacesSetArrayHandle*)&self->m_managed);
		DestroyFacesSetArray(&self->Base);
		if ((flags & 1u) != 0)
		{
			delete(self, 16uL);
		}
		return self;
	}

	internal unsafe static ClrParametricSolidImpl* CreateParametricSolidImpl(ClrParametricSolidImpl* self)
	{
		self->Base.vfptr = ParametricSolidImplVtbl;
		InitParametricSolidRoot(&self->m_managed, new ManagedParametricSolid());
		return self;
	}

	internal unsafe static void* DeleteParametricSolidImpl(ClrParametricSolidImpl* self, uint flags)
	{
		ResetParametricSolid(&self->m_managed, null);
		FreeParametricSolidHandle((ParametricSolidHandle*)&self->m_managed);
		DestroyParametricSolid(&self->Base);
		if ((flags & 1u) != 0)
		{
			delete(self, 16uL);
		}
		return self;
	}

	internal unsafe static ClrPlacementsArrayImpl* CreatePlacementsArrayImpl(ClrPlacementsArrayImpl* self)
	{
		self->Base.vfptr = PlacementsArrayImplVtbl;
		InitPlacementsArrayRoot(&self->m_managed, new ManagedPlacementsArray());
		return self;
	}

	internal unsafe static void* DeletePlacementsArrayImpl(ClrPlacementsArrayImpl* self, uint flags)
	{
		ResetPlacementsArray(&self->m_managed, null);
		FreePlacementsArrayHandle((PlacementsArrayHandle*)&self->m_managed);
		DestroyPlacementsArray(&self->Base);
		if ((flags & 1u) != 0)
		{
			delete(self, 16uL);
		}
		return self;
	}

	// Destructors of the native interfaces.
	internal unsafe static void DestroyBoltJointParams(ClrBoltJointParams* self)
	{
	}

	/// <summary>
	/// The interface destructors are empty because each interface holds only its vfptr, so there is
	/// nothing to release. The Delete methods call them as the base-class step.
	/// </summary>
	internal unsafe static void DestroyEntityParams(ClrEntityParams* self)
	{
	}

	internal unsafe static void DestroyBuilding(ClrBuilding* self)
	{
	}

	internal unsafe static void DestroyCurveSegmentArray(ClrCurveSegmentArray* self)
	{
	}

	internal unsafe static void DestroyCurveGroup(ClrCurveGroup* self)
	{
	}

	internal unsafe static void DestroyFacesSetArray(ClrFacesSetArray* self)
	{
	}

	internal unsafe static void DestroyHatchPattern(ClrHatchPattern* self)
	{
	}

	internal unsafe static void DestroyHeaderAttributes(ClrHeaderAttributes* self)
	{
	}

	internal unsafe static void DestroyParametricSolid(ClrParametricSolid* self)
	{
	}

	internal unsafe static void DestroyPlacementsArray(ClrPlacementsArray* self)
	{
	}

	// default_delete<T>::operator(): delete through the virtual destructor.
	internal unsafe static void InvokeEntityParamsDeleter(std.EntityParamsDeleter* self, ClrEntityParams* _Ptr)
	{
		// The deleter object carries no state and is not read. Deletion dispatches through the
		// object's own vtable, so the concrete Impl's Delete method runs and frees the block.
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeCurveGroupDeleter(std.CurveGroupDeleter* self, ClrCurveGroup* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeCurveSegmentArrayDeleter(std.CurveSegmentArrayDeleter* self, ClrCurveSegmentArray* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeHatchPatternDeleter(std.HatchPatternDeleter* self, ClrHatchPattern* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeParametricSolidDeleter(std.ParametricSolidDeleter* self, ClrParametricSolid* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokePlacementsArrayDeleter(std.PlacementsArrayDeleter* self, ClrPlacementsArray* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeBuildingDeleter(std.BuildingDeleter* self, ClrBuilding* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeHeaderAttributesDeleter(std.HeaderAttributesDeleter* self, ClrHeaderAttributes* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeBoltJointParamsDeleter(std.BoltJointParamsDeleter* self, ClrBoltJointParams* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	internal unsafe static void InvokeFacesSetArrayDeleter(std.FacesSetArrayDeleter* self, ClrFacesSetArray* _Ptr)
	{
		DeleteVirtual(_Ptr);
	}

	// IfcClrExporter / IfcClrImporter: constructors and destructors.
	internal unsafe static IfcClrExporter* CreateIfcClrExporter(IfcClrExporter* self)
	{
		// initManagedExporterResolver runs before any wrapper is built, and DestroyIfcClrExporter
		// pairs it with doneManagedExporterResolver.
		initManagedExporterResolver();
		// m_wrapper is initialized empty so that the later move-assignment has a valid target.
		InitExporterWrapperPtr(&self->m_wrapper);
		IfcManagedExporterWrapper* wrapper = (IfcManagedExporterWrapper*)@new(8uL);
		try
		{
			// If the wrapper constructor throws, its raw 8-byte block is freed and the exception
			// propagates, so m_wrapper stays empty.
			CreateIfcExporterWrapper(wrapper);
		}
		catch
		{
			delete(wrapper, 8uL);
			throw;
		}
		std.ExporterWrapperPtr created;
		// The raw wrapper pointer goes into a temporary unique_ptr, which is moved into m_wrapper,
		// and then the now-empty temporary is destroyed. Ownership ends with m_wrapper alone.
		InitExporterWrapperPair((std.ExporterWrapperPtrPair*)&created, default(std._Zero_then_variadic_args_t), &wrapper);
		MoveAssignExporterWrapperPtr(&self->m_wrapper, &created);
		DestroyExporterWrapperPtr(&created);
		return self;
	}

	internal unsafe static void DestroyIfcClrExporter(IfcClrExporter* self)
	{
		DestroyExporterWrapperPtr(&self->m_wrapper);
		doneManagedExporterResolver();
	}

	internal unsafe static IfcClrImporter* CreateIfcClrImporter(IfcClrImporter* self, char* filePath)
	{
		initManagedImporterResolver();
		InitImporterWrapperPtr(&self->m_wrapper);
		// Unlike CreateIfcClrExporter, any Exception from the wrapper constructor is caught here
		// instead of propagated.
		IfcManagedImporterWrapper* wrapper = (IfcManagedImporterWrapper*)@new(8uL);
		try
		{
			CreateIfcImporterWrapper(wrapper, filePath);
		}
		catch (Exception)
		{
			// The file cannot be opened: the wrapper stays null, IsSuccessful reports it.
			delete(wrapper, 8uL);
			return self;
		}
		std.ImporterWrapperPtr created;
		InitImporterWrapperPair((std.ImporterWrapperPtrPair*)&created, default(std._Zero_then_variadic_args_t), &wrapper);
		MoveAssignImporterWrapperPtr(&self->m_wrapper, &created);
		DestroyImporterWrapperPtr(&created);
		return self;
	}

	internal unsafe static void DestroyIfcClrImporter(IfcClrImporter* self)
	{
		// Release mirrors construction in reverse: the wrapper pointer first, then the resolver.
		DestroyImporterWrapperPtr(&self->m_wrapper);
		doneManagedImporterResolver();
	}

	// unique_ptr<IfcManagedXxxWrapper>::reset / release, ~auto_gcroot<IfcManagedXxx^>.
	internal unsafe static void ResetExporterWrapper(std.ExporterWrapperPtr* self, IfcManagedExporterWrapper* _Ptr)
	{
		// The new pointer is swapped in before the old one is deleted, as unique_ptr::reset does.
		// This way the member never refers to a wrapper while that wrapper is being deleted.
		IfcManagedExporterWrapper* old = ExchangeExporterWrapper(&self->_Ptr, &_Ptr);
		DeleteExporterWrapperIfAny(GetExporterWrapperDeleter((std.ExporterWrapperPtrPair*)self), old);
	}

	internal unsafe static IfcManagedExporterWrapper* ReleaseExporterWrapper(std.ExporterWrapperPtr* self)
	{
		// Swaps in null and returns the previous pointer. Ownership passes to the caller, and
		// m_wrapper is left empty.
		void* empty = null;
		return ExchangeExporterWrapperPtr(&self->_Ptr, &empty);
	}

	internal unsafe static void ResetImporterWrapper(std.ImporterWrapperPtr* self, IfcManagedImporterWrapper* _Ptr)
	{
		IfcManagedImporterWrapper* old = ExchangeImporterWrapper(&self->_Ptr, &_Ptr);
		DeleteImporterWrapperIfAny(GetImporterWrapperDeleter((std.ImporterWrapperPtrPair*)self), old);
	}

	internal unsafe static IfcManagedImporterWrapper* ReleaseImporterWrapper(std.ImporterWrapperPtr* self)
	{
		void* empty = null;
		return ExchangeImporterWrapperPtr(&self->_Ptr, &empty);
	}

	internal unsafe static void DisposeIfcExporterRoot(msclr.IfcExporterRoot* self)
	{
		// The managed exporter is disposed only when the root holds one and it implements
		// IDisposable. The GC handle is freed in every case.
		if (HasIfcExporter(self) && ReadIfcExporterHandle((IfcExporterHandle*)self) is IDisposable disposable)
		{
			disposable.Dispose();
		}
		FreeIfcExporterHandle((IfcExporterHandle*)self);
	}

	internal unsafe static void DisposeIfcImporterRoot(msclr.IfcImporterRoot* self)
	{
		// Follows the same rule for the importer: dispose when present and disposable, then always
		// free the handle.
		if (HasIfcImporterRoot(self) && ReadIfcImporterHandle((IfcImporterHandle*)self) is IDisposable disposable)
		{
			disposable.Dispose();
		}
		FreeIfcImporterHandle((IfcImporterHandle*)self);
	}

	// vector<T>: size, capacity, max_size.
	internal unsafe static ulong GetDoubleCount(std.DoubleVector* self)
	{
		// Pointer subtraction counts elements, not bytes. For example, 5 doubles span 40 bytes but
		// give _Mylast - _Myfirst = 5. An all-null vector gives 0.
		return (ulong)(self->_Mylast - self->_Myfirst);
	}

	internal unsafe static ulong GetCharPtrCount(std.CharPtrVector* self)
	{
		return (ulong)(self->_Mylast - self->_Myfirst);
	}

	internal unsafe static ulong GetCurveGroupPtrCount(std.CurveGroupPtrVector* self)
	{
		return (ulong)(self->_Mylast - self->_Myfirst);
	}

	internal unsafe static ulong GetVector3DCapacity(std.Vector3DVector* self)
	{
		// Capacity is measured to _Myend, the end of the allocated block, not to _Mylast, the end
		// of the constructed elements.
		return (ulong)(self->_Myend - self->_Myfirst);
	}

	internal unsafe static ulong GetDoubleCapacity(std.DoubleVector* self)
	{
		return (ulong)(self->_Myend - self->_Myfirst);
	}

	internal unsafe static ulong GetIntCapacity(std.IntVector* self)
	{
		return (ulong)(self->_Myend - self->_Myfirst);
	}

	internal unsafe static ulong GetIdCapacity(std.IdVector* self)
	{
		return (ulong)(self->_Myend - self->_Myfirst);
	}

	internal unsafe static ulong GetStringCapacity(std.StringVector* self)
	{
		return (ulong)(self->_Myend - self->_Myfirst);
	}

	internal unsafe static ulong GetMaxVector3DCount(std.Vector3DVector* self)
	{
		// Each max_size comes from the allocator helper for that element type, and PushBack uses
		// it as its upper bound.
		return GetVector3DMaxSize(GetVector3DAllocator(self));
	}

	internal unsafe static ulong GetMaxDoubleCount(std.DoubleVector* self)
	{
		return GetDoubleMaxSize(GetDoubleAllocator(self));
	}

	internal unsafe static ulong GetMaxIntCount(std.IntVector* self)
	{
		return GetIntMaxSize(GetIntAllocator(self));
	}

	internal unsafe static ulong GetMaxIdCount(std.IdVector* self)
	{
		return GetIdMaxSize(GetIdAllocator(self));
	}

	internal unsafe static ulong GetMaxStringCount(std.StringVector* self)
	{
		return GetStringVectorMaxSize(GetStringVectorAllocator(self));
	}

	// vector<T>::push_back: constructs in place, or in new storage grown as MSVC does (1.5 times, at least one more),
	// moving the elements over bitwise (all element types here can be moved so).
	internal unsafe static void PushBack<T>(T** self, T* _Val, ulong maxSize) where T : unmanaged
	{
		// The value is copied out first because _Val may point into this vector: growth frees the
		// old block before the store.
		T value = *_Val;
		// self views the vector as three pointers: [0] is first, [1] is last and [2] is end. New
		// storage is needed only when last has reached end.
		if (self[1] == self[2])
		{
			ulong size = (ulong)(self[1] - self[0]);
			// Once the size equals maxSize, no larger buffer is possible, so the length error is
			// thrown and the vector is left unchanged.
			if (size == maxSize)
			{
				fixed (byte* message = "vector too long"u8)
				{
					ThrowLengthError((sbyte*)message);
				}
			}
			ulong capacity = (ulong)(self[2] - self[0]);
			// Growth works like this: capacity 4 becomes 6; capacity 0 or 1 becomes size + 1,
			// giving 1 or 2. When capacity exceeds maxSize - capacity/2, growing by 1.5 would pass
			// maxSize, so maxSize is used instead.
			ulong newCapacity = (capacity > maxSize - capacity / 2) ? maxSize : Math.Max(capacity + capacity / 2, size + 1);
			T* first = (T*)AllocateAligned(newCapacity * (ulong)sizeof(T));
			// An empty vector has a null first pointer, so there is nothing to copy or free. The
			// old block is released by its full capacity in bytes, so DeallocateBytes chooses the
			// path that matches its size.
			if (self[0] != null)
			{
				memcpy(first, self[0], size * (ulong)sizeof(T));
				DeallocateBytes(self[0], capacity * (ulong)sizeof(T));
			}
			// last keeps the old element count and end marks the new capacity. The element is then
			// stored at last, and last advances by one.
			self[0] = first;
			self[1] = first + size;
			self[2] = first + newCapacity;
		}
		*self[1]++ = value;
	}

	internal unsafe static void EmplaceVector3D(std.Vector3DVector* self, ClrVector3D* _Val)
	{
		// EmplaceVector3D and EmplaceVector3DValue behave identically; both copy the point in
		// bitwise.
		PushBack((ClrVector3D**)self, _Val, GetMaxVector3DCount(self));
	}

	internal unsafe static void EmplaceVector3DValue(std.Vector3DVector* self, ClrVector3D* _Val)
	{
		PushBack((ClrVector3D**)self, _Val, GetMaxVector3DCount(self));
	}

	internal unsafe static void EmplaceDouble(std.DoubleVector* self, double* _Val)
	{
		PushBack((double**)self, _Val, GetMaxDoubleCount(self));
	}

	internal unsafe static void EmplaceInt(std.IntVector* self, int* _Val)
	{
		PushBack((int**)self, _Val, GetMaxIntCount(self));
	}

	internal unsafe static void EmplaceId(std.IdVector* self, long* _Val)
	{
		PushBack((long**)self, _Val, GetMaxIdCount(self));
	}

	internal unsafe static void EmplaceString(std.StringVector* self, std.WideString* _Val)
	{
		std.WideString copy;
		// The string is deep-copied into a local, and the local's bytes are pushed, so the stored
		// element owns its own buffer. The local is not destroyed, because its heap pointer now
		// belongs to the vector.
		CopyConstructString(&copy, _Val);
		PushBack((std.WideString**)self, &copy, GetMaxStringCount(self));
	}

	// vector<T>: element construction, moves, destruction and _Tidy.
	internal unsafe static ClrVector3D* AssignVector3D(ClrVector3D* self, ClrVector3D* _Right)
	{
		*self = *_Right;
		return self;
	}

	/// <summary>
	/// Zeroes all three pointers without freeing anything, so any block they referred to must
	/// already be released or owned elsewhere.
	/// </summary>
	internal unsafe static void ClearVector3DVectorVal(std.Vector3DVectorVal* self)
	{
		*self = default(std.Vector3DVectorVal);
	}

	internal unsafe static void DestroyVector3Ds(ClrVector3D* _First, ClrVector3D* _Last, std.Vector3DAllocator* _Al)
	{
		// Destroys each element in [_First, _Last) in forward order; an empty range does nothing.
		for (; _First != _Last; _First++)
		{
			DestroyVector3DAt(_Al, _First);
		}
	}

	internal unsafe static ClrVector3D* MoveConstructVector3Ds(ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest, std.Vector3DAllocator* _Al)
	{
		// Constructs each moved element at _Dest and returns one past the last element written;
		// for example, 3 elements give the original _Dest + 3.
		for (; _First != _Last; _First++, _Dest++)
		{
			ConstructVector3DMoved(_Al, _Dest, _First);
		}
		return _Dest;
	}

	internal unsafe static ClrVector3D* CopyConstructVector3Ds(ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest, std.Vector3DAllocator* _Al)
	{
		for (; _First != _Last; _First++, _Dest++)
		{
			ConstructVector3DCopy(_Al, _Dest, _First);
		}
		return _Dest;
	}

	internal unsafe static double* CopyConstructDoubles(double* _First, double* _Last, double* _Dest, std.DoubleAllocator* _Al)
	{
		for (; _First != _Last; _First++, _Dest++)
		{
			ConstructDouble(_Al, _Dest, _First);
		}
		return _Dest;
	}

	internal unsafe static int* CopyConstructInts(int* _First, int* _Last, int* _Dest, std.IntAllocator* _Al)
	{
		for (; _First != _Last; _First++, _Dest++)
		{
			ConstructInt(_Al, _Dest, _First);
		}
		return _Dest;
	}

	internal unsafe static long* CopyConstructIds(long* _First, long* _Last, long* _Dest, std.IdAllocator* _Al)
	{
		for (; _First != _Last; _First++, _Dest++)
		{
			ConstructId(_Al, _Dest, _First);
		}
		return _Dest;
	}

	internal unsafe static void DestroyStrings(std.WideString* _First, std.WideString* _Last, std.StringVectorAllocator* _Al)
	{
		for (; _First != _Last; _First++)
		{
			DestroyStringAt(_Al, _First);
		}
	}

	internal unsafe static std.WideString* MoveConstructStrings(std.WideString* _First, std.WideString* _Last, std.WideString* _Dest, std.StringVectorAllocator* _Al)
	{
		for (; _First != _Last; _First++, _Dest++)
		{
			// Strings are moved with TakeStringContents; the allocator parameter is not read.
			TakeStringContents(_Dest, _First);
		}
		return _Dest;
	}

	internal unsafe static void DestroyVector3DVectorItems(std.Vector3DVector* _First, std.Vector3DVector* _Last, std.Vector3DVectorAllocator* _Al)
	{
		for (; _First != _Last; _First++)
		{
			DestroyVector3DVectorAt(_Al, _First);
		}
	}

	internal unsafe static void TidyVector3Ds(std.Vector3DVector* self)
	{
		// Only a vector that owns storage is touched: its elements are destroyed, the block is
		// freed by capacity, and all three pointers are zeroed. A second tidy therefore does
		// nothing.
		if (self->_Myfirst != null)
		{
			DestroyVector3DElements(self, self->_Myfirst, self->_Mylast);
			DeallocateVector3D(GetVector3DAllocator(self), self->_Myfirst, GetVector3DCapacity(self));
			*self = default(std.Vector3DVector);
		}
	}

	internal unsafe static void TidyDoubles(std.DoubleVector* self)
	{
		if (self->_Myfirst != null)
		{
			DestroyDoubleRange(self, self->_Myfirst, self->_Mylast);
			DeallocateDoubles(GetDoubleAllocator(self), self->_Myfirst, GetDoubleCapacity(self));
			*self = default(std.DoubleVector);
		}
	}

	internal unsafe static void TidyVector3DVectors(std.Vector3DVectors* self)
	{
		if (self->_Myfirst != null)
		{
			DestroyVector3DVectorRange(self, self->_Myfirst, self->_Mylast);
			// Capacity is computed inline here as _Myend - _Myfirst.
			DeallocateVector3DVectors(GetVector3DVectorAllocator(self), self->_Myfirst, (ulong)(self->_Myend - self->_Myfirst));
			*self = default(std.Vector3DVectors);
		}
	}

	// wstring (MSVC layout: up to 7 characters inline, else on the heap; _Myres is the capacity).
	internal unsafe static std.WideStringVal* ConstructStringVal(std.WideStringVal* self)
	{
		*self = default(std.WideStringVal);
		// _Myres 7 marks the inline state: the 8-char buffer holds up to 7 characters plus the
		// terminator. All other fields are zero, so the string is empty.
		self->_Myres = 7uL;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UsesHeapBuffer(std.WideStringVal* self)
	{
		// Any capacity above 7 means that _Bx holds a heap pointer instead of characters.
		return self->_Myres > 7;
	}

	internal unsafe static std.WideString* AssignChars(std.WideString* self, char* _Ptr, ulong _Count)
	{
		std.WideStringVal* val = (std.WideStringVal*)self;
		// When the text fits the current buffer, inline or heap, it is copied in place, terminated
		// and sized, while the capacity and buffer stay the same. For example, with _Myres 7 a
		// count of 5 stays inline.
		if (_Count <= val->_Myres)
		{
			char* chars = GetStringPtr(val);
			MoveChars(chars, _Ptr, _Count);
			chars[_Count] = '\0';
			val->_Mysize = _Count;
			return self;
		}
		ulong max = GetStringMaxSize(GetStringAllocator(self));
		if (_Count > max)
		{
			fixed (byte* message = "string too long"u8)
			{
				ThrowLengthError((sbyte*)message);
			}
		}
		// ORing with 7 rounds the request up to one less than a multiple of 8; for example, 10
		// gives 15 and 16 gives 23.
		ulong capacity = _Count | 7;
		// The result is clamped to max if it, or 1.5 times the old capacity, would exceed max;
		// otherwise it grows to at least 1.5 times the old capacity. For example, _Myres 23 and
		// count 24 give 31, which is raised to 23 + 11 = 34. With _Myres 7 and count 9, 15 is
		// kept, since 7 + 3 = 10 is smaller.
		if (capacity > max || val->_Myres > max - val->_Myres / 2)
		{
			capacity = max;
		}
		else if (capacity < val->_Myres + val->_Myres / 2)
		{
			capacity = val->_Myres + val->_Myres / 2;
		}
		// One extra char is allocated for the terminator. The new buffer is filled before the old
		// one is freed, so _Ptr may still point into the old contents.
		char* newChars = AllocateChars(GetStringAllocator(self), capacity + 1);
		CopyChars(newChars, _Ptr, _Count);
		newChars[_Count] = '\0';
		// The old block is freed only if it lived on the heap, using _Myres + 1, the same count it
		// was allocated with.
		if (UsesHeapBuffer(val))
		{
			DeallocateChars(GetStringAllocator(self), val->_Bx._Ptr, val->_Myres + 1);
		}
		val->_Bx._Ptr = newChars;
		val->_Mysize = _Count;
		val->_Myres = capacity;
		return self;
	}

	internal unsafe static void ResetToEmptyString(std.WideString* self)
	{
		std.WideStringVal* val = (std.WideStringVal*)self;
		val->_Mysize = 0uL;
		val->_Myres = 7uL;
		// Writing the inline terminator overwrites the low bytes of any former heap pointer, which
		// is why TidyString frees that buffer before calling this method.
		val->_Bx._Buf[0] = '\0';
	}

	internal unsafe static void TidyString(std.WideString* self)
	{
		std.WideStringVal* val = (std.WideStringVal*)self;
		if (UsesHeapBuffer(val))
		{
			DeallocateChars(GetStringAllocator(self), val->_Bx._Ptr, val->_Myres + 1);
		}
		ResetToEmptyString(self);
	}

	internal unsafe static void DestroyString(std.WideString* self)
	{
		// After tidying, the string is empty and inline, so destroying it twice frees its heap
		// buffer only once.
		TidyString(self);
	}

	internal unsafe static std.WideString* CopyConstructString(std.WideString* self, std.WideString* _Right)
	{
		// self is initialized first because AssignChars reads self's current _Myres to decide
		// whether to reuse the buffer or allocate a new one.
		InitStringPair((std.WideStringPair*)self, default(std._Zero_then_variadic_args_t));
		return AssignChars(self, GetStringChars(_Right), ((std.WideStringVal*)_Right)->_Mysize);
	}

	// Module start-up and shutdown: nothing of it runs on .NET; the lock object lives in SavedValueHandle.
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool dbs()
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool dbt()
	{
		return false;
	}

	internal static void dbw()
	{
	}

	internal static void dcn()
	{
	}

	internal unsafe static void InitializeLanguageSupport(ModuleLoading.LanguageSupport* self)
	{
	}

	internal static void _app_exit_callback()
	{
	}

	internal static void _exit_callback()
	{
	}

	internal unsafe static void AllocSavedValueHandle(object value)
	{
		// The value is kept alive by a normal GCHandle, whose IntPtr is stored as a raw pointer
		// until FreeSavedValueHandle releases it.
		SavedValueHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal unsafe static object GetLockObject()
	{
		// A null pointer means no handle is held, so null is returned instead of resolving a
		// handle.
		return (SavedValueHandle != null) ? GCHandle.FromIntPtr(new IntPtr(SavedValueHandle)).Target : null;
	}

	internal unsafe static void FreeSavedValueHandle()
	{
		// Freeing also nulls the pointer, so a second call does nothing and GetLockObject then
		// returns null.
		if (SavedValueHandle != null)
		{
			GCHandle.FromIntPtr(new IntPtr(SavedValueHandle)).Free();
			SavedValueHandle = null;
		}
	}
}
