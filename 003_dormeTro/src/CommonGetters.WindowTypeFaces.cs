/*
 * Get-or-create helpers for IFC4 entities in an IfcStore model. Each Get method searches the model
 * with GetEntity, using a predicate over the attributes it would set. Only when nothing matches
 * does it call CreateNewElement with an initializer that sets those same attributes. New methods
 * always create. An isNew argument skips the search. The topology helpers chain together: a poly
 * loop becomes the bound of a face bound, which becomes the single bound of a face.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc4;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationDefinitionResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.QuantityResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.TopologyResource;

namespace dormeTro
{
    public partial class CommonGetters
    {
        #region ================================================  IfcProject Base Instances  START
        #region 액터 엔터티
        /// <summary>
        /// Reuses an existing window type only when name, description, tag, element type and
        /// partitioning type all match and ParameterTakesPrecedence is false. predefinedType is
        /// compared only when it is non-null. A null value therefore matches any stored predefined
        /// type and leaves it unset on a new entity.
        /// </summary>
        internal static IIfcWindowType GetIfcWindowType(IfcStore model, ManagedEntityParams entityParams, IfcLabel elementType, dynamic predefinedType, dynamic partitioningType)
        {
            IfcLabel name = entityParams.name;
            IfcText description = entityParams.typeDescription;
            IfcLabel tag = entityParams.productMark;

            // The predicate compares against the local copies taken from entityParams, so fields
            // read later are not part of the match.
            IIfcWindowType result = GetEntity<IIfcWindowType>(model, type => type.Name.Equals(name) && type.Description.Equals(description) && type.Tag.Equals(tag) && type.ElementType.Equals(elementType) && ((predefinedType != null) ? type.PredefinedType == predefinedType : true) && type.PartitioningType == partitioningType && type.ParameterTakesPrecedence == (IfcBoolean)false);
            if (result == null)
            {
                result = CreateNewElement<IIfcWindowType, Xbim.Ifc4.SharedBldgElements.IfcWindowType>(model, ent =>
                {
                    ent.Name = name;
                    ent.Description = description;
                    ent.Tag = tag;
                    ent.ElementType = elementType;
                    if (predefinedType != null) ent.PredefinedType = predefinedType;
                    ent.PartitioningType = partitioningType;
                    ent.ParameterTakesPrecedence = (IfcBoolean)false;
                });
            }
            return result;
        }

        /// <summary>
        /// Finds the relation by its relating type, so every caller passing the same type gets the
        /// same relation entity back.
        /// </summary>
        internal static IIfcRelDefinesByType GetIfcRelDefinesByType(IfcStore model, IIfcTypeObject relatingType)
        {
            IIfcRelDefinesByType result = GetEntity<IIfcRelDefinesByType>(model, relDefines => relDefines.RelatingType == relatingType);
            if (result == null)
            {
                result = CreateNewElement<IIfcRelDefinesByType, Xbim.Ifc4.Kernel.IfcRelDefinesByType>(model, ent =>
                {
                    ent.RelatingType = relatingType;
                });
            }
            return result;
        }
        #endregion
        #endregion  ================================================  IfcProject Base Instances  END


        #region ================================================  geometry START

        /// <summary>
        /// InnerRadius is set only for positive values, because IfcPositiveLengthMeasure must be
        /// positive. Zero or negative leaves it unset. Null start or end parameters leave those
        /// attributes empty.
        /// </summary>
        private static IIfcSweptDiskSolid NewIfcSweptDiskSolid(IfcStore model, IIfcCurve directrix, double radius, double innerRadius, double? startParam, double? endParam)
        {
            return CreateNewElement<IIfcSweptDiskSolid, Xbim.Ifc4.GeometricModelResource.IfcSweptDiskSolid>(model, ent =>
            {
                ent.Directrix = directrix;
                ent.Radius = (IfcPositiveLengthMeasure)radius;
                if (innerRadius > 0.0) ent.InnerRadius = (IfcPositiveLengthMeasure)innerRadius;
                ent.StartParam = (IfcParameterValue?)startParam;
                ent.EndParam = (IfcParameterValue?)endParam;
            });
        }

        /// <summary>
        /// A match requires the same directrix instance, compared with ==, plus equal radius, inner
        /// radius and start and end parameters.
        /// </summary>
        internal static IIfcSweptDiskSolid GetIfcSweptDiskSolid(IfcStore model, IIfcCurve directrix, double radius, double innerRadius, double startParam, double endParam)
        {
            IIfcSweptDiskSolid result = GetEntity<IIfcSweptDiskSolid>(model, solid => solid.Directrix == directrix && solid.Radius == (IfcPositiveLengthMeasure)radius && solid.InnerRadius == (IfcPositiveLengthMeasure)innerRadius && solid.StartParam == (IfcParameterValue)startParam && solid.EndParam == (IfcParameterValue)endParam);
            if (result == null) return NewIfcSweptDiskSolid(model, directrix, radius, innerRadius, startParam, endParam);
            return result;
        }

        /// <summary>
        /// Appends the points in the given order; the order fixes the loop's direction.
        /// </summary>
        internal static IIfcPolyLoop NewIfcPolyLoop(IfcStore model, IIfcCartesianPoint[] polygon)
        {
            return CreateNewElement<IIfcPolyLoop, Xbim.Ifc4.TopologyResource.IfcPolyLoop>(model, ent =>
            {
                ent.Polygon.AddRange(polygon);
            });
        }

        /// <summary>
        /// Same as the array overload, but takes a list of points.
        /// </summary>
        internal static IIfcPolyLoop NewIfcPolyLoop(IfcStore model, List<IIfcCartesianPoint> polygon)
        {
            return CreateNewElement<IIfcPolyLoop, Xbim.Ifc4.TopologyResource.IfcPolyLoop>(model, ent =>
            {
                ent.Polygon.AddRange(polygon);
            });
        }

        /// <summary>
        /// An existing loop is reused only if it has the same points in the same order. A rotated
        /// or reversed list of the same points counts as different and creates a new loop.
        /// </summary>
        internal static IIfcPolyLoop GetIfcPolyLoop(IfcStore model, IIfcCartesianPoint[] polygon, bool isNew = false)
        {
            if (isNew) return NewIfcPolyLoop(model, polygon);

            IIfcPolyLoop result = GetEntity<IIfcPolyLoop>(model, polyloop => polyloop.Polygon.SequenceEqual(polygon));
            if (result == null) return NewIfcPolyLoop(model, polygon);
            return result;
        }

        internal static IIfcPolyLoop GetIfcPolyLoop(IfcStore model, List<IIfcCartesianPoint> polygon, bool isNew = false)
        {
            if (isNew) return NewIfcPolyLoop(model, polygon);

            IIfcPolyLoop result = GetEntity<IIfcPolyLoop>(model, polyloop => polyloop.Polygon.SequenceEqual(polygon));
            if (result == null) return NewIfcPolyLoop(model, polygon);
            return result;
        }

        internal static IIfcFaceBound NewIfcFaceBound(IfcStore model, IIfcLoop bound, bool orientation)
        {
            return CreateNewElement<IIfcFaceBound, Xbim.Ifc4.TopologyResource.IfcFaceBound>(model, ent =>
            {
                ent.Bound = bound;
                ent.Orientation = orientation;
            });
        }

        /// <summary>
        /// Reuses a face bound only when both the loop and the orientation flag match.
        /// </summary>
        internal static IIfcFaceBound GetIfcFaceBound(IfcStore model, IIfcLoop bound, bool orientation, bool isNew = false)
        {
            if (isNew) return NewIfcFaceBound(model, bound, orientation);

            IIfcFaceBound result = GetEntity<IIfcFaceBound>(model, faceBound => faceBound.Bound == bound && faceBound.Orientation == (IfcBoolean)orientation);
            if (result == null) return NewIfcFaceBound(model, bound, orientation);
            return result;
        }

        internal static IIfcFace NewIfcFace(IfcStore model, IIfcFaceBound bounds)
        {
            return CreateNewElement<IIfcFace, Xbim.Ifc4.TopologyResource.IfcFace>(model, ent =>
            {
                ent.Bounds.Add(bounds);
            });
        }

        /// <summary>
        /// Only a face's first bound is compared, so any face whose first bound is this one is
        /// returned, even if it has more bounds.
        /// </summary>
        internal static IIfcFace GetIfcFace(IfcStore model, IIfcFaceBound bounds, bool isNew = false)
        {
            if (isNew) return NewIfcFace(model, bounds);

            IIfcFace result = GetEntity<IIfcFace>(model, face => face.Bounds.FirstOrDefault() == bounds);
            if (result == null) return NewIfcFace(model, bounds);
            return result;
        }
        #endregion  ================================================  geometry END
    }
}
