/*
 * Configures a transcript report grouped by core requirement, with transfer credit, as it prints.
 * Each handler runs from a band's BeforePrint and reads the report's Parameters and client
 * settings to decide which controls show, their fonts, heights, alignment, positions and number
 * formats. The core requirement footer and the cumulative footer build GPA and credit format
 * patterns from decimal-place settings. The header band picks between withdraw and graduation
 * dates from the current TranscriptByCoreRequirement row. Three duplex handlers pass the current
 * person and page index to the base wrapper's duplex steps, only when DuplexPrint is true.
 */
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Web;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByCoreRequirementWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Runs before each core requirement footer prints and sets that area's GPA and credit
        /// labels. Because the same control instances print again for every area, each visibility
        /// flag is set on both branches where the code has an else branch. Show* flags only ever
        /// hide a label here. A null or non-bool parameter compares unequal to false, so it leaves
        /// the label as designed.
        /// </summary>
        private void GroupFooter2_BeforePrint(object sender, PrintEventArgs e)
        {

            ReportFooterBand band = sender as ReportFooterBand;

            // GetValueOrDefault turns a missing or non-bool parameter into false, so the GPA panel
            // shows unless the flag is explicitly true.
            if ((Parameters["HideGPAsForEachCoreRequirement"].Value as Nullable<bool>).GetValueOrDefault())
                this.CoreReqGPAPanel.Visible = false;
            else
                this.CoreReqGPAPanel.Visible = true;

            if ((Parameters["HideTotalEarnedCreditsForEachCoreRequirement"].Value as Nullable<bool>).GetValueOrDefault())
                this.CoreCreditsEarned.Visible = false;
            else
                this.CoreCreditsEarned.Visible = true;

            // The pattern grows one "0" per decimal place from the TranscriptGPADecimalPlaces
            // setting. A setting of 2 gives "{0:0.00}", so 3.456 prints as 3.46. A leading "0"
            // keeps a zero before the point for values below 1.
            string decimalFormat = "{0:0.";
            //update the GPA decimal places based on settings
            for (int i = 0; i < ClientSettingBase<int, ClientSettings.TranscriptGPADecimalPlaces>.GetValue(); i++)
            {
                decimalFormat += "0";
            }

            //close the format
            decimalFormat += "}";

            //v19 updated to use new section of settings
            this.CoreRegularGPA.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", decimalFormat);
            // All four GPA labels share the same pattern, so they always show the same number of
            // decimals. The bracketed parameter supplies each label's caption.
            this.CoreWeightedGPA.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", decimalFormat);
            this.CoreCollegeAdmissionGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", decimalFormat);
            this.CoreCollegeAdmissionWeightedGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", decimalFormat);

            //update the credits nuber of decimals
            string creditDecimalFormat = "{0:0.";
            //update the credit decimal places based on settings
            for (int i = 0; i < ClientSettingBase<int, ClientSettings.TranscriptCreditsEarnedDecimalPlaces>.GetValue(); i++)
            {
                creditDecimalFormat += "0";
            }

            //close the format
            creditDecimalFormat += "}";

            // A string argument ignores the outer ":0.00" specifier, so the built pattern is
            // inserted unchanged. With 1 credit decimal place, the text becomes "Earned Credits:
            // {0:0.0}".
            this.CoreCreditsEarned.TextFormatString = string.Format("Earned Credits: {0:0.00}", creditDecimalFormat);


            JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement.CoreRequirementAreaGroup currentRow = GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement.CoreRequirementAreaGroup;

            // A non-numeric GPAFontSize makes float.Parse throw. An empty or missing value falls
            // back to 8.5 points.
            float userGPAFont = 0;
            if (!string.IsNullOrEmpty(Parameters["GPAFontSize"].Value as string))
                userGPAFont = float.Parse(Parameters["GPAFontSize"].Value as string);
            else
                userGPAFont = 8.5f;


            FontStyle gpaStyle = FontStyle.Bold;
            // Bold is the default. Only an explicit false switches to regular, so a missing
            // parameter keeps bold.
            if (Parameters["BoldGPA"].Value as Nullable<bool> == false)
            {
                gpaStyle = FontStyle.Regular;
            }

            Font gpaFont = new Font("Arial", userGPAFont, gpaStyle);
            // The earned credits label takes the GPA font size and style even when every GPA label
            // is hidden. The padding adds 2 units at the bottom at 100 dpi.
            this.CoreCreditsEarned.Font = new Font("Arial", userGPAFont, gpaStyle);
            this.CoreCreditsEarned.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 2, 100f);

            if (Parameters["ShowGPA"].Value as Nullable<bool> == false)
            {
                this.CoreRegularGPA.Visible = false;
                // With the regular GPA hidden, the college admission GPA moves to the left edge,
                // taking the freed slot.
                this.CoreCollegeAdmissionGPA.LocationFloat = new PointFloat(0f, 2f);
            }
            else
            {
                this.CoreRegularGPA.Font = gpaFont;
                this.CoreRegularGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["ShowWeightedGPA"].Value as Nullable<bool> == false)
            {
                this.CoreWeightedGPA.Visible = false;
                // With the weighted GPA hidden, the college admission weighted GPA moves to x =
                // 130, which fills that column.
                this.CoreCollegeAdmissionWeightedGPA.LocationFloat = new PointFloat(130f, 2f);
            }
            else
            {
                this.CoreWeightedGPA.Font = gpaFont;
                this.CoreWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["ShowCollegeGPA"].Value as Nullable<bool> == false)
            {
                this.CoreCollegeAdmissionGPA.Visible = false;
            }
            else
            {
                this.CoreCollegeAdmissionGPA.Font = gpaFont;
                this.CoreCollegeAdmissionGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["ShowCollegeWeightedGPA"].Value as Nullable<bool> == false)
            {
                this.CoreCollegeAdmissionWeightedGPA.Visible = false;
            }
            else
            {
                this.CoreCollegeAdmissionWeightedGPA.Font = gpaFont;
                this.CoreCollegeAdmissionWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }


        }


        /// <summary>
        /// Stores the current person's ID in the label's Tag when duplex printing is on.
        /// BeforePrint fires before PrintOnPage, so the Tag is already set when
        /// duplexLabel_PrintOnPage hands the label to DuplexPrintOnPageStep. If the current row is
        /// not a TranscriptByCoreRequirement, row is null and reading PersonID throws.
        /// </summary>
        private void duplexLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            if ((Parameters["DuplexPrint"].Value as Nullable<bool>).GetValueOrDefault())
            {
                XRLabel label = sender as XRLabel;
                TranscriptByCoreRequirement row = label.Report.GetCurrentRow() as TranscriptByCoreRequirement;
                label.Tag = row.PersonID;
            }
        }

        /// <summary>
        /// Forwards the label and the zero-based page index to the wrapper's duplex step for each
        /// page the label lands on.
        /// </summary>
        private void duplexLabel_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            if ((Parameters["DuplexPrint"].Value as Nullable<bool>).GetValueOrDefault())
            {
                DuplexPrintOnPageStep(sender as XRLabel, e.PageIndex);
            }
        }

        /// <summary>
        /// After the whole report has printed, hands control to the wrapper's duplex finishing
        /// step, again only when DuplexPrint is true.
        /// </summary>
        private void TranscriptByCoreRequirementWithTransferCreditReport_AfterPrint(object sender, EventArgs e)
        {
            if ((Parameters["DuplexPrint"].Value as Nullable<bool>).GetValueOrDefault())
            {
                (sender as DevExpressReportWrapper).DuplexAfterPrintStep();
            }

        }


        /// <summary>
        /// Runs before each course line and sizes the row's six labels from the
        /// CourseListingFontSize choice. Any value other than Tiny, Smaller or Larger, including
        /// null, keeps 7.25 points.
        /// </summary>
        private void Detail2_BeforePrint(object sender, PrintEventArgs e)
        {
            DetailBand band = sender as DetailBand;


            //added v20 so that users can adjust the default font for the transcript
            string fontSize = Parameters["CourseListingFontSize"].Value as string;

            float courseListingFont = 7.25f;

            if (fontSize == "Tiny") { courseListingFont = 5.25f; }
            else if (fontSize == "Smaller") { courseListingFont = 6.25f; }
            else if (fontSize == "Larger") { courseListingFont = 8.25f; }

            // Each label is two lines of text tall. For example, "Smaller" gives 6.25 points and a
            // height of 12.5.
            float courseListing2Row = 2 * courseListingFont;


            // FindControl with true searches nested containers. If a named label is missing, the
            // cast yields null and the next line throws.
            Font myFont = new Font("Arial", courseListingFont, FontStyle.Regular);

            //get data information first we need to find the column header to align it correctly
            XRLabel txtSuperTerm = band.FindControl("txtSuperTerm", true) as XRLabel;
            txtSuperTerm.Font = myFont;
            txtSuperTerm.HeightF = courseListing2Row;
            XRLabel txtTerm = band.FindControl("txtTerm", true) as XRLabel;
            txtTerm.Font = myFont;
            txtTerm.HeightF = courseListing2Row;
            XRLabel txtProgram = band.FindControl("txtProgram", true) as XRLabel;
            txtProgram.Font = myFont;
            txtProgram.HeightF = courseListing2Row;
            XRLabel txtCourse = band.FindControl("txtCourse", true) as XRLabel;
            txtCourse.Font = myFont;
            txtCourse.HeightF = courseListing2Row;
            XRLabel txtAssessment = band.FindControl("txtAssessment", true) as XRLabel;
            txtAssessment.Font = myFont;
            txtAssessment.HeightF = courseListing2Row;
            XRLabel txtCredits = band.FindControl("txtCredits", true) as XRLabel;
            txtCredits.Font = myFont;
            txtCredits.HeightF = courseListing2Row;


            // When the current row is not a CourseLineGroup, the credits label keeps the regular
            // font set above.
            CourseLineGroup group = band.Report.GetCurrentRow() as CourseLineGroup;

            if (group != null)
            {
                //supstitute an italic font for in-progress classes
                if (group.IsInProgress)
                    txtCredits.Font = new Font("Arial", courseListingFont, FontStyle.Italic);
                else
                    txtCredits.Font = myFont;
            }

            //default is left align but the switch used by the student portal to right align credits
            if (Parameters["CenterAlignDataInColumns"].Value as Nullable<bool> == false)
            {
                //v19, update how the headers are aligned with the body text
                txtSuperTerm.TextAlignment = TextAlignment.TopLeft;
                txtTerm.TextAlignment = TextAlignment.TopLeft;
                txtProgram.TextAlignment = TextAlignment.TopLeft;
                txtAssessment.TextAlignment = TextAlignment.TopLeft;
                txtCredits.TextAlignment = TextAlignment.TopRight;

                // The padding gives 5 units on the left and right of each text column. Credits get
                // only 2 on the right so their right-aligned digits sit nearer the column edge.
                txtSuperTerm.Padding = new PaddingInfo(5, 5, 0, 0);
                txtTerm.Padding = new PaddingInfo(5, 5, 0, 0);
                txtProgram.Padding = new PaddingInfo(5, 5, 0, 0);
                txtAssessment.Padding = new PaddingInfo(5, 5, 0, 0);
                txtCredits.Padding = new PaddingInfo(5, 2, 0, 0);

            }
            else
            {
                txtSuperTerm.TextAlignment = TextAlignment.TopCenter;
                txtTerm.TextAlignment = TextAlignment.TopCenter;
                txtProgram.TextAlignment = TextAlignment.TopCenter;
                txtAssessment.TextAlignment = TextAlignment.TopCenter;
                txtCredits.TextAlignment = TextAlignment.TopCenter;
            }
        }

        /// <summary>
        /// Runs before the student header prints and handles the logo, the school code, guardian
        /// details, the graduation date, gender labels, and the choice between withdraw and
        /// graduation dates.
        /// </summary>
        private void Detail_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if (Parameters["ShowLogo"].Value as Nullable<bool> == false)
            {
                this.picMainLogo.Visible = false;
            }
            else
            {
                // The logo loads only while a web request is current, because MapPath needs
                // HttpContext. Without a request, or when the file is absent, picMainLogo keeps
                // its designer image and visibility.
                Bitmap bmp = null;
                HttpContext context = HttpContext.Current;
                if (context != null)
                {
                    string logoPath = context.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-xs.png");
                    if (File.Exists(logoPath))
                    {

                        bmp = new Bitmap(logoPath);
                        picMainLogo.Image = bmp;
                        picMainLogo.Visible = true;
                    }
                }
            }

            //v17 split out in case we only want to hide the school code or guardian text
            if (Parameters["ShowSchoolCode"].Value as Nullable<bool> == false)
            {
                this.txtSchoolCode.Visible = false;
            }
            else
            {
                this.txtSchoolCode.Visible = true;
                // The text joins the caption parameter, a space, and the SchoolIdentification
                // client setting. A null caption leaves a leading space.
                this.txtSchoolCode.Text = $"{Parameters["LabelForSchoolCode"].Value as string} {ClientSettingBase<string, ClientSettings.SchoolIdentification>.GetValue()}";
            }

            // This flag only hides. When it is not false, the guardian and address labels keep
            // their designer visibility.
            if (Parameters["ShowGuardianInfo"].Value as Nullable<bool> == false)
            {
                this.txtGuardianInfoLabel.Visible = false;
                this.txtGuardians.Visible = false;
                this.txtStudentPrimaryAddress.Visible = false;
            }

            //this report is missing the logic to show the graduation date, default to that if we ask
            if (Parameters["UseExpectedGraduationDateInstead"].Value as Nullable<bool> == true)
            {
                // When the expected date is requested, the regular graduation label and date are
                // hidden. The alternate pair moves to the top-left, with the date 101 units to the
                // right of its caption.
                this.txtLabelGraduationDate.Visible = false;
                this.txtGraduationDate.Visible = false;
                this.txtAltGraduationLabel.Visible = true;
                this.txtAltGraduationDate.Visible = true;
                this.txtAltGraduationLabel.Text = "Exp. Graduation:";
                this.txtAltGraduationDate.Text = Parameters["ExpectedGraduationDate"].Value as string;
                this.txtAltGraduationLabel.LocationFloat = new PointFloat(0, 0f);
                this.txtAltGraduationDate.LocationFloat = new PointFloat(101f, 0f);
            }


            // Only an explicit true hides these two labels. False or null leaves them as designed.
            if (Parameters["HideGender"].Value as Nullable<bool> == true)
            {
                this.xrLabel46.Visible = false;
                this.xrLabel34.Visible = false;
            }


            //this report type uses label for withdraw date and new section
            DetailBand band = sender as DetailBand;
            // The cast assumes the header row is a TranscriptByCoreRequirement. Any other row type
            // yields null, and the date checks below throw.
            TranscriptByCoreRequirement currentRow = band.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement.TranscriptByCoreRequirement;

            // The withdraw date shows only when there is a withdraw date and no graduation date.
            // For example, withdraw "05/01" with an empty graduation date shows the withdraw pair.
            // If both are set, the graduation panel wins and moves to the top-left.
            if (String.IsNullOrEmpty(currentRow.WithdrawDate) || !String.IsNullOrEmpty(currentRow.GraduationDate))
            {
                this.txtLabelWithdrawDate.Visible = false;
                this.txtWithdrawDate.Visible = false;
                this.pnlGraduationLabelAndDate.Visible = true;
                this.pnlGraduationLabelAndDate.LocationFloat = new PointFloat(0, 0f);
            }
            else
            {
                this.txtLabelWithdrawDate.Visible = true;
                this.txtWithdrawDate.Visible = true;
                this.pnlGraduationLabelAndDate.Visible = false;
            }

        }

        /// <summary>
        /// Runs before each core requirement header and shrinks or grows the band with the font.
        /// The four size options map 5.25, 6.25, 7.25 and 8.25 points to heights of 15, 17, 19 and
        /// 21.
        /// </summary>
        private void Detail1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

            DetailBand band = sender as DetailBand;

            //added v20 so that users can adjust the default font for the transcript
            //part of the process is to reduce the height of the core requirement headers, these areas are configured in the properites of the core requirement header
            string fontSize = Parameters["CourseListingFontSize"].Value as string;

            //set the originals
            float coreGroupHeaderFontSize = 7.25f;
            float coreGroupHeaderHeight = 19f;

            //update the encoded values
            if (fontSize == "Tiny") { coreGroupHeaderFontSize = 5.25f; coreGroupHeaderHeight = 15f; }
            else if (fontSize == "Smaller") { coreGroupHeaderFontSize = 6.25f; coreGroupHeaderHeight = 17f; }
            else if (fontSize == "Larger") { coreGroupHeaderFontSize = 8.25f; coreGroupHeaderHeight = 21f; }

            // The band height is set before the title font so the header fits its chosen font
            // size.
            band.HeightF = coreGroupHeaderHeight;

            //get data information first we need to find the column header to align it correctly
            XRLabel txtCoreRequirementGroupTitle = band.FindControl("txtCoreRequirementGroupTitle", true) as XRLabel;
            txtCoreRequirementGroupTitle.Font = new Font("Arial", coreGroupHeaderFontSize, FontStyle.Bold);

            //55 - print each core requirement area distinctly, can still be sections, but don't keep them on the same page
            if (Parameters["ForceCoreRequirementsToStartOnNextColumnIfNotEnoughSpace"].Value as Nullable<bool> == false)
            {
                // Only an explicit false lets an area's header separate from its detail reports.
                // Null or true keeps the band's designer setting.
                band.KeepTogetherWithDetailReports = false;
            }
        }

        /// <summary>
        /// Runs before the cumulative footer and formats the overall GPA, credit, community service
        /// and signature controls in the same way as the core requirement footer.
        /// </summary>
        private void GroupFooter1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            //updated 3.01.155.0
            string decimalFormat = "{0:#.";
            //update the GPA decimal places based on settings
            for (int i = 0; i < ClientSettingBase<int, ClientSettings.TranscriptGPADecimalPlaces>.GetValue(); i++)
            {
                decimalFormat += "0";
            }

            //close the format
            decimalFormat += "}";

            //v19 updated to use new section of settings
            this.txtGPA.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", decimalFormat);
            this.txtWeightedGPA.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", decimalFormat);
            this.txtCollegeAdmissionGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", decimalFormat);
            this.txtCollegeAdmissionWeightedGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", decimalFormat);

            //update the credits mnuber of decimals
            string creditDecimalFormat = "{0:#.";
            //update the credit decimal places based on settings
            for (int i = 0; i < ClientSettingBase<int, ClientSettings.TranscriptCreditsEarnedDecimalPlaces>.GetValue(); i++)
            {
                creditDecimalFormat += "0";
            }

            //close the format
            creditDecimalFormat += "}";
            // As in the core requirement footer, the ":#.00" specifier is ignored for a string
            // argument, and the built pattern such as "{0:#.00}" is inserted.
            this.txtCumulativeCredits.TextFormatString = string.Format("Cumulative Earned Credits: {0:#.00}", creditDecimalFormat);


            DevExpress.XtraReports.UI.GroupFooterBand band = sender as DevExpress.XtraReports.UI.GroupFooterBand;
            JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement.TranscriptByCoreRequirement currentRow = GetCurrentRow() as JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByCoreRequirement.TranscriptByCoreRequirement;


            //added v20 so that users can adjust the default font for the transcript
            string fontSize = Parameters["CourseListingFontSize"].Value as string;

            // Default is 10.25 points, larger than the core requirement footer's 8.5. The same
            // float.Parse rule applies to a non-numeric value.
            float userGPAFont = 0;
            if (!string.IsNullOrEmpty(Parameters["GPAFontSize"].Value as string))
                userGPAFont = float.Parse(Parameters["GPAFontSize"].Value as string);
            else
                userGPAFont = 10.25f;


            // Here the GPA labels are always bold and the cumulative credits always regular, with
            // no BoldGPA check.
            Font gpaFont = new Font("Arial", userGPAFont, FontStyle.Bold);

            this.txtCumulativeCredits.Font = new Font("Arial", userGPAFont, FontStyle.Regular);
            this.txtCumulativeCredits.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 2, 100f);

            if (Parameters["ShowGPA"].Value as Nullable<bool> == false)
            {
                this.txtGPA.Visible = false;
                // Hiding the regular GPA moves the college admission GPA up to its slot at y = 15.
                // Hiding the weighted GPA moves the college admission weighted GPA to y = 28.
                this.txtCollegeAdmissionGPA.LocationFloat = new PointFloat(5, 15f);
            }
            else
            {
                this.txtGPA.Font = gpaFont;
                this.txtGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["ShowWeightedGPA"].Value as Nullable<bool> == false)
            {
                this.txtWeightedGPA.Visible = false;
                this.txtCollegeAdmissionWeightedGPA.LocationFloat = new PointFloat(5, 28f);
            }
            else
            {
                this.txtWeightedGPA.Font = gpaFont;
                this.txtWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["ShowCollegeGPA"].Value as Nullable<bool> == false)
            {
                this.txtCollegeAdmissionGPA.Visible = false;
            }
            else
            {
                this.txtCollegeAdmissionGPA.Font = gpaFont;
                this.txtCollegeAdmissionGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["ShowCollegeWeightedGPA"].Value as Nullable<bool> == false)
            {
                this.txtCollegeAdmissionWeightedGPA.Visible = false;
            }
            else
            {
                this.txtCollegeAdmissionWeightedGPA.Font = gpaFont;
                this.txtCollegeAdmissionWeightedGPA.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (Parameters["IncludeCommunityServiceHours"].Value as Nullable<bool> == false)
            {
                this.txtCommunityServiceHours.Visible = false;
            }

            // Without a signature line, the admission notes and transcript message move up to y =
            // 80. Otherwise the signature date gets 40 units of top padding.
            if (Parameters["IncludeSignatureLine"].Value as Nullable<bool> == false)
            {
                this.pnlSignature3.Visible = false;
                this.xrAdmissionNotesAndTranscriptMessage.LocationFloat = new PointFloat(0, 80f);
            }
            else
            {
                this.txtSignatureDate3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 40, 0);
            }
        }

        /// <summary>
        /// Releases the designer's component container before the base report disposes itself. On
        /// the finalizer path (disposing false) only the base runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
