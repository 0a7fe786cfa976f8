/*
 * Declares the extended care group sign in/out report. Each read of ReportDatasource supplies a
 * new ExtendedCareGroupSignInOutDataSource, and the constructor lays the report out with
 * PlainDetailLayout. Two parameters are described, session and session group, each with its own
 * pick list type.
 */
using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare;

namespace Galsanex.Platform.Application.Reporting.ReportNew.ExtendedCare
{
    /// <summary>
    /// Extended care group sign in/out sheet. Rows come from ExtendedCareGroupSignInOutDataSource:
    /// a session from its list, and one of its groups.
    /// </summary>
    public class ExtendedCareGroupSignInOutReport : DevExpressReportWrapper
    {
        public override IReportDatasource ReportDatasource { get { return new ExtendedCareGroupSignInOutDataSource(); } }

        public ExtendedCareGroupSignInOutReport()
        {
            PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                return new Dictionary<string, Type>
                {
                    { "ExtendedCareSessionID", typeof(ExtendedCareSession.ExtendedCareSessionForAdminPickList) },
                    { "ExtendedCareSessionGroupID", typeof(ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList) }
                };
            }
        }

        /// <summary>
        /// Keys the group parameter to the session parameter, so the group is picked among the
        /// chosen session's groups.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList { get { return new Dictionary<string, string> { { "ExtendedCareSessionGroupID", "ExtendedCareSessionID" } }; } }
    }
}
