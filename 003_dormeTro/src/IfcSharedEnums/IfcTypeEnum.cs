/*
 * Defines a shared list of IFC element kinds, plus an Unknown sentinel for a kind that matches
 * none of them.
 */
using IfcSharedEnums;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using static dormeTro.CommonGetters;
using static dormeTro.CommonCreators;
using Xbim.Ifc4;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.MaterialResource;

namespace IfcSharedEnums
{
  public enum IfcTypeEnum
  {
    /// <summary>
    /// Unknown is pinned at -1 so it stays apart from the implicit numbering that follows, which
    /// starts at 0 with IfcBeam.
    /// </summary>
    Unknown = -1,
    IfcBeam,
    IfcBuildingElementProxy,
    IfcColumn,
    IfcDiscreteAccessory,
    IfcDoor,
    IfcElementAssembly,
    IfcFastener,
    IfcFooting,
    IfcMechanicalFastener,
    IfcMember,
    IfcOpeningElement,
    IfcPile,
    IfcPlate,
    IfcRailing,
    IfcRampFlight,
    IfcReinforcingBar,
    IfcReinforcingMesh,
    IfcRoof,
    IfcSlab,
    IfcSpace,
    IfcStair,
    IfcStairFlight,
    IfcTendon,
    IfcTendonAnchor,
    IfcVoidingFeature,
    IfcWall,
    IfcWindow,
    IfcGrid,
    IfcCableSegment,
    IfcFlowTerminal,
    /// <summary>
    /// The values are positional, so IfcPipeSegment is 30 here, and inserting a member above it
    /// renumbers every later kind.
    /// </summary>
    IfcPipeSegment
  };
}
