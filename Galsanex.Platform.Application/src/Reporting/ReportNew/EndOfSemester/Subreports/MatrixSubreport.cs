/*
 * Rebuilds a grid of evaluation answers for each data row of the subreport. When the detail band
 * prints, the current row is read as an EvaluationMatrixJoin.Full, and DoMatrix clears the
 * designer table and fills it in code. It adds a header row holding the matrix title and one
 * abbreviation cell per scale item. Then it adds, for each item and sub-item sorted by Order, a
 * scale row that marks the chosen scale item, an answer-description row, or both. Two string
 * parameters added in the constructor set the header font sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Drawing;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using System.IO;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.Subreports {
    public partial class MatrixSubreport : DevExpress.XtraReports.UI.XtraReport {
        public MatrixSubreport() {
            InitializeComponent();

            // Both parameters are strings defaulting to "10". DoMatrix parses them with
            // float.Parse, so any non-empty value must parse as a number or header building
            // throws.
            this.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = "MatrixTitleFontSize", Type = typeof(string), Value = "10" });
            this.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter() { Name = "MatrixAbbreviationTitleFontSize", Type = typeof(string), Value = "10" });
        }

        /// <summary>
        /// Runs once per data row of the detail band, so the table is rebuilt for every matrix
        /// printed.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e) {
            DetailBand detail = sender as DetailBand;
            var matrix = GetCurrentRow();

            // With no current row the whole band is hidden, and nothing from the previous row is
            // left showing.
            if (matrix == null) {
                detail.Visible = false;
                return;
            }

            var m = matrix as EvaluationMatrixJoin.Full;

            DoMatrix(detail, m);
        }

        /// <summary>
        /// The table is built row by row in this order: header, then for each item its scale row,
        /// its description rows and its sub-item rows. Every scale row gets one cell per entry of
        /// the sorted scaleItems, so its cells line up under the header abbreviations in the same
        /// order.
        /// </summary>
        private void DoMatrix(DetailBand detail, EvaluationMatrixJoin.Full matrix) {
            // local variables
            var tableMatrix = detail.FindControl("tableMatrix", true) as XRTable;
            // Clearing first removes the single placeholder row from the designer and any rows
            // added for a previous data row.
            tableMatrix.Rows.Clear();
            // The check image is only available when running under a web request and the file
            // exists on disk. Otherwise it stays null and the scale rows fall back to a Wingdings
            // text cell.
            Bitmap leCheck = null;
            var context = HttpContext.Current;
            if( context != null ) {
                var map = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if( File.Exists(map)) {
                    leCheck = new Bitmap(map);
                }
            }
            tableMatrix.Borders = DevExpress.XtraPrinting.BorderSide.All;
            tableMatrix.BorderWidth = 1;

            // A null ScaleItems becomes an empty list, so the loops below simply add no scale
            // cells.
            var scaleItems = matrix.ScaleItems ?? new List<EvaluationMatrixScaleItem>();
            
            
            // Every title cell is given this width so the first column lines up across the header,
            // item and sub-item rows.
            int matrixItemTitleWidth = 500;
            var titlePadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var titleTitlePadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            // Left paddings set the indentation depth. Item titles use 10, item descriptions and
            // sub-item titles use 25, and sub-item descriptions use 40.
            var titleDescPadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            var subTitleDescPadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            var titleItemPadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 10, Top = 3, Right = 3, Bottom = 3 };

            // Sorting once here fixes the column order that both the header loop and every answer
            // row below rely on.
            scaleItems = scaleItems.OrderBy(x => x.Order).ToList();

            var titleFont = new Font(tableMatrix.Font, FontStyle.Bold);


            var titleRow = new XRTableRow();
            var titleCell = new XRTableCell();
            titleCell.Text = matrix.DisplayTitle;
            titleCell.WidthF = matrixItemTitleWidth;
            titleCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            titleCell.Padding = titleTitlePadding;
            titleCell.Font = titleFont;
            titleCell.Borders = DevExpress.XtraPrinting.BorderSide.All;

            // The title keeps the table font's size unless MatrixTitleFontSize is non-empty. With
            // the default "10" it becomes 10pt bold.
            var newSize = titleCell.Font.Size;
            var v = Parameters["MatrixTitleFontSize"].Value.ToString();
            if( !String.IsNullOrEmpty(v) )
                newSize = float.Parse(v);

            // The font is rebuilt rather than resized because System.Drawing.Font is immutable.
            titleCell.Font = new Font(titleCell.Font.Name, newSize, FontStyle.Bold);

            titleRow.Cells.Add(titleCell);

            // Abbreviation columns appear in the header only when there are scale items and the
            // matrix has a scale ID.
            if (matrix.ScaleItems != null && matrix.ScaleItems.Count > 0 && matrix.EvaluationMatrixScaleID != null) {
                foreach (var scaleItem in scaleItems) {
                    // titles
                    var abbreviationTitleCell = new XRTableCell();

                    // The size starts from a fresh cell's default font and is replaced by
                    // MatrixAbbreviationTitleFontSize when that is non-empty. This first cell
                    // serves only to carry the font into the cell that replaces it below.
                    var size = abbreviationTitleCell.Font.Size;
                    v = Parameters["MatrixAbbreviationTitleFontSize"].Value.ToString();
                    if (!String.IsNullOrEmpty(v))
                        size = float.Parse(v);

                    abbreviationTitleCell.Font = new Font(titleCell.Font.Name, size, FontStyle.Bold);
                    // A scale item whose Title equals this marker gets a header cell bordered on
                    // top, right and bottom only. Any other item gets a cell that keeps the
                    // table's default borders.
                    if (scaleItem.Title == "!NOSHOW!") {
                        var nc = new XRTableCell();
                        nc.Text = scaleItem.Abbreviation;
                        nc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                        nc.Padding = titlePadding;
                        nc.Font = abbreviationTitleCell.Font;
                        nc.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;

                        abbreviationTitleCell = nc;
                    }
                    else {
                        var c = new XRTableCell();
                        c.Text = scaleItem.Abbreviation;
                        c.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                        c.Padding = titlePadding;
                        c.Font = abbreviationTitleCell.Font;
                        abbreviationTitleCell = c;
                    }


                    titleRow.Cells.Add(abbreviationTitleCell);
                    
                }
            }

            tableMatrix.Rows.Add(titleRow);

            // populate other items
            foreach (var matrixItem in matrix.EvaluationMatrixItems.OrderBy(x => x.Order)) {
                // Records whether this item already produced a scale row, which already shows its
                // title. The sub-item section uses it to decide whether to emit a separate title
                // row.
                var childShowAnswers = false;


                if (matrixItem.UseScale) {
                    var row = new XRTableRow();
                    row.Cells.Add(new XRTableCell() { Text = matrixItem.Title, WidthF = matrixItemTitleWidth, Padding = titleItemPadding, Font = titleFont });

                    // The inner loop adds cells only when scaleItems is non-empty. An answer ID
                    // with no scale items produces no cells.
                    if (matrixItem.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0)) {
                        foreach (var item in scaleItems) {
                            // Example: with scale items sorted as A, B, C and the answer matching
                            // B, the row reads title, blank, mark, blank. If no item matches, all
                            // three cells are blank.
                            if (item.EvaluationMatrixScaleItemID == matrixItem.AnswerEvaluationMatrixItemScaleID) {
                                if (leCheck != null) {
                                    var xrPicture = new XRPictureBox();
                                    xrPicture.Image = leCheck;
                                    var cell = new XRTableCell();
                                    cell.Controls.Add(xrPicture);
                                    row.Cells.Add(cell);
                                }
                                else {
                                    var cell = new XRTableCell();
                                    cell.Font = new Font("Wingdings", 12);
                                    cell.Text = "ü";
                                    cell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                    row.Cells.Add(cell);
                                }
                            }
                            else {
                                // A single space rather than empty text gives the cell content, so
                                // the column still renders for unanswered positions.
                                row.Cells.Add(new XRTableCell() { Text = " " });
                            }
                        }
                    }
                    childShowAnswers = true;
                    tableMatrix.Rows.Add(row);
                }

                // A description row appears only when descriptions are enabled and an answer text
                // exists. Empty or null answers add nothing.
                if (matrixItem.UseDescription && !string.IsNullOrEmpty(matrixItem.AnswerDescription)) {
                    // Without a scale row the title would not appear at all, so a title-only row
                    // is added first. Its missing bottom border joins it visually to the
                    // description row beneath.
                    if (!matrixItem.UseScale) {
                        var row = new XRTableRow();
                        var titleTitle = new XRTableCell();
                        titleTitle.Text = matrixItem.Title;
                        titleTitle.WidthF = matrixItemTitleWidth;
                        titleTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                        titleTitle.Padding = titleItemPadding;
                        titleTitle.Font = titleFont;
                        titleTitle.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top;
                        row.Cells.Add(titleTitle);
                        tableMatrix.Rows.Add(row);
                    }
                    // The description row has a single cell spanning the row's width, and
                    // Multiline lets long answers wrap.
                    var row2 = new XRTableRow();
                    var titleDesc = new XRTableCell();
                    titleDesc.Text = matrixItem.AnswerDescription;
                    titleDesc.Multiline = true;
                    titleDesc.Padding = titleDescPadding;
                    row2.Cells.Add(titleDesc);
                    tableMatrix.Rows.Add(row2);
                }

                // then do children
                if (matrixItem.SubItems != null && matrixItem.SubItems.Count > 0) {
                    // When the parent had no scale row, its title is printed on its own row so its
                    // sub-items still have a heading.
                    if (!childShowAnswers) {
                        var row = new XRTableRow();
                        var c = new XRTableCell() { Text = matrixItem.Title, Padding = titleItemPadding, Font = titleFont };
                        row.Cells.Add(c);
                        tableMatrix.Rows.Add(row);
                    }
                    // Sub-items follow the same scale-then-description pattern as top-level items,
                    // indented one level deeper. Their own children are not visited.
                    foreach (var subItem in matrixItem.SubItems.OrderBy(x => x.Order)) {
                        if (subItem.UseScale) {
                            var row = new XRTableRow();
                            var titleTitle = new XRTableCell();
                            titleTitle.Text = subItem.Title;
                            titleTitle.WidthF = matrixItemTitleWidth;
                            titleTitle.Padding = titleDescPadding;
                            titleTitle.Font = titleFont;
                            row.Cells.Add(titleTitle);
                            
                            // Same cell rule as for top-level items: one cell per sorted scale
                            // item, marking only the one whose ID equals the sub-item's answer.
                            if (subItem.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0)) {
                                foreach (var item in scaleItems) {
                                    if (item.EvaluationMatrixScaleItemID == subItem.AnswerEvaluationMatrixItemScaleID) {
                                        if (leCheck != null) {
                                            var xrPicture = new XRPictureBox();
                                            xrPicture.Image = leCheck;
                                            var cell = new XRTableCell();
                                            cell.Controls.Add(xrPicture);
                                            row.Cells.Add(cell);
                                        }
                                        else {
                                            var cell = new XRTableCell();
                                            cell.Font = new Font("Wingdings", 12);
                                            cell.Text = "ü";
                                            cell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                            row.Cells.Add(cell);
                                        }
                                    }
                                    else {
                                        row.Cells.Add(new XRTableCell() { Text = " " });
                                    }
                                }
                            }
                            tableMatrix.Rows.Add(row);
                        }
                        // Sub-item descriptions use the deeper 40 padding, so they sit further in
                        // than the sub-item title above them.
                        if (subItem.UseDescription && !string.IsNullOrEmpty(subItem.AnswerDescription)) {
                            if (!subItem.UseScale) {
                                var row = new XRTableRow();
                                var titleTitle = new XRTableCell();
                                titleTitle.Text = subItem.Title;
                                titleTitle.WidthF = matrixItemTitleWidth;
                                titleTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                                titleTitle.Padding = titleDescPadding;
                                titleTitle.Font = titleFont;
                                titleTitle.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top;
                                row.Cells.Add(titleTitle);
                                tableMatrix.Rows.Add(row);
                            }
                            var row2 = new XRTableRow();
                            var titleDesc = new XRTableCell();
                            titleDesc.Text = subItem.AnswerDescription;
                            titleDesc.Multiline = true;
                            titleDesc.Padding = subTitleDescPadding;
                            row2.Cells.Add(titleDesc);
                            tableMatrix.Rows.Add(row2);
                        }

                    }
                }
                
            }
        }
    }
}
