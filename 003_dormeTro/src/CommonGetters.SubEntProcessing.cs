/*
 * Turns parametric sub-entities into IFC4 representation items inside an IfcStore model.
 * ProcessParametricSubEnt picks a handler from the sub-entity's runtime type. Each handler builds
 * its placement, profile and solid through the shared getter helpers, appends the result to the
 * caller's list and returns a representation-type string. Most handlers also apply surface
 * shading. Arrays are exported by building one shape representation from the array's sub-entities
 * once, then adding one mapped item per array position, each carrying its own Cartesian
 * transformation operator. Mirrored sub-entities are wrapped in a mapped item whose operator
 * negates the first axis.
 */
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.PresentationOrganizationResource;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.GeometricConstraintResource;
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc4.StructuralElementsDomain;

namespace dormeTro
{
    /// <summary>   IFC common getters for representation .   </summary>
    ///-------------------------------------------------------------------------------------------------
    public partial class CommonGetters
    {
        /// <summary>   Retrieves from ManagedArray space.   returns a colections of IIfcRepresentationItem .   </summary>
        ///-------------------------------------------------------------------------------------------------
        /// <param name="model">    The model. </param>
        /// <param name="array">    The array. </param>
        /// <param name="mappedItems">  receives the mapped IIfcRepresentationItem.   </param>
        ///-------------------------------------------------------------------------------------------------
        internal static void GetMappedRepresentationsItems(IfcStore model, ParametricArray array, List<IIfcRepresentationItem> mappedItems, List<int> currentIters)
        {
            // Holds the array's own sub-entity geometry, built once. Every mapped item in both
            // loops below reuses the single shape made from this list.
            var mappedArrayShape = new List<IIfcRepresentationItem>();
            // Every faceted brep among the array's sub-entities gets the flag and the recursive
            // matrix before GetParametricSolidRepresentationItems runs, so that call receives them
            // already marked.
            foreach (var se in array.subEnts)
            {
                if (se is FacetedBrep)
                {
                    (se as FacetedBrep).IsNeedTransform = true;
                    (se as FacetedBrep).TransformMatr = array.subEnts.GetMatrixRecursive();
                }
            }

            ManagedParametricSolid paresli = array.subEnts;
            // Fills mappedArrayShape and reports the representation type that labels the shared
            // shape on the next line.
            GetParametricSolidRepresentationItems(model, array.subEnts, mappedArrayShape, out string representationType, currentIters);
            // This one Body shape is passed to every GetIfcRepresentationMap call in both loops,
            // so all copies share the same geometry.
            var shape = GetIfcShapeRepresentation(model, mappedArrayShape.ToArray(), Body, representationType);

            // Uses Contains rather than equality, so a type string containing both markers runs
            // both this branch and the circular one.
            if (array.ArrayType.Contains("ARRAY_RECT"))
            {
                // One copy per grid cell. For example, 3 columns, 2 rows and 2 levels give 12
                // copies. If any count is zero, no items are added.
                int itersCount = array.ColumnsCount * array.RowsCount * array.LevelsCount;
                for (int i = 0; i < itersCount; i++)
                {
                    int currRowsAndColumnsIter = 0;
                    int currColumnsIter = 0;
                    int currRowsIter = 0;
                    int currLevelsIter = 0;
                    // Splits the flat index into level, column and row, with rows varying fastest.
                    // With ColumnsCount 3, RowsCount 2 and i = 9: level = 9/6 = 1, remainder 3,
                    // column = 3/2 = 1, row = 3%2 = 1. A zero remainder leaves column and row at
                    // 0, which is also what the division would give.
                    currLevelsIter = i / (array.ColumnsCount * array.RowsCount);
                    currRowsAndColumnsIter = i % (array.ColumnsCount * array.RowsCount);
                    if (currRowsAndColumnsIter > 0)
                    {
                        currColumnsIter = currRowsAndColumnsIter / array.RowsCount;
                        currRowsIter = currRowsAndColumnsIter % array.RowsCount;
                    }

                    // Row direction is Normal × Reference, normalized. Reference and Normal are
                    // used unnormalized below, so their lengths scale the column and level steps.
                    XbimVector3D rowStepDir = array.Normal.CrossProduct(array.Reference);
                    XbimVector3D normRowStepDir = rowStepDir.Normalized();
                    // Position = Origin + Reference·ColumnStep·column + rowDir·RowStep·row +
                    // Normal·LevelStep·level.
                    XbimPoint3D pointArray = array.Origin;
                    pointArray += array.Reference * array.ColumnStep * currColumnsIter;
                    pointArray += normRowStepDir * array.RowStep * currRowsIter;
                    pointArray += array.Normal * array.LevelStep * currLevelsIter;

                    var cartPoint = GetIfcCartesianPoint(model, pointArray.X, pointArray.Y, pointArray.Z);
                    var dir1 = GetIfcDirection(model, array.Reference);
                    var dir2 = GetIfcDirection(model, normRowStepDir);
                    var dir3 = GetIfcDirection(model, array.Normal);
                    // Places the copy in the frame (Reference, row direction, Normal) at the
                    // computed point, with scale 1.
                    var cartTransfOper = GetIfcCartesianTransformationOperator3D(model, dir1, dir2, dir3, cartPoint, 1);
                    // The mapping origin is the identity placement at the world origin, so the
                    // transformation operator alone decides where each copy lands.
                    var axis_placement = GetIfcAxis2Placement3D(model, new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0));
                    var repMap = GetIfcRepresentationMap(model, axis_placement, shape);
                    var mappedItem = GetIfcMappedItem(model, repMap, cartTransfOper);
                    mappedItems.Add(mappedItem);
                }
            }
            if (array.ArrayType.Contains("ARRAY_CIRC"))
            {
                // One copy per element per level. If ElementsCount is zero the loop never runs, so
                // the divisions by ElementsCount below are never reached with zero.
                int itersCount = array.ElementsCount * array.LevelsCount;
                // The array matrix is computed once and combined with a fresh rotation in each
                // iteration.
                var arrayMatr = array.GetMatrix3D();
                for (int i = 0; i < itersCount; i++)
                {
                    // The copy is built in the array's local frame first: it starts at the local
                    // origin and is raised along local z by LevelStep for each level.
                    XbimPoint3D pointArray = new XbimPoint3D(0, 0, 0);
                    int currLevelsIter = 0;
                    int currElementsIter = 0;
                    currLevelsIter = i / array.ElementsCount;
                    pointArray += new XbimVector3D(0, 0, 1) * array.LevelStep * currLevelsIter;

                    // need to rotate relative to axis-z
                    currElementsIter = i - currLevelsIter * array.ElementsCount;
                    // Spreads elements so the first is at 0 and the last at Angle. With Angle π
                    // and 5 elements the step is π/4, giving 0, π/4, π/2, 3π/4, π. A single
                    // element stays at angle 0, which avoids dividing by zero.
                    double rotateAngle = 0;
                    if (array.ElementsCount != 1)
                    {
                        rotateAngle = currElementsIter * (array.Angle / (array.ElementsCount - 1));
                    }
                    XbimVector3D dir1loc_source = new XbimVector3D(1, 0, 0);
                    XbimVector3D dir3loc_source = new XbimVector3D(0, 0, 1);
                    var mtrRotZ = new XbimMatrix3D();
                    mtrRotZ.RotateAroundZAxis(rotateAngle);
                    // The per-element rotation about local z is combined with the array matrix
                    // into one transform. That transform is used for the point and for both axes.
                    XbimMatrix3D multMatr = XbimMatrix3D.Multiply(mtrRotZ, arrayMatr);
                    pointArray = multMatr.Transform(pointArray);
                    // Only the x and z axes are transformed. The y axis is rebuilt as z × x and
                    // normalized, so the operator gets a right-handed frame.
                    dir1loc_source = multMatr.Transform(dir1loc_source);
                    dir3loc_source = multMatr.Transform(dir3loc_source);
                    XbimVector3D dir2loc = dir3loc_source.CrossProduct(dir1loc_source);
                    XbimVector3D dir2loc_source = dir2loc.Normalized();
                    var dir1 = GetIfcDirection(model, dir1loc_source);
                    var dir2 = GetIfcDirection(model, dir2loc_source);
                    var dir3 = GetIfcDirection(model, dir3loc_source);
                    var cartPoint = GetIfcCartesianPoint(model, pointArray.X, pointArray.Y, pointArray.Z);
                    var cartTransfOper = GetIfcCartesianTransformationOperator3D(model, dir1, dir2, dir3, cartPoint, 1);
                    var axis_placement = GetIfcAxis2Placement3D(model, new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0));
                    var repMap = GetIfcRepresentationMap(model, axis_placement, shape);
                    var mappedItem = GetIfcMappedItem(model, repMap, cartTransfOper);
                    mappedItems.Add(mappedItem);
                }
            }

        }

        /// <summary>
        /// Setting Capacity below the list's current Count throws, so the list must not already
        /// hold more than parametricSolid.Count items. Only LinkedSubEnt is processed, and
        /// IsArcLinkSurf is forwarded with it.
        /// </summary>
        internal static void GetParametricSolidLinkedItem(IfcStore model, ManagedParametricSolid parametricSolid, List<IIfcRepresentationItem> items, out string representationType)
        {
            items.Capacity = parametricSolid.Count;
            ParametricSubEnt subEnt = parametricSolid.LinkedSubEnt;
            representationType = ProcessParametricSubEnt(model, subEnt, items, parametricSolid.IsArcLinkSurf);
        }

        /// <summary>
        /// Checks run in order with is, so a sub-entity matching an earlier type is handled there.
        /// A null or unmatched sub-entity adds nothing and yields SolidModel. isArcLinkSurf reaches
        /// only the sphere, extrusion and sweep-area handlers.
        /// </summary>
        internal static string ProcessParametricSubEnt(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items, bool isArcLinkSurf = false)
        {
            if (subEnt is ParametricBox)
                return ProcessParametricBox(model, subEnt, items);

            else if (subEnt is ParametricSphere)
                return ProcessParametricSphere(model, subEnt, items, isArcLinkSurf);

            else if (subEnt is ParametricExtrusion)
                return ProcessParametricExtrusion(model, subEnt, items, isArcLinkSurf);

            else if (subEnt is ParametricSweepArea)
                return ProcessParametricSweepArea(model, subEnt, items, isArcLinkSurf);

            else if (subEnt is ParametricCylinder)
                return ProcessParametricCylinder(model, subEnt, items);

            else if (subEnt is ParametricCone)
                return ProcessParametricCone(model, subEnt, items);

            else if (subEnt is ParametricPyramid)
                return ProcessParametricPyramid(model, subEnt, items);

            else if (subEnt is ParametricRevolve)
                return ProcessParametricRevolve(model, subEnt, items);

            else if (subEnt is ParametricDish)
                return ProcessParametricDish(model, subEnt, items);

            else if (subEnt is ParametricSlice)
                return ProcessParametricSlice(model, subEnt, items);

            else if (subEnt is ParametricCurve)
                return ProcessParametricCurve(model, subEnt, items);

            else if (subEnt is ParametricHatch)
                return ProcessParametricHatch(model, subEnt, items);

            else if (subEnt is FacetedBrep)
                return ProcessFacetedBrep(model, subEnt, items);
            else return SolidModel;
        }

        /// <summary>
        /// Places the text in the sub-entity's frame with a fixed 10 by 10 planar extent. No
        /// shading is applied, and the result is reported as SweptSolid.
        /// </summary>
        internal static string ProcessParametricText(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            ParametricText currentText = subEnt as ParametricText;
            var axisPlacement = GetIfcAxis2Placement3D(model, subEnt.Origin, subEnt.Normal, subEnt.Reference);
            var planarExtent = GetIfcPlanarExtent(model, 10, 10);
            var textLiteral = GetIfcTextLiteralWithExtent(model, axisPlacement, currentText.m_strText, planarExtent);
            items.Add(textLiteral);
            return SweptSolid;
        }

        /// <summary>
        /// IFC rectangle profiles are centred on their position, so the origin is shifted by half
        /// the length and half the width to put a box corner at Origin. Example with Length 4 and
        /// Width 2: unmirrored centre = Origin + 2·Ref + 1·W; mirrored centre = Origin − 4·Ref +
        /// 2·Ref + 1·W = Origin − 2·Ref + 1·W. The mirrored box therefore extends backwards along
        /// Reference instead of being wrapped in a mapped item. W is −(Reference × Normal),
        /// normalized.
        /// </summary>
        internal static string ProcessParametricBox(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            ParametricBox currentBox = subEnt as ParametricBox;
            XbimPoint3D pointOrigin = subEnt.Origin;
            if (currentBox.IsMirrored)
            {
                pointOrigin = pointOrigin + currentBox.Length * subEnt.Reference.Negated().Normalized();
            }
            pointOrigin = pointOrigin + currentBox.Length / 2 * subEnt.Reference.Normalized();
            XbimVector3D widthDirection = subEnt.Reference.CrossProduct(subEnt.Normal).Negated();
            pointOrigin = pointOrigin + currentBox.Width / 2 * widthDirection.Normalized();
            var axloc = GetIfcAxis2Placement3D(model, pointOrigin, subEnt.Normal, subEnt.Reference);
            // The profile sits at the placement origin, so the shifted pointOrigin alone positions
            // the box.
            var rectprof = GetIfcRectangleProfileDef(model, IfcProfileTypeEnum.AREA, "ParSolidProfile", GetZeroIfcAxis2Placement2D(model), currentBox.Length, currentBox.Width);
            // Extrudes by Height along the placement's positive z, which is Normal.
            IIfcRepresentationItem extsolid = GetIfcExtrudedAreaSolid(model, rectprof, axloc, GetPositiveZDir(model), currentBox.Height);
            // Material and appereance
            IfcManagedExporter.SetSurfaceShading(model, ref extsolid, subEnt.Color, subEnt.Transparency);
            items.Add(extsolid);
            return SweptSolid;
        }

        /// <summary>
        /// Builds a frame at the sub-entity's origin from Reference, Normal × Reference and Normal.
        /// It negates the first axis, which mirrors the item across the plane of the other two. The
        /// item is wrapped alone in a new Body shape labelled SweptSolid.
        /// </summary>
        internal static IIfcMappedItem GetMirroredSubEnt(IfcStore model, ParametricSubEnt subEnt, IIfcRepresentationItem item)
        {
            var cPoint = GetIfcCartesianPoint(model, subEnt.Origin.X, subEnt.Origin.Y, subEnt.Origin.Z);
            XbimVector3D dir1 = subEnt.Reference;
            XbimVector3D dir3 = subEnt.Normal;
            // With dir1 negated and dir2 = dir3 × dir1, the operator's axes are left-handed, and
            // that handedness produces the mirror image.
            XbimVector3D dir2 = dir3.CrossProduct(dir1).Normalized();
            var cDir1neg = GetIfcDirection(model, dir1.Negated());
            var cDir2norm = GetIfcDirection(model, dir2);
            var cDir3norm = GetIfcDirection(model, dir3);
            var cartTransfOper = GetIfcCartesianTransformationOperator3D(model, cDir1neg, cDir2norm, cDir3norm, cPoint, 1);
            var axis_placement = GetIfcAxis2Placement3D(model, new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0));
            List<IIfcRepresentationItem> itemsSh = new List<IIfcRepresentationItem>();
            itemsSh.Add(item);
            var shape = GetIfcShapeRepresentation(model, itemsSh.ToArray(), Body, SweptSolid);
            var repMap = GetIfcRepresentationMap(model, axis_placement, shape);
            return GetIfcMappedItem(model, repMap, cartTransfOper);
        }

        /// <summary>   Gets mirrored subent.   </summary>
        ///-------------------------------------------------------------------------------------------------
        /// <param name="model">   The model. </param>
        /// <param name="item"> Representing the item. </param>
        /// <param name="msMatr">   The ms matr. </param>
        ///-------------------------------------------------------------------------------------------------
        internal static IIfcMappedItem GetMirroredSubEnt(IfcStore model, IIfcRepresentationItem item, XbimMatrix3D msMatr)
        {
            // A null item returns null before any entity is created.
            if (item == null) return null;
            // Reads the frame from the matrix by transforming the unit axes and the origin point.
            // Unlike the other overload, these axes are not normalized here.
            XbimVector3D dir1 = msMatr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D dir2 = msMatr.Transform(new XbimVector3D(0, 1, 0));
            XbimVector3D dir3 = msMatr.Transform(new XbimVector3D(0, 0, 1));
            XbimPoint3D orig = msMatr.Transform(new XbimPoint3D(0, 0, 0));
            // Negating only the first axis turns the matrix frame into a mirror about its y–z
            // plane.
            var cDir1neg = GetIfcDirection(model, dir1.Negated());
            var cDir2norm = GetIfcDirection(model, dir2);
            var cDir3norm = GetIfcDirection(model, dir3);
            var cPoint = GetIfcCartesianPoint(model, orig);
            var cartTransfOper = GetIfcCartesianTransformationOperator3D(model, cDir1neg, cDir2norm, cDir3norm, cPoint, 1);
            var axis_placement = GetIfcAxis2Placement3D(model, new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0));
            List<IIfcRepresentationItem> itemsSh = new List<IIfcRepresentationItem>();
            itemsSh.Add(item);
            var shape = GetIfcShapeRepresentation(model, itemsSh.ToArray(), Body, SweptSolid);
            var repMap = GetIfcRepresentationMap(model, axis_placement, shape);
            return GetIfcMappedItem(model, repMap, cartTransfOper);
        }


        /// <summary>
        /// A list holding exactly one circle segment becomes an IfcCircle. Any other list becomes a
        /// composite curve built from all its segments, including a single non-circle segment.
        /// </summary>
        internal static IIfcCurve GetAreaCurve(IfcStore model, ManagedCurveSegmentArray segments)
        {
            IIfcCurve curve = null;
            if (segments.Count() == 1)
            {
                var circle = segments[0] as ManagedCurveSegmentCircle;
                if (circle != null)
                {
                    curve = GetIfcCircle(model, circle);
                }
            }
            if (curve == null)
            {
                var cCurveSegments = CollectIfcCompositeCurveSegments(model, segments);
                curve = GetIfcCompositeCurve(model, cCurveSegments);
            }

            return curve;
        }

        /// <summary>   Process the parametric extrusion.   </summary>
        ///-------------------------------------------------------------------------------------------------
        /// <param name="model">            The model. </param>
        /// <param name="subEnt">           The subent. </param>
        /// <param name="items">            The items. </param>
        /// <param name="isArcLinkSurf">    true if this object is arc link surface. </param>
        ///
        /// <returns>   A string. </returns>
        ///-------------------------------------------------------------------------------------------------
        internal static string ProcessParametricExtrusion(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items, bool isArcLinkSurf = false)
        {
            ParametricExtrusion currentEx = subEnt as ParametricExtrusion;
            // The profile curve comes from GetAreaCurve, so a single circle segment yields a
            // circle profile rather than a composite curve.
            var currCompCur = GetAreaCurve(model, currentEx.Segments);
            var extPlane = GetIfcArbitraryClosedProfileDef(model, Xbim.Ifc4.Interfaces.IfcProfileTypeEnum.AREA, "ParSolidProfile", currCompCur);

            var axloc = GetIfcAxis2Placement3D(model, subEnt.Origin, subEnt.Normal, subEnt.Reference);
            // Extrudes by Depth along the placement's positive z, which is the sub-entity's
            // Normal.
            IIfcRepresentationItem extSolid = GetIfcExtrudedAreaSolid(model, extPlane, axloc, GetPositiveZDir(model), currentEx.Depth);
            // Material and appereance
            IfcManagedExporter.SetSurfaceShading(model, ref extSolid, subEnt.Color, subEnt.Transparency);
            // Shading is applied before wrapping, so the mirrored mapped item contains the styled
            // solid. The operator from msCoordMatr is applied on top of the solid's own placement.
            if (subEnt.IsMirrored)
            {
                items.Add(GetMirroredSubEnt(model, extSolid, subEnt.msCoordMatr));
            }
            else
            {
                items.Add(extSolid);
            }

            return SweptSolid;
        }

        /// <summary>   Process the parametric sphere.   </summary>
        ///-------------------------------------------------------------------------------------------------
        /// <param name="model">            The model. </param>
        /// <param name="subEnt">           The subent. </param>
        /// <param name="items">            The items. </param>
        /// <param name="isArcLinkSurf">    true if this object is arc link surface. </param>
        ///
        /// <returns>   A string. </returns>
        ///-------------------------------------------------------------------------------------------------
        internal static string ProcessParametricSphere(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items, bool isArcLinkSurf = false)
        {
            ParametricSphere currSph = subEnt as ParametricSphere;
            // The sphere is centred at the sub-entity's origin, and Normal and Reference orient
            // its placement.
            var axis_placement = GetIfcAxis2Placement3D(model, subEnt.Origin, subEnt.Normal, subEnt.Reference);
            IIfcRepresentationItem ent = GetIfcSphere(model, axis_placement, currSph.Radius);
            // Material and appereance
            IfcManagedExporter.SetSurfaceShading(model, ref ent, subEnt.Color, subEnt.Transparency);
            items.Add(ent);

            return SweptSolid;
        }

        /// <summary>   Process the parametric sweep area.   </summary>
        ///-------------------------------------------------------------------------------------------------
        /// <param name="model">            The model. </param>
        /// <param name="subEnt">           The subent. </param>
        /// <param name="items">            The items. </param>
        /// <param name="isArcLinkSurf">    true if this object is arc link surface. </param>
        ///
        /// <returns>   A string. </returns>
        ///-------------------------------------------------------------------------------------------------
        internal static string ProcessParametricSweepArea(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items, bool isArcLinkSurf = false)
        {
            ParametricSweepArea current = subEnt as ParametricSweepArea;
            var axis_placement = GetIfcAxis2Placement3D(model, subEnt.Origin, subEnt.Normal, subEnt.Reference);
            // The area profile goes through GetAreaCurve's circle shortcut, but the path below is
            // always a 3D composite curve.
            var currCompCurAr = GetAreaCurve(model, current.AreaSegments);
            var extAreaPlane = GetIfcArbitraryClosedProfileDef(model, Xbim.Ifc4.Interfaces.IfcProfileTypeEnum.AREA, "ParSolidProfile", currCompCurAr);
            var pathSegments = CollectIfcCompositeCurveSegments3D(model, current.PathSegments);
            var pathCurve = GetIfcCompositeCurve(model, pathSegments);
            var dir = GetIfcDirection(model, 0, 0, 1);
            // The swept solid uses the sub-entity's placement and a fixed reference direction of
            // (0,0,1) for the profile's orientation along the path.
            IIfcRepresentationItem sweepedSolid = GetIfcFixedReferenceSweptAreaSolid(model, extAreaPlane, pathCurve, axis_placement, dir);
            // Material and appereance
            IfcManagedExporter.SetSurfaceShading(model, ref sweepedSolid, subEnt.Color, subEnt.Transparency);
            items.Add(sweepedSolid);
            return SweptSolid;
        }

        /// <summary>   Process the parametric revolve.   </summary>
        ///-------------------------------------------------------------------------------------------------
        /// <param name="model">    The model. </param>
        /// <param name="subEnt">   The subent. </param>
        /// <param name="items">    The items. </param>
        ///
        /// <returns>   A string. </returns>
        ///-------------------------------------------------------------------------------------------------
        internal static string ProcessParametricRevolve(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            // A single closed segment is turned into one matching curve: circle, ellipse or
            // polyline, tested in that order. Anything else, or more than one segment, becomes a
            // composite curve.
            ParametricRevolve current = subEnt as ParametricRevolve;
            IIfcCurve currImplCur = null;
            //Check maybe closed curve has only one segment
            if (current.Segments.Count() == 1)
            {
                var circ = current.Segments[0] as ManagedCurveSegmentCircle;
                if (circ != null)
                {
                    currImplCur = GetIfcCircle(model, circ);
                }

                var elip = current.Segments[0] as ManagedCurveSegmentEllipse;
                if (elip != null)
                {
                    currImplCur = GetIfcEllipse(model, elip);
                }

                var polyLine = current.Segments[0] as ManagedCurveSegmentPolyLine;
                if (polyLine != null)
                {
                    // Polyline points keep their order and their z values.
                    var cPoints = new List<IIfcCartesianPoint>();
                    for (int j = 0; j < polyLine._points.Count; j++)
                    {
                        var point = polyLine._points[j];
                        cPoints.Add(GetIfcCartesianPoint(model, point.X, point.Y, point.Z));
                    }
                    currImplCur = GetIfcPolyline(model, cPoints);
                }
            }
            if (currImplCur == null)
            {
                var cCurveSegments = CollectIfcCompositeCurveSegments(model, current.Segments);
                currImplCur = GetIfcCompositeCurve(model, cCurveSegments);
            }
            var extPlane = GetIfcArbitraryClosedProfileDef(model, Xbim.Ifc4.Interfaces.IfcProfileTypeEnum.AREA, "ParSolidProfile", currImplCur);

            var cPoint1 = GetIfcCartesianPoint(model, subEnt.Origin.X, subEnt.Origin.Y, subEnt.Origin.Z);
            var cDir1 = GetIfcDirection(model, subEnt.Normal.X, subEnt.Normal.Y, subEnt.Normal.Z);
            var cDir2 = GetIfcDirection(model, subEnt.Reference.X, subEnt.Reference.Y, subEnt.Reference.Z);
            // Normal becomes the placement's z axis and Reference its x direction.
            var axLoc = GetIfcAxis2Placement3D(model, cPoint1, cDir1, cDir2);

            // The revolution axis is local x through the local origin. A negative angle is made
            // positive by reversing the axis, which gives the same sweep. For example, −π/2
            // becomes π/2 about (−1,0,0).
            var dirAxis1 = new XbimVector3D(1, 0, 0);
            double angle = current.Angle;
            if (angle < 0)
            {
                dirAxis1 = dirAxis1.Negated();
                angle *= -1;
            }
            var cPointRow = GetIfcCartesianPoint(model, 0, 0, 0);
            var cDirAxis1 = GetIfcDirection(model, dirAxis1.X, dirAxis1.Y, dirAxis1.Z);
            var axLocAxis1 = GetIfcAxis1Placement(model, cPointRow, cDirAxis1);
            IIfcRepresentationItem revolvedArea = GetIfcRevolvedAreaSolid(model, extPlane, axLoc, axLocAxis1, angle);
            // Material and appereance
            IfcManagedExporter.SetSurfaceShading(model, ref revolvedArea, subEnt.Color, subEnt.Transparency);
            if (subEnt.IsMirrored)
            {
                items.Add(GetMirroredSubEnt(model, revolvedArea, subEnt.msCoordMatr));
            }
            else
            {
                items.Add(revolvedArea);
            }
            return SweptSolid;
        }

        ///-------------------------------------------------------------------------------------------------
        /// <summary>   Process the parametric dish.   </summary>
        ///
        /// <param name="model">    The model. </param>
        /// <param name="subEnt">   The subent. </param>
        /// <param name="items">    The items. </param>
        ///
        /// <returns>   A string. </returns>
        ///-------------------------------------------------------------------------------------------------
        internal static string ProcessParametricDish(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            // The profile is a quarter of the ellipse with semi-axes Radius and Height, trimmed
            // between parameters 0 and π/2. The polyline (0,Height)→(0,0)→(Radius,0) closes it
            // along the local axes. Example with Radius 3 and Height 1: the arc runs between (3,0)
            // and (0,1), and the polyline goes down to (0,0) and out to (3,0). Revolving this
            // profile a full turn gives a solid dome.
            ParametricDish current = subEnt as ParametricDish;
            var c2dPointEl = GetIfcCartesianPoint2D(model, 0, 0);
            var c2dDirX = GetIfcDirection2D(model, 1, 0);
            var axLoc2D = GetIfcAxis2Placement2D(model, c2dPointEl, c2dDirX);
            IIfcCompositeCurveSegment[] cCurveSegments = new IIfcCompositeCurveSegment[2];
            var ent1 = GetIfcEllipse(model, axLoc2D, current.Radius, current.Height);
            var trimCurve = GetIfcTrimmedCurve(model, ent1, 0, Math.PI / 2, true, IfcTrimmingPreference.PARAMETER);
            cCurveSegments[0] = GetIfcCompositeCurveSegment(model, IfcTransitionCode.CONTINUOUS, true, trimCurve);
            XbimPoint3D pointSec1 = new XbimPoint3D(0, current.Height, 0);
            XbimPoint3D pointSec2 = new XbimPoint3D(0, 0, 0);
            XbimPoint3D pointSec3 = new XbimPoint3D(current.Radius, 0, 0);
            var cPoint1 = GetIfcCartesianPoint2D(model, pointSec1.X, pointSec1.Y);
            var cPoint2 = GetIfcCartesianPoint2D(model, pointSec2.X, pointSec2.Y);
            var cPoint3 = GetIfcCartesianPoint2D(model, pointSec3.X, pointSec3.Y);
            IIfcCartesianPoint[] points = new IIfcCartesianPoint[] { cPoint1, cPoint2, cPoint3 };
            var polyliness = GetIfcPolyline(model, points);
            cCurveSegments[1] = GetIfcCompositeCurveSegment(model, IfcTransitionCode.DISCONTINUOUS, true, polyliness);
            var currImplCur = GetIfcCompositeCurve(model, cCurveSegments);
            var extPlane = GetIfcArbitraryClosedProfileDef(model, Xbim.Ifc4.Interfaces.IfcProfileTypeEnum.AREA, "ParSolidProfile", currImplCur);

            // The placement's z is −Reference and its x is −(Normal × Reference). Y is then z × x.
            // When Reference and Normal are perpendicular unit vectors, that works out to Normal.
            XbimVector3D dirX = subEnt.Normal.CrossProduct(subEnt.Reference).Normalized().Negated();
            XbimVector3D negdirX = subEnt.Reference.Negated().Normalized();
            var cPoint1E = GetIfcCartesianPoint(model, subEnt.Origin.X, subEnt.Origin.Y, subEnt.Origin.Z);
            var cAxisDir = GetIfcDirection(model, negdirX.X, negdirX.Y, negdirX.Z);
            var cRefDir = GetIfcDirection(model, dirX.X, dirX.Y, dirX.Z);
            var axLoc = GetIfcAxis2Placement3D(model, cPoint1E, cAxisDir, cRefDir);

            var dirAxis1 = new XbimVector3D(0, 1, 0);
            var cPointRow = GetIfcCartesianPoint(model, 0, 0, 0);
            var cDirAxis1 = GetIfcDirection(model, dirAxis1.X, dirAxis1.Y, dirAxis1.Z);
            var axLocAxis1 = GetIfcAxis1Placement(model, cPointRow, cDirAxis1);
            // Revolves the profile a full 2π about local y (the profile's Height axis). With the
            // placement above, this makes the dome rise along Normal from Origin.
            IIfcRepresentationItem revolvedArea = GetIfcRevolvedAreaSolid(model, extPlane, axLoc, axLocAxis1, 2 * Math.PI);
            // Material and appereance
            IfcManagedExporter.SetSurfaceShading(model, ref revolvedArea, subEnt.Color, subEnt.Transparency);
            items.Add(revolvedArea);

            return SweptSolid;
        }
    }// end of class CommonGetters
}
