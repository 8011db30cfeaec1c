/*
 * Looks up the Rhino document name of one geometry item at a time. The input must be referenced
 * from the document; its reference id is turned into an object reference, and the object's
 * attribute name is written out as text. Geometry that is not referenced, or an id with no
 * matching document object, gives a warning and no output. The component is hidden from the
 * toolbar, and its fixed id lets existing definitions still load it.
 */
using System;
using System.Drawing;

namespace CORE.Grasshopper
{
    public class GetRhinoObjectName_ARCHIVE030513 : global::Grasshopper.Kernel.GH_Component
    {
        public GetRhinoObjectName_ARCHIVE030513()
          : base("Get Geometry Names", "GeoNames",
              "Gets the name of any rhino object",
              "TT Toolbox", "TT Tools")
        {
        }

        protected override void RegisterInputParams(global::Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // Item access makes SolveInstance run once per incoming geometry item, so a list of
            // geometry gives one solve, and at most one name, per item.
            pManager.AddGeometryParameter("Geometry", "G", "Input geometry", global::Grasshopper.Kernel.GH_ParamAccess.item);
            pManager[0].Optional = false;
        }

        protected override void RegisterOutputParams(global::Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Geometry Names", "N", "Names of the input geometry", global::Grasshopper.Kernel.GH_ParamAccess.item);
        }

        public override global::Grasshopper.Kernel.GH_Exposure Exposure
        {
            get { return global::Grasshopper.Kernel.GH_Exposure.hidden; }
        }

        protected override void SolveInstance(global::Grasshopper.Kernel.IGH_DataAccess DA)
        {
            global::Grasshopper.Kernel.Types.IGH_GeometricGoo geo = null;
            // When no data arrives or the item is null, the solve ends with nothing written, so
            // that item gets no name.
            if (!DA.GetData(0, ref geo)) return;
            if (geo == null) return;

            // Check if it is referenced geometry
            if (!geo.IsReferencedGeometry)
            {
                // Geometry made inside Grasshopper has no document object behind it, so there is
                // no name to read and only a warning is raised.
                AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "Geometry is not referenced and therefore doesn't have a name.");
            }
            else
            {
                // Get the geometry guid
                Guid id = geo.ReferenceID;

                // Check geometry object for info
                Rhino.DocObjects.ObjRef obj = new Rhino.DocObjects.ObjRef(id);
                // When no document object matches the id, the component warns and returns before
                // any output is set.
                if (obj.Object() == null)
                {
                    AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "Referenced geometry was not found in the document.");
                    return;
                }

                // Pull the name
                string name = obj.Object().Attributes.Name;

                DA.SetData(0, name);
            }
        }

        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this id, so it must not change.
            get { return new Guid("5C5B8294-A5FD-4C99-AF6A-D531272BAEBB"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Utilities_Get_Geometry_Names_Old;
            }
        }
    }
}
