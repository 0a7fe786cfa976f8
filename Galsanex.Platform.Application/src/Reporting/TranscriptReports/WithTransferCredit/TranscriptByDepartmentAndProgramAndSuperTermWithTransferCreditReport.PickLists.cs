/*
 * Defines the fixed choices for three report options: course listing font size, column snaking
 * order and footer style. Each nested pick list overrides GetItems to build a new list on every
 * call and ignores the key argument, so callers get the same entries in declaration order whatever
 * key they pass.
 */
using Galsanex.Common.Admin.Views;
namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByDepartmentAndProgramAndSuperTermWithTransferCreditReport : DevExpressReportWrapper
    {
        public class CourseListingFontSizePicklist : PickList
        {
            #region Constants

            /// <summary>
            /// GetItems builds its items from these constants, so code that compares a chosen value
            /// should use them rather than literal strings.
            /// </summary>
            public const string TINY = "Tiny";
            public const string SMALLER = "Smaller";
            public const string NORMAL = "Normal";
            public const string LARGER = "Larger";

            #endregion

            #region Methods

            /// <summary>
            /// Lists the four sizes from smallest to largest and passes each constant as both
            /// arguments, so here the first argument has no spaced wording.
            /// </summary>
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                return new System.Collections.Generic.List<PickListItem>(){
             new PickListItem(TINY, TINY)
            ,new PickListItem(SMALLER, SMALLER)
            ,new PickListItem(NORMAL, NORMAL)
            ,new PickListItem(LARGER, LARGER)
        };
            }

            #endregion
        }
        // Transcript with Transfer Credit by Department and Program - Super Term
        public class ColumnSnakingPicklist : PickList
        {
            #region Constants

            /// <summary>
            /// Each constant is the second argument of its item, and the first argument is the same
            /// words with spaces.
            /// </summary>
            public const string DOWNTHENACROSS = "DownThenAcross";
            public const string ACROSSTHENDOWN = "AcrossThenDown";

            #endregion

            #region Methods

            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                return new System.Collections.Generic.List<PickListItem>(){
             new PickListItem("Down Then Across", DOWNTHENACROSS)
            ,new PickListItem("Across Then Down", ACROSSTHENDOWN)
        };
            }

            #endregion
        }
        // Transcript with Transfer Credit by Department and Program - Super Term
        public class FooterStylePicklist : PickList
        {
            #region Constants

            /// <summary>
            /// The value is "InsideFinalColumn" while the constant is named INSIDECOLUMN.
            /// </summary>
            public const string INSIDECOLUMN = "InsideFinalColumn";

            #endregion

            #region Methods

            /// <summary>
            /// Returns a list with one item, so this option has a single choice.
            /// </summary>
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                return new System.Collections.Generic.List<PickListItem>(){
             new PickListItem("Inside Final Column", INSIDECOLUMN)
        };
            }

            #endregion
        }
        // Transcript with Transfer Credit by Department and Program - Super Term
    }
}
