/*
 * Builds IFC curve, profile and vector entities inside an IfcStore, and reuses an existing entity
 * when one matches every given field. Each getter first calls GetEntity with a predicate over
 * those fields. If that returns null, it calls CreateNewElement with an initializer that sets the
 * same fields. The two Collect methods walk a ManagedCurveSegmentArray and turn each segment into
 * points, directions, a placement and a basis curve through the other getters. They then wrap each
 * result in a composite curve segment, which GetIfcCompositeCurve can join into one curve. Child
 * entities are compared with == or SequenceEqual, so reuse depends on the same child instances
 * being passed in.
 */
using System;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc2x3.ProductExtension;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.TopologyResource;


namespace dormeTro
{
    public partial class CommonGetters
    {
        /// <summary>
        /// profileType is dynamic, so both the == in the predicate and the cast to
        /// IfcProfileTypeEnum on creation are resolved at run time. Profiles must match the given
        /// array element by element and in the same order for an existing definition to be reused.
        /// </summary>
        internal static IIfcCompositeProfileDef GetIfcCompositeProfileDef(IfcStore model, dynamic profileType, IfcLabel profileName
            , IIfcProfileDef[] profiles, IfcLabel label)
        {
            var ep = GetEntity<IIfcCompositeProfileDef>(model, profile =>
               profile.ProfileName.Equals(profileName)
               && profile.Profiles.SequenceEqual(profiles)
               && profile.Label.Equals(label)
               && profile.ProfileType == profileType

                );

            if (ep == null)
            {
                // The initializer sets exactly the four fields the predicate checks, so a later
                // call with the same arguments finds this entity instead of creating another.
                ep = CreateNewElement<IIfcCompositeProfileDef, IfcCompositeProfileDef>(model, ent =>
                {
                    ent.ProfileType = (IfcProfileTypeEnum)profileType;
                    ent.ProfileName = profileName;
                    ent.Profiles.AddRange(profiles);
                    ent.Label = label;

                });
            }

            return ep;
        }

        /// <summary>
        /// Segment order matters because SequenceEqual compares position by position; a curve with
        /// the same segments in another order is not reused.
        /// </summary>
        internal static IIfcCompositeCurve GetIfcCompositeCurve(IfcStore model, IIfcCompositeCurveSegment[] segments, bool selfIntersect = false)
        {
            var ep = GetEntity<IIfcCompositeCurve>(model, curve =>
                       curve.Segments.SequenceEqual(segments)
                       && curve.SelfIntersect == selfIntersect

                        );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcCompositeCurve, IfcCompositeCurve>(model, ent =>
                {
                    ent.Segments.AddRange(segments);
                    ent.SelfIntersect = selfIntersect;
                });
            }

            return ep;
        }

