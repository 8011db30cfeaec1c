// Stand-in for RhinoCommon's geometry (Rhino.Geometry): plain vector maths from the values given, no NURBS kernel.
// Curves are lines, polylines, arcs and chains of them; a Brep only records the profile and the rail it was swept along.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    [Serializable]
    public struct Point3d
    {
        public double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(Point3d p) : this(p.X, p.Y, p.Z) { }
        public Point3d(Point3f p) : this(p.X, p.Y, p.Z) { }
        public Point3d(Vector3d v) : this(v.X, v.Y, v.Z) { }
        public static Point3d Origin => new Point3d(0, 0, 0);
        /// <summary>
        /// Only NaN makes a point invalid here, so a single infinite coordinate passes; Rhino also
        /// rejects infinities and its unset value.
        /// </summary>
        public bool IsValid => !double.IsNaN(X + Y + Z);
        public double DistanceTo(Point3d other) => (this - other).Length;
        public void Transform(Transform xform) => this = xform * this;
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator *(Point3d p, double f) => new Point3d(p.X * f, p.Y * f, p.Z * f);
        public static Point3d operator *(double f, Point3d p) => p * f;
        public static Point3d operator /(Point3d p, double f) => new Point3d(p.X / f, p.Y / f, p.Z / f);
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3d p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 7 ^ Z.GetHashCode() * 13;
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
        /// <summary>Keeps each point that lies farther than the tolerance from every point already kept.</summary>
        public static Point3d[] CullDuplicates(IEnumerable<Point3d> points, double tolerance)
        {
            var kept = new List<Point3d>();
            foreach (var p in points)
                if (!kept.Any(k => k.DistanceTo(p) <= tolerance)) kept.Add(p);
            return kept.ToArray();
        }
    }

    [Serializable]
    public struct Point3f
    {
        public float X, Y, Z;
        public Point3f(float x, float y, float z) { X = x; Y = y; Z = z; }
    }

    [Serializable]
    public struct Vector3d
    {
        public double X, Y, Z;
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Vector3d(Vector3d v) : this(v.X, v.Y, v.Z) { }
        public Vector3d(Point3d p) : this(p.X, p.Y, p.Z) { }
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d Zero => new Vector3d(0, 0, 0);
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public bool IsZero => X == 0 && Y == 0 && Z == 0;
        public bool Unitize()
        {
            double l = Length;
            if (l == 0) return false;
            X /= l; Y /= l; Z /= l;
            return true;
        }
        public void Reverse() { X = -X; Y = -Y; Z = -Z; }
        public void Transform(Transform xform) => this = xform * this;
        /// <summary>Rotates about an axis through the origin (right hand rule).</summary>
        public bool Rotate(double angle, Vector3d axis) { this = Geometry.Transform.Rotation(angle, axis, Point3d.Origin) * this; return true; }
        public static Vector3d CrossProduct(Vector3d a, Vector3d b) => new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            if (!a.Unitize() || !b.Unitize()) return double.NaN;
            return Math.Acos(Math.Max(-1, Math.Min(1, a * b)));
        }
        /// <summary>Sets this vector perpendicular to the other, as Rhino does.</summary>
        public bool PerpendicularTo(Vector3d v)
        {
            if (Math.Abs(v.X) <= Math.Abs(v.Z) && Math.Abs(v.Y) <= Math.Abs(v.Z)) this = new Vector3d(0, -v.Z, v.Y);
            else this = new Vector3d(-v.Y, v.X, 0);
            return !IsZero;
        }
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static Vector3d operator *(Vector3d a, double f) => new Vector3d(a.X * f, a.Y * f, a.Z * f);
        public static Vector3d operator *(double f, Vector3d a) => a * f;
        public static Vector3d operator /(Vector3d a, double f) => new Vector3d(a.X / f, a.Y / f, a.Z / f);
        public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static implicit operator Vector3d(Point3d p) => new Vector3d(p.X, p.Y, p.Z);
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
    }

    [Serializable]
    public struct Interval
    {
        public double T0, T1;
        public Interval(double t0, double t1) { T0 = t0; T1 = t1; }
        public double Length => T1 - T0;
        public double Min => Math.Min(T0, T1);
        public double Max => Math.Max(T0, T1);
        public double ParameterAt(double normalized) => T0 + normalized * (T1 - T0);
    }

    [Serializable]
    public struct Line
    {
        public Point3d From, To;
        public Line(Point3d from, Point3d to) { From = from; To = to; }
        public double FromX => From.X;
        public double FromY => From.Y;
        public double FromZ => From.Z;
        public double ToX => To.X;
        public double ToY => To.Y;
        public double ToZ => To.Z;
        public double Length => From.DistanceTo(To);
        public Vector3d Direction => To - From;
        public bool IsValid => From.IsValid && To.IsValid && From != To;
        public Point3d PointAt(double t) => From + (To - From) * t;
        public void Transform(Transform xform) { From = xform * From; To = xform * To; }
        public override string ToString() => From + " -> " + To;
    }

    [Serializable]
    public struct Plane
    {
        public Point3d Origin;
        public Vector3d XAxis, YAxis, ZAxis;
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            Origin = origin;
            XAxis = xDirection; XAxis.Unitize();
            ZAxis = Vector3d.CrossProduct(XAxis, yDirection); ZAxis.Unitize();
            YAxis = Vector3d.CrossProduct(ZAxis, XAxis);
        }
        public Plane(Point3d origin, Vector3d normal)
        {
            Origin = origin;
            ZAxis = normal; ZAxis.Unitize();
            XAxis = new Vector3d(); XAxis.PerpendicularTo(ZAxis); XAxis.Unitize();
            YAxis = Vector3d.CrossProduct(ZAxis, XAxis);
        }
        public Plane(Plane other) { this = other; }
        public static Plane WorldXY => new Plane { Origin = Point3d.Origin, XAxis = Vector3d.XAxis, YAxis = Vector3d.YAxis, ZAxis = Vector3d.ZAxis };
        public Vector3d Normal => ZAxis;
        /// <summary>
        /// Only the Z axis length and the origin are checked here; Rhino's test also requires the
        /// three axes to form an orthonormal frame.
        /// </summary>
        public bool IsValid => Math.Abs(ZAxis.Length - 1) < 1e-9 && Origin.IsValid;
        public Point3d PointAt(double u, double v) => Origin + XAxis * u + YAxis * v;
        public double DistanceTo(Point3d p) => (p - Origin) * ZAxis;
        /// <summary>Rotates the plane about an axis through its origin.</summary>
        public bool Rotate(double angle, Vector3d axis) => Transform(Geometry.Transform.Rotation(angle, axis, Origin));
        public bool Transform(Transform xform)
        {
            var o = xform * Origin;
            var x = xform * (Origin + XAxis) - o;
            var y = xform * (Origin + YAxis) - o;
            x.Unitize(); y.Unitize();
            Origin = o; XAxis = x; YAxis = y;
            ZAxis = Vector3d.CrossProduct(x, y); ZAxis.Unitize();
            return true;
        }
        public override string ToString() => "O(" + Origin + ") Z(" + ZAxis + ")";
    }

    [Serializable]
    public struct Transform
    {
        public double M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33;
        public static Transform Identity => new Transform { M00 = 1, M11 = 1, M22 = 1, M33 = 1 };
        public static Transform Translation(Vector3d v) { var t = Identity; t.M03 = v.X; t.M13 = v.Y; t.M23 = v.Z; return t; }
        /// <summary>Rotation by an angle (radians, right hand rule) about an axis through a centre.</summary>
        public static Transform Rotation(double angle, Vector3d axis, Point3d center)
        {
            axis.Unitize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c, x = axis.X, y = axis.Y, z = axis.Z;
            var r = new Transform
            {
                M00 = t * x * x + c, M01 = t * x * y - s * z, M02 = t * x * z + s * y,
                M10 = t * x * y + s * z, M11 = t * y * y + c, M12 = t * y * z - s * x,
                M20 = t * x * z - s * y, M21 = t * y * z + s * x, M22 = t * z * z + c,
                M33 = 1
            };
            return Translation(new Vector3d(center)) * r * Translation(-new Vector3d(center));
        }
        /// <summary>Maps the first plane's frame onto the second's.</summary>
        public static Transform PlaneToPlane(Plane from, Plane to)
        {
            var toWorld = new Transform
            {
                M00 = from.XAxis.X, M01 = from.XAxis.Y, M02 = from.XAxis.Z,
                M10 = from.YAxis.X, M11 = from.YAxis.Y, M12 = from.YAxis.Z,
                M20 = from.ZAxis.X, M21 = from.ZAxis.Y, M22 = from.ZAxis.Z, M33 = 1
            } * Translation(-new Vector3d(from.Origin));
            var fromWorld = Translation(new Vector3d(to.Origin)) * new Transform
            {
                M00 = to.XAxis.X, M01 = to.YAxis.X, M02 = to.ZAxis.X,
                M10 = to.XAxis.Y, M11 = to.YAxis.Y, M12 = to.ZAxis.Y,
                M20 = to.XAxis.Z, M21 = to.YAxis.Z, M22 = to.ZAxis.Z, M33 = 1
            };
            return fromWorld * toWorld;
        }
        /// <summary>Reflection through a plane.</summary>
        public static Transform Mirror(Plane mirrorPlane)
        {
            var n = mirrorPlane.ZAxis; n.Unitize();
            var m = new Transform
            {
                M00 = 1 - 2 * n.X * n.X, M01 = -2 * n.X * n.Y, M02 = -2 * n.X * n.Z,
                M10 = -2 * n.Y * n.X, M11 = 1 - 2 * n.Y * n.Y, M12 = -2 * n.Y * n.Z,
                M20 = -2 * n.Z * n.X, M21 = -2 * n.Z * n.Y, M22 = 1 - 2 * n.Z * n.Z, M33 = 1
            };
            var o = new Vector3d(mirrorPlane.Origin);
            return Translation(o) * m * Translation(-o);
        }
        double this[int r, int c]
        {
            get
            {
                switch (r * 4 + c)
                {
                    case 0: return M00; case 1: return M01; case 2: return M02; case 3: return M03;
                    case 4: return M10; case 5: return M11; case 6: return M12; case 7: return M13;
                    case 8: return M20; case 9: return M21; case 10: return M22; case 11: return M23;
                    case 12: return M30; case 13: return M31; case 14: return M32; default: return M33;
                }
            }
        }
        public static Transform operator *(Transform a, Transform b)
        {
            var v = new double[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    for (int k = 0; k < 4; k++) v[r * 4 + c] += a[r, k] * b[k, c];
            return new Transform
            {
                M00 = v[0], M01 = v[1], M02 = v[2], M03 = v[3], M10 = v[4], M11 = v[5], M12 = v[6], M13 = v[7],
                M20 = v[8], M21 = v[9], M22 = v[10], M23 = v[11], M30 = v[12], M31 = v[13], M32 = v[14], M33 = v[15]
            };
        }
        public static Point3d operator *(Transform t, Point3d p)
        {
            double w = t.M30 * p.X + t.M31 * p.Y + t.M32 * p.Z + t.M33;
            return new Point3d((t.M00 * p.X + t.M01 * p.Y + t.M02 * p.Z + t.M03) / w,
                               (t.M10 * p.X + t.M11 * p.Y + t.M12 * p.Z + t.M13) / w,
                               (t.M20 * p.X + t.M21 * p.Y + t.M22 * p.Z + t.M23) / w);
        }
        public static Vector3d operator *(Transform t, Vector3d v) =>
            new Vector3d(t.M00 * v.X + t.M01 * v.Y + t.M02 * v.Z, t.M10 * v.X + t.M11 * v.Y + t.M12 * v.Z, t.M20 * v.X + t.M21 * v.Y + t.M22 * v.Z);
    }

    [Serializable]
    public struct Circle
    {
        public Plane Plane;
        public double Radius;
        public Circle(double radius) : this(Plane.WorldXY, radius) { }
        public Circle(Plane plane, double radius) { Plane = plane; Radius = radius; }
        public bool IsValid => Radius > 0 && Plane.IsValid;
        public Point3d PointAt(double t) => Plane.PointAt(Radius * Math.Cos(t), Radius * Math.Sin(t));
        public NurbsCurve ToNurbsCurve() => new NurbsCurve(new ArcCurve(this));
    }

    [Serializable]
    public struct Arc
    {
        public Plane Plane;
        public double Radius;
        public Interval AngleDomain;
        public Arc(Plane plane, double radius, double angleRadians) { Plane = plane; Radius = radius; AngleDomain = new Interval(0, angleRadians); }
        public Arc(Circle circle, Interval angleIntervalRadians) { Plane = circle.Plane; Radius = circle.Radius; AngleDomain = angleIntervalRadians; }
        public double StartAngle => AngleDomain.T0;
        public double EndAngle => AngleDomain.T1;
        public double Angle => AngleDomain.Length;
        /// <summary>
        /// Plane validity and the 2π upper limit on the angle, which Rhino's test also checks, are
        /// not checked here.
        /// </summary>
        public bool IsValid => Radius > 0 && Angle > 0;
        public bool IsCircle => Math.Abs(Math.Abs(Angle) - 2 * Math.PI) < 1e-9;
        public Point3d PointAt(double t) => Plane.PointAt(Radius * Math.Cos(t), Radius * Math.Sin(t));
        /// <summary>Same points, the other way round: the plane flips about its X axis.</summary>
        public void Reverse()
        {
            Plane = new Plane(Plane.Origin, Plane.XAxis, -Plane.YAxis);
            AngleDomain = new Interval(-EndAngle, -StartAngle);
        }
        public NurbsCurve ToNurbsCurve() => new NurbsCurve(new ArcCurve(this));
    }

    [Serializable]
    public class Polyline : List<Point3d>
    {
        public Polyline() { }
        public Polyline(IEnumerable<Point3d> points) : base(points) { }
        public bool IsClosed => Count > 2 && this[0].DistanceTo(this[Count - 1]) < 1e-12;
        public double Length => Enumerable.Range(1, Math.Max(0, Count - 1)).Sum(i => this[i - 1].DistanceTo(this[i]));
    }

    [Serializable]
    public abstract class GeometryBase
    {
        public abstract bool Transform(Transform xform);
        public bool Translate(Vector3d v) => Transform(Geometry.Transform.Translation(v));
        public bool Rotate(double angle, Vector3d axis, Point3d center) => Transform(Geometry.Transform.Rotation(angle, axis, center));
        /// <summary>
        /// A shallow member copy, where Rhino duplicates deeply; subclasses that hold lists or
        /// other curves override it to copy those.
        /// </summary>
        public virtual GeometryBase Duplicate() => (GeometryBase)MemberwiseClone();
    }

    [Serializable]
    public class Point : GeometryBase
    {
        public Point(Point3d location) { Location = location; }
        public Point3d Location { get; set; }
        public override bool Transform(Transform xform) { Location = xform * Location; return true; }
    }

    /// <summary>A curve: points are evaluated along its domain; Sample gives the points that bound its shape.</summary>
    [Serializable]
    public abstract class Curve : GeometryBase
    {
        public abstract Interval Domain { get; }
        public abstract Point3d PointAt(double t);
        public Point3d PointAtStart => PointAt(Domain.T0);
        public Point3d PointAtEnd => PointAt(Domain.T1);
        public Vector3d TangentAtStart => TangentAt(Domain.T0);
        public virtual Vector3d TangentAt(double t)
        {
            // A finite difference over a ten-millionth of the domain, taken backwards at the end,
            // so the tangent is approximate where Rhino evaluates the derivative exactly.
            double h = Domain.Length * 1e-7;
            var v = t + h <= Domain.T1 ? PointAt(t + h) - PointAt(t) : PointAt(t) - PointAt(t - h);
            v.Unitize();
            return v;
        }
        public virtual bool IsClosed => PointAtStart.DistanceTo(PointAtEnd) < 1e-9;
        /// <summary>
        /// Sums chords between the sampled points, so an arc comes out slightly shorter than
        /// Rhino's exact length: a quarter circle of radius 1 gives 90 chords of 2·sin(0.5°) ≈
        /// 0.0174531, about 1.570780 against 1.570796.
        /// </summary>
        public virtual double GetLength() => Polyline(Sample()).Length;
        /// <summary>Points along the curve: the vertices, or enough points to follow an arc.</summary>
        internal abstract List<Point3d> Sample();
        static Polyline Polyline(IEnumerable<Point3d> pts) => new Polyline(pts);
        internal abstract Curve SubCurve(double t0, double t1);
        public abstract void ReverseInPlace();
        public bool Reverse() { ReverseInPlace(); return true; }
        public Curve DuplicateCurve() => (Curve)Duplicate();
        public NurbsCurve ToNurbsCurve() => new NurbsCurve(DuplicateCurve());

        public bool IsLinear() => IsLinear(1e-8);
        public bool IsLinear(double tolerance)
        {
            var pts = Sample();
            var a = pts[0]; var b = pts[pts.Count - 1];
            if (a.DistanceTo(b) <= tolerance) return false;
            var dir = b - a; dir.Unitize();
            return pts.All(p => Vector3d.CrossProduct(p - a, dir).Length <= tolerance) && !(this is ArcCurve);
        }
        /// <summary>
        /// A PolyCurve always answers false here, even when it has a single arc segment, which
        /// Rhino reports as an arc.
        /// </summary>
        public virtual bool IsArc() => false;
        public virtual bool IsCircle() => false;
        public bool IsEllipse() => IsCircle();
        public virtual bool IsPolyline() => false;
        public bool IsPlanar() => TryGetPlane(out _);
        public bool TryGetPlane(out Plane plane)
        {
            plane = Plane.WorldXY;
            var pts = Sample();
            var a = pts[0];
            Vector3d normal = Vector3d.Zero, first = Vector3d.Zero;
            foreach (var p in pts)
            {
                var v = p - a;
                if (first.Length < 1e-12) { first = v; continue; }
                var n = Vector3d.CrossProduct(first, v);
                if (n.Length > 1e-9 * Math.Max(1, first.Length * v.Length)) { normal = n; break; }
            }
            if (normal.IsZero)
            {
                if (first.Length < 1e-12) return false;
                plane = new Plane(a, first, Perp(first));
                return true;
            }
            normal.Unitize();
            if (pts.Any(p => Math.Abs((p - a) * normal) > 1e-8)) return false;
            plane = new Plane(a, first, Vector3d.CrossProduct(normal, first));
            return true;
        }
        static Vector3d Perp(Vector3d v) { var p = new Vector3d(); p.PerpendicularTo(v); return p; }

        public Curve[] Split(double t) => Split(new[] { t });
        public Curve[] Split(IEnumerable<double> t)
        {
            var cuts = t.Where(x => x > Domain.T0 && x < Domain.T1).OrderBy(x => x).ToList();
            if (cuts.Count == 0) return new Curve[0];
            var bounds = new List<double> { Domain.T0 };
            bounds.AddRange(cuts);
            bounds.Add(Domain.T1);
            return Enumerable.Range(0, bounds.Count - 1).Select(i => SubCurve(bounds[i], bounds[i + 1])).ToArray();
        }
        /// <summary>Parameters that divide the curve into segments of equal length.</summary>
        public double[] DivideByCount(int segmentCount, bool includeEnds, out Point3d[] points)
        {
            var ts = new List<double>();
            // Length is measured over 2000 equal parameter steps and interpolated linearly between
            // them, so the parameters only approximate Rhino's exact equal-length division.
            var dense = Enumerable.Range(0, 2001).Select(i => Domain.ParameterAt(i / 2000.0)).ToList();
            var lengths = new double[dense.Count];
            for (int i = 1; i < dense.Count; i++) lengths[i] = lengths[i - 1] + PointAt(dense[i - 1]).DistanceTo(PointAt(dense[i]));
            double total = lengths[lengths.Length - 1];
            for (int k = includeEnds ? 0 : 1; k <= (includeEnds ? segmentCount : segmentCount - 1); k++)
            {
                double target = total * k / segmentCount;
                int j = Array.FindIndex(lengths, l => l >= target - 1e-12);
                if (j <= 0) { ts.Add(dense[0]); continue; }
                double f = (target - lengths[j - 1]) / (lengths[j] - lengths[j - 1]);
                ts.Add(dense[j - 1] + f * (dense[j] - dense[j - 1]));
            }
            points = ts.Select(PointAt).ToArray();
            return ts.ToArray();
        }

        /// <summary>The fillet arc of a radius tangent to two lines, on the sides given by a parameter near each.</summary>
        public static bool GetFilletPoints(Curve curve0, Curve curve1, double radius, double t0Base, double t1Base, out double t0, out double t1, out Plane filletPlane)
        {
            t0 = t1 = 0; filletPlane = Plane.WorldXY;
            // Each curve is replaced by the line through its end points, so only straight inputs
            // give a true fillet; Rhino fillets the curves as they are.
            var l0 = new Line(curve0.PointAtStart, curve0.PointAtEnd);
            var l1 = new Line(curve1.PointAtStart, curve1.PointAtEnd);
            var d0 = l0.Direction; d0.Unitize();
            var d1 = l1.Direction; d1.Unitize();
            var n = Vector3d.CrossProduct(d0, d1);
            if (n.Length < 1e-12) return false;
            n.Unitize();
            // Intersection of the two lines.
            var w = l1.From - l0.From;
            double s = (Vector3d.CrossProduct(w, d1) * n) / (Vector3d.CrossProduct(d0, d1) * n);
            var x = l0.From + d0 * s;
            // The picked sides: from the corner towards the parameter given on each line.
            var a = curve0.PointAt(t0Base) - x; a.Unitize();
            var b = curve1.PointAt(t1Base) - x; b.Unitize();
            if (a.IsZero || b.IsZero) return false;
            double half = Vector3d.VectorAngle(a, b) / 2;
            double dist = radius / Math.Tan(half);
            var p0 = x + a * dist;
            var p1 = x + b * dist;
            var bis = a + b; bis.Unitize();
            var center = x + bis * (radius / Math.Sin(half));
            t0 = curve0.ClosestParameter(p0);
            t1 = curve1.ClosestParameter(p1);
            filletPlane = new Plane(center, p0 - center, p1 - center);
            return true;
        }
        public static Arc CreateFillet(Curve curve0, Curve curve1, double radius, double t0Base, double t1Base)
        {
            if (!GetFilletPoints(curve0, curve1, radius, t0Base, t1Base, out double t0, out double t1, out Plane plane)) return new Arc();
            var p1 = curve1.PointAt(t1) - plane.Origin;
            double angle = Math.Atan2(p1 * plane.YAxis, p1 * plane.XAxis);
            return new Arc(plane, radius, angle < 0 ? angle + 2 * Math.PI : angle);
        }
        public virtual double ClosestParameter(Point3d p)
        {
            double best = Domain.T0, bestD = double.MaxValue;
            for (int i = 0; i <= 1000; i++)
            {
                double t = Domain.ParameterAt(i / 1000.0);
                double d = PointAt(t).DistanceTo(p);
                if (d < bestD) { bestD = d; best = t; }
            }
            double step = Domain.Length / 1000;
            for (int k = 0; k < 60; k++)
            {
                step /= 2;
                foreach (var t in new[] { best - step, best + step })
                    if (t >= Domain.Min && t <= Domain.Max && PointAt(t).DistanceTo(p) < bestD) { bestD = PointAt(t).DistanceTo(p); best = t; }
            }
            return best;
        }
    }

    [Serializable]
    public class LineCurve : Curve
    {
        public LineCurve(Line line) { Line = line; }
        public LineCurve(Point3d from, Point3d to) : this(new Line(from, to)) { }
        public Line Line { get; set; }
        public override Interval Domain => new Interval(0, Line.Length);
        public override Point3d PointAt(double t) => Line.Length == 0 ? Line.From : Line.PointAt(t / Line.Length);
        internal override List<Point3d> Sample() => new List<Point3d> { Line.From, Line.To };
        internal override Curve SubCurve(double t0, double t1) => new LineCurve(PointAt(t0), PointAt(t1));
        public override void ReverseInPlace() => Line = new Line(Line.To, Line.From);
        public override bool Transform(Transform xform) { var l = Line; l.Transform(xform); Line = l; return true; }
        public override bool IsPolyline() => true;
    }

    [Serializable]
    public class PolylineCurve : Curve
    {
        public PolylineCurve(IEnumerable<Point3d> points) { Points = new Polyline(points); }
        public Polyline Points { get; private set; }
        public override Interval Domain => new Interval(0, Points.Count - 1);
        public override Point3d PointAt(double t)
        {
            int i = Math.Max(0, Math.Min(Points.Count - 2, (int)Math.Floor(t)));
            return new Line(Points[i], Points[i + 1]).PointAt(t - i);
        }
        internal override List<Point3d> Sample() => Points.ToList();
        internal override Curve SubCurve(double t0, double t1)
        {
            var pts = new List<Point3d> { PointAt(t0) };
            for (int i = (int)Math.Floor(t0) + 1; i < t1; i++) pts.Add(Points[i]);
            pts.Add(PointAt(t1));
            return new PolylineCurve(pts);
        }
        public override void ReverseInPlace() => Points.Reverse();
        public override bool Transform(Transform xform) { for (int i = 0; i < Points.Count; i++) Points[i] = xform * Points[i]; return true; }
        public override GeometryBase Duplicate() => new PolylineCurve(Points);
        public override bool IsPolyline() => true;
        public override bool IsClosed => Points.Count > 2 && base.IsClosed;
    }

    [Serializable]
    public class ArcCurve : Curve
    {
        public ArcCurve(Arc arc) { Arc = arc; }
        public ArcCurve(Circle circle) { Arc = new Arc(circle, new Interval(0, 2 * Math.PI)); }
        public Arc Arc { get; private set; }
        public double Radius => Arc.Radius;
        public override Interval Domain => Arc.AngleDomain;
        public override Point3d PointAt(double t) => Arc.PointAt(t);
        internal override List<Point3d> Sample()
        {
            int n = Math.Max(8, (int)Math.Ceiling(Math.Abs(Arc.Angle) / (Math.PI / 180)));
            return Enumerable.Range(0, n + 1).Select(i => Arc.PointAt(Domain.ParameterAt((double)i / n))).ToList();
        }
        internal override Curve SubCurve(double t0, double t1) => new ArcCurve(new Arc { Plane = Arc.Plane, Radius = Arc.Radius, AngleDomain = new Interval(t0, t1) });
        public override void ReverseInPlace() { var a = Arc; a.Reverse(); Arc = a; }
        public override bool Transform(Transform xform)
        {
            var a = Arc;
            double scale = (xform * (a.Plane.Origin + a.Plane.XAxis) - xform * a.Plane.Origin).Length;
            var o = xform * a.Plane.Origin;
            var x = xform * (a.Plane.Origin + a.Plane.XAxis) - o;
            var y = xform * (a.Plane.Origin + a.Plane.YAxis) - o;
            a.Plane = new Plane(o, x, y);
            a.Radius *= scale;
            Arc = a;
            return true;
        }
        public override bool IsArc() => true;
        public override bool IsCircle() => Arc.IsCircle;
        public override bool IsClosed => Arc.IsCircle;
    }

    /// <summary>Here a NURBS curve only wraps the exact curve it was made from.</summary>
    [Serializable]
    public class NurbsCurve : Curve
    {
        internal NurbsCurve(Curve shape) { Shape = shape; }
        Curve Shape;
        public override Interval Domain => Shape.Domain;
        public override Point3d PointAt(double t) => Shape.PointAt(t);
        internal override List<Point3d> Sample() => Shape.Sample();
        internal override Curve SubCurve(double t0, double t1) => new NurbsCurve(Shape.SubCurve(t0, t1));
        public override void ReverseInPlace() => Shape.ReverseInPlace();
        public override bool Transform(Transform xform) => Shape.Transform(xform);
        public override GeometryBase Duplicate() => new NurbsCurve(Shape.DuplicateCurve());
        public override bool IsArc() => Shape.IsArc();
        public override bool IsCircle() => Shape.IsCircle();
        public override bool IsPolyline() => Shape.IsPolyline();
        public override bool IsClosed => Shape.IsClosed;
    }

    /// <summary>A chain of curves; its domain joins theirs end to end.</summary>
    [Serializable]
    public class PolyCurve : Curve
    {
        readonly List<Curve> m_segments = new List<Curve>();
        public Curve[] Explode() => m_segments.Select(s => s.DuplicateCurve()).ToArray();
        public bool Append(Curve curve) { if (curve == null) return false; m_segments.Add(curve.DuplicateCurve()); return true; }
        public bool Append(Line line) => Append(new LineCurve(line));
        public bool Append(Arc arc) => Append(new ArcCurve(arc));
        public PolyCurve DuplicatePolyCurve() { var p = new PolyCurve(); foreach (var s in m_segments) p.Append(s); return p; }
        public override GeometryBase Duplicate() => DuplicatePolyCurve();
        public override Interval Domain => new Interval(0, m_segments.Sum(s => s.Domain.Length));
        (Curve, double) Locate(double t)
        {
            double start = 0;
            foreach (var s in m_segments)
            {
                if (t <= start + s.Domain.Length || s == m_segments[m_segments.Count - 1]) return (s, s.Domain.T0 + (t - start));
                start += s.Domain.Length;
            }
            return (null, 0);
        }
        public override Point3d PointAt(double t) { var (s, u) = Locate(t); return s.PointAt(u); }
        internal override List<Point3d> Sample() => m_segments.SelectMany(s => s.Sample()).ToList();
        internal override Curve SubCurve(double t0, double t1)
        {
            var p = new PolyCurve();
            double start = 0;
            foreach (var s in m_segments)
            {
                double a = Math.Max(t0, start), b = Math.Min(t1, start + s.Domain.Length);
                if (b > a) p.Append(s.SubCurve(s.Domain.T0 + a - start, s.Domain.T0 + b - start));
                start += s.Domain.Length;
            }
            return p;
        }
        public override void ReverseInPlace() { m_segments.Reverse(); foreach (var s in m_segments) s.ReverseInPlace(); }
        public override bool Transform(Transform xform) { foreach (var s in m_segments) s.Transform(xform); return true; }
        public override bool IsPolyline() => m_segments.All(s => s.IsPolyline());
    }

    [Serializable]
    public struct MeshFace
    {
        public int A, B, C, D;
        public MeshFace(int a, int b, int c) { A = a; B = b; C = c; D = c; }
        public MeshFace(int a, int b, int c, int d) { A = a; B = b; C = c; D = d; }
        public bool IsQuad => C != D;
    }

    [Serializable]
    public class MeshVertexList : List<Point3f>
    {
        public int Add(double x, double y, double z) { Add(new Point3f((float)x, (float)y, (float)z)); return Count - 1; }
    }

    [Serializable]
    public class MeshFaceList : List<MeshFace>
    {
        public int AddFace(int a, int b, int c) { Add(new MeshFace(a, b, c)); return Count - 1; }
        public int AddFace(int a, int b, int c, int d) { Add(new MeshFace(a, b, c, d)); return Count - 1; }
    }

    [Serializable]
    public class Mesh : GeometryBase
    {
        public MeshVertexList Vertices { get; private set; } = new MeshVertexList();
        public MeshFaceList Faces { get; private set; } = new MeshFaceList();
        public override bool Transform(Transform xform)
        {
            for (int i = 0; i < Vertices.Count; i++)
            {
                var p = xform * new Point3d(Vertices[i]);
                Vertices[i] = new Point3f((float)p.X, (float)p.Y, (float)p.Z);
            }
            return true;
        }
        public override GeometryBase Duplicate()
        {
            var m = new Mesh();
            m.Vertices.AddRange(Vertices);
            m.Faces.AddRange(Faces);
            return m;
        }
    }

    /// <summary>A plain Brep: the profiles and the rails they were swept along.</summary>
    [Serializable]
    public class Brep : GeometryBase
    {
        public List<Curve> Profiles { get; } = new List<Curve>();
        public List<Curve> Rails { get; } = new List<Curve>();
        public bool IsSolid { get; private set; }
        public bool Join(Brep otherBrep, double tolerance, bool compact)
        {
            // Always appends the other Brep's profiles and rails and returns true, ignoring
            // tolerance and compact; Rhino joins only along edges that meet within tolerance and
            // returns false otherwise.
            Profiles.AddRange(otherBrep.Profiles);
            Rails.AddRange(otherBrep.Rails);
            return true;
        }
        /// <summary>
        /// Both do nothing here; Rhino's versions rework the Brep's internal topology and storage,
        /// which this class does not hold.
        /// </summary>
        public void Standardize() { }
        public void Compact() { }
        /// <summary>Caps the open ends where the profiles are closed and planar.</summary>
        public Brep CapPlanarHoles(double tolerance)
        {
            // No caps are built and the tolerance is ignored: a copy is marked solid when every
            // profile is closed and planar, while Rhino adds planar faces over the holes.
            if (!Profiles.All(p => p.IsClosed && p.IsPlanar())) return null;
            var b = (Brep)Duplicate();
            b.IsSolid = true;
            return b;
        }
        public override bool Transform(Transform xform) { foreach (var c in Profiles.Concat(Rails)) c.Transform(xform); return true; }
        public override GeometryBase Duplicate()
        {
            var b = new Brep { IsSolid = IsSolid };
            b.Profiles.AddRange(Profiles.Select(p => p.DuplicateCurve()));
            b.Rails.AddRange(Rails.Select(r => r.DuplicateCurve()));
            return b;
        }
    }

    public class SweepOneRail
    {
        public double AngleToleranceRadians { get; set; }
        public double SweepTolerance { get; set; }
        public bool ClosedSweep { get; set; }
        /// <summary>
        /// The tolerances and ClosedSweep are ignored and exactly one Brep always comes back,
        /// recording the rail and profile; Rhino builds the swept surface and may return no Brep.
        /// </summary>
        public Brep[] PerformSweep(Curve rail, Curve crossSection)
        {
            var b = new Brep();
            b.Profiles.Add(crossSection.DuplicateCurve());
            b.Rails.Add(rail.DuplicateCurve());
            return new[] { b };
        }
    }

    public class AreaMassProperties
    {
        public Point3d Centroid { get; private set; }
        public double Area { get; private set; }
        /// <summary>Area and centroid of a closed planar curve, from its outline (the shoelace formula in its plane).</summary>
        public static AreaMassProperties Compute(Curve closedPlanarCurve)
        {
            // The area is that of the polygon through the sampled points, so curved outlines come
            // out a little small: a unit circle samples 360 points, giving 180·sin(1°) ≈ 3.14143
            // against Rhino's π ≈ 3.14159.
            if (!closedPlanarCurve.IsClosed || !closedPlanarCurve.TryGetPlane(out Plane plane)) return null;
            var pts = closedPlanarCurve.Sample();
            double a = 0, cx = 0, cy = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                var p = pts[i] - plane.Origin; var q = pts[(i + 1) % pts.Count] - plane.Origin;
                double x0 = p * plane.XAxis, y0 = p * plane.YAxis, x1 = q * plane.XAxis, y1 = q * plane.YAxis;
                double c = x0 * y1 - x1 * y0;
                a += c; cx += (x0 + x1) * c; cy += (y0 + y1) * c;
            }
            a /= 2;
            return new AreaMassProperties { Area = Math.Abs(a), Centroid = plane.PointAt(cx / (6 * a), cy / (6 * a)) };
        }
    }
}

namespace Rhino.Geometry.Intersect
{
    public static class Intersection
    {
        public static bool PlanePlane(Plane planeA, Plane planeB, out Line intersectionLine)
        {
            intersectionLine = new Line();
            var dir = Vector3d.CrossProduct(planeA.ZAxis, planeB.ZAxis);
            if (dir.Length < 1e-12) return false;
            // A point on both planes: solve along the direction in plane A that crosses plane B.
            var inA = Vector3d.CrossProduct(dir, planeA.ZAxis);
            double t = planeB.DistanceTo(planeA.Origin) / -(inA * planeB.ZAxis);
            var p = planeA.Origin + inA * t;
            dir.Unitize();
            intersectionLine = new Line(p, p + dir);
            return true;
        }
    }
}
