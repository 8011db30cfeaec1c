using System.Collections.Generic;

namespace CORE.Grasshopper.Platypus
{
    /// <summary>
    /// The open Platypus connections, keyed by the Platypus Key that the connection component outputs
    /// and the streaming components take in 'Pk'.
    /// </summary>
    public static class ActiveConnections
    {
        public static Dictionary<string, SocketIO_Connection> ActiveSockets = new Dictionary<string, SocketIO_Connection>();
    }
}
