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
	[FixedAddressValueType]
	internal static int ExitGuardFlag;

	[FixedAddressValueType]
	internal static ModuleLoading.Progress ShutdownProgress;

	[FixedAddressValueType]
	internal static ModuleLoading.Progress StartupProgress;

	[FixedAddressValueType]
	internal static int ExitHandlerCount;

	[FixedAddressValueType]
	internal static bool InitializedFlag;

	[FixedAddressValueType]
	internal static ModuleLoading.Progress UnloadProgress;

	[FixedAddressValueType]
	internal static ModuleLoading.Progress ModuleProgress;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal unsafe static void* SavedValueHandle;

	[FixedAddressValueType]
	internal static int LockScopeDepth;

	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __ExceptionPtrCopy(void* dest, void* source);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __ExceptionPtrDestroy(void* ptr);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void SizedDelete(void* ptr, ulong size);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void delete(void* ptr, ulong size);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __std_exception_destroy(__std_exception_data* data);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void __std_exception_copy(__std_exception_data* from, __std_exception_data* to);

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

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial ulong wcslen(char* text);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void ThrowLengthError(sbyte* message);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void _invalid_parameter_noinfo_noreturn();

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void* memmove(void* dest, void* source, ulong count);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void* memcpy(void* dest, void* source, ulong count);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static partial void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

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

	[SuppressUnmanagedCodeSecurity]
	internal static partial void _cexit();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void Sleep(uint milliseconds);

	[SuppressUnmanagedCodeSecurity]
	internal static partial void abort();

	[SuppressUnmanagedCodeSecurity]
	internal static partial void __security_init_cookie();

	internal unsafe static void ThrowBadAlloc(std.bad_alloc* self)
	{
		bom((std.exception*)self);
	}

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

	internal unsafe static void ThrowBadCast(std.bad_cast* self)
	{
		bom((std.exception*)self);
	}

	internal unsafe static std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
	{
		*(long*)self = *(long*)_Right;
		std._Iterator_base12* result = self;
		return result;
	}

	internal unsafe static void ThrowBadWeakPtr(std.bad_weak_ptr* self)
	{
		bom((std.exception*)self);
	}

	internal unsafe static ClrBoltJointParams* CopyBoltJointParams(ClrBoltJointParams* self, ClrBoltJointParams* other)
	{
		ClrBoltJointParams* result = self;
		return result;
	}

	internal unsafe static void* DeleteBoltJointParams(ClrBoltJointParams* self, uint flags)
	{
		bpk(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ah.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ManagedBoltJointParams GetBoltJointParams(msclr.cu* self)
	{
		ManagedBoltJointParams managedBoltJointParams = ReadBoltJointParams((cw*)self);
		return managedBoltJointParams;
	}

	internal unsafe static ManagedBoltJointParams DerefBoltJointParams(msclr.cu* self)
	{
		ManagedBoltJointParams managedBoltJointParams = ReadBoltJointParams((cw*)self);
		return managedBoltJointParams;
	}

	internal unsafe static msclr.cu* AssignBoltJointParams(msclr.cu* self, ManagedBoltJointParams _right)
	{
		msclr.cu* result = ResetBoltJointParams(self, _right);
		return result;
	}

	internal unsafe static msclr.cu* InitBoltJointParamsRoot(msclr.cu* self, ManagedBoltJointParams _ptr)
	{
		StoreBoltJointParams((cw*)self, _ptr);
		return self;
	}

	internal unsafe static IfcManagedExporter ReadIfcManagedExporter(msclr.cv* self)
	{
		IfcManagedExporter ifcManagedExporter = ReadIfcExporterHandle((cx*)self);
		return ifcManagedExporter;
	}

	internal unsafe static msclr.cv* InitIfcExporterRoot(msclr.cv* self, IfcManagedExporter _ptr)
	{
		StoreIfcExporter((cx*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedBoltJointParams ReadBoltJointParams(cw* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedBoltJointParams result = (ManagedBoltJointParams)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeBoltJointParamsHandle(cw* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static cw* StoreBoltJointParams(cw* self, ManagedBoltJointParams target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasBoltJointParams(msclr.cu* self)
	{
		int result;
		if ((object)ReadBoltJointParams((cw*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.cu* ResetBoltJointParams(msclr.cu* self, ManagedBoltJointParams _right)
	{
		ReplaceBoltJointParams(self, _right);
		msclr.cu* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static IfcManagedExporter ReadIfcExporterHandle(cx* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		IfcManagedExporter result = (IfcManagedExporter)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeIfcExporterHandle(cx* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static cx* StoreIfcExporter(cx* self, IfcManagedExporter target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcExporter(msclr.cv* self)
	{
		int result;
		if ((object)ReadIfcExporterHandle((cx*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static void ReplaceBoltJointParams(msclr.cu* self, ManagedBoltJointParams _new_ptr)
	{
		if ((object)ReadBoltJointParams((cw*)self) != _new_ptr)
		{
			if (HasBoltJointParams(self))
			{
				if (ReadBoltJointParams((cw*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetBoltJointParamsTarget((cw*)self, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static cw* SetBoltJointParamsTarget(cw* self, ManagedBoltJointParams target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		cw* result = self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, m.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrEntityParams* CopyEntityParams(ClrEntityParams* self, ClrEntityParams* other)
	{
		ClrEntityParams* result = self;
		return result;
	}

	internal unsafe static void* DeleteEntityParams(ClrEntityParams* self, uint flags)
	{
		bzj(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static ClrBuilding* CopyBuilding(ClrBuilding* self, ClrBuilding* other)
	{
		ClrBuilding* result = self;
		return result;
	}

	internal unsafe static void* DeleteBuilding(ClrBuilding* self, uint flags)
	{
		bqv(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, am.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static long* GetIdVectorData(std.Record24B* self)
	{
		long* result = PassLongPtr((long*)(*(long*)self));
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static IIfcBuilding ReadIfcBuildingHandle(fa* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		IIfcBuilding result = (IIfcBuilding)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static fa* SetIfcBuildingTarget(fa* self, IIfcBuilding target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		fa* result = self;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeIfcBuildingHandle(fa* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static fa* StoreIfcBuilding(fa* self, IIfcBuilding target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static IIfcSite ReadIfcSiteHandle(fb* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		IIfcSite result = (IIfcSite)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static fb* SetIfcSiteTarget(fb* self, IIfcSite target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		fb* result = self;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeIfcSiteHandle(fb* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static fb* StoreIfcSite(fb* self, IIfcSite target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	internal unsafe static ClrEntityParams* GetEntityParamsPtr(std.Record8E* self)
	{
		ClrEntityParams* result = (ClrEntityParams*)(*(long*)self);
		return result;
	}

	internal unsafe static void DestroyEntityParamsPtr(std.Record8E* self)
	{
		if (*(long*)self != 0L)
		{
			brq(GetEntityParamsDeleter((std.fc*)self), (ClrEntityParams*)(*(long*)self));
		}
	}

	internal unsafe static std.fd* GetEntityParamsDeleter(std.fc* self)
	{
		std.fd* result = (std.fd*)self;
		return result;
	}

	internal unsafe static long* PassLongPtr(long* _Ptr)
	{
		long* result = _Ptr;
		return result;
	}

	internal unsafe static std.fc* InitEntityParamsPair(std.fc* self, std._Zero_then_variadic_args_t tag, ClrEntityParams** ptr)
	{
		*(long*)self = *(long*)ForwardEntityParams(ptr);
		return self;
	}

	internal unsafe static ClrEntityParams** ForwardEntityParams(ClrEntityParams** _Arg)
	{
		ClrEntityParams** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ab.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, w.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrCurveSegmentArray* CopyCurveSegmentArray(ClrCurveSegmentArray* self, ClrCurveSegmentArray* other)
	{
		ClrCurveSegmentArray* result = self;
		return result;
	}

	internal unsafe static void* DeleteCurveSegmentArray(ClrCurveSegmentArray* self, uint flags)
	{
		btp(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static ClrCurveGroup* CopyCurveGroup(ClrCurveGroup* self, ClrCurveGroup* other)
	{
		ClrCurveGroup* result = self;
		return result;
	}

	internal unsafe static void* DeleteCurveGroup(ClrCurveGroup* self, uint flags)
	{
		bsi(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void DestroyCurveGroupRange(std.Record8C* self)
	{
		if (*(long*)self != 0L)
		{
			bsm(GetCurveGroupDeleter((std.fh*)self), (ClrCurveGroup*)(*(long*)self));
		}
	}

	internal unsafe static std.fi* GetCurveGroupDeleter(std.fh* self)
	{
		std.fi* result = (std.fi*)self;
		return result;
	}

	internal unsafe static std.fi* GetCurveGroupPtrDeleter(std.Record8C* self)
	{
		std.fi* result = GetCurveGroupDeleter((std.fh*)self);
		return result;
	}

	internal unsafe static std.fh* InitCurveGroupPair(std.fh* self, std._Zero_then_variadic_args_t tag, ClrCurveGroup** ptr)
	{
		*(long*)self = *(long*)ForwardCurveGroup(ptr);
		return self;
	}

	internal unsafe static std.fi* ForwardCurveGroupDeleter(std.fi* _Arg)
	{
		std.fi* result = _Arg;
		return result;
	}

	internal unsafe static std.fh* InitCurveGroupPairWithDeleter(std.fh* self, std._One_then_variadic_args_t tag, std.fi* _Val1, ClrCurveGroup** ptr)
	{
		ForwardCurveGroupDeleter(_Val1);
		*(long*)self = *(long*)ForwardCurveGroupMoved(ptr);
		return self;
	}

	internal unsafe static ClrCurveGroup* ExchangeCurveGroup(ClrCurveGroup** _Val, void** _New_val)
	{
		ClrCurveGroup* old = (ClrCurveGroup*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrCurveGroup* result = old;
		return result;
	}

	internal unsafe static ClrCurveGroup** ForwardCurveGroup(ClrCurveGroup** _Arg)
	{
		ClrCurveGroup** result = _Arg;
		return result;
	}

	internal unsafe static ClrCurveGroup** ForwardCurveGroupMoved(ClrCurveGroup** _Arg)
	{
		ClrCurveGroup** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, af.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrCurveSegmentArray* ReadCurveSegmentArray(std.Record8D* self)
	{
		ClrCurveSegmentArray* result = (ClrCurveSegmentArray*)(*(long*)self);
		return result;
	}

	internal unsafe static ManagedCurveGroup GetCurveGroup(msclr.fl* self)
	{
		ManagedCurveGroup managedCurveGroup = ReadManagedCurveGroup((fm*)self);
		return managedCurveGroup;
	}

	internal unsafe static ManagedCurveGroup DerefCurveGroup(msclr.fl* self)
	{
		ManagedCurveGroup managedCurveGroup = ReadManagedCurveGroup((fm*)self);
		return managedCurveGroup;
	}

	internal unsafe static msclr.fl* AssignCurveGroup(msclr.fl* self, ManagedCurveGroup _right)
	{
		msclr.fl* result = ResetCurveGroup(self, _right);
		return result;
	}

	internal unsafe static msclr.fl* InitCurveGroupRoot(msclr.fl* self, ManagedCurveGroup _ptr)
	{
		StoreCurveGroup((fm*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCurveGroup ReadManagedCurveGroup(fm* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedCurveGroup result = (ManagedCurveGroup)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurveGroupHandle(fm* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static fm* StoreCurveGroup(fm* self, ManagedCurveGroup target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasManagedCurveGroup(msclr.fl* self)
	{
		int result;
		if ((object)ReadManagedCurveGroup((fm*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.fl* ResetCurveGroup(msclr.fl* self, ManagedCurveGroup _right)
	{
		ReplaceCurveGroup(self, _right);
		msclr.fl* result = self;
		return result;
	}

	internal unsafe static void ReplaceCurveGroup(msclr.fl* self, ManagedCurveGroup _new_ptr)
	{
		if ((object)ReadManagedCurveGroup((fm*)self) != _new_ptr)
		{
			if (HasManagedCurveGroup(self))
			{
				if (ReadManagedCurveGroup((fm*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCurveGroupTarget((fm*)self, _new_ptr);
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static fm* SetCurveGroupTarget(fm* self, ManagedCurveGroup target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		fm* result = self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, j.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void DestroyCurveSegmentArrayPtr(std.Record8D* self)
	{
		if (*(long*)self != 0L)
		{
			btt(GetCurveSegmentArrayDeleter((std.fn*)self), (ClrCurveSegmentArray*)(*(long*)self));
		}
	}

	internal unsafe static std.fo* GetCurveSegmentArrayDeleter(std.fn* self)
	{
		std.fo* result = (std.fo*)self;
		return result;
	}

	internal unsafe static std.fo* GetCurveSegmentArrayPtrDeleter(std.Record8D* self)
	{
		std.fo* result = GetCurveSegmentArrayDeleter((std.fn*)self);
		return result;
	}

	internal unsafe static std.fn* InitCurveSegmentArrayPair(std.fn* self, std._Zero_then_variadic_args_t tag, ClrCurveSegmentArray** ptr)
	{
		*(long*)self = *(long*)ForwardCurveSegmentArray(ptr);
		return self;
	}

	internal unsafe static std.fo* ForwardCurveSegmentArrayDeleter(std.fo* _Arg)
	{
		std.fo* result = _Arg;
		return result;
	}

	internal unsafe static std.fn* InitCurveSegmentArrayPairWithDeleter(std.fn* self, std._One_then_variadic_args_t tag, std.fo* _Val1, ClrCurveSegmentArray** ptr)
	{
		ForwardCurveSegmentArrayDeleter(_Val1);
		*(long*)self = *(long*)ForwardCurveSegmentArrayMoved(ptr);
		return self;
	}

	internal unsafe static ClrCurveSegmentArray* ExchangeCurveSegmentArray(ClrCurveSegmentArray** _Val, void** _New_val)
	{
		ClrCurveSegmentArray* old = (ClrCurveSegmentArray*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrCurveSegmentArray* result = old;
		return result;
	}

	internal unsafe static ClrCurveSegmentArray** ForwardCurveSegmentArray(ClrCurveSegmentArray** _Arg)
	{
		ClrCurveSegmentArray** result = _Arg;
		return result;
	}

	internal unsafe static ClrCurveSegmentArray** ForwardCurveSegmentArrayMoved(ClrCurveSegmentArray** _Arg)
	{
		ClrCurveSegmentArray** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, e.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void* @new(ulong _Size, void* _Where)
	{
		void* result = _Where;
		return result;
	}

	internal static long GetMaxLong()
	{
		return long.MaxValue;
	}

	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		void* result = @new(_Bytes);
		return result;
	}

	internal unsafe static void ResetContainer(std._Container_base0* self)
	{
	}

	internal unsafe static std._Fake_proxy_ptr_impl* InitFakeProxy(std._Fake_proxy_ptr_impl* self, std._Fake_allocator* allocator, std._Container_base0* container)
	{
		return self;
	}

	internal unsafe static void ReleaseFakeProxy(std._Fake_proxy_ptr_impl* self)
	{
	}

	internal unsafe static ClrVector3D* GetVector3DAt(std.Record24A* self, ulong _Pos)
	{
		std.fz* ptr = (std.fz*)self;
		ClrVector3D* result = (ClrVector3D*)(*(long*)ptr + (long)(_Pos * 24));
		return result;
	}

	internal unsafe static void PushVector3D(std.Record24A* self, ClrVector3D* _Val)
	{
		bvl(self, _Val);
	}

	internal unsafe static ManagedCurveSegmentBase GetCurveSegment(msclr.fr* self)
	{
		ManagedCurveSegmentBase managedCurveSegmentBase = ReadManagedCurveSegment((fu*)self);
		return managedCurveSegmentBase;
	}

	internal unsafe static msclr.fr* AssignCurveSegment(msclr.fr* self, ManagedCurveSegmentBase _right)
	{
		msclr.fr* result = ResetCurveSegment(self, _right);
		return result;
	}

	internal unsafe static msclr.fr* InitCurveSegmentRoot(msclr.fr* self, ManagedCurveSegmentBase _ptr)
	{
		StoreCurveSegment((fu*)self, _ptr);
		return self;
	}

	internal unsafe static ManagedCurveSegmentArray GetCurveSegmentArray(msclr.fs* self)
	{
		ManagedCurveSegmentArray managedCurveSegmentArray = ReadManagedCurveSegmentArray((fv*)self);
		return managedCurveSegmentArray;
	}

	internal unsafe static ManagedCurveSegmentArray DerefCurveSegmentArray(msclr.fs* self)
	{
		ManagedCurveSegmentArray managedCurveSegmentArray = ReadManagedCurveSegmentArray((fv*)self);
		return managedCurveSegmentArray;
	}

	internal unsafe static msclr.fs* AssignCurveSegmentArray(msclr.fs* self, ManagedCurveSegmentArray _right)
	{
		msclr.fs* result = ResetCurveSegmentArray(self, _right);
		return result;
	}

	internal unsafe static msclr.fs* InitCurveSegmentArrayRoot(msclr.fs* self, ManagedCurveSegmentArray _ptr)
	{
		StoreCurveSegmentArray((fv*)self, _ptr);
		return self;
	}

	internal unsafe static void InitStringStorage(std.dv* self)
	{
		InitStringValue((std.dz*)self);
	}

	internal unsafe static void InitStringValue(std.dz* self)
	{
		InitStringBuffer((std.dz._Bxty*)self);
	}

	internal unsafe static std.ft* GetVector3DAllocator(std.Record24A* self)
	{
		std.ft* result = GetVector3DAllocatorFromPair((std.fw*)self);
		return result;
	}

	internal unsafe static void DestroyVector3DRange(std.Record24A* self, ClrVector3D* first, ClrVector3D* last)
	{
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCurveSegmentBase ReadManagedCurveSegment(fu* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedCurveSegmentBase result = (ManagedCurveSegmentBase)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurveSegmentHandle(fu* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static fu* StoreCurveSegment(fu* self, ManagedCurveSegmentBase target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCurveSegment(msclr.fr* self)
	{
		int result;
		if ((object)ReadManagedCurveSegment((fu*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.fr* ResetCurveSegment(msclr.fr* self, ManagedCurveSegmentBase _right)
	{
		ReplaceCurveSegment(self, _right);
		msclr.fr* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCurveSegmentArray ReadManagedCurveSegmentArray(fv* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedCurveSegmentArray result = (ManagedCurveSegmentArray)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCurveSegmentArrayHandle(fv* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static fv* StoreCurveSegmentArray(fv* self, ManagedCurveSegmentArray target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCurveSegmentArray(msclr.fs* self)
	{
		int result;
		if ((object)ReadManagedCurveSegmentArray((fv*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.fs* ResetCurveSegmentArray(msclr.fs* self, ManagedCurveSegmentArray _right)
	{
		ReplaceCurveSegmentArray(self, _right);
		msclr.fs* result = self;
		return result;
	}

	internal unsafe static std.eb* GetStringAllocator(std.dq* self)
	{
		std.eb* result = GetStringAllocatorFromPair((std.dv*)self);
		return result;
	}

	internal unsafe static std.dq* AssignString(std.dq* self, char* _Ptr)
	{
		std.dq* result = bwp(self, _Ptr, ConvertSize(GetStringLength(_Ptr)));
		return result;
	}

	internal unsafe static void InitStringBuffer(std.dz._Bxty* self)
	{
	}

	internal unsafe static char* GetStringPtr(std.dz* self)
	{
		char* result = (char*)self;
		if (bwy(self))
		{
			result = UnfancyChars((char*)(*(long*)self));
		}
		return result;
	}

	internal unsafe static std.ft* GetVector3DAllocatorFromPair(std.fw* self)
	{
		std.ft* result = (std.ft*)self;
		return result;
	}

	internal unsafe static void ReplaceCurveSegment(msclr.fr* self, ManagedCurveSegmentBase _new_ptr)
	{
		if ((object)ReadManagedCurveSegment((fu*)self) != _new_ptr)
		{
			if (HasCurveSegment(self))
			{
				if (ReadManagedCurveSegment((fu*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCurveSegmentTarget((fu*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplaceCurveSegmentArray(msclr.fs* self, ManagedCurveSegmentArray _new_ptr)
	{
		if ((object)ReadManagedCurveSegmentArray((fv*)self) != _new_ptr)
		{
			if (HasCurveSegmentArray(self))
			{
				if (ReadManagedCurveSegmentArray((fv*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCurveSegmentArrayTarget((fv*)self, _new_ptr);
		}
	}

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

	internal unsafe static std.eb* GetStringAllocatorFromPair(std.dv* self)
	{
		std.eb* result = (std.eb*)self;
		return result;
	}

	internal unsafe static void DeallocateChars(std.eb* self, char* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 2);
	}

	internal unsafe static void AssignChar(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal unsafe static ulong GetStringLength(char* _First)
	{
		ulong result = wcslen(_First);
		return result;
	}

	internal unsafe static char* MoveChars(char* _First1, char* _First2, ulong _Count)
	{
		memmove(_First1, _First2, _Count * 2);
		char* result = _First1;
		return result;
	}

	internal unsafe static char* CopyChars(char* _First1, char* _First2, ulong _Count)
	{
		memcpy(_First1, _First2, _Count * 2);
		char* result = _First1;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static fu* SetCurveSegmentTarget(fu* self, ManagedCurveSegmentBase target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		fu* result = self;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static fv* SetCurveSegmentArrayTarget(fv* self, ManagedCurveSegmentArray target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		fv* result = self;
		return result;
	}

	internal unsafe static ClrVector3D* ForwardVector3D(ClrVector3D* _Arg)
	{
		ClrVector3D* result = _Arg;
		return result;
	}

	internal unsafe static ClrVector3D* PassVector3D(ClrVector3D* _Ptr)
	{
		ClrVector3D* result = _Ptr;
		return result;
	}

	internal unsafe static void ConstructVector3D(std.ft* allocator, ClrVector3D* _Ptr, ClrVector3D* source)
	{
		ctq((ClrVector3D*)@new(24uL, VoidifyVector3D(_Ptr)), ForwardVector3D(source));
	}

	internal unsafe static std.dv* InitStringPair(std.dv* self, std._Zero_then_variadic_args_t tag)
	{
		PassStringAllocator((std.eb*)self);
		byb((std.dz*)self);
		return self;
	}

	internal unsafe static void DestroyCharPtr(char** _Obj)
	{
	}

	internal static ulong ConvertSize(ulong _Len)
	{
		ulong result = _Len;
		return result;
	}

	internal unsafe static char* UnfancyChars(char* _Ptr)
	{
		char* result = _Ptr;
		return result;
	}

	internal unsafe static ulong CalculateVector3DGrowth(std.Record24A* self, ulong _Newsize)
	{
		ulong result;
		ulong num = byf(self);
		ulong num2 = bxw(self);
		if (num > num2 - num / 2)
		{
			result = num2;
		}
		else
		{
			ulong num3 = num + num / 2;
			if (num3 < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = num3;
			}
		}
		return result;
	}

	internal unsafe static void DestroyVector3DElements(std.Record24A* self, ClrVector3D* _First, ClrVector3D* _Last)
	{
		byn(_First, _Last, GetVector3DAllocator(self));
	}

	internal unsafe static ClrVector3D* MoveVector3DElements(std.Record24A* self, ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest)
	{
		ClrVector3D* result = byo(_First, _Last, _Dest, GetVector3DAllocator(self));
		return result;
	}

	internal unsafe static ClrVector3D* AllocateVector3D(std.ft* self, ulong _Count)
	{
		ClrVector3D* result = (ClrVector3D*)AllocateAligned(GetVector3DByteCount(_Count));
		return result;
	}

	internal unsafe static void DeallocateVector3D(std.ft* self, ClrVector3D* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 24);
	}

	internal unsafe static char* AllocateChars(std.eb* self, ulong _Count)
	{
		char* result = (char*)AllocateAligned(GetCharByteCount(_Count));
		return result;
	}

	internal unsafe static std.eb* PassStringAllocator(std.eb* self)
	{
		return self;
	}

	internal unsafe static std.ft* GetVector3DAllocatorAlt(std.Record24A* self)
	{
		std.ft* result = GetVector3DAllocatorFromPairAlt((std.fw*)self);
		return result;
	}

	internal unsafe static void MoveVector3DTail(std.Record24A* self, ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest, std.fp tag)
	{
		byu(_First, _Last, _Dest, GetVector3DAllocator(self));
	}

	internal unsafe static ulong GetVector3DMaxSize(std.ft* allocator)
	{
		ulong result = 768614336404564650uL;
		return result;
	}

	internal unsafe static std.eb* GetStringAllocatorAlt(std.dq* self)
	{
		std.eb* result = GetStringAllocatorFromPairAlt((std.dv*)self);
		return result;
	}

	internal unsafe static std.dz._Bxty* ClearStringBuffer(std.dz._Bxty* self)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static ulong GetStringMaxSize(std.eb* allocator)
	{
		ulong result = 9223372036854775807uL;
		return result;
	}

	internal unsafe static std.ft* GetVector3DAllocatorFromPairAlt(std.fw* self)
	{
		std.ft* result = (std.ft*)self;
		return result;
	}

	internal unsafe static std.eb* GetStringAllocatorFromPairAlt(std.dv* self)
	{
		std.eb* result = (std.eb*)self;
		return result;
	}

	internal unsafe static void* VoidifyVector3D(ClrVector3D* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal unsafe static void ConstructCharPtr(char** _Obj, char** source)
	{
		*(long*)@new(8uL, VoidifyCharPtr(AddressOfCharPtr(_Obj))) = *(long*)ForwardCharPtr(source);
	}

	internal unsafe static char** AddressOfCharPtr(char** _Val)
	{
		char** result = _Val;
		return result;
	}

	internal unsafe static void* VoidifyCharPtr(char** _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal unsafe static ClrVector3D* ReadVector3DPtr(ClrVector3D** _It)
	{
		ClrVector3D* result = (ClrVector3D*)(*(long*)_It);
		return result;
	}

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

	internal static ulong GetVector3DByteCount(ulong _Count)
	{
		if (_Count > 768614336404564650)
		{
			bud();
		}
		return _Count * 24;
	}

	internal unsafe static void* AllocateAligned(ulong _Bytes)
	{
		void* result;
		if (_Bytes >= 4096)
		{
			result = bzc(_Bytes);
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

	internal static ulong GetCharByteCount(ulong _Count)
	{
		if (_Count > 9223372036854775807)
		{
			bud();
		}
		return _Count * 2;
	}

	internal unsafe static char** ForwardCharPtr(char** _Arg)
	{
		char** result = _Arg;
		return result;
	}

	internal unsafe static void DestroyVector3DAt(std.ft* allocator, ClrVector3D* _Ptr)
	{
		DeleteVector3D(_Ptr, 0u);
	}

	internal unsafe static ClrVector3D* ForwardVector3DValue(ClrVector3D* _Arg)
	{
		ClrVector3D* result = _Arg;
		return result;
	}

	internal unsafe static void* DeleteVector3D(ClrVector3D* self, uint flags)
	{
		DestroyVector3DValue(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 24uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static ClrVector3D* ForwardVector3DCopy(ClrVector3D* _Arg)
	{
		ClrVector3D* result = _Arg;
		return result;
	}

	internal unsafe static void ConstructVector3DCopy(std.ft* allocator, ClrVector3D* _Ptr, ClrVector3D* source)
	{
		ctq((ClrVector3D*)@new(24uL, VoidifyVector3D(_Ptr)), ForwardVector3DCopy(source));
	}

	internal unsafe static ClrVector3D* ForwardVector3DMoved(ClrVector3D* _Arg)
	{
		ClrVector3D* result = _Arg;
		return result;
	}

	internal unsafe static void ConstructVector3DMoved(std.ft* allocator, ClrVector3D* _Ptr, ClrVector3D* source)
	{
		ctq((ClrVector3D*)@new(24uL, VoidifyVector3D(_Ptr)), ForwardVector3DMoved(source));
	}

	internal unsafe static void* @new(ulong size, void* _Where, aq.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, l.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void SwapContainers(std._Container_base0* self, std._Container_base0* other)
	{
	}

	internal unsafe static ManagedPropertySetCollection ReadManagedPropertySetCollection(msclr.ga* self)
	{
		ManagedPropertySetCollection managedPropertySetCollection = ReadPropertySetCollectionHandle((gd*)self);
		return managedPropertySetCollection;
	}

	internal unsafe static ManagedPropertySetCollection DerefPropertySetCollection(msclr.ga* self)
	{
		ManagedPropertySetCollection managedPropertySetCollection = ReadPropertySetCollectionHandle((gd*)self);
		return managedPropertySetCollection;
	}

	internal unsafe static msclr.ga* AssignPropertySetCollection(msclr.ga* self, ManagedPropertySetCollection _right)
	{
		msclr.ga* result = ResetPropertySetCollection(self, _right);
		return result;
	}

	internal unsafe static msclr.ga* InitPropertySetCollectionRoot(msclr.ga* self, ManagedPropertySetCollection _ptr)
	{
		StorePropertySetCollection((gd*)self, _ptr);
		return self;
	}

	internal unsafe static ManagedPropertySet GetPropertySet(msclr.gb* self)
	{
		ManagedPropertySet managedPropertySet = ReadManagedPropertySet((ge*)self);
		return managedPropertySet;
	}

	internal unsafe static msclr.gb* AssignPropertySet(msclr.gb* self, ManagedPropertySet _right)
	{
		msclr.gb* result = ResetPropertySet(self, _right);
		return result;
	}

	internal unsafe static msclr.gb* InitPropertySetRoot(msclr.gb* self, ManagedPropertySet _ptr)
	{
		StorePropertySet((ge*)self, _ptr);
		return self;
	}

	internal unsafe static ManagedEntityParams GetEntityParams(msclr.gc* self)
	{
		ManagedEntityParams managedEntityParams = ReadManagedEntityParams((gf*)self);
		return managedEntityParams;
	}

	internal unsafe static ManagedEntityParams DerefEntityParams(msclr.gc* self)
	{
		ManagedEntityParams managedEntityParams = ReadManagedEntityParams((gf*)self);
		return managedEntityParams;
	}

	internal unsafe static msclr.gc* AssignEntityParams(msclr.gc* self, ManagedEntityParams _right)
	{
		msclr.gc* result = ResetEntityParams(self, _right);
		return result;
	}

	internal unsafe static msclr.gc* InitEntityParamsRoot(msclr.gc* self, ManagedEntityParams _ptr)
	{
		StoreEntityParams((gf*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedPropertySetCollection ReadPropertySetCollectionHandle(gd* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedPropertySetCollection result = (ManagedPropertySetCollection)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreePropertySetCollectionHandle(gd* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static gd* StorePropertySetCollection(gd* self, ManagedPropertySetCollection target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPropertySetCollection(msclr.ga* self)
	{
		int result;
		if ((object)ReadPropertySetCollectionHandle((gd*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.ga* ResetPropertySetCollection(msclr.ga* self, ManagedPropertySetCollection _right)
	{
		ReplacePropertySetCollection(self, _right);
		msclr.ga* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedPropertySet ReadManagedPropertySet(ge* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedPropertySet result = (ManagedPropertySet)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePropertySetHandle(ge* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static ge* StorePropertySet(ge* self, ManagedPropertySet target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPropertySet(msclr.gb* self)
	{
		int result;
		if ((object)ReadManagedPropertySet((ge*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.gb* ResetPropertySet(msclr.gb* self, ManagedPropertySet _right)
	{
		ReplacePropertySet(self, _right);
		msclr.gb* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedEntityParams ReadManagedEntityParams(gf* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedEntityParams result = (ManagedEntityParams)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeEntityParamsHandle(gf* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static gf* StoreEntityParams(gf* self, ManagedEntityParams target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasEntityParams(msclr.gc* self)
	{
		int result;
		if ((object)ReadManagedEntityParams((gf*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.gc* ResetEntityParams(msclr.gc* self, ManagedEntityParams _right)
	{
		ReplaceEntityParams(self, _right);
		msclr.gc* result = self;
		return result;
	}

	internal unsafe static void TakeStringContents(std.dq* self, std.dq* _Right)
	{
		CopyStringBytes(self, _Right);
		bwo(_Right);
	}

	internal unsafe static void MoveAssignString(std.dq* self, std.dq* _Right, std._Equal_allocators tag)
	{
		bwn(self);
		MoveStringAllocator(GetStringAllocator(self), GetStringAllocator(_Right));
		TakeStringContents(self, _Right);
	}

	internal unsafe static void ReplacePropertySetCollection(msclr.ga* self, ManagedPropertySetCollection _new_ptr)
	{
		if ((object)ReadPropertySetCollectionHandle((gd*)self) != _new_ptr)
		{
			if (HasPropertySetCollection(self))
			{
				if (ReadPropertySetCollectionHandle((gd*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetPropertySetCollectionTarget((gd*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplacePropertySet(msclr.gb* self, ManagedPropertySet _new_ptr)
	{
		if ((object)ReadManagedPropertySet((ge*)self) != _new_ptr)
		{
			if (HasPropertySet(self))
			{
				if (ReadManagedPropertySet((ge*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetPropertySetTarget((ge*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplaceEntityParams(msclr.gc* self, ManagedEntityParams _new_ptr)
	{
		if ((object)ReadManagedEntityParams((gf*)self) != _new_ptr)
		{
			if (HasEntityParams(self))
			{
				if (ReadManagedEntityParams((gf*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetEntityParamsTarget((gf*)self, _new_ptr);
		}
	}

	internal unsafe static void SwapStringProxy(std.dq* self, std.dq* _Right)
	{
		SwapContainers((std._Container_base0*)self, (std._Container_base0*)_Right);
	}

	internal unsafe static void CopyStringBytes(std.dq* self, std.dq* _Right)
	{
		byte* ptr = (byte*)AddressOfStringValue((std.dz*)self);
		byte* ptr2 = (byte*)AddressOfStringValueRight((std.dz*)_Right);
		memcpy(ptr, ptr2, 32uL);
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static gd* SetPropertySetCollectionTarget(gd* self, ManagedPropertySetCollection target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		gd* result = self;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ge* SetPropertySetTarget(ge* self, ManagedPropertySet target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		ge* result = self;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static gf* SetEntityParamsTarget(gf* self, ManagedEntityParams target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		gf* result = self;
		return result;
	}

	internal unsafe static std.dq* AddressOfString(std.dq* _Val)
	{
		std.dq* result = _Val;
		return result;
	}

	internal unsafe static std.eb* ForwardStringAllocator(std.eb* _Arg)
	{
		std.eb* result = _Arg;
		return result;
	}

	internal unsafe static void ConstructCharPtrCopy(char** _Obj, char** source)
	{
		*(long*)@new(8uL, VoidifyCharPtr(AddressOfCharPtr(_Obj))) = *(long*)ForwardCharPtrCopy(source);
	}

	internal unsafe static void MoveStringAllocator(std.eb* _Left, std.eb* _Right)
	{
		ForwardStringAllocator(_Right);
	}

	internal unsafe static std.dz* AddressOfStringValue(std.dz* _Val)
	{
		std.dz* result = _Val;
		return result;
	}

	internal unsafe static std.dz* AddressOfStringValueRight(std.dz* _Val)
	{
		std.dz* result = _Val;
		return result;
	}

	internal unsafe static char** ForwardCharPtrCopy(char** _Arg)
	{
		char** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ai.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrFacesSetArray* CopyFacesSetArray(ClrFacesSetArray* self, ClrFacesSetArray* other)
	{
		ClrFacesSetArray* result = self;
		return result;
	}

	internal unsafe static void* DeleteFacesSetArray(ClrFacesSetArray* self, uint flags)
	{
		cdo(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ak.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ManagedFacesSetArray ReadManagedFacesSetArray(msclr.gh* self)
	{
		ManagedFacesSetArray managedFacesSetArray = ReadFacesSetArrayHandle((gi*)self);
		return managedFacesSetArray;
	}

	internal unsafe static ManagedFacesSetArray DerefFacesSetArray(msclr.gh* self)
	{
		ManagedFacesSetArray managedFacesSetArray = ReadFacesSetArrayHandle((gi*)self);
		return managedFacesSetArray;
	}

	internal unsafe static msclr.gh* AssignFacesSetArray(msclr.gh* self, ManagedFacesSetArray _right)
	{
		msclr.gh* result = ResetFacesSetArray(self, _right);
		return result;
	}

	internal unsafe static msclr.gh* InitFacesSetArrayRoot(msclr.gh* self, ManagedFacesSetArray _ptr)
	{
		StoreFacesSetArray((gi*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedFacesSetArray ReadFacesSetArrayHandle(gi* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedFacesSetArray result = (ManagedFacesSetArray)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeFacesSetArrayHandle(gi* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static gi* StoreFacesSetArray(gi* self, ManagedFacesSetArray target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasFacesSetArray(msclr.gh* self)
	{
		int result;
		if ((object)ReadFacesSetArrayHandle((gi*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.gh* ResetFacesSetArray(msclr.gh* self, ManagedFacesSetArray _right)
	{
		ReplaceFacesSetArray(self, _right);
		msclr.gh* result = self;
		return result;
	}

	internal unsafe static void ReplaceFacesSetArray(msclr.gh* self, ManagedFacesSetArray _new_ptr)
	{
		if ((object)ReadFacesSetArrayHandle((gi*)self) != _new_ptr)
		{
			if (HasFacesSetArray(self))
			{
				if (ReadFacesSetArrayHandle((gi*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetFacesSetArrayTarget((gi*)self, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static gi* SetFacesSetArrayTarget(gi* self, ManagedFacesSetArray target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		gi* result = self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, p.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrHatchPattern* CopyHatchPattern(ClrHatchPattern* self, ClrHatchPattern* other)
	{
		ClrHatchPattern* result = self;
		return result;
	}

	internal unsafe static void* DeleteHatchPattern(ClrHatchPattern* self, uint flags)
	{
		cen(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void DestroyHatchPatternPtr(std.Record8G* self)
	{
		if (*(long*)self != 0L)
		{
			cer(GetHatchPatternDeleter((std.gk*)self), (ClrHatchPattern*)(*(long*)self));
		}
	}

	internal unsafe static std.gl* GetHatchPatternDeleter(std.gk* self)
	{
		std.gl* result = (std.gl*)self;
		return result;
	}

	internal unsafe static std.gl* GetHatchPatternPtrDeleter(std.Record8G* self)
	{
		std.gl* result = GetHatchPatternDeleter((std.gk*)self);
		return result;
	}

	internal unsafe static std.gk* InitHatchPatternPair(std.gk* self, std._Zero_then_variadic_args_t tag, ClrHatchPattern** ptr)
	{
		*(long*)self = *(long*)ForwardHatchPattern(ptr);
		return self;
	}

	internal unsafe static std.gl* ForwardHatchPatternDeleter(std.gl* _Arg)
	{
		std.gl* result = _Arg;
		return result;
	}

	internal unsafe static std.gk* InitHatchPatternPairWithDeleter(std.gk* self, std._One_then_variadic_args_t tag, std.gl* _Val1, ClrHatchPattern** ptr)
	{
		ForwardHatchPatternDeleter(_Val1);
		*(long*)self = *(long*)ForwardHatchPatternMoved(ptr);
		return self;
	}

	internal unsafe static ClrHatchPattern* ExchangeHatchPattern(ClrHatchPattern** _Val, void** _New_val)
	{
		ClrHatchPattern* old = (ClrHatchPattern*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrHatchPattern* result = old;
		return result;
	}

	internal unsafe static ClrHatchPattern** ForwardHatchPattern(ClrHatchPattern** _Arg)
	{
		ClrHatchPattern** result = _Arg;
		return result;
	}

	internal unsafe static ClrHatchPattern** ForwardHatchPatternMoved(ClrHatchPattern** _Arg)
	{
		ClrHatchPattern** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ae.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static double* GetDoubleAt(std.Record24C* self, ulong _Pos)
	{
		std.gs* ptr = (std.gs*)self;
		double* result = (double*)(*(long*)ptr + (long)(_Pos * 8));
		return result;
	}

	internal unsafe static void ClearDoubles(std.Record24C* self)
	{
		cfu(self);
	}

	internal unsafe static HatchPattern GetHatchPattern(msclr.go* self)
	{
		HatchPattern hatchPattern = ReadManagedHatchPattern((gp*)self);
		return hatchPattern;
	}

	internal unsafe static HatchPattern DerefHatchPattern(msclr.go* self)
	{
		HatchPattern hatchPattern = ReadManagedHatchPattern((gp*)self);
		return hatchPattern;
	}

	internal unsafe static msclr.go* AssignHatchPattern(msclr.go* self, HatchPattern _right)
	{
		msclr.go* result = ResetHatchPattern(self, _right);
		return result;
	}

	internal unsafe static msclr.go* InitHatchPatternRoot(msclr.go* self, HatchPattern _ptr)
	{
		StoreHatchPattern((gp*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static HatchPattern ReadManagedHatchPattern(gp* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		HatchPattern result = (HatchPattern)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHatchPatternHandle(gp* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static gp* StoreHatchPattern(gp* self, HatchPattern target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasHatchPattern(msclr.go* self)
	{
		int result;
		if ((object)ReadManagedHatchPattern((gp*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.go* ResetHatchPattern(msclr.go* self, HatchPattern _right)
	{
		ReplaceHatchPattern(self, _right);
		msclr.go* result = self;
		return result;
	}

	internal unsafe static std.gq* GetDoubleAllocator(std.Record24C* self)
	{
		std.gq* result = GetDoubleAllocatorFromPair((std.gr*)self);
		return result;
	}

	internal unsafe static void DestroyDoubleRange(std.Record24C* self, double* _First, double* _Last)
	{
		DestroyDoubles(_First, _Last, GetDoubleAllocator(self));
	}

	internal unsafe static void DeallocateDoubles(std.gq* self, double* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 8);
	}

	internal unsafe static void ReplaceHatchPattern(msclr.go* self, HatchPattern _new_ptr)
	{
		if ((object)ReadManagedHatchPattern((gp*)self) != _new_ptr)
		{
			if (HasHatchPattern(self))
			{
				if (ReadManagedHatchPattern((gp*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetHatchPatternTarget((gp*)self, _new_ptr);
		}
	}

	internal unsafe static std.gq* GetDoubleAllocatorFromPair(std.gr* self)
	{
		std.gq* result = (std.gq*)self;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static gp* SetHatchPatternTarget(gp* self, HatchPattern target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		gp* result = self;
		return result;
	}

	internal unsafe static void DestroyDoubles(double* _First, double* _Last, std.gq* _Al)
	{
	}

	internal unsafe static void* @new(ulong size, void* _Where, f.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrHeaderAttributes* CopyHeaderAttributes(ClrHeaderAttributes* self, ClrHeaderAttributes* other)
	{
		ClrHeaderAttributes* result = self;
		return result;
	}

	internal unsafe static void* DeleteHeaderAttributes(ClrHeaderAttributes* self, uint flags)
	{
		cgl(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, h.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedHeaderAttributes ReadManagedHeaderAttributes(gu* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedHeaderAttributes result = (ManagedHeaderAttributes)handle.Target;
		return result;
	}

	internal unsafe static gu* AssignHeaderAttributesRoot(gu* self, gu* r)
	{
		ManagedHeaderAttributes target = ReadHeaderAttributesTarget(r);
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		gu* result = self;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHeaderAttributesHandle(gu* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static gu* StoreHeaderAttributes(gu* self, ManagedHeaderAttributes target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static gu* StoreHeaderAttributes(gu* self)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(null)).ToInt64();
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedHeaderAttributes ReadHeaderAttributesTarget(gu* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedHeaderAttributes result = (ManagedHeaderAttributes)handle.Target;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, u.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void InitContainer(std._Container_base0* self, std._Fake_allocator* allocator)
	{
	}

	internal unsafe static std.dq* AssignStringFromChars(std.dq* self, char* _Ptr)
	{
		std.dq* result = AssignString(self, _Ptr);
		return result;
	}

	internal unsafe static char* GetStringData(std.dz* self)
	{
		char* result = (char*)self;
		if (bwy(self))
		{
			result = UnfancyChars((char*)(*(long*)self));
		}
		return result;
	}

	internal unsafe static std.eb* SelectStringAllocator(std.eb* self, std.eb* _Al)
	{
		std.eb* result = self;
		return result;
	}

	internal unsafe static std.dq* AddressOfStringRef(std.dq* _Val)
	{
		std.dq* result = _Val;
		return result;
	}

	internal unsafe static std.dv* InitStringPairWithAllocator(std.dv* self, std._One_then_variadic_args_t tag, std.eb* _Val1)
	{
		ForwardStringAllocatorArg(_Val1);
		byb((std.dz*)self);
		return self;
	}

	internal unsafe static void SwapStringAllocators(std.eb* _Left, std.eb* _Right)
	{
	}

	internal unsafe static std.eb* ForwardStringAllocatorArg(std.eb* _Arg)
	{
		std.eb* result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, v.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrParametricSolid* CopyParametricSolid(ClrParametricSolid* self, ClrParametricSolid* other)
	{
		ClrParametricSolid* result = self;
		return result;
	}

	internal unsafe static void* DeleteParametricSolid(ClrParametricSolid* self, uint flags)
	{
		chy(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void DestroyParametricSolidPtr(std.Record8I* self)
	{
		if (*(long*)self != 0L)
		{
			cic(GetParametricSolidDeleter((std.gx*)self), (ClrParametricSolid*)(*(long*)self));
		}
	}

	internal unsafe static std.gy* GetParametricSolidDeleter(std.gx* self)
	{
		std.gy* result = (std.gy*)self;
		return result;
	}

	internal unsafe static std.gy* GetParametricSolidPtrDeleter(std.Record8I* self)
	{
		std.gy* result = GetParametricSolidDeleter((std.gx*)self);
		return result;
	}

	internal unsafe static std.gx* InitParametricSolidPair(std.gx* self, std._Zero_then_variadic_args_t tag, ClrParametricSolid** ptr)
	{
		*(long*)self = *(long*)ForwardParametricSolid(ptr);
		return self;
	}

	internal unsafe static std.gy* ForwardParametricSolidDeleter(std.gy* _Arg)
	{
		std.gy* result = _Arg;
		return result;
	}

	internal unsafe static std.gx* InitParametricSolidPairWithDeleter(std.gx* self, std._One_then_variadic_args_t tag, std.gy* _Val1, ClrParametricSolid** ptr)
	{
		ForwardParametricSolidDeleter(_Val1);
		*(long*)self = *(long*)ForwardParametricSolidMoved(ptr);
		return self;
	}

	internal unsafe static ClrParametricSolid* ExchangeParametricSolid(ClrParametricSolid** _Val, void** _New_val)
	{
		ClrParametricSolid* old = (ClrParametricSolid*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrParametricSolid* result = old;
		return result;
	}

	internal unsafe static ClrParametricSolid** ForwardParametricSolid(ClrParametricSolid** _Arg)
	{
		ClrParametricSolid** result = _Arg;
		return result;
	}

	internal unsafe static ClrParametricSolid** ForwardParametricSolidMoved(ClrParametricSolid** _Arg)
	{
		ClrParametricSolid** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, k.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void PushString(std.Record24E* self, std.dq* _Val)
	{
		clu(self, ForwardString(_Val));
	}

	internal unsafe static void PushDouble(std.Record24C* self, double* _Val)
	{
		clx(self, ForwardDouble(_Val));
	}

	internal unsafe static ClrHatchPattern* GetHatchPatternPtr(std.Record8G* self)
	{
		ClrHatchPattern* result = (ClrHatchPattern*)(*(long*)self);
		return result;
	}

	internal unsafe static int* GetIntAt(std.Record24D* self, ulong _Pos)
	{
		std.ie* ptr = (std.ie*)self;
		int* result = (int*)(*(long*)ptr + (long)(_Pos * 4));
		return result;
	}

	internal unsafe static void PushInt(std.Record24D* self, int* _Val)
	{
		cmd(self, ForwardInt(_Val));
	}

	internal unsafe static std.Record24D* GetIntVectorAt(std.Record24H* self, ulong _Pos)
	{
		std.ic* ptr = (std.ic*)self;
		std.Record24D* result = (std.Record24D*)(*(long*)ptr + (long)(_Pos * 24));
		return result;
	}

	internal unsafe static ClrVector3D* GetVector3DAtAlt(std.Record24A* self, ulong _Pos)
	{
		std.fz* ptr = (std.fz*)self;
		ClrVector3D* result = (ClrVector3D*)(*(long*)ptr + (long)(_Pos * 24));
		return result;
	}

	internal unsafe static void PushVector3DValue(std.Record24A* self, ClrVector3D* _Val)
	{
		cmh(self, ForwardVector3DValue(_Val));
	}

	internal unsafe static void DestroyVector3DVector(std.Record24A* self)
	{
		cnj(self);
	}

	internal unsafe static std.Record24A* GetVector3DVectorAt(std.Record24G* self, ulong _Pos)
	{
		std.ib* ptr = (std.ib*)self;
		std.Record24A* result = (std.Record24A*)(*(long*)ptr + (long)(_Pos * 24));
		return result;
	}

	internal unsafe static void DestroyVector3DVectors(std.Record24G* self)
	{
		cnm(self);
	}

	internal unsafe static ParametricSubEnt ReadParametricSubEnt(msclr.hg* self)
	{
		ParametricSubEnt parametricSubEnt = ReadParametricSubEntity((hm*)self);
		return parametricSubEnt;
	}

	internal unsafe static msclr.hg* AssignParametricSubEnt(msclr.hg* self, msclr.hg* _right)
	{
		msclr.hg* result = ResetParametricSubEnt(self, _right);
		return result;
	}

	internal unsafe static msclr.hg* AssignParametricSubEnt(msclr.hg* self, ParametricSubEnt _right)
	{
		msclr.hg* result = ResetParametricSubEnt(self, _right);
		return result;
	}

	internal unsafe static msclr.hg* InitParametricSubEntRoot(msclr.hg* self, ParametricSubEnt _ptr)
	{
		StoreParametricSubEnt((hm*)self, _ptr);
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCoordinateGridEmpty(msclr.hh* self)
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

	internal unsafe static ManagedCoordinateGrid ReadManagedCoordinateGrid(msclr.hh* self)
	{
		ManagedCoordinateGrid managedCoordinateGrid = ReadCoordinateGridHandle((hn*)self);
		return managedCoordinateGrid;
	}

	internal unsafe static msclr.hh* AssignCoordinateGrid(msclr.hh* self, ManagedCoordinateGrid _right)
	{
		msclr.hh* result = ResetCoordinateGrid(self, _right);
		return result;
	}

	internal unsafe static msclr.hh* InitCoordinateGridRoot(msclr.hh* self, ManagedCoordinateGrid _ptr)
	{
		StoreCoordinateGrid((hn*)self, _ptr);
		return self;
	}

	internal unsafe static ManagedParametricSolid ReadManagedParametricSolid(msclr.hi* self)
	{
		ManagedParametricSolid managedParametricSolid = ReadParametricSolidHandle((ho*)self);
		return managedParametricSolid;
	}

	internal unsafe static ManagedParametricSolid DerefParametricSolid(msclr.hi* self)
	{
		ManagedParametricSolid managedParametricSolid = ReadParametricSolidHandle((ho*)self);
		return managedParametricSolid;
	}

	internal unsafe static msclr.hi* AssignParametricSolid(msclr.hi* self, ManagedParametricSolid _right)
	{
		msclr.hi* result = ResetParametricSolid(self, _right);
		return result;
	}

	internal unsafe static msclr.hi* InitParametricSolidRoot(msclr.hi* self, ManagedParametricSolid _ptr)
	{
		StoreParametricSolid((ho*)self, _ptr);
		return self;
	}

	internal unsafe static char* GetStringChars(std.dq* self)
	{
		char* result = GetStringData((std.dz*)self);
		return result;
	}

	internal unsafe static void DestroyVector3DVectorPtr(std.hj* self)
	{
		if (*(long*)self != 0L)
		{
			cnj((std.Record24A*)(*(long*)self));
		}
	}

	internal unsafe static std.hk* GetStringVectorAllocator(std.Record24E* self)
	{
		std.hk* result = GetStringVectorAllocatorFromPair((std.hp*)self);
		return result;
	}

	internal unsafe static void DestroyStringRange(std.Record24E* self, std.dq* first, std.dq* last)
	{
	}

	internal unsafe static void DestroyDoubleRangeNoop(std.Record24C* self, double* first, double* last)
	{
	}

	internal unsafe static std.hl* GetIntAllocator(std.Record24D* self)
	{
		std.hl* result = GetIntAllocatorFromPair((std.hq*)self);
		return result;
	}

	internal unsafe static void DestroyIntRange(std.Record24D* self, int* first, int* last)
	{
	}

	internal unsafe static std.ft* SelectVector3DAllocator(std.ft* self, std.ft* _Al)
	{
		std.ft* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ParametricSubEnt ReadParametricSubEntity(hm* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ParametricSubEnt result = (ParametricSubEnt)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeParametricSubEntHandle(hm* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static hm* StoreParametricSubEnt(hm* self, ParametricSubEnt target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasParametricSubEnt(msclr.hg* self)
	{
		int result;
		if ((object)ReadParametricSubEntity((hm*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.hg* ResetParametricSubEnt(msclr.hg* self, msclr.hg* _right)
	{
		ReplaceParametricSubEnt(self, ReleaseParametricSubEnt(_right));
		msclr.hg* result = self;
		return result;
	}

	internal unsafe static msclr.hg* ResetParametricSubEnt(msclr.hg* self, ParametricSubEnt _right)
	{
		ReplaceParametricSubEnt(self, _right);
		msclr.hg* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedCoordinateGrid ReadCoordinateGridHandle(hn* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedCoordinateGrid result = (ManagedCoordinateGrid)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeCoordinateGridHandle(hn* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static hn* StoreCoordinateGrid(hn* self, ManagedCoordinateGrid target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasCoordinateGrid(msclr.hh* self)
	{
		int result;
		if ((object)ReadCoordinateGridHandle((hn*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.hh* ResetCoordinateGrid(msclr.hh* self, ManagedCoordinateGrid _right)
	{
		ReplaceCoordinateGrid(self, _right);
		msclr.hh* result = self;
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedParametricSolid ReadParametricSolidHandle(ho* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedParametricSolid result = (ManagedParametricSolid)handle.Target;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeParametricSolidHandle(ho* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static ho* StoreParametricSolid(ho* self, ManagedParametricSolid target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasParametricSolid(msclr.hi* self)
	{
		int result;
		if ((object)ReadParametricSolidHandle((ho*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.hi* ResetParametricSolid(msclr.hi* self, ManagedParametricSolid _right)
	{
		ReplaceParametricSolid(self, _right);
		msclr.hi* result = self;
		return result;
	}

	internal unsafe static std.hk* GetStringVectorAllocatorFromPair(std.hp* self)
	{
		std.hk* result = (std.hk*)self;
		return result;
	}

	internal unsafe static std.hl* GetIntAllocatorFromPair(std.hq* self)
	{
		std.hl* result = (std.hl*)self;
		return result;
	}

	internal unsafe static std.hr* GetVector3DVectorAllocator(std.Record24G* self)
	{
		std.hr* result = GetVector3DVectorAllocatorFromPair((std.hs*)self);
		return result;
	}

	internal unsafe static void DestroyVector3DVectorRange(std.Record24G* self, std.Record24A* _First, std.Record24A* _Last)
	{
		cph(_First, _Last, GetVector3DVectorAllocator(self));
	}

	internal unsafe static void DeallocateVector3DVectors(std.hr* self, std.Record24A* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 24);
	}

	internal unsafe static ParametricSubEnt ReleaseParametricSubEnt(msclr.hg* self)
	{
		ParametricSubEnt parametricSubEnt = ReadParametricSubEntity((hm*)self);
		SetParametricSubEntTarget((hm*)self, null);
		ParametricSubEnt result = parametricSubEnt;
		return result;
	}

	internal unsafe static void ReplaceParametricSubEnt(msclr.hg* self, ParametricSubEnt _new_ptr)
	{
		if ((object)ReadParametricSubEntity((hm*)self) != _new_ptr)
		{
			if (HasParametricSubEnt(self))
			{
				if (ReadParametricSubEntity((hm*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetParametricSubEntTarget((hm*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplaceCoordinateGrid(msclr.hh* self, ManagedCoordinateGrid _new_ptr)
	{
		if ((object)ReadCoordinateGridHandle((hn*)self) != _new_ptr)
		{
			if (HasCoordinateGrid(self))
			{
				if (ReadCoordinateGridHandle((hn*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetCoordinateGridTarget((hn*)self, _new_ptr);
		}
	}

	internal unsafe static void ReplaceParametricSolid(msclr.hi* self, ManagedParametricSolid _new_ptr)
	{
		if ((object)ReadParametricSolidHandle((ho*)self) != _new_ptr)
		{
			if (HasParametricSolid(self))
			{
				if (ReadParametricSolidHandle((ho*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetParametricSolidTarget((ho*)self, _new_ptr);
		}
	}

	internal unsafe static std.hr* GetVector3DVectorAllocatorFromPair(std.hs* self)
	{
		std.hr* result = (std.hr*)self;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static hm* SetParametricSubEntTarget(hm* self, ParametricSubEnt target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		hm* result = self;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static hn* SetCoordinateGridTarget(hn* self, ManagedCoordinateGrid target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		hn* result = self;
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ho* SetParametricSolidTarget(ho* self, ManagedParametricSolid target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		ho* result = self;
		return result;
	}

	internal unsafe static std.dq* ForwardString(std.dq* _Arg)
	{
		std.dq* result = _Arg;
		return result;
	}

	internal unsafe static std.dq* ForwardStringCopy(std.dq* _Arg)
	{
		std.dq* result = _Arg;
		return result;
	}

	internal unsafe static std.dq* PassString(std.dq* _Ptr)
	{
		std.dq* result = _Ptr;
		return result;
	}

	internal unsafe static void ConstructString(std.hk* allocator, std.dq* _Ptr, std.dq* source)
	{
		dnp((std.dq*)@new(32uL, VoidifyString(_Ptr)), ForwardStringCopy(source));
	}

	internal unsafe static double* ForwardDouble(double* _Arg)
	{
		double* result = _Arg;
		return result;
	}

	internal unsafe static double* ForwardDoubleCopy(double* _Arg)
	{
		double* result = _Arg;
		return result;
	}

	internal unsafe static double* PassDouble(double* _Ptr)
	{
		double* result = _Ptr;
		return result;
	}

	internal unsafe static void ConstructDouble(std.gq* allocator, double* _Ptr, double* source)
	{
		*(double*)@new(8uL, VoidifyDouble(_Ptr)) = *ForwardDoubleCopy(source);
	}

	internal unsafe static int* ForwardInt(int* _Arg)
	{
		int* result = _Arg;
		return result;
	}

	internal unsafe static int* ForwardIntCopy(int* _Arg)
	{
		int* result = _Arg;
		return result;
	}

	internal unsafe static int* PassInt(int* _Ptr)
	{
		int* result = _Ptr;
		return result;
	}

	internal unsafe static void ConstructInt(std.hl* allocator, int* _Ptr, int* source)
	{
		*(int*)@new(4uL, VoidifyInt(_Ptr)) = *ForwardIntCopy(source);
	}

	internal unsafe static std.fw* InitVector3DPair(std.fw* self, std._One_then_variadic_args_t tag, std.ft* _Val1)
	{
		ForwardVector3DAllocator(_Val1);
		cqj((std.fz*)self);
		return self;
	}

	internal unsafe static ClrVector3D* MoveVector3DRange(std.Record24A* self, ClrVector3D* _First, ClrVector3D* _Last, ClrVector3D* _Dest)
	{
		ClrVector3D* result = byu(_First, _Last, _Dest, GetVector3DAllocator(self));
		return result;
	}

	internal unsafe static ulong CalculateStringVectorGrowth(std.Record24E* self, ulong _Newsize)
	{
		ulong result;
		ulong num = cql(self);
		ulong num2 = cpo(self);
		if (num > num2 - num / 2)
		{
			result = num2;
		}
		else
		{
			ulong num3 = num + num / 2;
			if (num3 < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = num3;
			}
		}
		return result;
	}

	internal unsafe static void DestroyStringElements(std.Record24E* self, std.dq* _First, std.dq* _Last)
	{
		crb(_First, _Last, GetStringVectorAllocator(self));
	}

	internal unsafe static std.dq* MoveStringElements(std.Record24E* self, std.dq* _First, std.dq* _Last, std.dq* _Dest)
	{
		std.dq* result = crc(_First, _Last, _Dest, GetStringVectorAllocator(self));
		return result;
	}

	internal unsafe static std.dq* AllocateStrings(std.hk* self, ulong _Count)
	{
		std.dq* result = (std.dq*)AllocateAligned(GetStringByteCount(_Count));
		return result;
	}

	internal unsafe static void DeallocateStrings(std.hk* self, std.dq* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 32);
	}

	internal unsafe static ulong CalculateDoubleVectorGrowth(std.Record24C* self, ulong _Newsize)
	{
		ulong result;
		ulong num = cqo(self);
		ulong num2 = cpw(self);
		if (num > num2 - num / 2)
		{
			result = num2;
		}
		else
		{
			ulong num3 = num + num / 2;
			if (num3 < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = num3;
			}
		}
		return result;
	}

	internal unsafe static double* MoveDoubles(std.Record24C* self, double* _First, double* _Last, double* _Dest)
	{
		double* result = crf(_First, _Last, _Dest, GetDoubleAllocator(self));
		return result;
	}

	internal unsafe static double* AllocateDoubles(std.gq* self, ulong _Count)
	{
		double* result = (double*)AllocateAligned(GetDoubleByteCount(_Count));
		return result;
	}

	internal unsafe static std.fd* GetEntityParamsDeleterFromPtr(std.Record8E* self)
	{
		std.fd* result = GetEntityParamsDeleter((std.fc*)self);
		return result;
	}

	internal unsafe static ulong CalculateIntVectorGrowth(std.Record24D* self, ulong _Newsize)
	{
		ulong result;
		ulong num = cqr(self);
		ulong num2 = cqg(self);
		if (num > num2 - num / 2)
		{
			result = num2;
		}
		else
		{
			ulong num3 = num + num / 2;
			if (num3 < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = num3;
			}
		}
		return result;
	}

	internal unsafe static void DestroyIntElements(std.Record24D* self, int* _First, int* _Last)
	{
		DestroyInts(_First, _Last, GetIntAllocator(self));
	}

	internal unsafe static int* MoveInts(std.Record24D* self, int* _First, int* _Last, int* _Dest)
	{
		int* result = crk(_First, _Last, _Dest, GetIntAllocator(self));
		return result;
	}

	internal unsafe static int* AllocateInts(std.hl* self, ulong _Count)
	{
		int* result = (int*)AllocateAligned(GetIntByteCount(_Count));
		return result;
	}

	internal unsafe static void DeallocateInts(std.hl* self, int* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 4);
	}

	internal unsafe static std.hk* GetStringVectorAllocatorAlt(std.Record24E* self)
	{
		std.hk* result = GetStringVectorAllocatorFromPairAlt((std.hp*)self);
		return result;
	}

	internal unsafe static void MoveStringTail(std.Record24E* self, std.dq* _First, std.dq* _Last, std.dq* _Dest, std.hb tag)
	{
		crc(_First, _Last, _Dest, GetStringVectorAllocator(self));
	}

	internal unsafe static ulong GetStringVectorMaxSize(std.hk* allocator)
	{
		ulong result = 576460752303423487uL;
		return result;
	}

	internal unsafe static std.gq* GetDoubleAllocatorAlt(std.Record24C* self)
	{
		std.gq* result = GetDoubleAllocatorFromPairAlt((std.gr*)self);
		return result;
	}

	internal unsafe static void MoveDoubleTail(std.Record24C* self, double* _First, double* _Last, double* _Dest, std.hb tag)
	{
		crf(_First, _Last, _Dest, GetDoubleAllocator(self));
	}

	internal unsafe static ulong GetDoubleMaxSize(std.gq* allocator)
	{
		ulong result = 2305843009213693951uL;
		return result;
	}

	internal unsafe static std.hl* GetIntAllocatorAlt(std.Record24D* self)
	{
		std.hl* result = GetIntAllocatorFromPairAlt((std.hq*)self);
		return result;
	}

	internal unsafe static void MoveIntTail(std.Record24D* self, int* _First, int* _Last, int* _Dest, std.hb tag)
	{
		crk(_First, _Last, _Dest, GetIntAllocator(self));
	}

	internal unsafe static ulong GetIntMaxSize(std.hl* allocator)
	{
		ulong result = 4611686018427387903uL;
		return result;
	}

	internal unsafe static std.hk* GetStringVectorAllocatorFromPairAlt(std.hp* self)
	{
		std.hk* result = (std.hk*)self;
		return result;
	}

	internal unsafe static std.gq* GetDoubleAllocatorFromPairAlt(std.gr* self)
	{
		std.gq* result = (std.gq*)self;
		return result;
	}

	internal unsafe static std.hl* GetIntAllocatorFromPairAlt(std.hq* self)
	{
		std.hl* result = (std.hl*)self;
		return result;
	}

	internal unsafe static std.fd* ForwardEntityParamsDeleter(std.fd* _Arg)
	{
		std.fd* result = _Arg;
		return result;
	}

	internal unsafe static std.fc* InitEntityParamsPairWithDeleter(std.fc* self, std._One_then_variadic_args_t tag, std.fd* _Val1, ClrEntityParams** ptr)
	{
		ForwardEntityParamsDeleter(_Val1);
		*(long*)self = *(long*)ForwardEntityParamsMoved(ptr);
		return self;
	}

	internal unsafe static void* VoidifyString(std.dq* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal unsafe static void* VoidifyDouble(double* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal unsafe static void* VoidifyInt(int* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal unsafe static std.ft* ForwardVector3DAllocator(std.ft* _Arg)
	{
		std.ft* result = _Arg;
		return result;
	}

	internal unsafe static std.Record24A* PassVector3DVector(std.Record24A* _Ptr)
	{
		std.Record24A* result = _Ptr;
		return result;
	}

	internal unsafe static void DestroyVector3DVectorAt(std.hr* allocator, std.Record24A* _Ptr)
	{
		DeleteVector3DVector(_Ptr, 0u);
	}

	internal unsafe static std.dq* ReadStringPtr(std.dq** _It)
	{
		std.dq* result = (std.dq*)(*(long*)_It);
		return result;
	}

	internal static ulong GetStringByteCount(ulong _Count)
	{
		if (_Count > 576460752303423487)
		{
			bud();
		}
		return _Count * 32;
	}

	internal unsafe static double* ReadDoublePtr(double** _It)
	{
		double* result = (double*)(*(long*)_It);
		return result;
	}

	internal static ulong GetDoubleByteCount(ulong _Count)
	{
		if (_Count > 2305843009213693951)
		{
			bud();
		}
		return _Count * 8;
	}

	internal unsafe static ClrEntityParams* ExchangeEntityParams(ClrEntityParams** _Val, void** _New_val)
	{
		ClrEntityParams* old = (ClrEntityParams*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrEntityParams* result = old;
		return result;
	}

	internal unsafe static void DestroyInts(int* _First, int* _Last, std.hl* _Al)
	{
	}

	internal unsafe static int* ReadIntPtr(int** _It)
	{
		int* result = (int*)(*(long*)_It);
		return result;
	}

	internal static ulong GetIntByteCount(ulong _Count)
	{
		if (_Count > 4611686018427387903)
		{
			bud();
		}
		return _Count * 4;
	}

	internal unsafe static void* DeleteVector3DVector(std.Record24A* self, uint flags)
	{
		DestroyVector3DVector(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 24uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static ClrEntityParams** ForwardEntityParamsMoved(ClrEntityParams** _Arg)
	{
		ClrEntityParams** result = _Arg;
		return result;
	}

	internal unsafe static void DestroyStringAt(std.hk* allocator, std.dq* _Ptr)
	{
		DeleteString(_Ptr, 0u);
	}

	internal unsafe static double* ReadDoubleValuePtr(double** _Val)
	{
		double* result = (double*)(*(long*)_Val);
		return result;
	}

	internal unsafe static int* ReadIntValuePtr(int** _Val)
	{
		int* result = (int*)(*(long*)_Val);
		return result;
	}

	internal unsafe static void* DeleteString(std.dq* self, uint flags)
	{
		bvw(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 32uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, o.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ClrPlacementsArray* CopyPlacementsArray(ClrPlacementsArray* self, ClrPlacementsArray* other)
	{
		ClrPlacementsArray* result = self;
		return result;
	}

	internal unsafe static void* DeletePlacementsArray(ClrPlacementsArray* self, uint flags)
	{
		csl(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void DestroyPlacementsArrayPtr(std.Record8J* self)
	{
		if (*(long*)self != 0L)
		{
			csp(GetPlacementsArrayDeleter((std.ih*)self), (ClrPlacementsArray*)(*(long*)self));
		}
	}

	internal unsafe static std.ii* GetPlacementsArrayDeleter(std.ih* self)
	{
		std.ii* result = (std.ii*)self;
		return result;
	}

	internal unsafe static std.ii* GetPlacementsArrayPtrDeleter(std.Record8J* self)
	{
		std.ii* result = GetPlacementsArrayDeleter((std.ih*)self);
		return result;
	}

	internal unsafe static std.ih* InitPlacementsArrayPair(std.ih* self, std._Zero_then_variadic_args_t tag, ClrPlacementsArray** ptr)
	{
		*(long*)self = *(long*)ForwardPlacementsArray(ptr);
		return self;
	}

	internal unsafe static std.ii* ForwardPlacementsArrayDeleter(std.ii* _Arg)
	{
		std.ii* result = _Arg;
		return result;
	}

	internal unsafe static std.ih* InitPlacementsArrayPairWithDeleter(std.ih* self, std._One_then_variadic_args_t tag, std.ii* _Val1, ClrPlacementsArray** ptr)
	{
		ForwardPlacementsArrayDeleter(_Val1);
		*(long*)self = *(long*)ForwardPlacementsArrayMoved(ptr);
		return self;
	}

	internal unsafe static ClrPlacementsArray* ExchangePlacementsArray(ClrPlacementsArray** _Val, void** _New_val)
	{
		ClrPlacementsArray* old = (ClrPlacementsArray*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrPlacementsArray* result = old;
		return result;
	}

	internal unsafe static ClrPlacementsArray** ForwardPlacementsArray(ClrPlacementsArray** _Arg)
	{
		ClrPlacementsArray** result = _Arg;
		return result;
	}

	internal unsafe static ClrPlacementsArray** ForwardPlacementsArrayMoved(ClrPlacementsArray** _Arg)
	{
		ClrPlacementsArray** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ap.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static ManagedPlacementsArray GetPlacementsArray(msclr.ij* self)
	{
		ManagedPlacementsArray managedPlacementsArray = ReadManagedPlacementsArray((ik*)self);
		return managedPlacementsArray;
	}

	internal unsafe static ManagedPlacementsArray DerefPlacementsArray(msclr.ij* self)
	{
		ManagedPlacementsArray managedPlacementsArray = ReadManagedPlacementsArray((ik*)self);
		return managedPlacementsArray;
	}

	internal unsafe static msclr.ij* AssignPlacementsArray(msclr.ij* self, ManagedPlacementsArray _right)
	{
		msclr.ij* result = ResetPlacementsArray(self, _right);
		return result;
	}

	internal unsafe static msclr.ij* InitPlacementsArrayRoot(msclr.ij* self, ManagedPlacementsArray _ptr)
	{
		StorePlacementsArray((ik*)self, _ptr);
		return self;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedPlacementsArray ReadManagedPlacementsArray(ik* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		ManagedPlacementsArray result = (ManagedPlacementsArray)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreePlacementsArrayHandle(ik* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static ik* StorePlacementsArray(ik* self, ManagedPlacementsArray target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPlacementsArray(msclr.ij* self)
	{
		int result;
		if ((object)ReadManagedPlacementsArray((ik*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static msclr.ij* ResetPlacementsArray(msclr.ij* self, ManagedPlacementsArray _right)
	{
		ReplacePlacementsArray(self, _right);
		msclr.ij* result = self;
		return result;
	}

	internal unsafe static void ReplacePlacementsArray(msclr.ij* self, ManagedPlacementsArray _new_ptr)
	{
		if ((object)ReadManagedPlacementsArray((ik*)self) != _new_ptr)
		{
			if (HasPlacementsArray(self))
			{
				if (ReadManagedPlacementsArray((ik*)self) is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			SetPlacementsArrayTarget((ik*)self, _new_ptr);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ik* SetPlacementsArrayTarget(ik* self, ManagedPlacementsArray target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		ik* result = self;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, q.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static void DestroyVector3DValue(ClrVector3D* self)
	{
	}

	internal unsafe static IfcManagedExporterWrapper* CreateIfcExporterWrapper(IfcManagedExporterWrapper* self)
	{
		InitIfcExporterRoot((msclr.cv*)self, new IfcManagedExporter());
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcExporterWrapper(IfcClrExporter* self)
	{
		int result;
		if (GetExporterWrapper((std.Record8K*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static void CreateReinforcingBarElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record8D* segments, double diameter, double crossSectionArea, double barLength)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateReinforcingBar(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), buu((ClrCurveSegmentArrayImpl*)ReadCurveSegmentArray(segments)), diameter, crossSectionArea, barLength);
	}

	internal unsafe static void CreateCoordinateGridElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record24C* axisXValues, std.Record24C* axisYValues, std.Record24C* axisZValues, std.Record24I* vXTag, std.Record24I* vYTag, double length, double depth)
	{
		List<double> xValues = new List<double>();
		List<double> yValues = new List<double>();
		List<double> zValues = new List<double>();
		for (int i = 0; (ulong)i < cfn(axisXValues); i++)
		{
			xValues.Add(*GetDoubleAt(axisXValues, (ulong)i));
		}
		for (int i = 0; (ulong)i < cfn(axisYValues); i++)
		{
			yValues.Add(*GetDoubleAt(axisYValues, (ulong)i));
		}
		for (int i = 0; (ulong)i < cfn(axisZValues); i++)
		{
			zValues.Add(*GetDoubleAt(axisZValues, (ulong)i));
		}
		List<string> xTags = new List<string>();
		List<string> yTags = new List<string>();
		for (int i = 0; (ulong)i < cvi(vXTag); i++)
		{
			xTags.Add(new string(*GetCharPtrAt(vXTag, (ulong)i)));
		}
		for (int i = 0; (ulong)i < cvi(vYTag); i++)
		{
			yTags.Add(new string(*GetCharPtrAt(vYTag, (ulong)i)));
		}
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateCoordinateGrid(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), xValues, yValues, zValues, length, depth, xTags, yTags);
	}

	internal unsafe static void CreateBuildingElement2(IfcClrExporter* self, std.Record8E* entityParams, std.Record8F* facesSetArray, long idLinkSurface, int openingLabel)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateBuildingElement(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), cdw((ClrFacesSetArrayImpl*)GetFacesSetArrayPtr(facesSetArray)), idLinkSurface, openingLabel);
	}

	internal unsafe static void copyCurveGroups(std.Record24F* curveGroups, List<ManagedCurveGroup> managedCurveGroups)
	{
		for (ulong num = 0uL; num < cve(curveGroups); num++)
		{
			managedCurveGroups.Add(btb((ClrCurveGroupImpl*)GetCurveGroupPtr(GetCurveGroupAt(curveGroups, num))));
		}
	}

	internal unsafe static void CreateMetalProfileElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record24F* curveGroups, double extrDepth, std.Record8J* placementsArray)
	{
		List<ManagedCurveGroup> list = new List<ManagedCurveGroup>();
		copyCurveGroups(curveGroups, list);
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateMetalProfile(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), list, extrDepth, ctd((ClrPlacementsArrayImpl*)GetPlacementsArrayPtr(placementsArray)));
	}

	internal unsafe static void CreateContinuousConcreteElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record24F* curveGroups, double extrDepth)
	{
		List<ManagedCurveGroup> list = new List<ManagedCurveGroup>();
		copyCurveGroups(curveGroups, list);
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateContinuousConcrete(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), list, extrDepth);
	}

	internal unsafe static void CreateIronPlateElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record8D* segments, double thickness, [MarshalAs(UnmanagedType.U1)] bool isNegatedExtrudeDir)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateIronPlate(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), buu((ClrCurveSegmentArrayImpl*)ReadCurveSegmentArray(segments)), thickness, isNegatedExtrudeDir);
	}

	internal unsafe static void CreateBoltJointElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record8A* clrBoltJointParams)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateBoltJoint(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), bpt((ClrBoltJointParamsImpl*)GetBoltJointParamsPtr(clrBoltJointParams)));
	}

	internal unsafe static int CreateOpeningElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record8I* clrParametricSolid, [MarshalAs(UnmanagedType.U1)] bool recess)
	{
		int result = ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateOpening(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), cjm((ClrParametricSolidImpl*)GetParametricSolidPtr(clrParametricSolid)), recess);
		return result;
	}

	internal unsafe static void CreateArcWallElement(IfcClrExporter* self, std.Record8E* entityParams, double inRadius, double exRadius, double angle, double height, long id)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateArcWall(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), inRadius, exRadius, angle, height, id);
	}

	internal unsafe static void CreateParametricSolidElement(IfcClrExporter* self, std.Record8E* entityParams, std.Record8I* clrParametricSolid)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateParametricSolid(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)), cjm((ClrParametricSolidImpl*)GetParametricSolidPtr(clrParametricSolid)));
	}

	internal unsafe static void CreateElementAssemblyElement(IfcClrExporter* self, std.Record8E* entityParams)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateElementAssembly(cbo((ClrEntityParamsImpl*)GetEntityParamsPtr(entityParams)));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ExistsAssembly(IfcClrExporter* self, long id)
	{
		bool result = ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).IsAssemblyExists(id);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ExistsWireNode(IfcClrExporter* self, long id)
	{
		bool result = ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).IsWireNodeExist(id);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CreateNamedModel(IfcClrExporter* self, char* siteName)
	{
		bool result = ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateModel(new string(siteName));
		return result;
	}

	internal unsafe static void SaveModelFile(IfcClrExporter* self, char* name, [MarshalAs(UnmanagedType.U1)] bool removeEmptySpatialElements)
	{
		string file = new string(name);
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).SaveFile(file, removeEmptySpatialElements);
	}

	internal unsafe static void CreateDefaultBuilding(IfcClrExporter* self)
	{
		ReadIfcManagedExporter((msclr.cv*)GetExporterWrapperRef((std.Record8K*)self)).CreateDefBuilding();
	}

	internal static void initManagedExporterResolver()
	{
		if (!bcf)
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
			bcf = true;
		}
	}

	internal static void doneManagedExporterResolver()
	{
		if (!bcf)
		{
			return;
		}
		AppDomain currentDomain = AppDomain.CurrentDomain;
		currentDomain.AssemblyResolve -= new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
		bcf = false;
	}

	internal unsafe static void DestroyBuildingPtr(std.Record8B* self)
	{
		if (*(long*)self != 0L)
		{
			cvp(GetBuildingDeleter((std.iu*)self), (ClrBuilding*)(*(long*)self));
		}
	}

	internal unsafe static void DestroyHeaderAttributesPtr(std.Record8H* self)
	{
		if (*(long*)self != 0L)
		{
			cvr(GetHeaderAttributesDeleter((std.iw*)self), (ClrHeaderAttributes*)(*(long*)self));
		}
	}

	internal unsafe static ClrParametricSolid* GetParametricSolidPtr(std.Record8I* self)
	{
		ClrParametricSolid* result = (ClrParametricSolid*)(*(long*)self);
		return result;
	}

	internal unsafe static ClrBoltJointParams* GetBoltJointParamsPtr(std.Record8A* self)
	{
		ClrBoltJointParams* result = (ClrBoltJointParams*)(*(long*)self);
		return result;
	}

	internal unsafe static void DestroyBoltJointParamsPtr(std.Record8A* self)
	{
		if (*(long*)self != 0L)
		{
			cvt(GetBoltJointParamsDeleter((std.iy*)self), (ClrBoltJointParams*)(*(long*)self));
		}
	}

	internal unsafe static ClrPlacementsArray* GetPlacementsArrayPtr(std.Record8J* self)
	{
		ClrPlacementsArray* result = (ClrPlacementsArray*)(*(long*)self);
		return result;
	}

	internal unsafe static ClrCurveGroup* GetCurveGroupPtr(std.Record8C* self)
	{
		ClrCurveGroup* result = (ClrCurveGroup*)(*(long*)self);
		return result;
	}

	internal unsafe static std.Record8C* GetCurveGroupAt(std.Record24F* self, ulong _Pos)
	{
		std.jf* ptr = (std.jf*)self;
		std.Record8C* result = (std.Record8C*)(*(long*)ptr + (long)(_Pos * 8));
		return result;
	}

	internal unsafe static ClrFacesSetArray* GetFacesSetArrayPtr(std.Record8F* self)
	{
		ClrFacesSetArray* result = (ClrFacesSetArray*)(*(long*)self);
		return result;
	}

	internal unsafe static void DestroyFacesSetArrayPtr(std.Record8F* self)
	{
		if (*(long*)self != 0L)
		{
			cvv(GetFacesSetArrayDeleter((std.ja*)self), (ClrFacesSetArray*)(*(long*)self));
		}
	}

	internal unsafe static char** GetCharPtrAt(std.Record24I* self, ulong _Pos)
	{
		std.je* ptr = (std.je*)self;
		char** result = (char**)(*(long*)ptr + (long)(_Pos * 8));
		return result;
	}

	internal unsafe static IfcManagedExporter DerefIfcExporter(msclr.cv* self)
	{
		IfcManagedExporter ifcManagedExporter = ReadIfcExporterHandle((cx*)self);
		return ifcManagedExporter;
	}

	internal unsafe static IfcManagedExporterWrapper* GetExporterWrapper(std.Record8K* self)
	{
		IfcManagedExporterWrapper* result = (IfcManagedExporterWrapper*)(*(long*)self);
		return result;
	}

	internal unsafe static IfcManagedExporterWrapper* GetExporterWrapperRef(std.Record8K* self)
	{
		IfcManagedExporterWrapper* result = (IfcManagedExporterWrapper*)(*(long*)self);
		return result;
	}

	internal unsafe static void DestroyExporterWrapperPtr(std.Record8K* self)
	{
		if (*(long*)self != 0L)
		{
			DeleteExporterWrapperIfAny(GetExporterWrapperDeleter((std.jc*)self), (IfcManagedExporterWrapper*)(*(long*)self));
		}
	}

	internal unsafe static std.iv* GetBuildingDeleter(std.iu* self)
	{
		std.iv* result = (std.iv*)self;
		return result;
	}

	internal unsafe static std.ix* GetHeaderAttributesDeleter(std.iw* self)
	{
		std.ix* result = (std.ix*)self;
		return result;
	}

	internal unsafe static std.iz* GetBoltJointParamsDeleter(std.iy* self)
	{
		std.iz* result = (std.iz*)self;
		return result;
	}

	internal unsafe static std.jb* GetFacesSetArrayDeleter(std.ja* self)
	{
		std.jb* result = (std.jb*)self;
		return result;
	}

	internal unsafe static std.jd* GetExporterWrapperDeleter(std.jc* self)
	{
		std.jd* result = (std.jd*)self;
		return result;
	}

	internal unsafe static void DeleteExporterWrapperIfAny(std.jd* self, IfcManagedExporterWrapper* _Ptr)
	{
		if (_Ptr != null)
		{
			DeleteExporterWrapper(_Ptr, 1u);
		}
	}

	internal unsafe static void* DeleteExporterWrapper(IfcManagedExporterWrapper* self, uint flags)
	{
		DestroyExporterWrapper(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void DestroyExporterWrapper(IfcManagedExporterWrapper* self)
	{
		bpz((msclr.cv*)self);
	}

	internal unsafe static std.Record8K* InitExporterWrapperPtr(std.Record8K* self)
	{
		std._Zero_then_variadic_args_t tag = default(std._Zero_then_variadic_args_t);
		ClearExporterWrapperPair((std.jc*)self, tag);
		return self;
	}

	internal unsafe static std.Record8K* MoveAssignExporterWrapperPtr(std.Record8K* self, std.Record8K* _Right)
	{
		if ((nint)self != (nint)AddressOfExporterWrapperPtr(_Right))
		{
			cvk(self, cwp(_Right));
			ForwardExporterWrapperDeleter(GetExporterWrapperDeleter((std.jc*)_Right));
			GetExporterWrapperDeleter((std.jc*)self);
		}
		std.Record8K* result = self;
		return result;
	}

	internal unsafe static IfcManagedExporterWrapper* ExchangeExporterWrapper(IfcManagedExporterWrapper** _Val, IfcManagedExporterWrapper** _New_val)
	{
		IfcManagedExporterWrapper* old = (IfcManagedExporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		IfcManagedExporterWrapper* result = old;
		return result;
	}

	internal unsafe static std.iv* GetBuildingPtrDeleter(std.Record8B* self)
	{
		std.iv* result = GetBuildingDeleter((std.iu*)self);
		return result;
	}

	internal unsafe static std.ix* GetHeaderAttributesPtrDeleter(std.Record8H* self)
	{
		std.ix* result = GetHeaderAttributesDeleter((std.iw*)self);
		return result;
	}

	internal unsafe static std.iz* GetBoltJointParamsPtrDeleter(std.Record8A* self)
	{
		std.iz* result = GetBoltJointParamsDeleter((std.iy*)self);
		return result;
	}

	internal unsafe static std.jb* GetFacesSetArrayPtrDeleter(std.Record8F* self)
	{
		std.jb* result = GetFacesSetArrayDeleter((std.ja*)self);
		return result;
	}

	internal unsafe static std.jc* ClearExporterWrapperPair(std.jc* self, std._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static std.jc* InitExporterWrapperPair(std.jc* self, std._Zero_then_variadic_args_t tag, IfcManagedExporterWrapper** ptr)
	{
		*(long*)self = *(long*)ForwardExporterWrapper(ptr);
		return self;
	}

	internal unsafe static std.Record8K* AddressOfExporterWrapperPtr(std.Record8K* _Val)
	{
		std.Record8K* result = _Val;
		return result;
	}

	internal unsafe static std.jd* ForwardExporterWrapperDeleter(std.jd* _Arg)
	{
		std.jd* result = _Arg;
		return result;
	}

	internal unsafe static std.iw* InitHeaderAttributesPair(std.iw* self, std._Zero_then_variadic_args_t tag, ClrHeaderAttributes** ptr)
	{
		*(long*)self = *(long*)ForwardHeaderAttributes(ptr);
		return self;
	}

	internal unsafe static std.ix* ForwardHeaderAttributesDeleter(std.ix* _Arg)
	{
		std.ix* result = _Arg;
		return result;
	}

	internal unsafe static std.iw* InitHeaderAttributesPairWithDeleter(std.iw* self, std._One_then_variadic_args_t tag, std.ix* _Val1, ClrHeaderAttributes** ptr)
	{
		ForwardHeaderAttributesDeleter(_Val1);
		*(long*)self = *(long*)ForwardHeaderAttributesMoved(ptr);
		return self;
	}

	internal unsafe static std.iy* InitBoltJointParamsPair(std.iy* self, std._Zero_then_variadic_args_t tag, ClrBoltJointParams** ptr)
	{
		*(long*)self = *(long*)ForwardBoltJointParams(ptr);
		return self;
	}

	internal unsafe static std.iz* ForwardBoltJointParamsDeleter(std.iz* _Arg)
	{
		std.iz* result = _Arg;
		return result;
	}

	internal unsafe static std.iy* InitBoltJointParamsPairWithDeleter(std.iy* self, std._One_then_variadic_args_t tag, std.iz* _Val1, ClrBoltJointParams** ptr)
	{
		ForwardBoltJointParamsDeleter(_Val1);
		*(long*)self = *(long*)ForwardBoltJointParamsMoved(ptr);
		return self;
	}

	internal unsafe static std.ja* InitFacesSetArrayPair(std.ja* self, std._Zero_then_variadic_args_t tag, ClrFacesSetArray** ptr)
	{
		*(long*)self = *(long*)ForwardFacesSetArray(ptr);
		return self;
	}

	internal unsafe static std.jb* ForwardFacesSetArrayDeleter(std.jb* _Arg)
	{
		std.jb* result = _Arg;
		return result;
	}

	internal unsafe static std.ja* InitFacesSetArrayPairWithDeleter(std.ja* self, std._One_then_variadic_args_t tag, std.jb* _Val1, ClrFacesSetArray** ptr)
	{
		ForwardFacesSetArrayDeleter(_Val1);
		*(long*)self = *(long*)ForwardFacesSetArrayMoved(ptr);
		return self;
	}

	internal unsafe static std.iu* InitBuildingPair(std.iu* self, std._Zero_then_variadic_args_t tag, ClrBuilding** ptr)
	{
		*(long*)self = *(long*)ForwardBuilding(ptr);
		return self;
	}

	internal unsafe static std.iv* ForwardBuildingDeleter(std.iv* _Arg)
	{
		std.iv* result = _Arg;
		return result;
	}

	internal unsafe static std.iu* InitBuildingPairWithDeleter(std.iu* self, std._One_then_variadic_args_t tag, std.iv* _Val1, ClrBuilding** ptr)
	{
		ForwardBuildingDeleter(_Val1);
		*(long*)self = *(long*)ForwardBuildingMoved(ptr);
		return self;
	}

	internal unsafe static ClrBuilding* ExchangeBuilding(ClrBuilding** _Val, void** _New_val)
	{
		ClrBuilding* old = (ClrBuilding*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrBuilding* result = old;
		return result;
	}

	internal unsafe static ClrHeaderAttributes* ExchangeHeaderAttributes(ClrHeaderAttributes** _Val, void** _New_val)
	{
		ClrHeaderAttributes* old = (ClrHeaderAttributes*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrHeaderAttributes* result = old;
		return result;
	}

	internal unsafe static ClrBoltJointParams* ExchangeBoltJointParams(ClrBoltJointParams** _Val, void** _New_val)
	{
		ClrBoltJointParams* old = (ClrBoltJointParams*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrBoltJointParams* result = old;
		return result;
	}

	internal unsafe static ClrFacesSetArray* ExchangeFacesSetArray(ClrFacesSetArray** _Val, void** _New_val)
	{
		ClrFacesSetArray* old = (ClrFacesSetArray*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		ClrFacesSetArray* result = old;
		return result;
	}

	internal unsafe static IfcManagedExporterWrapper* ExchangeExporterWrapperPtr(IfcManagedExporterWrapper** _Val, void** _New_val)
	{
		IfcManagedExporterWrapper* old = (IfcManagedExporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		IfcManagedExporterWrapper* result = old;
		return result;
	}

	internal unsafe static IfcManagedExporterWrapper** ForwardExporterWrapper(IfcManagedExporterWrapper** _Arg)
	{
		IfcManagedExporterWrapper** result = _Arg;
		return result;
	}

	internal unsafe static ClrHeaderAttributes** ForwardHeaderAttributes(ClrHeaderAttributes** _Arg)
	{
		ClrHeaderAttributes** result = _Arg;
		return result;
	}

	internal unsafe static ClrHeaderAttributes** ForwardHeaderAttributesMoved(ClrHeaderAttributes** _Arg)
	{
		ClrHeaderAttributes** result = _Arg;
		return result;
	}

	internal unsafe static ClrBoltJointParams** ForwardBoltJointParams(ClrBoltJointParams** _Arg)
	{
		ClrBoltJointParams** result = _Arg;
		return result;
	}

	internal unsafe static ClrBoltJointParams** ForwardBoltJointParamsMoved(ClrBoltJointParams** _Arg)
	{
		ClrBoltJointParams** result = _Arg;
		return result;
	}

	internal unsafe static ClrFacesSetArray** ForwardFacesSetArray(ClrFacesSetArray** _Arg)
	{
		ClrFacesSetArray** result = _Arg;
		return result;
	}

	internal unsafe static ClrFacesSetArray** ForwardFacesSetArrayMoved(ClrFacesSetArray** _Arg)
	{
		ClrFacesSetArray** result = _Arg;
		return result;
	}

	internal unsafe static ClrBuilding** ForwardBuilding(ClrBuilding** _Arg)
	{
		ClrBuilding** result = _Arg;
		return result;
	}

	internal unsafe static ClrBuilding** ForwardBuildingMoved(ClrBuilding** _Arg)
	{
		ClrBuilding** result = _Arg;
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ag.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	internal unsafe static IfcManagedImporterWrapper* CreateIfcImporterWrapper(IfcManagedImporterWrapper* self, char* filePath)
	{
		InitIfcImporterRoot((msclr.jg*)self, new IfcManagedImporter(new string(filePath)));
		return self;
	}

	internal unsafe static void SetModuleDirAndVersion(IfcClrImporter* self, char* moduleDir, char* appVersion)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetDataToLoadDll(new string(moduleDir), new string(appVersion));
	}

	internal unsafe static void SetNeedEmptyParamsFlag(IfcClrImporter* self, [MarshalAs(UnmanagedType.U1)] bool bNeedEmptyParams)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetNeedEmptyParams(bNeedEmptyParams);
	}

	internal unsafe static void SetNeedToCreateAsmFlag(IfcClrImporter* self, [MarshalAs(UnmanagedType.U1)] bool bNeedToCreateAsm)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetNeedToCreateAsm(bNeedToCreateAsm);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSuccessful(IfcClrImporter* self)
	{
		bool result;
		if (IsImporterWrapperNull((std.Record8L*)self, null))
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
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetType(new string(type));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcImporter(IfcClrImporter* self)
	{
		int result;
		if (GetImporterWrapper((std.Record8L*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static int GetEntityCount(IfcClrImporter* self)
	{
		int result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetEntitiesCount();
		return result;
	}

	internal unsafe static int GetWallCount(IfcClrImporter* self)
	{
		int result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetWallsCount();
		return result;
	}

	internal unsafe static int GetSurfaceWithLinkCount(IfcClrImporter* self)
	{
		int result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetSurfWithLinksCount();
		return result;
	}

	internal unsafe static int GetLinkedElementCount(IfcClrImporter* self, int iter)
	{
		int result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetLinkedElmCount(iter);
		return result;
	}

	internal unsafe static long GetLinkedElementId(IfcClrImporter* self, int iter1, int iter2)
	{
		long result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetLinkedElmId(iter1, iter2);
		return result;
	}

	internal unsafe static long GetSurfaceId2(IfcClrImporter* self, int iter)
	{
		long result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetSurfaceId(iter);
		return result;
	}

	internal unsafe static void AddOpeningStructure(IfcClrImporter* self, int iter, long id, int openingRole)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).CreateOpeningStructure(iter, id, openingRole);
	}

	internal unsafe static void SetNodeIdValue(IfcClrImporter* self, long nodeId)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetNodeId(nodeId);
	}

	internal unsafe static void SetEntityIdToAssembly(IfcClrImporter* self, long nMsId)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetEntIdToAssembly(nMsId);
	}

	internal unsafe static void SetFilterName(IfcClrImporter* self, char* filterName)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetFilter(new string(filterName));
	}

	internal unsafe static void AddFilterParameter(IfcClrImporter* self, char* strParamName, char* strParamValue, char* strParamCond, [MarshalAs(UnmanagedType.U1)] bool bGroupItem)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).AddFilterParam(new string(strParamName), new string(strParamValue), new string(strParamCond), bGroupItem);
	}

	internal unsafe static int GetAssemblyCount(IfcClrImporter* self)
	{
		int result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).GetAsmCount();
		return result;
	}

	internal unsafe static void SelectAssembly(IfcClrImporter* self, int n)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).SetAsm(n);
	}

	internal unsafe static void EnterInternalAssembly(IfcClrImporter* self, int n)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).m_curAsm = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).m_curAsm.GetInternalAsm(n);
	}

	internal unsafe static void ExitToParentAssembly(IfcClrImporter* self)
	{
		GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).m_curAsm = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).m_curAsm.parrentAsm;
	}

	internal unsafe static int GetCurrentAssemblyCount(IfcClrImporter* self)
	{
		int result = GetIfcImporter((msclr.jg*)GetImporterWrapperRef((std.Record8L*)self)).m_curAsm.GetAsmCount();
		return result;
	}

	internal static void initManagedImporterResolver()
	{
		if (!bgo)
		{
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.AssemblyResolve += new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
			bgo = true;
		}
	}

	internal static void doneManagedImporterResolver()
	{
		if (!bgo)
		{
			return;
		}
		AppDomain currentDomain = AppDomain.CurrentDomain;
		currentDomain.AssemblyResolve -= new ResolveEventHandler(ManagedAssemblyResolver.ManagedAssemblyResolverHandler);
		bgo = false;
	}

	internal unsafe static void PushId(std.Record24B* self, long* _Val)
	{
		czc(self, ForwardId(_Val));
	}

	internal unsafe static IfcManagedImporter GetIfcImporter(msclr.jg* self)
	{
		IfcManagedImporter ifcManagedImporter = ReadIfcImporterHandle((jj*)self);
		return ifcManagedImporter;
	}

	internal unsafe static IfcManagedImporter DerefIfcImporter(msclr.jg* self)
	{
		IfcManagedImporter ifcManagedImporter = ReadIfcImporterHandle((jj*)self);
		return ifcManagedImporter;
	}

	internal unsafe static msclr.jg* InitIfcImporterRoot(msclr.jg* self, IfcManagedImporter _ptr)
	{
		StoreIfcImporter((jj*)self, _ptr);
		return self;
	}

	internal unsafe static IfcManagedImporterWrapper* GetImporterWrapper(std.Record8L* self)
	{
		IfcManagedImporterWrapper* result = (IfcManagedImporterWrapper*)(*(long*)self);
		return result;
	}

	internal unsafe static IfcManagedImporterWrapper* GetImporterWrapperRef(std.Record8L* self)
	{
		IfcManagedImporterWrapper* result = (IfcManagedImporterWrapper*)(*(long*)self);
		return result;
	}

	internal unsafe static void DestroyImporterWrapperPtr(std.Record8L* self)
	{
		if (*(long*)self != 0L)
		{
			DeleteImporterWrapperIfAny(GetImporterWrapperDeleter((std.jk*)self), (IfcManagedImporterWrapper*)(*(long*)self));
		}
	}

	internal unsafe static std.ji* GetIdAllocator(std.Record24B* self)
	{
		std.ji* result = GetIdAllocatorFromPair((std.jm*)self);
		return result;
	}

	internal unsafe static void DestroyIdRange(std.Record24B* self, long* first, long* last)
	{
	}

	[SecuritySafeCritical]
	internal unsafe static IfcManagedImporter ReadIfcImporterHandle(jj* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		IfcManagedImporter result = (IfcManagedImporter)handle.Target;
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeIfcImporterHandle(jj* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	internal unsafe static jj* StoreIfcImporter(jj* self, IfcManagedImporter target)
	{
		*(long*)self = ((IntPtr)GCHandle.Alloc(target)).ToInt64();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasIfcImporterRoot(msclr.jg* self)
	{
		int result;
		if ((object)ReadIfcImporterHandle((jj*)self) != null)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static std.jl* GetImporterWrapperDeleter(std.jk* self)
	{
		std.jl* result = (std.jl*)self;
		return result;
	}

	internal unsafe static void DeleteImporterWrapperIfAny(std.jl* self, IfcManagedImporterWrapper* _Ptr)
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
			delete((void*)self, 8uL);
		}
		void* result = (void*)self;
		return result;
	}

	internal unsafe static void DestroyImporterWrapper(IfcManagedImporterWrapper* self)
	{
		cze((msclr.jg*)self);
	}

	internal unsafe static std.ji* GetIdAllocatorFromPair(std.jm* self)
	{
		std.ji* result = (std.ji*)self;
		return result;
	}

	internal unsafe static std.Record8L* InitImporterWrapperPtr(std.Record8L* self)
	{
		std._Zero_then_variadic_args_t tag = default(std._Zero_then_variadic_args_t);
		ClearImporterWrapperPair((std.jk*)self, tag);
		return self;
	}

	internal unsafe static std.Record8L* MoveAssignImporterWrapperPtr(std.Record8L* self, std.Record8L* _Right)
	{
		if ((nint)self != (nint)AddressOfImporterWrapperPtr(_Right))
		{
			czi(self, dap(_Right));
			ForwardImporterWrapperDeleter(GetImporterWrapperDeleter((std.jk*)_Right));
			GetImporterWrapperDeleter((std.jk*)self);
		}
		std.Record8L* result = self;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsImporterWrapperNull(std.Record8L* _Left, void* nullPtr)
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
		long* result = _Arg;
		return result;
	}

	internal unsafe static long* ForwardIdCopy(long* _Arg)
	{
		long* result = _Arg;
		return result;
	}

	internal unsafe static long* PassId(long* _Ptr)
	{
		long* result = _Ptr;
		return result;
	}

	internal unsafe static void ConstructId(std.ji* allocator, long* _Ptr, long* source)
	{
		*(long*)@new(8uL, VoidifyId(_Ptr)) = *ForwardIdCopy(source);
	}

	internal unsafe static IfcManagedImporterWrapper* ExchangeImporterWrapper(IfcManagedImporterWrapper** _Val, IfcManagedImporterWrapper** _New_val)
	{
		IfcManagedImporterWrapper* old = (IfcManagedImporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		IfcManagedImporterWrapper* result = old;
		return result;
	}

	internal unsafe static ulong CalculateIdVectorGrowth(std.Record24B* self, ulong _Newsize)
	{
		ulong result;
		ulong num = das(self);
		ulong num2 = dam(self);
		if (num > num2 - num / 2)
		{
			result = num2;
		}
		else
		{
			ulong num3 = num + num / 2;
			if (num3 < _Newsize)
			{
				result = _Newsize;
			}
			else
			{
				result = num3;
			}
		}
		return result;
	}

	internal unsafe static void DestroyIdElements(std.Record24B* self, long* _First, long* _Last)
	{
		DestroyIds(_First, _Last, GetIdAllocator(self));
	}

	internal unsafe static long* MoveIds(std.Record24B* self, long* _First, long* _Last, long* _Dest)
	{
		long* result = dba(_First, _Last, _Dest, GetIdAllocator(self));
		return result;
	}

	internal unsafe static long* AllocateIds(std.ji* self, ulong _Count)
	{
		long* result = (long*)AllocateAligned(GetDoubleByteCount(_Count));
		return result;
	}

	internal unsafe static void DeallocateIds(std.ji* self, long* _Ptr, ulong _Count)
	{
		bxp((void*)_Ptr, _Count * 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasImporterWrapperPtr(std.Record8L* self)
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

	internal unsafe static std.ji* GetIdAllocatorAlt(std.Record24B* self)
	{
		std.ji* result = GetIdAllocatorFromPairAlt((std.jm*)self);
		return result;
	}

	internal unsafe static void MoveIdTail(std.Record24B* self, long* _First, long* _Last, long* _Dest, std.hb tag)
	{
		dba(_First, _Last, _Dest, GetIdAllocator(self));
	}

	internal unsafe static ulong GetIdMaxSize(std.ji* allocator)
	{
		ulong result = 2305843009213693951uL;
		return result;
	}

	internal unsafe static std.ji* GetIdAllocatorFromPairAlt(std.jm* self)
	{
		std.ji* result = (std.ji*)self;
		return result;
	}

	internal unsafe static std.jk* ClearImporterWrapperPair(std.jk* self, std._Zero_then_variadic_args_t tag)
	{
		*(long*)self = 0L;
		return self;
	}

	internal unsafe static std.jk* InitImporterWrapperPair(std.jk* self, std._Zero_then_variadic_args_t tag, IfcManagedImporterWrapper** ptr)
	{
		*(long*)self = *(long*)ForwardImporterWrapper(ptr);
		return self;
	}

	internal unsafe static std.Record8L* AddressOfImporterWrapperPtr(std.Record8L* _Val)
	{
		std.Record8L* result = _Val;
		return result;
	}

	internal unsafe static std.jl* ForwardImporterWrapperDeleter(std.jl* _Arg)
	{
		std.jl* result = _Arg;
		return result;
	}

	internal unsafe static void* VoidifyId(long* _It)
	{
		void* result = (void*)_It;
		return result;
	}

	internal unsafe static void DestroyIds(long* _First, long* _Last, std.ji* _Al)
	{
	}

	internal unsafe static long* ReadIdPtr(long** _It)
	{
		long* result = (long*)(*(long*)_It);
		return result;
	}

	internal unsafe static IfcManagedImporterWrapper* ExchangeImporterWrapperPtr(IfcManagedImporterWrapper** _Val, void** _New_val)
	{
		IfcManagedImporterWrapper* old = (IfcManagedImporterWrapper*)(*(long*)_Val);
		*(long*)_Val = *(long*)_New_val;
		IfcManagedImporterWrapper* result = old;
		return result;
	}

	internal unsafe static IfcManagedImporterWrapper** ForwardImporterWrapper(IfcManagedImporterWrapper** _Arg)
	{
		IfcManagedImporterWrapper** result = _Arg;
		return result;
	}

	internal unsafe static long* ReadIdValuePtr(long** _Val)
	{
		long* result = (long*)(*(long*)_Val);
		return result;
	}

	internal unsafe static void* @new(ulong size, void* _Where, ad.__clr_placement_new_t tag)
	{
		void* result = _Where;
		return result;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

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

	internal static void RegisterUninitializeHandler(EventHandler handler)
	{
		ModuleLoading.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint num = __scrt_native_dllmain_reason;
		if (num != 0 && num != 1)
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
		if ((dbs() && !bld) || (dbt() && !blj && (int)__scrt_current_native_startup_state == 0))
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
		return blb;
	}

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
		UnloadProgress = (ModuleLoading.Progress)0;
	}

	internal static void ResetShutdownProgress()
	{
		ShutdownProgress = (ModuleLoading.Progress)0;
	}

	internal static void ResetModuleProgress()
	{
		ModuleProgress = (ModuleLoading.Progress)0;
	}

	internal static void ResetStartupProgress()
	{
		StartupProgress = (ModuleLoading.Progress)0;
	}

	[SecuritySafeCritical]
	internal unsafe static void OnDefaultAppDomainFailure(ModuleLoading.LanguageSupport* self)
	{
		SetLoadErrorMessage((kd*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		dbw();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void OnUnloadRegistrationFailure(ModuleLoading.LanguageSupport* self)
	{
		SetLoadErrorMessage((kd*)self, "The C++ module failed to load during registration for the unload events.\n");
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
		if (blg)
		{
			_cexit();
			__scrt_current_native_startup_state = (__scrt_native_startup_state)0;
			blg = false;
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
				bool flag = Interlocked.Decrement(ref ble) == 0;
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
			bool flag = Interlocked.Decrement(ref ble) == 0;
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
		AllocLoadErrorMessage((kd*)self);
		return self;
	}

	[SecurityCritical]
	internal unsafe static void DestroyLoadErrorHolder(ModuleLoading.LanguageSupport* self)
	{
		FreeLoadErrorMessage((kd*)self);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void LoadNativeModule(ModuleLoading.LanguageSupport* self)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetLoadErrorMessage((kd*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ble);
				flag = true;
			}
			dck(self);
		}
		catch (Exception nestedException)
		{
			if (flag)
			{
				ReleaseLoadGuard(self, nestedException);
			}
			ThrowModuleLoadException(ReadLoadErrorMessage((kd*)self), nestedException);
		}
		catch
		{
			if (flag)
			{
				ReleaseLoadGuard(self, null);
			}
			ThrowModuleLoadException(ReadLoadErrorMessage((kd*)self), null);
		}
	}

	[SecuritySafeCritical]
	internal unsafe static string ReadLoadErrorMessage(kd* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static kd* SetLoadErrorMessage(kd* self, string target)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Target = target;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeLoadErrorMessage(kd* self)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(long*)self);
		handle.Free();
		*(long*)self = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static kd* AllocLoadErrorMessage(kd* self)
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
		dcz(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasLockObject()
	{
		int result;
		if (dda() == null)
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
			ddb();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterMonitor()
	{
		Monitor.Enter(dda());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitMonitor()
	{
		Monitor.Exit(dda());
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
