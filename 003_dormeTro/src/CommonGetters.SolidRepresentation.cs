/*
 * Turns a parametric solid, a tree of plain sub-entities, groups and arrays, into IFC
 * representation items, and applies subtraction through boolean DIFFERENCE results.
 * GetParametricSolidRepresentationItems walks each level in order and appends to one item list.
 * Groups move their children into the group frame and recurse; arrays expand into placed clones
 * and recurse, or use mapped representations when no subtraction depends on their copies. A
 * subtracting entity is cut from the items already gathered at its level, so only earlier siblings
 * are affected. currentIters holds the index path to the level being processed, pushed before and
 * popped after each descent.
 */
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Common.Geometry;
using Xbim.Ifc4.GeometryResource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dormeTro
{
    public partial class CommonGetters
    {
        /// <summary>
        /// Collects every existing representation with the same identifier, type and items; if
        /// there is none, the list holds one newly built representation instead. IFC2x3 models skip
        /// the search.
        /// </summary>
        internal static List<IIfcShapeRepresentation> GetIfcShapeRepresentationList(IfcStore model, IIfcRepresentationItem[] items, IfcLabel identifier, IfcLabel type)
        {
            if (model.SchemaVersion == XbimSchemaVersion.Ifc2X3)
            {
                return new List<IIfcShapeRepresentation>() { NewIfcShapeRepresentation2x3(model, items, identifier, type) };
            }

            var shapes = GetEntitiesOfType<IIfcShapeRepresentation>(model, shape =>
            {
                if (shape.RepresentationIdentifier.Equals(identifier))
                {
                    if (shape.RepresentationType.Equals(type))
                    {
                        // Items must match in count and order, so the same items listed in a
                        // different order give a separate representation.
                        return shape.Items.SequenceEqual(items);
                    }
                }

                return false;
            });

            if (shapes.Count == 0)
            {
                shapes.Add(NewIfcShapeRepresentation(model, items, identifier, type));
            }

            return shapes;
        }
        /// <summary>
        /// Single-result form of GetIfcShapeRepresentationList, with the same matching and the same
        /// IFC2x3 shortcut; a new representation is built only when no match comes back.
        /// </summary>
        internal static IIfcShapeRepresentation GetIfcShapeRepresentation(IfcStore model, IIfcRepresentationItem[] items, IfcLabel identifier, IfcLabel type)
        {
            if (model.SchemaVersion == XbimSchemaVersion.Ifc2X3)
            {
                return NewIfcShapeRepresentation2x3(model, items, identifier, type);
            }
            else
            {
                var shape = GetEntity<IIfcShapeRepresentation>(model, shape =>
                {
                    if (shape.RepresentationIdentifier.Equals(identifier))
                    {
                        if (shape.RepresentationType.Equals(type))
                        {
                            return shape.Items.SequenceEqual(items);
                        }
                    }

                    return false;
                });

                if (shape == null)
                {
                    return NewIfcShapeRepresentation(model, items, identifier, type);
                }

                return shape;
            }
        }

        /// <summary>
        /// Treats the last item in items as the cutting solid and rebuilds the list from the items
        /// before it. Boolean operands become DIFFERENCE results, mapped items get the cut inside
        /// their mapped representation, and anything else is kept unchanged. Returns false and
        /// leaves items as they were when the last item is not a boolean operand or nothing
        /// precedes it.
        /// </summary>
        internal static bool ProcessParametricBoolean(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            // The copy is consumed while items is refilled, so the caller's list is only replaced
            // once the checks below pass.
            var _items = new List<IIfcRepresentationItem>(items);

            var secondOperand = _items.Last() as IIfcBooleanOperand;

            if (secondOperand == null)
            {
                return false;
            }

            if (_items.Any())
            {
                _items.RemoveAt(_items.Count - 1);
            }
            else
            {
                return false;
            }

            if (!_items.Any())
            {
                return false;
            }

            // Items are taken from the end, so the rebuilt list is reversed: with [A, B, S] and S
            // cutting, the result is [B−S, A−S].
            items.Clear();
            while (_items.Any())
            {
                var cur = _items.Last();
                IIfcColourRgb colour = null;
                IIfcSurfaceStyle surfaceStyle = null;

                // Only the first style of the first styled item is read, and the colour only when
                // that surface style starts with shading. The colour serves only as the condition
                // for restyling the result below.
                if (cur.StyledByItem.Any())
                {
                    var styledItem = cur.StyledByItem.First();

                    if (styledItem.Styles.Any())
                    {
                        surfaceStyle = styledItem.Styles.First() as IIfcSurfaceStyle;

                        if(surfaceStyle != null && surfaceStyle.Styles.Any())
                        {
                            var colourItem = surfaceStyle.Styles.First() as IIfcSurfaceStyleShading;

                            if(colourItem != null)
                            {
                                colour = colourItem.SurfaceColour;
                            }
                        }
                    }
                }

                var firstOperand = cur as IIfcBooleanOperand;

                if (_items.Any())
                {
                    _items.RemoveAt(_items.Count - 1);
                }
                else
                {
                    return false;
                }

                // Items that cannot be boolean operands are not cut, except mapped items, whose
                // source geometry receives the cut.
                if (firstOperand == null)
                {
                    if(cur is IIfcMappedItem)
                    {
                        items.Add(ProcessMappedItemWithBoolean(model, cur as IIfcMappedItem, secondOperand));
                    }
                    else
                    {
                        items.Add(cur);
                    }
                }
                else
                {
                    var result = GetIfcBooleanResult(model, firstOperand, secondOperand, IfcBooleanOperator.DIFFERENCE);

                    // The new boolean result gets the operand's surface style, so the cut solid
                    // keeps its appearance.
                    if (surfaceStyle != null && colour != null)
                    {
                        CreateIfcStyledItem(model, result, surfaceStyle);
                    }

                    items.Add(result);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a replacement mapped item whose source geometry has secondOperand subtracted.
        /// Nested mapped items are processed recursively, boolean operands become DIFFERENCE
        /// results, and other source items are left out. The new items form a Body/SolidModel
        /// representation, mapped at an identity placement and positioned by the original mapping
        /// target's axes and origin with scale 1. A null operand yields null.
        /// </summary>
        internal static IIfcRepresentationItem ProcessMappedItemWithBoolean(IfcStore model, IIfcMappedItem mappedItem, IIfcBooleanOperand secondOperand)
        {
            if(secondOperand == null)
            {
                return null;
            }

            var newItems = new List<IIfcRepresentationItem>();

            foreach (var rep in mappedItem.MappingSource.MappedRepresentation.Items)
            {
                var repAsBooleanOperand = rep as IIfcBooleanOperand;

                if (rep is IfcMappedItem)
                {
                    newItems.Add(ProcessMappedItemWithBoolean(model, rep as IIfcMappedItem, secondOperand));
                }
                else if (repAsBooleanOperand != null)
                {
                    var result = GetIfcBooleanResult(model, repAsBooleanOperand, secondOperand, IfcBooleanOperator.DIFFERENCE);

                    newItems.Add(result);
                }
            }

            var changedShape = GetIfcShapeRepresentation(model, newItems.ToArray(), Body, SolidModel);

            var transFormOperator = mappedItem.MappingTarget as IIfcCartesianTransformationOperator3D;

            var transformationOperator = GetIfcCartesianTransformationOperator3D(
                model,
                transFormOperator.Axis1,
                transFormOperator.Axis2,
                transFormOperator.Axis3,
                transFormOperator.LocalOrigin,
                1);

            // Origin with Z up and X along X is an identity placement, which leaves all
            // positioning to the transformation operator.
            var position = GetIfcAxis2Placement3D(model, new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0));

            var repMap = GetIfcRepresentationMap(model, position, changedShape);

            return GetIfcMappedItem(model, repMap, transformationOperator);
        }

        /// <summary>
        /// Subtracts every usable operand in secondOperandItems from each item in turn, chaining
        /// the results. For example, items [A, C], with C a curve, and operands [S1, S2] become
        /// [(A−S1)−S2, C]. Operands that are curves or mapped items are skipped, and item order is
        /// kept. Returns false without changing items if either list is empty.
        /// </summary>
        internal static bool ProcessMultipleParametricBoolean(IfcStore model, List<IIfcRepresentationItem> items, List<IIfcRepresentationItem> secondOperandItems)
        {
            if (items.Count == 0 || secondOperandItems.Count == 0)
            {
                return false;
            }

            var _items = new List<IIfcRepresentationItem>(items);
            items.Clear();

            foreach (var firstOperand in _items)
            {
                if (firstOperand is IIfcCurve)
                {
                    items.Add(firstOperand);
                    continue;
                }

                var returnOperand = firstOperand;

                foreach (var secondOperand in secondOperandItems)
                {
                    if (secondOperand is IIfcCurve || secondOperand is IIfcMappedItem)
                    {
                        continue;
                    }

                    // For a mapped first item, each pass cuts the source items of the previous
                    // pass's mapped item, so the cuts accumulate inside the mapping.
                    bool isFirstOperandMappedItem = firstOperand is IIfcMappedItem;

                    if (isFirstOperandMappedItem)
                    {
                        returnOperand = ProcessMappedItemWithBoolean(model, returnOperand as IIfcMappedItem, secondOperand as IIfcBooleanOperand);
                    }
                    else
                    {
                        returnOperand = GetIfcBooleanResult(model, returnOperand as IIfcBooleanOperand, secondOperand as IIfcBooleanOperand, IfcBooleanOperator.DIFFERENCE);
                    }
                }

                if (returnOperand != null)
                {
                    items.Add(returnOperand);
                }
            }

            return true;
        }

        /// <summary>
        /// Appends the representation items of every sub-entity of parametricSolid to items, in
        /// order. representationType starts as SweptSolid and becomes SolidModel once any plain
        /// sub-entity is processed; groups and arrays do not change it. currentIters is created on
        /// the outermost call and shared down the recursion.
        /// </summary>
        internal static void GetParametricSolidRepresentationItems(IfcStore model, ManagedParametricSolid parametricSolid, List<IIfcRepresentationItem> items, out string representationType, List<int> currentIters = null)
        {
            if (currentIters == null)
            {
                currentIters = new List<int>();
            }

            representationType = SweptSolid;

            for (int subIndex = 0; subIndex < parametricSolid.Count; subIndex++)
            {
                var subEnt = parametricSolid.getSubEnt(subIndex);

                // A group builds its own item list first. This lets a reflection wrap the whole
                // group into one mapped item, and lets a subtracting group cut only what this
                // level has gathered so far.
                if (subEnt is ParametricGroup)
                {
                    var group = subEnt as ParametricGroup;
                    var groupItems = new List<IIfcRepresentationItem>();

                    currentIters.Add(subIndex);

                    GetGroupRepresentationItems(model, group, groupItems, currentIters, out var groupRepresentationType);

                    if (group.isReflection)
                    {
                        var reflectedGroup = GetReflectedGroup(model, group, groupItems, groupRepresentationType);

                        groupItems.Clear();
                        groupItems.Add(reflectedGroup);
                    }

                    if (group.IsSubtraction)
                    {
                        ProcessMultipleParametricBoolean(model, items, groupItems);
                    }
                    else
                    {
                        items.AddRange(groupItems);
                    }

                    currentIters.RemoveAt(currentIters.Count - 1);
                }
                else if (subEnt is ParametricArray)
                {
                    var array = subEnt as ParametricArray;
                    var arrayItems = new List<IIfcRepresentationItem>();

                    currentIters.Add(subIndex);

                    // The array is expanded into individual placed copies only when a subtraction
                    // involves it; otherwise its items come from GetMappedRepresentationsItems and
                    // are appended uncut.
                    if (ArrayNeedAllItems(parametricSolid, currentIters))
                    {
                        GetArrayRepresentationItems(model, array, arrayItems, currentIters);

                        if (array.IsSubtraction)
                        {
                            ProcessMultipleParametricBoolean(model, items, arrayItems);
                        }
                        else
                        {
                            items.AddRange(arrayItems);
                        }
                    }
                    else
                    {
                        GetMappedRepresentationsItems(model, array, arrayItems, currentIters);

                        items.AddRange(arrayItems);
                    }
                    
                    currentIters.RemoveAt(currentIters.Count - 1);
                }
                else
                {
                    ProcessParametricSubEnt(model, subEnt, items, false);

                    if (representationType != SolidModel)
                    {
                        representationType = SolidModel;
                    }

                    // ProcessParametricBoolean uses the last entry of items as the cutting solid.
                    // When nothing precedes that entry, it returns false and the entry stays as
                    // ordinary geometry.
                    if (subEnt.IsSubtraction && ProcessParametricBoolean(model, subEnt, items))
                    {
                        representationType = SolidModel;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether an array's copies must be built one by one. It is true when the array
        /// subtracts, when it contains a subtracting nested array, or when a subtracting sub-entity
        /// sits at or after the array's position at its own level or at any enclosing level. With
        /// path [2, 0], the array's container is checked from index 0 on, then the top-level solid
        /// from index 2 on.
        /// </summary>
        internal static bool ArrayNeedAllItems(ManagedParametricSolid parametricSolid, List<int> allIters)
        {
            var array = parametricSolid.getSubEnt(allIters.Last()) as ParametricArray;

            if (array.IsSubtraction || HasBooleanArrayInside(array))
            {
                return true;
            }

            ManagedParametricSolid parent = null;
            ParametricSubEnt subArray = array;

            // Walks the index path from the innermost level outward, stepping through GetParent
            // and ParentSubEnt.
            for (int i = allIters.Count - 1; i >= 0; i--)
            {
                var iter = allIters[i];

                parent = subArray.GetParent();

                for (int k = iter; k < parent.Count; k++)
                {
                    var nextSubEnt = parent.getSubEnt(k);

                    if (nextSubEnt.IsSubtraction)
                    {
                        return true;
                    }
                }

                subArray = parent.ParentSubEnt;
            }

            return false;
        }
        /// <summary>
        /// Recurses only through nested arrays; subtracting groups or plain sub-entities inside the
        /// array do not count.
        /// </summary>
        internal static bool HasBooleanArrayInside(ParametricArray array)
        {
            foreach (var subEnt in array.subEnts)
            {
                if (subEnt is ParametricArray)
                {
                    if (subEnt.IsSubtraction || HasBooleanArrayInside(subEnt as ParametricArray))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #region Grupos
        /// <summary>
        /// Applies the group's matrix to each child's Origin, Reference and Normal in place, then
        /// converts the children as a nested solid that shares currentIters. Because the children
        /// are changed directly, this must run once per group. Reflected groups skip the transform
        /// because GetReflectedGroup places the whole group through a transformation operator.
        /// </summary>
        internal static void GetGroupRepresentationItems(IfcStore model, ParametricGroup group, List<IIfcRepresentationItem> items, List<int> currentIters, out string representationType)
        {
            var transformForward = group.GetMatrix3D();

            if (!group.isReflection)
            {
                foreach (var subEnt in group.subEnts)
                {
                    subEnt.Origin = transformForward.Transform(subEnt.Origin);
                    subEnt.Reference = transformForward.Transform(subEnt.Reference);
                    subEnt.Normal = transformForward.Transform(subEnt.Normal);
                }
            }

            GetParametricSolidRepresentationItems(model, group.subEnts, items, out representationType, currentIters);
        }

        /// <summary>
        /// Wraps the group's items in one Body representation and places it with a mapped item at
        /// the group origin, with scale 1. Reference (1,0,0) and normal (0,0,1) give X (−1,0,0)
        /// from the negated reference, Y (0,1,0) from normal × reference, and Z (0,0,1): a
        /// left-handed frame that reverses the group's X direction.
        /// </summary>
        internal static IIfcRepresentationItem GetReflectedGroup(IfcStore model, ParametricGroup group, List<IIfcRepresentationItem> groupItems, string representationType)
        {
            var groupShape = GetIfcShapeRepresentation(model, groupItems.ToArray(), Body, representationType);

            var origin = GetIfcCartesianPoint(model, group.Origin.X, group.Origin.Y, group.Origin.Z, false);

            var reference = group.Reference;
            var normal = group.Normal;
            var axis = normal.CrossProduct(reference).Normalized();

            var XAxis = GetIfcDirection(model, reference.Negated());
            var YAxis = GetIfcDirection(model, axis);
            var ZAxis = GetIfcDirection(model, normal);

            var transformationOperator = GetIfcCartesianTransformationOperator3D(model, XAxis, YAxis, ZAxis, origin, 1);
            var position = GetIfcAxis2Placement3D(model, new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0));

            var repMap = GetIfcRepresentationMap(model, position, groupShape);

            return GetIfcMappedItem(model, repMap, transformationOperator);
        }

        /// <summary>
        /// Flattens nested groups into one solid, applying each enclosing group's matrix in turn,
        /// innermost first. Subtraction flags combine by XOR, so a subtracting child inside a
        /// subtracting group becomes additive.
        /// </summary>
        internal static ManagedParametricSolid GetGroupAllSubEnt(ParametricGroup group)
        {
            var retSolid = new ManagedParametricSolid();

            foreach (var subEnt in group.subEnts)
            {
                if (subEnt is ParametricGroup)
                {
                    foreach (var newSubEnt in GetGroupAllSubEnt(subEnt as ParametricGroup))
                    {
                        retSolid.AddSubEnt(TransformEntByGroup(group, newSubEnt));
                    }

                    continue;
                }

                retSolid.AddSubEnt(TransformEntByGroup(group, subEnt));
            }

            return retSolid;
        }

        /// <summary>
        /// Modifies and returns the same sub-entity object; no copy is made.
        /// </summary>
        internal static ParametricSubEnt TransformEntByGroup(ParametricGroup group, ParametricSubEnt subEnt)
        {
            var transformForward = group.GetMatrix3D();

            subEnt.Origin = transformForward.Transform(subEnt.Origin);
            subEnt.Reference = transformForward.Transform(subEnt.Reference);
            subEnt.Normal = transformForward.Transform(subEnt.Normal);
            subEnt.IsSubtraction = group.IsSubtraction ^ subEnt.IsSubtraction;

            return subEnt;
        }
        #endregion Grupos
        #region Arrays
        /// <summary>
        /// Expands the array into placed copies and converts them as a nested solid; the
        /// representation type found there is not passed on.
        /// </summary>
        internal static void GetArrayRepresentationItems(IfcStore model, ParametricArray array, List<IIfcRepresentationItem> items, List<int> currentIters)
        {
            var arraySolidNotMapped = GetArraySubEnt(array);
            GetParametricSolidRepresentationItems(model, arraySolidNotMapped, items, out var representationType, currentIters);
        }

        /// <summary>
        /// Adds one placed copy of each direct child per array position. A nested array is copied
        /// as a whole and expanded only when the recursion reaches it.
        /// </summary>
        internal static ManagedParametricSolid GetArraySubEnt(ParametricArray array)
        {
            var retSolid = new ManagedParametricSolid();

            foreach (var subEnt in array.subEnts)
            {
                retSolid.AddSubEnts(TransformEntByArray(array, subEnt));
            }

            return retSolid;
        }

        /// <summary>
        /// Fully flattens nested arrays into placed copies. A subtracting array flips every
        /// resulting flag, and a nested subtracting array has already flipped its own, so two
        /// subtracting levels cancel out.
        /// </summary>
        internal static ManagedParametricSolid GetArrayAllSubEnt(ParametricArray array)
        {
            var retSolid = new ManagedParametricSolid();

            foreach (var subEnt in array.subEnts)
            {
                if (subEnt is ParametricArray)
                {
                    foreach (var newSubEnt in GetArrayAllSubEnt(subEnt as ParametricArray))
                    {
                        retSolid.AddSubEnts(TransformEntByArray(array, newSubEnt));
                    }

                    continue;
                }

                retSolid.AddSubEnts(TransformEntByArray(array, subEnt));
            }

            if (array.IsSubtraction)
            {
                foreach (var subEnt in retSolid)
                {
                    subEnt.IsSubtraction = !subEnt.IsSubtraction;
                }
            }

            return retSolid;
        }

        /// <summary>
        /// Returns clones of subEnt, one per array position, and leaves subEnt unchanged. Offsets
        /// are added in the array's local axes before the array matrix is applied. An ArrayType
        /// containing neither ARRAY_RECT nor ARRAY_CIRC gives an empty list.
        /// </summary>
        internal static List<ParametricSubEnt> TransformEntByArray(ParametricArray array, ParametricSubEnt subEnt)
        {
            var retArr = new List<ParametricSubEnt>();
            var arrayMatrix = array.GetMatrix3D();

            if (array.ArrayType.Contains("ARRAY_RECT"))
            {
                // responsável pelos loops das linhas e colunas
                for (int i = 0; i < (array.ColumnsCount * array.RowsCount) * array.LevelsCount; i++)
                {
                    // Index i splits into level, column and row: with 3 columns, 2 rows and 2
                    // levels there are 12 copies, and i = 9 gives level 9 / 6 = 1, remainder 3,
                    // column 3 / 2 = 1 and row 3 % 2 = 1.
                    int num_column = 0;
                    int num_row = 0;
                    int num_level = 0;
                    int remainder = 0;

                    // level:
                    num_level = i / (array.ColumnsCount * array.RowsCount);
                    remainder = i % (array.ColumnsCount * array.RowsCount);

                    // column
                    if (remainder > 0)
                    {
                        num_column = remainder / array.RowsCount;
                        remainder = remainder % array.RowsCount; // row
                        if (remainder > 0)
                        {
                            num_row = remainder; // row
                        }
                    }

                    var newSubEnt = (ParametricSubEnt)subEnt.Clone();
                    XbimVector3D offsetColumn = new XbimVector3D(1, 0, 0);
                    XbimVector3D offsetRow = new XbimVector3D(0, 1, 0);
                    XbimVector3D offsetLevel = new XbimVector3D(0, 0, 1);

                    // Columns step along local X, rows along local Y and levels along local Z.
                    newSubEnt.Origin += (offsetColumn * array.ColumnStep) * num_column;
                    newSubEnt.Origin += (offsetRow * array.RowStep) * num_row;
                    newSubEnt.Origin += (offsetLevel * array.LevelStep) * num_level;

                    newSubEnt.Origin = arrayMatrix.Transform(newSubEnt.Origin);
                    newSubEnt.Reference = arrayMatrix.Transform(newSubEnt.Reference);
                    newSubEnt.Normal = arrayMatrix.Transform(newSubEnt.Normal);

                    retArr.Add(newSubEnt);
                }
            }

            if (array.ArrayType.Contains("ARRAY_CIRC"))
            {
                for (int i = 0; i < array.ElementsCount * array.LevelsCount; i++)
                {
                    var newSubEnt = (ParametricSubEnt)subEnt.Clone();
                    // Levels stack along the array's normalized Normal before the rotation and
                    // array matrix are applied.
                    XbimVector3D offsetLevel = array.Normal.Normalized();
                    var num_level = 0;
                    var num_element = 0;

                    var remainder = i;

                    // level:
                    num_level = i / (array.ElementsCount);
                    newSubEnt.Origin += (offsetLevel * array.LevelStep) * num_level;
                    remainder = i - num_level * (array.ElementsCount);
                    
                    num_element = remainder;

                    var angleBetweenElements = 0d;

                    // Elements spread across Angle with both ends included, so 5 elements over
                    // angle A sit A/4 apart and the last is at A. A single element stays
                    // unrotated, which also avoids dividing by zero.
                    if (array.ElementsCount != 1)
                    {
                        angleBetweenElements = num_element * (array.Angle / (array.ElementsCount - 1));
                    }
                    var zAxisMatrix = default(XbimMatrix3D);
                    zAxisMatrix.RotateAroundZAxis(angleBetweenElements);

                    // The Z rotation for this element is combined with the array matrix, and the
                    // result moves the copy's Origin, Reference and Normal.
                    var transformForward = XbimMatrix3D.Multiply(zAxisMatrix, arrayMatrix);

                    newSubEnt.Origin = transformForward.Transform(newSubEnt.Origin);
                    newSubEnt.Reference = transformForward.Transform(newSubEnt.Reference);
                    newSubEnt.Normal = transformForward.Transform(newSubEnt.Normal);

                    retArr.Add(newSubEnt);
                }
            }

            return retArr;
        }

        #endregion Arrays
    }
}
