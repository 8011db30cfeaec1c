/*
 * Checks the tree access and branching components, their older versions, a listener that is no
 * longer supported, and the example host's plug-in discovery. Each component is solved once
 * through Solver, with inputs given as text trees. In that text '|' separates branches, a leading
 * {...} gives a branch path, and ';' separates items.
 */
using System.Linq;
using CORE.Grasshopper;
using CORE.Grasshopper.Toolbox;
using Grasshopper.Kernel;
using Xunit;
using static Tests.Solver;

namespace Tests
{
    public class TreeTests
    {
        [Fact]
        public void TreeItemIndexPicksByBranchPositionNotPath()
        {
            var c = new TreeItem();
            // i=1 picks the second branch, {5}, not path {1}; j=2 then picks its third item, e,
            // and the result is written on {0}.
            Solve(c, "T={0;2}a;b|{5}c;d;e", "i=1", "j=2");
            Assert.Equal(new[] { "{0} e" }, Out(c, 0));
        }

        [Fact]
        public void TreeItemIndexDefaultsToFirstItemAndRejectsNegativeIndex()
        {
            var c = new TreeItem();
            // With no i or j, the first item of the first branch comes out.
            Solve(c, "T=x;y");
            Assert.Equal(new[] { "{0} x" }, Out(c, 0));

            c = new TreeItem();
            // A negative j gives no output and this error.
            Solve(c, "T=x;y", "j=-1");
            Assert.Empty(Out(c, 0));
            Assert.Equal("index for i and j must be non-negative", Messages(c, GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void TreeItemWarnsForIndicesPastTheEnd()
        {
            var c = new TreeItem_Old();
            // The tree has only two branches, so i=2 is past the end and gives a warning.
            Solve(c, "T=1;2|3", "i=2");
            Assert.Contains("smaller than total number of branches", Messages(c, GH_RuntimeMessageLevel.Warning));

            c = new TreeItem_Old();
            // Branch 1 holds one item, so j=1 is past its end.
            Solve(c, "T=1;2|3", "i=1", "j=1");
            Assert.Contains("smaller than total number of items", Messages(c, GH_RuntimeMessageLevel.Warning));

            c = new TreeItem_Old();
            Solve(c, "T=1;2|3", "i=0", "j=1");
            Assert.Equal(new[] { "{0} 2" }, Out(c, 0));
        }

        [Fact]
        public void TreeBranchCopiesTheBranchAndRejectsIndexPastTheEnd()
        {
            var c = new TreeBranch_Old();
            // i=1 copies the whole second branch, all three items.
            Solve(c, "T=1;2|3;4;5", "i=1");
            Assert.Equal(new[] { "{0} 3;4;5" }, Out(c, 0));

            c = new TreeBranch_Old();
            // A single-branch tree has no index 1, so nothing comes out and an error is raised.
            Solve(c, "T=1;2", "i=1");
            Assert.Empty(Out(c, 0));
            Assert.NotEmpty(Messages(c, GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void DataBrancherSplitsEachBranchAndKeepsLeftovers()
        {
            var c = new dataBrancher_VeryOld();
            // Counts 2;2 split the five items on {3} into {3;0} and {3;1}. The leftover 5 goes to
            // an extra branch {3;2}, with a warning.
            Solve(c, "L={3}1;2;3;4;5", "i=2;2");
            Assert.Equal(new[] { "{3;0} 1;2", "{3;1} 3;4", "{3;2} 5" }, Out(c, 0));
            Assert.Contains("A new branch was added", Messages(c, GH_RuntimeMessageLevel.Warning));

            var o = new dataBrancher_Obsolete();
            // Counts 2;3 leave only one item for the second branch; it is kept with a remark, not
            // a warning.
            Solve(o, "L=1;2;3", "i=2;3");
            Assert.Equal(new[] { "{0;0} 1;2", "{0;1} 3" }, Out(o, 0));
            Assert.Contains("fewer items", Messages(o, GH_RuntimeMessageLevel.Remark));
        }

        [Fact]
        public void RequiredInputWithoutDataStopsTheComponent()
        {
            var c = new dataBrancher_VeryOld();
            // The required list input L gets no data, so the component warns and writes no output.
            Solve(c, "i=2");
            Assert.Empty(Out(c, 0));
            Assert.Contains("failed to collect data", Messages(c, GH_RuntimeMessageLevel.Warning));
        }

        [Fact]
        public void GalapagosListenerIsNoLongerSupported()
        {
            var c = new GalapagosListener_ARCHIVE022014();
            Solve(c, "G=1;2");
            Assert.Contains("no longer supported", Messages(c, GH_RuntimeMessageLevel.Error));
            Assert.Empty(Out(c, 0));
        }

        [Fact]
        public void HostFindsThePlugInsAndTheirInfo()
        {
            var folder = System.AppDomain.CurrentDomain.BaseDirectory;
            // Loads the plug-in assemblies from the test output folder and lists their component
            // types by name.
            var assemblies = ExampleHost.Program.LoadPlugIns(folder).ToList();
            var names = assemblies.SelectMany(ExampleHost.Program.Components).Select(t => t.Name).ToList();
            Assert.Contains("TreeItem", names);
            Assert.Contains("ConnectSocketComponent", names);
            Assert.Contains("PlatypusConnection", names);
            Assert.Equal(3, assemblies.Count);
            var info = new COREGrasshopperInfo();
            Assert.Equal("PRIDALIN Toolbox", info.Name);
            Assert.Equal("Sample Design Lab", info.AuthorName);
            Assert.Equal("plugins@designlab.example", info.AuthorContact);
            // The reported version must equal the plug-in assembly's own version.
            Assert.Equal(typeof(COREGrasshopperInfo).Assembly.GetName().Version.ToString(), info.AssemblyVersion);
            Assert.NotNull(info.Icon);
        }
    }
}
