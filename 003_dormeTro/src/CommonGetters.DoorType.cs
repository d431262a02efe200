/*
 * Finds or creates an IFC door type whose name, description and tag come from the entity
 * parameters, so entities with identical type data share one door type entity.
 */
using System;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.SharedBldgElements;
using IfcMaterialSelect = Xbim.Ifc4.MaterialResource.IfcMaterialSelect;

namespace dormeTro;

public partial class CommonGetters
{
    internal static IIfcDoorType GetIfcDoorType(
         IfcStore model, 
         ManagedEntityParams entityParams, 
         IfcLabel elementType, 
         dynamic predefinedType, 
         dynamic operationType
      )
      {
         var name = (IfcLabel)entityParams.name;
         var description = (IfcText)entityParams.typeDescription;
         var tag = (IfcLabel)entityParams.productMark;

         // A match requires equal name, description, tag, element type and operation type, with
         // ParameterTakesPrecedence false. A null predefinedType matches any stored value. Both
         // enum arguments are dynamic, so schema enum values pass through unchanged.
         var entity = GetEntity(model,
            (IIfcDoorType type) => {
               return ((type.Name.Equals(name)) &&
                       (type.Description.Equals(description)) &&
                       (type.Tag.Equals(tag)) &&
                       (type.ElementType.Equals(elementType)) &&
                       (predefinedType != null ? (type.PredefinedType == predefinedType) : true) &&
                       (type.OperationType == operationType) &&
                       (type.ParameterTakesPrecedence == false));
            }
         );

         // Create the door type if we did not find it
         //
         if(entity == null)
         {
            // A new type mirrors the search criteria, so a later call with the same arguments
            // finds it; a null predefinedType is left unset.
            entity = CreateNewElement<IIfcDoorType, IfcDoorType>(model, (IIfcDoorType ent) => {
               // Name and properties
               //
               ent.Name = name;
               ent.Description = description;
               ent.Tag = tag;
               ent.ElementType = elementType;
               if (predefinedType != null) ent.PredefinedType = predefinedType;
               ent.OperationType = operationType;
               ent.ParameterTakesPrecedence = false;
            });
         }
         return entity;
    }
   }
