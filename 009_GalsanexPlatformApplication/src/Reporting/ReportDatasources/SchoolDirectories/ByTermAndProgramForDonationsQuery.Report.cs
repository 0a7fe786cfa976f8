using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByTermAndProgramForDonationsQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, FlatStudentParent>
    {
        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            // Either a school year or a term satisfies this check. ChooseTermType is never read
            // here, unlike in ByTermThenProgramQuery.
            if (!Parameters.SuperTermID.HasValue && !Parameters.TermID.HasValue)
                Results.AddResult("TermID", "Please select a school year or term!");

            return Results;
        }
    }
}
