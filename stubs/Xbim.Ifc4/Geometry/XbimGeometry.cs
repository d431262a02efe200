// Stand-in for the xBIM toolkit (Xbim.Common.Geometry: points, vectors, matrices, boxes, shape data, engine interfaces): written from the calls in 003_dormeTro, not the toolkit's source.
// XbimMatrix3D uses row vectors: rows 1-3 are the images of the X, Y, Z axes, row 4 the offset; a point p maps to p * M,
// Multiply(a, b) = a * b applies a first, then b. Rotate/Scale append (M = M * R). The diagonal is stored as its difference
// from 1, so that new XbimMatrix3D() and default(XbimMatrix3D) are the identity, as 003 relies on.
// Shape data (PolyhedronBinary here) is this stand-in's own format: int vertex count, 3 doubles a vertex,
// int face count, then a face: int triangle count and 3 int vertex indices a triangle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Common.Geometry
{
    public struct XbimPoint3D : IEquatable<XbimPoint3D>
    {
        public double X;
        public double Y;
        public double Z;
        public XbimPoint3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static XbimPoint3D Zero => new XbimPoint3D(0, 0, 0);
        public static XbimVector3D operator -(XbimPoint3D a, XbimPoint3D b) => new XbimVector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XbimPoint3D operator +(XbimPoint3D p, XbimVector3D v) => new XbimPoint3D(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static XbimPoint3D operator -(XbimPoint3D p, XbimVector3D v) => new XbimPoint3D(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static bool operator ==(XbimPoint3D a, XbimPoint3D b) => a.Equals(b);
        public static bool operator !=(XbimPoint3D a, XbimPoint3D b) => !a.Equals(b);
        public bool Equals(XbimPoint3D other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is XbimPoint3D p && Equals(p);
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct XbimVector3D : IEquatable<XbimVector3D>
    {
        public double X;
        public double Y;
        public double Z;
        public XbimVector3D(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static XbimVector3D Zero => new XbimVector3D(0, 0, 0);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        // a zero vector has no direction: it is given back unchanged
        public XbimVector3D Normalized() { double l = Length; return l == 0 ? this : new XbimVector3D(X / l, Y / l, Z / l); }
        public XbimVector3D Negated() => new XbimVector3D(-X, -Y, -Z);
        public double DotProduct(XbimVector3D v) => X * v.X + Y * v.Y + Z * v.Z;
        public XbimVector3D CrossProduct(XbimVector3D v) => new XbimVector3D(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        public double Angle(XbimVector3D v) { double l = Length * v.Length; return l == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(v) / l))); }
        // angular tolerances; parallel includes opposite
        public bool IsParallel(XbimVector3D v, double angularTolerance) { double a = Angle(v); return a <= angularTolerance || a >= Math.PI - angularTolerance; }
        public bool IsOpposite(XbimVector3D v, double angularTolerance) => Angle(v) >= Math.PI - angularTolerance;
        public bool IsNormal(XbimVector3D v, double angularTolerance) => Math.Abs(Angle(v) - Math.PI / 2) <= angularTolerance;
        public bool IsEqual(XbimVector3D v, double tolerance) => Math.Abs(X - v.X) <= tolerance && Math.Abs(Y - v.Y) <= tolerance && Math.Abs(Z - v.Z) <= tolerance;
        public static XbimVector3D operator *(XbimVector3D v, double d) => new XbimVector3D(v.X * d, v.Y * d, v.Z * d);
        public static XbimVector3D operator *(double d, XbimVector3D v) => v * d;
        public static XbimVector3D operator +(XbimVector3D a, XbimVector3D b) => new XbimVector3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XbimVector3D operator -(XbimVector3D a, XbimVector3D b) => new XbimVector3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XbimVector3D operator -(XbimVector3D v) => v.Negated();
        public static bool operator ==(XbimVector3D a, XbimVector3D b) => a.Equals(b);
        public static bool operator !=(XbimVector3D a, XbimVector3D b) => !a.Equals(b);
        public bool Equals(XbimVector3D other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is XbimVector3D v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(X, Y, Z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    public struct XbimMatrix3D
    {
        private double m_11, m_12, m_13, m_14, m_21, m_22, m_23, m_24, m_31, m_32, m_33, m_34, m_41, m_42, m_43, m_44;
        public XbimMatrix3D(double m11, double m12, double m13, double m14, double m21, double m22, double m23, double m24, double m31, double m32, double m33, double m34, double offsetX, double offsetY, double offsetZ, double m44)
        {
            m_11 = m11 - 1; m_12 = m12; m_13 = m13; m_14 = m14;
            m_21 = m21; m_22 = m22 - 1; m_23 = m23; m_24 = m24;
            m_31 = m31; m_32 = m32; m_33 = m33 - 1; m_34 = m34;
            m_41 = offsetX; m_42 = offsetY; m_43 = offsetZ; m_44 = m44 - 1;
        }
        public XbimMatrix3D(XbimVector3D offset) : this() { m_41 = offset.X; m_42 = offset.Y; m_43 = offset.Z; }
        public XbimMatrix3D(XbimMatrix3D m) { this = m; }
        private XbimMatrix3D(double[] a) : this(a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9], a[10], a[11], a[12], a[13], a[14], a[15]) { }
        public double M11 { get => m_11 + 1; set => m_11 = value - 1; }
        public double M12 { get => m_12; set => m_12 = value; }
        public double M13 { get => m_13; set => m_13 = value; }
        public double M14 { get => m_14; set => m_14 = value; }
        public double M21 { get => m_21; set => m_21 = value; }
        public double M22 { get => m_22 + 1; set => m_22 = value - 1; }
        public double M23 { get => m_23; set => m_23 = value; }
        public double M24 { get => m_24; set => m_24 = value; }
        public double M31 { get => m_31; set => m_31 = value; }
        public double M32 { get => m_32; set => m_32 = value; }
        public double M33 { get => m_33 + 1; set => m_33 = value - 1; }
        public double M34 { get => m_34; set => m_34 = value; }
        public double OffsetX { get => m_41; set => m_41 = value; }
        public double OffsetY { get => m_42; set => m_42 = value; }
        public double OffsetZ { get => m_43; set => m_43 = value; }
        public double M44 { get => m_44 + 1; set => m_44 = value - 1; }
        public static XbimMatrix3D Identity => new XbimMatrix3D();
        public bool IsIdentity => new[] { m_11, m_12, m_13, m_14, m_21, m_22, m_23, m_24, m_31, m_32, m_33, m_34, m_41, m_42, m_43, m_44 }.All(d => d == 0);
        private double[] ToArray() => new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, OffsetX, OffsetY, OffsetZ, M44 };
        internal double Determinant3x3 => M11 * (M22 * M33 - M23 * M32) - M12 * (M21 * M33 - M23 * M31) + M13 * (M21 * M32 - M22 * M31);

        public XbimPoint3D Transform(XbimPoint3D p)
        {
            double x = p.X * M11 + p.Y * M21 + p.Z * M31 + OffsetX, y = p.X * M12 + p.Y * M22 + p.Z * M32 + OffsetY, z = p.X * M13 + p.Y * M23 + p.Z * M33 + OffsetZ;
            double w = p.X * M14 + p.Y * M24 + p.Z * M34 + M44;
            return w == 1 || w == 0 ? new XbimPoint3D(x, y, z) : new XbimPoint3D(x / w, y / w, z / w);
        }

        public XbimVector3D Transform(XbimVector3D v) => new XbimVector3D(v.X * M11 + v.Y * M21 + v.Z * M31, v.X * M12 + v.Y * M22 + v.Z * M32, v.X * M13 + v.Y * M23 + v.Z * M33);

        public static XbimMatrix3D Multiply(XbimMatrix3D a, XbimMatrix3D b)
        {
            double[] x = a.ToArray(), y = b.ToArray(), r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
            return new XbimMatrix3D(r);
        }

        public static XbimMatrix3D operator *(XbimMatrix3D a, XbimMatrix3D b) => Multiply(a, b);

        // Gauss-Jordan with partial pivoting; a singular matrix cannot be inverted
        public void Invert()
        {
            double[] a = ToArray(), r = Identity.ToArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i * 4 + c]) > Math.Abs(a[p * 4 + c])) p = i;
                if (Math.Abs(a[p * 4 + c]) < 1e-15) throw new InvalidOperationException("The matrix is not invertible.");
                for (int j = 0; j < 4; j++) { (a[c * 4 + j], a[p * 4 + j]) = (a[p * 4 + j], a[c * 4 + j]); (r[c * 4 + j], r[p * 4 + j]) = (r[p * 4 + j], r[c * 4 + j]); }
                double d = a[c * 4 + c];
                for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i * 4 + c];
                    for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; }
                }
            }
            this = new XbimMatrix3D(r);
        }

        public void RotateAroundXAxis(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); this *= new XbimMatrix3D(1, 0, 0, 0, 0, c, s, 0, 0, -s, c, 0, 0, 0, 0, 1); }
        public void RotateAroundYAxis(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); this *= new XbimMatrix3D(c, 0, -s, 0, 0, 1, 0, 0, s, 0, c, 0, 0, 0, 0, 1); }
        public void RotateAroundZAxis(double angle) { double c = Math.Cos(angle), s = Math.Sin(angle); this *= new XbimMatrix3D(c, s, 0, 0, -s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1); }
        public void Scale(double s) => Scale(new XbimVector3D(s, s, s));
        public void Scale(XbimVector3D s) { this *= new XbimMatrix3D(s.X, 0, 0, 0, 0, s.Y, 0, 0, 0, 0, s.Z, 0, 0, 0, 0, 1); }
        public override string ToString() => string.Join(",", ToArray().Select(d => d.ToString(CultureInfo.InvariantCulture)));
    }

    // default(XbimRect3D) holds no point and is empty
    public struct XbimRect3D
    {
        /// <summary>
        /// Emptiness lives in this flag, so Empty and default(XbimRect3D) are the same empty box,
        /// and the first Union takes its point as the whole box; in xBIM, Empty is marked by
        /// negative infinite sizes, and default(XbimRect3D) is a zero-size box at the origin that
        /// does not count as empty.
        /// </summary>
        private bool m_HasPoints;
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public double SizeX { get; private set; }
        public double SizeY { get; private set; }
        public double SizeZ { get; private set; }
        public static XbimRect3D Empty => default;
        public bool IsEmpty => !m_HasPoints;
        public XbimPoint3D Min => new XbimPoint3D(X, Y, Z);
        public XbimPoint3D Max => new XbimPoint3D(X + SizeX, Y + SizeY, Z + SizeZ);

        public void Union(XbimPoint3D p)
        {
            if (!m_HasPoints) { m_HasPoints = true; X = p.X; Y = p.Y; Z = p.Z; SizeX = SizeY = SizeZ = 0; return; }
            XbimPoint3D min = Min, max = Max;
            X = Math.Min(min.X, p.X); Y = Math.Min(min.Y, p.Y); Z = Math.Min(min.Z, p.Z);
            SizeX = Math.Max(max.X, p.X) - X; SizeY = Math.Max(max.Y, p.Y) - Y; SizeZ = Math.Max(max.Z, p.Z) - Z;
        }

        public void Union(XbimRect3D r) { if (!r.IsEmpty) { Union(r.Min); Union(r.Max); } }
    }

    public enum XbimGeometryType { Undefined, PolyhedronBinary }

    public interface IXbimShapeGeometryData
    {
        byte[] ShapeData { get; set; }
    }

    public class XbimShapeGeometry : IXbimShapeGeometryData
    {
        private byte[] m_Data;
        // the text form carries the same bytes, one char a byte
        public string ShapeData { get => m_Data == null ? null : Encoding.Latin1.GetString(m_Data); set => m_Data = value == null ? null : Encoding.Latin1.GetBytes(value); }
        byte[] IXbimShapeGeometryData.ShapeData { get => m_Data; set => m_Data = value; }
        public XbimRect3D BoundingBox { get; set; }
        public XbimMatrix3D? LocalShapeDisplacement { get; set; }
    }

    public class XbimFaceTriangulation
    {
        public XbimFaceTriangulation(IEnumerable<int> indices) { Indices = indices.ToList(); }
        public List<int> Indices { get; }
        public int TriangleCount => Indices.Count / 3;
    }

    public class XbimShapeTriangulation
    {
        public XbimShapeTriangulation(IEnumerable<XbimPoint3D> vertices, IEnumerable<XbimFaceTriangulation> faces) { Vertices = vertices.ToList(); Faces = faces.ToList(); }
        public List<XbimPoint3D> Vertices { get; }
        public List<XbimFaceTriangulation> Faces { get; }

        public XbimRect3D BoundingBox
        {
            get { var box = XbimRect3D.Empty; foreach (var v in Vertices) box.Union(v); return box; }
        }

        // a mirroring matrix turns the triangles over, so that they keep facing outwards
        public XbimShapeTriangulation Transform(XbimMatrix3D matrix)
        {
            bool flip = matrix.Determinant3x3 < 0;
            var faces = Faces.Select(f => new XbimFaceTriangulation(flip ? Enumerable.Range(0, f.TriangleCount).SelectMany(t => new[] { f.Indices[t * 3], f.Indices[t * 3 + 2], f.Indices[t * 3 + 1] }) : f.Indices));
            return new XbimShapeTriangulation(Vertices.Select(matrix.Transform), faces);
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(Vertices.Count);
            foreach (var v in Vertices) { writer.Write(v.X); writer.Write(v.Y); writer.Write(v.Z); }
            writer.Write(Faces.Count);
            foreach (var f in Faces)
            {
                writer.Write(f.TriangleCount);
                for (int i = 0; i < f.TriangleCount * 3; i++) writer.Write(f.Indices[i]);
            }
        }
    }

    public interface IXbimGeometryObject
    {
        bool IsValid { get; }
        XbimRect3D BoundingBox { get; }
        IXbimGeometryObject Transform(XbimMatrix3D matrix3D);
    }

    public interface IXbimSolidSet : IXbimGeometryObject
    {
        IXbimSolidSet Cut(IXbimSolidSet solids, double tolerance);
        void Add(IXbimGeometryObject geometryObject);
    }

    public interface IXbimSolid : IXbimGeometryObject
    {
        IXbimSolidSet Cut(IXbimSolidSet solids, double tolerance);
    }

    public interface IXbimGeometryEngine
    {
        IXbimGeometryObject Create(IIfcGeometricRepresentationItem geometryObject);
        XbimShapeGeometry CreateShapeGeometry(IXbimGeometryObject geometryObject, double precision, double deflection, double angle, XbimGeometryType storageType);
        IXbimSolid CreateSolid(IIfcExtrudedAreaSolid solid);
        IXbimSolidSet CreateSolidSet(IIfcPolygonalFaceSet shell);
    }
}

namespace Xbim.Common.XbimExtensions
{
    public static class BinaryReaderExtensions
    {
        public static XbimShapeTriangulation ReadShapeTriangulation(this BinaryReader reader)
        {
            var vertices = new XbimPoint3D[reader.ReadInt32()];
            for (int i = 0; i < vertices.Length; i++) vertices[i] = new XbimPoint3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble());
            var faces = new XbimFaceTriangulation[reader.ReadInt32()];
            for (int i = 0; i < faces.Length; i++)
            {
                var indices = new int[reader.ReadInt32() * 3];
                for (int j = 0; j < indices.Length; j++) indices[j] = reader.ReadInt32();
                faces[i] = new XbimFaceTriangulation(indices);
            }
            return new XbimShapeTriangulation(vertices, faces);
        }
    }
}
