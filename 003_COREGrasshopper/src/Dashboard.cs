using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper;
using Grasshopper.Kernel.Data;
using System.Windows.Forms;



namespace CORE.Grasshopper
{
    /// <summary>
    /// Shows a wired number slider's value in a floating window. The label is refreshed from the
    /// slider's SolutionExpired event, not from this component's output, and the component has no
    /// outputs.
    /// </summary>
    public class Dashboard  : COREcomponent<Dashboard>
    {
        #region global fields
        /// <summary>
        /// The source currently subscribed to. At most one subscription is kept at a time.
        /// </summary>
        protected IGH_Param _slider_param;
        protected DashboardUI m_dashboard;
        protected bool _input_value_changed = false;
        #endregion

        /// <summary>
        /// Use the CORE component constructor. A nickname should be no more than eight characters.
        /// </summary>
        public Dashboard() :
            base("Dashboard", "Dashboard", "DashBoards", "TT Toolbox", "TT Tools")
        {
            _slider_param = null;
            _input_value_changed = false;
        }

        /// <summary>
        /// Just after the component has been added to a canvas
        /// </summary>
        /// <param name="document"></param>
        public override void AddedToDocument(GH_Document document)
        {
            // Any earlier window is disposed, so each component owns at most one window.
            if (m_dashboard != null)
            {
                m_dashboard.Dispose();
            }

            m_dashboard = new DashboardUI();
            m_dashboard.StartPosition = FormStartPosition.CenterScreen;
            // The document editor is passed as the owner when the window is shown, and the window
            // is also registered with the editor's FormShepard.
            m_dashboard.Show(Instances.DocumentEditor);
            Instances.DocumentEditor.FormShepard.RegisterForm(m_dashboard);

            base.AddedToDocument(document);
        }

        /// <summary>
        /// Just before the component is removed from the canvas
        /// </summary>
        /// <param name="document"></param>
        public override void RemovedFromDocument(GH_Document document)
        {
            // Unsubscribe before the component leaves the document. Otherwise the slider keeps a
            // reference to this component and keeps calling into it. The stored source is
            // cleared, so a restored component subscribes again.
            if (_slider_param != null)
            {
                _slider_param.SolutionExpired -= _slider_param_SolutionExpired;
                _slider_param = null;
            }

            if (m_dashboard != null)
            {
                m_dashboard.Dispose();
                m_dashboard = null;
            }

            base.RemovedFromDocument(document);
        }

        #region input output
        /// <summary>
        /// Registers all input parameters for this component.  Using GH components when building this component will find/create parameters from the available IGH_Param types (text, numbers, curves, surfaces, etc) found in the Grasshopper.dll
        /// Parameters of a component have 3 valid Access types: item, list, or tree.
        /// As there are only three basic data structures, the parameters (string, number, point, etc) that they house can be set to item access, list access, or tree access when your component is created
        /// With item access, your code will be run as many times as there are parameters input (if you connect 3 parameters, then it will run 3 times); the Access {0} means that is the first location for the data
        /// by assigning new parameters with a higher number key, you can create input variables that your code can use to solve the problem
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance never reads this value. Only the first wire's source object is used.
            pManager.AddNumberParameter("Number Slider", "S", "input a Number Slider", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all output parameters for this component.  Using GH components when building this component will create/find the available IGH_Param types (text, numbers, curves, surfaces, etc) found in the Grasshopper.dll
        /// Parameters of a component have 3 valid Access types: item, list, or tree.
        /// As there are only three basic data structures, the parameters (string, number, point, etc) that they house can be set to item access, list access, or tree access when your component is created
        /// With item access, your code will be run as many times as there are parameters input (if you connect 3 parameters, then it will run 3 times); the Access {0} means that is the first location for the data
        /// by assigning new parameters with a higher number key, you can create output variables which your code will update at the completion of the task
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }
        #endregion

        #region custom override
        /// <summary>
        /// visible within grasshopper
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }


        /// <summary>
        /// The SolveInstance routine is where you'll need to write you application logic!
        /// Essentially, the IGH_DataAccess object is a list of your inputs and outputs and is implemented like the following example:
        /// Build a custom component, creating the required input parameters manually then
        ///  >double myDoubleInput; //create a placeholder variable of required type
        ///  >if (!DA.GetData(0, ref myDoubleInput)) { return; } //catalogue the data from input stream e.g. the actual data input by the user @ runtime!
        /// </summary>
        /// <param name="DA">External data passed to component from Grasshopper UI</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The solve acts only as a hook for noticing rewiring. Value changes arrive through
            // the event handler.
            register_input_parameter();
        }


        #endregion


        public void register_input_parameter()
        {
            if (Params.Input[0].SourceCount > 0)
            {
                if (_slider_param != null)
                {
                    // Returning for an unchanged source prevents the same handler from being added
                    // twice. A different source has its old handler removed first.
                    if (_slider_param.Equals(Params.Input[0].Sources[0]))
                    {
                        return;
                    }
                    _slider_param.SolutionExpired -= _slider_param_SolutionExpired;
                }

                _slider_param = Params.Input[0].Sources[0];

                // A source that is not a slider is still stored, but it gets no handler and the
                // label is left unchanged.
                GH_NumberSlider s = _slider_param as GH_NumberSlider;

                if (s != null)
                {
                    // Sets the label straight away instead of waiting for the slider's next
                    // change. m_dashboard is created in AddedToDocument.
                    m_dashboard.SetLabel(s.CurrentValue);
                    _slider_param.SolutionExpired += _slider_param_SolutionExpired;
                }
            }
            else
            {
                if (_slider_param != null)
                {
                    _slider_param.SolutionExpired -= _slider_param_SolutionExpired;
                    _slider_param = null;
                }
            }
        }

        public void _slider_param_SolutionExpired(IGH_DocumentObject sender, GH_SolutionExpiredEventArgs e)
        {
            // The event is stale if it comes from something that is no longer the first source.
            // The handler is removed and the stored source cleared, so that sender stops calling
            // in.
            if (_slider_param == null || Params.Input[0].Sources.Count <= 0 || !Params.Input[0].Sources[0].Equals(sender))
            {
                sender.SolutionExpired -= _slider_param_SolutionExpired;
                if (_slider_param != null && _slider_param.Equals(sender))
                {
                    _slider_param = null;
                }
                return;
            }
            

            GH_NumberSlider s = sender as GH_NumberSlider;

            if (s != null)
            {
                m_dashboard.SetLabel(s.CurrentValue);
            }
        }



        #region fields & properties
        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// You can add image files to your project resources and access them like this:
        /// return Resources.IconName;
        /// </summary>
        protected override Bitmap Icon => null;

        /// <summary>
        /// Each component must have a unique Guid to identify it. 
        /// It is vital this remains consistant between versions.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("CCB41F85-3663-4A39-B711-BD25A14CDD51"); }
        }
        #endregion
    }
}
