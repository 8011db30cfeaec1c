// Stand-in for GH_IO (Grasshopper's serialization library) and GH_Convert's byte-array calls:
// a chunk of named items, written to and read back from XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using GH_IO.Types;

namespace GH_IO.Types
{
    public struct GH_Point3D
    {
        public double x, y, z;
        public GH_Point3D(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
    }
}

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetPoint3D(string name, GH_Point3D value);
        void SetByteArray(string name, byte[] value);
        void SetString(string name, string value);
    }

    /// <summary>
    /// This stub declares no members, while GH_IO's reader interface declares getters such as
    /// GetString, so items written here can be read back only through GH_Chunk.Items.
    /// </summary>
    public interface GH_IReader { }

    public class GH_Item
    {
        public string Name { get; internal set; }
        public string Type { get; internal set; }
        public GH_Point3D _point3d { get; internal set; }
        public byte[] _bytearray { get; internal set; }
        public string _string { get; internal set; }
    }

    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        public GH_Chunk(string name) { Name = name; }
        public string Name { get; private set; }
        public List<GH_Item> Items { get; } = new List<GH_Item>();
        public void SetPoint3D(string name, GH_Point3D value) => Items.Add(new GH_Item { Name = name, Type = "point3d", _point3d = value });
        public void SetByteArray(string name, byte[] value) => Items.Add(new GH_Item { Name = name, Type = "bytearray", _bytearray = value });
        public void SetString(string name, string value) => Items.Add(new GH_Item { Name = name, Type = "string", _string = value });

        public string Serialize_Xml()
        {
            var root = new XElement("Archive", new XElement("chunk", new XAttribute("name", Name),
                Items.Select(i => new XElement("item", new XAttribute("name", i.Name), new XAttribute("type", i.Type), Text(i)))));
            return root.ToString(SaveOptions.DisableFormatting);
        }
        static string Text(GH_Item i)
        {
            switch (i.Type)
            {
                case "point3d": return string.Format(CultureInfo.InvariantCulture, "{0:R};{1:R};{2:R}", i._point3d.x, i._point3d.y, i._point3d.z);
                case "bytearray": return Convert.ToBase64String(i._bytearray);
                default: return i._string;
            }
        }
        public bool Deserialize_Xml(string xml)
        {
            Items.Clear();
            var chunk = XElement.Parse(xml).Element("chunk");
            Name = (string)chunk.Attribute("name");
            foreach (var e in chunk.Elements("item"))
            {
                var item = new GH_Item { Name = (string)e.Attribute("name"), Type = (string)e.Attribute("type") };
                if (item.Type == "point3d")
                {
                    var v = e.Value.Split(';').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    item._point3d = new GH_Point3D(v[0], v[1], v[2]);
                }
                else if (item.Type == "bytearray") item._bytearray = Convert.FromBase64String(e.Value);
                else item._string = e.Value;
                Items.Add(item);
            }
            return true;
        }
    }

    public class GH_LooseChunk : GH_Chunk
    {
        public GH_LooseChunk(string name) : base(name) { }
    }
}

namespace Grasshopper.Kernel
{
    public static class GH_Convert
    {
        /// <summary>
        /// This stub accepts any object and writes it with BinaryFormatter, which throws for a type
        /// not marked serializable; Grasshopper's call takes a Rhino CommonObject and uses Rhino's
        /// own serialization.
        /// </summary>
        public static byte[] CommonObjectToByteArray(object geometry)
        {
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, geometry);
                return ms.ToArray();
            }
        }
        public static T ByteArrayToCommonObject<T>(byte[] data) where T : class
        {
            using (var ms = new MemoryStream(data)) return new BinaryFormatter().Deserialize(ms) as T;
        }
    }
}
