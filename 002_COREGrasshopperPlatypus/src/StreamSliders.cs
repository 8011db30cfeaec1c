/*
 * Streams the number sliders wired into its second input to a remote session, and applies slider
 * values sent back from that session. Each solve resolves the session's socket from the key input.
 * It then collects the sliders feeding the input by finding their top-level objects in the active
 * document, serialises their ranges, values and step sizes, and emits them. Remote updates arrive
 * through the socket's UpdateSlider event and set a flag that stops values being re-emitted while
 * the change settles. A one-second timer clears that flag and re-solves on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Dynamic;
using System.Timers;


using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;

using Rhino.Geometry;

namespace CORE.Grasshopper.Platypus
{
    public class StreamSliders : COREcomponent<StreamSliders>
    {
        GH_Document doc;
        /// <summary>
        /// Kept from registration so SolveInstance can walk the objects wired into this input, not
        /// just the numbers they produce.
        /// </summary>
        IGH_Param slidersInput;
        /// <summary>
        /// Rebuilt on every solve; updateSlider only matches remote updates against sliders found
        /// in the most recent solve.
        /// </summary>
        List<GH_NumberSlider> In_SliderList;
        List<Guid> guids;
        SocketIO_Connection ourSocket;
        /// <summary>
        /// Set when the key resolves to a socket; ClearData resets it, so a solve normally looks
        /// the key up again.
        /// </summary>
        bool isConnected = false;
        /// <summary>
        /// True from the moment a remote value is applied until the timer fires, so solves caused
        /// by that change don't echo it back.
        /// </summary>
        bool isBeingUpdatedRemotely = false;
        /// <summary>
        /// One-shot timer that ends the remote-update window.
        /// </summary>
        System.Timers.Timer lastUpdateTimer = new System.Timers.Timer();
        
        public StreamSliders()
            : base("Stream Sliders", "StreamSliders",
             "Stream Sliders to 3dplatyp.us", "TT Toolbox", "Platypus")
        {
        }


        protected override System.Drawing.Bitmap Icon
        {
            get
            {

                return Properties.Resources.PlatypusSlidersIcon_gh;
            }
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        /// <summary>
        /// Unsubscribing here pairs with the subscription at the end of SolveInstance.
        /// </summary>
        public override void ClearData()
        {
            // The try covers a component whose socket was never resolved.
            try
            {
                ourSocket.UpdateSlider -= updateSlider;
            }
            catch (Exception)
            {

            }
            // Only a locked component that holds a connection tells the server this instance has
            // gone.
            if (Locked && isConnected)
            {
                ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
            }
            isConnected = false;
            base.ClearData();
        }

        /// <summary>
        /// Disconnects this instance from the session; the catch covers a socket that was never
        /// resolved.
        /// </summary>
        public override void RemovedFromDocument(GH_Document document)
        {
            try
            {
                ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
            }
            catch (Exception)
            {

            }
            base.RemovedFromDocument(document);
        }
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Platypus Key", "Pk", "The Platypus Key from the Platypus Connection component.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Number Sliders", "S", "sliders to stream to platypus", GH_ParamAccess.list);
            // Stored so SolveInstance can read this param's Sources to reach the slider objects
            // themselves.
            slidersInput = pManager[1];
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            // cutOff returns zero or more once its fixed cut-off is reached, which stops the
            // component with an error.
            if (_Utilities.cutOff() >= 0)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Time's up partner!  Head over to Food4Rhino to download some updated components, or visit www.platypus-tools.example for more information.  Thanks for helping us test the Platypus!");
                return;
            }


            string key = string.Empty;

            List<object> goos = new List<object> { };
            // Without a key there is no socket to send to, so the solve stops with a warning.
            if (!DA.GetData(0, ref key))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No connection to Platypus. Check your 'Pk' input, and look upstream.");
                return;
            }

                // The values themselves are not used, but an empty or failed list ends the solve
                // before any connection lookup.
                if (!DA.GetDataList(1, goos))
                   return;


            if (!isConnected)
            {
	            try
	            {
	                // A key that can't be resolved throws here and is reported below as an error.
	                ourSocket = ActiveConnections.ActiveSockets[key];
	                isConnected = true;
	            }
	            catch (Exception ex)
	            {
	                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Couldn't find the platypus connection using the given key. " + ex.ToString());
	                isConnected = false;
	                return;
	            }
            }

            try
            {

            In_SliderList = new List<GH_NumberSlider>() { };
            guids = new List<Guid>() { };
            // A slider's top-level document object is the slider itself, so sources that are not
            // sliders drop out at the cast.
            var sliderParents = slidersInput.Sources;

            if (sliderParents.Any())
            {
                foreach (var param in sliderParents)
                {
                    var sparent = param.Attributes.GetTopLevel.DocObject;
                    GH_NumberSlider gSlider = sparent as GH_NumberSlider;
                    if (gSlider != null)
                    {
                            guids.Add(gSlider.InstanceGuid);
                    }
                }
            }
            // The second pass over the document keeps sliders in document order rather than wiring
            // order, and skips guids that are no longer found.
            doc = Instances.ActiveCanvas.Document;
            foreach (var obj in doc.Objects)
            {
                try
                {
                    GH_NumberSlider slider = obj as GH_NumberSlider;
                    if (slider != null)
                    {
                        if (guids.Contains(slider.InstanceGuid))
                        {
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

            // Hidden components and solves caused by a remote update don't emit, so a value isn't
            // sent straight back to its sender.
            if (!Hidden && isConnected && !isBeingUpdatedRemotely)
            {
                try
                {
                    dynamic JSON = SlidersJSON(In_SliderList);
                    ourSocket.EmitSlider(JSON);
                }
                catch (Exception ex)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Something went wrong when trying to write data to the Platypus server: " + ex.ToString());
                    return;
                }
            }

            // Subscribed after every solve that gets this far; ClearData removes it again before
            // the next solve.
            ourSocket.UpdateSlider += updateSlider;
        }

        /// <summary>
        /// Handles an update from the socket: for each slider whose guid matches, it opens the
        /// one-second suppression window and then sets the value.
        /// </summary>
        private void updateSlider(FrontEndSliderUpdate up)
        {
            foreach (var sl in In_SliderList)
            {
                if (sl.InstanceGuid.ToString() == up.sliderGUID)
                {
                    isBeingUpdatedRemotely = true;
                    lastUpdateTimer.Elapsed += lastUpdateTimer_Elapsed;
                    lastUpdateTimer.Interval = 1000;
                    lastUpdateTimer.Enabled = true;
                    lastUpdateTimer.AutoReset = false;
                    // The flag is set before the value changes, so any solve this triggers skips
                    // emitting.
                    sl.TrySetSliderValue(up.Val);
                }
            }
        }

        /// <summary>
        /// Fires once on a timer thread, clears the flag, and then re-solves through the canvas's
        /// Invoke so the solution runs on the UI thread and emits the settled values.
        /// </summary>
        private void lastUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Detaching here keeps handlers from piling up, since updateSlider attaches one for
            // each update.
            lastUpdateTimer.Elapsed -= lastUpdateTimer_Elapsed;
            isBeingUpdatedRemotely = false;
            try
            {
                Instances.ActiveCanvas.Invoke((MethodInvoker)delegate {
                    this.ExpireSolution(true);
                });
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds the payload: session key, a client id joining the connection key and this
        /// component's guid, the OS user name, and one entry per slider with id, nickname, range,
        /// current value and step.
        /// </summary>
        private dynamic SlidersJSON(List<GH_NumberSlider> ghSliders)
        {
            dynamic P3dSliderJSON = new ExpandoObject();
            P3dSliderJSON.Sliders = new object[ghSliders.Count];
            P3dSliderJSON.Session = ourSocket.sessionKey;
            P3dSliderJSON.GH_clientID = ourSocket.connectionKey + "_" + this.InstanceGuid.ToString();
            P3dSliderJSON.AuthorName = System.Environment.UserName;

            for (int i = 0; i < ghSliders.Count; i++)
            {
                dynamic sliderJSON = new ExpandoObject();
                sliderJSON.ID = ghSliders[i].InstanceGuid;
                sliderJSON.Name = ghSliders[i].ImpliedNickName;
                sliderJSON.Min = ghSliders[i].Slider.Minimum;
                sliderJSON.Max = ghSliders[i].Slider.Maximum;
                sliderJSON.Val = ghSliders[i].CurrentValue;
                sliderJSON.Step = stepSize(ghSliders[i].Slider);

                // populate the jSlider array!
                P3dSliderJSON.Sliders[i] = sliderJSON;
            }

            return P3dSliderJSON;
        }


        /// <summary>
        /// Integer sliders step by 1, even and odd sliders by 2, and decimal sliders by one unit in
        /// their last decimal place.
        /// </summary>
        private dynamic stepSize(global::Grasshopper.GUI.Base.GH_SliderBase s)
        {
            if (s.Type == global::Grasshopper.GUI.Base.GH_SliderAccuracy.Integer)
            {
                return 1;
            }
            else if (s.Type == global::Grasshopper.GUI.Base.GH_SliderAccuracy.Even || s.Type == global::Grasshopper.GUI.Base.GH_SliderAccuracy.Odd)
            {
                return 2;
            }
            else
            {
                int decs = s.DecimalPlaces;

                double step = 1;
                string ds = "0.";
                // Builds "0." followed by decs-1 zeros and a 1; for decs = 3 it yields "0.001".
                for (int i = 0; i < decs; i++)
                {
                    if (i < decs - 1)
                    {
                        ds = ds + "0";
                    }
                    else
                    {
                        ds = ds + "1";
                    }
                }

                // Invariant culture keeps '.' read as the decimal point whatever the user's
                // locale.
                double.TryParse(ds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out step);

                return step;
            }
        }

        /// <summary>
        /// Grasshopper matches saved instances to this component by this fixed id, so changing it
        /// breaks existing files.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{96ec2bb3-1443-442a-8af6-c5b69c5bb24b}"); }
        }
    }
}
