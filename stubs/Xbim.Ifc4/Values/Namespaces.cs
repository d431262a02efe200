// Stand-in for the xBIM toolkit (namespaces 003_dormeTro names only in a using): written from the calls in 003_dormeTro, not the toolkit's source.
// No IFC type belongs in these namespaces, so each holds one empty class that only makes the namespace exist.
namespace Xbim.Ifc4.Measure
{
    public static class MeasureNamespace { }
}

namespace Xbim.Ifc4.Representation
{
    public static class RepresentationNamespace { }
}

namespace Xbim.Ifc4.PresentationResource
{
    public static class PresentationResourceNamespace { }
}

namespace Xbim.Ifc4.PlacementResource
{
    public static class PlacementResourceNamespace { }
}

namespace Xbim.Ifc4.IfcGeoModelResource
{
    public static class IfcGeoModelResourceNamespace { }
}
