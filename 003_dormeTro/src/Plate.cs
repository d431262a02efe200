/*
 * Builds a plate in one transaction by extruding a single closed 2D outline by its thickness,
 * along +Z or, when isNegatedExtrudeDir is set, along −Z, from a zero placement. The solid gets
 * surface shading and becomes a "SweptSolid" Body representation and a product definition shape.
 * The element is named from the product mark and the PART_STANDARD property.
 */
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.IO;

namespace dormeTro
{
    internal class Plate
    {
        #region Ifc4

        /// <summary>
        /// The profile is named "Plate_&lt;mark&gt;_&lt;thickness&gt;", so mark "P1" with thickness
        /// 10 gives "Plate_P1_10". The outline must come in as one closed loop because no voids are
        /// built.
        /// </summary>
        internal static IIfcProduct CreatePlate(IfcStore model, ManagedEntityParams entityParams,
                    ManagedCurveSegmentArray segmentsIn,
                    double thickness, bool isNegatedExtrudeDir)
        {
            using (ITransaction transaction = model.BeginTransaction("Create an IfcPlate"))
            {
                //
                // IfcCompositeCurveSegment
                //
                IIfcCompositeCurveSegment[] segments2D = CommonGetters.CollectIfcCompositeCurveSegments(model, segmentsIn);
                //
                // IfcCompositeCurve
                //
                IIfcCompositeCurve curve = CommonGetters.GetIfcCompositeCurve(model, segments2D, false);
                //
                // IfcArbitraryClosedProfileDef
                //
                IIfcArbitraryClosedProfileDef swProfile =
                        CommonGetters.GetIfcArbitraryClosedProfileDef(model, IfcProfileTypeEnum.AREA, string.Format("Plate_{0}_{1}", entityParams.productMark, thickness), curve);
                //
                // IfcDirection (0, 0, 1) or (0, 0, -1)
                //
                IIfcDirection rDir = isNegatedExtrudeDir ? CommonGetters.GetNegativeZDir(model) : CommonGetters.GetPositiveZDir(model);
                //
                // IfcAxis2Placement3D
                //
                IIfcAxis2Placement3D rPlacement = CommonGetters.GetZeroIfcAxis2Placement3D(model);
                //
                // Representation item: IfcExtrudedAreaSolid
                //
                IIfcRepresentationItem representationItem = CommonGetters.GetIfcExtrudedAreaSolid(model, swProfile, rPlacement, rDir, thickness);
                // The item is passed by ref, so the call can replace it, and the representation
                // uses the resulting item.
                IfcManagedExporter.SetSurfaceShading(model, ref representationItem, entityParams);
                //
                // Shape representation
                //
                IIfcRepresentationItem[] ifcRepresentationItems = new IIfcRepresentationItem[] { representationItem };
                var sr = CommonGetters.GetIfcShapeRepresentationList(model, ifcRepresentationItems, "Body", "SweptSolid");
                //
                // Product definition Shape
                //
                var pds = CommonGetters.GetIfcProductDefinitionShape(model, sr, entityParams);
                //
                // IfcPlate
                //
                var partStandardProp = entityParams.properties.Find(prop => prop.name == "PART_STANDARD");
                // Find returns the first property named exactly "PART_STANDARD". Without one the
                // type is "nonstandard", so mark "P1" gives "P1 nonstandard", and "S235" gives "P1
                // S235".
                string plateType = partStandardProp != null ? partStandardProp.nominalValue : "nonstandard";
                string plateName = string.Format("{0} {1}", entityParams.productMark, plateType);
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, plateName, pds);
                // Commit comes before return. A throw on any step above leaves the block
                // uncommitted.
                transaction.Commit();
                return ifcProduct;
            }
        }
        #endregion
    }
}
