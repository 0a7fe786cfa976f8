using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Security.Principal;



using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    /// <summary> 
    /// DevExpress Report
    /// </summary>
    public partial class TranscriptByDepartmentWithTransferCreditReport : DevExpressReportWrapper
    {
        /// <summary> 
        /// Class to show the different options of the combobox.
        /// </summary>
        public class CourseListingFontSizePicklist : PickList
        {
            /// <summary> 
            /// Constant that represents "Tiny" Size.
            /// </summary>
            public const string TINY = "Tiny";

            /// <summary> 
            /// Constant that represents "Smaller" Size.
            /// </summary>
            public const string SMALLER = "Smaller";

            /// <summary> 
            /// Constant that represents "Normal" Size.
            /// </summary>
            public const string NORMAL = "Normal";

            /// <summary> 
            /// Constant that represents "Larger" Size.
            /// </summary>
            public const string LARGER = "Larger";

            /// <summary>
            /// Method that gets a picklist of items
            /// </summary>
            /// <param name="key">This object has the key of the collection</param>
            /// <returns>List with all the differences options of the Course Listing Font Size.</returns>
            public override List<PickListItem> GetItems(object key)
            {
                // Each size constant is passed as both arguments, so renaming a size changes the
                // wording and the value together. The sizes run from smallest to largest, and the
                // key is ignored.
                return new List<PickListItem>
                    {
                        new PickListItem(TINY, TINY),
                        new PickListItem(SMALLER, SMALLER),
                        new PickListItem(NORMAL, NORMAL),
                        new PickListItem(LARGER, LARGER)
                    };
            }
        }

        /// <summary> 
        /// Class to show the different options of the combobox.
        /// </summary>
        public class ColumnSnakingPicklist : PickList
        {
            /// <summary> 
            /// Constant that represents "Down Then Across".
            /// </summary>
            public const string DOWNTHENACROSS = "DownThenAcross";

            /// <summary> 
            /// Constant that represents "Across Then Down"
            /// </summary>
            public const string ACROSSTHENDOWN = "AcrossThenDown";

            /// <summary>
            /// Method that gets a picklist of items
            /// </summary>
            /// <param name="key">This object has the key of the collection</param>
            /// <returns>List with all the differences options of the Column Snaking.</returns>
            public override List<PickListItem> GetItems(object key)
            {
                // The first argument is spaced wording and the second is the constant, e.g. "Down
                // Then Across" against "DownThenAcross". Only the second comes from the constants,
                // so editing the wording leaves them unchanged. The key is ignored, and a new list
                // is built on each call.
                return new List<PickListItem>
                    {
                        new PickListItem("Down Then Across", DOWNTHENACROSS),
                        new PickListItem("Across Then Down", ACROSSTHENDOWN)
                    };
            }
        }

        /// <summary> 
        /// Class to show the different options of the combobox.
        /// </summary>
        public class FooterStylePicklist : PickList
        {
            /// <summary> 
            /// Constant that represents "Inside Final Column".
            /// </summary>
            public const string INSIDECOLUMN = "InsideFinalColumn";

            /// <summary> 
            /// Constant that represents "Page Footer: Every Page"
            /// </summary>
            public const string EVERYPAGE = "OnEveryPage";

            /// <summary> 
            /// Constant that represents "Page Footer: After Final Column"
            /// </summary>
            public const string ENDOFCOLUMNS = "AtTheEndOfColumns";

            /// <summary>
            /// Method that gets a picklist of items
            /// </summary>
            /// <param name="key">This object has the key of the collection</param>
            /// <returns>List with all the differences options of the Footer Style.</returns>
            public override List<PickListItem> GetItems(object key)
            {
                // The first argument and the constant differ. INSIDECOLUMN holds
                // "InsideFinalColumn" and ENDOFCOLUMNS holds "AtTheEndOfColumns", so a constant's
                // name is no guide to the string it holds. The "Page Footer: ..." wording can
                // change without touching those values.
                return new List<PickListItem>
                    {
                        new PickListItem("Inside Final Column", INSIDECOLUMN),
                        new PickListItem("Page Footer: Every Page", EVERYPAGE),
                        new PickListItem("Page Footer: After Final Column", ENDOFCOLUMNS)
                    };
            }
        }

        /// <summary> 
        /// Class to show the different options of the combobox.
        /// </summary>
        public class GPATypePicklist : PickList
        {
            /// <summary> 
            /// Constant that represents "GPA".
            /// </summary>
            public const string GPA = "GPA";

            /// <summary> 
            /// Constant that represents "Weighted GPA"
            /// </summary>
            public const string WEIGHTEDGPA = "Weighted GPA";

            /// <summary> 
            /// Constant that represents "College Admission GPA"
            /// </summary>
            public const string ACADEMICGPA = "College Admission GPA (Academic GPA)";

            /// <summary> 
            /// Constant that represents "College Admission Weighted GPA"
            /// </summary>
            public const string ACADEMICWEIGHTEDGPA = "College Admission Weighted GPA (Academic Weighted GPA)";

            /// <summary>
            /// Method that gets a picklist of items
            /// </summary>
            /// <param name="key">This object has the key of the collection</param>
            /// <returns>List with all the differences options of the GPA Type.</returns>
            public override List<PickListItem> GetItems(object key)
            {
                // Here each constant is passed as both arguments, so the value is the full
                // wording, parentheses included. Rewording an option here also changes the value
                // that any saved selection or comparison must match. The key is ignored, so every
                // call returns the same four items in this order.
                return new List<PickListItem>
                    {
                        new PickListItem(GPA, GPA),
                        new PickListItem(WEIGHTEDGPA, WEIGHTEDGPA),
                        new PickListItem(ACADEMICGPA, ACADEMICGPA),
                        new PickListItem(ACADEMICWEIGHTEDGPA, ACADEMICWEIGHTEDGPA)
                    };
            }
        }
    }
}
