/*
 * Runs the export end to end. Each test writes a drawing in the host's line-based text format and
 * passes it through IfcCommands.Export to a new temporary .ifc file. It then reopens that file
 * with IfcStore and checks the entities, relations and geometry the xBIM model holds. Most drawing
 * lines follow one layout: an entity line with key=value options, then indented builder commands
 * for its geometry, parameters or properties. The helpers One, Item and Container rely on Single,
 * so a query that finds nothing, or more than one match, fails the test instead of picking one. A
 * few checks call ManagedParametricSolid, IfcManagedExporter and a private CommonCreators method
 * directly.
 */
using System;
using System.IO;
using System.Linq;
using dormeTro;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xunit;

namespace Tests
{
    // The export jobs 7-15 as the example plays the host: a drawing through the bridge, then the saved file opened again.
    public class ExportTests
    {
        /// <summary>
        /// Spliced into AddBox and the other Add commands between the base point and the sizes.
        /// Going by the Walls line and the direct AddBox call in Job12, it holds two direction
        /// vectors, the colour 0.5,0.5,0.5 and the 0 that precedes the dimensions. Job14 confirms
        /// the colour slot: Walls puts 1,0,0 there, and the wall's surface colour reads back as
        /// red.
        /// </summary>
        const string Grey = " 0,0,1 1,0,0 0.5,0.5,0.5 0 ";

        /// <summary>
        /// Each call writes to its own random file name in the temp folder, so no test reads
        /// another's output, and the export log becomes the failure message when Export returns
        /// false. The raw text is returned as well, because FILE_SCHEMA and FILE_NAME are checked
        /// as Part 21 text. keepEmpty is passed straight through; Job15 shows its effect.
        /// </summary>
        static (IfcStore Model, string Text, string Log) Export(string drawing, bool keepEmpty = false)
        {
            string path = Path.Combine(Path.GetTempPath(), "export-" + Path.GetRandomFileName() + ".ifc");
            var log = new StringWriter();
            Assert.True(IfcCommands.Export(drawing, path, log, keepEmpty), log.ToString());
            return (IfcStore.Open(path), File.ReadAllText(path), log.ToString());
        }

        /// <summary>
        /// Single throws when no instance of T, or more than one, has this name, so any name a test
        /// looks up this way must be unique within its drawing.
        /// </summary>
        static T One<T>(IfcStore model, string name) where T : IIfcRoot
        {
            return model.Instances.OfType<T>().Single(e => e.Name == name);
        }

        /// <summary>
        /// Flattens every representation of the product into one array, so checks see all geometry
        /// items whichever representation they were put in.
        /// </summary>
        static IIfcRepresentationItem[] Items(IIfcProduct product)
        {
            return product.Representation.Representations.SelectMany(r => r.Items).ToArray();
        }

        /// <summary>
        /// Fails unless the product carries exactly one item of type T; items of other types beside
        /// it are allowed.
        /// </summary>
        static T Item<T>(IIfcProduct product)
        {
            return Items(product).OfType<T>().Single();
        }

        /// <summary>
        /// Expects exactly one spatial containment relation for the element and returns the
        /// structure it points to.
        /// </summary>
        static IIfcSpatialElement Container(IIfcElement element)
        {
            return element.ContainedInStructure.Single().RelatingStructure;
        }

        /// <summary>
        /// Joins the coordinates with commas, so a 2D point reads as 100,200 and a 3D one as
        /// 100,200,0; the expected strings in these tests use whole numbers only.
        /// </summary>
        static string Point(IIfcCartesianPoint p)
        {
            return string.Join(",", p.Coordinates.Select(c => (double)c));
        }

        /// <summary>
        /// The header line sets the file schema, the FILE_NAME fields and the project, and the
        /// site, building and storey lines build the spatial tree in the order given. W1 names its
        /// storey with levelName, while W2, at z 100 with no levelName, is expected in Level 0.
        /// </summary>
        [Fact]
        public void Job07_ModelHeaderAndSpatialStructure()
        {
            var r = Export("header schemaIdentifiers=IFC4 name=house.ifc author=Ivanov organization=ACME originatingSystem=\"CAD App 21.5\" authorGivenName=Ivan projectName=\"House 5\" projectGuid=2f1c4d3e-1111-2222-3333-444455556666\n"
                + "site \"Site A\" 0a0b0c0d-0000-0000-0000-000000000001\nbuilding \"Building 1\" 1\nstorey \"Level 0\" 0\nstorey \"Level 1\" 3000\n"
                + "faces name=W1 ifc=IfcWall levelName=\"Level 1\"\n    box 6000 250 3000\nfaces name=W2 ifc=IfcWall position=0,0,100\n    box 250 6000 3000\n");
            Assert.Contains("FILE_SCHEMA(('IFC4'));", r.Text);
            Assert.Contains("FILE_NAME('house.ifc',", r.Text);
            Assert.Contains("('Ivanov'),('ACME'),'','CAD App 21.5'", r.Text);
            var project = r.Model.Instances.OfType<IIfcProject>().Single();
            Assert.Equal("House 5", project.Name);
            // AsPart21 gives the compressed GlobalId text wrapped in Part 21 quotes. Trimming the
            // quotes lets it be compared with the stored GlobalId, which shows that the project
            // line's GUID is kept rather than replaced.
            Assert.Equal(Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId.AsPart21(new Guid("2f1c4d3e-1111-2222-3333-444455556666")).Trim('\''), project.GlobalId);
            Assert.Equal("Ivan", project.OwnerHistory.OwningUser.ThePerson.GivenName);
            // Drawing lengths are millimetres, so the project must hold a length unit with the
            // MILLI prefix.
            Assert.Contains(project.UnitsInContext.Units.OfType<IIfcSIUnit>(), u => u.UnitType == IfcUnitEnum.LENGTHUNIT && u.Prefix == IfcSIPrefix.MILLI);
            var site = One<IIfcSite>(r.Model, "Site A");
            Assert.Equal(project, site.Decomposes.Single().RelatingObject);
            Assert.Equal(Xbim.Ifc4.UtilityResource.IfcGloballyUniqueId.AsPart21(new Guid("0a0b0c0d-0000-0000-0000-000000000001")).Trim('\''), site.GlobalId);
            var building = One<IIfcBuilding>(r.Model, "Building 1");
            Assert.Equal(site, building.Decomposes.Single().RelatingObject);
            // Storeys are expected under the building in the order their lines appear.
            Assert.Equal(new[] { "Level 0", "Level 1" }, building.IsDecomposedBy.SelectMany(a => a.RelatedObjects).Select(s => (string)s.Name));
            Assert.Equal("Level 1", Container(One<IIfcWall>(r.Model, "W1")).Name);
            Assert.Equal("Level 0", Container(One<IIfcWall>(r.Model, "W2")).Name);
        }

