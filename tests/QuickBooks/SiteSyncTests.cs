using System.Collections.Generic;
using Galsanex.Platform.Application;
using Galsanex.Platform.Web.Api;
using JalmeVo.Integrations.Tools.QuickBooks.Win.Code;
using Newtonsoft.Json;
using Xunit;

namespace Galsanex.Tests.QuickBooks
{
    /// <summary>The site's side of the sync on the running replacement: what it answers the tool and what it needs to record a result.</summary>
    public class SiteSyncTests
    {
        [Fact]
        public void AccountingClassesGoToTheToolAsAListAndTheClassesItMapsAreKnown()
        {
            // What /api/accountingclasses sends for the tool's Map Existing Accounting Classes request.
            var parameters = new GetAccountingClasses.Parameters(Helper.SetParams<GetAccountingClasses.Parameters>("", null, true, false));
            var sent = JsonConvert.SerializeObject(AccountingClass.App.SearchApi(parameters.Modifier, parameters.IntegrationCode, parameters.IncludeSynched, parameters.ShowOnlyChanged).PagedData);

            // The tool reads the answer as a list of its rows.
            Assert.NotNull(JsonConvert.DeserializeObject<List<Helper.SyncItem>>(sent));
            // /api/results finds the parent of each mapping it records by its class ID (tw_SystemClass, first rows).
            Assert.Equal(typeof(AccountingClass), SystemClass.App.GetType(new AccountingClass().GetSystemClassId()));
            Assert.Equal(typeof(Family), SystemClass.App.GetType(new Family().GetSystemClassId()));
        }
    }
}
