/*
 * Keeps one Socket.IO connection to a server for a Grasshopper component. Connect must run first,
 * because the Emit methods and Close use the socket it creates. Connect registers the event
 * handlers, opens the socket and joins the room named by the session key. Incoming gh2gh payloads
 * are decoded into GhToGhGeoDict, keyed by sending client ID, and GH_Close removes entries. Both
 * then raise PullGhToGh so the component can reread the dictionary. Handler failures are not
 * rethrown but stored as text in socketError.
 */
using CORE.Grasshopper.Platypus;
using GH_IO.Serialization;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Collections;
using Rhino.Geometry;
using SocketIOClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CORE.Grasshopper.Platypus
{
    public class SocketIO_Connection
    {
        private SocketIOClient.Client socket;
        public string connectionKey;
        public string sessionKey;
        public GH_Component callingComponent;
        public string socketError = "";
        public event PullGhToGhHandler PullGhToGh;
        public event UPDATESlider UpdateSlider;

        /// <summary>
        /// Holds at most one payload per sending client ID; a newer payload from the same client
        /// replaces the older one.
        /// </summary>
        public Dictionary<string, GhToGhGeometry> GhToGhGeoDict = new Dictionary<string, GhToGhGeometry>();

        public delegate void PullGhToGhHandler();

        public delegate void UPDATESlider(FrontEndSliderUpdate up);

        public void Connect(string SessionKey, GH_Component ghComponent)
        {
            // Throws, and sets up nothing, unless _Utilities.cutOff returns a negative value.
            if (!(_Utilities.cutOff() < 0))
            {
                throw new Exception("Cutoff date reached!");
            }
            sessionKey = SessionKey;
            callingComponent = ghComponent;


            socket = new SocketIOClient.Client("http://geometry-sync.example:2358");

            socket.Opened += SocketOpened;

            socket.Message += SocketMessage;

            socket.SocketConnectionClosed += SocketConnectionClosed;

            socket.Error += SocketError;

            // Forces the calling component to recompute, passing true so a new solution is
            // scheduled.
            socket.On("NewViewer", (data) =>
            {
                this.callingComponent.ExpireSolution(true);
            });

            socket.On("gh2gh", (data) =>
            {
                try
                {
                    // Decoding happens inside the try, so a bad chunk leaves the dictionary
                    // unchanged and only sets socketError.
                    GhToGhGeometryXML ghData = data.Json.GetFirstArgAs<GhToGhGeometryXML>();
                    //PREPARE ghDATA to be connected 
                    GhToGhGeometry ghXML = new GhToGhGeometry(ghData);



                    if (!GhToGhGeoDict.ContainsKey(ghXML.GH_clientID))
                    {
                        GhToGhGeoDict.Add(ghXML.GH_clientID, ghXML);
                    }
                    else
                    {
                        GhToGhGeoDict[ghXML.GH_clientID] = null;
                        GhToGhGeoDict[ghXML.GH_clientID] = ghXML;
                    }

                    PullGhToGh?.Invoke();

                }
                catch (Exception e)
                {
                    this.socketError = "Socket Error: " + e.Message;
                }
            }
              );


            socket.On("GH_Close", (data) =>
            {
                try
                {
                    AuthorLeavingSession deleteGeo = data.Json.GetFirstArgAs<AuthorLeavingSession>();
                    // Keys are copied first, since removing entries while enumerating Keys would
                    // throw.
                    List<string> keys = GhToGhGeoDict.Keys.ToList();

                    foreach (string key in keys)
                    {
                        // Matching is by substring: ID "ab" removes both "ab" and "xaby".
                        if (key.Contains(deleteGeo.GH_clientID))
                        {
                            try
                            {
                                GhToGhGeoDict.Remove(key);
                            }
                            catch (Exception e)
                            {
                                continue;
                            }
                        }
                        continue;
                    }
                }
                catch (Exception e)
                {
                    this.socketError = "Socket Error: " + e.Message;
                }
                // Raised even when decoding failed, so listeners refresh either way.
                PullGhToGh?.Invoke();


            });

            socket.On("UpdateGhSlider", (data) =>
            {
                // Unlike the geometry handlers, this has no try, and the update goes straight to
                // UpdateSlider.
                FrontEndSliderUpdate up = data.Json.GetFirstArgAs<FrontEndSliderUpdate>();
                UpdateSlider?.Invoke(up);
            });

            socket.Connect();



            // After connecting, the client sends a join event whose newRoom is sessionKey.
            dynamic join = new System.Dynamic.ExpandoObject();

            join.newRoom = sessionKey;

            socket.Emit("join", join);
        }


        public void Close()
        {


            // Notifies the room with connectionKey as GH_clientID, the field GH_Close handlers
            // match on, before the socket closes.
            EmitDisconnect(this.sessionKey, this.connectionKey);
            this.socket.Close();
        }

        public void EmitGeo(object geometry)
        {
            socket.Emit("data", geometry);
        }
        public void EmitGhToGhGeo(object geometry)
        {
            socket.Emit("ghdata", geometry);
        }

        public void EmitSlider(object sliders)
        {
            socket.Emit("slider", sliders);
        }


        public void EmitDisconnect(string SessionKey, string GhConnectionKey)
        {
            dynamic disConnect = new System.Dynamic.ExpandoObject();
            disConnect.Session = SessionKey;
            disConnect.GH_clientID = GhConnectionKey;
            socket.Emit("GH_Close", disConnect);

        }

        public void EmitNewPuller(string SessionKey)
        {
            dynamic newPuller = new System.Dynamic.ExpandoObject();
            newPuller.Session = SessionKey;
            socket.Emit("NewPuller", newPuller);

        }

        /// <summary>
        /// Errors are only recorded as text; nothing here reconnects.
        /// </summary>
        private void SocketError(object sender, ErrorEventArgs e)
        {
            this.socketError = "Socket Error: " + e.Message;
        }

        private void SocketConnectionClosed(object sender, EventArgs e)
        {
        }

        private void SocketMessage(object sender, MessageEventArgs e)
        {
        }

        private void SocketOpened(object sender, EventArgs e)
        {
        }





    }
}
