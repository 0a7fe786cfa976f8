/*
 * Builds one billing summary per participant for a date range. Rows come from
 * ExtendedCareParticipant.App.ExtendedCareBillingQueryByList and are grouped by participant. Each
 * row becomes a per-day line priced by the ExtendedCareBillingLineItem Add* calls, and may also
 * produce a whole-session line. After all of a participant's lines exist, every line is stamped
 * with participant-wide totals, and the summary takes the same sums. The summaries are then
 * filtered by the Hide flags and sorted by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ExtendedCareSession
    {
        public partial class App : GalsanexCrudApplicationLogic<ExtendedCareSession, Data.tw_ExtendedCareSession, Full, Guid, App>
        {
            /// <summary>
            /// One billing summary per participant for the signups whose occurrence begins between
            /// BeginDate and EndDate (client dates, both days included), in the given sessions and
            /// for the given participants (all when none are given). Each signup becomes a line
            /// priced by its signup config through the ExtendedCareBillingLineItem calculations;
            /// a per-session rate becomes one whole-session line per participant and session not
            /// yet invoiced. Lines already joined to an invoice count as invoiced. The two Show
            /// flags keep the whole-session and the per-day lines; the two Hide flags drop
            /// summaries with a zero total or nothing left to invoice.
            /// </summary>
            public static List<ExtendedCareBillingSummaryInvoiceShape> GetAllBillingSummaries(string BeginDate, string EndDate, List<Guid> ExtendedCareParticipantIDs, List<Guid> ExtendedCareSessionIDs, bool HideZeroTotals, bool HideZeroUnInvoiced, bool ShowWholeSessionCharges, bool ShowSelectedDayCharges)
            {
                // Without both dates there is no billing period, so nothing is summarised.
                if (string.IsNullOrEmpty(BeginDate) || string.IsNullOrEmpty(EndDate))
                    return new List<ExtendedCareBillingSummaryInvoiceShape>();
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read. Date drops any time part, so both bounds are midnight.
                var begin = Convert.ToDateTime(BeginDate).Date;
                var end = Convert.ToDateTime(EndDate).Date;
                // These system class IDs mark which kind of record an invoice join points at.
                // Per-day lines use the signup's class, and whole-session lines use the
                // participant-session join's class.
                int signup_scid = new ExtendedCareSignup().GetSystemClassId();
                int session_join_scid = new ExtendedCareParticipantJoinExtendedCareSession().GetSystemClassId();

                var results = ExtendedCareParticipant.App.ExtendedCareBillingQueryByList(ExtendedCareParticipantIDs, begin, end, ExtendedCareSessionIDs);

                var summaries = new List<ExtendedCareBillingSummaryInvoiceShape>();
                // GroupBy keeps participants in first-appearance order, and each group keeps the
                // query's row order.
                foreach (var participant in results.GroupBy(r => r.ExtendedCareParticipantID))
                {
                    var lines = new List<ExtendedCareBillingLineItem>();
                    // One set per participant, shared by every AddBillingCharge call for that
                    // participant's rows. It starts empty again for the next participant.
                    var wholeSessionSet = new HashSet<Guid>();
                    foreach (var r in participant)
                    {
                        var line = new ExtendedCareBillingLineItem
                        {
                            Name = r.Name,
                            PersonID = r.PersonID,
                            ExtendedCareSessionTitle = r.ExtendedCareSessionTitle,
                            InvoiceLineItemJoinID = r.InvoiceLineItemJoinID,
                            InvoiceLineItemJoinParentSystemClassID = signup_scid,
                            CheckedOutBy = r.CheckedOutByName,
                            SignupModelCode = r.SignupModelCode,
                            RatePerType = r.RatePerType,
                            PerType = r.RatePerType,
                            BillingBeginDate = begin,
                            BillingEndDate = end,
                            SelectedDateRangeForDisplay = string.Format("{0:d} - {1:d}", begin, end)
                        };
                        line.AddDateTimeInfo(r);
                        bool wholeSession = line.AddBillingCharge(r, wholeSessionSet);
                        line.AddOvertimeCharge(r);
                        line.AddOptOutCharge(r);
                        line.Invoiced = r.Invoiced;
                        // A line joined to an invoice has nothing left to invoice. Otherwise its
                        // whole LineTotal counts, so a LineTotal of 25 with no join gives
                        // NotInvoiced 25.
                        line.NotInvoiced = line.InvoiceLineItemJoinID.HasValue ? 0 : line.LineTotal;
                        line.AttendanceTypeForDisplay = ExtendedCareAttendanceTypePicklist.GetDisplay(line.AttendanceType);
                        // The per-day line is built even when it is not shown, because the
                        // whole-session line below copies its WholeSessionCharge and
                        // WholeSessionDescription.
                        if (ShowSelectedDayCharges)
                            lines.Add(line);
                        // The whole-session line gets no InvoiceLineItemJoinID, so its NotInvoiced
                        // is its full WholeSessionCharge.
                        if (wholeSession && ShowWholeSessionCharges)
                            lines.Add(new ExtendedCareBillingLineItem
                            {
                                Name = r.Name,
                                PersonID = r.PersonID,
                                ExtendedCareParticipantID = r.ExtendedCareParticipantID,
                                ExtendedCareSessionID = r.ExtendedCareSessionID,
                                ExtendedCareSessionTitle = r.ExtendedCareSessionTitle,
                                InvoiceLineItemJoinParentSystemClassID = session_join_scid,
                                IsWholeSession = true,
                                Charge = line.WholeSessionCharge,
                                Description = line.WholeSessionDescription,
                                WholeSessionCharge = line.WholeSessionCharge,
                                WholeSessionDescription = line.WholeSessionDescription,
                                NotInvoiced = line.WholeSessionCharge,
                                SignupModelCode = r.SignupModelCode,
                                BillingBeginDate = begin,
                                BillingEndDate = end,
                                SelectedDateRangeForDisplay = line.SelectedDateRangeForDisplay
                            });
                    }

                    // Grouping by the join ID counts each whole-session invoice once, using the
                    // first row's amount. For example, three rows sharing one join with 100 add
                    // 100, not 300.
                    var wholeSessionInvoiced = participant.Where(r => r.WholeSessionInvoiceLineItemJoinID.HasValue).GroupBy(r => r.WholeSessionInvoiceLineItemJoinID).Sum(g => g.First().WholeSessionInvoiced);
                    foreach (var line in lines)
                    {
                        // Every line gets the same participant-wide totals, each rounded with
                        // RoundForMoney. The sums are recomputed for each line, so an edit here
                        // must change all of them alike.
                        line.AllChargeTotal = lines.Sum(x => x.Charge).RoundForMoney();
                        line.AllFeeTotal = lines.Sum(x => x.Fees).RoundForMoney();
                        line.AllOvertimeTotal = lines.Sum(x => x.OvertimeCharge).RoundForMoney();
                        line.AllLineTotal = lines.Sum(x => x.LineTotal).RoundForMoney();
                        // Only the invoiced totals add the whole-session invoiced amount, since no
                        // line built above sets it in Invoiced.
                        line.AllInvoiced = (lines.Sum(x => x.Invoiced) + wholeSessionInvoiced).RoundForMoney();
                        line.AllNotInvoiced = lines.Sum(x => x.NotInvoiced).RoundForMoney();
                        line.WholeSessionInvoiced = wholeSessionInvoiced;
                    }

                    // Header fields come from the group's first row, so SessionID, the config ID
                    // and SignupModelCode reflect only that row. The title lists each distinct
                    // session, for example "Before Care, After Care".
                    var first = participant.First();
                    // Unlike the All* fields on the lines, these totals are not passed through
                    // RoundForMoney.
                    var summary = new ExtendedCareBillingSummaryInvoiceShape
                    {
                        ExtendedCareParticipantID = first.ExtendedCareParticipantID,
                        ParticipantID = first.ExtendedCareParticipantID,
                        ParticipantName = first.Name,
                        PersonID = first.PersonID,
                        ExtendedCareSessionID = first.ExtendedCareSessionID,
                        ExtendedCareSessionTitle = string.Join(", ", participant.Select(r => r.ExtendedCareSessionTitle).Distinct()),
                        ExtendedCareSessionSignupConfigID = first.ExtendedCareSessionSignupConfigID,
                        SignupModelCode = first.SignupModelCode,
                        TotalCharges = lines.Sum(x => x.Charge),
                        TotalFees = lines.Sum(x => x.Fees),
                        TotalOvertimeCharges = lines.Sum(x => x.OvertimeCharge),
                        SumTotal = lines.Sum(x => x.LineTotal),
                        Invoiced = lines.Sum(x => x.Invoiced) + wholeSessionInvoiced,
                        NotInvoiced = lines.Sum(x => x.NotInvoiced),
                        LineItems = lines
                    };
                    // The filters run after the totals are built. With both Show flags false the
                    // line list is empty, so SumTotal and NotInvoiced are 0 and either Hide flag
                    // drops the summary.
                    if (HideZeroTotals && summary.SumTotal == 0)
                        continue;
                    if (HideZeroUnInvoiced && summary.NotInvoiced == 0)
                        continue;
                    summaries.Add(summary);
                }
                // OrderBy is stable, so participants with equal names keep their grouping order.
                return summaries.OrderBy(x => x.ParticipantName).ToList();
            }
        }
    }
}
