// Stand-in for the xBIM toolkit (Xbim.Ifc.Extensions: ToMatrix3D of placements and transformation operators): written from the calls in 003_dormeTro, not the toolkit's source.
// Axes follow the IFC4 rules (BuildAxes, FirstProjAxis, SecondProjAxis, BaseAxis); matrices use the row-vector layout of XbimMatrix3D.
using System;
using System.Collections.Generic;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc.Extensions
{
    /// <summary>
    /// Turns IFC placements and transformation operators into XbimMatrix3D values: the first three
    /// rows hold the axes, which are made unit before any scale is applied, and the last row holds
    /// the origin. A local placement's matrix is multiplied on the left of its parent's matrix,
    /// recursing up to the root on every call with no caching. PlacementAxes supplies the defaults
    /// for missing directions and the projections that keep each axis perpendicular to the ones
    /// before it.
    /// </summary>
    public static class PlacementExtensions
    {
        public static XbimMatrix3D ToMatrix3D(this IIfcLocalPlacement placement)
        {
            var local = placement.RelativePlacement == null ? new XbimMatrix3D() : placement.RelativePlacement.ToMatrix3D();
            return placement.PlacementRelTo is IIfcLocalPlacement parent ? XbimMatrix3D.Multiply(local, parent.ToMatrix3D()) : local;
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement placement)
        {
            return placement is IIfcAxis2Placement3D p3 ? p3.ToMatrix3D() : placement is IIfcAxis2Placement2D p2 ? p2.ToMatrix3D() : new XbimMatrix3D();
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement3D placement)
        {
            var p = placement.P;
            return PlacementAxes.Matrix(p[0], p[1], p[2], PlacementAxes.Point(placement.Location));
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcAxis2Placement2D placement)
        {
            var p = placement.P;
            return PlacementAxes.Matrix(p[0], p[1], new XbimVector3D(0, 0, 1), PlacementAxes.Point(placement.Location));
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcCartesianTransformationOperator op)
        {
            if (op is IIfcCartesianTransformationOperator3D op3)
            {
                return op3.ToMatrix3D();
            }
            double s = op.Scale.HasValue ? (double)op.Scale.Value : 1;
            var u1 = PlacementAxes.Vector(op.Axis1, new XbimVector3D(1, 0, 0)).Normalized();
            var y = new XbimVector3D(-u1.Y, u1.X, 0);
            var u2 = PlacementAxes.Project(PlacementAxes.Vector(op.Axis2, y), u1, y);
            return PlacementAxes.Matrix(u1 * s, u2 * s, new XbimVector3D(0, 0, 1), PlacementAxes.Point(op.LocalOrigin));
        }

        public static XbimMatrix3D ToMatrix3D(this IIfcCartesianTransformationOperator3D op)
        {
            double s = op.Scale.HasValue ? (double)op.Scale.Value : 1, s2 = s, s3 = s;
            if (op is IIfcCartesianTransformationOperator3DnonUniform nu)
            {
                s2 = nu.Scale2.HasValue ? (double)nu.Scale2.Value : s;
                s3 = nu.Scale3.HasValue ? (double)nu.Scale3.Value : s;
            }
            var u3 = PlacementAxes.Vector(op.Axis3, new XbimVector3D(0, 0, 1)).Normalized();
            var u1 = PlacementAxes.FirstProjAxis(u3, op.Axis1);
            var y = u3.CrossProduct(u1);
            var u2 = PlacementAxes.Project(PlacementAxes.Project(PlacementAxes.Vector(op.Axis2, y), u3, y), u1, y);
            return PlacementAxes.Matrix(u1 * s, u2 * s2, u3 * s3, PlacementAxes.Point(op.LocalOrigin));
        }
    }

    internal static class PlacementAxes
    {
        internal static XbimPoint3D Point(IIfcCartesianPoint p) => p == null ? XbimPoint3D.Zero : new XbimPoint3D(p.X, p.Dim > 1 ? p.Y : 0, p.Dim > 2 ? p.Z : 0);

        internal static XbimVector3D Vector(IIfcDirection d, XbimVector3D ifMissing) => d == null ? ifMissing : new XbimVector3D(d.X, d.Dim > 1 ? d.Y : 0, d.Dim > 2 ? d.Z : 0);

        internal static XbimMatrix3D Matrix(XbimVector3D x, XbimVector3D y, XbimVector3D z, XbimPoint3D o) => new XbimMatrix3D(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, o.X, o.Y, o.Z, 1);

        // the part of v normal to the unit vector n, made unit; a v along n gives the fallback
        internal static XbimVector3D Project(XbimVector3D v, XbimVector3D n, XbimVector3D fallback)
        {
            var r = v - n * v.DotProduct(n);
            return r.Length < 1e-12 ? fallback.Normalized() : r.Normalized();
        }

        internal static XbimVector3D FirstProjAxis(XbimVector3D z, IIfcDirection arg)
        {
            var def = Math.Abs(z.X - 1) < 1e-12 && Math.Abs(z.Y) < 1e-12 && Math.Abs(z.Z) < 1e-12 ? new XbimVector3D(0, 1, 0) : new XbimVector3D(1, 0, 0);
            return Project(Vector(arg, def), z, Project(def, z, new XbimVector3D(0, 1, 0)));
        }

        internal static List<XbimVector3D> Axes3D(IIfcDirection axis, IIfcDirection refDirection)
        {
            var z = Vector(axis, new XbimVector3D(0, 0, 1)).Normalized();
            var x = FirstProjAxis(z, refDirection);
            return new List<XbimVector3D> { x, z.CrossProduct(x), z };
        }

        internal static List<XbimVector3D> Axes2D(IIfcDirection refDirection)
        {
            var x = Vector(refDirection, new XbimVector3D(1, 0, 0)).Normalized();
            return new List<XbimVector3D> { x, new XbimVector3D(-x.Y, x.X, 0) };
        }
    }
}
