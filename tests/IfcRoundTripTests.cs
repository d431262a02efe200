/*
 * Exports two box-shaped elements, a wall and a slab, through IfcManagedExporter to a temporary
 * IFC file. It then reads that file back with IfcManagedImporter and checks the count, class and
 * name of what it finds. Box and Params build the geometry and parameters that the exporter takes
 * for each element. A second model is then made on the same exporter, reset with CreateModel and
 * CommonGetters.ClearStaticFields, and the test checks that its new wall is placed at the origin.
 */
using System.IO;
using System.Linq;
using dormeTro;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class IfcRoundTripTests
    {
        // A box of faces, as the host hands a building element to the exporter.
        internal static ManagedFacesSetArray Box(IfcStore model, double x, double y, double z)
        {
            var faces = new ManagedFacesSetArray();
            faces.AddManagedFacesSet();
            // Corners 0 to 3 form the bottom at z = 0 and corners 4 to 7 form the top at height z.
            // Each corner is registered under its index so the quads below can look it up.
            double[,] v = { { 0, 0, 0 }, { x, 0, 0 }, { x, y, 0 }, { 0, y, 0 }, { 0, 0, z }, { x, 0, z }, { x, y, z }, { 0, y, z } };
            for (int i = 0; i < 8; i++)
            {
                faces.AddPointByVertIndex(model, i, v[i, 0], v[i, 1], v[i, 2]);
            }
            // There are six quads of four corner indices each. Each quad becomes two triangles
            // that share its first corner, so the first quad 0,3,2,1 gives (0,3,2) and (0,2,1).
            // That makes twelve faces on the single face set.
            int[] quads = { 0, 3, 2, 1, 4, 5, 6, 7, 0, 1, 5, 4, 1, 2, 6, 5, 2, 3, 7, 6, 3, 0, 4, 7 };
            for (int q = 0; q < quads.Length; q += 4)
            {
                faces[0].AddFace(model, faces.GetPointByVertIndex(quads[q]), faces.GetPointByVertIndex(quads[q + 1]), faces.GetPointByVertIndex(quads[q + 2]));
                faces[0].AddFace(model, faces.GetPointByVertIndex(quads[q]), faces.GetPointByVertIndex(quads[q + 2]), faces.GetPointByVertIndex(quads[q + 3]));
            }
            faces[0].SetColor(model, 0.5, 0.5, 0.5);
            return faces;
        }

        internal static ManagedEntityParams Params(IfcManagedExporter exporter, string name, string ifcClass)
        {
            var entityParams = new ManagedEntityParams(exporter)
            {
                name = name, description = "", productMark = name, typeDescription = "",
                color = new XbimColour("c", 0.5, 0.5, 0.5), scaleFactors = new XbimVector3D(1, 1, 1),
                vZ = new XbimVector3D(0, 0, 1), vX = new XbimVector3D(1, 0, 0)
            };
            entityParams.SetClassType(ifcClass, IfcSharedEnums.IfcTypeEnum.IfcBuildingElementProxy);
            return entityParams;
        }

        [Fact]
        public void ExportedModelOpensWithTheSameElements()
        {
            // A random file name keeps the files of separate runs apart in the temp folder.
            var path = Path.Combine(Path.GetTempPath(), "roundtrip-" + Path.GetRandomFileName() + ".ifc");
            var exporter = new IfcManagedExporter();
            Assert.True(exporter.CreateModel(""));
            exporter.CreateDefBuilding();
            exporter.CreateBuildingElement(Params(exporter, "Стена 1", "IfcWall"), Box(exporter.Model, 1000, 200, 3000), 0, 0);
            exporter.CreateBuildingElement(Params(exporter, "Плита", "IfcSlab"), Box(exporter.Model, 3000, 3000, 200), 0, 0);
            exporter.SaveFile(path, false);

            var importer = new IfcManagedImporter(path);
            // The saved file holds two elements, only one of them a wall. Element 0 is that wall,
            // and its Cyrillic name survives the round trip.
            Assert.Equal(2, importer.GetEntitiesCount());
            Assert.Equal(1, importer.GetWallsCount());
            Assert.Equal("IfcWall", importer.GetEntityType(0));
            Assert.Equal("Стена 1", importer.GetEntityParams(0).name);

            // a second model after the reset: the point caches start again
            Assert.True(exporter.CreateModel(""));
            CommonGetters.ClearStaticFields();
            exporter.CreateBuildingElement(Params(exporter, "Стена 2", "IfcWall"), Box(exporter.Model, 1000, 200, 3000), 0, 0);
            var wall = exporter.Model.Instances.OfType<Xbim.Ifc4.Interfaces.IIfcWall>().Single();
            // The new wall's local placement location must read (0, 0, 0). It is reached through
            // the IFC4 interfaces of the exporter's own model.
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, ((Xbim.Ifc4.Interfaces.IIfcAxis2Placement3D)((Xbim.Ifc4.Interfaces.IIfcLocalPlacement)wall.ObjectPlacement).RelativePlacement).Location.Coordinates.Select(c => (double)c));
        }
    }
}
