/*
 * Packs Rhino meshes into a binary layout, Base64-encodes each one and emits them all in one JSON
 * payload over a socket taken from a generic input. Sending happens only when the trigger is true,
 * a socket is given and the mesh list is not empty. The socket is first unwrapped from its
 * Grasshopper wrapper. Every solution ends by writing one status string: waiting, the number of
 * meshes emitted, or an error message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Grasshopper.Kernel;
using Newtonsoft.Json.Linq;
using Quobject.SocketIoClientDotNet.Client;
using Rhino.Geometry;

namespace Almemex
{
    public class SendMeshComponent : GH_Component
    {
        public SendMeshComponent()
            : base("Send Mesh", "SendMesh", "Serializes and sends mesh data to Almemex via SocketIO", "Almemex", "Networking")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Socket", "S", "SocketIO socket connection", GH_ParamAccess.item);
            pManager.AddMeshParameter("Meshes", "M", "Meshes to serialize and send", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Trigger", "T", "Send trigger", GH_ParamAccess.item);
            pManager.AddTextParameter("Event", "E", "Event name to emit", GH_ParamAccess.item, "gh");
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Status", "S", "Transmission status", GH_ParamAccess.item);
        }

        protected override Bitmap Icon => IconLoader.LoadIcon("SendMeshIcon.png");

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            object socketObj = null;
            var meshes = new List<Mesh>();
            bool trigger = false;
            string eventName = "gh";

            if (!DA.GetData(0, ref socketObj)) return;
            if (!DA.GetDataList(1, meshes)) return;
            if (!DA.GetData(2, ref trigger)) return;
            // The event input has a default of "gh", so its return value is not checked.
            DA.GetData(3, ref eventName);

            string resultStatus = "Waiting...";
            if (trigger && socketObj != null && meshes.Count > 0)
            {
                // Unwrap Goo if needed
                object raw = socketObj;
                // Generic parameters carry data wrapped in IGH_Goo, and ScriptVariable returns the
                // inner object, here the Socket from the Connect output.
                if (socketObj is Grasshopper.Kernel.Types.IGH_Goo goo)
                {
                    var script = goo.ScriptVariable();
                    if (script != null) raw = script;
                }

                if (raw is Socket socket)
                {
                    try
                    {
                        JArray jsonMeshes = new JArray();
                        for (int i = 0; i < meshes.Count; i++)
                        {
                            Mesh mesh = meshes[i];
                            // Null entries are skipped, so the emitted count can be lower than the
                            // number of inputs.
                            if (mesh == null) continue;

                            using (var ms = new MemoryStream())
                            using (var bw = new BinaryWriter(ms))
                            {
                                // Each mesh is written as an int32 vertex count, then three
                                // float32 coordinates per vertex, then faces. BinaryWriter writes
                                // these little-endian. A single triangle takes 4 + 3×12 + 4 + 4×4
                                // = 60 bytes.
                                bw.Write(mesh.Vertices.Count);
                                foreach (var v in mesh.Vertices)
                                {
                                    bw.Write(v.X);
                                    bw.Write(v.Y);
                                    bw.Write(v.Z);
                                }

                                bw.Write(mesh.Faces.Count);
                                foreach (var f in mesh.Faces)
                                {
                                    // Each face starts with its corner count, 3 or 4, so a reader
                                    // knows whether a fourth index follows. A triangle face takes
                                    // 16 bytes and a quad face 20.
                                    bw.Write(f.IsQuad ? 4 : 3);
                                    bw.Write(f.A);
                                    bw.Write(f.B);
                                    bw.Write(f.C);
                                    if (f.IsQuad)
                                        bw.Write(f.D);
                                }

                                string base64 = Convert.ToBase64String(ms.ToArray());
                                jsonMeshes.Add(base64);
                            }
                        }

                        // The payload has the form {"meshes":["<base64>",...]} and is emitted as a
                        // JSON string, not as an object.
                        var bundle = new JObject { ["meshes"] = jsonMeshes };
                        // A blank event name falls back to "gh".
                        var runName = string.IsNullOrWhiteSpace(eventName) ? "gh" : eventName;
                        socket.Emit(runName, bundle.ToString());

                        resultStatus = $"✅ Emitted {jsonMeshes.Count} mesh(es) under event '{runName}'";
                    }
                    catch (Exception ex)
                    {
                        resultStatus = "❌ Emit error: " + ex.Message;
                    }
                }
                else
                {
                    // Any input that is not a Socket after unwrapping ends here, and its runtime
                    // type is named in the status.
                    resultStatus = "❌ Invalid socket type: " + raw.GetType().FullName;
                }
            }

            // Status is written on every path that got past the input reads, including when
            // nothing was sent.
            DA.SetData(0, resultStatus);
        }

        public override Guid ComponentGuid => new Guid("D176D752-9735-4A41-9AD1-AB70DCA3EFA9");
    }
}
