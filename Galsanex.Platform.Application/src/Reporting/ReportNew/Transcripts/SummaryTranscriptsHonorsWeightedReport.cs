using System.Collections.Generic;
using DevExpress.XtraReports.Parameters;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Transcripts
{
    /// <summary>
    /// The summary transcripts with weighted (honors) grades shown and the weighted GPA used in the summaries:
    /// the two hidden parameters TranscriptsQuery reads for it start as true.
    /// </summary>
    public class SummaryTranscriptsHonorsWeightedReport : SummaryTranscriptsReport
    {
        public SummaryTranscriptsHonorsWeightedReport()
        {
            Parameters.AddRange(new Parameter[]
            {
                new Parameter { Name = "ShowWeightedHonors", Type = typeof(bool), Value = true, Visible = false },
                new Parameter { Name = "UseWeightedGPAInSummary", Type = typeof(bool), Value = true, Visible = false }
            });
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                var values = base.InitialValues;
                values["ShowWeightedHonors"] = true;
                values["UseWeightedGPAInSummary"] = true;
                return values;
            }
        }
    }
}
