// Stand-in for the xBIM toolkit (IFC4 GeometryResource entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc.Extensions;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcAxis2Placement { }
    public partial interface IIfcRepresentationItem : IPersistEntity, IIfcLayeredItem { IEnumerable<IIfcStyledItem> StyledByItem { get; } }
    public partial interface IIfcGeometricRepresentationItem : IIfcRepresentationItem { }
    public partial interface IIfcPoint : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect { }

    public partial interface IIfcCartesianPoint : IIfcPoint, IIfcTrimmingSelect
    {
        IItemSet<IfcLengthMeasure> Coordinates { get; }
        double X { get; }
        double Y { get; }
        double Z { get; }
        int Dim { get; }
    }

    public partial interface IIfcDirection : IIfcGeometricRepresentationItem
    {
        IItemSet<IfcReal> DirectionRatios { get; }
        double X { get; }
        double Y { get; }
        double Z { get; }
        int Dim { get; }
    }

    public partial interface IIfcVector : IIfcGeometricRepresentationItem
    {
        IIfcDirection Orientation { get; set; }
        IfcLengthMeasure Magnitude { get; set; }
    }

    public partial interface IIfcPlacement : IIfcGeometricRepresentationItem
    {
        IIfcCartesianPoint Location { get; set; }
        int Dim { get; }
    }

    public partial interface IIfcAxis1Placement : IIfcPlacement { IIfcDirection Axis { get; set; } }

    public partial interface IIfcAxis2Placement2D : IIfcPlacement, Xbim.Ifc4.GeometryResource.IfcAxis2Placement
    {
        IIfcDirection RefDirection { get; set; }
        List<XbimVector3D> P { get; }
    }

    public partial interface IIfcAxis2Placement3D : IIfcPlacement, Xbim.Ifc4.GeometryResource.IfcAxis2Placement
    {
        IIfcDirection Axis { get; set; }
        IIfcDirection RefDirection { get; set; }
        List<XbimVector3D> P { get; }
    }

    public partial interface IIfcCartesianTransformationOperator : IIfcGeometricRepresentationItem
    {
        IIfcDirection Axis1 { get; set; }
        IIfcDirection Axis2 { get; set; }
        IIfcCartesianPoint LocalOrigin { get; set; }
        IfcReal? Scale { get; set; }
    }

    public partial interface IIfcCartesianTransformationOperator2D : IIfcCartesianTransformationOperator { }
    public partial interface IIfcCartesianTransformationOperator3D : IIfcCartesianTransformationOperator { IIfcDirection Axis3 { get; set; } }

    public partial interface IIfcCartesianTransformationOperator3DnonUniform : IIfcCartesianTransformationOperator3D
    {
        IfcReal? Scale2 { get; set; }
        IfcReal? Scale3 { get; set; }
    }

    public partial interface IIfcCurve : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect { }
    public partial interface IIfcBoundedCurve : IIfcCurve { }

    public partial interface IIfcPolyline : IIfcBoundedCurve
    {
        IItemSet<IIfcCartesianPoint> Points { get; }
        int Dim { get; }
    }

    public partial interface IIfcTrimmedCurve : IIfcBoundedCurve
    {
        IIfcCurve BasisCurve { get; set; }
        IItemSet<IIfcTrimmingSelect> Trim1 { get; }
        IItemSet<IIfcTrimmingSelect> Trim2 { get; }
        bool SenseAgreement { get; set; }
        IfcTrimmingPreference MasterRepresentation { get; set; }
    }

    public partial interface IIfcCompositeCurve : IIfcBoundedCurve
    {
        IItemSet<IIfcCompositeCurveSegment> Segments { get; }
        bool SelfIntersect { get; set; }
    }

    public partial interface IIfcCompositeCurveSegment : IIfcGeometricRepresentationItem
    {
        IfcTransitionCode Transition { get; set; }
        bool SameSense { get; set; }
        IIfcCurve ParentCurve { get; set; }
    }

    public partial interface IIfcConic : IIfcCurve { IIfcAxis2Placement Position { get; set; } }
    public partial interface IIfcCircle : IIfcConic { IfcPositiveLengthMeasure Radius { get; set; } }

    public partial interface IIfcEllipse : IIfcConic
    {
        IfcPositiveLengthMeasure SemiAxis1 { get; set; }
        IfcPositiveLengthMeasure SemiAxis2 { get; set; }
    }

    public partial interface IIfcLine : IIfcCurve
    {
        IIfcCartesianPoint Pnt { get; set; }
        IIfcVector Dir { get; set; }
    }

    public partial interface IIfcIndexedPolyCurve : IIfcBoundedCurve
    {
        IIfcCartesianPointList Points { get; set; }
        IItemSet<IIfcSegmentIndexSelect> Segments { get; }
    }

    public partial interface IIfcSurface : IIfcGeometricRepresentationItem, IIfcGeometricSetSelect { }
    public partial interface IIfcElementarySurface : IIfcSurface { IIfcAxis2Placement3D Position { get; set; } }
    public partial interface IIfcPlane : IIfcElementarySurface { }

    public partial interface IIfcPlanarExtent : IIfcGeometricRepresentationItem
    {
        IfcLengthMeasure SizeInX { get; set; }
        IfcLengthMeasure SizeInY { get; set; }
    }

    public partial interface IIfcMappedItem : IIfcRepresentationItem
    {
        IIfcRepresentationMap MappingSource { get; set; }
        IIfcCartesianTransformationOperator MappingTarget { get; set; }
    }

    public partial interface IIfcRepresentationMap : IPersistEntity
    {
        IIfcAxis2Placement MappingOrigin { get; set; }
        IIfcRepresentation MappedRepresentation { get; set; }
    }
}

