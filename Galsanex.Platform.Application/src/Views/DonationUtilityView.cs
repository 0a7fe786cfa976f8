/*
 * Declares an admin view over donor profile, person and donation data: data-field properties with
 * display attributes, states that load a form and its rows, actions run from toolbars or buttons,
 * links into the donor profile view, and the form layouts. These parts are tied together only by
 * strings: a state's LayoutCommand equals a layout's LayoutCommand, and toolbars, buttons, the
 * grid double-click and DataFields name members of this class by their property names. Every
 * getter builds a new configuration object on each access and keeps no state. Server work goes
 * either by method-name strings to the App classes of DonorProfile, Donation and
 * DonationRecurTemplate, or through inline lambdas.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// The attributed properties are the row fields that the greetings and spouse grids pick from
	/// through their DataFields lists, so a renamed property must also be renamed in those string
	/// lists.
	/// </summary>
	public class DonationUtilityView : ViewConfiguration
	{
		/// <summary>
		/// The SetGreetings and PutSpouses lambdas read this value under the key "DonorProfileID".
		/// </summary>
		[DataField]
		public Guid DonorProfileID { get; set; }
		[DataField]
		[NiceName("Giving Name")]
		[Sortable]
		[Searchable]
		public string ActualGivingName { get; set; }
		[DataField]
		[NiceName("Donor Profile")]
		public string DonorProfileTitle { get; set; }
		/// <summary>
		/// Shown as the first column of the spouse grid under the label "Spouse not in Profile".
		/// </summary>
		[DataField]
		[NiceName("Spouse not in Profile")]
		public string SearchName { get; set; }
		[DataField]
		[NiceName("Spouse already in Profile")]
		public string SpouseSearchName { get; set; }
		[DataField]
		[NiceName("Address")]
		[Sortable]
		[Searchable]
		public string AddressTitle { get; set; }
		[DataField]
		[NiceName("Email Address")]
		[Sortable]
		[Searchable]
		public string EmailAddressTitle { get; set; }
		[DataField]
		[NiceName("Phone Number")]
		[Sortable]
		[Searchable]
		public string PhoneNumberTitle { get; set; }
		[DataField]
		[NiceName("Default Donor's Address")]
		[Sortable]
		[Searchable]
		public string DefaultAddressTitle { get; set; }
		[DataField]
		[NiceName("Default Donor's Email Address")]
		[Sortable]
		[Searchable]
		public string DefaultEmailAddressTitle { get; set; }
		[DataField]
		[NiceName("Default Donor's Phone Number")]
		[Sortable]
		[Searchable]
		public string DefaultPhoneNumberTitle { get; set; }
		[DataField]
		[NiceName("Current Greeting")]
		public string ActualGreeting { get; set; }
		/// <summary>
		/// PutSpouses reads this as the person to reconcile into the donor profile.
		/// </summary>
		[DataField]
		public Guid PersonID { get; set; }
		[DataField]
		public string Firstname { get; set; }
		[DataField]
		public string Lastname { get; set; }


		// **********For the DonationGeneralUtilities View**********

		public StateConfiguration DonationGeneralUtilities
		{
			get
			{
				// Entry state for the dashboard; p => p returns the incoming parameters unchanged,
				// and the LayoutCommand selects DonationGeneralUtilitiesForm.
				return new StateConfiguration
				{
					Command = "DONATIONGENERALUTILITIES",
					LayoutCommand = "DONATIONGENERALUTILITIESFORM",
					Label = LabelConfiguration.TextOnly("General Donation Utilities"),
					Method = MethodConfiguration.LambdaMethod(p => p)
				};
			}
		}

		public StateConfiguration SetDonorProfileGreetings
		{
			get
			{
				// Rows come from GetSalutationDoesntMatchDefaultAddress on DonorProfile.App,
				// called by name, so that string must match the method exactly; opening needs EDIT
				// rights on DonorProfile.
				return new StateConfiguration
				{
					Command = "SETDONORPROFILEGREETINGS",
					LayoutCommand = "SETDONORPROFILEGREETINGSFORM",
					OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
					Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetSalutationDoesntMatchDefaultAddress"),
					SecureWith = new ViewSecurity(typeof(DonorProfile), "EDIT")
				};
			}
		}

		public StateConfiguration AddSpouses
		{
			get
			{
				// Works like SetDonorProfileGreetings but loads rows from
				// GetDonorProfilesLackingSpouse and shows them in AddSpousesForm.
				return new StateConfiguration
				{
					Command = "ADDSPOUSES",
					LayoutCommand = "ADDSPOUSESFORM",
					OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
					Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetDonorProfilesLackingSpouse"),
					SecureWith = new ViewSecurity(typeof(DonorProfile), "EDIT")
				};
			}
		}

		public ActionConfiguration Close
		{
			get
			{
				// Both form toolbars refer to this action by the name "Close".
				return ActionLibrary.Close("Close", "Cancel");
			}
		}

		public ActionConfiguration SetGreetings
		{
			get
			{
				// Needs at least one selected row, allows several, and asks for confirmation
				// before its lambda runs.
				return new ActionConfiguration
				{
					Command = "SETGREETINGS",
					OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
					CausesDataChange = true,
					Label = LabelConfiguration.TextAndIcon("Set Greeting on Selected Profiles", "tw-icon-save"),
					Mask = "Fixing...",
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
					Confirmation = new ConfirmationConfiguration
					{
						Message = "Are you sure you want to set the selected Donor Profile Greetings to the first names of the people in the donor profile?"
					},
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Reading as Guid? with a null fallback lets a missing key show up as
						// null, not as a default Guid.
						var id = p.GetValueOr<Guid?>("DonorProfileID", null);
						if (!id.HasValue)
						{
							// Stops the action with an error; this lambda does not read the
							// Include flag.
							throw new Exception("A DonorProfileID was not provided so I cannot continue!");
						}
						// The single id is wrapped in a one-element list because
						// RecalcSalutationsAndGivingName takes a list, and its return value
						// becomes the action result.
						return DonorProfile.App.RecalcSalutationsAndGivingName(new List<Guid> { id.Value });
					})
				};
			}
		}

		public ActionConfiguration PutSpouses
		{
			get
			{
				return new ActionConfiguration
				{
					Command = "PUTSPOUSES",
					OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
					CausesDataChange = true,
					Label = LabelConfiguration.TextAndIcon("Put Spouse into Donor Profile", "tw-icon-save"),
					Mask = "Fixing...",
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						// Starts from the success collection and appends Reconcile's results with
						// +=, so a row that is skipped leaves the result as plain success.
						var results = Common.Lib.Validation.ValidationResultCollection.Success;
						// A new Person is created only to get its system class id, which Reconcile
						// takes as its third argument.
						var personClassId = new Person().GetSystemClassId();
						// Include is the grid's bulk-check column; if it is missing it defaults to
						// false and nothing is done.
						if (p.GetValueOr<bool>("Include", false))
						{
							var donorProfileId = p.GetValueOr<Guid?>("DonorProfileID", null);
							var personID = p.GetValueOr<Guid?>("PersonID", null);
							// Both ids must be present; if either is missing, nothing is
							// reconciled and no error is raised.
							if (donorProfileId.HasValue && personID.HasValue)
							{
								results += DonorProfileJoin.App.Reconcile(donorProfileId.Value, personID.Value, personClassId);
							}
						}
						return results;
					})
				};
			}
		}

		public ActionConfiguration DeriveOldPledges
		{
			get
			{
				// Invokes DeriveOldPledgeInformation by name with no selection or confirmation;
				// the dashboard button is the only entry point in this file.
				return new ActionConfiguration
				{
					Command = "DERIVEOLDPLEDGES",
					OperatingOnTypes = new List<Type> { typeof(Donation) },
					Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "DeriveOldPledgeInformation"),
					CausesDataChange = true
				};
			}
		}

		public ActionConfiguration RunAuthNetSixMonthsBack
		{
			get
			{
				// The four Run actions differ only in Command and in the DonationRecurTemplate.App
				// method they name; their dashboard labels warn of run times from 5 to 30 minutes
				// or more.
				return new ActionConfiguration
				{
					Command = "RUNAUTHNETSIXMONTHSBACK",
					OperatingOnTypes = new List<Type> { typeof(Donation) },
					Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "PerformAuthNetTasksForPastSixMonths"),
					CausesDataChange = true
				};
			}
		}

		public ActionConfiguration RunAuthNetOneYearBack
		{
			get
			{
				// Same as the six-month sync but calls PerformAuthNetTasksForPastOneYear.
				return new ActionConfiguration
				{
					Command = "RUNAUTHNETONEYEARBACK",
					OperatingOnTypes = new List<Type> { typeof(Donation) },
					Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "PerformAuthNetTasksForPastOneYear"),
					CausesDataChange = true
				};
			}
		}

		public ActionConfiguration RunAuthNetTwoYearsBack
		{
			get
			{
				// Same pattern, calling PerformAuthNetTasksForPastTwoYears.
				return new ActionConfiguration
				{
					Command = "RUNAUTHNETTWOYEARSBACK",
					OperatingOnTypes = new List<Type> { typeof(Donation) },
					Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "PerformAuthNetTasksForPastTwoYears"),
					CausesDataChange = true
				};
			}
		}

		public ActionConfiguration RunAuthNetThreeYearsBack
		{
			get
			{
				// Same pattern, calling PerformAuthNetTasksForPastThreeYears.
				return new ActionConfiguration
				{
					Command = "RUNAUTHNETTHREEYEARSBACK",
					OperatingOnTypes = new List<Type> { typeof(Donation) },
					Method = MethodConfiguration.MethodInvoke(typeof(DonationRecurTemplate.App), "PerformAuthNetTasksForPastThreeYears"),
					CausesDataChange = true
				};
			}
		}

		public ActionConfiguration CheckTransactionDetailsAPIIsEnabled
		{
			get
			{
				// Has no OperatingOnTypes and no CausesDataChange, unlike the sync actions.
				return new ActionConfiguration
				{
					Command = "CHECKTRANSACTIONDETAILSAPIISENABLED",
					Method = MethodConfiguration.LambdaMethod(p =>
					{
						var reportingGateway = Common.AuthNet.Lib.AuthNetConfig.GetReportingGateway(false);
						// This call is the probe: if it throws, that exception reaches the user in
						// place of the one below.
						var transactions = reportingGateway.GetUnsettledTransactionList();
						// The lambda never returns normally; when the probe succeeds, this
						// exception's message is how the outcome is reported.
						throw new Exception("If you did not see a message about a Transaction Details API then you can ignore this. It appears the API is enabled correctly.");
					}),
				};
			}
		}


		public ActionConfiguration RecalculateAllDonorProfiles
		{
			get
			{
				// Mask shows its text while the method runs; the name string
				// "RecalulcateAllDonorProfiles" must match the method as spelled.
				return new ActionConfiguration
				{
					Command = "RECALCULATEALLDONORPROFILES",
					OperatingOnTypes = new List<Type> { typeof(DonorProfile) },
					CausesDataChange = true,
					Mask = "Reconciling Guardians and Related People",
					Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "RecalulcateAllDonorProfiles")
				};
			}
		}

		public ViewLinkConfiguration Edit
		{
			get
			{
				// Opens DonorProfileView's EDIT command with its EDITFORM layout in a window for
				// the one selected row; the greetings grid also fires it on double-click.
				return new ViewLinkConfiguration
				{
					ViewName = typeof(DonorProfileView),
					Command = "EDIT",
					LayoutCommand = "EDITFORM",
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Label = LabelConfiguration.TextAndIcon("Edit", "tw-icon-edit"),
					Launch = LaunchConfiguration.Window
				};
			}
		}

		public ViewLinkConfiguration DuplicateDonorProfiles
		{
			get
			{
				// Opens DonorProfileView's DUPLICATES command with no selection required; it is
				// launched from a dashboard button.
				return new ViewLinkConfiguration
				{
					ViewName = typeof(DonorProfileView),
					Command = "DUPLICATES",
					Launch = LaunchConfiguration.Window
				};
			}
		}


		// **********For the Set Greetings On Donor Profiles Layout**********
		public LayoutConfiguration SetDonorProfileGreetingsForm
		{
			get
			{
				// DonorProfileID is loaded but not shown as a column because SetGreetings reads it
				// from the row; rows start sorted by giving name.
				return new FormConfiguration
				{
					LayoutCommand = "SETDONORPROFILEGREETINGSFORM",
					DataFields = new List<string> { "DonorProfileID", "ActualGivingName", "ActualGreeting" },
					TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("SetGreetings") },
					IgnoreDirty = true,
					Label = LabelConfiguration.TextOnly("Set Donor Profile Greetings to First Names of People in Donor Profile"),
					ListenForDataChanges = true,
					InitialSort = new Common.Lib.Linq.SortBy { PropertyName = "ActualGivingName" },
					Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration
						{
							// Checking a row's box sets its "Include" value.
							IncludeBulkCheckAsPropertyName = "Include",
							DoubleClickPropertyName = "Edit",
							ColumnSetup = new List<GridColumnConfiguration>
							{
								GridColumnConfiguration.Simple("ActualGivingName", 200),
								GridColumnConfiguration.Simple("ActualGreeting", 300)
							}
						}
					}
				};
			}
		}

		// **********For the Add Spouses to Donor Profiles Layout**********
		public LayoutConfiguration AddSpousesForm
		{
			get
			{
				// PersonID and DonorProfileID are loaded but not shown as columns because
				// PutSpouses reads both from each row.
				return new FormConfiguration
				{
					LayoutCommand = "ADDSPOUSESFORM",
					DataFields = new List<string> { "PersonID", "SearchName", "DonorProfileID", "DonorProfileTitle", "SpouseSearchName" },
					TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("PutSpouses"), ToolbarItemConfiguration.Action("Close") },
					Label = LabelConfiguration.TextOnly("Put Spouses into Donor Profiles"),
					ListenForDataChanges = true,
					IgnoreDirty = true,
					Items = new List<LayoutFieldConfiguration>
					{
						new GridConfiguration
						{
							// This column sets the Include flag that PutSpouses checks before
							// reconciling.
							IncludeBulkCheckAsPropertyName = "Include",
							ColumnSetup = new List<GridColumnConfiguration>
							{
								GridColumnConfiguration.Simple("SearchName", 200),
								GridColumnConfiguration.Simple("DonorProfileTitle", 200),
								GridColumnConfiguration.Simple("SpouseSearchName", 200)
							}
						}
					}
				};
			}
		}

		// **********For the General Donation Utilities Layout**********
		public LayoutConfiguration DonationGeneralUtilitiesForm
		{
			get
			{
				// Dashboard layout. Its buttons name members of this class: DuplicateDonorProfiles
				// is a link, AddSpouses is a state, and the rest are actions.
				return new FormConfiguration
				{
					LayoutCommand = "DONATIONGENERALUTILITIESFORM",
					Label = LabelConfiguration.TextOnly("General Donation Utilities"),
					DataFields = new List<string> { "UserName" },
					CssClass = "tw-dashboard-container clearfix",
					Items = new List<LayoutFieldConfiguration>
					{
						new FieldSetConfiguration
						{
							// Both field sets are fixed open: they cannot be collapsed and do not
							// start collapsed.
							Label = LabelConfiguration.TextOnly("Donor Utilities"),
							Collapsed = false,
							Collapsible = false,
							Items = new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
									FieldConfiguration.Button("DuplicateDonorProfiles", LabelConfiguration.TextAndIcon("Find Duplicate Donor Profiles", "icon-book")).WithCssClass("btn-info tw-metro-button longtxt"),
									FieldConfiguration.Button("RecalculateAllDonorProfiles", LabelConfiguration.TextAndIcon("Recalc All Donor Profile Greetings and Giving Name", "icon-book")).WithCssClass("btn-success tw-metro-button longtxt"),
									FieldConfiguration.Button("AddSpouses", LabelConfiguration.TextAndIcon("Add Spouses to Donor Profiles", "icon-book")).WithCssClass("btn-info tw-metro-button longtxt"),
									FieldConfiguration.Button("DeriveOldPledges", LabelConfiguration.TextAndIcon("Derive Old Pledge Information", "icon-book")).WithCssClass("btn-success tw-metro-button longtxt")
								}).WithAutoFlex(3)
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Authorize.Net Utilities"),
							Collapsed = false,
							Collapsible = false,
							Items = new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{
									FieldConfiguration.Button("CheckTransactionDetailsAPIIsEnabled", LabelConfiguration.TextAndIcon("Check if Transaction Details API is enabled", "icon-book")).WithCssClass("btn-info tw-metro-button longtxt"),
									FieldConfiguration.Button("RunAuthNetSixMonthsBack", LabelConfiguration.TextAndIcon("Run Authorize.net Sync for 6 months back (may take 5 mins or more to run)", "icon-book")).WithCssClass("btn-primary tw-metro-button longtxt"),
									FieldConfiguration.Button("RunAuthNetOneYearBack", LabelConfiguration.TextAndIcon("Run Authorize.net Sync for 1 year back (may take 10 mins or more to run)", "icon-book")).WithCssClass("btn-purple tw-metro-button longtxt"),
									FieldConfiguration.Button("RunAuthNetTwoYearsBack", LabelConfiguration.TextAndIcon("Run Authorize.net Sync for 2 years back (may take 20 mins or more to run)", "icon-book")).WithCssClass("btn-pink tw-metro-button longtxt"),
									FieldConfiguration.Button("RunAuthNetThreeYearsBack", LabelConfiguration.TextAndIcon("Run Authorize.net Sync for 3 years back (may take 30 mins or more to run)", "icon-book")).WithCssClass("btn-danger tw-metro-button longtxt")
								}).WithAutoFlex(3)
							}
						}
					}
				};
			}
		}
	}
}
