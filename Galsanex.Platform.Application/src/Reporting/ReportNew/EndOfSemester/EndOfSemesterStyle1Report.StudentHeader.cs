using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : Galsanex.Platform.Application.Reporting.DevExpressReportWrapper
    {
        /// <summary>
        /// Runs before the signature page prints. When PrintSignaturePage is false, null or not a
        /// bool, nothing here changes, so every control keeps the visibility set in the designer.
        /// This method only ever turns the signature lines on, never off.
        /// </summary>
        private void SignaturePage_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            //was signature page main logo given the go ahead?
            if ((this.Parameters["PrintSignaturePage"].Value as bool?).GetValueOrDefault())
            {
                //make the main logo signature section visible
                this.SignaturePage.Visible = true;

                //which location should we print the date
                string where = this.Parameters["SignatureDateLocation"].Value as string;

                //dont print it
                if (where == "None")
                {
                    // Any SignatureDateLocation other than None, Left or Right (including null)
                    // leaves the date line and date text where the designer put them.
                    this.xrLine6.Visible = false;
                    this.txtSignatureDate.Visible = false;
                }
                //put it on the left
                else if (where == "Left")
                {
                    // The date text sits 14 units below its line (775 + 14 = 789). Keep the two Y
                    // values together if either one moves.
                    this.xrLine6.LocationFloat = new DevExpress.Utils.PointFloat(50, 775);
                    this.txtSignatureDate.LocationFloat = new DevExpress.Utils.PointFloat(50, 789);

                }
                //put it on the right
                else if (where == "Right")
                {
                    this.xrLine6.LocationFloat = new DevExpress.Utils.PointFloat(450, 775);
                    this.txtSignatureDate.LocationFloat = new DevExpress.Utils.PointFloat(450, 789);
                }
                //should i print the left line
                if ((this.Parameters["ShowLeftSignatureLine"].Value as bool?).GetValueOrDefault())
                {
                    // A line and its label are shown as a pair. If the parameter is off, the
                    // designer's visibility decides whether they appear.
                    this.xrLine5.Visible = true;
                    this.txtLeftSignatureLabel.Visible = true;

                }
                //should i print the right line
                if ((this.Parameters["ShowRightSignatureLine"].Value as bool?).GetValueOrDefault())
                {
                    this.xrLine4.Visible = true;
                    this.txtRightSignatureLabel.Visible = true;

                }
            }
        }

        /// <summary>
        /// Runs for each student group header. It records watermark pages, shows debug borders,
        /// moves cover sheet controls to the vertical offsets set by staff, and fills the address
        /// in the chosen style.
        /// </summary>
        private void headerStudent_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            //did the user select to print watermarks on the front page
            bool printWatermark = (this.Parameters["ShowFirstPageWatermark"].Value as bool?).GetValueOrDefault();
            //if so...
            if (printWatermark)
            {
                //to find out what page to put watermark on... preview where we are starting from
                Galsanex.Platform.Application.Reporting.DevExpressReportWrapper previewDoc = (sender as DevExpress.XtraReports.UI.GroupHeaderBand).Report as Galsanex.Platform.Application.Reporting.DevExpressReportWrapper;
                //how many pages are in the preview now
                int pagesThatWillBeCreated = previewDoc.PrintingSystem.Document.PageCount + 2;
                //first time creating the page watermark range, because the first time thru here there are no preview pages
                if (this.WatermarkPageRange == null)
                {
                    // The list is created on the first header, when the preview has no pages yet,
                    // and always starts with page 1. Later headers only append to it. For example,
                    // with 4 preview pages built so far, the next entry is 6.
                    this.WatermarkPageRange = new List<int>();
                    this.WatermarkPageRange.Add(1);
                }
                //add the page range to be shown
                else
                    this.WatermarkPageRange.Add(pagesThatWillBeCreated);
            }
            //this is for debugging... the user can select to show bounding boxes so we can tell where in the report the layout is off
            bool layoutTesting = (this.Parameters["EnableBordersForLayoutTesting"].Value as bool?).GetValueOrDefault();

            //if layout testing print the controls borders
            if (layoutTesting)
            {
                //main logo
                picMainLogo.Borders = BorderSide.All;
                //student title
                txtCoverStudentTitle.Borders = BorderSide.All;
                //program
                txtCoverTermProgramDisplay.Borders = BorderSide.All;
                //term title
                xrLabel22.Borders = BorderSide.All;
                //school name
                txtCoverSchoolName.Borders = BorderSide.All;
                //school address
                txtCoverSchoolAddress.Borders = BorderSide.All;
                //report title
                xrLabel23.Borders = BorderSide.All;
            }

            // An empty or missing setting keeps the designer position. Non-numeric text makes
            // float.Parse throw FormatException. The parse uses the current culture's decimal
            // separator.
            if (!String.IsNullOrEmpty(this.Parameters["LogoOnCoverSheetVerticalLocation"].Value as string))
            {
                //main logo location
                float mainLogoVerticalLocation = float.Parse(this.Parameters["LogoOnCoverSheetVerticalLocation"].Value as string);
                // The text "NaN" parses to NaN. It is skipped here and would also fail the range
                // test below.
                if (!float.IsNaN(mainLogoVerticalLocation))
                {
                    // The logo is limited to 0 to 700. The text fields below allow up to 950. A
                    // value outside the range is ignored, not clamped.
                    if (mainLogoVerticalLocation >= 0 && mainLogoVerticalLocation <= 700)
                    {
                        // X is always reset to 0, so only the vertical position is configurable.
                        picMainLogo.LocationFloat = new DevExpress.Utils.PointFloat(0, mainLogoVerticalLocation);
                    }
                }

            }

            // Same rules as the logo, with an upper limit of 950.
            if (!String.IsNullOrEmpty(this.Parameters["CoverSheetStudentNameVerticalLocation"].Value as string))
            {
                //students name location
                float stundetNameLogoLocation = float.Parse(this.Parameters["CoverSheetStudentNameVerticalLocation"].Value as string);
                if (!float.IsNaN(stundetNameLogoLocation))
                {
                    if (stundetNameLogoLocation >= 0 && stundetNameLogoLocation <= 950)
                    {
                        txtCoverStudentTitle.LocationFloat = new DevExpress.Utils.PointFloat(0, stundetNameLogoLocation);
                    }
                }

            }

            if (!String.IsNullOrEmpty(this.Parameters["CoverSheetStudentProgramVerticalLocation"].Value as string))
            {
                //program title location
                float programLocation = float.Parse(this.Parameters["CoverSheetStudentProgramVerticalLocation"].Value as string);
                if (!float.IsNaN(programLocation))
                {
                    if (programLocation >= 0 && programLocation <= 950)
                    {
                        txtCoverTermProgramDisplay.LocationFloat = new DevExpress.Utils.PointFloat(0, programLocation);
                    }
                }
            }

            if (!String.IsNullOrEmpty(this.Parameters["CoverSheetTermVerticalLocation"].Value as string))
            {
                //term title location
                float termTitleLocation = float.Parse(this.Parameters["CoverSheetTermVerticalLocation"].Value as string);
                if (!float.IsNaN(termTitleLocation))
                {
                    if (termTitleLocation >= 0 && termTitleLocation <= 950)
                    {
                        xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0, termTitleLocation);
                    }
                }

            }

            if (!String.IsNullOrEmpty(this.Parameters["CoverSheetSchoolNameVerticalLocation"].Value as string))
            {
                //school name
                float schoolNameLocation = float.Parse(this.Parameters["CoverSheetSchoolNameVerticalLocation"].Value as string);
                if (!float.IsNaN(schoolNameLocation))
                {
                    if (schoolNameLocation >= 0 && schoolNameLocation <= 950)
                    {
                        txtCoverSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0, schoolNameLocation);
                    }
                }
            }

            if (!String.IsNullOrEmpty(this.Parameters["CoverSheetSchoolAddressVerticalLocation"].Value as string))
            {
                //school address
                float schoolAddressLocation = float.Parse(this.Parameters["CoverSheetSchoolAddressVerticalLocation"].Value as string);
                if (!float.IsNaN(schoolAddressLocation))
                {
                    if (schoolAddressLocation >= 0 && schoolAddressLocation <= 950)
                    {
                        txtCoverSchoolAddress.LocationFloat = new DevExpress.Utils.PointFloat(0, schoolAddressLocation);
                    }
                }

            }


            if (!String.IsNullOrEmpty(this.Parameters["CoverSheetReportTitleVerticalLocation"].Value as string))
            {
                //report title
                float reportTitleLocation = float.Parse(this.Parameters["CoverSheetReportTitleVerticalLocation"].Value as string);
                if (!float.IsNaN(reportTitleLocation))
                {
                    if (reportTitleLocation >= 0 && reportTitleLocation <= 950)
                    {
                        xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0, reportTitleLocation);
                    }
                }
            }

            // A missing or empty style leaves the address text as bound in the designer.
            if (!String.IsNullOrEmpty(this.Parameters["SchoolAddressStyle"].Value as string))
            {
                //get the current group header to access the current row... this will allow us to get the value of the group's related master row
                DevExpress.XtraReports.UI.GroupHeaderBand groupHeader = (sender as DevExpress.XtraReports.UI.GroupHeaderBand);
                //get the current row so that we can access the school address concatenated columns
                Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery currentRow = groupHeader.Report.GetCurrentRow() as Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.ByTermAndProgramQuery;
                //is there a value for the text returned
                if (currentRow != null)
                {
                    //how should the school address be formatted
                    string addressStyle = this.Parameters["SchoolAddressStyle"].Value as string;
                    //show the address as City State
                    if (addressStyle == "City State")
                    {
                        //assign the report text value
                        this.txtCoverSchoolAddress.Text = currentRow.SchoolAddressCityState;
                        //make sure no other text formatting is applied
                        this.txtCoverSchoolAddress.TextFormatString = String.Format("{0}", currentRow.SchoolAddressCityState);
                    }
                    //show the addresss as Full
                    else if (addressStyle == "Full")
                    {
                        //assign the report text value
                        this.txtCoverSchoolAddress.Text = currentRow.SchoolAddressFull;
                        //make sure no other text formatting is applied
                        this.txtCoverSchoolAddress.TextFormatString = String.Format("{0}", currentRow.SchoolAddressFull);
                        // Only the Full style turns on Multiline, and nothing here turns it off.
                        // Once a Full address has printed, later groups keep multiline wrapping.
                        txtCoverSchoolAddress.Multiline = true;
                    }
                    //show just the street address
                    else if (addressStyle == "Only Street Address")
                    {
                        //assign the report text value
                        this.txtCoverSchoolAddress.Text = currentRow.SchoolAddressOnlyStreet;
                        //make sure no other text formatting is applied
                        this.txtCoverSchoolAddress.TextFormatString = String.Format("{0}", currentRow.SchoolAddressOnlyStreet);
                    }
                    //show just the city
                    else if (addressStyle == "Only City")
                    {
                        //assign the report text value
                        this.txtCoverSchoolAddress.Text = currentRow.SchoolAddressOnlyCity;
                        //make sure no other text formatting is applied
                        this.txtCoverSchoolAddress.TextFormatString = String.Format("{0}", currentRow.SchoolAddressOnlyCity);
                    }
                    //show the address with Zip
                    else if (addressStyle == "City, State, and Zip")
                    {
                        // Unlike the other branches, this one has no comment of its own but
                        // follows the same pattern. The text and the format string are both set to
                        // the same column value.
                        this.txtCoverSchoolAddress.Text = currentRow.SchoolAddressCityStateZip;
                        this.txtCoverSchoolAddress.TextFormatString = String.Format("{0}", currentRow.SchoolAddressCityStateZip);
                    }
                    //as a fail safe, just make the address the default text
                    else
                        this.txtCoverSchoolAddress.Text = currentRow.SchoolAddress;
                }
            }
        }

        /// <summary>
        /// Standard designer dispose. Components are released only on an explicit dispose, and the
        /// base report is always disposed as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
