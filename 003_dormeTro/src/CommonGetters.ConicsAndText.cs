/*
 * Finds or creates conics, parameter-trimmed curves, text literals with planar extents, grid axes,
 * circle and rectangle profiles, and extruded solids in an IfcStore. Most getters look the entity
 * up first and create it only when the lookup returns null. Radii, sizes and depths are matched
 * with exact ==, so values differing only by rounding give separate entities. The segment-based
 * circle and ellipse overloads turn a managed segment into a 2D placement and delegate to the
 * placement-based getters. The geometric curve set and the New methods skip the lookup and add an
 * entity on every call.
 */
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationDefinitionResource;
using Xbim.Ifc4.ProfileResource;

namespace dormeTro
{
	public partial class CommonGetters
	{

		/// <summary>
		/// Parameter-value overload, reached from the Collect methods with start and end angles.
		/// The master representation defaults to PARAMETER. Equals compares boxed values; a stored
		/// curve with an empty trim list yields null and never matches.
		/// </summary>
		internal static IIfcTrimmedCurve GetIfcTrimmedCurve(IfcStore model, IIfcCurve basisCurve, IfcParameterValue trim1, IfcParameterValue trim2, bool senseAgreement = true, IfcTrimmingPreference masterRepresentation = IfcTrimmingPreference.PARAMETER)
		{
			IIfcTrimmedCurve trimmedCurve = GetEntity<IIfcTrimmedCurve>(model, curve => curve.BasisCurve == basisCurve
				&& Equals(curve.Trim1.FirstOrDefault(), trim1)
				&& Equals(curve.Trim2.FirstOrDefault(), trim2)
				&& curve.SenseAgreement == senseAgreement
				&& curve.MasterRepresentation == masterRepresentation);
			if (trimmedCurve == null)
			{
				trimmedCurve = CreateNewElement<IIfcTrimmedCurve, IfcTrimmedCurve>(model, ent => { ent.BasisCurve = basisCurve; ent.Trim1.Add(trim1); ent.Trim2.Add(trim2); ent.SenseAgreement = senseAgreement; ent.MasterRepresentation = masterRepresentation; });
			}
			return trimmedCurve;
		}

		/// <summary>
		/// position is the IfcAxis2Placement select, so it accepts both the 2D placements of
		/// CollectIfcCompositeCurveSegments and the 3D ones of the 3D variant.
		/// </summary>
		internal static IIfcCircle GetIfcCircle(IfcStore model, IfcAxis2Placement position, double radius)
		{
			IIfcCircle circle = GetEntity<IIfcCircle>(model, curve => curve.Position == position && curve.Radius == radius);
			if (circle == null)
			{
				circle = CreateNewElement<IIfcCircle, IfcCircle>(model, ent => { ent.Position = position; ent.Radius = radius; });
			}
			return circle;
		}

		internal static IIfcEllipse GetIfcEllipse(IfcStore model, IfcAxis2Placement position, double radius1, double radius2)
		{
			IIfcEllipse ellipse = GetEntity<IIfcEllipse>(model, curve => curve.Position == position && curve.SemiAxis1 == radius1 && curve.SemiAxis2 == radius2);
			if (ellipse == null)
			{
				ellipse = CreateNewElement<IIfcEllipse, IfcEllipse>(model, ent => { ent.Position = position; ent.SemiAxis1 = radius1; ent.SemiAxis2 = radius2; });
			}
			return ellipse;
		}

		/// <summary>
		/// No lookup is done, so every call adds a new curve set; xLines are added before yLines.
		/// </summary>
		internal static IIfcGeometricCurveSet GetIfcGeometricCurveSet(IfcStore model, List<IIfcPolyline> xLines, List<IIfcPolyline> yLines)
		{
			return CreateNewElement<IIfcGeometricCurveSet, IfcGeometricCurveSet>(model, ent => { ent.Elements.AddRange(xLines); ent.Elements.AddRange(yLines); });
		}

		internal static IIfcTextLiteralWithExtent GetIfcTextLiteralWithExtent(IfcStore model, IIfcAxis2Placement3D position, string strText, IIfcPlanarExtent extent)
		{
			// Matching compares only placement, literal text and extent. Path and box alignment
			// are fixed on creation, so any stored literal with the same three values is returned.
			IIfcTextLiteralWithExtent textLiteralWithExtent = GetEntity<IIfcTextLiteralWithExtent>(model, ent => ent.Placement == position && ent.Literal == strText && ent.Extent == extent);
			if (textLiteralWithExtent == null)
			{
				return NewIfcTextLiteralWithExtent(model, position, strText, extent);
			}
			return textLiteralWithExtent;
		}

		internal static IIfcTextLiteralWithExtent NewIfcTextLiteralWithExtent(IfcStore model, IIfcAxis2Placement3D position, string strText, IIfcPlanarExtent extent)
		{
			// Every literal created here reads to the RIGHT and is anchored at "bottom-left" of
			// its extent.
			return CreateNewElement<IIfcTextLiteralWithExtent, IfcTextLiteralWithExtent>(model, ent => { ent.Placement = position; ent.Literal = strText; ent.Extent = extent; ent.Path = IfcTextPath.RIGHT; ent.BoxAlignment = "bottom-left"; });
		}

		internal static IIfcPlanarExtent GetIfcPlanarExtent(IfcStore model, double dSizeInX, double dSizeInY)
		{
			IIfcPlanarExtent textExtent = GetEntity<IIfcPlanarExtent>(model, ent => ent.SizeInX == dSizeInX && ent.SizeInY == dSizeInY);
			if (textExtent == null)
			{
				return NewIfcPlanarExtent(model, dSizeInX, dSizeInY);
			}
			return textExtent;
		}

