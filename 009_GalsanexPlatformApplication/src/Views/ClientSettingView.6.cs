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
            get
            {
                var save = new ActionConfiguration();
                save.Command = "SAVE";
                save.CausesDataChange = true;
                save.Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-save");
                save.Dirty = new DirtyConfiguration {DisableUntil = true};
                // The action is secured by the EDIT permission on ClientSetting.
                save.SecureWith = new ViewSecurity(typeof (ClientSetting), "EDIT");
                save.ResetDirty = true;
                save.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                save.Mask = "Saving Your User Settings...";
                // Every value is read before the first SetValue runs. Keep that order, so that an
                // exception while reading or while resolving the time zone stops the save before
                // anything has been written.
                save.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    Setting.App.Reconcile();
                    var theme = p.GetValueOr<string>("Theme", null);
                    var iconSet = p.GetValueOr<string>("IconSet", null);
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
                    var companyAddressLine1 = p.GetValueOr("CompanyAddress1", "");
                    var companyAddressLine2 = p.GetValueOr("CompanyAddress2", "");
                    var companyCity = p.GetValueOr("CompanyCity", "");
                    var companyState = p.GetValueOr("CompanyState", "");
                    var companyZipCode = p.GetValueOr("CompanyZipCode", "");
                    var companyCountry = p.GetValueOr("CompanyCountry", "");
                    var companyPhoneNumber = p.GetValueOr("CompanyPhone", "");
                    var companyEmailAddress = p.GetValueOr("CompanyEmailAddress", "");
                    var defaultOnlineInquiryTemplateID = p.GetValueOr<Guid?>("DefaultOnlineInquiryTemplateID", null);
                    var onlineLeadInquiryTemplateID = p.GetValueOr<Guid?>("DefaultOnlineLeadInquiryTemplateID", null);
                    var paymentReminderDays = p.GetValueOr("PaymentReminderDays", 15);
                    var paymentCheckText = p.GetValueOr<string>("PaymentCheckText", null);
                    // -1 means the value was not sent; the positive check at the end of the save
                    // then skips the write.
                    var nextInvoiceNumber = p.GetValueOr("NextInvoiceNumber", -1);
                    // The default covers a missing key. The trailing ?? also turns a null value
                    // into "INV", so the stored prefix is never null.
                    var invoiceNumberPrefix = p.GetValueOr<string>("InvoiceNumberPrefix", "INV") ?? "INV";
                    var transcriptCreditsEarnedDecimalPlaces = p.GetValueOr("TranscriptDecimalsCredits", 3);
                    var transcriptGPADecimalPlaces = p.GetValueOr("TranscriptDecimalsGPA", 3);
                    // The default message begins with the default symbol. If either default
                    // changes, change the other as well, so that the message still refers to the
                    // same mark.
                    var transcriptHonorsSymbol = p.GetValueOr("TranscriptHonorsSymbol", "☨");
                    var transcriptHonorsMessage = p.GetValueOr("TranscriptHonorsMessage", "☨ denotes Honors Credit.");
                    var transcriptMessage = p.GetValueOr<string>("TranscriptMessage", null);
                    var transcriptShowLogo = p.GetValueOr("TranscriptShowLogo", false);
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
                    var truancyRuleImportanceOrder = p.GetValueOr("TruancyRuleImportanceOrder", "MoreImportantFirst");
                    var attendanceTakenFor = p.GetValueOr("AttendanceTakenFor", "SCHOOLDAYONLY");
                    var personSystemMetaDataGroupID = p.GetValueOr<Guid?>("PersonSystemMetaDataGroupID", null);
                    var fiscalYearStart = p.GetValueOr<string>("FiscalYearStart", null);
                    var studentSystemMetaDataGroupID = p.GetValueOr<Guid?>("StudentSystemMetaDataGroupID", null);
                    var donorProfileSystemMetaDataGroupID = p.GetValueOr<Guid?>("DonorProfileSystemMetaDataGroupID", null);
                    var alumnusSystemMetaDataGroupID = p.GetValueOr<Guid?>("AlumnusSystemMetaDataGroupID", null);
                    var enrollmentSystemMetaDataGroupID = p.GetValueOr<Guid?>("EnrollmentSystemMetaDataGroupID", null);
                    var employeeSystemMetaDataGroupID = p.GetValueOr<Guid?>("EmployeeSystemMetaDataGroupID", null);
                    var healthInfoSystemMetaDataGroupID = p.GetValueOr<Guid?>("HealthInfoSystemMetaDataGroupID", null);
                    var teacherSystemMetaDataGroupID = p.GetValueOr<Guid?>("TeacherSystemMetaDataGroupID", null);
                    var companySystemMetaDataGroupID = p.GetValueOr<Guid?>("CompanySystemMetaDataGroupID", null);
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
                    var portalGuardianDocumentsTagID = p.GetValueOr<Guid?>("PortalGuardianDocumentsTagID", null);
                    var portalEmployeeDocumentsTagID = p.GetValueOr<Guid?>("PortalEmployeeDocumentsTagID", null);
                    var useNiceViews = p.GetValueOr("UseNiceViews", true);
                    var useNiceViewsOnPersonGrid = p.GetValueOr("UseNiceViewsOnPersonGrid", true);
                    var useNiceViewsOnInquiryGrid = p.GetValueOr("UseNiceViewsOnInquiryGrid", true);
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
                    var onlineInquiryRequireDateOfBirth = p.GetValueOr("OnlineInquiryRequireDateOfBirth", false);
                    var onlineInquiryRequireAddress = p.GetValueOr("OnlineInquiryRequireAddress", false);
                    var studentProgressScaleID = p.GetValueOr<Guid?>("StudentProgressScaleID", null);
                    var showGradebook = p.GetValueOr("ShowGradebook", false);
                    var portalShowGuardiansToGuardiansAndStudents = p.GetValueOr("PortalShowGuardiansToGuardiansAndStudents", true);
                    var portalShowRelativesToGuardiansAndStudents = p.GetValueOr("PortalShowRelativesToGuardiansAndStudents", false);
                    var portalShowGuardiansToTeachers = p.GetValueOr("PortalShowGuardiansToTeachers", true);
                    var portalShowRelativesToTeachers = p.GetValueOr("PortalShowRelativesToTeachers", false);
                    var portalShowDOBToGuardiansAndStudents = p.GetValueOr("PortalShowDOBToGuardiansAndStudents", false);
                    var portalShowDOBToTeachers = p.GetValueOr("PortalShowDOBToTeachers", true);
                    var schoolDaySchoolDayID = p.GetValueOr<Guid?>("SchoolDaySchoolDayID", null);
                    var schoolDayNonSchoolDayWorkDayID = p.GetValueOr<Guid?>("SchoolDayNonSchoolDayWorkDayID", null);
                    var schoolDayWeekendID = p.GetValueOr<Guid?>("SchoolDayWeekendID", null);
                    var schoolDayHolidayID = p.GetValueOr<Guid?>("SchoolDayHolidayID", null);
                    var defaultRelativeType = p.GetValueOr<Guid?>("InquiryDefaultRelativeTypeID", null);
                    var primaryAdvisorType = p.GetValueOr<Guid?>("PrimaryAdvisorType", null);
                    var programAdvisorType = p.GetValueOr<Guid?>("ProgramAdvisorType", null);
                    var donationPublicAllowUserToChooseAppeal =
                        p.GetValueOr("DonationPublicAllowUserToChooseAppeal", false);
                    var donationPublicAllowUserToChooseFund = p.GetValueOr("DonationPublicAllowUserToChooseFund", false);
                    var donationPublicAllowUserToChooseCampaign =
                        p.GetValueOr("DonationPublicAllowUserToChooseCampaign", false);
                    var donationPublicAppealLabel = p.GetValueOr<string>("DonationPublicAppealLabel", null);
                    var donationPublicFundLabel = p.GetValueOr<string>("DonationPublicFundLabel", null);
                    var donationPublicCampaignLabel = p.GetValueOr<string>("DonationPublicCampaignLabel", null);
                    var donationPublicRequiredEmailAddress = p.GetValueOr("DonationPublicRequiredEmailAddress", false);
                    var donationPublicRequiredAddress = p.GetValueOr("DonationPublicRequiredAddress", false);
                    var donationPublicRequiredPhone = p.GetValueOr("DonationPublicRequiredPhone", false);
                    // An absent or null cutoff date is stored as null, which replaces any date
                    // saved before.
                    var admissionCutoffDate = p.GetValueOr<DateTime?>("AdmissionCutoffDate", null);
                    var portalShowTeacherInfoToStudents = p.GetValueOr("PortalShowTeacherInfoToStudents", true);
                    var portalShowTeacherInfoToGuardians = p.GetValueOr("PortalShowTeacherInfoToGuardians", true);
                    var portalAssociatesTabTitle = p.GetValueOr<string>("PortalAssociatesTabTitle", null);
                    var associateClassTeacherAppRoleTypeID = p.GetValueOr<Guid?>("AssociateClassTeacherAppRoleTypeID", null);
                    var associateAdvisorAppRoleTypeID = p.GetValueOr<Guid?>("AssociateAdvisorAppRoleTypeID", null);
                    var donorProfileSummaryReportShowNotes = p.GetValueOr("DonorProfileSummaryReportShowNotes", false);
                    var paymentCheckNumberOptional = p.GetValueOr("PaymentCheckNumberOptional", false);
                    var publicInquiryShowTwoGuardians = p.GetValueOr("PublicInquiryShowTwoGuardians", false);
                    var healthConditionAllowUploadInPortal = p.GetValueOr("HealthConditionAllowUploadInPortal", false);
                    var healthMedicationAllowUploadInPortal = p.GetValueOr("HealthMedicationAllowUploadInPortal", false);
                    var healthVaccinationAllowUploadInPortal = p.GetValueOr("HealthVaccinationAllowUploadInPortal", false);
                    var volunteerAutoApproveWorkLogs = p.GetValueOr("VolunteerAutoApproveWorkLogs", false);
                    var volunteerSignupUserAlertOnByDefault = p.GetValueOr("VolunteerSignupUserAlertOnByDefault", false);
                    var volunteerUserAlertsEmailAccountID = p.GetValueOr<Guid?>("VolunteerUserAlertsEmailAccountID", null);
                    var healthCareProviderAddressIsRequired = p.GetValueOr("HealthCareProviderAddressIsRequired", false);
                    var volunteersUseOnlyMisc = p.GetValueOr("VolunteersUseOnlyMisc", false);
                    var volunteerYearStart = p.GetValueOr<string>("VolunteerYearStart", null);
                    var emergencyContactsRequired = p.GetValueOr("EmergencyContactsRequired", 0);
                    var emergencyContactsRequirePhone = p.GetValueOr("EmergencyContactsRequirePhone", false);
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
                    var healthCareProvidersUsedByClient = p.GetValueOr("HealthCareProvidersUsedByClient", true);
                    var healthConditionsUsedByClient = p.GetValueOr("HealthConditionsUsedByCient", true);
                    var schoolIdentification = p.GetValueOr<string>("SchoolIdentification", null);
                    var inquiryShowHeardAbout = p.GetValueOr("InquiryShowHeardAbout", true);
                    var leadPortalUrl = p.GetValueOr<string>("LeadPortalUrl", null);
                    var leadSignupLinkTemplateID = p.GetValueOr<Guid?>("LeadSignupLinkTemplateID", null);
                    var portalSignupLinkTemplateID = p.GetValueOr<Guid?>("PortalSignupLinkTemplateID", null);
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
                    var notesDefaultToPublic = p.GetValueOr("NotesDefaultToPublic", true);
                    var publicInquiryLeadSource = p.GetValueOr<string>("PublicInquiryLeadSource", null);
                    var publicInquiryIntroTextTemplateID = p.GetValueOr<Guid?>("PublicInquiryIntroTextTemplateID", null);
                    var enableNonBinaryGenderOption = p.GetValueOr("EnableNonBinaryGenderOption", false);
                    var metaDataItemDefaultToPublic = p.GetValueOr("MetaDataItemDefaultToPublic", true);
                    var useLeadsForReenrollment = p.GetValueOr("UseLeadsForReenrollment", false);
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
                    var collegeAdmissionGPATitleOnReports = p.GetValueOr("CollegeAdmissionGPATitleOnReports", "College Admission GPA");
                    var studentIdentificationAutoGenerate = p.GetValueOr("StudentIdentificationAutoGenerate", false);
                    // This is written on every save, unlike NextInvoiceNumber. A request without
                    // StudentIdentificationNextNumber therefore sets the counter back to 1000.
                    var studentIdentificationNextNumber = p.GetValueOr("StudentIdentificationNextNumber", 1000);
                    var xapWeightedCourseIndicator = p.GetValueOr<string>("XAPWeightedCourseIndicator", null);
                    var xapTransferCourseIndicator = p.GetValueOr<string>("XAPTransferCourseIndicator", null);
                    var xapGPALabelA = p.GetValueOr<string>("XAPGPALabelA", null);
                    var xapGPALabelB = p.GetValueOr<string>("XAPGPALabelB", null);
                    var xapUseGPAA = p.GetValueOr<string>("XAPUseGPAA", null);
                    var xapUseGPAB = p.GetValueOr<string>("XAPUseGPAB", null);
                    var multiPartFormHelpUsCoverTemplateID = p.GetValueOr<Guid?>("MultiPartFormHelpUsCoverTemplateID", null);
                    // The int literal 5 converts implicitly to 5m for this decimal read.
                    var multiPartFormHelpUsCoverPercentage = p.GetValueOr<decimal>("MultiPartFormHelpUsCoverPercentage", 5);

                    var customRole1FilterID = p.GetValueOr<Guid?>("CustomRole1FilterID", null);
                    var customRole2FilterID = p.GetValueOr<Guid?>("CustomRole2FilterID", null);
                    var customRole3FilterID = p.GetValueOr<Guid?>("CustomRole3FilterID", null);

                    var timeZone = p.GetValueOr("TimeZone", TimeZoneInfo.Local.Id);
                    var allowAssessmentOverride =  p.GetValueOr("AllowAssessmentOverride", true);
                    // FindSystemTimeZoneById throws TimeZoneNotFoundException when the id is not
                    // known on this machine. Because this runs before any SetValue below, an
                    // unknown id stops the save before any setting in this method has been
                    // written. The default is the server's own local zone id, so a request without
                    // TimeZone stores the server's zone.
                    var @default = TimeZoneInfo.FindSystemTimeZoneById(timeZone);
                    var useNicknameInsteadOfFirstname =  p.GetValueOr("UseNicknameInsteadOfFirstnameInPortalSchoolDirectory", false);
                    var showEmployeeDateOfBirth = p.GetValueOr("ShowEmployeeDateOfBirth", false);
                    var obfuscateStudentGovernmentIDs = p.GetValueOr("ObfuscateStudentGovernmentIDs", false);
                    var authNetAlertOnErrorOnly = p.GetValueOr("AuthNetAlertOnErrorOnly", false);
                    var disableSsoFromAccountOrAdmins = p.GetValueOr("DisableSSOFromAccountOptionsForAdmins", false);
                    var disableSsoFromAccountOrAll = p.GetValueOr("DisableSSOFromAccountOptionsForAll", false);
                    var hideAddressSalutationsInPortalDirectory = p.GetValueOr("HideAddressSalutationsInPortalDirectory", false);

                    // Guid.NewGuid() is evaluated on every call, whether or not the key is
                    // present. When JalmeVoClientID is absent, that fresh Guid is the value written
                    // to JalmeVoClientID below, so the stored client ID changes on each save that
                    // omits it.
                    var jalmeVoClientID = p.GetValueOr("JalmeVoClientID", Guid.NewGuid());
                    var jalmeVoClientNumber = p.GetValueOr("JalmeVoClientNumber", 0);
                    var jalmeVoClientDomain = p.GetValueOr("JalmeVoClientDomain", "client_domain_not_set");

                    var companyDomainName = p.GetValueOr<string>("CompanyDomainName", null);
                    var isTestingSite = p.GetValueOr<bool>("IsTestingSite", false);
                    var zendeskOrganizationID = p.GetValueOr("ZendeskOrganizationID", "");
					var canvasUserId = p.GetValueOr("EmailForCanvasUserID", "");

                    //Unique Shortcut Fields
                    var peopleShortcutButton = p.GetValueOr("PeopleShortcutButton", true);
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
                    var leadsByEnrollmentYearWidgetsEnrollmentYear = p.GetValueOr<Guid?>("EnrollmentYearForLeadsWidgets", null);
                    var leadsBreakdownWidget = p.GetValueOr("LeadsBreakdownWidget", false);
                    var leadsTerminalStatusesWidget = p.GetValueOr("LeadsTerminalStatusesWidget", false);
                    var leadsTasksOverdueWidget = p.GetValueOr("LeadsTasksOverdueWidget", false);
                    var leadsTasksDueTodayWidget = p.GetValueOr("LeadsTasksDueTodayWidget", false);
                    // Both max sizes default to 5 here and again through ?? when they are written,
                    // so a null value also ends up as 5.
                    var leadsTasksOverdueWidgetMaxSize = p.GetValueOr<int?>("LeadsTasksOverdueWidgetMaxSize", 5);
                    var leadsTasksDueTodayWidgetMaxSize = p.GetValueOr<int?>("LeadsTasksDueTodayWidgetMaxSize", 5);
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
                    var shortcutsIsCollapsedByDefault = p.GetValueOr("ShortcutsSectionIsCollapsedByDefault", false);
                    var paymentWidgetsSectionCollapsedbyDefault = p.GetValueOr("PaymentsWidgetsSectionIsCollapsedByDefault", false);
                    var enrollmentWidgetsSectionCollapsedByDefault = p.GetValueOr("EnrollmentWidgetsSectionIsCollapsedByDefault", false);
                    var admissionsInquirySectionCollapsedByDefault = p.GetValueOr("AdmissionsInquirySectionIsCollapsedByDefault", false);
                    var donationsSectionCollapsedByDefault = p.GetValueOr("DonationsWidgetsSectionIsCollapsedByDefault", false);
                    var shortcutsSectionTitle = p.GetValueOr("ShortcutsSectionTitle", "Shortcuts");
                    var donationsSectionTitle = p.GetValueOr("DonationsWidgetsSectionTitle", "Donation Widgets");
                    var paymentWidgetsSectionTitle = p.GetValueOr("PaymentsWidgetsSectionTitle", "Payment Widgets");
                    var admissionsInquirySectionTitle = p.GetValueOr("AdmissionsInquiryWidgetsSectionTitle", "Admission & Inquiry Widgets");
                    var enrollmentWidgetsSectionTitle = p.GetValueOr("EnrollmentWidgetsSectionTitle", "Enrollment Widgets");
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
                    var numberOfDaysForStalledLeads = p.GetValueOr("NumberOfDaysForStalledLeads", 60);
                    var orderingForStalledLeads = p.GetValueOr("OrderingForStalledLeads", "OldestFirst");
                    var extendedCareWaitlistWidget = p.GetValueOr("ExtendedCareWaitlistWidget", false);
                    var outstandingFormsWidget = p.GetValueOr("OutstandingFormsWidget", false);
                    var outstandingContractFormsWidget = p.GetValueOr("OutstandingContractFormsWidget", false);
                    var outstandingRequestsWidgetDefaultMpfId = p.GetValueOr<Guid?>("DefaultMultiPartFormIDForOutstandingFormsWidget", null);
                    var outstandingRequestsWidgetContractMpfId = p.GetValueOr<Guid?>("DefaultMultiPartFormIDForOutstandingContractFormsWidget", null);
                    // Unlike the widget sizes, this int? is read without a ?? fallback, so an
                    // explicit null is stored as null. An absent key gives 30.
                    var numberOfDaysAfterDueDateToHideMPFForm = p.GetValueOr<int?>("NumberOfDaysAfterDueDateToHideMPFForm", 30);
                    var defaultContractFormsSuperTermID = p.GetValueOr<Guid?>("DefaultContractFormsSuperTermID", null);
                    var defaultOutstandingContractsFormProgramGroupID = p.GetValueOr<Guid?>("DefaultOutstandingContractsFormProgramGroupID", null);
                    var defaultNewOrReenrollmentForContracts = p.GetValueOr("DefaultNewOrReenrollmentForContracts", "Both");
                    var stalledLeadsMaxNumber = p.GetValueOr<int?>("StalledLeadsMaxNumber", 5);
                    var waitlistedLeadsWidgetMaxSize = p.GetValueOr<int?>("WaitlistedLeadsWidgetMaxSize", 5);
                    var waitlistedLeadsWidgetOrdering = p.GetValueOr("WaitlistedLeadsWidgetOrdering", "By Oldest Waitlisted Date");
                    var onHoldLeadsWidget = p.GetValueOr("OnHoldLeadsWidget", false);
                    var onHoldLeadsWidgetOrdering = p.GetValueOr("OnHoldLeadsWidgetOrdering", "By Oldest On Hold Date");
                    var onHoldLeadsWidgetMaxSize = p.GetValueOr<int?>("OnHoldLeadsWidgetMaxSize", 5);
                    var numberOfRecentlyReturnedContractsToDisplay = p.GetValueOr("NumberOfRecentlyReturnedContractsToDisplay", 3);
                    var numberOfRecentlyReturnedFormsToDisplay = p.GetValueOr("NumberOfRecentlyReturnedFormsToDisplay", 3);
                    var showRecentlyReturnedForms = p.GetValueOr("ShowRecentlyReturnedForms", false);
                    var showRecentlyReturnedContracts = p.GetValueOr("ShowRecentlyReturnedContracts", false);
                    var alertMeWhenAuthorizeNetFindsASubscriptionMissingInJalmevo = p.GetValueOr("AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo", true);
                    var enableTuitionManagement = p.GetValueOr("EnableTuitionManagement", false);
                    var defaultFilterForGradebook = p.GetValueOr<string>("DefaultFilterForGradebook", null);
                    var schoolType = p.GetValueOr<string>("SchoolType", null);
                    var enableEcheckMultipleEntryVerification = p.GetValueOr("EnableECheckMultipleEntryVerification", false);
                    var portalShowHealthInfoToTeachers = p.GetValueOr("PortalShowHealthInfoToTeachers", false);
                    var studentCustomFormShownToTeachers = p.GetValueOr<Guid?>("StudentCustomFormShownToTeachers", null);
                    var studentCustomFormShownToGuardians = p.GetValueOr<Guid?>("StudentCustomFormShownToGuardians", null);
                    var unresolvedTransactionsWidget = p.GetValueOr("UnresolvedTransactionsWidget", false);
                    var redirectUrlForInquiryFormSubmission = p.GetValueOr<string>("RedirectURLForInquiryFormSubmission", null);
                    var redirectUrlForDonationFormSubmission = p.GetValueOr<string>("RedirectURLForDonationFormSubmission", null);
                    var hideAllLeadTasks = p.GetValueOr("HideAllLeadTasks", false);
                    var allowPortalUserSignupExtendedCareUnapproved = p.GetValueOr("AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved", false);
                    var allowPortalUserSignupExtendedCareAutoApproved = p.GetValueOr("AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved", true);
                    var defaultExtendedCarePaymentPlanPolicy = p.GetValueOr<Guid?>("DefaultExtendedCarePaymentPlanPolicy", null);
                    var rollUpMissedPaymentSchedulesInDeposit = p.GetValueOr("RollupMissedPaymentSchedulesInDeposit", false);
                    var enableTemporaryAndPermanentExceptionSettingsForVaccines = p.GetValueOr("EnableTemporaryAndPermanentExceptionSettingsForVaccines", false);
                    var miscellaneousPaymentPlanPolicyID = p.GetValueOr<Guid?>("MiscellaneousPaymentPlanPolicyID", null);
                    var paymentPlanNotificationEmailTemplateID = p.GetValueOr<Guid?>("PaymentPlanNotificationEmailTemplateID", null);
                    var paymentPlanNotificationEmailAccountID = p.GetValueOr<Guid?>("PaymentPlanNotificationEmailAccountID", null);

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
                    var parentSquareStaffIdBias = p.GetValueOr<string>("ParentSquareStaffIdBias", "Employee");
                    var parentSquareHideStaffTitle = p.GetValueOr("ParentSquareHideStaffTitle", false);
                    var disableLeadContractPaymentEndUserConfirmationEmail = p.GetValueOr("DisableLeadContractPaymentEndUserConfirmationEmail", true);
                    var leadContractEmailAlertFrequency = p.GetValueOr<string>("LeadContractEmailAlertFrequency", "After All Signatures Completed");
                    var requireVerificationForOfflineSignaturesForLeadContracts = p.GetValueOr("RequireVerificationForOfflineSignaturesForLeadContracts", true);
                    var defaultLeadTab = p.GetValueOr<string>("DefaultLeadTab", "Status/Edit");

                    // From here on every setting is written unconditionally, so this action
                    // replaces the whole set. A key the request leaves out is stored as its read
                    // default above, and for most IDs and text fields that default is null. The
                    // client has to send every field it wants to keep. Timezone receives the
                    // TimeZoneInfo resolved above, not the id string.
                    Timezone.SetValue(@default);
                    InvoiceHeaderTemplateID.SetValue(invoiceHeaderTemplateID);
                    InquiryMetaDataGroupID.SetValue(inquiryMetaDataGroupID);
                    WorkingTerm.SetValue(workingTerm);
                    CurrentTerm.SetValue(currentTerm);
                    CurrentSuperTerm.SetValue(currentSuperTerm);
                    EndUserNotificationEmailAccountID.SetValue(endUserNotificationEmailAccountID);
                    EndUserDonationNotificationEmailAccountID.SetValue(endUserDonationNotificationEmailAccountID);
                    CompanyName.SetValue(companyName);
                    CompanyAddressLine1.SetValue(companyAddressLine1);
                    CompanyAddressLine2.SetValue(companyAddressLine2);
                    CompanyCity.SetValue(companyCity);
                    CompanyState.SetValue(companyState);
                    CompanyZipCode.SetValue(companyZipCode);
                    CompanyCountry.SetValue(companyCountry);
                    CompanyPhoneNumber.SetValue(companyPhoneNumber);
                    CompanyEmailAddress.SetValue(companyEmailAddress);
                    DefaultOnlineInquiryTemplateID.SetValue(defaultOnlineInquiryTemplateID);
                    DefaultOnlineLeadInquiryTemplateID.SetValue(onlineLeadInquiryTemplateID);
                    PaymentReminderDays.SetValue(paymentReminderDays);
                    PaymentCheckText.SetValue(paymentCheckText);
                    InvoiceNumberPrefix.SetValue(invoiceNumberPrefix);
                    TranscriptCreditsEarnedDecimalPlaces.SetValue(transcriptCreditsEarnedDecimalPlaces);
                    TranscriptGPADecimalPlaces.SetValue(transcriptGPADecimalPlaces);
                    TranscriptHonorsSymbol.SetValue(transcriptHonorsSymbol);
                    TranscriptHonorsMessage.SetValue(transcriptHonorsMessage);
                    TranscriptMessage.SetValue(transcriptMessage);
                    TranscriptShowLogo.SetValue(transcriptShowLogo);
                    TranscriptShowNotesFromAdmissionAndEnrollment.SetValue(transcriptShowNotesFromAdmissionsAndEnrollment);
                    TranscriptVersionToUseInAdmissions.SetValue(transcriptVersionToUseInAdmissions);
                    QuickTranscriptStartProgram.SetValue(quickTranscriptStartProgram);
                    QuickTranscriptEndProgram.SetValue(quickTranscriptEndProgram);
                    DefaultDonationTemplateID.SetValue(defaultDonationTemplateID);
                    DefaultCampaignForDonationWidgets.SetValue(defaultCampaignForDonationWidgets);
                    PreviousYearCampaignForDonationWidgets.SetValue(previousYearCampaignForDonationWidgets);

                    ShowGuardiansOnLeadsTable.SetValue(showGuardiansOnLeadsTable);
                    DefaultPublicDonationTemplateID.SetValue(defaultPublicDonationTemplateID);
                    TruancyRuleImportanceOrder.SetValue(truancyRuleImportanceOrder);
                    AttendanceTakenFor.SetValue(attendanceTakenFor);
                    PersonSystemMetaDataGroupID.SetValue(personSystemMetaDataGroupID);
                    FiscalYearStart.SetValue(fiscalYearStart);
                    StudentSystemMetaDataGroupID.SetValue(studentSystemMetaDataGroupID);
                    DonorProfileSystemMetaDataGroupID.SetValue(donorProfileSystemMetaDataGroupID);
                    AlumnusSystemMetaDataGroupID.SetValue(alumnusSystemMetaDataGroupID);
                    EnrollmentSystemMetaDataGroupID.SetValue(enrollmentSystemMetaDataGroupID);
                    EmployeeSystemMetaDataGroupID.SetValue(employeeSystemMetaDataGroupID);
                    HealthInfoSystemMetaDataGroupID.SetValue(healthInfoSystemMetaDataGroupID);
                    TeacherSystemMetaDataGroupID.SetValue(teacherSystemMetaDataGroupID);
                    CompanySystemMetaDataGroupID.SetValue(companySystemMetaDataGroupID);
                    PublicWebsiteUrl.SetValue(publicWebsiteUrl);
                    PortalUrl.SetValue(portalUrl);
                    AdminUrl.SetValue(adminUrl);
                    AttendanceExplainText.SetValue(attendanceExplainText);
                    SignupUrl.SetValue(signupUrl);
                    SignupWithCodeUrl.SetValue(signupWithCodeUrl);
                    SignupWithUserSignupIDUrl.SetValue(signupWithUserSignupIDUrl);
                    ResetPasswordUrl.SetValue(resetPasswordUrl);
                    PortalStudentCourseCalendarActive.SetValue(portalStudentCourseCalendarActive);
                    PortalTeacherGradebookActive.SetValue(portalTeacherGradebookActive);
                    PortalGuardianProgressActive.SetValue(portalGuardianProgressActive);
                    WorkflowCloseOnNext.SetValue(workflowCloseOnNext);
                    SchoolDirectorySuperTermID.SetValue(portalSuperTermID);
                    PortalGuardianDocumentsTagID.SetValue(portalGuardianDocumentsTagID);
                    PortalEmployeeDocumentsTagID.SetValue(portalEmployeeDocumentsTagID);
                    UseNiceViews.SetValue(useNiceViews);
                    UseNiceViewsOnPersonGrid.SetValue(useNiceViewsOnPersonGrid);
                    UseNiceViewsOnInquiryGrid.SetValue(useNiceViewsOnInquiryGrid);
                    // Page sizes are read as int? so that an explicit null can come through; the
                    // ?? here keeps null from being stored. The read default applies only when the
                    // key is absent, and the ?? value only when the key arrives null. These are
                    // two separate fallbacks, and each one has to be changed on its own.
                    AttendancePageSize.SetValue(attendancePageSize ?? 10);
                    RecordsPerPageAlumniTable.SetValue(recordsPerPageAlumniTable ?? 25);
                    RecordsPerPageAssociatesAdvisorsTable.SetValue(recordsPerPageAssociatesAdvisorsTable ?? 25);
                    RecordsPerPageCompaniesTable.SetValue(recordsPerPageCompaniesTable ?? 25);
                    RecordsPerPageCoursesTable.SetValue(recordsPerPageCoursesTable ?? 25);
                    RecordsPerPageDonationsTable.SetValue(recordsPerPageDonationsTable ?? 25);
                    RecordsPerPageDonorProfilesTable.SetValue(recordsPerPageDonorProfilesTable ?? 25);
                    RecordsPerPageEmployeesTable.SetValue(recordsPerPageEmployeesTable ?? 25);
                    RecordsPerPageEnrollmentsTable.SetValue(recordsPerPageEnrollmentsTable ?? 25);
                    RecordsPerPageLeadsTable.SetValue(recordsPerPageLeadsTable ?? 25);
                    RecordsPerPagePersonTable.SetValue(recordsPerPagePersonTable ?? 25);
                    RecordsPerPagePortalEmployeeDirectory.SetValue(recordsPerPagePortalEmployeeDirectory ?? 25);
                    RecordsPerPagePortalSchoolDirectory.SetValue(recordsPerPagePortalSchoolDirectory ?? 25);
                    RecordsPerPageStudentTable.SetValue(recordsPerPageStudentTable ?? 25);
                    RecordsPerPageSubmittedApplicationsTable.SetValue(recordsPerPageSubmittedApplicationsTable ?? 25);
                    RecordsPerPageSubmittedContractsTable.SetValue(recordsPerPageSubmittedContractsTable ?? 25);
                    RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable.SetValue(
                        recordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable ?? 25);
                    RecordsPerPageSubmittedEnrollmentFormsTable.SetValue(recordsPerPageSubmittedEnrollmentFormsTable ?? 25);
                    RecordsPerPageSubmittedPeopleFormsTable.SetValue(recordsPerPageSubmittedPeopleFormsTable ?? 25);
                    RecordsPerPageTeachersTable.SetValue(recordsPerPageTeachersTable ?? 25);
                    RecordsPerPagePortalDocumentsTable.SetValue(recordsPerPagePortalDocumentsTable ?? 25);
                    PortalNiceViewShowTags.SetValue(portalNiceViewShowTags);
                    PortalNiceViewShowRoles.SetValue(portalNiceViewShowRoles);
                    SalutationAndWord.SetValue(salutationAndWord);
                    OnlineInquiryRequireDateOfBirth.SetValue(onlineInquiryRequireDateOfBirth);
                    OnlineInquiryRequireAddress.SetValue(onlineInquiryRequireAddress);
                    PortalShowGuardiansToGuardiansAndStudents.SetValue(portalShowGuardiansToGuardiansAndStudents);
                    PortalShowRelativesToGuardiansAndStudents.SetValue(portalShowRelativesToGuardiansAndStudents);
                    PortalShowGuardiansToTeachers.SetValue(portalShowGuardiansToTeachers);
                    PortalShowRelativesToTeachers.SetValue(portalShowRelativesToTeachers);
                    PortalShowDOBToGuardiansAndStudents.SetValue(portalShowDOBToGuardiansAndStudents);
                    PortalShowDOBToTeachers.SetValue(portalShowDOBToTeachers);
                    SchoolDaySchoolDayID.SetValue(schoolDaySchoolDayID);
                    SchoolDayNonSchoolDayWorkDayID.SetValue(schoolDayNonSchoolDayWorkDayID);
                    SchoolDayWeekendID.SetValue(schoolDayWeekendID);
                    SchoolDayHolidayID.SetValue(schoolDayHolidayID);
                    InquiryDefaultRelativeTypeID.SetValue(defaultRelativeType);
                    PrimaryAdvisorType.SetValue(primaryAdvisorType);
                    ProgramAdvisorType.SetValue(programAdvisorType);
                    DonationPublicAllowUserToChooseAppeal.SetValue(donationPublicAllowUserToChooseAppeal);
                    DonationPublicAllowUserToChooseCampaign.SetValue(donationPublicAllowUserToChooseCampaign);
                    DonationPublicFundLabel.SetValue(donationPublicFundLabel);
                    DonationPublicAppealLabel.SetValue(donationPublicAppealLabel);
                    DonationPublicCampaignLabel.SetValue(donationPublicCampaignLabel);
                    DonationPublicAllowUserToChooseFund.SetValue(donationPublicAllowUserToChooseFund);
                    DonationPublicRequiredEmailAddress.SetValue(donationPublicRequiredEmailAddress);
                    DonationPublicRequiredAddress.SetValue(donationPublicRequiredAddress);
                    DonationPublicRequiredPhone.SetValue(donationPublicRequiredPhone);
                    AdmissionCutoffDate.SetValue(admissionCutoffDate);
                    PortalShowTeacherInfoToStudents.SetValue(portalShowTeacherInfoToStudents);
                    PortalShowTeacherInfoToGuardians.SetValue(portalShowTeacherInfoToGuardians);
                    AssociateClassTeacherAppRoleTypeID.SetValue(associateClassTeacherAppRoleTypeID);
                    AssociateAdvisorAppRoleTypeID.SetValue(associateAdvisorAppRoleTypeID);
                    DonorProfileSummaryReportShowNotes.SetValue(donorProfileSummaryReportShowNotes);
                    PaymentCheckNumberOptional.SetValue(paymentCheckNumberOptional);
                    PublicInquiryShowTwoGuardians.SetValue(publicInquiryShowTwoGuardians);
                    HealthConditionAllowUploadInPortal.SetValue(healthConditionAllowUploadInPortal);
                    HealthMedicationAllowUploadInPortal.SetValue(healthMedicationAllowUploadInPortal);
                    HealthVaccinationAllowUploadInPortal.SetValue(healthVaccinationAllowUploadInPortal);
                    VolunteerAutoApproveWorkLogs.SetValue(volunteerAutoApproveWorkLogs);
                    VolunteerSignupUserAlertOnByDefault.SetValue(volunteerSignupUserAlertOnByDefault);
                    VolunteerUserAlertsEmailAccountID.SetValue(volunteerUserAlertsEmailAccountID);
                    HealthCareProviderAddressIsRequired.SetValue(healthCareProviderAddressIsRequired);
                    VolunteersUseOnlyMisc.SetValue(volunteersUseOnlyMisc);
                    VolunteerYearStart.SetValue(volunteerYearStart);
                    EmergencyContactsRequired.SetValue(emergencyContactsRequired);
                    EmergencyContactsRequirePhone.SetValue(emergencyContactsRequirePhone);
                    HealthInfoTrackBloodType.SetValue(healthInfoTrackBloodType);
                    HealthCareProvidersDentistsRequired.SetValue(healthCareProvidersDentistsRequired);
                    HealthCareProvidersHospitalsRequired.SetValue(healthCareProvidersHospitalsRequired);
                    HealthCareProvidersPhysicianRequired.SetValue(healthCareProvidersPhysicianRequired);
                    HealthPermissionsUsedByClient.SetValue(healthPermissionsUsedByCient);
                    HealthVaccinationUsedByClient.SetValue(healthVaccinationUsedByClient);
                    HealthMedicationUsedByClient.SetValue(healthMedicationUsedByClient);
                    HealthCareProvidersUsedByClient.SetValue(healthCareProvidersUsedByClient);
                    HealthConditionsUsedByClient.SetValue(healthConditionsUsedByClient);
                    
                    InquiryShowHeardAbout.SetValue(inquiryShowHeardAbout);
                    LeadPortalUrl.SetValue(leadPortalUrl);
                    LeadSignupLinkTemplateID.SetValue(leadSignupLinkTemplateID);
                    PortalSignupLinkTemplateID.SetValue(portalSignupLinkTemplateID);
                    AllowAnonymousUserSignup.SetValue(allowAnonymousUserSignup);
                    PortalAllowAddInquiry.SetValue(portalAllowAddInquiry);
                    PortalAllowAddSelfInquiry.SetValue(portalAllowAddSelfInquiry);
                    InquiryRequireEmailAddress.SetValue(inquiryRequireEmailAddress);
                    InquiryShowAddresses.SetValue(inquiryShowAddresses);
                    SchoolIdentification.SetValue(schoolIdentification);
                    PictureShowLeadInAdminQuickView.SetValue(pictureShowLeadInAdminQuickView);
                    PictureShowPersonInAdminQuickView.SetValue(pictureShowPersonInAdminQuickView);
                    PictureShowToParentsAndStudentsInPortalQuickView.SetValue(
                        pictureShowToParentsAndStudentsInPortalQuickView);
                    PictureShowToTeachersAssociatesEmployeesInPortalQuickView.SetValue(
                        pictureShowToTeachersAssociatesEmployeesInPortalQuickView);
                    NotesDefaultToPublic.SetValue(notesDefaultToPublic);
                    PublicInquiryLeadSource.SetValue(publicInquiryLeadSource);
                    PublicInquiryIntroTextTemplateID.SetValue(publicInquiryIntroTextTemplateID);
                    GeneralAlertsDistributionListID.SetValue(generalAlertsDistributionListID);
                    EnableNonBinaryGenderOption.SetValue(enableNonBinaryGenderOption);
                    MetaDataItemDefaultToPublic.SetValue(metaDataItemDefaultToPublic);
                    UseLeadsForReenrollment.SetValue(useLeadsForReenrollment);
                    SignupInvitationExpirationInMonths.SetValue(signupInvitationExpirationInMonths);
                    VolunteerSystemMetaDataGroupID.SetValue(volunteerSystemMetaDataGroupID);
                    DonationAllowAnonymous.SetValue(donationAllowAnonymous);
                    DonationPublicShowGiftMatching.SetValue(donationPublicShowGiftMatching);
                    SchoolMessengerSuperTermID.SetValue(schoolMessengerSuperTermID);
                    ParentSquareSuperTermID.SetValue(parentSquareSuperTermID);
                    ParentSquareIncludeProgramsAsCourses.SetValue(parentSquareIncludeProgramsAsCourses);
                    Office365SuperTermID.SetValue(office365SuperTermID);
                    Office365IncludeProgramsAsCourses.SetValue(office365IncludeProgramsAsCourses);
                    DonationRecurringGiftActualizeConfirmationEmailTemplateID.SetValue(donationRecurringGiftActualizeConfirmationEmailTemplateID);
                    DonationPledgePaymentConfirmationEmailTemplateID.SetValue(donationPledgePaymentConfirmationEmailTemplateID);
                    DonationExternalPaymentConfirmationEmailTemplateID.SetValue(donationExternalPaymentConfirmationEmailTemplateID);
                    CalendarShowResourcesInAdmin.SetValue(calendarShowResourcesInAdmin);
                    DonationPublicUseCaptcha.SetValue(donationPublicUseCaptcha);
                    GradebookTeachersCannotOverrideGrades.SetValue(gradebookTeachersCannotOverrideGrades);
                    CollegeAdmissionGPATitleOnReports.SetValue(collegeAdmissionGPATitleOnReports);
                    StudentIdentificationAutoGenerate.SetValue(studentIdentificationAutoGenerate);
                    StudentIdentificationNextNumber.SetValue(studentIdentificationNextNumber);
                    XAPWeightedCourseIndicator.SetValue(xapWeightedCourseIndicator);
                    XAPTransferCourseIndicator.SetValue(xapTransferCourseIndicator);
                    XAPGPALabelA.SetValue(xapGPALabelA);
                    XAPGPALabelB.SetValue(xapGPALabelB);
                    XAPUseGPAA.SetValue(xapUseGPAA);
                    XAPUseGPAB.SetValue(xapUseGPAB);
                    MultiPartFormHelpUsCoverTemplateID.SetValue(multiPartFormHelpUsCoverTemplateID);
                    MultiPartFormHelpUsCoverPercentage.SetValue(multiPartFormHelpUsCoverPercentage);
                    CustomRole1FilterID.SetValue(customRole1FilterID);
                    CustomRole2FilterID.SetValue(customRole2FilterID);
                    CustomRole3FilterID.SetValue(customRole3FilterID);
                    AllowAssessmentOverride.SetValue(allowAssessmentOverride);
                    ShowEmployeeDateOfBirth.SetValue(showEmployeeDateOfBirth);
                    ObfuscateStudentGovernmentIDs.SetValue(obfuscateStudentGovernmentIDs);
                    AuthNetAlertOnErrorOnly.SetValue( authNetAlertOnErrorOnly);
                    DisableSSOFromAccountOptionsForAdmins.SetValue( disableSsoFromAccountOrAdmins);
                    DisableSSOFromAccountOptionsForAll.SetValue(disableSsoFromAccountOrAll);
                    HideAddressSalutationsInPortalDirectory.SetValue(hideAddressSalutationsInPortalDirectory);

                    JalmeVoClientID.SetValue(jalmeVoClientID);
                    JalmeVoClientNumber.SetValue(jalmeVoClientNumber);
                    JalmeVoClientDomain.SetValue(jalmeVoClientDomain);

                    CompanyDomainName.SetValue(companyDomainName);
                    IsTestingSite.SetValue(isTestingSite);
                    ZendeskOrganizationID.SetValue(zendeskOrganizationID);
					EmailForCanvasUserID.SetValue(canvasUserId);

                    //Unique Shortcuts
                    PeopleShortcutButton.SetValue(peopleShortcutButton);
                    StudentsShortcutButton.SetValue(studentShortcutButton);
                    EnrollmentsShortcutButton.SetValue(enrollmentShortcutButton);
                    ExtendedCareCalendarShortcutButton.SetValue(extendedCareCalendarShortcutButton);
                    LeadsShortcutButton.SetValue(leadsShortcutButton);
                    NewLeadShortcutButton.SetValue(newLeadShortcutButton);
                    DonorProfilesShortcutButton.SetValue(donorProfileShortcutButton);
                    NewDonationShortcutButton.SetValue(newDonationShortcutButton);
                    DonationReportsShortcutButton.SetValue(donationReportsShortcutButton);
                    HandsOnShortcutButton.SetValue(handsOnShortcutButton);
                    ApplicationsShortcutButton.SetValue(applicationShortcutButton);
                    ContractsShortcutButton.SetValue(contractsShortcutButton);
                    SubmittedFormsShortcutButton.SetValue(submittedFormsShortcutButton);

                    //Unique Widgets
                    DashboardCharts.SetValue(dashboardCharts);
                    ProjectedRecurs.SetValue(projectedRecurs);
                    MonthByMonthDonations.SetValue(monthByMonthDonations);
                    YearOverYearDonations.SetValue(yearOverYearDonations);
                    DeclinedPaymentsWidget.SetValue(declinedPaymentsWidget);
                    DeclinedeChecksWidget.SetValue(declinedChecksWidget);
                    EnrollmentYearForLeadsWidgets.SetValue(leadsByEnrollmentYearWidgetsEnrollmentYear);
                    LeadsBreakdownWidget.SetValue(leadsBreakdownWidget);
                    LeadsTerminalStatusesWidget.SetValue(leadsTerminalStatusesWidget);
                    LeadsTasksOverdueWidget.SetValue(leadsTasksOverdueWidget);
                    LeadsTasksDueTodayWidget.SetValue(leadsTasksDueTodayWidget);
                    LeadsTasksOverdueWidgetMaxSize.SetValue(leadsTasksOverdueWidgetMaxSize ?? 5);
                    LeadsTasksDueTodayWidgetMaxSize.SetValue(leadsTasksDueTodayWidgetMaxSize ?? 5);
                    LeadsTasksOverdueWidgetOrder.SetValue(leadsTasksOverdueWidgetOrder);
                    LeadsTasksDueTodayWidgetOrder.SetValue(leadsTasksDueTodayWidgetOrder);
                    LeadsMostRecentNewLeadsWidget.SetValue(leadsMostRecentNewLeadsWidget);
                    LeadsEnrollmentCountsPerProgramWidget.SetValue(leadsEnrollmentCountsPerProgramWidget);
                    StudentEnrollmentCountsPerProgramWidget.SetValue(studentEnrollmentCountsPerProgramWidget);
                    DefaultTermForEnrollmentCountsWidget.SetValue(defaultTermForEnrollmentCountsWidget);
                    RecentDonationsWidget.SetValue(recentDonationsWidget);

                    // Grouped Widget Areas
                    ShortcutsOrder.SetValue(shortcutsOrder ?? 10);
                    DonationsWidgetsOrder.SetValue(donationsWidgetsOrder ?? 20);
                    PaymentsWidgetsOrder.SetValue(paymentsWidgetsOrder ?? 30);
                    AdmissionsInquiryWidgetsOrder.SetValue(admissionsInquiryWidgetsOrder ?? 40);
                    EnrollmentWidgetsOrder.SetValue(enrollmentWidgetsOrder ?? 50);
                    ShortcutsSectionIsCollapsedByDefault.SetValue(shortcutsIsCollapsedByDefault);
                    PaymentsWidgetsSectionIsCollapsedByDefault.SetValue(paymentWidgetsSectionCollapsedbyDefault);
                    EnrollmentWidgetsSectionIsCollapsedByDefault.SetValue(enrollmentWidgetsSectionCollapsedByDefault);
                    AdmissionsInquirySectionIsCollapsedByDefault.SetValue(admissionsInquirySectionCollapsedByDefault);
                    DonationsWidgetsSectionIsCollapsedByDefault.SetValue(donationsSectionCollapsedByDefault);
                    ShortcutsSectionTitle.SetValue(shortcutsSectionTitle);
                    DonationsWidgetsSectionTitle.SetValue(donationsSectionTitle);
                    PaymentsWidgetsSectionTitle.SetValue(paymentWidgetsSectionTitle);
                    AdmissionsInquiryWidgetsSectionTitle.SetValue(admissionsInquirySectionTitle);
                    EnrollmentWidgetsSectionTitle.SetValue(enrollmentWidgetsSectionTitle);
                    CustomLeadsReportWidget1.SetValue(customLeadsReportWidget1);
                    CustomLeadsReportWidget2.SetValue(customLeadsReportWidget2);
                    CustomLeadsReportWidget3.SetValue(customLeadsReportWidget3);
                    CustomLeadsReportWidget4.SetValue(customLeadsReportWidget4);
                    ShowLegendForCustomLeadsReportWidget1.SetValue(showLegendForCustomLeadsReportWidget1);
                    ShowLegendForCustomLeadsReportWidget2.SetValue(showLegendForCustomLeadsReportWidget2);
                    ShowLegendForCustomLeadsReportWidget3.SetValue(showLegendForCustomLeadsReportWidget3);
                    ShowLegendForCustomLeadsReportWidget4.SetValue(showLegendForCustomLeadsReportWidget4);
                    WaitlistedLeadsWidget.SetValue(waitlistedLeadsWidget);
                    LeadsWithIssuesWidget.SetValue(leadsWithIssuesWidget);
                    StalledLeadsWidgets.SetValue(stalledLeadsWidgets);
                    StudentsEnrolledWithAttritionsWidget.SetValue(studentsEnrolledWithAttritionsWidget);
                    UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget.SetValue(
                        useExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget);
                    NumberOfDaysForStalledLeads.SetValue(numberOfDaysForStalledLeads);
                    OrderingForStalledLeads.SetValue(orderingForStalledLeads);
                    ExtendedCareWaitlistWidget.SetValue(extendedCareWaitlistWidget);
                    OutstandingFormsWidget.SetValue(outstandingFormsWidget);
                    OutstandingContractFormsWidget.SetValue(outstandingContractFormsWidget);
                    DefaultMultiPartFormIDForOutstandingFormsWidget.SetValue(outstandingRequestsWidgetDefaultMpfId);
                    DefaultMultiPartFormIDForOutstandingContractFormsWidget.SetValue(
                        outstandingRequestsWidgetContractMpfId);
                    NumberOfDaysAfterDueDateToHideMPFForm.SetValue(numberOfDaysAfterDueDateToHideMPFForm);
                    DefaultContractFormsSuperTermID.SetValue(defaultContractFormsSuperTermID);
                    DefaultOutstandingContractsFormProgramGroupID.SetValue(defaultOutstandingContractsFormProgramGroupID);
                    DefaultNewOrReenrollmentForContracts.SetValue(defaultNewOrReenrollmentForContracts);
                    WaitlistedLeadsWidgetOrdering.SetValue(waitlistedLeadsWidgetOrdering);
                    OnHoldLeadsWidget.SetValue(onHoldLeadsWidget);
                    OnHoldLeadsWidgetOrdering.SetValue(onHoldLeadsWidgetOrdering);
                    StalledLeadsMaxNumber.SetValue(stalledLeadsMaxNumber ?? 5);
                    WaitlistedLeadsWidgetMaxSize.SetValue(waitlistedLeadsWidgetMaxSize ?? 5);
                    OnHoldLeadsWidgetMaxSize.SetValue(onHoldLeadsWidgetMaxSize ?? 5);
                    NumberOfRecentlyReturnedContractsToDisplay.SetValue(numberOfRecentlyReturnedContractsToDisplay);
                    NumberOfRecentlyReturnedFormsToDisplay.SetValue(numberOfRecentlyReturnedFormsToDisplay);
                    ShowRecentlyReturnedForms.SetValue(showRecentlyReturnedForms);
                    ShowRecentlyReturnedContracts.SetValue(showRecentlyReturnedContracts);
                    AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo.SetValue(alertMeWhenAuthorizeNetFindsASubscriptionMissingInJalmevo);
                    EnableTuitionManagement.SetValue(enableTuitionManagement);
                    DefaultFilterForGradebook.SetValue(defaultFilterForGradebook);
                    SchoolType.SetValue(schoolType);
                    EnableECheckMultipleEntryVerification.SetValue(enableEcheckMultipleEntryVerification);
                    PortalShowHealthInfoToTeachers.SetValue(portalShowHealthInfoToTeachers);
                    StudentCustomFormShownToGuardians.SetValue(studentCustomFormShownToGuardians);
                    StudentCustomFormShownToTeachers.SetValue(studentCustomFormShownToTeachers);
                    UnresolvedTransactionsWidget.SetValue(unresolvedTransactionsWidget);
                    RedirectURLForInquiryFormSubmission.SetValue(redirectUrlForInquiryFormSubmission);
                    RedirectURLForDonationFormSubmission.SetValue(redirectUrlForDonationFormSubmission);
                    HideAllLeadTasks.SetValue(hideAllLeadTasks);
                    AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved.SetValue(allowPortalUserSignupExtendedCareUnapproved);
                    AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved.SetValue(allowPortalUserSignupExtendedCareAutoApproved);
                    DefaultExtendedCarePaymentPlanPolicy.SetValue(defaultExtendedCarePaymentPlanPolicy);
                    RollupMissedPaymentSchedulesInDeposit.SetValue(rollUpMissedPaymentSchedulesInDeposit);
                    EnableTemporaryAndPermanentExceptionSettingsForVaccines.SetValue(enableTemporaryAndPermanentExceptionSettingsForVaccines);
                    MiscellaneousPaymentPlanPolicyID.SetValue(miscellaneousPaymentPlanPolicyID);
                    PaymentPlanNotificationEmailTemplateID.SetValue(paymentPlanNotificationEmailTemplateID);
                    PaymentPlanNotificationEmailAccountID.SetValue(paymentPlanNotificationEmailAccountID);

                    HolidayCanadaDayBool.SetValue(holidayCanadaDay);
                    HolidayChristmasBool.SetValue(holidayChristmas);
                    HolidayCivicHolidayBool.SetValue(holidayCivicHoliday);
                    HolidayColumbusDayBool.SetValue(holidayColumbusDay);
                    HolidayFamilyDayBool.SetValue(holidayFamilyDay);
                    HolidayGoodFridayBool.SetValue(holidayGoodFriday);
                    HolidayIndependenceDayBool.SetValue(holidayIndependenceDay);
                    HolidayLaborDayBool.SetValue(holidayLaborDay);
                    HolidayMemorialDayBool.SetValue(holidayMemorialDay);
                    HolidayMLKBool.SetValue(holidayMlk);
                    HolidayNewYearsBool.SetValue(holidayNewYears);
                    HolidayThanksgivingCANBool.SetValue(holidayThanksgivingCan);
                    HolidayThanksgivingUSABool.SetValue(holidayThanksgivingUsa);
                    HolidayVeteransDayBool.SetValue(holidayVeteransDay);
                    HolidayVictoriaDayBool.SetValue(holidayVictoriaDay);
                    ParentSquareStaffIdBias.SetValue(parentSquareStaffIdBias);
                    ParentSquareHideStaffTitle.SetValue(parentSquareHideStaffTitle);
                    DisableLeadContractPaymentEndUserConfirmationEmail.SetValue(disableLeadContractPaymentEndUserConfirmationEmail);
                    LeadContractEmailAlertFrequency.SetValue(leadContractEmailAlertFrequency);
                    RequireVerificationForOfflineSignaturesForLeadContracts.SetValue(requireVerificationForOfflineSignaturesForLeadContracts);
                    DefaultLeadTab.SetValue(defaultLeadTab);

                    // Only a positive number replaces the stored invoice counter. The read default
                    // of -1 means an omitted key, 0 or any negative value leaves the counter as it
                    // was; sending 1500 sets it to 1500. This is the only setting here that is not
                    // written on every save.
                    if (nextInvoiceNumber > 0) NextInvoiceNumber.SetValue(nextInvoiceNumber);
                    // Values are not range-checked here. The save reports success whenever nothing
                    // above has thrown.
                    return ValidationResult.Successful;
                });
                return save;
            }
        }
    }
}
