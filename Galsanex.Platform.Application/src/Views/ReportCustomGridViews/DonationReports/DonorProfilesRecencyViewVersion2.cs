/*
 * Defines the recency report screen for donor profiles: a grid of per-profile giving figures for a
 * chosen date range next to lifetime totals. The Main state validates the report parameters
 * through DonorProfileRecencyQueryWrapperVersion2 and runs that wrapper to fill the rows only if
 * validation succeeds. Its LayoutCommand value MAINFORM links it to the form built by MainForm.
 * MainForm's toolbar and grid name this class's link and action properties as strings, so those
 * strings must stay in step with the property names. Every getter builds a new configuration
 * object each time it is read.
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
    /// <summary>
    /// Properties marked DataField make up the row shape; NiceName supplies the heading the user
    /// sees and Sortable marks the columns that may be sorted.
    /// </summary>
    public class DonorProfilesRecencyViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// Row key: it has no grid column, but MainForm lists it in DataFields and the Export and
        /// MailMerge links use it by name as their key field.
        /// </summary>
        [DataField]
        public System.Guid DonorProfileID { get; set; }

        [DataField, NiceName("Giving Name"), Sortable]
        public string DonorProfileGivingName { get; set; }

        [DataField, NiceName("Donor Profile Member Types")]
        public string DonorType { get; set; }

        [DataField, NiceName("Members")]
        public string Members { get; set; }

        [DataField, NiceName("Email Address")]
        public string DonorProfileDefaultEmailAddress { get; set; }

        /// <summary>
        /// Held as a string rather than a date value; the DatetimeDisplay attribute asks for the
        /// short date format when it is shown.
        /// </summary>
        [DataField, NiceName("Last Donated On"), DatetimeDisplay(Display = DatetimeDisplayEnum.Short), Sortable]
        public string LastDonatedDate { get; set; }

        [DataField, NiceName("Last Donation Type"), Sortable]
        public string LastDonationType { get; set; }

        [DataField, NiceName("Number of Donations")]
        public int NumberOfDonationsInDateRange { get; set; }

        /// <summary>
        /// The money template names this same property, so renaming it means editing the template
        /// text as well; the same holds for every money column below.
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

        [DataField, NiceName("Lifetime Donations Made")]
        public int NumberOfDonationsLifetime { get; set; }

        [DataField, NiceName("Total Amount Donated"), TemplateColumnDisplay(TemplateText = "{{money AmountDonatedLifetime}}")]
        public decimal AmountDonatedLifetime { get; set; }

        [DataField, NiceName("Average Amount Donated"), TemplateColumnDisplay(TemplateText = "{{money AverageDonationLifetime}}")]
        public decimal AverageDonationLifetime { get; set; }


        /// <summary>
        /// Report entry state. The lambda gets the request values p and returns either the failed
        /// validation result or the rows produced by the wrapper.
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

                        var ds = new DonorProfileRecencyQueryWrapperVersion2();

                        // GetValueOr takes the nested ReportParameters dictionary from p, or a
                        // null dictionary when that key is missing, and the result is wrapped for
                        // validation.
                        var grossIncomeParameter = new ParameterDictionary(p.GetValueOr("ReportParameters", (System.Collections.Generic.Dictionary<string, object>)null));

                        var result = ds.Validate(grossIncomeParameter);

                        // A failed validation result is returned unchanged, so Run is never
                        // reached with parameters the wrapper rejected.
                        if (!result.WasSuccessful) return result;

                        // Run receives the whole value set p, not the wrapped parameter dictionary
                        // that was validated.
                        var resultList = ds.Run(p);

                        return resultList;
                    })
                };
            }
        }

        /// <summary>
        /// Both mailing-label links launch a label report that can take several selected rows; the
        /// third argument is the text shown for each choice, and MainForm groups the two under one
        /// Mailing Labels button.
        /// </summary>
        public ViewLinkConfiguration DonorProfilesRecencyReportByDonorProfileMailingLabels
        {
            get { return ReportActionLibrary.LaunchReportWithMulti("DonorProfilesRecencyReportByDonorProfileMailingLabels", typeof(DonorProfilesRecencyReportByDonorProfileMailingLabels), "One per Donor Profile"); }
        }
        public ViewLinkConfiguration DonorProfilesRecencyReportByDonorProfileMemberMailingLabels
        {
            get { return ReportActionLibrary.LaunchReportWithMulti("DonorProfilesRecencyReportByDonorProfileMemberMailingLabels", typeof(DonorProfilesRecencyReportByDonorProfileMemberMailingLabels), "One per Profile Member"); }
        }

        /// <summary>
        /// Opens DonorProfileView with the EDIT command for the selected row; a double-click on a
        /// grid row also goes here through DoubleClickPropertyName.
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
                    Label = LabelConfiguration.TextAndIcon("Edit Profile", "tw-icon-edit")
                };
            }
        }

        public ViewLinkConfiguration Export
        {
            get
            {

                // Keyed on DonorProfileID. The regular and expensive recency wrappers form the
                // source list, and another expensive-wrapper instance is passed as the last
                // argument; ExportMapView.CreateFor decides how they are used.
                return ExportMapView.CreateFor("Export", "DonorProfileID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                    "ExportDonorProfilesRecencyReport", new System.Collections.Generic.List<IGalsanexDatasource>() { new DonorProfileRecencyQueryWrapperVersion2(), new DonorProfileRecencyExpensiveQueryWrapperVersion2() }, new DonorProfileRecencyExpensiveQueryWrapperVersion2());
            }
        }

        public ViewLinkConfiguration MailMerge
        {
            get
            {

                // Uses the advanced comparison mail merge, keyed on DonorProfileID.
                return new DonorProfileAdvancedComparisonMailMergeVersion2().CreateFor("MailMerge", "DonorProfileID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }

        /// <summary>
        /// Opens the recency email view in its own window; unlike EditDonorProfile it uses the
        /// WithMulti selection setting, so it can act on several selected profiles.
        /// </summary>
        public ViewLinkConfiguration DonorProfileRecencyEmailViewVersion2
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(DonorProfileRecencyEmailViewVersion2),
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
                // LayoutCommand must equal the MAINFORM value in Main. DataFields names the fields
                // the form carries, DonorProfileID included, while only the fields in ColumnSetup
                // become grid columns. The initial sort is on DonorProfileGivingName, one of the
                // Sortable fields. Toolbar entries name properties of this class, so renaming one
                // of those properties means changing its string here too.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",

                    DataFields = new System.Collections.Generic.List<string>
                    {
                        "DonorProfileID",
                        "DonorProfileGivingName",
                        "DonorType",
                        "LastDonatedDate",
                        "LastDonationType",
                        "AmountDonatedInDateRange",
                        "NumberOfDonationsInDateRange",
                        "AverageDonationInDateRange",
                        "AmountPaidInDateRange",
                        "NumberOfDonationsLifetime",
                        "AmountDonatedLifetime",
                        "AverageDonationLifetime"
                    },

                    Label = LabelConfiguration.TextOnly("Donor Profiles Recency Report"),

                    InitialSort = new SortBy {PropertyName = "DonorProfileGivingName"},

                    TopToolbar = new System.Collections.Generic.List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Export"),
                        ToolbarItemConfiguration.Action("MailMerge"),
                        ToolbarItemConfiguration.Action("DonorProfileRecencyEmailViewVersion2"),
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Mailing Labels", "tw-icon-mailing-labels"),
                            "DonorProfilesRecencyReportByDonorProfileMailingLabels", "DonorProfilesRecencyReportByDonorProfileMemberMailingLabels"),
                        ToolbarItemConfiguration.Action("EditDonorProfile"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new System.Collections.Generic.List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Double-clicking a row fires the EditDonorProfile link; each Simple
                            // call takes the column width as its second argument.
                            DoubleClickPropertyName = "EditDonorProfile",
                            ColumnSetup = new System.Collections.Generic.List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonorProfileGivingName", 200),
                                GridColumnConfiguration.Simple("DonorType", 80),
                                GridColumnConfiguration.Simple("LastDonatedDate", 120),
                                GridColumnConfiguration.Simple("LastDonationType", 120),
                                GridColumnConfiguration.Simple("AmountDonatedInDateRange", 120),
                                GridColumnConfiguration.Simple("NumberOfDonationsInDateRange", 120),
                                GridColumnConfiguration.Simple("AverageDonationInDateRange", 120),
                                GridColumnConfiguration.Simple("AmountPaidInDateRange", 120),
                                GridColumnConfiguration.Simple("NumberOfDonationsLifetime", 120),
                                GridColumnConfiguration.Simple("AmountDonatedLifetime", 120),
                                GridColumnConfiguration.Simple("AverageDonationLifetime", 120)
                            }
                        }
                    }
                };
            }
        }

    }
}
