// Stand-in for the xBIM toolkit (IFC2x3 schema, the types 003_dormeTro names or looks up by name, built on the IFC4 ones): written from the calls in 003_dormeTro, not the toolkit's source.
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc2x3.GeometryResource;

namespace Xbim.Ifc2x3.Kernel
{
    public partial class IfcProject : Xbim.Ifc4.Kernel.IfcProject { }
    public partial class IfcPropertySet : Xbim.Ifc4.Kernel.IfcPropertySet { }
    public partial class IfcRelAggregates : Xbim.Ifc4.Kernel.IfcRelAggregates { }
    public partial class IfcRelDefinesByProperties : Xbim.Ifc4.Kernel.IfcRelDefinesByProperties { }
    public partial class IfcRelDefinesByType : Xbim.Ifc4.Kernel.IfcRelDefinesByType { }
}

namespace Xbim.Ifc2x3.SharedBldgElements
{
    public partial class IfcBeam : Xbim.Ifc4.SharedBldgElements.IfcBeam { }
    public partial class IfcBeamType : Xbim.Ifc4.SharedBldgElements.IfcBeamType { }
    public partial class IfcBuildingElementProxy : Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxy { }
    public partial class IfcBuildingElementProxyType : Xbim.Ifc4.SharedBldgElements.IfcBuildingElementProxyType { }
    public partial class IfcColumn : Xbim.Ifc4.SharedBldgElements.IfcColumn { }
    public partial class IfcColumnType : Xbim.Ifc4.SharedBldgElements.IfcColumnType { }
    public partial class IfcDoor : Xbim.Ifc4.SharedBldgElements.IfcDoor { }
    public partial class IfcDoorType : Xbim.Ifc4.SharedBldgElements.IfcDoorType { }
    public partial class IfcMember : Xbim.Ifc4.SharedBldgElements.IfcMember { }
    public partial class IfcMemberType : Xbim.Ifc4.SharedBldgElements.IfcMemberType { }
    public partial class IfcPlate : Xbim.Ifc4.SharedBldgElements.IfcPlate { }
    public partial class IfcPlateType : Xbim.Ifc4.SharedBldgElements.IfcPlateType { }
    public partial class IfcRailing : Xbim.Ifc4.SharedBldgElements.IfcRailing { }
    public partial class IfcRailingType : Xbim.Ifc4.SharedBldgElements.IfcRailingType { }
    public partial class IfcRampFlight : Xbim.Ifc4.SharedBldgElements.IfcRampFlight { }
    public partial class IfcRampFlightType : Xbim.Ifc4.SharedBldgElements.IfcRampFlightType { }
    public partial class IfcRoof : Xbim.Ifc4.SharedBldgElements.IfcRoof { }
    public partial class IfcRoofType : Xbim.Ifc4.SharedBldgElements.IfcRoofType { }
    public partial class IfcSlab : Xbim.Ifc4.SharedBldgElements.IfcSlab { }
    public partial class IfcSlabType : Xbim.Ifc4.SharedBldgElements.IfcSlabType { }
    public partial class IfcStair : Xbim.Ifc4.SharedBldgElements.IfcStair { }
    public partial class IfcStairFlight : Xbim.Ifc4.SharedBldgElements.IfcStairFlight { }
    public partial class IfcStairFlightType : Xbim.Ifc4.SharedBldgElements.IfcStairFlightType { }
    public partial class IfcStairType : Xbim.Ifc4.SharedBldgElements.IfcStairType { }
    public partial class IfcWall : Xbim.Ifc4.SharedBldgElements.IfcWall { }
    public partial class IfcWallType : Xbim.Ifc4.SharedBldgElements.IfcWallType { }
    public partial class IfcWindow : Xbim.Ifc4.SharedBldgElements.IfcWindow { }
    public partial class IfcWindowType : Xbim.Ifc4.SharedBldgElements.IfcWindowType { }
}

