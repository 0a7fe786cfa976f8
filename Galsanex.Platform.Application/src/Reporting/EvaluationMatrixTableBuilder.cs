/*
 * Renders an evaluation matrix as rows of a DevExpress XRTable for a printed report. A header row
 * holds the matrix title followed by one column per scale item, sorted by Order. Each top-level
 * item then adds, in order, an optional description row, a scale answer row that marks the chosen
 * column, an optional answer-text row, and the same rows for each of its sub-items one level
 * deeper. The checkmark image is loaded once per call and shared by every marked cell. Rows are
 * only appended to the table passed in, so two calls on one table stack two matrices.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Web;

namespace Galsanex.Platform.Application.Reporting
{
    /// <summary>
    /// Holds no state between calls; everything a call builds comes from its arguments and the
    /// checkmark file on disk.
    /// </summary>
    public static class EvaluationMatrixTableBuilder
    {
        /// <summary>
        /// Builds the standard single evaluation matrix and attaches to the Table object provided.  This will not search for and append
        /// matrices that are child matrices.  It expects matrix structure as:
        /// Matrix
        ///   Items
        ///      Description
        ///      Answer
        ///      Scale Item
        ///      Comment
        /// </summary>
        public static void BuildAndAttachStandardMatrix(XRTable table, EvaluationMatrixJoin.Full matrix, bool HideEmptyRows = false, string MatrixAbbreviationTitleFontSize = null)
        {
            //Look for checkmark image
            Bitmap checkmarkImage = null;
            // HttpContext.Current is null outside an ASP.NET request, and then checkmarkImage
            // stays null so answers use the font-based cell instead of the image.
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                // MapPath turns the app-relative path into a physical one; File.Exists keeps a
                // missing asset from reaching the Bitmap constructor, which would throw, and leads
                // to the font-based fallback.
                var path = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if (File.Exists(path))
                {
                    // This single Bitmap instance is assigned to every checked picture box in this
                    // table.
                    checkmarkImage = new Bitmap(path);
                }
            }


            // Applies to the whole table; cells below that set their own Borders change which
            // edges they draw.
            table.Borders = DevExpress.XtraPrinting.BorderSide.All;
            table.BorderWidth = 1;

            // A null ScaleItems becomes an empty list so the sorting and loops below run zero
            // times instead of throwing.
            var scaleItems = matrix.ScaleItems ?? (new List<EvaluationMatrixScaleItem>());

            bool hasChanges = false;


            // Width of the leading title cell in the header row and in the item rows that set
            // WidthF.
            var promptWidth = 500;


            var promptPadding = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            var pagePadding = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            // descPadding indents description and answer text 25 units from the left; narrPadding,
            // at 40, is used only for sub-item answer text so it sits one level deeper.
            var descPadding = new DevExpress.XtraPrinting.PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            var narrPadding = new DevExpress.XtraPrinting.PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };

            // Title cells of top-level items use this 10-unit left indent; sub-item titles use
            // descPadding instead.
            var titleRightPadding = new DevExpress.XtraPrinting.PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };

            // Header cells and answer cells both iterate this same sorted list, so column n of
            // every answer row lines up with header column n.
            scaleItems = scaleItems.OrderBy(x => x.Order).ToList();
            var scaleCellWidth = 3.8 / scaleItems.Count;


            var remainingCommentsWidth = 6.8;


            //Other constants
            var titleFont = table.Font;
            // Bold copy of the table's font, used for the matrix title and for every item and
            // sub-item title cell.
            var matrixHeaderFont = new Font(table.Font, FontStyle.Bold);


            //Create Header Row
            XRTableRow HeaderRow = new XRTableRow();

           
            XRTableCell PromptVal = new XRTableCell();
            PromptVal.Text = matrix.DisplayTitle;
            PromptVal.WidthF = promptWidth;
            PromptVal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            PromptVal.Padding = pagePadding;
            PromptVal.Font = matrixHeaderFont;
            PromptVal.Borders = BorderSide.All;
            var cell = PromptVal;
            // The title cell's font is rebuilt bold from its own name and size, and `cell` then
            // supplies the font name for the scale header cells below.
            var oldFontSize = cell.Font.Size;
            cell.Font = new Font(cell.Font.Name, oldFontSize, FontStyle.Bold);
            HeaderRow.Cells.Add(cell);

            // When set, display-only matrices print each item's Description, or its Title when
            // Description is empty, above its answer rows.
            var displayOnly = matrix.IsForDisplayOnly;

            //Output Column Headers for Scale
            if (!matrix.DoNotShowScale && matrix.ScaleItems != null && matrix.ScaleItems.Count > 0 && matrix.EvaluationMatrixScaleID != null)
            {
                // Scale columns are emitted only when the scale is shown, ScaleItems is non-null
                // and non-empty, and the matrix has a scale ID.
                foreach (EvaluationMatrixScaleItem scaleItem in scaleItems)
                {
                    XRTableCell scaleItemValue = new XRTableCell();
                    // Defaults to the new cell's font size. A non-empty
                    // MatrixAbbreviationTitleFontSize overrides it through float.Parse, which uses
                    // the current culture (for example "8.5" gives 8.5 under en-US) and throws on
                    // non-numeric text.
                    float scaleHeaderFontSize = scaleItemValue.Font.Size;
                    if (!string.IsNullOrEmpty(MatrixAbbreviationTitleFontSize))
                        scaleHeaderFontSize = float.Parse(MatrixAbbreviationTitleFontSize);
                    scaleItemValue.Font = new Font(cell.Font.Name, scaleHeaderFontSize, FontStyle.Bold);
                    // Both branches build an abbreviation cell with the same text, alignment,
                    // padding and font. A title equal to "!NOSHOW!" only adds its own Borders of
                    // top, bottom and right, so that cell's left edge is not drawn.
                    if (scaleItem.Title == "!NOSHOW!")
                    {
                        var headerCell = new XRTableCell();
                        headerCell.Text = scaleItem.Abbreviation;
                        headerCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                        headerCell.Padding = promptPadding;
                        headerCell.Font = scaleItemValue.Font;
                        headerCell.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
                        scaleItemValue = headerCell;
                    }
                    else
                    {
                        var headerCell = new XRTableCell();
                        headerCell.Text = scaleItem.Abbreviation;
                        headerCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                        headerCell.Padding = promptPadding;
                        headerCell.Font = scaleItemValue.Font;
                        scaleItemValue = headerCell;
                    }
                    
                    // One header cell per sorted scale item, after the title cell.
                    HeaderRow.Cells.Add(scaleItemValue);
                }
            }
            //Add it to the table
            if (!HideEmptyRows || matrix.EvaluationMatrixItems.Where(x=>x.AnswerEvaluationMatrixItemScaleID != null  && x.UseScale).Select(x=>x.Title).Count() > 0)
                table.Rows.Add(HeaderRow);

            // The header row added above is skipped under HideEmptyRows unless some top-level item
            // both uses the scale and has an answer; sub-items are not counted. Top-level items
            // are then walked in Order.
            foreach (EvaluationMatrixItem.Full evaluationMatrixItem in matrix.EvaluationMatrixItems.OrderBy(x => x.Order))
            {
                // Under HideEmptyRows, a scale item with no answer is dropped entirely, including
                // its answer text and all sub-items. Items with UseScale false are never dropped
                // here.
                if (HideEmptyRows && evaluationMatrixItem.AnswerEvaluationMatrixItemScaleID == null && evaluationMatrixItem.UseScale)
                {
                    continue;
                }
                // Records whether the scale branch already printed this item's title, so the
                // sub-item section does not add a second title row for it.
                bool headerWasOutput = false;
                //Output description
                if (displayOnly && (evaluationMatrixItem.SubItems == null || evaluationMatrixItem.SubItems.Count == 0))
                {
                    // Only display-only items without sub-items get this row; a display-only item
                    // with sub-items shows its title through the scale row or the sub-item section
                    // instead.
                    var descriptionRow = new XRTableRow();
                    XRTableCell descriptionValue = new XRTableCell();
                    descriptionValue.Text = string.IsNullOrEmpty(evaluationMatrixItem.Description) ? evaluationMatrixItem.Title : evaluationMatrixItem.Description;
                    descriptionValue.Multiline = true;
                    descriptionValue.Padding = descPadding;
                    descriptionRow.Cells.Add(descriptionValue);
                    table.Rows.Add(descriptionRow);
                }
                //Output Row using scale
                if (evaluationMatrixItem.UseScale)
                {
                    // The answer row starts with the item title and then takes one cell per sorted
                    // scale item.
                    XRTableRow HeaderPrompt = new XRTableRow();
                    HeaderPrompt.Cells.Add(
                        new XRTableCell()
                        {
                            Text = evaluationMatrixItem.Title,
                            WidthF = promptWidth,
                            Padding = titleRightPadding,
                            Font = matrixHeaderFont

                        }
                    );
                    // When scaleItems is empty, the loop adds nothing whichever way this test
                    // goes, so the row holds only the title cell.
                    if (evaluationMatrixItem.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0))
                    {
                        //Output Answers
                        int scaleItemValueIndex = 0;
                        foreach (EvaluationMatrixScaleItem scaleItem in scaleItems)
                        {
                            // Matching is by ID: only the scale item whose
                            // EvaluationMatrixScaleItemID equals the answer gets a mark. For
                            // example, the scale Poor, Fair, Good with answer Fair yields blank,
                            // mark, blank, while a null answer or an ID not in the list yields all
                            // blanks.
                            if (scaleItem.EvaluationMatrixScaleItemID == evaluationMatrixItem.AnswerEvaluationMatrixItemScaleID)
                            {
                                if (checkmarkImage != null)
                                {
                                    var checkmarkImageBox = new XRPictureBox();
                                    // The picture box is added to the cell with its default
                                    // location and size.
                                    checkmarkImageBox.Image = checkmarkImage;
                                    XRTableCell scaleItemValue = new XRTableCell();
                                    scaleItemValue.Controls.Add(checkmarkImageBox);
                                    scaleItemValue.Padding = promptPadding;
                                    HeaderPrompt.Cells.Add(scaleItemValue);
                                }
                                else
                                {
                                    XRTableCell tickMarkCell = new XRTableCell();

                                    // Used when no checkmark image was loaded: a text cell in the
                                    // Wingdings font at 12 points, centered.
                                    var tickFont = new Font("Wingdings", 12f);

                                    tickMarkCell.Font = tickFont;

                        
                                    
                                    tickMarkCell.Text = "ü";
                                    tickMarkCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                    tickMarkCell.Padding = promptPadding;
                                    HeaderPrompt.Cells.Add(tickMarkCell);
                                }
                            }
                            else
                            {
                                // Columns not chosen get a cell whose text is a single space, so
                                // every row keeps one cell per scale column.
                                HeaderPrompt.Cells.Add(
                                    new XRTableCell()
                                    {
                                        Text = " ",
                                        Padding = promptPadding,
                                    }
                                );
                            }
                            scaleItemValueIndex++;
                        }
                    }
                    // Set only here, after the scale row is built, so items without a scale still
                    // get their title row from the sub-item section.
                    headerWasOutput = true;
                    table.Rows.Add(HeaderPrompt);
                }
                //Output Table
                if ((evaluationMatrixItem.UseNarrative || evaluationMatrixItem.UseDescription) && !string.IsNullOrEmpty(evaluationMatrixItem.AnswerDescription))
                {
                    // Answer text prints only when UseNarrative or UseDescription is set and
                    // AnswerDescription is non-empty. A separate title row is added only for
                    // description-only items, because scale items already printed their title and
                    // narrative items print the text with no title row.
                    if (!evaluationMatrixItem.UseScale && !evaluationMatrixItem.UseNarrative)
                    {
                        XRTableRow HeaderPrompt = new XRTableRow();
                        HeaderPrompt.Cells.Add(
                            new XRTableCell()
                            {
                                Text = evaluationMatrixItem.Title,
                                WidthF = promptWidth,
                                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft,
                                Padding = titleRightPadding,
                                Font = matrixHeaderFont,
                                Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right
                            }
                        );
                        table.Rows.Add(HeaderPrompt);
                    }


                    // Top-level answer text is indented with descPadding (25), shallower than the
                    // 40 used for sub-item answer text.
                    var narrativeRow = new XRTableRow();
                    XRTableCell narrativeValue = new XRTableCell();
                    narrativeValue.Text = evaluationMatrixItem.AnswerDescription;
                    narrativeValue.Multiline = true;
                    narrativeValue.Padding = descPadding;
                    narrativeRow.Cells.Add(narrativeValue);
                    table.Rows.Add(narrativeRow);

                }
                //Output SubItems
                if (evaluationMatrixItem.SubItems != null && evaluationMatrixItem.SubItems.Count > 0)
                {
                    // Items without a scale row get a bold title-only row, with no fixed width,
                    // before their sub-items.
                    if (!headerWasOutput)
                    {
                        XRTableRow HeaderPrompt = new XRTableRow();
                        HeaderPrompt.Cells.Add(
                            new XRTableCell()
                            {
                                Text = evaluationMatrixItem.Title,
                                Padding = titleRightPadding,
                                Font = matrixHeaderFont
                            }
                        );
                        table.Rows.Add(HeaderPrompt);
                    }
                    // Sub-items are walked in Order and are not filtered by HideEmptyRows. Their
                    // own SubItems are never visited, so nesting stops at one level.
                    foreach (EvaluationMatrixItem.Full evaluationMatrixSubItem in evaluationMatrixItem.SubItems.OrderBy(x => x.Order))
                    {
                        // For sub-items, the description row prints whenever the matrix is
                        // display-only, whether or not they have children.
                        if (displayOnly)
                        {
                            var subdescriptionRow = new XRTableRow();
                            XRTableCell subdescriptionValue = new XRTableCell();
                            subdescriptionValue.Text = string.IsNullOrEmpty(evaluationMatrixSubItem.Description) ? evaluationMatrixSubItem.Title : evaluationMatrixSubItem.Description;
                            subdescriptionValue.Multiline = true;
                            subdescriptionValue.Padding = descPadding;
                            subdescriptionRow.Cells.Add(subdescriptionValue);
                            table.Rows.Add(subdescriptionRow);
                        }

                        // Same layout as the top-level answer row, except the title is indented
                        // with descPadding to sit under its parent.
                        if (evaluationMatrixSubItem.UseScale)
                        {
                            XRTableRow HeaderPrompt = new XRTableRow();
                            HeaderPrompt.Cells.Add(
                                new XRTableCell()
                                {
                                    Text = evaluationMatrixSubItem.Title,
                                    WidthF = promptWidth,
                                    Padding = descPadding,
                                    Font = matrixHeaderFont
                                }
                            );
                            // Same ID matching and cell fallback as the top-level answer row,
                            // against the same sorted scale columns.
                            if (evaluationMatrixSubItem.AnswerEvaluationMatrixItemScaleID != null || (scaleItems != null && scaleItems.Count > 0))
                            {
                                //Output Answers
                                int scaleItemValueIndex = 0;
                                foreach (EvaluationMatrixScaleItem scaleItem in scaleItems)
                                {
                                    if (scaleItem.EvaluationMatrixScaleItemID == evaluationMatrixSubItem.AnswerEvaluationMatrixItemScaleID)
                                    {
                                        if (checkmarkImage != null)
                                        {
                                            var checkmarkImageBox = new XRPictureBox();
                                            checkmarkImageBox.Image = checkmarkImage;
                                            XRTableCell scaleItemValue = new XRTableCell();
                                            scaleItemValue.Controls.Add(checkmarkImageBox);
                                            scaleItemValue.Padding = promptPadding;
                                            HeaderPrompt.Cells.Add(scaleItemValue);
                                        }
                                        else
                                        {
                                            XRTableCell tickMarkCell = new XRTableCell();

                                            var tickFont = new Font("Wingdings", 12f);

                                            tickMarkCell.Font = tickFont;



                                            tickMarkCell.Text = "ü";
                                            tickMarkCell.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                                            tickMarkCell.Padding = promptPadding;
                                            HeaderPrompt.Cells.Add(tickMarkCell);
                                        }
                                    
                                    }
                                    else
                                    {
                                        HeaderPrompt.Cells.Add(
                                            new XRTableCell()
                                            {
                                                Text = " ",
                                                Padding = promptPadding
                                            }
                                        );
                                    }
                                    scaleItemValueIndex++;
                                }
                            }
                            table.Rows.Add(HeaderPrompt);
                        }
                        //Output Table
                        if ((evaluationMatrixSubItem.UseNarrative || evaluationMatrixSubItem.UseDescription) && !string.IsNullOrEmpty(evaluationMatrixSubItem.AnswerDescription))
                        {
                            // Same rule as for top-level items: a title row is added only when
                            // neither the scale nor the narrative flag is set.
                            if (!evaluationMatrixSubItem.UseScale && !evaluationMatrixSubItem.UseNarrative)
                            {
                                XRTableRow HeaderPrompt = new XRTableRow();
                                HeaderPrompt.Cells.Add(
                                    new XRTableCell()
                                    {
                                        Text = evaluationMatrixSubItem.Title,
                                        WidthF = promptWidth,
                                        TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft,
                                        Padding = descPadding,
                                        Font = matrixHeaderFont,
                                        Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right
                                    }
                                );
                                table.Rows.Add(HeaderPrompt);
                            }


                            var narrativeRow = new XRTableRow();
                            XRTableCell narrativeValue = new XRTableCell();
                            narrativeValue.Text = evaluationMatrixSubItem.AnswerDescription;
                            narrativeValue.Multiline = true;
                            // narrPadding (40) places the sub-item's answer text deeper than its
                            // title, which uses descPadding (25).
                            narrativeValue.Padding = narrPadding;
                            narrativeRow.Cells.Add(narrativeValue);
                            table.Rows.Add(narrativeRow);

                        }
                    }
                }
            }
        }
    }
}
