/*
 * Turns a parametric solid collection into one IFC product. Before any transaction,
 * CreateParametricSolid merges modifier sub-entities, writes the placement matrix to the static
 * CommonGetters.pMatrix, applies changes for doors and spaces plus support attributes, and reads
 * the material. Inside the transaction it collects representation items and returns null if there
 * are none. It then records excluded representations, separates faceted breps when the entity is
 * reflected, and builds the representation, product definition shape and element. The helpers
 * mutate entityParams and the sub-entity collection in place, so their order of calls decides what
 * the collection holds when items are collected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.IO;

namespace dormeTro
{
    internal class ParametricSolid
    {
        #region Ifc4

        internal static IIfcProduct CreateParametricSolid(IfcStore model, ManagedEntityParams entityParams,
                    ManagedParametricSolid parSolidSubEntCollection)
        {
            // Modifiers are merged first, so their subtractive sub-entities are already in the
            // collection when the colour is read and items are collected.
            AddModifiersSubEnts(entityParams, parSolidSubEntCollection);

            // The matrix is built here, before ChangesByEntityType, so it uses vX as it is at this
            // point.
            GetEntityMatrix(entityParams);
            ChangesByEntityType(entityParams, parSolidSubEntCollection);
            GetEntityMaterial(entityParams);
            //
            // Begin transaction and create products
            //
            using (ITransaction transaction = model.BeginTransaction("Create a parametric solid"))
            {
                //
                // Collect IfcRepresentationItems
                //
                var myRepresentationItems = new List<IIfcRepresentationItem>();
                // The collector fills the list and returns the shape type used for the Body
                // representation below.
                CommonGetters.GetParametricSolidRepresentationItems(model, parSolidSubEntCollection, myRepresentationItems, out string shapeType, null);
                // Returning here leaves the using block without Commit. Callers get null, and the
                // excluded-rep property set below is not added.
                if (myRepresentationItems.Count == 0) //no positive sub-entity !!!
                {
                    return null;
                }

                // This runs after collection, so it sees whatever CommonGetters._excluded_reps
                // holds at that point.
                AddExcludedReps(entityParams);

                // faceted breps Reflection extension
                List<IIfcFacetedBrep> facetedBreps = null;
                // For reflected entities, faceted breps are taken out of the Body item list and
                // handed separately to the product definition shape. If there are none, an empty
                // list is passed. When there is no reflection, null is passed.
                if (entityParams.reflection)
                {
                    facetedBreps = myRepresentationItems.OfType<IIfcFacetedBrep>().ToList();
                    myRepresentationItems.RemoveAll(item => item is IIfcFacetedBrep);
                }

                //
                // Shape representation List
                //
                var shapeRepList = CommonGetters.GetIfcShapeRepresentationList(model, myRepresentationItems.ToArray(), "Body", shapeType);
                //
                // Product definition Shape
                //
                var productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, shapeRepList, entityParams, facetedBreps);
                //
                // IfcProduct
                //
                string ifcName = string.Format("{0} {1}", entityParams.typeDescription, entityParams.productMark);
                // The element name is the type description and product mark separated by one
                // space, for example "Column C3".
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, ifcName, productDefinitionShape);
                transaction.Commit();
                return ifcProduct;
            }
        }

        /// <summary>
        /// Builds the placement matrix with rows vX, vZ × vX and vZ, and with the position in the
        /// fourth row with a 1 in its last column. The middle axis is rescaled only when vX and vZ
        /// have equal length within 1e-3 but the cross product does not. For vX = (2,0,0) and vZ =
        /// (0,0,2), the cross product is (0,4,0) with length 4 against 2, so it becomes (0,2,0).
        /// </summary>
        internal static void GetEntityMatrix(ManagedEntityParams entityParams)
        {
            XbimVector3D v1 = entityParams.vX;
            XbimVector3D v2 = entityParams.vZ;
            // vZ × vX gives the Y axis of a right-handed frame. For unit, perpendicular axes it is
            // already unit length, and the rescale below leaves it alone.
            XbimVector3D v3 = v2.CrossProduct(v1);

            if (Math.Abs(v1.Length - v2.Length) < 1e-3 && Math.Abs(v3.Length - v2.Length) > 1e-3)
                v3 = v3.Normalized() * v1.Length;

            XbimPoint3D p = entityParams.position;
            // The result goes into static shared state instead of being returned, so a later call
            // overwrites it.
            CommonGetters.pMatrix = new XbimMatrix3D(v1.X, v1.Y, v1.Z, 0,
                                                    v3.X, v3.Y, v3.Z, 0,
                                                    v2.X, v2.Y, v2.Z, 0,
                                                    p.X, p.Y, p.Z, 1);
        }

        /// <summary>
        /// Colours all modifier sub-entities like the main solid, lifts them by their modifier's Z
        /// position, and adds only the subtractive ones to the collection.
        /// </summary>
        internal static void AddModifiersSubEnts(ManagedEntityParams entityParams, ManagedParametricSolid parSolidSubEntCollection)
        {
            // color of first object (not group or array) in collection
            XbimColour color = new XbimColour();
            // The colour comes from the first sub-entity that is neither a group nor an array. If
            // there is none, the default XbimColour is used.
            foreach (ParametricSubEnt subEnt in parSolidSubEntCollection)
            {
                if (!(subEnt is ParametricGroup) && !(subEnt is ParametricArray))
                {
                    color = subEnt.GetXbimColor();
                    break;
                }
            }

            foreach (ParametricSolidEntity modifier in parSolidSubEntCollection._modifiers)
            {
                foreach (ParametricSubEnt subEnt in modifier.SubEnts)
                {
                    subEnt.SetColor(color);

                    // Only Z is shifted, so an origin at Z 10 under a modifier at Z 5 moves to Z
                    // 15, while X and Y stay the same.
                    subEnt.Origin = new XbimPoint3D(subEnt.Origin.X, subEnt.Origin.Y, subEnt.Origin.Z + modifier.Params.position.Z);

                    // Non-subtractive modifier sub-entities are still recoloured and moved, but
                    // they are not added to the collection.
                    if (subEnt.IsSubtraction)
                    {
                        parSolidSubEntCollection.AddSubEnt(subEnt);
                    }
                }
            }
        }

        /// <summary>
        /// Adds an "EXCLUDED_REPS" list under a "MS_SUPPORT_ATTRIBUTES" set only when excluded
        /// representations exist. Otherwise entityParams is left unchanged.
        /// </summary>
        internal static void AddExcludedReps(ManagedEntityParams entityParams)
        {
            if (CommonGetters._excluded_reps.Count > 0)
            {
                ManagedPropertyList propertyList = new ManagedPropertyList
                    ("EXCLUDED_REPS", CommonGetters._excluded_reps);

                // AddPropertySet returns the index that the list must be attached to.
                int setIndex = entityParams.propertySets.AddPropertySet("MS_SUPPORT_ATTRIBUTES", "");
                entityParams.propertySets.AddPropertyList(setIndex, propertyList);
            }
        }

        /// <summary>
        /// Always adds a "MS_SUPPORT_ATTRIBUTES" set, even if nothing is written into it. Only
        /// top-level text boxes and three named curves contribute, and each contributes a
        /// "&lt;Name&gt;_Position" list plus one "&lt;Name&gt;_&lt;param&gt;" property per
        /// parameter. A text box "Label" with parameter "Height" yields "Label_Position" and
        /// "Label_Height".
        /// </summary>
        internal static void AddRoomSupportAttributes(ManagedEntityParams entityParams, ManagedParametricSolid parSolidSubEntCollection)
        {
            int setIndex = entityParams.propertySets.AddPropertySet("MS_SUPPORT_ATTRIBUTES", "");
            foreach (ParametricSubEnt subEnt in parSolidSubEntCollection)
            {
                if (subEnt is ParametricTextBox)
                {
                    entityParams.propertySets.AddPropertyList(setIndex, new ManagedPropertyList(subEnt.Name + "_Position",
                        subEnt.Origin,
                        subEnt.Reference,
                        subEnt.Normal));
                    foreach (ManagedProperty param in subEnt.Params)
                    {
                        string name = subEnt.Name + "_" + param.name;
                        entityParams.propertySets.AddProperty
                            (setIndex, name, param.description, param.nominalValue, "", "");
                    }
                }
                else if (subEnt is ParametricCurve)
                {
                    // Curves with other names are ignored. The match is exact and case-sensitive.
                    if (subEnt.Name == "RoomRectCtg" || subEnt.Name == "underline" || subEnt.Name == "RoomNumCircle")
                    {
                        entityParams.propertySets.AddPropertyList(setIndex, new ManagedPropertyList(subEnt.Name + "_Position",
                            subEnt.Origin,
                            subEnt.Reference,
                            subEnt.Normal));
                        foreach (ManagedProperty param in subEnt.Params)
                        {
                            string name = subEnt.Name + "_" + param.name;
                            entityParams.propertySets.AddProperty
                                (setIndex, name, param.description, param.nominalValue, "", "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the support sub-entities from the identity matrix down. Each text or text box
        /// becomes an "MS_SUBENT" complex set with a Position list and its parameters, and each
        /// variable becomes one with its parameters only. Any other sub-entity type adds nothing.
        /// </summary>
        internal static void AddSupportAttributes(ManagedEntityParams entityParams, ManagedParametricSolid parSolidSubEntCollection)
        {
            List<ParametricSubEnt> subEnts = new List<ParametricSubEnt>();
            parSolidSubEntCollection.GetSupportSubEnts(subEnts, Xbim.Common.Geometry.XbimMatrix3D.Identity);
            foreach (ParametricSubEnt subEnt in subEnts)
            {
                if (subEnt is ParametricTextBox || subEnt is ParametricText)
                {
                    // The text-box test comes first, so a ParametricTextBox is typed "TEXTBOX"
                    // even though it also passed the combined check above.
                    string type = subEnt is ParametricTextBox ? "TEXTBOX" : "TEXT";
                    ManagedComplexPropertySet com = entityParams.propertySets.AddComplexPropertySet
                                ("MS_SUBENT", "", type);
                    // The Position list is built from origin, reference and normal, in that order.
                    com.AddPropertyRealList(new ManagedPropertyList("Position",
                                                                subEnt.Origin,
                                                                subEnt.Reference,
                                                                subEnt.Normal));
                    foreach (ManagedProperty param in subEnt.Params)
                    {
                        com.AddProperty(param.name, param.description,
                                        param.nominalValue, "", "");
                    }
                }
                else if (subEnt is ParametricVariable)
                {
                    ManagedComplexPropertySet com = entityParams.propertySets.AddComplexPropertySet
                                ("MS_SUBENT", "", "VAR");

                    foreach (ManagedProperty param in subEnt.Params)
                    {
                        com.AddProperty(param.name, param.description,
                                        param.nominalValue, "", "");
                    }
                }
            }
        }

        /// <summary>
        /// Applies changes by entity type, in order: support attributes for all types except
        /// spaces, a 180° flip for doors that need it, and the rebuild of certain spaces into one
        /// extrusion per group.
        /// </summary>
        internal static void ChangesByEntityType(ManagedEntityParams entityParams, ManagedParametricSolid parSolidSubEntCollection)
        {
            if (entityParams.ifcTypeDefault != IfcSharedEnums.IfcTypeEnum.IfcSpace)
            {
                AddSupportAttributes(entityParams, parSolidSubEntCollection);
            }

            if (entityParams.ifcTypeDefault == IfcSharedEnums.IfcTypeEnum.IfcDoor && CommonCreators.isNeedToTransformDoor(entityParams))
            {
                entityParams.vX = entityParams.vX.Negated();
                XbimMatrix3D matrix = Xbim.Common.Geometry.XbimMatrix3D.Identity;
                // A rotation of π about Z flips every sub-entity to match the reversed X axis.
                matrix.RotateAroundZAxis(Math.PI);
                parSolidSubEntCollection.TransformAllSubEnts(matrix, false);
            }

            // восстановление закрашенного помещения
            if (!entityParams.HasPropertyByMSName("AEC_PART_THICKNESS") &&
                    !(entityParams.HasPropertyByMSName("AEC_ROOM_HEIGHT") &&
                    entityParams.HasPropertyByMSName("AEC_ROOM_LENGTH") &&
                    entityParams.HasPropertyByMSName("AEC_ROOM_WIDTH")) &&
                    entityParams.ifcTypeDefault == IfcSharedEnums.IfcTypeEnum.IfcSpace)
            {
                // The depth defaults to 100. A RoomHeight value is parsed with the invariant
                // culture, so "2800" gives 2800, the decimal mark must be a point, and text that
                // is not a number throws.
                string roomHeight = entityParams.GetValueByAdvancedPropertyName("RoomHeight");
                double extrusionDepth = 100;
                if (roomHeight != null)
                {
                    extrusionDepth = Convert.ToDouble(roomHeight, CultureInfo.InvariantCulture);
                }
   
                // Room attributes are written before DeleteForSpace, so they are read from the
                // collection as it was before deletion.
                AddRoomSupportAttributes(entityParams, parSolidSubEntCollection);
                parSolidSubEntCollection.DeleteForSpace();

                foreach (ParametricSubEnt subEnt in parSolidSubEntCollection)
                {
                    // Each top-level group is rebuilt: every curve in it is moved into group
                    // coordinates by its own matrix, and all the segments are pooled into one
                    // outline.
                    if (subEnt is ParametricGroup)
                    {
                        ManagedCurveSegmentArray segmentsIn = new ManagedCurveSegmentArray();
                        XbimColour color = new XbimColour();

                        foreach (ParametricSubEnt item in (subEnt as ParametricGroup).subEnts)
                        {
                            if (item is ParametricCurve)
                            {
                                ParametricCurve pc = item as ParametricCurve;
                                XbimMatrix3D mForCurve = pc.GetMatrix3D();
                                // Each curve overwrites the colour, so the extrusion takes the
                                // last curve's colour. A group with no curves keeps the default
                                // colour and gets an empty outline.
                                color = pc.GetRealColor();

                                foreach (ManagedCurveSegmentBase segdata in pc.Curves)
                                {
                                    segdata.Transform(mForCurve);
                                    segmentsIn.Add(segdata);
                                }
                            }
                        }

                        (subEnt as ParametricGroup).subEnts.Clear();

                        // The replacement is a non-subtractive extrusion at the origin, extruded
                        // along +Z with +X as reference, to the room depth. Non-curve items in the
                        // group are dropped by the Clear above.
                        ParametricExtrusion pe = new ParametricExtrusion
                                                                        (origin: new XbimPoint3D(0, 0, 0),
                                                                        normal: new XbimVector3D(0, 0, 1),
                                                                        reference: new XbimVector3D(1, 0, 0),
                                                                        color: color,
                                                                        transperency: 0,
                                                                        segments: segmentsIn,
                                                                        depth: extrusionDepth,
                                                                        subtraction: false,
                                                                        bIsMirrored: false);
                        (subEnt as ParametricGroup).subEnts.AddSubEnt(pe);
                    }
                }
            }
        }

        /// <summary>
        /// Sets materialName only when an "IFCMATERIAL" property exists with a non-empty value.
        /// Otherwise any earlier materialName is kept.
        /// </summary>
        internal static void GetEntityMaterial(ManagedEntityParams entityParams)
        {
            ManagedProperty material = entityParams.propertySets.GetPropertyByName("IFCMATERIAL");

            if (material != null && !String.IsNullOrEmpty(material.nominalValue))
            {
                entityParams.materialName = material.nominalValue;
            }
        }
        #endregion
    }
}
