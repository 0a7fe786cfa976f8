/*
 * Event handlers for a transcript report's group footer and duplex printing. When the
 * "DuplexPrint" parameter is true, the duplex label's BeforePrint tags it with the current
 * transcript row's PersonID. Its PrintOnPage passes the page index to DuplexPrintOnPageStep, and
 * the report's AfterPrint calls DuplexAfterPrintStep. GroupFooter2_BeforePrint reads client
 * settings and report parameters to build GPA and credit display formats, font sizes, visibility
 * and positions for the footer's summary labels.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using Galsanex.Platform.Application.ClientSettings;
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm;


namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit {
	public partial class TranscriptByProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper {

		private void duplexLabel_BeforePrint(object sender, PrintEventArgs e) {
			// A missing or non-boolean parameter value becomes null through the cast, and
			// GetValueOrDefault turns that into false, so duplex handling is skipped.
			if ((Parameters["DuplexPrint"].Value as bool?).GetValueOrDefault()) {
				var label = sender as XRLabel;
				var currenttranscript = label.Report.GetCurrentRow() as TranscriptByProgramAndSuperTerm;
				// The row's PersonID is stored on the label so later duplex steps can tell which
				// person's transcript the label belongs to.
				label.Tag = currenttranscript.PersonID;
			}
		}

		private void duplexLabel_PrintOnPage(object sender, PrintOnPageEventArgs e) {
			if ((Parameters["DuplexPrint"].Value as bool?).GetValueOrDefault()) {
				DuplexPrintOnPageStep(sender as XRLabel, e.PageIndex);
			}
		}

		private void TranscriptByProgramAndSuperTermWithTransferCreditReport_AfterPrint(object sender, System.EventArgs e) {
			if ((Parameters["DuplexPrint"].Value as bool?).GetValueOrDefault()) {
				(sender as DevExpressReportWrapper).DuplexAfterPrintStep();
			}
		}

		private void GroupFooter2_BeforePrint(object sender, PrintEventArgs e) {
			var gfb = sender as GroupFooterBand;

			//2019.1.23.22 -- added code to override the GPA label text formatting so that it reflects the specified number of decimal values that should be displayed.
			var gpaNumberFormat = "{0:#.";
			// Adds one "0" per configured decimal place, so a setting of 2 yields "{0:#.00}", and
			// 0 yields "{0:#.}".
			for (int i = 0; i < ClientSettingBase<int, TranscriptGPADecimalPlaces>.GetValue(); i++) {
				gpaNumberFormat += "0";
			}
			gpaNumberFormat += "}";

			// The bracketed parameter reference supplies the label caption, and the built pattern
			// formats the bound value.
			txtGPA3.TextFormatString = string.Format("[Parameters.LabelForGPA]: {0}", gpaNumberFormat);
			txtWeightedGPA3.TextFormatString = string.Format("[Parameters.LabelForWeightedGPA]: {0}", gpaNumberFormat);
			txtCollegeAdmissionGPA3.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionGPA]: {0}", gpaNumberFormat);
			txtCollegeAdmissionWeightedGPA3.TextFormatString = string.Format("[Parameters.LabelForCollegeAdmissionWeightedGPA]: {0}", gpaNumberFormat);

			var cumulativecreditsNumberFormat = "{0:#.";
			for (int i = 0; i < ClientSettingBase<int, TranscriptCreditsEarnedDecimalPlaces>.GetValue(); i++) {
				cumulativecreditsNumberFormat += "0";
			}
			cumulativecreditsNumberFormat += "}";

			// The argument is a string, so the ":#.00" specifier has no effect and the built
			// credits pattern is inserted as is.
			txtCumulativeCredits3.TextFormatString = string.Format("Cumulative Earned Credits: {0:#.00}", cumulativecreditsNumberFormat);


			var currenttranscript = GetCurrentRow() as TranscriptByProgramAndSuperTerm;

			var fontsize = Parameters["CourseListingFontSize"].Value as string;
			// 7.25 points is the default; any parameter value other than the three names below
			// keeps it.
			var courselistingFontSize = (float?)7.25;
			if (fontsize == "Tiny") {
				courselistingFontSize = 5.25f;
			} else if (fontsize == "Smaller") {
				courselistingFontSize = 6.25f;
			} else if (fontsize == "Larger") {
				courselistingFontSize = 8.25f;
			}

			// The same course-listing font is applied to the overall summary label and the
			// community service hours label.
			var littlefont = new Font("Arial", courselistingFontSize.Value, FontStyle.Regular);
			txtOverallSummaryLabel.Font = littlefont;
			txtCommunityServiceHours3.Font = littlefont;

			var hasGPAExplanation = !string.IsNullOrEmpty(Convert.ToString(Parameters["GPAExplanation"].Value));
			// The explanation label is only ever switched on here and is never hidden.
			if (hasGPAExplanation) {
				txtGpaExplanation3.Visible = true;
			}

			//2018.4.22.3 – appears that having a font size of zero point no longer causes issues with IE11, so I will remove the check for that.  
			var gpaFontSize = 0.0f;
			// A non-empty value must parse as a float or float.Parse throws; an empty or
			// non-string value falls back to 8.25.
			if (!String.IsNullOrEmpty(Parameters["OverallGPAFontSize"].Value as string))
				gpaFontSize = float.Parse(Parameters["OverallGPAFontSize"].Value as string);
			else
				gpaFontSize = 8.25f;

			var fontsStyle2 = FontStyle.Bold;
			var boldgpa = Parameters["BoldOverallGPA"].Value as bool?;
			// Only an explicit false gives regular weight; null leaves the GPA text bold.
			if (boldgpa == false) {
				fontsStyle2 = FontStyle.Regular;
			}

			// The variable is reused to hold the GPA font, which the GPA labels below receive.
			littlefont = new Font("Arial", gpaFontSize, fontsStyle2);

			//2019.1.24.18 – had to replace other Font assignement to not be as bold…so that it looks as a proper label
			txtCumulativeCredits3.Font = new Font("Arial", gpaFontSize, FontStyle.Regular);
			//2019.1.24.19 – do not apply bold to Cumulative Credits.
			txtCumulativeCredits3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);

			var showgpa = Parameters["ShowGPA"].Value as bool?;
			var showWGPA = Parameters["ShowWeightedGPA"].Value as bool?;
			var showCGPA = Parameters["ShowCollegeGPA"].Value as bool?;
			var showCWGPA = Parameters["ShowCollegeWeightedGPA"].Value as bool?;
			// Taken only when plain GPA is explicitly shown and each other GPA flag is false or
			// null. Plain GPA then moves to x=198 beside the credits and the other three are
			// hidden.
			if (showgpa == true && showWGPA != true && showCGPA != true && showCWGPA != true) {
				txtGPA3.LocationF = new PointF(198.0f, 2.0f);
				txtGPA3.Font = littlefont;
				txtGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
				txtGPA3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
				txtCumulativeCredits3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
				txtWeightedGPA3.Visible = false;
				txtCollegeAdmissionGPA3.Visible = false;
				txtCollegeAdmissionWeightedGPA3.Visible = false;
			} else {
				// Each label is hidden only on an explicit false, and null is styled like true. A
				// hidden GPA or weighted GPA has its college-admission counterpart moved into its
				// place.
				if (showgpa == false) {
					txtGPA3.Visible = false;
					txtCollegeAdmissionGPA3.LocationF = new PointF(5f, 15f);
				} else {
					txtGPA3.Font = littlefont;
					txtGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
				}

				if (showWGPA == false) {
					txtWeightedGPA3.Visible = false;
					txtCollegeAdmissionWeightedGPA3.LocationF = new PointF(198.0f, 15.0f);
				} else {
					txtWeightedGPA3.Font = littlefont;
					txtWeightedGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
				}

				if (showCGPA == false) {
					txtCollegeAdmissionGPA3.Visible = false;
				} else {
					txtCollegeAdmissionGPA3.Font = littlefont;
					txtCollegeAdmissionGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
				}

				if (showCWGPA == false) {
					txtCollegeAdmissionWeightedGPA3.Visible = false;
				} else {
					txtCollegeAdmissionWeightedGPA3.Font = littlefont;
					txtCollegeAdmissionWeightedGPA3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
				}

			}

			var showCommunityServiceHours = Parameters["IncludeCommunityServiceHours"].Value as bool?;
			// Only an explicit false hides the hours label, so null keeps it visible.
			if (showCommunityServiceHours == false) {
				txtCommunityServiceHours3.Visible = false;
			}

			var showSignature = Parameters["IncludeSignatureLine"].Value as bool?;
			// Without the signature panel, the notes and transcript message block is moved up to
			// y=80.
			if (showSignature == false) {
				pnlSignature3.Visible = false;
				xrAdmissionNotesAndTranscriptMessage.LocationF = new PointF(0.0f, 80.0f);
			} else {
				// A top padding of 40 is set on the signature date when the signature line is
				// shown.
				txtSignatureDate3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 40, 0);
			}
		}
	}
}
