/*
 * Builds extended care billing summary rows for a date range. GetRawData reads the begin and end
 * dates, optional session IDs and four display flags from Parameters. It passes these with the
 * Selected IDs to ExtendedCareSession.App.GetAllBillingSummaries, then copies each summary into a
 * new row with its money amounts rounded. A missing date throws before any summaries are
 * requested.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class ExtendedCareBillingSummaryQuery : GalsanexDatasourceBase<ExtendedCareParticipant, ExtendedCareBillingSummaryQuery, ExtendedCareBillingSummaryQuery>
    {
        public override List<ExtendedCareBillingSummaryQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            List<ExtendedCareBillingSummaryQuery> newCol = new List<ExtendedCareBillingSummaryQuery>();
            using (var dtx = new Data.PlatformDataContext(Data.Connection.GetConnectionString()))
            {
                var beginDate = Parameters.GetValueOr<string>("BillingBeginDate", null);
                var endDate = Parameters.GetValueOr<string>("BillingEndDate", null);
                // Session IDs arrive as strings. A null list leaves sessions empty, and that empty
                // list is still passed on.
                var listSessions = Parameters.GetValueAsListOrNullNoArrayList<string>("ExtendedCareSessionIDs");
                var sessions = new List<Guid>();
                if (listSessions != null)
                {
                    foreach (var item in listSessions)
                    {
                        // The Guid constructor throws FormatException on a malformed ID. This
                        // happens before the date check below, so a bad session ID is reported
                        // ahead of missing dates.
                        sessions.Add(new Guid(item));
                    }
                }
                // Null and empty strings both count as missing. The dates themselves are passed on
                // unparsed.
                if (string.IsNullOrEmpty(beginDate) || string.IsNullOrEmpty(endDate))
                    throw new Exception("Begin and End Dates Required");
                // When a flag is absent, the defaults are HideZeroTotals false, HideZeroUnInvoiced
                // false, ShowWholeSessionCharges true and ShowSelectedDayCharges true.
                var results = ExtendedCareSession.App.GetAllBillingSummaries(beginDate, endDate, Selected, sessions, Parameters.GetValueOr<bool>("HideZeroTotals", false), Parameters.GetValueOr<bool>("HideZeroUnInvoiced", false), Parameters.GetValueOr("ShowWholeSessionCharges", true), Parameters.GetValueOr("ShowSelectedDayCharges", true));
                foreach (var item in results)
                {
                    // Each amount is rounded separately. SumTotal is not recomputed from the
                    // rounded parts, so it can differ from their sum by a rounding step.
                    newCol.Add(new ExtendedCareBillingSummaryQuery
                    {
                        ExplicitMetaDataListPropertyName = item.ExtendedCareSessionTitle,
                        ExtendedCareSessionID = item.ExtendedCareSessionID,
                        ExtendedCareSessionTitle = item.ExtendedCareSessionTitle,
                        ParticipantID = item.ParticipantID,
                        ParticipantName = item.ParticipantName,
                        Program = item.Program,
                        SumTotal = item.SumTotal.RoundForMoney(),
                        TotalCharges = item.TotalCharges.RoundForMoney(),
                        TotalFees = item.TotalFees.RoundForMoney(),
                        TotalOvertimeCharges = item.TotalOvertimeCharges.RoundForMoney()
                    });
                }
                // Returning inside the using block still disposes the context after the list is
                // built.
                return newCol;
            }
        }
        #region Implementation of abstract members

        public override Type ViewName()
        {
            return typeof(InquiryView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("CE996306-64AB-41AE-8955-667FE688BF3D");
        }
        public override string DatasourceTitle()
        {
            return "Extended Care Billing Summary Standard";
        }

        public override string MetaDataParentPropertyName()
        {
            // Must match the ParticipantID property name below.
            return "ParticipantID";
        }

        #endregion

        #region Properties

        /// <summary>
        /// The decimal totals are non-nullable and are set only from rounded values.
        /// </summary>
        public Guid ParticipantID { get; set; }
        public string ParticipantName { get; set; }
        public decimal TotalCharges { get; set; }
        public decimal TotalFees { get; set; }
        public decimal TotalOvertimeCharges { get; set; }
        public decimal SumTotal { get; set; }
        public string Program { get; set; }
        public Guid ExtendedCareSessionID { get; set; }
        public string ExtendedCareSessionTitle { get; set; }

        #endregion

        #region Methods
        #endregion

    }
}