        /// <summary>
        /// SetId 11 and SetId 12 label the two host walls. An opening line names its host by that
        /// label, and a true after the label yields RECESS instead of OPENING, as the expected
        /// PredefinedType values show. A faces line's leading values choose what it fills: 0
        /// followed by an opening's name fills that opening. Niche gives only label 12 and no ifc
        /// type, and is expected to become a recess in H2 that fills itself.
        /// </summary>
        [Fact]
        public void Job08_BuildingElementsFromFacesWithOpeningsAndFillings()
        {
            var r = Export("solid name=H1 ifc=IfcWall\n    SetId 11\n    AddBox 0,0,0" + Grey + "6000 250 3000 false false false\n"
                + "solid name=H2 ifc=IfcWall position=0,5000,0\n    SetId 12\n    AddBox 0,0,0" + Grey + "6000 250 3000 false false false\n"
                + "opening 11 name=Op1 position=1000,0,0\n    AddBox 0,0,0" + Grey + "900 250 2100 false true false\n"
                + "opening 12 true name=Op2 position=2000,5000,900\n    AddBox 0,0,0" + Grey + "1200 100 1500 false true false\n"
                + "faces 0 Op1 name=Door ifc=IfcDoor position=1000,0,0\n    box 900 250 2100\n"
                + "faces 0 Op2 name=Window ifc=IfcWindow position=2000,5000,900\n    box 1200 100 1500\n"
                + "faces name=Tetra ifc=IfcWall\n    AddManagedFacesSet\n    AddPointByVertIndex 0 0 0 0\n    AddPointByVertIndex 1 1000 0 0\n    AddPointByVertIndex 2 0 1000 0\n    AddPointByVertIndex 3 0 0 1000\n"
                + "    AddFace 0 2 1\n    AddFace 0 1 3\n    AddFace 0 3 2\n    AddFace 1 2 3\n    SetColor 0.2 0.4 0.6\n"
                + "faces name=Slab ifc=IfcSlab position=0,0,3000\n    box 6000 6000 200\n"
                + "faces 12 name=Niche position=4000,5000,0\n    box 300 50 300\n"
                + "faces 0 999999 name=Lost ifc=IfcDoor\n    box 900 250 2100\nsolid name=Empty ifc=IfcWall\n");
            var brep = Item<IIfcFacetedBrep>(One<IIfcWall>(r.Model, "Tetra"));
            // Each of the 4 triangular faces lists 3 vertices, 12 points in all. Distinct brings
            // them back to the 4 vertices given by AddPointByVertIndex, and sorting makes face
            // order irrelevant.
            var points = brep.Outer.CfsFaces.SelectMany(f => f.Bounds).SelectMany(b => ((IIfcPolyLoop)b.Bound).Polygon).Select(Point).Distinct().OrderBy(p => p);
            Assert.Equal(new[] { "0,0,0", "0,0,1000", "0,1000,0", "1000,0,0" }, points);
            Assert.Equal(4, brep.Outer.CfsFaces.Count());
            var slabPlacement = (IIfcAxis2Placement3D)((IIfcLocalPlacement)One<IIfcSlab>(r.Model, "Slab").ObjectPlacement).RelativePlacement;
            // position=0,0,3000 is expected in the placement's location, not baked into the brep
            // coordinates.
            Assert.Equal(3000.0, (double)slabPlacement.Location.Z);
            var voids = r.Model.Instances.OfType<IIfcRelVoidsElement>().Select(v => $"{v.RelatingBuildingElement.Name}<{v.RelatedOpeningElement.Name}:{((IIfcOpeningElement)v.RelatedOpeningElement).PredefinedType}");
            // Each entry reads host<opening:PredefinedType; ordinal sorting makes the check
            // independent of the order in which relations were created.
            Assert.Equal(new[] { "H1<Op1:OPENING", "H2<Niche:RECESS", "H2<Op2:RECESS" }, voids.OrderBy(v => v, StringComparer.Ordinal));
            var fills = r.Model.Instances.OfType<IIfcRelFillsElement>().Select(f => f.RelatingOpeningElement.Name + ">" + f.RelatedBuildingElement.Name);
            Assert.Equal(new[] { "Niche>Niche", "Op1>Door", "Op2>Window" }, fills.OrderBy(f => f, StringComparer.Ordinal));
            // the mistakes the code checks for: an opening label that does not exist, an element with no geometry
            Assert.Single(r.Model.Instances.OfType<IIfcDoor>(), d => d.Name == "Lost");
            Assert.DoesNotContain(r.Model.Instances.OfType<IIfcProduct>(), p => p.Name == "Empty");
        }

