/*
 * BeforePrint handlers for a transcript report that lists courses grouped by program and super
 * term, including transfer credit groups. Report parameters set the fonts, row heights,
 * visibility, alignment and layout. The course header sub band sorts the current group's term
 * columns by begin date and stores them in CurrentColumnHeaders. Each course detail band then
 * builds its assessment cells from that stored sequence, so the header band has to print before
 * the course rows of its group. The footer builds GPA and credit format strings from client
 * settings that give the number of decimal places.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Galsanex.Platform.Application.ClientSettings;
using System.Drawing.Printing;
using System.Drawing;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary>
        /// CourseListingFontSize sets the point size: "Tiny" is 5.25, "Smaller" is 6.25 and
        /// "Larger" is 8.25. Null or any other value gives 7.25. Row height is twice the point
        /// size, so "Larger" gives 16.5.
        /// </summary>
        private void Detail1_BeforePrint(object sender, PrintEventArgs e) {
            DetailBand dtlCourse = (sender as DetailBand);
            // Get the font size for the report
            string fontSize = (Parameters["CourseListingFontSize"].Value as string);
            float fontSizeMulti = 7.25f;
            if (fontSize == "Tiny") { fontSizeMulti = 5.25f; }
            else if (fontSize == "Smaller") { fontSizeMulti = 6.25f; }
            else if (fontSize == "Larger") { fontSizeMulti = 8.25f; }
            float rowHeights = 2 * fontSizeMulti;

            // FindControl with true also searches nested controls. The as cast yields null when
            // the control is missing, and the next line then throws a NullReferenceException.
            XRLabel ctrlProgramAndSuperTermGroupTitle = dtlCourse.FindControl("txtProgramAndSuperTermGroupTitle", true) as XRLabel;
            ctrlProgramAndSuperTermGroupTitle.Font = new System.Drawing.Font("Arial", fontSizeMulti, FontStyle.Bold);
            ctrlProgramAndSuperTermGroupTitle.HeightF = rowHeights;
            dtlCourse.HeightF = rowHeights;
            // Only an explicit true changes KeepTogether, and nothing in these handlers sets it
            // back to false.
            if (((Parameters["ForceAcademicYearsToNewColumn"].Value as bool?) == true))
            {
                Detail1.KeepTogether = true;
            }
        }


        private void CourseHeaderSubBand_BeforePrint(object sender, PrintEventArgs e) {
            // Cleared first so that, when the current row is not a program group, the course rows
            // see null rather than the previous group's columns.
            CurrentColumnHeaders = null;
            SubBand subBand = (sender as SubBand);
            ProgramAndSuperTermGroup currentRow = subBand.Parent.Report.GetCurrentRow() as ProgramAndSuperTermGroup;
            var fontSize = (Parameters["CourseListingFontSize"].Value as string);
            float fontSizeMulti = 7.25f;
            if (fontSize == "Tiny") { fontSizeMulti = 5.25f; }
            else if (fontSize == "Smaller") { fontSizeMulti = 6.25f; }
            else if (fontSize == "Larger") { fontSizeMulti = 8.25f; }
            float rowHeights = 2 * fontSizeMulti;

            var courseHeaderFont = new System.Drawing.Font("Arial", fontSizeMulti, FontStyle.Regular);

            XRLabel txtCourseTitleHeader = subBand.FindControl("txtCourseTitleHeader", true) as XRLabel;
            txtCourseTitleHeader.Font = courseHeaderFont;
            txtCourseTitleHeader.HeightF = rowHeights;

            XRLabel txtCourseNumberHeader = subBand.FindControl("txtCourseNumberHeader", true) as XRLabel;
            // The check is != true, so a null or false parameter shows the column and only an
            // explicit true hides it.
            if ((Parameters["HideCourseNumber"].Value as bool?) != true)
            {
                txtCourseNumberHeader.Visible = true;
                txtCourseNumberHeader.Font = courseHeaderFont;
                txtCourseNumberHeader.HeightF = rowHeights;
            }
            else
            {
                // The height is set even when the label is hidden, which keeps the header row
                // height consistent.
                txtCourseNumberHeader.HeightF = rowHeights;
                txtCourseNumberHeader.Visible = false;
            }
            XRLabel txtAttemptedCreditsHeader = subBand.FindControl("txtAttemptedCreditsHeader", true) as XRLabel;
            if ((Parameters["HideAttemptedCreditsColumn"].Value as bool?) != true)
            {
                // Transfer credit groups hide the attempted credits header even when the parameter
                // allows the column. CourseDetailBand_BeforePrint applies the same rule to the
                // data cells.
                if (currentRow != null && currentRow.IsTransferCredit)
                {
                    txtAttemptedCreditsHeader.HeightF = rowHeights;
                    txtAttemptedCreditsHeader.Visible = false;
                }
                else
                {
                    txtAttemptedCreditsHeader.Visible = true;
                    txtAttemptedCreditsHeader.Font = courseHeaderFont;
                    txtAttemptedCreditsHeader.HeightF = rowHeights;
                }


            }
            else
            {
                txtAttemptedCreditsHeader.HeightF = rowHeights;
                txtAttemptedCreditsHeader.Visible = false;
            }

            XRLabel txtEarnedCreditsHeader = subBand.FindControl("txtEarnedCreditsHeader", true) as XRLabel;
            txtEarnedCreditsHeader.Font = courseHeaderFont;
            txtEarnedCreditsHeader.HeightF = rowHeights;

            XRTable tableTermColumnHeaders = subBand.FindControl("tableTermColumnHeaders", true) as XRTable;
            // Rows are cleared on every print, so header cells from the previous group don't pile
            // up.
            tableTermColumnHeaders.Rows.Clear();
            var currentProgram = subBand.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.ProgramAndSuperTermGroup;
            // An early return leaves CurrentColumnHeaders null and skips the font, height and
            // alignment steps below.
            if (currentProgram == null) return;
            // OrderBy is deferred, so the sorted term columns are enumerated again each time they
            // are consumed, here and by every course row of the group.
            var columns = CurrentColumnHeaders = currentProgram.TermColumns.OrderBy(x => x.BeginDate);

            // Header cells are built only when HideAssessmentColumns is explicitly false. The
            // course rows show values unless it is explicitly true, so a null parameter gives
            // filled data cells under an empty header row.
            if (((Parameters["HideAssessmentColumns"].Value as bool?) == false)) TransferCreditReportHelper.PopulateSingleRow(tableTermColumnHeaders, CurrentColumnHeaders, x => x.ColumnHeaderDisplay,
                                           TextAlignment.BottomLeft);

            tableTermColumnHeaders.Font = courseHeaderFont;
            tableTermColumnHeaders.HeightF = rowHeights;

            subBand.HeightF = rowHeights;

            // Only an explicit false selects right/left alignment; null falls into the centered
            // branch.
            if (((Parameters["CenterAlignDataInColumns"].Value as bool?) == false))
            {
                txtEarnedCreditsHeader.TextAlignment = TextAlignment.TopRight;
                txtAttemptedCreditsHeader.TextAlignment = TextAlignment.TopRight;
                tableTermColumnHeaders.TextAlignment = TextAlignment.TopLeft;
            }
            else
            {
                txtEarnedCreditsHeader.TextAlignment = TextAlignment.TopCenter;
                txtAttemptedCreditsHeader.TextAlignment = TextAlignment.TopCenter;
                tableTermColumnHeaders.TextAlignment = TextAlignment.TopCenter;
            }
        }




        private void CourseDetailBand_BeforePrint(object sender, PrintEventArgs e)
        {
            #region Supporting Logic
            // Step 1, we need to build our detail bands available 

            DetailBand dtlCourse = (sender as DetailBand);

            // Build the credits earned decimal format. Set the x's due to whether user elected for 1-4 decimal places.
            string creditsEarnedDecimalFormat = @"{0:#0.";
            // The loop adds one "0" per decimal place from the client setting. A value of 2 gives
            // "{0:#0.00}", which shows 3.5 as "3.50". A value of zero or less adds nothing.
            for (int i = 0; i < ClientSettingBase<int, TranscriptCreditsEarnedDecimalPlaces>.GetValue(); i++)
            {
                creditsEarnedDecimalFormat += "0";
            }
            creditsEarnedDecimalFormat += "}";

            // Hair-brained logic to achieve what the VB.NET report control event could not
            // That is simply the ability to set the format string for "attempted credits" and for "earned credits"
            this.txtAttemptedCredits.TextFormatString = creditsEarnedDecimalFormat;
            // The this qualifier reaches the fields. The locals of the same names declared further
            // down hold the FindControl results.
            this.txtEarnedCredits.TextFormatString = creditsEarnedDecimalFormat;

            // Get the font size for the report
            string fontSize = (Parameters["CourseListingFontSize"].Value as string);
            float fontSizeMulti = 7.25f;
            if (fontSize == "Tiny") { fontSizeMulti = 5.25f; }
            else if (fontSize == "Smaller") { fontSizeMulti = 6.25f; }
            else if (fontSize == "Larger") { fontSizeMulti = 8.25f; }
            float rowHeights = 2 * fontSizeMulti;

            var courseFont = new System.Drawing.Font("Arial", fontSizeMulti, FontStyle.Regular);
            XRLabel txtCourseTitle = dtlCourse.FindControl("txtCourseTitle", true) as XRLabel;
            txtCourseTitle.Font = courseFont;
            txtCourseTitle.HeightF = rowHeights;

            XRLabel txtCourseNumber = dtlCourse.FindControl("txtCourseNumber", true) as XRLabel;
            if ((Parameters["HideCourseNumber"].Value as bool?) != true)
            {
                txtCourseNumber.Visible = true;
                txtCourseNumber.Font = courseFont;
                txtCourseNumber.HeightF = rowHeights;

                // We also want to know whether we allow.
                if ((Parameters["AllowMultilineCourseListing"].Value as bool?) == true)
                {
                    // CanGrow with Multiline lets a long course number wrap, so the band can grow
                    // past rowHeights.
                    txtCourseNumber.CanGrow = true;
                    txtCourseNumber.Multiline = true;
                }
            }
            else
            {
                // If they've elected to hide the CourseNumber, we want to make sure that the display works.c
                txtCourseNumber.Visible = false;
                this.txtCourseTitle.WidthF = 190f;
            }

            XRLabel txtEarnedCredits = dtlCourse.FindControl("txtEarnedCredits", true) as XRLabel;
            txtEarnedCredits.Font = courseFont;
            txtEarnedCredits.HeightF = rowHeights;

            XRTable tableCourseTermAssessments = dtlCourse.FindControl("tableCourseTermAssessments", true) as XRTable;
            tableCourseTermAssessments.Rows.Clear();

            // The program group comes from the parent report's current row, and the course from
            // this band's own report.
            var currentProgram = dtlCourse.Parent.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.ProgramAndSuperTermGroup;
            // grab the current course
            var currentCourse = dtlCourse.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.CourseGroup;
            // Returns after the assessment table has been cleared, so a row that is not a course
            // prints with an empty assessment table.
            if (currentCourse == null) return;
            if (currentCourse.IsHonors)
            {
                // Adds a space and the honors symbol setting to the title's current text. With
                // "*", "Algebra I" becomes "Algebra I *".
                txtCourseTitle.Text = txtCourseTitle.Text + " " + ClientSettingBase<string, TranscriptHonorsSymbol>.GetValue();
            }
            if ((Parameters["AllowMultilineCourseListing"].Value as bool?) == true)
            {
                txtCourseTitle.CanGrow = true;
                txtCourseTitle.Multiline = true;
                txtEarnedCredits.CanGrow = true;
                txtEarnedCredits.Multiline = true;
            }

            XRLabel txtAttemptedCredits = dtlCourse.FindControl("txtAttemptedCredits", true) as XRLabel;
            if ((Parameters["HideAttemptedCreditsColumn"].Value as bool?) != true)
            {
                // Transfer credit groups hide the attempted credits cells, matching the header
                // rule in CourseHeaderSubBand_BeforePrint.
                if (currentProgram != null && currentProgram.IsTransferCredit)
                {
                    txtAttemptedCredits.Visible = false;
                }
                else
                {
                    txtAttemptedCredits.Visible = true;
                    txtAttemptedCredits.Font = courseFont;
                    txtAttemptedCredits.HeightF = rowHeights;
                    if ((Parameters["AllowMultilineCourseListing"].Value as bool?) == true)
                    {
                        txtAttemptedCredits.CanGrow = true;
                        txtAttemptedCredits.Multiline = true;
                    }
                }

            }
            else
            {
                // The height is still set when the cell is hidden, so the row height stays
                // uniform.
                txtAttemptedCredits.HeightF = rowHeights;
                txtAttemptedCredits.Visible = false;
            }


            List<JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.TermAssessment> assessments = currentCourse.TermAssessments;
            // has_assessments is false for a null or empty list, and then every assessment cell is
            // an empty string.
            bool has_assessments = (assessments != null && assessments.Count > 0);

            if ((Parameters["CenterAlignDataInColumns"].Value as bool?) == false)
            {
                txtEarnedCredits.TextAlignment = TextAlignment.TopRight;
                txtAttemptedCredits.TextAlignment = TextAlignment.TopRight;
                // One cell is built per entry in CurrentColumnHeaders, so the cells line up with
                // the header columns. For columns with TermIDs 10 and 11, and one assessment "B+"
                // for term 11, the cells are "" and "B+".
                TransferCreditReportHelper.PopulateSingleRow(tableCourseTermAssessments, CurrentColumnHeaders, x =>
                {
                    // HideAssessmentColumns is read inside the lambda, once for each column cell.
                    if (has_assessments && (Parameters["HideAssessmentColumns"].Value as bool?) != true)
                    {
                        // If several assessments share a TermID, the first one in list order is
                        // shown.
                        var assessment = assessments.Where(a => a.TermID == x.TermID).Select(a => a.AssessmentDisplay).FirstOrDefault();
                        if (assessment == null)
                            assessment = "";
                        return assessment;
                    }
                    else
                        return "";
                }, DevExpress.XtraPrinting.TextAlignment.TopLeft);
            }
            else
            {
                txtEarnedCredits.TextAlignment = TextAlignment.TopCenter;
                txtAttemptedCredits.TextAlignment = TextAlignment.TopCenter;
                TransferCreditReportHelper.PopulateSingleRow(tableCourseTermAssessments, CurrentColumnHeaders, x =>
                {
                    if (has_assessments && (Parameters["HideAssessmentColumns"].Value as bool?) != true)
                    {
                        var assessment = assessments.Where(a => a.TermID == x.TermID).Select(a => a.AssessmentDisplay).FirstOrDefault();
                        if (assessment == null)
                            assessment = "";
                        return assessment;
                    }
                    else
                        return "";
                }, DevExpress.XtraPrinting.TextAlignment.TopCenter);
            }
            // Font and height are applied after the cells are created, so they cover the new cells
            // as well.
            tableCourseTermAssessments.Font = courseFont;
            tableCourseTermAssessments.HeightF = rowHeights;
            dtlCourse.HeightF = rowHeights;
            if ((Parameters["AllowMultilineCourseListing"].Value as bool?) == true)
            {
                txtCourseTitle.CanGrow = true;
                txtCourseTitle.Multiline = true;
                txtEarnedCredits.CanGrow = true;
                txtEarnedCredits.Multiline = true;
            }
            #endregion

        }


        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            // Only an explicit false hides the logo. Otherwise the image is loaded from the web
            // application's path. With no HttpContext or no file, the picture control keeps its
            // designed state.
            if ((Parameters["ShowLogo"].Value as bool?) == false)
            {
                picMainLogo.Visible = false;
            }
            else
            {
                System.Drawing.Bitmap imgToDisplay = null;
                System.Web.HttpContext currentContext = System.Web.HttpContext.Current;
                if ((currentContext != null))
                {
                    var path = currentContext.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (System.IO.File.Exists(path))
                    {
                        // A new Bitmap is loaded from disk each time this band prints.
                        imgToDisplay = new System.Drawing.Bitmap(path);
                        picMainLogo.Image = imgToDisplay;
                        picMainLogo.Visible = true;
                    }
                }
            }

            if ((Parameters["ShowSchoolCode"].Value as bool?) == false)
            {
                txtSchoolCode.Visible = false;
            }
            else
            {
                txtSchoolCode.Visible = true;
                // The label parameter, a space and the school identification setting. "School
                // Code:" and "0421" give "School Code: 0421".
                txtSchoolCode.Text = string.Format("{0} {1}", Parameters["LabelForSchoolCode"].Value as System.String, ClientSettingBase<System.String, SchoolIdentification>.GetValue());
            }

            // These controls are only ever hidden. When the parameter is true or null they keep
            // their designed visibility.
            if ((Parameters["ShowGuardianInfo"].Value as bool?) == false)
            {
                txtGuardianInfoLabel.Visible = false;
                txtGuardians.Visible = false;
                txtStudentPrimaryAddress.Visible = false;
            }

            // Swaps the graduation date for the expected date. The alternate label is placed at
            // the left edge and its value at x 101.
            if ((Parameters["UseExpectedGraduationDateInstead"].Value as bool?) == true)
            {
                txtLabelGraduationDate.Visible = false;
                txtGraduationDate.Visible = false;
                txtAltGraduationLabel.Visible = true;
                txtAltGraduationDate.Visible = true;
                this.txtAltGraduationLabel.Text = "Exp. Graduation:";
                txtAltGraduationDate.Text = Parameters["ExpectedGraduationDate"].Value as string;
                this.txtAltGraduationLabel.LocationFloat = new DevExpress.Utils.PointFloat(0, 0);
                this.txtAltGraduationDate.LocationFloat = new DevExpress.Utils.PointFloat(101, 0);
            }

            // Only an explicit true hides these two labels; nothing here makes them visible again.
            if ((Parameters["HideGender"].Value as bool?) == true)
            {
                xrLabel46.Visible = false;
                xrLabel34.Visible = false;
            }

            // if they withdrew show the withdraw label.
            var section = sender as DetailBand;
            // If the current row is not a TranscriptByProgramAndSuperTerm, row is null and the
            // next line throws.
            var row = section.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.TranscriptByProgramAndSuperTerm;

            // The withdraw date shows only when it is set and there is no graduation date. A
            // student who has both dates gets the graduation panel.
            if (!string.IsNullOrEmpty(row.WithdrawDate) && string.IsNullOrEmpty(row.GraduationDate))
            {
                txtLabelWithdrawDate.Visible = true;
                txtWithdrawDate.Visible = true;
                pnlGraduationLabelAndDate.Visible = false;
            }
            else
            {
                txtLabelWithdrawDate.Visible = false;
                txtWithdrawDate.Visible = false;
                pnlGraduationLabelAndDate.Visible = true;
                pnlGraduationLabelAndDate.LocationFloat = new DevExpress.Utils.PointFloat(0, 0);
            }
        }



        private void ReportFooter1_BeforePrint(object sender, PrintEventArgs e)
        {
        }

        private void ReportFooter_BeforePrint(object sender, PrintEventArgs e)
        {
            var bandFooter = (sender as ReportFooterBand);

            // Build the GPA format, we set the # of "x" due to whether user elected for 1-4 decimal places.
            string gpaDecimalFormat = @"{0:#.";
            // Each GPA decimal place adds a "0". Three places give "{0:#.000}", which shows 3.4567
            // as "3.457". Because "#" drops a zero integer part, 0.5 shows as ".500".
            for (int i = 0; i < ClientSettingBase<int, TranscriptGPADecimalPlaces>.GetValue(); i++)
            {
                gpaDecimalFormat += "0";
            }
            gpaDecimalFormat += "}";

            // Hair-brained logic to achieve what the VB.NET report control event could not
            // That is simply the ability to set the format string for "attempted credits" and for "earned credits", etc.
            this.stGPA.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", gpaDecimalFormat);
            // The built format is passed as an argument to string.Format. With two places the
            // result is "[Parameters.LabelForWeightedGPA]: {0:#.00}".
            this.stWGPA.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", gpaDecimalFormat);
            this.stCGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", gpaDecimalFormat);
            this.stCWGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", gpaDecimalFormat);

            // Build the credits earned decimal format. Set the x's due to whether user elected for 1-4 decimal places.
            string creditsEarnedDecimalFormat = @"{0:#.";
            // Built the same way as the detail band's credits format, but with "#." in place of
            // "#0.", so values below 1 print with no leading zero.
            for (int i = 0; i < ClientSettingBase<int, TranscriptCreditsEarnedDecimalPlaces>.GetValue(); i++)
            {
                creditsEarnedDecimalFormat += "0";
            }
            creditsEarnedDecimalFormat += "}";

            // Hair-brained logic to achieve what the VB.NET report control event could not
            // That is simply the ability to set the format string for "attempted credits" and for "earned credits"
            this.stCredits.TextFormatString = string.Format("Earned Credits: {0:#.00}", creditsEarnedDecimalFormat);


            var currentRow = GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm.TranscriptByProgramAndSuperTerm;

            // The term gpa stuff
            if (!string.IsNullOrEmpty(Parameters["LabelForTermGPABox"].Value as string))
            {
                // The summary title is only turned on when the label is non-empty; nothing here
                // hides it.
                this.txtAcademicYearSummaryTitle.Visible = true;
            }

            float fontSise = 0;
            // float.Parse uses the current culture and throws a FormatException on non-numeric
            // text. An empty or missing value falls back to 8.5, and "9" gives 9.
            if (!string.IsNullOrEmpty(Parameters["TermGPAFontSize"].Value as string)) fontSise = float.Parse(Parameters["TermGPAFontSize"].Value as string);
            else fontSise = 8.5f;

            // The GPA labels are bold unless BoldTermGPA is explicitly false.
            FontStyle FnStyle = FontStyle.Bold;
            if (((Parameters["BoldTermGPA"].Value as bool?) == false))
            {
                FnStyle = FontStyle.Regular;
            }
            System.Drawing.Font labelFont = (new System.Drawing.Font("Arial", fontSise, FnStyle));

            // The summary title is always regular and the notes always italic. Only the credits
            // and GPA labels follow FnStyle.
            this.txtAcademicYearSummaryTitle.Font = new System.Drawing.Font("Arial", fontSise, FontStyle.Regular);
            this.stCredits.Font = new System.Drawing.Font("Arial", fontSise, FnStyle);
            // PaddingInfo takes left, right, top and bottom, then dpi. This puts 2 units of bottom
            // padding under the credits label at 100 dpi.
            this.stCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 2, 100);
            this.txtEnrollmentTranscriptNotes.Font = new System.Drawing.Font("Arial", fontSise, FontStyle.Italic);


            // When GPA is hidden, the college GPA label moves to (0, 2) and takes the GPA's slot.
            if ((Parameters["ShowGPA"].Value as bool?) == false)
            {
                this.stGPA.Visible = false;
                this.stCGPA.LocationFloat = new DevExpress.Utils.PointFloat
                (float.Parse("0"),
                 float.Parse("2"));
            }
            else
            {
                this.stGPA.Font = labelFont;
                this.stGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            // When weighted GPA is hidden, the college weighted GPA label moves to (130, 2) and
            // takes its slot.
            if ((Parameters["ShowWeightedGPA"].Value as bool?) == false)
            {
                this.stWGPA.Visible = false;
                this.stCWGPA.LocationFloat = new DevExpress.Utils.PointFloat
                 (float.Parse("130"),
                 float.Parse("2"));
            }
            else
            {
                this.stWGPA.Font = labelFont;
                this.stWGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            // Hiding the college GPA moves no other label.
            if ((Parameters["ShowCollegeGPA"].Value as bool?) == false)
            {
                this.stCGPA.Visible = false;
            }
            else
            {
                this.stCGPA.Font = labelFont;
                this.stCGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            if ((Parameters["ShowCollegeWeightedGPA"].Value as bool?) == false)
            {
                this.stCWGPA.Visible = false;
            }
            else
            {
                this.stCWGPA.Font = labelFont;
                this.stCWGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }
        }

    }
}
