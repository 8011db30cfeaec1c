/*
 * Shared helpers for the tests. Solve builds a new document, makes it the active canvas document
 * and adds the component. It wires each "NickName=text" argument through a generic source
 * parameter, then solves once. Out and Messages read the results back as text. The assembly
 * attribute runs the tests one at a time, since Solve replaces the process-wide active document
 * and other tests change the Rhino model units.
 */
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Puts a component in a document, wires inputs given as text (as the example host reads them), solves.</summary>
    public static class Solver
    {
        public static GH_Document Solve(GH_Component component, params string[] inputs)
        {
            var doc = new GH_Document();
            Grasshopper.Instances.ActiveCanvas.Document = doc;
            doc.AddObject(component, false);
            foreach (var arg in inputs)
            {
                // Splits at the first '=', so "L=0,0,0>1,0,0" targets the input nicknamed L. An
                // argument without '=' makes Substring throw.
                int eq = arg.IndexOf('=');
                // ParseTree turns the text into branches keyed by path; they are flattened into
                // (path, value) pairs for Wire.
                Wire(doc, component.Params.Input.First(p => p.NickName == arg.Substring(0, eq)),
                    ExampleHost.Program.ParseTree(arg.Substring(eq + 1)).SelectMany(b => b.Value.Select(v => (b.Key, v))));
            }
            doc.NewSolution(false);
            return doc;
        }

        public static Param_GenericObject Wire(GH_Document doc, IGH_Param input, IEnumerable<(Grasshopper.Kernel.Data.GH_Path, object)> items)
        {
            var source = new Param_GenericObject();
            // Convert wraps each value as goo; repeated paths append more items to the same
            // branch.
            foreach (var (path, value) in items) source.PersistentData.Append(source.Convert(value), path);
            // The source joins the document before it is wired, so the solution computes it
            // upstream of the input.
            doc.AddObject(source, false);
            input.AddSource(source);
            return source;
        }

        /// <summary>Each branch of an output as the text of its items.</summary>
        public static List<string> Out(GH_Component component, int index) =>
            component.Params.Output[index].VolatileData.Paths
                .Select(p => p + " " + string.Join(";", component.Params.Output[index].VolatileData.AllObjects(p).Select(o => o?.ToString() ?? "null"))).ToList();

        /// <summary>
        /// Joins the messages at the given level with newlines; gives an empty string when there
        /// are none.
        /// </summary>
        public static string Messages(GH_Component component, GH_RuntimeMessageLevel level) => string.Join("\n", component.RuntimeMessages(level));
    }
}
