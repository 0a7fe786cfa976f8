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
    /// The lead statuses of a new installation's first rows, and a Leads chart on one of them, on the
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
        public void EveryStatusTheCodeKnowsIsThereAndAChartOnApplicationSubmittedDraws()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/admin/", ""), new HttpResponse(new StringWriter()))
            {
                User = new GenericPrincipal(new GenericIdentity("admin"), new string[0])
            };
            foreach (var known in LeadStatusBase.GetStatuses())
                Assert.NotNull(LeadStatus.App.GetByCode(known.UniqueCode));
            Assert.Equal("Application Submitted", LeadStatus.App.GetByCode(new ApplicationSubmittedLeadStatus().UniqueCode).Title);

            var year = SuperTerm.App.New(); year.Title = "2026-2027 " + Guid.NewGuid().ToString("N").Substring(0, 8); year.Code = year.Title.Substring(10);
            year.BeginDate = "08/15/2026"; year.EndDate = "06/15/2027"; year.WorkBeginDate = "08/01/2026"; year.WorkEndDate = "06/30/2027";
            Saved(SuperTerm.App.Update(year));
            var chart = Chart.App.New(); chart.Title = "Applications " + year.Code; chart.Type = "Bar"; chart.Orientation = "time-x"; chart.GroupBy = "Data Columns";
            Saved(Chart.App.Update(chart));
            var range = ChartDateRange.App.New(); range.ChartID = chart.ChartID; range.Title = "September"; range.Order = 1; range.SuperTermID = year.SuperTermID;
            range.SelectionType = "Range"; range.SelectionMode = "Went Into Status"; range.BeginDate = "09/01/2026"; range.EndDate = "09/30/2026";
            Saved(ChartDateRange.App.Update(range));
            var column = ChartDataColumn.App.New(); column.ChartID = chart.ChartID; column.DataColumnID = "28A574A6-32D5-4E86-97A0-7B1401369423"; column.Order = 1;
            Saved(ChartDataColumn.App.Update(column));

            var drawn = Chart.App.GetFullWithData(chart.ChartID);
            Assert.Equal("Application Submitted", drawn.Categories.Single().Title);
            Assert.Equal(0, Convert.ToInt32(drawn.Data.Single().Data.Single().Value));
        }
    }
}
