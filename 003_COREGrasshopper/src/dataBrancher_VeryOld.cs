/*
 * Splits each branch of an input data tree into sub-branches whose sizes come from the integer
 * list, adding one level to the branch path and numbering the new branches from 0. Items are taken
 * in order through a running counter; slots left over after the data runs out raise a warning, and
 * items left over after every count is used go into one extra branch numbered after the last
 * count. The same count list is applied to each input branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;
using System.Drawing;

namespace CORE.Grasshopper
{
    public class dataBrancher_VeryOld : GH_Component
    {
        public dataBrancher_VeryOld()
            : base("Data Brancher", "dB", "Build a data tree from a list of data and a list of branching indices", "TT Toolbox", "TT Tools")
        {
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("76009971-d50c-43a2-b056-0a09a6bd3b6d"); }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("List of Data", "L", "Flattened list (or data tree) of data to build data tree from.", GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Branching indices", "i", "Number of items in each branch of the new data tree", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_GenericParam("Data Tree", "L'", "The constructed data tree.");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<IGH_Goo> dataTree = new GH_Structure<IGH_Goo>();
            List<int> itemCount = new List<int>();
            GH_Path newPath = new GH_Path();
            List<string> data = new List<string>();
            DataTree<object> dataTreeFinal = new DataTree<object>();

            if (!DA.GetDataTree(0, out dataTree)) { return; }
            // Both inputs are required; missing data on either ends the solve with no output.
            if (!DA.GetDataList(1, itemCount)) { return; }

            for (int i = 0; i < dataTree.Branches.Count; i++)
            {
                GH_Path basePath = new GH_Path(dataTree.Paths[i]);
                // Appending element 0 adds one level to each input path, and its last index is
                // overwritten for each count below. Example: input path {2} becomes {2;0}, so
                // counts [2,3] fill {2;0} and {2;1}.
                basePath = new GH_Path(basePath.AppendElement(0));
                int continueCount = 0;
                for (int j = 0; j < itemCount.Count; j++)
                {
                    newPath = new GH_Path(basePath);
                    newPath[newPath.Length - 1] = j;

                    // A count of zero or less adds nothing, so no branch is created at that index.
                    for (int k = 0; k < itemCount[j]; k++)
                    {
                        try
                        {
                            // Reading past the end of the branch throws; the catch only warns, and
                            // since continueCount does not advance, each missing slot repeats the
                            // warning. Example: five items with counts [3,3] put items 0 to 2 in
                            // index 0 and items 3 and 4 in index 1, then one slot fails.
                            dataTreeFinal.Add(dataTree.Branches[i][continueCount], newPath);
                            continueCount++;
                        }
                        catch (Exception)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "There are fewer items in the List of Data than the number of spaces provided in the data tree.");
                        }
                    }
                }

                // Leftover items go under index itemCount.Count. Example: five items with counts
                // [2,2] put items 0 and 1 in index 0, items 2 and 3 in index 1, and item 4 in
                // index 2, with a warning.
                if (continueCount < dataTree.Branches[i].Count)
                {
                    newPath = new GH_Path(basePath);
                    newPath[newPath.Length - 1] = itemCount.Count;
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "The List of Data has more items than the number of spaces provided in the data tree. A new branch was added for the remaining items.");
                    for (int k = continueCount; k < dataTree.Branches[i].Count; k++)
                    {
                        dataTreeFinal.Add(dataTree.Branches[i][k], newPath);
                    }
                }
            }
            DA.SetDataTree(0, dataTreeFinal);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Utilities_Data_Brancher_Old;
            }
        }
    }
}