        [Fact]
        public void Job09_SteelProfilesPlatesBoltsWelds()
        {
            string square = "0,0,0 100,0,0 100,200,0 0,200,0 0,0,0";
            var r = Export("profile 6000 name=Beam1\n    group\n        AddOuterContour $\n            AddPolyLineSegment -100,-100,0 100,-100,0 100,100,0 -100,100,0 -100,-100,0\n"
                + "        AddInnerContour $\n            AddPolyLineSegment -80,-80,0 -10,-80,0 -10,80,0 -80,80,0 -80,-80,0\n"
                + "        AddInnerContour $\n            AddPolyLineSegment 10,-80,0 80,-80,0 80,80,0 10,80,0 10,-80,0\n"
                + "    AddPlacement 0,0,0 0,0,-1 1,0,0\n    AddPlacement 0,0,6000 0,0.6,0.8 1,0,0\n"
                + "profile 3000 name=Beam2\n    group\n        AddOuterContour $\n            AddPolyLineSegment " + square + "\n"
                + "plate 12 name=Plate1\n    AddPolyLineSegment " + square + "\nplate 8 true name=Plate2\n    AddPolyLineSegment " + square + "\n"
                + "plate 6 name=Plate3\n    AddPolyLineSegment 0,0,0 100,0,0 100,200,0\n    AddLineSegment 100,200,0 0,0,0\n"
                + "bolt name=Bolt1\n    SetBoltParams 20 13 80 40\n    AddNutContourPoint 17 0\n    AddNutContourPoint -8.5 14.7\n    AddNutContourPoint -8.5 -14.7\n"
                + "    SetShimParams 22 40 3 true 2\n    SetNutParams 16 30 true true\n"
                + "bolt name=Bolt2\n    SetBoltParams 16 10 60 30\n    AddNutContourPoint 13 0\n    AddNutContourPoint -6.5 11.3\n    AddNutContourPoint -6.5 -11.3\n    SetArrayParams 2 100 3 70 false false\n"
                + "weld 1,0,0 0,1,0 6 300 name=Weld1\nweld 0,1,0 -1,0,0 8 150 name=Weld2\n");
            // Beam1 has two AddPlacement lines, one tilted by 0,0.6,0.8. The expected item is a
            // clipping result with a half-space as its second operand and, as its first, another
            // clipping result around the extrusion.
            var clip = Item<IIfcBooleanClippingResult>(One<IIfcBeam>(r.Model, "Beam1"));
            Assert.IsAssignableFrom<IIfcHalfSpaceSolid>(clip.SecondOperand);
            var solid = (IIfcExtrudedAreaSolid)((IIfcBooleanClippingResult)clip.FirstOperand).FirstOperand;
            Assert.Equal(6000.0, (double)solid.Depth);
            Assert.Equal(2, ((IIfcArbitraryProfileDefWithVoids)solid.SweptArea).InnerCurves.Count());
            Assert.Equal(3000.0, (double)Item<IIfcExtrudedAreaSolid>(One<IIfcBeam>(r.Model, "Beam2")).Depth);
            var plate1 = Item<IIfcExtrudedAreaSolid>(One<IIfcPlate>(r.Model, "Plate1"));
            var plate2 = Item<IIfcExtrudedAreaSolid>(One<IIfcPlate>(r.Model, "Plate2"));
            // The plate number becomes the extrusion depth, and the true on Plate2 turns the
            // direction to -Z, so the tuple expects 12 upward and 8 downward.
            Assert.Equal((12.0, 1.0, 8.0, -1.0), ((double)plate1.Depth, (double)plate1.ExtrudedDirection.Z, (double)plate2.Depth, (double)plate2.ExtrudedDirection.Z));
            var plate3 = ((IIfcCompositeCurve)((IIfcArbitraryClosedProfileDef)Item<IIfcExtrudedAreaSolid>(One<IIfcPlate>(r.Model, "Plate3")).SweptArea).OuterCurve).Segments;
            // Plate3 mixes a polyline with a closing line, and each segment keeps its own
            // polyline. The second starts at 100,200, where the first ended, hence the repeated
            // point; the points come out in 2D.
            Assert.Equal(new[] { "0,0", "100,0", "100,200", "100,200", "0,0" }, plate3.SelectMany(s => ((IIfcPolyline)s.ParentCurve).Points).Select(Point));
            var bolt1 = Items(One<IIfcMechanicalFastener>(r.Model, "Bolt1")).Cast<IIfcExtrudedAreaSolid>().ToArray();
            Assert.Equal(7, bolt1.Length); // head, shank, washer under the head, 2 washers, 2 nuts
            // SetBoltParams 20 13 80 40 is expected to give the shank as a circle of radius 10,
            // half of 20, extruded 80.
            Assert.Contains(bolt1, s => s.SweptArea is IIfcCircleProfileDef c && (double)c.Radius == 10 && (double)s.Depth == 80);
            // The two nuts are the only holed profiles extruded 16, the first value of
            // SetNutParams.
            Assert.Equal(2, bolt1.Count(s => s.SweptArea is IIfcArbitraryProfileDefWithVoids && (double)s.Depth == 16));
            // SetArrayParams 2 100 3 70 repeats the bolt 2 by 3 times, giving the expected 6
            // mapped items.
            Assert.Equal(6, Items(One<IIfcMechanicalFastener>(r.Model, "Bolt2")).OfType<IIfcMappedItem>().Count());
            var weld = Item<IIfcExtrudedAreaSolid>(One<IIfcFastener>(r.Model, "Weld2"));
            // Weld2's numbers 8 150 come back as the extrusion depth 150 and as the radius 8 of
            // the single arc in its outline.
            Assert.Equal(150.0, (double)weld.Depth);
            var arc = ((IIfcCompositeCurve)((IIfcArbitraryClosedProfileDef)weld.SweptArea).OuterCurve).Segments.Select(s => s.ParentCurve).OfType<IIfcTrimmedCurve>().Single();
            Assert.Equal(8.0, (double)((IIfcCircle)arc.BasisCurve).Radius);
        }

