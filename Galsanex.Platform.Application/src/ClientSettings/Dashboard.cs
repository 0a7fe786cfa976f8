/*
 * Declares the dashboard's client settings: boolean flags that show shortcut buttons and payment
 * widgets, integer order numbers, collapse flags and titles for the donation and enrollment widget
 * sections, a flag that hides lead tasks, and a nullable Guid that picks an enrollment year for
 * leads widgets. Each class subclasses ClientSettingBase with its own type as the second argument
 * and overrides title, key and category. All but the last also override the stored default with a
 * string. The System import is needed for Guid?. The categories (Shortcuts, Payments, Portal,
 * Dashboard, Leads) do not follow the order of the file.
 */
using System;

namespace Galsanex.Platform.Application.ClientSettings{
	/// <summary>
	/// Keys under "dashboard." keep the button and widget flags together; this button starts on.
	/// </summary>
	public class ApplicationsShortcutButton:ClientSettingBase<bool, ApplicationsShortcutButton>{
		public override string Title{get{return "Show Applications Shortcut Button";}}
		public override string Key{get{return "dashboard.applications";}}
		public override string CategoryTitle{get{return "Shortcuts";}}
		public override string DefaultValueForDatabase{get {return "true";}}
	}

	/// <summary>
	/// Off by default ("false"), unlike the applications and donation reports shortcut buttons
	/// around it.
	/// </summary>
	public class ContractsShortcutButton:ClientSettingBase<bool, ContractsShortcutButton>{
		public override string Title{get{return "Show Contracts Shortcut Button";}}
		public override string Key{get{return "dashboard.contracts";}}
		public override string CategoryTitle{get{return "Shortcuts";}}
		public override string DefaultValueForDatabase{get { return "false";}}
	}

