/*
 * Finds or creates IFC type objects for piles and building element proxies in an IfcStore. Each
 * method converts the name, type description and product mark from ManagedEntityParams into IFC
 * label and text values. It then searches the model with GetEntity for a type whose name,
 * description, tag, element type and optional predefined type all match. Only when that search
 * returns null does it build a new type through CreateNewElement with those same values.
 */
using Microsoft.Extensions.Logging;
using System;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.SharedBldgElements;

namespace dormeTro
{
    public partial class CommonGetters
    {

        internal static IIfcPileType GetIfcPileType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;


            // A null predefinedType skips that test, so a type with any predefined type matches.
            // Otherwise == is bound at run time, because predefinedType is dynamic.
            var result = GetEntity<IIfcPileType>(model, type =>
            type.Name.Equals(name)
            && type.Description.Equals(description)
            && type.Tag.Equals(tag)
            && type.ElementType.Equals(elementType)
            && (predefinedType != null ? type.PredefinedType == predefinedType : true));

            if (result == null)
            {
                // The concrete class comes from the structural elements domain namespace, but
                // callers only see it through IIfcPileType.
                result = CreateNewElement<IIfcPileType, Xbim.Ifc4.StructuralElementsDomain.IfcPileType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;

                    ent.ElementType = elementType;
                    // Left unset when null, matching the search above, which ignored the
                    // predefined type in that case.
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }

            return result;
        }

        /// <summary>
        /// Same find-or-create flow as GetIfcPileType, for building element proxy types.
        /// </summary>
        internal static IIfcBuildingElementProxyType GetIfcBuildingElementProxyType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;
            var result = GetEntity<IIfcBuildingElementProxyType>(model, type =>
            type.Name.Equals(name)
            && type.Description.Equals(description)
            && type.Tag.Equals(tag)
            && type.ElementType.Equals(elementType)
            && (predefinedType != null ? type.PredefinedType == predefinedType : true));

            if (result == null)
            {
                // The new entity gets exactly the values used as search criteria, so a later call
                // with equal arguments can match it instead of adding a duplicate.
                result = CreateNewElement<IIfcBuildingElementProxyType, IfcBuildingElementProxyType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;

                    ent.ElementType = elementType;
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }

            return result;
        }

    }

}
