// Stand-in for the Excel application (Microsoft.Office.Interop.Excel), which can't run here: workbooks are kept
// in memory and .xlsx files are read through ClosedXML. A visible instance is the running one for the process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        static Application s_running;

        /// <summary>The running instance, as the system would hand it out; fails as it does when Excel is closed.</summary>
        public static Application GetActiveInstance() =>
            s_running ?? throw new COMException("Operation unavailable (Exception from HRESULT: 0x800401E3 (MK_E_UNAVAILABLE))", unchecked((int)0x800401E3));

        bool m_visible;
        public bool Visible
        {
            get => m_visible;
            set { m_visible = value; if (value) s_running = this; }
        }
        public List<Workbook> Workbooks { get; } = new List<Workbook>();
        public Workbook ActiveWorkbook => Workbooks.LastOrDefault();

        public Workbook AddWorkbook()
        {
            var workbook = new Workbook();
            workbook.AddWorksheet("Sheet1");
            Workbooks.Add(workbook);
            return workbook;
        }

        public Workbook OpenWorkbook(string path)
        {
            var workbook = new Workbook();
            using (var file = new XLWorkbook(path))
                foreach (var sheet in file.Worksheets)
                {
                    var target = workbook.AddWorksheet(sheet.Name);
                    foreach (var cell in sheet.CellsUsed())
                        target[cell.Address.RowNumber, cell.Address.ColumnNumber] = cell.Value;
                }
            Workbooks.Add(workbook);
            return workbook;
        }

        public void Quit()
        {
            Workbooks.Clear();
            if (s_running == this) s_running = null;
        }
    }

    public class Workbook
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();
        public Worksheet ActiveSheet { get; set; }
        public Worksheet AddWorksheet(string name)
        {
            var sheet = new Worksheet { Name = name };
            Worksheets.Add(sheet);
            ActiveSheet = sheet;
            return sheet;
        }
        public void Close() => Worksheets.Clear();
    }

    public class Worksheet
    {
        readonly Dictionary<Tuple<int, int>, object> m_cells = new Dictionary<Tuple<int, int>, object>();
        public string Name { get; set; }

        /// <summary>A cell by one-based row and column; an empty cell is null.</summary>
        public object this[int row, int column]
        {
            get => m_cells.TryGetValue(Tuple.Create(row, column), out var v) ? v : null;
            set
            {
                if (value == null || value as string == "") m_cells.Remove(Tuple.Create(row, column));
                else m_cells[Tuple.Create(row, column)] = value;
            }
        }

        /// <summary>The block from the first to the last used row and column; null when the sheet is empty.</summary>
        public object[,] UsedRange(out int firstRow, out int firstColumn)
        {
            firstRow = firstColumn = 0;
            if (m_cells.Count == 0) return null;
            firstRow = m_cells.Keys.Min(k => k.Item1);
            firstColumn = m_cells.Keys.Min(k => k.Item2);
            var values = new object[m_cells.Keys.Max(k => k.Item1) - firstRow + 1, m_cells.Keys.Max(k => k.Item2) - firstColumn + 1];
            foreach (var cell in m_cells) values[cell.Key.Item1 - firstRow, cell.Key.Item2 - firstColumn] = cell.Value;
            return values;
        }

        public void ClearContents() => m_cells.Clear();
    }
}
