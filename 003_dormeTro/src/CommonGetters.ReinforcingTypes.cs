/*
 * Finds or creates reinforcing bar and mesh type objects in an IFC model, so that equal parameters
 * yield one shared type rather than duplicates. Each method turns the name, type description and
 * product mark from entityParams into IFC label and text values. It then searches the model with
 * GetEntity using a predicate over those values and its own arguments. Only when that search
 * returns null does it call CreateNewElement, setting the same values on the new entity.
 */
namespace dormeTro
{
    public partial class CommonGetters
    {
        /// <summary>
        /// Zero for nominalDiameter, crossSectionArea or barLength means "not given": the creation
        /// step leaves those attributes unset.
        /// </summary>
        internal static Xbim.Ifc4.Interfaces.IIfcReinforcingBarType GetIfcReinforcingBarType(Xbim.Ifc.IfcStore model, ManagedEntityParams entityParams, Xbim.Ifc4.MeasureResource.IfcLabel elementType, double nominalDiameter, double crossSectionArea, double barLength, dynamic predefinedType)
        {
            Xbim.Ifc4.MeasureResource.IfcLabel name = (Xbim.Ifc4.MeasureResource.IfcLabel)entityParams.name;
            Xbim.Ifc4.MeasureResource.IfcText description = (Xbim.Ifc4.MeasureResource.IfcText)entityParams.typeDescription;
            Xbim.Ifc4.MeasureResource.IfcLabel tag = (Xbim.Ifc4.MeasureResource.IfcLabel)entityParams.productMark;
            // Unset optional measures are compared through GetValueOrDefault, so a type created
            // with barLength 0 (left unset) reads back as 0 and matches a later call with 0. A
            // null predefinedType turns that test into true, matching any predefined type. The
            // comparison is resolved at runtime because predefinedType is dynamic.
            var entity = GetEntity<Xbim.Ifc4.Interfaces.IIfcReinforcingBarType>(model, type =>
            type.Name.Equals(name) &&
            type.Description.Equals(description) &&
            type.Tag.Equals(tag) &&
            type.ElementType.Equals(elementType) &&
            type.NominalDiameter.GetValueOrDefault() == (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)nominalDiameter &&
            type.CrossSectionArea.GetValueOrDefault() == (Xbim.Ifc4.MeasureResource.IfcAreaMeasure)crossSectionArea &&
            type.BarLength.GetValueOrDefault() == (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)barLength &&
            (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );
            // A match is returned as is, so a second call with the same arguments yields the first
            // call's entity.
            if (entity == null)
            {
                entity = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcReinforcingBarType, Xbim.Ifc4.StructuralElementsDomain.IfcReinforcingBarType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    if (nominalDiameter != 0) ent.NominalDiameter = (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)nominalDiameter;
                    if (crossSectionArea != 0) ent.CrossSectionArea = (Xbim.Ifc4.MeasureResource.IfcAreaMeasure)crossSectionArea;
                    if (barLength != 0) ent.BarLength = (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)barLength;
                    // The dynamic value is cast to the bar type enumeration; a value that cannot
                    // be cast fails at runtime.
                    if (predefinedType != null) ent.PredefinedType = (Xbim.Ifc4.Interfaces.IfcReinforcingBarTypeEnum)predefinedType;
                });
            }
            return entity;
        }
        /// <summary>
        /// Follows the same find-or-create steps as the bar type, matching only on name,
        /// description, tag, element type and an optional predefined type.
        /// </summary>
        internal static Xbim.Ifc4.Interfaces.IIfcReinforcingMeshType GetIfcReinforcingMeshType(Xbim.Ifc.IfcStore model, ManagedEntityParams entityParams, Xbim.Ifc4.MeasureResource.IfcLabel elementType, dynamic predefinedType)
        {
            Xbim.Ifc4.MeasureResource.IfcLabel name = (Xbim.Ifc4.MeasureResource.IfcLabel)entityParams.name;
            Xbim.Ifc4.MeasureResource.IfcText description = (Xbim.Ifc4.MeasureResource.IfcText)entityParams.typeDescription;
            Xbim.Ifc4.MeasureResource.IfcLabel tag = (Xbim.Ifc4.MeasureResource.IfcLabel)entityParams.productMark;
            var entity = GetEntity<Xbim.Ifc4.Interfaces.IIfcReinforcingMeshType>(model, type =>
            type.Name.Equals(name) &&
            type.Description.Equals(description) &&
            type.Tag.Equals(tag) &&
            type.ElementType.Equals(elementType) &&
            (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );
            if (entity == null)
            {
                entity = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcReinforcingMeshType, Xbim.Ifc4.StructuralElementsDomain.IfcReinforcingMeshType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // As with bars, a null predefinedType leaves the attribute unset here and also
                    // skips that test in the search.
                    if (predefinedType != null) ent.PredefinedType = (Xbim.Ifc4.Interfaces.IfcReinforcingMeshTypeEnum)predefinedType;
                });
            }
            return entity;
        }
    }
}
