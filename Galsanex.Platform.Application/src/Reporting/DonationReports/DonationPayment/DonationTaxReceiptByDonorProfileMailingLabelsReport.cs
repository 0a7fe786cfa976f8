/*
 * Defines a report that prints donor mailing labels instead of tax receipt letters.
 * InitializeComponent builds a single detail band laid out in columns 262 units wide with 13 units
 * between them, filled across then down, so each record becomes one label. Each label shows the
 * bound DonorProfileGivingName in bold above the multiline FormatedAddress, which may shrink but
 * never grow past its 72-unit height. The code-behind supplies the query object, the title and the
 * parameter set, plus name-keyed maps of labels, help text, defaults, pick lists and radio groups
 * that all refer to parameters by the same string names.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;


namespace Galsanex.Platform.Application.Reporting.DonationReports.DonationPayment
{
    public partial class DonationTaxReceiptByDonorProfileMailingLabelsReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Expression-bodied, so every read creates a new query object rather than returning a
        /// shared one.
        /// </summary>
        public override IReportDatasource ReportDatasource => new DonationTaxReceiptByDonorProfileQueryVersion2();
        public override string NiceReportTitle => "Tax Receipt Letter By Donor Profile Mailing Labels";

        /// <summary>
        /// Order matters: InitializeComponent creates the bands, labels and object data source
        /// first, and only then does Init append the report parameters.
        /// </summary>
        public DonationTaxReceiptByDonorProfileMailingLabelsReport()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Appends thirteen parameters in this order. The ID filters, choices and begin_/end_ names
        /// are strings, IncludeInKindGifts is a boolean, and the two DonatedOn bounds are dates.
        /// Init is public and does not check whether these names were already added.
        /// </summary>
        public void Init()
        {
            Parameters.AddRange(
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "CampaignID",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "AppealID",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "FundID",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "DonationType",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "AnonymousDonationChoice",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "IncludeInKindGifts",
                    Type = typeof(System.Boolean)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "begin_horizontal1",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "DonatedOnBeginDate",
                    Type = typeof(System.DateTime)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "DonatedOnEndDate",
                    Type = typeof(System.DateTime)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "end_horizontal1",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "begin_horizontal2",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "end_horizontal2",
                    Type = typeof(System.String)
                },
                new DevExpress.XtraReports.Parameters.Parameter
                {
                    Name = "DonorProfileID",
                    Type = typeof(System.String)
                }
            );
        }

        /// <summary>
        /// Names the four properties listed as text areas. A new list is built on each read, so
        /// changing a returned list does not change the report.
        /// </summary>
        public override List<string> TextAreas => new List<string>
        {
            "TextForBodyOfTheLetter",
            "PrintedNameAndTitleForSignature",
            "AdditionalTextBeneathEnclosureLine",
            "AdditionalTextAboveListOfDonations"
        };

        /// <summary>
        /// Maps property names to display labels by exact string key. Any key whose spelling
        /// differs from its property name will not match that property. Because this is a
        /// collection initializer, a repeated key would throw an ArgumentException on the first
        /// read.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap => new Dictionary<string, string>()
        {
            {"DonationType","Type of Donations"},
            {"AnonymousDonationChoice","Anonymous Donations"},
            {"DonatedOnBeginDate", "Donated On Date Range: Begin Date" },
            {"DonatedOnEndDate","End Date"},
            {"DonorProfileID","Restrict to Selected Donor Profile" },
            {"IncludeAdditionalSpaceToHandWriteASignature", "Include additional space to hand write a signature (Recommended)" },
            {"URLForImageOfSignature","(Optional) URL For Image of Signature"},
            {"EnclosureLineText", "Enclosure Line Text (Leave Blank if you Prefer not to Display an Enclosure Line)" },
            {"AdditionalTextBeneathEnclosureLine","(Optional) Additional Text Beneath Enclosure Line (Letter Page)"},
            {"AdditionalTextAboveListOfDonations","(Optional) Additional Text Above List of Donation Payments (Payment Page)"},
            {"TitleFont","Font Selection"},
            {"RemovePageBreakBetweenTheBodyOfTheLetterAndTheListOfDonations","Remove page break between the letter page and the payments page (Not Recommended)"},
            {"PrintMailingLabels","Print Mailing Labels (Prints Labels Instead of Letters, Overrides Other Print Options)"},
            {"ZipPDFs", "Create individual files for each letter and save them to a ZIP file (Must use 'Download as Pdf' button)" },
            {"IncludeInKindGifts", "Include Labels for People Who Gave In Kind Gifts" }
        };
        /// <summary>
        /// Help text keyed the same way as the label map; it also contains entries for keys such as
        /// PrintLetterPage and PrintPaymentsPage that have no label there.
        /// </summary>
        public override Dictionary<string, string> PropertyHelpText => new Dictionary<string, string>()
        {
            {"IncludeSchoolNameInSenderAddress", "Checking this box will display the school name above the school mailing address listed at the top of the letter."},
            {"TextForBodyOfTheLetter", "Enter the full body of the letter here including all paragraphs. The body must be in plain text."},
            {"PrintedNameAndTitleForSignature","Enter the printed name and titled of the person sending the letter here."},
            {"IncludeAdditionalSpaceToHandWriteASignature","This is optional but recommended. Check this box if you wish to leave some space above the printed name so that you can add a handwritten signature."},
            {"URLForImageOfSignature","If you want to use an image of your signature to display above the printed name, then add the URL for the image here. This will be used in place of a handwritten signature. If you prefer to hand write the signature, then leave this field blank."},
            {"AdditionalTextBeneathEnclosureLine", "If you need to add additional text below the signature line (and optional enclosure line) of the letter then add that text here, otherwise leave this blank." },
            {"AdditionalTextAboveListOfDonations", "If you need to add additional text above the table that lists all of the donation payments made by the donor then add that text here, otherwise leave this blank." },
            {"TitleFont", "This will change the font for the entire report." },
            {"RemovePageBreakBetweenTheBodyOfTheLetterAndTheListOfDonations", "By default, the tax receipt letter is separated into two sections, each on its own page. The first section (and therefore page) is the formal tax letter itself. The second section (and therefore the second page) is reserved for the detailed list of donation payments made by the donor along with the total amount paid. The two sections are separated by a page break. You can remove this page break if you wish. Note, this does not guarantee you'll be able to fit everything on a single page. That is unlikely to happen for the tax letter printed for a large portion of donors who submitted multiple payments during the year. Additionally, if the list of donation payments is quite long, then it is possible that any required page break will not be clean and may occur in a non-ideal place (for example, it may split the list and leave an orphan or widow on one of the pages)." },
            {"PrintLetterPage", "When this option is checked, the report will include letter page. If this is unchecked, then the letter page will be removed from the report." },
            {"PrintPaymentsPage", "When this option is checked, the report will include the payments page. If this is unchecked, then the payments page will be removed from the report." },
            {"PrintMailingLabels", "Use this option to print the mailing labels to go with the letters. When this option is checked, the report will print mailing labels instead of letters. A good technique is to first set all the parameters for the letters, print the letters with this option unchecked. Then, after the letters have been printed, return to this page and run the report again with this option checked to generate the mailing labels that correspond to the letters you printed." },
            {"ZipPDFs", "When this option is checked, each letter generated by this report will be saved as its own file and placed into a downloadable zip file with all other letters. This option is ideal if you need individual files for each letter such as when you intend to email these letters to donors. If, instead, you wish to print these letters then leave this option unchecked so that all the letters are placed in one file for easy printing." }
        };
        /// <summary>
        /// Built fresh on every get, so the default date range follows the clock at the moment the
        /// defaults are read, not when the report was constructed.
        /// </summary>
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                var currentSuperTermId = ClientSettingBase<Guid?, ClientSettings.CurrentSuperTerm>.GetValue();
                SuperTerm currentSuperTerm = currentSuperTermId == null ? null : SuperTerm.App.Get(currentSuperTermId.Value);
                // Uses local time, so the year and the cutoff comparison depend on the server's
                // time zone.
                var donatedOnEndDate = DateTime.Now;
                var thisYear = donatedOnEndDate.Year;
                // Midnight at the start of 1 February in the current year; any moment before it
                // still counts as the previous tax year.
                var tax_deadline = new DateTime(thisYear, 2, 1);
                // The default range covers the whole calendar year, ending at 23:59:59 so that
                // donations made during the last day are included.
                var donatedonBeginDate = new DateTime(thisYear, 1, 1, 0, 0, 0);
                var donatedOnEndDate2 = new DateTime(thisYear, 12, 31, 23, 59, 59);
                //Earlier than tax deadline shows results from last year
                if (donatedOnEndDate < tax_deadline)
                {
                    // Example: a read during January of year Y falls before the cutoff, so the
                    // range becomes 1 January to 31 December of Y-1. A read from 1 February on
                    // keeps year Y. Both dates are month ends or starts, so AddYears never moves
                    // the day.
                    donatedonBeginDate = donatedonBeginDate.AddYears(-1);
                    donatedOnEndDate2 = donatedOnEndDate2.AddYears(-1);
                }

                // The keys must match parameter names exactly. CampaignID, AppealID, FundID,
                // DonorProfileID and IncludeInKindGifts get no entry here, so no default is set
                // for them here.
                return new Dictionary<string, object>()
                {
                    {"DonationType", "AmountDonated"},
                    {"AnonymousDonationChoice", "Include"},
                    {"DonatedOnBeginDate", donatedonBeginDate },
                    {"DonatedOnEndDate",  donatedOnEndDate2 },
                    {"IncludeSchoolNameInSenderAddress", false },
                    {"PreferredGreeting", "Dear" },
                    {"TextForBodyOfTheLetter", "We are so grateful for your support throughout the year. Here's to continuing to make great things happen together in the coming year!\r\n\r\nOn the following page you will find a summary of your contributions. Please keep this acknowledgement of your tax credit contribution(s) for your personal records. Again, we thank you very much for your support. You have made a big difference!" },
                    {"PreferredClosing", "Sincerely and with gratitude" },
                    {"PrintedNameAndTitleForSignature", "John Smith\r\nDevelopment Director" },
                    {"IncludeAdditionalSpaceToHandWriteASignature", true },
                    {"AdditionalTextAboveListOfDonations", "Thanks so much for your generosity. Please keep this document for tax purposes, it contains the list of all your contributions for the year." },
                    {"TitleFont","Arial" },
                    {"PrintLetterPage", true },
                    {"PrintPaymentsPage", true },
                    {"PrintMailingLabels", false }
                };
            }
        }


        /// <summary>
        /// Maps each ID parameter, plus TitleFont, to a pick list type rather than an instance; the
        /// keys must match the parameter names in Init.
        /// </summary>
        public override Dictionary<string, Type> PropertyPickListMap => new Dictionary<string, Type>
        {
            { "CampaignID",   typeof(DonationCampaign.DonationCampaignPickList) },
            { "AppealID", typeof(DonationAppeal.DonationAppealPickList) },
            { "FundID", typeof(Fund.FundPickList) },
            { "DonorProfileID",   typeof(DonorProfile.DonorProfilePickList) },
            {"TitleFont", typeof(FontPickList)}
        };

        /// <summary>
        /// Each read calls GetItems(null) on new pick list objects, so the radio choices are
        /// rebuilt every time rather than cached.
        /// </summary>
        public override Dictionary<string, List<Galsanex.Common.Admin.Views.PickListItem>> RadioGroups => new Dictionary<string, List<Galsanex.Common.Admin.Views.PickListItem>>
        {
            { "AnonymousDonationChoice",  new IncludeExcludeOnlyChoicePickList().GetItems(null) },
            {"DonationType",new TopDonorDonationTypesPickList().GetItems(null) }
        };
    }
}
