/*
 * Supplies the fixed font-size choices for the course listing of this transcript report, as a pick
 * list nested inside the report's partial class.
 */
#region "Imports"
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;


using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using Galsanex.Common.Excel.Lib;
using Newtonsoft.Json;
using System.Data.SqlClient;

#endregion

#region "Namespace"
namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByCoreRequirementWithTransferCreditReport : DevExpressReportWrapper
    {
        #region "Picklists"
        public class CourseListingFontSizePicklist : PickList
        {
            /// <summary>
            /// Each constant is passed as both arguments of its PickListItem, so code comparing
            /// against these constants matches what the list returns.
            /// </summary>
            public const string TINY = "Tiny";
            public const string SMALLER = "Smaller";
            public const string NORMAL = "Normal";
            public const string LARGER = "Larger";
            /// <summary>
            /// The key is ignored, and every call builds a new list of the same four sizes, ordered
            /// smallest to largest.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                return new List<PickListItem>()
                {
                    new PickListItem(TINY, TINY), new PickListItem(SMALLER, SMALLER), new PickListItem(NORMAL, NORMAL), new PickListItem(LARGER, LARGER)
                };
            }
        }
        #endregion
    }
}
#endregion
