/*
 * Finds or creates IFC fastener and plate type entities in an xbim model, so that elements sharing
 * the same identifying values share one type object. Each method casts name, type description and
 * product mark from the supplied parameters into IFC label and text values. It then searches the
 * model through GetEntity and calls CreateNewElement only when nothing matches. Both work on the
 * same model passed in by the caller.
 */
using System;


using Xbim.Common.Step21;
using Xbim.Ifc2x3.PropertyResource;
using Xbim.IO;

using Xbim.Ifc;

using Xbim.Ifc4.Interfaces;

using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.TimeSeriesResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.Representation;
using Xbim.Ifc4.GeometricConstraintResource;

using Xbim.Ifc4.MaterialResource;
using Xbim.Ifc4.PropertyResource;

using Xbim.Ifc4.MeasureResource;

using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationDefinitionResource;
using Xbim.Ifc4.PresentationOrganizationResource;

using Xbim.Ifc4.ArchitectureDomain;

using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.SharedBldgServiceElements;
using Xbim.Ifc4.SharedComponentElements;
using Xbim.Ifc4.SharedFacilitiesElements;

using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.QuantityResource;
namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcFastenerType GetIfcFastenerType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            // The casts turn the raw parameter values into IFC measure types, so the Equals checks
            // in the search compare values of the same kind.
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;

            // A type is reused only if name, description, tag and element type all match. A null
            // predefinedType matches any stored predefined value; because the argument is dynamic,
            // the comparison is bound at runtime.
            IIfcFastenerType ifcFastenerType = GetEntity<IIfcFastenerType>(model, type =>
                type.Name.Equals(name)
                && type.Description.Equals(description)
                && type.Tag.Equals(tag)
                && type.ElementType.Equals(elementType)
                && (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );

            // The entity is created only when the search found nothing. Calling again with
            // identical values returns the existing entity instead of adding a duplicate.
            if (ifcFastenerType == null)
            {
                ifcFastenerType = CreateNewElement<IIfcFastenerType, IfcFastenerType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    // With a null predefinedType the new entity's PredefinedType is left at its
                    // default.
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }

            return ifcFastenerType;
        }

        /// <summary>
        /// Same find-or-create steps as the fastener method, applied to plate types; changes to the
        /// matching rules should be kept the same in both.
        /// </summary>
        internal static IIfcPlateType GetIfcPlateType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType)
        {
            IfcLabel name = (IfcLabel)entityParams.name;
            IfcText description = (IfcText)entityParams.typeDescription;
            IfcLabel tag = (IfcLabel)entityParams.productMark;

            IIfcPlateType ifcPlateType = GetEntity<IIfcPlateType>(model, type =>
                type.Name.Equals(name)
                && type.Description.Equals(description)
                && type.Tag.Equals(tag)
                && type.ElementType.Equals(elementType)
                && (predefinedType != null ? type.PredefinedType == predefinedType : true)
            );

            if (ifcPlateType == null)
            {
                ifcPlateType = CreateNewElement<IIfcPlateType, IfcPlateType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    if (predefinedType != null)
                        ent.PredefinedType = predefinedType;
                });
            }

            return ifcPlateType;
        }
    }
}
