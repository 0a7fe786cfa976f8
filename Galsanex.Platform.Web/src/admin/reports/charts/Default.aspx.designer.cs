namespace Galsanex.Platform.Web.admin.reports.charts
{
    public partial class Default
    {
        protected global::DevExpress.XtraCharts.Web.WebChartControl chartViewer;

        protected global::DevExpress.Web.ASPxButton ASPxButton1;

        protected global::DevExpress.Web.ASPxButton ASPxButton2;
    }
}