namespace Xbim.Ifc2x3.SharedComponentElements
{
    public partial class IfcMechanicalFastener : Xbim.Ifc4.SharedComponentElements.IfcMechanicalFastener { }
    public partial class IfcDiscreteAccessory : Xbim.Ifc4.SharedComponentElements.IfcDiscreteAccessory { }
    public partial class IfcDiscreteAccessoryType : Xbim.Ifc4.SharedComponentElements.IfcDiscreteAccessoryType { }
    public partial class IfcFastener : Xbim.Ifc4.SharedComponentElements.IfcFastener { }
    public partial class IfcFastenerType : Xbim.Ifc4.SharedComponentElements.IfcFastenerType { }
    public partial class IfcMechanicalFastenerType : Xbim.Ifc4.SharedComponentElements.IfcMechanicalFastenerType { }
}

namespace Xbim.Ifc2x3.ProductExtension
{
    public partial class IfcRelAssociatesMaterial : Xbim.Ifc4.ProductExtension.IfcRelAssociatesMaterial { }
    public partial class IfcBuilding : Xbim.Ifc4.ProductExtension.IfcBuilding { }
    public partial class IfcBuildingStorey : Xbim.Ifc4.ProductExtension.IfcBuildingStorey { }
    public partial class IfcElementAssembly : Xbim.Ifc4.ProductExtension.IfcElementAssembly { }
    public partial class IfcGrid : Xbim.Ifc4.ProductExtension.IfcGrid { }
    public partial class IfcOpeningElement : Xbim.Ifc4.ProductExtension.IfcOpeningElement { }
    public partial class IfcRelConnectsElements : Xbim.Ifc4.ProductExtension.IfcRelConnectsElements { }
    public partial class IfcRelContainedInSpatialStructure : Xbim.Ifc4.ProductExtension.IfcRelContainedInSpatialStructure { }
    public partial class IfcRelFillsElement : Xbim.Ifc4.ProductExtension.IfcRelFillsElement { }
    public partial class IfcRelVoidsElement : Xbim.Ifc4.ProductExtension.IfcRelVoidsElement { }
    public partial class IfcSite : Xbim.Ifc4.ProductExtension.IfcSite { }
    public partial class IfcSpace : Xbim.Ifc4.ProductExtension.IfcSpace { }
}

namespace Xbim.Ifc2x3.HvacDomain
{
    public partial class IfcPipeSegmentType : Xbim.Ifc4.HvacDomain.IfcPipeSegmentType { }
    public partial class IfcPipeSegment : Xbim.Ifc4.HvacDomain.IfcPipeSegment { }
}

namespace Xbim.Ifc2x3.ElectricalDomain
{
    public partial class IfcCableSegmentType : Xbim.Ifc4.ElectricalDomain.IfcCableSegmentType { }
    public partial class IfcCableSegment : Xbim.Ifc4.ElectricalDomain.IfcCableSegment { }
}

namespace Xbim.Ifc2x3.MaterialResource
{
    /// <summary>What a material association can refer to (a material, a list or a layer set...).</summary>
    public partial interface IfcMaterialSelect : Xbim.Ifc4.MaterialResource.IfcMaterialSelect, IIfcMaterialSelect { }
    public partial class IfcMaterial : Xbim.Ifc4.MaterialResource.IfcMaterial, IfcMaterialSelect { }
}

