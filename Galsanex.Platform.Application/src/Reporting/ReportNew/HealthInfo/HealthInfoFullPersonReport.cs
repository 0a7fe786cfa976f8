/*
 * Declares a partial DevExpress report, derived from DevExpressReportWrapper, as a set of fields.
 * The fields cover the report's bands, labels, panels, lines, picture box, control styles,
 * formatting rules, calculated fields and an object data source. None of the fields has an
 * initializer, so each holds null until something assigns it. The only member with logic is the
 * ReportDatasource override, which always returns null.
 */
namespace Galsanex.Platform.Application.Reporting.ReportNew.HealthInfo
{
    using DevExpress.DataAccess.ObjectBinding;
    using DevExpress.XtraReports.UI;

    public partial class HealthInfoFullPersonReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Detail, TopMargin and BottomMargin are the standard bands of an XtraReport. The detail
        /// band prints once for each row of the bound data, and the margin bands fill the top and
        /// bottom page margins.
        /// </summary>
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// An ObjectDataSource from DevExpress.DataAccess.ObjectBinding binds report fields to
        /// plain .NET objects or their members, not to a database query.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        /// <summary>
        /// An XRPanel is a container, so hiding or moving a panel also hides or moves every control
        /// placed inside it.
        /// </summary>
        private XRPanel panelInsuranceInfo;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRPanel panelBloodType;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        /// <summary>
        /// Each DetailReportBand is a nested report that repeats its own DetailBand once per row of
        /// its data member. This lets separate collections print as independent lists inside one
        /// report.
        /// </summary>
        private DetailReportBand detailCustomFormFields;
        private DetailBand Detail1;
        private DetailReportBand detailEmergencyContacts;
        private DetailBand Detail2;
        private XRLabel xrLabel4;
        private DetailReportBand detailPermissions;
        private DetailBand Detail3;
        private XRLabel xrLabel9;
        private DetailReportBand detailProviders;
        private DetailBand Detail4;
        private XRLabel xrLabel10;
        private DetailReportBand detailConditions;
        private DetailBand Detail5;
        private XRLabel xrLabel11;
        private DetailReportBand detailMedications;
        private DetailBand Detail6;
        private XRLabel xrLabel12;
        private DetailReportBand detailVaccinations;
        private DetailBand Detail7;
        private XRLabel xrLabel13;
        /// <summary>
        /// A ReportHeaderBand prints once at the start of the report or detail report that owns it.
        /// The numeric suffixes alone do not show which report or detail report that is.
        /// </summary>
        private ReportHeaderBand ReportHeader1;
        private ReportHeaderBand ReportHeader;
        private ReportHeaderBand ReportHeader2;
        private ReportHeaderBand ReportHeader3;
        private ReportHeaderBand ReportHeader4;
        private XRLabel xrLabel15;
        /// <summary>
        /// A ReportFooterBand prints once, after the last row of the report or detail report that
        /// owns it.
        /// </summary>
        private ReportFooterBand ReportFooter;
        private ReportHeaderBand ReportHeader5;
        private ReportFooterBand ReportFooter1;
        private ReportFooterBand ReportFooter2;
        private ReportFooterBand ReportFooter3;
        private ReportFooterBand ReportFooter4;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel31;
        private XRLabel xrLabel29;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private XRLabel xrLabel33;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private XRLabel xrLabel36;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel43;
        private XRLabel xrLabel42;
        private XRLabel xrLabel47;
        private XRLabel xrLabel45;
        private XRLabel xrLabel46;
        private XRLabel xrLabel44;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRLabel xrLabel54;
        private XRLabel xrLabel53;
        private XRLabel xrLabel52;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel32;
        /// <summary>
        /// A FormattingRule applies its formatting, such as visibility or colours, to the controls
        /// it is attached to. The formatting takes effect whenever the rule's condition evaluates
        /// true for the current row. The rule's behaviour comes from that condition, not from its
        /// name.
        /// </summary>
        private FormattingRule PermissionNo;
        private FormattingRule PermissionNotNo;
        private FormattingRule ConditionSevere;
        /// <summary>
        /// An XRPageInfo prints page-related information, such as the page number or the current
        /// date, depending on how it is configured.
        /// </summary>
        private XRPageInfo xrPageInfo1;
        private FormattingRule Vaccinated;
        private DetailReportBand DetailReport;
        private DetailBand Detail8;
        private XRLabel xrLabel14;
        private DetailReportBand DetailReport1;
        private DetailBand Detail9;
        private XRLabel xrLabel59;
        private XRLabel xrLabel58;
        private ReportHeaderBand ReportHeader6;
        /// <summary>
        /// An XRControlStyle is a named style that controls refer to, so editing one style changes
        /// every control that uses it.
        /// </summary>
        private XRControlStyle ReportTitles;
        private XRControlStyle TopMarginStyle;
        private XRControlStyle OddRow;
        private XRControlStyle ReportTitle;
        private XRControlStyle CenteredVeryLargeTitle;
        private XRControlStyle ProgramTitle;
        private XRControlStyle GroupTitleA;
        private XRControlStyle GroupTitleB;
        private XRControlStyle GroupHeader1BoldItalic;
        private XRControlStyle GroupHeader1;
        private XRControlStyle GroupHeader4;
        private XRControlStyle GroupText;
        private XRControlStyle GroupHeader2;
        private XRControlStyle GroupHeader3;
        private XRControlStyle TranscriptMainHeaders;
        private XRControlStyle TranscriptSummaryHeaderGrey;
        private XRControlStyle TranscriptSummaryHeaderBlack;
        private XRControlStyle TranscriptSchoolTitle;
        private XRControlStyle FootnoteText;
        private XRControlStyle MiniText;
        private XRControlStyle GroupTextBoldItalic;
        private XRControlStyle GroupTextBold;
        private XRControlStyle GroupHeader3Bold;
        private XRControlStyle GroupHeader3BoldItalic;
        private XRControlStyle GroupHeader4Bold;
        private XRControlStyle GroupHeader4BoldItalic;
        private XRControlStyle TitleVeryLarge;
        private XRControlStyle TitleMedium;
        private XRControlStyle TitleLarge;
        private XRControlStyle GroupTextBigger;
        private XRControlStyle GreyBackground;
        /// <summary>
        /// A GroupHeaderBand prints at the start of each group formed by its group fields. With no
        /// group fields, it prints once before the detail rows.
        /// </summary>
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel61;
        private FormattingRule HideDOBLabelIfDOBEmpty;
        private FormattingRule NoPermissions;
        private XRLabel xrLabel62;
        /// <summary>
        /// Each XRLine draws a straight line on the band that contains it.
        /// </summary>
        private XRLine xrLine1;
        private XRLine xrLine2;
        private XRLine xrLine3;
        private XRLine xrLine4;
        private XRLine xrLine5;
        private XRLine xrLine6;
        private XRLine xrLine7;
        private FormattingRule NoEmergencyContacts;
        private FormattingRule NoMetaData;
        private FormattingRule NoProviders;
        private FormattingRule NoConditions;
        private FormattingRule NoMedications;
        private FormattingRule NoVaccinations;
        private FormattingRule HideBloodTypeIfBloodTypeEmpty;
        private ReportFooterBand ReportFooter6;
        private ReportFooterBand ReportFooter5;
        private XRLabel xrLabel63;
        private XRLabel xrLabel60;
        /// <summary>
        /// A CalculatedField evaluates an expression against each data row and exposes the result
        /// as a bindable field. Labels can then show derived values without extra code.
        /// </summary>
        private CalculatedField calculatedField1;
        private XRLabel xrLabel64;
        private XRLabel xrLabel65;
        private CalculatedField CanPickupDisplay;
        private FormattingRule HideIfNoConditionDetails;
        private XRLabel xrLabel30;
        private XRLabel xrLabel55;
        private XRLabel ContactAddresses;
        /// <summary>
        /// An XRPictureBox shows an image, either from its own content or from a bound data field.
        /// </summary>
        private XRPictureBox xrPictureBox1;
        private FormattingRule SevereCondition;
        private FormattingRule FatalCondition;
        private XRLabel xrLabel1;

        /// <summary>
        /// This getter has no branches and always returns null, so it never yields an
        /// IReportDatasource. Any caller that reads this property must handle a null result.
        /// </summary>
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return null;
            }
        }
    }
}
