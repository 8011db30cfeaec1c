/*
 * Checks the steel catalogue tables and the sweep component that draws catalogue sections. Sweep
 * solves the component on a 100-unit rail up Z and returns the profile curves from the first
 * branch of output 1. Box samples a profile to measure where it lies and how large it is. Other
 * tests drive the menu, the CustomMenu control and the section selector form against the same
 * static catalogue. One test switches the Rhino model units and restores inches afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CORE.Grasshopper;
using CORE.Grasshopper.Toolbox;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Xunit;
using static Tests.Solver;

namespace Tests
{
    public class SteelTests
    {
        /// <summary>
        /// The rail C always runs from the origin 100 units up Z. Output 0 holds the swept geometry
        /// and output 1 the profiles, and only the first branch of output 1 is read.
        /// </summary>
        static List<Curve> Sweep(out TTSweep_ARCHIVE_071513 c, params string[] inputs)
        {
            c = new TTSweep_ARCHIVE_071513();
            Solve(c, new[] { "C=0,0,0>0,0,100" }.Concat(inputs).ToArray());
            return c.Params.Output[1].VolatileData.AllObjects(c.Params.Output[1].VolatileData.Paths[0]).Cast<GH_Curve>().Select(g => g.Value).ToList();
        }

        /// <summary>Smallest and largest X and Y of a profile's points, rounded.</summary>
        static double[] Box(Curve profile)
        {
            // Samples 401 points at evenly spaced normalised parameters i/400, from start to end
            // of the domain. Every point must lie at Z=0 to 9 places, so each profile is drawn
            // flat at the start of the rail.
            var pts = Enumerable.Range(0, 401).Select(i => profile.PointAt(profile.Domain.ParameterAt(i / 400.0))).ToList();
            Assert.All(pts, p => Assert.Equal(0, p.Z, 9));
            // Returns {minX, maxX, minY, maxY}, each rounded to 3 places so the expected values
            // can be compared exactly.
            return new[] { pts.Min(p => p.X), pts.Max(p => p.X), pts.Min(p => p.Y), pts.Max(p => p.Y) }.Select(v => Math.Round(v, 3)).ToArray();
        }

        [Fact]
        public void CatalogueHoldsTheAiscTablesInDatabaseOrder()
        {
            // Constructing Init_SteelCatalog fills the static tables, so it is done only when they
            // are not yet filled.
            if (!SteelCatalog.SteelCatalogInitialized) new Init_SteelCatalog();
            Assert.True(SteelCatalog.SteelCatalogInitialized);
            Assert.Equal(283, SteelCatalog.myWShapes.Count);
            Assert.Equal(283, SteelCatalog.myWShapesMetric.Count);
            Assert.Equal("W44X335", SteelCatalog.myWShapes.Keys.First());
            // Keys keep database order; index 191 is also the position the CustomMenu test starts
            // from.
            Assert.Equal("W14X211", SteelCatalog.myWShapes.Keys.ElementAt(191));
            var w = SteelCatalog.myWShapes["W14X211"];
            // Compared in the order weight, area, depth, flange width, web and flange thickness,
            // and MN.
            Assert.Equal(new[] { 211, 62, 15.7, 15.8, 0.98, 1.56, 0 }, new[] { w.W, w.A, w.D, w.BF, w.TW, w.TF, w.MN });
            Assert.Equal(1120, SteelCatalog.myWShapesMetric["W1100X499"].D);
            // The fractional and decimal names of a tube map to the very same object.
            Assert.Same(SteelCatalog.myHSSTubes["HSS24X12X3/4"], SteelCatalog.myHSSTubesDecimal["HSS24X12X.750"]);
            Assert.Equal(0.698, SteelCatalog.myHSSTubes["HSS24X12X3/4"].TDES);
            Assert.Equal(20, SteelCatalog.myHSSPipes["HSS20.000X0.500"].OD);
            Assert.Equal(0, SteelCatalog.myWTShapes["WT22X167.5"].QS);
            Assert.Equal(0.721, SteelCatalog.myLLShapes["2L8X6X1LLBB"].H);
        }

        [Fact]
        public void SweepDrawsTheWSectionAtTheRailStart()
        {
            // A single section gives exactly one swept item and one profile.
            var profiles = Sweep(out var c, "S=W14X211");
            Assert.Single(c.Params.Output[0].VolatileData.AllObjects(c.Params.Output[0].VolatileData.Paths[0]));
            var profile = Assert.Single(profiles);
            Assert.True(profile.IsClosed);
            // Centroid justification: the rail runs through the middle of the depth (15.7) and flange (15.8).
            Assert.Equal(new[] { -7.85, 7.85, -7.9, 7.9 }, Box(profile));
        }

        [Fact]
        public void SweepDrawsOneSectionOfEachFamily()
        {
            // One name from each family must give profiles and geometry without any error message.
            foreach (var name in new[] { "W14X211", "M12X11.8", "S24X121", "HP18X204", "C15X50", "MC18X58", "L8X8X1-1/8", "WT22X167.5",
                "MT6.25X6.2", "ST12X60.5", "HSS24X12X3/4", "HSS24X12X.750", "HSS20.000X0.500", "Pipe12STD", "2L8X6X1X3/8LLBB" })
            {
                var profiles = Sweep(out var c, "S=" + name);
                Assert.True(profiles.Count > 0, name);
                Assert.True(c.Params.Output[0].VolatileData.DataCount > 0, name);
                Assert.Empty(c.RuntimeMessages(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error));
            }
            // The double angle: two angles, the given spacing (3/8) apart, each swept on its own.
            var pair = Sweep(out var ll, "S=2L8X6X1X3/8LLBB");
            // The double angle gives two profiles and two swept items.
            Assert.Equal(2, pair.Count);
            Assert.Equal(2, ll.Params.Output[0].VolatileData.DataCount);
            var a = Box(pair[0]); var b = Box(pair[1]);
            // The first angle's lowest Y sits 0.375 above the second's highest Y.
            Assert.Equal(0.375, a[2] - b[3], 2);
        }

        [Fact]
        public void JustificationRotationAndUnitsMoveAndScaleTheProfile()
        {
            // J=6 moves the profile so both minima sit on the rail: X spans the depth 15.7 and Y
            // the flange 15.8.
            Assert.Equal(new[] { 0, 15.7, 0, 15.8 }, Box(Sweep(out _, "S=W14X211", "J=6")[0]));
            // Turning by 90 degrees swaps the extents: X now spans the flange, ±7.9, and Y the
            // depth, ±7.85.
            Assert.Equal(new[] { -7.9, 7.9, -7.85, 7.85 }, Box(Sweep(out _, "S=W14X211", "R=90")[0]));
            // In millimetres the imperial depth is scaled, 15.7 × 25.4 = 398.78. The metric
            // W1100X499 keeps its catalogue depth of 1120.
            RhinoDoc.ActiveDoc.ModelUnitSystem = UnitSystem.Millimeters;
            try
            {
                Assert.Equal(398.78, Box(Sweep(out _, "S=W14X211")[0])[1] * 2, 2);
                Assert.Equal(1120, Box(Sweep(out _, "S=W1100X499")[0])[1] * 2, 2);
            }
            finally { RhinoDoc.ActiveDoc.ModelUnitSystem = UnitSystem.Inches; }
        }

        [Fact]
        public void EmptyNameTakesTheMenuSection()
        {
            // With no S input the component takes the menu's default section and names output 0
            // after it.
            var profiles = Sweep(out var c);
            Assert.Equal("W14X211", c.MenuCB.SNameString);
            Assert.Equal("W14X211", c.Params.Output[0].NickName);
            Assert.Equal(new[] { -7.85, 7.85, -7.9, 7.9 }, Box(profiles.Single()));
            var menu = new ToolStripDropDownMenu();
            c.AppendAdditionalMenuItems(menu);
            // Items 1 and 2 of the four are the family and section combo boxes used below.
            Assert.Equal(4, menu.Items.Count);

            // Family and section picked in the menu, which does not solve; reopened, it keeps them, and the next solve takes them.
            var family = (ComboBox)((ToolStripControlHost)menu.Items[1]).Control;
            // Changing the family only updates the stored ShapeType; nothing is solved yet.
            family.SelectedItem = "WTShape";
            Assert.Equal(1, c.MenuCB.ShapeType);
            family.SelectedItem = "MShape";
            Assert.Equal(6, c.MenuCB.ShapeType);
            ((ComboBox)((ToolStripControlHost)menu.Items[2]).Control).SelectedIndex = 1;
            var name = SteelCatalog.myMShapes.Keys.ElementAt(1);
            // Rebuilding the menu must keep the section picked in the box, the second M shape.
            c.AppendAdditionalMenuItems(new ToolStripDropDownMenu());
            Assert.Equal(name, c.MenuCB.SNameString);
            // Only this re-solve carries the picked section into the output nickname.
            c.ExpireSolution(true);
            Assert.Equal(name, c.Params.Output[0].NickName);
        }

        [Fact]
        public void MenuRefillsOnAUnitChangeAndResetsItsBoxes()
        {
            if (!SteelCatalog.SteelCatalogInitialized) new Init_SteelCatalog();
            // Starts on position 191 of the W list; switching units to index 1 keeps that position
            // but reads the metric list.
            using (var menu = new CustomMenu(0, 191, 4))
            {
                ((ComboBox)menu.Controls["unitTypeCB"]).SelectedIndex = 1;
                Assert.Equal(SteelCatalog.myWShapesMetric.Keys.ElementAt(191), menu.SNameString);
                // Reset rebuilds the controls, still four, and lands on the first M shape.
                menu.Reset(1, 0, 4, 0);
                Assert.Equal(4, menu.Controls.Count);
                Assert.Equal(SteelCatalog.myMShapes.Keys.First(), menu.SNameString);
            }
        }

        [Fact]
        public void SectionSelectorListsMovesAndReturnsNames()
        {
            if (!SteelCatalog.SteelCatalogInitialized) new Init_SteelCatalog();
            using (var form = new SectionSelectorForm())
            {
                form.Show();
                T Find<T>(string name) where T : Control => (T)form.Controls.Find(name, true).Single();
                var available = Find<ListBox>("availableSectionsListBox");
                // The form lists all 283 W shapes, but not in catalogue order: W4X13 comes first,
                // while the catalogue starts with W44X335.
                Assert.Equal(283, available.Items.Count);
                Assert.Equal("W4X13", available.Items[0]);
                Find<ComboBox>("unitsComboBox").SelectedIndex = 1;
                Assert.Equal("W100X19.3", available.Items[0]);
                Find<ComboBox>("sectionTypeComboBox").SelectedItem = "HSSPipe";
                // With the family set to HSSPipe, switching back to imperial lists every pipe.
                Find<ComboBox>("unitsComboBox").SelectedIndex = 0;
                Assert.Equal(SteelCatalog.myHSSPipes.Count, available.Items.Count);
                available.ClearSelected();
                available.SetSelected(0, true);
                available.SetSelected(1, true);
                // Moves the first two pipes to the selected list, in list order.
                Find<Button>("selectSectionButton").PerformClick();
                var selected = Find<ListBox>("selectedSectionsListBox");
                selected.SelectedIndex = 0;
                // Moving the first selected entry down reverses the pair, and
                // GetSelectedSectionNames returns them in that new order.
                Find<Button>("moveDownButton").PerformClick();
                var names = form.GetSelectedSectionNames();
                Assert.Equal(new[] { available.Items[1], available.Items[0] }, names);
                Find<Button>("deleteAllSectionButton").PerformClick();
                Assert.Empty(form.GetSelectedSectionNames());
            }
        }
    }
}
