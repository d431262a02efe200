/*
 * Looks up beam and column type entities in an xBIM IfcStore model and creates one only when no
 * existing type matches, so repeated requests with the same values can reuse the same type object.
 * Both methods follow the same path: turn the name, type description and product mark from the
 * entity parameters into IFC label and text values, search with GetEntity, and fall back to
 * CreateNewElement with those same values.
 */
using System;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.SharedBldgElements;


namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcBeamType GetIfcBeamType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            // The casts run at runtime on the parameter fields, so the same typed values are used
            // both for matching and for initialising a new entity.
            var name = (IfcLabel)entityParams.name;
            var description = (IfcText)entityParams.typeDescription;
            var tag = (IfcLabel)entityParams.productMark;

            // A null predefinedType matches a type with any predefined type, so only name,
            // description, tag and element type then decide the match.
            IIfcBeamType beamType = GetEntity<IIfcBeamType>(model,
                type => (type.Name.Equals(name) &&
                         type.Description.Equals(description) &&
                         type.Tag.Equals(tag) &&
                         type.ElementType.Equals(elementType) &&
                         (predefinedType != null && type.PredefinedType == predefinedType || predefinedType == null)));

            if(beamType == null)
            {
                beamType = CreateNewElement<IIfcBeamType, IfcBeamType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // When predefinedType is null, the new entity's PredefinedType stays at its
                    // default, yet later null-typed lookups still match it.
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }

            return beamType;
        }

        internal static IIfcColumnType GetIfcColumnType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            var name = (IfcLabel)entityParams.name;
            var description = (IfcText)entityParams.typeDescription;
            var tag = (IfcLabel)entityParams.productMark;

            // Uses the same matching rule as the beam lookup, so column types are reused on the
            // same field values.
            IIfcColumnType columnType = GetEntity<IIfcColumnType>(model,
                type => (type.Name.Equals(name) &&
                         type.Description.Equals(description) &&
                         type.Tag.Equals(tag) &&
                         type.ElementType.Equals(elementType) &&
                         (predefinedType != null && type.PredefinedType == predefinedType || predefinedType == null)));

            if(columnType == null)
            {
                columnType = CreateNewElement<IIfcColumnType, IfcColumnType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }

            return columnType;
        }
    }
}
