/*
 * Defines the admin dashboard's shortcut links as read-only properties on this partial view class.
 * Each property returns a ViewLinkConfiguration that names a target view type, a command string,
 * how the link launches, its label, and the entity type and verb that govern access. The
 * properties share no state and need no call order. Every getter is an expression body that builds
 * a new object on each read, so a caller that edits the returned configuration changes only its
 * own instance. All links ask for no selection and use the Visible security behavior. They differ
 * only in target, command, label and the permission passed to ViewSecurity.
 */
using System;
using System.Data.Linq.SqlClient;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class GalsanexPlatformAdminView
    {
        /// <summary>
        /// This is the one link that launches into the current tab (MyTab) instead of using
        /// LaunchConfiguration.Signal. It shows an icon with no text. It is also the only one whose
        /// SecureWith comes from the Secure helper given the ClientSetting type, rather than from a
        /// ViewSecurity built here with an explicit verb.
        /// </summary>
        public ViewLinkConfiguration ConfigureDashboard
        {
            // A new configuration is created every time the property is read, so two reads give
            // two distinct objects. Setting a field on one leaves the other, and later reads,
            // unchanged.
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(ClientSettingView),
                Command = "GRID",
                Launch = new LaunchConfiguration() { Type = LaunchType.MyTab },
                Label = LabelConfiguration.IconOnly("tw-icon-automatic"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = Secure(typeof(ClientSetting)),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };

        }
        /// <summary>
        /// Opens the Person grid through a Signal launch under the People label, gated by the VIEW
        /// verb on Person. Most links below follow this same shape and change only the view,
        /// command, label text and secured type.
        /// </summary>
        public ViewLinkConfiguration DashboardPeople
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(PersonView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("People", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Person), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Filter grid link gated by VIEW on Filter. It reuses the add-person icon string, as most
        /// text links here do, so on screen the label text is what tells these links apart.
        /// </summary>
        public ViewLinkConfiguration DashboardFilter
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(FilterView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Filters", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Filter), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Inquiry grid link. It pairs the InquiryView target with VIEW on the Inquiry type.
        /// </summary>
        public ViewLinkConfiguration DashboardInquiry
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(InquiryView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Inquiry", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Inquiry), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Targets the same LeadView as the Leads link below, but sends NEW instead of GRID and
        /// requires ADD on Lead instead of VIEW. The two links are therefore governed by separate
        /// permissions. This is also the only text link with its own quick-add icon rather than the
        /// shared add-person icon.
        /// </summary>
        public ViewLinkConfiguration DashboardQuickAddLead
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(LeadView),
                Command = "NEW",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Quick Add New Lead", "tw-icon-quick-add"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Lead), "ADD"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Leads list link. It uses the same view as the quick-add link above but sends GRID with
        /// VIEW on Lead.
        /// </summary>
        public ViewLinkConfiguration DashboardLeads
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(LeadView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Leads", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Lead), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Enrollment grid link gated by VIEW on Enrollment. The assessment periods link at the end
        /// of the class is governed by this same permission.
        /// </summary>
        public ViewLinkConfiguration DashboardEnrollment
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(EnrollmentView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Enrollment", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Enrollment), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Targets a calendar type rather than a type named as a view, and sends POPULATE instead
        /// of GRID. Access is checked with VIEW against the Task type, not against the calendar
        /// type itself.
        /// </summary>
        public ViewLinkConfiguration DashboardTaskCalendar
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(TaskCalendar),
                Command = "POPULATE",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Task Calendar", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Task), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Sends QUICK to the quick payment view and requires ADD on Payment. A user's view rights
        /// on payments alone are not the permission checked here.
        /// </summary>
        public ViewLinkConfiguration DashboardQuickPayment
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(QuickPaymentView),
                Command = "QUICK",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Quick Payment", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Payment), "ADD"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Donor profile grid link, gated by VIEW on DonorProfile.
        /// </summary>
        public ViewLinkConfiguration DashboardDonorProfile
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(DonorProfileView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Donor Profiles", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(DonorProfile), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Student grid link, gated by VIEW on Student.
        /// </summary>
        public ViewLinkConfiguration DashboardStudent
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(StudentView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Students", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Student), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// The only link that asks for the EDIT verb. It sends DAILYATTENDANCE to AttendanceView,
        /// so access depends on edit rights on Attendance rather than view rights.
        /// </summary>
        public ViewLinkConfiguration DashboardDailyAttendance
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(AttendanceView),
                Command = "DAILYATTENDANCE",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Daily Attendance", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Attendance), "EDIT"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// First of the donation links. The grid, report and hands-on links are all secured with
        /// VIEW on Donation, while the new-donation link requires ADD on Donation.
        /// </summary>
        public ViewLinkConfiguration DashboardDonation
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(DonationView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Donations", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Opens a separate admin entry view with the MAIN command instead of DonationView. It is
        /// gated by ADD on Donation, so it follows a different permission from the Donations grid
        /// above.
        /// </summary>
        public ViewLinkConfiguration DashboardNewDonation
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(DonationAdminNewView),
                Command = "MAIN",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("New Donation", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Donation), "ADD"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Follows the task calendar's pattern: a calendar type as target and the POPULATE command.
        /// Access is gated by VIEW on ExtendedCareSession.
        /// </summary>
        public ViewLinkConfiguration DashboardExtendedCare
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(ExtendedCareSessionCalendar),
                Command = "POPULATE",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Extended Care Calendar", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(ExtendedCareSession), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type=SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Opens the report selector with MAIN. It shares the VIEW-on-Donation permission with the
        /// Donations grid, so both links are governed by one check.
        /// </summary>
        public ViewLinkConfiguration DashboardDonationReports
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(DonationReportSelectorView),
                Command = "MAIN",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Donation Reports", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type = SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Targets the recurring template schedule view with a mixed-case command, unlike the
        /// upper-case commands elsewhere. Command values are plain string literals, so a
        /// misspelling is not caught by the compiler. Access is checked with VIEW on Donation, not
        /// on the schedule's own type.
        /// </summary>
        public ViewLinkConfiguration DashboardHandsOn
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(DonationRecurTemplateScheduleView),
                Command = "LogPaymentsLanding",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Log Hands-On Donation Payments", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Donation), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type = SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// The target is LeadApplicationView, but the permission is VIEW on Lead. Any user who
        /// passes the Leads list check passes this one too.
        /// </summary>
        public ViewLinkConfiguration DashboardApplications
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(LeadApplicationView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Submitted Applications", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Lead),"VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type = SecurityBehaviorType.Visible
                }
            };
        }
        /// <summary>
        /// Contracts grid link. Unlike the applications link, it is secured by its own LeadContract
        /// type rather than by Lead.
        /// </summary>
        public ViewLinkConfiguration DashboardContracts
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(LeadContractView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Submitted Contracts", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(LeadContract), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type = SecurityBehaviorType.Visible
                }
            };
        }

        /// <summary>
        /// The view type is MultiPartFormRequestView, while the permission is VIEW on
        /// MultiPartForm. Access follows the form type, not the request view.
        /// </summary>
        public ViewLinkConfiguration DashboardSubmittedForms
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(MultiPartFormRequestView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Submitted Forms", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(MultiPartForm),"VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type = SecurityBehaviorType.Visible
                }
            };
        }

        /// <summary>
        /// The permission comes from VIEW on Enrollment rather than from an assessment period type.
        /// This link is therefore governed by exactly the same check as the Enrollment grid link.
        /// </summary>
        public ViewLinkConfiguration DashboardAssessmentPeriods
        {
            get => new ViewLinkConfiguration()
            {
                ViewName = typeof(AssessmentPeriodView),
                Command = "GRID",
                Launch = LaunchConfiguration.Signal,
                Label = LabelConfiguration.TextAndIcon("Assessment Periods", "tw-icon-addperson"),
                Selection = SelectionConfiguration.AbsolutelyNothing(),
                SecureWith = new ViewSecurity(typeof(Enrollment), "VIEW"),
                SecurityBehavior = new SecurityBehaviorConfiguration()
                {
                    Type = SecurityBehaviorType.Visible
                }
            };
        }
    }
    
}
