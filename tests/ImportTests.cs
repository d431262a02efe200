/*
 * Tests the import side against small STEP files written to the temp folder. Write, Box, Shape,
 * Cube and Placement assemble the entity text, with each helper taking fixed instance numbers
 * counted from its first argument. The tests then read a file either through IfcCommands.Import,
 * whose text output they search, or through IfcManagedImporter directly. Most importer tests
 * follow the host's order of calls: GetEntitiesCount, then GetEntityParams and GetEntitySolids for
 * each index, with node ids, filters or opening structures set in between. Building and Filtered
 * are written once, when the class is first used, and are shared by every test that names them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using dormeTro;
using Xunit;

namespace Tests
{
    // The import jobs (16-24) as the example plays the host: IfcCommands.Import through the bridge, or the IfcManagedImporter calls it makes.
    public class ImportTests
    {
        /// <summary>
        /// Formats a number with at least one decimal digit and the invariant culture, so that it
        /// reads as a STEP real. For example, 5000 gives "5000.0", 0.2 gives "0.2" and 0.1234 gives
        /// "0.123".
        /// </summary>
        static string R(double d) => d.ToString("0.0##", CultureInfo.InvariantCulture);

        // A STEP file: project, context #2, units #5 (length) and #19 (radian), origin #4/#6, placement #7, z axis #8, 2D placement #9.
        static string Write(string data, bool metres = false)
        {
            // The header declares IFC4. With metres the length unit has no prefix; otherwise it is
            // MILLI, so the same numbers mean metres or millimetres. The caller's data goes
            // between the fixed instances #1 to #19 and ENDSEC.
            string path = Path.Combine(Path.GetTempPath(), "import-" + Path.GetRandomFileName() + ".ifc");
            File.WriteAllText(path, "ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION((''),'2;1');\nFILE_NAME('','',(''),(''),'','','');\nFILE_SCHEMA(('IFC4'));\nENDSEC;\nDATA;\n" +
                "#1=IFCPROJECT('P',$,'P',$,$,$,$,(#2),#3);#2=IFCGEOMETRICREPRESENTATIONCONTEXT('Body','Model',3,1.E-05,#4,$);#3=IFCUNITASSIGNMENT((#5,#19));#19=IFCSIUNIT($,.PLANEANGLEUNIT.,$,.RADIAN.);\n" +
                "#4=IFCAXIS2PLACEMENT3D(#6,$,$);#5=IFCSIUNIT($,.LENGTHUNIT.," + (metres ? "$" : ".MILLI.") + ",.METRE.);#6=IFCCARTESIANPOINT((0.,0.,0.));\n" +
                "#7=IFCLOCALPLACEMENT($,#4);#8=IFCDIRECTION((0.,0.,1.));#9=IFCAXIS2PLACEMENT2D(#10,$);#10=IFCCARTESIANPOINT((0.,0.));\n" + data + "\nENDSEC;\nEND-ISO-10303-21;\n");
            return path;
        }

        // #n+3 is the product shape of item #n+1 (an extruded rectangle x by y, depth z, profile placed at pos).
        static string Box(int n, double x, double y, double z, string pos = "#9") =>
            $"#{n}=IFCRECTANGLEPROFILEDEF(.AREA.,$,{pos},{R(x)},{R(y)});#{n + 1}=IFCEXTRUDEDAREASOLID(#{n},#4,#8,{R(z)});" + Shape(n + 2, "#" + (n + 1));

        /// <summary>
        /// Puts the items into a Body representation of context #2 at #n, with its product shape at
        /// #n+1. Products reference the #n+1 instance.
        /// </summary>
        static string Shape(int n, string items) => $"#{n}=IFCSHAPEREPRESENTATION(#2,'Body','Body',({items}));#{n + 1}=IFCPRODUCTDEFINITIONSHAPE($,$,(#{n}));\n";

        // #n+9 is the product shape of a polygonal face set: the box from (a, b, c) of size x, y, z.
        static string Cube(int n, double a, double b, double c, double x, double y, double z)
        {
            // The eight corners of a unit cube are scaled by x, y and z and moved by (a, b, c).
            // Their order here fixes the one-based indices that the faces use.
            var p = new[] { (0, 0, 0), (1, 0, 0), (1, 1, 0), (0, 1, 0), (0, 0, 1), (1, 0, 1), (1, 1, 1), (0, 1, 1) }.Select(q => $"({R(a + q.Item1 * x)},{R(b + q.Item2 * y)},{R(c + q.Item3 * z)})");
            // Each face lists four one-based corner indices: bottom, top, then the four sides.
            string[] faces = { "1,4,3,2", "5,6,7,8", "1,2,6,5", "2,3,7,6", "3,4,8,7", "4,1,5,8" };
            // The faces take #n+1 to #n+6, the face set takes #n+7, and Shape takes #n+8 and #n+9.
            // For example, Cube(20, ...) fills #20 to #29, with its shape representation at #28.
            return $"#{n}=IFCCARTESIANPOINTLIST3D(({string.Join(",", p)}));" + string.Concat(faces.Select((f, i) => $"#{n + 1 + i}=IFCINDEXEDPOLYGONALFACE(({f}));")) +
                $"#{n + 7}=IFCPOLYGONALFACESET(#{n},.T.,({string.Join(",", Enumerable.Range(n + 1, 6).Select(i => "#" + i))}),$);" + Shape(n + 8, "#" + (n + 7));
        }

        /// <summary>
        /// Writes the point at #n, the axis placement at #n+1 and the local placement at #n+2,
        /// relative to relTo, which defaults to the world placement #7. For example, Placement(34,
        /// 1000, 0, 0) gives #36 at (1000, 0, 0).
        /// </summary>
        static string Placement(int n, double x, double y, double z, string relTo = "#7") =>
            $"#{n}=IFCCARTESIANPOINT(({R(x)},{R(y)},{R(z)}));#{n + 1}=IFCAXIS2PLACEMENT3D(#{n},$,$);#{n + 2}=IFCLOCALPLACEMENT({relTo},#{n + 1});\n";

        // Entities: [0] N1 node without a representation, [1] N2 node, [2] W1 wall, [3] D1 door, [4] P1, [5] P2, [6] B1, [7] C1 cable.
        // W1 has an opening O1 filled by D1 and a recess O2 without a filling; A1 = { A2 = { P1, P2 }, B1 }.
        static readonly string Building = Write(
            "#11=IFCAXIS2PLACEMENT2D(#12,$);#12=IFCCARTESIANPOINT((2500.,100.));#13=IFCAXIS2PLACEMENT2D(#14,$);#14=IFCCARTESIANPOINT((500.,100.));\n" +
            "#15=IFCAXIS2PLACEMENT2D(#16,$);#16=IFCCARTESIANPOINT((500.,25.));#17=IFCAXIS2PLACEMENT2D(#18,$);#18=IFCCARTESIANPOINT((200.,100.));\n" +
            Box(20, 5000, 200, 3000, "#11") + "#24=IFCWALL('W1',$,'Стена',$,$,#7,#23);\n" +
            Box(30, 1000, 200, 2100, "#13") + Placement(34, 1000, 0, 0) + "#37=IFCOPENINGELEMENT('O1',$,'Проем',$,$,#36,#33);#38=IFCRELVOIDSELEMENT('V1',$,$,$,#24,#37);\n" +
            Box(40, 1000, 50, 2100, "#15") + "#44=IFCDOOR('D1',$,'Дверь',$,$,#36,#43);#45=IFCRELFILLSELEMENT('F1',$,$,$,#37,#44);\n" +
            Box(46, 400, 200, 400, "#17") + Placement(50, 3000, 0, 1000) + "#53=IFCOPENINGELEMENT('O2',$,'Ниша',$,$,#52,#49);#54=IFCRELVOIDSELEMENT('V2',$,$,$,#24,#53);\n" +
            "#60=IFCPROPERTYSINGLEVALUE('FireRating',$,IFCLABEL('REI 150'),$);#61=IFCPROPERTYSINGLEVALUE('Width',$,IFCLENGTHMEASURE(200.),$);#59=IFCPROPERTYSINGLEVALUE('Пусто',$,$,$);\n" +
            "#62=IFCPROPERTYSET('S1',$,'Pset_WallCommon',$,(#60,#61,#59));#63=IFCRELDEFINESBYPROPERTIES('R1',$,$,$,(#24),#62);\n" +
            "#64=IFCQUANTITYLENGTH('Length',$,$,5000.);#65=IFCELEMENTQUANTITY('Q1',$,'Qto',$,$,(#64));#66=IFCRELDEFINESBYPROPERTIES('R2',$,$,$,(#24),#65);\n" +
            "#67=IFCPROPERTYSINGLEVALUE('Тип',$,IFCLABEL('Несущая'),$);#68=IFCPROPERTYSET('S2',$,'Тип стены',$,(#67));#69=IFCWALLTYPE('T1',$,'Т',$,$,(#68));\n" +
            "#70=IFCRELDEFINESBYTYPE('R3',$,$,$,(#24),#69);#71=IFCMATERIAL('Бетон');#72=IFCRELASSOCIATESMATERIAL('R4',$,$,$,(#24),#71);\n" +
            "#73=IFCSIMPLEPROPERTYTEMPLATE('ST',$,'Марка',$);#74=IFCPROPERTYSETTEMPLATE('PT',$,'Шаблон',$,$,$,(#73));\n" +
            "#80=IFCELEMENTASSEMBLY('A1',$,'Ферма',$,$,#7);#81=IFCELEMENTASSEMBLY('A2',$,'Узел',$,$,#7);#82=IFCPLATE('P1',$,'Пластина 1',$,$,#7,#43);\n" +
            "#83=IFCPLATE('P2',$,'Пластина 2',$,$,#7,#43);#84=IFCBEAM('B1',$,'Пояс',$,$,#7,#43);#85=IFCRELAGGREGATES('G1',$,$,$,#80,(#81,#84));#86=IFCRELAGGREGATES('G2',$,$,$,#81,(#82,#83));\n" +
            "#90=IFCFLOWTERMINAL('N1',$,'Узел 1',$,$,#7);#91=IFCFLOWTERMINAL('N2',$,'Узел 2',$,$,#7,#43);#92=IFCPOLYLINE((#6,#93));#93=IFCCARTESIANPOINT((1000.,0.,0.));\n" +
            Shape(94, "#92") + "#96=IFCCABLESEGMENT('C1',$,'Кабель',$,$,#7,#95);#97=IFCRELCONNECTSELEMENTS('K1',$,$,$,$,#96,#90);#98=IFCRELCONNECTSELEMENTS('K2',$,$,$,$,#96,#91);");

        static string Import(string path, params string[] options)
        {
            // The collected output is the failure message when Import returns false or prints
            // FAILED. Otherwise the output is returned for the string checks.
            var output = new StringWriter();
            Assert.True(IfcCommands.Import(path, options, output), output.ToString());
            Assert.DoesNotContain("FAILED", output.ToString());
            return output.ToString();
        }

        static ManagedParametricSolid Solids(IfcManagedImporter importer, int i)
        {
            // Parameters are read before the solids of entity i, the order in which the host calls
            // them.
            importer.GetEntityParams(i);
            return importer.GetEntitySolids(i);
        }

        /// <summary>
        /// Passes when the sum of the absolute coordinate differences between p and (x, y, z) is
        /// under 1e-6. The text of p becomes the failure message.
        /// </summary>
        static void Near(double x, double y, double z, Xbim.Common.Geometry.XbimPoint3D p) => Assert.True(Math.Abs(p.X - x) + Math.Abs(p.Y - y) + Math.Abs(p.Z - z) < 1e-6, p.ToString());

        [Fact]
        public void Job16_OpensAnIfcFileAndRefusesOtherFiles()
        {
            // The wall's property set has one property with no value. By default it is listed with
            // nothing after the equals sign. The no-empty-params option drops it, and no-asm
            // reports no assemblies.
            string text = Import(Building);
            Assert.Contains("Opened " + Building + ": Ifc4", text);
            Assert.Contains("Pset_WallCommon: FireRating=REI 150; Width=200; Пусто=", text);
            Assert.DoesNotContain("Пусто", Import(Building, "no-empty-params"));
            Assert.Contains("Assemblies: 0", Import(Building, "no-asm"));

            // A temp file holding plain text: Import returns false and reports that it cannot open
            // the file.
            string notIfc = Path.GetTempFileName();
            File.WriteAllText(notIfc, "not a model");
            var output = new StringWriter();
            Assert.False(IfcCommands.Import(notIfc, new string[0], output));
            Assert.Contains("Error: cannot open", output.ToString());
        }

        [Fact]
        public void Job17_CountsEntitiesWithoutOpeningsAndWithNodesWithoutShape()
        {
            // The two openings are not counted as entities, while the terminal N1 is counted even
            // though it has no representation. The wall is at index 2 and the cable at index 7.
            string text = Import(Building);
            Assert.Contains("Walls: 1", text);
            Assert.Contains("Entities: 8, grids: 0", text);
            Assert.Contains("[0] IfcFlowTerminal \"Узел 1\" enabled", text);
            Assert.Contains("[2] IfcWall \"Стена\" enabled", text);
            Assert.Contains("[7] IfcCableSegment \"Кабель\" enabled", text);
            Assert.DoesNotContain("IfcOpeningElement", text);
        }

        [Fact]
        public void Job18_ReadsParametersAndTheFileSets()
        {
            string text = Import(Building);
            Assert.Contains("globalId=W1 parSolidType=aecWall", text);
            Assert.Contains("globalId=D1 parSolidType=aecDoor", text);
            // The door's position is its placement #36, which is (1000, 0, 0) relative to the
            // world placement.
            Assert.Contains("position=1000,0,0", text);
            // Quantities, the property set of the wall's type and the associated material each
            // appear on a line of their own.
            Assert.Contains("Qto: Length=5000", text);
            Assert.Contains("Тип стены: Тип=Несущая", text);
            Assert.Contains("IfcParameters: IfcMaterial=Бетон", text);

            // Only GetIFCParams(true) brings in property set templates, so the template set and
            // its one property are found only then. A property name that is absent gives null.
            var importer = new IfcManagedImporter(Building);
            Assert.Null(importer.GetIFCParams(false).propertySets.GetPropertySet("Шаблон"));
            ManagedEntityParams all = importer.GetIFCParams(true);
            Assert.Equal("Марка", all.propertySets.GetPropertySet("Шаблон").GetPropertyById(0).name);
            // The quantity value 5000. comes back as the text 5000.
            Assert.Equal("5000", all.propertySets.GetPropertyByName("Length").nominalValue);
            Assert.Null(all.propertySets.GetPropertySet("Шаблон").GetValueByPropertyName("Нет"));

            // a node without a representation gets the default colour
            var node = new ManagedEntityParams();
            node.GetEntColor(importer.Model.Instances.OfType<Xbim.Ifc4.Interfaces.IIfcProduct>().Single(e => e.GlobalId == "N1"));
            Assert.Equal(0.5, node.color.Red, 3);
        }

        [Fact]
        public void Job19_ReadsEachRepresentationKind()
        {
            // For face i, the loop is at #140+3i, its bound at #141+3i and the face at #142+3i.
            // Each one-based corner k maps to point #135+k. For example, "1,3,2" gives #140 with
            // points #136, #138 and #137, and the shell below lists faces #142, #145, #148 and
            // #151.
            string loops = string.Concat(new[] { "1,3,2", "1,2,4", "2,3,4", "3,1,4" }.Select((f, i) =>
                $"#{140 + 3 * i}=IFCPOLYLOOP(({string.Join(",", f.Split(',').Select(k => "#" + (135 + int.Parse(k))))}));#{141 + 3 * i}=IFCFACEOUTERBOUND(#{140 + 3 * i},.T.);#{142 + 3 * i}=IFCFACE((#{141 + 3 * i}));"));
            // Writes nine products, E0 to E8, each with one kind of representation. The tests read
            // them at indices 0 to 8.
            string path = Write(
                Box(20, 400, 200, 300) + "#24=IFCREPRESENTATIONMAP(#4,#22);" + Placement(25, 1000, 0, 0) + "#28=IFCCARTESIANTRANSFORMATIONOPERATOR3D($,$,#25,$,$);#29=IFCMAPPEDITEM(#24,#28);" +
                Shape(30, "#29") + "#32=IFCBUILDINGELEMENTPROXY('E0',$,'Mapped',$,$,#7,#31);\n" +
                "#40=IFCCIRCLEPROFILEDEF(.AREA.,$,#9,50.);#41=IFCEXTRUDEDAREASOLID(#40,#4,#8,300.);#42=IFCBOOLEANRESULT(.DIFFERENCE.,#21,#41);" + Shape(43, "#42") + "#45=IFCCOLUMN('E1',$,'Boolean',$,$,#7,#44);\n" +
                Placement(50, 0, 0, 200) + "#53=IFCAXIS2PLACEMENT3D(#50,#8,$);#54=IFCPLANE(#53);#55=IFCHALFSPACESOLID(#54,.F.);#56=IFCBOOLEANCLIPPINGRESULT(.DIFFERENCE.,#21,#55);" + Shape(57, "#56") + "#59=IFCBEAM('E2',$,'Clipped',$,$,#7,#58);\n" +
                "#60=IFCCARTESIANPOINT((100.,0.));#61=IFCCARTESIANPOINT((200.,0.));#62=IFCCARTESIANPOINT((200.,300.));#63=IFCPOLYLINE((#60,#61,#62,#60));#64=IFCARBITRARYCLOSEDPROFILEDEF(.AREA.,$,#63);" +
                "#65=IFCDIRECTION((0.,1.,0.));#66=IFCAXIS1PLACEMENT(#6,#65);#67=IFCREVOLVEDAREASOLID(#64,#4,#66,3.14159);" + Shape(68, "#67") + "#70=IFCMEMBER('E3',$,'Revolve',$,$,#7,#69);\n" +
                "#80=IFCCARTESIANPOINTLIST3D(((0.,0.,0.),(100.,0.,0.),(0.,100.,0.),(0.,0.,100.)));#81=IFCTRIANGULATEDFACESET(#80,$,.T.,((1,3,2),(1,2,4),(2,3,4),(3,1,4)),$);" +
                "#82=IFCCOLOURRGBLIST(((0.,0.,1.)));#83=IFCINDEXEDCOLOURMAP(#81,1.,#82);" + Shape(84, "#81") + "#86=IFCBUILDINGELEMENTPROXY('E4',$,'Triangles',$,$,#7,#85);\n" +
                "#90=IFCPOLYLINE((#6,#25,#91));#91=IFCCARTESIANPOINT((1000.,1000.,0.));#92=IFCSWEPTDISKSOLID(#90,10.,$,$,$);" + Shape(93, "#92") + "#95=IFCREINFORCINGBAR('E5',$,'Rebar',$,$,#7,#94);\n" +
                "#100=IFCCIRCLE(#9,500.);#101=IFCTRIMMEDCURVE(#100,(IFCPARAMETERVALUE(0.)),(IFCPARAMETERVALUE(1.5707963267948966)),.T.,.PARAMETER.);#102=IFCELLIPSE(#9,300.,100.);" +
                Shape(103, "#101,#102") + "#105=IFCBUILDINGELEMENTPROXY('E6',$,'Curves',$,$,#7,#104);\n" +
                "#110=IFCSPHERE(#4,250.);#111=IFCCOLOURRGB($,1.,0.,0.);#112=IFCSURFACESTYLESHADING(#111,0.25);#113=IFCSURFACESTYLE($,.BOTH.,(#112));#114=IFCSTYLEDITEM(#110,(#113));" +
                "#115=IFCRIGHTCIRCULARCONE(#4,600.,150.);#116=IFCPRESENTATIONSTYLEASSIGNMENT((#113));#117=IFCSTYLEDITEM(#115,(#116));" + Shape(118, "#110,#115") + "#120=IFCBUILDINGELEMENTPROXY('E7',$,'Styled',$,$,#7,#119);\n" +
                "#136=IFCCARTESIANPOINT((0.,0.,0.));#137=IFCCARTESIANPOINT((100.,0.,0.));#138=IFCCARTESIANPOINT((0.,100.,0.));#139=IFCCARTESIANPOINT((0.,0.,100.));" + loops +
                "#152=IFCCLOSEDSHELL((#142,#145,#148,#151));#153=IFCFACETEDBREP(#152);" + Shape(154, "#153") + "#156=IFCFURNISHINGELEMENT('E8',$,'Brep',$,$,#7,#155);");
            var importer = new IfcManagedImporter(path);
            Assert.Equal(9, importer.GetEntitiesCount());

            var mapped = Solids(importer, 0).ToList();
            // The mapped box keeps its 400 by 200 by 300 size. Its rectangle profile is centred on
            // its placement, so when the operator moves it to (1000, 0, 0) its corner lands at
            // 1000 - 200 = 800 and 0 - 100 = -100.
            Assert.Equal(new[] { 400.0, 200, 300 }, new[] { mapped[0].GetLength(), mapped[0].GetWidth(), mapped[0].GetHeight() });
            Near(800, -100, 0, mapped[0].GetOrigin());
            // The boolean difference comes back as the box and the cylinder, with the second
            // flagged as the part that is subtracted.
            Assert.Equal("ParametricBox ParametricCylinder", string.Join(" ", Solids(importer, 1).Select(s => s.GetTypeName())));
            Assert.True(Solids(importer, 1).getSubEnt(1).GetSubtraction());
            // The clipping plane lies at (0, 0, 200) with normal +z. The agreement flag .F. turns
            // the half-space normal to -1 in Z.
            ParametricSubEnt halfSpace = Solids(importer, 2).getSubEnt(1);
            Assert.IsType<ParametricHalfSpaceSolid>(halfSpace);
            Near(0, 0, 200, halfSpace.GetOrigin());
            Assert.Equal(-1, halfSpace.GetNormal().Z);
            ParametricSubEnt revolve = Solids(importer, 3).getSubEnt(0);
            Assert.Equal("ParametricRevolve", revolve.GetTypeName());
            // The revolve angle stays 3.14159 as written, since the file's plane angle unit is
            // radians.
            Assert.Equal(3.14159, revolve.GetAngle());
            // The triangulated set's four points come through and no facets are counted. Its
            // colour comes from the single entry of the indexed colour map, which is blue.
            var triangles = Assert.IsType<FacetedBrep>(Solids(importer, 4).getSubEnt(0));
            Assert.Equal(4, triangles.GetVerts().Count);
            Assert.Equal(0, triangles.GetFacetsCount());
            Near(0, 0, 1, triangles.GetColor());
            // The disk sweep keeps its three-point directrix as a polyline path. Its radius 10
            // becomes the radius of the first profile segment.
            var swept = Assert.IsType<ParametricSweepArea>(Solids(importer, 5).getSubEnt(0));
            Assert.Equal(3, ((ManagedCurveSegmentPolyLine)swept.GetPathCurvesArray().GetSegment(0)).PointsCount());
            Assert.Equal(10, swept.GetCurvesArray().GetSegment(0).GetRadius());
            var curves = Solids(importer, 6);
            // The circle of radius 500, trimmed from parameter 0 to pi/2, becomes an arc whose end
            // angle is pi/2. The ellipse keeps a segment type of its own.
            ManagedCurveSegmentBase arc = curves.getSubEnt(0).GetCurvesArray().GetSegment(0);
            Assert.Equal(("ManagedCurveSegmentArc", 500.0), (arc.GetTypeName(), arc.GetRadius()));
            Assert.Equal(Math.PI / 2, arc.GetEndAngle(), 6);
            Assert.Equal("ManagedCurveSegmentEllipse", curves.getSubEnt(1).GetCurvesArray().GetSegmentType(0));

            // segments as the host reads them: the angles they were made with, their own points when cloned, end points moved with the arc
            var z = new Xbim.Common.Geometry.XbimVector3D(0, 0, 1);
            var x = new Xbim.Common.Geometry.XbimVector3D(1, 0, 0);
            var segments = new ManagedCurveSegmentArray();
            segments.AddArcSegment(new Xbim.Common.Geometry.XbimPoint3D(100, 0, 0), new Xbim.Common.Geometry.XbimPoint3D(0, 100, 0), new Xbim.Common.Geometry.XbimPoint3D(), z, x, 100, 0.5, 1.5);
            segments.AddEllipseArc(new Xbim.Common.Geometry.XbimPoint3D(), z, x, 300, 100, 0.5, 1.5, true);
            segments.AddPolyLineSegment(new System.Collections.Generic.List<Xbim.Common.Geometry.XbimPoint3D> { new Xbim.Common.Geometry.XbimPoint3D(), new Xbim.Common.Geometry.XbimPoint3D(100, 0, 0) });
            // The start and end angles read back exactly as they were passed, 0.5 and 1.5.
            Assert.Equal((0.5, 1.5), (segments.GetSegment(0).GetStartAngle(), segments.GetSegment(1).GetEndAngle()));
            ((ManagedCurveSegmentBase)segments.GetSegment(2).Clone()).ScaleData(2);
            // Scaling the clone by 2 leaves the second point of the original polyline at (100, 0,
            // 0).
            Near(100, 0, 0, segments.GetSegment(2).GetPoint(1));
            // A translation of 1000 along x moves the arc's base points: (100, 0, 0) goes to
            // (1100, 0, 0), and (0, 100, 0) goes to (1000, 100, 0).
            segments.Transform(new Xbim.Common.Geometry.XbimMatrix3D(new Xbim.Common.Geometry.XbimVector3D(1000, 0, 0)));
            Near(1100, 0, 0, segments.GetSegment(0).GetBaseStartPoint());
            Near(1000, 100, 0, segments.GetSegment(0).GetBaseEndPoint());
            // a revolve's half-disc profile turned to its axis: the arc still ends where the line starts
            string halfDisc = Write("#31=IFCAXIS2PLACEMENT2D(#32,$);#32=IFCCARTESIANPOINT((200.,0.));#33=IFCCIRCLE(#31,100.);#34=IFCTRIMMEDCURVE(#33,(IFCPARAMETERVALUE(0.)),(IFCPARAMETERVALUE(3.141592653589793)),.T.,.PARAMETER.);" +
                "#35=IFCCOMPOSITECURVESEGMENT(.CONTINUOUS.,.T.,#34);#36=IFCCARTESIANPOINT((100.,0.));#37=IFCCARTESIANPOINT((300.,0.));#38=IFCPOLYLINE((#36,#37));#39=IFCCOMPOSITECURVESEGMENT(.CONTINUOUS.,.T.,#38);" +
                "#40=IFCCOMPOSITECURVE((#35,#39),.F.);#41=IFCARBITRARYCLOSEDPROFILEDEF(.AREA.,$,#40);#42=IFCDIRECTION((0.,1.,0.));#43=IFCAXIS1PLACEMENT(#6,#42);#44=IFCREVOLVEDAREASOLID(#41,#4,#43,3.14159);" + Shape(45, "#44") + "#47=IFCMEMBER('R',$,'Revolve',$,$,#7,#46);");
            // The profile is a half circle of radius 100 about (200, 0), running from (300, 0) to
            // (100, 0), followed by a line from (100, 0) back to (300, 0). The arc's end and the
            // line's start are both at (100, 0).
            var revolveImporter = new IfcManagedImporter(halfDisc);
            revolveImporter.GetEntitiesCount();
            ManagedCurveSegmentArray profile = Solids(revolveImporter, 0).getSubEnt(0).GetCurvesArray();
            // After the importer places the profile, both of those points read (0, -100, 0), so
            // the two segments still meet at that joint.
            Near(0, -100, 0, profile.GetSegment(1).GetPoint(0));
            Near(0, -100, 0, profile.GetSegment(0).GetBaseEndPoint());
            // The sphere takes red and transparency 0.25 from the shading of its styled item. The
            // cone gets the same red through a presentation style assignment and keeps its bottom
            // radius of 150.
            var styled = Solids(importer, 7);
            Near(1, 0, 0, styled.getSubEnt(0).GetColor());
            Assert.Equal(0.25, styled.getSubEnt(0).GetTransperency());
            Near(1, 0, 0, styled.getSubEnt(1).GetColor());
            Assert.Equal(150, styled.getSubEnt(1).GetRadius());
            // The brep's faces share the four points #136 to #139, and the vertex list holds four
            // entries.
            Assert.Equal(4, Assert.IsType<FacetedBrep>(Solids(importer, 8).getSubEnt(0)).GetVerts().Count);

            // Mapped items: a non-uniform scale given by Scale2 alone, a 2D operator, a wall with an opening whose mapped item the engine makes nothing of;
            // two beams of boolean groups, the one without a body first and last.
            path = Write(Cube(20, 0, 0, 0, 100, 100, 100) + "#30=IFCREPRESENTATIONMAP(#4,#28);#31=IFCCARTESIANTRANSFORMATIONOPERATOR3DNONUNIFORM($,$,#6,$,$,2.,$);#32=IFCMAPPEDITEM(#30,#31);" +
                Shape(33, "#32") + "#35=IFCBUILDINGELEMENTPROXY('E0',$,'NonUniform',$,$,#7,#34);\n" + "#40=IFCCIRCLE(#9,500.);" + Shape(41, "#40") +
                "#43=IFCREPRESENTATIONMAP(#9,#41);#44=IFCCARTESIANPOINT((1000.,0.));#45=IFCCARTESIANTRANSFORMATIONOPERATOR2D($,$,#44,$);#46=IFCMAPPEDITEM(#43,#45);" + Shape(47, "#46") + "#49=IFCBUILDINGELEMENTPROXY('E1',$,'Mapped2D',$,$,#7,#48);\n" +
                Box(50, 400, 200, 300) + "#54=IFCREPRESENTATIONMAP(#4,#52);#55=IFCMAPPEDITEM(#54,#59);#59=IFCCARTESIANTRANSFORMATIONOPERATOR3D($,$,#6,$,$);" + Shape(56, "#55,#27") + "#58=IFCWALL('E2',$,'MappedWall',$,$,#7,#57);\n" +
                Cube(60, 0, 0, 50, 100, 100, 100) + "#70=IFCOPENINGELEMENT('O2',$,$,$,$,#7,#69);#71=IFCRELVOIDSELEMENT('V2',$,$,$,#58,#70);\n" +
                "#80=IFCSPHERE(#4,100.);#81=IFCCIRCLEPROFILEDEF(.AREA.,$,#9,50.);#82=IFCEXTRUDEDAREASOLID(#81,#4,#8,300.);#83=IFCBOOLEANRESULT(.DIFFERENCE.,#80,#82);" +
                "#84=IFCCARTESIANPOINT((300.,0.));#85=IFCCARTESIANPOINT((0.,200.));#86=IFCPOLYLINE((#10,#84,#85,#10));#87=IFCARBITRARYCLOSEDPROFILEDEF(.AREA.,$,#86);" +
                "#88=IFCEXTRUDEDAREASOLID(#87,#4,#8,500.);#89=IFCBOOLEANRESULT(.DIFFERENCE.,#88,#82);" + Shape(90, "#83,#89") + "#92=IFCBEAM('E3',$,'Beam',$,$,#7,#91);" + Shape(93, "#89,#83") + "#95=IFCBEAM('E4',$,'Beam',$,$,#7,#94);");
            importer = new IfcManagedImporter(path);
            // Five entities are counted; the opening O2 is not one of them.
            Assert.Equal(5, importer.GetEntitiesCount());
            // Only Scale2 is given, with value 2, so only y doubles: the 100 cube reaches y = 200
            // while x and z stay at 100.
            var scaled = Assert.IsType<FacetedBrep>(Solids(importer, 0).getSubEnt(0)).GetVerts();
            Assert.Equal((100.0, 200.0, 100.0), (scaled.Max(p => p.X), scaled.Max(p => p.Y), scaled.Max(p => p.Z)));
            // The 2D operator moves the circle's curve so that its origin is (1000, 0, 0).
            Near(1000, 0, 0, Assert.IsType<ParametricCurve>(Solids(importer, 1).getSubEnt(0)).GetOrigin());
            // The wall with the opening yields exactly one solid, the face set #27 as a
            // FacetedBrep, and nothing from its mapped item.
            Assert.IsType<FacetedBrep>(Assert.Single(Solids(importer, 2).ToList()));
            // E3 and E4 carry the same two boolean groups in opposite order. Both give a base line
            // ending at (0, 0, 500), the depth of the triangle extrusion.
            ManagedParametricSolid noBodyFirst = Solids(importer, 3), noBodyLast = Solids(importer, 4);
            Assert.True(noBodyFirst.SetMetalProductBaseLine());
            Near(0, 0, 500, noBodyFirst.MetalProductEndPoint);
            // The getters on E4 are read without calling SetMetalProductBaseLine first.
            Assert.Equal(500, noBodyLast.GetMetalProductHeight());
            Near(0, 0, 500, noBodyLast.GetMetalProductEndPoint());
        }

        [Fact]
        public void Job20_ReadsGridAxesAndTags()
        {
            string path = Path.Combine(Path.GetTempPath(), "grid-" + Path.GetRandomFileName() + ".ifc");
            // Exports a grid from the text command format, with x axes at 0 and 6000 tagged A and
            // B and y axes at 0 and 3000 tagged 1 and 2. The import output must show each axis
            // value with its tag.
            Assert.True(IfcCommands.Export("grid 7000 0 name=Axes\n    x 0 6000\n    xtags A B\n    y 0 3000\n    ytags 1 2\n    z 0\n", path, new StringWriter()));
            string text = Import(path);
            Assert.Contains("grids: 1", text);
            Assert.Contains("grid x: 0(A) 6000(B); y: 0(1) 3000(2)", text);
        }

        [Fact]
        public void Job21_LinksFillingsToTheSurfacesOfTheirWalls()
        {
            // Surfaces and elements are counted from one. Surface 3 is the wall at index 2, and it
            // holds 4, the door at index 3, which fills the wall's opening O1.
            Assert.Contains("Surface 3 holds: 4", Import(Building));
        }

        [Fact]
        public void Job22_FiltersDisableClassesAndEntitiesByParameters()
        {
            // Each filter= names a class, and the param= after it adds a condition written as
            // name|value|condition. IFC_CLASS_DISABLED_PARAM with an empty value and condition
            // disables the whole class. The object name condition matches Пластина 1 even though
            // it is written in lower case.
            string text = Import(Building, "filter=IfcBeam", "param=IFC_CLASS_DISABLED_PARAM||", "filter=IfcRoot", "param=-ИМЯ ОБЪЕКТА-|пластина 1|=");
            Assert.Contains("[6] IfcBeam \"Пояс\" disabled by the filters", text);
            Assert.Contains("[4] IfcPlate \"Пластина 1\" disabled by the filters", text);
            Assert.Contains("[5] IfcPlate \"Пластина 2\" enabled", text);
        }

        [Fact]
        public void Job23_BuildsTheAssemblyTreeAndRegistersWireNodes()
        {
            string text = Import(Building);
            // Parts are listed by entity index plus one. A1 holds B1 (index 6, shown as 7) and the
            // nested A2, which holds P1 and P2 (shown as 5 and 6). Carriage returns are removed so
            // that the check works with either line ending.
            Assert.Contains("Assemblies: 1\n  IfcElementAssembly \"Ферма\": parts 7\n    IfcElementAssembly \"Узел\": parts 5, 6", text.Replace("\r", ""));

            var importer = new IfcManagedImporter(Building);
            int count = importer.GetEntitiesCount();
            // Ends up holding the parameters of the last entity, the cable C1.
            ManagedEntityParams cable = null;
            for (int i = 0; i < count; i++)
            {
                cable = importer.GetEntityParams(i);
                importer.GetEntitySolids(i);
                // Gives the current entity a node id: 100 for N1, 101 for N2 and 0 for the rest.
                importer.SetNodeId(i < 2 ? 100 + i : 0);
            }
            long start = 0, end = 0;
            // The cable's two connections lead to N1 and N2, so its end node ids come back as 100
            // and 101.
            Assert.True(cable.IsTheMsCable());
            cable.GetCableNodesIds(ref start, ref end);
            Assert.Equal((100, 101), (start, end));
        }

        [Fact]
        public void Job24_WritesTheReportBesideTheFile()
        {
            Import(Building);
            // The report lies beside the model. Its name is the model path without the
            // four-character .ifc extension, plus the fixed suffix.
            string[] report = File.ReadAllLines(Building.Substring(0, Building.Length - 4) + ". Отчет об импорте.txt");
            Assert.Equal("Имя импортируемого файла: " + Building, report[0]);
            // Nine objects have a representation: the seven products other than N1, plus the two
            // openings, which the report also counts separately.
            Assert.Contains("Всего объектов с визуальным представлением: 9", report);
            Assert.Contains("IfcOpeningElement: 2", report);
            // Rows are numbered from one. N1, which has no representation, is row 1 and carries a
            // status different from the wall's; the wall is row 3.
            Assert.Contains("1\t|\tУзел 1\t|\tIfcFlowTerminal\t|\tN1\t|\tне импортирован", report);
            Assert.Contains("3\t|\tСтена\t|\tIfcWall\t|\tW1\t|\tимпортирован", report);
            // EndsWith matches both status forms, so the count checks that each of the eight
            // entities has a row.
            Assert.Equal(8, report.Count(l => l.EndsWith("импортирован")));

            // the last entity disabled by the filters: the report is still written
            string filtered = Path.Combine(Path.GetTempPath(), "import-" + Path.GetRandomFileName() + ".ifc");
            // A copy of the file gets a report of its own. With the cable, the last entity,
            // disabled, the wall's row is still written.
            File.Copy(Building, filtered);
            Assert.Contains("[7] IfcCableSegment \"Кабель\" disabled by the filters", Import(filtered, "filter=IfcCableSegment", "param=IFC_CLASS_DISABLED_PARAM||"));
            Assert.Contains("3\t|\tСтена\t|\tIfcWall\t|\tW1\t|\tимпортирован", File.ReadAllLines(filtered.Substring(0, filtered.Length - 4) + ". Отчет об импорте.txt"));
        }

        [Fact]
        public void ParSolidTypeFollowsTheClassCoveringTypeAndConcreteMaterial()
        {
            string[] classes = { "IFCBEAM", "IFCCOLUMN", "IFCSLAB", "IFCWALLSTANDARDCASE", "IFCROOF", "IFCDOOR", "IFCWINDOW", "IFCSPACE", "IFCCOVERING", "IFCCOVERING", "IFCPLATE", "IFCMEMBER" };
            // Twelve products, #30 to #41, share one box. Their ninth argument is the predefined
            // type, set to CEILING for i = 8 and to CLADDING for i = 9. The property set goes to
            // #41, the member.
            string path = Write(Box(20, 100, 100, 100) + string.Concat(classes.Select((c, i) => $"#{30 + i}={c}('{i}',$,'{i}',$,$,#7,#23,$,{(i == 8 ? ".CEILING." : i == 9 ? ".CLADDING." : "$")});")) +
                "#50=IFCPROPERTYSINGLEVALUE('Материал',$,IFCLABEL('ЖБ'),$);#51=IFCPROPERTYSET('S',$,'S',$,(#50));#52=IFCRELDEFINESBYPROPERTIES('R',$,$,$,(#41),#51);");
            var importer = new IfcManagedImporter(path);
            var types = Enumerable.Range(0, importer.GetEntitiesCount()).Select(i => importer.GetEntityParams(i).parSolidType);
            // Beam and column give metalProduct. The slab and the ceiling covering give aecPlate,
            // and the wall and the cladding give aecWall. The plate and the member that carries
            // the material property give default.
            Assert.Equal("metalProduct metalProduct aecPlate aecWall aecRoof aecDoor aecWindow aecRoom aecPlate aecWall default default", string.Join(" ", types));
        }

        // Entities: W1 "Стена наружная" (FireRating REI 150, Width 200), W2 "Стена внутренняя" (FireRating REI 60), S1 slab, B1 beam.
        static readonly string Filtered = Write(Box(20, 100, 100, 100) +
            "#30=IFCWALL('W1',$,'Стена наружная',$,$,#7,#23);#31=IFCWALL('W2',$,'Стена внутренняя',$,$,#7,#23);#32=IFCSLAB('S1',$,'Плита',$,$,#7,#23);#33=IFCBEAM('B1',$,'Балка',$,$,#7,#23);\n" +
            "#40=IFCPROPERTYSINGLEVALUE('FireRating',$,IFCLABEL('REI 150'),$);#41=IFCPROPERTYSINGLEVALUE('Width',$,IFCLENGTHMEASURE(200.),$);#42=IFCPROPERTYSET('S1',$,'P',$,(#40,#41));\n" +
            "#43=IFCRELDEFINESBYPROPERTIES('R1',$,$,$,(#30),#42);#44=IFCPROPERTYSINGLEVALUE('FireRating',$,IFCLABEL('REI 60'),$);#45=IFCPROPERTYSET('S2',$,'P',$,(#44));#46=IFCRELDEFINESBYPROPERTIES('R2',$,$,$,(#31),#45);");

        // '+' an enabled entity, '-' one the filters exclude; IsEnabledEntity after GetEntityParams, as the host calls them.
        static string Enabled(params (string Filter, string Name, string Value, string Cond, bool Group)[] conditions)
        {
            // Each call opens its own importer on Filtered before adding its conditions.
            var importer = new IfcManagedImporter(Filtered);
            foreach (var c in conditions)
            {
                if (c.Filter != null)
                {
                    importer.SetFilter(c.Filter);
                }
                if (c.Name != null)
                {
                    importer.AddFilterParam(c.Name, c.Value, c.Cond, c.Group);
                }
            }
            int count = importer.GetEntitiesCount();
            // An index one past the last entity reports as not enabled.
            Assert.False(importer.IsEnabledEntity(count));
            // Returns one character per entity, in index order: W1, W2, S1, B1.
            return string.Concat(Enumerable.Range(0, count).Select(i => importer.GetEntityParams(i) != null && importer.IsEnabledEntity(i) ? "+" : "-"));
        }

        [Fact]
        public void FilterConditionsExcludeTheEntitiesTheyMatch()
        {
            // Conditions added with no class filter exclude nothing.
            Assert.Equal("++++", Enabled((null, "FireRating", "REI 150", "=", false), (null, "Width", "200", "=", true)));
            Assert.Equal("+++-", Enabled(("IfcBeam", "IFC_CLASS_DISABLED_PARAM", "", "", false)));
            // Equality ignores case: rei 150 matches W1's REI 150.
            Assert.Equal("-+++", Enabled(("IfcWall", "FireRating", "rei 150", "=", false)));
            // Only W2's REI 60 contains 60.
            Assert.Equal("+-++", Enabled(("IfcWall", "FireRating", "60", "содержит", false)));
            // W1 contains 150, so only W2 meets the negated condition.
            Assert.Equal("+-++", Enabled(("IfcWall", "FireRating", "150", "не содержит", false)));
            // Only W1 defines Width, so only W1 is excluded.
            Assert.Equal("-+++", Enabled(("IfcWall", "Width", "", "определен", false)));
            // With Group set, the Width condition joins the one before it. W2 contains REI but has
            // no Width of 200, so only W1 matches both.
            Assert.Equal("-+++", Enabled(("IfcWall", "FireRating", "REI", "содержит", false), (null, "Width", "200", "=", true)));
            // No wall has a Width of 300, so the joined pair excludes nothing.
            Assert.Equal("++++", Enabled(("IfcWall", "FireRating", "REI", "содержит", false), (null, "Width", "300", "=", true)));
            // IfcRoot covers every class, and the object name condition picks out the slab alone.
            Assert.Equal("++-+", Enabled(("IfcRoot", "-ИМЯ ОБЪЕКТА-", "Плита", "=", false)));
            // A class filter without a condition excludes nothing. The later IfcRoot name
            // condition matches part of W2's name, written in lower case.
            Assert.Equal("+-++", Enabled(("IfcWall", null, null, null, false), ("IfcRoot", "-ИМЯ ОБЪЕКТА-", "внутр", "содержит", false)));
        }

        [Fact]
        public void ModelInMetresComesInMillimetres()
        {
            // Lengths are in metres. The wall profile, centred on (3, 0.1), spans 0 to 6 by 0 to
            // 0.2 and is placed at (1, 2, 0). The opening is placed relative to the wall's
            // placement #26.
            string path = Write("#11=IFCAXIS2PLACEMENT2D(#12,$);#12=IFCCARTESIANPOINT((3.,0.1));#13=IFCAXIS2PLACEMENT2D(#14,$);#14=IFCCARTESIANPOINT((0.5,0.1));\n" +
                Box(20, 6, 0.2, 3, "#11") + Placement(24, 1, 2, 0) + "#27=IFCWALL('M1',$,'Стена',$,$,#26,#23);\n" +
                Box(30, 1, 0.2, 1.2, "#13") + Placement(34, 1, 0, 0.9, "#26") + "#37=IFCOPENINGELEMENT('O1',$,$,$,$,#36,#33);#38=IFCRELVOIDSELEMENT('V1',$,$,$,#27,#37);\n" +
                "#40=IFCCARTESIANPOINT((0.,0.));#41=IFCCARTESIANPOINT((0.,3.));#42=IFCCARTESIANPOINT((6.,3.));#43=IFCPOLYLINE((#40,#41));#44=IFCPOLYLINE((#41,#42));" +
                "#45=IFCGRIDAXIS('1',#43,.T.);#46=IFCGRIDAXIS('А',#44,.T.);" + Shape(47, "#43,#44") + "#49=IFCGRID('G',$,'Оси',$,$,#7,#48,(#45),(#46));\n" +
                Cube(50, 0, 0, 0, 1, 0.2, 3) + "#60=IFCWALL('M2',$,'Стена из граней',$,$,#7,#59);" +
                Cube(61, 0.3, 0, 1, 0.4, 0.2, 0.4) + "#71=IFCOPENINGELEMENT('O2',$,$,$,$,#7,#70);#72=IFCRELVOIDSELEMENT('V2',$,$,$,#60,#71);", true);
            var importer = new IfcManagedImporter(path);
            // Three entities are counted: walls M1 and M2 and the grid. Neither opening is
            // counted.
            Assert.Equal(3, importer.GetEntitiesCount());
            // (1, 2, 0) in metres comes in as (1000, 2000, 0) in millimetres.
            Assert.Equal(new Xbim.Common.Geometry.XbimPoint3D(1000, 2000, 0), importer.GetEntityParams(0).position);
            var wall = importer.GetEntitySolids(0);
            // The wall of 6 by 0.2 by 3 metres gives 6000, 200 and 3000 after rounding.
            Assert.Equal(new[] { 6000.0, 200, 3000 }, new[] { wall.getSubEnt(0).GetLength(), wall.getSubEnt(0).GetWidth(), wall.getSubEnt(0).GetHeight() }.Select(v => Math.Round(v)));
            // The opening profile of 1 by 0.2, centred on (0.5, 0.1), starts at its own origin.
            // Its placement (1, 0, 0.9) relative to the wall gives (1000, 0, 900) in the wall's
            // frame, and its depth of 1.2 metres gives 1200.
            Near(1000, 0, 900, wall.getSubEnt(1).GetOrigin());
            Assert.Equal(1200, Math.Round(wall.getSubEnt(1).GetHeight()));
            importer.GetEntityParams(1);
            ManagedCoordinateGrid grid = importer.GetGrid(1);
            // The grid's first x and y axis values come from axes at x = 0 and y = 3 metres, so
            // they read 0 and 3000.
            Assert.Equal((0.0, 3000.0), (grid.GetXAxis(0), grid.GetYAxis(0)));

            // A wall of faces with an opening goes through the geometry engine: still in mm, and the report is written on this last entity.
            var shell = Assert.IsType<FacetedBrep>(Solids(importer, 2).getSubEnt(0));
            // The face-set wall is 3 metres tall, so its top comes back at 3000.
            Assert.Equal(3000, Math.Round(shell.GetVerts().Max(p => p.Z)));
            Assert.True(File.Exists(path.Substring(0, path.Length - 4) + ". Отчет об импорте.txt"));
        }

        [Fact]
        public void OpeningRolesMarkTheHostAndTheFilling()
        {
            var importer = new IfcManagedImporter(Building);
            importer.GetEntitiesCount();
            var wall = Solids(importer, 2);
            // The wall hosts openings. Its second solid is the recess O2: a 400 by 200 profile
            // centred on (200, 100) starts at its own origin, and its placement moves it to (3000,
            // 0, 1000).
            Assert.Equal(1, wall.openingRole);
            Assert.True(wall.getSubEnt(1).GetSubtraction());
            Near(3000, 0, 1000, wall.getSubEnt(1).GetOrigin());
            var door = Solids(importer, 3);
            // The door fills O1, which it gets as an open sub-entity. The width of 200 is O1's;
            // the door's own profile is only 50 wide.
            Assert.Equal(2, door.openingRole);
            Assert.True(door.getOpenSubEnt(0).GetSubtraction());
            Assert.Equal(200, door.getOpenSubEnt(0).GetWidth());
            // P1 neither hosts nor fills an opening.
            Assert.Equal(0, Solids(importer, 4).openingRole);

            importer.CreateOpeningStructure(2, 30, 1);
            importer.CreateOpeningStructure(3, 40, 2);
            // The wall is registered as surface 30 and the door as element 40, each with a last
            // argument equal to the openingRole read above. The result is one surface with one
            // linked element.
            Assert.Equal((1, 30L, 1, 40L), (importer.GetSurfWithLinksCount(), importer.GetSurfaceId(0), importer.GetLinkedElmCount(0), importer.GetLinkedElmId(0, 0)));
        }
    }
}
