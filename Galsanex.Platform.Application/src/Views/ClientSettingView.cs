/*
 * Stores one client's configuration for dashboard shortcuts and widgets, table page sizes, portal
 * visibility, public inquiry and donation forms, school-day types and volunteer options, as a
 * partial class deriving from ViewConfiguration. Every member is an auto-property tagged
 * DataField, and most also carry a NiceName label. Picklist attributes tie Guid members to lists
 * of records and tie several int and string members to fixed choice lists. The properties hold no
 * logic and share no state beyond their own values, so they can be set and read in any order.
 */
using System;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Common.Lib.Security;
using System.Web;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Application;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
	public partial class ClientSettingView : ViewConfiguration
	{
        /// <summary>
        /// The shortcut and widget switches use bool?, so each has three states: null (never set),
        /// true and false. Code reading them has to choose how null is treated, for example with
        /// GetValueOrDefault() or a null-coalescing default.
        /// </summary>
        [DataField]
        [NiceName( "Show 'Log Hands-On Tool' Shortcut?" )]
        public bool? HandsOnShortcutButton { get; set; }

        [DataField]
        [NiceName("Show 'Submitted Applications' Shortcut?")]
        public bool? ApplicationsShortcutButton { get; set; }

        [DataField]
        [NiceName("Show 'Submitted Contracts' Shortcut?")]
        public bool? ContractsShortcutButton { get; set; }

        [DataField]
        [NiceName("Show 'Submitted Forms' Shortcut?")]
        public bool? SubmittedFormsShortcutButton { get; set; }

        /// <summary>
        /// The property name does not match its label, so code must refer to this switch as
        /// DashboardCharts, not by the widget title shown in the label.
        /// </summary>
        [DataField]
        [NiceName("Show 'Donation Breakdown' Widget?")]
        public bool? DashboardCharts { get; set; }

        /// <summary>
        /// Boolean? is the same type as bool?. Per its label, this switch changes the figures on
        /// the donation widgets rather than showing or hiding a widget of its own.
        /// </summary>
        [DataField]
		[NiceName("Include Recurring Gift Projections for Fiscal Year on Donation Widgets?")]
		public Boolean? ProjectedRecurs { get; set; }

        [DataField]
        [NiceName("Show 'Month By Month Donations' Widget?")]
        public bool? MonthByMonthDonations { get; set; }

        [DataField]
        [NiceName("Show 'Year Over Year (To Date) Donation' Widget?")]
        public bool? YearOverYearDonations { get; set; }

        [DataField]
        [NiceName("Show 'Recent Donations' Widget?")]
        public bool? RecentDonationsWidget { get; set; }

        [DataField]
        [NiceName("Show 'Declined Payments' Widget?")]
        public bool? DeclinedPaymentsWidget { get; set; }

        [DataField]
        [NiceName("Show 'Declined eChecks' Widget?")]
        public bool? DeclinedeChecksWidget { get; set; }

        [DataField]
        [NiceName("Show 'Unresolved Transactions' Widget?")]
        public bool? UnresolvedTransactionsWidget { get; set; } 

        /// <summary>
        /// Holds the Guid of a record picked from SuperTerm.SuperTermPickList, not a year number.
        /// DisableFinder = true is set only here among these picklists, and null means nothing has
        /// been picked.
        /// </summary>
        [DataField]
        [NiceName("Enrollment Year For Leads Widgets")]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        public Guid? EnrollmentYearForLeadsWidgets { get; set; }

        /// <summary>
        /// The leads switches that follow control separate widgets. The two task widgets among them
        /// each also have a size setting and an order setting further down.
        /// </summary>
        [DataField]
        [NiceName("Show 'Leads Enrollment Funnel' Widget?")]
        public bool? LeadsBreakdownWidget { get; set; }

        [DataField]
        [NiceName("Show 'Current Status Counts of Leads' Widget?")]
        public bool? LeadsTerminalStatusesWidget { get; set; }

        [DataField]
        [NiceName("Show 'Your Oldest Overdue Leads Tasks' Widget?")]
        public bool? LeadsTasksOverdueWidget { get; set; }

        [DataField]
        [NiceName("Show 'Your Leads Tasks Due Today' Widget?")]
        public bool? LeadsTasksDueTodayWidget { get; set; }

        /// <summary>
        /// Nothing in this class limits the range, so null, zero or negative values are stored as
        /// given. This label and the next are the same text, so only the property name tells the
        /// overdue and due-today sizes apart.
        /// </summary>
        [DataField]
        [NiceName("Number of Tasks to Display")]
        public int? LeadsTasksOverdueWidgetMaxSize { get; set; }

        [DataField]
        [NiceName("Number of Tasks to Display")]
        public int? LeadsTasksDueTodayWidgetMaxSize { get; set; }

        /// <summary>
        /// The order is stored as a string taken from the OrderingPicklist attribute. There is one
        /// order setting for each of the two task widgets, and both use the identical label "Task
        /// Order".
        /// </summary>
        [DataField]
        [NiceName("Task Order")]
        [OrderingPicklist()]
        public string LeadsTasksOverdueWidgetOrder { get; set; }

        [DataField]
        [NiceName("Task Order")]
        [OrderingPicklist()]
        public string LeadsTasksDueTodayWidgetOrder { get; set; }

        [DataField]
        [NiceName("Show 'Most Recent New Leads' Widget?")]
        public bool? LeadsMostRecentNewLeadsWidget { get; set; }

        /// <summary>
        /// Despite the similar property names, this widget and the next have different labels, one
        /// for next year's projections and one for the current academic year.
        /// </summary>
        [DataField]
        [NiceName("Show 'Enrollment Projections (for next year)' Widget?")]
        public bool? LeadsEnrollmentCountsPerProgramWidget { get; set; }

        [DataField]
        [NiceName("Show 'Enrollment Counts for Current Academic Year' Widget?")]
        public bool? StudentEnrollmentCountsPerProgramWidget { get; set; }

        /// <summary>
        /// Unlike the other picklist Guids here, this one is a plain Guid rather than Guid?, so it
        /// always holds a value and code reading it cannot test for null. The values come from
        /// TermsInCurrentSuperTermPickList in Find mode, operating on Term.
        /// </summary>
        [DataField]
        [NiceName("Default Term For Enrollment Counts Widget (Optional)")]
        [PicklistField(PicklistName = typeof(TermsInCurrentSuperTermPickList), Mode = PicklistMode.Find, OperatingOnType = typeof(Term))]
        public Guid DefaultTermForEnrollmentCountsWidget { get; set; }

        /// <summary>
        /// Each of the five dashboard bands (Shortcuts, Donations, Payments, Admissions Inquiry,
        /// Enrollment) has three settings: an order number here, a collapsed flag and a title
        /// below. Nothing here forces the order numbers to be distinct, so two bands may share a
        /// value, for example both 1.
        /// </summary>
        [DataField]
        [NiceName("Shortcuts Band Order")]
        public int? ShortcutsOrder { get; set; }

        [DataField]
        [NiceName("Donations Widgets Band Order")]
        public int? DonationsWidgetsOrder { get; set; }

        [DataField]
        [NiceName("Payments Widgets Band Order")]
        public int? PaymentsWidgetsOrder { get; set; }

        [DataField]
        [NiceName("Admissions Inquiry Widgets Band Order")]
        public int? AdmissionsInquiryWidgetsOrder { get; set; }

        [DataField]
        [NiceName("Enrollment Widgets Band Order")]
        public int? EnrollmentWidgetsOrder { get; set; }

        /// <summary>
        /// All five collapsed flags share the label "Collapsed By Default". The band each one
        /// belongs to is known only from its property name.
        /// </summary>
        [DataField]
        [NiceName("Collapsed By Default")]
        public bool? ShortcutsSectionIsCollapsedByDefault{get;set;}

        [DataField]
        [NiceName("Collapsed By Default")]
        public bool? PaymentsWidgetsSectionIsCollapsedByDefault{get;set;}

        [DataField]
        [NiceName("Collapsed By Default")]
        public bool? EnrollmentWidgetsSectionIsCollapsedByDefault{get;set;}

        [DataField]
        [NiceName("Collapsed By Default")]
        public bool? AdmissionsInquirySectionIsCollapsedByDefault{get;set;}
        
        [DataField]
        [NiceName("Collapsed By Default")]
        public bool? DonationsWidgetsSectionIsCollapsedByDefault { get; set; }

        /// <summary>
        /// The five section titles are free strings with the shared label "Title for Section". Each
        /// stays null until a title is set.
        /// </summary>
        [DataField]
        [NiceName("Title for Section")]
        public string ShortcutsSectionTitle { get; set; }

        [DataField]
        [NiceName("Title for Section")]
        public string DonationsWidgetsSectionTitle { get; set; }

        [DataField]
        [NiceName("Title for Section")]
        public string PaymentsWidgetsSectionTitle { get; set; }

        [DataField]
        [NiceName("Title for Section")]
        public string AdmissionsInquiryWidgetsSectionTitle { get; set; }

        [DataField]
        [NiceName("Title for Section")]
        public string EnrollmentWidgetsSectionTitle { get; set; }

        /// <summary>
        /// The records-per-page defaults that follow all use int? with the PageSizePickList
        /// attribute. A null value means no default has been chosen for that table or tool.
        /// </summary>
        [DataField]
        [NiceName("Attendance Tool Default Records Per Page")]
        [PageSizePickList()]
        public int? AttendancePageSize { get; set; }

        [DataField]
        [NiceName("Alumni Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageAlumniTable { get; set; }

        [DataField]
        [NiceName("Associates Advisors Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageAssociatesAdvisorsTable { get; set; }

        [DataField]
        [NiceName("Companies Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageCompaniesTable { get; set; }

        [DataField]
        [NiceName("Courses Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageCoursesTable { get; set; }

        [DataField]
        [NiceName("Donations Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageDonationsTable { get; set; }

        [DataField]
        [NiceName("Donor Profiles Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageDonorProfilesTable { get; set; }

        [DataField]
        [NiceName("Employees Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageEmployeesTable { get; set; }

        [DataField]
        [NiceName("Enrollments Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageEnrollmentsTable { get; set; }

        [DataField]
        [NiceName("Leads Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageLeadsTable { get; set; }

        [DataField]
        [NiceName("Person Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPagePersonTable { get; set; }

        [DataField]
        [NiceName("Portal Documents Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPagePortalDocumentsTable { get; set; }

        [DataField]
        [NiceName("Portal Employee Directory Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPagePortalEmployeeDirectory { get; set; }

        [DataField]
        [NiceName("Portal School Directory Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPagePortalSchoolDirectory { get; set; }

        [DataField]
        [NiceName("Student Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageStudentTable { get; set; }

        [DataField]
        [NiceName("Submitted Applications Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageSubmittedApplicationsTable { get; set; }

        [DataField]
        [NiceName("Submitted Contracts Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageSubmittedContractsTable { get; set; }

        /// <summary>
        /// This combined-table size is a separate setting from the enrollment-form and people-form
        /// table sizes that follow. Changing one does not change the others.
        /// </summary>
        [DataField]
        [NiceName("Submitted Enrollment And People Forms Combined Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable { get; set; }

        [DataField]
        [NiceName("Submitted Enrollment Forms Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageSubmittedEnrollmentFormsTable { get; set; }

        [DataField]
        [NiceName("Submitted People Forms Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageSubmittedPeopleFormsTable { get; set; }

        [DataField]
        [NiceName("Teachers Table Default Records Per Page")]
        [PageSizePickList()]
        public int? RecordsPerPageTeachersTable { get; set; }

        /// <summary>
        /// UseNiceViews is the general switch. The next two apply to double-clicks on the person
        /// grid and the inquiry grid, and the two after those choose what the nice views display.
        /// </summary>
        [DataField]
        [NiceName("Use Nice Views?")]
        public bool? UseNiceViews { get; set; }

        [DataField]
        [NiceName("Use Nice View on Person Grid Double Click?")]
        public bool? UseNiceViewsOnPersonGrid { get; set; }

        [DataField]
        [NiceName("Use Nice View on Inquiry Grid Double Click?")]
        public bool? UseNiceViewsOnInquiryGrid { get; set; }

        [DataField]
        [NiceName("Show Tags in the Nice Views")]
        public bool? PortalNiceViewShowTags { get; set; }

        [DataField]
        [NiceName("Show Roles in the Nice Views?")]
        public bool? PortalNiceViewShowRoles { get; set; }

        /// <summary>
        /// Stores the joining word used in salutations, as in the label's examples where 'and',
        /// '&amp;' or 'y' join two names.
        /// </summary>
        [DataField]
        [NiceName("Word to Use for 'AND' in Salutations (e.g., 'Bob and Mary,' 'Bob & Mary,' 'Bob y Mary')")]
        public string SalutationAndWord { get; set; }

        /// <summary>
        /// From here on most switches are plain bool instead of bool?, so an unset value is simply
        /// false. These cannot tell "never set" apart from "turned off".
        /// </summary>
        [DataField]
        [NiceName("Require a date of birth on inquiry forms")]
        public bool OnlineInquiryRequireDateOfBirth { get; set; }

        /// <summary>
        /// The second NiceName argument holds a longer explanation alongside the short label, as it
        /// also does for the heard-about, two-guardians and donor-notes settings.
        /// </summary>
        [DataField]
        [NiceName("Require a mailing address on inquiry forms", "Enable this option if you would like to require users to provide a mailing address when they submit an inquiry form. If this option is disabled, user may still provide a mailing address but it is not required. Many schools prefer to leave this optional so that parents who are not prepared to provide a mailing address are not discouraged from completing the rest of the inquiry form.")]
        public bool OnlineInquiryRequireAddress { get; set; }

        /// <summary>
        /// Stores the Guid of a gradebook scale template chosen from GradebookScaleTemplatePickList
        /// in Find mode. Null means no scale has been chosen.
        /// </summary>
        [DataField]
        [NiceName("Gradebook Scale to Use for 'Override Grades' in Student Progress Snapshots")]
        [PicklistField(PicklistName = typeof(GradebookScaleTemplate.GradebookScaleTemplatePickList), Mode = PicklistMode.Find)]
        public Guid? StudentProgressScaleID { get; set; }

        [DataField]
        [NiceName("Show Student Reports & Assignment Calendar in Parent/Guardian Portal")]
        public bool ShowGradebook { get; set; }

        /// <summary>
        /// The portal visibility switches come in pairs by audience. One set covers guardians and
        /// students, and another covers teachers, employees and associates, for guardians,
        /// relatives and student date of birth.
        /// </summary>
        [DataField]
        [NiceName("Show Guardians to Guardians and Students in Portal")]
        public bool PortalShowGuardiansToGuardiansAndStudents { get; set; }

        [DataField]
        [NiceName("Show Relatives to Guardians and Students in Portal")]
        public bool PortalShowRelativesToGuardiansAndStudents { get; set; }

        [DataField]
        [NiceName("Show Student DOB to Guardians and Students in Portal")]
        public bool PortalShowDOBToGuardiansAndStudents { get; set; }

        [DataField]
        [NiceName("Show Student DOB to Teachers, Employees, and Associates in Portal")]
        public bool PortalShowDOBToTeachers { get; set; }

        [DataField]
        [NiceName("Show Guardians to Teachers, Employees, and Associates in Portal")]
        public bool PortalShowGuardiansToTeachers { get; set; }

        [DataField]
        [NiceName("Show Relatives to Teachers, Employees, and Associates in Portal")]
        public bool PortalShowRelativesToTeachers { get; set; }

        /// <summary>
        /// All four day-type settings draw on the same SchoolDayTypePickList. Nothing here stops
        /// the same type from being chosen for more than one kind of day.
        /// </summary>
        [DataField]
        [NiceName("Type for Regular School Days")]
        [PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.Find)]
        public Guid? SchoolDaySchoolDayID { get; set; }

        [DataField]
        [NiceName("Type for Non-School Work Days")]
        [PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.Find)]
        public Guid? SchoolDayNonSchoolDayWorkDayID { get; set; }

        [DataField]
        [NiceName("Type for Holidays")]
        [PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.Find)]
        public Guid? SchoolDayHolidayID { get; set; }

        [DataField]
        [NiceName("Type for Weekends")]
        [PicklistField(PicklistName = typeof(SchoolDayType.SchoolDayTypePickList), Mode = PicklistMode.Find)]
        public Guid? SchoolDayWeekendID { get; set; }

        /// <summary>
        /// Stores the Guid of a relative type from RelativeTypePickList, chosen in Find mode. Null
        /// means no default relative type is set.
        /// </summary>
        [DataField]
        [NiceName("Inquiry Default Relative Type")]
        [PicklistField(PicklistName=typeof(RelativeType.RelativeTypePickList), Mode=PicklistMode.Find)]
        public Guid? InquiryDefaultRelativeTypeID { get; set; }

        [DataField]
        [NiceName("Display Heard About fields on the public inquiry form", "These fields are used for marketing purposes to track how users heard about your institution.")]
		public Boolean InquiryShowHeardAbout { get; set; }

        /// <summary>
        /// These two advisor types use AdvisorApplicationRoleTypePicklist directly as an attribute.
        /// The associate app-role settings below name the same type through PicklistField instead.
        /// </summary>
        [DataField]
        [NiceName("Primary Advisor Type")]
        [AdvisorApplicationRoleTypePicklist()]
        public Guid? PrimaryAdvisorType { get; set; }

        [DataField]
        [NiceName("Program Advisor Type")]
        [AdvisorApplicationRoleTypePicklist()]
        public Guid? ProgramAdvisorType { get; set; }

        /// <summary>
        /// Each public donation form option is a separate flag, so for example the fund can be
        /// selectable while the appeal is not.
        /// </summary>
        [DataField]
        [NiceName("Allow User to Choose Appeal on Public Donation Forms")]
        public bool DonationPublicAllowUserToChooseAppeal { get; set; }

        [DataField]
        [NiceName("Allow User to Choose Fund on Public Donation Forms")]
        public bool DonationPublicAllowUserToChooseFund { get; set; }

        [DataField]
        [NiceName("Require an Email Address on Public Donations Forms")]
        public bool DonationPublicRequiredEmailAddress { get; set; }

        [DataField]
        [NiceName("Require an Address on Public Donations Forms")]
        public bool DonationPublicRequiredAddress { get; set; }

        [DataField]
        [NiceName("Require a Phone Number on Public Donations Forms")]
        public bool DonationPublicRequiredPhone { get; set; }

        [DataField]
        [NiceName("Allow User to Choose Campaign on Public Donation Forms")]
        public bool DonationPublicAllowUserToChooseCampaign { get; set; }

        /// <summary>
        /// These three label strings carry DoNotEncode but no NiceName, unlike nearly every other
        /// setting in this class.
        /// </summary>
        [DataField]
        [DoNotEncode()]
        public string DonationPublicCampaignLabel { get; set; }

        [DataField]
        [DoNotEncode()]
        public string DonationPublicAppealLabel { get; set; }

        [DataField]
        [DoNotEncode()]
        public string DonationPublicFundLabel { get; set; }

        /// <summary>
        /// Stored as a nullable DateTime and marked with both ManagedDate and
        /// ForceDateTimeToManagedDateString. Null means no date has been set.
        /// </summary>
        [DataField]
        [NiceName("Admission Cutoff Date", "Not currently implemented anywhere.")]
        [ManagedDate()]
        [ForceDateTimeToManagedDateString()]
        public DateTime? AdmissionCutoffDate { get; set; }

        /// <summary>
        /// Visibility of teacher address and phones is set separately for students and for
        /// guardians.
        /// </summary>
        [DataField]
        [NiceName("Show Teacher Address and Phones to Students in the Portal")]
        public bool PortalShowTeacherInfoToStudents { get; set; }

        [DataField]
        [NiceName("Show Teacher Address and Phones to Guardians in the Portal")]
        public bool PortalShowTeacherInfoToGuardians { get; set; }

        /// <summary>
        /// Like the donation labels and the check-payment text, this title string is marked
        /// DoNotEncode.
        /// </summary>
        [DataField]
        [NiceName("Associates Tab Override Title")]
        [DoNotEncode()]
        public string PortalAssociatesTabTitle { get; set; }

        /// <summary>
        /// Both associate role settings hold Guids picked through
        /// AdvisorApplicationRoleTypePicklist in Find mode. Null means no role type has been
        /// chosen.
        /// </summary>
        [DataField]
        [NiceName("Associate App Role for Class Teachers")]
        [PicklistField(PicklistName=typeof(AdvisorApplicationRoleTypePicklist), Mode=PicklistMode.Find)]
        public Guid? AssociateClassTeacherAppRoleTypeID { get; set; }

        [DataField]
        [NiceName("Associate App Role for Advisors")]
        [PicklistField(PicklistName=typeof(AdvisorApplicationRoleTypePicklist), Mode=PicklistMode.Find)]
		public Guid? AssociateAdvisorAppRoleTypeID { get; set; }

        [DataField]
        [NiceName("Donor Profile Summary Report: Show Notes","This option will enable all donor profile notes to be displayed and printed on donor profile summary reports. These reports are found by going to the Donor Profile table, selecting a profile, and then clicking on the 'Summary Report' button at the top of the table. If this option is not enabled, then donor profile notes will not appear on the summary report.")]
        public bool DonorProfileSummaryReportShowNotes { get; set; }

        /// <summary>
        /// Makes the check number optional for check payments. The text string that follows is free
        /// text marked DoNotEncode.
        /// </summary>
        [DataField]
        [NiceName("Check Number Optional for Check Payments")]
        public bool PaymentCheckNumberOptional { get; set; }

        [DataField]
        [NiceName("Text to Display When Users Pay With Check")]
        [DoNotEncode()]
        public string PaymentCheckText { get; set; }



		/// <summary>
		/// A plain bool, so it defaults to false until it is set.
		/// </summary>
		[DataField ]
        [NiceName("Guardian Show Directory(Other)")]
        public bool PortalGuardianDirectoryOtherActive { get; set; }

        /// <summary>
        /// Per its explanation, only one of the two guardian field sets is required on the public
        /// inquiry form.
        /// </summary>
        [DataField]
        [NiceName("Display fields for both guardians on public inquiry form", "If this option is enabled, the inquiry form will display two sets of fields for guardians (only one is required, though). This allows information to be entered for both parents, but it makes the inquiry form longer.")]
        public bool PublicInquiryShowTwoGuardians { get; set; }

        /// <summary>
        /// Medication, vaccination and condition uploads each have their own flag, so portal
        /// uploads can be allowed for one of them and not the others.
        /// </summary>
        [DataField]
        [NiceName("Allow Document Upload for Health Medications in Portal")]
        public bool HealthMedicationAllowUploadInPortal { get; set; }

        [DataField]
        [NiceName("Allow Document Upload for Health Vaccinations in Portal")]
        public bool HealthVaccinationAllowUploadInPortal { get; set; }

        [DataField]
        [NiceName("Allow Document Upload for Health Conditions in Portal")]
        public bool HealthConditionAllowUploadInPortal { get; set; }

        /// <summary>
        /// AllowBlank = true matches the nullable Guid, so null here means no email account is
        /// selected. AllowNew = false, and the picklist operates on EmailAccount.
        /// </summary>
        [DataField]
        [NiceName("Email Account to Use When Sending Volunteer User Alerts")]
        [PicklistField(PicklistName=typeof(EmailAccount.EmailAccountPickList), AllowNew=false, Mode=PicklistMode.Find, OperatingOnType = typeof(EmailAccount), AllowBlank = true)]
        public Guid? VolunteerUserAlertsEmailAccountID { get; set; }

        /// <summary>
        /// The volunteer settings that follow are plain bool flags and are independent of each
        /// other.
        /// </summary>
        [DataField]
        [NiceName("Auto Approve Work Logs?")]
        public bool VolunteerAutoApproveWorkLogs { get; set; }

        [DataField]
        [NiceName("Volunteer Signup: User Alert Box is Checked for Users by Default")]
        public bool VolunteerSignupUserAlertOnByDefault { get; set; }

        /// <summary>
        /// When false, which is the default for a plain bool, a health care provider's address is
        /// not flagged as required.
        /// </summary>
        [DataField]
        [NiceName("Require Address in Health Care Provider Records")]
        public bool HealthCareProviderAddressIsRequired { get; set; }

        /// <summary>
        /// Like the other plain bool flags, this one is false until it is set.
        /// </summary>
        [DataField]
        [NiceName("Volunteers May Use Only Misc Work in Portal")]
        public bool VolunteersUseOnlyMisc { get; set; }
    }
}
