/*
 * Declares the health, portal, inquiry, donation, grading, identity and leads-widget settings that
 * a client's settings view carries, as one part of the partial ClientSettingView built on
 * ViewConfiguration. Each setting is a plain auto-property with no logic of its own. Every
 * property carries DataField and NiceName, and several also carry PicklistField, which ties an
 * ID-valued setting to a pick list type and its finder. No member reads or writes another, so no
 * call order is needed. Unset properties keep C# defaults: flags are false, counts and numbers are
 * 0, and string, Guid? and bool? settings are null.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class ClientSettingView : ViewConfiguration
    {
        /// <summary>
        /// The health settings run from here through the vaccinations flag. All of them are
        /// independent properties, so turning one on neither sets nor checks any other.
        /// </summary>
        [DataField, NiceName("Track Blood Type in Health Info")]
        public bool HealthInfoTrackBloodType { get; set; }

        /// <summary>
        /// A plain int with no range check in this declaration, so zero (the value on a new
        /// instance) and negative numbers can both be stored. Any minimum or maximum has to be
        /// applied by the code that reads the count.
        /// </summary>
        [DataField, NiceName("Number of Emergency Contacts Required in Portals and MPFs")]
        public int EmergencyContactsRequired { get; set; }

        /// <summary>
        /// The physician, dentist and hospital counts follow the same pattern as the emergency
        /// contact count. Each is a separate int, and each defaults to 0 on a new instance.
        /// </summary>
        [DataField, NiceName("Number of Physicians Required in Health Care Providers in MPFs")]
        public int HealthCareProvidersPhysicianRequired { get; set; }

        [DataField, NiceName("Number of Dentists Required in Health Care Providers in MPFs")]
        public int HealthCareProvidersDentistsRequired { get; set; }

        [DataField, NiceName("Number of Hospitals Required in Health Care Providers in MPFs")]
        public int HealthCareProvidersHospitalsRequired { get; set; }

        /// <summary>
        /// Nothing here links the three provider counts above to this flag. A count can therefore
        /// hold a nonzero value while this flag is false, and code that uses the counts should
        /// decide how to treat that combination.
        /// </summary>
        [DataField, NiceName("Use the Health Care Providers Sub-System")]
        public bool HealthCareProvidersUsedByClient { get; set; }

        /// <summary>
        /// Each of these sub-system switches is a separate bool, so any mix of the four can be on
        /// at once. The identifiers are used exactly as spelled, and any code that binds to them by
        /// name must use the same spelling.
        /// </summary>
        [DataField, NiceName("Use the Health Allergies and Conditions Sub-System")]
        public bool HealthConditionsUsedByCient { get; set; }

        [DataField, NiceName("Use the Health Medications Sub-System")]
        public bool HealthMedicationsUsedByCient { get; set; }

        [DataField, NiceName("Use the Health Permissions Sub-System")]
        public bool HealthPermissionsUsedByCient { get; set; }

        [DataField, NiceName("Use the Health Vaccinations Sub-System")]
        public bool HealthVaccinationsUsedByCient { get; set; }

        /// <summary>
        /// A free-text string that is null until assigned. It is the first property here marked
        /// DoNotEncode, a marker that recurs on the URL and client identity settings further down.
        /// </summary>
        [DataField, NiceName("School ID for Reports"), DoNotEncode]
        public string SchoolIdentification { get; set; }

        [DataField, NiceName("Allow Anonymous User Signups", "This option allows people to create their own user accounts for the system without requiring a signup invitation to be sent to them. This is very helpful if you want to allow people (who are not currently in your database) to fill out inquiry or application forms and create an account to keep track of the inquiry/application they submitted.")]
        public bool AllowAnonymousUserSignup { get; set; }

        /// <summary>
        /// Stored as a plain string. Nothing in this declaration checks that the value is a
        /// well-formed URL.
        /// </summary>
        [DataField, NiceName("Lead Portal Url"), DoNotEncode]
        public string LeadPortalUrl { get; set; }

        /// <summary>
        /// SelectIdOnly on a Guid? property means only the chosen item's ID is kept here, and null
        /// means nothing has been picked. In FinderEditMapJSON the key repeats this property's own
        /// name and the value names the Template property it maps to. FinderNewReturnPropertyName
        /// names that same TemplateID. Because the map is a string literal, renaming this property
        /// without editing the key leaves the mapping pointing at a name the compiler never checks.
        /// </summary>
        [DataField, NiceName("Portal Signup Link Template"),
         PicklistField(
             PicklistName = typeof(PersonUserCodesTemplatePickList),
             Mode = PicklistMode.SelectIdOnly,
             OperatingOnType = typeof(Template),
             FinderEditMapJSON = "{ \"PortalSignupLinkTemplateID\": \"TemplateID\"}",
             FinderNewReturnPropertyName = "TemplateID")]
        public Guid? PortalSignupLinkTemplateID { get; set; }

        /// <summary>
        /// This is the same picker setup as the portal signup template, differing only in the JSON
        /// key. That key has to stay equal to this property's name for the mapping to line up.
        /// </summary>
        [DataField, NiceName("Lead Signup Link Template"),
         PicklistField(
             PicklistName = typeof(PersonUserCodesTemplatePickList),
             Mode = PicklistMode.SelectIdOnly,
             OperatingOnType = typeof(Template),
             FinderEditMapJSON = "{ \"LeadSignupLinkTemplateID\": \"TemplateID\"}",
             FinderNewReturnPropertyName = "TemplateID")]
        public Guid? LeadSignupLinkTemplateID { get; set; }

        /// <summary>
        /// The two admissions flags are independent, so the child-inquiry and self-inquiry options
        /// can be enabled separately. Their help texts contain inline HTML emphasis tags, which
        /// must stay balanced when the text is edited.
        /// </summary>
        [DataField, NiceName("Allow users (e.g., parents) to submit inquiries & applications for new students (e.g., second child) from the portal", "If you have enabled the Admissions tab in the portal, you have the option to allow users to submit new inquiries and applications directly from the admissions tab in the portal. The setting here enables users to submit new inquiries for <strong>their children</strong>, which may be especially useful for parents who already have one child enrolled in the school and want to begin the admissions process for another child. If this option is disabled, parents may not submit new inquiries for their children via the portal. However, they may still do so from the public inquiry form.")]
        public bool PortalAllowAddInquiry { get; set; }

        [DataField, NiceName("Allow users (e.g., prospective students) to submit applications for themselves from the portal", "If you have enabled the Admissions tab in the portal, you have the option to allow users to submit new inquiries and applications directly from the admissions tab in the portal. The setting here enables users to submit new inquiries for <strong>themselves</strong>, which may be especially useful for older students and adults who may already be enrolled in one program at your institution and wish to inquire about another program. If this option is disabled, users may not submit new self-applicant inquiries for themselves via the portal. However, they may still do so from the self-applicant public inquiry form.")]
        public bool PortalAllowAddSelfInquiry { get; set; }

        /// <summary>
        /// This flag and the email requirement below are separate bools for the public inquiry
        /// form. Turning off the address fields has no effect on the email requirement.
        /// </summary>
        [DataField, NiceName("Display mailing address fields on the public inquiry form", "If you want to encourage people who fill out the public inquiry form to provide a mailing address for contact purposes, you may enable this option. If you prefer to keep the form short and collect the mailing address later, you may uncheck this option to disable the address fields on inquiry form.")]
        public bool InquiryShowAddresses { get; set; }

        [DataField, NiceName("Require an email address on the public inquiry form (recommended)", "Enable this option if you would like to require users to provide an email address to ensure you are able to contact them after they submit an inquiry form. If this option is disabled, user may still provide an email address but it is not required so you run the risk of receiving an inquiry with an email address.")]
        public bool InquiryRequireEmailAddress { get; set; }

        /// <summary>
        /// Four independent picture flags follow. Two cover the admin lead and person quick views,
        /// and two cover the portal, one for students and parents and one for teachers, associates
        /// and employees.
        /// </summary>
        [DataField, NiceName("Admin: Show Picture in Lead Quick View")]
        public bool PictureShowLeadInAdminQuickView { get; set; }

        [DataField, NiceName("Admin: Show Picture in Person Quick View")]
        public bool PictureShowPersonInAdminQuickView { get; set; }

        [DataField, NiceName("Portal: Show Pictures to Students and Parents")]
        public bool PictureShowToParentsAndStudentsInPortalQuickView { get; set; }

        [DataField, NiceName("Portal: Show Pictures to Teachers, Associates, and Employees")]
        public bool PictureShowToTeachersAssociatesEmployeesInPortalQuickView { get; set; }

        /// <summary>
        /// The pick list type is nested in DistributionList. No finder properties are set on this
        /// picker, unlike the template pickers. A null value means no list has been chosen.
        /// </summary>
        [DataField, 
            PicklistField(PicklistName = typeof(DistributionList.DistributionListPickList), Mode = PicklistMode.SelectIdOnly),
            NiceName("Send General Alerts to this Distribution List")]
        public Guid? GeneralAlertsDistributionListID { get; set; }

        /// <summary>
        /// A new instance starts with this flag false, which under the help text's wording means
        /// notes default to being visible only to their author.
        /// </summary>
        [DataField, NiceName("Notes Viewable By All Admins By Default", "When this option is checked, all notes entered into the system by admins will be viewable to all other admins by default. If you uncheck this box, then when a note is entered into the system, by default it will be viewable only to the admin who created the note; it will be hidden from all other admins.")]
        public bool NotesDefaultToPublic { get; set; }

        /// <summary>
        /// This is the only picklist-backed setting here that is stored as a string rather than a
        /// Guid?. It is also the only one that sets DisableFinder, so it offers selection from the
        /// pick list without the finder actions.
        /// </summary>
        [PicklistField(
             PicklistName = typeof(LeadSourcePickList),
             DisableFinder = true,
             Mode = PicklistMode.SelectIdOnly), 
        DataField, NiceName("Public inquiry form Lead Source default value", "In JalmeVo, you are able to track whether the lead came from (A) someone who submitted an inquiry form on their own via the public inquiry form or (B) from a lead entered in by a staff member using the internal inquiry form. Use this field to select how leads created by someone on their own via the public inquiry form should be identified.")]
        public string PublicInquiryLeadSource { get; set; }

        /// <summary>
        /// NEWINTRO and EDITINTRO are the finder commands for this picker. The help-us-cover
        /// template further down uses the same pair. The JSON key again has to match this
        /// property's name.
        /// </summary>
        [PicklistField(
             PicklistName = typeof(InquiriesTemplatePickList), 
             FinderNewCommand = "NEWINTRO",
             FinderEditCommand = "EDITINTRO",
             Mode = PicklistMode.SelectIdOnly,
             FinderNewReturnPropertyName = "TemplateID",
             FinderEditMapJSON = "{\"PublicInquiryIntroTextTemplateID\":\"TemplateID\"}"), 
        DataField, NiceName("Public Inquiry Intro Text Template")]
        public Guid? PublicInquiryIntroTextTemplateID { get; set; }

        /// <summary>
        /// A single bool whose default is false, so the non-binary option starts off on a new
        /// instance.
        /// </summary>
        [DataField, NiceName("Enable Non-Binary Gender Option")]
        public bool EnableNonBinaryGenderOption { get; set; }
        
        /// <summary>
        /// Like the notes flag above, this governs a default visibility. It starts false on a new
        /// instance.
        /// </summary>
        [DataField, NiceName("Default Custom Form Fields to Public")]
        public bool MetaDataItemDefaultToPublic { get; set; }

        /// <summary>
        /// The NiceName arguments are split across lines only for length. The second argument is
        /// the help text, as with the other two-argument NiceName uses.
        /// </summary>
        [DataField,
            NiceName("Use the Leads module to process re-enrollments",
                "If you would like to manage re-enrollments by using a process similar to the one you use for new leads, then turn this option on. When this option is on, you may take advantage of all of the leads tools when processing re-enrollments for returning students. These returning students will now be known as 're-enrollment leads' and will be found in the Re-enrollment Leads table (Admissions/Leads > Re-enrollment Leads) and so will be separated from the regular first-time leads. Like first-time leads, re-enrollment leads may go through phases, be placed in a status, and your staff may assign tasks to help you move through the re-enrollment process. Additionally, re-enrollment leads can be sent an online contract. If you will not be using Leads for processing re-enrollments, leave this box unchecked. You may still process re-enrollments, you just won't take advantage of the Leads tools to do so.")]
        public bool UseLeadsForReenrollment { get; set; }

        /// <summary>
        /// The unit is whole months held in an int. There is no lower bound here, so 0, which is
        /// the default, is a storable value.
        /// </summary>
        [DataField, NiceName("Number of Months Until a Signup Invitation Expires")]
        public int SignupInvitationExpirationInMonths { get; set; }

        /// <summary>
        /// The two donation flags that follow are independent of each other and of the captcha flag
        /// further down.
        /// </summary>
        [DataField, NiceName("Allow Anonymous Donations", "This enables the anonymous donation option for donors. Donors who elect to use this option must still supply identifying information in order to process and log their donation but their donation will be marked as anonymous and you will be able to filter out these donations when generating reports and lists in the JalmeVo admin.")]
        public bool DonationAllowAnonymous { get; set; }

        [DataField, NiceName("Show Gift Matching on the Public Donation Form", "This enables the Gift Matching field on the public donation form allowing donors who fill out the donation form on your organization's website to enter the name of an entity that has promised to match their gift and flagging their donation as one that is <em>waiting</em> on its match. If this option is not enabled, then only admins can flag donations waiting for a match from within the JalmeVo admin; users who submit the public form will not have this option.")]
        public bool DonationPublicShowGiftMatching { get; set; }

        /// <summary>
        /// This is separate from the emergency contact count above. Requiring a phone number does
        /// not change how many contacts are required.
        /// </summary>
        [DataField, NiceName("Emergency Contacts Require a Phone Number")]
        public bool EmergencyContactsRequirePhone { get; set; }

        /// <summary>
        /// The three donation confirmation pickers share the same pick list, the
        /// NEWFORDONATIONTEMPLATE new-item command and the return property
        /// ConfirmationEmailTemplateID. Each one's JSON key is its own property name. A null value
        /// means no confirmation template has been picked for that case.
        /// </summary>
        [DataField, NiceName("Confirmation email sent to donor when admin logs external automatic recurring gift payments", 
            "This is an optional email that may be sent to donors who have made recurring gift donations when using the 'Log External Automatic Recurring Gifts' tool. The 'Log External Automatic Recurring Gifts' tool allows an admin at your organization (typically a development director) to log several recurring gift installment payments simultaneously upon confirmation that these installments have been paid by the donor and received by your organization. When using the 'Log External Automatic Recurring Gifts' tool, there is an optional button you may use to send this email to all those donors whose installment payments you are logging into JalmeVo at that time. <br /><br /><em>Note: This email is NOT sent to donors whose recurring gift is logged via any other means, for example by going to the recurring gift template and logging the payment there. It is only used in conjunction with the 'Log External Automatic Recurring Gifts' tool.</em>"), 
         PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), 
            Mode = PicklistMode.SelectIdOnly, 
            FinderNewReturnPropertyName = "ConfirmationEmailTemplateID",
            FinderEditMapJSON = "{ \"DonationRecurringGiftActualizeConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }",
            FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
        public Guid? DonationRecurringGiftActualizeConfirmationEmailTemplateID { get; set; }

        /// <summary>
        /// This picker has the same shape as the recurring gift one above. Only the JSON key
        /// differs, and it matches this property's name.
        /// </summary>
        [DataField, NiceName("Confirmation email sent to donor when admin enters a manual pledge payment",
            "This is an optional email that may be automatically sent to donors when you log their pledge installment payment into JalmeVo. This email will be sent to the donor when you go to the donations table, select the pledge, and then enter a manual installment payment. If you prefer not to automatically send an email to these donors upon logging an installment payment for them, then leave this field blank."),
         PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList),
            Mode = PicklistMode.SelectIdOnly,
            FinderNewReturnPropertyName = "ConfirmationEmailTemplateID",
            FinderEditMapJSON = "{ \"DonationPledgePaymentConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }",
            FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
        public Guid? DonationPledgePaymentConfirmationEmailTemplateID { get; set; }

        /// <summary>
        /// This is the third picker of the shared donation confirmation pattern. If it is renamed,
        /// both the property and the key inside FinderEditMapJSON must change together.
        /// </summary>
        [DataField, NiceName("Confirmation email sent to donor when admin logs external automatic pledge payments (e.g., payroll deduction)", "This is an optional email that may be sent to donors whose pledge installment payments are processed outside of JalmeVo without Authorize.net (such as a payroll deduction, monthly wire transfer, etc.). The email is sent when the payment has been logged into JalmeVo using the 'Log External Automatic Pledge Payments' tool. The 'Log External Automatic Pledge Payments' tool allows an admin at your organization (typically a development director) to log several external pledge payments simultaneously after your organization verifies that it has received the payment. When using the 'Log External Automatic Pledge Payments' tool, there is an optional button you may use to send this email to all those donors whose installment payments you are logging into JalmeVo at that time.<br /><br /><em>Note: This email is NOT sent to donors whose pledge payment is logged via any other means, for example by going to the pledge itself in the donations table and logging the payment there. It is only used in conjunction with the 'Log External Automatic Pledge Payments' tool.</em>"), 
         PicklistField(PicklistName = typeof(DonationConfirmationEmailsPickList), 
            Mode = PicklistMode.SelectIdOnly, 
            FinderNewReturnPropertyName = "ConfirmationEmailTemplateID",
            FinderEditMapJSON = "{ \"DonationExternalPaymentConfirmationEmailTemplateID\": \"ConfirmationEmailTemplateID\" }",
            FinderNewCommand = "NEWFORDONATIONTEMPLATE")]
        public Guid? DonationExternalPaymentConfirmationEmailTemplateID { get; set; }

        [DataField, NiceName("Show Resources on the Event Calendar in Admin?")]
        public bool CalendarShowResourcesInAdmin { get; set; }

        /// <summary>
        /// A bool that defaults to false, so a new instance does not turn the captcha on.
        /// </summary>
        [DataField, NiceName("Use a Captcha on Public Donation Form", "This option will enable a captcha box on the public donation form. This will require donors who submit a donation via your website to solve a very simple captcha puzzle before they can submit their donation. There are pros and cons to using this. The pro is that it will greatly assist in preventing malicious attempts to use your donation form by scammers attempting to test potentially thousands of stolen credit cards through your form resulting in a non-trivial amount of transaction fees you may be liable for (credit card processers charge a base transaction fee whether the payment is successful or not and they rarely issue refunds even in cases where fraud is evident). This is an unfortunate risk incurred by any organization that displays a donation form on their website. A captcha will prevent the scammer from being able to run these stolen credit cards with a bot and force them to look elsewhere for their exploits. The con is that most organizations do not experience this issue, so a captcha ends up being unecessary and a potential hassle to donors who cannot complete their donation without entering the captcha. The dilemma is that if you become the target of this kind of thing, then a captcha solution is essential but if you are not experiencing this problem, then the captcha serves merely to slightly inconvenience your donors. Unfortunately, there is no way to predict if you will be targeted or not so we let you decide whether the potential risk and cost is significant enough to warrant enabling this captcha option.")]
        public bool DonationPublicUseCaptcha { get; set; }

        /// <summary>
        /// The name is phrased as a prohibition, so true restricts teachers and false, the default,
        /// does not. The assessment override setting further down is a separate, string-typed
        /// property.
        /// </summary>
        [DataField, NiceName("Don't Allow Teachers to Override Gradebook Grades when Pushing Snapshot to Assessments")]
        public bool GradebookTeachersCannotOverrideGrades { get; set; }

        /// <summary>
        /// Auto-generation and the counter below are separate settings. Nothing in this class
        /// advances the counter when the flag is on.
        /// </summary>
        [DataField, NiceName("Auto Generate Student Identification for New Students")]
        public bool StudentIdentificationAutoGenerate { get; set; }

        /// <summary>
        /// The counter is a plain settable int and nothing here increments it. Its meaning and
        /// update rule come from the help text and from whatever code assigns student IDs. Being an
        /// int, it cannot go past 2,147,483,647.
        /// </summary>
        [DataField, NiceName("Student Identification Counter", "The Student Identification Counter refers to the number assigned to the <em>last</em> student added to your database. In other words, if the counter is currently 100001, then that means the last student added to your database was assigned a student identification number of 100001. The <em>next</em> student added to your database will use the next number in line, thus the next student will use 100002 (which is just the Student Identification Counter number plus one). After the new student is added to your database (making that student now the last student added to your database), the Student Identification Counter will also, correspondingly, increase by one and will be set to 100002. This process repeats every time a new student is added to your database.")]
        public int StudentIdentificationNextNumber { get; set; }

        /// <summary>
        /// Only the title text used on reports is stored here, as a string that is null until set.
        /// </summary>
        [DataField, NiceName("College Admission GPA Title on Reports", "Items marked for college admission GPA will be included in the tabulation of the college admission GPA. The college admission GPA is an optional alternative GPA that a school may use to calculate student performance on courses that are eligible for evaluation by colleges and universities during the admission process. The college admission GPA is particularly helpful when a student is applying for an in-state or regional public univeristy and the university has a very specific set of course requirements. Many public state institutions (e.g., the UC/CSU schools in California do this) will request a transcript with a GPA that includes only those courses it counts as eligible college preparatory courses and excludes other courses that are ineligible (many non-academic courses, community service, etc.). You may use the College Admission GPA in JalmeVo to generate these kinds of GPAs.")]
        public string CollegeAdmissionGPATitleOnReports { get; set; }

        /// <summary>
        /// The XAP settings are all strings. There are two course indicators, two GPA labels and
        /// two GPA choices.
        /// </summary>
        [DataField, NiceName("Weighted Course Indicator")]
        public string XAPWeightedCourseIndicator { get; set; }
        [DataField, NiceName("Transfer Course Indicator")]
        public string XAPTransferCourseIndicator { get; set; }

        [DataField, NiceName("GPA-A Label")]
        public string XAPGPALabelA { get; set; }
        [DataField, NiceName("GPA-B Label")]
        public string XAPGPALabelB { get; set; }

        /// <summary>
        /// XAPGpaChoice is applied only to these two properties. Both remain plain strings, so the
        /// stored value is whatever text the choice produces.
        /// </summary>
        [DataField, XAPGpaChoice, NiceName("GPA to Use for GPA-A")]
        public string XAPUseGPAA { get; set; }
        [DataField, XAPGpaChoice, NiceName("GPA to Use for GPA-B")]
        public string XAPUseGPAB { get; set; }

        /// <summary>
        /// This picker uses MultiPartFormTemplatePickList with the same NEWINTRO and EDITINTRO
        /// commands as the public inquiry intro template. The JSON key matches this property's
        /// name.
        /// </summary>
        [DataField,
            PicklistField(PicklistName = typeof(MultiPartFormTemplatePickList),
                Mode = PicklistMode.SelectIdOnly,
                FinderNewReturnPropertyName = "TemplateID",
                FinderEditMapJSON = "{ \"MultiPartFormHelpUsCoverTemplateID\": \"TemplateID\" }",
                FinderNewCommand = "NEWINTRO", FinderEditCommand = "EDITINTRO"), 
            NiceName("Template for Help Us Cover Costs Text on Multi Page Form Checkout")]
        public Guid? MultiPartFormHelpUsCoverTemplateID { get; set; }

        /// <summary>
        /// A decimal that defaults to 0. This declaration sets no bounds and does not fix whether
        /// the value is a whole percentage or a fraction.
        /// </summary>
        [DataField,
            NiceName("Percentage to Donate When User Selects Help Us Cover Costs in Multi Part Form Checkout")]
        public decimal MultiPartFormHelpUsCoverPercentage { get; set; }

        /// <summary>
        /// This setting is typed as a string, not a bool, so its stored values are text.
        /// </summary>
        [DataField, NiceName("Allow teachers to override assessments when pushing from Snapshot to Assessment?")]
        public string AllowAssessmentOverride { get; set; }

        /// <summary>
        /// The three custom role filters use the PersonFiltersPickList attribute rather than
        /// PicklistField. Each is a separate Guid? slot, and null means no filter is assigned to
        /// that role.
        /// </summary>
        [DataField, NiceName("Filter used for Custom Role #1"), PersonFiltersPickList]
        public Guid? CustomRole1FilterID { get; set; }

        [DataField, NiceName("Filter used for Custom Role #2"), PersonFiltersPickList]
        public Guid? CustomRole2FilterID { get; set; }

        [DataField, NiceName("Filter used for Custom Role #3"), PersonFiltersPickList]
        public Guid? CustomRole3FilterID { get; set; }

        [DataField, NiceName("Use nickname (if available) instead of first name in portal school directory")]
        public bool UseNicknameInsteadOfFirstnameInPortalSchoolDirectory { get; set; }

        [DataField, NiceName("Show Employee Dates of Birth on Person View")]
        public bool ShowEmployeeDateOfBirth { get; set; }

        [DataField, NiceName("Obfuscate Student's GovernmentID in Admin")]
        public bool ObfuscateStudentGovernmentIDs { get; set; }

        /// <summary>
        /// A bool that defaults to false, which under the help text's wording means the nightly
        /// alert is sent every night.
        /// </summary>
        [DataField, NiceName("Only send 'Authorize.net Nightly Reconcile' alert email if errors are found", "When this option is enabled, the alert that identifies issues between JalmeVo and Authorize.net (such as payment declines, sync issues, etc.) will be triggered ONLY on nights when the system finds any errors. If no errors are found, then the alert is not sent that night. If this option is disabled, then the alert will be triggered every night regardless of whether errors are found. But don't worry, the email will make it clear whether there actually are or are not any errors.")]
        public bool AuthNetAlertOnErrorOnly { get; set; }

        /// <summary>
        /// The admin-only and all-users SSO switches are two separate bools. Nothing in this class
        /// makes the all-users switch set the admin-only one, so code that reads them must combine
        /// them itself.
        /// </summary>
        [DataField, NiceName("Disable SSO Login from 'My Account' options for 'Admins Only'", "This option disables the ability for people with admin accounts to JalmeVo from being able to link their account to an SSO option like Google and Facebook login. The option to link their JalmeVo account to Facebook or Google will be removed from their account options in the portal and admin sections. Non-admins will still be permitted to link their accounts to SSO.")]
        public bool DisableSSOFromAccountOptionsForAdmins { get; set; }

        [DataField, NiceName("Disable SSO Login completely for 'All Users'", "This option disables all SSO options like Google and Facebook for all users. Not only will this disable the SSO options from the 'My Account' page, but it will also disable all SSO options from the account creation AND login pages as well.")]
        public bool DisableSSOFromAccountOptionsForAll { get; set; }

        [DataField, NiceName("Hide address salutations from the school directory in the portal.", "By default, in certain places in the school directories in the portal, the salutation of addresses is listed next to the address itself. For example, when the directory displays the address of a student, the salutation of that address will be listed above the address of the student. This is especially helpful when a student is a member of a split household and has two addresses listed, the salutations help to distinguish which household belongs to each address listed for the student. If you need to hide the salutations for any reason, though, just check this box.")]
        public bool HideAddressSalutationsInPortalDirectory { get; set; }

        /// <summary>
        /// From here through the latest restore setting, every property is marked DoNotEncode. They
        /// hold the client's identity, domain, testing and support details, and their types are
        /// mixed.
        /// </summary>
        [DataField, NiceName("JalmeVo Client Domain", "The base domain for this client (i.e. 'demo' or 'northfield'"), DoNotEncode]
        public string JalmeVoClientDomain { get; set; }

        /// <summary>
        /// A Guid? that stays null until an ID is assigned. Code that syncs with external systems
        /// should handle the null case.
        /// </summary>
        [DataField, NiceName("JalmeVo Client ID", "A Guid that is set for each client. Used for external syncing"), DoNotEncode]
        public Guid? JalmeVoClientID { get; set; }

        /// <summary>
        /// A plain int that reads 0 on a new instance until a client number is set.
        /// </summary>
        [DataField, NiceName("JalmeVo Client Number", "A number set for each client, used for billing and other tracking (i.e. 10011)."), DoNotEncode]
        public int JalmeVoClientNumber { get; set; }

        [DataField, NiceName("Company Domain Name", "Primary domain name for this client (i.e. demosite.example)"), DoNotEncode]
        public string CompanyDomainName { get; set; }

        /// <summary>
        /// A bool that defaults to false, so a new instance is not marked as a testing site.
        /// </summary>
        [DataField, NiceName("Is Testing Site", "Check ONLY if this is a testing site!"), DoNotEncode]
        public bool IsTestingSite { get; set; }

        [DataField, NiceName("Zendesk Organization ID", "ID assigned to this client in support.example"), DoNotEncode]
        public string ZendeskOrganizationID { get; set; }

        /// <summary>
        /// The latest backup and restore values are strings, not DateTime. Their format is whatever
        /// the writer stores, and nothing here parses or checks them.
        /// </summary>
        [DataField, NiceName("Latest Database Backup"), DoNotEncode]
        public string LatestBackup { get; set; }

        [DataField, NiceName("Latest Database Restore"), DoNotEncode]
        public string LatestRestore { get; set; }

        /// <summary>
        /// This is a nullable bool, so it has three states. Null, meaning never set, is distinct
        /// from false, and readers must choose the fallback for null.
        /// </summary>
        [DataField, NiceName("Show Relatives (e.g., Guardians) on Leads Table?")]
        public bool? ShowGuardiansOnLeadsTable { get; set; }

        /// <summary>
        /// The four widget chart settings each hold one chart ID from Chart.ChartPickList. No
        /// finder properties are set on them. A null value leaves that widget without a chosen
        /// chart.
        /// </summary>
        [DataField, NiceName("Select Chart to Display on Custom Leads Report Widget #1"), 
         PicklistField(PicklistName = typeof(Chart.ChartPickList), 
            Mode = PicklistMode.SelectIdOnly), DoNotEncode]
        public Guid? CustomLeadsReportWidget1ID { get; set; }

        [DataField, NiceName("Select Chart to Display on Custom Leads Report Widget #2"),
         PicklistField(PicklistName = typeof(Chart.ChartPickList),
             Mode = PicklistMode.SelectIdOnly), DoNotEncode]
        public Guid? CustomLeadsReportWidget2ID { get; set; }

        [DataField, NiceName("Select Chart to Display on Custom Leads Report Widget #3"),
         PicklistField(PicklistName = typeof(Chart.ChartPickList),
             Mode = PicklistMode.SelectIdOnly), DoNotEncode]
        public Guid? CustomLeadsReportWidget3ID { get; set; }

        [DataField, NiceName("Select Chart to Display on Custom Leads Report Widget #4"),
         PicklistField(PicklistName = typeof(Chart.ChartPickList),
             Mode = PicklistMode.SelectIdOnly), DoNotEncode]
        public Guid? CustomLeadsReportWidget4ID { get; set; }

        /// <summary>
        /// Only widget 1 has a legend flag here. Like the guardians setting, it is a nullable bool,
        /// so null and false are distinct. Attribute order has no effect in C#, so listing NiceName
        /// before DataField changes nothing.
        /// </summary>
        [NiceName("Show Legend for Custom Chart 1"), DataField]
        public bool? ShowLegendForCustomLeadsReportWidget1 { get; set; }

    }
}
