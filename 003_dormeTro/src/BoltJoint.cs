/*
 * Builds the IFC geometry of a bolted joint in one model transaction and wraps it in a product
 * element. A head is extruded downward from a closed contour and a round shank upward. Optional
 * washers and up to two nuts are stacked along +Z using a running height that starts at the packet
 * length. All solids go into one "SweptSolid" body representation. When an array is enabled, that
 * body becomes a representation map placed at every grid cell, and the product is built from the
 * mapped version instead.
 */
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace dormeTro
{
    /// <summary>
    /// Bolt joint
    /// </summary>
    internal class BoltJoint
    {
        /// <summary>
        /// Create bolt
        /// </summary>
        internal static IIfcProduct CreateBoltJoint(IfcStore model, ManagedEntityParams entityParams, ManagedBoltJointParams boltJointParams)
        {
            // Every entity below is created inside this transaction, which is committed just
            // before the product is returned.
            using (ITransaction txn = model.BeginTransaction("Create BoltJoint"))
            {
                // Create BoltJoint
                var itemSet = new List<IIfcRepresentationItem>();
                IIfcCartesianPoint pnt0 = CommonGetters.GetZeroPoint(model);
                IIfcCartesianPoint pnt02d = CommonGetters.GetZeroPoint2D(model);
                IIfcDirection zDir = CommonGetters.GetPositiveZDir(model);
                IIfcDirection negZDir =CommonGetters.GetNegativeZDir(model);
                IIfcDirection xDir =CommonGetters.GetPositiveXDir(model);
                IIfcDirection dirx2 =CommonGetters.GetPositiveXDir2D(model);

                // Bolt Packet
                double boltLengthCurrent = boltJointParams.BoltPacketLength;

                // Appends the first contour point so the polyline ends where it starts, closing
                // the outline used as the head profile and later as the outer boundary of the nut
                // profile; the ContourPoints list itself gains this extra point.
                boltJointParams.ContourPoints.Add(boltJointParams.ContourPoints[0]);
                IIfcPolyline ifcBoltContourPolyline = CommonGetters.GetIfcPolyline(model, boltJointParams.ContourPoints);
                IIfcArbitraryClosedProfileDef boltArbitraryClosedProfileDef = CommonGetters.GetIfcArbitraryClosedProfileDef(model, IfcProfileTypeEnum.AREA, entityParams.productMark, ifcBoltContourPolyline);

                // Shim Placement
                IIfcCartesianPoint boltCartesianPoint;
                // With a washer under the head, the head and shank start one washer height below
                // the origin, so that washer fills the span from -ShimHeight up to 0; otherwise
                // they start at the origin.
                if (boltJointParams.IsShimEnabled && boltJointParams.ManagedShimParams.IsShimHeadEnable)
                    boltCartesianPoint = CommonGetters.GetIfcCartesianPoint(model, 0, 0, -boltJointParams.ManagedShimParams.ShimHeight);
                else
                    boltCartesianPoint = pnt0;

                IIfcAxis2Placement3D boltPlacement = CommonGetters.GetIfcAxis2Placement3D(model, boltCartesianPoint, zDir, xDir);
                // The head extrudes along -Z by BoltHeight, so it hangs below its placement point,
                // on the side away from the packet.
                IIfcRepresentationItem boltExtrudedAreaSolid = CommonGetters.GetIfcExtrudedAreaSolid(model, boltArbitraryClosedProfileDef, boltPlacement, negZDir, boltJointParams.BoltHeight);
                IfcManagedExporter.SetSurfaceShading(model, ref boltExtrudedAreaSolid, entityParams);
                itemSet.Add(boltExtrudedAreaSolid);

                // Bolt Body
                double boltRadius = boltJointParams.BoltDiameter * 0.5;
                IIfcAxis2Placement2D boltBodyCircleAxis2Placement2D = CommonGetters.GetZeroIfcAxis2Placement2D(model);
                IIfcCircleProfileDef boltBodyCircleProfileDef = CommonGetters.GetIfcCircleProfileDef(model, IfcProfileTypeEnum.AREA, "Circle", boltBodyCircleAxis2Placement2D, boltRadius);
                // The shank shares the head's placement but extrudes along +Z by BoltLength,
                // through the packet.
                IIfcRepresentationItem boltBodyExtrudedAreaSolid = CommonGetters.GetIfcExtrudedAreaSolid(model, boltBodyCircleProfileDef, boltPlacement, zDir, boltJointParams.BoltLength);
                IfcManagedExporter.SetSurfaceShading(model, ref boltBodyExtrudedAreaSolid, entityParams);
                itemSet.Add(boltBodyExtrudedAreaSolid);

                // Shim
                if (boltJointParams.IsShimEnabled)
                {
                    double shimRadius = boltJointParams.ManagedShimParams.ShimDiameterExtern * 0.5;
                    // The hollow profile takes a wall thickness, so this is the outer radius minus
                    // the inner radius; for example, outer 24 and inner 13 give radius 12 and
                    // thickness 5.5.
                    double shimWallThickness = shimRadius - boltJointParams.ManagedShimParams.ShimDiameterInner * 0.5;
                    double shimHeight = boltJointParams.ManagedShimParams.ShimHeight;
                    int shimArrayCount = boltJointParams.ManagedShimParams.ShimArrayCount;
                    string shimHollowProfileDefName = $"Shim_R{shimRadius}T{shimWallThickness}";
                    IIfcCircleHollowProfileDef shimHollowProfileDef = CommonGetters.GetIfcCircleHollowProfileDef(model, IfcProfileTypeEnum.AREA, shimHollowProfileDefName, boltBodyCircleAxis2Placement2D, shimRadius, shimWallThickness);

                    // Шайба под головкой болта
                    if (boltJointParams.ManagedShimParams.IsShimHeadEnable)
                    {
                        IIfcRepresentationItem boltHeadRepresentationItem = CommonGetters.GetIfcExtrudedAreaSolid(model, shimHollowProfileDef, boltPlacement, zDir, shimHeight);
                        IfcManagedExporter.SetSurfaceShading(model, ref boltHeadRepresentationItem, entityParams);
                        itemSet.Add(boltHeadRepresentationItem);
                    }

                    // Шайбы пакета
                    for (int i = 0; i < shimArrayCount; i++)
                    {
                        // The first washer sits at the running height, which starts at
                        // BoltPacketLength, and each later washer first raises it by ShimHeight;
                        // for example, packet 20, shim height 3 and two washers place them at 20
                        // and 23.
                        IIfcAxis2Placement3D shimBoltPlacement = CommonGetters.GetIfcAxis2Placement3D(
                            model,
                            CommonGetters.GetIfcCartesianPoint(model, 0, 0, i != 0 ? boltLengthCurrent += shimHeight : boltLengthCurrent),
                            zDir, xDir);
                        IIfcRepresentationItem boltShimArrayCountRepresentationItem = CommonGetters.GetIfcExtrudedAreaSolid(model, shimHollowProfileDef, shimBoltPlacement, zDir, shimHeight);
                        IfcManagedExporter.SetSurfaceShading(model, ref boltShimArrayCountRepresentationItem, entityParams);
                        itemSet.Add(boltShimArrayCountRepresentationItem);
                    }
                    // Moves the running height past the top washer, so in the example above the
                    // nuts start at 26; with ShimArrayCount 0 this still adds one shim height.
                    boltLengthCurrent += shimHeight;
                }

                // Гайки
                if (boltJointParams.IsNutEnabled)
                {
                    double nutHeight = boltJointParams.ManagedNutParams.NutHeight;
                    double nutDiameter = boltJointParams.ManagedNutParams.NutDiameter;
                    string nutHollowProfileDefName = $"Nut_D{nutDiameter}H{nutHeight}";

                    // The nut profile is the closed head contour with a hole of the shank radius;
                    // NutDiameter appears only in the profile name.
                    IIfcCircle ifcBoltCircle = CommonGetters.GetIfcCircle(model, boltBodyCircleAxis2Placement2D, boltRadius);
                    IIfcArbitraryProfileDefWithVoids boltArbitraryProfileDefWithVoids = CommonGetters.GetIfcArbitraryProfileDefWithVoids(model, IfcProfileTypeEnum.AREA, nutHollowProfileDefName,
                        ifcBoltContourPolyline, new IIfcCircle[] { ifcBoltCircle });

                    // 2 гайки.
                    for (int i = 0; i < 2; i++)
                    {
                        // Skipping a disabled nut still lets the second nut's placement add
                        // NutHeight, so with only the second nut enabled it starts one nut height
                        // above the running height; with both enabled, running height 26 and nut
                        // height 8, the nuts sit at 26 and 34.
                        if (i == 0 && !boltJointParams.ManagedNutParams.IsFirstNutEnable || 
                            i == 1 && !boltJointParams.ManagedNutParams.IsSecondNutEnable)
                            continue;

                        IIfcAxis2Placement3D nutPlacement = CommonGetters.GetIfcAxis2Placement3D(
                            model, 
                            CommonGetters.GetIfcCartesianPoint(model, 0, 0, i != 0 ? boltLengthCurrent += nutHeight : boltLengthCurrent),
                            zDir, xDir);
                        IIfcRepresentationItem nutRepresentationItem = CommonGetters.GetIfcExtrudedAreaSolid(model, boltArbitraryProfileDefWithVoids, nutPlacement, zDir, nutHeight);
                        IfcManagedExporter.SetSurfaceShading(model, ref nutRepresentationItem, entityParams);
                        itemSet.Add(nutRepresentationItem);
                    }

                }

                // All pieces form one body representation, and its first entry is the source of
                // the array map below.
                List<IIfcShapeRepresentation> boltShapeRepresentation = 
                    CommonGetters.GetIfcShapeRepresentationList(model, itemSet.ToArray(), "Body", "SweptSolid");
                
                // Bolt Array
                if (boltJointParams.IsArrayEnabled)
                {
                    var arrayParams = boltJointParams.ManagedArrayParams;
                    int nX = arrayParams.ArrayColumnsCount;
                    double dX = arrayParams.ArrayColumnsDistance;
                    int nY = arrayParams.ArrayRowsCount;
                    double dY = arrayParams.ArrayRowsDistance;
                    bool isChessOrder = arrayParams.ChessOrder;
                    bool isChessOrderDeleteLast = arrayParams.ChessOrderDeleteLast;

                    var yDir = CommonGetters.GetPositiveYDir(model);
                    var axis2Placement3dWithoutMove = CommonGetters.GetZeroIfcAxis2Placement3D(model); // Orts без смещения
                    // The map origin is the zero placement, so each copy's transform amounts to
                    // its grid offset at unit scale along the model axes.
                    var representationMap = CommonGetters.GetIfcRepresentationMap(model, axis2Placement3dWithoutMove, boltShapeRepresentation[0]);
                    
                    var mappedItemList = new List<IIfcMappedItem>(nX * nY);

                    for (int iX = 0; iX < nX; iX++)
                    {
                        for (int iY = 0; iY < nY; iY++)
                        {
                            // Rows advance along +X by the row distance and columns along -Y by
                            // the column distance; the list capacity nX*nY is only an upper bound
                            // because skipped cells add nothing.
                            double x = dY * iY;
                            double y = -dX * iX;
                            // In chess order every odd row shifts half a column distance further
                            // along -Y and, with ChessOrderDeleteLast, drops its last column; for
                            // example, 3 columns, 2 rows, dX 100 and dY 50 give row 0 at y 0,
                            // -100, -200 and row 1 at x 50, y -50, -150.
                            if (isChessOrder && iY % 2 != 0)
                            {
                                if (isChessOrderDeleteLast && iX == nX - 1)
                                    continue;

                                y -= dX * 0.5;
                            }
                            var cartesianPoint = CommonGetters.GetIfcCartesianPoint(model, x, y, 0);
                            var cTransOper3D =
                                CommonGetters.GetIfcCartesianTransformationOperator3D(model, xDir, yDir, zDir, cartesianPoint, 1.0);
                            var mappedItem = CommonGetters.GetIfcMappedItem(model,  representationMap, cTransOper3D);
                            
                            mappedItemList.Add(mappedItem);
                        }
                    }
                    
                    // The array replaces the solid representation with a "MappedRepresentation"
                    // built from the placed copies.
                    boltShapeRepresentation = CommonGetters.GetIfcShapeRepresentationList(model, mappedItemList.ToArray(), "Body", "MappedRepresentation");
                }

                IIfcProductDefinitionShape boltProductDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, boltShapeRepresentation, entityParams);

                // The name joins the type description, a space only when the product mark is
                // non-empty, the mark, and "Refl" for reflected entities; for example, "Bolt",
                // "M20" and reflection give "Bolt M20Refl".
                string name = $"{entityParams.typeDescription}{(entityParams.productMark.Length > 0 ? " " : "")}{entityParams.productMark}{(entityParams.reflection ? "Refl" : "")}";
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, name, boltProductDefinitionShape);
                txn.Commit();
                return ifcProduct;
            }
        }
    }
}
