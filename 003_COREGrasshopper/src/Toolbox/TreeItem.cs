/*
 * Grasshopper component that returns one item from a data tree, chosen by the branch's position in
 * the tree's branch list and the item's position in that branch. It reads the tree and two integer
 * indices, which both default to 0. It then checks them and either outputs the item or adds a
 * runtime message. The branch index counts branches in order and is not a path.
 */
namespace CORE.Grasshopper.Toolbox
{
    public class TreeItem : COREcomponent<TreeItem>
    {
        public TreeItem()
          : base("Tree Item Index", "Tii", "TT Toolbox: Retrieves an item from a Tree by specifying an index for the branch and item", "TT Toolbox", "TT Tools")
        {
        }
        protected override void RegisterInputParams(global::Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Data Tree", "T", "Data Tree", global::Grasshopper.Kernel.GH_ParamAccess.tree);
            pManager.AddIntegerParameter("Branch Index", "i", "Branch Index", global::Grasshopper.Kernel.GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Item Index", "j", "item Index", global::Grasshopper.Kernel.GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(global::Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Item", "i", "specific item in specific branch", global::Grasshopper.Kernel.GH_ParamAccess.item);
        }
        protected override void SolveInstance(global::Grasshopper.Kernel.IGH_DataAccess DA)
        {
            global::Grasshopper.Kernel.Data.GH_Structure<global::Grasshopper.Kernel.Types.IGH_Goo> tree = new global::Grasshopper.Kernel.Data.GH_Structure<global::Grasshopper.Kernel.Types.IGH_Goo>();
            int branchIndex = 0;
            int itemIndex = 0;
            // If any of the three inputs can't be read, the solve ends with no output and no
            // message of its own.
            if (!DA.GetDataTree<global::Grasshopper.Kernel.Types.IGH_Goo>(0, out tree))
                return;
            if (!DA.GetData<int>(1, ref branchIndex))
                return;
            if (!DA.GetData<int>(2, ref itemIndex))
                return;
            // Negative indices are an error. With the defaults, the first item of the first branch
            // is returned.
            if (branchIndex < 0 || itemIndex < 0)
                this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "index for i and j must be non-negative");
            else
            {
                // The branch bound is checked first, so get_DataList is only called for a branch
                // that exists. For example, with 3 branches, i = 3 warns; with i = 2 and 5 items
                // there, j = 5 warns and j = 4 outputs the last item. On either warning the output
                // stays empty.
                if (!(branchIndex < tree.Branches.Count))
                    this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "index for i must be smaller than total number of branches in tree");
                else if (!(itemIndex < tree.get_DataList(branchIndex).Count))
                    this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "index for j must be smaller than total number of items in specific branch in tree");
                else
                    DA.SetData(0, tree.get_DataList(branchIndex)[itemIndex]);
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Utilities_NewTT_ItemIndex;
            }
        }
        /// <summary>
        /// Grasshopper finds the component in saved definitions by this GUID, so it has to stay the
        /// same.
        /// </summary>
        public override System.Guid ComponentGuid
        {
            get
            {
                return new System.Guid("{31866c2f-201b-4e3c-8cb1-0668af871f2e}");
            }
        }
    }
}
