using Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare;

namespace Galsanex.Platform.Application.Reporting.ReportNew.ExtendedCare
{
    /// <summary>
    /// Extended care group sign in/out sheet. Rows come from ExtendedCareGroupSignInOutDataSource.
    /// </summary>
    public class ExtendedCareGroupSignInOutReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ExtendedCareGroupSignInOutDataSource(); } }

        public ExtendedCareGroupSignInOutReport()
        {
            PlainDetailLayout.Build(this);
        }
    }
}
