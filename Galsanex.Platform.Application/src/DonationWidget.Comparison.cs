/*
 * Builds bar-chart series for a donation dashboard from pCampaignDonationPages. Each method opens
 * and disposes its own PlatformDataContext, so the methods share no state and can be called in any
 * order. Rows split into gifts (DonationType "Gift" or "Recur Gift") and pledges ("Open Pledge" or
 * "Completed Pledge"), and other types add nothing to any total. Totals are summed in memory after
 * the query results are materialized. Each BarChartCategory's Order fixes its bar position and its
 * Category groups bars, and the last method nests BarChartSubCategory children so two campaign
 * windows can be compared side by side.
 */
namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.Linq;
	using System.Data;
	using System.Linq.Expressions;
	using Galsanex.Platform.Application.Data;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Charts;
	using Galsanex.Common.Lib.Security;
	using System.Data.SqlClient;
	using Microsoft.VisualBasic;
	using System.Web.UI.WebControls;

	public partial class DonationWidget
	{
		public static partial class App
        {
			#region Comparison
			/// <summary>
			/// Returns three bars in the "Gifts" category: the sum of gift amounts, the sum of
			/// requested pledge amounts, and the sum paid on pledges, over the rows read from
			/// pCampaignDonationPages.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForPLedgesVersusGifts(DateTime campaignbegindate, DateTime campaignenddate)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					// Each row fills at most one kind of figure. A Gift of 100 gives Amount 100
					// with both pledge fields null, and an Open Pledge of 500 with 200 Paid gives
					// PledgeAmount 500 and PledgePaid 200 with Amount null. Any other DonationType
					// leaves all three null. ToList fetches the rows once so the three sums below
					// run over the same list.
					var results = ctx.pCampaignDonationPages.Select(x => new
					{
						Amount = x.DonationType == "Gift" || x.DonationType == "Recur Gift" ? x.Amount as decimal? : null,
						PledgeAmount = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Amount as decimal? : null,
						PledgePaid = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Paid as decimal? : null
					}).ToList();

					// Seeded from the current clock, so the colors drawn below can vary from call
					// to call.
					Random r = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

					// Palette the bar colors are drawn from; each entry is the Value string of a
					// named Color.
					string[] colors = { Galsanex.Common.Lib.Colors.Color.OrangeHotSpot.Value,
										Galsanex.Common.Lib.Colors.Color.GoldenEarth.Value,
										Galsanex.Common.Lib.Colors.Color.AppleGreen.Value,
										Galsanex.Common.Lib.Colors.Color.PoggersBlue.Value,
										Galsanex.Common.Lib.Colors.Color.ContrastPurple.Value};

					List<string> used_color = new List<string>();

					var bar_charts = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();
                    // Sum over decimal? skips nulls and returns 0 when nothing matches, so an
                    // empty table yields a 0 bar and the cast to double always gets a value.
                    bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Gifts Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Category = "Gifts", Data = (double)results.Where(x => x.Amount.HasValue).Sum(x => x.Amount) });
                    bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Pledges Requested", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Category = "Gifts", Data = (double)results.Where(x => x.PledgeAmount.HasValue).Sum(x => x.PledgeAmount) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory(){Title = "Pledges Paid",Color=used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length-1)].ToString(), Order=2, Category = "Gifts", Data = (double)results.Where(x => x.PledgePaid.HasValue).Sum(x => x.PledgePaid)});

					return bar_charts;
				}
			}
			/// <summary>
			/// Returns three "Pledge Balances" bars: unpaid overdue, unpaid not yet due, and total
			/// projected left, summed over rows that are neither canceled nor expired.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForPledgeBalances(DateTime campaignbegindate, DateTime campaignenddate)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					// The cancel and expiry test runs in the database, so canceled or expired rows
					// are never fetched. Each balance is read as decimal?, so a null column adds
					// nothing to the sums below.
					var results = ctx.pCampaignDonationPages.Where(x=>string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate)).Select(x => new
					{
						UnpaidOverdue = x.UnpaidOverdue as decimal?,
						UnpaidFuture = x.UnpaidFuture as decimal?,
						TotalLeft = x.TotalProjectedLeft as decimal?
					}).ToList();

					Random r = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

					string[] colors = { Galsanex.Common.Lib.Colors.Color.OrangeHotSpot.Value,
										Galsanex.Common.Lib.Colors.Color.GoldenEarth.Value,
										Galsanex.Common.Lib.Colors.Color.AppleGreen.Value,
										Galsanex.Common.Lib.Colors.Color.PoggersBlue.Value,
										Galsanex.Common.Lib.Colors.Color.ContrastPurple.Value };

					List<string> used_color = new List<string>();

					var bar_charts = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();

					// Order 0, 1 and 2 place the bars as overdue, not yet due, then total left.
					// With no active rows, every bar is 0.
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Unpaid & Overdue", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Category = "Pledge Balances", Data = (double)results.Where(x => x.UnpaidOverdue.HasValue).Sum(x => x.UnpaidOverdue) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Unpaid & Not Yet Due", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Category = "Pledge Balances", Data = (double)results.Where(x => x.UnpaidFuture.HasValue).Sum(x => x.UnpaidFuture) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory(){Title = "Total Balance Left", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length-1)].ToString(), Order=2, Category = "Pledge Balances", Data = (double)results.Where(x => x.TotalLeft.HasValue).Sum(x => x.TotalLeft)});

					return bar_charts;
				}
			}

			/// <summary>
			/// Returns gift totals under Category "Gifts" and the requested and paid pledge totals
			/// under Category "Pledges", using the same gift and pledge split as
			/// GetChartsForPLedgesVersusGifts.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForGiftsPerformance(DateTime campaignbegindate, DateTime campaignenddate)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					// Gift rows fill Amount, pledge rows fill PledgeAmount and PledgePaid, and all
					// other rows contribute nothing.
					var results = ctx.pCampaignDonationPages.Select(x => new
					{
						Amount = x.DonationType == "Gift" || x.DonationType == "Recur Gift" ? x.Amount as decimal? : null,
						PledgeAmount = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Amount as decimal? : null,
						PledgePaid = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Paid as decimal? : null
					}).ToList();

					Random r = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

					string[] colors = { Galsanex.Common.Lib.Colors.Color.OrangeHotSpot.Value,
										Galsanex.Common.Lib.Colors.Color.GoldenEarth.Value,
										Galsanex.Common.Lib.Colors.Color.AppleGreen.Value,
										Galsanex.Common.Lib.Colors.Color.PoggersBlue.Value,
										Galsanex.Common.Lib.Colors.Color.ContrastPurple.Value
					};

					List<string> used_color = new List<string>();

					var bar_charts = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();
					// The gift bar's Category differs from the two pledge bars, so the three bars
					// fall into two groups rather than one.
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Gifts Requested", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Category = "Gifts", Data = (double)results.Where(x => x.Amount.HasValue).Sum(x => x.Amount) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Pledges Requested", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Category = "Pledges", Data = (double)results.Where(x => x.PledgeAmount.HasValue).Sum(x => x.PledgeAmount) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Pledges Paid", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order=2, Category="Pledges",Data = (double)results.Where(x => x.PledgePaid.HasValue).Sum(x => x.PledgePaid) });

					return bar_charts;
				}
			}

			/// <summary>
			/// Yields the same three pledge-balance bars as GetChartsForPledgeBalances, read from
			/// the same columns under the same cancel and expiry filter.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForPastPledgePerformance(DateTime campaignbegindate, DateTime campaignenddate)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					var results = ctx.pCampaignDonationPages.Where(x=>string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate)).Select(x => new
					{
						UnpaidOverdue = x.UnpaidOverdue as decimal?,
						UnpaidNotYetDue = x.UnpaidFuture as decimal?,
						TotalLeft = x.TotalProjectedLeft as decimal?
					}).ToList();

					Random r = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

					string[] colors = { Galsanex.Common.Lib.Colors.Color.OrangeHotSpot.Value,
										Galsanex.Common.Lib.Colors.Color.GoldenEarth.Value,
										Galsanex.Common.Lib.Colors.Color.AppleGreen.Value,
										Galsanex.Common.Lib.Colors.Color.PoggersBlue.Value,
										Galsanex.Common.Lib.Colors.Color.ContrastPurple.Value 
					};

					List<string> used_color = new List<string>();

					var bar_charts = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();

					// Each total sums the non-null balances of active rows; a row with a null
					// balance still counts toward the other two bars.
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Unpaid & Overdue", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Category = "Pledge Balances", Data = (double)results.Where(x => x.UnpaidOverdue.HasValue).Sum(x => x.UnpaidOverdue) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Unpaid & Not Yet Due", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Category = "Pledge Balances", Data = (double)results.Where(x => x.UnpaidNotYetDue.HasValue).Sum(x => x.UnpaidNotYetDue) });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Total Balance Left", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(),Order=2, Category = "Pledge Balances", Data = (double)results.Where(x => x.TotalLeft.HasValue).Sum(x => x.TotalLeft) });

					return bar_charts;
				}
			}

			/// <summary>
			/// Builds two bars per month range returned by WidgetDashboards_GetMonthRanges for the
			/// two dates: the gift total and the pledge total for rows dated inside that month.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForMonthlyTotals(DateTime campaignbegindate, DateTime campaignenddate)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					// Each entry supplies month, the start of its window, and month_name, which
					// becomes the bar Category so a month's two bars group together.
					var months = ctx.WidgetDashboards_GetMonthRanges(campaignbegindate,campaignenddate).ToList();

					// The list starts with this query's rows, which set only Color and Outline
					// from dbo.static_colors. The monthly bars are appended after them and set no
					// Color of their own.
					var bar_charts = ctx.ExecuteQuery<Galsanex.Common.Lib.Charts.BarChartCategory>("SELECT dbo.static_colors('var(--tw-stat-col-1)') As Color, dbo.static_colors('var(--tw-stat-col-1)') As Outline").ToList();

					// DonatedOn is still a string here; it is parsed in memory inside the loop
					// below.
					var results = ctx.pCampaignDonationPages.Select(x => new
					{
						DonatedOn = x.DonatedOn,
						DonationType = x.DonationType,
						Amount = x.Amount
					}).ToList();

					foreach(var month in months)
					{
						// Inclusive window from month.month up to one day before the same day of
						// the next month. A window starting on day 1 of a 30-day month ends on day
						// 30.
						var end_of_month = month.month.AddMonths(1).AddDays(-1);
						// The DonationType test comes first, so DateTime.Parse runs only on gift
						// rows here and on pledge rows on the next line. Parse uses the current
						// culture and throws on a DonatedOn it cannot read. Both ends of the
						// window are inclusive.
						var gifts = results.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && DateTime.Parse(x.DonatedOn) >= month.month && DateTime.Parse(x.DonatedOn) <= end_of_month).Sum(x => x.Amount as decimal?);
						var pledge = results.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && DateTime.Parse(x.DonatedOn) >= month.month && DateTime.Parse(x.DonatedOn) <= end_of_month).Sum(x => x.Amount as decimal?);

						// A month with no matching rows gets a 0 bar. Order places the gifts bar
						// before the pledges bar within each month.
						bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Total Gifts", Order = 0, Category = month.month_name, Data = (double)(gifts == null ? 0 : gifts) });
						bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Total Pledges", Order = 1, Category = month.month_name, Data = (double)(pledge == null ? 0 : pledge) });
					}

					// OrderBy is stable, so entries with equal ID keep their insertion order: the
					// query rows first, then each month's gifts bar followed by its pledges bar.
					return bar_charts.OrderBy(x => x.ID).ToList();
				}
			}

			/// <summary>
			/// Returns three "Last Year to Date" bars: gifts and pledge payments dated from
			/// campaignbegindate through lastest_last_year_date_range, and TotalProjected of active
			/// rows dated on or before last_year_end_date.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForAmountsReceivedAndProjectedSinceBeginDateToLastYear(DateTime campaignbegindate, DateTime campaignenddate, DateTime last_year_end_date, DateTime lastest_last_year_date_range)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					// Keeps DonatedOn and DonationType beside the split amounts so the date
					// windows below can be applied in memory.
					var results = ctx.pCampaignDonationPages.Select(x => new
					{
						Amount = x.DonationType == "Gift" || x.DonationType == "Recur Gift" ? x.Amount as decimal? : null,
						PledgeAmount = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Amount as decimal? : null,
						PledgePaid = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Paid as decimal? : null,
						x.DonatedOn,
						x.DonationType
					}).ToList();

					// This filter runs in the database: rows not canceled or expired whose
					// DonatedOn, converted to a date, is on or before last_year_end_date, of any
					// DonationType.
					var results_pledges = ctx.pCampaignDonationPages.Where(x=>string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate) && Convert.ToDateTime(x.DonatedOn) <= last_year_end_date).Select(x => new
					{
						x.TotalProjected
					}).ToList();

					Random r = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

					string[] colors = { Galsanex.Common.Lib.Colors.Color.OrangeHotSpot.Value,
										Galsanex.Common.Lib.Colors.Color.GoldenEarth.Value,
										Galsanex.Common.Lib.Colors.Color.AppleGreen.Value,
										Galsanex.Common.Lib.Colors.Color.PoggersBlue.Value,
										Galsanex.Common.Lib.Colors.Color.ContrastPurple.Value
					};

					List<string> used_color = new List<string>();

					// These are deferred queries over the fetched list. Each is enumerated only
					// when its Sum runs below, and the date is parsed only for rows that pass the
					// DonationType test.
					var results_filtered = results.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && System.DateTime.Parse(x.DonatedOn) >= campaignbegindate && System.DateTime.Parse(x.DonatedOn) <= lastest_last_year_date_range);
					var results_pledges_filtered = results.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && System.DateTime.Parse(x.DonatedOn) >= campaignbegindate && System.DateTime.Parse(x.DonatedOn) <= lastest_last_year_date_range);
					var results_pledges_balances_filtered = results_pledges.Where(x => x.TotalProjected.HasValue);
					// A window with no matching rows gives 0 for that figure, since the nullable
					// Sum never returns null.
					double total_amount_received = (double)results_filtered.Where(x=>x.Amount.HasValue).Sum(x=>x.Amount);
					double total_pledges_received = (double)results_pledges_filtered.Where(x => x.PledgePaid.HasValue).Sum(x => x.PledgePaid);
					double total_pledges_remaining = (double)results_pledges_balances_filtered.Where(x => x.TotalProjected.HasValue).Sum(x => x.TotalProjected);

					var bar_charts = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();
					// All three bars share Category "Last Year to Date" and are ordered gifts
					// received, pledges paid, then projected balance.
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Amounts Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Category = "Last Year to Date",Data = total_amount_received });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Pledges Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Category = "Last Year to Date", Data = total_pledges_received });
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Future Pledges Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 2, Category = "Last Year to Date", Data = total_pledges_remaining });

					return bar_charts;
				}
			}
			/// <summary>
			/// Returns two parent bars, "Last Year to Same Day" and "This Year to Date", each
			/// holding the same three sub-bars so the previous campaign window can be read against
			/// the current one.
			/// </summary>
			public static List<Galsanex.Common.Lib.Charts.BarChartCategory> GetChartsForAmountsReceivedAndProjectedSinceCampaignStartDateToLastYear(DateTime previous_campaign_start_date, DateTime current_campaign_start_date, DateTime today, DateTime previous_campaign_to_today)
			{
				using (var ctx = new PlatformDataContext(Connection.GetConnectionString()))
				{
					var results = ctx.pCampaignDonationPages.Select(x => new
					{
						Amount = x.DonationType == "Gift" || x.DonationType == "Recur Gift" ? x.Amount as decimal? : null,
						PledgeAmount = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Amount as decimal? : null,
						PledgePaid = x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge" ? x.Paid as decimal? : null,
						x.DonatedOn,
						x.DonationType
					}).ToList();

					// Projected totals include every row that is not canceled or expired and is
					// dated on or before previous_campaign_to_today (this year's, below, on or
					// before today), whatever its DonationType.
					var results_pledges = ctx.pCampaignDonationPages.Where(x=>string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate) && Convert.ToDateTime(x.DonatedOn) <= previous_campaign_to_today).Select(x => new
					{
						x.TotalProjected
					}).ToList();

					Random r = new Random(DateTime.Now.Millisecond + DateTime.Now.Second);

					string[] colors = { Galsanex.Common.Lib.Colors.Color.OrangeHotSpot.Value,
										Galsanex.Common.Lib.Colors.Color.GoldenEarth.Value,
										Galsanex.Common.Lib.Colors.Color.AppleGreen.Value,
										Galsanex.Common.Lib.Colors.Color.PoggersBlue.Value,
										Galsanex.Common.Lib.Colors.Color.ContrastPurple.Value
					};

					List<string> used_color = new List<string>();

					// Previous window: previous_campaign_start_date through
					// previous_campaign_to_today, both ends inclusive.
					var results_filtered = results.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && System.DateTime.Parse(x.DonatedOn) >= previous_campaign_start_date && System.DateTime.Parse(x.DonatedOn) <= previous_campaign_to_today);
					var results_pledges_filtered = results.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && System.DateTime.Parse(x.DonatedOn) >= previous_campaign_start_date && System.DateTime.Parse(x.DonatedOn) <= previous_campaign_to_today);
					var results_pledges_balances_filtered = results_pledges.Where(x => x.TotalProjected.HasValue);

					// Current window: current_campaign_start_date through today, inclusive. Gift
					// and pledge figures for both windows come from the single list fetched above.
					var results_amount_this_campaign = results.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && System.DateTime.Parse(x.DonatedOn) >= current_campaign_start_date && System.DateTime.Parse(x.DonatedOn) <= today);
					var results_pledges_amt_this_campaign = results.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && System.DateTime.Parse(x.DonatedOn) >= current_campaign_start_date && System.DateTime.Parse(x.DonatedOn) <= today);
					// The cancel, expiry and date filter runs in the database; ToList comes before
					// the HasValue test, so that test runs in memory.
					var results_pledges_bal_this_campaign = ctx.pCampaignDonationPages.Where(x=>string.IsNullOrEmpty(x.CanceledDate) && string.IsNullOrEmpty(x.ExpiredDate) && Convert.ToDateTime(x.DonatedOn) <= today).Select(x => new
					{
						x.TotalProjected
					}).ToList().Where(x => x.TotalProjected.HasValue);

					// Gift rows of 100 and 50 in the previous window and one of 30 in the current
					// window give total_amount_received 150 and aqm_total_amount_to_date 30. A row
					// dated inside both windows counts in both.
					double total_amount_received = (double)results_filtered.Where(x => x.Amount.HasValue).Sum(x => x.Amount);
					double total_pledges_received = (double)results_pledges_filtered.Where(x => x.PledgePaid.HasValue).Sum(x => x.PledgePaid);
					double total_pledges_remaining = (double)results_pledges_balances_filtered.Where(x => x.TotalProjected.HasValue).Sum(x => x.TotalProjected);

					double aqm_total_amount_to_date = (double)results_amount_this_campaign.Where(x => x.Amount.HasValue).Sum(x => x.Amount);
					double aqm_total_pledges_to_date = (double)results_pledges_amt_this_campaign.Where(x => x.PledgePaid.HasValue).Sum(x => x.PledgePaid);
					double aqm_total_pledge_balances_to_date = (double)results_pledges_bal_this_campaign.Where(x => x.TotalProjected.HasValue).Sum(x => x.TotalProjected);

					var bar_charts = new List<Galsanex.Common.Lib.Charts.BarChartCategory>();
					var bar_chart_subcategories = new List<BarChartSubCategory>();
					// Color and Outline are drawn separately, so a sub-bar's fill and outline can
					// differ.
					bar_chart_subcategories.Add(new BarChartSubCategory() { Title = "Amounts Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Outline = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Data = total_amount_received });
					bar_chart_subcategories.Add(new BarChartSubCategory() { Title = "Pledges Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Outline = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Data = total_pledges_received });
					bar_chart_subcategories.Add(new BarChartSubCategory() { Title = "Future Pledges Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 2, Outline = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Data = total_pledges_remaining });
					// The parent entry sets no Data; its figures are carried in Children.
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "Last Year to Same Day", Order = 0, Category = "Last Year to Same Day", Children = bar_chart_subcategories });

					var ba_chart_subcategories_cat2 = new List<BarChartSubCategory>();
					// Uses the same titles and Order values as the first group, so matching
					// sub-bars line up across the two groups.
					ba_chart_subcategories_cat2.Add(new BarChartSubCategory() { Title = "Amounts Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 0, Outline = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Data = aqm_total_amount_to_date });
					ba_chart_subcategories_cat2.Add(new BarChartSubCategory() { Title = "Pledges Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 1, Outline = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Data = aqm_total_pledges_to_date });
					ba_chart_subcategories_cat2.Add(new BarChartSubCategory() { Title = "Future Pledges Received", Color = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Order = 2, Outline = used_color.Count > 0 ? colors.First(x => !used_color.Contains(x)) : colors[r.Next() % (colors.Length - 1)].ToString(), Data = aqm_total_pledge_balances_to_date });
					// Order 1 places the current window after the previous one.
					bar_charts.Add(new Galsanex.Common.Lib.Charts.BarChartCategory() { Title = "This Year to Date", Order = 1, Category = "This Year to Date", Children = ba_chart_subcategories_cat2 });


					return bar_charts;
				}
			}
			#endregion
		}
	}
}