        /// <summary>
        /// Builds 2D entities: every Z coordinate of the managed segments is dropped. The result
        /// has one entry per input segment, in input order, and an empty input gives an empty
        /// array.
        /// </summary>
        internal static IIfcCompositeCurveSegment[] CollectIfcCompositeCurveSegments(IfcStore model, ManagedCurveSegmentArray segmentsIn)
        {
            int segCount = segmentsIn.Count();
            var compCurveSegments = new IIfcCompositeCurveSegment[segCount];
            for (int i = 0; i < segCount; i++)
            {
                ManagedCurveSegmentBase curveSeg = segmentsIn[i];
                // Every segment except the last is CONTINUOUS and the last is DISCONTINUOUS; with
                // 3 segments, indices 0 and 1 are CONTINUOUS and index 2 is not, and a single
                // segment gets DISCONTINUOUS because 0 < 0 is false.
                var transition = (i < segCount - 1) ? IfcTransitionCode.CONTINUOUS : IfcTransitionCode.DISCONTINUOUS;
                IIfcCompositeCurveSegment compCurveSegment = null;
                // Dispatch uses the exact run-time class name as a string, so any type whose name
                // is not listed, including a subclass of a listed type, takes the default branch.
                switch (curveSeg.GetType().Name)
                {
                    case "ManagedCurveSegmentArc":

                        // The arc becomes a circle placed at its center with the reference vector
                        // as x axis, trimmed at startAngle and endAngle as parameter values with
                        // the PARAMETER preference; senseAgreement carries the arc's direction.
                        var arc = curveSeg as ManagedCurveSegmentArc;
                        var centerPoint = arc.centerPoint;
                        var center = GetIfcCartesianPoint2D(model, centerPoint.X, centerPoint.Y);
                        var reference = arc.reference;
                        var reference2D = GetIfcDirection2D(model, reference.X, reference.Y);
                        var axis2Placement2D = GetIfcAxis2Placement2D(model, center, reference2D);
                        var circle = GetIfcCircle(model, axis2Placement2D, arc.radius); 
                        var arcTrimmedCurve = GetIfcTrimmedCurve(model, circle, arc.startAngle, arc.endAngle, arc.senseAgreement, IfcTrimmingPreference.PARAMETER);

                        // SameSense is passed as true in every branch; direction is expressed only
                        // through the trimmed curve's senseAgreement.
                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, arcTrimmedCurve);
                        break;
                    case "ManagedCurveSegmentEllipseArc":

                        var ellipArc = curveSeg as ManagedCurveSegmentEllipseArc;
                        var ellipCenterPoint = ellipArc.centerPoint;
                        var ellipCenter = GetIfcCartesianPoint2D(model, ellipCenterPoint.X, ellipCenterPoint.Y);
                        var ellipReference = ellipArc.reference;
                        var ellipReference2D = GetIfcDirection2D(model, ellipReference.X, ellipReference.Y);
                        var ellipAxis2Placement2D = GetIfcAxis2Placement2D(model, ellipCenter, ellipReference2D);
                        // radius1 and radius2 become SemiAxis1 and SemiAxis2, measured along the
                        // reference direction and across it.
                        var ellipse = GetIfcEllipse(model, ellipAxis2Placement2D, ellipArc.radius1, ellipArc.radius2);
                        var ellipArcTrimmedCurve = GetIfcTrimmedCurve(model, ellipse, ellipArc.startAngle, ellipArc.endAngle, ellipArc.senseAgreement, IfcTrimmingPreference.PARAMETER);

                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, ellipArcTrimmedCurve);
                        break;

                    case "ManagedCurveSegmentCircle":

                        var circ = curveSeg as ManagedCurveSegmentCircle;
                        var cCenterPoint = circ.centerPoint;
                        var cCenter = GetIfcCartesianPoint2D(model, cCenterPoint.X, cCenterPoint.Y);
                        var cReference = circ.reference;
                        var cReference2D = GetIfcDirection2D(model, cReference.X, cReference.Y);
                        var cAxis2Placement2D = GetIfcAxis2Placement2D(model, cCenter, cReference2D);
                        // The circle is not trimmed, so the whole circle becomes the segment's
                        // parent curve.
                        var cCircle = GetIfcCircle(model, cAxis2Placement2D, circ.radius);

                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, cCircle);
                        break;

                    case "ManagedCurveSegmentPolyLine":

                        var plSeg = curveSeg as ManagedCurveSegmentPolyLine;
                        // Points are converted in order, so the polyline keeps the managed
                        // segment's vertex order.
                        List<IIfcCartesianPoint> plPoints = new List<IIfcCartesianPoint>();

                        for (int p=0; p< plSeg._points.Count; p++)
                        {
                            plPoints.Add(GetIfcCartesianPoint2D(model, plSeg._points[p].X, plSeg._points[p].Y));
                        }

