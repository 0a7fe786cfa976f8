/*
 * Lists report categories, showing a category only when ReportsForCategoryPickList returns at
 * least one report for its code. Each check builds a fresh ReportsForCategoryPickList, which
 * creates an instance of every report type in that category and reads the user's custom reports.
 * The collected list then passes through CommonReportHelper.AdjustReportCategoryPickListItems
 * before it is returned.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application
{
    public class ReportCategoriesCodePickList : PickList
    {
        /// <summary>
        /// Each value is both the label and the category code. ReportsForCategoryPickList switches
        /// on these constants, and its GetAllReports picks up every public constant here by
        /// reflection, so any constant added here is queried there as well.
        /// </summary>
        public const string EndOfSemester = "Assessment Reports";
        public const string Attendance = "Attendance";
        public const string Courses = "Courses";
        public const string Donations = "Donations";
        public const string Guardians = "Guardians";
        public const string Inquiries = "Inquiries";
        public const string HealthInfo = "Health Info";
        public const string SchoolDirectory = "School Directory";
        public const string Transcripts = "Transcripts (Modern Engine)";
        public const string LegacyTranscripts = "Transcripts (Old Engine)";
        public const string Certificates = "Certificates & Diplomas";
        public const string Volunteers = "Volunteers";
        public const string ExtendedCare = "Extended Care";
        /// <summary>
        /// Custom has no case in that switch and is never checked in GetItems below.
        /// </summary>
        public const string Custom = "Custom";

        public override List<PickListItem> GetItems(object key)
        {
            var items = new List<PickListItem>();

            // Entries are added in the order of these calls, not in the order the constants are
            // declared.
            if (IsSecured(EndOfSemester)) { items.Add(new PickListItem(EndOfSemester, EndOfSemester)); }
            if (IsSecured(Attendance)) { items.Add(new PickListItem(Attendance, Attendance)); }
            if (IsSecured(Courses)) { items.Add(new PickListItem(Courses, Courses)); }
            if (IsSecured(Donations)) { items.Add(new PickListItem(Donations, Donations)); }
            if (IsSecured(Guardians)) { items.Add(new PickListItem(Guardians, Guardians)); }
            if (IsSecured(HealthInfo)) { items.Add(new PickListItem(HealthInfo, HealthInfo)); }
            if (IsSecured(Inquiries)) { items.Add(new PickListItem(Inquiries, Inquiries)); }
            if (IsSecured(SchoolDirectory)) { items.Add(new PickListItem(SchoolDirectory, SchoolDirectory)); }
            if (IsSecured(Transcripts)) { items.Add(new PickListItem(Transcripts, Transcripts)); }
            if (IsSecured(LegacyTranscripts)) { items.Add(new PickListItem(LegacyTranscripts, LegacyTranscripts)); }
            if (IsSecured(Certificates)) { items.Add(new PickListItem(Certificates, Certificates)); }
            if (IsSecured(Volunteers)) { items.Add(new PickListItem(Volunteers, Volunteers)); }
            if (IsSecured(ExtendedCare)) { items.Add(new PickListItem(ExtendedCare, ExtendedCare)); }

            var temp = CommonReportHelper.AdjustReportCategoryPickListItems(items);

            return temp;
        }

        private bool IsSecured(string CategoryCode)
        {
            var pl = new ReportsForCategoryPickList();
            var key = new Galsanex.Common.Lib.ParameterDictionary();
            key["ReportCategoryCode"] = CategoryCode;
            var items = pl.GetItems(key);
            // A null or empty report list hides the category.
            return items != null && items.Count > 0;
        }
    }
}
