/*
 * Converts face sets into faceted B-rep bodies inside one transaction and either attaches them to
 * an assembly part or creates a standalone product from them. When a linked surface id is given,
 * the same geometry is also emitted as a recess opening through the out parameter.
 */
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace dormeTro
{
    internal class BuildingElement
    {
        /// <summary>
        /// Returns null when the geometry was taken by an assembly part; opening stays null unless
        /// idLinkSurface is non-zero.
        /// </summary>
        internal static IIfcProduct CreateBuildingElement(IfcStore model, ManagedEntityParams entityParams, ManagedFacesSetArray facesSetArray, out IIfcProduct opening, long idLinkSurface)
        {
            using (ITransaction txn = model.BeginTransaction("Create building element"))
            {
                // Create BuildingElement
                List<IIfcRepresentationItem> itemSet = new List<IIfcRepresentationItem>(facesSetArray.Count);
                foreach (ManagedFacesSet facesSet in facesSetArray)
                {
                    // Each face set becomes its own closed shell and faceted B-rep, shaded with
                    // that set's color, so one product can carry several differently colored
                    // bodies.
                    IIfcClosedShell ifcClosedShell = CommonGetters.GetIfcClosedShell(model, facesSet.GetAllFaces());
                    IIfcRepresentationItem representationItem = CommonGetters.GetIfcFacetedBrep(model, ifcClosedShell);
                    IfcManagedExporter.SetSurfaceShading(model, ref representationItem, facesSet.Color, 0);
                    itemSet.Add(representationItem);
                }

                List<IIfcShapeRepresentation> shapeRepresentation = CommonGetters.GetIfcShapeRepresentationList(model, itemSet.ToArray(), "Body", "Brep");
                IIfcProduct ifcProduct;
                // The assembly call runs only for assembly entities with a positive block
                // reference id; when it reports success, the geometry belongs to that part and no
                // separate product is created.
                if(entityParams.isAssembly && entityParams.blockReferenceId > 0 && 
                        entityParams.ifcManagedExporter.Assembly.addRepresentationPart(model, entityParams.blockReferenceId, shapeRepresentation, entityParams))
                {
                    ifcProduct = null;
                }
                else
                {
                    string name = $"{entityParams.typeDescription} {entityParams.productMark}{(entityParams.reflection ? "Refl" : "")}";
                    IIfcProductDefinitionShape productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, shapeRepresentation, entityParams);
                    ifcProduct = CommonCreators.CreateElement(model, entityParams, name, productDefinitionShape);
                }

                if (idLinkSurface != 0)
                {
                    // This changes entityParams itself, so the caller's params describe an opening
                    // from here on; the opening is created even when no product was made above.
                    entityParams.SetClassType("IfcOpeningElement", IfcSharedEnums.IfcTypeEnum.IfcOpeningElement);

                    // For IFC4x3 a new representation list is built from the same items rather
                    // than reusing the list already given to the product above.
                    if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc4x3)
                    {
                        shapeRepresentation = CommonGetters.GetIfcShapeRepresentationList(model, itemSet.ToArray(), "Body", "Brep");
                    }
                    IIfcProductDefinitionShape productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, shapeRepresentation, entityParams);

                    opening = CommonCreators.CreateElement(model, entityParams, "Recess", productDefinitionShape);
                    if (opening != null)
                    {
                        IIfcOpeningElement openingElement = opening as IIfcOpeningElement;
                        // The type check guards the cast, so the RECESS predefined type is set
                        // only when the created element really is an opening element.
                        if (openingElement != null)
                        {
                            openingElement.PredefinedType = IfcOpeningElementTypeEnum.RECESS;
                        }
                    }

                }
                else
                {
                    opening = null;
                }

                txn.Commit();
                return ifcProduct;
            }
        }
    }
}
