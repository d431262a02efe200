/*
 * Find-or-create helpers for discrete accessory types and member types. Each helper takes the
 * name, type description and product mark from the entity params plus the element type label. It
 * searches the model with GetEntity for a type whose attributes all match, and creates one through
 * CreateNewElement with the same values only when nothing is found. Repeated calls with equal
 * inputs therefore share one type entity.
 */
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedComponentElements;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcDiscreteAccessoryType GetIfcDiscreteAccessoryType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;

            // The PredefinedType test applies only when a value is given; with null, any
            // predefined type matches. Because predefinedType is dynamic, the == is resolved at
            // run time against the enum stored on the type.
            IIfcDiscreteAccessoryType accessoryType = GetEntity<IIfcDiscreteAccessoryType>(model,
                type => type.Name.Equals(name) &&
                type.Description.Equals(description) &&
                type.Tag.Equals(tag) &&
                type.ElementType.Equals(elementType) &&
                (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );

            if (accessoryType == null)
            {
                accessoryType = CreateNewElement<IIfcDiscreteAccessoryType, IfcDiscreteAccessoryType>(
                    model, ent =>
                    {
                        ent.Name = name;
                        ent.Description = description;
                        ent.Tag = tag;
                        ent.ElementType = elementType;
                        // Left unset when predefinedType is null, which agrees with the lookup
                        // rule above that ignores the attribute in that case.
                        if (predefinedType != null)
                            ent.PredefinedType = predefinedType;
                    });
            }

            return accessoryType;
        }

        internal static IIfcMemberType GetIfcMemberType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;

            // Uses the same matching rule as the accessory type: name, description, tag and
            // element type must all be equal, and PredefinedType counts only when provided.
            IIfcMemberType memberType = GetEntity<IIfcMemberType>(model,
                type => type.Name.Equals(name) &&
                type.Description.Equals(description) &&
                type.Tag.Equals(tag) &&
                type.ElementType.Equals(elementType) &&
                (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );

            if (memberType == null)
            {
                memberType = CreateNewElement<IIfcMemberType, IfcMemberType>(
                    model, ent =>
                    {
                        ent.Name = name;
                        ent.Description = description;
                        ent.Tag = tag;
                        ent.ElementType = elementType;
                        // Skipped for null, so a member type created without a predefined type
                        // keeps that attribute unset and matches later calls that also pass null.
                        if (predefinedType != null)
                            ent.PredefinedType = predefinedType;
                    });
            }

            return memberType;
        }
    }
}
