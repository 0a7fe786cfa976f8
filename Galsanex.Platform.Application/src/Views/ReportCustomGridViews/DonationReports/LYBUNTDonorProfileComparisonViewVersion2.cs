/*
 * Defines the LYBUNT comparison screen for donor profiles: a grid of per-profile giving figures
 * for a date range, including pledge, matched and responsible amounts. Main validates the
 * ReportParameters through DonorProfileLYBUNTQueryWrapperVersion2 and runs that wrapper only after
 * validation succeeds. Its MAINFORM layout command ties it to the form built in MainForm. The
 * toolbar, the grid double-click and the mailing-label group point at this class's link properties
 * by their names as strings. It is built like the recency view above but has no last-donation or
 * lifetime fields.
 */
#region Using Directives

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Reporting;

#endregion

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class LYBUNTDonorProfileComparisonViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// Row key: it is carried in the form data and used as the key field by Export and
        /// MailMerge, but it has no grid column.
        /// </summary>
        [DataField]
        public System.Guid DonorProfileID { get; set; }

        /// <summary>
        /// Listed in MainForm's DataFields but given no grid column, so it travels with the rows
        /// without being displayed.
        /// </summary>
        [DataField]
        public string FilterDescription { get; set; }

        [DataField, NiceName("Donor Profile")]
        public string DonorProfileGivingName { get; set; }

        [DataField, NiceName("Type of Donors")]
        public string DonorType { get; set; }

        [DataField, NiceName("Number of Donations")]
        public int NumberOfDonationsInDateRange { get; set; }

        /// <summary>
        /// Money columns render through a template that names the property itself, so a rename must
        /// also update the template text.
        /// </summary>
        [DataField, NiceName("Amount Donated"), TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
        public decimal AmountDonatedInDateRange { get; set; }

        [DataField, NiceName("Average Donation"), TemplateColumnDisplay(TemplateText = "{{money AverageDonationInDateRange}}")]
        public decimal AverageDonationInDateRange { get; set; }

        [DataField, NiceName("Amount Paid"), TemplateColumnDisplay(TemplateText = "{{money AmountPaidInDateRange}}")]
        public decimal AmountPaidInDateRange { get; set; }

        [DataField, NiceName("Pledge Amount Paid"), TemplateColumnDisplay(TemplateText = "{{money PledgeAmountPaidInDateRange}}")]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        [DataField, NiceName("Pledge Amount Remaining"), TemplateColumnDisplay(TemplateText = "{{money PledgeAmountRemainingInDateRange}}")]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [DataField, NiceName("Amount Matched"), TemplateColumnDisplay(TemplateText = "{{money AmountMatchedInDateRange}}")]
        public decimal AmountMatchedInDateRange { get; set; }

        [DataField, NiceName("Amount Responsible"), TemplateColumnDisplay(TemplateText = "{{money AmountResponsibleInDateRange}}")]
        public decimal AmountResponsibleInDateRange { get; set; }


        /// <summary>
        /// Same flow as the recency view: wrap the nested ReportParameters, validate them, return a
        /// failed result unchanged, and otherwise return the wrapper's rows.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",

                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {

                        var ds = new DonorProfileLYBUNTQueryWrapperVersion2();

                        // GetValueOr yields a null dictionary when ReportParameters is absent, and
                        // that null is what reaches the ParameterDictionary constructor.
                        var grossIncomeParameter = new ParameterDictionary(p.GetValueOr("ReportParameters", (System.Collections.Generic.Dictionary<string, object>)null));

                        var result = ds.Validate(grossIncomeParameter);

                        // Returning here stops before Run, so the query runs only for parameters
                        // that passed validation.
                        if (!result.WasSuccessful) return result;

                        // The full value set p goes to Run, not the validated parameter
                        // dictionary.
                        var resultList = ds.Run(p);

                        return resultList;
                    })
                };
            }
        }

        /// <summary>
        /// These label links launch the advanced comparison label reports and accept several
        /// selected rows; MainForm groups both under a text-only Mailing Labels button.
        /// </summary>
        public ViewLinkConfiguration DonorProfileAdvancedComparisonByDonorProfileMailingLabels
        {
            get { return ReportActionLibrary.LaunchReportWithMulti("DonorProfileAdvancedComparisonByDonorProfileMailingLabels", typeof(DonorProfileAdvancedComparisonByDonorProfileMailingLabels), "Per Donor Profile"); }
        }
        public ViewLinkConfiguration DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels
        {
            get { return ReportActionLibrary.LaunchReportWithMulti("DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels", typeof(DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels), "Per Member of Profile"); }
        }

        /// <summary>
        /// Target of the grid's double-click; it needs a selected row and opens DonorProfileView
        /// with the EDIT command.
        /// </summary>
        public ViewLinkConfiguration EditDonorProfile
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonorProfileView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit")
                };
            }
        }

        public ViewLinkConfiguration Export
        {
            get
            {

                // The source list holds the regular and expensive LYBUNT wrappers, and another
                // expensive-wrapper instance is passed as the last argument;
                // ExportMapView.CreateFor decides how they are used.
                return ExportMapView.CreateFor("Export", "DonorProfileID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                    "ExportLYBUNTDonorProfileComparison", new System.Collections.Generic.List<IGalsanexDatasource>() { new DonorProfileLYBUNTQueryWrapperVersion2(), new DonorProfileLYBUNTExpensiveQueryWrapperVersion2() }, new DonorProfileLYBUNTExpensiveQueryWrapperVersion2());
            }
        }

        public ViewLinkConfiguration MailMerge
        {
            get
            {

                return new DonorProfileAdvancedComparisonMailMergeVersion2().CreateFor("MailMerge", "DonorProfileID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }

        /// <summary>
        /// Opens the LYBUNT email view in a separate window for the selected profiles, using the
        /// WithMulti selection setting.
        /// </summary>
        public ViewLinkConfiguration DonorProfileLYBUNTEmailViewVersion2
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(DonorProfileLYBUNTEmailViewVersion2),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }

        public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

        public LayoutConfiguration MainForm
        {
            get
            {
                // LayoutCommand must equal Main's MAINFORM. DataFields includes FilterDescription
                // and DonorProfileID along with the displayed figures; ColumnSetup decides which
                // fields appear in the grid and at what width.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",

                    DataFields = new System.Collections.Generic.List<string>
                    {
                        "FilterDescription",
                        "DonorProfileID",
                        "DonorProfileGivingName",
                        "DonorType",
                        "NumberOfDonationsInDateRange",
                        "AmountDonatedInDateRange",
                        "AverageDonationInDateRange",
                        "AmountPaidInDateRange",
                        "PledgeAmountPaidInDateRange",
                        "PledgeAmountRemainingInDateRange",
                        "AmountMatchedInDateRange",
                        "AmountResponsibleInDateRange"
                    },

                    Label = LabelConfiguration.TextOnly("Donor Profile LYBUNT Report"),

                    InitialSort = new SortBy { PropertyName = "GivingName" },

                    TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Export"),
                        ToolbarItemConfiguration.Action("MailMerge"),
                        ToolbarItemConfiguration.Action("DonorProfileLYBUNTEmailViewVersion2"),
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextOnly("Mailing Labels"), "DonorProfileAdvancedComparisonByDonorProfileMailingLabels", "DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels"),
                        ToolbarItemConfiguration.Action("EditDonorProfile"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Double-clicking a row runs the EditDonorProfile link; each Simple
                            // call takes the column width as its second argument.
                            DoubleClickPropertyName = "EditDonorProfile",
                            ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonorProfileGivingName", 100),
                                GridColumnConfiguration.Simple("DonorType", 100),
                                GridColumnConfiguration.Simple("NumberOfDonationsInDateRange", 100),
                                GridColumnConfiguration.Simple("AmountDonatedInDateRange", 150),
                                GridColumnConfiguration.Simple("AverageDonationInDateRange", 120),
                                GridColumnConfiguration.Simple("AmountPaidInDateRange", 120),
                                GridColumnConfiguration.Simple("PledgeAmountPaidInDateRange", 120),
                                GridColumnConfiguration.Simple("PledgeAmountRemainingInDateRange", 120),
                                GridColumnConfiguration.Simple("AmountMatchedInDateRange", 120),
                                GridColumnConfiguration.Simple("AmountResponsibleInDateRange", 120)
                            }
                        }
                    }
                };
            }
        }
    }
}
