using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ExtendedCareParticipant
    {
        public partial class App
        {
            /// <summary>
            /// The signups of the given participants (all when none are given) whose occurrence begins
            /// between BillingBeginDate and BillingEndDate (client dates, both days included), in the
            /// given sessions (all when none are given), with the rate settings of their signup config.
            /// </summary>
            public static List<ExtendedCareBillingQueryResultShape> ExtendedCareBillingQueryByList(List<Guid> ExtendedCareParticipantIDs, DateTime BillingBeginDate, DateTime BillingEndDate, List<Guid> ExtendedCareSessionIDs = null)
            {
                var from_utc = BillingBeginDate.Date.NormalizeFromClientTimezone();
                var to_utc = BillingEndDate.Date.AddDays(1).NormalizeFromClientTimezone();
                int signup_scid = new ExtendedCareSignup().GetSystemClassId();
                List<ExtendedCareBillingQueryResultShape> results;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var signups = from s in ctx.tw_ExtendedCareSignups
                                  join o in ctx.tw_Occurrences on s.OccurrenceID equals o.OccurrenceID
                                  join ep in ctx.tw_ExtendedCareParticipants on s.ExtendedCareParticipantID equals ep.ExtendedCareParticipantID
                                  join p in ctx.tw_Persons on ep.PersonID equals p.PersonID
                                  join es in ctx.tw_ExtendedCareSessions on s.ExtendedCareSessionID equals es.ExtendedCareSessionID
                                  join c in ctx.tw_ExtendedCareSessionSignupConfigs on s.ExtendedCareSessionSignupConfigID equals c.ExtendedCareSessionSignupConfigID
                                  where o.BeginDateTime >= from_utc && o.BeginDateTime < to_utc
                                  let sessionJoin = ctx.tw_ExtendedCareParticipantJoinExtendedCareSessions.Where(j => j.ExtendedCareParticipantID == s.ExtendedCareParticipantID && j.ExtendedCareSessionID == s.ExtendedCareSessionID).FirstOrDefault()
                                  let invoiceJoin = ctx.tw_InvoiceLineItemJoins.Where(j => j.ParentID == s.ExtendedCareSignupID).FirstOrDefault()
                                  let wholeJoin = ctx.tw_InvoiceLineItemJoins.Where(j => j.ParentID == sessionJoin.ExtendedCareParticipantJoinExtendedCareSessionID).FirstOrDefault()
                                  select new { s, o, ep, p, es, c, sessionJoin, invoiceJoin, wholeJoin };
                    if (ExtendedCareSessionIDs != null && ExtendedCareSessionIDs.Count > 0)
                        signups = signups.Where(x => ExtendedCareSessionIDs.Contains(x.s.ExtendedCareSessionID));
                    if (ExtendedCareParticipantIDs != null && ExtendedCareParticipantIDs.Count > 0)
                        signups = signups.Where(x => ExtendedCareParticipantIDs.Contains(x.s.ExtendedCareParticipantID));

                    results = signups.OrderBy(x => x.o.BeginDateTime).ToList().Select(x => new ExtendedCareBillingQueryResultShape
                    {
                        ExtendedCareParticipantID = x.s.ExtendedCareParticipantID,
                        ExtendedCareSignupID = x.s.ExtendedCareSignupID,
                        ExtendedCareSessionSignupConfigID = x.s.ExtendedCareSessionSignupConfigID,
                        ExtendedCareSessionID = x.s.ExtendedCareSessionID,
                        ExtendedCareParticipantJoinExtendedCareSessionID = x.sessionJoin != null ? x.sessionJoin.ExtendedCareParticipantJoinExtendedCareSessionID : Guid.Empty,
                        OccurrenceID = x.s.OccurrenceID,
                        InvoiceLineItemJoinID = x.invoiceJoin != null ? x.invoiceJoin.InvoiceLineItemJoinID : (Guid?)null,
                        InvoiceLineItemJoinParentSystemClassID = signup_scid,
                        Invoiced = x.invoiceJoin != null ? x.invoiceJoin.Total : 0,
                        WholeSessionInvoiceLineItemJoinID = x.wholeJoin != null ? x.wholeJoin.InvoiceLineItemJoinID : (Guid?)null,
                        WholeSessionInvoiced = x.wholeJoin != null ? x.wholeJoin.Total : 0,
                        AttendanceType = x.s.AttendanceType,
                        CheckedInTime = x.s.CheckInDateTime,
                        CheckedOutTime = x.s.CheckOutDateTime,
                        CheckedOutByParentID = x.s.CheckedOutByParentID,
                        CheckedOutByName = x.s.CheckedOutByName,
                        OccurrenceBeginTime = x.o.BeginDateTime,
                        OccurrenceEndTime = x.o.EndDateTime,
                        Name = (x.p.Firstname + " " + x.p.Lastname).Trim(),
                        PersonID = x.p.PersonID,
                        ExtendedCareSessionTitle = x.es.Title,
                        SignupModelCode = x.c.SignupModelCode
                    }).ToList();
                }

                // The rate settings are kept as metadata of each signup config.
                foreach (var config in results.GroupBy(r => r.ExtendedCareSessionSignupConfigID))
                {
                    var shape = MetaDataValue.App.GetFilledExtendedCareShape(config.Key);
                    foreach (var r in config)
                    {
                        r.RatePerType = shape.RatePerType;
                        r.RatePerValue = Convert.ToString(shape.RatePerValue);
                        r.CheckoutRoundingMinutes = Convert.ToString(shape.CheckoutRoundingMinutes);
                        r.OvertimeRatePerType = shape.OvertimeRatePerType;
                        r.OvertimeRatePerValue = Convert.ToString(shape.OvertimeRatePerValue);
                        r.OvertimeCheckoutRoundingMinutes = Convert.ToString(shape.OvertimeCheckoutRoundingMinutes);
                        r.BillingBeginTime = shape.BillingBeginTime;
                        r.BillingEndTime = shape.BillingEndTime;
                        r.BillingMinimumMinutsPerSession = Convert.ToString(shape.BillingMinimumMinutesPerSession);
                        r.OptOutFee = Convert.ToString(shape.OptOutFee);
                        r.OptOutCutOffMinutes = Convert.ToString(shape.OptOutCutOffMinutes);
                        r.EarlyCancelationFee = Convert.ToString(shape.EarlyCancellationFee);
                        r.EarlyCancelationCutOffMinutes = Convert.ToString(shape.EarlyCancellationCutOffMinutes);
                        r.LastMinuteCancellationFee = Convert.ToString(shape.LastMinuteCancellationFee);
                        r.LastMinuteCancellationCutOffMinutes = Convert.ToString(shape.LastMinuteCancellationCutOffMinutes);
                        r.NoShowFee = Convert.ToString(shape.NoShowFee);
                        r.SignupCutOffMinutes = Convert.ToString(shape.SignupCutOffMinutes);
                        r.MinimumOccurrencesRequired = Convert.ToString(shape.MinimumOccurrencesRequired);
                    }
                }

                return results;
            }
        }
    }
}
