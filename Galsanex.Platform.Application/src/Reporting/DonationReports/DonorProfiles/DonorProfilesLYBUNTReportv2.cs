/*
 * Defines a donor profile report listing donors who gave in the last complete year but not in the
 * current one, built on the shared comparison report base. It supplies a datasource, a grid view
 * type and a parameter layout in which each included list is paired with an excluded list. The
 * Instructions text and the YearStyleChoice label both work out last-year and this-year windows
 * for fiscal and calendar years from the current clock and the client's fiscal-year-start setting,
 * repeating the same steps in each. The dictionary overrides each take the base map and set only
 * the YearStyleChoice key, so the choice defaults to fiscal year and offers a fiscal/calendar
 * radio group. Export passes the result list through CompleteBuilder.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using DevExpress.XtraReports.Parameters;
using Galsanex.Common.Excel.Lib;

using Galsanex.Platform.Application.Reporting.ReportDatasources.DonationReports;
using Galsanex.Platform.Application.Views.ReportCustomGridViews.DonationReports;
using Galsanex.Platform.Application.ClientSettings;



namespace Galsanex.Platform.Application.Reporting.DonationReports.DonorProfiles
{
    public class DonorProfilesLYBUNTReportv2 : AdvancedQueryComparisonByDonorProfileReportv2
    {
        /// <summary>
        /// A new datasource instance is created on every get; none is cached on the report.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new DonorProfileLYBUNTQueryVersion2(); } }

        public override string NiceReportTitle { get { return "Donor Profile LYBUNT"; } }

        public override string Instructions
        {
            get
            {
                // An empty or missing setting leaves the fiscal year starting on month 7, day 1.
                // Otherwise the setting is read with DateTime.Parse under the current culture, and
                // only its month and day are kept and moved into the current year.
                string _fisYearStart = ClientSettingBase<string, FiscalYearStart>.GetValue();
                DateTime dtNow = DateTime.Now;
                DateTime _fiscalYearStartDate = new DateTime(dtNow.Year, 7, 1);

                if (!string.IsNullOrEmpty(_fisYearStart))
                {
                    DateTime _fyStartDate = DateTime.Parse(_fisYearStart);
                    _fiscalYearStartDate = new DateTime(dtNow.Year, _fyStartDate.Month, _fyStartDate.Day);
                }

                DateTime _calendarYearStartDate = new DateTime(dtNow.Year, 1, 1);

                DateTime _fiscalStart;
                DateTime _fiscalEnd;
                DateTime _fiscalNextStart;
                DateTime _fiscalNextEnd;

                DateTime _calendarStart;
                DateTime _calendarEnd;
                DateTime _calendarNextStart;
                DateTime _calendarNextEnd;

                // If the current year's fiscal start has been reached, "last year" is the fiscal
                // year that began one year before it; otherwise it began two years before. For
                // example, with a start of month 7, day 1 and today in month 3 of year Y, this
                // year's start (7/1/Y) is still ahead, so last year runs 7/1/Y-2 to 6/30/Y-1 and
                // this year runs 7/1/Y-1 to 6/30/Y.
                if (dtNow >= _fiscalYearStartDate)
                    _fiscalStart = _fiscalYearStartDate.AddYears(-1);
                else
                    _fiscalStart = _fiscalYearStartDate.AddYears(-2);

                // The end is one second before the next start, so each window covers its last day
                // up to 23:59:59. ToShortDateString then prints only that day. The "this year" end
                // is the last-year end moved forward one year.
                _fiscalEnd = _fiscalStart.AddYears(1).AddSeconds(-1);
                _fiscalNextStart = _fiscalStart.AddYears(1);
                _fiscalNextEnd = _fiscalEnd.AddYears(1);


                // The calendar start is January 1 of the current year at midnight, which the
                // current time is never earlier than. So last year is January 1 to December 31 of
                // the previous year, and this year is the current calendar year.
                if (dtNow >= _calendarYearStartDate)
                    _calendarStart = _calendarYearStartDate.AddYears(-1);
                else
                    _calendarStart = _calendarYearStartDate.AddYears(-2);

                _calendarEnd = _calendarStart.AddYears(1).AddSeconds(-1);
                _calendarNextStart = _calendarStart.AddYears(1);
                _calendarNextEnd = _calendarEnd.AddYears(1);

                // {0} is a line break, used for blank lines between blocks. {1}-{4} are the fiscal
                // windows, {5}-{8} are the calendar windows, and {9} names the report to use for
                // choosing years by hand.
                return string.Format("This report returns all donor profiles that contain donations made LAST year, but unfortunately NOT THIS year. You may select whether the years are determined by Fiscal Year or Calendar Year. The report determines the years automatically on its own.{0}{0}Fiscal Year Date Range: {0}Last Year: {1} to {2}{0}This Year: {3} to {4}{0}{0}Calendar Year Date Range: {0}Last Year: {5} to {6}{0}This Year: {7} to {8}{0}{0}If you want to select the years, you must use the report titled: {9}.",
                                     Environment.NewLine, _fiscalStart.ToShortDateString(), _fiscalEnd.ToShortDateString(), _fiscalNextStart.ToShortDateString(), _fiscalNextEnd.ToShortDateString(), _calendarStart.ToShortDateString(), _calendarEnd.ToShortDateString(),
                                    _calendarNextStart.ToShortDateString(), _calendarNextEnd.ToShortDateString(), "Advanced Donor Profile Comparison");

            }
        }

        public override Type LaunchGridView { get { return typeof(LYBUNTDonorProfileComparisonViewVersion2); } }

        /// <summary>
        /// The constructor replaces whatever parameters the base registered with this report's own
        /// list.
        /// </summary>
        public DonorProfilesLYBUNTReportv2() { Init(); }

        public void Init()
        {
            // Clearing first is what stops base-class parameters from appearing alongside these.
            // The order of the array below is the order of the collection.
            Parameters.Clear();
            // Each begin_horizontal/end_horizontal pair shares a suffix and encloses exactly two
            // entries. A pair of __SEPARATOR: headings comes first, then the matching pair of
            // selectors. The selector named X is the included list and XOpposite is the excluded
            // list. The text after "__SEPARATOR:" is the heading text itself, and it states the
            // include-any/exclude-all rule for each pair. Every parameter is typed as string.
            base.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {   new Parameter(){  Name="begin_horizontal0000",Type=typeof(string)},

															                new Parameter(){  Name="__SEPARATOR:Donated to the following (last year):",Type=typeof(string)},
                                                                            new Parameter(){  Name="__SEPARATOR:But unfortunately not to the following (this year):",Type=typeof(string)},
                                                                            new Parameter(){  Name="end_horizontal0000",Type=typeof(string)},


                                                                             new Parameter(){  Name="begin_horizontal0",Type=typeof(string)},
                                                                             new Parameter(){  Name="CampaignTemplate",Type=typeof(string)},
                                                                             new Parameter(){  Name="CampaignTemplate2",Type=typeof(string)},
                                                                            new Parameter(){  Name="end_horizontal0",Type=typeof(string)},



                                                                             new Parameter(){  Name="begin_horizontal0001",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Campaigns Included (must have donated to at least ONE of selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Campaigns Excluded (must NOT have donated to any selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="end_horizontal0001",Type=typeof(string)},


                                                                             new Parameter(){  Name="begin_horizontal10",Type=typeof(string)},
                                                                              new Parameter(){  Name="CampaignID",Type=typeof(string)},
                                                                              new Parameter(){  Name="CampaignIDOpposite",Type=typeof(string)},
                                                                             new Parameter(){  Name="end_horizontal10",Type=typeof(string)},


                                                                             new Parameter(){  Name="begin_horizontal0002",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Funds Included (must have donated to at least ONE of selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Funds Excluded (must NOT have donated to any selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="end_horizontal0002",Type=typeof(string)},


                                                                             new Parameter(){  Name="begin_horizontal20",Type=typeof(string)},
                                                                             new Parameter(){  Name="FundID",Type=typeof(string)},
                                                                             new Parameter(){  Name="FundIDOpposite",Type=typeof(string)},
                                                                             new Parameter(){  Name="end_horizontal20",Type=typeof(string)},


                                                                             new Parameter(){  Name="begin_horizontal0003",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Appeals Included (must have donated to at least ONE of selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Appeals Excluded (must NOT have donated to any selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="end_horizontal0003",Type=typeof(string)},


                                                                             new Parameter(){  Name="begin_horizontal30",Type=typeof(string)},
                                                                             new Parameter(){  Name="AppealID",Type=typeof(string)},
                                                                             new Parameter(){  Name="AppealIDOpposite",Type=typeof(string)},
                                                                             new Parameter(){  Name="end_horizontal30",Type=typeof(string)},




                                                                             new Parameter(){  Name="YearStyleChoice",Type=typeof(string)},

                                                                             new Parameter(){  Name="DonationType",Type=typeof(string)},

                                                                             new Parameter(){  Name="InKindChoice",Type=typeof(string)},
                                                                             new Parameter(){  Name="AnonymousDonationChoice",Type=typeof(string)},
                                                                             new Parameter(){  Name="SuperTermID",Type=typeof(string)}

            });

        }



        /// <summary>
        /// Rebuilds the same fiscal and calendar windows as Instructions on every get. The label
        /// therefore tracks the current clock and setting, and the two must be changed together to
        /// keep their ranges in agreement.
        /// </summary>
        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                // Starts from the base labels so every other parameter keeps its inherited text,
                // and only YearStyleChoice is overwritten.
                Dictionary<string, string> dico = base.PropertyNiceNameMap;

                string _fisYearStart = ClientSettingBase<string, FiscalYearStart>.GetValue();
                DateTime dtNow = DateTime.Now;
                DateTime _fiscalYearStartDate = new DateTime(dtNow.Year, 7, 1);

                if (!string.IsNullOrEmpty(_fisYearStart))
                {
                    DateTime _fyStartDate = DateTime.Parse(_fisYearStart);
                    _fiscalYearStartDate = new DateTime(dtNow.Year, _fyStartDate.Month, _fyStartDate.Day);
                }

                DateTime _calendarYearStartDate = new DateTime(dtNow.Year, 1, 1);

                DateTime _fiscalStart;
                DateTime _fiscalEnd;
                DateTime _fiscalNextStart;
                DateTime _fiscalNextEnd;

                DateTime _calendarStart;
                DateTime _calendarEnd;
                DateTime _calendarNextStart;
                DateTime _calendarNextEnd;

                if (dtNow >= _fiscalYearStartDate)
                    _fiscalStart = _fiscalYearStartDate.AddYears(-1);
                else
                    _fiscalStart = _fiscalYearStartDate.AddYears(-2);

                _fiscalEnd = _fiscalStart.AddYears(1).AddSeconds(-1);
                _fiscalNextStart = _fiscalStart.AddYears(1);
                _fiscalNextEnd = _fiscalEnd.AddYears(1);


                if (dtNow >= _calendarYearStartDate)
                    _calendarStart = _calendarYearStartDate.AddYears(-1);
                else
                    _calendarStart = _calendarYearStartDate.AddYears(-2);

                _calendarEnd = _calendarStart.AddYears(1).AddSeconds(-1);
                _calendarNextStart = _calendarStart.AddYears(1);
                _calendarNextEnd = _calendarEnd.AddYears(1);


                // With a fiscal start of month 7, day 1 and today in month 3 of year Y, the label
                // reads Fiscal (Last: 7/1/Y-2 to 6/30/Y-1, This: 7/1/Y-1 to 6/30/Y) or Calendar
                // (Last: 1/1/Y-1 to 12/31/Y-1, This: 1/1/Y to 12/31/Y). The exact date format
                // follows the current culture.
                dico["YearStyleChoice"] = "Choose whether to use Fiscal Year (Last: " + _fiscalStart.ToShortDateString() + " to " + _fiscalEnd.ToShortDateString() + ", This: " +
                                     _fiscalNextStart.ToShortDateString() + " to " + _fiscalNextEnd.ToShortDateString() + ") or Calendar Year (Last: " +
                                      _calendarStart.ToShortDateString() + " to " + _calendarEnd.ToShortDateString() + ", This: " +
                                      _calendarNextStart.ToShortDateString() + " to " + _calendarNextEnd.ToShortDateString() + ")";

                return dico;
            }
        }

        public override Dictionary<string, object> InitialValues
        {
            get
            {
                Dictionary<string, object> dico = base.InitialValues;

                // Overrides any base default for this key, so a new run starts on fiscal years.
                dico["YearStyleChoice"] = "FiscalYear";

                return dico;
            }
        }
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                var dico = base.RadioGroups;

                // The radio options for YearStyleChoice come from the pick list's GetItems called
                // with a null argument. Every other radio group is kept from the base map.
                dico["YearStyleChoice"] = new CalendarYearOrFiscalYearChoicePickList().GetItems(null);

                return dico;
            }
        }

        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            // The "as" cast yields null when the passed object is not a list of this row type.
            // That value goes on to CompleteBuilder unchanged.
            List<DonorProfileLYBUNTQueryVersion2> DataSource = (ObjectData as List<DonorProfileLYBUNTQueryVersion2>);

            // "DonorProfilesLYBUNTExport" is the export name given to the shared builder. The
            // third argument is passed as null.
            var builder = CompleteBuilder("DonorProfilesLYBUNTExport", DataSource, null);


            return builder;
        }

    }
}
