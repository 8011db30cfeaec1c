/*
 * Returns a single item from a data tree, chosen by branch position i and by item position j
 * within that branch.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;


namespace CORE.Grasshopper
{
    public class TreeItem_Old : GH_Component
    {
        public TreeItem_Old()

            : base("Tree Item", "Ti", "retrieve an item from a Tree", "TT Toolbox", "TT Tools")
        {
        }

        // Exposure override
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Data Tree", "T", "Data Tree", GH_ParamAccess.tree);
            // Both indices default to 0, so with neither one wired the component returns the first
            // item of the first branch.
            pManager.AddIntegerParameter("Branch Index", "i", "Branch Index", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Item Index", "j", "item Index", GH_ParamAccess.item, 0);
        }


        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Item", "i", "specific item in specific branch", GH_ParamAccess.item);

        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<IGH_Goo> myTree = new GH_Structure<IGH_Goo>();
            int branchIndex = 0;
            int itemIndex = 0;

            // Stops without output when no tree arrives.
            if (!DA.GetDataTree(0, out myTree))
            {
                return;
            }

            if (!DA.GetData(1, ref branchIndex))
            {
                return;
            }

            if (!DA.GetData(2, ref itemIndex))
            {
                return;
            }


            // A negative index is reported as an error, while an index past the end is reported
            // only as a warning; in both cases no item is output.
            if (branchIndex < 0 || itemIndex < 0)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "index for i and j must be non-negative");
            }
            else
            {
                // For example, with 2 branches where branch 1 holds 3 items, i=1 and j=2 return
                // that branch's last item, i=2 gives the branch warning, and j=3 gives the item
                // warning.
                if (branchIndex >= myTree.Branches.Count)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "index for i must be smaller than total number of branches in tree");
                }
                else if (itemIndex >= myTree.Branches[branchIndex].Count)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "index for j must be smaller than total number of items in specific branch in tree");
                }
                else
                {
                    // get_DataList(branchIndex) gives the same branch as Branches[branchIndex], so the
                    // bounds checked above apply to it.
                    IGH_Goo output = myTree.get_DataList(branchIndex)[itemIndex];
                    // The output has item access, so exactly one value is set.
                    DA.SetData(0, output);
                }
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Utilities_NewTT_BranchIndex_OLD; }
        }
        public override Guid ComponentGuid
        {
            // This fixed Guid identifies the component in saved definitions.
            get { return new Guid("{5d571282-a128-4862-9e5a-07f72470a6dd}"); }
        }
    }

}
