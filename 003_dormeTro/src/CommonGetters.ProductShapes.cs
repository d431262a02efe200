/*
 * Builds solids for cone and pyramid sub-entities, plus the shape, mapping and placement entities
 * that attach representations to products. The Process methods derive a placement and profiles
 * from the sub-entity and create a cone or tapered extrusion. They then shade it, wrap it through
 * GetMirroredSubEnt when mirrored, and append it to the caller's list.
 * GetIfcProductDefinitionShape reuses an existing shape where it can. For a reflected or scaled
 * entity, it shares a representation through a representation map with a transformation operator;
 * otherwise it wraps the representations directly. Most getters search the model before creating,
 * the New methods always create, and under IFC2x3 the shape and placement getters always create
 * IFC2x3 entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Common.Geometry;
using Xbim.Common.Step21;

namespace dormeTro 
{
    public partial class CommonGetters
    {
        internal static string ProcessParametricCone(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            ParametricCone pSubEnt = subEnt as ParametricCone;
            var axis2Placement = GetIfcAxis2Placement3D(model, subEnt.Origin, subEnt.Normal, subEnt.Reference);
            IIfcRepresentationItem sweptSolid = null;
            // Without offsets the cone is upright. A zero Radius2 puts the apex at the top, a zero
            // Radius puts it at the bottom, and two non-zero radii give a tapered extrusion
            // between them. When both radii are zero, the first branch is taken.
            if (pSubEnt.XOffset == 0 && pSubEnt.YOffset == 0)
            {
                if (pSubEnt.Radius2 == 0)
                {
                    sweptSolid = GetIfcRightCircularCone(model, axis2Placement, pSubEnt.Radius, pSubEnt.Height);
                    IfcManagedExporter.SetSurfaceShading(model, ref sweptSolid, subEnt.Color, subEnt.Transparency);
                }
                else if (pSubEnt.Radius == 0)
                {
                    // To put the apex at the bottom, the placement moves up by Height along the
                    // normal and its axis is reversed, so the base of radius Radius2 sits at the
                    // top. Example: origin (0,0,0), normal (0,0,1) and height 5 give origin
                    // (0,0,5) and axis (0,0,-1).
                    XbimPoint3D newOrigin = subEnt.Origin + subEnt.Normal.Normalized() * pSubEnt.Height; 
                    axis2Placement = GetIfcAxis2Placement3D(model, newOrigin, subEnt.Normal.Negated(), subEnt.Reference);
                    sweptSolid = GetIfcRightCircularCone(model, axis2Placement, pSubEnt.Radius2, pSubEnt.Height);
                    IfcManagedExporter.SetSurfaceShading(model, ref sweptSolid, subEnt.Color, subEnt.Transparency);
                }
                else
                {
                    var extProfile = GetIfcCircleProfileDef(model, IfcProfileTypeEnum.AREA, new IfcLabel("ParSolidProfile"), GetZeroIfcAxis2Placement2D(model), pSubEnt.Radius);
                    var sketchProfile = GetIfcCircleProfileDef(model, IfcProfileTypeEnum.AREA, new IfcLabel("ParSolidProfile"), GetZeroIfcAxis2Placement2D(model), pSubEnt.Radius2);
                    // The extrusion runs along local Z of the placement, which already follows the
                    // sub-entity normal.
                    IIfcDirection zAxis = GetIfcDirection(model, 0, 0, 1);
                    sweptSolid = GetIfcExtrudedAreaSolidTapered(model, extProfile, sketchProfile, axis2Placement, zAxis, pSubEnt.Height);
                    IfcManagedExporter.SetSurfaceShading(model, ref sweptSolid, subEnt.Color, subEnt.Transparency);
                }
            }
            else
            {
                // радиус профиля должен быть больше нуля: острую вершину наклонного конуса задаёт наименьший радиус модели
                var bottomProfile = GetIfcCircleProfileDef(model, IfcProfileTypeEnum.AREA, new IfcLabel("ParSolidProfile"), GetZeroIfcAxis2Placement2D(model), Math.Max(pSubEnt.Radius, model.ModelFactors.Precision));
                var topProfile = GetIfcCircleProfileDef(model, IfcProfileTypeEnum.AREA, new IfcLabel("ParSolidProfile"), GetZeroIfcAxis2Placement2D(model), Math.Max(pSubEnt.Radius2, model.ModelFactors.Precision));
                // An oblique cone is extruded along the vector from base centre to top centre.
                // Example: offsets (3, 0) with height 4 give depth 5 and direction (0.6, 0, 0.8)
                // in the placement's coordinates.
                XbimVector3D zDir = new XbimPoint3D(pSubEnt.XOffset, pSubEnt.YOffset, pSubEnt.Height) - new XbimPoint3D(0, 0, 0);
                Double depth = zDir.Length;
                zDir = zDir.Normalized();
                IIfcDirection zAxis = GetIfcDirection(model, zDir.X, zDir.Y, zDir.Z);
                sweptSolid = GetIfcExtrudedAreaSolidTapered(model, bottomProfile, topProfile, axis2Placement, zAxis, depth);
                IfcManagedExporter.SetSurfaceShading(model, ref sweptSolid, subEnt.Color, subEnt.Transparency);
            }
            // A mirrored sub-entity is wrapped by GetMirroredSubEnt with its msCoordMatr, and only
            // the wrapped item is added.
            if (subEnt.IsMirrored)
                items.Add(GetMirroredSubEnt(model, sweptSolid, subEnt.msCoordMatr));
            else
                items.Add(sweptSolid);
            return SweptSolid;
        }

        internal static string ProcessParametricPyramid(IfcStore model, ParametricSubEnt subEnt, List<IIfcRepresentationItem> items)
        {
            ParametricPyramid pSubEnt = subEnt as ParametricPyramid;
            // Any zero length or width returns an empty string and adds no item, unlike the other
            // Process methods, which return SweptSolid.
            if (pSubEnt.Length == 0 || pSubEnt.Width == 0 || pSubEnt.Length2 == 0 || pSubEnt.Width2 == 0)
                return "";
            XbimPoint3D orig = subEnt.Origin;
            // The rectangle profiles are centred on their placement. The placement is therefore
            // shifted from the sub-entity origin by half the larger length along the reference,
            // and by half the larger width along normal × reference, the placement's Y axis.
            // Example: lengths 4 and 2 with widths 6 and 3 give a shift of 2 and 3, leaving the
            // origin at a corner of the larger rectangle.
            Double halfLength = Math.Max(pSubEnt.Length, pSubEnt.Length2) * 0.5;
            XbimPoint3D posCenter = orig + halfLength * subEnt.Reference.Normalized();
            var widthDirection = subEnt.Reference.CrossProduct(subEnt.Normal).Negated();
            posCenter = posCenter + Math.Max(pSubEnt.Width, pSubEnt.Width2) * 0.5 * widthDirection.Normalized();
            var axis2Placement = GetIfcAxis2Placement3D(model, posCenter, subEnt.Normal, subEnt.Reference);
            IIfcDirection zAxis = GetIfcDirection(model, 0, 0, 1);
            var bottomProfile = GetIfcRectangleProfileDef(model, IfcProfileTypeEnum.AREA, new IfcLabel("ParSolidProfile"), GetZeroIfcAxis2Placement2D(model), pSubEnt.Length, pSubEnt.Width);
            var topProfile = GetIfcRectangleProfileDef(model, IfcProfileTypeEnum.AREA, new IfcLabel("ParSolidProfile"), GetZeroIfcAxis2Placement2D(model), pSubEnt.Length2, pSubEnt.Width2);
            Double depth = pSubEnt.Height;
            // Offsets tilt the extrusion as for the oblique cone. Depth becomes the length of
            // (XOffset, YOffset, Height) and the direction its unit vector; otherwise the solid
            // goes straight along local Z by Height.
            if (pSubEnt.XOffset != 0 || pSubEnt.YOffset != 0)
            {
                XbimVector3D zDir = new XbimPoint3D(pSubEnt.XOffset, pSubEnt.YOffset, pSubEnt.Height) - new XbimPoint3D(0, 0, 0);
                depth = zDir.Length;
                zDir = zDir.Normalized();
                zAxis = GetIfcDirection(model, zDir.X, zDir.Y, zDir.Z);
            }
            IIfcRepresentationItem sweptsolid = GetIfcExtrudedAreaSolidTapered(model, bottomProfile, topProfile, axis2Placement, zAxis, depth);
            IfcManagedExporter.SetSurfaceShading(model, ref sweptsolid, subEnt.Color, subEnt.Transparency);
            if (subEnt.IsMirrored)
                items.Add(GetMirroredSubEnt(model, sweptsolid, subEnt.msCoordMatr));
            else
                items.Add(sweptsolid);
            return SweptSolid;
        }

        /// <summary>
        /// Creates new IfcCsgSolid without check existing.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="treeRootExpression"></param>
        /// <returns></returns>
        internal static IIfcCsgSolid NewIfcCsgSolid(IfcStore model, IIfcCsgSelect treeRootExpression)
        {
            // Always adds a new solid, even when one with the same root expression already exists;
            // GetIfcCsgSolid is the reusing variant.
            return CreateNewElement<IIfcCsgSolid, Xbim.Ifc4.GeometricModelResource.IfcCsgSolid>(model,
                    csgSolid =>
                    {
                        csgSolid.TreeRootExpression = treeRootExpression;
                    }
                );
        }

        /// <summary>
        /// Gets existing IfcCsgSolid or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="treeRootExpression"></param>
        /// <returns></returns>
        internal static IIfcCsgSolid GetIfcCsgSolid(IfcStore model, IIfcCsgSelect treeRootExpression)
        {
            IIfcCsgSolid entity = GetEntity<IIfcCsgSolid>(model,
                (solid) =>
                {
                    // Reuse is decided by reference on the root expression alone.
                    return solid.TreeRootExpression == treeRootExpression;
                });
            if (entity == null)
            {
                return NewIfcCsgSolid(model, treeRootExpression);
            }

            return entity;
        }

        /// <summary>
        /// Gets existing IfcBlock or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="position"></param>
        /// <param name="xLength"></param>
        /// <param name="yLength"></param>
        /// <param name="zLength"></param>
        /// <returns></returns>
        internal static IIfcBlock GetIfcBlock(IfcStore model, IIfcAxis2Placement3D position, double xLength, double yLength, double zLength)
        {
            IIfcBlock entity = GetEntity<IIfcBlock>(model,
                (block) =>
                {
                    // The position is compared by reference and the lengths by exact double
                    // equality, so lengths differing only by rounding create a second block.
                    return block.Position == position && block.XLength == xLength && block.YLength == yLength && block.ZLength == zLength;
                });
            if (entity == null)
            {
                entity = CreateNewElement<IIfcBlock, Xbim.Ifc4.GeometricModelResource.IfcBlock>(model,
                        block =>
                        {
                            block.Position = position;
                            block.XLength = xLength;
                            block.YLength = yLength;
                            block.ZLength = zLength;
                        }
                    );
            }

            return entity;
        }

        /// <summary>
        /// Gets existing IfcRightCircularCylinder or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="position"></param>
        /// <param name="height"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        internal static IIfcRightCircularCylinder GetIfcRightCircularCylinder(IfcStore model, IIfcAxis2Placement3D position, double height, double radius)
        {
            IIfcRightCircularCylinder entity = GetEntity<IIfcRightCircularCylinder>(model,
                (cyl) =>
                {
                    // Same matching as for blocks: position by reference, height and radius by
                    // exact equality.
                    return cyl.Position == position && cyl.Height == height && cyl.Radius == radius;
                });
            if (entity == null)
            {
                entity = CreateNewElement<IIfcRightCircularCylinder, Xbim.Ifc4.GeometricModelResource.IfcRightCircularCylinder>(model,
                        cyl =>
                        {
                            cyl.Position = position;
                            cyl.Height = height;
                            cyl.Radius = radius;
                        }
                    );
            }

            return entity;
        }

        /// <summary>
        /// Veryfies against tolerance if any scale factor differs from 1
        /// </summary>
        /// <param name="entityParams"></param>
        /// <returns></returns>
        internal static bool IsEntityScaled(ManagedEntityParams entityParams)
        {
             // Each factor is checked on its own against 1. For example, factors (1, 1, -1) count
             // as scaled, since -1 differs from 1 by 2.
             return Math.Abs(1 - entityParams.scaleFactors.X) > tolerance || Math.Abs(1 - entityParams.scaleFactors.Y) > tolerance || Math.Abs(1 - entityParams.scaleFactors.Z) > tolerance;
        }

        /// <summary>
        /// Veryfies against tolerance if scale factors differes from each other
        /// </summary>
        /// <param name="entityParams"></param>
        /// <returns></returns>
        internal static bool IsEntityNonUniformScaled(ManagedEntityParams entityParams)
        {
            // Only X against Y and Y against Z are compared. X and Z may therefore differ by up to
            // twice the tolerance and still count as uniform, in which case only the X factor is
            // used.
            return Math.Abs(entityParams.scaleFactors.X - entityParams.scaleFactors.Y) > tolerance || Math.Abs(entityParams.scaleFactors.Y - entityParams.scaleFactors.Z) > tolerance;
        }

        /// <summary>
        /// Gets existing IfcProductDefinitionShape or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shapeRepresentationList"></param>
        /// <param name="entityParams"></param>
        /// <param name="arrBrepRepItems"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape GetIfcProductDefinitionShape(IfcStore model, List<IIfcShapeRepresentation> shapeRepresentationList, ManagedEntityParams entityParams, List<IIfcFacetedBrep> arrBrepRepItems = null)
        {
            // Reflection or any scale routes the representations through a representation map and
            // a mapped item with a transformation operator; otherwise they are attached directly
            // or reused.
            bool bScaled = IsEntityScaled(entityParams);
            if (entityParams.reflection || bScaled) // if reflection OR Scale
            {
                IIfcCartesianTransformationOperator3D operator3D = null;
                if (bScaled) // with Scaling
                {
                    // With scaling, reflection is expressed by a negative Y axis in the operator;
                    // reflection without scaling uses the separate reflection operator.
                    IIfcDirection YDir = (entityParams.reflection) ? GetNegativeYDir(model) : GetPositiveYDir(model);
                    if (!IsEntityNonUniformScaled(entityParams)) // uniform scale
                    {
                        // Uniform scaling passes only the X factor.
                        operator3D = GetIfcCartesianTransformationOperator3D(model, GetPositiveXDir(model), YDir, GetPositiveZDir(model), GetZeroPoint(model), entityParams.scaleFactors.X);
                    }
                    else
                    {
                        operator3D = GetIfcCartesianTransformationOperator3DnonUniform(model, GetPositiveXDir(model), YDir, GetPositiveZDir(model), GetZeroPoint(model), entityParams.scaleFactors.X, entityParams.scaleFactors.Y, entityParams.scaleFactors.Z);
                    }
                }
                else
                {
                    operator3D = GetReflectionOperator3D(model);   
                }
                IIfcRepresentationMap map = null;
                // Only the first representation that already has a map is considered. Under IFC2x3
                // that map is kept as is. Otherwise, a product shape already built from that map
                // and this operator is returned; if there is none, the map is kept.
                foreach (IIfcShapeRepresentation shRep in shapeRepresentationList)
                {
                    map = GetMapByRepresentation(model, shRep);
                    if (map != null)
                    {
                        if (model.SchemaVersion == XbimSchemaVersion.Ifc2X3)
                        {
                            break; // break if IFC2x3
                        }
                        else // IfcManagedExporter.IfcSchemaVersion == XbimSchemaVersion.Ifc4 || XbimSchemaVersion.Ifc4x3
                        {
                            var nextShape = GetProductDefinitionShapeByMapAndOperator(model, map, operator3D);
                            if (nextShape != null) // if not null -> return
                            {
                                return nextShape;
                            }
                            else
                                break;
                        }
                    }
                }
                IIfcShapeRepresentation rep = null;
                // With no map, the first representation is used, so the list must not be empty
                // here. If a product already uses it, a copy with the same items, identifier and
                // type is made, so the new map gets a representation of its own.
                if (map == null)
                {
                    rep = shapeRepresentationList[0];
                    if (IsRepresentationUsedByProduct(model, rep))
                    {
                        string repId = rep.RepresentationIdentifier.HasValue ? (string)rep.RepresentationIdentifier.Value : null;
                        string repType = rep.RepresentationType.HasValue ? (string)rep.RepresentationType.Value : null;
                        rep = NewIfcShapeRepresentation(model, rep.Items.ToArray(), repId, repType);
                    }
                    map = NewIfcRepresentationMap(model, GetZeroIfcAxis2Placement3D(model), rep);
                }
                IIfcMappedItem mapItem = NewIfcMappedItem(model, map, operator3D);
                // Extra brep items go into one representation built with the Body and SolidModel
                // constants, next to the mapped item. The mapped item is left out when its mapped
                // representation has no items.
                if (arrBrepRepItems != null && arrBrepRepItems.Count > 0)
                {
                    List<IIfcRepresentationItem > arrRepItems = new List<IIfcRepresentationItem >();
                    if (mapItem.MappingSource.MappedRepresentation.Items.Count > 0)
                    {
                        arrRepItems.Add(mapItem); // only if map RepresentationItems is not empty
                    }
                    arrRepItems.AddRange(arrBrepRepItems);
                    IIfcShapeRepresentation rep2 = NewIfcShapeRepresentation(model, arrRepItems.ToArray(), Body, SolidModel);
                    return NewIfcProductDefinitionShape(model, rep2);
                }
                else
                {
                    // Without extra breps, the product shape holds one representation containing
                    // only the mapped item.
                    rep = NewIfcShapeRepresentation(model, new IIfcMappedItem[] { mapItem }, Body, "MappedRepresentation");
                    return NewIfcProductDefinitionShape(model, rep);
                }
            }
            else // if NOT reflection NOR Scale
            {
                // Outside IFC2x3, an existing product shape whose first representation is one of
                // the given ones is returned unchanged.
                if (model.SchemaVersion != XbimSchemaVersion.Ifc2X3)
                {
                    IIfcProductDefinitionShape productDefinitionShape = null;
                    foreach (IIfcShapeRepresentation shRep in shapeRepresentationList)
                    {
                        productDefinitionShape = GetExistingIfcProductDefinitionShape(model, shRep);
                        if (productDefinitionShape != null)
                        {
                            return productDefinitionShape;
                        }
                    }
                }
                IIfcShapeRepresentation repr = null;
                // If any representation is not used by a map, a new shape holds the whole list
                // unchanged. Only when every one is used by a map is the last one copied, with the
                // same items, identifier and type, and wrapped alone; this step expects a
                // non-empty list.
                foreach (IIfcShapeRepresentation shRep in shapeRepresentationList)
                {
                    if (!IsRepresentationUsedByMap(model, shRep))
                    {
                        return NewIfcProductDefinitionShape(model, shapeRepresentationList); // strictly return if shRep is not used by map (schema i2x3 or other)
                    }
                    else
                    {
                        repr = shRep;
                    }
                }
                string reprId = repr.RepresentationIdentifier.HasValue ? (string)repr.RepresentationIdentifier.Value : null;
                string reprType = repr.RepresentationType.HasValue ? (string)repr.RepresentationType.Value : null;
                repr = NewIfcShapeRepresentation(model, repr.Items.ToArray(), reprId, reprType);
                
                return NewIfcProductDefinitionShape(model, repr);
            }
        }

        /// <summary>
        /// Creates mapped item with respect to extended assembly part transform 
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shapeRepresentationList"></param>
        /// <param name="entityParams"></param>
        /// <returns></returns>
        internal static IIfcMappedItem getMappedItemForAssemblyPart(IfcStore model, List<IIfcShapeRepresentation> shapeRepresentationList, ManagedEntityParams entityParams)
        {          
            // The operator places the mapped geometry at the entity position, with X axis vX, Z
            // axis vZ and Y axis vZ × vX, applying the three scale factors separately. Example: vX
            // (1,0,0) and vZ (0,0,1) give Y (0,1,0).
            var translPnt = GetIfcCartesianPoint(model, entityParams.position.X, entityParams.position.Y, entityParams.position.Z, false);
            var vDir = GetIfcDirection(model, entityParams.vX.X, entityParams.vX.Y, entityParams.vX.Z);
            XbimVector3D vYDir = entityParams.vZ.CrossProduct(entityParams.vX);
            var vYDir3D = GetIfcDirection(model, vYDir.X, vYDir.Y, vYDir.Z);
            var vZDir3D = GetIfcDirection(model, entityParams.vZ.X, entityParams.vZ.Y, entityParams.vZ.Z);
            var operator3D = GetIfcCartesianTransformationOperator3DnonUniform
                (
                 model,
                 vDir,
                 vYDir3D,
                 vZDir3D,
                 translPnt,
                 entityParams.scaleFactors.X,
                 entityParams.scaleFactors.Y,
                 entityParams.scaleFactors.Z
                );
            // Only the first representation is mapped, from the zero placement; an empty list
            // passes null to the map getter.
            var repMap = GetIfcRepresentationMap(model, GetZeroIfcAxis2Placement3D(model), shapeRepresentationList.FirstOrDefault());
            return NewIfcMappedItem(model, repMap, operator3D);
        }

        /// <summary>
        /// Creates new IfcProductDefinitionShape without check existing.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shapeRepresentation"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape NewIfcProductDefinitionShape(IfcStore model, IIfcShapeRepresentation shapeRepresentation)
        {
            return CreateNewElement<IIfcProductDefinitionShape, Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape>(model,
                    shape =>
                    {
                        // The first representation added here is the one that
                        // GetExistingIfcProductDefinitionShape matches on later.
                        shape.Representations.Add(shapeRepresentation);
                    }
                );
        }

        /// <summary>
        /// Creates new IfcProductDefinitionShape without check existing.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shapeRepresentationList"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape NewIfcProductDefinitionShape(IfcStore model, List<IIfcShapeRepresentation> shapeRepresentationList)
        {
            return CreateNewElement<IIfcProductDefinitionShape, Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape>(model,
                    shape =>
                    {
                        shape.Representations.AddRange(shapeRepresentationList);
                    }
                );
        }

        /// <summary>
        /// Gets existing IfcProductDefinitionShape or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shapeRepresentation"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape GetIfcProductDefinitionShape(IfcStore model, IIfcShapeRepresentation shapeRepresentation)
        {
            // Under IFC2x3 a new IFC2x3 shape is always created, and the representation is cast to
            // the IFC2x3 representation type.
            if (model.SchemaVersion == XbimSchemaVersion.Ifc2X3)
            {
                return CreateNewElementEx<Xbim.Ifc2x3.RepresentationResource.IfcProductDefinitionShape>(model,
                        shape =>
                        {
                            shape.Representations.Add((Xbim.Ifc2x3.RepresentationResource.IfcRepresentation)shapeRepresentation);
                        }
                    );
            }

            // A shape is reused only when this representation is its first one, compared by
            // reference.
            IIfcProductDefinitionShape entity = GetEntity<IIfcProductDefinitionShape>(model,
                (shape) =>
                {
                    return shape.Representations.FirstOrDefault() == shapeRepresentation;
                });
            if (entity == null)
            {
                return NewIfcProductDefinitionShape(model, shapeRepresentation);
            }

            return entity;
        }

        /// <summary>
        /// Gets existing IfcProductDefinitionShape.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="shapeRepresentation"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape GetExistingIfcProductDefinitionShape(IfcStore model, IIfcShapeRepresentation shapeRepresentation)
        {
            return GetEntity<IIfcProductDefinitionShape>(model,
                (shape) =>
                {
                    return shape.Representations.FirstOrDefault() == shapeRepresentation;
                });
        }

        /// <summary>
        /// Gets existing IfcProductDefinitionShape or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape GetIfcProductDefinitionShape(IfcStore model, string name, string description)
        {
            if (model.SchemaVersion == XbimSchemaVersion.Ifc2X3)
            {
                return CreateNewElementEx<Xbim.Ifc2x3.RepresentationResource.IfcProductDefinitionShape>(model,
                        shape =>
                        {
                            shape.Name = name;
                            shape.Description = description;
                        }
                    );
            }

            // Outside IFC2x3, the name and description must both match for reuse; otherwise a
            // shape is created with them.
            IIfcProductDefinitionShape entity = GetExistingIfcProductDefinitionShape(model, name, description);
            if (entity == null)
            {
                entity = CreateNewElement<IIfcProductDefinitionShape, Xbim.Ifc4.RepresentationResource.IfcProductDefinitionShape>(model,
                        shape =>
                        {
                            shape.Name = name;
                            shape.Description = description;
                        }
                    );
            }

            return entity;
        }

        /// <summary>
        /// Gets existing IfcProductDefinitionShape.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        internal static IIfcProductDefinitionShape GetExistingIfcProductDefinitionShape(IfcStore model, string name, string description)
        {
            return GetEntity<IIfcProductDefinitionShape>(model,
                (shape) =>
                {
                    // The strings are converted to IfcLabel and IfcText before comparison, so
                    // matching is by value rather than by reference.
                    return shape.Name == (IfcLabel)name && shape.Description == (IfcText)description;
                });
        }

        /// <summary>
        /// Gets existing IfcLocalPlacement or new, if needed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="relativePlacement"></param>
        /// <param name="placementRelTo"></param>
        /// <returns></returns>
        internal static IIfcLocalPlacement GetIfcLocalPlacement(IfcStore model, IIfcAxis2Placement3D relativePlacement, IIfcObjectPlacement placementRelTo = null)
        {
            // Under IFC2x3 a new placement is always created, with both arguments cast to their
            // IFC2x3 types.
            if (model.SchemaVersion == XbimSchemaVersion.Ifc2X3)
            {
                return CreateNewElementEx<Xbim.Ifc2x3.GeometricConstraintResource.IfcLocalPlacement>(model,
                        locPl =>
                        {
                            locPl.RelativePlacement = (Xbim.Ifc2x3.GeometryResource.IfcAxis2Placement)relativePlacement;
                            locPl.PlacementRelTo = (Xbim.Ifc2x3.GeometricConstraintResource.IfcObjectPlacement)placementRelTo;
                        }
                    );
            }

            // Reuse requires an equal relative placement and the same parent placement by
            // reference, so a placement without a parent only matches another placement without
            // one.
            IIfcLocalPlacement entity = GetEntity<IIfcLocalPlacement>(model,
                (locPl) =>
                {
                    return locPl != null && locPl.RelativePlacement != null && locPl.RelativePlacement.Equals(relativePlacement) && locPl.PlacementRelTo == placementRelTo; // not entity.PlacementRelTo?.Equals(placementRelTo) since placementRelTo can be null
                });
            if (entity == null)
            {
                entity = CreateNewElement<IIfcLocalPlacement, Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement>(model,
                        locPl =>
                        {
                            locPl.RelativePlacement = relativePlacement;
                            locPl.PlacementRelTo = placementRelTo;
                        }
                    );
            }

            return entity;
        }
        
        /// <summary>
        /// Creates new IfcLocalPlacement without check existing.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="position"></param>
        /// <param name="vZ"></param>
        /// <param name="vX"></param>
        /// <returns></returns>
        internal static IIfcLocalPlacement NewIfcLocalPlacement(IfcStore model, XbimPoint3D position, XbimVector3D vZ, XbimVector3D vX)
        {
            // The axis placement comes from its getter and may be shared, but the local placement
            // itself is always new and has no parent placement.
            IIfcAxis2Placement3D placement = GetIfcAxis2Placement3D(model, position, vZ, vX);
            return CreateNewElement<IIfcLocalPlacement, Xbim.Ifc4.GeometricConstraintResource.IfcLocalPlacement>(model,
                    result =>
                    {
                        result.RelativePlacement = placement;
                    }
                );
        }

    }
}
