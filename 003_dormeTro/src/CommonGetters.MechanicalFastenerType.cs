/*
 * Finds or creates a mechanical fastener type from the entity parameters, an element type, a
 * nominal diameter and length, and an optional predefined type, sharing one entity among identical
 * requests.
 */
using System;
using Xbim.Common.Exceptions;
using Xbim.Common.XbimExtensions;
using Xbim.Ifc;
using Xbim.Ifc2x3.SelectTypes;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.Ifc4.Interfaces;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcMechanicalFastenerType GetIfcMechanicalFastenerType(IfcStore model, ManagedEntityParams entityParams, Xbim.Ifc4.MeasureResource.IfcLabel elementType, double nominalDiameter, double nominalLength, dynamic predefinedType)
        {
            var name = (Xbim.Ifc4.MeasureResource.IfcLabel)entityParams.name;
            Xbim.Ifc4.MeasureResource.IfcText description = (Xbim.Ifc4.MeasureResource.IfcText)entityParams.typeDescription;
            Xbim.Ifc4.MeasureResource.IfcLabel tag = (Xbim.Ifc4.MeasureResource.IfcLabel)entityParams.productMark;
            // Nominal sizes are compared through GetValueOrDefault, so a stored unset size
            // compares as the measure's default, which lines up with a requested zero. A null
            // predefinedType matches any stored value.
            var typeEntity = GetEntity<IIfcMechanicalFastenerType>(model, (type) =>
              {
                  return (type.Name.Equals(name)) && (type.Description.Equals(description)) &&
                  (type.Tag.Equals(tag)) && (type.ElementType.Equals(elementType)) &&
                  (type.NominalDiameter.GetValueOrDefault() == (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)nominalDiameter) &&
                  (type.NominalLength.GetValueOrDefault() == (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)nominalLength) &&
                  ((predefinedType != null) ? (type.PredefinedType == predefinedType) : true);
              });

            if (typeEntity == null)
            {
                typeEntity = CreateNewElement<IIfcMechanicalFastenerType, Xbim.Ifc4.SharedComponentElements.IfcMechanicalFastenerType>(model, (ent) =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // A zero diameter or length is left unset rather than stored, because a
                    // positive length must be greater than zero.
                    if (nominalDiameter != 0)
                    {
                        ent.NominalDiameter = (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)nominalDiameter;
                    }
                    if (nominalLength != 0)
                    {
                        ent.NominalLength = (Xbim.Ifc4.MeasureResource.IfcPositiveLengthMeasure)nominalLength;
                    }
                    if (predefinedType != null)
                    {
                        ent.PredefinedType = predefinedType;
                    }
                });
            }
            return typeEntity;
        }
    }
}
