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

        /// <summary>The donor profile's summary row: its giving name, salutation and default contact details.</summary>
        public override System.Collections.Generic.List<DonationSummary> Run(Parameters Parameters)
        {
            var profile = DonorProfile.App.GetFull(Parameters.DonorProfileID);
            var rows = new System.Collections.Generic.List<DonationSummary>();
            if (profile != null)
            {
                var row = new DonationSummary();
                Galsanex.Common.Lib.Application.ApplicationCommon.Apply(row, profile);
                rows.Add(row);
            }
            return rows;
        }

        public class Parameters
        {
            public Guid DonorProfileID { get; set; }
        }
    }
}
