/*
 * Culls near-coincident points inside each branch of a point tree: null items are skipped, every
 * branch goes through RhinoCommon's Point3d.CullDuplicates with the single tolerance value, and
 * the result lands under the branch's original path. Points in different branches are never
 * compared with one another. The component is hidden from the toolbar, and its fixed id lets
 * existing definitions still load it.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;


namespace CORE.Grasshopper
{
    public class RemoveDupPoints_obsolete : GH_Component
    {
        public RemoveDupPoints_obsolete()
            : base("Remove Duplicate Points", "CullDupPts", "Removes duplicate points in a list.", "TT Toolbox", "TT Tools")
        {
        }

        public override Guid ComponentGuid
        {
            // Grasshopper matches saved instances to this class by this id, so it must not be
            // edited.
            get { return new Guid("9A084644-B8CC-4EA7-AC01-60FD5296A3F7"); }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Input Points", "P", "Point List to remove duplicate points from.", GH_ParamAccess.tree);
            // The 0.0 default gives the tolerance input a value even when nothing is connected.
            pManager.AddNumberParameter("Tolerance", "t", "Points that fall within this distance will be discarded.", GH_ParamAccess.item, 0.0);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_PointParam("Culled Points", "P'", "Point list without duplicates");
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Structure<GH_Point> pointTree = new GH_Structure<GH_Point>();
            double tolerance = 0.0;

            List<string> message = new List<string>();
            global::Grasshopper.DataTree<Point3d> pointTreeFinal = new global::Grasshopper.DataTree<Point3d>();

            // If either input yields no data, the method returns and the output stays unset.
            if (!DA.GetDataTree(0, out pointTree)) { return; }
            if (!DA.GetData(1, ref tolerance)) { return; }

            for (int i = 0; i < pointTree.Branches.Count; i++)  // for each branch
            {
                // first we need to get the path for each branch in the output data tree
                global::Grasshopper.Kernel.Data.GH_Path basePath = new global::Grasshopper.Kernel.Data.GH_Path(pointTree.Paths[i]);
                // List to hold the original point list
                List<Point3d> pointlist = new List<Point3d>();

                // add the points to the list
                foreach (GH_Point p in pointTree.Branches[i])
                {
                    // The goo is unwrapped into a plain Point3d list for RhinoCommon; a null item is
                    // passed over.
                    if (p != null) pointlist.Add(p.Value);
                }

                // Points lying within the tolerance of one another are reduced to one, so the
                // branch may come back shorter than it went in.
                Point3d[] array = Point3d.CullDuplicates(pointlist, tolerance);

                // Adding the array under basePath rebuilds the input's branch structure in the
                // output tree.
                pointTreeFinal.AddRange(array, basePath);
            }

            // The whole tree is written once, after every branch has been processed.
            DA.SetDataTree(0, pointTreeFinal);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Utilities_Cull_Duplicate_Points_Old;
            }
        }
    }
}
