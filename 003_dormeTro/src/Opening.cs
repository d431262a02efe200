/*
 * Builds an opening or recess element from a parametric solid, with each of the two methods
 * working in its own transaction. Both gather representation items from the solid, wrap them in a
 * Body shape representation and a product definition shape, and create an element named after the
 * entity's type description and product mark. When the created product is an IIfcOpeningElement,
 * they also set its predefined type and object type. CreateOpening collects items with
 * GetParametricSolidLinkedItem. CreateOpening2 first switches the entity's class to
 * IfcOpeningElement, extends the sub-entities of cutting profiles, and collects items with
 * GetParametricSolidRepresentationItems.
 */
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;

namespace dormeTro
{
    internal class Opening
    {
        internal static IIfcProduct CreateOpening(IfcStore model, ManagedEntityParams entityParams,
                    ManagedParametricSolid parSolidSubEntCollection, bool recess)
        {
            using (ITransaction transaction = model.BeginTransaction("Create an opening"))
            {
                //
                // Collect IfcRepresentationItems
                //
                var myRepresentationItems = new List<IIfcRepresentationItem>();
                // The collector also returns the shape type, which becomes the representation type
                // on the next step.
                CommonGetters.GetParametricSolidLinkedItem(model, parSolidSubEntCollection, myRepresentationItems, out string shapeType);
                //
                // Shape representation List
                //
                var shapeRepList = CommonGetters.GetIfcShapeRepresentationList(model, myRepresentationItems.ToArray(), "Body", shapeType);
                //
                // Product definition Shape
                //
                var productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, shapeRepList, entityParams, null);
                //
                // IfcOpeningElement
                //
                string openingName = string.Format("{0} {1} {2}",
                                        recess ? "Recess for " : "Opening for ",
                                        entityParams.typeDescription,
                                        entityParams.productMark);
                // The name's prefix already ends in a space and the format adds another, so recess
                // with "Wall" and "W1" gives "Recess for  Wall W1".
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, openingName, productDefinitionShape);
                IIfcOpeningElement ifcOpening = ifcProduct as IIfcOpeningElement;
                // CreateElement returns a general product, so opening-specific fields are set only
                // when it is actually an opening element. Otherwise the product is returned
                // unchanged.
                if (ifcOpening != null)
                {
                    // recess selects RECESS, and any other value selects OPENING. ObjectType
                    // repeats the same generated name.
                    ifcOpening.PredefinedType = recess ? IfcOpeningElementTypeEnum.RECESS : IfcOpeningElementTypeEnum.OPENING;
                    ifcOpening.ObjectType = openingName;
                }

                // Commit happens only after the opening fields are set, so they are included in
                // the committed transaction.
                transaction.Commit();
                return ifcProduct;
            }
        }

        internal static IIfcProduct CreateOpening2(IfcStore model, ManagedEntityParams entityParams,
                    ManagedParametricSolid parSolidSubEntCollection, bool recess)
        {
            // This runs before the transaction and changes entityParams, so the class setting is
            // in place for every step that follows.
            entityParams.SetClassType(model, "IfcOpeningElement", IfcSharedEnums.IfcTypeEnum.IfcOpeningElement);
            if (entityParams.isCuttingProfile)
            {
                // Sub-entities are extended only for cutting profiles, and before collection, so
                // the items gathered below already reflect the extension.
                parSolidSubEntCollection.ExtendSubEnts();
            }

            using (ITransaction transaction = model.BeginTransaction("Create an opening"))
            {
                //
                // Collect IfcRepresentationItems
                //
                var myRepresentationItems = new List<IIfcRepresentationItem>();
                // This uses the same collector as ParametricSolid, and its null last argument is
                // passed through unchanged.
                CommonGetters.GetParametricSolidRepresentationItems(model, parSolidSubEntCollection, myRepresentationItems, out string shapeType, null);
                //
                // Shape representation List
                //
                var shapeRepList = CommonGetters.GetIfcShapeRepresentationList(model, myRepresentationItems.ToArray(), "Body", shapeType);
                //
                // Product definition Shape
                //
                var productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, shapeRepList, entityParams, null);
                //
                // IfcOpeningElement
                //
                string openingName = string.Format("{0} {1} {2}",
                                        recess ? "Recess for " : "Opening for ",
                                        entityParams.typeDescription,
                                        entityParams.productMark);
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, openingName, productDefinitionShape);
                IIfcOpeningElement ifcOpening = ifcProduct as IIfcOpeningElement;
                // As in CreateOpening, opening fields are written only when the cast succeeds.
                if (ifcOpening != null)
                {
                    ifcOpening.PredefinedType = recess ? IfcOpeningElementTypeEnum.RECESS : IfcOpeningElementTypeEnum.OPENING;
                    ifcOpening.ObjectType = openingName;
                }

                transaction.Commit();
                return ifcProduct;
            }
        }
    }
}
