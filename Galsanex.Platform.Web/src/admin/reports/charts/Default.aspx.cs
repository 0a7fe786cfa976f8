/*
 * Draws a bar chart described by a ticket. On the first load the ticket's parameters are redeemed
 * and then decide between two paths. Dashboard widgets build donation campaign charts, month by
 * month or year over year. Other pages load a stored chart by its ID. Both paths turn each data
 * set into a DevExpress bar series whose points are labelled by a matching category.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;

using Galsanex.Platform.Application;
using Galsanex.Common.Lib.Tickets;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Charts;


namespace Galsanex.Platform.Web.admin.reports.charts
{
    public partial class Default : System.Web.UI.Page
    {

        public void Page_Load(object sender, EventArgs e)
        {
            // Everything is set up on the first request only; a postback relies on the chart state
            // the control already holds.
            if (!Page.IsPostBack)
            {
                //Redeem the ticket
                var ticket = Request["ticket"];
                // A missing or malformed ticket query value makes the Guid constructor throw, so
                // the page fails before anything is drawn.
                var ticketid = new Guid(ticket);

                var prms = TicketOffice.Redeem(ticketid, false, true);
                var isDashboardWidget = prms.GetValueOr<bool>("IsDashboardWidget", false);
                
                //some charts which are just plain bar charts are straight from the bar chart
                //while others are specific to the donation widget and need to be built off of their own logic

                //some logic of this class will determine if our chart will be from the database or specific to the donation widget

                var barChartWidgetType = prms.GetValueOr<string>("BarChartWidgetType", "");

                // The doubled braces are escapes in string.Format, so the client receives a plain
                // JavaScript function that sets every crosshair label to one font size; for
                // example ChartTooltipFontSize 14 gives fontSize = 14, and 10 is used when the
                // parameter is absent.
                chartViewer.ClientSideEvents.CustomDrawCrosshair = string.Format("function(s, e) {{for (var i=0; i<e.crosshairElements.length; i++) {{e.crosshairElements[i].LabelElement.font.fontSize = {0};  }}}}", prms.GetValueOr<int>("ChartTooltipFontSize", 10));

                if (isDashboardWidget == true)
                {
                    // Widgets default to 400 by 192 and the full page path defaults to 800 by 500;
                    // Unit built from an int is a pixel size.
                    chartViewer.Width = new Unit(prms.GetValueOr<int>("ChartWidth", 400));
                    chartViewer.Height = new Unit(prms.GetValueOr<int>("ChartHeight", 192));
                    chartViewer.SeriesSorting = SortingMode.Ascending;
                    chartViewer.EnableClientSideAPI = true;

                    var donationCampaignID = prms.GetValueOr<Guid>("DonationCampaignID", Guid.Empty);
                    // Series are built only when the campaign ID string differs from the literal
                    // here and a widget type was given; otherwise the chart gets no series and its
                    // legend setting is left unchanged.
                    if (donationCampaignID.ToString() != "00000000-0000-0000-0000-000000000000" && !string.IsNullOrEmpty(barChartWidgetType))
                    {
                        // The chart starts as an empty object, and it stays that way when the
                        // widget type matches neither branch or a year over year request has no
                        // previous campaign.
                        var barChartData = new Galsanex.Platform.Application.Chart.Full();

                        if (barChartWidgetType == "MonthByMonth")
                        {
                            barChartData = Galsanex.Platform.Application.DonationWidget.App.GetDonationMonthByMonthByCampaign(donationCampaignID);
                        }
                        else if (barChartWidgetType == "YearOverYear")
                        {
                            // Year over year needs a second campaign, and it is compared against
                            // the same literal as the current campaign.
                            var prevDonationCampaignID = prms.GetValueOr<Guid>("PreviousDonationCampaignID", Guid.Empty);
                            if (prevDonationCampaignID.ToString() != "00000000-0000-0000-0000-000000000000")
                            {
                                barChartData = Galsanex.Platform.Application.DonationWidget.App.GetDonationYearOverYearByCampaign(donationCampaignID, prevDonationCampaignID);
                            }
                        }

                        if (barChartData.Categories != null || barChartData.Data != null)
                        {
                            var categories = barChartData.Categories;

                            foreach (var data in barChartData.Data)
                            {
                                Series series = new Series(data.Title, ViewType.Bar);
                                // A qualitative scale treats each argument as a separate label
                                // rather than a number or date, so the category titles show in the
                                // order the points are given.
                                series.ArgumentScaleType = ScaleType.Qualitative;

                                foreach (var x in data.Data)
                                {
                                    // A point's DateTimeInTicks is matched against category IDs to
                                    // find its label; for example a point whose ticks equal the ID
                                    // of the category titled "Jan" is labelled "Jan", and a point
                                    // with no matching category gets a null argument.
                                    string argument = categories.Where(x0 => x0.ID == x.DateTimeInTicks).Select(x0 => x0.Title).FirstOrDefault();
                                    // Values are converted to double because SeriesPoint takes its
                                    // values as a double array.
                                    series.Points.Add(new SeriesPoint(argument , new double[] { Convert.ToDouble(x.Value) }));
                                }
                                chartViewer.Series.Add(series);
                            }
                        }
                    
                    
                    // Widgets always hide the legend, while the full page path reads ShowLegend.
                    chartViewer.Legend.Visibility = DevExpress.Utils.DefaultBoolean.False;
                }
                    
                    
                }
                else //its not the dashborad so the width and height are pages available
                {
                    var chartID = prms.GetValueOr<Guid?>("ChartID", null);
                    // The full page path cannot run without a stored chart, so a missing ChartID
                    // stops the request with an exception.
                    if (!chartID.HasValue) throw new Exception("A ChartID was not provided!");

                    chartViewer.Width = new Unit(prms.GetValueOr<int>("ChartWidth", 800));
                    chartViewer.Height = new Unit(prms.GetValueOr<int>("ChartHeight", 500));

                    chartViewer.SeriesSorting = SortingMode.Ascending;
                    chartViewer.EnableClientSideAPI = true;
                    chartViewer.Legend.Visibility = prms.GetValueOr<bool>("ShowLegend", false) == true ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;

                    // The chart definition and its data come back in one object, and its
                    // Categories and Data feed the same point building loop as the widget path.
                    var barChartData = Galsanex.Platform.Application.Chart.App.GetFullWithData(chartID.Value);
                    var categories = barChartData.Categories;

                    foreach (var data in barChartData.Data)
                    {
                        Series series = new Series(data.Title, ViewType.Bar);
                        series.ArgumentScaleType = ScaleType.Qualitative;

                        foreach (var x in data.Data)
                        {
                            string argument = categories.Where(x0 => x0.ID == x.DateTimeInTicks).Select(x0 => x0.Title).FirstOrDefault();
                            series.Points.Add(new SeriesPoint(argument, new double[] { Convert.ToDouble(x.Value) }));
                        }
                        chartViewer.Series.Add(series);
                    }
                }
                
            }

        }
    }
}
