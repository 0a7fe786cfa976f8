/*
 * Fills the designer's placeholder table, at print time, with one evaluation matrix for each
 * detail row. The constructor registers five report parameters that DoMatrix reads: two font sizes
 * held as text, and three switches for showing the matrix title, item titles and scale
 * abbreviations. Detail_BeforePrint fetches the current row and passes it to DoMatrix. DoMatrix
 * clears the table and builds it again: first a header row of scale columns, then, in Order, rows
 * for each item and sub-item. A scale row marks the column whose scale item ID equals the answer,
 * and description rows hold free-text answers.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester.Subreports
{
    public partial class LeanerProfileMatrixSubreport : XtraReport
    {

        public LeanerProfileMatrixSubreport()
        {
            InitializeComponent();

            // Both font-size parameters are strings that default to "10", and all three boolean
            // switches default to false, so by default no matrix title, no item titles and no
            // abbreviations are shown.
            Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "MatrixTitleFontSize",
                Type = typeof(string),
                Value = "10"
            });
            Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "MatrixAbbreviationTitleFontSize",
                Type = typeof(string),
                Value = "10"
            });
            Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowMatrixTitle",
                Type = typeof(bool),
                Value = false
            });
            Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowMatrixItemTitle",
                Type = typeof(bool),
                Value = false
            });
            Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter()
            {
                Name = "ShowMatrixScaleItemAbbreviation",
                Type = typeof(bool),
                Value = false
            });
            
        }

        /// <summary>
        /// The designer wires this to Detail.BeforePrint, so it runs once for each data row. If
        /// there is no current row, the band is hidden instead of showing the designer's
        /// placeholder table.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailBand detail = sender as DetailBand;
            var row = GetCurrentRow();
            if (row == null)
            {
                detail.Visible = false;
            }
            else
            {
                // An `as` cast, so a row of another type arrives in DoMatrix as null.
                var matrix = row as EvaluationMatrixJoin.Full;
                DoMatrix(detail, matrix);
            }
        }

        /// <summary>
        /// Rebuilds tableMatrix from scratch for one matrix. Rows are appended in a fixed order:
        /// the header row, then for each item its scale row, description row and sub-item rows.
        /// </summary>
        private void DoMatrix(DetailBand detail, EvaluationMatrixJoin.Full matrix)
        {
            var table = detail.FindControl("tableMatrix", true) as XRTable;
            // Removes every row, including the designer's placeholder row with its three sample
            // cells, so those never print.
            table.Rows.Clear();

            Bitmap image = null;
            // HttpContext.Current is null outside a web request. In that case, or when the file is
            // missing, image stays null and every answer mark falls back to a Wingdings text cell.
            HttpContext context = HttpContext.Current;
            if (context != null)
            {

                var path = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if (File.Exists(path))
                {
                    image = new Bitmap(path);
                }
            }
            table.Borders = BorderSide.Bottom;
            table.BorderWidth = 1;


            // A null ScaleItems list becomes empty, so every later foreach over scaleItems simply
            // adds no scale cells.
            List<EvaluationMatrixScaleItem> scaleItems = matrix.ScaleItems ?? new List<EvaluationMatrixScaleItem>();
            int descriptionWidth = 100;
            var paddingAbbreviation = new PaddingInfo { Left = 1, Top = 1, Bottom = 1, Right = 1 };
            var paddingMatrixTitle = new PaddingInfo { Left = 1, Top = 1, Bottom = 1, Right = 1 };
            // Sub-item rows use this left indent of 25, deeper than the 10 in titlePadding used by
            // item rows. Item descriptions use it too.
            var verticalPadding = new PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            // Sub-item descriptions use a left indent of 40, the deepest level.
            var descriptionPadding = new PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            var titlePadding = new PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };


            // Header cells and answer cells are both produced by walking this sorted list. This
            // keeps each answer mark in the same column as its header.
            scaleItems = scaleItems.OrderBy(x => x.Order).ToList();
            var defaultFont = table.Font;
            var matrixTitleFont = new Font(defaultFont, FontStyle.Bold);

            XRTableRow headerRow = new XRTableRow();
            XRTableCell matrixTitle = new XRTableCell()
            {
                Text = matrix.DisplayTitle,
                WidthF = descriptionWidth,
                TextAlignment = TextAlignment.MiddleLeft,
                Padding = paddingMatrixTitle,
                Font = matrixTitleFont,
                Borders = BorderSide.Bottom
            };

            // The parameter overrides the table's font size, for example "10" gives a 10-point
            // bold title. An empty value keeps the table font's size. float.Parse throws on
            // non-numeric text.
            float matrixSize = matrixTitle.Font.Size;
            var reportFontSize = Parameters["MatrixTitleFontSize"].Value.ToString();
            if (!string.IsNullOrEmpty(reportFontSize))
                matrixSize = float.Parse(reportFontSize);


            matrixTitle.Font = new Font(matrixTitle.Font.Name, matrixSize, FontStyle.Bold);



            // When ShowMatrixTitle is false, the header row starts directly with the scale cells.
            if (Convert.ToBoolean(Parameters["ShowMatrixTitle"].Value))
                headerRow.Cells.Add(matrixTitle);

            // Scale header cells are added only when the matrix has scale items and a scale ID.
            // Otherwise an empty header row is still added below.
            if (matrix.ScaleItems != null && matrix.ScaleItems.Count > 0 && matrix.EvaluationMatrixScaleID != null)
            {
                foreach (var scale in scaleItems)
                {
                    XRTableCell scaleItem = new XRTableCell();
                    float itemSize = scaleItem.Font.Size;
                    var reportItemSizeFont = Parameters["MatrixAbbreviationTitleFontSize"].Value.ToString();
                    if (!string.IsNullOrEmpty(reportItemSizeFont))
                        itemSize = float.Parse(reportItemSizeFont);


                    scaleItem.Font = new Font(matrixTitle.Font.Name, itemSize, FontStyle.Bold);

                    // A scale item titled "!NOSHOW!" always shows its abbreviation, with top and
                    // bottom borders, whatever ShowMatrixScaleItemAbbreviation says.
                    if (scale.Title == "!NOSHOW!")
                    {

                        XRTableCell cellEmpty = new XRTableCell
                        {
                            Text = scale.Abbreviation,
                            TextAlignment = TextAlignment.MiddleCenter,
                            Padding = paddingAbbreviation,
                            Font = scaleItem.Font,
                            Borders = BorderSide.Top | BorderSide.Bottom
                        };
                        scaleItem = cellEmpty;

                    }
                    else if (Convert.ToBoolean(Parameters["ShowMatrixScaleItemAbbreviation"].Value))
                    {
                        XRTableCell newcell = new XRTableCell
                        {
                            Text = scale.Abbreviation,
                            TextAlignment = TextAlignment.MiddleCenter,
                            Padding = paddingAbbreviation,
                            Font = scaleItem.Font
                        };
                        scaleItem = newcell;
                    }
                    else
                    {
                        // Without abbreviations, the column keeps an empty zero-padding cell so
                        // the scale column positions are still present in the header.
                        XRTableCell newcell = new XRTableCell
                        {
                            Text = "",
                            TextAlignment = TextAlignment.MiddleCenter,
                            Padding = 0,
                            Font = scaleItem.Font
                        };

                        scaleItem = newcell;
                    }

                    headerRow.Cells.Add(scaleItem);
                }
            }

            table.Rows.Add(headerRow);

            foreach (EvaluationMatrixItem.Full item in matrix.EvaluationMatrixItems.OrderBy(x => x.Order))
            {

                // Records whether a scale row was emitted for this item. The sub-item block uses
                // it to skip adding a second title row.
                bool isDone = false;
                if (item.UseScale)
                {
                    XRTableRow row = new XRTableRow();

                    // The first cell is always added at descriptionWidth, blank when item titles
                    // are hidden, so the scale cells keep their column positions.
                    if (Convert.ToBoolean(Parameters["ShowMatrixItemTitle"].Value))
                    {
                        row.Cells.Add(new XRTableCell()
                        {
                            Text = item.Title,
                            WidthF = descriptionWidth,
                            Padding = titlePadding,
                            Font = matrixTitleFont
                        });
                    }
                    else
                    {
                        row.Cells.Add(new XRTableCell()
                        {
                            Text = "",
                            WidthF = descriptionWidth,
                            Padding = titlePadding,
                            Font = matrixTitleFont
                        });
                    }

                    if (item.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0))
                    {
                        // One cell per scale item. For example, with sorted scale IDs 5, 7, 9 and
                        // an answer of 7, the row is: title, " ", mark, " ". A null answer matches
                        // no ID, so every scale cell is a space.
                        foreach (var scale in scaleItems)
                        {
                            if (scale.EvaluationMatrixScaleItemID == item.AnswerEvaluationMatrixItemScaleID)
                            {
                                if (image != null)
                                {
                                    XRPictureBox xRPicture = new XRPictureBox();
                                    xRPicture.Image = image;
                                    XRTableCell cellImage = new XRTableCell();
                                    cellImage.Controls.Add(xRPicture);
                                    row.Cells.Add(cellImage);
                                }
                                else
                                {
                                    // Fallback mark drawn as a Wingdings text glyph when no image
                                    // could be loaded.
                                    XRTableCell check = new XRTableCell
                                    {
                                        Font = new Font("Wingdings", 12),
                                        Text = "ü",
                                        TextAlignment = TextAlignment.MiddleCenter
                                    };


                                    row.Cells.Add(check);
                                }
                            }
                            else
                            {
                                row.Cells.Add(new XRTableCell()
                                {
                                    Text = " "


                                });
                            }
                        }
                    }


                    isDone = true;
                    table.Rows.Add(row);


                }

                // A description row appears only when descriptions are enabled and the answer text
                // is non-empty.
                if (item.UseDescription && !string.IsNullOrEmpty(item.AnswerDescription))
                {

                    // An item without a scale has not shown its title yet, so a bordered title row
                    // is added above the description. This happens regardless of
                    // ShowMatrixItemTitle.
                    if (!item.UseScale)
                    {
                        XRTableRow rowTitle = new XRTableRow();
                        XRTableCell cellTitle = new XRTableCell
                        {
                            Text = item.Title,
                            WidthF = descriptionWidth,
                            TextAlignment = TextAlignment.MiddleLeft,
                            Padding = titlePadding,
                            Font = matrixTitleFont,
                            Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right
                        };
                        rowTitle.Cells.Add(cellTitle);
                        table.Rows.Add(rowTitle);
                    }


                    XRTableRow row = new XRTableRow();

                    // A single multiline cell carries the whole answer text, so it can grow to fit
                    // long answers.
                    XRTableCell cell = new XRTableCell
                    {
                        Text = item.AnswerDescription,
                        Multiline = true,
                        Padding = verticalPadding
                    };
                    row.Cells.Add(cell);
                    table.Rows.Add(row);

                }


                // Sub-items are grouped under their parent item. When the parent emitted no scale
                // row, a title row is added first, and it stays empty unless ShowMatrixItemTitle
                // is true.
                if (item.SubItems != null && item.SubItems.Count > 0)
                {

                    if (!isDone)
                    {
                        XRTableRow rowTitle = new XRTableRow();

                        XRTableCell cellTitle = new XRTableCell
                        {
                            Text = item.Title,
                            Padding = titlePadding,
                            Font = matrixTitleFont
                        };

                        if (Convert.ToBoolean(Parameters["ShowMatrixItemTitle"].Value))
                            rowTitle.Cells.Add(cellTitle);

                        table.Rows.Add(rowTitle);
                    }
                    // Sub-items follow the same pattern as items, in their own Order, with deeper
                    // indents.
                    foreach (var subItem in item.SubItems.OrderBy(x => x.Order))
                    {
                        if (subItem.UseScale)
                        {
                            XRTableRow row = new XRTableRow();
                            // Unlike item rows, sub-item scale rows always show their title,
                            // whatever ShowMatrixItemTitle says.
                            row.Cells.Add(new XRTableCell()
                            {
                                Text = subItem.Title,
                                WidthF = descriptionWidth,
                                Padding = verticalPadding,
                                Font = matrixTitleFont
                            });


                            // Matching works as for items: the cell whose scale item ID equals the
                            // sub-item's answer gets the mark, and every other scale column gets a
                            // space.
                            if (subItem.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0))
                            {
                                foreach (var scale in scaleItems)
                                {
                                    if (scale.EvaluationMatrixScaleItemID == subItem.AnswerEvaluationMatrixItemScaleID)
                                    {
                                        if (image != null)
                                        {
                                            XRPictureBox xRPicture = new XRPictureBox();
                                            xRPicture.Image = image;
                                            XRTableCell cellImage = new XRTableCell();
                                            cellImage.Controls.Add(xRPicture);
                                            row.Cells.Add(cellImage);
                                        }
                                        else
                                        {
                                            XRTableCell check = new XRTableCell
                                            {
                                                Font = new Font("Wingdings", 12),
                                                Text = "ü",
                                                TextAlignment = TextAlignment.MiddleCenter
                                            };

                                            row.Cells.Add(check);
                                        }
                                    }
                                    else
                                    {
                                        row.Cells.Add(new XRTableCell() { Text = " " });
                                    }
                                }
                            }


                            table.Rows.Add(row);

                        }

                        if (subItem.UseDescription && !string.IsNullOrEmpty(subItem.AnswerDescription))
                        {
                            // A sub-item without a scale gets a bordered title row before its
                            // description, since no scale row has shown its title.
                            if (!subItem.UseScale)
                            {
                                XRTableRow rowTitle = new XRTableRow();
                                XRTableCell cellTitle = new XRTableCell
                                {
                                    Text = subItem.Title,
                                    WidthF = descriptionWidth,
                                    TextAlignment = TextAlignment.MiddleLeft,
                                    Padding = verticalPadding,
                                    Font = matrixTitleFont,
                                    Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right
                                };
                                rowTitle.Cells.Add(cellTitle);
                                table.Rows.Add(rowTitle);
                            }

                            XRTableRow rowDescription = new XRTableRow();
                            XRTableCell cellDescription = new XRTableCell
                            {
                                Text = subItem.AnswerDescription,
                                Multiline = true,
                                Padding = descriptionPadding
                            };
                            rowDescription.Cells.Add(cellDescription);
                            table.Rows.Add(rowDescription);
                        }

                    }


                }
            }

        }
    }
}
