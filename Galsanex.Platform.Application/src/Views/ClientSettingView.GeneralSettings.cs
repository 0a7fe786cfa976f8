/*
 * Declares one part of the partial ClientSettingView, a ViewConfiguration that holds client-wide
 * settings as public properties described by attributes such as DataField, NiceName, PicklistField
 * and DoNotEncode. Every setting is a plain auto-property with no validation, defaulting or
 * cross-field logic of its own. Anything that builds a form from this view or stores it has to go
 * through the attributes: NiceName carries a label and sometimes a help text, and PicklistField
 * names the picklist type that supplies the choices. HeaderTemplate is the one computed member and
 * returns fixed markup. The properties cover invoicing, terms and academic years, email accounts,
 * company details, transcripts, donations, custom forms, URLs, portal switches and shortcut
 * buttons.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;

namespace Galsanex.Platform.Application.Views
{
    public partial class ClientSettingView : ViewConfiguration
    {
        /// <summary>
        /// The zone is kept as a plain string. AllowNew = false is set on the picklist, but nothing
        /// in this class checks that the stored string matches an entry of TimeZonePickList.
        /// </summary>
        [DataField]
		[NiceName("Calendar Time Zone")]
        [PicklistField(PicklistName = typeof(TimeZonePickList),AllowNew = false)]
        public string TimeZone { get; set; }

        /// <summary>
        /// Nullable, so having no header template is a valid state. RecordToPicklist mode with
        /// OperatingOnType = typeof(Template) names Template as the record type whose Guid is
        /// stored here.
        /// </summary>
        [DataField, DoNotEncode, NiceName("Custom Invoice Header Template"), PicklistField(PicklistName = typeof(InvoicesTemplatePickList), AllowNew = false, Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(Template))]
        public Guid? InvoiceHeaderTemplateID { get; set; }

        /// <summary>
        /// A plain int that defaults to 0 and is never incremented or range-checked in this class.
        /// It changes only through its setter, so anything that issues invoice numbers has to write
        /// the new value back itself.
        /// </summary>
        [DataField, DoNotEncode, NiceName("Next Invoice Number")]
        public int NextInvoiceNumber { get; set; }

        /// <summary>
        /// Unset means null. This class never combines the prefix with NextInvoiceNumber.
        /// </summary>
        [DataField, DoNotEncode, NiceName("Invoice Number Prefix Characters")]
        public string InvoiceNumberPrefix { get; set; }

        /// <summary>
        /// Uses the nested MetaDataGroup.MetaDataGroupPickList, not the SystemMetaDataGroupPickList
        /// that the custom-form fields further down use, so the two kinds of setting offer
        /// different sets of groups.
        /// </summary>
        [DataField, NiceName("Inquiry Reports MetaDataGroup"), PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), AllowNew = false, Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup))]
        public Guid? InquiryMetaDataGroupID { get; set; }

        /// <summary>
        /// The term picklist is applied as its own attribute, Term.TermPickList, and not through
        /// PicklistField. WorkingTerm uses the same attribute, and nothing here keeps the two terms
        /// equal or related.
        /// </summary>
        [DataField, NiceName("Current Term"), Term.TermPickList]
        public Guid? CurrentTerm { get; set; }

        /// <summary>
        /// DisableFinder is set, but Mode and OperatingOnType are not, unlike PortalSuperTermID,
        /// which names SuperTerm as its record type.
        /// </summary>
        [DataField, NiceName("Current Academic Year"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        public Guid? CurrentSuperTerm { get; set; }

        /// <summary>
        /// Each integration (SchoolMessenger, ParentSquare, Office365) has its own academic-year
        /// field, separate from CurrentSuperTerm. A null here means no year was chosen, and this
        /// class does not fall back to any other year.
        /// </summary>
        [DataField,NiceName("Academic Year for SchoolMessenger"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        public Guid? SchoolMessengerSuperTermID { get; set; }

        [DataField,NiceName("Academic Year for ParentSquare"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        public Guid? ParentSquareSuperTermID { get; set; }

        [DataField,NiceName("Academic Year for Office365"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true)]
        public Guid? Office365SuperTermID { get; set; }

        /// <summary>
        /// A non-nullable bool, so an unset value reads as false.
        /// </summary>
        [DataField, NiceName("Office365 Include Programs as Courses")]
        public bool Office365IncludeProgramsAsCourses { get; set; }

        [DataField, NiceName("ParentSquare Include Programs as Courses")]
        public bool ParentSquareIncludeProgramsAsCourses { get; set; }

        [DataField, NiceName("Working Term"), Term.TermPickList]
        public Guid? WorkingTerm { get; set; }

        /// <summary>
        /// JITDisplayPropertyName refers to GuestPersonTitle by a string literal. If either
        /// property is renamed, the string must be changed too, because the compiler will not catch
        /// the mismatch. Unlike the other pickers, this one uses Local mode.
        /// </summary>
        [DataField, NiceName("Guest Person"), PicklistField(DisableFinder = true, EmptyText = "Start Typing Person's Name", PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.Local, JITDisplayPropertyName = "GuestPersonTitle")]
        public Guid? GuestPersonID { get; set; }
        /// <summary>
        /// Saved as its own data field. Nothing in this class updates it when GuestPersonID
        /// changes.
        /// </summary>
        [DataField, DoNotEncode]
        public string GuestPersonTitle { get; set; }

        /// <summary>
        /// AllowBlank = true lets the picker be left empty, which matches the nullable Guid.
        /// </summary>
        [DataField, NiceName("End-User Notification Email Account"), PicklistField(PicklistName = typeof(AllEmailAccountsPickList), AllowNew = false, Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(EmailAccount), AllowBlank = true)]
        public Guid? EndUserNotificationEmailAccountID { get; set; }

        /// <summary>
        /// The fallback to EndUserNotificationEmailAccountID that the label describes is not
        /// applied in this class. A null stored here stays null, so any code that sends mail has to
        /// do the substitution itself.
        /// </summary>
        [DataField, NiceName("End-User Development Notification Email Account (If empty End-User Notification Email Account will be used)", "This is the email account that will be used whenever an email is sent for any confirmation purposes from a donation template as well as any emails sent from the 'Log Hands-On Donation Payments' tool."), PicklistField(PicklistName = typeof(AllEmailAccountsPickList), AllowNew = false, Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(EmailAccount), AllowBlank = true)]
        public Guid? EndUserDonationNotificationEmailAccountID { get; set; }

        /// <summary>
        /// The company contact fields are all plain strings marked DoNotEncode, and none of them is
        /// checked for format.
        /// </summary>
        [DataField, NiceName("Your Company Name"), DoNotEncode]
        public string CompanyName { get; set; }

        [DataField, NiceName("Address Line 1"), DoNotEncode]
        public string CompanyAddress1 { get; set; }

        [DataField, NiceName("Address Line 2"), DoNotEncode]
        public string CompanyAddress2 { get; set; }

        [DataField, NiceName("City"), DoNotEncode]
        public string CompanyCity { get; set; }

        /// <summary>
        /// DynamicPropertyName = "CompanyCountry" refers to the country property below by name, so
        /// the region picklist is linked to that field through a string. Renaming CompanyCountry
        /// requires changing this string as well.
        /// </summary>
        [DataField, NiceName("State"), PicklistField(PicklistName = typeof(WorldRegionPickList), DynamicPropertyName = "CompanyCountry", Mode = PicklistMode.RecordToPicklist), DoNotEncode]
        public string CompanyState { get; set; }

        [DataField, NiceName("Zip code"), DoNotEncode]
        public string CompanyZipCode { get; set; }

        /// <summary>
        /// CompanyState refers to this property by name, so renaming it affects the State picker.
        /// </summary>
        [DataField, NiceName("Country"), PicklistField(PicklistName = typeof(WorldCountryPickList), Mode = PicklistMode.RecordToPicklist), DoNotEncode]
        public string CompanyCountry { get; set; }

        [DataField, NiceName("Phone Number"), DoNotEncode]
        public string CompanyPhone { get; set; }

        [DataField, NiceName("Email Address"), DoNotEncode]
        public string CompanyEmailAddress { get; set; }

        /// <summary>
        /// The setter accepts any int, including zero or negative values, and this class applies no
        /// bounds.
        /// </summary>
        [DataField, NiceName("Payment Due Reminder Days", "This is the number of days in the future (counting from today) when JalmeVo will begin displaying payments due. For example, if you enter '14' in this field, then JalmeVo will begin displaying all unpaid payments due before 14 days from now. If a payment is due 20 days from now, it will not be displayed yet.")]
        public int PaymentReminderDays { get; set; }

        /// <summary>
        /// Both decimal-place counts are plain ints with no clamp. Whatever formats credits or GPA
        /// receives the value unchanged.
        /// </summary>
        [DataField, NiceName("Decimal Places for Credits Earned")]
        public int TranscriptDecimalsCredits { get; set; }

        [DataField, NiceName("Decimal Places for GPA")]
        public int TranscriptDecimalsGPA { get; set; }

        [DataField, NiceName("Honors Symbol"), DoNotEncode]
        public string TranscriptHonorsSymbol { get; set; }

        [DataField, NiceName("Honors Message"), DoNotEncode]
        public string TranscriptHonorsMessage { get; set; }

        /// <summary>
        /// IsTextArea marks this as a multi-line text field.
        /// </summary>
        [DataField, NiceName("Transcript Message"), DoNotEncode, IsTextArea]
        public string TranscriptMessage { get; set; }

        /// <summary>
        /// Also a multi-line text field that is not encoded.
        /// </summary>
        [DataField, NiceName("Transcript Message"), DoNotEncode, IsTextArea]
        public string AttendanceExplainText { get; set; }

        [DataField, NiceName("Show Logo by Default")]
        public bool TranscriptShowLogo { get; set; }

        [DataField, NiceName("Show Admission and Enrollment Notes")]
        public bool TranscriptShowNotesFromAdmissionAndEnrollment { get; set; }

        /// <summary>
        /// The picklist is applied as its own attribute, TranscriptVersionsPickList, and the chosen
        /// version is stored as a string.
        /// </summary>
        [DataField, NiceName("Version When Run from Admission Record"), TranscriptVersionsPickList, DoNotEncode]
        public string TranscriptVersionToUseInAdmissions { get; set; }

        /// <summary>
        /// Start and end programs are independent nullable Guids. Nothing here checks that both are
        /// set or that they come in any order.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(Program)), NiceName("Quick Transcript: Start Program")]
        public Guid? QuickTranscriptStartProgram { get; set; }

        [DataField, PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(Program)), NiceName("Quick Transcript: End Program")]
        public Guid? QuickTranscriptEndProgram { get; set; }

        /// <summary>
        /// A non-nullable Guid, unlike most picklist-backed IDs in this class, so it can never be
        /// null. Code that reads it cannot use null to tell whether a template was chosen. The same
        /// holds for the two campaign fields and the public template below.
        /// </summary>
        [DataField, NiceName("Default Donation Template for Internal Form", "This is the template that determines how the internal donation form in the Admin behaves. The template you select here governs all the settings for the donation form you will use as an admin when you add a new donation to your records."), PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(DonationTemplate))]
        public Guid DefaultDonationTemplateID { get; set; }

        /// <summary>
        /// The current and previous-year campaign fields are separate. Nothing in this class stops
        /// both from naming the same campaign.
        /// </summary>
        [DataField, NiceName("Current Donation Campaign For Donation Widgets", "This sets the CURRENT (i.e., current year) campaign to display by default on the dashboard donation widgets."), PicklistField(PicklistName = typeof(DonationCampaignsNoANYPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(DonationCampaign))]
        public Guid DefaultCampaignForDonationWidgets { get; set; }

        [DataField, NiceName("Previous Year's Donation Campaign For Donation Widgets", "This sets what PREVIOUS (e.g., previous year) campaign to display by default on the dashboard donation widgets."), PicklistField(PicklistName = typeof(DonationCampaignsNoANYPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(DonationCampaign))]
        public Guid PreviousYearCampaignForDonationWidgets { get; set; }

        [DataField, NiceName("Default Donation Template for Donation Form in Portal", "This is the template that determines how the public donation form in the portal behaves. The template you select here governs all the settings for the donation form in the portal. Additionally, if the URL you use when you embed a donation form on your website is incorrect, the embedded form will also default to whatever you select here."), PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(DonationTemplate))]
        public Guid DefaultPublicDonationTemplateID { get; set; }

        /// <summary>
        /// Stored as a string chosen from TruancyRuleImportanceOrderPickList. This class does not
        /// parse or order anything from it.
        /// </summary>
        [DataField, NiceName("Truancy Rule Importance Order"), TruancyRuleImportanceOrderPickList, DoNotEncode]
        public string TruancyRuleImportanceOrder { get; set; }

        /// <summary>
        /// A string chosen from AttendanceTakenForPickList, with no check that it matches a listed
        /// value.
        /// </summary>
        [DataField, NiceName("Attendance Taken For"), AttendanceTakenForPickList, DoNotEncode]
        public string AttendanceTakenFor { get; set; }

        /// <summary>
        /// The month and day are kept as a string marked ManagedDate, not as a DateTime. No parsing
        /// happens here, so the format depends entirely on what writes the value.
        /// </summary>
        [DataField]
        [NiceName("The Month and Day the Current Fiscal Year Starts On")]
        [Common.Lib.Application.ManagedDate]
        [DoNotEncode]
        public string FiscalYearStart { get; set; }

        /// <summary>
        /// Follows the same string-plus-ManagedDate pattern as FiscalYearStart and is independent
        /// of it.
        /// </summary>
        [DataField]
        [NiceName("The Month and Day Volunteer Year Starts On")]
        [Common.Lib.Application.ManagedDate]
        [DoNotEncode]
        public string VolunteerYearStart { get; set; }

        /// <summary>
        /// Marked TemplateField instead of DataField, and has no setter, so no value can be
        /// assigned to it.
        /// </summary>
        [TemplateField]
        public string HeaderTemplate
        {
            get
            {
                // Returns the same literal markup, inline styles included, on every call.
                return "<div style='height: 60px;padding:20px 10px 0 15px;'>These are Client Settings.</div>";
            }
        }

        /// <summary>
        /// Ten custom-form fields follow, one for each kind of record, and all of them draw from
        /// SystemMetaDataGroupPickList with MetaDataGroup as the record type. Each is nullable and
        /// independent of the others.
        /// </summary>
        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Person Custom Form")]
        public Guid? PersonSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Student Custom Form")]
        public Guid? StudentSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Alumnus Custom Form")]
        public Guid? AlumnusSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Enrollment Custom Form")]
        public Guid? EnrollmentSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Employee Custom Form")]
        public Guid? EmployeeSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Health Info Custom Form")]
        public Guid? HealthInfoSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Donor Profile Custom Form")]
        public Guid? DonorProfileSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Teacher Custom Form")]
        public Guid? TeacherSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Volunteer Custom Form")]
        public Guid? VolunteerSystemMetaDataGroupID { get; set; }

        [DataField, PicklistField(PicklistName = typeof(SystemMetaDataGroupPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(MetaDataGroup)), NiceName("Company Custom Form")]
        public Guid? CompanySystemMetaDataGroupID { get; set; }

        /// <summary>
        /// The URL fields are plain strings. They are not validated, trimmed or normalized, so
        /// trailing slashes and schemes are kept exactly as entered.
        /// </summary>
        [DataField, NiceName("Portal Url"), DoNotEncode]
        public string PortalUrl { get; set; }

        [DataField, NiceName("Admin Url"), DoNotEncode]
        public string AdminUrl { get; set; }

        [DataField, NiceName("Signup Url"), DoNotEncode]
        public string SignupUrl { get; set; }

        [DataField, NiceName("Public Website Url"), DoNotEncode]
        public string PublicWebsiteUrl { get; set; }

        [DataField, NiceName("Signup with Code Url"), DoNotEncode]
        public string SignupWithCodeUrl { get; set; }

        [DataField, NiceName("Signup with UserSignupID Url"), DoNotEncode]
        public string SignupWithUserSignupIDUrl { get; set; }

        [DataField, NiceName("Reset Password Url"), DoNotEncode]
        public string ResetPasswordUrl { get; set; }

        /// <summary>
        /// The two snapshot switches are non-nullable bools that default to false, unlike the
        /// nullable portal switches that follow.
        /// </summary>
        [DataField, NiceName("Show Snapshots in Parent/Guardian Portal")]
        public bool PortalGuardianProgressActive { get; set; }

        [DataField, NiceName("Show Snapshots in Student Portal")]
        public bool PortalStudentProgressActive { get; set; }

        /// <summary>
        /// The portal switches from here on are bool?, so each one has three states. Null is
        /// different from false, and every reader has to decide how to treat an unset switch.
        /// </summary>
        [DataField, NiceName("Guardian Portal Active?")]
        public bool? PortalGuardianActive { get; set; }

        [DataField, NiceName("Employee Portal Active?")]
        public bool? PortalEmployeeActive { get; set; }

        [DataField, NiceName("Associate Portal Active?")]
        public bool? PortalAssociateActive { get; set; }

        [DataField, NiceName("Teacher Portal Active?")]
        public bool? PortalTeacherActive { get; set; }

        [DataField, NiceName("Student Portal Active?")]
        public bool? PortalStudentActive { get; set; }

        [DataField, NiceName("Donor Portal Active?")]
        public bool? PortalDonorActive { get; set; }

        [DataField, NiceName("Make Donation Portal Active?")]
        public bool? PortalMakeDonationActive { get; set; }

        [DataField, NiceName("My Account Active?")]
        public bool? PortalMyAccountActive { get; set; }

        [DataField, NiceName("Documents Active?")]
        public bool? PortalDocumentsActive { get; set; }

        [DataField, NiceName("Event Calendar Active?")]
        public bool? PortalCalendarActive { get; set; }

        [DataField, NiceName("Student Calendars Active?")]
        public bool? PortalStudentCalendarsActive { get; set; }

        [DataField, NiceName("Show Assignment Calendar in Student Portal")]
        public bool? PortalStudentCourseCalendarActive { get; set; }

        [DataField, NiceName("Make School Directory Active?")]
        public bool? PortalSchoolDirectoryActive { get; set; }

        /// <summary>
        /// A plain string that may be null, unlike the nullable switches around it.
        /// </summary>
        [DataField, NiceName("School Directory Custom Title")]
        public string PortalSchoolDirectoryTitle { get; set; }

        [DataField, NiceName("Make Student List Active?")]
        public bool? PortalStudentListActive { get; set; }

        [DataField, NiceName("Make Gradebook Tools Active in Teacher Portal?")]
        public bool? PortalTeacherGradebookActive { get; set; }

        /// <summary>
        /// Marked DoNotEncode and unrelated to PortalSchoolDirectoryTitle; the two titles are
        /// stored separately.
        /// </summary>
        [DataField, NiceName("Directory Tab Name"), DoNotEncode]
        public string PortalDirectoryName { get; set; }

        /// <summary>
        /// A nullable bool, so an unset value is different from an explicit false.
        /// </summary>
        [DataField, NiceName("Close Workflow When Enter Next")]
        public bool? WorkflowCloseOnNext { get; set; }

        /// <summary>
        /// Unlike CurrentSuperTerm, this field sets RecordToPicklist mode and SuperTerm as its
        /// record type.
        /// </summary>
        [DataField, NiceName("Academic Year for Display in Portals"), PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), DisableFinder = true, Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(SuperTerm))]
        public Guid? PortalSuperTermID { get; set; }
        
        /// <summary>
        /// The guardian and employee document tags are separate nullable Guids drawn from
        /// TagIDPickList. Either one may be unset while the other is set.
        /// </summary>
        [DataField, NiceName("Documents Tagged Show for Guardians in Portal"), PicklistField(PicklistName = typeof(TagIDPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(Tag))]
        public Guid? PortalGuardianDocumentsTagID { get; set; }

        [DataField, NiceName("Documents Tagged Show for Employees in Portal"), PicklistField(PicklistName = typeof(TagIDPickList), Mode = PicklistMode.RecordToPicklist, OperatingOnType = typeof(Tag))]
        public Guid? PortalEmployeeDocumentsTagID { get; set; }

        /// <summary>
        /// Nine shortcut-button switches follow, each a nullable bool, so an unset switch is
        /// different from one turned off.
        /// </summary>
        [DataField, NiceName("Show 'People' Shortcut?")]
        public bool? PeopleShortcutButton { get; set; }

        [DataField, NiceName("Show 'Student' Shortcut?")]
        public bool? StudentsShortcutButton { get; set; }

        [DataField, NiceName("Show 'Enrollments' Shortcut?")]
        public bool? EnrollmentsShortcutButton { get; set; }

        [DataField, NiceName("Show 'Extended Care' Shortcut?")]
        public bool? ExtendedCareCalendarShortcutButton { get; set; }

        [DataField, NiceName("Show 'Leads' Shortcut?")]
        public bool? LeadsShortcutButton { get; set; }

        [DataField, NiceName("Show 'New Lead' Shortcut?")]
        public bool? NewLeadShortcutButton { get; set; }

        [DataField, NiceName("Show 'Donor Profiles' Shortcut?")]
        public bool? DonorProfilesShortcutButton { get; set; }

        [DataField, NiceName("Show 'New Donation' Shortcut?")]
        public bool? NewDonationShortcutButton { get; set; }

        /// <summary>
        /// The last shortcut switch, which follows the same three-state nullable pattern as the
        /// rest.
        /// </summary>
        [DataField, NiceName("Show 'Donation Reports' Shortcut?")]
        public bool? DonationReportsShortcutButton { get; set; }
    }
}
