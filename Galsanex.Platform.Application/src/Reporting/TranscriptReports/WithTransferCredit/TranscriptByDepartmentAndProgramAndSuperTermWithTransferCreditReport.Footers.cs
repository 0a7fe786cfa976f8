/*
 * Configures, at print time, the footer bands of a DevExpress transcript report that includes
 * transfer credit, plus the labels it uses for duplex printing. The GroupFooter1 and ReportFooter
 * handlers build numeric format strings from the transcript decimal-place settings. They pick
 * fonts and bold or regular style from report parameters, and show, hide or move the GPA, credit,
 * community service and signature controls. The duplex handlers run only when the DuplexPrint
 * parameter is true, and they hand the work to the DuplexPrintOnPageStep and DuplexAfterPrintStep
 * methods of DevExpressReportWrapper. Each handler reads the report's Parameters collection
 * directly, so a missing or non-boolean parameter reads as null and leaves that control's default
 * in place.
 */
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartmentAndProgramAndSuperTerm;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Drawing;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Runs before each group footer prints and applies the overall (cumulative) GPA, credit,
        /// community service and signature settings to that footer's controls.
        /// </summary>
        private void GroupFooter1_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var groupFooter = sender as GroupFooterBand;

            // Builds a .NET format item with one zero per GPA decimal place: a setting of 2 gives
            // "{0:0.00}", and a setting of 0 gives "{0:0.}", which prints a whole number.
            string decimalPattern = "{0:0.";
            for (int i = 0; i < TranscriptGPADecimalPlaces.GetValue(); i++)
            {
                decimalPattern += "0";
            }
            decimalPattern += "}";

            // The bracketed parameter name is a DevExpress expression placeholder, so with 2
            // places the label renders as, for example, "GPA: 3.57" using the LabelForGPA text.
            txtGPA3.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", decimalPattern);
            txtWeightedGPA3.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", decimalPattern);
            txtCollegeAdmissionGPA3.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", decimalPattern);
            txtCollegeAdmissionWeightedGPA3.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", decimalPattern);

            decimalPattern = "{0:0.";
            for (int i = 0; i < TranscriptCreditsEarnedDecimalPlaces.GetValue(); i++)
            {
                decimalPattern += "0";
            }
            decimalPattern += "}";
            // Because decimalPattern is a string, the ":0.00" specifier here has no effect and the
            // pattern text is inserted unchanged, so the credits-earned decimal setting controls
            // the display.
            txtCumulativeCredits3.TextFormatString = string.Format("Cumulative Earned Credits: {0:0.00}", decimalPattern);

            var row = this.GetCurrentRow() as TranscriptByDepartmentAndProgramAndSuperTermWithTransferCredit;

            string fontPt = this.Parameters["CourseListingFontSize"].Value as string;

            // Values other than the three named sizes, including null, keep this 7.25 pt size.
            float pt = 7.25f; //The current default - to be used if the parameter was not sent through or to handle unanticipated legacy values.
            if (fontPt == "Tiny")
            {
                pt = 5.25f;
            }
            else if (fontPt == "Smaller")
            {
                pt = 6.25f;
            }
            else if (fontPt == "Larger")
            {
                pt = 8.25f;
            }

            Font font = new Font("Arial", pt, FontStyle.Regular);

            this.txtOverallSummaryLabel.Font = font;
            this.txtCommunityServiceHours3.Font = font;

            // The explanation label is only ever switched on here; when the parameter is empty its
            // visibility is left as designed.
            bool hasGPAExplanation = (!string.IsNullOrEmpty(Convert.ToString(this.Parameters["GPAExplanation"].Value)));
            if (hasGPAExplanation)
            {
                this.txtGpaExplanation3.Visible = true;
            }

            pt = 0f;
            // float.Parse uses the current culture and throws if OverallGPAFontSize holds
            // non-numeric text; an empty or missing value falls back to 8.25 pt.
            if (!string.IsNullOrEmpty(this.Parameters["OverallGPAFontSize"].Value as string))
                pt = float.Parse(this.Parameters["OverallGPAFontSize"].Value as string);
            else
                pt = 8.25f;


            FontStyle currentOverAllGPAFontStyle = FontStyle.Bold;
            // Only an explicit false turns off bold; a null or missing parameter keeps the overall
            // GPA bold.
            if ((this.Parameters["BoldOverallGPA"].Value as bool?) == false)
            {
                currentOverAllGPAFontStyle = FontStyle.Regular;
            }
            
            font = new Font("Arial", pt, currentOverAllGPAFontStyle);

            // Cumulative credits use the overall GPA size but always regular weight, so
            // BoldOverallGPA does not affect them.
            txtCumulativeCredits3.Font = new Font("Arial", pt, FontStyle.Regular);
            txtCumulativeCredits3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);

            var currentShowGPA = this.Parameters["ShowGPA"].Value as bool?;
            var currentShowWeightedGPA = this.Parameters["ShowWeightedGPA"].Value as bool?;
            var currentShowCollegeGPA = this.Parameters["ShowCollegeGPA"].Value as bool?;
            var currentShowCollegeWeightedGPA = this.Parameters["ShowCollegeWeightedGPA"].Value as bool?;


            #region GPA SETTINGS

            // The compact layout applies only when plain GPA is explicitly shown and every other
            // GPA flag is false or null: the GPA box moves to (198, 2) and the other three GPA
            // labels are hidden.
            if (currentShowGPA == true && currentShowWeightedGPA != true && currentShowCollegeGPA != true && currentShowCollegeWeightedGPA != true)
            {
                // Cumulative GPA box will be single line

                this.txtGPA3.LocationFloat = new DevExpress.Utils.PointFloat(198.0F, 2F);

                this.txtGPA3.Font = font;
                this.txtGPA3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
                this.txtGPA3.TextAlignment = TextAlignment.MiddleLeft;

                this.txtCumulativeCredits3.TextAlignment = TextAlignment.MiddleLeft;

                this.txtWeightedGPA3.Visible = false;
                this.txtCollegeAdmissionGPA3.Visible = false;
                this.txtCollegeAdmissionWeightedGPA3.Visible = false;
            }
            else
            {
                // In the multi-GPA layout a control is hidden only on an explicit false, so a null
                // flag leaves that GPA visible with its designed font.
                if (currentShowGPA == false)
                {
                    this.txtGPA3.Visible = false;
                    // With plain GPA hidden, the college admission GPA label is moved to (5, 15).
                    this.txtCollegeAdmissionGPA3.LocationFloat = new DevExpress.Utils.PointFloat(5F, 15F);
                }
                else
                {
                    this.txtGPA3.Font = font;
                    this.txtGPA3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
                }

                if (currentShowWeightedGPA == false)
                {
                    this.txtWeightedGPA3.Visible = false;
                    // With weighted GPA hidden, the college admission weighted GPA label is moved
                    // to (198, 15).
                    this.txtCollegeAdmissionWeightedGPA3.LocationFloat = new DevExpress.Utils.PointFloat(198F, 15F);
                }
                else
                {
                    this.txtWeightedGPA3.Font = font;
                    this.txtWeightedGPA3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
                }

                if (currentShowCollegeGPA == false)
                    this.txtCollegeAdmissionGPA3.Visible = false;
                else
                {
                    this.txtCollegeAdmissionGPA3.Font = font;
                    this.txtCollegeAdmissionGPA3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
                }

                if (currentShowCollegeWeightedGPA == false)
                    this.txtCollegeAdmissionWeightedGPA3.Visible = false;
                else
                {
                    this.txtCollegeAdmissionWeightedGPA3.Font = font;
                    this.txtCollegeAdmissionWeightedGPA3.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
                }

            }

            #endregion

            // Community service hours stay visible unless the parameter is explicitly false.
            if ((this.Parameters["IncludeCommunityServiceHours"].Value as bool?) == false)
            {
                this.txtCommunityServiceHours3.Visible = false;
            }

            if ((this.Parameters["IncludeSignatureLine"].Value as bool?) == false)
            {
                this.pnlSignature3.Visible = false;
                // When the signature panel is hidden, the admission notes and transcript message
                // block moves up to y = 80.
                this.xrAdmissionNotesAndTranscriptMessage.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80F);
            }
            else
            {
                // With the signature line shown, the signature date gets a top padding of 40.
                this.txtSignatureDate3.Padding = new PaddingInfo(0, 0, 40, 0);
            }
        }

        /// <summary>
        /// Tags the duplex label with the current row's PersonID so that DuplexPrintOnPageStep can
        /// tie both pages to the same person's transcript.
        /// </summary>
        private void duplexLabel_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                var label = sender as XRLabel;
                var row = label.Report.GetCurrentRow() as TranscriptByDepartmentAndProgramAndSuperTerm;

                label.Tag = row.PersonID; //Set the tag to equal the person. Allows page 1 and page 2 to be scoped to the same transcript.
            }
        }

        /// <summary>
        /// Passes the label and the zero-based index of the page being printed to the shared duplex
        /// step of DevExpressReportWrapper.
        /// </summary>
        private void duplexLabel_PrintOnPage(object sender, PrintOnPageEventArgs e)
        { 
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                DuplexPrintOnPageStep(sender as XRLabel, e.PageIndex);
            }
        }

        /// <summary>
        /// Runs once the whole report has printed and calls the wrapper's duplex after-print step
        /// when duplex printing is on.
        /// </summary>
        private void TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport_AfterPrint(object sender, EventArgs e)
        {
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                (sender as DevExpressReportWrapper).DuplexAfterPrintStep();
            }
        }

        /// <summary>
        /// Applies per-term GPA and earned-credit formatting and visibility to the report footer,
        /// using the same decimal-place settings as the group footer.
        /// </summary>
        private void ReportFooter_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var reportFooter = sender as ReportFooterBand;

            string decimalPattern = "{0:0.";
            for (int i = 0; i < TranscriptGPADecimalPlaces.GetValue(); i++)
            {
                decimalPattern += "0";
            }
            decimalPattern += "}";

            this.stGPA.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", decimalPattern);
            this.stWGPA.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", decimalPattern);
            this.stCGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", decimalPattern);
            this.stCWGPA.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", decimalPattern);

            decimalPattern = "{0:0.";
            for (int i = 0; i < TranscriptCreditsEarnedDecimalPlaces.GetValue(); i++)
            {
                decimalPattern += "0";
            }
            decimalPattern += "}";
            // As in the group footer, the string argument ignores ":0.00", so the label's format
            // is "Earned Credits: " followed by the credits-earned pattern.
            this.stCredits.TextFormatString = string.Format("Earned Credits: {0:0.00}", decimalPattern);

            var row = this.GetCurrentRow() as DepartmentAndProgramAndSuperTermGroup;
            
            // The summary title is turned on only when a term GPA box label is supplied and is
            // never hidden here.
            if (!string.IsNullOrEmpty(this.Parameters["LabelForTermGPABox"].Value as string))
            {
                this.txtAcademicYearSummaryTitle.Visible = true;
            }

            float pt = 0f;
            // Term GPA size defaults to 8.5 pt when TermGPAFontSize is empty; non-numeric text
            // makes float.Parse throw.
            if (!string.IsNullOrEmpty(this.Parameters["TermGPAFontSize"].Value as string))
                pt = float.Parse(this.Parameters["TermGPAFontSize"].Value as string);
            else
                pt = 8.5f;

            FontStyle currentTermGPAFontStyle = FontStyle.Bold;
            if ((this.Parameters["BoldTermGPA"].Value as bool?) == false)
            {
                currentTermGPAFontStyle = FontStyle.Regular;
            }

            Font font = new Font("Arial", pt, currentTermGPAFontStyle);

            // All footer text shares the term size: the title is always regular, credits follow
            // BoldTermGPA, and the enrollment notes are italic.
            this.txtAcademicYearSummaryTitle.Font = new Font("Arial", pt, FontStyle.Regular);
            this.stCredits.Font = new Font("Arial", pt, currentTermGPAFontStyle);
            // Credits get a bottom padding of 2 at 100 dpi, while the GPA labels get none.
            this.stCredits.Padding = new PaddingInfo(0, 0, 0, 2, 100f);
            this.txtEnrollmentTranscriptNotes.Font = new Font("Arial", pt, FontStyle.Italic);

            // Unlike the group footer, this footer has no single-GPA layout, and each label is
            // hidden only on an explicit false.
            if (this.Parameters["ShowGPA"].Value as bool? == false)
            {
                this.stGPA.Visible = false;
                // With GPA hidden, the college GPA label moves to (0, 2).
                this.stCGPA.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2F);
            }
            else
            {
                this.stGPA.Font = font;
                this.stGPA.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (this.Parameters["ShowWeightedGPA"].Value as bool? == false)
            {
                this.stWGPA.Visible = false;
                // With weighted GPA hidden, the college weighted GPA label moves to (130, 2).
                this.stCWGPA.LocationFloat = new DevExpress.Utils.PointFloat(130F, 2F);
            }
            else
            {
                this.stWGPA.Font = font;
                this.stWGPA.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (this.Parameters["ShowCollegeGPA"].Value as bool? == false)
                this.stCGPA.Visible = false;
            else
            {
                this.stCGPA.Font = font;
                this.stCGPA.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            }

            if (this.Parameters["ShowCollegeWeightedGPA"].Value as bool? == false)
                this.stCWGPA.Visible = false;
            else
            {
                this.stCWGPA.Font = font;
                this.stCWGPA.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call and only if it
            // was created, and then the base report releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
