/*
 * Defines a report view whose data fields describe one summary row per subrole: people and donor
 * counts, donation totals and averages, pledge, matched and responsible amounts, and preformatted
 * percentage shares. The Main state builds an S02SummaryQueryWrapperVersion2, validates the report
 * parameters and runs the query. Its LayoutCommand "MAINFORM" ties it to the MainForm layout.
 * MainForm lists every data field, puts the three export links and Close on its toolbar by name,
 * and shows a grid with a subset of the fields.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class S02SummaryViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// Has no NiceName and no grid column, but it is the first entry in MainForm's DataFields
        /// and the field name passed to each export link.
        /// </summary>
        [DataField]
        public Guid SubRoleID { get; set; }

        [DataField, NiceName("SubRole")]
        public string SubRoleTitle { get; set; }

        [DataField, NiceName("Priority")]
        public int SubRolePriority { get; set; }

        [DataField, NiceName("Role")]
        public string RoleTitle { get; set; }

		[DataField, NiceName("Total # In SubRole That Donated")]
		public int TotalNumberInSubRoleThatDonated { get; set; }

		[DataField, NiceName("Total # Of People In SubRole")]
		public int TotalNumberOfPeopleInSubRole { get; set; }

		/// <summary>
		/// Holds an already formatted string rather than a number, so the grid shows this share as
		/// text exactly as supplied.
		/// </summary>
		[DataField, NiceName("% Of SubRole That Gave")]
		public string PercentOfSubRoleThatGaveFormatted { get; set; }

		[DataField, NiceName("Total # Of Donations By SubRole")]
		public int TotalNumberOfDonationsBySubRole { get; set; }

		/// <summary>
		/// The template names this same property inside the money helper, so renaming the property
		/// means changing the template text too; the other decimal amounts below follow the same
		/// pattern.
		/// </summary>
		[DataField, NiceName("Total Amount Donated By SubRole"), TemplateColumnDisplay(TemplateText = "{{money TotalAmountDonatedBySubRole}}")]
		public decimal TotalAmountDonatedBySubRole { get; set; }

		[DataField, NiceName("Avg Donated Amount Per Individual In SubRole"), TemplateColumnDisplay(TemplateText = "{{money AverageDonatedAmountPerIndividualInSubRole}}")]
		public decimal AverageDonatedAmountPerIndividualInSubRole { get; set; }
		[DataField, NiceName("Avg Donated Amount Per Donation"), TemplateColumnDisplay(TemplateText = "{{money AverageDonatedAmountPerDonation}}")]
		public decimal AverageDonatedAmountPerDonation { get; set; }


		[DataField, NiceName("Pledge Amount Paid"), TemplateColumnDisplay(TemplateText = "{{money PledgeAmountPaid}}")]
		public decimal PledgeAmountPaid { get; set; }

		[DataField, NiceName("Pledge Remaining Amount"), TemplateColumnDisplay(TemplateText = "{{money PledgeRemainingAmount}}")]
		public decimal PledgeRemainingAmount { get; set; }

		[DataField, NiceName("Amount Matched"), TemplateColumnDisplay(TemplateText = "{{money AmountMatched}}")]
		public decimal AmountMatched { get; set; }

		[DataField, NiceName("Amount Responsible"), TemplateColumnDisplay(TemplateText = "{{money AmountResponsible}}")]
		public decimal AmountResponsible { get; set; }



		/// <summary>
		/// Like the per-subrole percentage above, these three shares are preformatted strings. Only
		/// the quantity and amount-donated shares become grid columns.
		/// </summary>
		[DataField, NiceName("% of Total Donors (selected roles only)")]
		public string PercentOfAllSubRolesByQuantityFormatted { get; set; }

		[DataField, NiceName("% of Total Amount Donated (selected roles only)")]
		public string PercentOfAllSubRolesByAmountDonatedFormatted { get; set; }

		[DataField, NiceName("% of Total Amount Responsible (selected roles only)")]
		public string PercentOfAllSubRolesByAmountResponsibleFormatted { get; set; }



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
						var source = new S02SummaryQueryWrapperVersion2();
						// Validation sees only the nested "ReportParameters" dictionary, with null
						// as the fallback when that key is absent, while Run below receives the
						// whole parameter set p.
						var param = new ParameterDictionary(p.GetValueOr("ReportParameters",(Dictionary<string, object>)null));
						var methodCheck = source.Validate(param);
						// A failed validation result is returned as the state's result, so the
						// query is not run.
						if (!methodCheck.WasSuccessful) return methodCheck;
                        var results = source.Run(p);
                        return results;
                    }),
                };
            }
        }

		/// <summary>
		/// Each export link builds two separate wrapper instances, one inside the datasource list
		/// and one as the last argument. It passes its own name both as the first and as the fourth
		/// argument.
		/// </summary>
		public ViewLinkConfiguration ExportSummary => ExportMapView.CreateFor("ExportSummary", "SubRoleID", LabelConfiguration.TextAndIcon("Export Summary", "tw-icon-export"), "ExportSummary", new List<IGalsanexDatasource> { new S02SummaryQueryWrapperVersion2() }, new S02SummaryQueryWrapperVersion2());

		public ViewLinkConfiguration ExportDonors => ExportMapView.CreateFor("ExportDonors", "SubRoleID", LabelConfiguration.TextAndIcon("Export Donors", "tw-icon-export"), "ExportDonors", new List<IGalsanexDatasource> { new S02DonorQueryWrapperVersion2() }, new S02DonorQueryWrapperVersion2());

		public ViewLinkConfiguration ExportDonations => ExportMapView.CreateFor("ExportDonations", "SubRoleID", LabelConfiguration.TextAndIcon("Export Donations", "tw-icon-export"), "ExportDonations", new List<IGalsanexDatasource> { new S02DonationQueryWrapperVersion2() }, new S02DonationQueryWrapperVersion2());

		/// <summary>
		/// The string "Close" here matches the toolbar entry Action("Close") in MainForm.
		/// </summary>
		public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");
        public LayoutConfiguration MainForm
        {
            get
            {
                // The toolbar refers to actions by the strings "ExportSummary", "ExportDonors",
                // "ExportDonations" and "Close", which are the names of the members above; keep
                // them in step when renaming.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                    {
                       "SubRoleID",
                       "SubRoleTitle",
                       "RoleTitle",
					   "SubRolePriority",
					   "TotalNumberInSubRoleThatDonated",
					   "TotalNumberOfPeopleInSubRole",
					   "PercentOfSubRoleThatGaveFormatted",
					   "TotalNumberOfDonationsBySubRole",
					   "TotalAmountDonatedBySubRole",
					   "AverageDonatedAmountPerIndividualInSubRole",
					   "AverageDonatedAmountPerDonation",
					   "PledgeAmountPaid",
					   "PledgeRemainingAmount",
					   "AmountMatched",
					   "AmountResponsible",
					   "PercentOfAllSubRolesByQuantityFormatted",
					   "PercentOfAllSubRolesByAmountDonatedFormatted",
					   "PercentOfAllSubRolesByAmountResponsibleFormatted",
					},
                    Label = LabelConfiguration.TextOnly("Giving Summary by SubRole (All SubRole of Hard Credit Donors Counted)"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
						ToolbarItemConfiguration.Action("ExportSummary"),
						ToolbarItemConfiguration.Action("ExportDonors"),
						ToolbarItemConfiguration.Action("ExportDonations"),
						ToolbarItemConfiguration.Action("Close"),
					},
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // The grid shows nine of the data fields, with the people-in-subrole
                            // count placed before the donated count, unlike the declaration order.
                            // The donation count, both averages, the pledge, matched and
                            // responsible amounts and the responsible share are in DataFields but
                            // get no column.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("SubRoleTitle", 200),
								GridColumnConfiguration.Simple("RoleTitle",150),
								GridColumnConfiguration.Simple("SubRolePriority", 60),
								GridColumnConfiguration.Simple("TotalNumberOfPeopleInSubRole", 100),
								GridColumnConfiguration.Simple("TotalNumberInSubRoleThatDonated", 100),
								GridColumnConfiguration.Simple("PercentOfSubRoleThatGaveFormatted", 120),
								GridColumnConfiguration.Simple("PercentOfAllSubRolesByQuantityFormatted", 120),
								GridColumnConfiguration.Simple("TotalAmountDonatedBySubRole", 120),
								GridColumnConfiguration.Simple("PercentOfAllSubRolesByAmountDonatedFormatted", 150),
							},
                        }
                    }
                };
            }
        }
    }
}
