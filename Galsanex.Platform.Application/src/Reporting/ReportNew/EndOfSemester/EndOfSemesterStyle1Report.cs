/*
 * Configures and fills a DevExpress end-of-semester student report. The constructor builds the
 * layout, then loads a small and a large logo from the web application's image folder when an HTTP
 * request is in progress. Before the report prints, its BeforePrint handler reads the report
 * parameters and uses them to set title fonts, show or hide labels, panels and bands, and choose
 * page breaks and keep-together behaviour. When matrix keys go on a separate page, that handler
 * also builds one HTML key holding each distinct evaluation scale in the data source, then clears
 * ScaleDescription on each item's matrices. A second handler cancels the gradebook band when
 * gradebooks are turned off or the current row has no gradebook categories.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.ObjectBinding;
using System.Drawing.Printing;


using DevExpress.XtraPrinting;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;
using System.Drawing.Drawing2D;
using System.Web;


namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {
        private string _reporttype = "END OF SEMESTER";
        private string actual_student_title = "";
        private IContainer components = null;

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand headerStudent;
        private ObjectDataSource objectDataSource1;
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
        private XRPanel pnlCourseDescription;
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
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRPanel xrPanel10;
        private XRPanel xrPanel9;
        private XRPanel xrPanel11;
        private XRLabel xrLabel18;
        private XRPanel pnlNarrative;
        private XRLabel txtNarrativeHeader;
        private PageHeaderBand PageHeader;
        private XRLabel duplex_label;
        private SubBand SignaturePage;
        private XRLine xrLine5;
        private XRLabel txtAttendanceSignature;
        private XRLine xrLine6;
        private XRLine xrLine4;
        private XRLabel txtSignatureDate;
        private XRLabel txtRightSignatureLabel;
        private XRLabel txtLeftSignatureLabel;
        private XRLabel xrLabel25;
        private XRRichText rtCourseDescription;
        private XRLabel txtCourseDescriptionHeader;
        private XRRichText rtStudentNarrativeUpper;
        private DetailReportBand CoursePageBreak;
        private DetailBand Detail5;
        private XRPanel xrPanel12;
        private XRRichText rtStudentCanvasNarrativeUpper;
        private XRLabel txtCanvasNarrativeHeader;
        private XRTable tableCourseGrades;
        private XRTableRow xrTableRow3;
        private XRTableCell xrTableCell7;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell9;

        public EndOfSemesterStyle1Report()
        {
            InitializeComponent();
            Init();
            DuplexList = new List<DuplexShape>();
            // Any exception while loading the logos is swallowed, so a missing or unreadable image
            // leaves both picture boxes as the designer left them.
            try
            {
                Bitmap smallLogo = null;
                Bitmap largeLogo = null;
                // HttpContext.Current is null outside a web request, for example in a background
                // job, and then no logo is loaded.
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    // MapPath turns the app-relative path into a physical path, and File.Exists on
                    // that path decides whether the small logo is used.
                    string smallLogoPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");
                    if (System.IO.File.Exists(smallLogoPath))
                    {
                        smallLogo = new Bitmap(smallLogoPath);
                        this.picLogo1.Image = smallLogo;
                        // The picture box is resized through GetPictureSize, called with the
                        // values 315 and 106 for the small logo.
                        this.picLogo1.SizeF = GetPictureSize(picLogo1, 315, 106);
                        this.picLogo1.Visible = true;
                    }

                    string largeLogoPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-lg.png");
                    if (System.IO.File.Exists(largeLogoPath))
                    {
                        largeLogo = new Bitmap(largeLogoPath);
                        this.picMainLogo.Image = largeLogo;
                        // The large cover logo goes through the same sizing, called with 750 and
                        // 277.
                        this.picMainLogo.SizeF = GetPictureSize(picMainLogo, 750, 277);
                        this.picMainLogo.Visible = true;
                    }
                }
            }
            catch
            {
            }
        }

        public override IReportDatasource ReportDatasource
        {
            // Each read builds a new ByTermAndProgramQuery, so callers never share a data source
            // instance through this property.
            get { return new ByTermAndProgramQuery(); }
        }

        public override bool CanDesign
        {
            get { return true; }
        }

        public override bool CanPublish
        {
            get { return true; }
        }

        public List<int> WatermarkPageRange { get; set; }

        /// <summary>
        /// Setting e.Cancel suppresses the gradebook detail band for the current student row only;
        /// later rows are checked again.
        /// </summary>
        private void DetailReportGradebook_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The "as bool?" cast yields null when the parameter is unset or not a bool, and null
            // counts as off here.
            bool? showgradebooks = base.Parameters["ShowGradebooks"].Value as bool?;
            if (showgradebooks != true)
            {
                e.Cancel = true;
                return;
            }

            var report = sender as DevExpress.XtraReports.UI.DetailReportBand;

            // The current row of the report that owns the band is read as an EndOfSemesterItem; a
            // null or empty GradebookCategories list means there is nothing to print.
            var item = report.Report.GetCurrentRow() as EndOfSemesterItem;
            if (item.GradebookCategories == null || item.GradebookCategories.Count == 0)
            {
                e.Cancel = true;
            }
        }

        private void EndOfSemesterStyle1Report_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // TitleFont holds a font family name. Fonts are replaced only when it is non-empty;
            // otherwise the designed fonts stay.
            var userTitle = base.Parameters["TitleFont"].Value as string;
            FontStyle style = FontStyle.Bold;
            if (!string.IsNullOrEmpty(userTitle))
            {
                // Each size parameter must be a numeric string that float.Parse can read in the
                // current culture, such as "24"; a null or non-numeric value throws. All cover
                // labels use bold.
                this.txtCoverStudentTitle.Font = new Font(userTitle, float.Parse(base.Parameters["CoverSheetStudentNameFontSize"].Value as string), style);
                this.txtCoverTermProgramDisplay.Font = new Font(userTitle, float.Parse(base.Parameters["CoverSheetStudentProgramFontSize"].Value as string), style);
                this.xrLabel22.Font = new Font(userTitle, float.Parse(base.Parameters["CoverSheetTermFontSize"].Value as string), style);
                this.txtCoverSchoolName.Font = new Font(userTitle, float.Parse(base.Parameters["CoverSheetSchoolNameFontSize"].Value as string), style);
                this.txtCoverSchoolAddress.Font = new Font(userTitle, float.Parse(base.Parameters["CoverSheetSchoolAddressFontSize"].Value as string), style);
                this.xrLabel23.Font = new Font(userTitle, float.Parse(base.Parameters["CoverSheetReportTitleFontSize"].Value as string), style);

                // The body title labels take the same family through SetFont, without a per-label
                // size parameter.
                this.SetFont(this.txtStudentTitle, userTitle);
                this.SetFont(txtCourseTitle, userTitle);
                this.SetFont(this.txtDepartmentTitle, userTitle);
                this.SetFont(this.txtTeacherTitle, userTitle);
            }

            // A non-empty URL replaces any cover logo loaded in the constructor, and the box is
            // resized with the same 750 and 277 values.
            string overlay_urlLogo = base.Parameters["URLForAlternativeLogoOnCoverSheet"].Value as string;
            if (!string.IsNullOrEmpty(overlay_urlLogo))
            {
                picMainLogo.ImageUrl = overlay_urlLogo;
                this.picMainLogo.SizeF = GetPictureSize(picMainLogo, 750, 277);
            }

            // Comparing with false means an unset or non-bool parameter leaves the logo visible;
            // only an explicit false hides it.
            if ((base.Parameters["ShowLogoOnCoverSheet"].Value as bool?) == false)
            {
                this.picMainLogo.Visible = false;

            }
            if ((base.Parameters["ShowLogo"].Value as bool?) == false)
            {
                this.picLogo1.Visible = false;
            }

            // Comparing with "!= true" means an unset parameter hides the key band; only an
            // explicit true shows it and builds the key text.
            if ((base.Parameters["PrintMatrixKeysOnSeparatePage"].Value as bool?) != true)
            {
                this.bandMatrixScaleKeys.Visible = false;
            }
            else
            {
                this.bandMatrixScaleKeys.Visible = true;
                // The sender is the report itself, and its DataSource holds the rows the key is
                // built from.
                var source = (sender as DevExpressReportWrapper).DataSource;
                var type = source.GetType();

                // The key is built only when the data source is a List of ByTermAndProgramQuery.
                // Any other source leaves txtAllScaleKeys with its designed content.
                if (source is List<ByTermAndProgramQuery> list)
                {
                    StringBuilder html = new StringBuilder();
                    // Scale IDs already written are tracked across every query and student, so
                    // each scale appears once in the combined key even when many students share
                    // it.
                    List<Guid> usedIds = new List<Guid>();
                    foreach (ByTermAndProgramQuery data in list)
                    {
                        if (data.Items == null)
                            continue;
                        foreach (EndOfSemesterItem item in data.Items)
                        {
                            // Items with neither regular nor comparison matrices add nothing to
                            // the key.
                            if (item.Matrices == null && item.ComparisonMatrices == null)
                                continue;



                            // Regular matrices and the inner items of each comparison matrix go
                            // into one list, so scales used only in comparisons also get a key
                            // entry.
                            List<EvaluationMatrixJoin.Full> matrices = new List<EvaluationMatrixJoin.Full>();
                            if (item.Matrices != null)
                            {
                                matrices.AddRange(item.Matrices);
                            }
                            if (item.ComparisonMatrices != null)
                            {
                                foreach (var comp in item.ComparisonMatrices)
                                    matrices.AddRange(comp.Items);
                            }
                            foreach (var matrix in matrices)
                            {
                                // A matrix without a scale ID cannot be deduplicated and is left
                                // out of the key.
                                if (matrix.EvaluationMatrixScaleID == null)
                                    continue;

                                //Skip this matrix if scales have already been printed
                                if (usedIds.Contains(matrix.EvaluationMatrixScaleID.Value))
                                    continue;

                                //Skip this matrix if there are no scale items to show
                                if (matrix.ScaleItems == null || matrix.ScaleItems.Count == 0)
                                    continue;

                                // Title, ScaleDescription and EvaluationMatrixScaleDescription are
                                // read from the first matrix seen for each scale.
                                string title = matrix.EvaluationMatrixScaleTitle;
                                string description = matrix.ScaleDescription;
                                string scaleDescription = matrix.EvaluationMatrixScaleDescription;
                                StringBuilder scaleKey = new StringBuilder();
                                // Scale items are listed by Order and only active ones are kept.
                                // For example, an item with Abbreviation "M", Title "Meets" and an
                                // empty Description gives "M: Meets<br/>".
                                foreach (var si in matrix.ScaleItems.OrderBy(x => x.Order))
                                {
                                    if (si.Active)
                                        scaleKey.AppendFormat("{0}: {1}<br/>", si.Abbreviation, string.IsNullOrEmpty(si.Description) ? si.Title : si.Description);
                                }

                                // Line feeds in the scale description become HTML breaks, and the
                                // text is wrapped in an italic "Description:" line placed before
                                // the key.
                                if (!string.IsNullOrEmpty(scaleDescription))
                                    scaleDescription = string.Format("<span style='font-style:italic;display: inline-block;margin-bottom: 2px;'>Description: {0}</span><br/>", scaleDescription.Replace("\n", "<br />"));

                                // Each scale block is a bold 12pt title, the optional description,
                                // an underlined "Key" heading and the item lines, all in 10pt
                                // Arial.
                                html.AppendFormat("<span style='font-family: arial;font-size: 10pt;'><span style='font-size: 12pt;font-weight: bold;'>Title: {0}</span><br />{1}<span style='text-decoration: underline;'>Key</span><br />{2}<br/></span>", title, scaleDescription, scaleKey.ToString());
                                // The ID is recorded only after a block is written. A matrix
                                // skipped for having no scale items therefore does not stop a
                                // later matrix with the same scale from printing its key.
                                usedIds.Add(matrix.EvaluationMatrixScaleID.Value);
                            }
                            // Once the key text has been gathered, ScaleDescription is set to null
                            // on the item's comparison matrix objects and regular matrices. This
                            // changes the shared data objects, so anything bound to
                            // ScaleDescription later prints empty. The inner items of comparison
                            // matrices are not cleared here.
                            if (item.ComparisonMatrices != null)
                            {
                                foreach (var matrix in item.ComparisonMatrices)
                                {
                                    matrix.ScaleDescription = null;
                                }
                            }
                            if (item.Matrices != null)
                                foreach (var matrix in item.Matrices)
                                    matrix.ScaleDescription = null;

                        }
                    }
                    // The combined HTML is assigned once, after every query and item has been
                    // scanned.
                    this.txtAllScaleKeys.Html = html.ToString();
                }
            }
            // The absence panel is only switched on here; when the parameter is not true it keeps
            // its designed visibility.
            if ((base.Parameters["ShowAbsentAndTardy"].Value as bool?) == true)
            {
                this.panelAbsent.Visible = true;
            }
            if ((base.Parameters["ShowSchoolName"].Value as bool?) == false)
            {
                this.txtCoverSchoolName.Visible = false;
                this.txtCoverSchoolAddress.Visible = false;
            }

            // "No" hides the student group header. "Only" hides the detail, the per-item detail
            // report and the student footer, leaving that header. Any other value changes neither.
            if ((base.Parameters["CoverSheet"].Value as string) == "No")
                this.headerStudent.Visible = false;
            else if ((base.Parameters["CoverSheet"].Value as string) == "Only")
            {
                this.Detail.Visible = false;
                this.DetailReportForItems.Visible = false;
                this.footerStudent.Visible = false;
            }

            
            // An unset value leaves the cover report title visible; only false hides it.
            bool? showCoverTitle = base.Parameters["ShowReportTitleOnCover"].Value as bool?;
            if (showCoverTitle == false)
                this.xrLabel23.Visible = false;

            // Unlike most flags, an unset ShowTeacher shows the teacher title, because only an
            // explicit false takes the hiding branch.
            bool? showTeacher = base.Parameters["ShowTeacher"].Value as bool?;
            if (showTeacher == false)
                this.txtTeacherTitle.Visible = false;
            else
                this.txtTeacherTitle.Visible = true;

            // At most one attendance label is switched on, chosen by the exact strings "End",
            // "Beginning" or "Signature". Labels not chosen keep their designed visibility.
            string attendanceOption = base.Parameters["ShowAttendance"].Value as string;
            if (attendanceOption == "End")
                this.txtAttendanceBottom.Visible = true;
            else if (attendanceOption == "Beginning")
                this.txtAttendanceTop.Visible = true;
            else if (attendanceOption == "Signature")
                this.txtAttendanceSignature.Visible = true;

            // Only an explicit false hides the assessment label; an unset value leaves it as
            // designed.
            if ((base.Parameters["ShowGrades"].Value as bool?) == false)
            {
                this.txtAssessment.Visible = false;
            }

            if ((base.Parameters["ShowCourseDescription"].Value as bool?) == false)
            {
                this.pnlCourseDescription.Visible = false;
            }
            // These bands are only switched on here. The gradebook band can still be cancelled per
            // row by DetailReportGradebook_BeforePrint.
            if ((base.Parameters["ShowGradebooks"].Value as bool?) == true)
            {
                this.DetailReportGradebook.Visible = true;
            }

            if ((base.Parameters["ShowMatrixes"].Value as bool?) == true)
            {
                this.DetailMatrix.Visible = true;
            }

            if ((base.Parameters["ShowComparisonMatrixes"].Value as bool?) == true)
            {
                this.DetailComparisonMatrix.Visible = true;
            }

            // With grouping not forced, the department header no longer has to print with its
            // first detail row, and course detail rows may split across pages.
            if ((base.Parameters["ForceCourseSectionGrouping"].Value as bool?) == false)
            {
                this.headerDepartment.GroupUnion = GroupUnion.None;
                this.Detail1.KeepTogether = false;
            }

            // With false, matrix headers and regular and comparison matrix rows may break across
            // pages instead of moving whole to a new page.
            if ((base.Parameters["ForceMatrixToNewPageToFit"].Value as bool?) == false)
            {
                this.MatrixGroupHeader.KeepTogether = false;
                this.Detail2.KeepTogether = false;
                this.Detail6.KeepTogether = false;
            }

            // Removing breaks clears the page break on the scale key band and the student footer.
            // It also sets the student title to 12pt using Font(name, size), which gives a regular
            // style with the same family.
            if ((base.Parameters["RemovePageBreakBetweenStudents"].Value as bool?) == true)
            {
                this.bandMatrixScaleKeys.PageBreak = PageBreak.None;
                this.footerStudent.PageBreak = PageBreak.None;
                this.txtStudentTitle.Font = new Font(txtStudentTitle.Font.Name, 12);
            }

            // AfterBandExceptLastEntry starts a new page after each course entry except the last,
            // so no blank page follows a student's final course.
            if ((base.Parameters["ForceNewPageForEachCourse"].Value as bool?) == true)
            {
                this.CoursePageBreak.PageBreak = PageBreak.AfterBandExceptLastEntry;
            }
        }
    }
}
