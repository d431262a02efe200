// Stand-in for the xBIM toolkit (IFC4 select types of the measure, property, material and presentation resources): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc4.Interfaces
{
    public partial interface IIfcValue : IExpressValueType { }
    public partial interface IIfcUnit { }
    public partial interface IIfcObjectReferenceSelect { }
    public partial interface IIfcMaterialSelect { }
    public partial interface IIfcColour { }
    public partial interface IIfcColourOrFactor { }
    public partial interface IIfcSizeSelect { }
    public partial interface IIfcSpecularHighlightSelect { }
    public partial interface IIfcFillStyleSelect { }
    public partial interface IIfcHatchLineDistanceSelect { }
    public partial interface IIfcPresentationStyleSelect { }
    public partial interface IIfcStyleAssignmentSelect { }
    public partial interface IIfcSurfaceStyleElementSelect { }
    public partial interface IIfcCurveFontOrScaledCurveFontSelect { }
    public partial interface IIfcCurveStyleFontSelect : IIfcCurveFontOrScaledCurveFontSelect { }
    public partial interface IIfcLayeredItem { }
    public partial interface IIfcSegmentIndexSelect { }
    public partial interface IIfcTrimmingSelect { }
}

namespace Xbim.Ifc4.PropertyResource
{
    /// <summary>IfcObjectReferenceSelect: what a property may reference (addresses, persons, materials ...).</summary>
    public interface IfcObjectReferenceSelect : IIfcObjectReferenceSelect { }
}

namespace Xbim.Ifc4.MaterialResource
{
    public interface IfcMaterialSelect : IIfcMaterialSelect { }
}

namespace Xbim.Ifc4.PresentationAppearanceResource
{
    public interface IfcSurfaceStyleElementSelect : IIfcSurfaceStyleElementSelect { }
}
