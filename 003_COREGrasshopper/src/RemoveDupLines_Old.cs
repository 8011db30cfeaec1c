using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;


namespace CORE.Grasshopper
{
    /// <summary>
    /// Hidden component that removes exact duplicate lines within each branch of a tree, with no
    /// tolerance.
    /// </summary>
    public class RemoveDupLines_Old : GH_Component
    {
        public RemoveDupLines_Old()
            : base("Remove Duplicate Lines", "CullDupLines", "Removes duplicate lines in a list", "TT Toolbox", "TT Tools")
        {
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("8ed35ce5-0c70-4b8e-a8ee-30790598c64a"); }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddLineParameter("Input Lines", "L", "Lines to cull duplicates from.", GH_ParamAccess.tree);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_LineParam("Output Lines", "L'", "List of lines with no duplicates.");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<GH_Line> lineTree = new GH_Structure<GH_Line>();
            global::Grasshopper.DataTree<Line> lineTreeFinal = new global::Grasshopper.DataTree<Line>();

            if (!DA.GetDataTree(0, out lineTree)) { return; }

            for (int i = 0; i < lineTree.Branches.Count; i++) //for each branch
            {
                // First we need to get the path for each branch in the output data tree
                global::Grasshopper.Kernel.Data.GH_Path basePath = new global::Grasshopper.Kernel.Data.GH_Path(lineTree.Paths[i]);

                // lists to hold the original line list
                List<Line> lineList = new List<Line>();
                // The comparison runs on an unmodified copy, while removals are made on lineList,
                // so the loop's own collection is never changed during iteration.
                List<Line> lineListCheck = new List<Line>();

                // add the lines to the lists
                foreach (GH_Line l in lineTree.Branches[i])
                {
                    lineList.Add(l.Value);
                    lineListCheck.Add(l.Value);
                }

                for (int j = 0; j < lineListCheck.Count; j++) // for each line in the list we want to check against all other lines in the list
                {
                    Line line_1 = lineListCheck[j];

                    int k = 0;
                    foreach (Line line_2 in lineListCheck)
                    {
                        // if line_1 & line_2 are equal, and the 2nd appears in the list AFTER the 1st line AND the index of line_2 isn't itself, remove line_2
                        if (line_1.Equals(line_2) && lineListCheck.IndexOf(line_2) >= k && !(lineListCheck.IndexOf(line_2) == j))
                        {
                            // Remove deletes the first equal value still in lineList, so one copy
                            // of each value is kept while repeated copies are dropped.
                            lineList.Remove(line_2);
                        }
                        k += 1;
                    }
                }

                // outside the 1st for loop, add each branch to the newly created data tree
                lineTreeFinal.AddRange(lineList, basePath);
            }
            DA.SetDataTree(0, lineTreeFinal);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Utilities_Cull_Dupicate_Lines_Old;
            }
        }
    }
}
