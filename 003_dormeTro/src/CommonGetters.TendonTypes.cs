/*
 * Finds or creates IFC4 tendon types and tendon anchor types in an xbim model. Each method builds
 * name, description and tag from the entity parameters, asks GetEntity for a type whose name,
 * description, tag and element type match, and calls CreateNewElement with the same values only
 * when no match comes back. A null predefinedType matches any existing predefined type and leaves
 * the new entity's value unset.
 */
using System;
using System.Security.Policy;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcTendonType GetIfcTendonType(
       IfcStore model, ManagedEntityParams entityParams,
       IfcLabel elementType, dynamic predefinedType)
        {
            var name = (IfcLabel)entityParams.name;
            var description = (IfcText)entityParams.typeDescription;
            var tag = (IfcLabel)entityParams.productMark;

            var result = GetEntity<IIfcTendonType>(model,
              delegate (IIfcTendonType type)
              {
                  // predefinedType is dynamic, so the == below is bound at runtime against the
                  // PredefinedType enum; a null argument short-circuits this check.
                  return type.Name.Equals(name)
                      && type.Description.Equals(description)
                      && type.Tag.Equals(tag)
                      && type.ElementType.Equals(elementType)
                       && (!(predefinedType != null) || type.PredefinedType == predefinedType);
              });

            // Creating only on a miss lets calls with equal parameters reuse one model entity.
            if (result == null)
                result = CreateNewElement<IIfcTendonType,
                    Xbim.Ifc4.StructuralElementsDomain.IfcTendonType>(model,
                delegate (IIfcTendonType ent)
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // Skipping the assignment on null keeps the created type in line with the
                    // search, which ignored predefined type.
                    if (predefinedType != null) ent.PredefinedType = predefinedType;
                });
            return result;
        }
        /// <summary>
        /// Same find-or-create steps as GetIfcTendonType, applied to tendon anchor types.
        /// </summary>
        internal static IIfcTendonAnchorType GetIfcTendonAnchorType(
       IfcStore model, ManagedEntityParams entityParams,
       IfcLabel elementType, dynamic predefinedType)
        {
            var name = (IfcLabel)entityParams.name;
            var description = (IfcText)entityParams.typeDescription;
            var tag = (IfcLabel)entityParams.productMark;

            var result = GetEntity<IIfcTendonAnchorType>(model,
              delegate (IIfcTendonAnchorType type)
              {
                  return type.Name.Equals(name)
                      && type.Description.Equals(description)
                      && type.Tag.Equals(tag)
                      && type.ElementType.Equals(elementType)
                       && (!(predefinedType != null) || type.PredefinedType == predefinedType);
              });

            // Repeats the miss-only creation, so an existing matching anchor type is returned
            // unchanged.
            if (result == null)
                result = CreateNewElement<IIfcTendonAnchorType,
                    Xbim.Ifc4.StructuralElementsDomain.IfcTendonAnchorType>(model,
                delegate (IIfcTendonAnchorType ent)
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    if (predefinedType != null) ent.PredefinedType = predefinedType;
                });
            return result;
        }    }

}
