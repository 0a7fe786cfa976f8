/*
 * Builds one tax receipt letter for each DonationTaxReceiptByDonorProfile row. The output is a
 * letter page followed by payments, "Value Received" and in-kind lists, and the three lists are
 * nested detail reports bound to a single object data source. The constructor lays out the
 * controls, declares the parameters through Init, and fills in the sender address, today's date
 * and the logo. Before printing, the report-level BeforePrint handler turns parameter values into
 * fonts, padding, visibility and page breaks. Each detail band's own BeforePrint then sets
 * visibility and breaks again for every donor row, from that row's lists. Other members supply
 * labels, help text, defaults and pick lists, and DoWriteFor saves one donor's receipt as a stored
 * document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.IO;
using JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile;
using DevExpress.XtraReports.UI;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application.ClientSettings;
using System.Web.UI;

namespace Galsanex.Platform.Application.Reporting.DonationReports.DonationPayment
{
    /// <summary>
    /// Report that builds one tax receipt letter per donor row: a letter page, then payments,
    /// "Value Received" and optional in-kind sections, all driven by the parameters declared in
    /// Init.
    /// </summary>
    public class DonationTaxReceiptByDonorProfileReport : DevExpressReportWrapper
    {

        /// <summary>
        /// A new datasource instance is returned on every read, so callers do not share query
        /// state.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new DonationTaxReceiptByDonorProfileQueryVersion2();   } }
        /// <summary>
        /// This title is shown for the report as a whole. DoWriteFor builds its own document titles
        /// and does not read this value.
        /// </summary>
        public override string NiceReportTitle { get { return "Tax Receipt Letter By Donor Profile"; } }

        /// <summary>
        /// Always returns true, so every instance of this report reports that it can be published.
        /// </summary>
        public override bool CanPublish { get { return true; } }
        public override string DocumentMetaDataReportType
        {
            // A fixed metadata key for this report type. DoWriteFor passes a different category,
            // "DONORREPORT", to WriteReportToDocuments.
            get { return "TAXRECEIPTREPORT"; }
        }


        #region SHARED: DoWriteFor(object DataObject, ParameterDictionary Parameters)
        /// <summary>
        /// Saves one donor's receipt as a stored document. The written parameters record the donor,
        /// the date range and the campaign, with Guid.Empty standing for "no campaign".
        /// </summary>
        public static ValidationResultCollection DoWriteFor(object DataObject, ParameterDictionary Parameters, DevExpressReportWrapper THIS, string TitleWord)
        {
            // DataObject must be a DonationTaxReceiptByDonorProfile. Any other object leaves
            // donorRecord null, and the next line throws.
            DonationTaxReceiptByDonorProfile donorRecord = DataObject as DonationTaxReceiptByDonorProfile;

            var gatherTermID = Parameters.GetValueOr<Guid?>("GatherTermID", null);
            // The donor id comes from the data object, not from the DonorProfileID parameter that
            // CalculateFileName reads. The stored document is therefore keyed to the row actually
            // printed.
            var donorProfileId = donorRecord.DonorProfileID;

            //Write Parameters into Dictionary to pass into "WriteReportToDocuments"
            Dictionary<string, string> writtenParameters = new Dictionary<string, string>();

            // Guid.ToString gives the hyphenated 36-character form, the same form
            // CalculateFileName puts into its name.
            writtenParameters["DonorProfileID"] = donorProfileId.ToString();


            DateTime startDate;
            // TryParse always assigns its out argument, so this DateTime.Now value is replaced on
            // the next line whether the parse succeeds or not.
            startDate = DateTime.Now;
            // On a missing or unparseable value, TryParse sets startDate to DateTime.MinValue.
            // That value then reaches both the written parameters and the file name.
            DateTime.TryParse((Parameters["DonatedOnBeginDate"] as string), out startDate);
            // The begin value is read with an as-string cast, so it must be stored as text; a
            // non-string value casts to null and arrives here as DateTime.MinValue.
            // ToShortDateString follows the server's current culture, so the written text can
            // differ between servers for the same date.
            writtenParameters["BeginDate"] = startDate.ToShortDateString();

            DateTime endDate;
            // Replaced by TryParse below in every case, exactly as with startDate.
            endDate = DateTime.Now;
            // Same rule as the begin date: a failed parse leaves endDate at DateTime.MinValue.
            DateTime.TryParse((Parameters["DonatedOnEndDate"] as string), out endDate);
            // The end date uses the same culture-dependent format. No check compares it with the
            // begin date, so a reversed range is written exactly as given.
            writtenParameters["EndDate"] = endDate.ToShortDateString();

            //Get Campaign
            var campaignIdString = Parameters["CampaignID"] as string;
            // Written first as the "no campaign" value and replaced below only when a campaign id
            // was passed.
            writtenParameters["CampaignID"] = Guid.Empty.ToString();


            //File naming defaults
            string reportName = String.Format("Tax Receipt {0} - {1} for {2} on {4} {3}", startDate.ToShortDateString(), endDate.ToShortDateString(), donorRecord.DonorProfileGivingName, DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortDateString());
            // Argument {4} is the date and {3} the time, so the name reads "...on {date} {time}".
            // Short date and time strings can contain separators such as '/' and ':', which is why
            // the name is cleaned below.
            string fileName = String.Format("TaxReceipt{0}-{1}for{2}on{4}{3}", startDate.ToShortDateString(), endDate.ToShortDateString(), donorRecord.DonorProfileGivingName, DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortDateString());


            //If there a Campaign, add it to the written parameters
            if (!String.IsNullOrEmpty(campaignIdString))
            {

                //File naming overrides -  If Campaign, change title to the Campaign
                writtenParameters["CampaignID"] = campaignIdString;
                // campaignIdString must be a valid Guid string. new Guid throws FormatException
                // otherwise, and no document is written.
                var campaign = GalsanexCrudApplicationLogic<DonationCampaign, Galsanex.Platform.Application.Data.tw_DonationCampaign, DonationCampaign.Full, Guid, DonationCampaign.App>.Get(new Guid(campaignIdString));
                // With a campaign, the title gains the campaign's Title as argument {5}, placed
                // before the date range. Arguments {3} and {4} keep the same date-then-time order
                // as the default title.
                reportName = String.Format("Tax Receipt for {5}, {0} - {1} for {2} on {4} {3}", startDate.ToShortDateString(), endDate.ToShortDateString(), donorRecord.DonorProfileGivingName, DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortDateString(), campaign.Title);
                // The file name keeps the default pattern and carries no campaign part. Only
                // reportName shows which campaign the receipt is for.
                fileName = String.Format("TaxReceipt{0}-{1}for{2}on{4}{3}", startDate.ToShortDateString(), endDate.ToShortDateString(), donorRecord.DonorProfileGivingName, DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortDateString());
            }

            // Must run after every override of fileName so the culture-dependent date and time
            // separators and the donor name are reduced to a valid file name.
            fileName = Common.Lib.Helpers.FileHelper.MakeValidFileName(fileName);



            //Write the finalized File
            var v = DevExpressReportHelper.WriteReportToDocuments(THIS, "DONORREPORT", reportName, fileName, writtenParameters);
            // The collection from WriteReportToDocuments is passed back unchanged, so callers see
            // its validation results directly.
            return v;
        }

        /// <summary>
        /// Writing for one donor always goes through the shared DoWriteFor.
        /// </summary>
        public override ValidationResultCollection WriteToDisk(object DataObject, ParameterDictionary Parameters)
        {
            // Passes this instance as THIS, so the shared helper writes this report object, along
            // with "TaxReceipt" as TitleWord.
            return DoWriteFor(DataObject, Parameters, this, "TaxReceipt");
        }

        /// <summary>
        /// Builds the name from the raw begin and end parameter values and the donor id. A missing
        /// DonorProfileID yields Guid.Empty, giving
        /// "TaxReceipt-{begin}-{end}-00000000-0000-0000-0000-000000000000".
        /// </summary>
        public override string CalculateFileName(ParameterDictionary Parameters)
        {
            // GetValueOr returns the given default, Guid.Empty, when DonorProfileID is missing.
            var donorProfileId = Parameters.GetValueOr<Guid>("DonorProfileID", Guid.Empty);

            //File naming defaults
            string fileName = String.Format("TaxReceipt-{0}-{1}-{2}", Parameters["DonatedOnBeginDate"], Parameters["DonatedOnEndDate"], donorProfileId.ToString());


            // The raw begin and end values go in through their own string form. Unlike DoWriteFor,
            // this method has no MakeValidFileName step, so any separators in those values stay in
            // the returned name.
            return fileName;


        }

        #endregion


        #region BEFORE PRINT
        /// <summary>
        /// Applies the letter options to the designer defaults before printing starts. Each step
        /// below only changes what its parameter asks for, so later steps can override earlier
        /// ones.
        /// </summary>
        private void DonationTaxReceiptByDonorProfileReport_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // An empty or missing font keeps the designer font (Arial). Only the controls listed
            // here change font; any control not in this list keeps its designer font.
            string titleFont = Parameters["TitleFont"].Value as string;
            if (!String.IsNullOrEmpty(titleFont))
            {
                // The Value Received rows, their headers and totals, the in-kind section labels
                // and txtTaxIDNumber are not in this list. For example, the in-kind labels stay
                // Arial 10 and the Value Received column stays Arial 11.25 whatever font is
                // chosen.
                SetFont(txtSchoolMailingAddress, titleFont);
                SetFont(txtMailingAddressSchoolName, titleFont);
                SetFont(txtDonorProfileGivingName, titleFont);
                SetFont(txtDonorProfileFullAddress, titleFont);
                SetFont(txtCurrentDate, titleFont);
                SetFont(txtGreeting, titleFont);
                SetFont(txtTextForBodyOfTheLetter, titleFont);
                SetFont(txtPreferredClosing, titleFont);
                SetFont(txtPrintedNameAndTitleForSignature, titleFont);
                SetFont(txtEnclosureLineText, titleFont);
                SetFont(txtAdditionalTextBeneathEnclosureLine, titleFont);
                SetFont(txtAdditionalTextAboveListOfDonations, titleFont);
                SetFont(txtDonationListHeaderAndTotal, titleFont);
                SetFont(txtPaymentDateColumnHeader, titleFont);
                SetFont(txtDonationTypeColumnHeader, titleFont);
                SetFont(txtPaymentTypeColumnHeader, titleFont);
                SetFont(txtCampaignColumnHeader, titleFont);
                SetFont(txtAmountColumnHeader, titleFont);
                SetFont(txtPaymentDateColumnData, titleFont);
                SetFont(txtDonationTypeColumnData, titleFont);
                SetFont(txtPaymentTypeColumnData, titleFont);
                SetFont(txtCampaignColumnData, titleFont);
                SetFont(txtAmountColumnData, titleFont);
                SetFont(txtTotalLabel, titleFont);
                SetFont(txtAmountColumnTotal, titleFont);
                SetFont(txtDonorProfileGivingNameForPaymentPageOnly, titleFont);
                SetFont(txtDonorProfileAddressForPaymentPageOnly, titleFont);
                // Only this one of the three letter-page totals gets the chosen font. When
                // PrintPaymentsPage is false, the value received and tax-deductible totals print
                // beside it in their designer font.
                SetFont(txtDonationPaymentTotalForLetterPageOnly, titleFont);
            }

            // A null or unset value counts as false, so the school name stays hidden as in the
            // designer.
            if ((Parameters["IncludeSchoolNameInSenderAddress"].Value as bool?).GetValueOrDefault())
            {
                // CompanyName is read here, at print time. When the flag is off, the label keeps
                // its designer placeholder text and stays hidden.
                this.txtMailingAddressSchoolName.Text = ClientSettingBase<string, ClientSettings.CompanyName>.GetValue();
                this.txtMailingAddressSchoolName.Visible = true;
            }

            // Clears the designer's BeforeBandExceptFirstEntry break on letterBodyDetail. The
            // payments-page logo is hidden in the same step.
            if ((Parameters["RemovePageBreakBetweenTheBodyOfTheLetterAndTheListOfDonations"].Value as bool?).GetValueOrDefault())
            {
                // Once hidden here, the payments-page logo stays hidden: the later ShowLogo step
                // can only hide logos and never makes them visible again.
                this.picLogoOnPaymentsPage.Visible = false;
                // Only the letter band's break changes here. The break settings of the three
                // detail reports are set per donor row by their own handlers.
                this.letterBodyDetail.PageBreak = PageBreak.None;
            }

            // Unlike the other flags, an unset value here counts as true, so the handwriting space
            // is added by default. The 50 top padding reserves room above the printed name.
            if ((Parameters["IncludeAdditionalSpaceToHandWriteASignature"].Value as bool?) ?? true)
            {
                // PaddingInfo takes left, right, top, bottom and dpi, so this gives 50 top and 10
                // bottom at 100 dpi. The designer value is 0 top and 10 bottom, so with the box
                // unchecked the printed name sits directly under the closing.
                this.txtPrintedNameAndTitleForSignature.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 50, 10, 100F);
            }

            // Must stay after the handwriting step: when an image URL is given, the top padding is
            // set back to 10, because the image takes the signature space.
            string signatureUrl = Parameters["URLForImageOfSignature"].Value as string;
            if (!String.IsNullOrEmpty(signatureUrl))
            {
                this.picSignature.ImageUrl = signatureUrl;
                this.picSignature.Visible = true;
                // The signature box is sized by GetPictureSize with bounds of 300 by 80. The logos
                // use the same helper with 298 by 110, and all three boxes are only 2 high in the
                // designer.
                this.picSignature.SizeF = GetPictureSize(picSignature, 300, 80);
                this.txtPrintedNameAndTitleForSignature.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            }

            // The four text checks below only ever switch labels on. Their hidden state comes from
            // the designer, so a blank parameter leaves them hidden.
            if (!String.IsNullOrEmpty(Parameters["EnclosureLineText"].Value as string))
                this.txtEnclosureLineText.Visible = true;

            // Like the enclosure line, this label shows its parameter through a [Parameters.X]
            // designer text, so the check and the printed text read the same parameter.
            if (!String.IsNullOrEmpty(Parameters["AdditionalTextBeneathEnclosureLine"].Value as string))
                this.txtAdditionalTextBeneathEnclosureLine.Visible = true;

            // This label lives in the payments header, so it prints only when that band prints.
            // PrintPaymentsPage false hides it together with the band.
            if (!String.IsNullOrEmpty(Parameters["AdditionalTextAboveListOfDonations"].Value as string))
                this.txtAdditionalTextAboveListOfDonations.Visible = true;

            // Only the number is checked. The label part comes from TaxIDNumberLabel through the
            // designer format "[label]: [number]", so a blank label still prints the number after
            // a colon.
            if (!String.IsNullOrEmpty(Parameters["TaxIDNumber"].Value as string))
                this.txtTaxIDNumber.Visible = true;

            // Only an explicit false hides the letter; null keeps it. Without the letter, the
            // payments page shows the donor name and address itself.
            if ((Parameters["PrintLetterPage"].Value as bool?) == false)
            {
                // Example: PrintLetterPage false with PrintPaymentsPage true prints, per donor,
                // the payments header with the donor's name and address and then the lists. If
                // PrintPaymentsPage is also false, the step below hides the band that holds these
                // two labels.
                this.letterBodyDetail.Visible = false;
                this.txtDonorProfileGivingNameForPaymentPageOnly.Visible = true;
                this.txtDonorProfileAddressForPaymentPageOnly.Visible = true;
            }

            // Only an explicit false hides the logos. The constructor shows them only when the
            // logo file was found.
            if ((Parameters["ShowLogo"].Value as bool?) == false)
            {
                // Hides both boxes even when the constructor loaded the logo. With ShowLogo true
                // nothing changes here, so the logos show only if the file was found and no
                // earlier step hid the payments-page box.
                this.picLogoOnLetterBody.Visible = false;
                this.picLogoOnPaymentsPage.Visible = false;
            }

            // The in-kind band is hidden in the designer and needs an explicit true. The
            // PrintPaymentsPage step below runs later and can hide it again.
            if ((Parameters["IncludeInKindGifts"].Value as bool?) == true)
            {
                // Making the band visible here only allows it to print.
                // DetailReportInKindDonations_BeforePrint still hides it for a donor who has no
                // in-kind rows.
                this.DetailReportInKindDonations.Visible = true;
            }

            // Hides every list section and moves the three totals onto the letter page instead.
            // This must run after the in-kind step so it wins over IncludeInKindGifts.
            if ((Parameters["PrintPaymentsPage"].Value as bool?) == false)
            {
                // Example: with PrintPaymentsPage false and IncludeInKindGifts true, the in-kind
                // step above shows the band and this step hides it again. The per-row handlers all
                // require PrintPaymentsPage to be true, so they leave all three bands as set here.
                this.DetailReportDonationsWithPayments.Visible = false;
                this.DetailReportDonationsWithValueReceived.Visible = false;
                this.DetailReportInKindDonations.Visible = false;
                // These letter-page totals bind to the donor row's DonationTotal,
                // ValueReceivedTotal and TaxDeductibleAmountTotal, and each is formatted as
                // two-decimal currency.
                this.txtDonationPaymentTotalForLetterPageOnly.Visible = true;
                this.txtValueReceivedTotalForLetterPageOnly.Visible = true;
                this.txtTaxDeductibleTotalForLetterPageOnly.Visible = true;
            }
        }
        #endregion


        #region BODY
        /// <summary>
        /// InitializeComponent must run first: Init adds the parameters that the designer's
        /// [Parameters.X] texts refer to, and the steps below use controls created by
        /// InitializeComponent.
        /// </summary>
        public DonationTaxReceiptByDonorProfileReport()
        {
            // InitializeComponent also attaches all four BeforePrint handlers and binds the report
            // and its three detail reports to objectDataSource1.
            this.InitializeComponent();
            Init();


            // Any failure while loading the logo is swallowed, which leaves both logo boxes hidden
            // as in the designer.
            try
            {
                //Logo for logo page section
                Bitmap imageBitmap = null;

                // HttpContext.Current is null outside a web request, for example when the report
                // is built in a background job. In that case no logo is loaded.
                System.Web.HttpContext ctx = System.Web.HttpContext.Current;


                // Without a request context, the try block ends here. Both logo boxes keep their
                // designer state, hidden, and the rest of the constructor still runs.
                if (ctx != null)
                {
                    // MapPath resolves the "~/" path against the web application's root folder on
                    // disk.
                    string fpath2 = ctx.Server.MapPath("~/client-assets/images/logos/logo-admin-wide-sm.png");

                    // A missing file is not treated as an error; the logo boxes simply stay
                    // hidden.
                    if (File.Exists(fpath2))
                    {
                        // One Bitmap is shared by the letter and payments-page logo boxes.
                        imageBitmap = new Bitmap(fpath2);
                        // The letter logo box is already 298 by 110 in the designer. It is sized
                        // again with the same bounds through GetPictureSize.
                        picLogoOnLetterBody.Image = imageBitmap;
                        picLogoOnLetterBody.SizeF = GetPictureSize(picLogoOnLetterBody, 298, 110);
                        picLogoOnLetterBody.Visible = true;

                        // The payments-page box is 298 by 2 in the designer, inside a panel 2
                        // high, so the size set next is what gives the logo room there.
                        picLogoOnPaymentsPage.Image = imageBitmap;
                        picLogoOnPaymentsPage.SizeF = GetPictureSize(picLogoOnPaymentsPage, 298, 110);
                        picLogoOnPaymentsPage.Visible = true;
                    }
                }
            }
            catch { }




            //  UI PULLS INFORMATION FROM ClientSettings INTO THE SENDER ADDRESS
            var companyAddressLineTwo = !String.IsNullOrEmpty(ClientSettingBase<string, ClientSettings.CompanyAddressLine2>.GetValue()) ? "\r\n" + ClientSettingBase<string, ClientSettings.CompanyAddressLine2>.GetValue() : "";
            // companyAddressLineTwo already carries its own line break, so a blank second line
            // adds no empty row. Example: "{Line1}\r\n{City}, {State} {Zip}", or
            // "{Line1}\r\n{Line2}\r\n{City}, {State} {Zip}".
            this.txtSchoolMailingAddress.Text = String.Format("{0}{1}\r\n{2}, {3} {4}",
                ClientSettingBase<string, ClientSettings.CompanyAddressLine1>.GetValue(),
                companyAddressLineTwo,
                ClientSettingBase<string, ClientSettings.CompanyCity>.GetValue(),
                ClientSettingBase<string, ClientSettings.CompanyState>.GetValue(),
                ClientSettingBase<string, ClientSettings.CompanyZipCode>.GetValue());



            //  UI PULLS INFORMATION FROM SYSTEM ON RUN - TODAY'S DATE AND PLACES INTO txtCurrentDate
            DateTime TodaysDate;
            // Set once at construction from the server clock, not per donor row.
            TodaysDate = DateTime.Today;
            // Month name follows the current culture, and the day is padded to two digits. The
            // totals labels use "MMMM d, yyyy" without padding.
            this.txtCurrentDate.Text = TodaysDate.ToString("MMMM dd, yyyy");

        }


        /// <summary>
        /// Declares every report parameter. Names here must match the keys in the maps below and
        /// the [Parameters.X] references in the designer texts. Parameters with Visible = false are
        /// kept out of the DevExpress parameter panel.
        /// </summary>
        public void Init()
        {

            // Parameters are added in the order of this array. The "__SEPARATOR:" entries and
            // begin_horizontal1 and end_horizontal1 are declared as plain string parameters,
            // exactly like the rest.
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[]
            {

                new DevExpress.XtraReports.Parameters.Parameter() { Name = "CampaignID", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "AppealID", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "FundID", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "DonationType", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "AnonymousDonationChoice", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "begin_horizontal1", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "DonatedOnBeginDate", Type = typeof(System.DateTime) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "DonatedOnEndDate", Type = typeof(System.DateTime) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "end_horizontal1", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "DonorProfileID", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "__SEPARATOR:Letter Page Options", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "ShowLogo", Type = typeof(bool), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "IncludeSchoolNameInSenderAddress", Type = typeof(bool), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "TaxIDNumberLabel", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "TaxIDNumber", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "PreferredGreeting", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "TextForBodyOfTheLetter", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "PreferredClosing", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "PrintedNameAndTitleForSignature", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "IncludeAdditionalSpaceToHandWriteASignature", Type = typeof(bool), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "URLForImageOfSignature", Type = typeof(string), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "EnclosureLineText", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "AdditionalTextBeneathEnclosureLine", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "__SEPARATOR:Payments Page Options", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "AdditionalTextAboveListOfDonations", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "__SEPARATOR:In-Kind Gift Options", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "IncludeInKindGifts", Type = typeof(bool) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "TextForInKindGiftsSection", Type = typeof(string) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "DisplayInKindFairMarketValue", Type = typeof(bool) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "DisplayInKindPerceivedValue", Type = typeof(bool) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "__SEPARATOR:Output Options", Type = typeof(System.String) },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "TitleFont", Type = typeof(string), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "PrintLetterPage", Type = typeof(bool),Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "PrintPaymentsPage", Type = typeof(bool), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "RemovePageBreakBetweenTheBodyOfTheLetterAndTheListOfDonations", Type = typeof(bool), Visible = false },
                new DevExpress.XtraReports.Parameters.Parameter() { Name = "ZipPDFs", Type = typeof(bool), Visible = false },




            }
           );

        }


        /// <summary>
        /// Each name must match a parameter declared in Init.
        /// </summary>
        public override List<string> TextAreas
        {
            get
            {
                // A new list is built on every read. Each of the five parameters is shown by a
                // Multiline label, so line breaks typed into them print as separate lines, as in
                // the default body text.
                return new List<string> { "TextForBodyOfTheLetter", "PrintedNameAndTitleForSignature", "AdditionalTextBeneathEnclosureLine", "AdditionalTextAboveListOfDonations", "TextForInKindGiftsSection" };
            }
        }

        /// <summary>
        /// Display labels keyed by parameter name. A key with no matching parameter in Init has no
        /// parameter to label.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Built fresh on every read, so changes a caller makes to the returned dictionary
                // are not kept.
                return new Dictionary<string, string>
                {
                    { "DonationType", "Type of Donations" },
                    { "IncludeInKindGifts", "Include In-Kind Gifts List" },
                    { "TextForInKindGiftsSection", "(Optional) Text to display in In-Kind Gifts section (requires 'Include In-Kind Gifts List' option)" },
                    { "DisplayInKindDonatedAmountValue", "Display In-Kind Donated Amount Value (requires 'Include In-Kind Gifts List' option)" },
                    { "DisplayInKindFairMarketValue", "Display In-Kind Fair Market Value (requires 'Include In-Kind Gifts List' option)" },
                    { "DisplayInKindPerceivedValue", "Display In-Kind Perceived Value (requires 'Include In-Kind Gifts List' option)" },
                    { "AnonymousDonationChoice", "Anonymous Donations" },
                    { "DonatedOnBeginDate", "Payments Begin Date" },
                    { "DonatedOnEndDate", "Payments End Date" },
                    { "DonorProfileID", "Restrict to Selected Donor Profile" },
                    { "IncludeAdditionalSpaceToHandWriteASignature", "Include additional space to hand write a signature (Recommended)" },
                    { "URLForImageOfSignature", "(Optional) URL For Image of Signature" },
                    { "EnclosureLineText", "Enclosure Line Text (Leave Blank if you Prefer not to Display an Enclosure Line)"},
                    { "AdditionalTextBeneathEnclosureLine", "(Optional) Additional Text Beneath Enclosure Line (Letter Page)" },
                    { "AdditionalTextAboveListOfDonations", "(Optional) Additional Text Above List of Donation Payments (Payment Page) TIP: This is a good place to add EIN number and any government-mandated statements (e.g., about goods & services) if you like" },
                    { "TitleFont", "Font Selection" },
                    { "RemovePageBreakBetweenTheBodyOfTheLetterAndTheListOfDonations", "Remove page break between the letter page and the payments page (Not Recommended)" },
                    { "PrintMailingLabels", "Print Mailing Labels (Prints labels instead of letters, overrides other print options)" },
                    { "ZipPDFs", "Create individual files for each letter and save them to a ZIP file (Must use 'Download as Pdf' button)" },
                    { "PrintPaymentsPage", "Print Payments Page (Can include In-Kind Gifts if selected above)" },
                    { "TaxIDNumberLabel", "Label for Tax ID Number"},
                    { "TaxIDNumber", "Tax ID Number (Leave blank if you would like to provide this on your own in the body of the letter)"},
                };
            }
        }


        /// <summary>
        /// Help text keyed by parameter name. Like the other maps, it is rebuilt on every read, and
        /// a parameter with no key here gets no help text from this map.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "IncludeSchoolNameInSenderAddress", "Checking this box will display the school name above the school mailing address listed at the top of the letter." },
                    { "TextForBodyOfTheLetter", "Enter the full body of the letter here including all paragraphs. The body must be in plain text." },
                    { "PrintedNameAndTitleForSignature", "Enter the printed name and titled of the person sending the letter here." },
                    { "IncludeAdditionalSpaceToHandWriteASignature", "This is optional but recommended. Check this box if you wish to leave some space above the printed name so that you can add a handwritten signature." },
                    { "URLForImageOfSignature", "If you want to use an image of your signature to display above the printed name, then add the URL for the image here. This will be used in place of a handwritten signature. If you prefer to hand write the signature, then leave this field blank." },
                    { "AdditionalTextBeneathEnclosureLine", "If you need to add additional text below the signature line (and optional enclosure line) of the letter then add that text here, otherwise leave this blank." },
                    { "AdditionalTextAboveListOfDonations", "If you need to add additional text above the table that lists all of the donation payments made by the donor then add that text here, otherwise leave this blank.\r\nThis is an ideal location to place any government-mandated statesments for goods and services either received or not received in exchange for the contributions.\r\nTIP: Did you know that JalmeVo has a way to store goods and services received in exchange for contributions? Just open up any donation and look for the 'Value Received' section and fill it out. Any 'Value Received' in exchange for a donation will be displayed in its own section in this Tax Receipt letter along with a calculated tax-deductible amount for the donation to aid the donor in their tax preparation. Remember to adjust the message in this box accordingly if your organization has any donations with 'Value Received' amounts." },
                    { "TitleFont", "This will change the font for the entire report."},
                    { "RemovePageBreakBetweenTheBodyOfTheLetterAndTheListOfDonations", "By default, the tax receipt letter is separated into two sections, each on its own page. The first section (and therefore page) is the formal tax letter itself. The second section (and therefore the second page) is reserved for the detailed list of donation payments made by the donor along with the total amount paid. The two sections are separated by a page break. You can remove this page break if you wish. Note, this does not guarantee you'll be able to fit everything on a single page. That is unlikely to happen for the tax letter printed for a large portion of donors who submitted multiple payments during the year. Additionally, if the list of donation payments is quite long, then it is possible that any required page break will not be clean and may occur in a non-ideal place (for example, it may split the list and leave an orphan or widow on one of the pages)."},
                    { "PrintLetterPage", "When this option is checked, the report will include letter page. If this is unchecked, then the letter page will be removed from the report."},
                    { "PrintPaymentsPage", "When this option is checked, the report will include the payments page. If this is unchecked, then the payments page will be removed from the report."},
                    { "PrintMailingLabels", "Use this option to print the mailing labels to go with the letters. When this option is checked, the report will print mailing labels instead of letters. A good technique is to first set all the parameters for the letters, print the letters with this option unchecked. Then, after the letters have been printed, return to this page and run the report again with this option checked to generate the mailing labels that correspond to the letters you printed."},
                    { "ZipPDFs", "When this option is checked, each letter generated by this report will be saved as its own file and placed into a downloadable zip file with all other letters. This option is ideal if you need individual files for each letter such as when you intend to email these letters to donors. If, instead, you wish to print these letters then leave this option unchecked so that all the letters are placed in one file for easy printing."},
                    { "DonatedOnBeginDate", "This report uses the actual payment dates when gathering the contributions listed on the report. This report does NOT used the Donated On date of the donation, which can be different from the payment date especially for pledges (i.e., pledges may be made on one date but paid on a later date). In short, this report only care about actual payment dates, not donation date."},
                    { "DonatedOnEndDate", "This report uses the actual payment dates when gathering the contributions listed on the report. This report does NOT used the Donated On date of the donation, which can be different from the payment date especially for pledges (i.e., pledges may be made on one date but paid on a later date). In short, this report only care about actual payment dates, not donation date."},
                    };
            }
        }

        /// <summary>
        /// Defaults shown before the user runs the report. The date range covers a full calendar
        /// year, picked relative to today.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {

                var currentSuperTermId = ClientSettingBase<Guid?, ClientSettings.CurrentSuperTerm>.GetValue();
                var currentSuperTerm = currentSuperTermId != null ? GalsanexCrudApplicationLogic<SuperTerm, Galsanex.Platform.Application.Data.tw_SuperTerm, SuperTerm.Full, Guid, SuperTerm.App>.Get(currentSuperTermId.Value) : null;

                // DateTime.Now includes the time of day, so the cut-off below is compared to the
                // exact moment. A run in the last minute of January still picks the previous year.
                var today = DateTime.Now;

                //set the defaults for this year
                var year = today.Year;
                // Cut-off for switching to the previous year. Runs before February 1 default to
                // last year's range.
                var newYearsEve = new DateTime(year, 2, 1);
                // The range starts at midnight at the start of January 1 of the chosen year.
                var oneMinuteToNoon = new DateTime(year, 1, 1, 0, 0, 0);
                // The range ends one second before the next year begins. Any time later within
                // that last second compares as after this value.
                var allDayDec31st = new DateTime(year, 12, 31, 23, 59, 59);

                // Example: run in January of year Y, the range becomes January 1 at 00:00:00 to
                // December 31 at 23:59:59 of Y-1. Run from February onward, it covers year Y.
                if (today < newYearsEve)
                {
                    // AddYears on January 1 and December 31 always lands on the same day and
                    // month, so the shifted range is a whole calendar year.
                    oneMinuteToNoon = oneMinuteToNoon.AddYears(-1);
                    allDayDec31st = allDayDec31st.AddYears(-1);
                }


                // Falls back to "the organization" when the CompanyName setting is empty, so the
                // default statement still reads as a sentence.
                var organizationName = !String.IsNullOrEmpty(ClientSettingBase<String, ClientSettings.CompanyName>.GetValue()) ? ClientSettingBase<String, ClientSettings.CompanyName>.GetValue() : "the organization";



                // ShowLogo, IncludeAdditionalSpaceToHandWriteASignature, PrintLetterPage and
                // PrintPaymentsPage start as true, which matches the BeforePrint rules that treat
                // unset values as showing. IncludeInKindGifts starts false, so the in-kind band
                // stays hidden until the user chooses it.
                return new Dictionary<string, object>
                {
                    { "DonationType", "AmountDonated" },
                    { "AnonymousDonationChoice", "Include" },
                    { "DonatedOnBeginDate", oneMinuteToNoon },
                    { "DonatedOnEndDate", allDayDec31st },
                    { "ShowLogo", true },
                    { "IncludeSchoolNameInSenderAddress", false },
                    { "PreferredGreeting", "Dear" },
                    { "TextForBodyOfTheLetter",
                        "We are so grateful for your support throughout the year. Here's to continuing to make great things happen together in the coming year!\r\n\r\nOn the following page you will find a summary of your contributions. Please keep this acknowledgement of your tax credit contribution(s) for your personal records. Again, we thank you very much for your support. You have made a big difference!" },
                    { "PreferredClosing", "Sincerely and with gratitude" },
                    { "PrintedNameAndTitleForSignature", "John Smith\r\nDevelopment Director" },
                    { "EnclosureLineText", "List of Donation Payment(s)" },
                    { "IncludeAdditionalSpaceToHandWriteASignature", true },
                    { "AdditionalTextAboveListOfDonations", string.Format("Thanks so much for your generosity. Please keep this document for tax purposes, it contains the list of all your contributions for calendar year {0}. No goods or services were provided by {1} in exchange for these contribution(s) unless otherwise noted as 'Value Received' below.", year, organizationName) },
                    { "TitleFont", "Arial" },
                    { "PrintLetterPage", true },
                    { "PrintPaymentsPage", true },
                    { "PrintMailingLabels", false },
                    { "IncludeInKindGifts", false },
                    { "TextForInKindGiftsSection",
                        "Thank you for you in-kind contribution. Were it not for your generous contribution, we would have had to expend the amount(s)* listed below to procure such items or services. These are dollars saved which we are able to apply directly to support the programs and services we provide for the well-being of those whom we serve in our community." +
                        "\r\n\r\n*Please note that according to IRS regulations, unlike cash contributions to our organization (for which, if there are any, it is our responsibility to provide a record of their valuation on this document), for in-kind contributions it is your income tax responsibility to determine deductibility and/or obtain valuation, and that the good faith estimate of their value provided below, if any, are for donor recognition purposes only." },
                    { "DisplayInKindDonatedAmountValue", false },
                    { "DisplayInKindFairMarketValue", false },
                    { "DisplayInKindPerceivedValue", false },
                    { "TaxIDNumberLabel", "EIN"},
                };
            }
        }

        /// <summary>
        /// Keys must match parameter names from Init so the pick lists attach to the right inputs.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap
		{
			get
			{
				// Dictionary.Add throws on a duplicate key, so each parameter can be given at most
				// one pick list.
				var dict = new Dictionary<string, Type>();

                dict.Add("CampaignID", typeof(DonationCampaign.DonationCampaignPickList));
				dict.Add("AppealID", typeof(DonationAppeal.DonationAppealPickList));
				dict.Add("FundID", typeof(Fund.FundPickList));
				dict.Add("DonorProfileID", typeof(DonorProfile.DonorProfilePickList));
                // The font pick list supplies the TitleFont value that BeforePrint passes to
                // SetFont for its listed controls.
                dict.Add("TitleFont", typeof(FontPickList));

                return dict;
			}
		}

        /// <summary>
        /// Keys must match parameter names from Init.
        /// </summary>
        public override Dictionary<string, List<global::Galsanex.Common.Admin.Views.PickListItem>> RadioGroups
        {
            get
            {
                var dicts = new Dictionary<string, List<global::Galsanex.Common.Admin.Views.PickListItem>>();
                // GetItems(null) is called on each read, so the radio choices are rebuilt every
                // time the map is requested.
                dicts.Add("AnonymousDonationChoice", new IncludeExcludeOnlyChoicePickList().GetItems(null));
                dicts.Add("DonationType", new TopDonorDonationTypesPickList().GetItems(null));

                return dicts;
            }
        }


		/// <summary>
		/// ObjectData must be a List&lt;DonationsByDonorProfileQueryVersion2&gt;. Any other type
		/// passes null data to CompleteBuilder.
		/// </summary>
		public override LantaDexBuilder GetExportBuilder(object ObjectData)
		{
			var data = ObjectData as List<DonationsByDonorProfileQueryVersion2>;

			// The export is named "DonationsByDonorProfileExport" and built from the cast list,
			// with null passed as the third argument.
			return CompleteBuilder(
				"DonationsByDonorProfileExport",
				data,
				null
				);
		}

        #endregion


        #region DetailReportDonationsWithPayments: Page break must be at the end.
        /// <summary>
        /// Runs once per donor row. It decides whether the payments list ends with a page break or
        /// lets a following section continue on the same page.
        /// </summary>
        private void DetailReportDonationsWithPayments_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // sender is cast with as and used without a null check. The handler relies on being
            // attached only to a DetailReportBand, which is how InitializeComponent attaches it.
            var detailReportDonations = sender as DetailReportBand;
            // Example with PrintPaymentsPage true: a donor with 4 payments, no Value Received rows
            // and 2 in-kind rows gets no break when IncludeInKindGifts is true, so the in-kind
            // list follows on the same page. With IncludeInKindGifts false, the band breaks after
            // each donor except the last.
            var row = detailReportDonations.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile.DonationTaxReceiptByDonorProfile;

            // Does nothing unless PrintPaymentsPage is explicitly true, so the designer's page
            // break stays as it is otherwise.
            if (row != null && (Parameters["PrintPaymentsPage"].Value as bool?) == true)
            {
                // && binds tighter than ||, so IncludeInKindGifts gates only the in-kind check.
                // Any "Value Received" rows alone are enough to suppress the break.
                if (row.DonationsWithValueReceived != null && row.DonationsWithValueReceived.Count > 0 || row.InKindDonations != null && row.InKindDonations.Count > 0 && (Parameters["IncludeInKindGifts"].Value as bool?) == true)
                    detailReportDonations.PageBreak = PageBreak.None;
                else
                    detailReportDonations.PageBreak = PageBreak.AfterBandExceptLastEntry;
            }
        }
        #endregion


        #region DetailReportDonationsWithValueReceived: This is the primary logic used to hide or unhide this section, evaluating whether or not there are any “Value Received” data to display.
        /// <summary>
        /// Runs once per donor row, so visibility and the page break are recalculated for each
        /// donor from that donor's own lists.
        /// </summary>
        private void DetailReportDonationsWithValueReceived_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {

            var detailReportValueReceived = sender as DetailReportBand;
                // GetCurrentRow on the band's report returns the master donor row. Any other row
                // type gives null, and the band is left as it was set for the previous donor.
                var row = detailReportValueReceived.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile.DonationTaxReceiptByDonorProfile;

            // Example: a donor with one value-received row and no in-kind rows gets the band shown
            // and ending with a break. The next donor, with none, has it hidden again, because
            // both branches set Visible.
            if (row != null && (Parameters["PrintPaymentsPage"].Value as bool?) == true)
            {
                // Visibility is set through the field rather than through sender. Both refer to
                // the same band, since this handler is attached only to it.
                if (row.DonationsWithValueReceived != null && row.DonationsWithValueReceived.Count > 0)
                    this.DetailReportDonationsWithValueReceived.Visible = true;
                else
                    this.DetailReportDonationsWithValueReceived.Visible = false;


                // Goes without a break when an included in-kind list follows, so that list
                // continues directly. Otherwise the section ends the donor's page.
                if (row.InKindDonations != null && row.InKindDonations.Count > 0 && (Parameters["IncludeInKindGifts"].Value as bool?) == true)
                    detailReportValueReceived.PageBreak = PageBreak.None;
                else
                    detailReportValueReceived.PageBreak = PageBreak.AfterBandExceptLastEntry;
            }

        }
        #endregion


        #region DetailReportInKindDonations
        /// <summary>
        /// The in-kind section is shown only when payments are printed, in-kind gifts are included,
        /// and this donor has at least one in-kind row.
        /// </summary>
        private void DetailReportInKindDonations_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            var detailReportInKind = sender as DetailReportBand;
            // The same row lookup as in the other two handlers. A null row or any unchecked flag
            // skips everything below, leaving the band's visibility and break as they were.
            var row = detailReportInKind.Report.GetCurrentRow() as JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile.DonationTaxReceiptByDonorProfile;

            //If include in kind true and there are kind gift, then show gifts section
            if (row != null && (Parameters["PrintPaymentsPage"].Value as bool?) == true && (Parameters["IncludeInKindGifts"].Value as bool?) == true)
            {
                // Example: with both flags true, a donor with 3 in-kind rows shows the band, and
                // the next donor with none hides it. Each donor's section therefore depends only
                // on that donor's own list.
                if (row.InKindDonations != null && row.InKindDonations.Count > 0)
                {
                    // Re-shown on every qualifying row, because an earlier donor without gifts may
                    // have hidden the shared band.
                    this.DetailReportInKindDonations.Visible = true;

                    // The fair-market and perceived values are toggled independently, and both are
                    // reset for every donor row, so one donor's setting does not carry over.
                    if (row != null && (Parameters["DisplayInKindFairMarketValue"].Value as bool?) == true)
                    {
                        // Label and value are switched as a pair, so a value never prints without
                        // its "Fair Market Value:" caption.
                        this.txtFairMarketValueLabel.Visible = true;
                        this.txtFairMarketValue.Visible = true;
                    }
                    else
                    {
                        this.txtFairMarketValueLabel.Visible = false;
                        this.txtFairMarketValue.Visible = false;
                    }


                    // The perceived value pair follows the same pairing, with its own parameter;
                    // either pair can show without the other.
                    if (row != null && (Parameters["DisplayInKindPerceivedValue"].Value as bool?) == true)
                    {
                        this.txtPerceivedValueLabel.Visible = true;
                        this.txtPerceivedValue.Visible = true;
                    }
                    else
                    {
                        this.txtPerceivedValueLabel.Visible = false;
                        this.txtPerceivedValue.Visible = false;
                    }
                }
                else
                {
                    //hides if there are no gifts
                    this.DetailReportInKindDonations.Visible = false;
                }

                    // The in-kind band is the last section, so it always ends the donor's pages
                    // with a break, except after the last entry.
                    detailReportInKind.PageBreak = PageBreak.AfterBandExceptLastEntry;
            }
        }
        #endregion


        #region DESIGNER
        /// <summary>
        /// Holds the whole letter page. Its designer break, BeforeBandExceptFirstEntry, starts
        /// every donor after the first on a new page.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand letterBodyDetail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed to DonationTaxReceiptByDonorProfile. The report and all three detail reports use
        /// it, through the DonationWithPayment, DonationsWithValueReceived and InKindDonations
        /// members.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Level 0, bound to DonationWithPayment. Its header carries the logo panel, the donor name
        /// and address labels used when the letter is off, and the column headers.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportDonationsWithPayments;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel txtDonationTypeColumnData;
        private DevExpress.XtraReports.UI.XRLabel txtPaymentDateColumnData;
        private DevExpress.XtraReports.UI.XRLabel txtAmountColumnData;
        private DevExpress.XtraReports.UI.XRLabel txtDonorProfileGivingName;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.XRLabel txtAmountColumnHeader;
        private DevExpress.XtraReports.UI.XRLabel txtPaymentDateColumnHeader;
        private DevExpress.XtraReports.UI.XRLabel txtDonationTypeColumnHeader;
        private DevExpress.XtraReports.UI.XRLabel txtPaymentTypeColumnData;
        private DevExpress.XtraReports.UI.XRLabel txtPaymentTypeColumnHeader;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRLabel txtAmountColumnTotal;
        private DevExpress.XtraReports.UI.XRLabel txtTotalLabel;
        private DevExpress.XtraReports.UI.XRPictureBox picLogoOnLetterBody;
        private DevExpress.XtraReports.UI.XRLabel txtSchoolMailingAddress;
        private DevExpress.XtraReports.UI.XRLabel txtMailingAddressSchoolName;
        private DevExpress.XtraReports.UI.XRLabel txtGreeting;
        private DevExpress.XtraReports.UI.XRPanel xrPanel4;
        private DevExpress.XtraReports.UI.XRLabel txtTextForBodyOfTheLetter;
        private DevExpress.XtraReports.UI.XRLabel txtPreferredClosing;
        private DevExpress.XtraReports.UI.XRLabel txtAdditionalTextBeneathEnclosureLine;
        private DevExpress.XtraReports.UI.XRLabel txtEnclosureLineText;
        private DevExpress.XtraReports.UI.XRLabel txtPrintedNameAndTitleForSignature;
        private DevExpress.XtraReports.UI.XRLabel txtAdditionalTextAboveListOfDonations;
        private DevExpress.XtraReports.UI.XRLabel txtCurrentDate;
        private DevExpress.XtraReports.UI.XRLabel txtDonationListHeaderAndTotal;
        private DevExpress.XtraReports.UI.XRPictureBox picSignature;
        private DevExpress.XtraReports.UI.XRLabel txtCampaignColumnHeader;
        /// <summary>
        /// Both calculated fields are added to the report's CalculatedFields with only a Name set
        /// in the designer.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField calculatedField1;
        private DevExpress.XtraReports.UI.XRPictureBox picLogoOnPaymentsPage;
        private DevExpress.XtraReports.UI.XRLabel txtCampaignColumnData;
        private DevExpress.XtraReports.UI.CalculatedField calculatedField2;
        private DevExpress.XtraReports.UI.XRLabel txtDonorProfileFullAddress;
        private DevExpress.XtraReports.UI.XRLabel txtDonorProfileGivingNameForPaymentPageOnly;
        private DevExpress.XtraReports.UI.XRLabel txtDonorProfileAddressForPaymentPageOnly;
        private DevExpress.XtraReports.UI.XRLabel txtDonationPaymentTotalForLetterPageOnly;
        private DevExpress.XtraReports.UI.XRPanel pnlPicSignature;
        /// <summary>
        /// Level 1, bound to DonationsWithValueReceived. Its footer shows ValueReceivedTotal and,
        /// below it, TaxDeductibleAmountTotal.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportDonationsWithValueReceived;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader1;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        /// <summary>
        /// Level 2. It is the only detail report that is hidden and set to AfterBandExceptLastEntry
        /// in the designer itself.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReportInKindDonations;
        /// <summary>
        /// KeepTogether with a two-column AcrossThenDown layout keeps each entry whole and fills
        /// rows left to right. Entries 1 and 2 share a row, and entry 3 starts the next one.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand InKindDonationsList;
        private DevExpress.XtraReports.UI.XRLabel txtTextForInKindGiftsSection;
        private DevExpress.XtraReports.UI.XRLabel txtPerceivedValueLabel;
        private DevExpress.XtraReports.UI.XRLabel txtPerceivedValue;
        private DevExpress.XtraReports.UI.XRLabel txtFairMarketValue;
        private DevExpress.XtraReports.UI.XRLabel txtFairMarketValueLabel;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeaderForInKindDonations;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        /// <summary>
        /// Numbers the in-kind entries with a running sumRecordNumber over DonationID, scoped to
        /// the report, and prints each number followed by a period, such as "3.".
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel txtTaxDeductibleTotalForLetterPageOnly;
        private DevExpress.XtraReports.UI.XRLabel txtValueReceivedTotalForLetterPageOnly;
        /// <summary>
        /// Hidden in the designer and shown by BeforePrint only when TaxIDNumber is non-empty. Its
        /// printed text comes from the two tax id parameters through its format string.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel txtTaxIDNumber;

        /// <summary>
        /// Created in InitializeComponent. objectDataSource1 is constructed with this container, so
        /// disposing the container also disposes the data source.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components stays null until InitializeComponent assigns it, so this check guards
            // disposal of a partly built instance.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Dispose runs in every case, whether disposing is true or false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The detail report Levels 0, 1 and 2 fix the print order: payments, then
        /// "Value Received", then in-kind. All three bind to members of the same objectDataSource1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            this.letterBodyDetail = new DevExpress.XtraReports.UI.DetailBand();
            this.txtTaxIDNumber = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTaxDeductibleTotalForLetterPageOnly = new DevExpress.XtraReports.UI.XRLabel();
            this.txtValueReceivedTotalForLetterPageOnly = new DevExpress.XtraReports.UI.XRLabel();
            this.pnlPicSignature = new DevExpress.XtraReports.UI.XRPanel();
            this.picSignature = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtDonationPaymentTotalForLetterPageOnly = new DevExpress.XtraReports.UI.XRLabel();
            this.txtDonorProfileFullAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.txtMailingAddressSchoolName = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPrintedNameAndTitleForSignature = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAdditionalTextBeneathEnclosureLine = new DevExpress.XtraReports.UI.XRLabel();
            this.txtDonorProfileGivingName = new DevExpress.XtraReports.UI.XRLabel();
            this.txtEnclosureLineText = new DevExpress.XtraReports.UI.XRLabel();
            this.txtSchoolMailingAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.txtTextForBodyOfTheLetter = new DevExpress.XtraReports.UI.XRLabel();
            this.txtGreeting = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPreferredClosing = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCurrentDate = new DevExpress.XtraReports.UI.XRLabel();
            this.picLogoOnLetterBody = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtDonationListHeaderAndTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAdditionalTextAboveListOfDonations = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.DetailReportDonationsWithPayments = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.txtCampaignColumnData = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPaymentTypeColumnData = new DevExpress.XtraReports.UI.XRLabel();
            this.txtDonationTypeColumnData = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPaymentDateColumnData = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAmountColumnData = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.picLogoOnPaymentsPage = new DevExpress.XtraReports.UI.XRPictureBox();
            this.txtDonorProfileGivingNameForPaymentPageOnly = new DevExpress.XtraReports.UI.XRLabel();
            this.txtDonorProfileAddressForPaymentPageOnly = new DevExpress.XtraReports.UI.XRLabel();
            this.txtCampaignColumnHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPaymentTypeColumnHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.txtAmountColumnHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPaymentDateColumnHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.txtDonationTypeColumnHeader = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.txtAmountColumnTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTotalLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.calculatedField1 = new DevExpress.XtraReports.UI.CalculatedField();
            this.calculatedField2 = new DevExpress.XtraReports.UI.CalculatedField();
            this.DetailReportDonationsWithValueReceived = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeader1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportFooter1 = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReportInKindDonations = new DevExpress.XtraReports.UI.DetailReportBand();
            this.InKindDonationsList = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPerceivedValueLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.txtPerceivedValue = new DevExpress.XtraReports.UI.XRLabel();
            this.txtFairMarketValue = new DevExpress.XtraReports.UI.XRLabel();
            this.txtFairMarketValueLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.ReportHeaderForInKindDonations = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.txtTextForInKindGiftsSection = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            this.letterBodyDetail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTaxIDNumber,
            this.txtTaxDeductibleTotalForLetterPageOnly,
            this.txtValueReceivedTotalForLetterPageOnly,
            this.pnlPicSignature,
            this.txtDonationPaymentTotalForLetterPageOnly,
            this.txtDonorProfileFullAddress,
            this.txtMailingAddressSchoolName,
            this.txtPrintedNameAndTitleForSignature,
            this.txtAdditionalTextBeneathEnclosureLine,
            this.txtDonorProfileGivingName,
            this.txtEnclosureLineText,
            this.txtSchoolMailingAddress,
            this.xrPanel4,
            this.txtGreeting,
            this.txtPreferredClosing,
            this.txtCurrentDate,
            this.picLogoOnLetterBody});
            this.letterBodyDetail.HeightF = 513F;
            this.letterBodyDetail.Name = "letterBodyDetail";
            this.letterBodyDetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.letterBodyDetail.PageBreak = DevExpress.XtraReports.UI.PageBreak.BeforeBandExceptFirstEntry;
            this.letterBodyDetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtTaxIDNumber.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonorProfileGreeting]")});
            this.txtTaxIDNumber.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTaxIDNumber.LocationFloat = new DevExpress.Utils.PointFloat(0F, 180.5F);
            this.txtTaxIDNumber.Name = "txtTaxIDNumber";
            this.txtTaxIDNumber.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTaxIDNumber.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtTaxIDNumber.StylePriority.UseFont = false;
            this.txtTaxIDNumber.StylePriority.UsePadding = false;
            this.txtTaxIDNumber.TextFormatString = "[Parameters.TaxIDNumberLabel]: [Parameters.TaxIDNumber]";
            this.txtTaxIDNumber.Visible = false;

            this.txtTaxDeductibleTotalForLetterPageOnly.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtTaxDeductibleTotalForLetterPageOnly.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TaxDeductibleAmountTotal]")});
            this.txtTaxDeductibleTotalForLetterPageOnly.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTaxDeductibleTotalForLetterPageOnly.LocationFloat = new DevExpress.Utils.PointFloat(0.0008900959F, 416.375F);
            this.txtTaxDeductibleTotalForLetterPageOnly.Name = "txtTaxDeductibleTotalForLetterPageOnly";
            this.txtTaxDeductibleTotalForLetterPageOnly.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtTaxDeductibleTotalForLetterPageOnly.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtTaxDeductibleTotalForLetterPageOnly.StylePriority.UseBorders = false;
            this.txtTaxDeductibleTotalForLetterPageOnly.StylePriority.UseFont = false;
            this.txtTaxDeductibleTotalForLetterPageOnly.StylePriority.UsePadding = false;
            this.txtTaxDeductibleTotalForLetterPageOnly.StylePriority.UseTextAlignment = false;
            this.txtTaxDeductibleTotalForLetterPageOnly.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtTaxDeductibleTotalForLetterPageOnly.TextFormatString = "Total tax-deductible amount was {0:c2}.";
            this.txtTaxDeductibleTotalForLetterPageOnly.Visible = false;

            this.txtValueReceivedTotalForLetterPageOnly.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtValueReceivedTotalForLetterPageOnly.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ValueReceivedTotal]")});
            this.txtValueReceivedTotalForLetterPageOnly.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValueReceivedTotalForLetterPageOnly.LocationFloat = new DevExpress.Utils.PointFloat(0.0008900959F, 414.375F);
            this.txtValueReceivedTotalForLetterPageOnly.Name = "txtValueReceivedTotalForLetterPageOnly";
            this.txtValueReceivedTotalForLetterPageOnly.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtValueReceivedTotalForLetterPageOnly.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtValueReceivedTotalForLetterPageOnly.StylePriority.UseBorders = false;
            this.txtValueReceivedTotalForLetterPageOnly.StylePriority.UseFont = false;
            this.txtValueReceivedTotalForLetterPageOnly.StylePriority.UsePadding = false;
            this.txtValueReceivedTotalForLetterPageOnly.StylePriority.UseTextAlignment = false;
            this.txtValueReceivedTotalForLetterPageOnly.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtValueReceivedTotalForLetterPageOnly.TextFormatString = "Total value froms goods and services received was {0:c2}.";
            this.txtValueReceivedTotalForLetterPageOnly.Visible = false;

            this.pnlPicSignature.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picSignature});
            this.pnlPicSignature.LocationFloat = new DevExpress.Utils.PointFloat(0F, 442F);
            this.pnlPicSignature.Name = "pnlPicSignature";
            this.pnlPicSignature.SizeF = new System.Drawing.SizeF(750F, 2F);

            this.picSignature.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.TopLeft;
            this.picSignature.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picSignature.Name = "picSignature";
            this.picSignature.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.picSignature.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.picSignature.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            this.picSignature.StylePriority.UsePadding = false;
            this.picSignature.Visible = false;

            this.txtDonationPaymentTotalForLetterPageOnly.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtDonationPaymentTotalForLetterPageOnly.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonationTotal]")});
            this.txtDonationPaymentTotalForLetterPageOnly.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDonationPaymentTotalForLetterPageOnly.LocationFloat = new DevExpress.Utils.PointFloat(0F, 412.375F);
            this.txtDonationPaymentTotalForLetterPageOnly.Name = "txtDonationPaymentTotalForLetterPageOnly";
            this.txtDonationPaymentTotalForLetterPageOnly.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtDonationPaymentTotalForLetterPageOnly.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtDonationPaymentTotalForLetterPageOnly.StylePriority.UseBorders = false;
            this.txtDonationPaymentTotalForLetterPageOnly.StylePriority.UseFont = false;
            this.txtDonationPaymentTotalForLetterPageOnly.StylePriority.UsePadding = false;
            this.txtDonationPaymentTotalForLetterPageOnly.StylePriority.UseTextAlignment = false;
            this.txtDonationPaymentTotalForLetterPageOnly.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtDonationPaymentTotalForLetterPageOnly.TextFormatString = "Total giving between [Parameters.DonatedOnBeginDate!MMMM d, yyyy] and [Parameters.DonatedOnEndDate!MMMM d, yyyy] was {0:c2}.";
            this.txtDonationPaymentTotalForLetterPageOnly.Visible = false;

            this.txtDonorProfileFullAddress.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FormatedAddress]")});
            this.txtDonorProfileFullAddress.Font = new System.Drawing.Font("Arial", 11.25F);
            this.txtDonorProfileFullAddress.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 266.5F);
            this.txtDonorProfileFullAddress.Multiline = true;
            this.txtDonorProfileFullAddress.Name = "txtDonorProfileFullAddress";
            this.txtDonorProfileFullAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtDonorProfileFullAddress.SizeF = new System.Drawing.SizeF(748.9586F, 22.33331F);
            this.txtDonorProfileFullAddress.StylePriority.UseFont = false;
            this.txtDonorProfileFullAddress.Text = "txtDonorProfileFullAddress";

            this.txtMailingAddressSchoolName.CanShrink = true;
            this.txtMailingAddressSchoolName.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMailingAddressSchoolName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 134.5F);
            this.txtMailingAddressSchoolName.Name = "txtMailingAddressSchoolName";
            this.txtMailingAddressSchoolName.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtMailingAddressSchoolName.SizeF = new System.Drawing.SizeF(749.9998F, 22.99997F);
            this.txtMailingAddressSchoolName.StylePriority.UseFont = false;
            this.txtMailingAddressSchoolName.StylePriority.UsePadding = false;
            this.txtMailingAddressSchoolName.StylePriority.UseTextAlignment = false;
            this.txtMailingAddressSchoolName.Text = "txtMailingAddressSchoolName";
            this.txtMailingAddressSchoolName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtMailingAddressSchoolName.Visible = false;

            this.txtPrintedNameAndTitleForSignature.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPrintedNameAndTitleForSignature.LocationFloat = new DevExpress.Utils.PointFloat(0F, 444F);
            this.txtPrintedNameAndTitleForSignature.Multiline = true;
            this.txtPrintedNameAndTitleForSignature.Name = "txtPrintedNameAndTitleForSignature";
            this.txtPrintedNameAndTitleForSignature.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtPrintedNameAndTitleForSignature.SizeF = new System.Drawing.SizeF(749.9998F, 23F);
            this.txtPrintedNameAndTitleForSignature.StylePriority.UseFont = false;
            this.txtPrintedNameAndTitleForSignature.StylePriority.UsePadding = false;
            this.txtPrintedNameAndTitleForSignature.Text = "[Parameters.PrintedNameAndTitleForSignature]";

            this.txtAdditionalTextBeneathEnclosureLine.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAdditionalTextBeneathEnclosureLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 490F);
            this.txtAdditionalTextBeneathEnclosureLine.Multiline = true;
            this.txtAdditionalTextBeneathEnclosureLine.Name = "txtAdditionalTextBeneathEnclosureLine";
            this.txtAdditionalTextBeneathEnclosureLine.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtAdditionalTextBeneathEnclosureLine.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtAdditionalTextBeneathEnclosureLine.StylePriority.UseFont = false;
            this.txtAdditionalTextBeneathEnclosureLine.StylePriority.UsePadding = false;
            this.txtAdditionalTextBeneathEnclosureLine.Text = "[Parameters.AdditionalTextBeneathEnclosureLine]";
            this.txtAdditionalTextBeneathEnclosureLine.Visible = false;

            this.txtDonorProfileGivingName.CanShrink = true;
            this.txtDonorProfileGivingName.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonorProfileGivingName]")});
            this.txtDonorProfileGivingName.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDonorProfileGivingName.LocationFloat = new DevExpress.Utils.PointFloat(0F, 243.5F);
            this.txtDonorProfileGivingName.Name = "txtDonorProfileGivingName";
            this.txtDonorProfileGivingName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtDonorProfileGivingName.SizeF = new System.Drawing.SizeF(750.0009F, 22.99992F);
            this.txtDonorProfileGivingName.StylePriority.UseFont = false;

            this.txtEnclosureLineText.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEnclosureLineText.LocationFloat = new DevExpress.Utils.PointFloat(0F, 467F);
            this.txtEnclosureLineText.Multiline = true;
            this.txtEnclosureLineText.Name = "txtEnclosureLineText";
            this.txtEnclosureLineText.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtEnclosureLineText.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtEnclosureLineText.StylePriority.UseFont = false;
            this.txtEnclosureLineText.StylePriority.UsePadding = false;
            this.txtEnclosureLineText.Text = "Enclosure(s): [Parameters.EnclosureLineText]";
            this.txtEnclosureLineText.Visible = false;

            this.txtSchoolMailingAddress.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSchoolMailingAddress.LocationFloat = new DevExpress.Utils.PointFloat(0F, 157.5F);
            this.txtSchoolMailingAddress.Multiline = true;
            this.txtSchoolMailingAddress.Name = "txtSchoolMailingAddress";
            this.txtSchoolMailingAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtSchoolMailingAddress.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtSchoolMailingAddress.StylePriority.UseFont = false;
            this.txtSchoolMailingAddress.StylePriority.UsePadding = false;
            this.txtSchoolMailingAddress.StylePriority.UseTextAlignment = false;
            this.txtSchoolMailingAddress.Text = "txtSchoolMailingAddress";
            this.txtSchoolMailingAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrPanel4.CanShrink = true;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtTextForBodyOfTheLetter});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 354.75F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(749.9998F, 57.625F);

            this.txtTextForBodyOfTheLetter.CanShrink = true;
            this.txtTextForBodyOfTheLetter.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTextForBodyOfTheLetter.LocationFloat = new DevExpress.Utils.PointFloat(0F, 3.051758E-05F);
            this.txtTextForBodyOfTheLetter.Multiline = true;
            this.txtTextForBodyOfTheLetter.Name = "txtTextForBodyOfTheLetter";
            this.txtTextForBodyOfTheLetter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtTextForBodyOfTheLetter.SizeF = new System.Drawing.SizeF(750F, 57.62503F);
            this.txtTextForBodyOfTheLetter.StylePriority.UseFont = false;
            this.txtTextForBodyOfTheLetter.StylePriority.UsePadding = false;
            this.txtTextForBodyOfTheLetter.Text = "[Parameters.TextForBodyOfTheLetter]";

            this.txtGreeting.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonorProfileGreeting]")});
            this.txtGreeting.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGreeting.LocationFloat = new DevExpress.Utils.PointFloat(0F, 311.75F);
            this.txtGreeting.Name = "txtGreeting";
            this.txtGreeting.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtGreeting.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtGreeting.StylePriority.UseFont = false;
            this.txtGreeting.StylePriority.UsePadding = false;
            this.txtGreeting.TextFormatString = "[Parameters.PreferredGreeting] {0},";

            this.txtPreferredClosing.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPreferredClosing.LocationFloat = new DevExpress.Utils.PointFloat(0F, 419F);
            this.txtPreferredClosing.Name = "txtPreferredClosing";
            this.txtPreferredClosing.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.txtPreferredClosing.SizeF = new System.Drawing.SizeF(750.0002F, 23F);
            this.txtPreferredClosing.StylePriority.UseFont = false;
            this.txtPreferredClosing.StylePriority.UsePadding = false;
            this.txtPreferredClosing.Text = "[Parameters.PreferredClosing],";

            this.txtCurrentDate.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrentDate.LocationFloat = new DevExpress.Utils.PointFloat(0F, 200.5F);
            this.txtCurrentDate.Name = "txtCurrentDate";
            this.txtCurrentDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCurrentDate.SizeF = new System.Drawing.SizeF(299.0413F, 23F);
            this.txtCurrentDate.StylePriority.UseFont = false;
            this.txtCurrentDate.StylePriority.UsePadding = false;
            this.txtCurrentDate.Text = "txtCurrentDate";
            this.txtCurrentDate.XlsxFormatString = "mmmm d yyyy";

            this.picLogoOnLetterBody.LocationFloat = new DevExpress.Utils.PointFloat(1.041349F, 0F);
            this.picLogoOnLetterBody.Name = "picLogoOnLetterBody";
            this.picLogoOnLetterBody.SizeF = new System.Drawing.SizeF(298F, 110F);
            this.picLogoOnLetterBody.Visible = false;

            this.txtDonationListHeaderAndTotal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtDonationListHeaderAndTotal.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonationTotal]")});
            this.txtDonationListHeaderAndTotal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDonationListHeaderAndTotal.LocationFloat = new DevExpress.Utils.PointFloat(0F, 29.00003F);
            this.txtDonationListHeaderAndTotal.Name = "txtDonationListHeaderAndTotal";
            this.txtDonationListHeaderAndTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 10, 100F);
            this.txtDonationListHeaderAndTotal.SizeF = new System.Drawing.SizeF(750.0004F, 23.00002F);
            this.txtDonationListHeaderAndTotal.StylePriority.UseBorders = false;
            this.txtDonationListHeaderAndTotal.StylePriority.UseFont = false;
            this.txtDonationListHeaderAndTotal.StylePriority.UsePadding = false;
            this.txtDonationListHeaderAndTotal.StylePriority.UseTextAlignment = false;
            this.txtDonationListHeaderAndTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtDonationListHeaderAndTotal.TextFormatString = "Total Giving Between [Parameters.DonatedOnBeginDate!MMMM d, yyyy] and [Parameters.DonatedOnEndDate!MMMM d, yyyy]: {0:c2}";

            this.txtAdditionalTextAboveListOfDonations.CanShrink = true;
            this.txtAdditionalTextAboveListOfDonations.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAdditionalTextAboveListOfDonations.LocationFloat = new DevExpress.Utils.PointFloat(0F, 6.00001F);
            this.txtAdditionalTextAboveListOfDonations.Multiline = true;
            this.txtAdditionalTextAboveListOfDonations.Name = "txtAdditionalTextAboveListOfDonations";
            this.txtAdditionalTextAboveListOfDonations.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.txtAdditionalTextAboveListOfDonations.SizeF = new System.Drawing.SizeF(750F, 23F);
            this.txtAdditionalTextAboveListOfDonations.StylePriority.UseFont = false;
            this.txtAdditionalTextAboveListOfDonations.StylePriority.UsePadding = false;
            this.txtAdditionalTextAboveListOfDonations.Text = "[Parameters.AdditionalTextAboveListOfDonations]";
            this.txtAdditionalTextAboveListOfDonations.Visible = false;

            this.TopMargin.HeightF = 25F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.BottomMargin.HeightF = 26.66664F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.DetailReportDonationsWithPayments.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.ReportHeader,
            this.ReportFooter});
            this.DetailReportDonationsWithPayments.DataMember = "DonationWithPayment";
            this.DetailReportDonationsWithPayments.DataSource = this.objectDataSource1;
            this.DetailReportDonationsWithPayments.Expanded = false;
            this.DetailReportDonationsWithPayments.Level = 0;
            this.DetailReportDonationsWithPayments.Name = "DetailReportDonationsWithPayments";
            this.DetailReportDonationsWithPayments.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportDonationsWithPayments_BeforePrint);

            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtCampaignColumnData,
            this.txtPaymentTypeColumnData,
            this.txtDonationTypeColumnData,
            this.txtPaymentDateColumnData,
            this.txtAmountColumnData});
            this.Detail1.HeightF = 23F;
            this.Detail1.Name = "Detail1";

            this.txtCampaignColumnData.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Donation.MaybeCampaignTitle]")});
            this.txtCampaignColumnData.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCampaignColumnData.LocationFloat = new DevExpress.Utils.PointFloat(388.5421F, 0F);
            this.txtCampaignColumnData.Name = "txtCampaignColumnData";
            this.txtCampaignColumnData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtCampaignColumnData.SizeF = new System.Drawing.SizeF(210.416F, 23F);
            this.txtCampaignColumnData.StylePriority.UseFont = false;
            this.txtCampaignColumnData.StylePriority.UseTextAlignment = false;
            this.txtCampaignColumnData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtPaymentTypeColumnData.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Payment.Type]")});
            this.txtPaymentTypeColumnData.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPaymentTypeColumnData.LocationFloat = new DevExpress.Utils.PointFloat(259.3755F, 0F);
            this.txtPaymentTypeColumnData.Name = "txtPaymentTypeColumnData";
            this.txtPaymentTypeColumnData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtPaymentTypeColumnData.SizeF = new System.Drawing.SizeF(129.1665F, 23F);
            this.txtPaymentTypeColumnData.StylePriority.UseFont = false;
            this.txtPaymentTypeColumnData.StylePriority.UseTextAlignment = false;
            this.txtPaymentTypeColumnData.Text = "txtPaymentTypeColumnData";
            this.txtPaymentTypeColumnData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtDonationTypeColumnData.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Donation.Type]")});
            this.txtDonationTypeColumnData.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDonationTypeColumnData.LocationFloat = new DevExpress.Utils.PointFloat(136.4585F, 0F);
            this.txtDonationTypeColumnData.Name = "txtDonationTypeColumnData";
            this.txtDonationTypeColumnData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtDonationTypeColumnData.SizeF = new System.Drawing.SizeF(122.917F, 23F);
            this.txtDonationTypeColumnData.StylePriority.UseFont = false;
            this.txtDonationTypeColumnData.StylePriority.UseTextAlignment = false;
            this.txtDonationTypeColumnData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtPaymentDateColumnData.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Payment.Date]")});
            this.txtPaymentDateColumnData.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPaymentDateColumnData.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.txtPaymentDateColumnData.Name = "txtPaymentDateColumnData";
            this.txtPaymentDateColumnData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtPaymentDateColumnData.SizeF = new System.Drawing.SizeF(136.4585F, 23F);
            this.txtPaymentDateColumnData.StylePriority.UseFont = false;
            this.txtPaymentDateColumnData.StylePriority.UseTextAlignment = false;
            this.txtPaymentDateColumnData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtAmountColumnData.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Payment.Amount]")});
            this.txtAmountColumnData.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmountColumnData.LocationFloat = new DevExpress.Utils.PointFloat(598.9581F, 0F);
            this.txtAmountColumnData.Name = "txtAmountColumnData";
            this.txtAmountColumnData.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAmountColumnData.SizeF = new System.Drawing.SizeF(151.0417F, 22.99999F);
            this.txtAmountColumnData.StylePriority.UseFont = false;
            this.txtAmountColumnData.StylePriority.UseTextAlignment = false;
            this.txtAmountColumnData.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtAmountColumnData.TextFormatString = "{0:c2}";

            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel13,
            this.xrPanel1,
            this.txtDonorProfileGivingNameForPaymentPageOnly,
            this.txtDonorProfileAddressForPaymentPageOnly,
            this.txtCampaignColumnHeader,
            this.txtPaymentTypeColumnHeader,
            this.txtAmountColumnHeader,
            this.txtPaymentDateColumnHeader,
            this.txtDonationTypeColumnHeader,
            this.txtAdditionalTextAboveListOfDonations,
            this.txtDonationListHeaderAndTotal});
            this.ReportHeader.HeightF = 144F;
            this.ReportHeader.Name = "ReportHeader";

            this.xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel13.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75.00001F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(225.3677F, 23F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "Tax Deductible Donations";
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.picLogoOnPaymentsPage});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(750F, 2F);

            this.picLogoOnPaymentsPage.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.picLogoOnPaymentsPage.Name = "picLogoOnPaymentsPage";
            this.picLogoOnPaymentsPage.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.picLogoOnPaymentsPage.SizeF = new System.Drawing.SizeF(298F, 2F);
            this.picLogoOnPaymentsPage.StylePriority.UsePadding = false;

            this.txtDonorProfileGivingNameForPaymentPageOnly.CanShrink = true;
            this.txtDonorProfileGivingNameForPaymentPageOnly.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonorProfileGivingName]")});
            this.txtDonorProfileGivingNameForPaymentPageOnly.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDonorProfileGivingNameForPaymentPageOnly.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2.000014F);
            this.txtDonorProfileGivingNameForPaymentPageOnly.Name = "txtDonorProfileGivingNameForPaymentPageOnly";
            this.txtDonorProfileGivingNameForPaymentPageOnly.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 10, 0, 100F);
            this.txtDonorProfileGivingNameForPaymentPageOnly.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtDonorProfileGivingNameForPaymentPageOnly.StylePriority.UseFont = false;
            this.txtDonorProfileGivingNameForPaymentPageOnly.StylePriority.UsePadding = false;
            this.txtDonorProfileGivingNameForPaymentPageOnly.Visible = false;

            this.txtDonorProfileAddressForPaymentPageOnly.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[FormatedAddress]")});
            this.txtDonorProfileAddressForPaymentPageOnly.Font = new System.Drawing.Font("Arial", 11.25F);
            this.txtDonorProfileAddressForPaymentPageOnly.LocationFloat = new DevExpress.Utils.PointFloat(0F, 4.000028F);
            this.txtDonorProfileAddressForPaymentPageOnly.Multiline = true;
            this.txtDonorProfileAddressForPaymentPageOnly.Name = "txtDonorProfileAddressForPaymentPageOnly";
            this.txtDonorProfileAddressForPaymentPageOnly.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 10, 100F);
            this.txtDonorProfileAddressForPaymentPageOnly.SizeF = new System.Drawing.SizeF(750.0009F, 2F);
            this.txtDonorProfileAddressForPaymentPageOnly.StylePriority.UseFont = false;
            this.txtDonorProfileAddressForPaymentPageOnly.StylePriority.UsePadding = false;
            this.txtDonorProfileAddressForPaymentPageOnly.Text = "txtDonorProfileFullAddress";
            this.txtDonorProfileAddressForPaymentPageOnly.Visible = false;

            this.txtCampaignColumnHeader.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtCampaignColumnHeader.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCampaignColumnHeader.LocationFloat = new DevExpress.Utils.PointFloat(388.5415F, 121F);
            this.txtCampaignColumnHeader.Name = "txtCampaignColumnHeader";
            this.txtCampaignColumnHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtCampaignColumnHeader.SizeF = new System.Drawing.SizeF(210.4164F, 22.99998F);
            this.txtCampaignColumnHeader.StylePriority.UseBorders = false;
            this.txtCampaignColumnHeader.StylePriority.UseFont = false;
            this.txtCampaignColumnHeader.StylePriority.UsePadding = false;
            this.txtCampaignColumnHeader.StylePriority.UseTextAlignment = false;
            this.txtCampaignColumnHeader.Text = "Campaign";
            this.txtCampaignColumnHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtPaymentTypeColumnHeader.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtPaymentTypeColumnHeader.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPaymentTypeColumnHeader.LocationFloat = new DevExpress.Utils.PointFloat(259.3749F, 121F);
            this.txtPaymentTypeColumnHeader.Name = "txtPaymentTypeColumnHeader";
            this.txtPaymentTypeColumnHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtPaymentTypeColumnHeader.SizeF = new System.Drawing.SizeF(129.1665F, 23F);
            this.txtPaymentTypeColumnHeader.StylePriority.UseBorders = false;
            this.txtPaymentTypeColumnHeader.StylePriority.UseFont = false;
            this.txtPaymentTypeColumnHeader.StylePriority.UsePadding = false;
            this.txtPaymentTypeColumnHeader.StylePriority.UseTextAlignment = false;
            this.txtPaymentTypeColumnHeader.Text = "Payment Type";
            this.txtPaymentTypeColumnHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtAmountColumnHeader.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtAmountColumnHeader.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmountColumnHeader.LocationFloat = new DevExpress.Utils.PointFloat(598.9581F, 121F);
            this.txtAmountColumnHeader.Name = "txtAmountColumnHeader";
            this.txtAmountColumnHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtAmountColumnHeader.SizeF = new System.Drawing.SizeF(151.0417F, 22.99999F);
            this.txtAmountColumnHeader.StylePriority.UseBorders = false;
            this.txtAmountColumnHeader.StylePriority.UseFont = false;
            this.txtAmountColumnHeader.StylePriority.UsePadding = false;
            this.txtAmountColumnHeader.StylePriority.UseTextAlignment = false;
            this.txtAmountColumnHeader.Text = "Amount";
            this.txtAmountColumnHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            this.txtPaymentDateColumnHeader.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtPaymentDateColumnHeader.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPaymentDateColumnHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 121F);
            this.txtPaymentDateColumnHeader.Name = "txtPaymentDateColumnHeader";
            this.txtPaymentDateColumnHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtPaymentDateColumnHeader.SizeF = new System.Drawing.SizeF(136.4585F, 23F);
            this.txtPaymentDateColumnHeader.StylePriority.UseBorders = false;
            this.txtPaymentDateColumnHeader.StylePriority.UseFont = false;
            this.txtPaymentDateColumnHeader.StylePriority.UsePadding = false;
            this.txtPaymentDateColumnHeader.StylePriority.UseTextAlignment = false;
            this.txtPaymentDateColumnHeader.Text = "Payment Date";
            this.txtPaymentDateColumnHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtDonationTypeColumnHeader.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.txtDonationTypeColumnHeader.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDonationTypeColumnHeader.LocationFloat = new DevExpress.Utils.PointFloat(136.4583F, 121F);
            this.txtDonationTypeColumnHeader.Name = "txtDonationTypeColumnHeader";
            this.txtDonationTypeColumnHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtDonationTypeColumnHeader.SizeF = new System.Drawing.SizeF(122.9166F, 23F);
            this.txtDonationTypeColumnHeader.StylePriority.UseBorders = false;
            this.txtDonationTypeColumnHeader.StylePriority.UseFont = false;
            this.txtDonationTypeColumnHeader.StylePriority.UsePadding = false;
            this.txtDonationTypeColumnHeader.StylePriority.UseTextAlignment = false;
            this.txtDonationTypeColumnHeader.Text = "Donation Type";
            this.txtDonationTypeColumnHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.txtAmountColumnTotal,
            this.txtTotalLabel});
            this.ReportFooter.HeightF = 23F;
            this.ReportFooter.Name = "ReportFooter";

            this.txtAmountColumnTotal.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.txtAmountColumnTotal.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonationTotal]")});
            this.txtAmountColumnTotal.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAmountColumnTotal.LocationFloat = new DevExpress.Utils.PointFloat(651.0415F, 0F);
            this.txtAmountColumnTotal.Name = "txtAmountColumnTotal";
            this.txtAmountColumnTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtAmountColumnTotal.SizeF = new System.Drawing.SizeF(98.95831F, 23F);
            this.txtAmountColumnTotal.StylePriority.UseBorders = false;
            this.txtAmountColumnTotal.StylePriority.UseFont = false;
            this.txtAmountColumnTotal.StylePriority.UseTextAlignment = false;
            this.txtAmountColumnTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.txtAmountColumnTotal.TextFormatString = "{0:c2}";

            this.txtTotalLabel.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.txtTotalLabel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTotalLabel.LocationFloat = new DevExpress.Utils.PointFloat(598.9581F, 0F);
            this.txtTotalLabel.Name = "txtTotalLabel";
            this.txtTotalLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtTotalLabel.SizeF = new System.Drawing.SizeF(52.08337F, 23F);
            this.txtTotalLabel.StylePriority.UseBorders = false;
            this.txtTotalLabel.StylePriority.UseFont = false;
            this.txtTotalLabel.StylePriority.UseTextAlignment = false;
            this.txtTotalLabel.Text = "Total";
            this.txtTotalLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            this.objectDataSource1.DataSource = typeof(JalmeVo.APIs.Reports.Development.DonationPayment.TaxReceiptByDonorProfile.DonationTaxReceiptByDonorProfile);
            this.objectDataSource1.Name = "objectDataSource1";

            this.calculatedField1.Name = "calculatedField1";

            this.calculatedField2.Name = "calculatedField2";

            this.DetailReportDonationsWithValueReceived.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.ReportHeader1,
            this.ReportFooter1});
            this.DetailReportDonationsWithValueReceived.DataMember = "DonationsWithValueReceived";
            this.DetailReportDonationsWithValueReceived.DataSource = this.objectDataSource1;
            this.DetailReportDonationsWithValueReceived.Expanded = false;
            this.DetailReportDonationsWithValueReceived.Level = 1;
            this.DetailReportDonationsWithValueReceived.Name = "DetailReportDonationsWithValueReceived";
            this.DetailReportDonationsWithValueReceived.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportDonationsWithValueReceived_BeforePrint);

            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.xrLabel4,
            this.xrLabel9,
            this.xrLabel10});
            this.Detail.HeightF = 23F;
            this.Detail.Name = "Detail";

            this.xrLabel1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ValueReceived]")});
            this.xrLabel1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(598.9582F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(151.0417F, 22.99999F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrLabel1.TextFormatString = "{0:c2}";

            this.xrLabel4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ValueReceivedDate]")});
            this.xrLabel4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(164.5835F, 23F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel4.TextFormatString = "{0:yyyy-MM-dd}";

            this.xrLabel9.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonationType]")});
            this.xrLabel9.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(164.5835F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(122.9166F, 23F);
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel10.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ValueReceivedDescription]")});
            this.xrLabel10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(287.5001F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(311.4578F, 23F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "txtPaymentTypeColumnData";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.ReportHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel6,
            this.xrLabel7});
            this.ReportHeader1.HeightF = 57.37508F;
            this.ReportHeader1.Name = "ReportHeader1";

            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(164.5835F, 34.37506F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(122.9166F, 23F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Donation Type";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 34.37505F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(164.5835F, 23F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UsePadding = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Value Received Date";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(598.9582F, 34.37506F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(151.0417F, 22.99999F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Value Received";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(287.5001F, 34.37506F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(311.4578F, 23F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Value Recieved Description";
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.ReportFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel12,
            this.xrLabel11,
            this.xrLabel5,
            this.xrLabel8});
            this.ReportFooter1.HeightF = 105.2917F;
            this.ReportFooter1.Name = "ReportFooter1";

            this.xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel12.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(480.2081F, 47.29169F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(170.8334F, 23F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "Tax Deductible Amount";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            this.xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel11.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[TaxDeductibleAmountTotal]")});
            this.xrLabel11.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(651.0426F, 47.29169F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(98.95831F, 23F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrLabel11.TextFormatString = "{0:c2}";

            this.xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(598.9581F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(52.08337F, 23F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Total";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            this.xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel8.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[ValueReceivedTotal]")});
            this.xrLabel8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(651.0415F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(98.95831F, 23F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrLabel8.TextFormatString = "{0:c2}";

            this.DetailReportInKindDonations.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.InKindDonationsList,
            this.ReportHeaderForInKindDonations});
            this.DetailReportInKindDonations.DataMember = "InKindDonations";
            this.DetailReportInKindDonations.DataSource = this.objectDataSource1;
            this.DetailReportInKindDonations.Level = 2;
            this.DetailReportInKindDonations.Name = "DetailReportInKindDonations";
            this.DetailReportInKindDonations.PageBreak = DevExpress.XtraReports.UI.PageBreak.AfterBandExceptLastEntry;
            this.DetailReportInKindDonations.Visible = false;
            this.DetailReportInKindDonations.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DetailReportInKindDonations_BeforePrint);

            this.InKindDonationsList.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16,
            this.txtPerceivedValueLabel,
            this.txtPerceivedValue,
            this.txtFairMarketValue,
            this.txtFairMarketValueLabel,
            this.xrLabel19,
            this.xrLabel20,
            this.xrLabel15,
            this.xrLabel14});
            this.InKindDonationsList.HeightF = 65F;
            this.InKindDonationsList.KeepTogether = true;
            this.InKindDonationsList.MultiColumn.ColumnCount = 2;
            this.InKindDonationsList.MultiColumn.Layout = DevExpress.XtraPrinting.ColumnLayout.AcrossThenDown;
            this.InKindDonationsList.MultiColumn.Mode = DevExpress.XtraReports.UI.MultiColumnMode.UseColumnCount;
            this.InKindDonationsList.Name = "InKindDonationsList";

            this.xrLabel16.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "sumRecordNumber([DonationID])")});
            this.xrLabel16.Font = new System.Drawing.Font("Arial", 10F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 18F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(28.00013F, 18F);
            this.xrLabel16.StylePriority.UseFont = false;
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrLabel16.Summary = xrSummary1;
            this.xrLabel16.Text = "xrLabel16";
            this.xrLabel16.TextFormatString = "{0}.";

            this.txtPerceivedValueLabel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtPerceivedValueLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.txtPerceivedValueLabel.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 55.99997F);
            this.txtPerceivedValueLabel.Name = "txtPerceivedValueLabel";
            this.txtPerceivedValueLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(28, 0, 0, 0, 100F);
            this.txtPerceivedValueLabel.SizeF = new System.Drawing.SizeF(143F, 2F);
            this.txtPerceivedValueLabel.StylePriority.UseBorders = false;
            this.txtPerceivedValueLabel.StylePriority.UseFont = false;
            this.txtPerceivedValueLabel.StylePriority.UsePadding = false;
            this.txtPerceivedValueLabel.StylePriority.UseTextAlignment = false;
            this.txtPerceivedValueLabel.Text = "Perceived Value:";
            this.txtPerceivedValueLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtPerceivedValue.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[InKindPerceivedValue]")});
            this.txtPerceivedValue.Font = new System.Drawing.Font("Arial", 10F);
            this.txtPerceivedValue.LocationFloat = new DevExpress.Utils.PointFloat(143F, 55.99997F);
            this.txtPerceivedValue.Name = "txtPerceivedValue";
            this.txtPerceivedValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtPerceivedValue.SizeF = new System.Drawing.SizeF(172.63F, 2F);
            this.txtPerceivedValue.StylePriority.UseFont = false;
            this.txtPerceivedValue.StylePriority.UseTextAlignment = false;
            this.txtPerceivedValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtPerceivedValue.TextFormatString = "{0:c2}";

            this.txtFairMarketValue.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[InKindFairMarketValue]")});
            this.txtFairMarketValue.Font = new System.Drawing.Font("Arial", 10F);
            this.txtFairMarketValue.LocationFloat = new DevExpress.Utils.PointFloat(143F, 54.00004F);
            this.txtFairMarketValue.Name = "txtFairMarketValue";
            this.txtFairMarketValue.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.txtFairMarketValue.SizeF = new System.Drawing.SizeF(172.63F, 2F);
            this.txtFairMarketValue.StylePriority.UseFont = false;
            this.txtFairMarketValue.StylePriority.UseTextAlignment = false;
            this.txtFairMarketValue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.txtFairMarketValue.TextFormatString = "{0:c2}";

            this.txtFairMarketValueLabel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.txtFairMarketValueLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.txtFairMarketValueLabel.LocationFloat = new DevExpress.Utils.PointFloat(0.0001271566F, 53.99997F);
            this.txtFairMarketValueLabel.Name = "txtFairMarketValueLabel";
            this.txtFairMarketValueLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(28, 0, 0, 0, 100F);
            this.txtFairMarketValueLabel.SizeF = new System.Drawing.SizeF(143F, 2F);
            this.txtFairMarketValueLabel.StylePriority.UseBorders = false;
            this.txtFairMarketValueLabel.StylePriority.UseFont = false;
            this.txtFairMarketValueLabel.StylePriority.UsePadding = false;
            this.txtFairMarketValueLabel.StylePriority.UseTextAlignment = false;
            this.txtFairMarketValueLabel.Text = "Fair Market Value:";
            this.txtFairMarketValueLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel19.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[InKindDescription]")});
            this.xrLabel19.Font = new System.Drawing.Font("Arial", 10F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(143F, 35.99997F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(230F, 18F);
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel20.Font = new System.Drawing.Font("Arial", 10F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(0F, 35.99997F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(28, 0, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(143F, 18F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UsePadding = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Description:";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel15.Font = new System.Drawing.Font("Arial", 10F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(28.00013F, 18F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(114.9999F, 18F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Date:";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrLabel14.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[DonatedOn]")});
            this.xrLabel14.Font = new System.Drawing.Font("Arial", 10F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(143F, 18F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(158.0002F, 18F);
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.ReportHeaderForInKindDonations.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25,
            this.txtTextForInKindGiftsSection});
            this.ReportHeaderForInKindDonations.HeightF = 48.00001F;
            this.ReportHeaderForInKindDonations.Name = "ReportHeaderForInKindDonations";

            this.xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel25.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.00001F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(315.6255F, 23F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "In-Kind Donations";
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.txtTextForInKindGiftsSection.CanShrink = true;
            this.txtTextForInKindGiftsSection.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTextForInKindGiftsSection.LocationFloat = new DevExpress.Utils.PointFloat(0F, 46.00001F);
            this.txtTextForInKindGiftsSection.Multiline = true;
            this.txtTextForInKindGiftsSection.Name = "txtTextForInKindGiftsSection";
            this.txtTextForInKindGiftsSection.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.txtTextForInKindGiftsSection.SizeF = new System.Drawing.SizeF(750F, 2F);
            this.txtTextForInKindGiftsSection.StylePriority.UseFont = false;
            this.txtTextForInKindGiftsSection.StylePriority.UsePadding = false;
            this.txtTextForInKindGiftsSection.Text = "[Parameters.TextForInKindGiftsSection]";

            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.letterBodyDetail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReportDonationsWithPayments,
            this.DetailReportDonationsWithValueReceived,
            this.DetailReportInKindDonations});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.calculatedField1,
            this.calculatedField2});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 25, 27);
            this.Version = "17.2";
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.DonationTaxReceiptByDonorProfileReport_BeforePrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
