/*
 * Builds the pie-chart slices for one donation appeal: paid gifts, paid and unpaid pledges,
 * optionally projected recurring gifts, and the part of the appeal goal still unmet. Donations and
 * recurring templates are read through one PlatformDataContext, while the appeal itself comes from
 * the generic CRUD helper to supply its goal. Recurring projections cover only the current fiscal
 * year, whose start comes from the FiscalYearStart client setting. Templates with offline payments
 * are counted from their unfilled schedule rows, and the others by stepping dates forward in
 * memory. The ProjectedRecurs setting decides whether those projections enter the totals, the
 * Unmet figure and an extra slice, and every slice repeats the same summary strings so a caller
 * can read the totals from any one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Charts;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application
{
    public partial class DonationWidget
    {
        public static partial class App
        {
            //get data for summary charts for donations
            public static List<PieChartData> GetDonationAppealBreakdown(System.Guid DonationAppealID)
            {
                // Stays null when the ID is Guid.Empty; otherwise a list is returned, which can be
                // empty when there is no data and no unmet goal.
                List<PieChartData> retValue = null;
                if (DonationAppealID != System.Guid.Empty)
                {
                    // The context is disposed when this block ends, after every query below has
                    // been read into a list.
                    using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
                    {

                        // The appeal is loaded only for GoalAmount, which drives Unmet, the
                        // percentage, the goal string and the goal-met flag.
                        var appeal = GalsanexCrudApplicationLogic<DonationAppeal, Galsanex.Platform.Application.Data.tw_DonationAppeal, DonationAppeal.Full, System.Guid, DonationAppeal.App>.Get(DonationAppealID);
                        // This is still a deferred query; in the breakdown projection Paid sums
                        // the payments applied to each donation's invoice, and it is nullable, so
                        // a donation with no applied payments carries null rather than 0.
                        var donations = ctx.tw_Donations.Where(d => d.DonationAppealID == DonationAppealID);
                        //donation breakdown for all donations
                        var breakdown = donations.Select(d => new { d.DonationType, d.Amount, Paid = ctx.tw_PaymentAppliedToInvoices.Where(pd => pd.InvoiceID == d.InvoiceID).Select(pd => (decimal?)pd.Amount).Sum() }).ToList();

                        //setup for getting recurring gifts
                        DateTime fsd;
                        // Only the day and month of the setting are used; an empty setting falls
                        // back to July 1.
                        if (string.IsNullOrEmpty(ClientSettings.FiscalYearStart.GetValue()))
                            fsd = new DateTime(DateTime.Today.Year, 7, 1);
                        else
                            fsd = Convert.ToDateTime(ClientSettings.FiscalYearStart.GetValue());
                        int day = fsd.Day;
                        int month = fsd.Month;
                        // The window opens on the most recent fiscal-year start not after today.
                        // Example: a July 1 start and today March 10, 2024 give July 1, 2023, and
                        // the next line ends the window on June 30, 2024.
                        DateTime campaignbegindate = DateTime.Today >= new DateTime(DateTime.Today.Year, month, day) ? new DateTime(DateTime.Today.Year, month, day) : new DateTime(DateTime.Today.AddYears(-1).Year, month, day);
                        DateTime campaignenddate = campaignbegindate.AddYears(1).AddDays(-1);

                        // This is a deferred query, so each ToList below runs it again.
                        // LastPaymentDate is the newest DonatedOn among the template's donations.
                        // TotalProjectedLeft multiplies the amount by the number of schedule rows
                        // inside the fiscal window that have no donation linked yet, joined to the
                        // template's appeal.
                        var recurs = ctx.tw_DonationRecurTemplates.Where(r => r.DonationAppealID == DonationAppealID).Select(r => new
                        {
                            r.Amount,
                            RecurStartDate = r.StartDate,
                            r.DonationRecurTemplateID,
                            r.CanceledDate,
                            r.ExpiredDate,
                            r.OfflinePayments,
                            r.RecurType,
                            r.DaysOfMonth,
                            r.RecurEveryInterval,
                            r.RecurEveryCount,
                            LastPaymentDate = ctx.tw_Donations.Where(d => d.DonationRecurTemplateID == r.DonationRecurTemplateID).OrderByDescending(d => d.DonatedOn).Select(d => d.DonatedOn).FirstOrDefault(),
                            TotalProjectedLeft = r.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
                                                             join c in ctx.tw_DonationAppeals on r.DonationAppealID equals c.DonationAppealID
                                                             where rts.DonationRecurTemplateID == r.DonationRecurTemplateID &&
                                                                   Convert.ToDateTime(rts.ScheduleDate) >= campaignbegindate &&
                                                                   Convert.ToDateTime(rts.ScheduleDate) <= campaignenddate &&
                                                                   rts.DonationID == null
                                                             select rts.DonationRecurTemplateScheduleID).Count()

                        });

                        PieChartData pie;
                        retValue = new List<PieChartData>();
                        var donationTypeBreakdown = breakdown.ToList();
                        // Gift and Recur Gift rows count in full as paid; the nullable cast makes
                        // an empty set sum to 0 instead of null.
                        decimal giftsPaid = donationTypeBreakdown.Where(x => x.DonationType == "Gift" || x.DonationType == "Recur Gift").Sum(x => (decimal?)x.Amount) ?? 0;
                        // pledgesUnpaid sums the full Amount of every pledge row, paid or not, and
                        // pledgesPaid sums what has been applied to their invoices, so pledgesLeft
                        // is the outstanding balance. Example: pledges of 500 and 300 with 200
                        // paid give 800, 200 and 600.
                        decimal pledgesUnpaid = donationTypeBreakdown.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge").Sum(x => (decimal?)x.Amount) ?? 0;
                        decimal pledgesPaid = donationTypeBreakdown.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge").Sum(x => x.Paid) ?? 0;
                        decimal pledgesLeft = pledgesUnpaid - pledgesPaid;
                        decimal goal = appeal.GoalAmount;

                        // Offline-payment templates use their schedule-row count; in the total,
                        // canceled or expired ones, marked by a non-empty date string, add
                        // nothing.
                        var recurUnpaid1 = recurs.Where(x => x.OfflinePayments == true).ToList();
                        decimal recurUnpaidTotal1 = recurUnpaid1.Where(x => string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate)).Sum(x => (decimal?)x.TotalProjectedLeft) ?? 0;


                        // Online templates that are neither canceled nor expired are projected
                        // here by walking their recurrence rules through the fiscal window.
                        var recurUnpaid = recurs.Where(x => x.OfflinePayments == false && (x.CanceledDate == null || x.CanceledDate.Equals("")) && (x.ExpiredDate == null || x.ExpiredDate.Equals(""))).ToList();
                        decimal recurUnpaidTotal = 0;
                        foreach (var r in recurUnpaid)
                        {
                            int totalProjectedLeft = 0;


                            // Projection resumes after the last actual payment, or after the
                            // template start if there was none, but never before the window opens;
                            // only dates strictly after this point are counted.
                            DateTime startDate = !string.IsNullOrEmpty(r.LastPaymentDate) ? Convert.ToDateTime(r.LastPaymentDate) : Convert.ToDateTime(r.RecurStartDate);
                            startDate = campaignbegindate < startDate ? startDate : campaignbegindate;
                            if (r.RecurType == "DaysOfMonth")
                            {
                                // Each listed day of month is projected on its own. Example: days
                                // "1,15", startDate March 15 and window end June 30 give April 1,
                                // May 1, June 1 and April 15, May 15, June 15, six payments in
                                // all.
                                List<string> days = r.DaysOfMonth.Split(',').ToList();
                                foreach (string d in days)
                                {
                                    // The day is clamped to the month's length, and later months
                                    // reached by AddMonths keep the clamped day.
                                    DateTime projectionDate = new DateTime(startDate.Year, startDate.Month, Math.Min(Convert.ToInt32(d), DateTime.DaysInMonth(startDate.Year, startDate.Month)));
                                    if (projectionDate <= startDate)
                                        projectionDate = projectionDate.AddMonths(1);
                                    while (projectionDate <= campaignenddate)
                                    {
                                        totalProjectedLeft++;
                                        projectionDate = projectionDate.AddMonths(1);
                                    }
                                }
                            }
                            else if (r.RecurType == "Periodic")
                            {
                                // Periodic payments keep the original start's day of month, placed
                                // in startDate's month (or that month's last day if shorter).
                                DateTime checkMonthDay = new DateTime(startDate.Year, startDate.Month, Math.Min(Convert.ToDateTime(r.RecurStartDate).Day, DateTime.DaysInMonth(startDate.Year, startDate.Month)));
                                if (r.RecurEveryInterval == "Weekly")
                                {
                                    // Weekly steps of RecurEveryCount weeks repeat until the first
                                    // date after startDate, since the anchor can lie several
                                    // periods back.
                                    while (checkMonthDay <= startDate)
                                        checkMonthDay = checkMonthDay.AddDays((r.RecurEveryCount.Value * 7));

                                    while (checkMonthDay <= campaignenddate)
                                    {
                                        totalProjectedLeft++;
                                        checkMonthDay = checkMonthDay.AddDays((r.RecurEveryCount.Value * 7));
                                    }
                                }
                                else if (r.RecurEveryInterval == "Monthly")
                                {
                                    // A single step suffices here because the anchor sits in
                                    // startDate's month. Example: a start day of 10, startDate
                                    // March 20 and a count of two give May 10 as the first
                                    // projected date, then July 10 and so on.
                                    if (checkMonthDay <= startDate)
                                        checkMonthDay = checkMonthDay.AddMonths(r.RecurEveryCount.Value);
                                    while (checkMonthDay <= campaignenddate)
                                    {
                                        totalProjectedLeft++;
                                        checkMonthDay = checkMonthDay.AddMonths(r.RecurEveryCount.Value);
                                    }
                                }
                                else if (r.RecurEveryInterval == "Yearly")
                                {
                                    // Yearly cycles get the same single step, then one payment per
                                    // RecurEveryCount years up to the window end.
                                    if (checkMonthDay <= startDate)
                                        checkMonthDay = checkMonthDay.AddYears(r.RecurEveryCount.Value);
                                    while (checkMonthDay <= campaignenddate)
                                    {
                                        totalProjectedLeft++;
                                        checkMonthDay = checkMonthDay.AddYears(r.RecurEveryCount.Value);
                                    }
                                }
                            }
                            // Each template adds its amount times its number of projected dates.
                            recurUnpaidTotal += r.Amount * totalProjectedLeft;
                        }


                        decimal Unmet = 0;
                        // Unmet starts as the goal minus every pledged amount and every gift, so
                        // pledges count toward the goal whether paid or not. Example: goal 10,000,
                        // pledges 3,000 and gifts 2,000 leave 5,000.
                        Unmet = goal - pledgesUnpaid - giftsPaid;

                        decimal recurUnpaidTotalAll = recurUnpaidTotal + recurUnpaidTotal1;
                        string totalPaidString = string.Format("{0:C2}", (giftsPaid + pledgesPaid));

                        string unPaidString = "";
                        string specialNote = "";
                        bool goalExceed = false;
                        decimal totalRaised = 0;
                        // With projections on, recurring amounts also cut Unmet, raise the raised
                        // total and the unpaid string, and add the † note; with the example above
                        // and 1,200 projected, Unmet becomes 3,800.
                        if (ClientSettings.ProjectedRecurs.GetValue() == true)
                        {
                            Unmet -= recurUnpaidTotalAll;
                            totalRaised = (giftsPaid + pledgesPaid) + pledgesLeft + recurUnpaidTotalAll;
                            goalExceed = totalRaised - goal > 0;
                            unPaidString = string.Format("{0:C2}", (pledgesLeft + recurUnpaidTotalAll)); ;
                            specialNote = "† Chart data includes recurring gift projections";
                        }
                        else
                        {
                            // Without projections the raised total is gifts plus the full pledged
                            // amount, since paid and outstanding pledges add back up to it.
                            totalRaised = (giftsPaid + pledgesPaid) + pledgesLeft;
                            goalExceed = totalRaised - goal > 0;
                            unPaidString = string.Format("{0:C2}", (pledgesLeft));
                        }

                        string totalRaisedString = string.Format("{0:C2}", totalRaised);
                        // The exceeded amount is filled in only when the raised total is strictly
                        // above the goal.
                        string exceededString = goalExceed ? string.Format("{0:C2}", totalRaised - goal) : "";
                        // A goal of zero or less yields message strings instead of values and
                        // avoids dividing by zero; P2 multiplies the ratio by 100, so 0.45 shows
                        // as 45.00 % in the current culture's format.
                        string percentCompleteString = goal > 0 ? string.Format("{0:P2}", (totalRaised / goal)) : "Error! Set Appeal Goal to calculate.";
                        bool goalMet = goal > 0 ? (totalRaised / goal >= 1 ? true : false) : false;
                        string goalString = goal > 0 ? string.Format("{0:C2}", goal) : "No Goal Specified";

                        // The gift and pledge slices appear whenever the appeal has any donation,
                        // any offline-payment template, or an active online template, even if
                        // their amounts are zero.
                        if (breakdown.Count > 0 || recurUnpaid1.Count > 0 || recurUnpaid.Count > 0)
                        {
                            pie = new PieChartData();
                            pie.Category = string.Format("{0:C2} in Gifts", giftsPaid);
                            // Convert.ToInt32 rounds the decimal to the nearest whole number for
                            // the chart value, while Category keeps the exact amount with cents.
                            pie.Data = Convert.ToInt32(giftsPaid);
                            pie.Color = "#2A2";
                            pie.TotalPaid = totalPaidString;
                            pie.TotalUnPaid = unPaidString;
                            pie.TotalRaised = totalRaisedString;
                            pie.TotalExceededPaid = exceededString;
                            pie.Goal = goalString;
                            pie.GoalMet = goalMet;
                            pie.PercentComplete = percentCompleteString;
                            pie.SpecialNote = specialNote;
                            retValue.Add(pie);

                            pie = new PieChartData();
                            pie.Category = string.Format("{0:C2} Pledges (Paid)", pledgesPaid);
                            pie.Data = Convert.ToInt32(pledgesPaid);
                            pie.Color = "#181";
                            pie.TotalPaid = totalPaidString;
                            pie.TotalUnPaid = unPaidString;
                            pie.TotalRaised = totalRaisedString;
                            pie.TotalExceededPaid = exceededString;
                            pie.Goal = goalString;
                            pie.GoalMet = goalMet;
                            pie.PercentComplete = percentCompleteString;
                            pie.SpecialNote = specialNote;
                            retValue.Add(pie);

                            pie = new PieChartData();
                            pie.Category = string.Format("{0:C2} Pledges (Unpaid)", pledgesLeft);
                            pie.Data = Convert.ToInt32(pledgesLeft);
                            pie.Color = "#811";
                            pie.TotalPaid = totalPaidString;
                            pie.TotalUnPaid = unPaidString;
                            pie.TotalRaised = totalRaisedString;
                            pie.TotalExceededPaid = exceededString;
                            pie.Goal = goalString;
                            pie.GoalMet = goalMet;
                            pie.PercentComplete = percentCompleteString;
                            pie.SpecialNote = specialNote;
                            retValue.Add(pie);
                            //optional recurring gifts (unpaid)
                            if (ClientSettings.ProjectedRecurs.GetValue())
                            {
                                // This slice is added only when projections are on, matching the
                                // totals computed above.
                                pie = new PieChartData();
                                pie.Category = string.Format("{0:C2} Recur Gifts (Unpaid)†", recurUnpaidTotalAll);
                                pie.Data = Convert.ToInt32(recurUnpaidTotalAll);
                                pie.Color = "#511";
                                pie.TotalPaid = totalPaidString;
                                pie.TotalUnPaid = unPaidString;
                                pie.TotalRaised = totalRaisedString;
                                pie.TotalExceededPaid = exceededString;
                                pie.Goal = goalString;
                                pie.GoalMet = goalMet;
                                pie.PercentComplete = percentCompleteString;
                                pie.SpecialNote = specialNote;
                                retValue.Add(pie);
                            }
                        }

                        // The Unmet slice has its own test, so an appeal with a positive goal and
                        // no data still returns a single Unmet slice, and a goal already met or
                        // passed adds none.
                        if (Unmet > 0)
                        {
                            pie = new PieChartData();
                            pie.Category = string.Format("{0:C2} Unmet", Unmet);
                            pie.Data = Convert.ToInt32(Unmet);
                            pie.Color = "#767574";
                            pie.TotalPaid = totalPaidString;
                            pie.TotalUnPaid = unPaidString;
                            pie.TotalRaised = totalRaisedString;
                            pie.TotalExceededPaid = exceededString;
                            pie.Goal = goalString;
                            pie.GoalMet = goalMet;
                            pie.PercentComplete = percentCompleteString;
                            pie.SpecialNote = specialNote;
                            retValue.Add(pie);
                        }

                    }
                }
                return retValue;
            }


        }
    }
}
