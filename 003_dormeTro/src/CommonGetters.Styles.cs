using System.Collections.Generic;
using System.Linq;

namespace dormeTro
{
    public partial class CommonGetters
    {

        #region Materials

        internal static Xbim.Ifc4.Interfaces.IIfcRelAssociatesMaterial GetIfcRelAssociatesMaterial(Xbim.Ifc.IfcStore model, Xbim.Ifc4.Interfaces.IIfcMaterial material)
        {
            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcRelAssociatesMaterial>(model, entity => entity.RelatingMaterial == material);
            if (container == null)
            {
                if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
                {
                    return CreateNewElementEx<Xbim.Ifc2x3.ProductExtension.IfcRelAssociatesMaterial>(model, ent => ent.RelatingMaterial = (Xbim.Ifc2x3.MaterialResource.IfcMaterialSelect)material);
                }
                return CreateNewElement<Xbim.Ifc4.Interfaces.IIfcRelAssociatesMaterial, Xbim.Ifc4.ProductExtension.IfcRelAssociatesMaterial>(model, ent => ent.RelatingMaterial = material);
            }
            return container;
        }

        #endregion

        #region Surface style 

        /// <summary>
        /// The IfcColourRgb entity defines RGB colour information by specifying the individual ratios of red,
        /// green, and blue colour values to be mixed in the additive way to define the specific colour.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="red">Red value in range of 0-1</param>
        /// <param name="green">Green value in range of 0-1</param>
        /// <param name="blue">Blue value in range of 0-1</param>
        /// <returns></returns>
        internal static Xbim.Ifc4.Interfaces.IIfcColourRgb GetIfcColourRgb(Xbim.Ifc.IfcStore model, double red, double green, double blue)
        {
            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcColourRgb>(model, color => color.Red == (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)red && color.Green == (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)green && color.Blue == (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)blue);
            if (container == null)
            {
                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcColourRgb, Xbim.Ifc4.PresentationAppearanceResource.IfcColourRgb>(model, ent =>
                {
                    ent.Red = (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)red;
                    ent.Green = (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)green;
                    ent.Blue = (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)blue;
                });
            }
            return container;
        }

        /// <summary>
        /// The IfcSurfaceStyleShading specifies optical surface rendering properties, in particular based upon
        /// reflecting, and matte colours.  
        /// </summary>
        /// <param name="model"></param>
        /// <param name="color">IfcColourRgb defines the colour of the surface that is being rendered upon. 
        /// This colour is modified by all subsequent rendering properties.</param>
        internal static Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading GetIfcSurfaceStyleShading(Xbim.Ifc.IfcStore model, Xbim.Ifc4.Interfaces.IIfcColourRgb color)
        {
            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading>(model, style => style.SurfaceColour == color);
            if (container == null)
            {
                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading, Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleShading>(model, ent =>
                {
                    ent.SurfaceColour = color;
                });
            }
            return container;
        }

        /// <summary>
        /// The IfcSurfaceStyleRendering specifies a common set of properties referring to optical surface (or more
        /// precisely bulk) properties based upon the Phong illumination model.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="color">IfcColourRgb defines the colour of the surface that is being rendered upon. 
        /// This colour is modified by all subsequent rendering properties.</param>
        /// <param name="transperency">Transparency defines the level of transparency of the surface. 
        /// The values are 0 for opaque to 1 for full transparent.</param>
        internal static Xbim.Ifc4.Interfaces.IIfcSurfaceStyleShading GetIfcSurfaceStyleRendering(Xbim.Ifc.IfcStore model, Xbim.Ifc4.Interfaces.IIfcColourRgb color, double transperency)
        {
            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcSurfaceStyleRendering>(model, style => style.SurfaceColour == color && style.Transparency == (Xbim.Ifc4.MeasureResource.IfcNormalisedRatioMeasure)transperency);
            if (container == null)
            {
                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcSurfaceStyleRendering, Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleRendering>(model, ent =>
                {
                    ent.SurfaceColour = color;
                    ent.Transparency = transperency;
                    ent.ReflectanceMethod = Xbim.Ifc4.Interfaces.IfcReflectanceMethodEnum.FLAT;
                });
            }
            return container;
        }

