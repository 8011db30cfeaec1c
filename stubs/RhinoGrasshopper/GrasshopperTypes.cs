// Stand-in for Grasshopper's goo types (Grasshopper.Kernel.Types): plain wrappers with the casts the plug-ins rely on.
using System;
using System.Drawing;
using GH_IO.Serialization;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool IsValid { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        IGH_Goo Duplicate();
        bool CastFrom(object source);
        bool CastTo<Q>(out Q target);
        object ScriptVariable();
    }

    public interface IGH_GeometricGoo : IGH_Goo
    {
        bool IsReferencedGeometry { get; }
        Guid ReferenceID { get; set; }
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected T m_value;
        protected GH_Goo() { }
        protected GH_Goo(T value) { m_value = value; }
        public virtual T Value { get => m_value; set => m_value = value; }
        public abstract bool IsValid { get; }
        public abstract string TypeName { get; }
        public abstract string TypeDescription { get; }
        public abstract IGH_Goo Duplicate();
        public override string ToString() => m_value?.ToString() ?? "Null";
        public virtual object ScriptVariable() => m_value;
        public virtual bool CastFrom(object source)
        {
            if (source is IGH_Goo goo && !(source is T)) source = goo.ScriptVariable();
            if (source is T t) { m_value = t; return true; }
            return false;
        }
        public virtual bool CastTo<Q>(out Q target)
        {
            if (m_value is Q q) { target = q; return true; }
            target = default(Q);
            return false;
        }
        public virtual bool Write(GH_IWriter writer) => true;
        public virtual bool Read(GH_IReader reader) => true;
    }

    /// <summary>Converts a plain value into a number when the goo holds one.</summary>
    static class Numeric
    {
        public static bool TryDouble(object source, out double d)
        {
            if (source is IGH_Goo goo) source = goo.ScriptVariable();
            switch (source)
            {
                case double x: d = x; return true;
                case int i: d = i; return true;
                case bool b: d = b ? 1 : 0; return true;
                case string s: return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
                case decimal m: d = (double)m; return true;
            }
            d = 0; return false;
        }
    }

    public class GH_Number : GH_Goo<double>
    {
        public GH_Number() { }
        public GH_Number(double v) : base(v) { }
        public override bool IsValid => !double.IsNaN(m_value);
        public override string TypeName => "Number";
        public override string TypeDescription => "A double precision floating point number";
        public override IGH_Goo Duplicate() => new GH_Number(m_value);
        public override bool CastFrom(object source) { if (!Numeric.TryDouble(source, out var d)) return false; m_value = d; return true; }
        public override bool CastTo<Q>(out Q target)
        {
            object o = null;
            if (typeof(Q) == typeof(int)) o = (int)Math.Round(m_value);
            else if (typeof(Q) == typeof(bool)) o = m_value != 0;
            else if (typeof(Q) == typeof(string)) o = m_value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            else if (typeof(Q) == typeof(GH_Integer)) o = new GH_Integer((int)Math.Round(m_value));
            if (o != null) { target = (Q)o; return true; }
            return base.CastTo(out target);
        }
        public override string ToString() => m_value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public class GH_Integer : GH_Goo<int>
    {
        public GH_Integer() { }
        public GH_Integer(int v) : base(v) { }
        public override bool IsValid => true;
        public override string TypeName => "Integer";
        public override string TypeDescription => "A 32-bit signed integer";
        public override IGH_Goo Duplicate() => new GH_Integer(m_value);
        public override bool CastFrom(object source)
        {
            if (!Numeric.TryDouble(source, out var d) || Math.Abs(d - Math.Round(d)) > 1e-12 && !(source is GH_Number || source is double)) return false;
            m_value = (int)Math.Round(d); return true;
        }
        public override bool CastTo<Q>(out Q target)
        {
            object o = null;
            if (typeof(Q) == typeof(double)) o = (double)m_value;
            else if (typeof(Q) == typeof(bool)) o = m_value != 0;
            else if (typeof(Q) == typeof(string)) o = m_value.ToString();
            if (o != null) { target = (Q)o; return true; }
            return base.CastTo(out target);
        }
    }

    public class GH_Boolean : GH_Goo<bool>
    {
        public GH_Boolean() { }
        public GH_Boolean(bool v) : base(v) { }
        public override bool IsValid => true;
        public override string TypeName => "Boolean";
        public override string TypeDescription => "A boolean value";
        public override IGH_Goo Duplicate() => new GH_Boolean(m_value);
        public override bool CastFrom(object source)
        {
            if (source is IGH_Goo goo) source = goo.ScriptVariable();
            if (source is string s)
            {
                if (bool.TryParse(s, out var b)) { m_value = b; return true; }
                return false;
            }
            if (!Numeric.TryDouble(source, out var d)) return false;
            m_value = d != 0; return true;
        }
        public override bool CastTo<Q>(out Q target)
        {
            object o = null;
            if (typeof(Q) == typeof(int)) o = m_value ? 1 : 0;
            else if (typeof(Q) == typeof(double)) o = m_value ? 1.0 : 0.0;
            else if (typeof(Q) == typeof(string)) o = m_value.ToString();
            if (o != null) { target = (Q)o; return true; }
            return base.CastTo(out target);
        }
    }

    public class GH_String : GH_Goo<string>
    {
        public GH_String() { }
        public GH_String(string v) : base(v) { }
        public override bool IsValid => m_value != null;
        public override string TypeName => "Text";
        public override string TypeDescription => "A text string";
        public override IGH_Goo Duplicate() => new GH_String(m_value);
        public override bool CastFrom(object source)
        {
            if (source is IGH_Goo goo) source = goo.ScriptVariable();
            if (source == null) return false;
            m_value = source is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : source.ToString();
            return true;
        }
        public override bool CastTo<Q>(out Q target)
        {
            object o = null;
            if (typeof(Q) == typeof(double) && Numeric.TryDouble(m_value, out var d)) o = d;
            else if (typeof(Q) == typeof(int) && int.TryParse(m_value, out var i)) o = i;
            else if (typeof(Q) == typeof(bool) && bool.TryParse(m_value, out var b)) o = b;
            if (o != null) { target = (Q)o; return true; }
            return base.CastTo(out target);
        }
    }

    public class GH_ObjectWrapper : GH_Goo<object>
    {
        public GH_ObjectWrapper() { }
        public GH_ObjectWrapper(object v) : base(v) { }
        public override bool IsValid => m_value != null;
        public override string TypeName => "Generic Data";
        public override string TypeDescription => "Wrapped " + (m_value?.GetType().Name ?? "null");
        public override IGH_Goo Duplicate() => new GH_ObjectWrapper(m_value);
        public override bool CastFrom(object source) { m_value = source is IGH_Goo g ? g.ScriptVariable() : source; return true; }
    }

    public class GH_Colour : GH_Goo<Color>
    {
        public GH_Colour() { }
        public GH_Colour(Color v) : base(v) { }
        public override bool IsValid => true;
        public override string TypeName => "Colour";
        public override string TypeDescription => "A colour";
        public override IGH_Goo Duplicate() => new GH_Colour(m_value);
        public override bool CastFrom(object source)
        {
            if (source is IGH_Goo goo) source = goo.ScriptVariable();
            // A string becomes a colour here only when it is a known colour name, and any other
            // string fails. Grasshopper also reads strings such as comma-separated channel values.
            if (source is string s) { m_value = Color.FromName(s); return m_value.IsKnownColor; }
            return base.CastFrom(source);
        }
    }

    public abstract class GH_GeometricGoo<T> : GH_Goo<T>, IGH_GeometricGoo
    {
        protected GH_GeometricGoo() { }
        protected GH_GeometricGoo(T value) : base(value) { }
        public Guid ReferenceID { get; set; }
        public bool IsReferencedGeometry => ReferenceID != Guid.Empty;
        /// <summary>
        /// In this stub, curve, mesh and brep goo count as valid whenever they hold a non-null
        /// value. Grasshopper's geometric goo also asks the geometry itself whether it is valid.
        /// </summary>
        public override bool IsValid => m_value != null;
        public override string TypeDescription => TypeName + " geometry";
        /// <summary>Keeps the reference of geometric goo, then takes the plain geometry that it holds.</summary>
        public override bool CastFrom(object source)
        {
            if (source is IGH_GeometricGoo g) ReferenceID = g.ReferenceID;
            if (source is IGH_Goo goo) source = goo.ScriptVariable();
            return CastFromGeometry(source);
        }
        protected virtual bool CastFromGeometry(object geometry)
        {
            if (geometry is T t) { m_value = t; return true; }
            return false;
        }
        /// <summary>Writes the geometry, the way GH_IO stores it: a byte array of the common object.</summary>
        public override bool Write(GH_IWriter writer)
        {
            writer.SetByteArray("ON_Data", GH_Convert.CommonObjectToByteArray(m_value));
            return true;
        }
    }

    public class GH_Point : GH_GeometricGoo<Point3d>
    {
        public GH_Point() { }
        public GH_Point(Point3d p) : base(p) { }
        public GH_Point(GH_Point other) : base(other.Value) { ReferenceID = other.ReferenceID; }
        public override bool IsValid => m_value.IsValid;
        public override string TypeName => "Point";
        public override IGH_Goo Duplicate() => new GH_Point(this);
        protected override bool CastFromGeometry(object geometry)
        {
            if (geometry is Rhino.Geometry.Point rp) { m_value = rp.Location; return true; }
            return base.CastFromGeometry(geometry);
        }
        public override bool Write(GH_IWriter writer)
        {
            writer.SetPoint3D("Coordinates", new GH_IO.Types.GH_Point3D(m_value.X, m_value.Y, m_value.Z));
            return true;
        }
    }

    public class GH_Line : GH_GeometricGoo<Line>
    {
        public GH_Line() { }
        public GH_Line(Line l) : base(l) { }
        public GH_Line(GH_Line other) : base(other.Value) { ReferenceID = other.ReferenceID; }
        public override bool IsValid => m_value.IsValid;
        public override string TypeName => "Line";
        public override IGH_Goo Duplicate() => new GH_Line(this);
        protected override bool CastFromGeometry(object geometry)
        {
            if (geometry is Curve c && c.IsLinear()) { m_value = new Line(c.PointAtStart, c.PointAtEnd); return true; }
            return base.CastFromGeometry(geometry);
        }
        public override bool CastTo<Q>(out Q target)
        {
            if (typeof(Q).IsAssignableFrom(typeof(LineCurve))) { target = (Q)(object)new LineCurve(m_value); return true; }
            if (typeof(Q) == typeof(GH_Curve)) { target = (Q)(object)new GH_Curve(new LineCurve(m_value)); return true; }
            return base.CastTo(out target);
        }
    }

    public class GH_Curve : GH_GeometricGoo<Curve>
    {
        public GH_Curve() { }
        public GH_Curve(Curve c) : base(c) { }
        public GH_Curve(GH_Curve other) : base(other.Value) { ReferenceID = other.ReferenceID; }
        public override string TypeName => "Curve";
        public override IGH_Goo Duplicate() => new GH_Curve(this);
        protected override bool CastFromGeometry(object geometry)
        {
            switch (geometry)
            {
                case Curve c: m_value = c; return true;
                case Line l: m_value = new LineCurve(l); return true;
                case Polyline p: m_value = new PolylineCurve(p); return true;
                case Circle ci: m_value = new ArcCurve(ci); return true;
                case Arc a: m_value = new ArcCurve(a); return true;
            }
            return false;
        }
        /// <summary>The kind of curve first, then the curve itself.</summary>
        public override bool Write(GH_IWriter writer)
        {
            writer.SetString("CurveType", m_value?.GetType().Name);
            return base.Write(writer);
        }
        public override bool CastTo<Q>(out Q target)
        {
            if (typeof(Q) == typeof(Line) && m_value != null && m_value.IsLinear()) { target = (Q)(object)new Line(m_value.PointAtStart, m_value.PointAtEnd); return true; }
            return base.CastTo(out target);
        }
    }

    public class GH_Mesh : GH_GeometricGoo<Mesh>
    {
        public GH_Mesh() { }
        public GH_Mesh(Mesh m) : base(m) { }
        public GH_Mesh(GH_Mesh other) : base(other.Value) { ReferenceID = other.ReferenceID; }
        public override string TypeName => "Mesh";
        public override IGH_Goo Duplicate() => new GH_Mesh(this);
    }

    public class GH_Brep : GH_GeometricGoo<Brep>
    {
        public GH_Brep() { }
        public GH_Brep(Brep b) : base(b) { }
        public GH_Brep(GH_Brep other) : base(other.Value) { ReferenceID = other.ReferenceID; }
        public override string TypeName => "Brep";
        public override IGH_Goo Duplicate() => new GH_Brep(this);
    }

    public class GH_Plane : GH_GeometricGoo<Plane>
    {
        public GH_Plane() { }
        public GH_Plane(Plane p) : base(p) { }
        public override bool IsValid => m_value.IsValid;
        public override string TypeName => "Plane";
        public override IGH_Goo Duplicate() => new GH_Plane(m_value);
    }

    /// <summary>Geometry input that holds any geometric goo; values that are not goo are wrapped as their goo.</summary>
    public static class GH_GooFactory
    {
        public static IGH_Goo Create(object value)
        {
            switch (value)
            {
                case null: return null;
                case IGH_Goo g: return g;
                case double d: return new GH_Number(d);
                case float f: return new GH_Number(f);
                case int i: return new GH_Integer(i);
                case bool b: return new GH_Boolean(b);
                case string s: return new GH_String(s);
                case Color c: return new GH_Colour(c);
                case Point3d p: return new GH_Point(p);
                case Line l: return new GH_Line(l);
                case Plane pl: return new GH_Plane(pl);
                case Curve cu: return new GH_Curve(cu);
                case Mesh m: return new GH_Mesh(m);
                case Brep br: return new GH_Brep(br);
            }
            return new GH_ObjectWrapper(value);
        }
    }
}
