using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare;

namespace Galsanex.Platform.Application.Reporting.ReportNew.ExtendedCare
{
    /// <summary>
    /// Extended care billing. Rows come from ExtendedCareBillingDataSource: a participant from
    /// the participant list and the dates.
    /// </summary>
    public class ExtendedCareBillingReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ExtendedCareBillingDataSource(); } }

        public ExtendedCareBillingReport()
        {
            PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, Type> PropertyPickListMap { get { return new Dictionary<string, Type> { { "ExtendedCareParticipantID", typeof(ExtendedCareParticipant.ExtendedCareParticipantPickList) } }; } }
    }
}
