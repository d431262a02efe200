using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

// Native types of the bridge, with the layouts (x64) that Module1's pointer code implies.

internal unsafe struct ClrVector3D { public double x; public double y; public double z; }

// Native interfaces: a vtable pointer only; slot 0 is the scalar deleting destructor (self, flags).
internal unsafe struct ClrEntityParams { public void** vfptr; }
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
internal struct ClrEntityParamsImpl { public ClrEntityParams Base; public msclr.gc m_managed; }
internal struct ClrBoltJointParamsImpl { public ClrBoltJointParams Base; public msclr.cu m_managed; }
internal struct ClrCurveSegmentArrayImpl { public ClrCurveSegmentArray Base; public msclr.fs m_managed; }
internal struct ClrCurveGroupImpl { public ClrCurveGroup Base; public msclr.fl m_managed; }
internal struct ClrFacesSetArrayImpl { public ClrFacesSetArray Base; public msclr.gh m_managed; }
internal struct ClrParametricSolidImpl { public ClrParametricSolid Base; public msclr.hi m_managed; }
internal struct ClrPlacementsArrayImpl { public ClrPlacementsArray Base; public msclr.ij m_managed; }

internal struct IfcManagedExporterWrapper { public msclr.cv m_exporter; }
internal struct IfcManagedImporterWrapper { public msclr.jg m_importer; }
internal struct IfcClrExporter { public std.Record8K m_wrapper; }
internal struct IfcClrImporter { public std.Record8L m_wrapper; }

// gcroot<T^>: one GCHandle.
internal unsafe struct cw { public void* _handle; }
internal unsafe struct cx { public void* _handle; }
internal unsafe struct fa { public void* _handle; }
internal unsafe struct fb { public void* _handle; }
internal unsafe struct fm { public void* _handle; }
internal unsafe struct fu { public void* _handle; }
internal unsafe struct fv { public void* _handle; }
internal unsafe struct gd { public void* _handle; }
internal unsafe struct ge { public void* _handle; }
internal unsafe struct gf { public void* _handle; }
internal unsafe struct gi { public void* _handle; }
internal unsafe struct gp { public void* _handle; }
internal unsafe struct gu { public void* _handle; }
internal unsafe struct hm { public void* _handle; }
internal unsafe struct hn { public void* _handle; }
internal unsafe struct ho { public void* _handle; }
internal unsafe struct ik { public void* _handle; }
internal unsafe struct jj { public void* _handle; }
internal unsafe struct kd { public void* _handle; }

// CRT.
internal unsafe struct __std_exception_data { public sbyte* _What; public bool _DoFree; }
internal struct _s__ThrowInfo { public uint attributes; public int pmfnUnwind; public int pForwardCompat; public int pCatchableTypeArray; }
internal unsafe struct _EXCEPTION_POINTERS { public void* ExceptionRecord; public void* ContextRecord; }
internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

namespace msclr
{
	// auto_gcroot<T^>: the gcroot it owns.
	internal struct cu { public cw m_ptr; }
	internal struct cv { public cx m_ptr; }
	internal struct fl { public fm m_ptr; }
	internal struct fr { public fu m_ptr; }
	internal struct fs { public fv m_ptr; }
	internal struct ga { public gd m_ptr; }
	internal struct gb { public ge m_ptr; }
	internal struct gc { public gf m_ptr; }
	internal struct gh { public gi m_ptr; }
	internal struct go { public gp m_ptr; }
	internal struct hg { public hm m_ptr; }
	internal struct hh { public hn m_ptr; }
	internal struct hi { public ho m_ptr; }
	internal struct ij { public ik m_ptr; }
	internal struct jg { public jj m_ptr; }
}

