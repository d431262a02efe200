// Stand-in for the xBIM toolkit (IFC4 ProfileResource entities and their interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcProfileDef : IPersistEntity
    {
        IfcProfileTypeEnum ProfileType { get; set; }
        IfcLabel? ProfileName { get; set; }
    }

    public partial interface IIfcArbitraryClosedProfileDef : IIfcProfileDef { IIfcCurve OuterCurve { get; set; } }
    public partial interface IIfcArbitraryProfileDefWithVoids : IIfcArbitraryClosedProfileDef { IItemSet<IIfcCurve> InnerCurves { get; } }
    public partial interface IIfcParameterizedProfileDef : IIfcProfileDef { IIfcAxis2Placement2D Position { get; set; } }
    public partial interface IIfcCircleProfileDef : IIfcParameterizedProfileDef { IfcPositiveLengthMeasure Radius { get; set; } }
    public partial interface IIfcCircleHollowProfileDef : IIfcCircleProfileDef { IfcPositiveLengthMeasure WallThickness { get; set; } }

    public partial interface IIfcRectangleProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure XDim { get; set; }
        IfcPositiveLengthMeasure YDim { get; set; }
    }

    public partial interface IIfcRectangleHollowProfileDef : IIfcRectangleProfileDef
    {
        IfcPositiveLengthMeasure WallThickness { get; set; }
        IfcNonNegativeLengthMeasure? InnerFilletRadius { get; set; }
        IfcNonNegativeLengthMeasure? OuterFilletRadius { get; set; }
    }

    public partial interface IIfcRoundedRectangleProfileDef : IIfcRectangleProfileDef { IfcPositiveLengthMeasure RoundingRadius { get; set; } }

    public partial interface IIfcIShapeProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure OverallWidth { get; set; }
        IfcPositiveLengthMeasure OverallDepth { get; set; }
        IfcPositiveLengthMeasure WebThickness { get; set; }
        IfcPositiveLengthMeasure FlangeThickness { get; set; }
        IfcNonNegativeLengthMeasure? FilletRadius { get; set; }
    }

    public partial interface IIfcLShapeProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure Depth { get; set; }
        IfcPositiveLengthMeasure? Width { get; set; }
        IfcPositiveLengthMeasure Thickness { get; set; }
        IfcNonNegativeLengthMeasure? FilletRadius { get; set; }
        IfcNonNegativeLengthMeasure? EdgeRadius { get; set; }
        IfcPlaneAngleMeasure? LegSlope { get; set; }
    }

    public partial interface IIfcUShapeProfileDef : IIfcParameterizedProfileDef
    {
        IfcPositiveLengthMeasure Depth { get; set; }
        IfcPositiveLengthMeasure FlangeWidth { get; set; }
        IfcPositiveLengthMeasure WebThickness { get; set; }
        IfcPositiveLengthMeasure FlangeThickness { get; set; }
        IfcNonNegativeLengthMeasure? FilletRadius { get; set; }
        IfcNonNegativeLengthMeasure? EdgeRadius { get; set; }
        IfcPlaneAngleMeasure? FlangeSlope { get; set; }
    }

    public partial interface IIfcCompositeProfileDef : IIfcProfileDef
    {
        IItemSet<IIfcProfileDef> Profiles { get; }
        IfcLabel? Label { get; set; }
    }

    public partial interface IIfcDerivedProfileDef : IIfcProfileDef
    {
        IIfcProfileDef ParentProfile { get; set; }
        IIfcCartesianTransformationOperator2D Operator { get; set; }
        IfcLabel? Label { get; set; }
    }
}

namespace Xbim.Ifc4.ProfileResource
{
    public partial class IfcProfileDef : PersistEntity, IIfcProfileDef
    {
        /// <summary>
        /// As in the geometry stub classes, these auto-properties only store the value in memory,
        /// with no model transaction and no change tracking; in the xBIM toolkit, setting a profile
        /// attribute outside an open model transaction throws.
        /// </summary>
        public IfcProfileTypeEnum ProfileType { get; set; }
        public IfcLabel? ProfileName { get; set; }
    }

