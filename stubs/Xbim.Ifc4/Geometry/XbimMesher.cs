// Stand-in for the xBIM toolkit (face meshing shared by the stand-in geometry engine and tessellator): written from the calls in 003_dormeTro, not the toolkit's source.
// Meshes what an item gives as faces: faceted breps (with voids), connected face sets and shells, face/shell based surface
// models, triangulated and polygonal face sets. Each IFC face becomes one XbimFaceTriangulation; a planar polygon with holes is
// joined into one outline by bridges and cut into triangles by ear clipping, keeping the face's orientation.
// Other items (swept, CSG, boolean, curves) give null: there are no faces to mesh.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Common.Geometry
{
    /// <summary>
    /// Mesh chooses a path by the kind of item and fills a Builder, which collects the vertices and
    /// faces. Points in face loops are shared through one vertex per IIfcCartesianPoint instance,
    /// while point lists are appended in one block and indexed from where that block starts.
    /// AddPolygon finds a plane from the Newell normal of the outline and projects every loop onto
    /// it. It then bridges the holes into the outline, taking them in order of their rightmost x,
    /// and ear-clips the result. Loops with fewer than three points, out-of-range indices and
    /// outlines with a zero normal are dropped without notice. Normals given by triangulated face
    /// sets are not read. ToShapeGeometry joins several meshes into one by shifting each mesh's
    /// face indices by the number of vertices already added.
    /// </summary>
    public static class XbimMesher
    {
        public static XbimShapeTriangulation Mesh(IIfcRepresentationItem item)
        {
            var mesh = new Builder();
            switch (item)
            {
                case IIfcFacetedBrep brep:
                    mesh.AddFaces(brep.Outer?.CfsFaces);
                    foreach (var shell in (brep as IIfcFacetedBrepWithVoids)?.Voids ?? Enumerable.Empty<IIfcClosedShell>()) mesh.AddFaces(shell.CfsFaces);
                    break;
                case IIfcConnectedFaceSet set:
                    mesh.AddFaces(set.CfsFaces);
                    break;
                case IIfcFaceBasedSurfaceModel model:
                    foreach (var set in model.FbsmFaces) mesh.AddFaces(set.CfsFaces);
                    break;
                case IIfcShellBasedSurfaceModel model:
                    foreach (var shell in model.SbsmBoundary.OfType<IIfcConnectedFaceSet>()) mesh.AddFaces(shell.CfsFaces);
                    break;
                case IIfcTriangulatedFaceSet set:
                    int start = mesh.AddPoints(set.Coordinates);
                    var triangles = set.CoordIndex.Select(t => t.Select(i => start + PointIndex(i, set.PnIndex)).ToList());
                    mesh.Faces.Add(new XbimFaceTriangulation(triangles.Where(t => t.Count == 3 && t.All(i => i >= start && i < mesh.Vertices.Count)).SelectMany(t => t)));
                    break;
                case IIfcPolygonalFaceSet set:
                    int first = mesh.AddPoints(set.Coordinates);
                    foreach (var face in set.Faces)
                    {
                        var loops = new List<IEnumerable<IfcPositiveInteger>> { face.CoordIndex };
                        if (face is IIfcIndexedPolygonalFaceWithVoids withVoids) loops.AddRange(withVoids.InnerCoordIndices);
                        mesh.AddPolygon(loops.Select(l => l.Select(i => first + PointIndex(i, set.PnIndex)).ToList()).ToList());
                    }
                    break;
                default:
                    return null;
            }
            return new XbimShapeTriangulation(mesh.Vertices, mesh.Faces);
        }

        // shape data in this stand-in's binary layout (see XbimShapeTriangulation.Write), the meshes joined into one
        public static XbimShapeGeometry ToShapeGeometry(IEnumerable<XbimShapeTriangulation> meshes)
        {
            var vertices = new List<XbimPoint3D>();
            var faces = new List<XbimFaceTriangulation>();
            foreach (var m in meshes)
            {
                int offset = vertices.Count;
                vertices.AddRange(m.Vertices);
                faces.AddRange(m.Faces.Select(f => new XbimFaceTriangulation(f.Indices.Select(i => i + offset))));
            }
            var all = new XbimShapeTriangulation(vertices, faces);
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream)) all.Write(writer);
            var shape = new XbimShapeGeometry { BoundingBox = all.BoundingBox };
            ((IXbimShapeGeometryData)shape).ShapeData = stream.ToArray();
            return shape;
        }

        // IFC indices count from 1; PnIndex, when given, maps them once more
        private static int PointIndex(IfcPositiveInteger i, IList<IfcPositiveInteger> pnIndex) => (int)(pnIndex.Count > 0 ? (long)pnIndex[(int)(long)i - 1] : (long)i) - 1;

        private class Builder
        {
            public readonly List<XbimPoint3D> Vertices = new List<XbimPoint3D>();
            public readonly List<XbimFaceTriangulation> Faces = new List<XbimFaceTriangulation>();
            private readonly Dictionary<IIfcCartesianPoint, int> m_Points = new Dictionary<IIfcCartesianPoint, int>();

            public int AddPoints(IIfcCartesianPointList3D list)
            {
                int start = Vertices.Count;
                foreach (var c in list?.CoordList ?? Enumerable.Empty<IItemSet<IfcLengthMeasure>>())
                    Vertices.Add(new XbimPoint3D(c.Count > 0 ? (double)c[0] : 0, c.Count > 1 ? (double)c[1] : 0, c.Count > 2 ? (double)c[2] : 0));
                return start;
            }

            public void AddFaces(IEnumerable<IIfcFace> faces)
            {
                foreach (var face in faces ?? Enumerable.Empty<IIfcFace>())
                {
                    var bounds = face.Bounds.Where(b => b.Bound is IIfcPolyLoop).OrderBy(b => b is IIfcFaceOuterBound ? 0 : 1).ToList();
                    AddPolygon(bounds.Select(b => Loop((IIfcPolyLoop)b.Bound, b.Orientation)).ToList());
                }
            }

            private List<int> Loop(IIfcPolyLoop loop, bool orientation)
            {
                var result = new List<int>();
                foreach (var p in loop.Polygon)
                {
                    if (!m_Points.TryGetValue(p, out int index))
                    {
                        m_Points[p] = index = Vertices.Count;
                        Vertices.Add(new XbimPoint3D(p.X, p.Dim > 1 ? p.Y : 0, p.Dim > 2 ? p.Z : 0));
                    }
                    result.Add(index);
                }
                if (!orientation) result.Reverse();
                return result;
            }

            // loops[0] is the outline, the others are holes; all hold vertex indices
            public void AddPolygon(List<List<int>> loops)
            {
                if (loops.Count == 0 || loops[0].Count < 3 || loops.Any(l => l.Any(i => i < 0 || i >= Vertices.Count))) return;
                var n = Normal(loops[0]);
                if (n.Length < 1e-12) return;
                n = n.Normalized();
                var u = (Math.Abs(n.X) < 0.9 ? new XbimVector3D(1, 0, 0) : new XbimVector3D(0, 1, 0)).CrossProduct(n).Normalized();
                var v = n.CrossProduct(u);
                var polys = loops.Where(l => l.Count >= 3).Select(l => l.Select(i => new Node(i, (Vertices[i] - XbimPoint3D.Zero).DotProduct(u), (Vertices[i] - XbimPoint3D.Zero).DotProduct(v))).ToList()).ToList();
                var outline = polys[0];
                var holes = polys.Skip(1).Select(h => Area(h) > 0 ? Enumerable.Reverse(h).ToList() : h).OrderByDescending(h => h.Max(p => p.X)).ToList();
                for (int k = 0; k < holes.Count; k++) outline = Bridge(outline, holes[k], holes.Skip(k + 1));
                Faces.Add(new XbimFaceTriangulation(EarClip(outline)));
            }

            private XbimVector3D Normal(List<int> loop)
            {
                var n = XbimVector3D.Zero;
                for (int i = 0; i < loop.Count; i++)
                {
                    XbimPoint3D a = Vertices[loop[i]], b = Vertices[loop[(i + 1) % loop.Count]];
                    n += new XbimVector3D((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
                }
                return n;
            }
        }

        private struct Node
        {
            public int Index;
            public double X;
            public double Y;
            public Node(int index, double x, double y) { Index = index; X = x; Y = y; }
        }

        private static double Area(List<Node> p) => Enumerable.Range(0, p.Count).Sum(i => p[i].X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * p[i].Y) / 2;

        private static double Cross(Node o, Node a, Node b) => (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);

        private static bool Crosses(Node a, Node b, Node c, Node d)
        {
            if (a.Index == c.Index || a.Index == d.Index || b.Index == c.Index || b.Index == d.Index) return false;
            double d1 = Cross(a, b, c), d2 = Cross(a, b, d), d3 = Cross(c, d, a), d4 = Cross(c, d, b);
            return d1 * d2 < 0 && d3 * d4 < 0;
        }

        // joins a hole to the outline by a cut from the hole's rightmost point to the nearest outline point the cut can reach
        private static List<Node> Bridge(List<Node> outline, List<Node> hole, IEnumerable<List<Node>> others)
        {
            int h = hole.IndexOf(hole.OrderByDescending(p => p.X).First());
            var edges = new[] { outline, hole }.Concat(others).SelectMany(l => l.Select((p, i) => (p, l[(i + 1) % l.Count]))).ToList();
            var order = Enumerable.Range(0, outline.Count).OrderBy(i => Math.Pow(outline[i].X - hole[h].X, 2) + Math.Pow(outline[i].Y - hole[h].Y, 2));
            int o = order.FirstOrDefault(i => !edges.Any(e => Crosses(outline[i], hole[h], e.Item1, e.Item2)));
            var result = outline.Take(o + 1).ToList();
            for (int k = 0; k <= hole.Count; k++) result.Add(hole[(h + k) % hole.Count]);
            result.AddRange(outline.Skip(o));
            return result;
        }

        // the outline runs counter-clockwise; a corner is cut off when it is convex and holds no other outline point
        private static List<int> EarClip(List<Node> poly)
        {
            var result = new List<int>();
            var p = new List<Node>(poly);
            while (p.Count > 3)
            {
                int ear = -1;
                for (int i = 0; i < p.Count && ear < 0; i++)
                {
                    Node a = p[(i + p.Count - 1) % p.Count], b = p[i], c = p[(i + 1) % p.Count];
                    if (Cross(a, b, c) <= 1e-12) continue;
                    if (!p.Any(q => q.Index != a.Index && q.Index != b.Index && q.Index != c.Index && Cross(a, b, q) >= 0 && Cross(b, c, q) >= 0 && Cross(c, a, q) >= 0)) ear = i;
                }
                // no ear (a degenerate outline): cut the first corner so that the loop ends
                if (ear < 0) ear = 0;
                result.AddRange(new[] { p[(ear + p.Count - 1) % p.Count].Index, p[ear].Index, p[(ear + 1) % p.Count].Index });
                p.RemoveAt(ear);
            }
            if (p.Count == 3) result.AddRange(p.Select(q => q.Index));
            return result;
        }
    }
}
