/*
 * Builds the Save action of the client settings view as an ActionConfiguration that is created
 * afresh on each read of the Save property. Its command, label, dirty handling, selection rule,
 * mask text and EDIT security are set before a lambda is attached as its method. When that lambda
 * runs, it calls Setting.App.Reconcile, reads each setting from p through GetValueOr with a
 * fallback per key, and resolves the time zone id to a TimeZoneInfo. It then writes the values
 * through SetValue, some with the ClientSettings qualifier and some by bare name, and returns
 * ValidationResult.Successful once no call has thrown.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View configuration for client-wide settings. Its Save action writes every setting from a
    /// single request.
    /// </summary>
    public partial class ClientSettingView : ViewConfiguration
    {

        /// <summary>
        /// A new ActionConfiguration is built on each get. Every caller therefore receives its own
        /// instance, and changes made to one do not reach another.
        /// </summary>
        public ActionConfiguration Save
        {
            // Reading Save only builds and returns a configuration. The lambda handed to Method is
            // stored, not invoked, so no setting is read from p or written through SetValue until
            // the action is run. The dirty, security, label and selection objects are also created
            // again on each get, next to the new ActionConfiguration.
            get
            {
                // Each property below is assigned on this local variable before it is returned at
                // the end of the getter, so a caller of Save never receives an instance whose
                // Method has not yet been set.
                var save = new ActionConfiguration();
                // The command is a plain string literal, so the compiler does not catch a change
                // to its spelling. Any code that refers to this action by its command text has to
                // change with it.
                save.Command = "SAVE";
                // CausesDataChange is set to true, and the method below does change data on every
                // run. Even a request that carries none of the keys writes settings, because each
                // absent key is written as its fallback value.
                save.CausesDataChange = true;
                // TextAndIcon takes the visible text first and the icon class second, and the two
                // literals here are passed in that order. Swapping them would show the icon class
                // name as the button text.
                save.Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save");
                // The dirty settings are a fresh DirtyConfiguration with DisableUntil set to true.
                // ResetDirty is also set to true a few lines down, so both dirty-related switches
                // on this action are on.
                save.Dirty = new DirtyConfiguration {DisableUntil = true};
                // The action is secured by the EDIT permission on ClientSetting.
                save.SecureWith = new ViewSecurity(typeof (ClientSetting), "EDIT");
                save.ResetDirty = true;
                // The selection rule comes from the IsRequiredAndAutoSelectFirst factory. The
                // lambda below never reads a selected record, though; all of its input comes from
                // named keys on p, whatever selection this rule produces.
                save.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // The mask is a literal assigned on each get. It depends on neither p nor any
                // stored setting, so it reads the same for every save.
                save.Mask = "Saving Your User Settings...";
                // Every value is read before the first SetValue runs. Keep that order, so that an
                // exception while reading or while resolving the time zone stops the save before
                // anything has been written.
                save.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // Reconcile is called before the first GetValueOr, so if it throws, nothing
                    // has been read from p and no setting has been written yet. Any value it
                    // returns is discarded, and the call is made only for what it does to
                    // Setting.App.
                    Setting.App.Reconcile();
                    // Where the fallback is the null literal, the type argument has to be written
                    // out, as in GetValueOr<string>(key, null), because C# cannot infer T from
                    // null alone. Where the fallback is a typed literal such as 15, true or an
                    // empty string, T is inferred from it, so that literal also fixes the type of
                    // the value read.
                    var theme = p.GetValueOr<string>("Theme", null);
                    var iconSet = p.GetValueOr<string>("IconSet", null);
                    // Reading as Guid? rather than Guid is what allows a null fallback. A plain
                    // Guid read needs a concrete Guid as its fallback, as the JalmeVoClientID read
                    // further down does with Guid.NewGuid().
                    var invoiceHeaderTemplateID = p.GetValueOr<Guid?>("InvoiceHeaderTemplateID", null);
                    var inquiryMetaDataGroupID = p.GetValueOr<Guid?>("InquiryMetaDataGroupID", null);
                    var workingTerm = p.GetValueOr<Guid?>("WorkingTerm", null);
                    var currentTerm = p.GetValueOr<Guid?>("CurrentTerm", null);
                    var currentSuperTerm = p.GetValueOr<Guid?>("CurrentSuperTerm", null);
                    var guestPersonID = p.GetValueOr<Guid?>("GuestPersonID", null);
                    var endUserNotificationEmailAccountID = p.GetValueOr<Guid?>("EndUserNotificationEmailAccountID",
                                                                                null);
                    var endUserDonationNotificationEmailAccountID =
                        p.GetValueOr<Guid?>("EndUserDonationNotificationEmailAccountID", null);
                    // Company fields default to the empty string rather than null. An omitted
                    // field is stored as "", while most other text settings below are stored as
                    // null.
                    var companyName = p.GetValueOr("CompanyName", "");
                    // The key here is CompanyAddress1, while the variable and the setting it
                    // reaches are named CompanyAddressLine1; CompanyAddress2 is paired with
                    // CompanyAddressLine2 in the same way. The form has to send the short key
                    // names, or the empty-string fallback is stored instead.
                    var companyAddressLine1 = p.GetValueOr("CompanyAddress1", "");
                    var companyAddressLine2 = p.GetValueOr("CompanyAddress2", "");
                    var companyCity = p.GetValueOr("CompanyCity", "");
                    var companyState = p.GetValueOr("CompanyState", "");
                    var companyZipCode = p.GetValueOr("CompanyZipCode", "");
                    var companyCountry = p.GetValueOr("CompanyCountry", "");
                    // The key is CompanyPhone, but its value is written to CompanyPhoneNumber. The
                    // key name and the setting name are not interchangeable.
                    var companyPhoneNumber = p.GetValueOr("CompanyPhone", "");
                    var companyEmailAddress = p.GetValueOr("CompanyEmailAddress", "");
                    var defaultOnlineInquiryTemplateID = p.GetValueOr<Guid?>("DefaultOnlineInquiryTemplateID", null);
                    // The key carries the Default prefix that the local variable name drops. The
                    // value still reaches DefaultOnlineLeadInquiryTemplateID when it is written.
                    var onlineLeadInquiryTemplateID = p.GetValueOr<Guid?>("DefaultOnlineLeadInquiryTemplateID", null);
                    // T is inferred as int from the literal 15. A request without
                    // PaymentReminderDays stores 15, and one sending 30 stores 30.
                    var paymentReminderDays = p.GetValueOr("PaymentReminderDays", 15);
                    var paymentCheckText = p.GetValueOr<string>("PaymentCheckText", null);
                    // -1 means the value was not sent; the positive check at the end of the save
                    // then skips the write.
                    var nextInvoiceNumber = p.GetValueOr("NextInvoiceNumber", -1);
                    // The default covers a missing key. The trailing ?? also turns a null value
                    // into "INV", so the stored prefix is never null.
                    var invoiceNumberPrefix = p.GetValueOr<string>("InvoiceNumberPrefix", "INV") ?? "INV";
                    // Both transcript decimal counts are plain int reads with a fallback of 3, so
                    // each omitted key stores 3. Their keys, TranscriptDecimalsCredits and
                    // TranscriptDecimalsGPA, differ from the setting names
                    // TranscriptCreditsEarnedDecimalPlaces and TranscriptGPADecimalPlaces that
                    // receive them.
                    var transcriptCreditsEarnedDecimalPlaces = p.GetValueOr("TranscriptDecimalsCredits", 3);
                    var transcriptGPADecimalPlaces = p.GetValueOr("TranscriptDecimalsGPA", 3);
                    // The default message begins with the default symbol. If either default
                    // changes, change the other as well, so that the message still refers to the
                    // same mark.
                    var transcriptHonorsSymbol = p.GetValueOr("TranscriptHonorsSymbol", "☨");
                    var transcriptHonorsMessage = p.GetValueOr("TranscriptHonorsMessage", "☨ denotes Honors Credit.");
                    var transcriptMessage = p.GetValueOr<string>("TranscriptMessage", null);
                    // Each bool fallback is inferred from its literal, so every flag has its own
                    // result for an omitted key. TranscriptShowLogo, for example, is written as
                    // false when its key is missing, while ShowGuardiansOnLeadsTable further down
                    // is written as true.
                    var transcriptShowLogo = p.GetValueOr("TranscriptShowLogo", false);
                    // The key uses Admission in the singular, matching the setting
                    // TranscriptShowNotesFromAdmissionAndEnrollment. Only the local variable uses
                    // the plural, so renaming the variable has no effect on what the form must
                    // send.
                    var transcriptShowNotesFromAdmissionsAndEnrollment =
                        p.GetValueOr("TranscriptShowNotesFromAdmissionAndEnrollment", false);
                    var transcriptVersionToUseInAdmissions = p.GetValueOr<string>("TranscriptVersionToUseInAdmissions", null);
                    var quickTranscriptStartProgram = p.GetValueOr<Guid?>("QuickTranscriptStartProgram", null);
                    var quickTranscriptEndProgram = p.GetValueOr<Guid?>("QuickTranscriptEndProgram", null);
                    var defaultDonationTemplateID = p.GetValueOr<Guid?>("DefaultDonationTemplateID", null);
                    var defaultCampaignForDonationWidgets = p.GetValueOr<Guid?>("DefaultCampaignForDonationWidgets", null);
                    var previousYearCampaignForDonationWidgets = p.GetValueOr<Guid?>("PreviousYearCampaignForDonationWidgets", null);
                    var showGuardiansOnLeadsTable = p.GetValueOr("ShowGuardiansOnLeadsTable", true);
                    var defaultPublicDonationTemplateID = p.GetValueOr<Guid?>("DefaultPublicDonationTemplateID", null);
                    // These two string settings fall back to fixed literals instead of null. An
                    // omitted key stores exactly MoreImportantFirst or SCHOOLDAYONLY, with that
                    // casing, and a value the client sends is stored with whatever casing it
                    // arrives in.
                    var truancyRuleImportanceOrder = p.GetValueOr("TruancyRuleImportanceOrder", "MoreImportantFirst");
                    var attendanceTakenFor = p.GetValueOr("AttendanceTakenFor", "SCHOOLDAYONLY");
                    var personSystemMetaDataGroupID = p.GetValueOr<Guid?>("PersonSystemMetaDataGroupID", null);
                    // FiscalYearStart is kept as text and is not parsed here. Whatever string
                    // arrives is what SetValue receives, and null is written when the key is
                    // absent.
                    var fiscalYearStart = p.GetValueOr<string>("FiscalYearStart", null);
                    var studentSystemMetaDataGroupID = p.GetValueOr<Guid?>("StudentSystemMetaDataGroupID", null);
                    var donorProfileSystemMetaDataGroupID = p.GetValueOr<Guid?>("DonorProfileSystemMetaDataGroupID", null);
                    var alumnusSystemMetaDataGroupID = p.GetValueOr<Guid?>("AlumnusSystemMetaDataGroupID", null);
                    var enrollmentSystemMetaDataGroupID = p.GetValueOr<Guid?>("EnrollmentSystemMetaDataGroupID", null);
                    var employeeSystemMetaDataGroupID = p.GetValueOr<Guid?>("EmployeeSystemMetaDataGroupID", null);
                    var healthInfoSystemMetaDataGroupID = p.GetValueOr<Guid?>("HealthInfoSystemMetaDataGroupID", null);
                    var teacherSystemMetaDataGroupID = p.GetValueOr<Guid?>("TeacherSystemMetaDataGroupID", null);
                    var companySystemMetaDataGroupID = p.GetValueOr<Guid?>("CompanySystemMetaDataGroupID", null);
                    // The URL keys, from PublicWebsiteUrl through ResetPasswordUrl, are read as
                    // plain strings. Nowhere in this method are they parsed or checked as URLs, so
                    // what arrives is what SetValue stores.
                    var publicWebsiteUrl = p.GetValueOr<string>("PublicWebsiteUrl", null);
                    var portalUrl = p.GetValueOr<string>("PortalUrl", null);
                    var adminUrl = p.GetValueOr<string>("AdminUrl", null);
                    var attendanceExplainText = p.GetValueOr<string>("AttendanceExplainText", null);
                    var signupUrl = p.GetValueOr<string>("SignupUrl", null);
                    var signupWithCodeUrl = p.GetValueOr<string>("SignupWithCodeUrl", null);
                    var signupWithUserSignupIDUrl = p.GetValueOr<string>("SignupWithUserSignupIDUrl", null);
                    var resetPasswordUrl = p.GetValueOr<string>("ResetPasswordUrl", null);
                    var parentEOSReportStyle = p.GetValueOr<string>("ParentEOSReportStyle", null);
                    var portalGuardianActive = p.GetValueOr("PortalGuardianActive", true);
                    var portalCalendarActive = p.GetValueOr("PortalCalendarActive", true);
                    var portalEmployeeActive = p.GetValueOr("PortalEmployeeActive", true);
                    var portalAssociateActive = p.GetValueOr("PortalAssociateActive", true);
                    var portalTeacherActive = p.GetValueOr("PortalTeacherActive", true);
                    var portalStudentActive = p.GetValueOr("PortalStudentActive", true);
                    var portalDonorActive = p.GetValueOr("PortalDonorActive", true);
                    var portalMakeDonationActive = p.GetValueOr("PortalMakeDonationActive", true);
                    var portalMyAccountActive = p.GetValueOr("PortalMyAccountActive", true);
                    var portalStudentProgressActive = p.GetValueOr("PortalStudentProgressActive", true);
                    var portalGuardianProgressActive = p.GetValueOr("PortalGuardianProgressActive", true);
                    var portalStudentCalendarsActive = p.GetValueOr("PortalStudentCalendarsActive", true);
                    var portalStudentCourseCalendarActive = p.GetValueOr("PortalStudentCourseCalendarActive", true);
                    var portalSchoolDirectoryActive = p.GetValueOr("PortalSchoolDirectoryActive", true);
                    var portalGuardianDirectoryOtherActive = p.GetValueOr("PortalGuardianDirectoryOtherActive", true);
                    var portalSchoolDirectoryTitle = p.GetValueOr<string>("PortalSchoolDirectoryTitle", null);
                    var portalStudentListActive = p.GetValueOr("PortalStudentListActive", true);
                    var portalTeacherGradebookActive = p.GetValueOr("PortalTeacherGradebookActive", true);
                    var portalDocumentsActive = p.GetValueOr("PortalDocumentsActive", true);
                    var portalDirectoryName = p.GetValueOr<string>("PortalDirectoryName", null);
                    var workflowCloseOnNext = p.GetValueOr("WorkflowCloseOnNext", true);
                    // This value is stored under SchoolDirectorySuperTermID, not under a property
                    // named after this key.
                    var portalSuperTermID = p.GetValueOr<Guid?>("PortalSuperTermID", null);
                    // The guardian and employee document tag IDs are independent Guid? reads. Each
                    // one is written to the setting of the same name as its key.
                    var portalGuardianDocumentsTagID = p.GetValueOr<Guid?>("PortalGuardianDocumentsTagID", null);
                    var portalEmployeeDocumentsTagID = p.GetValueOr<Guid?>("PortalEmployeeDocumentsTagID", null);
                    // All three nice-view flags fall back to true, so a request that leaves any of
                    // them out stores true for that flag on this save.
                    var useNiceViews = p.GetValueOr("UseNiceViews", true);
                    var useNiceViewsOnPersonGrid = p.GetValueOr("UseNiceViewsOnPersonGrid", true);
                    var useNiceViewsOnInquiryGrid = p.GetValueOr("UseNiceViewsOnInquiryGrid", true);
                    // For the attendance page size, a request without the AttendancePageSize key
                    // gets 25 here, and 25 is stored. A request that sends the key as null gets
                    // null here instead; the ?? at the write turns that into 10, and 10 is stored.
                    var attendancePageSize = p.GetValueOr<int?>("AttendancePageSize", 25);
                    var recordsPerPageAlumniTable = p.GetValueOr<int?>("RecordsPerPageAlumniTable", 25);
                    var recordsPerPageAssociatesAdvisorsTable = p.GetValueOr<int?>("RecordsPerPageAssociatesAdvisorsTable", 25);
                    var recordsPerPageCompaniesTable = p.GetValueOr<int?>("RecordsPerPageCompaniesTable", 25);
                    var recordsPerPageCoursesTable = p.GetValueOr<int?>("RecordsPerPageCoursesTable", 25);
                    var recordsPerPageDonationsTable = p.GetValueOr<int?>("RecordsPerPageDonationsTable", 25);
                    var recordsPerPageDonorProfilesTable = p.GetValueOr<int?>("RecordsPerPageDonorProfilesTable", 25);
                    var recordsPerPageEmployeesTable = p.GetValueOr<int?>("RecordsPerPageEmployeesTable", 25);
                    var recordsPerPageEnrollmentsTable = p.GetValueOr<int?>("RecordsPerPageEnrollmentsTable", 25);
                    var recordsPerPageLeadsTable = p.GetValueOr<int?>("RecordsPerPageLeadsTable", 25);
                    var recordsPerPagePersonTable = p.GetValueOr<int?>("RecordsPerPagePersonTable", 25);
                    var recordsPerPagePortalEmployeeDirectory = p.GetValueOr<int?>("RecordsPerPagePortalEmployeeDirectory", 25);
                    // This records-per-page read is the one with a fallback of 50, but its write
                    // uses ?? 25. An absent key therefore stores 50, while a key sent as null
                    // stores 25.
                    var recordsPerPagePortalSchoolDirectory = p.GetValueOr<int?>("RecordsPerPagePortalSchoolDirectory", 50);
                    var recordsPerPageStudentTable = p.GetValueOr<int?>("RecordsPerPageStudentTable", 25);
                    var recordsPerPageSubmittedApplicationsTable = p.GetValueOr<int?>("RecordsPerPageSubmittedApplicationsTable", 25);
                    var recordsPerPageSubmittedContractsTable = p.GetValueOr<int?>("RecordsPerPageSubmittedContractsTable", 25);
                    var recordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable = p.GetValueOr<int?>("RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable", 25);
                    var recordsPerPageSubmittedEnrollmentFormsTable = p.GetValueOr<int?>("RecordsPerPageSubmittedEnrollmentFormsTable", 25);
                    var recordsPerPageSubmittedPeopleFormsTable = p.GetValueOr<int?>("RecordsPerPageSubmittedPeopleFormsTable", 25);
                    var recordsPerPageTeachersTable = p.GetValueOr<int?>("RecordsPerPageTeachersTable", 25);
                    var recordsPerPagePortalDocumentsTable = p.GetValueOr<int?>("RecordsPerPagePortalDocumentsTable", 25);
                    var portalNiceViewShowTags = p.GetValueOr("PortalNiceViewShowTags", true);
                    var portalNiceViewShowRoles = p.GetValueOr("PortalNiceViewShowRoles", true);
                    var salutationAndWord = p.GetValueOr<string>("SalutationAndWord", null);
                    // Both online inquiry requirement flags fall back to false. A request that
                    // omits these keys stores false for date of birth and for address alike.
                    var onlineInquiryRequireDateOfBirth = p.GetValueOr("OnlineInquiryRequireDateOfBirth", false);
                    var onlineInquiryRequireAddress = p.GetValueOr("OnlineInquiryRequireAddress", false);
                    var studentProgressScaleID = p.GetValueOr<Guid?>("StudentProgressScaleID", null);
                    var showGradebook = p.GetValueOr("ShowGradebook", false);
                    // The portal visibility flags differ by what is shown. Guardians fall back to
                    // true for both audiences, relatives to false for both, and date of birth to
                    // false for guardians and students but true for teachers.
                    var portalShowGuardiansToGuardiansAndStudents = p.GetValueOr("PortalShowGuardiansToGuardiansAndStudents", true);
                    var portalShowRelativesToGuardiansAndStudents = p.GetValueOr("PortalShowRelativesToGuardiansAndStudents", false);
                    var portalShowGuardiansToTeachers = p.GetValueOr("PortalShowGuardiansToTeachers", true);
                    var portalShowRelativesToTeachers = p.GetValueOr("PortalShowRelativesToTeachers", false);
                    var portalShowDOBToGuardiansAndStudents = p.GetValueOr("PortalShowDOBToGuardiansAndStudents", false);
                    var portalShowDOBToTeachers = p.GetValueOr("PortalShowDOBToTeachers", true);
                    // The four school-day type IDs are read here in the same order in which they
                    // are written further down. Each value goes to the setting whose name matches
                    // its key.
                    var schoolDaySchoolDayID = p.GetValueOr<Guid?>("SchoolDaySchoolDayID", null);
                    var schoolDayNonSchoolDayWorkDayID = p.GetValueOr<Guid?>("SchoolDayNonSchoolDayWorkDayID", null);
                    var schoolDayWeekendID = p.GetValueOr<Guid?>("SchoolDayWeekendID", null);
                    var schoolDayHolidayID = p.GetValueOr<Guid?>("SchoolDayHolidayID", null);
                    // The key InquiryDefaultRelativeTypeID feeds a variable named
                    // defaultRelativeType, which is then written back to
                    // InquiryDefaultRelativeTypeID. The shorter name exists only inside this
                    // method.
                    var defaultRelativeType = p.GetValueOr<Guid?>("InquiryDefaultRelativeTypeID", null);
                    var primaryAdvisorType = p.GetValueOr<Guid?>("PrimaryAdvisorType", null);
                    var programAdvisorType = p.GetValueOr<Guid?>("ProgramAdvisorType", null);
                    // The three public donation choice flags fall back to false, and the matching
                    // labels read just below fall back to null.
                    var donationPublicAllowUserToChooseAppeal =
                        p.GetValueOr("DonationPublicAllowUserToChooseAppeal", false);
                    var donationPublicAllowUserToChooseFund = p.GetValueOr("DonationPublicAllowUserToChooseFund", false);
                    var donationPublicAllowUserToChooseCampaign =
                        p.GetValueOr("DonationPublicAllowUserToChooseCampaign", false);
                    var donationPublicAppealLabel = p.GetValueOr<string>("DonationPublicAppealLabel", null);
                    var donationPublicFundLabel = p.GetValueOr<string>("DonationPublicFundLabel", null);
                    var donationPublicCampaignLabel = p.GetValueOr<string>("DonationPublicCampaignLabel", null);
                    // The three required-field flags for the public donation form fall back to
                    // false. A request without them stores false for email address, address and
                    // phone alike.
                    var donationPublicRequiredEmailAddress = p.GetValueOr("DonationPublicRequiredEmailAddress", false);
                    var donationPublicRequiredAddress = p.GetValueOr("DonationPublicRequiredAddress", false);
                    var donationPublicRequiredPhone = p.GetValueOr("DonationPublicRequiredPhone", false);
                    // An absent or null cutoff date is stored as null, which replaces any date
                    // saved before.
                    var admissionCutoffDate = p.GetValueOr<DateTime?>("AdmissionCutoffDate", null);
                    // Teacher info is shown to students and to guardians by default, because both
                    // keys fall back to true.
                    var portalShowTeacherInfoToStudents = p.GetValueOr("PortalShowTeacherInfoToStudents", true);
                    var portalShowTeacherInfoToGuardians = p.GetValueOr("PortalShowTeacherInfoToGuardians", true);
                    var portalAssociatesTabTitle = p.GetValueOr<string>("PortalAssociatesTabTitle", null);
                    var associateClassTeacherAppRoleTypeID = p.GetValueOr<Guid?>("AssociateClassTeacherAppRoleTypeID", null);
                    var associateAdvisorAppRoleTypeID = p.GetValueOr<Guid?>("AssociateAdvisorAppRoleTypeID", null);
                    var donorProfileSummaryReportShowNotes = p.GetValueOr("DonorProfileSummaryReportShowNotes", false);
                    var paymentCheckNumberOptional = p.GetValueOr("PaymentCheckNumberOptional", false);
                    var publicInquiryShowTwoGuardians = p.GetValueOr("PublicInquiryShowTwoGuardians", false);
                    // The portal upload flags for conditions, medications and vaccinations each
                    // fall back to false and are written one to one, later on, to settings with
                    // the same names.
                    var healthConditionAllowUploadInPortal = p.GetValueOr("HealthConditionAllowUploadInPortal", false);
                    var healthMedicationAllowUploadInPortal = p.GetValueOr("HealthMedicationAllowUploadInPortal", false);
                    var healthVaccinationAllowUploadInPortal = p.GetValueOr("HealthVaccinationAllowUploadInPortal", false);
                    var volunteerAutoApproveWorkLogs = p.GetValueOr("VolunteerAutoApproveWorkLogs", false);
                    var volunteerSignupUserAlertOnByDefault = p.GetValueOr("VolunteerSignupUserAlertOnByDefault", false);
                    var volunteerUserAlertsEmailAccountID = p.GetValueOr<Guid?>("VolunteerUserAlertsEmailAccountID", null);
                    var healthCareProviderAddressIsRequired = p.GetValueOr("HealthCareProviderAddressIsRequired", false);
                    var volunteersUseOnlyMisc = p.GetValueOr("VolunteersUseOnlyMisc", false);
                    var volunteerYearStart = p.GetValueOr<string>("VolunteerYearStart", null);
                    // This is an int read with a fallback of 0, so omitting
                    // EmergencyContactsRequired stores 0. The three health care provider counts
                    // just below follow the same rule, each storing 0 when its key is missing.
                    var emergencyContactsRequired = p.GetValueOr("EmergencyContactsRequired", 0);
                    var emergencyContactsRequirePhone = p.GetValueOr("EmergencyContactsRequirePhone", false);
                    // HealthInfoTrackBloodType is the health flag in this group that falls back to
                    // true. The emergency contact phone flag and the provider address flag nearby
                    // fall back to false.
                    var healthInfoTrackBloodType = p.GetValueOr("HealthInfoTrackBloodType", true);
                    var healthCareProvidersDentistsRequired = p.GetValueOr("HealthCareProvidersDentistsRequired", 0);
                    var healthCareProvidersHospitalsRequired = p.GetValueOr("HealthCareProvidersHospitalsRequired", 0);
                    var healthCareProvidersPhysicianRequired = p.GetValueOr("HealthCareProvidersPhysicianRequired", 0);
                    // These keys are read exactly as spelled here, and they differ from the
                    // properties they feed; "HealthPermissionsUsedByCient", for example, goes to
                    // HealthPermissionsUsedByClient. The key must match what the form sends
                    // character for character. If it does not, nothing is reported and the setting
                    // takes its default of true.
                    var healthPermissionsUsedByCient = p.GetValueOr("HealthPermissionsUsedByCient", true);
                    var healthVaccinationUsedByClient = p.GetValueOr("HealthVaccinationsUsedByCient", true);
                    var healthMedicationUsedByClient = p.GetValueOr("HealthMedicationsUsedByCient", true);
                    // Unlike the keys around it, this one is spelled with Client, and its write
                    // goes through the ClientSettings qualifier. The other four UsedBy settings
                    // are written by bare name.
                    var healthCareProvidersUsedByClient = p.GetValueOr("HealthCareProvidersUsedByClient", true);
                    var healthConditionsUsedByClient = p.GetValueOr("HealthConditionsUsedByCient", true);
                    var schoolIdentification = p.GetValueOr<string>("SchoolIdentification", null);
                    var inquiryShowHeardAbout = p.GetValueOr("InquiryShowHeardAbout", true);
                    var leadPortalUrl = p.GetValueOr<string>("LeadPortalUrl", null);
                    var leadSignupLinkTemplateID = p.GetValueOr<Guid?>("LeadSignupLinkTemplateID", null);
                    var portalSignupLinkTemplateID = p.GetValueOr<Guid?>("PortalSignupLinkTemplateID", null);
                    // AllowAnonymousUserSignup falls back to true, so an omitted key stores true.
                    // The two portal inquiry flags just below fall back to false.
                    var allowAnonymousUserSignup = p.GetValueOr("AllowAnonymousUserSignup", true);
                    var portalAllowAddInquiry = p.GetValueOr("PortalAllowAddInquiry", false);
                    var portalAllowAddSelfInquiry = p.GetValueOr("PortalAllowAddSelfInquiry", false);
                    var inquiryRequireEmailAddress = p.GetValueOr("InquiryRequireEmailAddress", false);
                    var inquiryShowAddresses = p.GetValueOr("InquiryShowAddresses", false);
                    var pictureShowPersonInAdminQuickView = p.GetValueOr("PictureShowPersonInAdminQuickView", false);
                    var pictureShowLeadInAdminQuickView = p.GetValueOr("PictureShowLeadInAdminQuickView", false);
                    var pictureShowToParentsAndStudentsInPortalQuickView =
                        p.GetValueOr("PictureShowToParentsAndStudentsInPortalQuickView", false);
                    var pictureShowToTeachersAssociatesEmployeesInPortalQuickView =
                        p.GetValueOr("PictureShowToTeachersAssociatesEmployeesInPortalQuickView", false);
                    var generalAlertsDistributionListID = p.GetValueOr<Guid?>("GeneralAlertsDistributionListID", null);
                    // NotesDefaultToPublic and MetaDataItemDefaultToPublic both fall back to true,
                    // so true is stored for each when its key is missing.
                    var notesDefaultToPublic = p.GetValueOr("NotesDefaultToPublic", true);
                    var publicInquiryLeadSource = p.GetValueOr<string>("PublicInquiryLeadSource", null);
                    var publicInquiryIntroTextTemplateID = p.GetValueOr<Guid?>("PublicInquiryIntroTextTemplateID", null);
                    var enableNonBinaryGenderOption = p.GetValueOr("EnableNonBinaryGenderOption", false);
                    var metaDataItemDefaultToPublic = p.GetValueOr("MetaDataItemDefaultToPublic", true);
                    var useLeadsForReenrollment = p.GetValueOr("UseLeadsForReenrollment", false);
                    // This is an int with a fallback of 6, so an omitted key stores 6. A value the
                    // client sends is stored as it arrives.
                    var signupInvitationExpirationInMonths =
                        p.GetValueOr("SignupInvitationExpirationInMonths", 6);
                    var volunteerSystemMetaDataGroupID = p.GetValueOr<Guid?>("VolunteerSystemMetaDataGroupID", null);
                    var donationAllowAnonymous = p.GetValueOr("DonationAllowAnonymous", false);
                    var donationPublicShowGiftMatching = p.GetValueOr("DonationPublicShowGiftMatching", false);
                    var schoolMessengerSuperTermID = p.GetValueOr<Guid?>("SchoolMessengerSuperTermID", null);
                    var parentSquareSuperTermID = p.GetValueOr<Guid?>("ParentSquareSuperTermID", null);
                    var parentSquareIncludeProgramsAsCourses = p.GetValueOr("ParentSquareIncludeProgramsAsCourses", false);
                    var office365SuperTermID = p.GetValueOr<Guid?>("Office365SuperTermID", null);
                    var office365IncludeProgramsAsCourses = p.GetValueOr("Office365IncludeProgramsAsCourses", false);
                    var donationRecurringGiftActualizeConfirmationEmailTemplateID = p.GetValueOr<Guid?>("DonationRecurringGiftActualizeConfirmationEmailTemplateID", null);
                    var donationPledgePaymentConfirmationEmailTemplateID = p.GetValueOr<Guid?>("DonationPledgePaymentConfirmationEmailTemplateID", null);
                    var donationExternalPaymentConfirmationEmailTemplateID = p.GetValueOr<Guid?>("DonationExternalPaymentConfirmationEmailTemplateID", null);
                    var calendarShowResourcesInAdmin = p.GetValueOr("CalendarShowResourcesInAdmin", false);
                    var donationPublicUseCaptcha = p.GetValueOr("DonationPublicUseCaptcha", false);
                    var gradebookTeachersCannotOverrideGrades = p.GetValueOr("GradebookTeachersCannotOverrideGrades", false);
                    // The GPA title falls back to a fixed English phrase rather than null, so a
                    // request that omits the key stores that phrase.
                    var collegeAdmissionGPATitleOnReports = p.GetValueOr("CollegeAdmissionGPATitleOnReports", "College Admission GPA");
                    var studentIdentificationAutoGenerate = p.GetValueOr("StudentIdentificationAutoGenerate", false);
                    // This is written on every save, unlike NextInvoiceNumber. A request without
                    // StudentIdentificationNextNumber therefore sets the counter back to 1000.
                    var studentIdentificationNextNumber = p.GetValueOr("StudentIdentificationNextNumber", 1000);
                    // The XAP settings are six independent strings with null fallbacks. XAPUseGPAA
                    // and XAPUseGPAB are read and stored as strings, not as bools.
                    var xapWeightedCourseIndicator = p.GetValueOr<string>("XAPWeightedCourseIndicator", null);
                    var xapTransferCourseIndicator = p.GetValueOr<string>("XAPTransferCourseIndicator", null);
                    var xapGPALabelA = p.GetValueOr<string>("XAPGPALabelA", null);
                    var xapGPALabelB = p.GetValueOr<string>("XAPGPALabelB", null);
                    var xapUseGPAA = p.GetValueOr<string>("XAPUseGPAA", null);
                    var xapUseGPAB = p.GetValueOr<string>("XAPUseGPAB", null);
                    var multiPartFormHelpUsCoverTemplateID = p.GetValueOr<Guid?>("MultiPartFormHelpUsCoverTemplateID", null);
                    // The int literal 5 converts implicitly to 5m for this decimal read.
                    var multiPartFormHelpUsCoverPercentage = p.GetValueOr<decimal>("MultiPartFormHelpUsCoverPercentage", 5);

                    // The three custom role filter IDs are Guid? reads with a null fallback. They
                    // are written in the same order near the end of the settings list.
                    var customRole1FilterID = p.GetValueOr<Guid?>("CustomRole1FilterID", null);
                    var customRole2FilterID = p.GetValueOr<Guid?>("CustomRole2FilterID", null);
                    var customRole3FilterID = p.GetValueOr<Guid?>("CustomRole3FilterID", null);

                    // The ?? replaces only a null result, so an empty or whitespace id reaches
                    // FindSystemTimeZoneById unchanged. The resolved zone is kept in a variable
                    // named @default; the @ prefix lets the keyword default be used as an
                    // identifier.
                    var timeZone = p.GetValueOr<string>("TimeZone", null) ?? TimeZoneInfo.Local.Id;
                    // AllowAssessmentOverride falls back to true. It is read between the time zone
                    // steps but plays no part in the lookup.
                    var allowAssessmentOverride =  p.GetValueOr("AllowAssessmentOverride", true);
                    // FindSystemTimeZoneById throws TimeZoneNotFoundException when the id is not
                    // known on this machine. Because this runs before any SetValue below, an
                    // unknown id stops the save before any setting in this method has been
                    // written. The default is the server's own local zone id, so a request without
                    // TimeZone, or with none chosen (the list may not hold the server's zone), stores
                    // the server's zone.
                    var @default = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                    var useNicknameInsteadOfFirstname =  p.GetValueOr("UseNicknameInsteadOfFirstnameInPortalSchoolDirectory", false);
                    var showEmployeeDateOfBirth = p.GetValueOr("ShowEmployeeDateOfBirth", false);
                    var obfuscateStudentGovernmentIDs = p.GetValueOr("ObfuscateStudentGovernmentIDs", false);
                    var authNetAlertOnErrorOnly = p.GetValueOr("AuthNetAlertOnErrorOnly", false);
                    // The key ends in ForAdmins, while the local variable is named
                    // disableSsoFromAccountOrAdmins. The value is written to
                    // DisableSSOFromAccountOptionsForAdmins, so only the key and the setting names
                    // have to match each other.
                    var disableSsoFromAccountOrAdmins = p.GetValueOr("DisableSSOFromAccountOptionsForAdmins", false);
                    var disableSsoFromAccountOrAll = p.GetValueOr("DisableSSOFromAccountOptionsForAll", false);
                    var hideAddressSalutationsInPortalDirectory = p.GetValueOr("HideAddressSalutationsInPortalDirectory", false);

                    // Guid.NewGuid() is evaluated on every call, whether or not the key is
                    // present. When JalmeVoClientID is absent, that fresh Guid is the value written
                    // to JalmeVoClientID below, so the stored client ID changes on each save that
                    // omits it.
                    var jalmeVoClientID = p.GetValueOr("JalmeVoClientID", Guid.NewGuid());
                    // When JalmeVoClientNumber is missing, 0 is stored. When JalmeVoClientDomain
                    // is missing, the literal client_domain_not_set is stored rather than null.
                    var jalmeVoClientNumber = p.GetValueOr("JalmeVoClientNumber", 0);
                    var jalmeVoClientDomain = p.GetValueOr("JalmeVoClientDomain", "client_domain_not_set");

                    // Although it is company data, CompanyDomainName falls back to null rather
                    // than to the empty string used for the company name and address keys.
                    var companyDomainName = p.GetValueOr<string>("CompanyDomainName", null);
                    // IsTestingSite is read with an explicit bool type and a false fallback, so an
                    // omitted key stores false.
                    var isTestingSite = p.GetValueOr<bool>("IsTestingSite", false);
                    // This ID and the key on the next line both fall back to an empty string, as
                    // the company fields do, so a missing key stores an empty string for them, not
                    // null.
                    var zendeskOrganizationID = p.GetValueOr("ZendeskOrganizationID", "");
					var canvasUserId = p.GetValueOr("EmailForCanvasUserID", "");

                    //Unique Shortcut Fields
                    var peopleShortcutButton = p.GetValueOr("PeopleShortcutButton", true);
                    // The shortcut keys use plural names such as StudentsShortcutButton and
                    // EnrollmentsShortcutButton, while the variables are singular; the settings
                    // written are the plural names. Fallbacks differ by button: an omitted
                    // PeopleShortcutButton stores true, and an omitted NewLeadShortcutButton
                    // stores false.
                    var studentShortcutButton = p.GetValueOr("StudentsShortcutButton", true);
                    var enrollmentShortcutButton = p.GetValueOr("EnrollmentsShortcutButton", true);
                    var extendedCareCalendarShortcutButton = p.GetValueOr("ExtendedCareCalendarShortcutButton", false);
                    var leadsShortcutButton = p.GetValueOr("LeadsShortcutButton", true);
                    var newLeadShortcutButton = p.GetValueOr("NewLeadShortcutButton", false);
                    var donorProfileShortcutButton = p.GetValueOr("DonorProfilesShortcutButton", true);
                    var newDonationShortcutButton = p.GetValueOr("NewDonationShortcutButton", true);
                    var donationReportsShortcutButton = p.GetValueOr("DonationReportsShortcutButton", true);
                    var handsOnShortcutButton = p.GetValueOr("HandsOnShortcutButton", false);
                    var applicationShortcutButton = p.GetValueOr("ApplicationsShortcutButton", true);
                    var contractsShortcutButton = p.GetValueOr("ContractsShortcutButton", false);
                    var submittedFormsShortcutButton = p.GetValueOr("SubmittedFormsShortcutButton", true);

                    //Widget Fields
                    var dashboardCharts = p.GetValueOr("DashboardCharts", true);
                    var projectedRecurs = p.GetValueOr("ProjectedRecurs", true);
                    var monthByMonthDonations = p.GetValueOr("MonthByMonthDonations", false);
                    var yearOverYearDonations = p.GetValueOr("YearOverYearDonations", false);
                    var declinedPaymentsWidget = p.GetValueOr("DeclinedPaymentsWidget", true);
                    var declinedChecksWidget = p.GetValueOr("DeclinedeChecksWidget", true);
                    // The key is EnrollmentYearForLeadsWidgets. The longer variable name is local
                    // only, and the value is written to the setting named after the key.
                    var leadsByEnrollmentYearWidgetsEnrollmentYear = p.GetValueOr<Guid?>("EnrollmentYearForLeadsWidgets", null);
                    var leadsBreakdownWidget = p.GetValueOr("LeadsBreakdownWidget", false);
                    var leadsTerminalStatusesWidget = p.GetValueOr("LeadsTerminalStatusesWidget", false);
                    var leadsTasksOverdueWidget = p.GetValueOr("LeadsTasksOverdueWidget", false);
                    var leadsTasksDueTodayWidget = p.GetValueOr("LeadsTasksDueTodayWidget", false);
                    // Both max sizes default to 5 here and again through ?? when they are written,
                    // so a null value also ends up as 5.
                    var leadsTasksOverdueWidgetMaxSize = p.GetValueOr<int?>("LeadsTasksOverdueWidgetMaxSize", 5);
                    var leadsTasksDueTodayWidgetMaxSize = p.GetValueOr<int?>("LeadsTasksDueTodayWidgetMaxSize", 5);
                    // Both task widget orders fall back to the literal OldestFirst. Any other text
                    // the client sends is stored as it arrives.
                    var leadsTasksOverdueWidgetOrder = p.GetValueOr("LeadsTasksOverdueWidgetOrder", "OldestFirst");
                    var leadsTasksDueTodayWidgetOrder = p.GetValueOr("LeadsTasksDueTodayWidgetOrder", "OldestFirst");
                    var leadsMostRecentNewLeadsWidget = p.GetValueOr("LeadsMostRecentNewLeadsWidget", false);
                    var leadsEnrollmentCountsPerProgramWidget = p.GetValueOr("LeadsEnrollmentCountsPerProgramWidget", false);
                    var studentEnrollmentCountsPerProgramWidget = p.GetValueOr("StudentEnrollmentCountsPerProgramWidget", false);
                    var defaultTermForEnrollmentCountsWidget = p.GetValueOr<Guid?>("DefaultTermForEnrollmentCountsWidget", null);
                    var recentDonationsWidget = p.GetValueOr("RecentDonationsWidget", false);

                    // grouped widget areas
                    var shortcutsOrder = p.GetValueOr<int?>("ShortcutsOrder", 10);
                    var donationsWidgetsOrder = p.GetValueOr<int?>("DonationsWidgetsOrder", 20);
                    var paymentsWidgetsOrder = p.GetValueOr<int?>("PaymentsWidgetsOrder", 30);
                    var admissionsInquiryWidgetsOrder = p.GetValueOr<int?>("AdmissionsInquiryWidgetsOrder", 40);
                    var enrollmentWidgetsOrder = p.GetValueOr<int?>("EnrollmentWidgetsOrder", 50);
                    // Every collapse key ends in SectionIsCollapsedByDefault. The admissions key,
                    // AdmissionsInquirySectionIsCollapsedByDefault, lacks the Widgets word that
                    // the order and title keys for that section carry.
                    var shortcutsIsCollapsedByDefault = p.GetValueOr("ShortcutsSectionIsCollapsedByDefault", false);
                    var paymentWidgetsSectionCollapsedbyDefault = p.GetValueOr("PaymentsWidgetsSectionIsCollapsedByDefault", false);
                    var enrollmentWidgetsSectionCollapsedByDefault = p.GetValueOr("EnrollmentWidgetsSectionIsCollapsedByDefault", false);
                    var admissionsInquirySectionCollapsedByDefault = p.GetValueOr("AdmissionsInquirySectionIsCollapsedByDefault", false);
                    var donationsSectionCollapsedByDefault = p.GetValueOr("DonationsWidgetsSectionIsCollapsedByDefault", false);
                    // Section titles fall back to English literals. Unlike InvoiceNumberPrefix,
                    // they get no ?? at the read or at the write.
                    var shortcutsSectionTitle = p.GetValueOr("ShortcutsSectionTitle", "Shortcuts");
                    var donationsSectionTitle = p.GetValueOr("DonationsWidgetsSectionTitle", "Donation Widgets");
                    var paymentWidgetsSectionTitle = p.GetValueOr("PaymentsWidgetsSectionTitle", "Payment Widgets");
                    var admissionsInquirySectionTitle = p.GetValueOr("AdmissionsInquiryWidgetsSectionTitle", "Admission & Inquiry Widgets");
                    var enrollmentWidgetsSectionTitle = p.GetValueOr("EnrollmentWidgetsSectionTitle", "Enrollment Widgets");
                    // The custom leads report keys end in ID, but the variables and the settings
                    // written do not. Those four settings are written by bare name, without the
                    // ClientSettings qualifier.
                    var customLeadsReportWidget1 = p.GetValueOr<Guid?>("CustomLeadsReportWidget1ID", null);
                    var customLeadsReportWidget2 = p.GetValueOr<Guid?>("CustomLeadsReportWidget2ID", null);
                    var customLeadsReportWidget3 = p.GetValueOr<Guid?>("CustomLeadsReportWidget3ID", null);
                    var customLeadsReportWidget4 = p.GetValueOr<Guid?>("CustomLeadsReportWidget4ID", null);
                    var showLegendForCustomLeadsReportWidget1 = p.GetValueOr("ShowLegendForCustomLeadsReportWidget1", false);
                    var showLegendForCustomLeadsReportWidget2 = p.GetValueOr("ShowLegendForCustomLeadsReportWidget2", false);
                    var showLegendForCustomLeadsReportWidget3 = p.GetValueOr("ShowLegendForCustomLeadsReportWidget3", false);
                    var showLegendForCustomLeadsReportWidget4 = p.GetValueOr("ShowLegendForCustomLeadsReportWidget4", false);
                    var waitlistedLeadsWidget = p.GetValueOr("WaitlistedLeadsWidget", false);
                    var leadsWithIssuesWidget = p.GetValueOr("LeadsWithIssuesWidget", false);
                    var stalledLeadsWidgets = p.GetValueOr("StalledLeadsWidgets", false);
                    var studentsEnrolledWithAttritionsWidget = p.GetValueOr("StudentsEnrolledWithAttritionsWidget", false);
                    var useExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget = p.GetValueOr("UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget", false);
                    // Stalled leads use an int day count that falls back to 60, and an ordering
                    // string, read just below, that falls back to OldestFirst.
                    var numberOfDaysForStalledLeads = p.GetValueOr("NumberOfDaysForStalledLeads", 60);
                    var orderingForStalledLeads = p.GetValueOr("OrderingForStalledLeads", "OldestFirst");
                    var extendedCareWaitlistWidget = p.GetValueOr("ExtendedCareWaitlistWidget", false);
                    var outstandingFormsWidget = p.GetValueOr("OutstandingFormsWidget", false);
                    var outstandingContractFormsWidget = p.GetValueOr("OutstandingContractFormsWidget", false);
                    // Both outstanding forms widget keys begin with DefaultMultiPartFormID. The
                    // local names use a shorter form, but each value is written to the setting
                    // named like its key.
                    var outstandingRequestsWidgetDefaultMpfId = p.GetValueOr<Guid?>("DefaultMultiPartFormIDForOutstandingFormsWidget", null);
                    var outstandingRequestsWidgetContractMpfId = p.GetValueOr<Guid?>("DefaultMultiPartFormIDForOutstandingContractFormsWidget", null);
                    // Unlike the widget sizes, this int? is read without a ?? fallback, so an
                    // explicit null is stored as null. An absent key gives 30.
                    var numberOfDaysAfterDueDateToHideMPFForm = p.GetValueOr<int?>("NumberOfDaysAfterDueDateToHideMPFForm", 30);
                    var defaultContractFormsSuperTermID = p.GetValueOr<Guid?>("DefaultContractFormsSuperTermID", null);
                    var defaultOutstandingContractsFormProgramGroupID = p.GetValueOr<Guid?>("DefaultOutstandingContractsFormProgramGroupID", null);
                    // The contracts default falls back to the literal Both when the key is
                    // missing.
                    var defaultNewOrReenrollmentForContracts = p.GetValueOr("DefaultNewOrReenrollmentForContracts", "Both");
                    // The stalled, waitlisted and on-hold maximums each read as int? with a
                    // fallback of 5 and get ?? 5 at the write. Missing and null therefore both
                    // store 5, and a value such as 12 sent by the client stores 12.
                    var stalledLeadsMaxNumber = p.GetValueOr<int?>("StalledLeadsMaxNumber", 5);
                    var waitlistedLeadsWidgetMaxSize = p.GetValueOr<int?>("WaitlistedLeadsWidgetMaxSize", 5);
                    // The ordering fallbacks are phrases with spaces, unlike the OldestFirst style
                    // used by the task widgets. They are stored exactly as written.
                    var waitlistedLeadsWidgetOrdering = p.GetValueOr("WaitlistedLeadsWidgetOrdering", "By Oldest Waitlisted Date");
                    var onHoldLeadsWidget = p.GetValueOr("OnHoldLeadsWidget", false);
                    var onHoldLeadsWidgetOrdering = p.GetValueOr("OnHoldLeadsWidgetOrdering", "By Oldest On Hold Date");
                    var onHoldLeadsWidgetMaxSize = p.GetValueOr<int?>("OnHoldLeadsWidgetMaxSize", 5);
                    // Both recently returned counts are ints that fall back to 3. The matching
                    // Show flags just below fall back to false.
                    var numberOfRecentlyReturnedContractsToDisplay = p.GetValueOr("NumberOfRecentlyReturnedContractsToDisplay", 3);
                    var numberOfRecentlyReturnedFormsToDisplay = p.GetValueOr("NumberOfRecentlyReturnedFormsToDisplay", 3);
                    var showRecentlyReturnedForms = p.GetValueOr("ShowRecentlyReturnedForms", false);
                    var showRecentlyReturnedContracts = p.GetValueOr("ShowRecentlyReturnedContracts", false);
                    // The key spells AuthorizeNET and JalmeVo with that casing, and the setting
                    // name matches it; only the local variable uses different casing.
                    var alertMeWhenAuthorizeNetFindsASubscriptionMissingInJalmevo = p.GetValueOr("AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo", true);
                    var enableTuitionManagement = p.GetValueOr("EnableTuitionManagement", false);
                    var defaultFilterForGradebook = p.GetValueOr<string>("DefaultFilterForGradebook", null);
                    var schoolType = p.GetValueOr<string>("SchoolType", null);
                    var enableEcheckMultipleEntryVerification = p.GetValueOr("EnableECheckMultipleEntryVerification", false);
                    var portalShowHealthInfoToTeachers = p.GetValueOr("PortalShowHealthInfoToTeachers", false);
                    // These form IDs are read with Teachers first and Guardians second and are
                    // written in the reverse order. Because the variables are separate, each ID
                    // still reaches the setting of its own name.
                    var studentCustomFormShownToTeachers = p.GetValueOr<Guid?>("StudentCustomFormShownToTeachers", null);
                    var studentCustomFormShownToGuardians = p.GetValueOr<Guid?>("StudentCustomFormShownToGuardians", null);
                    var unresolvedTransactionsWidget = p.GetValueOr("UnresolvedTransactionsWidget", false);
                    var redirectUrlForInquiryFormSubmission = p.GetValueOr<string>("RedirectURLForInquiryFormSubmission", null);
                    var redirectUrlForDonationFormSubmission = p.GetValueOr<string>("RedirectURLForDonationFormSubmission", null);
                    var hideAllLeadTasks = p.GetValueOr("HideAllLeadTasks", false);
                    // These two long keys map to short variables. The first falls back to false
                    // and the second to true.
                    var allowPortalUserSignupExtendedCareUnapproved = p.GetValueOr("AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved", false);
                    var allowPortalUserSignupExtendedCareAutoApproved = p.GetValueOr("AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved", true);
                    var defaultExtendedCarePaymentPlanPolicy = p.GetValueOr<Guid?>("DefaultExtendedCarePaymentPlanPolicy", null);
                    // The key RollupMissedPaymentSchedulesInDeposit matches its setting; only the
                    // variable spells it rollUp.
                    var rollUpMissedPaymentSchedulesInDeposit = p.GetValueOr("RollupMissedPaymentSchedulesInDeposit", false);
                    var enableTemporaryAndPermanentExceptionSettingsForVaccines = p.GetValueOr("EnableTemporaryAndPermanentExceptionSettingsForVaccines", false);
                    var miscellaneousPaymentPlanPolicyID = p.GetValueOr<Guid?>("MiscellaneousPaymentPlanPolicyID", null);
                    var paymentPlanNotificationEmailTemplateID = p.GetValueOr<Guid?>("PaymentPlanNotificationEmailTemplateID", null);
                    var paymentPlanNotificationEmailAccountID = p.GetValueOr<Guid?>("PaymentPlanNotificationEmailAccountID", null);

                    // Every holiday key ends in Bool, and the fallback depends on the key.
                    // Christmas, IndependenceDay, LaborDay, MemorialDay, MLK, NewYears,
                    // ThanksgivingUSA and VeteransDay fall back to true. CanadaDay, CivicHoliday,
                    // ColumbusDay, FamilyDay, GoodFriday, ThanksgivingCAN and VictoriaDay fall
                    // back to false.
                    var holidayCanadaDay = p.GetValueOr("HolidayCanadaDayBool", false);
                    var holidayChristmas = p.GetValueOr("HolidayChristmasBool", true);
                    var holidayCivicHoliday = p.GetValueOr("HolidayCivicHolidayBool", false);
                    var holidayColumbusDay = p.GetValueOr("HolidayColumbusDayBool", false);
                    var holidayFamilyDay = p.GetValueOr("HolidayFamilyDayBool", false);
                    var holidayGoodFriday = p.GetValueOr("HolidayGoodFridayBool", false);
                    var holidayIndependenceDay = p.GetValueOr("HolidayIndependenceDayBool", true);
                    var holidayLaborDay = p.GetValueOr("HolidayLaborDayBool", true);
                    var holidayMemorialDay = p.GetValueOr("HolidayMemorialDayBool", true);
                    var holidayMlk = p.GetValueOr("HolidayMLKBool", true);
                    var holidayNewYears = p.GetValueOr("HolidayNewYearsBool", true);
                    var holidayThanksgivingCan = p.GetValueOr("HolidayThanksgivingCANBool", false);
                    var holidayThanksgivingUsa = p.GetValueOr("HolidayThanksgivingUSABool", true);
                    var holidayVeteransDay = p.GetValueOr("HolidayVeteransDayBool", true);
                    var holidayVictoriaDay = p.GetValueOr("HolidayVictoriaDayBool", false);
                    // The staff id bias falls back to the literal Employee. The explicit string
                    // type argument gives the same T that inference from that literal would.
                    var parentSquareStaffIdBias = p.GetValueOr<string>("ParentSquareStaffIdBias", "Employee");
                    var parentSquareHideStaffTitle = p.GetValueOr("ParentSquareHideStaffTitle", false);
                    // These lead contract settings fall back to values other than false or null:
                    // the payment confirmation email flag and the offline signature verification
                    // flag both fall back to true, and the alert frequency falls back to a fixed
                    // phrase.
                    var disableLeadContractPaymentEndUserConfirmationEmail = p.GetValueOr("DisableLeadContractPaymentEndUserConfirmationEmail", true);
                    var leadContractEmailAlertFrequency = p.GetValueOr<string>("LeadContractEmailAlertFrequency", "After All Signatures Completed");
                    var requireVerificationForOfflineSignaturesForLeadContracts = p.GetValueOr("RequireVerificationForOfflineSignaturesForLeadContracts", true);
                    // DefaultLeadTab falls back to Status/Edit, a literal containing a slash that
                    // is stored as written.
                    var defaultLeadTab = p.GetValueOr<string>("DefaultLeadTab", "Status/Edit");

                    // From here on every setting is written unconditionally, so this action
                    // replaces the whole set. A key the request leaves out is stored as its read
                    // default above, and for most IDs and text fields that default is null. The
                    // client has to send every field it wants to keep. Timezone receives the
                    // TimeZoneInfo resolved above, not the id string.
                    Timezone.SetValue(@default);
                    // From here on, if a SetValue throws, the settings already written before it
                    // stay in place. Nothing in this method undoes them, and the remaining writes
                    // do not run.
                    ClientSettings.InvoiceHeaderTemplateID.SetValue(invoiceHeaderTemplateID);
                    ClientSettings.InquiryMetaDataGroupID.SetValue(inquiryMetaDataGroupID);
                    ClientSettings.WorkingTerm.SetValue(workingTerm);
                    ClientSettings.CurrentTerm.SetValue(currentTerm);
                    ClientSettings.CurrentSuperTerm.SetValue(currentSuperTerm);
                    ClientSettings.EndUserNotificationEmailAccountID.SetValue(endUserNotificationEmailAccountID);
                    ClientSettings.EndUserDonationNotificationEmailAccountID.SetValue(endUserDonationNotificationEmailAccountID);
                    // CompanyName is written through the ClientSettings qualifier, while the
                    // address lines and the phone number just below are written by bare name. Both
                    // forms appear side by side within the same group of company fields.
                    ClientSettings.CompanyName.SetValue(companyName);
                    CompanyAddressLine1.SetValue(companyAddressLine1);
                    CompanyAddressLine2.SetValue(companyAddressLine2);
                    ClientSettings.CompanyCity.SetValue(companyCity);
                    ClientSettings.CompanyState.SetValue(companyState);
                    ClientSettings.CompanyZipCode.SetValue(companyZipCode);
                    ClientSettings.CompanyCountry.SetValue(companyCountry);
                    CompanyPhoneNumber.SetValue(companyPhoneNumber);
                    ClientSettings.CompanyEmailAddress.SetValue(companyEmailAddress);
                    // Both online inquiry template settings are written by bare name. The second
                    // receives the value read from the key DefaultOnlineLeadInquiryTemplateID.
                    DefaultOnlineInquiryTemplateID.SetValue(defaultOnlineInquiryTemplateID);
                    DefaultOnlineLeadInquiryTemplateID.SetValue(onlineLeadInquiryTemplateID);
                    ClientSettings.PaymentReminderDays.SetValue(paymentReminderDays);
                    ClientSettings.PaymentCheckText.SetValue(paymentCheckText);
                    ClientSettings.InvoiceNumberPrefix.SetValue(invoiceNumberPrefix);
                    // The transcript decimal counts are written by bare name. They need no ??
                    // because they were read as int, not int?.
                    TranscriptCreditsEarnedDecimalPlaces.SetValue(transcriptCreditsEarnedDecimalPlaces);
                    TranscriptGPADecimalPlaces.SetValue(transcriptGPADecimalPlaces);
                    ClientSettings.TranscriptHonorsSymbol.SetValue(transcriptHonorsSymbol);
                    ClientSettings.TranscriptHonorsMessage.SetValue(transcriptHonorsMessage);
                    ClientSettings.TranscriptMessage.SetValue(transcriptMessage);
                    ClientSettings.TranscriptShowLogo.SetValue(transcriptShowLogo);
                    ClientSettings.TranscriptShowNotesFromAdmissionAndEnrollment.SetValue(transcriptShowNotesFromAdmissionsAndEnrollment);
                    ClientSettings.TranscriptVersionToUseInAdmissions.SetValue(transcriptVersionToUseInAdmissions);
                    ClientSettings.QuickTranscriptStartProgram.SetValue(quickTranscriptStartProgram);
                    ClientSettings.QuickTranscriptEndProgram.SetValue(quickTranscriptEndProgram);
                    ClientSettings.DefaultDonationTemplateID.SetValue(defaultDonationTemplateID);
                    ClientSettings.DefaultCampaignForDonationWidgets.SetValue(defaultCampaignForDonationWidgets);
                    ClientSettings.PreviousYearCampaignForDonationWidgets.SetValue(previousYearCampaignForDonationWidgets);

                    ClientSettings.ShowGuardiansOnLeadsTable.SetValue(showGuardiansOnLeadsTable);
                    ClientSettings.DefaultPublicDonationTemplateID.SetValue(defaultPublicDonationTemplateID);
                    // These two strings are written as read, with their fixed fallbacks when the
                    // key is missing, and in whatever casing the client sent.
                    ClientSettings.TruancyRuleImportanceOrder.SetValue(truancyRuleImportanceOrder);
                    ClientSettings.AttendanceTakenFor.SetValue(attendanceTakenFor);
                    ClientSettings.PersonSystemMetaDataGroupID.SetValue(personSystemMetaDataGroupID);
                    ClientSettings.FiscalYearStart.SetValue(fiscalYearStart);
                    ClientSettings.StudentSystemMetaDataGroupID.SetValue(studentSystemMetaDataGroupID);
                    ClientSettings.DonorProfileSystemMetaDataGroupID.SetValue(donorProfileSystemMetaDataGroupID);
                    ClientSettings.AlumnusSystemMetaDataGroupID.SetValue(alumnusSystemMetaDataGroupID);
                    ClientSettings.EnrollmentSystemMetaDataGroupID.SetValue(enrollmentSystemMetaDataGroupID);
                    ClientSettings.EmployeeSystemMetaDataGroupID.SetValue(employeeSystemMetaDataGroupID);
                    ClientSettings.HealthInfoSystemMetaDataGroupID.SetValue(healthInfoSystemMetaDataGroupID);
                    ClientSettings.TeacherSystemMetaDataGroupID.SetValue(teacherSystemMetaDataGroupID);
                    ClientSettings.CompanySystemMetaDataGroupID.SetValue(companySystemMetaDataGroupID);
                    ClientSettings.PublicWebsiteUrl.SetValue(publicWebsiteUrl);
                    ClientSettings.PortalUrl.SetValue(portalUrl);
                    ClientSettings.AdminUrl.SetValue(adminUrl);
                    ClientSettings.AttendanceExplainText.SetValue(attendanceExplainText);
                    ClientSettings.SignupUrl.SetValue(signupUrl);
                    ClientSettings.SignupWithCodeUrl.SetValue(signupWithCodeUrl);
                    ClientSettings.SignupWithUserSignupIDUrl.SetValue(signupWithUserSignupIDUrl);
                    ClientSettings.ResetPasswordUrl.SetValue(resetPasswordUrl);
                    ClientSettings.PortalStudentCourseCalendarActive.SetValue(portalStudentCourseCalendarActive);
                    ClientSettings.PortalTeacherGradebookActive.SetValue(portalTeacherGradebookActive);
                    ClientSettings.PortalGuardianProgressActive.SetValue(portalGuardianProgressActive);
                    ClientSettings.WorkflowCloseOnNext.SetValue(workflowCloseOnNext);
                    SchoolDirectorySuperTermID.SetValue(portalSuperTermID);
                    ClientSettings.PortalGuardianDocumentsTagID.SetValue(portalGuardianDocumentsTagID);
                    ClientSettings.PortalEmployeeDocumentsTagID.SetValue(portalEmployeeDocumentsTagID);
                    ClientSettings.UseNiceViews.SetValue(useNiceViews);
                    ClientSettings.UseNiceViewsOnPersonGrid.SetValue(useNiceViewsOnPersonGrid);
                    ClientSettings.UseNiceViewsOnInquiryGrid.SetValue(useNiceViewsOnInquiryGrid);
                    // Page sizes are read as int? so that an explicit null can come through; the
                    // ?? here keeps null from being stored. The read default applies only when the
                    // key is absent, and the ?? value only when the key arrives null. These are
                    // two separate fallbacks, and each one has to be changed on its own.
                    ClientSettings.AttendancePageSize.SetValue(attendancePageSize ?? 10);
                    ClientSettings.RecordsPerPageAlumniTable.SetValue(recordsPerPageAlumniTable ?? 25);
                    ClientSettings.RecordsPerPageAssociatesAdvisorsTable.SetValue(recordsPerPageAssociatesAdvisorsTable ?? 25);
                    ClientSettings.RecordsPerPageCompaniesTable.SetValue(recordsPerPageCompaniesTable ?? 25);
                    ClientSettings.RecordsPerPageCoursesTable.SetValue(recordsPerPageCoursesTable ?? 25);
                    ClientSettings.RecordsPerPageDonationsTable.SetValue(recordsPerPageDonationsTable ?? 25);
                    ClientSettings.RecordsPerPageDonorProfilesTable.SetValue(recordsPerPageDonorProfilesTable ?? 25);
                    ClientSettings.RecordsPerPageEmployeesTable.SetValue(recordsPerPageEmployeesTable ?? 25);
                    ClientSettings.RecordsPerPageEnrollmentsTable.SetValue(recordsPerPageEnrollmentsTable ?? 25);
                    ClientSettings.RecordsPerPageLeadsTable.SetValue(recordsPerPageLeadsTable ?? 25);
                    ClientSettings.RecordsPerPagePersonTable.SetValue(recordsPerPagePersonTable ?? 25);
                    ClientSettings.RecordsPerPagePortalEmployeeDirectory.SetValue(recordsPerPagePortalEmployeeDirectory ?? 25);
                    ClientSettings.RecordsPerPagePortalSchoolDirectory.SetValue(recordsPerPagePortalSchoolDirectory ?? 25);
                    ClientSettings.RecordsPerPageStudentTable.SetValue(recordsPerPageStudentTable ?? 25);
                    ClientSettings.RecordsPerPageSubmittedApplicationsTable.SetValue(recordsPerPageSubmittedApplicationsTable ?? 25);
                    ClientSettings.RecordsPerPageSubmittedContractsTable.SetValue(recordsPerPageSubmittedContractsTable ?? 25);
                    ClientSettings.RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable.SetValue(
                        recordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable ?? 25);
                    ClientSettings.RecordsPerPageSubmittedEnrollmentFormsTable.SetValue(recordsPerPageSubmittedEnrollmentFormsTable ?? 25);
                    ClientSettings.RecordsPerPageSubmittedPeopleFormsTable.SetValue(recordsPerPageSubmittedPeopleFormsTable ?? 25);
                    ClientSettings.RecordsPerPageTeachersTable.SetValue(recordsPerPageTeachersTable ?? 25);
                    ClientSettings.RecordsPerPagePortalDocumentsTable.SetValue(recordsPerPagePortalDocumentsTable ?? 25);
                    ClientSettings.PortalNiceViewShowTags.SetValue(portalNiceViewShowTags);
                    ClientSettings.PortalNiceViewShowRoles.SetValue(portalNiceViewShowRoles);
                    ClientSettings.SalutationAndWord.SetValue(salutationAndWord);
                    ClientSettings.OnlineInquiryRequireDateOfBirth.SetValue(onlineInquiryRequireDateOfBirth);
                    ClientSettings.OnlineInquiryRequireAddress.SetValue(onlineInquiryRequireAddress);
                    ClientSettings.PortalShowGuardiansToGuardiansAndStudents.SetValue(portalShowGuardiansToGuardiansAndStudents);
                    ClientSettings.PortalShowRelativesToGuardiansAndStudents.SetValue(portalShowRelativesToGuardiansAndStudents);
                    ClientSettings.PortalShowGuardiansToTeachers.SetValue(portalShowGuardiansToTeachers);
                    ClientSettings.PortalShowRelativesToTeachers.SetValue(portalShowRelativesToTeachers);
                    ClientSettings.PortalShowDOBToGuardiansAndStudents.SetValue(portalShowDOBToGuardiansAndStudents);
                    ClientSettings.PortalShowDOBToTeachers.SetValue(portalShowDOBToTeachers);
                    ClientSettings.SchoolDaySchoolDayID.SetValue(schoolDaySchoolDayID);
                    ClientSettings.SchoolDayNonSchoolDayWorkDayID.SetValue(schoolDayNonSchoolDayWorkDayID);
                    ClientSettings.SchoolDayWeekendID.SetValue(schoolDayWeekendID);
                    ClientSettings.SchoolDayHolidayID.SetValue(schoolDayHolidayID);
                    ClientSettings.InquiryDefaultRelativeTypeID.SetValue(defaultRelativeType);
                    ClientSettings.PrimaryAdvisorType.SetValue(primaryAdvisorType);
                    ClientSettings.ProgramAdvisorType.SetValue(programAdvisorType);
                    // The public donation flags and labels are written in a different order from
                    // their reads: campaign comes before fund, and the labels sit between the
                    // flags. Since every value has already been read, this order changes no stored
                    // value.
                    ClientSettings.DonationPublicAllowUserToChooseAppeal.SetValue(donationPublicAllowUserToChooseAppeal);
                    ClientSettings.DonationPublicAllowUserToChooseCampaign.SetValue(donationPublicAllowUserToChooseCampaign);
                    ClientSettings.DonationPublicFundLabel.SetValue(donationPublicFundLabel);
                    ClientSettings.DonationPublicAppealLabel.SetValue(donationPublicAppealLabel);
                    ClientSettings.DonationPublicCampaignLabel.SetValue(donationPublicCampaignLabel);
                    ClientSettings.DonationPublicAllowUserToChooseFund.SetValue(donationPublicAllowUserToChooseFund);
                    ClientSettings.DonationPublicRequiredEmailAddress.SetValue(donationPublicRequiredEmailAddress);
                    ClientSettings.DonationPublicRequiredAddress.SetValue(donationPublicRequiredAddress);
                    ClientSettings.DonationPublicRequiredPhone.SetValue(donationPublicRequiredPhone);
                    ClientSettings.AdmissionCutoffDate.SetValue(admissionCutoffDate);
                    ClientSettings.PortalShowTeacherInfoToStudents.SetValue(portalShowTeacherInfoToStudents);
                    ClientSettings.PortalShowTeacherInfoToGuardians.SetValue(portalShowTeacherInfoToGuardians);
                    ClientSettings.AssociateClassTeacherAppRoleTypeID.SetValue(associateClassTeacherAppRoleTypeID);
                    ClientSettings.AssociateAdvisorAppRoleTypeID.SetValue(associateAdvisorAppRoleTypeID);
                    ClientSettings.DonorProfileSummaryReportShowNotes.SetValue(donorProfileSummaryReportShowNotes);
                    ClientSettings.PaymentCheckNumberOptional.SetValue(paymentCheckNumberOptional);
                    ClientSettings.PublicInquiryShowTwoGuardians.SetValue(publicInquiryShowTwoGuardians);
                    ClientSettings.HealthConditionAllowUploadInPortal.SetValue(healthConditionAllowUploadInPortal);
                    ClientSettings.HealthMedicationAllowUploadInPortal.SetValue(healthMedicationAllowUploadInPortal);
                    ClientSettings.HealthVaccinationAllowUploadInPortal.SetValue(healthVaccinationAllowUploadInPortal);
                    ClientSettings.VolunteerAutoApproveWorkLogs.SetValue(volunteerAutoApproveWorkLogs);
                    ClientSettings.VolunteerSignupUserAlertOnByDefault.SetValue(volunteerSignupUserAlertOnByDefault);
                    ClientSettings.VolunteerUserAlertsEmailAccountID.SetValue(volunteerUserAlertsEmailAccountID);
                    ClientSettings.HealthCareProviderAddressIsRequired.SetValue(healthCareProviderAddressIsRequired);
                    ClientSettings.VolunteersUseOnlyMisc.SetValue(volunteersUseOnlyMisc);
                    ClientSettings.VolunteerYearStart.SetValue(volunteerYearStart);
                    ClientSettings.EmergencyContactsRequired.SetValue(emergencyContactsRequired);
                    ClientSettings.EmergencyContactsRequirePhone.SetValue(emergencyContactsRequirePhone);
                    ClientSettings.HealthInfoTrackBloodType.SetValue(healthInfoTrackBloodType);
                    ClientSettings.HealthCareProvidersDentistsRequired.SetValue(healthCareProvidersDentistsRequired);
                    ClientSettings.HealthCareProvidersHospitalsRequired.SetValue(healthCareProvidersHospitalsRequired);
                    ClientSettings.HealthCareProvidersPhysicianRequired.SetValue(healthCareProvidersPhysicianRequired);
                    // healthPermissionsUsedByCient keeps the key's spelling in its name, while the
                    // other variables read from Cient keys are named with Client. The vaccination
                    // and medication keys are plural, but the settings they are written to are
                    // singular.
                    HealthPermissionsUsedByClient.SetValue(healthPermissionsUsedByCient);
                    HealthVaccinationUsedByClient.SetValue(healthVaccinationUsedByClient);
                    HealthMedicationUsedByClient.SetValue(healthMedicationUsedByClient);
                    ClientSettings.HealthCareProvidersUsedByClient.SetValue(healthCareProvidersUsedByClient);
                    HealthConditionsUsedByClient.SetValue(healthConditionsUsedByClient);
                    
                    ClientSettings.InquiryShowHeardAbout.SetValue(inquiryShowHeardAbout);
                    ClientSettings.LeadPortalUrl.SetValue(leadPortalUrl);
                    ClientSettings.LeadSignupLinkTemplateID.SetValue(leadSignupLinkTemplateID);
                    ClientSettings.PortalSignupLinkTemplateID.SetValue(portalSignupLinkTemplateID);
                    ClientSettings.AllowAnonymousUserSignup.SetValue(allowAnonymousUserSignup);
                    ClientSettings.PortalAllowAddInquiry.SetValue(portalAllowAddInquiry);
                    ClientSettings.PortalAllowAddSelfInquiry.SetValue(portalAllowAddSelfInquiry);
                    ClientSettings.InquiryRequireEmailAddress.SetValue(inquiryRequireEmailAddress);
                    ClientSettings.InquiryShowAddresses.SetValue(inquiryShowAddresses);
                    // SchoolIdentification is written here among the inquiry settings, apart from
                    // where it was read. The value is the one read earlier, so its place in this
                    // list does not change which value is stored.
                    ClientSettings.SchoolIdentification.SetValue(schoolIdentification);
                    ClientSettings.PictureShowLeadInAdminQuickView.SetValue(pictureShowLeadInAdminQuickView);
                    ClientSettings.PictureShowPersonInAdminQuickView.SetValue(pictureShowPersonInAdminQuickView);
                    ClientSettings.PictureShowToParentsAndStudentsInPortalQuickView.SetValue(
                        pictureShowToParentsAndStudentsInPortalQuickView);
                    ClientSettings.PictureShowToTeachersAssociatesEmployeesInPortalQuickView.SetValue(
                        pictureShowToTeachersAssociatesEmployeesInPortalQuickView);
                    ClientSettings.NotesDefaultToPublic.SetValue(notesDefaultToPublic);
                    ClientSettings.PublicInquiryLeadSource.SetValue(publicInquiryLeadSource);
                    ClientSettings.PublicInquiryIntroTextTemplateID.SetValue(publicInquiryIntroTextTemplateID);
                    ClientSettings.GeneralAlertsDistributionListID.SetValue(generalAlertsDistributionListID);
                    ClientSettings.EnableNonBinaryGenderOption.SetValue(enableNonBinaryGenderOption);
                    ClientSettings.MetaDataItemDefaultToPublic.SetValue(metaDataItemDefaultToPublic);
                    ClientSettings.UseLeadsForReenrollment.SetValue(useLeadsForReenrollment);
                    ClientSettings.SignupInvitationExpirationInMonths.SetValue(signupInvitationExpirationInMonths);
                    ClientSettings.VolunteerSystemMetaDataGroupID.SetValue(volunteerSystemMetaDataGroupID);
                    ClientSettings.DonationAllowAnonymous.SetValue(donationAllowAnonymous);
                    ClientSettings.DonationPublicShowGiftMatching.SetValue(donationPublicShowGiftMatching);
                    ClientSettings.SchoolMessengerSuperTermID.SetValue(schoolMessengerSuperTermID);
                    ClientSettings.ParentSquareSuperTermID.SetValue(parentSquareSuperTermID);
                    ClientSettings.ParentSquareIncludeProgramsAsCourses.SetValue(parentSquareIncludeProgramsAsCourses);
                    ClientSettings.Office365SuperTermID.SetValue(office365SuperTermID);
                    ClientSettings.Office365IncludeProgramsAsCourses.SetValue(office365IncludeProgramsAsCourses);
                    ClientSettings.DonationRecurringGiftActualizeConfirmationEmailTemplateID.SetValue(donationRecurringGiftActualizeConfirmationEmailTemplateID);
                    ClientSettings.DonationPledgePaymentConfirmationEmailTemplateID.SetValue(donationPledgePaymentConfirmationEmailTemplateID);
                    ClientSettings.DonationExternalPaymentConfirmationEmailTemplateID.SetValue(donationExternalPaymentConfirmationEmailTemplateID);
                    ClientSettings.CalendarShowResourcesInAdmin.SetValue(calendarShowResourcesInAdmin);
                    ClientSettings.DonationPublicUseCaptcha.SetValue(donationPublicUseCaptcha);
                    ClientSettings.GradebookTeachersCannotOverrideGrades.SetValue(gradebookTeachersCannotOverrideGrades);
                    ClientSettings.CollegeAdmissionGPATitleOnReports.SetValue(collegeAdmissionGPATitleOnReports);
                    ClientSettings.StudentIdentificationAutoGenerate.SetValue(studentIdentificationAutoGenerate);
                    ClientSettings.StudentIdentificationNextNumber.SetValue(studentIdentificationNextNumber);
                    ClientSettings.XAPWeightedCourseIndicator.SetValue(xapWeightedCourseIndicator);
                    ClientSettings.XAPTransferCourseIndicator.SetValue(xapTransferCourseIndicator);
                    ClientSettings.XAPGPALabelA.SetValue(xapGPALabelA);
                    ClientSettings.XAPGPALabelB.SetValue(xapGPALabelB);
                    ClientSettings.XAPUseGPAA.SetValue(xapUseGPAA);
                    ClientSettings.XAPUseGPAB.SetValue(xapUseGPAB);
                    ClientSettings.MultiPartFormHelpUsCoverTemplateID.SetValue(multiPartFormHelpUsCoverTemplateID);
                    // The percentage is stored as the decimal that was read: an absent key gives
                    // 5m, and a request sending 2.5 gives 2.5m.
                    ClientSettings.MultiPartFormHelpUsCoverPercentage.SetValue(multiPartFormHelpUsCoverPercentage);
                    ClientSettings.CustomRole1FilterID.SetValue(customRole1FilterID);
                    ClientSettings.CustomRole2FilterID.SetValue(customRole2FilterID);
                    ClientSettings.CustomRole3FilterID.SetValue(customRole3FilterID);
                    // AllowAssessmentOverride, read next to the time zone, is written here among
                    // the later flags with its fallback of true.
                    ClientSettings.AllowAssessmentOverride.SetValue(allowAssessmentOverride);
                    ClientSettings.ShowEmployeeDateOfBirth.SetValue(showEmployeeDateOfBirth);
                    ClientSettings.ObfuscateStudentGovernmentIDs.SetValue(obfuscateStudentGovernmentIDs);
                    ClientSettings.AuthNetAlertOnErrorOnly.SetValue( authNetAlertOnErrorOnly);
                    // The Admins and All flags are written separately, and both fall back to
                    // false. Setting one of them in a request leaves the other to its own key or
                    // fallback.
                    ClientSettings.DisableSSOFromAccountOptionsForAdmins.SetValue( disableSsoFromAccountOrAdmins);
                    ClientSettings.DisableSSOFromAccountOptionsForAll.SetValue(disableSsoFromAccountOrAll);
                    ClientSettings.HideAddressSalutationsInPortalDirectory.SetValue(hideAddressSalutationsInPortalDirectory);

                    ClientSettings.JalmeVoClientID.SetValue(jalmeVoClientID);
                    ClientSettings.JalmeVoClientNumber.SetValue(jalmeVoClientNumber);
                    ClientSettings.JalmeVoClientDomain.SetValue(jalmeVoClientDomain);

                    ClientSettings.CompanyDomainName.SetValue(companyDomainName);
                    ClientSettings.IsTestingSite.SetValue(isTestingSite);
                    ClientSettings.ZendeskOrganizationID.SetValue(zendeskOrganizationID);
					ClientSettings.EmailForCanvasUserID.SetValue(canvasUserId);

                    //Unique Shortcuts
                    ClientSettings.PeopleShortcutButton.SetValue(peopleShortcutButton);
                    ClientSettings.StudentsShortcutButton.SetValue(studentShortcutButton);
                    ClientSettings.EnrollmentsShortcutButton.SetValue(enrollmentShortcutButton);
                    ClientSettings.ExtendedCareCalendarShortcutButton.SetValue(extendedCareCalendarShortcutButton);
                    ClientSettings.LeadsShortcutButton.SetValue(leadsShortcutButton);
                    ClientSettings.NewLeadShortcutButton.SetValue(newLeadShortcutButton);
                    ClientSettings.DonorProfilesShortcutButton.SetValue(donorProfileShortcutButton);
                    ClientSettings.NewDonationShortcutButton.SetValue(newDonationShortcutButton);
                    ClientSettings.DonationReportsShortcutButton.SetValue(donationReportsShortcutButton);
                    ClientSettings.HandsOnShortcutButton.SetValue(handsOnShortcutButton);
                    ClientSettings.ApplicationsShortcutButton.SetValue(applicationShortcutButton);
                    ClientSettings.ContractsShortcutButton.SetValue(contractsShortcutButton);
                    ClientSettings.SubmittedFormsShortcutButton.SetValue(submittedFormsShortcutButton);

                    //Unique Widgets
                    ClientSettings.DashboardCharts.SetValue(dashboardCharts);
                    ClientSettings.ProjectedRecurs.SetValue(projectedRecurs);
                    ClientSettings.MonthByMonthDonations.SetValue(monthByMonthDonations);
                    ClientSettings.YearOverYearDonations.SetValue(yearOverYearDonations);
                    ClientSettings.DeclinedPaymentsWidget.SetValue(declinedPaymentsWidget);
                    // The setting carries the same DeclinedeChecksWidget spelling as the key read
                    // earlier, so the key and the setting names agree.
                    ClientSettings.DeclinedeChecksWidget.SetValue(declinedChecksWidget);
                    ClientSettings.EnrollmentYearForLeadsWidgets.SetValue(leadsByEnrollmentYearWidgetsEnrollmentYear);
                    ClientSettings.LeadsBreakdownWidget.SetValue(leadsBreakdownWidget);
                    ClientSettings.LeadsTerminalStatusesWidget.SetValue(leadsTerminalStatusesWidget);
                    ClientSettings.LeadsTasksOverdueWidget.SetValue(leadsTasksOverdueWidget);
                    ClientSettings.LeadsTasksDueTodayWidget.SetValue(leadsTasksDueTodayWidget);
                    ClientSettings.LeadsTasksOverdueWidgetMaxSize.SetValue(leadsTasksOverdueWidgetMaxSize ?? 5);
                    ClientSettings.LeadsTasksDueTodayWidgetMaxSize.SetValue(leadsTasksDueTodayWidgetMaxSize ?? 5);
                    ClientSettings.LeadsTasksOverdueWidgetOrder.SetValue(leadsTasksOverdueWidgetOrder);
                    ClientSettings.LeadsTasksDueTodayWidgetOrder.SetValue(leadsTasksDueTodayWidgetOrder);
                    ClientSettings.LeadsMostRecentNewLeadsWidget.SetValue(leadsMostRecentNewLeadsWidget);
                    ClientSettings.LeadsEnrollmentCountsPerProgramWidget.SetValue(leadsEnrollmentCountsPerProgramWidget);
                    ClientSettings.StudentEnrollmentCountsPerProgramWidget.SetValue(studentEnrollmentCountsPerProgramWidget);
                    ClientSettings.DefaultTermForEnrollmentCountsWidget.SetValue(defaultTermForEnrollmentCountsWidget);
                    ClientSettings.RecentDonationsWidget.SetValue(recentDonationsWidget);

                    // Grouped Widget Areas
                    ClientSettings.ShortcutsOrder.SetValue(shortcutsOrder ?? 10);
                    ClientSettings.DonationsWidgetsOrder.SetValue(donationsWidgetsOrder ?? 20);
                    ClientSettings.PaymentsWidgetsOrder.SetValue(paymentsWidgetsOrder ?? 30);
                    ClientSettings.AdmissionsInquiryWidgetsOrder.SetValue(admissionsInquiryWidgetsOrder ?? 40);
                    ClientSettings.EnrollmentWidgetsOrder.SetValue(enrollmentWidgetsOrder ?? 50);
                    ClientSettings.ShortcutsSectionIsCollapsedByDefault.SetValue(shortcutsIsCollapsedByDefault);
                    ClientSettings.PaymentsWidgetsSectionIsCollapsedByDefault.SetValue(paymentWidgetsSectionCollapsedbyDefault);
                    ClientSettings.EnrollmentWidgetsSectionIsCollapsedByDefault.SetValue(enrollmentWidgetsSectionCollapsedByDefault);
                    ClientSettings.AdmissionsInquirySectionIsCollapsedByDefault.SetValue(admissionsInquirySectionCollapsedByDefault);
                    ClientSettings.DonationsWidgetsSectionIsCollapsedByDefault.SetValue(donationsSectionCollapsedByDefault);
                    ClientSettings.ShortcutsSectionTitle.SetValue(shortcutsSectionTitle);
                    ClientSettings.DonationsWidgetsSectionTitle.SetValue(donationsSectionTitle);
                    ClientSettings.PaymentsWidgetsSectionTitle.SetValue(paymentWidgetsSectionTitle);
                    ClientSettings.AdmissionsInquiryWidgetsSectionTitle.SetValue(admissionsInquirySectionTitle);
                    ClientSettings.EnrollmentWidgetsSectionTitle.SetValue(enrollmentWidgetsSectionTitle);
                    CustomLeadsReportWidget1.SetValue(customLeadsReportWidget1);
                    CustomLeadsReportWidget2.SetValue(customLeadsReportWidget2);
                    CustomLeadsReportWidget3.SetValue(customLeadsReportWidget3);
                    CustomLeadsReportWidget4.SetValue(customLeadsReportWidget4);
                    ClientSettings.ShowLegendForCustomLeadsReportWidget1.SetValue(showLegendForCustomLeadsReportWidget1);
                    ClientSettings.ShowLegendForCustomLeadsReportWidget2.SetValue(showLegendForCustomLeadsReportWidget2);
                    ClientSettings.ShowLegendForCustomLeadsReportWidget3.SetValue(showLegendForCustomLeadsReportWidget3);
                    ClientSettings.ShowLegendForCustomLeadsReportWidget4.SetValue(showLegendForCustomLeadsReportWidget4);
                    ClientSettings.WaitlistedLeadsWidget.SetValue(waitlistedLeadsWidget);
                    ClientSettings.LeadsWithIssuesWidget.SetValue(leadsWithIssuesWidget);
                    ClientSettings.StalledLeadsWidgets.SetValue(stalledLeadsWidgets);
                    ClientSettings.StudentsEnrolledWithAttritionsWidget.SetValue(studentsEnrolledWithAttritionsWidget);
                    ClientSettings.UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget.SetValue(
                        useExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget);
                    ClientSettings.NumberOfDaysForStalledLeads.SetValue(numberOfDaysForStalledLeads);
                    ClientSettings.OrderingForStalledLeads.SetValue(orderingForStalledLeads);
                    ClientSettings.ExtendedCareWaitlistWidget.SetValue(extendedCareWaitlistWidget);
                    ClientSettings.OutstandingFormsWidget.SetValue(outstandingFormsWidget);
                    ClientSettings.OutstandingContractFormsWidget.SetValue(outstandingContractFormsWidget);
                    ClientSettings.DefaultMultiPartFormIDForOutstandingFormsWidget.SetValue(outstandingRequestsWidgetDefaultMpfId);
                    ClientSettings.DefaultMultiPartFormIDForOutstandingContractFormsWidget.SetValue(
                        outstandingRequestsWidgetContractMpfId);
                    ClientSettings.NumberOfDaysAfterDueDateToHideMPFForm.SetValue(numberOfDaysAfterDueDateToHideMPFForm);
                    ClientSettings.DefaultContractFormsSuperTermID.SetValue(defaultContractFormsSuperTermID);
                    ClientSettings.DefaultOutstandingContractsFormProgramGroupID.SetValue(defaultOutstandingContractsFormProgramGroupID);
                    ClientSettings.DefaultNewOrReenrollmentForContracts.SetValue(defaultNewOrReenrollmentForContracts);
                    ClientSettings.WaitlistedLeadsWidgetOrdering.SetValue(waitlistedLeadsWidgetOrdering);
                    ClientSettings.OnHoldLeadsWidget.SetValue(onHoldLeadsWidget);
                    ClientSettings.OnHoldLeadsWidgetOrdering.SetValue(onHoldLeadsWidgetOrdering);
                    ClientSettings.StalledLeadsMaxNumber.SetValue(stalledLeadsMaxNumber ?? 5);
                    ClientSettings.WaitlistedLeadsWidgetMaxSize.SetValue(waitlistedLeadsWidgetMaxSize ?? 5);
                    ClientSettings.OnHoldLeadsWidgetMaxSize.SetValue(onHoldLeadsWidgetMaxSize ?? 5);
                    ClientSettings.NumberOfRecentlyReturnedContractsToDisplay.SetValue(numberOfRecentlyReturnedContractsToDisplay);
                    ClientSettings.NumberOfRecentlyReturnedFormsToDisplay.SetValue(numberOfRecentlyReturnedFormsToDisplay);
                    ClientSettings.ShowRecentlyReturnedForms.SetValue(showRecentlyReturnedForms);
                    ClientSettings.ShowRecentlyReturnedContracts.SetValue(showRecentlyReturnedContracts);
                    ClientSettings.AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo.SetValue(alertMeWhenAuthorizeNetFindsASubscriptionMissingInJalmevo);
                    ClientSettings.EnableTuitionManagement.SetValue(enableTuitionManagement);
                    ClientSettings.DefaultFilterForGradebook.SetValue(defaultFilterForGradebook);
                    ClientSettings.SchoolType.SetValue(schoolType);
                    ClientSettings.EnableECheckMultipleEntryVerification.SetValue(enableEcheckMultipleEntryVerification);
                    ClientSettings.PortalShowHealthInfoToTeachers.SetValue(portalShowHealthInfoToTeachers);
                    ClientSettings.StudentCustomFormShownToGuardians.SetValue(studentCustomFormShownToGuardians);
                    ClientSettings.StudentCustomFormShownToTeachers.SetValue(studentCustomFormShownToTeachers);
                    ClientSettings.UnresolvedTransactionsWidget.SetValue(unresolvedTransactionsWidget);
                    ClientSettings.RedirectURLForInquiryFormSubmission.SetValue(redirectUrlForInquiryFormSubmission);
                    ClientSettings.RedirectURLForDonationFormSubmission.SetValue(redirectUrlForDonationFormSubmission);
                    ClientSettings.HideAllLeadTasks.SetValue(hideAllLeadTasks);
                    ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved.SetValue(allowPortalUserSignupExtendedCareUnapproved);
                    ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved.SetValue(allowPortalUserSignupExtendedCareAutoApproved);
                    ClientSettings.DefaultExtendedCarePaymentPlanPolicy.SetValue(defaultExtendedCarePaymentPlanPolicy);
                    ClientSettings.RollupMissedPaymentSchedulesInDeposit.SetValue(rollUpMissedPaymentSchedulesInDeposit);
                    ClientSettings.EnableTemporaryAndPermanentExceptionSettingsForVaccines.SetValue(enableTemporaryAndPermanentExceptionSettingsForVaccines);
                    ClientSettings.MiscellaneousPaymentPlanPolicyID.SetValue(miscellaneousPaymentPlanPolicyID);
                    ClientSettings.PaymentPlanNotificationEmailTemplateID.SetValue(paymentPlanNotificationEmailTemplateID);
                    ClientSettings.PaymentPlanNotificationEmailAccountID.SetValue(paymentPlanNotificationEmailAccountID);

                    // Holiday flags are written in the order they were read. A request with no
                    // holiday keys at all leaves eight holidays stored as true and the other seven
                    // as false.
                    ClientSettings.HolidayCanadaDayBool.SetValue(holidayCanadaDay);
                    ClientSettings.HolidayChristmasBool.SetValue(holidayChristmas);
                    ClientSettings.HolidayCivicHolidayBool.SetValue(holidayCivicHoliday);
                    ClientSettings.HolidayColumbusDayBool.SetValue(holidayColumbusDay);
                    ClientSettings.HolidayFamilyDayBool.SetValue(holidayFamilyDay);
                    ClientSettings.HolidayGoodFridayBool.SetValue(holidayGoodFriday);
                    ClientSettings.HolidayIndependenceDayBool.SetValue(holidayIndependenceDay);
                    ClientSettings.HolidayLaborDayBool.SetValue(holidayLaborDay);
                    ClientSettings.HolidayMemorialDayBool.SetValue(holidayMemorialDay);
                    ClientSettings.HolidayMLKBool.SetValue(holidayMlk);
                    ClientSettings.HolidayNewYearsBool.SetValue(holidayNewYears);
                    ClientSettings.HolidayThanksgivingCANBool.SetValue(holidayThanksgivingCan);
                    ClientSettings.HolidayThanksgivingUSABool.SetValue(holidayThanksgivingUsa);
                    ClientSettings.HolidayVeteransDayBool.SetValue(holidayVeteransDay);
                    ClientSettings.HolidayVictoriaDayBool.SetValue(holidayVictoriaDay);
                    // The staff id bias is written as the string read, or Employee when the key is
                    // missing. The hide-title flag next to it falls back to false.
                    ClientSettings.ParentSquareStaffIdBias.SetValue(parentSquareStaffIdBias);
                    ClientSettings.ParentSquareHideStaffTitle.SetValue(parentSquareHideStaffTitle);
                    ClientSettings.DisableLeadContractPaymentEndUserConfirmationEmail.SetValue(disableLeadContractPaymentEndUserConfirmationEmail);
                    ClientSettings.LeadContractEmailAlertFrequency.SetValue(leadContractEmailAlertFrequency);
                    ClientSettings.RequireVerificationForOfflineSignaturesForLeadContracts.SetValue(requireVerificationForOfflineSignaturesForLeadContracts);
                    // DefaultLeadTab is written with its Status/Edit fallback when its key is
                    // absent. With it the run of unconditional writes ends.
                    ClientSettings.DefaultLeadTab.SetValue(defaultLeadTab);

                    // Only a positive number replaces the stored invoice counter. The read default
                    // of -1 means an omitted key, 0 or any negative value leaves the counter as it
                    // was; sending 1500 sets it to 1500. This is the only setting here that is not
                    // written on every save.
                    if (nextInvoiceNumber > 0) ClientSettings.NextInvoiceNumber.SetValue(nextInvoiceNumber);
                    // Values are not range-checked here. The save reports success whenever nothing
                    // above has thrown.
                    return ValidationResult.Successful;
                });
                // The configured instance goes back to the caller of the getter. The lambda in
                // Method holds the settings logic for when the action is run, and a later get
                // yields a separate instance with its own lambda.
                return save;
            }
        }
    }
}
