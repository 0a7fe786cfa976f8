/*
 * Defines a donation report view over per-role summary rows. Its properties name and label the
 * columns. Main validates the report parameters and then runs the summary query wrapper, and
 * MainForm lays the returned rows out in a grid. Main and MainForm are joined by the shared layout
 * command "MAINFORM". The form's toolbar refers to the three export links and the close action by
 * the same names their properties carry. Each export link builds its own fresh wrappers, apart
 * from the one Main uses, and keys its output by RoleID.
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
    /// R02_Summary
    /// This report groups donations by role, counting every role of each hard credit donor.
    /// </summary>
    public class R02SummaryViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// Has no display name and is not one of the grid columns, but it stays in the form's data
        /// fields because every export link below uses "RoleID" as its key field.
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
        /// The grid places this count after TotalNumberOfPeopleInRole, because column order comes
        /// from the grid's ColumnSetup and not from the order of these properties.
        /// </summary>
        [DataField]
        [NiceName("Total # In Role That Donated")]
        public int TotalNumberInRoleThatDonated { get; set; }

        [DataField]
        [NiceName("Total # Of People In Role")]
        public int TotalNumberOfPeopleInRole { get; set; }

        /// <summary>
        /// Held as a string, so the view shows the percentage exactly as supplied and does no
        /// arithmetic or rounding on it.
        /// </summary>
        [DataField]
        [NiceName("% Of Role That Gave")]
        public string PercentOfRoleThatGaveFormatted { get; set; }

        [DataField]
        [NiceName("Total # Of Donations By Role")]
        public int TotalNumberOfDonationsByRole { get; set; }

        /// <summary>
        /// The money template text names this same property, so renaming it means editing the
        /// template string too; the same holds for every money column below.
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
        /// The labels of this and the next two percentages say the share is taken over the selected
        /// roles only; like the per-role percentage they are plain strings.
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
        /// State for the "MAIN" command; its LayoutCommand "MAINFORM" is the string that MainForm
        /// declares, which links the rows returned here to that form.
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
                        // A new wrapper is created on every call, so nothing from an earlier run
                        // of the report carries over.
                        R02SummaryQueryWrapperVersion2 w = new R02SummaryQueryWrapperVersion2();
                        // Report inputs come from the "ReportParameters" entry of p; when that
                        // entry is missing, null is handed to the ParameterDictionary constructor
                        // instead of an empty dictionary.
                        ParameterDictionary parameters = new ParameterDictionary(p.GetValueOr<Dictionary<String, Object>>("ReportParameters", null));


                        // Validation sees only the wrapped report parameters, while Run below is
                        // given the whole p.
                        var validationResults = w.Validate(parameters);

                        // On failure the validation result itself is returned in place of rows,
                        // and the query is never run.
                        if (!validationResults.WasSuccessful)
                        {
                            return validationResults;
                        }

                        List<R02SummaryQueryWrapperVersion2> returnValue = w.Run(p);


                        return returnValue;

                    })
                };



            }
        }

        /// <summary>
        /// Every export link passes "RoleID" as its key and gives a new wrapper twice: as the
        /// single datasource in the list and again as the last argument.
        /// </summary>
        public ViewLinkConfiguration ExportSummary
        {
            get
            {

                return ExportMapView.CreateFor("ExportSummary", "RoleID", LabelConfiguration.TextAndIcon(LabelText: "Export Summary", Icon: "tw-icon-export"), "ExportSummary", new List<IGalsanexDatasource>() { new R02SummaryQueryWrapperVersion2() }, new R02SummaryQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Same pattern as ExportSummary, but backed by R02DonorQueryWrapperVersion2 instead of the
        /// summary wrapper.
        /// </summary>
        public ViewLinkConfiguration ExportDonors
        {
            get
            {

                return ExportMapView.CreateFor("ExportDonors", "RoleID", LabelConfiguration.TextAndIcon(LabelText: "Export Donors", Icon: "tw-icon-export"), "ExportDonors", new List<IGalsanexDatasource>() { new R02DonorQueryWrapperVersion2() }, new R02DonorQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Backed by R02DonationQueryWrapperVersion2; the first and fourth arguments repeat the
        /// name the toolbar uses.
        /// </summary>
        public ViewLinkConfiguration ExportDonations
        {
            get
            {

                return ExportMapView.CreateFor("ExportDonations", "RoleID", LabelConfiguration.TextAndIcon(LabelText: "Export Donations", Icon: "tw-icon-export"), "ExportDonations", new List<IGalsanexDatasource>() { new R02DonationQueryWrapperVersion2() }, new R02DonationQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// The toolbar reaches this action through the name "Close".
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
                // DataFields lists every column property, RoleID included, but the grid shows only
                // eight of them. The donation count, both averages, the pledge, matched and
                // responsible amounts, and the responsible-amount share are carried but never
                // displayed. The amount share is placed before the quantity share, the reverse of
                // the property order.
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>()
                            {
                                "RoleID",
                                "RoleTitle", "RolePriority", "TotalNumberInRoleThatDonated", "TotalNumberOfPeopleInRole", "PercentOfRoleThatGaveFormatted", "TotalNumberOfDonationsByRole", "TotalAmountDonatedByRole", "AverageDonatedAmountPerIndividualInRole", "AverageDonatedAmountPerDonation", "PledgeAmountPaid", "PledgeRemainingAmount", "AmountMatched", "AmountResponsible", "PercentOfAllRolesByQuantityFormatted", "PercentOfAllRolesByAmountDonatedFormatted", "PercentOfAllRolesByAmountResponsibleFormatted"

                            },
                    Label = LabelConfiguration.TextOnly("Giving Summary by Role (All Roles of Hard Credit Donors Counted)"),
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("ExportSummary"), ToolbarItemConfiguration.Action("ExportDonors"), ToolbarItemConfiguration.Action("ExportDonations"), ToolbarItemConfiguration.Action("Close") },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration(){ColumnSetup=new List<GridColumnConfiguration>(){GridColumnConfiguration.Simple("RoleTitle",200), GridColumnConfiguration.Simple("RolePriority",60), GridColumnConfiguration.Simple("TotalNumberOfPeopleInRole",100),GridColumnConfiguration.Simple("TotalNumberInRoleThatDonated",100),GridColumnConfiguration.Simple("PercentOfRoleThatGaveFormatted",120), GridColumnConfiguration.Simple("TotalAmountDonatedByRole",120), GridColumnConfiguration.Simple("PercentOfAllRolesByAmountDonatedFormatted",120) , GridColumnConfiguration.Simple("PercentOfAllRolesByQuantityFormatted",150) }}



           }



                };
            }
        }

    }
}
