/*
 * Holds two pledge routines and a date-range query for donations. RescheduleOnlinePledge runs in
 * one read-committed transaction. It updates the donation, rebuilds its payment schedule, applies
 * online payment info, writes a pledge log entry and reconciles subscriptions. Each step runs only
 * after the earlier ones succeeded, and the transaction commits only when all of them did.
 * DeriveOldPledgeInformation fills in the empty schedule fields of old pledges by reading the
 * dates of their existing payment schedules, and saves every change with a single SubmitChanges.
 * GetAllByDateRange filters the shared search query by an inclusive DonatedOn range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using System.Transactions;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>,
        Galsanex.Common.Lib.Application.IUserAware<Donation.Full>,
        IFilterable, IDonation
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Full, Guid, App>
        {
            #region Pledged
            /// <summary>
            /// Moves a pledge to a new start date and, when a different one-time amount is given,
            /// to that amount. It returns the combined validation results of every step that ran.
            /// </summary>
            private static ValidationResultCollection RescheduleOnlinePledge(Guid DonationID, IPledgeShape shape, PaymentOptionsShape payment)
            {
                // The scope is completed only at the end. Any failed step, or an exception, leaves
                // it uncompleted, so disposing it rolls back the update, the schedule rebuild and
                // the log entry together.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection result = ValidationResultCollection.Success;

                    var parent = GetFull(DonationID);
                    // Captured before the amount can change, so the log entry can record the
                    // amount before and after the reschedule.
                    var originalAmount = parent.Amount;
                    parent.DonatedOn = shape.PledgeStartDate;

                    // The amount changes only when a one-time amount is given and differs;
                    // otherwise the pledge keeps its current total, and the schedule is rebuilt
                    // from it.
                    if (shape.OneTimeAmount != null && shape.OneTimeAmount != parent.Amount)
                        parent.Amount = shape.OneTimeAmount.Value;
                    // Writes the final amount back into the shape. The schedule rebuild, the log
                    // entry and the reconcile then all see the same total, even when the caller
                    // passed no one-time amount.
                    shape.OneTimeAmount = parent.Amount;

                    result += App.Update(parent);

                    // delete old schedule and reset
                    if (result.WasSuccessful)
                    {
                        // Needs the donation to have an invoice ID, because InvoiceID.Value throws
                        // when it is null. The new start date is passed as the donation date for
                        // the rebuilt schedule.
                        result += AttachDonationPaymentScheduleForPledge(
                            parent.DonationID,
                            parent.InvoiceID.Value,
                            shape,
                            AttachPayment: false,
                            DonatedOn: shape.PledgeStartDate.ToDateTimeNullable(),
                            DontDeletePaidScheduleItemsAndCalculateAmountForReconcile: true
                        );
                    }

                    if (result.WasSuccessful)
                    {
                        // Runs only after the donation and its schedule were saved, so the payment
                        // info is applied to the rescheduled pledge.
                        result += ApplyOnlinePaymentInfoToDonationAndUpdate(parent.DonationID, payment);
                    }

                    if (result.WasSuccessful)
                    {
                        // When no one-time amount was given, the kept total is logged as the new
                        // amount.
                        result = result + DonationPledgeLog.App.QuickAdd(
                            parent.DonationID,
                            "Rescheduled the remaining amount for this pledge.",
                            originalAmount,
                            shape.OneTimeAmount.GetValueOrDefault()
                        );
                    }

                    //applying payments
                    if (result.WasSuccessful)
                    {
                        // Uses parent.Amount, which by now holds the final total.
                        result += ReconcileSubscriptionsToPledge(parent.DonorProfileID, parent.InvoiceID.Value,
                               parent.Amount, shape, payment, false,
                               shape.PledgeStartDate.ToDateTimeNullable(),
                               true);
                    }


                    if (result.WasSuccessful)
                    {
                        // Reached only when every step reported success.
                        scope.Complete();
                    }

                    return result;
                }


            }
            #endregion
            #region Pending Pledge Migration

            private static object _udpate_lock = new object();
            /// <summary>
            /// Infers DaysOfMonth, PledgeEvery and PledgeFor values for each pledge from the due
            /// dates of its payment schedule. The result is always Success; no validation is added.
            /// </summary>
            public static ValidationResultCollection DeriveOldPledgeInformation()
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                using (var ctx = NewDataContext)
                {
                    // Matches donations whose type text contains "pledge" and whose five schedule
                    // fields are all null. A pledge that already has any of these fields set is
                    // skipped.
                    var query = from donation in ctx.tw_Donations
                                where donation.DaysOfMonth == null && donation.PledgeEveryInterval == null &&
                                          donation.PledgeForInterval == null && donation.PledgeForCount == null &&
                                          donation.PledgeEveryCount == null && donation.DonationType.Contains("pledge")
                                orderby donation.DonationID
                                select donation;

                    // The rows are materialized from ctx, so the field changes made below are
                    // tracked and written by the single SubmitChanges at the end.
                    var donations = query.ToList();


                    foreach (var donation in donations)
                    {
                        var donation_date = donation.DonatedOn.ToDateTime();
                        // Requires an invoice ID on every matched pledge.
                        var schedules = PaymentSchedule.App.GetByInvoiceID(donation.InvoiceID.Value).PagedData;

                        // A single payment is recorded as one month on that payment's day of the
                        // month.
                        if (schedules.Count == 1)
                        {
                            donation.DaysOfMonth = schedules.FirstOrDefault().PaymentDueDate.ToDateTime().Day.ToString();
                            donation.PledgeForCount = 1;
                            donation.PledgeForInterval = "MONTH";
                            continue;
                        }

                        foreach (var sc in schedules)
                        {
                            sc.PaymentAsDate = sc.PaymentDueDate.ToDateTime();
                            // Days 29 to 31 are clamped to 28, so that every month has the day.
                            // For example, 31 Jan becomes 28 Jan.
                            if (sc.PaymentAsDate.Day > 28) sc.PaymentAsDate = new DateTime(sc.PaymentAsDate.Year, sc.PaymentAsDate.Month, 28);


                        }

                        // Keys look like "3-2021". Groups come in the order in which their first
                        // item appears in the schedule list.
                        var grouped_schedules = schedules.GroupBy(x => x.PaymentAsDate.Month.ToString() + "-" + x.PaymentAsDate.Year.ToString());

                        var done = false;
                        var monthly = false;

                        var first = schedules.OrderBy(x => x.PaymentAsDate).FirstOrDefault();
                        var last = schedules.OrderBy(x => x.PaymentAsDate).LastOrDefault();

                        // The second and third month groups are compared; the first group is
                        // skipped.
                        var first_grouping = grouped_schedules.Skip(1).FirstOrDefault();
                        var second_grouping = grouped_schedules.Skip(2).FirstOrDefault();

                        // Inference needs at least three distinct months. With fewer, the pledge
                        // keeps its null fields, and only the in-memory PaymentAsDate values are
                        // set.
                        if (first_grouping != null && second_grouping != null)
                        {
                            if (first_grouping.Count() == second_grouping.Count())
                            {
                                if (first_grouping.Count() == 1)
                                {
                                    // With one payment per month on the pledge's own day (capped
                                    // at 28), the gap between the two months gives the repeat
                                    // count.
                                    if (first_grouping.FirstOrDefault().PaymentAsDate.Day == Math.Min(donation_date.Day, 28))
                                    {
                                        var second_month = second_grouping.FirstOrDefault().PaymentAsDate.Month;
                                        var first_month = first_grouping.FirstOrDefault().PaymentAsDate.Month;

                                        // Handles a year boundary. For example, November then
                                        // February gives 2 + 12 - 11 = 3, so the pledge repeats
                                        // every 3 months.
                                        if (first_month > second_month) second_month += 12;

                                        var months = second_month - first_month;

                                        donation.PledgeEveryCount = months;
                                        donation.PledgeEveryInterval = "MONTH";

                                        done = true;
                                    }
                                }

                                if (!done)
                                {
                                    var match = true;
                                    // Treated as monthly only if every day in the earlier group
                                    // also appears in the later group.
                                    foreach (var sec in first_grouping)
                                    {
                                        var second = second_grouping.Where(x => x.PaymentAsDate.Day == sec.PaymentAsDate.Day).FirstOrDefault();

                                        if (second == null)
                                        {
                                            match = false;
                                            break;
                                        }
                                    }

                                    if (match)
                                    {
                                        monthly = true;

                                        // For example, payments on the 20th and 5th give
                                        // DaysOfMonth "5,20".
                                        var days = first_grouping.Select(x => x.PaymentAsDate.Day).OrderBy(x => x);
                                        var joined_days = string.Join(",", days);

                                        donation.DaysOfMonth = joined_days;

                                        //getting months
                                        var first_day = days.FirstOrDefault();
                                        var first_order = schedules.Where(x => x.PaymentAsDate.Day == first_day).OrderBy(x => x.PaymentAsDate).FirstOrDefault();//first
                                        var last_order = schedules.Where(x => x.PaymentAsDate.Day == first_day).OrderByDescending(x => x.PaymentAsDate).FirstOrDefault(); // last

                                        // The span is measured between the earliest and latest
                                        // payment on the first listed day, then incremented. A
                                        // result of 12 or 24 becomes 1 or 2 YEAR; a result of 18
                                        // becomes 18 MONTH.
                                        var diff = Common.Lib.DateTimeHelper.GetMonthDifference(first_order.PaymentAsDate, last_order.PaymentAsDate);
                                        diff++;

                                        var yeardiff = Convert.ToDecimal(diff) / 12;

                                        if (yeardiff == Math.Floor(yeardiff))
                                        {
                                            donation.PledgeForCount = (int)yeardiff;
                                            donation.PledgeForInterval = "YEAR";
                                            donation.PledgeEveryCount = null;
                                            donation.PledgeEveryInterval = null;
                                        }
                                        else
                                        {
                                            donation.PledgeForCount = diff;//incase its months
                                            donation.PledgeForInterval = "MONTH";
                                            donation.PledgeEveryCount = null;
                                            donation.PledgeEveryInterval = null;
                                        }

                                        done = true;
                                    }

                                }

                            }

                            // Also reached when the two month groups differ in size.
                            if (!done)
                            {
                                //try to see if its every x weeks or n days seperation.

                                var second_schedule = schedules.OrderBy(x => x.PaymentAsDate).Skip(1).FirstOrDefault();

                                if (first != null && second_schedule != null)
                                {
                                    // The gap between the two earliest payments decides the weekly
                                    // interval.
                                    var days_difference = (second_schedule.PaymentAsDate - first.PaymentAsDate).TotalDays;

                                    // The clamp to day 28 can shorten a weekly gap. For example,
                                    // the 22nd and 29th become the 22nd and 28th, a 6-day gap,
                                    // which is restored to 7 here.
                                    if (days_difference == 6) days_difference = 7;
                                    if (days_difference == 13) days_difference = 14;
                                    if (days_difference == 20) days_difference = 21;

                                    // A 14-day gap gives 2 weeks. A 10-day gap gives about 1.43,
                                    // which is not whole, so nothing is set.
                                    var weeks = Convert.ToDecimal(days_difference) / 7;

                                    if (weeks == Math.Floor(weeks))
                                    {
                                        donation.PledgeEveryCount = (int)Math.Floor(weeks);
                                        donation.PledgeEveryInterval = "WEEK";
                                        done = true;
                                    }
                                }
                            }

                            // For monthly-gap and weekly pledges, the duration is measured from
                            // the first to the last payment. Unlike the days-of-month case, this
                            // uses the same year-or-month rule but leaves the PledgeEvery fields
                            // as they were set.
                            if (done && !monthly)
                            {
                                //getting months
                                var first_order = schedules.OrderBy(x => x.PaymentAsDate).FirstOrDefault();//first
                                var last_order = schedules.OrderBy(x => x.PaymentAsDate).LastOrDefault(); // last

                                var diff = Common.Lib.DateTimeHelper.GetMonthDifference(first_order.PaymentAsDate, last_order.PaymentAsDate);
                                diff++;

                                var yeardiff = Convert.ToDecimal(diff) / 12;

                                if (yeardiff == Math.Floor(yeardiff))
                                {
                                    donation.PledgeForCount = (int)yeardiff;
                                    donation.PledgeForInterval = "YEAR";
                                }
                                else
                                {
                                    donation.PledgeForCount = diff;//incase its months
                                    donation.PledgeForInterval = "MONTH";
                                }
                            }

                        }


                    }

                    // Saves all inferred fields for every donation in one call.
                    ctx.SubmitChanges();
                }
                return results;
            }
            #endregion
            public static PagedResult<Donation.Full> GetAllByDateRange(string BeginDateTime, string EndDateTime, QueryModifier Modifier)
            {
                using (var ctx = NewDataContext)
                {
                    // Either bound missing returns null, not an empty result.
                    if (string.IsNullOrEmpty(BeginDateTime) || string.IsNullOrEmpty(EndDateTime)) return null;

                    var orig_query = search_query(ctx);

                    // The bounds are compared as strings and both ends are inclusive. They must
                    // use the same text format as the stored DonatedOn values for this comparison
                    // to follow date order.
                    var query = orig_query.Where(d => d.DonatedOn.CompareTo(BeginDateTime) >= 0 && d.DonatedOn.CompareTo(EndDateTime) <= 0);

                    // The query modifier is applied to the filtered query, inside the lifetime of
                    // this data context.
                    return query.Apply(ctx, Modifier);

                }

            }
        }
    }
}
