/*
 * Tests the window components. A Dashboard's window label follows the slider wired to it through
 * rewiring, removal and re-adding. BruteForce_Old steps its sliders through every combination
 * after a button press, and refuses one slider, a trigger other than a button, and more
 * combinations than its limit. D_LegendUI builds its tables, takes text and style options, and
 * only hides when closed. A Recorder wired to the same sliders logs every solution the sliders
 * cause, so the tests can count and order them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CORE.Grasshopper;
using CORE.Grasshopper.DashboardUIs;
using Grasshopper;
using Grasshopper.GUI.Base;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Xunit;
using static Tests.Solver;

namespace Tests
{
    public class SliderTests
    {
        static GH_NumberSlider Slider(GH_Document doc, decimal min, decimal max, decimal value, GH_SliderAccuracy type = GH_SliderAccuracy.Integer)
        {
            var s = new GH_NumberSlider();
            // Float accuracy with one decimal place lets a slider hold a value like 3.5; the other
            // sliders use Integer.
            s.Slider.Minimum = min; s.Slider.Maximum = max; s.Slider.Type = type; s.Slider.DecimalPlaces = 1; s.Slider.Value = value;
            doc.AddObject(s, false);
            return s;
        }

        /// <summary>Notes the values that reach it, one solution at a time.</summary>
        class Recorder : GH_Component
        {
            /// <summary>
            /// Gets one entry per SolveInstance, with the slider values joined by commas, so each
            /// solution adds exactly one line.
            /// </summary>
            public readonly List<string> Seen = new List<string>();
            public Recorder() : base("Recorder", "Rec", "", "Test", "Test") { }
            protected override void RegisterInputParams(GH_InputParamManager pManager) => pManager.AddNumberParameter("Values", "V", "", GH_ParamAccess.list);
            protected override void RegisterOutputParams(GH_OutputParamManager pManager) { }
            protected override void SolveInstance(IGH_DataAccess DA) { var v = new List<double>(); DA.GetDataList(0, v); Seen.Add(string.Join(",", v)); }
            public override Guid ComponentGuid => Guid.Empty;
        }

        [Fact]
        public void DashboardShowsTheSliderValueAndFollowsIt()
        {
            var doc = new GH_Document();
            // The dashboard's window is looked up through the editor, so the canvas must show this
            // document before the dashboard is added.
            Instances.ActiveCanvas.Document = doc;
            var dashboard = new Dashboard();
            doc.AddObject(dashboard, false);
            // The window is expected to exist and be visible as soon as the dashboard is added;
            // the last DashboardUI the editor tracks is taken as the one just opened.
            var window = Instances.DocumentEditor.FormShepard.Forms.OfType<DashboardUI>().Last();
            Assert.True(window.Visible);
            var label = window.Controls.OfType<Label>().Single();

            var first = Slider(doc, 0, 10, 3.5m, GH_SliderAccuracy.Float);
            dashboard.Params.Input[0].AddSource(first);
            doc.NewSolution(false);
            Assert.Equal("3.5", label.Text);
            // No NewSolution follows, so the label must follow the slider on its own.
            first.TrySetSliderValue(7);
            Assert.Equal("7", label.Text);

            // Rewired to another slider: the first no longer reaches the label.
            var second = Slider(doc, 0, 10, 2);
            dashboard.Params.Input[0].RemoveAllSources();
            dashboard.Params.Input[0].AddSource(second);
            doc.NewSolution(false);
            Assert.Equal("2", label.Text);
            // After rewiring, moves of the old slider must not reach the label.
            first.TrySetSliderValue(1);
            Assert.Equal("2", label.Text);
            second.TrySetSliderValue(4);
            Assert.Equal("4", label.Text);

            doc.RemoveObject(dashboard, false);
            // Removing the component disposes its window; the slider is then moved while no window
            // exists.
            Assert.True(window.IsDisposed);
            second.TrySetSliderValue(5);

            // Restored by undo with the same wire: the new window follows the slider again.
            doc.AddObject(dashboard, false);
            dashboard.Params.Input[0].AddSource(second);
            doc.NewSolution(false);
            label = Instances.DocumentEditor.FormShepard.Forms.OfType<DashboardUI>().Last().Controls.OfType<Label>().Single();
            // The new window shows 5, the value set while the dashboard was removed.
            Assert.Equal("5", label.Text);
            second.TrySetSliderValue(6);
            Assert.Equal("6", label.Text);
        }

        /// <summary>
        /// Slider i ranges from 0 to 2-i: with two sliders that is 3×2 = 6 combinations, and a
        /// third slider fixed at 0 keeps it at 6. Every slider feeds both BruteForce_Old and the
        /// Recorder. The button goes to input 1 unless another source is given, and one solution
        /// runs before the test presses anything.
        /// </summary>
        static (GH_Document, BruteForce_Old, Recorder, GH_ButtonObject) BruteForce(int sliders, IGH_Param buttonSource = null)
        {
            var doc = new GH_Document();
            Instances.ActiveCanvas.Document = doc;
            var brute = new BruteForce_Old();
            var recorder = new Recorder();
            doc.AddObject(brute, false);
            doc.AddObject(recorder, false);
            for (int i = 0; i < sliders; i++)
            {
                var s = Slider(doc, 0, 2 - i, 0);
                brute.Params.Input[0].AddSource(s);
                recorder.Params.Input[0].AddSource(s);
            }
            var button = new GH_ButtonObject();
            doc.AddObject(button, false);
            brute.Params.Input[1].AddSource(buttonSource ?? button);
            doc.NewSolution(false);
            return (doc, brute, recorder, button);
        }

        [Fact]
        public void BruteForceRunsEveryCombinationOnceAfterTheButton()
        {
            // The first slider stands at 2 when the button is pressed: the run goes back to 0,0 and steps from there.
            var (doc, brute, recorder, button) = BruteForce(2);
            ((GH_NumberSlider)brute.Params.Input[0].Sources[0]).TickValue = 2;
            recorder.Seen.Clear();
            button.ButtonDown = true;
            // The press first records the sliders where they stood (2,0), then the 6 combinations
            // with the first slider changing fastest: 7 entries in all.
            Assert.Equal(new[] { "2,0", "0,0", "1,0", "2,0", "0,1", "1,1", "2,1" }, recorder.Seen);
            Assert.Empty(brute.RuntimeMessages(GH_RuntimeMessageLevel.Error));
        }

        [Fact]
        public void BruteForceRefusesOneSliderAWrongTriggerAndTooManyCombinations()
        {
            var (_, brute, _, button) = BruteForce(1);
            button.ButtonDown = true;
            Assert.Contains("not enough Number Sliders", Messages(brute, GH_RuntimeMessageLevel.Error));

            var toggle = new Grasshopper.Kernel.Parameters.Param_Boolean();
            // A Boolean parameter holding false stands where the button should be.
            toggle.SetPersistentData(false);
            (_, brute, _, _) = BruteForce(2, toggle);
            Assert.Contains("Input a Grasshopper Button", Messages(brute, GH_RuntimeMessageLevel.Error));

            var (doc, limited, recorder, press) = BruteForce(3);
            var limit = new Grasshopper.Kernel.Parameters.Param_Integer();
            limit.SetPersistentData(5);
            doc.AddObject(limit, false);
            // Three sliders give 3×2×1 = 6 combinations, one more than the limit of 5 on input 2.
            limited.Params.Input[2].AddSource(limit);
            recorder.Seen.Clear();
            press.ButtonDown = true;
            Assert.Contains("will produce 6 solutions", Messages(limited, GH_RuntimeMessageLevel.Error));
            // Once the count is refused, not even the press itself produces a solution.
            Assert.Empty(recorder.Seen);
        }

        [Fact]
        public void LegendWindowBuildsItsTablesTakesOptionsAndHidesOnClose()
        {
            // Close only hides the form (checked at the end), so using disposes it.
            using (var legend = new D_LegendUI())
            {
                legend.Show();
                legend.Setlabels("Stress", "kN/m2");
                var table = (TableLayoutPanel)legend.Controls.Find("tableLayoutPanel2", true).Single();

                legend.DynamicGenerateTable(1, 5, 10, 0, 5);
                var top = (TableLayoutPanel)table.GetControlFromPosition(0, 0);
                // After this call the first row holds a nested table whose labels read 10 and 8,
                // and the fifth row reads 0.
                Assert.Equal(new[] { "10", "8" }, top.Controls.Cast<Control>().Select(c => c.Text));
                Assert.Equal("0", table.GetControlFromPosition(0, 4).Text);
                var text = new Options_text { Color_title = Color.Red, Color_label = Color.Blue };
                legend.SetTtxtOptions(text);
                Assert.Equal(Color.Red, legend.Controls.Find("ui_Title", true).Single().ForeColor);
                // Color_title colours the title and Color_label colours the value labels,
                // including those inside the nested first row.
                Assert.Equal(Color.Blue, table.GetControlFromPosition(0, 4).ForeColor);
                Assert.Equal(Color.Blue, top.GetControlFromPosition(0, 1).ForeColor);

                legend.DynamicGenerateTable_stepped(1, 3, 9, 1, 3, new List<string>());
                Assert.Equal(new[] { "9", "5", "1" }, Enumerable.Range(0, 3).Select(r => table.GetControlFromPosition(0, r).Text));
                // The table is rebuilt, not updated, so the nested table of the previous layout is
                // disposed.
                Assert.True(top.IsDisposed);

                legend.DynamiclyGenerateLabel(1, 2, new List<string> { "A", "B" }, new List<string> { "1", "2" }, new List<Color> { Color.Green, Color.Gold });
                var b = (TableLayoutPanel)table.GetControlFromPosition(0, 1);
                // The second row takes the second colour given, Gold.
                Assert.Equal(Color.Gold, b.GetControlFromPosition(0, 0).ForeColor);
                // With isItem set, Color_label recolours the item rows built by
                // DynamiclyGenerateLabel.
                legend.SetTxtOptions_label(new Options_text { Color_label = Color.Navy, isItem = true });
                Assert.Equal(Color.Navy, b.GetControlFromPosition(0, 0).ForeColor);

                var bar = (PictureBox)legend.Controls.Find("pictureBox1", true).Single();
                var blue = new Bitmap(bar.Width, bar.Height);
                using (var g = Graphics.FromImage(blue)) g.Clear(Color.Blue);
                legend.setimage(blue);
                legend.SetStyleOptions(new Options_style { Color_background = Color.Yellow, Color_stroke = Color.Red });
                // Pixel (1,1) of the background image shows that the background colour was
                // applied.
                Assert.Equal(Color.Yellow.ToArgb(), ((Bitmap)legend.BackgroundImage).GetPixel(1, 1).ToArgb());
                // The stroke is drawn 10 pixels inside the colour bar, over it.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)bar.Image).GetPixel(10, bar.Height / 2).ToArgb());
                // The stroke does not cover the middle of the bar, which still shows the blue
                // image.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)bar.Image).GetPixel(bar.Width / 2, bar.Height / 2).ToArgb());

                legend.Close();
                Assert.False(legend.Visible);
                Assert.False(legend.IsDisposed);
            }
        }
    }
}
