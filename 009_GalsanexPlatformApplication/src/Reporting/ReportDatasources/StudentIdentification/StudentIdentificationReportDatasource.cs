using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.StudentIdentification
{
    public class StudentIdentificationReportDatasource : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, StudentIDCard>
    {
        /// <summary>
        /// Needs a school year (SuperTermID) or a term (TermID); either one alone passes.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection results = ValidationResultCollection.Success;

            // With neither set, a single error is recorded, keyed to TermID.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue) results.AddResult("TermID", "Please select a school year or term.");

            return results;
        }
    }
}
