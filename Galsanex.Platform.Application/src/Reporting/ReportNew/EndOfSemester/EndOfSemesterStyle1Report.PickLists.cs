/*
 * Holds four pick lists nested in the end-of-semester report, one each for attendance placement,
 * cover sheet mode, attendance style and signature date location. Each overrides GetItems to build
 * a new list on every call, ignoring the key argument. Each item pairs a readable label with one
 * of the class's public string constants, so other code can compare against the constants rather
 * than the label text.
 */
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Data.Linq;
using Newtonsoft.Json;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    public partial class EndOfSemesterStyle1Report : DevExpressReportWrapper
    {
        #region Pick List
        public class ShowAttendancePickList : PickList
        {
            public const string NONE = "No";
            public const string BEGINNING = "Beginning";
            public const string END = "End";
            public const string SIGNATURE = "Signature";

            /// <summary>
            /// The key argument is unused, so every call returns the same four items in the order
            /// shown.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Don't Show", NONE),
                    new PickListItem("Show at Beginning", BEGINNING),
                    new PickListItem("Show at End", END),
                    new PickListItem("Show on Signature Page", SIGNATURE),
                };
            }
        }

        public class CoverSheetPickList : PickList
        {
            /// <summary>
            /// NONE here is "No", the same string as ShowAttendancePickList.NONE, so the two lists
            /// share this value.
            /// </summary>
            public const string NONE = "No";
            public const string YES = "Yes";
            public const string ONLY = "Only";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("No Cover Sheet", NONE),
                    new PickListItem("With Cover Sheet", YES),
                    new PickListItem("Only Cover Sheet", ONLY),
                };
            }
        }

        public class AttendanceStylePickList : PickList
        {
            public const string TERM = "Term";
            public const string SUMMARY = "Summary";
            /// <summary>
            /// The stored string is "YearOnly", which differs from the constant's name YEAR.
            /// </summary>
            public const string YEAR = "YearOnly";

            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem("Show Term Only", TERM),
                    new PickListItem("Show Term plus School Year Summary", SUMMARY),
                    new PickListItem("Show School Year Only", YEAR),
                };
            }
        }

        public class SignatureDateLocationPickList : PickList
        {
            public const string CENTERPLACEMENT = "Center";
            public const string LEFTPLACEMENT = "Left";
            public const string RIGHTPLACEMENT = "Right";
            public const string NONEPLACEMENT = "None";

            public override List<PickListItem> GetItems(object key)
            {
                // Unlike the other lists, each item passes the same constant as both label and
                // value, so the label text matches the constant exactly.
                return new List<PickListItem>() {
                    new PickListItem(CENTERPLACEMENT,CENTERPLACEMENT),
                    new PickListItem(LEFTPLACEMENT,LEFTPLACEMENT),
                    new PickListItem(RIGHTPLACEMENT,RIGHTPLACEMENT),
                    new PickListItem(NONEPLACEMENT,NONEPLACEMENT)

                };
            }
        }

        #endregion
    }
}
