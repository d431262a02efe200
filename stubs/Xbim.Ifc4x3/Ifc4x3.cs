// Stand-in for the xBIM toolkit (IFC4x3 schema, compile-only: the types 003_dormeTro names, built on the IFC4 ones): written from the calls in 003_dormeTro, not the toolkit's source.

namespace Xbim.Ifc4x3.Kernel
{
    public partial class IfcProject : Xbim.Ifc4.Kernel.IfcProject { }
}

namespace Xbim.Ifc4x3.SharedBldgElements
{
    public partial class IfcBeam : Xbim.Ifc4.SharedBldgElements.IfcBeam { }
}

namespace Xbim.Ifc4x3.SharedComponentElements
{
    public partial class IfcMechanicalFastener : Xbim.Ifc4.SharedComponentElements.IfcMechanicalFastener { }
}

namespace Xbim.Ifc4x3.MaterialResource
{
    public partial class IfcMaterial : Xbim.Ifc4.MaterialResource.IfcMaterial { }
}

namespace Xbim.Ifc4x3.RepresentationResource
{
    public partial class IfcShapeRepresentation : Xbim.Ifc4.RepresentationResource.IfcShapeRepresentation { }
}

namespace Xbim.Ifc4x3.PresentationAppearanceResource
{
    public partial class IfcStyledItem : Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem { }
}

namespace Xbim.Ifc4x3.PresentationDefinitionResource
{
    public partial class IfcTextLiteralWithExtent : Xbim.Ifc4.PresentationDefinitionResource.IfcTextLiteralWithExtent { }
}
