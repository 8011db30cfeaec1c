using System;
using System.Collections.Generic;
using System.Linq;
using XL = Microsoft.Office.Interop.Excel;

namespace CORE.Library.Office
{
    /// <summary>
    /// Drives an Excel application: attaches to the running instance, starts a visible one or opens a
    /// file in an invisible one, then reads and writes worksheets. Rows, columns and worksheet indices
    /// are one-based; a worksheet is given by its number or by its name.
    /// </summary>
    public class Excel
    {
        private XL.Application app;
        private XL.Workbook workbook;

        /// <summary>Attaches to the running Excel; throws when none is open.</summary>
        public void initRunning()
        {
            app = XL.Application.GetActiveInstance();
            workbook = app.ActiveWorkbook ?? app.AddWorkbook();
        }

        /// <summary>Starts a new, visible Excel with an empty workbook.</summary>
        public void initNewVisible()
        {
            app = new XL.Application();
            app.Visible = true;
            workbook = app.AddWorkbook();
        }

        /// <summary>Opens a workbook in a new Excel that nobody sees.</summary>
        public void openInvisible(string path)
        {
            app = new XL.Application();
            app.Visible = false;
            workbook = app.OpenWorkbook(path);
        }

        private XL.Worksheet sheet(int index)
        {
            if (index < 1 || index > workbook.Worksheets.Count) throw new ArgumentOutOfRangeException("index", "There is no worksheet " + index + ".");
            return workbook.Worksheets[index - 1];
        }

        private XL.Worksheet sheet(string name)
        {
            var found = workbook.Worksheets.FirstOrDefault(s => s.Name == name);
            if (found == null) throw new ArgumentException("There is no worksheet named " + name + ".");
            return found;
        }

        public void activateWorksheet(int index) { workbook.ActiveSheet = sheet(index); }
        public void activateWorksheet(string name) { workbook.ActiveSheet = sheet(name); }
        public void newWorksheet(string name) { workbook.AddWorksheet(name); }
        public void clearWorksheetData() { workbook.ActiveSheet.ClearContents(); }

        public void writeRow(int worksheet, int row, int column, List<string> values) { writeRow(sheet(worksheet), row, column, values); }
        public void writeRow(string worksheet, int row, int column, List<string> values) { writeRow(sheet(worksheet), row, column, values); }
        private void writeRow(XL.Worksheet ws, int row, int column, List<string> values)
        {
            for (int i = 0; i < values.Count; i++) ws[row, column + i] = values[i];
        }

        public void writeColumn(int worksheet, int column, int row, List<string> values) { writeColumn(sheet(worksheet), column, row, values); }
        public void writeColumn(string worksheet, int column, int row, List<string> values) { writeColumn(sheet(worksheet), column, row, values); }
        private void writeColumn(XL.Worksheet ws, int column, int row, List<string> values)
        {
            for (int i = 0; i < values.Count; i++) ws[row + i, column] = values[i];
        }

        /// <summary>Writes a block of values whose first cell is at the given column and row.</summary>
        public void writeRange(int worksheet, int column, int row, object[,] values) { writeRange(sheet(worksheet), column, row, values); }
        public void writeRange(string worksheet, int column, int row, object[,] values) { writeRange(sheet(worksheet), column, row, values); }
        private void writeRange(XL.Worksheet ws, int column, int row, object[,] values)
        {
            for (int r = 0; r < values.GetLength(0); r++)
                for (int c = 0; c < values.GetLength(1); c++)
                    ws[row + r, column + c] = values[r, c];
        }

        /// <summary>
        /// Reads the used block of a worksheet as text, "null" standing for an empty cell; an empty
        /// sheet has no block and throws a NullReferenceException.
        /// </summary>
        public void readSheet(int worksheet, ref string[,] data) { data = readSheet(sheet(worksheet)); }
        public void readSheet(string worksheet, ref string[,] data) { data = readSheet(sheet(worksheet)); }
        private string[,] readSheet(XL.Worksheet ws)
        {
            object[,] values = ws.UsedRange(out int firstRow, out int firstColumn);
            var data = new string[values.GetLength(0), values.GetLength(1)];
            for (int r = 0; r < values.GetLength(0); r++)
                for (int c = 0; c < values.GetLength(1); c++)
                    data[r, c] = values[r, c] == null ? "null" : Convert.ToString(values[r, c], System.Globalization.CultureInfo.InvariantCulture);
            return data;
        }

        /// <summary>The one-based column of data that readSheet gave.</summary>
        public void readColumn(ref string[,] data, int column, ref List<string> values)
        {
            for (int r = 0; r < data.GetLength(0); r++) values.Add(data[r, column - 1]);
        }

        /// <summary>The one-based row of data that readSheet gave.</summary>
        public void readRow(ref string[,] data, int row, ref List<string> values)
        {
            for (int c = 0; c < data.GetLength(1); c++) values.Add(data[row - 1, c]);
        }

        /// <summary>Closes the workbook and the Excel that opened it, without saving.</summary>
        public void close()
        {
            workbook?.Close();
            app?.Quit();
        }

        /// <summary>Lets go of Excel; a running instance stays open.</summary>
        public void release()
        {
            workbook = null;
            app = null;
        }
    }
}