        [Fact]
        public void Job10_ConcreteRebarsArcWalls()
        {
            var r = Export("concrete 3000 name=Col ifc=IfcColumn\n    group\n        AddOuterContour $\n            AddPolyLineSegment 0,0,0 400,0,0 400,400,0 0,400,0 0,0,0\n"
                + "concrete 600 name=Footing ifc=IfcFooting\n    group\n        AddOuterContour $\n            AddPolyLineSegment 0,0,0 1000,0,0 1000,1000,0 0,1000,0 0,0,0\n"
                + "    group\n        AddOuterContour $\n            AddPolyLineSegment 1000,0,0 2000,0,0 2000,500,0 1000,500,0 1000,0,0\n"
                + "rebar 12 113.1 1500 name=Bar1\n    AddLineSegment 0,0,0 0,0,1000\n    AddLineSegment 0,0,1000 500,0,1000\n"
                + "rebar 16 201.1 2000 name=Bar2\n    AddLineSegment 0,0,0 2000,0,0\n"
                + "arcwall 5000 5300 1.5707963267948966 3000 21 name=Arc1\narcwall 2000 2250 1.0471975511965976 2800 name=Arc2\n"
                + "opening 21 name=ArcOp\n    AddBox 5000,0,0" + Grey + "300 900 2000 false true false\n");
            // A concrete line's number is the extrusion depth.
            Assert.Equal(3000.0, (double)Item<IIfcExtrudedAreaSolid>(One<IIfcColumn>(r.Model, "Col")).Depth);
            var footing = Item<IIfcExtrudedAreaSolid>(One<IIfcFooting>(r.Model, "Footing"));
            // Footing's two groups are expected to merge into one composite profile of 2 profiles,
            // extruded 600.
            Assert.Equal((600.0, 2), ((double)footing.Depth, ((IIfcCompositeProfileDef)footing.SweptArea).Profiles.Count()));
            var bar = One<IIfcReinforcingBar>(r.Model, "Bar1");
            // The rebar line's three numbers come back in order as nominal diameter, cross-section
            // area and bar length.
            Assert.Equal((12.0, 113.1, 1500.0), ((double)bar.NominalDiameter, (double)bar.CrossSectionArea, (double)bar.BarLength));
            var disk = Item<IIfcSweptDiskSolid>(bar);
            // The swept disk radius is half the nominal diameter, 12 / 2 = 6, and its directrix
            // has one segment per AddLineSegment.
            Assert.Equal((6.0, 2), ((double)disk.Radius, ((IIfcCompositeCurve)disk.Directrix).Segments.Count()));
            Assert.Equal(16.0, (double)One<IIfcReinforcingBar>(r.Model, "Bar2").NominalDiameter);
            var wall = Item<IIfcExtrudedAreaSolid>(One<IIfcWall>(r.Model, "Arc1"));
            // For arcwall 5000 5300 1.5707963267948966 3000 21, the trimmed arcs are listed with
            // radius 5300 first and then 5000. The angle is the end trim and 3000 the depth, and
            // 21 is the label that ArcOp refers to.
            var arcs = ((IIfcCompositeCurve)((IIfcArbitraryClosedProfileDef)wall.SweptArea).OuterCurve).Segments.Select(s => s.ParentCurve).OfType<IIfcTrimmedCurve>().ToArray();
            Assert.Equal(new[] { 5300.0, 5000.0 }, arcs.Select(a => (double)((IIfcCircle)a.BasisCurve).Radius));
            // The comparison is to 9 decimals because the angle passes through text and floating
            // point.
            Assert.Equal(Math.PI / 2, (double)(IfcParameterValue)arcs[0].Trim2.Single(), 9);
            Assert.Equal(3000.0, (double)wall.Depth);
            // Arc2 has no label, yet its height 2800 still becomes the depth.
            Assert.Equal(2800.0, (double)Item<IIfcExtrudedAreaSolid>(One<IIfcWall>(r.Model, "Arc2")).Depth);
            // opening 21 resolves to the arc wall labelled 21, the same way SetId labels work for
            // solids.
            Assert.Equal("Arc1", r.Model.Instances.OfType<IIfcRelVoidsElement>().Single(v => v.RelatedOpeningElement.Name == "ArcOp").RelatingBuildingElement.Name);
        }

        [Fact]
        public void Job11_CoordinateGridsWithTagsAndLevels()
        {
            // Each storey line can end with an alias, here L1 and L2, and levelName may use it, so
            // W is expected in the storey on the L2 line. The 55 on the building line matches
            // gridId=55 on G1 and W.
            var r = Export("site S\nbuilding B 55\nstorey \"Этаж 1\" 0 L1\nstorey \"Этаж 2\" 3000 L2\n"
                + "grid 12000 4500 name=G1 gridId=55\n    x 0 6000 12000\n    xtags 1 2 3\n    y 0 4500\n    ytags А Б\n    z 0 3000\n"
                + "grid 3000 3000 name=G2\n    x 0 3000\n    y 0 3000\n    z 0\n"
                + "faces name=W ifc=IfcWall gridId=55 levelName=L2\n    box 1000 200 3000\n");
            var grids = r.Model.Instances.OfType<IIfcGrid>().Where(g => g.Name == "G1").ToArray();
            // G1 lists two z values, 0 and 3000, and is expected as two grids of that name, placed
            // at those heights.
            Assert.Equal(2, grids.Length);
            foreach (var grid in grids)
            {
                // xtags and ytags name the axes in order; a U axis is checked by the X of its
                // first point and a V axis by Y.
                Assert.Equal(new[] { "1@0", "2@6000", "3@12000" }, grid.UAxes.Select(a => a.AxisTag + "@" + (double)((IIfcPolyline)a.AxisCurve).Points[0].X));
                Assert.Equal(new[] { "А@0", "Б@4500" }, grid.VAxes.Select(a => a.AxisTag + "@" + (double)((IIfcPolyline)a.AxisCurve).Points[0].Y));
            }
            Assert.Equal(new[] { 0.0, 3000.0 }, grids.Select(g => (double)((IIfcAxis2Placement3D)((IIfcLocalPlacement)g.ObjectPlacement).RelativePlacement).Location.Z));
            // G2 has no tag lines and still gets its 2 U axes.
            Assert.Equal(2, One<IIfcGrid>(r.Model, "G2").UAxes.Count());
            Assert.Equal("Этаж 2", Container(One<IIfcWall>(r.Model, "W")).Name);
        }

