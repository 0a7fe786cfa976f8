using DevExpress.XtraReports.UI;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterWithStudentFeedbackReport : DevExpressReportWrapper
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand headerStudent;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRLabel txtCoverStudentTitle;
        private XRLabel txtCoverTermProgramDisplay;
        private XRLabel txtAttendanceTop;
        private GroupFooterBand footerStudent;
        private DetailReportBand DetailReportForItems;
        private DetailBand Detail1;
        private XRLabel txtAttendanceBottom;
        private XRLabel xrLabel10;
        private GroupHeaderBand headerDepartment;
        private XRLabel txtDepartmentTitle;
        private XRTable tableMatrix;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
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
        private XRLabel txtMatrixScaleKeyTitle;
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
        private DetailReportBand DetailComparisonMatrix;
        private DetailBand Detail6;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel txtReportTitle;
        private XRPanel xrPanel10;
        private XRPanel xrPanel9;
        private XRPanel xrPanel11;
        private XRLabel xrLabel18;
        private XRPanel panelStudentNarrativeHeader;
        private XRLabel txtNarrativeHeader;
        private XRPanel pnlStudentCommentsHeader;
        private XRLabel txtStudentCommentsHeader;
        private XRPanel xrPanel13;
        private XRLabel txtStudentComments;
        private DetailReportBand DetailReport;
        private DetailBand Detail5;
        private XRTable tableAttendance;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell11;
        private XRTableCell xrTableCell12;
        private XRLabel txtAttendancePageTitle;
        private XRLabel txtAttendancePageSubTitle;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private GroupFooterBand GroupFooter1;
        private XRRichText attendanceExplainRichText;
        private XRLabel xrLabel6;
        private XRLabel xrLabel28;
        private XRPanel ProgramFeedbackPanel;
        private XRLabel txtStudentReflectionHeader;
        private XRLabel txtPromptHeader;
        private XRPanel ProgramFeedbackInquiryPanel;
        private XRPanel ProgramFeedbackReflectionPanel;
        private XRRichText rtPrompt;
        private XRPanel pnlStudentPromptAndReflectionInfo;
        private XRPanel pnlCourseDescription;
        private XRRichText rtCourseDescription;
        private XRLabel txtCourseDescriptionHeader;
        private XRRichText rtStudentNarrativeUpper;
        private XRLabel txtAlternativeTermTitle;
        private XRLine StudentPromptAndReflectionSectionDivider;
        private XRLabel txtCoverSchoolName;
        private XRLabel txtCoverSchoolAddress;
        private XRLabel txtDateTitle;
        private XRLabel txtProgramTitle;
        private XRLabel txtStudentTitle;
        private XRLabel txtReportDescription;
        private XRLabel txtReportTitleFirstPageHeader;

        public override IReportDatasource ReportDatasource => new ReportDatasources.EndOfSemester.ByTermAndProgramQuery();
        public override bool CanDesign => true;
        public override bool CanPublish => true;

        private void Detail5_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var band = sender as DevExpress.XtraReports.UI.DetailBand;

            bool includeAttendanceGridBool = Parameters["IncludeAttendanceGridPage"].Value as bool? ?? false;
            // Parameter indicating that we don't want to show the band
            if (!includeAttendanceGridBool)
            {
                band.Visible = false;
            }
            else
            {
                // Find attendance table
                DevExpress.XtraReports.UI.XRTable attendanceTable = band.FindControl("tableAttendance", true) as DevExpress.XtraReports.UI.XRTable;

                // Clear out our columns
                attendanceTable.Rows.Clear();

                // Get current record
                var reportDatasource = band.Report.GetCurrentRow() as ReportDatasources.EndOfSemester.ByTermAndProgramQuery;
      
                // Guard
                if (reportDatasource == null)
                {
                    e.Cancel = true;
                    return;
                }

                // Get CSV
                string csv = reportDatasource.AttendanceTableCSV;

                // Guard for null / empty 
                if (string.IsNullOrEmpty(csv))
                {
                    e.Cancel = true;
                    return;
                }
          
                // Add border around the entire table
                attendanceTable.Borders = DevExpress.XtraPrinting.BorderSide.All;
                attendanceTable.BorderWidth = 1;

                // Split csv into rows
                var rows = csv.Split('\n');
                int rowCounter = 0;

                string titleFont = Parameters["TitleFont"].Value as string;

                foreach (var row in rows)
                {
                    int colCounter = 0;
                    DevExpress.XtraReports.UI.XRTableRow newRow = new DevExpress.XtraReports.UI.XRTableRow();
                    newRow.HeightF = 46;
                    var cols = row.Split(',');
                    foreach (var col in cols)
                    {
                        DevExpress.XtraReports.UI.XRTableCell newColumn = new DevExpress.XtraReports.UI.XRTableCell
                        {
                            Text = col,
                            TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter,
                            Borders = DevExpress.XtraPrinting.BorderSide.All,
                            HeightF = 46
                        };
                        // Set some stylistic choices for the first column
                        if (colCounter == 0)
                        {
                            newColumn.WidthF = 50;
                            newColumn.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                            newColumn.Padding = 5;
                            if (Parameters["BoldAttendanceGridFirstColumn"].Value as bool? ?? false)
                            {
                                if (!string.IsNullOrEmpty(titleFont))
                                {
                                    SetFontForMatrixCell(newColumn, System.Drawing.FontStyle.Bold, titleFont);
                                }
                                else
                                {
                                    // Make our font bold
                                    newColumn.Font = new System.Drawing.Font(new System.Drawing.Font("Meta-Pro Book", 10), System.Drawing.FontStyle.Bold);

                                }
                            }
                        }
                        // Set some stylistic choices for the first row
                        if (rowCounter == 0)
                        {
                            newColumn.Font = new System.Drawing.Font(new System.Drawing.Font("Meta-Pro Book", 10), System.Drawing.FontStyle.Bold);
                        }
                        // Add column
                        newRow.Cells.Add(newColumn);
                        colCounter++;
                    }
                    attendanceTable.Rows.Add(newRow);
                    rowCounter++;
                }
            }
        }
    }
}
