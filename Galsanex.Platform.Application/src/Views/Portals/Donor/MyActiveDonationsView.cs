/*
 * Lists the logged-in donor's active donations in a read-only grid and lets the donor open one.
 * The Main state calls DonorPortal.App.GetActiveDonationsForLoggedIn and shows the layout whose
 * LayoutCommand is "MAINFORM". Each returned row carries its own EditCommand and EditViewName,
 * which the View link reads to decide what opens. Double-clicking a row runs the same link.
 * Toolbar picklists filter the list by donation type and by campaign. The VIEWDONATIONFORM,
 * VIEWRECURFORM and CHANGEFORM layouts are also declared here, and the last two have no items.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views.Portals.Donor
{
	public class MyActiveDonationsView : ViewConfiguration
	{
		[DataField] public Guid ParentID { get; set; }
		[DataField] public int ParentSystemClassID { get; set; }
		[DataField] public string Type { get; set; }

		[DataField]
		[DoNotEncode]
		[NiceName("Schedule")]
		public string Description { get; set; }

		[DataField]
		[DoNotEncode]
		[NiceName("Payment")]
		public string PaymentDescription { get; set; }

		[DataField] public string Progress { get; set; }

		[DataField]
		[Sortable]
		[TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
		public decimal Amount { get; set; }

		/// <summary>
		/// Overdue has no grid column of its own. The NextPaymentDate and NextPaymentAmount
		/// templates read it to decide whether their cell is styled red and bold.
		/// </summary>
		[DataField] public bool Overdue { get; set; }

		[DataField]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateOnly)]
		[NiceName("Last Payment<br>Date")]
		[Sortable]
		public string LastPaymentDate { get; set; }

		[DataField]
		[TemplateColumnDisplay(TemplateText = "{{money LastPaymentAmount}}")]
		[NiceName("Last Payment<br>Amount")]
		public decimal? LastPaymentAmount { get; set; }

		/// <summary>
		/// The template wraps the date, formatted as m/d/Y, in a span. The red bold style attribute
		/// is emitted only when Overdue equals true, so an overdue row's next date stands out and
		/// any other row renders plain.
		/// </summary>
		[DataField]
		[NiceName("Next Payment<br>Date")]
		[Sortable]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText = "<span{{#equal Overdue true}} style=\"color:red;font-weight:bold;\"{{/equal}}>{{date NextPaymentDate 'm/d/Y'}}</span>")]
		public string NextPaymentDate { get; set; }

		[DataField]
		[TemplateColumnDisplay(TemplateText = "<span{{#equal Overdue true}} style=\"color:red;font-weight:bold;\"{{/equal}}>{{money NextPaymentAmount}}</span>")]
		[NiceName("Next Payment<br>Amount")]
		public decimal? NextPaymentAmount { get; set; }

		/// <summary>
		/// These two fields are set per row and read by name through the View link, so different
		/// rows can open different views or commands.
		/// </summary>
		[DataField] public string EditCommand { get; set; }
		[DataField] public string EditViewName { get; set; }

		[DataField] [NiceName("Campaign")] public string DonationCampaignTitle { get; set; }

		[DataField]
		[ManagedDate]
		[NiceName("Donated On")]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateOnly)]
		public string StartedOnDate { get; set; }

		public StateConfiguration Main
		{
			// LayoutCommand "MAINFORM" has to match MainForm's LayoutCommand string, or the loaded
			// data has no layout to show.
			get { return new StateConfiguration {Command = "MAIN", LayoutCommand = "MAINFORM", Method = MethodConfiguration.MethodInvoke(typeof (DonorPortal.App), "GetActiveDonationsForLoggedIn"), OperatingOnTypes = new List<Type> {typeof (Donation)}}; }
		}

		public ViewLinkConfiguration View
		{
			get
			{
				// The link takes its command and view name from the selected row's EditCommand and
				// EditViewName values, and it needs a selection to be enabled.
				return new ViewLinkConfiguration()
					   {
						   GetCommandFromPropertyName = "EditCommand",
						   GetViewNameFromPropertyName = "EditViewName",
						   Selection = SelectionConfiguration.RequiredAndEnableOn(),
						   Label = LabelConfiguration.TextAndIcon("View", "tw-icon-edit")
					   };
			}
		}

		public LayoutConfiguration MainForm
		{
			get
			{
				return new FormConfiguration
					   {
						   LayoutCommand = "MAINFORM",
						   DataFields = new List<string> {"ParentID", "ParentSystemClassID", "Amount", "Description", "Type", "LastPaymentDate", "LastPaymentAmount", "NextPaymentDate", "NextPaymentAmount", "EditViewName", "EditCommand", "DonationCampaignTitle", "StartedOnDate", "PaymentDescription", "Overdue", "Progress"},
						   ListenForDataChanges = true,
						   InitialSort = new SortBy {PropertyName = "NextPaymentDate", Direction = SortDirection.Ascending},
						   TopToolbar = new List<ToolbarItemConfiguration> {ToolbarItemConfiguration.Action("View"), ToolbarItemConfiguration.Picklist(typeof (MyActiveDonationsTypeFilterPickList), "DonationTypeFilter", PrimitiveType.Enum, "By Type of Donation", 100, true, true, true, true), ToolbarItemConfiguration.Picklist(typeof (DonationCampaignForMyActiveDonationsFilterPickList), "DonationCampaignID", PrimitiveType.Guid, "By Campaign", 100, true, false, true, true)},
						   Items = new List<LayoutFieldConfiguration>
								   {
									   new GridConfiguration
									   {
										   // Checkmarks are hidden, so a row is chosen by clicking
										   // it. A double-click runs the "View" link on that row.
										   HideCheckmarks = true,
										   DoubleClickPropertyName = "View",
										   ColumnSetup = new List<GridColumnConfiguration>
														 {
															 GridColumnConfiguration.Simple("NextPaymentDate", 90),
															 GridColumnConfiguration.Simple("NextPaymentAmount", 90),
															 GridColumnConfiguration.Simple("PaymentDescription", 160),
															 GridColumnConfiguration.Simple("Type", 80),
															 GridColumnConfiguration.Simple("Progress", 120),
															 GridColumnConfiguration.Simple("Description", 200),
															 GridColumnConfiguration.Simple("LastPaymentDate", 80),
															 GridColumnConfiguration.Simple("LastPaymentAmount", 80),
															 GridColumnConfiguration.Simple("StartedOnDate", 80),
															 GridColumnConfiguration.Simple("DonationCampaignTitle", 150)
														 }
									   }
								   },
						   BottomToolbar = new List<ToolbarItemConfiguration>
										   {
											   PagingConfiguration.DefaultOn
										   }
					   };
			}
		}

		public LayoutConfiguration ViewDonationForm
		{
			get
			{
				// This layout is keyed by DonationID and DonorProfileID. It shows a line with
				// DonatedOn formatted as m/d/Y, followed by an empty BoxFormConfiguration.
				return new FormConfiguration
					   {
						   LayoutCommand = "VIEWDONATIONFORM",
						   DataFields = new List<string> {"DonationID", "DonorProfileID"},
						   Items = new List<LayoutFieldConfiguration>
								   {
									   new FH(new FFH
											  {
												  FieldConfiguration.TemplateField("Donated on {{date DonatedOn 'm/d/Y'}}."),
												  new BoxFormConfiguration()
											  })
								   }
					   };
			}
		}

		public LayoutConfiguration ViewRecurForm
		{
			get
			{
				// This layout and ChangeForm only declare a layout command. They have no items,
				// and ChangeForm has no data fields.
				return new FormConfiguration
					   {
						   LayoutCommand = "VIEWRECURFORM",
						   DataFields = new List<string> {"DonationRecurTemplateID"},
						   Items = new List<LayoutFieldConfiguration>()
					   };
			}
		}

		public LayoutConfiguration ChangeForm
		{
			get
			{
				return new FormConfiguration
					   {
						   LayoutCommand = "CHANGEFORM",
						   DataFields = new List<string>(),
						   Items = new List<LayoutFieldConfiguration>()
					   };
			}
		}
	}
}