namespace Xbim.Ifc4.GeometryResource
{
    public interface IfcAxis2Placement : IIfcAxis2Placement { }

    public abstract partial class IfcRepresentationItem : PersistEntity, IIfcRepresentationItem
    {
        public IEnumerable<IIfcStyledItem> StyledByItem => Inverse<IIfcStyledItem>(s => s.Item == this);
    }

    public abstract partial class IfcGeometricRepresentationItem : IfcRepresentationItem, IIfcGeometricRepresentationItem { }
    public abstract partial class IfcPoint : IfcGeometricRepresentationItem, IIfcPoint { }

    public partial class IfcCartesianPoint : IfcPoint, IIfcCartesianPoint
    {
        public IItemSet<IfcLengthMeasure> Coordinates { get; } = new ItemSet<IfcLengthMeasure>();
        public double X => Coordinates.Count > 0 ? (double)Coordinates[0] : double.NaN;
        public double Y => Coordinates.Count > 1 ? (double)Coordinates[1] : double.NaN;
        public double Z => Coordinates.Count > 2 ? (double)Coordinates[2] : double.NaN;
        public int Dim => Coordinates.Count;
    }

    public partial class IfcDirection : IfcGeometricRepresentationItem, IIfcDirection
    {
        public IItemSet<IfcReal> DirectionRatios { get; } = new ItemSet<IfcReal>();
        public double X => DirectionRatios.Count > 0 ? (double)DirectionRatios[0] : double.NaN;
        public double Y => DirectionRatios.Count > 1 ? (double)DirectionRatios[1] : double.NaN;
        public double Z => DirectionRatios.Count > 2 ? (double)DirectionRatios[2] : double.NaN;
        public int Dim => DirectionRatios.Count;
    }

    public partial class IfcVector : IfcGeometricRepresentationItem, IIfcVector
    {
        /// <summary>
        /// The setters in these stub classes only store the value in memory, with no model
        /// transaction and no change tracking; in the xBIM toolkit, setting an entity attribute
        /// outside an open model transaction throws.
        /// </summary>
        public IIfcDirection Orientation { get; set; }
        public IfcLengthMeasure Magnitude { get; set; }
    }

    public abstract partial class IfcPlacement : IfcGeometricRepresentationItem, IIfcPlacement
    {
        public IIfcCartesianPoint Location { get; set; }
        public int Dim => Location == null ? 0 : Location.Dim;
    }

    public partial class IfcAxis1Placement : IfcPlacement, IIfcAxis1Placement
    {
        public IIfcDirection Axis { get; set; }
    }

    public partial class IfcAxis2Placement2D : IfcPlacement, IIfcAxis2Placement2D
    {
        public IIfcDirection RefDirection { get; set; }
        public List<XbimVector3D> P => PlacementAxes.Axes2D(RefDirection);
    }

    public partial class IfcAxis2Placement3D : IfcPlacement, IIfcAxis2Placement3D
    {
        public IIfcDirection Axis { get; set; }
        public IIfcDirection RefDirection { get; set; }
        public List<XbimVector3D> P => PlacementAxes.Axes3D(Axis, RefDirection);
    }

