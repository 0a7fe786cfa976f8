/*
 * Builds workbooks through SimpleExcelCreator from a LantaDexBuilder, from a page of object arrays
 * or from a page of string arrays. ReadCells then opens the bytes with the Open XML SDK so the
 * tests can check cell references, data types and text. The last test reads a workbook back into a
 * DataTable through ExcelHelper, with the first row as headers and without.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Galsanex.Common.Excel.Lib;
using LantaDex;
using Xunit;

namespace Galsanex.Tests.Excel
{
    public class ExcelTests
    {
        /// <summary>
        /// Opens the package read-only and returns every cell of the first worksheet in document
        /// order. The tests below index into that order.
        /// </summary>
        private static Cell[] ReadCells(byte[] xlsx)
        {
            using (var doc = SpreadsheetDocument.Open(new MemoryStream(xlsx), false))
                return doc.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<Cell>().ToArray();
        }

        [Fact]
        public void BuilderRowsBecomeAWorkbookThatReadsBack()
        {
            var builder = new LantaDexBuilder("Volunteers");
            builder.AddHeaderRow("Name", "Hours", "Amount");
            builder.AddRow(new[] { new LantaDexCell("Ann"), new LantaDexCell(3), new LantaDexCell(12.5m, false, true) });
            builder.AddEmptyRow();
            builder.AddRow(new[] { new LantaDexCell(null), new LantaDexCell(2.5d) });

            // Keys the cells by reference such as "B2". ToDictionary throws if two cells share a
            // reference.
            var cells = ReadCells(SimpleExcelCreator.CreateFromBuilder(builder)).ToDictionary(c => c.CellReference.Value);

            Assert.Equal("Hours", cells["B1"].CellValue.Text);
            Assert.Equal("Ann", cells["A2"].CellValue.Text);
            Assert.Equal(CellValues.Number, cells["B2"].DataType.Value);
            Assert.Equal("12.50", cells["C2"].CellValue.Text);
            // the empty row still takes row 3; a double is written as text
            Assert.Equal("", cells["A4"].CellValue.Text);
            Assert.Equal(CellValues.String, cells["B4"].DataType.Value);
            // There are 3 header cells, 3 in row 2, none for the empty row and 2 in row 4, so 8 in
            // all: an empty row writes no cells.
            Assert.Equal(8, cells.Count);
        }

        [Fact]
        public void NumberCellsAreWrittenWithAPointUnderACommaCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as the decimal separator. The finally block puts the
            // thread's culture back so that later tests on the thread are not affected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var builder = new LantaDexBuilder("Fees");
                builder.AddRow(new[] { new LantaDexCell(2.5m), new LantaDexCell(12.5m, false, true) });

                var cells = ReadCells(SimpleExcelCreator.CreateFromBuilder(builder));

                Assert.Equal("2.5", cells[0].CellValue.Text);
                Assert.Equal("12.50", cells[1].CellValue.Text);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ColumnsPastZGetTwoLettersAndNullsKeepTheirPlace()
        {
            // There are 53 values, and index 1 is null. Index 25 is the last single letter, Z.
            // Index 26 becomes AA, and index 52 = 2×26 + 0 becomes BA.
            var row = Enumerable.Range(0, 53).Select(i => i == 1 ? null : (object)("v" + i)).ToArray();

            var cells = ReadCells(SimpleExcelCreator.CreateFromPageOfObjectArray("", new[] { row }));

            Assert.Equal(new[] { "A1", "B1", "Z1", "AA1", "AB1", "AZ1", "BA1" },
                new[] { 0, 1, 25, 26, 27, 51, 52 }.Select(i => cells[i].CellReference.Value));
            // A null is still written as an empty cell, so every later value keeps its column.
            Assert.Equal("", cells[1].CellValue.Text);
            Assert.Equal("v52", cells[52].CellValue.Text);
        }

        [Fact]
        public void ImportReadsTheFirstSheetWithOrWithoutHeaders()
        {
            // The answer holds a NUL character between A and +, and the import gives back "A+"
            // without it.
            var xlsx = SimpleExcelCreator.CreateFromPageOfStringArray("Matrix", new[]
            {
                new[] { "ID", "Answer" },
                new[] { "7", "A\0+" },
            });

            // With true the first row gives the column names, leaving one data row. With false
            // both rows come back as data.
            var table = ExcelHelper.GetExcelFile(xlsx, true);
            Assert.Equal(new[] { "ID", "Answer" }, table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            Assert.Single(table.Rows.Cast<System.Data.DataRow>());
            Assert.Equal("A+", System.Convert.ToString(table.Rows[0]["Answer"]));

            var raw = ExcelHelper.GetExcelFile(xlsx, false);
            Assert.Equal(2, raw.Rows.Count);
            Assert.Equal("ID", System.Convert.ToString(raw.Rows[0][0]));
        }
    }
}
