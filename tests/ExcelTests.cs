/*
 * Tests the Excel reader and writer components. A small workbook is built with ClosedXML in the
 * temp folder, and the reader is solved against it by sheet number and by sheet name. The reader's
 * errors for a missing file, a missing sheet and a disabled run are checked. The writers are then
 * driven against a running Excel, and what they wrote is read back with the reader, which attaches
 * to that Excel when given no path. The finally block quits that Excel, so a failed assertion does
 * not leave it running for the next test.
 */
using System.IO;
using ClosedXML.Excel;
using CORE.Grasshopper;
using Grasshopper.Kernel;
using Xunit;
using static Tests.Solver;

namespace Tests
{
    public class ExcelTests
    {
        static string MakeWorkbook()
        {
            // The path is fixed, so every call overwrites the same file; both tests that build a
            // workbook rewrite it before use.
            var path = Path.Combine(Path.GetTempPath(), "read-excel-sheet-test.xlsx");
            using (var wb = new XLWorkbook())
            {
                var data = wb.AddWorksheet("Data");
                data.Cell(1, 1).Value = "Name"; data.Cell(1, 2).Value = "Depth"; data.Cell(1, 3).Value = "Flange";
                data.Cell(2, 1).Value = "W14X211"; data.Cell(2, 2).Value = 15.7; data.Cell(2, 3).Value = 15.8;
                // B3 is left blank so the reader's outputs show how an empty cell comes back: as
                // null, at its place in the row and in the column.
                data.Cell(3, 1).Value = "W44X335"; data.Cell(3, 3).Value = 15.9;
                // The second sheet holds only B2, and the expected output is that single value, so
                // no empty row or column before it is read.
                wb.AddWorksheet("Other").Cell(2, 2).Value = "alone";
                wb.SaveAs(path);
            }
            return path;
        }

        [Fact]
        public void ReadExcelSheetByNumberAndByName()
        {
            var path = MakeWorkbook();
            var c = new readExcelSheet_ARCHIVE032113();
            Solve(c, "R?=true", "[Fp]=" + path, "[Ws]=1");
            // Output 1 groups the data by column and output 2 by row, each branch numbered from 1.
            Assert.Equal(new[] { "{1} Name;W14X211;W44X335", "{2} Depth;15.7;null", "{3} Flange;15.8;15.9" }, Out(c, 1));
            Assert.Equal(new[] { "{1} Name;Depth;Flange", "{2} W14X211;15.7;15.8", "{3} W44X335;null;15.9" }, Out(c, 2));

            c = new readExcelSheet_ARCHIVE032113();
            Solve(c, "R?=true", "[Fp]=" + path, "[Ws]=Other");
            Assert.Equal(new[] { "{1} alone" }, Out(c, 2));
        }

        [Fact]
        public void ReadExcelSheetReportsMissingFileAndSheet()
        {
            var c = new readExcelSheet_ARCHIVE032113();
            Solve(c, "R?=true", "[Fp]=/no/such/book.xlsx");
            Assert.Contains("does not exist", Messages(c, GH_RuntimeMessageLevel.Error));

            c = new readExcelSheet_ARCHIVE032113();
            // The workbook has only two sheets, so index 5 cannot be found.
            Solve(c, "R?=true", "[Fp]=" + MakeWorkbook(), "[Ws]=5");
            Assert.Contains("Make sure the sheet exists", Messages(c, GH_RuntimeMessageLevel.Error));

            c = new readExcelSheet_ARCHIVE032113();
            Solve(c, "R?=false");
            // With R? false, the prompt comes out on output 0 as data, not as a runtime message.
            Assert.Equal(new[] { "{0} Set 'R?' to true to read data from excel." }, Out(c, 0));
        }

        [Fact]
        public void WriteToExcelThenReadItBackFromTheRunningExcel()
        {
            // Nothing runs yet: reading with no path has no Excel to attach to.
            var read = new readExcelSheet_ARCHIVE032113();
            // Given no path, the reader must attach to a running Excel, and at this point the test
            // has started none.
            Solve(read, "R?=true");
            Assert.Contains("Could not find an open instance of Excel", Messages(read, GH_RuntimeMessageLevel.Error));

            try
            {
                // As rows, at C2, into worksheet 1 of the Excel that it starts.
                var write = new writeToExcel_ARCHIVE_010913();
                Solve(write, "R?=true", "[Cn]=A;B", "[Rn]=r1;r2", "[Cs]=3", "[Rs]=2", "[C/R]=true", "Data=1;2|3;4");
                Assert.Empty(write.RuntimeMessages(GH_RuntimeMessageLevel.Error));
                read = new readExcelSheet_ARCHIVE032113();
                Solve(read, "R?=true");
                // The read starts at the used range, so the empty corner left of the column names
                // reads as null, and each branch of Data follows its row name.
                Assert.Equal(new[] { "{1} null;A;B", "{2} r1;1;2", "{3} r2;3;4" }, Out(read, 2));

                // As columns, into a new worksheet named Totals.
                write = new writeToExcel_ARCHIVE_010913();
                Solve(write, "R?=true", "[Ws]=Totals", "[Cn]=A;B", "[C/R]=false", "Data=1;2|3;4");
                read = new readExcelSheet_ARCHIVE032113();
                Solve(read, "R?=true", "[Ws]=Totals");
                // With C/R false each branch becomes a column under its name: {1;2} under A and
                // {3;4} under B.
                Assert.Equal(new[] { "{1} A;B", "{2} 1;3", "{3} 2;4" }, Out(read, 2));

                // The older one writes branch by branch, by worksheet number, clearing what was there.
                var old = new writeToExcel_ARCHIVE_052312();
                Solve(old, "R?=true", "[Rn]=x;y", "[Rs]=4", "[C/R]=false", "Data=5;6|7");
                read = new readExcelSheet_ARCHIVE032113();
                Solve(read, "R?=true", "[Ws]=1");
                // The branches become columns after the row names, so the shorter branch leaves a
                // null. Nothing from the first write to sheet 1 remains.
                Assert.Equal(new[] { "{1} x;5;7", "{2} y;6;null" }, Out(read, 2));
            }
            finally
            {
                Microsoft.Office.Interop.Excel.Application.GetActiveInstance().Quit();
            }
        }

        [Fact]
        public void WriteToExcelRefusesWhatItChecks()
        {
            var c = new writeToExcel_ARCHIVE_010913();
            Solve(c, "R?=false", "Data=1");
            // A disabled run is only a warning here, unlike the error the reader gives.
            Assert.Contains("Set 'R?' to true", Messages(c, GH_RuntimeMessageLevel.Warning));

            c = new writeToExcel_ARCHIVE_010913();
            Solve(c, "R?=true", "[Rs]=0", "Data=1");
            // Assert.Equal pins the whole text of the message, not just a part of it.
            Assert.Equal("Row Start must be greater than one.", Messages(c, GH_RuntimeMessageLevel.Error));

            var old = new writeToExcel_ARCHIVE_052312();
            Solve(old, "R?=true", "[Ws]=0", "Data=1");
            // The older writer checks the worksheet index and not the row start.
            Assert.Equal("Worksheet index must be greater than one.", Messages(old, GH_RuntimeMessageLevel.Error));
        }
    }
}
