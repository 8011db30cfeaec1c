// Stand-in for Grasshopper's data trees (Grasshopper.Kernel.Data, Grasshopper.DataTree): plain, but working.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IComparable<GH_Path>
    {
        public int[] Indices { get; set; }
        public GH_Path() : this(0) { }
        public GH_Path(params int[] indices) { Indices = (int[])indices.Clone(); }
        public GH_Path(GH_Path other) : this(other.Indices) { }
        public int Length => Indices.Length;
        public int this[int index] { get => Indices[index]; set => Indices[index] = value; }
        public GH_Path AppendElement(int element) => new GH_Path(Indices.Concat(new[] { element }).ToArray());
        public override bool Equals(object obj) => obj is GH_Path p && p.Indices.SequenceEqual(Indices);
        public override int GetHashCode() => Indices.Aggregate(17, (h, i) => h * 31 + i);
        public int CompareTo(GH_Path other)
        {
            for (int i = 0; i < Math.Min(Length, other.Length); i++)
                if (Indices[i] != other.Indices[i]) return Indices[i].CompareTo(other.Indices[i]);
            return Length.CompareTo(other.Length);
        }
        public override string ToString() => "{" + string.Join(";", Indices) + "}";
    }

    public interface IGH_Structure
    {
        IList<GH_Path> Paths { get; }
        int DataCount { get; }
        IEnumerable<object> AllObjects(GH_Path path);
    }

    /// <summary>Branches of items, each under its path, in the order they were made.</summary>
    public abstract class GH_Tree<T> : IGH_Structure
    {
        /// <summary>
        /// Branches stay in the order their paths were first made, and EnsurePath finds a path by a
        /// linear search. Grasshopper's own trees keep their branches sorted by path, so code that
        /// depends on branch order can behave differently against this stub.
        /// </summary>
        protected readonly List<GH_Path> m_paths = new List<GH_Path>();
        protected readonly List<List<T>> m_branches = new List<List<T>>();
        public IList<GH_Path> Paths => m_paths;
        public int DataCount => m_branches.Sum(b => b.Count);
        public IEnumerable<object> AllObjects(GH_Path path) => EnsurePath(path).Cast<object>();
        public List<T> EnsurePath(GH_Path path)
        {
            int i = m_paths.IndexOf(path);
            if (i >= 0) return m_branches[i];
            m_paths.Add(new GH_Path(path));
            m_branches.Add(new List<T>());
            return m_branches[m_branches.Count - 1];
        }
        public void Clear() { m_paths.Clear(); m_branches.Clear(); }
    }

    public class GH_Structure<T> : GH_Tree<T> where T : IGH_Goo
    {
        public IList<List<T>> Branches => m_branches;
        public List<T> get_DataList(int index) => m_branches[index];
        public void Append(T data, GH_Path path) => EnsurePath(path).Add(data);
        public void AppendRange(IEnumerable<T> data, GH_Path path) => EnsurePath(path).AddRange(data);
    }
}

namespace Grasshopper
{
    public class DataTree<T> : GH_Tree<T>
    {
        public void Add(T data) => Add(data, new GH_Path(0));
        public void Add(T data, GH_Path path) => EnsurePath(path).Add(data);
        public void AddRange(IEnumerable<T> data) => AddRange(data, new GH_Path(0));
        public void AddRange(IEnumerable<T> data, GH_Path path) => EnsurePath(path).AddRange(data);
    }
}
