/*
 * Defines a report view whose data fields describe one summary row per subrole, carrying no role
 * title: counts of people and donors, donation totals and averages, pledge, matched and
 * responsible amounts, and preformatted percentage shares. The Main state validates the report
 * parameters with an S03SummaryQueryWrapperVersion2 before running it, and shares the "MAINFORM"
 * layout command with MainForm. MainForm lists every data field, puts the summary, donor-profile
 * and donation export links and Close on its toolbar by name, and lays out a grid with part of the
 * fields.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
    public class S03SummaryViewVersion2 : ViewConfiguration
    {
        /// <summary>
        /// No NiceName and no grid column; it appears first in DataFields and is the field name
        /// given to every export link.
        /// </summary>
        [DataField]
        public Guid SubRoleID { get; set; }

        [DataField, NiceName("SubRole")]
        public string SubRoleTitle { get; set; }

        [DataField, NiceName("Priority")]
        public int SubRolePriority { get; set; }

		[DataField, NiceName("Total # In SubRole That Donated")]
		public int TotalNumberInSubRoleThatDonated { get; set; }

		[DataField, NiceName("Total # Of People In SubRole")]
		public int TotalNumberOfPeopleInSubRole { get; set; }

		/// <summary>
		/// A string, not a number, so the value reaches the grid already formatted and is shown as
		/// given.
		/// </summary>
		[DataField, NiceName("% Of SubRole That Gave")]
		public string PercentOfSubRoleThatGaveFormatted { get; set; }

		[DataField, NiceName("Total # Of Donations By SubRole")]
		public int TotalNumberOfDonationsBySubRole { get; set; }

		/// <summary>
		/// The money template repeats this property's name, so a rename must be mirrored in the
		/// template text; the decimal amounts that follow work the same way.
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
		/// These shares are strings like the per-subrole percentage above. The responsible share is
		/// listed in DataFields but has no grid column.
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
						var source = new S03SummaryQueryWrapperVersion2();
						// Only the nested "ReportParameters" entry, or null when it is missing, is
						// wrapped for validation; Run below still gets the full set p.
						var param = new ParameterDictionary(p.GetValueOr("ReportParameters",(Dictionary<string, object>)null));
						var methodCheck = source.Validate(param);
						// When validation fails its result is handed back directly and Run is
						// skipped.
						if (!methodCheck.WasSuccessful) return methodCheck;
                        var results = source.Run(p);
                        return results;
                    }),
                };
            }
        }

		public ViewLinkConfiguration ExportSummary => ExportMapView.CreateFor("ExportSummary", "SubRoleID", LabelConfiguration.TextAndIcon("Export Summary", "tw-icon-export"), "ExportSummary", new List<IGalsanexDatasource> { new S03SummaryQueryWrapperVersion2() }, new S03SummaryQueryWrapperVersion2());

		/// <summary>
		/// Uses S03DonorProfileQueryWrapperVersion2 in the datasource list and again as a separate
		/// instance in the last argument. Its toolbar entry is "ExportDonorProfiles", matching this
		/// member's name.
		/// </summary>
		public ViewLinkConfiguration ExportDonorProfiles => ExportMapView.CreateFor("ExportDonorProfiles", "SubRoleID", LabelConfiguration.TextAndIcon("Export Donor Profiles", "tw-icon-export"), "ExportDonorProfiles", new List<IGalsanexDatasource> { new S03DonorProfileQueryWrapperVersion2() }, new S03DonorProfileQueryWrapperVersion2());

		public ViewLinkConfiguration ExportDonations => ExportMapView.CreateFor("ExportDonations", "SubRoleID", LabelConfiguration.TextAndIcon("Export Donations", "tw-icon-export"), "ExportDonations", new List<IGalsanexDatasource> { new S03DonationQueryWrapperVersion2() }, new S03DonationQueryWrapperVersion2());

		public ActionConfiguration Close => ActionLibrary.Close("Close", "Cancel");
        public LayoutConfiguration MainForm
        {
            get
            {
                // The toolbar strings "ExportSummary", "ExportDonorProfiles", "ExportDonations"
                // and "Close" are the names of the members above; renaming any of them means
                // updating its string here.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                    {
                       "SubRoleID",
                       "SubRoleTitle",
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
                    Label = LabelConfiguration.TextOnly("Giving Summary by SubRole (Highest SubRole of Each Member in Donor Profiles Counted)"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
						ToolbarItemConfiguration.Action("ExportSummary"),
						ToolbarItemConfiguration.Action("ExportDonorProfiles"),
						ToolbarItemConfiguration.Action("ExportDonations"),
						ToolbarItemConfiguration.Action("Close"),
					},
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // Eight columns are shown. The people count comes before the donated
                            // count, the reverse of the declaration order. The donation count,
                            // averages, pledge, matched and responsible amounts and the
                            // responsible share stay out of the grid though listed in DataFields.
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
							},
                        }
                    }
                };
            }
        }
    }
}
