using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace Galsanex.Platform.Application.Data
{
    public partial class PlatformDataContext
    {
        public Table<pCampaignDonationPage> pCampaignDonationPages
        {
            get { return this.GetTable<pCampaignDonationPage>(); }
        }

        [Function(Name = "dbo.WidgetDashboards_GetMonthRanges", IsComposable = true)]
        public IQueryable<WidgetDashboards_GetMonthRangesResult> WidgetDashboards_GetMonthRanges([Parameter(DbType = "DateTime")] DateTime? begindate, [Parameter(DbType = "DateTime")] DateTime? enddate)
        {
            return this.CreateMethodCallQuery<WidgetDashboards_GetMonthRangesResult>(this, (MethodInfo)MethodInfo.GetCurrentMethod(), begindate, enddate);
        }
    }
}