	/// <summary>
	/// Its key "dashboard.echecks" sits beside "dashboard.declined" below; both payment widgets
	/// default to "true".
	/// </summary>
	public class DeclinedeChecksWidget:ClientSettingBase<bool, DeclinedeChecksWidget>{
		public override string Title{get{return "Show Declined eChecks Widget";}}
		public override string Key{get{return "dashboard.echecks";}}
		public override string CategoryTitle{get{return "Payments";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}

	public class DeclinedPaymentsWidget:ClientSettingBase<bool, DeclinedPaymentsWidget>{
		public override string Title{get{return "Show Declined Payments Widget";}}
		public override string Key{get{return "dashboard.declined";}}
		public override string CategoryTitle{get{return "Payments";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}

	public class DonationReportsShortcutButton:ClientSettingBase<bool, DonationReportsShortcutButton>{
		public override string Title{get{return "Show Donation Reports Shortcut Button";}}
		public override string Key{get{return "dashboard.donation.reports";}}
		public override string CategoryTitle{get{return "Shortcuts";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}

	/// <summary>
	/// Filed under Portal, as are the next three buttons; its key ends in ".shortcut", which keeps
	/// it apart from the order key "dashboard.order.enrollments".
	/// </summary>
	public class EnrollmentsShortcutButton:ClientSettingBase<bool, EnrollmentsShortcutButton>{
		public override string Title{get{return "Show Enrollments Shortcut Button";}}
		public override string Key{get{return "dashboard.enrollments.shortcut";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}

	/// <summary>
	/// Its key says "aftercare" rather than the title's extended care wording, so search for the
	/// key text when tracing this flag; off by default.
	/// </summary>
	public class ExtendedCareCalendarShortcutButton:ClientSettingBase<bool, ExtendedCareCalendarShortcutButton>{
		public override string Title{get{return "Show Extended Care Calendar Shortcut Button";}}
		public override string Key{get{return "dashboard.aftercare";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	public class HandsOnShortcutButton:ClientSettingBase<bool, HandsOnShortcutButton>{
		public override string Title{get{return "Show Log Hands-On Donation Payments Shortcut Button";}}
		public override string Key{get{return "dashboard.handson";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}
	
	/// <summary>
	/// Defaults on, in contrast to the extended care and hands-on buttons just above.
	/// </summary>
	public class DonorProfilesShortcutButton:ClientSettingBase<bool, DonorProfilesShortcutButton>{
		public override string Title{get{return "Show Donor Profiles Shortcut Button";}}
		public override string Key{get{return "dashboard.profiles";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "true";}}
	}

	/// <summary>
	/// The default "20" is a string holding an int; together with admissions at 40 and enrollments
	/// at 50, the three defaults are distinct, with gaps of 20 and 10 between them.
	/// </summary>
	public class DonationsWidgetsOrder:ClientSettingBase<int,DonationsWidgetsOrder>{
		public override string Title{get{return "Donations Widgets Order";}}
		public override string Key{get{return "dashboard.order.donations";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "20";}}
	}

	/// <summary>
	/// At 50 this is the highest of the three widget order defaults.
	/// </summary>
	public class EnrollmentWidgetsOrder:ClientSettingBase<int,EnrollmentWidgetsOrder>{
		public override string Title{get{return "Enrollment Widgets Order";}}
		public override string Key{get{return "dashboard.order.enrollments";}}
		public override string CategoryTitle{get{return "Portal";}}
		public override string DefaultValueForDatabase{get{return "50";}}
	}

	/// <summary>
	/// Both collapse flags default to "false", so the donations and enrollment sections are not
	/// collapsed unless that is changed.
	/// </summary>
	public class DonationsWidgetsSectionIsCollapsedByDefault:ClientSettingBase<bool, DonationsWidgetsSectionIsCollapsedByDefault>{
		public override string Title{get{return "Donations Widgets Section Is Collapsed By Default";}}
		public override string Key{get{return "donations-widgets.collapse-default";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	public class EnrollmentWidgetsSectionIsCollapsedByDefault:ClientSettingBase<bool, EnrollmentWidgetsSectionIsCollapsedByDefault>{
		public override string Title{get{return "Enrollment Widgets Section Is Collapsed By Default";}}
		public override string Key{get{return "enrollment-widgets.collapse-default";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	/// <summary>
	/// Per its title, this applies to the JalmeVo admin; it defaults to "false".
	/// </summary>
	public class HideAllLeadTasks:ClientSettingBase<bool, HideAllLeadTasks>{
		/// <summary>
		/// Filed under Leads rather than Dashboard; its key spells "leads-tasks" with a hyphen, so
		/// match it exactly when looking it up.
		/// </summary>
		public override string Title{get{return "Hide All Lead Tasks in the JalmeVo Admin";}}
		public override string Key{get{return "hide.leads-tasks.admin";}}
		public override string CategoryTitle{get{return "Leads";}}
		public override string DefaultValueForDatabase{get{return "false";}}
	}

	/// <summary>
	/// The default title "Donation Widgets" is plain display text; it pairs with the enrollment
	/// title below, and both sit in the Dashboard category with their collapse flags.
	/// </summary>
	public class DonationsWidgetsSectionTitle:ClientSettingBase<string, DonationsWidgetsSectionTitle>{
		public override string Title{get{return "Donations Widgets Section Title";}}
		public override string Key{get{return "donations-widgets-section.title";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "Donation Widgets";}}
	}

	public class EnrollmentWidgetsSectionTitle:ClientSettingBase<string, EnrollmentWidgetsSectionTitle>{
		public override string Title{get{return "Enrollment Widgets Section Title";}}
		public override string Key{get{return "enrollment-widgets-section.title";}}
		public override string CategoryTitle{get{return "Dashboard";}}
		public override string DefaultValueForDatabase{get{return "Enrollment Widgets";}}
	}

	/// <summary>
	/// A nullable Guid with no default override, so unlike every other setting in this file it
	/// relies on the base class default and can hold no year at all.
	/// </summary>
	public class EnrollmentYearForLeadsWidgets:ClientSettingBase<Guid?, EnrollmentYearForLeadsWidgets>{
		public override string Title{get{return "Enrollment Year For Leads Widgets";}}
		public override string Key{get{return "leads.enrollment-year-for-widgets";}}
		public override string CategoryTitle{get{return "Leads";}}
	}
}
