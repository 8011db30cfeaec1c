/*
 * Collects one Grasshopper line and colour for each solve iteration and, once the solution ends,
 * sends them all as one batch to a Platypus server through a socket looked up by key.
 * SolveInstance finds the shared connection in ActiveConnections.ActiveSockets on its first
 * successful iteration and appends to the parallel lists. AfterSolveInstance builds the payload
 * with LinesJSON and emits it. Large batches are throttled by a one-shot timer that expires the
 * solution again later. ClearData and RemovedFromDocument reset that state and tell the server to
 * disconnect this instance.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

using SocketIOClient;
using SocketIOClient.Messages;
using System.Windows.Forms;
using System.Timers;

namespace CORE.Grasshopper.Platypus
{
    public class StreamLines : COREcomponent<StreamLines>
    {
        /// <summary>
        /// Taken from the shared ActiveSockets table rather than created here, so this component
        /// only emits through it.
        /// </summary>
        SocketIO_Connection ourSocket;
        /// <summary>
        /// Set once a key lookup succeeds so later iterations reuse ourSocket; ClearData clears it,
        /// so each new solution looks the key up again.
        /// </summary>
        bool isConnected = false;
        /// <summary>
        /// Index i here and in platColors always comes from the same iteration, which LinesJSON
        /// relies on to pair a line with its colour.
        /// </summary>
        List<GH_Line> platLines = new List<GH_Line>();
        List<GH_Colour> platColors = new List<GH_Colour>();
        public StreamLines()
            : base("Stream Lines", "StreamLines", "Stream lines to 3dplatyp.us", "TT Toolbox", "Platypus")
        {
            
        }

        /// <summary>
        /// Starts two seconds in the past so that a first batch of 3500 or more lines passes the
        /// 1000 ms check and is sent at once.
        /// </summary>
        DateTime lastEmitTime = DateTime.Now.Subtract(new TimeSpan(0,0,2));
        int lineCount = 0;
        System.Timers.Timer lastEmitTimer = new System.Timers.Timer();
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }

        /// <summary>
        /// The disconnect is only emitted while the component is locked; in every case the
        /// collected lines, the counter and the timer are reset.
        /// </summary>
        public override void ClearData()
        {
            if (Locked)
            {
                if (isConnected)
                    ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
            }

            isConnected = false;
            platLines.Clear();
            platColors.Clear();
            lineCount = 0;
            // AfterSolveInstance subscribes again each time it arms the timer, so this unsubscribe
            // keeps handlers from stacking up across solutions.
            lastEmitTimer.Elapsed -= lastEmitTimer_Elapsed;
            lastEmitTimer.Enabled = false;
            base.ClearData();
        }

        protected override void AfterSolveInstance()
        {

            // Nothing was collected, for example because every iteration lacked a key or a line,
            // so there is nothing to send.
            if(lineCount == 0)
            {
                base.AfterSolveInstance();
                return;
            }
            //hard stop for crazy loop scenarios
            if (lineCount > 10000)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Whoa Nelly! 10,000 line count limit. Dial it down if you would, please and thank you.");
                base.AfterSolveInstance();
                return;
            }

            // A hidden component emits a disconnect for its instance id instead of sending its
            // lines.
            if (this.Hidden)
            {
                if (isConnected)
                {
                    ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
                }
                base.AfterSolveInstance();
                return;
            }

            if (isConnected)
            {
                try
                {
                    // Below 3500 lines every solution is sent; at or above it, sends are limited
                    // to one per 1000 ms.
                    if(lineCount < 3500)
                    {
                        ourSocket.EmitGeo(LinesJSON(platLines, platColors, ourSocket.sessionKey));
                        lastEmitTime = DateTime.Now;
                    }
                    else
                    {
                        var span = DateTime.Now.Subtract(lastEmitTime);
                        if(span.TotalMilliseconds > 1000)
                        {
                            ourSocket.EmitGeo(LinesJSON(platLines, platColors, ourSocket.sessionKey));
                            lastEmitTime = DateTime.Now;
                        }
                        else
                        {
                            // Example: a send at t=0 and a solve at t=400 ms arm the timer; at
                            // about 1523 ms it expires the solution, the span is now over 1000 ms,
                            // and the new batch is sent.
                            lastEmitTimer.Elapsed += lastEmitTimer_Elapsed;
                            lastEmitTimer.Interval = 1123;
                            lastEmitTimer.Enabled = true;
                            lastEmitTimer.AutoReset = false;                            
                        }
                    }
                }
                catch (Exception ex)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Something went wrong when trying to write data to the Platypus server: " + ex.ToString());
                    // Returns without calling base.AfterSolveInstance, leaving the error message
                    // on the component.
                    return;
                }
            }

            base.AfterSolveInstance();
        }


        /// <summary>
        /// Runs on a timer thread, so ExpireSolution is marshalled onto the canvas thread with
        /// Invoke; any failure, such as having no active canvas, is ignored.
        /// </summary>
        void lastEmitTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                global::Grasshopper.Instances.ActiveCanvas.Invoke(new MethodInvoker(() =>
                {
                    this.ExpireSolution(true);
                }));
            }
            catch (Exception)
            {
            }
        }

        public override void RemovedFromDocument(GH_Document document)
        {
            try
            {
                ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
            }
            catch (Exception)
            {
                //quietly do nothing
            }
            // A pending one-shot timer would expire a component that is no longer in a document.
            lastEmitTimer.Elapsed -= lastEmitTimer_Elapsed;
            lastEmitTimer.Enabled = false;

            base.RemovedFromDocument(document);
        }
        /// <summary>
        /// Every input uses item access, so SolveInstance runs once per line, and each run adds at
        /// most one line to the batch.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Platypus Key", "Pk", "The Platypus Key from the Platypus Connection component.", GH_ParamAccess.item);
            pManager.AddLineParameter("Lines", "L", "lines to stream to platypus", GH_ParamAccess.item);

            // The colour defaults to magenta when nothing is connected.
            pManager.AddColourParameter("Colors", "[C]", "colors of the lines", GH_ParamAccess.item, Color.FromName("Magenta"));
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Solving stops with an error unless _Utilities.cutOff() returns a negative value.
            if (!(_Utilities.cutOff() < 0))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Time's up partner!  Head over to Food4Rhino to download some updated components, or visit platypus-tools.example for more information.  Thanks for helping us test the Platypus!");
                return;
            }

            string key = string.Empty;
            GH_Line line = null;

            GH_Colour color = null;
            if (!DA.GetData(0, ref key))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No connection to Platypus. Check your 'Pk' input, and look upstream.");
                return;
            }
            
            // An iteration without a line is skipped silently.
            if (!DA.GetData(1, ref line)) { return; }
            DA.GetData(2, ref color);
                     


            //check if we don't have a connection yet
            if (!isConnected)
            {
                try
                {
                    // The dictionary indexer throws for an unknown key, and the catch below turns
                    // that into an error message.
                    ourSocket = ActiveConnections.ActiveSockets[key];
                    isConnected = true;
                }

                catch (Exception ex)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Couldn't find the platypus connection using the given key. " + ex.ToString());
                    isConnected = false;
                    return;
                }
            }

            platLines.Add(line);
            platColors.Add(color);
            lineCount++;
        }

       


        /// <summary>
        /// Returns an ExpandoObject, not a string, and leaves serialisation to EmitGeo. Coordinates
        /// are remapped: X is negated and Y and Z are swapped, so a start point of (1, 2, 3)
        /// becomes startX -1, startY 3, startZ 2.
        /// </summary>
        object LinesJSON(List<GH_Line> ghLines, List<GH_Colour> ghColours, string session)
        {
            //shell
            dynamic data = new ExpandoObject();
            data.Lines = new object[ghLines.Count];

            //meta properties
            data.Session = session;
            // Joins the connection key with this component's instance GUID, so several Stream
            // Lines components on one connection stay apart.
            data.GH_clientID = ourSocket.connectionKey + "_" + this.InstanceGuid.ToString();

            //populate lines
            for (int i = 0; i < ghLines.Count; i++)
            {
                dynamic l = new ExpandoObject();
                l.startX = ghLines[i].Value.FromX * -1;
                l.startY = ghLines[i].Value.FromZ;
                l.startZ = ghLines[i].Value.FromY;

                l.endX = ghLines[i].Value.ToX * -1;
                l.endY = ghLines[i].Value.ToZ;
                l.endZ = ghLines[i].Value.ToY;

                //Try to set color based on active color inputs
                try
                {
                    l.color = _Utilities.hexColor(ghColours[i]);
                }
                catch (Exception)
                {
                    // If reading or converting colour i fails, the last colour in the list is used
                    // instead.
                    l.color = _Utilities.hexColor(ghColours[ghColours.Count-1]);
                }

                data.Lines[i] = l;
            }
            return data;
        }
        
        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.platypusBrowserLogo_003_GH;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper identifies saved components by this GUID, so changing it would break
            // existing definitions.
            get { return new Guid("{6d276701-c7c9-48ef-8c6a-5d45e51f0252}"); }
        }
    }
}
