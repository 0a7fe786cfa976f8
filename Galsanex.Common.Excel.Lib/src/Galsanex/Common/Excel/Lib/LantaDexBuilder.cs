/*
 * Accumulates OpenXML spreadsheet rows in memory. Each AddRow call turns an array of LantaDexCell
 * values into cells with A1-style references and either a numeric or a string type, then appends
 * one Row to a private list. AddHeaderRow and AddEmptyRow add to the same list. GetRows hands that
 * list to SimpleExcelCreator, which writes it into a workbook.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Galsanex.Common.Excel.Lib
{
    public class LantaDexBuilder
    {
        public LantaDexBuilder(string SpreadsheetName)
        {
            this.SpreadsheetName = SpreadsheetName;
        }

        public string SpreadsheetName { get; set; }

        private List<Row> Rows = new List<Row>();

        public void AddRow(LantaDexCell[] Cells)
        {
            // Row numbers are 1-based and follow list position, so empty rows count too: after a
            // header and an empty row, the next row is 3.
            var _RowReference = (Rows.Count + 1).ToString();
            int ColumnIndex = 0;
            List<Cell> _Cells = new List<Cell>();
            foreach (var Cell in Cells.ToList())
            {
                // Column letters: index 2 gives C, and index 27 gives block 1 ('A') plus counter 1
                // ('B'), so AB.
                decimal _BlockLimiter = Math.Floor((ColumnIndex / 26M));
                string _ColumnBlockLetter = (_BlockLimiter > 0M ? ((char)((65 + _BlockLimiter) - 1)).ToString() : "");
                decimal _ColLetterCounter = ColumnIndex - (_BlockLimiter * 26M);
                string _cellRef = (_ColumnBlockLetter) + ((char)(_ColLetterCounter + 65)).ToString() + _RowReference;

                Type _CellType = Cell.Value == null ? typeof(string): Cell.Value.GetType();
                // Only int, decimal and float values become Number cells; anything else, null
                // included, becomes a String cell.
                CellValues _HarvestedType = _CellType == typeof(int) || _CellType == typeof(decimal) || _CellType == typeof(float) ? CellValues.Number : CellValues.String;
                // Numbers are written with the invariant culture, so the decimal separator is a
                // point whatever the machine's locale.
                IFormatProvider _Culture = _HarvestedType == CellValues.Number ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
                string _Value = Convert.ToString(Cell.Value, _Culture) ?? (_HarvestedType == CellValues.Number ? "0" : "");

                if (Cell.IsMoney && !String.IsNullOrEmpty(_Value))
                {
                    // Money values are parsed back and formatted to two decimals, e.g. 3.5 becomes
                    // "3.50"; a non-numeric string here makes Convert.ToDecimal throw.
                    _Value = String.Format(_Culture, "{0:0.00}", Convert.ToDecimal(_Value, _Culture)); //Set Money Values as 0.00
                }

                var _NewCell = new Cell()
                {
                    CellValue = new CellValue(_Value),
                    DataType = _HarvestedType,
                    CellReference = _cellRef
                };

                _Cells.Add(_NewCell);

                ColumnIndex++;
            }

            Rows.Add(new Row(_Cells));
        }

        public void AddHeaderRow(params string[] HeaderNames)
        {
            List<LantaDexCell> _Cells = HeaderNames.Select(x => new LantaDexCell(x, true)).ToList();

            AddRow(_Cells.ToArray());
        }

        public void AddEmptyRow()
        {
            Rows.Add(new Row());
        }

        public List<Row> GetRows()
        {
            // Returns the builder's own list rather than a copy, so callers and the builder share
            // the same Row objects.
            return Rows;
        }
    }
}
