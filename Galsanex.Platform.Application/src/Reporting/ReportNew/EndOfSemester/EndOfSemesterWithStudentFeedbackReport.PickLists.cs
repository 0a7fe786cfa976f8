/*
 * Defines the option lists for this report's settings: whether and where attendance appears,
 * whether a cover sheet is added or printed alone, which attendance period is shown, and how the
 * cover sheet logo is sized. Each nested list exposes its stored values as public string constants
 * and builds its items from those constants.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterWithStudentFeedbackReport : DevExpressReportWrapper
    {
        public class ShowAttendancePickList : PickList
        {
            /// <summary>
            /// The stored value is "No", while the text shown for it is "Don't Show".
            /// </summary>
            public const string NONE = "No";
            public const string BEGINNING = "Beginning";
            public const string END = "End";

            /// <summary>
            /// The key argument is ignored: every call returns a new list of the same three items
            /// in a fixed order, each pairing readable text with one of the constants above.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Don't Show", ShowAttendancePickList.NONE),
                    new PickListItem("Show at Beginning", ShowAttendancePickList.BEGINNING),
                    new PickListItem("Show at End", ShowAttendancePickList.END),
                    
                };
            }
        }
        public class CoverSheetPickList : PickList
        {
            /// <summary>
            /// Holds the same "No" string as ShowAttendancePickList.NONE, but the two are separate
            /// constants in different lists.
            /// </summary>
            public const string NONE = "No";
            public const string YES = "Yes";
            public const string ONLY = "Only";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("No Cover Sheet", CoverSheetPickList.NONE),
                    new PickListItem("With Cover Sheet", CoverSheetPickList.YES),
                    new PickListItem("Only Cover Sheet", CoverSheetPickList.ONLY),
                    
                };
            }
        }
        public class AttendanceStylePickList : PickList
        {
            public const string TERM = "Term";
            public const string SUMMARY = "Summary";
            /// <summary>
            /// The stored value is "YearOnly", not "Year", so comparisons should use this constant
            /// rather than a literal.
            /// </summary>
            public const string YEAR = "YearOnly";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Show Term Only", AttendanceStylePickList.TERM),
                    new PickListItem("Show Term plus School Year Summary", AttendanceStylePickList.SUMMARY),
                    new PickListItem("Show School Year Only", AttendanceStylePickList.YEAR),
                    
                };
            }
        }
        public class CoverSheetLogoImageSizingPickList : PickList
        {

            public const string NORMAL = "Normal";
            public const string STRETCHIMAGE = "StretchImage";
            public const string ZOOMIMAGE = "ZoomImage";
            public const string SQUEEZE = "Squeeze";

            public override List<PickListItem> GetItems(object key)
            {
                // Unlike the other lists, each item uses the same string as both its text and its
                // value, and the key is again ignored.
                return new List<PickListItem>()
                {
                    new PickListItem(NORMAL, NORMAL),
                    new PickListItem(STRETCHIMAGE, STRETCHIMAGE),
                    new PickListItem(ZOOMIMAGE, ZOOMIMAGE),
                    new PickListItem(SQUEEZE, SQUEEZE),
                };
            }
        }
    }
    
}
