/*
 * Opens a Socket.IO client connection to the given address when the boolean input is true, and
 * outputs the socket object with a status text. Each socket created in a solution is kept in a
 * list. Before the next solution, every socket in that list is closed and the list is cleared, so
 * each recompute drops the previous connection. The socket leaves through the generic output,
 * which is how the mesh sender gets it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Quobject.SocketIoClientDotNet.Client;

namespace Almemex
{
    public class ConnectSocketComponent : GH_Component
    {
        // The sockets of the last solution, closed when the component solves again.
        private readonly List<Socket> sockets = new List<Socket>();

        public ConnectSocketComponent()
            : base("Connect", "Connect", "Establishes a Socket.IO connection", "Almemex", "Networking") { }

        protected override Bitmap Icon => IconLoader.LoadIcon("ConnectIcon.png");

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Address", "A", "Socket.IO server address (e.g. http://localhost:8080)", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Connect", "C", "Trigger connection", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Status", "S", "Connection status", GH_ParamAccess.item);
            pManager.AddGenericParameter("Socket", "O", "SocketIO object", GH_ParamAccess.item);
        }

        protected override void BeforeSolveInstance()
        {
            // Closing here means changing an input or setting Connect to false also ends the
            // earlier connection. Without it, each recompute would leave one more connection open.
            foreach (var s in sockets) s.Close();
            sockets.Clear();
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string address = null;
            bool connect = false;

            // If either input is missing, the method returns without setting any output.
            if (!DA.GetData(0, ref address)) return;
            if (!DA.GetData(1, ref connect)) return;

            // The socket output stays empty here, and the earlier socket was already closed in
            // BeforeSolveInstance.
            if (!connect || string.IsNullOrWhiteSpace(address))
            {
                DA.SetData(0, "Waiting...");
                return;
            }

            try
            {
                var socket = IO.Socket(address);
                // Recorded so the next BeforeSolveInstance closes it.
                sockets.Add(socket);
                // This status is set as soon as IO.Socket returns; no connect event is awaited.
                DA.SetData(0, "✅ Connected");
                DA.SetData(1, socket);
            }
            catch (Exception ex)
            {
                DA.SetData(0, "❌ Error: " + ex.Message);
                DA.SetData(1, null);
            }
        }

        public override Guid ComponentGuid => new Guid("3DCE8F0F-BD0A-4B6F-99C0-F7F62EF118B4");
    }
}
