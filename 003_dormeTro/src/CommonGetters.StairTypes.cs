/*
 * Finds or creates stair types and stair flight types in an IFC model. Each method casts the
 * entity parameters to IFC values, searches the model for a type whose name, description, tag and
 * element type match, and creates a new type with those values only if none is found. Repeated
 * calls with the same parameters can therefore return a matching entity rather than adding a
 * duplicate.
 */
using System;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PlacementResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.ElectricalDomain;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProfileResource;
using Microsoft.Extensions.Logging;
using dormeTro;
using System.Dynamic;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcStairType GetIfcStairType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            // The casts are made once, before the search, so that the match and any new entity use
            // the same values.
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;

            // A null predefinedType means "any": the predicate skips that check, so a type with
            // any predefined value can match.
            IIfcStairType ifcType = GetEntity<IIfcStairType>(model, type => type.Name.Equals(name)
                && type.Description.Equals(description)
                && type.Tag.Equals(tag)
                && type.ElementType.Equals(elementType)
                && (predefinedType == null || type.PredefinedType == predefinedType)
            );

            if (ifcType == null)
            {
                ifcType = CreateNewElement<IIfcStairType, IfcStairType>(model, ent =>
                {
                    // Assign the parameter attributes, although they may be null, here no checks performed regarding null values
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // A null predefinedType is not assigned, so the new entity keeps whatever
                    // predefined type it was created with.
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }
            return ifcType;
        }


        /// <summary>
        /// Works like GetIfcStairType, but for stair flights.
        /// </summary>
        internal static IIfcStairFlightType GetIfcStairFlightType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;

            // The == on the dynamic predefinedType is resolved at run time against the enum type
            // of PredefinedType.
            IIfcStairFlightType ifcType = GetEntity<IIfcStairFlightType>(model, type => type.Name.Equals(name)
                && type.Description.Equals(description)
                && type.Tag.Equals(tag)
                && type.ElementType.Equals(elementType)
                && (predefinedType == null || type.PredefinedType == predefinedType)
            );

            if (ifcType == null)
            {
                ifcType = CreateNewElement<IIfcStairFlightType, IfcStairFlightType>(model, ent =>
                {
                    // Assign the parameter attributes, although they may be null, here no checks performed regarding null values
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }
            // Either the matching entity or the new one is returned.
            return ifcType;
        }

    }
}
