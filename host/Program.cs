// The example host: does Grasshopper's part of loading the plug-ins, and no more. It loads the three plug-in
// assemblies, finds their GH_AssemblyInfo and components, lists them, and solves one component with inputs
// given as text.
//   ExampleHost list
//   ExampleHost solve "<name or nickname>" [input=value ...]
// A value is a tree: branches split by '|', each optionally led by its path ({0;1}), items split by ';'.
// An item is true/false, an integer, a number, a point x,y,z, a line x,y,z>x,y,z, or text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

namespace ExampleHost
{
    public static class Program
    {
        /// <summary>
        /// These are loaded in this order from the folder holding the host's own assembly, and all
        /// of them must be there, since Assembly.LoadFrom throws for a missing file.
        /// </summary>
        static readonly string[] PlugIns = { "Almemex.dll", "COREGrasshopperPlatypus.dll", "COREGrasshopper.dll" };

        public static IEnumerable<Assembly> LoadPlugIns(string folder) =>
            PlugIns.Select(p => Assembly.LoadFrom(Path.Combine(folder, p)));

        /// <summary>Every public component with a public parameterless constructor, as Grasshopper finds them.</summary>
        public static IEnumerable<Type> Components(Assembly assembly) =>
            assembly.GetExportedTypes().Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);

        public static int Main(string[] args)
        {
            var folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var assemblies = LoadPlugIns(folder).ToList();
            if (args.Length == 0 || args[0] == "list")
            {
                foreach (var a in assemblies)
                {
                    // Only the first GH_AssemblyInfo type in an assembly is used; an assembly
                    // without one is printed by its name alone.
                    var info = a.GetExportedTypes().Where(t => typeof(GH_AssemblyInfo).IsAssignableFrom(t)).Select(t => (GH_AssemblyInfo)Activator.CreateInstance(t)).FirstOrDefault();
                    Console.WriteLine(a.GetName().Name + (info == null ? "" : ": " + info.Name + " by " + info.AuthorName + " <" + info.AuthorContact + ">, version " + info.AssemblyVersion));
                    foreach (var t in Components(a))
                    {
                        var c = (GH_Component)Activator.CreateInstance(t);
                        Console.WriteLine("  " + c.Name + " (" + c.NickName + ") " + c.Category + " > " + c.SubCategory + (c.Exposure == GH_Exposure.hidden ? " [hidden]" : ""));
                    }
                }
                return 0;
            }
            // Usage errors and unknown components exit with 2; list and solve exit with 0.
            if (args[0] != "solve" || args.Length < 2) { Console.Error.WriteLine("usage: ExampleHost list | solve <component> [input=value ...]"); return 2; }
            // A name can match a component's Name, NickName or class name. Every match across the
            // three plug-ins is solved in turn, each one in a new document.
            var matches = assemblies.SelectMany(Components).Select(t => (GH_Component)Activator.CreateInstance(t))
                .Where(c => c.Name == args[1] || c.NickName == args[1] || c.GetType().Name == args[1]).ToList();
            if (matches.Count == 0) { Console.Error.WriteLine("no component named " + args[1]); return 2; }
            foreach (var component in matches)
            {
                Console.WriteLine("== " + component.GetType().FullName);
                var doc = new GH_Document();
                // This is set before anything is added, so code that reads the active canvas
                // document during the solution finds this one.
                Grasshopper.Instances.ActiveCanvas.Document = doc;
                doc.AddObject(component, false);
                foreach (var arg in args.Skip(2))
                {
                    // An argument without '=' gives -1 here, and Substring then throws
                    // ArgumentOutOfRangeException; names matching no input are skipped without a
                    // message.
                    int eq = arg.IndexOf('=');
                    var name = arg.Substring(0, eq);
                    var input = component.Params.Input.FirstOrDefault(p => p.NickName == name || p.Name == name);
                    if (input == null) continue;
                    // Each given input gets its own generic parameter whose persistent data holds
                    // the parsed tree. That parameter is wired in as the input's source, so the
                    // component collects the values as it would wired data.
                    var source = new Param_GenericObject();
                    foreach (var branch in ParseTree(arg.Substring(eq + 1)))
                        foreach (var item in branch.Value) source.PersistentData.Append(source.Convert(item), branch.Key);
                    doc.AddObject(source, false);
                    input.AddSource(source);
                }
                // Runs a solution of the document; Print then reads what the outputs collected.
                doc.NewSolution(false);
                Print(component);
            }
            return 0;
        }

