/*
 * Runs every combination of the number sliders wired into S by stepping their tick values and
 * forcing a new document solution for each combination. When the button input is true,
 * SolveInstance resolves the wired sliders, multiplies their tick counts and, if the total is
 * within the limit, hooks the document's SolutionEnd event. OnSolutionEnd then unhooks itself,
 * sets every slider to tick 0 and loops MoveToNexPermutation, solving once per step.
 * AfterSolveInstance resets the run counters once the last combination has been solved. The _run
 * and _running flags stop the nested solves from starting a second sweep.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using System.Windows.Forms;

using Rhino;
using Rhino.Geometry;
using Rhino.Collections;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Data;



namespace CORE.Grasshopper
{
    public class BruteForce_Old : GH_Component
    {
        #region variables
        /// <summary>
        /// Captured when a sweep is armed and used to hook and unhook SolutionEnd.
        /// </summary>
        GH_Document doc;
        /// <summary>
        /// Kept from registration because the slider objects come from this parameter's Sources;
        /// the incoming data only carries values.
        /// </summary>
        IGH_Param slidersInput;
        /// <summary>
        /// Counts tick increments made by MoveToNexPermutation in the current sweep and is compared
        /// against Limit.
        /// </summary>
        int counter = 0;
        int Limit = 0;
        /// <summary>
        /// Holds sliders in document object order, not wire order; index 0 is the fastest-changing
        /// digit of the sweep.
        /// </summary>
        List<GH_NumberSlider> In_SliderList;
        List<Guid> guids;
        /// <summary>
        /// Product of every slider's position count, or 0 after a run is rejected for exceeding the
        /// limit.
        /// </summary>
        int currentComboCount = 1;
        /// <summary>
        /// Counts the solves after the first all-zero one; it is reset only in AfterSolveInstance.
        /// </summary>
        int ourRunCount = 0;

        /// <summary>
        /// _run is set by the button and consumed by OnSolutionEnd; _running stays true while the
        /// sweep loop is solving.
        /// </summary>
        bool _run = false;
        bool _running = false;

        #endregion

        #region constructor
        public BruteForce_Old()
            : base("Brute Force", "BT", "This component will solve all possible combinations of the sliders connected into S. PLease you care with this component, as it could possiblly run through many, many solves - the optional Set Limit inputs allows you to override the run limit of 1.000", "TT Toolbox", "TT Tools")
        {
        }
        #endregion

        #region exposure override
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        #endregion

        #region input output

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Number Slider", "S", "Input at least two Number Sliders", GH_ParamAccess.list);
            slidersInput = pManager[0];
            pManager.AddBooleanParameter("Button", "B", "Click Button once to run the script ", GH_ParamAccess.item);
            // Defaults to 1000 when L is left unconnected.
            pManager.AddIntegerParameter("Set Limit", "L", "Optional; Set the number of combination to run", GH_ParamAccess.item,1000);
            pManager[2].Optional = true;

        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            
        }


        #endregion

        #region methods

        /// <summary>
        /// After the solution has been computed
        /// </summary>
        protected override void AfterSolveInstance()
        {
            if (_running)
            {
                // The all-zero combination is solved before ourRunCount is first incremented, so
                // reaching currentComboCount - 1 means every combination has been solved. For
                // example, 6 combinations finish when the count reaches 5.
                if (ourRunCount == currentComboCount - 1)
                {
                    try
                    {
                        currentComboCount = 1;
                        ourRunCount = 0;

                        doc.SolutionEnd -= OnSolutionEnd;
                    }
                    catch (Exception)
                    {
                    }
                }


            }
            base.AfterSolveInstance();
        }


        /// <summary>
        /// Solve instance
        /// </summary>
        /// <param name="DA"></param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<object> sliders = new List<object>();
            
            bool button = false;

            // The values themselves are not used; this only stops the solve when S has no data.
            if (!DA.GetDataList(0, sliders))
            {
                return;
            }

            DA.GetData(1, ref button);
            DA.GetData(2, ref Limit);

            // Only the first source of B is checked. A non-button source adds an error, but the
            // solve still continues.
            if (Params.Input[1].SourceCount > 0)
            {
                IGH_Param param = Params.Input[1].Sources[0];
                IGH_DocumentObject s_param = param.Attributes.GetTopLevel.DocObject;

                GH_ButtonObject button_D = s_param as GH_ButtonObject;

                if (button_D == null)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input a Grasshopper Button and 'Click' once to run Brute Force component!!!");
                }
            }

            if (button)
            {
                // Each NewSolution inside the sweep calls SolveInstance again, so this return
                // keeps those nested solves from re-arming a run.
                if (_running)
                {
                    return;
                }

                _run = true;

                if (button)
                {
                    // Resetting counter here gives each new sweep the full limit.
                    counter = 0;
                    try
                    {
                        In_SliderList = new List<GH_NumberSlider>();
                        guids = new List<Guid>();

                        // Sources that are not number sliders are skipped, so they are not counted
                        // and are not stepped.
                        var sources = slidersInput.Sources;
                        if (sources.Any())
                        {
                            foreach (var source in sources)
                            {
                                IGH_DocumentObject obj = source.Attributes.GetTopLevel.DocObject;
                                GH_NumberSlider slider = obj as GH_NumberSlider;

                                if (slider != null)
                                {
                                    guids.Add(slider.InstanceGuid);
                                }
                            }
                        }

                        doc = global::Grasshopper.Instances.ActiveCanvas.Document;
                        // The document is scanned so that the list holds the slider objects
                        // themselves, matched by their instance Guid.
                        foreach (var docObject in doc.Objects)
                        {
                            try
                            {
                                GH_NumberSlider slider = docObject as GH_NumberSlider;
                                if (slider != null)
                                {
                                    if (guids.Contains(slider.InstanceGuid))
                                    {
                                        //if by chance we have some extral sliders in our grasssolver that are not input in brute force, they will not be incuded in this run
                                        In_SliderList.Add(slider);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                    }
                    catch (Exception)
                    {
                    }



                    // At least two sliders are needed. With fewer, the sweep is never hooked.
                    if (In_SliderList.Count <= 1)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "There is not enough Number Sliders Input to run, make sure input more then one sliders");
                        return;
                    }


                    //find the tick count of each slider and get to the total combination; wich is also the total number of the runs
                    // Counted in a double, so many sliders with many ticks cannot overflow past the limit check.
                    double count = 1;
                    foreach(GH_NumberSlider myslider in In_SliderList)
                    {
                        // A slider's TickValue runs from 0 to TickCount, so it has TickCount + 1
                        // positions. For example, sliders with TickCount 4 and 9 give 5 × 10 = 50
                        // combinations.
                        int c = myslider.TickCount + 1;
                        count = c * count;
                                       
                    }
                    currentComboCount = (int)count;

                    // With the default limit of 1000, those 50 combinations pass, but 1200 would
                    // be rejected, with no run started.
                    if (count > Limit)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "The combination of sliders entered will produce " + count + " solutions. \r\n" + Limit + " solutions is the current limit.  If you would still like to run all solutions, enter a value greater than or equal to " + count + " in the 'L' input");
                        currentComboCount = 0;
                        return;
                    }
                    
                    // The sweep is deferred until the current solution has finished and raises
                    // SolutionEnd.
                    doc.SolutionEnd += OnSolutionEnd;
                }
            }
            else
            {
                // A false button clears all run state, including Limit, which the next solve reads
                // from L again.
                counter = 0;
                Limit = 0;
                _run = false;
                _running = false;
            }
        }

        /// <summary>
        /// Solve at the end of the solution
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSolutionEnd(object sender, GH_SolutionEventArgs e)
        {
            // Removed first so the handler fires only once per armed run.
            e.Document.SolutionEnd -= OnSolutionEnd;

            if (!_run)
            {
                return;
            }

            if (_running)
            {
                return;
            }
            
            // _run is cleared and _running is set before any solving, so nested SolveInstance
            // calls return early.
            _run = false;
            _running = true;

            // Every run starts from tick 0 on all sliders, and that combination is solved first.
            foreach (GH_NumberSlider slider in In_SliderList)
            {
                slider.TickValue = 0;
            }
            // This solves the all-zero combination before any slider is stepped.
            e.Document.NewSolution(false);
            
            int index;

            try
            {
                while(true)
                {
                    // Each step restarts at the first slider, in the way an odometer increments
                    // its lowest digit.
                    index = 0;
                    // For example, with slider A (TickCount 1) and slider B (TickCount 2), the
                    // combinations solved are (0,0), (1,0), (0,1), (1,1), (0,2) and (1,2). Then
                    // both sliders wrap and the loop breaks, after 6 solves.
                    if (!MoveToNexPermutation(ref index, In_SliderList))
                    {
                        break;
                    }
                    ourRunCount++;
                    e.Document.NewSolution(false);


                } 
            }
            catch(Exception)
            {

            }
            finally
            {
                // _running is cleared whether the loop ends normally or through an exception.
                _running = false;
            }


        }


        /// <summary>
        /// Advances the sliders by one combination. It returns true when a slider was incremented
        /// and false when the sweep is finished or the limit has been reached.
        /// </summary>
        private bool MoveToNexPermutation(ref int index, List<GH_NumberSlider> sliders)
        {
            if (index >= sliders.Count)
            {
                return false;
            }

            // A Limit of 0 falls back to a cap of 1000 increments.
            if (Limit != 0)
            {
                if (counter > Limit)
                {
                    return false;
                }
            }
            else
            {
                if (counter > 1000)
                {
                    return false;
                }
            }


            GH_NumberSlider slider = sliders[index];

            // Steps are made in ticks rather than values, so each position of the slider is
            // visited once.
            if (slider.TickValue < slider.TickCount) //This is what we will change to incriment the value, it is the number of the slider tick, so we must get this using the ticks instead of the values
            {
                slider.TickValue = slider.TickValue + 1;
                counter++;
                return true;
            }
            else
            {
                // Carry: the slider wraps to 0 and the next slider is tried.
                slider.TickValue = 0;

                index++;

                // The last slider has wrapped, so every slider is back at tick 0 and the sweep
                // ends.
                if (index >= sliders.Count)
                {
                    return false;
                }

                return MoveToNexPermutation(ref index, sliders);
            }
        }
        #endregion

        #region properties and fields
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.BruteForce_Hammer_Old; }
        }
        public override Guid ComponentGuid
        {
            // This fixed Guid identifies the component in saved definitions.
            get { return new Guid("{FAD1F43F-35D6-4B0F-9732-513215835C13}"); }
        }

        #endregion
    }
}
