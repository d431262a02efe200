/*
 * Turns the IFC geometry of an xbim model into the program's parametric sub-entities: boxes,
 * cylinders, extrusions, cones, pyramids, revolves, sweeps, spheres, half-spaces, curves with
 * hatch patterns, and triangle meshes. GetRepresentations walks an element's shape representations
 * and splits items into plain, boolean and mapped ones. GetSubEntity then picks a builder by IFC
 * type, and builders fall back to the tessellator or the geometry engine, both loaded by
 * reflection from DLLs in moduleDir, when a shape cannot be expressed parametrically. Openings are
 * handled two ways: as subtraction sub-entities placed in the host frame (GetOpeningElement), or
 * as engine boolean cuts that are then meshed (GetEntityWithOpeningsShell). Several helpers read
 * the static model field, so it must be set before any import, and curEntColor and
 * curEntTransparency must hold the current element's style before its items are styled.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

using Xbim.Common;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Common.Geometry;
using Xbim.Common.XbimExtensions;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc.Extensions;

namespace dormeTro
{
    internal partial class CommonImporters
    {
        //внешние контейнеры
        internal static IfcStore model;
        internal static XbimMatrix3D pMatrix;
        /// <summary>
        /// Stays null until the first call to GetShapeByTesselator or GetEngineFromDll, which fills
        /// it with the directory of the executing assembly; both helper DLLs are then loaded from
        /// that directory.
        /// </summary>
        internal static string moduleDir = null;
        internal static string appVersion;
        /// <summary>
        /// Overwritten by GetRepresentations for each shape representation it visits, using the
        /// RepresentationType or an empty string, so afterwards it holds the type of the last
        /// representation processed.
        /// </summary>
        internal static string strCurReprType;
        /// <summary>
        /// Fallback colour used by GetSubEntStyle when an item has no style of its own; it is
        /// applied only when its Name is not "default", so this grey initial value means "no
        /// override".
        /// </summary>
        internal static XbimColour curEntColor = new XbimColour("default", 0.5, 0.5, 0.5);
        /// <summary>
        /// Fallback transparency used by GetSubEntStyle; unlike the colour, it is assigned whenever
        /// an item has no recognised style.
        /// </summary>
        internal static double curEntTransparency = 0;
        //внутренние контейнеры
        internal static List<string> shellsTypes = new List<string>
        {
            "IfcFacetedBrep",
            "IfcFacetedBrepWithVoids",
            "IfcPolygonalFaceSet",
            "IfcFaceBasedSurfaceModel",
            "IfcShellBasedSurfaceModel",
            "IfcTriangulatedFaceSet"
        };
        #region import Utils

        //расстояние между двумя точками
        internal static double PointsDistance(XbimPoint3D eval, XbimPoint3D other)
        {
            // Plain Euclidean distance, e.g. (0,0,0) to (3,4,0) gives 5; GetTrimmedCurve uses it
            // to tell which trim point lies nearer to the end of the previous segment.
            return Math.Sqrt(Math.Pow(other.X - eval.X, 2) + Math.Pow(other.Y - eval.Y, 2) + Math.Pow(other.Z - eval.Z, 2));
        }
        //представление остовного элемента
        internal static List<ParametricSubEnt> GetRepresentations(IIfcProductRepresentation representationRef)
        {
            // Collects sub-entities from every shape representation of a product. Within each
            // representation, plain items come first, then boolean results, then mapped items, so
            // the output order follows item kind rather than the order in the file.
            List<ParametricSubEnt> repFacetedBreps = new List<ParametricSubEnt>();
            // Representations identified as "Axis" or "FootPrint" are excluded by exact,
            // case-sensitive comparison; a representation with no identifier passes the filter.
            var parRepresentations = representationRef.Representations.Where<IIfcShapeRepresentation>(rep => rep.RepresentationIdentifier != "Axis" && rep.RepresentationIdentifier != "FootPrint");
            foreach (IIfcShapeRepresentation repRef in parRepresentations.ToList<IIfcShapeRepresentation>())
            {
                List<IIfcRepresentationItem> arrReps = new List<IIfcRepresentationItem>();

                // Plain items are everything that is neither a boolean result nor a mapped item;
                // those two kinds are handled by their own loops below.
                List<IIfcRepresentationItem> arrRepReferences = (from item in repRef.Items where !(item is IIfcBooleanResult) && !(item is IIfcMappedItem) select item).ToList<IIfcRepresentationItem>();
                List<IIfcBooleanResult> arrBooleanReferences = repRef.Items.OfType<IIfcBooleanResult>().ToList<IIfcBooleanResult>();
                List<IIfcMappedItem> arrMappedReferences = repRef.Items.OfType<IIfcMappedItem>().ToList<IIfcMappedItem>();
                // Set once per representation before its items are converted; a missing type
                // becomes an empty string.
                strCurReprType = (string)(repRef.RepresentationType ?? "");

                arrReps.AddRange(arrRepReferences);
  
                // Each plain item goes through the type dispatcher; unsupported or excluded items
                // come back null and are dropped.
                foreach (IIfcRepresentationItem repItem in arrReps)
                {
                    ParametricSubEnt subEnt = GetSubEntity(repItem);
                    if (subEnt != null) repFacetedBreps.Add(subEnt);
                }
                foreach (IIfcBooleanResult repItem in arrBooleanReferences)
                {
                    // A boolean whose operands include tessellated shells or a boxed or
                    // polygonal-bounded half-space is evaluated by the geometry engine and meshed
                    // as a whole.
                    if (BooleanResultHasShells(repItem)) repFacetedBreps.Add(GetShellFromBooleanResult(repItem));
                    else
                    {
                        // Otherwise the boolean is first tried as a parametric group (operand plus
                        // subtraction). If that fails, the geometry engine meshes it instead.
                        ParametricSubEnt subEnt = GetSubEntity(repItem);
                        if (subEnt == null) repFacetedBreps.Add(GetShellByGeomEngine(repItem));
                        if (subEnt != null)
                        {
                            // When the representation holds exactly one boolean and nothing else,
                            // the group's children are added directly instead of the group itself.
                            // GetSubEntity returns a ParametricGroup for boolean items, which the
                            // cast relies on.
                            if (arrRepReferences.Count == 0 && arrMappedReferences.Count == 0 && arrBooleanReferences.Count == 1)
                            {
                                foreach (var child in (subEnt as ParametricGroup).subEnts) repFacetedBreps.Add(child);
                                continue;
                            }
                            repFacetedBreps.Add(subEnt);
                        }
                    }
                }
                // Mapped items expand recursively and come back already transformed by their
                // mapping target and origin.
                foreach (IIfcMappedItem repItem in arrMappedReferences)
                {
                    repFacetedBreps.AddRange(GetMappedItem(repItem));
                }
            }
            return repFacetedBreps;
        }
        //представление объекта проема
        internal static List<ParametricSubEnt> GetOpeningElement(IIfcOpeningElement openingElement, IIfcElement entity)
        {
            // Returns the opening's sub-entities re-expressed in the host entity's local frame and
            // flagged as subtractions. A null opening, or one without representation, yields an
            // empty list rather than null.
            List<ParametricSubEnt> repFacetedBreps = new List<ParametricSubEnt>();
            if (openingElement == null)
                return repFacetedBreps;
            var openningRepresentation = openingElement.Representation;
            if (openningRepresentation == null)
                return repFacetedBreps;
            IIfcLocalPlacement partLocalPlacement = openingElement.ObjectPlacement as IIfcLocalPlacement;
            // An opening whose placement is not a local placement falls back to a
            // default-constructed matrix.
            XbimMatrix3D partPlacementMatrix3D = partLocalPlacement != null ? partLocalPlacement.ToMatrix3D() : new XbimMatrix3D();
            // The host entity is expected to have a local placement; its matrix is inverted below
            // to bring world coordinates into the host frame.
            XbimMatrix3D entityPlacementMatrix3D = (entity.ObjectPlacement as IIfcLocalPlacement).ToMatrix3D();
            IIfcRepresentation firstRepresentation = openningRepresentation.Representations[0];
            repFacetedBreps.AddRange(GetRepresentations(openningRepresentation));

            // The combined matrix applies the opening placement first and the inverse host
            // placement second. With no rotations, a host at (10,0,0) and an opening at (12,0,0)
            // send the opening origin (0,0,0) to (2,0,0) in the host frame.
            for (int i = 0; i < repFacetedBreps.Count; i++)
            {
                if (repFacetedBreps[i] != null)
                {
                    // The inversion works on a copy, so entityPlacementMatrix3D stays intact and
                    // every iteration builds the same combined matrix.
                    XbimMatrix3D _entityPlacementMatrix3D = entityPlacementMatrix3D;
                    _entityPlacementMatrix3D.Invert();
                    XbimMatrix3D _placementMatrix3D = XbimMatrix3D.Multiply(partPlacementMatrix3D, _entityPlacementMatrix3D);
                    repFacetedBreps[i].Origin = _placementMatrix3D.Transform(repFacetedBreps[i].Origin);
                    repFacetedBreps[i].Reference = _placementMatrix3D.Transform(repFacetedBreps[i].Reference);
                    repFacetedBreps[i].Normal = _placementMatrix3D.Transform(repFacetedBreps[i].Normal);
                    // Marking every piece as a subtraction is what lets downstream code cut the
                    // opening out of the host instead of adding it.
                    repFacetedBreps[i].IsSubtraction = true;
                }
            }
            return repFacetedBreps;
        }
        //имеет ли элемент проемы
        internal static bool EntityHasOpeningElements(IIfcElement entity)
        {
            // Returns true at the first voids relation whose related feature is an opening
            // element. Other feature kinds, or no relations at all, give false.
            List<IIfcRelVoidsElement> arrRels = entity.HasOpenings.ToList<IIfcRelVoidsElement>();

            foreach (IIfcRelVoidsElement voids in arrRels)
                if (voids.RelatedOpeningElement is IIfcOpeningElement)
                    return true;
            return false;
        }
        //имеет ли элемент остовнные примитивы
        internal static bool EntityHasShells(IIfcElement entity)
        {
            // Decides whether an element needs mesh-based handling: true if any shape
            // representation holds a shell-type item, or a boolean that BooleanResultHasShells
            // accepts, or if any of its openings do.
            IIfcProductRepresentation entityRepresentation = entity.Representation;
            if (entityRepresentation == null) return false;
            List<IIfcShapeRepresentation> arrReps = entityRepresentation.Representations.OfType<IIfcShapeRepresentation>().ToList<IIfcShapeRepresentation>();
            foreach (IIfcShapeRepresentation entityRep in arrReps)
            {
                // Matching uses the runtime class name against shellsTypes, so only those exact
                // xbim classes count; mapped items are not looked into.
                if (entityRep.Items.Where(rep => shellsTypes.Contains(rep.GetType().Name)).ToList<IIfcRepresentationItem>().Count != 0)
                    return true;
                // Booleans are checked separately because a shell can sit inside an operand rather
                // than at the top level.
                List<IIfcBooleanResult> arrBooleanResult = entityRep.Items.OfType<IIfcBooleanResult>().ToList<IIfcBooleanResult>();
                foreach(IIfcBooleanResult bRes in arrBooleanResult)
                {
                    if (BooleanResultHasShells(bRes)) return true;
                }
            }
            // Reached only when the element's own items have no shells, so an element with plain
            // solids but tessellated openings still returns true.
            return OpeningElementsHasShells(entity);
        }
        //имеют ли проемы остовные примитивы 
        internal static bool OpeningElementsHasShells(IIfcElement entity)
        {
            // Applies the same shell test as EntityHasShells to the representation items of every
            // opening element that voids the entity, returning true on the first match and false
            // when none matches.
            List<IIfcRelVoidsElement> arrRels = entity.HasOpenings.ToList<IIfcRelVoidsElement>();
            foreach (IIfcRelVoidsElement voids in arrRels)
            {
                IIfcOpeningElement openElement = voids.RelatedOpeningElement as IIfcOpeningElement;
                if (openElement != null)
                {
                    var openningRepresentation = openElement.Representation;
                    if (openningRepresentation != null)
                    {
                        List<IIfcShapeRepresentation> arrReps = openningRepresentation.Representations.OfType<IIfcShapeRepresentation>().ToList<IIfcShapeRepresentation>();
                        foreach (IIfcShapeRepresentation entityRep in arrReps)
                        {
                            if (entityRep.Items.Where(rep => shellsTypes.Contains(rep.GetType().Name)).ToList<IIfcRepresentationItem>().Count != 0)
                                return true;
                            List<IIfcBooleanResult> arrBooleanResult = entityRep.Items.OfType<IIfcBooleanResult>().ToList<IIfcBooleanResult>();
                            foreach (IIfcBooleanResult bRes in arrBooleanResult)
                            {
                                if (BooleanResultHasShells(bRes)) return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        //имеют ли элементы заполнения остовные примитивы 
        internal static bool FillingsElementsHasShells(IIfcElement entity)
        {
            // Only the first FillsVoids relation is considered; an element that fills no void, or
            // whose relation lacks an opening, returns false.
            IIfcRelFillsElement fillRel = entity.FillsVoids.FirstOrDefault<IIfcRelFillsElement>();
            if (fillRel == null) return false;
            if (fillRel.RelatingOpeningElement == null) return false;
            IIfcOpeningElement openElement = fillRel.RelatingOpeningElement;
            // Follows the opening back to the element it voids (the host), and the answer is
            // whether that host, including its own openings, contains shells.
            IIfcElement fillEnt = openElement.VoidsElements.RelatingBuildingElement;
            if (fillEnt == null) return false;
            return EntityHasShells(fillEnt);
        }
        //имеет ли объект остовные примитивы для последующей операции буленова результата
        internal static bool BooleanResultHasShells(IIfcBooleanResult booleanREsult)
        {
            // Walks recursively down the FirstOperand chain only; a null operand at the level
            // being examined stops the test with false.
            bool hasShells = false;
            if (booleanREsult.FirstOperand == null || booleanREsult.SecondOperand == null) return false;
            // A nested boolean in the first operand is examined first, so ((FacetedBrep − A) − B)
            // reports true through the recursion.
            if (booleanREsult.FirstOperand is IIfcBooleanResult) hasShells = BooleanResultHasShells(booleanREsult.FirstOperand as IIfcBooleanResult);
            // The second operand is judged by type alone: a shell class, a boxed half-space or a
            // polygonal-bounded half-space each make the result true. Extrusion − Extrusion gives
            // false; Extrusion − PolygonalBoundedHalfSpace gives true.
            return hasShells || shellsTypes.Contains(booleanREsult.FirstOperand.GetType().Name) || shellsTypes.Contains(booleanREsult.SecondOperand.GetType().Name) || booleanREsult.SecondOperand is IIfcBoxedHalfSpace || booleanREsult.SecondOperand is IIfcPolygonalBoundedHalfSpace;
        }
        //имеет ли объект нулевые операнды для остновных примитивов в буленовом результате
        internal static bool BooleanResultHasNullOperand(IIfcBooleanResult booleanREsult)
        {
            // True when any level along the FirstOperand chain has a missing operand;
            // GetShellByGeomEngine uses it to avoid sending incomplete trees to the engine.
            if (booleanREsult.FirstOperand == null || booleanREsult.SecondOperand == null) return true;
            // Second operands are not descended into, so a missing operand inside a nested second
            // operand is not detected here.
            return booleanREsult.FirstOperand is IIfcBooleanResult && BooleanResultHasNullOperand(booleanREsult.FirstOperand as IIfcBooleanResult);
        }
        //получить остовное представление объекта c учетом проема
        internal static List<ParametricSubEnt> GetEntityWithOpeningsShell(IIfcElement entity)
        {
            // Produces meshes of the element body with every opening solid cut away by the
            // geometry engine. It returns null when no usable opening solid exists or the element
            // has no representation, and a list, possibly empty, otherwise.
            List<IXbimSolidSet> arrOpeningsShells = GetOpeningsShellArr(entity);
            // Opening solids come back already in the element's local frame, so they can be cut
            // directly from item solids, which are also in that frame.
            if (arrOpeningsShells.Count == 0) return null;
            List<ParametricSubEnt> repFacetedBreps = new List<ParametricSubEnt>();
            IIfcProductRepresentation entityRepresentation = entity.Representation;
            if (entityRepresentation == null) return null;
            var parRepresentations = entityRepresentation.Representations.Where<IIfcShapeRepresentation>(rep => rep.RepresentationIdentifier != "Axis" && rep.RepresentationIdentifier != "FootPrint");
            foreach (IIfcShapeRepresentation repRef in parRepresentations.ToList<IIfcShapeRepresentation>())
            {
                foreach(IIfcRepresentationItem repItem in repRef.Items)
                {
                    IXbimSolidSet solidSet = null;
                    // Mapped and boolean items need dedicated solid builders because the engine
                    // call in GetSolidSet handles one item at a time.
                    if (repItem is IIfcMappedItem) solidSet = GetMappedSolidSet(repItem as IIfcMappedItem);
                    else if (repItem is IIfcBooleanResult)
                        solidSet = GetBooleanResultSolidSet(repItem as IIfcBooleanResult);
                    else solidSet = GetSolidSet(repItem);
                    // A null solid skips the item entirely. An invalid or empty solid is still
                    // meshed when the item is a shell type, through the tessellator and without
                    // any opening cut.
                    if (solidSet != null)
                    {
                        // Only valid, non-empty solids take part in cutting, so engine failures do
                        // not propagate into the boolean step.
                        if (solidSet.IsValid && !solidSet.BoundingBox.IsEmpty)
                        {
                            foreach (IXbimSolidSet openingSet in arrOpeningsShells)
                            {
                                // Openings are cut one after another. A cut that yields an invalid
                                // or empty result is discarded and the previous solid kept, so one
                                // bad opening does not wipe out the whole body.
                                IXbimSolidSet tempSet = solidSet.Cut(openingSet, entity.Model.ModelFactors.Precision);
                                if (tempSet.IsValid && !tempSet.BoundingBox.IsEmpty) solidSet = tempSet;
                            }
                            repFacetedBreps.Add(GetFacetedBrepFromShells(solidSet, repItem));
                        }
                        else if (shellsTypes.Contains(repItem.GetType().Name)) repFacetedBreps.Add(GetShell(repItem));
                    }
                }
            }
            return repFacetedBreps;
        }
        //получить остновное представление из результата логическоого действия
        internal static ParametricSubEnt GetShellFromBooleanResult(IIfcBooleanResult booleanResultRef)
        {
            // Exceptions thrown while the engine evaluates the boolean are swallowed and turned
            // into null; a null solid set also yields null.
            IXbimSolidSet solidSet = null;
            try
            {
                solidSet = GetBooleanResultSolidSet(booleanResultRef);
            }
            catch (Exception) { return null; }
            // The mesh takes its colour from the boolean item's style, not from the operands'
            // styles.
            if (solidSet == null) return null;
            return GetFacetedBrepFromShells(solidSet, booleanResultRef);
        }
        //получить набор тел из результата логическоого действия
        internal static IXbimSolidSet GetBooleanResultSolidSet(IIfcBooleanResult booleanResultRef)
        {
            // Evaluates a left-deep boolean tree: nested booleans in the first operand are
            // evaluated recursively, while the second operand is built as a single item.
            IXbimSolidSet firstSolidSetRef = null;
            if (booleanResultRef.FirstOperand is IIfcBooleanResult)
                firstSolidSetRef = GetBooleanResultSolidSet(booleanResultRef.FirstOperand as IIfcBooleanResult);
            else firstSolidSetRef = GetSolidSet(booleanResultRef.FirstOperand as IIfcRepresentationItem);
            // A second operand that is itself a boolean is handed to the engine as one item rather
            // than being evaluated recursively here.
            IXbimSolidSet secondSolidSetRef = GetSolidSet(booleanResultRef.SecondOperand as IIfcRepresentationItem);
            // If either side is missing, invalid or has an empty bounding box, the engine is asked
            // to build the whole boolean item itself instead.
            if (firstSolidSetRef == null || secondSolidSetRef == null || 
                !firstSolidSetRef.IsValid || !secondSolidSetRef.IsValid ||
                firstSolidSetRef.BoundingBox.IsEmpty || secondSolidSetRef.BoundingBox.IsEmpty) return GetSolidSet(booleanResultRef);
            // A cutter thinner than 0.5 mm in any axis is ignored and the first operand returned
            // uncut; in a millimetre model, a 0.3 thick cutter is skipped.
            if (IsFLatBB(secondSolidSetRef.BoundingBox, 0.5)) return firstSolidSetRef;
            // The cut tolerance is a fixed 0.001 in model units, independent of the model's
            // precision factor.
            return firstSolidSetRef.Cut(secondSolidSetRef, 0.001);
        }
        //получить набор тел из представляемого элемента маппинга
        internal static IXbimSolidSet GetMappedSolidSet(IIfcMappedItem mapedItem)
        {
            // Combines every solid of the mapped representation into one set, recursing into
            // nested mapped items and booleans, and returns null when no item produced a solid.
            IXbimSolidSet solidSet = null;
            IIfcCartesianTransformationOperator targetRef = mapedItem.MappingTarget;
            IIfcAxis2Placement originRef = mapedItem.MappingSource.MappingOrigin;
            // The combined matrix applies the mapping target first and the mapping origin second,
            // the same order GetMappedItem uses for parametric sub-entities.
            XbimMatrix3D mapMatrix3D = XbimMatrix3D.Multiply(targetRef.ToMatrix3D(), originRef.ToMatrix3D());
            List<IIfcRepresentationItem> arrReps = mapedItem.MappingSource.MappedRepresentation.Items.ToList<IIfcRepresentationItem>();
            foreach (IIfcRepresentationItem repItem in arrReps)
            {
                IXbimSolidSet solidSetToAdd = null;
                if (repItem is IIfcMappedItem) solidSetToAdd = GetMappedSolidSet(repItem as IIfcMappedItem);
                else if (repItem is IIfcBooleanResult) solidSetToAdd = GetBooleanResultSolidSet(repItem as IIfcBooleanResult);
                else solidSetToAdd = GetSolidSet(repItem);
                if (solidSetToAdd != null)
                {
                    // The first non-null solid becomes the accumulator and later ones are added
                    // into it.
                    if (solidSet == null) solidSet = solidSetToAdd;
                    else solidSet.Add(solidSetToAdd);
                }
            }
            // Transform returns a new geometry object that is cast back to a solid set; the
            // transform happens once, after all items are gathered.
            if (solidSet != null) solidSet = solidSet.Transform(mapMatrix3D) as IXbimSolidSet;
            return solidSet;
        }
        //получить остновный представитель из набора тел
        internal static FacetedBrep GetFacetedBrepFromShells(IXbimSolidSet solidSet, IIfcRepresentationItem repRef)
        {
            // Either argument null gives null; repRef supplies only the style and the model
            // factors for meshing.
            if (solidSet == null || repRef == null) return null;
            // A new engine instance is created on each call.
            IXbimGeometryEngine engine = GetEngineFromDll();
            XbimColour color = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            // Colour comes from the item's first styled item, otherwise from the global fallback
            // in GetSubEntStyle.
            GetSubEntStyle(repRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref color, ref transparency);
            // Linear deflection is one twentieth of a metre in model units, e.g. 50 in a
            // millimetre model where OneMetre is 1000; the angular deflection comes from the
            // model.
            XbimShapeGeometry shapeGeometry = engine.CreateShapeGeometry(solidSet, repRef.Model.ModelFactors.Precision, repRef.Model.ModelFactors.OneMetre / 20, repRef.Model.ModelFactors.DeflectionAngle, XbimGeometryType.PolyhedronBinary);
            // The binary polyhedron data produced by the engine is decoded into vertices and
            // triangle faces.
            BinaryReader binShape = new BinaryReader(new MemoryStream(((IXbimShapeGeometryData)shapeGeometry).ShapeData));
            XbimShapeTriangulation triangulation = binShape.ReadShapeTriangulation();
            List<XbimPoint3D> xbimPoints;
            List<int> xbimIndicies;
            GetFacets(triangulation, out xbimPoints, out xbimIndicies);
            // The brep is given an identity frame because the mesh vertices are already in the
            // item's coordinate system.
            return new FacetedBrep(new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0), color, transparency, xbimPoints, xbimIndicies, false);
        }
        //получить набор тел из элемента с проемом
        internal static IXbimSolidSet GetEntityShell(IIfcElement entity)
        {
            // Merges engine solids from all items of all shape representations into one set, with
            // no Axis or FootPrint filtering; it returns null when there is no representation or
            // no item yields a solid.
            IIfcProductRepresentation entityRepresentation = entity.Representation;
            if (entityRepresentation == null) return null;
  
            IXbimSolidSet solidSet = null;
            // Non-shape representations are skipped by OfType, so topology or styled-only
            // representations contribute nothing.
            List<IIfcShapeRepresentation> arrReps = entityRepresentation.Representations.OfType<IIfcShapeRepresentation>().ToList<IIfcShapeRepresentation>();
            foreach (IIfcShapeRepresentation entityRep in arrReps)
            {
                foreach(IIfcRepresentationItem repItem in entityRep.Items)
                {
                    if (GetSolidSet(repItem) != null)
                    {
                        if (solidSet == null) solidSet = GetSolidSet(repItem);
                        else solidSet.Add(GetSolidSet(repItem));
                    }
                }
            }
            return solidSet;
        }
        //получить набор тел остновных примитивов проема
        internal static IXbimSolidSet GetOpeningsShell(IIfcElement entity)
        {
            // Merges every opening solid of the element into one set in the element's local frame.
            // Unlike GetOpeningsShellArr it keeps flat and empty solids, and it returns null when
            // there are no openings or none yields a solid.
            List<IIfcRelVoidsElement> arrRels = entity.HasOpenings.ToList<IIfcRelVoidsElement>();
            if (arrRels.Count == 0) return null;
            IXbimSolidSet solidSet = null;
            // The host matrix is inverted once before the loop and reused for every opening; the
            // host must have a local placement.
            XbimMatrix3D entityInvertMatrix = (entity.ObjectPlacement as IIfcLocalPlacement).ToMatrix3D();
            entityInvertMatrix.Invert();
            foreach (IIfcRelVoidsElement voids in arrRels)
            {
                IIfcOpeningElement openElement = voids.RelatedOpeningElement as IIfcOpeningElement;
                if (openElement != null)
                {
                    IIfcProductRepresentation openningRepresentation = openElement.Representation;
                    if (openningRepresentation != null)
                    {
                        var partLocalPlacement = openElement.ObjectPlacement as IIfcLocalPlacement;
                        var partPlacementMatrix3D = partLocalPlacement != null ? partLocalPlacement.ToMatrix3D() : new XbimMatrix3D();
                        // Opening local coordinates go to world through the opening placement,
                        // then into the host frame through the inverted host matrix.
                        var placementMatrix = XbimMatrix3D.Multiply(partPlacementMatrix3D, entityInvertMatrix);
                        List<IIfcShapeRepresentation> arrReps = openningRepresentation.Representations.OfType<IIfcShapeRepresentation>().ToList<IIfcShapeRepresentation>();
                        foreach (IIfcShapeRepresentation entityRep in arrReps)
                        {
                            foreach(IIfcRepresentationItem repItem in entityRep.Items)
                            {
                                IXbimSolidSet solidSetToAdd = repItem is IIfcBooleanResult ? GetBooleanResultSolidSet(repItem as IIfcBooleanResult) : GetSolidSet(repItem);
                                if (solidSetToAdd != null)
                                {
                                    if (solidSet == null) solidSet = solidSetToAdd.Transform(placementMatrix) as IXbimSolidSet;
                                    else solidSet.Add(solidSetToAdd.Transform(placementMatrix));
                                }
                            }
                        }
                    }
                }
            }
            return solidSet;
        }
        //получить массив наборов тел остновных примитивов проема
        internal static List<IXbimSolidSet> GetOpeningsShellArr(IIfcElement entity)
        {
            // Returns one solid set per opening item, each already in the host's local frame, so
            // callers can cut them one at a time. An element without openings gives an empty list,
            // not null.
            List<IXbimSolidSet> solidSetArr = new List<IXbimSolidSet>();
            List<IIfcRelVoidsElement> arrRels = entity.HasOpenings.ToList<IIfcRelVoidsElement>();
            // Leaving before the host placement is read means elements without openings do not
            // need a local placement.
            if (arrRels.Count == 0) return solidSetArr;
            XbimMatrix3D entityInvertMatrix = (entity.ObjectPlacement as IIfcLocalPlacement).ToMatrix3D();
            entityInvertMatrix.Invert();
            foreach (IIfcRelVoidsElement voids in arrRels)
            {
                IIfcOpeningElement openElement = voids.RelatedOpeningElement as IIfcOpeningElement;
                if (openElement != null)
                {
                    IIfcProductRepresentation openningRepresentation = openElement.Representation;
                    if (openningRepresentation != null)
                    {
                        IIfcLocalPlacement partLocalPlacement = openElement.ObjectPlacement as IIfcLocalPlacement;
                        XbimMatrix3D partPlacementMatrix3D = partLocalPlacement != null ? partLocalPlacement.ToMatrix3D() : new XbimMatrix3D();
                        XbimMatrix3D placementMatrix = XbimMatrix3D.Multiply(partPlacementMatrix3D, entityInvertMatrix);
                        List<IIfcShapeRepresentation> arrReps = openningRepresentation.Representations.OfType<IIfcShapeRepresentation>().ToList<IIfcShapeRepresentation>();
                        foreach (IIfcShapeRepresentation entityRep in arrReps)
                        {
                            foreach (IIfcRepresentationItem repItem in entityRep.Items)
                            {
                                IXbimSolidSet solidSetToAdd = repItem is IIfcBooleanResult ? GetBooleanResultSolidSet(repItem as IIfcBooleanResult) : GetSolidSet(repItem);
                                // Null solids, empty ones and those flat in any axis (below 0.5
                                // mm) are dropped before transforming, so
                                // GetEntityWithOpeningsShell never tries to cut with sheet-like
                                // cutters.
                                if (solidSetToAdd != null && 
                                    !solidSetToAdd.BoundingBox.IsEmpty && 
                                    !IsFLatBB(solidSetToAdd.BoundingBox, 0.5))
                                    solidSetArr.Add(solidSetToAdd.Transform(placementMatrix) as IXbimSolidSet);
                            }
                        }
                    }
                }
            }
            return solidSetArr;
        }
        //проверка размера BB на тонкость
        internal static bool IsFLatBB(XbimRect3D bb, double dThinTol)
        {
            // The tolerance is given in millimetres and scaled with the static model's factor, so
            // model must be set. In a metre model, OneMilliMeter is 0.001 and 0.5 becomes 0.0005.
            dThinTol *= model.ModelFactors.OneMilliMeter; //допуск задан в мм
            // One thin extent is enough: a box 2 × 0.0003 × 3 in a metre model counts as flat.
            return (bb.SizeX < dThinTol || bb.SizeY < dThinTol || bb.SizeZ < dThinTol);
        }
        //получить координатную сетку
        internal static ManagedCoordinateGrid GetGrid(IIfcGrid gridRef)
        {
            // Builds a coordinate grid from U and V axes, classifying each axis by its own
            // geometry, and returns null when either direction ends up empty or when an indexed
            // axis contains a non-polyline segment.
            ManagedCoordinateGrid cGrid = new ManagedCoordinateGrid();

            // A grid without a name gets a fixed fallback name.
            cGrid.name = (string)(gridRef.Name ?? "Координатная сетка");
            // Although U axes usually give X positions and V axes Y positions, both loops decide
            // per axis whether it is vertical or horizontal.
            List<IIfcGridAxis> xCoord = gridRef.UAxes.ToList<IIfcGridAxis>();
            List<IIfcGridAxis> yCoord = gridRef.VAxes.ToList<IIfcGridAxis>();
            foreach (var axis in xCoord)
            {
                string axisTag = axis.AxisTag.HasValue ? (string)axis.AxisTag.Value : null;
                IIfcPolyline axisPoly = axis.AxisCurve as IIfcPolyline;
                if (axisPoly != null)
                {
                    // Only the first two points are examined, with exact equality: a U axis from
                    // (5,0) to (5,20) is vertical and adds X = 5; any other U axis adds the Y of
                    // its first point.
                    if (axisPoly.Points[0].X == axisPoly.Points[1].X)
                        cGrid.AddXAxis(axisPoly.Points[0].X, axisTag);
                    else
                        cGrid.AddYAxis(axisPoly.Points[0].Y, axisTag);
                }
                else
                {
                    IIfcIndexedPolyCurve polyCurveAxis = axis.AxisCurve as IIfcIndexedPolyCurve;
                    if (polyCurveAxis != null)
                    {
                        // Each segment of an indexed axis is classified by its larger extent: a
                        // segment from (0,3) to (10,3) has |dx| = 10 ≥ |dy| = 0, so it adds Y = 3.
                        var arrSegments = GetIndexedPolyCurve(polyCurveAxis, 0);
                        int nCount = arrSegments.Count();
                        for (int i = 0; i < nCount; i++)
                        {
                            ManagedCurveSegmentBase segment = arrSegments.GetSegment(i);
                            ManagedCurveSegmentPolyLine segPoly = segment as ManagedCurveSegmentPolyLine;
                            // An arc or any other non-polyline segment abandons the whole grid and
                            // returns null, even if other axes were already added.
                            if (segPoly == null)
                                return null;
                            if (Math.Abs(segPoly.GetPoint(0).X - segPoly.GetPoint(1).X) < Math.Abs(segPoly.GetPoint(0).Y - segPoly.GetPoint(1).Y))
                                cGrid.AddXAxis(segPoly.GetPoint(0).X, axisTag);
                            else
                                cGrid.AddYAxis(segPoly.GetPoint(0).Y, axisTag);
                        }
                    }
                }
            }
            foreach (var axis in yCoord)
            {
                string axisTag = axis.AxisTag.HasValue ? (string)axis.AxisTag.Value : null;
                IIfcPolyline axisPoly = axis.AxisCurve as IIfcPolyline;
                if (axisPoly != null)
                {
                    // Mirror of the U-axis rule: equal Y on the first two points adds a Y
                    // position, otherwise the X of the first point is added.
                    if (axisPoly.Points[0].Y == axisPoly.Points[1].Y)
                        cGrid.AddYAxis(axisPoly.Points[0].Y, axisTag);
                    else
                        cGrid.AddXAxis(axisPoly.Points[0].X, axisTag);
                }
                else
                {
                    IIfcIndexedPolyCurve polyCurveAxis = axis.AxisCurve as IIfcIndexedPolyCurve;
                    if (polyCurveAxis != null)
                    {
                        var arrSegments = GetIndexedPolyCurve(polyCurveAxis, 0);
                        int nCount = arrSegments.Count();
                        for (int i = 0; i < nCount; i++)
                        {
                            ManagedCurveSegmentBase segment = arrSegments.GetSegment(i);
                            ManagedCurveSegmentPolyLine segPoly = segment as ManagedCurveSegmentPolyLine;
                            if (segPoly == null)
                                return null;
                            if (Math.Abs(segPoly.GetPoint(0).X - segPoly.GetPoint(1).X) < Math.Abs(segPoly.GetPoint(0).Y - segPoly.GetPoint(1).Y))
                                cGrid.AddXAxis(segPoly.GetPoint(0).X, axisTag);
                            else
                                cGrid.AddYAxis(segPoly.GetPoint(0).Y, axisTag);
                        }
                    }
                }
            }
            // A grid must have positions in both directions; axes of other curve types are
            // silently ignored and can leave one side empty.
            if (cGrid.xAxis.Count == 0 || cGrid.yAxis.Count == 0) return null;
            // Positions are converted to millimetres by dividing by OneMilliMeter: in a metre
            // model the scale is 1000, so 5 becomes 5000.
            double dScale = 1 / gridRef.Model.ModelFactors.OneMilliMeter; //оси в мм
            cGrid.xAxis = cGrid.xAxis.ConvertAll(x => x * dScale);
            cGrid.yAxis = cGrid.yAxis.ConvertAll(y => y * dScale);

            return cGrid;
        }
        //получить представление из представленного элемента
        internal static ParametricSubEnt GetSubEntity(IIfcRepresentationItem entityRef, bool forMapping = false, IIfcCartesianTransformationOperator3D transformOper = null)
        {
            // Chooses a builder by the runtime type of the item and returns null for null items,
            // for labels listed in CommonGetters._excluded_reps and for unsupported types. The
            // checks run in order, so tapered extrusions enter GetExtrusion, which redirects them,
            // and the shell-name check runs before the boolean check. forMapping reaches only
            // extrusions and transformOper only shells. Advanced breps and surface-curve swept
            // solids go straight to the engine mesh.
            if (entityRef == null || CommonGetters._excluded_reps.Contains(entityRef.EntityLabel)) return null;
            if (entityRef is IIfcExtrudedAreaSolid)
                return GetExtrusion(entityRef as IIfcExtrudedAreaSolid, forMapping);
            else if (entityRef is IIfcFixedReferenceSweptAreaSolid)
                return GetSweepArea(entityRef as IIfcFixedReferenceSweptAreaSolid);
            else if (entityRef is IIfcRevolvedAreaSolid)
                return GetRevolvedSolid(entityRef as IIfcRevolvedAreaSolid);
            else if (entityRef is IIfcRightCircularCone)
                return GetRightCircularCone(entityRef as IIfcRightCircularCone);
            else if (shellsTypes.Contains(entityRef.GetType().Name))
                return GetShell(entityRef as IIfcGeometricRepresentationItem, transformOper);
            else if (entityRef is IIfcBooleanResult)
                return GetBooleanResult(entityRef as IIfcBooleanResult);
            else if (entityRef is IIfcHalfSpaceSolid)
                return GetHalfSpaceSolid(entityRef as IIfcHalfSpaceSolid);
            else if (entityRef is IIfcSweptDiskSolid)
                return GetSweptArea(entityRef as IIfcSweptDiskSolid);
            else if (entityRef is IIfcSphere)
                return GetSphere(entityRef as IIfcSphere);
            else if (entityRef is IIfcAdvancedBrep || entityRef is IIfcSurfaceCurveSweptAreaSolid)
                return GetShellByGeomEngine(entityRef as IIfcGeometricRepresentationItem);
            else if (entityRef is IIfcCurve)
                return GetParametricCurve(entityRef as IIfcCurve);
            else
                return null;
        }
        //получить представитель сферы
        internal static ParametricSubEnt GetSphere(IIfcSphere entityRef)
        {
            // A sphere without a position uses a default-constructed matrix; only the radius is
            // read from the item besides the placement and style.
            XbimMatrix3D placementMatr = (entityRef.Position == null) ? new XbimMatrix3D() : entityRef.Position.ToMatrix3D();

            XbimPoint3D origin = placementMatr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = placementMatr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = placementMatr.Transform(new XbimVector3D(0, 0, 1));

            XbimColour color = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref color, ref transparency);

            double radius = (double)entityRef.Radius;
            return new ParametricSphere(origin, normal, reference, color, transparency, radius);
        }
        //получить параметрическую кривую
        internal static ParametricSubEnt GetParametricCurve(IIfcCurve curve)
        {
            // The placement stays default unless the curve carries a hatch pattern, in which case
            // TransformHatchCurves rebases the segments into a local frame and returns that frame
            // here as the placement.
            XbimMatrix3D placementMatr = new XbimMatrix3D();
            ManagedCurveSegmentArray curvesArray = GetIfcCurve(curve, 0);
            // Segments are reworked only for hatched curves; unhatched curves keep the coordinates
            // produced by GetIfcCurve.
            if (GetHatchPattern(curve) != null)
            {
                TransformHatchCurves(ref curvesArray, curve, ref placementMatr);
            }
            // Origin, normal and reference are all derived from the one matrix, so hatched
            // segments and placement stay consistent with each other.
            return new ParametricCurve(placementMatr.Transform(new XbimPoint3D(0, 0, 0)), placementMatr.Transform(new XbimVector3D(0, 0, 1)), placementMatr.Transform(new XbimVector3D(1, 0, 0)), GetCurveColor(curve), curvesArray, "") { HatchPattern = GetHatchPattern(curve) };
        }
        //трансформировать кривые по шаблону заполнения
        internal static void TransformHatchCurves(ref ManagedCurveSegmentArray curvesArray, IIfcCurve curve, ref XbimMatrix3D matr)
        {
            //Here we check if there's any curve to transform according to fill style rules
            if (curve is IIfcEllipse)
            {
                // An ellipse without a position leaves matr as passed in; otherwise its placement
                // becomes the curve frame.
                if ((curve as IIfcEllipse).Position != null)
                    matr = (curve as IIfcEllipse).Position.ToMatrix3D();
                // Segments are moved by the inverse so they are expressed relative to the ellipse
                // frame; the caller then applies matr as the placement, which restores their world
                // position.
                XbimMatrix3D invertMatr = matr;
                invertMatr.Invert();
                foreach (ManagedCurveSegmentBase element in curvesArray)
                {
                    element.Transform(invertMatr);
                }
            }
            if (curve is IIfcPolyline)
            {
                // Each polyline segment is rebased into its own plane frame; when there are
                // several, matr ends up holding the frame of the last one.
                foreach (ManagedCurveSegmentBase element in curvesArray)
                {
                    if (element is ManagedCurveSegmentPolyLine)
                    {
                        // GetPlaneMatrix provides the frame of the plane the polyline lies in, so
                        // the hatch can be defined in 2D within that frame.
                        matr = (element as ManagedCurveSegmentPolyLine).GetPlaneMatrix();
                        XbimMatrix3D invertMatr = matr;
                        invertMatr.Invert();
                        element.Transform(invertMatr);
                    }
                }
            }
        }
        //получить шаблон заполнения
        internal static HatchPattern GetHatchPattern(IIfcCurve curve)
        {
            // Reads the first style assignment of the curve; null is returned when the curve is
            // unstyled or none of its styles is a fill-area style. When there are several
            // fill-area styles, the last one wins.
            IIfcStyledItem style = curve.StyledByItem.FirstOrDefault<IIfcStyledItem>();
            if (style == null)
                return null;
            HatchPattern fPattern = null;
            foreach (IIfcStyleAssignmentSelect styleSelect in style.Styles)
            {
                IIfcFillAreaStyle fStyle = styleSelect as IIfcFillAreaStyle;
                if (fStyle != null)
                {
                    fPattern = new HatchPattern();
                    // The style name is parsed as "pattern;angle;scale". "ANSI37;45;2" gives
                    // pattern ANSI37, angle 45 and scale 2; an unnamed style uses ANSI31.
                    string[] parts = (fStyle.Name.HasValue ? (string)fStyle.Name.Value : "ANSI31").Split(';');
                    fPattern.PatternName = parts.Count() >= 1 ? parts[0] : "ANSI31";
                    double angle = 0;
                    double scale = 1;
                    if (parts.Count() >= 2)
                    {
                        try { angle = Convert.ToDouble(parts[1]); }
                        catch { };
                    }
                    if (parts.Count() >= 3)
                    {
                        try { scale = Convert.ToDouble(parts[2]); }
                        catch { };
                    }
                    fPattern.PatternAngle = angle;
                    fPattern.PatternScale = scale;
                    // Each hatching style adds one line family with its angle, start point and
                    // line spacing.
                    foreach (IIfcFillAreaStyleHatching pattern in fStyle.FillStyles.OfType<IIfcFillAreaStyleHatching>().ToList<IIfcFillAreaStyleHatching>())
                    {

                        double patternAngle = (double)pattern.HatchLineAngle;
                        double xBase = pattern.PatternStart.X;
                        double yBase = pattern.PatternStart.Y;
                        double step = (double)((IfcPositiveLengthMeasure)pattern.StartOfNextHatchLine);
                        double offset = 0;
                        // Offset is always 0 and the dash list empty, so every family is a set of
                        // continuous lines.
                        fPattern.AddPatternItem(patternAngle, xBase, yBase, step, offset, new List<double>());
                    }
                }
            }
            return fPattern;
        }
        //получить цвет кривой
        internal static XbimColour GetCurveColor(IIfcCurve curve)
        {
            // Starts from a default XbimColour, which is returned for unstyled curves or styles
            // that give no RGB colour.
            XbimColour thisCol = new XbimColour();
            IIfcStyledItem style = curve.StyledByItem.FirstOrDefault<IIfcStyledItem>();
            if (style != null)
            {
                // Only the first style assignment is read; it may be a curve style directly or,
                // further below, a presentation style assignment that wraps one.
                IIfcCurveStyle cStyle = style.Styles.FirstOrDefault<IIfcStyleAssignmentSelect>() as IIfcCurveStyle;
                if (cStyle != null)
                {
                    IIfcColourRgb Rgb = cStyle.CurveColour as IIfcColourRgb;
                    if (Rgb != null)
                    {
                        thisCol = new XbimColour(Rgb, 1, 1, 0, 1, 0);
                    }
                }
                // The wrapped form is checked after the direct one; only one can match, since the
                // same first element is cast to each type.
                IIfcPresentationStyleAssignment pStyleAssign = style.Styles.FirstOrDefault<IIfcStyleAssignmentSelect>() as IIfcPresentationStyleAssignment;
                if (pStyleAssign != null)
                {
                    IIfcCurveStyle presCurveStyle = pStyleAssign.Styles.FirstOrDefault<IIfcPresentationStyleSelect>() as IIfcCurveStyle;
                    if (presCurveStyle != null)
                    {
                        IIfcColourRgb presRgb = presCurveStyle.CurveColour as IIfcColourRgb;
                        if (presRgb != null)
                        {
                            thisCol = new XbimColour(presRgb, 1, 1, 0, 1, 0);
                        }
                    }
                }
            }
            return thisCol;
        }
        //получить параллелепипед
        internal static ParametricSubEnt GetBox(IIfcExtrudedAreaSolid box, bool forMapping)
        {
            // The swept area must be a rectangle profile; GetExtrusion sends only items whose
            // profile class is exactly IfcRectangleProfileDef here.
            IIfcRectangleProfileDef boxRectangleRef = box.SweptArea as IIfcRectangleProfileDef;
            // The profile's own 2D position is kept separate from the solid position so the two
            // can be applied in order below.
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(boxRectangleRef.Position);
            XbimMatrix3D boxMatr = box.Position == null ? new XbimMatrix3D() : box.Position.ToMatrix3D();

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(box.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            XbimPoint3D origin;
            XbimVector3D reference;
            XbimVector3D normal;
            // The normal starts as the Position axis, or +Z when absent, in raw file components.
            GetPosition3D(box.Position, out origin, out reference, out normal);
            double angle = 0;
            // When an extrusion direction is given, it is transformed by the solid matrix and
            // becomes the box normal, and the angle between the old normal and that direction
            // drives the adjustments below.
            if (box.ExtrudedDirection != null)
            {
                XbimVector3D vec = new XbimVector3D(box.ExtrudedDirection.X, box.ExtrudedDirection.Y, box.ExtrudedDirection.Z);
                vec = boxMatr.Transform(vec);
                angle = normal.Angle(vec);
                boxMatr.RotateAroundYAxis(angle);
                // Math.Sign(Math.Cos(angle)) flips the profile's X offset when the direction
                // points away from the normal: direction (0,0,-1) against normal (0,0,1) gives
                // angle π, cos −1, and OffsetX changes sign.
                areaMatr.OffsetX *= Math.Sign(Math.Cos(angle));
                normal = vec;
            }
            XbimPoint3D points = new XbimPoint3D(0, 0, 0);
            XbimVector3D refs = new XbimVector3D(1, 0, 0);
            IfcPositiveLengthMeasure xDim = boxRectangleRef.XDim;
            IfcPositiveLengthMeasure yDim = boxRectangleRef.YDim;
            IfcPositiveLengthMeasure depth = box.Depth;
            // Rectangle profiles are centred on their position. Outside mapping the box corner
            // sits at (−XDim/2, −YDim/2), e.g. (−200, −100) for 400 × 200. For mapping the corner
            // stays at the profile origin, and GetMappedItem recentres the box later.
            if (forMapping)
                points = new XbimPoint3D(0, 0, 0);
            else points = new XbimPoint3D(-(double)xDim / 2, -(double)yDim / 2, 0);
            
            // The corner goes through the profile frame first and the solid frame second; the
            // reference direction follows the same path.
            points = areaMatr.Transform(points);
            points = boxMatr.Transform(points);
            refs = areaMatr.Transform(refs);
            refs = boxMatr.Transform(refs);

            // XDim, YDim and Depth become the box dimensions, and both trailing flags are false.
            return new ParametricBox(points, normal, refs, thisCol, transparency, (double)xDim, (double)yDim, (double)depth, false, false);
        }
        //получить цилиндр
        internal static ParametricSubEnt GetCylinder(IIfcExtrudedAreaSolid cylinder)
        {
            // The cylinder axis starts at the circle profile's centre placed by the profile frame
            // and then the solid frame; hollow profiles produce a group of two cylinders.
            XbimPoint3D origin;
            XbimVector3D reference, normal;
            GetPosition3D(cylinder.Position, out origin, out reference, out normal);
            IIfcCircleProfileDef cylCircleRef = cylinder.SweptArea as IIfcCircleProfileDef;
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(cylCircleRef.Position);
            XbimMatrix3D cylMatr = cylinder.Position == null ? new XbimMatrix3D() : cylinder.Position.ToMatrix3D();
            // Same direction handling as GetBox: the transformed extrusion direction becomes the
            // normal and a reversed direction flips the profile's X offset.
            if (cylinder.ExtrudedDirection != null)
            {
                XbimVector3D vec = new XbimVector3D(cylinder.ExtrudedDirection.X, cylinder.ExtrudedDirection.Y, cylinder.ExtrudedDirection.Z);
                vec = cylMatr.Transform(vec);
                cylMatr.RotateAroundYAxis(normal.Angle(vec));
                // The angle is computed before normal is replaced, so both uses see the original
                // normal.
                areaMatr.OffsetX *= Math.Sign(Math.Cos(normal.Angle(vec)));
                normal = vec;
            }
            origin = areaMatr.Transform(new XbimPoint3D(0, 0, 0));
            origin = cylMatr.Transform(origin);
            // The reference comes from the solid matrix alone; the profile frame contributes only
            // the centre.
            reference = cylMatr.Transform(new XbimVector3D(1, 0, 0));

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(cylinder.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            double radius = (double)cylCircleRef.Radius;
            double height = (double)cylinder.Depth;
            // For a hollow circle, the outer cylinder has the full radius and the inner one radius
            // minus wall thickness, e.g. 50 − 5 = 45.
            if (cylCircleRef is IIfcCircleHollowProfileDef)
            {
                ParametricGroup cylinders = new ParametricGroup();
                double thickness = (double)(cylCircleRef as IIfcCircleHollowProfileDef).WallThickness;
                ParametricCylinder pOuterCyl = new ParametricCylinder(origin, normal, reference, thisCol, transparency, radius, height, false, false);
                // The inner cylinder differs from the outer one only in radius and in its first
                // flag, which is true.
                ParametricCylinder pInnerCyl = new ParametricCylinder(origin, normal, reference, thisCol, transparency, radius - thickness, height, true, false);
                cylinders.subEnts.AddSubEnt(pOuterCyl);
                cylinders.subEnts.AddSubEnt(pInnerCyl);
                return cylinders;
            }
            else return new ParametricCylinder(origin, normal, reference, thisCol, transparency, radius, height, false, false);
        }
        //получить вытянутый профиль
        internal static ParametricSubEnt GetExtrusion(IIfcExtrudedAreaSolid extrusion, bool forMapping = false)
        {
            // Tapered extrusions are a subtype of this item type and are diverted before any other
            // processing.
            if (extrusion is IIfcExtrudedAreaSolidTapered)
                return GetExtrusionTapered(extrusion as IIfcExtrudedAreaSolidTapered);
            XbimMatrix3D extrMatr = extrusion.Position == null ? new XbimMatrix3D() : extrusion.Position.ToMatrix3D();
            XbimPoint3D origin = extrMatr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = extrMatr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = extrMatr.Transform(new XbimVector3D(0, 0, 1));
            // A placement whose transformed X or Z axis is the zero vector is treated as unusable
            // and gives null.
            if (reference == XbimVector3D.Zero || normal == XbimVector3D.Zero) return null;
            IIfcProfileDef extrusionProfile = extrusion.SweptArea;
            double angle = 0;
            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(extrusion.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);
            IfcPositiveLengthMeasure depth = extrusion.Depth;
            // A direction that is neither parallel nor opposite to the placement normal within
            // 1e-3 makes the extrusion oblique, and it is meshed by the engine instead.
            if (extrusion.ExtrudedDirection != null)
            {
                XbimVector3D extrudeDir = new XbimVector3D(extrusion.ExtrudedDirection.X, extrusion.ExtrudedDirection.Y, extrusion.ExtrudedDirection.Z);
                XbimVector3D checkDir = extrMatr.Transform(extrudeDir);
                extrMatr.RotateAroundYAxis(angle);
                // For an opposite direction the origin is moved back by the depth, so the
                // primitive still extrudes along the normal. With depth 300, normal +Z and
                // direction −Z, the origin moves to z − 300. GetBox and GetCylinder compute their
                // own origin and do not use this shift.
                if (!normal.IsParallel(checkDir, 1e-3) && !normal.IsOpposite(checkDir, 1e-3))
                    return GetShellByGeomEngine(extrusion);
                else if (normal.IsOpposite(checkDir, 1e-3))
                    origin -= normal * (double)depth;
            }
            // The exact class-name test sends only plain rectangles to GetBox; rounded and hollow
            // rectangle subtypes fall through to the curve-based branches below.
            if (extrusionProfile.GetType().Name == "IfcRectangleProfileDef")
                return GetBox(extrusion, forMapping);
            // The is-test also accepts hollow circle profiles, which GetCylinder turns into an
            // outer/inner pair.
            if (extrusionProfile is IIfcCircleProfileDef)
                return GetCylinder(extrusion);
            // A profile with voids becomes a group: one extrusion of the outer curve plus one per
            // inner curve, with the inner ones built with the trailing flag set to true.
            IIfcArbitraryProfileDefWithVoids profileWithVoids = extrusionProfile as IIfcArbitraryProfileDefWithVoids;
            if (profileWithVoids != null)
            {
                ParametricGroup extrusionWithVoids = new ParametricGroup();
                ManagedCurveSegmentArray outerCurvesArr = GetIfcCurve(profileWithVoids.OuterCurve, angle);
                ParametricExtrusion outerExtr = new ParametricExtrusion(origin, normal, reference, thisCol, transparency, outerCurvesArr, depth);
                extrusionWithVoids.subEnts.AddSubEnt(outerExtr);
                foreach (IIfcCurve curve in profileWithVoids.InnerCurves.ToList<IIfcCurve>())
                {
                    ManagedCurveSegmentArray innerCurvesArr = GetIfcCurve(curve, angle);
                    ParametricExtrusion voidExtr = new ParametricExtrusion(origin, normal, reference, thisCol, transparency, innerCurvesArr, depth, true);
                    extrusionWithVoids.subEnts.AddSubEnt(voidExtr);
                }
                return extrusionWithVoids;
            }
            // A hollow rectangle becomes an outer and an inner rounded-rectangle extrusion, the
            // inner one built with the trailing flag set to true.
            IIfcRectangleHollowProfileDef rectangleHollowProfile = extrusionProfile as IIfcRectangleHollowProfileDef;
            if (rectangleHollowProfile != null)
            {
                ParametricGroup rectangledHollow = new ParametricGroup();
                ManagedCurveSegmentArray outerCurvesArr = ParseRoundedRectangle(rectangleHollowProfile, angle, "outer");
                ParametricExtrusion outerExtr = new ParametricExtrusion(origin, normal, reference, thisCol, transparency, outerCurvesArr, depth);
                rectangledHollow.subEnts.AddSubEnt(outerExtr);
                ManagedCurveSegmentArray innerCurvesArr = ParseRoundedRectangle(rectangleHollowProfile, angle, "inner");
                ParametricExtrusion innerExtr = new ParametricExtrusion(origin, normal, reference, thisCol, transparency, innerCurvesArr, depth, true);
                rectangledHollow.subEnts.AddSubEnt(innerExtr);
                return rectangledHollow;
            }
            // A composite profile produces one extrusion per sub-profile; sub-profiles
            // GetCurvesArray cannot convert are skipped, so the group can be partial or empty.
            IIfcCompositeProfileDef profileComposite = extrusionProfile as IIfcCompositeProfileDef;
            if (profileComposite != null)
            {
                ParametricGroup extrGroup = new ParametricGroup();
                foreach (IIfcProfileDef profEl in profileComposite.Profiles.ToList<IIfcProfileDef>())
                {
                    ManagedCurveSegmentArray elementCurvesArray = GetCurvesArray(profEl, angle);
                    if (elementCurvesArray != null)
                    {
                        ParametricExtrusion extr = new ParametricExtrusion(origin, normal, reference, thisCol, transparency, elementCurvesArray, depth);
                        extrGroup.subEnts.AddSubEnt(extr);
                    }
                }
                return extrGroup;
            }
            // All other profiles are converted to a closed curve list; no curves means no
            // sub-entity.
            ManagedCurveSegmentArray extrusionCurveArr = GetCurvesArray(extrusion.SweptArea, angle);
            if (extrusionCurveArr == null || extrusionCurveArr.Count() == 0) return null;
            return new ParametricExtrusion(origin, normal, reference, thisCol, transparency, extrusionCurveArr, depth);
        }
        //получить вытянутый с конусностью профиль
        internal static ParametricSubEnt GetExtrusionTapered(IIfcExtrudedAreaSolidTapered entityRef)
        {
            // Handles only matching start and end profiles: circle to circle becomes a cone and
            // rectangle to rectangle a pyramid; any other pairing gives null.
            XbimMatrix3D matr = entityRef.Position == null ? new XbimMatrix3D() : entityRef.Position.ToMatrix3D();
            XbimPoint3D origin = matr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = matr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = matr.Transform(new XbimVector3D(0, 0, 1));
            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);
            // The start and end radii become the cone's bottom and top radii.
            if (entityRef.SweptArea is IIfcCircleProfileDef && entityRef.EndSweptArea is IIfcCircleProfileDef)
            {
                double rStartArea = (double)(entityRef.SweptArea as IIfcCircleProfileDef).Radius;
                double rEndArea = (double)(entityRef.EndSweptArea as IIfcCircleProfileDef).Radius;
                double height = (double)entityRef.Depth;
                double offsetX = 0;
                double offsetY = 0;
                // An oblique extrusion direction is replaced by an upright height plus a lateral
                // offset of the top relative to the base.
                if (entityRef.ExtrudedDirection != null)
                {
                    IIfcDirection _dir = entityRef.ExtrudedDirection;
                    XbimVector3D extDir = new XbimVector3D(_dir.X, _dir.Y, _dir.Z);
                    if (!normal.IsParallel(extDir, 1e-3) && !normal.IsOpposite(extDir, 1e-3))
                    {
                        extDir = matr.Transform(extDir);
                        double angle = normal.Angle(extDir);
                        // The height shrinks to its projection on the normal. With depth 100 at
                        // 60° to the normal, the height becomes 100 · cos 60° = 50.
                        double _height = height * Math.Cos(angle);
                        XbimVector3D ex = extDir.Normalized() * height;
                        XbimVector3D ez = normal.Normalized() * _height;
                        // The offset is the full slanted vector minus its upright part; in the 60°
                        // example its length is 100 · sin 60° ≈ 86.6, and only its X and Y
                        // components are kept.
                        XbimVector3D offset = ex - ez;
                        offsetX = offset.X;
                        offsetY = offset.Y;
                        height = _height;
                    }
                }
                return new ParametricCone(origin, normal, reference, thisCol, transparency, rStartArea, rEndArea, height, offsetX, offsetY);
            }
            else if (entityRef.SweptArea is IIfcRectangleProfileDef && entityRef.EndSweptArea is IIfcRectangleProfileDef)
            {
                // The pyramid uses the width and length of both rectangles and the same
                // oblique-height correction as the cone.
                IIfcRectangleProfileDef bottomRect = entityRef.SweptArea as IIfcRectangleProfileDef;
                double height = (double)entityRef.Depth;
                double bottomWidth = (double)(entityRef.SweptArea as IIfcRectangleProfileDef).XDim;
                double bottomLength = (double)(entityRef.SweptArea as IIfcRectangleProfileDef).YDim;
                double topWidth = (double)(entityRef.EndSweptArea as IIfcRectangleProfileDef).XDim;
                double topLength = (double)(entityRef.EndSweptArea as IIfcRectangleProfileDef).YDim;
                double offsetX = 0;
                double offsetY = 0;
                if (entityRef.ExtrudedDirection != null)
                {
                    IIfcDirection _dir = entityRef.ExtrudedDirection;
                    XbimVector3D extDir = new XbimVector3D(_dir.X, _dir.Y, _dir.Z);
                    if (!normal.IsParallel(extDir, 1e-3) && !normal.IsOpposite(extDir, 1e-3))
                    {
                        extDir = matr.Transform(extDir);
                        double angle = normal.Angle(extDir);
                        double _height = height * Math.Cos(angle);
                        XbimVector3D ex = extDir.Normalized() * height;
                        XbimVector3D ez = normal.Normalized() * _height;
                        XbimVector3D offset = ex - ez;
                        offsetX = offset.X;
                        offsetY = offset.Y;
                        height = _height;
                    }
                }
                XbimMatrix3D posMatr = bottomRect.Position == null ? new XbimMatrix3D() : bottomRect.Position.ToMatrix3D();
                // The pyramid corner is placed at minus half of the larger rectangle in each axis:
                // bottom 400 × 200 and top 200 × 100 give (−200, −100, 0).
                XbimPoint3D orgn = new XbimPoint3D(-Math.Max(bottomWidth, topWidth) / 2, -Math.Max(bottomLength, topLength) / 2, 0);
                XbimVector3D _ref = new XbimVector3D(1, 0, 0);
                // The corner goes through the bottom profile frame first and the solid frame
                // second, like the box.
                origin = posMatr.Transform(orgn);
                origin = matr.Transform(origin);
                reference = posMatr.Transform(_ref);
                reference = matr.Transform(reference);
                return new ParametricPyramid(origin, normal, reference, thisCol, transparency, height, bottomWidth, bottomLength, topWidth, topLength, offsetX, offsetY);
            }
            return null;
        }
        //получить заметающую область
        internal static ParametricSweepArea GetSweepArea(IIfcFixedReferenceSweptAreaSolid entityRef)
        {
            // A sweep needs both a directrix and a profile; if either converts to no curves, the
            // result is null.
            XbimMatrix3D matr = entityRef.Position == null ? new XbimMatrix3D() : entityRef.Position.ToMatrix3D();
            XbimPoint3D origin = matr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = matr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = matr.Transform(new XbimVector3D(0, 0, 1));

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            // The directrix is converted with no rotation, in the coordinates of the directrix
            // curve itself.
            ManagedCurveSegmentArray directrixCurves = GetIfcCurve(entityRef.Directrix, 0);
            if (directrixCurves == null || directrixCurves.Count() == 0) return null;
            ManagedCurveSegmentArray profileCurves = GetCurvesArray(entityRef.SweptArea, 0);
            if (profileCurves == null || profileCurves.Count() == 0) return null;
            return new ParametricSweepArea(origin, normal, reference, thisCol, transparency, directrixCurves, profileCurves);
        }
        //получить правильный циркулярный конус
        internal static ParametricCone GetRightCircularCone(IIfcRightCircularCone entityRef)
        {
            // A right circular cone is placed by its Position and given its bottom radius.
            XbimMatrix3D matr = entityRef.Position == null ? new XbimMatrix3D() : entityRef.Position.ToMatrix3D();
            XbimPoint3D origin = matr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = matr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = matr.Transform(new XbimVector3D(0, 0, 1));

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);
            
            double bottomRadius = (double)entityRef.BottomRadius;
            double height = (double)entityRef.Height;

            // The top radius is 0 and there is no lateral offset, which closes the cone to a point
            // at the given height.
            return new ParametricCone(origin, normal, reference, thisCol, transparency, bottomRadius, 0, height, 0, 0);
        }
        //получить результат вращенения
        internal static ParametricSubEnt GetRevolvedSolid(IIfcRevolvedAreaSolid entityRef)
        {
            // Profiles whose outer composite curve contains a trimmed ellipse are handed to
            // GetParametricDish, which returns null unless the profile has exactly its expected
            // shape.
            if (SweptAreaHasEllipse(entityRef.SweptArea)) return GetParametricDish(entityRef);
            XbimMatrix3D matr = entityRef.Position == null ? new XbimMatrix3D() : entityRef.Position.ToMatrix3D();
            XbimPoint3D origin = matr.Transform(XbimPoint3D.Zero);
            XbimVector3D reference = matr.Transform(new XbimVector3D((1), 0, 0));
            XbimVector3D normal = matr.Transform(new XbimVector3D(0, 0, 1));

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            // The revolution angle is passed on as stored in the file, without unit conversion.
            double angle = entityRef.Angle;

            ManagedCurveSegmentArray sweptCurves = GetCurvesArray(entityRef.SweptArea, 0);
            if (sweptCurves == null || sweptCurves.Count() == 0) return null;

            //preparing curves for revolve
            IIfcAxis1Placement axis = entityRef.Axis;
            // With an axis given, the profile curves are moved into a frame where the axis passes
            // through the origin along X, and the placement origin and reference are moved onto
            // the axis.
            if (axis != null)
            {
                XbimPoint3D origAxis = new XbimPoint3D(axis.Location.X, axis.Location.Y, axis.Location.Z);
                XbimVector3D dirAxis = new XbimVector3D(axis.Axis.X, axis.Axis.Y, axis.Axis.Z);
                // A translation by minus the axis location, so that location becomes the origin of
                // the curves.
                XbimMatrix3D originMatr = new XbimMatrix3D(XbimPoint3D.Zero - origAxis);
                origin = matr.Transform(origAxis);
                reference = matr.Transform(dirAxis.Normalized());
                XbimMatrix3D directMatr = XbimMatrix3D.Identity;
                // Rotates about Z by minus the angle between the axis direction and +X; an axis
                // along (0,1) is rotated by −90° onto X. Angle is unsigned, so the sense of the
                // rotation does not depend on the sign of the direction's Y.
                directMatr.RotateAroundZAxis(-(dirAxis).Angle(new XbimVector3D(1, 0, 0)));
                foreach (ManagedCurveSegmentBase curve in sweptCurves)
                {
                    curve.TransformToRevolve(originMatr);
                    curve.TransformToRevolve(directMatr);
                }
            }
            // The profile curves, the axis-based placement and the raw angle together define the
            // revolved solid.
            return new ParametricRevolve(origin, normal, reference, thisCol, transparency, sweptCurves, angle);
        }
        //проверка возможности получения параллелепипеда из вращенного профиля
        internal static bool SweptAreaHasEllipse(IIfcProfileDef sweptArea)
        {
            // Only an arbitrary closed profile whose outer curve is composite can pass; any
            // segment that is a trimmed ellipse makes it true.
            if (sweptArea != null && sweptArea is IIfcArbitraryClosedProfileDef)
            {
                IIfcCurve curve = (sweptArea as IIfcArbitraryClosedProfileDef).OuterCurve;
                if (curve != null && curve is IIfcCompositeCurve)
                {
                    foreach (IIfcCompositeCurveSegment segment in (curve as IIfcCompositeCurve).Segments)
                    {
                        // Only trimmed curves are looked into; an untrimmed ellipse used directly
                        // as a segment's parent is not detected.
                        if (segment.ParentCurve is IIfcTrimmedCurve && (segment.ParentCurve as IIfcTrimmedCurve).BasisCurve is IIfcEllipse)
                            return true;
                    }
                }
            }
            return false;
        }
        //получить куполообразную поверхность
        internal static ParametricSubEnt GetParametricDish(IIfcRevolvedAreaSolid entityRef)
        {
            // Expects the profile to be exactly two segments, a trimmed ellipse followed by a
            // polyline, and returns null for anything else.
            XbimMatrix3D matr = entityRef.Position == null ? new XbimMatrix3D() : entityRef.Position.ToMatrix3D();
            XbimPoint3D origin = matr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = matr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = matr.Transform(new XbimVector3D(0, 0, 1));

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            IIfcProfileDef sweptArea = entityRef.SweptArea;
            if (sweptArea != null && sweptArea is IIfcArbitraryClosedProfileDef)
            {
                IIfcCurve curve = (sweptArea as IIfcArbitraryClosedProfileDef).OuterCurve;
                if (curve != null && curve is IIfcCompositeCurve)
                {
                    IIfcCompositeCurve compositeCurve = curve as IIfcCompositeCurve;
                    // Segment order matters: an ellipse second and a polyline first does not
                    // match.
                    if (compositeCurve.Segments.Count == 2 && compositeCurve.Segments[0].ParentCurve is IIfcTrimmedCurve && (compositeCurve.Segments[0].ParentCurve as IIfcTrimmedCurve).BasisCurve is IIfcEllipse && compositeCurve.Segments[1].ParentCurve is IIfcPolyline)
                    {
                        IIfcEllipse _ellipse = (compositeCurve.Segments[0].ParentCurve as IIfcTrimmedCurve).BasisCurve as IIfcEllipse;
                        // The dish normal becomes normal × reference and the reference is
                        // reversed, both normalised, before the semi-axes are passed in the order
                        // SemiAxis2 then SemiAxis1.
                        normal = normal.CrossProduct(reference).Normalized();
                        reference = reference.Negated().Normalized();
                        return new ParametricDish(origin, normal, reference, thisCol, transparency, (double)_ellipse.SemiAxis2, (double)_ellipse.SemiAxis1);
                    }
                }
            }
            return null;
        }
        //получить метающее тело
        internal static ParametricSubEnt GetSweptArea(IIfcSweptDiskSolid entityRef)
        {
            // A swept disk is built at the identity frame; its placement comes entirely from the
            // coordinates of the directrix curves.
            XbimPoint3D origin = new XbimPoint3D(0, 0, 0);
            XbimVector3D reference = new XbimVector3D(1, 0, 0);
            XbimVector3D normal = new XbimVector3D(0, 0, 1);

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(entityRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            ManagedCurveSegmentArray profileCurves = new ManagedCurveSegmentArray();
            // The profile is one full circle of the disk radius centred at the origin in the XY
            // plane.
            profileCurves.AddCircle(new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0), (double)entityRef.Radius);
            ManagedCurveSegmentArray directrixCurves = GetIfcCurve(entityRef.Directrix, 0);
            return new ParametricSweepArea(origin, normal, reference, thisCol, transparency, directrixCurves, profileCurves);
        }
        //получить остновный примитив
        internal static FacetedBrep GetShell(IIfcRepresentationItem repRef, IIfcCartesianTransformationOperator3D transformOper = null)
        {
            // Meshes a tessellated or faceted item with the tessellator and wraps it as a faceted
            // brep in the identity frame. It returns null when tessellation fails or the mesh has
            // an empty bounding box.
            XbimPoint3D origin = new XbimPoint3D(0, 0, 0);
            XbimVector3D normal = new XbimVector3D(0, 0, 1);
            XbimVector3D reference = new XbimVector3D(1, 0, 0);

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            // An indexed colour map, when present, sets the colour and transparency first.
            if (repRef is IIfcTessellatedFaceSet && ((repRef as IIfcTessellatedFaceSet).HasColours).ToList<IIfcIndexedColourMap>().Count > 0)
                GetColorByColorList(repRef as IIfcTessellatedFaceSet, ref thisCol, ref transparency);
            // An item style then overrides them. Without an item style, GetSubEntStyle still
            // resets transparency to curEntTransparency and replaces the colour only when
            // curEntColor is not named "default".
            GetSubEntStyle(repRef.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);

            // The tessellator works on the item alone, so the mesh is in the item's own
            // coordinates plus any local displacement.
            XbimShapeGeometry shapeGeometry = GetShapeByTesselator(repRef);
            if (shapeGeometry == null || shapeGeometry.BoundingBox.IsEmpty) return null;

            // The tessellator can report a local displacement separately; it is folded into the
            // triangulation so the vertices come out in the item frame.
            XbimMatrix3D displacementMatrix = (shapeGeometry.LocalShapeDisplacement.HasValue) ?
                new XbimMatrix3D(shapeGeometry.LocalShapeDisplacement.Value) : XbimMatrix3D.Identity;

            XbimShapeTriangulation triangulation = new BinaryReader(new MemoryStream(((IXbimShapeGeometryData)shapeGeometry).ShapeData)).ReadShapeTriangulation();

            // Transforming only for a non-identity matrix avoids copying the triangulation
            // needlessly.
            if (!displacementMatrix.IsIdentity)
            {
                triangulation = triangulation.Transform(displacementMatrix);
            }
            List<XbimPoint3D> xbimPoints;
            List<int> xbimIndicies;
            // A transformation operator is passed in only from scaled mapped items, and only its
            // scaling is applied here; rotation and translation are applied later by GetMappedItem
            // to the placement.
            if (transformOper != null)
            {
                XbimMatrix3D _transformMatr = XbimMatrix3D.Identity;
                if (transformOper is IIfcCartesianTransformationOperator3DnonUniform)
                {
                    // Missing non-uniform factors fall back to Scale and then to 1: Scale 2,
                    // Scale2 null and Scale3 0.5 give (2, 2, 0.5).
                    _transformMatr.Scale(new XbimVector3D((double)(transformOper.Scale ?? 1), (double)((transformOper as IIfcCartesianTransformationOperator3DnonUniform).Scale2 ?? transformOper.Scale ?? 1), (double)((transformOper as IIfcCartesianTransformationOperator3DnonUniform).Scale3 ?? transformOper.Scale ?? 1)));
                }
                else _transformMatr.Scale((double)transformOper.Scale.Value);
                triangulation = triangulation.Transform(_transformMatr);
            }
            GetFacets(triangulation, out xbimPoints, out xbimIndicies);

            FacetedBrep shell = new FacetedBrep(origin, normal, reference, thisCol, transparency, xbimPoints, xbimIndicies, false);
            // The raw shape geometry is stored on the brep alongside its facets.
            shell.SetShapeGeom(shapeGeometry);
            return shell;
        }
        //получить геометрию тел по тесселяции
        internal static XbimShapeGeometry GetShapeByTesselator(IIfcRepresentationItem repItem)
        {
            // The directory is resolved once and cached in moduleDir for later calls.
            if (string.IsNullOrEmpty(moduleDir))
            {
                string thisPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                moduleDir = Path.GetDirectoryName(thisPath);
            }
            Assembly assembly = null;
            // Any failure to load the tessellator assembly is swallowed and turns into a null
            // result.
            try { assembly = System.Reflection.Assembly.LoadFile(Path.Combine(moduleDir, "xbim.tessellator22.dll")); }
            catch { };
            if (assembly == null) return null;
            // Type lookup is case-insensitive and throws if the type is absent, so that case
            // raises an exception instead of returning null.
            Type type = assembly.GetType("Xbim.Tessellator.XbimTessellator", true, true);
            XbimGeometryType geomType = XbimGeometryType.PolyhedronBinary;
            // The tessellator is built for the static model with binary polyhedron output, so
            // model must be set before this call.
            object tess = Activator.CreateInstance(type, new object[] { model, geomType, true });
            if (tess == null) return null;
            // Only the overload taking a representation item is looked up; the result is null if
            // the method is missing or returns something other than XbimShapeGeometry.
            MethodInfo meshFunction = type.GetMethod("Mesh", new Type[] { typeof(IIfcRepresentationItem) });
            if (meshFunction == null) return null;
            return meshFunction.Invoke(tess, new object[] { repItem }) as XbimShapeGeometry;
        }
        //получить интерфейс для геометрического ядра
        internal static IXbimGeometryEngine GetEngineFromDll()
        {
            // Loads the geometry engine from the interop DLL in moduleDir by reflection; it is
            // called for every engine operation, so each caller gets a fresh instance.
            if (string.IsNullOrEmpty(moduleDir))
            {
                string thisPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                moduleDir = Path.GetDirectoryName(thisPath);
            }
            Assembly assembly = null;
            try { assembly = Assembly.LoadFile(Path.Combine(moduleDir, "xbim.geometry.engine.interop.dll")); }
            catch { };
            if (assembly == null) return null;
            // As with the tessellator, a missing type throws rather than returning null.
            Type type = assembly.GetType("Xbim.Geometry.Engine.Interop.XbimGeometryEngine", true, true);
            object geomEngine = Activator.CreateInstance(type);
            if (geomEngine == null) return null;
            // Null when the created object does not implement the engine interface.
            return geomEngine as IXbimGeometryEngine;
        }
        //получить набор тел элемента представления по геометрическому ядру
        internal static IXbimSolidSet GetSolidSet(IIfcRepresentationItem repItem)
        {
            // Non-geometric items and an unavailable engine give null.
            if (!(repItem is IIfcGeometricRepresentationItem)) return null;
            IXbimGeometryEngine geomEngine = GetEngineFromDll();
            if (geomEngine == null) return null;
            // Any engine exception becomes null, and so does any result that is not a solid set.
            try { return geomEngine.Create(repItem as IIfcGeometricRepresentationItem) as IXbimSolidSet; }
            catch (Exception) { return null; }
        }
        //получить остновный примитив по геометрическому ядру
        internal static FacetedBrep GetShellByGeomEngine(IIfcGeometricRepresentationItem geometric)
        {
            // Incomplete boolean trees are rejected before the engine sees them.
            if (geometric is IIfcBooleanResult && BooleanResultHasNullOperand(geometric as IIfcBooleanResult)) return null;
            XbimPoint3D origin = new XbimPoint3D(0, 0, 0);
            XbimVector3D normal = new XbimVector3D(0, 0, 1);
            XbimVector3D reference = new XbimVector3D(1, 0, 0);

            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            GetSubEntStyle(geometric.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);
            
            IXbimGeometryEngine geomEngine = GetEngineFromDll();
            // Unlike GetSolidSet, exceptions from engine creation are not caught here and reach
            // the caller.
            IXbimGeometryObject geom = geomEngine.Create(geometric);
            if (geom == null) return null;
            XbimShapeGeometry repShapeGeom = null;

            // Uses the same precision, one-twentieth-metre deflection and model angle as
            // GetFacetedBrepFromShells, but taken from the item's own model.
            repShapeGeom = geomEngine.CreateShapeGeometry(geom, geometric.Model.ModelFactors.Precision, geometric.Model.ModelFactors.OneMetre / 20, geometric.Model.ModelFactors.DeflectionAngle, XbimGeometryType.PolyhedronBinary);
            // Empty binary shape data means nothing was meshed, and null is returned.
            if (repShapeGeom == null || String.IsNullOrEmpty(repShapeGeom.ShapeData)) return null;

            BinaryReader binShape = new BinaryReader(new MemoryStream(((IXbimShapeGeometryData)repShapeGeom).ShapeData));
            XbimShapeTriangulation triangulation = binShape.ReadShapeTriangulation();
            List<XbimPoint3D> xbimPoints;
            List<int> xbimIndicies;
            GetFacets(triangulation, out xbimPoints, out xbimIndicies);
            return new FacetedBrep(origin, normal, reference, thisCol, transparency, xbimPoints, xbimIndicies, false);
        }
        //получить точки и индексы из тесселяции
        internal static void GetFacets(XbimShapeTriangulation shapeTriangulation, out List<XbimPoint3D> verts, out List<int> indicies)
        {
            // Flattens a triangulation into a shared vertex list and a facet index list; surface
            // normals are dropped.
            verts = shapeTriangulation.Vertices.ToList<XbimPoint3D>();
            indicies = new List<int>();
            foreach (XbimFaceTriangulation face in shapeTriangulation.Faces)
            {
                for (int i = 0; i < face.TriangleCount; i++)
                {
                    // Each triangle is written as a count of 3 followed by its three vertex
                    // indices, so two triangles give eight entries. Indices refer to the shared
                    // vertex list across all faces.
                    indicies.Add(3);
                    indicies.Add(face.Indices[i * 3]);
                    indicies.Add(face.Indices[i * 3 + 1]);
                    indicies.Add(face.Indices[i * 3 + 2]);
                }
            }
        }
        //получить булев результат
        internal static ParametricSubEnt GetBooleanResult(IIfcBooleanResult booleanResult)
        {
            // Converts a boolean into a parametric group: the first operand kept, the second
            // marked as a subtraction. A missing operand gives null.
            if (booleanResult.FirstOperand == null || booleanResult.SecondOperand == null) return null;
            if (!(booleanResult.FirstOperand is IIfcBooleanResult) && booleanResult.SecondOperand.GetType().Name == "IfcPolygonalFaceSet")
            {
                IXbimGeometryEngine geomEngine = GetEngineFromDll();
                IXbimSolid solidRef = geomEngine.CreateSolid(booleanResult.FirstOperand as IIfcExtrudedAreaSolid);
                IXbimSolidSet solidSet = geomEngine.CreateSolidSet(booleanResult.SecondOperand as IIfcPolygonalFaceSet);
                IXbimSolidSet cuttedSolid = solidRef.Cut(solidSet, 0.001);
                XbimShapeGeometry shapeGeometry = geomEngine.CreateShapeGeometry(cuttedSolid, model.ModelFactors.Precision, model.ModelFactors.OneMetre / 20, model.ModelFactors.DeflectionAngle, XbimGeometryType.PolyhedronBinary);
                BinaryReader binShape = new BinaryReader(new MemoryStream(((IXbimShapeGeometryData)shapeGeometry).ShapeData));
                XbimShapeTriangulation triangulation = binShape.ReadShapeTriangulation();
            }
            // Both operands go through the ordinary dispatcher, so nested booleans in the first
            // operand come back as groups.
            ParametricSubEnt entFirst = GetSubEntity(booleanResult.FirstOperand as IIfcRepresentationItem);
            ParametricSubEnt entSecond = GetSubEntity(booleanResult.SecondOperand as IIfcRepresentationItem);
            // Null when either operand cannot be built or is a mesh, which makes
            // GetRepresentations fall back to meshing the whole boolean with the engine.
            if (entFirst == null || entSecond == null || entFirst is FacetedBrep || entSecond is FacetedBrep) return null;

            // Only the second operand is flagged; this flag is what lets consumers subtract it
            // from the first.
            entSecond.IsSubtraction = true;
            ParametricGroup booleanOpers = new ParametricGroup();
            // A group from a nested first operand is flattened, so ((A − B) − C) becomes one group
            // [A, B, C] with B and C flagged as subtractions.
            if (entFirst is ParametricGroup)
            {
                foreach (var subEnt in (entFirst as ParametricGroup).subEnts) booleanOpers.subEnts.AddSubEnt(subEnt);
            }
            else booleanOpers.subEnts.AddSubEnt(entFirst);
            booleanOpers.subEnts.AddSubEnt(entSecond);
            return booleanOpers;
        }
        //получить полупространство
        internal static ParametricHalfSpaceSolid GetHalfSpaceSolid(IIfcHalfSpaceSolid halfSpaceSolid)
        {
            // Only half-spaces bounded by a plane are supported; other base surfaces give null.
            IIfcSurface baseSurface = halfSpaceSolid.BaseSurface;
            if (baseSurface is IIfcPlane)
            {
                XbimPoint3D position;
                XbimVector3D refDir;
                XbimVector3D zAxis;
                GetPosition3D((baseSurface as IIfcPlane).Position, out position, out refDir, out zAxis);
                // A false agreement flag reverses both the plane normal and its reference, turning
                // the solid side around.
                if (!(bool)halfSpaceSolid.AgreementFlag)
                {
                    refDir = refDir.Negated();
                    zAxis = zAxis.Negated();
                }
                // The plane's location, normal and reference are taken as raw file components; the
                // trailing flag is true.
                return new ParametricHalfSpaceSolid(position, zAxis, refDir, true);
            }
            return null;
        }
        //получить представление 
        internal static List<ParametricSubEnt> GetMappedItem(IIfcMappedItem mapedItem, int iter = 0)
        {
            // Expands a mapped item into sub-entities in the coordinates of the representation
            // that uses it. iter counts nesting depth, and the box recentring and mirroring below
            // run only at the top level.
            List<ParametricSubEnt> entarr = new List<ParametricSubEnt>();
            IIfcCartesianTransformationOperator targetRef = mapedItem.MappingTarget;
            bool isScaled = false;
            // A uniform scale other than 1 marks the mapping as scaled, which later passes the
            // operator to shell builders.
            if (targetRef.Scale != null && targetRef.Scale != 1) isScaled = true;
            if (targetRef is IIfcCartesianTransformationOperator3DnonUniform)
            {
                IIfcCartesianTransformationOperator3DnonUniform noUniform = targetRef as IIfcCartesianTransformationOperator3DnonUniform;
                // For non-uniform operators, any of the three factors present and different from 1
                // also counts as scaled.
                if (noUniform.Scale != null && noUniform.Scale != 1 || noUniform.Scale2 != null && noUniform.Scale2 != 1 || noUniform.Scale3 != null && noUniform.Scale3 != 1)
                    isScaled = true;
            }
            IIfcAxis2Placement originRef = mapedItem.MappingSource.MappingOrigin;
            XbimColour thisCol = new XbimColour("default", 0.5, 0.5, 0.5);
            double transparency = 0;
            // When the mapped item has its own style, that style is stamped on every child below;
            // otherwise children keep their own styles.
            bool checkStyle = GetSubEntStyle(mapedItem.StyledByItem.FirstOrDefault<IIfcStyledItem>(), ref thisCol, ref transparency);
            bool isMirrored = false;
            // Mirroring can only be detected when all three axes are given explicitly.
            if (targetRef.Axis1 != null && targetRef.Axis2 != null && targetRef is IIfcCartesianTransformationOperator3D && (targetRef as IIfcCartesianTransformationOperator3D).Axis3 != null)
            {
                XbimVector3D Ox = GetDirection(targetRef.Axis1);
                XbimVector3D Oy = GetDirection(targetRef.Axis2);
                XbimVector3D Oz = GetDirection((targetRef as IIfcCartesianTransformationOperator3D).Axis3);
                // A right-handed frame has Z × X = Y. With X (1,0,0), Y (0,−1,0) and Z (0,0,1), Z
                // × X is (0,1,0), which differs from Y, so the mapping counts as mirrored.
                if (!Oz.CrossProduct(Ox).IsEqual(Oy, 0.001))
                {
                    isMirrored = true;
                }
            }
            XbimMatrix3D targetMatr = targetRef.ToMatrix3D();
            XbimMatrix3D originMatr = originRef.ToMatrix3D();
            // Nested mapped items are expanded first with a higher depth and come back in this
            // representation's frame, so the loop below transforms them again into the outer
            // frame.
            foreach (IIfcRepresentationItem repItem in mapedItem.MappingSource.MappedRepresentation.Items.ToList<IIfcRepresentationItem>())
            {
                if (repItem is IIfcMappedItem) entarr.AddRange(GetMappedItem(repItem as IIfcMappedItem, iter + 1));
                else
                {
                    // forMapping keeps box corners at the profile origin; the operator is passed
                    // only when scaled so that shells get their scaling.
                    ParametricSubEnt subEnt = GetSubEntity(repItem, true, isScaled ? targetRef as IIfcCartesianTransformationOperator3D : null);
                    if (subEnt != null) entarr.Add(subEnt);
                }
            }
            foreach (ParametricSubEnt subEnt in entarr)
            {
                // Target transform first, then mapping origin, the same order as
                // GetMappedSolidSet. Directions are renormalised because a scaled target would
                // stretch them.
                subEnt.Origin = targetMatr.Transform(subEnt.Origin);
                subEnt.Reference = (targetMatr.Transform(subEnt.Reference)).Normalized();
                subEnt.Normal = (targetMatr.Transform(subEnt.Normal)).Normalized();

                // The mapping origin places the result into the frame of the representation that
                // uses it.
                subEnt.Origin = originMatr.Transform(subEnt.Origin);
                subEnt.Reference = (originMatr.Transform(subEnt.Reference)).Normalized();
                subEnt.Normal = (originMatr.Transform(subEnt.Normal)).Normalized();

                // The style is applied after the transforms so it reaches children from nested
                // levels too.
                if (checkStyle) subEnt.SetStyle(thisCol, transparency);
                // Adjustments below run once, at the outermost mapping, after all placement
                // transforms.
                if (iter == 0)
                {
                    // Boxes built for mapping have their corner at the profile origin; moving it
                    // back by half of Length along the reference and half of Width along normal ×
                    // reference recentres them. A 400 × 200 box moves 200 and 100.
                    if (subEnt is ParametricBox)
                    {
                        double width = (subEnt as ParametricBox).Width;
                        double length = (subEnt as ParametricBox).Length;
                        subEnt.Origin = subEnt.Origin - subEnt.Reference * (length / 2);
                        XbimVector3D secondReference = subEnt.Normal;
                        secondReference = secondReference.CrossProduct(subEnt.Reference);
                        XbimVector3D normalizedSecRef = secondReference.Normalized();
                        subEnt.Origin = subEnt.Origin - normalizedSecRef * (width / 2);
                    }
                    // For a mirrored mapping, every non-box child gets its reference reversed and
                    // IsMirrored set; boxes are never flagged.
                    if (!(subEnt is ParametricBox) && isMirrored)
                    {
                        subEnt.Reference = subEnt.Reference.Negated();
                        subEnt.IsMirrored = true;
                    }
                }
            }
            return entarr;
        }
        //получить массив кривых из ограничивающего профиля 
        internal static ManagedCurveSegmentArray GetCurvesArray(IIfcProfileDef sweptArea, double angleBtwNormalAndExtrDirect)
        {
            // Converts a profile definition into a closed curve list. Only the curve, I-shape,
            // U-shape and rectangle paths receive the angle; other profile types not listed here
            // give null.
            IIfcArbitraryClosedProfileDef profile = sweptArea as IIfcArbitraryClosedProfileDef;
            if (profile != null)
                return GetIfcCurve(profile.OuterCurve, angleBtwNormalAndExtrDirect);
            IIfcIShapeProfileDef iShapeProfileRef = sweptArea as IIfcIShapeProfileDef;
            if (iShapeProfileRef != null)
                return ParseIShapeProfile(iShapeProfileRef, angleBtwNormalAndExtrDirect);
            IIfcUShapeProfileDef uShapeProfileRef = sweptArea as IIfcUShapeProfileDef;
            if (uShapeProfileRef != null)
                return ParseUShapeProfile(uShapeProfileRef, angleBtwNormalAndExtrDirect);
            IIfcLShapeProfileDef lShapeProfileRef = sweptArea as IIfcLShapeProfileDef;
            // L-shapes take no angle.
            if (lShapeProfileRef != null)
                return ParseLShapeProfile(lShapeProfileRef);
            IIfcRectangleProfileDef rectShapeProfileRef = sweptArea as IIfcRectangleProfileDef;
            if (rectShapeProfileRef != null)
                return ParseRoundedRectangle(rectShapeProfileRef, angleBtwNormalAndExtrDirect);
            IIfcCircleProfileDef circleProfileRef = sweptArea as IIfcCircleProfileDef;
            // A circle profile becomes a single full circle placed by the profile's own position.
            if (circleProfileRef != null)
            {
                XbimMatrix3D areaMatr = GetAreaPositionMatrix(circleProfileRef.Position);
                XbimPoint3D center = areaMatr.Transform(new XbimPoint3D(0, 0, 0));
                XbimVector3D reference = areaMatr.Transform(new XbimVector3D(1, 0, 0));
                XbimVector3D normal = areaMatr.Transform(new XbimVector3D(0, 0, 1));
                double radius = (double)circleProfileRef.Radius;
                ManagedCurveSegmentArray curvesArray = new ManagedCurveSegmentArray();
                curvesArray.AddCircle(center, normal, reference, radius);
                return curvesArray;
            }
            IIfcDerivedProfileDef derivedProfileRef = sweptArea as IIfcDerivedProfileDef;
            if (derivedProfileRef != null)
            {
                // A derived profile converts its parent with angle 0 and then applies the operator
                // matrix to every segment; a parent that cannot be converted gives null.
                XbimMatrix3D derivedMatr = GetDerivedProfileMatr(derivedProfileRef);
                ManagedCurveSegmentArray segmArr = GetCurvesArray(derivedProfileRef.ParentProfile, 0);
                if (segmArr == null) return null;
                segmArr.Transform(derivedMatr);
                return segmArr;
            }
            // Reached by profile types none of the branches above recognise.
            return null;
        }
        //получить кривую IFC 
        internal static ManagedCurveSegmentArray GetIfcCurve(IIfcCurve curve, double angleBtwNormalAndExtrDirect)
        {
            // Converts a curve into segments, always returning a list (possibly empty) rather than
            // null.
            ManagedCurveSegmentArray curveArray = new ManagedCurveSegmentArray();
            IIfcCompositeCurve compCurve = curve as IIfcCompositeCurve;
            if (compCurve != null)
            {
                List<IIfcCompositeCurveSegment> segmArr = compCurve.Segments.ToList<IIfcCompositeCurveSegment>();
                // currentPoint tracks where the last polyline ended so a following trimmed arc can
                // be oriented to continue from it; the origin value means no previous point.
                XbimPoint3D currentPoint = new XbimPoint3D(0, 0, 0);
                foreach (IIfcCompositeCurveSegment segment in segmArr)
                {
                    if (segment.ParentCurve is IIfcPolyline)
                    {
                        ManagedCurveSegmentPolyLine seg = GetPolyLine(segment.ParentCurve as IIfcPolyline);
                        curveArray.Add(GetPolyLine(segment.ParentCurve as IIfcPolyline));
                        // The end of this polyline becomes the reference point for the next arc.
                        currentPoint = seg.GetPoint(seg.PointsCount() - 1);
                    }
                    if (segment.ParentCurve is IIfcTrimmedCurve)
                    {
                        // Composite segments whose parent curve is neither a polyline nor a
                        // trimmed curve are skipped.
                        curveArray.Add(GetTrimmedCurve(segment.ParentCurve as IIfcTrimmedCurve, currentPoint, angleBtwNormalAndExtrDirect));
                    }
                }
            }
            IIfcPolyline polyLineCurve = curve as IIfcPolyline;
            if (polyLineCurve != null)
                curveArray.Add(GetPolyLine(polyLineCurve));

            IIfcCircle circleCurve = curve as IIfcCircle;
            if (circleCurve != null)
                curveArray.Add(GetCircle(circleCurve));
            IIfcEllipse ellipseCurve = curve as IIfcEllipse;
            if (ellipseCurve != null)
                curveArray.Add(GetEllipse(ellipseCurve));
            IIfcIndexedPolyCurve polyCurve = curve as IIfcIndexedPolyCurve;
            // An indexed poly curve returns its own list directly, dropping anything collected
            // above; a curve object matches only one of these types, so nothing is lost.
            if (polyCurve != null)
                return GetIndexedPolyCurve(polyCurve, angleBtwNormalAndExtrDirect);
            IIfcTrimmedCurve trimmedCurve = curve as IIfcTrimmedCurve;
            // A stand-alone trimmed curve has no previous segment, so it gets the origin as
            // reference point and no rotation.
            if (trimmedCurve != null)
                curveArray.Add(GetTrimmedCurve(trimmedCurve, new XbimPoint3D(0, 0, 0), 0));
            // Unsupported curve types produce an empty list.
            return curveArray;
        }
        //преобразовать скругленный прямоугольник 
        internal static ManagedCurveSegmentArray ParseRoundedRectangle(IIfcRectangleProfileDef shapeRef, double angleBtwNormalAndExtrDirect, string type = "notVoids")
        {
            // Rounded rectangles give one outline. Hollow rectangles give the outline selected by
            // type ("outer" or "inner"). A plain rectangle, or a hollow one with the default type,
            // gives null.
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(shapeRef.Position);
            if (shapeRef is IIfcRoundedRectangleProfileDef)
            {
                IIfcRoundedRectangleProfileDef roundedRef = shapeRef as IIfcRoundedRectangleProfileDef;
                return GetRoundedRectangle(roundedRef.XDim, roundedRef.YDim, roundedRef.RoundingRadius, areaMatr);
            }
            IIfcRectangleHollowProfileDef hollowRef = shapeRef as IIfcRectangleHollowProfileDef;
            if (hollowRef != null)
            {
                // The outer outline uses the full dimensions and the outer fillet radius, 0 when
                // absent.
                if (type == "outer") return GetRoundedRectangle(hollowRef.XDim, hollowRef.YDim, hollowRef.OuterFilletRadius != null ? (IfcNonNegativeLengthMeasure)hollowRef.OuterFilletRadius : 0, areaMatr);
                // The inner outline shrinks by twice the wall thickness: 200 × 100 with wall 10
                // gives 180 × 80, rounded by the inner fillet radius.
                if (type == "inner") return GetRoundedRectangle(hollowRef.XDim - 2 * hollowRef.WallThickness, hollowRef.YDim - 2 * hollowRef.WallThickness, hollowRef.InnerFilletRadius != null ? (IfcNonNegativeLengthMeasure)hollowRef.InnerFilletRadius : 0, areaMatr);
            }
            // Plain rectangles reach this point and get null; GetExtrusion handles them through
            // GetBox instead.
            return null;
        }
        //получить скругленный прямоугольник
        internal static ManagedCurveSegmentArray GetRoundedRectangle(double xDim, double yDim, double cornerRadius, XbimMatrix3D areaMatr)
        {
            // Traces the outline anticlockwise starting from the middle of the bottom edge. For
            // 200 × 100 with radius 10, the straight pieces run (0,−50)→(90,−50),
            // (100,−40)→(100,40), (90,50)→(−90,50), (−100,40)→(−100,−40) and (−90,−50)→(0,−50),
            // with a corner arc appended between pieces.
            ManagedCurveSegmentArray segmArr = new ManagedCurveSegmentArray();
            // The straight part of each side is the side length minus two radii, leaving room for
            // the corner arcs.
            double centerXDim = xDim - 2 * cornerRadius;
            double centerYDim = yDim - 2 * cornerRadius;
            XbimVector3D X = new XbimVector3D(1, 0, 0);
            XbimVector3D Y = new XbimVector3D(0, 1, 0);
            List<XbimPoint3D> points = new List<XbimPoint3D>();
            points.Add(new XbimPoint3D(0, -yDim / 2, 0));
            points.Add(points[0] + X * (centerXDim / 2));
            // Points are placed in the profile frame before they are added.
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            // Arcs are added only for a positive radius; with radius 0 the straight pieces already
            // meet at the corners.
            if (cornerRadius > 0) segmArr.AddArcSegment(cornerRadius, false);

            points.Clear();
            points.Add(new XbimPoint3D(xDim / 2, -centerYDim / 2, 0));
            points.Add(points[0] + Y * centerYDim);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if (cornerRadius > 0) segmArr.AddArcSegment(cornerRadius, false);

            points.Clear();
            points.Add(new XbimPoint3D(centerXDim / 2, yDim / 2, 0));
            points.Add(points[0] - X * centerXDim);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if (cornerRadius > 0) segmArr.AddArcSegment(cornerRadius, false);

            points.Clear();
            points.Add(new XbimPoint3D(-xDim / 2, centerYDim / 2, 0));
            points.Add(points[0] - Y * centerYDim);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if (cornerRadius > 0) segmArr.AddArcSegment(cornerRadius, false);

            points.Clear();
            points.Add(new XbimPoint3D(-centerXDim / 2, -yDim / 2, 0));
            points.Add(points[0] + X * (centerXDim / 2));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            points.Clear();
            return segmArr;
        }
        //преобразовать профиль I-образный 
        internal static ManagedCurveSegmentArray ParseIShapeProfile(IIfcIShapeProfileDef shapeRef, double angleBtwNormalAndExtrDirect)
        {
            // Traces an I-section anticlockwise from the middle of the bottom flange, with fillets
            // between web and flanges.
            ManagedCurveSegmentArray segmArr = new ManagedCurveSegmentArray();
            IfcPositiveLengthMeasure overallWidth = shapeRef.OverallWidth;
            IfcPositiveLengthMeasure overallDepth = shapeRef.OverallDepth;
            IfcPositiveLengthMeasure flangeThk = shapeRef.FlangeThickness;
            IfcPositiveLengthMeasure webThk = shapeRef.WebThickness;
            IfcNonNegativeLengthMeasure fiilet = shapeRef.FilletRadius != null ? (IfcNonNegativeLengthMeasure)shapeRef.FilletRadius : 0;
            // h1 is the flange overhang beside the web minus the fillet, and h2 the clear web
            // height minus both fillets. Width 200, depth 300, flange 15, web 10, fillet 12 give
            // h1 = 83 and h2 = 246. The path then runs (0,−150)→(100,−150)→(100,−135)→(17,−135),
            // web (5,−123)→(5,123), top flange (17,135)→…→(−17,135), web (−5,123)→(−5,−123), and
            // (−17,−135)→…→(0,−150).
            double h1 = ((double)overallWidth - (double)webThk) / 2 - (double)fiilet;
            double h2 = (double)overallDepth - 2 * (double)flangeThk - 2 * (double)fiilet;
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(shapeRef.Position);
            XbimVector3D X = new XbimVector3D(1, 0, 0);
            XbimVector3D Y = new XbimVector3D(0, 1, 0);
            List<XbimPoint3D> points = new List<XbimPoint3D>();
            points.Add(new XbimPoint3D(0, -(double)overallDepth / 2, 0));
            points.Add(points[0] + X * ((double)overallWidth / 2));
            points.Add(points[1] + Y * (double)flangeThk);
            points.Add(points[2] - X * h1);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            // Fillet arcs use a negative radius and a true flag, the opposite of the outer corner
            // arcs of the rounded rectangle.
            if ((double)fiilet > 0) segmArr.AddArcSegment(-(double)fiilet, true);

            points.Clear();
            points.Add(new XbimPoint3D((double)webThk / 2, -h2 / 2, 0));
            points.Add(points[0] + Y * h2);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)fiilet > 0) segmArr.AddArcSegment(-(double)fiilet, true);

            points.Clear();
            points.Add(new XbimPoint3D((double)webThk / 2 + (double)fiilet, h2 / 2 + (double)fiilet, 0));
            points.Add(points[0] + X * h1);
            points.Add(points[1] + Y * (double)flangeThk);
            points.Add(points[2] - X * (double)overallWidth);
            points.Add(points[3] - Y * (double)flangeThk);
            points.Add(points[4] + X * h1);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)fiilet > 0) segmArr.AddArcSegment(-(double)fiilet, true);

            points.Clear();
            points.Add(new XbimPoint3D(-(double)webThk / 2, h2 / 2, 0));
            points.Add(points[0] - Y * h2);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)fiilet > 0) segmArr.AddArcSegment(-(double)fiilet, true);

            points.Clear();
            points.Add(new XbimPoint3D(-(double)webThk / 2 - (double)fiilet, -h2 / 2 - (double)fiilet, 0));
            points.Add(points[0] - X * h1);
            points.Add(points[1] - Y * (double)flangeThk);
            points.Add(points[2] + X * ((double)overallWidth / 2));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            return segmArr;
        }
        //преобразовать профиль U-образный 
        internal static ManagedCurveSegmentArray ParseUShapeProfile(IIfcUShapeProfileDef shapeRef, double angleBtwNormalAndExtrDirect)
        {
            // Traces a U-section whose web is on the −X side, centred on the flange width and on
            // the depth. The angle factor comes from the static model, so model must be set.
            ManagedCurveSegmentArray segmArr = new ManagedCurveSegmentArray();
            IfcPositiveLengthMeasure depth = shapeRef.Depth;
            IfcPositiveLengthMeasure flangeWidth = shapeRef.FlangeWidth;
            IfcPositiveLengthMeasure webThickness = shapeRef.WebThickness;
            IfcPositiveLengthMeasure flangeThickness = shapeRef.FlangeThickness;
            IfcNonNegativeLengthMeasure filletRadius = shapeRef.FilletRadius != null ? (IfcNonNegativeLengthMeasure)shapeRef.FilletRadius : 0;
            IfcNonNegativeLengthMeasure edgeRadius = shapeRef.EdgeRadius != null ? (IfcNonNegativeLengthMeasure)shapeRef.EdgeRadius : 0;
            IfcPlaneAngleMeasure flangeSlope = shapeRef.FlangeSlope != null ? (IfcPlaneAngleMeasure)shapeRef.FlangeSlope : 0;
            // The slope is converted to radians with the model's angle factor.
            double angle = model.ModelFactors.AngleToRadiansConversionFactor;
            // srezY is the outer flange thickness at the tip and srezY2 the inner thickness at the
            // web, both corrected for slope and radii. With slope 0 and no radii they both equal
            // the flange thickness.
            double srezY = (double)flangeThickness - ((double)flangeWidth / 2 - (double)edgeRadius) * Math.Tan((double)flangeSlope * angle);
            srezY -= (double)edgeRadius / Math.Cos((double)flangeSlope * angle);
            double srezY2 = (double)flangeThickness + ((double)flangeWidth / 2 - (double)webThickness - (double)filletRadius) * Math.Tan((double)flangeSlope * angle);
            srezY2 += (double)filletRadius / Math.Cos((double)flangeSlope * angle) - (double)filletRadius;
            double r = (double)edgeRadius * Math.Sin((double)flangeSlope * angle);
            double r2 = (double)edgeRadius - (double)edgeRadius * Math.Cos((double)flangeSlope * angle);
            double r3 = (double)filletRadius * Math.Sin((double)flangeSlope * angle);
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(shapeRef.Position);
            XbimVector3D X = new XbimVector3D(1, 0, 0);
            XbimVector3D Y = new XbimVector3D(0, 1, 0);
            List<XbimPoint3D> points = new List<XbimPoint3D>();
            // Depth 200, flange width 80, web 8, flange 12 and no radii or slope give
            // (40,88)→(40,100)→(−40,100)→(−40,−100)→(40,−100)→(40,−88), then (40,−88)→(−32,−88),
            // web (−32,−88)→(−32,88), and (−32,88)→(40,88).
            points.Add(new XbimPoint3D((double)flangeWidth / 2, (double)depth / 2 - srezY, 0));
            points.Add(points[0] + Y * srezY);
            points.Add(points[1] - X * (double)flangeWidth);
            points.Add(points[2] - Y * (double)depth);
            points.Add(points[3] + X * (double)flangeWidth);
            points.Add(points[4] + Y * srezY);
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)edgeRadius > 0) segmArr.AddArcSegment((double)edgeRadius, false);

            points.Clear();
            points.Add(new XbimPoint3D((double)flangeWidth / 2 - (double)edgeRadius + r, -(double)depth / 2 + srezY + (double)edgeRadius - r2, 0));
            points.Add(new XbimPoint3D(-(double)flangeWidth / 2 + (double)webThickness + (double)filletRadius + r3, -(double)depth / 2 + srezY2, 0));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)filletRadius > 0) segmArr.AddArcSegment(-(double)filletRadius, true);

            points.Clear();
            points.Add(new XbimPoint3D(-(double)flangeWidth / 2 + (double)webThickness, -(double)depth / 2 + srezY2 + (double)filletRadius * Math.Cos((double)flangeSlope * angle), 0));
            points.Add(points[0] + Y * ((double)depth - 2 * (srezY2 + (double)filletRadius * Math.Cos((double)flangeSlope * angle))));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)filletRadius > 0) segmArr.AddArcSegment(-(double)filletRadius, true);

            points.Clear();
            points.Add(new XbimPoint3D(-(double)flangeWidth / 2 + (double)webThickness + (double)filletRadius + r3, (double)depth / 2 - srezY2, 0));
            points.Add(new XbimPoint3D((double)flangeWidth / 2 - (double)edgeRadius + r, (double)depth / 2 - srezY - (double)edgeRadius + r2, 0));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)edgeRadius > 0) segmArr.AddArcSegment((double)edgeRadius, false);
            points.Clear();
            return segmArr;
        }
        //преобразовать профиль L-образный 
        internal static ManagedCurveSegmentArray ParseLShapeProfile(IIfcLShapeProfileDef shapeRef)
        {
            // Traces an L-section with its vertical leg on the −X side, centred on width and
            // depth; the slope needs the static model's angle factor.
            ManagedCurveSegmentArray segmArr = new ManagedCurveSegmentArray();
            IfcPositiveLengthMeasure depth = shapeRef.Depth;
            IfcPositiveLengthMeasure width = shapeRef.Width != null ? (IfcPositiveLengthMeasure)shapeRef.Width : 0;
            IfcPositiveLengthMeasure thickness = shapeRef.Thickness;
            IfcNonNegativeLengthMeasure fiilet = shapeRef.FilletRadius != null ? (IfcNonNegativeLengthMeasure)shapeRef.FilletRadius : 0;
            IfcNonNegativeLengthMeasure edgeRadius = shapeRef.EdgeRadius != null ? (IfcNonNegativeLengthMeasure)shapeRef.EdgeRadius : 0;
            IfcPlaneAngleMeasure slope = shapeRef.LegSlope != null ? (IfcPlaneAngleMeasure)shapeRef.LegSlope : 0;
            double angle = model.ModelFactors.AngleToRadiansConversionFactor;
            double r = (double)edgeRadius * Math.Sin((double)slope * angle);
            double r2 = (double)edgeRadius - (double)edgeRadius * Math.Cos((double)slope * angle);
            double r3 = (double)fiilet * Math.Sin((double)slope * angle);
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(shapeRef.Position);
            XbimVector3D X = new XbimVector3D(1, 0, 0);
            XbimVector3D Y = new XbimVector3D(0, 1, 0);
            List<XbimPoint3D> points = new List<XbimPoint3D>();
            // Depth 100, width 100, thickness 10 and no radii give
            // (−40,50)→(−50,50)→(−50,−50)→(50,−50)→(50,−40), then (50,−40)→(−40,−40), then
            // (−40,−40)→(−40,50).
            points.Add(new XbimPoint3D(-(double)width / 2 + (double)thickness - (double)edgeRadius, (double)depth / 2, 0));
            points.Add(points[0] - X * ((double)thickness - (double)edgeRadius));
            points.Add(points[1] - Y * (double)depth);
            points.Add(points[2] + X * (double)width);
            points.Add(points[3] + Y * ((double)thickness - (double)edgeRadius));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)edgeRadius > 0) segmArr.AddArcSegment((double)edgeRadius, false);

            points.Clear();
            points.Add(new XbimPoint3D((double)width / 2 - (double)edgeRadius + r, -(double)depth / 2 + (double)thickness - r2, 0));
            points.Add(new XbimPoint3D(-(double)width / 2 + (double)thickness + (double)fiilet + r3, -(double)depth / 2 + (double)thickness + r3, 0));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)fiilet > 0) segmArr.AddArcSegment(-(double)fiilet, true);

            points.Clear();
            points.Add(new XbimPoint3D(-(double)width / 2 + (double)thickness + r3, -(double)depth / 2 + (double)thickness + (double)fiilet + r3, 0));
            points.Add(new XbimPoint3D(-(double)width / 2 + (double)thickness - r2, (double)depth / 2 - (double)edgeRadius + r, 0));
            for (int i = 0; i < points.Count; i++) points[i] = areaMatr.Transform(points[i]);
            segmArr.AddPolyLineSegment(points);
            if ((double)edgeRadius > 0) segmArr.AddArcSegment((double)edgeRadius, false);
            points.Clear();
            return segmArr;
        }
        //получить цвет из списка цветов из тесселяции
        internal static void GetColorByColorList(IIfcTessellatedFaceSet repRef, ref XbimColour color, ref double transparency)
        {
            // Only the first colour map and the first colour of its list are used, giving the
            // whole mesh one colour; the caller checks that a map exists.
            IIfcIndexedColourMap firstColorMap = (repRef.HasColours).ToList<IIfcIndexedColourMap>().FirstOrDefault<IIfcIndexedColourMap>();
            if (firstColorMap.Colours != null)
            {
                // Transparency is the complement of opacity: opacity 0.25 gives 0.75, and a
                // missing opacity gives 0.
                double opacity = firstColorMap.Opacity == null ? 1 : (float)(double)firstColorMap.Opacity;
                transparency = Math.Abs(1 - opacity);
                IItemSet<IfcNormalisedRatioMeasure> colList = firstColorMap.Colours.ColourList.FirstOrDefault<IItemSet<IfcNormalisedRatioMeasure>>();
                // The colour is applied only when the first list entry has exactly three
                // components.
                if (colList.Count == 3)
                {
                    color.Red = (float)(double)colList[0];
                    color.Green = (float)(double)colList[1];
                    color.Blue = (float)(double)colList[2];
                }
            }
        }
        //получить стиль объекта
        internal static bool GetSubEntStyle(IIfcStyledItem style, ref XbimColour color, ref double transparency)
        {
            // Reads colour and transparency from the first style assignment of a styled item. It
            // returns true when a surface colour was found and falls back to the global
            // current-entity style otherwise.
            bool subEntityStyle = false;
            if (style != null)
            {
                // A surface style is read through its first element, as rendering or as shading.
                IIfcSurfaceStyle surfStyle = style.Styles.FirstOrDefault<IIfcStyleAssignmentSelect>() as IIfcSurfaceStyle;
                if (surfStyle != null)
                {
                    IIfcSurfaceStyleRendering surfStyleRend = surfStyle.Styles.FirstOrDefault<IIfcSurfaceStyleElementSelect>() as IIfcSurfaceStyleRendering;
                    if (surfStyleRend != null)
                    {
                        IIfcColourRgb surfCol = surfStyleRend.SurfaceColour;
                        color = new XbimColour(surfCol, 1, 1, 0, 1, 0);
                        transparency = surfStyleRend.Transparency != null ? (double)surfStyleRend.Transparency : 0;
                        subEntityStyle = true;
                    }
                    // A rendering is also a shading, so for renderings this block runs too and
                    // assigns the same values again.
                    IIfcSurfaceStyleShading surfStyleShad = surfStyle.Styles.FirstOrDefault<IIfcSurfaceStyleElementSelect>() as IIfcSurfaceStyleShading;
                    if (surfStyleShad != null)
                    {
                        IIfcColourRgb surfCol = surfStyleShad.SurfaceColour;
                        color = new XbimColour(surfCol, 1, 1, 0, 1, 0);
                        transparency = surfStyleShad.Transparency != null ? (double)surfStyleShad.Transparency : 0;
                        subEntityStyle = true;
                    }
                }
                // Presentation style assignments wrap the surface style one level deeper; only
                // shading is read there.
                IIfcPresentationStyleAssignment presentationStyleAssign = style.Styles.FirstOrDefault<IIfcStyleAssignmentSelect>() as IIfcPresentationStyleAssignment;
                if (presentationStyleAssign != null)
                {
                    IIfcSurfaceStyle surfPresStyle = presentationStyleAssign.Styles.FirstOrDefault<IIfcPresentationStyleSelect>() as IIfcSurfaceStyle;
                    if (surfPresStyle != null)
                    {
                        IIfcSurfaceStyleShading surfStyleShad = surfPresStyle.Styles.FirstOrDefault<IIfcSurfaceStyleElementSelect>() as IIfcSurfaceStyleShading;
                        if (surfStyleShad != null)
                        {
                            IIfcColourRgb surfCol = surfStyleShad.SurfaceColour;
                            color = new XbimColour(surfCol, 1, 1, 0, 1, 0);
                            transparency = surfStyleShad.Transparency != null ? (double)surfStyleShad.Transparency : 0;
                            subEntityStyle = true;
                        }
                    }
                }
            }
            // Without an item style, the colour is replaced only when curEntColor is not named
            // "default", but transparency is always replaced by curEntTransparency.
            if (!subEntityStyle)
            {
                if (curEntColor.Name != "default") color = curEntColor;
                transparency = curEntTransparency;
            }
            return subEntityStyle;
        }
        //получить локальное размещение объекта 
        internal static void GetEntPlacement(IIfcProduct entity, out XbimPoint3D position, out XbimVector3D vX, out XbimVector3D vZ)
        {
            // Gives the origin, X axis and Z axis of the product's placement matrix; the product
            // must have a local placement.
            XbimMatrix3D placementMatrix = (entity.ObjectPlacement as IIfcLocalPlacement).ToMatrix3D();
            position = placementMatrix.Transform(new XbimPoint3D(0, 0, 0));
            vX = placementMatrix.Transform(new XbimVector3D(1, 0, 0));
            vZ = placementMatrix.Transform(new XbimVector3D(0, 0, 1));
        }
        //получить матрицу локального размещения объекта 
        internal static XbimMatrix3D GetEntPlacementMatrix(IIfcProduct entity)
        {
            // Returns identity when the product has no local placement or its relative placement
            // reports dimension 0, and the placement matrix otherwise.
            IIfcLocalPlacement placement = entity.ObjectPlacement as IIfcLocalPlacement;
            if (placement == null) return XbimMatrix3D.Identity;
            IIfcPlacement relativePlacement = placement.RelativePlacement as IIfcPlacement;
            // A relative placement that is not an IIfcPlacement skips this check and goes to the
            // full conversion.
            if (relativePlacement != null && relativePlacement.Dim == 0) return XbimMatrix3D.Identity;
            return placement.ToMatrix3D();
        }
        //получить размещение в 3d  
        internal static void GetPosition3D(IIfcAxis2Placement3D positionRef, out XbimPoint3D origin, out XbimVector3D reference, out XbimVector3D normal)
        {
            // Reads raw placement components, without normalising them or making them orthogonal;
            // a null placement gives the origin, +X and +Z.
            if (positionRef == null)
            {
                origin = new XbimPoint3D(0, 0, 0);
                reference = new XbimVector3D(1, 0, 0);
                normal = new XbimVector3D(0, 0, 1);
            }
            else
            {
                origin = new XbimPoint3D(positionRef.Location.X, positionRef.Location.Y, positionRef.Location.Z);
                normal = positionRef.Axis != null ? new XbimVector3D(positionRef.Axis.X, positionRef.Axis.Y, positionRef.Axis.Z) : new XbimVector3D(0, 0, 1);
                // Missing axis or reference directions default to +Z and +X independently of each
                // other.
                reference = positionRef.RefDirection != null ? new XbimVector3D(positionRef.RefDirection.X, positionRef.RefDirection.Y, positionRef.RefDirection.Z) : new XbimVector3D(1, 0, 0);
            }
        }
        //получить размещение в 2d  
        internal static void GetPosition2D(IIfcAxis2Placement2D positionRef, ref XbimPoint3D origin, ref XbimVector3D reference)
        {
            // The 2D version puts the location and reference in the Z = 0 plane; a null placement
            // gives the origin and +X.
            if (positionRef == null)
            {
                origin = new XbimPoint3D(0, 0, 0);
                reference = new XbimVector3D(1, 0, 0);
            }
            else
            {
                origin = new XbimPoint3D(positionRef.Location.X, positionRef.Location.Y, 0);
                reference = positionRef.RefDirection != null ? new XbimVector3D(positionRef.RefDirection.X, positionRef.RefDirection.Y, 0) : new XbimVector3D(1, 0, 0);
            }
        }
        //получить матрицу поцизионирования области 
        internal static XbimMatrix3D GetAreaPositionMatrix(IIfcAxis2Placement position)
        {
            // Builds a profile placement matrix whose first two rows take their X and Y from the
            // placement's normalised axes P[0] and P[1]; a null placement gives a
            // default-constructed matrix.
            if (position == null)
                return new XbimMatrix3D();
            // Only M11, M12, M21 and M22 are overwritten below; the remaining entries keep the
            // values from ToMatrix3D.
            XbimMatrix3D areaMatr = (position == null) ? new XbimMatrix3D() : position.ToMatrix3D();
            XbimVector3D xAxis = new XbimVector3D();
            if (position is IIfcAxis2Placement2D)
                xAxis = (position as IIfcAxis2Placement2D).P[0].Normalized();
            if (position is IIfcAxis2Placement3D)
                xAxis = (position as IIfcAxis2Placement3D).P[0].Normalized();
            // P[0] is the placement's X axis, normalised.
            areaMatr.M11 = xAxis.X;
            areaMatr.M12 = xAxis.Y;
            XbimVector3D yAxis = new XbimVector3D();
            if (position is IIfcAxis2Placement2D)
                yAxis = (position as IIfcAxis2Placement2D).P[1].Normalized();
            if (position is IIfcAxis2Placement3D)
                yAxis = (position as IIfcAxis2Placement3D).P[1].Normalized();
            areaMatr.M21 = yAxis.X;
            areaMatr.M22 = yAxis.Y;
            // A 2D placement never shifts the profile out of its plane.
            if (position is IIfcAxis2Placement2D)
            {
                areaMatr.OffsetZ = 0;
            }
            return areaMatr;
        }
        //получить матрицу позиции объекта
        internal static XbimMatrix3D GetEntityPositionMatrix(IIfcLocalPlacement placement)
        {
            // Composes the element's relative placement with each parent placement up to the root,
            // applying local first and parents after. An element at (1,0,0) under a storey at
            // (0,0,3) ends at (1,0,3).
            XbimMatrix3D matr = (placement.RelativePlacement as IIfcAxis2Placement3D).ToMatrix3D();
            // Every level must be a local placement with a 3D axis placement, because each parent
            // is cast without a type check.
            for (IIfcObjectPlacement prevPlacement = placement.PlacementRelTo; prevPlacement != null; prevPlacement = (prevPlacement as IIfcLocalPlacement).PlacementRelTo)
            {
                XbimMatrix3D prevMatr = ((prevPlacement as IIfcLocalPlacement).RelativePlacement as IIfcAxis2Placement3D).ToMatrix3D();
                matr = XbimMatrix3D.Multiply(matr, prevMatr);
            }
            return matr;
        }
        //получить полилинию
        internal static ManagedCurveSegmentPolyLine GetPolyLine(IIfcPolyline polyLineRef)
        {
            List<XbimPoint3D> points = new List<XbimPoint3D>();
            // Fewer than two points cannot form a segment, so null is returned.
            if (polyLineRef.Points.Count < 2)
                return null;
            // 2D points get Z = 0; 3D points keep their Z.
            if (polyLineRef.Dim == 2)
                points.AddRange((from pt in polyLineRef.Points select new XbimPoint3D(pt.X, pt.Y, 0)).ToList<XbimPoint3D>());
            else points.AddRange((from pt in polyLineRef.Points select new XbimPoint3D(pt.X, pt.Y, pt.Z)).ToList<XbimPoint3D>());
            return new ManagedCurveSegmentPolyLine(points);
        }
        //получить окружность
        internal static ManagedCurveSegmentCircle GetCircle(IIfcCircle circleRef)
        {
            // Only the centre and radius are passed to the circle segment; the transformed
            // reference is not.
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(circleRef.Position);
            XbimPoint3D center = new XbimPoint3D(0, 0, 0);
            XbimVector3D reference = new XbimVector3D(1, 0, 0);
            double radius = (double)circleRef.Radius;
            center = areaMatr.Transform(center);
            reference = areaMatr.Transform(reference);
            return new ManagedCurveSegmentCircle(center, radius);
        }
        //получить эллипс
        internal static ManagedCurveSegmentEllipse GetEllipse(IIfcEllipse ellipseRef)
        {
            // The ellipse keeps its full frame: centre, normal and reference from the placement,
            // and the two semi-axes in file order.
            XbimMatrix3D areaMatr = GetAreaPositionMatrix(ellipseRef.Position);
            double a = (double)ellipseRef.SemiAxis1;
            double b = (double)ellipseRef.SemiAxis2;
            XbimPoint3D center = areaMatr.Transform(new XbimPoint3D(0, 0, 0));
            XbimVector3D reference = areaMatr.Transform(new XbimVector3D(1, 0, 0));
            XbimVector3D normal = areaMatr.Transform(new XbimVector3D(0, 0, 1));
            return new ManagedCurveSegmentEllipse(center, normal, reference, a, b);
        }
        //получить индексированную полилинию
        internal static ManagedCurveSegmentArray GetIndexedPolyCurve(IIfcIndexedPolyCurve indexedPolyCurveRef, double angleBtwNormalAndExtrDirect)
        {
            ManagedCurveSegmentArray curves = new ManagedCurveSegmentArray();

            // The matrix starts as identity and rotates about X by the given angle; with 0 it
            // stays identity.
            XbimMatrix3D rotMat = new XbimMatrix3D(1, 0, 0, 0,
                                                   0, 1, 0, 0,
                                                   0, 0, 1, 0,
                                                   0, 0, 0, 1);
            rotMat.RotateAroundXAxis(angleBtwNormalAndExtrDirect);
            List<IIfcSegmentIndexSelect> segments = indexedPolyCurveRef.Segments.ToList<IIfcSegmentIndexSelect>();
            // No segment list means one polyline through all points in order.
            if (segments.Count == 0)
            {
                List<XbimPoint3D> pointsArr = GetPointsIndexedCurveSegment(indexedPolyCurveRef.Points, null, rotMat);
                curves.Add(new ManagedCurveSegmentPolyLine(pointsArr));
                return curves;
            }
            foreach (IIfcSegmentIndexSelect segm in segments)
            {
                // A line index becomes a polyline through its indexed points.
                if (segm is IfcLineIndex)
                {
                    List<XbimPoint3D> pointsArr = GetPointsIndexedCurveSegment(indexedPolyCurveRef.Points, segm, rotMat);
                    curves.Add(new ManagedCurveSegmentPolyLine(pointsArr));
                }
                // An arc index names three points: start, a point on the arc, and end.
                if (segm is IfcArcIndex)
                {
                    List<XbimPoint3D> pointsArr = GetPointsIndexedCurveSegment(indexedPolyCurveRef.Points, segm, rotMat);
                    XbimVector3D vector12 = pointsArr[2] - pointsArr[0];
                    XbimVector3D vector13 = pointsArr[1] - pointsArr[0];
                    // The sign of the cross product of (end − start) and (mid − start) selects the
                    // radius sign. For start (1,0), mid (0.707,0.707) and end (0,1) it is −0.414,
                    // so the radius is +1.
                    double hand = vector12.X * vector13.Y - vector13.X * vector12.Y;
                    XbimPoint3D circleCenter;
                    double radius;
                    GetCircleThreePoints(pointsArr, out circleCenter, out radius);
                    XbimVector3D startArcVec = (pointsArr[0] - circleCenter).Normalized();
                    XbimVector3D endArcVec = (pointsArr[2] - circleCenter).Normalized();
                    // In that example the start direction is (1,0) and the end direction (0,1),
                    // giving normal +Z and endAngle π/2; this test gives 1, so the flag is false.
                    double arcAngle = vector12.X * startArcVec.Negated().Y - startArcVec.Negated().X * vector12.Y;
                    ManagedCurveSegmentArc arc = new ManagedCurveSegmentArc(hand < 0 ? radius : -radius, (arcAngle < 0) ? true : false)
                    {
                        centerPoint = circleCenter,
                        reference = startArcVec,
                        normal = startArcVec.CrossProduct(endArcVec).Normalized(),
                        endAngle = startArcVec.Angle(endArcVec),
                        endPoint = pointsArr[2],
                        startPoint = pointsArr[0]
                    };
                    curves.Add(arc);
                }
            }
            return curves;
        }
        //получить вектор направления
        internal static XbimVector3D GetDirection(IIfcDirection directionRef)
        {
            // A null direction becomes the zero vector.
            XbimVector3D direction;
            if (directionRef != null)
                direction = new XbimVector3D(directionRef.X, directionRef.Y, directionRef.Z);
            else direction = new XbimVector3D(0, 0, 0);
            return direction;
        }
        //получить центр и радиус по трем точкам
        internal static void GetCircleThreePoints(List<XbimPoint3D> points, out XbimPoint3D center, out double radius)
        {
            // Finds the circle through three points: the centre lies on the perpendicular bisector
            // of the chord from the first to the third point. For (1,0), (0.707,0.707) and (0,1),
            // the chord midpoint is (0.5,0.5).
            XbimVector3D vector13 = (points[2] - points[0]);
            XbimVector3D halfVector13 = vector13 * 0.5;
            XbimVector3D vector01 = points[1] - points[0];
            XbimVector3D vector21 = points[2] - points[1];
            double a = (vector21.Length / 2);
            double d1 = vector13.Angle(vector01);
            double d2 = ((Math.PI / 2) - vector01.Angle(vector21));
            // The distance from the chord midpoint to the centre follows from the law of sines. In
            // the example, d1 = 22.5°, d2 = 45° and a = 0.383, so x = 0.707.
            double x = (a * Math.Sin(d2)) / Math.Sin(d1);
            XbimPoint3D orig = points[0] + halfVector13;
            XbimVector3D n3 = vector13.CrossProduct(vector01);
            // A double cross product gives the in-plane direction perpendicular to the chord, on
            // the side of the middle point. In the example it is (−0.707,−0.707), so the centre is
            // (0,0) and the radius 1.
            XbimVector3D n2 = vector13.CrossProduct(n3).Normalized();
            center = orig + x * n2;
            XbimVector3D pointHelper = center - points[0];
            radius = pointHelper.Length;
        }
        //получить точки кривой индексированной полилинии
        internal static List<XbimPoint3D> GetPointsIndexedCurveSegment(IIfcCartesianPointList pointsList, IIfcSegmentIndexSelect segment, XbimMatrix3D matr)
        {
            // Reads points from a 2D or 3D list by type, transforming each by matr; 2D points get
            // Z = 0.
            bool is3d = false;
            if (pointsList is IIfcCartesianPointList3D)
                is3d = true;
            List<XbimPoint3D> pointsArr = new List<XbimPoint3D>();
            // A segment's value is its list of point indices; a null segment means all points in
            // order.
            List<IfcPositiveInteger> pointsIndex = segment != null ? (List<IfcPositiveInteger>)((IExpressValueType)segment).Value : null;
            if (is3d)
            {
                List<IItemSet<IfcLengthMeasure>> listPoints = (pointsList as IIfcCartesianPointList3D).CoordList.ToList<IItemSet<IfcLengthMeasure>>();
                if (segment == null)
                {
                    foreach (IItemSet<IfcLengthMeasure> pt in listPoints)
                    {
                        pointsArr.Add(matr.Transform(new XbimPoint3D(pt[0], pt[1], pt[2])));
                    }
                }
                else
                {
                    foreach (IfcPositiveInteger index in pointsIndex)
                    {
                        // IFC indices are 1-based, so index 1 reads the first stored point.
                        pointsArr.Add(matr.Transform(new XbimPoint3D(listPoints[(int)index - 1][0], listPoints[(int)index - 1][1], listPoints[(int)index - 1][2])));
                    }
                }
            }
            else
            {
                List<IItemSet<IfcLengthMeasure>> listPoints = (pointsList as IIfcCartesianPointList2D).CoordList.ToList<IItemSet<IfcLengthMeasure>>();
                if (segment == null)
                {
                    foreach (IItemSet<IfcLengthMeasure> pt in listPoints)
                    {
                        pointsArr.Add(matr.Transform(new XbimPoint3D(pt[0], pt[1], 0)));
                    }
                }
                else
                {
                    foreach (IfcPositiveInteger index in pointsIndex)
                    {
                        pointsArr.Add(matr.Transform(new XbimPoint3D(listPoints[(int)index - 1][0], listPoints[(int)index - 1][1], 0)));
                    }
                }
            }
            return pointsArr;
        }
        //получить кривую обрезанного контура
        internal static ManagedCurveSegmentBase GetTrimmedCurve(IIfcTrimmedCurve arceRef, XbimPoint3D currentPoint, double angleBtwNormalAndExtrDirect)
        {
            // A trimmed circle becomes an arc and a trimmed line a two-point polyline; trimmed
            // curves of other basis types give null.
            if (arceRef.BasisCurve is IIfcCircle)
            {
                IIfcCircle circleRef = arceRef.BasisCurve as IIfcCircle;
                double radius = (double)circleRef.Radius;
                XbimMatrix3D areaMatr = GetAreaPositionMatrix(circleRef.Position);
                // The radius sign below comes from the sense agreement: true gives +r and false
                // gives −r.
                bool trimmedSense = (bool)arceRef.SenseAgreement;
                XbimPoint3D arcCenter = areaMatr.Transform(new XbimPoint3D(0, 0, 0));
                XbimVector3D refDir = areaMatr.Transform(new XbimVector3D(1, 0, 0));
                XbimVector3D yAxis = areaMatr.Transform(new XbimVector3D(0, 1, 0));
                XbimVector3D zAxis = areaMatr.Transform(new XbimVector3D(0, 0, 1));
                IIfcTrimmingSelect trim1 = arceRef.Trim1.FirstOrDefault<IIfcTrimmingSelect>();
                IIfcTrimmingSelect trim2 = arceRef.Trim2.FirstOrDefault<IIfcTrimmingSelect>();
                XbimPoint3D startPoint = new XbimPoint3D(0, 0, 0);
                GetTrimPoint(trim1, areaMatr, (double)circleRef.Radius, ref startPoint);
                XbimPoint3D endPoint = new XbimPoint3D(0, 0, 0);
                GetTrimPoint(trim2, areaMatr, (double)circleRef.Radius, ref endPoint);
                // When a previous segment ended somewhere other than the origin and the start trim
                // is farther from it than the end trim, the arc is reoriented: it starts at that
                // point, ends at the old start, and the sense flips. With the previous end at
                // (10,0), start (0,10) and end (10,0), it becomes (10,0)→(0,10).
                if (!currentPoint.Equals(XbimPoint3D.Zero))
                {
                    if (PointsDistance(currentPoint, startPoint) > PointsDistance(currentPoint, endPoint))
                    {
                        endPoint = startPoint;
                        startPoint = currentPoint;
                        trimmedSense = !trimmedSense;
                    }
                }
                XbimVector3D chord = endPoint - startPoint;
                XbimVector3D toCenter = arcCenter - startPoint;
                // The sign of the cross product of the chord with the vector to the centre tells
                // which side of the chord the centre lies on, and sets the flag.
                double hand = chord.X * toCenter.Y - toCenter.X * chord.Y;
                ManagedCurveSegmentArc arc = new ManagedCurveSegmentArc(trimmedSense ? radius : -radius, (hand < 0) ? true : false)
                {
                    startPoint = startPoint,
                    endPoint = endPoint,
                    reference = refDir,
                    centerPoint = arcCenter
                };
                XbimVector3D start = (startPoint - arcCenter).Normalized();
                XbimVector3D end = (endPoint - arcCenter).Normalized();
                // endAngle is the unsigned angle between the start and end radius vectors; the
                // normal is the circle frame's Z axis.
                arc.endAngle = start.Angle(end);
                arc.normal = zAxis;
                return arc;
            }
            else if (arceRef.BasisCurve is IIfcLine)
            {
                // Trims given as points give a polyline between them.
                IIfcLine lineRef = arceRef.BasisCurve as IIfcLine;
                IIfcCartesianPoint startPointRef = arceRef.Trim1.FirstOrDefault<IIfcTrimmingSelect>() as IIfcCartesianPoint;
                IIfcCartesianPoint endPointRef = arceRef.Trim2.FirstOrDefault<IIfcTrimmingSelect>() as IIfcCartesianPoint;
                List<XbimPoint3D> pointsArr = new List<XbimPoint3D>();
                // With a point trim first, the second trim is read as a point too.
                if (startPointRef != null)
                {
                    pointsArr.Add(new XbimPoint3D(startPointRef.X, startPointRef.Y, startPointRef.Z));
                    pointsArr.Add(new XbimPoint3D(endPointRef.X, endPointRef.Y, endPointRef.Z));
                    return new ManagedCurveSegmentPolyLine(pointsArr);
                }
                else
                {
                    // A line without an orientation uses +X.
                    XbimVector3D orientation = lineRef.Dir.Orientation != null ? new XbimVector3D(lineRef.Dir.Orientation.X, lineRef.Dir.Orientation.Y, lineRef.Dir.Orientation.Z) : new XbimVector3D(1, 0, 0);
                    if (arceRef.Trim1.FirstOrDefault<IIfcTrimmingSelect>() is IfcParameterValue && arceRef.Trim2.FirstOrDefault<IIfcTrimmingSelect>() is IfcParameterValue)
                    {
                        IfcParameterValue param1 = (IfcParameterValue)arceRef.Trim1.FirstOrDefault<IIfcTrimmingSelect>();
                        IfcParameterValue param2 = (IfcParameterValue)arceRef.Trim2.FirstOrDefault<IIfcTrimmingSelect>();
                        XbimPoint3D origPoint = new XbimPoint3D(lineRef.Pnt.X, lineRef.Pnt.Y, lineRef.Pnt.Z);
                        origPoint = origPoint + orientation * (double)param1;
                        pointsArr.Add(origPoint);
                        pointsArr.Add(pointsArr[0] + orientation * (double)param2);
                        return new ManagedCurveSegmentPolyLine(pointsArr);
                    }
                    // Without usable trims, the segment runs from the line point along its
                    // direction for the vector's magnitude.
                    pointsArr.Add(new XbimPoint3D(lineRef.Pnt.X, lineRef.Pnt.Y, lineRef.Pnt.Z));
                    pointsArr.Add(pointsArr[0] + orientation * (double)lineRef.Dir.Magnitude);
                    return new ManagedCurveSegmentPolyLine(pointsArr);
                }
            }
            // Trimmed curves over other basis curves are not converted.
            return null;
        }
        //получить точку обрезки
        internal static void GetTrimPoint(IIfcTrimmingSelect trimRef, XbimMatrix3D areaMatr, double radius, ref XbimPoint3D trimPoint)
        {
            // Computes a trim point on the circle and writes it into trimPoint; a trim that is
            // neither a parameter nor a point leaves the value passed in.
            if (trimRef is IfcParameterValue)
            {
                double angle = model.ModelFactors.AngleToRadiansConversionFactor;
                IfcParameterValue trim = (IfcParameterValue)trimRef;
                // The parameter is an angle in model units converted to radians: radius 5 at 90 in
                // a degree model gives (0,5) before the profile frame is applied.
                trimPoint = new XbimPoint3D((radius * Math.Cos((double)trim * angle)), (radius * Math.Sin((double)trim * angle)), 0);
                trimPoint = areaMatr.Transform(trimPoint);
            }
            // Point trims take the raw X and Y with Z = 0 and are not transformed by the profile
            // frame.
            IIfcCartesianPoint point = trimRef as IIfcCartesianPoint;
            if (point != null)
                trimPoint = new XbimPoint3D(point.X, point.Y, 0);
        }
        //обработка представлений объекта заполнения 
        internal static void GetFillingReps(IIfcElement entity, ManagedParametricSolid paramSolid)
        {
            // Prepares a filling element, such as one that fills an opening: only its first
            // FillsVoids relation is used, and the opening element there must be present.
            IIfcRelFillsElement fillRel = entity.FillsVoids.FirstOrDefault<IIfcRelFillsElement>();
            if (fillRel != null)
            {
                IIfcOpeningElement openElement = fillRel.RelatingOpeningElement;
                // The opening geometry is expressed in the filling's own frame, because the
                // filling is passed as the host, and stored as subtraction sub-entities.
                paramSolid._openSubEnts = CommonImporters.GetOpeningElement(openElement, entity);
                // The element that the opening voids, the host, is reached through the opening.
                IIfcElement fillEnt = openElement.VoidsElements.RelatingBuildingElement;
                if (fillEnt != null)
                {
                    XbimPoint3D oPos, oPosTo;
                    XbimVector3D oRef, oRefTo;
                    XbimVector3D oNorm, oNormTo;
                    CommonImporters.GetEntPlacement(entity, out oPos, out oRef, out oNorm);
                    CommonImporters.GetEntPlacement(fillEnt, out oPosTo, out oRefTo, out oNormTo);
                    ManagedEntityParams entParams = new ManagedEntityParams();
                    entParams.GetEntProperties(fillEnt, true);
                    // When the host has no AEC_PART_THICKNESS property, its body is built
                    // temporarily and its wall or plate surface profile is computed, which updates
                    // the host position and axes through the ref arguments.
                    if (entParams.propertySets.GetPropertyByName("AEC_PART_THICKNESS") == null)
                    {
                        ManagedParametricSolid wallToPlateSolid = new ManagedParametricSolid();
                        wallToPlateSolid.AddSubEnts(CommonImporters.GetRepresentations(fillEnt.Representation));
                        entParams.GetEntPlacement(fillEnt);
                        string tPart = IfcManagedImporter.GetParSolidType(fillEnt);
                        if (tPart == "aecWall") wallToPlateSolid.GetWallSurfProfile(false, ref oPosTo, ref oRefTo, ref oNormTo);
                        else if (tPart == "aecPlate") wallToPlateSolid.GetPlateSurfProfile(false, ref oPosTo, ref oRefTo, ref oNormTo);
                    }
                    // When the filling's Z axis is opposite to or not parallel with the host's
                    // reference direction (tolerance 0.1), all sub-entities are rotated about Z by
                    // the angle between them.
                    if (oNorm.IsOpposite(oRefTo, 0.1) || (!oNorm.IsParallel(oRefTo, 0.1)))
                    {
                        XbimMatrix3D mtrRot = XbimMatrix3D.Identity;
                        mtrRot.RotateAroundZAxis(oNorm.Angle(oRefTo));
                        paramSolid.TransformAllSubEnts(mtrRot, true);
                    }
                }
            }
        }
        //получить матрицу по компонентам размещения
        internal static XbimMatrix3D GetMatrixByPlacementComponents(XbimPoint3D origin, XbimVector3D reference, XbimVector3D normal)
        {
            // Builds a row-major placement matrix: X is the reference, Y is normal × reference, Z
            // is the normal, and the translation is the origin. The reference is not
            // re-orthogonalised, so a tilted reference gives a skewed frame.
            XbimVector3D refDir = reference.Normalized();
            XbimVector3D normDir = normal.Normalized();
            // Reference (1,0,0) with normal (0,0,1) gives Y = (0,1,0).
            XbimVector3D addDir = normDir.CrossProduct(refDir).Normalized();
            return new XbimMatrix3D(refDir.X, refDir.Y, refDir.Z, 0,
                                    addDir.X, addDir.Y, addDir.Z, 0,
                                    normDir.X, normDir.Y, normDir.Z, 0,
                                    origin.X, origin.Y, origin.Z, 1);
        }
        //обработка параметров вспомогательного материала комнаты
        internal static void ReadMsRoomSupportData(ManagedParametricSolid paramSolid, ManagedPropertySet supportSet, IIfcSpace pRoom)
        {
            // Reads room support data from property names of the form "Base_Param". Text boxes are
            // created for four bases, and three fixed curves collect their parameters. Names
            // without exactly one underscore are ignored.
            List<ParametricTextBox> arrTexts = new List<ParametricTextBox>();
            Dictionary<string, ParametricCurve> curvDict = new Dictionary<string, ParametricCurve>
            {
                { "RoomNumCircle", new ParametricCurve() },
                { "RoomRectCtg", new ParametricCurve() },
                { "underline", new ParametricCurve() }
            };
            foreach (ManagedProperty mProp in supportSet)
            {
                string propName;
                // "Room_Num_X" splits into three parts and is skipped.
                string[] arrPropName = mProp.name.Split('_');
                if (arrPropName.Length == 2)
                {
                    propName = arrPropName[0];
                    string propParam = arrPropName[1];
                    if (propName == "RoomArea" || propName == "RoomNum" || propName == "RoomNaim" || propName == "RoomCtg")
                    {
                        // A Position list property creates the text box for that base, e.g.
                        // "RoomNum_Position" creates a box named RoomNum. A second Position for
                        // the same base creates a second box.
                        if (propParam == "Position" && mProp is ManagedPropertyList)
                        {
                            XbimPoint3D pt;
                            XbimVector3D rDir, nDir;
                            (mProp as ManagedPropertyList).GetPosition(out pt, out rDir, out nDir);
                            arrTexts.Add(new ParametricTextBox(pt, nDir, rDir, new XbimColour("Colour", 0.5, 0.5, 0.5), propName));
                        }
                        else
                        {
                            // Other parameters attach to the first box already created with that
                            // name, so a parameter appearing before its Position property in the
                            // set is dropped.
                            ParametricTextBox curText = arrTexts.Find(tBox => tBox.Name == propName);
                            if (curText != null) curText.Params.AddProperty(propParam, mProp.description, mProp.nominalValue);
                        }
                    }

                    if (propName == "RoomNumCircle" || propName == "RoomRectCtg" || propName == "underline")
                    {
                        ParametricCurve value;
                        if (curvDict.TryGetValue(propName, out value))
                        {
                            // The first property for a curve seeds its segment kind: an arc for
                            // RoomNumCircle, a rectangle for RoomRectCtg and a base segment for
                            // underline.
                            if (value.Curves.Count() == 0)
                            {
                                if (propName == "RoomNumCircle")
                                    value.Curves.Add(new ManagedCurveSegmentArc());
                                else if (propName == "RoomRectCtg")
                                    value.Curves.Add(new ManagedCurveSegmentRectangle());
                                else if (propName == "underline")
                                    value.Curves.Add(new ManagedCurveSegmentBase());
                                value.Name = propName;
                            }
                            if (propParam == "Position" && mProp is ManagedPropertyList)
                            {
                                XbimPoint3D pt;
                                XbimVector3D rDir, nDir;
                                (mProp as ManagedPropertyList).GetPosition(out pt, out rDir, out nDir);
                                value.SetPosition(pt, rDir, nDir);
                            }
                            else value.Params.AddProperty(propParam, mProp.description, mProp.nominalValue);
                        }
                    }
                }
            }
            // Text boxes are added first; a curve is added only if some property seeded it.
            foreach (ParametricTextBox element in arrTexts) paramSolid.AddSubEnt(element);
            foreach (ParametricCurve curve in curvDict.Values)
                if (curve.Curves.Count() > 0) paramSolid.AddSubEnt(curve);
        }
        //обработка параметров вспомогательного материала 
        internal static void ReadMsSupportData(ManagedParametricSolid paramSolid, List<ManagedPropertySet> arrSubEnts, IIfcProduct pEnt)
        {
            // Creates support sub-entities from complex property sets named "MS_SUBENT", with the
            // kind taken from the usage name; usage names other than TEXTBOX, TEXT and VAR are
            // skipped.
            foreach (ManagedPropertySet propSet in arrSubEnts)
            {
                ManagedComplexPropertySet complexSet = propSet as ManagedComplexPropertySet;
                // Simple property sets and other names are ignored.
                if (complexSet != null && propSet.name == "MS_SUBENT")
                {
                    string aecType = complexSet.m_strUsageName;
                    ParametricSubEnt newSubEnt = null;
                    if (aecType == "TEXTBOX") newSubEnt = new ParametricTextBox();
                    else if (aecType == "TEXT") newSubEnt = new ParametricText();
                    else if (aecType == "VAR") newSubEnt = new ParametricVariable();
                    if (newSubEnt != null)
                    {
                        newSubEnt.SetColor(new XbimColour("Colour", 0.5, 0.5, 0.5));
                        foreach (ManagedProperty mProp in complexSet)
                        {
                            string propName = mProp.name;
                            // A Position list property sets the placement; every other property
                            // becomes a parameter under its own name.
                            if (propName == "Position" && mProp is ManagedPropertyList)
                            {
                                XbimPoint3D pt;
                                XbimVector3D rDir, nDir;
                                (mProp as ManagedPropertyList).GetPosition(out pt, out rDir, out nDir);
                                newSubEnt.SetPosition(pt, rDir, nDir);
                            }
                            else newSubEnt.Params.AddProperty(propName, mProp.description, mProp.nominalValue);
                        }
                        paramSolid.AddSubEnt(newSubEnt);
                    }
                }
            }
        }
        //получить матрицу из профиля производных
        internal static XbimMatrix3D GetDerivedProfileMatr(IIfcDerivedProfileDef profileDef)
        {
            // Builds a matrix from a 2D transformation operator: rows are axis 1, axis 2 and Z,
            // with the local origin as translation. Missing parts default to identity, and the
            // axes are not normalised.
            IIfcCartesianTransformationOperator2D transOp = profileDef.Operator;
            XbimPoint3D lPos = new XbimPoint3D(0, 0, 0);
            XbimVector3D ax1 = new XbimVector3D(1, 0, 0);
            XbimVector3D ax2 = new XbimVector3D(0, 1, 0);
            if (transOp.LocalOrigin != null)
            {
                lPos = new XbimPoint3D(transOp.LocalOrigin.X, transOp.LocalOrigin.Y, transOp.LocalOrigin.Dim == 3 ? transOp.LocalOrigin.Z : 0);
            }
            if (transOp.Axis1 != null)
            {
                ax1 = new XbimVector3D(transOp.Axis1.X, transOp.Axis1.Y, transOp.Axis1.Dim == 3 ? transOp.Axis1.Z : 0);
            }
            if (transOp.Axis2 != null)
            {
                ax2 = new XbimVector3D(transOp.Axis2.X, transOp.Axis2.Y, transOp.Axis2.Dim == 3 ? transOp.Axis2.Z : 0);
            }
            // Axis 1 gives the first row and axis 2 the second, so a derived profile's X and Y
            // follow the operator's axes.
            return new XbimMatrix3D(ax1.X, ax1.Y, ax1.Z, 0,
                                    ax2.X, ax2.Y, ax2.Z, 0,
                                    0, 0, 1, 0,
                                    lPos.X, lPos.Y, lPos.Z, 1);
        }
        //конвертация строки 
        internal static string CheckAndGetString(string strInput)
        {
            // Null or empty input is returned unchanged.
            string strReturn = strInput;
            if (!string.IsNullOrEmpty(strReturn))
            {
                List<char> chArray = strInput.ToList();
                // Find returns '\0' when no character has code 208 or 209, so the comparison with
                // 0 means none was found and the string is returned as is.
                if (chArray.Find(ch => (short)ch == 208||(short)ch == 209) == 0) return strReturn;
                List<byte> arrStringBytes = new List<byte>();
                // Otherwise each character is cut to its low byte and the byte sequence is decoded
                // as UTF-8; characters above 255 lose their high byte.
                chArray.ForEach(ch => arrStringBytes.Add((byte)ch));
                strReturn = System.Text.Encoding.UTF8.GetString(arrStringBytes.ToArray());
            }
            return strReturn;
        }
        #endregion
    }
}
