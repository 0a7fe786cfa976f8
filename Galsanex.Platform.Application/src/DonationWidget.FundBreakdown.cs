/*
 * Builds the pie-chart slices for one fund's donation widget by totalling the current fiscal
 * year's gifts, paid and unpaid pledges, and projected recurring gifts, then comparing them with
 * the fund's goal. The fiscal-year window comes from a client setting, with July 1 as the default.
 * Two LINQ to SQL queries run through a context that is disposed in the finally block, and the
 * sums are then done in memory. Offline recurring templates are projected from unpaid schedule
 * rows in the database, while online ones are projected by stepping through their recurrence in
 * code. Every slice carries the same summary strings, and the ProjectedRecurs setting decides
 * whether projections count toward the totals and get their own slice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using System.Data.Linq.SqlClient;
using System.Data.Linq;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Common.Lib.Application;
using AuthorizeNet.Api.Controllers.Bases;
using System.Web;
using System.Data.Common;
using System.Data.OleDb;
using System.Data;
using System.Data.Linq.Mapping;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Charts;

namespace Galsanex.Platform.Application
{
    public partial class DonationWidget
    {
        public static partial class App
        {
            public static List<PieChartData> GetDonationFundBreakdown(Guid FundID)
            {
                // An empty id returns null rather than an empty list, so callers must handle null
                // as well as an empty result.
                if (FundID == Guid.Empty)
                    return null;

                // The context is declared outside the try block so the finally block can dispose
                // it even if a query or a later step throws.
                PlatformDataContext ctx = null;
                try
                {
                    ctx = new PlatformDataContext(Connection.GetConnectionString());

                    var fund = Fund.App.Get(FundID);

                    // Only the month and day of the setting are used. A value that is set but not
                    // parseable as a date makes Convert.ToDateTime throw.
                    DateTime fiscalYearStart = !String.IsNullOrEmpty(ClientSettings.FiscalYearStart.GetValue()) ? Convert.ToDateTime(ClientSettings.FiscalYearStart.GetValue()) : new DateTime(DateTime.Today.Year, 7, 1);
                    int fiscalMonth = fiscalYearStart.Month;
                    int fiscalDay = fiscalYearStart.Day;

                    // The window starts at the most recent fiscal-year start on or before today.
                    // For example, with a July 1 start and today being March 10, 2024, it runs
                    // from July 1, 2023 to June 30, 2024.
                    var campaignbegindate = (DateTime.Today >= new DateTime(DateTime.Today.Year, fiscalMonth, fiscalDay)) ? new DateTime(DateTime.Today.Year, fiscalMonth, fiscalDay) : new DateTime((DateTime.Today.Year - 1), fiscalMonth, fiscalDay);
                    var campaignenddate = campaignbegindate.AddYears(1).AddDays(-1);
                    // The upper bound is the day after the end date, compared exclusively, so
                    // donations at any time on the last day are included. Paid sums the payments
                    // applied to the donation's invoice; the decimal? cast lets a donation with no
                    // payments yield null instead of failing.
                    var oneTimeDonationsAndGifts = from d in ctx.tw_Donations.Where(d => d.FundID == FundID
                                                                                      && Convert.ToDateTime(d.DonatedOn) >= campaignbegindate
                                                                                      && Convert.ToDateTime(d.DonatedOn) < campaignenddate.AddDays(1))
                                                   select new { d.DonationType, d.Amount, Paid = ctx.tw_PaymentAppliedToInvoices.Where(pd => pd.InvoiceID == d.InvoiceID).Sum(pd => (decimal?)pd.Amount) };

                    // This query is deferred and runs once for each ToList call below.
                    // LastPaymentDate is the newest DonatedOn among donations made from the
                    // template. TotalProjectedLeft is Amount times the number of schedule rows in
                    // the window that have no DonationID yet.
                    var recurTemplates = from r in ctx.tw_DonationRecurTemplates
                                              .Where(r => r.FundID == FundID)
                                         select new
                                         {
                                             r.Amount,
                                             RecurStartDate = r.StartDate,
                                             r.DonationRecurTemplateID, //for getting the lastpaymentdate
                                             r.CanceledDate,
                                             r.ExpiredDate,
                                             r.OfflinePayments,
                                             r.RecurType,
                                             r.DaysOfMonth,
                                             r.RecurEveryInterval,
                                             r.RecurEveryCount,
                                             LastPaymentDate = ctx.tw_Donations.Where(d => d.DonationRecurTemplateID == r.DonationRecurTemplateID).OrderByDescending(d => d.DonatedOn).Select(d => d.DonatedOn).FirstOrDefault(),
                                             TotalProjectedLeft = r.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
                                                                              join c in ctx.tw_Funds on r.FundID equals c.FundID
                                                                              where rts.DonationRecurTemplateID == r.DonationRecurTemplateID
                                                                                 && Convert.ToDateTime(rts.ScheduleDate) >= campaignbegindate
                                                                                 && Convert.ToDateTime(rts.ScheduleDate) <= campaignenddate
                                                                                 && rts.DonationID == null
                                                                              select rts.DonationRecurTemplateScheduleID).Count()
                                         };

                    // Only the one-time query is materialised here; its rows feed the three sums
                    // and the row count checked before the slices are added.
                    var data = oneTimeDonationsAndGifts.ToList();
                    List<PieChartData> pieChartData = new List<PieChartData>();

                    // Gifts and pledges are told apart only by these DonationType strings. Rows
                    // with any other type are counted in no total, though they still count toward
                    // data.Count.
                    decimal totalCurrentGifts = data.Where(x => x.DonationType == "Gift" || x.DonationType == "Recur Gift").Select(x => x.Amount).Sum();
                    decimal totalCurrentPledges = data.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge").Select(x => x.Amount).Sum();
                    // Only pledge rows contribute paid amounts. A pledge with no applied payments
                    // adds nothing.
                    decimal totalPaidPledges = data.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge").Select(x => x.Paid).Sum() ?? 0;

                    // If payments applied to an invoice exceed the pledge amount, this value goes
                    // negative.
                    decimal totalUnpaidPledges = totalCurrentPledges - totalPaidPledges;

                    decimal CampaignWeekFunds = fund.GoalAmount;

                    // Offline templates are split out because they are projected from schedule
                    // rows, not from the recurrence walk below. Canceled and expired ones stay in
                    // this list and still count for the slice check further down.
                    var offlineRecurs = recurTemplates.Where(x => x.OfflinePayments == true).ToList();

                    // Canceled and expired dates are stored as strings, and an empty or null value
                    // means the template is still active.
                    decimal totalProjectedOfflineRecurs = offlineRecurs.Where(x => String.IsNullOrEmpty(x.CanceledDate) && String.IsNullOrEmpty(x.ExpiredDate))
                                                                       .Select(x => x.TotalProjectedLeft)
                                                                       .Sum();

                    // Online templates are filtered to active ones here, so canceled or expired
                    // online templates never reach the projection.
                    var onlineRecurs = recurTemplates.Where(x => x.OfflinePayments == false
                            && (x.CanceledDate == null || x.CanceledDate.Equals(""))
                            && (x.ExpiredDate == null || x.ExpiredDate.Equals("")))
                    .ToList();

                    // Each active online template contributes Amount times the number of
                    // occurrences it will still produce after startDay and up to the end of the
                    // fiscal year.
                    decimal projectedRecurGifts = 
                    onlineRecurs
                    .Select(x => 
                    {
                        //start with 0 returned
                        var mult = 0;

                        // Counting resumes after the last donation made from the template. Without
                        // one, it starts at the template's own start date.
                        DateTime startDay = !String.IsNullOrEmpty(x.LastPaymentDate) ? Convert.ToDateTime(x.LastPaymentDate) : Convert.ToDateTime(x.RecurStartDate);

                        // The start is clamped to the beginning of the fiscal year, so occurrences
                        // from earlier years are never counted.
                        startDay = (campaignbegindate < startDay) ? startDay : campaignbegindate;

                        //calc the repetitions
                        if (x.RecurType == "DaysOfMonth")
                        {
                            // DaysOfMonth is a comma-separated list of day numbers, and each
                            // listed day is counted as its own monthly series. A non-numeric entry
                            // makes Convert.ToInt32 throw.
                            var daysOfMonth = x.DaysOfMonth.Split(',').ToList();
                            foreach (var day in daysOfMonth)
                            {
                                // The day is capped at the month's length, so day 31 in April
                                // becomes April 30. For example, with startDay March 10, day 15
                                // and a June 30 end date, the runs are March 15, April 15, May 15
                                // and June 15, giving 4.
                                var thisRun = new DateTime(startDay.Year, startDay.Month, Math.Min(Convert.ToInt32(day), DateTime.DaysInMonth(startDay.Year, startDay.Month)));

                                // A run on or before startDay is treated as already past or
                                // already paid, so counting begins with the following month.
                                if (thisRun <= startDay)
                                {
                                    thisRun = thisRun.AddMonths(1);
                                }

                                for (; thisRun <= campaignenddate; thisRun = thisRun.AddMonths(1))
                                {
                                    mult++;
                                }
                            }

                        }
                        else if (x.RecurType == "Periodic")
                        {
                            var month = startDay.Month;
                            var year = startDay.Year;
                            // Periodic schedules are anchored on the template start date's day of
                            // the month, placed in startDay's month and capped at that month's
                            // length.
                            var thisRun = new DateTime(year, month, Math.Min(Convert.ToDateTime(x.RecurStartDate).Day, DateTime.DaysInMonth(year, month)));
                        
                            // Weekly runs step by RecurEveryCount weeks. For example, anchor March
                            // 5, startDay March 10 and count 2 give a first counted run on March
                            // 19, then April 2, and so on. A null count makes .Value throw.
                            if (x.RecurEveryInterval == "Weekly")
                            {
                                //first get the next run after the start day
                                while (thisRun <= startDay)
                                    thisRun = thisRun.AddDays(x.RecurEveryCount.Value * 7);

                                while (thisRun <= campaignenddate)
                                {
                                    mult++;
                                    thisRun = thisRun.AddDays(x.RecurEveryCount.Value * 7);
                                }
                            }
                            else if (x.RecurEveryInterval == "Monthly")
                            {
                                //first get the next run after the start day
                                if (thisRun <= startDay)
                                    thisRun = thisRun.AddMonths(x.RecurEveryCount.Value);

                                while (thisRun <= campaignenddate)
                                {
                                    mult++;
                                    thisRun = thisRun.AddMonths(x.RecurEveryCount.Value);
                                }
                            }
                            else if (x.RecurEveryInterval == "Yearly")
                            {
                                //first get the next run after the start day
                                if (thisRun <= startDay)
                                    thisRun = thisRun.AddYears(x.RecurEveryCount.Value);

                                while (thisRun <= campaignenddate)
                                {
                                    mult++;
                                    thisRun = thisRun.AddYears(x.RecurEveryCount.Value);
                                }
                            }
                        }
                        // A RecurType or interval that matches none of the branches leaves mult at
                        // 0, so the template adds nothing.
                        return x.Amount * mult;
                    }).Sum();

                    decimal totalProjectedRecurs = totalProjectedOfflineRecurs + projectedRecurGifts;

                    // Both paid and unpaid pledges are subtracted along with gifts. For example, a
                    // goal of 10000 with 3000 in gifts and 4000 in pledges leaves 3000 unmet
                    // before any projection.
                    decimal projectedIntoUnmet = CampaignWeekFunds - totalCurrentPledges - totalCurrentGifts;

                    // Funds raised count only money received, meaning gifts plus paid pledges. The
                    // C2 currency format follows the current culture.
                    string totalFundsRaised = string.Format("{0:C2}", (totalCurrentGifts + totalPaidPledges));

                    string unpaidPledgesAmt = "";
                    string specialNotesText = "";
                    bool goalMet = false;
                    decimal totalJustYet = 0M;
                    string totalFundsJustYet = "";
                    string amountExceeding = "";
                    string percentComplete = "";
                    string goal = "";

                    // With projections on, they reduce the unmet amount, add to the overall total,
                    // are shown inside the unpaid figure, and are flagged by the dagger note.
                    if (ClientSettings.ProjectedRecurs.GetValue())
                    {
                        projectedIntoUnmet -= totalProjectedRecurs;
                        totalJustYet = totalCurrentGifts + totalPaidPledges + totalUnpaidPledges + totalProjectedRecurs;
                        // This strict greater-than result is overwritten a few lines below by the
                        // ratio check.
                        goalMet = (totalJustYet - CampaignWeekFunds > 0);
                        unpaidPledgesAmt = string.Format("{0:C2}", (totalUnpaidPledges + totalProjectedRecurs));
                        specialNotesText = "† Chart data includes recurring gift projections";
                    }
                    else
                    {
                        totalJustYet = totalCurrentGifts + totalPaidPledges + totalUnpaidPledges;
                        goalMet = (totalJustYet - CampaignWeekFunds > 0);
                        unpaidPledgesAmt = string.Format("{0:C2}", totalUnpaidPledges);
                    }

                    totalFundsJustYet = string.Format("{0:C2}", totalJustYet);
                    amountExceeding = goalMet ? string.Format("{0:C2}", (totalJustYet - CampaignWeekFunds)) : "";
                    // The P2 format multiplies by 100, so 7500 against a goal of 10000 shows as
                    // 75.00 percent. A goal of zero or less shows a message instead of dividing.
                    percentComplete = (CampaignWeekFunds > 0) ? string.Format("{0:P2}", (totalJustYet / CampaignWeekFunds)) : "Error! Set Fund Goal to calculate.";
                    // This is the final goalMet value, and reaching the goal exactly counts as
                    // met. A goal of zero or less is never met.
                    goalMet = ((CampaignWeekFunds > 0) && (totalJustYet / CampaignWeekFunds) >= 1) ? true : false;
                    goal = (CampaignWeekFunds > 0) ? string.Format("{0:C2}", CampaignWeekFunds) : "No Goal Specified";

                    // The category slices appear only when the fund has some donation in the
                    // window or any recurring template, including canceled or expired offline
                    // ones.
                    if ((data.Count > 0 ||
                         offlineRecurs.Count > 0 ||
                        onlineRecurs.Count > 0))
                    {
                        // Every slice repeats the same summary strings, so any one slice carries
                        // the widget's totals. Data is rounded to an int by Convert.ToInt32, which
                        // rounds halves to even.
                        pieChartData.Add(new PieChartData()
                        {
                            Category =
                                string.Format("{0:C2} in Gifts", totalCurrentGifts),
                            Data = Convert.ToInt32(totalCurrentGifts),
                            Color = "#2A2",
                            TotalPaid = totalFundsRaised, 
                            TotalUnPaid = unpaidPledgesAmt,
                            TotalRaised = totalFundsJustYet,
                            TotalExceededPaid = amountExceeding,
                            Goal = goal,
                            GoalMet = goalMet,
                            PercentComplete = percentComplete,
                            SpecialNote = specialNotesText
                        });

                        pieChartData.Add(new PieChartData()
                        {
                            Category = string.Format("{0:C2} Pledges (Paid)", totalPaidPledges),
                            Data = Convert.ToInt32(totalPaidPledges),
                            Color = "#181",
                            TotalPaid = totalFundsRaised,
                            TotalUnPaid = unpaidPledgesAmt,
                            TotalRaised = totalFundsJustYet,
                            TotalExceededPaid = amountExceeding,
                            Goal = goal,
                            GoalMet = goalMet,
                            PercentComplete = percentComplete,
                            SpecialNote = specialNotesText
                        });

                        // This slice takes its value straight from totalUnpaidPledges, so overpaid
                        // pledges can give it a negative value.
                        pieChartData.Add(new PieChartData()
                        {
                            Category = string.Format("{0:C2} Pledges (Unpaid)", totalUnpaidPledges),
                            Data = Convert.ToInt32(totalUnpaidPledges),
                            Color = "#811",
                            TotalPaid = totalFundsRaised,
                            TotalUnPaid = unpaidPledgesAmt,
                            TotalRaised = totalFundsJustYet,
                            TotalExceededPaid = amountExceeding,
                            Goal = goal,
                            GoalMet = goalMet,
                            PercentComplete = percentComplete,
                            SpecialNote = specialNotesText
                        });

                        // The setting is read again here rather than reusing the earlier result.
                        if (ClientSettings.ProjectedRecurs.GetValue())
                        {
                            pieChartData.Add(new PieChartData()
                            {
                                Category = string.Format("{0:C2} Recur Gifts (Unpaid)†", totalProjectedRecurs),
                                Data = Convert.ToInt32(totalProjectedRecurs),
                                Color = "#511",
                                TotalPaid = totalFundsRaised,
                                TotalUnPaid = unpaidPledgesAmt,
                                TotalRaised = totalFundsJustYet,
                                TotalExceededPaid = amountExceeding,
                                Goal = goal,
                                GoalMet = goalMet,
                                PercentComplete = percentComplete,
                                SpecialNote = specialNotesText
                            });

                        }
                    }

                    //if we haven't met our goal
                    if (projectedIntoUnmet > 0)
                    {
                        // This slice can appear even when no category slices were added. A fund
                        // with no donations but a positive goal therefore gets a single slice for
                        // the whole goal, and with no goal it gets an empty list.
                        pieChartData.Add(new PieChartData()
                        {
                            Category = string.Format("{0:C2} Unmet", projectedIntoUnmet),
                            Data = Convert.ToInt32(projectedIntoUnmet),
                            Color = "#767574",
                            TotalPaid = totalFundsRaised,
                            TotalUnPaid = unpaidPledgesAmt,
                            TotalRaised = totalFundsJustYet,
                            TotalExceededPaid = amountExceeding,
                            Goal = goal,
                            GoalMet = goalMet,
                            PercentComplete = percentComplete,
                            SpecialNote = specialNotesText
                        });
                    }

                    return pieChartData;

                }
                finally
                {
                    // The context is disposed on both the normal return and an exception; the null
                    // check covers a failure in the constructor.
                    if (ctx != null)
                        ctx.Dispose();
                }
            }
        }
    }
}
