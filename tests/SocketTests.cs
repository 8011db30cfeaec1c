/*
 * Runs the socket, geometry-exchange and expiring components end to end. Server starts the node
 * script found under stubs/server, queues every line it prints and reads its port from the first
 * one. The first test wires a ConnectSocketComponent's socket output straight into a
 * SendMeshComponent and waits for the server to log the emitted event. The other tests solve
 * components alone through Solver and check their output text and runtime messages. One test
 * round-trips a point, curve, brep and mesh through XML chunks into GhToGhGeometry.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Almemex;
using CORE.Grasshopper.Platypus;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Quobject.SocketIoClientDotNet.Client;
using Rhino.Geometry;
using Xunit;
using static Tests.Solver;

namespace Tests
{
    public class SocketTests
    {
        /// <summary>The loopback server from stubs/server, and the lines it logs.</summary>
        sealed class Server : IDisposable
        {
            /// <summary>
            /// Owned by the Server; Dispose kills it and waits for it to exit, so no node process
            /// outlives a test.
            /// </summary>
            readonly Process m_process;
            /// <summary>
            /// Filled from the output event thread as lines arrive, and drained by the constructor
            /// and WaitFor. A line taken by one wait is gone for every later wait.
            /// </summary>
            public readonly BlockingCollection<string> Lines = new BlockingCollection<string>();
            /// <summary>
            /// Read from the first line the server prints: the word after the first space, so a
            /// first line "x 51234" gives 51234.
            /// </summary>
            public readonly int Port;
            public Server()
            {
                // Climbs from the test output folder until an ancestor holds
                // stubs/server/server.js. If none does, dir becomes null and the loop throws.
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "stubs", "server", "server.js"))) dir = dir.Parent;
                // Output can only be redirected with UseShellExecute off; the script runs from its
                // own folder with the argument "0".
                m_process = Process.Start(new ProcessStartInfo("node", "server.js 0")
                {
                    WorkingDirectory = Path.Combine(dir.FullName, "stubs", "server"),
                    RedirectStandardOutput = true, UseShellExecute = false
                });
                // A null Data marks the end of the stream and is not queued, so Lines holds only
                // real lines.
                m_process.OutputDataReceived += (s, e) => { if (e.Data != null) Lines.Add(e.Data); };
                m_process.BeginOutputReadLine();
                // Fails the test if the server prints nothing within 10 seconds.
                Assert.True(Lines.TryTake(out var first, 10000));
                Port = int.Parse(first.Split(' ')[1]);
            }
            /// <summary>
            /// Discards lines until one contains text, and returns that line. Returns null once 15
            /// seconds pass with no new line.
            /// </summary>
            public string WaitFor(string text)
            {
                while (Lines.TryTake(out var line, 15000)) if (line.Contains(text)) return line;
                return null;
            }
            public void Dispose() { m_process.Kill(); m_process.WaitForExit(); }
        }

        /// <summary>
        /// Triangle has 3 vertices and one triangular face and Quad has 4 vertices and one quad
        /// face, giving the counts the first test expects, 3/1/0 and 4/1/1.
        /// </summary>
        static Mesh Triangle() { var m = new Mesh(); m.Vertices.Add(0, 0, 0); m.Vertices.Add(1, 0, 0); m.Vertices.Add(0, 1, 0); m.Faces.AddFace(0, 1, 2); return m; }
        static Mesh Quad() { var m = new Mesh(); m.Vertices.Add(0, 0, 0); m.Vertices.Add(1, 0, 0); m.Vertices.Add(1, 1, 0); m.Vertices.Add(0, 1, 0); m.Faces.AddFace(0, 1, 2, 3); return m; }

        [Fact]
        public void ConnectThenSendMeshReachesTheServer()
        {
            using (var server = new Server())
            {
                var doc = new GH_Document();
                var connect = new ConnectSocketComponent();
                var send = new SendMeshComponent();
                doc.AddObject(connect, false);
                doc.AddObject(send, false);
                // Input 0 takes the server URL and input 1 is set true so the component connects.
                Wire(doc, connect.Params.Input[0], new[] { (new GH_Path(0), (object)("http://127.0.0.1:" + server.Port)) });
                Wire(doc, connect.Params.Input[1], new[] { (new GH_Path(0), (object)true) });
                // Send's socket input reads connect's output 1 directly, so a single solution
                // connects first and then emits on that socket.
                send.Params.Input[0].AddSource(connect.Params.Output[1]);
                // Both meshes go on branch {0}, so they leave in one emit and the server logs them
                // as one list of two.
                Wire(doc, send.Params.Input[1], new[] { (new GH_Path(0), (object)Triangle()), (new GH_Path(0), (object)Quad()) });
                Wire(doc, send.Params.Input[2], new[] { (new GH_Path(0), (object)true) });
                Wire(doc, send.Params.Input[3], new[] { (new GH_Path(0), (object)" ") });
                doc.NewSolution(false);
                try
                {
                    // Output 0 of each component is its status text, one line per branch.
                    Assert.Equal(new[] { "{0} ✅ Connected" }, Out(connect, 0));
                    Assert.Equal(new[] { "{0} ✅ Emitted 2 mesh(es) under event 'gh'" }, Out(send, 0));
                    // The server logs each event as JSON; the first line naming event "gh" is the
                    // one checked.
                    var line = server.WaitFor("\"event\":\"gh\"");
                    Assert.NotNull(line);
                    // Meshes arrive in input order with vertex, face and quad counts: the triangle
                    // as 3/1/0 and the quad as 4/1/1.
                    Assert.Contains("\"meshes\":[{\"vertices\":3,\"faces\":1,\"quads\":0},{\"vertices\":4,\"faces\":1,\"quads\":1}]", line);
                }
                finally
                {
                    ((Socket)((Grasshopper.Kernel.Types.IGH_Goo)connect.Params.Output[1].VolatileData.AllObjects(new GH_Path(0)).Single()).ScriptVariable()).Close();
                    // The line above closes the socket taken from connect's output branch {0}.
                    // Waiting for the server's disconnect line keeps the server running until the
                    // client has left, before Dispose kills it.
                    server.WaitFor("\"event\":\"disconnect\"");
                }
            }
        }

        [Fact]
        public void ConnectWaitsAndSendMeshRejectsANonSocket()
        {
            var connect = new ConnectSocketComponent();
            // With C=false nothing connects, and output 0 just reports that it is waiting.
            Solve(connect, "A=http://127.0.0.1:9", "C=false");
            Assert.Equal(new[] { "{0} Waiting..." }, Out(connect, 0));
            connect = new ConnectSocketComponent();
            // A blank address with C=true also leaves the component waiting.
            Solve(connect, "A= ", "C=true");
            Assert.Equal(new[] { "{0} Waiting..." }, Out(connect, 0));

            var send = new SendMeshComponent();
            var doc = new GH_Document();
            doc.AddObject(send, false);
            // A plain string is fed in place of a socket; send reports the value's runtime type as
            // an error line.
            Wire(doc, send.Params.Input[0], new[] { (new GH_Path(0), (object)"not a socket") });
            Wire(doc, send.Params.Input[1], new[] { (new GH_Path(0), (object)Triangle()) });
            Wire(doc, send.Params.Input[2], new[] { (new GH_Path(0), (object)true) });
            doc.NewSolution(false);
            Assert.Equal(new[] { "{0} ❌ Invalid socket type: System.String" }, Out(send, 0));
        }

        [Fact]
        public void GeometryWrittenForOtherUsersReadsBack()
        {
            // Writes the goo into a loose chunk named name and returns the chunk as XML. This is
            // the text that GhToGhGeometry reads back.
            string Xml(Grasshopper.Kernel.Types.IGH_Goo goo, string name)
            {
                var chunk = new GH_IO.Serialization.GH_LooseChunk(name);
                ((dynamic)goo).Write(chunk);
                return chunk.Serialize_Xml();
            }
            // The arc is a full circle of radius 4 centred at (1,2,3); the brep sweeps it along a
            // 5-unit rail up Z, so its rail ends at Z=5.
            var arc = new ArcCurve(new Circle(new Plane(new Point3d(1, 2, 3), Vector3d.ZAxis), 4));
            var brep = new SweepOneRail().PerformSweep(new LineCurve(new Point3d(0, 0, 0), new Point3d(0, 0, 5)), arc)[0];
            var read = new GhToGhGeometry(new GhToGhGeometryXML
            {
                Points = new object[] { Xml(new Grasshopper.Kernel.Types.GH_Point(new Point3d(1.5, -2, 3)), "Point") },
                Curves = new object[] { Xml(new Grasshopper.Kernel.Types.GH_Curve(arc), "Curve") },
                Breps = new object[] { Xml(new Grasshopper.Kernel.Types.GH_Brep(brep), "Brep") },
                Meshes = new object[] { Xml(new Grasshopper.Kernel.Types.GH_Mesh(Quad()), "Mesh") },
            });
            Assert.Equal(new Point3d(1.5, -2, 3), read.GHpoints.Single().Value);
            Assert.Equal(4, ((ArcCurve)read.GHcurves.Single().Value).Radius);
            Assert.Equal(5, read.GHbreps.Single().Value.Rails.Single().PointAtEnd.Z);
            Assert.True(read.GHmeshes.Single().Value.Faces.Single().IsQuad);
        }

        [Fact]
        public void PlatypusComponentsStopAtTheirExpiryCheck()
        {
            var connection = new PlatypusConnection();
            Solve(connection, "Sk=session-1");
            // With a session key given, the connection stops at its expiry check with this error,
            // writes no output and registers no socket.
            Assert.Equal("Cutoff date reached!", Messages(connection, GH_RuntimeMessageLevel.Error));
            Assert.Empty(Out(connection, 0));
            Assert.Empty(ActiveConnections.ActiveSockets);

            // Each component gets a key and one input of its own, and must stop with the expiry
            // message.
            foreach (var (component, input) in new (GH_Component, string)[] { (new StreamLines(), "L=0,0,0>1,0,0"), (new StreamSliders(), "S=1"), (new PushGhToGhGeometry(), "G=1,2,3") })
            {
                Solve(component, "Pk=key", input);
                Assert.StartsWith("Time's up partner!", Messages(component, GH_RuntimeMessageLevel.Error));
            }
        }
    }
}
