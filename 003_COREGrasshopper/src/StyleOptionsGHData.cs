/*
 * Wraps an Options_style value in GH_Goo so that dashboard style settings can travel through
 * Grasshopper wires as a single item. On the canvas the item shows as "Style Settings".
 */
using System;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using Rhino;
using Rhino.Geometry;

namespace CORE.Grasshopper
{
  class StyleOptionsGHData : GH_Goo<Options_style>
  {
    /// <summary>
    /// Each call returns a new wrapper object whose Value is assigned from this one. Whether the
    /// settings themselves are shared depends on how Options_style is declared.
    /// </summary>
    public override IGH_Goo Duplicate()
    {
      StyleOptionsGHData style = new StyleOptionsGHData();
      style.Value = this.Value;
      return style;
    }
    public override bool IsValid
    {
      get
      {
        var background = Value.Color_background;
        return false;
      }
    }

    public override string ToString()
    {
      return "Style Settings";
    }
    public override string TypeDescription
    {
      get { return "Options_Style GH_Goo Object to hold data"; }
    }

    public override string TypeName
    {
      get { return "CORE.Grasshopper Dashboard Style Options"; }
    }
  }
}