namespace Xbim.Ifc2x3.GeometryResource
{
    /// <summary>A 2D or 3D axis placement.</summary>
    public partial interface IfcAxis2Placement : Xbim.Ifc4.GeometryResource.IfcAxis2Placement, IIfcAxis2Placement { }
    public partial interface IfcRepresentationItem : IIfcRepresentationItem { }
    public partial class IfcAxis1Placement : Xbim.Ifc4.GeometryResource.IfcAxis1Placement, IfcRepresentationItem { }
    public partial class IfcAxis2Placement2D : Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D, IfcAxis2Placement, IfcRepresentationItem { }
    public partial class IfcAxis2Placement3D : Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D, IfcAxis2Placement, IfcRepresentationItem { }
    public partial class IfcCartesianPoint : Xbim.Ifc4.GeometryResource.IfcCartesianPoint, IfcRepresentationItem { }
    public partial class IfcCartesianTransformationOperator3D : Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator3D, IfcRepresentationItem { }
    public partial class IfcCartesianTransformationOperator3DnonUniform : Xbim.Ifc4.GeometryResource.IfcCartesianTransformationOperator3DnonUniform, IfcRepresentationItem { }
    public partial class IfcCircle : Xbim.Ifc4.GeometryResource.IfcCircle, IfcRepresentationItem { }
    public partial class IfcCompositeCurve : Xbim.Ifc4.GeometryResource.IfcCompositeCurve, IfcRepresentationItem { }
    public partial class IfcCompositeCurveSegment : Xbim.Ifc4.GeometryResource.IfcCompositeCurveSegment, IfcRepresentationItem { }
    public partial class IfcDirection : Xbim.Ifc4.GeometryResource.IfcDirection, IfcRepresentationItem { }
    public partial class IfcEllipse : Xbim.Ifc4.GeometryResource.IfcEllipse, IfcRepresentationItem { }
    public partial class IfcLine : Xbim.Ifc4.GeometryResource.IfcLine, IfcRepresentationItem { }
    public partial class IfcMappedItem : Xbim.Ifc4.GeometryResource.IfcMappedItem, IfcRepresentationItem { }
    public partial class IfcPlanarExtent : Xbim.Ifc4.GeometryResource.IfcPlanarExtent, IfcRepresentationItem { }
    public partial class IfcPlane : Xbim.Ifc4.GeometryResource.IfcPlane, IfcRepresentationItem { }
    public partial class IfcPolyline : Xbim.Ifc4.GeometryResource.IfcPolyline, IfcRepresentationItem { }
    public partial class IfcRepresentationMap : Xbim.Ifc4.GeometryResource.IfcRepresentationMap { }
    public partial class IfcTrimmedCurve : Xbim.Ifc4.GeometryResource.IfcTrimmedCurve, IfcRepresentationItem { }
    public partial class IfcVector : Xbim.Ifc4.GeometryResource.IfcVector, IfcRepresentationItem { }
}

namespace Xbim.Ifc2x3.GeometricConstraintResource
{
    public partial interface IfcObjectPlacement : IIfcObjectPlacement { }
    public partial class IfcLocalPlacement : Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement, IfcObjectPlacement { }
    public partial class IfcGridAxis : Xbim.Ifc4.GeometricConstraintResource.IfcGridAxis { }
}

namespace Xbim.Ifc2x3.RepresentationResource
{
    public partial interface IfcRepresentation : IIfcRepresentation { }
    public partial class IfcProductDefinitionShape : Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape { }
    public partial class IfcGeometricRepresentationContext : Xbim.Ifc4.RepresentationResource.IfcGeometricRepresentationContext { }
    public partial class IfcShapeRepresentation : Xbim.Ifc4.RepresentationResource.IfcShapeRepresentation, IfcRepresentation { }
}

namespace Xbim.Ifc2x3.PresentationAppearanceResource
{
    public partial class IfcStyledItem : Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem { }
    public partial class IfcPresentationStyleAssignment : Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationStyleAssignment { }
    public partial class IfcColourRgb : Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb { }
    public partial class IfcCurveStyle : Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyle { }
    public partial class IfcCurveStyleFont : Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyleFont { }
    public partial class IfcCurveStyleFontPattern : Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyleFontPattern { }
    public partial class IfcDraughtingPreDefinedCurveFont : Xbim.Ifc4.PresentationAppearanceResource.IfcDraughtingPreDefinedCurveFont { }
    public partial class IfcFillAreaStyle : Xbim.Ifc4.PresentationAppearanceResource.IfcFillAreaStyle { }
    public partial class IfcFillAreaStyleHatching : Xbim.Ifc4.PresentationAppearanceResource.IfcFillAreaStyleHatching, IfcRepresentationItem { }
    public partial class IfcSurfaceStyle : Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyle { }
    public partial class IfcSurfaceStyleRendering : Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleRendering { }
    public partial class IfcSurfaceStyleShading : Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleShading { }
}

