// Stand-in for the xBIM toolkit (IFC4 Presentation Appearance, Definition and Organization resources): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationDefinitionResource;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcPresentationItem : IPersistEntity { }
    public partial interface IIfcColourSpecification : IIfcPresentationItem, IIfcColour { IfcLabel? Name { get; set; } }

    public partial interface IIfcColourRgb : IIfcColourSpecification, IIfcColourOrFactor
    {
        IfcNormalisedRatioMeasure Red { get; set; }
        IfcNormalisedRatioMeasure Green { get; set; }
        IfcNormalisedRatioMeasure Blue { get; set; }
    }

    public partial interface IIfcColourRgbList : IIfcPresentationItem { IItemSet<IItemSet<IfcNormalisedRatioMeasure>> ColourList { get; } }

    public partial interface IIfcIndexedColourMap : IIfcPresentationItem
    {
        IIfcTessellatedFaceSet MappedTo { get; set; }
        IfcNormalisedRatioMeasure? Opacity { get; set; }
        IIfcColourRgbList Colours { get; set; }
    }

    public partial interface IIfcPreDefinedItem : IIfcPresentationItem { IfcLabel Name { get; set; } }
    public partial interface IIfcPreDefinedCurveFont : IIfcPreDefinedItem, IIfcCurveStyleFontSelect { }
    public partial interface IIfcDraughtingPreDefinedCurveFont : IIfcPreDefinedCurveFont { }

    public partial interface IIfcCurveStyleFont : IIfcPresentationItem, IIfcCurveStyleFontSelect
    {
        IfcLabel? Name { get; set; }
        IItemSet<IIfcCurveStyleFontPattern> PatternList { get; }
    }

    public partial interface IIfcCurveStyleFontPattern : IIfcPresentationItem
    {
        IfcLengthMeasure VisibleSegmentLength { get; set; }
        IfcPositiveLengthMeasure InvisibleSegmentLength { get; set; }
    }

    public partial interface IIfcPresentationStyle : IPersistEntity, IIfcStyleAssignmentSelect { IfcLabel? Name { get; set; } }

    public partial interface IIfcCurveStyle : IIfcPresentationStyle, IIfcPresentationStyleSelect
    {
        IIfcCurveFontOrScaledCurveFontSelect CurveFont { get; set; }
        IIfcSizeSelect CurveWidth { get; set; }
        IIfcColour CurveColour { get; set; }
    }

    public partial interface IIfcFillAreaStyle : IIfcPresentationStyle, IIfcPresentationStyleSelect { IItemSet<IIfcFillStyleSelect> FillStyles { get; } }

    public partial interface IIfcFillAreaStyleHatching : IIfcGeometricRepresentationItem, IIfcFillStyleSelect
    {
        IIfcCurveStyle HatchLineAppearance { get; set; }
        IIfcHatchLineDistanceSelect StartOfNextHatchLine { get; set; }
        IIfcCartesianPoint PointOfReferenceHatchLine { get; set; }
        IIfcCartesianPoint PatternStart { get; set; }
        IfcPlaneAngleMeasure HatchLineAngle { get; set; }
    }

    public partial interface IIfcSurfaceStyle : IIfcPresentationStyle, IIfcPresentationStyleSelect
    {
        IfcSurfaceSide Side { get; set; }
        IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; }
    }

    public partial interface IIfcSurfaceStyleShading : IIfcPresentationItem, IfcSurfaceStyleElementSelect
    {
        IIfcColourRgb SurfaceColour { get; set; }
        IfcNormalisedRatioMeasure? Transparency { get; set; }
    }

    public partial interface IIfcSurfaceStyleRendering : IIfcSurfaceStyleShading
    {
        IIfcColourOrFactor DiffuseColour { get; set; }
        IIfcColourOrFactor TransmissionColour { get; set; }
        IIfcColourOrFactor DiffuseTransmissionColour { get; set; }
        IIfcColourOrFactor ReflectionColour { get; set; }
        IIfcColourOrFactor SpecularColour { get; set; }
        IIfcSpecularHighlightSelect SpecularHighlight { get; set; }
        IfcReflectanceMethodEnum ReflectanceMethod { get; set; }
    }

    public partial interface IIfcPresentationStyleAssignment : IPersistEntity, IIfcStyleAssignmentSelect { IItemSet<IIfcPresentationStyleSelect> Styles { get; } }

    public partial interface IIfcStyledItem : IIfcRepresentationItem
    {
        IIfcRepresentationItem Item { get; set; }
        IItemSet<IIfcStyleAssignmentSelect> Styles { get; }
    }

    public partial interface IIfcTextLiteral : IIfcGeometricRepresentationItem
    {
        IfcPresentableText Literal { get; set; }
        IIfcAxis2Placement Placement { get; set; }
        IfcTextPath Path { get; set; }
    }

    public partial interface IIfcTextLiteralWithExtent : IIfcTextLiteral
    {
        IIfcPlanarExtent Extent { get; set; }
        IfcBoxAlignment BoxAlignment { get; set; }
    }

    public partial interface IIfcPresentationLayerAssignment : IPersistEntity
    {
        IfcLabel Name { get; set; }
        IfcText? Description { get; set; }
        IItemSet<IIfcLayeredItem> AssignedItems { get; }
    }
}

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    public abstract partial class IfcPresentationItem : PersistEntity, IIfcPresentationItem { }
    public abstract partial class IfcColourSpecification : IfcPresentationItem, IIfcColourSpecification { public IfcLabel? Name { get; set; } }

    public partial class IfcColourRgb : IfcColourSpecification, IIfcColourRgb
    {
        /// <summary>
        /// These setters are plain auto-properties that only store the value, unlike the xBIM
        /// toolkit, where setting an entity attribute goes through the owning model, records the
        /// change and throws when no transaction is open on a transactional model. Assigning
        /// colours, styles or text attributes outside a transaction therefore succeeds here but
        /// would fail against the real toolkit.
        /// </summary>
        public IfcNormalisedRatioMeasure Red { get; set; }
        public IfcNormalisedRatioMeasure Green { get; set; }
        public IfcNormalisedRatioMeasure Blue { get; set; }
    }

    public partial class IfcColourRgbList : IfcPresentationItem, IIfcColourRgbList
    {
        public IItemSet<IItemSet<IfcNormalisedRatioMeasure>> ColourList { get; } = new ItemSet<IItemSet<IfcNormalisedRatioMeasure>>();
    }

    public partial class IfcIndexedColourMap : IfcPresentationItem, IIfcIndexedColourMap
    {
        public IIfcTessellatedFaceSet MappedTo { get; set; }
        public IfcNormalisedRatioMeasure? Opacity { get; set; }
        public IIfcColourRgbList Colours { get; set; }
    }

    public abstract partial class IfcPreDefinedItem : IfcPresentationItem, IIfcPreDefinedItem { public IfcLabel Name { get; set; } }
    public abstract partial class IfcPreDefinedCurveFont : IfcPreDefinedItem, IIfcPreDefinedCurveFont { }
    public partial class IfcDraughtingPreDefinedCurveFont : IfcPreDefinedCurveFont, IIfcDraughtingPreDefinedCurveFont { }

    public partial class IfcCurveStyleFont : IfcPresentationItem, IIfcCurveStyleFont
    {
        public IfcLabel? Name { get; set; }
        public IItemSet<IIfcCurveStyleFontPattern> PatternList { get; } = new ItemSet<IIfcCurveStyleFontPattern>();
    }

    public partial class IfcCurveStyleFontPattern : IfcPresentationItem, IIfcCurveStyleFontPattern
    {
        public IfcLengthMeasure VisibleSegmentLength { get; set; }
        public IfcPositiveLengthMeasure InvisibleSegmentLength { get; set; }
    }

    public abstract partial class IfcPresentationStyle : PersistEntity, IIfcPresentationStyle { public IfcLabel? Name { get; set; } }

    public partial class IfcCurveStyle : IfcPresentationStyle, IIfcCurveStyle
    {
        public IIfcCurveFontOrScaledCurveFontSelect CurveFont { get; set; }
        public IIfcSizeSelect CurveWidth { get; set; }
        public IIfcColour CurveColour { get; set; }
    }

    public partial class IfcFillAreaStyle : IfcPresentationStyle, IIfcFillAreaStyle
    {
        public IItemSet<IIfcFillStyleSelect> FillStyles { get; } = new ItemSet<IIfcFillStyleSelect>();
    }

    public partial class IfcFillAreaStyleHatching : IfcGeometricRepresentationItem, IIfcFillAreaStyleHatching
    {
        public IIfcCurveStyle HatchLineAppearance { get; set; }
        public IIfcHatchLineDistanceSelect StartOfNextHatchLine { get; set; }
        public IIfcCartesianPoint PointOfReferenceHatchLine { get; set; }
        public IIfcCartesianPoint PatternStart { get; set; }
        public IfcPlaneAngleMeasure HatchLineAngle { get; set; }
    }

    public partial class IfcSurfaceStyle : IfcPresentationStyle, IIfcSurfaceStyle
    {
        public IfcSurfaceSide Side { get; set; }
        public IItemSet<IIfcSurfaceStyleElementSelect> Styles { get; } = new ItemSet<IIfcSurfaceStyleElementSelect>();
    }

    public partial class IfcSurfaceStyleShading : IfcPresentationItem, IIfcSurfaceStyleShading
    {
        public IIfcColourRgb SurfaceColour { get; set; }
        public IfcNormalisedRatioMeasure? Transparency { get; set; }
    }

    public partial class IfcSurfaceStyleRendering : IfcSurfaceStyleShading, IIfcSurfaceStyleRendering
    {
        public IIfcColourOrFactor DiffuseColour { get; set; }
        public IIfcColourOrFactor TransmissionColour { get; set; }
        public IIfcColourOrFactor DiffuseTransmissionColour { get; set; }
        public IIfcColourOrFactor ReflectionColour { get; set; }
        public IIfcColourOrFactor SpecularColour { get; set; }
        public IIfcSpecularHighlightSelect SpecularHighlight { get; set; }
        public IfcReflectanceMethodEnum ReflectanceMethod { get; set; }
    }

    public partial class IfcPresentationStyleAssignment : PersistEntity, IIfcPresentationStyleAssignment
    {
        public IItemSet<IIfcPresentationStyleSelect> Styles { get; } = new ItemSet<IIfcPresentationStyleSelect>();
    }

    public partial class IfcStyledItem : IfcRepresentationItem, IIfcStyledItem
    {
        public IIfcRepresentationItem Item { get; set; }
        public IItemSet<IIfcStyleAssignmentSelect> Styles { get; } = new ItemSet<IIfcStyleAssignmentSelect>();
    }
}

namespace Xbim.Ifc4.PresentationDefinitionResource
{
    public partial class IfcTextLiteral : IfcGeometricRepresentationItem, IIfcTextLiteral
    {
        public IfcPresentableText Literal { get; set; }
        public IIfcAxis2Placement Placement { get; set; }
        public IfcTextPath Path { get; set; }
    }

    public partial class IfcTextLiteralWithExtent : IfcTextLiteral, IIfcTextLiteralWithExtent
    {
        public IIfcPlanarExtent Extent { get; set; }
        public IfcBoxAlignment BoxAlignment { get; set; }
    }
}

namespace Xbim.Ifc4.PresentationOrganizationResource
{
    public partial class IfcPresentationLayerAssignment : PersistEntity, IIfcPresentationLayerAssignment
    {
        public IfcLabel Name { get; set; }
        public IfcText? Description { get; set; }
        public IItemSet<IIfcLayeredItem> AssignedItems { get; } = new ItemSet<IIfcLayeredItem>();
    }
}
