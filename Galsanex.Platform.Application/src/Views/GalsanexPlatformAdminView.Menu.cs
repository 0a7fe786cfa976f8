/*
 * Builds the admin navigation tree for GalsanexPlatformAdminView in one method, GetMenuItems. It
 * first declares the leaves as TreeNode values, each holding a title, a Command string, the full
 * name of the view type to launch and, for most of them, a SecureWith from Secure in the layout
 * part, which is a VIEW ViewSecurity on one entity type. It then declares the group nodes and
 * wires leaves into groups with AddChild, adding each top-level group to a list in display order.
 * Several leaf variables are passed to AddChild under more than one parent. Some branches depend
 * on PermissionHelper calls and on client settings read during the call, and only the list of
 * top-level groups is returned.
 */
namespace Galsanex.Platform.Application.Views
{
    using Galsanex.Common.Admin.Views;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;
    using Galsanex.Common.Lib;
    using System;
    using static CourseView;

    /// <summary>
    /// GetMenuItems reads the current user through PermissionHelper and reads client settings each
    /// time it runs. Two users, or one client before and after a setting change, can therefore get
    /// different trees from this same view type. A result kept from one call and reused for another
    /// request could show one user's menu to someone else.
    /// </summary>
    [DoNotCacheView]
    public partial class GalsanexPlatformAdminView : AdminViewBase
    {
        /// <summary>
        /// Builds the whole admin menu from scratch on every call and returns only the top-level
        /// groups. Items reach the menu through AddChild on those groups. Before anything is built,
        /// the current request is checked for a SESSION value. HttpContext.Current is null outside
        /// a web request, so the check is skipped there, and an empty SESSION value passes.
        /// HttpRequest's string indexer searches the query string, form fields, cookies and server
        /// variables. A SESSION value arriving by any of these routes throws, not only one in the
        /// query string. Visibility is then decided three ways: each item's SecureWith, the
        /// PermissionHelper checks on JalmeVo users, and two client settings read further down.
        /// </summary>
        public override List<TreeNode> GetMenuItems()
        {
            // This hack to fix a common problem, which is slow navigating because of SESSION being in query.
            // Having SESSION in the query causes page reloads everytime an interior page loads.
            if (System.Web.HttpContext.Current != null && !string.IsNullOrEmpty(System.Web.HttpContext.Current.Request["SESSION"])) throw new Exception("Please remove SESSION from your querystring and reload!");

            // Top-level order follows the Add calls below. That order is JalmeVoOnlyGroup (payment
            // runners only), Favorites, Admissions/Leads, Calendars, Courses, Donations, Extended
            // Care, People, Students, Forms, Miscellaneous, Tasks, Volunteers, System. Type
            // Management, User Management, Internal User Tools and Security are children of
            // System, not top-level entries.
            var MenuItems = new List<TreeNode>();

            // Gated with ClientSetting rather than a type of its own, as are admissionUtility,
            // personUtility, portalSetup and templateView. Whoever passes the Client Settings
            // check passes all of these. Changing that one permission moves all six items
            // together.
            var viewCacheView = new TreeNode
            {
                Title = "View Cache",
                Command = "DASHBOARD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ViewCacheView).GetFullName(),
                SecureWith = Secure(typeof(ClientSetting))
            };

            // Grid of accounting classes with a VIEW check on AccountingClass. It is passed to
            // AddChild once, as the second child of Financial Management right after
            // integrationMappingView, so it appears only inside the Miscellaneous branch.
            // accountingItemView follows it there and names AccountingItem instead, so these two
            // neighbouring entries ask for two separate rights.
            var accountingClassView = new TreeNode
            {
                Title = "Accounting Classes",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AccountingClassView).GetFullName(),
                SecureWith = Secure(typeof(AccountingClass))
            };

            // Accounting items are the third Financial Management entry. The transaction screens
            // under AccountingGroup are attached only for payment runners, but this entry is added
            // for every user, and its own AccountingItem check is the only gate on it in this
            // method.
            var accountingItemView = new TreeNode
            {
                Title = "Accounting Items",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AccountingItemView).GetFullName(),
                SecureWith = Secure(typeof(AccountingItem))
            };

