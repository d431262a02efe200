/*
 * Holds one level of a tree of parametric sub-bodies as an ordered list. Groups and arrays own a
 * nested solid whose ParentSubEnt links back, and several methods climb through
 * ParentSubEnt.GetParent() to the solid with no parent to store tree-wide data such as Id, the
 * faceted brep flag and the single linked body. Add methods build primitives and append them; the
 * "current" methods act on the last appended item. Profile and metal-product methods search in
 * list order, descending into groups, and convert placements through the shared
 * CommonImporters.pMatrix. Openings and modifiers are separate lists whose accessors read the last
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc;

namespace dormeTro
{
    /// <summary>
    /// Управляемая обертка для параметрического тела
    /// </summary>
    public class ManagedParametricSolid : IEnumerable<ParametricSubEnt>
    {
        /// <summary>
        /// Starts with every collection empty, the faceted brep flag false and openingRole 0.
        /// ParentSubEnt and LinkedSubEnt stay null and Id stays 0 until they are set.
        /// </summary>
        public ManagedParametricSolid()
        {
            _subEntArray = new List<ParametricSubEnt>();              // коллекция подтел
            _subEntCurvesArray = new ManagedCurveSegmentArray();      // коллекция кривых 

            _openings = new List<ParametricSolidEntity>();
            _modifiers = new List<ParametricSolidEntity>();

            openingRole = 0;
            _openSubEnts = new List<ParametricSubEnt>();

            IsHasFacetedBrep = false;
        }

        /// <summary>
        /// Получить подтело
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public ParametricSubEnt getSubEnt(int iter)
        {
            // Plain List indexing over this level only; an iter outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return _subEntArray[iter];
        }

        /// <summary>
        /// Получить требуемый элемент массива кривых
        /// </summary>
        public ManagedCurveSegmentArray GetSubEntCurvesArray()
        {
            return _subEntCurvesArray;
        }

        /// <summary>
        /// Добавить подтело
        /// </summary>
        /// <param name="pSubEnt"></param>
        public void AddSubEnt(ParametricSubEnt pSubEnt)
        {
            // A null argument is ignored rather than stored.
            if (pSubEnt != null)
            {
                // A group gets the same two links that AddGroup makes: its parentBranch becomes
                // this solid and its nested list's ParentSubEnt becomes the group. This lets
                // upward walks from inside it reach this solid. Other kinds, arrays included, are
                // appended with their links untouched.
                if (pSubEnt is ParametricGroup)
                {
                    ParametricGroup group = pSubEnt as ParametricGroup;
                    group.parentBranch = this;
                    group.subEnts.ParentSubEnt = group;

                    _subEntArray.Add(group);
                }
                else _subEntArray.Add(pSubEnt);
            }
        }

        /// <summary>
        /// Добавить коллекцию подтел
        /// </summary>
        /// <param name="pSubEnts"></param>
        public void AddSubEnts(List<ParametricSubEnt> pSubEnts)
        {
            // A null list is ignored. Each element goes through AddSubEnt, so null entries are
            // skipped and groups are relinked.
            if (pSubEnts != null)
            {
                for (int i = 0; i < pSubEnts.Count; i++)
                {
                    AddSubEnt(pSubEnts[i]);
                }
            }
        }

        /// <summary>
        /// Сформировать дополнительную коллекцию надписей-текстов
        /// </summary>
        /// <param name="matr"></param>
        public void GetSupportSubEnts(List<ParametricSubEnt> textColl, XbimMatrix3D matr)
        {
            // Walks the tree depth-first in list order. For a group or array, matr is multiplied
            // by that container's own matrix before recursing, so deeper items receive the
            // accumulated transform. Only texts, text boxes and variables are collected; geometry
            // is skipped.
            foreach (ParametricSubEnt subent in _subEntArray)
            {
                if (subent is ParametricGroup)
                {
                    (subent as ParametricGroup).subEnts.GetSupportSubEnts(textColl, matr * subent.GetMatrix3D());
                }
                else if (subent is ParametricArray)
                {
                    (subent as ParametricArray).subEnts.GetSupportSubEnts(textColl, matr * subent.GetMatrix3D());
                }
                else if (subent is ParametricText || subent is ParametricTextBox || subent is ParametricVariable)
                {
                    // The object added is the tree's own instance, not a new one. SetPosition is
                    // then called on it with its origin, reference and normal mapped through the
                    // accumulated matrix, read before the call.
                    textColl.Add(subent);
                    textColl.Last().SetPosition(matr.Transform(subent.Origin),
                                                matr.Transform(subent.Reference),
                                                matr.Transform(subent.Normal));
                }
            }
        }

        /// <summary>
        /// Добавить параметр текущему подтелу
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="nominalValue"></param>
        public void AddParameterToCurrent(string name, string description, string nominalValue)
        {
            // Like the other "current" methods, this acts on the last appended sub-entity and does
            // nothing when the list is empty.
            if (_subEntArray == null || _subEntArray.Count == 0) return;
            // The marker "[PICKET]" is stored as an empty description; any other description is
            // kept unchanged.
            if (description == "[PICKET]") description = string.Empty;
            // The property goes into the last item's Params, with empty strings for the two
            // remaining AddProperty arguments.
            _subEntArray.Last().Params.AddProperty(name, description, nominalValue, "", "");
        }

        /// <summary>
        /// Перевести текущий подэлемент в исключенные
        /// </summary>
        public void AddCurrentToExcluded()
        {
            if (_subEntArray == null || _subEntArray.Count == 0) return;
            // Only the exclusion flag is raised; the item stays in the list and is still visited
            // by every traversal here.
            _subEntArray.Last().bIsExcluded = true;
        }

        /// <summary>
        /// Устанавливается пользовательская система координат для текущего подтела
        /// </summary>
        /// <param name="pnt"></param>
        /// <param name="vX"></param>
        /// <param name="vZ"></param>
        public void SetMsCoordToCurrent(XbimPoint3D pnt, XbimVector3D vX, XbimVector3D vZ)
        {
            if (_subEntArray == null || _subEntArray.Count == 0) return;
            // The point and the X and Z vectors are passed unchanged to the last item's
            // SetMsCoordMatr.
            _subEntArray.Last().SetMsCoordMatr(pnt, vX, vZ);
        }

        //-----------------
        // параметрические Тела

        /// <summary>
        /// Добавить в коллекцию подтел новую группу
        /// </summary>
        /// <param name="substraction"></param>
        /// <returns></returns>
        public ParametricGroup AddGroup(bool substraction = false)
        {
            // Unlike the leaf Add methods, this returns the group so the caller can fill its
            // nested solid. The two links let upward walks from that nested solid pass through the
            // group to this one.
            ParametricGroup group = new ParametricGroup(substraction);
            group.parentBranch = this;
            group.subEnts.ParentSubEnt = group;

            _subEntArray.Add(group);
            return group;
        }

        /// <summary>
        /// Добавить в коллекцию подтел новую группу
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="subtraction"></param>
        /// <param name="isReflection"></param>
        /// <returns></returns>
        public ParametricGroup AddGroup(XbimPoint3D origin, XbimVector3D normal, 
                                        XbimVector3D reference, bool subtraction, bool isReflection)
        {
            // Same linking as the parameterless overload; placement, subtraction and reflection go
            // to the group constructor.
            ParametricGroup group = new ParametricGroup(origin, normal, reference, subtraction, isReflection);
            group.parentBranch = this;
            group.subEnts.ParentSubEnt = group;

            _subEntArray.Add(group);
            return group;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический массив
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="subtraction"></param>
        /// <param name="arrayType"></param>
        /// <param name="rowsCount"></param>
        /// <param name="columnsCount"></param>
        /// <param name="levelsCount"></param>
        /// <param name="rowStep"></param>
        /// <param name="columnStep"></param>
        /// <param name="levelStep"></param>
        /// <returns></returns>
        public ParametricArray AddArray(XbimPoint3D origin, XbimVector3D normal, 
                                        XbimVector3D reference, bool subtraction, 
                                        string arrayType, int rowsCount, int columnsCount, int levelsCount,
                                        double rowStep, double columnStep, double levelStep)
        {
            // Overload taking row, column and level counts with their steps. The array is linked
            // both ways like a group and returned so its nested solid can be filled.
            ParametricArray array = new ParametricArray(origin, normal, reference, subtraction,
                                                        arrayType, rowsCount, columnsCount, levelsCount,
                                                        rowStep, columnStep, levelStep);
            array.parentBranch = this;
            array.subEnts.ParentSubEnt = array;

            _subEntArray.Add(array);
            return array;
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический массив
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="subtraction"></param>
        /// <param name="arrayType"></param>
        /// <param name="levelsCount"></param>
        /// <param name="levelStep"></param>
        /// <param name="elementsCount"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public ParametricArray AddArray(XbimPoint3D origin, XbimVector3D normal,
                                        XbimVector3D reference, bool subtraction,
                                        string arrayType, int levelsCount, double levelStep, int elementsCount, double angle)
        {
            // Overload taking a level count and step plus an element count and angle; linking and
            // return match the other overload.
            ParametricArray array = new ParametricArray(origin, normal, reference, subtraction,
                                                        arrayType, levelsCount, levelStep, elementsCount, angle);
            array.parentBranch = this;
            array.subEnts.ParentSubEnt = array;

            _subEntArray.Add(array);
            return array;
        }

        //---------------------------------------------------------------------------

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический слайс
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="subtraction"></param>
        public void AddSlice(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, bool subtraction)
        {
            // Slices, curves, texts, text boxes, variables and hatches are appended directly and
            // have no linked option.
            ParametricSlice slice = new ParametricSlice(origin, normal, reference, subtraction);
            _subEntArray.Add(slice);
        }

        //---------------------------------------------------------------------------

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический сегмент кривой
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="segments"></param>
        /// <param name="name"></param>
        public void AddCurve(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color, ManagedCurveSegmentArray segments, string name)
        {
            // The segment array and name are handed to the curve as given; this solid's own curve
            // collection is not touched.
            ParametricCurve cur = new ParametricCurve(origin, normal, reference, color, segments, name);
            _subEntArray.Add(cur);
        }

        //---------------------------------------------------------------------------

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический текст
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="strText"></param>
        public void AddText(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color, string strText)
        {
            // The colour and text string are passed to the new text; it is later collected by
            // GetSupportSubEnts.
            ParametricText text = new ParametricText(origin, normal, reference, color, strText);
            _subEntArray.Add(text);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический текстовый блок
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="name"></param>
        public void AddTextBox(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, XbimColour color, string name)
        {
            // Text boxes are collected by GetSupportSubEnts together with texts and variables.
            ParametricTextBox textBox = new ParametricTextBox(origin, normal, reference, color, name);
            _subEntArray.Add(textBox);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новую параметрическую переменную
        /// </summary>
        public void AddVariable()
        {
            // A variable is created with no arguments and is later collected by GetSupportSubEnts
            // like the text items.
            ParametricVariable variable = new ParametricVariable();
            _subEntArray.Add(variable);
        }

        //---------------------------------------------------------------------------

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический куб
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transperency"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddBox(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference, 
                           XbimColour color, double transperency,
                           double length, double width, double height, bool subtraction, bool linked, bool isMirrored)
        {
            // When linked is true the box is not added to this list. The loop climbs to the solid
            // with no ParentSubEnt and stores the box as that solid's LinkedSubEnt, replacing any
            // earlier one. Example: a linked box added inside a group inside the top solid ends up
            // in top.LinkedSubEnt, and the group's list is unchanged.
            ParametricBox box = new ParametricBox(origin, normal, reference, color, transperency,
                                                    length, width, height, subtraction, isMirrored);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                // Plain assignment, so a tree keeps only the last linked body added anywhere in
                // it.
                parent.LinkedSubEnt = box;
            }
            else _subEntArray.Add(box);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический шар
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transperency"></param>
        /// <param name="radius"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddSphere(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                              XbimColour color, double transperency,
                              double radius, bool subtraction, bool linked)
        {
            // Same routing by linked as AddBox. The sphere takes only a radius and has no mirror
            // flag.
            ParametricSphere sphere = new ParametricSphere(origin, normal, reference, color, transperency, radius, subtraction);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = sphere;
            }
            else _subEntArray.Add(sphere);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический цилиндр
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transparency"></param>
        /// <param name="radius"></param>
        /// <param name="height"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddCylinder(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                XbimColour color, double transparency,
                                double radius, double height, bool subtraction, bool linked, bool bIsMirrored)
        {
            // Same routing by linked as AddBox; bIsMirrored is passed to the cylinder constructor.
            ParametricCylinder ptcylinder = new ParametricCylinder(origin, normal, reference, color, transparency,
                                                                   radius, height, subtraction, bIsMirrored);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = ptcylinder;
            }
            else _subEntArray.Add(ptcylinder);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический конус
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transperency"></param>
        /// <param name="radius"></param>
        /// <param name="height"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddCone(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                            XbimColour color, double transperency,
                            double radius, double radius2, double height, double xOffset, double yOffset,
                            bool subtraction, bool linked, bool bIsMirrored)
        {
            // The cone takes two radii and X/Y offsets along with its height. Routing by linked is
            // the same as for the box.
            ParametricCone cone = new ParametricCone(origin, normal, reference, color, transperency,
                                                     radius, radius2, height, xOffset, yOffset,
                                                     subtraction, bIsMirrored);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = cone;
            }
            else _subEntArray.Add(cone);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новую параметрическую пирамиду
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transperency"></param>
        /// <param name="height"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <param name="xOffset"></param>
        /// <param name="yOffset"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddPyramid(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                XbimColour color, double transperency,
                                double height, double length, double width,
                                double length2, double width2, double xOffset, double yOffset,
                                bool subtraction, bool linked, bool bIsMirrored)
        {
            // The pyramid takes a length/width pair, a second length2/width2 pair and X/Y offsets.
            // Routing by linked is the same as for the box.
            ParametricPyramid pyramid = new ParametricPyramid(origin, normal, reference, color, transperency,
                                                               height, length, width,
                                                               length2, width2, xOffset, yOffset,
                                                               subtraction, bIsMirrored);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = pyramid;
            }
            else _subEntArray.Add(pyramid);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрически выметаемый контур
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transparency"></param>
        /// <param name="pathSegments"></param>
        /// <param name="areaSegments"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddSweepArea(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                  XbimColour color, double transparency,
                                  ManagedCurveSegmentArray pathSegments, ManagedCurveSegmentArray areaSegments,
                                  bool subtraction, bool linked)
        {
            // The sweep takes separate path and area segment arrays and has no mirror flag.
            // Routing by linked is the same as for the box.
            ParametricSweepArea area = new ParametricSweepArea(origin, normal, reference, color, transparency,
                                                                pathSegments, areaSegments, subtraction);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = area;
            }
            else _subEntArray.Add(area);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический экструз
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transperency"></param>
        /// <param name="segments"></param>
        /// <param name="depth"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddExtrusion(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                  XbimColour color, double transperency,
                                  ManagedCurveSegmentArray segments, double depth,
                                  bool subtraction, bool linked, bool bIsMirrored)
        {
            // Extrusions added here are what the profile, metal-product and ExtendSubEnts methods
            // look for. Their depth is read back through GetDepth and Depth.
            ParametricExtrusion extr = new ParametricExtrusion(origin, normal, reference, color, transperency,
                                                                segments, depth, subtraction, bIsMirrored);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = extr;
            }
            else _subEntArray.Add(extr);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новое параметрическое вращение
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transparency"></param>
        /// <param name="segments"></param>
        /// <param name="angle"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddRevolve(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                XbimColour color, double transparency,
                                ManagedCurveSegmentArray segments, double angle, bool subtraction, bool linked, bool bIsMirrored)
        {
            // A revolve that is the only item on its level is what IsNodeSubEnts inspects.
            ParametricRevolve rev = new ParametricRevolve(origin, normal, reference, color, transparency,
                                                          segments, angle, subtraction, bIsMirrored);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = rev;
            }
            else _subEntArray.Add(rev);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новую параметрическую тарелку
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transparency"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        /// <param name="subtraction"></param>
        /// <param name="linked"></param>
        public void AddDish(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                   XbimColour color, double transparency,
                                   double height, double radius,
                                   bool subtraction, bool linked)
        {
            // Same routing by linked as AddBox; the dish takes a height and a radius.
            ParametricDish dish = new ParametricDish(origin, normal, reference, color, transparency, height, radius, subtraction);
            if (linked)
            {
                ManagedParametricSolid parent = this;
                while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

                parent.LinkedSubEnt = dish;
            }
            else _subEntArray.Add(dish);
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический фасетный брепп
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transparency"></param>
        /// <param name="facets"></param>
        /// <param name="subtraction"></param>
        public void AddFacetedBrep(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                   XbimColour color, double transparency,
                                   List<Facet> facets, bool subtraction = false)
        {
            // Breps have no linked option and are appended here in both overloads. The flag is
            // raised on the top solid so that HasFacetedBrep answers true when called from any
            // level.
            FacetedBrep brep = new FacetedBrep(origin, normal, reference, color, transparency, facets, subtraction);
            _subEntArray.Add(brep);

            ManagedParametricSolid parent = this;
            while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

            parent.IsHasFacetedBrep = true;
        }

        /// <summary>
        /// Добавить в коллекцию подтел новый параметрический фасетный брепп
        /// </summary>
        /// <param name="origin"></param>
        /// <param name="normal"></param>
        /// <param name="reference"></param>
        /// <param name="color"></param>
        /// <param name="transparency"></param>
        /// <param name="verts"></param>
        /// <param name="facets"></param>
        /// <param name="subtraction"></param>
        public void AddFacetedBrep(XbimPoint3D origin, XbimVector3D normal, XbimVector3D reference,
                                    XbimColour color, double transparency,
                                    List<XbimPoint3D> verts, List<Facet> facets, bool subtraction = false)
        {
            // Overload with an explicit vertex list; it appends and sets the flag on the top solid
            // like the other one.
            FacetedBrep brep = new FacetedBrep(origin, normal, reference, color, transparency, verts, facets, subtraction);
            _subEntArray.Add(brep);

            ManagedParametricSolid parent = this;
            while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

            parent.IsHasFacetedBrep = true;
        }

        // добавление штриховки 
        public void AddHatch(ManagedCurveSegmentArray boundary, ManagedCurveSegmentArray internalCurves, HatchPattern hatchPattern, XbimColour color)
        {
            // The boundary and internal curve arrays, the pattern and the colour go straight into
            // the hatch.
            ParametricHatch hatch = new ParametricHatch(boundary, internalCurves, hatchPattern, color);
            _subEntArray.Add(hatch);
        }

        // получить данные поверхности профиля
        /// <summary>
        /// Получить данные поверхности профиля
        /// </summary>
        /// <param name="isMSWall"></param>
        /// <param name="origin"></param>
        /// <param name="reference"></param>
        /// <param name="normal"></param>
        public bool GetWallSurfProfile(bool isMSWall, ref XbimPoint3D origin, ref XbimVector3D reference, ref XbimVector3D normal)
        {
            // Scans in list order and acts on the first non-subtracting extrusion or box it meets;
            // a group earlier in the list is searched first. Subtracting bodies and other kinds
            // are skipped, and false means no candidate was found at this level or below.
            for (int i = 0; i < _subEntArray.Count; i++)
            {
                ParametricSubEnt subEnt = _subEntArray[i];
                if (subEnt is ParametricGroup)
                {
                    // A nested false does not stop the scan; only a nested true ends it.
                    if ((subEnt as ParametricGroup).subEnts.GetWallSurfProfile(isMSWall, ref origin, ref reference, ref normal)) return true;
                }
                else if (subEnt is ParametricExtrusion && subEnt.IsSubtraction == false)
                {
                    // MS стена
                    if (isMSWall)
                    {
                        // For an MS wall the candidate is only marked; origin, reference and
                        // normal are left as passed in.
                        subEnt.IsSurfProfile = true;
                        return true;
                    }
                    else
                    {
                        // пробуем преобразовать под принятую систему координат
                        ParametricExtrusion ext = subEnt as ParametricExtrusion;
                        // The extrusion first adjusts origin and reference itself. If it returns
                        // false, the whole search ends with false even when later candidates
                        // exist.
                        if (!ext.TransformWallSurfProfile(ref origin, ref reference)) return false;

                        subEnt.IsSurfProfile = true;

                        // The returned placement is moved into the pMatrix frame.
                        origin = CommonImporters.pMatrix.Transform(origin);
                        reference = CommonImporters.pMatrix.Transform(reference);
                        normal = new XbimVector3D(0, 0, 1);
                        // The normal is world Z, unless the reference lies within 0.001 of Z; then
                        // world Y is used so that the cross product below stays nonzero.
                        if (reference.IsParallel(normal, 0.001)) normal = new XbimVector3D(0, 1, 0);

                        // toCenter is the unit vector of normal × reference. Shifting by half the
                        // depth moves origin to the extrusion's mid-plane. Example: reference
                        // (1,0,0) and normal (0,0,1) give toCenter (0,1,0), so a depth of 0.3
                        // moves origin +0.15 in Y.
                        XbimVector3D toCenter = normal.CrossProduct(reference).Normalized();
                        origin += toCenter * (ext.Depth / 2);

                        // The profile extrusion keeps its origin but is given fixed local axes:
                        // reference X and normal −Y.
                        subEnt.Reference = new XbimVector3D(1, 0, 0);
                        subEnt.Normal = new XbimVector3D(0, -1, 0);

                        // Every other item at this level, but not items inside nested groups, is
                        // first taken into the pMatrix frame. It is then mapped by the inverse of
                        // the placement built from origin, reference and normal, so it ends up
                        // relative to the new wall frame.
                        for (int j = 0; j < _subEntArray.Count; j++)
                        {
                            if (j != i)
                            {
                                // Any exception in the transform or inversion turns into false.
                                // Items transformed before the failure keep their new placement.
                                try
                                {
                                    ParametricSubEnt subEntTrans = _subEntArray[j];
                                    subEntTrans.Transform(CommonImporters.pMatrix);

                                    XbimMatrix3D localCoordSys = CommonImporters.GetMatrixByPlacementComponents(origin, reference, normal);
                                    localCoordSys.Invert();

                                    subEntTrans.Transform(localCoordSys);
                                }
                                catch (Exception) { return false; }
                            }
                        }
                        return true;
                    }
                }
                else if (subEnt is ParametricBox && subEnt.IsSubtraction == false)
                {
                    // MS стена
                    if (isMSWall)
                    {
                        subEnt.IsSurfProfile = true;
                        return true;
                    }
                    else
                    {
                        // пробуем преобразовать под принятую систему координат
                        ParametricBox parBox = subEnt as ParametricBox;

                        // The box's own placement, not the ref arguments, is mapped into the
                        // pMatrix frame. origin is already overwritten if this branch later
                        // returns false.
                        origin = CommonImporters.pMatrix.Transform(parBox.Origin);
                        XbimVector3D reference1 = CommonImporters.pMatrix.Transform(parBox.Reference);
                        XbimVector3D normal1 = CommonImporters.pMatrix.Transform(parBox.Normal);
                        // cross1 is the unit normal × reference of the box; it decides the third
                        // orientation below and is the direction of the half-width shift.
                        XbimVector3D cross1 = normal1.CrossProduct(reference1).Normalized();

                        double depth = 0, height = 0, width = 0;
                        // The dimensions are reassigned according to which box axis lies within
                        // 0.01 of world Z. If the normal is vertical, depth, height and width are
                        // length, height and width, and the reference is kept. If the reference is
                        // vertical, depth is height, height is length, and the normal becomes the
                        // reference. If cross1 is vertical, depth is height, height is width,
                        // width is length, and the normal becomes the reference. With no axis near
                        // Z the result is false.
                        if (normal1.IsParallel(new XbimVector3D(0, 0, 1), 0.01))
                        {
                            depth = parBox.Length;
                            height = parBox.Height;
                            width = parBox.Width;
                            reference = reference1;
                        }
                        else if (reference1.IsParallel(new XbimVector3D(0, 0, 1), 0.01))
                        {
                            depth = parBox.Height;
                            height = parBox.Length;
                            width = parBox.Width;
                            reference = normal1;
                        }
                        else if (cross1.IsParallel(new XbimVector3D(0, 0, 1), 0.01))
                        {
                            depth = parBox.Height;
                            height = parBox.Width;
                            width = parBox.Length;
                            reference = normal1;
                        }
                        else return false;

                        // The normal is world Z in every accepted case.
                        normal = new XbimVector3D(0, 0, 1);
                        XbimVector3D toCenter = normal.CrossProduct(reference).Normalized();
                        // origin moves by half the width along cross1. Example: width 0.2 and
                        // cross1 (0,1,0) add (0,0.1,0).
                        origin += cross1 * (width / 2);

                        // The box becomes a closed rectangle of depth by height in the local XY
                        // plane. Example: depth 4 and height 3 give (0,0),(0,3),(4,3),(4,0) and
                        // back to (0,0).
                        List<XbimPoint3D> pts = new List<XbimPoint3D>
                        {
                            new XbimPoint3D(0.0, 0.0, 0.0), new XbimPoint3D(0.0, height, 0.0),
                            new XbimPoint3D(depth, height, 0.0), new XbimPoint3D(depth, 0.0, 0.0)
                        };
                        // The first corner is repeated so that the polyline closes.
                        pts.Add(pts[0]);
                        ManagedCurveSegmentArray curves = new ManagedCurveSegmentArray();
                        ManagedCurveSegmentPolyLine polyLine = new ManagedCurveSegmentPolyLine(pts);
                        curves.Add(polyLine);

                        // The replacement extrusion uses the same fixed axes as the extrusion
                        // branch and the box's colour and transparency. Its extrusion depth is the
                        // width, and it is neither subtracting nor mirrored.
                        ParametricExtrusion extrusion = new ParametricExtrusion(new XbimPoint3D(0, 0, 0), new XbimVector3D(0, -1, 0), new XbimVector3D(1, 0, 0),
                                                                 parBox.GetXbimColor(), parBox.GetTransperency(), curves, width, false, false);
                        // It takes the box's slot, so list order and the index i used in the loop
                        // below stay valid.
                        _subEntArray[i] = extrusion;
                        extrusion.IsSurfProfile = true;

                        // Siblings get the same two-step transform as in the extrusion branch.
                        // Here an exception is not caught and leaves the method.
                        for (int j = 0; j < _subEntArray.Count; j++)
                        {
                            if (j != i)
                            {
                                ParametricSubEnt subEntTrans = _subEntArray[j];
                                subEntTrans.Transform(CommonImporters.pMatrix);

                                XbimMatrix3D localCoordSys = CommonImporters.GetMatrixByPlacementComponents(origin, reference, normal);
                                localCoordSys.Invert();

                                subEntTrans.Transform(localCoordSys);
                            }
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        // получить данные поверхности профиля
        /// <summary>
        /// Получить данные поверхности профиля
        /// </summary>
        /// <param name="isMSPlate"></param>
        /// <param name="origin"></param>
        /// <param name="reference"></param>
        /// <param name="normal"></param>
        public bool GetPlateSurfProfile(bool isMSPlate, ref XbimPoint3D origin, ref XbimVector3D reference, ref XbimVector3D normal)
        {
            // Same search order and MS shortcut as the wall version. For other plates, siblings
            // are mapped with one combined matrix, and a nested level is then merged into the top
            // solid.
            for (int i = 0; i < _subEntArray.Count; i++)
            {
                ParametricSubEnt subEnt = _subEntArray[i];
                if (subEnt is ParametricGroup)
                {
                    if ((subEnt as ParametricGroup).subEnts.GetPlateSurfProfile(isMSPlate, ref origin, ref reference, ref normal)) return true;
                }
                else if (subEnt is ParametricExtrusion && subEnt.IsSubtraction == false)
                {
                    // MS плита
                    if (isMSPlate)
                    {
                        subEnt.IsSurfProfile = true;
                        return true;
                    }
                    else
                    {
                        // пробуем преобразовать под принятую систему координат
                        // элемент может находиться в группе
                        if (!(subEnt as ParametricExtrusion).TransformPlateSurfProfile(ref origin, ref reference))
                            return false;

                        // origin keeps the adjusted value, mapped into the pMatrix frame.
                        // reference is then read from the sub-entity's Reference.
                        origin = CommonImporters.pMatrix.Transform(origin);
                        reference = CommonImporters.pMatrix.Transform(subEnt.Reference);
                        XbimVector3D vTemp = subEnt.Normal;
                        vTemp = vTemp.CrossProduct(subEnt.Reference);
                        // The new frame's Z is the pMatrix image of the unit Normal × Reference,
                        // so the plate's face lies in the frame's XY plane.
                        normal = CommonImporters.pMatrix.Transform(vTemp.Normalized());

                        // This reset must come after the three lines above, which read the old
                        // Reference and Normal. The profile goes to the local origin with axes X
                        // and −Y.
                        subEnt.Reference = new XbimVector3D(1, 0, 0);
                        subEnt.Normal = new XbimVector3D(0, -1, 0);
                        subEnt.Origin = new XbimPoint3D(0, 0, 0);

                        // The combined matrix is pMatrix multiplied by the inverted placement. One
                        // Transform call then does what the wall method does in two.
                        XbimMatrix3D localCoordSys = CommonImporters.pMatrix;
                        XbimMatrix3D matrFromParentToFloor = CommonImporters.GetMatrixByPlacementComponents(origin, reference, normal);
                        matrFromParentToFloor.Invert();
                        localCoordSys *= matrFromParentToFloor;

                        // The profile itself is excluded from the sibling loop because it was
                        // reset directly.
                        subEnt.IsSurfProfile = true;

                        for (int j = 0; j < _subEntArray.Count; j++)
                        {
                            if (j != i)
                            {
                                ParametricSubEnt subEntTrans = _subEntArray[j];
                                subEntTrans.Transform(localCoordSys);
                            }
                        }

                        // Finds the solid with no ParentSubEnt; for a top-level plate that is this
                        // solid, and nothing below runs.
                        ManagedParametricSolid root = this;
                        while (root.ParentSubEnt != null) root = root.ParentSubEnt.GetParent();
                        if (ParentSubEnt != null)
                        {
                            // For a nested plate, the top solid's own items, its linked body and
                            // its open sub-entities are mapped by the same matrix. Because import
                            // is false, faceted breps anywhere in the tree are transformed too.
                            root.TransformAllSubEnts(localCoordSys);
                        }
                        if (ParentSubEnt != null)
                        {
                            // Iterating backwards while inserting at 0 keeps the original order at
                            // the front of the top list, and the nested list is then emptied.
                            // Example: nested [A,B] and top [G,C] become [A,B,G,C], with G now
                            // holding an empty list.
                            for (int j = _subEntArray.Count - 1; j >= 0; j--)
                            {
                                root._subEntArray.Insert(0, _subEntArray[j]);
                            }
                            _subEntArray.Clear();
                        }
                        return true;
                    }
                }
                else if (subEnt is ParametricBox && subEnt.IsSubtraction == false)
                {
                    // MS плита
                    if (isMSPlate)
                    {
                        subEnt.IsSurfProfile = true;
                        return true;
                    }
                    else
                    {
                        ParametricBox parBox = subEnt as ParametricBox;

                        // origin comes from the box itself in the pMatrix frame. Unlike the wall
                        // case, no half-width shift is applied.
                        origin = CommonImporters.pMatrix.Transform(parBox.Origin);
                        normal = new XbimVector3D(0, 0, 1);

                        XbimVector3D reference1 = CommonImporters.pMatrix.Transform(parBox.Reference);
                        XbimVector3D normal1 = CommonImporters.pMatrix.Transform(parBox.Normal);
                        // cross1 is the raw normal × reference and cross2 its unit form. Only
                        // cross2 is used to pick the case and to set the frame's normal.
                        XbimVector3D cross1 = normal1.CrossProduct(reference1);
                        XbimVector3D cross2 = cross1.Normalized();

                        double depth = 0, height = 0, width = 0;
                        // If the box normal is near world Z, depth is length, height is width,
                        // width is height, and the frame keeps the box reference with cross2 as
                        // its normal.
                        if (normal1.IsParallel(new XbimVector3D(0, 0, 1), 0.01))
                        {
                            depth = parBox.Length;
                            height = parBox.Width;
                            width = parBox.Height;
                            reference = reference1;
                            normal = cross2;
                        }
                        else if (reference1.IsParallel(new XbimVector3D(0, 0, 1), 0.01))
                        {
                            depth = parBox.Height;
                            height = parBox.Length;
                            width = parBox.Width;
                            reference = normal1;
                            normal = reference1;
                        }
                        else if (cross2.IsParallel(new XbimVector3D(0, 0, 1), 0.01))
                        {
                            depth = parBox.Height;
                            height = parBox.Length;
                            width = parBox.Width;
                            reference = normal1;
                            normal = cross2;
                        }

                        else return false;

                        // Builds the same closed depth by height rectangle as in the wall version;
                        // width becomes the extrusion depth.
                        List<XbimPoint3D> pts = new List<XbimPoint3D>
                        {
                            new XbimPoint3D(0.0, 0.0, 0.0), new XbimPoint3D(0.0, height, 0.0),
                            new XbimPoint3D(depth, height, 0.0), new XbimPoint3D(depth, 0.0, 0.0)
                        };
                        pts.Add(pts[0]);
                        ManagedCurveSegmentArray curves = new ManagedCurveSegmentArray();
                        ManagedCurveSegmentPolyLine polyLine = new ManagedCurveSegmentPolyLine(pts);
                        curves.Add(polyLine);

                        ParametricExtrusion extrusion = new ParametricExtrusion(new XbimPoint3D(0, 0, 0), new XbimVector3D(0, -1, 0), new XbimVector3D(1, 0, 0),
                                                                 parBox.GetXbimColor(), parBox.GetTransperency(), curves, width, false, false);
                        // The replacement takes the box's slot before the combined matrix is
                        // built, so the sibling loop skips it by index.
                        _subEntArray[i] = extrusion;

                        // Builds the combined matrix as in the extrusion branch: pMatrix, then the
                        // inverted placement.
                        XbimMatrix3D localCoordSys = CommonImporters.pMatrix;
                        XbimMatrix3D matrFromParentToFloor = CommonImporters.GetMatrixByPlacementComponents(origin, reference, normal);
                        matrFromParentToFloor.Invert();
                        localCoordSys *= matrFromParentToFloor;

                        extrusion.IsSurfProfile = true;

                        for (int j = 0; j < _subEntArray.Count; j++)
                        {
                            if (j != i)
                            {
                                ParametricSubEnt subEntTrans = _subEntArray[j];
                                subEntTrans.Transform(localCoordSys);
                            }
                        }

                        // The same merge as in the extrusion branch: for a nested level, the top
                        // items are transformed and this level's items move to the front of the
                        // top list.
                        ManagedParametricSolid root = this;
                        while (root.ParentSubEnt != null) root = root.ParentSubEnt.GetParent();
                        if (ParentSubEnt != null)
                        {
                            root.TransformAllSubEnts(localCoordSys);
                        }
                        if (ParentSubEnt != null)
                        {
                            for (int j = _subEntArray.Count - 1; j >= 0; j--)
                            {
                                root._subEntArray.Insert(0, _subEntArray[j]);
                            }
                            _subEntArray.Clear();
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        // получить данные поверхности профиля помещения (как и для плит)
        /// <summary>
        /// Получить данные поверхности профиля (помещения)
        /// </summary>
        /// <param name="isMSPlate"></param>
        /// <param name="origin"></param>
        /// <param name="reference"></param>
        /// <param name="normal"></param>
        public bool GetRoomProfile(bool isMSPlate, ref XbimPoint3D origin, ref XbimVector3D reference, ref XbimVector3D normal)
        {
            // Extrusions and boxes are counted only at this level, not inside groups. More than
            // one gives false before anything changes.
            List<ParametricSubEnt> profileSubEnts = _subEntArray.FindAll(elm => elm is ParametricExtrusion || elm is ParametricBox);
            // Boxes count toward this limit but are never converted below; a lone box leads to
            // false unless a group holds a usable extrusion.
            if (profileSubEnts.Count > 1) return false;

            for (int i = 0; i < _subEntArray.Count; i++)
            {
                ParametricSubEnt subEnt = _subEntArray[i];
                if (subEnt is ParametricGroup)
                {
                    // Nested groups are searched with the same rule, each applying its own
                    // one-profile limit.
                    if ((subEnt as ParametricGroup).subEnts.GetRoomProfile(isMSPlate, ref origin, ref reference, ref normal)) return true;
                }

                else if (subEnt is ParametricExtrusion && subEnt.IsSubtraction == false)
                {
                    // кривая
                    // пробуем преобразовать под принятую систему координат
                    ParametricExtrusion parExtr = subEnt as ParametricExtrusion;

                    // The placement is returned in the pMatrix frame as it is, without the
                    // mid-plane shift or axis reset used for walls and plates.
                    origin = CommonImporters.pMatrix.Transform(subEnt.Origin);
                    reference = CommonImporters.pMatrix.Transform(subEnt.Reference);
                    normal = CommonImporters.pMatrix.Transform(subEnt.Normal);

                    // The extrusion is replaced in place by a curve at the local origin with
                    // normal Z and reference X. The curve carries the extrusion's colour and
                    // profile curves and an empty name, so the extrusion depth is dropped.
                    ParametricCurve cur = new ParametricCurve(new XbimPoint3D(0, 0, 0), new XbimVector3D(0, 0, 1), new XbimVector3D(1, 0, 0),
                                                              parExtr.GetXbimColor(), parExtr.GetCurvesArray(), "");
                    _subEntArray[i] = cur;
                    return true;
                }
            }
            return false;
        }

        //----------------------

        /// <summary>
        /// Установить базовую линию металлоконструкции
        /// </summary>
        /// <returns>true/false</returns>
        public bool SetMetalProductBaseLine()
        {
            // The fields are zeroed first because FindMetalProductBaseLine searches only while the
            // end point is zero. On failure all three fields stay zero.
            MetalProductStartPoint = XbimPoint3D.Zero;
            MetalProductEndPoint = XbimPoint3D.Zero;
            MetalProductReference = XbimVector3D.Zero;
            if (FindMetalProductBaseLine(ref MetalProductStartPoint, ref MetalProductEndPoint, ref MetalProductReference))
            {
                // Results come back in the local coordinates of the level where the body sits and
                // are then mapped into the pMatrix frame.
                MetalProductStartPoint = CommonImporters.pMatrix.Transform(MetalProductStartPoint);
                MetalProductEndPoint = CommonImporters.pMatrix.Transform(MetalProductEndPoint);
                MetalProductReference = CommonImporters.pMatrix.Transform(MetalProductReference);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Поиск базовой линии металлоконструкции
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <returns></returns>
        public bool FindMetalProductBaseLine(ref XbimPoint3D startPoint, ref XbimPoint3D endPoint, ref XbimVector3D vRef)
        {
            // A nonzero endPoint counts as already found and gives false without searching.
            if (endPoint.Equals(XbimPoint3D.Zero))
            {
                foreach (ParametricSubEnt subEnt in _subEntArray)
                {
                    if (subEnt is ParametricGroup)
                    {
                        // A group is searched in place before the next item. A nested true ends
                        // the search; a nested false lets the scan continue.
                        if ((subEnt as ParametricGroup).subEnts.FindMetalProductBaseLine(ref startPoint, ref endPoint, ref vRef)) return true;
                    }
                    // The first non-subtracting extrusion, cylinder or box defines the line. It
                    // starts at the body's origin and runs for its depth along its normalized
                    // normal; group matrices are not applied. Example: origin (1,0,0), normal
                    // (0,0,2) and depth 3 give end (1,0,3).
                    if ((subEnt is ParametricExtrusion || subEnt is ParametricCylinder || subEnt is ParametricBox) && subEnt.IsSubtraction == false)
                    {
                        startPoint = subEnt.Origin;
                        double depth = subEnt.GetDepth();
                        XbimVector3D normal = subEnt.GetNormal();

                        endPoint = startPoint + normal.Normalized() * depth;

                        // reference for MetalProduct
                        vRef = subEnt.GetReference();

                        // назначить длину тому телу которое основное
                        foreach (ParametricSubEnt sEnt in _subEntArray)
                        {
                            // Every item at this level whose depth exactly equals the found depth
                            // is marked as main, so several bodies of equal length can all be
                            // marked. The comparison is exact floating-point equality.
                            if (sEnt.GetDepth() == depth) sEnt.IsIronMainSubEnt = true;
                        }

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Получить высоту профиля
        /// </summary>
        /// <returns></returns>
        public double GetMetalProductHeight()
        {
            // Returns the depth of the first non-subtracting extrusion, descending into groups
            // while the result is still 0. A result of 0 means none was found or that body's depth
            // is 0. Boxes and cylinders are not considered here.
            double height = 0;
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                if (height == 0 && subEnt is ParametricGroup)
                {
                    height = (subEnt as ParametricGroup).subEnts.GetMetalProductHeight();
                }
                // The break applies only at this level. A nonzero height from a group stops
                // further assignments because every test requires height == 0.
                if (height == 0 && subEnt is ParametricExtrusion && (subEnt as ParametricExtrusion).IsSubtraction == false)
                {
                    height = (subEnt as ParametricExtrusion).GetDepth();
                    break;
                }
            }
            return height;
        }

        /// <summary>
        /// Получить конечную точку базовой линии
        /// </summary>
        /// <returns></returns>
        public XbimPoint3D GetMetalProductEndPoint()
        {
            // Zero doubles as "not found yet"; groups are searched in place while the end is still
            // zero.
            XbimPoint3D end = new XbimPoint3D(0, 0, 0);
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                if (end.Equals(XbimPoint3D.Zero) && subEnt is ParametricGroup)
                {
                    end = (subEnt as ParametricGroup).subEnts.GetMetalProductEndPoint();
                }
                if (end.Equals(XbimPoint3D.Zero) && subEnt is ParametricExtrusion && (subEnt as ParametricExtrusion).IsSubtraction == false)
                {
                    double depth = (subEnt as ParametricExtrusion).GetDepth();
                    XbimVector3D normal = (subEnt as ParametricExtrusion).GetNormal();
                    // The end point is measured from the coordinate origin, not from the
                    // extrusion's origin, and the normal is not normalized. Example: normal
                    // (0,0,1) and depth 2.5 give (0,0,2.5) before pMatrix. A nested result has
                    // already been through pMatrix.
                    end = XbimPoint3D.Zero + normal * depth;
                    end = CommonImporters.pMatrix.Transform(end);
                    break;
                }
            }
            return end;
        }

        //------------------
        /// <summary>
        /// Transform all subEnts in tree by given base
        /// </summary>
        /// <param name="vX"></param>
        /// <param name="vY"></param>
        /// <param name="vZ"></param>
        /// <param name="offset"></param>
        public void TransformAllSubEntsByMatrix(XbimVector3D vX, XbimVector3D vY, XbimVector3D vZ, XbimVector3D offset)
        {
            // Builds a matrix whose rows are the given X, Y and Z axes and whose translation is
            // offset. It is inverted and multiplied with pMatrix.
            XbimMatrix3D m3d = new XbimMatrix3D();
            XbimMatrix3D Matr = CommonImporters.pMatrix;
            m3d.M11 = vX.X;
            m3d.M12 = vX.Y;
            m3d.M13 = vX.Z;
            m3d.M21 = vY.X;
            m3d.M22 = vY.Y;
            m3d.M23 = vY.Z;
            m3d.M31 = vZ.X;
            m3d.M32 = vZ.Y;
            m3d.M33 = vZ.Z;
            m3d.OffsetX = offset.X;
            m3d.OffsetY = offset.Y;
            m3d.OffsetZ = offset.Z;
            m3d.Invert();
            // Matr starts as a copy of pMatrix, so the shared matrix itself is not reassigned.
            Matr = XbimMatrix3D.Multiply(Matr, m3d);

            // import true skips FacetedBrepTransform, so faceted brep geometry is not moved by
            // this call.
            TransformAllSubEnts(Matr, true);
        }

        // трансформировать все подтела дерева
        /// <summary>
        /// Трансформировать все подтела дерева
        /// </summary>
        /// <param name="matr"></param>
        internal void TransformAllSubEnts(XbimMatrix3D matr, bool import = false)
        {
            // Unless import is true, faceted breps anywhere below, groups included, are
            // transformed first.
            if (!import) FacetedBrepTransform(matr);

            // Only the placements (origin, reference and normal) of this level's items are mapped;
            // nested lists are not visited here.
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                subEnt.Origin = matr.Transform(subEnt.Origin);
                subEnt.Reference = matr.Transform(subEnt.Reference);
                subEnt.Normal = matr.Transform(subEnt.Normal);
            }
            // The linked body and the open sub-entities are moved with the rest so they stay
            // aligned.
            if (LinkedSubEnt != null)
            {
                LinkedSubEnt.Origin = matr.Transform(LinkedSubEnt.Origin);
                LinkedSubEnt.Reference = matr.Transform(LinkedSubEnt.Reference);
                LinkedSubEnt.Normal = matr.Transform(LinkedSubEnt.Normal);
            }
            foreach (ParametricSubEnt subEnt in _openSubEnts)
            {
                subEnt.Origin = matr.Transform(subEnt.Origin);
                subEnt.Reference = matr.Transform(subEnt.Reference);
                subEnt.Normal = matr.Transform(subEnt.Normal);
            }
        }

        // трансформировать все подтела дерева для Door
        /// <summary>
        /// Трансформировать все подтела дерева
        /// </summary>
        internal void DoorTransform()
        {
            // Recurses through groups and arrays and negates the Reference of every leaf.
            // Container placements are left as they are, and calling it twice restores the
            // original references.
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                if (subEnt is ParametricGroup)
                {
                    (subEnt as ParametricGroup).subEnts.DoorTransform();
                }
                else if (subEnt is ParametricArray)
                {
                    (subEnt as ParametricArray).subEnts.DoorTransform();
                }
                else
                {
                    subEnt.Reference = subEnt.Reference.Negated();
                }
            }
        }

        // скайлинг данных для AdvansTopo
        /// <summary>
        /// Скалирует данные для включенных подэлементов на значение dScale
        /// </summary>
        /// <param name="dScale"></param>
        internal void ScaleAllSubEntsData(double dScale)
        {
            // Each item at this level scales itself through ScaleData; this method does not
            // recurse into groups itself.
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                subEnt.ScaleData(dScale);
            }
        }

        // трансформировать все FacetedBrep
        /// <summary>
        /// Трансформировать все подтела дерева
        /// </summary>
        /// <param name="matr"></param>
        internal void FacetedBrepTransform(XbimMatrix3D matr)
        {
            // Recurses into groups only, not arrays, and transforms each faceted brep's geometry
            // with matr; other kinds are untouched.
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                if (subEnt is ParametricGroup)
                {
                    (subEnt as ParametricGroup).subEnts.FacetedBrepTransform(matr);
                }
                else if (subEnt is FacetedBrep)
                {
                    (subEnt as FacetedBrep).TransformBrep(matr);
                }
            }
        }

        /// <summary>
        /// Проверить наличие подтела данного типа
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal bool HasSubEntType(string type)
        {
            // Compares the runtime type's simple class name with type. Each item is checked before
            // it is descended into, and only groups are searched; arrays are not. Example:
            // "ParametricBox" matches a box at any group depth.
            bool hasSubEntTYpe = false;
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                if (subEnt.GetType().Name == type)
                    return true;
                if (subEnt is ParametricGroup)
                {
                    // Returns on the first nested match; a nested false continues the scan.
                    if ((hasSubEntTYpe = (subEnt as ParametricGroup).subEnts.HasSubEntType(type)) == true)
                        return hasSubEntTYpe;
                }
            }
            return hasSubEntTYpe;
        }

        /// <summary>
        /// Получить матрицу трансформации родительского тела
        /// </summary>
        /// <returns></returns>
        internal XbimMatrix3D GetMatrixRecursive()
        {
            // Only the immediate ParentSubEnt's matrix is used; no further ancestors are
            // multiplied in. A top-level solid gets identity.
            XbimMatrix3D matr = XbimMatrix3D.Identity;
            if (ParentSubEnt != null)
            {
                matr *= ParentSubEnt.GetMatrix3D();
            }
            return matr;
        }

        // Механизм продолжения тел до границ головного
        /// <summary>
        /// Механизм продолжения тел до границ головного
        /// </summary>
        internal void ExtendSubEnts()
        {
            // Recurses into groups and arrays. Each leaf extrusion moves back against its normal
            // by half its depth and has that depth added to Depth. Example: GetDepth 2 with a unit
            // normal shifts the origin 1 unit opposite the normal and grows Depth by 2.
            foreach (ParametricSubEnt subEnt in _subEntArray)
            {
                if (subEnt is ParametricGroup)
                {
                    (subEnt as ParametricGroup).subEnts.ExtendSubEnts();
                }
                if (subEnt is ParametricArray)
                {
                    (subEnt as ParametricArray).subEnts.ExtendSubEnts();
                }

                if (!(subEnt is ParametricGroup) && !(subEnt is ParametricArray))
                {
                    if (subEnt is ParametricExtrusion)
                    {
                        double depth = subEnt.GetDepth();
                        subEnt.Origin += subEnt.Normal.Negated() * (depth / 2.0);
                        (subEnt as ParametricExtrusion).Depth += depth;
                    }
                }
            }
        }

        /// <summary>
        /// Доступ к array элементам
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Yields this level's items in list order; nested contents are not flattened. Changing the
        /// list during enumeration makes the List enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<ParametricSubEnt> GetEnumerator()
        {
            foreach (ParametricSubEnt subEnt in _subEntArray)
                yield return subEnt;
        }

        /// <summary>
        /// Получить подтело (группу), к которой относится данное
        /// </summary>
        /// <returns></returns>
        public ParametricSubEnt GetParentSubEnt()
        {
            return ParentSubEnt;
        }

        /// <summary>
        /// Получить связанное с текущим тело
        /// </summary>
        /// <returns></returns>
        public ParametricSubEnt GetLinkedSubEnt()
        {
            return LinkedSubEnt;
        }

        /// <summary>
        /// Количество подтел
        /// </summary>
        public int Count
        {
            // Counts only this level's list, not nested items, the linked body or open
            // sub-entities.
            get { return _subEntArray.Count; }
        }

        /// <summary>
        /// Количество подтел подрезаний
        /// </summary>
        public int GetOpenSubEntCount()
        {
            // Open sub-entities are filled by callers through the internal _openSubEnts property;
            // TransformAllSubEnts moves them with the rest.
            return _openSubEnts.Count;
        }

        /// <summary>
        /// Получить требуемый элемент массива подтел
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        public ParametricSubEnt getOpenSubEnt(int iter)
        {
            return _openSubEnts[iter];
        }

        //-----------------------------
        /// <summary>
        /// Является ли подтело подтелом "узла"?
        /// </summary>
        public bool IsNodeSubEnts()
        {
            bool isnode = false;
            // True only when this level holds exactly one item: a revolve whose segments are an
            // arc followed by a polyline of exactly two points. Anything else, including extra
            // items, gives false.
            if (_subEntArray.Count == 1 && _subEntArray[0] is ParametricRevolve)
            {
                ParametricRevolve revolve = _subEntArray[0] as ParametricRevolve;
                if (revolve.Segments.Count() == 2 &&
                    revolve.Segments[0] is ManagedCurveSegmentArc &&
                    revolve.Segments[1] is ManagedCurveSegmentPolyLine &&
                    (revolve.Segments[1] as ManagedCurveSegmentPolyLine).PointsCount() == 2)
                {
                    isnode = true;
                }
            }
            return isnode;
        }

        /// <summary>
        /// ID AUTODESK OBJECT
        /// </summary>
        /// <param name="id"></param>
        public void SetId(long id)
        {
            // SetId, SetIdLinkSurface and SetIsNeedSurface write to the solid with no
            // ParentSubEnt. A value set from a nested level is read back from the top solid, not
            // from the nested one.
            ManagedParametricSolid parent = this;
            while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();
            parent.Id = id;
        }

        /// <summary>
        /// Идентификатор объекта Автодеск
        /// </summary>
        public long Id { get; set; }


        /// <summary>
        /// ID AUTODESK OBJECT
        /// </summary>
        /// <param name="id"></param>
        public void SetIdLinkSurface(long id)
        {
            // Stored on the top solid, like SetId.
            ManagedParametricSolid parent = this;
            while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();
            parent.IdLinkSurface = id;
        }

        /// <summary>
        /// Stored on the top solid, like SetId.
        /// </summary>
        public void SetIsNeedSurface(bool isNeed)
        {
            ManagedParametricSolid parent = this;
            while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();
            parent.IsNeedSurface = isNeed;
        }

        public long IdLinkSurface { get; set; }

        internal bool IsNeedSurface { get; set; }

        public bool IsArcLinkSurf { get; set; }

        public int openingRole { get; set; }

        //-----------------------------
        /// <summary>
        /// Группа, к которой относится данное подтело
        /// </summary>
        internal ParametricSubEnt ParentSubEnt { get; set; }

        /// <summary>
        /// Зависимая деталь для комбинированных стен
        /// </summary>
        internal ParametricSubEnt LinkedSubEnt { get; set; }

        // Подтела, учавствующие в сложных подрезаниях для МСТ
        internal List<ParametricSubEnt> _openSubEnts { get; set; }

        /// <summary>
        /// Only the top solid's value is meaningful: AddFacetedBrep raises it there, and
        /// HasFacetedBrep reads it from there.
        /// </summary>
        internal bool IsHasFacetedBrep { get; set; }

        public bool HasFacetedBrep()
        {
            ManagedParametricSolid parent = this;
            while (parent.ParentSubEnt != null) parent = parent.ParentSubEnt.GetParent();

            return parent.IsHasFacetedBrep;
        }

        /// <summary>
        /// Подтело содержит зависимый объект?
        /// </summary>
        /// <returns></returns>
        public bool HasLinkedSubEnt()
        {
            // Checks this solid's own LinkedSubEnt. The Add methods with linked set store bodies
            // on the top solid, not on the level where they were called.
            return LinkedSubEnt != null;
        }

        //--------------

        // Для подрезаний
        /// <summary>
        /// Создать новый элемент подрезания
        /// </summary>
        public void GetNewOpeningElement(bool isCutOptionProfile)
        {
            // Each call appends a new opening whose parameters default to the IFC opening element
            // type, optionally flagged as a cutting profile. GetOpeningParams and
            // GetOpeningSubEnts then address this last entry.
            _openings.Add(new ParametricSolidEntity());
            _openings.Last().Params.ifcTypeDefault = IfcSharedEnums.IfcTypeEnum.IfcOpeningElement;
            if (isCutOptionProfile)
                _openings.Last().Params.isCuttingProfile = true;
        }

        // Для модификаторов 
        /// <summary>
        /// Создать новый модификатор
        /// </summary>
        public void GetNewModifier()
        {
            // Appends a modifier entry with default parameters; the modifier accessors address the
            // last one.
            _modifiers.Add(new ParametricSolidEntity());
        }

        // Получить параметры подрезания
        /// <summary>
        /// Получить параметры подрезания
        /// </summary>
        /// <returns></returns>
        public ManagedEntityParams GetOpeningParams()
        {
            // Uses LINQ Last(), so a call before any GetNewOpeningElement throws
            // InvalidOperationException.
            return _openings.Last().Params;
        }

        // Получить параметры модификатора
        /// <summary>
        /// Получить параметры модификатора
        /// </summary>
        /// <returns></returns>
        public ManagedEntityParams GetModifierParams()
        {
            // Throws InvalidOperationException if GetNewModifier has not been called yet.
            return _modifiers.Last().Params;
        }

        // Получить подтела подрезаний
        /// <summary>
        /// Получить подтела подрезаний
        /// </summary>
        /// <returns></returns>
        public ManagedParametricSolid GetOpeningSubEnts()
        {
            // Returns the nested solid of the latest opening; bodies added to it belong to that
            // opening only.
            return _openings.Last().SubEnts;
        }

        // Получить подтела модификаторов
        /// <summary>
        /// Получить подтела модификаторов
        /// </summary>
        /// <returns></returns>
        public ManagedParametricSolid GetModifierSubEnts()
        {
            // Returns the nested solid of the latest modifier; it throws InvalidOperationException
            // when no modifier exists.
            return _modifiers.Last().SubEnts;
        }

        /// <summary>
        /// Удалить все подтела
        /// </summary>
        public void Clear()
        {
            // Empties only this level's list. Openings, modifiers, open sub-entities, the linked
            // body and flags are kept.
            _subEntArray.Clear();
        }

        /// <summary>
        /// Удалить подтела для Spaces
        /// </summary>
        public void DeleteForSpace()
        {
            // Keeps only the groups at this level and drops every other kind.
            _subEntArray.RemoveAll(s => !(s is ParametricGroup));
        }

        //---------------
        // Коллекция подтел
        private List<ParametricSubEnt> _subEntArray;

        // Коллекция подтел-кривых
        private ManagedCurveSegmentArray _subEntCurvesArray;

        /// <summary>
        /// Данные о подрезаниях
        /// </summary>
        internal List<ParametricSolidEntity> _openings;

        /// <summary>
        /// Данные о модификаторах
        /// </summary>
        internal List<ParametricSolidEntity> _modifiers;

        // внешние точки профиля MS-металлоконструкции
        public XbimPoint3D MetalProductStartPoint;

        /// <summary>
        /// Set by SetMetalProductBaseLine in the pMatrix frame; it is zero after a failed search.
        /// </summary>
        public XbimPoint3D MetalProductEndPoint;

        /// <summary>
        /// Taken from the main body's reference and mapped through pMatrix; it is zero after a
        /// failed search.
        /// </summary>
        public XbimVector3D MetalProductReference;

        //---------------------------

        // матрица базовой точки подтелов
        internal XbimMatrix3D entMatrix;
    }
}
