/*
 * Builds a giving summary report with one row per role: donor and member counts, donation totals,
 * averages, pledge, matched and responsible amounts, and percentages kept as preformatted strings.
 * The MAIN state follows the same pattern as the by-person report: it validates "ReportParameters"
 * with the R01 summary wrapper and returns either the failed result or that wrapper's Run output.
 * The MAINFORM layout shows eight of the fields in a grid, and the toolbar offers three exports
 * keyed on RoleID, each backed by its own wrapper for summaries, donors or donations. Toolbar
 * entries find those link properties by their names as strings.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class R01SummaryViewVersion2 : ViewConfiguration
    {
        #region Properties

        /// <summary>
        /// RoleID is not a grid column but is kept in DataFields, since all three export links name
        /// "RoleID" as their key field.
        /// </summary>
        [DataField]
        public Guid RoleID { get; set; }

        [DataField]
        [NiceName("Role")]
        public String RoleTitle { get; set; }

        [DataField]
        [NiceName("Priority")]
        public int RolePriority { get; set; }

        [DataField]
        [NiceName("Total # In Role That Donated")]
        public int TotalNumberInRoleThatDonated { get; set; }

        [DataField]
        [NiceName("Total # Of People In Role")]
        public int TotalNumberOfPeopleInRole { get; set; }

        /// <summary>
        /// The percentage properties are strings, so nothing in this class computes or rounds them;
        /// the text is shown as it arrives.
        /// </summary>
        [DataField]
        [NiceName("% Of Role That Gave")]
        public string PercentOfRoleThatGaveFormatted { get; set; }

        [DataField]
        [NiceName("Total # Of Donations By Role")]
        public int TotalNumberOfDonationsByRole { get; set; }

        [DataField]
        [NiceName("Total Amount Donated By Role")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalAmountDonatedByRole}}")]
        public decimal TotalAmountDonatedByRole { get; set; }

        /// <summary>
        /// This average and the per-donation one below are delivered with the row; the view does no
        /// division, so a role with zero donors depends entirely on what the wrapper supplies.
        /// </summary>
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
        /// These three share-of-total fields are declared and listed in DataFields, but only the
        /// quantity and amount-donated shares get grid columns.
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

        #endregion

        #region State Configurations

        

        public StateConfiguration Main
        {
            get
            {
                StateConfiguration toReturn = new StateConfiguration();
                toReturn.Command = "MAIN";
                toReturn.LayoutCommand = "MAINFORM";
                // A fresh R01SummaryQueryWrapperVersion2 is created per call, and on failed
                // validation the returned result takes the place of the report data.
                toReturn.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    R01SummaryQueryWrapperVersion2 wrapper = new R01SummaryQueryWrapperVersion2();
                    // The typed null cast sets the type for GetValueOr, so a missing
                    // "ReportParameters" entry gives a null Dictionary to ParameterDictionary.
                    ParameterDictionary parameters = new ParameterDictionary(p.GetValueOr("ReportParameters", (Dictionary<string, object>)null));
                    var result = wrapper.Validate(parameters);
                    if (!result.WasSuccessful)
                        return result;

                    var data = wrapper.Run(p);
                    return data;
                });

                return toReturn;
            }
        }


        #endregion

        #region Links to Other Reports

        public ViewLinkConfiguration ExportSummary
        {
            get
            {
                // The summary export uses the same wrapper type as the MAIN state, both in the
                // datasource list and as the final argument, so it covers the same per-role rows.
                return ExportMapView.CreateFor("ExportSummary", "RoleID", LabelConfiguration.TextAndIcon("Export Summary", "tw-icon-export"), "ExportSummary",
                    new List<IGalsanexDatasource>() { new R01SummaryQueryWrapperVersion2()},
                    new R01SummaryQueryWrapperVersion2());
            }
        }

        public ViewLinkConfiguration ExportDonors
        {
            get
            {
                // Donor rows come from a separate wrapper but are still keyed on "RoleID", which
                // links each exported donor to a role row.
                return ExportMapView.CreateFor("ExportDonors", "RoleID", LabelConfiguration.TextAndIcon("Export Donors", "tw-icon-export"), "ExportDonors",
                    new List<IGalsanexDatasource>() { new R01DonorQueryWrapperVersion2() },
                    new R01DonorQueryWrapperVersion2());
            }
        }


        public ViewLinkConfiguration ExportDonations
        {
            get
            {
                // Donation rows are keyed on "RoleID" in the same way as donors, through their own
                // wrapper.
                return ExportMapView.CreateFor("ExportDonations", "RoleID", LabelConfiguration.TextAndIcon("Export Donations", "tw-icon-export"), "ExportDonations",
                    new List<IGalsanexDatasource>() { new R01DonationQueryWrapperVersion2() },
                    new R01DonationQueryWrapperVersion2());
            }
        }
        #endregion

        #region Actions

        public ActionConfiguration Close
        {
            get
            {
                // "Close" and "Cancel" are passed to the shared ActionLibrary close action; the
                // toolbar finds it through this property's name.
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
                toReturn.DataFields = new List<string>() {
                                    "RoleID", "RoleTitle", "RolePriority", "TotalNumberInRoleThatDonated",
                        "TotalNumberOfPeopleInRole", "PercentOfRoleThatGaveFormatted", "TotalNumberOfDonationsByRole", "TotalAmountDonatedByRole",
                        "AverageDonatedAmountPerIndividualInRole", "AverageDonatedAmountPerDonation", "PledgeAmountPaid",
                        "PledgeRemainingAmount", "AmountMatched","AmountResponsible", "PercentOfAllRolesByQuantityFormatted", "PercentOfAllRolesByAmountDonatedFormatted", "PercentOfAllRolesByAmountResponsibleFormatted" };
                // Only this label text states which donors are counted; any rule like that is
                // applied outside this class.
                toReturn.Label = LabelConfiguration.TextOnly("Giving Summary by Role (Only Highest Role of Hard Credit Donors Counted)");

                // Every string must equal a property name here; unlike the by-person report there
                // is no edit link, so a row can't be opened.
                toReturn.TopToolbar = new List<ToolbarItemConfiguration>() { 
                    ToolbarItemConfiguration.Action("ExportSummary"),
                    ToolbarItemConfiguration.Action("ExportDonors"),
                    ToolbarItemConfiguration.Action("ExportDonations"),
                    ToolbarItemConfiguration.Action("Close"),
                };

                toReturn.Items = new List<LayoutFieldConfiguration>()
                { 
                    new GridConfiguration()
                    {
                        // No DoubleClickPropertyName is set, so double-clicking a row does
                        // nothing, and the columns are ordered differently from DataFields, with
                        // people in role before the donated count.
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("RoleTitle", 200),
                            GridColumnConfiguration.Simple("RolePriority", 60),
                            GridColumnConfiguration.Simple("TotalNumberOfPeopleInRole", 100),
                            GridColumnConfiguration.Simple("TotalNumberInRoleThatDonated", 100),
                            GridColumnConfiguration.Simple("PercentOfRoleThatGaveFormatted", 120),
                            GridColumnConfiguration.Simple("TotalAmountDonatedByRole", 120),
                            GridColumnConfiguration.Simple("PercentOfAllRolesByAmountDonatedFormatted", 120),
                            GridColumnConfiguration.Simple("PercentOfAllRolesByQuantityFormatted", 150)
                        }, 
                    }                 
                };
                return toReturn;
            }
        }

        #endregion
    }
}
