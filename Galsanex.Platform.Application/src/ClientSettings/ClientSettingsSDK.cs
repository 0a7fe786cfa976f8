/*
 * Declares client-configurable settings as small classes, one per setting, each deriving from
 * ClientSettingBase with the setting's value type and the class itself as type arguments. Every
 * class supplies only constant metadata through overrides: a display Title, a Key string, a
 * CategoryTitle and, for most of them, a DefaultValueForDatabase written as text. No class holds
 * fields or logic of its own, so any reading, storing or converting of values happens outside
 * these declarations. The regions only group classes in the editor; the category each class
 * exposes is its CategoryTitle, which does not always match the region it sits in.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.SqlClient;

namespace Galsanex.Platform.Application.ClientSettings
{
    #region Holidays

    #region Holidays.FamilyDay

    /// <summary>
    /// Each holiday class is a bool switch keyed under the "holidays." prefix and listed in the
    /// "Holidays" category. Because the class passes itself as the second type argument, every
    /// setting is its own closed generic type, so any static members of the base are kept apart per
    /// setting. Family Day ships with the text "false", like the other two Canada-only holidays.
    /// </summary>
    public class HolidayFamilyDayBool : ClientSettingBase<bool, HolidayFamilyDayBool>
    {
        public override string Title { get { return "Enable Family Day (Canada) Holiday"; } }
        public override string Key { get { return "holidays.familyday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Holidays.IndependenceDay

    /// <summary>
    /// Eight of the thirteen holiday flags ship as "true": Independence Day, Labor Day, Veterans
    /// Day, Thanksgiving (USA), Christmas, Memorial Day, Martin Luther King Jr. and New Years. The
    /// other five ship as "false".
    /// </summary>
    public class HolidayIndependenceDayBool : ClientSettingBase<bool, HolidayIndependenceDayBool>
    {
        public override string Title { get { return "Enable Independence Day Holiday"; } }
        public override string Key { get { return "holidays.independenceday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.LaborDay

    public class HolidayLaborDayBool : ClientSettingBase<bool, HolidayLaborDayBool>
    {
        public override string Title { get { return "Enable Labor Day Holiday"; } }
        public override string Key { get { return "holidays.laborday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.ColumbusDay

    /// <summary>
    /// Columbus Day and Good Friday are the two holidays without a Canada label whose default text
    /// is "false".
    /// </summary>
    public class HolidayColumbusDayBool : ClientSettingBase<bool, HolidayColumbusDayBool>
    {
        public override string Title { get { return "Enable Columbus Day Holiday"; } }
        public override string Key { get { return "holidays.columbusday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Holidays.ThanksgivingCAN

    /// <summary>
    /// Canadian Thanksgiving has its own key, separate from the USA one, so the two can be switched
    /// independently; this one defaults to "false".
    /// </summary>
    public class HolidayThanksgivingCANBool : ClientSettingBase<bool, HolidayThanksgivingCANBool>
    {
        public override string Title { get { return "Enable Thanksgiving (Canada) Holiday"; } }
        public override string Key { get { return "holidays.thanksgivingcan"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Holidays.VeteranDay

    /// <summary>
    /// The Key is the plural "holidays.veteransday" while the region reads VeteranDay; renaming a
    /// class or region leaves the Key string unchanged.
    /// </summary>
    public class HolidayVeteransDayBool : ClientSettingBase<bool, HolidayVeteransDayBool>
    {
        public override string Title { get { return "Enable Veteran's Day Holiday"; } }
        public override string Key { get { return "holidays.veteransday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.ThanksgivingUSA

    /// <summary>
    /// Pairs with the Canadian Thanksgiving flag but defaults to "true", the opposite of its
    /// Canadian counterpart.
    /// </summary>
    public class HolidayThanksgivingUSABool : ClientSettingBase<bool, HolidayThanksgivingUSABool>
    {
        public override string Title { get { return "Enable Thanksgiving (USA) Holiday"; } }
        public override string Key { get { return "holidays.thanksgivingusa"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.Christmas

    public class HolidayChristmasBool : ClientSettingBase<bool, HolidayChristmasBool>
    {
        public override string Title { get { return "Enable Christmas Holiday"; } }
        public override string Key { get { return "holidays.christmas"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.GoodFriday

    /// <summary>
    /// Good Friday is keyed separately from the fixed-date holidays and ships as "false".
    /// </summary>
    public class HolidayGoodFridayBool : ClientSettingBase<bool, HolidayGoodFridayBool>
    {
        public override string Title { get { return "Enable Good Friday Holiday"; } }
        public override string Key { get { return "holidays.goodfriday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Holidays.CanadaDay

    /// <summary>
    /// Third of the Canada-labelled holidays, alongside Family Day and Canadian Thanksgiving; all
    /// three default to "false".
    /// </summary>
    public class HolidayCanadaDayBool : ClientSettingBase<bool, HolidayCanadaDayBool>
    {
        public override string Title { get { return "Enable Canada Day (Canada) Holiday"; } }
        public override string Key { get { return "holidays.canadaday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Holidays.MemorialDay

    public class HolidayMemorialDayBool : ClientSettingBase<bool, HolidayMemorialDayBool>
    {
        public override string Title { get { return "Enable Memorial Day Holiday"; } }
        public override string Key { get { return "holidays.memorialday"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.MLK

    public class HolidayMLKBool : ClientSettingBase<bool, HolidayMLKBool>
    {
        public override string Title { get { return "Enable Martin Luther King Jr. Holiday"; } }
        public override string Key { get { return "holidays.mlk"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Holidays.NewYears

    public class HolidayNewYearsBool : ClientSettingBase<bool, HolidayNewYearsBool>
    {
        public override string Title { get { return "Enable New Years Holiday"; } }
        public override string Key { get { return "holidays.newyears"; } }
        public override string CategoryTitle { get { return "Holidays"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #endregion
    #region Advanced

    /// <summary>
    /// IsTestingSite is the only setting in the "Advanced" category. It overrides no
    /// DefaultValueForDatabase, so whatever default the base class defines applies.
    /// </summary>
    public class IsTestingSite : ClientSettingBase<bool, IsTestingSite>
    {
        public override string Title { get { return "Is Testing Site?"; } }
        public override string Key { get { return "is.testing.site"; } }
        public override string CategoryTitle { get { return "Advanced"; } }
    }
    #endregion

    #region LatestBackup

    /// <summary>
    /// LatestBackup and LatestRestore hold strings in the "Database" category with no default
    /// override; nothing in their declarations fixes a format for the text they carry.
    /// </summary>
    public class LatestBackup : ClientSettingBase<string, LatestBackup>
    {
        public override string Title { get { return "Latest Database Backup"; } }
        public override string Key { get { return "latest.database.backup"; } }
        public override string CategoryTitle { get { return "Database"; } }
    }
    #endregion

    #region LatestRestore

    /// <summary>
    /// Mirrors LatestBackup and differs only in Title and Key; the two keys share the
    /// "latest.database." prefix.
    /// </summary>
    public class LatestRestore : ClientSettingBase<string, LatestRestore>
    {
        public override string Title { get { return "Latest Database Restore"; } }
        public override string Key { get { return "latest.database.restore"; } }
        public override string CategoryTitle { get { return "Database"; } }
    }
    #endregion

    #region LeadContractEmailAlertFrequency

    /// <summary>
    /// The frequency is held as free text rather than an enum, so any code comparing it must use
    /// the exact spelling of "After All Signatures Completed". It is the only setting in the "Lead
    /// Contracts" category.
    /// </summary>
    public class LeadContractEmailAlertFrequency : ClientSettingBase<string, LeadContractEmailAlertFrequency>
    {
        public override string Title { get { return "Lead Contract Email Alert Frequency"; } }
        public override string Key { get { return "leadcontracts.email.alert.frequency"; } }
        public override string CategoryTitle { get { return "Lead Contracts"; } }
        public override string DefaultValueForDatabase { get { return "After All Signatures Completed"; } }
    }
    #endregion

    #region Leads

    #region LeadsBreakdownWidget

    /// <summary>
    /// Although declared in the Leads region, this widget switch reports its CategoryTitle as
    /// "Portal".
    /// </summary>
    public class LeadsBreakdownWidget : ClientSettingBase<bool, LeadsBreakdownWidget>
    {
        public override string Title { get { return "Show 'Leads Enrollment Funnel' Widget"; } }
        public override string Key { get { return "dashboard.leads.breakdown"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region LeadsEnrollmentCountsPerProgramWidget

    /// <summary>
    /// Its key sits under "dashboard." like the other widget switches, while its category is
    /// "Leads"; the default text is "false".
    /// </summary>
    public class LeadsEnrollmentCountsPerProgramWidget : ClientSettingBase<bool, LeadsEnrollmentCountsPerProgramWidget>
    {
        public override string Title { get { return "Show Leads Enrollment Counts Per Program Widget"; } }
        public override string Key { get { return "dashboard.program.leads.enrollments"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region LeadsMostRecentNewLeadsWidget

    /// <summary>
    /// Shares the "Portal" category with the leads breakdown, terminal-status and shortcut
    /// settings, despite being declared in the Leads region.
    /// </summary>
    public class LeadsMostRecentNewLeadsWidget : ClientSettingBase<bool, LeadsMostRecentNewLeadsWidget>
    {
        public override string Title { get { return "Show Leads Most Recent New Leads Widget"; } }
        public override string Key { get { return "dashboard.recent.leads"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region LeadsShortcutButton

    /// <summary>
    /// One of four shortcut-button switches, with new donation, new lead and people. This one, new
    /// donation and people default to "true"; only new lead defaults to "false".
    /// </summary>
    public class LeadsShortcutButton : ClientSettingBase<bool, LeadsShortcutButton>
    {
        public override string Title { get { return "Show Leads Shortcut Button"; } }
        public override string Key { get { return "dashboard.leads"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region LeadsTasksDueTodayWidget

    /// <summary>
    /// The due-today widget is configured by three settings that share the
    /// "dashboard.leadtasks.duetoday" key prefix: this switch, a maximum size and an order.
    /// </summary>
    public class LeadsTasksDueTodayWidget : ClientSettingBase<bool, LeadsTasksDueTodayWidget>
    {
        public override string Title { get { return "Show Leads Tasks Due Today Widget"; } }
        public override string Key { get { return "dashboard.leadtasks.duetoday"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region LeadsTasksDueTodayWidgetMaxSize

    /// <summary>
    /// An int setting whose default text "5" is a plain integer literal; the same "5" is used for
    /// the overdue and on-hold widget sizes.
    /// </summary>
    public class LeadsTasksDueTodayWidgetMaxSize : ClientSettingBase<int, LeadsTasksDueTodayWidgetMaxSize>
    {

        public override string Title { get { return "Leads Tasks Due Today Widget Max Size"; } }
        public override string Key { get { return "dashboard.leadtasks.duetoday.maxsize"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "5"; } }
    }
    #endregion

    #region LeadsTasksDueTodayWidgetOrder

    /// <summary>
    /// The ordering is a free string, not an enum. Its default "OldestFirst" is the same literal
    /// used by the overdue and stalled-leads orderings, while the on-hold ordering uses a different
    /// wording.
    /// </summary>
    public class LeadsTasksDueTodayWidgetOrder : ClientSettingBase<string, LeadsTasksDueTodayWidgetOrder>
    {
        public override string Title { get { return "'Leads Tasks Due Today' Widget Order"; } }
        public override string Key { get { return "dashboard.leadtasks.duetoday.order"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "OldestFirst"; } }

    }
    #endregion

    #region LeadsTasksOverdueWidget

    /// <summary>
    /// The overdue widget is set by this switch plus the size and order settings that follow, all
    /// in the "Leads" category.
    /// </summary>
    public class LeadsTasksOverdueWidget : ClientSettingBase<bool, LeadsTasksOverdueWidget>
    {
        public override string Title { get { return "Show Leads Tasks Overdue Widget"; } }
        public override string Key { get { return "dashboard.leadstasks.overdue"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region LeadsTasksOverdueWidgetMaxSize

    /// <summary>
    /// Paired with the overdue switch above; its default "5" matches the due-today size.
    /// </summary>
    public class LeadsTasksOverdueWidgetMaxSize : ClientSettingBase<int, LeadsTasksOverdueWidgetMaxSize>
    {
        public override string Title { get { return "Leads Tasks Overdue Widget Max Size"; } }
        public override string Key { get { return "dashboard.leadtasks.overdue.maxsize"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "5"; } }
    }
    #endregion

    #region LeadsTasksOverdueWidgetOrder

    /// <summary>
    /// The default "OldestFirst" matches the due-today order, so both task widgets start with the
    /// same ordering text.
    /// </summary>
    public class LeadsTasksOverdueWidgetOrder : ClientSettingBase<string, LeadsTasksOverdueWidgetOrder>
    {
        public override string Title { get { return "Leads Tasks Overdue Widget Order"; } }
        public override string Key { get { return "dashboard.leadtasks.overdue.order"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "OldestFirst"; } }
    }
    #endregion

    #region LeadsTerminalStatusesWidget

    /// <summary>
    /// Another widget declared in the Leads region but categorised as "Portal"; the default text is
    /// "false".
    /// </summary>
    public class LeadsTerminalStatusesWidget : ClientSettingBase<bool, LeadsTerminalStatusesWidget>
    {
        public override string Title { get { return "Show 'Current Status Counts of Leads' Widget"; } }
        public override string Key { get { return "dashboard.leads.terminals"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region LeadsWithIssuesWidget

    /// <summary>
    /// Its key uses hyphens, "dashboard.leads-with-issues", where most keys use dots. Key strings
    /// are literal text, so any lookup must use the same punctuation.
    /// </summary>
    public class LeadsWithIssuesWidget : ClientSettingBase<bool, LeadsWithIssuesWidget>
    {
        public override string Title { get { return "Show Leads With Issues Widget"; } }
        public override string Key { get { return "dashboard.leads-with-issues"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #endregion
    #region MonthByMonthDonations

    /// <summary>
    /// A donations switch grouped under "Portal" with the dashboard key prefix; the default text is
    /// "false".
    /// </summary>
    public class MonthByMonthDonations : ClientSettingBase<bool, MonthByMonthDonations>
    {
        public override string Title { get { return "Show Month By Month Donations"; } }
        public override string Key { get { return "dashboard.donations.monthbymonth"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Multi Part Form

    #region MultiPartFormHelpUsCoverPercentage

    /// <summary>
    /// The only decimal setting here. Its default text "5.0" has one fractional digit, and the
    /// title describes the value as a percentage of the donation, so five percent is written as
    /// 5.0.
    /// </summary>
    public class MultiPartFormHelpUsCoverPercentage : ClientSettingBase<decimal, MultiPartFormHelpUsCoverPercentage>
    {
        public override string Title { get { return "Percentage of Donation to Help Cover Costs on MPF Checkout"; } }
        public override string Key { get { return "mpf.helpuscover.percentage"; } }
        public override string CategoryTitle { get { return "Multi Part Form"; } }
        public override string DefaultValueForDatabase { get { return "5.0"; } }
    }
    #endregion

    #endregion
    #region Other

    #region CollegeAdmissionGPATitleOnReports

    /// <summary>
    /// A string setting with no default override, placed under "Assessments" although declared in
    /// the Other region; the title is the only text describing the value.
    /// </summary>
    public class CollegeAdmissionGPATitleOnReports : ClientSettingBase<string, CollegeAdmissionGPATitleOnReports>
    {
        public override string Title { get { return "College Admission GPA title on reports."; } }
        public override string Key { get { return "college.admission.gpa.title"; } }
        public override string CategoryTitle { get { return "Assessments"; } }
    }
    #endregion

    #region MultiPartFormHelpUsCoverTemplateID

    /// <summary>
    /// Holds a nullable Guid with no default override, so the value type can represent no template
    /// as null. Its key puts "templateid." first, unlike the "mpf." prefix of the percentage
    /// setting.
    /// </summary>
    public class MultiPartFormHelpUsCoverTemplateID : ClientSettingBase<Guid?, MultiPartFormHelpUsCoverTemplateID>
    {
        public override string Title { get { return "Template to use for Help Us Covert Costs on MPF Checkout"; } }
        public override string Key { get { return "templateid.mpf.helpuscover"; } }
        public override string CategoryTitle { get { return "Multi Part Forms"; } }
    }
    #endregion

    #region NewDonationShortcutButton
    /// <summary>
    /// A shortcut-button switch in "Portal" whose default text is "true".
    /// </summary>
    public class NewDonationShortcutButton : ClientSettingBase<bool, NewDonationShortcutButton>
    {
        public override string Title { get { return "Show New Donation Shortcut Button"; } }
        public override string Key { get { return "dashboard.donation.new"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region NewLeadShortcutButton
    /// <summary>
    /// The only shortcut-button switch whose default text is "false".
    /// </summary>
    public class NewLeadShortcutButton : ClientSettingBase<bool, NewLeadShortcutButton>
    {
        public override string Title { get { return "Show New Lead Shortcut Button"; } }
        public override string Key { get { return "dashboard.lead.new"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region NumberOfDaysAfterDueDateToHideMPFForm
    /// <summary>
    /// Declared as int? rather than int, so the value type admits null as well as a day count; the
    /// default text is "30".
    /// </summary>
    public class NumberOfDaysAfterDueDateToHideMPFForm : ClientSettingBase<int?, NumberOfDaysAfterDueDateToHideMPFForm>
    {
        public override string Title { get { return "Number Of Days After Due Date To Hide MPF Form"; } }
        public override string Key { get { return "days-after-due-date.hide-forms"; } }
        public override string CategoryTitle { get { return "Enrollments"; } }
        public override string DefaultValueForDatabase { get { return "30"; } }
    }
    #endregion

    #region NumberOfDaysForStalledLeads

    /// <summary>
    /// A day count for stalled leads with default "60". Its ordering is OrderingForStalledLeads
    /// further down, which shares the "dashboard.stalled.leads" key prefix.
    /// </summary>
    public class NumberOfDaysForStalledLeads : ClientSettingBase<int, NumberOfDaysForStalledLeads>
    {
        public override string Title { get { return "Number Of Days For Stalled Leads"; } }
        public override string Key { get { return "dashboard.stalled.leads.days"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "60"; } }
    }
    #endregion

    #region NumberOfRecentlyReturnedContractsToDisplay
    /// <summary>
    /// The key "outstanding-contracts.number" does not start with "dashboard."; the default count
    /// "3" matches the returned-forms setting that follows.
    /// </summary>
    public class NumberOfRecentlyReturnedContractsToDisplay : ClientSettingBase<int, NumberOfRecentlyReturnedContractsToDisplay>
    {
        public override string Title { get { return "Number of Recently Returned Contracts to Display"; } }
        public override string Key { get { return "outstanding-contracts.number"; } }
        public override string CategoryTitle { get { return "Enrollments"; } }
        public override string DefaultValueForDatabase { get { return "3"; } }
    }
    #endregion

    #region NumberOfRecentlyReturnedFormsToDisplay
    /// <summary>
    /// Twin of the contracts count, with key "outstanding-forms.number" and the same default "3".
    /// </summary>
    public class NumberOfRecentlyReturnedFormsToDisplay : ClientSettingBase<int, NumberOfRecentlyReturnedFormsToDisplay>
    {
        public override string Title { get { return "Number of Recently Returned Forms to Display"; } }
        public override string Key { get { return "outstanding-forms.number"; } }
        public override string CategoryTitle { get { return "Enrollments"; } }
        public override string DefaultValueForDatabase { get { return "3"; } }
    }
    #endregion


    #region ObfuscateStudentGovernmentIDs

    /// <summary>
    /// A bool switch in its own "GovernmentID" category. Its Title is the class name verbatim
    /// rather than a spaced phrase, and its default text is "false".
    /// </summary>
    public class ObfuscateStudentGovernmentIDs : ClientSettingBase<bool, ObfuscateStudentGovernmentIDs>
    {
        public override string Title { get { return "ObfuscateStudentGovernmentIDs"; } }
        public override string Key { get { return "obfuscate.governmentid"; } }
        public override string CategoryTitle { get { return "GovernmentID"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region Office365

    #region Office365IncludeProgramsAsCourses

    /// <summary>
    /// Both Office365 settings share the "office365." key prefix and the "Office365" category; this
    /// switch defaults to "true".
    /// </summary>
    public class Office365IncludeProgramsAsCourses : ClientSettingBase<bool, Office365IncludeProgramsAsCourses>
    {
        public override string Title { get { return "Office365 Include Programs as Courses"; } }
        public override string Key { get { return "office365.includeprograms.as.coures"; } }
        public override string CategoryTitle { get { return "Office365"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region Office365SuperTermID

    /// <summary>
    /// A nullable Guid with no default override; its title calls it the academic year, while the
    /// key names it a super term id.
    /// </summary>
    public class Office365SuperTermID : ClientSettingBase<Guid?, Office365SuperTermID>
    {
        public override string Title { get { return "Office365 Academic Year"; } }
        public override string Key { get { return "office365.supertermid"; } }
        public override string CategoryTitle { get { return "Office365"; } }
    }
    #endregion

    #endregion

    #region On Hold Leads

    #region OnHoldLeadsWidgetMaxSize

    /// <summary>
    /// The on-hold widget is set by three settings in "Leads": this size, with default "5", an
    /// ordering text and an on/off switch.
    /// </summary>
    public class OnHoldLeadsWidgetMaxSize : ClientSettingBase<int, OnHoldLeadsWidgetMaxSize>
    {
        public override string Title { get { return "On Hold Leads Widget Max Size"; } }
        public override string Key { get { return "dashboard.onhold.leads.maxsize"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "5"; } }
    }
    #endregion

    #region OnHoldLeadsWidgetOrdering

    /// <summary>
    /// The ordering default is the phrase "By Oldest On Hold Date", not the "OldestFirst" literal
    /// used by the task and stalled-lead orderings, so the two sets of ordering values are separate
    /// strings.
    /// </summary>
    public class OnHoldLeadsWidgetOrdering : ClientSettingBase<string, OnHoldLeadsWidgetOrdering>
    {
        public override string Title { get { return "On Hold Leads Widget Ordering"; } }
        public override string Key { get { return "dashboard.onhold.leads.order"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "By Oldest On Hold Date"; } }

    }
    #endregion

    #region OnHoldLeadsWidget

    /// <summary>
    /// The key "dashboard.onhold-leads" uses a hyphen, unlike the dotted "dashboard.onhold.leads"
    /// prefix of its size and order keys.
    /// </summary>
    public class OnHoldLeadsWidget : ClientSettingBase<bool, OnHoldLeadsWidget>
    {
        public override string Title { get { return "Show 'On Hold Leads' Widget"; } }
        public override string Key { get { return "dashboard.onhold-leads"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion



    #endregion

    #region OrderingForStalledLeads

    /// <summary>
    /// Pairs with NumberOfDaysForStalledLeads through the shared "dashboard.stalled.leads" key
    /// prefix; the default is "OldestFirst".
    /// </summary>
    public class OrderingForStalledLeads : ClientSettingBase<string, OrderingForStalledLeads>
    {
        public override string Title { get { return "Stalled Leads List Order"; } }
        public override string Key { get { return "dashboard.stalled.leads.order"; } }
        public override string CategoryTitle { get { return "Leads"; } }
        public override string DefaultValueForDatabase { get { return "OldestFirst"; } }

    }
    #endregion

    #region OutstandingContractFormsWidget

    /// <summary>
    /// A switch in the "Enrollments" category with a hyphenated key under "dashboard."; the default
    /// text is "false".
    /// </summary>
    public class OutstandingContractFormsWidget : ClientSettingBase<bool, OutstandingContractFormsWidget>
    {
        public override string Title { get { return "Show 'Outstanding Contract Forms Daily Tracker' Widget"; } }
        public override string Key { get { return "dashboard.outstanding-contract-forms-tracker"; } }
        public override string CategoryTitle { get { return "Enrollments"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #endregion

    #region ParentSquare

    #region ParentSquareHideStaffTitle

    /// <summary>
    /// The only class in its ParentSquare region; the staff ID preference further down shares its
    /// "ParentSquare" category and "parentsquare." key prefix.
    /// </summary>
    public class ParentSquareHideStaffTitle : ClientSettingBase<bool, ParentSquareHideStaffTitle>
    {
        public override string Title { get { return "ParentSquare Hide Staff Title"; } }
        public override string Key { get { return "parentsquare.hide.staff.title"; } }
        public override string CategoryTitle { get { return "ParentSquare"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }

    #endregion

    #endregion

    #region PaymentPlanNotificationEmailAccountID

    /// <summary>
    /// Payment plan notifications are set by two nullable Guids, an email account and a template,
    /// both in the "Payment Plan" category with no default override.
    /// </summary>
    public class PaymentPlanNotificationEmailAccountID : ClientSettingBase<Guid?, PaymentPlanNotificationEmailAccountID>
    {
        public override string Title { get { return "Payment Plan Notification Email Account"; } }
        public override string Key { get { return "payment.plan.notification.email.account"; } }
        public override string CategoryTitle { get { return "Payment Plan"; } }
    }
    #endregion

    #region PaymentPlanNotificationEmailTemplateID

    /// <summary>
    /// Companion to the account setting above; both keys share the "payment.plan.notification."
    /// prefix.
    /// </summary>
    public class PaymentPlanNotificationEmailTemplateID : ClientSettingBase<Guid?, PaymentPlanNotificationEmailTemplateID>
    {
        public override string Title { get { return "Payment Plan Notification Email Template"; } }
        public override string Key { get { return "payment.plan.notification.template"; } }
        public override string CategoryTitle { get { return "Payment Plan"; } }
    }
    #endregion

    #region ParentSquareStaffIdBias

    /// <summary>
    /// A string preference whose default is "Teacher"; as a string, this declaration does not limit
    /// it to a fixed set of choices.
    /// </summary>
    public class ParentSquareStaffIdBias : ClientSettingBase<string, ParentSquareStaffIdBias>
    {
        public override string Title { get { return "ParentSquare Staff ID Preference"; } }
        public override string Key { get { return "parentsquare.staff.id.preference"; } }
        public override string CategoryTitle { get { return "ParentSquare"; } }
        public override string DefaultValueForDatabase { get { return "Teacher"; } }
    }
    #endregion

    #region PaymentsWidgetsOrder
    /// <summary>
    /// An int named as an order, with default "30"; it holds a number, unlike the lead ordering
    /// settings, which hold direction strings.
    /// </summary>
    public class PaymentsWidgetsOrder : ClientSettingBase<int, PaymentsWidgetsOrder>
    {
        public override string Title { get { return "Payments Widgets Order"; } }
        public override string Key { get { return "dashboard.order.payments"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "30"; } }
    }
    #endregion

    #region PaymentsWidgetsSectionIsCollapsedByDefault
    /// <summary>
    /// A collapse switch for the payments widget section, placed in the "Dashboard" category rather
    /// than "Portal"; the default text is "false".
    /// </summary>
    public class PaymentsWidgetsSectionIsCollapsedByDefault : ClientSettingBase<bool, PaymentsWidgetsSectionIsCollapsedByDefault>
    {
        public override string Title { get { return "Payments Widget Section Is Collapsed By Default"; } }
        public override string Key { get { return "payments-widgets.collapse-default"; } }
        public override string CategoryTitle { get { return "Dashboard"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region PaymentsWidgetsSectionTitle
    /// <summary>
    /// The section heading is itself a setting, with the default text "Payment Widgets" and the
    /// same "Dashboard" category as the collapse switch.
    /// </summary>
    public class PaymentsWidgetsSectionTitle : ClientSettingBase<string, PaymentsWidgetsSectionTitle>
    {
        public override string Title { get { return "Payments Widgets Section Title"; } }
        public override string Key { get { return "payments-widgets-section.title"; } }
        public override string CategoryTitle { get { return "Dashboard"; } }
        public override string DefaultValueForDatabase { get { return "Payment Widgets"; } }
    }
    #endregion

    #region PeopleShortcutButton
    /// <summary>
    /// A shortcut-button switch in "Portal" whose default text is "true".
    /// </summary>
    public class PeopleShortcutButton : ClientSettingBase<bool, PeopleShortcutButton>
    {
        public override string Title { get { return "Show People Shortcut Button"; } }
        public override string Key { get { return "dashboard.people"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region PortalShowHealthInfoToTeachers
    /// <summary>
    /// With no default override, this bool takes whatever default the base class supplies. It and
    /// IsTestingSite are the only bool settings left without one.
    /// </summary>
    public class PortalShowHealthInfoToTeachers : ClientSettingBase<bool, PortalShowHealthInfoToTeachers>
    {
        public override string Title { get { return "Show Student Health Info to Teachers"; } }
        public override string Key { get { return "portal.health.info.to.teachers"; } }
        public override string CategoryTitle { get { return "Portal"; } }

    }
    #endregion

    #region PreviousYearCampaignForDonationWidgets
    /// <summary>
    /// A nullable Guid with no default override in the "Donations" category; its key uses a
    /// hyphenated name after the "donations." prefix.
    /// </summary>
    public class PreviousYearCampaignForDonationWidgets : ClientSettingBase<Guid?, PreviousYearCampaignForDonationWidgets>
    {
        public override string Title { get { return "Previous Year's Donation Campaign For Donation Widgets"; } }
        public override string Key { get { return "donations.previous-campaign-for-widgets"; } }
        public override string CategoryTitle { get { return "Donations"; } }
    }
    #endregion

    #region ProjectedRecurs
    /// <summary>
    /// A dashboard switch under "Portal" whose default text is "true".
    /// </summary>
    public class ProjectedRecurs : ClientSettingBase<bool, ProjectedRecurs>
    {
        public override string Title { get { return "Show Projected Recurs"; } }
        public override string Key { get { return "dashboard.recur.projections"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "true"; } }
    }
    #endregion

    #region RecentDonationsWidget

    /// <summary>
    /// A dashboard switch under "Portal" whose default text is "false".
    /// </summary>
    public class RecentDonationsWidget : ClientSettingBase<bool, RecentDonationsWidget>
    {
        public override string Title { get { return "Show Recent Donations Widget"; } }
        public override string Key { get { return "dashboard.recent.donations"; } }
        public override string CategoryTitle { get { return "Portal"; } }
        public override string DefaultValueForDatabase { get { return "false"; } }
    }
    #endregion

    #region RecordsPerPageAlumniTable
    /// <summary>
    /// All five page-size settings sit in "Pagination", use keys ending in ".pagesize" and default
    /// to the text "25".
    /// </summary>
    public class RecordsPerPageAlumniTable : ClientSettingBase<int, RecordsPerPageAlumniTable>
    {
        public override string Title { get { return "Alumni Table Records Per Page"; } }
        public override string Key { get { return "alumni.pagesize"; } }
        public override string CategoryTitle { get { return "Pagination"; } }
        public override string DefaultValueForDatabase { get { return "25"; } }
    }
    #endregion

    #region RecordsPerPageAssociatesAdvisorsTable
    /// <summary>
    /// The key drops "advisors" and uses only "associates.pagesize", although the title names both.
    /// </summary>
    public class RecordsPerPageAssociatesAdvisorsTable : ClientSettingBase<int, RecordsPerPageAssociatesAdvisorsTable>
    {
        public override string Title { get { return "Associates/Advisors Table Records Per Page"; } }
        public override string Key { get { return "associates.pagesize"; } }
        public override string CategoryTitle { get { return "Pagination"; } }
        public override string DefaultValueForDatabase { get { return "25"; } }
    }
    #endregion

    #region RecordsPerPageCompaniesTable
    /// <summary>
    /// The class name uses "Companies", while the title uses the singular "Company"; the key is
    /// "companies.pagesize".
    /// </summary>
    public class RecordsPerPageCompaniesTable : ClientSettingBase<int, RecordsPerPageCompaniesTable>
    {
        public override string Title { get { return "Company Table Records Per Page"; } }
        public override string Key { get { return "companies.pagesize"; } }
        public override string CategoryTitle { get { return "Pagination"; } }
        public override string DefaultValueForDatabase { get { return "25"; } }
    }
    #endregion

    #region RecordsPerPageCoursesTable
    /// <summary>
    /// Page size for the courses table; same "25" default as the other tables.
    /// </summary>
    public class RecordsPerPageCoursesTable : ClientSettingBase<int, RecordsPerPageCoursesTable>
    {
        public override string Title { get { return "Courses Table Records Per Page"; } }
        public override string Key { get { return "courses.pagesize"; } }
        public override string CategoryTitle { get { return "Pagination"; } }
        public override string DefaultValueForDatabase { get { return "25"; } }
    }
    #endregion

    #region RecordsPerPageDonationsTable
    /// <summary>
    /// The last page-size setting; its key "donations.pagesize" shares the "donations." prefix with
    /// the previous-campaign setting.
    /// </summary>
    public class RecordsPerPageDonationsTable : ClientSettingBase<int, RecordsPerPageDonationsTable>
    {
        public override string Title { get { return "Donations Table Records Per Page"; } }
        public override string Key { get { return "donations.pagesize"; } }
        public override string CategoryTitle { get { return "Pagination"; } }
        public override string DefaultValueForDatabase { get { return "25"; } }
    }
    #endregion
}