        /// <summary>
        /// The IfcSurfaceStyle class specifies a user named set of surface styles to be applied in rendering the
        /// corresponding surface.They can be applied to a surface element for overriding the assigned style(if
        /// the surface element is a member of an IfcProduct) or for assigning to a surface element that is not
        /// part of a product.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="style">A set of surface styles.</param>
        /// <param name="name">Indicates surface style name to be applied.</param>
        /// <param name="side">Indicates either positive, negative or both sides of the associated surface is to be rendered.</param>
        internal static Xbim.Ifc4.Interfaces.IIfcSurfaceStyle GetIfcSurfaceStyle(Xbim.Ifc.IfcStore model, Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyleElementSelect style,
            string name = "", Xbim.Ifc4.Interfaces.IfcSurfaceSide side = Xbim.Ifc4.Interfaces.IfcSurfaceSide.BOTH)
        {
            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcSurfaceStyle>(model, surfaceStyle => surfaceStyle.Styles.FirstOrDefault() == style && surfaceStyle.Name == (Xbim.Ifc4.MeasureResource.IfcLabel)name && surfaceStyle.Side == side);
            if (container == null)
            {
                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcSurfaceStyle, Xbim.Ifc4.PresentationAppearanceResource.IfcSurfaceStyle>(model, ent =>
                {
                    ent.Styles.Add(style);
                    ent.Name = (Xbim.Ifc4.MeasureResource.IfcLabel)name;
                    ent.Side = side;
                });
            }
            return container;
        }

        /// <summary>
        /// The IfcPresentationStyleAssignment is no longer used within this release of the IFC object model.
        /// It was required in release IFC2x2 and earlier because the style had the side flag 
        /// attached to it directly. This is no longer the case for IFC2x3 and later, so the IfcPresentationStyleAssignment
        /// is no longer needed. In Ifc2x3 the IfcStyleAssignmentSelect changed.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="style">A set of surface style information as defined by IfcPresentationStyleSelect select type, i.e. 
        /// curve style, text style, hatch style, fill area style, point style, surface style and symbol style.</param>
        internal static Xbim.Ifc4.Interfaces.IIfcPresentationStyleAssignment GetIfcPresentationStyleAssignment(Xbim.Ifc.IfcStore model, Xbim.Ifc4.Interfaces.IIfcPresentationStyleSelect style)
        {
            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcPresentationStyleAssignment>(model, surfaceStyle => surfaceStyle.Styles.FirstOrDefault() == style);
            if (container == null)
            {
                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcPresentationStyleAssignment, Xbim.Ifc4.PresentationAppearanceResource.IfcPresentationStyleAssignment>(model, ent =>
                {
                    ent.Styles.Add(style);
                });
            }
            return container;
        }

        /// <summary>
        /// Replaces the representation item with a newly created copy of the same geometry.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="representationItem">The geometry item to be copied; receives the copy.</param>
        internal static void CopyRepresentationItem(Xbim.Ifc.IfcStore model, ref Xbim.Ifc4.Interfaces.IIfcRepresentationItem representationItem)
        {
            if (representationItem is Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolid)
            {
                if (representationItem is Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolidTapered)
                {
                    var castItem = representationItem as Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolidTapered;
                    representationItem = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolidTapered, Xbim.Ifc4.GeometricModelResource.IfcExtrudedAreaSolidTapered>(model, ent =>
                    {
                        ent.SweptArea = castItem.SweptArea;
                        ent.EndSweptArea = castItem.EndSweptArea;
                        ent.Position = castItem.Position;
                        ent.ExtrudedDirection = castItem.ExtrudedDirection;
                        ent.Depth = castItem.Depth;
                    });
                }
                else
                {
                    var castItem = representationItem as Xbim.Ifc4.Interfaces.IIfcExtrudedAreaSolid;
                    representationItem = NewIfcExtrudedAreaSolid(model, castItem.SweptArea, castItem.Position, castItem.ExtrudedDirection, castItem.Depth);
                }
            }
            else if (representationItem is Xbim.Ifc4.Interfaces.IIfcFacetedBrep)
            {
                var castItem = representationItem as Xbim.Ifc4.Interfaces.IIfcFacetedBrep;
                representationItem = NewIfcFacetedBrep(model, castItem.Outer);
            }
            else if (representationItem is Xbim.Ifc4.Interfaces.IIfcSweptDiskSolid)
            {
                var castItem = representationItem as Xbim.Ifc4.Interfaces.IIfcSweptDiskSolid;
                representationItem = NewIfcSweptDiskSolid(model, castItem.Directrix, castItem.Radius, castItem.InnerRadius.GetValueOrDefault(), castItem.StartParam, castItem.EndParam);
            }
            else if (representationItem is Xbim.Ifc4.Interfaces.IIfcBooleanResult)
            {
                var castItem = representationItem as Xbim.Ifc4.Interfaces.IIfcBooleanResult;
                representationItem = NewIfcBooleanResult(model, castItem.FirstOperand, castItem.SecondOperand, castItem.Operator);
            }
            else if (representationItem is Xbim.Ifc4.Interfaces.IIfcRevolvedAreaSolid)
            {
                var castItem = representationItem as Xbim.Ifc4.Interfaces.IIfcRevolvedAreaSolid;
                representationItem = NewIfcRevolvedAreaSolid(model, castItem.SweptArea, castItem.Position, castItem.Axis, castItem.Angle);
            }
        }

