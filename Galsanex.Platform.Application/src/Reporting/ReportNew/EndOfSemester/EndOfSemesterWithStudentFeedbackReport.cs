/*
 * Builds a DevExpress end-of-semester report with student feedback and adjusts it at print time.
 * The constructor places a wide logo on the cover, but only when running inside a web request
 * whose app contains the image file. The report-level BeforePrint handler reads the report
 * parameters and applies them as fonts, visibility, logo sizing and page-keeping settings. The
 * band handlers work per data row: Detail2_BeforePrint rebuilds the evaluation-matrix table for
 * the current matrix row, and DetailReportGradebook_BeforePrint cancels the gradebook band when it
 * is switched off or the row has no categories.
 */
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterWithStudentFeedbackReport : DevExpressReportWrapper {
        
        string _reporttype = "END OF SEMESTER";
        string actual_student_title = "";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent creates the controls, including picMainLogo, so it must run before
        /// Init and before the logo step touches them. The logo is set only if a request context
        /// exists and the file is on disk. Any exception while loading is caught, so construction
        /// still completes.
        /// </summary>
        public EndOfSemesterWithStudentFeedbackReport() {
            InitializeComponent();
            Init();            
            try {
                Bitmap picFile = null;
                Bitmap mainLogoFile = null;

                // HttpContext.Current is null outside an ASP.NET request, for example when the
                // report is generated in a background job. In that case the logo step is skipped
                // and picMainLogo keeps its designer state.
                System.Web.HttpContext context = System.Web.HttpContext.Current;

                if (context != null) {
                    string mainLogoPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-lg.png");                   
                    if (System.IO.File.Exists(mainLogoPath)) {
                        mainLogoFile = new Bitmap(mainLogoPath);
                        // The report-level BeforePrint handler may still change this image's URL,
                        // sizing or visibility once parameters are known.
                        picMainLogo.Image = mainLogoFile;
                        this.picMainLogo.Visible = true;
                    }
                }
            } catch { }
        }

        private void Detail6_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
        }

        /// <summary>
        /// Rebuilds tableMatrix from scratch for each matrix record. The table starts empty, then
        /// gets a bold header row and then rows for each item in Order. Each item can add a scale
        /// row, description rows and a block of sub-item rows.
        /// </summary>
        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            DevExpress.XtraReports.UI.DetailBand detail = sender as DevExpress.XtraReports.UI.DetailBand;
            DevExpress.XtraReports.UI.XRTable theTable = detail.FindControl("tableMatrix", true) as DevExpress.XtraReports.UI.XRTable;

            // The same table control is used for every matrix record, so the rows built for the
            // previous record are removed first.
            theTable.Rows.Clear();

            object currentRow = this.DetailMatrix.GetCurrentRow();

            // With no current matrix record the band is cancelled rather than printed as an empty
            // table.
            if (currentRow == null) {
                e.Cancel = true;
                return;
            }

            System.Drawing.Bitmap checkFile = null;
            System.Web.HttpContext context = System.Web.HttpContext.Current;
            if (context != null) {
                string checkPath = context.Server.MapPath("~/client-assets/images/reports/checkmark.png");
                if (System.IO.File.Exists(checkPath)) {
                    checkFile = new Bitmap(checkPath);
                }
            }

            theTable.Borders = DevExpress.XtraPrinting.BorderSide.All;
            theTable.BorderWidth = 1;

            EvaluationMatrixJoin.Full evaluationEditor = currentRow as EvaluationMatrixJoin.Full;
            // A matrix without scale items is handled as an empty list, so the lookups below find
            // nothing and print "N/A".
            var scalarItems = evaluationEditor.ScaleItems ?? new List<EvaluationMatrixScaleItem>();

            var forceNewPage = false;

            var titleWidth = 500;

            DevExpress.XtraPrinting.PaddingInfo titlePadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            DevExpress.XtraPrinting.PaddingInfo parentPadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 3, Top = 3, Bottom = 3, Right = 3 };
            DevExpress.XtraPrinting.PaddingInfo childPadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 25, Top = 3, Right = 3, Bottom = 3 };
            DevExpress.XtraPrinting.PaddingInfo childNarrativePadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 40, Top = 3, Right = 3, Bottom = 3 };
            DevExpress.XtraPrinting.PaddingInfo subChildPadding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 10, Top = 3, Right = 3, Bottom = 3 };

            // Scale items are sorted by Order. Only the ID lookups below use them, so the order
            // does not affect the answer shown.
            scalarItems = scalarItems.OrderBy(x => x.Order).ToList();
            var availableWidth = 3.8;
            var cellWidth = availableWidth / scalarItems.Count;
            var titleFontSize = 6.8;
            // The default fonts are Garamond 10 regular and bold. A non-empty TitleFont parameter
            // replaces the bold title font with that family at size 10.
            var regularFont = new Font(new Font("garamond", 10), FontStyle.Regular);
            var titleFont = new Font(regularFont, FontStyle.Bold);

            if (!string.IsNullOrEmpty(this.Parameters["TitleFont"].Value as string)) {
                titleFont = new Font(new Font(this.Parameters["TitleFont"].Value as string, 10), FontStyle.Bold);
            }

            DevExpress.XtraReports.UI.XRTableRow headerRow = new DevExpress.XtraReports.UI.XRTableRow();
            DevExpress.XtraReports.UI.XRTableCell titleCell = new DevExpress.XtraReports.UI.XRTableCell() {
                Text = evaluationEditor.DisplayTitle
                , WidthF = titleWidth
                , TextAlignment = TextAlignment.MiddleLeft
                , Padding = parentPadding
                , Font = titleFont
                , Borders = BorderSide.None
            };

            float titleFontSizeF = titleCell.Font.Size;
            // MatrixTitleFontSize is parsed with float.Parse, so a value such as "12" gives a 12pt
            // bold header. A non-numeric string throws FormatException.
            if (!string.IsNullOrEmpty(this.Parameters["MatrixTitleFontSize"].Value as string)) titleFontSizeF = float.Parse(this.Parameters["MatrixTitleFontSize"].Value as string);

            titleCell.Font = new Font(titleCell.Font.Name, titleFontSizeF, FontStyle.Bold);
            headerRow.Cells.Add(titleCell);
            theTable.Rows.Add(headerRow);

            // Items print in ascending Order. Each item's flags pick its rows: UseScale adds a
            // title plus answer row, UseNarrative or UseDescription with a non-empty answer adds a
            // text row, and SubItems adds a nested block.
            foreach (EvaluationMatrixItem.Full item in evaluationEditor.EvaluationMatrixItems.OrderBy(x => x.Order)) {
                bool itemHasNonNarrativeScales = false;

                if (item.UseScale) {
                    DevExpress.XtraReports.UI.XRTableRow childRow = new DevExpress.XtraReports.UI.XRTableRow();
                  
                    childRow.Cells.Add(
                        new DevExpress.XtraReports.UI.XRTableCell() {
                            Text = item.Title
                            , WidthF = titleWidth
                            , Padding = subChildPadding
                            , Font = regularFont
                        }
                    );

                    DevExpress.XtraReports.UI.XRTableCell scaleCell = new DevExpress.XtraReports.UI.XRTableCell() {
                        TextAlignment = TextAlignment.MiddleRight
                    };
                    // The answer is matched by its scale ID against the matrix's scale items. A
                    // null answer ID, or an ID with no match, prints "N/A" on a light gray
                    // background. Otherwise the scale item's Abbreviation is printed.
                    EvaluationMatrixScaleItem scaleItem = item.AnswerEvaluationMatrixItemScaleID == null
                        ? null
                        : scalarItems
                            .Where(x => x.EvaluationMatrixScaleItemID == item.AnswerEvaluationMatrixItemScaleID)
                            .FirstOrDefault();
                    if (scaleItem == null) {
                        scaleCell.Text = "N/A";
                        scaleCell.BackColor = Color.LightGray;
                    } else {
                        scaleCell.Text = scaleItem.Abbreviation;
                    }
                    childRow.Cells.Add(scaleCell);
                    // This marks that the item's title has already printed beside its scale
                    // answer. The sub-item block uses it to skip a second heading.
                    itemHasNonNarrativeScales = true;
                    theTable.Rows.Add(childRow);
                }
                
                // Text is printed only when narrative or description is enabled and the answer is
                // non-empty. For a description-only item (no scale, no narrative), a bold title
                // row with left, top and right borders comes first. The text row below uses the
                // same borders and a 25 indent. A narrative answer prints borderless with 3-unit
                // padding.
                if ((item.UseNarrative || item.UseDescription) && !string.IsNullOrEmpty(item.AnswerDescription)) {
                    if (!item.UseScale && !item.UseNarrative) {
                        DevExpress.XtraReports.UI.XRTableRow childRowTitle = new DevExpress.XtraReports.UI.XRTableRow();
                        childRowTitle.Cells.Add(
                            new DevExpress.XtraReports.UI.XRTableCell() {
                                Text = item.Title
                                , WidthF = titleWidth
                                , TextAlignment = TextAlignment.MiddleLeft
                                , Padding = subChildPadding
                                , Font = titleFont
                                , Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right
                            }
                        );
                        theTable.Rows.Add(childRowTitle);
                    }
                    var childRow = new DevExpress.XtraReports.UI.XRTableRow();
                    childRow.Cells.Add(
                        new DevExpress.XtraReports.UI.XRTableCell() {
                            Text = item.AnswerDescription
                            , Multiline = true
                            , Padding = (item.UseNarrative ? titlePadding : childPadding)
                            , Borders = item.UseNarrative ? BorderSide.None : (BorderSide.Left | BorderSide.Top | BorderSide.Right)
                        }
                    );

                    theTable.Rows.Add(childRow);
                }
                

                if (item.SubItems != null && item.SubItems.Count > 0) {
                    // When no scale row showed the item's title, it prints here as a section
                    // heading, with 15 units of top padding and a bottom border.
                    if (!itemHasNonNarrativeScales) {
                        DevExpress.XtraReports.UI.XRTableRow subTitleRow = new DevExpress.XtraReports.UI.XRTableRow();
                        subTitleRow.Cells.Add(
                            new DevExpress.XtraReports.UI.XRTableCell() {
                                Text = item.Title
                                , Padding = new DevExpress.XtraPrinting.PaddingInfo() { Left = 0, Top = 15, Right = 3, Bottom = 3 }
                                , Font = titleFont
                                , Borders = BorderSide.Bottom
                            }
                        );
                        theTable.Rows.Add(subTitleRow);
                    }

                    // Sub-items print in ascending Order, indented 25 with the regular font. A
                    // scale answer is resolved the same way as for top-level items.
                    foreach (EvaluationMatrixItem.Full subItem in item.SubItems.OrderBy(x => x.Order)) {
                        DevExpress.XtraReports.UI.XRTableRow childRow = new DevExpress.XtraReports.UI.XRTableRow();
                        childRow.Cells.Add(
                            new DevExpress.XtraReports.UI.XRTableCell() {
                                Text = subItem.Title
                                , WidthF = titleWidth
                                , Padding = childPadding
                                , Font = regularFont
                            }
                        );

                        if (subItem.UseScale) {
                            DevExpress.XtraReports.UI.XRTableCell subScaleCell = new DevExpress.XtraReports.UI.XRTableCell() {
                                TextAlignment = TextAlignment.MiddleRight
                            };
                            EvaluationMatrixScaleItem subScaleItem = subItem.AnswerEvaluationMatrixItemScaleID == null
                                ? null
                                : scalarItems
                                    .Where(x => x.EvaluationMatrixScaleItemID == subItem.AnswerEvaluationMatrixItemScaleID)
                                    .FirstOrDefault();
                            if (subScaleItem == null) {
                                subScaleCell.Text = "N/A";
                                subScaleCell.BackColor = Color.LightGray;
                            } else {
                                subScaleCell.Text = subScaleItem.Abbreviation;
                            }
                            childRow.Cells.Add(subScaleCell);                            
                        }

                        // The plain title row is added in every case except one: a sub-item that
                        // uses only description (no scale, no narrative) and has a non-empty
                        // answer. Trace: UseScale=false, UseNarrative=false, UseDescription=true,
                        // AnswerDescription="Good" makes all four tests false. The row is skipped,
                        // and the bold bordered title row below takes its place.
                        if (subItem.UseScale || subItem.UseNarrative || !subItem.UseDescription || string.IsNullOrEmpty(subItem.AnswerDescription)) theTable.Rows.Add(childRow);
                        if ((subItem.UseNarrative || subItem.UseDescription) && !string.IsNullOrEmpty(subItem.AnswerDescription)) {
                            if (!subItem.UseScale && !subItem.UseNarrative) {
                                DevExpress.XtraReports.UI.XRTableRow childRowTitle = new DevExpress.XtraReports.UI.XRTableRow();
                                childRowTitle.Cells.Add(
                                    new DevExpress.XtraReports.UI.XRTableCell() {
                                        Text = subItem.Title
                                        , WidthF = titleWidth
                                        , TextAlignment = TextAlignment.MiddleLeft
                                        , Padding = childPadding
                                        , Font = titleFont
                                        , Borders = BorderSide.Left | BorderSide.Top | BorderSide.Right
                                    }
                                );
                                theTable.Rows.Add(childRowTitle);
                            }
                            var childRow2 = new DevExpress.XtraReports.UI.XRTableRow();
                            childRow2.Cells.Add(
                                new DevExpress.XtraReports.UI.XRTableCell() {
                                    Text = subItem.AnswerDescription
                                    , Multiline = true
                                    , Padding = (item.UseNarrative ? childPadding : childNarrativePadding)
                                }
                            );

                            theTable.Rows.Add(childRow2);
                        }
                    }
                }

                
            }
        }

        /// <summary>
        /// Prints the gradebook band only when ShowGradebooks is exactly true. A null or false
        /// parameter cancels the band. It is also cancelled when the parent report's current
        /// EndOfSemesterItem has no gradebook categories (null or empty list).
        /// </summary>
        private void DetailReportGradebook_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            if ((this.Parameters["ShowGradebooks"].Value as bool?) != true) {
                e.Cancel = true;
                return;
            }

            DevExpress.XtraReports.UI.DetailReportBand g = sender as DevExpress.XtraReports.UI.DetailReportBand;
        
            EndOfSemesterItem item = g.Report.GetCurrentRow() as EndOfSemesterItem;

            if (item.GradebookCategories == null || item.GradebookCategories.Count == 0) e.Cancel = true;
        }

        /// <summary>
        /// Turns the report parameters into layout settings before printing. Flags tested with "==
        /// false" hide a part only when set to false, so a null value leaves the designer default.
        /// Flags tested with "== true" show a part only when set to true.
        /// </summary>
        private void EndOfSemesterWithStudentFeedbackReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            string font = this.Parameters["TitleFont"].Value as string;
            // A non-empty TitleFont is applied through SetFont to every title and header control
            // on the cover and the pages. An empty value leaves the designer fonts.
            if (!string.IsNullOrEmpty(font)) {
                SetFont(txtCoverStudentTitle, font);
                SetFont(txtCoverSchoolAddress, font);
                SetFont(txtCoverSchoolName, font);
                SetFont(txtCoverTermProgramDisplay, font);
                SetFont(txtStudentTitle, font);
                SetFont(txtProgramTitle, font);
                SetFont(txtDateTitle, font);
                SetFont(txtCourseTitle, font);
                SetFont(txtDepartmentTitle, font);
                SetFont(txtTeacherTitle, font);
                SetFont(txtNarrativeHeader, font);
                SetFont(txtPromptHeader, font);
                SetFont(txtStudentCommentsHeader, font);
                SetFont(txtStudentReflectionHeader, font);
                SetFont(txtCourseDescriptionHeader, font);
                SetFont(txtAttendancePageTitle, font);
                SetFont(txtAttendancePageSubTitle, font);
                SetFont(txtAlternativeTermTitle, font);
                SetFont(txtReportTitle, font);
                SetFont(txtReportTitleFirstPageHeader, font);
            }

            string alternativeLogo = this.Parameters["URLForAlternativeLogoOnCoverSheet"].Value as string;
            // A non-empty URL is assigned as the logo's ImageUrl. An empty value keeps the image
            // loaded in the constructor.
            if (!string.IsNullOrEmpty(alternativeLogo)) {
                this.picMainLogo.ImageUrl = alternativeLogo;
            }

            // ShowLogo set to false hides the logo. A true or null value keeps it and applies
            // CoverSheetLogoImageSizing. Any string other than the four recognised names leaves
            // the designer's sizing mode.
            if ((this.Parameters["ShowLogo"].Value as bool?) == false) {
                this.picMainLogo.Visible = false;
            } else {
                string sizing = this.Parameters["CoverSheetLogoImageSizing"].Value as string;
                if (sizing == "Normal") this.picMainLogo.Sizing = ImageSizeMode.Normal;
                else if (sizing == "StretchImage") this.picMainLogo.Sizing = ImageSizeMode.StretchImage;
                else if (sizing == "ZoomImage") this.picMainLogo.Sizing = ImageSizeMode.ZoomImage;
                else if (sizing == "Squeeze") this.picMainLogo.Sizing = ImageSizeMode.Squeeze;
            }

            if ((this.Parameters["ShowLogo"].Value as bool?) == false) {
                this.picMainLogo.Visible = false;
            }

            var dataSource = (sender as DevExpressReportWrapper).DataSource;
            var type = dataSource.GetType();

            if ((this.Parameters["ShowSchoolName"].Value as bool?) == false) {
                txtCoverSchoolName.Visible = false;
                txtCoverSchoolAddress.Visible = false;
            }

            // CoverSheet "No" hides the student cover header. "Only" hides the detail, the item
            // report and the student footer, so just the cover prints. Any other value changes
            // nothing.
            if ((this.Parameters["CoverSheet"].Value as string) == "No") this.headerStudent.Visible = false;
            else if ((this.Parameters["CoverSheet"].Value as string) == "Only") {
                this.Detail.Visible = false;
                this.DetailReportForItems.Visible = false;
                this.footerStudent.Visible = false;
            }

            var doShowReportTitle = this.Parameters["ShowReportTitleOnCover"].Value as bool?;
            if (doShowReportTitle == false) this.txtReportTitle.Visible = false;

            var doShowTeacher = this.Parameters["ShowTeacher"].Value as bool?;
            // Removing the Text binding stops the teacher title from being filled from the data
            // row. It then shows only the control's static text.
            if (doShowTeacher == false) this.txtTeacherTitle.DataBindings.Remove(this.txtTeacherTitle.DataBindings["Text"]);

            var showAttendance = this.Parameters["ShowAttendance"].Value as string;
            // Both attendance blocks start out as set by the designer. "End" shows the bottom one,
            // "Beginning" shows the top one, and any other value shows neither.
            if (showAttendance == "End") this.txtAttendanceBottom.Visible = true;
            else if (showAttendance == "Beginning") this.txtAttendanceTop.Visible = true;

            if ((this.Parameters["ShowGrades"].Value as bool?) == false) this.txtAssessment.Visible = false;
            if ((this.Parameters["ShowCourseDescription"].Value as bool?) == false) this.pnlCourseDescription.Visible = false;
            if ((this.Parameters["ShowNarrative"].Value as bool?) == false) this.pnlStudentNarrative.Visible = false;
            // The gradebook and matrix bands are made visible here only when their flags are true.
            // DetailReportGradebook_BeforePrint still cancels the gradebook band per row when a
            // row has no categories.
            if ((this.Parameters["ShowGradebooks"].Value as bool?) == true) this.DetailReportGradebook.Visible = true;
            if ((this.Parameters["ShowMatrixes"].Value as bool?) == true) this.DetailMatrix.Visible = true;

            if ((this.Parameters["ForceCourseSectionGrouping"].Value as bool?) == false) {
                // With grouping not forced, the department header is no longer kept with its
                // content, and Detail1 may split across pages.
                this.headerDepartment.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.None;
                this.Detail1.KeepTogether = false;
            }

            if ((this.Parameters["ForceMatrixToNewPageToFit"].Value as bool?) == false) {
                // With ForceMatrixToNewPageToFit set to false, the matrix header and its detail
                // bands may break across pages. They are no longer moved whole to a new page.
                this.MatrixGroupHeader.KeepTogether = false;
                this.Detail2.KeepTogether = false;
                this.Detail6.KeepTogether = false;
            }
        }
    }
}
