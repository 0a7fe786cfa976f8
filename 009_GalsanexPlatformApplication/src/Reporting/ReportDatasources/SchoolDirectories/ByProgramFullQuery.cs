using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByProgramFullQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, StudentForFull>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            var results = ValidationResultCollection.Success;

            // Same rule as ByLastnameQuery, since both use ByTermThenProgramQuery.Parameters: a
            // school year or a term alone passes.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue)
                results.AddResult("TermID", "Please select a school year or term!");

            return results;
        }
    }
}
