/*
 * Declares the named layouts, actions and view links for the donation CRUD view. These cover a
 * matches grid, renewable pledges, thank-you selection grids and a date-change form, plus links to
 * admin edit views, exports, mail merges, email views and invoices. Toolbars, double-click
 * handlers and context menus refer to actions by string names. Some of those names match
 * properties declared here, such as EditDonorProfile and EditDonationForAdmin. Several layouts
 * start from another layout (GridForm, NewForm, ForParentForm) through RunAdjustment and then edit
 * its toolbars, fields and columns inside With. Every member is expression-bodied, so each read
 * evaluates its initializer again.
 */
#pragma warning disable CS0108, CS0219 // Hides inherited member because new is used, Variable is assigned but its value is never used

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using SortDirection = Galsanex.Common.Lib.Linq.SortDirection;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Datasources;
using static Galsanex.Common.Admin.Views.LabelConfiguration;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, Guid>
    {
        /// <summary>
        /// The method is named by a string, so renaming PerformDailyAuthNetTasks on
        /// DonationRecurTemplate.App is not caught at compile time. The label says this action
        /// syncs with Authorize.net.
        /// </summary>
        public ActionConfiguration CheckSubscriptions => new ActionConfiguration()
        {
            Command = "CHECKSUBSCRIPTIONS", 
			Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "PerformDailyAuthNetTasks"),
			Label = TextAndIcon("Perform Authorize.net Sync", "tw-icon-advanced")
		};

		/// <summary>
		/// Builds on whatever RunAdjustment returns for GridForm, then trims and relabels its
		/// toolbar for the matches screen.
		/// </summary>
		public LayoutConfiguration MatchesForm => RunAdjustment(GridForm).With(y =>
		{
			// Gives the derived layout its own command, so it is addressed separately from
			// GridForm.
			y.LayoutCommand = "MATCHESFORM";
			y.TopToolbar.RemoveBy("NewDonationForAdmin");
			y.TopToolbar.RemoveBy("Delete");
			// Drops every remaining item whose type is Search or ViewButton, whatever its name.
			y.TopToolbar.RemoveBy(x => new[] { ToolbarItemType.Search, ToolbarItemType.ViewButton }.Contains(x.Type));
			// Runs after the removals above, so index 1 is counted among the items that remain.
			y.TopToolbar.InsertAt(1,ToolbarItemConfiguration.Action("EditDonorProfile", TextAndIcon("Edit Profile", "tw-icon-edit")));
			// Keeps the existing EditDonationForAdmin item and changes only its label.
			y.TopToolbar.ChangeBy("EditDonationForAdmin", x => x.WithLabel(TextAndIcon("Edit Donation", "tw-icon-edit")));
		});
		/// <summary>
		/// Derives from NewForm and adds GiftAmount to the loaded fields, so this variant also
		/// carries the gift amount.
		/// </summary>
		public LayoutConfiguration NewFromRecurForm => RunAdjustment(NewForm).With(q =>
		{
			q.LayoutCommand = "NEWFROMRECURFORM";
			q.DataFields.Add(nameof(Donation.Full.GiftAmount));
		});

		/// <summary>
		/// Lists pledges sorted by most recent due date first. LastPaymentScheduleDueDate and
		/// ParentSystemClassTitle are plain strings rather than nameof, so the compiler does not
		/// check them against Donation.Full.
		/// </summary>
		public LayoutConfiguration RenewablePledgesForm => new FormConfiguration()
		{
			LayoutCommand = "RENEWABLEPLEDGESFORM",
			DataFields = new List<string>
			{
				nameof(Donation.Full.DonationID),
				"LastPaymentScheduleDueDate",
				nameof(Donation.Full.ParentTitle),
				"ParentSystemClassTitle",
				nameof(Donation.Full.DonatedOn),
				nameof(Donation.Full.Amount)
			},
			Label = TextOnly("Renewable Pledges"),
			InitialSort = new SortBy()
			{
				PropertyName = "LastPaymentScheduleDueDate",
				Direction = SortDirection.Desc
			},
			TopToolbar = new List<ToolbarItemConfiguration>
			{
				ToolbarItemConfiguration.Action("Renew"),
				ToolbarItemConfiguration.Action("EditDonationForAdmin"),
				ToolbarItemConfiguration.Action("Close")
			},
			Items = new List<LayoutFieldConfiguration>()
			{
				new GridConfiguration()
				{
					// Double-clicking a row runs the same EditDonationForAdmin link that the
					// toolbar offers.
					DoubleClickPropertyName = "EditDonationForAdmin",
					ColumnSetup = new List<GridColumnConfiguration>()
					{
						GridColumnConfiguration.Simple("LastPaymentScheduleDueDate", 120),
						GridColumnConfiguration.Simple(nameof(Donation.Full.ParentTitle), 180),
						GridColumnConfiguration.Simple("ParentSystemClassTitle", 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.Amount), 100),
						GridColumnConfiguration.Simple(nameof(Donation.Full.DonatedOn), 80)
					}
				}
			},
			BottomToolbar = new List<ToolbarItemConfiguration>()
			{
				PagingConfiguration.DefaultOn
			}
		};

		/// <summary>
		/// A small edit form with IgnoreDirty set. The template field shows a heading from the
		/// ActualGivingName placeholder above a warning about outside financial systems. The
		/// DoDateChange button submits the change.
		/// </summary>
		public LayoutConfiguration ChangeDonatedOnDateForm => new FormConfiguration()
		{
			LayoutCommand = "CHANGEDONATEDONDATEFORM",
			Label = TextOnly("Change Donated On Date"),
			IgnoreDirty = true,
			DataFields = new List<string>
			{
				nameof(Donation.Full.DonationID),
				nameof(Donation.Full.DonatedOn),
				nameof(Donation.Full.GivingName)
			},
			TopToolbar = new List<ToolbarItemConfiguration>
			{
				ToolbarItemConfiguration.Action("Close")
			},
			Items = new List<LayoutFieldConfiguration>()
			{
				FieldConfiguration.TemplateField("<h1>{{ActualGivingName}}</h1><div>WARNING:  Changing the Donated On Date may cause issues with outside financial systems such as QuickBooks.</div>"),
				FieldConfiguration.Auto(nameof(Donation.Full.DonatedOn)),
				FieldConfiguration.Button("DoDateChange")
			}
		};

		/// <summary>
		/// Derives from ForParentForm for the donor screen. It removes both New actions and points
		/// the first grid at the donor's actual giving name.
		/// </summary>
		public LayoutConfiguration ForDonorForm => RunAdjustment(ForParentForm).With(q =>
		{
			// The field is added to DataFields so that the column swapped in below has data to
			// show.
			q.DataFields.Add(nameof(Donation.Full.DonorProfileActualGivingName));
			q.LayoutCommand = "FORDONORFORM";
			q.TopToolbar.RemoveBy("NewForParent");
			q.TopToolbar.RemoveBy("New");
			// Only the first grid in Items is changed. Any later grids keep ForParentForm's setup.
			var grid = q.Items.GetFirstGrid();
			// Replaces the DonorProfileTitle column with DonorProfileActualGivingName and keeps
			// its position in the column list.
			grid.ColumnSetup.ChangePropertyName(nameof(Donation.Full.DonorProfileTitle),nameof(Donation.Full.DonorProfileActualGivingName));
			grid.DoubleClickPropertyName = "EditDonation";
		});
		/// <summary>
		/// Works through donations for thank-you handling. It shows newest first in a 1000 by 1000
		/// box and listens for data changes. The Communicate and Other Actions groups bundle
		/// labels, emails, mail merges and exports by name. RemoveThankYou appears both as its own
		/// button and inside Other Actions. nameof(DonorProfileSystemClassID) gives just that
		/// simple name as a string.
		/// </summary>
		public LayoutConfiguration ForAllThankYouForm => new FormConfiguration()
		{
			LayoutCommand = "FORALLTHANKYOUFORM",
			CssClass = "tw-forallthankyou-wrapper",
			DataFields = new List<string>
			{
				nameof(Donation.Full.DonationID),
				nameof(Donation.Full.DonorProfileID),
				nameof(DonorProfileSystemClassID),
				nameof(Donation.Full.ParentTitle),
				nameof(Donation.Full.GivingName),
				nameof(Donation.Full.DonatedOn),
				nameof(Donation.Full.DonationType),
				nameof(Donation.Full.Amount),
				nameof(Donation.Full.AddressTitle),
				nameof(Donation.Full.EmailAddressTitle),
				nameof(Donation.Full.PhoneNumberTitle),
				nameof(Donation.Full.FundCode),
				nameof(Donation.Full.AppealCode),
				nameof(Donation.Full.CampaignCode),
				nameof(Donation.Full.ThankYouID)
			},
			ListenForDataChanges = true,
			Size = SizeConfiguration.Box(1000, 1000),
			InitialSort = new SortBy()
			{
				PropertyName= nameof(Donation.Full.DonatedOn),
				Direction = SortDirection.Desc
			},
			TopToolbar = new List<ToolbarItemConfiguration>
			{
				ToolbarItemConfiguration.Action("AddToThankYou"),
				ToolbarItemConfiguration.Action("RemoveThankYou"),
				ToolbarItemConfiguration.Action("EditDonationForAdmin"),
				ToolbarItemConfiguration.Search,
				ToolbarItemConfiguration.GroupedActions(TextAndIcon("Communicate", "tw-icon-bullhorn"), new string []{
					"DonationThankYouPerDonorMailingLabels","DonationThankYouPerDonorProfileMailingLabels","DonorProfilePerHouseholdMailingLabelsReport","ThankYouSendEmailView","MailMergeThankYous","MailMergeThankYousForDonorProfiles"}),
				ToolbarItemConfiguration.GroupedActions(TextAndIcon("Other Actions", "tw-icon-advanced"), new string []{"ExportThankYous","ExportThankYousForDonorProfiles","RemoveThankYou"}),
				ToolbarItemConfiguration.Filters(typeof(Donation))
			},
			Items = new List<LayoutFieldConfiguration>()
			{
				new GridConfiguration()
				{
					// Double-click opens the admin edit view for the row.
					DoubleClickPropertyName = "EditDonationForAdmin",
					ColumnSetup = new List<GridColumnConfiguration>()
					{
						GridColumnConfiguration.Simple(nameof(Donation.Full.DonatedOn), 90),
						GridColumnConfiguration.Simple(nameof(Donation.Full.DonationType), 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.Amount), 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.ParentTitle), 160,"Donated By"),
						GridColumnConfiguration.Simple(nameof(Donation.Full.GivingName), 160,"Giving Name"),
						GridColumnConfiguration.Simple(nameof(Donation.Full.EmailAddressTitle), 180),
						GridColumnConfiguration.Simple(nameof(Donation.Full.AddressTitle), 200),
						GridColumnConfiguration.Simple(nameof(Donation.Full.PhoneNumberTitle), 120),
						GridColumnConfiguration.Simple(nameof(Donation.Full.CampaignCode), 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.FundCode), 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.AppealCode), 80)
					}
				}
			},
			BottomToolbar = new List<ToolbarItemConfiguration>()
			{
				PagingConfiguration.DefaultOn
			}
		};

		/// <summary>
		/// Shows the bucket of donations still to be thanked, newest first. Picklists filter by
		/// appeal, fund and campaign (Guid keys) and by donation type (enum). DonationFilterType is
		/// a plain string field. The label embeds raw HTML for its icon.
		/// </summary>
		public LayoutConfiguration AddToThankYouForm => new FormConfiguration()
		{
			LayoutCommand = "ADDTOTHANKYOUFORM",
			Size = SizeConfiguration.Box(800, 1000),
			ListenForDataChanges = true,
			DataFields = new List<string>
			{
				nameof(Donation.Full.DonationID),
				nameof(Donation.Full.ParentTitle),
				nameof(Donation.Full.DonatedOn),
				nameof(Donation.Full.DonationType),
				nameof(Donation.Full.Amount),
				nameof(Donation.Full.AddressTitle),
				nameof(Donation.Full.EmailAddressTitle),
				nameof(Donation.Full.PhoneNumberTitle),
				nameof(Donation.Full.FundCode),
				nameof(Donation.Full.AppealCode),
				nameof(Donation.Full.CampaignCode),
				nameof(Donation.Full.ThankYouID),
				"DonationFilterType"
			},
			Label = TextOnly("<i class='icon-shopping-basket'></i> Bucket of Unthanked Donations"),
			TopToolbar = new List<ToolbarItemConfiguration>
			{
				ToolbarItemConfiguration.Action("AddDonationsToThankYou"),
				ToolbarItemConfiguration.Search,
				ToolbarItemConfiguration.Action("Close"),
				ToolbarItemConfiguration.Picklist(typeof(DonationAppealsNoANYPickList), nameof(Donation.Full.DonationAppealID), PrimitiveType.Guid,"By Appeal",100,true, false, false, true),
				ToolbarItemConfiguration.Picklist(typeof(DonationFundsNoANYPickList), nameof(Donation.Full.FundID), PrimitiveType.Guid, "By Fund", 100, true, false, false, true),
				ToolbarItemConfiguration.Picklist(typeof(DonationCampaignsNoANYPickList), nameof(Donation.Full.DonationCampaignID), PrimitiveType.Guid, "By Campaign", 100, true, false, false, true),
				ToolbarItemConfiguration.Picklist(typeof(DonationTypePickList), nameof(Donation.Full.DonationType), PrimitiveType.Enum, "By Donation Type",100,false, true, true, true),
				ToolbarItemConfiguration.Filters(typeof(Donation)),
		},
			InitialSort = new SortBy()
			{
				PropertyName = nameof(Donation.Full.DonatedOn),
				Direction = SortDirection.Desc
			},
			Items = new List<LayoutFieldConfiguration>()
			{
				new GridConfiguration()
				{
					// Double-clicking a row adds it to a thank-you, the same as the toolbar
					// button.
					DoubleClickPropertyName = "AddDonationsToThankYou",
					ColumnSetup = new List<GridColumnConfiguration>()
					{
						GridColumnConfiguration.Simple(nameof(Donation.Full.DonatedOn), 120),
						GridColumnConfiguration.Simple(nameof(Donation.Full.DonationType), 100),
						GridColumnConfiguration.Simple(nameof(Donation.Full.Amount), 140),
						GridColumnConfiguration.Simple(nameof(Donation.Full.ParentTitle), 200),
						GridColumnConfiguration.Simple(nameof(Donation.Full.AddressTitle), 200),
						GridColumnConfiguration.Simple(nameof(Donation.Full.EmailAddressTitle), 180),
						GridColumnConfiguration.Simple(nameof(Donation.Full.PhoneNumberTitle), 120),
						GridColumnConfiguration.Simple(nameof(Donation.Full.FundCode), 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.CampaignCode), 80),
						GridColumnConfiguration.Simple(nameof(Donation.Full.AppealCode), 80)
					},
					ContextMenu = new List<ContextMenuConfiguration>()
					{
						new ContextMenuConfiguration()
						{
							// The context menu entry runs the same AddDonationsToThankYou action
							// as the toolbar and double-click.
							PropertyName = "AddDonationsToThankYou",
							Title = "Add Donation to Thank You"
						}
					}
				}
			},
			BottomToolbar = new List<ToolbarItemConfiguration>()
			{
				PagingConfiguration.DefaultOn
			}
		};

		/// <summary>
		/// Opens the admin edit view on MAIN for a selected row. The label is a template
		/// placeholder resolved per row. ParameterMapping pairs UseMatchingGiftDonationID with the
		/// row's DonationID.
		/// </summary>
		public ViewLinkConfiguration ViewMatchForGrid => new ViewLinkConfiguration()
		{
			ViewName = typeof(DonationAdminEditView),
			Command = "MAIN",
			Selection = SelectionConfiguration.IsRequired(),
			Label = TextOnly("{{GiftMatchingImageSrc}}"),
			ParameterMapping = new ParameterMap("UseMatchingGiftDonationID", nameof(Data.tw_Donation.DonationID))
		};

		/// <summary>
		/// Needs no selection, since it opens a blank admin donation view on MAIN. MatchesForm
		/// removes this item from its toolbar by name.
		/// </summary>
		public ViewLinkConfiguration NewDonationForAdmin => new ViewLinkConfiguration()
		{
			ViewName = typeof(DonationAdminNewView),
			Command = "MAIN",
			Label = TextAndIcon("New Donation","tw-icon-addnew")
		};
		/// <summary>
		/// Requires a selection. Several grids here use this name as their double-click action.
		/// </summary>
		public ViewLinkConfiguration EditDonationForAdmin => new ViewLinkConfiguration()
		{
			ViewName = typeof(DonationAdminEditView),
			Command = "MAIN",
			Label = TextAndIcon("Edit", "tw-icon-edit"),
			Selection = SelectionConfiguration.RequiredAndEnableOn()
		};

		/// <summary>
		/// Opens the recurring-gift template view on NEW as an inline slide rather than a window.
		/// </summary>
		public ViewLinkConfiguration NewRecurGift => new ViewLinkConfiguration()
		{
			ViewName = typeof(DonationRecurTemplateView),
			Command = "NEW",
			Label = TextAndIcon("New Recur Gift", "tw-icon-addnew"),
			Launch = LaunchConfiguration.InlineSlide
		};


		/// <summary>
		/// The label says it exports checked rows or all rows. The query type is passed twice, as
		/// separate instances: once inside the datasource list and once as its own argument.
		/// </summary>
		public ViewLinkConfiguration ExportThankYous => ExportMapView.CreateFor("ExportThankYous", "DonationID", TextAndIcon("Export Checked or All (No Filtering)", "tw-icon-export"), "ThankYouLetterDataExport", new List<IGalsanexDatasource>()
		{
			new DonationThankYouQuery()
		}, new DonationThankYouQuery());

		/// <summary>
		/// Same pattern as ExportThankYous, but backed by the per-donor-profile thank-you query and
		/// a different export name.
		/// </summary>
		public ViewLinkConfiguration ExportThankYousForDonorProfiles => ExportMapView.CreateFor("ExportThankYousForDonorProfiles", "DonationID", TextAndIcon("Export Checked or All for Donor Profiles", "tw-icon-export"), "ThankYouForDonorProfilesLetterDataExport", new List<IGalsanexDatasource>()
		{
			new DonorProfilesThankYouQuery()
		}, new DonorProfilesThankYouQuery());

		/// <summary>
		/// Builds the per-donation mail merge link keyed on DonationID. The ForAllThankYouForm
		/// toolbar refers to it by this property's name.
		/// </summary>
		public ViewLinkConfiguration MailMergeThankYous => new DonationThankYouMailMerge().CreateFor("MailMergeThankYous", "DonationID", TextAndIcon("Generate Letters (Per Donation)", "tw-icon-export"));

		public ViewLinkConfiguration MailMergeThankYousForDonorProfiles => new DonorProfilesThankYouMailMerge().CreateFor("MailMergeThankYousForDonorProfiles", "DonationID", TextAndIcon("Generate Letters (Per Donor Profile)", "tw-icon-export"));

		public ViewLinkConfiguration ExportDonations => ExportMapView.CreateFor("ExportDonations", "DonationID", TextAndIcon("Export Donations", "tw-icon-export"), "DonationsExport", new List<IGalsanexDatasource>()
		{
			new DonationFullQuery()
		}, new DonationFullQuery());

		/// <summary>
		/// Uses CreateForWithoutSelectAll but reuses the ExportDonations command and export name.
		/// It differs from ExportDonations only in the factory method called.
		/// </summary>
		public ViewLinkConfiguration ExportDonationsForDonor => ExportMapView.CreateForWithoutSelectAll("ExportDonations", "DonationID", TextAndIcon("Export Donations", "tw-icon-export"), "DonationsExport", new List<IGalsanexDatasource>()
		{
			new DonationFullQuery()
		}, new DonationFullQuery());    

		
		/// <summary>
		/// The key column comes from nameof on the query type, so renaming DonationID there carries
		/// through to this link.
		/// </summary>
		public ViewLinkConfiguration ExportDonationsForProfile => ExportMapView.CreateFor("ExportDonationsForProfile", nameof(DonorProfileDonationsFromDonationsGridQuery.DonationID), TextAndIcon("Export Donations", "tw-icon-export"), "DonorProfileDonationsExport", new List<IGalsanexDatasource>()
		{
			new DonorProfileDonationsFromDonationsGridQuery()
		}, new DonorProfileDonationsFromDonationsGridQuery());


		/// <summary>
		/// Passes the same arguments as MailMergeThankYous, including the MailMergeThankYous name,
		/// so both properties yield matching links.
		/// </summary>
		public ViewLinkConfiguration MailMergeDonations => new DonationThankYouMailMerge().CreateFor("MailMergeThankYous", "DonationID", TextAndIcon("Generate Letters (Per Donation)", "tw-icon-export"));

		/// <summary>
		/// Opens the thank-you email view in a window and allows more than one selected row.
		/// </summary>
		public ViewLinkConfiguration ThankYouSendEmailView => new ViewLinkConfiguration()
		{
			Command = "MAIN",
			ViewName = typeof(ThankYouSendEmailView),
			Label = TextAndIcon("Send Email", "tw-icon-sendnewemail"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
		};

		/// <summary>
		/// Matches ThankYouSendEmailView except for the target view type.
		/// </summary>
		public ViewLinkConfiguration DonorSendEmailView => new ViewLinkConfiguration()
		{
			Command = "MAIN",
			ViewName = typeof(DonorSendEmailView),
			Label = TextAndIcon("Send Email", "tw-icon-sendnewemail"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
		};
        /// <summary>
        /// Virtual, so a derived view can replace the invoice link. It auto-selects the first row
        /// when none is chosen.
        /// </summary>
        public virtual ViewLinkConfiguration ViewInvoice => new ViewLinkConfiguration()
		{
			ViewName = typeof(InvoiceView),
			Command = "EDIT",
			Label = TextAndIcon("View Invoice", "tw-icon-viewlatest"),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Launch = LaunchConfiguration.Window
		};

		/// <summary>
		/// Shows only an icon with a tooltip. It maps the row's DonorProfileID to PrimaryKeyID so
		/// DonorProfileView's EDIT command opens that profile. MatchesForm inserts it by this name.
		/// </summary>
		public ViewLinkConfiguration EditDonorProfile => new ViewLinkConfiguration()
		{
			ViewName = typeof(DonorProfileView),
			Command = "EDIT",
			Label = TextAndIconAndQtip("", "tw-icon-edit", "Edit Donor Profile"),
			Launch = LaunchConfiguration.Window,
			Selection = SelectionConfiguration.RequiredAndEnableOn(),
			ParameterMapping = new ParameterMap(nameof(Donation.Full.DonorProfileID), "PrimaryKeyID")
		};
	}
}
