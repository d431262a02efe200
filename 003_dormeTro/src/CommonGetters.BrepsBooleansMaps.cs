/*
 * Geometry and topology helpers for an xbim model: closed shells, faceted breps, planes,
 * half-space solids, Boolean results, representation maps, mapped items, transformation operators,
 * grids and void relations. Get* methods other than GetCoordinateGrid and GetIfcRelVoidsElement
 * search the model with GetEntity for an entity whose attributes equal the arguments and fall back
 * to creation. New* methods create through CreateNewElement on every call, as do GetCoordinateGrid
 * and GetIfcRelVoidsElement. Entity arguments are compared with ==, which for these interface
 * types is reference equality, so equal-looking geometry held in different instances is not
 * reused. GetReflectedShapeRepresentation chains several of these helpers to wrap a representation
 * in a mirrored mapped item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common.Step21;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.ProductExtension;

using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.TopologyResource;
using Xbim.IO;

namespace dormeTro
{
    public partial class CommonGetters
    {
        #region Objects Getters and Creators

        #region TopologyRepresentation
        internal static IIfcClosedShell GetIfcClosedShell(IfcStore model,IIfcFace[] faces)
        {
            // SequenceEqual requires the same faces in the same order, so the same faces in
            // another order produce a new shell. An empty array matches a shell with no faces.
            IIfcClosedShell result = GetEntity<IIfcClosedShell>(model, shell => shell.CfsFaces.SequenceEqual(faces));

            if (result is null)
            {
                result = CreateNewElement<IIfcClosedShell, IfcClosedShell>(model, ent =>
                {
                    ent.CfsFaces.AddRange(faces);
                });
            }

            return result;
        }
        #endregion TopologyRepresentation


        #region ProductExtension
        /// <summary>
        /// No lookup is done: every call adds a new grid with the given predefined type, placement,
        /// representation and U and V axes.
        /// </summary>
        internal static IIfcGrid GetCoordinateGrid(IfcStore model, IfcGridTypeEnum type,IIfcObjectPlacement objPlcm, IIfcProductRepresentation represenation, string name, List<IIfcGridAxis> uAxes, List<IIfcGridAxis> vAxes)
        {
            return CreateNewElement<IIfcGrid, IfcGrid>(model, ent =>
            {
                ent.PredefinedType = type;
                ent.Name = name;
                ent.UAxes.AddRange(uAxes);
                ent.VAxes.AddRange(vAxes);
                ent.ObjectPlacement = objPlcm;
                ent.Representation = represenation;
            });
        }
        #endregion
        #region TopologyRepresentation

        internal static IIfcClosedShell GetIfcClosedShell(IfcStore model,List<IIfcFace> faces)
        {
            // This List overload uses the same order-sensitive matching as the array version
            // above.
            IIfcClosedShell result = GetEntity<IIfcClosedShell>(model, shell => shell.CfsFaces.SequenceEqual(faces));

            if (result is null)
            {
                result = CreateNewElement<IIfcClosedShell, IfcClosedShell>(model, ent =>
                {
                    ent.CfsFaces.AddRange(faces);
                });
            }

            return result;
        }
        #endregion TopologyRepresentation

        #region GeometricModelResource
        internal static IIfcFacetedBrep NewIfcFacetedBrep(IfcStore model,IIfcClosedShell shell)
        {
            // Always creates a new brep. GetIfcFacetedBrep below first tries to reuse one with the
            // same outer shell.
            return CreateNewElement<IIfcFacetedBrep, IfcFacetedBrep>(model, result =>
            {
                result.Outer = shell;
            });
        }

        internal static IIfcFacetedBrep GetIfcFacetedBrep(IfcStore model, IIfcClosedShell shell)
        {
            IIfcFacetedBrep result = GetEntity<IIfcFacetedBrep>(model, brep => brep.Outer == shell);

            return result ?? NewIfcFacetedBrep(model, shell);
        }
        #endregion GeometricModelResource

        #region GeometryResource

        internal static IIfcPlane GetIfcPlane(IfcStore model, IIfcAxis2Placement3D position)
        {
            // Reuses a plane only when it holds this exact placement instance.
            IIfcPlane result = GetEntity<IIfcPlane>(model, plane => plane.Position == position);

            if (result is null)
            {
                result = CreateNewElement<IIfcPlane, IfcPlane>(model, ent =>
                {
                    ent.Position = position;
                });
            }

            return result;
        }
        #endregion GeometryResource

        #region GeometricModelResource

        internal static IIfcHalfSpaceSolid GetIfcHalfSpaceSolid(IfcStore model, IIfcSurface baseSurface, bool agreementFlag = true)
        {
            // Both the surface and the agreement flag must match, so the same surface with
            // opposite flags yields two separate solids. The flag defaults to true.
            IIfcHalfSpaceSolid result = GetEntity<IIfcHalfSpaceSolid>(model, solid => solid.BaseSurface == baseSurface && solid.AgreementFlag == agreementFlag);

            if (result is null)
            {
                result = CreateNewElement<IIfcHalfSpaceSolid, IfcHalfSpaceSolid>(model, ent =>
                {
                    ent.BaseSurface = baseSurface;
                    ent.AgreementFlag = agreementFlag;
                });
            }

            return result;
        }

        internal static IIfcBooleanClippingResult GetIfcBooleanClippingResult(IfcStore model ,IIfcBooleanOperand firstOperand, IIfcBooleanOperand secondOperand, IfcBooleanOperator boolOperator = IfcBooleanOperator.DIFFERENCE)
        {
            // The two operands and the operator must all match. The operator defaults to
            // DIFFERENCE.
            IIfcBooleanClippingResult result = GetEntity<IIfcBooleanClippingResult>(model, res => res.FirstOperand == firstOperand && res.SecondOperand == secondOperand && res.Operator == boolOperator);

            if (result is null)
            {
                result = CreateNewElement<IIfcBooleanClippingResult, IfcBooleanClippingResult>(model, ent =>
                {
                    ent.FirstOperand = firstOperand;
                    ent.SecondOperand = secondOperand;
                    ent.Operator = boolOperator;
                });
            }

            return result;
        }

        internal static IIfcBooleanResult NewIfcBooleanResult(IfcStore model ,IIfcBooleanOperand firstOperand, IIfcBooleanOperand secondOperand, IfcBooleanOperator boolOperator = IfcBooleanOperator.DIFFERENCE)
        {
            return CreateNewElement<IIfcBooleanResult, IfcBooleanResult>(model, ent =>
            {
                ent.FirstOperand = firstOperand;
                ent.SecondOperand = secondOperand;
                ent.Operator = boolOperator;
            });
        }

        internal static IIfcBooleanResult GetIfcBooleanResult(IfcStore model, IIfcBooleanOperand firstOperand, IIfcBooleanOperand secondOperand, IfcBooleanOperator boolOperator = IfcBooleanOperator.DIFFERENCE)
        {
            // Reuses a Boolean result with the same two operand instances and operator, and
            // otherwise delegates to NewIfcBooleanResult.
            IIfcBooleanResult result = GetEntity<IIfcBooleanResult>(model, res => res.FirstOperand == firstOperand && res.SecondOperand == secondOperand && res.Operator == boolOperator);

            return result ?? NewIfcBooleanResult(model, firstOperand, secondOperand, boolOperator);
        }

        #endregion GeometricModelResource

        #region GeometryResource

        internal static IIfcRepresentationMap NewIfcRepresentationMap(IfcStore model, IfcAxis2Placement mappingOrigin, IIfcRepresentation mappedRepresentation)
        {
            return CreateNewElement<IIfcRepresentationMap, IfcRepresentationMap>(model, ent =>
            {
                ent.MappingOrigin = mappingOrigin;
                ent.MappedRepresentation = mappedRepresentation;
            });
        }

        internal static IIfcRepresentationMap GetIfcRepresentationMap(IfcStore model, IfcAxis2Placement mappingOrigin, IIfcRepresentation mappedRepresentation)
        {
            // A map is reused only when both the origin placement and the mapped representation
            // are the same instances.
            IIfcRepresentationMap result = GetEntity<IIfcRepresentationMap>(model, map => map.MappingOrigin == mappingOrigin && map.MappedRepresentation == mappedRepresentation);

            return result ?? NewIfcRepresentationMap(model, mappingOrigin, mappedRepresentation);

        }

        internal static IIfcMappedItem NewIfcMappedItem(IfcStore model, IIfcRepresentationMap mappingSource, IIfcCartesianTransformationOperator3D mappingTarget)
        {
            return CreateNewElement<IIfcMappedItem, IfcMappedItem>(model, ent =>
            {
                ent.MappingSource = mappingSource;
                ent.MappingTarget = mappingTarget;
            });
        }

        internal static IIfcMappedItem GetIfcMappedItem(IfcStore model, IIfcRepresentationMap mappingSource, IIfcCartesianTransformationOperator3D mappingTarget)
        {
            // Requires both the source map and the target operator to be the same instances before
            // an existing mapped item is returned.
            IIfcMappedItem result = GetEntity<IIfcMappedItem>(model, item => item.MappingSource == mappingSource && item.MappingTarget == mappingTarget);

            return result ?? NewIfcMappedItem(model, mappingSource, mappingTarget);

        }

        internal static IIfcCartesianTransformationOperator3D NewIfcCartesianTransformationOperator3D(IfcStore model, IIfcCartesianPoint localOrigin)
        {
            // Sets only LocalOrigin, so the axes and scale stay unset.
            return CreateNewElement<IIfcCartesianTransformationOperator3D, IfcCartesianTransformationOperator3D>(model, ent =>
            {
                ent.LocalOrigin = localOrigin;
            });
        }

        internal static IIfcCartesianTransformationOperator3D NewIfcCartesianTransformationOperator3D(IfcStore model, IIfcDirection axis1, IIfcDirection axis2, IIfcDirection axis3, IIfcCartesianPoint localOrigin, double scale)
        {
            return CreateNewElement<IIfcCartesianTransformationOperator3D, IfcCartesianTransformationOperator3D>(model, ent =>
            {
                ent.Axis1 = axis1;
                ent.Axis2 = axis2;
                ent.Axis3 = axis3;
                ent.LocalOrigin = localOrigin;
                ent.Scale = scale;
            });
        }

        internal static IIfcCartesianTransformationOperator3DnonUniform GetIfcCartesianTransformationOperator3DnonUniform(IfcStore model ,IIfcDirection axis1, IIfcDirection axis2, IIfcDirection axis3, IIfcCartesianPoint localOrigin, double scale, double scale2, double scale3)
        {
            // All three scales, the three axes and the origin must match before a non-uniform
            // operator is reused.
            IIfcCartesianTransformationOperator3DnonUniform result = GetEntity<IIfcCartesianTransformationOperator3DnonUniform>(model, transOperator => transOperator.Scale == scale && transOperator.Scale2 == scale2 && transOperator.Scale3 == scale3 && transOperator.Axis1 == axis1 && transOperator.Axis2 == axis2 && transOperator.Axis3 == axis3 && transOperator.LocalOrigin == localOrigin);


            if (result is null)
            {
                result = CreateNewElement<IIfcCartesianTransformationOperator3DnonUniform, IfcCartesianTransformationOperator3DnonUniform>(model, ent =>
                {
                    ent.Axis1 = axis1;
                    ent.Axis2 = axis2;
                    ent.Axis3 = axis3;
                    ent.LocalOrigin = localOrigin;
                    ent.Scale = scale;
                    ent.Scale2 = scale2;
                    ent.Scale3 = scale3;
                });
            }

            return result;
        }

        internal static IIfcCartesianTransformationOperator3D GetIfcCartesianTransformationOperator3D(IfcStore model, IIfcCartesianPoint localOrigin)
        {
            // Matches on origin alone, so a uniform operator at this point is returned regardless
            // of its axes or scale. The is check keeps non-uniform operators, which also implement
            // this interface, out of the result.
            IIfcCartesianTransformationOperator3D result = GetEntity<IIfcCartesianTransformationOperator3D>(model, transOperator => transOperator.LocalOrigin == localOrigin && !(transOperator is IIfcCartesianTransformationOperator3DnonUniform));

            return result ?? NewIfcCartesianTransformationOperator3D(model, localOrigin);
        }

        internal static IIfcCartesianTransformationOperator3D GetIfcCartesianTransformationOperator3D(IfcStore model ,IIfcDirection axis1, IIfcDirection axis2, IIfcDirection axis3, IIfcCartesianPoint localOrigin, double scale)
        {
            // Matches fully on scale, axes and origin. Non-uniform operators are again excluded,
            // so a caller asking for a uniform operator does not receive one with separate Scale2
            // and Scale3.
            IIfcCartesianTransformationOperator3D result = GetEntity<IIfcCartesianTransformationOperator3D>(model, transOperator => transOperator.Scale == scale && transOperator.Axis2 == axis2 && transOperator.Axis1 == axis1 && transOperator.Axis3 == axis3 && transOperator.LocalOrigin == localOrigin && !(transOperator is IIfcCartesianTransformationOperator3DnonUniform));

            return result ?? NewIfcCartesianTransformationOperator3D(model,axis1, axis2, axis3, localOrigin, scale);
        }

        #endregion GeometryResource

        #region ProductExtension

        internal static IIfcRelVoidsElement GetIfcRelVoidsElement(IfcStore model, IIfcElement relatingBuildingElement, IIfcFeatureElementSubtraction relatedOpeningElement)
        {
            // Creates a new void relation on each call, linking the opening element to the element
            // it cuts.
            return CreateNewElement<IIfcRelVoidsElement, IfcRelVoidsElement>(model, ent =>
            {
                ent.RelatingBuildingElement = relatingBuildingElement;
                ent.RelatedOpeningElement = relatedOpeningElement;
            });
        }

        #endregion


        #region Onther
        internal static IIfcShapeRepresentation GetReflectedShapeRepresentation(IfcStore model, IIfcRepresentation representation)
        {
            // If a product shape already lists the representation, it is first copied into a new
            // shape representation that shares the same items, identifier and type. The map below
            // then wraps that copy rather than the product's own representation.
            if (IsRepresentationUsedByProduct(model, representation)) representation = NewIfcShapeRepresentation(model, representation.Items.ToArray(), representation.RepresentationIdentifier.HasValue ? (string)representation.RepresentationIdentifier.Value : null, representation.RepresentationType.HasValue ? (string)representation.RepresentationType.Value : null);

            IIfcRepresentationMap map = GetIfcRepresentationMap(model, GetZeroIfcAxis2Placement3D(model), representation);
            IIfcMappedItem mappeditem = GetIfcMappedItem(model, map, GetReflectionOperator3D(model));
            // The mapped item places the representation at the zero placement through the
            // reflection operator. It is returned inside a Body shape representation of type
            // MappedRepresentation, found or created by GetIfcShapeRepresentation.
            return GetIfcShapeRepresentation(model, new IIfcMappedItem[] { mappeditem }, Body, "MappedRepresentation");
        }

        internal static bool IsRepresentationUsedByProduct(IfcStore model, IIfcRepresentation representation)
        {
            // True when any product definition shape includes this representation among its
            // Representations.
            var shape = GetEntity<IIfcProductDefinitionShape>(model, sh => sh.Representations.Contains(representation));
            return shape != null;
        }

        internal static bool IsRepresentationUsedByMap(IfcStore model, IIfcRepresentation representation)
        {
            return GetMapByRepresentation(model, representation) != null;
        }

        internal static IIfcRepresentationMap GetMapByRepresentation(IfcStore model, IIfcRepresentation representation)
        {
            // Returns a map whose MappedRepresentation is this instance, or null when there is
            // none. IsRepresentationUsedByMap is this call tested against null.
            return GetEntity<IIfcRepresentationMap>(model, map => map.MappedRepresentation == representation);
        }
        #endregion 
        #endregion Objects Getters and Creators
    }
}
