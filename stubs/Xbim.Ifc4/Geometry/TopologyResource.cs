// Stand-in for the xBIM toolkit (IFC4 TopologyResource entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcShell { }
    public partial interface IIfcTopologicalRepresentationItem : IIfcRepresentationItem { }
    public partial interface IIfcConnectedFaceSet : IIfcTopologicalRepresentationItem { IItemSet<IIfcFace> CfsFaces { get; } }
    public partial interface IIfcClosedShell : IIfcConnectedFaceSet, IIfcShell { }
    public partial interface IIfcOpenShell : IIfcConnectedFaceSet, IIfcShell { }
    public partial interface IIfcFace : IIfcTopologicalRepresentationItem { IItemSet<IIfcFaceBound> Bounds { get; } }

    public partial interface IIfcFaceBound : IIfcTopologicalRepresentationItem
    {
        IIfcLoop Bound { get; set; }
        bool Orientation { get; set; }
    }

    public partial interface IIfcFaceOuterBound : IIfcFaceBound { }
    public partial interface IIfcLoop : IIfcTopologicalRepresentationItem { }
    public partial interface IIfcPolyLoop : IIfcLoop { IItemSet<IIfcCartesianPoint> Polygon { get; } }
}

namespace Xbim.Ifc4.TopologyResource
{
    public abstract partial class IfcTopologicalRepresentationItem : IfcRepresentationItem, IIfcTopologicalRepresentationItem { }

    public partial class IfcConnectedFaceSet : IfcTopologicalRepresentationItem, IIfcConnectedFaceSet
    {
        public IItemSet<IIfcFace> CfsFaces { get; } = new ItemSet<IIfcFace>();
    }

    public partial class IfcClosedShell : IfcConnectedFaceSet, IIfcClosedShell { }
    public partial class IfcOpenShell : IfcConnectedFaceSet, IIfcOpenShell { }

    public partial class IfcFace : IfcTopologicalRepresentationItem, IIfcFace
    {
        public IItemSet<IIfcFaceBound> Bounds { get; } = new ItemSet<IIfcFaceBound>();
    }

    public partial class IfcFaceBound : IfcTopologicalRepresentationItem, IIfcFaceBound
    {
        /// <summary>
        /// A plain auto-property: setting Bound or Orientation needs no open transaction and tells
        /// no model, whereas xBIM entity setters go through their model and throw when a model that
        /// tracks transactions has none open.
        /// </summary>
        public IIfcLoop Bound { get; set; }
        public bool Orientation { get; set; }
    }

    public partial class IfcFaceOuterBound : IfcFaceBound, IIfcFaceOuterBound { }
    public abstract partial class IfcLoop : IfcTopologicalRepresentationItem, IIfcLoop { }

    public partial class IfcPolyLoop : IfcLoop, IIfcPolyLoop
    {
        public IItemSet<IIfcCartesianPoint> Polygon { get; } = new ItemSet<IIfcCartesianPoint>();
    }
}
