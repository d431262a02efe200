// Stand-in for the xBIM toolkit (IFC4 GeometricConstraintResource and RepresentationResource entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcObjectPlacement : IPersistEntity { IEnumerable<IIfcProduct> PlacesObject { get; } }

    public partial interface IIfcLocalPlacement : IIfcObjectPlacement
    {
        /// <summary>
        /// The placement interfaces here declare only their attributes. In xBIM, local placements
        /// and other entities also expose inverse and derived members, and code compiled against
        /// this stub cannot reach them.
        /// </summary>
        IIfcObjectPlacement PlacementRelTo { get; set; }
        IIfcAxis2Placement RelativePlacement { get; set; }
    }

    public partial interface IIfcGridAxis : IPersistEntity
    {
        /// <summary>
        /// Only the three attributes are declared. In xBIM, a grid axis also offers the inverses
        /// PartOfW, PartOfV, PartOfU and HasIntersections.
        /// </summary>
        IfcLabel? AxisTag { get; set; }
        IIfcCurve AxisCurve { get; set; }
        bool SameSense { get; set; }
    }

    public partial interface IIfcRepresentationContext : IPersistEntity
    {
        IfcLabel? ContextIdentifier { get; set; }
        IfcLabel? ContextType { get; set; }
    }

    public partial interface IIfcGeometricRepresentationContext : IIfcRepresentationContext
    {
        /// <summary>
        /// No inverses such as HasSubContexts are declared here. The sub-context interface that
        /// follows is empty and has no class, while in xBIM it carries ParentContext, TargetScale,
        /// TargetView and UserDefinedTargetView.
        /// </summary>
        IfcDimensionCount CoordinateSpaceDimension { get; set; }
        IfcReal? Precision { get; set; }
        IIfcAxis2Placement WorldCoordinateSystem { get; set; }
        IIfcDirection TrueNorth { get; set; }
    }

    public partial interface IIfcGeometricRepresentationSubContext : IIfcGeometricRepresentationContext { }

    public partial interface IIfcRepresentation : IPersistEntity, IIfcLayeredItem
    {
        /// <summary>
        /// Representations declare no inverses in this stub. In xBIM they also expose
        /// RepresentationMap, LayerAssignments and OfProductRepresentation.
        /// </summary>
        IIfcRepresentationContext ContextOfItems { get; set; }
        IfcLabel? RepresentationIdentifier { get; set; }
        IfcLabel? RepresentationType { get; set; }
        IItemSet<IIfcRepresentationItem> Items { get; }
    }

    public partial interface IIfcShapeModel : IIfcRepresentation { }
    public partial interface IIfcShapeRepresentation : IIfcShapeModel { }
    public partial interface IIfcStyleModel : IIfcRepresentation { }
    public partial interface IIfcStyledRepresentation : IIfcStyleModel { }

    public partial interface IIfcProductRepresentation : IPersistEntity
    {
        IfcLabel? Name { get; set; }
        IfcText? Description { get; set; }
        IItemSet<IIfcRepresentation> Representations { get; }
    }

    public partial interface IIfcProductDefinitionShape : IIfcProductRepresentation { }
    public partial interface IIfcMaterialDefinitionRepresentation : IIfcProductRepresentation { IIfcMaterial RepresentedMaterial { get; set; } }
}

namespace Xbim.Ifc4.GeometricConstraintResource
{
    public abstract partial class IfcObjectPlacement : PersistEntity, IIfcObjectPlacement
    {
        public IEnumerable<IIfcProduct> PlacesObject => Inverse<IIfcProduct>(p => p.ObjectPlacement == this);
    }

    public partial class IfcLocalPlacement : IfcObjectPlacement, IIfcLocalPlacement
    {
        public IIfcObjectPlacement PlacementRelTo { get; set; }
        public IIfcAxis2Placement RelativePlacement { get; set; }
    }

    public partial class IfcGridAxis : PersistEntity, IIfcGridAxis
    {
        public IfcLabel? AxisTag { get; set; }
        public IIfcCurve AxisCurve { get; set; }
        public bool SameSense { get; set; } = true;
    }
}

namespace Xbim.Ifc4.RepresentationResource
{
    public abstract partial class IfcRepresentationContext : PersistEntity, IIfcRepresentationContext
    {
        public IfcLabel? ContextIdentifier { get; set; }
        public IfcLabel? ContextType { get; set; }
    }

    public partial class IfcGeometricRepresentationContext : IfcRepresentationContext, IIfcGeometricRepresentationContext
    {
        public IfcDimensionCount CoordinateSpaceDimension { get; set; }
        public IfcReal? Precision { get; set; }
        public IIfcAxis2Placement WorldCoordinateSystem { get; set; }
        public IIfcDirection TrueNorth { get; set; }
    }

    public abstract partial class IfcRepresentation : PersistEntity, IIfcRepresentation
    {
        public IIfcRepresentationContext ContextOfItems { get; set; }
        public IfcLabel? RepresentationIdentifier { get; set; }
        public IfcLabel? RepresentationType { get; set; }
        public IItemSet<IIfcRepresentationItem> Items { get; } = new ItemSet<IIfcRepresentationItem>();
    }

    public abstract partial class IfcShapeModel : IfcRepresentation, IIfcShapeModel { }
    public partial class IfcShapeRepresentation : IfcShapeModel, IIfcShapeRepresentation { }
    public abstract partial class IfcStyleModel : IfcRepresentation, IIfcStyleModel { }
    public partial class IfcStyledRepresentation : IfcStyleModel, IIfcStyledRepresentation { }

    public abstract partial class IfcProductRepresentation : PersistEntity, IIfcProductRepresentation
    {
        public IfcLabel? Name { get; set; }
        public IfcText? Description { get; set; }
        public IItemSet<IIfcRepresentation> Representations { get; } = new ItemSet<IIfcRepresentation>();
    }

    public partial class IfcProductDefinitionShape : IfcProductRepresentation, IIfcProductDefinitionShape { }

    public partial class IfcMaterialDefinitionRepresentation : IfcProductRepresentation, IIfcMaterialDefinitionRepresentation
    {
        public IIfcMaterial RepresentedMaterial { get; set; }
    }
}
