/*
 * A retired component that still registers its genome, fitness and reset inputs, its two tree
 * outputs, its icon and its fixed Guid, but every solve only posts an error asking for
 * replacement. The fields for recording values into data trees are kept, and RemovedFromDocument
 * clears the recorded list, the main tree and the branch counter.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;


namespace CORE.Grasshopper
{
    public class GalapagosListener_ARCHIVE022014 : GH_Component
    {
        private List<double> myData = new List<double>();
        private DataTree<double> myTree = new DataTree<double>();
        private DataTree<double> myFitnessTree = new DataTree<double>();
        /// <summary>
        /// Holds the number of branches recorded so far.
        /// </summary>
        private int branchCount = 0;

        public GalapagosListener_ARCHIVE022014() : base("Galapagos Listener", "GalapList", "Creates a data tree of all Galapagos iterations", "TT Toolbox", "TT Tools")
        {
        }

        // Exposure override
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        // Clear the data tree when we delete the component from the canvas.
        // This way, starting again will not carry over previous data
        public override void RemovedFromDocument(GH_Document document)
        {
            // This clearing runs when the component is removed, so if the same instance is
            // restored it starts with no data.
            myData.Clear();
            myTree.Clear();
            branchCount = 0;
            base.RemovedFromDocument(document);
        }



        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Genomes", "G", "Genome(s) to record", GH_ParamAccess.list);
            // Fitness is optional, so only the genome list is required.
            pManager.AddNumberParameter("Fitness", "[F]", "Fitness to record", GH_ParamAccess.item);
            pManager[1].Optional = true;
            // Reset defaults to true.
            pManager.AddBooleanParameter("Reset", "R", "Reset? Set to 'false' to record iterations", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddNumberParameter("Fitness", "F", "Fitness(s)", GH_ParamAccess.tree);
            // Per its description, the first item in each branch is the fitness value.
            pManager.AddNumberParameter("Iterations", "I", "Iterations, first item per branch is fitness value", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The error is posted on every solve whatever the inputs are, and no outputs are set.
            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "This component is no longer supported.  Please replace it with the current version.");
        }
 
        public override Guid ComponentGuid
        {
            // The Guid must stay fixed so saved definitions can still find this component.
            get { return new Guid("346b62a5-350a-4185-9401-06f146ab604b"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.Utilities_GalapagosListener_Small_OLD_01; }
        }
    }
}
