/*
 * Builds a reinforcing bar in one transaction. A 3D centreline from the given segments is swept by
 * a disk of radius diameter / 2, shaded, and placed in an "AdvancedSweptSolid" Body
 * representation. An element is then created with a name that encodes the diameter and length.
 * When the element is a reinforcing bar, the given diameter, cross-section area and length fill
 * only those attributes it does not already hold.
 */
using System;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;

namespace dormeTro
{
    internal class ReinforcingBar
    {
        /// <summary>
        /// Unlike the 2D builders, the segments are collected in 3D, so the bar can bend out of a
        /// plane.
        /// </summary>
        internal static IIfcProduct CreateReinforcingBar(IfcStore model, ManagedEntityParams entityParams,
                    ManagedCurveSegmentArray segmentsIn, double diameter, double crossSectionArea, double barLength)
        {
            using (ITransaction transaction = model.BeginTransaction("Create ReinforcingBar"))
            {
                //
                // IfcCompositeCurveSegment
                //
                IIfcCompositeCurveSegment[] segments3D = CommonGetters.CollectIfcCompositeCurveSegments3D(model, segmentsIn);
                //
                // IfcCompositeCurve
                //
                IIfcCompositeCurve curve = CommonGetters.GetIfcCompositeCurve(model, segments3D, false);
                //
                // Representation item: IfcSweptDiskSolid
                //
                IIfcRepresentationItem representationItem = CommonGetters.GetIfcSweptDiskSolid(model, curve, diameter / 2, 0, 0, 1);
                // The item is passed by ref, so the call can replace it, and the representation
                // below uses the resulting item.
                IfcManagedExporter.SetSurfaceShading(model, ref representationItem, entityParams);
                //
                // Shape representation
                //
                var sr = CommonGetters.GetIfcShapeRepresentation(model, new IIfcRepresentationItem[] { representationItem }, "Body", "AdvancedSweptSolid");
                //
                // Product definition Shape
                //
                var pds = CommonGetters.GetIfcProductDefinitionShape(model, sr);
                //
                // IfcReinforcingBar
                //
                string ReinforcingBarName = string.Format("{0} {1} D{2}L{3}", entityParams.typeDescription, entityParams.productMark, diameter, barLength);
                // The name joins the type description, mark, diameter and length. "Rebar", "R1",
                // 12 and 3000 give "Rebar R1 D12L3000".
                IIfcProduct ifcProduct = CommonCreators.CreateElement(model, entityParams, ReinforcingBarName, pds);
                var ifcReinforcedBar = ifcProduct as IIfcReinforcingBar;
                if (ifcReinforcedBar != null)
                {
                    // GetValueOrDefault yields 0 for an unset value, so unset, zero or negative
                    // attributes are replaced, while positive ones already set by CreateElement
                    // are kept.
                    if (ifcReinforcedBar.NominalDiameter.GetValueOrDefault() < Double.Epsilon)
                        ifcReinforcedBar.NominalDiameter = diameter;
                    if (ifcReinforcedBar.CrossSectionArea.GetValueOrDefault() < Double.Epsilon)
                        ifcReinforcedBar.CrossSectionArea = crossSectionArea;
                    if (ifcReinforcedBar.BarLength.GetValueOrDefault() < Double.Epsilon)
                        ifcReinforcedBar.BarLength = barLength;
                }

                transaction.Commit();
                return ifcProduct;
            }
        }
    }
}
