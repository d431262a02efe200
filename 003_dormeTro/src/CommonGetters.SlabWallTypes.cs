/*
 * Finds or creates shared slab and wall type definitions in an IFC model, so elements with the
 * same identifying values reuse one type object instead of producing duplicates. Each getter reads
 * the name, type description and product mark from the entity parameters. It then searches the
 * model with GetEntity and, when nothing matches, builds a new type with CreateNewElement using
 * those same values.
 */
using System;
using Xbim.Ifc;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.IfcGeoModelResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.SharedBldgElements;

namespace dormeTro
{
    public partial class CommonGetters { 

        /// <summary>
        /// A type only matches when name, description, tag and element type all match; a null
        /// predefinedType makes any predefined type match.
        /// </summary>
        internal static IIfcSlabType GetIfcSlabType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;
            // predefinedType is dynamic, so the == comparison is resolved at runtime against the
            // type's PredefinedType.
            IIfcSlabType defineType = GetEntity<IIfcSlabType>(model, type => type.Name.Equals(name)
                && type.Description.Equals(description)
                && type.Tag.Equals(tag)
                && type.ElementType.Equals(elementType)
                && ((predefinedType != null) ? type.PredefinedType == predefinedType : true));
            // create a new type if compatible one is not found
            if (defineType == null)
            {
                defineType = CreateNewElement<IIfcSlabType, IfcSlabType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // With no predefinedType the new type keeps its default PredefinedType, and
                    // later null-predefined lookups can still match it.
                    if (predefinedType != null) ent.PredefinedType = predefinedType;
                });
            }
            return defineType;
        }
        /// <summary>
        /// Uses the same match-or-create steps as GetIfcSlabType, applied to wall types.
        /// </summary>
        internal static IIfcWallType GetIfcWallType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;
            IIfcWallType defineType = GetEntity<IIfcWallType>(model, type => type.Name.Equals(name)
                && type.Description.Equals(description)
                && type.Tag.Equals(tag)
                && type.ElementType.Equals(elementType)
                 && ((predefinedType != null) ? type.PredefinedType == predefinedType : true));
            // create a new type if compatible one is not found
            if (defineType == null)
            {
                defineType = CreateNewElement<IIfcWallType, IfcWallType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // Written only when given, like the slab case, so the lookup and the stored
                    // values agree.
                    if (predefinedType != null) ent.PredefinedType = predefinedType;
                });
            }
            return defineType;
        }
    }
}
