// Stand-in for Grasshopper's GH_Component, its parameter managers, the standard parameters and IGH_DataAccess.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public abstract class GH_Component : GH_ActiveObject
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            RegisterInputParams(new GH_InputParamManager(this, Params.Input));
            RegisterOutputParams(new GH_OutputParamManager(this, Params.Output));
        }
        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
        public abstract Guid ComponentGuid { get; }
        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        protected virtual void BeforeSolveInstance() { }
        protected virtual void AfterSolveInstance() { }

        public override void ClearData()
        {
            foreach (var p in Params.Input.Concat(Params.Output)) ((GH_ActiveObject)p).ClearData();
            base.ClearData();
        }

        internal override IEnumerable<GH_DocumentObject> Downstream() =>
            Params.Output.SelectMany(o => o.Recipients).Select(r => ((GH_DocumentObject)r).TopLevel).Distinct();

        internal override void Solve()
        {
            if (!Expired) return;
            foreach (var input in Params.Input)
                foreach (GH_DocumentObject s in input.Sources) s.TopLevel.Solve();
            Expired = false;
            ClearData();
            foreach (var input in Params.Input) ((IGH_ParamData)input).CollectData();
            foreach (var input in Params.Input)
                foreach (var m in ((GH_DocumentObject)input).RuntimeMessages(GH_RuntimeMessageLevel.Error))
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, m);
            foreach (var input in Params.Input)
                if (!input.Optional && input.VolatileData.DataCount == 0)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter " + input.NickName + " failed to collect data");
                    return;
                }
            BeforeSolveInstance();
            var access = new GH_DataAccess(this);
            foreach (var step in access.Iterations())
                SolveInstance(access);
            AfterSolveInstance();
        }

        public class GH_InputParamManager : GH_ParamManager
        {
            internal GH_InputParamManager(GH_Component owner, List<IGH_Param> list) : base(owner, list) { }
        }
        public class GH_OutputParamManager : GH_ParamManager
        {
            internal GH_OutputParamManager(GH_Component owner, List<IGH_Param> list) : base(owner, list) { }
        }

        public abstract class GH_ParamManager
        {
            readonly GH_Component m_owner;
            readonly List<IGH_Param> m_list;
            internal GH_ParamManager(GH_Component owner, List<IGH_Param> list) { m_owner = owner; m_list = list; }
            public IGH_Param this[int index] => m_list[index];

            int Add<P>(P param, string name, string nickname, string description, GH_ParamAccess access, object[] defaults) where P : IGH_Param
            {
                param.Name = name; param.NickName = nickname; param.Description = description; param.Access = access;
                var p = (IGH_ParamData)param;
                p.Owner = m_owner;
                ((GH_DocumentObject)(object)param).Attributes = new GH_Attributes(param, m_owner.Attributes);
                // In this stub, giving a default also marks the parameter optional; in Grasshopper
                // a default only sets persistent data, and Optional stays false.
                if (defaults != null && defaults.Length > 0) { p.SetPersistentData(defaults); param.Optional = true; }
                m_list.Add(param);
                return m_list.Count - 1;
            }
            public int AddGenericParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_GenericObject(), n, nn, d, a, null);
            public int AddBooleanParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Boolean(), n, nn, d, a, null);
            public int AddBooleanParameter(string n, string nn, string d, GH_ParamAccess a, bool def) => Add(new Param_Boolean(), n, nn, d, a, new object[] { def });
            public int AddIntegerParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Integer(), n, nn, d, a, null);
            public int AddIntegerParameter(string n, string nn, string d, GH_ParamAccess a, int def) => Add(new Param_Integer(), n, nn, d, a, new object[] { def });
            public int AddNumberParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Number(), n, nn, d, a, null);
            public int AddNumberParameter(string n, string nn, string d, GH_ParamAccess a, double def) => Add(new Param_Number(), n, nn, d, a, new object[] { def });
            public int AddTextParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_String(), n, nn, d, a, null);
            public int AddTextParameter(string n, string nn, string d, GH_ParamAccess a, string def) => Add(new Param_String(), n, nn, d, a, new object[] { def });
            public int AddTextParameter(string n, string nn, string d, GH_ParamAccess a, IEnumerable<string> def) => Add(new Param_String(), n, nn, d, a, def.Cast<object>().ToArray());
            public int AddColourParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Colour(), n, nn, d, a, null);
            public int AddColourParameter(string n, string nn, string d, GH_ParamAccess a, Color def) => Add(new Param_Colour(), n, nn, d, a, new object[] { def });
            public int AddPointParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Point(), n, nn, d, a, null);
            public int AddLineParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Line(), n, nn, d, a, null);
            public int AddCurveParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Curve(), n, nn, d, a, null);
            public int AddMeshParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Mesh(), n, nn, d, a, null);
            public int AddPlaneParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Plane(), n, nn, d, a, null);
            public int AddGeometryParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Geometry(), n, nn, d, a, null);
            public int AddBrepParameter(string n, string nn, string d, GH_ParamAccess a) => Add(new Param_Brep(), n, nn, d, a, null);
            // The older registration calls: outputs with list access.
            public void Register_GenericParam(string n, string nn, string d) => AddGenericParameter(n, nn, d, GH_ParamAccess.list);
            public void Register_PointParam(string n, string nn, string d) => AddPointParameter(n, nn, d, GH_ParamAccess.list);
            public void Register_LineParam(string n, string nn, string d) => AddLineParameter(n, nn, d, GH_ParamAccess.list);
            public void Register_CurveParam(string n, string nn, string d) => AddCurveParameter(n, nn, d, GH_ParamAccess.list);
            public void Register_BRepParam(string n, string nn, string d) => AddBrepParameter(n, nn, d, GH_ParamAccess.list);
            public void Register_StringParam(string n, string nn, string d) => AddTextParameter(n, nn, d, GH_ParamAccess.list);
        }
    }

    /// <summary>Hands each SolveInstance the items, lists or trees of one iteration and gathers what it sets.</summary>
    class GH_DataAccess : IGH_DataAccess
    {
        readonly GH_Component m_owner;
        GH_Path m_path = new GH_Path(0);
        int m_branch, m_item;
        public GH_DataAccess(GH_Component owner) { m_owner = owner; }
        public int Iteration { get; private set; } = -1;
        IEnumerable<IGH_Param> Inputs => m_owner.Params.Input;

        internal IEnumerable<int> Iterations()
        {
            var driving = Inputs.Where(p => p.Access != GH_ParamAccess.tree).ToList();
            int branches = driving.Count == 0 ? 1 : Math.Max(1, driving.Max(p => p.VolatileData.Paths.Count));
            for (m_branch = 0; m_branch < branches; m_branch++)
            {
                var longest = driving.OrderByDescending(p => p.VolatileData.Paths.Count).FirstOrDefault();
                m_path = longest != null && longest.VolatileData.Paths.Count > m_branch ? longest.VolatileData.Paths[m_branch] : new GH_Path(0);
                var items = driving.Where(p => p.Access == GH_ParamAccess.item).ToList();
                int count = items.Count == 0 ? 1 : Math.Max(1, items.Max(p => Branch(p).Count));
                for (m_item = 0; m_item < count; m_item++)
                {
                    Iteration++;
                    yield return Iteration;
                }
            }
        }

        List<object> Branch(IGH_Param p)
        {
            var data = p.VolatileData;
            if (data.Paths.Count == 0) return new List<object>();
            return data.AllObjects(data.Paths[Math.Min(m_branch, data.Paths.Count - 1)]).ToList();
        }

        bool Cast<T>(object item, out T value)
        {
            value = default(T);
            if (item == null) return false;
            if (item is T t) { value = t; return true; }
            if (item is IGH_Goo goo)
            {
                if (goo.CastTo(out value)) return true;
                var raw = goo.ScriptVariable();
                if (raw is T r) { value = r; return true; }
                if (typeof(IGH_Goo).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract && !typeof(T).IsInterface)
                {
                    var target = (IGH_Goo)Activator.CreateInstance(typeof(T));
                    if (target.CastFrom(goo)) { value = (T)target; return true; }
                }
            }
            m_owner.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Data conversion failed from " + ((item as IGH_Goo)?.TypeName ?? item.GetType().Name) + " to " + typeof(T).Name);
            return false;
        }

        public bool GetData<T>(int index, ref T destination)
        {
            var branch = Branch(Inputs.ElementAt(index));
            if (branch.Count == 0) return false;
            if (!Cast(branch[Math.Min(m_item, branch.Count - 1)], out T value)) return false;
            destination = value;
            return true;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            var branch = Branch(Inputs.ElementAt(index));
            if (branch.Count == 0) return false;
            foreach (var item in branch)
                if (item == null) list.Add(default(T));
                else if (Cast(item, out T value)) list.Add(value);
            return true;
        }

        public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo
        {
            tree = new GH_Structure<T>();
            var data = Inputs.ElementAt(index).VolatileData;
            foreach (var path in data.Paths)
            {
                var branch = tree.EnsurePath(path);
                foreach (var item in data.AllObjects(path))
                    branch.Add(item == null || !Cast(item, out T value) ? default(T) : value);
            }
            return true;
        }

        IList Output(int index, GH_Path path) => ((IGH_ParamData)m_owner.Params.Output[index]).Branch(path);
        object Goo(int index, object value) => value == null ? null : ((IGH_ParamData)m_owner.Params.Output[index]).Convert(value);

        public bool SetData(int index, object data)
        {
            Output(index, m_path).Add(Goo(index, data));
            return true;
        }
        public bool SetDataList(int index, IEnumerable data)
        {
            var branch = Output(index, m_path);
            if (data != null) foreach (var d in data) branch.Add(Goo(index, d));
            return true;
        }
        public bool SetDataTree(int index, IGH_Structure tree)
        {
            foreach (var path in tree.Paths.ToList())
            {
                var branch = Output(index, path);
                foreach (var d in tree.AllObjects(path).ToList()) branch.Add(Goo(index, d));
            }
            return true;
        }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_GenericObject : GH_Param<IGH_Goo>
    {
        public Param_GenericObject() : base("Generic Data", "Generic", "Contains a collection of generic data", "Params", "Primitive", GH_ParamAccess.item) { }
        public override IGH_Goo Convert(object value) => GH_GooFactory.Create(value);
    }
    public class Param_Geometry : GH_Param<IGH_GeometricGoo>
    {
        public Param_Geometry() : base("Geometry", "Geo", "Contains a collection of generic geometry", "Params", "Geometry", GH_ParamAccess.item) { }
        public override IGH_GeometricGoo Convert(object value) => GH_GooFactory.Create(value) as IGH_GeometricGoo;
    }
    public class Param_Boolean : GH_Param<GH_Boolean> { public Param_Boolean() : base("Boolean", "Bool", "Contains a collection of boolean values", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Integer : GH_Param<GH_Integer> { public Param_Integer() : base("Integer", "Int", "Contains a collection of integer numbers", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Number : GH_Param<GH_Number> { public Param_Number() : base("Number", "Num", "Contains a collection of floating point numbers", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_String : GH_Param<GH_String> { public Param_String() : base("Text", "Txt", "Contains a collection of text fragments", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Colour : GH_Param<GH_Colour> { public Param_Colour() : base("Colour", "Col", "Contains a collection of colours", "Params", "Primitive", GH_ParamAccess.item) { } }
    public class Param_Point : GH_Param<GH_Point> { public Param_Point() : base("Point", "Pt", "Contains a collection of points", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Line : GH_Param<GH_Line> { public Param_Line() : base("Line", "Ln", "Contains a collection of lines", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Curve : GH_Param<GH_Curve> { public Param_Curve() : base("Curve", "Crv", "Contains a collection of curves", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Mesh : GH_Param<GH_Mesh> { public Param_Mesh() : base("Mesh", "Mesh", "Contains a collection of meshes", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Plane : GH_Param<GH_Plane> { public Param_Plane() : base("Plane", "Pln", "Contains a collection of planes", "Params", "Geometry", GH_ParamAccess.item) { } }
    public class Param_Brep : GH_Param<GH_Brep> { public Param_Brep() : base("Brep", "Brep", "Contains a collection of breps", "Params", "Geometry", GH_ParamAccess.item) { } }
}
