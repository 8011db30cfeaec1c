/*
 * Tests the geometry components: curve classification, removal of duplicate points, the three
 * variants that remove duplicate lines, and reading an object's name from the Rhino document. Most
 * inputs go through Solve's text forms. Where a test needs nulls, native curves or a referenced
 * point, it wires objects straight to an input with Wire and runs the document itself.
 * Tolerance-dependent cases change the active Rhino document's tolerance and set it back to 0.001
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using CORE.Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;
using static Tests.Solver;

namespace Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Wires one curve at path {0} and returns the single item of each of the first three
        /// outputs.
        /// </summary>
        static List<string> CurveType(Curve curve)
        {
            var c = new CurveType();
            var doc = new GH_Document();
            doc.AddObject(c, false);
            Wire(doc, c.Params.Input[0], new[] { (new GH_Path(0), (object)curve) });
            doc.NewSolution(false);
            return Enumerable.Range(0, 3).Select(i => Out(c, i).Single()).ToList();
        }

        [Fact]
        public void CurveTypeNamesEachKindOfCurve()
        {
            var circle = new Circle(new Plane(new Point3d(1, 2, 3), new Vector3d(1, 1, 0)), 2);
            // Across these cases the second output is true for the line, the arc, the circle and
            // the flat closed polyline, and false only for the open polyline that leaves its
            // plane. The third output is true only for the circle and the closed polyline.
            Assert.Equal(new[] { "{0} Line", "{0} True", "{0} False" }, CurveType(new LineCurve(new Point3d(0, 0, 0), new Point3d(3, 4, 5))));
            // The four points do not lie in one plane.
            Assert.Equal(new[] { "{0} Polyline", "{0} False", "{0} False" }, CurveType(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0), new Point3d(1, 1, 0), new Point3d(1, 1, 1) })));
            Assert.Equal(new[] { "{0} Arc", "{0} True", "{0} False" }, CurveType(new ArcCurve(new Arc(circle, new Interval(0, 2)))));
            Assert.Equal(new[] { "{0} Circle", "{0} True", "{0} True" }, CurveType(new ArcCurve(circle)));
            Assert.Equal(new[] { "{0} Polyline", "{0} True", "{0} True" }, CurveType(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(2, 0, 0), new Point3d(2, 1, 0), new Point3d(0, 0, 0) })));
            var mixed = new PolyCurve();
            mixed.Append(new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0)));
            // The quarter arc runs from (1,0,0), where the line ends, to (2,1,0), so the joined
            // curve is neither a line, an arc nor a polyline.
            mixed.Append(new Arc(new Circle(new Plane(new Point3d(1, 1, 0), Vector3d.ZAxis), 1), new Interval(-System.Math.PI / 2, 0)));
            Assert.Equal("{0} Curve", CurveType(mixed)[0]);
        }

        [Fact]
        public void RemoveDuplicatePointsKeepsPointsOutsideTheToleranceAndEachPath()
        {
            // Both variants must give the same results for the same input.
            foreach (var c in new GH_Component[] { new RemoveDupPoints_VeryOld(), new RemoveDupPoints_obsolete() })
            {
                // With t=0.1, the point at 0.05 falls within tolerance of the first and the
                // repeated origin is dropped, while 0.2 survives. In {4} the points are 0.5 apart
                // and both stay, and each path keeps its own branch.
                Solve(c, "P={0;1}0,0,0;0.05,0,0;0.2,0,0;0,0,0|{4}5,5,5;5,5,5.5", "t=0.1");
                Assert.Equal(new[] { "{0;1} 0,0,0;0.2,0,0", "{4} 5,5,5;5,5,5.5" }, Out(c, 0));
            }
            // A null item in a branch is passed over.
            foreach (var c in new GH_Component[] { new RemoveDupPoints_VeryOld(), new RemoveDupPoints_obsolete() })
            {
                var doc = new GH_Document();
                doc.AddObject(c, false);
                // The null sits between two equal points; the output has neither a null nor the
                // second point.
                Wire(doc, c.Params.Input[0], new object[] { new Point3d(1, 0, 0), null, new Point3d(1, 0, 0) }.Select(p => (new GH_Path(0), p)));
                Wire(doc, c.Params.Input[1], new[] { (new GH_Path(0), (object)0.1) });
                doc.NewSolution(false);
                Assert.Equal(new[] { "{0} 1,0,0" }, Out(c, 0));
            }
        }

        [Fact]
        public void RemoveDuplicateLinesDropsReversedAndRepeatedLines()
        {
            var c = new RemoveDupLines_ARCHIVE013113();
            // In each item, > joins a line's start and end. The second line is the first reversed
            // and the third repeats it; branch {1} is deduplicated on its own.
            Solve(c, "L=0,0,0>1,0,0;1,0,0>0,0,0;0,0,0>1,0,0;0,0,0>0,1,0|{1}0,0,0>0,0,1");
            Assert.Equal(new[] { "{0} 0,0,0 -> 1,0,0;0,0,0 -> 0,1,0", "{1} 0,0,0 -> 0,0,1" }, Out(c, 0));

            // A null item, even the first of its branch, is dropped like a duplicate.
            c = new RemoveDupLines_ARCHIVE013113();
            var doc = new GH_Document();
            doc.AddObject(c, false);
            Point3d o = new Point3d(0, 0, 0), x = new Point3d(1, 0, 0), y = new Point3d(0, 1, 0);
            // Both nulls and the reversed line (x to o) are dropped.
            Wire(doc, c.Params.Input[0], new object[] { null, new Line(o, x), null, new Line(x, o), new Line(o, y) }.Select(l => (new GH_Path(0), l)));
            doc.NewSolution(false);
            Assert.Equal(new[] { "{0} 0,0,0 -> 1,0,0;0,0,0 -> 0,1,0" }, Out(c, 0));

            // The oldest one compares lines exactly and in their direction.
            var old = new RemoveDupLines_Old();
            Solve(old, "L=0,0,0>1,0,0;0,0,0>0,1,0;0,0,0>1,0,0");
            // The expected output lists the y line before the x line, so this variant does not
            // keep input order.
            Assert.Equal(new[] { "{0} 0,0,0 -> 0,1,0;0,0,0 -> 1,0,0" }, Out(old, 0));
        }

        [Fact]
        public void RemoveDuplicateLinesWithToleranceNullsDuplicatesAndNonLinearCurves()
        {
            var c = new RemoveDupLines_ARCHIVE071113();
            var doc = new GH_Document();
            doc.AddObject(c, false);
            // The second curve is the first reversed with its start lifted 0.05 in z, so at
            // tolerance 0.1 it counts as a duplicate. The third curve is an arc.
            var curves = new object[]
            {
                new LineCurve(new Point3d(0, 0, 0), new Point3d(1, 0, 0)),
                new LineCurve(new Point3d(1, 0, 0.05), new Point3d(0, 0, 0)),
                new ArcCurve(new Circle(2)),
                new LineCurve(new Point3d(0, 0, 0), new Point3d(0, 1, 0)),
            };
            Wire(doc, c.Params.Input[0], curves.Select(x => (new GH_Path(0), x)));
            var tolerance = Wire(doc, c.Params.Input[1], new[] { (new GH_Path(0), (object)0.1) });
            doc.NewSolution(false);
            // This variant keeps one item per input: duplicates and the arc become null in place,
            // so the output stays aligned with the input.
            Assert.Equal(new[] { "{0} 0,0,0 -> 1,0,0;null;null;0,0,0 -> 0,1,0" }, Out(c, 0));
            Assert.Contains("Only linear curves", Messages(c, GH_RuntimeMessageLevel.Warning));

            // Tolerance 0 or below falls back to the document's; 0.05 apart is then no duplicate.
            RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = 0.01;
            // Wire returned the tolerance parameter, so its 0.1 is replaced in place and the same
            // document is solved again.
            tolerance.SetPersistentData(-1.0);
            doc.NewSolution(false);
            Assert.Equal(new[] { "{0} 0,0,0 -> 1,0,0;1,0,0.05 -> 0,0,0;null;0,0,0 -> 0,1,0" }, Out(c, 0));
            Assert.Contains("negative tolerance is not allowed", Messages(c, GH_RuntimeMessageLevel.Warning));
            RhinoDoc.ActiveDoc.ModelAbsoluteTolerance = 0.001;

            // A non-linear first curve is nulled and the lines after it are still compared.
            c = new RemoveDupLines_ARCHIVE071113();
            doc = new GH_Document();
            doc.AddObject(c, false);
            // The order here is the arc, the line, the near-reverse, then the y line.
            Wire(doc, c.Params.Input[0], new[] { curves[2], curves[0], curves[1], curves[3] }.Select(x => (new GH_Path(0), x)));
            Wire(doc, c.Params.Input[1], new[] { (new GH_Path(0), (object)0.1) });
            doc.NewSolution(false);
            Assert.Equal(new[] { "{0} null;0,0,0 -> 1,0,0;null;0,0,0 -> 0,1,0" }, Out(c, 0));
        }

        [Fact]
        public void GetGeometryNamesReadsTheNameOfTheReferencedObject()
        {
            // The id of the new point becomes the ReferenceID of the Grasshopper point below,
            // which is what makes it a referenced point.
            var id = RhinoDoc.ActiveDoc.Objects.AddPoint(new Point3d(1, 2, 3), new ObjectAttributes { Name = "Column A1" });
            var c = new GetRhinoObjectName_ARCHIVE030513();
            var doc = new GH_Document();
            doc.AddObject(c, false);
            Wire(doc, c.Params.Input[0], new[] { (new GH_Path(0), (object)new GH_Point(new Point3d(1, 2, 3)) { ReferenceID = id }) });
            doc.NewSolution(false);
            Assert.Equal(new[] { "{0} Column A1" }, Out(c, 0));

            c = new GetRhinoObjectName_ARCHIVE030513();
            // A point typed as text has no reference, so it gives no output and a warning.
            Solve(c, "G=1,2,3");
            Assert.Empty(Out(c, 0));
            Assert.Contains("not referenced", Messages(c, GH_RuntimeMessageLevel.Warning));
        }
    }
}
