/*
 * Finds or creates railing and ramp flight type entities in an IFC model, and both methods follow
 * the same pattern. Name, description and tag come from the entity parameters. Together with the
 * element type, they must all equal an existing type's values for that type to be reused, and the
 * predefined type is compared only when one is given. When nothing matches, a new type is created
 * with those same values, so a later call with identical arguments finds it instead of creating a
 * duplicate.
 */
using System;
using Microsoft.Extensions.Logging;
using Xbim.Ifc;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.PresentationResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Common.Step21;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Common;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedComponentElements;
using System.Runtime.CompilerServices;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcRailingType GetIfcRailingType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            // The name, typeDescription and productMark parameters are cast to IFC label and text
            // values so they compare directly against the type's Name, Description and Tag.
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;

            var reqType = GetEntity(model, (IIfcRailingType type) =>
            {
                dynamic hasPredefinedType = false;
                if (type.Name.Equals(name) && type.Description.Equals(description) && type.Tag.Equals(tag) && type.ElementType.Equals(elementType))
                {
                    // A null predefinedType accepts any predefined type; otherwise the dynamic
                    // comparison is resolved at runtime against the type's enumeration value.
                    hasPredefinedType = (predefinedType != null);
                    return !hasPredefinedType || type.PredefinedType == predefinedType;
                }
                return false;
            });
            if (reqType == null)
            {
                reqType = CreateNewElement<IIfcRailingType, IfcRailingType>(model, (ent) =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;

                    // Without a predefined type, the new entity's PredefinedType is left at its
                    // default instead of being set.
                    if (predefinedType != null)
                    {
                        ent.PredefinedType = predefinedType;
                    }
                }
                );
            }
            return reqType;
        }

        /// <summary>
        /// Same lookup and creation rules as GetIfcRailingType, applied to ramp flight types.
        /// </summary>
        internal static IIfcRampFlightType GetIfcRampFlightType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;

            var reqType = GetEntity(model, (IIfcRampFlightType type) =>
            {
                dynamic hasPredefinedType = false;
                if (type.Name.Equals(name) && type.Description.Equals(description) && type.Tag.Equals(tag) && type.ElementType.Equals(elementType))
                {
                    hasPredefinedType = (predefinedType != null);
                    return !hasPredefinedType || type.PredefinedType == predefinedType;
                }
                return false;
            });
            if (reqType == null)
            {
                reqType = CreateNewElement<IIfcRampFlightType, IfcRampFlightType>(model, (ent) =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;

                    if (predefinedType != null)
                    {
                        ent.PredefinedType = predefinedType;
                    }
                }
                );
            }
            return reqType;
        }
    }
}
