/*
 * Builds a per-person donation report for a date range: one row per donor with counts and money
 * totals, plus links to export, mail merge, email, mailing labels and editing the person. The MAIN
 * state runs a lambda that reads "ReportParameters", validates them with the by-person query
 * wrapper, and returns either the failed validation result or the wrapper's Run output. Its
 * LayoutCommand "MAINFORM" is the same string as MainForm's LayoutCommand, which pairs the state
 * with the grid layout. Toolbar items and the grid's double-click name link and action properties
 * by string, so renaming one of those properties means changing that string too.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class DonationSummaryByPersonViewVersion2 : ViewConfiguration
    {
        #region Properties

        /// <summary>
        /// PersonID has no grid column, but it stays in the form's DataFields because the Export
        /// and MailMerge links name "PersonID" as their key field.
        /// </summary>
        [DataField]
        public Guid PersonID { get; set;}

        [DataField]
        [NiceName("First name")]
        public String DonorFirstname { get; set;}

        [DataField]
        [NiceName("Last name")]
        public String DonorLastname { get; set;}

        [DataField]
        [NiceName("Number of Donations")]
        public int NumberOfDonationsInDateRange { get; set;}

        [DataField]
        [NiceName("Amount Donated")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
        public decimal AmountDonatedInDateRange { get; set; }

        /// <summary>
        /// No calculation happens in this class; the average, like every other total, arrives
        /// ready-made in the row data.
        /// </summary>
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


        #endregion

        #region State Configurations

        

        public StateConfiguration Main
        {
            get
            {
                StateConfiguration toReturn = new StateConfiguration();
                toReturn.Command = "MAIN";
                toReturn.LayoutCommand = "MAINFORM";
                // The lambda is called with the request values p and builds a new wrapper on each
                // call, so no query state is shared between runs.
                toReturn.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    DonationSummaryByPersonQueryWrapperVersion2 wrapper = new DonationSummaryByPersonQueryWrapperVersion2();
                    // The typed null cast sets the type for GetValueOr, so a missing
                    // "ReportParameters" entry gives a null Dictionary to the ParameterDictionary
                    // constructor instead of failing the lookup.
                    ParameterDictionary parameters = new ParameterDictionary(p.GetValueOr("ReportParameters", (Dictionary<string, object>)null));
                    var result = wrapper.Validate(parameters);
                    // On failed validation the validation result itself is returned, and Run is
                    // never reached.
                    if (!result.WasSuccessful)
                        return result;

                    // Run gets the raw request values p, not the ParameterDictionary that was just
                    // validated.
                    var data = wrapper.Run(p);
                    return data;
                });

                return toReturn;
            }
        }

        #endregion
        #region Links to Other Reports

        public ViewLinkConfiguration DonationSummaryByPersonMailingLabels
        {
            get
            {
                // The first argument repeats this property's name, the same string the toolbar
                // uses to find it.
                return ReportActionLibrary.LaunchReportWithMulti("DonationSummaryByPersonMailingLabels", typeof(DonationSummaryByPersonMailingLabels), "Mailing Labels");
            }
        }

        public ViewLinkConfiguration EditPerson
        {
            get
            {
                ViewLinkConfiguration toReturn = new ViewLinkConfiguration();
                toReturn.ViewName = typeof(PersonView);
                toReturn.Command = "EDIT";
                // EditPerson opens PersonView in its EDIT command; the grid's double-click goes
                // through this same link.
                toReturn.Selection = SelectionConfiguration.RequiredAndEnableOn();
                toReturn.Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit");
                return toReturn;
            }
        }



        public ViewLinkConfiguration Export
        {
            get
            {
                // The expensive wrapper is passed twice, once in the datasource list beside the
                // plain wrapper and again as the last argument, while "PersonID" is the key field
                // tying exported rows to grid rows.
                return ExportMapView.CreateFor("Export", "PersonID", LabelConfiguration.TextAndIcon("Export", "tw-icon-export"), "ExportDonationSummaryByPerson",
                    new List<IGalsanexDatasource>() { new DonationSummaryByPersonExpensiveQueryWrapperVersion2(), new DonationSummaryByPersonQueryWrapperVersion2() },
                    new DonationSummaryByPersonExpensiveQueryWrapperVersion2());
            }
        }


        public ViewLinkConfiguration MailMerge
        {
            get
            {
                // A new mail-merge object is built every time the property is read, and it is
                // given the same "PersonID" key field as Export.
                return new DonationSummaryByPersonMailMergeVersion2().CreateFor("MailMerge", "PersonID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }

        public ViewLinkConfiguration DonationSummaryByPersonEmailViewVersion2
        {
            get
            {
                ViewLinkConfiguration toReturn = new ViewLinkConfiguration();
                toReturn.Command = "MAIN";
                toReturn.ViewName = typeof(DonationSummaryByPersonEmailViewVersion2);
                toReturn.Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail");
                // Unlike EditPerson, this link opens the email view in a window and uses the
                // multi-selection variant.
                toReturn.Launch = LaunchConfiguration.Window;
                toReturn.Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti();
                return toReturn;
            }
        }

        #endregion

        #region Actions

        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close","Cancel");
            }
        }

        #endregion

        #region Layout Configurations

        public LayoutConfiguration MainForm
        {
            get
            {
                FormConfiguration toReturn = new FormConfiguration();
                toReturn.LayoutCommand = "MAINFORM";
                // Order here need not match the grid's column order; these names list what the
                // form holds, and ColumnSetup chooses what is shown.
                toReturn.DataFields = new List<string>() {
                                    "PersonID", "DonorFirstname", "DonorLastname", "NumberOfDonationsInDateRange",
                        "AmountDonatedInDateRange", "AverageDonationInDateRange", "AmountPaidInDateRange", "PledgeAmountPaidInDateRange",
                        "PledgeAmountRemainingInDateRange", "AmountMatchedInDateRange", "AmountResponsibleInDateRange"};
                toReturn.Label = LabelConfiguration.TextOnly("Donation Summaries by Person Report");

                // Each string must equal a property name in this class, for example
                // "DonationSummaryByPersonEmailViewVersion2" points to the link property of that
                // name, not to the view type.
                toReturn.TopToolbar = new List<ToolbarItemConfiguration>() { 
                    ToolbarItemConfiguration.Action("Export"),
                    ToolbarItemConfiguration.Action("MailMerge"),
                    ToolbarItemConfiguration.Action("DonationSummaryByPersonEmailViewVersion2"),
                    ToolbarItemConfiguration.Action("DonationSummaryByPersonMailingLabels"),
                    ToolbarItemConfiguration.Action("EditPerson"),
                    ToolbarItemConfiguration.Action("Close")
                };

                toReturn.Items = new List<LayoutFieldConfiguration>()
                { 
                    new GridConfiguration()
                    {
                        // Double-clicking a row runs the EditPerson link, which requires a
                        // selected row.
                        DoubleClickPropertyName = "EditPerson",
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("DonorFirstname", 100),
                            GridColumnConfiguration.Simple("DonorLastname", 100),
                            GridColumnConfiguration.Simple("NumberOfDonationsInDateRange", 100),
                            GridColumnConfiguration.Simple("AmountDonatedInDateRange", 150),
                            GridColumnConfiguration.Simple("AverageDonationInDateRange", 120),
                            GridColumnConfiguration.Simple("AmountPaidInDateRange", 120),
                            GridColumnConfiguration.Simple("PledgeAmountPaidInDateRange", 120),
                            GridColumnConfiguration.Simple("PledgeAmountRemainingInDateRange", 120),
                            GridColumnConfiguration.Simple("AmountMatchedInDateRange", 120),
                            GridColumnConfiguration.Simple("AmountResponsibleInDateRange", 120),

                        }, 
                    }                 
                };
                return toReturn;
            }
        }

        #endregion
    }
}
