/*
 * Builds a donation report view whose rows are per-role totals. Main checks the report parameters
 * with a new R03SummaryQueryWrapperVersion2 and, if they pass, returns the rows that wrapper's Run
 * produces; MainForm then shows them in a grid. The two are joined by the "MAINFORM" layout
 * command. The form's toolbar names the ExportSummary, ExportDonorProfiles and ExportDonations
 * links and the Close action by the strings those properties use. Every export link creates its
 * own wrappers, keys its output by RoleID, and reuses nothing from Main.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;


namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    /// <summary>
    /// R03_Summary
    /// This report groups donations by donor's highest priority role.
    /// Each person can have multiple roles, but only their top one will be used in summary table.
    /// </summary>
    public class R03SummaryViewVersion2 : ViewConfiguration
    {

        /// <summary>
        /// Not labelled and not given a grid column, yet kept in the form's data fields since each
        /// export link below names "RoleID" as its key field.
        /// </summary>
        [DataField]
        public System.Guid RoleID { get; set; }

        [DataField]
        [NiceName("Role")]
        public string RoleTitle { get; set; }

        [DataField]
        [NiceName("Priority")]
        public int RolePriority { get; set; }

        /// <summary>
        /// Shown in the grid after TotalNumberOfPeopleInRole, because the grid's ColumnSetup, not
        /// the order of these properties, decides column order.
        /// </summary>
        [DataField]
        [NiceName("Total # In Role That Donated")]
        public int TotalNumberInRoleThatDonated { get; set; }

        [DataField]
        [NiceName("Total # Of People In Role")]
        public int TotalNumberOfPeopleInRole { get; set; }

        /// <summary>
        /// A string, so the view shows the percentage as given and never recomputes or rounds it.
        /// </summary>
        [DataField]
        [NiceName("% Of Role That Gave")]
        public string PercentOfRoleThatGaveFormatted { get; set; }


        [DataField]
        [NiceName("Total # Of Donations By Role")]
        public int TotalNumberOfDonationsByRole { get; set; }

        /// <summary>
        /// The "{{money ...}}" template repeats the property name, so a rename here and in the
        /// other money columns must be matched in the template text.
        /// </summary>
        [DataField]
        [NiceName("Total Amount Donated By Role")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalAmountDonatedByRole}}")]
        public decimal TotalAmountDonatedByRole { get; set; }

        [DataField]
        [NiceName("Avg Donated Amount Per Individual In Role")]
        [TemplateColumnDisplay(TemplateText = "{{money AverageDonatedAmountPerIndividualInRole}}")]
        public decimal AverageDonatedAmountPerIndividualInRole { get; set; }

        [DataField]
        [NiceName("Avg Donated Amount Per Donation")]
        [TemplateColumnDisplay(TemplateText = "{{money AverageDonatedAmountPerDonation}}")]
        public decimal AverageDonatedAmountPerDonation { get; set; }

        [DataField]
        [NiceName("Pledge Amount Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money PledgeAmountPaid}}")]
        public decimal PledgeAmountPaid { get; set; }

        [DataField]
        [NiceName("Pledge Remaining Amount")]
        [TemplateColumnDisplay(TemplateText = "{{money PledgeRemainingAmount}}")]
        public decimal PledgeRemainingAmount { get; set; }

        [DataField]
        [NiceName("Amount Matched")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountMatched}}")]
        public decimal AmountMatched { get; set; }

        [DataField]
        [NiceName("Amount Responsible")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountResponsible}}")]
        public decimal AmountResponsible { get; set; }

        /// <summary>
        /// This and the next two shares are strings whose labels restrict them to the selected
        /// roles only. Only the quantity and amount-donated shares reach the grid.
        /// </summary>
        [DataField]
        [NiceName("% of Total Donors (selected roles only)")]
        public string PercentOfAllRolesByQuantityFormatted { get; set; }

        [DataField]
        [NiceName("% of Total Amount Donated (selected roles only)")]
        public string PercentOfAllRolesByAmountDonatedFormatted { get; set; }

        [DataField]
        [NiceName("% of Total Amount Responsible (selected roles only)")]
        public string PercentOfAllRolesByAmountResponsibleFormatted { get; set; }












        /// <summary>
        /// The "MAIN" state hands its result to the layout declared with LayoutCommand "MAINFORM",
        /// which is MainForm below.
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
                        // A fresh wrapper per call, so repeated runs share no state.
                        R03SummaryQueryWrapperVersion2 w = new R03SummaryQueryWrapperVersion2();
                        // Reads the "ReportParameters" entry of p; if it is absent, null rather
                        // than an empty dictionary goes to the ParameterDictionary constructor.
                        ParameterDictionary parameters = new ParameterDictionary(p.GetValueOr<Dictionary<String, Object>>("ReportParameters", null));

                        // Only the report parameters are validated; the full p is what Run
                        // receives afterwards.
                        var validationResults = w.Validate(parameters);
                        // A failed check returns the validation result instead of rows, so the
                        // query is skipped entirely.
                        if (!validationResults.WasSuccessful)
                        {
                            return validationResults;
                        }

                        // Rows are typed as the wrapper class itself, and their properties are
                        // read by the names listed in MainForm's DataFields.
                        List<R03SummaryQueryWrapperVersion2> returnValue = w.Run(p);
                        return returnValue;
                    })
                };
            }
        }

        /// <summary>
        /// Each export link gets a new summary wrapper twice, once inside the datasource list and
        /// once as the final argument, and uses "RoleID" as the key.
        /// </summary>
        public ViewLinkConfiguration ExportSummary
        {
            get
            {

                return ExportMapView.CreateFor("ExportSummary", "RoleID", LabelConfiguration.TextAndIcon(LabelText: "Export Summary", Icon: "tw-icon-export"), "ExportSummary", new List<IGalsanexDatasource>() { new R03SummaryQueryWrapperVersion2() }, new R03SummaryQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Backed by R03DonorProfileQueryWrapperVersion2, so it differs from ExportSummary only in
        /// wrapper and name.
        /// </summary>
        public ViewLinkConfiguration ExportDonorProfiles
        {
            get
            {

                return ExportMapView.CreateFor("ExportDonorProfiles", "RoleID", LabelConfiguration.TextAndIcon(LabelText: "Export Donor Profiles", Icon: "tw-icon-export"), "ExportDonorProfiles", new List<IGalsanexDatasource>() { new R03DonorProfileQueryWrapperVersion2() }, new R03DonorProfileQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Uses R03DonationQueryWrapperVersion2, with the name "ExportDonations" given both as the
        /// link name and as the fourth argument.
        /// </summary>
        public ViewLinkConfiguration ExportDonations
        {
            get
            {

                return ExportMapView.CreateFor("ExportDonations", "RoleID", LabelConfiguration.TextAndIcon(LabelText: "Export Donations", Icon: "tw-icon-export"), "ExportDonations", new List<IGalsanexDatasource>() { new R03DonationQueryWrapperVersion2() }, new R03DonationQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Referenced from the toolbar as "Close".
        /// </summary>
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
                // All seventeen column properties are data fields, but the grid shows eight of
                // them. The donation count, the two averages, the pledge, matched and responsible
                // amounts, and the responsible-amount share stay out of view. The amount-donated
                // share is placed before the quantity share, opposite to their property order.
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>()
                            {
                                "RoleID",
                                "RoleTitle", "RolePriority", "TotalNumberInRoleThatDonated", "TotalNumberOfPeopleInRole", "PercentOfRoleThatGaveFormatted", "TotalNumberOfDonationsByRole", "TotalAmountDonatedByRole", "AverageDonatedAmountPerIndividualInRole", "AverageDonatedAmountPerDonation", "PledgeAmountPaid", "PledgeRemainingAmount", "AmountMatched", "AmountResponsible", "PercentOfAllRolesByQuantityFormatted", "PercentOfAllRolesByAmountDonatedFormatted", "PercentOfAllRolesByAmountResponsibleFormatted"

                            },
                    Label = LabelConfiguration.TextOnly("Giving Summary by Role (Highest Role of Each Member in Donor Profiles Counted)"),
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("ExportSummary"), ToolbarItemConfiguration.Action("ExportDonorProfiles"), ToolbarItemConfiguration.Action("ExportDonations"), ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration(){ColumnSetup=new List<GridColumnConfiguration>(){GridColumnConfiguration.Simple("RoleTitle",200), GridColumnConfiguration.Simple("RolePriority",60), GridColumnConfiguration.Simple("TotalNumberOfPeopleInRole",100),GridColumnConfiguration.Simple("TotalNumberInRoleThatDonated",100),GridColumnConfiguration.Simple("PercentOfRoleThatGaveFormatted",120), GridColumnConfiguration.Simple("TotalAmountDonatedByRole",120), GridColumnConfiguration.Simple("PercentOfAllRolesByAmountDonatedFormatted",120) , GridColumnConfiguration.Simple("PercentOfAllRolesByQuantityFormatted",150) }}



           }



                };
            }
        }

    }
}
