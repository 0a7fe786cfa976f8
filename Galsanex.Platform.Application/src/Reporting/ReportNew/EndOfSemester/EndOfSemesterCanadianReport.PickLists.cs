/*
 * Holds the fixed choices for the end-of-semester report's parameters, as pick lists nested in the
 * report class. Each pick list pairs a display label with one of its own string constants, and
 * code that reads a chosen parameter can compare it against those constants. Every GetItems
 * ignores its key and builds a new list on each call.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterCanadianReport : DevExpressReportWrapper
    {
        #region Parameter PickLists
        public class ShowAttendancePickList : PickList
        {
            public const string NONE = "No";
            public const string BEGINNING = "Beginning";
            public const string END = "End";
            /// <summary>
            /// No is a second name for NONE, so both match the stored value "No".
            /// </summary>
            public const string No = NONE;

            /// <summary>
            /// The key argument is not used, so every caller gets the same three choices, in this
            /// order.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Don't Show", NONE),
                    new PickListItem("Show at Beginning", BEGINNING),
                    new PickListItem("Show at End", END)
                };
            }
        }
        public class CoverSheetPickList : PickList
        {
            public const string NONE = "No";
            public const string YES = "Yes";
            public const string ONLY = "Only";
            /// <summary>
            /// Yes is a second name for YES and holds the same value.
            /// </summary>
            public const string Yes = YES;

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("No Cover Sheet", NONE),
                    new PickListItem("With Cover Sheet", YES),
                    new PickListItem("Only Cover Sheet", ONLY)
                };
            }
        }
        public class AttendanceStylePickList : PickList
        {
            public const string TERM = "Term";
            /// <summary>
            /// Term is a second name for TERM and holds the same value.
            /// </summary>
            public const string Term = TERM;
            public const string SUMMARY = "Summary";
            /// <summary>
            /// The stored value is "YearOnly", not "Year", so compare a choice against YEAR rather
            /// than a literal.
            /// </summary>
            public const string YEAR = "YearOnly";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Show Term Only", TERM),
                    new PickListItem("Show Term plus School Year Summary", SUMMARY),
                    new PickListItem("Show School Year Only", YEAR)
                };
            }
        }
        public class TitleFontPickList : PickList
        {
            public const string ARIAL = "Arial";
            public const string TIMESNEWROMAN = "Times New Roman";
            public const string SAGITTAR = "Sagittar";

            /// <summary>
            /// Each font name is both the label and the stored value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem(ARIAL, ARIAL),
                    new PickListItem(TIMESNEWROMAN, TIMESNEWROMAN),
                    new PickListItem(SAGITTAR, SAGITTAR),
                };
            }
        }
        #endregion
    }
}