        [Fact]
        public void Job12_ParametricSolidsOfEachKind()
        {
            string brep = "        0,0,0 100,0,0 0,100,0\n        0,0,0 0,0,100 100,0,0\n        0,0,0 0,100,0 0,0,100\n        100,0,0 0,0,100 0,100,0\n";
            // With no ifc option, the solid becomes an IfcBuildingElementProxy with one item per
            // Add command. A $ among an Add command's arguments is filled from the indented lines
            // below it, and -- separates parts of that nested input, such as a sweep path from its
            // profile.
            var r = Export("solid name=Kinds\n    AddBox 0,0,0" + Grey + "1000 500 300 false false false\n    AddCylinder 2000,0,0" + Grey + "150 800 false false false\n"
                + "    AddCone 3000,0,0" + Grey + "200 50 600 0 0 false false false\n    AddSphere 4000,0,0" + Grey + "250 false false\n"
                + "    AddPyramid 5000,0,0" + Grey + "400 300 300 100 100 0 0 false false false\n"
                + "    AddExtrusion 6000,0,0" + Grey + "$ 700 false false false\n        AddPolyLineSegment 0,0,0 200,0,0 200,100,0 0,100,0 0,0,0\n"
                + "    AddRevolve 7000,0,0" + Grey + "$ 3.14159 false false false\n        AddPolyLineSegment 100,0,0 200,0,0 200,300,0 100,300,0 100,0,0\n"
                + "    AddSweepArea 8000,0,0" + Grey + "$ $ false false\n        AddLineSegment 0,0,0 1000,0,0\n        --\n        AddPolyLineSegment -20,-20,0 20,-20,0 20,20,0 -20,20,0 -20,-20,0\n"
                + "    AddFacetedBrep 9000,0,0" + Grey + "$\n" + brep
                + "    AddCurve 0,0,0 0,0,1 1,0,0 0.5,0.5,0.5 $ c\n        AddLineSegment 0,0,0 100,0,0\n        AddLineSegment 100,0,0 100,100,0\n        AddLineSegment 100,100,0 0,100,0\n        AddLineSegment 0,100,0 0,0,0\n"
                + "    AddHatch $ $ $ 0.5,0.5,0.5\n        AddPolyLineSegment 0,0,0 500,0,0 500,500,0 0,500,0 0,0,0\n        --\n        --\n        AddPatternItem 0.785 0 0 0 3.175\n"
                + "    AddText 0,0,0 0,0,1 1,0,0 0.5,0.5,0.5 Label\n"
                + "solid name=Cut\n    AddGroup 0,0,0 0,0,1 1,0,0 false false\n        AddBox 0,0,0" + Grey + "500 500 500 false false false\n        AddCylinder 250,250,0" + Grey + "100 500 true false false\n"
                + "    AddFacetedBrep 0,0,0" + Grey + "$ true\n" + brep + "    AddSlice 0,0,250 0,0,1 1,0,0 true\n"
                + "solid name=Arr\n    AddArray 0,0,0 0,0,1 1,0,0 false ARRAY_RECT 2 3 1 300 300 0\n        AddBox 0,0,0" + Grey + "100 100 100 false false false\n"
                + "solid name=Scaled234 scaleFactors=2,3,4\n    AddBox 0,0,0" + Grey + "100 100 100 false false false\n"
                + "solid name=Scaled2 scaleFactors=2,2,2\n    AddBox 0,0,0" + Grey + "100 100 100 false false false\n"
                + "solid name=Kept\n    AddBox 0,0,0" + Grey + "500 500 500 false false false\n    AddExtrusion 0,0,0" + Grey + "$ 700 true false true\n        AddPolyLineSegment 0,0,0 200,0,0 200,100,0 0,0,0\n"
                + "solid name=Mirror\n    AddGroup 0,0,0 0,0,1 1,0,0 false true\n        AddBox 0,0,0" + Grey + "500 500 500 false false false\n"
                + "    AddGroup 0,0,0 0,0,1 1,0,0 true false\n        AddBox 0,0,0" + Grey + "100 100 600 false false false\n        AddBox 300,300,0" + Grey + "100 100 600 false false false\n"
                + "solid name=Oblique\n    AddCone 0,0,0" + Grey + "200 0 600 100 0 false false false\n");
            var kinds = One<IIfcBuildingElementProxy>(r.Model, "Kinds");
            var items = Items(kinds);
            var extrusions = items.OfType<IIfcExtrudedAreaSolid>().ToArray();
            Assert.Contains(extrusions, e => e.SweptArea is IIfcRectangleProfileDef p && (double)p.XDim == 1000 && (double)p.YDim == 500 && (double)e.Depth == 300);
            Assert.Contains(extrusions, e => e.SweptArea is IIfcCircleProfileDef p && (double)p.Radius == 150 && (double)e.Depth == 800);
            Assert.Contains(extrusions, e => e.SweptArea is IIfcArbitraryClosedProfileDef && (double)e.Depth == 700);
            Assert.Equal(2, items.OfType<IIfcExtrudedAreaSolidTapered>().Count()); // cone, pyramid
            Assert.Equal(250.0, (double)items.OfType<IIfcSphere>().Single().Radius);
            Assert.Single(items.OfType<IIfcRevolvedAreaSolid>());
            Assert.Single(items.OfType<IIfcFixedReferenceSweptAreaSolid>());
            Assert.Equal(4, items.OfType<IIfcFacetedBrep>().Single().Outer.CfsFaces.Count());
            var curve = items.OfType<IIfcPolyline>().Single(p => !p.StyledByItem.SelectMany(s => s.Styles).OfType<IIfcFillAreaStyle>().Any());
            // AddCurve runs 0,0,0 to 100,0,0 to 100,100,0 to 0,100,0, and the expected points run
            // the other way round. The plain polyline is told apart from the hatch boundary by
            // having no fill-area style.
            Assert.Equal(new[] { "0,0,0", "0,100,0", "100,100,0", "100,0,0", "0,0,0" }, curve.Points.Select(Point));
            Assert.Single(items.OfType<IIfcPolyline>().Where(p => p.StyledByItem.SelectMany(s => s.Styles).OfType<IIfcFillAreaStyle>().Any()));
            var support = kinds.IsDefinedBy.Select(d => d.RelatingPropertyDefinition).OfType<IIfcPropertySet>().Single(s => s.Name == "MS_SUPPORT_ATTRIBUTES");
            // AddText is expected in the MS_SUPPORT_ATTRIBUTES set as the complex property
            // MS_SUBENT with usage name TEXT.
            Assert.Equal("TEXT", (string)support.HasProperties.OfType<IIfcComplexProperty>().Single(p => p.Name == "MS_SUBENT").UsageName);
            // the group's hole, the subtracted brep and the slice all cut the one solid
            var cut = Item<IIfcBooleanResult>(One<IIfcBuildingElementProxy>(r.Model, "Cut"));
            var operands = new System.Collections.Generic.List<object>();
            // Walks down the FirstOperand chain and collects each second operand, stopping when
            // the first operand is no longer a boolean result; the three cuts give three operands.
            for (object o = cut; o is IIfcBooleanResult b; o = b.FirstOperand)
            {
                operands.Add(b.SecondOperand);
            }
            Assert.Equal(3, operands.Count);
            Assert.Contains(operands, o => o is IIfcHalfSpaceSolid);
            Assert.Contains(operands, o => o is IIfcFacetedBrep);
            Assert.Contains(operands, o => o is IIfcExtrudedAreaSolid e && e.SweptArea is IIfcCircleProfileDef);
            // ARRAY_RECT 2 3 1 gives 2 × 3 × 1 = 6 copies of the box, each a separate item.
            Assert.Equal(6, Items(One<IIfcBuildingElementProxy>(r.Model, "Arr")).Length);
            // a uniform scale does not take the non-uniform operator of an element scaled before it
            var uniform = Item<IIfcMappedItem>(One<IIfcBuildingElementProxy>(r.Model, "Scaled2")).MappingTarget;
            Assert.False(uniform is IIfcCartesianTransformationOperator3DnonUniform);
            Assert.Equal(2.0, (double)((IIfcCartesianTransformationOperator3D)uniform).Scale);
            // a subtraction that cannot cut keeps what was built before it; each subtraction from a mirrored group stays
            Assert.Contains(Items(One<IIfcBuildingElementProxy>(r.Model, "Kept")), i => i is IIfcExtrudedAreaSolid e && e.SweptArea is IIfcRectangleProfileDef);
            // The mapped item's single item must be a boolean result whose first operand is again
            // a boolean result, one subtraction per box of the second group.
            var mirrored = (IIfcBooleanResult)Item<IIfcMappedItem>(One<IIfcBuildingElementProxy>(r.Model, "Mirror")).MappingSource.MappedRepresentation.Items.Single();
            Assert.IsAssignableFrom<IIfcBooleanResult>(mirrored.FirstOperand);
            var oblique = Item<IIfcExtrudedAreaSolidTapered>(One<IIfcBuildingElementProxy>(r.Model, "Oblique"));
            // The cone line gives 0 as its second radius and 100 as an offset, yet the tapered end
            // profile must have a radius above zero.
            Assert.True((double)((IIfcCircleProfileDef)oblique.EndSweptArea).Radius > 0);

            // a door turned on export: a brep of vertices and index facets turns as one of point facets
            var doors = Export("solid name=Витраж ifc=IfcDoor\n    AddFacetedBrep 0,0,0" + Grey + "$ $\n        0,0,0 100,0,0 0,100,0 0,0,100\n        --\n        0 1 2\n        0 3 1\n        0 2 3\n        1 3 2\n"
                + "solid name=Витраж2 ifc=IfcDoor\n    AddFacetedBrep 0,0,0" + Grey + "$\n" + brep).Model;
            // Math.Round leaves a value just below zero as -0, which prints as "-0". Adding 0
            // turns -0 into +0, so equal breps print identical strings.
            string BrepPoints(string name) => string.Join(" ", Item<IIfcFacetedBrep>(One<IIfcDoor>(doors, name)).Outer.CfsFaces.SelectMany(f => f.Bounds).SelectMany(b => ((IIfcPolyLoop)b.Bound).Polygon)
                .Select(p => string.Join(",", p.Coordinates.Select(c => Math.Round((double)c) + 0))).Distinct().OrderBy(p => p));
            // The index form (points, then --, then vertex triples) and the point-facet form must
            // give the same vertices.
            Assert.Equal(BrepPoints("Витраж2"), BrepPoints("Витраж"));

            // a clone's parameters are its own
            var solid = new ManagedParametricSolid();
            solid.AddBox(new Xbim.Common.Geometry.XbimPoint3D(), new Xbim.Common.Geometry.XbimVector3D(0, 0, 1), new Xbim.Common.Geometry.XbimVector3D(1, 0, 0), new XbimColour(), 0, 100, 100, 100, false, false, false);
            solid.AddParameterToCurrent("Mark", "", "A");
            ((ParametricSubEnt)solid.getSubEnt(0).Clone()).Params.AddProperty("Mark", "", "B");
            Assert.Equal("A", solid.getSubEnt(0).Params.GetValueByPropertyName("Mark"));
        }

