// Stand-in for the xBIM toolkit (IFC4 GeometricModelResource entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
// The face sets and shells that the stand-in engine meshes carry all their IFC4 attributes, so that files holding them read in order.
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcGeometricSetSelect { }
    public partial interface IIfcBooleanOperand { }
    public partial interface IIfcCsgSelect { }
    public partial interface IIfcSolidModel : IIfcGeometricRepresentationItem, Xbim.Ifc4.GeometricModelResource.IfcBooleanOperand { }

    public partial interface IIfcSweptAreaSolid : IIfcSolidModel
    {
        IIfcProfileDef SweptArea { get; set; }
        IIfcAxis2Placement3D Position { get; set; }
    }

    public partial interface IIfcExtrudedAreaSolid : IIfcSweptAreaSolid
    {
        IIfcDirection ExtrudedDirection { get; set; }
        IfcPositiveLengthMeasure Depth { get; set; }
    }

    public partial interface IIfcExtrudedAreaSolidTapered : IIfcExtrudedAreaSolid { IIfcProfileDef EndSweptArea { get; set; } }

    public partial interface IIfcRevolvedAreaSolid : IIfcSweptAreaSolid
    {
        IIfcAxis1Placement Axis { get; set; }
        IfcPlaneAngleMeasure Angle { get; set; }
    }

    public partial interface IIfcFixedReferenceSweptAreaSolid : IIfcSweptAreaSolid
    {
        IIfcCurve Directrix { get; set; }
        IfcParameterValue? StartParam { get; set; }
        IfcParameterValue? EndParam { get; set; }
        IIfcDirection FixedReference { get; set; }
    }

    public partial interface IIfcSurfaceCurveSweptAreaSolid : IIfcSweptAreaSolid { }

    public partial interface IIfcSweptDiskSolid : IIfcSolidModel
    {
        /// <summary>
        /// The surface-curve swept solid declared just above is empty here and has no class. In
        /// xBIM it carries Directrix, StartParam, EndParam and ReferenceSurface.
        /// </summary>
        IIfcCurve Directrix { get; set; }
        IfcPositiveLengthMeasure Radius { get; set; }
        IfcPositiveLengthMeasure? InnerRadius { get; set; }
        IfcParameterValue? StartParam { get; set; }
        IfcParameterValue? EndParam { get; set; }
    }

    public partial interface IIfcCsgPrimitive3D : IIfcGeometricRepresentationItem, Xbim.Ifc4.GeometricModelResource.IfcBooleanOperand, IIfcCsgSelect
    {
        IIfcAxis2Placement3D Position { get; set; }
    }

    public partial interface IIfcBlock : IIfcCsgPrimitive3D
    {
        IfcPositiveLengthMeasure XLength { get; set; }
        IfcPositiveLengthMeasure YLength { get; set; }
        IfcPositiveLengthMeasure ZLength { get; set; }
    }

    public partial interface IIfcRightCircularCone : IIfcCsgPrimitive3D
    {
        IfcPositiveLengthMeasure Height { get; set; }
        IfcPositiveLengthMeasure BottomRadius { get; set; }
    }

    public partial interface IIfcRightCircularCylinder : IIfcCsgPrimitive3D
    {
        IfcPositiveLengthMeasure Height { get; set; }
        IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial interface IIfcSphere : IIfcCsgPrimitive3D { IfcPositiveLengthMeasure Radius { get; set; } }
    public partial interface IIfcCsgSolid : IIfcSolidModel { IIfcCsgSelect TreeRootExpression { get; set; } }

    public partial interface IIfcBooleanResult : IIfcGeometricRepresentationItem, Xbim.Ifc4.GeometricModelResource.IfcBooleanOperand, IIfcCsgSelect
    {
        IfcBooleanOperator Operator { get; set; }
        IIfcBooleanOperand FirstOperand { get; set; }
        IIfcBooleanOperand SecondOperand { get; set; }
    }

    public partial interface IIfcBooleanClippingResult : IIfcBooleanResult { }

    public partial interface IIfcHalfSpaceSolid : IIfcGeometricRepresentationItem, Xbim.Ifc4.GeometricModelResource.IfcBooleanOperand
    {
        IIfcSurface BaseSurface { get; set; }
        /// <summary>
        /// The boxed and polygonal bounded half-space interfaces after this one are empty and have
        /// no classes. In xBIM the first adds Enclosure and the second adds Position and
        /// PolygonalBoundary.
        /// </summary>
        bool AgreementFlag { get; set; }
    }

    public partial interface IIfcBoxedHalfSpace : IIfcHalfSpaceSolid { }
    public partial interface IIfcPolygonalBoundedHalfSpace : IIfcHalfSpaceSolid { }
    public partial interface IIfcManifoldSolidBrep : IIfcSolidModel { IIfcClosedShell Outer { get; set; } }
    public partial interface IIfcFacetedBrep : IIfcManifoldSolidBrep { }
    public partial interface IIfcFacetedBrepWithVoids : IIfcFacetedBrep { IItemSet<IIfcClosedShell> Voids { get; } }
    public partial interface IIfcAdvancedBrep : IIfcManifoldSolidBrep { }
    public partial interface IIfcCartesianPointList : IIfcGeometricRepresentationItem { }
    public partial interface IIfcCartesianPointList2D : IIfcCartesianPointList { IItemSet<IItemSet<IfcLengthMeasure>> CoordList { get; } }
    public partial interface IIfcCartesianPointList3D : IIfcCartesianPointList { IItemSet<IItemSet<IfcLengthMeasure>> CoordList { get; } }
    public partial interface IIfcTessellatedItem : IIfcGeometricRepresentationItem { }

    public partial interface IIfcTessellatedFaceSet : IIfcTessellatedItem, Xbim.Ifc4.GeometricModelResource.IfcBooleanOperand
    {
        /// <summary>
        /// Only the HasColours inverse is declared on face sets here. In xBIM a tessellated face
        /// set also exposes HasTextures.
        /// </summary>
        IIfcCartesianPointList3D Coordinates { get; set; }
        IEnumerable<IIfcIndexedColourMap> HasColours { get; }
    }

    public partial interface IIfcTriangulatedFaceSet : IIfcTessellatedFaceSet
    {
        IItemSet<IItemSet<IfcParameterValue>> Normals { get; }
        bool? Closed { get; set; }
        IItemSet<IItemSet<IfcPositiveInteger>> CoordIndex { get; }
        IItemSet<IfcPositiveInteger> PnIndex { get; }
    }

    public partial interface IIfcPolygonalFaceSet : IIfcTessellatedFaceSet
    {
        bool? Closed { get; set; }
        IItemSet<IIfcIndexedPolygonalFace> Faces { get; }
        IItemSet<IfcPositiveInteger> PnIndex { get; }
    }

    public partial interface IIfcIndexedPolygonalFace : IIfcTessellatedItem { IItemSet<IfcPositiveInteger> CoordIndex { get; } }
    public partial interface IIfcIndexedPolygonalFaceWithVoids : IIfcIndexedPolygonalFace { IItemSet<IItemSet<IfcPositiveInteger>> InnerCoordIndices { get; } }
    public partial interface IIfcFaceBasedSurfaceModel : IIfcGeometricRepresentationItem { IItemSet<IIfcConnectedFaceSet> FbsmFaces { get; } }
    public partial interface IIfcShellBasedSurfaceModel : IIfcGeometricRepresentationItem { IItemSet<IIfcShell> SbsmBoundary { get; } }
    public partial interface IIfcGeometricSet : IIfcGeometricRepresentationItem { IItemSet<IIfcGeometricSetSelect> Elements { get; } }
    public partial interface IIfcGeometricCurveSet : IIfcGeometricSet { }
}

