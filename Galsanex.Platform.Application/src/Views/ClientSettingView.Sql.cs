/*
 * Holds compile-time string constants, nested by group, whose values repeat their own identifiers.
 * Sql.Fields holds setting names in two groups, Company and PersonAttribute, and
 * Sql.StoredProcedures holds action names in two groups, Company and Person. A reference such as
 * Sql.Fields.Company.PortalUrl is checked by the compiler, but the string it yields must still
 * match the property name by hand. There is no state and no call order. Every member is a const
 * string, so each use is replaced by its value when the using code is compiled, and a changed
 * value reaches other assemblies only after they are rebuilt.
 */
namespace Galsanex.Platform.Application.Views
{
    public partial class ClientSettingView
    {
        /// <summary>
        /// The setting names the client settings form places by constant: each is the name of the
        /// setting's property, the same string the form's DataFields list gives as a literal.
        /// </summary>
        public static class Sql
        {
            /// <summary>
            /// Setting names are split into nested groups, and code reaches each one through its
            /// full path, so the same string could sit in two groups without clashing. Many Company
            /// values equal DataField property names of this partial class, such as
            /// WaitlistedLeadsWidget or HolidayCanadaDayBool. Not every DataField property has a
            /// constant, though: DefaultExtendedCarePaymentPlanPolicy,
            /// EnrollmentCustomFormShownToGuardians and the RecordsPerPage settings have none, so a
            /// lookup by constant covers only the listed names.
            /// </summary>
            public static class Fields
            {
                /// <summary>
                /// Each value is spelled out as a literal rather than produced with nameof, so
                /// renaming a property such as OnHoldLeadsWidgetOrdering does not change the string
                /// here. The identifier and the literal must be edited together, or code using the
                /// constant will name a setting the view no longer has.
                /// </summary>
                public static class Company
                {
                    /// <summary>
                    /// One const declaration lists every Company name, separated by commas and
                    /// ended by a single semicolon, so a new entry needs a comma after the one
                    /// before it. Entries appear in ordinal, case-sensitive order. For example,
                    /// DeclinedPaymentsWidget comes before DeclinedeChecksWidget because uppercase
                    /// 'P' sorts before lowercase 'e', and HolidayMLKBool comes before
                    /// HolidayMemorialDayBool because 'L' sorts before 'e'. Keeping that order puts
                    /// a new name where a reader scanning the list expects it.
                    /// </summary>
                    public const string
                        AdminUrl = "AdminUrl",
                        AdmissionsInquirySectionIsCollapsedByDefault = "AdmissionsInquirySectionIsCollapsedByDefault",
                        AdmissionsInquiryWidgetsOrder = "AdmissionsInquiryWidgetsOrder",
                        AdmissionsInquiryWidgetsSectionTitle = "AdmissionsInquiryWidgetsSectionTitle",
                        AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo = "AlertMeWhenAuthorizeNETFindsASubscriptionMissingInJalmeVo",
                        AllowAssessmentOverride = "AllowAssessmentOverride",
                        AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved = "AllowPortalUsersToSignUpForAnyExtendedCareSessionEvenUnapproved",
                        AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved = "AllowPortalUsersToSignUpForAnyExtendedCareSessionThatIsAutoApproved",
                        ApplicationsShortcutButton = "ApplicationsShortcutButton",
                        CompanyDomainName = "CompanyDomainName",
                        ContractsShortcutButton = "ContractsShortcutButton",
                        CustomLeadsReportWidget1ID = "CustomLeadsReportWidget1ID",
                        CustomLeadsReportWidget2ID = "CustomLeadsReportWidget2ID",
                        CustomLeadsReportWidget3ID = "CustomLeadsReportWidget3ID",
                        CustomLeadsReportWidget4ID = "CustomLeadsReportWidget4ID",
                        DashboardCharts = "DashboardCharts",
                        DeclinedPaymentsWidget = "DeclinedPaymentsWidget",
                        DeclinedeChecksWidget = "DeclinedeChecksWidget",
                        DefaultCampaignForDonationWidgets = "DefaultCampaignForDonationWidgets",
                        DefaultContractFormsSuperTermID = "DefaultContractFormsSuperTermID",
                        DefaultFilterForGradebook = "DefaultFilterForGradebook",
                        DefaultLeadTab = "DefaultLeadTab",
                        DefaultMultiPartFormIDForOutstandingContractFormsWidget = "DefaultMultiPartFormIDForOutstandingContractFormsWidget",
                        DefaultMultiPartFormIDForOutstandingFormsWidget = "DefaultMultiPartFormIDForOutstandingFormsWidget",
                        DefaultNewOrReenrollmentForContracts = "DefaultNewOrReenrollmentForContracts",
                        DefaultOutstandingContractsFormProgramGroupID = "DefaultOutstandingContractsFormProgramGroupID",
                        DefaultTermForEnrollmentCountsWidget = "DefaultTermForEnrollmentCountsWidget",
                        DisableLeadContractPaymentEndUserConfirmationEmail = "DisableLeadContractPaymentEndUserConfirmationEmail",
                        DisableSSOFromAccountOptionsForAll = "DisableSSOFromAccountOptionsForAll",
                        DonationReportsShortcutButton = "DonationReportsShortcutButton",
                        DonationsWidgetsOrder = "DonationsWidgetsOrder",
                        DonationsWidgetsSectionIsCollapsedByDefault = "DonationsWidgetsSectionIsCollapsedByDefault",
                        DonationsWidgetsSectionTitle = "DonationsWidgetsSectionTitle",
                        DonorProfilesShortcutButton = "DonorProfilesShortcutButton",
                        EmailForCanvasUserID = "EmailForCanvasUserID",
                        EnableECheckMultipleEntryVerification = "EnableECheckMultipleEntryVerification",
                        EnableTemporaryAndPermanentExceptionSettingsForVaccines = "EnableTemporaryAndPermanentExceptionSettingsForVaccines",
                        EnableTuitionManagement = "EnableTuitionManagement",
                        EnrollmentWidgetsOrder = "EnrollmentWidgetsOrder",
                        EnrollmentWidgetsSectionIsCollapsedByDefault = "EnrollmentWidgetsSectionIsCollapsedByDefault",
                        EnrollmentWidgetsSectionTitle = "EnrollmentWidgetsSectionTitle",
                        EnrollmentYearForLeadsWidgets = "EnrollmentYearForLeadsWidgets",
                        EnrollmentsShortcutButton = "EnrollmentsShortcutButton",
                        ExtendedCareCalendarShortcutButton = "ExtendedCareCalendarShortcutButton",
                        ExtendedCareWaitlistWidget = "ExtendedCareWaitlistWidget",
                        HandsOnShortcutButton = "HandsOnShortcutButton",
                        HideAllLeadTasks = "HideAllLeadTasks",
                        HolidayCanadaDayBool = "HolidayCanadaDayBool",
                        HolidayChristmasBool = "HolidayChristmasBool",
                        HolidayCivicHolidayBool = "HolidayCivicHolidayBool",
                        HolidayColumbusDayBool = "HolidayColumbusDayBool",
                        HolidayFamilyDayBool = "HolidayFamilyDayBool",
                        HolidayGoodFridayBool = "HolidayGoodFridayBool",
                        HolidayIndependenceDayBool = "HolidayIndependenceDayBool",
                        HolidayLaborDayBool = "HolidayLaborDayBool",
                        HolidayMLKBool = "HolidayMLKBool",
                        HolidayMemorialDayBool = "HolidayMemorialDayBool",
                        HolidayNewYearsBool = "HolidayNewYearsBool",
                        HolidayThanksgivingCANBool = "HolidayThanksgivingCANBool",
                        HolidayThanksgivingUSABool = "HolidayThanksgivingUSABool",
                        HolidayVeteransDayBool = "HolidayVeteransDayBool",
                        HolidayVictoriaDayBool = "HolidayVictoriaDayBool",
                        IsTestingSite = "IsTestingSite",
                        JalmeVoClientDomain = "JalmeVoClientDomain",
                        JalmeVoClientID = "JalmeVoClientID",
                        JalmeVoClientNumber = "JalmeVoClientNumber",
                        LeadContractEmailAlertFrequency = "LeadContractEmailAlertFrequency",
                        LeadPortalUrl = "LeadPortalUrl",
                        LeadsBreakdownWidget = "LeadsBreakdownWidget",
                        LeadsEnrollmentCountsPerProgramWidget = "LeadsEnrollmentCountsPerProgramWidget",
                        LeadsMostRecentNewLeadsWidget = "LeadsMostRecentNewLeadsWidget",
                        LeadsShortcutButton = "LeadsShortcutButton",
                        LeadsTasksDueTodayWidget = "LeadsTasksDueTodayWidget",
                        LeadsTasksDueTodayWidgetMaxSize = "LeadsTasksDueTodayWidgetMaxSize",
                        LeadsTasksDueTodayWidgetOrder = "LeadsTasksDueTodayWidgetOrder",
                        LeadsTasksOverdueWidget = "LeadsTasksOverdueWidget",
                        LeadsTasksOverdueWidgetMaxSize = "LeadsTasksOverdueWidgetMaxSize",
                        LeadsTasksOverdueWidgetOrder = "LeadsTasksOverdueWidgetOrder",
                        LeadsTerminalStatusesWidget = "LeadsTerminalStatusesWidget",
                        LeadsWithIssuesWidget = "LeadsWithIssuesWidget",
                        MiscellaneousPaymentPlanPolicyID = "MiscellaneousPaymentPlanPolicyID",
                        MonthByMonthDonations = "MonthByMonthDonations",
                        NewDonationShortcutButton = "NewDonationShortcutButton",
                        NewLeadShortcutButton = "NewLeadShortcutButton",
                        NumberOfDaysAfterDueDateToHideMPFForm = "NumberOfDaysAfterDueDateToHideMPFForm",
                        NumberOfDaysForStalledLeads = "NumberOfDaysForStalledLeads",
                        NumberOfRecentlyReturnedContractsToDisplay = "NumberOfRecentlyReturnedContractsToDisplay",
                        NumberOfRecentlyReturnedFormsToDisplay = "NumberOfRecentlyReturnedFormsToDisplay",
                        OnHoldLeadsWidget = "OnHoldLeadsWidget",
                        OnHoldLeadsWidgetMaxSize = "OnHoldLeadsWidgetMaxSize",
                        OnHoldLeadsWidgetOrdering = "OnHoldLeadsWidgetOrdering",
                        OrderingForStalledLeads = "OrderingForStalledLeads",
                        OutstandingContractFormsWidget = "OutstandingContractFormsWidget",
                        OutstandingFormsWidget = "OutstandingFormsWidget",
                        ParentSquareHideStaffTitle = "ParentSquareHideStaffTitle",
                        ParentSquareStaffIdBias = "ParentSquareStaffIdBias",
                        PaymentPlanNotificationEmailAccountID = "PaymentPlanNotificationEmailAccountID",
                        PaymentPlanNotificationEmailTemplateID = "PaymentPlanNotificationEmailTemplateID",
                        PaymentsWidgetsOrder = "PaymentsWidgetsOrder",
                        PaymentsWidgetsSectionIsCollapsedByDefault = "PaymentsWidgetsSectionIsCollapsedByDefault",
                        PaymentsWidgetsSectionTitle = "PaymentsWidgetsSectionTitle",
                        PeopleShortcutButton = "PeopleShortcutButton",
                        PortalShowHealthInfoToTeachers = "PortalShowHealthInfoToTeachers",
                        PortalUrl = "PortalUrl",
                        PreviousYearCampaignForDonationWidgets = "PreviousYearCampaignForDonationWidgets",
                        ProjectedRecurs = "ProjectedRecurs",
                        PublicWebsiteUrl = "PublicWebsiteUrl",
                        RecentDonationsWidget = "RecentDonationsWidget",
                        RedirectURLForDonationFormSubmission = "RedirectURLForDonationFormSubmission",
                        RedirectURLForInquiryFormSubmission = "RedirectURLForInquiryFormSubmission",
                        RequireVerificationForOfflineSignaturesForLeadContracts = "RequireVerificationForOfflineSignaturesForLeadContracts",
                        ResetPasswordUrl = "ResetPasswordUrl",
                        RollupMissedPaymentSchedulesInDeposit = "RollupMissedPaymentSchedulesInDeposit",
                        SchoolType = "SchoolType",
                        ShortcutsOrder = "ShortcutsOrder",
                        ShortcutsSectionIsCollapsedByDefault = "ShortcutsSectionIsCollapsedByDefault",
                        ShortcutsSectionTitle = "ShortcutsSectionTitle",
                        ShowLegendForCustomLeadsReportWidget1 = "ShowLegendForCustomLeadsReportWidget1",
                        ShowLegendForCustomLeadsReportWidget2 = "ShowLegendForCustomLeadsReportWidget2",
                        ShowLegendForCustomLeadsReportWidget3 = "ShowLegendForCustomLeadsReportWidget3",
                        ShowLegendForCustomLeadsReportWidget4 = "ShowLegendForCustomLeadsReportWidget4",
                        ShowRecentlyReturnedContracts = "ShowRecentlyReturnedContracts",
                        ShowRecentlyReturnedForms = "ShowRecentlyReturnedForms",
                        SignupUrl = "SignupUrl",
                        SignupWithCodeUrl = "SignupWithCodeUrl",
                        SignupWithUserSignupIDUrl = "SignupWithUserSignupIDUrl",
                        StalledLeadsMaxNumber = "StalledLeadsMaxNumber",
                        StalledLeadsWidgets = "StalledLeadsWidgets",
                        StudentCustomFormShownToGuardians = "StudentCustomFormShownToGuardians",
                        StudentCustomFormShownToTeachers = "StudentCustomFormShownToTeachers",
                        StudentEnrollmentCountsPerProgramWidget = "StudentEnrollmentCountsPerProgramWidget",
                        StudentsEnrolledWithAttritionsWidget = "StudentsEnrolledWithAttritionsWidget",
                        StudentsShortcutButton = "StudentsShortcutButton",
                        SubmittedFormsShortcutButton = "SubmittedFormsShortcutButton",
                        UnresolvedTransactionsWidget = "UnresolvedTransactionsWidget",
                        UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget = "UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget",
                        UseLeadsForReenrollment = "UseLeadsForReenrollment",
                        WaitlistedLeadsWidget = "WaitlistedLeadsWidget",
                        WaitlistedLeadsWidgetMaxSize = "WaitlistedLeadsWidgetMaxSize",
                        WaitlistedLeadsWidgetOrdering = "WaitlistedLeadsWidgetOrdering",
                        YearOverYearDonations = "YearOverYearDonations",
                        ZendeskOrganizationID = "ZendeskOrganizationID";
                }

