/*
 * Builds a report screen with one row per donor profile, showing donation counts and money totals
 * for a date range, including pledge, matched and responsible amounts. Main parses the
 * ReportParameters entry, validates it through the SYBUNT query wrapper and runs that wrapper only
 * when validation succeeds. The MAINFORM layout is bound to Main by its LayoutCommand and starts
 * sorted by giving name. Its toolbar offers export, mail merge, email, two mailing-label reports
 * and profile editing. Toolbar entries and the grid's double-click name the link properties as
 * strings, so renaming a property means editing those strings too.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// Fields marked DataField make up each report row, and every name in MainForm's DataFields and
    /// grid columns must match one of them exactly.
    /// </summary>
    public class SYBUNTDonorProfileComparisonViewVersion2 : ViewConfiguration
    {
        [DataField]
        public Guid DonorProfileID { get; set; }
        /// <summary>
        /// FilterDescription is declared as a data field, but MainForm does not list it in
        /// DataFields or show it as a grid column.
        /// </summary>
        [DataField]
        public string FilterDescription { get; set; }


        [DataField, NiceName("Donor Profile")]
        public string DonorProfileGivingName { get; set; }
        [DataField, NiceName("Type of Donors")]
        public string DonorType { get; set; }

        /// <summary>
        /// The donation count is an int with no money template, unlike the decimal money fields
        /// below it.
        /// </summary>
        [DataField, NiceName("Number of Donations")]
        public int NumberOfDonationsInDateRange { get; set; }
        /// <summary>
        /// Each money template names its own property, so renaming any of these fields also means
        /// editing its template text.
        /// </summary>
        [DataField, NiceName("Amount Donated"), TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
        public decimal AmountDonatedInDateRange { get; set; }
        /// <summary>
        /// The average comes from the data source; nothing in this class derives it from the count
        /// and the amount.
        /// </summary>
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

        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {

                        // A fresh wrapper is built every time the Main lambda runs.
                        var wrapper = new DonorProfileSYBUNTQueryWrapperVersion2();
                        // A missing ReportParameters entry yields null from GetValueOr, and the
                        // ParameterDictionary is built from that null; Validate then decides
                        // whether the report proceeds.
                        var reportParameters = new ParameterDictionary(p.GetValueOr<Dictionary<string,object>>("ReportParameters",null));
                        var validation = wrapper.Validate(reportParameters);
                        // When validation fails, its result is returned directly as the state's
                        // result and Run is never called.
                        if (!validation.WasSuccessful)
                            return validation;
                        // Run is given the whole parameter object p rather than the dictionary
                        // that was validated.
                        var crits = wrapper.Run(p);
                        return crits;
                    })
                };
            }
        }
        /// <summary>
        /// Both mailing-label links launch a label report type through LaunchReportWithMulti. Their
        /// third arguments, Per Donor Profile and Per Member of Profile, are the texts that tell
        /// the two apart, and the toolbar groups both under one Mailing Labels entry.
        /// </summary>
        public ViewLinkConfiguration DonorProfileSYBUNTByDonorProfileMailingLabels
        {
            get
            {
                return ReportActionLibrary.LaunchReportWithMulti("DonorProfileSYBUNTByDonorProfileMailingLabels", typeof(DonorProfileSYBUNTByDonorProfileMailingLabels), "Per Donor Profile");
            }
        }
        public ViewLinkConfiguration DonorProfileSYBUNTByDonorProfileMemberMailingLabels
        {
            get
            {
                return ReportActionLibrary.LaunchReportWithMulti("DonorProfileSYBUNTByDonorProfileMemberMailingLabels", typeof(DonorProfileSYBUNTByDonorProfileMemberMailingLabels), "Per Member of Profile");
            }
        }
        /// <summary>
        /// Opens DonorProfileView with the EDIT command for the selected row, and the grid's
        /// double-click is routed here too.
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
                // The export is keyed on DonorProfileID and takes both the standard and the
                // expensive SYBUNT wrappers as datasources, plus a separate expensive wrapper as
                // the last argument. It keeps whatever selection rule CreateFor sets.
                return ExportMapView.CreateFor("Export",
                "DonorProfileID",
                LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                "ExportSYBUNTDonorProfileComparison",new List<IGalsanexDatasource>() {new DonorProfileSYBUNTQueryWrapperVersion2(),new DonorProfileSYBUNTExpensiveQueryWrapperVersion2() },
                new DonorProfileSYBUNTExpensiveQueryWrapperVersion2());
            }
        }

        public ViewLinkConfiguration MailMerge
        {
            get
            {
                // The mail-merge link is produced by a separate mail-merge class rather than built
                // inline, and it is keyed on DonorProfileID.
                return new DonorProfileAdvancedComparisonMailMergeVersion2().CreateFor("MailMerge", "DonorProfileID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export"));
            }
        }
        public ViewLinkConfiguration DonorProfileSYBUNTEmailViewVersion2
        {
            get
            {
                // The email view opens in a window and uses the WithMulti variant of the selection
                // rule, which the edit link does not use.
                return new ViewLinkConfiguration
                {
                    Command = "MAIN",
                    ViewName = typeof(DonorProfileSYBUNTEmailViewVersion2),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
                };
            }
        }
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        public LayoutConfiguration MainForm
        {
            get
            {
                // DataFields leaves out FilterDescription, and InitialSort orders rows by giving
                // name when the form opens.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                    {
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
                "AmountResponsibleInDateRange",
                    },
                    Label = LabelConfiguration.TextOnly("Donor Profile SYBUNT Report"),
                    InitialSort = new SortBy { PropertyName = "DonorProfileGivingName" },
                    TopToolbar = new List<ToolbarItemConfiguration> 
                    {
                        ToolbarItemConfiguration.Action("Export"),
                        ToolbarItemConfiguration.Action("MailMerge"),
                        ToolbarItemConfiguration.Action("DonorProfileSYBUNTEmailViewVersion2"), 
                        ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextOnly("Mailing Labels"), 
                            "DonorProfileSYBUNTByDonorProfileMailingLabels", 
                            "DonorProfileSYBUNTByDonorProfileMemberMailingLabels"),
                        ToolbarItemConfiguration.Action("EditDonorProfile"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Double-clicking a row triggers the EditDonorProfile property by
                            // name. The number after each column name is the width passed to
                            // GridColumnConfiguration.Simple.
                            DoubleClickPropertyName = "EditDonorProfile",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonorProfileGivingName",100),
                                GridColumnConfiguration.Simple("DonorType",100),
                                GridColumnConfiguration.Simple("NumberOfDonationsInDateRange",100),
                                GridColumnConfiguration.Simple("AmountDonatedInDateRange",150),
                                GridColumnConfiguration.Simple("AverageDonationInDateRange",120),
                                GridColumnConfiguration.Simple("AmountPaidInDateRange",120),
                                GridColumnConfiguration.Simple("PledgeAmountPaidInDateRange",120),
                                GridColumnConfiguration.Simple("PledgeAmountRemainingInDateRange",120),
                                GridColumnConfiguration.Simple("AmountMatchedInDateRange",120),
                                GridColumnConfiguration.Simple("AmountResponsibleInDateRange",120),
                            }
                        }
                    }
                    
                };
            }
        }
    }
}
