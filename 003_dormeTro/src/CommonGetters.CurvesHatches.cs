/*
 * Converts parametric sub-entities (curves, hatches, faceted breps, slicing planes and cylinders)
 * into IFC representation items, and builds the curve and hatch presentation styles those items
 * need. Each Process method casts the sub-entity to its concrete type and creates geometry through
 * the model helpers. It then attaches a style or shading and appends the result to the caller's
 * items list. When an item is excluded, its entity label also goes into the shared _excluded_reps
 * collection. Most helpers first search the model for an entity with matching attributes and
 * create one only when none is found, so repeated calls share entities. GetCurves is used by both
 * curve and hatch processing to turn segment arrays into IFC curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.PresentationAppearanceResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.SharedBldgElements;
using Xbim.Ifc4.TopologyResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ExternalReferenceResource;
using Xbim.IO;

namespace dormeTro
{
    public partial class  CommonGetters
    {
        /// <summary>
        /// Turns a curve sub-entity into styled curve items. Every item gets one shared style built
        /// from the sub-entity's RGB colour and the predefined "continuous" font. Items are
        /// appended in the order GetCurves returns them. When the sub-entity is flagged as
        /// excluded, their labels are also recorded in _excluded_reps.
        /// </summary>
        internal static string ProcessParametricCurve(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            ParametricCurve curve = subEnt as ParametricCurve;
            // The curve's own matrix goes to GetCurves, which applies it to every point, centre
            // and direction before any IFC entity is created.
            XbimMatrix3D matr = curve.GetMatrix3D();

            IIfcColourRgb colEnt = CommonGetters.GetIfcColourRgb(model, curve.Color.Red, curve.Color.Green, curve.Color.Blue);
            IIfcCurveStyle crvStyle = CommonGetters.GetIfcCurveStyle(model, colEnt, CommonGetters.GetPreDefinedCurveFont(model, "continuous"));

            foreach (IIfcRepresentationItem iItem in CommonGetters.GetCurves(model, curve.Curves, matr))
            {
                IIfcRepresentationItem temp_item = iItem;
                // temp_item is passed by ref, so the value added below is whatever the helper
                // leaves in it; the null check only guards reading its label.
                CommonGetters.GetIfcCurveStyle(model, ref temp_item, crvStyle);
                if (temp_item != null && subEnt.bIsExcluded)
                    _excluded_reps.Add(temp_item.EntityLabel);
                items.Add(temp_item);
            }
            
            // Returns the shared SweptSolid constant, as the hatch, brep and cylinder paths do;
            // only the slice path returns Clipping.
            return SweptSolid;
        }
        /// <summary>
        /// Создаёт и возвращает список из IIfcRepresentationItem'ов, представляющих исходный массив кривых
        /// </summary>
        /// <param name="model">Модель IFC-файла</param>
        /// <param name="curvArray">Массив кривых (instance of ManagedCurveSegmentArray), который хотим воспроизвести</param>
        /// <param name="matr">Матрица преобразований</param>
        /// <returns></returns>
        internal static List<IIfcRepresentationItem> GetCurves(IfcStore model, ManagedCurveSegmentArray curvArray, XbimMatrix3D matr)
        {
            List<IIfcRepresentationItem> res_list = new List<IIfcRepresentationItem>();
            List<XbimPoint3D> linePoints = new List<XbimPoint3D>();
            // Dispatch is by exact runtime type name, so a segment whose type name is none of the
            // four checked here produces nothing. Arcs, ellipses and polylines are appended as
            // soon as they are met. Straight segments are only collected and are merged after the
            // loop.
            foreach(ManagedCurveSegmentBase curv in curvArray)
            {
                // A straight segment contributes its transformed start and end points to
                // linePoints; no item is created for it inside the loop.
                if (curv.GetTypeName() == "ManagedCurveSegmentBase")
                {
                    var temp3 = matr.Transform(curv.startPoint);
                    var temp4 = matr.Transform(curv.endPoint);
                    linePoints.Add(matr.Transform(curv.startPoint));
                    linePoints.Add(matr.Transform(curv.endPoint));
                }
                if (curv.GetTypeName() == "ManagedCurveSegmentArc") // дуга
                {
                    ManagedCurveSegmentArc arc = curv as ManagedCurveSegmentArc;
                    // для построения окружности
                    var center = matr.Transform(arc.centerPoint);
                    // The arc's centre, reference direction and normal are transformed by the same
                    // matrix, then become the location, X direction and Z axis of the circle's
                    // placement.
                    IIfcCartesianPoint ptCenterIfcCircle = CommonGetters.GetIfcCartesianPoint(model, center.X, center.Y, center.Z, false);
                    var refDir = matr.Transform(arc.reference);
                    IIfcDirection refDirIfcCircle = CommonGetters.GetIfcDirection(model, refDir.X, refDir.Y, refDir.Z);
                    var normal = matr.Transform(arc.normal);
                    IIfcDirection zDirIfcCircle = CommonGetters.GetIfcDirection(model, normal.X, normal.Y, normal.Z);
                    IIfcAxis2Placement3D posCircleIfc = CommonGetters.GetIfcAxis2Placement3D(model, ptCenterIfcCircle, zDirIfcCircle, refDirIfcCircle);
                    IIfcCircle circle = CommonGetters.GetIfcCircle(model, posCircleIfc, arc.radius);
                    // The circle is trimmed by the arc's start and end angles, read as parameter
                    // values with sense true, so the curve runs from startAngle to endAngle.
                    IIfcRepresentationItem trimmed_curve = CommonGetters.GetIfcTrimmedCurve(model, circle, arc.startAngle, arc.endAngle,
                        true, IfcTrimmingPreference.PARAMETER);
                    res_list.Add(trimmed_curve);
                }
                if (curv.GetTypeName() == "ManagedCurveSegmentEllipse") // эллипс
                {
                    ManagedCurveSegmentEllipse ellipse = curv as ManagedCurveSegmentEllipse;
                    var center = matr.Transform(ellipse.centerPoint);
                    IIfcCartesianPoint ptCenterIfcCircle = CommonGetters.GetIfcCartesianPoint(model, center.X, center.Y, center.Z, false);
                    var refDir = matr.Transform(ellipse.reference);
                    IIfcDirection refDirIfcCircle = CommonGetters.GetIfcDirection(model, refDir.X, refDir.Y, refDir.Z);
                    var normal = matr.Transform(ellipse.normal);
                    IIfcDirection zDirIfcCircle = CommonGetters.GetIfcDirection(model, normal.X, normal.Y, normal.Z);
                    IIfcAxis2Placement3D posCircleIfc = CommonGetters.GetIfcAxis2Placement3D(model, ptCenterIfcCircle, zDirIfcCircle, refDirIfcCircle);
                    // Ellipses get the same placement construction as arcs but no trimming: the
                    // whole ellipse with radius1 and radius2 is emitted.
                    IIfcRepresentationItem curEllipse = CommonGetters.GetIfcEllipse(model, posCircleIfc, ellipse.radius1, ellipse.radius2);
                    res_list.Add(curEllipse);
                }
                if (curv.GetTypeName() == "ManagedCurveSegmentPolyLine") // полилиния
                {
                    ManagedCurveSegmentPolyLine polyLine = curv as ManagedCurveSegmentPolyLine;
                    List<IIfcCartesianPoint> lcartPt = new List<IIfcCartesianPoint>();
                    // Each vertex is transformed and becomes its own point entity, keeping the
                    // segment's vertex order.
                    for (int i = 0; i < polyLine._points.Count; i++)
                    {
                        XbimPoint3D ptFactory = matr.Transform(polyLine._points[i]);
                        lcartPt.Add(CommonGetters.GetIfcCartesianPoint(model, ptFactory.X, ptFactory.Y, ptFactory.Z, false));
                    }
                    IIfcRepresentationItem polyline = CommonGetters.GetIfcPolyline(model, lcartPt);
                    res_list.Add(polyline);
                }
            }
            // All straight segments, wherever they appeared among the other segments, end up in a
            // single polyline appended after every other item.
            if (linePoints.Count > 0)
            {
                // After reversing, the list runs end then start of the last segment, then end then
                // start of the one before, and so on.
                linePoints.Reverse();
                List<IIfcCartesianPoint> lcartPt = new List<IIfcCartesianPoint>();
                for (int i = 0; i < linePoints.Count; i++)
                {
                    lcartPt.Add(CommonGetters.GetIfcCartesianPoint(model, linePoints[i].X, linePoints[i].Y, linePoints[i].Z, false));
                    // Indices 0 and 1 are taken, then only odd indices, because this increment
                    // adds to the loop step. Example: segments A, B, C give the reversed list [Ce,
                    // Cs, Be, Bs, Ae, As]. Indices 0, 1, 3 and 5 pick Ce, Cs, Bs, As. That is a
                    // chain which treats each segment's end as the next one's start.
                    if (i != 0)
                        i++;
                }
                IIfcRepresentationItem polyline = CommonGetters.GetIfcPolyline(model, lcartPt);
                res_list.Add(polyline);
            }
            // The list is empty when the array holds no segment of the four handled types.
            return res_list;
        }

        /// <summary>
        /// Creates FillAreaStyle entity that has such Hatch description (e.g. "ANSI31")
        /// </summary>
        /// <remarks>
        /// FillAreaStyle includes the following parameters:
        /// Angle: An angle to rotate the pattern relative to the geometric representation context.
        /// Scale Factor: A scaling factor to apply to the pattern's dashes (effectively increasing pattern definition).
        /// Base Point: An origin (x, y) for the pattern.
        /// </remarks>
        internal static IIfcFillAreaStyle GetIfcFillAreaStyle(IfcStore model, ParametricHatch hatch)
        {
            // The style to be used for hatching is determined by a FillAreaStyle    
            List<IIfcFillStyleSelect> fillStyles = new List<IIfcFillStyleSelect>();
            // Each pattern item becomes one hatching entity; a pattern without items yields a fill
            // style whose FillStyles list is empty.
            HatchPattern ptrn = hatch.HatchPattern;
            XbimPoint3D color_hatch = hatch.GetColor();
            foreach (HatchPatternItem hpi in ptrn._items)
            {
                // The item's dash list becomes the curve font, so the dashes and gaps of every
                // hatch line in this family follow the pattern definition.
                List<IIfcCurveStyleFontPattern> font = CommonGetters.GetIIfcCurveStyleFontPatternList(model, hpi.Dashes);
                IIfcCurveStyleFont iifc_font = CommonGetters.GetIfcCurveStyleFont(model, font);
                // цвет линиии хэша
                IIfcColourRgb colEnt = CommonGetters.GetIfcColourRgb(model, color_hatch.X, color_hatch.Y, color_hatch.Z);
                IIfcCurveStyle hatchLineAppearance = CommonGetters.GetHatchLineAppearance(model, iifc_font, colEnt);
                // Базовая точка хэша
                IIfcCartesianPoint patternStart = CommonGetters.GetIfcCartesianPoint2D(model, hpi.BaseX, hpi.BaseY);

                // Line spacing is the magnitude of OffsetX, so a negative offset gives the same
                // spacing as a positive one. The start point is a 2D point from BaseX and BaseY,
                // and the line angle is the item's Angle.
                IIfcFillAreaStyleHatching fill_area_style_HB = CommonGetters.GetFillAreaStyleHatching(model, hatchLineAppearance, Math.Abs(hpi.OffsetX), patternStart, hpi.Angle);

                fillStyles.Add(fill_area_style_HB);
            }
            // Pattern name, angle and scale are joined with semicolons. For example, name
            // "ANSI31", angle 0 and scale 1 give "ANSI31;0;1". Numbers are formatted with the
            // current culture.
            string patternName = string.Join(";", ptrn.PatternName, ptrn.PatternAngle, ptrn.PatternScale);
            // Unlike the other helpers here, the fill area style is always created new, without
            // searching for an existing one.
            IIfcFillAreaStyle fillStyle = CreateNewElement<IIfcFillAreaStyle, Xbim.Ifc4.PresentationAppearanceResource.IfcFillAreaStyle>(model, ent =>
            {
                ent.Name = patternName;
                ent.FillStyles.AddRange(fillStyles);
            });
            return fillStyle;
        }
        internal static IIfcRelConnectsElements GetRelConnectsElements(IfcStore model, IIfcElement relatingElm, IIfcElement relatedElm)
        {
            // A connection is reused only when both elements match by reference and in the same
            // roles; the reverse pairing creates a second relation.
            IIfcRelConnectsElements relConnectsElements = GetEntity<IIfcRelConnectsElements>(model, elm =>
                   elm.RelatingElement == relatingElm && elm.RelatedElement == relatedElm);
            if (relConnectsElements == null)
            {
                relConnectsElements = CreateNewElement<IIfcRelConnectsElements, Xbim.Ifc4.ProductExtension.IfcRelConnectsElements>(model, ent =>
                {
                    ent.RelatingElement = relatingElm;
                    ent.RelatedElement = relatedElm;
                });
            }
            return relConnectsElements;
        }
        internal static IIfcFillAreaStyleHatching GetFillAreaStyleHatching(IfcStore model, IIfcCurveStyle hatchLineAppearance, double startOfNextHatchLine,
           IIfcCartesianPoint patternStart, IfcPlaneAngleMeasure hatchLineAngle)
        {
            {
                // The spacing is wrapped as a positive length before the search, so it can be
                // compared with stored values through Equals.
                IfcPositiveLengthMeasure startOfNext = (IfcPositiveLengthMeasure)startOfNextHatchLine;
                // A hatching is reused only when curve style, spacing, start point and angle all
                // match. The style and start point are compared by reference, so reuse depends on
                // those getters returning the same entities.
                IIfcFillAreaStyleHatching fill = GetEntity<IIfcFillAreaStyleHatching>(model, hatch =>
                     hatch.HatchLineAppearance == hatchLineAppearance &&
                     Equals(hatch.StartOfNextHatchLine, startOfNext) &&
                     hatch.PatternStart == patternStart &&
                     hatch.HatchLineAngle == hatchLineAngle
                     );
                if (fill == null)
                {
                    fill = CreateNewElement<IIfcFillAreaStyleHatching, Xbim.Ifc4.PresentationAppearanceResource.IfcFillAreaStyleHatching>(model, ent =>
                    {
                        ent.HatchLineAppearance = hatchLineAppearance;
                        ent.StartOfNextHatchLine = startOfNext;
                        ent.PatternStart = patternStart;
                        ent.HatchLineAngle = hatchLineAngle;
                    });
                }
                return fill;
            }
        }
        internal static IIfcCurveStyle GetHatchLineAppearance(IfcStore model, IIfcCurveFontOrScaledCurveFontSelect curveFont,
           IIfcColour curveColour)
        {
            {
                // This uses the same search as GetIfcCurveStyle. A hatch line style and a plain
                // curve style with the same font and colour therefore resolve to one entity.
                IIfcCurveStyle curveStyle = GetEntity<IIfcCurveStyle>(model, style =>
                     style.CurveFont == curveFont && style.CurveColour == curveColour
                     );
                if (curveStyle == null)
                {
                    curveStyle = CreateNewElement<IIfcCurveStyle, Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyle>(model, ent =>
                    {
                        ent.CurveFont = curveFont;
                        ent.CurveColour = curveColour;
                    });
                }
                return curveStyle;
            }
        }
        internal static IIfcCurveStyleFont GetIfcCurveStyleFont(IfcStore model, List<IIfcCurveStyleFontPattern> patternList)
        {
            {
                IIfcCurveStyleFont curveStyleFont = GetEntity<IIfcCurveStyleFont>(model, font => { return font.PatternList == patternList; });
                if (curveStyleFont == null)
                {
                    // A new font receives the patterns in list order.
                    curveStyleFont = CreateNewElement<IIfcCurveStyleFont, Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyleFont>(model, ent =>
                    {
                        ent.PatternList.AddRange(patternList);
                    });
                }
                return curveStyleFont;
            }
        }
        internal static List<IIfcCurveStyleFontPattern> GetIIfcCurveStyleFontPatternList(IfcStore model, List<double> dashes)
        {
            List<IIfcCurveStyleFontPattern> res_list = new List<IIfcCurveStyleFontPattern>();
            // With no dashes, the font gets one solid pattern of visible length 1.0 with no gap,
            // and the loop below does not run.
            if (dashes.Count == 0)
            {
                res_list.Add(CommonGetters.GetIfcCurveStyleFontPattern(model, 1.0, 0.0));
            }
            // Dashes are read in pairs: even entries are visible lengths and the following entries
            // are gaps, both taken as absolute values. Example: [0.5, -0.25, 0.1] gives (0.5,
            // 0.25) and (0.1, 0), so an odd trailing dash gets a zero gap.
            for (int i = 0; i < dashes.Count; i++, i++)
            {
                IfcLengthMeasure _visibleSegment = (IfcLengthMeasure)Math.Abs(dashes[i]);
                IfcPositiveLengthMeasure _invisibleSegment = (IfcPositiveLengthMeasure)0.0;
                if (i + 1 < dashes.Count)
                    _invisibleSegment = (IfcPositiveLengthMeasure)Math.Abs(dashes[i + 1]);
                res_list.Add(CommonGetters.GetIfcCurveStyleFontPattern(model, _visibleSegment, _invisibleSegment));
            }
            return res_list;
        }
        internal static IIfcCurveStyleFontPattern GetIfcCurveStyleFontPattern(IfcStore model, IfcLengthMeasure visibleSegment, IfcPositiveLengthMeasure invisibleSegment)
        {
            {
                // A pattern is reused only when both its visible and invisible lengths compare
                // equal to the requested ones.
                IIfcCurveStyleFontPattern ifcCurveStyleFontPattern = GetEntity<IIfcCurveStyleFontPattern>(model, pattern =>
                    pattern.VisibleSegmentLength == visibleSegment &&
                    pattern.InvisibleSegmentLength == invisibleSegment
                    );
                if (ifcCurveStyleFontPattern == null)
                {
                    ifcCurveStyleFontPattern = CreateNewElement<IIfcCurveStyleFontPattern, Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyleFontPattern>(model, ent =>
                    {
                        ent.VisibleSegmentLength = visibleSegment;
                        // A zero gap is not written, because a positive length must be greater
                        // than zero, so the invisible length stays unset on the new entity.
                        if (invisibleSegment != (IfcPositiveLengthMeasure)0.0)
                            ent.InvisibleSegmentLength = invisibleSegment;
                    });
                }
                return ifcCurveStyleFontPattern;
            }
        }
        internal static IIfcDraughtingPreDefinedCurveFont GetPreDefinedCurveFont(IfcStore model, string fontName)
        {
            // Fonts are shared per name: the first call for a name creates the entity, and later
            // calls find it.
            IIfcDraughtingPreDefinedCurveFont standartFont = GetEntity<IIfcDraughtingPreDefinedCurveFont>(model, font => { return font.Name == fontName; });
            if (standartFont == null)
            {
                standartFont = CreateNewElement<IIfcDraughtingPreDefinedCurveFont, Xbim.Ifc4.PresentationAppearanceResource.IfcDraughtingPreDefinedCurveFont>(model, ent =>
                {
                    ent.Name = fontName;
                });
            }
            return standartFont;
        }
        internal static IIfcCurveStyle GetIfcCurveStyle(IfcStore model, IIfcColour color, IIfcCurveFontOrScaledCurveFontSelect curveFont)
        {
            // Colour and font are matched by reference, so reuse depends on the colour and font
            // getters returning the same entities.
            IIfcCurveStyle curveStyle = GetEntity<IIfcCurveStyle>(model, style =>
                 style.CurveColour == color && style.CurveFont == curveFont
                 );
            if (curveStyle == null)
            {
                curveStyle = CreateNewElement<IIfcCurveStyle, Xbim.Ifc4.PresentationAppearanceResource.IfcCurveStyle>(model, ent =>
                {
                    ent.CurveColour = color;
                    ent.CurveFont = curveFont;
                });
            }
            return curveStyle;
        }


        internal static string ProcessFacetedBrep(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            // Builds a closed-shell faceted brep from either an indexed vertex list or per-facet
            // point lists, then shades it with the sub-entity's colour and transparency.
            FacetedBrep brep = subEnt as FacetedBrep;

            // Vertices are mapped through the inverse of the shared pMatrix. When the brep
            // requires it, they also pass through the inverse of its own TransformMatr, combined
            // with Multiply in that order.
            XbimMatrix3D _matrix = pMatrix;
            _matrix.Invert();
            if(brep.IsNeedTransform)
            {
                XbimMatrix3D m = brep.TransformMatr;
                m.Invert();
                _matrix = XbimMatrix3D.Multiply(_matrix, m);
            }

            List<IIfcFace> faces = new List<IIfcFace>();
            // With an indexed vertex list, each vertex becomes one point entity and facets
            // reference them by index, so faces sharing a vertex share its point. This branch
            // always returns from inside, even when no face was built.
            if (brep._verts != null && brep._verts.Count > 0)
            {
                List<IIfcCartesianPoint> verts = new List<IIfcCartesianPoint>();
                foreach (XbimPoint3D vert in brep._verts)
                {
                    verts.Add(CommonGetters.GetIfcCartesianPoint(model, _matrix.Transform(vert), true));
                }
                foreach (Facet fct in brep._facets)
                {
                    List<IIfcCartesianPoint> pts = new List<IIfcCartesianPoint>();
                    for (int j = 0; j < fct._indicies.Count; j++)
                    {
                        // Facet indices are positions in _verts; an index outside that range
                        // throws.
                        pts.Add(verts[fct._indicies[j]]);
                    }
                    IIfcPolyLoop iifc_poly_loop = CommonGetters.GetIfcPolyLoop(model, pts, true);
                    IIfcFaceBound iifc_face_bound = CommonGetters.GetIfcFaceBound(model, iifc_poly_loop, true, true);
                    IIfcFace iifc_face_fct = CommonGetters.GetIfcFace(model, iifc_face_bound, true);
                    faces.Add(iifc_face_fct);
                }
                // With no facets, no brep is added, although SweptSolid is still returned.
                if (faces.Count > 0)
                {
                    IIfcClosedShell iifc_cl_shell = CommonGetters.GetIfcClosedShell(model, faces);
                    IIfcRepresentationItem rep = CommonGetters.GetIfcFacetedBrep(model, iifc_cl_shell);
                    IfcManagedExporter.SetSurfaceShading(model, ref rep, subEnt.Color, subEnt.Transparency);
                    if (rep != null && subEnt.bIsExcluded)
                        _excluded_reps.Add(rep.EntityLabel);
                    items.Add(rep);
                }
                return SweptSolid;
            }
            // Without indexed vertices, each facet carries its own points and every point is
            // transformed separately.
            foreach (Facet fct in brep._facets)
            {
                List<IIfcCartesianPoint> pts = new List<IIfcCartesianPoint>();
                int count_pt = fct._points.Count;
                for (int j = 0; j < count_pt; j++)
                {
                    // The last point is dropped when it equals the one before it. Example: points
                    // A, B, C, C give the loop A, B, C.
                    if (j == count_pt - 1)
                    {
                        if (!fct._points[j].Equals(fct._points[j - 1]))
                        {
                            pts.Add(CommonGetters.GetIfcCartesianPoint(model,_matrix.Transform(fct._points[j]), true));
                        }
                    }
                    else
                    {
                        pts.Add(CommonGetters.GetIfcCartesianPoint(model, _matrix.Transform(fct._points[j]), true));
                    }
                }
                IIfcPolyLoop iifc_poly_loop = CommonGetters.GetIfcPolyLoop(model,pts, true);
                IIfcFaceBound iifc_face_bound = CommonGetters.GetIfcFaceBound(model,iifc_poly_loop, true, true);
                IIfcFace iifc_face_fct = CommonGetters.GetIfcFace(model,iifc_face_bound,true);
                faces.Add(iifc_face_fct);
            }
            if (faces.Count > 0)
            {
                IIfcClosedShell iifc_cl_shell = CommonGetters.GetIfcClosedShell(model,faces);
                IIfcRepresentationItem rep = CommonGetters.GetIfcFacetedBrep(model,iifc_cl_shell);
                // Shading is applied through a ref parameter before the label is read, so the
                // recorded label belongs to the item that is actually added.
                IfcManagedExporter.SetSurfaceShading(model, ref rep, subEnt.Color, subEnt.Transparency);
                if (rep != null && subEnt.bIsExcluded)
                    _excluded_reps.Add(rep.EntityLabel);
                items.Add(rep);
            }
            return SweptSolid;
        }
        internal static string ProcessParametricHatch(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            ParametricHatch hatch = subEnt as ParametricHatch;

            // The hatch colour is used twice: once inside GetIfcFillAreaStyle for the hatch lines,
            // and once here for the continuous boundary curve style.
            XbimPoint3D color_hatch = hatch.GetColor();
            IIfcFillAreaStyle fill_area_style = CommonGetters.GetIfcFillAreaStyle(model, hatch);

            IIfcColourRgb colEnt = CommonGetters.GetIfcColourRgb(model, color_hatch.X, color_hatch.Y, color_hatch.Z);
            IIfcCurveStyle crvStyle = CommonGetters.GetIfcCurveStyle(model, colEnt, CommonGetters.GetPreDefinedCurveFont(model, "continuous"));
            List<IIfcPresentationStyle> presStyles = new List<IIfcPresentationStyle>();
            presStyles.Add(crvStyle);
            // Both styles go onto every boundary and internal curve, with the curve style first.
            presStyles.Add(fill_area_style);
            // Boundary and internal curves are built with a freshly constructed XbimMatrix3D
            // rather than a sub-entity matrix.
            foreach (IIfcRepresentationItem iItem in CommonGetters.GetCurves(model, hatch.Boundary, new XbimMatrix3D()))
            {
                IIfcRepresentationItem temp_item = iItem;
                CommonGetters.GetIfcStyledItem(model, ref temp_item, presStyles);
                items.Add(temp_item);
            }
            foreach (IIfcRepresentationItem iItem in CommonGetters.GetCurves(model, hatch.InternalCurves, new XbimMatrix3D()))
            {
                IIfcRepresentationItem temp_item = iItem;
                CommonGetters.GetIfcStyledItem(model, ref temp_item, presStyles);
                items.Add(temp_item);
                // Internal curves are always recorded as excluded, regardless of bIsExcluded,
                // while boundary curves never are.
                if (temp_item != null)
                    _excluded_reps.Add(temp_item.EntityLabel);
            }
            return SweptSolid;
        }
        internal static string ProcessParametricSlice(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            // Builds a half-space solid bounded by the plane through the sub-entity origin. The
            // normal is the plane's Z axis and the reference is its X direction.
            XbimPoint3D orig = subEnt.Origin;
            IIfcCartesianPoint pt_orig = CommonGetters.GetIfcCartesianPoint(model, orig.X, orig.Y, orig.Z, false);
            XbimVector3D norm = subEnt.Normal;
            IIfcDirection normal = CommonGetters.GetIfcDirection(model, norm.X, norm.Y, norm.Z);
            XbimVector3D refVec = subEnt.Reference;
            IIfcDirection referenceDirection = CommonGetters.GetIfcDirection(model, refVec.X, refVec.Y, refVec.Z);
            IIfcAxis2Placement3D iifc_axis2placement3D = CommonGetters.GetIfcAxis2Placement3D(model, pt_orig, normal, referenceDirection);
            IIfcPlane iifc_plane = CommonGetters.GetIfcPlane(model, iifc_axis2placement3D);
            IIfcHalfSpaceSolid half_space_solid = CommonGetters.GetIfcHalfSpaceSolid(model, iifc_plane, true);

            items.Add(half_space_solid);
            // Unlike the other Process methods here, this one returns Clipping.
            return Clipping;
        }
        internal static string ProcessParametricCylinder(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            // The cylinder is a circle profile of the given radius on a zero 2D placement,
            // extruded by Height along positive Z of the placement built from the sub-entity's
            // origin, normal and reference.
            IIfcAxis2Placement3D iifc_axis2placement3D = CommonGetters.GetIfcAxis2Placement3D(model, subEnt.Origin, subEnt.Normal, subEnt.Reference);
            ParametricCylinder pc = subEnt as ParametricCylinder;
            IIfcCircleProfileDef iifc_cir_prof_def = CommonGetters.GetIfcCircleProfileDef(model, IfcProfileTypeEnum.AREA, "ParSolidProfile", CommonGetters.GetZeroIfcAxis2Placement2D(model), pc.Radius);
            IIfcRepresentationItem item = CommonGetters.GetIfcExtrudedAreaSolid(model, iifc_cir_prof_def, iifc_axis2placement3D, CommonGetters.GetPositiveZDir(model), pc.Height);
            IfcManagedExporter.SetSurfaceShading(model, ref item, subEnt.Color, subEnt.Transparency);
            items.Add(item);

            return SweptSolid;
        }

    }
}
