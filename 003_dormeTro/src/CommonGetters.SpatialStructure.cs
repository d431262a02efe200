/*
 * Finds or creates IFC spatial-structure and relation entities in an IfcStore: sites, buildings,
 * storeys, element assemblies, postal addresses, opening fill relations, and product shapes that
 * reach a representation map. Every lookup passes a predicate to GetEntity, and the result depends
 * on what that returns; some methods create an entity when nothing matches, while others return
 * null. A new site, building or storey each gets its own zero axis placement. A building's
 * placement is relative to its site's, and a storey's to its building's, so the site must exist
 * before the building and the building before the storey.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using System.Linq;

namespace dormeTro
{
    public partial class CommonGetters
    {
        static readonly double tolerance = 0.000000001;

        #region get entities

        /// <summary>
        /// Walks three links: a mapped item whose source is the map, then a shape representation
        /// whose first item is that mapped item, then a product shape whose first representation is
        /// that representation. Only the first element of each list is compared, so a match in a
        /// later position is not found.
        /// </summary>
        internal static IIfcProductDefinitionShape GetProductDefinitionShapeByMap(IfcStore model, IIfcRepresentationMap representationMap)
        {
            IIfcMappedItem mappedItem = GetEntity(model, (IIfcMappedItem item) =>
            {
                return item.MappingSource == representationMap;
            });

            IIfcShapeRepresentation shapeRepresentation = GetEntity(model, (IIfcShapeRepresentation shape) =>
            {
                return shape.Items.FirstOrDefault() == mappedItem;
            });

            IIfcProductDefinitionShape result = GetEntity(model, (IIfcProductDefinitionShape shape) =>
            {
                return shape.Representations.FirstOrDefault() == shapeRepresentation;
            });

            return result;
        }

        /// <summary>
        /// Same chain as GetProductDefinitionShapeByMap, but the mapped item must also use this
        /// exact transformation operator. When no such mapped item exists, the later searches are
        /// skipped and null is returned.
        /// </summary>
        internal static IIfcProductDefinitionShape GetProductDefinitionShapeByMapAndOperator(IfcStore model, IIfcRepresentationMap representationMap, IIfcCartesianTransformationOperator3D transformationOperator)
        {
            IIfcProductDefinitionShape result = null;

            IIfcMappedItem mappedItem = GetEntity(model, (IIfcMappedItem item) =>
            {
                return item.MappingSource == representationMap && item.MappingTarget == transformationOperator;
            });

            if (mappedItem != null)
            {
                IIfcShapeRepresentation shapeRepresentation = GetEntity(model, (IIfcShapeRepresentation shape) =>
                {
                    return shape.Items.FirstOrDefault() == mappedItem;
                });
                   
                result = GetEntity(model, (IIfcProductDefinitionShape shape) =>
                {
                    return shape.Representations.FirstOrDefault() == shapeRepresentation;
                });
            }

            return result;
        }

        /// <summary>
        /// Swaps the caller's representation through the ref parameter. With reflection it becomes
        /// the result of GetReflectedShapeRepresentation. Otherwise it is replaced only when a map
        /// uses it, so the caller then holds a separate entity from the one the map refers to.
        /// </summary>
        internal static void ProcessReflection(IfcStore model, ref IIfcShapeRepresentation representation, bool reflection)
        {
            if (reflection)
                representation = GetReflectedShapeRepresentation(model, representation);
            else
            {
                // The new representation shares the same item entities. Unset identifier and type
                // are passed as null.
                if(IsRepresentationUsedByMap(model, representation))
                    representation = NewIfcShapeRepresentation(model, representation.Items.ToArray(), representation.RepresentationIdentifier.HasValue ? (string)representation.RepresentationIdentifier.Value : null, representation.RepresentationType.HasValue ? (string)representation.RepresentationType.Value : null);
            }
        }

        internal static IIfcElementAssembly NewIfcElementAssembly(IfcStore model, string name, string description)
        {
            return CreateNewElement<IIfcElementAssembly, IfcElementAssembly>(model, (IIfcElementAssembly result) =>
            {
                result.Name = name;
                result.Description = description;
            });
        }

        /// <summary>
        /// Get-or-create by name. A site is created only when no existing site's name equals the
        /// label.
        /// </summary>
        internal static IIfcSite GetIfcSite(IfcStore model, IfcLabel name)
        {
            IIfcSite result = GetEntity(model, (IIfcSite site) =>
            {
                return site.Name.Equals(name);
            });

            if (result == null)
                return NewIfcSite(model, name);
            else
                return result;
        }

        internal static IIfcSite NewIfcSite(IfcStore model, string name)
        {
            IIfcAxis2Placement3D ax2Placement3D = GetZeroIfcAxis2Placement3D(model);
            // A null relative placement makes the site's placement the root of the placement
            // chain.
            IIfcLocalPlacement placement = GetIfcLocalPlacement(model, ax2Placement3D, null);

            return CreateNewElement<IIfcSite, IfcSite>(model, (IIfcSite ent) =>
            {
                ent.Name = name;
                ent.CompositionType = IfcElementCompositionEnum.ELEMENT;
                ent.ObjectPlacement = placement;
            });
        }

        internal static IIfcBuilding NewIfcBuilding(IfcStore model, string name, IIfcSite site)
        {
            IIfcAxis2Placement3D ax2Placement3D = GetZeroIfcAxis2Placement3D(model);
            // site must be non-null, since its ObjectPlacement is read here to anchor the
            // building.
            IIfcLocalPlacement buildingPlacement = GetIfcLocalPlacement(model, ax2Placement3D, site.ObjectPlacement);

            return CommonCreators.CreateNewElement<IIfcBuilding, IfcBuilding>(model, (IIfcBuilding ent) =>
            {
                ent.Name = name;
                ent.CompositionType = IfcElementCompositionEnum.ELEMENT;
                ent.ObjectPlacement = buildingPlacement;
            });
        }

        /// <summary>
        /// Lookup only: returns null when no storey has this name, unlike GetIfcSite, which creates
        /// one.
        /// </summary>
        internal static IIfcBuildingStorey GetIfcBuildingStorey(IfcStore model, string name)
        {
            IIfcBuildingStorey result = GetEntity(model, (IIfcBuildingStorey ent) =>
            {
                return ent.Name == (IfcLabel)name;
            });

            return result;
        }

        internal static IIfcBuildingStorey NewIfcBuildingStorey(IfcStore model, string name, double elevation, IIfcBuilding building)
        {
            IIfcAxis2Placement3D ax2Placement3D = GetZeroIfcAxis2Placement3D(model);
            IIfcLocalPlacement storeyPlacement = GetIfcLocalPlacement(model, ax2Placement3D, building.ObjectPlacement);

            return CommonCreators.CreateNewElement<IIfcBuildingStorey, IfcBuildingStorey>(model, (IIfcBuildingStorey ent) =>
            {
                ent.Name = name;
                // Elevation is stored as given, while the storey's placement itself stays at the
                // zero origin relative to the building.
                ent.Elevation = elevation;
                ent.CompositionType = IfcElementCompositionEnum.ELEMENT;
                ent.ObjectPlacement = storeyPlacement;
            });
        }


        internal static IIfcPostalAddress GetIfcPostalAddress(IfcStore model, IfcLabel addressLines)
        {
            IIfcPostalAddress result = GetEntity(model, (IIfcPostalAddress adr) =>
            {
                // Matches any address that contains this line among its lines. A newly created
                // address holds only this one line.
                return adr.AddressLines.Contains(addressLines);
            });

            if (result == null)
                result = CreateNewElement<IIfcPostalAddress, IfcPostalAddress>(model, (IIfcPostalAddress ent) =>
                {
                    ent.AddressLines.Add(addressLines);
                });

            return result;
        }

        #endregion

        #region get elements

        internal static IIfcRelFillsElement NewIfcRelFillsElement(IfcStore model, IIfcOpeningElement relatingOpeningElement, IIfcElement relatedBuildingElement, string name = "", string description = "")
        {
            return CreateNewElement<IIfcRelFillsElement, IfcRelFillsElement>(model, (IIfcRelFillsElement ent) =>
            {
                ent.RelatingOpeningElement = relatingOpeningElement;
                ent.RelatedBuildingElement = relatedBuildingElement;
                // Empty strings leave Name and Description unset rather than setting them to empty
                // labels. A null argument would throw here, because Length is read directly.
                if(name.Length > 0)
                    ent.Name = name;
                if (description.Length > 0)
                    ent.Description = description;
            });
        }

        #endregion

        #region conversions

        internal static XbimVector3D DirToVec(IIfcDirection dir)
        {
            // A missing direction gives a default-constructed vector instead of failing. Otherwise
            // the components are copied as X, Y and Z.
            if (dir == null)
                return new XbimVector3D();
            else
                return new XbimVector3D(dir.X, dir.Y, dir.Z);
        }

        #endregion
    }
}
