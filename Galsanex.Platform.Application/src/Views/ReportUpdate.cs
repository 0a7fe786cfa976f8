namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The row the report New form starts from: the chosen category code and report type, the
    /// two DataFields the form's pickers are bound to.
    /// </summary>
    public class ReportUpdate<TCategory, TReportType>
    {
        public ReportUpdate(TCategory ReportCategoryCode, TReportType ReportType)
        {
            this.ReportCategoryCode = ReportCategoryCode;
            this.ReportType = ReportType;
        }

        public TCategory ReportCategoryCode { get; set; }
        public TReportType ReportType { get; set; }
    }
}
