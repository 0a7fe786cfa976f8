/*
 * Builds a bar chart of one donation campaign's totals, with one category and one series per
 * monthly step from the campaign's begin date to its end date. It loads the campaign's donations
 * once, then sums each step's gifts and pledges in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Galsanex.Common.Lib.Charts;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;



namespace Galsanex.Platform.Application
{
    public partial class DonationWidget
    {
        public static partial class App
        {

			/// <summary>
			/// Returns null for an empty campaign ID instead of querying.
			/// </summary>
			public static Chart.Full GetDonationMonthByMonthByCampaign(Guid DonationCampaignID)
			{
				if (DonationCampaignID == Guid.Empty)
				{
					return null;
				}

				using (var data = new PlatformDataContext(Connection.GetConnectionString()))
				{
					DonationCampaign dc = DonationCampaign.App.Get(DonationCampaignID);

					// Both dates are stored as strings, so a bad value makes DateTime.Parse throw.
					DateTime start_date = DateTime.Parse(dc.BeginDate);
					DateTime end_date = DateTime.Parse(dc.EndDate);
					List<DateTime> months = new List<DateTime>();
					// Steps keep the begin date's day: begin Jan 15 and end Mar 10 give Jan 15 and
					// Feb 15, since Mar 15 is past the end.
					for (DateTime i = start_date; i<=end_date; i = i.AddMonths(1))
					{
						months.Add(i);
					}
					// The list is never null, so this fires only when the end date is before the
					// begin date.
					if(months == null || months.Count == 0) { throw new Exception("The Donation Campaign you selected has no date range. Please go to the Donation Campaign settings and enter a begin and end date."); }

					//Lets not do this in linq, so long dates are causing it to die.

					var donations = (from d in data.tw_Donations where d.DonationCampaignID == DonationCampaignID select new { DonatedOn = d.DonatedOn, DonationType = d.DonationType, Amount = d.Amount}).ToList();

					List<BarChartSeries> data_sources = new List<BarChartSeries>();
					List<BarChartCategory> categories = new List<BarChartCategory>();
					int m = 0;
					foreach(var month in months)
					{
						BarChartCategory cat = new BarChartCategory();
						cat.Title = month.ToString("MMM");
						cat.ID = m;
						categories.Add(cat);

						BarChartSeries series = new BarChartSeries();
						series.Title = month.ToString("MMM");
						series.Data = new List<BarChartData>();

						// One tick before the next step, so a donation falls in just one bucket.
						var end_of_month = month.AddMonths(1).AddTicks(-1);

						// Other donation types are left out, and the nullable sum turns no matches
						// into 0.
						decimal gifts = donations.Where(x => (x.DonationType == "Gift" || x.DonationType == "Recur Gift") && DateTime.Parse(x.DonatedOn) >= month && DateTime.Parse(x.DonatedOn) <= end_of_month).Select(x => (decimal?)x.Amount).Sum() ?? 0;
						decimal pledges = donations.Where(x => (x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge") && DateTime.Parse(x.DonatedOn) >= month && DateTime.Parse(x.DonatedOn) <= end_of_month).Select(x => (decimal?)x.Amount).Sum() ?? 0;

						decimal all = gifts + pledges;

						// decimal.ToInt32 drops cents toward zero and throws OverflowException if
						// the total is too big for an int.
						int v = decimal.ToInt32(all);

						// DateTimeInTicks holds the month index m, matching the category ID, not
						// real ticks.
						series.Data.Add(new BarChartData { DateTimeInTicks = m, Value = v });

						data_sources.Add(series);

						m++;
					}

					var chart = new Chart.Full { Categories = categories.OrderBy(x => x.ID).ToList(), Data = data_sources };

					return chart;
				}
			}

		}
    }
}
