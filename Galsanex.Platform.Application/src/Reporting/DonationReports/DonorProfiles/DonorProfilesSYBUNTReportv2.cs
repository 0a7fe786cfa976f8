/*
 * Defines the donor profile SYBUNT report on top of the comparison-by-donor-profile base report.
 * It plugs in its own data source, instructions text, launch grid view and export, and builds its
 * parameter list in the constructor. The Instructions getter works out the current fiscal and
 * calendar year ranges from the client fiscal-year setting and the clock, so the text changes with
 * the date it is read. Each map property starts from the base class's map and adds or overwrites
 * entries keyed by parameter names declared in Init, so those keys must stay in step with the
 * names there.
 */
using DevExpress.XtraReports.Parameters;
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;

namespace Galsanex.Platform.Application.Reporting.DonationReports.DonorProfiles
{
    public class DonorProfilesSYBUNTReportv2 : AdvancedQueryComparisonByDonorProfileReportv2
    {
        /// <summary>
        /// Supplies the concrete data source to be used with the concrete report.
        /// </summary>
        public override IReportDatasource ReportDatasource {
            get {
                // A new data source instance is created on every read of this property, and
                // nothing is cached.
                return new DonorProfileSYBUNTQueryVersion2();
            }
        }

        /// <summary>
        /// Provides a nice display name for launching the report in the Open Record Center.
        /// </summary>
        public override string NiceReportTitle {
            get {
                return "Donor Profile SYBUNT";
            }
        }

        /// <summary>
        /// Suppies instructions for how to use this report.
        /// </summary>
        public override string Instructions {
            get {
                // The setting is read as a string. When it is null or empty, the fiscal year is
                // taken to start on July 1 of the current year.
                var fiscalYearStart = ClientSettings.FiscalYearStart.GetValue();
                var now = DateTime.Now;
                var thisYear = new DateTime(now.Year, 7, 1);
                if (!string.IsNullOrEmpty(fiscalYearStart))
                {
                    // DateTime.Parse uses the current culture and throws FormatException on text
                    // it can't read. Only the month and day of the parsed date are kept, and its
                    // year is ignored.
                    var fiscalYearStartDate = DateTime.Parse(fiscalYearStart);
                    thisYear = new DateTime(now.Year, fiscalYearStartDate.Month, fiscalYearStartDate.Day);
                }
                var lastYear = new DateTime(now.Year, 1, 1);
                DateTime pastFiscal;
                DateTime pastCalendar;
                // Picks the start of the fiscal year before the current one, so that adding one
                // year below lands on the current fiscal start. With a July 1 start, on Sept 10,
                // 2024 pastFiscal is July 1, 2023. On March 5, 2024 the current fiscal year began
                // July 1, 2023, so pastFiscal is July 1, 2022.
                if (now >= thisYear)
                    pastFiscal = thisYear.AddYears(-1);
                else
                    pastFiscal = thisYear.AddYears(-2);

                // One second before the current fiscal start, which is the last moment of the
                // previous fiscal year. Adding a year gives the last moment of the current one.
                // Tracing Sept 10, 2024 with a July 1 start: this value is June 30, 2024 23:59:59,
                // the from date is July 1, 2024, and the current-year until is June 30, 2025
                // 23:59:59.
                DateTime pastFiscalYearDateUntill = pastFiscal.AddYears(1).AddSeconds(-1);
                var pastFiscalYearDateFrom = pastFiscal.AddYears(1);
                DateTime currYearFiscalYearDateUntil = pastFiscalYearDateUntill.AddYears(1);
                


                // lastYear is January 1 of now's own year, so now is on or after it. pastCalendar
                // then becomes January 1 of the previous year, and the range below runs from
                // January 1 to December 31, 23:59:59, of the current year. In 2024 that is Jan 1,
                // 2024 to Dec 31, 2024.
                if (now >= lastYear)
                    pastCalendar = lastYear.AddYears(-1);
                else
                    pastCalendar = lastYear.AddYears(-2);

                DateTime pastCalendarYearDateUntill = pastCalendar.AddYears(1).AddSeconds(-1);
                var pastCalendarYearDateFrom = pastCalendar.AddYears(1);

                DateTime currYearCalendarDateUntill = pastCalendarYearDateUntill.AddYears(1);
                



                // ToShortDateString formats with the current culture, so the printed ranges follow
                // the machine's regional settings. The time of day carried by the until values is
                // dropped from the text.
                return @"This report returns all donor profiles that contain donations made during a previous year (or set of years) that you specify, but unfortunately NOT THIS (i.e., Current) year. You may select whether the years are determined by Fiscal Year or Calendar Year. The report determines the the current year dates automatically on its own.
                        " + Environment.NewLine + "\"This\" (i.e., Current) FISCAL Year Date Range: " + Environment.NewLine + pastFiscalYearDateFrom.ToShortDateString() + " to " + currYearFiscalYearDateUntil.ToShortDateString()
                        + Environment.NewLine + Environment.NewLine + "\"This\" (i.e., Current) CALENDAR Year Date Range: " + Environment.NewLine + pastCalendarYearDateFrom.ToShortDateString() + " to " + currYearCalendarDateUntill.ToShortDateString()
                        + Environment.NewLine + Environment.NewLine + "NOTE: If you select the option 'Require Consecutive Giving In Years Selected' the report will return only donor profiles of people who gave consecutively each year during the years specified (e.g., if you specify 5 years, the donor must have made at least 5 donations, one for each year selected). If you leave that option unchecked, then the report will return donor profiles of anyone who gave at least once during the years specified (e.g., if you specify 5 years, then the donor is required to have made only 1 donation on any date within that time span).";
            }
        }

