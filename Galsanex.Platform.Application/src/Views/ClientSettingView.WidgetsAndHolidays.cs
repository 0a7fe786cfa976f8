/*
 * Declares one part of the ClientSettingView settings class as auto-properties, each tagged with
 * DataField, given a NiceName label, and sometimes tied to a picklist attribute. Most of the
 * settings come in groups: switches for leads-dashboard widgets with their ordering and size
 * limits, defaults for the outstanding-forms and contract widgets, portal and payment options, and
 * a run of holiday flags. No methods act on these values here, so there is no shared logic and no
 * required order of calls. The only computed member is a link property that builds a fresh
 * navigation entry to PortalSetupView.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;

using System.Linq.Expressions;
using System.Data.SqlClient;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views {
	public partial class ClientSettingView : ViewConfiguration {
		/// <summary>
		/// Nullable bool gives three states. Null means the setting was never stored, which stays
		/// distinct from an explicit false, unlike the plain bool widget switches further down.
		/// </summary>
		[DataField]
		[NiceName("Show Legend for Custom Chart 2")]
		public bool? ShowLegendForCustomLeadsReportWidget2 { get; set; }

		[DataField]
		[NiceName("Show Legend for Custom Chart 3")]
		public bool? ShowLegendForCustomLeadsReportWidget3 { get; set; }

		[DataField]
		[NiceName("Show Legend for Custom Chart 4")]
		public bool? ShowLegendForCustomLeadsReportWidget4 { get; set; }

		[DataField]
		[NiceName("Show 'Waitlisted Leads' Widget")]
		public bool WaitlistedLeadsWidget { get; set; }

		/// <summary>
		/// The picklist attribute names the allowed choices, but the property is a plain string, so
		/// code can still assign any value, including null.
		/// </summary>
		[DataField]
		[NiceName("Ordering")]
        [LeadWaitlistedWidgetsOrderingTypePicklist]
        public string WaitlistedLeadsWidgetOrdering { get; set; }

		[DataField]
		[NiceName("Show 'On Hold Leads' Widget")]
		public bool OnHoldLeadsWidget { get; set; }

		/// <summary>
		/// The attribute order differs from the waitlisted ordering field above. C# attaches no
		/// meaning to attribute order, so the two declarations are equivalent in form.
		/// </summary>
		[DataField]
        [LeadOnHoldWidgetOrderingTypePicklist]
		[NiceName("Ordering")]
		public string OnHoldLeadsWidgetOrdering { get; set; }

		[DataField]
		[NiceName("Show 'Leads With Issues' Widget")]
		public bool LeadsWithIssuesWidget { get; set; }

		[DataField]
		[NiceName("Show 'Stalled Leads' Widget")]
		public bool StalledLeadsWidgets { get; set; }

		/// <summary>
		/// Null here means no maximum was stored. Nothing in this class checks that a value is
		/// positive.
		/// </summary>
		[DataField]
		[NiceName("Max to Display")]
		public int? StalledLeadsMaxNumber { get; set; }

		[DataField]
		[NiceName("Show 'Students Enrolled With Attritions' Widget")]
		public bool StudentsEnrolledWithAttritionsWidget { get; set; }

		[DataField]
		[NiceName("Use Extended Version Of 'Enrollment Projections' Widget")]
		public bool UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget { get; set; }

		/// <summary>
		/// This is a non-nullable int, so an unset value reads as 0 rather than null. Code that
		/// uses it cannot tell "not configured" apart from zero days.
		/// </summary>
		[DataField]
		[NiceName("Number Of Days Since Last Action")]
		public int NumberOfDaysForStalledLeads { get; set; }

		[DataField]
		[NiceName("Ordering")]
		[OrderingPicklist]
		public string OrderingForStalledLeads { get; set; }

		/// <summary>
		/// The label is the property name itself, not a spaced caption like its neighbours.
		/// </summary>
		[DataField]
		[NiceName("ExtendedCareWaitlistWidget")]
		public bool ExtendedCareWaitlistWidget { get; set; }

		[DataField]
		[NiceName("Show 'Outstanding MPF Forms Daily Tracker' Widget")]
		public bool OutstandingFormsWidget { get; set; }

		[DataField]
		[NiceName("Show 'Outstanding Contract Forms Daily Tracker' Widget")]
		public bool OutstandingContractFormsWidget { get; set; }

		/// <summary>
		/// Guid? matches the "(Optional)" label: null stands for no default form. The Readonly
		/// picklist mode is set for the form choice.
		/// </summary>
		[DataField]
		[NiceName("Default MPF Form (Optional)")]
		[PicklistField(PicklistName = typeof(MultiPartFormsAnyWithRequestPickList), Mode = PicklistMode.Readonly)]
		[DoNotEncode]
		public Guid? DefaultMultiPartFormIDForOutstandingFormsWidget { get; set; }

		[DataField]
		[NiceName("Default Contract (Optional)")]
		[PicklistField(PicklistName = typeof(MultiPartFormsForContractsPickList), Mode = PicklistMode.Readonly)]
		[DoNotEncode]
		public Guid? DefaultMultiPartFormIDForOutstandingContractFormsWidget { get; set; }

		[DataField]
		[NiceName("Number of Days After Due Date to Hide MPF Form")]
		public int? NumberOfDaysAfterDueDateToHideMPFForm { get; set; }

		[DataField]
		[NiceName("Contracts Academic Year (Optional)")]
		[PicklistField(PicklistName = typeof(FutureSuperTermsPickList), Mode = PicklistMode.Readonly)]
		[DoNotEncode]
		public Guid? DefaultContractFormsSuperTermID { get; set; }

		[DataField]
		[NiceName("Default Enrollment Type For Contracts (Optional)")]
		[PicklistField(PicklistName = typeof(NewOrReenrollmentLeadsPickList), Mode = PicklistMode.Readonly)]
		[DoNotEncode]
		public string DefaultNewOrReenrollmentForContracts { get; set; }

		/// <summary>
		/// Unlike the other optional defaults nearby, this picklist sets DisableFinder instead of
		/// Readonly mode.
		/// </summary>
		[DataField]
		[NiceName("Default Program Group (Optional)")]
		[PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), DisableFinder = true)]
		[DoNotEncode]
		public Guid? DefaultOutstandingContractsFormProgramGroupID { get; set; }

		/// <summary>
		/// The waitlisted and on-hold widgets each keep their own nullable limit. A null value for
		/// one does not affect the other.
		/// </summary>
		[DataField]
		[NiceName("Max to Display")]
		public int? WaitlistedLeadsWidgetMaxSize { get; set; }

		[DataField]
		[NiceName("Max to Display")]
		public int? OnHoldLeadsWidgetMaxSize { get; set; }

		/// <summary>
		/// The returned-contracts and returned-forms counts are non-nullable ints, so both default
		/// to 0 when never set. The matching Show flags below are separate bools.
		/// </summary>
		[DataField]
		[NiceName("Number to Display")]
		public int NumberOfRecentlyReturnedContractsToDisplay { get; set; }

		[DataField]
		[NiceName("Number to Display")]
		public int NumberOfRecentlyReturnedFormsToDisplay { get; set; }

		[DataField]
		[NiceName("Show Recently Returned Forms")]
		public bool ShowRecentlyReturnedForms { get; set; }

		[DataField]
		[NiceName("Show Recently Returned Contracts")]
		public bool ShowRecentlyReturnedContracts { get; set; }

		[DataField]
		[NiceName("Alert me when Authorize.NET Finds a Subscription That's Missing in JalmeVo (Recommended)")]
		public bool AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo { get; set; }

		/// <summary>
		/// DoNotEncode is applied to this free-text email, as it is to the optional Guid defaults
		/// above.
		/// </summary>
		[DataField]
		[NiceName("Email to use for canvas students without an email address")]
		[DoNotEncode]
		public string EmailForCanvasUserID { get; set; }

		/// <summary>
		/// NiceName takes a second string here, "For JalmeVo Admins only", alongside the label.
		/// </summary>
		[DataField]
		[NiceName("Enable Tuition Management", "For JalmeVo Admins only")]
		public bool EnableTuitionManagement { get; set; }

		[DataField]
		[NiceName("Default Filter for Gradebook")]
		[PicklistField(PicklistName = typeof(GradebookShowLeftPickList), DisableFinder = true)]
		public string DefaultFilterForGradebook { get; set; }

		[DataField]
		[NiceName("SchoolType")]
		public string SchoolType { get; set; }

		[DataField]
		[NiceName("Check to require user to input Routing Number and Account Number twice when submitting an eCheck Payment")]
		public bool EnableECheckMultipleEntryVerification { get; set; }

		[DataField]
		[NiceName("Show Student Health Info to Teachers in Portal?")]
		public bool PortalShowHealthInfoToTeachers { get; set; }


		/// <summary>
		/// The teacher and guardian forms use the same picklist and OperatingOnType, but they are
		/// stored independently, so they can point at different forms.
		/// </summary>
		[DataField]
		[NiceName("Student Custom Form to show to teachers on student directory")]
		[PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.Readonly, OperatingOnType = typeof(MetaDataGroup))]
		public Guid? StudentCustomFormShownToTeachers { get; set; }

		[DataField]
		[NiceName("Student Custom Form to show to parents/guardians on student directory")]
		[PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.Readonly, OperatingOnType = typeof(MetaDataGroup))]
		public Guid? StudentCustomFormShownToGuardians { get; set; }

		/// <summary>
		/// The URL is a bare string. Nothing in this class checks its format; the caution appears
		/// only in the NiceName text.
		/// </summary>
		[DataField]
		[NiceName("Redirect URL For Inquiry Form Submission (CAUTION)","We highly recommend speaking with JalmeVo before entering a URL here. This will affect how the inquiry form works.")]
		public string RedirectURLForInquiryFormSubmission { get; set; }

		[DataField]
		[NiceName("Redirect URL For Donation Form Submission (CAUTION)", "We highly recommend speaking with JalmeVo before entering a URL here. This will affect how the donation form works.")]
		public string RedirectURLForDonationFormSubmission { get; set; }

		[DataField]
		[NiceName("Hide all lead tasks when editing leads", "This option will hide lead tasks when you are editing leads. Enable this ONLY if you are not actively using the task system when working on leads.")]
		public bool HideAllLeadTasks { get; set; }

		/// <summary>
		/// This flag and the auto-approve flag below are independent bools. Either, both, or
		/// neither can be on.
		/// </summary>
		[DataField]
		[NiceName("Allow portal users to register for any extended care session for the current school year (even if the user is not pre-approved for the session)")]
		public bool AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved { get; set; }

		[DataField]
		[NiceName("Allow portal users to register for any 'Auto-Approve' extended care session for the current school year (users will be automatically approved after registering)")]
		public bool AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved { get; set; }

		[DataField]
		[NiceName("Default Extended Care Payment Plan Policy")]
		[PicklistField(PicklistName = typeof(PaymentPlanPolicy.PaymentPlanPolicyPickList), Mode = PicklistMode.Readonly)]
		public Guid? DefaultExtendedCarePaymentPlanPolicy { get; set; }

		[DataField]
		[NiceName("Rollup Missed Payment Schedules In Deposit", "When enabled, if a contract is filled out and payment schedules have already past, they will be rolled up into the deposit for the contract")]
		public bool RollupMissedPaymentSchedulesInDeposit { get; set; }

		[DataField]
		[NiceName("Enable 'Temporary' and 'Permanent' Exception Settings For Vaccines")]
		public bool EnableTemporaryAndPermanentExceptionSettingsForVaccines { get; set; }

		/// <summary>
		/// This holiday flag is declared apart from the other Holiday...Bool properties further
		/// down. All of them are plain bools that default to false.
		/// </summary>
		[DataField]
		[NiceName("Enable Canada Day Holiday (CAN)")]
		public bool HolidayCanadaDayBool { get; set; }

		/// <summary>
		/// There is no PicklistField attribute here, unlike DefaultExtendedCarePaymentPlanPolicy,
		/// and the label repeats the property name.
		/// </summary>
		[DataField]
		[NiceName("MiscellaneousPaymentPlanPolicyID")]
		public Guid? MiscellaneousPaymentPlanPolicyID { get; set; }

		/// <summary>
		/// The picklist wiring depends on string names. FinderEditMapJSON pairs this property's own
		/// name, "PaymentPlanNotificationEmailTemplateID", with "ConfirmationEmailTemplateID", and
		/// FinderNewReturnPropertyName names that same target. If this property is renamed, these
		/// literals must be updated by hand, because nothing ties them to it at compile time.
		/// </summary>
		[DataField]
		[NiceName("Payment Plan Notification Email Template")]
		[PicklistField(PicklistName = typeof(PaymentPlanReminderEmailsPickList), Mode = PicklistMode.Readonly, FinderNewReturnPropertyName = "ConfirmationEmailTemplateID", FinderEditMapJSON = "{ \"PaymentPlanNotificationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }", FinderNewCommand = "NewForPaymentPlan")]
		public Guid? PaymentPlanNotificationEmailTemplateID { get; set; }

		/// <summary>
		/// AllowBlank = true fits the Guid? type, which can hold null when no account is chosen.
		/// AllowNew = false is also set on this picklist.
		/// </summary>
		[DataField]
		[NiceName("Payment Plan Notification Email Account")]
		[PicklistField(PicklistName = typeof(AllEmailAccountsPickList), AllowNew = false, Mode = PicklistMode.Readonly, OperatingOnType = typeof(EmailAccount), AllowBlank = true)]
		public Guid? PaymentPlanNotificationEmailAccountID { get; set; }

		/// <summary>
		/// From here through Victoria Day, each holiday has its own switch. Labels tagged (USA) or
		/// (CAN) and untagged ones like Christmas are all stored the same way, and no code here
		/// links or excludes them from one another.
		/// </summary>
		[DataField]
		[NiceName("Enable Christmas Holiday")]
		public bool HolidayChristmasBool { get; set; }

		[DataField]
		[NiceName("Enable Civic Holiday (CAN)")]
		public bool HolidayCivicHolidayBool { get; set; }

		[DataField]
		[NiceName("Enable Columbus Day Holiday (USA)")]
		public bool HolidayColumbusDayBool { get; set; }

		[DataField]
		[NiceName("Enable Family Day Holiday (CAN)")]
		public bool HolidayFamilyDayBool { get; set; }

		[DataField]
		[NiceName("Enable Good Friday Holiday (CAN)")]
		public bool HolidayGoodFridayBool { get; set; }

		[DataField]
		[NiceName("Enable Independence Day Holiday (USA)")]
		public bool HolidayIndependenceDayBool { get; set; }

		[DataField]
		[NiceName("Enable Labor Day Holiday")]
		public bool HolidayLaborDayBool { get; set; }

		[DataField]
		[NiceName("Enable Memorial Day Holiday (USA)")]
		public bool HolidayMemorialDayBool { get; set; }

		[DataField]
		[NiceName("Enable Martin Luther King Jr. Holiday (USA)")]
		public bool HolidayMLKBool { get; set; }

		[DataField]
		[NiceName("Enable New Years Holiday")]
		public bool HolidayNewYearsBool { get; set; }

		[DataField]
		[NiceName("Enable Thanksgiving Holiday (CAN)")]
		public bool HolidayThanksgivingCANBool { get; set; }

		/// <summary>
		/// Canada and USA each have a separate Thanksgiving flag, so both can be enabled at the
		/// same time.
		/// </summary>
		[DataField]
		[NiceName("Enable Thanksgiving Holiday (USA)")]
		public bool HolidayThanksgivingUSABool { get; set; }

		[DataField]
		[NiceName("Enable Veterans Day Holiday")]
		public bool HolidayVeteransDayBool { get; set; }

		[DataField]
		[NiceName("Enable Victoria Day Holiday (CAN)")]
		public bool HolidayVictoriaDayBool { get; set; }

		/// <summary>
		/// The picklist type name and this property name differ in spelling; both are used exactly
		/// as written.
		/// </summary>
		[DataField]
		[NiceName("ID to prefer when generating ParentSquare Staff File")]
		[PicklistField(PicklistName = typeof(ParentSquareStaffIdBiassPickList), Mode = PicklistMode.Readonly)]
		public string ParentSquareStaffIdBias { get; set; }

		[DataField]
		[NiceName("Select Lead Contract Email Alert Frequency")]
		[PicklistField(PicklistName = typeof(LeadContractEmailAlertFrequencyPickList), DisableFinder = true)]
		public string LeadContractEmailAlertFrequency { get; set; }

		[DataField]
		[NiceName("Hide Title in ParentSquare staff.csv file")]
		public bool ParentSquareHideStaffTitle { get; set; }

		[DataField]
		[NiceName("Disable Lead Contract Payment End User Confirmation Email")]
		public bool DisableLeadContractPaymentEndUserConfirmationEmail { get; set; }

		[DataField]
		[NiceName("Enrollment Custom Form shown to guardians")]
		[PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.Readonly, OperatingOnType = typeof(MetaDataGroup))]
		public Guid? EnrollmentCustomFormShownToGuardians { get; set; }

		[DataField]
		[NiceName("Require Verification For Offline Signatures For Lead Contracts")]
		public bool RequireVerificationForOfflineSignaturesForLeadContracts { get; set; }

		/// <summary>
		/// The stored value is a string drawn from LeadEditTabsPickList. Null means no tab was
		/// chosen.
		/// </summary>
		[DataField]
		[NiceName("Tab to display First when editing a Lead")]
		[PicklistField(PicklistName = typeof(LeadEditTabsPickList), Mode = PicklistMode.Readonly)]
		public string DefaultLeadTab { get; set; }



		/// <summary>
		/// This property has no DataField attribute and no setter. Its value is computed on every
		/// read, not stored like the settings above.
		/// </summary>
		public ViewLinkConfiguration PortalSetup {
			get {
				// Each read builds a new ViewLinkConfiguration, so a caller that changes the
				// returned object does not affect later reads. It targets PortalSetupView with the
				// "MAIN" command, a text-and-icon label, and a selection of AbsolutelyNothing.
				return new ViewLinkConfiguration {
					ViewName = typeof(PortalSetupView),
					Command = "MAIN",
					Label = LabelConfiguration.TextAndIcon("Portal Setup", "tw-icon-advanced"),
					Selection = SelectionConfiguration.AbsolutelyNothing()
				};
			}
		}
	}
}
