namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    using Galsanex.Common.Lib.Validation;
    using System;
	using Galsanex.Common.Lib;

    public class DonorProfileSummaryQuery : GalsanexReportDatasourceBase<DonorProfileSummaryQuery.Parameters, DonationSummary>
    {
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;
            // A default Guid means no donor profile was chosen. This is the only check, so any
            // other ID passes validation.
            if (Parameters.DonorProfileID == Guid.Empty) Results.AddResult(nameof(Parameters.DonorProfileID), "DonorProfileID is required but was empty.");
            return Results;
        }

        public class Parameters
        {
            public Guid DonorProfileID { get; set; }
        }
    }
}
