/*
 * Culls duplicate straight lines from a list while keeping the list's length and order: each
 * duplicate, null or non-linear curve becomes a null in its own slot. Leading nulls are copied
 * through, the other curves are screened for linearity, and a sweep compares each surviving line
 * with every later one through linesEqual, keeping the first of each matching group. A zero or
 * negative tolerance falls back to the active Rhino document's absolute tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;

namespace CORE.Grasshopper
{
    public class RemoveDupLines_ARCHIVE071113 : global::Grasshopper.Kernel.GH_Component
    {
        public RemoveDupLines_ARCHIVE071113()
            : base("Remove Duplicate Lines", "CullDupLines", "Removes duplicate lines in a list", "TT Toolbox", "TT Tools")
        {
        }

        public override global::Grasshopper.Kernel.GH_Exposure Exposure
        {
            get { return global::Grasshopper.Kernel.GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(global::Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Input Lines", "L", "Lines to cull duplicates from.", global::Grasshopper.Kernel.GH_ParamAccess.list);
            // An unconnected tolerance input yields this default of 0, which the solve then
            // replaces with the document's absolute tolerance.
            pManager.AddNumberParameter("Tolerance", "t", "Tolerance for duplicate search", global::Grasshopper.Kernel.GH_ParamAccess.item, 0);
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(global::Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddLineParameter("Output Lines", "L'", "List of lines with no duplicates.", global::Grasshopper.Kernel.GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(global::Grasshopper.Kernel.IGH_DataAccess DA)
        {
            // Get inputs
            List<Rhino.Geometry.Curve> lineTree = new List<Rhino.Geometry.Curve>();
            double tolerance = 0.001;

            DA.GetDataList(0, lineTree);
            DA.GetData(1, ref tolerance);

            // A negative value is replaced before the zero test, so the zero test fires afterwards
            // only if the document tolerance is itself zero.
            if (tolerance < 0)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Warning: negative tolerance is not allowed. the absolute tolerance of the current rhino document will be used.");
                tolerance = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            }

            // When input tolerance is 0.0 the absolute tolerance of the current Rhino document will be used.
            if (tolerance == 0.0)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "When tolerance is set to 0.0, the absolute tolerance of the current rhino document will be used.");
                tolerance = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
            }

            // Handle the degenerate case where all input lines are null
            IEnumerable<Rhino.Geometry.Curve> nullCurves = from n in lineTree where n == null select n;
            // Comparing the null count with the list length also covers an empty list, since 0
            // equals 0, so empty or all-null input is passed straight back.
            if (nullCurves.Count() == lineTree.Count)
            {
                DA.SetDataList(0, lineTree);
            }
            else
            {
                // Check that all input curves are lines.  If they are not, set them to be null.
                List<Rhino.Geometry.Curve> linearLines = new List<Rhino.Geometry.Curve>();

                // Calling IsLinear on a null entry throws NullReferenceException, which the catch
                // turns into a null slot; either way linearLines keeps one slot per entry of
                // lineTree, in the same order.
                foreach (Rhino.Geometry.Curve c in lineTree)
                {
                    try
                    {
                        if (!c.IsLinear())
                        {
                            // The warning is added once for each non-linear curve found.
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Only linear curves are able to be checked for duplicates, any non-linear curves will be replaced with nulls.");
                            linearLines.Add(null);
                        }
                        else
                        {
                            linearLines.Add(c);
                        }
                    }
                    catch (NullReferenceException)
                    {
                        linearLines.Add(null);
                    }
                }

                List<Rhino.Geometry.Curve> activeLineTree = new List<Rhino.Geometry.Curve>();
                List<Rhino.Geometry.Curve> noDupsStarterList = new List<Rhino.Geometry.Curve>();

                // Nulls before the first non-null entry go to noDupsStarterList; from the first
                // non-null entry on, each slot is taken from linearLines, null or not, so the
                // starter list plus the active list still hold one slot per input.
                for (int i = 0; i < lineTree.Count; i++)
                {
                    if (lineTree[i] == null && activeLineTree.Count == 0)
                    {
                        noDupsStarterList.Add(null);
                    }
                    else
                    {
                        activeLineTree.Add(linearLines[i]);
                    }
                }

                // The output starts as the active curves; duplicates are nulled below
                Rhino.Geometry.Curve[] noDups = new Rhino.Geometry.Curve[activeLineTree.Count];
                for (int i = 0; i < noDups.Length; i++)
                {
                    noDups[i] = activeLineTree[i];
                }

                noDups[0] = activeLineTree[0];
                // Each surviving curve i nulls every later slot j that matches it; slots already
                // nulled are never used as the reference. Example: A, B (A reversed), C gives i=0
                // nulling B and keeping C, then i=1 is skipped, so the output is A, null, C.
                for (int i = 0; i < activeLineTree.Count; i++)
                {
                    if (noDups[i] != null)
                    {
                        for (int j = i + 1; j < activeLineTree.Count; j++)
                        {
                            if (activeLineTree[j] == null)
                            {
                                noDups[j] = null;
                            }
                            else if (noDups[j] != null)
                            {
                                // Only the start and end points of each curve are compared,
                                // through new Line values built from them.
                                if (linesEqual(new Line(activeLineTree[i].PointAtStart, activeLineTree[i].PointAtEnd), new Line(activeLineTree[j].PointAtStart, activeLineTree[j].PointAtEnd), tolerance) == true)
                                {
                                    noDups[j] = null;
                                }
                                else
                                {
                                    // A mismatch keeps the real curve; a later reference line can
                                    // still null it out.
                                    noDups[j] = activeLineTree[j];
                                }
                            }
                        }
                    }
                }

                List<Rhino.Geometry.Curve> finalResult = new List<Rhino.Geometry.Curve>();
                finalResult.AddRange(noDupsStarterList);
                // Starter nulls go first and the culled slots after them, which puts every entry
                // back at its input position.
                finalResult.AddRange(noDups);

                DA.SetDataList(0, finalResult);
            }
        }

        /// <summary>
        /// Two lines match when both endpoints coincide within tolerance, in the same or the
        /// reversed direction, so a flipped copy counts as a duplicate. Example with tolerance
        /// 0.01: (0,0,0)-(1,0,0) against (1,0,0)-(0.005,0,0) fails the same-direction test with a
        /// distance of 1 but passes the reversed test with distances 0.005 and 0.
        /// </summary>
        private bool linesEqual(Line lineA, Line lineB, double tolerance)
        {
            if ((lineA.From.DistanceTo(lineB.From) <= tolerance) && (lineA.To.DistanceTo(lineB.To) <= tolerance))
            {
                return true;
            }
            else if ((lineA.From.DistanceTo(lineB.To) <= tolerance) && (lineA.To.DistanceTo(lineB.From) <= tolerance))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Utilities_Cull_Dupicate_Lines_Old;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this id, so it must stay fixed.
            get { return new Guid("D8DDFA54-B5B8-425C-942E-FA3A3C3218A3"); }
        }
    }
}
