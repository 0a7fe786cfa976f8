/*
 * Builds a two-bar year-over-year chart that compares what a donation campaign has raised so far
 * with what a previous campaign had raised by the same point in its year. The method loads both
 * campaigns and pulls their donations and recurring templates from the data context into memory.
 * It then filters and sums those rows in memory for each date window. Gifts and pledges are always
 * counted, and projected recurring amounts are added only when the ProjectedRecurs client setting
 * is on. Each total is truncated to an int and placed in its own single-point series, with
 * categories for previous (ID 0) and current (ID 1).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{

	public partial class DonationWidget
	{
		public static partial class App
		{
			/// <summary>
			/// Returns null when either ID is empty. Otherwise the chart holds two categories and
			/// two single-point series, with the previous campaign first.
			/// </summary>
			public static Chart.Full GetDonationYearOverYearByCampaign(Guid DonationCampaignID, Guid PreviousDonationCampaignID)
			{
				Chart.Full ret = null;

				if (DonationCampaignID == Guid.Empty || PreviousDonationCampaignID == Guid.Empty) return null;

				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					var previousCampaign = GalsanexCrudApplicationLogic<DonationCampaign, tw_DonationCampaign, DonationCampaign.Full, Guid, DonationCampaign.App>.GetFull(PreviousDonationCampaignID);
					var currentCampaign = GalsanexCrudApplicationLogic<DonationCampaign, tw_DonationCampaign, DonationCampaign.Full, Guid, DonationCampaign.App>.GetFull(DonationCampaignID);

					// BeginDate is a string parsed with the current culture. Its month and day
					// anchor both windows, and any time of day it carries becomes the current
					// window's lower bound.
					DateTime current_campaign_start_date = DateTime.Parse(currentCampaign.BeginDate);
					int day_of_current_campaign = current_campaign_start_date.Day;
					int month_of_current_campaign = current_campaign_start_date.Month;
					DateTime today = DateTime.Now;

					int year_of_previous_campaign = DateTime.Parse(previousCampaign.BeginDate).Year;
					// Picks the year that the previous window ends in. While today is on or before
					// the start of 31 December of the current campaign's begin year, it is the
					// previous campaign's begin year, and after that it is one year later. For
					// example, a campaign begun in September and viewed the following March is
					// compared with the previous campaign's donations up to March of the year
					// after that campaign began. Any time after midnight on 31 December already
					// takes the later branch.
					int year_of_today = today <= new DateTime(current_campaign_start_date.Year, 12, 31) ? year_of_previous_campaign : year_of_previous_campaign + 1;
					// The previous window starts on the current campaign's month and day, not on
					// the previous campaign's own begin date. A 29 February start becomes 28 February
					// when the previous year is not a leap year.
					DateTime previous_campaign_start_date = new DateTime(year_of_previous_campaign, month_of_current_campaign, Math.Min(day_of_current_campaign, DateTime.DaysInMonth(year_of_previous_campaign, month_of_current_campaign)));
					// This is midnight, unlike the current window's upper bound, which keeps the
					// time of day. Running on 29 February uses 28 February when the target year is
					// not a leap year.
					DateTime previous_campaign_to_today = new DateTime(year_of_today, today.Month, Math.Min(today.Day, DateTime.DaysInMonth(year_of_today, today.Month)));

					// These queries are only composed here and run when listed below. Each
					// donation is reduced to its date string, type and amount.
					var oldDonations = from p in ctx.tw_Donations
										where p.DonationCampaignID == PreviousDonationCampaignID
										select new { DonatedOn = p.DonatedOn, DonationType = p.DonationType, Amount = p.Amount };

					// TotalProjected multiplies the template amount by the number of its schedule
					// rows that fall within its campaign's begin and end dates and have no
					// donation linked. An amount of 50 with 4 such rows projects 200. DonatedOn
					// here is the Created value, compared as a date without parsing.
					var oldRecurs = from pr in ctx.tw_DonationRecurTemplates
										where pr.DonationCampaignID == PreviousDonationCampaignID
										select new
										{
											DonatedOn = pr.Created,
											Amount = pr.Amount,
											CanceledDate = pr.CanceledDate,
											ExpiredDate = pr.ExpiredDate,
											OfflinePayments = pr.OfflinePayments,
											TotalProjected = pr.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
																			join c in ctx.tw_DonationCampaigns on pr.DonationCampaignID equals (Guid?)c.DonationCampaignID
																			where rts.DonationRecurTemplateID == pr.DonationRecurTemplateID
																				&& Convert.ToDateTime(rts.ScheduleDate) >= Convert.ToDateTime(c.BeginDate)
																				&& Convert.ToDateTime(rts.ScheduleDate) <= Convert.ToDateTime(c.EndDate)
																				&& rts.DonationID == null
																			select rts.DonationRecurTemplateScheduleID).Count()
										};

					var currentDonations = from d in ctx.tw_Donations
											where d.DonationCampaignID == DonationCampaignID
											select new { DonatedOn = d.DonatedOn, DonationType = d.DonationType, Amount = d.Amount };
					// Same shape as the previous campaign's recurring query, keyed by the current
					// campaign.
					var currentRecurs = from r in ctx.tw_DonationRecurTemplates
										where r.DonationCampaignID == DonationCampaignID
										select new
										{
											DonatedOn = r.Created,
											Amount = r.Amount,
											CanceledDate = r.CanceledDate,
											ExpiredDate = r.ExpiredDate,
											OfflinePayments = r.OfflinePayments,
											TotalProjected = r.Amount * (from rts in ctx.tw_DonationRecurTemplateSchedules
																			join c in ctx.tw_DonationCampaigns on r.DonationCampaignID equals (Guid?)c.DonationCampaignID
																			where rts.DonationRecurTemplateID == r.DonationRecurTemplateID
																				&& Convert.ToDateTime(rts.ScheduleDate) >= Convert.ToDateTime(c.BeginDate)
																				&& Convert.ToDateTime(rts.ScheduleDate) <= Convert.ToDateTime(c.EndDate)
																				&& rts.DonationID == null
																			select rts.DonationRecurTemplateScheduleID).Count()
										};

					// Runs all four queries. Every later filter, including the date windows, works
					// on these lists, so DateTime.Parse runs per row, and a DonatedOn that fails
					// to parse throws.
					var oldDonationList = oldDonations.ToList();
					var oldRecurList = oldRecurs.ToList();
					var currentDonationList = currentDonations.ToList();
					var currentRecurList = currentRecurs.ToList();

					List<Galsanex.Common.Lib.Charts.BarChartSeries> series = new List<Galsanex.Common.Lib.Charts.BarChartSeries>();
					List<Galsanex.Common.Lib.Charts.BarChartCategory> categories = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();

					var oldCampaignTitle = previousCampaign.Title;
					var currentCampaignTitle = currentCampaign.Title;

					// Category IDs 0 and 1 set the bar order, and the final OrderBy on ID keeps
					// previous before current.
					var previousCategory = new Galsanex.Common.Lib.Charts.BarChartCategory();
					previousCategory.Title = oldCampaignTitle;
					previousCategory.ID = 0;
					categories.Add(previousCategory);

					var currentCategory = new Galsanex.Common.Lib.Charts.BarChartCategory();
					currentCategory.Title = currentCampaignTitle;
					currentCategory.ID = 1;
					categories.Add(currentCategory);


					var previousSeries = new Galsanex.Common.Lib.Charts.BarChartSeries();
					previousSeries.Title = oldCampaignTitle;
					previousSeries.Data = new List<Galsanex.Common.Lib.Charts.BarChartData>();

					decimal pastGifts = 0;
					decimal pastPledges = 0;
					decimal pastRecurs = 0;
					// Both branches sum gifts and pledges the same way, and the setting only
					// decides whether recurring projections are added. A sum over nullable
					// decimals is 0 for an empty set, so the cast never sees null.
					if (Galsanex.Platform.Application.ClientSettings.ProjectedRecurs.GetValue())
					{
						// Gift and Recur Gift count as gifts, and Open Pledge and Completed Pledge
						// as pledges; any other type is left out. Both window bounds are
						// inclusive.
						pastGifts = (decimal)oldDonationList.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && DateTime.Parse(x.DonatedOn) >= previous_campaign_start_date && DateTime.Parse(x.DonatedOn) <= previous_campaign_to_today).Select(x => (decimal?)x.Amount).Sum();
						pastPledges = (decimal)oldDonationList.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && DateTime.Parse(x.DonatedOn) >= previous_campaign_start_date && DateTime.Parse(x.DonatedOn) <= previous_campaign_to_today).Select(x => (decimal?)x.Amount).Sum();
						// A recurring template counts only when it is neither canceled nor expired
						// and was created on or before the window end. There is no lower bound, so
						// a template created before the window start still counts.
						pastRecurs = (decimal)oldRecurList.Where(x => string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate) && x.DonatedOn <= previous_campaign_to_today).Select(x => (decimal?)x.TotalProjected).Sum();
					}
					else
					{
						pastGifts = (decimal)oldDonationList.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && DateTime.Parse(x.DonatedOn) >= previous_campaign_start_date && DateTime.Parse(x.DonatedOn) <= previous_campaign_to_today).Select(x => (decimal?)x.Amount).Sum();
						pastPledges = (decimal)oldDonationList.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && DateTime.Parse(x.DonatedOn) >= previous_campaign_start_date && DateTime.Parse(x.DonatedOn) <= previous_campaign_to_today).Select(x => (decimal?)x.Amount).Sum();
					}

					decimal pastTotal = pastGifts + pastPledges + pastRecurs;
					// Decimal.ToInt32 truncates toward zero, so 1234.99 becomes 1234. It throws
					// OverflowException outside the int range.
					int pastTotalInt = Decimal.ToInt32(pastTotal);
					// DateTimeInTicks carries the bar index here, 0 for previous, which matches
					// the category ID.
					previousSeries.Data.Add(new Galsanex.Common.Lib.Charts.BarChartData() { DateTimeInTicks = 0, Value = pastTotalInt });
					series.Add(previousSeries);

					var currentSeries = new Galsanex.Common.Lib.Charts.BarChartSeries();
					currentSeries.Title = currentCampaignTitle;
					currentSeries.Data = new List<Galsanex.Common.Lib.Charts.BarChartData>();

					decimal presentGifts = 0;
					decimal presentPledges = 0;
					decimal presentRecurs = 0;
					if (Galsanex.Platform.Application.ClientSettings.ProjectedRecurs.GetValue())
					{
						// The current window runs from the campaign's parsed begin date to the
						// present moment, time of day included.
						presentGifts = (decimal)currentDonationList.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && DateTime.Parse(x.DonatedOn) >= current_campaign_start_date && DateTime.Parse(x.DonatedOn) <= today).Select(x => (decimal?)x.Amount).Sum();
						presentPledges = (decimal)currentDonationList.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && DateTime.Parse(x.DonatedOn) >= current_campaign_start_date && DateTime.Parse(x.DonatedOn) <= today).Select(x => (decimal?)x.Amount).Sum();
						presentRecurs = (decimal)currentRecurList.Where(x => string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate) && x.DonatedOn <= today).Select(x => (decimal?)x.TotalProjected).Sum();
					}
					else
					{
						presentGifts = (decimal)currentDonationList.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && DateTime.Parse(x.DonatedOn) >= current_campaign_start_date && DateTime.Parse(x.DonatedOn) <= today).Select(x => (decimal?)x.Amount).Sum();
						presentPledges = (decimal)currentDonationList.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && DateTime.Parse(x.DonatedOn) >= current_campaign_start_date && DateTime.Parse(x.DonatedOn) <= today).Select(x => (decimal?)x.Amount).Sum();
					}


					decimal presentTotal = presentGifts + presentPledges + presentRecurs;
					int presentTotalInt = Decimal.ToInt32(presentTotal);
					// Index 1 matches the current category's ID.
					currentSeries.Data.Add(new Galsanex.Common.Lib.Charts.BarChartData() { DateTimeInTicks = 1, Value = presentTotalInt });
					series.Add(currentSeries);

					ret = new Chart.Full()
					{
						Categories = categories.OrderBy(x => x.ID).ToList(),
						Data = series
					};

				}

				return ret;
			}

		}
	}

}
