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
            get
            {
                // Nothing here is cached. Changes to this configuration take effect the next time
                // Populate is read.
                StateConfiguration state = new StateConfiguration();
                // GRID is the command this view answers to, and FORM is the layout used to render
                // its single record. Both strings are matched by name elsewhere, so renaming
                // either one detaches the view.
                state.Command = "GRID";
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
                            return null;
                        }

                        // Unboxing ProviderUserKey to Guid needs the membership provider to key
                        // users by Guid. Any other key type throws InvalidCastException, and a
                        // null key throws NullReferenceException, before any setting is read.
                        Guid userID = (Guid)user.ProviderUserKey;
                        string sUserID = userID.ToString();
                        var data = new ClientSetting
                        {
                            TimeZone = Timezone.GetValue().Id,
                            InvoiceHeaderTemplateID = InvoiceHeaderTemplateID.GetValue(),

                            InquiryMetaDataGroupID = InquiryMetaDataGroupID.GetValue(),

                            WorkingTerm = WorkingTerm.GetValue(),
                            CurrentTerm = CurrentTerm.GetValue(),
                            CurrentSuperTerm = CurrentSuperTerm.GetValue(),

                            EndUserNotificationEmailAccountID = EndUserNotificationEmailAccountID.GetValue(),
                            EndUserDonationNotificationEmailAccountID = EndUserDonationNotificationEmailAccountID.GetValue(),

                            CompanyName = CompanyName.GetValue(),
                            CompanyAddress1 = CompanyAddressLine1.GetValue(),
                            CompanyAddress2 = CompanyAddressLine2.GetValue(),
                            CompanyCity = CompanyCity.GetValue(),
                            CompanyState = CompanyState.GetValue(),
                            CompanyZipCode = CompanyZipCode.GetValue(),
                            CompanyCountry = CompanyCountry.GetValue(),
                            CompanyPhone = CompanyPhoneNumber.GetValue(),
                            CompanyEmailAddress = CompanyEmailAddress.GetValue(),
                            DefaultOnlineInquiryTemplateID = DefaultOnlineInquiryTemplateID.GetValue(),
                            DefaultOnlineLeadInquiryTemplateID = DefaultOnlineLeadInquiryTemplateID.GetValue(),

                            PaymentReminderDays = PaymentReminderDays.GetValue(),
                            PaymentCheckText = PaymentCheckText.GetValue(),
                            NextInvoiceNumber = NextInvoiceNumber.GetValue(),
                            InvoiceNumberPrefix = InvoiceNumberPrefix.GetValue(),

                            TranscriptDecimalsCredits = TranscriptCreditsEarnedDecimalPlaces.GetValue(),
                            TranscriptDecimalsGPA = TranscriptGPADecimalPlaces.GetValue(),
                            TranscriptHonorsSymbol = TranscriptHonorsSymbol.GetValue(),
                            TranscriptHonorsMessage = TranscriptHonorsMessage.GetValue(),
                            TranscriptMessage = TranscriptMessage.GetValue(),
                            TranscriptShowLogo = TranscriptShowLogo.GetValue(),
                            TranscriptShowNotesFromAdmissionAndEnrollment = TranscriptShowNotesFromAdmissionAndEnrollment.GetValue(),

                            TranscriptVersionToUseInAdmissions = TranscriptVersionToUseInAdmissions.GetValue(),
                            QuickTranscriptStartProgram = QuickTranscriptStartProgram.GetValue(),
                            QuickTranscriptEndProgram = QuickTranscriptEndProgram.GetValue(),


                            DefaultDonationTemplateID = DefaultDonationTemplateID.GetValue(),
                            DefaultCampaignForDonationWidgets = DefaultCampaignForDonationWidgets.GetValue(),
                            PreviousYearCampaignForDonationWidgets = PreviousYearCampaignForDonationWidgets.GetValue(),

                            ShowGuardiansOnLeadsTable = ShowGuardiansOnLeadsTable.GetValue(),

                            DefaultPublicDonationTemplateID = DefaultPublicDonationTemplateID.GetValue(),

                            TruancyRuleImportanceOrder = TruancyRuleImportanceOrder.GetValue(),
                            PersonSystemMetaDataGroupID = PersonSystemMetaDataGroupID.GetValue(),
                            StudentSystemMetaDataGroupID = StudentSystemMetaDataGroupID.GetValue(),
                            AlumnusSystemMetaDataGroupID = AlumnusSystemMetaDataGroupID.GetValue(),
                            EnrollmentSystemMetaDataGroupID = EnrollmentSystemMetaDataGroupID.GetValue(),
                            EmployeeSystemMetaDataGroupID = EmployeeSystemMetaDataGroupID.GetValue(),
                            HealthInfoSystemMetaDataGroupID = HealthInfoSystemMetaDataGroupID.GetValue(),
                            CompanySystemMetaDataGroupID = CompanySystemMetaDataGroupID.GetValue(),

                            AttendanceTakenFor = AttendanceTakenFor.GetValue(),
                            FiscalYearStart = FiscalYearStart.GetValue(),
                            DonorProfileSystemMetaDataGroupID = DonorProfileSystemMetaDataGroupID.GetValue(),

                            PublicWebsiteUrl = PublicWebsiteUrl.GetValue(),
                            PortalUrl = PortalUrl.GetValue(),
                            AdminUrl = AdminUrl.GetValue(),

                            AttendanceExplainText = AttendanceExplainText.GetValue(),

                            SignupUrl = SignupUrl.GetValue(),
                            SignupWithCodeUrl = SignupWithCodeUrl.GetValue(),
                            SignupWithUserSignupIDUrl = SignupWithUserSignupIDUrl.GetValue(),
                            ResetPasswordUrl = ResetPasswordUrl.GetValue(),

                            PortalStudentCourseCalendarActive = PortalStudentCourseCalendarActive.GetValue(),
                            PortalTeacherGradebookActive = PortalTeacherGradebookActive.GetValue(),
                            WorkflowCloseOnNext = WorkflowCloseOnNext.GetValue(),

                            PortalSuperTermID = ClientSettings.SchoolDirectorySuperTermID.GetValue(),
                            PortalGuardianDocumentsTagID = PortalGuardianDocumentsTagID.GetValue(),
                            PortalEmployeeDocumentsTagID = PortalEmployeeDocumentsTagID.GetValue(),

                            AttendancePageSize = AttendancePageSize.GetValue(),

                            RecordsPerPageAlumniTable = RecordsPerPageAlumniTable.GetValue(),
                            RecordsPerPageAssociatesAdvisorsTable = RecordsPerPageAssociatesAdvisorsTable.GetValue(),
                            RecordsPerPageCompaniesTable = RecordsPerPageCompaniesTable.GetValue(),
                            RecordsPerPageCoursesTable = RecordsPerPageCoursesTable.GetValue(),
                            RecordsPerPageDonationsTable = RecordsPerPageDonationsTable.GetValue(),
                            RecordsPerPageDonorProfilesTable = RecordsPerPageDonorProfilesTable.GetValue(),
                            RecordsPerPageEmployeesTable = RecordsPerPageEmployeesTable.GetValue(),
                            RecordsPerPageEnrollmentsTable = RecordsPerPageEnrollmentsTable.GetValue(),
                            RecordsPerPageLeadsTable = RecordsPerPageLeadsTable.GetValue(),
                            RecordsPerPagePersonTable = RecordsPerPagePersonTable.GetValue(),
                            RecordsPerPagePortalEmployeeDirectory = RecordsPerPagePortalEmployeeDirectory.GetValue(),
                            RecordsPerPagePortalSchoolDirectory = RecordsPerPagePortalSchoolDirectory.GetValue(),
                            RecordsPerPageStudentTable = RecordsPerPageStudentTable.GetValue(),
                            RecordsPerPageSubmittedApplicationsTable = RecordsPerPageSubmittedApplicationsTable.GetValue(),
                            RecordsPerPageSubmittedContractsTable = RecordsPerPageSubmittedContractsTable.GetValue(),
                            RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable = RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable.GetValue(),
                            RecordsPerPageSubmittedEnrollmentFormsTable = RecordsPerPageSubmittedEnrollmentFormsTable.GetValue(),
                            RecordsPerPageSubmittedPeopleFormsTable = RecordsPerPageSubmittedPeopleFormsTable.GetValue(),
                            RecordsPerPageTeachersTable = RecordsPerPageTeachersTable.GetValue(),
                            RecordsPerPagePortalDocumentsTable = RecordsPerPagePortalDocumentsTable.GetValue(),


                            UseNiceViews = UseNiceViews.GetValue(),
                            UseNiceViewsOnInquiryGrid = UseNiceViewsOnInquiryGrid.GetValue(),
                            UseNiceViewsOnPersonGrid = UseNiceViewsOnPersonGrid.GetValue(),
                            PortalNiceViewShowTags = PortalNiceViewShowTags.GetValue(),
                            PortalNiceViewShowRoles = PortalNiceViewShowRoles.GetValue(),


                            SalutationAndWord = SalutationAndWord.GetValue(),
                            OnlineInquiryRequireDateOfBirth = OnlineInquiryRequireDateOfBirth.GetValue(),
                            OnlineInquiryRequireAddress = OnlineInquiryRequireAddress.GetValue(),
                            StudentProgressScaleID = StudentProgressScaleID.GetValue(),

                            PortalShowGuardiansToGuardiansAndStudents = PortalShowGuardiansToGuardiansAndStudents.GetValue(),
                            PortalShowRelativesToGuardiansAndStudents = PortalShowRelativesToGuardiansAndStudents.GetValue(),
                            PortalShowDOBToGuardiansAndStudents = PortalShowDOBToGuardiansAndStudents.GetValue(),
                            PortalShowDOBToTeachers = PortalShowDOBToTeachers.GetValue(),
                            PortalShowGuardiansToTeachers = PortalShowGuardiansToTeachers.GetValue(),
                            PortalShowRelativesToTeachers = PortalShowRelativesToTeachers.GetValue(),

                            SchoolDaySchoolDayID = SchoolDaySchoolDayID.GetValue(),
                            SchoolDayNonSchoolDayWorkDayID = SchoolDayNonSchoolDayWorkDayID.GetValue(),
                            SchoolDayHolidayID = SchoolDayHolidayID.GetValue(),
                            SchoolDayWeekendID = SchoolDayWeekendID.GetValue(),
                            TeacherSystemMetaDataGroupID = TeacherSystemMetaDataGroupID.GetValue(),

                            InquiryDefaultRelativeTypeID = InquiryDefaultRelativeTypeID.GetValue(),
                            ProgramAdvisorType = ProgramAdvisorType.GetValue(),
                            PrimaryAdvisorType = PrimaryAdvisorType.GetValue(),

                            DonationPublicAllowUserToChooseAppeal = DonationPublicAllowUserToChooseAppeal.GetValue(),
                            DonationPublicAllowUserToChooseCampaign = DonationPublicAllowUserToChooseCampaign.GetValue(),
                            DonationPublicAllowUserToChooseFund = DonationPublicAllowUserToChooseFund.GetValue(),
                            DonationPublicAppealLabel = DonationPublicAppealLabel.GetValue(),
                            DonationPublicFundLabel = DonationPublicFundLabel.GetValue(),
                            DonationPublicCampaignLabel = DonationPublicCampaignLabel.GetValue(),

                            AdmissionCutoffDate = AdmissionCutoffDate.GetValue(),

                            PortalShowTeacherInfoToStudents = PortalShowTeacherInfoToStudents.GetValue(),
                            PortalShowTeacherInfoToGuardians = PortalShowTeacherInfoToGuardians.GetValue(),

                            AssociateAdvisorAppRoleTypeID = AssociateAdvisorAppRoleTypeID.GetValue(),
                            AssociateClassTeacherAppRoleTypeID = AssociateClassTeacherAppRoleTypeID.GetValue(),

                            DonorProfileSummaryReportShowNotes = DonorProfileSummaryReportShowNotes.GetValue(),

                            PaymentCheckNumberOptional = PaymentCheckNumberOptional.GetValue(),

                            PortalGuardianProgressActive = PortalGuardianProgressActive.GetValue(),

                            PublicInquiryShowTwoGuardians = PublicInquiryShowTwoGuardians.GetValue(),

                            HealthConditionAllowUploadInPortal = HealthConditionAllowUploadInPortal.GetValue(),
                            HealthVaccinationAllowUploadInPortal = HealthVaccinationAllowUploadInPortal.GetValue(),
                            HealthMedicationAllowUploadInPortal = HealthMedicationAllowUploadInPortal.GetValue(),

                            VolunteerAutoApproveWorkLogs = VolunteerAutoApproveWorkLogs.GetValue(),
                            VolunteerSignupUserAlertOnByDefault = VolunteerSignupUserAlertOnByDefault.GetValue(),
                            VolunteerUserAlertsEmailAccountID = VolunteerUserAlertsEmailAccountID.GetValue(),
                            VolunteersUseOnlyMisc = VolunteersUseOnlyMisc.GetValue(),

                            HealthCareProviderAddressIsRequired = HealthCareProviderAddressIsRequired.GetValue(),
                            EmergencyContactsRequired = EmergencyContactsRequired.GetValue(),
                            HealthCareProvidersDentistsRequired = HealthCareProvidersDentistsRequired.GetValue(),
                            HealthCareProvidersHospitalsRequired = HealthCareProvidersHospitalsRequired.GetValue(),
                            HealthCareProvidersPhysicianRequired = HealthCareProvidersPhysicianRequired.GetValue(),
                            HealthInfoTrackBloodType = HealthInfoTrackBloodType.GetValue(),
                            VolunteerYearStart = VolunteerYearStart.GetValue(),

                            HealthConditionsUsedByCient = HealthConditionsUsedByClient.GetValue(),
                            HealthMedicationsUsedByCient = HealthMedicationUsedByClient.GetValue(),
                            HealthVaccinationsUsedByCient = HealthVaccinationUsedByClient.GetValue(),
                            HealthPermissionsUsedByCient = HealthPermissionsUsedByClient.GetValue(),
                            HealthCareProvidersUsedByClient = HealthCareProvidersUsedByClient.GetValue(),

                            SchoolIdentification = SchoolIdentification.GetValue(),
                            InquiryShowHeardAbout = InquiryShowHeardAbout.GetValue(),

                            LeadPortalUrl = LeadPortalUrl.GetValue(),

                            AllowAnonymousUserSignup = AllowAnonymousUserSignup.GetValue(),
                            LeadSignupLinkTemplateID = LeadSignupLinkTemplateID.GetValue(),
                            PortalSignupLinkTemplateID = PortalSignupLinkTemplateID.GetValue(),

                            PortalAllowAddInquiry = PortalAllowAddInquiry.GetValue(),
                            PortalAllowAddSelfInquiry = PortalAllowAddSelfInquiry.GetValue(),


                            InquiryShowAddresses = InquiryShowAddresses.GetValue(),
                            InquiryRequireEmailAddress = InquiryRequireEmailAddress.GetValue(),
                            
                            PictureShowLeadInAdminQuickView = PictureShowLeadInAdminQuickView.GetValue(),
                            PictureShowPersonInAdminQuickView = PictureShowPersonInAdminQuickView.GetValue(),
                            PictureShowToParentsAndStudentsInPortalQuickView = PictureShowToParentsAndStudentsInPortalQuickView.GetValue(),
                            PictureShowToTeachersAssociatesEmployeesInPortalQuickView = PictureShowToTeachersAssociatesEmployeesInPortalQuickView.GetValue(),
                            
                            GeneralAlertsDistributionListID = GeneralAlertsDistributionListID.GetValue(),

                            NotesDefaultToPublic = NotesDefaultToPublic.GetValue(),
                            PublicInquiryIntroTextTemplateID = PublicInquiryIntroTextTemplateID.GetValue(),
                            PublicInquiryLeadSource = PublicInquiryLeadSource.GetValue(),

                            MetaDataItemDefaultToPublic = MetaDataItemDefaultToPublic.GetValue(),

                            EnableNonBinaryGenderOption = EnableNonBinaryGenderOption.GetValue(),

                            UseLeadsForReenrollment = UseLeadsForReenrollment.GetValue(),

                            SignupInvitationExpirationInMonths = SignupInvitationExpirationInMonths.GetValue(),

                            DonationPublicRequiredEmailAddress = DonationPublicRequiredEmailAddress.GetValue(),
                            DonationPublicRequiredAddress = DonationPublicRequiredAddress.GetValue(),
                            DonationPublicRequiredPhone = DonationPublicRequiredPhone.GetValue(),
                            DonationAllowAnonymous = DonationAllowAnonymous.GetValue(),

                            DonationPublicShowGiftMatching = DonationPublicShowGiftMatching.GetValue(),

                            SchoolMessengerSuperTermID = SchoolMessengerSuperTermID.GetValue(),

                            ParentSquareSuperTermID = ParentSquareSuperTermID.GetValue(),
                            ParentSquareIncludeProgramsAsCourses = ParentSquareIncludeProgramsAsCourses.GetValue(),

                            Office365SuperTermID = Office365SuperTermID.GetValue(),
                            Office365IncludeProgramsAsCourses = Office365IncludeProgramsAsCourses.GetValue(),

                            EmergencyContactsRequirePhone = EmergencyContactsRequirePhone.GetValue(),

                            DonationRecurringGiftActualizeConfirmationEmailTemplateID = DonationRecurringGiftActualizeConfirmationEmailTemplateID.GetValue(),
                            DonationPledgePaymentConfirmationEmailTemplateID = DonationPledgePaymentConfirmationEmailTemplateID.GetValue(),
                            DonationExternalPaymentConfirmationEmailTemplateID = DonationExternalPaymentConfirmationEmailTemplateID.GetValue(),

                            VolunteerSystemMetaDataGroupID = VolunteerSystemMetaDataGroupID.GetValue(),

                            CalendarShowResourcesInAdmin = CalendarShowResourcesInAdmin.GetValue(),

                            DonationPublicUseCaptcha = DonationPublicUseCaptcha.GetValue(),

                            GradebookTeachersCannotOverrideGrades = GradebookTeachersCannotOverrideGrades.GetValue(),

                            CollegeAdmissionGPATitleOnReports = CollegeAdmissionGPATitleOnReports.GetValue(),
                            XAPWeightedCourseIndicator = XAPWeightedCourseIndicator.GetValue(),
                            XAPTransferCourseIndicator = XAPTransferCourseIndicator.GetValue(),
                            XAPGPALabelA = XAPGPALabelA.GetValue(),
                            XAPGPALabelB = XAPGPALabelB.GetValue(),
                            XAPUseGPAA = XAPUseGPAA.GetValue(),
                            XAPUseGPAB = XAPUseGPAB.GetValue(),

                            StudentIdentificationAutoGenerate = StudentIdentificationAutoGenerate.GetValue(),
                            StudentIdentificationNextNumber = StudentIdentificationNextNumber.GetValue(),

                            MultiPartFormHelpUsCoverTemplateID = MultiPartFormHelpUsCoverTemplateID.GetValue(),
                            MultiPartFormHelpUsCoverPercentage = MultiPartFormHelpUsCoverPercentage.GetValue(),

                            AllowAssessmentOverride = AllowAssessmentOverride.GetValue(),

                            CustomRole1FilterID = CustomRole1FilterID.GetValue(),
                            CustomRole2FilterID = CustomRole2FilterID.GetValue(),
                            CustomRole3FilterID = CustomRole3FilterID.GetValue(),

                            ShowEmployeeDateOfBirth = ShowEmployeeDateOfBirth.GetValue(),

                            ObfuscateStudentGovernmentIDs = ObfuscateStudentGovernmentIDs.GetValue(),

                            AuthNetAlertOnErrorOnly = AuthNetAlertOnErrorOnly.GetValue(),

                            DisableSSOFromAccountOptionsForAdmins = DisableSSOFromAccountOptionsForAdmins.GetValue(),
                            DisableSSOFromAccountOptionsForAll = DisableSSOFromAccountOptionsForAll.GetValue(),
                            HideAddressSalutationsInPortalDirectory = HideAddressSalutationsInPortalDirectory.GetValue(),
                            JalmeVoClientID = JalmeVoClientID.GetValue(),
                            JalmeVoClientNumber = JalmeVoClientNumber.GetValue(),
                            JalmeVoClientDomain = JalmeVoClientDomain.GetValue(),
                            CompanyDomainName = CompanyDomainName.GetValue(),
                            IsTestingSite = IsTestingSite.GetValue(),
                            ZendeskOrganizationID = ZendeskOrganizationID.GetValue(),
                            LatestBackup = LatestBackup.GetValue(),
                            LatestRestore = LatestRestore.GetValue(),
                            PeopleShortcutButton = PeopleShortcutButton.GetValue(),
                            StudentsShortcutButton = StudentsShortcutButton.GetValue(),
                            EnrollmentsShortcutButton = EnrollmentsShortcutButton.GetValue(),
                            NewDonationShortcutButton = NewDonationShortcutButton.GetValue(),
                            DonorProfilesShortcutButton = DonorProfilesShortcutButton.GetValue(),
                            DonationReportsShortcutButton = DonationReportsShortcutButton.GetValue(),
                            HandsOnShortcutButton = HandsOnShortcutButton.GetValue(),
                            LeadsShortcutButton = LeadsShortcutButton.GetValue(),
                            NewLeadShortcutButton = NewLeadShortcutButton.GetValue(),
                            SubmittedFormsShortcutButton = SubmittedFormsShortcutButton.GetValue(),
                            ApplicationsShortcutButton = ApplicationsShortcutButton.GetValue(),
                            ContractsShortcutButton = ContractsShortcutButton.GetValue(),
                            ExtendedCareCalendarShortcutButton = ExtendedCareCalendarShortcutButton.GetValue(),
                            DashboardCharts = DashboardCharts.GetValue(),
                            ProjectedRecurs = ProjectedRecurs.GetValue(),
                            MonthByMonthDonations = MonthByMonthDonations.GetValue(),
                            YearOverYearDonations = YearOverYearDonations.GetValue(),
                            DeclinedPaymentsWidget = DeclinedPaymentsWidget.GetValue(),
                            DeclinedeChecksWidget = DeclinedeChecksWidget.GetValue(),
                            EnrollmentYearForLeadsWidgets = EnrollmentYearForLeadsWidgets.GetValue(),
                            LeadsBreakdownWidget = LeadsBreakdownWidget.GetValue(),
                            LeadsTerminalStatusesWidget = LeadsTerminalStatusesWidget.GetValue(),
                            LeadsTasksOverdueWidget = LeadsTasksOverdueWidget.GetValue(),
                            LeadsTasksDueTodayWidget = LeadsTasksDueTodayWidget.GetValue(),
                            LeadsTasksOverdueWidgetMaxSize = LeadsTasksOverdueWidgetMaxSize.GetValue(),
                            LeadsTasksDueTodayWidgetMaxSize = LeadsTasksDueTodayWidgetMaxSize.GetValue(),
                            LeadsTasksOverdueWidgetOrder = LeadsTasksOverdueWidgetOrder.GetValue(),
                            LeadsTasksDueTodayWidgetOrder = LeadsTasksDueTodayWidgetOrder.GetValue(),
                            LeadsMostRecentNewLeadsWidget = LeadsMostRecentNewLeadsWidget.GetValue(),
                            LeadsEnrollmentCountsPerProgramWidget = LeadsEnrollmentCountsPerProgramWidget.GetValue(),
                            StudentEnrollmentCountsPerProgramWidget = StudentEnrollmentCountsPerProgramWidget.GetValue(),
                            DefaultTermForEnrollmentCountsWidget = DefaultTermForEnrollmentCountsWidget.GetValue(),
                            RecentDonationsWidget = RecentDonationsWidget.GetValue(),
                            ShortcutsOrder = ShortcutsOrder.GetValue(),
                            DonationsWidgetsOrder = DonationsWidgetsOrder.GetValue(),
                            PaymentsWidgetsOrder = PaymentsWidgetsOrder.GetValue(),
                            AdmissionsInquiryWidgetsOrder = AdmissionsInquiryWidgetsOrder.GetValue(),
                            EnrollmentWidgetsOrder = EnrollmentWidgetsOrder.GetValue(),
                            ShortcutsSectionIsCollapsedByDefault = ShortcutsSectionIsCollapsedByDefault.GetValue(),
                            PaymentsWidgetsSectionIsCollapsedByDefault = PaymentsWidgetsSectionIsCollapsedByDefault.GetValue(),
                            EnrollmentWidgetsSectionIsCollapsedByDefault = EnrollmentWidgetsSectionIsCollapsedByDefault.GetValue(),
                            AdmissionsInquirySectionIsCollapsedByDefault = AdmissionsInquirySectionIsCollapsedByDefault.GetValue(),
                            DonationsWidgetsSectionIsCollapsedByDefault = DonationsWidgetsSectionIsCollapsedByDefault.GetValue(),
                            ShortcutsSectionTitle = ShortcutsSectionTitle.GetValue(),
                            DonationsWidgetsSectionTitle = DonationsWidgetsSectionTitle.GetValue(),
                            PaymentsWidgetsSectionTitle = PaymentsWidgetsSectionTitle.GetValue(),
                            AdmissionsInquiryWidgetsSectionTitle = AdmissionsInquiryWidgetsSectionTitle.GetValue(),
                            EnrollmentWidgetsSectionTitle = EnrollmentWidgetsSectionTitle.GetValue(),
                            CustomLeadsReportWidget1ID = ClientSettings.CustomLeadsReportWidget1.GetValue(),
                            CustomLeadsReportWidget2ID = ClientSettings.CustomLeadsReportWidget2.GetValue(),
                            CustomLeadsReportWidget3ID = ClientSettings.CustomLeadsReportWidget3.GetValue(),
                            CustomLeadsReportWidget4ID = ClientSettings.CustomLeadsReportWidget4.GetValue(),
                            ShowLegendForCustomLeadsReportWidget1 = ShowLegendForCustomLeadsReportWidget1.GetValue(),
                            ShowLegendForCustomLeadsReportWidget2 = ShowLegendForCustomLeadsReportWidget2.GetValue(),
                            ShowLegendForCustomLeadsReportWidget3 = ShowLegendForCustomLeadsReportWidget3.GetValue(),
                            ShowLegendForCustomLeadsReportWidget4 = ShowLegendForCustomLeadsReportWidget4.GetValue(),
                            WaitlistedLeadsWidget = WaitlistedLeadsWidget.GetValue(),
                            WaitlistedLeadsWidgetOrdering = WaitlistedLeadsWidgetOrdering.GetValue(),
                            OnHoldLeadsWidget = OnHoldLeadsWidget.GetValue(),
                            OnHoldLeadsWidgetOrdering = OnHoldLeadsWidgetOrdering.GetValue(),
                            LeadsWithIssuesWidget = LeadsWithIssuesWidget.GetValue(),
                            StalledLeadsWidgets = StalledLeadsWidgets.GetValue(),
                            StudentsEnrolledWithAttritionsWidget = StudentsEnrolledWithAttritionsWidget.GetValue(),
                            UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget = UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget.GetValue(),
                            NumberOfDaysForStalledLeads = NumberOfDaysForStalledLeads.GetValue(),
                            OrderingForStalledLeads = OrderingForStalledLeads.GetValue(),
                            ExtendedCareWaitlistWidget = ExtendedCareWaitlistWidget.GetValue(),
                            OutstandingFormsWidget = OutstandingFormsWidget.GetValue(),
                            OutstandingContractFormsWidget = OutstandingContractFormsWidget.GetValue(),
                            DefaultMultiPartFormIDForOutstandingFormsWidget = DefaultMultiPartFormIDForOutstandingFormsWidget.GetValue(),
                            DefaultMultiPartFormIDForOutstandingContractFormsWidget = DefaultMultiPartFormIDForOutstandingContractFormsWidget.GetValue(),
                            NumberOfDaysAfterDueDateToHideMPFForm = NumberOfDaysAfterDueDateToHideMPFForm.GetValue(),
                            DefaultContractFormsSuperTermID = DefaultContractFormsSuperTermID.GetValue(),
                            DefaultOutstandingContractsFormProgramGroupID = DefaultOutstandingContractsFormProgramGroupID.GetValue(),
                            DefaultNewOrReenrollmentForContracts = DefaultNewOrReenrollmentForContracts.GetValue(),

                            StalledLeadsMaxNumber = StalledLeadsMaxNumber.GetValue(),

                            WaitlistedLeadsWidgetMaxSize = WaitlistedLeadsWidgetMaxSize.GetValue(),

                            OnHoldLeadsWidgetMaxSize = OnHoldLeadsWidgetMaxSize.GetValue(),

                            NumberOfRecentlyReturnedContractsToDisplay = NumberOfRecentlyReturnedContractsToDisplay.GetValue(),

                            NumberOfRecentlyReturnedFormsToDisplay = NumberOfRecentlyReturnedFormsToDisplay.GetValue(),

                            ShowRecentlyReturnedForms = ShowRecentlyReturnedForms.GetValue(),

                            ShowRecentlyReturnedContracts = ShowRecentlyReturnedContracts.GetValue(),

                            AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo = AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo.GetValue(),

                            EmailForCanvasUserID = EmailForCanvasUserID.GetValue(),

                            EnableTuitionManagement = EnableTuitionManagement.GetValue(),

                            DefaultFilterForGradebook = DefaultFilterForGradebook.GetValue(),

                            SchoolType = SchoolType.GetValue(),

                            EnableECheckMultipleEntryVerification = EnableECheckMultipleEntryVerification.GetValue(),

                            PortalShowHealthInfoToTeachers = PortalShowHealthInfoToTeachers.GetValue(),
                            StudentCustomFormShownToTeachers = StudentCustomFormShownToTeachers.GetValue(),
                            StudentCustomFormShownToGuardians = StudentCustomFormShownToGuardians.GetValue(),

                            UnresolvedTransactionsWidget = UnresolvedTransactionsWidget.GetValue(),

                            RedirectURLForInquiryFormSubmission = RedirectURLForInquiryFormSubmission.GetValue(),
                            RedirectURLForDonationFormSubmission = RedirectURLForDonationFormSubmission.GetValue(),

                            HideAllLeadTasks = HideAllLeadTasks.GetValue(),

                            AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved = AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved.GetValue(),
                            AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved = AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved.GetValue(),

                            DefaultExtendedCarePaymentPlanPolicy = DefaultExtendedCarePaymentPlanPolicy.GetValue(),

                            RollupMissedPaymentSchedulesInDeposit = RollupMissedPaymentSchedulesInDeposit.GetValue(),
                            EnableTemporaryAndPermanentExceptionSettingsForVaccines = EnableTemporaryAndPermanentExceptionSettingsForVaccines.GetValue(),


                            MiscellaneousPaymentPlanPolicyID = MiscellaneousPaymentPlanPolicyID.GetValue(),

                            PaymentPlanNotificationEmailTemplateID = PaymentPlanNotificationEmailTemplateID.GetValue(),
                            PaymentPlanNotificationEmailAccountID = PaymentPlanNotificationEmailAccountID.GetValue(),

                            HolidayCanadaDayBool = HolidayCanadaDayBool.GetValue(),
                            HolidayChristmasBool = HolidayChristmasBool.GetValue(),
                            HolidayCivicHolidayBool = HolidayCivicHolidayBool.GetValue(),
                            HolidayColumbusDayBool = HolidayColumbusDayBool.GetValue(),
                            HolidayFamilyDayBool = HolidayFamilyDayBool.GetValue(),
                            HolidayGoodFridayBool = HolidayGoodFridayBool.GetValue(),
                            HolidayIndependenceDayBool = HolidayIndependenceDayBool.GetValue(),
                            HolidayLaborDayBool = HolidayLaborDayBool.GetValue(),
                            HolidayMemorialDayBool = HolidayMemorialDayBool.GetValue(),
                            HolidayMLKBool = HolidayMLKBool.GetValue(),
                            HolidayNewYearsBool = HolidayNewYearsBool.GetValue(),
                            HolidayThanksgivingCANBool = HolidayThanksgivingCANBool.GetValue(),
                            HolidayThanksgivingUSABool = HolidayThanksgivingUSABool.GetValue(),
                            HolidayVeteransDayBool = HolidayVeteransDayBool.GetValue(),
                            HolidayVictoriaDayBool = HolidayVictoriaDayBool.GetValue(),
                            ParentSquareStaffIdBias = ParentSquareStaffIdBias.GetValue(),
                            ParentSquareHideStaffTitle = ParentSquareHideStaffTitle.GetValue(),

                            DisableLeadContractPaymentEndUserConfirmationEmail = DisableLeadContractPaymentEndUserConfirmationEmail.GetValue(),
                            LeadContractEmailAlertFrequency = LeadContractEmailAlertFrequency.GetValue(),

                            RequireVerificationForOfflineSignaturesForLeadContracts = RequireVerificationForOfflineSignaturesForLeadContracts.GetValue(),

                            DefaultLeadTab = DefaultLeadTab.GetValue()
                            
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
