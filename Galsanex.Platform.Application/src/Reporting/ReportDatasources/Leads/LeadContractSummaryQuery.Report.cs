/*
 * Report datasource that checks a lead contract ID and returns that contract's summary from
 * LeadContract.App.GetLeadContractSummary as a single row.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Leads
{
    public class LeadContractSummaryQuery : GalsanexReportDatasourceBase<LeadContractSummaryQuery.Parameters, LeadContractSummary>
    {
        public class Parameters
        {
            public Guid LeadContractID { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            // Only Guid.Empty is rejected here; any other ID passes and is looked up as given by
            // Run.
            if (Parameters.LeadContractID == Guid.Empty)
                Results.AddResult("LeadContractID", "LeadContractID is required, but was empty.");

            return Results;
        }

        public override List<LeadContractSummary> Run(Parameters Parameters)
        {
            //Get the data
            var Summary = LeadContract.App.GetLeadContractSummary(Parameters.LeadContractID);
            // The one summary is wrapped in a list because Run returns its rows as a list.
            return new List<LeadContractSummary>() { Summary };
        }
    }
}
