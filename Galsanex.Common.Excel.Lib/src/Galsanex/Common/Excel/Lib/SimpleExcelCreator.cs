/*
 * Produces xlsx files as in-memory byte arrays, each with a single worksheet named Sheet1.
 * CreateWithHeaders builds one row of string headers itself. The other entry points turn their
 * input into rows through LantaDexBuilder and finish in CreateFromRows, which places those rows in
 * a fresh workbook. Both writers follow the same order: workbook part, then a worksheet part
 * holding an empty SheetData, then the rows, then a Sheets entry linking the worksheet by
 * relationship id. The package is closed before the stream is copied out.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galsanex.Common.Excel.Lib
{
    public static class SimpleExcelCreator
    {
        public static byte[] CreateWithHeaders(string SpreadsheetName, params string[] Headers)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                // Create a spreadsheet document in the memory stream.
                // By default, AutoSave = true, Editable = true, and Type = xlsx.
                using (SpreadsheetDocument document = SpreadsheetDocument.Create(mem, SpreadsheetDocumentType.Workbook, true))
                {
                    // Add a workbookPart to the document.
                    document.AddWorkbookPart();
                    // The newly added parts start without root elements, so Workbook and Worksheet
                    // are assigned explicitly.
                    document.WorkbookPart.Workbook = new Workbook();

                    // Add a WorksheetPart to the WorkbookPart.
                    document.WorkbookPart.AddNewPart<WorksheetPart>();
                    document.WorkbookPart.WorksheetParts.First().Worksheet = new Worksheet();
                    // SheetData is the worksheet's only child, which is why Worksheet.First()
                    // later returns it.
                    document.WorkbookPart.WorksheetParts.First().Worksheet.AppendChild(new SheetData());

                    Row Headerrow = new Row();
                    int ColumnIndex = 0;
                    foreach (var Header in Headers)
                    {
                        decimal _BlockLimiter = Math.Floor((ColumnIndex / 26M));
                        string _ColumnBlockLetter = (_BlockLimiter > 0M ? ((char)((65 + _BlockLimiter) - 1)).ToString() : "");
                        decimal _ColLetterCounter = ColumnIndex - (_BlockLimiter * 26M);
                        // Same column lettering as LantaDexBuilder.AddRow, fixed to row 1: the
                        // third header lands in C1.
                        string _cellRef = (_ColumnBlockLetter) + ((char)(_ColLetterCounter + 65)).ToString() + "1";
                        Headerrow.AppendChild(new Cell()
                        {
                            CellReference = _cellRef,
                            DataType = CellValues.String,
                            CellValue = new CellValue(Header)
                        });
                        ColumnIndex++;
                    }
                    document.WorkbookPart.WorksheetParts.First().Worksheet.First().AppendChild(Headerrow);

                    // Add Sheets to the Workbook.
                    document.WorkbookPart.Workbook.AppendChild(new Sheets());

                    // Append a new worksheet and associate it with the workbook.
                    document.WorkbookPart.Workbook.GetFirstChild<Sheets>().AppendChild(new Sheet()
                    {
                        Id = document.WorkbookPart.GetIdOfPart(document.WorkbookPart.WorksheetParts.First()),
                        SheetId = 1,
                        Name = "Sheet1"
                    });

                    // Save the workbook.
                    document.WorkbookPart.Workbook.Save();
                    // Closing the package writes all parts into mem; the byte copy has to come
                    // after this or it would lack the saved content.
                    document.Close();

                    mem.Position = 0;
                    byte[] _Data = mem.ToArray();
                    mem.Flush();
                    return _Data;
                }
            }
        }

        /// <summary>
        /// The builder's Row objects are attached to the new document, and the OpenXML SDK refuses
        /// to append an element that already has a parent, so calling this a second time with the
        /// same builder fails.
        /// </summary>
        public static byte[] CreateFromBuilder(LantaDexBuilder builder)
        {
            return CreateFromRows(builder.SpreadsheetName, builder.GetRows());
        }

        public static byte[] CreateFromPageOfObjectArray(string SpreadsheetName, object[][] Page)
        {
            // NUL characters are stripped because XML 1.0 cannot contain U+0000.
            var _Builder = new LantaDexBuilder(SpreadsheetName.Replace("\0",""));
            foreach ( var _ColumnArray in Page)
            {
                // Each inner array becomes one row; a null entry becomes an empty String cell,
                // while other values keep their type, so an int stays a Number cell.
                var _Cells = _ColumnArray.Select(x => x == null  ? new LantaDexCell("") : new LantaDexCell(x)).ToArray();

                _Builder.AddRow(_Cells);
            }
            return CreateFromRows(SpreadsheetName, _Builder.GetRows());
        }

        public static byte[] CreateFromPageOfStringArray(string SpreadsheetName, string[][] Page)
        {
            var _Builder = new LantaDexBuilder(SpreadsheetName.Replace("\0", ""));
            foreach (var _ColumnArray in Page)
            {
                // Every value here is a string, so even numeric text becomes a String cell; NUL
                // characters are removed before reaching the XML.
                var _Cells = _ColumnArray.Select(x => x == null ? new LantaDexCell("") : new LantaDexCell(x.Replace("\0",""))).ToArray();

                _Builder.AddRow(_Cells);
            }
            return CreateFromRows(SpreadsheetName, _Builder.GetRows());
        }

        public static byte[] CreateFromRows(string SpreadsheetName, List<Row> Rows)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                // Create a spreadsheet document in the memory stream.
                // By default, AutoSave = true, Editable = true, and Type = xlsx.
                using (SpreadsheetDocument document = SpreadsheetDocument.Create(mem, SpreadsheetDocumentType.Workbook, true))
                {
                    // Add a workbookPart to the document.
                    document.AddWorkbookPart();
                    document.WorkbookPart.Workbook = new Workbook();

                    // Add a WorksheetPart to the WorkbookPart.
                    document.WorkbookPart.AddNewPart<WorksheetPart>();
                    document.WorkbookPart.WorksheetParts.First().Worksheet = new Worksheet();
                    document.WorkbookPart.WorksheetParts.First().Worksheet.AppendChild(new SheetData());

                    // Rows go into the SheetData in list order; an empty Row from AddEmptyRow
                    // contributes no cells.
                    document.WorkbookPart.WorksheetParts.First().Worksheet.First().Append(Rows);

                    // Add Sheets to the Workbook.
                    document.WorkbookPart.Workbook.AppendChild(new Sheets());

                    // Append a new worksheet and associate it with the workbook.
                    document.WorkbookPart.Workbook.GetFirstChild<Sheets>().AppendChild(new Sheet()
                    {
                        Id = document.WorkbookPart.GetIdOfPart(document.WorkbookPart.WorksheetParts.First()),
                        SheetId = 1,
                        Name = "Sheet1"
                    });

                    // Save the workbook.
                    document.WorkbookPart.Workbook.Save();
                    // Closing first flushes the package into mem; ToArray then copies the whole
                    // buffer regardless of Position.
                    document.Close();

                    mem.Position = 0;
                    byte[] _Data = mem.ToArray();
                    mem.Flush();
                    return _Data;
                }
            }
        }
    }
}
