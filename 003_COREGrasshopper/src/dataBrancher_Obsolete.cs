/*
 * Splits every branch of an input tree into consecutive sub-branches whose sizes come from a list
 * of counts. Each input path gets one extra element: sub-branch j takes the next counts[j] items,
 * and any items left over go to one more sub-branch numbered after the last count. For example,
 * branch {0} holding a..f with counts [2,3] yields {0;0}: a,b; {0;1}: c,d,e; {0;2}: f.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rhino;
using Rhino.Geometry;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace CORE.Grasshopper
{
    public class dataBrancher_Obsolete : GH_Component
    {
        public dataBrancher_Obsolete()
            : base("Data Brancher", "dB", "Build a data tree from a list of data and a list of branching indices", "TT Toolbox", "TT Tools")
        {
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("13C42692-10E8-41E7-971A-9200CDE28B12"); }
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
            GH_Structure<IGH_Goo> inputData = new GH_Structure<IGH_Goo>();
            List<int> inputIndexList = new List<int>();
            GH_Path path = new GH_Path();

            List<string> errors = new List<string>();

            DataTree<Object> outputData = new DataTree<Object>();

            // Both inputs are required; if either fails to load, the method returns with no
            // output.
            if (!DA.GetDataTree(0, out inputData)) return;

            if (!DA.GetDataList(1, inputIndexList)) return;

            for (int i = 0; i < inputData.Branches.Count; i++)
            {
                GH_Path currentPath = new GH_Path(inputData.Paths[i]);
                // The appended 0 is a placeholder whose value is overwritten for each sub-branch
                // below.
                currentPath = currentPath.AppendElement(0);

                int dataCount = 0;
                for (int j = 0; j < inputIndexList.Count; j++)
                {
                    path = new GH_Path(currentPath);
                    path.Indices[path.Length - 1] = j;
                    // A count of zero or less adds nothing, so no branch with that number is
                    // created and the numbering skips it.
                    for (int k = 0; k < inputIndexList[j]; k++)
                    {
                        try
                        {
                            // When the counts ask for more items than the branch holds, reading
                            // past its end throws. The catch adds a remark and carries on, so the
                            // missing slots stay empty and dataCount stops advancing.
                            outputData.Add(inputData.Branches[i][dataCount], path);
                            dataCount++;
                        }
                        catch (Exception ex)
                        {
                            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "There are fewer items in the List of Data than the number of spaces provided in the data tree.");
                        }
                    }
                }

                // Leftover items are gathered under index inputIndexList.Count, one past the last
                // count.
                if (dataCount < inputData.Branches[i].Count)
                {
                    path = new GH_Path(currentPath);
                    path.Indices[path.Length - 1] = inputIndexList.Count;
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "The List of Data has more items than the number of spaces provided in the data tree. A new branch was added for the remaining items.");

                    for (int j = dataCount; j < inputData.Branches[i].Count; j++)
                    {
                        outputData.Add(inputData.Branches[i][j], path);
                    }
                }

            }

            // The same count list has been applied to every input branch, so each output sub-tree
            // follows one layout.
            DA.SetDataTree(0, outputData);

        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Utilities_Data_Brancher_Old; }
        }
    }


}
