/*
 * Creates and reuses IFC geometry entities in an xbim IfcStore: Cartesian points, directions, axis
 * placements, a transformation operator and shape representations. Entities are reused in three
 * ways: constant entities are built once and kept in static fields, points built through the point
 * getters are recorded in static dictionaries and matched within tolerance, and directions and
 * placements are found by scanning the model's instances. Creation passes through
 * CreateNewElement, which forwards to CommonCreators. Every cache is static and outlives a single
 * model, so ClearStaticFields has to run before a different model is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.GeometryResource;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc2x3.RepresentationResource;
using Xbim.Ifc4.RepresentationResource;
using Xbim.Ifc4.ActorResource;
using Xbim.Ifc4.UtilityResource;


namespace dormeTro
{
    
    public partial class CommonGetters
    {
        internal static XbimMatrix3D pMatrix;
        /// <summary>
        /// Maps a point entity's label to its coordinates for points made through
        /// GetIfcCartesianPoint, so later requests can reuse the entity instead of creating a
        /// duplicate.
        /// </summary>
        internal static Dictionary<int, XbimPoint3D> _pnts3D = new Dictionary<int, XbimPoint3D>();
        /// <summary>
        /// Same lookup for 2D points; each value is stored with Z set to 0, and only X and Y are
        /// compared.
        /// </summary>
        internal static Dictionary<int, XbimPoint3D> _pnts2D = new Dictionary<int, XbimPoint3D>();
        /// <summary>
        /// Representation identifier and type labels; the default arguments of
        /// NewIfcShapeRepresentation use the same text.
        /// </summary>
        internal const string Body = "Body";
        internal const string SweptSolid = "SweptSolid";
        internal const string SolidModel = "SolidModel";
        internal const string  Clipping = "Clipping";



        // Statics with lazy initialization
        private static IIfcCartesianPoint _zeroPoint;
        private static IIfcCartesianPoint _zeroPoint2D;
        private static IIfcDirection _positiveZDir;
        private static IIfcDirection _negativeZDir;
        private static IIfcDirection _positiveXDir;
        private static IIfcDirection _positiveXDir2D;
        private static IIfcDirection _positiveYDir;
        private static IIfcDirection _negativeYDir;
        private static IIfcAxis2Placement3D _zeroIfcAxis2Placement3D;
        private static IIfcAxis2Placement2D _zeroIfcAxis2Placement2D;
        private static IIfcCartesianTransformationOperator3D _reflectionOperator3D;
        internal static List<long> _excluded_reps = new List<long>();


        /// <summary>
        /// Forwards to CommonCreators; T is the interface the caller works with and U is the
        /// concrete entity class passed along with it.
        /// </summary>
        internal static T CreateNewElement<T, U>(IfcStore model, Action<T> initPropertiesFunc)
        where T : IPersistEntity
        where U : PersistEntity
        {
            return CommonCreators.CreateNewElement<T, U>(model, initPropertiesFunc);
        }

        internal static T CreateNewElementEx<T>(IfcStore model, Action<T> initPropertiesFunc)
        where T : IInstantiableEntity
        {
            return CommonCreators.CreateNewElementEx<T>(model, initPropertiesFunc);
        }

        /// <summary>
        /// Returns the first instance of T that satisfies the condition, or null when none does;
        /// each call is a linear scan of the model.
        /// </summary>
        internal static T GetEntity<T>(IfcStore model, Func<T, bool> condition)
        where T : IPersistEntity
        {
            return model.Instances.FirstOrDefault(condition);
        }

        /// <summary>
        /// Returns the first instance of T in the model, or null if the model holds none.
        /// </summary>
        internal static T GetEntity<T>(IfcStore model)
        where T : IPersistEntity
        {
            return model.Instances.FirstOrDefault<T>();
        }

        /// <summary>
        /// Materializes every match into a new list, which is empty when nothing matches.
        /// </summary>
        internal static List<T> GetEntitiesOfType<T>(IfcStore model, Func<T, bool> condition)
        where T : IPersistEntity
        {
            return model.Instances.Where(condition).ToList<T>();
        }

        // Clears lazily-initialized static references to avoid cross-model bleed.
        public static void ClearStaticFields()
        {
            _zeroPoint = null;
            _zeroPoint2D = null;
            _positiveZDir = null;
            _negativeZDir = null;
            _positiveXDir = null;
            _positiveXDir2D = null;
            _positiveYDir = null;
            _negativeYDir = null;
            _zeroIfcAxis2Placement3D = null;
            _zeroIfcAxis2Placement2D = null;
            _reflectionOperator3D = null;
            _pnts3D.Clear();
            _pnts2D.Clear();

        }


        /// <summary>
        /// Lazy getter: the first call creates the point in the model it is given, and later calls
        /// return that same entity whatever model they pass, until ClearStaticFields resets it. The
        /// other lazy getters in this class follow the same rule.
        /// </summary>
        internal static IIfcCartesianPoint GetZeroPoint(IfcStore model)
        {
            if (_zeroPoint == null)
            {
                _zeroPoint = NewIfcCartesianPoint(model, 0, 0, 0);
            }

            return _zeroPoint;
        }

        internal static IIfcCartesianPoint GetZeroPoint2D(IfcStore model)
        {
            if (_zeroPoint2D == null)
            {
                _zeroPoint2D = NewIfcCartesianPoint2D(model,0,0);
            }

            return _zeroPoint2D;
        }

        internal static IIfcDirection GetPositiveZDir(IfcStore model)
        {
            if (_positiveZDir == null)
            {
                _positiveZDir = NewIfcDirection(model,0, 0, 1);
            }

            return _positiveZDir;
        }

        internal static IIfcDirection GetNegativeZDir(IfcStore model)
        {
            if (_negativeZDir == null)
            {
                _negativeZDir = NewIfcDirection(model,0, 0, -1);
            }

            return _negativeZDir;
        }

        internal static IIfcDirection GetPositiveXDir(IfcStore model)
        {
            if (_positiveXDir == null)
            {
                _positiveXDir = NewIfcDirection(model,1, 0, 0);
            }

            return _positiveXDir;
        }

        internal static IIfcDirection GetPositiveXDir2D(IfcStore model)
        {
            if (_positiveXDir2D == null)
            {
                _positiveXDir2D = NewIfcDirection2D(model, 1, 0);
            }

            return _positiveXDir2D;
        }

        internal static IIfcDirection GetPositiveYDir(IfcStore model)
        {
            if (_positiveYDir == null)
            {
                _positiveYDir = NewIfcDirection(model,0, 1, 0);
            }

            return _positiveYDir;
        }

        internal static IIfcDirection GetNegativeYDir(IfcStore model)
        {
            if (_negativeYDir == null)
            {
                _negativeYDir = NewIfcDirection(model,0, -1, 0);
            }

            return _negativeYDir;
        }

        internal static IIfcAxis2Placement3D GetZeroIfcAxis2Placement3D(IfcStore model)
        {
            if (_zeroIfcAxis2Placement3D == null)
            {
                // The zero placement is built from the lazy zero point, +Z and +X entities, so it
                // shares those entities instead of creating its own.
                _zeroIfcAxis2Placement3D = NewIfcAxis2Placement3D(model, GetZeroPoint(model),
                    GetPositiveZDir(model), GetPositiveXDir(model));
            }

            return _zeroIfcAxis2Placement3D;
        }

        internal static IIfcAxis2Placement2D GetZeroIfcAxis2Placement2D(IfcStore model)
        {
            if (_zeroIfcAxis2Placement2D == null)
            {
                _zeroIfcAxis2Placement2D = NewIfcAxis2Placement2D(model, GetZeroPoint2D(model),
                    GetPositiveXDir2D(model));
            }

            return _zeroIfcAxis2Placement2D;
        }

        internal static IIfcCartesianTransformationOperator3D GetReflectionOperator3D(IfcStore model)
        {
            if (_reflectionOperator3D == null)
            {
                // Built from the cached +X, -Y and +Z directions, the zero point and a value of 1;
                // all of these are shared with the other lazy getters.
                _reflectionOperator3D = NewIfcCartesianTransformationOperator3D(model, GetPositiveXDir(model),
                    GetNegativeYDir(model), GetPositiveZDir(model), GetZeroPoint(model), 1);
            }

            return _reflectionOperator3D;
        }

        internal static IIfcCartesianPoint NewIfcCartesianPoint(IfcStore model, double x, double y, double z)
        {
            // Always creates a new entity and never checks the caches, so it does not register the
            // point in _pnts3D.
            return CreateNewElement<IIfcCartesianPoint, Xbim.Ifc4.GeometryResource.IfcCartesianPoint>(model, ent =>
            {
                // Clearing first means the coordinate list ends with exactly these three values.
                ent.Coordinates.Clear();
                ent.Coordinates.Add(x);
                ent.Coordinates.Add(y);
                ent.Coordinates.Add(z);
            });
        }

        /// <summary>
        /// Pass isNew = true to skip the search and always create a point; the new point is still
        /// recorded in _pnts3D, so later searches can find it.
        /// </summary>
        internal static IIfcCartesianPoint GetIfcCartesianPoint(IfcStore model, double x, double y, double z, bool isNew = false)
        {
            if (!isNew)
            {
               // A cached point matches when each axis differs by less than tolerance. For
               // example, if (1, 2, 3) is cached and (1 + d, 2, 3) is requested with d below
               // tolerance, the cached entity is returned.
               var closestPoint = _pnts3D
                   .AsParallel()
                   .FirstOrDefault(e =>
                                  Math.Abs(e.Value.X - x) < tolerance &&
                                  Math.Abs(e.Value.Y - y) < tolerance &&
                                  Math.Abs(e.Value.Z - z) < tolerance);

                // No match leaves FirstOrDefault at the default pair, so comparing with the
                // default tells a miss from a hit.
                if (!closestPoint.Equals(default(KeyValuePair<int, XbimPoint3D>)))
                {
                    // The stored label is resolved through the model's instances, so the point has
                    // to belong to this model.
                    return model.Instances[closestPoint.Key] as IIfcCartesianPoint;
                }
            }

            IIfcCartesianPoint pnt = NewIfcCartesianPoint(model, x, y, z);
            // Dictionary.Add throws if this label is already a key.
            _pnts3D.Add(pnt.EntityLabel, new XbimPoint3D(x, y, z));
            return pnt;
        }

        /// <summary>
        /// Unlike the coordinate overload, this one matches only on exact XbimPoint3D equality, not
        /// within tolerance.
        /// </summary>
        internal static IIfcCartesianPoint GetIfcCartesianPoint(IfcStore model, XbimPoint3D xPoint, bool isNew = false)
        {
            if (!isNew)
            {
                var closestPoint = _pnts3D
                    .AsParallel()
                    .FirstOrDefault(e => e.Value.Equals(xPoint));

                if (!closestPoint.Equals(default(KeyValuePair<int, XbimPoint3D>)))
                {
                    return model.Instances[closestPoint.Key] as IIfcCartesianPoint;
                }
            }

            IIfcCartesianPoint pnt = NewIfcCartesianPoint(model, xPoint.X, xPoint.Y, xPoint.Z);
            _pnts3D.Add(pnt.EntityLabel, xPoint);
            return pnt;
        }

        internal static IIfcCartesianPoint NewIfcCartesianPoint2D(IfcStore model, double x, double y)
        {
            // Same as NewIfcCartesianPoint but with two coordinates, which gives the point two
            // dimensions.
            return CreateNewElement<IIfcCartesianPoint, Xbim.Ifc4.GeometryResource.IfcCartesianPoint>(model, ent =>
            {
                ent.Coordinates.Clear();
                ent.Coordinates.Add(x);
                ent.Coordinates.Add(y);
            });

        }

        /// <summary>
        /// Has no isNew switch, so a point within tolerance on X and Y is always reused.
        /// </summary>
        internal static IIfcCartesianPoint GetIfcCartesianPoint2D(IfcStore model, double x, double y)
        {
            var closestPoint = _pnts2D
                .AsParallel()
                .FirstOrDefault(e =>
                               Math.Abs(e.Value.X - x) < tolerance &&
                               Math.Abs(e.Value.Y - y) < tolerance);

            if (!closestPoint.Equals(default(KeyValuePair<int, XbimPoint3D>)))
            {
                return model.Instances[closestPoint.Key] as IIfcCartesianPoint;
            }

            IIfcCartesianPoint pnt = NewIfcCartesianPoint2D(model, x, y);

            // Stored as a 3D value with Z = 0 so that the 2D cache can share the XbimPoint3D type.
            _pnts2D.Add(pnt.EntityLabel, new XbimPoint3D(x, y, 0));
            return pnt;
        }

        internal static IIfcDirection NewIfcDirection(IfcStore model, double x, double y, double z)
        {
            return CreateNewElement<IIfcDirection, Xbim.Ifc4.GeometryResource.IfcDirection>(model, ent =>
                         {
                             ent.DirectionRatios.Clear();
                             ent.DirectionRatios.Add(x);
                             ent.DirectionRatios.Add(y);
                             ent.DirectionRatios.Add(z);
                         });
        }

        /// <summary>
        /// The Dim == 3 check keeps a 2D direction with matching X and Y from being returned for a
        /// 3D request. If nothing matches, a new direction is created; it is not cached, and later
        /// calls find it by scanning the model again.
        /// </summary>
        internal static IIfcDirection GetIfcDirection(IfcStore model, double x, double y, double z)
        {
            IIfcDirection dirn = GetEntity<IIfcDirection>(model, direction => Math.Abs(direction.X - x ) < tolerance && Math.Abs(direction.Y - y) < tolerance && direction.Dim == 3 && Math.Abs(direction.Z - z) < tolerance);

            if(dirn == null)
            {
                return NewIfcDirection(model, x, y, z);
            }

            return dirn;
        }

        /// <summary>
        /// Same search as the coordinate overload, with the components read from the vector.
        /// </summary>
        internal static IIfcDirection GetIfcDirection(IfcStore model, XbimVector3D vec)
        {
            IIfcDirection dirn = GetEntity<IIfcDirection>(model, direction => Math.Abs(direction.X - vec.X) < tolerance && Math.Abs(direction.Y - vec.Y) < tolerance && direction.Dim == 3 && Math.Abs(direction.Z - vec.Z) < tolerance);

            if (dirn == null)
            {
                return NewIfcDirection(model, vec.X, vec.Y, vec.Z);
            }

            return dirn;
        }

        internal static IIfcDirection NewIfcDirection2D(IfcStore model, double x, double y)
        {
            return CreateNewElement<IIfcDirection, Xbim.Ifc4.GeometryResource.IfcDirection>(model, ent =>
                         {
                             ent.DirectionRatios.Clear();
                             ent.DirectionRatios.Add(x);
                             ent.DirectionRatios.Add(y);
                         });
        }

        internal static IIfcDirection GetIfcDirection2D(IfcStore model, double x, double y)
        {
            // Matches only directions with two dimensions, comparing X and Y within tolerance.
            IIfcDirection dirn = GetEntity<IIfcDirection>(model, direction => Math.Abs(direction.X - x) < tolerance && Math.Abs(direction.Y - y) < tolerance && direction.Dim == 2);

            if(dirn == null)
            {
               return NewIfcDirection2D(model, x, y);
            }

            return dirn;
        }        

        /// <summary>
        /// Always creates a placement, even when an identical one already exists.
        /// </summary>
        internal static IIfcAxis2Placement3D NewIfcAxis2Placement3D(IfcStore model, IIfcCartesianPoint location,
            IIfcDirection axis, IIfcDirection refDirection)
        {
            return CreateNewElement<IIfcAxis2Placement3D, Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D>(model, ent =>
            {
                ent.Location = location;
                ent.Axis = axis;
                ent.RefDirection = refDirection;
            });

        }

        internal static IIfcAxis2Placement3D GetIfcAxis2Placement3D(IfcStore model, IIfcCartesianPoint location, IIfcDirection axis, IIfcDirection refDirection)
        {
            // Components are compared by reference, so an existing placement is found only if it
            // uses these exact point and direction entities, not merely equal coordinates.
            IIfcAxis2Placement3D ax2Placement3D = GetEntity<IIfcAxis2Placement3D>(model, placement => placement.Location == location && placement.Axis == axis && placement.RefDirection == refDirection);

            if (ax2Placement3D == null)
            {
               return NewIfcAxis2Placement3D(model, location, axis, refDirection);
            }

            return ax2Placement3D;
        }

        /// <summary>
        /// The point and both directions are looked up or created first so that the reference
        /// comparison below can find a placement that already uses them. vZ becomes Axis and vX
        /// becomes RefDirection.
        /// </summary>
        internal static IIfcAxis2Placement3D GetIfcAxis2Placement3D(IfcStore model, XbimPoint3D position, XbimVector3D vZ, XbimVector3D vX)
        {
            var location = GetIfcCartesianPoint(model, position.X, position.Y, position.Z, false);
            var axis = GetIfcDirection(model, vZ.X, vZ.Y, vZ.Z);
            var refDirection = GetIfcDirection(model, vX.X, vX.Y, vX.Z);
            IIfcAxis2Placement3D ax2Placement3D = GetEntity<IIfcAxis2Placement3D>(model, placement => placement.Location == location && placement.Axis == axis && placement.RefDirection == refDirection);

            if (ax2Placement3D == null)
            {
                return NewIfcAxis2Placement3D(model, location, axis, refDirection);
            }

            return ax2Placement3D;
        }

        /// <summary>
        /// Reuses existing point and direction entities where possible, but always creates a new
        /// placement entity.
        /// </summary>
        internal static IIfcAxis2Placement3D NewIfcAxis2Placement3D(IfcStore model, XbimPoint3D position, XbimVector3D vZ, XbimVector3D vX)
        {
            var location = GetIfcCartesianPoint(model, position.X, position.Y, position.Z, false);
            var axis = GetIfcDirection(model, vZ.X, vZ.Y, vZ.Z);
            var refDirection = GetIfcDirection(model, vX.X, vX.Y, vX.Z);
            return CreateNewElement<IIfcAxis2Placement3D, Xbim.Ifc4.GeometryResource.IfcAxis2Placement3D>(model, ent =>
            {
                ent.Location = location;
                ent.Axis = axis;
                ent.RefDirection = refDirection;
            });
        }

        internal static IIfcAxis2Placement2D NewIfcAxis2Placement2D(IfcStore model, IIfcCartesianPoint location,
            IIfcDirection refDirection)
        {
            return CreateNewElement<IIfcAxis2Placement2D, Xbim.Ifc4.GeometryResource.IfcAxis2Placement2D>(model, ent =>
            {
                ent.Location = location;
                ent.RefDirection = refDirection;
            });
        }

        /// <summary>
        /// Like the 3D lookup, this matches on the same location and direction entities by
        /// reference and creates a placement only on a miss.
        /// </summary>
        internal static IIfcAxis2Placement2D GetIfcAxis2Placement2D(IfcStore model, IIfcCartesianPoint location, IIfcDirection refDirection)
        {
            IIfcAxis2Placement2D ax2Placement2D = GetEntity<IIfcAxis2Placement2D>(model, placement => placement.Location == location && placement.RefDirection == refDirection);

            if (ax2Placement2D == null)
            {
               return NewIfcAxis2Placement2D(model, location, refDirection);
            }
            return ax2Placement2D;
        }

        /// <summary>
        /// Returns an existing 1D placement with these exact location and axis entities, or creates
        /// one.
        /// </summary>
        internal static IIfcAxis1Placement GetIfcAxis1Placement(IfcStore model, IIfcCartesianPoint location, IIfcDirection axis)
        {
            IIfcAxis1Placement axis1Placement = GetEntity<IIfcAxis1Placement>(model, placement => placement.Location == location && placement.Axis == axis);

            if (axis1Placement == null)
            {
                axis1Placement = CreateNewElement<IIfcAxis1Placement, Xbim.Ifc4.GeometryResource.IfcAxis1Placement>(model, ent =>
                {
                    ent.Location = location;
                    ent.Axis = axis;
                });
            }
                return axis1Placement;
        }

        /// <summary>
        /// The context is the first geometric representation context in the model, or null when the
        /// model has none. The items are appended in array order.
        /// </summary>
        internal static IIfcShapeRepresentation NewIfcShapeRepresentation(IfcStore model, IIfcRepresentationItem[] items, string identifier = "Body", string type = "SweptSolid")
        {
            IIfcGeometricRepresentationContext context = GetEntity<IIfcGeometricRepresentationContext>(model);

            return CreateNewElement<IIfcShapeRepresentation, Xbim.Ifc4.RepresentationResource.IfcShapeRepresentation>(model, ent =>
            {
                ent.ContextOfItems = context;
                ent.Items.AddRange(items);
                ent.RepresentationIdentifier = new IfcLabel(identifier);
                ent.RepresentationType = new IfcLabel(type);
            });
        }

        /// <summary>
        /// Takes the first Ifc2x3 geometric representation context; Cast throws
        /// InvalidCastException if any item is not an Ifc2x3 IfcRepresentationItem.
        /// </summary>
        internal static IIfcShapeRepresentation NewIfcShapeRepresentation2x3(IfcStore model, IIfcRepresentationItem[] items, string identifier = "Body", string type = "SweptSolid")
        {
            Xbim.Ifc2x3.RepresentationResource.IfcGeometricRepresentationContext context = GetEntity<Xbim.Ifc2x3.RepresentationResource.IfcGeometricRepresentationContext>(model);

            return CreateNewElement<IIfcShapeRepresentation, Xbim.Ifc4.RepresentationResource.IfcShapeRepresentation>(model, ent =>
            {
                ent.ContextOfItems = context;
                ent.Items.AddRange(items.Cast<Xbim.Ifc2x3.GeometryResource.IfcRepresentationItem>().ToList());
                ent.RepresentationIdentifier = new IfcLabel(identifier);
                ent.RepresentationType = new IfcLabel(type);
            });
        }



    }

}