namespace Xbim.Ifc2x3.PropertyResource
{
    public partial class IfcPropertySingleValue : Xbim.Ifc4.PropertyResource.IfcPropertySingleValue { }
    public partial class IfcComplexProperty : Xbim.Ifc4.PropertyResource.IfcComplexProperty { }
    public partial class IfcPropertyListValue : Xbim.Ifc4.PropertyResource.IfcPropertyListValue { }
    public partial class IfcPropertyReferenceValue : Xbim.Ifc4.PropertyResource.IfcPropertyReferenceValue { }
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
        /// <summary>
        /// These are plain auto-properties; in the xBIM toolkit an entity's setters go through its
        /// model (change notification and the running transaction), which this stub skips.
        /// </summary>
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
        /// <summary>
        /// Here the class derives straight from PersistEntity with only these two properties; in
        /// the IFC2x3 schema and the toolkit it inherits them from IfcProfileProperties and adds
        /// its own physical weight, perimeter, plate thickness and cross-section area attributes,
        /// which this stub lacks.
        /// </summary>
        public IfcLabel? ProfileName { get; set; }
        /// <summary>
        /// Typed as the IFC4 interface, so any profile may be assigned; the IFC2x3 toolkit class
        /// takes the IFC2x3 IfcProfileDef.
        /// </summary>
        public IIfcProfileDef ProfileDefinition { get; set; }
    }
}

namespace Xbim.Ifc2x3.SelectTypes
{
    /// <summary>A date, a time or both (IFC2x3 only).</summary>
    public partial interface IfcDateTimeSelect { }
}

namespace Xbim.Ifc2x3.ProfileResource
{
    public partial class IfcArbitraryClosedProfileDef : Xbim.Ifc4.ProfileResource.IfcArbitraryClosedProfileDef { }
    public partial class IfcArbitraryProfileDefWithVoids : Xbim.Ifc4.ProfileResource.IfcArbitraryProfileDefWithVoids { }
    public partial class IfcCircleHollowProfileDef : Xbim.Ifc4.ProfileResource.IfcCircleHollowProfileDef { }
    public partial class IfcCircleProfileDef : Xbim.Ifc4.ProfileResource.IfcCircleProfileDef { }
    public partial class IfcCompositeProfileDef : Xbim.Ifc4.ProfileResource.IfcCompositeProfileDef { }
    public partial class IfcRectangleProfileDef : Xbim.Ifc4.ProfileResource.IfcRectangleProfileDef { }
}

namespace Xbim.Ifc2x3.GeometricModelResource
{
    public partial class IfcBlock : Xbim.Ifc4.GeometricModelResource.IfcBlock, IfcRepresentationItem { }
    public partial class IfcBooleanClippingResult : Xbim.Ifc4.GeometricModelResource.IfcBooleanClippingResult, IfcRepresentationItem { }
    public partial class IfcBooleanResult : Xbim.Ifc4.GeometricModelResource.IfcBooleanResult, IfcRepresentationItem { }
    public partial class IfcCsgSolid : Xbim.Ifc4.GeometricModelResource.IfcCsgSolid, IfcRepresentationItem { }
    public partial class IfcExtrudedAreaSolid : Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolid, IfcRepresentationItem { }
    public partial class IfcExtrudedAreaSolidTapered : Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolidTapered, IfcRepresentationItem { }
    public partial class IfcFacetedBrep : Xbim.Ifc4.GeometricModelResource.IfcFacetedBrep, IfcRepresentationItem { }
    public partial class IfcFixedReferenceSweptAreaSolid : Xbim.Ifc4.GeometricModelResource.IfcFixedReferenceSweptAreaSolid, IfcRepresentationItem { }
    public partial class IfcGeometricCurveSet : Xbim.Ifc4.GeometricModelResource.IfcGeometricCurveSet, IfcRepresentationItem { }
    public partial class IfcHalfSpaceSolid : Xbim.Ifc4.GeometricModelResource.IfcHalfSpaceSolid, IfcRepresentationItem { }
    public partial class IfcRevolvedAreaSolid : Xbim.Ifc4.GeometricModelResource.IfcRevolvedAreaSolid, IfcRepresentationItem { }
    public partial class IfcRightCircularCone : Xbim.Ifc4.GeometricModelResource.IfcRightCircularCone, IfcRepresentationItem { }
    public partial class IfcRightCircularCylinder : Xbim.Ifc4.GeometricModelResource.IfcRightCircularCylinder, IfcRepresentationItem { }
    public partial class IfcSphere : Xbim.Ifc4.GeometricModelResource.IfcSphere, IfcRepresentationItem { }
    public partial class IfcSweptDiskSolid : Xbim.Ifc4.GeometricModelResource.IfcSweptDiskSolid, IfcRepresentationItem { }
}

