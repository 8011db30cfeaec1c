// Stand-in for the Grasshopper kernel (Grasshopper.Kernel): documents, components, parameters and the solver.
// Plain, but it solves components the way Grasshopper does: item access once per item, list access once per
// branch, tree access once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }
    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }
    public enum GH_Exposure { hidden = -1, primary = 2, secondary = 4, tertiary = 8, quarternary = 16 }
    public enum GH_LibraryLicense { unset, opensource, free, developer, commercial }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => null;
        public virtual string Description => null;
        public virtual Bitmap Icon => null;
        public virtual string AuthorName => null;
        public virtual string AuthorContact => null;
        public virtual string AssemblyVersion => null;
        public virtual GH_LibraryLicense AssemblyLicense => GH_LibraryLicense.unset;
    }

    public class GH_SolutionEventArgs : EventArgs
    {
        public GH_SolutionEventArgs(GH_Document document) { Document = document; }
        public GH_Document Document { get; }
    }

    public class GH_SolutionExpiredEventArgs : EventArgs { }
    public delegate void SolutionExpiredEventHandler(IGH_DocumentObject sender, GH_SolutionExpiredEventArgs e);

    public interface IGH_Attributes
    {
        IGH_Attributes GetTopLevel { get; }
        IGH_DocumentObject DocObject { get; }
    }

    /// <summary>Attributes that only know their object and, for a component's parameter, its owner.</summary>
    public class GH_Attributes : IGH_Attributes
    {
        readonly IGH_DocumentObject m_owner;
        public GH_Attributes(IGH_DocumentObject owner, IGH_Attributes parent = null) { m_owner = owner; Parent = parent; }
        public IGH_Attributes Parent { get; }
        public IGH_Attributes GetTopLevel => Parent?.GetTopLevel ?? this;
        public IGH_DocumentObject DocObject => m_owner;
    }

    public interface IGH_DocumentObject
    {
        Guid InstanceGuid { get; }
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        string SubCategory { get; set; }
        IGH_Attributes Attributes { get; }
        event SolutionExpiredEventHandler SolutionExpired;
        void ExpireSolution(bool recompute);
        GH_Document OnPingDocument();
    }

    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subCategory;
            Attributes = new GH_Attributes(this);
        }
        public Guid InstanceGuid { get; internal set; } = Guid.NewGuid();
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public IGH_Attributes Attributes { get; internal set; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        protected virtual Bitmap Icon => null;
        internal GH_Document Document;
        public virtual GH_Document OnPingDocument() => Document;
        public event SolutionExpiredEventHandler SolutionExpired;

        internal bool Expired = true;
        public virtual void ExpireSolution(bool recompute)
        {
            ExpireDownstream();
            if (recompute) OnPingDocument()?.NewSolution(false);
        }
        internal virtual void ExpireDownstream()
        {
            if (Expired) return;
            Expired = true;
            SolutionExpired?.Invoke(this, new GH_SolutionExpiredEventArgs());
            foreach (var r in Downstream()) r.ExpireDownstream();
        }
        /// <summary>The top-level objects that take this object's data.</summary>
        internal abstract IEnumerable<GH_DocumentObject> Downstream();
        internal abstract void Solve();
        internal GH_DocumentObject TopLevel => Attributes.GetTopLevel.DocObject as GH_DocumentObject ?? this;
        public virtual void ExpirePreview(bool redraw) { }
        public virtual void AddedToDocument(GH_Document document) { }
        public virtual void RemovedFromDocument(GH_Document document) { }

        // Runtime messages
        readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> m_messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();
        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => m_messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => m_messages.Where(m => m.Key == level).Select(m => m.Value).ToList();
        public GH_RuntimeMessageLevel RuntimeMessageLevel => m_messages.Count == 0 ? GH_RuntimeMessageLevel.Blank : m_messages.Max(m => m.Key);
        public void ClearRuntimeMessages() => m_messages.Clear();

        // Menus
        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }
        public static ToolStripSeparator Menu_AppendSeparator(ToolStripDropDown menu)
        {
            var s = new ToolStripSeparator();
            menu.Items.Add(s);
            return s;
        }
        public static ToolStripControlHost Menu_AppendCustomItem(ToolStripDropDown menu, Control control) => Menu_AppendCustomItem(menu, control, null, true, -1, true);
        /// <summary>
        /// This stub ignores width and closeOnCommit and only keeps the commit handler in the
        /// host's Tag without ever calling it. Grasshopper sizes the item by width and raises the
        /// handler when the hosted control is committed.
        /// </summary>
        public static ToolStripControlHost Menu_AppendCustomItem(ToolStripDropDown menu, Control control, GH_MenuCustomControl.CommitEventHandler commit, bool enabled, int width, bool closeOnCommit)
        {
            var host = new ToolStripControlHost(control) { Enabled = enabled, Tag = commit };
            menu.Items.Add(host);
            return host;
        }
    }

    public abstract class GH_ActiveObject : GH_DocumentObject
    {
        protected GH_ActiveObject(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory) { }
        public bool Locked { get; set; }
        public bool Hidden { get; set; }
        public virtual void ClearData() => ClearRuntimeMessages();
    }

    public interface IGH_Param : IGH_DocumentObject
    {
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        IList<IGH_Param> Sources { get; }
        IList<IGH_Param> Recipients { get; }
        int SourceCount { get; }
        IGH_Structure VolatileData { get; }
        void AddSource(IGH_Param source);
        void RemoveSource(IGH_Param source);
        void RemoveAllSources();
    }

    /// <summary>What the solver asks of every parameter, whatever its goo type.</summary>
    interface IGH_ParamData
    {
        GH_Component Owner { get; set; }
        void SetPersistentData(params object[] values);
        void CollectData();
        IGH_Goo Convert(object value);
        IList Branch(GH_Path path);
    }

    /// <summary>A parameter: a component's input or output, or a free-standing source such as a slider.</summary>
    public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param, IGH_ParamData where T : class, IGH_Goo
    {
        protected GH_Param(string name, string nickname, string description, string category, string subCategory, GH_ParamAccess access)
            : base(name, nickname, description, category, subCategory) { Access = access; }
        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public IList<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public IList<IGH_Param> Recipients { get; } = new List<IGH_Param>();
        public int SourceCount => Sources.Count;
        public GH_Structure<T> PersistentData { get; } = new GH_Structure<T>();
        public GH_Structure<T> m_data = new GH_Structure<T>();
        public IGH_Structure VolatileData => m_data;
        internal GH_Component Owner;
        GH_Component IGH_ParamData.Owner { get => Owner; set => Owner = value; }
        IGH_Goo IGH_ParamData.Convert(object value) => Convert(value);
        IList IGH_ParamData.Branch(GH_Path path) => m_data.EnsurePath(path);
        void IGH_ParamData.CollectData() => CollectData();
        public override GH_Document OnPingDocument() => Owner?.OnPingDocument() ?? base.OnPingDocument();

        public void AddSource(IGH_Param source) { Sources.Add(source); source.Recipients.Add(this); ExpireDownstream(); }
        public void RemoveSource(IGH_Param source) { Sources.Remove(source); source.Recipients.Remove(this); ExpireDownstream(); }
        public void RemoveAllSources() { foreach (var s in Sources.ToList()) RemoveSource(s); }

        public void SetPersistentData(params object[] values)
        {
            PersistentData.Clear();
            foreach (var v in values) PersistentData.Append(Convert(v), new GH_Path(0));
            ExpireDownstream();
        }
        public override void ClearData() { m_data.Clear(); base.ClearData(); }

        /// <summary>Casts any value into this parameter's goo type; null when the cast fails.</summary>
        public virtual T Convert(object value)
        {
            if (value == null) return null;
            if (value is T t) return t;
            var goo = (T)Activator.CreateInstance(typeof(T));
            if (goo.CastFrom(value)) return goo;
            if (value is IGH_Goo g && g.CastTo(out T cast)) return cast;
            return null;
        }

        /// <summary>Collects the data of the sources (or the persistent data), cast into this parameter's type.</summary>
        internal virtual void CollectData()
        {
            // Unlike a Grasshopper parameter, the collected data is never flattened, grafted,
            // reversed or simplified here, because the stub has no data mapping. A cast that fails
            // still adds a null item to the branch, beside the error message.
            m_data.Clear();
            if (Sources.Count == 0)
            {
                for (int b = 0; b < PersistentData.Paths.Count; b++)
                    m_data.AppendRange(PersistentData.Branches[b], PersistentData.Paths[b]);
                return;
            }
            foreach (var s in Sources)
            {
                var data = s.VolatileData;
                foreach (var path in data.Paths.ToList())
                {
                    var branch = m_data.EnsurePath(path);
                    foreach (var item in data.AllObjects(path).ToList())
                    {
                        var c = Convert(item);
                        if (c == null && item != null)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Data conversion failed from " + ((item as IGH_Goo)?.TypeName ?? item.GetType().Name) + " to " + typeof(T).Name);
                        branch.Add(c);
                    }
                }
            }
        }

        internal override IEnumerable<GH_DocumentObject> Downstream() => Recipients.Select(r => ((GH_DocumentObject)r).TopLevel).Distinct();
        internal override void ExpireDownstream()
        {
            if (Owner != null) Owner.ExpireDownstream(); else base.ExpireDownstream();
        }

        internal override void Solve()
        {
            if (!Expired) return;
            foreach (GH_DocumentObject s in Sources) s.TopLevel.Solve();
            ClearData();
            CollectData();
            Expired = false;
        }
    }

    public class GH_Document
    {
        public List<IGH_DocumentObject> Objects { get; } = new List<IGH_DocumentObject>();
        public event EventHandler<GH_SolutionEventArgs> SolutionEnd;
        public bool AddObject(IGH_DocumentObject obj, bool update)
        {
            var o = (GH_DocumentObject)obj;
            Objects.Add(obj);
            o.Document = this;
            o.AddedToDocument(this);
            if (update) NewSolution(false);
            return true;
        }
        public bool RemoveObject(IGH_DocumentObject obj, bool update)
        {
            if (!Objects.Remove(obj)) return false;
            if (obj is GH_Component c)
                foreach (var p in c.Params.Input) p.RemoveAllSources();
            foreach (var p in Objects.OfType<IGH_Param>().Concat(Objects.OfType<GH_Component>().SelectMany(c => c.Params.Input)))
                foreach (var s in p.Sources.ToList())
                    if (((GH_DocumentObject)s).TopLevel == obj) p.RemoveSource(s);
            ((GH_DocumentObject)obj).RemovedFromDocument(this);
            ((GH_DocumentObject)obj).Document = null;
            if (update) NewSolution(false);
            return true;
        }
        /// <summary>Solves every expired object, sources first, then raises SolutionEnd.</summary>
        public void NewSolution(bool expireAllObjects)
        {
            if (expireAllObjects) foreach (GH_DocumentObject o in Objects) o.Expired = true;
            foreach (GH_DocumentObject o in Objects.ToList()) o.Solve();
            SolutionEnd?.Invoke(this, new GH_SolutionEventArgs(this));
        }
    }

    public interface IGH_DataAccess
    {
        int Iteration { get; }
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
        bool SetDataTree(int index, IGH_Structure tree);
    }
}
