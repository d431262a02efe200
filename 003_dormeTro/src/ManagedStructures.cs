/*
 * Holds the geometry and model data that other code passes around. Curve segments form a class
 * hierarchy: the base class is both a straight line and a set of virtual getters with neutral
 * defaults, and each shape subclass overrides the getters for the data it stores. Segments are
 * collected in ManagedCurveSegmentArray, which moves or scales all of them in one call and groups
 * them into an outer contour and inner contours in ManagedCurveGroup. Face sets create triangular
 * IFC faces, points and colours inside committed transactions on an IfcStore. Placements and bolt
 * joint parameter bags are plain data holders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using static dormeTro.ManagedCurveSegmentBase;

namespace dormeTro
{
    /// <summary>
    /// Every field starts as an empty string, so a reader gets "" rather than null for any
    /// attribute never assigned.
    /// </summary>
    public class ManagedHeaderAttributes
    {
        public string description = "";
        public string name = "";
        public string author = "";
        public string organization = "";
        public string preprocessorVersion = "";
        public string originatingSystem = "";
        public string authorization = "";
        public string schemaIdentifiers = "";

        public string projectName = "";
        public string projectDescription = "";
        public string authorFamilyName = "";
        public string authorGivenName = "";
        public string projectGuid = "";
    }

    /// <summary>
    /// Used directly as a straight line from startPoint to endPoint, since AddLineSegment creates
    /// plain instances. The virtual getters return neutral values (zero radius and angles, centre
    /// at the origin, X reference, Z normal), so callers can query any segment the same way and
    /// only the subclasses that store such data override them.
    /// </summary>
    public class ManagedCurveSegmentBase : ICloneable
    {
        /// <summary>
        /// Subclass constructors that do not chain to another base constructor run this one, so
        /// their start and end points begin at the default point.
        /// </summary>
        internal ManagedCurveSegmentBase()
        {
            startPoint = new XbimPoint3D();
            endPoint = new XbimPoint3D();
        }

        internal ManagedCurveSegmentBase(XbimPoint3D start, XbimPoint3D end)
        {
            startPoint = start;
            endPoint = end;
        }
        /// <summary>
        /// Returns the runtime class name, e.g. "ManagedCurveSegmentArc" for an arc, which callers
        /// can test to tell segment kinds apart.
        /// </summary>
        public string GetTypeName()
        {
            return this.GetType().Name;
        }
        /// <summary>
        /// MemberwiseClone copies fields shallowly, so a polyline clone would share its point list
        /// with the original. The list is copied so that transforming or scaling the clone leaves
        /// the original's points where they were.
        /// </summary>
        public object Clone()
        {
            object clone = this.MemberwiseClone();
            if (clone is ManagedCurveSegmentPolyLine polyLine)
                polyLine._points = new List<XbimPoint3D>(polyLine._points);
            return clone;
        }

        /// <summary>
        /// Only the polyline overrides this, so every other segment reports zero points.
        /// </summary>
        public virtual int PointsCount()
        {
            return 0;
        }

        public virtual XbimPoint3D GetPoint(int iter)
        {
            return new XbimPoint3D();
        }

        /// <summary>
        /// Moves the start and end points through the matrix. Some overrides do not call this, so
        /// which fields move depends on the segment type.
        /// </summary>
        internal virtual void Transform(XbimMatrix3D matr)
        {
            startPoint = matr.Transform(startPoint);
            endPoint = matr.Transform(endPoint);
        }

        /// <summary>
        /// Scales about the origin by multiplying each coordinate, e.g. (1, 2, 3) with dScale 1000
        /// becomes (1000, 2000, 3000). Overrides call this first and then scale their own data.
        /// </summary>
        public virtual void ScaleData(double dScale)
        {
            startPoint = new XbimPoint3D(startPoint.X * dScale, startPoint.Y * dScale, startPoint.Z * dScale);
            endPoint = new XbimPoint3D(endPoint.X * dScale, endPoint.Y * dScale, endPoint.Z * dScale);
        }

        /// <summary>
        /// Does nothing here, so plain lines and ellipses keep their data under a revolve
        /// transform. Polyline, arc and circle override it.
        /// </summary>
        internal virtual void TransformToRevolve(XbimMatrix3D matr)
        { }
        public virtual double GetRadius()
        { return 0.0; }

        public virtual double GetRadius2()
        { return 0.0; }

        public virtual XbimPoint3D GetCenter()
        { return new XbimPoint3D(0, 0, 0); }

        public virtual double GetStartAngle()
        { return 0; }

        public virtual double GetEndAngle()
        { return 0; }

        public virtual double GetAngle()
        { return 0; }

        public virtual XbimVector3D GetReference()
        { return new XbimVector3D(1, 0, 0); }

        public virtual XbimVector3D GetNormal()
        { return new XbimVector3D(0, 0, 1); }

        public virtual double GetWidth()
        {
            return 0;
        }

        public virtual double GetLength()
        {
            return 0;
        }

        public virtual bool GetCenterPtRight()
        {
            return false;
        }

        /// <summary>
        /// Returns the stored start point as it stands. Transform on a polyline, circle or ellipse
        /// does not update this value.
        /// </summary>
        public XbimPoint3D GetBaseStartPoint()
        {
            return startPoint;
        }

        public XbimPoint3D GetBaseEndPoint()
        {
            return endPoint;
        }

        internal XbimPoint3D startPoint { get; set; }
        internal XbimPoint3D endPoint { get; set; }
    }
    /// <summary>
    /// A segment made of an ordered list of points. The inherited start and end points stay at
    /// their defaults, because the constructor sets only the list.
    /// </summary>
    public class ManagedCurveSegmentPolyLine : ManagedCurveSegmentBase
    {
        /// <summary>
        /// The constructor copies the caller's list, so later changes the caller makes to its own
        /// list do not reach the segment.
        /// </summary>
        internal List<XbimPoint3D> _points = null;
        internal ManagedCurveSegmentPolyLine(List<XbimPoint3D> points)
        {
            _points = new List<XbimPoint3D>(points);
        }

        /// <summary>
        /// Builds a frame from the first three points: the origin is point 0, X points from point 0
        /// to point 1, Z is normal to the plane of the three points, and Y completes the frame. The
        /// axes go in the matrix rows and the origin goes in the offset. Example: (0,0,0), (2,0,0),
        /// (2,3,0) gives X (1,0,0), Y (0,1,0), Z (0,0,1) and offset (0,0,0).
        /// </summary>
        internal XbimMatrix3D GetPlaneMatrix()
        {
            XbimMatrix3D res = new XbimMatrix3D();
            // With fewer than three points the default-constructed matrix is returned unchanged.
            if (_points.Count >= 3)
            {
                XbimPoint3D origin = _points[0];
                XbimVector3D vx = (_points[1] - _points[0]).Normalized();
                XbimVector3D vy = (_points[2] - _points[1]).Normalized();
                XbimVector3D vz = vx.CrossProduct(vy).Normalized();
                // Y is recomputed from Z × X so the axes are orthogonal even when the second edge
                // is not at a right angle to the first. For (0,0,0), (1,0,0), (2,1,0) the raw Y is
                // (0.707,0.707,0), and Z × X turns it into (0,1,0).
                vy = vz.CrossProduct(vx).Normalized();
                res.M11 = vx.X;
                res.M12 = vx.Y;
                res.M13 = vx.Z;
                res.M21 = vy.X;
                res.M22 = vy.Y;
                res.M23 = vy.Z;
                res.M31 = vz.X;
                res.M32 = vz.Y;
                res.M33 = vz.Z;
                res.OffsetX = origin.X;
                res.OffsetY = origin.Y;
                res.OffsetZ = origin.Z;
            }
            return res;
        }

        /// <summary>
        /// For a polyline the revolve transform is the same as the full transform.
        /// </summary>
        internal override void TransformToRevolve(XbimMatrix3D matr)
        {
            Transform(matr);
        }

        /// <summary>
        /// Only the stored points are mapped. The base method is not called, so the inherited start
        /// and end points stay as they were.
        /// </summary>
        internal override void Transform(XbimMatrix3D matr)
        {
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i] = matr.Transform(_points[i]);
            }
        }

        /// <summary>
        /// The base call scales the inherited start and end points, then every stored point is
        /// scaled by the same factor.
        /// </summary>
        public override void ScaleData(double dScale)
        {
            base.ScaleData(dScale);
            for (int i = 0; i < _points.Count; i++)
            {
                _points[i] = new XbimPoint3D(_points[i].X * dScale, _points[i].Y * dScale, _points[i].Z * dScale);
            }
        }

        public override int PointsCount()
        {
            return _points.Count;
        }

        /// <summary>
        /// iter must be between 0 and PointsCount() - 1. Otherwise the list indexer throws.
        /// </summary>
        public override XbimPoint3D GetPoint(int iter)
        {
            return _points[iter];
        }

        /// <summary>
        /// Recognises a closed four-sided outline given as exactly five points whose last point
        /// repeats the first. The corners at points 1, 2 and 3 must each join perpendicular edges
        /// within the 0.001 tolerance.
        /// </summary>
        public bool IsRect()
        {
            // Closure is tested with exact equality, so a last point that differs from the first
            // by any amount fails the test.
            if ((_points.Count != 5) || !_points[4].Equals(_points[0]))
                return false;
            // Example: (0,0,0), (4,0,0), (4,2,0), (0,2,0), (0,0,0). The edge pairs at points 1, 2
            // and 3 are X then Y, Y then X, and X then Y, all perpendicular, so the result is
            // true.
            for (int iter = 1; iter < 4; iter++)
            {
                XbimVector3D v1 = _points[iter] - _points[iter - 1];
                XbimVector3D v2 = _points[iter + 1] - _points[iter];
                if (!v1.IsNormal(v2, 0.001))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the side lengths and the direction of the side along the world X axis, but only
        /// for a rectangle that IsRect accepts whose first edge lies along world X or Y within
        /// 0.01. Otherwise it returns false and leaves the ref arguments untouched.
        /// </summary>
        public bool GetRectData(ref double length, ref double height, ref XbimVector3D rectX)
        {
            if (!IsRect())
                return false;
            XbimVector3D v1 = _points[1] - _points[0];
            XbimVector3D v2 = _points[2] - _points[1];
            XbimVector3D v = new XbimVector3D(1, 0, 0);
            // First edge along X: for (0,0,0), (4,0,0), (4,2,0) the result is length 4, height 2
            // and rectX (1,0,0).
            if (v1.IsParallel(v, 0.01))
            {
                length = v1.Length;
                height = v2.Length;
                rectX = v1.Normalized();
                return true;
            }
            v = new XbimVector3D(0, 1, 0);
            // First edge along Y: the roles swap so that length is still measured along X. For
            // (0,0,0), (0,2,0), (4,2,0) the result is length 4, height 2 and rectX (1,0,0).
            if (v1.IsParallel(v, 0.01))
            {
                length = v2.Length;
                height = v1.Length;
                rectX = v2.Normalized();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A circular arc given by centre, normal, reference direction, radius, optional start and end
    /// angles, and a sense flag. A different constructor holds only a radius and a flag for which
    /// side the centre lies on.
    /// </summary>
    class ManagedCurveSegmentArc : ManagedCurveSegmentBase
    {
        /// <summary>
        /// senseAgreement and centerPtRight are not set here, so they keep their default of false.
        /// </summary>
        internal ManagedCurveSegmentArc()
        {
            centerPoint = new XbimPoint3D(0, 0, 0);
            normal = new XbimVector3D(0, 0, 1);
            reference = new XbimVector3D(1, 0, 0);
            radius = 0;
            startAngle = 0;
            endAngle = 0;
        }

        /// <summary>
        /// Angles are not given here, so startAngle and endAngle stay at 0.
        /// </summary>
        internal ManagedCurveSegmentArc(XbimPoint3D start, XbimPoint3D end, XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius, bool senseAgreement = true)
            : base(start, end)
        {
            centerPoint = center;
            this.normal = normal;
            this.reference = reference;
            this.radius = radius;
            this.senseAgreement = senseAgreement;
        }
        internal ManagedCurveSegmentArc(XbimPoint3D start, XbimPoint3D end, XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius, double startAngle, double endAngle, bool senseAgreement = true)
            : base(start, end)
        {
            centerPoint = center;
            this.normal = normal;
            this.reference = reference;
            this.radius = radius;
            this.startAngle = startAngle;
            this.endAngle = endAngle;
            this.senseAgreement = senseAgreement;
        }

        /// <summary>
        /// No end points are given, so start and end come from the base default constructor.
        /// </summary>
        internal ManagedCurveSegmentArc(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius, double startAngle, double endAngle, bool senseAgreement = true)
        {
            centerPoint = center;
            this.normal = normal;
            this.reference = reference;
            this.radius = radius;
            this.startAngle = startAngle;
            this.endAngle = endAngle;
            this.senseAgreement = senseAgreement;
        }

        /// <summary>
        /// Only the radius and the centre side are set. Centre, vectors and angles keep their
        /// defaults.
        /// </summary>
        internal ManagedCurveSegmentArc(double radius, bool centerPtRight)
        {
            this.radius = radius;
            this.centerPtRight = centerPtRight;
        }

        public override double GetRadius()
        {
            return radius;
        }

        public override XbimPoint3D GetCenter()
        {
            return centerPoint;
        }

        public override bool GetCenterPtRight()
        {
            return centerPtRight;
        }

        /// <summary>
        /// Moves the end points and the centre but leaves reference and normal as they were, unlike
        /// Transform, which also maps both vectors.
        /// </summary>
        internal override void TransformToRevolve(XbimMatrix3D matr)
        {
            base.Transform(matr);
            centerPoint = matr.Transform(centerPoint);
        }

        internal override void Transform(XbimMatrix3D matr)
        {
            base.Transform(matr);
            centerPoint = matr.Transform(centerPoint);
            reference = matr.Transform(reference);
            normal = matr.Transform(normal);
        }

        /// <summary>
        /// Scales the end points, the centre and the radius. Normal and reference are directions
        /// and are left unscaled.
        /// </summary>
        public override void ScaleData(double dScale)
        {
            base.ScaleData(dScale);
            centerPoint = new XbimPoint3D(centerPoint.X * dScale, centerPoint.Y * dScale, centerPoint.Z * dScale);
            radius *= dScale;
        }

        public override double GetStartAngle()
        {
            return startAngle;
        }

        public override double GetEndAngle()
        {
            return endAngle;
        }

        public override XbimVector3D GetReference()
        {
            return reference;
        }
        public override XbimVector3D GetNormal()
        {
            return normal;
        }

        internal XbimPoint3D centerPoint { get; set; }
        internal XbimVector3D normal { get; set; }
        internal XbimVector3D reference { get; set; }
        internal double radius { get; set; }
        internal bool senseAgreement { get; set; }
        internal double startAngle { get; set; }
        internal double endAngle { get; set; }
        internal bool centerPtRight { get; set; }
    }
    /// <summary>
    /// A full circle given by centre, normal, reference and radius. It has no angles, and its end
    /// points stay at their defaults.
    /// </summary>
    class ManagedCurveSegmentCircle : ManagedCurveSegmentBase
    {
        internal ManagedCurveSegmentCircle()
        {
            centerPoint = new XbimPoint3D();
            normal = new XbimVector3D();
            reference = new XbimVector3D();
            radius = 0;
        }

        internal ManagedCurveSegmentCircle(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius)
        {
            centerPoint = center;
            this.normal = normal;
            this.reference = reference;
            this.radius = radius;
        }

        /// <summary>
        /// Normal and reference keep their default values with this constructor.
        /// </summary>
        internal ManagedCurveSegmentCircle(XbimPoint3D center, double radius)
        {
            centerPoint = center;
            this.radius = radius;
        }

        public override XbimPoint3D GetCenter()
        {
            return centerPoint;
        }

        public override double GetRadius()
        {
            return radius;
        }

        /// <summary>
        /// The revolve transform moves only the centre.
        /// </summary>
        internal override void TransformToRevolve(XbimMatrix3D matr)
        {
            centerPoint = matr.Transform(centerPoint);
        }

        /// <summary>
        /// The base method is not called, so the inherited start and end points are not moved, only
        /// the centre and both vectors.
        /// </summary>
        internal override void Transform(XbimMatrix3D matr)
        {
            centerPoint = matr.Transform(centerPoint);
            reference = matr.Transform(reference);
            normal = matr.Transform(normal);
        }

        /// <summary>
        /// The base call also scales the start and end points, then the centre and the radius
        /// follow.
        /// </summary>
        public override void ScaleData(double dScale)
        {
            base.ScaleData(dScale);
            centerPoint = new XbimPoint3D(centerPoint.X * dScale, centerPoint.Y * dScale, centerPoint.Z * dScale);
            radius *= dScale;
        }

        internal XbimPoint3D centerPoint { get; set; }
        internal XbimVector3D normal { get; set; }
        internal XbimVector3D reference { get; set; }
        internal double radius { get; set; }
    }
    /// <summary>
    /// Holds only two side lengths, which SetSides sets after construction. The constructor starts
    /// them at 0.
    /// </summary>
    class ManagedCurveSegmentRectangle : ManagedCurveSegmentBase
    {
        internal ManagedCurveSegmentRectangle()
        {
            Width = 0;
            Length = 0;
        }

        public void SetSides(double width, double length)
        {
            Width = width;
            Length = length;
        }

        public override void ScaleData(double dScale)
        {
            base.ScaleData(dScale);
            Width *= dScale;
            Length *= dScale;
        }

        public override double GetWidth()
        {
            return Width;
        }

        public override double GetLength()
        {
            return Length;
        }

        internal double Width { get; set; }
        internal double Length { get; set; }
    }
    /// <summary>
    /// An ellipse whose first radius is returned by GetRadius and second by GetRadius2, placed by
    /// centre, normal and reference direction.
    /// </summary>
    class ManagedCurveSegmentEllipse : ManagedCurveSegmentBase
    {
        internal ManagedCurveSegmentEllipse(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius1, double radius2)
        {
            centerPoint = center;
            this.normal = normal;
            this.reference = reference;
            this.radius1 = radius1;
            this.radius2 = radius2;
        }

        public override XbimPoint3D GetCenter()
        {
            return centerPoint;
        }

        public override double GetRadius()
        {
            return radius1;
        }

        public override double GetRadius2()
        {
            return radius2;
        }

        public override XbimVector3D GetReference()
        {
            return reference;
        }
        public override XbimVector3D GetNormal()
        {
            return normal;
        }

        /// <summary>
        /// There is no TransformToRevolve override, so the base no-op applies, and this method does
        /// not move the start and end points.
        /// </summary>
        internal override void Transform(XbimMatrix3D matr)
        {
            centerPoint = matr.Transform(centerPoint);
            reference = matr.Transform(reference);
            normal = matr.Transform(normal);
        }

        /// <summary>
        /// Both radii scale by the same factor, so the ratio between them is kept, e.g. 2 and 1
        /// with factor 10 become 20 and 10.
        /// </summary>
        public override void ScaleData(double dScale)
        {
            base.ScaleData(dScale);
            centerPoint = new XbimPoint3D(centerPoint.X * dScale, centerPoint.Y * dScale, centerPoint.Z * dScale);
            radius1 *= dScale;
            radius2 *= dScale;
        }
        internal XbimPoint3D centerPoint { get; set; }
        internal XbimVector3D normal { get; set; }
        internal XbimVector3D reference { get; set; }
        internal double radius1 { get; set; }
        internal double radius2 { get; set; }
    }

    /// <summary>
    /// Adds start and end angles and a sense flag to the ellipse. Transform, scaling and the other
    /// getters are inherited unchanged.
    /// </summary>
    class ManagedCurveSegmentEllipseArc : ManagedCurveSegmentEllipse
    {
        internal ManagedCurveSegmentEllipseArc(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius1, double radius2, double startAngle, double endAngle, bool senseAgreement)
            : base(center, normal, reference, radius1, radius2)
        {
            this.startAngle = startAngle;
            this.endAngle = endAngle;
            this.senseAgreement = senseAgreement;
        }

        public override double GetStartAngle()
        {
            return startAngle;
        }

        public override double GetEndAngle()
        {
            return endAngle;
        }

        internal double startAngle { get; set; }
        internal double endAngle { get; set; }
        internal bool senseAgreement { get; set; }
    }

    /// <summary>
    /// Ordered list of curve segments that make up one contour. Segments are appended in call
    /// order, and Transform and ScaleAllSegmentsData apply each segment's own override in that
    /// order.
    /// </summary>
    public class ManagedCurveSegmentArray : IEnumerable
    {
        private List<ManagedCurveSegmentBase> _segments;

        public ManagedCurveSegmentArray()
        {
            _segments = new List<ManagedCurveSegmentBase>();
        }

        /// <summary>
        /// A null segment is ignored, so AddRange drops nulls from its input and keeps the rest.
        /// </summary>
        internal void Add(ManagedCurveSegmentBase segment)
        {
            if (segment != null)
                _segments.Add(segment);
        }

        internal void AddRange(List<ManagedCurveSegmentBase> segments)
        {
            foreach (var curve in segments)
            {
                Add(curve);
            }
        }
        internal ManagedCurveSegmentBase this[int index]
        {
            get { return _segments[index]; }
            set { _segments[index] = value; }
        }

        public ManagedCurveSegmentBase GetSegment(int iter)
        {
            return _segments[iter];
        }

        /// <summary>
        /// When the list holds exactly one segment and it is an arc, the arc is turned around if
        /// the new line's start is closer to the arc's start than to its end. Example: arc from
        /// (0,0,0) to (1,1,0) and a line starting at (0,0,0). The distance to the end, 1.414,
        /// exceeds the distance to the start, 0, so the arc is reversed and now ends where the line
        /// begins.
        /// </summary>
        public void AddLineSegment(XbimPoint3D start, XbimPoint3D end)
        {
            if ((_segments.Count == 1) && (_segments[0] is ManagedCurveSegmentArc))
            {
                if ((start - _segments[0].endPoint).Length > (start - _segments[0].startPoint).Length)
                {
                    ManagedCurveSegmentArc arc = _segments[0] as ManagedCurveSegmentArc;
                    XbimPoint3D temp = arc.startPoint;
                    arc.startPoint = arc.endPoint;
                    arc.endPoint = temp;
                    // The angles are swapped along with the points so that the stored angles still
                    // match the new start and end. senseAgreement is then set to false to record
                    // the reversal.
                    double angle = arc.startAngle;
                    arc.startAngle = arc.endAngle;
                    arc.endAngle = angle;
                    arc.senseAgreement = false;
                }
            }
            _segments.Add(new ManagedCurveSegmentBase(start, end));
        }

        public void AddPolyLineSegment(List<XbimPoint3D> points)
        {
            _segments.Add(new ManagedCurveSegmentPolyLine(points));
        }

        public ManagedCurveSegmentPolyLine GetPolyLineSegment(int iter)
        {
            // Returns null, through the as cast, when the segment at iter is not a polyline.
            return _segments[iter] as ManagedCurveSegmentPolyLine;
        }

        public string GetSegmentType(int iter)
        {
            return _segments[iter].GetType().Name;
        }

        public void Transform(XbimMatrix3D matr)
        {
            foreach (var seg in _segments)
            {
                seg.Transform(matr);
            }
        }

        public void ScaleAllSegmentsData(double dScale)
        {
            foreach (var seg in _segments)
            {
                seg.ScaleData(dScale);
            }
        }

        public void AddArcSegment(XbimPoint3D start, XbimPoint3D end, XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius, bool senseAgreement = true)
        {
            _segments.Add(new ManagedCurveSegmentArc(start, end, center, normal, reference, radius, senseAgreement));
        }

        public void AddArcSegment(XbimPoint3D start, XbimPoint3D end, XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius, double startAngle, double endAngle, bool senseAgreement = true)
        {
            _segments.Add(new ManagedCurveSegmentArc(start, end, center, normal, reference, radius, startAngle, endAngle, senseAgreement));
        }

        public void AddArcSegment(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius, double startAngle, double endAngle, bool senseAgreement = true)
        {
            _segments.Add(new ManagedCurveSegmentArc(center, normal, reference, radius, startAngle, endAngle, senseAgreement));
        }

        /// <summary>
        /// Stores an arc known only by radius and centre side. Centre, vectors, angles and end
        /// points stay at their defaults.
        /// </summary>
        public void AddArcSegment(double radius, bool centerPtRight)
        {
            _segments.Add(new ManagedCurveSegmentArc(radius, centerPtRight));
        }

        public void AddCircle(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius)
        {
            _segments.Add(new ManagedCurveSegmentCircle(center, normal, reference, radius));
        }

        public void AddEllipse(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius1, double radius2)
        {
            _segments.Add(new ManagedCurveSegmentEllipse(center, normal, reference, radius1, radius2));
        }

        public void AddEllipseArc(XbimPoint3D center, XbimVector3D normal, XbimVector3D reference, double radius1, double radius2, double startAngle, double endAngle, bool senseAgreement)
        {
            _segments.Add(new ManagedCurveSegmentEllipseArc(center, normal, reference, radius1, radius2, startAngle, endAngle, senseAgreement));
        }

        public int Count() { return _segments.Count; }


        /// <summary>
        /// Yields the segments in insertion order. The enumerator is non-generic, so each item
        /// arrives as object and must be cast.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (var segment in _segments)
                yield return segment;
        }
    }
    /// <summary>
    /// Index 0 holds the outer contour and later indexes hold inner contours.
    /// </summary>
    public class ManagedCurveGroup
    {
        private List<ManagedCurveSegmentArray> _curves;

        public ManagedCurveGroup()
        {
            _curves = new List<ManagedCurveSegmentArray>();
        }

        /// <summary>
        /// A second call replaces the outer contour instead of adding another one.
        /// </summary>
        public void AddOuterContour(ManagedCurveSegmentArray contour)
        {
            if (_curves.Count == 0)
            {
                _curves.Add(contour);
            }
            else
            {
                _curves[0] = contour;
            }
        }

        /// <summary>
        /// With only the outer contour present the new contour is appended. Otherwise it is
        /// inserted at index 1, pushing earlier inner contours back, so the newest inner contour is
        /// always at index 1. The outer contour must be added first.
        /// </summary>
        public void AddInnerContour(ManagedCurveSegmentArray contour)
        {
            if (_curves.Count == 1)
            {
                _curves.Add(contour);
            }
            else
            {
                _curves.Insert(1, contour);
            }
        }

        public ManagedCurveSegmentArray getOuterContour()
        {
            return _curves[0];
        }

        /// <summary>
        /// Returns only index 1, which is the most recently added inner contour.
        /// </summary>
        public ManagedCurveSegmentArray getInnerContour()
        {
            return _curves[1];
        }

        public ManagedCurveSegmentArray this[int index]
        {
            get { return _curves[index]; }
            set { _curves[index] = value; }
        }

        public int Count
        {
            get { return _curves.Count; }
        }
    }

    /// <summary>
    /// An ordered set of IFC faces with one optional colour for the whole set.
    /// </summary>
    public class ManagedFacesSet : IEnumerable
    {
        private List<IIfcFace> _facesSet;

        public ManagedFacesSet ()
        {
            _facesSet = new List<IIfcFace>();
        }

        public ManagedFacesSet(int capacity)
        {
            _facesSet = new List<IIfcFace>(capacity);
        }

        /// <summary>
        /// Builds one triangular face from three existing points as a poly loop, then a face bound,
        /// then a face, inside a single transaction on the model that is committed before
        /// returning. The face is appended to this set.
        /// </summary>
        public void AddFace(IfcStore model, IIfcCartesianPoint p1, IIfcCartesianPoint p2, IIfcCartesianPoint p3)
        {
            using (var txn = model.BeginTransaction("Add face"))
            {
                    IIfcCartesianPoint[] points = new IIfcCartesianPoint[3] { p1, p2, p3 };
                    IIfcPolyLoop polyLoop = CommonGetters.GetIfcPolyLoop(model, points, true);
                    IIfcFaceBound bound = CommonGetters.GetIfcFaceBound(model, polyLoop, true, true);
                    IIfcFace face = CommonGetters.GetIfcFace(model, bound, true);
                    _facesSet.Add(face);
                txn.Commit();
            }
        }

        public IIfcFace this[int i]
        {
            get { return _facesSet[i]; }
            set { _facesSet[i] = value; }
        }

        public IIfcFace At(int i)
        {
            return _facesSet[i];
        }

        /// <summary>
        /// Returns the set's own list, not a copy, so changes made through it change this set.
        /// </summary>
        internal List<IIfcFace> GetAllFaces()
        {
            return _facesSet;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (var face in _facesSet)
                yield return face;
        }

        /// <summary>
        /// Creates the colour inside its own committed transaction and keeps it for the whole set.
        /// </summary>
        public void SetColor(IfcStore model, double red, double green, double blue)
        {
            using (var txn = model.BeginTransaction("Add color"))
            {
                Color = CommonGetters.GetIfcColourRgb(model, red, green, blue);
                txn.Commit();
            }
        }

        /// <summary>
        /// Stays null until SetColor is called.
        /// </summary>
        internal IIfcColourRgb Color { get; set; }

        public int FacesCount
        {
            get { return _facesSet.Count; }
        }
    }

    /// <summary>
    /// A list of face sets plus one pool of IFC points that the sets share. Faces refer to pool
    /// points fetched by position.
    /// </summary>
    public class ManagedFacesSetArray : IEnumerable
    {
        private List<ManagedFacesSet> _allSets;
        private List<IIfcCartesianPoint> _allPoints;

        public int Count
        {
            get { return _allSets.Count; }
        }

        public ManagedFacesSetArray()
        {
            _allSets = new List<ManagedFacesSet>();
            _allPoints = new List<IIfcCartesianPoint>();
        }

        public ManagedFacesSetArray(int setsCapacity, int pointsCapacity)
        {
            _allSets = new List<ManagedFacesSet>(setsCapacity);
            _allPoints = new List<IIfcCartesianPoint>(pointsCapacity);
        }

        /// <summary>
        /// The new empty set is appended, so it is reached afterwards at index Count - 1.
        /// </summary>
        public void AddManagedFacesSet()
        {
            ManagedFacesSet facesSet = new ManagedFacesSet();
            _allSets.Add(facesSet);
        }

        public void AddManagedFacesSet(int capacity)
        {
            ManagedFacesSet facesSet = new ManagedFacesSet(capacity);
            _allSets.Add(facesSet);
        }

        public ManagedFacesSet this[int i]
        {
            get { return _allSets[i]; }
            set { _allSets[i] = value; }
        }

        public ManagedFacesSet At(int i)
        {
            return _allSets[i];
        }

        public IEnumerator GetEnumerator()
        {
            foreach (var faceSet in _allSets)
                yield return faceSet;
        }

        /// <summary>
        /// Each point is created inside its own committed transaction and appended to the pool, so
        /// its position in the pool is the order in which it was added.
        /// </summary>
        public void AddPointByVertIndex(IfcStore model, int index, double x, double y, double z)
        {
            using (var txn = model.BeginTransaction("Add point"))
            {
                _allPoints.Add(CommonGetters.GetIfcCartesianPoint(model, x, y, z, true));
                txn.Commit();
            }
        }

        /// <summary>
        /// index counts points in the order they were added, starting at 0. Out-of-range values
        /// make the list indexer throw.
        /// </summary>
        public IIfcCartesianPoint GetPointByVertIndex(int index)
        {
            return _allPoints[index];
        }

    }

    /// <summary>
    /// A position with Z and X axis directions, with the Y axis left implicit. The default
    /// constructor sets all three to default values.
    /// </summary>
    public class ManagedPlacement3D
    {
        public ManagedPlacement3D()
        {
            this.position = new XbimPoint3D();
            this.vZ = new XbimVector3D();
            this.vX = new XbimVector3D();
        }

        public ManagedPlacement3D(XbimPoint3D position, XbimVector3D vZ, XbimVector3D vX)
        {
            this.position = position;
            this.vZ = vZ;
            this.vX = vX;
        }

        public XbimPoint3D position { get; set; }
        public XbimVector3D vZ { get; set; }
        public XbimVector3D vX { get; set; }
    }

    /// <summary>
    /// Ordered placements that support both generic and non-generic enumeration.
    /// </summary>
    public class ManagedPlacementsArray : IEnumerable<ManagedPlacement3D>
    {
        private List<ManagedPlacement3D> _placements;

        public ManagedPlacementsArray()
        {
            _placements = new List<ManagedPlacement3D>();
        }

        public int Count
        {
            get
            { return _placements.Count; }
        }

        public void AddPlacement(XbimPoint3D position, XbimVector3D vZ, XbimVector3D vX)
        {
            _placements.Add(new ManagedPlacement3D(position, vZ,  vX));
        }

        /// <summary>
        /// The non-generic enumerator forwards to the generic one, so both yield the same order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IEnumerator<ManagedPlacement3D> GetEnumerator()
        {
            foreach (var placement in _placements)
                yield return placement;
        }

        public ManagedPlacement3D this[int index]
        {
            get { return _placements[index]; }
            set { _placements[index] = value; }
        }
    }

    /// <summary>
    /// A plain parameter bag for shims with no checks. Unset values stay 0 or false.
    /// </summary>
    class ManagedBoltJointShimParams
    {
        internal double ShimDiameterInner { get; set; }
        internal double ShimDiameterExtern { get; set; }
        internal double ShimHeight { get; set; }
        internal bool IsShimHeadEnable { get; set; }
        internal int ShimArrayCount { get; set; }
    }

    /// <summary>
    /// A plain parameter bag for the nut dimensions and for which of the two nuts are switched on.
    /// </summary>
    class ManagedBoltJointNutParams
    {
        internal double NutHeight { get; set; }
        internal double NutDiameter { get; set; }
        internal bool IsFirstNutEnable { get; set; }
        internal bool IsSecondNutEnable { get; set; }
    }

    /// <summary>
    /// A plain parameter bag for the column and row counts and spacings of a bolt grid, plus the
    /// chess-order flags.
    /// </summary>
    class ManagedBoltJointArrayParams
    {
        internal int ArrayColumnsCount { get; set; }
        internal double ArrayColumnsDistance { get; set; }
        internal int ArrayRowsCount { get; set; }
        internal double ArrayRowsDistance { get; set; }
        internal bool ChessOrder { get; set; }
        internal bool ChessOrderDeleteLast { get; set; }
    }
}
