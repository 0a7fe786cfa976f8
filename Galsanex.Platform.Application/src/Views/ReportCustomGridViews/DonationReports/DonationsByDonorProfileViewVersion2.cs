/*
 * Builds a report screen that lists donations with their donor profile, donor names, amounts and
 * campaign, fund and appeal titles in one grid. The Main state reads the ReportParameters entry
 * from the incoming parameters and has the report wrapper validate it. Only if validation succeeds
 * does it run the wrapper to produce the rows. The MAINFORM layout is bound to that state by its
 * matching LayoutCommand. Its toolbar and grid name this class's link and action properties as
 * strings, so those strings must change whenever a property is renamed.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;


namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// Each property marked DataField is a field of the report row, and its name must exactly match
    /// the strings that MainForm uses in DataFields and in the grid columns.
    /// </summary>
    public class DonationsByDonorProfileViewVersion2 : ViewConfiguration
    {
        [DataField]
        public Guid DonationID { get; set; }
        [DataField]
        public Guid DonorProfileID { get; set; }

        [DataField, NiceName("Donor Profile Giving Name")]
        public string DonorProfileGivingName { get; set; }
        [DataField, NiceName("Donor First name")]
        public string DonorFirstname { get; set; }
        [DataField, NiceName("Donor Last name")]
        public string DonorLastname { get; set; }
        [DataField, NiceName("Donation Type")]
        public string DonationType { get; set; }
        [DataField, NiceName("Donor Type")]
        public string DonorType { get; set; }


        /// <summary>
        /// Each money template names its own property, so renaming Amount, AmountPaid or
        /// AmountRemaining also means editing the matching template text.
        /// </summary>
        [DataField, NiceName("Amount Donated"),TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }
        [DataField, NiceName("Amount Paid"),TemplateColumnDisplay(TemplateText = "{{money AmountPaid}}")]
        public decimal AmountPaid { get; set; }
        [DataField, NiceName("Amount Remaining"),TemplateColumnDisplay(TemplateText = "{{money AmountRemaining}}")]
        public decimal AmountRemaining { get; set; }
        /// <summary>
        /// DonatedOn is held as a string, and its date handling is declared through the ManagedDate
        /// and full date-time display attributes rather than a DateTime type.
        /// </summary>
        [DataField, ManagedDate, DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
        public string DonatedOn { get; set; }
        [DataField, NiceName("Campaign")]
        public string CampaignTitle { get; set; }
        [DataField, NiceName("Fund")]
        public string FundTitle { get; set; }
        [DataField, NiceName("Appeal")]
        public string AppealTitle { get; set; }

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
                        var wrapper = new DonationsByDonorProfileQueryWrapperVersion2();
                        // If p has no ReportParameters entry, GetValueOr yields null and the
                        // ParameterDictionary is built from that null; Validate then decides
                        // whether the report may run.
                        var reportParameters = new ParameterDictionary(p.GetValueOr<Dictionary<string,object>>("ReportParameters",null));
                        var validation = wrapper.Validate(reportParameters);
                        // A failed validation result is returned as the state's result in place of
                        // rows, and Run is never called.
                        if (!validation.WasSuccessful)
                            return validation;
                        // Run receives the whole parameter object p, not the ParameterDictionary
                        // that was validated.
                        var crits = wrapper.Run(p);
                        return crits;
                    })
                };
            }
        }
        /// <summary>
        /// Opens the donation editor's MAIN command for the selected row, and RequiredAndEnableOn
        /// ties the link to a selection. The grid's double-click is also routed here.
        /// </summary>
        public ViewLinkConfiguration EditDonation
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donation", "tw-icon-edit")
                };
            }
        }
        /// <summary>
        /// Follows the same pattern as EditDonation, but opens DonorProfileView with the EDIT
        /// command.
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

                // The export is keyed on DonationID and gets both the standard and the expensive
                // query wrappers as datasources, with a separate expensive wrapper instance as the
                // last argument.
                var export = ExportMapView.CreateFor("Export",
                "DonationID",
                LabelConfiguration.TextAndIcon("Export", "tw-icon-export"),
                "ExportDonationsByDonorProfileReport", new List<IGalsanexDatasource>() { new DonationsByDonorProfileQueryWrapperVersion2(),new DonationsByDonorProfileExpensiveQueryWrapperVersion2() },
                new DonationsByDonorProfileExpensiveQueryWrapperVersion2());
                // Replaces the selection rule that CreateFor set, so the export uses the
                // SelectAllDonations select-all option.
                export.Selection = SelectionConfiguration.UseSelectAll("SelectAllDonations");
                return export;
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
                // DataFields lists every data property of the class, including DonationID and
                // DonorProfileID, which the grid does not show as columns.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                    {
                "DonationID",
                "DonorProfileID",
                "DonorProfileGivingName",
                "DonorFirstname",
                "DonorLastname",
                "DonationType",
                "DonorType",
                "Amount",
                "AmountPaid",
                "AmountRemaining",
                "DonatedOn",
                "CampaignTitle",
                "FundTitle",
                "AppealTitle",
                    },
                    Label = LabelConfiguration.TextOnly("Donations by Donor Profile Report"),
                    TopToolbar = new List<ToolbarItemConfiguration> 
                    {
                        ToolbarItemConfiguration.Action("Export"),
                        ToolbarItemConfiguration.Action("EditDonation"),
                        ToolbarItemConfiguration.Action("EditDonorProfile"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Double-clicking a row triggers the EditDonation property by name.
                            // The number after each column name is the width passed to
                            // GridColumnConfiguration.Simple.
                            DoubleClickPropertyName = "EditDonation",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonatedOn",80),
                                GridColumnConfiguration.Simple("DonationType",80),
                                GridColumnConfiguration.Simple("DonorFirstname",100),
                                GridColumnConfiguration.Simple("DonorLastname",100),
                                GridColumnConfiguration.Simple("DonorType",80),
                                GridColumnConfiguration.Simple("DonorProfileGivingName",150),
                                GridColumnConfiguration.Simple("Amount",120),
                                GridColumnConfiguration.Simple("AmountPaid",120),
                                GridColumnConfiguration.Simple("AmountRemaining",120),
                                GridColumnConfiguration.Simple("CampaignTitle",120),
                                GridColumnConfiguration.Simple("FundTitle",120),
                                GridColumnConfiguration.Simple("AppealTitle",120),
                            }
                        }
                    }
                };
            }
        }
    }
}