		internal static IIfcPlanarExtent NewIfcPlanarExtent(IfcStore model, double dSizeInX, double dSizeInY)
		{
			return CreateNewElement<IIfcPlanarExtent, IfcPlanarExtent>(model, ent => { ent.SizeInX = dSizeInX; ent.SizeInY = dSizeInY; });
		}

		/// <summary>
		/// AxisCurve is compared by reference, so one grid axis exists per curve instance.
		/// </summary>
		internal static IIfcGridAxis GetIfcGridAxis(IfcStore model, IIfcCurve curve)
		{
			IIfcGridAxis gridAxis = GetEntity<IIfcGridAxis>(model, axis => axis.AxisCurve == curve);
			if (gridAxis == null)
			{
				gridAxis = CreateNewElement<IIfcGridAxis, IfcGridAxis>(model, axis => axis.AxisCurve = curve);
			}
			return gridAxis;
		}

		/// <summary>
		/// Drops the Z of the center and reference and builds the same 2D placement the Collect
		/// methods build for circle segments, so an equal circle already in the model is reused.
		/// </summary>
		internal static IIfcCircle GetIfcCircle(IfcStore model, ManagedCurveSegmentCircle circle)
		{
			XbimPoint3D pt = circle.centerPoint;
			IIfcCartesianPoint point = GetIfcCartesianPoint2D(model, pt.X, pt.Y);
			XbimVector3D vec = circle.reference;
			IIfcDirection dir = GetIfcDirection2D(model, vec.X, vec.Y);
			IIfcAxis2Placement2D position = GetIfcAxis2Placement2D(model, point, dir);
			return GetIfcCircle(model, position, circle.radius);
		}

		internal static IIfcEllipse GetIfcEllipse(IfcStore model, ManagedCurveSegmentEllipse ellipse)
		{
			XbimPoint3D pt = ellipse.centerPoint;
			IIfcCartesianPoint point = GetIfcCartesianPoint2D(model, pt.X, pt.Y);
			XbimVector3D vec = ellipse.reference;
			IIfcDirection dir = GetIfcDirection2D(model, vec.X, vec.Y);
			IIfcAxis2Placement2D position = GetIfcAxis2Placement2D(model, point, dir);
			return GetIfcEllipse(model, position, ellipse.radius1, ellipse.radius2);
		}

		internal static IIfcCircleProfileDef GetIfcCircleProfileDef(IfcStore model, object profileType, IfcLabel profileName, IIfcAxis2Placement2D position, double radius)
		{
			// profileType arrives as object and is cast to dynamic, so both the comparison with
			// ProfileType and the assignment are resolved at run time.
			IIfcCircleProfileDef profile = GetEntity<IIfcCircleProfileDef>(model, circle => circle.ProfileName.Equals(profileName) && circle.Position == position && circle.Radius == radius && circle.ProfileType == (dynamic)profileType);
			if (profile == null)
			{
				profile = CreateNewElement<IIfcCircleProfileDef, IfcCircleProfileDef>(model, ent => { ent.ProfileType = (dynamic)profileType; ent.ProfileName = profileName; ent.Position = position; ent.Radius = radius; });
			}
			return profile;
		}

		internal static IIfcRectangleProfileDef GetIfcRectangleProfileDef(IfcStore model, object profileType, IfcLabel profileName, IIfcAxis2Placement2D position, double xDim, double yDim)
		{
			IIfcRectangleProfileDef profile = GetEntity<IIfcRectangleProfileDef>(model, rectangle => rectangle.ProfileName.Equals(profileName) && rectangle.Position == position && rectangle.XDim == xDim && rectangle.YDim == yDim && rectangle.ProfileType == (dynamic)profileType);
			if (profile == null)
			{
				profile = CreateNewElement<IIfcRectangleProfileDef, IfcRectangleProfileDef>(model, ent => { ent.ProfileType = (dynamic)profileType; ent.ProfileName = profileName; ent.Position = position; ent.XDim = xDim; ent.YDim = yDim; });
			}
			return profile;
		}

		/// <summary>
		/// Creates an IfcExtrudedAreaSolid object in the model using the given parameters.
		/// </summary>
		/// <param name="sweptArea"> Define the swept area to use. </param>
		/// <param name="position"> represent the position of the object. </param>
		/// <param name="extrudeDirection"> Determines the extrusion direction. </param>
		/// <param name="depth"> Determines the height of the extrusion. </param>
		/// <returns> Instance of the IfcExtrudedAreaSolid. </returns>
		private static IIfcExtrudedAreaSolid NewIfcExtrudedAreaSolid(IfcStore model, IIfcProfileDef sweptArea, IIfcAxis2Placement3D position, IIfcDirection extrudeDirection, double depth)
		{
			return CreateNewElement<IIfcExtrudedAreaSolid, IfcExtrudedAreaSolid>(model, ent => { ent.SweptArea = sweptArea; ent.Position = position; ent.ExtrudedDirection = extrudeDirection; ent.Depth = depth; });
		}



		/// <summary>
		/// Profile, placement and direction are matched by reference and depth by exact equality;
		/// only when no solid matches is NewIfcExtrudedAreaSolid called.
		/// </summary>
		internal static IIfcExtrudedAreaSolid GetIfcExtrudedAreaSolid(IfcStore model, IIfcProfileDef sweptArea, IIfcAxis2Placement3D position, IIfcDirection extrudeDirection, double depth)
		{
			IIfcExtrudedAreaSolid solid = GetEntity<IIfcExtrudedAreaSolid>(model, es => es.SweptArea == sweptArea && es.Position == position && es.ExtrudedDirection == extrudeDirection && es.Depth == depth);
			if (solid == null)
			{
				return NewIfcExtrudedAreaSolid(model, sweptArea, position, extrudeDirection, depth);
			}
			return solid;
		}
	}
}
