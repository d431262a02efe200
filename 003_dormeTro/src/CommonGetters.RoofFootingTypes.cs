/*
 * Finds or creates roof and footing type objects in an IFC model, so a matching type is reused
 * instead of being added again. Both methods turn the entity parameters into IFC label and text
 * values and search the model for a type whose name, description, tag and element type all equal
 * them. They build a new type only when that search returns null. A null predefined type matches
 * any value in the search and is not assigned on creation.
 */
using System;
using Xbim.Ifc;
using Xbim.Ifc4;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.ExternalReferenceResource;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.KernelApplicability;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.StructuralElementsDomain;
using Xbim.Ifc4.MeasureResource;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcRoofType GetIfcRoofType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            // These values are converted once, so the search predicate and the creation callback
            // compare and assign the same values.
            var name = (IfcLabel)entityParams.name;
            var description = (IfcText)entityParams.typeDescription;
            var tag = (IfcLabel)entityParams.productMark;

            // A null predefinedType skips the enum test. For example, a search with name and tag
            // set but no predefined type accepts a roof type with those fields whatever its enum
            // value is.
            var roofType = GetEntity<IIfcRoofType>(
                model,
                (type) =>
                    type.Name.Equals(name) &&
                    type.Description.Equals(description) &&
                    type.Tag.Equals(tag) &&
                    type.ElementType.Equals(elementType) &&
                    (predefinedType == null ||
                    type.PredefinedType == predefinedType)
                    );

            if (roofType == null)
            {
                roofType = CreateNewElement<IIfcRoofType, IfcRoofType>(
                    model,
                    (ent) =>
                    {
                        ent.Name = name;
                        ent.Description = description;
                        ent.Tag = tag;
                        ent.ElementType = elementType;
                        // The enum is assigned only when one was given, and here the dynamic value
                        // is cast to the roof enum.
                        if (predefinedType != null) ent.PredefinedType = (IfcRoofTypeEnum)predefinedType;
                    });
            }

            return roofType;
        }

        internal static IIfcFootingType GetIfcFootingType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            var name = (IfcLabel)entityParams.name;
            var description = (IfcText)entityParams.typeDescription;
            var tag = (IfcLabel)entityParams.productMark;

            // The match rules are the same as in the roof lookup, applied to footing types.
            var footingType = GetEntity<IIfcFootingType>(
                model,
                (type) =>
                    type.Name.Equals(name) &&
                    type.Description.Equals(description) &&
                    type.Tag.Equals(tag) &&
                    type.ElementType.Equals(elementType) &&
                    (predefinedType == null ||
                    type.PredefinedType == predefinedType)
                    );

            if (footingType == null)
            {
                footingType = CreateNewElement<IIfcFootingType, IfcFootingType>(
                    model,
                    (ent) =>
                    {
                        ent.Name = name;
                        ent.Description = description;
                        ent.Tag = tag;
                        ent.ElementType = elementType;
                        // The dynamic value is cast to the footing enum, and a null predefinedType
                        // leaves this property unassigned here.
                        if (predefinedType != null) ent.PredefinedType = (IfcFootingTypeEnum)predefinedType;
                    });
            }

            return footingType;
        }
    }
}
