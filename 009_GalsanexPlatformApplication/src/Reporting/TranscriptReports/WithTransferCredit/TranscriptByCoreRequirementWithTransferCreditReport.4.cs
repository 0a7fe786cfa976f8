#region "Imports"
using System.Collections.Generic;
using System.Web;

using AdminObjects.Entities;
using AdminObjects.Service.Client;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Framework.Web;
using Galsanex.ServiceLocator;
using Galsanex.Platform.Application.Context.Api;
using Galsanex.Platform.Object.Managers;
using Galsanex.Platform.Object.Seeding;
using Galsanex.Platform.Object.Models;
using Galsanex.Platform.Common.Context;
using Galsanex.Platform.Common.Models;
using Galsanex.Platform.Common.Request;
using Galsanex.Platform.Common.Response;

using JalmeVo.Modules.Common.Integrations.Data;
using JalmeVo.Modules.Common.Integrations.Extensions;
using JalmeVo.Modules.MetaData;
using JalmeVo.Modules.MetaData.Query.ModelFormElements;
using JalmeVo.Modules.MetaData.Query.ModelFormElements.Entities;
using JalmeVo.Modules.Utility;
using JalmeVo.Modules.People.Entities;
using JalmeVo.Modules.Caching.AdminCore;
using JalmeVo.Modules.Transcripts;
using JalmeVo.Modules.General;
using JalmeVo.Services.Core.v1;
using JalmeVo.Utility;
using JalmeVo.Data.DataOperations;
using JalmeVo.Data.DataOperations.Extensions;
using JalmeVo.APIs.Portal.Controllers;
using JalmeVo.Modules.Common.Integrations;

using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using Galsanex.Common.Excel.Lib;
using JalmeVo.Modules.Financial;
using JalmeVo.Modules.ApplicationRoles;
using BB.Security.Providers;
using Newtonsoft.Json;
using System.Data.SqlClient;

#endregion

#region "Namespace"
namespace Galsanex.Platform.Application.Reporting.TranscriptReports.WithTransferCredit
{
    public partial class TranscriptByCoreRequirementWithTransferCreditReport : DevExpressReportWrapper
    {
        #region "Picklists"
        /// <summary>
        /// Fixed set of course listing font size choices offered as a report option. The list never
        /// changes with the key, so every caller sees the same four entries.
        /// </summary>
        public class CourseListingFontSizePicklist : PickList
        {
            /// <summary>
            /// Each constant is used as both the stored value and the display text of its item.
            /// Renaming one changes what saved report options must match.
            /// </summary>
            public const string TINY = "Tiny";
            public const string SMALLER = "Smaller";
            public const string NORMAL = "Normal";
            public const string LARGER = "Larger";
            /// <summary>
            /// The key argument is ignored. Each call builds a new list in the order tiny, smaller,
            /// normal, larger, so a caller may change the returned list without affecting later
            /// calls.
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
