// Stand-in for the xBIM toolkit (a GeometricConstraintResource select that IfcRelConnectsElements refers to): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;

namespace Xbim.Ifc4.Interfaces
{
    /// <summary>Geometry of a connection between elements; IfcRelConnectsElements.ConnectionGeometry refers to it.</summary>
    public partial interface IIfcConnectionGeometry : IPersistEntity { }
}
