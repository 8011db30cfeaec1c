/*
 * Removes repeated lines from each branch of a line tree, keeping the first occurrence of each and
 * the original order. Each branch is copied into an array, and later entries that match an earlier
 * surviving entry are set to null. The non-null entries are then written to the same path in the
 * output tree. Two lines match when their endpoints coincide exactly, in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper;
using Grasshopper.GUI.Canvas;

namespace CORE.Grasshopper
{
    public class RemoveDupLines_ARCHIVE013113 : GH_Component
    {
        public RemoveDupLines_ARCHIVE013113()
            : base("Remove Duplicate Lines", "CullDupLines",
                    "Removes duplicate lines in a list", "TT Toolbox", "TT Tools")
        {
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("2365BD99-9B6F-4128-AD0E-50A9170CE9AA"); }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Tree access lets each branch be processed on its own, so a line repeated across two
            // branches is kept in both.
            pManager.AddLineParameter("Input Lines", "L", "Lines to cull duplicates from.", GH_ParamAccess.tree); //0
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_LineParam("Output Lines", "L'", "List of lines with no duplicates.");
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Declare placeholder variables.
            GH_Structure<GH_Line> inputLines = new GH_Structure<GH_Line>();
            DataTree<GH_Line> outputLines = new DataTree<GH_Line>();

            // Attempt to fetch data inputs.
            if (!DA.GetDataTree(0, out inputLines)) { return; }

            for (int p = 0; p < inputLines.Branches.Count; p++)
            {
                GH_Path currentPath = new GH_Path(inputLines.Paths[p]);
                GH_Line[] multiList = new GH_Line[inputLines.Branches[p].Count];
                // An empty branch is skipped, so its path does not appear in the output.
                if (multiList.Length == 0) { continue; }
                // A null item gets a null slot, so it is dropped like a duplicate.
                for (int s = 0; s < multiList.Length; s++)
                {
                    multiList[s] = inputLines.Branches[p][s] == null ? null : new GH_Line(inputLines.Branches[p][s]);
                }

                if (multiList[0] != null) multiList[0] = new GH_Line(inputLines.Branches[p][0]);
                // Pairwise scan whose cost grows with the square of the branch length. For lines
                // A, B, A' with A' the reverse of A, i=0 nulls slot 2 and i=1 finds nothing,
                // giving A, B.
                for (int i = 0; i < inputLines.Branches[p].Count; i++)
                {
                    // A slot already nulled as a duplicate is not used as a reference; the earlier
                    // equal line has already cleared the same later matches.
                    if (multiList[i] != null)
                    {
                        for (int j = i + 1; j < inputLines.Branches[p].Count; j++)
                        {
                            // A tolerance of 0.0 counts only exact coordinate equality, so lines
                            // that differ by rounding error both survive.
                            if (inputLines.Branches[p][j] == null ||
                                linesEqual(inputLines.Branches[p][i].Value, inputLines.Branches[p][j].Value,
                                            0.0))
                            {
                                multiList[j] = null;
                            }
                            else if (multiList[j] != null)
                            {
                                multiList[j] = new GH_Line(inputLines.Branches[p][j]);
                            }
                        }
                    }

                }

                foreach (GH_Line line in multiList)
                {
                    if (line != null)
                    {
                        // Survivors go under the branch's original path, in array order.
                        outputLines.Add(line, currentPath);
                    }
                }
            }

            DA.SetDataTree(0, outputLines);
        }

        /// <summary>
        /// Checks matching orientation first, then reversed. With tolerance 0, a line from (0,0,0)
        /// to (1,0,0) equals one from (1,0,0) to (0,0,0), but not one ending at (1,0,1e-12).
        /// </summary>
        private bool linesEqual(Line lineA, Line lineB, double tolerance)
        {
            if (lineA.From.DistanceTo(lineB.From) <= tolerance &&
                        lineA.To.DistanceTo(lineB.To) <= tolerance)
            {
                return true;
            }
            else if (lineA.From.DistanceTo(lineB.To) <= tolerance &&
                        lineA.To.DistanceTo(lineB.From) <= tolerance)
            {
                return true;
            }
            return false;
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Utilities_Cull_Dupicate_Lines_Old; }
        }
    }
}