namespace Xbim.Ifc2x3.TopologyResource
{
    public partial class IfcClosedShell : Xbim.Ifc4.TopologyResource.IfcClosedShell, IfcRepresentationItem { }
    public partial class IfcFace : Xbim.Ifc4.TopologyResource.IfcFace, IfcRepresentationItem { }
    public partial class IfcFaceBound : Xbim.Ifc4.TopologyResource.IfcFaceBound, IfcRepresentationItem { }
    public partial class IfcPolyLoop : Xbim.Ifc4.TopologyResource.IfcPolyLoop, IfcRepresentationItem { }
}

namespace Xbim.Ifc2x3.MeasureResource
{
    public partial class IfcContextDependentUnit : Xbim.Ifc4.MeasureResource.IfcContextDependentUnit { }
    public partial class IfcDerivedUnit : Xbim.Ifc4.MeasureResource.IfcDerivedUnit { }
    public partial class IfcDerivedUnitElement : Xbim.Ifc4.MeasureResource.IfcDerivedUnitElement { }
    public partial class IfcSIUnit : Xbim.Ifc4.MeasureResource.IfcSIUnit { }
}

namespace Xbim.Ifc2x3.SharedBldgServiceElements
{
    public partial class IfcFlowTerminal : Xbim.Ifc4.SharedBldgServiceElements.IfcFlowTerminal { }
}

namespace Xbim.Ifc2x3.StructuralElementsDomain
{
    public partial class IfcFooting : Xbim.Ifc4.StructuralElementsDomain.IfcFooting { }
    public partial class IfcFootingType : Xbim.Ifc4.StructuralElementsDomain.IfcFootingType { }
    public partial class IfcPile : Xbim.Ifc4.StructuralElementsDomain.IfcPile { }
    public partial class IfcPileType : Xbim.Ifc4.StructuralElementsDomain.IfcPileType { }
    public partial class IfcReinforcingBar : Xbim.Ifc4.StructuralElementsDomain.IfcReinforcingBar { }
    public partial class IfcReinforcingBarType : Xbim.Ifc4.StructuralElementsDomain.IfcReinforcingBarType { }
    public partial class IfcReinforcingMesh : Xbim.Ifc4.StructuralElementsDomain.IfcReinforcingMesh { }
    public partial class IfcReinforcingMeshType : Xbim.Ifc4.StructuralElementsDomain.IfcReinforcingMeshType { }
    public partial class IfcTendon : Xbim.Ifc4.StructuralElementsDomain.IfcTendon { }
    public partial class IfcTendonAnchor : Xbim.Ifc4.StructuralElementsDomain.IfcTendonAnchor { }
    public partial class IfcTendonAnchorType : Xbim.Ifc4.StructuralElementsDomain.IfcTendonAnchorType { }
    public partial class IfcTendonType : Xbim.Ifc4.StructuralElementsDomain.IfcTendonType { }
    public partial class IfcVoidingFeature : Xbim.Ifc4.StructuralElementsDomain.IfcVoidingFeature { }
}

namespace Xbim.Ifc2x3.PresentationOrganizationResource
{
    public partial class IfcPresentationLayerAssignment : Xbim.Ifc4.PresentationOrganizationResource.IfcPresentationLayerAssignment { }
}

namespace Xbim.Ifc2x3.PresentationDefinitionResource
{
    public partial class IfcTextLiteralWithExtent : Xbim.Ifc4.PresentationDefinitionResource.IfcTextLiteralWithExtent, IfcRepresentationItem { }
}
