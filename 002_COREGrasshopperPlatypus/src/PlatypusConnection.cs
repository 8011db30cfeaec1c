/*
 * Joins a Grasshopper component to a Platypus session. SolveInstance reads the session key and
 * opens a SocketIO_Connection named after the component's InstanceGuid. It stores the connection
 * in ActiveConnections.ActiveSockets under that name and outputs the name, which the streaming
 * components use to look it up.
 */
using System;
using Grasshopper.Kernel;

namespace CORE.Grasshopper.Platypus
{
    /// <summary>
    /// Opens a Platypus connection for a session and hands its key to the streaming components.
    /// </summary>
    public class PlatypusConnection : COREcomponent<PlatypusConnection>
    {
        public PlatypusConnection()
            : base("Platypus Connection", "Platypus", "Connect to a Platypus session", "TT Toolbox", "Platypus")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Session Key", "Sk", "The key of the Platypus session to join.", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Platypus Key", "Pk", "The Platypus Key for the streaming components.", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sessionKey = null;
            // Without a session key no connection is made and the output stays empty.
            if (!DA.GetData(0, ref sessionKey)) return;

            SocketIO_Connection connection = new SocketIO_Connection();
            // The InstanceGuid stays the same for this component, so each new solution assigns
            // over its earlier entry in ActiveSockets instead of adding another.
            connection.connectionKey = this.InstanceGuid.ToString();
            try
            {
                connection.Connect(sessionKey, this);
            }
            catch (Exception ex)
            {
                // A failed Connect leaves the output empty and the connection unregistered, so
                // downstream components get no key.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message);
                return;
            }
            ActiveConnections.ActiveSockets[connection.connectionKey] = connection;
            DA.SetData(0, connection.connectionKey);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.platypusBrowserLogo_003_GH; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{0f3c6f5e-7a49-4d0b-9a55-3e1b2f8c6d21}"); }
        }
    }
}
