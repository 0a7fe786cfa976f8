using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Xunit;

namespace Galsanex.Tests.Platform.Reporting
{
    /// <summary>
    /// The lead statuses of a new installation's first rows (a Leads chart on one of them is drawn by
    /// DesignerChartsAndTemplatesTests, as the charts' data is kept for a minute), on the
    /// replacement for SQL Server that .ci/run starts; the administrator is the current user.
    /// </summary>
    public class LeadStatusChartTests
    {
        static LeadStatusChartTests()
        {
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        static void Saved(ValidationResultCollection result)
        {
            Assert.True(result.WasSuccessful, string.Join("; ", result.ExceptionsWarningsAndFatals.Select(x => x.PropertyCode + " " + x.Message)));
        }

        [Fact]
        public void EveryStatusTheCodeKnowsIsThere()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/admin/", ""), new HttpResponse(new StringWriter()))
            {
                User = new GenericPrincipal(new GenericIdentity("admin"), new string[0])
            };
            try { Check(); }
            finally { HttpContext.Current = null; }
        }

        static void Check()
        {
            foreach (var known in LeadStatusBase.GetStatuses())
                Assert.NotNull(LeadStatus.App.GetByCode(known.UniqueCode));
            Assert.Equal("Application Submitted", LeadStatus.App.GetByCode(new ApplicationSubmittedLeadStatus().UniqueCode).Title);
        }
    }
}
