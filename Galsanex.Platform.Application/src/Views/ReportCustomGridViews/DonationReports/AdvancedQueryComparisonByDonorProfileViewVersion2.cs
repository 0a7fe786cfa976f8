/*
 * Builds a report grid comparing each donor profile's giving in a date range with its lifetime
 * giving. The MAIN state takes the "ReportParameters" dictionary from the incoming parameters and
 * validates it with the version-2 comparison query wrapper. It runs that wrapper only when
 * validation succeeds; otherwise the failed validation result becomes the state's result. MainForm
 * shows the rows in a grid and points its toolbar at the link and action properties by their
 * property names as strings, so renaming a property means renaming every string that refers to it.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using DevExpress.Utils;
using Galsanex.Platform.Application.Datasources.ReportWrappers.DonationReports;
using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports
{
	public class AdvancedQueryComparisonByDonorProfileViewVersion2 : ViewConfiguration
	{
		/// <summary>
		/// Has no grid column but is listed in the form's data fields, which keeps it available to
		/// Export and MailMerge, since both name "DonorProfileID" as their key.
		/// </summary>
		[DataField]
		public Guid DonorProfileID { get; set; }

		/// <summary>
		/// Listed among the form's data fields but given no grid column.
		/// </summary>
		[DataField]
		public string FilterDescription { get; set; }

		[DataField]
		[NiceName("Donor Profile")]
		public string DonorProfileGivingName { get; set; }

		[DataField]
		[NiceName("Type of Donors")]
		public string DonorType { get; set; }

		/// <summary>
		/// Held as a string, with the short-date display attribute deciding how it is shown.
		/// </summary>
		[DataField]
		[NiceName("Last Donated Date")]
		[DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.ShortDate)]
		public string LastDonatedDate { get; set; }

		/// <summary>
		/// The money template names this property itself, so renaming the property also means
		/// editing the template text; the other money columns follow the same pattern.
		/// </summary>
		[DataField]
		[NiceName("Last Donation Amount")]
		[TemplateColumnDisplay(TemplateText = "{{money LastDonationAmount}}")]
		public decimal LastDonationAmount { get; set; }

		[DataField]
		[NiceName("Amount Donated in Date Range")]
		[TemplateColumnDisplay(TemplateText = "{{money AmountDonatedInDateRange}}")]
		public decimal AmountDonatedInDateRange { get; set; }

		[DataField]
		[NiceName("Average Donation in Date Range")]
		[TemplateColumnDisplay(TemplateText = "{{money AverageDonationInDateRange}}")]
		public decimal AverageDonationInDateRange { get; set; }

		[DataField]
		[NiceName("Number of Donations in Date Range")]
		public int NumberOfDonationsInDateRange { get; set; }

		[DataField]
		[NiceName("Lifetime Number of Donations")]
		public int NumberOfDonationsLifetime { get; set; }

		[DataField]
		[NiceName("Lifetime Average Amount of Donation")]
		[TemplateColumnDisplay(TemplateText = "{{money AverageDonationLifetime}}")]
		public decimal AverageDonationLifetime { get; set; }

		/// <summary>
		/// MAIN is paired with the "MAINFORM" layout, which must match the LayoutCommand of
		/// MainForm below.
		/// </summary>
		public StateConfiguration Main { get { var state = new StateConfiguration(); state.Command = "MAIN"; state.LayoutCommand = "MAINFORM"; state.Method = MethodConfiguration.LambdaMethod(p =>
		{
			var wrapper = new DonorProfileAdvancedComparisonQueryWrapperVersion2();
			// When "ReportParameters" is absent, null is what is handed to the ParameterDictionary
			// constructor.
			var filters = new ParameterDictionary(p.GetValueOr<Dictionary<string, object>>("ReportParameters", null));
			var validationResult = wrapper.Validate(filters);
			// Returning the failed result here means Run is reached only with filters that passed
			// validation; Run itself receives the full parameter set p, not just the filters.
			if(!validationResult.WasSuccessful)
				return validationResult;
			var runner = wrapper.Run(p);
			return runner;
		}); return state; } }

		/// <summary>
		/// The two mailing-label links share one launch helper and differ only in report type and
		/// label; the toolbar groups both under "Mailing Labels".
		/// </summary>
		public ViewLinkConfiguration DonorProfileAdvancedComparisonByDonorProfileMailingLabels { get { return ReportActionLibrary.LaunchReportWithMulti("DonorProfileAdvancedComparisonByDonorProfileMailingLabels", typeof(Reporting.ReportNew.MailingLabels.DonationReports.DonorProfileAdvancedComparisonByDonorProfileMailingLabels), "Per Donor Profile", null); } }
		public ViewLinkConfiguration DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels { get { return ReportActionLibrary.LaunchReportWithMulti("DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels", typeof(Reporting.ReportNew.MailingLabels.DonationReports.DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels), "Per Member of Profile", null); } }
		/// <summary>
		/// Requires a selected row, and it is also the grid's double-click target through
		/// DoubleClickPropertyName.
		/// </summary>
		public ViewLinkConfiguration EditDonorProfile { get { return new ViewLinkConfiguration()
			{
				ViewName = typeof(DonorProfileView),
				Command = "EDIT",
				Selection = SelectionConfiguration.RequiredAndEnableOn(),
				Label = LabelConfiguration.TextAndIcon("Edit Donor Profile", "tw-icon-edit"),
			}; } }
		/// <summary>
		/// Gives the export both the standard and the expensive query wrappers as sources, and
		/// passes another expensive wrapper as a separate final argument.
		/// </summary>
		public ViewLinkConfiguration Export { get { return 
				ExportMapView.CreateFor("Export", 
                    "DonorProfileID", 
                    LabelConfiguration.TextAndIcon("Advanced Export", "tw-icon-export"),
                    "ExportAdvancedDonorProfileComparison",
                    new List<IGalsanexDatasource>() { new DonorProfileAdvancedComparisonQueryWrapperVersion2(), new DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2() },
                    new DonorProfileAdvancedComparisonExpensiveQueryWrapperVersion2()
				); } }
		public ViewLinkConfiguration MailMerge { get { return new
                DonorProfileAdvancedComparisonMailMergeVersion2().CreateFor("MailMerge", "DonorProfileID", LabelConfiguration.TextAndIcon("Mail Merge", "tw-icon-export")); } }

		/// <summary>
		/// Opens the email view in its own window and uses the WithMulti selection helper, unlike
		/// EditDonorProfile, which uses the helper without that suffix.
		/// </summary>
		public ViewLinkConfiguration DonorProfileAdvancedComparisonEmailView { get
			{
				return new ViewLinkConfiguration()
				{
					Command = "MAIN",
					ViewName = typeof(DonorProfileAdvancedComparisonEmailViewVersion2),
                    Label = LabelConfiguration.TextAndIcon("Send Email", "tw-icon-sendnewemail"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
				};
			} }

		public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

		public LayoutConfiguration MainForm
		{
			get
			{
				// Each toolbar entry is a property name from this class; a name that matches no
				// property would not resolve to its link or action.
				return new FormConfiguration()
				{
					LayoutCommand = "MAINFORM",
					DataFields = new List<string>() { "FilterDescription", "DonorProfileID", "DonorProfileGivingName", "DonorType", "LastDonatedDate", "LastDonationAmount", "NumberOfDonationsInDateRange", "AmountDonatedInDateRange", "AverageDonationInDateRange", "NumberOfDonationsLifetime", "AverageDonationLifetime" },
					Label = LabelConfiguration.TextOnly("Donor Profile Advanced Comparison Report"),
					TopToolbar = new List<ToolbarItemConfiguration>()
					{
						ToolbarItemConfiguration.Action("Export"),
						ToolbarItemConfiguration.Action("MailMerge"),
						ToolbarItemConfiguration.Action("DonorProfileAdvancedComparisonEmailView"),
						ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextOnly("Mailing Labels"), new string[]{
							"DonorProfileAdvancedComparisonByDonorProfileMailingLabels",
							"DonorProfileAdvancedComparisonByDonorProfileMemberMailingLabels",
						}),
						ToolbarItemConfiguration.Action("EditDonorProfile"),
						ToolbarItemConfiguration.Action("Close"),
					},
					Items = new List<LayoutFieldConfiguration>()
					{
						new GridConfiguration()
						{
							// Columns appear in this order with the given widths;
							// FilterDescription and DonorProfileID are data fields with no column.
							ColumnSetup = new List<GridColumnConfiguration>()
							{
								GridColumnConfiguration.Simple("DonorProfileGivingName", 100),
								GridColumnConfiguration.Simple("DonorType", 100),
								GridColumnConfiguration.Simple("LastDonatedDate", 100),
								GridColumnConfiguration.Simple("LastDonationAmount", 100),
								GridColumnConfiguration.Simple("NumberOfDonationsInDateRange", 100),
								GridColumnConfiguration.Simple("AmountDonatedInDateRange", 150),
								GridColumnConfiguration.Simple("AverageDonationInDateRange", 120),
								GridColumnConfiguration.Simple("NumberOfDonationsLifetime", 120),
								GridColumnConfiguration.Simple("AverageDonationLifetime", 120),
							},
							DoubleClickPropertyName = "EditDonorProfile",
						},
					},
				};
			}
		}
	}
}
