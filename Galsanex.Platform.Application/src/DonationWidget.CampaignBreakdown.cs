/*
 * Builds the pie-chart slices that show one donation campaign's progress toward its goal. It loads
 * the campaign's donations together with the payments applied to their invoices. It also loads the
 * campaign's recurring templates, each with counts of its schedule rows that have no donation
 * linked. From these it totals gifts, paid and unpaid pledges, and projected recurring gifts.
 * Offline-payment recurrences are projected from those schedule rows, while other active
 * recurrences are projected by stepping their recurrence rule forward to the campaign end. A
 * client setting decides whether projections count toward the raised total and get their own
 * slice, and every slice repeats the same summary strings next to its own amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Galsanex.Platform.Application
{
    public partial class DonationWidget
    {
        public static partial class App
        {
            /// <summary>
            /// An empty id gives null rather than an empty list. Otherwise the list holds up to
            /// five slices and can be empty when there is no activity and nothing is left unmet.
            /// </summary>
            public static List<Galsanex.Common.Lib.Charts.PieChartData> GetDonationCampaignBreakdown(Guid DonationCampaignID)
            {
                if (DonationCampaignID == Guid.Empty) return null;
                // The data context is disposed when the method returns, so both queries below must
                // be enumerated inside this block.
                using (var ctx = new Data.PlatformDataContext(Data.Connection.GetConnectionString()))
                {
                    var campaign = DonationCampaign.App.Get(DonationCampaignID);

                    // The query is deferred until the ToList call further down. Casting to
                    // decimal? lets the SQL sum of an invoice with no applied payments come back
                    // as null instead of throwing.
                    var transactions = ctx.tw_Donations.Where(d => d.DonationCampaignID == DonationCampaignID)
                        .Select(d => new
                        {
                            DonationType = d.DonationType,
                            Amount = d.Amount,
                            Paid = ctx.tw_PaymentAppliedToInvoices.Where(pd => pd.InvoiceID == d.InvoiceID).Sum(pd => (decimal?)pd.Amount)
                        });

                    // The query yields one row per recurring template of this campaign. Each
                    // Unpaid figure is Amount times the number of schedule rows with no DonationID
                    // in a date window. Overdue covers rows from campaign begin up to, but not
                    // including, today. Future covers rows after today through campaign end.
                    // TotalProjectedLeft covers begin through end, so it also counts a row dated
                    // today. Dates are stored as strings and converted inside the query.
                    var CampaignRecurWithLack = from r in ctx.tw_DonationRecurTemplates
                                                join c in ctx.tw_DonationCampaigns on r.DonationCampaignID equals c.DonationCampaignID
                                                where r.DonationCampaignID == DonationCampaignID
                                                select new
                                                {
                                                    Amount = r.Amount,
                                                    RecurStartDate = r.StartDate,
                                                    DonationRecurTemplateID = r.DonationRecurTemplateID,
                                                    CanceledDate = r.CanceledDate,
                                                    ExpiredDate = r.ExpiredDate,
                                                    OfflinePayments = r.OfflinePayments,
                                                    RecurType = r.RecurType,
                                                    DaysOfMonth = r.DaysOfMonth,
                                                    RecurEveryInterval = r.RecurEveryInterval,
                                                    RecurEveryCount = r.RecurEveryCount,
                                                    CampaignBeginDate = c.BeginDate,
                                                    CampaignEndDate = c.EndDate,
                                                    LastPaymentDate = ctx.tw_Donations.Where(d => r.DonationRecurTemplateID == d.DonationRecurTemplateID).OrderByDescending(d => d.DonatedOn).Select(d => d.DonatedOn).FirstOrDefault(),
                                                    UnpaidOverdue = r.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
                                                                                join dc in ctx.tw_DonationCampaigns on r.DonationCampaignID equals dc.DonationCampaignID
                                                                                where rts.DonationRecurTemplateID == r.DonationRecurTemplateID && Convert.ToDateTime(rts.ScheduleDate) >= Convert.ToDateTime(dc.BeginDate) && Convert.ToDateTime(rts.ScheduleDate) < DateTime.Today && rts.DonationID == null
                                                                                select rts.DonationRecurTemplateScheduleID).Count(),
                                                    UnpaidFuture = r.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
                                                                               join dc in ctx.tw_DonationCampaigns on r.DonationCampaignID equals dc.DonationCampaignID
                                                                               where rts.DonationRecurTemplateID == r.DonationRecurTemplateID && Convert.ToDateTime(rts.ScheduleDate) > DateTime.Today && Convert.ToDateTime(rts.ScheduleDate) <= Convert.ToDateTime(dc.EndDate) && rts.DonationID == null
                                                                               select rts.DonationRecurTemplateScheduleID).Count(),
                                                    TotalProjectedLeft = r.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
                                                                                     join dc in ctx.tw_DonationCampaigns on r.DonationCampaignID equals dc.DonationCampaignID
                                                                                     where rts.DonationRecurTemplateID == r.DonationRecurTemplateID && Convert.ToDateTime(rts.ScheduleDate) >= Convert.ToDateTime(dc.BeginDate) && Convert.ToDateTime(rts.ScheduleDate) <= Convert.ToDateTime(dc.EndDate) && rts.DonationID == null
                                                                                     select rts.DonationRecurTemplateScheduleID).Count()
                                                };

                    var data = new List<Galsanex.Common.Lib.Charts.PieChartData>();

                    var transactionList = transactions.ToList();

                    // Gifts count their full Amount. For pledges, the full Amount counts toward
                    // the goal and Paid shows how much of it was collected. Summing nullable Paid
                    // values skips nulls, so a pledge with no applied payments adds nothing.
                    var paidTotalGift = transactionList.Where(x => x.DonationType == "Gift" || x.DonationType == "Recur Gift").Sum(x => x.Amount);
                    var paidTotalPledge = transactionList.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge").Sum(x => x.Amount);
                    var paidTotalPledgePaid = transactionList.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge").Sum(x => x.Paid).GetValueOrDefault();
                    // Example: pledges of 3,000 with 1,000 applied give 2,000 unpaid.
                    var unpaidTotalPledge = paidTotalPledge - paidTotalPledgePaid;
                    var goal = campaign.GoalAmount;

                    // The ToList calls here and for WhereProjectedRecurs each run the template
                    // query separately against the database.
                    var LateRecurs = CampaignRecurWithLack.Where(x => x.OfflinePayments == true).ToList();
                    var LateRecurPaidTotal = LateRecurs.Where(x => string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate)).Sum(x => x.UnpaidOverdue);
                    var LateRecurTotal = LateRecurs.Where(x => string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate)).Sum(x => x.UnpaidFuture);
                    // Only templates that are neither canceled nor expired (null or empty date
                    // string) are included. For offline payments, the projection is the
                    // scheduled-but-unlinked amount across the whole campaign window.
                    var LateRecurProjectedTotal = LateRecurs.Where(x => string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate)).Sum(x => x.TotalProjectedLeft);

                    // Active templates that are not offline have no schedule rows consulted. Their
                    // remaining occurrences are counted in memory by the loop below, and the
                    // totals are added into CredCard_RecurTotal.
                    var WhereProjectedRecurs = CampaignRecurWithLack.Where(x => x.OfflinePayments == false && (x.CanceledDate == null || x.CanceledDate.Equals("")) && (x.ExpiredDate == null || x.ExpiredDate.Equals(""))).ToList();
                    decimal CredCard_RecurTotal = 0;

                    foreach (var Pro in WhereProjectedRecurs)
                    {
                        int count = 0;

                        // Counting starts strictly after the latest donation made under this
                        // template, or after the recurrence start when no donation exists yet.
                        var LastDate = !string.IsNullOrEmpty(Pro.LastPaymentDate) ? Convert.ToDateTime(Pro.LastPaymentDate) : Convert.ToDateTime(Pro.RecurStartDate);

                        // Without a campaign end date, the end is the next June 30 on or after
                        // today. Today in March gives June 30 of this year, and today in August
                        // gives June 30 of next year.
                        var campaignend = string.IsNullOrEmpty(Pro.CampaignEndDate) ? (DateTime.Today <= new DateTime(DateTime.Today.Year, 6, 30) ? new DateTime(DateTime.Today.Year, 6, 30) : new DateTime((DateTime.Today.AddYears(1)).Year, 6, 30)) : Convert.ToDateTime(Pro.CampaignEndDate);
                        // Without a begin date, the start is the most recent July 1 on or before
                        // today. Together with the line above, this forms a July to June window
                        // that contains today.
                        var campaignbegin = string.IsNullOrEmpty(Pro.CampaignBeginDate) ? (DateTime.Today >= new DateTime(DateTime.Today.Year, 7, 1) ? new DateTime(DateTime.Today.Year, 7, 1) : new DateTime((DateTime.Today.AddYears(-1)).Year, 7, 1)) : Convert.ToDateTime(Pro.CampaignBeginDate);

                        // Occurrences before the campaign begins are never counted, because
                        // LastDate is raised to at least campaignbegin.
                        LastDate = campaignbegin < LastDate ? LastDate : campaignbegin;

                        // RecurType values other than DaysOfMonth and Periodic leave count at
                        // zero, so such templates add nothing.
                        if (Pro.RecurType == "DaysOfMonth")
                        {
                            // DaysOfMonth is a comma-separated list of day numbers, and each day
                            // is projected independently.
                            List<string> days = Pro.DaysOfMonth.Split(',').ToList();

                            foreach (var day in days)
                            {
                                // The day is clamped to the length of LastDate's month. Example:
                                // LastDate on the 10th with days "1,15" and the end five months
                                // later. Day 1 falls on or before LastDate and moves a month on,
                                // giving 5 occurrences, while day 15 gives 6, for 11 in all.
                                // AddMonths keeps a clamped day, so 31 placed in a 30-day month
                                // stays on the 30th afterward.
                                var daytoadd = new DateTime(LastDate.Year, LastDate.Month, Math.Min(Convert.ToInt32(day), DateTime.DaysInMonth(LastDate.Year, LastDate.Month)));
                                if (daytoadd <= LastDate)
                                    daytoadd = daytoadd.AddMonths(1);

                                while (daytoadd <= campaignend)
                                {
                                    count++;
                                    daytoadd = daytoadd.AddMonths(1);
                                }
                            }
                        }
                        else if (Pro.RecurType == "Periodic")
                        {
                            // The recurrence keeps the day of month of its start date, placed in
                            // LastDate's year and month.
                            var date = Convert.ToDateTime(Pro.RecurStartDate);
                            var day = date.Day;
                            var month = LastDate.Month;
                            // Day 31 becomes 30 in a 30-day month. In February any day above 28
                            // becomes 29 or 28 depending on leap year, so the DateTime constructor
                            // below gets a valid day.
                            if (DateTime.DaysInMonth(LastDate.Year, month) == 30 && day > 30)
                            {
                                day = 30;
                            }
                            if (month == 2 && day > 28)
                            {
                                if (DateTime.IsLeapYear(LastDate.Year))
                                    day = 29;
                                else day = 28;
                            }

                            var start = new DateTime(LastDate.Year, month, day);

                            if (Pro.RecurEveryInterval == "Weekly")
                            {
                                // The anchor can fall up to a month before LastDate, so several
                                // weekly steps may be needed to get past it. The loop keeps
                                // stepping until start is strictly after LastDate.
                                while (start <= LastDate)
                                    start = start.AddDays(Pro.RecurEveryCount.Value * 7);
                                while (start <= campaignend)
                                {
                                    count++;
                                    start = start.AddDays(Pro.RecurEveryCount.Value * 7);
                                }
                            }
                            else if (Pro.RecurEveryInterval == "Monthly")
                            {
                                // The anchor lies in LastDate's month, so a single step of one or
                                // more months always moves it past LastDate.
                                if (start <= LastDate)
                                    start = start.AddMonths(Pro.RecurEveryCount.Value);
                                while (start <= campaignend)
                                {
                                    count++;
                                    start = start.AddMonths(Pro.RecurEveryCount.Value);
                                }
                            }
                            else if (Pro.RecurEveryInterval == "Yearly")
                            {
                                // The anchor lies in LastDate's year and month, so one step of one
                                // or more years is enough to pass LastDate.
                                if (start <= LastDate)
                                    start = start.AddYears(Pro.RecurEveryCount.Value);
                                while (start <= campaignend)
                                {
                                    count++;
                                    start = start.AddYears(Pro.RecurEveryCount.Value);
                                }
                            }
                        }

                        // Each counted occurrence contributes the template's full Amount.
                        CredCard_RecurTotal += Pro.Amount * count;
                    }

                    // Gifts and the full pledge amounts, paid or not, reduce what is left of the
                    // goal.
                    var unmet = goal - paidTotalGift - paidTotalPledge;
                    var UnPaidLateTotal = LateRecurProjectedTotal + CredCard_RecurTotal;
                    // The currency format follows the current culture.
                    var paid = string.Format("{0:C2}", paidTotalGift + paidTotalPledgePaid);


                    var unpaid = "";
                    var raised = "";
                    var addLateRecurs = false;
                    decimal totalRaised = 0;
                    var totRaised = "";
                    var exceeded = "";
                    var percent = "";
                    var met = false;
                    var goalstr = "";
                    var specialNote = "";

                    // Example with projections on: goal 10,000, gifts 4,000, pledges 3,000 of
                    // which 1,000 paid, and projections 2,000. Unmet is 10,000 - 4,000 - 3,000 -
                    // 2,000 = 1,000. Raised is 4,000 + 1,000 + 2,000 + 2,000 = 9,000.
                    if (ClientSettingBase<bool, Application.ClientSettings.ProjectedRecurs>.GetValue())
                    {
                        unmet = unmet - UnPaidLateTotal;
                        totalRaised = paidTotalGift + paidTotalPledgePaid + unpaidTotalPledge + UnPaidLateTotal;
                        // This is true only when the raised total is above the goal, and it alone
                        // decides whether the exceeded amount is filled in.
                        addLateRecurs = totalRaised - goal > 0 ? true : false;
                        unpaid = string.Format("{0:C2}", unpaidTotalPledge + UnPaidLateTotal);
                        specialNote = "† Chart data includes recurring gift projections";
                    }
                    else
                    {
                        totalRaised = paidTotalGift + paidTotalPledgePaid + unpaidTotalPledge;
                        addLateRecurs = totalRaised - goal > 0 ? true : false;
                        unpaid = string.Format("{0:C2}", unpaidTotalPledge);

                    }

                    raised = string.Format("{0:C2}", totalRaised);
                    exceeded = addLateRecurs ? string.Format("{0:C2}", (totalRaised - goal)) : "";
                    // Checking goal > 0 avoids dividing by zero. Without a goal, the percent
                    // becomes a message and met is false.
                    percent = goal > 0 ? string.Format("{0:P2}", totalRaised / goal) : "Error! Set Campaign Goal to calculate.";
                    met = goal > 0 ? totalRaised / goal >= 1 : false;

                    goalstr = goal > 0 ? string.Format("{0:C2}", goal) : "No Goal Specified";


                    // The gift and pledge slices appear only when the campaign has any donation or
                    // any qualifying recurring template. Otherwise the list holds at most the
                    // Unmet slice.
                    if (transactionList.Count > 0 || LateRecurs.Count > 0 || WhereProjectedRecurs.Count > 0)
                    { 
                        // Convert.ToInt32 rounds the decimal to the nearest whole number, with
                        // halves going to the even number, so Data is approximate while Category
                        // shows the exact amount. Every slice carries the same summary strings, so
                        // a chart can read the totals from any of them.
                        data.Add(new Common.Lib.Charts.PieChartData()
                        {

                            Category = string.Format("{0:C2} in Gifts", paidTotalGift),
                            Data = Convert.ToInt32(paidTotalGift),
                            Color = "#2A2",
                            TotalPaid = paid,
                            TotalUnPaid = unpaid,
                            TotalRaised = raised,
                            TotalExceededPaid = exceeded,
                            Goal = goalstr,
                            GoalMet = met,
                            PercentComplete = percent,
                            SpecialNote = specialNote

                        });
                        data.Add(new Common.Lib.Charts.PieChartData()
                        {
                            Category = string.Format("{0:C2} Pledges (Paid)", paidTotalPledgePaid),
                            Data = Convert.ToInt32(paidTotalPledgePaid),
                            Color = "#181",
                            TotalPaid = paid,
                            TotalUnPaid = unpaid,
                            TotalRaised = raised,
                            TotalExceededPaid = exceeded,
                            Goal = goalstr,
                            GoalMet = met,
                            PercentComplete = percent,
                            SpecialNote = specialNote
                        });
                        data.Add(new Common.Lib.Charts.PieChartData()
                        {
                            Category = string.Format("{0:C2} Pledges (Unpaid)", unpaidTotalPledge),
                            Data = Convert.ToInt32(unpaidTotalPledge),
                            Color = "#811",
                            TotalPaid = paid,
                            TotalUnPaid = unpaid,
                            TotalRaised = raised,
                            TotalExceededPaid = exceeded,
                            Goal = goalstr,
                            GoalMet = met,
                            PercentComplete = percent,
                            SpecialNote = specialNote
                        });

                        // The setting is read again here. The projection slice uses the same sum
                        // as UnPaidLateTotal and appears only when projections were included in
                        // the totals.
                        if (ClientSettingBase<bool, Application.ClientSettings.ProjectedRecurs>.GetValue())
                        {

                            data.Add(new Common.Lib.Charts.PieChartData()
                            {
                                Category = string.Format("{0:C2} Recur Gifts (Unpaid)†", LateRecurProjectedTotal + CredCard_RecurTotal),
                                Data = Convert.ToInt32(LateRecurProjectedTotal + CredCard_RecurTotal),
                                Color = "#511",
                                TotalPaid = paid,
                                TotalUnPaid = unpaid,
                                TotalRaised = raised,
                                TotalExceededPaid = exceeded,
                                Goal = goalstr,
                                GoalMet = met,
                                PercentComplete = percent,
                                SpecialNote = specialNote
                            });


                        }
                    }

                    // No Unmet slice is added once the goal is reached or exceeded. That includes
                    // projections when the setting is on.
                    if (unmet > 0)
                    {
                        data.Add(new Common.Lib.Charts.PieChartData()
                        {
                            Category = string.Format("{0:C2} Unmet", unmet),
                            Data = Convert.ToInt32(unmet),
                            Color = "#767574",
                            TotalPaid = paid,
                            TotalUnPaid = unpaid,
                            TotalRaised = raised,
                            TotalExceededPaid = exceeded,
                            Goal = goalstr,
                            GoalMet = met,
                            PercentComplete = percent,
                            SpecialNote = specialNote
                        });
                    }

                    // The list can be empty when nothing qualified for a slice and the goal is
                    // already met or not set.
                    return data;
                }
                
            }

        }


    }
}