    public abstract partial class IfcCartesianTransformationOperator : IfcGeometricRepresentationItem, IIfcCartesianTransformationOperator
    {
        public IIfcDirection Axis1 { get; set; }
        public IIfcDirection Axis2 { get; set; }
        public IIfcCartesianPoint LocalOrigin { get; set; }
        public IfcReal? Scale { get; set; }
    }

    public partial class IfcCartesianTransformationOperator2D : IfcCartesianTransformationOperator, IIfcCartesianTransformationOperator2D { }

    public partial class IfcCartesianTransformationOperator3D : IfcCartesianTransformationOperator, IIfcCartesianTransformationOperator3D
    {
        public IIfcDirection Axis3 { get; set; }
    }

    public partial class IfcCartesianTransformationOperator3DnonUniform : IfcCartesianTransformationOperator3D, IIfcCartesianTransformationOperator3DnonUniform
    {
        public IfcReal? Scale2 { get; set; }
        public IfcReal? Scale3 { get; set; }
    }

    public abstract partial class IfcCurve : IfcGeometricRepresentationItem, IIfcCurve { }
    public abstract partial class IfcBoundedCurve : IfcCurve, IIfcBoundedCurve { }

    public partial class IfcPolyline : IfcBoundedCurve, IIfcPolyline
    {
        public IItemSet<IIfcCartesianPoint> Points { get; } = new ItemSet<IIfcCartesianPoint>();
        public int Dim => Points.Count == 0 ? 0 : Points[0].Dim;
    }

    public partial class IfcTrimmedCurve : IfcBoundedCurve, IIfcTrimmedCurve
    {
        public IIfcCurve BasisCurve { get; set; }
        public IItemSet<IIfcTrimmingSelect> Trim1 { get; } = new ItemSet<IIfcTrimmingSelect>();
        public IItemSet<IIfcTrimmingSelect> Trim2 { get; } = new ItemSet<IIfcTrimmingSelect>();
        public bool SenseAgreement { get; set; }
        public IfcTrimmingPreference MasterRepresentation { get; set; }
    }

    public partial class IfcCompositeCurve : IfcBoundedCurve, IIfcCompositeCurve
    {
        public IItemSet<IIfcCompositeCurveSegment> Segments { get; } = new ItemSet<IIfcCompositeCurveSegment>();
        public bool SelfIntersect { get; set; }
    }

    public partial class IfcCompositeCurveSegment : IfcGeometricRepresentationItem, IIfcCompositeCurveSegment
    {
        public IfcTransitionCode Transition { get; set; }
        public bool SameSense { get; set; }
        public IIfcCurve ParentCurve { get; set; }
    }

    public abstract partial class IfcConic : IfcCurve, IIfcConic
    {
        public IIfcAxis2Placement Position { get; set; }
    }

    public partial class IfcCircle : IfcConic, IIfcCircle
    {
        public IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial class IfcEllipse : IfcConic, IIfcEllipse
    {
        public IfcPositiveLengthMeasure SemiAxis1 { get; set; }
        public IfcPositiveLengthMeasure SemiAxis2 { get; set; }
    }

    public partial class IfcLine : IfcCurve, IIfcLine
    {
        public IIfcCartesianPoint Pnt { get; set; }
        public IIfcVector Dir { get; set; }
    }

    public partial class IfcIndexedPolyCurve : IfcBoundedCurve, IIfcIndexedPolyCurve
    {
        public IIfcCartesianPointList Points { get; set; }
        public IItemSet<IIfcSegmentIndexSelect> Segments { get; } = new ItemSet<IIfcSegmentIndexSelect>();
    }

    public abstract partial class IfcSurface : IfcGeometricRepresentationItem, IIfcSurface { }

    public abstract partial class IfcElementarySurface : IfcSurface, IIfcElementarySurface
    {
        public IIfcAxis2Placement3D Position { get; set; }
    }

    public partial class IfcPlane : IfcElementarySurface, IIfcPlane { }

    public partial class IfcPlanarExtent : IfcGeometricRepresentationItem, IIfcPlanarExtent
    {
        public IfcLengthMeasure SizeInX { get; set; }
        public IfcLengthMeasure SizeInY { get; set; }
    }

    public partial class IfcMappedItem : IfcRepresentationItem, IIfcMappedItem
    {
        public IIfcRepresentationMap MappingSource { get; set; }
        public IIfcCartesianTransformationOperator MappingTarget { get; set; }
    }

    public partial class IfcRepresentationMap : PersistEntity, IIfcRepresentationMap
    {
        public IIfcAxis2Placement MappingOrigin { get; set; }
        public IIfcRepresentation MappedRepresentation { get; set; }
    }
}
