/*
 * Sets up a department transcript report's page footer with transfer credit at print time and runs
 * its duplex-printing hooks. Before the footer prints, it builds numeric format masks from client
 * decimal-place settings, then either hides the footer for two alternate footer styles or sets up
 * the transfer, GPA, service-hours and signature elements from report parameters and the current
 * row. The duplex handlers act only when the DuplexPrint parameter is true: a duplex label's
 * BeforePrint stores the row's PersonID in its Tag, its PrintOnPage passes that label and the page
 * index to the wrapper, and the report's AfterPrint runs the wrapper's after-print step.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByDepartment;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentWithTransferCreditReport : DevExpressReportWrapper
    {
        #region PageFooter_BeforePrint
        /// <summary>
        /// This handler is used whenever the footer is required to be changed at runtime
        /// </summary>
        private void PageFooter_BeforePrint(object sender, PrintEventArgs e)
        {
            var footerStyle = this.Parameters["FooterStyle"].Value as string;

            // Builds one "0" per configured decimal place, so a setting of 2 gives "{0:#.00}" and
            // a setting of 0 gives "{0:#.}".
            var GPADecimalPlaceMask = "{0:#.";
            for (int i = 0; i < ClientSettingBase<int, TranscriptGPADecimalPlaces>.GetValue(); i++)
            {
                GPADecimalPlaceMask += "0";
            }
            GPADecimalPlaceMask += "}";

            // The mask is inserted after the label text, so with two places the GPA format ends in
            // ": {0:#.00}".
            this.txtGPA2.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", GPADecimalPlaceMask);
            this.txtWeightedGPA2.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", GPADecimalPlaceMask);
            this.txtCollegeAdmissionGPA2.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", GPADecimalPlaceMask);
            this.txtCollegeAdmissionWeightedGPA2.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", GPADecimalPlaceMask);

            // Same mask building as the GPA mask, but driven by the credits-earned decimal-place
            // setting.
            var CreditsEarnedDecimalPlaceMask = "{0:#.";
            for (int i = 0; i < ClientSettingBase<int, TranscriptCreditsEarnedDecimalPlaces>.GetValue(); i++)
            {
                CreditsEarnedDecimalPlaceMask += "0";
            }
            CreditsEarnedDecimalPlaceMask += "}";

            this.txtCumulativeCredits2.TextFormatString = string.Format("Cumulative Earned Credits: {0:#.00}", CreditsEarnedDecimalPlaceMask);

            // The format strings are assigned before this check, so they are in place even when
            // the footer itself is hidden.
            if (footerStyle == "AtTheEndOfColumns" || footerStyle == "InsideFinalColumn")
            {
                this.PageFooter.Visible = false;
                return;
            }


            var pageFooterBand = (sender as PageFooterBand);
            var currentRecord = this.GetCurrentRow() as TranscriptByDepartment;
            // The true argument makes the search include nested controls, so the transfer panel is
            // found even inside a container.
            var transferExpPanel = pageFooterBand.FindControl("TransferExpPanel2", true);

            // The transfer panel is shown or hidden per current row, so a page shows it only if
            // that row has transfer courses.
            if (currentRecord.HasTransferCourses)
                transferExpPanel.Visible = true;
            else
                transferExpPanel.Visible = false;

            var fontSize = this.Parameters["CourseListingFontSize"].Value as string;
            float GPAFontSize = 0;
            // An empty or missing GPAFontSize falls back to 10.25; a non-numeric value makes
            // float.Parse throw under the current culture.
            if(!string.IsNullOrEmpty(this.Parameters["GPAFontSize"].Value as string))
                GPAFontSize = float.Parse(this.Parameters["GPAFontSize"].Value as string);
            else
                GPAFontSize = 10.25F;
            // One bold font object is shared by all GPA labels that stay visible.
            Font gpaFont = new Font("Arial", GPAFontSize, FontStyle.Bold);

            this.txtCumulativeCredits2.Font = new Font("Arial", GPAFontSize, FontStyle.Regular);
            this.txtCumulativeCredits2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 2, 100);

            // The "as bool? == false" test hides a label only when the parameter is a bool set to
            // false; null or non-bool values take the else branch and keep it shown.
            if (this.Parameters["ShowGPA"].Value as bool? == false)
            {
                this.txtGPA2.Visible = false;
                // When the GPA label is hidden, the college admission GPA label moves to (5, 15)
                // to take its place; the later ShowCollegeGPA check can still hide it.
                this.txtCollegeAdmissionGPA2.LocationFloat = new DevExpress.Utils.PointFloat(5F, 15F);
            }
            else
            {
                this.txtGPA2.Font = gpaFont;
                this.txtGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            if (this.Parameters["ShowWeightedGPA"].Value as bool? == false)
            {
                this.txtWeightedGPA2.Visible = false;
                // Likewise, the college admission weighted GPA label moves to (5, 28) when the
                // weighted GPA label is hidden.
                this.txtCollegeAdmissionWeightedGPA2.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
            }
            else
            {
                this.txtWeightedGPA2.Font = gpaFont;
                this.txtWeightedGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            if (this.Parameters["ShowCollegeGPA"].Value as bool? == false)
            {
                this.txtCollegeAdmissionGPA2.Visible = false;
            }
            else
            {
                this.txtCollegeAdmissionGPA2.Font = gpaFont;
                this.txtCollegeAdmissionGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            if (this.Parameters["ShowCollegeWeightedGPA"].Value as bool? == false)
            {
                this.txtCollegeAdmissionWeightedGPA2.Visible = false;
            }
            else
            {
                this.txtCollegeAdmissionWeightedGPA2.Font = gpaFont;
                this.txtCollegeAdmissionWeightedGPA2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            }

            // This only hides the hours label; nothing here sets it visible again.
            if (this.Parameters["IncludeCommunityServiceHours"].Value as bool? == false)
            {
                this.txtCommunityServiceHours2.Visible = false;
            }

            if (this.Parameters["IncludeSignatureLine"].Value as bool? == false)
            {

                this.pnlSignature2.Visible = false;
            }
        }
        #endregion

        private void xrLabel35_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
        }

        private void TranscriptByDepartmentWithTransferCreditReport_AfterPrint(object sender, System.EventArgs e)
        {
            // Runs the wrapper's after-print duplex step on the report that raised the event, only
            // when duplex printing is on.
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                (sender as DevExpressReportWrapper).DuplexAfterPrintStep();
            }
        }

        private void xrLabel35_BeforePrint(object sender, PrintEventArgs e)
        {
            
        }

        private void duplexLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                var xrLabel = (sender as DevExpress.XtraReports.UI.XRLabel);
                var currentRecord = (xrLabel.Report.GetCurrentRow() as TranscriptByDepartment);

                // The PersonID is stored in the label's Tag during BeforePrint, which runs before
                // PrintOnPage, so it is set by the time the page step below reads the label.
                xrLabel.Tag = currentRecord.PersonID;
            }
        }

        private void duplexLabel_PrintOnPage(object sender, PrintOnPageEventArgs e)
        {
            if ((this.Parameters["DuplexPrint"].Value as bool?) == true)
            {
                // Passes the label, which carries the PersonID in its Tag, together with the page
                // index it prints on to the wrapper's duplex logic.
                this.DuplexPrintOnPageStep(sender as XRLabel, e.PageIndex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components container only on explicit disposal, then
            // lets the base report release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
