/*
 * Builds a weld seam solid and returns it as a product element. The cross-section is a sector: a
 * line from the origin out to the right edge point, an arc of the given radius over to the left
 * edge point, and a line back to the origin. This profile is extruded along +Z by length and given
 * shading. It is then wrapped in a Body/SweptSolid shape and passed to CreateElement, all inside
 * one transaction.
 */
using IfcSharedEnums;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using static dormeTro.CommonCreators;
using static dormeTro.IfcManagedExporter;
using Xbim.Common.Geometry;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc2x3.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.RepresentationResource;
using System;
using Xbim.Ifc4.GeometryResource;
using static dormeTro.CommonGetters;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.ProductExtension;

namespace dormeTro
{
  class WeldSeam
  {
    internal static IIfcProduct CreateWeldSeam(IfcStore model, ManagedEntityParams entityParams, XbimVector3D rightEdge, XbimVector3D leftEdge, Double radius, Double length)
    {
      // Commit is reached only after every entity is built, so an exception before that leaves the
      // transaction disposed without a commit.
      using (var txn = model.BeginTransaction("Create WeldSeam"))
      {
        XbimPoint3D p0 = XbimPoint3D.Zero;
        var pointC = CommonGetters.GetZeroPoint2D(model);
        // Only X and Y are kept for the 2D point, e.g. rightEdge (1,0,0) with radius 5 gives
        // (5,0), and any Z component is dropped.
        XbimPoint3D rightPoint3D = p0 + rightEdge * radius;
        var pointR = CommonGetters.GetIfcCartesianPoint2D(model, rightPoint3D.X, rightPoint3D.Y);
        XbimPoint3D leftPoint3D = p0 + leftEdge * radius;
        var pointL = CommonGetters.GetIfcCartesianPoint2D(model, leftPoint3D.X, leftPoint3D.Y);
        var pointsArray = new IIfcCartesianPoint[] { pointC, pointR };
        var polyline = CommonGetters.GetIfcPolyline(model, pointsArray);
        var compositeCurveSegment1 = CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, true, polyline);
        var axis2Placement = CommonGetters.GetZeroIfcAxis2Placement2D(model);
        var arc = CommonGetters.GetIfcCircle(model, axis2Placement, radius);
        // Sense true with cartesian trims runs the arc counterclockwise from pointR to pointL,
        // e.g. (5,0) to (0,5) gives a quarter circle.
        var trimmedCurveRL = CommonGetters.GetIfcTrimmedCurve(model, arc, pointR, pointL, true, IfcTrimmingPreference.CARTESIAN);
        var compositeCurveSegment2 = CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, true, trimmedCurveRL);
        pointsArray[0] = pointL;
        pointsArray[1] = pointC;
        polyline = CommonGetters.GetIfcPolyline(model, pointsArray);
        // This segment closes the loop at the centre point, where the first segment started.
        var compositeCurveSegment3 = CommonGetters.GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, true, polyline);
        var compositeCurveSegments = new IIfcCompositeCurveSegment[] { compositeCurveSegment1, compositeCurveSegment2, compositeCurveSegment3 };
        var compositeCurve = CommonGetters.GetIfcCompositeCurve(model, compositeCurveSegments, false);
        // The profile name carries the radius, e.g. radius 5 gives "Weld_5".
        var arbitraryClosedProfile = CommonGetters.GetIfcArbitraryClosedProfileDef(model, IfcProfileTypeEnum.AREA, "Weld_" + radius, compositeCurve);
        var extrusionDirection = CommonGetters.GetPositiveZDir(model);
        var placement3D = CommonGetters.GetZeroIfcAxis2Placement3D(model);
        IIfcRepresentationItem solidModel = CommonGetters.GetIfcExtrudedAreaSolid(model, arbitraryClosedProfile, placement3D, extrusionDirection, length);
        // solidModel is passed by ref, so the item put into the representation is whatever it
        // holds after this call.
        SetSurfaceShading(model, ref solidModel, entityParams);
        var shapeRepBody = CommonGetters.GetIfcShapeRepresentationList(model, new IIfcRepresentationItem[] { solidModel }, "Body", "SweptSolid");
        var productDefinitionShape = CommonGetters.GetIfcProductDefinitionShape(model, shapeRepBody, entityParams, null);
        // For example, productMark "W1" with radius 5 gives "W1R5".
        var elementName = string.Format("{0}R{1}", entityParams.productMark, radius);
        var result = CommonCreators.CreateElement(model, entityParams, elementName, productDefinitionShape);
        txn.Commit();
        return result;
      }
    }
  }
}
