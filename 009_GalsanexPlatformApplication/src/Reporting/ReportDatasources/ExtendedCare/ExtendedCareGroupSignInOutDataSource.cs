using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare
{
    /// <summary>
    /// Extended Care Group Sign In Out Data Source
    /// </summary>
    public class ExtendedCareGroupSignInOutDataSource : GalsanexReportDatasourceBase<ExtendedCareGroupSignInOutDataSource.Parameters, ExtendedCareGroupSignInOutDataSource>
    {
        /// <summary>
        /// Validates the parameters
        /// </summary>
        /// <param name="Parameters">The paraeters</param>
        /// <returns>Validation Results</returns>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            // Every missing input adds its own result rather than stopping at the first.
            var result = Common.Lib.Validation.ValidationResultCollection.Success;

            // A session is always required.
            if (!Parameters.ExtendedCareSessionID.HasValue) { 
                result.AddResult("ExtendedCareSessionID", "Please provide a Session"); 
            }
            // When JustTodaysOccurrences is true, the range may be null. Otherwise each missing
            // end adds a result under its own key.
            if (!Parameters.JustTodaysOccurrences)
            {
                if (!Parameters.DateRangeStart.HasValue) result.AddResult("DateRangeStart", "Date range must be specified when not generating for just today.");
                if (!Parameters.DateRangeEnd.HasValue) result.AddResult("DateRangeEnd", "Date range must be specified when not generating for just today.");
            }

            return result;
        }

        /// <summary>
        /// Parameters for the report
        /// </summary>
        public class Parameters
        {
            public Guid? ExtendedCareSessionID { get; set; }
            /// <summary>
            /// ExtendedCareSessionGroupID is optional and is not validated.
            /// </summary>
            public Guid? ExtendedCareSessionGroupID { get; set; }
            public bool JustTodaysOccurrences { get; set; }
            public DateTime? DateRangeStart { get; set; }
            public DateTime? DateRangeEnd { get; set; }
        }
        public string ExtendedCareSessionTitle { get; set; }
        public string ExtendedCareSessionGroupTitle { get; set; }
        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Date { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public Guid OccurrenceID { get; set; }
        /// <summary>
        /// Signups holds the full signup records for the occurrence identified by OccurrenceID.
        /// </summary>
        public List<ExtendedCareSignup.Full> Signups { get; set; }
    }
}
