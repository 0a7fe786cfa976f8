/*
 * Defines a report screen that lists giving totals per SubRole, binding each [DataField] property
 * to a grid column and a few money columns through "money" templates. When the MAIN state runs, it
 * builds an S04SummaryQueryWrapperVersion2, checks the nested "ReportParameters" with it, and
 * returns either the failed validation or the report rows, which the MAINFORM layout shows. The
 * toolbar and export links find their actions by string names that must match property names in
 * this class. The three export links pass ExportMapView fresh wrapper instances keyed on
 * SubRoleID.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class S04SummaryViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// Row key with no NiceName. The export links pass "SubRoleID" as their key field, and it
        /// is listed in DataFields, but the grid has no column for it.
        /// </summary>
        [DataField]
        public Guid SubRoleID { get; set; }


        [DataField]
        [NiceName("SubRole")]
        public string SubRoleTitle { get; set; }

        [DataField]
        [NiceName("Priority")]
        public int SubRolePriority { get; set; }

        [DataField]
        [NiceName("Total # In SubRole That Donated")]
        public int TotalNumberInSubRoleThatDonated { get; set; }

        [DataField]
        [NiceName("Total # Of People In SubRole")]
        public int TotalNumberOfPeopleInSubRole { get; set; }

        /// <summary>
        /// Held as text rather than a number, so the grid shows whatever formatting the filled
        /// value already carries.
        /// </summary>
        [DataField]
        [NiceName("% Of SubRole That Gave")]
        public string PercentOfSubRoleThatGaveFormatted { get; set; }

        [DataField]
        [NiceName("Total # Of Donations By SubRole")]
        public int TotalNumberOfDonationsBySubRole { get; set; }

        /// <summary>
        /// The template names the property by string, so renaming this property means editing the
        /// TemplateText as well; the same applies to every money column below.
        /// </summary>
        [DataField]
        [NiceName("Total Amount Donated By SubRole")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalAmountDonatedBySubRole}}")]
        public decimal TotalAmountDonatedBySubRole { get; set; }

        [DataField]
        [NiceName("Avg Donated Amount Per Individual In SubRole")]
        [TemplateColumnDisplay(TemplateText = "{{money AverageDonatedAmountPerIndividualInSubRole}}")]
        public decimal AverageDonatedAmountPerIndividualInSubRole { get; set; }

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
        /// Of the three "selected roles only" percentages, only this one and the amount-donated one
        /// get grid columns; the amount-responsible one is reachable only through DataFields.
        /// </summary>
        [DataField]
        [NiceName("% of Total Donors (selected roles only)")]
        public string PercentOfAllSubRolesByQuantityFormatted { get; set; }

        [DataField]
        [NiceName("% of Total Amount Donated (selected roles only)")]
        public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }

        [DataField]
        [NiceName("% of Total Amount Responsible (selected roles only)")]
        public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }

        #region MacroController

        /// <summary>
        /// Command "MAIN" is the entry state, and LayoutCommand "MAINFORM" must equal the
        /// LayoutCommand of MainForm below for the results to render.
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
                        // A new wrapper is built on every call, so no query state carries over
                        // between runs.
                        var datasource = new S04SummaryQueryWrapperVersion2();

                        // Reads the nested dictionary stored under "ReportParameters", with null
                        // as the fallback when the key is absent, and wraps it for validation.
                        var optionsDictionary =  new ParameterDictionary(p.GetValueOr<Dictionary<string,object>>("ReportParameters", null));
                        // Validation runs before Run so that bad options return the validation
                        // result to the caller and no query is executed.
                        var validation = datasource.Validate(optionsDictionary);
                        if (!validation.WasSuccessful)
                            return validation;


                        // Run receives the whole parameter set p, not just the optionsDictionary
                        // that was validated.
                        var report = datasource.Run(p);
                        return report;


                    })
                };
            }
        }

        /// <summary>
        /// The name "ExportSummary" is the toolbar action id and must stay equal to this property's
        /// name. Two separate summary wrapper instances are passed: one inside the list and one as
        /// the last argument.
        /// </summary>
        public ViewLinkConfiguration ExportSummary
        {
            get
            {
                return ExportMapView.CreateFor("ExportSummary", "SubRoleID", LabelConfiguration.TextAndIcon("Export Summary", "tw-icon-export"),
                    "ExportSummary", 
                    new List<IGalsanexDatasource> {new S04SummaryQueryWrapperVersion2() },
                    new S04SummaryQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Same pattern as ExportSummary, but it exports donor-profile rows through
        /// S04DonorProfileQueryWrapperVersion2, still keyed on SubRoleID.
        /// </summary>
        public ViewLinkConfiguration ExportDonorProfiles
        {
            get
            {
                return ExportMapView.CreateFor("ExportDonorProfiles", "SubRoleID", LabelConfiguration.TextAndIcon("Export Donor Profiles", "tw-icon-export"),
                    "ExportDonorProfiles",
                    new List<IGalsanexDatasource> { new S04DonorProfileQueryWrapperVersion2() },
                    new S04DonorProfileQueryWrapperVersion2());
            }
        }

        /// <summary>
        /// Exports donation rows through S04DonationQueryWrapperVersion2, again keyed on SubRoleID.
        /// </summary>
        public ViewLinkConfiguration ExportDonations
        {
            get 
            {
                return ExportMapView.CreateFor("ExportDonations", "SubRoleID", LabelConfiguration.TextAndIcon("Export Donations", "tw-icon-export"),
                    "ExportDonations",
                    new List<IGalsanexDatasource> { new S04DonationQueryWrapperVersion2() },
                    new S04DonationQueryWrapperVersion2());
            }
        }

        public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

        #endregion

        /// <summary>
        /// DataFields lists all seventeen properties so every one is available to the form, while
        /// ColumnSetup below picks which ones are visible.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var layout = new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<String> { "SubRoleID", "SubRoleTitle", "SubRolePriority", "TotalNumberInSubRoleThatDonated", "TotalNumberOfPeopleInSubRole", 
                                                    "PercentOfSubRoleThatGaveFormatted", "TotalNumberOfDonationsBySubRole", "TotalAmountDonatedBySubRole", 
                                                    "AverageDonatedAmountPerIndividualInSubRole", "AverageDonatedAmountPerDonation", "PledgeAmountPaid", "PledgeRemainingAmount", 
                                                    "AmountMatched", "AmountResponsible", "PercentOfAllSubRolesByQuantityFormatted", "PercentOfAllSubRolesByAmountDonatedFormatted", 
                                                    "PercentOfAllSubRolesByAmountResponsibleFormatted",
                    },
                    Label = LabelConfiguration.TextOnly("Giving Summary by SubRole (All SubRoles of All Members in Donor Profile Counted)"),

                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("ExportSummary"),
                        ToolbarItemConfiguration.Action("ExportDonorProfiles"),
                        ToolbarItemConfiguration.Action("ExportDonations"),
                        ToolbarItemConfiguration.Action("Close")
                    },

                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // Only eight columns are shown, in an order different from DataFields:
                            // people in the SubRole come before those who donated. The numbers are
                            // column widths.
                            ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple("SubRoleTitle", 200),
                                    GridColumnConfiguration.Simple("SubRolePriority", 60),
                                    GridColumnConfiguration.Simple("TotalNumberOfPeopleInSubRole", 100),
                                    GridColumnConfiguration.Simple("TotalNumberInSubRoleThatDonated", 100),
                                    GridColumnConfiguration.Simple("PercentOfSubRoleThatGaveFormatted", 120),
                                    GridColumnConfiguration.Simple("PercentOfAllSubRolesByQuantityFormatted", 120),
                                    GridColumnConfiguration.Simple("TotalAmountDonatedBySubRole", 120),
                                    GridColumnConfiguration.Simple("PercentOfAllSubRolesByAmountDonatedFormatted", 150),
                                }
                        }
                    }
                };

                return layout;
            }
        }



    }
}
