// Stand-in for the xBIM toolkit (IFC2x3 schema, compile-only: the types 003_dormeTro names, built on the IFC4 ones): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc2x3.Kernel
{
    public partial class IfcProject : Xbim.Ifc4.Kernel.IfcProject { }
}

namespace Xbim.Ifc2x3.SharedBldgElements
{
    public partial class IfcBeam : Xbim.Ifc4.SharedBldgElements.IfcBeam { }
}

namespace Xbim.Ifc2x3.SharedComponentElements
{
    public partial class IfcMechanicalFastener : Xbim.Ifc4.SharedComponentElements.IfcMechanicalFastener { }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    public partial class IfcRelAssociatesMaterial : Xbim.Ifc4.ProductExtension.IfcRelAssociatesMaterial { }
}

namespace Xbim.Ifc2x3.HvacDomain
{
    public partial class IfcPipeSegmentType : Xbim.Ifc4.HvacDomain.IfcPipeSegmentType { }
}

namespace Xbim.Ifc2x3.ElectricalDomain
{
    public partial class IfcCableSegmentType : Xbim.Ifc4.ElectricalDomain.IfcCableSegmentType { }
}

namespace Xbim.Ifc2x3.MaterialResource
{
    /// <summary>What a material association can refer to (a material, a list or a layer set...).</summary>
    public partial interface IfcMaterialSelect : Xbim.Ifc4.MaterialResource.IfcMaterialSelect, IIfcMaterialSelect { }
}

namespace Xbim.Ifc2x3.GeometryResource
{
    /// <summary>A 2D or 3D axis placement.</summary>
    public partial interface IfcAxis2Placement : Xbim.Ifc4.GeometryResource.IfcAxis2Placement, IIfcAxis2Placement { }
    public abstract partial class IfcRepresentationItem : Xbim.Ifc4.GeometryResource.IfcRepresentationItem { }
}

namespace Xbim.Ifc2x3.GeometricConstraintResource
{
    public abstract partial class IfcObjectPlacement : Xbim.Ifc4.GeometricConstraintResource.IfcObjectPlacement { }
    public partial class IfcLocalPlacement : Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement { }
}

namespace Xbim.Ifc2x3.RepresentationResource
{
    public abstract partial class IfcRepresentation : Xbim.Ifc4.RepresentationResource.IfcRepresentation { }
    public partial class IfcProductDefinitionShape : Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape { }
    public partial class IfcGeometricRepresentationContext : Xbim.Ifc4.RepresentationResource.IfcGeometricRepresentationContext { }
}

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
    public partial class IfcStyledItem : Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem { }
    public partial class IfcPresentationStyleAssignment : Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationStyleAssignment { }
}

namespace Xbim.Ifc2x3.PropertyResource
{
    public partial class IfcPropertySingleValue : Xbim.Ifc4.PropertyResource.IfcPropertySingleValue { }
}

namespace Xbim.Ifc2x3.QuantityResource
{
    public partial class IfcQuantityLength : Xbim.Ifc4.QuantityResource.IfcQuantityLength { }
}

namespace Xbim.Ifc2x3.ActorResource
{
    public partial class IfcPostalAddress : Xbim.Ifc4.ActorResource.IfcPostalAddress { }
}

namespace Xbim.Ifc2x3.UtilityResource
{
    public partial class IfcOwnerHistory : Xbim.Ifc4.UtilityResource.IfcOwnerHistory { }
}

namespace Xbim.Ifc2x3.ExternalReferenceResource
{
    /// <summary>Electronic format of a document (IFC2x3 only).</summary>
    public partial class IfcDocumentElectronicFormat : PersistEntity
    {
        public IfcLabel? FileExtension { get; set; }
        public IfcLabel? MimeContentType { get; set; }
        public IfcLabel? MimeSubtype { get; set; }
    }
}

namespace Xbim.Ifc2x3.ProfilePropertyResource
{
    /// <summary>General properties of a profile (IFC2x3 only).</summary>
    public partial class IfcGeneralProfileProperties : PersistEntity
    {
        public IfcLabel? ProfileName { get; set; }
        public IIfcProfileDef ProfileDefinition { get; set; }
    }
}

namespace Xbim.Ifc2x3.SelectTypes
{
    /// <summary>A date, a time or both (IFC2x3 only).</summary>
    public partial interface IfcDateTimeSelect { }
}
