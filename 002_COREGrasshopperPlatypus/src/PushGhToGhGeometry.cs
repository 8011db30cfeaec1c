/*
 * Streams Grasshopper geometry from this component into a shared Platypus session over a socket
 * connection that is looked up by key. SolveInstance runs once per incoming geometry item. It
 * resolves the socket on first use, sorts each item by its type name into one of four lists and
 * counts it in geoCount. AfterSolveInstance then checks the count, serialises all four lists
 * through geoJSON into one payload and emits it. For 100 or more objects arriving within a second
 * of the last emit, it instead arms a one-shot timer that re-expires the solution later. ClearData
 * empties the lists, the count and the connection flag between solutions, and hiding or removing
 * the component sends a disconnect for this instance.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Dynamic;
using Types = Grasshopper.Kernel.Types;

namespace CORE.Grasshopper.Platypus
{
    public class PushGhToGhGeometry : COREcomponent<PushGhToGhGeometry>
    {
        public PushGhToGhGeometry()
          : base("Push GH>GH Geometry", "PushGH", "Push Grasshopper geometry to other Grasshopper users in the session.  Points, Curves, Breps, and Meshes are supported.", "TT Toolbox", "Platypus")
        {
        }

        // Client variables
        SocketIO_Connection ourSocket;
        /// <summary>
        /// Set once a socket is found for the key. While it is true, later items reuse ourSocket
        /// without looking the key up again, until ClearData resets it.
        /// </summary>
        bool isConnected = false;

        // throttling variables to not overwhelm the platypus
        DateTime lastEmitTime = DateTime.Now.Subtract(new TimeSpan(0, 0, 2));
        /// <summary>
        /// Number of items added across all four lists in the current solution. A count of 0 skips
        /// emitting, and 1001 or more blocks it.
        /// </summary>
        int geoCount = 0;
        /// <summary>
        /// One-shot timer that AfterSolveInstance arms to retry a throttled emit. Its Elapsed event
        /// is raised on a pool thread, not the UI thread.
        /// </summary>
        System.Timers.Timer lastEmitTimer = new System.Timers.Timer();

        // Lists to collect the incoming geometry by type
        List<Types.GH_Point> platPoints = new List<Types.GH_Point>();
        List<Types.GH_Curve> platCurves = new List<Types.GH_Curve>();
        List<Types.GH_Brep> platBreps = new List<Types.GH_Brep>();
        List<Types.GH_Mesh> platMeshes = new List<Types.GH_Mesh>();

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.tertiary; }
        }

        public override void ClearData()
        {
            // Only a locked component that still holds a connection tells the server it is
            // leaving. The state below is reset either way.
            if (Locked && isConnected == true)
            {
                ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
            }

            this.isConnected = false;
            this.platPoints.Clear();
            this.platCurves.Clear();
            this.platBreps.Clear();
            this.platMeshes.Clear();
            this.geoCount = 0;
            // Unhooking and disabling the timer stops a pending throttled retry from re-expiring
            // the component after its data has been cleared.
            this.lastEmitTimer.Elapsed -= lastEmitTimer_Elapsed;
            this.lastEmitTimer.Enabled = false;

            base.ClearData();
        }

        /// <summary>
        /// Runs after every item has gone through SolveInstance, so the lists hold the whole
        /// solution's geometry and are sent as one payload.
        /// </summary>
        protected override void AfterSolveInstance()
        {
            // Empty, naughty objects, because the platypus needs a little love
            if (this.geoCount == 0)
            {
                base.AfterSolveInstance();
                return;
            }

            // Too many, naughty objects, because the platypus is tuckered
            if (this.geoCount >= 1001)
            {
                // The check is >= 1001, so exactly 1,000 objects still go through. Above that,
                // nothing is emitted.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Oh Mercy! 1,000 object count limit. Dial it down if you would, please and thank you.");
                base.AfterSolveInstance();
                return;
            }

            // A hidden component sends a disconnect for its instance id instead of sending
            // geometry.
            if (this.Hidden == true)
            {
                if (isConnected == true)
                {
                    ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
                }
            }
            else
            {
                if (isConnected == true)
                {
                    try
                    {
                        // Under 100 objects, every solution emits at once and stamps lastEmitTime.
                        if (this.geoCount < 100)
                        {
                            // low counts should be snappy
                            dynamic plat = this.geoJSON(this.platPoints, this.platCurves, this.platBreps, this.platMeshes);
                            ourSocket.EmitGhToGhGeo(plat);
                            this.lastEmitTime = DateTime.Now;
                        }
                        else
                        {
                            // bigger loads need a little leeway so that the platypus doesn't get tuckered
                            TimeSpan lastEmitDuration = DateTime.Now.Subtract(this.lastEmitTime);
                            // Larger payloads go out only if more than 1000 ms have passed since
                            // the last emit. lastEmitTime starts two seconds in the past, so the
                            // first large batch is not held back. Example: with 250 objects, a
                            // last emit at t=0 and a solve at t=400 ms, 400 is not over 1000, so
                            // the timer is armed instead.
                            if (lastEmitDuration.TotalMilliseconds > 1000)
                            {
                                dynamic plat = this.geoJSON(this.platPoints, this.platCurves, this.platBreps, this.platMeshes);
                                ourSocket.EmitGhToGhGeo(plat);
                                this.lastEmitTime = DateTime.Now;
                            }
                            else
                            {
                                lastEmitTimer.Elapsed += lastEmitTimer_Elapsed;
                                // The 1123 ms delay is longer than the 1000 ms gap. In the example
                                // above, the timer fires at t=1523 ms, and the recompute it
                                // triggers sees more than 1000 ms elapsed and emits. AutoReset
                                // false makes it fire only once.
                                lastEmitTimer.Interval = 1123;
                                lastEmitTimer.Enabled = true;
                                lastEmitTimer.AutoReset = false;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors from serialising or emitting are shown on the component, and the
                        // early return skips the base call below.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Something went wrong when trying to write data to the Platypus server: " + e.ToString());
                        return;
                    }
                }
            }

            base.AfterSolveInstance();
        }

        /// <summary>
        /// The recompute is marshalled onto the canvas thread with Invoke because Elapsed arrives
        /// on a pool thread. Any exception, for example when there is no active canvas, is
        /// swallowed.
        /// </summary>
        void lastEmitTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                Instances.ActiveCanvas.Invoke(new System.Windows.Forms.MethodInvoker(
                        () =>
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
                // If no socket was ever resolved, ourSocket is null, and the resulting exception
                // is swallowed along with any send failure.
                ourSocket.EmitDisconnect(ourSocket.sessionKey, this.InstanceGuid.ToString());
            }
            catch(Exception)
            {
                // nothing going on here, toodles!
            }
            base.RemovedFromDocument(document);
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Input order matters: SolveInstance reads the key from index 0 and the geometry from
            // index 1. Item access makes SolveInstance run once per geometry item.
            pManager.AddTextParameter("Platypus Key", "Pk", "The Platypus Key from the Platypus Connection component.", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Geometry", "G", "Points, Curves, Breps and meshes to stream to other Grasshopper users in the session.", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
           // No output params to register
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Solving stops with an error unless _Utilities.cutOff() returns a negative value.
            if (!(_Utilities.cutOff() < 0))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Time's up partner!  Head over to Food4Rhino to download some updated components, or visit platypus.example for more information.  Thanks for helping us test the Platypus!");
                return;
            }

            // Declare local init vars
            string platypusKey = string.Empty;
            IGH_Goo geoToPush = null;

            // A missing key stops this item with a warning before any socket lookup.
            if (!DA.GetData(0, ref platypusKey))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No connection to Platypus. Check your 'Pk' input, and look upstream.");
                return;
            }
            // A missing geometry item returns quietly and adds nothing to the count.
            if (!DA.GetData(1, ref geoToPush)) { return; }

            if (!this.isConnected)
            {
                try
                {
                    // Any exception from the key lookup is reported and leaves isConnected false,
                    // so the next item tries the lookup again.
                    this.ourSocket = ActiveConnections.ActiveSockets[platypusKey];
                    this.isConnected = true;
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Couldn't find the platypus connection using the given key. " + e.ToString());
                    isConnected = false;
                    return;
                }
            }

            // Routing is by substring of the lowercased full runtime type name, tested in order,
            // so the first match wins. For example, a name containing both 'point' and 'mesh'
            // takes the point branch.
            string componentType = (geoToPush).GetType().FullName.ToLower();
            
            if (componentType.Contains("point"))
            {
                Types.GH_Point testPoint = null;
                try
                {
                    // The cast throws for goo that is not a GH_Point, and the catch skips such
                    // items without a message.
                    testPoint = (Types.GH_Point)geoToPush;
                    if (testPoint != null)
                    {
                        this.platPoints.Add(testPoint);
                        geoCount += 1;
                    }
                }
                catch (Exception)
                {
                    // invalid point type. Skip it.
                }
            }
            else if (componentType.Contains("curve") || componentType.Contains("line") || componentType.Contains("circle") || componentType.Contains("arc") || componentType.Contains("rectangle"))
            {
                Types.GH_Curve testCurve = null;
                try
                {
                    // Type names containing line, circle, arc or rectangle also land here. If
                    // their goo is not a GH_Curve, the cast throws and the warning asks for an
                    // explicit NURBS conversion upstream.
                    testCurve = (Types.GH_Curve)geoToPush;
                    if (testCurve != null)
                    {
                        this.platCurves.Add(testCurve);
                        geoCount += 1;
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                catch (Exception)
                {
                   this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Curve type '" + geoToPush.TypeDescription + "' not supported - try converting to a nurbs curve explicitly upstream.");
                }
            }
            else if (componentType.Contains("brep"))
            {
                Types.GH_Brep testBrep = null;
                try
                {
                    // Goo that is not a GH_Brep is dropped silently, as with points and meshes.
                    testBrep = (Types.GH_Brep)geoToPush;
                    if (testBrep != null)
                    {
                        this.platBreps.Add(testBrep);
                        geoCount += 1;
                    }
                }
                catch (Exception)
                {
                    // invalid brep
                }
            }
            else if (componentType.Contains("mesh"))
            {
                Types.GH_Mesh testMesh = null;
                try
                {
                    // A failed mesh cast is skipped without a message and leaves geoCount
                    // unchanged.
                    testMesh = (Types.GH_Mesh)geoToPush;
                    if (testMesh != null)
                    {
                        this.platMeshes.Add(testMesh);
                        geoCount += 1;
                    }
                }
                catch (Exception)
                {
                    // bad mesh, skip it
                }
            }
            else
            {
                // Unmatched types get a warning and are not counted.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Geometry type '" + geoToPush.TypeDescription + "' not supported.");
            }
            }

        /// <summary>
        /// Builds the emit payload: session and client identity fields plus four arrays of XML
        /// strings, one string per geometry item. Each array is sized to its list, so an empty list
        /// yields an empty array.
        /// </summary>
        private dynamic geoJSON(List<Types.GH_Point> ghPoints, List<Types.GH_Curve> ghCurves, List<Types.GH_Brep> ghBreps, List<Types.GH_Mesh> ghMeshes)
        {
            dynamic resultJSON = new ExpandoObject();

            resultJSON.Session = this.ourSocket.sessionKey;
            // The client id joins the connection key and this component's InstanceGuid with an
            // underscore, so two push components on one connection get distinct ids.
            resultJSON.GH_clientID = this.ourSocket.connectionKey + '_' + InstanceGuid.ToString();
            resultJSON.GH_authorName = System.Environment.UserName;

            // Declare arrays for each geometry type
            resultJSON.Points = new object[ghPoints.Count];
            resultJSON.Curves = new object[ghCurves.Count];
            resultJSON.Breps  = new object[ghBreps.Count];
            resultJSON.Meshes = new object[ghMeshes.Count];

            for (int i = 0; i < ghPoints.Count; i++)
            {
                // custom serialization so that grasshopper types are stored properly
                Types.GH_Point geo = new Types.GH_Point(ghPoints[i]);
                // Each item is copied into a new goo, written into a loose chunk named after its
                // type, then flattened to an XML string with Serialize_Xml.
                GH_IO.Serialization.GH_LooseChunk chunk = new GH_IO.Serialization.GH_LooseChunk("Point");
                geo.Write(chunk);
                string readyGeo = chunk.Serialize_Xml();
                resultJSON.Points[i] = readyGeo;
            }

            for (int i = 0; i < ghCurves.Count; i++)
            {
                // custom serialization so that grasshopper types are stored properly
                Types.GH_Curve geo = new Types.GH_Curve(ghCurves[i]);
                // Same chunk-to-XML path as for points, under the chunk name Curve.
                GH_IO.Serialization.GH_LooseChunk chunk = new GH_IO.Serialization.GH_LooseChunk("Curve");
                geo.Write(chunk);
                string readyGeo = chunk.Serialize_Xml();
                resultJSON.Curves[i] = readyGeo;
            }

            for (int i = 0; i < ghBreps.Count; i++)
            {
                // custom serialization so that grasshopper types are stored properly
                Types.GH_Brep geo = new Types.GH_Brep(ghBreps[i]);
                // Same path again, under the chunk name Brep.
                GH_IO.Serialization.GH_LooseChunk chunk = new GH_IO.Serialization.GH_LooseChunk("Brep");
                geo.Write(chunk);
                string readyGeo = chunk.Serialize_Xml();
                resultJSON.Breps[i] = readyGeo;
            }

            for (int i = 0; i < ghMeshes.Count; i++)
            {
                // custom serialization so that grasshopper types are stored properly
                Types.GH_Mesh geo = new Types.GH_Mesh(ghMeshes[i]);
                // Same path again, under the chunk name Mesh; the receiving side can tell the
                // types apart by the array each string sits in.
                GH_IO.Serialization.GH_LooseChunk chunk = new GH_IO.Serialization.GH_LooseChunk("Mesh");
                geo.Write(chunk);
                string readyGeo = chunk.Serialize_Xml();
                resultJSON.Meshes[i] = readyGeo;
            }

            return resultJSON;
        }

protected override Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Platypus.Properties.Resources.Platypus_pushGH;
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper uses this fixed GUID to identify the component in saved files, so it has
            // to stay unchanged.
            get { return new Guid("{eee4cc61-39eb-4ca1-aeda-2c58aa5dbcf4}"); }
        }
    }
}
