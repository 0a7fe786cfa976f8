/*
 * Assembles the client settings editor as one FormConfiguration: a toolbar, a header template, and
 * a single tab strip whose tabs place editors for the names listed in DataFields. The initializer
 * fixes twenty-one tabs, from Dashboard through Volunteers. The code after it fetches that strip
 * through GetFirstTabs and appends a backup tab for every user, then Urls and Advanced tabs for
 * users who pass the admin permission check. The toolbar names Save, SaveAndClose and Close as
 * strings, the same names as action properties on this partial class, and Close is marked WithESC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin form for client-wide settings. It is built in code on every read of Form, and part of
    /// its layout depends on the current request and on the current user's permissions.
    /// </summary>
    public partial class ClientSettingView : ViewConfiguration
    {
        /// <summary>
        /// Declared with new, so it hides the base Form rather than overriding it. Only code that
        /// reads it through a ClientSettingView reference gets this layout; a read through a
        /// ViewConfiguration reference gets the base member.
        /// </summary>
        public new LayoutConfiguration Form
        {
            // Builds a fresh FormConfiguration each time it is read. Because the backup, Urls and
            // Advanced tabs depend on HttpContext.Current and the signed-in user, a built form
            // belongs to one request and one user and should not be cached and handed to another.
            get
            {
                // DataFields names the settings this form works with, and the tabs below place
                // those same names as editors. Some names are given here as literals and on a tab
                // as Sql.Fields constants, or the other way round (for example
                // RollupMissedPaymentSchedulesInDeposit and the shortcut button fields). A rename
                // therefore has to be found in both spellings. LatestBackup and LatestRestore are
                // listed because the backup tab shows them through {{...}} template markers rather
                // than as editors. The fields for the Urls and Advanced tabs stay in this list
                // even for users who never see those tabs.
                var form = new FormConfiguration
                {
                    LayoutCommand = "FORM",
                    Size = SizeConfiguration.Box(400,600),
                    DataFields = new List<string>
                    {
                        "TimeZone",
                        "InvoiceHeaderTemplateID",
                        "InquiryMetaDataGroupID",
                        "WorkingTerm",
                        "CurrentTerm",
                        "CurrentSuperTerm",
                        "GuestPersonID",
                        "GuestPersonTitle",
                        "EndUserNotificationEmailAccountID",
                        "EndUserDonationNotificationEmailAccountID",
                        "CompanyName",
                        "CompanyAddress1",
                        "CompanyAddress2",
                        "CompanyCity",
                        "CompanyState",
                        "CompanyZipCode",
                        "CompanyCountry",
                        "CompanyPhone",
                        "CompanyEmailAddress",
                        "DefaultOnlineInquiryTemplateID",
                        "DefaultOnlineLeadInquiryTemplateID",
                        "DefaultBatchID",
                        "PaymentReminderDays",
                        "PaymentCheckText",
                        "NextInvoiceNumber",
                        "InvoiceNumberPrefix",
                        "TranscriptDecimalsCredits",
                        "TranscriptDecimalsGPA",
                        "TranscriptHonorsSymbol",
                        "TranscriptHonorsMessage",
                        "TranscriptMessage",
                        "TranscriptShowLogo",
                        "TranscriptShowNotesFromAdmissionAndEnrollment",
                        "TranscriptVersionToUseInAdmissions",
                        "QuickTranscriptStartProgram",
                        "QuickTranscriptEndProgram",
                        "DefaultDonationTemplateID",
                        "DefaultCampaignForDonationWidgets",
                        "PreviousYearCampaignForDonationWidgets",
                        "ShowGuardiansOnLeadsTable",
                        "DefaultPublicDonationTemplateID",
                        "TruancyRuleImportanceOrder",
                        "AttendanceTakenFor",
                        "PersonSystemMetaDataGroupID",
                        "StudentSystemMetaDataGroupID",
                        "DonorProfileSystemMetaDataGroupID",
                        "AlumnusSystemMetaDataGroupID",
                        "EnrollmentSystemMetaDataGroupID",
                        "EmployeeSystemMetaDataGroupID",
                        "HealthInfoSystemMetaDataGroupID",
                        "TeacherSystemMetaDataGroupID",
                        "CompanySystemMetaDataGroupID",
						"FiscalYearStart",
                        "PublicWebsiteUrl",
                        "PortalUrl",
                        "AdminUrl",
                        "SignupUrl",
                        "SignupWithCodeUrl",
                        "SignupWithUserSignupIDUrl",
                        "ResetPasswordUrl",
                        
						"ParentEOSReportStyle",
                        "PortalGuardianActive",
                        "PortalEmployeeActive",
                        "PortalAssociateActive",
                        "PortalTeacherActive",
                        "PortalStudentActive",
                        "PortalDonorActive",
                        "PortalMakeDonationActive",
                        "PortalMyAccountActive",
                        "PortalStudentCalendarsActive",
                        "PortalStudentCourseCalendarActive",
                        "PortalSchoolDirectoryActive",
                        "PortalSchoolDirectoryTitle",
                        "PortalStudentListActive",
						"PortalTeacherGradebookActive",
                        "PortalDocumentsActive",
                        "WorkflowCloseOnNext",
                        "PortalSuperTermID",
                        "PortalDirectoryName",
                        "PortalGuardianDocumentsTagID",
                        "PortalEmployeeDocumentsTagID",
                        "DashboardCharts",
                        "UseNiceViews",
                        "UseNiceViewsOnPersonGrid",
                        "UseNiceViewsOnInquiryGrid",
                        "AttendancePageSize",
                        "RecordsPerPageAlumniTable",
                        "RecordsPerPageAssociatesAdvisorsTable",
                        "RecordsPerPageCompaniesTable",
                        "RecordsPerPageCoursesTable",
                        "RecordsPerPageDonationsTable",
                        "RecordsPerPageDonorProfilesTable",
                        "RecordsPerPageEmployeesTable",
                        "RecordsPerPageEnrollmentsTable",
                        "RecordsPerPageLeadsTable",
                        "RecordsPerPagePersonTable",
                        "RecordsPerPagePortalEmployeeDirectory",
                        "RecordsPerPagePortalSchoolDirectory",
                        "RecordsPerPageStudentTable",
                        "RecordsPerPageSubmittedApplicationsTable",
                        "RecordsPerPageSubmittedContractsTable",
                        "RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable",
                        "RecordsPerPageSubmittedEnrollmentFormsTable",
                        "RecordsPerPageSubmittedPeopleFormsTable",
                        "RecordsPerPageTeachersTable",
                        "RecordsPerPagePortalDocumentsTable",
                        "PortalNiceViewShowTags",
                        "PortalNiceViewShowRoles",
                        "SalutationAndWord",
                        "OnlineInquiryRequireDateOfBirth",
                        "OnlineInquiryRequireAddress",
                        "StudentProgressScaleID",
                        "ShowGradebook",
                        "PortalShowGuardiansToGuardiansAndStudents",
                        "PortalShowRelativesToGuardiansAndStudents",
                        "PortalShowGuardiansToTeachers",
                        "PortalShowRelativesToTeachers",
                        "PortalShowDOBToGuardiansAndStudents",
                        "PortalShowDOBToTeachers",
                        "SchoolDaySchoolDayID",
                        "SchoolDayNonSchoolDayWorkDayID",
                        "SchoolDayWeekendID",
                        "SchoolDayHolidayID",
                        "InquiryDefaultRelativeTypeID",
                        "PrimaryAdvisorType",
                        "ProgramAdvisorType",
                        "DonationPublicAllowUserToChooseAppeal",
                        "DonationPublicAllowUserToChooseFund",
                        "DonationPublicAllowUserToChooseCampaign",
                        "DonationPublicAppealLabel",
                        "DonationPublicFundLabel",
                        "DonationPublicCampaignLabel",
                        "AdmissionCutoffDate",
                        "PortalShowTeacherInfoToGuardians",
                        "PortalShowTeacherInfoToStudents",
                        "PortalAssociatesTabTitle",
                        "AssociateClassTeacherAppRoleTypeID",
                        "AssociateAdvisorAppRoleTypeID",
                        "DonorProfileSummaryReportShowNotes",
                        "PaymentCheckNumberOptional",
                        "PortalCalendarActive",
                        "PortalStudentProgressActive",
                        "PortalGuardianProgressActive",
                        "PortalGuardianDirectoryOtherActive",
                        "PublicInquiryShowTwoGuardians",
                        "HealthConditionAllowUploadInPortal",
                        "HealthMedicationAllowUploadInPortal",
                        "HealthVaccinationAllowUploadInPortal",
                        "VolunteerAutoApproveWorkLogs",
                        "VolunteerUserAlertsEmailAccountID",
                        "VolunteerSignupUserAlertOnByDefault",
                        "VolunteersUseOnlyMisc",
                        "HealthCareProviderAddressIsRequired",
                        "EmergencyContactsRequired",
                        "HealthInfoTrackBloodType",
                        "HealthCareProvidersPhysicianRequired",
                        "HealthCareProvidersDentistsRequired",
                        "HealthCareProvidersHospitalsRequired",
                        "VolunteerYearStart",
                        "HealthCareProvidersUsedByClient",
                        "HealthConditionsUsedByCient",
                        "HealthMedicationsUsedByCient",
                        "HealthPermissionsUsedByCient",
                        "HealthVaccinationsUsedByCient",
                        "SchoolIdentification",
						"InquiryShowHeardAbout",
                        "AllowAnonymousUserSignup",
                        "LeadPortalUrl",
                        "PortalSignupLinkTemplateID",
                        "LeadSignupLinkTemplateID",
                        "PortalAllowAddInquiry",
                        "PortalAllowAddSelfInquiry",
                        "InquiryShowAddresses",
                        "InquiryRequireEmailAddress",
						"PictureShowLeadInAdminQuickView",
						"PictureShowPersonInAdminQuickView",
						"PictureShowToParentsAndStudentsInPortalQuickView",
						"PictureShowToTeachersAssociatesEmployeesInPortalQuickView",
                        "GeneralAlertsDistributionListID",
                        "NotesDefaultToPublic",
                        "PublicInquiryLeadSource",
                        "PublicInquiryIntroTextTemplateID",
                        "EnableNonBinaryGenderOption",
                        "MetaDataItemDefaultToPublic",
                        "UseLeadsForReenrollment",
                        "SignupInvitationExpirationInMonths",
                        "DonationPublicRequiredEmailAddress",
                        "DonationPublicRequiredAddress",
                        "DonationPublicRequiredPhone",
                        "DonationAllowAnonymous",
                        "DonationPublicShowGiftMatching",
                        "SchoolMessengerSuperTermID",
                        "ParentSquareSuperTermID",
                        "ParentSquareIncludeProgramsAsCourses",
                        "Office365SuperTermID",
                        "Office365IncludeProgramsAsCourses",
                        "EmergencyContactsRequirePhone",
                        "DonationRecurringGiftActualizeConfirmationEmailTemplateID",
                        "DonationPledgePaymentConfirmationEmailTemplateID",
                        "DonationExternalPaymentConfirmationEmailTemplateID",
                        "EmergencyContactsRequirePhone",
                        "VolunteerSystemMetaDataGroupID",
                        "CalendarShowResourcesInAdmin",
                        "DonationPublicUseCaptcha",
                        "GradebookTeachersCannotOverrideGrades",
                        "CollegeAdmissionGPATitleOnReports",
                        "XAPWeightedCourseIndicator",
                        "XAPTransferCourseIndicator",
                        "XAPGPALabelA",
                        "XAPGPALabelB",
                        "XAPUseGPAA",
                        "XAPUseGPAB",
                        Sql.Fields.PersonAttribute.StudentIdentificationAutoGenerate,
                        Sql.Fields.PersonAttribute.StudentIdentificationNextNumber,
                        "MultiPartFormHelpUsCoverTemplateID",
                        "MultiPartFormHelpUsCoverPercentage",
                        "AllowAssessmentOverride",
                        "CustomRole1FilterID",
                        "CustomRole2FilterID",
                        "CustomRole3FilterID",
                        "ShowEmployeeDateOfBirth",
                        "ObfuscateStudentGovernmentIDs",
                        "AttendanceExplainText",
                        "AuthNetAlertOnErrorOnly",
                        "DisableSSOFromAccountOptionsForAdmins",
                        "DisableSSOFromAccountOptionsForAll",
                        "HideAddressSalutationsInPortalDirectory",
                        Sql.Fields.Company.JalmeVoClientDomain,
                        Sql.Fields.Company.JalmeVoClientID,
                        Sql.Fields.Company.JalmeVoClientNumber,
                        Sql.Fields.Company.CompanyDomainName,
                        Sql.Fields.Company.IsTestingSite,
                        Sql.Fields.Company.ZendeskOrganizationID,
                        "LatestBackup",
                        "LatestRestore",
                        "PeopleShortcutButton",
                        "StudentsShortcutButton",
                        "EnrollmentsShortcutButton",
                        "ExtendedCareCalendarShortcutButton",
                        "LeadsShortcutButton",
                        "NewLeadShortcutButton",
                        "DonorProfilesShortcutButton",
                        "NewDonationShortcutButton",
                        "DonationReportsShortcutButton",
                        "HandsOnShortcutButton",
                        "ApplicationsShortcutButton",
                        "ContractsShortcutButton",
                        "SubmittedFormsShortcutButton",
                        Sql.Fields.Company.ProjectedRecurs,
                        Sql.Fields.Company.MonthByMonthDonations,
                        Sql.Fields.Company.YearOverYearDonations,
                        Sql.Fields.Company.DeclinedPaymentsWidget,
                        Sql.Fields.Company.DeclinedeChecksWidget,
                        Sql.Fields.Company.EnrollmentYearForLeadsWidgets,
                        Sql.Fields.Company.LeadsBreakdownWidget,
                        Sql.Fields.Company.LeadsTerminalStatusesWidget,
                        Sql.Fields.Company.LeadsTasksDueTodayWidget,
                        Sql.Fields.Company.LeadsMostRecentNewLeadsWidget,
                        Sql.Fields.Company.LeadsEnrollmentCountsPerProgramWidget,
                        Sql.Fields.Company.StudentEnrollmentCountsPerProgramWidget,
                        Sql.Fields.Company.DefaultTermForEnrollmentCountsWidget,
                        Sql.Fields.Company.RecentDonationsWidget,
                        Sql.Fields.Company.ShortcutsOrder,
                        Sql.Fields.Company.DonationsWidgetsOrder,
                        Sql.Fields.Company.PaymentsWidgetsOrder,
                        Sql.Fields.Company.AdmissionsInquiryWidgetsOrder,
                        Sql.Fields.Company.EnrollmentWidgetsOrder,
                        Sql.Fields.Company.ShortcutsSectionIsCollapsedByDefault,
                        Sql.Fields.Company.PaymentsWidgetsSectionIsCollapsedByDefault,
                        Sql.Fields.Company.EnrollmentWidgetsSectionIsCollapsedByDefault,
                        Sql.Fields.Company.AdmissionsInquirySectionIsCollapsedByDefault,
                        Sql.Fields.Company.DonationsWidgetsSectionIsCollapsedByDefault,
                        Sql.Fields.Company.ShortcutsSectionTitle,
                        Sql.Fields.Company.DonationsWidgetsSectionTitle,
                        Sql.Fields.Company.PaymentsWidgetsSectionTitle,
                        Sql.Fields.Company.AdmissionsInquiryWidgetsSectionTitle,
                        Sql.Fields.Company.EnrollmentWidgetsSectionTitle,
                        Sql.Fields.Company.CustomLeadsReportWidget1ID,
                        Sql.Fields.Company.CustomLeadsReportWidget2ID,
                        Sql.Fields.Company.CustomLeadsReportWidget3ID,
                        Sql.Fields.Company.CustomLeadsReportWidget4ID,
                        Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget1,
                        Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget2,
                        Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget3,
                        Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget4,
                        Sql.Fields.Company.LeadsTasksOverdueWidget,
                        Sql.Fields.Company.LeadsTasksDueTodayWidget,
                        Sql.Fields.Company.LeadsTasksOverdueWidgetMaxSize,
                        Sql.Fields.Company.LeadsTasksDueTodayWidgetMaxSize,
                        Sql.Fields.Company.LeadsTasksOverdueWidgetOrder,
                        Sql.Fields.Company.LeadsTasksDueTodayWidgetOrder,
                        Sql.Fields.Company.WaitlistedLeadsWidget,
                        Sql.Fields.Company.LeadsWithIssuesWidget,
                        Sql.Fields.Company.StalledLeadsWidgets,
                        Sql.Fields.Company.StudentsEnrolledWithAttritionsWidget,
                        Sql.Fields.Company.UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget,
                        Sql.Fields.Company.NumberOfDaysForStalledLeads,
                        Sql.Fields.Company.OrderingForStalledLeads,
                        Sql.Fields.Company.ExtendedCareWaitlistWidget,                        
                        Sql.Fields.Company.OutstandingFormsWidget,
                        Sql.Fields.Company.WaitlistedLeadsWidgetOrdering,
                        Sql.Fields.Company.OnHoldLeadsWidget,
                        Sql.Fields.Company.OnHoldLeadsWidgetOrdering,
                        Sql.Fields.Company.StalledLeadsMaxNumber,
                        Sql.Fields.Company.WaitlistedLeadsWidgetMaxSize,
                        Sql.Fields.Company.OnHoldLeadsWidgetMaxSize,
                        Sql.Fields.Company.OutstandingContractFormsWidget,
                        Sql.Fields.Company.DefaultMultiPartFormIDForOutstandingFormsWidget,
                        Sql.Fields.Company.DefaultMultiPartFormIDForOutstandingContractFormsWidget,
                        Sql.Fields.Company.NumberOfDaysAfterDueDateToHideMPFForm,
                        Sql.Fields.Company.DefaultContractFormsSuperTermID,
                        Sql.Fields.Company.DefaultOutstandingContractsFormProgramGroupID,
                        Sql.Fields.Company.DefaultNewOrReenrollmentForContracts,
                        Sql.Fields.Company.NumberOfRecentlyReturnedContractsToDisplay,
                        Sql.Fields.Company.NumberOfRecentlyReturnedFormsToDisplay,
                        Sql.Fields.Company.ShowRecentlyReturnedForms,
                        Sql.Fields.Company.ShowRecentlyReturnedContracts,
                        Sql.Fields.Company.AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo,
                        Sql.Fields.Company.EmailForCanvasUserID,
                        Sql.Fields.Company.EnableTuitionManagement,
                        Sql.Fields.Company.DefaultFilterForGradebook,
                        Sql.Fields.Company.SchoolType,
                        Sql.Fields.Company.EnableECheckMultipleEntryVerification,
                        Sql.Fields.Company.PortalShowHealthInfoToTeachers,
                        Sql.Fields.Company.StudentCustomFormShownToTeachers,
                        Sql.Fields.Company.StudentCustomFormShownToGuardians,
                        Sql.Fields.Company.UnresolvedTransactionsWidget,
                        Sql.Fields.Company.RedirectURLForInquiryFormSubmission,
                        Sql.Fields.Company.RedirectURLForDonationFormSubmission,
                        Sql.Fields.Company.HideAllLeadTasks,
                        Sql.Fields.Company.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved,
                        Sql.Fields.Company.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved,
                        "DefaultExtendedCarePaymentPlanPolicy",
						"RollupMissedPaymentSchedulesInDeposit",
						Sql.Fields.Company.EnableTemporaryAndPermanentExceptionSettingsForVaccines,
						"MiscellaneousPaymentPlanPolicyID",
						"PaymentPlanNotificationEmailTemplateID",
						"PaymentPlanNotificationEmailAccountID",
                        Sql.Fields.Company.HolidayCanadaDayBool,
                        Sql.Fields.Company.HolidayChristmasBool,
                        Sql.Fields.Company.HolidayCivicHolidayBool,
                        Sql.Fields.Company.HolidayColumbusDayBool,
                        Sql.Fields.Company.HolidayFamilyDayBool,
                        Sql.Fields.Company.HolidayGoodFridayBool,
                        Sql.Fields.Company.HolidayIndependenceDayBool,
                        Sql.Fields.Company.HolidayLaborDayBool,
                        Sql.Fields.Company.HolidayMemorialDayBool,
                        Sql.Fields.Company.HolidayMLKBool,
                        Sql.Fields.Company.HolidayNewYearsBool,
                        Sql.Fields.Company.HolidayThanksgivingCANBool,
                        Sql.Fields.Company.HolidayThanksgivingUSABool,
                        Sql.Fields.Company.HolidayVeteransDayBool,
                        Sql.Fields.Company.HolidayVictoriaDayBool,
                        Sql.Fields.Company.ParentSquareStaffIdBias,
                        Sql.Fields.Company.ParentSquareHideStaffTitle,
                        Sql.Fields.Company.DisableLeadContractPaymentEndUserConfirmationEmail,
                        Sql.Fields.Company.LeadContractEmailAlertFrequency,
                        Sql.Fields.Company.RequireVerificationForOfflineSignaturesForLeadContracts,
                        Sql.Fields.Company.DefaultLeadTab,
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Save"),
                        ToolbarItemConfiguration.Action("SaveAndClose"),
                        ToolbarItemConfiguration.Action("Close").WithESC(),
                    },
                    Label = LabelConfiguration.TextOnly("Client Settings"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("HeaderTemplate"),
                        new TabConfiguration
                        {
                            Size = SizeConfiguration.Anchor95AndHeight(400),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new TabItemConfiguration
                                {
                                    // The Dashboard tab is declared first, so it opens first.
                                    // Every section's "Order on Dashboard" field is a NumberField
                                    // with no decimals, no negatives and precision 0, so section
                                    // order is always a whole number of 0 or more. Tabs added
                                    // after construction (DB Backup & Restore, then Urls and
                                    // Advanced) go after the last declared tab.
                                    Label = LabelConfiguration.TextOnly("Dashboard"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        new FieldSetConfiguration
                                        {
                                            // This fieldset has no label and is neither
                                            // collapsible nor collapsed, so the notice that
                                            // dashboard changes need a browser refresh stays in
                                            // view above the widget sections.
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<p style='font-size: 20px; color: red;'><i class='icon-warning'></i>&nbsp;<strong>Note:</strong> Changes to the Dashboard require a refresh of the JalmeVo website. After saving your changes, refresh your browser tab.</p>"),
                                            },
                                            LabelWidth = 100,
                                            Collapsible = false,
                                            Collapsed = false,
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Shorcuts"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-dashboard-widgets-shortcuts-wrapper tw-dashboard-widgets-client-settings-fieldset-wrapper",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Options & Requirements</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.NumberField(Sql.Fields.Company.ShortcutsOrder, "Order on Dashboard", new NumberFieldConfiguration{ AllowDecimals = false, AllowNegatives = false, DecimalPrecision = 0}).WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.ShortcutsSectionTitle).WithCssClass("tw-width-300"),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ShortcutsSectionIsCollapsedByDefault).WithCssClass("tw-width-250")
                                                    }
                                                ),
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 30px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Widgets</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.PeopleShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.StudentsShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.EnrollmentsShortcutButton)
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.NewDonationShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.DonorProfilesShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.DonationReportsShortcutButton)
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.HandsOnShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.NewLeadShortcutButton)
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.SubmittedFormsShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ApplicationsShortcutButton),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ContractsShortcutButton)
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ExtendedCareCalendarShortcutButton),
                                                    }
                                                ),
                                            },
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Donation Widgets"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-dashboard-widgets-donations-wrapper tw-dashboard-widgets-client-settings-fieldset-wrapper",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Options & Requirements</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.NumberField(Sql.Fields.Company.DonationsWidgetsOrder, "Order on Dashboard", new NumberFieldConfiguration{ AllowDecimals = false, AllowNegatives = false, DecimalPrecision = 0}).WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.DonationsWidgetsSectionTitle).WithCssClass("tw-width-300"),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.DonationsWidgetsSectionIsCollapsedByDefault),
                                                    }
                                                ),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.ProjectedRecurs).WithQuickTip("This option works in conjunction with other dashboard donation widgets (e.g., 'Donation Breakdown' and 'Year Over Year' widgets) and, when enabled, will add recurring gift projections to those widgets."),
                                                FieldConfiguration.Auto(Sql.Fields.Company.DefaultCampaignForDonationWidgets).WithLabel(LabelConfiguration.TextOnly("CURRENT (i.e., current year) Campaign to use for Donation Widgets")),
                                                FieldConfiguration.Auto(Sql.Fields.Company.PreviousYearCampaignForDonationWidgets).WithLabel(LabelConfiguration.TextOnly("PREVIOUS (e.g., previous year) Campaign to use for Donation Widgets")),
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 30px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Widgets</h3>"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.DashboardCharts).WithQuickTip("This widget allows you to select a campaign, fund, or appeal and displays a pie chart of the amounts received in gifts, pledges (paid and unpaid), projections for recurring gifts*, and any goal amounts yet unmet.<br />*Projected recurring gift amounts requires the Client Setting 'Include Recurring Gift Projections for Fiscal Year on Donation Widgets?' to be enabled."),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.MonthByMonthDonations).WithQuickTip("This widget displays the month by month breakdown of gifts paid (including recurring gifts) and pledges made for each month in the current campaign. This widget requires you to select a current campaign above in the dropdown field titled 'CURRENT (i.e., current year) Campaign to use for Fonation Widgets.'"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.YearOverYearDonations).WithQuickTip("This widget displays a comparison of the fundraising <b>to date</b> between two campaigns. For example, if today is January 15, then the widget will display how much you have raised thus far in the current campaign from the beginning of the campaign until today AND it will compare that to the amount you raise from the beginning of the previous campaign you select up to January 15 of the corresponding previous campaign year. This widget requires you to select a current campaign and a prevous above in the dropdown fields titled 'CURRENT (i.e., current year) Campaign to use for Fonation Widgets' and 'PREVIOUS (i.e., previous year) Campaign to use for Fonation Widgets.'"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.RecentDonationsWidget).WithQuickTip("This widget displays the latest donations you have received for the campaign, fund, or appeal you select.")
                                            },
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Payment Widgets"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-dashboard-widgets-payments-wrapper tw-dashboard-widgets-client-settings-fieldset-wrapper",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Options & Requirements</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.NumberField(Sql.Fields.Company.PaymentsWidgetsOrder, "Order on Dashboard", new NumberFieldConfiguration{ AllowDecimals = false, AllowNegatives = false, DecimalPrecision = 0}).WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.PaymentsWidgetsSectionTitle).WithCssClass("tw-width-300"),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.PaymentsWidgetsSectionIsCollapsedByDefault),
                                                    }
                                                ),
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Widgets</h3>"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.DeclinedPaymentsWidget).WithQuickTip("This widget lists payments that were declined when we attempted to process them. The widget allows you to view the item in question with the declined payment (e.g., application, contract, donation, etc.) and provides you instructions on how to resolve them. You will need usually have to resolve these issues outside of JalmeVo (e.g., by contacting the payer and asking for a new credit card) and once resolved, you will need to manually mark the payment as resolved in JalmeVo. More detailed instructions are provided in the widget."),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.DeclinedeChecksWidget).WithQuickTip("This widget lists eChecks that were declined when we attempted to process them. The widget will help you resolve each of these declined eChecks."),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.UnresolvedTransactionsWidget),
                                            },
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Admission & Inquiry Widgets"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-dashboard-widgets-leads-wrapper tw-dashboard-widgets-client-settings-fieldset-wrapper",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Options & Requirements</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.NumberField(Sql.Fields.Company.AdmissionsInquiryWidgetsOrder, "Order on Dashboard", new NumberFieldConfiguration{ AllowDecimals = false, AllowNegatives = false, DecimalPrecision = 0}).WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.AdmissionsInquiryWidgetsSectionTitle).WithCssClass("tw-width-300"),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.AdmissionsInquirySectionIsCollapsedByDefault),
                                                    }
                                                ),
                                                FieldConfiguration.Auto(Sql.Fields.Company.EnrollmentYearForLeadsWidgets).WithLabel(LabelConfiguration.TextOnly("Enrollment Year for Leads Widgets<span style='color: red; font-weight: bold;'>*</span>")).WithQuickTip("This will be used by some Leads widgets (e.g., the 'Enrollment Funnel' and the 'Current Status Counts of Leads' widgets) to display data for the selected enrollment year."),
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 30px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Widgets</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsTasksDueTodayWidget).WithQuickTip("This widget will list all Lead tasks due today for the logged in user.").WithCssClass("tw-width-300"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.LeadsTasksDueTodayWidgetMaxSize),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.LeadsTasksDueTodayWidgetOrder),
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsTasksOverdueWidget).WithQuickTip("This widget will list all Lead tasks overdue for the logged in user.").WithCssClass("tw-width-300"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.LeadsTasksOverdueWidgetMaxSize),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.LeadsTasksOverdueWidgetOrder),
                                                    }
                                                ),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsBreakdownWidget).WithQuickTip("This widget displays an enrollment funnel for your leads. This widget requires you to select am academic year above in the dropdown field titled 'Enrollment Year for Leads Widgets.'"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsMostRecentNewLeadsWidget).WithQuickTip("This widget displays the most recent leads you have received."),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.Auto(Sql.Fields.Company.CustomLeadsReportWidget1ID).WithQuickTip("To use this widget, you must first create a lead report chart (requires the optional Lead Reports module license) by going to Admissions/Leads > Lead Reports > Charts. Once you have created at least one chart, you may select a chart for this widget. The widget will then display that chart on your dashboard."),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget1).WithQuickTip("This option allows the chart legend to be displayed for the chart you selected to the left (Custom Leads Report Widget #1).<br /><br /><b>CAUTION:</b> the legend increases the amount of space required to display the chart. If you have too much data in the chart to fit in the available space for the widget, the chart may not display at all on the dashboard. Disabling the legend for the chart may help in these cases since it will allow the chart to have more space to display the data.")
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.Auto(Sql.Fields.Company.CustomLeadsReportWidget2ID).WithQuickTip("To use this widget, you must first create a lead report chart (requires the optional Lead Reports module license) by going to Admissions/Leads > Lead Reports > Charts. Once you have created at least one chart, you may select a chart for this widget. The widget will then display that chart on your dashboard."),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget2).WithQuickTip("This option allows the chart legend to be displayed for the chart you selected to the left (Custom Leads Report Widget #2).<br /><br /><b>CAUTION:</b> the legend increases the amount of space required to display the chart. If you have too much data in the chart to fit in the available space for the widget, the chart may not display at all on the dashboard. Disabling the legend for the chart may help in these cases since it will allow the chart to have more space to display the data.")
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.Auto(Sql.Fields.Company.CustomLeadsReportWidget3ID).WithQuickTip("To use this widget, you must first create a lead report chart (requires the optional Lead Reports module license) by going to Admissions/Leads > Lead Reports > Charts. Once you have created at least one chart, you may select a chart for this widget. The widget will then display that chart on your dashboard."),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget3).WithQuickTip("This option allows the chart legend to be displayed for the chart you selected to the left (Custom Leads Report Widget #3).<br /><br /><b>CAUTION:</b> the legend increases the amount of space required to display the chart. If you have too much data in the chart to fit in the available space for the widget, the chart may not display at all on the dashboard. Disabling the legend for the chart may help in these cases since it will allow the chart to have more space to display the data.")
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.Auto(Sql.Fields.Company.CustomLeadsReportWidget4ID).WithQuickTip("To use this widget, you must first create a lead report chart (requires the optional Lead Reports module license) by going to Admissions/Leads > Lead Reports > Charts. Once you have created at least one chart, you may select a chart for this widget. The widget will then display that chart on your dashboard."),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.ShowLegendForCustomLeadsReportWidget4).WithQuickTip("This option allows the chart legend to be displayed for the chart you selected to the left (Custom Leads Report Widget #4).<br /><br /><b>CAUTION:</b> the legend increases the amount of space required to display the chart. If you have too much data in the chart to fit in the available space for the widget, the chart may not display at all on the dashboard. Disabling the legend for the chart may help in these cases since it will allow the chart to have more space to display the data.")
                                                    }
                                                ),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsTerminalStatusesWidget).WithQuickTip("This widget displays a pie chart with each slice representing a lead status and the percentage of leads that thus far have that lead status as their latest (or terminal) status for the selected enrollment year. This widget requires you to select am academic year above in the dropdown field titled 'Enrollment Year for Leads Widgets.'"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsEnrollmentCountsPerProgramWidget).WithQuickTip("This widget lists each of the programs (e.g., grade levels) and the number of students currently projected to be enrolled in each program for the enrollment year selected above in the dropdown field titled 'Enrollment Year for Leads Widgets.' Projections are based on (1) the number of leads who have been accepted and (2) currently enrolled students who have not withdrawn or left. If class sizes are specified in the Lead Enrollment Configuration for the sleected 'Enrollment Year' then they will be listed in this widget as well."),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget).WithQuickTip("This will extend the 'Enrollment Projections' widget' to include more columns and more data."),
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.StalledLeadsWidgets).WithQuickTip("This widget will list all active leads that have not had an update to their status log in a certain number of days."),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.NumberOfDaysForStalledLeads),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.StalledLeadsMaxNumber),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.OrderingForStalledLeads)
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.WaitlistedLeadsWidget).WithQuickTip("This widget lists all leads for the upcoming enrollment year (e.g., next year) that are currently listed as Waitlisted."),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.WaitlistedLeadsWidgetMaxSize),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.WaitlistedLeadsWidgetOrdering),
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.OnHoldLeadsWidget).WithQuickTip("This widget lists all leads for the upcoming enrollment year (e.g., next year) that are currently listed as On Hold."),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.OnHoldLeadsWidgetMaxSize),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.OnHoldLeadsWidgetOrdering),
                                                    }
                                                ),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.StudentsEnrolledWithAttritionsWidget).WithQuickTip("This widget will list all students that have graduated, left, or been withdrawn with a future date."),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.LeadsWithIssuesWidget).WithQuickTip("Sometimes, due to user error or an unforeseen technical issue a lead may enter into an easily fixable but problematic state. For example, sometimes admins prematurely or accidentally move a lead into a new phase before the lead is actually ready to be in that new phase. This happens most often when an admin moves a lead from the 'inquiry' or 'application' phase all the way into the 'application decision' phases before a user has even submitted an application. This may create a problem because if the user submits an application after this, then their lead is pulled back into an earlier phase. The system may now be confused because the lead is in two phases at once (e.g., the application decision phase AND the application phase). This widget will identify the leads that may currently be in states such as the one described in this example."),
                                                    }
                                                ),
                                            },
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Enrollment Widgets"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-dashboard-widgets-enrollments-wrapper tw-dashboard-widgets-client-settings-fieldset-wrapper",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Options & Requirements</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.NumberField(Sql.Fields.Company.EnrollmentWidgetsOrder, "Order on Dashboard", new NumberFieldConfiguration{ AllowDecimals = false, AllowNegatives = false, DecimalPrecision = 0}).WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.EnrollmentWidgetsSectionTitle).WithCssClass("tw-width-300"),
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.EnrollmentWidgetsSectionIsCollapsedByDefault),
                                                    }
                                                ),
                                                FieldConfiguration.TemplateField("<h3 class='tw-dashboard-client-settings-options-header' style='margin: 10px 0 0 0; border-bottom: 1px dotted #dadada; width: 350px; font-size: 14px; font-weight: bold; color: #7a7a7a; background: linear-gradient(to right, #eeeeee, #fbfbfb, #ffffff); padding: 4px'>Widgets</h3>"),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.OutstandingFormsWidget).WithQuickTip("This widget will list tallies (e.g., number sent, number returned, etc.) of outstanding MPF Enrollment and People forms sent.").WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.NumberOfDaysAfterDueDateToHideMPFForm),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.DefaultMultiPartFormIDForOutstandingFormsWidget),
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.OutstandingContractFormsWidget).WithQuickTip("This widget will list tallies (e.g., number sent, number completed, etc.) of contracts sent to parents/applicants.").WithCssClass("tw-width-200"),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.DefaultContractFormsSuperTermID).WithQuickTip("Sets the default Academic Year to use with this widget. If left blank, the system will use whatever your current Academic Year is instead."),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.DefaultOutstandingContractsFormProgramGroupID).WithQuickTip("Sets a default program group to filter this widget. If left off, all programs will be displayed in the widget by default instead."),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.DefaultNewOrReenrollmentForContracts).WithQuickTip("Sets a default enrollment type (New Students, Returning Students, or Both) to apply as a filter for this widget. If left off, all types will be displayed in the widget instead."),
                                                    }
                                                ),
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.CheckBox(Sql.Fields.Company.StudentEnrollmentCountsPerProgramWidget).WithQuickTip("This widget lists each of the programs (e.g., grade levels) and the number of students enrolled in each program for the current Academic Year."),
                                                        FieldConfiguration.Auto(Sql.Fields.Company.DefaultTermForEnrollmentCountsWidget).WithQuickTip("This field is optional. If you select a term here, then whenever you visit the dashboard, the term will be pre-selected on the Enrollment Counts Per Program widget."),
                                                    }
                                                ),
                                            },
                                        },
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("General"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("TimeZone"),
                                        FieldConfiguration.Auto("EndUserNotificationEmailAccountID"),
                                        FieldConfiguration.Auto("GeneralAlertsDistributionListID"),
                                        FieldConfiguration.Auto("SalutationAndWord"),
                                        FieldConfiguration.NumberField("SignupInvitationExpirationInMonths", "Number of months until a Signup Invitation expires", new NumberFieldConfiguration{AllowDecimals = false, AllowNegatives = false}),
                                        FieldConfiguration.CheckBox("AllowAnonymousUserSignup"),
                                        FieldConfiguration.CheckBox("DisableSSOFromAccountOptionsForAll"),
                                        FieldConfiguration.CheckBox("DisableSSOFromAccountOptionsForAdmins"),
                                        new Galsanex.Common.Admin.Views.Fast.Horizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                                        {
                                            FieldConfiguration.CheckBox("UseNiceViews"),
                                            FieldConfiguration.CheckBox("NotesDefaultToPublic"),
                                            FieldConfiguration.CheckBox("MetaDataItemDefaultToPublic"),
                                            FieldConfiguration.CheckBox("EnableNonBinaryGenderOption")
                                        })
                                }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Academic Year & Term Settings"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration> 
                                    {
                                        new FieldSetConfiguration
                                        {
                                            // PortalSuperTermID is placed here and again on the
                                            // Portals tab with the same label and quick tip; if
                                            // one is reworded, keep the other matching. The quick
                                            // tip on WorkingTerm gives the rule for the two term
                                            // fields. For most of a term, WorkingTerm and
                                            // CurrentTerm hold the same term. A few weeks before
                                            // that term ends, only WorkingTerm moves to the next
                                            // term. When the next term begins, CurrentTerm catches
                                            // up and the two match again.
                                            Label = LabelConfiguration.TextOnly("Academic Year & Term Settings"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("PortalSuperTermID").WithLabel(LabelConfiguration.TextOnly("Current Academic Year to Display in Portals")).WithQuickTip("The academic year you set here will be used as the academic year for everything in the portals including the school directory and the list of courses displayed for teachers."),
                                                FieldConfiguration.Auto("CurrentSuperTerm").WithLabel(LabelConfiguration.TextOnly("Current Academic Year to Display in Admin")).WithQuickTip("The academic year you set here will be used as the default academic year in all tables and reports where you can filter by academic year."),
                                                FieldConfiguration.Auto("SchoolMessengerSuperTermID").WithLabel(LabelConfiguration.TextOnly("Current Academic Year to use for SchoolMessenger")).WithQuickTip("The academic year you set here will be used when gathering Students and Guardians for SchoolMessenger."),
                                                FieldConfiguration.Auto("ParentSquareSuperTermID").WithLabel(LabelConfiguration.TextOnly("Current Academic Year to use for ParentSquare")).WithQuickTip("The academic year you set here will be used when gathering Students and Guardians for ParentSquare."),
                                                FieldConfiguration.CheckBox("ParentSquareIncludeProgramsAsCourses"),
                                                FieldConfiguration.CheckBox("ParentSquareHideStaffTitle"),
                                                FieldConfiguration.Auto("Office365SuperTermID").WithLabel(LabelConfiguration.TextOnly("Current Academic Year to use for Office365")).WithQuickTip("The academic year you set here will be used when gathering Students and Guardians for Office365."),
                                                FieldConfiguration.CheckBox("Office365IncludeProgramsAsCourses"),
                                                FieldConfiguration.Auto("WorkingTerm")
                                                    .WithLabel(LabelConfiguration.TextOnly("Working Term in Admin<br /><span style='font-size: 12px; font-style:italic'>Note: change to upcoming term ONLY when near the end of the current term</span>"))
                                                    .WithQuickTip("When you approach the end of a term, set the working term to the upcoming term and leave it set as such until you near the end of that term, at which time you should set the working term to the next upcoming term. Thus, a good rule-of-thumb is to leave the working term and current term the same <strong><em>until</em></strong> you near the end of the current term (e.g., a few weeks before the end of a term) and then switch the working term to the upcoming term. Once the upcoming term begins, adjust the current term from the old term to the new one too. At this point, the working and current terms should once again match. For example, when the Fall 2017 term begins, both the working and current terms should be set to Fall 2017. A few weeks before the end of Fall 2017, you should set the working term to Spring 2018 (thus, the working term will be Spring 2018, the current term will be Fall 2017). Once the Spring 2018 term begins, set the current term to Spring 2018 (thus, the working term and current term will both be Spring 2018). Keep it that way until you get near the end of Spring 2018 at which point you will want to repeat this process beginning with changing the working term to Fall 2018.<br /><br /><span style='font-size: 16px; font-weight: bold;'>Why?</span><br />You want to do this because some tasks you must complete near the end of a term will be tasks you complete in preparation for the upcoming term. You don't want all your tables and directories to flip over to the upcoming term until it arrives, but nonetheless, you still need to begin <em>working</em> on the upcoming term before the current one comes to an end. Hence, the reason for the working term setting. The term you set here will be used as the default term in locations throughout the Admin where it may be useful for the term to default to the upcoming term once you near the end of the current term (note: this is why you should adjust the working term <strong>only</strong> when you get near the end of a term). For example, near the end of the current term, you may begin preparing for the upcoming term by registering students for their courses in the upcoming term or setting up volunteer activities for the upcoming term. When completing tasks like these in preparation for an upcoming term, it may be helpful for the tools needed for these tasks to default to the upcoming term rather than the current term."),
                                                FieldConfiguration.Auto("CurrentTerm").WithLabel(LabelConfiguration.TextOnly("Current Term in Admin")).WithQuickTip("The term you select here will be used as the default term for many tools in the Admin. For example, when you are viewing the enrollments table, you will see enrollments for the term you select here rather than enrollments for past or future terms. Most tools and reports should default to the current term, but some tools may need to default to the upcoming term near the end of the current term. See the help available for 'working term' to learn more about this.")
                                            }
                                        }
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Attendance"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("TruancyRuleImportanceOrder"),
                                        FieldConfiguration.Auto("AttendanceTakenFor"),
                                        FieldConfiguration.Auto("AttendancePageSize"),
                                        FieldConfiguration.Auto("AttendanceExplainText"),
                                }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Calendars"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.CheckBox("CalendarShowResourcesInAdmin"),
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Company Information"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<p style='font-size: 20px; color: red;'><i class='icon-warning'></i>&nbsp;<strong>Warning:</strong> These fields should always be filled in accurately. Failing to do so will adversely impact several tools in the system (e.g., mail merge markers depend on this information).</p>"),
                                        ContainerConfiguration.Horizontal(
                                            SizeConfiguration.Anchor95,
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("CompanyName"),
                                                FieldConfiguration.Auto("CompanyPhone"),
                                                FieldConfiguration.Auto("CompanyEmailAddress"),
                                            }
                                        ),
                                        ContainerConfiguration.Horizontal(
                                            SizeConfiguration.Anchor95,
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("CompanyAddress1"),
                                                FieldConfiguration.Auto("CompanyAddress2"),
                                            }
                                        ),
                                        ContainerConfiguration.Horizontal(
                                            SizeConfiguration.Anchor95,
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("CompanyCity"),
                                                FieldConfiguration.Auto("CompanyState"),
                                            }
                                        ),
                                        ContainerConfiguration.Horizontal(
                                            SizeConfiguration.Anchor95,
                                            new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("CompanyZipCode"),
                                                FieldConfiguration.Auto("CompanyCountry").WithLabel(LabelConfiguration.TextOnly("Country (<span style='font-size: 10px'>Do NOT leave this empty. See help for more info.</span>)")).WithQuickTip("The system requires this information for many things. For example, the country selected here will be used to determine the country of origin of your school. Thus, when mailing labels are sent to people outside of that country, their mailing label will print the full title of the foreign country as foreign addresses normally do."),
                                            }
                                        ),
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Custom Forms"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("PersonSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("StudentSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("AlumnusSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("EnrollmentSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("EmployeeSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("DonorProfileSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("TeacherSystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("CompanySystemMetaDataGroupID"),
                                        FieldConfiguration.Auto("VolunteerSystemMetaDataGroupID"),
                                    }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Donations"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("EndUserDonationNotificationEmailAccountID"),
                                        FieldConfiguration.CheckBox("AuthNetAlertOnErrorOnly"),
                                        FieldConfiguration.CheckBox("AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo"),
                                        FieldConfiguration.CheckBox("DonationAllowAnonymous"),
                                        FieldConfiguration.CheckBox("DonationPublicUseCaptcha"),
                                        FieldConfiguration.CheckBox("DonationPublicShowGiftMatching"),
                                        FieldConfiguration.CheckBox("DonorProfileSummaryReportShowNotes"),
                                        FieldConfiguration.CheckBox("DonationPublicRequiredEmailAddress"),
                                        FieldConfiguration.CheckBox("DonationPublicRequiredAddress"),
                                        FieldConfiguration.CheckBox("DonationPublicRequiredPhone"),
                                        FieldConfiguration.CheckBox("DonationPublicAllowUserToChooseCampaign"),
                                        FieldConfiguration.HtmlEditor("DonationPublicCampaignLabel", "Label to use when selecting campaign on public donation form.", HtmlEditorModeEnum.TextOnly),
                                        FieldConfiguration.CheckBox("DonationPublicAllowUserToChooseFund"),
                                        FieldConfiguration.HtmlEditor("DonationPublicFundLabel", "Label to use when selecting fund on public donation form.", HtmlEditorModeEnum.TextOnly),
                                        FieldConfiguration.CheckBox("DonationPublicAllowUserToChooseAppeal"),
                                        FieldConfiguration.HtmlEditor("DonationPublicAppealLabel", "Label to use when selecting appeal on public donation form.", HtmlEditorModeEnum.TextOnly),
                                        FieldConfiguration.CheckBox("PaymentCheckNumberOptional"),
                                        FieldConfiguration.NumberField("PaymentReminderDays", "Payment Reminder Days", new NumberFieldConfiguration { AllowDecimals = false, AllowNegatives = false, MinValue = 0 }),
                                        FieldConfiguration.Auto("CustomRole1FilterID"),
                                        FieldConfiguration.Auto("CustomRole2FilterID"),
                                        FieldConfiguration.Auto("CustomRole3FilterID"),
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Confirmation Emails For Payments That Aren't Processed By Authorize.Net<br /><span style='font-size: 12px'>e.g., External Automatic Pledge Payments, External Automatic Recurring Gifts, Manual Pledge Payments</span>"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("DonationExternalPaymentConfirmationEmailTemplateID"),
                                                FieldConfiguration.Auto("DonationRecurringGiftActualizeConfirmationEmailTemplateID"),
                                                FieldConfiguration.Auto("DonationPledgePaymentConfirmationEmailTemplateID"),
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Default Donation Templates"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("DefaultDonationTemplateID"),
                                                FieldConfiguration.Auto("DefaultPublicDonationTemplateID"),
                                            }
                                        },
                                        FieldConfiguration.Auto("RedirectURLForDonationFormSubmission"),
                                }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Extended Care"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.CheckBox(Sql.Fields.Company.AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved),
                                        FieldConfiguration.CheckBox(Sql.Fields.Company.AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved),
                                        FieldConfiguration.TemplateField("NOTE: If both of the options above are unchecked, users will see ONLY extended care sessions that they are pre-approved for. This is best when you wish to avoid as much user error as possible (i.e., this prevents users from accidentally registering for sessions they are ineligible for)."),
                                        FieldConfiguration.Auto("DefaultExtendedCarePaymentPlanPolicy"),
                                    }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Health Records Options"),
                                    LabelWidth = 100,
                                    Closable = false,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("HealthInfoSystemMetaDataGroupID").WithQuickTip("If you would like to add additional custom fields to health records, first go to Forms > Custom Forms and create a new custom form that contains all of the additional custom health fields you want to add. Once you complete that, come back here and add that custom form here. If you want to add these additional fields to an MPF such as a back-to-school form, simply add the \"Health: General Health Information\" page item (widget) to any MPF page."),
                                        FieldConfiguration.CheckBox("HealthCareProvidersUsedByClient"),
                                        FieldConfiguration.CheckBox("HealthConditionsUsedByCient"),
                                        FieldConfiguration.CheckBox("HealthMedicationsUsedByCient"),
                                        FieldConfiguration.CheckBox("HealthPermissionsUsedByCient"),
                                        FieldConfiguration.CheckBox("HealthVaccinationsUsedByCient"),
                                        FieldConfiguration.CheckBox(Sql.Fields.Company.EnableTemporaryAndPermanentExceptionSettingsForVaccines),
                                        FieldConfiguration.CheckBox("HealthConditionAllowUploadInPortal"),
                                        FieldConfiguration.CheckBox("HealthMedicationAllowUploadInPortal"),
                                        FieldConfiguration.CheckBox("HealthVaccinationAllowUploadInPortal"),
                                        FieldConfiguration.CheckBox("HealthCareProviderAddressIsRequired"),
                                        FieldConfiguration.CheckBox("HealthInfoTrackBloodType"),
                                        FieldConfiguration.Auto("HealthCareProvidersPhysicianRequired"),
                                        FieldConfiguration.Auto("HealthCareProvidersDentistsRequired"),
                                        FieldConfiguration.Auto("HealthCareProvidersHospitalsRequired"),
                                    }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Holiday Options"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        ContainerConfiguration.Horizontal(
                                            SizeConfiguration.Anchor95,
                                            new List<LayoutFieldConfiguration>{
                                                FieldConfiguration.Button(Sql.StoredProcedures.Person.ReconcileHolidays)
                                            }
                                        ),
                                        FieldConfiguration.CheckBox("HolidayCanadaDayBool"),
                                        FieldConfiguration.CheckBox("HolidayChristmasBool"),
                                        FieldConfiguration.CheckBox("HolidayCivicHolidayBool"),
                                        FieldConfiguration.CheckBox("HolidayColumbusDayBool"),
                                        FieldConfiguration.CheckBox("HolidayFamilyDayBool"),
                                        FieldConfiguration.CheckBox("HolidayGoodFridayBool"),
                                        FieldConfiguration.CheckBox("HolidayIndependenceDayBool"),
                                        FieldConfiguration.CheckBox("HolidayLaborDayBool"),
                                        FieldConfiguration.CheckBox("HolidayMemorialDayBool"),
                                        FieldConfiguration.CheckBox("HolidayMLKBool"),
                                        FieldConfiguration.CheckBox("HolidayNewYearsBool"),
                                        FieldConfiguration.CheckBox("HolidayThanksgivingCANBool"),
                                        FieldConfiguration.CheckBox("HolidayThanksgivingUSABool"),
                                        FieldConfiguration.CheckBox("HolidayVeteransDayBool"),
                                        FieldConfiguration.CheckBox("HolidayVictoriaDayBool"),
                                    }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Invoices & Fiscal Year"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("FiscalYearStart"),
                                        FieldConfiguration.Auto("InvoiceHeaderTemplateID"),
                                        FieldConfiguration.Auto("NextInvoiceNumber"),
                                        FieldConfiguration.Auto("InvoiceNumberPrefix"),
                                        FieldConfiguration.Auto("GuestPersonID"),
                                        FieldConfiguration.NumberField("PaymentReminderDays", "Payment Reminder Days", new NumberFieldConfiguration { AllowDecimals = false, AllowNegatives = false, MinValue = 0 }),
                                        FieldConfiguration.CheckBox("EnableECheckMultipleEntryVerification"),
                                        FieldConfiguration.HtmlEditor("PaymentCheckText", "Text to display when Paying by Check", HtmlEditorModeEnum.None),
                                }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Leads (Inquiries, Applications, &amp; Contracts)"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        new FieldSetConfiguration
                                        {
                                            // Some fields in this tab are placed more than once.
                                            // AllowAnonymousUserSignup also appears on the General
                                            // and Portals tabs, and DefaultBatchID appears both
                                            // here and under Inquiry Form Options. Each placement
                                            // uses the same field name.
                                            Label = LabelConfiguration.TextOnly("Misc. Lead and Signup Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.CheckBox("ShowGuardiansOnLeadsTable"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.UseLeadsForReenrollment),
                                                FieldConfiguration.CheckBox("AllowAnonymousUserSignup"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.HideAllLeadTasks),
                                                FieldConfiguration.Auto("AdmissionCutoffDate"),
                                                FieldConfiguration.Auto(Sql.Fields.Company.DefaultLeadTab),
                                                FieldConfiguration.Auto("DefaultBatchID"),
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Inquiry Form Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("OnlineInquiryRequireDateOfBirth"),
                                                FieldConfiguration.CheckBox("InquiryShowAddresses"),
                                                FieldConfiguration.Auto("OnlineInquiryRequireAddress"),
                                                FieldConfiguration.CheckBox("InquiryRequireEmailAddress"),
                                                FieldConfiguration.CheckBox("InquiryShowHeardAbout"),
                                                FieldConfiguration.CheckBox("PublicInquiryShowTwoGuardians"),
                                                FieldConfiguration.Auto("PublicInquiryLeadSource"),
                                                FieldConfiguration.Auto("InquiryDefaultRelativeTypeID").WithLabel(LabelConfiguration.TextOnly("Default relationship of parent/guardian on inquiry form")).WithQuickTip("When filling out an inquiry form, the primary parent/guardian can have a default relatiosnhip type like mother, father, uncle, etc. to make entering data into inquiry forms quicker."),
                                                FieldConfiguration.Auto("DefaultBatchID"),
                                                FieldConfiguration.Auto("RedirectURLForInquiryFormSubmission"),
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Admissions Portal Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.CheckBox("PortalAllowAddInquiry"),
                                                FieldConfiguration.CheckBox("PortalAllowAddSelfInquiry")
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Lead Contract Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                ContainerConfiguration.Horizontal(
                                                    SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>
                                                    {
                                                        FieldConfiguration.Auto(Sql.Fields.Company.LeadContractEmailAlertFrequency),
                                                    }
                                                ),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.RequireVerificationForOfflineSignaturesForLeadContracts).WithQuickTip("IMPORTANT: Changing this setting will affect ONLY future Lead Contracts and Lead Contracts that have not been completed yet. Lead Contracts that have already been completed will be unaffected.<br /><br />When this is enabled, Lead Contracts with offline signatures will remain incomplete in JalmeVo until an admin manually verifies each offline signature. To verify an offline signature, the admin will need to go into the Lead Contract, locate all signatories that opted to sign offline and check the box 'Offline is Verified' for each signatory. <br /><br />Alternatively, if the option is disabled, then no verification will be required and any offline signatures will be considered completed by default."),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.RollupMissedPaymentSchedulesInDeposit),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.DisableLeadContractPaymentEndUserConfirmationEmail),
                                            }
                                        }
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Multi Page Forms"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>{
                                        FieldConfiguration.Auto("MultiPartFormHelpUsCoverTemplateID"),
                                        FieldConfiguration.NumberField("MultiPartFormHelpUsCoverPercentage", "Percentage to Donate when user selects Help Us Cover Costs in Multi Part Form checkout", new NumberFieldConfiguration{AllowDecimals = true, AllowNegatives = false, DecimalPrecision = 0}),
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Persons and Roles"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.CheckBox("StudentIdentificationAutoGenerate"),
                                        FieldConfiguration.NumberField("StudentIdentificationNextNumber", "Student Identification Counter (Next Generated Student Identification will be this number plus one)", new NumberFieldConfiguration{AllowNegatives = false, AllowDecimals = false}),
                                        FieldConfiguration.CheckBox("ObfuscateStudentGovernmentIDs"),
                                        FieldConfiguration.Auto("AssociateClassTeacherAppRoleTypeID"),
                                        FieldConfiguration.Auto("AssociateAdvisorAppRoleTypeID"),
                                        FieldConfiguration.Auto("SalutationAndWord"),
                                        FieldConfiguration.CheckBox("UseNiceViews"),
                                        FieldConfiguration.CheckBox("UseNiceViewsOnPersonGrid"),  
                                        FieldConfiguration.CheckBox("ShowEmployeeDateOfBirth"),
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Pictures"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.CheckBox("PictureShowLeadInAdminQuickView"),
										FieldConfiguration.CheckBox("PictureShowPersonInAdminQuickView"),
										FieldConfiguration.CheckBox("PictureShowToParentsAndStudentsInPortalQuickView"),
										FieldConfiguration.CheckBox("PictureShowToTeachersAssociatesEmployeesInPortalQuickView"),
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Portals"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>{
                                        FieldConfiguration.CheckBox("PortalStudentCourseCalendarActive"),
                                        FieldConfiguration.Auto("PortalSuperTermID").WithLabel(LabelConfiguration.TextOnly("Current Academic Year to Display in Portals")).WithQuickTip("The academic year you set here will be used as the academic year for everything in the portals including the school directory and the list of courses displayed for teachers."),
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Portal Documents Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("PortalGuardianDocumentsTagID").WithLabel(LabelConfiguration.TextOnly("Tag used to display documents for Guardians")),
                                                FieldConfiguration.Auto("PortalEmployeeDocumentsTagID").WithLabel(LabelConfiguration.TextOnly("Tag used to display documents for Employees")),
                                            }
                                        },
                                        new FieldSetConfiguration 
                                        {
                                            Label = LabelConfiguration.TextOnly("Portal Signup Link Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.CheckBox("AllowAnonymousUserSignup"),
                                                FieldConfiguration.Auto("PortalSignupLinkTemplateID"),
                                                FieldConfiguration.Auto("LeadSignupLinkTemplateID"),
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Emergency/Simple Contacts Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("EmergencyContactsRequired"),
                                                FieldConfiguration.CheckBox("EmergencyContactsRequirePhone"),
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Tabs Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = true,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<p>Tab Actives have been moved into the Portal Setup!  You can access it below.</p>"),
                                                FieldConfiguration.Button("PortalSetup")
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Gradebook Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = true,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.CheckBox("GradebookTeachersCannotOverrideGrades"),
                                                FieldConfiguration.CheckBox("PortalTeacherGradebookActive").WithQuickTip("Checking this box will enable the Gradebook tools for teachers in the portal. These tools allow teachers to keep track of student assignments and post assignment progress reports (i.e., assessment snapshots) to parents."),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.AllowAssessmentOverride),
                                                FieldConfiguration.Auto("DefaultFilterForGradebook"),
                                            }
                                        },
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("Misc. Display Options"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = true,
                                            CssClass = "tw-portal-tab-client-settings",
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.CheckBox("PortalNiceViewShowTags"),
                                                FieldConfiguration.CheckBox("PortalNiceViewShowRoles"),
                                                FieldConfiguration.CheckBox("HideAddressSalutationsInPortalDirectory"),
                                                FieldConfiguration.CheckBox("PortalShowGuardiansToGuardiansAndStudents"),
                                                FieldConfiguration.CheckBox("PortalShowRelativesToGuardiansAndStudents"),
                                                FieldConfiguration.CheckBox("PortalShowGuardiansToTeachers"),
                                                FieldConfiguration.CheckBox("PortalShowRelativesToTeachers"),
                                                FieldConfiguration.CheckBox("PortalShowTeacherInfoToGuardians"),
                                                FieldConfiguration.CheckBox("PortalShowTeacherInfoToStudents"),
                                                FieldConfiguration.CheckBox("PortalShowDOBToGuardiansAndStudents"),
                                                FieldConfiguration.CheckBox("PortalShowDOBToTeachers"),
                                                FieldConfiguration.CheckBox(Sql.Fields.Company.PortalShowHealthInfoToTeachers),
                                                FieldConfiguration.Auto(Sql.Fields.Company.StudentCustomFormShownToTeachers),
                                                FieldConfiguration.Auto(Sql.Fields.Company.StudentCustomFormShownToGuardians),
                                            }
                                        },
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Records Per Page Settings"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        new FieldSetConfiguration
                                        {
                                            // AttendancePageSize is placed here and also on the
                                            // Attendance tab. The red notice repeats the dashboard
                                            // rule: new page sizes take effect only after the
                                            // browser tab is refreshed.
                                            Label = LabelConfiguration.TextOnly("Records Per Page Settings"),
                                            LabelWidth = 100,
                                            Collapsible = true,
                                            Collapsed = false,
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.TemplateField("<p style='font-size: 20px; color: red;'><i class='icon-warning'></i>&nbsp;<strong>Note:</strong> Changes to the Pagination Settings require a refresh of the JalmeVo website. After saving your changes, refresh your browser tab.</p>"),
                                                FieldConfiguration.Auto("RecordsPerPageAssociatesAdvisorsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("AttendancePageSize").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageCompaniesTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageCoursesTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageDonationsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageDonorProfilesTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageEmployeesTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageEnrollmentsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageLeadsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPagePersonTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPagePortalDocumentsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPagePortalEmployeeDirectory").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPagePortalSchoolDirectory").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageStudentTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageSubmittedApplicationsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageSubmittedContractsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageSubmittedEnrollmentAndPeopleFormsCombinedTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageSubmittedEnrollmentFormsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageSubmittedPeopleFormsTable").WithCssClass("tw-width-400"),
                                                FieldConfiguration.Auto("RecordsPerPageTeachersTable").WithCssClass("tw-width-400"),
                                            }
                                        },
                                    }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("School Day Types"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("SchoolDaySchoolDayID"),
                                        FieldConfiguration.Auto("SchoolDayNonSchoolDayWorkDayID"),
                                        FieldConfiguration.Auto("SchoolDayWeekendID"),
                                        FieldConfiguration.Auto("SchoolDayHolidayID"),
                                    }
                                },
                                new TabItemConfiguration 
                                {
                                    Label = LabelConfiguration.TextOnly("Transcripts"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("SchoolIdentification"),
                                        FieldConfiguration.Auto("TranscriptDecimalsCredits"),
                                        FieldConfiguration.Auto("TranscriptDecimalsGPA"),
                                        FieldConfiguration.Auto("TranscriptHonorsSymbol"),
                                        FieldConfiguration.Auto("TranscriptHonorsMessage"),
                                        FieldConfiguration.Auto("TranscriptMessage"),
                                        FieldConfiguration.Auto("TranscriptShowLogo"),
                                        FieldConfiguration.Auto("TranscriptShowNotesFromAdmissionAndEnrollment"),
                                        FieldConfiguration.Auto("CollegeAdmissionGPATitleOnReports"),
                                        FieldConfiguration.Auto("TranscriptVersionToUseInAdmissions"),
                                        FieldConfiguration.Auto("QuickTranscriptStartProgram"),
                                        FieldConfiguration.Auto("QuickTranscriptEndProgram"),
                                        new FieldSetConfiguration
                                        {
                                            Label = LabelConfiguration.TextOnly("XAP Transcript"),
                                            Collapsed = true,
                                            Collapsible = true,
                                            Items = new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.Auto("XAPWeightedCourseIndicator"),
                                                FieldConfiguration.Auto("XAPTransferCourseIndicator"),
                                                FieldConfiguration.Auto("XAPGPALabelA"),
                                                FieldConfiguration.Auto("XAPUseGPAA"),
                                                FieldConfiguration.Auto("XAPGPALabelB"),
                                                FieldConfiguration.Auto("XAPUseGPAB"),
                                            }
                                        }
                                    }
                                },
                                new TabItemConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Volunteers"),
                                    Closable = false,
                                    Padding = 10,
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.Auto("VolunteerYearStart"),
                                        FieldConfiguration.Auto("VolunteerUserAlertsEmailAccountID"),
                                        FieldConfiguration.CheckBox("VolunteerAutoApproveWorkLogs"),
                                        FieldConfiguration.CheckBox("VolunteerSignupUserAlertOnByDefault"),
                                        FieldConfiguration.CheckBox("VolunteersUseOnlyMisc"),
                                    }
                                },
                            }
                        }
                    }
                };

                // The backup tab is always added below, even when this list stays empty. Without a
                // current HttpContext, users get a DB Backup & Restore tab with nothing on it.
                var backupItems = new List<LayoutFieldConfiguration>();

                // HttpContext.Current is null when the form is built outside an ASP.NET request.
                // In that case there is no Request to read the host or locality from, so no backup
                // or restore controls are offered.
                if (HttpContext.Current != null)
                {
                    // Request.IsLocal is true when the request comes from the same machine as the
                    // server. That switches the testing decision below from the URL to the
                    // database connection.
                    bool isLocal = HttpContext.Current.Request.IsLocal;
                    // GetLeftPart(UriPartial.Path) keeps scheme, host, port and path and drops the
                    // query string and fragment. A "testing-" that appears only in a query
                    // parameter therefore does not count.
                    string currentUrl = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Path);

                    // The LatestBackup marker is shown in both branches, so the last backup is
                    // visible whether or not restore is offered.
                    backupItems.Add(FieldConfiguration.TemplateField("{{LatestBackup}}"));

                    // Testing site, or local host on a testing database, can restore; otherwise a live backup is offered.
                    bool canRestore = (!isLocal && currentUrl.Contains("testing-")) || (isLocal && Galsanex.Platform.Application.Data.Connection.IsTestingDatabase());
                    // Remote requests are judged only by their URL: String.Contains is ordinal and
                    // case-sensitive, so "Testing-" does not match. Local requests are judged only
                    // by IsTestingDatabase, so a local request on a database that is not a testing
                    // database gets the live backup button, whatever the URL says. Each request
                    // gets exactly one of restore or live backup, never both.
                    if (canRestore)
                    {
                        // The last-restore marker is shown only where a restore can be started,
                        // next to its button.
                        backupItems.Add(FieldConfiguration.TemplateField("{{LatestRestore}}"));
                        // The button is named by the stored procedure constant it runs, so
                        // renaming that procedure changes which button is placed here.
                        backupItems.Add(FieldConfiguration.Button(Sql.StoredProcedures.Company.RestoreTesting));
                    }
                    else
                    {
                        // A live backup is offered only where restore is not offered.
                        backupItems.Add(FieldConfiguration.Button(Sql.StoredProcedures.Company.BackupLive));
                    }

                    // The one-time backup button depends only on the permission check, not on the
                    // testing decision. An admin can see it next to either restore or live backup.
                    // The same check runs again below for the Urls and Advanced tabs, so it is
                    // evaluated twice per build.
                    if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                    {
                        // Traced through this block: an admin on a testing request gets four items
                        // in order: the {{LatestBackup}} marker, the {{LatestRestore}} marker, the
                        // restore button and this one-time backup button. An admin on a live
                        // request gets three: the marker, the live backup button and this button.
                        // A non-admin on a live request gets only the marker and the live backup
                        // button. Without a current HttpContext, nobody gets any of them.
                        backupItems.Add(FieldConfiguration.Button(Sql.StoredProcedures.Company.BackupOneTime));
                    }
                }

                // The backup tab is appended after every tab declared in the initializer, so it
                // comes after Volunteers. It is added whether or not backupItems has any entries.
                var firstTabSection = form.Items.GetFirstTabs().Items;
                // The initializer declares twenty-one tabs, so this becomes the twenty-second. A
                // user who fails the admin check sees twenty-two tabs, and an admin sees
                // twenty-four. Like most declared tabs, it sets Closable to false and Padding to
                // 10, and it leaves LabelWidth and Size unset.
                firstTabSection.Add(new TabItemConfiguration {
                    Closable = false,
                    Padding = 10,
                    Label = LabelConfiguration.TextOnly("DB Backup & Restore"),
                    Items = backupItems
                });

                // The Urls and Advanced tabs exist only for users who pass this check; other users
                // get a form without them. Their field names stay in DataFields either way.
                if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    // Everything from here to the end of this block runs only for users who pass
                    // the admin check. A setting placed only in advancedFields or only in the Urls
                    // list is therefore out of reach for everyone else, while a setting placed on
                    // a tab in the initializer is shown to every user. The fields are listed in
                    // display order, and AddRange keeps that order in advancedItems. Each of them
                    // also has an entry in DataFields.
                    var advancedItems = new List<LayoutFieldConfiguration>();

                    // Client identifiers, site flags and payment plan policy and notification
                    // settings that only pass the permission check above.
                    // DisableSSOFromAccountOptionsForAll is also editable by every user on the
                    // General tab.
                    var advancedFields = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto(Sql.Fields.Company.JalmeVoClientDomain),
                        FieldConfiguration.Auto(Sql.Fields.Company.JalmeVoClientID),
                        FieldConfiguration.Auto(Sql.Fields.Company.JalmeVoClientNumber),
                        FieldConfiguration.Auto(Sql.Fields.Company.CompanyDomainName),
                        FieldConfiguration.Auto(Sql.Fields.Company.ZendeskOrganizationID),
                        FieldConfiguration.Auto(Sql.Fields.Company.IsTestingSite),
                        FieldConfiguration.Auto(Sql.Fields.Company.EmailForCanvasUserID),
                        FieldConfiguration.Auto(Sql.Fields.Company.EnableTuitionManagement),
                        FieldConfiguration.Auto(Sql.Fields.Company.SchoolType),
                        FieldConfiguration.Auto(Sql.Fields.Company.DisableSSOFromAccountOptionsForAll),
                        FieldConfiguration.Auto(Sql.Fields.Company.MiscellaneousPaymentPlanPolicyID),
                        FieldConfiguration.Auto(Sql.Fields.Company.DisableSSOFromAccountOptionsForAll),
                        FieldConfiguration.Auto(Sql.Fields.Company.PaymentPlanNotificationEmailTemplateID),
                        FieldConfiguration.Auto(Sql.Fields.Company.PaymentPlanNotificationEmailAccountID),
						FieldConfiguration.Auto(Sql.Fields.Company.ParentSquareStaffIdBias),
					};

                    // advancedItems holds exactly the fields above; it becomes the Items of the
                    // Advanced tab below.
                    advancedItems.AddRange(advancedFields);

                    // The eight URL settings are named here through Sql.Fields.Company constants,
                    // while DataFields lists them as literals such as "PortalUrl" and
                    // "LeadPortalUrl", so a rename has to be made in both spellings. They appear
                    // in this order: public website, portal, lead portal, admin, the three signup
                    // URLs, then reset password.
                    var tabSection1 = form.Items.GetFirstTabs().Items;
                    // Appended after the backup tab, so for admins the last three tabs are DB
                    // Backup & Restore, Urls, Advanced, in that order.
                    tabSection1.Add(new TabItemConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Urls"),
                        Closable = false,
                        Padding = 10,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(Sql.Fields.Company.PublicWebsiteUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.PortalUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.LeadPortalUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.AdminUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.SignupUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.SignupWithCodeUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.SignupWithUserSignupIDUrl),
                            FieldConfiguration.Auto(Sql.Fields.Company.ResetPasswordUrl)
                        }
                    });

                    // When this line runs for an admin, the strip already holds the twenty-one
                    // declared tabs, the backup tab and Urls, so Advanced becomes the
                    // twenty-fourth and last tab. The Urls tab writes its list inline, but this
                    // tab takes its items from advancedItems, which was built above from
                    // advancedFields.
                    var tabSection = form.Items.GetFirstTabs().Items;
                    // Added last, after Urls; moving this block above the Urls block swaps the
                    // order of the two tabs.
                    tabSection.Add(new TabItemConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Advanced"),
                        Closable = false,
                        Padding = 10,
                        Items = advancedItems
                    });
                 
                }
               
                // A new form instance is returned on every read, so changes a caller makes to it
                // do not carry over to the next read.
                return form;
            }
        }
    }
}
