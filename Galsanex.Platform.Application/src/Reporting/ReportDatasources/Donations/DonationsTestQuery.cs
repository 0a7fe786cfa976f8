/*
 * A report datasource for donations. It rejects a request that lacks either date, then wraps the
 * parameters object in a ParameterDictionary and returns whatever rows a new DonationFullQuery
 * produces from it.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
  using Base = GalsanexReportDatasourceBase<DonationsTestQuery.Parameters, DonationFullQuery>;

  public class DonationsTestQuery : Base
  {
    public class Parameters
    {
      public Guid? TagID { get; set; }
      public Guid? TagGroupID { get; set; }
      public string ChooseTagType { get; set; }
      public string ChooseAppRoleType { get; set; }
      public DateTime? BeginDate { get; set; }
      public DateTime? EndDate { get; set; }
      public Guid? FilterID { get; set; }
      public string ApplicationRoleCode { get; set; }
      public Guid? ApplicationRoleTypeID { get; set; }
    }

    /// <summary>
    /// Both checks run independently, so a request missing both dates gets two errors at once;
    /// every other parameter may be left null or empty.
    /// </summary>
    public override ValidationResultCollection ValidateParameters(Parameters Parameters)
    {
      var results = ValidationResultCollection.Success;

      if(!Parameters.BeginDate.HasValue)
      {
        results.AddResult("BeginDate", "Please indicate the begin date.");
      }
      if(!Parameters.EndDate.HasValue)
      {
        results.AddResult("EndDate", "Please indicate the end date.");
      }

      return results;
    }

    public override List<DonationFullQuery> Run(Parameters parameters)
    {
      // Run repeats neither date check.
      ParameterDictionary paramz = new ParameterDictionary(parameters);

      var dfq = new DonationFullQuery();
      return dfq.Run(paramz);
    }
  }
}
