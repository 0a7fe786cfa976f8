/*
 * Maps a report category code to the report types a user may pick. A built-in report is skipped
 * when its instance is a DevExpressReportWrapper that is not secure, and the user's custom reports
 * based on a listed type are appended. GetItems reads the code from the key, chooses a fixed block
 * of reports with a switch, and passes the result to
 * CommonReportHelper.AdjustReportTypesPickListItems. GetAllReports runs GetItems once per category
 * constant of ReportCategoriesCodePickList, and that class in turn calls GetItems to decide which
 * categories appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.Attendance;
using Galsanex.Platform.Application.Reporting.ReportNew.Donations;
using Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester;
using Galsanex.Platform.Application.Reporting.ReportNew.Students;
using Galsanex.Platform.Application.Reporting.ReportNew.Transcripts;

namespace Galsanex.Platform.Application
{
    public partial class ReportsForCategoryPickList : PickList
    {
        /// <summary>
        /// Returns the entries for the category named by ReportCategoryCode in the key. A key that
        /// is not a ParameterDictionary is treated as an empty one.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            //Initialize
            var items = new List<PickListItem>();
            var setting = (key as ParameterDictionary) ?? new ParameterDictionary();
            if (setting != null)
            {
                // The default is null, so a missing code skips the switch. A code with no case,
                // such as Custom, also adds no built-in reports.
                var reportCategoryCode = setting.GetValueOr<string>("ReportCategoryCode", null);
                if (!string.IsNullOrEmpty(reportCategoryCode))
                {
                    // The case labels are the ReportCategoriesCodePickList constants, so matching
                    // is on their exact text. Built-in entries are appended in the order listed in
                    // each block.
                    switch (reportCategoryCode)
                    {
                        case ReportCategoriesCodePickList.Attendance:
                            // AddIfSecure creates each listed type with Activator.CreateInstance,
                            // so every type here needs a parameterless constructor.
                            items = AddIfSecure(items, "By Program", typeof(AttendanceByProgramReport));
                            items = AddIfSecure(items, "Student Detail", typeof(AttendancePerStudentReport));
                            items = AddIfSecure(items, "Arrival Status Group Counts", typeof(AttendanceGroupCountsReport));
                            items = AddIfSecure(items, "Daily and Course Attendance Summary per Student", typeof(DailyAndCourseAttendancePerTermReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet", typeof(DailyArrivalReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet (3 across)", typeof(DailyArrival3xReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet (1 week)", typeof(DailyArrivalWeeklyReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet (Monthly)", typeof(DailyArrivalMonthlyReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet By Course", typeof(DailyArrivalByCourseReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet By Course (3 across)", typeof(DailyArrival3xByCourseReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet By Course (1 week)", typeof(DailyArrivalWeeklyByCourseReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet By Course (Monthly)", typeof(DailyArrivalMonthlyByCourseReport));
                            items = AddIfSecure(items, "Daily Arrival Sheet With Time & Signature Boxes", typeof(DailyArrival3xForAftercareReport));
                            items = AddIfSecure(items, "Attendance Hours (Canadian Version)", typeof(CanadianAttendanceHoursReport));
                            break;
                        case ReportCategoriesCodePickList.Courses:
                            items = AddIfSecure(items, "Course Schedule by Student", typeof(CourseScheduleReport));
                            items = AddIfSecure(items, "Core Requirements by Student", typeof(CoreRequirementsReport));
                            break;
                        case ReportCategoriesCodePickList.EndOfSemester:
                            items = AddIfSecure(items, "Assessment Report", typeof(EndOfSemesterStyle1Report));
                            items = AddIfSecure(items, "Mailing Labels (For Completed Assessments Only)", typeof(EndOfSemesterMailingLabelsReport));
                            items = AddIfSecure(items, "Assessment Report with Matrix Above Narrative", typeof(EndOfSemesterMatrixAboveReport));
                            items = AddIfSecure(items, "Assessment Report Canadian Version", typeof(EndOfSemesterCanadianReport));
                            items = AddIfSecure(items, "Assessment Report Learner Profile", typeof(EndOfSemesterLearnerProfileReport));
                            items = AddIfSecure(items, "Assessment Report Student Progress Report", typeof(EndOfSemesterStudentProgressReport));
                            items = AddIfSecure(items, "Assessment Report with Student Feedback", typeof(EndOfSemesterWithStudentFeedbackReport));
                            items = AddIfSecure(items, "Assessment Report with Matrix Narrative Only", typeof(EndOfSemesterMatrixNarrativeOnlyReport));
                            items = AddIfSecure(items, "Assessment Matrix Export", typeof(AssessmentMatrixExportReport));
                            break;
                        case ReportCategoriesCodePickList.HealthInfo:
                            items = AddIfSecure(items, "Full Health Info", typeof(Reporting.ReportNew.HealthInfo.HealthInfoFullReport));
                            break;
                        case ReportCategoriesCodePickList.SchoolDirectory:
                            items = AddIfSecure(items, "By Program with Address", typeof(ProgramListWithAddressReport));
                            items = AddIfSecure(items, "By Program without Address", typeof(ProgramListWithoutAddressReport));
                            items = AddIfSecure(items, "By Program with Parents", typeof(SchoolDirectoryByProgramWithParentsReport));
                            items = AddIfSecure(items, "By Program with Parents (contains Do Not Publish Address)", typeof(SchoolDirectoryByProgramWithParentsInternalReport));
                            items = AddIfSecure(items, "By Program with Donations", typeof(SchoolDirectoryWithDonationsReport));
                            items = AddIfSecure(items, "By Program with Donations Summary", typeof(SchoolDirectoryWithDonationsSummaryReport));
                            items = AddIfSecure(items, "By Household Sorted By Last Name (Formerly titled 'By Last Name with Address')", typeof(SchoolDirectoryByStudentLastNameReport));
                            items = AddIfSecure(items, "Employee Directory", typeof(Reporting.ReportNew.Employees.EmployeeDirectoryReport));
                            items = AddIfSecure(items, "Emergency Contacts", typeof(EmergencyContactsReport));
                            items = AddIfSecure(items, "Full by Program with Relatives", typeof(SchoolDirectoryByProgramFullReport));
                            items = AddIfSecure(items, "By Student Family Name", typeof(StudentDirectoryForFamiliesReport));
                            items = AddIfSecure(items, "Student Identification Cards (Default Format)", typeof(Reporting.ReportNew.StudentIdentification.StudentIdentificationCardReport));
                            items = AddIfSecure(items, "Student Identification Cards (Avery 5361 Format)", typeof(Reporting.ReportNew.StudentIdentification.StudentIdentificationCardReportAvery5361));
                            break;
                        case ReportCategoriesCodePickList.Transcripts:
                            items = AddIfSecure(items, "Transcript By Academic Year with Transfer Credit", typeof(Reporting.TranscriptReports.WithTransferCredit.TranscriptByProgramAndSuperTermWithTransferCreditReport));
                            items = AddIfSecure(items, "Transcript By Department with Transfer Credit", typeof(Reporting.TranscriptReports.WithTransferCredit.TranscriptByDepartmentWithTransferCreditReport));
                            items = AddIfSecure(items, "Transcript By Academic Year and Department with Transfer Credit", typeof(Reporting.TranscriptReports.WithTransferCredit.TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport));
                            items = AddIfSecure(items, "Summary Transcript (Transcript for Core Requirements)", typeof(Reporting.TranscriptReports.WithTransferCredit.TranscriptByCoreRequirementWithTransferCreditReport));

                            break;
                        case ReportCategoriesCodePickList.LegacyTranscripts:
                            items = AddIfSecure(items, "Full Transcripts", typeof(TranscriptsReport));
                            items = AddIfSecure(items, "Full Transcripts (2 Column)", typeof(TranscriptsTwoColumnReport));
                            items = AddIfSecure(items, "Summary Transcripts", typeof(SummaryTranscriptsReport));
                            items = AddIfSecure(items, "Full Transcripts including Weighted GPA", typeof(TranscriptsHonorsWeightedReport));
                            items = AddIfSecure(items, "Summary Transcripts including Weighted GPA", typeof(SummaryTranscriptsHonorsWeightedReport));
                            items = AddIfSecure(items, "Short Form Transcript", typeof(TranscriptShortFormReport));
                            break;
                        case ReportCategoriesCodePickList.Certificates:
                            items = AddIfSecure(items, "Basic Certificate", typeof(Reporting.ReportNew.BasicCertificate.BasicCertificateReport));
                            break;
                        case ReportCategoriesCodePickList.Volunteers:
                            items = AddIfSecure(items, "Activity Signup Summary", typeof(Reporting.ReportNew.Volunteers.ActivitySignupSummaryReport));
                            items = AddIfSecure(items, "Volunteer Hours by Student Family", typeof(Reporting.ReportNew.Volunteers.VolunteerHoursByStudentReport));
                            items = AddIfSecure(items, "Individual Volunteer Hours by Enrollment", typeof(Reporting.ReportNew.Volunteers.VolunteerHoursByEnrollmentReport));
                            items = AddIfSecure(items, "Individual Volunteer Hours by Date Range", typeof(Reporting.ReportNew.Volunteers.VolunteerHoursByVolunteerReport));
                            break;
                        case ReportCategoriesCodePickList.ExtendedCare:
                            items = AddIfSecure(items, "Extended Care Group Sign In/Out", typeof(Reporting.ReportNew.ExtendedCare.ExtendedCareGroupSignInOutReport));
                            items = AddIfSecure(items, "Extended Care Today's Attendance", typeof(Reporting.ReportNew.ExtendedCare.ExtendedCareAttendanceTodayReport));
                            items = AddIfSecure(items, "Extended Care Billing", typeof(Reporting.ReportNew.ExtendedCare.ExtendedCareBillingReport));
                            break;
                    }
                }
                // Custom reports are added after the switch because AddCustom matches them against
                // the built-in entries. With an empty list it adds nothing.
                items = AddCustom(items, Report.App.GetCustomReportsForCurrentUser());
                // The category code, possibly null, is passed along with the list, and whatever
                // the helper returns becomes the result.
                items = CommonReportHelper.AdjustReportTypesPickListItems(reportCategoryCode, items);
            }
            // For a category with no built-in reports, this is whatever the helper makes of an
            // empty list.
            return items;
        }

        /// <summary>
        /// Collects the reports of every category into one list by calling GetItems once per
        /// category code.
        /// </summary>
        public List<PickListItem> GetAllReports()
        {
            var items = new List<PickListItem>();
            // IsLiteral with not IsInitOnly keeps only const fields, so every public constant of
            // ReportCategoriesCodePickList, Custom included, is treated as a category code.
            var fields = typeof(ReportCategoriesCodePickList).GetFields(System.Reflection.BindingFlags.Public |
                                                                        System.Reflection.BindingFlags.Static |
                                                                        System.Reflection.BindingFlags.FlattenHierarchy)
                                                              .Where(x => x.IsLiteral && !x.IsInitOnly).ToList();
            // Each pass uses a new ParameterDictionary, so only the category code reaches
            // GetItems.
            foreach (var f in fields)
            {
                var pl = new ParameterDictionary();
                // A non-string constant would give null here, and GetItems then handles it as a
                // missing code.
                string reportCode = f.GetValue(null) as string;
                pl["ReportCategoryCode"] = reportCode;
                var reports = this.GetItems(pl);
                // Entries are concatenated as returned, and no duplicates are removed.
                items.AddRange(reports);
            }
            return items;
        }

        /// <summary>
        /// Appends a "Custom: Title" entry for each of the user's custom reports whose
        /// BasedOnReportType equals the value of an entry already in the list. The new entry's
        /// value is the ReportID, so a custom report titled "Fall Roster" shows as "Custom: Fall
        /// Roster". Nothing is added when either list is null or empty.
        /// </summary>
        private List<PickListItem> AddCustom(List<PickListItem> Items, List<Report.Full> ExistingCustomForUser)
        {
            if (ExistingCustomForUser != null && ExistingCustomForUser.Count > 0 && Items != null && Items.Count > 0)
            {
                List<PickListItem> Temp = new List<PickListItem>();
                foreach (var rpt in ExistingCustomForUser)
                {
                    // Items is changed in place as well as returned, so the caller's list already
                    // holds the new entries.
                    if (Items.Where(x => x.Value == rpt.BasedOnReportType).Count() > 0)
                        Items.Add(new PickListItem(string.Format("Custom: {0}", rpt.Title), rpt.ReportID.ToString()));
                }
            }
            return Items;
        }

        /// <summary>
        /// Appends Title, with the GetFullName string of the report type as its value, unless an
        /// instance is a DevExpressReportWrapper whose IsSecure is false. Types that are not
        /// wrappers are always added. A null list is replaced by a new one, so callers must use the
        /// returned list.
        /// </summary>
        public static List<PickListItem> AddIfSecure(List<PickListItem> Items, string Title, Type ReportType)
        {
            // The type's constructor runs on every call, so each report listed costs one object,
            // and a type without a parameterless constructor throws here.
            var report = System.Activator.CreateInstance(ReportType);
            // make sure secured
            var wrap = report as DevExpressReportWrapper;
            if (wrap != null)
            {
                // Returning the list unchanged here keeps a report that is not marked secure out
                // of the picklist.
                if (!wrap.IsSecure) { return Items; }
            }

            // Add if condition didn't fail
            Items = Items ?? new List<PickListItem>();
            // This value is what AddCustom compares with BasedOnReportType.
            Items.Add(new PickListItem(Title, ReportType.GetFullName()));
            return Items;
        }

        /// <summary>The key GetItems reads the category code from.</summary>
        public const string PROPERTY_REPORT_CATEGORY_CODE = "ReportCategoryCode";
    }
}
