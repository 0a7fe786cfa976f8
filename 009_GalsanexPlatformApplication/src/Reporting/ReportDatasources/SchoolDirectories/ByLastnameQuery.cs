using System.Data.SqlClient;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByLastnameQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, DirectoryByLastNameHousehold>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            var results = ValidationResultCollection.Success;

            // Either a school year or a term satisfies this, and both may be set. The error is
            // always keyed to TermID.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue)
                results.AddResult("TermID", "Please select a school year or term!");

            return results;
        }
    }
}
