/*
 * Builds an extruded solid whose footprint is a ring sector between two concentric circles centred
 * on the 2D origin, and adds it to the model as one element. A closed composite curve is put
 * together from four segments in this order: the outer arc, a radial edge at the end angle, the
 * inner arc run backwards, and a radial edge on the X axis. That curve becomes an area profile,
 * which is swept along +Z by height. Every entity is created inside one transaction, which is
 * committed before the element is returned.
 */
using System;
using Xbim.Ifc;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.UtilityResource;

namespace dormeTro
{
    internal class ArcWall
    {
        /// <summary>
        /// Math.Cos and Math.Sin treat angle as radians when computing the edge endpoints, and the
        /// same value is also the trim parameter of both arcs, so the edges meet the arcs only when
        /// that parameter is in radians too. Example: inRadius 4, exRadius 5 and angle π/2 give the
        /// outer arc (5,0)→(0,5), the edge (0,5)→(0,4), the inner arc (0,4)→(4,0) and the edge
        /// (4,0)→(5,0).
        /// </summary>
        internal static IIfcProduct CreateArcWall(IfcStore model, ManagedEntityParams entityParams, double inRadius, double exRadius, double angle, double height)
        {
            using (var txn = model.BeginTransaction("Create an ArcWall"))
            {
                var axis2PlDef = CommonGetters.GetZeroIfcAxis2Placement2D(model);
                var sense = true;
                var circle = CommonGetters.GetIfcCircle(model, axis2PlDef, exRadius);
                var trimmedCircle = CommonGetters.GetIfcTrimmedCurve(model, circle, 0, angle, sense,
                    IfcTrimmingPreference.PARAMETER);
                var outerArc = CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, sense,
                    trimmedCircle);

                var xPoint = exRadius * Math.Cos(angle);
                var yPoint = exRadius * Math.Sin(angle);
                var xPoint1 = inRadius * Math.Cos(angle);
                var yPoint1 = inRadius * Math.Sin(angle);
                var pt1 = CommonGetters.GetIfcCartesianPoint2D(model, xPoint, yPoint);
                var pt2 = CommonGetters.GetIfcCartesianPoint2D(model, xPoint1, yPoint1);
                var polyline = CommonGetters.GetIfcPolyline(model, new[] {pt1, pt2});
                var fRadialEdge = CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, sense,
                    polyline);

                circle = CommonGetters.GetIfcCircle(model, axis2PlDef, inRadius);
                // The inner arc is trimmed from angle back to 0 with the sense reversed, so it
                // runs clockwise and starts where the first radial edge ends.
                trimmedCircle = CommonGetters.GetIfcTrimmedCurve(model, circle, angle, 0, !sense,
                    IfcTrimmingPreference.PARAMETER);
                var innerArc = CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, sense,
                    trimmedCircle);

                xPoint = inRadius;
                yPoint = 0;
                xPoint1 = exRadius;
                yPoint1 = 0;
                pt1 = CommonGetters.GetIfcCartesianPoint2D(model, xPoint, yPoint);
                pt2 = CommonGetters.GetIfcCartesianPoint2D(model, xPoint1, yPoint1);
                polyline = CommonGetters.GetIfcPolyline(model, new[] {pt1, pt2});
                var sRadialEdge =
                    CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.DISCONTINUOUS, sense, polyline);
                var curve = CommonGetters.GetIfcCompositeCurve(model, new[] {outerArc, fRadialEdge, innerArc, sRadialEdge},
                    false);
                var profile = CommonGetters.GetIfcArbitraryClosedProfileDef(model, IfcProfileTypeEnum.AREA,
                    entityParams.productMark, curve);
                var direction = CommonGetters.GetPositiveZDir(model);
                var axis2Pl3d = CommonGetters.GetZeroIfcAxis2Placement3D(model);
                IIfcRepresentationItem item =
                    CommonGetters.GetIfcExtrudedAreaSolid(model, profile, axis2Pl3d, direction, height);

                // item is passed by ref, so the shading step can replace it, and the shape
                // representation below uses whatever item holds afterwards.
                IfcManagedExporter.SetSurfaceShading(model, ref item, entityParams);

                var shape =
                    CommonGetters.GetIfcShapeRepresentationList(model, new[] {item}, "Body",
                        "SweptSolid");
                var ps = CommonGetters.GetIfcProductDefinitionShape(model, shape, entityParams);
                string entName = $"{entityParams.typeDescription} {entityParams.productMark}";
                var curWall = CommonCreators.CreateElement(model, entityParams, entName, ps);
                txn.Commit();
                return curWall;
            }
        }
    }
}
