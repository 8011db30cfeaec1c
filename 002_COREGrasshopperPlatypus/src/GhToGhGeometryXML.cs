/*
 * Converts geometry from another Grasshopper client, where each point, curve, brep or mesh arrives
 * as one serialized GH_IO XML chunk, into Grasshopper goo objects. GhToGhGeometryXML is the plain
 * shape a payload is read into. GhToGhGeometry copies its fields and fills its four GH lists
 * entirely within its constructor. AuthorLeavingSession carries only the session and client ID of
 * a leaving client.
 */
using System.Collections.Generic;
using GH_IO.Serialization;
using GH_IO.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace CORE.Grasshopper.Platypus
{
    public class AuthorLeavingSession
    {
        public string Session;
        public string GH_clientID;
    }

    public class GhToGhGeometryXML
    {
        public string Session;
        public string GH_clientID;
        public string GH_authorName;
        public object[] Points;
        public object[] Curves;
        public object[] Breps;
        public object[] Meshes;
    }


    public class GhToGhGeometry : GhToGhGeometryXML
    {
        public List<GH_Point> GHpoints = new List<GH_Point>();
        public List<GH_Curve> GHcurves = new List<GH_Curve>();
        public List<GH_Brep> GHbreps = new List<GH_Brep>();
        public List<GH_Mesh> GHmeshes = new List<GH_Mesh>();

        /// <summary>
        /// Points, Curves, Breps and Meshes must all be non-null, since each process method
        /// enumerates its array directly. A malformed entry throws out of the constructor, so no
        /// partial instance is returned.
        /// </summary>
        public GhToGhGeometry(GhToGhGeometryXML x)
        {
            this.Session = x.Session;
            this.GH_clientID = x.GH_clientID;
            this.GH_authorName = x.GH_authorName;
            this.Points = x.Points;
            this.Curves = x.Curves;
            this.Breps = x.Breps;
            this.Meshes = x.Meshes;
            processXmlPoints();
            processXmlCurves();
            processXmlBreps();
            processXmlMeshes();
        }


        void processXmlPoints()
        {
            foreach (var xmlString in this.Points)
            {
                GH_LooseChunk point = new GH_LooseChunk("Point");

                // The element is turned into text with ToString, so it must hold the complete XML
                // of one chunk.
                point.Deserialize_Xml(xmlString.ToString());

                // A point is rebuilt coordinate by coordinate from the first item's raw point3d; a
                // chunk without items throws here.
                var item = point.Items[0];

                var point3d = item._point3d;
                Rhino.Geometry.Point3d ptGeo = new Rhino.Geometry.Point3d(point3d.x, point3d.y, point3d.z);
                GHpoints.Add(new GH_Point(ptGeo));
            }
        }

        void processXmlCurves()
        {
            foreach (var xmlString in this.Curves)
            {
                GH_LooseChunk curve = new GH_LooseChunk("Curve");

                curve.Deserialize_Xml(xmlString.ToString());

                // Curves take their bytes from the second item (index 1), while breps and meshes
                // use index 0; a curve chunk with a single item throws here.
                var item = curve.Items[1];
                var byteArr = item._bytearray;


                // The byte array is decoded into a Rhino curve, then wrapped as GH_Curve.
                Rhino.Geometry.Curve crvGeo = GH_Convert.ByteArrayToCommonObject<Rhino.Geometry.Curve>(byteArr);

                GHcurves.Add(new GH_Curve(crvGeo));
            }
        }

        void processXmlBreps()
        {
            foreach (var xmlString in this.Breps)
            {
                GH_LooseChunk brep = new GH_LooseChunk("Brep");

                brep.Deserialize_Xml(xmlString.ToString());

                var item = brep.Items[0];
                var byteArr = item._bytearray;


                Rhino.Geometry.Brep brepGeo = GH_Convert.ByteArrayToCommonObject<Rhino.Geometry.Brep>(byteArr);

                GHbreps.Add(new GH_Brep(brepGeo));
            }
        }

        void processXmlMeshes()
        {
            foreach (var xmlString in this.Meshes)
            {
                GH_LooseChunk mesh = new GH_LooseChunk("Mesh");

                mesh.Deserialize_Xml(xmlString.ToString());

                var item = mesh.Items[0];
                var byteArr = item._bytearray;


                Rhino.Geometry.Mesh meshGeo = GH_Convert.ByteArrayToCommonObject<Rhino.Geometry.Mesh>(byteArr);

                GHmeshes.Add(new GH_Mesh(meshGeo));
            }
        }
    }
}