                /// <summary>
                /// Holds setting names outside the Company group. Code must reach them as
                /// Sql.Fields.PersonAttribute members, so moving a name to another group breaks
                /// each reference at compile time instead of silently changing what it points to.
                /// </summary>
                public static class PersonAttribute
                {
                    /// <summary>
                    /// Follows the same pattern as the Company list: one declaration whose values
                    /// equal their identifiers, so a rename must change both spellings.
                    /// </summary>
                    public const string
                        StudentIdentificationAutoGenerate = "StudentIdentificationAutoGenerate",
                        StudentIdentificationNextNumber = "StudentIdentificationNextNumber";
                }
            }

            /// <summary>
            /// The actions the form's buttons run, named by the property that holds each action.
            /// </summary>
            public static class StoredProcedures
            {
                /// <summary>
                /// Uses the same Company label as the group under Fields, but the two are unrelated
                /// nested types. Sql.Fields.Company and Sql.StoredProcedures.Company must each be
                /// qualified in full, and importing one does not bring in the other's members.
                /// </summary>
                public static class Company
                {
                    /// <summary>
                    /// Three action names in one declaration, with values equal to their
                    /// identifiers. None of them equals a name in the Fields groups, so an action
                    /// name and a setting name cannot be mixed up by value. IsTestingSite is a
                    /// separate setting name under Fields.Company, and these constants do not link
                    /// it to RestoreTesting.
                    /// </summary>
                    public const string
                        BackupLive = "BackupLive",
                        BackupOneTime = "BackupOneTime",
                        RestoreTesting = "RestoreTesting";
                }

                /// <summary>
                /// This group is distinct from Fields.PersonAttribute, and the class names differ,
                /// so a reference must use the exact path for the kind of name it needs.
                /// </summary>
                public static class Person
                {
                    /// <summary>
                    /// The holiday settings, such as HolidayChristmasBool, are names under
                    /// Fields.Company rather than under Person. These constants tie
                    /// ReconcileHolidays to none of them, so renaming a holiday setting leaves this
                    /// value unchanged.
                    /// </summary>
                    public const string
                        ReconcileHolidays = "ReconcileHolidays";
                }
            }
        }
    }
}