        /// <summary>
        /// The IfcStyledItem assigns presentation styles to an item which is a subtype of the IfcRepresentationItem. 
        /// The IfcRepresentationItem is a specialization of an IfcGeometricRepresentationItem, which includes items 
        /// that directly provide geometrical representation context or which are contained within others using geometry.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="representationItem">A geometry item to be assigned some presentation style.</param>
        /// <param name="surfaceStyle">he styled item which defines the style for the whole representation 
        /// item or sub pieces of it, related to the (<see cref="Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext"/>)
        /// </param>
        internal static Xbim.Ifc4.Interfaces.IIfcStyledItem GetIfcStyledItem(Xbim.Ifc.IfcStore model, ref Xbim.Ifc4.Interfaces.IIfcRepresentationItem representationItem, Xbim.Ifc4.Interfaces.IIfcPresentationStyle surfaceStyle)
        {
            var copyRepresentationItem = representationItem;

            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcStyledItem>(model, item => item.Item == copyRepresentationItem && item.Styles.FirstOrDefault() == surfaceStyle);
            if (container == null)
            {
                if (representationItem.StyledByItem.FirstOrDefault() != null)
                {
                    CopyRepresentationItem(model, ref representationItem);
                    copyRepresentationItem = representationItem;
                }

                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcStyledItem, Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem>(model, ent =>
                {
                    ent.Item = copyRepresentationItem;
                    ent.Styles.Add(surfaceStyle);
                });
            }
            return container;
        }

        internal static void GetIfcCurveStyle(Xbim.Ifc.IfcStore model, ref Xbim.Ifc4.Interfaces.IIfcRepresentationItem representationItem, Xbim.Ifc4.Interfaces.IIfcCurveStyle style)
        {
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
            {
                var presentationAssignment = GetIfcPresentationStyleAssignment(model, style);
                GetIfcStyledItemVersion2x3(model, ref representationItem, presentationAssignment);
            }
            else
            {
                GetIfcStyledItem(model, ref representationItem, style);
            }
        }

        /// <summary>
        /// The IfcStyledItem assigns presentation styles to an item which is a subtype of the IfcRepresentationItem. 
        /// The IfcRepresentationItem is a specialization of an IfcGeometricRepresentationItem, which includes items 
        /// that directly provide geometrical representation context or which are contained within others using geometry.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="representationItem">A geometry item to be assigned some presentation style.</param>
        /// <param name="surfaceStyle">he styled item which defines the style for the whole representation 
        /// item or sub pieces of it, related to the (<see cref="Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext"/>)
        /// </param>
        internal static Xbim.Ifc4.Interfaces.IIfcStyledItem CreateIfcStyledItem(Xbim.Ifc.IfcStore model, Xbim.Ifc4.Interfaces.IIfcRepresentationItem representationItem, Xbim.Ifc4.Interfaces.IIfcPresentationStyle surfaceStyle)
        {
            Xbim.Ifc4.Interfaces.IIfcStyledItem styledItem = null;
            if (model.SchemaVersion == Xbim.Common.Step21.XbimSchemaVersion.Ifc2X3)
            {
                styledItem = CreateNewElementEx<Xbim.Ifc2x3.PresentationAppearanceResource.IfcStyledItem>(model,
                    ent =>
                {
                    ent.Item = (Xbim.Ifc2x3.GeometryResource.IfcRepresentationItem)representationItem;
                    ent.Styles.Add((Xbim.Ifc2x3.PresentationAppearanceResource.IfcPresentationStyleAssignment)surfaceStyle);
                });
            }
            else
            {
                styledItem = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcStyledItem, Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem>(model, ent =>
                {
                    ent.Item = representationItem;
                    ent.Styles.Add(surfaceStyle);
                });
            }

            return styledItem;
        }

