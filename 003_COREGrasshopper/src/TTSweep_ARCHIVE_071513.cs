using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

using Rhino;
using Rhino.Geometry;

using CORE.Grasshopper.Toolbox;

namespace CORE.Grasshopper
{
    /// <summary>
    /// Archived sweep component, hidden from the toolbar; the GUID stays fixed so existing
    /// definitions still load it.
    /// </summary>
    public class TTSweep_ARCHIVE_071513 : GH_Component
    {
        /// <summary>
        /// provide index of ShapeType for reloading.
        /// </summary>
        public int ShapeTypeIndex;

        /// <summary>
        /// Catalogue index of the section picked in the menu; copied back from the menu after each
        /// solve.
        /// </summary>
        public int SectionNameIndex;

        public int JustificationIndex;


        public CustomMenu MenuCB;


        /// <summary>
        /// Initializes a new instance of the TTSweep_ARCHIVE class.
        /// </summary>
        public TTSweep_ARCHIVE_071513()
          : base("PRIDALIN Sweep", "TTSweep",
              "Draw 3D members given centerlines",
              "PRIDALIN Toolbox", "PRIDALIN Tools")
        {
            // The steel catalogue must be populated before the menu is built, since the menu lists
            // its shapes.
            if(!SteelCatalog.SteelCatalogInitialized)
            {
                // The instance is discarded; constructing it fills the shared catalogue.
                new Init_SteelCatalog();
            }

            // Default menu section when nothing is restored; an index into the catalogue list, not
            // a name.
            SectionNameIndex = 191;
            ShapeTypeIndex = 0;
            JustificationIndex = (int)ShapeSweeper.eJustification.Centroid;

            // The menu takes these indices so it opens showing the stored selection.
            MenuCB = new CustomMenu(ShapeTypeIndex, SectionNameIndex, JustificationIndex, 0);
        }

        /// <summary>
        /// This region overrides the typical component layout
        /// </summary>
        #region layout
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            // Keeps the standard component menu items ahead of the custom controls.
            base.AppendAdditionalMenuItems(menu);

            //Append an extra separator.
            Menu_AppendSeparator(menu);

            //We recreate the CustomMenu here, keeping the choices made in the one before
            MenuCB = new CustomMenu(MenuCB.ShapeTypeIndex, MenuCB.SNameIndex, MenuCB.JustificationIndex, 0);


            //Append the menus to our sweeper component.
            Menu_AppendCustomItem(menu, MenuCB.Controls["shapeTypeCB"]);
            Menu_AppendCustomItem(menu, MenuCB.Controls["shapeCB"]);
            // Only the justification control carries the commit handler, so only its edits
            // re-solve directly.
            Menu_AppendCustomItem(menu, MenuCB.Controls["justificationCB"], Menu_Commit, true, 10, false);
        }

        /// <summary>
        /// Since we have overridden the layout in our component, we must modify this method
        /// to expire data if our values have changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Menu_Commit(GH_MenuCustomControl sender, KeyEventArgs e)
        {
            // Preview and solution both expire so the new shape or justification is redrawn.
            this.ExpirePreview(true);
            this.ExpireSolution(true);
        }
        #endregion layout

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Beam Rail", "C", "Beam Centerline", GH_ParamAccess.item);
            pManager[0].Optional = true;

            // Empty default means "use the menu's section name"; SolveInstance tests for exactly
            // "".
            pManager.AddTextParameter("Section Name", "S", "Name of steel shape section", GH_ParamAccess.item, "");
            pManager[1].Optional = true;

            pManager.AddIntegerParameter("Justification", "J", "Beam justification to centerline" +
                                                                "\n0 = Top Left" +
                                                                "\n1 = Top Center" +
                                                                "\n2 = Top Right" +
                                                                "\n3 = Center Left" +
                                                                "\n4 = Centroid" +
                                                                "\n5 = Center Right" +
                                                                "\n6 = Bottom Left" +
                                                                "\n7 = Bottom Center" +
                                                                "\n8 = Bottom Right"
                , GH_ParamAccess.item, -1);
            // Default -1 is out of the 0..8 range on purpose, so the menu justification applies
            // when nothing is wired in.
            pManager[2].Optional = true;

            // Whole degrees only; fractional rotations are not accepted by this integer input.
            pManager.AddIntegerParameter("Rotation", "R", "Beam rotation in degrees", GH_ParamAccess.item, 0);
            pManager[3].Optional = true;