        /// <summary>
        /// Supplies the Open Record Center with the custom grid view used for launching this report.
        /// </summary>
        public override Type LaunchGridView {
            get {
                // Only the type is handed back; the Open Record Center creates the view from it.
                return typeof(Views.ReportCustomGridViews.DonationReports.SYBUNTDonorProfileComparisonViewVersion2);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DonorProfilesSYBUNTReportv2() {
            // Parameters have to exist as soon as the report is constructed, so Init runs here
            // rather than on first use.
            Init();
        }

        /// <summary>
        /// Adds report parameters at runtime (must initialize during construction).
        /// </summary>
        public void Init() {
            // Clearing first means a second call to Init rebuilds the list instead of appending
            // duplicate parameters.
            this.Parameters.Clear();
            // Entries keep the order in which they are added. Names beginning with
            // begin_horizontal and end_horizontal come in pairs sharing a suffix, and each pair
            // encloses exactly two entries. These are either two __SEPARATOR headings, or an
            // included/excluded pair such as CampaignID and CampaignIDOpposite. Each heading pair
            // is listed directly before the pair of lists it labels.
            this.Parameters.AddRange(new Parameter[] { 
                new Parameter()
                {
                    // YearStyleChoice, DonatedOnSomeYear and DonatedOnEndYear are the keys the map
                    // properties below use for labels, defaults, pick lists and the radio group.
                    // Renaming one here means renaming it in those maps too.
                    Name="YearStyleChoice",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="DonatedOnSomeYear",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="DonatedOnEndYear",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="RequireConsecutiveGivingInYearsSelected",
                    Type=typeof(bool),
                    Visible=false
                },
                new Parameter()
                {
                    Name="begin_horizontal0000",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Donated to the following (in the year(s) selected above):",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:But unfortunately not to the following (this year):",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal0000",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal0",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="CampaignTemplate",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="CampaignTemplate2",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal0",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal0001",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Campaigns Included (must have donated to at least ONE of selected)",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Campaigns Excluded (must NOT have donated to any selected)",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal0001",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal10",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="CampaignID",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="CampaignIDOpposite",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal10",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal0002",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Funds Included (must have donated to at least ONE of selected)",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Funds Excluded (must NOT have donated to any selected)",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal0002",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal20",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="FundID",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="FundIDOpposite",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal20",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal0003",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Appeals Included (must have donated to at least ONE of selected)",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="__SEPARATOR:Appeals Excluded (must NOT have donated to any selected)",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal0003",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="begin_horizontal30",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="AppealID",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="AppealIDOpposite",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="end_horizontal30",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="DonationType",
                    Type=typeof(string),
                },
                 new Parameter()
                {
                    Name="InKindChoice",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="AnonymousDonationChoice",
                    Type=typeof(string),
                },
                new Parameter()
                {
                    Name="SuperTermID",
                    Type=typeof(string),
                },
                
            });
        }

        public override Dictionary<string, string> PropertyNiceNameMap {
            get {
                // Starts from the base labels and adds or overwrites the three year-related
                // entries by key, leaving every other base label as it was.
                var map = base.PropertyNiceNameMap;
                map["YearStyleChoice"] = "Choose whether to use Fiscal Year or Calendar Year";
                map["DonatedOnSomeYear"] = "Select the Begin Year (for date range of donations)";
                map["DonatedOnEndYear"] = "Select the End Year (can be same as begin year)";
                return map;
            }
        }

        public override Dictionary<string, object> InitialValues {
            get {
                // Begin and end year both default to last year, stored as int values, which gives
                // a one-year range; in 2024 both are 2023. The consecutive-giving flag, declared
                // hidden in Init, defaults to false.
                var map = base.InitialValues;
                map["YearStyleChoice"] = "FiscalYear";
                map["DonatedOnSomeYear"] = DateTime.Now.Year-1;
                map["DonatedOnEndYear"] = DateTime.Now.Year-1;
                map["RequireConsecutiveGivingInYearsSelected"] = false;
                return map;
            }
        }



        public override Dictionary<string, Type> PropertyPickListMap {
            get {
                var map = base.PropertyPickListMap;
                // Both year parameters draw their choices from the same pick list type, so begin
                // and end offer identical year options.
                map["DonatedOnSomeYear"] = typeof(PastYearsPickList);
                map["DonatedOnEndYear"] = typeof(PastYearsPickList);
                return map;
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups {
            get {
                var map = base.RadioGroups;
                // GetItems is called with null, and the items it returns become the
                // fiscal-or-calendar radio options for YearStyleChoice.
                map["YearStyleChoice"] = new CalendarYearOrFiscalYearChoicePickList().GetItems(null);
                return map;
            }
        }

        public override Common.Excel.Lib.LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            // The as cast yields null when ObjectData is not a
            // List<DonorProfileSYBUNTQueryVersion2>, and that null is passed on to CompleteBuilder
            // unchanged.
            var allData = ObjectData as List<DonorProfileSYBUNTQueryVersion2>;

            // The export name is fixed for this report, and the third argument is always passed as
            // null.
            return CompleteBuilder(
                "DonorProfileSYBUNTExport",
                allData,
                null
                );
        }
    }
}
