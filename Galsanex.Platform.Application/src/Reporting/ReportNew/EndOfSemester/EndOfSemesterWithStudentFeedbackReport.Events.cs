/*
 * Handles the events for a DevExpress end-of-semester report that adds student program feedback.
 * It supplies help text and default values for the report parameters. Its BeforePrint handlers
 * read those parameters to set page breaks and to show or hide bands and panels. They also wrap
 * course text in HTML styling and build one combined HTML block of evaluation-matrix scale keys
 * for the whole data source. The handlers share the field actual_student_title: Detail_BeforePrint
 * stores the current student's title and xrLabel17_BeforePrint prints it. Several handlers write
 * back into the bound row objects (course descriptions, narratives and matrix scale descriptions),
 * so later bands see the changed values.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester {
    public partial class EndOfSemesterWithStudentFeedbackReport : DevExpressReportWrapper {

        /// <summary>
        /// Maps a parameter name to its help text. A new dictionary is built on every get, so edits
        /// a caller makes to the result are not kept. An entry with an empty string has no help
        /// text.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText {
            get {
                return new Dictionary<string, string>() {
                    { "AssessmentPeriodID", "Pick the Assessment Period you would like to print for. This is used because you might have a mid-semester report as well as one at the end of the semester (Term) and you can pick which one you would like to print here" },
                    { "BlockTitle", "The name for courses with 'Block Schedules' (e.g. 'Main Lessons')" },
                    { "ClassesTitle", "The name for courses without 'Block Schedules' (e.g. 'Track Classes')" },
                    { "CourseID", "If you would like to only print one course, use this option. Just make sure that course is actually offered to the program you selected or you will have an empty report" },
                    { "CoverSheet", "Allows you to specify whether or not to include a Cover Sheet (or use this to print ONLY Cover Sheets)" },
                    { "EnrollmentID", "Use this option to print only the report for one student. If left blank (default) all the students in the Program will be printed" },
                    { "HideMatrixKey", "" },
                    { "Inhouse", "Normally, when you run a term assessment report, students who are members of different households or split families—such as when the student's guardians live at separate addresses—will have one report printed for each household. If you check this box, then even if a student has guardians living at different addresses, the report will generate only a single copy of the student's report regardless of the number of households the student belongs to." },
                    { "ProgramID", "" },
                    { "ReportMessageHeader", "The text you enter here will display at the top of the report for each student (on the first page after the cover page, just below the logo and just above the top attendance summary, if the attendance is shown) and will span the entire width of the report" },
                    { "ReportMessageFooter", "The text you enter here will display at the end of the report for each student (on the last page, just after the final class and any transcript or attendance notes are listed on the report) and will span the entire width of the report" },
                    { "ReportTitle", "" },
                    { "ShowCourseAttendance", "Note: This option only works if you have elected to take attendance by course (rather than or in addition to daily attendance). This option will display attendance summary for courses." },
                    { "ShowAttendance", "This option will display daily attendance summary for each student." },
                    { "ShowCourseDescription", "This option allows you to print the report without the Course Descriptions showing. This would be helpful for " },
                    { "ShowGradebooks", "" },
                    { "ShowGrades", "" },
                    { "ShowKey", "Show the keys for the Evaluation Matrices (choose above the matrix, below, or not at all)" },
                    { "ShowLogo", "" },
                    { "ShowMatrixes", "" },
                    { "ShowNarrative", "" },
                    { "ShowSchoolName", "" },
                    { "ShowSemester", "" },
                    { "ShowTeacher", "Select to show the Teacher's name next to the Course title" },
                    { "ShowTeacherSalutation", "Would you like to show the salutation (from the People table) for the Teachers? If you select then the teacher will be displayed as 'Mr. John Smith' instead of just 'John Smith'" },
                    { "Style", "Pick the style of the report. We will be adding more styles as needed" },
                    { "TermID", "Pick the Term you would like to run this report for. This defaults to your Current Term" },
                    { "TitleFont", "What font would you like to use for the main titles in the report? Let us know if you would like us to add your font to this list" },
                    { "ReportFileName", "This is the title that Parents & Guardians will see when they see the report in the Portal" },
                    { "ForceCourseSectionGrouping", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to keep all of the course section grouped. The course section may include the department title, course title, assessment (grade), course description, student narrative, etc. This option helps to prevent situations such as where a <strong>course title appears as an orphan</strong> at the bottom of a page with the course description (and/or student narrative) forced onto a second page. (Note: this option affects only orphans (i.e., a word or few words in its own row that end a paragraph) and has no effect on widows (i.e., an opening line of a paragraph at the bottom of the column or a page); widows are always allowed)" },
                    { "ForceMatrixToNewPageToFit", "Important! If the report is printing with odd page spacing or huge blanks, try turning this option off to resolve the issue. This option helps to prevent matrixes from getting cut off at the bottom of the page when the matrix does not completely fit on the page. Matrixes that are too long to fit on a page will be forced onto a new page. Note: if the matrix is over a page long, then there is no choice but to cut if off. A good tip to avoid this issue is to split really long matrixes into multiple matrixes instead." },
                    { "ZipPDFs", "When you click 'Download as Pdf' (below), this new option will create individual PDF files (named with student name and your report title) and zip them all up and then give you a single zip file to download." },
                    { "CourseDescriptionHeader", "Leave empty to show no header for course description"},
                    { "AlternativeTermTitleOnCover", "If your prefer to use alternative text for the term title on the cover sheet, enter the alternative title here. This will override the default term title typically used on the cover sheet (which comes from the Academic Year settings). If this field is left blank, the default term title will be used on the cover sheet."},
                    { "URLForAlternativeLogoOnCoverSheet", "If your prefer to use an alternative logo on your cover sheet, enter the full URL for the image of the logo here. The image should be 667px x 230px, although you may adjust the fit of the image on the page with the 'Cover Sheet Logo Image Sizing' option. This will override the default logo typically used on the cover sheet. If this field is left blank, the default logo will be used on the cover sheet."},
                    { "CoverSheetLogoImageSizing", "This option allows you to tweak how the image is displayed on the cover sheet of your reports. If the image doesn't look exactly as you like, try playing with these different options. The options are: (A) Normal: The image is displayed with its original dimensions but is clipped if it does not fit in the container, (B) StretchImage: The image is stretched to fill both the container's width and height, (C) ZoomImage: The image is proportionally resized, so that it fits the container, (D) Squeeze: If the container dimensions exceed that of the image it contains, the image is centered and shown full-size. Otherwise, the image is resized to fit into the container's dimensions." },
                };
            }
        }

        /// <summary>
        /// Builds a new dictionary of default parameter values on every get. TermID, the two
        /// transcript program IDs and ReportDate are computed at that moment, so ReportDate is
        /// today's date in the current culture's short-date format. Some yes/no options are strings
        /// ("Yes", "No", "Single") and others are bools, so the consuming code must read each with
        /// the matching type.
        /// </summary>
        public override Dictionary<string, object> InitialValues {
            get {
                return new Dictionary<string, object>() {
                    { "Style", Galsanex.Common.EvaluationMatrix.EvaluationMatrixIndividualEnrollmentReportState.PreferredEvaluationView.Full.ToString() },
                    { "TermID", ClientSettings.CurrentTerm.GetOtherOrValue() },
                    { "ClassesTitle", "Classes" },
                    { "BlockTitle", "Main Lessons" },
                    { "ReportTitle", "Block Reports" },
                    { "ShowAttendance", "No" },
                    { "AttendancePageTitle", "Attendance" },
                    { "AttendancePageSubTitle", "School Year" },
                    { "ShowCourseDescription", true },
                    { "ShowStudentComments", true },
                    { "StudentCommentsHeader", "Student Comments"},
                    { "ShowNarrative", false },
                    { "NarrativeHeader", "Teacher Narrative" },
                    { "ShowMatrixes", true },
                    { "HideMatrixKey", false },
                    { "PrintConfig", "Single" },
                    { "CoverSheet", "Yes" },
                    { "ShowReportTitleOnCover", false },
                    { "ShowReportTitleOnFirstPageHeader", false },
                    { "ShowAttendanceStyle", "Term" },
                    { "ShowLogo", true },
                    { "ShowSchoolName", true },
                    { "ShowSemester", false },
                    { "ShowGrades", false },
                    { "ShowTeacher", true },
                    { "ShowTeacherSalutation", true },
                    { "ShowTranscriptSemesterSummary", false },
                    { "ShowTranscriptFullSummary", false },
                    { "Inhouse", false },
                    { "ShowKey", "Above" },
                    { "TitleFont", "MetaPro-Book" },
                    { "ReportFileName", "End of Semester Report"},
                    { "TranscriptFullStartProgramID", ClientSettings.QuickTranscriptStartProgram.GetValue() },
                    { "TranscriptFullEndProgramID", ClientSettings.QuickTranscriptEndProgram.GetValue() },
                    { "ForceCourseSectionGrouping", true },
                    { "ForceMatrixToNewPageToFit", true },
                    { "MatrixTitleFontSize", "10" },
                    { "MatrixAbbreviationTitleFontSize", "10" },
                    { "MatrixScaleKeyTitle", "Matrix Scale Keys"},
                    { "IncludeAttendanceGridPage", false},
                    { "BoldAttendanceGridHeaderRow", false},
                    { "BoldAttendanceGridFirstColumn", false},
                    { "ShowStudentProgramReflection", false},
                    { "ShowStudentProgramPrompt", false},
                    { "TeacherNarrativeSectionHeader", "Teacher Comments"},
                    { "ReportDate", DateTime.Now.ToShortDateString()},
                    { "RemovePageBreakBetweenCourses",false},
                    { "ItalicizeCourseDescription",true},
                    { "CoverSheetLogoImageSizing", "Normal"},
                };
            }
        }

        /// <summary>
        /// Does nothing when the top margin prints.
        /// </summary>
        private void TopMargin_BeforePrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Sets this label to whatever title Detail_BeforePrint last stored. The label only shows
        /// the right student if that handler has already run for the current student row; otherwise
        /// it shows the previous student's title, or null before the first row.
        /// </summary>
        private void xrLabel17_BeforePrint(object sender, PrintEventArgs e)
        {
            XRLabel lbl = sender as XRLabel;
            lbl.Text = this.actual_student_title;
        }

        /// <summary>
        /// Runs once for each student row. It picks the page break, stores the student's display
        /// title, and shows or hides the two program-feedback panels. When neither prompt nor
        /// reflection is switched on, it collapses the whole section.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e) {
            DetailBand band = sender as DetailBand;
            
            // The variable is reused for several unrelated flags below. The band gets no page
            // break only when PrintMatrixKeysOnSeparatePage is not true and ShowKey is not "None".
            // For example, ShowKey "Above" with the flag false or null gives PageBreak.None, while
            // ShowKey "None" gives BeforeBand even when the flag is false. Comparing with == true
            // treats null as false.
            bool? ShowPageBreakOnDetailBand = this.Parameters["PrintMatrixKeysOnSeparatePage"].Value as bool?;
            if (!(ShowPageBreakOnDetailBand == true) && !((this.Parameters["ShowKey"].Value as string) == "None")) {
                band.PageBreak = PageBreak.None;
            }
            else {
                band.PageBreak = PageBreak.BeforeBand;
            }

            // If the current row is not a ByTermAndProgramQuery, actual_student_title keeps the
            // previous row's value.
            ByTermAndProgramQuery StudentItem = band.Report.GetCurrentRow() as ByTermAndProgramQuery;
            if (StudentItem != null)
                actual_student_title = StudentItem.StudentDisplayTitle;

            // Each feedback panel is visible only when its parameter is exactly true; false or
            // null hides it.
            XRPanel programFeedbackInquiryPanel = band.FindControl("ProgramFeedbackInquiryPanel", true) as XRPanel;
            ShowPageBreakOnDetailBand = this.Parameters["ShowStudentProgramPrompt"].Value as bool?;
            if (ShowPageBreakOnDetailBand != true)
                programFeedbackInquiryPanel.Visible = false;
            else
                programFeedbackInquiryPanel.Visible = true;

            XRPanel programFeedbackReflectionPanel = band.FindControl("ProgramFeedbackReflectionPanel", true) as XRPanel;
            ShowPageBreakOnDetailBand = this.Parameters["ShowStudentProgramReflection"].Value as bool?;
            if (ShowPageBreakOnDetailBand != true)
                programFeedbackReflectionPanel.Visible = false;
            else
                programFeedbackReflectionPanel.Visible = true;

            XRPanel pnlStudentPromptAndReflectionInfo = band.FindControl("pnlStudentPromptAndReflectionInfo", true) as XRPanel;
            XRLine StudentPromptAndReflectionSectionDivider = band.FindControl("StudentPromptAndReflectionSectionDivider", true) as XRLine;

            // sectionNotVisible ends up true only when neither ShowStudentProgramPrompt nor
            // ShowStudentProgramReflection is true. The reflection flag is checked only when the
            // prompt flag is off.
            ShowPageBreakOnDetailBand = this.Parameters["ShowStudentProgramPrompt"].Value as bool?;
            bool sectionNotVisible = !(ShowPageBreakOnDetailBand == true);

            if (sectionNotVisible) {
                ShowPageBreakOnDetailBand = this.Parameters["ShowStudentProgramReflection"].Value as bool?;
                sectionNotVisible = !(ShowPageBreakOnDetailBand == true);
            }

            // Hiding the band and setting its height to 0 keeps the empty section from using any
            // page space.
            if (sectionNotVisible) {
                pnlStudentPromptAndReflectionInfo.Visible = false;
                StudentPromptAndReflectionSectionDivider.Visible = false;
                band.Visible = false;
                band.HeightF = 0;
            } else {
                pnlStudentPromptAndReflectionInfo.Visible = true;
                StudentPromptAndReflectionSectionDivider.Visible = true;
                Detail.Visible = true;
            }
            
            // Reads the separate ShowReportTitleOnFirstPageHeader flag; null counts as false and
            // hides the title.
            bool? ShowReportTitleOnFirstPageHeader = this.Parameters["ShowReportTitleOnFirstPageHeader"].Value as bool?;
            if (ShowReportTitleOnFirstPageHeader == true) {
                txtReportTitleFirstPageHeader.Visible = true;
                Detail.Visible = true;
            } else {
                txtReportTitleFirstPageHeader.Visible = false;
            }
        }

        /// <summary>
        /// Runs for each course row (EndOfSemesterItem). It shows a header panel only when its
        /// option is on, the header text is non-empty and the course has text for it. If the option
        /// or header text is off, the panel's visibility is not touched here.
        /// </summary>
        private void Detail1_BeforePrint(object sender, PrintEventArgs e) {
            DetailBand band = sender as DetailBand;
            EndOfSemesterItem course = band.Report.GetCurrentRow() as EndOfSemesterItem;

            bool ShowNarrative = System.Convert.ToBoolean(this.Parameters["ShowNarrative"].Value);
            // A null or empty NarrativeHeader counts as no header, so the narrative header panel
            // is then left as it is.
            bool NarrativeHeader = !String.IsNullOrEmpty(System.Convert.ToString(this.Parameters["NarrativeHeader"].Value));

            if (ShowNarrative && NarrativeHeader) {
                XRPanel teacherNarrativeHeaderPanel = band.FindControl("panelStudentNarrativeHeader", true) as XRPanel;
                // This test sees NarrativeText before the span wrapping at the end of this method.
                // After wrapping, NarrativeText is never empty, so the check has to run first.
                if (!String.IsNullOrEmpty(course.NarrativeText))
                {
                    teacherNarrativeHeaderPanel.Visible = true;
                }
                else
                {
                    teacherNarrativeHeaderPanel.Visible = false;
                }
            }
            // Same rule as the narrative header: StudentReflectionHeader must be non-empty and
            // ShowStudentReflection true before the comments panel is toggled by the course's
            // StudentReflection.
            bool ShowStudentReflection = !String.IsNullOrEmpty(System.Convert.ToString(this.Parameters["StudentReflectionHeader"].Value));
            if (System.Convert.ToBoolean(this.Parameters["ShowStudentReflection"].Value) && ShowStudentReflection) {
                XRPanel studentCommentsHeaderPanel = band.FindControl("pnlStudentCommentsHeader", true) as XRPanel;
                if (!String.IsNullOrEmpty(course.StudentReflection))
                {
                    studentCommentsHeaderPanel.Visible = true;
                }
                else
                {
                    studentCommentsHeaderPanel.Visible = false;
                }
            }

            // A null ItalicizeCourseDescription counts as true. The markup is written into the row
            // object itself. For example, "Botany" with italics on becomes a 13px Garamond span
            // around "<em>Botany</em>". A null description joins as an empty string.
            bool? ItalicizeCourseDescription = this.Parameters["ItalicizeCourseDescription"].Value as bool?;
            if (ItalicizeCourseDescription ?? true)
                course.CourseDescription = "<em>" + course.CourseDescription + "</em>";
            course.CourseDescription = "<span style=\"font-size: 13px; font-family: Garamond, Times, serif\">" + course.CourseDescription + "</span>";

            // The course description header label is hidden when the parameter is null or empty.
            string CourseDescriptionHeader = this.Parameters["CourseDescriptionHeader"].Value as string;
            if (String.IsNullOrEmpty(CourseDescriptionHeader))
                txtCourseDescriptionHeader.Visible = false;
            else
                txtCourseDescriptionHeader.Visible = true;

            // A null narrative becomes an empty styled span. Only the header-panel check above
            // uses the unwrapped value.
            course.NarrativeText = "<span style=\"font-size: 13px; font-family: Garamond, Times, serif\">" + course.NarrativeText + "</span>";

        }

        /// <summary>
        /// Shows the attendance explanation footer only when IncludeAttendanceGridPage is true;
        /// GetValueOrDefault turns null into false. In that case it returns early with the band
        /// hidden.
        /// </summary>
        private void GroupFooter1_BeforePrint(object sender, PrintEventArgs e)
        {
            GroupFooterBand band = sender as GroupFooterBand;

            bool showAttendanceInfoPage = (this.Parameters["IncludeAttendanceGridPage"].Value as bool?).GetValueOrDefault();
            if (!showAttendanceInfoPage)
            {
                band.Visible = false;
                return;
            }

            var attendanceExplainRichText = band.FindControl("attendanceExplainRichText", true) as XRRichText;

            if (attendanceExplainRichText != null)
            {
                // Loads AttendanceExplainText into the rich text as HTML. If no control with that
                // name is found inside the band, nothing is set.
                attendanceExplainRichText.Html = AttendanceExplainText.GetValue();
            }
            
        }

        /// <summary>
        /// First applies TitleFont to the cover and title controls; a null or empty font leaves
        /// them as they are. Then, if the data source is a List of ByTermAndProgramQuery, it goes
        /// through every student's courses and writes one HTML key per distinct scale into
        /// txtAllScaleKeys. For any other data source type the keys text is not set and the band
        /// stays visible.
        /// </summary>
        private void bandMatrixScaleKeys_BeforePrint(object sender, PrintEventArgs e)
        {
            string fontName = this.Parameters["TitleFont"].Value as string;

            if (!String.IsNullOrEmpty(fontName))
            {
                SetFont(txtCoverStudentTitle, fontName);
                SetFont(txtCoverSchoolAddress, fontName);
                SetFont(txtCoverSchoolName, fontName);
                SetFont(txtCoverTermProgramDisplay, fontName);
                SetFont(txtStudentTitle, fontName);
                SetFont(txtProgramTitle, fontName);
                SetFont(txtDateTitle, fontName);
                SetFont(txtCourseTitle, fontName);
                SetFont(txtDepartmentTitle, fontName);
                SetFont(txtTeacherTitle, fontName);
                SetFont(txtMatrixScaleKeyTitle, fontName);
            }

            var band = sender as SubBand;
            var source = band.Report.DataSource;
            var t = source.GetType();
            var students = source as List<ByTermAndProgramQuery>;

            if (students != null)
            {
                // Background: This band takes the place of the actual keys that we used to print within the ScaleKeyAgg method.
                // Originally we were printing them just above/below each matrix on the detail, but we decided to print them
                // globally instead.  Everything below handles the printing of the keys at a student level.

                var sb = new StringBuilder();
                // Holds the scale IDs already written, across all students. Each scale's key
                // therefore appears at most once for the whole data source, not once per student.
                var printedScaleKeys = new List<Guid>();
                foreach (var student in students)
                {
                    if (student.Items == null)
                        continue;

                    // Only this student's scales with HideKeyOnReport false can produce a key.
                    var matrixScales = student.Scales.Where(x => x.HideKeyOnReport == false).ToList();

                    foreach (var course in student.Items)
                    {
                        if (course.Matrices == null && course.ComparisonMatrices == null)
                            continue;

                        // Puts the course's regular matrices and the items of every comparison
                        // matrix into one list, so both kinds go through the same checks below.
                        var matrices = new List<EvaluationMatrixJoin.Full>();
                        if (course.Matrices != null)
                        {
                            matrices.AddRange(course.Matrices);
                        }
                        if (course.ComparisonMatrices != null)
                        {
                            foreach (var comp in course.ComparisonMatrices)
                                matrices.AddRange(comp.Items);
                        }

                        foreach (var matrix in matrices)
                        {
                            // A matrix is skipped when it has no scale ID or its scale was already
                            // written. The key is only written after all later checks pass, so a
                            // skipped matrix does not block a later matrix that uses the same
                            // scale.
                            if (!matrix.EvaluationMatrixScaleID.HasValue)
                                continue;

                            if (printedScaleKeys.Contains(matrix.EvaluationMatrixScaleID.Value))
                                continue;

                            // Skips matrices without scale items, so the First() call below always
                            // has an element.
                            if (matrix.ScaleItems == null || matrix.ScaleItems.Count == 0)
                                continue;

                            // since there are no scale items, we must be using a calculated evaluation matrix, and we can ignore these
                            // until we re-factor our code to support that style
                            if (matrixScales.Where(a => a.EvaluationMatrixScaleID == matrix.ScaleItems.Select(x => x.EvaluationMatrixScaleID).First()).FirstOrDefault() == null)
                                continue;

                            var title = matrix.EvaluationMatrixScaleTitle;
                            var scale = matrix.ScaleDescription;
                            var description = matrix.EvaluationMatrixScaleDescription;

                            // setup the table structure for the key data
                            var content = new StringBuilder();
                            // Writes one line per scale item, in Order order. The bold
                            // abbreviation is followed by the Description, or by the Title when
                            // the Description is empty. For example, abbreviation "E", title
                            // "Exceeds" and an empty description give a bold "E:" followed by
                            // "Exceeds" and two line breaks.
                            foreach (var value in matrix.ScaleItems.OrderBy(x => x.Order))
                            {
                                content.AppendFormat("<span style='font-weight: bold;'>{0}:</span> {1}<br/><br/>", value.Abbreviation, String.IsNullOrEmpty(value.Description) ? value.Title : value.Description);
                            }

                            // capture the scale description
                            if (!String.IsNullOrEmpty(description))
                                description = String.Format("<span style='font-style:italic;display: inline-block;margin-bottom: 2px;'>{0}</span><br/>", description.Replace("\n", "<br />"));

                            // Uses the same lookup as the check above, so s is always found here.
                            // Its HideTitleOnReport flag chooses between a bold-titled block and
                            // the description and items alone.
                            var s = matrixScales.Where(x => x.EvaluationMatrixScaleID == matrix.ScaleItems.Select(a => a.EvaluationMatrixScaleID).FirstOrDefault()).FirstOrDefault();
                            if (s == null)
                                continue;
                            // set whether to show the title or not
                            if (!s.HideTitleOnReport)
                                sb.AppendFormat("<div style='font-family: Garamond;font-size: 10pt;'><div style='font-family: Meta-Pro Book; font-size: 12pt;font-weight: bold;'>{0}</div><br />{1}{2}</div>", title, description, content.ToString());
                            else
                                sb.AppendFormat("<span style='font-family: Garamond;font-size: 10pt;'>{0}<br />{1}<br/></span>", description, content.ToString());

                            // keep track of our printed scales so we don't print the same value twice
                            printedScaleKeys.Add(matrix.EvaluationMatrixScaleID.Value);
                        }

                        // After the course's keys are collected, ScaleDescription is set to null
                        // on every comparison matrix and every regular matrix of the course.
                        // Because this changes the shared row objects, anything printed later that
                        // reads ScaleDescription from them gets null.
                        if (course.ComparisonMatrices != null)
                        {
                            foreach (var comp in course.ComparisonMatrices)
                            {
                                comp.ScaleDescription = null;
                            }
                        }

                        if (course.Matrices != null)
                        {
                            foreach (var matrix in course.Matrices)
                                matrix.ScaleDescription = null;
                        }
                    }
                }

                // Ensure the subreport is not visible if we don't have any keys to detail
                if (sb.Length == 0)
                    band.Visible = false;

                // Assigned even when empty; in that case the band has already been hidden above.
                this.txtAllScaleKeys.Html = sb.ToString();
            }
        }

        /// <summary>
        /// Uses the same IncludeAttendanceGridPage rule as GroupFooter1_BeforePrint, so the
        /// attendance detail report and its explanation footer are hidden together when the option
        /// is off or null.
        /// </summary>
        private void DetailReport_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailReportBand band = sender as DetailReportBand;

            bool showAttendanceInfoPage = (this.Parameters["IncludeAttendanceGridPage"].Value as bool?).GetValueOrDefault();
            if (!showAttendanceInfoPage)
            {
                band.Visible = false;
                return;
            }
        }

        /// <summary>
        /// RemovePageBreakBetweenCourses true removes the break. Otherwise the page breaks after
        /// this header. Convert.ToBoolean returns false for a null value, so a missing parameter
        /// also gives AfterBand.
        /// </summary>
        private void headerDepartment_BeforePrint(object sender, PrintEventArgs e) {
            GroupHeaderBand courseGroupHeaderBand = sender as GroupHeaderBand;
            if (System.Convert.ToBoolean(this.Parameters["RemovePageBreakBetweenCourses"].Value))
                courseGroupHeaderBand.PageBreak = PageBreak.None;
            else
                courseGroupHeaderBand.PageBreak = PageBreak.AfterBand;
        }

        /// <summary>
        /// Does nothing when the student header prints.
        /// </summary>
        private void headerStudent_BeforePrint(object sender, PrintEventArgs e) {
        }

        /// <summary>
        /// Round-trips the control's RTF through a RichEditDocumentServer to set the document's
        /// default font to Garamond 10. The result is copied back into the control before the
        /// server is disposed at the end of the using block.
        /// </summary>
        private void rtPrompt_BeforePrint(object sender, PrintEventArgs e) {
            var rtb = (XRRichText)sender;
            using (var value = new DevExpress.XtraRichEdit.RichEditDocumentServer()) {
                value.RtfText = rtb.Rtf;
                value.Document.DefaultCharacterProperties.FontName = "Garamond";
                value.Document.DefaultCharacterProperties.FontSize = 10;
                rtb.Rtf = value.RtfText;
            }
        }

        /// <summary>
        /// Disposes the designer components only when called with disposing true, then always calls
        /// the base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
