/*
 * Builds a rectangular IFC grid inside a single model transaction. Each X value becomes a 2D line
 * running from y=0 to depth, and each Y value becomes a line from x=0 to length. These polylines
 * are wrapped into grid axes, and the same polylines also form a GeometricCurveSet used as the
 * grid's "GridAxes" shape representation. The grid is placed at the entity's X and Y with Z =
 * gridOriginZ + zAlign, and that position is written back to the caller's entityParams. The
 * GlobalId comes from strGuid or from the DB_GUID property when it parses to a non-empty Guid, and
 * the transaction is committed before the grid is returned.
 */
using System;
using System.Collections.Generic;
using Xbim.Common.Geometry;
using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;

namespace dormeTro
{
    internal class CoordinateGrid
    {
        #region ОСИ КООРДИНАТ
        /// <summary>
        /// Генерация осей координат
        /// </summary>
        internal static IIfcProduct CreateCoordinateGrid(IfcStore model, ManagedEntityParams entityParams, double gridOriginZ,
            List<double> xAxis, List<double> yAxis, double zAlign, double length, double depth, List<string> vXTag = null, List<string> vYTag = null, string strGuid = null)
        {
            // Every entity below is created within this transaction. If an exception escapes
            // before Commit, the transaction is disposed without being committed.
            using (var txn = model.BeginTransaction("Create a coordinate grid"))
            {
                List<IIfcGridAxis> arrIfcGridXAxis = new List<IIfcGridAxis>();
                List<IIfcGridAxis> arrIfcGridYAxis = new List<IIfcGridAxis>();
                List<IIfcPolyline> arrIfcPolylineX = new List<IIfcPolyline>();
                List<IIfcPolyline> arrIfcPolylineY = new List<IIfcPolyline>();
                for (int index = 0; index < xAxis.Count; index++)
                {
                    // For example, an X value of 3000 with depth 12000 gives a line from (3000,0)
                    // to (3000,12000).
                    IIfcCartesianPoint pA = CommonGetters.GetIfcCartesianPoint2D(model, xAxis[index], 0);
                    IIfcCartesianPoint pB = CommonGetters.GetIfcCartesianPoint2D(model, xAxis[index], depth);
                    arrIfcPolylineX.Add(CommonGetters.GetIfcPolyline(model, new IIfcCartesianPoint[] { pA, pB }));
                }
                for (int index = 0; index < yAxis.Count; index++)
                {
                    // For example, a Y value of 6000 with length 20000 gives a line from (0,6000)
                    // to (20000,6000).
                    IIfcCartesianPoint pA = CommonGetters.GetIfcCartesianPoint2D(model, 0, yAxis[index]);
                    IIfcCartesianPoint pB = CommonGetters.GetIfcCartesianPoint2D(model, length, yAxis[index]);

                    arrIfcPolylineY.Add(CommonGetters.GetIfcPolyline(model, new IIfcCartesianPoint[] { pA, pB }));
                }
                // Tags are applied only when the tag count exactly equals the axis count;
                // otherwise every X axis is left untagged.
                bool bXTagged = vXTag != null && vXTag.Count == arrIfcPolylineX.Count;
                for (int index = 0; index < arrIfcPolylineX.Count; index++)
                {
                    IIfcGridAxis newAxis = CommonGetters.GetIfcGridAxis(model, arrIfcPolylineX[index]);
                    if (bXTagged)
                        newAxis.AxisTag = vXTag[index];
                    arrIfcGridXAxis.Add(newAxis);
                }
                // The Y axes follow the same count-must-match rule for tags.
                bool bYTagged = vYTag != null && vYTag.Count == arrIfcPolylineY.Count;
                for (int index = 0; index < arrIfcPolylineY.Count; index++)
                {
                    IIfcGridAxis newAxis = CommonGetters.GetIfcGridAxis(model, arrIfcPolylineY[index]);
                    if (bYTagged)
                        newAxis.AxisTag = vYTag[index];
                    arrIfcGridYAxis.Add(newAxis);
                }
                // The polyline objects that serve as the axis curves are reused here as the grid's
                // visible geometry.
                IIfcGeometricCurveSet gs = CommonGetters.GetIfcGeometricCurveSet(model, arrIfcPolylineX, arrIfcPolylineY);
                IIfcShapeRepresentation ifcShapeRepresentation = CommonGetters.NewIfcShapeRepresentation(
                                        model, new IIfcRepresentationItem[] { gs }, "GridAxes", "GeometricCurveSet");
                IIfcProductDefinitionShape ifcProductDefinitionShape
                    = CommonGetters.NewIfcProductDefinitionShape(model, ifcShapeRepresentation);
                // The original Z is discarded. For example, position (100,200,50) with gridOriginZ
                // 0 and zAlign 3000 becomes (100,200,3000). The caller's entityParams.position is
                // overwritten with this value.
                XbimPoint3D pos3d = new XbimPoint3D(entityParams.position.X, entityParams.position.Y, gridOriginZ + zAlign);
                entityParams.position = pos3d;

                IIfcAxis2Placement3D a3d = CommonGetters.GetIfcAxis2Placement3D(model, pos3d, entityParams.vZ, entityParams.vX);
                IIfcLocalPlacement lp = CommonGetters.GetIfcLocalPlacement(model, a3d, null);
                IIfcGrid cGrid = CommonGetters.GetCoordinateGrid(model, IfcGridTypeEnum.RECTANGULAR,
                    lp, ifcProductDefinitionShape, entityParams.name, arrIfcGridXAxis, arrIfcGridYAxis);

                // An explicit strGuid takes precedence over the DB_GUID property.
                String strGUIDVal = strGuid != null ? strGuid : entityParams.GetValueByAdvancedPropertyName("DB_GUID");
                if (strGUIDVal != null && cGrid != null)
                {
                    // Text that does not parse maps to Guid.Empty, and the assignment is skipped,
                    // so the grid keeps the GlobalId it was created with.
                    Guid guid1 = Guid.TryParse(strGUIDVal, out Guid parsedGuid) ? parsedGuid : Guid.Empty;
                    if (guid1 != Guid.Empty)
                    {
                        // Strips the quote characters around the Part 21 form, leaving the bare
                        // compressed identifier.
                        cGrid.GlobalId = IfcGloballyUniqueId.AsPart21(guid1).Trim('\'');
                    }
                }

                txn.Commit(); // commit

                return cGrid;

            }
        }
        #endregion
    }
}
