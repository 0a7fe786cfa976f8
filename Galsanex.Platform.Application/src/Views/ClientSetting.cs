/*
 * Holds one client's settings as a flat set of public read-write properties, next to an empty
 * ClientSettingView marker derived from ViewConfiguration. ClientSetting has no methods,
 * constructor or validation. Callers fill it by setting properties and read them back, and every
 * setter accepts any value its type allows. Because no constructor is declared, a new instance
 * starts with each property at its type default: null for string, Guid?, int?, bool? and
 * DateTime?, false for bool, and 0 for int and decimal. The only computed member, SecurableName,
 * returns the same fixed name for every instance.
 */
using System;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application.Views
{
    /********** NOTE ***********/
    /// <summary>
    /// All properties on a ViewConfiguration instance are automatically serialized/
    /// deserealized so that all view-related settings can be set in a view UI and
    /// persisted for future use. Do not create any properties on instances of this class
    /// that are serialization-unsafe, like delegates, Page, etc.
    /// </summary>
    /// <remarks>This class is just a marker class -- required by convention.</remarks>
    public partial class ClientSettingView : ViewConfiguration
    {

    }
    /// <summary>
    /// Implements ISecurable through SecurableName. Every other member is an independent
    /// auto-property, so setting one never changes another. The mix of nullable and non-nullable
    /// types decides whether an unset value can be told from a real one. An unset bool? reads null,
    /// but an unset bool reads false, exactly like a deliberate false.
    /// </summary>
    public class ClientSetting : ISecurable
    {
        /// <summary>
        /// Stored as free text. Nothing here parses it or checks it against a list of time zones,
        /// so an unrecognized name is kept exactly as given.
        /// </summary>
        public string TimeZone { get; set; }
        public string Theme { get; set; }
        public string IconSet { get; set; }
        /// <summary>
        /// Guid? references like this one are null until assigned. Null is the only way this class
        /// expresses that nothing has been chosen, because it supplies no default ID.
        /// </summary>
        public Guid? InvoiceHeaderTemplateID { get; set; }
        /// <summary>
        /// Nullable, so a new instance reads null here. StudentIdentificationNextNumber, also a
        /// next number, is a plain int and reads 0. Code that does arithmetic with this value has
        /// to handle null first.
        /// </summary>
        public int? NextInvoiceNumber { get; set; }
        /// <summary>
        /// Kept separate from NextInvoiceNumber. Nothing in this class combines the two values or
        /// checks that the prefix is set.
        /// </summary>
        public string InvoiceNumberPrefix { get; set; }
        public Guid? InquiryMetaDataGroupID { get; set; }
        /// <summary>
        /// WorkingTerm, CurrentTerm and CurrentSuperTerm hold Guid? values even though their names
        /// carry no ID suffix. All three default to null and are independent, so nothing here keeps
        /// them consistent with one another.
        /// </summary>
        public Guid? WorkingTerm { get; set; }
        public Guid? CurrentTerm { get; set; }
        public Guid? CurrentSuperTerm { get; set; }
        public Guid? GuestPersonID { get; set; }
        public string GuestPersonTitle { get; set; }
        public Guid? EndUserNotificationEmailAccountID { get; set; }
        public Guid? EndUserDonationNotificationEmailAccountID { get; set; }
        public Guid? DefaultDonationTemplateID { get; set; }
        public Guid? DefaultCampaignForDonationWidgets { get; set; }
        public Guid? PreviousYearCampaignForDonationWidgets { get; set; }
        public Guid? DefaultPublicDonationTemplateID { get; set; }
        public string SalutationAndWord { get; set; }
        /// <summary>
        /// The Company* address and contact fields are separate strings, each null until set. None
        /// of them is required, and no format is checked, for example for the zip code, phone or
        /// email address.
        /// </summary>
        public string CompanyName { get; set; }
        public string CompanyAddress1 { get; set; }
        public string CompanyAddress2 { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyState { get; set; }
        public string CompanyZipCode { get; set; }
        public string CompanyCountry { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyEmailAddress { get; set; }
        public Guid? DefaultOnlineInquiryTemplateID { get; set; }
        public Guid? DefaultOnlineLeadInquiryTemplateID { get; set; }
        public Guid? DefaultBatchID { get; set; }
        /// <summary>
        /// A nullable day count, so null and 0 are different states. No range is enforced, so a
        /// negative value is stored as given.
        /// </summary>
        public int? PaymentReminderDays { get; set; }
        /// <summary>
        /// Non-nullable, so a new instance reads 0 here and in TranscriptDecimalsGPA rather than
        /// null. This class enforces no upper or lower bound on either.
        /// </summary>
        public int TranscriptDecimalsCredits { get; set; }
        public int TranscriptDecimalsGPA { get; set; }
        public string TranscriptHonorsSymbol { get; set; }
        public string TranscriptHonorsMessage { get; set; }
        public string TranscriptMessage { get; set; }
        public bool TranscriptShowLogo { get; set; }
        public bool TranscriptShowNotesFromAdmissionAndEnrollment { get; set; }
        public string TranscriptVersionToUseInAdmissions { get; set; }
        public Guid? QuickTranscriptStartProgram { get; set; }
        public Guid? QuickTranscriptEndProgram { get; set; }
        /// <summary>
        /// A single string. Any ordering it encodes is neither parsed nor validated here.
        /// </summary>
        public string TruancyRuleImportanceOrder { get; set; }
        public string AttendanceTakenFor { get; set; }
        /// <summary>
        /// Nine consecutive *SystemMetaDataGroupID properties start here, and
        /// VolunteerSystemMetaDataGroupID is declared further down. Each is an independent Guid?,
        /// null until assigned, and nothing prevents two of them from holding the same ID.
        /// </summary>
        public Guid? PersonSystemMetaDataGroupID { get; set; }
        public Guid? StudentSystemMetaDataGroupID { get; set; }
        public Guid? AlumnusSystemMetaDataGroupID { get; set; }
        public Guid? EnrollmentSystemMetaDataGroupID { get; set; }
        public Guid? EmployeeSystemMetaDataGroupID { get; set; }
        public Guid? HealthInfoSystemMetaDataGroupID { get; set; }
        public Guid? DonorProfileSystemMetaDataGroupID { get; set; }
        public Guid? TeacherSystemMetaDataGroupID { get; set; }
        public Guid? CompanySystemMetaDataGroupID { get; set; }
        /// <summary>
        /// Year starts are stored as strings, not dates, so no day or month value is validated or
        /// converted here.
        /// </summary>
        public string FiscalYearStart { get; set; }
        public string VolunteerYearStart { get; set; }
        /// <summary>
        /// URL settings are plain strings. Nothing here checks the scheme or format, or whether the
        /// value is absolute or relative.
        /// </summary>
        public string PortalUrl { get; set; }
        public string AdminUrl { get; set; }
        public string AttendanceExplainText { get; set; }
        public string SignupUrl { get; set; }
        public string PublicWebsiteUrl { get; set; }
        public string SignupWithCodeUrl { get; set; }
        public string SignupWithUserSignupIDUrl { get; set; }
        public string ResetPasswordUrl { get; set; }
        public string ParentEOSReportStyle { get; set; }
        /// <summary>
        /// The Portal*Active switches that begin here are bool?, so each has three states: null
        /// when never set, true or false. A reader that needs a plain yes or no must decide how to
        /// treat null. The plain bool portal settings further down do not have this third state.
        /// </summary>
        public bool? PortalGuardianActive { get; set; }
        public bool? PortalEmployeeActive { get; set; }
        public bool? PortalAssociateActive { get; set; }
        public bool? PortalTeacherActive { get; set; }
        public bool? PortalStudentActive { get; set; }
        public bool? PortalDonorActive { get; set; }
        public bool? PortalMakeDonationActive { get; set; }
        public bool? PortalMyAccountActive { get; set; }
        public bool? PortalStudentCalendarsActive { get; set; }
        public bool? PortalStudentCourseCalendarActive { get; set; }
        public bool? PortalSchoolDirectoryActive { get; set; }
        public string PortalSchoolDirectoryTitle { get; set; }
        public bool? PortalStudentListActive { get; set; }
        public bool? PortalTeacherGradebookActive { get; set; }
        public bool? PortalDocumentsActive { get; set; }
        public bool? PortalCalendarActive { get; set; }
        public string PortalDirectoryName { get; set; }
        public bool? WorkflowCloseOnNext { get; set; }
        public Guid? PortalSuperTermID { get; set; }
        public Guid? PortalGuardianDocumentsTagID { get; set; }
        public Guid? PortalEmployeeDocumentsTagID { get; set; }
        public bool? DashboardCharts { get; set; }
        public int? AttendancePageSize { get; set; }
        /// <summary>
        /// The RecordsPerPage* sizes, like AttendancePageSize above, are int?. Null means unset,
        /// and because no range is enforced, a setter also accepts 0 or a negative count.
        /// </summary>
        public int? RecordsPerPageAlumniTable { get; set; }
        public int? RecordsPerPageAssociatesAdvisorsTable { get; set; }
        public int? RecordsPerPageCompaniesTable { get; set; }
        public int? RecordsPerPageCoursesTable { get; set; }
        public int? RecordsPerPageDonationsTable { get; set; }
        public int? RecordsPerPageDonorProfilesTable { get; set; }
        public int? RecordsPerPageEmployeesTable { get; set; }
        public int? RecordsPerPageEnrollmentsTable { get; set; }
        public int? RecordsPerPageLeadsTable { get; set; }
        public int? RecordsPerPagePersonTable { get; set; }
        public int? RecordsPerPagePortalDocumentsTable { get; set; }
        public int? RecordsPerPagePortalEmployeeDirectory { get; set; }
        public int? RecordsPerPagePortalSchoolDirectory { get; set; }
        public int? RecordsPerPageStudentTable { get; set; }
        public int? RecordsPerPageSubmittedApplicationsTable { get; set; }
        public int? RecordsPerPageSubmittedContractsTable { get; set; }
        public int? RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable { get; set; }
        public int? RecordsPerPageSubmittedEnrollmentFormsTable { get; set; }
        public int? RecordsPerPageSubmittedPeopleFormsTable { get; set; }
        public int? RecordsPerPageTeachersTable { get; set; }
        /// <summary>
        /// These three flags are independent nullable values. This class defines no precedence
        /// between UseNiceViews and the grid-specific flags, so any combination, including mixed
        /// nulls, can be stored.
        /// </summary>
        public bool? UseNiceViewsOnPersonGrid { get; set; }
        public bool? UseNiceViewsOnInquiryGrid { get; set; }
        public bool? UseNiceViews { get; set; }
        public bool? PortalNiceViewShowTags { get; set; }
        public bool? PortalNiceViewShowRoles { get; set; }
        /// <summary>
        /// A plain bool, so an unset instance reads false here, which cannot be told apart from an
        /// explicit false.
        /// </summary>
        public bool OnlineInquiryRequireDateOfBirth { get; set; }
        public bool OnlineInquiryRequireAddress { get; set; }
        public Guid? StudentProgressScaleID { get; set; }
        public bool ShowGradebook { get; set; }
        public bool PortalShowGuardiansToGuardiansAndStudents { get; set; }
        public bool PortalShowRelativesToGuardiansAndStudents { get; set; }
        public bool PortalShowGuardiansToTeachers { get; set; }
        public bool PortalShowRelativesToTeachers { get; set; }
        public bool PortalShowDOBToGuardiansAndStudents { get; set; }
        public bool PortalShowDOBToTeachers { get; set; }
        /// <summary>
        /// Unlike the Portal*Active switches above, these progress flags are plain bool and cannot
        /// hold null.
        /// </summary>
        public bool PortalGuardianProgressActive { get; set; }
        public bool PortalStudentProgressActive { get; set; }
        /// <summary>
        /// The four SchoolDay* properties hold independent IDs. Nothing here stops the same ID from
        /// being assigned to more than one of them.
        /// </summary>
        public Guid? SchoolDaySchoolDayID { get; set; }
        public Guid? SchoolDayNonSchoolDayWorkDayID { get; set; }
        public Guid? SchoolDayHolidayID { get; set; }
        public Guid? SchoolDayWeekendID { get; set; }
        public Guid? InquiryDefaultRelativeTypeID { get; set; }
        public Guid? PrimaryAdvisorType { get; set; }
        public Guid? ProgramAdvisorType { get; set; }
        /// <summary>
        /// Each DonationPublicAllowUserToChoose* flag matches a DonationPublic*Label string below
        /// by name only. The pair is not linked in code, so a label can be set while its flag is
        /// false, and the reverse.
        /// </summary>
        public bool DonationPublicAllowUserToChooseAppeal { get; set; }
        public bool DonationPublicAllowUserToChooseFund { get; set; }
        public bool DonationPublicAllowUserToChooseCampaign { get; set; }
        public string DonationPublicAppealLabel { get; set; }
        public string DonationPublicFundLabel { get; set; }
        public string DonationPublicCampaignLabel { get; set; }
        public bool DonationPublicRequiredEmailAddress { get; set; }
        public bool DonationPublicRequiredAddress { get; set; }
        public bool DonationPublicRequiredPhone { get; set; }
        /// <summary>
        /// A nullable date that is null until set. This class does no time-zone or DateTimeKind
        /// handling, so the value is kept exactly as assigned.
        /// </summary>
        public DateTime? AdmissionCutoffDate { get; set; }
        public bool PortalShowTeacherInfoToStudents { get; set; }
        public bool PortalShowTeacherInfoToGuardians { get; set; }
        public string PortalAssociatesTabTitle { get; set; }
        public Guid? AssociateClassTeacherAppRoleTypeID { get; set; }
        public Guid? AssociateAdvisorAppRoleTypeID { get; set; }
        public bool DonorProfileSummaryReportShowNotes { get; set; }
        public bool PaymentCheckNumberOptional { get; set; }
        public string PaymentCheckText { get; set; }
        public bool PortalGuardianDirectoryOtherActive { get; set; }
        public bool PublicInquiryShowTwoGuardians { get; set; }
        public bool HealthMedicationAllowUploadInPortal { get; set; }
        public bool HealthVaccinationAllowUploadInPortal { get; set; }
        public bool HealthConditionAllowUploadInPortal { get; set; }
        public Guid? VolunteerUserAlertsEmailAccountID { get; set; }
        public bool VolunteerAutoApproveWorkLogs { get; set; } // default false
        public bool VolunteerSignupUserAlertOnByDefault { get; set; } // default false
        public bool HealthCareProviderAddressIsRequired { get; set; }
        public bool VolunteersUseOnlyMisc { get; set; }
        public bool HealthInfoTrackBloodType { get; set; }
        /// <summary>
        /// Plain int counts, each reading 0 on a new instance. No range is enforced, so a negative
        /// requirement is stored as given.
        /// </summary>
        public int EmergencyContactsRequired { get; set; }
        public int HealthCareProvidersPhysicianRequired { get; set; }
        public int HealthCareProvidersDentistsRequired { get; set; }
        public int HealthCareProvidersHospitalsRequired { get; set; }
        /// <summary>
        /// Plain bool switches, each reading false on a new instance until set.
        /// </summary>
        public bool HealthCareProvidersUsedByClient { get; set; }
        public bool HealthConditionsUsedByCient { get; set; }
        public bool HealthMedicationsUsedByCient { get; set; }
        public bool HealthPermissionsUsedByCient { get; set; }
        public bool HealthVaccinationsUsedByCient { get; set; }
        public string SchoolIdentification { get; set; }
        public bool InquiryShowHeardAbout { get; set; } // default false
        public bool AllowAnonymousUserSignup { get; set; } // default false
        /// <summary>
        /// Another plain URL string, kept apart from PortalUrl with no link between the two in this
        /// class.
        /// </summary>
        public string LeadPortalUrl { get; set; }
        public Guid? PortalSignupLinkTemplateID { get; set; }
        public Guid? LeadSignupLinkTemplateID { get; set; }
        public bool PortalAllowAddInquiry { get; set; } // default false
        public bool PortalAllowAddSelfInquiry { get; set; } // default false
        public bool InquiryShowAddresses { get; set; }
        public bool InquiryRequireEmailAddress { get; set; } // default false
        //Pictures Settings for Window quick views. 
        public bool PictureShowLeadInAdminQuickView { get; set; }
        public bool PictureShowPersonInAdminQuickView { get; set; }
        public bool PictureShowToParentsAndStudentsInPortalQuickView { get; set; }
        public bool PictureShowToTeachersAssociatesEmployeesInPortalQuickView { get; set; }
        //General Alerts
        public Guid? GeneralAlertsDistributionListID { get; set; }
        public bool NotesDefaultToPublic { get; set; }
        public string PublicInquiryLeadSource { get; set; }
        public Guid? PublicInquiryIntroTextTemplateID { get; set; }
        public bool EnableNonBinaryGenderOption { get; set; }
        public bool MetaDataItemDefaultToPublic { get; set; }
        public bool UseLeadsForReenrollment { get; set; }
        /// <summary>
        /// A plain int, so a new instance reads 0. No minimum is enforced, and this class gives no
        /// special meaning to 0.
        /// </summary>
        public int SignupInvitationExpirationInMonths { get; set; }
        public bool DonationAllowAnonymous { get; set; }
        public bool DonationPublicShowGiftMatching { get; set; }
        public Guid? SchoolMessengerSuperTermID { get; set; }
        public Guid? ParentSquareSuperTermID { get; set; }
        public bool ParentSquareIncludeProgramsAsCourses { get; set; }
        public Guid? Office365SuperTermID { get; set; }
        public bool Office365IncludeProgramsAsCourses { get; set; }
        public bool EmergencyContactsRequirePhone { get; set; }
        // Subscription Confirmation Emails
        public Guid? DonationRecurringGiftActualizeConfirmationEmailTemplateID { get; set; }
        public Guid? DonationPledgePaymentConfirmationEmailTemplateID { get; set; }
        public Guid? DonationExternalPaymentConfirmationEmailTemplateID { get; set; }
        public Guid? VolunteerSystemMetaDataGroupID { get; set; }
        public bool CalendarShowResourcesInAdmin { get; set; }
        public bool DonationPublicUseCaptcha { get; set; }
        public bool GradebookTeachersCannotOverrideGrades { get; set; }
        public string CollegeAdmissionGPATitleOnReports { get; set; }
        /// <summary>
        /// The XAP* settings are all strings, including XAPUseGPAA and XAPUseGPAB, whose names read
        /// like switches. Nothing here converts them to bool, so any text is accepted.
        /// </summary>
        public string XAPWeightedCourseIndicator { get; set; }
        public string XAPTransferCourseIndicator { get; set; }
        public string XAPGPALabelA { get; set; }
        public string XAPGPALabelB { get; set; }
        public string XAPUseGPAA { get; set; }
        public string XAPUseGPAB { get; set; }
        /// <summary>
        /// StudentIdentificationNextNumber, on the next line, is a plain int that starts at 0 and
        /// is not tied to this flag in code. An int holds at most 2,147,483,647, and this class
        /// does nothing when that limit is reached.
        /// </summary>
        public bool StudentIdentificationAutoGenerate { get; set; }
        public int StudentIdentificationNextNumber { get; set; }
        public Guid? MultiPartFormHelpUsCoverTemplateID { get; set; }
        /// <summary>
        /// A decimal that reads 0 on a new instance. No range or scale is enforced, so any decimal
        /// value is kept exactly as set.
        /// </summary>
        public decimal MultiPartFormHelpUsCoverPercentage { get; set; }
        public bool AllowAssessmentOverride { get; set; }
        /// <summary>
        /// Three custom-role filter IDs, independent of one another and each null until assigned.
        /// </summary>
        public Guid? CustomRole1FilterID { get; set; }
        public Guid? CustomRole2FilterID { get; set; }
        public Guid? CustomRole3FilterID { get; set; }
        public bool ShowEmployeeDateOfBirth { get; set; }
        public bool ObfuscateStudentGovernmentIDs { get; set; }
        public bool AuthNetAlertOnErrorOnly { get; set; }
        /// <summary>
        /// Two independent flags. This class defines no rule for combining them, so both can be
        /// true at the same time.
        /// </summary>
        public bool DisableSSOFromAccountOptionsForAdmins { get; set; }
        public bool DisableSSOFromAccountOptionsForAll { get; set; }
        public bool HideAddressSalutationsInPortalDirectory { get; set; }
        // for the new serialization process.
        public string JalmeVoClientDomain { get; set; }
        public Guid? JalmeVoClientID { get; set; }
        /// <summary>
        /// Unlike JalmeVoClientID, this number is non-nullable, so an unset instance reads 0 rather
        /// than null.
        /// </summary>
        public int JalmeVoClientNumber { get; set; }
        public string CompanyDomainName { get; set; }
        /// <summary>
        /// A plain bool, so a new instance reads false until it is set explicitly.
        /// </summary>
        public bool IsTestingSite { get; set; }
        public string ZendeskOrganizationID { get; set; }
        //for the backup storage purposes
        public string LatestBackup { get; set; }
        public string LatestRestore { get; set; }
        /// <summary>
        /// The *ShortcutButton flags are plain bool, so every shortcut reads false on a new
        /// instance until it is set.
        /// </summary>
        public bool PeopleShortcutButton { get; set; }
        public bool StudentsShortcutButton { get; set; }
        public bool EnrollmentsShortcutButton { get; set; }
        public bool ExtendedCareCalendarShortcutButton { get; set; }
        public bool LeadsShortcutButton { get; set; }
        public bool NewLeadShortcutButton { get; set; }
        public bool DonorProfilesShortcutButton { get; set; }
        public bool NewDonationShortcutButton { get; set; }
        public bool DonationReportsShortcutButton { get; set; }
        public bool HandsOnShortcutButton { get; set; }
        public bool ApplicationsShortcutButton { get; set; }
        public bool ContractsShortcutButton { get; set; }
        public bool SubmittedFormsShortcutButton { get; set; }
        public bool ProjectedRecurs { get; set; }
        public bool MonthByMonthDonations { get; set; }
        public bool YearOverYearDonations { get; set; }
        public bool DeclinedPaymentsWidget { get; set; }
        public bool DeclinedeChecksWidget { get; set; }
        /// <summary>
        /// A nullable ID that is null until assigned. It is separate from the term and super-term
        /// settings above, and nothing here keeps them in step.
        /// </summary>
        public Guid? EnrollmentYearForLeadsWidgets { get; set; }
        public bool LeadsBreakdownWidget { get; set; }
        public bool LeadsTerminalStatusesWidget { get; set; }
        public bool LeadsTasksOverdueWidget { get; set; }
        /// <summary>
        /// Max sizes are int?, so they are null when unset. A setter accepts 0 or negatives, and
        /// nothing here clamps them.
        /// </summary>
        public int? LeadsTasksOverdueWidgetMaxSize { get; set; }
        public bool LeadsTasksDueTodayWidget { get; set; }
        public int? LeadsTasksDueTodayWidgetMaxSize { get; set; }
        /// <summary>
        /// Widget ordering is free text, not an enum, so an unrecognized ordering value is stored
        /// as given.
        /// </summary>
        public string LeadsTasksOverdueWidgetOrder { get; set; }
        public string LeadsTasksDueTodayWidgetOrder { get; set; }
        public bool LeadsMostRecentNewLeadsWidget { get; set; }
        public bool LeadsEnrollmentCountsPerProgramWidget { get; set; }
        public bool StudentEnrollmentCountsPerProgramWidget { get; set; }
        public Guid? DefaultTermForEnrollmentCountsWidget { get; set; }
        public bool RecentDonationsWidget { get; set; }
        /// <summary>
        /// The five section *Order values, from ShortcutsOrder to EnrollmentWidgetsOrder, are
        /// independent int? values. Nothing prevents duplicates or gaps. For example,
        /// ShortcutsOrder 1 together with DonationsWidgetsOrder 1 is accepted as is.
        /// </summary>
        public int? ShortcutsOrder { get; set; }
        public int? DonationsWidgetsOrder { get; set; }
        public int? PaymentsWidgetsOrder { get; set; }
        public int? AdmissionsInquiryWidgetsOrder { get; set; }
        public int? EnrollmentWidgetsOrder { get; set; }
        /// <summary>
        /// The *IsCollapsedByDefault flags are plain bool, so every section reads as not collapsed
        /// on a new instance.
        /// </summary>
        public bool ShortcutsSectionIsCollapsedByDefault { get; set; }
        public bool PaymentsWidgetsSectionIsCollapsedByDefault { get; set; }
        public bool EnrollmentWidgetsSectionIsCollapsedByDefault { get; set; }
        public bool AdmissionsInquirySectionIsCollapsedByDefault { get; set; }
        public bool DonationsWidgetsSectionIsCollapsedByDefault { get; set; }
        /// <summary>
        /// Section titles are null until set. This class supplies no fallback text for a null or
        /// empty title.
        /// </summary>
        public string ShortcutsSectionTitle { get; set; }
        public string DonationsWidgetsSectionTitle { get; set; }
        public string PaymentsWidgetsSectionTitle { get; set; }
        public string AdmissionsInquiryWidgetsSectionTitle { get; set; }
        public string EnrollmentWidgetsSectionTitle { get; set; }
        public bool ShowGuardiansOnLeadsTable { get; set; }
        public string EmailForCanvasUserID { get; set; }

        /// <summary>
        /// Computed on each read and identical for every instance, because it depends on no
        /// property. It is the only property here without a setter, so assigning to it does not
        /// compile.
        /// </summary>
        public string SecurableName
        {
            get
            {
                // A constant, so changing this text changes the name for every ClientSetting at
                // once, not just for one instance.
                return "ClientSetting";
            }
        }
        /// <summary>
        /// Four custom widget IDs, each matching a ShowLegendForCustomLeadsReportWidget flag by its
        /// number. The pairing exists only in the names, so a legend flag can be true while its
        /// widget ID is null.
        /// </summary>
        public Guid? CustomLeadsReportWidget1ID { get; set; }
        public Guid? CustomLeadsReportWidget2ID { get; set; }
        public Guid? CustomLeadsReportWidget3ID { get; set; }
        public Guid? CustomLeadsReportWidget4ID { get; set; }
        public bool ShowLegendForCustomLeadsReportWidget1 { get; set; }
        public bool ShowLegendForCustomLeadsReportWidget2 { get; set; }
        public bool ShowLegendForCustomLeadsReportWidget3 { get; set; }
        public bool ShowLegendForCustomLeadsReportWidget4 { get; set; }
        public bool WaitlistedLeadsWidget { get; set; }
        /// <summary>
        /// Ordering is stored as free text, just as for the other widget orderings above.
        /// </summary>
        public string WaitlistedLeadsWidgetOrdering { get; set; }
        public bool OnHoldLeadsWidget { get; set; }
        public string OnHoldLeadsWidgetOrdering { get; set; }
        public bool LeadsWithIssuesWidget { get; set; }
        public bool StalledLeadsWidgets { get; set; }
        public bool StudentsEnrolledWithAttritionsWidget { get; set; }
        public bool UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget { get; set; }
        /// <summary>
        /// A plain int day count that reads 0 on a new instance. No minimum is enforced, and it is
        /// independent of StalledLeadsWidgets.
        /// </summary>
        public int NumberOfDaysForStalledLeads { get; set; }
        public string OrderingForStalledLeads { get; set; }
        public int? StalledLeadsMaxNumber { get; set; }
        public bool ExtendedCareWaitlistWidget { get; set; }
        public bool OutstandingFormsWidget { get; set; }
        public bool OutstandingContractFormsWidget { get; set; }
        public Guid? DefaultMultiPartFormIDForOutstandingFormsWidget { get; set; }
        public Guid? DefaultMultiPartFormIDForOutstandingContractFormsWidget { get; set; }
        /// <summary>
        /// An int?, so null and 0 are separate states, and the type also allows negative values.
        /// </summary>
        public int? NumberOfDaysAfterDueDateToHideMPFForm { get; set; }
        public Guid? DefaultContractFormsSuperTermID { get; set; }
        public Guid? DefaultOutstandingContractsFormProgramGroupID { get; set; }
        public string DefaultNewOrReenrollmentForContracts { get; set; }
        public int? WaitlistedLeadsWidgetMaxSize { get; set; }
        public int? OnHoldLeadsWidgetMaxSize { get; set; }
        /// <summary>
        /// Display counts are plain int, so both read 0 on a new instance. They are independent of
        /// the ShowRecentlyReturned* flags below, which also start false.
        /// </summary>
        public int NumberOfRecentlyReturnedContractsToDisplay { get; set; }
        public int NumberOfRecentlyReturnedFormsToDisplay { get; set; }
        public bool ShowRecentlyReturnedForms { get; set; }
        public bool ShowRecentlyReturnedContracts { get; set; }
        public bool AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo { get; set; }
        public bool EnableTuitionManagement { get; set; }
        public string DefaultFilterForGradebook { get; set; }
        public string SchoolType { get; set; }
        public bool EnableECheckMultipleEntryVerification { get; set; }
        public bool PortalShowHealthInfoToTeachers { get; set; }
        public Guid? StudentCustomFormShownToTeachers { get; set; }
        public Guid? StudentCustomFormShownToGuardians { get; set; }
        public bool UnresolvedTransactionsWidget { get; set; }
        public string RedirectURLForInquiryFormSubmission { get; set; }
        public string RedirectURLForDonationFormSubmission { get; set; }
        public bool HideAllLeadTasks { get; set; }
        /// <summary>
        /// Two independent flags. Nothing here forbids both being true or defines which one wins.
        /// </summary>
        public bool AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved { get; set; }
        public bool AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved { get; set; }
        public Guid? DefaultExtendedCarePaymentPlanPolicy { get; set; }
        public bool RollupMissedPaymentSchedulesInDeposit { get; set; }
        public bool EnableTemporaryAndPermanentExceptionSettingsForVaccines { get; set; }
        /// <summary>
        /// Nullable template, account and policy IDs, each null until assigned and not checked
        /// against one another.
        /// </summary>
        public Guid? MiscellaneousPaymentPlanPolicyID { get; set; }
        public Guid? PaymentPlanNotificationEmailTemplateID { get; set; }
        public Guid? PaymentPlanNotificationEmailAccountID { get; set; }
        /// <summary>
        /// The fifteen Holiday*Bool flags are plain bool, so a new instance has every holiday
        /// switched off. Each one is set independently.
        /// </summary>
        public bool HolidayCanadaDayBool { get; set; }
        public bool HolidayChristmasBool { get; set; }
        public bool HolidayCivicHolidayBool { get; set; }
        public bool HolidayColumbusDayBool { get; set; }
        public bool HolidayFamilyDayBool { get; set; }
        public bool HolidayGoodFridayBool { get; set; }
        public bool HolidayIndependenceDayBool { get; set; }
        public bool HolidayLaborDayBool { get; set; }
        public bool HolidayMemorialDayBool { get; set; }
        public bool HolidayMLKBool { get; set; }
        public bool HolidayNewYearsBool { get; set; }
        public bool HolidayThanksgivingCANBool { get; set; }
        public bool HolidayThanksgivingUSABool { get; set; }
        public bool HolidayVeteransDayBool { get; set; }
        public bool HolidayVictoriaDayBool { get; set; }
        /// <summary>
        /// Stored as a string. Nothing here parses it as a number or checks its format.
        /// </summary>
        public string ParentSquareStaffIdBias { get; set; }
        public bool ParentSquareHideStaffTitle { get; set; }
        public bool DisableLeadContractPaymentEndUserConfirmationEmail { get; set; }
        /// <summary>
        /// The frequency is free text, not an enum or a TimeSpan, so any string is accepted and
        /// stored as given.
        /// </summary>
        public string LeadContractEmailAlertFrequency { get; set; }
        public bool RequireVerificationForOfflineSignaturesForLeadContracts { get; set; }
        /// <summary>
        /// Like the other strings, this one is null on a new instance and is not checked against
        /// any list of tabs.
        /// </summary>
        public string DefaultLeadTab { get; set; }
        
    }
}