namespace Xbim.Ifc4.GeometricModelResource
{
    public interface IfcBooleanOperand : IIfcBooleanOperand { }
    public abstract partial class IfcSolidModel : IfcGeometricRepresentationItem, IIfcSolidModel { }

    public abstract partial class IfcSweptAreaSolid : IfcSolidModel, IIfcSweptAreaSolid
    {
        /// <summary>
        /// Attributes in this stub are plain auto-properties that can be set at any moment. In xBIM
        /// each setter goes through the owning model, which refuses the change when no transaction
        /// is open.
        /// </summary>
        public IIfcProfileDef SweptArea { get; set; }
        public IIfcAxis2Placement3D Position { get; set; }
    }

    public partial class IfcExtrudedAreaSolid : IfcSweptAreaSolid, IIfcExtrudedAreaSolid
    {
        public IIfcDirection ExtrudedDirection { get; set; }
        public IfcPositiveLengthMeasure Depth { get; set; }
    }

    public partial class IfcExtrudedAreaSolidTapered : IfcExtrudedAreaSolid, IIfcExtrudedAreaSolidTapered
    {
        public IIfcProfileDef EndSweptArea { get; set; }
    }

    public partial class IfcRevolvedAreaSolid : IfcSweptAreaSolid, IIfcRevolvedAreaSolid
    {
        public IIfcAxis1Placement Axis { get; set; }
        public IfcPlaneAngleMeasure Angle { get; set; }
    }