    public partial class IfcArbitraryClosedProfileDef : IfcProfileDef, IIfcArbitraryClosedProfileDef
    {
        public IIfcCurve OuterCurve { get; set; }
    }

    public partial class IfcArbitraryProfileDefWithVoids : IfcArbitraryClosedProfileDef, IIfcArbitraryProfileDefWithVoids
    {
        public IItemSet<IIfcCurve> InnerCurves { get; } = new ItemSet<IIfcCurve>();
    }

    public abstract partial class IfcParameterizedProfileDef : IfcProfileDef, IIfcParameterizedProfileDef
    {
        public IIfcAxis2Placement2D Position { get; set; }
    }

    public partial class IfcCircleProfileDef : IfcParameterizedProfileDef, IIfcCircleProfileDef
    {
        public IfcPositiveLengthMeasure Radius { get; set; }
    }

    public partial class IfcCircleHollowProfileDef : IfcCircleProfileDef, IIfcCircleHollowProfileDef
    {
        public IfcPositiveLengthMeasure WallThickness { get; set; }
    }

    public partial class IfcRectangleProfileDef : IfcParameterizedProfileDef, IIfcRectangleProfileDef
    {
        public IfcPositiveLengthMeasure XDim { get; set; }
        public IfcPositiveLengthMeasure YDim { get; set; }
    }

    public partial class IfcRectangleHollowProfileDef : IfcRectangleProfileDef, IIfcRectangleHollowProfileDef
    {
        public IfcPositiveLengthMeasure WallThickness { get; set; }
        public IfcNonNegativeLengthMeasure? InnerFilletRadius { get; set; }
        public IfcNonNegativeLengthMeasure? OuterFilletRadius { get; set; }
    }

    public partial class IfcRoundedRectangleProfileDef : IfcRectangleProfileDef, IIfcRoundedRectangleProfileDef
    {
        public IfcPositiveLengthMeasure RoundingRadius { get; set; }
    }

    public partial class IfcIShapeProfileDef : IfcParameterizedProfileDef, IIfcIShapeProfileDef
    {
        public IfcPositiveLengthMeasure OverallWidth { get; set; }
        public IfcPositiveLengthMeasure OverallDepth { get; set; }
        public IfcPositiveLengthMeasure WebThickness { get; set; }
        public IfcPositiveLengthMeasure FlangeThickness { get; set; }
        public IfcNonNegativeLengthMeasure? FilletRadius { get; set; }
    }

    public partial class IfcLShapeProfileDef : IfcParameterizedProfileDef, IIfcLShapeProfileDef
    {
        public IfcPositiveLengthMeasure Depth { get; set; }
        public IfcPositiveLengthMeasure? Width { get; set; }
        public IfcPositiveLengthMeasure Thickness { get; set; }
        public IfcNonNegativeLengthMeasure? FilletRadius { get; set; }
        public IfcNonNegativeLengthMeasure? EdgeRadius { get; set; }
        public IfcPlaneAngleMeasure? LegSlope { get; set; }
    }

    public partial class IfcUShapeProfileDef : IfcParameterizedProfileDef, IIfcUShapeProfileDef
    {
        public IfcPositiveLengthMeasure Depth { get; set; }
        public IfcPositiveLengthMeasure FlangeWidth { get; set; }
        public IfcPositiveLengthMeasure WebThickness { get; set; }
        public IfcPositiveLengthMeasure FlangeThickness { get; set; }
        public IfcNonNegativeLengthMeasure? FilletRadius { get; set; }
        public IfcNonNegativeLengthMeasure? EdgeRadius { get; set; }
        public IfcPlaneAngleMeasure? FlangeSlope { get; set; }
    }

    public partial class IfcCompositeProfileDef : IfcProfileDef, IIfcCompositeProfileDef
    {
        public IItemSet<IIfcProfileDef> Profiles { get; } = new ItemSet<IIfcProfileDef>();
        public IfcLabel? Label { get; set; }
    }

    public partial class IfcDerivedProfileDef : IfcProfileDef, IIfcDerivedProfileDef
    {
        public IIfcProfileDef ParentProfile { get; set; }
        public IIfcCartesianTransformationOperator2D Operator { get; set; }
        public IfcLabel? Label { get; set; }
    }
}
