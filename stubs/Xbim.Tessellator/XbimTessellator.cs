// Stand-in for the xBIM toolkit (tessellator, Xbim.Tessellator): written from the calls in 003_dormeTro, not the toolkit's source.
// Meshes items given as faces (XbimMesher) into shape data in the item's own coordinates (no displacement);
// other items answer null, which the caller checks.
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Tessellator
{
    public class XbimTessellator
    {
        // 003 passes the store, PolyhedronBinary and true; the items carry their model, the only format is PolyhedronBinary,
        // and what the flag selects is not known from the callers: none of them changes the mesh
        public XbimTessellator(IModel model, XbimGeometryType geometryType, bool flag)
        {
        }

        public XbimShapeGeometry Mesh(IIfcRepresentationItem shape)
        {
            var mesh = XbimMesher.Mesh(shape);
            return mesh == null ? null : XbimMesher.ToShapeGeometry(new[] { mesh });
        }
    }
}
