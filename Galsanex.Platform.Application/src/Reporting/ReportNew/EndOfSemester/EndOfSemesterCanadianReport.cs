/*
 * Builds an end-of-semester DevExpress report whose designer-created bands and controls are held
 * in the fields below, and which reads its data from a new ByTermAndProgramQuery. At print time,
 * BeforePrint handlers rebuild table rows for each data row. The standard evaluation matrix is
 * handed to EvaluationMatrixTableBuilder. The comparison matrix is built here as one row per
 * evaluation item and one column per assessment period. The gradebook band is dropped unless a
 * parameter asks for it and the current item has categories. The handlers read the named report
 * parameters HideEmptyMatrixLineItems, MatrixTitleFontSize, MatrixAbbreviationTitleFontSize and
 * ShowGradebooks.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterCanadianReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Bands, controls and styles laid out in the designer partial; the BeforePrint handlers
        /// below fill several of them at print time.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand headerStudent;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel txtCoverStudentTitle;
        private XRLabel txtCoverTermProgramDisplay;
        private XRLabel txtCoverSchoolAddress;
        private XRLabel txtCoverSchoolName;
        private XRPictureBox picLogo1;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel txtStudentTitle;
        private XRLabel txtAttendanceTop;
        private GroupFooterBand footerStudent;
        private DetailReportBand DetailReportForItems;
        private DetailBand Detail1;
        private XRLabel txtAttendanceBottom;
        private XRLabel xrLabel10;
        private GroupHeaderBand headerDepartment;
        private XRLabel txtDepartmentTitle;
        /// <summary>
        /// Detail2_BeforePrint looks this table up by the name "tableMatrix" through FindControl,
        /// so renaming the control breaks that lookup.
        /// </summary>
        private XRTable tableMatrix;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        /// <summary>
        /// Each current row of this band is read as an EvaluationMatrixJoin.Full when its detail
        /// prints.
        /// </summary>
        private DetailReportBand DetailMatrix;
        private DetailBand Detail2;
        private XRPictureBox picMainLogo;
        private XRPageInfo xrPageInfo1;
        private XRPanel pnlMatrixScaleDescriptionBottom;
        private XRLabel txtBottomKey;
        private XRPanel pnlMatrixScaleDescription;
        private XRLabel txtTopKey;
        private DetailReportBand DetailReportGradebook;
        private DetailBand Detail3;
        private XRLabel xrLabel4;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel5;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private DetailReportBand DetailReport1;
        private DetailBand Detail4;
        private XRLabel xrLabel13;
        private ReportFooterBand GradebookFooter;
        private XRPanel xrPanel6;
        private XRControlStyle ReportTitles;
        private XRControlStyle TopMarginStyle;
        private XRControlStyle OddRow;
        private XRControlStyle ReportTitle;
        private XRControlStyle CenteredVeryLargeTitle;
        private XRControlStyle ProgramTitle;
        private XRControlStyle GroupTitleA;
        private XRControlStyle GroupTitleB;
        private XRControlStyle GroupHeader1BoldItalic;
        private XRControlStyle GroupHeader1;
        private XRControlStyle GroupHeader4;
        private XRControlStyle GroupText;
        private XRControlStyle GroupHeader2;
        private XRControlStyle GroupHeader3;
        private XRControlStyle TranscriptMainHeaders;
        private XRControlStyle TranscriptSummaryHeaderGrey;
        private XRControlStyle TranscriptSummaryHeaderBlack;
        private XRControlStyle TranscriptSchoolTitle;
        private XRControlStyle FootnoteText;
        private XRControlStyle MiniText;
        private XRControlStyle GroupTextBoldItalic;
        private XRControlStyle GroupTextBold;
        private XRControlStyle GroupHeader3Bold;
        private XRControlStyle GroupHeader3BoldItalic;
        private XRControlStyle GroupHeader4Bold;
        private XRControlStyle GroupHeader4BoldItalic;
        private XRControlStyle TitleVeryLarge;
        private XRControlStyle TitleMedium;
        private XRControlStyle TitleLarge;
        private XRControlStyle GroupTextBigger;
        private XRControlStyle GreyBackground;
        private PageFooterBand PageFooter;
        private GroupHeaderBand MatrixGroupHeader;
        private GroupHeaderBand GradebookGroupHeader;
        private XRPanel xrPanel2;
        private XRPanel xrPanel3;
        private XRLine xrLine1;
        private XRLabel txtAssessment;
        private XRPanel pnlStudentNarrative;
        private XRPanel panelAbsent;
        private XRLine xrLine3;
        private XRLine xrLine2;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRPanel xrPanel1;
        private XRLabel txtTeacherTitle;
        private XRLabel txtCourseTitle;
        private XRPanel pnlAssessment;
        private XRPanel xrPanel5;
        private XRLabel xrLabel1;
        private XRPanel xrPanel4;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private SubBand bandMatrixScaleKeys;
        private XRLabel xrLabel19;
        /// <summary>
        /// Detail6_BeforePrint finds this table by the name "tableComparisonMatrix" and replaces
        /// all of its rows on every print.
        /// </summary>
        private XRTable tableComparisonMatrix;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRPanel xrPanel7;
        private XRLabel txtTopKeyForComparison;
        private XRPanel xrPanel8;
        private XRLabel txtBottomKeyForComparison;
        private XRRichText txtAllScaleKeys;
        /// <summary>
        /// Each current row of this band is read as a ComparisonMatrixItem.
        /// </summary>
        private DetailReportBand DetailComparisonMatrix;
        private DetailBand Detail6;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRPanel xrPanel10;
        private XRPanel xrPanel9;
        private XRPanel xrPanel11;
        private XRLabel xrLabel18;
        private XRLabel xrLabel24;
        private DetailReportBand CoursePageBreak;
        private DetailBand Detail5;
        private XRPanel panelComments;
        private XRLabel xrLabel25;
        private XRPanel pnlCourseDescription;
        private XRRichText rtCourseDescription;
        private XRLabel txtCourseDescriptionHeader;
        private XRRichText rtStudentNarrativeUpper;
        private XRPictureBox xrPictureBox1;

        /// <summary>
        /// Each read of the property returns a new query object rather than a shared instance.
        /// </summary>
        public override IReportDatasource ReportDatasource => new Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery();

        public override bool CanDesign => true;

        public override bool CanPublish => true;

        /// <summary>
        /// Runs once per row of DetailMatrix and rebuilds the standard matrix table for that row.
        /// </summary>
        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var detail = sender as DetailBand;

            var matrixTable = detail.FindControl("tableMatrix", true) as XRTable;
            // The same table control is reused for every record, so old rows are cleared first;
            // otherwise rows from the previous record would pile up.
            matrixTable.Rows.Clear();

            var currentRow = this.DetailMatrix.GetCurrentRow();

            // With no current row, the band is cancelled and prints nothing.
            if(currentRow == null)
            {
                e.Cancel = true;
                return;
            }

            EvaluationMatrixJoin.Full evalObject = currentRow as EvaluationMatrixJoin.Full;

            // A missing or non-boolean HideEmptyMatrixLineItems value falls back to false through
            // the nullable cast and ??. The abbreviation font size is passed on as raw text.
            EvaluationMatrixTableBuilder.BuildAndAttachStandardMatrix(matrixTable, evalObject, (this.Parameters["HideEmptyMatrixLineItems"].Value as bool?) ?? false, this.Parameters["MatrixAbbreviationTitleFontSize"].Value as string);
        }

        /// <summary>
        /// Runs once per row of DetailComparisonMatrix and builds a grid of items against
        /// assessment periods. A header row holds the title and the period names. Each leaf item
        /// gets a row with one abbreviation cell per period. A parent item gets a title-only row
        /// followed by one row per child item.
        /// </summary>
        private void Detail6_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var detail = sender as DetailBand;
            var matrixTable = detail.FindControl("tableComparisonMatrix", true) as XRTable;
            matrixTable.Rows.Clear();

            var comparisonMatrixObject = this.DetailComparisonMatrix.GetCurrentRow();

            if (comparisonMatrixObject == null)
            {
                detail.Visible = false;
                return;
            }

            detail.Visible = true;

            System.Drawing.Bitmap checkMark = null;
            System.Web.HttpContext current = System.Web.HttpContext.Current;
            if (current != null)
            {
                var checkMarkFileName = current.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if (System.IO.File.Exists(checkMarkFileName))
                {
                    checkMark = new System.Drawing.Bitmap(checkMarkFileName);
                }
            }

            matrixTable.Borders = DevExpress.XtraPrinting.BorderSide.All;
            matrixTable.BorderWidth = 1;
            var comparisonMatrix = comparisonMatrixObject as ComparisonMatrixItem;
            
            // If the row is not a ComparisonMatrixItem, or it has no periods, the method returns
            // here. The table was already cleared, so it prints empty.
            if(comparisonMatrix == null) return;
            var periods = comparisonMatrix.AssessmentPeriods;

            if(periods == null || periods.Count == 0) return;

            // Fixed width of the first (title) column. Period cells get no explicit width and
            // share what is left.
            int col1Width = 500;
            DevExpress.XtraPrinting.PaddingInfo paddingTitle = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            DevExpress.XtraPrinting.PaddingInfo paddingPeriod = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            // Left padding sets the indent level: titles and periods use 3, leaf and parent
            // categories 10, and child items 25, so children sit visibly under their parent.
            DevExpress.XtraPrinting.PaddingInfo paddingItem = new DevExpress.XtraPrinting.PaddingInfo() { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            DevExpress.XtraPrinting.PaddingInfo paddingCategory = new DevExpress.XtraPrinting.PaddingInfo() { Left = 10, Top = 3, Right = 3, Bottom = 3 };

            var fontNormal = matrixTable.Font;
            var fontBold = new System.Drawing.Font(fontNormal, System.Drawing.FontStyle.Bold);

            var row1 = new XRTableRow();
            var cellCourseTitle = new XRTableCell()
            {
                Text = comparisonMatrix.DisplayTitle,
                WidthF = col1Width,
                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft,
                Padding = paddingTitle,
                Font = fontBold,
                Borders = DevExpress.XtraPrinting.BorderSide.All
            };
            // The title font size defaults to the table font's size. It is replaced only when
            // MatrixTitleFontSize holds text. For example, "9" gives a 9-point bold title in the
            // same font family. Text that float.Parse cannot read throws.
            var titleFontSize = cellCourseTitle.Font.Size;
            if (string.IsNullOrEmpty(this.Parameters["MatrixTitleFontSize"].Value as string) == false) titleFontSize = float.Parse(this.Parameters["MatrixTitleFontSize"].Value as string);
            cellCourseTitle.Font = new System.Drawing.Font(cellCourseTitle.Font.Name, titleFontSize, System.Drawing.FontStyle.Bold);

            row1.Cells.Add(cellCourseTitle);

            // This cell is never added to the table. It only carries the bold period-header font,
            // sized from MatrixAbbreviationTitleFontSize when that is set.
            var cell = new XRTableCell();
            var periodFontSize = cell.Font.Size;
            if (string.IsNullOrEmpty(this.Parameters["MatrixAbbreviationTitleFontSize"].Value as string) == false) periodFontSize = float.Parse(this.Parameters["MatrixAbbreviationTitleFontSize"].Value as string);
            cell.Font = new System.Drawing.Font(cellCourseTitle.Font.Name, periodFontSize, System.Drawing.FontStyle.Bold);

            foreach (var period in periods)
            {
                var cellPeriodTitle = new XRTableCell()
                {
                    Text = period.AssessmentPeriodTypeTitle,
                    TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                    Padding = paddingPeriod,
                    Font = cell.Font
                };

                cell = cellPeriodTitle;
                row1.Cells.Add(cell);

            }

            matrixTable.Rows.Add(row1);

            // Answers for one item arrive as separate entries, one per assessment period, spread
            // across the matrices in Items. They are flattened here so they can be regrouped by
            // item.
            var items = new List<EvaluationMatrixItem.Full>();

            foreach (var matrix in comparisonMatrix.Items)
                items.AddRange(matrix.EvaluationMatrixItems);

            // GroupBy returns groups in the order their keys first appear, so sorting by Order
            // first keeps rows in matrix order. For example, entries with ID 7 for periods A and B
            // merge into one group and produce one table row.
            var grouped = items.OrderBy(x => x.Order).GroupBy(x => x.EvaluationMatrixItemID);

            foreach (var item in grouped)
            {
                var first = item.First();

                // An item with no sub-items becomes a single data row. Otherwise it becomes a
                // category header row followed by one row for each child.
                if(first.SubItems == null || first.SubItems.Count == 0)
                { 
                    var row = new XRTableRow();
                    row.Cells.Add(new XRTableCell()
                    {
                        Text = first.Title,
                        WidthF = col1Width,
                        Padding = paddingCategory,
                        Font = fontBold
                    });

                    foreach (var period in comparisonMatrix.AssessmentPeriods)
                    {
                        var tmpCell = new XRTableCell()
                        {
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
                        };

                        // Picks this item's entry for the period column. If several exist, the
                        // first in Order wins. A period with no entry shows a grey "N/A".
                        var answer = item.Where(x => x.AssessmentPeriodID == period.AssessmentPeriodID).FirstOrDefault();

                        if(answer == null)
                        {
                            tmpCell.Text = "N/A";
                            tmpCell.BackColor = System.Drawing.Color.LightGray;
                        }
                        else
                        {
                            // The answer is the scale item whose ID matches
                            // AnswerEvaluationMatrixItemScaleID, and its abbreviation is printed.
                            // A missing match also shows a grey "N/A".
                            var scale = answer.ScaleItems.Where(x => x.EvaluationMatrixScaleItemID == answer.AnswerEvaluationMatrixItemScaleID).FirstOrDefault();
                            if(scale == null)
                            {
                                tmpCell.Text = "N/A";
                                tmpCell.BackColor = System.Drawing.Color.LightGray;
                            }
                            else
                            { 
                                tmpCell.Text = scale.Abbreviation;
                            }
                        }

                        row.Cells.Add(tmpCell);
                    }

                    matrixTable.Rows.Add(row);
                }
                else
                { 
                    // The parent row has only its title cell and no period cells.
                    var rowParent = new XRTableRow();
                    var cellParent = new XRTableCell()
                    {
                        Text = first.Title,
                        Padding = paddingCategory,
                        Font = fontBold
                    };
                    rowParent.Cells.Add(cellParent);
                    matrixTable.Rows.Add(rowParent);

                    var children = new List<EvaluationMatrixItem.Full>();

                    // Children are gathered from every period's copy of the parent, so a child
                    // answered in only some periods still gets a row, with "N/A" in the other
                    // periods.
                    foreach(var hold in item)
                    { 
                        if(hold.SubItems != null)
                            children.AddRange(hold.SubItems);
                    }

                    // Children are ordered and grouped the same way as the top-level items, so
                    // each distinct child ID produces one row.
                    var grouped2 = children.OrderBy(x => x.Order).GroupBy(x => x.EvaluationMatrixItemID);

                    foreach (var subItem in grouped2)
                    {
                        var childFirst = subItem.First();

                        var row = new XRTableRow();
                        row.Cells.Add(new XRTableCell()
                        {
                            Text = childFirst.Title,
                            WidthF = col1Width,
                            Padding = paddingItem,
                            Font = fontBold
                        });

                        foreach (var period in comparisonMatrix.AssessmentPeriods)
                        {
                            var tmpCell = new XRTableCell()
                            {
                                TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter
                            };

                            var answer = subItem.Where(x => x.AssessmentPeriodID == period.AssessmentPeriodID).FirstOrDefault();

                            if (answer == null)
                            {
                                tmpCell.Text = "N/A";
                                tmpCell.BackColor = System.Drawing.Color.LightGray;
                            }
                            else
                            {
                                var scale = answer.ScaleItems.Where(x => x.EvaluationMatrixScaleItemID == answer.AnswerEvaluationMatrixItemScaleID).FirstOrDefault();
                                if (scale == null)
                                {
                                    tmpCell.Text = "N/A";
                                    tmpCell.BackColor = System.Drawing.Color.LightGray;
                                }
                                else
                                {
                                    tmpCell.Text = scale.Abbreviation;
                                }
                            }

                            row.Cells.Add(tmpCell);
                        }

                        matrixTable.Rows.Add(row);

                    }
                }
            }
        }

        /// <summary>
        /// Decides per parent record whether the gradebook band prints at all.
        /// </summary>
        private void DetailReportGradebook_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var show = this.Parameters["ShowGradebooks"].Value as bool?;
            // A null ShowGradebooks value counts as hidden as well as false, because only an
            // explicit true passes this check.
            if(show != true)
            {
                e.Cancel = true;
                return;
            }

            var detail = sender as DetailReportBand;
            // The record comes from the parent report's current row, read as an EndOfSemesterItem.
            // A null or empty GradebookCategories list cancels the band for that record.
            var item = detail.Report.GetCurrentRow() as EndOfSemesterItem;
            if(item.GradebookCategories == null || item.GradebookCategories.Count == 0) e.Cancel = true;

        }


    }
}