            pManager.AddPlaneParameter("Plane", "P", "Transform section to provided plane", GH_ParamAccess.item);
            pManager[4].Optional = true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.Register_BRepParam("Breps", "Breps", "Brep of selected shape swept on beam centerlines");
            pManager.Register_CurveParam("Section Profiles", "Sections", "Section at centerline perpendicular plane or provided plane");
        }

        public override GH_Exposure Exposure
        {
            // Archived component: still loads in old files but is kept off the toolbar.
            get { return GH_Exposure.hidden; }
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Declaring input variables
            GH_Curve rail = new GH_Curve();
            string sectionName = null;
            int justificationIndex = -1;
            int rotation = 0;
            GH_Plane transformPlane = new GH_Plane();

            // Declaring output variables
            DataTree<Brep> outputBrepTree = new DataTree<Brep>();
            DataTree<Curve> outputCrvTree = new DataTree<Curve>();

            //Get Data
            if(!DA.GetData(0, ref rail))
            {
                // A null rail is passed on to the sweeper instead of an empty curve.
                rail = null;
            }
            if(!DA.GetData(1,ref sectionName))
            { }
            if(!DA.GetData(2, ref justificationIndex))
            { }
            if(!DA.GetData(3, ref rotation))
            { }
            if(!DA.GetData(4,ref transformPlane))
            {
                // Null plane means no plane was given; the sweeper then decides the section plane
                // itself.
                transformPlane = null;
            }

            //Initialize variables for called functions.
            ShapeSweeper sweeper = new ShapeSweeper();
            string sName = "";
            int justIndex = -1;
            // Shape type always comes from the menu; there is no input for it.
            int shapeType = this.MenuCB.ShapeType;
            bool nameChange = false;
            List<Brep[]> breps = new List<Brep[]>();
            bool isLLShape = false;


            List<Curve> profiles = new List<Curve>();


            #region NameSet
            // Reset each solve; a menu-chosen name may replace it at the end.
            this.Params.Output[0].NickName = "Breps";

            //If no name provided, use name from menu.
            sName = sectionName;
            // Only an empty string falls back to the menu; a null name is passed through
            // unchanged.
            if(sName == "")
            {
                sName = this.MenuCB.SNameString;
                nameChange = true;
            }
            #endregion

            #region JustificationSet
            //Check input justification and fetch from menu if not valid.
            justIndex = justificationIndex;
            // Any value outside 0..8, including the -1 default, uses the menu justification.
            if(justIndex < 0 || justIndex > 8)
            {
               justIndex = this.MenuCB.JustificationIndex;
            }
            #endregion


            Plane basePlaneOut;
            basePlaneOut = new Plane();

            //will hold exploded shape profiles.
            List<Curve> sExploded = new List<Curve>();

      
            //Perform sweep.
            Curve firstSegment = null;
            // The sweeper fills profiles, isLLShape, basePlaneOut and sExploded through the ref
            // arguments.
            breps = sweeper.GenerateBrep(rail, shapeType, sName, firstSegment, justIndex, rotation, transformPlane, null, ref profiles, ref isLLShape, ref basePlaneOut, ref sExploded);

            // A single section's pieces are joined into one capped brep; the two angles of a double
            // angle are each capped and output separately.
            if(!isLLShape)
            {
                bool firstBreps = true;
                Brep concatenatedBreps = null;
                foreach(var bArray in breps)
                {
                    foreach(var b in bArray)
                    {
                        if(firstBreps)
                        {
                            // The first brep becomes the target that the remaining pieces are
                            // joined onto.
                            concatenatedBreps = b;
                            firstBreps = false;
                        }
                        else
                        {
                            // Joins at 0.0001 tolerance; the result of Join is not checked, so
                            // pieces that fail to join are left out.
                            concatenatedBreps.Join(b, .0001, true);
                        }
                    }
                }

                // Stays null when the sweep returned no breps, and then nothing is added to the
                // output.
                if (concatenatedBreps != null)
                {
                    concatenatedBreps.Standardize();
                    concatenatedBreps.Compact();
                    // CapPlanarHoles returns a new brep (null if capping fails); the joined brep
                    // is not modified.
                    Brep cappedBrep = concatenatedBreps.CapPlanarHoles(0.0001);

                    outputBrepTree.Add(cappedBrep);
                }

                DA.SetDataTree(0, outputBrepTree);

            }
            else
            {
                foreach(var bArray in breps)
                {
                    foreach(var brep in bArray)
                    {
                        brep.Standardize();
                        brep.Compact();
                       Brep cappedBrep = brep.CapPlanarHoles(0.0001);

                       outputBrepTree.Add(cappedBrep);
                    }
                }

                DA.SetDataTree(0,outputBrepTree);
            }

                
            
                

            for(int i = 0; i < profiles.Count; i++)
            {
                 outputCrvTree.Add(profiles[i]);
            }

            DA.SetDataTree(1, outputCrvTree);


            // Stores the menu state in the fields so a rebuilt menu restores the same choices.
            ShapeTypeIndex = MenuCB.ShapeTypeIndex;
            SectionNameIndex = MenuCB.SNameIndex;
            JustificationIndex = MenuCB.JustificationIndex;


            // Labels the output with the section name only when it came from the menu.
            if (nameChange) this.Params.Output[0].NickName = sName;
        }

        /// <summary>
        /// Gets the unique ID for this component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("85CC5AAC-82EB-4944-80AB-745D00C53DD8");
            }
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// </summary>
        protected override Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.TT_Sweep_Old;
            }
        }
    }
}
