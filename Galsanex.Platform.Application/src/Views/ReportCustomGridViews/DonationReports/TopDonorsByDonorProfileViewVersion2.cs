/*
 * Defines the Top Donors by Donor Profile report screen, one grid row per donor profile, initially
 * sorted by Rank. The MAIN state validates the nested "ReportParameters" with
 * TopDonorsByDonorProfileQueryWrapperVersion2Simple and then runs that same wrapper to fill the
 * grid. Toolbar buttons and the grid double-click refer to the link properties by name; those
 * links open exports, a mail merge, an email window, two mailing-label reports, and the donor
 * profile editor. The export passes both the Complex and the Simple wrapper, while the on-screen
 * data comes only from the Simple one.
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
    public class TopDonorsByDonorProfileViewVersion2 : ViewConfiguration
    {
        
        /// <summary>
        /// Row key. Export and MailMerge use "DonorProfileID" as their key field. It is in
        /// DataFields but has no grid column.
        /// </summary>
        [DataField]
        public Guid DonorProfileID { get; set; }

        [DataField]
        [NiceName("Donor Profile")]
        public string DonorProfileGivingName { get; set; }

        [DataField]
        [NiceName("Type of Donors")]
        public string DonorType { get; set; }

        /// <summary>
        /// MainForm's InitialSort uses this property by name, so rows first appear in Rank order.
        /// </summary>
        [DataField]
        [NiceName("Rank")]
        public int Rank { get; set; }

        [DataField]
        [NiceName("Number of Donations")]
        public int NumberOfDonationsInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Donated")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
        public decimal AmountDonatedInDateRange { get; set; }

        [DataField]
        [NiceName("Average Donation")]
        [TemplateColumnDisplay(TemplateText = "{{money AverageDonationInDateRange}}")]
        public decimal AverageDonationInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountPaidInDateRange}}")]
        public decimal AmountPaidInDateRange { get; set; }

        [DataField]
        [NiceName("Pledge Amount Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money PledgeAmountPaidInDateRange}}")]
        public decimal PledgeAmountPaidInDateRange { get; set; }

        [DataField]
        [NiceName("Pledge Amount Remaining")]
        [TemplateColumnDisplay(TemplateText = "{{money PledgeAmountRemainingInDateRange}}")]
        public decimal PledgeAmountRemainingInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Matched")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountMatchedInDateRange}}")]
        public decimal AmountMatchedInDateRange { get; set; }

        [DataField]
        [NiceName("Amount Responsible")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountResponsibleInDateRange}}")]
        public decimal AmountResponsibleInDateRange { get; set; }

        #region MacroController

        /// <summary>
        /// "MAIN" with LayoutCommand "MAINFORM" ties this state to the MainForm layout below.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The Simple wrapper feeds the grid. Export uses the Complex wrapper as
                        // its main datasource.
                        var datasource = new TopDonorsByDonorProfileQueryWrapperVersion2Simple();

                        // Takes the nested "ReportParameters" dictionary, falling back to null
                        // when the key is absent.
                        var optionsDictionary = new ParameterDictionary(p.GetValueOr<Dictionary<string,object>>("ReportParameters", null));
                        var validation = datasource.Validate(optionsDictionary);
                        // If validation fails, the validation result is returned to the caller and
                        // Run is never called.
                        if (!validation.WasSuccessful)
                            return validation;

                        // Run gets the full parameter set p, not only the validated options.
                        var report = datasource.Run(p);
                        return report;
                    })
                };
            }
        }

        /// <summary>
        /// Opens the mailing-label report type named here through LaunchReportWithMulti. The
        /// toolbar groups this one and the per-member variant under a single "Mailing Labels" menu
        /// by property name.
        /// </summary>
        public ViewLinkConfiguration TopDonorsByDonorProfilesReportMailingLabels
        {
            get
            {
                
                var result = ReportActionLibrary.LaunchReportWithMulti("TopDonorsByDonorProfilesReportMailingLabels",
                typeof(Platform.Application.Reporting.ReportNew.MailingLabels.DonationReports.TopDonorsByDonorProfilesReportMailingLabels), "Per Donor Profile", null);
                
                return result;
            }
        }

        /// <summary>
        /// Same launch as the per-profile labels, but it uses the per-member label report type.
        /// </summary>
        public ViewLinkConfiguration TopDonorsByDonorProfileMembersReportMailingLabels
        {
            get
            {
                
                var result = ReportActionLibrary.LaunchReportWithMulti("TopDonorsByDonorProfileMembersReportMailingLabels", 
                typeof(Platform.Application.Reporting.ReportNew.MailingLabels.DonationReports.TopDonorsByDonorProfileMembersReportMailingLabels), "Per Member of Profile", null);
                
                return result;
            }
        }

        /// <summary>
        /// Opens DonorProfileView with the EDIT command and needs a selected row. The grid
        /// double-click is also routed here by the name "EditDonorProfile".
        /// </summary>
        public ViewLinkConfiguration EditDonorProfile
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonorProfileView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit")
                };
            }
        }

        /// <summary>
        /// Both the Complex and the Simple wrapper are listed, and a separate Complex instance is
        /// passed as the last argument. The export can therefore include data beyond what the
        /// grid's Simple wrapper shows.
        /// </summary>
        public ViewLinkConfiguration Export
        {
            get
            {
                return ExportMapView.CreateFor("Export", "DonorProfileID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                        "ExportTopDonorProfilesReport",
                        new List<IGalsanexDatasource> { new TopDonorsByDonorProfileQueryWrapperVersion2Complex(), new TopDonorsByDonorProfileQueryWrapperVersion2Simple() },
                        new TopDonorsByDonorProfileQueryWrapperVersion2Complex());
            }
        }

        /// <summary>
        /// The mail-merge setup is delegated to a new TopDonorsByDonorProfileMailMergeVersion2,
        /// keyed on DonorProfileID.
        /// </summary>
        public ViewLinkConfiguration MailMerge
        {
            get
            {
                var mailMergeView = new TopDonorsByDonorProfileMailMergeVersion2();

                return mailMergeView.CreateFor("MailMerge", "DonorProfileID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }

        /// <summary>
        /// The property name doubles as the toolbar action id. It opens the email view in its own
        /// window, enabled when one or more rows are selected.
        /// </summary>
        public ViewLinkConfiguration TopDonorsByDonorProfileEmailViewVersion2
        {
            get
            {
                var action = new ViewLinkConfiguration()
                {
                    Command = "MAIN",
                    ViewName = typeof(TopDonorsByDonorProfileEmailViewVersion2),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                };

                return action;
            }
        }

        public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

        #endregion


        /// <summary>
        /// Every field except DonorProfileID is in both DataFields and the grid, so the key stays
        /// hidden but is still there for the selection-based links.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<String> { "DonorProfileID", "DonorProfileGivingName", "DonorType", "Rank", "NumberOfDonationsInDateRange", "AmountDonatedInDateRange", 
                                                    "AverageDonationInDateRange", "AmountPaidInDateRange", "PledgeAmountPaidInDateRange", "PledgeAmountRemainingInDateRange", 
                                                    "AmountMatchedInDateRange", "AmountResponsibleInDateRange"},
                    Label = LabelConfiguration.TextOnly("Top Donors by Donor Profiles Report"),
                    InitialSort = new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "Rank" },

                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Export"),
                        ToolbarItemConfiguration.Action("MailMerge"),
                        ToolbarItemConfiguration.Action("TopDonorsByDonorProfileEmailViewVersion2"),
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextOnly("Mailing Labels"), "TopDonorsByDonorProfilesReportMailingLabels", "TopDonorsByDonorProfileMembersReportMailingLabels"),
                        ToolbarItemConfiguration.Action("EditDonorProfile"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Names the EditDonorProfile property, so double-clicking a row acts
                            // like that toolbar button.
                            DoubleClickPropertyName = "EditDonorProfile",
                            ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("Rank", 50),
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

                return layout;
            }
        }
    }
}