        [Fact]
        public void Job13_AssembliesAndWireNodes()
        {
            // Parts join an assembly by carrying isAssembly=true and the assembly's
            // blockReferenceId. The check lines write to the log whether an assembly or node with
            // that id exists.
            var r = Export("assembly name=Asm1 blockReferenceId=501\nplate 10 name=P1 isAssembly=true blockReferenceId=501\n    AddPolyLineSegment 0,0,0 100,0,0 100,100,0 0,100,0 0,0,0\n"
                + "faces name=P2 ifc=IfcMember isAssembly=true blockReferenceId=501\n    box 100 100 1000\n"
                + "assembly name=Asm2 blockReferenceId=502\nfaces name=P3 ifc=IfcMember isAssembly=true blockReferenceId=502\n    box 100 100 2000\n"
                + "solid name=N1 ifc=IfcFlowTerminal blockReferenceId=700\n    AddBox 0,0,0" + Grey + "100 100 100 false false false\n"
                + "solid name=N2 ifc=IfcFlowTerminal blockReferenceId=701\n    AddBox 1000,0,0" + Grey + "100 100 100 false false false\n"
                + "solid name=Cable ifc=IfcCableSegment\n    AddAdvancedProperty NodesCount \"\" 2\n    AddAdvancedProperty Node0 \"\" 700\n    AddAdvancedProperty Node1 \"\" 701\n"
                + "    AddBox 0,0,0" + Grey + "1000 10 10 false false false\n"
                + "check assembly 501\ncheck assembly 503\ncheck node 700\ncheck node 702\n");
            string Parts(string name) => string.Join(",", One<IIfcElementAssembly>(r.Model, name).IsDecomposedBy.SelectMany(a => a.RelatedObjects).Select(o => o.Name));
            Assert.Equal("P1,P2", Parts("Asm1"));
            Assert.Equal("P3", Parts("Asm2"));
            // With no site or storey lines, the assembly is expected in a default storey named
            // story_name.
            Assert.Equal("story_name", Container(One<IIfcElementAssembly>(r.Model, "Asm1")).Name);
            Assert.Contains("assembly 501: exists", r.Log);
            Assert.Contains("assembly 503: does not exist", r.Log);
            Assert.Contains("node 700: exists", r.Log);
            Assert.Contains("node 702: does not exist", r.Log);
            // Cable's NodesCount, Node0 and Node1 properties name blockReferenceIds 700 and 701,
            // which are expected as connections from Cable to N1 and then N2.
            Assert.Equal(new[] { "N1", "N2" }, r.Model.Instances.OfType<IIfcRelConnectsElements>().Where(c => c.RelatingElement.Name == "Cable").Select(c => (string)c.RelatedElement.Name));
        }

