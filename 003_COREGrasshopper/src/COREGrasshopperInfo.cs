/*
 * Describes this plug-in assembly to Grasshopper through GH_AssemblyInfo overrides. Grasshopper
 * reads these properties to show the library's name, description, author details, license level,
 * version and icon.
 */
using System;
using System.Drawing;
using System.Reflection;
using Grasshopper.Kernel;
using Rhino.UI;

namespace CORE.Grasshopper
{
  public class COREGrasshopperInfo : GH_AssemblyInfo
  {
    public override string Name
    {
      get
      {
        return "PRIDALIN Toolbox";
      }
    }
    public override string Description
    {
      get
      {
        return "Provides tools for Excel interoperability, structural design, Grasshopper & Rhino data management, and more! ";
      }
    }

    public override GH_LibraryLicense AssemblyLicense
    {
        get
        {
            return GH_LibraryLicense.developer;
        }
    }
    public override string AuthorName
    {
      get
      {
        return "Sample Design Lab";
      }
    }
    public override string AssemblyVersion
    {
        get
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
    public override string AuthorContact
    {
      get
      {
        return "plugins@designlab.example";
      }
    }
    public override Bitmap Icon
    {
      get
      {
        return CORE.Grasshopper.Properties.Resources.TT_TOOLBOX_24X24;
      }
    }
  }
}
