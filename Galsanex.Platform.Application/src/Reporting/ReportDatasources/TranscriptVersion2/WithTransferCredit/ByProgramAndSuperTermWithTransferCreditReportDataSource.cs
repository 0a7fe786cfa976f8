/*
 * Creates the transcript report by program and super term with transfer credit and can push
 * results into admission records. If GPA updating is on, each row's selected GPA becomes its
 * admission's cumulative GPA. If rank recalculation is on, every admission in the chosen term and
 * program that has a stored GPA is ranked in descending GPA order. The GPA step precedes ranking,
 * and ranking rereads records, so freshly stored GPAs take part. The report rows themselves are
 * returned unmodified.
 */
using JalmeVo.APIs.Reports.Transcripts.TransferCredit.ByProgramAndSuperTerm;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.TranscriptVersion2.WithTransferCredit
{
    public class ByProgramAndSuperTermWithTransferCreditReportDataSource : GalsanexReportDatasourceBase<TranscriptAdmissionParameters, TranscriptByProgramAndSuperTerm>
    {
        public override List<TranscriptByProgramAndSuperTerm> Run(TranscriptAdmissionParameters Parameters)
        {
            var tr = TranscriptByProgramAndSuperTermWithTransferCredit.Run(Parameters);

            //update the GPA
            if (tr != null && tr.Count > 0 && Parameters.UpdateOverallGPAInStudentRecord == true)
            {
                // A null or empty report, or a false flag, skips all GPA writes.
                decimal? desiredGPA = null;

                foreach (var item in tr)
                {
                    // Only rows with an overall summary cause an admission update.
                    if (item.OverallSummary != null)
                    {
                        // Exact, case-sensitive equality against these four labels decides which
                        // GPA figure is taken from the summary.
                        if (Parameters.SelectGPAToStoreInStudentRecord == "GPA")
                        {
                            desiredGPA = item.OverallSummary.GPA.RegularGPA;
                        }
                        else if (Parameters.SelectGPAToStoreInStudentRecord == "Weighted GPA")
                        {
                            desiredGPA = item.OverallSummary.GPA.WeightedGPA;
                        }
                        else if (Parameters.SelectGPAToStoreInStudentRecord == "College Admission GPA (Academic GPA)")
                        {
                            desiredGPA = item.OverallSummary.CollegeAdmissionsGPA.RegularGPA;
                        }
                        else if (Parameters.SelectGPAToStoreInStudentRecord == "College Admission Weighted GPA (Academic Weighted GPA)")
                        {
                            desiredGPA = item.OverallSummary.CollegeAdmissionsGPA.WeightedGPA;
                        }

                        // Each admission is loaded by ID and saved with a last-updated time in the
                        // client's time zone, derived from UTC, along with the selected GPA, which
                        // may be null.
                        var n = Admission.App.Get(item.AdmissionID);
                        n.CumulativeGPALastUpdated = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow);
                        n.CumulativeGPA = desiredGPA;
                        Admission.App.Update(n);
                    }
                }
            }

            // This step reads stored GPAs, not the report rows, and runs whenever its flag is
            // true. GatherTermID and RunForProgramID must both have values.
            if (Parameters.RecalculateClassRanks == true)
            {
                var s = Admission.App.GetByTermAndProgram(Parameters.GatherTermID.Value, Parameters.RunForProgramID.Value).Where(x => x.CumulativeGPA != null).OrderByDescending(x => x.CumulativeGPA);
                // Ranking starts at 1 and each record gets the next number, so ties do not share a
                // rank: 3.7, 3.7, 2.9 map to 1, 2, 3. Admissions without a GPA are not ranked
                // here.
                int i = 0;
                foreach (var item in s)
                {
                    var c = Admission.App.Get(item.AdmissionID);
                    c.ClassRankLastUpdated = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow);
                    c.ClassRank = ++i;
                    Admission.App.Update(c);
                }
            }

            // The returned report is the list fetched at the start, unaltered by the updates.
            return tr;
        }
    }
}
