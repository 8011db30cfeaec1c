/*
 * Reads one Excel worksheet into Grasshopper as two data trees, one branch per column and one per
 * row, plus a list of user messages. When Run is true it either attaches to a running Excel
 * instance, if no file path is given, or opens the given file invisibly, then reads the sheet by
 * index or by name depending on whether the worksheet text parses as a number. Each failure writes
 * its message to the first output and returns early, first closing an instance this component
 * opened and releasing the Excel wrapper. Cells whose text is "null" come out as real nulls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using CORE.Library.Office;

namespace CORE.Grasshopper
{
    public class readExcelSheet_ARCHIVE032113 : global::Grasshopper.Kernel.GH_Component
    {
        public readExcelSheet_ARCHIVE032113()
            : base("Read Excel Sheet", "ReadXL", "Read data from an Excel worksheet", "TT Toolbox", "Excel")
        {
        }

        public override global::Grasshopper.Kernel.GH_Exposure Exposure
        {
            // Hidden exposure keeps the component off the toolbar while existing definitions can
            // still load it by its id.
            get { return global::Grasshopper.Kernel.GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(global::Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            // Run must be supplied; without it the solve returns at once and every output stays
            // empty.
            pManager.AddBooleanParameter("Run?", "R?", "Read data from Excel?", global::Grasshopper.Kernel.GH_ParamAccess.item);
            pManager[0].Optional = false;

            // Leaving the path unset is what selects the running instance below.
            pManager.AddTextParameter("File Path", "[Fp]", "Path to the excel file to open.  If none is provided, the open workbook will be read.", global::Grasshopper.Kernel.GH_ParamAccess.item);
            pManager[1].Optional = true;

            // The "1" default makes an unconnected worksheet input read the first sheet by index.
            pManager.AddTextParameter("Worksheet", "[Ws]", "Provide a one-based worksheet index or a worksheet name.", global::Grasshopper.Kernel.GH_ParamAccess.item, "1");
            pManager[2].Optional = true;

        }

        protected override void RegisterOutputParams(global::Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            // Out repeats the texts raised as runtime messages, so other components can read them
            // as data.
            pManager.Register_StringParam("User Messages", "Out", "Text output for errors, messages, debugging, etc.");
            pManager.Register_GenericParam("Columns", "C", "Data formatted in columns");
            pManager.Register_GenericParam("Rows", "R", "Data formatted in rows");
        }

        protected override void SolveInstance(global::Grasshopper.Kernel.IGH_DataAccess DA)
        {
            bool run = false;
            string filepath = null;
            int wsIndex = 0;
            string wsName = "1";
            List<string> userMessages = new List<string>();

            global::Grasshopper.DataTree<object> columns = new global::Grasshopper.DataTree<object>();
            global::Grasshopper.DataTree<object> rows = new global::Grasshopper.DataTree<object>();

            Excel Excel = new Excel();
            // If readSheet leaves this 0 by 0 array unchanged, the column and row loops run zero
            // times and both trees stay empty.
            string[,] data = new string[0, 0];
            // Records whether an existing instance is in use, so cleanup closes only an instance
            // this component opened itself.
            bool useOpenInstance = false;
            // Stays true unless parsing the worksheet text throws.
            bool isInt = true;

            if (!DA.GetData(0, ref run)) return;
            // The file path and worksheet are optional, so their results are not checked; filepath
            // stays null when nothing is connected.
            DA.GetData(1, ref filepath);
            DA.GetData(2, ref wsName);

            if (run)
            {
                // First see if we'll read from the open excel instance or a new one.
                if (filepath == null)
                {
                    try
                    {
                        // Any exception here is reported as no open instance; nothing has been
                        // opened yet, so the message is written and the solve returns without
                        // cleanup.
                        Excel.initRunning();
                    }
                    catch (Exception)
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Could not find an open instance of Excel.  Open a file or specify a file path.");
                        // Output Messages
                        userMessages.Add("Could not find an open instance of Excel.  Open a file or specify a file path.");
                        DA.SetDataList(0, userMessages);
                        return;
                    }
                    useOpenInstance = true;
                }
                else // Open a new instance of excel 
                {
                    // Testing for the file first gives a wrong path its own message before
                    // openInvisible is tried.
                    if (File.Exists(filepath))
                    {
                        try
                        {
                            Excel.openInvisible(filepath);
                        }
                        catch (Exception)
                        {
                            this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Error opening specified Excel file.  Make sure path is correct and that the file is a valid excel file.");
                            userMessages.Add("Error opening specified Excel file.  Make sure path is correct and that the file is a valid excel file.");
                            DA.SetDataList(0, userMessages);
                            return;
                        }
                    }
                    else
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "The specified file does not exist.  Check the path and file name.");
                        userMessages.Add("The specified file does not exist.  Check the path and file name.");
                        DA.SetDataList(0, userMessages);
                        return;
                    }
                }

                try
                {
                    wsIndex = (int)Math.Round(Convert.ToDouble(wsName));
                }
                catch (Exception)
                {
                    isInt = false;
                }

                // reading the sheet as an index value is easier, but users might use names so handle that by converting to int when possible
                if (isInt)
                {
                    try
                    {
                        // The two specific exception handlers must come before the general one,
                        // since C# rejects a catch of Exception placed ahead of a narrower type.
                        Excel.readSheet(wsIndex, ref data);
                    }
                    catch (NullReferenceException)
                    {
                        // A NullReferenceException from readSheet is reported as an empty sheet
                        // and raised only as a warning; the other two read failures are raised as
                        // errors.
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "Error opening the specified worksheet.  There is no data in the sheet.");
                        userMessages.Add("Error opening the specified worksheet.  There is no data in the sheet.");
                        DA.SetDataList(0, userMessages);
                        // Close the instance if a new one was opened
                        if (useOpenInstance == false)
                        {
                            Excel.close();
                            Excel.release();
                        }
                        // Release runs on every early exit, after close when this component opened
                        // the file.
                        Excel.release();
                        return;
                    }
                    catch (InvalidCastException)
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Error opening the specified worksheet.  The data format in the sheet is causing trouble.  Try something a bit more structured.");
                        userMessages.Add("Error opening the specified worksheet.  The data format in the sheet is causing trouble.  Try something a bit more structured.");
                        DA.SetDataList(0, userMessages);
                        // Close the instance if a new one was opened
                        if (useOpenInstance == false)
                        {
                            Excel.close();
                            Excel.release();
                        }
                        Excel.release();
                        return;
                    }
                    catch (Exception)
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Error opening the specified worksheet.  Make sure the sheet exists.");
                        userMessages.Add("Error opening the specified worksheet.  Make sure the sheet exists.");
                        DA.SetDataList(0, userMessages);
                        // Close the instance if a new one was opened
                        if (useOpenInstance == false)
                        { 
                            Excel.close();
                            Excel.release();
                        }
                        Excel.release();
                        return;
                    }
                }
                else
                {
                    try
                    {
                        // Lookup by name uses the same three handlers, messages and cleanup as the
                        // index path.
                        Excel.readSheet(wsName, ref data);
                    }
                    catch (NullReferenceException)
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "Error opening the specified worksheet.  There is no data in the sheet.");
                        userMessages.Add("Error opening the specified worksheet.  There is no data in the sheet.");
                        DA.SetDataList(0, userMessages);
                        // Close the instance if a new one was opened
                        if (useOpenInstance == false)
                        {
                            Excel.close();
                            Excel.release();
                        }
                        Excel.release();
                        return;
                    }
                    catch (InvalidCastException)
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Error opening the specified worksheet.  The data format in the sheet is causing trouble.  Try something a bit more structured.");
                        userMessages.Add("Error opening the specified worksheet.  The data format in the sheet is causing trouble.  Try something a bit more structured.");
                        DA.SetDataList(0, userMessages);
                        // Close the instance if a new one was opened
                        if (useOpenInstance == false)
                        {
                            Excel.close();
                            Excel.release();
                        }
                        Excel.release();
                        return;
                    }
                    catch (Exception)
                    {
                        this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Error opening the specified worksheet.  Make sure the sheet exists.");
                        userMessages.Add("Error opening the specified worksheet.  Make sure the sheet exists.");
                        DA.SetDataList(0, userMessages);
                        // Close the instance if a new one was opened
                        if (useOpenInstance == false)
                        { 
                            Excel.close();
                            Excel.release();
                        }
                        Excel.release();
                        return;
                    }
                }

                // Format the columns
                for (int i = 1; i <= data.GetLength(1); i++)
                {
                    // Columns are numbered from 1 up to data.GetLength(1) and passed to readColumn
                    // by that one-based number; each becomes branch {i}, so the first column lands
                    // in {1}, not {0}.
                    List<string> column = new List<string>();
                    List<object> cleanColumn = new List<object>();
                    global::Grasshopper.Kernel.Data.GH_Path path = new global::Grasshopper.Kernel.Data.GH_Path(i);

                    Excel.readColumn(ref data, i, ref column);

                    for (int j = 0; j < column.Count; j++)
                    {
                        // Cells holding the literal text "null" become real nulls, so each branch
                        // keeps one entry per cell read.
                        if (column[j] == "null")
                        {
                            cleanColumn.Add(null);
                        }
                        else
                        {
                            cleanColumn.Add(column[j]);
                        }
                    }
                    columns.AddRange(cleanColumn, path);
                }

                // Format the Rows
                for (int i = 1; i <= data.GetLength(0); i++)
                {
                    // Rows follow the same scheme using data.GetLength(0), with row i going to
                    // branch {i}.
                    List<string> row = new List<string>();
                    List<object> cleanRow = new List<object>();
                    global::Grasshopper.Kernel.Data.GH_Path path = new global::Grasshopper.Kernel.Data.GH_Path(i);

                    Excel.readRow(ref data, i, ref row);

                    for (int j = 0; j < row.Count; j++)
                    {
                        if (row[j] == "null")
                        {
                            cleanRow.Add(null);
                        }
                        else
                        {
                            cleanRow.Add(row[j]);
                        }
                    }
                    rows.AddRange(cleanRow, path);
                }

                // The column and row outputs are set only after a full read; every early return
                // leaves them empty.
                DA.SetDataTree(1, columns);
                DA.SetDataTree(2, rows);

                // Close the instance if a new one was opened
                if (useOpenInstance == false)
                { 
                    // A file opened here is closed after the data is set; an attached instance is
                    // left open.
                    Excel.close();
                }
                Excel.release();
            }
            else
            {
                // With Run false nothing is opened or read; the hint goes both to the runtime
                // messages and to the Out list.
                this.AddRuntimeMessage(global::Grasshopper.Kernel.GH_RuntimeMessageLevel.Warning, "Set 'R?' to true to read data from excel.");
                userMessages.Add("Set 'R?' to true to read data from excel.");
            }

            // Output the messages & data
            DA.SetDataList(0, userMessages);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return CORE.Grasshopper.Properties.Resources.Excel_Read;
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this id, so it must stay fixed.
            get { return new Guid("{d16aa3b4-59fa-4cf7-a06b-8fbbe0db9582}"); }
        }
    }
}
