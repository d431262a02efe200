/*
 * Runs a text drawing through the native exporter and importer calls of Module1, and reports what
 * they produce. For export, Parse turns indented text into a tree of Line objects, and Element
 * handles each top-level line: it fills entity params (Fill), lets the child lines build native or
 * managed geometry objects (Run, Call, Args, Composite, ValueOf), then calls the matching Create
 * function and releases every native allocation. A single Host carries state across lines: the
 * exporter, the current faces set array with its running vertex count, and opening labels that
 * later faces lines refer to by name. For import, Import opens a file, applies options, then
 * prints every entity, its sub-entities, surface links and nested assemblies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using dormeTro;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;

// Plays the native CAD host of the bridge (002_part): creates its IfcClrExporter / IfcClrImporter and calls them.
// The drawing format is described in the README ("IFC export and import").
internal static unsafe class IfcCommands
{
	// A line of the drawing with the lines indented below it.
	internal class Line
	{
		/// <summary>
		/// Words as produced by Split; Indent counts leading characters after each tab is widened
		/// to four spaces.
		/// </summary>
		public string[] Words;
		public int Indent;
		/// <summary>
		/// One-based line number in the source text, kept for error messages even though comment
		/// and blank lines are skipped.
		/// </summary>
		public int Number;
		public List<Line> Children = new List<Line>();
	}

	// What the host keeps while it hands one drawing over.
	class Host
	{
		public IfcClrExporter* Exporter;
		public IfcManagedExporter Managed;
		public IfcStore Model => Managed.Model;
		/// <summary>
		/// The faces set array of the faces line being built; ValueOf resolves vertex indices
		/// against it.
		/// </summary>
		public ManagedFacesSetArray Faces;
		/// <summary>
		/// Vertices added to Faces so far, so each new box or explicit point gets the next free
		/// index.
		/// </summary>
		public int Points;
		/// <summary>
		/// Labels of openings by entity name, filled by opening lines and read by later faces
		/// lines.
		/// </summary>
		public Dictionary<string, int> Labels = new Dictionary<string, int>();
		public IIfcSite Site;
		public IIfcBuilding Building;
	}

	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Keeps a stack of open parents: each line pops every entry indented as deep or deeper than
	/// itself, then attaches to what remains. Example: "a" at 0, "  b" at 2, " c" at 1 makes c a
	/// second child of a, not a child of b. The root's indent of -1 is never popped.
	/// </summary>
	internal static List<Line> Parse(string text)
	{
		var root = new Line { Indent = -1 };
		var stack = new Stack<Line>();
		stack.Push(root);
		string[] lines = text.Replace("\r", "").Split('\n');
		for (int n = 0; n < lines.Length; n++)
		{
			string s = lines[n].Replace("\t", "    ");
			if (s.Trim().Length == 0 || s.Trim().StartsWith("#"))
			{
				continue;
			}
			var line = new Line { Indent = s.Length - s.TrimStart().Length, Number = n + 1, Words = Split(s.Trim()) };
			while (stack.Peek().Indent >= line.Indent)
			{
				stack.Pop();
			}
			stack.Peek().Children.Add(line);
			stack.Push(line);
		}
		return root.Children;
	}

	// Words split by blanks; "..." keeps blanks (and may be empty).
	static string[] Split(string s)
	{
		var words = new List<string>();
		var word = new System.Text.StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in s + " ")
		{
			if (c == '"')
			{
				quoted = !quoted;
				any = true;
			}
			else if (char.IsWhiteSpace(c) && !quoted)
			{
				if (any)
				{
					words.Add(word.ToString());
				}
				word.Clear();
				any = false;
			}
			else
			{
				word.Append(c);
				any = true;
			}
		}
		return words.ToArray();
	}

	// ---------------------------------------------------------------- export

	internal static bool Export(string drawingText, string outPath, TextWriter log, bool keepEmpty = false)
	{
		List<Line> drawing = Parse(drawingText);
		var host = new Host();
		host.Exporter = (IfcClrExporter*)Module1.@new((ulong)sizeof(IfcClrExporter));
		Module1.CreateIfcClrExporter(host.Exporter);
		bool ok = true;
		try
		{
			host.Managed = Module1.ReadIfcManagedExporter((msclr.IfcExporterRoot*)Module1.GetExporterWrapperRef((std.ExporterWrapperPtr*)host.Exporter));
			// Each word after "header" is a field=value pair set by reflection on
			// HeaderAttributes; an unknown field throws out of Export.
			foreach (Line line in drawing.Where(l => l.Words[0] == "header"))
			{
				foreach (string pair in line.Words.Skip(1))
				{
					FieldInfo field = typeof(ManagedHeaderAttributes).GetField(Key(pair));
					if (field == null)
					{
						throw new FormatException("line " + line.Number + ": no header field " + Key(pair));
					}
					field.SetValue(host.Managed.HeaderAttributes, Value(pair));
				}
			}
			Line firstSite = drawing.FirstOrDefault(l => l.Words[0] == "site");
			// The model takes the second word of the first site line as its name, or an empty name
			// when there is no site line or the line has no name.
			fixed (char* siteName = firstSite != null && firstSite.Words.Length > 1 ? firstSite.Words[1] : "")
			{
				if (!Module1.CreateNamedModel(host.Exporter, siteName))
				{
					log.WriteLine("Error: the model was not created");
					return false;
				}
			}
			log.WriteLine("Model {0}", host.Model.SchemaVersion);
			if (firstSite == null)
			{
				Module1.CreateDefaultBuilding(host.Exporter);
			}
			// Site lines pass through here as well, so the first site line names the model above
			// and is then created here as an entity.
			foreach (Line line in drawing.Where(l => l.Words[0] != "header"))
			{
				// The highest label before the line; only products above it are reported. Example:
				// with a maximum of 120, products 121 and up count as added.
				int before = host.Model.Instances.Any() ? host.Model.Instances.Max(e => e.EntityLabel) : 0;
				try
				{
					string said = Element(host, line);
					var added = host.Model.Instances.OfType<IIfcProduct>().Where(e => e.EntityLabel > before).Select(e => e.GetType().Name + "#" + e.EntityLabel);
					// Check lines only report a result, so no added products are listed for them.
					log.WriteLine("{0} {1}{2}", line.Words[0], said, line.Words[0] == "check" ? "" : " -> " + (added.Any() ? string.Join(", ", added) : "nothing"));
				}
				catch (Exception ex)
				{
					log.WriteLine("{0} (line {1}) FAILED: {2}", line.Words[0], line.Number, Failure(ex));
					ok = false;
				}
			}
			fixed (char* name = outPath)
			{
				try
				{
					// The third argument is keepEmpty negated.
					Module1.SaveModelFile(host.Exporter, name, !keepEmpty);
				}
				catch (Exception ex)
				{
					log.WriteLine("Error: {0} was not written: {1}", outPath, Failure(ex));
					return false;
				}
			}
			// The file is checked on disk because SaveModelFile can return without throwing and
			// still not write it.
			log.WriteLine(File.Exists(outPath) ? "Saved " + outPath : "Error: " + outPath + " was not written");
			return ok && File.Exists(outPath);
		}
		finally
		{
			Module1.DestroyIfcClrExporter(host.Exporter);
			Module1.delete(host.Exporter, 8uL);
		}
	}

	/// <summary>
	/// Errors from reflected calls arrive wrapped in TargetInvocationException, so the inner
	/// exception is reported, together with the first stack frame that mentions dormeTro.
	/// </summary>
	static string Failure(Exception ex)
	{
		Exception inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
		string at = (inner.StackTrace ?? "").Split('\n').FirstOrDefault(s => s.Contains("dormeTro")) ?? "";
		return inner.GetType().Name + ": " + inner.Message + " " + at.Trim();
	}

	/// <summary>
	/// The word must contain '=': IndexOf gives -1 otherwise and Substring throws.
	/// </summary>
	static string Key(string pair)
	{
		return pair.Substring(0, pair.IndexOf('='));
	}

	/// <summary>
	/// Without '=', IndexOf + 1 is 0, so the whole word is returned.
	/// </summary>
	static string Value(string pair)
	{
		return pair.Substring(pair.IndexOf('=') + 1);
	}

	// One top-level line of the drawing: a spatial element, a check or a drawn element handed to the bridge.
	static string Element(Host host, Line line)
	{
		string kind = line.Words[0];
		string[] nums = line.Words.Skip(1).Where(w => !(w.Contains('=') && char.IsLetter(w[0]))).ToArray();
		if (kind == "check")
		{
			// "check assembly N" asks for an assembly; any other first word asks for a wire node
			// with id N.
			bool exists = nums[0] == "assembly" ? Module1.ExistsAssembly(host.Exporter, long.Parse(nums[1])) : Module1.ExistsWireNode(host.Exporter, long.Parse(nums[1]));
			return nums[0] + " " + nums[1] + (exists ? ": exists" : ": does not exist");
		}
		// The name is nums[0] for each spatial kind. A building also takes a long in nums[1] and a
		// guid in nums[2]; a storey takes Num(nums[1]) plus nums[2] and nums[3] as strings.
		if (kind == "site" || kind == "building" || kind == "storey")
		{
			// Not carried by the bridge: called on the managed exporter, as a managed host would.
			var spatialParams = new ManagedEntityParams(host.Managed);
			Fill(host, spatialParams, line, "IfcBuildingElementProxy");
			string guid = nums.Length > 2 ? nums[2] : "";
			if (kind == "site")
			{
				host.Site = host.Managed.CreateSite(spatialParams, nums[0], nums.Length > 1 ? nums[1] : "");
			}
			else if (kind == "building")
			{
				host.Building = host.Managed.CreateBuilding(spatialParams, nums[0], nums.Length > 1 ? long.Parse(nums[1]) : 0, host.Site, guid);
			}
			else
			{
				host.Managed.CreateStorey(spatialParams, nums[0], nums.Length > 2 ? nums[2] : "", nums.Length > 1 ? Num(nums[1]) : 0, host.Building, nums.Length > 3 ? nums[3] : "");
			}
			return nums[0];
		}
		// Pairs of a line kind and the IFC class it defaults to. Only even positions count as
		// kinds, so a line that begins with a class name, such as IfcWall at position 17, is
		// rejected.
		string[] defaults = { "faces", "IfcBuildingElementProxy", "opening", "IfcOpeningElement", "profile", "IfcBeam", "concrete", "IfcBuildingElementProxy",
			"plate", "IfcPlate", "bolt", "IfcMechanicalFastener", "weld", "IfcFastener", "rebar", "IfcReinforcingBar", "arcwall", "IfcWall",
			"grid", "IfcGrid", "solid", "IfcBuildingElementProxy", "assembly", "IfcElementAssembly" };
		int k = Array.IndexOf(defaults, kind);
		if (k < 0 || k % 2 != 0)
		{
			throw new FormatException("unknown line kind " + kind);
		}
		// The entity params the host hands in: a ClrEntityParamsImpl bound to the exporter.
		var paramsImpl = (ClrEntityParamsImpl*)Module1.@new(16uL);
		Module1.CreateEntityParamsImpl(paramsImpl, host.Exporter);
		std.EntityParamsPtr entityParams = new std.EntityParamsPtr { _Ptr = (ClrEntityParams*)paramsImpl };
		try
		{
			ManagedEntityParams p = Module1.GetManagedEntityParams(paramsImpl);
			// Set before Fill, so an isAssembly=... word on the line can still override it.
			p.isAssembly = kind == "assembly";
			Fill(host, p, line, defaults[k + 1]);
			string said = p.name;
			switch (kind)
			{
				case "faces":
					{
						var impl = (ClrFacesSetArrayImpl*)Module1.@new(16uL);
						Module1.CreateFacesSetArrayImpl(impl);
						std.FacesSetArrayPtr faces = new std.FacesSetArrayPtr { _Ptr = (ClrFacesSetArray*)impl };
						host.Faces = Module1.GetManagedFacesSetArray(impl);
						host.Points = 0;
						// The targets are rebuilt for each child line, so method lines always
						// reach the faces set added most recently; box lines are handled by Box
						// instead.
						Run(host, line.Children, () => new object[] { host.Faces, host.Faces.Count > 0 ? host.Faces[host.Faces.Count - 1] : null, p, p.propertySets }, l => l.Words[0] == "box" && Box(host, l, p.color));
						// The second positional word is either a numeric label or the name of an
						// earlier opening line; an unknown name throws KeyNotFoundException. The
						// first positional word is a long id, 0 when absent.
						int label = nums.Length > 1 ? (int.TryParse(nums[1], out int n) ? n : host.Labels[nums[1]]) : 0;
						Module1.CreateBuildingElement2(host.Exporter, &entityParams, &faces, nums.Length > 0 ? long.Parse(nums[0]) : 0, label);
						Module1.DestroyFacesSetArrayPtr(&faces);
						break;
					}
				case "opening":
				case "solid":
					{
						var impl = (ClrParametricSolidImpl*)Module1.@new(16uL);
						Module1.CreateParametricSolidImpl(impl);
						std.ParametricSolidPtr solid = new std.ParametricSolidPtr { _Ptr = (ClrParametricSolid*)impl };
						ManagedParametricSolid s = Module1.GetManagedParametricSolid(impl);
						Run(host, line.Children, () => new object[] { s, p, p.propertySets }, null);
						if (kind == "solid")
						{
							Module1.CreateParametricSolidElement(host.Exporter, &entityParams, &solid);
						}
						else
						{
							// An opening needs the id of its linked surface in nums[0], and
							// optionally a bool in nums[1].
							s.SetIdLinkSurface(long.Parse(nums[0]));
							int label = Module1.CreateOpeningElement(host.Exporter, &entityParams, &solid, nums.Length > 1 && bool.Parse(nums[1]));
							// Stored under the entity name so a later faces line can give this
							// name instead of the number.
							host.Labels[p.name] = label;
							said += " (label " + label + ")";
						}
						Module1.DestroyParametricSolidPtr(&solid);
						break;
					}
				case "profile":
				case "concrete":
					{
						// A native vector of curve groups, allocated and zeroed by hand. Each
						// "group" child pushes a new curve group into it, and that group's own
						// children run against it. After the Create call, each group is destroyed,
						// the vector's storage is freed, and the 24-byte vector itself is deleted.
						std.CurveGroupPtrVector* groups = (std.CurveGroupPtrVector*)Module1.@new((ulong)sizeof(std.CurveGroupPtrVector));
						*groups = default(std.CurveGroupPtrVector);
						var placementsImpl = (ClrPlacementsArrayImpl*)Module1.@new(16uL);
						Module1.CreatePlacementsArrayImpl(placementsImpl);
						std.PlacementsArrayPtr placements = new std.PlacementsArrayPtr { _Ptr = (ClrPlacementsArray*)placementsImpl };
						ManagedPlacementsArray planes = Module1.GetManagedPlacementsArray(placementsImpl);
						Run(host, line.Children, () => new object[] { planes, p, p.propertySets }, l =>
						{
							if (l.Words[0] != "group")
							{
								return false;
							}
							var groupImpl = (ClrCurveGroupImpl*)Module1.@new(16uL);
							Module1.CreateCurveGroupImpl(groupImpl);
							std.CurveGroupPtr group = new std.CurveGroupPtr { _Ptr = (ClrCurveGroup*)groupImpl };
							Module1.PushBack((std.CurveGroupPtr**)groups, &group, ulong.MaxValue / 8);
							ManagedCurveGroup g = Module1.GetManagedCurveGroup(groupImpl);
							Run(host, l.Children, () => new object[] { g }, null);
							return true;
						});
						if (kind == "profile")
						{
							Module1.CreateMetalProfileElement(host.Exporter, &entityParams, groups, Num(nums[0]), &placements);
						}
						else
						{
							Module1.CreateContinuousConcreteElement(host.Exporter, &entityParams, groups, Num(nums[0]));
						}
						for (std.CurveGroupPtr* g = groups->_Myfirst; g != groups->_Mylast; g++)
						{
							Module1.DestroyCurveGroupRange(g);
						}
						if (groups->_Myfirst != null)
						{
							Module1.DeallocateBytes(groups->_Myfirst, (ulong)(groups->_Myend - groups->_Myfirst) * 8);
						}
						Module1.delete(groups, 24uL);
						Module1.DestroyPlacementsArrayPtr(&placements);
						break;
					}
				case "plate":
				case "rebar":
					{
						var impl = (ClrCurveSegmentArrayImpl*)Module1.@new(16uL);
						Module1.CreateCurveSegmentArrayImpl(impl);
						std.CurveSegmentArrayPtr segments = new std.CurveSegmentArrayPtr { _Ptr = (ClrCurveSegmentArray*)impl };
						ManagedCurveSegmentArray a = Module1.GetManagedCurveSegmentArray(impl);
						Run(host, line.Children, () => new object[] { a, p, p.propertySets }, null);
						if (kind == "plate")
						{
							// A plate takes one number and an optional bool; a rebar needs three
							// numbers.
							Module1.CreateIronPlateElement(host.Exporter, &entityParams, &segments, Num(nums[0]), nums.Length > 1 && bool.Parse(nums[1]));
						}
						else
						{
							Module1.CreateReinforcingBarElement(host.Exporter, &entityParams, &segments, Num(nums[0]), Num(nums[1]), Num(nums[2]));
						}
						Module1.DestroyCurveSegmentArrayPtr(&segments);
						break;
					}
				case "bolt":
					{
						var impl = (ClrBoltJointParamsImpl*)Module1.@new(16uL);
						Module1.CreateBoltJointParamsImpl(impl);
						std.BoltJointParamsPtr bolt = new std.BoltJointParamsPtr { _Ptr = (ClrBoltJointParams*)impl };
						ManagedBoltJointParams b = Module1.GetManagedBoltJointParams(impl);
						Run(host, line.Children, () => new object[] { b, p, p.propertySets }, null);
						Module1.CreateBoltJointElement(host.Exporter, &entityParams, &bolt);
						Module1.DestroyBoltJointParamsPtr(&bolt);
						break;
					}
				case "weld":
					// Not carried by the bridge: called on the managed exporter with the same params.
					Run(host, line.Children, () => new object[] { p, p.propertySets }, null);
					// Two positional vectors written as x,y,z, then two numbers.
					host.Managed.CreateWeldSeam(p, (XbimVector3D)ValueOf(nums[0], typeof(XbimVector3D), host), (XbimVector3D)ValueOf(nums[1], typeof(XbimVector3D), host), Num(nums[2]), Num(nums[3]));
					break;
				case "arcwall":
					Run(host, line.Children, () => new object[] { p, p.propertySets }, null);
					// Four numbers and an optional long id, 0 when missing.
					Module1.CreateArcWallElement(host.Exporter, &entityParams, Num(nums[0]), Num(nums[1]), Num(nums[2]), Num(nums[3]), nums.Length > 4 ? long.Parse(nums[4]) : 0);
					break;
				case "grid":
					Grid(host, line, p, &entityParams, nums);
					break;
				case "assembly":
					Run(host, line.Children, () => new object[] { p, p.propertySets }, null);
					Module1.CreateElementAssemblyElement(host.Exporter, &entityParams);
					break;
			}
			return said;
		}
		finally
		{
			Module1.DestroyEntityParamsPtr(&entityParams);
		}
	}

	// Coordinate grid: lines "x|y|z <values>" and "xtags|ytags <tags>" build the host's vectors.
	static void Grid(Host host, Line line, ManagedEntityParams p, std.EntityParamsPtr* entityParams, string[] nums)
	{
		// the host's vectors: three of doubles, two of wchar_t* (5 x 24 bytes)
		byte* vectors = (byte*)Module1.@new(120uL);
		new Span<byte>(vectors, 120).Clear();
		std.DoubleVector* x = (std.DoubleVector*)vectors, y = x + 1, z = x + 2;
		std.CharPtrVector* xTags = (std.CharPtrVector*)(vectors + 72), yTags = xTags + 1;
		var strings = new List<IntPtr>();
		Run(host, line.Children, () => new object[] { p, p.propertySets }, l =>
		{
			string w = l.Words[0];
			bool axis = w == "x" || w == "y" || w == "z", tags = w == "xtags" || w == "ytags";
			foreach (string v in l.Words.Skip(1).Where(v => axis || tags))
			{
				if (axis)
				{
					double d = Num(v);
					Module1.PushDouble(w == "x" ? x : w == "y" ? y : z, &d);
				}
				else
				{
					IntPtr s = Marshal.StringToHGlobalUni(v);
					strings.Add(s);
					nint ptr = s;
					Module1.PushBack((nint**)(w == "xtags" ? xTags : yTags), &ptr, ulong.MaxValue / 8);
				}
			}
			// Lines that are neither axis nor tag lines return false here, so Run hands them to
			// Call as method lines.
			return axis || tags;
		});
		Module1.CreateCoordinateGridElement(host.Exporter, entityParams, x, y, z, xTags, yTags, Num(nums[0]), Num(nums[1]));
		Module1.TidyDoubles(x);
		Module1.TidyDoubles(y);
		Module1.TidyDoubles(z);
		FreeTags(xTags);
		FreeTags(yTags);
		Module1.delete(vectors, 120uL);
		strings.ForEach(Marshal.FreeHGlobal);
	}

	/// <summary>
	/// Frees only the vector's storage; the strings it pointed to are released separately by the
	/// caller.
	/// </summary>
	static void FreeTags(std.CharPtrVector* tags)
	{
		if (tags->_Myfirst != null)
		{
			Module1.DeallocateBytes(tags->_Myfirst, (ulong)(tags->_Myend - tags->_Myfirst) * 8);
		}
	}

	// "box dx dy dz [x,y,z]": a faces set of 12 triangles, through the same calls as the lines would make.
	static bool Box(Host host, Line l, XbimColour colour)
	{
		double[] d = l.Words.Skip(1).Take(3).Select(Num).ToArray();
		// An optional fifth word x,y,z moves the box; otherwise it starts at the origin.
		XbimPoint3D o = l.Words.Length > 4 ? (XbimPoint3D)ValueOf(l.Words[4], typeof(XbimPoint3D), host) : new XbimPoint3D(0, 0, 0);
		host.Faces.AddManagedFacesSet();
		int b = host.Points;
		for (int i = 0; i < 8; i++)
		{
			host.Faces.AddPointByVertIndex(host.Model, b + i, o.X + ((i + 1) / 2 % 2) * d[0], o.Y + (i / 2 % 2) * d[1], o.Z + (i / 4) * d[2]);
		}
		host.Points += 8;
		int[] quads = { 0, 3, 2, 1, 4, 5, 6, 7, 0, 1, 5, 4, 1, 2, 6, 5, 2, 3, 7, 6, 3, 0, 4, 7 };
		ManagedFacesSet set = host.Faces[host.Faces.Count - 1];
		set.SetColor(host.Model, colour.Red, colour.Green, colour.Blue);
		for (int q = 0; q < quads.Length; q += 4)
		{
			set.AddFace(host.Model, host.Faces.GetPointByVertIndex(b + quads[q]), host.Faces.GetPointByVertIndex(b + quads[q + 1]), host.Faces.GetPointByVertIndex(b + quads[q + 2]));
			set.AddFace(host.Model, host.Faces.GetPointByVertIndex(b + quads[q]), host.Faces.GetPointByVertIndex(b + quads[q + 2]), host.Faces.GetPointByVertIndex(b + quads[q + 3]));
		}
		return true;
	}

	// The params every element gets, then the line's field=value words (ifc=<IFC class> picks the class).
	static void Fill(Host host, ManagedEntityParams p, Line line, string kindClass)
	{
		string ifcClass = kindClass;
		foreach (PropertyInfo prop in typeof(ManagedEntityParams).GetProperties().Where(pr => pr.PropertyType == typeof(string) && pr.CanWrite))
		{
			prop.SetValue(p, "");
		}
		p.color = new XbimColour("", 0.5, 0.5, 0.5);
		p.position = new XbimPoint3D(0, 0, 0);
		p.vZ = new XbimVector3D(0, 0, 1);
		p.vX = new XbimVector3D(1, 0, 0);
		p.scaleFactors = new XbimVector3D(1, 1, 1);
		foreach (string pair in line.Words.Skip(1).Where(w => w.Contains('=') && char.IsLetter(w[0])))
		{
			string key = Key(pair);
			if (key == "ifc")
			{
				ifcClass = Value(pair);
				continue;
			}
			MemberInfo member = typeof(ManagedEntityParams).GetMember(key).FirstOrDefault();
			Type type = (member as PropertyInfo)?.PropertyType ?? (member as FieldInfo)?.FieldType;
			object value = type == null ? null : ValueOf(Value(pair), type, host);
			if (value == null)
			{
				throw new FormatException("line " + line.Number + ": " + pair + " is no field of the entity params");
			}
			if (member is PropertyInfo pi)
			{
				pi.SetValue(p, value);
			}
			else
			{
				((FieldInfo)member).SetValue(p, value);
			}
		}
		IfcSharedEnums.IfcTypeEnum fallback;
		if (!Enum.TryParse(ifcClass, out fallback) && !Enum.TryParse(kindClass, out fallback))
		{
			fallback = IfcSharedEnums.IfcTypeEnum.IfcBuildingElementProxy;
		}
		p.SetClassType(ifcClass, fallback);
	}

	static double Num(string s)
	{
		return double.Parse(s, Inv);
	}

	// Runs builder lines: each names a method of the first target that has it (or a verb the caller knows).
	static void Run(Host host, List<Line> lines, Func<object[]> targets, Func<Line, bool> verb)
	{
		foreach (Line line in lines)
		{
			if (verb == null || !verb(line))
			{
				Call(host, line, targets());
			}
		}
	}

	/// <summary>
	/// Tries each non-null target in order, and each overload of the named method, invoking the
	/// first whose arguments all parse. Explicit AddPointByVertIndex calls increase host.Points so
	/// later boxes keep numbering after them. If no "$" was used, the child lines go to the
	/// returned object, with ParametricGroup and ParametricArray unwrapped to their subEnts.
	/// </summary>
	static object Call(Host host, Line line, object[] targets)
	{
		foreach (object target in targets.Where(t => t != null))
		{
			foreach (MethodInfo m in target.GetType().GetMethods().Where(m => m.Name == line.Words[0]))
			{
				bool blocks;
				object[] args = Args(host, m.GetParameters(), line, out blocks);
				if (args == null)
				{
					continue;
				}
				object result = m.Invoke(target, args);
				if (m.Name == "AddPointByVertIndex")
				{
					host.Points++;
				}
				if (!blocks && line.Children.Count > 0)
				{
					// Lines below a call that returns a builder (group, array, property set...) go to it.
					object inner = result is ParametricGroup g ? g.subEnts : result is ParametricArray a ? a.subEnts : result;
					Run(host, line.Children, () => new[] { inner }, null);
				}
				return result;
			}
		}
		throw new FormatException("line " + line.Number + ": no method " + line.Words[0] + " of " + string.Join("/", targets.Where(t => t != null).Select(t => t.GetType().Name)) + " takes these arguments");
	}

	// Arguments by the parameter types; "$" stands for an object built from the lines below (blocks split by "--").
	static object[] Args(Host host, ParameterInfo[] ps, Line line, out bool usesBlocks)
	{
		var blocks = new List<List<Line>> { new List<Line>() };
		foreach (Line child in line.Children)
		{
			if (child.Words[0] == "--")
			{
				blocks.Add(new List<Line>());
			}
			else
			{
				blocks[blocks.Count - 1].Add(child);
			}
		}
		usesBlocks = false;
		var args = new object[ps.Length];
		int w = 1, block = 0;
		for (int i = 0; i < ps.Length; i++)
		{
			Type t = ps[i].ParameterType;
			if (t == typeof(IfcStore))
			{
				args[i] = host.Model;
				continue;
			}
			bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			if (w < line.Words.Length && line.Words[w] == "$")
			{
				if (block >= blocks.Count || (args[i] = Composite(host, t, blocks[block++])) == null)
				{
					return null;
				}
				usesBlocks = true;
				w++;
				continue;
			}
			if (list && i == ps.Length - 1 && t != typeof(List<Facet>))
			{
				// a list last: the rest of the words
				var items = (System.Collections.IList)Activator.CreateInstance(t);
				for (; w < line.Words.Length; w++)
				{
					object item = ValueOf(line.Words[w], t.GetGenericArguments()[0], host);
					if (item == null)
					{
						return null;
					}
					items.Add(item);
				}
				args[i] = items;
				continue;
			}
			if (w >= line.Words.Length)
			{
				if (!ps[i].HasDefaultValue)
				{
					return null;
				}
				args[i] = ps[i].DefaultValue;
				continue;
			}
			if ((args[i] = ValueOf(line.Words[w++], t, host)) == null)
			{
				return null;
			}
		}
		return w == line.Words.Length ? args : null;
	}

	/// <summary>
	/// Builds the object a "$" stands for. Curve segment arrays and hatch patterns are created
	/// empty, and the block's lines run against them. For a List&lt;Facet&gt;, each line is one
	/// facet: points if its first word contains a comma, otherwise vertex indices. Any other list
	/// collects every word of the block. Other types return null, which rejects the overload.
	/// </summary>
	static object Composite(Host host, Type t, List<Line> lines)
	{
		if (t == typeof(ManagedCurveSegmentArray) || t == typeof(HatchPattern))
		{
			object built = Activator.CreateInstance(t);
			Run(host, lines, () => new[] { built }, null);
			return built;
		}
		if (t == typeof(List<Facet>))
		{
			// a line a facet: points x,y,z or vertex indices
			return lines.Select(l => l.Words[0].Contains(',') ? new Facet(l.Words.Select(v => (XbimPoint3D)ValueOf(v, typeof(XbimPoint3D), host)).ToList()) : new Facet(l.Words.Select(int.Parse).ToList())).ToList();
		}
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
		{
			var items = (System.Collections.IList)Activator.CreateInstance(t);
			foreach (string v in lines.SelectMany(l => l.Words))
			{
				items.Add(ValueOf(v, t.GetGenericArguments()[0], host));
			}
			return items;
		}
		return null;
	}

	// One word as a value of the type, or null when it is not one.
	static object ValueOf(string s, Type t, Host host)
	{
		double d;
		long l;
		if (t == typeof(string))
		{
			return s;
		}
		if (t == typeof(bool))
		{
			return bool.TryParse(s, out bool b) ? b : null;
		}
		if (t == typeof(double))
		{
			return double.TryParse(s, NumberStyles.Float, Inv, out d) ? d : null;
		}
		if (t == typeof(int) || t == typeof(long))
		{
			return long.TryParse(s, NumberStyles.Integer, Inv, out l) ? Convert.ChangeType(l, t) : null;
		}
		if (t.IsEnum)
		{
			return Enum.TryParse(t, s, out object e) ? e : null;
		}
		if (t == typeof(IIfcCartesianPoint))
		{
			return host.Faces != null && int.TryParse(s, out int index) ? host.Faces.GetPointByVertIndex(index) : null;
		}
		string[] parts = s.Split(',');
		double[] v = parts.Select(x => double.TryParse(x, NumberStyles.Float, Inv, out d) ? d : double.NaN).ToArray();
		if (v.Length < 3 || v.Any(double.IsNaN))
		{
			return null;
		}
		if (t == typeof(XbimPoint3D))
		{
			return v.Length == 3 ? new XbimPoint3D(v[0], v[1], v[2]) : null;
		}
		if (t == typeof(XbimVector3D))
		{
			return v.Length == 3 ? new XbimVector3D(v[0], v[1], v[2]) : null;
		}
		if (t == typeof(XbimColour))
		{
			return new XbimColour("", v[0], v[1], v[2], v.Length > 3 ? v[3] : 1.0);
		}
		return null;
	}

	// ---------------------------------------------------------------- import

	// options: no-empty-params, no-asm, module=<dir>[,<version>], filter=<IFC class>,
	// param=<name>|<value>|<condition>, group=<name>|<value>|<condition> (AddFilterParameter to the last filter).
	internal static bool Import(string ifcPath, string[] options, TextWriter output)
	{
		IfcClrImporter* importer = (IfcClrImporter*)Module1.@new((ulong)sizeof(IfcClrImporter));
		fixed (char* path = ifcPath)
		{
			Module1.CreateIfcClrImporter(importer, path);
		}
		try
		{
			if (!Module1.IsSuccessful(importer))
			{
				output.WriteLine("Error: cannot open " + ifcPath);
				return false;
			}
			IfcManagedImporter managed = Module1.GetIfcImporter((msclr.IfcImporterRoot*)Module1.GetImporterWrapperRef((std.ImporterWrapperPtr*)importer));
			// The default module is the application directory and this assembly's version, joined
			// by a comma.
			string module = AppContext.BaseDirectory + "," + typeof(IfcCommands).Assembly.GetName().Version;
			Module1.SetNeedEmptyParamsFlag(importer, !options.Contains("no-empty-params"));
			Module1.SetNeedToCreateAsmFlag(importer, !options.Contains("no-asm"));
			foreach (string option in options.Where(o => o.Contains('=')))
			{
				string[] v = Value(option).Split('|');
				// All three parts are pinned for every option, with missing parts left empty, so
				// any case of the switch can use them.
				fixed (char* a = v[0], b = v.Length > 1 ? v[1] : "", c = v.Length > 2 ? v[2] : "")
				{
					switch (Key(option))
					{
						case "module":
							// A value without a comma gets one appended, so the split at the last
							// comma gives the directory and an empty version.
							module = Value(option) + (option.Contains(',') ? "" : ",");
							break;
						case "filter":
							Module1.SetFilterName(importer, a);
							break;
						case "param":
						case "group":
							Module1.AddFilterParameter(importer, a, b, c, Key(option) == "group");
							break;
					}
				}
			}
			fixed (char* dir = module.Substring(0, module.LastIndexOf(',')), version = module.Substring(module.LastIndexOf(',') + 1))
			{
				Module1.SetModuleDirAndVersion(importer, dir, version);
			}
			output.WriteLine("Opened {0}: {1}", ifcPath, managed.Model.SchemaVersion);
			output.WriteLine("Walls: {0}", Module1.GetWallCount(importer));
			int count = Module1.GetEntityCount(importer);
			output.WriteLine("Entities: {0}, grids: {1}", count, managed.GetGridsCount());
			output.WriteLine("File property sets: {0}", string.Join(", ", managed.GetIFCParams(false).propertySets.Cast<ManagedPropertySet>().Select(s => s.name)));
			for (int i = 0; i < count; i++)
			{
				string type = managed.GetEntityType(i);
				ManagedEntityParams p = managed.GetEntityParams(i);
				bool enabled = managed.IsEnabledEntity(i);
				output.WriteLine("[{0}] {1} \"{2}\" {3}", i, type, p.name, enabled ? "enabled" : "disabled by the filters");
				output.WriteLine("    globalId={0} parSolidType={1} material=\"{2}\" position={3} mark=\"{4}\"", p.globalId, p.parSolidType, p.materialName, P(p.position), p.productMark);
				foreach (ManagedPropertySet set in p.propertySets)
				{
					output.WriteLine("    {0}: {1}", set.name, string.Join("; ", set.Cast<ManagedProperty>().Select(pr => pr.name + "=" + pr.nominalValue + (string.IsNullOrEmpty(pr.unit) ? "" : " " + pr.unit))));
				}
				if (!enabled)
				{
					continue;
				}
				// the id the host gives the element it draws
				long hostId = i + 1;
				try
				{
					if (type == "IfcGrid")
					{
						ManagedCoordinateGrid grid = managed.GetGrid(i);
						output.WriteLine(grid == null ? "    grid: none" : string.Format("    grid x: {0}; y: {1}; z: {2}", Axes(grid.xAxis, grid.xLabels), Axes(grid.yAxis, grid.yLabels), Axes(grid.zAxis, grid.zLabels)));
						continue;
					}
					ManagedParametricSolid solids = managed.GetEntitySolids(i);
					SubEnts(solids, "    ", output);
					// Only sub-entities with a non-zero opening role are registered as opening
					// structures under the host id.
					if (solids.openingRole != 0)
					{
						Module1.AddOpeningStructure(importer, i, hostId, solids.openingRole);
					}
					Module1.SetEntityIdToAssembly(importer, hostId);
					// Flow terminals are matched by global id and also given a node id.
					if (managed.Model.Instances.OfType<IIfcFlowTerminal>().Any(e => e.GlobalId == p.globalId))
					{
						Module1.SetNodeIdValue(importer, hostId);
					}
				}
				catch (Exception ex)
				{
					output.WriteLine("    FAILED: {0}", Failure(ex));
				}
			}
			for (int s = 0; s < Module1.GetSurfaceWithLinkCount(importer); s++)
			{
				output.WriteLine("Surface {0} holds: {1}", Module1.GetSurfaceId2(importer, s), string.Join(", ", Enumerable.Range(0, Module1.GetLinkedElementCount(importer, s)).Select(k => Module1.GetLinkedElementId(importer, s, k))));
			}
			int assemblies = Module1.GetAssemblyCount(importer);
			output.WriteLine("Assemblies: {0}", assemblies);
			for (int a = 0; a < assemblies; a++)
			{
				Module1.SelectAssembly(importer, a);
				PrintAssembly(importer, managed, "  ", output);
			}
			// ".ifc" is found case-insensitively and cut off before the suffix is appended:
			// "a/b.IFC" gives "a/b. Отчет об импорте.txt". Without ".ifc", Math.Max makes the
			// prefix empty.
			string report = ifcPath.Substring(0, Math.Max(0, ifcPath.ToLower().LastIndexOf(".ifc"))) + ". Отчет об импорте.txt";
			output.WriteLine(File.Exists(report) ? "Report: " + report : "Report: not written");
			return true;
		}
		finally
		{
			Module1.DestroyIfcClrImporter(importer);
			Module1.delete(importer, 8uL);
		}
	}

	/// <summary>
	/// Prints the assembly the importer currently has selected, then enters each nested assembly,
	/// prints it and exits again, so the parent stays selected for the next index n.
	/// </summary>
	static void PrintAssembly(IfcClrImporter* importer, IfcManagedImporter managed, string indent, TextWriter output)
	{
		MSAssembly asm = managed.m_curAsm;
		output.WriteLine("{0}{1} \"{2}\": parts {3}", indent, asm.GetParams().ifcType, asm.GetParams().name, string.Join(", ", asm.GetMsIdsList()));
		for (int n = 0; n < Module1.GetCurrentAssemblyCount(importer); n++)
		{
			Module1.EnterInternalAssembly(importer, n);
			PrintAssembly(importer, managed, indent + "  ", output);
			Module1.ExitToParentAssembly(importer);
		}
	}

	/// <summary>
	/// A getter that throws NullReferenceException is counted as 0.
	/// </summary>
	static int Try(Func<int> count)
	{
		try
		{
			return count();
		}
		catch (NullReferenceException)
		{
			return 0;
		}
	}

	static string P(XbimPoint3D p)
	{
		return string.Format(Inv, "{0:0.##},{1:0.##},{2:0.##}", p.X, p.Y, p.Z);
	}

	/// <summary>
	/// Each value is followed by its label in parentheses when one exists: values 0 and 6000 with
	/// labels A and B give "0(A) 6000(B)".
	/// </summary>
	static string Axes(List<double> values, List<string> labels)
	{
		return string.Join(" ", values.Select((v, i) => v.ToString("0.##", Inv) + (i < labels.Count && !string.IsNullOrEmpty(labels[i]) ? "(" + labels[i] + ")" : "")));
	}

	// Each sub-entity: its type and its non-zero sizes (mm); groups, arrays and booleans with their parts.
	static void SubEnts(IEnumerable<ParametricSubEnt> subEnts, string indent, TextWriter output)
	{
		foreach (ParametricSubEnt s in subEnts)
		{
			var sizes = typeof(ParametricSubEnt).GetMethods().Where(m => m.Name.StartsWith("Get") && m.ReturnType == typeof(double) && m.GetParameters().Length == 0)
				.Select(m => { try { return m.Name.Substring(3) + "=" + ((double)m.Invoke(s, null)).ToString("0.##", Inv); } catch (TargetInvocationException) { return null; } })
				.Where(x => x != null && !x.EndsWith("=0"));
			int facets = Try(() => s.GetFacetsCount()), verts = Try(() => s.GetVerts()?.Count ?? 0), curves = Try(() => s.GetCurvesArray()?.Count() ?? 0);
			output.WriteLine("{0}{1} {2}{3}{4}{5}", indent, s.GetTypeName(), string.Join(" ", sizes), facets > 0 ? " facets=" + facets : "", verts > 0 ? " vertices=" + verts : "", curves > 0 ? " curves=" + curves : "");
			SubEnts(new[] { s.GetFirstOperand(), s.GetSecondOperand() }.Where(o => o != null), indent + "  ", output);
			if (s.GetBranch() != null)
			{
				SubEnts(s.GetBranch(), indent + "  ", output);
			}
		}
	}
}