namespace std
{
	// vector<T>: first, last, end.
	internal unsafe struct Record24A { public ClrVector3D* _Myfirst; public ClrVector3D* _Mylast; public ClrVector3D* _Myend; }
	internal unsafe struct Record24B { public long* _Myfirst; public long* _Mylast; public long* _Myend; }
	internal unsafe struct Record24C { public double* _Myfirst; public double* _Mylast; public double* _Myend; }
	internal unsafe struct Record24D { public int* _Myfirst; public int* _Mylast; public int* _Myend; }
	internal unsafe struct Record24E { public dq* _Myfirst; public dq* _Mylast; public dq* _Myend; }
	internal unsafe struct Record24F { public Record8C* _Myfirst; public Record8C* _Mylast; public Record8C* _Myend; }
	internal unsafe struct Record24G { public Record24A* _Myfirst; public Record24A* _Mylast; public Record24A* _Myend; }
	internal unsafe struct Record24H { public Record24D* _Myfirst; public Record24D* _Mylast; public Record24D* _Myend; }
	internal unsafe struct Record24I { public char** _Myfirst; public char** _Mylast; public char** _Myend; }
	// _Vector_val and _Compressed_pair<allocator, _Vector_val>: the same three pointers.
	internal struct fz { public Record24A _Myval; }
	internal struct gs { public Record24C _Myval; }
	internal struct ie { public Record24D _Myval; }
	internal struct ib { public Record24G _Myval; }
	internal struct ic { public Record24H _Myval; }
	internal struct je { public Record24I _Myval; }
	internal struct jf { public Record24F _Myval; }
	internal struct fw { public Record24A _Myval2; }
	internal struct jm { public Record24B _Myval2; }
	internal struct gr { public Record24C _Myval2; }
	internal struct hq { public Record24D _Myval2; }
	internal struct hp { public Record24E _Myval2; }
	internal struct hs { public Record24G _Myval2; }
	internal unsafe struct hj { public Record24A* _Target; }
	// allocators
	internal struct ft { }
	internal struct ji { }
	internal struct gq { }
	internal struct hl { }
	internal struct hk { }
	internal struct hr { }
	internal struct eb { }

	// unique_ptr<T>: one pointer; _Compressed_pair<default_delete<T>, T*>: the same pointer.
	internal unsafe struct Record8A { public ClrBoltJointParams* _Ptr; }
	internal unsafe struct Record8B { public ClrBuilding* _Ptr; }
	internal unsafe struct Record8C { public ClrCurveGroup* _Ptr; }
	internal unsafe struct Record8D { public ClrCurveSegmentArray* _Ptr; }
	internal unsafe struct Record8E { public ClrEntityParams* _Ptr; }
	internal unsafe struct Record8F { public ClrFacesSetArray* _Ptr; }
	internal unsafe struct Record8G { public ClrHatchPattern* _Ptr; }
	internal unsafe struct Record8H { public ClrHeaderAttributes* _Ptr; }
	internal unsafe struct Record8I { public ClrParametricSolid* _Ptr; }
	internal unsafe struct Record8J { public ClrPlacementsArray* _Ptr; }
	internal unsafe struct Record8K { public IfcManagedExporterWrapper* _Ptr; }
	internal unsafe struct Record8L { public IfcManagedImporterWrapper* _Ptr; }
	internal unsafe struct iy { public ClrBoltJointParams* _Myval2; }
	internal unsafe struct iu { public ClrBuilding* _Myval2; }
	internal unsafe struct fh { public ClrCurveGroup* _Myval2; }
	internal unsafe struct fn { public ClrCurveSegmentArray* _Myval2; }
	internal unsafe struct fc { public ClrEntityParams* _Myval2; }
	internal unsafe struct ja { public ClrFacesSetArray* _Myval2; }
	internal unsafe struct gk { public ClrHatchPattern* _Myval2; }
	internal unsafe struct iw { public ClrHeaderAttributes* _Myval2; }
	internal unsafe struct gx { public ClrParametricSolid* _Myval2; }
	internal unsafe struct ih { public ClrPlacementsArray* _Myval2; }
	internal unsafe struct jc { public IfcManagedExporterWrapper* _Myval2; }
	internal unsafe struct jk { public IfcManagedImporterWrapper* _Myval2; }
	// default_delete<T>
	internal struct iz { }
	internal struct iv { }
	internal struct fi { }
	internal struct fo { }
	internal struct fd { }
	internal struct jb { }
	internal struct gl { }
	internal struct ix { }
	internal struct gy { }
	internal struct ii { }
	internal struct jd { }
	internal struct jl { }

	// wstring: _String_val { _Bx (inline buffer of 8 chars or heap pointer), _Mysize, _Myres }.
	internal struct dq { public dv _Mypair; }
	internal struct dv { public dz _Myval2; }
	internal struct dz
	{
		[StructLayout(LayoutKind.Explicit, Size = 16)]
		internal unsafe struct _Bxty { [FieldOffset(0)] public char* _Ptr; [FieldOffset(0)] public fixed char _Buf[8]; }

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
	internal enum Progress { NotStarted, Started, Finished }

	internal struct LanguageSupport { public kd m_errorMessage; }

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
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly List<EventHandler> m_handlers = new List<EventHandler>();

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.ProcessExit += new EventHandler(OnProcessExit);
		}

		internal void AddHandler(EventHandler handler)
		{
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
				handlers = m_handlers.ToArray();
				m_handlers.Clear();
			}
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
		string dir = Path.GetDirectoryName(typeof(ManagedAssemblyResolver).Assembly.Location);
		string file = Path.Combine(dir ?? "", new AssemblyName(args.Name).Name + ".dll");
		return File.Exists(file) ? Assembly.LoadFrom(file) : null;
	}
}
