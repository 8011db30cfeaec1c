// Stand-in for RhinoCommon's document side (Rhino, Rhino.DocObjects, Rhino.UI, Rhino.Collections):
// one active document with tolerances, units and an object table of named objects.
using System;
using System.Collections.Generic;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace Rhino
{
    public enum UnitSystem
    {
        None = 0, Angstroms = 12, Nanometers = 13, Microns = 1, Millimeters = 2, Centimeters = 3, Decimeters = 14, Meters = 4,
        Dekameters = 15, Hectometers = 16, Kilometers = 5, Megameters = 17, Gigameters = 18, Microinches = 6, Mils = 7,
        Inches = 8, Feet = 9, Yards = 19, Miles = 10, PrintPoints = 20, PrintPicas = 21, NauticalMiles = 22,
        AstronomicalUnits = 23, LightYears = 24, Parsecs = 25, CustomUnitSystem = 11
    }

    public class RhinoDoc
    {
        public static RhinoDoc ActiveDoc { get; set; } = new RhinoDoc();
        /// <summary>
        /// Fixed starting values here, where Rhino takes the tolerances and unit system from the
        /// open document's settings.
        /// </summary>
        public double ModelAbsoluteTolerance { get; set; } = 0.001;
        public double ModelAngleToleranceRadians { get; set; } = Math.PI / 180;
        public UnitSystem ModelUnitSystem { get; set; } = UnitSystem.Inches;
        public ObjectTable Objects { get; } = new ObjectTable();
    }
}

namespace Rhino.DocObjects
{
    public class ObjectAttributes
    {
        public string Name { get; set; }
    }

    public class RhinoObject
    {
        public Guid Id { get; internal set; }
        public GeometryBase Geometry { get; internal set; }
        public ObjectAttributes Attributes { get; internal set; }
    }

    public class ObjectTable
    {
        readonly Dictionary<Guid, RhinoObject> m_objects = new Dictionary<Guid, RhinoObject>();
        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            // Keeps the given geometry object itself and checks nothing, and null attributes
            // become empty ones; Rhino stores a copy.
            var o = new RhinoObject { Id = Guid.NewGuid(), Geometry = geometry, Attributes = attributes ?? new ObjectAttributes() };
            m_objects[o.Id] = o;
            return o.Id;
        }
        public Guid AddPoint(Point3d point, ObjectAttributes attributes) => Add(new Point(point), attributes);
        public RhinoObject Find(Guid id) => m_objects.TryGetValue(id, out var o) ? o : null;
    }

    /// <summary>A reference to an object in the active document.</summary>
    public class ObjRef
    {
        public ObjRef(Guid id) { ObjectId = id; }
        public Guid ObjectId { get; }
        public RhinoObject Object() => RhinoDoc.ActiveDoc.Objects.Find(ObjectId);
    }
}

namespace Rhino.Collections
{
    public class Point3dList : List<Point3d> { }
}

namespace Rhino.UI
{
    public static class Dialogs { }
}
