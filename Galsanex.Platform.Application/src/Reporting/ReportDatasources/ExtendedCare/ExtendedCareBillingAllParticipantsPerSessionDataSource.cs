/*
 * Builds a one-row billing summary for an extended-care session. It looks up the session and its
 * participant IDs, then charges each participant over the session's own begin and end dates. It
 * collects one invoice line for each participant that has charges. All lines go into InvoiceList
 * on a single datasource instance, which Run returns as a one-element list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare
{
    /// <summary>
    /// Extended Care Billing All Participants Per Session Datasource
    /// </summary>
    class ExtendedCareBillingAllParticipantsPerSessionDataSource : GalsanexReportDatasourceBase<ExtendedCareBillingAllParticipantsPerSessionDataSource.Parameters, ExtendedCareBillingAllParticipantsPerSessionDataSource>
    {
        /// <summary>
        /// Parameters
        /// </summary>
        public class Parameters
        {
            public Guid ExtendedCareSessionID { get; set; }
        }

        /// <summary>
        /// Validates the parameter
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            // Always succeeds, so Run receives ExtendedCareSessionID exactly as given.
            var result = Common.Lib.Validation.ValidationResultCollection.Success;

            return result;
        }

        //Returns the list of billing summary
        public List<ExtendedCareBillingSummaryInvoiceShape> InvoiceList { get; set; }

        //Finds the participants associated to a session and builds one invoice line per participant with charges.
        public override List<ExtendedCareBillingAllParticipantsPerSessionDataSource> Run(Parameters Parameters)
        {
            using (var ctx = new ExtendedCareSession().GetDataContext())
            {
                List<Guid> ParticipantIDs = ExtendedCareSession.App.GetParticipantsIDs(Parameters.ExtendedCareSessionID);
                var ECS = ExtendedCareSession.App.Get(Parameters.ExtendedCareSessionID);

                DateTime dtbegindate = new DateTime();
                // The session's dates are text. If either does not parse, TryParse leaves it at
                // DateTime.MinValue, and that value is passed on as the charge range bound.
                DateTime.TryParse(ECS.BeginDate, out dtbegindate);
                DateTime dtenddate = new DateTime();
                DateTime.TryParse(ECS.EndDate, out dtenddate);
                var src = new ExtendedCareBillingAllParticipantsPerSessionDataSource();
                var InvoiceList = new List<ExtendedCareBillingSummaryInvoiceShape>();

                foreach (Guid ParticipantID in ParticipantIDs)
                {
                    // Charges cover the session's whole date range, not a range chosen by the
                    // user.
                    var res = ExtendedCareParticipant.App.ExtendedCareBillingCharges(ParticipantID, dtbegindate, dtenddate);
                    // Participants with no charge lines get no invoice line, so the list may be
                    // shorter than ParticipantIDs or empty.
                    if (res.Count > 0)
                    {
                        var line = new ExtendedCareBillingSummaryInvoiceShape();
                        line.ParticipantID = ParticipantID;
                        // The totals and name are read from the first charge line only.
                        // AllLineTotal becomes TotalCharges here.
                        line.TotalCharges = res.First().AllLineTotal;
                        line.TotalFees = res.First().AllFeeTotal;
                        line.TotalOvertimeCharges = res.First().AllOvertimeTotal;
                        line.ParticipantName = res.First().Name;
                        InvoiceList.Add(line);
                    }
                }
                // The whole summary lives on this one instance, and the report reads it through
                // InvoiceList.
                src.InvoiceList = InvoiceList;
                var test = new List<ExtendedCareBillingAllParticipantsPerSessionDataSource>();
                test.Add(src);
                return test;          
            }
        }
    }


}
