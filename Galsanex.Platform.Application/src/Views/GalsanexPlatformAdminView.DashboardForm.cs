/*
 * Builds the admin dashboard form from the current user's dashboard messages and from client
 * settings. An announcement row is built first, then five item containers: shortcut buttons,
 * donation widgets, payment widgets, leads widgets and enrollment widgets. Each container is
 * filled by a fixed series of setting checks, and widgets that need a campaign, year or term also
 * need a non-empty Guid setting. The five containers are then paired with their order, title and
 * collapsed settings, sorted by order and placed into five fieldsets. These fieldsets sit after a
 * configure button and the announcement row in a FormConfiguration whose layout command is
 * DASHBOARDFORM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The layout reads per-user dashboard messages and current client settings, so a previously
    /// built copy would show stale widgets or messages.
    /// </summary>
    public partial class GalsanexPlatformAdminView : AdminViewBase
    {
        /// <summary>
        /// Builds the whole dashboard layout. Every section is always emitted; settings only decide
        /// what goes inside each one and in which order the sections appear.
        /// </summary>
        public LayoutConfiguration DashboardForm
        {
            // A fresh layout is built on every read, and each setting is read again through
            // GetValue each time it is tested, so one Guid setting can be read up to four times in
            // a single condition.
            get
            {
                // This container holds at most one item. It is placed straight into the form's
                // Items, right after the ConfigureDashboard button, and is not part of the
                // sortable sections list, so the order settings can never move it.
                var specialAnnouncement = new
    FFH
                {
                };

                // When there are no messages, specialAnnouncement stays empty but is still placed
                // at the top of the form.
                var messages = SystemMessage.App.GetDashboardMessagesForCurrentUser();

                // A null list and an empty list both skip the subview. Only the view type and the
                // LIST command are passed, not the messages, so messages is used here just to
                // decide whether the subview is added at all. Five messages still add a single
                // subview.
                if (messages != null && messages.Count > 0)
                {
                    // Full width at every breakpoint, so announcements always sit on their own row
                    // above all sections.
                    specialAnnouncement.Add(SubviewConfiguration.Simple(null, typeof(DashboardMessagesView), "LIST").WithCssClass("col-lg-12 col-md-12 col-xs-12"));

                }

                // Unlike the widget containers, this one holds buttons, not subviews, and they
                // carry no col-* grid classes. Every button shares tw-metro-button and longtxt and
                // differs only by its colour class, so the row's layout comes from the Horizontal
                // wrapper built for it in the sections list.
                var shortcutsSection = new FFH
                {
                };

                // Buttons appear in the order of these checks, whatever the section order. Each
                // button's layoutCommand is the command the form receives when it is clicked.
                if (ClientSettingBase<bool, PeopleShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardPeople", label: LabelConfiguration.TextAndIcon("People", "tw-icon-people")).WithCssClass("tw-metro-button btn-success longtxt"));
                // Each button has its own toggle and none depends on another setting. With every
                // toggle off the container stays empty, and its section later gets the hidden
                // class while its fieldset is still emitted.
                if (ClientSettingBase<bool, StudentsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardStudent", label: LabelConfiguration.TextAndIcon("Students", "tw-icon-child")).WithCssClass("tw-metro-button btn-warning longtxt"));
                // The visible label and the action name differ here ("Enrollment Management"
                // versus DashboardEnrollment). Searching the code by the text an admin sees will
                // not find the action string.
                if (ClientSettingBase<bool, EnrollmentsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardEnrollment", label: LabelConfiguration.TextAndIcon("Enrollment Management", "tw-icon-school")).WithCssClass("tw-metro-button btn-pink longtxt"));
                if (ClientSettingBase<bool, NewDonationShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardNewDonation", label: LabelConfiguration.TextAndIcon("New Donation", "tw-icon-donation")).WithCssClass("tw-metro-button btn-purple longtxt"));
                if (ClientSettingBase<bool, DonorProfilesShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardDonorProfile", label: LabelConfiguration.TextAndIcon("Donor Profiles", "tw-icon-person")).WithCssClass("tw-metro-button btn-info longtxt"));
                // This button's icon class is tw-print-report, without the tw-icon- prefix that
                // every other button in this section uses.
                if (ClientSettingBase<bool, DonationReportsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardDonationReports", label: LabelConfiguration.TextAndIcon("Donation Reports", "tw-print-report")).WithCssClass("tw-metro-button btn-success longtxt"));
                if (ClientSettingBase<bool, HandsOnShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardHandsOn", label: LabelConfiguration.TextAndIcon("Log Hands-On Donation Payments", "tw-icon-money")).WithCssClass("tw-metro-button btn-pink longtxt"));
                if (ClientSettingBase<bool, LeadsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardLeads", label: LabelConfiguration.TextAndIcon("Leads", "tw-icon-map")).WithCssClass("tw-metro-button btn-primary longtxt"));
                // Quick Add New Lead has its own toggle, separate from the Leads button above.
                // Either button can appear without the other.
                if (ClientSettingBase<bool, NewLeadShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardQuickAddLead", label: LabelConfiguration.TextAndIcon("Quick Add New Lead", "tw-icon-quick-add")).WithCssClass("tw-metro-button btn-success longtxt"));
                // The three pending-and-submitted buttons (forms, applications, contracts) are
                // toggled one by one. Forms and applications share the tw-icon-id-card icon, so
                // only their label and colour class tell them apart.
                if (ClientSettingBase<bool, SubmittedFormsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardSubmittedForms", label: LabelConfiguration.TextAndIcon("Pending & Submitted Forms", "tw-icon-id-card")).WithCssClass("tw-metro-button btn-warning longtxt"));
                if (ClientSettingBase<bool, ApplicationsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardApplications", label: LabelConfiguration.TextAndIcon("Pending & Submitted Applications", "tw-icon-id-card")).WithCssClass("tw-metro-button btn-purple longtxt"));
                if (ClientSettingBase<bool, ContractsShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardContracts", label: LabelConfiguration.TextAndIcon("Pending & Submitted Contracts", "tw-icon-id-card-o")).WithCssClass("tw-metro-button btn-yellow longtxt"));
                // This is the last check, so when enabled Extended Care Calendar is always the
                // final button in the row.
                if (ClientSettingBase<bool, ExtendedCareCalendarShortcutButton>.GetValue())
                    shortcutsSection.Add(FieldConfiguration.Button(action_property_name: "DashboardExtendedCare", label: LabelConfiguration.TextAndIcon("Extended Care Calendar", "tw-icon-book")).WithCssClass("tw-metro-button btn-info longtxt"));

                // Widgets use col-lg-6 col-md-6 col-xs-12. On large and medium screens two widgets
                // share a row (6 + 6 = 12 columns), and on extra-small screens each takes a full
                // row.
                var donationWidgets = new FFH
                {
                };

                // The fund appeal widget needs only its toggle, unlike the two chart widgets
                // below, which also need campaign settings. When enabled it is always the first
                // item in the donations section.
                if (ClientSettingBase<bool, DashboardCharts>.GetValue())
                    donationWidgets.Add(SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "CAMPAIGNFUNDAPPEAL").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // The widget needs the current campaign. A missing value and the all-zero Guid
                // count alike as not chosen. The else branch is the exact complement while the
                // toggle is on, so an enabled widget shows either the chart or an error panel
                // telling the admin what to set, never nothing.
                if (ClientSettingBase<bool, MonthByMonthDonations>.GetValue() && ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().HasValue && ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    donationWidgets.Add(SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "DASHBOARDWIDGETFORDONATIONSMONTHBYMONTH").WithCssClass("col-lg-6 col-md-6 col-xs-12"));
                else if (ClientSettingBase<bool, MonthByMonthDonations>.GetValue() && (!ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().HasValue || ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().ToString() == "00000000-0000-0000-0000-000000000000"))
                    donationWidgets.Add(FieldConfiguration.TemplateField(@"<div class='widget-box tw-box-form'><div class='widget-header widget-header-flat'><h4><i class='icon-warning'></i>&nbsp;Month By Month Donations Widget Error!</h4></div><div class='widget-body'><div class='widget-main'>You have enabled the <strong>'Month By Month Donations'</strong> widget but have not selected a CURRENT Campaign.<br /><br />Go to System > Settings > Client Settings > Dashboard and select a CURRENT Campaign.</div></div></div>").WithCssClass("col-lg-6 col-md-6 col-xs-12 tw-piechart-entire-widget-outermost-container tw-piechart-donations-container"));

                // Year over year needs both the current and the previous campaign. If the toggle
                // is on and only the current one is chosen, the error panel is shown instead of
                // the chart.
                if (ClientSettingBase<bool, YearOverYearDonations>.GetValue() && ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().HasValue && ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000" && ClientSettingBase<Guid?, PreviousYearCampaignForDonationWidgets>.GetValue().HasValue && ClientSettingBase<Guid?, PreviousYearCampaignForDonationWidgets>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    donationWidgets.Add(SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "DASHBOARDWIDGETFORDONATIONSYEAROVERYEAR").WithCssClass("col-lg-6 col-md-6 col-xs-12"));
                else if (ClientSettingBase<bool, YearOverYearDonations>.GetValue() && (!ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().HasValue || ClientSettingBase<Guid?, DefaultCampaignForDonationWidgets>.GetValue().ToString() == "00000000-0000-0000-0000-000000000000" || !ClientSettingBase<Guid?, PreviousYearCampaignForDonationWidgets>.GetValue().HasValue || ClientSettingBase<Guid?, PreviousYearCampaignForDonationWidgets>.GetValue().ToString() == "00000000-0000-0000-0000-000000000000"))
                    donationWidgets.Add(FieldConfiguration.TemplateField(@"<div class='widget-box tw-box-form'><div class='widget-header widget-header-flat'><h4><i class='icon-warning'></i>&nbsp;Year Over Year Donations Widget Error!</h4></div><div class='widget-body'><div class='widget-main'>You have enabled the <strong>'Year Over Year Donations'</strong> widget but have not selected either a CURRENT or PREVIOUS Campaign.<br /><br />Go to System > Settings > Client Settings > Dashboard and select a CURRENT and PREVIOUS Campaign.</div></div></div>").WithCssClass("col-lg-6 col-md-6 col-xs-12 tw-piechart-entire-widget-outermost-container tw-piechart-donations-container"));

                // Recent donations needs no campaign either. Example: DashboardCharts on,
                // MonthByMonth on with no campaign, YearOverYear off and this toggle on gives
                // three half-width items in order: fund appeal, the month-by-month error panel,
                // recent donations. On large screens the third wraps onto a second row.
                if (ClientSettingBase<bool, RecentDonationsWidget>.GetValue())
                    donationWidgets.Add(SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "CAMPAIGNFUNDAPPEALFORRECENTDONATIONS").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // The payments section has three plain toggles. None depends on another setting
                // and none has an error panel.
                var paymentsWidgets = new FFH
                {
                };

                // Only this widget uses TransactionDetailView; the other two payment widgets come
                // from DonationWidgetsView. The commands here are written in mixed case
                // (UnresolvedWidget, ReturnedEChecks) unlike most of the file, and they are passed
                // exactly as written.
                if (ClientSettingBase<bool, UnresolvedTransactionsWidget>.GetValue())
                    paymentsWidgets.Add(SubviewConfiguration.Simple("null", typeof(TransactionDetailView), "UnresolvedWidget").WithCssClass("col-lg-6 col-md-6 col-xs-12"));


                if (ClientSettingBase<bool, DeclinedPaymentsWidget>.GetValue())
                    paymentsWidgets.Add(SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "WRAPPER").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // With all three payment toggles on, the first two share a row at 6 + 6 columns
                // and the third starts a second row on large and medium screens.
                if (ClientSettingBase<bool, DeclinedeChecksWidget>.GetValue())
                    paymentsWidgets.Add(SubviewConfiguration.Simple("null", typeof(DonationWidgetsView), "ReturnedEChecks").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // This container is paired with the AdmissionsInquiry order, title and collapsed
                // settings in the sections list, not with settings named after leads. That pairing
                // must be kept if either side is renamed.
                var leadsWidgets = new FFH
                {
                };

                // Tasks due today and tasks overdue are plain toggles. They come first in this
                // section in this order whenever enabled.
                if (ClientSettingBase<bool, LeadsTasksDueTodayWidget>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADTASKSDUETODAYLIST").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // When both task toggles are on, they fill the first row of the leads section on
                // large and medium screens.
                if (ClientSettingBase<bool, LeadsTasksOverdueWidget>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADTASKSOVERDUELIST").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // Unlike the donation widgets, there is no error panel here; when the condition
                // fails, the widget is left out silently.
                if (ClientSettingBase<bool, LeadsBreakdownWidget>.GetValue() && ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue().HasValue && ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADENROLLMENTFUNNELWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // This widget reads the same EnrollmentYearForLeadsWidgets setting as the
                // breakdown widget above. Clearing that one setting removes both widgets together
                // while their toggles stay on.
                if (ClientSettingBase<bool, LeadsMostRecentNewLeadsWidget>.GetValue() && ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue().HasValue && ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "RECENTLEADSLIST").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // The custom report widgets have no separate on/off toggle. Choosing a report Guid
                // enables the widget, and a missing or all-zero Guid hides it.
                if (ClientSettingBase<Guid?, CustomLeadsReportWidget1>.GetValue().HasValue && ClientSettingBase<Guid?, CustomLeadsReportWidget1>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "CUSTOMLEADSREPORTWIDGET1").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // Each custom report slot is checked on its own Guid setting. Setting only slots 1
                // and 3 adds CUSTOMLEADSREPORTWIDGET1 and CUSTOMLEADSREPORTWIDGET3 next to each
                // other, with no gap where slot 2 would be.
                if (ClientSettingBase<Guid?, CustomLeadsReportWidget2>.GetValue().HasValue && ClientSettingBase<Guid?, CustomLeadsReportWidget2>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "CUSTOMLEADSREPORTWIDGET2").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // Slot 3 follows the same rule as the other slots: its own Guid alone decides, and
                // no toggle is read.
                if (ClientSettingBase<Guid?, CustomLeadsReportWidget3>.GetValue().HasValue && ClientSettingBase<Guid?, CustomLeadsReportWidget3>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "CUSTOMLEADSREPORTWIDGET3").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // Slot 4 is the last custom report. The terminal-statuses widget and the later
                // toggles follow it in the order of the checks.
                if (ClientSettingBase<Guid?, CustomLeadsReportWidget4>.GetValue().HasValue && ClientSettingBase<Guid?, CustomLeadsReportWidget4>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "CUSTOMLEADSREPORTWIDGET4").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // Terminal statuses needs only its toggle and takes half a row like most widgets.
                if (ClientSettingBase<bool, LeadsTerminalStatusesWidget>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADSTERMINALSTATUSESWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // Only one of the two variants is ever added. The extended one spans the full 12
                // columns and takes a row of its own.
                if (ClientSettingBase<bool, LeadsEnrollmentCountsPerProgramWidget>.GetValue())
                {
                    // The extended flag is read only when the outer toggle is on, so turning on
                    // the extended setting by itself adds nothing. Because the extended variant is
                    // 12 columns wide, if it follows one half-width widget that row stays half
                    // empty and the extended widget starts a new row (6 + 12 exceeds 12).
                    if (ClientSettingBase<bool, UseExtendedVersionOfLeadsEnrollmentCountsPerProgramWidget>.GetValue())
                        leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGETEXTENDED").WithCssClass("col-lg-12 col-md-12 col-xs-12"));
                    else
                        leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "UPCOMINGSTUDENTENROLLMENTCOUNTSWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12")); 
                }
                    

                // Issues, stalled, waitlisted and on-hold leads are plain toggles that follow the
                // enrollment counts widget in this fixed order.
                if (ClientSettingBase<bool, LeadsWithIssuesWidget>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "LEADSWITHISSUESWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                if (ClientSettingBase<bool, StalledLeadsWidgets>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "STALLEDLEADSWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // The waitlisted and on-hold widgets use GRID commands where most of the other
                // leads widgets use WIDGET or LIST. The command strings are passed as written.
                if (ClientSettingBase<bool, WaitlistedLeadsWidget>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "WAITLISTEDLEADSGRID").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // On-hold leads is the last check, so when enabled it is always the final item in
                // the leads section.
                if (ClientSettingBase<bool, OnHoldLeadsWidget>.GetValue())
                    leadsWidgets.Add(SubviewConfiguration.Simple("null", typeof(LeadsWidgetsView), "ONHOLDLEADSGRID").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // The enrollment section has two plain toggles, then one widget that also needs
                // CurrentSuperTerm and shows an error panel when that term is not set, in the same
                // way as the donation charts.
                var enrollmentWidgets = new FFH
                {
                };

                // Outstanding forms and outstanding contract forms have their own toggles and no
                // other prerequisites.
                if (ClientSettingBase<bool, OutstandingFormsWidget>.GetValue())
                    enrollmentWidgets.Add(SubviewConfiguration.Simple("null", typeof(EnrollmentWidgetsView), "OUTSTANDINGMPFFORMSWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                if (ClientSettingBase<bool, OutstandingContractFormsWidget>.GetValue())
                    enrollmentWidgets.Add(SubviewConfiguration.Simple("null", typeof(EnrollmentWidgetsView), "OUTSTANDINGCONTRACTFORMSWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));

                // The error panel below asks for a Current Academic Year while the setting read is
                // CurrentSuperTerm. It reuses the tw-piechart-donations-container classes of the
                // donation error panels, so styling aimed at those classes changes this panel too.
                if (ClientSettingBase<bool, StudentEnrollmentCountsPerProgramWidget>.GetValue() && ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue().HasValue && ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue().ToString() != "00000000-0000-0000-0000-000000000000")
                    enrollmentWidgets.Add(SubviewConfiguration.Simple("null", typeof(EnrollmentWidgetsView), "ENROLLMENTCOUNTSWIDGET").WithCssClass("col-lg-6 col-md-6 col-xs-12"));
                else if (ClientSettingBase<bool, StudentEnrollmentCountsPerProgramWidget>.GetValue() && (!ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue().HasValue || ClientSettingBase<Guid?, CurrentSuperTerm>.GetValue().ToString() == "00000000-0000-0000-0000-000000000000"))
                    enrollmentWidgets.Add(FieldConfiguration.TemplateField(@"<div class='widget-box tw-box-form'><div class='widget-header widget-header-flat'><h4><i class='icon-warning'></i>&nbsp;Enrollment Counts For Programs Widget Error!</h4></div><div class='widget-body'><div class='widget-main'>You have enabled this widget but have not selected a Current Academic Year to Display in Admins.<br /><br />Go to System > Settings > Client Settings > Academic Year & Term Settings to select a Current Academic Year to Display in Admin.</div></div></div>").WithCssClass("col-lg-6 col-md-6 col-xs-12 tw-piechart-entire-widget-outermost-container tw-piechart-donations-container"));


                // Each entry holds a section's order, title, collapsed state, widget container and
                // visibility class. A section with no items gets tw-hide-widget-section, so its
                // fieldset is still rendered but hidden by CSS. Only the shortcuts container gets
                // WithAutoFlex(3).
                var sections = new List<(int Order, string Title, bool IsCollapsedByDefault, ContainerConfiguration Widgets, string WidgetSectionClass)> {
                    (ClientSettingBase<int, ShortcutsOrder>.GetValue(), ClientSettingBase<string, ShortcutsSectionTitle>.GetValue(), ClientSettingBase<bool, ShortcutsSectionIsCollapsedByDefault>.GetValue(), (new Galsanex.Common.Admin.Views.Fast.Horizontal(shortcutsSection)).WithAutoFlex(3).WithCssClass("tw-dashboard-shortcuts-section-outer-wrapper"), (shortcutsSection != null && shortcutsSection.Count > 0) ? "tw-show-widget-section" : "tw-hide-widget-section"),
                    (ClientSettingBase<int, DonationsWidgetsOrder>.GetValue(), ClientSettingBase<string, DonationsWidgetsSectionTitle>.GetValue(), ClientSettingBase<bool, DonationsWidgetsSectionIsCollapsedByDefault>.GetValue(), (new Galsanex.Common.Admin.Views.Fast.Horizontal(donationWidgets)).WithCssClass("tw-dashboard-widgets-section-outer-wrapper"), (donationWidgets != null && donationWidgets.Count > 0) ? "tw-show-widget-section" : "tw-hide-widget-section"),
                    (ClientSettingBase<int, PaymentsWidgetsOrder>.GetValue(), ClientSettingBase<string, PaymentsWidgetsSectionTitle>.GetValue(), ClientSettingBase<bool, PaymentsWidgetsSectionIsCollapsedByDefault>.GetValue(), (new Galsanex.Common.Admin.Views.Fast.Horizontal(paymentsWidgets)).WithCssClass("tw-dashboard-widgets-section-outer-wrapper"), (paymentsWidgets != null && paymentsWidgets.Count > 0) ? "tw-show-widget-section" : "tw-hide-widget-section"),
                    (ClientSettingBase<int, AdmissionsInquiryWidgetsOrder>.GetValue(), ClientSettingBase<string, AdmissionsInquiryWidgetsSectionTitle>.GetValue(), ClientSettingBase<bool, AdmissionsInquirySectionIsCollapsedByDefault>.GetValue(), (new Galsanex.Common.Admin.Views.Fast.Horizontal(leadsWidgets)).WithCssClass("tw-dashboard-widgets-section-outer-wrapper"), (leadsWidgets != null && leadsWidgets.Count > 0) ? "tw-show-widget-section" : "tw-hide-widget-section"),
                    (ClientSettingBase<int, EnrollmentWidgetsOrder>.GetValue(), ClientSettingBase<string, EnrollmentWidgetsSectionTitle>.GetValue(), ClientSettingBase<bool, EnrollmentWidgetsSectionIsCollapsedByDefault>.GetValue(), (new Galsanex.Common.Admin.Views.Fast.Horizontal(enrollmentWidgets)).WithCssClass("tw-dashboard-widgets-section-outer-wrapper"), (enrollmentWidgets != null && enrollmentWidgets.Count > 0) ? "tw-show-widget-section" : "tw-hide-widget-section"),
                };
                // List.Sort is not stable, so sections sharing the same Order value may come out
                // in any relative order. For example, orders shortcuts 3, donations 1, payments 2,
                // leads 5, enrollment 4 put donations at sections[0] and leads at sections[4].
                sections.Sort((x, y) => x.Order.CompareTo(y.Order));

                // The form expects exactly five sections at indexes 0 to 4. A section added to the
                // list above without a matching fieldset here is never shown, and removing one
                // makes sections[4] throw.
                var dashboardContainer = new FormConfiguration
               {
                   LayoutCommand = "DASHBOARDFORM",
                   CssClass = "tw-dashboard-container",
                   DataFields = new List<string> { "Username", "ConfigureDashboard" },
                   // Add widget sections container
                   Items = new List<LayoutFieldConfiguration>
                   {
                       FieldConfiguration.Button("ConfigureDashboard").WithCssClass("tw-configure-dashboard-button"),
                       new Galsanex.Common.Admin.Views.Fast.Horizontal(specialAnnouncement),
                       new FieldSetConfiguration { Label = LabelConfiguration.TextOnly(sections[0].Title), Collapsed = sections[0].IsCollapsedByDefault, CssClass = sections[0].WidgetSectionClass, Items = new List<LayoutFieldConfiguration> { sections[0].Widgets } },
                       new FieldSetConfiguration { Label = LabelConfiguration.TextOnly(sections[1].Title), Collapsed = sections[1].IsCollapsedByDefault, CssClass = sections[1].WidgetSectionClass, Items = new List<LayoutFieldConfiguration> { sections[1].Widgets } },
                       new FieldSetConfiguration { Label = LabelConfiguration.TextOnly(sections[2].Title), Collapsed = sections[2].IsCollapsedByDefault, CssClass = sections[2].WidgetSectionClass, Items = new List<LayoutFieldConfiguration> { sections[2].Widgets } },
                       new FieldSetConfiguration { Label = LabelConfiguration.TextOnly(sections[3].Title), Collapsed = sections[3].IsCollapsedByDefault, CssClass = sections[3].WidgetSectionClass, Items = new List<LayoutFieldConfiguration> { sections[3].Widgets } },
                       new FieldSetConfiguration { Label = LabelConfiguration.TextOnly(sections[4].Title), Collapsed = sections[4].IsCollapsedByDefault, CssClass = sections[4].WidgetSectionClass, Items = new List<LayoutFieldConfiguration> { sections[4].Widgets } }
                   }
               };

                // A caller that keeps the returned object keeps the settings and messages as they
                // were at this read. Reading DashboardForm again is the only way shown here to
                // pick up changed settings, new messages or a new section order.
                return dashboardContainer;
            }
        }
    }
}
