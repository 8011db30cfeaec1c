/*
 * Removes near-coincident points branch by branch from a point data tree. Each branch's points are
 * unwrapped, null items are dropped, and the rest go to RhinoCommon's Point3d.CullDuplicates with
 * the given tolerance; the kept points are written under the same path in the output tree.
 * Branches are handled independently, so equal points sitting in different branches are all kept.
 * The component is hidden, and its fixed id lets existing definitions load it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;

namespace CORE.Grasshopper
{
    public class RemoveDupPoints_VeryOld : GH_Component
    {
        public RemoveDupPoints_VeryOld()
            : base("Remove Duplicate Points", "CullDupPts", "Removes duplicate points in a list.", "TT Toolbox", "TT Tools")
        {
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        public override Guid ComponentGuid
        {
            // Saved definitions refer to this component by this id, so it must stay as it is.
            get { return new Guid("86afd9e8-3564-4042-b7cd-d0e7017ea74b"); }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Input Points", "P", "Point List to remove duplicate points from.", GH_ParamAccess.tree);
            // With the 0.0 default, an unconnected tolerance input still supplies a value and the
            // solve goes ahead.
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

            // A missing tree or tolerance ends the solve before any output is set.
            if (!DA.GetDataTree(0, out pointTree)) { return; }
            if (!DA.GetData(1, ref tolerance)) { return; }


            // Each branch is culled on its own, so duplicates are only looked for inside one
            // branch.
            for (int i = 0; i < pointTree.Branches.Count; i++)  // for each branch
            {
                // first we need to get the path for each branch in the output data tree
                global::Grasshopper.Kernel.Data.GH_Path basePath = new global::Grasshopper.Kernel.Data.GH_Path(pointTree.Paths[i]);
                // List to hold the original point list
                List<Point3d> pointlist = new List<Point3d>();

                // add the points to the list
                foreach (GH_Point p in pointTree.Branches[i])
                {
                    // Each GH_Point is unwrapped so RhinoCommon receives plain Point3d values; a null item
                    // is passed over.
                    if (p != null) pointlist.Add(p.Value);
                }

                // Points closer together than the tolerance are reduced to one, so an output
                // branch can be shorter than its input and item indices no longer line up with the
                // input.
                Point3d[] array = Point3d.CullDuplicates(pointlist, tolerance);

                // Reusing the input branch's path keeps the output tree shaped like the input,
                // minus the culled points.
                pointTreeFinal.AddRange(array, basePath);
            }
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