            // Activity items have no group of their own and are placed in Volunteers. They are
            // added in the order activity, volunteerEventView, activityTemplate, activityType, so
            // a volunteer item sits between this entry and the other two activity entries. Each of
            // the three asks for VIEW on its own type.
            var activity = new TreeNode
            {
                Title = "Activities",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ActivityView).GetFullName(),
                SecureWith = Secure(typeof(Activity))
            };

            // First of the four System Logs entries. historyLogView, ipAddressTrackingView and
            // systemLogView follow it in that order, and each of the four asks for VIEW on its own
            // log type, so the subgroup has no single shared right.
            var activityLog = new TreeNode
            {
                Title = "Activity Logs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ActivityLogView).GetFullName(),
                SecureWith = Secure(typeof(ActivityLog))
            };

            // Activity templates are added to Volunteers after volunteerEventView. The check is
            // VIEW on ActivityTemplate, not on Activity, so this entry and the Activities grid ask
            // for different rights.
            var activityTemplate = new TreeNode
            {
                Title = "Activity Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ActivityTemplateView).GetFullName(),
                SecureWith = Secure(typeof(ActivityTemplate))
            };

            // Titled Activity Categories, while both the view and the checked type are named
            // ActivityType. It is the ninth and last child of the Volunteers group.
            var activityType = new TreeNode
            {
                Title = "Activity Categories",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ActivityTypeView).GetFullName(),
                SecureWith = Secure(typeof(ActivityType))
            };

            // IconUrl here is a full address. Other items use short names such as "IconPrint" or
            // "IconFolder", so both forms are in use side by side.
            var address = new TreeNode
            {
                Title = "Addresses",
                IconUrl = "https://assets.example/Icons/home.png",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AddressView).GetFullName(),
                SecureWith = Secure(typeof(Address))
            };

            // First entry in Type Management. It asks for VIEW on AddressType, which is separate
            // from the Address check on the Addresses grid in the People Other group, so address
            // types and addresses ask for two different rights.
            var addressType = new TreeNode
            {
                Title = "Address Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AddressTypeView).GetFullName(),
                SecureWith = Secure(typeof(AddressType))
            };

            // SearchHint ends in a space ("Admissions "). The same trailing space appears on
            // enrollmentView, students, schoolDayView, schoolDayTypeView, superTermView and
            // templateView. Keep the exact text when editing these.
            var admission = new TreeNode
            {
                Title = "Admission Records",
                SearchHint = "Admissions ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AdmissionView).GetFullName(),
                SecureWith = Secure(typeof(Admission))
            };

            // Opens AdmissionAndEnrollmentUtilityView with Command UTILITIES. It is the last of
            // the twelve children of the Students Other group, after
            // changeMatriculationStatusUtilityView, and its check names ClientSetting rather than
            // Admission or Enrollment, although its neighbours there check Enrollment, Program,
            // Term and similar types.
            var admissionUtility = new TreeNode
            {
                Title = "Student & Admission Utilities",
                Command = "UTILITIES",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AdmissionAndEnrollmentUtilityView).GetFullName(),
                SecureWith = Secure(typeof(ClientSetting))
            };

            // Command GENERALALERTS instead of GRID. It is the second Settings entry, after
            // systemMessageView, with a VIEW check on Alert. distributionListView, titled Alert
            // Distribution Lists, sits five places further down the same group with its own
            // DistributionList check.
            var alert = new TreeNode
            {
                Title = "Alerts",
                Command = "GENERALALERTS",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AlertView).GetFullName(),
                SecureWith = Secure(typeof(Alert))
            };

            // Alumni records are added only to People, fourth after personView, students and
            // teacherView, with a VIEW check on Alumnus. The graduation tool that deals with
            // alumni lives in the Students Other group and checks Enrollment.
            var alumnus = new TreeNode
            {
                Title = "Alumni Records",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AlumnusView).GetFullName(),
                SecureWith = Secure(typeof(Alumnus))
            };

            // Uses Command APPROLECODES on ApplicationRoleTypeView rather than GRID. In Type
            // Management it follows the matriculation status entry and precedes the assessment
            // type grids.
            var applicationRoleType = new TreeNode
            {
                Title = "Application Roles",
                Command = "APPROLECODES",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ApplicationRoleTypeView).GetFullName(),
                SecureWith = Secure(typeof(ApplicationRoleType))
            };

            // The title says Grades, while the view and the checked type are AssessmentView and
            // Assessment. It is added to Type Management just before assessmentGroup, which checks
            // AssessmentGroup, so the two grade screens ask for separate rights.
            var assessment = new TreeNode
            {
                Title = "Assessment Types (Grades)",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AssessmentView).GetFullName(),
                SecureWith = Secure(typeof(Assessment))
            };

            // Titled Grade Groups. In Type Management it is followed either by the JalmeVo
            // narrative type copy or, when that copy is not made, directly by
            // assessmentPeriodType.
            var assessmentGroup = new TreeNode
            {
                Title = "Assessment Groups (Grade Groups)",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AssessmentGroupView).GetFullName(),
                SecureWith = Secure(typeof(AssessmentGroup))
            };

            // Declared with a VIEW check on AssessmentNarrativeType. The node that reaches the
            // tree is the one built from it inside the CurrentUserIsJalmeVoAdmin branch of Type
            // Management, and that node's title is read from this variable's Title.
            var assessmentNarrativeType = new TreeNode
            {
                Title = "Assessment Narrative Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AssessmentNarrativeTypeView).GetFullName(),
                SecureWith = Secure(typeof(AssessmentNarrativeType))
            };

            var assessmentPeriod = new TreeNode
            {
                Title = "Assessment Periods",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AssessmentPeriodView).GetFullName(),
                SecureWith = Secure(typeof(AssessmentPeriod))
            };

            // Added to Type Management right after the slot for the narrative type copy. For a
            // JalmeVo admin it therefore follows Assessment Narrative Types (JalmeVo); for anyone
            // else it follows assessmentGroup directly.
            var assessmentPeriodType = new TreeNode
            {
                Title = "Assessment Period Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AssessmentPeriodTypeView).GetFullName(),
                SecureWith = Secure(typeof(AssessmentPeriodType))
            };

            // Uses the AssessmentPeriod gate, the same one as Assessment Periods. Command "MAIN"
            // on AssessmentAveragingUtilityView.
            var assessmentAveraging = new TreeNode
            {
                Title = "Assessment Averaging Utility",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AssessmentAveragingUtilityView).GetFullName(),
                SecureWith = Secure(typeof(AssessmentPeriod))
            };

            // Opens TermJoinProgramJoinPersonView and is gated by TermJoinProgramJoinPerson. The
            // title and SearchHint "Advisor " are the only link to advisors in this method.
            var associateAdvisor = new TreeNode
            {
                Title = "Associates/Advisors",
                SearchHint = "Advisor ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TermJoinProgramJoinPersonView).GetFullName(),
                SecureWith = Secure(typeof(TermJoinProgramJoinPerson))
            };

            // Opens TermJoinProgramView with Command "SETATTENDANCEHOURS" and is gated by
            // TermJoinProgram, not Attendance. It sits in the Attendance "Other" group.
            var attendanceHours = new TreeNode
            {
                Title = "Set Attendance Hours",
                Command = "SETATTENDANCEHOURS",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TermJoinProgramView).GetFullName(),
                SecureWith = Secure(typeof(TermJoinProgram))
            };

            // Third entry in the Attendance Other group. It checks AttendanceStatusGroupAutoSet, a
            // different type from the Attendance Status Groups grid added right after it, so the
            // settings screen and the groups grid ask for separate rights.
            var attendanceStatusGroupAutoSet = new TreeNode
            {
                Title = "Attendance Status Group Auto Settings",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AttendanceStatusGroupAutoSetView).GetFullName(),
                SecureWith = Secure(typeof(AttendanceStatusGroupAutoSet))
            };

            // Fourth entry in the Attendance Other group, after the auto settings screen, with a
            // VIEW check on AttendanceStatusGroup.
            var attendanceStatusGroupView = new TreeNode
            {
                Title = "Attendance Status Groups",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AttendanceStatusGroupView).GetFullName(),
                SecureWith = Secure(typeof(AttendanceStatusGroup))
            };

            // One of four items on TransactionDetailView, told apart only by Command. This one
            // uses "AuthnetUtilities"; the others use "GRID", "NonJalmeVo" and "Unresolved".
            // Command casing varies between items, so copy the exact string when adding another
            // entry for this view.
            var authnetTransactionDetailView = new TreeNode
            {
                Title = "Authnet Utilities",
                SearchHint = "Authorize.NET",
                Command = "AuthnetUtilities",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TransactionDetailView).GetFullName(),
                SecureWith = Secure(typeof(TransactionDetail))
            };

            // Uses Command "READYGRID" and the Payment gate. paymentView checks Invoice instead,
            // so these two payment screens follow different permissions.
            var autoPaymentView = new TreeNode
            {
                Title = "Log External Automatic Pledge Payments",
                IconUrl = "https://assets.example/Icons/money_dollar.png",
                Command = "READYGRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AutoPaymentView).GetFullName(),
                SecureWith = Secure(typeof(Payment))
            };

            // Command MAIN on AutoRegisterView. It shares the Registration check with
            // registrationCleanupView and is added just before it in the Courses Other group, the
            // fifth and sixth entries there.
            var autoRegisterView = new TreeNode
            {
                Title = "Auto-Register",
                ActionPropertyName = "Launch",
                Command = "MAIN",
                ViewTypeFullyQualified = typeof(AutoRegisterView).GetFullName(),
                SecureWith = Secure(typeof(Registration))
            };

            var myAccountView = new TreeNode
            {
                PanelLayout = "form",
                Title = "My Account",
                Command = "EDIT",
                IconUrl = "https://assets.example/Icons/avatar.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MyAccountView).GetFullName()
            };

            // Opens with GRID, not POPULATE, although it sits among the calendar screens. It is
            // the first child of the nested CalendarGroup1, ahead of the feeds grid and the four
            // live calendars.
            var calendarView = new TreeNode
            {
                Title = "Calendars Table",
                ActionPropertyName = "Launch",
                Command = "GRID",
                ViewTypeFullyQualified = typeof(CalendarView).GetFullName(),
                SecureWith = Secure(typeof(Calendar))
            };

            // Command PUBLICGRID on CalendarFeedView, the same command string that
            // publicDocumentView uses on DocumentView. Commands are plain strings, so identical
            // text on different view types does not link the two items. It is the second child of
            // CalendarGroup1.
            var calendarFeedView = new TreeNode
            {
                Title = "Calendar Feeds",
                ActionPropertyName = "Launch",
                Command = "PUBLICGRID",
                ViewTypeFullyQualified = typeof(CalendarFeedView).GetFullName(),
                SecureWith = Secure(typeof(CalendarFeed))
            };

            // Opens with a form layout and checks Enrollment. changeMatriculationStatusUtilityView
            // and reenrollmentView use the same layout and gate.
            var changeStudentPrograms = new TreeNode
            {
                Title = "Change Programs",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ChangeProgramView).GetFullName(),
                SecureWith = Secure(typeof(Enrollment)),
                PanelLayout = "form"
            };

            // SearchHint holds several terms separated by commas, "Graduate, Alumni, Alumnus,
            // Change, Matric", none of which appear in the title.
            var changeMatriculationStatusUtilityView = new TreeNode
            {
                Title = "Graduation and Bulk Attrition Tool",
                SearchHint = "Graduate, Alumni, Alumnus, Change, Matric",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ChangeMatriculationStatusUtilityView).GetFullName(),
                SecureWith = Secure(typeof(Enrollment)),
                PanelLayout = "form"
            };

            // Fourth of the five User Management entries, before reportParameterTemplateView. Like
            // Manage Users, Who's Online and the role summary it asks for VIEW on User, and it
            // uses the same users icon address as those three.
            var changeUsernameView = new TreeNode
            {
                Title = "Change Username",
                Command = "GRID",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(ChangeUserNameView).GetFullName(),
                SecureWith = Secure(typeof(User))
            };

            // chartView and chartBundleView make up the whole Lead Reports subgroup of
            // Admissions/Leads. They check Chart and ChartBundle, not Lead, so the lead right used
            // across the rest of Admissions/Leads is not what their SecureWith names.
            var chartView = new TreeNode
            {
                Title = "Charts",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ChartView).GetFullName(),
                SecureWith = Secure(typeof(Chart))
            };

            // Second and last child of Lead Reports, with a VIEW check on ChartBundle.
            var chartBundleView = new TreeNode
            {
                Title = "Chart Bundles",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ChartBundleView).GetFullName(),
                SecureWith = Secure(typeof(ChartBundle))
            };

            // SearchHint "Class" is shared by courseView, masterCourseView, copyCourseAssessments,
            // generateCurriculums and courseProgramOfStudyView. All five carry the same extra
            // term.
            var courseView = new TreeNode
            {
                Title = "Courses",
                SearchHint = "Class",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CourseView).GetFullName(),
                SecureWith = Secure(typeof(Course))
            };

            // Added to the Courses Other group after courseTemplateView, not beside courseView at
            // the top of Courses. Its check is VIEW on MasterCourse, separate from the Course
            // check on courseView.
            var masterCourseView = new TreeNode
            {
                Title = "Master Courses",
                SearchHint = "Class",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MasterCourseView).GetFullName(),
                SecureWith = Secure(typeof(MasterCourse))
            };

            // Class Of entries go into the Students Other group between superTermTreeView and the
            // graduation tool, with a VIEW check on ClassOf.
            var classOfView = new TreeNode
            {
                Title = "Class Of",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ClassOfView).GetFullName(),
                SecureWith = Secure(typeof(ClassOf))
            };

            // Course templates sit third in the Courses Other group. The course template import
            // added under Imports checks ImportLog instead, so the import and this grid name
            // different types.
            var courseTemplateView = new TreeNode
            {
                Title = "Course Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CourseTemplateView).GetFullName(),
                SecureWith = Secure(typeof(CourseTemplate))
            };

            // PanelLayout "form" is set together with Command "GRID". The layout is set separately
            // from the command here.
            var clientSettingView = new TreeNode
            {
                PanelLayout = "form",
                Title = "Client Settings",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ClientSettingView).GetFullName(),
                SecureWith = Secure(typeof(ClientSetting))
            };

            // Client Type Settings is the sixth Settings entry, after filterCategoryView. It
            // checks ClientTypeMap rather than ClientSetting, so it is not among the items that
            // share the ClientSetting check.
            var clientTypeMapView = new TreeNode
            {
                Title = "Client Type Settings",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ClientTypeMapView).GetFullName(),
                SecureWith = Secure(typeof(ClientTypeMap))
            };

            // The SearchHint is the singular Company while the title is plural. It is added to
            // People after employeeView and before familyView, with a VIEW check on Company.
            var companyView = new TreeNode
            {
                Title = "Companies",
                SearchHint = "Company",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CompanyView).GetFullName(),
                SecureWith = Secure(typeof(Company))
            };

            // Contact types, credit types and degree types are added one after another in Type
            // Management, after courseProgramOfStudyView, and each asks for VIEW on its own type.
            var contactTypeView = new TreeNode
            {
                Title = "Contact Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ContactTypeView).GetFullName(),
                SecureWith = Secure(typeof(ContactType))
            };

            // Second of the three consecutive type grids in Type Management, with a VIEW check on
            // CreditType.
            var creditTypeView = new TreeNode
            {
                Title = "Credit Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CreditTypeView).GetFullName(),
                SecureWith = Secure(typeof(CreditType))
            };

            // Second child of Courses, after courseView, with a VIEW check on Curricula.
            // generateCurriculums in the Courses Other group works on
            // CurriculaJoinCourseTemplateView and names CurriculaJoinCourseTemplate, so the two
            // curriculum entries ask for different rights.
            var curriculaView = new TreeNode
            {
                Title = "Curricula",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CurriculaView).GetFullName(),
                SecureWith = Secure(typeof(Curricula))
            };

            // Third child of Courses, between curriculaView and documentTemplateJoinView, with a
            // VIEW check on CoreRequirement.
            var coreRequirementView = new TreeNode
            {
                Title = "Core Requirements",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CoreRequirementView).GetFullName(),
                SecureWith = Secure(typeof(CoreRequirement))
            };

            // CourseUtilityView with Command "COPYASSESSMENTS", gated by Course, the same check as
            // courseView.
            var copyCourseAssessments = new TreeNode
            {
                Title = "Copy Course Assessments",
                SearchHint = "Class",
                Command = "COPYASSESSMENTS",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CourseUtilityView).GetFullName(),
                SecureWith = Secure(typeof(Course))
            };

            // The variable says curriculums and the title says courses. It opens
            // CurriculaJoinCourseTemplateView with Command "GENERATE" and checks
            // CurriculaJoinCourseTemplate.
            var generateCurriculums = new TreeNode
            {
                Title = "Generate Courses",
                SearchHint = "Class",
                Command = "GENERATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CurriculaJoinCourseTemplateView).GetFullName(),
                SecureWith = Secure(typeof(CurriculaJoinCourseTemplate))
            };

            // It carries the Class SearchHint like the course items, but it is placed in Type
            // Management rather than under Courses, directly after graduationProgramOfStudyView.
            // Its check is VIEW on CourseProgramOfStudy.
            var courseProgramOfStudyView = new TreeNode
            {
                Title = "Course Program of Study Types",
                SearchHint = "Class",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CourseProgramOfStudyView).GetFullName(),
                SecureWith = Secure(typeof(CourseProgramOfStudy))
            };

            // Three utilities share Command "CreateOfficialCopies", each on its own type and gate.
            // This one checks MultiPartFormRequest; the application utility checks Lead and the
            // contract utility checks LeadContract.
            var createOfficialCopiesView = new TreeNode
            {
                Title = "Create Official Enrollment and People Form Copies Utility",
                Command = "CreateOfficialCopies",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CreateOfficialEnrollmentAndPeopleFormCopiesUtility).GetFullName(),
                SecureWith = Secure(typeof(MultiPartFormRequest))
            };

            // Second of the three CreateOfficialCopies utilities. It is the last child of Online
            // Applications and checks Lead, like every other entry in that subgroup.
            var createOfficialLeadApplicationCopiesUtilityView = new TreeNode
            {
                Title = "Create Official Application Copies Utility",
                Command = "CreateOfficialCopies",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CreateOfficialLeadApplicationCopiesUtility).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // Last child of Online Contracts. Its LeadContract check matches leadContractView at
            // the top of the same subgroup, while the four entries added between them all check
            // Lead.
            var createOfficialLeadContractCopiesUtilityView = new TreeNode
            {
                Title = "Create Official Contract Copies Utility",
                Command = "CreateOfficialCopies",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CreateOfficialLeadContractCopiesUtility).GetFullName(),
                SecureWith = Secure(typeof(LeadContract))
            };

            // Command DAILYATTENDANCE on AttendanceView with a VIEW check on Attendance.
            // DashboardDailyAttendance opens the same view and command but asks for EDIT on
            // Attendance, so the menu entry and the dashboard link ask for different rights on the
            // same type.
            var dailyAttendanceView = new TreeNode
            {
                Title = "Daily Attendance",
                Command = "DAILYATTENDANCE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AttendanceView).GetFullName(),
                SecureWith = Secure(typeof(Attendance))
            };

            // Command UNRESOLVED in upper case. unresolvedTransactionDetailsView uses Unresolved
            // in mixed case on TransactionDetailView, a different view. This entry is the second
            // in Donations Payment Tools and checks DeclinedPayment rather than Donation.
            var declinedPaymentsView = new TreeNode
            {
                Title = "Declined Payments",
                Command = "UNRESOLVED",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DeclinedPaymentsView).GetFullName(),
                SecureWith = Secure(typeof(DeclinedPayment))
            };

            // Third of the consecutive contact, credit and degree type grids in Type Management,
            // with a VIEW check on DegreeType.
            var degreeTypeView = new TreeNode
            {
                Title = "Degree Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DegreeTypeView).GetFullName(),
                SecureWith = Secure(typeof(DegreeType))
            };

            // Departments sit in the Courses Other group, between evaluationMatrixScaleView and
            // the evaluation matrix import/export launcher, rather than in Type Management, and
            // check Department.
            var departmentView = new TreeNode
            {
                Title = "Departments",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DepartmentView).GetFullName(),
                SecureWith = Secure(typeof(Department))
            };

            // Added to Type Management after gradebookSpecialNotationItemView and before
            // graduationProgramOfStudyView, with a VIEW check on DiplomaType.
            var diplomaTypeView = new TreeNode
            {
                Title = "Diploma Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DiplomaTypeView).GetFullName(),
                SecureWith = Secure(typeof(DiplomaType))
            };

            // Titled Alert Distribution Lists and added under Settings after clientTypeMapView,
            // while the alert item itself is the second Settings entry. The two alert screens
            // check Alert and DistributionList respectively.
            var distributionListView = new TreeNode
            {
                Title = "Alert Distribution Lists",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DistributionListView).GetFullName(),
                SecureWith = Secure(typeof(DistributionList))
            };

            // Donation Other Tools holds, in order, campaigns, funds, appeals, giving levels,
            // templates, the two report role items and three utilities. Appeals are third, with a
            // check on DonationAppeal rather than Donation, while the subgroup node itself names
            // Donation.
            var donationAppealView = new TreeNode
            {
                Title = "Donation Appeals",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationAppealView).GetFullName(),
                SecureWith = Secure(typeof(DonationAppeal))
            };

            // Shares the DonationCampaign check with donationCampaignUtilityView. Both are in
            // Donation Other Tools, this one first and the utility ninth.
            var donationCampaignView = new TreeNode
            {
                Title = "Donation Campaigns",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationCampaignView).GetFullName(),
                SecureWith = Secure(typeof(DonationCampaign))
            };

            // The Command UpdateDonationTemplateCampaign names a donation template, while the view
            // and the check are about campaigns. Keep the exact text; it is matched as a plain
            // string like the other commands.
            var donationCampaignUtilityView = new TreeNode
            {
                Title = "Donation Campaign Update Utility",
                Command = "UpdateDonationTemplateCampaign",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationCampaignUtilityView).GetFullName(),
                SecureWith = Secure(typeof(DonationCampaign))
            };

            // Command FORDONATIONS on DonationPaymentsView. It is the first entry of Donations
            // Payment Tools and checks Donation, the same type that the subgroup's own SecureWith
            // names.
            var donationPaymentsReportView = new TreeNode
            {
                Title = "Completed Donation Payments",
                Command = "FORDONATIONS",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationPaymentsView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // DonationView with "GRID". renewablePledgesView opens the same view with
            // "RENEWABLEPLEDGES" and a form layout.
            var donationView = new TreeNode
            {
                Title = "Donations",
                Command = "GRID",
                IconUrl = "https://assets.example/Icons/wallet_closed_cards.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Opens DonorProfileView, the same type as donorProfileView, with Command
            // "DUPLICATES". It is listed under Other Tools rather than next to Donor Profiles.
            var donorProfileUtilityView = new TreeNode
            {
                Title = "Donor Profile Merge Utility",
                Command = "DUPLICATES",
                IconUrl = "https://assets.example/Icons/wallet_closed_cards.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonorProfileView).GetFullName(),
                SecureWith = Secure(typeof(DonorProfile))
            };

            // Recurring Gifts grid, the third direct child of DonationGroup after newDonationView
            // and donationView. It checks Donation, not DonationRecurTemplate, the type its view
            // is named for.
            var donationRecurTemplateView = new TreeNode
            {
                Title = "Recurring Gifts",
                Command = "GRID",
                IconUrl = "https://assets.example/Icons/wallet_closed_cards.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationRecurTemplateView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Uses the same wallet icon address as the donation items, but its check is VIEW on
            // DonorGivingLevel. It is fourth in Donation Other Tools.
            var donorGivingLevelView = new TreeNode
            {
                Title = "Donor Giving Levels",
                Command = "GRID",
                IconUrl = "https://assets.example/Icons/wallet_closed_cards.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonorGivingLevelView).GetFullName(),
                SecureWith = Secure(typeof(DonorGivingLevel))
            };

            // Three items open DonationRecurTemplateScheduleView, separated only by Command:
            // "OFFLINEPAYMENTSEARCH", "OfflineManualPaymentSearch" and "LogPaymentsLanding". All
            // three check DonationRecurTemplateSchedule. Check the exact spelling and casing
            // before reusing one of these commands.
            var donationRecurTemplateScheduleView = new TreeNode
            {
                Title = "Log External Automatic Recurring Gifts",
                Command = "OFFLINEPAYMENTSEARCH",
                IconUrl = "https://assets.example/Icons/wallet_closed_cards.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationRecurTemplateScheduleView).GetFullName(),
                SecureWith = Secure(typeof(DonationRecurTemplateSchedule))
            };

            var offlineManualPaymentSearchView = new TreeNode
            {
                Title = "Log Manual Recurring Gifts",
                Command = "OfflineManualPaymentSearch",
                IconUrl = "https://assets.example/Icons/wallet_closed_cards.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationRecurTemplateScheduleView).GetFullName(),
                SecureWith = Secure(typeof(DonationRecurTemplateSchedule))
            };

            // Placed directly under DonationGroup after thankYouView, with no icon. It checks
            // DonationRecurTemplateSchedule, not Donation.
            var hotlLandingView = new TreeNode
            {
                Title = "Log Hands-On Donation Payments",
                Command = "LogPaymentsLanding",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationRecurTemplateScheduleView).GetFullName(),
                SecureWith = Secure(typeof(DonationRecurTemplateSchedule))
            };

            // Last entry in Donation Other Tools. Its SearchHint lists three extra terms separated
            // by commas, none of them in the title, and its check is VIEW on Donation.
            var donationUtilityView = new TreeNode
            {
                Title = "Donation Utilities",
                SearchHint = "Authorize, Authnet, Donor",
                Command = "DONATIONGENERALUTILITIES",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationUtilityView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Uses the short icon name "IconPrint" and a form layout, like the report viewer
            // items, and is gated by Donation.
            var donationReportChooserView = new TreeNode
            {
                Title = "Donation Reports",
                IconUrl = "IconPrint",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                Command = "MAIN",
                ViewTypeFullyQualified = typeof(DonationReportSelectorView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Second child of the Document Center Other group, after documentTypeView, with a VIEW
            // check on DocumentAccessLog.
            var documentAccessLogView = new TreeNode
            {
                Title = "Document Access Log",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentAccessLogView).GetFullName(),
                SecureWith = Secure(typeof(DocumentAccessLog))
            };

            // Gated by DocumentType, the same gate as documentTypeView, not by a template type.
            // Hiding document types therefore also hides requirement templates.
            var documentTemplateView = new TreeNode
            {
                Title = "Document Requirements Templates",
                SearchHint = "Required , Assessment, Report",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentTemplateView).GetFullName(),
                SecureWith = Secure(typeof(DocumentType))
            };

            // Command "AddDocumentRequirementsForCourseJoinAssessmentPeriods" is matched as a
            // plain string, so keep it exactly. The item is gated by DocumentTemplateJoin and
            // listed directly under Courses.
            var documentTemplateJoinView = new TreeNode
            {
                Title = "Add Document Requirements For Courses",
                SearchHint = "Required , Assessment, Report",
                Command = "AddDocumentRequirementsForCourseJoinAssessmentPeriods",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentTemplateJoinView).GetFullName(),
                SecureWith = Secure(typeof(DocumentTemplateJoin))
            };

            // First child of the Document Center Other group. documentTemplateView, which is added
            // to the Courses Other group, names this same DocumentType in its SecureWith.
            var documentTypeView = new TreeNode
            {
                Title = "Document Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentTypeView).GetFullName(),
                SecureWith = Secure(typeof(DocumentType))
            };

            // Its SearchHint, Confirmation Email, is not part of the title. It sits fifth in
            // Donation Other Tools and checks DonationTemplate.
            var donationTemplateView = new TreeNode
            {
                Title = "Donation Templates",
                SearchHint = "Confirmation Email",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationTemplateView).GetFullName(),
                SecureWith = Secure(typeof(DonationTemplate))
            };

            // Fourth direct child of DonationGroup. DashboardDonorProfile opens the same view with
            // GRID and the same VIEW check on DonorProfile.
            var donorProfileView = new TreeNode
            {
                Title = "Donor Profiles",
                IconUrl = "https://assets.example/Icons/contact_info.png",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonorProfileView).GetFullName(),
                SecureWith = Secure(typeof(DonorProfile))
            };

            // The email screens are spread over three groups: this one and emailSignature under
            // Settings, emailAddressView and emailSent in People Other, and emailType in Type
            // Management. Each asks for VIEW on its own type.
            var emailAccount = new TreeNode
            {
                Title = "Email Accounts",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmailAccountView).GetFullName(),
                SecureWith = Secure(typeof(EmailAccount))
            };

            // Second entry in People Other, after the Addresses grid and before phoneNumberView,
            // with a VIEW check on EmailAddress.
            var emailAddressView = new TreeNode
            {
                Title = "Email Addresses",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmailAddressView).GetFullName(),
                SecureWith = Secure(typeof(EmailAddress))
            };

            // Opens EmailView and checks Email. It is the fourth entry in People Other, after
            // phoneNumberView.
            var emailSent = new TreeNode
            {
                Title = "Sent Emails & Drafts",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmailView).GetFullName(),
                SecureWith = Secure(typeof(Email))
            };

            // Ninth Settings entry, directly after emailAccount, with a VIEW check on
            // EmailSignature.
            var emailSignature = new TreeNode
            {
                Title = "Email Signatures",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmailSignatureView).GetFullName(),
                SecureWith = Secure(typeof(EmailSignature))
            };

            // Added to Type Management between degreeTypeView and heardAboutView, away from the
            // other email screens.
            var emailType = new TreeNode
            {
                Title = "Email Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmailTypeView).GetFullName(),
                SecureWith = Secure(typeof(EmailType))
            };

            // Employee Records sit in People between associateAdvisor and companyView.
            // employeeReconcileView, the matching import, checks ImportLog rather than Employee.
            var employeeView = new TreeNode
            {
                Title = "Employee Records",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmployeeView).GetFullName(),
                SecureWith = Secure(typeof(Employee))
            };

            // Enrollments grid in Students, added after admission and before the Health Queries
            // subgroup. DashboardEnrollment opens the same view with GRID and the same VIEW check
            // on Enrollment, and reenrollmentView opens this view type with REENROLLMENT.
            var enrollmentView = new TreeNode
            {
                Title = "Enrollments",
                SearchHint = "Enrollments ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EnrollmentView).GetFullName(),
                SecureWith = Secure(typeof(Enrollment))
            };

            // The three evaluation matrix items share the SearchHint Matric , Rubric with spaces
            // around the comma. The grid and the import/export launcher check EvaluationMatrix;
            // the scales grid checks EvaluationMatrixScale.
            var evaluationMatrixView = new TreeNode
            {
                Title = "Evaluation Matrixes",
                SearchHint = "Matric , Rubric",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EvaluationMatrixView).GetFullName(),
                SecureWith = Secure(typeof(EvaluationMatrix))
            };

            // Added to the Courses Other group right after evaluationMatrixView and before
            // departmentView.
            var evaluationMatrixScaleView = new TreeNode
            {
                Title = "Evaluation Matrix Scales",
                SearchHint = "Matric , Rubric",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EvaluationMatrixScaleView).GetFullName(),
                SecureWith = Secure(typeof(EvaluationMatrixScale))
            };

            // Command MAIN. It comes after departmentView in the Courses Other group and just
            // before the reflections launcher, which names the same EvaluationMatrix check.
            var evaluationMatrixReconcileLauncherView = new TreeNode
            {
                Title = "Import/Export Evaluation Matrices",
                SearchHint = "Matric , Rubric",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EvaluationMatrixReconcileLauncherView).GetFullName(),
                SecureWith = Secure(typeof(EvaluationMatrix))
            };

            // Added directly under CalendarGroup rather than in the nested Calendars group, and
            // after quickCreateEventView, which opens this same view type with QUICKADD.
            var eventView = new TreeNode
            {
                Title = "Events Table",
                Command = "GRID",
                IconUrl = "https://assets.example/Icons/calendar_month_selected_day_green.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EventView).GetFullName(),
                SecureWith = Secure(typeof(Event))
            };

            // The four live calendars and quickCreateEventView all check Event, so one permission
            // shows or hides them together with eventView. calendarView and calendarFeedView check
            // Calendar and CalendarFeed instead.
            var editablePublicEventsView = new TreeNode
            {
                Title = "Public Calendar (editable)",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EditablePublicEventCalendarView).GetFullName(),
                SecureWith = Secure(typeof(Event))
            };

            // The editable and non-editable All Events calendars are separate view types. In the
            // nested Calendars group the non-editable one is added first, the reverse of their
            // declaration order here.
            var allEventsEditableView = new TreeNode
            {
                Title = "All Events Calendar (editable)",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AllEventsEditableCalendarView).GetFullName(),
                SecureWith = Secure(typeof(Event))
            };

            // Fifth child of the nested Calendars group, directly before allEventsEditableView.
            var allEventsNonEditableView = new TreeNode
            {
                Title = "All Events Calendar",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(AllEventsNotEditableCalendarView).GetFullName(),
                SecureWith = Secure(typeof(Event))
            };

            // Read-only public calendar. It is added to the nested Calendars group third, after
            // the feeds grid and before its editable counterpart.
            var publicEventView = new TreeNode
            {
                Title = "Public Calendar",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PublicEventCalendarView).GetFullName(),
                SecureWith = Secure(typeof(Event))
            };

            // EventView again, with "QUICKADD" and a form layout. eventView is the grid on the
            // same view type.
            var quickCreateEventView = new TreeNode
            {
                Title = "Event Quick Add",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                Command = "QUICKADD",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EventView).GetFullName(),
                SecureWith = Secure(typeof(Event))
            };

            // Export Maps is the thirteenth of the sixteen Settings entries, after systemWorkView,
            // with a VIEW check on ExportMap.
            var exportMapView = new TreeNode
            {
                Title = "Export Maps",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExportMapView).GetFullName(),
                SecureWith = Secure(typeof(ExportMap))
            };

            // Sessions and the session calendar both check ExtendedCareSession. In the Extended
            // Care group the order is sessions, participants, session calendar, bulk placement.
            var extendedCareSessionView = new TreeNode
            {
                Title = "Sessions",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExtendedCareSessionView).GetFullName(),
                SecureWith = Secure(typeof(ExtendedCareSession))
            };

            // Second child of Extended Care. Its ExtendedCareParticipant check is also the one
            // bulkSessionSignupView names.
            var extendedCareParticipantView = new TreeNode
            {
                Title = "Participants",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExtendedCareParticipantView).GetFullName(),
                SecureWith = Secure(typeof(ExtendedCareParticipant))
            };

            // Bulk placement is the last child of Extended Care and checks
            // ExtendedCareParticipant, the same type as the participants grid, not
            // ExtendedCareSession.
            var bulkSessionSignupView = new TreeNode
            {
                Title = "Extended Care Bulk Placement",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(BulkSessionSignupView).GetFullName(),
                SecureWith = Secure(typeof(ExtendedCareParticipant))
            };

            // DashboardExtendedCare opens this same calendar with the same POPULATE command and
            // the same VIEW check on ExtendedCareSession.
            var extendedCareSessionCalendar = new TreeNode
            {
                Title = "Session Calendar",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExtendedCareSessionCalendar).GetFullName(),
                SecureWith = Secure(typeof(ExtendedCareSession))
            };

            var extendedCareUnitTests = new TreeNode
            {
                Title = "Extended Care Unit Tests",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExtendedCareUnitTests).GetFullName(),
                SecureWith = Secure(typeof(ExtendedCareParticipant))
            };

            // Added twice, as the same variable with its ExternalPaymentBatch check: under
            // AccountingGroup for payment runners, and under Financial Management for every user,
            // where it sits just before the JalmeVo copies.
            var externalPaymentBatchView = new TreeNode
            {
                Title = "External Payment Batches",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExternalPaymentBatchView).GetFullName(),
                SecureWith = Secure(typeof(ExternalPaymentBatch))
            };

            // Command ErrorsOnOutstandingInvoices. This variable itself is never passed to
            // AddChild; it reaches the menu only as the JalmeVo copy made for JalmeVo admins in
            // Financial Management, titled with the source title plus " (JalmeVo)".
            var externalPaymentProfileLogView = new TreeNode
            {
                Title = "External Payment Profile Log errors on invoices",
                Command = "ErrorsOnOutstandingInvoices",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ExternalPaymentProfileLogView).GetFullName(),
                SecureWith = Secure(typeof(ExternalPaymentProfileLog))
            };

            // Grid with Command GRID; jalmevoGridFamilyView opens the same FamilyView with
            // JalmeVoGrid. For a payment runner this one variable goes to AddChild four times:
            // JalmeVoOnlyGroup, Favorites, People and Financial Management. For a user who is not
            // a runner and whose EnableTuitionManagement setting is false, it goes only to People
            // and Financial Management.
            var familyView = new TreeNode
            {
                Title = "Families",
                SearchHint = "Family",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FamilyView).GetFullName(),
                SecureWith = Secure(typeof(Family))
            };

            // Shares the Family check and SearchHint with familyView and differs in Command. It
            // can reach the menu under TuitionGroup for payment runners and under People for
            // JalmeVo admins; a user for whom both checks are true gets it in both places.
            var jalmevoGridFamilyView = new TreeNode
            {
                Title = "Families (JalmeVo)",
                SearchHint = "Family",
                Command = "JalmeVoGrid",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FamilyView).GetFullName(),
                SecureWith = Secure(typeof(Family))
            };

            // Gated by EvaluationMatrix, the same check as the evaluation matrix import/export
            // launcher, not by a feedback type. Both sit in the Courses "Other" group.
            var feedbackReconcileLauncherView = new TreeNode
            {
                Title = "Import/Export Reflections",
                SearchHint = "Feedback",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FeedbackReconcileLauncherView).GetFullName(),
                SecureWith = Secure(typeof(EvaluationMatrix))
            };

            var feedbackReceiverView = new TreeNode
            {
                Title = "Receiver",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FeedbackReceiverView).GetFullName(),
                SecureWith = Secure(typeof(FeedbackReceiver))
            };

            var feedbackProviderView = new TreeNode
            {
                Title = "Provider",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FeedbackProviderView).GetFullName(),
                SecureWith = Secure(typeof(FeedbackProvider))
            };

            // Uses the short icon name IconFilters. It is the second Favorites entry and is not
            // added anywhere else. DashboardFilter opens the same view with GRID and the same VIEW
            // check on Filter.
            var filterView = new TreeNode
            {
                Title = "Filters & Queries",
                Command = "GRID",
                IconUrl = "IconFilters",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FilterView).GetFullName(),
                SecureWith = Secure(typeof(Filter))
            };

            // Filter categories are a Settings entry, fifth after portalSetup, away from
            // filterView in Favorites, and check FilterCategory.
            var filterCategoryView = new TreeNode
            {
                Title = "Filter Categories",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FilterCategoryView).GetFullName(),
                SecureWith = Secure(typeof(FilterCategory))
            };

            // Titled Donation Funds, while the view and the type are Fund. It is second in
            // Donation Other Tools.
            var fundView = new TreeNode
            {
                Title = "Donation Funds",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(FundView).GetFullName(),
                SecureWith = Secure(typeof(Fund))
            };

            // Gradebook scale templates and special notations are added together in Type
            // Management after assessmentPeriodType, each with its own type check.
            var gradebookScaleTemplateView = new TreeNode
            {
                Title = "Gradebook Scale Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(GradebookScaleTemplateView).GetFullName(),
                SecureWith = Secure(typeof(GradebookScaleTemplate))
            };

            // Directly follows gradebookScaleTemplateView in Type Management and precedes
            // diplomaTypeView.
            var gradebookSpecialNotationItemView = new TreeNode
            {
                Title = "Gradebook Special Notations",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(GradebookSpecialNotationItemView).GetFullName(),
                SecureWith = Secure(typeof(GradebookSpecialNotationItem))
            };

            // Added to Type Management between diplomaTypeView and courseProgramOfStudyView, with
            // a VIEW check on GraduationProgramOfStudy.
            var graduationProgramOfStudyView = new TreeNode
            {
                Title = "Graduation Program of Study Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(GraduationProgramOfStudyView).GetFullName(),
                SecureWith = Secure(typeof(GraduationProgramOfStudy))
            };

            // Heard About is in Type Management, between emailType and noteTypeView.
            var heardAboutView = new TreeNode
            {
                Title = "Heard About",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HeardAboutView).GetFullName(),
                SecureWith = Secure(typeof(HeardAbout))
            };

            // The four health setup grids go into Health Setup under System in the order
            // medication categories, conditions, permissions, vaccinations. Three of them also
            // have a Student...Parameters query under Students that names the same type;
            // permissions has no query.
            var healthMedicationCategoryView = new TreeNode
            {
                Title = "Health Medication Categories",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthMedicationCategoryView).GetFullName(),
                SecureWith = Secure(typeof(HealthMedicationCategory))
            };


            // Second Health Setup grid. conditionCheckForStudents opens this same view with
            // StudentConditionParameters and the same HealthCondition check.
            var healthConditionView = new TreeNode
            {
                Title = "Health Conditions",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthConditionView).GetFullName(),
                SecureWith = Secure(typeof(HealthCondition))
            };

            // Third Health Setup grid, with a VIEW check on HealthPermission. The matching import
            // is in Imports and checks ImportLog.
            var healthPermissionView = new TreeNode
            {
                Title = "Health Permissions Setup",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthPermissionView).GetFullName(),
                SecureWith = Secure(typeof(HealthPermission))
            };

            // Last Health Setup grid. vaccinationCheckForStudents opens this same view type with
            // its own command and the same HealthVaccination check.
            var healthVaccinationView = new TreeNode
            {
                Title = "Vaccinations",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthVaccinationView).GetFullName(),
                SecureWith = Secure(typeof(HealthVaccination))
            };

            // Second System Logs entry, after activityLog, with a VIEW check on HistoryLog.
            var historyLogView = new TreeNode
            {
                Title = "History Logs",
                ActionPropertyName = "Launch",
                Command = "GRID",
                ViewTypeFullyQualified = typeof(HistoryLogView).GetFullName(),
                SecureWith = Secure(typeof(HistoryLog))
            };

            // No SecureWith. It is shown in Document Center without any type permission.
            var featureView = new TreeNode
            {
                Title = "Help Videos",
                ActionPropertyName = "Launch",
                Command = "VIDEOS",
                ViewTypeFullyQualified = typeof(FeatureView).GetFullName(),
            };

            // Holiday List is in the Attendance Other group after attendanceHours, with a VIEW
            // check on HolidayList.
            var holidayListView = new TreeNode
            {
                Title = "Holiday List",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HolidayListView).GetFullName(),
                SecureWith = Secure(typeof(HolidayList))
            };

            // Listed in Imports but checks Picture rather than ImportLog, so it is outside the run
            // of ImportLog-checked import entries declared below. Its Command is IMPORT, not the
            // UPLOAD used by those entries.
            var importPictureView = new TreeNode
            {
                Title = "Import Pictures",
                Command = "IMPORT",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PictureView).GetFullName(),
                SecureWith = Secure(typeof(Picture))
            };

            // Also placed in Imports, right after importPictureView, with its own ImportColumnMap
            // check rather than ImportLog.
            var importColumnMapView = new TreeNode
            {
                Title = "Import Column Map",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ImportColumnMapView).GetFullName(),
                SecureWith = Secure(typeof(ImportColumnMap))
            };

            // The variable name and the title differ; it opens CompanyReconcileView with Command
            // "UPLOAD".
            var globalSetupView = new TreeNode
            {
                Title = "Company Reconcile",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CompanyReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Every import and reconcile item from here down to donationPaymentImportView checks
            // ImportLog, as does importLogView. Granting that one type shows the whole Imports
            // group at once. There is no per-import gate in this method.
            var healthVaccinationImportView = new TreeNode
            {
                Title = "Vaccination Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthVaccinationImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // The four health imports are added near the end of Imports, after
            // healthCareProviderReconcileView, in the order conditions, permissions, medication,
            // vaccination, which differs from their declaration order here.
            var healthConditionImportView = new TreeNode
            {
                Title = "Health Condition Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthConditionImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Third of the four health imports in Imports, after the permissions import.
            var healthMedicationCategoryImportView = new TreeNode
            {
                Title = "Medication Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthMedicationCategoryImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Second of the four health imports in Imports, directly after the conditions import.
            var healthPermissionImportView = new TreeNode
            {
                Title = "Health Permissions Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthPermissionImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // SearchHint Import. It comes right before the four health imports in the Imports
            // list.
            var healthCareProviderReconcileView = new TreeNode
            {
                Title = "Health Care Providers Reconcile",
                SearchHint = "Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthCareProviderReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Registration Reconcile checks ImportLog, while the registration screens
            // autoRegisterView and registrationCleanupView check Registration.
            var registrationReconcileView = new TreeNode
            {
                Title = "Registration Reconcile",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(RegistrationReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Added to Imports after registrationReconcileView and before taskTemplateImportView.
            var outsideCourseReconcileView = new TreeNode
            {
                Title = "Outside/Transfer Course Reconcile",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(OutsideCourseReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Task Template Import checks ImportLog, while the Task Templates grid checks
            // TaskTemplate, so the two task template screens name different types.
            var taskTemplateImportView = new TreeNode
            {
                Title = "Task Template Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskTemplateImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Added to Imports after taskTemplateImportView, with the same ImportLog check as its
            // neighbours.
            var courseTemplateImportView = new TreeNode
            {
                Title = "Course Template Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(CourseTemplateImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Added to Imports after globalSetupView and before registrationReconcileView.
            var notesImportView = new TreeNode
            {
                Title = "Notes Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(NotesImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Event Import and the ICS import are added under Calendars Other in the order ICS
            // then event, and under Imports in the order event then ICS.
            var eventImportView = new TreeNode
            {
                Title = "Event Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EventImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Second entry in Imports, right after importLogView.
            var tadsReconcileView = new TreeNode
            {
                Title = "Student + Family Import (TADS format)",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TADSReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Last entry in Calendars Other, and in Imports directly after eventImportView.
            var icsImportView = new TreeNode
            {
                Title = "Import .ICS Calendar File",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ICSImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Leads Import and the next import declared below are added one after the other in
            // Imports. Both check ImportLog, not the Lead type named by the lead screens.
            var leadReconcileView = new TreeNode
            {
                Title = "Leads Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };
            
            // Added to Imports after leadReconcileView and before globalSetupView.
            var ravennaLeadsImportView = new TreeNode
            {
                Title = "Ravenna Leads Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(RavennaLeadsImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // First child of Imports, ahead of the twenty-two import and reconcile entries that
            // follow it there.
            var importLogView = new TreeNode
            {
                Title = "Import Logs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ImportLogView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // SearchHint Person. It is third in Imports, after the second import entry and before
            // employeeReconcileView.
            var personReconcileView = new TreeNode
            {
                Title = "People Reconcile",
                SearchHint = "Person",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PersonReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Fourth in Imports. SearchHint Import, the same hint healthCareProviderReconcileView
            // carries.
            var employeeReconcileView = new TreeNode
            {
                Title = "Employee Reconcile",
                SearchHint = "Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EmployeeReconcileView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Donation and pledge payment imports follow employeeReconcileView in Imports. They
            // name ImportLog in SecureWith rather than Donation.
            var donationImportView = new TreeNode
            {
                Title = "Donation Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            // Sixth in Imports, directly after donationImportView.
            var donationPaymentImportView = new TreeNode
            {
                Title = "Pledge Payments Import",
                Command = "UPLOAD",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationPaymentImportView).GetFullName(),
                SecureWith = Secure(typeof(ImportLog))
            };

            var inquiryView = new TreeNode
            {
                Title = "Inquiries",
                SearchHint = "Inquiry",
                IconUrl = "https://assets.example/Icons/inquiry_todo.png",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(InquiryView).GetFullName(),
                SecureWith = Secure(typeof(Inquiry))
            };

            var inquiryTemplateView = new TreeNode
            {
                Title = "Inquiry Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(InquiryTemplateView).GetFullName(),
                SecureWith = Secure(typeof(InquiryTemplate))
            };

            // Command Dashboard in mixed case, while viewCacheView uses upper-case DASHBOARD; copy
            // the exact string. It is the first child of Financial Management, the last child of
            // Type Management and, for payment runners, the third child of AccountingGroup.
            var integrationMappingView = new TreeNode
            {
                Title = "Integrations (QBO)",
                SearchHint = "QuickBooks, QuickBooks Online",
                Command = "Dashboard",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(IntegrationMappingView).GetFullName(),
                SecureWith = Secure(typeof(IntegrationMapping))
            };

            // Integration Data is the fifteenth of the sixteen Settings entries, while the
            // integration mapping screen is placed in Financial Management and Type Management.
            var integrationDataView = new TreeNode
            {
                Title = "Integration Data",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(IntegrationDataView).GetFullName(),
                SecureWith = Secure(typeof(IntegrationData))
            };

            // Never passed to AddChild itself; only its JalmeVo copy at the end of the JalmeVo
            // admin block in Financial Management reaches the tree, directly above paymentView.
            var integrationEventView = new TreeNode
            {
                Title = "Integration Event",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(IntegrationEventView).GetFullName(),
                SecureWith = Secure(typeof(IntegrationEvent))
            };

            // DocumentView backs three items that differ only in Command. This one uses
            // "INTERNALGRID"; privateDocumentView uses "PRIVATEGRID" and publicDocumentView uses
            // "PUBLICGRID". All three check Document.
            var internalDocumentView = new TreeNode
            {
                Title = "Internal Documents",
                Command = "INTERNALGRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentView).GetFullName(),
                SecureWith = Secure(typeof(Document))
            };

            // Gated by TransactionDetail, while paymentView and outstandingInvoicesView check
            // Invoice. Changing TransactionDetail permissions therefore changes who sees Invoices,
            // and changing Invoice permissions does not.
            var invoiceView = new TreeNode
            {
                Title = "Invoices",
                IconUrl = "https://assets.example/Icons/document_spreadsheet.png",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(InvoiceView).GetFullName(),
                SecureWith = Secure(typeof(TransactionDetail))
            };

            // Third System Logs entry, after historyLogView, with a VIEW check on
            // IPAddressTracking.
            var ipAddressTrackingView = new TreeNode
            {
                Title = "IP Address Tracking",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(IPAddressTrackingView).GetFullName(),
                SecureWith = Secure(typeof(IPAddressTracking))
            };

            // Leads grid. It is the second direct child of Admissions/Leads, after
            // leadQuickAddView, and is also added under TuitionGroup for payment runners.
            // DashboardLeads opens the same view and command with a VIEW check on Lead.
            var leadView = new TreeNode
            {
                Title = "Leads",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            var leadInquiryView = new TreeNode
            {
                Title = "Lead Inquiries",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadInquiryView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // First child of Online Applications and, for payment runners, also in TuitionGroup.
            // It opens LeadApplicationView with GRID and checks Lead, as DashboardApplications
            // does.
            var leadApplicationView = new TreeNode
            {
                Title = "Submitted/Pending Applications",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadApplicationView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Checks LeadContract, as does createOfficialLeadContractCopiesUtilityView.
            // leadContractMultiPartFormView and the other contract form items check Lead instead.
            var leadContractView = new TreeNode
            {
                Title = "Submitted/Pending Contracts",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadContractView).GetFullName(),
                SecureWith = Secure(typeof(LeadContract))
            };

            // Command "NEW" with a form layout. leadApplicationMultiPartFormViewCommonDisplay
            // opens the same view with "GRID". Both are listed under Online Applications.
            var leadApplicationMultiPartFormView = new TreeNode
            {
                Title = "Create New Application Form",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                Command = "NEW",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadApplicationMultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Command "NEW" with a form layout, gated by Lead rather than LeadContract.
            // leadContractMultiPartFormViewCommonDisplay opens the same view as a grid.
            var leadContractMultiPartFormView = new TreeNode
            {
                Title = "Create New Contract Form",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                Command = "NEW",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadContractMultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Lead statuses are added to Enrollment & Inquiries Setup after leadPhaseView and
            // before leadStatusReasonView.
            var leadStatusView = new TreeNode
            {
                Title = "Lead Statuses",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadStatusView).GetFullName(),
                SecureWith = Secure(typeof(LeadStatus))
            };

            // Like most lead setup items here (phases, workflow configurations, contract line
            // items and payment schedules), this checks Lead rather than a type of its own. Only
            // leadStatusView and leadContractView use their own types.
            var leadStatusReasonView = new TreeNode
            {
                Title = "Lead Status Reasons",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadStatusReasonView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Fourth entry in Enrollment & Inquiries Setup, after the two workflow configuration
            // screens.
            var leadPhaseView = new TreeNode
            {
                Title = "Lead Phases",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadPhaseView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // First child of Enrollment & Inquiries Setup, and for payment runners also the last
            // lead screen in TuitionGroup, directly before the two payment-plan entries.
            var leadEnrollmentConfigurationView = new TreeNode
            {
                Title = "Lead Enrollment Configuration",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadEnrollmentConfigurationView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            var leadWorkflowView = new TreeNode
            {
                Title = "Lead Workflow Configuration",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadWorkflowConfigurationView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // Line item templates and payment schedules are added to Online Contracts after the
            // two contract form entries, not to the setup subgroup.
            var leadContractLineItemTemplateView = new TreeNode
            {
                Title = "Lead Contract Line Item Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadContractLineItemTemplateView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // Fifth entry in Online Contracts, directly before the contract copies utility.
            var leadContractPaymentScheduleView = new TreeNode
            {
                Title = "Lead Contract Payment Schedules",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadContractPaymentScheduleView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // The enrollment and re-enrollment workflow configurations are added back to back
            // after leadEnrollmentConfigurationView in Enrollment & Inquiries Setup.
            var leadWorkflowConfigurationForEnrollmentsView = new TreeNode
            {
                Title = "Lead Workflow Configuration (Enrollment)",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadWorkflowConfigurationForEnrollmentsView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // Command "REENROLLMENTGRID" rather than "GRID". The enrollment configuration above
            // uses "GRID" on its own view type.
            var leadWorkflowConfigurationForReenrollmentsView = new TreeNode
            {
                Title = "Lead Workflow Configuration (Re-enrollment)",
                Command = "REENROLLMENTGRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadWorkflowConfigurationForReenrollmentsView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            var leadConversionView = new TreeNode
            {
                Title = "Lead Convert from Inquiry",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadConversionView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Command MAIN. It sits in Enrollment & Inquiries Setup after leadStatusReasonView,
            // not in Lead Reports with the charts.
            var leadStatusSummaryView = new TreeNode
            {
                Title = "Lead Status Summary",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadStatusSummaryView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // LeadView with "NEW" and a form layout. leadView is the same view as a grid, and both
            // check Lead.
            var leadQuickAddView = new TreeNode
            {
                Title = "Quick Add Lead",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                Command = "NEW",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            var matriculationStatusView = new TreeNode
            {
                Title = "Matriculation Statuses",
                SearchHint = "Matriculation",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MatriculationStatusView).GetFullName(),
                SecureWith = Secure(typeof(MatriculationStatus))
            };

            // PermissionableView with "GRID". quickPermissionCreateView opens the same view with
            // "QUICK" and a form layout, and both check Permissionable.
            var permissions = new TreeNode
            {
                Title = "Manage Permissionables",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PermissionableView).GetFullName(),
                SecureWith = Secure(typeof(Permissionable))
            };

            // Titled Custom Forms, while the view is MetaDataGroupView. It and picklistView are
            // the two children of the Custom Fields subgroup of Forms.
            var metaDataGroupView = new TreeNode
            {
                Title = "Custom Forms",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MetaDataGroupView).GetFullName(),
                SecureWith = Secure(typeof(MetaDataGroup))
            };

            // Command NEW with a form layout. It is the first child of the Multi-Page Forms
            // subgroup and checks MultiPartForm.
            var multiPartFormView = new TreeNode
            {
                Title = "Create New Multi-Page Form (MPF)",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                Command = "NEW",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(MultiPartForm))
            };

            var multiPartFormViewCommonDisplay = new TreeNode
            {
                Title = "View/Edit All MPFs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(MultiPartForm))
            };

            // Combined list of submitted forms, third in Submitted Forms after the two batch
            // views. DashboardSubmittedForms opens the same view with GRID but checks
            // MultiPartForm, while this entry checks MultiPartFormRequest.
            var multiPartFormRequestView = new TreeNode
            {
                Title = "Submitted/Pending Enrollment and People Forms (Combined)",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MultiPartFormRequestView).GetFullName(),
                SecureWith = Secure(typeof(MultiPartFormRequest))
            };

            // Second child of Multi-Page Forms. It checks MultiPartForm, the same type as
            // multiPartFormView, although it opens its own view type.
            var informationRequestMultiPartFormView = new TreeNode
            {
                Title = "View/Edit Enrollment and People MPFs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(InformationRequestMultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(MultiPartForm))
            };

            // Same view type as leadApplicationMultiPartFormView, with GRID instead of NEW and
            // with neither an icon nor a form layout.
            var leadApplicationMultiPartFormViewCommonDisplay = new TreeNode
            {
                Title = "View/Edit Application Forms",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadApplicationMultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Third entry in Online Contracts, after the create form entry that opens this same
            // view type with NEW.
            var leadContractMultiPartFormViewCommonDisplay = new TreeNode
            {
                Title = "View/Edit Contract Forms",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(LeadContractMultiPartFormView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };

            // Both batch items check MultiPartFormRequestBatch. The combined list,
            // multiPartFormRequestView, checks MultiPartFormRequest.
            var mPFEnrollmentBatchRequestView = new TreeNode
            {
                Title = "Submitted/Pending Enrollment Forms ONLY",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MPFEnrollmentBatchRequestView).GetFullName(),
                SecureWith = Secure(typeof(MultiPartFormRequestBatch))
            };

            // Second child of Submitted Forms, after the enrollment batch view.
            var mPFPeopleBatchRequestView = new TreeNode
            {
                Title = "Submitted/Pending People Forms ONLY",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MPFPeopleBatchRequestView).GetFullName(),
                SecureWith = Secure(typeof(MultiPartFormRequestBatch))
            };

            // No SecureWith of its own. It is reached only through SettingsGroup, which checks
            // User.
            var myAccountProfessionalView = new TreeNode
            {
                PanelLayout = "form",
                Title = "My Account",
                Command = "EDIT",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(MyAccountView).GetFullName()
            };

            // First child of DonationGroup. It opens DonationAdminNewView with MAIN and a form
            // layout and checks VIEW on Donation, while DashboardNewDonation opens the same view
            // and command with an ADD check on Donation.
            var newDonationView = new TreeNode
            {
                Title = "New Donation",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                PanelLayout = "form",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationAdminNewView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Tag New Families checks Person, not Family. It sits in People Other after emailSent
            // and before the zip download items.
            var newFamiliesUtilityView = new TreeNode
            {
                Title = "Tag New Families",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(NewFamiliesUtilityView).GetFullName(),
                SecureWith = Secure(typeof(Person))
            };

            // Added to Type Management after heardAboutView and before phoneNumberTypeView.
            var noteTypeView = new TreeNode
            {
                Title = "Note Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(NoteTypeView).GetFullName(),
                SecureWith = Secure(typeof(NoteType))
            };

            var outstandingInvoicesView = new TreeNode
            {
                Title = "Outstanding Invoices",
                Command = "SEARCH",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(QuickPaymentView).GetFullName(),
                SecureWith = Secure(typeof(Invoice))
            };

            // The zip download items here and schoolMessengerView are gated by Person, the same
            // check as People Records. They all sit in the People "Other" group.
            var outstandingInvoicesExportToParentSquareView = new TreeNode
            {
                Title = "ParentSquare Zip Download",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ParentSquareView).GetFullName(),
                SecureWith = Secure(typeof(Person))
            };

            // Eighth entry in People Other, directly after the ParentSquare zip download.
            var outstandingInvoicesExportToOffice365View = new TreeNode
            {
                Title = "Office365 Zip Download",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(Office365View).GetFullName(),
                SecureWith = Secure(typeof(Person))
            };

            // Payment Plans grid. The variable is never passed to AddChild itself; it is only the
            // source for a JalmeVo copy, so users for whom CurrentUserIsJalmeVoAdmin is false get
            // no Payment Plans entry from this method.
            var paymentPlanView = new TreeNode
            {
                Title = "Payment Plans",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PaymentPlanView).GetFullName(),
                SecureWith = Secure(typeof(PaymentPlan))
            };

            // SearchHint Policy. Under its own title it appears only in TuitionGroup for payment
            // runners, and its copy appears in Financial Management for JalmeVo admins. A user who
            // is neither gets no payment plan policy entry.
            var paymentPlanPolicyView = new TreeNode
            {
                Title = "Payment Plan Policies",
                SearchHint = "Policy",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PaymentPlanPolicyView).GetFullName(),
                SecureWith = Secure(typeof(PaymentPlanPolicy))
            };

            // Payments grid on PaymentView with a VIEW check on Invoice. It is added to Financial
            // Management after the conditional copies block.
            var paymentView = new TreeNode
            {
                Title = "Payments",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PaymentView).GetFullName(),
                SecureWith = Secure(typeof(Invoice))
            };

            // People Records is the third Favorites entry and the first People entry, the same
            // variable in both. DashboardPeople opens this view with GRID and the same VIEW check
            // on Person.
            var personView = new TreeNode
            {
                Title = "People Records",
                Command = "GRID",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/person.png",
                ViewTypeFullyQualified = typeof(PersonView).GetFullName(),
                SecureWith = Secure(typeof(Person))
            };

            // SearchHint is a long list of terms separated by commas. The item checks
            // ClientSetting, not Person.
            var personUtility = new TreeNode
            {
                Title = "People Utilities",
                SearchHint = "Merge Duplicate People , Find Duplicate People , Merge Address , Salutations and Greetings , Merge Duplicate Students , Find Duplicate Students , Phone , Email , Related , Salutations , Greetings , Alumni , Address",
                Command = "PERSONGENERALUTILITIES",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PersonUtilityView).GetFullName(),
                SecureWith = Secure(typeof(ClientSetting))
            };

            // Phone numbers are the third entry in People Other; phone number types are in Type
            // Management. Each names its own type.
            var phoneNumberView = new TreeNode
            {
                Title = "Phone Numbers",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PhoneNumberView).GetFullName(),
                SecureWith = Secure(typeof(PhoneNumber))
            };

            // Added to Type Management after noteTypeView and before relativeTypeView, with a VIEW
            // check on PhoneNumberType.
            var phoneNumberTypeView = new TreeNode
            {
                Title = "Phone Number Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PhoneNumberTypeView).GetFullName(),
                SecureWith = Secure(typeof(PhoneNumberType))
            };

            // Titled Custom Drop-Down Lists, while the view is PicklistView. It is the second
            // child of Custom Fields.
            var picklistView = new TreeNode
            {
                Title = "Custom Drop-Down Lists",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PicklistView).GetFullName(),
                SecureWith = Secure(typeof(Picklist))
            };

            // Both pledge calendars and the pledge table check Donation, not a pledge type.
            var pledgePaidPaymentDueView = new TreeNode
            {
                Title = "Pledge Paid Payments (Calendar)",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PledgePaidPaymentDueCalendar).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Unpaid payments due calendar. In Pledges the order is table, paid calendar, unpaid
            // calendar, then renewable pledges.
            var pledgeUnpaidPaymentDueView = new TreeNode
            {
                Title = "Pledge Unpaid Payments Due (Calendar)",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PledgeUnpaidPaymentDueCalendar).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // First child of the Pledges subgroup, the only pledge screen there that opens with
            // GRID rather than POPULATE or RENEWABLEPLEDGES.
            var pledgePaymentDueView = new TreeNode
            {
                Title = "Pledge Payments Due (Table)",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PledgePaymentsDueView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Command MAIN on PortalSetupView. It is the fourth Settings entry, after
            // clientSettingView, and for payment runners also the first entry of the Accounting
            // Other subgroup of JalmeVo Only.
            var portalSetup = new TreeNode
            {
                Title = "Portal Setup",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PortalSetupView).GetFullName(),
                SecureWith = Secure(typeof(ClientSetting))
            };

            // Titled My Documents. In Document Center the order is featureView, then private,
            // internal and public documents, then the Other subgroup.
            var privateDocumentView = new TreeNode
            {
                Title = "My Documents",
                Command = "PRIVATEGRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentView).GetFullName(),
                SecureWith = Secure(typeof(Document))
            };

            // Programs and program groups go into the Students Other group right after
            // reenrollmentView, each with its own type check.
            var programView = new TreeNode
            {
                Title = "Programs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ProgramView).GetFullName(),
                SecureWith = Secure(typeof(Program))
            };

            // Third entry in the Students Other group, before changeStudentPrograms.
            var programGroupView = new TreeNode
            {
                Title = "Program Groups",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ProgramGroupView).GetFullName(),
                SecureWith = Secure(typeof(ProgramGroup))
            };

            // Last of the three DocumentView entries in Document Center, directly before the Other
            // subgroup.
            var publicDocumentView = new TreeNode
            {
                Title = "Public Documents",
                Command = "PUBLICGRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DocumentView).GetFullName(),
                SecureWith = Secure(typeof(Document))
            };

            // Titled Discipline, while the view and the type are Punishment. It is the first child
            // of the Attendance Other group; punishmentTypeView, which checks PunishmentType, is
            // seventh there.
            var punishmentView = new TreeNode
            {
                Title = "Discipline",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PunishmentView).GetFullName(),
                SecureWith = Secure(typeof(Punishment))
            };

            // Seventh entry in the Attendance Other group, after holidayListView.
            var punishmentTypeView = new TreeNode
            {
                Title = "Punishment Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PunishmentTypeView).GetFullName(),
                SecureWith = Secure(typeof(PunishmentType))
            };

            // First child of Security, ahead of the Manage Permissionables grid that opens the
            // same view type with GRID.
            var quickPermissionCreateView = new TreeNode
            {
                Title = "Quick Permissionable Creator",
                PanelLayout = "form",
                Command = "QUICK",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PermissionableView).GetFullName(),
                SecureWith = Secure(typeof(Permissionable))
            };

            // EnrollmentView with Command "REENROLLMENT" and a form layout, gated by Enrollment.
            // It is added both under Admissions/Leads and under the Students "Other" group.
            var reenrollmentView = new TreeNode
            {
                Title = "Re-enrollment Tool",
                Command = "REENROLLMENT",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(EnrollmentView).GetFullName(),
                SecureWith = Secure(typeof(Enrollment)),
                PanelLayout = "form"
            };

            // Re-enrollment leads, the third direct entry of Admissions/Leads and also in
            // TuitionGroup for payment runners. It checks Lead, not Enrollment, unlike
            // reenrollmentView, which is added right after it.
            var reenrollLeadView = new TreeNode
            {
                Title = "Re-enrollment Leads",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ReenrollLeadView).GetFullName(),
                SecureWith = Secure(typeof(Lead))
            };
            
            // Last child of Enrollment & Inquiries Setup, after taskTemplateImportView, with a
            // VIEW check on ReferenceRequestTemplate.
            var referenceRequestTemplateView = new TreeNode
            {
                Title = "Reference Request Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ReferenceRequestTemplateView).GetFullName(),
                SecureWith = Secure(typeof(ReferenceRequestTemplate))
            };

            // Opens RegistrationView with ADVANCEDSEARCHWRAPPER and checks Registration. It is the
            // sixth entry in the Courses Other group.
            var registrationCleanupView = new TreeNode
            {
                Title = "Registration Cleanup",
                Command = "ADVANCEDSEARCHWRAPPER",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(RegistrationView).GetFullName(),
                SecureWith = Secure(typeof(Registration))
            };

            // Renewable pledges are the last entry in Pledges. This is DonationView under another
            // command, so it shares the Donation check with the Donations grid.
            var renewablePledgesView = new TreeNode
            {
                Title = "Renewable Pledges",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                PanelLayout = "form",
                Command = "RENEWABLEPLEDGES",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(DonationView).GetFullName(),
                SecureWith = Secure(typeof(Donation))
            };

            // Added to Type Management after phoneNumberTypeView and before resourceTypeView.
            var relativeTypeView = new TreeNode
            {
                Title = "Relative Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(RelativeTypeView).GetFullName(),
                SecureWith = Secure(typeof(RelativeType))
            };

            // Gated by ReportParameterTemplate and listed under User Management.
            // reportParameterTemplateViewCurrentUser uses the same view with "GridCurrentUser" and
            // no SecureWith.
            var reportParameterTemplateView = new TreeNode
            {
                Title = "All Report Parameter Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ReportParameterTemplateView).GetFullName(),
                SecureWith = Secure(typeof(ReportParameterTemplate))
            };

            // No SecureWith, so every user who reaches the menu gets this item. It is added
            // directly under Miscellaneous, not inside a subgroup.
            var reportParameterTemplateViewCurrentUser = new TreeNode
            {
                Title = "My Report Parameter Templates",
                Command = "GridCurrentUser",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ReportParameterTemplateView).GetFullName()
            };

            var devexpresstest = new TreeNode
            {
                Title = "Report Viewer (Old)",
                IconUrl = "IconPrint",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                Command = "CHOOSER",
                ViewTypeFullyQualified = typeof(DevExpressReportChooser).GetFullName()
            };

            // No SecureWith. The report viewer is in Favorites for every user.
            var reportSelectorView = new TreeNode
            {
                Title = "Report Viewer",
                IconUrl = "IconPrint",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                Command = "MAIN",
                ViewTypeFullyQualified = typeof(ReportSelectorView).GetFullName()
            };

            // The resources grid and calendar both check Resource and are the first two entries of
            // Calendars Other, grid first. resourceTypeView, which checks ResourceType, is in Type
            // Management instead.
            var resourceCalendarView = new TreeNode
            {
                Title = "Resources Calendar",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ResourceCalendar).GetFullName(),
                SecureWith = Secure(typeof(Resource))
            };

            // First entry of Calendars Other.
            var resourceView = new TreeNode
            {
                Title = "Resources",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ResourceView).GetFullName(),
                SecureWith = Secure(typeof(Resource))
            };

            // Added to Type Management after relativeTypeView and before taskTypeView.
            var resourceTypeView = new TreeNode
            {
                Title = "Resources Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ResourceTypeView).GetFullName(),
                SecureWith = Secure(typeof(ResourceType))
            };

            // Roles and Permissions opens RolesView and is the first child of Internal User Tools.
            // roleView, which checks Role, is a different screen placed under Donations.
            var rolesView = new TreeNode
            {
                Title = "Roles and Permissions",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(RolesView).GetFullName(),
                SecureWith = Secure(typeof(Permissionable))
            };

            // Gated by Role and titled for donation reports. It is listed under Donations, Other
            // Tools, together with subRoleView.
            var roleView = new TreeNode
            {
                Title = "Donation Report Roles",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(RoleView).GetFullName(),
                SecureWith = Secure(typeof(Role))
            };

            // Seventh entry in Donation Other Tools, directly after roleView.
            var subRoleView = new TreeNode
            {
                Title = "Donation Report SubRoles",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SubRoleView).GetFullName(),
                SecureWith = Secure(typeof(SubRole))
            };

            // School days and school day types are the eighth and ninth Attendance Other entries,
            // and share the SearchHint Attendance with a trailing space.
            var schoolDayView = new TreeNode
            {
                Title = "School Days",
                SearchHint = "Attendance ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SchoolDayView).GetFullName(),
                SecureWith = Secure(typeof(SchoolDay))
            };

            // Ninth entry in the Attendance Other group, before truancyRuleView.
            var schoolDayTypeView = new TreeNode
            {
                Title = "School Day Types",
                SearchHint = "Attendance ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SchoolDayTypeView).GetFullName(),
                SecureWith = Secure(typeof(SchoolDayType))
            };

            // School Districts sit in Students Other after changeStudentPrograms and before
            // termView, with a VIEW check on SchoolDistrict.
            var schoolDistrictView = new TreeNode
            {
                Title = "School Districts",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SchoolDistrictView).GetFullName(),
                SecureWith = Secure(typeof(SchoolDistrict))
            };

            // Sixth entry in People Other, ahead of the two other zip downloads.
            var schoolMessengerView = new TreeNode
            {
                Title = "SchoolMessenger Zip Download",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SchoolMessengerView).GetFullName(),
                SecureWith = Secure(typeof(Person))
            };

            // Snippets are the eleventh Settings entry, after myAccountProfessionalView.
            var snippetView = new TreeNode
            {
                Title = "Snippets",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SnippetView).GetFullName(),
                SecureWith = Secure(typeof(Snippet))
            };

            // Uses the nested type StudentView.QuickAdd rather than StudentView with a command,
            // unlike the other quick-add items.
            var studentQuickAddView = new TreeNode
            {
                Title = "Quick Add Student",
                IconUrl = "https://assets.example/Icons/edit_add.png",
                Command = "NEW",
                PanelLayout = "form",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(StudentView.QuickAdd).GetFullName(),
                SecureWith = Secure(typeof(Student))
            };

            // Added to People right after personView and to Students after studentQuickAddView.
            // DashboardStudent opens the same view type with GRID and the same VIEW check on
            // Student.
            var students = new TreeNode
            {
                Title = "Student Records",
                SearchHint = "Students ",
                IconUrl = "https://assets.example/Icons/person_woman_man.png",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(StudentView).GetFullName(),
                SecureWith = Secure(typeof(Student))
            };

            var studentTree = new TreeNode
            {
                Title = "Student Tree",
                Command = "TREE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(StudentView).GetFullName(),
                SecureWith = Secure(typeof(Student))
            };

            // Titled Academic Years, while the type is SuperTerm. In Students Other it comes after
            // termView, then assessmentAveraging, then the academic year tree.
            var superTermView = new TreeNode
            {
                Title = "Academic Years",
                SearchHint = "Super Term ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SuperTermView).GetFullName(),
                SecureWith = Secure(typeof(SuperTerm))
            };

            // SuperTermView with "TREE". tagTreeView uses the same command on TagView.
            var superTermTreeView = new TreeNode
            {
                Title = "Academic Year Tree",
                Command = "TREE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SuperTermView).GetFullName(),
                SecureWith = Secure(typeof(SuperTerm))
            };

            // System Error Logs is the last child of System Logs and, for payment runners, the
            // third entry in the Accounting Other subgroup.
            var systemLogView = new TreeNode
            {
                Title = "System Error Logs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SystemLogView).GetFullName(),
                SecureWith = Secure(typeof(SystemLog))
            };

            // First Settings entry, with a VIEW check on SystemMessage.
            var systemMessageView = new TreeNode
            {
                Title = "System Messages",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SystemMessageView).GetFullName(),
                SecureWith = Secure(typeof(SystemMessage))
            };

            // System Work appears twelfth under Settings and, for payment runners, second in the
            // Accounting Other subgroup, as the same variable.
            var systemWorkView = new TreeNode
            {
                Title = "System Work",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(SystemWorkView).GetFullName(),
                SecureWith = Secure(typeof(SystemWork))
            };

            // In the Tags group the order is tags, tag groups, tag tree. The tags grid and the tag
            // tree check Tag; this entry checks TagGroup.
            var tagGroupView = new TreeNode
            {
                Title = "Tag Groups",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TagGroupView).GetFullName(),
                SecureWith = Secure(typeof(TagGroup))
            };

            // First child of the Tags group, which is nested inside Miscellaneous.
            var tagView = new TreeNode
            {
                Title = "Tags",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TagView).GetFullName(),
                SecureWith = Secure(typeof(Tag))
            };

            // Last child of the Tags group.
            var tagTreeView = new TreeNode
            {
                Title = "Tag Tree",
                Command = "TREE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TagView).GetFullName(),
                SecureWith = Secure(typeof(Tag))
            };

            // Tasks grid. The Tasks top-level group holds only taskTemplateView and this entry,
            // with the template grid first. The task calendar is not in that group; it is placed
            // in Favorites.
            var taskView = new TreeNode
            {
                Title = "Tasks",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskView).GetFullName(),
                SecureWith = Secure(typeof(Task))
            };

            // "POPULATE" is the Command for every calendar screen in this method. This one is also
            // in Favorites.
            var taskCalendarView = new TreeNode
            {
                Title = "Task Calendar",
                Command = "POPULATE",
                IconUrl = "https://assets.example/Icons/tasks.png",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskCalendar).GetFullName(),
                SecureWith = Secure(typeof(Task))
            };

            var taskGroupView = new TreeNode
            {
                Title = "Task Group",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskGroupView).GetFullName(),
                SecureWith = Secure(typeof(TaskGroup))
            };

            var taskGroupView2 = new TreeNode
            {
                Title = "Task Groups",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskGroupView).GetFullName(),
                SecureWith = Secure(typeof(TaskGroup))
            };

            // First child of the Tasks top-level group, with a VIEW check on TaskTemplate.
            var taskTemplateView = new TreeNode
            {
                Title = "Task Templates",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskTemplateView).GetFullName(),
                SecureWith = Secure(typeof(TaskTemplate))
            };

            var taskTemplateTreeView = new TreeNode
            {
                Title = "Task Template Tree",
                Command = "TASKTEMPLATETREE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskTemplateView).GetFullName(),
                SecureWith = Secure(typeof(TaskTemplate))
            };

            // Type Management entry added just before integrationMappingView, which is the last
            // child there.
            var taskTypeView = new TreeNode
            {
                Title = "Task Types",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TaskTypeView).GetFullName(),
                SecureWith = Secure(typeof(TaskType))
            };

            // Teachers sit in People after students and before alumnus, with a VIEW check on
            // Teacher.
            var teacherView = new TreeNode
            {
                Title = "Teachers",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TeacherView).GetFullName(),
                SecureWith = Secure(typeof(Teacher))
            };

            // Email Templates are gated by ClientSetting, not by an email type.
            var templateView = new TreeNode
            {
                Title = "Email Templates",
                SearchHint = "Templates ",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TemplateView).GetFullName(),
                SecureWith = Secure(typeof(ClientSetting))
            };

            // Terms go into Students Other after schoolDistrictView and before superTermView.
            var termView = new TreeNode
            {
                Title = "Terms",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TermView).GetFullName(),
                SecureWith = Secure(typeof(Term))
            };

            // Thank Yous, the sixth direct child of DonationGroup, just before hotlLandingView. It
            // checks ThankYou, not Donation.
            var thankYouView = new TreeNode
            {
                Title = "Thank Yous",
                IconUrl = "https://assets.example/Icons/heart.png",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(ThankYouView).GetFullName(),
                SecureWith = Secure(typeof(ThankYou))
            };

            // PaymentPlanView with Command "TodaysPayments", gated by PaymentPlan like
            // paymentPlanView. It is added under TuitionGroup for payment runners. For JalmeVo
            // admins it is also the source of the "Run Payments (JalmeVo)" copy in Financial
            // Management.
            var paymentPlanRun = new TreeNode
            {
                Title = "Run Payments",
                Command = "TodaysPayments",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(PaymentPlanView).GetFullName(),
                SecureWith = Secure(typeof(PaymentPlan))
            };

            // Plain transaction grid with GRID. Under its own title it appears only in
            // AccountingGroup for payment runners; JalmeVo admins also get its copy in Financial
            // Management.
            var transactionDetailsView = new TreeNode
            {
                Title = "Transaction Details",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TransactionDetailView).GetFullName(),
                SecureWith = Secure(typeof(TransactionDetail))
            };

            // Under its own title this appears only in AccountingGroup for payment runners, fifth
            // of six entries there.
            var nonJalmeVoTransactionDetailsView = new TreeNode
            {
                Title = "Non-JalmeVo Transactions",
                Command = "NonJalmeVo",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TransactionDetailView).GetFullName(),
                SecureWith = Secure(typeof(TransactionDetail))
            };

            // Last entry in AccountingGroup. Its copy for JalmeVo admins is added to Financial
            // Management after the transaction details copy.
            var unresolvedTransactionDetailsView = new TreeNode
            {
                Title = "Unresolved Transactions",
                Command = "Unresolved",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TransactionDetailView).GetFullName(),
                SecureWith = Secure(typeof(TransactionDetail))
            };

            // Truancy Rules is the last Attendance Other entry; truancyViolationView, which opens
            // the same view, is second there.
            var truancyRuleView = new TreeNode
            {
                Title = "Truancy Rules",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TruancyRuleView).GetFullName(),
                SecureWith = Secure(typeof(TruancyRule))
            };

            // TruancyRuleView with "VIOLATIONS", gated by TruancyRule like truancyRuleView.
            var truancyViolationView = new TreeNode
            {
                Title = "Truancy Violations Check",
                Command = "VIOLATIONS",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(TruancyRuleView).GetFullName(),
                SecureWith = Secure(typeof(TruancyRule))
            };

            // Despite its name, this opens UserView. The UnifiedUserView screen is
            // UnifiedUserViewView below. This item is gated by Permissionable, not User, so it
            // follows the same permission as rolesView, membershipUserViewView and the
            // permissionable screens.
            var unifiedUserView = new TreeNode
            {
                Title = "Manage Galsanex User Table",
                Command = "GRID",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(UserView).GetFullName(),
                SecureWith = Secure(typeof(Permissionable))
            };

            // Opens UnifiedUserView with Command "GRID". whoisonlineView opens the same view with
            // "WHOSONLINE". Gated by User. Added under User Management for everyone who passes
            // that check, and under AccountingVariousGroup for payment runners.
            var UnifiedUserViewView = new TreeNode
            {
                Title = "Manage Users",
                Command = "GRID",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(UnifiedUserView).GetFullName(),
                SecureWith = Secure(typeof(User))
            };

            // Gated by Permissionable rather than User, like unifiedUserView and rolesView, so it
            // follows role permissions rather than the User gate used by Manage Users.
            var membershipUserViewView = new TreeNode
            {
                Title = "Manage Membership Users",
                Command = "GRID",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(MembershipUserView).GetFullName(),
                SecureWith = Secure(typeof(Permissionable))
            };

            var userCustomization = new TreeNode
            {
                PanelLayout = "form",
                Title = "Customize Your Settings",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(UserSettingView).GetFullName(),
            };

            // The three health queries use "Student...Parameters" commands on their health views.
            // Each is gated by its matching health type.
            var vaccinationCheckForStudents = new TreeNode
            {
                Title = "Vaccination Check",
                Command = "StudentVaccinationParameters",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(HealthVaccinationView).GetFullName(),
                SecureWith = Secure(typeof(HealthVaccination))
            };

            // Second entry in Health Queries, between the vaccination and medication checks.
            var conditionCheckForStudents = new TreeNode
            {
                Title = "Condition Check",
                Command = "StudentConditionParameters",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(HealthConditionView).GetFullName(),
                SecureWith = Secure(typeof(HealthCondition))
            };

            // Medication Check has no IconUrl, unlike the vaccination and condition checks. The
            // three are added to Health Queries in the order vaccination, condition, medication.
            var medCategoryForStudents = new TreeNode
            {
                Title = "Medication Check",
                Command = "StudentMedicationCategoryParameters",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(HealthMedicationCategoryView).GetFullName(),
                SecureWith = Secure(typeof(HealthMedicationCategory))
            };

            // First child of Volunteers, with a VIEW check on Volunteer.
            var volunteerView = new TreeNode
            {
                Title = "Volunteers",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(VolunteerView).GetFullName(),
                SecureWith = Secure(typeof(Volunteer))
            };

            // Seventh child of Volunteers, placed between the Activities grid and
            // activityTemplate.
            var volunteerEventView = new TreeNode
            {
                Title = "Volunteer Events",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(VolunteerEventView).GetFullName(),
                SecureWith = Secure(typeof(VolunteerEvent))
            };

            // The signup grid and signup calendar both check VolunteerSignup; in Volunteers the
            // grid comes second and the calendar third.
            var volunteerSignupCalendar = new TreeNode
            {
                Title = "Volunteer Signup Calendar",
                Command = "POPULATE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(VolunteerSignupCalendar).GetFullName(),
                SecureWith = Secure(typeof(VolunteerSignup))
            };

            // Second child of Volunteers, ahead of the signup calendar.
            var volunteerSignupView = new TreeNode
            {
                Title = "Volunteer Signups",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(VolunteerSignupView).GetFullName(),
                SecureWith = Secure(typeof(VolunteerSignup))
            };

            // Command "ALL" rather than "GRID".
            var volunteerWorkLogView = new TreeNode
            {
                Title = "Volunteer Work Logs",
                Command = "ALL",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(VolunteerWorkLogView).GetFullName(),
                SecureWith = Secure(typeof(VolunteerWorkLog))
            };

            // Fifth child of Volunteers, directly before the Activities grid.
            var volunteerWorkLogMiscView = new TreeNode
            {
                Title = "Volunteer Misc. Work Logs",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(VolunteerWorkLogMiscView).GetFullName(),
                SecureWith = Secure(typeof(VolunteerWorkLogMisc))
            };

            // Third in User Management. Same view type and User check as UnifiedUserViewView, with
            // WHOSONLINE as its Command.
            var whoisonlineView = new TreeNode
            {
                Title = "Who's Online?",
                Command = "WHOSONLINE",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(UnifiedUserView).GetFullName(),
                SecureWith = Secure(typeof(User))
            };

            var workflowView = new TreeNode
            {
                Title = "Workflows",
                Command = "GRID",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(WorkflowView).GetFullName(),
                SecureWith = Secure(typeof(Workflow))
            };

            var workflowTree = new TreeNode
            {
                Title = "Workflow Tree",
                Command = "WORKFLOWTREE",
                ActionPropertyName = "Launch",
                ViewTypeFullyQualified = typeof(WorkflowView).GetFullName(),
                SecureWith = Secure(typeof(Workflow))
            };

            // Gated by User only. The title names JalmeVo, but the item sits under User Management
            // for every user who passes that check, not inside the JalmeVoOnlyGroup branch.
            var usersInRoleSummaryView = new TreeNode
            {
                Title = "JalmeVo Users Role Summary",
                Command = "BIGSISROLESUMMARY",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(UsersInRolesView).GetFullName(),
                SecureWith = Secure(typeof(User))
            };

            // Gated by Student.
            var xAPExport = new TreeNode
            {
                Title = "XAP Transcript Extract",
                Command = "MAIN",
                ActionPropertyName = "Launch",
                IconUrl = "https://assets.example/Icons/users_simple_outline_blue.png",
                ViewTypeFullyQualified = typeof(XAPTranscriptView).GetFullName(),
                SecureWith = Secure(typeof(Student))
            };

            // Group nodes set only Title, icon, HideIfNoChildren and sometimes an IdentityToken;
            // they have no view type. Every group below sets HideIfNoChildren. None of them is
            // added conditionally in this method, even when all its items are gated.
            var AdmissionsSummaryGroup = new TreeNode { Title = "Admissions/Leads", HideIfNoChildren = true, IconUrl = "IconMap" };

            // Added as the third subgroup of Admissions/Leads, after Online Contracts, and holds
            // only chartView and chartBundleView.
            var LeadReportGroup = new TreeNode { Title = "Lead Reports", HideIfNoChildren = true };

            // All four entries added to this subgroup name VIEW on Lead. It is the first subgroup
            // of Admissions/Leads.
            var ApplicationsFormsAdmissionsSummaryGroup = new TreeNode { Title = "Online Applications", HideIfNoChildren = true };

            var ContractsAdmissionsSummaryGroup = new TreeNode { Title = "Online Contracts", HideIfNoChildren = true };

            // Last subgroup of Admissions/Leads. It mixes Lead-checked configuration items with
            // leadStatusView, taskTemplateImportView and referenceRequestTemplateView, which check
            // LeadStatus, ImportLog and ReferenceRequestTemplate.
            var EnrollmentAdmissionsSummaryGroup = new TreeNode { Title = "Enrollment & Inquiries Setup", HideIfNoChildren = true };

            var FormsAdmissionsSummaryGroup = new TreeNode { Title = "Applications & Contracts Setup", HideIfNoChildren = true };

            var AdvancedGroup = new TreeNode { Title = "Advanced", HideIfNoChildren = true, IconUrl = "https://assets.example/Icons/communicating.png" };

            // Nested in Students as its first child. It holds dailyAttendanceView only when
            // AttendanceTakenFor is not COURSEONLY, followed by its Other subgroup.
            var AttendanceGroup = new TreeNode { Title = "Attendance", HideIfNoChildren = true, IconUrl = "IconAttendanceManagement" };

            // Several groups share the title "Other": AttendanceVariousGroup,
            // CalendarVariousGroup, CoursePlanningGroup, DocumentCenterVariousGroup,
            // MiscellaneousVariousGroup, PeopleVariousGroup, StudentHealthVariousGroup and
            // AccountingVariousGroup. Only their parent tells them apart in the tree.
            var AttendanceVariousGroup = new TreeNode { Title = "Other", HideIfNoChildren = true };

            // Top-level Calendars holds two entries of its own, quick add and the events grid,
            // then the nested Calendars group and the Other group.
            var CalendarGroup = new TreeNode { Title = "Calendars", HideIfNoChildren = true, IconUrl = "IconCalendar" };

            // CalendarGroup1 repeats the title "Calendars" as a nested group under CalendarGroup,
            // which is the top-level one with the icon. The same title therefore appears twice in
            // one branch.
            var CalendarGroup1 = new TreeNode { Title = "Calendars", HideIfNoChildren = true };

            // Holds the resources grid and calendar, then the ICS and event imports.
            var CalendarVariousGroup = new TreeNode { Title = "Other", HideIfNoChildren = true };

            var CalendarPublicGroup = new TreeNode { Title = "Live Calendars", HideIfNoChildren = true };

            // Top-level Courses holds courseView, curriculaView, coreRequirementView and
            // documentTemplateJoinView, then the Other subgroup, which carries most of the course
            // setup screens.
            var CourseManagementGroup = new TreeNode { Title = "Courses", HideIfNoChildren = true, IconUrl = "IconCourseManagement" };

            // Holds twelve entries, from generateCurriculums through documentTemplateView, mixing
            // course planning, registration, evaluation and department screens.
            var CoursePlanningGroup = new TreeNode { Title = "Other", IconUrl = "IconFolder", HideIfNoChildren = true };

            // Nested in Miscellaneous as its first child. It starts with featureView, which has no
            // SecureWith, ahead of the three DocumentView entries.
            var DocumentCenterGroup = new TreeNode { Title = "Document Center", IconUrl = "https://assets.example/Icons/document_blue.png", HideIfNoChildren = true };

            var DocumentCenterVariousGroup = new TreeNode { Title = "Other", HideIfNoChildren = true };

            // The four donation subgroups set SecureWith on Donation in addition to
            // HideIfNoChildren, and all four share one icon. Their parent DonationGroup has no
            // SecureWith. Donation-gated items placed directly under DonationGroup rely on their
            // own gate.
            var DonationOtherToolsGroup = new TreeNode { Title = "Other Tools", SecureWith = Secure(typeof(Donation)), IconUrl = "https://assets.example/Icons/system_preferences.png", HideIfNoChildren = true };

            var DonationLogPaymentsGroup = new TreeNode { Title = "Log Payments", SecureWith = Secure(typeof(Donation)), IconUrl = "https://assets.example/Icons/system_preferences.png", HideIfNoChildren = true };

            // Holds donationPaymentsReportView and declinedPaymentsView, and is the first subgroup
            // added to DonationGroup, ahead of Pledges and Other Tools.
            var DonationPaymentToolsGroup = new TreeNode { Title = "Payment Tools", SecureWith = Secure(typeof(Donation)), IconUrl = "https://assets.example/Icons/system_preferences.png", HideIfNoChildren = true };

            var DonationPledgesGroup = new TreeNode { Title = "Pledges", SecureWith = Secure(typeof(Donation)), IconUrl = "https://assets.example/Icons/system_preferences.png", HideIfNoChildren = true };

            // Holds seven entries directly, newDonationView through hotlLandingView, then Payment
            // Tools, Pledges and Other Tools in that order.
            var DonationGroup = new TreeNode { Title = "Donations", HideIfNoChildren = true, IconUrl = "IconDonations" };

            // Uses the same icon name, IconCourseManagement, as the Courses group. It holds four
            // entries and no subgroup.
            var ExtendedCareGroup = new TreeNode { Title = "Extended Care", HideIfNoChildren = true, IconUrl = "IconCourseManagement" };

            // The only group whose StartExpanded is set in this method, and that assignment comes
            // after its children are added.
            var FavoriteGroup = new TreeNode { Title = "Favorites", HideIfNoChildren = true, IconUrl = "IconFavorites" };

            // Third child of Miscellaneous. It mixes accounting grids, familyView, the Reports
            // subgroup, invoices, payment batches, the conditional JalmeVo copies and the payments
            // grid.
            var FinancialManagement = new TreeNode { Title = "Financial Management", HideIfNoChildren = true, IconUrl = "IconFinancialManagement" };

            var FinancialReports = new TreeNode { Title = "Reports", HideIfNoChildren = true };

            // FormsGroup carries the token "FORMSGROUP". Its subgroups FormsVariousGroup1 and
            // FormsVariousGroup3 both carry "FORMS", so that token alone does not single out one
            // subgroup. FormsVariousGroup2, the Submitted Forms subgroup, has no token.
            var FormsGroup = new TreeNode { IconUrl = "IconForms", Title = "Forms", HideIfNoChildren = true, IdentityToken = "FORMSGROUP" };
            
            var FormsVariousGroup = new TreeNode { Title = "Web Forms", HideIfNoChildren = true, IdentityToken = "FORMS" };
            
            var FormsVariousGroup1 = new TreeNode { Title = "Custom Fields", HideIfNoChildren = true, IdentityToken = "FORMS" };
            
            var FormsVariousGroup3 = new TreeNode { Title = "Multi-Page Forms", HideIfNoChildren = true, IdentityToken = "FORMS" };
            
            var FormsVariousGroup2 = new TreeNode { Title = "Submitted Forms", HideIfNoChildren = true };
            
            // Fourth subgroup of System, after System Logs and before Type Management.
            var HealthSetupGroup = new TreeNode { Title = "Health Setup", HideIfNoChildren = true };

            // Second subgroup of System, after Settings. It holds twenty-three entries; all of
            // them except importPictureView and importColumnMapView check ImportLog.
            var ImportGroup = new TreeNode { Title = "Imports", HideIfNoChildren = true };

            var MiscellaneousGroup = new TreeNode { Title = "Other", IconUrl = "IconFolder", HideIfNoChildren = true };

            var ReportsFolderGroup = new TreeNode { Title = "Reports", HideIfNoChildren = true, IconUrl = "IconFolder" };

            // Top-level Miscellaneous. Its children in order are Document Center, Financial
            // Management, Tags, its Other subgroup, then reportParameterTemplateViewCurrentUser.
            var MiscellaneousToolsGroup = new TreeNode { Title = "Miscellaneous", HideIfNoChildren = true, IconUrl = "IconFolder" };

            // Holds only xAPExport, which checks Student.
            var MiscellaneousVariousGroup = new TreeNode { Title = "Other", HideIfNoChildren = true, IconUrl = "IconFolder" };

            // IdentityToken PEOPLE AND BUSINESSES GROUP. It holds eight or nine entries, depending
            // on the JalmeVo admin check, followed by the Other subgroup.
            var PeopleManagementGroup = new TreeNode { Title = "People", IconUrl = "IconPeople", HideIfNoChildren = true, IdentityToken = "PEOPLE AND BUSINESSES GROUP" };

            // Holds nine entries: addresses, email addresses, phone numbers, sent email, the new
            // families tool, three zip downloads and the people utilities.
            var PeopleVariousGroup = new TreeNode { Title = "Other", IconUrl = "IconFolder", HideIfNoChildren = true };

            var ReportsGroup = new TreeNode { Title = "Reporting", HideIfNoChildren = true, IconUrl = "IconFolder" };

            // Last subgroup of System. Both of its children open PermissionableView and check
            // Permissionable.
            var SecurityGroup = new TreeNode { Title = "Security", IconUrl = "https://assets.example/Icons/user_settings.png", HideIfNoChildren = true };
            
            // SettingsGroup is the only group with both its own Command ("SETTINGS") and a
            // SecureWith (User). LoggingGroup has a Command but no SecureWith. The children keep
            // their own, mostly different, gates; for example clientSettingView checks
            // ClientSetting and emailAccount checks EmailAccount.
            var SettingsGroup = new TreeNode { Title = "Settings", Command = "SETTINGS", HideIfNoChildren = true, SecureWith = Secure(typeof(User)) };
            
            // Children in order: Attendance, studentQuickAddView, students, admission,
            // enrollmentView, Health Queries and the Other subgroup.
            var StudentManagementGroup = new TreeNode { Title = "Students", HideIfNoChildren = true, IdentityToken = "STUDENT MANAGEMENT GROUP", IconUrl = "IconStudents" };
            
            // Sixth child of Students, holding the three health checks in the order vaccination,
            // condition, medication.
            var QueryGroup = new TreeNode { Title = "Health Queries", IconUrl = "IconFolder", HideIfNoChildren = true };
            
            // Despite its variable name, StudentHealthVariousGroup ends up holding re-enrollment,
            // program, term, academic-year and graduation tools, not health items. The health
            // checks go into QueryGroup.
            var StudentHealthVariousGroup = new TreeNode { Title = "Other", IconUrl = "IconFolder", HideIfNoChildren = true };

            var LoggingGroup = new TreeNode { Title = "System Logs", HideIfNoChildren = true, Command = "SYSTEMLOGS" };
            
            // SystemGroup and TreesGroup share the IdentityToken "SYSTEM MANAGEMENT". The tokens
            // here are upper case with spaces, unlike the Command strings. Keep the exact text
            // when reusing one.
            var SystemGroup = new TreeNode { Title = "System", HideIfNoChildren = true, IdentityToken = "SYSTEM MANAGEMENT", IconUrl = "IconSystem" };

            var TagGroup = new TreeNode { IconUrl = "IconTags", Title = "Tags", HideIfNoChildren = true, IdentityToken = "TAG MANAGEMENT GROUP" };
            
            var TermManagementGroup = new TreeNode { Title = "Term/Semester Management", HideIfNoChildren = true };
            
            var TreesGroup = new TreeNode { Title = "Trees", HideIfNoChildren = true, IdentityToken = "SYSTEM MANAGEMENT" };

            // Fifth subgroup of System, holding the type grids and, at the end,
            // integrationMappingView.
            var TypeManagementGroup = new TreeNode { Title = "Type Management", HideIfNoChildren = true };
            
            // Sixth subgroup of System, with five entries: four checking User and
            // reportParameterTemplateView checking ReportParameterTemplate.
            var UserGroup = new TreeNode { Title = "User Management", IconUrl = "https://assets.example/Icons/user_settings.png", HideIfNoChildren = true };

            var UserLoggingGroup = new TreeNode { Title = "Internal User Tools", IconUrl = "IconWarning", HideIfNoChildren = true };

            // Holds nine entries and no subgroup: five volunteer screens, volunteerEventView and
            // the three activity screens.
            var VolunteerGroup = new TreeNode { Title = "Volunteers", HideIfNoChildren = true, IconUrl = "IconVolunteerManagement" };

            var WorkEffortGroup = new TreeNode { Title = "Tasks", IconUrl = "IconTasks", HideIfNoChildren = true };

            var WorkEffortVariousGroup = new TreeNode { Title = "Other", IconUrl = "IconFolder", HideIfNoChildren = true };
            
            // Added to MenuItems only inside the payment-runner branch, where it receives three
            // subgroups and then familyView.
            var JalmeVoOnlyGroup = new TreeNode { Title = "JalmeVo Only", HideIfNoChildren = true, IconUrl = "IconFolder" };
            
            // Six entries; all of them check TransactionDetail except externalPaymentBatchView and
            // integrationMappingView.
            var AccountingGroup = new TreeNode { Title = "Accounting", HideIfNoChildren = true, IconUrl = "IconFolder" };
            
            // Eight entries for payment runners: the JalmeVo family grid, five lead screens and
            // two payment-plan screens.
            var TuitionGroup = new TreeNode { Title = "Tuition Management", HideIfNoChildren = true, IconUrl = "IconFolder" };
            
            // Four entries: portal setup, system work, system logs and Manage Users, each of which
            // is also placed in the System branch.
            var AccountingVariousGroup = new TreeNode { Title = "Other", HideIfNoChildren = true, IconUrl = "IconFolder" };
            
            // When CurrentUserIsJalmeVoPaymentRunner is true, this group is the first Add on
            // MenuItems, so it comes ahead of Favorites. Every item placed under it is also added
            // somewhere further down, for example familyView, portalSetup, systemLogView and
            // UnifiedUserViewView. Removing an item from this block therefore does not take it out
            // of the menu. Each item keeps the same SecureWith in every place it is added, because
            // the same variable is used.
            if (PermissionHelper.CurrentUserIsJalmeVoPaymentRunner())
            {
                // Because this Add runs before the Favorites Add, every later top-level group
                // moves down one place for payment runners: Favorites is at index 0 of the
                // returned list normally and at index 1 here.
                MenuItems.Add(JalmeVoOnlyGroup);
                // AccountingGroup, TuitionGroup and AccountingVariousGroup are attached only
                // inside this branch. Users who are not payment runners never get them in their
                // tree.
                JalmeVoOnlyGroup.AddChild(AccountingGroup);
                AccountingGroup.AddChild(authnetTransactionDetailView);
                AccountingGroup.AddChild(externalPaymentBatchView);
                AccountingGroup.AddChild(integrationMappingView);
                AccountingGroup.AddChild(transactionDetailsView);
                AccountingGroup.AddChild(nonJalmeVoTransactionDetailsView);
                AccountingGroup.AddChild(unresolvedTransactionDetailsView);
                
                // Tuition entries reuse the lead and payment-plan variables that Admissions/Leads
                // also uses. The only exceptions are jalmevoGridFamilyView, which is shared with
                // People, and paymentPlanRun and paymentPlanPolicyView, which Financial Management
                // shows as " (JalmeVo)" copies when the user is also a JalmeVo admin.
                JalmeVoOnlyGroup.AddChild(TuitionGroup);
                // Added here for every payment runner, whether or not CurrentUserIsJalmeVoAdmin is
                // true; that second check decides only its People placement.
                TuitionGroup.AddChild(jalmevoGridFamilyView);
                TuitionGroup.AddChild(leadApplicationView);
                TuitionGroup.AddChild(leadContractView);
                TuitionGroup.AddChild(leadView);
                TuitionGroup.AddChild(reenrollLeadView);
                TuitionGroup.AddChild(leadEnrollmentConfigurationView);
                // The only AddChild that places paymentPlanRun under its own title.
                TuitionGroup.AddChild(paymentPlanRun);
                TuitionGroup.AddChild(paymentPlanPolicyView);
                
                // Accounting Other is the third subgroup of JalmeVo Only, after Accounting and
                // Tuition Management.
                JalmeVoOnlyGroup.AddChild(AccountingVariousGroup);
                AccountingVariousGroup.AddChild(portalSetup);
                AccountingVariousGroup.AddChild(systemWorkView);
                AccountingVariousGroup.AddChild(systemLogView);
                AccountingVariousGroup.AddChild(UnifiedUserViewView);
                // familyView goes straight under JalmeVoOnlyGroup after the three subgroups, so it
                // is listed below them. The same variable is also added to Favorites
                // (conditionally), to People and to Financial Management.
                JalmeVoOnlyGroup.AddChild(familyView);
            }
            
            // Favorites
            MenuItems.Add(FavoriteGroup);
            FavoriteGroup.AddChild(dailyAttendanceView);
            FavoriteGroup.AddChild(filterView);
            FavoriteGroup.AddChild(personView);
            FavoriteGroup.AddChild(reportSelectorView);
            // Last unconditional Favorites entry. DashboardTaskCalendar and the Assigned Tasks
            // subview in DashboardItems open the same TaskCalendar with POPULATE.
            FavoriteGroup.AddChild(taskCalendarView);

            // familyView joins Favorites only when the EnableTuitionManagement client setting is
            // true or the user is a payment runner. || short-circuits, so
            // CurrentUserIsJalmeVoPaymentRunner is not called again when the setting is already
            // true. Otherwise this is its second call in this method.
            if (ClientSettingBase<bool, Galsanex.Platform.Application.ClientSettings.EnableTuitionManagement>.GetValue() || PermissionHelper.CurrentUserIsJalmeVoPaymentRunner())
            {
                FavoriteGroup.AddChild(familyView);
            }

            FavoriteGroup.StartExpanded = true;
            
            // Admissions/Leads
            MenuItems.Add(AdmissionsSummaryGroup);
            // Same view type and command as DashboardQuickAddLead, but this entry's Secure gives
            // VIEW on Lead, while that link asks for ADD on Lead.
            AdmissionsSummaryGroup.AddChild(leadQuickAddView);
            AdmissionsSummaryGroup.AddChild(leadView);
            AdmissionsSummaryGroup.AddChild(reenrollLeadView);
            // Checks Enrollment, while the three direct entries before it check Lead.
            AdmissionsSummaryGroup.AddChild(reenrollmentView);
            AdmissionsSummaryGroup.AddChild(ApplicationsFormsAdmissionsSummaryGroup);
            ApplicationsFormsAdmissionsSummaryGroup.AddChild(leadApplicationView);
            ApplicationsFormsAdmissionsSummaryGroup.AddChild(leadApplicationMultiPartFormView);
            ApplicationsFormsAdmissionsSummaryGroup.AddChild(leadApplicationMultiPartFormViewCommonDisplay);
            ApplicationsFormsAdmissionsSummaryGroup.AddChild(createOfficialLeadApplicationCopiesUtilityView);
            AdmissionsSummaryGroup.AddChild(ContractsAdmissionsSummaryGroup);
            // DashboardContracts opens the same LeadContractView with GRID and the same VIEW check
            // on LeadContract.
            ContractsAdmissionsSummaryGroup.AddChild(leadContractView);
            ContractsAdmissionsSummaryGroup.AddChild(leadContractMultiPartFormView);
            ContractsAdmissionsSummaryGroup.AddChild(leadContractMultiPartFormViewCommonDisplay);
            ContractsAdmissionsSummaryGroup.AddChild(leadContractLineItemTemplateView);
            ContractsAdmissionsSummaryGroup.AddChild(leadContractPaymentScheduleView);
            ContractsAdmissionsSummaryGroup.AddChild(createOfficialLeadContractCopiesUtilityView);
            AdmissionsSummaryGroup.AddChild(LeadReportGroup);
            LeadReportGroup.AddChild(chartView);
            LeadReportGroup.AddChild(chartBundleView);
            AdmissionsSummaryGroup.AddChild(EnrollmentAdmissionsSummaryGroup);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadEnrollmentConfigurationView);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadWorkflowConfigurationForEnrollmentsView);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadWorkflowConfigurationForReenrollmentsView);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadPhaseView);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadStatusView);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadStatusReasonView);
            EnrollmentAdmissionsSummaryGroup.AddChild(leadStatusSummaryView);
            // taskTemplateImportView is added here and again in ImportGroup.
            EnrollmentAdmissionsSummaryGroup.AddChild(taskTemplateImportView);
            EnrollmentAdmissionsSummaryGroup.AddChild(referenceRequestTemplateView);
            
            // Calendars
            MenuItems.Add(CalendarGroup);
            // quickCreateEventView and eventView are added before the nested groups, so they come
            // first among CalendarGroup's children.
            CalendarGroup.AddChild(quickCreateEventView);
            CalendarGroup.AddChild(eventView);
            CalendarGroup.AddChild(CalendarGroup1);
            CalendarGroup1.AddChild(calendarView);
            CalendarGroup1.AddChild(calendarFeedView);
            CalendarGroup1.AddChild(publicEventView);
            CalendarGroup1.AddChild(editablePublicEventsView);
            CalendarGroup1.AddChild(allEventsNonEditableView);
            CalendarGroup1.AddChild(allEventsEditableView);
            CalendarGroup.AddChild(CalendarVariousGroup);
            CalendarVariousGroup.AddChild(resourceView);
            CalendarVariousGroup.AddChild(resourceCalendarView);
            // icsImportView and eventImportView are also in ImportGroup. Both check ImportLog.
            CalendarVariousGroup.AddChild(icsImportView);
            CalendarVariousGroup.AddChild(eventImportView);

            //Course Management
            MenuItems.Add(CourseManagementGroup);
            CourseManagementGroup.AddChild(courseView);
            CourseManagementGroup.AddChild(curriculaView);
            CourseManagementGroup.AddChild(coreRequirementView);
            // documentTemplateJoinView is the fourth direct child of Courses and is not in the
            // Other subgroup with documentTemplateView.
            CourseManagementGroup.AddChild(documentTemplateJoinView);
            CourseManagementGroup.AddChild(CoursePlanningGroup);
            CoursePlanningGroup.AddChild(generateCurriculums);
            CoursePlanningGroup.AddChild(copyCourseAssessments);
            CoursePlanningGroup.AddChild(courseTemplateView);
            CoursePlanningGroup.AddChild(masterCourseView);
            CoursePlanningGroup.AddChild(autoRegisterView);
            CoursePlanningGroup.AddChild(registrationCleanupView);
            CoursePlanningGroup.AddChild(evaluationMatrixView);
            CoursePlanningGroup.AddChild(evaluationMatrixScaleView);
            CoursePlanningGroup.AddChild(departmentView);
            CoursePlanningGroup.AddChild(evaluationMatrixReconcileLauncherView);
            CoursePlanningGroup.AddChild(feedbackReconcileLauncherView);
            CoursePlanningGroup.AddChild(documentTemplateView);

            // donation
            MenuItems.Add(DonationGroup);
            DonationGroup.AddChild(newDonationView);
            // DashboardDonation opens the same DonationView with GRID and the same VIEW check on
            // Donation.
            DonationGroup.AddChild(donationView);
            DonationGroup.AddChild(donationRecurTemplateView);
            DonationGroup.AddChild(donorProfileView);
            // DashboardDonationReports opens the same DonationReportSelectorView with MAIN and the
            // same VIEW check on Donation.
            DonationGroup.AddChild(donationReportChooserView);
            DonationGroup.AddChild(thankYouView);
            // Last direct entry of DonationGroup; the subgroups follow. DashboardHandsOn opens the
            // same view and command but checks Donation, while this entry checks
            // DonationRecurTemplateSchedule.
            DonationGroup.AddChild(hotlLandingView);
            DonationGroup.AddChild(DonationPaymentToolsGroup);
            DonationPaymentToolsGroup.AddChild(donationPaymentsReportView);
            DonationPaymentToolsGroup.AddChild(declinedPaymentsView);
            DonationGroup.AddChild(DonationPledgesGroup);
            DonationPledgesGroup.AddChild(pledgePaymentDueView);
            DonationPledgesGroup.AddChild(pledgePaidPaymentDueView);
            DonationPledgesGroup.AddChild(pledgeUnpaidPaymentDueView);
            DonationPledgesGroup.AddChild(renewablePledgesView);
            DonationGroup.AddChild(DonationOtherToolsGroup);
            DonationOtherToolsGroup.AddChild(donationCampaignView);
            DonationOtherToolsGroup.AddChild(fundView);
            DonationOtherToolsGroup.AddChild(donationAppealView);
            DonationOtherToolsGroup.AddChild(donorGivingLevelView);
            DonationOtherToolsGroup.AddChild(donationTemplateView);
            DonationOtherToolsGroup.AddChild(roleView);
            DonationOtherToolsGroup.AddChild(subRoleView);
            DonationOtherToolsGroup.AddChild(donorProfileUtilityView);
            DonationOtherToolsGroup.AddChild(donationCampaignUtilityView);
            DonationOtherToolsGroup.AddChild(donationUtilityView);

            // Extended Care
            MenuItems.Add(ExtendedCareGroup);
            ExtendedCareGroup.AddChild(extendedCareSessionView);
            ExtendedCareGroup.AddChild(extendedCareParticipantView);
            ExtendedCareGroup.AddChild(extendedCareSessionCalendar);
            ExtendedCareGroup.AddChild(bulkSessionSignupView);
            
            //People Management Group
            MenuItems.Add(PeopleManagementGroup);
            // personView is also in Favorites, and students is also under Students.
            PeopleManagementGroup.AddChild(personView);
            PeopleManagementGroup.AddChild(students);
            PeopleManagementGroup.AddChild(teacherView);
            PeopleManagementGroup.AddChild(alumnus);
            PeopleManagementGroup.AddChild(associateAdvisor);
            PeopleManagementGroup.AddChild(employeeView);
            PeopleManagementGroup.AddChild(companyView);
            // Last unconditional direct entry of People; the JalmeVo family grid, when added,
            // follows it, and then the Other subgroup.
            PeopleManagementGroup.AddChild(familyView);
            // jalmevoGridFamilyView opens the same FamilyView as familyView but with Command
            // "JalmeVoGrid". Users where CurrentUserIsJalmeVoAdmin is true see both entries under
            // People, one right after the other. Payment runners also get jalmevoGridFamilyView
            // under TuitionGroup whether or not they are admins.
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
                PeopleManagementGroup.AddChild(jalmevoGridFamilyView);
            }
            PeopleManagementGroup.AddChild(PeopleVariousGroup);
            PeopleVariousGroup.AddChild(address);
            PeopleVariousGroup.AddChild(emailAddressView);
            PeopleVariousGroup.AddChild(phoneNumberView);
            PeopleVariousGroup.AddChild(emailSent);
            PeopleVariousGroup.AddChild(newFamiliesUtilityView);
            PeopleVariousGroup.AddChild(schoolMessengerView);
            PeopleVariousGroup.AddChild(outstandingInvoicesExportToParentSquareView);
            PeopleVariousGroup.AddChild(outstandingInvoicesExportToOffice365View);
            PeopleVariousGroup.AddChild(personUtility);

            //Student Management Group
            MenuItems.Add(StudentManagementGroup);
            StudentManagementGroup.AddChild(AttendanceGroup);
            // Daily attendance is left out of the Attendance group only when AttendanceTakenFor
            // equals "COURSEONLY" exactly. String != is an ordinal, case-sensitive comparison, so
            // "courseonly", a null value or any other text keeps the item. FavoriteGroup adds
            // dailyAttendanceView with no such check, so this setting does not remove the item
            // from Favorites.
            if (ClientSettingBase<string, Galsanex.Platform.Application.ClientSettings.AttendanceTakenFor>.GetValue() != "COURSEONLY") AttendanceGroup.AddChild(dailyAttendanceView);
            AttendanceGroup.AddChild(AttendanceVariousGroup);
            AttendanceVariousGroup.AddChild(punishmentView);
            AttendanceVariousGroup.AddChild(truancyViolationView);
            AttendanceVariousGroup.AddChild(attendanceStatusGroupAutoSet);
            AttendanceVariousGroup.AddChild(attendanceStatusGroupView);
            AttendanceVariousGroup.AddChild(attendanceHours);
            AttendanceVariousGroup.AddChild(holidayListView);
            AttendanceVariousGroup.AddChild(punishmentTypeView);
            AttendanceVariousGroup.AddChild(schoolDayView);
            AttendanceVariousGroup.AddChild(schoolDayTypeView);
            AttendanceVariousGroup.AddChild(truancyRuleView);
            // Added after the Attendance subgroup, so Attendance stays the first child of
            // Students.
            StudentManagementGroup.AddChild(studentQuickAddView);
            StudentManagementGroup.AddChild(students);
            StudentManagementGroup.AddChild(admission);
            StudentManagementGroup.AddChild(enrollmentView);
            StudentManagementGroup.AddChild(QueryGroup);
            QueryGroup.AddChild(vaccinationCheckForStudents);
            QueryGroup.AddChild(conditionCheckForStudents);
            QueryGroup.AddChild(medCategoryForStudents);
            StudentManagementGroup.AddChild(StudentHealthVariousGroup);
            // Second place this variable is added, after Admissions/Leads.
            StudentHealthVariousGroup.AddChild(reenrollmentView);
            StudentHealthVariousGroup.AddChild(programView);
            StudentHealthVariousGroup.AddChild(programGroupView);
            StudentHealthVariousGroup.AddChild(changeStudentPrograms);
            StudentHealthVariousGroup.AddChild(schoolDistrictView);
            StudentHealthVariousGroup.AddChild(termView);
            StudentHealthVariousGroup.AddChild(superTermView);
            StudentHealthVariousGroup.AddChild(assessmentAveraging);
            StudentHealthVariousGroup.AddChild(superTermTreeView);
            StudentHealthVariousGroup.AddChild(classOfView);
            StudentHealthVariousGroup.AddChild(changeMatriculationStatusUtilityView);
            StudentHealthVariousGroup.AddChild(admissionUtility);

            // Forms
            MenuItems.Add(FormsGroup);
            // FormsVariousGroup3 is added before FormsVariousGroup1, so Multi-Page Forms precede
            // Custom Fields, and Submitted Forms ends up nested inside Multi-Page Forms rather
            // than directly under Forms.
            FormsGroup.AddChild(FormsVariousGroup3);
            FormsVariousGroup3.AddChild(multiPartFormView);
            FormsVariousGroup3.AddChild(informationRequestMultiPartFormView);
            // Submitted Forms is attached after the two MPF grids, and its own children are added
            // after that.
            FormsVariousGroup3.AddChild(FormsVariousGroup2);
            FormsVariousGroup2.AddChild(mPFEnrollmentBatchRequestView);
            FormsVariousGroup2.AddChild(mPFPeopleBatchRequestView);
            FormsVariousGroup2.AddChild(multiPartFormRequestView);
            FormsVariousGroup2.AddChild(createOfficialCopiesView);
            FormsGroup.AddChild(FormsVariousGroup1);
            FormsVariousGroup1.AddChild(metaDataGroupView);
            FormsVariousGroup1.AddChild(picklistView);

            // Miscellaneous
            MenuItems.Add(MiscellaneousToolsGroup);
            MiscellaneousToolsGroup.AddChild(DocumentCenterGroup);
            DocumentCenterGroup.AddChild(featureView);
            DocumentCenterGroup.AddChild(privateDocumentView);
            DocumentCenterGroup.AddChild(internalDocumentView);
            DocumentCenterGroup.AddChild(publicDocumentView);
            DocumentCenterGroup.AddChild(DocumentCenterVariousGroup);
            DocumentCenterVariousGroup.AddChild(documentTypeView);
            DocumentCenterVariousGroup.AddChild(documentAccessLogView);
            MiscellaneousToolsGroup.AddChild(FinancialManagement);
            // integrationMappingView is also added under Type Management and, for payment runners,
            // under AccountingGroup. It is the same variable in every place.
            FinancialManagement.AddChild(integrationMappingView);
            FinancialManagement.AddChild(accountingClassView);
            FinancialManagement.AddChild(accountingItemView);
            // autoPaymentView uses the Payment check and sits in Financial Management after the
            // accounting items.
            FinancialManagement.AddChild(autoPaymentView);
            FinancialManagement.AddChild(familyView);
            FinancialManagement.AddChild(FinancialReports);
            FinancialManagement.AddChild(invoiceView);
            FinancialManagement.AddChild(externalPaymentBatchView);
            // For users where CurrentUserIsJalmeVoAdmin is true, nine finance items are added again
            // as separate TreeNode objects. Their titles end in " (JalmeVo)", e.g. "Run Payments"
            // becomes "Run Payments (JalmeVo)". Each copy is a new node, so the suffix lands only
            // on the copy. The source variables keep their own titles where they also appear under
            // JalmeVoOnlyGroup. The copies sit between externalPaymentBatchView and paymentView, so
            // paymentView stays last in Financial Management whether or not this block runs.
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin()) {
                // With CurrentUserIsJalmeVoAdmin true, Financial Management holds
                // integrationMappingView, accountingClassView, accountingItemView,
                // autoPaymentView, familyView, FinancialReports, invoiceView,
                // externalPaymentBatchView, the nine copies in the order written here, then
                // paymentView: eighteen children. Without it there are nine.
                TreeNode paymentPlanRunJalmeVoVersion = new TreeNode();
                paymentPlanRunJalmeVoVersion.CopyProperties(paymentPlanRun);
                // Title is assigned after CopyProperties, so nothing the copy step writes can
                // replace the suffix. The base text is read from paymentPlanRun, not from the
                // copy, so the result is the same whatever CopyProperties does with Title.
                paymentPlanRunJalmeVoVersion.Title = paymentPlanRun.Title + " (JalmeVo)";
                FinancialManagement.AddChild(paymentPlanRunJalmeVoVersion);
                TreeNode paymentPlanPolicyViewJalmeVoVersion = new TreeNode();
                paymentPlanPolicyViewJalmeVoVersion.CopyProperties(paymentPlanPolicyView);
                paymentPlanPolicyViewJalmeVoVersion.Title = paymentPlanPolicyView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(paymentPlanPolicyViewJalmeVoVersion);
                // This copy is the only way paymentPlanView reaches the tree; its title becomes
                // Payment Plans (JalmeVo).
                TreeNode paymentPlanViewJalmeVoVersion = new TreeNode();
                paymentPlanViewJalmeVoVersion.CopyProperties(paymentPlanView);
                paymentPlanViewJalmeVoVersion.Title = paymentPlanView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(paymentPlanViewJalmeVoVersion);
                TreeNode authnetTransactionDetailViewJalmeVoVersion = new TreeNode();
                authnetTransactionDetailViewJalmeVoVersion.CopyProperties(authnetTransactionDetailView);
                authnetTransactionDetailViewJalmeVoVersion.Title = authnetTransactionDetailView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(authnetTransactionDetailViewJalmeVoVersion);
                TreeNode transactionDetailsViewJalmeVoVersion = new TreeNode();
                transactionDetailsViewJalmeVoVersion.CopyProperties(transactionDetailsView);
                transactionDetailsViewJalmeVoVersion.Title = transactionDetailsView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(transactionDetailsViewJalmeVoVersion);
                TreeNode unresolvedTransactionDetailsViewJalmeVoVersion = new TreeNode();
                unresolvedTransactionDetailsViewJalmeVoVersion.CopyProperties(unresolvedTransactionDetailsView);
                unresolvedTransactionDetailsViewJalmeVoVersion.Title = unresolvedTransactionDetailsView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(unresolvedTransactionDetailsViewJalmeVoVersion);
                // externalPaymentProfileLogView is another source used only for its copy, the
                // seventh of the nine.
                TreeNode externalPaymentProfileLogViewJalmeVoVersion = new TreeNode();
                externalPaymentProfileLogViewJalmeVoVersion.CopyProperties(externalPaymentProfileLogView);
                externalPaymentProfileLogViewJalmeVoVersion.Title = externalPaymentProfileLogView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(externalPaymentProfileLogViewJalmeVoVersion);
                TreeNode nonJalmeVoTransactionDetailsViewJalmeVoVersion = new TreeNode();
                nonJalmeVoTransactionDetailsViewJalmeVoVersion.CopyProperties(nonJalmeVoTransactionDetailsView);
                // The suffix is appended to the source title unchanged, so this copy reads
                // "Non-JalmeVo Transactions (JalmeVo)".
                nonJalmeVoTransactionDetailsViewJalmeVoVersion.Title = nonJalmeVoTransactionDetailsView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(nonJalmeVoTransactionDetailsViewJalmeVoVersion);
                // The integration event copy is the ninth and last copy, so it sits directly above
                // paymentView.
                TreeNode integrationEventViewJalmeVoVersion = new TreeNode();
                integrationEventViewJalmeVoVersion.CopyProperties(integrationEventView);
                integrationEventViewJalmeVoVersion.Title = integrationEventView.Title + " (JalmeVo)";
                FinancialManagement.AddChild(integrationEventViewJalmeVoVersion);
            }
            FinancialManagement.AddChild(paymentView);
            // Tags come after Financial Management inside Miscellaneous.
            MiscellaneousToolsGroup.AddChild(TagGroup);
            TagGroup.AddChild(tagView);
            TagGroup.AddChild(tagGroupView);
            TagGroup.AddChild(tagTreeView);
            MiscellaneousToolsGroup.AddChild(MiscellaneousVariousGroup);
            MiscellaneousVariousGroup.AddChild(xAPExport);
            // Added directly under MiscellaneousToolsGroup with no subgroup and no SecureWith.
            MiscellaneousToolsGroup.AddChild(reportParameterTemplateViewCurrentUser);

            // Tasks
            MenuItems.Add(WorkEffortGroup);
            WorkEffortGroup.AddChild(taskTemplateView);
            WorkEffortGroup.AddChild(taskView);

            // Volunteers
            MenuItems.Add(VolunteerGroup);
            VolunteerGroup.AddChild(volunteerView);
            VolunteerGroup.AddChild(volunteerSignupView);
            VolunteerGroup.AddChild(volunteerSignupCalendar);
            VolunteerGroup.AddChild(volunteerWorkLogView);
            VolunteerGroup.AddChild(volunteerWorkLogMiscView);
            VolunteerGroup.AddChild(activity);
            VolunteerGroup.AddChild(volunteerEventView);
            VolunteerGroup.AddChild(activityTemplate);
            VolunteerGroup.AddChild(activityType);

            //System Group
            MenuItems.Add(SystemGroup);
            // Settings items are listed in this fixed order; nothing in this method sorts them.
            // portalSetup and systemWorkView are added here and again under AccountingVariousGroup
            // for payment runners. myAccountProfessionalView is placed here and has no SecureWith
            // of its own.
            SystemGroup.AddChild(SettingsGroup);
            SettingsGroup.AddChild(systemMessageView);
            SettingsGroup.AddChild(alert);
            // ConfigureDashboard opens the same ClientSettingView with GRID and uses Secure on
            // ClientSetting as well, but it launches in its own tab.
            SettingsGroup.AddChild(clientSettingView);
            SettingsGroup.AddChild(portalSetup);
            SettingsGroup.AddChild(filterCategoryView);
            SettingsGroup.AddChild(clientTypeMapView);
            SettingsGroup.AddChild(distributionListView);
            SettingsGroup.AddChild(emailAccount);
            SettingsGroup.AddChild(emailSignature);
            SettingsGroup.AddChild(myAccountProfessionalView);
            SettingsGroup.AddChild(snippetView);
            SettingsGroup.AddChild(systemWorkView);
            SettingsGroup.AddChild(exportMapView);
            SettingsGroup.AddChild(viewCacheView);
            SettingsGroup.AddChild(integrationDataView);
            SettingsGroup.AddChild(templateView);
            // Imports follow Settings under System.
            SystemGroup.AddChild(ImportGroup);
            ImportGroup.AddChild(importLogView);
            ImportGroup.AddChild(tadsReconcileView);
            ImportGroup.AddChild(personReconcileView);
            ImportGroup.AddChild(employeeReconcileView);
            ImportGroup.AddChild(donationImportView);
            ImportGroup.AddChild(donationPaymentImportView);
            ImportGroup.AddChild(leadReconcileView);
            ImportGroup.AddChild(ravennaLeadsImportView);
            ImportGroup.AddChild(globalSetupView);
            ImportGroup.AddChild(notesImportView);
            ImportGroup.AddChild(registrationReconcileView);
            ImportGroup.AddChild(outsideCourseReconcileView);
            ImportGroup.AddChild(taskTemplateImportView);
            ImportGroup.AddChild(courseTemplateImportView);
            ImportGroup.AddChild(eventImportView);
            ImportGroup.AddChild(icsImportView);
            ImportGroup.AddChild(importPictureView);
            ImportGroup.AddChild(importColumnMapView);
            ImportGroup.AddChild(healthCareProviderReconcileView);
            ImportGroup.AddChild(healthConditionImportView);
            ImportGroup.AddChild(healthPermissionImportView);
            ImportGroup.AddChild(healthMedicationCategoryImportView);
            ImportGroup.AddChild(healthVaccinationImportView);
            // LoggingGroup has Command "SYSTEMLOGS" but no SecureWith. systemLogView is also in
            // AccountingVariousGroup.
            SystemGroup.AddChild(LoggingGroup);
            LoggingGroup.AddChild(activityLog);
            LoggingGroup.AddChild(historyLogView);
            LoggingGroup.AddChild(ipAddressTrackingView);
            LoggingGroup.AddChild(systemLogView);
            SystemGroup.AddChild(HealthSetupGroup);
            HealthSetupGroup.AddChild(healthMedicationCategoryView);
            HealthSetupGroup.AddChild(healthConditionView);
            HealthSetupGroup.AddChild(healthPermissionView);
            HealthSetupGroup.AddChild(healthVaccinationView);

            //Type Management Group
            SystemGroup.AddChild(TypeManagementGroup);
            // Type Management begins with address types.
            TypeManagementGroup.AddChild(addressType);
            TypeManagementGroup.AddChild(matriculationStatusView);
            TypeManagementGroup.AddChild(matriculationStatusView);
            TypeManagementGroup.AddChild(applicationRoleType);
            TypeManagementGroup.AddChild(assessment);
            TypeManagementGroup.AddChild(assessmentGroup);
            // assessmentNarrativeType is never added under its own title. It reaches the menu only
            // as this copy, titled "Assessment Narrative Types (JalmeVo)". The copy is added only
            // when CurrentUserIsJalmeVoAdmin is true, so other users see no narrative type item at
            // all.
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
            {
                // Built in the same three steps as the Financial Management copies. For an admin
                // it sits between assessmentGroup and assessmentPeriodType.
                TreeNode assessmentNarrativeTypeJalmeVoVersion = new TreeNode();
                assessmentNarrativeTypeJalmeVoVersion.CopyProperties(assessmentNarrativeType);
                assessmentNarrativeTypeJalmeVoVersion.Title = assessmentNarrativeType.Title + " (JalmeVo)";
                TypeManagementGroup.AddChild(assessmentNarrativeTypeJalmeVoVersion);
            }
            TypeManagementGroup.AddChild(assessmentPeriodType);
            TypeManagementGroup.AddChild(gradebookScaleTemplateView);
            TypeManagementGroup.AddChild(gradebookSpecialNotationItemView);
            TypeManagementGroup.AddChild(diplomaTypeView);
            TypeManagementGroup.AddChild(graduationProgramOfStudyView);
            TypeManagementGroup.AddChild(courseProgramOfStudyView);
            TypeManagementGroup.AddChild(contactTypeView);
            TypeManagementGroup.AddChild(creditTypeView);
            TypeManagementGroup.AddChild(degreeTypeView);
            TypeManagementGroup.AddChild(emailType);
            TypeManagementGroup.AddChild(heardAboutView);
            TypeManagementGroup.AddChild(noteTypeView);
            TypeManagementGroup.AddChild(phoneNumberTypeView);
            TypeManagementGroup.AddChild(relativeTypeView);
            TypeManagementGroup.AddChild(resourceTypeView);
            TypeManagementGroup.AddChild(taskTypeView);
            // integrationMappingView appears here as well as under Financial Management and
            // AccountingGroup.
            TypeManagementGroup.AddChild(integrationMappingView);

            //User Management Group
            SystemGroup.AddChild(UserGroup);
            // UnifiedUserViewView leads User Management, ahead of the role summary and Who's
            // Online.
            UserGroup.AddChild(UnifiedUserViewView);
            UserGroup.AddChild(usersInRoleSummaryView);
            UserGroup.AddChild(whoisonlineView);
            UserGroup.AddChild(changeUsernameView);
            UserGroup.AddChild(reportParameterTemplateView);

            //User Logging Group
            SystemGroup.AddChild(UserLoggingGroup);
            // Titled "Internal User Tools", but nothing in this method adds a PermissionHelper
            // check around these three items. Only their SecureWith, Permissionable for all three,
            // decides who sees them. unifiedUserView here opens UserView, while
            // UnifiedUserViewView under User Management opens UnifiedUserView.
            UserLoggingGroup.AddChild(rolesView);
            UserLoggingGroup.AddChild(membershipUserViewView);
            UserLoggingGroup.AddChild(unifiedUserView);

            // Security
            SystemGroup.AddChild(SecurityGroup);
            SecurityGroup.AddChild(quickPermissionCreateView);
            SecurityGroup.AddChild(permissions);

            // The list holds only top-level groups; items are reached through each group's
            // children.
            return MenuItems;
        }

    }
}