        /// <summary>
        /// Shared by several tests. productMark becomes the type's Tag, and materialName,
        /// materialNorm and materialMark become the material's Name, Description and Category; the
        /// colour slot holds 1,0,0, red.
        /// </summary>
        const string Walls = "solid name=Wall ifc=IfcWall productMark=W-1 materialName=Concrete materialNorm=GOST materialMark=B25\n    AddBox 0,0,0 0,0,1 1,0,0 1,0,0 0 1000 200 3000 false false false\n";

        [Fact]
        public void Job14_PropertySetsMaterialsColoursAndTypes()
        {
            var r = Export(Walls + "    AddPropertySet2 Pset_Dims \"\"\n        AddProperty Length \"\" 3000 IfcLengthMeasure мм\n        AddProperty Mark \"\" W IfcLabel\n");
            var wall = One<IIfcWall>(r.Model, "Wall");
            var pset = wall.IsDefinedBy.Select(d => d.RelatingPropertyDefinition).OfType<IIfcPropertySet>().Single(s => s.Name == "Pset_Dims");
            var length = pset.HasProperties.OfType<IIfcPropertySingleValue>().Single(p => p.Name == "Length");
            // The unit text after the measure type is expected as an SI unit with prefix MILLI and
            // name METRE, with 3000 kept as a length measure.
            Assert.Equal((3000.0, IfcSIPrefix.MILLI, IfcSIUnitName.METRE), ((double)(IfcLengthMeasure)length.NominalValue, ((IIfcSIUnit)length.Unit).Prefix.Value, ((IIfcSIUnit)length.Unit).Name));
            Assert.Equal("W", pset.HasProperties.OfType<IIfcPropertySingleValue>().Single(p => p.Name == "Mark").NominalValue.ToString());
            var material = (IIfcMaterial)r.Model.Instances.OfType<IIfcRelAssociatesMaterial>().Single(a => a.RelatedObjects.Contains(wall)).RelatingMaterial;
            Assert.Equal(("Concrete", "GOST", "B25"), ((string)material.Name, (string)material.Description, (string)material.Category));
            var style = Items(wall).Single().StyledByItem.Single().Styles.OfType<IIfcSurfaceStyle>().Single();
            var colour = ((IIfcSurfaceStyleShading)style.Styles.Single()).SurfaceColour;
            Assert.Equal((1.0, 0.0, 0.0), ((double)colour.Red, (double)colour.Green, (double)colour.Blue));
            // The type object reached through IfcRelDefinesByType carries productMark W-1 as its
            // Tag.
            Assert.Equal("W-1", (string)((IIfcTypeProduct)r.Model.Instances.OfType<IIfcRelDefinesByType>().Single(t => t.RelatedObjects.Contains(wall)).RelatingType).Tag);
        }