                        var plPL = GetIfcPolyline(model, plPoints);
                        
                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, plPL);
                        break;

                    default:

                        // Any other segment type becomes a straight two-point polyline from
                        // startPoint to endPoint, whatever shape the segment has between them.
                        var start = curveSeg.startPoint;
                        var startPnt = GetIfcCartesianPoint2D(model, start.X, start.Y);
                        var end = curveSeg.endPoint;
                        var endPnt = GetIfcCartesianPoint2D(model, end.X, end.Y);
                        var pntsArr = new IIfcCartesianPoint[2] { startPnt, endPnt };
                        var polyLine = GetIfcPolyline(model, pntsArr);

                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, polyLine);
                        break;
                }

                compCurveSegments[i] = compCurveSegment;
            }

            return compCurveSegments;
        }

        /// <summary>
        /// 3D counterpart of CollectIfcCompositeCurveSegments that keeps Z and uses the same
        /// transition rule. Only arcs and polylines have cases here. Circle and ellipse-arc
        /// segments go through the default branch and become straight two-point polylines.
        /// </summary>
        internal static IIfcCompositeCurveSegment[] CollectIfcCompositeCurveSegments3D(IfcStore model, ManagedCurveSegmentArray segmentsIn)
        {
            int segCount = segmentsIn.Count();
            var compCurveSegments = new IIfcCompositeCurveSegment[segCount];
            for (int i = 0; i < segCount; i++)
            {
                ManagedCurveSegmentBase curveSeg = segmentsIn[i];
                var transition = (i < segCount - 1) ? IfcTransitionCode.CONTINUOUS : IfcTransitionCode.DISCONTINUOUS;
                IIfcCompositeCurveSegment compCurveSegment = null;
                switch (curveSeg.GetType().Name)
                {
                    case "ManagedCurveSegmentArc":

                        var arc = curveSeg as ManagedCurveSegmentArc;
                        var centerPoint = arc.centerPoint;
                        var center = GetIfcCartesianPoint(model, centerPoint.X, centerPoint.Y, centerPoint.Z);
                        var normalDirection = arc.normal;
                        var normal = GetIfcDirection(model, normalDirection.X, normalDirection.Y, normalDirection.Z);
                        var reference = arc.reference;
                        var referenceDirection = GetIfcDirection(model, reference.X, reference.Y, reference.Z);
                        // The arc's normal is the placement axis and its reference vector the ref
                        // direction, so the circle lies in the arc's own plane.
                        var axis2Placement3D = GetIfcAxis2Placement3D(model, center, normal, referenceDirection);
                        var circle = GetIfcCircle(model, axis2Placement3D, arc.radius);
                        var arcTrimmedCurve = GetIfcTrimmedCurve(model, circle, arc.startAngle, arc.endAngle, arc.senseAgreement, IfcTrimmingPreference.PARAMETER);

                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, arcTrimmedCurve);

                        break;

                    case "ManagedCurveSegmentPolyLine":

                        var plSeg = curveSeg as ManagedCurveSegmentPolyLine;
                        List<IIfcCartesianPoint> plPoints = new List<IIfcCartesianPoint>();

                        for (int p = 0; p < plSeg._points.Count; p++)
                        {
                            plPoints.Add(GetIfcCartesianPoint(model, plSeg._points[p].X, plSeg._points[p].Y, plSeg._points[p].Z));
                        }

                        var plPL = GetIfcPolyline(model, plPoints);

                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, plPL);
                        break;

                    default:

                        var start = curveSeg.startPoint;
                        var startPnt = GetIfcCartesianPoint(model, start.X, start.Y, start.Z);
                        var end = curveSeg.endPoint;
                        var endPnt = GetIfcCartesianPoint(model, end.X, end.Y, end.Z);
                        var pntsArr = new IIfcCartesianPoint[2] {startPnt, endPnt};
                        var polyLine = GetIfcPolyline(model, pntsArr);

                        compCurveSegment = GetIfcCompositeCurveSegment(model, transition, true, polyLine);

                        break;
                }

                compCurveSegments[i] = compCurveSegment;
            }

            return compCurveSegments;
        }

        /// <summary>
        /// ParentCurve is compared by reference, so a segment is reused only when it wraps the very
        /// same curve instance with the same transition and sense.
        /// </summary>
        internal static IIfcCompositeCurveSegment GetIfcCompositeCurveSegment(IfcStore model, IfcTransitionCode transition, bool sameSense, IIfcCurve parentCurve)
        {

            var ep = GetEntity<IIfcCompositeCurveSegment>(model, segment =>
                segment.Transition == transition
                && segment.SameSense == sameSense
                && segment.ParentCurve == parentCurve
              );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcCompositeCurveSegment, IfcCompositeCurveSegment>(model, ent =>
                {
                    ent.Transition = transition;
                    ent.SameSense = sameSense;
                    ent.ParentCurve = parentCurve;
                });
            }

            return ep;
        }

        /// <summary>
        /// Uses the same predicate and initializer as GetIfcCompositeCurveSegment and returns a
        /// composite curve segment.
        /// </summary>
        internal static IIfcCompositeCurveSegment GetIfcGeometricCurveSet(IfcStore model, IfcTransitionCode transition, bool sameSense, IIfcCurve parentCurve)
        {

            var ep = GetEntity<IIfcCompositeCurveSegment>(model, segment =>

                segment.Transition == transition
                && segment.SameSense == sameSense
                && segment.ParentCurve == parentCurve

              );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcCompositeCurveSegment, IfcCompositeCurveSegment>(model, ent =>
                {
                    ent.Transition = transition;
                    ent.SameSense = sameSense;
                    ent.ParentCurve = parentCurve;
                });
            }

            return ep;
        }

        /// <summary>
        /// The direction keeps the raw vector components and the magnitude is vec.Length; for
        /// (3,4,0) the direction is (3,4,0) and the magnitude 5.
        /// </summary>
        internal static IIfcVector GetIfcVector(IfcStore model, XbimVector3D vec)
        {
            var dir = GetIfcDirection(model, vec.X, vec.Y, vec.Z);

            // Magnitude is compared with exact double equality, so lengths differing only by
            // rounding create separate vectors.
            var ep = GetEntity<IIfcVector>(model, vector =>
               vector.Orientation == dir
               && vector.Magnitude == vec.Length
             );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcVector, IfcVector>(model, ent =>
                {
                    ent.Orientation = dir;
                    ent.Magnitude = vec.Length;
                });
            }

            return ep;
        }

        /// <summary>
        /// The line starts at startPoint and its vector is endPoint minus startPoint; for (1,0,0)
        /// to (1,2,0) the vector is (0,2,0) with magnitude 2.
        /// </summary>
        internal static IIfcLine GetIfcLine(IfcStore model, XbimPoint3D startPoint, XbimPoint3D endPoint)
        {
            var pnt = GetIfcCartesianPoint(model, startPoint.X, startPoint.Y, startPoint.Z);
            var dir = GetIfcVector(model, endPoint - startPoint);

            var ep = GetEntity<IIfcLine>(model, line =>
                line.Pnt == pnt
               && line.Dir == dir
             );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcLine, IfcLine>(model, ent =>
                {
                    ent.Pnt = pnt;
                    ent.Dir = dir;
                });
            }

            return ep;
        }

        /// <summary>
        /// Array and list overloads share the same logic; a polyline is reused only when its points
        /// are equal to the given ones in the same order.
        /// </summary>
        internal static IIfcPolyline GetIfcPolyline(IfcStore model, IIfcCartesianPoint[] points)
        {


            var ep = GetEntity<IIfcPolyline>(model, polyline =>
                polyline.Points.SequenceEqual(points)
             );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcPolyline, IfcPolyline>(model, ent =>
                {
                    ent.Points.AddRange(points);
                });
            }

            return ep;
        }

        internal static IIfcPolyline GetIfcPolyline(IfcStore model, List<IIfcCartesianPoint> points)
        {
            var ep = GetEntity<IIfcPolyline>(model, polyline =>
                polyline.Points.SequenceEqual(points)
             );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcPolyline, IfcPolyline>(model, ent =>
                {
                    ent.Points.AddRange(points);
                });
            }

            return ep;
        }

        /// <summary>
        /// Trims here are cartesian points, and the master representation defaults to CARTESIAN.
        /// Matching checks only the first trimming select on each side against the given point.
        /// </summary>
        internal static IIfcTrimmedCurve GetIfcTrimmedCurve(IfcStore model,
            IIfcCurve basisCurve, IIfcCartesianPoint trim1, IIfcCartesianPoint trim2,
            bool senseAgreement = true, IfcTrimmingPreference masterRepresentation = IfcTrimmingPreference.CARTESIAN)
        {

            var ep = GetEntity<IIfcTrimmedCurve>(model, curve =>
                curve.BasisCurve == basisCurve
                && curve.Trim1.First() == trim1
                && curve.Trim2.First() == trim2
                && curve.SenseAgreement == senseAgreement
                && curve.MasterRepresentation == masterRepresentation
              );

            if (ep == null)
            {
                ep = CreateNewElement<IIfcTrimmedCurve, IfcTrimmedCurve>(model, ent =>
                {
                    ent.BasisCurve = basisCurve;
                    ent.Trim1.Add(trim1);
                    ent.Trim2.Add(trim2);
                    ent.SenseAgreement = senseAgreement;
                    ent.MasterRepresentation = masterRepresentation;
                });
            }

            return ep;
        }
    }
}
