/*
 * Declares the blittable structs that Module1's pointer code reads and writes, each laid out as
 * the x64 MSVC object it mirrors: vtable-only interfaces, Impl structs that pair a vtable with a
 * GC-handle root, vector and unique_ptr shapes, and the wstring small-buffer union. Empty structs
 * act as allocator, deleter and tag parameters. A few managed classes support module loading:
 * exceptions for load failures, a process-exit hook that runs registered handlers last first, and
 * a resolve handler that loads a dependency from the directory of the assembly holding
 * ManagedAssemblyResolver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

// Native types of the bridge, with the layouts (x64) that Module1's pointer code implies.

internal unsafe struct ClrVector3D { public double x; public double y; public double z; }

// Native interfaces: a vtable pointer only; slot 0 is the scalar deleting destructor (self, flags).
internal unsafe struct ClrEntityParams { public void** vfptr; }
/// <summary>
/// Each interface is exactly one pointer, 8 bytes, so a pointer to it is also the address of its
/// vtable pointer, which is how DeleteVirtual reads it.
/// </summary>
internal unsafe struct ClrBoltJointParams { public void** vfptr; }
internal unsafe struct ClrBuilding { public void** vfptr; }
internal unsafe struct ClrCurveSegmentArray { public void** vfptr; }
internal unsafe struct ClrCurveGroup { public void** vfptr; }
internal unsafe struct ClrFacesSetArray { public void** vfptr; }
internal unsafe struct ClrHatchPattern { public void** vfptr; }
internal unsafe struct ClrHeaderAttributes { public void** vfptr; }
internal unsafe struct ClrParametricSolid { public void** vfptr; }
internal unsafe struct ClrPlacementsArray { public void** vfptr; }

// Implementations: the interface, then the auto_gcroot to the managed object they stand for.
internal struct ClrEntityParamsImpl { public ClrEntityParams Base; public msclr.EntityParamsRoot m_managed; }
/// <summary>
/// Each Impl is 16 bytes on x64, with vfptr at offset 0 and the handle at 8, matching the size the
/// Delete methods pass. Base must stay the first field so that an Impl pointer is also a valid
/// interface pointer.
/// </summary>
internal struct ClrBoltJointParamsImpl { public ClrBoltJointParams Base; public msclr.BoltJointParamsRoot m_managed; }
internal struct ClrCurveSegmentArrayImpl { public ClrCurveSegmentArray Base; public msclr.CurveSegmentArrayRoot m_managed; }
internal struct ClrCurveGroupImpl { public ClrCurveGroup Base; public msclr.CurveGroupRoot m_managed; }
internal struct ClrFacesSetArrayImpl { public ClrFacesSetArray Base; public msclr.FacesSetArrayRoot m_managed; }
internal struct ClrParametricSolidImpl { public ClrParametricSolid Base; public msclr.ParametricSolidRoot m_managed; }
internal struct ClrPlacementsArrayImpl { public ClrPlacementsArray Base; public msclr.PlacementsArrayRoot m_managed; }

internal struct IfcManagedExporterWrapper { public msclr.IfcExporterRoot m_exporter; }
internal struct IfcManagedImporterWrapper { public msclr.IfcImporterRoot m_importer; }
/// <summary>
/// Each of these is a single unique_ptr. For the importer, a null _Ptr is the state left when
/// CreateIfcClrImporter caught an exception.
/// </summary>
internal struct IfcClrExporter { public std.ExporterWrapperPtr m_wrapper; }
internal struct IfcClrImporter { public std.ImporterWrapperPtr m_wrapper; }

// gcroot<T^>: one GCHandle.
internal unsafe struct BoltJointParamsHandle { public void* _handle; }
/// <summary>
/// Each handle is one pointer-sized slot. Because every Root holds only its handle, Module1 can
/// cast a Root's address directly to its handle type, as the Delete methods do.
/// </summary>
internal unsafe struct IfcExporterHandle { public void* _handle; }
internal unsafe struct IfcBuildingHandle { public void* _handle; }
internal unsafe struct IfcSiteHandle { public void* _handle; }
internal unsafe struct CurveGroupHandle { public void* _handle; }
internal unsafe struct CurveSegmentHandle { public void* _handle; }
internal unsafe struct CurveSegmentArrayHandle { public void* _handle; }
internal unsafe struct PropertySetCollectionHandle { public void* _handle; }
internal unsafe struct PropertySetHandle { public void* _handle; }
internal unsafe struct EntityParamsHandle { public void* _handle; }
internal unsafe struct FacesSetArrayHandle { public void* _handle; }
internal unsafe struct HatchPatternHandle { public void* _handle; }
internal unsafe struct HeaderAttributesHandle { public void* _handle; }
internal unsafe struct ParametricSubEntHandle { public void* _handle; }
internal unsafe struct CoordinateGridHandle { public void* _handle; }
internal unsafe struct ParametricSolidHandle { public void* _handle; }
internal unsafe struct PlacementsArrayHandle { public void* _handle; }
internal unsafe struct IfcImporterHandle { public void* _handle; }
internal unsafe struct LoadErrorMessageHandle { public void* _handle; }

// CRT.
internal unsafe struct __std_exception_data { public sbyte* _What; public bool _DoFree; }
internal struct _s__ThrowInfo { public uint attributes; public int pmfnUnwind; public int pForwardCompat; public int pCatchableTypeArray; }
internal unsafe struct _EXCEPTION_POINTERS { public void* ExceptionRecord; public void* ContextRecord; }
/// <summary>
/// uninitialized is 0, so a field of this type that is never assigned starts in that state.
/// </summary>
internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

namespace msclr
{
	// auto_gcroot<T^>: the gcroot it owns.
	internal struct BoltJointParamsRoot { public BoltJointParamsHandle m_ptr; }
	/// <summary>
	/// Each root wraps exactly one handle, so its address equals its handle's address.
	/// </summary>
	internal struct IfcExporterRoot { public IfcExporterHandle m_ptr; }
	internal struct CurveGroupRoot { public CurveGroupHandle m_ptr; }
	internal struct CurveSegmentRoot { public CurveSegmentHandle m_ptr; }
	internal struct CurveSegmentArrayRoot { public CurveSegmentArrayHandle m_ptr; }
	internal struct PropertySetCollectionRoot { public PropertySetCollectionHandle m_ptr; }
	internal struct PropertySetRoot { public PropertySetHandle m_ptr; }
	internal struct EntityParamsRoot { public EntityParamsHandle m_ptr; }
	internal struct FacesSetArrayRoot { public FacesSetArrayHandle m_ptr; }
	internal struct HatchPatternRoot { public HatchPatternHandle m_ptr; }
	internal struct ParametricSubEntRoot { public ParametricSubEntHandle m_ptr; }
	internal struct CoordinateGridRoot { public CoordinateGridHandle m_ptr; }
	internal struct ParametricSolidRoot { public ParametricSolidHandle m_ptr; }
	internal struct PlacementsArrayRoot { public PlacementsArrayHandle m_ptr; }
	internal struct IfcImporterRoot { public IfcImporterHandle m_ptr; }
}

namespace std
{
	// vector<T>: first, last, end.
	internal unsafe struct Vector3DVector { public ClrVector3D* _Myfirst; public ClrVector3D* _Mylast; public ClrVector3D* _Myend; }
	/// <summary>
	/// The field order first, last, end lets PushBack treat any of these vectors as an array of
	/// three T*. Reordering the fields or adding one would break that view.
	/// </summary>
	internal unsafe struct IdVector { public long* _Myfirst; public long* _Mylast; public long* _Myend; }
	internal unsafe struct DoubleVector { public double* _Myfirst; public double* _Mylast; public double* _Myend; }
	internal unsafe struct IntVector { public int* _Myfirst; public int* _Mylast; public int* _Myend; }
	internal unsafe struct StringVector { public WideString* _Myfirst; public WideString* _Mylast; public WideString* _Myend; }
	internal unsafe struct CurveGroupPtrVector { public CurveGroupPtr* _Myfirst; public CurveGroupPtr* _Mylast; public CurveGroupPtr* _Myend; }
	internal unsafe struct Vector3DVectors { public Vector3DVector* _Myfirst; public Vector3DVector* _Mylast; public Vector3DVector* _Myend; }
	internal unsafe struct IntVectors { public IntVector* _Myfirst; public IntVector* _Mylast; public IntVector* _Myend; }
	internal unsafe struct CharPtrVector { public char** _Myfirst; public char** _Mylast; public char** _Myend; }
	// _Vector_val and _Compressed_pair<allocator, _Vector_val>: the same three pointers.
	internal struct Vector3DVectorVal { public Vector3DVector _Myval; }
	/// <summary>
	/// Each Val or Pair wraps exactly one vector, so a pointer cast between a vector, its Val and
	/// its Pair addresses the same three pointers.
	/// </summary>
	internal struct DoubleVectorVal { public DoubleVector _Myval; }
	internal struct IntVectorVal { public IntVector _Myval; }
	internal struct Vector3DVectorsVal { public Vector3DVectors _Myval; }
	internal struct IntVectorsVal { public IntVectors _Myval; }
	internal struct CharPtrVectorVal { public CharPtrVector _Myval; }
	internal struct CurveGroupPtrVectorVal { public CurveGroupPtrVector _Myval; }
	internal struct Vector3DVectorPair { public Vector3DVector _Myval2; }
	internal struct IdVectorPair { public IdVector _Myval2; }
	internal struct DoubleVectorPair { public DoubleVector _Myval2; }
	internal struct IntVectorPair { public IntVector _Myval2; }
	internal struct StringVectorPair { public StringVector _Myval2; }
	internal struct Vector3DVectorsPair { public Vector3DVectors _Myval2; }
	internal unsafe struct Vector3DVectorPtr { public Vector3DVector* _Target; }
	// allocators
	internal struct Vector3DAllocator { }
	/// <summary>
	/// Allocators carry no state; they are passed only to select the helper for their element type.
	/// </summary>
	internal struct IdAllocator { }
	internal struct DoubleAllocator { }
	internal struct IntAllocator { }
	internal struct StringVectorAllocator { }
	internal struct Vector3DVectorAllocator { }
	internal struct StringAllocator { }

	// unique_ptr<T>: one pointer; _Compressed_pair<default_delete<T>, T*>: the same pointer.
	internal unsafe struct BoltJointParamsPtr { public ClrBoltJointParams* _Ptr; }
	/// <summary>
	/// A null _Ptr is the empty state. Each Pair holds the same pointer under the name _Myval2, so
	/// Module1 casts freely between a Ptr and its Pair.
	/// </summary>
	internal unsafe struct BuildingPtr { public ClrBuilding* _Ptr; }
	internal unsafe struct CurveGroupPtr { public ClrCurveGroup* _Ptr; }
	internal unsafe struct CurveSegmentArrayPtr { public ClrCurveSegmentArray* _Ptr; }
	internal unsafe struct EntityParamsPtr { public ClrEntityParams* _Ptr; }
	internal unsafe struct FacesSetArrayPtr { public ClrFacesSetArray* _Ptr; }
	internal unsafe struct HatchPatternPtr { public ClrHatchPattern* _Ptr; }
	internal unsafe struct HeaderAttributesPtr { public ClrHeaderAttributes* _Ptr; }
	internal unsafe struct ParametricSolidPtr { public ClrParametricSolid* _Ptr; }
	internal unsafe struct PlacementsArrayPtr { public ClrPlacementsArray* _Ptr; }
	internal unsafe struct ExporterWrapperPtr { public IfcManagedExporterWrapper* _Ptr; }
	internal unsafe struct ImporterWrapperPtr { public IfcManagedImporterWrapper* _Ptr; }
	internal unsafe struct BoltJointParamsPtrPair { public ClrBoltJointParams* _Myval2; }
	internal unsafe struct BuildingPtrPair { public ClrBuilding* _Myval2; }
	internal unsafe struct CurveGroupPtrPair { public ClrCurveGroup* _Myval2; }
	internal unsafe struct CurveSegmentArrayPtrPair { public ClrCurveSegmentArray* _Myval2; }
	internal unsafe struct EntityParamsPtrPair { public ClrEntityParams* _Myval2; }
	internal unsafe struct FacesSetArrayPtrPair { public ClrFacesSetArray* _Myval2; }
	internal unsafe struct HatchPatternPtrPair { public ClrHatchPattern* _Myval2; }
	internal unsafe struct HeaderAttributesPtrPair { public ClrHeaderAttributes* _Myval2; }
	internal unsafe struct ParametricSolidPtrPair { public ClrParametricSolid* _Myval2; }
	internal unsafe struct PlacementsArrayPtrPair { public ClrPlacementsArray* _Myval2; }
	internal unsafe struct ExporterWrapperPtrPair { public IfcManagedExporterWrapper* _Myval2; }
	internal unsafe struct ImporterWrapperPtrPair { public IfcManagedImporterWrapper* _Myval2; }
	// default_delete<T>
	internal struct BoltJointParamsDeleter { }
	/// <summary>
	/// Deleters carry no state, so each unique_ptr stays one pointer wide.
	/// </summary>
	internal struct BuildingDeleter { }
	internal struct CurveGroupDeleter { }
	internal struct CurveSegmentArrayDeleter { }
	internal struct EntityParamsDeleter { }
	internal struct FacesSetArrayDeleter { }
	internal struct HatchPatternDeleter { }
	internal struct HeaderAttributesDeleter { }
	internal struct ParametricSolidDeleter { }
	internal struct PlacementsArrayDeleter { }
	internal struct ExporterWrapperDeleter { }
	internal struct ImporterWrapperDeleter { }

	// wstring: _String_val { _Bx (inline buffer of 8 chars or heap pointer), _Mysize, _Myres }.
	internal struct WideString { public WideStringPair _Mypair; }
	internal struct WideStringPair { public WideStringVal _Myval2; }
	internal struct WideStringVal
	{
		/// <summary>
		/// The explicit layout places the heap pointer and the 8-char inline buffer both at offset
		/// 0. Size 16 fixes the union at 16 bytes, so _Mysize sits at 16, _Myres at 24, and the
		/// whole string is 32 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Explicit, Size = 16)]
		internal unsafe struct _Bxty { [FieldOffset(0)] public char* _Ptr; [FieldOffset(0)] public fixed char _Buf[8]; }

		/// <summary>
		/// Which member of _Bx is live depends on _Myres: _Buf when it is 7 or less, _Ptr when it
		/// is above 7.
		/// </summary>
		public _Bxty _Bx;
		public ulong _Mysize;
		public ulong _Myres;
	}

	// tags
	internal struct fp { }
	internal struct hb { }
	internal struct _Container_base0 { }
	internal struct _Fake_allocator { }
	internal struct _Fake_proxy_ptr_impl { }
	internal struct _One_then_variadic_args_t { }
	internal struct _Zero_then_variadic_args_t { }
	internal struct _Equal_allocators { }
	internal unsafe struct _Iterator_base12 { public void* _Myproxy; public void* _Mynextiter; }

	// exceptions
	internal unsafe struct exception { public void* vfptr; public __std_exception_data _Data; }
	/// <summary>
	/// Each derived exception embeds its base as its first field, matching single-inheritance
	/// layout, so a pointer to any of them is also a std.exception pointer.
	/// </summary>
	internal struct bad_alloc { public exception Base; }
	internal struct bad_array_new_length { public bad_alloc Base; }
	internal struct bad_cast { public exception Base; }
	internal struct bad_weak_ptr { public exception Base; }
	internal unsafe struct exception_ptr { public void* _Data1; public void* _Data2; }
}

// Placement-new tags.
namespace ab { internal struct __clr_placement_new_t { } }
namespace ad { internal struct __clr_placement_new_t { } }
namespace ae { internal struct __clr_placement_new_t { } }
namespace af { internal struct __clr_placement_new_t { } }
namespace ag { internal struct __clr_placement_new_t { } }
namespace ah { internal struct __clr_placement_new_t { } }
namespace ai { internal struct __clr_placement_new_t { } }
namespace ak { internal struct __clr_placement_new_t { } }
namespace am { internal struct __clr_placement_new_t { } }
namespace ap { internal struct __clr_placement_new_t { } }
namespace aq { internal struct __clr_placement_new_t { } }
namespace e { internal struct __clr_placement_new_t { } }
namespace f { internal struct __clr_placement_new_t { } }
namespace h { internal struct __clr_placement_new_t { } }
namespace j { internal struct __clr_placement_new_t { } }
namespace k { internal struct __clr_placement_new_t { } }
namespace l { internal struct __clr_placement_new_t { } }
namespace m { internal struct __clr_placement_new_t { } }
namespace o { internal struct __clr_placement_new_t { } }
namespace p { internal struct __clr_placement_new_t { } }
namespace q { internal struct __clr_placement_new_t { } }
namespace u { internal struct __clr_placement_new_t { } }
namespace v { internal struct __clr_placement_new_t { } }
namespace w { internal struct __clr_placement_new_t { } }

namespace ModuleLoading
{
	/// <summary>
	/// NotStarted is 0, so a default value of Progress reads as NotStarted.
	/// </summary>
	internal enum Progress { NotStarted, Started, Finished }

	internal struct LanguageSupport { public LoadErrorMessageHandle m_errorMessage; }

	internal class ThisModule
	{
	}

	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message) : base(message)
		{
		}

		public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Besides InnerException, this exception keeps a second, separate exception in
	/// NestedException.
	/// </summary>
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public Exception NestedException { get; }

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			NestedException = nestedException;
		}
	}

	// Runs the registered handlers, last first, when the process ends.
	internal class ModuleUninitializer
	{
		/// <summary>
		/// The single instance is built by the static initializer, and the private constructor
		/// subscribes to ProcessExit exactly once for the process.
		/// </summary>
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly List<EventHandler> m_handlers = new List<EventHandler>();

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.ProcessExit += new EventHandler(OnProcessExit);
		}

		internal void AddHandler(EventHandler handler)
		{
			// AddHandler and the snapshot in OnProcessExit share this lock. A handler is therefore
			// either in the snapshot or added after the list has been cleared.
			lock (m_handlers)
			{
				m_handlers.Add(handler);
			}
		}

		private void OnProcessExit(object sender, EventArgs e)
		{
			EventHandler[] handlers;
			lock (m_handlers)
			{
				// Once the snapshot is taken and the list cleared, the handlers run without the
				// lock held. A handler added during this run lands in the cleared list and is not
				// run.
				handlers = m_handlers.ToArray();
				m_handlers.Clear();
			}
			// Handlers run last registered first; for example, A, B, C run as C, B, A. An
			// exception from one handler stops those after it.
			for (int i = handlers.Length - 1; i >= 0; i--)
			{
				handlers[i](sender, e);
			}
		}
	}
}

// Resolves the plug-in's managed dependencies from the plug-in's own folder.
internal class ManagedAssemblyResolver
{
	internal static Assembly ManagedAssemblyResolverHandler(object sender, ResolveEventArgs args)
	{
		// If the directory is null, an empty string is used instead, and the file name is then
		// resolved relative to the current directory.
		string dir = Path.GetDirectoryName(typeof(ManagedAssemblyResolver).Assembly.Location);
		string file = Path.Combine(dir ?? "", new AssemblyName(args.Name).Name + ".dll");
		// Returning null leaves the assembly unresolved by this handler, so the runtime goes on
		// with its normal handling.
		return File.Exists(file) ? Assembly.LoadFrom(file) : null;
	}
}
