/*
 * Builds the narrative table for each evaluation matrix while the report prints, and supplies the
 * report's data source query and its design and publish flags. Detail2's BeforePrint runs for each
 * row of the DetailMatrix band. It empties the table, then adds new single-cell rows: an optional
 * matrix title, then each root matrix item in Order with its headings and written answer, then
 * that item's sub-items with their titles and answers. Answer rows appear only for items flagged
 * UseDescription whose AnswerDescription is non-empty. Heading and answer font sizes come from the
 * string report parameters MatrixItemTitleFontSize, MatrixSubItemTitleFontSize and AnswerFontSize.
 * When a parameter is empty, the cell keeps its current size.
 */
using System;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.IO;
using System.Web;
using System.Linq;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterMatrixNarrativeOnlyReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Each read constructs a new ByTermAndProgramQuery. The designer's objectDataSource1 is
        /// bound to this same type, and WriteToDisk casts its data object to it.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get { return new ReportDatasources.EndOfSemester.ByTermAndProgramQuery(); }
        }

        public override string Instructions
        {
            get
            {
                return "";
            }
        }

        public override bool CanDesign
        {
            get { return true; }
        }

        public override bool CanPublish
        {
            get { return true; }
        }

        /// <summary>
        /// DetailMatrix is bound to Items.Matrices, so this handler runs once per matrix of the
        /// current item. It builds the table's content in code from that row instead of using data
        /// bindings.
        /// </summary>
        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var layoutControl = sender as DevExpress.XtraReports.UI.DetailBand;
            var xrTable = layoutControl.FindControl("tableComparisonMatrix", true) as XRTable;
            // This removes the designer's placeholder row of three cells and any rows left from
            // the previous matrix. Without it, each matrix would print below the rows of all
            // earlier ones.
            xrTable.Rows.Clear();

            var evaluationMatrix = ((DetailMatrix.GetCurrentRow()));

            // When there is no current row, this Detail2 instance is cancelled, so the emptied
            // table is not rendered for it.
            if (evaluationMatrix == null)
            {
                e.Cancel = true;
                return;
            }

            //
            // load the checkmark image
            //
            Bitmap checkmark = null;
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                string path = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if (File.Exists(path))
                {
                    checkmark = new Bitmap(path);
                }
            }

            //
            // style the table
            //
            xrTable.Borders = (DevExpress.XtraPrinting.BorderSide.All);
            xrTable.BorderWidth = 1;


            var matrix = evaluationMatrix as EvaluationMatrixJoin.Full;

            // Null ScaleItems is treated as an empty list, so the OrderBy below still runs.
            var scaleItems = matrix.ScaleItems ?? new List<EvaluationMatrixScaleItem>();

            bool boldMatrixTitle = false;

            int width_questionColumn = 500;
            // The left paddings set the table's indentation ladder: matrix title 3, item headings
            // 10, item answers and sub-item titles 25, sub-item answers 40.
            DevExpress.XtraPrinting.PaddingInfo padding = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            DevExpress.XtraPrinting.PaddingInfo padding_itemTitle = new DevExpress.XtraPrinting.PaddingInfo { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            DevExpress.XtraPrinting.PaddingInfo padding_itemDescription = new DevExpress.XtraPrinting.PaddingInfo { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            DevExpress.XtraPrinting.PaddingInfo padding_itemDescriptionSub = new DevExpress.XtraPrinting.PaddingInfo { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            DevExpress.XtraPrinting.PaddingInfo padding_subItemTitle = new DevExpress.XtraPrinting.PaddingInfo { Left = 10, Top = 3, Right = 3, Bottom = 3 };
            //
            // lets force the scale into a specific order
            //
            scaleItems = scaleItems.OrderBy(x => x.Order).ToList();

            double width_scaleItemColumn2 = 3.8 / scaleItems.Count;
            double width_scaleItemColumn3 = 6.8;
            var prev_font = tableComparisonMatrix.Font;
            // new_font is the table's own font made bold (Arial 10 with the designer settings).
            // Heading cells start from it, and their size is then replaced from a parameter.
            var new_font = new Font(prev_font, FontStyle.Bold);


            //
            // title of matrix
            //
            XRTableRow xrTableRow1 = new XRTableRow();
            // The title row is added even when ShowMatrixTitle is false or unset. Only a value of
            // exactly true shows DisplayTitle; otherwise the row holds an empty cell with a bottom
            // border.
            XRTableCell xrTableCell4 = new XRTableCell{
                Text = (Parameters["ShowMatrixTitle"].Value as bool?) == true ? matrix.DisplayTitle : "",
                WidthF = width_questionColumn,
                TextAlignment = TextAlignment.MiddleLeft,
                Padding = padding_itemTitle,
                Font = new_font,

                Borders = DevExpress.XtraPrinting.BorderSide.Bottom
            };

            // Rebuilding from name and size keeps bold and drops any other style. The matrix title
            // reads no font-size parameter.
            var font_size = xrTableCell4.Font.Size;
            xrTableCell4.Font = new Font(xrTableCell4.Font.Name, font_size, FontStyle.Bold);
            xrTableRow1.Cells.Add(xrTableCell4);



            tableComparisonMatrix.Rows.Add(xrTableRow1);


            //
            // rows and scale for [EvaluationMatrixItem] (at root level)
            //
            var sorted_rootTermMatrixItems = matrix.EvaluationMatrixItems.OrderBy(x => x.Order);

            // Root items print in ascending Order. Each can add a light-gray heading, an answer
            // row, a dark-gray sub-item heading, and one or two rows per sub-item.
            foreach (EvaluationMatrixItem.Full term_matrix_item in sorted_rootTermMatrixItems)
            {
                bool isComboMode = false;

                //
                // show the [EvaluationMatrixItem] if it has a description
                //
                if (term_matrix_item.UseDescription && !String.IsNullOrEmpty(term_matrix_item.AnswerDescription))
                {
                    //
                    // show header for matrix items without scales
                    //
                    if (!term_matrix_item.UseScale)
                    {
                        //
                        // this is the main [EvaluationMatrixItem] on its own line
                        //
                        XRTableRow xrTableRowItemHeadingControlScales = new XRTableRow();
                        // Only items without a scale get this light-gray bold title row above
                        // their answer. Items with UseScale show just the answer row here.
                        XRTableCell xrTableCellItemHeadingControlScales = new XRTableCell
                        {
                            Text = term_matrix_item.Title,
                            WidthF = width_questionColumn,
                            Padding = padding_subItemTitle,
                            Font = new_font,
                            Borders = BorderSide.All,
                            BackColor = Color.LightGray
                        };

                        var itemTitleFontSizeInString = (Parameters["MatrixItemTitleFontSize"].Value as string);
                        // MatrixItemTitleFontSize sets the size: "12" gives a 12pt bold title,
                        // while null or empty keeps the cell's current size. The text is read by
                        // float.Parse with the current culture, which throws on text it cannot
                        // read, such as "12pt".
                        var itemTitleFontSize = xrTableCellItemHeadingControlScales.Font.Size;
                        if (!String.IsNullOrEmpty(itemTitleFontSizeInString))
                            itemTitleFontSize = float.Parse(itemTitleFontSizeInString);

                        xrTableCellItemHeadingControlScales.Font = new Font(xrTableCellItemHeadingControlScales.Font.Name, itemTitleFontSize, FontStyle.Bold);



                        xrTableRowItemHeadingControlScales.Cells.Add(xrTableCellItemHeadingControlScales);

                        tableComparisonMatrix.Rows.Add(xrTableRowItemHeadingControlScales);

                    }




                    //
                    // show the row for the actual description of the [EvaluationMatrixItem]
                    // it is a stand alone row for stand alone items and combo items
                    //
                    XRTableRow xrTableRowItemDecription = new XRTableRow();
                    // Multiline keeps the answer's line breaks. KeepTogether false on the cell
                    // lets a long answer run onto the next page.
                    XRTableCell xrTableCellItemDecription = new XRTableCell
                    {
                        Text = term_matrix_item.AnswerDescription,
                        Multiline = true,                        
                        KeepTogether = false,
                        Padding = padding_itemDescription
                    };

                    var answerFontSizeInString = (Parameters["AnswerFontSize"].Value as string);
                    var answerFontSize = xrTableCellItemDecription.Font.Size;
                    if (!String.IsNullOrEmpty(answerFontSizeInString))
                        answerFontSize = float.Parse(answerFontSizeInString);

                    // The answer font is the table's font name at the AnswerFontSize size in
                    // regular style. InitialValues sets that size to "9.75".
                    xrTableCellItemDecription.Font = new Font(tableComparisonMatrix.Font.Name, answerFontSize, FontStyle.Regular);

                    xrTableRowItemDecription.Cells.Add(xrTableCellItemDecription);

                    xrTableRowItemDecription.KeepTogether = true;      // in combos, always keep the comment on the previous page if needed

                    tableComparisonMatrix.Rows.Add(xrTableRowItemDecription);


                }



                //
                // show the sub [EvaluationMatrixItem]'s on if they exist
                //
                var subItems = term_matrix_item.SubItems;
                // This block does not depend on the description branch above. An item with no
                // answer but with sub-items still gets its dark-gray heading. An item that also
                // printed a light-gray heading above gets both heading rows.
                if (subItems != null && subItems.Count > 0)
                {
                    //
                    // show the header for the sub [EvaluationMatrixItem]'s on their own line if it wasnt done so with an ANSWER for the item
                    //
                    if (!isComboMode)
                    {
                        //
                        // this is the main [EvaluationMatrixItem] on its own line
                        //
                        XRTableRow xrTableRowItemHeading2 = new XRTableRow();
                        XRTableCell xrTableCellItemHeading2 = new XRTableCell
                        {
                            Text = term_matrix_item.Title,
                            Padding = padding_subItemTitle,
                            Font = new_font,
                            TextAlignment = TextAlignment.MiddleCenter,
                            BackColor = Color.DarkGray
                        };

                        // This centered heading reads MatrixItemTitleFontSize, the same parameter
                        // as the light-gray item heading, not MatrixSubItemTitleFontSize.
                        var subItemTitleFontSizeInString = (Parameters["MatrixItemTitleFontSize"].Value as string);
                        var subItemTitleFontSize = xrTableCellItemHeading2.Font.Size;
                        if (!String.IsNullOrEmpty(subItemTitleFontSizeInString))
                            subItemTitleFontSize = float.Parse(subItemTitleFontSizeInString);
    
                        xrTableCellItemHeading2.Font = new Font(tableComparisonMatrix.Font.Name, subItemTitleFontSize, FontStyle.Bold);

                        xrTableRowItemHeading2.Cells.Add(xrTableCellItemHeading2);

                        tableComparisonMatrix.Rows.Add(xrTableRowItemHeading2);
                    }


                    //
                    // loop the sub items
                    //
                    var sorted_termMatrixSubItems = subItems.OrderBy(x => x.Order);
                    // Sub-items print in ascending Order. Each one gets a title row, and it gets
                    // an answer row only when UseDescription is set and AnswerDescription is
                    // non-empty.
                    foreach (EvaluationMatrixItem.Full term_matrix_subItem in sorted_termMatrixSubItems)
                    {
                        //
                        // we always show a cell that is the title of the IMatrixSubItem on its own line
                        //
                        XRTableRow xrTableRowSubItemHeading = new XRTableRow();
                        XRTableCell xrTableCellSubItemHeading = new XRTableCell
                        {
                            Text = term_matrix_subItem.Title,
                            WidthF = width_questionColumn,
                            Padding = padding_itemDescription,
                            Font = new_font,
                            TextAlignment = TextAlignment.MiddleLeft,
                            BackColor = Color.LightGray
                        };

                        var subItemTitleFontSizeInString = (Parameters["MatrixSubItemTitleFontSize"].Value as string);
                        var subItemTitleFontSize = xrTableCellSubItemHeading.Font.Size;
                        if (!String.IsNullOrEmpty(subItemTitleFontSizeInString))
                            subItemTitleFontSize = float.Parse(subItemTitleFontSizeInString);

                        // The bold new_font from the initializer is replaced here by a
                        // regular-weight font at the MatrixSubItemTitleFontSize size. Sub-item
                        // titles therefore print in regular weight, unlike item headings.
                        xrTableCellSubItemHeading.Font = new Font(tableComparisonMatrix.Font.Name, subItemTitleFontSize, FontStyle.Regular);

                        xrTableRowSubItemHeading.Cells.Add(xrTableCellSubItemHeading);

                        tableComparisonMatrix.Rows.Add(xrTableRowSubItemHeading);


                        //
                        // show comment for sub-item if it has a description
                        //
                        if (term_matrix_subItem.UseDescription && !String.IsNullOrEmpty(term_matrix_subItem.AnswerDescription))
                        {
                            //
                            // show the actual description of the sub [EvaluationMatrixItem]
                            //
                            XRTableRow xrTableRowSubItemDescription = new XRTableRow();
                            // Sub-item answers are indented 40, which is 15 deeper than the
                            // sub-item title. Unlike root answers, they set no KeepTogether on the
                            // cell or the row.
                            XRTableCell xrTableCellSubItemDescription = new XRTableCell
                            {
                                Text = term_matrix_subItem.AnswerDescription,
                                Multiline = true,
                                Padding = padding_itemDescriptionSub
                            };

                            // As with root answers, an empty AnswerFontSize keeps the cell's
                            // current size. A value float.Parse cannot read throws here as well.
                            var answerFontSizeInString = (Parameters["AnswerFontSize"].Value as string);
                            var answerFontSize = xrTableCellSubItemDescription.Font.Size;
                            if (!String.IsNullOrEmpty(answerFontSizeInString))
                                answerFontSize = float.Parse(answerFontSizeInString);

                            xrTableCellSubItemDescription.Font = new Font(tableComparisonMatrix.Font.Name, answerFontSize, FontStyle.Regular);
                            xrTableRowSubItemDescription.Cells.Add(xrTableCellSubItemDescription);

                            tableComparisonMatrix.Rows.Add(xrTableRowSubItemDescription);
                        }
                    }

                }

            }
        }

    }
}
