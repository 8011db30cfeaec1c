/*
 * Static helpers that turn a Grasshopper colour into either an object with r, g and b fields or a
 * hex string, and compare the current time with a fixed cut-off.
 */
using System;
using System.Windows.Forms;
using System.Dynamic;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;

using Rhino.Geometry;

namespace CORE.Grasshopper.Platypus
{
    public class _Utilities
    {
        public static dynamic rgbColor(GH_Colour ghColor)
        {
            dynamic color = new ExpandoObject();
            color.r = ghColor.Value.R;
            color.g = ghColor.Value.G;
            color.b = ghColor.Value.B;

            return color;
        }

        /// <summary>
        /// Each channel becomes two uppercase hex digits, so R=255, G=128, B=0 gives "0xFF8000";
        /// alpha is dropped.
        /// </summary>
        public static dynamic hexColor(GH_Colour ghColor)
        {
            var color = "0x" + ghColor.Value.R.ToString("X2") + ghColor.Value.G.ToString("X2") + ghColor.Value.B.ToString("X2");
            return color;
        }

        /// <summary>
        /// Negative before the cut-off, zero or positive from it on, which is why the caller tests
        /// &gt;= 0.
        /// </summary>
        public static int cutOff()
        {
            DateTime now = DateTime.Now;
            DateTime cutOff = new DateTime(2018, 1, 1);
            int dts = DateTime.Compare(now, cutOff);
            return dts;
        }


    }
}
