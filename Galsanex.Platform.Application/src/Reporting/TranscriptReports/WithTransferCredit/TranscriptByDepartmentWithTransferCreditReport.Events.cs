/*
 * Adjusts a DevExpress transcript report at print time, one BeforePrint handler per band, using
 * report Parameters and ClientSettings. Detail_BeforePrint sets up the per-student header: logo,
 * school code, guardian block, column snaking, and the graduation or withdrawal date.
 * Detail2_BeforePrint sizes, fonts and aligns each course row, and GroupFooter2_BeforePrint sizes
 * the enrollment notes font. ReportFooter_BeforePrint and GroupFooter1_BeforePrint lay out two
 * copies of the GPA and credits summary, and the FooterStyle parameter decides which of them stays
 * visible. Each number format is built by appending one "0" per configured decimal place to
 * "{0:#." and closing it with "}".
 */
using System;
using System.Drawing;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Principal;
using Galsanex.Common.Admin;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentWithTransferCreditReport : DevExpressReportWrapper
    {
        private void Detail2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // The sender is expected to be a DetailBand. If it is not, the cast yields null and
            // the first use of detailBand.Report throws.
            var detailBand = sender as DevExpress.XtraReports.UI.DetailBand;
            // Builds a custom numeric format. For example, 2 credit decimal places give
            // "{0:#.00}", which prints 3.5 as "3.50" and 0.75 as ".75", because "#" drops a
            // leading zero.
            var decimalPlaceFormat = "{0:#.";
            for (int i = 0; i < ClientSettings.TranscriptCreditsEarnedDecimalPlaces.GetValue(); i++)
            {
                decimalPlaceFormat += "0";
            }
            decimalPlaceFormat += "}";

            // This assigns the txtCredits field. Further down, a local variable with the same name
            // shadows that field inside this method.
            this.txtCredits.TextFormatString = decimalPlaceFormat;

            // A row that is not a CourseAssessment comes back as null here, and it then always
            // gets the regular font.
            var courseAssessmentRow = detailBand.Report.GetCurrentRow() as CourseAssessment;
            var courseListingFontSize = Parameters["CourseListingFontSize"].Value as string;
            // The default size is used when the parameter is null or holds any value other than
            // the three names checked below.
            var fontSizeFloat = 7.25f;

            if (courseListingFontSize == "Tiny")
            {
                fontSizeFloat = 5.25f;
            }
            else if (courseListingFontSize == "Smaller")
            {
                fontSizeFloat = 6.25f;
            }
            else if (courseListingFontSize == "Larger")
            {
                fontSizeFloat = 8.25f;
            }

            // Row height is twice the font size. For example, "Tiny" gives 5.25 × 2 = 10.5, and
            // the default gives 14.5.
            float heightPerRow = fontSizeFloat * 2.0f;
            detailBand.HeightF = heightPerRow;

            Font labelAndValueFont = new System.Drawing.Font("Arial", fontSizeFloat, System.Drawing.FontStyle.Regular);
            // Transfer-credit course rows are printed in italics so they stand out from courses
            // taken at the school.
            if (courseAssessmentRow != null && courseAssessmentRow.IsTransferCredit)
                labelAndValueFont = new System.Drawing.Font("Arial", fontSizeFloat, System.Drawing.FontStyle.Italic);

            // FindControl with true searches nested controls as well. A missing name makes the
            // as-cast return null, and the next line then throws.
            var txtYear = detailBand.FindControl("txtAcademicYear", true) as DevExpress.XtraReports.UI.XRLabel;
            txtYear.Font = labelAndValueFont;
            txtYear.HeightF = heightPerRow;

            var txtTerm = detailBand.FindControl("txtTermCode", true) as DevExpress.XtraReports.UI.XRLabel;
            txtTerm.Font = labelAndValueFont;
            txtTerm.HeightF = heightPerRow;


            var txtGradeLevel = detailBand.FindControl("txtGradeLevel", true) as DevExpress.XtraReports.UI.XRLabel;
            txtGradeLevel.Font = labelAndValueFont;
            txtGradeLevel.HeightF = heightPerRow;

            var txtCourseTitle = detailBand.FindControl("txtCourseTitle", true) as DevExpress.XtraReports.UI.XRLabel;
            txtCourseTitle.Font = labelAndValueFont;
            txtCourseTitle.HeightF = heightPerRow;

            var txtCourseAssessment = detailBand.FindControl("txtCourseAssessment", true) as DevExpress.XtraReports.UI.XRLabel;
            txtCourseAssessment.Font = labelAndValueFont;
            txtCourseAssessment.HeightF = heightPerRow;

            // This local hides the txtCredits field for the rest of the method. Both refer to a
            // label named txtCredits, but the field's format string is set separately above.
            var txtCredits = detailBand.FindControl("txtCredits", true) as DevExpress.XtraReports.UI.XRLabel;
            txtCredits.Font = labelAndValueFont;
            txtCredits.HeightF = heightPerRow;

            // A null or non-bool parameter makes this test false, so only an explicit false gives
            // left/right alignment. Unset values fall through to centered.
            if (Parameters["CenterAlignDataInColumns"].Value as bool? == false)
            {
                txtYear.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
                txtTerm.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
                txtGradeLevel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
                txtCourseAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
                // Credits are right-aligned with a smaller right padding so that the numeric
                // column lines up, while the text columns stay left-aligned.
                txtCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

                txtYear.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                txtTerm.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                txtGradeLevel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                txtCourseAssessment.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0);
                txtCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 2, 0, 0);
            }
            else
            {
                txtYear.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                txtTerm.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                txtGradeLevel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                txtCourseAssessment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
                txtCredits.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            }

            // Only an explicit true enables growth. The course title, year, term and grade level
            // labels may wrap to several lines, while the assessment and credits labels keep the
            // font and height set above.
            if (Parameters["AllowMultilineCourseListing"].Value as bool? == true)
            {
                txtYear.CanGrow = true;
                txtYear.Multiline = true;
                txtTerm.CanGrow = true;
                txtTerm.Multiline = true;
                txtGradeLevel.CanGrow = true;
                txtGradeLevel.Multiline = true;
                txtCourseTitle.CanGrow = true;
                txtCourseTitle.Multiline = true;
                txtCourseAssessment.Font = labelAndValueFont;
                txtCourseAssessment.HeightF = heightPerRow;
                txtCredits.Font = labelAndValueFont;
                txtCredits.HeightF = heightPerRow;
            }
        }

        private void ReportFooter_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Read before the formats are built, and used below to decide whether this band is
            // hidden.
            var footerStyle = Parameters["FooterStyle"].Value as string;

            // Apply formatting based on Client Setting
            var gpaDecimalPlaceFormat = "{0:#.";
            for (int i = 0; i < ClientSettings.TranscriptGPADecimalPlaces.GetValue(); i++)
            {
                gpaDecimalPlaceFormat += "0";
            }
            gpaDecimalPlaceFormat += "}";

            // The bracketed text is a DevExpress expression that pulls the label from a report
            // parameter, and string.Format inserts the numeric format after it. For example, with
            // 3 GPA places the result is "[Parameters.LabelForGPA]: {0:#.000}".
            txtGPA.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", gpaDecimalPlaceFormat);
            txtWeightedGPA.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", gpaDecimalPlaceFormat);
            txtCollegeAdmissionGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", gpaDecimalPlaceFormat);
            txtCollegeAdmissionWeightedGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", gpaDecimalPlaceFormat);

            var creditsDecimalPlaceFormat = "{0:#.";
            for (int i = 0; i < ClientSettings.TranscriptCreditsEarnedDecimalPlaces.GetValue(); i++)
            {
                creditsDecimalPlaceFormat += "0";
            }
            creditsDecimalPlaceFormat += "}";

            // A format specifier has no effect on a string argument, so the built credits format
            // is inserted as is. With 2 places the result is "Cumulative Earned Credits:
            // {0:#.00}".
            txtCumulativeCredits.TextFormatString = string.Format("Cumulative Earned Credits: {0:#.00}", creditsDecimalPlaceFormat);

            // FooterStyle is split between the two summary bands. "OnEveryPage" hides both.
            // "InsideFinalColumn" keeps only GroupFooter1, "AtTheEndOfColumns" keeps only this
            // footer, and any other value, including null, leaves both visible.
            if (footerStyle == "OnEveryPage" || footerStyle == "InsideFinalColumn")
            {
                ReportFooter.Visible = false;
            }
            else
            {
                var bandSender = sender as DevExpress.XtraReports.UI.ReportFooterBand;
                // The report's current row must be a TranscriptByDepartment. Otherwise this is
                // null and reading HasTransferCourses throws.
                var rowFromDataSource = GetCurrentRow() as TranscriptByDepartment;
                // The panel explaining transfer marks is shown only for students with transfer
                // courses, matching the italic rows in the course listing.
                var label = bandSender.FindControl("TransferExpPanel", true);

                if (rowFromDataSource.HasTransferCourses) label.Visible = true;
                else label.Visible = false;

                var courseListingFontSize = Parameters["CourseListingFontSize"].Value as string;
                float fontSizeFloat = 0f;
                // float.Parse uses the current culture and throws FormatException if the parameter
                // is non-numeric text. An empty or missing value falls back to 10.25.
                if (!string.IsNullOrEmpty(Parameters["GPAFontSize"].Value as string)) fontSizeFloat = float.Parse(Parameters["GPAFontSize"].Value as string);
                else fontSizeFloat = 10.25f;
                Font labelAndValueFont = new System.Drawing.Font("Arial", fontSizeFloat, System.Drawing.FontStyle.Bold);

                txtCumulativeCredits.Font = new System.Drawing.Font("Arial", fontSizeFloat, System.Drawing.FontStyle.Regular);
                // The fifth argument of PaddingInfo is the DPI, 100 here. The 2 is bottom padding.
                txtCumulativeCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 2, 100);

                // Each GPA block below follows the same rule. An explicit false hides the label,
                // while true or an unset value gives it the bold summary font and zero padding.
                if (Parameters["ShowGPA"].Value as bool? == false)
                {
                    txtGPA.Visible = false;
                    // With the plain GPA hidden, the college admission GPA label is moved to the
                    // fixed point (5, 15).
                    txtCollegeAdmissionGPA.LocationFloat = new DevExpress.Utils.PointFloat(5, 15);
                }
                else
                {
                    txtGPA.Font = labelAndValueFont;
                    txtGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                }

                if (Parameters["ShowWeightedGPA"].Value as bool? == false)
                {
                    txtWeightedGPA.Visible = false;
                    // With the weighted GPA hidden, the college admission weighted GPA label is
                    // moved to the fixed point (5, 28).
                    txtCollegeAdmissionWeightedGPA.LocationFloat = new DevExpress.Utils.PointFloat(5, 28);
                }
                else
                {
                    txtWeightedGPA.Font = labelAndValueFont;
                    txtWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                }

                if (Parameters["ShowCollegeGPA"].Value as bool? == false)
                {
                    txtCollegeAdmissionGPA.Visible = false;
                }
                else
                {
                    txtCollegeAdmissionGPA.Font = labelAndValueFont;
                    txtCollegeAdmissionGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                }

                if (Parameters["ShowCollegeWeightedGPA"].Value as bool? == false)
                {
                    txtCollegeAdmissionWeightedGPA.Visible = false;
                }
                else
                {
                    txtCollegeAdmissionWeightedGPA.Font = labelAndValueFont;
                    txtCollegeAdmissionWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                }

                // Only an explicit false hides these. Otherwise their visibility stays as
                // designed.
                if (Parameters["IncludeCommunityServiceHours"].Value as bool? == false)
                {
                    txtCommunityServiceHours.Visible = false;
                }

                if (Parameters["IncludeSignatureLine"].Value as bool? == false)
                {
                    pnlSignature.Visible = false;
                }
            }
        }

        private void GroupFooter1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // GroupFooter1 mirrors ReportFooter but uses the "3"-suffixed controls, and it is
            // hidden under a different pair of FooterStyle values.
            var footerStyle = Parameters["FooterStyle"].Value as string;

            // Apply formatting based on Client Setting
            var gpaDecimalPlaceFormat = "{0:#.";
            for (int i = 0; i < ClientSettings.TranscriptGPADecimalPlaces.GetValue(); i++)
            {
                gpaDecimalPlaceFormat += "0";
            }
            gpaDecimalPlaceFormat += "}";

            txtGPA3.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", gpaDecimalPlaceFormat);
            txtWeightedGPA3.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", gpaDecimalPlaceFormat);
            txtCollegeAdmissionGPA3.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", gpaDecimalPlaceFormat);
            txtCollegeAdmissionWeightedGPA3.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", gpaDecimalPlaceFormat);

            var creditsDecimalPlaceFormat = "{0:#.";
            for (int i = 0; i < ClientSettings.TranscriptCreditsEarnedDecimalPlaces.GetValue(); i++)
            {
                creditsDecimalPlaceFormat += "0";
            }
            creditsDecimalPlaceFormat += "}";

            // As in the report footer, the ":#.00" specifier is ignored for a string argument, so
            // the built credits format goes into the text unchanged.
            txtCumulativeCredits3.TextFormatString = string.Format("Cumulative Earned Credits: {0:#.00}", creditsDecimalPlaceFormat);

            if (footerStyle == "AtTheEndOfColumns" || footerStyle == "OnEveryPage")
            {
                GroupFooter1.Visible = false;
            }
            else
            {
                var bandSender = sender as DevExpress.XtraReports.UI.GroupFooterBand;
                // This needs the same precondition as the report footer: the current row must be a
                // TranscriptByDepartment.
                var rowFromDataSource = GetCurrentRow() as TranscriptByDepartment;
                var label = bandSender.FindControl("TransferExpPanel3", true);

                if (rowFromDataSource.HasTransferCourses) label.Visible = true;
                else label.Visible = false;

                // Convert.ToString returns an empty string for null, so an unset parameter counts
                // as having no explanation. This only ever turns the label on and leaves it as
                // designed otherwise.
                var hasGPAExplanation = !string.IsNullOrEmpty(Convert.ToString(Parameters["GPAExplanation"].Value));

                if (hasGPAExplanation)
                {
                    txtGpaExplanation3.Visible = true;
                }

                float fontSizeFloat = 0f;
                // This uses the same rule as the report footer: parse GPAFontSize with the current
                // culture, or fall back to 10.25.
                if (!string.IsNullOrEmpty(Parameters["GPAFontSize"].Value as string)) fontSizeFloat = float.Parse(Parameters["GPAFontSize"].Value as string);
                else fontSizeFloat = 10.25f;
                Font labelAndValueFont = new System.Drawing.Font("Arial", fontSizeFloat, System.Drawing.FontStyle.Bold);

                txtCumulativeCredits3.Font = new System.Drawing.Font("Arial", fontSizeFloat, System.Drawing.FontStyle.Regular);
                txtCumulativeCredits3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);

                // This branch covers the case where plain GPA is the only figure shown: ShowGPA is
                // explicitly true and each of the other three is false or unset. For example,
                // ShowGPA = true with ShowWeightedGPA unset takes this branch.
                if (Parameters["ShowGPA"].Value as bool? == true
                    && Parameters["ShowWeightedGPA"].Value as bool? != true
                    && Parameters["ShowCollegeGPA"].Value as bool? != true
                    && Parameters["ShowCollegeWeightedGPA"].Value as bool? != true)
                {
                    // When GPA is the lone figure, it is placed at the fixed point (198, 2) and
                    // left-aligned together with the cumulative credits text, and the other three
                    // labels are hidden.
                    txtGPA3.LocationFloat = new DevExpress.Utils.PointFloat(198, 2);
                    txtGPA3.Font = labelAndValueFont;
                    txtGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                    txtGPA3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                    txtCumulativeCredits3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
                    txtWeightedGPA3.Visible = false;
                    txtCollegeAdmissionGPA3.Visible = false;
                    txtCollegeAdmissionWeightedGPA3.Visible = false;
                }
                else
                {
                    // This branch is reached when ShowGPA is not true or at least one other figure
                    // is requested. Each label is then hidden only on an explicit false, as in the
                    // report footer.
                    if (Parameters["ShowGPA"].Value as bool? == false)
                    {
                        txtGPA3.Visible = false;
                        txtCollegeAdmissionGPA3.LocationFloat = new DevExpress.Utils.PointFloat(5, 15);
                    }
                    else
                    {
                        txtGPA3.Font = labelAndValueFont;
                        txtGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                    }

                    if (Parameters["ShowWeightedGPA"].Value as bool? == false)
                    {
                        txtWeightedGPA3.Visible = false;
                        txtCollegeAdmissionWeightedGPA3.LocationFloat = new DevExpress.Utils.PointFloat(5, 28);
                    }
                    else
                    {
                        txtWeightedGPA3.Font = labelAndValueFont;
                        txtWeightedGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                    }

                    if (Parameters["ShowCollegeGPA"].Value as bool? == false)
                    {
                        txtCollegeAdmissionGPA3.Visible = false;
                    }
                    else
                    {
                        txtCollegeAdmissionGPA3.Font = labelAndValueFont;
                        txtCollegeAdmissionGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                    }

                    if (Parameters["ShowCollegeWeightedGPA"].Value as bool? == false)
                    {
                        txtCollegeAdmissionWeightedGPA3.Visible = false;
                    }
                    else
                    {
                        txtCollegeAdmissionWeightedGPA3.Font = labelAndValueFont;
                        txtCollegeAdmissionWeightedGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
                    }
                }

                if (Parameters["IncludeCommunityServiceHours"].Value as bool? == false)
                {
                    txtCommunityServiceHours3.Visible = false;
                }

                // Hiding the signature panel also moves the transcript message to (0, 98). When
                // the signature is shown, the date gets 40 units of left padding.
                if (Parameters["IncludeSignatureLine"].Value as bool? == false)
                {
                    pnlSignature3.Visible = false;
                    txtTranscriptMessage3.LocationFloat = new DevExpress.Utils.PointFloat(0, 98);
                }
                else
                {
                    txtSignatureDate3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 40, 0);
                }
            }
        }

        /// <summary>
        /// This uses the same CourseListingFontSize mapping as the course rows (Tiny 5.25, Smaller
        /// 6.25, Larger 8.25, otherwise 7.25), so the enrollment notes match the listing size.
        /// </summary>
        private void GroupFooter2_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var courseListingFontSize = Parameters["CourseListingFontSize"].Value as string;
            var fontSizeFloat = 7.25f;

            if (courseListingFontSize == "Tiny")
            {
                fontSizeFloat = 5.25f;
            }
            else if (courseListingFontSize == "Smaller")
            {
                fontSizeFloat = 6.25f;
            }
            else if (courseListingFontSize == "Larger")
            {
                fontSizeFloat = 8.25f;
            }

            // The font is regular style because the FontStyle argument is omitted.
            txtEnrollmentTranscriptNotes.Font = new Font("Arial", fontSizeFloat);
        }

        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // An explicit false hides the logo. In every other case the image is loaded only when
            // a web request context exists and the file is present, and otherwise the picture
            // keeps its designed state.
            if (Parameters["ShowLogo"].Value as bool? == false)
            {
                picMainLogo.Visible = false;
            }
            else
            {
                Bitmap bitmap = null;
                // HttpContext.Current is null outside an ASP.NET request, for example when the
                // report runs in a background process, and MapPath cannot be used then.
                var context = System.Web.HttpContext.Current;

                if (context != null)
                {
                    // MapPath resolves the app-relative "~/" path to a physical file under the web
                    // application root.
                    var filePath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (File.Exists(filePath))
                    {
                        bitmap = new Bitmap(filePath);
                        picMainLogo.Image = bitmap;
                        picMainLogo.Visible = true;
                    }
                }
            }

            if (Parameters["ShowSchoolCode"].Value as bool? == false)
            {
                txtSchoolCode.Visible = false;
            }
            else
            {
                txtSchoolCode.Visible = true;
                // The text is the label, a space, then the school identification setting. A null
                // label is formatted as an empty string, which leaves a leading space.
                txtSchoolCode.Text = string.Format("{0} {1}", Parameters["LabelForSchoolCode"].Value as string, ClientSettings.SchoolIdentification.GetValue());
            }

            // An explicit false hides the guardian label, the guardian names and the primary
            // address together. Otherwise they keep their designed visibility.
            if (Parameters["ShowGuardianInfo"].Value as bool? == false)
            {
                txtGuardianInfoLabel.Visible = false;
                txtGuardians.Visible = false;
                txtStudentPrimaryAddress.Visible = false;
            }

            var columnLayout = Parameters["ColumnSnakingStyle"].Value as string;

            // Detail1 snakes its entries into multiple columns. Only "DownThenAcross" selects that
            // order, and any other value, including null, gives AcrossThenDown.
            if (columnLayout == "DownThenAcross") Detail1.MultiColumn.Layout = DevExpress.XtraPrinting.ColumnLayout.DownThenAcross;
            else Detail1.MultiColumn.Layout = DevExpress.XtraPrinting.ColumnLayout.AcrossThenDown;

            // When set, the alternate label pair replaces the graduation date with the
            // ExpectedGraduationDate parameter text and is moved to the top-left. The value is
            // read with an as-cast, so a non-string parameter shows as empty.
            if (Parameters["UseExpectedGraduationDateInstead"].Value as bool? == true)
            {
                txtLabelGraduationDate.Visible = false;
                txtGraduationDate.Visible = false;
                txtAltGraduationLabel.Visible = true;
                txtAltGraduationDate.Visible = true;
                txtAltGraduationLabel.Text = "Exp. Graduation:";
                txtAltGraduationDate.Text = Parameters["ExpectedGraduationDate"].Value as string;
                txtAltGraduationLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
                txtAltGraduationDate.LocationFloat = new DevExpress.Utils.PointFloat(101F, 0F);
            }

            // Only an explicit true hides these two labels.
            if (Parameters["HideGender"].Value as bool? == true)
            {
                xrLabel46.Visible = false;
                xrLabel34.Visible = false;
            }

            var bandSender = sender as DevExpress.XtraReports.UI.DetailBand;
            // The current row must be a TranscriptByDepartment, or this is null and the date
            // checks below throw.
            var rowFromDataSource = bandSender.Report.GetCurrentRow() as TranscriptByDepartment;

            // The withdrawal date is shown only when WithdrawDate is non-empty and GraduationDate
            // is empty. For example, a student with both dates gets the graduation panel moved to
            // (0, 0) in place of the withdrawal labels.
            if (string.IsNullOrEmpty(rowFromDataSource.WithdrawDate) || !string.IsNullOrEmpty(rowFromDataSource.GraduationDate))
            {
                txtLabelWithdrawDate.Visible = false;
                txtWithdrawDate.Visible = false;
                pnlGraduationLabelAndDate.Visible = true;
                pnlGraduationLabelAndDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            }
            else
            {
                txtLabelWithdrawDate.Visible = true;
                txtWithdrawDate.Visible = true;
                pnlGraduationLabelAndDate.Visible = false;
            }
        }
    }
}
