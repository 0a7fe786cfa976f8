/*
 * Builds the evaluation-matrix table for the matrix detail band of the end-of-semester report each
 * time the band prints. The BeforePrint handler empties the designer table and reads the current
 * matrix record from DetailMatrix. It then writes a header row holding the matrix title and the
 * active scale abbreviations, followed by rows for each item and each sub-item, both sorted by
 * Order. On scale rows, the column whose scale item ID matches the answer gets a checkmark, either
 * an image or a Wingdings glyph, and the other active columns get blanks. Report parameters set
 * the title and abbreviation font sizes and decide whether unanswered scale lines are hidden.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {
        #region Page Group "Matrix"
        /// <summary>
        /// Runs once per record of the band's data source. Each call rebuilds the table from
        /// nothing, so apart from the report parameters no state carries over between matrices.
        /// </summary>
        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            DetailBand section = sender as DetailBand;

            // The search includes nested controls, so the table can sit inside a container within
            // the band.
            XRTable table = section.FindControl("tableMatrix", true) as XRTable;

            // The same table control is reused for every printed record. Clearing it removes the
            // rows left by the previous matrix so they do not pile up.
            table.Rows.Clear();

            var currentEvaluation = DetailMatrix.GetCurrentRow();

            // With no current record, cancelling suppresses this band instance instead of printing
            // an empty table.
            if (currentEvaluation == null)
            {
                e.Cancel = true;
                return;
            }

            // Stays null unless a web request is running and the image file exists. In every null
            // case the Wingdings glyph is used instead.
            System.Drawing.Bitmap checkmarkDrb = null;

            // HttpContext.Current is null outside an ASP.NET request, which is why the path
            // mapping is guarded.
            System.Web.HttpContext context = System.Web.HttpContext.Current;

            if (context != null)
            {
                string checkMarkPath = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if (System.IO.File.Exists(checkMarkPath))
                {
                    // A new Bitmap is loaded on each band print, and every checkmark picture box
                    // in this table shares it.
                    checkmarkDrb = new System.Drawing.Bitmap(checkMarkPath);
                }
            }

            table.Borders = BorderSide.All;
            table.BorderWidth = 1;

            var matrix = currentEvaluation as EvaluationMatrixJoin.Full;

            // A null scale list becomes an empty one, so the sorting and loops below run zero
            // times instead of throwing.
            var scaleItems = matrix.ScaleItems ?? new List<EvaluationMatrixScaleItem>();

            var hideRow = false;

            var titleWidth = 500;

            DevExpress.XtraPrinting.PaddingInfo paddingTopMatrixLines = new PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };

            DevExpress.XtraPrinting.PaddingInfo paddingMatrixCell = new PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };

            DevExpress.XtraPrinting.PaddingInfo paddingScaleSubItems = new PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };

            DevExpress.XtraPrinting.PaddingInfo paddingScaleItems = new PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };

            DevExpress.XtraPrinting.PaddingInfo paddingDescriptions = new PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };

            // Both the header loop and the answer loops iterate this one sorted list, which keeps
            // header columns and answer cells in the same order.
            scaleItems = scaleItems.OrderBy(x => x.Order).ToList();

            // For example, 4 scale items give 0.95. With zero items, the double division yields
            // infinity rather than throwing.
            var cellItemWidth = (3.8 / scaleItems.Count);

            var titleMatrixWidth = 6.8;

            var baseFont = table.Font;

            var TitleFont = new Font(baseFont, FontStyle.Bold);

            var headerRow = new XRTableRow();

            // The first header cell holds the matrix title at the same fixed 500 width used by the
            // item title cells below.
            var titleMatrixCell = new XRTableCell { Text = matrix.DisplayTitle, WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = paddingMatrixCell, Font = TitleFont, Borders = BorderSide.All };

            var currentFontSize = titleMatrixCell.Font.Size;

            // An empty or missing parameter keeps the bold table font size. A value float.Parse
            // cannot read throws FormatException, and parsing follows the current culture's
            // decimal separator.
            if (!string.IsNullOrEmpty((Parameters["MatrixTitleFontSize"].Value as string)))
                currentFontSize = float.Parse((Parameters["MatrixTitleFontSize"].Value as string));

            titleMatrixCell.Font = new Font(titleMatrixCell.Font.Name, currentFontSize, FontStyle.Bold);

            headerRow.Cells.Add(titleMatrixCell);

            // The header shows scale columns only when the matrix shows its scale, has at least
            // one scale item and has a scale ID. Otherwise the header holds only the title.
            if (!matrix.DoNotShowScale && matrix.ScaleItems != null && matrix.ScaleItems.Count > 0 && matrix.EvaluationMatrixScaleID != null)
            {
                foreach (var scale in scaleItems)
                {
                    var scaleCell = new XRTableCell();

                    // The default size comes from a new cell's font. When the parameter is set, it
                    // overrides that default the same way the title size parameter does.
                    var currentAbbreviationFontSize = scaleCell.Font.Size;

                    if (!string.IsNullOrEmpty((Parameters["MatrixAbbreviationTitleFontSize"].Value as string)))
                        currentAbbreviationFontSize = float.Parse((Parameters["MatrixAbbreviationTitleFontSize"].Value as string));

                    scaleCell.Font = new Font(titleMatrixCell.Font.Name, currentAbbreviationFontSize, FontStyle.Bold);

                    // A '!NOSHOW!' title changes only the borders: such a cell draws its top,
                    // right and bottom edges explicitly, and its abbreviation is still printed.
                    if (scale.Title == "!NOSHOW!")
                    {
                        scaleCell = new XRTableCell { Text = scale.Abbreviation, TextAlignment = TextAlignment.MiddleCenter, Padding = paddingTopMatrixLines, Font = scaleCell.Font, Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom };
                    }
                    else
                    {
                        scaleCell = new XRTableCell { Text = scale.Abbreviation, TextAlignment = TextAlignment.MiddleCenter, Padding = paddingTopMatrixLines, Font = scaleCell.Font };
                    }

                    // Inactive scale items get no header column, and the answer loops skip them as
                    // well.
                    if (scale.Active)
                    {
                        headerRow.Cells.Add(scaleCell);
                    }
                }
            }

            table.Rows.Add(headerRow);

            foreach (var item in matrix.EvaluationMatrixItems.OrderBy(x => x.Order))
            {

                // When HideEmptyMatrixLineItems is true, an unanswered scale item is skipped
                // together with its description and sub-items. A null or non-bool parameter value
                // counts as false.
                if ((Parameters["HideEmptyMatrixLineItems"].Value as bool? ?? false) && item.AnswerEvaluationMatrixItemScaleID == null && item.UseScale) { continue; }
                // Records whether this item's scale title row has been written, so the sub-item
                // section does not add a second title row for it.
                hideRow = false;

                if (item.UseScale)
                {
                    var titleRow = new XRTableRow();

                    var titleCell = new XRTableCell { Text = item.Title, WidthF = titleWidth, Padding = paddingDescriptions, Font = TitleFont };

                    // A title containing <u>, in any case, is rendered as HTML through a rich-text
                    // control so the underline markup takes effect. The plain cell text is cleared
                    // so the title is not drawn twice.
                    if (item.Title.ToLower().Contains("<u>"))
                    {
                        titleCell.Text = null;

                        // The format arguments are {0} the font family, {1} the raw title HTML and
                        // {2} the point size, so the rich text matches the bold title font.
                        var con = new XRRichText
                        {
                            Html = string.Format("<div style=\"font-size:{2}pt;font-family:{0};font-weight:bold;\" \">{1}</div>", TitleFont.FontFamily, item.Title, TitleFont.SizeInPoints),
                            WidthF = titleWidth,
                            Borders = BorderSide.None
                        };

                        titleCell.Controls.Add(con);
                    }

                    titleRow.Cells.Add(titleCell);


                    // The condition holds whenever the item has an answer or the scale list is
                    // non-empty. With an answer but no scale items, the loop simply adds no cells.
                    if ((item.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0)))
                    {
                        int index = 0;

                        foreach (var scale in scaleItems)
                        {

                            if (scale.Active)
                            {
                                // Example: with scales A, B and C active and the answer equal to
                                // B's ID, the cells after the title are blank, check, blank.
                                if (scale.EvaluationMatrixScaleItemID == item.AnswerEvaluationMatrixItemScaleID)
                                {
                                    if (checkmarkDrb != null)
                                    {
                                        var checkMarkPicture = new XRPictureBox();

                                        checkMarkPicture.Image = checkmarkDrb;

                                        var itemNameCell = new XRTableCell();

                                        itemNameCell.Controls.Add(checkMarkPicture);

                                        titleRow.Cells.Add(itemNameCell);
                                    }
                                    else
                                    {
                                        // Used when no checkmark image was loaded: a Wingdings
                                        // glyph centred in the cell marks the chosen scale.
                                        var itemNameCell = new XRTableCell
                                        {
                                            Font = new Font("Wingdings", 12),
                                            Text = "ü",
                                            TextAlignment = TextAlignment.MiddleCenter,

                                        };

                                        titleRow.Cells.Add(itemNameCell);
                                    }
                                }
                                else
                                {                                        
                                            // A single space keeps the cell in place so the
                                            // columns after it stay in position.
                                            var itemNameCell = new XRTableCell { Text = " " };                                    

                                            titleRow.Cells.Add(itemNameCell);
                                }
                            }

                            index++;
                        }
                    }

                    hideRow = true;

                    table.Rows.Add(titleRow);
                }

                // A free-text answer prints only when the item allows a description and the text
                // is non-empty.
                if (item.UseDescription && !string.IsNullOrEmpty(item.AnswerDescription))
                {
                    // An item without a scale has no title row yet, so one is written here with
                    // left, top and right borders to join it to the description row beneath.
                    if (!item.UseScale)
                    {
                        var scaleTitleRow = new XRTableRow();

                        var scaleCell = new XRTableCell { Text = item.Title, WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = paddingDescriptions, Font = TitleFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right };

                        scaleTitleRow.Cells.Add(scaleCell);

                        table.Rows.Add(scaleTitleRow);
                    }

                    var descriptionRow = new XRTableRow();

                    // Multiline lets line breaks in the answer show in the cell. The 25-unit left
                    // indent places the text under the 10-unit item title.
                    var descriptionCell = new XRTableCell { Text = item.AnswerDescription, Multiline = true, Padding = paddingScaleSubItems };

                    descriptionRow.Cells.Add(descriptionCell);

                    table.Rows.Add(descriptionRow);
                }

                if (item.SubItems != null && item.SubItems.Count > 0)
                {
                    // A sub-item block needs the parent title above it. If no scale row was
                    // written for this item, a plain title row is added first.
                    if (!hideRow)
                    {
                        var titleRow = new XRTableRow();
                        var titleCell = new XRTableCell { Text = item.Title, Padding = paddingDescriptions, Font = TitleFont };
                        titleRow.Cells.Add(titleCell);

                        table.Rows.Add(titleRow);
                    }

                    foreach (var subItem in item.SubItems.OrderBy(x => x.Order))
                    {

                        // Applies the same hiding rule as for items, checked for each sub-item on
                        // its own.
                        if ((Parameters["HideEmptyMatrixLineItems"].Value as bool? ?? false) && subItem.AnswerEvaluationMatrixItemScaleID == null && subItem.UseScale) { continue; }

                        if (subItem.UseScale)
                        {
                            var titleRow = new XRTableRow();

                            // Sub-item titles are indented 25 units, compared with 10 for item
                            // titles, to show nesting.
                            var titleCell = new XRTableCell { Text = subItem.Title, WidthF = titleWidth, Padding = paddingScaleSubItems, Font = TitleFont };

                            titleRow.Cells.Add(titleCell);


                            if ((subItem.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0)))
                            {
                                int index = 0;

                                foreach (var scale in scaleItems)
                                {

                                    if (scale.Active)
                                    {
                                        // Matches the same way as for items: the checkmark goes
                                        // under the active scale whose ID equals the sub-item's
                                        // answer.
                                        if (scale.EvaluationMatrixScaleItemID == subItem.AnswerEvaluationMatrixItemScaleID)
                                        {
                                            if (checkmarkDrb != null)
                                            {
                                                var checkMarkPicture = new XRPictureBox();

                                                checkMarkPicture.Image = checkmarkDrb;

                                                var itemNameCell = new XRTableCell();

                                                itemNameCell.Controls.Add(checkMarkPicture);

                                                titleRow.Cells.Add(itemNameCell);
                                            }
                                            else
                                            {
                                                var itemNameCell = new XRTableCell
                                                {
                                                    Font = new Font("Wingdings", 12),
                                                    Text = "ü",
                                                    TextAlignment = TextAlignment.MiddleCenter,

                                                };

                                                titleRow.Cells.Add(itemNameCell);
                                            }
                                        }
                                        else
                                        {                                                
                                                    var itemNameCell = new XRTableCell { Text = " " };                                            

                                                    titleRow.Cells.Add(itemNameCell);
                                        }
                                    }

                                    index++;
                                }
                            }

                            table.Rows.Add(titleRow);
                        }

                        if (subItem.UseDescription && !string.IsNullOrEmpty(subItem.AnswerDescription))
                        {
                            if (!subItem.UseScale)
                            {
                                var scaleTitleRow = new XRTableRow();

                                // A description-only sub-item gets its own title row with left,
                                // top and right borders, indented like the sub-item scale titles.
                                var scaleCell = new XRTableCell { Text = subItem.Title, WidthF = titleWidth, TextAlignment = TextAlignment.MiddleLeft, Padding = paddingScaleSubItems, Font = TitleFont, Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right };

                                scaleTitleRow.Cells.Add(scaleCell);

                                table.Rows.Add(scaleTitleRow);
                            }

                            var descriptionRow = new XRTableRow();

                            // Sub-item descriptions are indented 40 units, one step deeper than
                            // item descriptions at 25.
                            var descriptionCell = new XRTableCell { Text = subItem.AnswerDescription, Multiline = true, Padding = paddingScaleItems };

                            descriptionRow.Cells.Add(descriptionCell);

                            table.Rows.Add(descriptionRow);
                        }
                    }

                }
                
            }
        }
        #endregion
    }
}