    public partial class IfcFixedReferenceSweptAreaSolid : IfcSweptAreaSolid, IIfcFixedReferenceSweptAreaSolid
    {
        public IIfcCurve Directrix { get; set; }
        public IfcParameterValue? StartParam { get; set; }
        public IfcParameterValue? EndParam { get; set; }
        public IIfcDirection FixedReference { get; set; }
    }

    public partial class IfcSweptDiskSolid : IfcSolidModel, IIfcSweptDiskSolid
    {
        public IIfcCurve Directrix { get; set; }
        public IfcPositiveLengthMeasure Radius { get; set; }
        public IfcPositiveLengthMeasure? InnerRadius { get; set; }
        public IfcParameterValue? StartParam { get; set; }
        public IfcParameterValue? EndParam { get; set; }
    }

    public abstract partial class IfcCsgPrimitive3D : IfcGeometricRepresentationItem, IIfcCsgPrimitive3D
    {
        public IIfcAxis2Placement3D Position { get; set; }
    }

    public partial class IfcBlock : IfcCsgPrimitive3D, IIfcBlock
    {
        public IfcPositiveLengthMeasure XLength { get; set; }
        public IfcPositiveLengthMeasure YLength { get; set; }
        public IfcPositiveLengthMeasure ZLength { get; set; }
    }

    public partial class IfcRightCircularCone : IfcCsgPrimitive3D, IIfcRightCircularCone
    {
        public IfcPositiveLengthMeasure Height { get; set; }
        public IfcPositiveLengthMeasure BottomRadius { get; set; }
    }

