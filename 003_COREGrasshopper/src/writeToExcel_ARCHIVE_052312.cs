/*
 * Grasshopper component that writes a text data tree into a numbered worksheet of a running or
 * newly started Excel instance when Run is true. It can add an optional header row and header
 * column, and it reports results as a message list. SolveInstance validates the sheet number and
 * the start positions, then attaches to Excel. It selects the sheet, or creates one named after
 * the number, and clears it. After writing the headers, it writes each branch with its own
 * writeRow or writeColumn call. A failed branch write adds messages and the loop continues, so one
 * bad branch does not stop the others.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;

using CORE.Library.Office;

namespace CORE.Grasshopper
{
  public class writeToExcel_ARCHIVE_052312 : GH_Component
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public writeToExcel_ARCHIVE_052312()
      : base("Write To Excel", "WriteXL",
          "Write Data to Excel",
          "PRIDALIN", "Excel")
    {
    }
    /// <summary>
    /// Hidden exposure keeps the component off the ribbon panels while it stays registered for
    /// definitions that already use it.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("Run?", "R?", "Write data to Excel?", GH_ParamAccess.item, false);
      pManager[0].Optional = false;

        // The worksheet is an integer here, so sheets are always addressed by number. Name mode
        // does not exist in this component.
        pManager.AddIntegerParameter("Excel Worksheet Number", "[Ws]", "Number of the worksheet GH will write in.", GH_ParamAccess.item, 1);
        pManager[1].Optional = true;
        
        pManager.AddTextParameter("Column Names", "[Cn]", "Names of the columns to be written in excel.", GH_ParamAccess.list, new List<string>());
        pManager[2].Optional = true;
        
        pManager.AddTextParameter("Row Names", "[Rn]", "Names of the rows to be written in excel.", GH_ParamAccess.list, new List<string>());
        pManager[3].Optional = true;
        
        pManager.AddIntegerParameter("Column Start Position", "[Cs]", "Cell to start writing columns in.", GH_ParamAccess.item, 1);
        pManager[4].Optional = true;
        
        pManager.AddIntegerParameter("Row Start Position", "[Rs]", "Row to start writing columns in.", GH_ParamAccess.item, 1);
        pManager[5].Optional = true;
        
        // With the default true, each branch becomes one sheet row; false writes each branch as
        // one column.
        pManager.AddBooleanParameter("Columnns or Rows?", "[C/R]", "Write data as Columns or Rows?  \nTrue = Rows, False = Columns", GH_ParamAccess.item, true);
        pManager[6].Optional = true;
        
        pManager.AddTextParameter("Data to write into Columns", "Data", "Data Tree to write into columns. Each branch of the tree will be written as a column in excel.", GH_ParamAccess.tree);
        pManager[7].Optional = false;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.Register_StringParam("User Messages", "Out", "Text output for errors, messages, debugging, etc.");
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
        // The locals mirror the registered defaults, so inputs left unset keep those values.
        bool run = false;
        int worksheet = 1;
        List<string> columnNames = new List<string>();
        List<string> rowNames = new List<string>();
        int columnStart = 1;
        int rowStart = 1;
        bool writeRows = true;
        GH_Structure<GH_String> data = new GH_Structure<GH_String>();

        List<string> messages = new List<string>();

        Excel excel = new Excel();

        // When Run or the data tree cannot be read, the method returns without setting any output.
        if (!DA.GetData<bool>(0,ref run))
        {
            return;
        }

        DA.GetData<int>(1,ref worksheet);
        DA.GetDataList<string>(2,columnNames);
        DA.GetDataList<string>(3,rowNames);
        DA.GetData<int>(4,ref columnStart);
        DA.GetData<int>(5,ref rowStart);
        DA.GetData<bool>(6,ref writeRows);
        if (!DA.GetDataTree<GH_String>(7,out data))
        {
            return;
        }

        if (run)
        {
            // All three range checks run before Excel is contacted, so out-of-range numbers stop
            // the run without attaching to any instance.
            if (worksheet < 1)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Worksheet index must be greater than one.");
                messages.Add("Worksheet index must be greater than one.");
                DA.SetDataList(0, messages);
                return;
            }
            if (columnStart < 1)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Column Start must be greater than one.");
                messages.Add("Column Start must be greater than one.");
                DA.SetDataList(0, messages);
                return;
            }
            if (rowStart < 1)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Row Start must be greater than one.");
                messages.Add("Row Start must be greater than one.");
                DA.SetDataList(0, messages);
                return;
            }

            // The inner try attaches to a running Excel instance and falls back to starting a new
            // visible one. Only a failure of that fallback reaches the outer catch.
            try 
            {
                try
                {
                    excel.initRunning();
                }
                catch(Exception e)
                {excel.initNewVisible();}
            }
            catch (Exception e)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Could not open excel.  Try opening excel manually and running this component again.");
                messages.Add("Could not open excel. Try opening excel manually and running this component again.");
                messages.Add("Error: " + e.ToString());
                DA.SetDataList(0, messages);
                return;
            }

            // If activating sheet N throws, a sheet named with the text of N is created instead.
            // For example, worksheet 5 in a three-sheet workbook adds a sheet named "5". Only a
            // failure of that creation reaches the outer catch.
            try
            {
                try
                {
                    excel.activateWorksheet(worksheet);
                }
                catch (Exception e)
                {
                    excel.newWorksheet(worksheet.ToString());
                }
            }
            catch (Exception e)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "An error occured while trying to create or activate the worksheet. Try using the default value or adjusting your input.");
                messages.Add("An error occured while trying to create or activate the worksheet. Try using the default value or adjusting your input.");
                messages.Add("Error: " + e.ToString());
                DA.SetDataList(0, messages);
                return;
            }

            // Clearing happens on the sheet just activated, before any header or data is written
            // to it.
            excel.clearWorksheetData();

            // Each of these becomes 1 when a header row or header column is written, and they
            // later shift the data start past it.
            int columnInc = 0, rowInc = 0;

            // When both header lists exist, the column names move one column right and the row
            // names one row down, leaving the start cell free. With both starts at 1, column names
            // begin at row 1, column 2, and row names begin at column 1, row 2.
            if (columnNames.Count != 0)
            {
                columnInc = 1;
                if (rowNames.Count != 0)
                {
                    excel.writeRow(worksheet, rowStart, columnStart + 1, columnNames);
                }
                else
                {
                    excel.writeRow(worksheet, rowStart, columnStart, columnNames);
                }
            }

            if (rowNames.Count != 0)
            {
                rowInc = 1;
                if (columnNames.Count != 0)
                {
                    excel.writeColumn(worksheet, columnStart, rowStart + 1, rowNames);
                }
                else
                {
                    excel.writeColumn(worksheet, columnStart, rowStart, rowNames);
                }
            }

            // A header row moves the data down one row and a header column moves it right one
            // column. With both headers and starts of 1, data begins at column 2, row 2.
            columnStart += rowInc;
            rowStart += columnInc;

            // Each branch is turned into its own string list and written on its own. Branch i goes
            // to row rowStart + i, starting at columnStart. With rowStart 2, branches 0 and 1 land
            // on rows 2 and 3.
            if (writeRows)
            {
                for (int i = 0; i < data.Branches.Count; i++)
                {
                    List<string> toExcel = new List<string>();
                    foreach (GH_String j in data.Branches[i])
                    {
                        try
                        {
                            // A null item throws NullReferenceException on .Value and becomes an
                            // empty string. Any other exception adds a warning and drops that item
                            // from the list, so later items in the row shift left by one.
                            toExcel.Add(j.Value);
                        }
                        catch (NullReferenceException e)
                        {
                            toExcel.Add("");
                        }
                        catch (Exception e)
                        {
                            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Runtime Error: " + e.ToString());
                        }
                    }

                    // A failed row write records the branch index and the exception text. The loop
                    // then continues with the next branch.
                    try
                    {
                        excel.writeRow(worksheet, rowStart + i, columnStart, toExcel);
                    }
                    catch (Exception e)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "An error occured while writing row " + i.ToString());
                        messages.Add("An error occured while writing row " + i.ToString());
                        messages.Add("Error at row " + i.ToString() + " :" + e.ToString());
                    }
                }
            }

            else
            {
                // Branch i goes to column columnStart + i, starting at rowStart. Items are
                // converted as in the row case above.
                for (int i = 0; i < data.Branches.Count; i++)
                {
                    List<string> toExcel = new List<string>();
                    foreach (GH_String j in data.Branches[i])
                    {
                        try
                        {
                            toExcel.Add(j.Value);
                        }
                        catch (NullReferenceException e)
                        {
                            toExcel.Add("");
                        }
                        catch (Exception e)
                        {
                            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Runtime Error: " + e.ToString());
                        }
                    }

                    // A failed column write is logged with its branch index, and the remaining
                    // branches are still written.
                    try
                    {
                        excel.writeColumn(worksheet, columnStart + i, rowStart, toExcel);
                    }
                    catch(Exception e)
                    {
                        this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "An error occured while writing column " + i.ToString());
                        messages.Add("An error occured while writing column " + i.ToString());
                        messages.Add("Error at column " + i.ToString() + " :" + e.ToString());
                    }
                }
            }

            // The success line is added after the loop whatever the individual writes reported, so
            // any per-branch error messages appear above it in the list.
            messages.Add("Data successfully written to excel!");
        }
        else
        {
            // With Run false, no runtime message is raised. The hint appears only in the output
            // list.
            messages.Add("Set 'R?' to true to write data in excel.");   
        }
        DA.SetDataList(0,messages);
      return;
    }
    protected override Bitmap Icon
    {
      get
      {
        return CORE.Grasshopper.Properties.Resources.Excel_Write_Old;
      }

    }

    /// <summary>
    /// The GUID identifies this component in saved definitions, so it must stay fixed for existing
    /// files to load it.
    /// </summary>
    public override Guid ComponentGuid
    {
      get { return new Guid("{795d9aa8-0079-4f38-9ed3-525af5752920}"); }
    }
  }
}
