/*
 * Sets up the bands of a transcript report with transfer credit just before each band prints,
 * using report parameters, client settings and the data row that is current at that moment.
 * Detail_BeforePrint shapes the student header: logo, school code, guardian fields, graduation or
 * withdraw date. SubBand1_BeforePrint rebuilds the term column header row for a group and stores
 * its ordered term columns in the CurrentColumnHeaders field. Detail3_BeforePrint reads that field
 * to lay out one assessment cell per term for each course row, so it depends on the sub-band
 * handler having run for the current group. All three course-listing handlers turn the
 * CourseListingFontSize parameter into a font size and use twice that size as the row height.
 */
using DevExpress.XtraReports.UI;

using System.Linq;
using System.Web.UI;
using Galsanex.Platform.Application.ClientSettings;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartmentAndProgramAndSuperTerm;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The cast yields null when the parameter is missing or not a bool, so only an
            // explicit false hides the logo; null falls into the else branch.
            if (Parameters["ShowLogo"].Value as bool? == false)
            {
                picMainLogo.Visible = false;
            }
            else
            {
                System.Drawing.Bitmap image = null;
                // Outside a web request there is no HttpContext, so no image is loaded and the
                // logo keeps whatever visibility the designer gave it.
                var cnt = System.Web.HttpContext.Current;
                if (cnt != null)
                {

                    // MapPath turns the application-relative virtual path into a physical file
                    // path, which is then checked before the bitmap is built.
                    var filePath = cnt.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (System.IO.File.Exists(filePath))
                    {
                        image = new System.Drawing.Bitmap(filePath);
                        picMainLogo.Image = image;
                        picMainLogo.Visible = true;

                    }
                }
            }

            // As with the logo, a null parameter counts as "show", so the school code line is
            // displayed unless the value is exactly false.
            if (Parameters["ShowSchoolCode"].Value as bool? == false)
            {
                txtSchoolCode.Visible = false;
            }
            else
            {
                txtSchoolCode.Visible = true;
                // The label parameter and the school identification are joined by one space, so
                // "Code:" and "123" give "Code: 123". string.Format renders a null label as empty,
                // which leaves a leading space.
                txtSchoolCode.Text = string.Format("{0} {1}", Parameters["LabelForSchoolCode"].Value as string, ClientSettings.SchoolIdentification.GetValue());
            }

            // There is no else branch, so when the parameter is true or null these three controls
            // keep the visibility set in the designer.
            if (Parameters["ShowGuardianInfo"].Value as bool? == false)
            {
                txtGuardianInfoLabel.Visible = false;
                txtGuardians.Visible = false;
                txtStudentPrimaryAddress.Visible = false;
            }

            // KeepTogether asks the print engine to keep the content of Detail1 in one piece
            // instead of splitting it across a break. Only an explicit true turns it on.
            if (Parameters["ForceAcademicYearsToNewColumn"].Value as bool? == true)
            {
                Detail1.KeepTogether = true;
            }

            if (Parameters["UseExpectedGraduationDateInstead"].Value as bool? == true)
            {
                // The regular graduation label and date are hidden and the alternate pair takes
                // their place, with a fixed label and the date taken as text from a parameter.
                txtLabelGraduationDate.Visible = false;
                txtGraduationDate.Visible = false;

                // Set Label
                txtAltGraduationLabel.Visible = true;
                txtAltGraduationLabel.Text = "Exp. Graduation:";

                // Set Date
                txtAltGraduationDate.Visible = true;
                txtAltGraduationDate.Text = Parameters["ExpectedGraduationDate"].Value as string;

                // Move up a bit
                txtAltGraduationLabel.LocationFloat = new DevExpress.Utils.PointFloat(0, 0);
                txtAltGraduationDate.LocationFloat = new DevExpress.Utils.PointFloat(101, 0);

            }

            if (Parameters["HideGender"].Value as bool? == true)
            {
                xrLabel46.Visible = false;
                xrLabel34.Visible = false;
            }

            // The current row of the report this band belongs to is expected to be the student
            // record. Its date fields decide which date block appears.
            var band = sender as DevExpress.XtraReports.UI.DetailBand;
            var rptr = band.Report.GetCurrentRow() as TranscriptByDepartmentAndProgramAndSuperTerm;

            // The withdraw date shows only when a withdraw date exists and no graduation date
            // does. When both are present, the graduation panel wins.
            if (string.IsNullOrEmpty(rptr.WithdrawDate) == false && string.IsNullOrEmpty(rptr.GraduationDate) == true)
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
                // The panel is moved to the top so it sits where the hidden withdraw controls
                // would otherwise be.
                pnlGraduationLabelAndDate.LocationFloat = new DevExpress.Utils.PointFloat(0, 0);
            }
        }



        private void SubBand1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The field is cleared first so that, if the group row turns out missing and the
            // method returns early, later course rows do not reuse the previous group's columns.
            CurrentColumnHeaders = null;
            var band = sender as DevExpress.XtraReports.UI.SubBand;
            // The group is read from the parent report's current row and is used only to decide
            // whether the attempted credits header is shown.
            var grp3 = band.Parent.Report.GetCurrentRow() as DepartmentAndProgramAndSuperTermGroup;

            // Any value other than the three names, including null, keeps the 7.25 default. Tiny
            // is 5.25, Smaller is 6.25 and Larger is 8.25. The same mapping is repeated in the
            // other two handlers and must stay in step with them.
            float fontSize = 7.25f;
            var size = Parameters["CourseListingFontSize"].Value as string;
            if (size == "Tiny")
            {
                fontSize = 5.25f;
            }
            else if (size == "Smaller")
            {
                fontSize = 6.25f;
            }
            else if (size == "Larger")
            {
                fontSize = 8.25f;
            }

            // For example, Larger gives 8.25, so every header control and the band itself become
            // 16.5 high.
            float rowHeight = 2 * fontSize;

            var fntFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Regular);

            // FindControl searches the band's nested controls by name. The cast assumes the
            // control is an XRLabel.
            var txtCourseTitleHeader = band.FindControl("txtCourseTitleHeader", true) as XRLabel;
            txtCourseTitleHeader.Font = fntFont;
            txtCourseTitleHeader.HeightF = rowHeight;

            var txtCourseNumberHeader = band.FindControl("txtCourseNumberHeader", true) as XRLabel;
            // Comparing with != true means a null parameter still shows the course number header.
            if (Parameters["HideCourseNumber"].Value as bool? != true)
            {
                txtCourseNumberHeader.Visible = true;
                txtCourseNumberHeader.Font = fntFont;
                txtCourseNumberHeader.HeightF = rowHeight;
            }
            else
            {
                txtCourseNumberHeader.HeightF = rowHeight;
                txtCourseNumberHeader.Visible = false;
            }

            var txtAttemptedCreditsHeader = band.FindControl("txtAttemptedCreditsHeader", true) as XRLabel;
            if (Parameters["HideAttemptedCreditsColumn"].Value as bool? != true)
            {
                // Groups marked as transfer credit hide the attempted credits header even when the
                // parameter allows the column.
                if (grp3 != null && grp3.IsTransferCredit == true)
                {
                    txtAttemptedCreditsHeader.HeightF = rowHeight;
                    txtAttemptedCreditsHeader.Visible = false;
                }
                else
                {
                    txtAttemptedCreditsHeader.Visible = true;
                    txtAttemptedCreditsHeader.Font = fntFont;
                    txtAttemptedCreditsHeader.HeightF = rowHeight;
                }
            }
            else
            {
                txtAttemptedCreditsHeader.HeightF = rowHeight;
                txtAttemptedCreditsHeader.Visible = false;
            }

            var txtEarnedCreditsHeader = band.FindControl("txtEarnedCreditsHeader", true) as XRLabel;
            txtEarnedCreditsHeader.Font = fntFont;
            txtEarnedCreditsHeader.HeightF = rowHeight;

            var tableTermColumnHeaders = band.FindControl("tableTermColumnHeaders", true) as XRTable;
            // Rows are removed before the table is rebuilt, so headers from an earlier group do
            // not pile up.
            tableTermColumnHeaders.Rows.Clear();

            var dep_and_course = band.Report.GetCurrentRow() as DepartmentAndProgramAndSuperTermGroup;
            if (dep_and_course == null)
            {
                return;
            }

            // OrderBy is deferred, so the field holds a query that is sorted by BeginDate again
            // each time it is enumerated, here and in every course row of the group.
            var termColumns = CurrentColumnHeaders = dep_and_course.TermColumns.OrderBy(x => x.BeginDate);

            // Header cells are filled only when the parameter is exactly false. A null value
            // leaves the cleared table with no rows.
            if (Parameters["HideAssessmentColumns"].Value as bool? == false)
                TransferCreditReportHelper.PopulateSingleRow(tableTermColumnHeaders, CurrentColumnHeaders, x => x.ColumnHeaderDisplay, DevExpress.XtraPrinting.TextAlignment.BottomLeft);

            tableTermColumnHeaders.Font = fntFont;
            tableTermColumnHeaders.HeightF = rowHeight;

            band.HeightF = rowHeight;

            txtCourseTitleHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;

            // A null parameter takes the centered branch. Only an explicit false gives
            // right-aligned credit headers and left-aligned term headers.
            if (Parameters["CenterAlignDataInColumns"].Value as bool? == false)
            {
                txtEarnedCreditsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                txtAttemptedCreditsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                tableTermColumnHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            }
            else
            {
                txtEarnedCreditsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                txtAttemptedCreditsHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                tableTermColumnHeaders.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            }
        }

        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var band = sender as DevExpress.XtraReports.UI.DetailBand;

            // This uses the same size mapping as the column headers, but with a bold font for the
            // department title.
            float fontSize = 7.25f;
            var size = Parameters["CourseListingFontSize"].Value as string;
            if (size == "Tiny")
            {
                fontSize = 5.25f;
            }
            else if (size == "Smaller")
            {
                fontSize = 6.25f;
            }
            else if (size == "Larger")
            {
                fontSize = 8.25f;
            }

            float rowHeight = 2 * fontSize;

            var fntFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);

            var txtDepartmentTitle = band.FindControl("txtDepartmentTitle", true) as XRLabel;
            txtDepartmentTitle.Font = fntFont;
            txtDepartmentTitle.HeightF = rowHeight;

            band.HeightF = rowHeight;
        }

        private void Detail3_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var band = sender as DevExpress.XtraReports.UI.DetailBand;

            // The mask gets one zero per configured decimal place, so 2 places give "{0:0.00}",
            // and a value of 3 prints as "3.00". Both credit labels share it.
            string creditsMask = "{0:0.";
            for (var i = 0; i < ClientSettings.TranscriptCreditsEarnedDecimalPlaces.GetValue(); i++)
            {
                creditsMask += "0";
            }
            creditsMask += "}";

            // The mask is applied through the designer fields before the controls are looked up by
            // name below.
            this.txtAttemptedCredits.TextFormatString = creditsMask;
            this.txtEarnedCredits.TextFormatString = creditsMask;

            float fontSize = 7.25f;
            var size = Parameters["CourseListingFontSize"].Value as string;
            if (size == "Tiny")
            {
                fontSize = 5.25f;
            }
            else if (size == "Smaller")
            {
                fontSize = 6.25f;
            }
            else if (size == "Larger")
            {
                fontSize = 8.25f;
            }

            float rowHeight = 2 * fontSize;

            var fntFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Regular);

            var txtCourseTitle = band.FindControl("txtCourseTitle", true) as XRLabel;

            txtCourseTitle.Font = fntFont;
            txtCourseTitle.HeightF = rowHeight;

            var txtCourseNumber = band.FindControl("txtCourseNumber", true) as XRLabel;
            if (Parameters["HideCourseNumber"].Value as bool? != true)
            {
                txtCourseNumber.Visible = true;
                txtCourseNumber.Font = fntFont;
                txtCourseNumber.HeightF = rowHeight;
            }
            else
            {
                txtCourseNumber.Visible = false;
                // When the course number is hidden, the title is widened to 190 so it uses the
                // freed space.
                this.txtCourseTitle.WidthF = 190;
            }

            var txtEarnedCredits = band.FindControl("txtEarnedCredits", true) as XRLabel;
            txtEarnedCredits.Font = fntFont;
            txtEarnedCredits.HeightF = rowHeight;

            var tableCourseTermAssessments = band.FindControl("tableCourseTermAssessments", true) as XRTable;
            tableCourseTermAssessments.Rows.Clear();

            // The parent report's current row is read as a department-and-course group. Its
            // IsTransfer flag hides the attempted credits cell for transfer courses.
            var grp2 = band.Parent.Report.GetCurrentRow() as DepartmentAndCourseGroup;
            var crsGroup = band.Report.GetCurrentRow() as CourseGroup;
            // Without a course group the row keeps an empty assessment table. The honors, credits
            // and multiline setup below is skipped.
            if (crsGroup == null)
            {
                return;
            }
            if (crsGroup.IsHonors == true)
            {
                // The honors symbol from client settings is added after the title text, separated
                // by a space.
                txtCourseTitle.Text = txtCourseTitle.Text + " " + ClientSettings.TranscriptHonorsSymbol.GetValue();
            }


            var txtAttemptedCredits = band.FindControl("txtAttemptedCredits", true) as XRLabel;
            if (Parameters["HideAttemptedCreditsColumn"].Value as bool? != true)
            {
                // This mirrors the header logic, so transfer rows leave the attempted credits cell
                // blank while the column itself stays in the layout.
                if (grp2 != null && grp2.IsTransfer == true)
                {
                    txtAttemptedCredits.Visible = false;
                }
                else
                {
                    txtAttemptedCredits.Visible = true;
                    txtAttemptedCredits.Font = fntFont;
                    txtAttemptedCredits.HeightF = rowHeight;

                    if (Parameters["AllowMultilineCourseListing"].Value as bool? == true)
                    {
                        txtAttemptedCredits.CanGrow = true;
                        txtAttemptedCredits.Multiline = true;
                    }
                }
            }
            else
            {
                txtAttemptedCredits.HeightF = rowHeight;
                txtAttemptedCredits.Visible = false;
            }

            var assessments = crsGroup.TermAssessments;
            // A null or empty assessment list leaves every term cell empty, so the lookup below
            // never runs on a null list.
            var has_assessments = assessments != null && assessments.Count > 0;
            if (Parameters["CenterAlignDataInColumns"].Value as bool? == false)
            {
                txtEarnedCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                txtAttemptedCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
                // One cell is made for each column in CurrentColumnHeaders. Each cell shows the
                // first assessment whose TermID matches that column's term, or "" when none
                // matches. For example, with columns for terms A and B and an assessment only for
                // B, the cells are "" and B's display text.
                TransferCreditReportHelper.PopulateSingleRow(
                    tableCourseTermAssessments
                    , CurrentColumnHeaders
                    , x =>
                    {
                        if (has_assessments && Parameters["HideAssessmentColumns"].Value as bool? != true)
                        {
                            return assessments.Where(a => a.TermID == x.TermID).Select(a => a.AssessmentDisplay).FirstOrDefault() ?? "";
                        }
                        else
                        {
                            return "";
                        }
                    }, DevExpress.XtraPrinting.TextAlignment.TopLeft);
            }
            else
            {
                txtEarnedCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                txtAttemptedCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                // This branch matches the one above and differs only in centering the credits and
                // the assessment cells.
                TransferCreditReportHelper.PopulateSingleRow(
                    tableCourseTermAssessments
                    , CurrentColumnHeaders
                    , x =>
                    {
                        if (has_assessments && Parameters["HideAssessmentColumns"].Value as bool? != true)
                        {
                            return assessments.Where(a => a.TermID == x.TermID).Select(a => a.AssessmentDisplay).FirstOrDefault() ?? "";
                        }
                        else
                        {
                            return "";
                        }
                    }, DevExpress.XtraPrinting.TextAlignment.TopCenter);
            }

            tableCourseTermAssessments.Font = fntFont;
            tableCourseTermAssessments.HeightF = rowHeight;

            band.HeightF = rowHeight;

            // Multiline lets the title and earned credits grow past the fixed row height for long
            // text. Attempted credits get the same treatment above, but only when that cell is
            // visible.
            if (Parameters["AllowMultilineCourseListing"].Value as bool? == true)
            {
                txtCourseTitle.CanGrow = true;
                txtCourseTitle.Multiline = true;
                txtEarnedCredits.CanGrow = true;
                txtEarnedCredits.Multiline = true;
            }

        }
    }
}