    public partial class IfcRightCircularCylinder : IfcCsgPrimitive3D, IIfcRightCircularCylinder
    {
        public IfcPositiveLengthMeasure Height { get; set; }
        public IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial class IfcSphere : IfcCsgPrimitive3D, IIfcSphere
    {
        public IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial class IfcCsgSolid : IfcSolidModel, IIfcCsgSolid
    {
        public IIfcCsgSelect TreeRootExpression { get; set; }
    }

    public partial class IfcBooleanResult : IfcGeometricRepresentationItem, IIfcBooleanResult
    {
        public IfcBooleanOperator Operator { get; set; }
        public IIfcBooleanOperand FirstOperand { get; set; }
        public IIfcBooleanOperand SecondOperand { get; set; }
    }

    public partial class IfcBooleanClippingResult : IfcBooleanResult, IIfcBooleanClippingResult { }

    public partial class IfcHalfSpaceSolid : IfcGeometricRepresentationItem, IIfcHalfSpaceSolid
    {
        public IIfcSurface BaseSurface { get; set; }
        public bool AgreementFlag { get; set; }
    }

    public abstract partial class IfcManifoldSolidBrep : IfcSolidModel, IIfcManifoldSolidBrep
    {
        public IIfcClosedShell Outer { get; set; }
    }

    public partial class IfcFacetedBrep : IfcManifoldSolidBrep, IIfcFacetedBrep { }

    public partial class IfcFacetedBrepWithVoids : IfcFacetedBrep, IIfcFacetedBrepWithVoids
    {
        public IItemSet<IIfcClosedShell> Voids { get; } = new ItemSet<IIfcClosedShell>();
    }

    public abstract partial class IfcCartesianPointList : IfcGeometricRepresentationItem, IIfcCartesianPointList { }

    public partial class IfcCartesianPointList2D : IfcCartesianPointList, IIfcCartesianPointList2D
    {
        public IItemSet<IItemSet<IfcLengthMeasure>> CoordList { get; } = new ItemSet<IItemSet<IfcLengthMeasure>>();
    }

    public partial class IfcCartesianPointList3D : IfcCartesianPointList, IIfcCartesianPointList3D
    {
        public IItemSet<IItemSet<IfcLengthMeasure>> CoordList { get; } = new ItemSet<IItemSet<IfcLengthMeasure>>();
    }

    public abstract partial class IfcTessellatedItem : IfcGeometricRepresentationItem, IIfcTessellatedItem { }

    public abstract partial class IfcTessellatedFaceSet : IfcTessellatedItem, IIfcTessellatedFaceSet
    {
        public IIfcCartesianPointList3D Coordinates { get; set; }
        public IEnumerable<IIfcIndexedColourMap> HasColours => Inverse<IIfcIndexedColourMap>(c => c.MappedTo == this);
    }

    public partial class IfcTriangulatedFaceSet : IfcTessellatedFaceSet, IIfcTriangulatedFaceSet
    {
        public IItemSet<IItemSet<IfcParameterValue>> Normals { get; } = new ItemSet<IItemSet<IfcParameterValue>>();
        public bool? Closed { get; set; }
        public IItemSet<IItemSet<IfcPositiveInteger>> CoordIndex { get; } = new ItemSet<IItemSet<IfcPositiveInteger>>();
        public IItemSet<IfcPositiveInteger> PnIndex { get; } = new ItemSet<IfcPositiveInteger>();
    }

    public partial class IfcPolygonalFaceSet : IfcTessellatedFaceSet, IIfcPolygonalFaceSet
    {
        public bool? Closed { get; set; }
        public IItemSet<IIfcIndexedPolygonalFace> Faces { get; } = new ItemSet<IIfcIndexedPolygonalFace>();
        public IItemSet<IfcPositiveInteger> PnIndex { get; } = new ItemSet<IfcPositiveInteger>();
    }

    public partial class IfcIndexedPolygonalFace : IfcTessellatedItem, IIfcIndexedPolygonalFace
    {
        public IItemSet<IfcPositiveInteger> CoordIndex { get; } = new ItemSet<IfcPositiveInteger>();
    }

    public partial class IfcIndexedPolygonalFaceWithVoids : IfcIndexedPolygonalFace, IIfcIndexedPolygonalFaceWithVoids
    {
        public IItemSet<IItemSet<IfcPositiveInteger>> InnerCoordIndices { get; } = new ItemSet<IItemSet<IfcPositiveInteger>>();
    }

    public partial class IfcFaceBasedSurfaceModel : IfcGeometricRepresentationItem, IIfcFaceBasedSurfaceModel
    {
        public IItemSet<IIfcConnectedFaceSet> FbsmFaces { get; } = new ItemSet<IIfcConnectedFaceSet>();
    }

    public partial class IfcShellBasedSurfaceModel : IfcGeometricRepresentationItem, IIfcShellBasedSurfaceModel
    {
        public IItemSet<IIfcShell> SbsmBoundary { get; } = new ItemSet<IIfcShell>();
    }

    public partial class IfcGeometricSet : IfcGeometricRepresentationItem, IIfcGeometricSet
    {
        public IItemSet<IIfcGeometricSetSelect> Elements { get; } = new ItemSet<IIfcGeometricSetSelect>();
    }

    public partial class IfcGeometricCurveSet : IfcGeometricSet, IIfcGeometricCurveSet { }
}