        /// <summary>
        /// The IfcStyledItem assigns presentation styles to an item which is a subtype of the IfcRepresentationItem. 
        /// The IfcRepresentationItem is a specialization of an IfcGeometricRepresentationItem, which includes items 
        /// that directly provide geometrical representation context or which are contained within others using geometry.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="representationItem">A geometry item to be assigned some presentation style.</param>
        /// <param name="styles">The styles which define the style for the whole representation 
        /// item or sub pieces of it, related to the (<see cref="Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext"/>)
        /// </param>
        internal static Xbim.Ifc4.Interfaces.IIfcStyledItem GetIfcStyledItem(Xbim.Ifc.IfcStore model, ref Xbim.Ifc4.Interfaces.IIfcRepresentationItem representationItem,
            List<Xbim.Ifc4.Interfaces.IIfcPresentationStyle> styles)
        {
            var copyRepresentationItem = representationItem;

            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcStyledItem>(model, item => item.Item == copyRepresentationItem && item.Styles.SequenceEqual(styles));
            if (container == null)
            {
                container = CreateNewElement<Xbim.Ifc4.Interfaces.IIfcStyledItem, Xbim.Ifc4.PresentationAppearanceResource.IfcStyledItem>(model, ent =>
                {
                    ent.Item = copyRepresentationItem;
                    ent.Styles.AddRange(styles);
                });
            }
            return container;
        }

        /// <summary>
        /// The IfcStyledItem assigns presentation styles to an item which is a subtype of the IfcRepresentationItem. 
        /// The IfcRepresentationItem is a specialization of an IfcGeometricRepresentationItem, which includes items 
        /// that directly provide geometrical representation context or which are contained within others using geometry.
        /// </summary>
        /// <param name="model"></param>
        /// <param name="representationItem">A geometry item to be assigned some presentation style.</param>
        /// <param name="surfaceStyle">he styled item which defines the style for the whole representation 
        /// item or sub pieces of it, related to the (<see cref="Xbim.Ifc4.Interfaces.IIfcGeometricRepresentationSubContext"/>)
        /// </param>
        internal static Xbim.Ifc4.Interfaces.IIfcStyledItem GetIfcStyledItemVersion2x3(Xbim.Ifc.IfcStore model, ref Xbim.Ifc4.Interfaces.IIfcRepresentationItem representationItem, Xbim.Ifc4.Interfaces.IIfcPresentationStyleAssignment surfaceStyle)
        {
            var copyRepresentationItem = representationItem;

            var container = GetEntity<Xbim.Ifc4.Interfaces.IIfcStyledItem>(model, item => item.Item == copyRepresentationItem && item.Styles.FirstOrDefault() == surfaceStyle);
            if (container == null)
            {
                var existingStyledItem = representationItem.StyledByItem.FirstOrDefault();
                if (existingStyledItem != null && existingStyledItem.Styles.First() != surfaceStyle)
                {
                    CopyRepresentationItem(model, ref representationItem);
                    copyRepresentationItem = representationItem;
                }
                container = CreateNewElementEx<Xbim.Ifc2x3.PresentationAppearanceResource.IfcStyledItem>(model,
                    ent =>
                {
                    ent.Item = (Xbim.Ifc2x3.GeometryResource.IfcRepresentationItem)copyRepresentationItem;
                    ent.Styles.Add((Xbim.Ifc2x3.PresentationAppearanceResource.IfcPresentationStyleAssignment)surfaceStyle);
                });
            }
            return container;
        }

        #endregion

    }
}
