/*
 * Three get-or-create helpers for IFC profile definitions. Each one asks GetEntity for an existing
 * profile in the model whose attributes match the arguments, and calls CreateNewElement only when
 * none is found, setting those same attributes on the new entity. So repeated calls with the same
 * arguments return one shared entity instead of adding duplicates. Placements and curves are
 * interface-typed, so their == tests are reference identity: an equal-valued but distinct instance
 * will not match.
 */
using System;
using System.Linq;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.GeometricConstraintResource;
using Xbim.Ifc4.GeometricModelResource;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProfileResource;
using Xbim.Ifc4.PropertyResource;
using Xbim.IO;

namespace dormeTro
{
    public partial class CommonGetters
    {
        internal static IIfcCircleHollowProfileDef GetIfcCircleHollowProfileDef(IfcStore model, dynamic profileType, IfcLabel profileName, IIfcAxis2Placement2D position, double radius, double wallThickness)
        {

            // A candidate matches only if all five attributes agree. The name is compared by value
            // through Equals, but Position must be the very same placement instance.
            var ifcCircleHollowProfileDef = GetEntity<IIfcCircleHollowProfileDef>(model,
                delegate (IIfcCircleHollowProfileDef prof)
                {
                    bool result = prof.ProfileType == profileType &&
                    prof.ProfileName.Equals(profileName) &&
                    prof.Position == position &&
                    prof.Radius == radius &&
                    prof.WallThickness == wallThickness;
                    return result;
                }
            );

            // A null result means no existing profile matched, so a new one is built from the same
            // arguments the predicate tested.
            if (ifcCircleHollowProfileDef == null)
            {
                ifcCircleHollowProfileDef = CreateNewElement<IIfcCircleHollowProfileDef, IfcCircleHollowProfileDef>(model, delegate (IIfcCircleHollowProfileDef ent)
                {
                    ent.ProfileType = profileType;
                    ent.ProfileName = profileName;
                    ent.Position = position;
                    ent.Radius = radius;
                    ent.WallThickness = wallThickness;
                }
                );
            }
            return ifcCircleHollowProfileDef;

        }

        /// <summary>
        /// Works like the hollow-circle lookup, matching only on profile type, name and the
        /// identity of the outer curve.
        /// </summary>
        internal static IIfcArbitraryClosedProfileDef GetIfcArbitraryClosedProfileDef(IfcStore model, dynamic profileType, IfcLabel profileName, IIfcCurve outerCurve)
        {

            var ifcArbitraryClosedProfileDef = GetEntity<IIfcArbitraryClosedProfileDef>(model,
                delegate (IIfcArbitraryClosedProfileDef profile)
                {
                    bool result = profile.ProfileType == profileType &&
                    profile.ProfileName.Equals(profileName) &&
                    profile.OuterCurve == outerCurve;
                    return result;
                }
            );

            if (ifcArbitraryClosedProfileDef == null)
            {
                ifcArbitraryClosedProfileDef = CreateNewElement<IIfcArbitraryClosedProfileDef, IfcArbitraryClosedProfileDef>(model, delegate (IIfcArbitraryClosedProfileDef ent)
                {
                    ent.ProfileType = profileType;
                    ent.ProfileName = profileName;
                    ent.OuterCurve = outerCurve;
                }
                );
            }
            return ifcArbitraryClosedProfileDef;

        }


        internal static IIfcArbitraryProfileDefWithVoids GetIfcArbitraryProfileDefWithVoids(IfcStore model, dynamic profileType,
            IfcLabel profileName, IIfcCurve outerCurve, IIfcCurve[] innerCurves)
        {

            var ifcArbitraryProfileDefWithVoids = GetEntity<IIfcArbitraryProfileDefWithVoids>(model,
                delegate (IIfcArbitraryProfileDefWithVoids profile)
                {
                    // SequenceEqual makes the order of inner curves matter. Given [a, b], an
                    // existing profile holding [b, a] does not match, and a second profile is
                    // created.
                    bool result = profile.ProfileName.Equals(profileName) &&
                    profile.OuterCurve == outerCurve &&
                    profile.InnerCurves.SequenceEqual(innerCurves) &&
                    profile.ProfileType == profileType;
                    return result;
                }
            );

            if (ifcArbitraryProfileDefWithVoids == null)
            {
                ifcArbitraryProfileDefWithVoids = CreateNewElement<IIfcArbitraryProfileDefWithVoids, IfcArbitraryProfileDefWithVoids>(model, delegate (IIfcArbitraryProfileDefWithVoids ent)
                {
                    ent.ProfileType = profileType;
                    ent.ProfileName = profileName;
                    ent.OuterCurve = outerCurve;
                    // The curves are appended in the order given, which is the order a later
                    // lookup with SequenceEqual compares against.
                    ent.InnerCurves.AddRange(innerCurves);
                }
                );
            }
            return ifcArbitraryProfileDefWithVoids;

        }
    }
}
