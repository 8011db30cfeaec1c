/*
 * Returns the items of one branch of a data tree. The branch is chosen by its position in the
 * tree's branch list rather than by its path.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace CORE.Grasshopper
{
    public class TreeBranch_Old : GH_Component
    {
        public TreeBranch_Old()

            : base("Tree Branch", "TB", "retrieves all items in specified data tree branch", "TT Toolbox", "TT Tools")
        {
        }


        // Exposure override
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Tree access delivers the whole structure in a single solve.
            pManager.AddGenericParameter("Data Tree", "T", "Data Tree", GH_ParamAccess.tree);
            // The default of 0 selects the first branch.
            pManager.AddIntegerParameter("Branch Index", "i", "Branch Index", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Branch", "B", "items in specific branch", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<IGH_Goo> myTree = new GH_Structure<IGH_Goo>();
            int index = 0;

            // Stops without output when no tree arrives.
            if (!DA.GetDataTree(0, out myTree))
            {
                return;
            }

            if (!DA.GetData(1, ref index))
            {
                return;
            }

            // The valid range is 0 to Count - 1. For example, with 3 branches, indices 0, 1 and 2
            // work, while 3 gives an error and no output.
            if (index < 0 || index >= myTree.Branches.Count)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "index must be non-negative and smaller than total number of branches in tree");
            }
            else
            {
                // The branch items are copied into a new list one by one and then set as the
                // output list.
                List<IGH_Goo> branchItems = new List<IGH_Goo>();
                for (int i = 0; i < myTree.Branches[index].Count; i++)
                {
                    branchItems.Add(myTree.Branches[index][i]);
                }
                DA.SetDataList(0, branchItems);
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Utilities_Tree_Branch_Old; }
        }

        public override Guid ComponentGuid
        {
            // This fixed Guid identifies the component in saved definitions.
            get { return new Guid("{f319c91f-af41-4b4c-a2cb-f2f399687e18}"); }
        }
    }
}
