/*
 * Reports a type name for one input curve, plus whether it is planar and whether it is closed.
 * SolveInstance reads the curve, picks the name from a chain of RhinoCommon shape tests and writes
 * the three outputs in the order they were registered.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;

namespace CORE.Grasshopper
{
    public class CurveType : GH_Component
    {
        #region Constructor
        public CurveType()
            : base("Curve Type", "CT", "returns a string with the curve type of the input curve. For splines, polycurves and other types, it returns 'Curve'", "TT Toolbox", "TT Tools")
        {
        }
        #endregion

        #region Inputs and outputs

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Curve", "C", "Curve to evaluate", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("CurveType", "T", "Curve Type as String", GH_ParamAccess.item);
            pManager.AddBooleanParameter("isPlanar", "P", "True if curve is planar", GH_ParamAccess.item);
            // Outputs are set by index in SolveInstance, so this order (name 0, planar 1, closed
            // 2) must match the SetData calls there.
            pManager.AddBooleanParameter("isClosed", "C", "True if curve is closed", GH_ParamAccess.item);
        }
        #endregion

        #region Exposure Override

        public override GH_Exposure Exposure
        {
            // Hidden exposure keeps the component out of the toolbar panels.
            get { return GH_Exposure.hidden; }
        }
        #endregion
        #region Solution

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string crvType = null;
            Curve crvIn = null;

            // With no curve on input 0 the method returns before any SetData call, so all three
            // outputs stay empty.
            if (!DA.GetData(0, ref crvIn)) return;

            // Order matters: the first matching test wins, so a curve passing several tests gets
            // the earlier name. A circle also passes the arc test, so it is tested first.
            if (crvIn.IsCircle() == true)
            {
                crvType = "Circle";
            }
            else if (crvIn.IsArc() == true)
            {
                crvType = "Arc";
            }
            else if (crvIn.IsEllipse() == true)
            {
                crvType = "Ellipse";
            }
            else if (crvIn.IsLinear() == true)
            {
                crvType = "Line";
            }
            else if (crvIn.IsPolyline() == true)
            {
                crvType = "Polyline";
            }
            else
            {
                // Anything that fails all five tests gets the generic name.
                crvType = "Curve";
            }

            DA.SetData(0, crvType);
            // Planarity and closure are read from the input curve whatever name was picked, so a
            // closed polyline reports "Polyline" with isClosed true.
            DA.SetData(1, crvIn.IsPlanar());
            DA.SetData(2, crvIn.IsClosed);
        }
        #endregion

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Uilities_Curve_Type;
            }
        }

        #region Custom UI
        public override Guid ComponentGuid
        {
            // Grasshopper identifies the component in saved definitions by this GUID, so changing
            // it stops files that use the component from finding it.
            get { return new Guid("{5a96f212-13df-4977-a5e7-4d87f6b10fa4}"); }
        }
        #endregion
    }

}
