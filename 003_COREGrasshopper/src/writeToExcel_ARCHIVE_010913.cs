/*
 * Grasshopper component that writes a text data tree into a worksheet of a running or newly
 * started Excel instance when Run is true. It can add an optional header row and header column,
 * and it reports results through a message list. SolveInstance reads every input, then validates
 * the sheet and the start positions. Next it attaches to Excel, selects or creates the sheet and
 * clears it. It writes the headers, then packs all branches into one two-dimensional array and
 * writes it with a single range call. The worksheet input is text. A numeric value selects a sheet
 * by index, while any other value selects or creates a sheet by name. The digit flag carries that
 * choice into every later write call.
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
  public class writeToExcel_ARCHIVE_010913 : GH_Component
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public writeToExcel_ARCHIVE_010913()
      : base("Write To Excel", "WriteXL",
          "Write Data to Excel",
          "PRIDALIN Toolbox", "Excel")
    {
    }
    /// <summary>
    /// Hidden exposure keeps the component off the ribbon panels. It is still registered, so
    /// definitions that already contain it can load it.
    /// </summary>
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // With the default false, nothing is written and the output only tells the user how to
      // enable the write.
      pManager.AddBooleanParameter("Run?", "R?", "Write data to Excel?", GH_ParamAccess.item, false);
      pManager[0].Optional = false;

        // Taken as text so that it can carry either a sheet number or a sheet name. The default
        // "1" parses as a number and selects the first sheet by index.
        pManager.AddTextParameter("Excel Worksheet", "[Ws]", "Number of the worksheet GH will write in.", GH_ParamAccess.item, "1");
        pManager[1].Optional = true;
        
        // Empty default lists mean that no header row or header column is written unless names are
        // supplied.
        pManager.AddTextParameter("Column Names", "[Cn]", "Names of the columns to be written in excel.", GH_ParamAccess.list, new List<string>());
        pManager[2].Optional = true;
        
        pManager.AddTextParameter("Row Names", "[Rn]", "Names of the rows to be written in excel.", GH_ParamAccess.list, new List<string>());
        pManager[3].Optional = true;
        
        // Start positions are 1-based. SolveInstance stops with an error when either one is below
        // 1.
        pManager.AddIntegerParameter("Column Start Position", "[Cs]", "Cell to start writing columns in.", GH_ParamAccess.item, 1);
        pManager[4].Optional = true;
        
        pManager.AddIntegerParameter("Row Start Position", "[Rs]", "Row to start writing columns in.", GH_ParamAccess.item, 1);
        pManager[5].Optional = true;
        
        // With the default true, each branch fills a row of the output array; false makes each
        // branch fill a column.
        pManager.AddBooleanParameter("Columnns or Rows?", "[C/R]", "Write data as Columns or Rows?  \nTrue = Rows, False = Columns", GH_ParamAccess.item, true);
        pManager[6].Optional = true;
        
        // Tree access keeps branches apart, so each branch maps to exactly one row or column of
        // the written range.
        pManager.AddTextParameter("Data to write into Columns", "Data", "Data Tree to write into columns. Each branch of the tree will be written as a column in excel.", GH_ParamAccess.tree);
        pManager[7].Optional = false;
    }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.Register_StringParam("User Messages", "Out", "Text output for errors, messages, debugging, etc.");
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
        // These locals start at the same defaults the inputs register, so an input that supplies
        // nothing leaves its default in place.
        bool run = false;
        int worksheetIndex = 0;
        string worksheetName = "1";
        List<string> columnNames = new List<string>();
        List<string> rowNames = new List<string>();
        int columnStart = 1;
        int rowStart = 1;
        bool writeRows = true;
        GH_Structure<GH_String> data = new GH_Structure<GH_String>();

        List<string> messages = new List<string>();

        Excel excel = new Excel();
        // digit records whether the worksheet text parsed as a number. It starts true and is
        // cleared only when the conversion below throws.
        bool digit = true;

        // When Run or the data tree cannot be read, the method returns before setting any output.
        if (!DA.GetData<bool>(0,ref run))
        {
            return;
        }

        DA.GetData<string>(1,ref worksheetName);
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

            try
            {
                worksheetIndex = (int)Math.Round(Convert.ToDouble(worksheetName));
            }
            catch(Exception e)
            {
                digit = false;
            }
            // Only numeric input is range-checked; name mode skips this test. So "0" or "-1" is
            // rejected, while "Sheet0" is accepted as a sheet name.
            if (digit && worksheetIndex < 1)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error - worksheet index out of range. Provide an integer greater than 0.");
                messages.Add("Error - worksheet index out of range. Provide an integer greater than 0.");
                DA.SetDataList(0, messages); excel.release();
                return;
            }
            if (columnStart < 1)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Column Start must be greater than one.");
                messages.Add("Column Start must be greater than one.");
                DA.SetDataList(0, messages); excel.release();
                return;
            }
            if (rowStart < 1)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Row Start must be greater than one.");
                messages.Add("Row Start must be greater than one.");
                DA.SetDataList(0, messages); excel.release();
                return;
            }

            // The inner try attaches to an Excel instance that is already running. If that throws,
            // a new visible instance is started. Only a failure of that second attempt reaches the
            // outer catch and stops the run.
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
                excel.release();
                return;
            }

            // In index mode a missing sheet is an error that ends the run. In name mode, a failed
            // activation creates a sheet with that name instead.
            if (digit)
            {
                try
                {
                    excel.activateWorksheet(worksheetIndex);
                }
                catch (Exception e)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error - The specified worksheet index does not exist.  Adjust your numeric input or provide a string.");
                    messages.Add("Error - The specified worksheet index does not exist.  Adjust your numeric input or provide a string.");
                    messages.Add("Error: " + e.ToString());
                    DA.SetDataList(0, messages);
                    excel.release();
                    return;
                }
            }
            else
            {
                try
                {
                    excel.activateWorksheet(worksheetName);
                }
                catch(Exception)
                {
                    excel.newWorksheet(worksheetName);
                }
            }

            // The clear runs on the sheet that was just activated. It happens before any header or
            // data write, so those writes land on the cleared sheet.
            excel.clearWorksheetData();

            // Each of these becomes 1 when a header row or header column is written. They are used
            // further down to shift the data start past those headers.
            int columnInc = 0, rowInc = 0;

            // When both header lists exist, the column names start one column to the right and the
            // row names one row down, so neither uses the shared start cell. With both starts at
            // 1, column names go into row 1 from column 2, and row names go into column 1 from row
            // 2.
            if (columnNames.Count != 0)
            {
                columnInc = 1;
                if (rowNames.Count != 0)
                {
                    if (digit)
                    { excel.writeRow(worksheetIndex, rowStart, columnStart + 1, columnNames); }
                    else
                    { excel.writeRow(worksheetName, rowStart, columnStart + 1, columnNames); }
                }
                else
                {
                    if (digit)
                    { excel.writeRow(worksheetIndex, rowStart, columnStart, columnNames); }
                    else
                    { excel.writeRow(worksheetName, rowStart, columnStart, columnNames); }
                }
            }

            if (rowNames.Count != 0)
            {
                rowInc = 1;
                if (columnNames.Count != 0)
                {
                    if (digit)
                    { excel.writeColumn(worksheetIndex, columnStart,rowStart + 1, rowNames);}
                    else
                    { excel.writeColumn(worksheetName, columnStart,rowStart + 1, rowNames);}
                    
                }
                else
                {
                    if (digit)
                    { excel.writeColumn(worksheetIndex, columnStart, rowStart, rowNames); }
                    else
                    { excel.writeColumn(worksheetName, columnStart, rowStart, rowNames); }
                }
            }

            // A header row pushes the data down one row, and a header column pushes it right one
            // column. In the example above, the data then begins at column 2, row 2.
            columnStart += rowInc;
            rowStart += columnInc;

            // The two branches differ only in the array's orientation. Here the array is sized
            // [longest branch, branch count], so branch i fills array column i.
            if (!writeRows)
            {
                // len is the length of the longest branch; shorter branches leave their trailing
                // array cells null. Example: branches {a, b, c} and {d} give a 3 by 2 array whose
                // second column holds d, null, null.
                int len = 0;
                foreach (List<GH_String> l in data.Branches)
                {
                    if (l.Count > len) { len = l.Count; }
                }
                object[,] val_array;

                val_array = new object[len,data.Branches.Count];


                for (int i = 0; i < data.Branches.Count; i++)
                {
                    int j = 0;
                    while (j < data.Branches[i].Count)
                    {
                        try
                        {
                           // A null item in the tree makes .Value throw NullReferenceException,
                           // and the first catch stores an empty string instead. Any other
                           // exception only adds a warning, leaves that cell null, and the loop
                           // moves on to the next item.
                           val_array[j, i] = data.Branches[i][j].Value;
                        }
                        catch (NullReferenceException e)
                        {
                          val_array[j, i] = "";
                        }
                        catch (Exception e)
                        {
                            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Something went wrong while writing data to excel.  Runtime Error: " + e.ToString());
                        }
                        j++;
                    }
                }
                try
                {
                    // The whole array goes out in one writeRange call, starting at columnStart and
                    // rowStart after the header shift.
                    if (digit)
                    { excel.writeRange(worksheetIndex, columnStart, rowStart, val_array); }
                    else
                    { excel.writeRange(worksheetName, columnStart, rowStart, val_array); }
                }
                catch(Exception e)
                {
                    // A failed range write returns with its message and skips the success message
                    // further down.
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Something went wrong while writing data to excel.  Runtime Error: " + e.ToString());
                    messages.Add("Something went wrong while writing data to excel.  Runtime Error: " + e.ToString());
                    DA.SetDataList(0, messages); excel.release();
                    return;
                }
            }

            else
            {
                // Here the array is sized [branch count, longest branch], so branch i fills array
                // row i. Cells are filled, and null items defaulted, exactly as in the column case
                // above.
                int len = 0;
                foreach (List<GH_String> l in data.Branches)
                {
                    if (l.Count > len) { len = l.Count; }
                }
                object[,] val_array;

                val_array = new object[data.Branches.Count, len];

                for (int i = 0; i < data.Branches.Count; i++)
                {
                    int j = 0;
                    while (j < data.Branches[i].Count)
                    {
                        try
                        {
                            val_array[i, j] = data.Branches[i][j].Value;
                        }
                        catch (NullReferenceException e)
                        {
                            val_array[i, j] = "";
                        }
                        catch (Exception e)
                        {
                            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Something went wrong while writing data to excel.  Runtime Error: " + e.ToString());
                        }
                        j++;
                    }
                }
                try
                {
                    if (digit)
                    { excel.writeRange(worksheetIndex, columnStart, rowStart, val_array); }
                    else
                    { excel.writeRange(worksheetName, columnStart, rowStart, val_array); }
                }
                catch (Exception e)
                {
                    this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Something went wrong while writing data to excel.  Runtime Error: " + e.ToString());
                    messages.Add("Something went wrong while writing data to excel.  Runtime Error: " + e.ToString());
                    DA.SetDataList(0, messages); excel.release();
                    return;
                }
            }

            // Added even when a cell value raised a warning; a failed range write has returned above.
            messages.Add("Data successfully written to excel!");
            excel.release();
        }
        else
        {
            // With Run false, Excel is never attached. The wrapper is only released, and the
            // output holds the hint to set R? to true.
            this.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Set 'R?' to true to write data in excel.");
            excel.release();

            messages.Add("Set 'R?' to true to write data in excel.");   
        }
        // The message list is set here for the success path and the not-run path. Each failure
        // path above sets it itself before returning.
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
    /// The GUID identifies this component in saved definitions. Changing it stops existing files
    /// from finding the component.
    /// </summary>
    public override Guid ComponentGuid
    {
      get { return new Guid("3EC4B31F-90BF-4504-BA42-CCC6024FA634"); }
    }
  }
}