        [Fact]
        public void Job15_SaveRemovesEmptySpatialElementsOrKeepsThem()
        {
            // The wall with gridId=1 lands in building Full's first storey, so by default only S1,
            // Full and L0 survive the save. With keepEmpty, all seven elements stay, in line
            // order.
            string drawing = "site S1\nbuilding Full 1\nstorey L0 0\nstorey L1 3000\nbuilding Empty 2\nstorey E0 0\nsite S2\nfaces name=W ifc=IfcWall gridId=1\n    box 100 100 100\n";
            string Spatial(IfcStore m) => string.Join(",", m.Instances.OfType<IIfcSpatialStructureElement>().Select(s => s.Name));
            Assert.Equal("S1,Full,L0", Spatial(Export(drawing).Model));
            Assert.Equal("S1,Full,L0,L1,Empty,E0,S2", Spatial(Export(drawing, true).Model));
            // a save that fails reaches the caller
            var exporter = new IfcManagedExporter();
            // Even an empty argument is expected to create a model.
            Assert.True(exporter.CreateModel(""));
            // The random directory does not exist, so the save must throw; ThrowsAny accepts
            // IOException or any subclass of it.
            Assert.ThrowsAny<IOException>(() => exporter.SaveFile(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "out.ifc"), false));
        }

        // Rules the export rests on

        [Theory]
        [InlineData("IFC4", "IFC4")]
        [InlineData("IFC2x3", "IFC2X3")]
        [InlineData("IFC4x3", "IFC4X3")]
        [InlineData("", "IFC4")]
        public void SchemaIdentifierPicksTheFileSchema(string identifier, string schema)
        {
            // Whatever the schema, the wall must come back as a 3000-deep extrusion and the slab
            // box as a 12-face brep. An empty identifier falls back to IFC4, and mixed-case names
            // are written in upper case.
            var r = Export("header schemaIdentifiers=" + identifier + " projectName=P\n" + Walls + "faces name=Slab ifc=IfcSlab\n    box 6000 6000 200\n");
            Assert.Contains("FILE_SCHEMA(('" + schema + "'));", r.Text);
            Assert.Equal("P", r.Model.Instances.OfType<IIfcProject>().Single().Name);
            Assert.Equal(3000.0, (double)Item<IIfcExtrudedAreaSolid>(One<IIfcWall>(r.Model, "Wall")).Depth);
            Assert.Equal(12, Item<IIfcFacetedBrep>(One<IIfcSlab>(r.Model, "Slab")).Outer.CfsFaces.Count());
            // With no storey lines, the slab goes into the default storey story_name.
            Assert.Equal("story_name", Container(One<IIfcSlab>(r.Model, "Slab")).Name);
        }

        [Fact]
        public void TypeObjectIsSharedByEqualElementsOnly()
        {
            // The second Walls copy differs only in position and the third only in mark, so the
            // first two share type W-1 and the third gets W-2. The two railings have the same box
            // but different names, and each gets its own type with an empty Tag.
            var r = Export(Walls + Walls.Replace("Wall ifc", "Wall position=2000,0,0 ifc") + Walls.Replace("W-1", "W-2")
                + "solid name=Rail1 ifc=IfcRailing\n    AddBox 0,0,0" + Grey + "1000 50 900 false false false\n"
                + "solid name=Rail2 ifc=IfcRailing\n    AddBox 0,0,0" + Grey + "1000 50 900 false false false\n");
            var types = r.Model.Instances.OfType<IIfcRelDefinesByType>().Select(t => t.RelatingType.Name + ":" + ((IIfcTypeProduct)t.RelatingType).Tag + "<" + string.Join(",", t.RelatedObjects.Select(o => o.Name))).ToArray();
            Assert.Equal(new[] { "Wall:W-1<Wall,Wall", "Wall:W-2<Wall", "Rail1:<Rail1", "Rail2:<Rail2" }, types);
            // a type's predefined type given as a name or a number becomes the enum value
            var change = typeof(CommonCreators).GetMethod("ChangeEnumType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Assert.Equal(IfcBeamTypeEnum.LINTEL, change.Invoke(null, new object[] { "LINTEL", typeof(IfcBeamTypeEnum?) }));
            // A number is accepted as well as a name, and 1 is expected to give JOIST.
            Assert.Equal(IfcBeamTypeEnum.JOIST, change.Invoke(null, new object[] { 1, typeof(IfcBeamTypeEnum?) }));
        }

        [Fact]
        public void PropertyUnitsAreParsedIntoIfcUnits()
        {
            // Each AddProperty line ends with a measure type and a unit text, which are expected
            // to become SI, derived or context-dependent units.
            var r = Export(Walls + "    AddPropertySet2 Units \"\"\n        AddProperty Force \"\" 10 IfcForceMeasure кН\n        AddProperty Area \"\" 12.5 IfcAreaMeasure м2\n"
                + "        AddProperty Density \"\" 2400 IfcMassDensityMeasure кг/м3\n        AddProperty Pieces \"\" 4 IfcCountMeasure шт\n");
            IIfcUnit Unit(string name) => r.Model.Instances.OfType<IIfcPropertySingleValue>().Single(p => p.Name == name).Unit;
            var force = (IIfcSIUnit)Unit("Force");
            Assert.Equal((IfcSIPrefix.KILO, IfcSIUnitName.NEWTON), (force.Prefix.Value, force.Name));
            var area = (IIfcSIUnit)Unit("Area");
            Assert.Equal((false, IfcSIUnitName.SQUARE_METRE), (area.Prefix.HasValue, area.Name));
            // A null Prefix interpolates as nothing, so KILOGRAM^1 means an unprefixed kilogram;
            // the density unit has the exponents 1 and -3.
            var density = ((IIfcDerivedUnit)Unit("Density")).Elements.Select(e => $"{((IIfcSIUnit)e.Unit).Prefix}{((IIfcSIUnit)e.Unit).Name}^{e.Exponent}");
            Assert.Equal(new[] { "KILOGRAM^1", "METRE^-3" }, density);
            // A count unit with no SI form keeps its text as the name of a context-dependent unit.
            Assert.Equal("шт", (string)((IIfcContextDependentUnit)Unit("Pieces")).Name);
        }
    }
}
