// Stand-in for the xBIM toolkit (geometry engine, Xbim.Geometry.Engine.Interop): written from the calls in 003_dormeTro, not the toolkit's source.
// A plain renderer kernel: it meshes what an item gives as faces (XbimMesher) and keeps solids as lists of meshes.
// Swept, CSG and boolean items have no faces: Create answers null for them (its callers check), CreateSolid an empty,
// invalid solid (its caller uses the result unchecked). Booleans are not rebuilt: Cut returns the first operand unchanged.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Geometry.Engine.Interop
{
    public class XbimGeometryEngine : IXbimGeometryEngine
    {
        public IXbimGeometryObject Create(IIfcGeometricRepresentationItem geometryObject)
        {
            var mesh = XbimMesher.Mesh(geometryObject);
            return mesh == null ? null : new XbimSolidSet(new[] { mesh });
        }

        public XbimShapeGeometry CreateShapeGeometry(IXbimGeometryObject geometryObject, double precision, double deflection, double angle, XbimGeometryType storageType)
        {
            return geometryObject is XbimSolidSet set ? XbimMesher.ToShapeGeometry(set.Meshes) : null;
        }

        public IXbimSolid CreateSolid(IIfcExtrudedAreaSolid solid)
        {
            return new XbimSolidSet(Enumerable.Empty<XbimShapeTriangulation>());
        }

        public IXbimSolidSet CreateSolidSet(IIfcPolygonalFaceSet shell)
        {
            var mesh = XbimMesher.Mesh(shell);
            return new XbimSolidSet(mesh == null ? Enumerable.Empty<XbimShapeTriangulation>() : new[] { mesh });
        }
    }

    public class XbimSolidSet : IXbimSolidSet, IXbimSolid
    {
        public XbimSolidSet(IEnumerable<XbimShapeTriangulation> meshes) { Meshes = meshes.ToList(); }
        public List<XbimShapeTriangulation> Meshes { get; }
        public bool IsValid => Meshes.Any(m => m.Faces.Any(f => f.TriangleCount > 0));

        public XbimRect3D BoundingBox
        {
            get { var box = XbimRect3D.Empty; foreach (var m in Meshes) box.Union(m.BoundingBox); return box; }
        }

        public IXbimGeometryObject Transform(XbimMatrix3D matrix3D) => new XbimSolidSet(Meshes.Select(m => m.Transform(matrix3D)));
        public IXbimSolidSet Cut(IXbimSolidSet solids, double tolerance) => this;
        public void Add(IXbimGeometryObject geometryObject) { if (geometryObject is XbimSolidSet set) Meshes.AddRange(set.Meshes); }
    }
}
