namespace Galsanex.Platform.Application.Reporting.ReportNew.EndOfSemester
{
    /// <summary>
    /// Preview of an evaluation matrix: one matrix filled with random sample answers by
    /// MatrixTestQuery, so the end-of-term matrix layout can be checked without student data.
    /// (Its designer layout is not among the sources; the report carries the data source and the
    /// matrix parameter.)
    /// </summary>
    public class EndOfSemesterMatrixTestReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource
        {
            get
            {
                return new Galsanex.Platform.Application.Reporting.ReportDatasources.EndOfSemester.MatrixTestQuery();
            }
        }

        public EndOfSemesterMatrixTestReport()
        {
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
                new DevExpress.XtraReports.Parameters.Parameter { Visible = false, Name = "EvaluationMatrixID", Type = typeof(string) }
            });
        }
    }
}