        /// <summary>
        /// Prints each output's branches as the path followed by its items joined by '; ', with
        /// null items shown as &lt;null&gt;. It then prints the component's runtime messages,
        /// grouped by level in the enum's order.
        /// </summary>
        public static void Print(GH_Component component)
        {
            foreach (var output in component.Params.Output)
            {
                Console.WriteLine(output.NickName + ":");
                foreach (var path in output.VolatileData.Paths)
                    Console.WriteLine("  " + path + " " + string.Join("; ", output.VolatileData.AllObjects(path).Select(o => o?.ToString() ?? "<null>")));
            }
            foreach (GH_RuntimeMessageLevel level in Enum.GetValues(typeof(GH_RuntimeMessageLevel)))
                foreach (var m in component.RuntimeMessages(level)) Console.WriteLine(level + ": " + m);
        }

        /// <summary>
        /// Each branch takes the path {n}, where n is its place among the '|'-separated parts,
        /// unless it starts with an explicit path. For example, {0;1}1;2|3 gives {0;1} holding 1
        /// and 2, then {1} holding 3. An empty part gives a branch with no items, and an unclosed
        /// brace or a non-integer path index throws.
        /// </summary>
        public static List<KeyValuePair<GH_Path, List<object>>> ParseTree(string text)
        {
            var tree = new List<KeyValuePair<GH_Path, List<object>>>();
            int index = 0;
            foreach (var b in text.Split('|'))
            {
                var branch = b;
                var path = new GH_Path(index++);
                if (branch.StartsWith("{"))
                {
                    int end = branch.IndexOf('}');
                    path = new GH_Path(branch.Substring(1, end - 1).Split(';').Select(int.Parse).ToArray());
                    branch = branch.Substring(end + 1);
                }
                tree.Add(new KeyValuePair<GH_Path, List<object>>(path, branch.Length == 0 ? new List<object>() : branch.Split(';').Select(ParseItem).ToList()));
            }
            return tree;
        }

        /// <summary>
        /// The kinds are tried in a fixed order, so 3 becomes an int rather than a double, and true
        /// or False becomes a bool (bool.TryParse ignores case). Anything no rule accepts stays a
        /// string.
        /// </summary>
        public static object ParseItem(string s)
        {
            var inv = CultureInfo.InvariantCulture;
            if (bool.TryParse(s, out var b)) return b;
            if (int.TryParse(s, NumberStyles.Integer, inv, out var i)) return i;
            if (double.TryParse(s, NumberStyles.Float, inv, out var d)) return d;
            // Each end is parsed as an item in its own right and must come out as a Point3d, so
            // 1,2,3>4,5,6 gives a line; a text with a non-point end falls through and ends as
            // text.
            if (s.Contains('>')) { var ends = s.Split('>').Select(ParseItem).ToArray(); if (ends.All(e => e is Point3d)) return new Line((Point3d)ends[0], (Point3d)ends[1]); }
            var xyz = s.Split(',');
            // Exactly three comma-separated numbers make a point. Neither the Integer nor the
            // Float style accepts a comma in the invariant culture, so 1,2,3 gets past the int and
            // double checks and reaches this test.
            if (xyz.Length == 3 && xyz.All(x => double.TryParse(x, NumberStyles.Float, inv, out _)))
                return new Point3d(double.Parse(xyz[0], inv), double.Parse(xyz[1], inv), double.Parse(xyz[2], inv));
            return s;
        }
    }
}
