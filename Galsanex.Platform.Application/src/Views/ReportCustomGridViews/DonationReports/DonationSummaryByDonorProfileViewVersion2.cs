/*
 * Builds a report screen with one row per donor profile, showing donation counts and money totals.
 * The Main state's lambda creates a query wrapper, reads the report inputs from the incoming
 * parameters, validates them, and returns either the validation results or the rows produced by
 * the wrapper. Main's LayoutCommand "MAINFORM" ties it to the MainForm layout. That layout's
 * toolbar and grid name the action properties below through this.Prop, so each toolbar button and
 * the double-click resolve to one of these properties by name.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// View model whose data-field properties are the columns of each row returned by Main; its
    /// action and layout properties are read as configuration objects, each getter building a new
    /// instance on every call.
    /// </summary>
    public class DonationSummaryByDonorProfileViewVersion2 : ViewConfiguration
    {
        #region Data Fields
        /// <summary>
        /// Carried in every row but not shown as a grid column, because Export and MailMerge use
        /// "DonorProfileID" as their key field.
        /// </summary>
        [DataField]
        public Guid DonorProfileID { get; set; }

        [DataField]
        [NiceName("Donor Profile")]
        public String DonorProfileGivingName { get; set; }

        [DataField]
        [NiceName("Type of Donors")]
        public String DonorType { get; set; }

        [DataField]
        [NiceName("Rank")]
        public Int32 Rank { get; set; }

        [DataField]
        [NiceName("Number of Donations")]
        public Int32 NumberOfDonationsInDateRange { get; set; }

        /// <summary>
        /// The template placeholder names this property directly, so renaming the property also
        /// needs the template text changed; the same holds for each money column below.
        /// </summary>
        [DataField]
        [NiceName("Amount Donated"), TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
        public Decimal AmountDonatedInDateRange { get; set; }

        [DataField]
        [NiceName("Average Donation"),TemplateColumnDisplay(TemplateText="{{money AverageDonationInDateRange}}")]
        public Decimal AverageDonationInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Paid"), TemplateColumnDisplay(TemplateText = "{{money AmountPaidInDateRange}}")]
        public Decimal AmountPaidInDateRange { get; set; }

        [DataField]
        [NiceName("Pledge Amount Paid"), TemplateColumnDisplay(TemplateText = "{{money PledgeAmountPaidInDateRange}}")]
        public Decimal PledgeAmountPaidInDateRange { get; set; }

        [DataField]
        [NiceName("Pledge Amount Remaining"), TemplateColumnDisplay(TemplateText = "{{money PledgeAmountRemainingInDateRange}}")]
        public Decimal PledgeAmountRemainingInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Matched"), TemplateColumnDisplay(TemplateText = "{{money AmountMatchedInDateRange}}")]
        public Decimal AmountMatchedInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Responsible"), TemplateColumnDisplay(TemplateText = "{{money AmountResponsibleInDateRange}}")]
        public Decimal AmountResponsibleInDateRange { get; set; }
        #endregion

        #region State Configurations
        /// <summary>
        /// Entry state: Command "MAIN" is what DonationSummaryByDonorProfileEmailView targets, and
        /// LayoutCommand must equal MainForm's LayoutCommand for the grid to be used.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                var config = new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {                        
                        // A new wrapper is created on each invocation, so no query state carries
                        // over between runs.
                        DonationSummaryByDonorProfileQueryWrapperVersion2 wrapper = new DonationSummaryByDonorProfileQueryWrapperVersion2();
                        
                        // Report inputs arrive nested under the "ReportParameters" key; when that
                        // key is absent the default null is what reaches the ParameterDictionary
                        // constructor.
                        ParameterDictionary parms = new ParameterDictionary(p.GetValueOr<Dictionary<string,object>>("ReportParameters",null));

                        // Validation runs on the extracted inputs before any query, so bad inputs
                        // never reach Run.
                        ValidationResultCollection validationResults = wrapper.Validate(parms);
                        // On failure the lambda returns the validation collection instead of a row
                        // list, so whatever consumes Main must handle both result shapes.
                        if (!validationResults.WasSuccessful)
                            return validationResults;                        

                        // Run receives the full parameter object p, not the validated parms
                        // dictionary.
                        List<DonationSummaryByDonorProfileQueryWrapperVersion2> entities = wrapper.Run(p);

                        return entities;
                    })
                };

                return config;
            }
        }
        #endregion

        #region Action Configurations
        public ViewLinkConfiguration DonationSummaryByDonorProfileMailingLabels
        {
            get
            {
                // The first argument repeats this property's name; the launched report type and
                // the "Per Donor Profile" label distinguish it from the per-member variant below,
                // and both sit under the "Mailing Labels" group in the toolbar.
                return ReportActionLibrary.LaunchReportWithMulti("DonationSummaryByDonorProfileMailingLabels", typeof(DonationSummaryByDonorProfileMailingLabels), "Per Donor Profile");
            }
        }

        public ViewLinkConfiguration DonationSummaryByDonorProfileMemberMailingLabels
        {
            get
            {
                return ReportActionLibrary.LaunchReportWithMulti("DonationSummaryByDonorProfileMemberMailingLabels", typeof(DonationSummaryByDonorProfileMemberMailingLabels), "Per Member of Profile");
            }
        }

        /// <summary>
        /// Requires a selected row before it is enabled; it is also the grid's double-click target.
        /// Unlike EditPerson in the per-person report, it sets no ParameterMapping.
        /// </summary>
        public ViewLinkConfiguration EditDonorProfile
        {
            get
            {
                var config = new ViewLinkConfiguration
                {
                    ViewName = typeof(DonorProfileView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit")
                };

                return config;
            }
        }

        public ViewLinkConfiguration Export
        {
            get
            {
                // Two datasources feed the export; here the expensive wrapper is listed first and
                // the regular wrapper second.
                var dataSource = new DonationSummaryByDonorProfileQueryWrapperVersion2();
                var expensiveDataSource = new DonationSummaryByDonorProfileExpensiveQueryWrapperVersion2();

                // Rows are keyed by "DonorProfileID"; the last argument is a further, separate
                // expensive wrapper instance, not the one placed in the list.
                return ExportMapView.CreateFor("Export", "DonorProfileID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"), "ExportDonationSummaryByDonorProfile", new List<IGalsanexDatasource>() { expensiveDataSource, dataSource }, new DonationSummaryByDonorProfileExpensiveQueryWrapperVersion2());
            }
        }

        public ViewLinkConfiguration MailMerge
        {
            get
            {
                // The mail merge is keyed on "DonorProfileID", the same field the export uses.
                var mailMerge = new DonationSummaryByDonorProfileMailMergeVersion2()
                    .CreateFor("MailMerge", "DonorProfileID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));

                return mailMerge;
            }
        }

        public ViewLinkConfiguration DonationSummaryByDonorProfileEmailView
        {
            get
            {
                // Opens the email view in its own window at its "MAIN" command and allows several
                // selected rows, unlike the edit actions, which use the single-selection
                // RequiredAndEnableOn.
                var config = new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(DonationSummaryByDonorProfileEmailViewVersion2),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };

                return config;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close();
            }
        }
        #endregion

        #region Layout Configurations
        public LayoutConfiguration MainForm
        {
            get
            {
                // DataFields lists what each row carries, which is more than ColumnSetup displays;
                // DonorProfileID is kept here for the actions even though it has no column.
                var layout = new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<String>
                    {
                        this.Prop(m => m.DonorProfileID),
                        this.Prop(m => m.DonorProfileGivingName),
                        this.Prop(m => m.DonorType),
                        this.Prop(m => m.NumberOfDonationsInDateRange),
                        this.Prop(m => m.AmountDonatedInDateRange),
                        this.Prop(m => m.AverageDonationInDateRange),
                        this.Prop(m => m.AmountPaidInDateRange),
                        this.Prop(m => m.PledgeAmountPaidInDateRange),
                        this.Prop(m => m.PledgeAmountRemainingInDateRange),
                        this.Prop(m => m.AmountMatchedInDateRange),
                        this.Prop(m => m.AmountResponsibleInDateRange)
                    },
                    Label = LabelConfiguration.TextOnly("Donation Summary by Donor Profiles"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action(this.Prop(m => m.Export)),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.MailMerge)),
                        ToolbarItemConfiguration.Action(this.Prop(m=> m.DonationSummaryByDonorProfileEmailView)),
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextOnly("Mailing Labels"), new string[]
                        {
                            this.Prop(m=> m.DonationSummaryByDonorProfileMailingLabels),
                            this.Prop(m=>m.DonationSummaryByDonorProfileMemberMailingLabels)
                        }),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.EditDonorProfile)),
                        ToolbarItemConfiguration.Action(this.Prop(m => m.Close))
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Column order and widths in pixels-style units: names and type at
                            // 100, the donated total widest at 150, the other amounts at 120.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple(this.Prop(m=> m.DonorProfileGivingName), 100),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.DonorType), 100),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.NumberOfDonationsInDateRange), 100),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AmountDonatedInDateRange), 150),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AverageDonationInDateRange), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AmountPaidInDateRange), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.PledgeAmountPaidInDateRange), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.PledgeAmountRemainingInDateRange), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AmountMatchedInDateRange), 120),
                                GridColumnConfiguration.Simple(this.Prop(m=> m.AmountResponsibleInDateRange), 120)
                            },
                            DoubleClickPropertyName = this.Prop(m => m.EditDonorProfile)
                        }
                    }
                };

                return layout;
            }
        }
        #endregion
    }
}
