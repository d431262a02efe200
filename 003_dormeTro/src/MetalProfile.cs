/*
 * Builds one metal-profile product inside a single model transaction. Each curve group becomes a
 * profile: one curve gives a closed area profile, and several curves give an outer boundary with
 * voids. The group profiles are used alone or merged into a composite profile, then extruded along
 * +Z by extrDepth from a zero placement. When clipping planes are given, the extrusion is cut by
 * one half-space per plane in a chain, and each result feeds the next cut. The final solid gets
 * surface shading and is wrapped in a Body shape representation, a product definition shape and an
 * element, and then the transaction is committed.
 */
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;

namespace dormeTro
{
    internal class MetalProfile
    {
        #region Ifc4

        /// <summary>
        /// Commit is reached only on the normal path, so if any builder call throws, control leaves
        /// the using block without committing.
        /// </summary>
        internal static IIfcProduct CreateMetalProfile(IfcStore model, ManagedEntityParams entityParams,
                    List<ManagedCurveGroup> curveGroup, double extrDepth, ManagedPlacementsArray clippingPlanes)
        {
            using (ITransaction transaction = model.BeginTransaction("Create building element"))
            {
                //
                // Profile
                //
                var ifcProfileDefs = new List<IIfcProfileDef>();
                foreach (ManagedCurveGroup groupCurve in curveGroup)
                {
                    // A group with no curves is skipped, so it adds no profile and does not count
                    // toward the single-versus-composite choice below.
                    int curveCounts = groupCurve.Count;
                    if (curveCounts == 0)
                        continue;

                    var curves = new List<IIfcCompositeCurve>();
                    // Each curve in the group is turned into its own composite curve, and the list
                    // keeps the group's order because the first entry is treated as the outer
                    // boundary.
                    for (int i = 0; i < curveCounts; i++)
                    {
                        var segments2D = CommonGetters.CollectIfcCompositeCurveSegments(model, groupCurve[i]);
                        var curve = CommonGetters.GetIfcCompositeCurve(model, segments2D, false);
                        curves.Add(curve);
                    }

                    IIfcProfileDef profileDef;
                    // With one curve the profile is a closed area. Otherwise the first curve is
                    // the outer boundary and the rest are voids: a group of three curves gives
                    // outer curves[0] with voids curves[1] and curves[2].
                    if (curveCounts == 1)
                    {
                        profileDef = CommonGetters.GetIfcArbitraryClosedProfileDef
                                    (model, IfcProfileTypeEnum.AREA, entityParams.productMark, curves.First());
                    }
                    else
                    {
                        IIfcCurve[] ifcCurve = curves.Skip(1).Cast<IIfcCurve>().ToArray();
                        profileDef = CommonGetters.GetIfcArbitraryProfileDefWithVoids
                                    (model, IfcProfileTypeEnum.AREA, entityParams.productMark, curves.First(), ifcCurve);
                    }
                    ifcProfileDefs.Add(profileDef);
                }

                IIfcProfileDef profile;
                // Exactly one group profile is used directly. Any other count, including zero when
                // every group was empty, goes to the composite branch with the array as it is.
                if (ifcProfileDefs.Count == 1)
                {
                    profile = ifcProfileDefs.First();
                }
                else
                {
                    profile = CommonGetters.GetIfcCompositeProfileDef(model,
                        IfcProfileTypeEnum.AREA,
                        entityParams.productMark,
                        ifcProfileDefs.ToArray(),
                        "CompositeProfile");
                }

                //
                // IfcDirection (0, 0, 1)
                //
                IIfcDirection eDir = CommonGetters.GetPositiveZDir(model);
                //
                // IfcAxis2Placement3D 
                //
                var plac = CommonGetters.GetZeroIfcAxis2Placement3D(model);
                //
                // Representation Item
                //
                IIfcExtrudedAreaSolid swExtrudedAreaSolid = CommonGetters.GetIfcExtrudedAreaSolid(model, profile, plac, eDir, extrDepth);
                string shapeType;
                IIfcRepresentationItem representationItem;
                // With no clipping planes the plain extrusion is the body, typed "SweptSolid".
                if (clippingPlanes.Count == 0)
                {
                    shapeType = "SweptSolid";
                    representationItem = swExtrudedAreaSolid;
                }
                else // with clipping
                {
                    IIfcBooleanClippingResult swBooleanClippingResult = null;
                    IfcBooleanOperand swFirstOperand = null;

                    // The cuts are chained. With two planes, R1 = extrusion minus H1, and then R2
                    // = R1 minus H2, so the last result is the one used as the body.
                    foreach (var planeM in clippingPlanes)
                    {
                        // Each plane is placed at its position, with vZ as its axis and vX as its
                        // reference direction.
                        var point = planeM.position;
                        var ifcPoint = CommonGetters.GetIfcCartesianPoint(model, point.X, point.Y, point.Z);
                        var vZ = planeM.vZ;
                        var ifcAxis = CommonGetters.GetIfcDirection(model, vZ.X, vZ.Y, vZ.Z);
                        var vX = planeM.vX;
                        var ifcRefDir = CommonGetters.GetIfcDirection(model, vX.X, vX.Y, vX.Z);
                        IIfcAxis2Placement3D planePosition = CommonGetters.GetIfcAxis2Placement3D(model, ifcPoint, ifcAxis, ifcRefDir);
                        IIfcPlane swSurface = CommonGetters.GetIfcPlane(model, planePosition);

                        IIfcHalfSpaceSolid ifcHalfSpaceSolid = CommonGetters.GetIfcHalfSpaceSolid(model, swSurface, true);
                        // swFirstOperand is null only on the first pass, so only the first cut
                        // starts from the extrusion.
                        if (swFirstOperand == null)
                        {
                            swFirstOperand = swExtrudedAreaSolid;
                        }
                        else
                        {
                            swFirstOperand = swBooleanClippingResult;
                        }

                        swBooleanClippingResult = CommonGetters.GetIfcBooleanClippingResult
                                                    (model, swFirstOperand, ifcHalfSpaceSolid, 
                                                    Xbim.Ifc4.Interfaces.IfcBooleanOperator.DIFFERENCE);
                    }

                    shapeType = "Clipping";
                    representationItem = swBooleanClippingResult;
                }

                // The item is passed by ref, so the call can replace it, and the representation
                // below uses whatever item the call leaves.
                IfcManagedExporter.SetSurfaceShading(model, ref representationItem, entityParams);
                //
                // Shape representation
                //
                var swShapeRepresentationList = CommonGetters.GetIfcShapeRepresentationList(model, new IIfcRepresentationItem[] { representationItem }, "Body", shapeType);
                //
                // Product definition Shape
                //
                var productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, swShapeRepresentationList, entityParams);
                //
                // IfcBuildingElement 
                //
                string profileDefName = entityParams.typeDescription + entityParams.productMark;
                // The element name joins typeDescription and productMark with no separator, so
                // "Beam" and "B1" give "BeamB1".
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, profileDefName, productDefinitionShape);
                transaction.Commit();
                return ifcProduct;
            }
        }
        #endregion
    }
}
