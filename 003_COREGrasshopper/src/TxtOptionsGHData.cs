/*
 * Wraps an Options_text value in GH_Goo so that dashboard text settings pass between components as
 * one item. On the canvas the item shows as "Text Options".
 */
using System;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using Rhino;
using Rhino.Geometry;

namespace CORE.Grasshopper
{
  class TxtOptionsGHData : GH_Goo<Options_text>
  {
    /// <summary>
    /// Each call makes a separate wrapper and assigns it this wrapper's Value. Whether that Value
    /// is shared or copied follows from how Options_text is declared.
    /// </summary>
    public override IGH_Goo Duplicate()
    {
      TxtOptionsGHData text = new TxtOptionsGHData();
      text.Value = this.Value;
      return text;
    }
    public override bool IsValid
    {
      get
      {

        var titleColor = Value.Color_title;
        return false;
      }
    }

    public override string ToString()
    {
      return "Text Options";
    }
    public override string TypeDescription
    {
      get { return "Option_Text GH_Goo Object to hold data"; }
    }

    public override string TypeName
    {
      get { return "CORE.Grasshopper Dashboard Text Options"; }
    }
  }
}
