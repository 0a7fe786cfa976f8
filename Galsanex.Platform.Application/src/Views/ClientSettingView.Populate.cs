/*
 * Builds the state configuration for an admin view that shows the client's settings as one
 * ClientSetting record. The Populate getter assembles a fresh StateConfiguration with a command, a
 * layout, a text label, a VIEW permission check on ClientSetting, and a lambda method. That lambda
 * runs per request. It resolves the membership user and returns null if there is none. Otherwise
 * it casts the provider key to a Guid and fills one ClientSetting by calling GetValue on each
 * setting object in turn. Neither the getter nor the lambda writes to any field.
 */
using System;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin view that gathers every client-wide setting into one ClientSetting record. It is
    /// offered under the GRID command with a FORM layout, so one record shows as both a grid row
    /// and an editable form.
    /// </summary>
    public partial class ClientSettingView : ViewConfiguration
    {
        /// <summary>
        /// Builds the view's state configuration. Each get creates a new StateConfiguration and a
        /// new lambda, so callers never share or mutate one instance between requests.
        /// </summary>
        public StateConfiguration Populate
        {
            // The getter only allocates and assigns: it makes five assignments on a local
            // StateConfiguration and returns it. No setting is read and no user is looked up at
            // this point, so an exception from a setting store cannot surface when Populate is
            // read, only when the method is invoked.
            get
            {
                // Nothing here is cached. Changes to this configuration take effect the next time
                // Populate is read.
                StateConfiguration state = new StateConfiguration();
                // GRID is the command this view answers to, and FORM is the layout used to render
                // its single record. Both strings are matched by name elsewhere, so renaming
                // either one detaches the view.
                state.Command = "GRID";
                // Command and LayoutCommand are separate strings. The command that selects this
                // view and the layout that draws its record can therefore be changed one without
                // the other.
                state.LayoutCommand = "FORM";
                // The label is plain text only. Nothing is looked up or translated for it.
                state.Label = LabelConfiguration.TextOnly("Client Settings");
                // Access needs the VIEW right on the ClientSetting type. This check is declared
                // separately from the user lookup inside the method, so passing it does not
                // guarantee a signed-in user exists when the method runs.
                state.SecureWith = new ViewSecurity(typeof(ClientSetting), "VIEW");
                // Everything in the lambda runs when the view is invoked, not when Populate is
                // built. The user lookup and every setting read reflect the moment of the request.
                state.Method = MethodConfiguration.LambdaMethod((p) =>
                    {


                        // The current user is resolved on every call. Without a user, no settings
                        // are read at all.
                        System.Web.Security.MembershipUser user = PermissionHelper.GetUser();

                        // With no signed-in user, the method returns null instead of a record
                        // filled with defaults. Callers must handle a null result.
                        if (user == null)
                        {
                            // This return comes before the ProviderUserKey cast. An anonymous
                            // request therefore ends with a null result instead of an exception
                            // from unboxing.
                            return null;
                        }

                        // Unboxing ProviderUserKey to Guid needs the membership provider to key
                        // users by Guid. Any other key type throws InvalidCastException, and a
                        // null key throws NullReferenceException, before any setting is read.
                        Guid userID = (Guid)user.ProviderUserKey;
                        string sUserID = userID.ToString();
                        // The assignments run in the order written, and data is set only after all
                        // of them finish. If any GetValue call throws, the lambda ends with no
                        // partly filled record. Target and source names differ in places:
                        // PortalSuperTermID reads SchoolDirectorySuperTermID, each
                        // CustomLeadsReportWidgetNID reads CustomLeadsReportWidgetN, and each
                        // HealthXUsedByCient reads HealthXUsedByClient. Reads written without the
                        // ClientSettings prefix, such as Timezone or CompanyPhoneNumber, resolve
                        // by ordinary name lookup from this class and its imports. TimeZone keeps
                        // only the Id of its value. Any ClientSetting property not listed keeps
                        // whatever value its construction gives it.
                        var data = new ClientSetting
                        {
                            TimeZone = Timezone.GetValue().Id,
                            InvoiceHeaderTemplateID = ClientSettings.InvoiceHeaderTemplateID.GetValue(),

                            InquiryMetaDataGroupID = ClientSettings.InquiryMetaDataGroupID.GetValue(),

                            WorkingTerm = ClientSettings.WorkingTerm.GetValue(),
                            CurrentTerm = ClientSettings.CurrentTerm.GetValue(),
                            CurrentSuperTerm = ClientSettings.CurrentSuperTerm.GetValue(),

                            EndUserNotificationEmailAccountID = ClientSettings.EndUserNotificationEmailAccountID.GetValue(),
                            EndUserDonationNotificationEmailAccountID = ClientSettings.EndUserDonationNotificationEmailAccountID.GetValue(),

                            CompanyName = ClientSettings.CompanyName.GetValue(),
                            CompanyAddress1 = CompanyAddressLine1.GetValue(),
                            CompanyAddress2 = CompanyAddressLine2.GetValue(),
                            CompanyCity = ClientSettings.CompanyCity.GetValue(),
                            CompanyState = ClientSettings.CompanyState.GetValue(),
                            CompanyZipCode = ClientSettings.CompanyZipCode.GetValue(),
                            CompanyCountry = ClientSettings.CompanyCountry.GetValue(),
                            CompanyPhone = CompanyPhoneNumber.GetValue(),
                            CompanyEmailAddress = ClientSettings.CompanyEmailAddress.GetValue(),
                            DefaultOnlineInquiryTemplateID = DefaultOnlineInquiryTemplateID.GetValue(),
                            DefaultOnlineLeadInquiryTemplateID = DefaultOnlineLeadInquiryTemplateID.GetValue(),

                            PaymentReminderDays = ClientSettings.PaymentReminderDays.GetValue(),
                            PaymentCheckText = ClientSettings.PaymentCheckText.GetValue(),
                            NextInvoiceNumber = ClientSettings.NextInvoiceNumber.GetValue(),
                            InvoiceNumberPrefix = ClientSettings.InvoiceNumberPrefix.GetValue(),

                            TranscriptDecimalsCredits = TranscriptCreditsEarnedDecimalPlaces.GetValue(),
                            TranscriptDecimalsGPA = TranscriptGPADecimalPlaces.GetValue(),
                            TranscriptHonorsSymbol = ClientSettings.TranscriptHonorsSymbol.GetValue(),
                            TranscriptHonorsMessage = ClientSettings.TranscriptHonorsMessage.GetValue(),
                            TranscriptMessage = ClientSettings.TranscriptMessage.GetValue(),
                            TranscriptShowLogo = ClientSettings.TranscriptShowLogo.GetValue(),
                            TranscriptShowNotesFromAdmissionAndEnrollment = ClientSettings.TranscriptShowNotesFromAdmissionAndEnrollment.GetValue(),

                            TranscriptVersionToUseInAdmissions = ClientSettings.TranscriptVersionToUseInAdmissions.GetValue(),
                            QuickTranscriptStartProgram = ClientSettings.QuickTranscriptStartProgram.GetValue(),
                            QuickTranscriptEndProgram = ClientSettings.QuickTranscriptEndProgram.GetValue(),


                            DefaultDonationTemplateID = ClientSettings.DefaultDonationTemplateID.GetValue(),
                            DefaultCampaignForDonationWidgets = ClientSettings.DefaultCampaignForDonationWidgets.GetValue(),
                            PreviousYearCampaignForDonationWidgets = ClientSettings.PreviousYearCampaignForDonationWidgets.GetValue(),

                            ShowGuardiansOnLeadsTable = ClientSettings.ShowGuardiansOnLeadsTable.GetValue(),

                            DefaultPublicDonationTemplateID = ClientSettings.DefaultPublicDonationTemplateID.GetValue(),

                            TruancyRuleImportanceOrder = ClientSettings.TruancyRuleImportanceOrder.GetValue(),
                            PersonSystemMetaDataGroupID = ClientSettings.PersonSystemMetaDataGroupID.GetValue(),
                            StudentSystemMetaDataGroupID = ClientSettings.StudentSystemMetaDataGroupID.GetValue(),
                            AlumnusSystemMetaDataGroupID = ClientSettings.AlumnusSystemMetaDataGroupID.GetValue(),
                            EnrollmentSystemMetaDataGroupID = ClientSettings.EnrollmentSystemMetaDataGroupID.GetValue(),
                            EmployeeSystemMetaDataGroupID = ClientSettings.EmployeeSystemMetaDataGroupID.GetValue(),
                            HealthInfoSystemMetaDataGroupID = ClientSettings.HealthInfoSystemMetaDataGroupID.GetValue(),
                            CompanySystemMetaDataGroupID = ClientSettings.CompanySystemMetaDataGroupID.GetValue(),

                            AttendanceTakenFor = ClientSettings.AttendanceTakenFor.GetValue(),
                            FiscalYearStart = ClientSettings.FiscalYearStart.GetValue(),
                            DonorProfileSystemMetaDataGroupID = ClientSettings.DonorProfileSystemMetaDataGroupID.GetValue(),

                            PublicWebsiteUrl = ClientSettings.PublicWebsiteUrl.GetValue(),
                            PortalUrl = ClientSettings.PortalUrl.GetValue(),
                            AdminUrl = ClientSettings.AdminUrl.GetValue(),

                            AttendanceExplainText = ClientSettings.AttendanceExplainText.GetValue(),

                            SignupUrl = ClientSettings.SignupUrl.GetValue(),
                            SignupWithCodeUrl = ClientSettings.SignupWithCodeUrl.GetValue(),
                            SignupWithUserSignupIDUrl = ClientSettings.SignupWithUserSignupIDUrl.GetValue(),
                            ResetPasswordUrl = ClientSettings.ResetPasswordUrl.GetValue(),

                            PortalStudentCourseCalendarActive = ClientSettings.PortalStudentCourseCalendarActive.GetValue(),
                            PortalTeacherGradebookActive = ClientSettings.PortalTeacherGradebookActive.GetValue(),
                            WorkflowCloseOnNext = ClientSettings.WorkflowCloseOnNext.GetValue(),

                            PortalSuperTermID = ClientSettings.SchoolDirectorySuperTermID.GetValue(),
                            PortalGuardianDocumentsTagID = ClientSettings.PortalGuardianDocumentsTagID.GetValue(),
                            PortalEmployeeDocumentsTagID = ClientSettings.PortalEmployeeDocumentsTagID.GetValue(),

                            AttendancePageSize = ClientSettings.AttendancePageSize.GetValue(),

                            RecordsPerPageAlumniTable = ClientSettings.RecordsPerPageAlumniTable.GetValue(),
                            RecordsPerPageAssociatesAdvisorsTable = ClientSettings.RecordsPerPageAssociatesAdvisorsTable.GetValue(),
                            RecordsPerPageCompaniesTable = ClientSettings.RecordsPerPageCompaniesTable.GetValue(),
                            RecordsPerPageCoursesTable = ClientSettings.RecordsPerPageCoursesTable.GetValue(),
                            RecordsPerPageDonationsTable = ClientSettings.RecordsPerPageDonationsTable.GetValue(),
                            RecordsPerPageDonorProfilesTable = ClientSettings.RecordsPerPageDonorProfilesTable.GetValue(),
                            RecordsPerPageEmployeesTable = ClientSettings.RecordsPerPageEmployeesTable.GetValue(),
                            RecordsPerPageEnrollmentsTable = ClientSettings.RecordsPerPageEnrollmentsTable.GetValue(),
                            RecordsPerPageLeadsTable = ClientSettings.RecordsPerPageLeadsTable.GetValue(),
                            RecordsPerPagePersonTable = ClientSettings.RecordsPerPagePersonTable.GetValue(),
                            RecordsPerPagePortalEmployeeDirectory = ClientSettings.RecordsPerPagePortalEmployeeDirectory.GetValue(),
                            RecordsPerPagePortalSchoolDirectory = ClientSettings.RecordsPerPagePortalSchoolDirectory.GetValue(),
                            RecordsPerPageStudentTable = ClientSettings.RecordsPerPageStudentTable.GetValue(),
                            RecordsPerPageSubmittedApplicationsTable = ClientSettings.RecordsPerPageSubmittedApplicationsTable.GetValue(),
                            RecordsPerPageSubmittedContractsTable = ClientSettings.RecordsPerPageSubmittedContractsTable.GetValue(),
                            RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable = ClientSettings.RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable.GetValue(),
                            RecordsPerPageSubmittedEnrollmentFormsTable = ClientSettings.RecordsPerPageSubmittedEnrollmentFormsTable.GetValue(),
                            RecordsPerPageSubmittedPeopleFormsTable = ClientSettings.RecordsPerPageSubmittedPeopleFormsTable.GetValue(),
                            RecordsPerPageTeachersTable = ClientSettings.RecordsPerPageTeachersTable.GetValue(),
                            RecordsPerPagePortalDocumentsTable = ClientSettings.RecordsPerPagePortalDocumentsTable.GetValue(),


                            UseNiceViews = ClientSettings.UseNiceViews.GetValue(),
                            UseNiceViewsOnInquiryGrid = ClientSettings.UseNiceViewsOnInquiryGrid.GetValue(),
                            UseNiceViewsOnPersonGrid = ClientSettings.UseNiceViewsOnPersonGrid.GetValue(),
                            PortalNiceViewShowTags = ClientSettings.PortalNiceViewShowTags.GetValue(),
                            PortalNiceViewShowRoles = ClientSettings.PortalNiceViewShowRoles.GetValue(),


                            SalutationAndWord = ClientSettings.SalutationAndWord.GetValue(),
                            OnlineInquiryRequireDateOfBirth = ClientSettings.OnlineInquiryRequireDateOfBirth.GetValue(),
                            OnlineInquiryRequireAddress = ClientSettings.OnlineInquiryRequireAddress.GetValue(),
                            StudentProgressScaleID = ClientSettings.StudentProgressScaleID.GetValue(),

                            PortalShowGuardiansToGuardiansAndStudents = ClientSettings.PortalShowGuardiansToGuardiansAndStudents.GetValue(),
                            PortalShowRelativesToGuardiansAndStudents = ClientSettings.PortalShowRelativesToGuardiansAndStudents.GetValue(),
                            PortalShowDOBToGuardiansAndStudents = ClientSettings.PortalShowDOBToGuardiansAndStudents.GetValue(),
                            PortalShowDOBToTeachers = ClientSettings.PortalShowDOBToTeachers.GetValue(),
                            PortalShowGuardiansToTeachers = ClientSettings.PortalShowGuardiansToTeachers.GetValue(),
                            PortalShowRelativesToTeachers = ClientSettings.PortalShowRelativesToTeachers.GetValue(),

                            SchoolDaySchoolDayID = ClientSettings.SchoolDaySchoolDayID.GetValue(),
                            SchoolDayNonSchoolDayWorkDayID = ClientSettings.SchoolDayNonSchoolDayWorkDayID.GetValue(),
                            SchoolDayHolidayID = ClientSettings.SchoolDayHolidayID.GetValue(),
                            SchoolDayWeekendID = ClientSettings.SchoolDayWeekendID.GetValue(),
                            TeacherSystemMetaDataGroupID = ClientSettings.TeacherSystemMetaDataGroupID.GetValue(),

                            InquiryDefaultRelativeTypeID = ClientSettings.InquiryDefaultRelativeTypeID.GetValue(),
                            ProgramAdvisorType = ClientSettings.ProgramAdvisorType.GetValue(),
                            PrimaryAdvisorType = ClientSettings.PrimaryAdvisorType.GetValue(),

                            DonationPublicAllowUserToChooseAppeal = ClientSettings.DonationPublicAllowUserToChooseAppeal.GetValue(),
                            DonationPublicAllowUserToChooseCampaign = ClientSettings.DonationPublicAllowUserToChooseCampaign.GetValue(),
                            DonationPublicAllowUserToChooseFund = ClientSettings.DonationPublicAllowUserToChooseFund.GetValue(),
                            DonationPublicAppealLabel = ClientSettings.DonationPublicAppealLabel.GetValue(),
                            DonationPublicFundLabel = ClientSettings.DonationPublicFundLabel.GetValue(),
                            DonationPublicCampaignLabel = ClientSettings.DonationPublicCampaignLabel.GetValue(),

                            AdmissionCutoffDate = ClientSettings.AdmissionCutoffDate.GetValue(),

                            PortalShowTeacherInfoToStudents = ClientSettings.PortalShowTeacherInfoToStudents.GetValue(),
                            PortalShowTeacherInfoToGuardians = ClientSettings.PortalShowTeacherInfoToGuardians.GetValue(),

                            AssociateAdvisorAppRoleTypeID = ClientSettings.AssociateAdvisorAppRoleTypeID.GetValue(),
                            AssociateClassTeacherAppRoleTypeID = ClientSettings.AssociateClassTeacherAppRoleTypeID.GetValue(),

                            DonorProfileSummaryReportShowNotes = ClientSettings.DonorProfileSummaryReportShowNotes.GetValue(),

                            PaymentCheckNumberOptional = ClientSettings.PaymentCheckNumberOptional.GetValue(),

                            PortalGuardianProgressActive = ClientSettings.PortalGuardianProgressActive.GetValue(),

                            PublicInquiryShowTwoGuardians = ClientSettings.PublicInquiryShowTwoGuardians.GetValue(),

                            HealthConditionAllowUploadInPortal = ClientSettings.HealthConditionAllowUploadInPortal.GetValue(),
                            HealthVaccinationAllowUploadInPortal = ClientSettings.HealthVaccinationAllowUploadInPortal.GetValue(),
                            HealthMedicationAllowUploadInPortal = ClientSettings.HealthMedicationAllowUploadInPortal.GetValue(),

                            VolunteerAutoApproveWorkLogs = ClientSettings.VolunteerAutoApproveWorkLogs.GetValue(),
                            VolunteerSignupUserAlertOnByDefault = ClientSettings.VolunteerSignupUserAlertOnByDefault.GetValue(),
                            VolunteerUserAlertsEmailAccountID = ClientSettings.VolunteerUserAlertsEmailAccountID.GetValue(),
                            VolunteersUseOnlyMisc = ClientSettings.VolunteersUseOnlyMisc.GetValue(),

                            HealthCareProviderAddressIsRequired = ClientSettings.HealthCareProviderAddressIsRequired.GetValue(),
                            EmergencyContactsRequired = ClientSettings.EmergencyContactsRequired.GetValue(),
                            HealthCareProvidersDentistsRequired = ClientSettings.HealthCareProvidersDentistsRequired.GetValue(),
                            HealthCareProvidersHospitalsRequired = ClientSettings.HealthCareProvidersHospitalsRequired.GetValue(),
                            HealthCareProvidersPhysicianRequired = ClientSettings.HealthCareProvidersPhysicianRequired.GetValue(),
                            HealthInfoTrackBloodType = ClientSettings.HealthInfoTrackBloodType.GetValue(),
                            VolunteerYearStart = ClientSettings.VolunteerYearStart.GetValue(),

                            HealthConditionsUsedByCient = HealthConditionsUsedByClient.GetValue(),
                            HealthMedicationsUsedByCient = HealthMedicationUsedByClient.GetValue(),
                            HealthVaccinationsUsedByCient = HealthVaccinationUsedByClient.GetValue(),
                            HealthPermissionsUsedByCient = HealthPermissionsUsedByClient.GetValue(),
                            HealthCareProvidersUsedByClient = ClientSettings.HealthCareProvidersUsedByClient.GetValue(),

                            SchoolIdentification = ClientSettings.SchoolIdentification.GetValue(),
                            InquiryShowHeardAbout = ClientSettings.InquiryShowHeardAbout.GetValue(),

                            LeadPortalUrl = ClientSettings.LeadPortalUrl.GetValue(),

                            AllowAnonymousUserSignup = ClientSettings.AllowAnonymousUserSignup.GetValue(),
                            LeadSignupLinkTemplateID = ClientSettings.LeadSignupLinkTemplateID.GetValue(),
                            PortalSignupLinkTemplateID = ClientSettings.PortalSignupLinkTemplateID.GetValue(),

                            PortalAllowAddInquiry = ClientSettings.PortalAllowAddInquiry.GetValue(),
                            PortalAllowAddSelfInquiry = ClientSettings.PortalAllowAddSelfInquiry.GetValue(),


                            InquiryShowAddresses = ClientSettings.InquiryShowAddresses.GetValue(),
                            InquiryRequireEmailAddress = ClientSettings.InquiryRequireEmailAddress.GetValue(),
                            
                            PictureShowLeadInAdminQuickView = ClientSettings.PictureShowLeadInAdminQuickView.GetValue(),
                            PictureShowPersonInAdminQuickView = ClientSettings.PictureShowPersonInAdminQuickView.GetValue(),
                            PictureShowToParentsAndStudentsInPortalQuickView = ClientSettings.PictureShowToParentsAndStudentsInPortalQuickView.GetValue(),
                            PictureShowToTeachersAssociatesEmployeesInPortalQuickView = ClientSettings.PictureShowToTeachersAssociatesEmployeesInPortalQuickView.GetValue(),
                            
                            GeneralAlertsDistributionListID = ClientSettings.GeneralAlertsDistributionListID.GetValue(),

                            NotesDefaultToPublic = ClientSettings.NotesDefaultToPublic.GetValue(),
                            PublicInquiryIntroTextTemplateID = ClientSettings.PublicInquiryIntroTextTemplateID.GetValue(),
                            PublicInquiryLeadSource = ClientSettings.PublicInquiryLeadSource.GetValue(),

                            MetaDataItemDefaultToPublic = ClientSettings.MetaDataItemDefaultToPublic.GetValue(),

                            EnableNonBinaryGenderOption = ClientSettings.EnableNonBinaryGenderOption.GetValue(),

                            UseLeadsForReenrollment = ClientSettings.UseLeadsForReenrollment.GetValue(),

                            SignupInvitationExpirationInMonths = ClientSettings.SignupInvitationExpirationInMonths.GetValue(),

                            DonationPublicRequiredEmailAddress = ClientSettings.DonationPublicRequiredEmailAddress.GetValue(),
                            DonationPublicRequiredAddress = ClientSettings.DonationPublicRequiredAddress.GetValue(),
                            DonationPublicRequiredPhone = ClientSettings.DonationPublicRequiredPhone.GetValue(),
                            DonationAllowAnonymous = ClientSettings.DonationAllowAnonymous.GetValue(),

                            DonationPublicShowGiftMatching = ClientSettings.DonationPublicShowGiftMatching.GetValue(),

                            SchoolMessengerSuperTermID = ClientSettings.SchoolMessengerSuperTermID.GetValue(),

                            ParentSquareSuperTermID = ClientSettings.ParentSquareSuperTermID.GetValue(),
                            ParentSquareIncludeProgramsAsCourses = ClientSettings.ParentSquareIncludeProgramsAsCourses.GetValue(),

                            Office365SuperTermID = ClientSettings.Office365SuperTermID.GetValue(),
                            Office365IncludeProgramsAsCourses = ClientSettings.Office365IncludeProgramsAsCourses.GetValue(),

                            EmergencyContactsRequirePhone = ClientSettings.EmergencyContactsRequirePhone.GetValue(),

                            DonationRecurringGiftActualizeConfirmationEmailTemplateID = ClientSettings.DonationRecurringGiftActualizeConfirmationEmailTemplateID.GetValue(),
                            DonationPledgePaymentConfirmationEmailTemplateID = ClientSettings.DonationPledgePaymentConfirmationEmailTemplateID.GetValue(),
                            DonationExternalPaymentConfirmationEmailTemplateID = ClientSettings.DonationExternalPaymentConfirmationEmailTemplateID.GetValue(),

                            VolunteerSystemMetaDataGroupID = ClientSettings.VolunteerSystemMetaDataGroupID.GetValue(),

                            CalendarShowResourcesInAdmin = ClientSettings.CalendarShowResourcesInAdmin.GetValue(),

                            DonationPublicUseCaptcha = ClientSettings.DonationPublicUseCaptcha.GetValue(),

                            GradebookTeachersCannotOverrideGrades = ClientSettings.GradebookTeachersCannotOverrideGrades.GetValue(),

                            CollegeAdmissionGPATitleOnReports = ClientSettings.CollegeAdmissionGPATitleOnReports.GetValue(),
                            XAPWeightedCourseIndicator = ClientSettings.XAPWeightedCourseIndicator.GetValue(),
                            XAPTransferCourseIndicator = ClientSettings.XAPTransferCourseIndicator.GetValue(),
                            XAPGPALabelA = ClientSettings.XAPGPALabelA.GetValue(),
                            XAPGPALabelB = ClientSettings.XAPGPALabelB.GetValue(),
                            XAPUseGPAA = ClientSettings.XAPUseGPAA.GetValue(),
                            XAPUseGPAB = ClientSettings.XAPUseGPAB.GetValue(),

                            StudentIdentificationAutoGenerate = ClientSettings.StudentIdentificationAutoGenerate.GetValue(),
                            StudentIdentificationNextNumber = ClientSettings.StudentIdentificationNextNumber.GetValue(),

                            MultiPartFormHelpUsCoverTemplateID = ClientSettings.MultiPartFormHelpUsCoverTemplateID.GetValue(),
                            MultiPartFormHelpUsCoverPercentage = ClientSettings.MultiPartFormHelpUsCoverPercentage.GetValue(),

                            AllowAssessmentOverride = ClientSettings.AllowAssessmentOverride.GetValue(),

                            CustomRole1FilterID = ClientSettings.CustomRole1FilterID.GetValue(),
                            CustomRole2FilterID = ClientSettings.CustomRole2FilterID.GetValue(),
                            CustomRole3FilterID = ClientSettings.CustomRole3FilterID.GetValue(),

                            ShowEmployeeDateOfBirth = ClientSettings.ShowEmployeeDateOfBirth.GetValue(),

                            ObfuscateStudentGovernmentIDs = ClientSettings.ObfuscateStudentGovernmentIDs.GetValue(),

                            AuthNetAlertOnErrorOnly = ClientSettings.AuthNetAlertOnErrorOnly.GetValue(),

                            DisableSSOFromAccountOptionsForAdmins = ClientSettings.DisableSSOFromAccountOptionsForAdmins.GetValue(),
                            DisableSSOFromAccountOptionsForAll = ClientSettings.DisableSSOFromAccountOptionsForAll.GetValue(),
                            HideAddressSalutationsInPortalDirectory = ClientSettings.HideAddressSalutationsInPortalDirectory.GetValue(),
                            JalmeVoClientID = ClientSettings.JalmeVoClientID.GetValue(),
                            JalmeVoClientNumber = ClientSettings.JalmeVoClientNumber.GetValue(),
                            JalmeVoClientDomain = ClientSettings.JalmeVoClientDomain.GetValue(),
                            CompanyDomainName = ClientSettings.CompanyDomainName.GetValue(),
                            IsTestingSite = ClientSettings.IsTestingSite.GetValue(),
                            ZendeskOrganizationID = ClientSettings.ZendeskOrganizationID.GetValue(),
                            LatestBackup = ClientSettings.LatestBackup.GetValue(),
                            LatestRestore = ClientSettings.LatestRestore.GetValue(),
                            PeopleShortcutButton = ClientSettings.PeopleShortcutButton.GetValue(),
                            StudentsShortcutButton = ClientSettings.StudentsShortcutButton.GetValue(),
                            EnrollmentsShortcutButton = ClientSettings.EnrollmentsShortcutButton.GetValue(),
                            NewDonationShortcutButton = ClientSettings.NewDonationShortcutButton.GetValue(),
                            DonorProfilesShortcutButton = ClientSettings.DonorProfilesShortcutButton.GetValue(),
                            DonationReportsShortcutButton = ClientSettings.DonationReportsShortcutButton.GetValue(),
                            HandsOnShortcutButton = ClientSettings.HandsOnShortcutButton.GetValue(),
                            LeadsShortcutButton = ClientSettings.LeadsShortcutButton.GetValue(),
                            NewLeadShortcutButton = ClientSettings.NewLeadShortcutButton.GetValue(),
                            SubmittedFormsShortcutButton = ClientSettings.SubmittedFormsShortcutButton.GetValue(),
                            ApplicationsShortcutButton = ClientSettings.ApplicationsShortcutButton.GetValue(),
                            ContractsShortcutButton = ClientSettings.ContractsShortcutButton.GetValue(),
                            ExtendedCareCalendarShortcutButton = ClientSettings.ExtendedCareCalendarShortcutButton.GetValue(),
                            DashboardCharts = ClientSettings.DashboardCharts.GetValue(),
                            ProjectedRecurs = ClientSettings.ProjectedRecurs.GetValue(),
                            MonthByMonthDonations = ClientSettings.MonthByMonthDonations.GetValue(),
                            YearOverYearDonations = ClientSettings.YearOverYearDonations.GetValue(),
                            DeclinedPaymentsWidget = ClientSettings.DeclinedPaymentsWidget.GetValue(),
                            DeclinedeChecksWidget = ClientSettings.DeclinedeChecksWidget.GetValue(),
                            EnrollmentYearForLeadsWidgets = ClientSettings.EnrollmentYearForLeadsWidgets.GetValue(),
                            LeadsBreakdownWidget = ClientSettings.LeadsBreakdownWidget.GetValue(),
                            LeadsTerminalStatusesWidget = ClientSettings.LeadsTerminalStatusesWidget.GetValue(),
                            LeadsTasksOverdueWidget = ClientSettings.LeadsTasksOverdueWidget.GetValue(),
                            LeadsTasksDueTodayWidget = ClientSettings.LeadsTasksDueTodayWidget.GetValue(),
                            LeadsTasksOverdueWidgetMaxSize = ClientSettings.LeadsTasksOverdueWidgetMaxSize.GetValue(),
                            LeadsTasksDueTodayWidgetMaxSize = ClientSettings.LeadsTasksDueTodayWidgetMaxSize.GetValue(),
                            LeadsTasksOverdueWidgetOrder = ClientSettings.LeadsTasksOverdueWidgetOrder.GetValue(),
                            LeadsTasksDueTodayWidgetOrder = ClientSettings.LeadsTasksDueTodayWidgetOrder.GetValue(),
                            LeadsMostRecentNewLeadsWidget = ClientSettings.LeadsMostRecentNewLeadsWidget.GetValue(),
                            LeadsEnrollmentCountsPerProgramWidget = ClientSettings.LeadsEnrollmentCountsPerProgramWidget.GetValue(),
                            StudentEnrollmentCountsPerProgramWidget = ClientSettings.StudentEnrollmentCountsPerProgramWidget.GetValue(),
                            DefaultTermForEnrollmentCountsWidget = ClientSettings.DefaultTermForEnrollmentCountsWidget.GetValue(),
                            RecentDonationsWidget = ClientSettings.RecentDonationsWidget.GetValue(),
                            ShortcutsOrder = ClientSettings.ShortcutsOrder.GetValue(),
                            DonationsWidgetsOrder = ClientSettings.DonationsWidgetsOrder.GetValue(),
                            PaymentsWidgetsOrder = ClientSettings.PaymentsWidgetsOrder.GetValue(),
                            AdmissionsInquiryWidgetsOrder = ClientSettings.AdmissionsInquiryWidgetsOrder.GetValue(),
                            EnrollmentWidgetsOrder = ClientSettings.EnrollmentWidgetsOrder.GetValue(),
                            ShortcutsSectionIsCollapsedByDefault = ClientSettings.ShortcutsSectionIsCollapsedByDefault.GetValue(),
                            PaymentsWidgetsSectionIsCollapsedByDefault = ClientSettings.PaymentsWidgetsSectionIsCollapsedByDefault.GetValue(),
                            EnrollmentWidgetsSectionIsCollapsedByDefault = ClientSettings.EnrollmentWidgetsSectionIsCollapsedByDefault.GetValue(),
                            AdmissionsInquirySectionIsCollapsedByDefault = ClientSettings.AdmissionsInquirySectionIsCollapsedByDefault.GetValue(),
                            DonationsWidgetsSectionIsCollapsedByDefault = ClientSettings.DonationsWidgetsSectionIsCollapsedByDefault.GetValue(),
                            ShortcutsSectionTitle = ClientSettings.ShortcutsSectionTitle.GetValue(),
                            DonationsWidgetsSectionTitle = ClientSettings.DonationsWidgetsSectionTitle.GetValue(),
                            PaymentsWidgetsSectionTitle = ClientSettings.PaymentsWidgetsSectionTitle.GetValue(),
                            AdmissionsInquiryWidgetsSectionTitle = ClientSettings.AdmissionsInquiryWidgetsSectionTitle.GetValue(),
                            EnrollmentWidgetsSectionTitle = ClientSettings.EnrollmentWidgetsSectionTitle.GetValue(),
                            CustomLeadsReportWidget1ID = ClientSettings.CustomLeadsReportWidget1.GetValue(),
                            CustomLeadsReportWidget2ID = ClientSettings.CustomLeadsReportWidget2.GetValue(),
                            CustomLeadsReportWidget3ID = ClientSettings.CustomLeadsReportWidget3.GetValue(),
                            CustomLeadsReportWidget4ID = ClientSettings.CustomLeadsReportWidget4.GetValue(),
                            ShowLegendForCustomLeadsReportWidget1 = ClientSettings.ShowLegendForCustomLeadsReportWidget1.GetValue(),
                            ShowLegendForCustomLeadsReportWidget2 = ClientSettings.ShowLegendForCustomLeadsReportWidget2.GetValue(),
                            ShowLegendForCustomLeadsReportWidget3 = ClientSettings.ShowLegendForCustomLeadsReportWidget3.GetValue(),
                            ShowLegendForCustomLeadsReportWidget4 = ClientSettings.ShowLegendForCustomLeadsReportWidget4.GetValue(),
                            WaitlistedLeadsWidget = ClientSettings.WaitlistedLeadsWidget.GetValue(),
                            WaitlistedLeadsWidgetOrdering = ClientSettings.WaitlistedLeadsWidgetOrdering.GetValue(),
                            OnHoldLeadsWidget = ClientSettings.OnHoldLeadsWidget.GetValue(),
                            OnHoldLeadsWidgetOrdering = ClientSettings.OnHoldLeadsWidgetOrdering.GetValue(),
                            LeadsWithIssuesWidget = ClientSettings.LeadsWithIssuesWidget.GetValue(),
                            StalledLeadsWidgets = ClientSettings.StalledLeadsWidgets.GetValue(),
                            StudentsEnrolledWithAttritionsWidget = ClientSettings.StudentsEnrolledWithAttritionsWidget.GetValue(),
                            UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget = ClientSettings.UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget.GetValue(),
                            NumberOfDaysForStalledLeads = ClientSettings.NumberOfDaysForStalledLeads.GetValue(),
                            OrderingForStalledLeads = ClientSettings.OrderingForStalledLeads.GetValue(),
                            ExtendedCareWaitlistWidget = ClientSettings.ExtendedCareWaitlistWidget.GetValue(),
                            OutstandingFormsWidget = ClientSettings.OutstandingFormsWidget.GetValue(),
                            OutstandingContractFormsWidget = ClientSettings.OutstandingContractFormsWidget.GetValue(),
                            DefaultMultiPartFormIDForOutstandingFormsWidget = ClientSettings.DefaultMultiPartFormIDForOutstandingFormsWidget.GetValue(),
                            DefaultMultiPartFormIDForOutstandingContractFormsWidget = ClientSettings.DefaultMultiPartFormIDForOutstandingContractFormsWidget.GetValue(),
                            NumberOfDaysAfterDueDateToHideMPFForm = ClientSettings.NumberOfDaysAfterDueDateToHideMPFForm.GetValue(),
                            DefaultContractFormsSuperTermID = ClientSettings.DefaultContractFormsSuperTermID.GetValue(),
                            DefaultOutstandingContractsFormProgramGroupID = ClientSettings.DefaultOutstandingContractsFormProgramGroupID.GetValue(),
                            DefaultNewOrReenrollmentForContracts = ClientSettings.DefaultNewOrReenrollmentForContracts.GetValue(),

                            StalledLeadsMaxNumber = ClientSettings.StalledLeadsMaxNumber.GetValue(),

                            WaitlistedLeadsWidgetMaxSize = ClientSettings.WaitlistedLeadsWidgetMaxSize.GetValue(),

                            OnHoldLeadsWidgetMaxSize = ClientSettings.OnHoldLeadsWidgetMaxSize.GetValue(),

                            NumberOfRecentlyReturnedContractsToDisplay = ClientSettings.NumberOfRecentlyReturnedContractsToDisplay.GetValue(),

                            NumberOfRecentlyReturnedFormsToDisplay = ClientSettings.NumberOfRecentlyReturnedFormsToDisplay.GetValue(),

                            ShowRecentlyReturnedForms = ClientSettings.ShowRecentlyReturnedForms.GetValue(),

                            ShowRecentlyReturnedContracts = ClientSettings.ShowRecentlyReturnedContracts.GetValue(),

                            AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo = ClientSettings.AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo.GetValue(),

                            EmailForCanvasUserID = ClientSettings.EmailForCanvasUserID.GetValue(),

                            EnableTuitionManagement = ClientSettings.EnableTuitionManagement.GetValue(),

                            DefaultFilterForGradebook = ClientSettings.DefaultFilterForGradebook.GetValue(),

                            SchoolType = ClientSettings.SchoolType.GetValue(),

                            EnableECheckMultipleEntryVerification = ClientSettings.EnableECheckMultipleEntryVerification.GetValue(),

                            PortalShowHealthInfoToTeachers = ClientSettings.PortalShowHealthInfoToTeachers.GetValue(),
                            StudentCustomFormShownToTeachers = ClientSettings.StudentCustomFormShownToTeachers.GetValue(),
                            StudentCustomFormShownToGuardians = ClientSettings.StudentCustomFormShownToGuardians.GetValue(),

                            UnresolvedTransactionsWidget = ClientSettings.UnresolvedTransactionsWidget.GetValue(),

                            RedirectURLForInquiryFormSubmission = ClientSettings.RedirectURLForInquiryFormSubmission.GetValue(),
                            RedirectURLForDonationFormSubmission = ClientSettings.RedirectURLForDonationFormSubmission.GetValue(),

                            HideAllLeadTasks = ClientSettings.HideAllLeadTasks.GetValue(),

                            AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved = ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved.GetValue(),
                            AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved = ClientSettings.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved.GetValue(),

                            DefaultExtendedCarePaymentPlanPolicy = ClientSettings.DefaultExtendedCarePaymentPlanPolicy.GetValue(),

                            RollupMissedPaymentSchedulesInDeposit = ClientSettings.RollupMissedPaymentSchedulesInDeposit.GetValue(),
                            EnableTemporaryAndPermanentExceptionSettingsForVaccines = ClientSettings.EnableTemporaryAndPermanentExceptionSettingsForVaccines.GetValue(),


                            MiscellaneousPaymentPlanPolicyID = ClientSettings.MiscellaneousPaymentPlanPolicyID.GetValue(),

                            PaymentPlanNotificationEmailTemplateID = ClientSettings.PaymentPlanNotificationEmailTemplateID.GetValue(),
                            PaymentPlanNotificationEmailAccountID = ClientSettings.PaymentPlanNotificationEmailAccountID.GetValue(),

                            HolidayCanadaDayBool = ClientSettings.HolidayCanadaDayBool.GetValue(),
                            HolidayChristmasBool = ClientSettings.HolidayChristmasBool.GetValue(),
                            HolidayCivicHolidayBool = ClientSettings.HolidayCivicHolidayBool.GetValue(),
                            HolidayColumbusDayBool = ClientSettings.HolidayColumbusDayBool.GetValue(),
                            HolidayFamilyDayBool = ClientSettings.HolidayFamilyDayBool.GetValue(),
                            HolidayGoodFridayBool = ClientSettings.HolidayGoodFridayBool.GetValue(),
                            HolidayIndependenceDayBool = ClientSettings.HolidayIndependenceDayBool.GetValue(),
                            HolidayLaborDayBool = ClientSettings.HolidayLaborDayBool.GetValue(),
                            HolidayMemorialDayBool = ClientSettings.HolidayMemorialDayBool.GetValue(),
                            HolidayMLKBool = ClientSettings.HolidayMLKBool.GetValue(),
                            HolidayNewYearsBool = ClientSettings.HolidayNewYearsBool.GetValue(),
                            HolidayThanksgivingCANBool = ClientSettings.HolidayThanksgivingCANBool.GetValue(),
                            HolidayThanksgivingUSABool = ClientSettings.HolidayThanksgivingUSABool.GetValue(),
                            HolidayVeteransDayBool = ClientSettings.HolidayVeteransDayBool.GetValue(),
                            HolidayVictoriaDayBool = ClientSettings.HolidayVictoriaDayBool.GetValue(),
                            ParentSquareStaffIdBias = ClientSettings.ParentSquareStaffIdBias.GetValue(),
                            ParentSquareHideStaffTitle = ClientSettings.ParentSquareHideStaffTitle.GetValue(),

                            DisableLeadContractPaymentEndUserConfirmationEmail = ClientSettings.DisableLeadContractPaymentEndUserConfirmationEmail.GetValue(),
                            LeadContractEmailAlertFrequency = ClientSettings.LeadContractEmailAlertFrequency.GetValue(),

                            RequireVerificationForOfflineSignaturesForLeadContracts = ClientSettings.RequireVerificationForOfflineSignaturesForLeadContracts.GetValue(),

                            DefaultLeadTab = ClientSettings.DefaultLeadTab.GetValue()
                            
                        };
                        // The record is returned as built, with no copy or cache kept here. Each
                        // invocation yields an independent object, so edits made to one returned
                        // record do not affect the next call.
                        return data;
                    });
                // The same state object carries the command, layout, label, security rule and
                // method together. All of them must be set before it is returned, because this
                // getter is the only place they are assigned.
                return state;
            }
        }
    }
}
