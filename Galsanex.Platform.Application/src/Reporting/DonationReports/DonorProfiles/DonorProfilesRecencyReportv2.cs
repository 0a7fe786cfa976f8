/*
 * Defines a donor profile report for dormant donors: those whose giving matched the chosen filters
 * in a selected year and who have given nothing of any kind since. It registers a single-column
 * parameter list, with no excluded-list counterparts, around a year picker (DonatedOnSomeYear) and
 * a fiscal/calendar choice. Labels, initial values, the year pick list and the radio group are
 * layered onto the base maps. Template text is attached to the AdditionalParametersTemplate entry,
 * and export goes through CompleteBuilder with the result list.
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


namespace Galsanex.Platform.Application.Reporting.DonationReports.DonorProfiles
{
    public class DonorProfilesRecencyReportv2 : AdvancedQueryComparisonByDonorProfileReportv2
    {
        public override IReportDatasource ReportDatasource { get { return new DonorProfileRecencyQueryVersion2(); } }

        public override string NiceReportTitle { get { return "Donor Profile Recency"; } }

        public override string Instructions
        {
            get
            {
                // {0}, {1} and {2} are filled with the names of the three comparison reports
                // suggested as alternatives.
                return string.Format("Report that displays donor profiles that gave (according to parameters you select) during a specified year but have not made any donation of any kind (regardless of campaign, fund, or appeal) since that year. For example, you can use this report to see a list of donors who made a donation to the Annual Fund campaign in 2015 but have not given anything since then (including to any other campaign, fund, or appeal). If the donor gave to anything else, even if it was a different campaign altogether, after 2015 then they would not be included in the list. This report is thus designed to return a list of dormant donors who gave according to some specification some years ago but have not donated in any capacity since that year. If you instead want a list of donors who gave according to a specific set of parameters in the past (e.g., to a specific campaign two years ago) but who have not given according to a similar set of parameters in another year (e.g., that same campaign this year) then try one of the other comparison reports: {0}, {1}, or {2}.", "Advanced Donor Profile Comparison", "Donor Profiles LYBUNT", "Donor Profiles SYBUNT");
            }
        }


        public DonorProfilesRecencyReportv2() { Init(); }


        public override Type LaunchGridView { get { return typeof(DonorProfilesRecencyViewVersion2); } }

        public override string LaunchGridStateCommand { get { return "MAIN"; } }

        public void Init()
        {
            // Clearing first drops any parameters the base registered. After that, the order of
            // the array is the order of the collection.
            Parameters.Clear();
            // Each campaign, fund and appeal selector has only an inclusion list under its own
            // heading. The text after "__SEPARATOR:" is the heading itself.
            // AdditionalParametersTemplate has no value of its own here and is matched by name to
            // the text in TemplateParameters.
            base.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {  new Parameter(){  Name="YearStyleChoice",Type=typeof(string)},
                                                                             new Parameter(){  Name="DonatedOnSomeYear",Type=typeof(string)},
                                                                             new Parameter(){  Name="__SEPARATOR:Additional Parameters About Final Gift",Type=typeof(string)},
                                                                             new Parameter(){  Name="AdditionalParametersTemplate",Type=typeof(string)},

                                                                             new Parameter(){  Name="__SEPARATOR:Campaigns (must have donated to at least ONE of selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="CampaignID",Type=typeof(string)}, 

                                                                             new Parameter(){  Name="__SEPARATOR:Funds (must have donated to at least ONE of selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="FundID",Type=typeof(string)}, 

                                                                             new Parameter(){  Name="__SEPARATOR:Appeals (must have donated to at least ONE of selected)",Type=typeof(string)},
                                                                             new Parameter(){  Name="AppealID",Type=typeof(string)}, 

                                                                             new Parameter(){  Name="DonationType",Type=typeof(string)},

                                                                             new Parameter(){  Name="InKindChoice",Type=typeof(string)}, 
                                                                             new Parameter(){  Name="AnonymousDonationChoice",Type=typeof(string)},
                                                                             new Parameter(){  Name="SuperTermID",Type=typeof(string)}

            });

        }



        public override Dictionary<string, string> PropertyNiceNameMap
        {
            get
            {
                Dictionary<string, string> dico = base.PropertyNiceNameMap;
                dico["YearStyleChoice"] = "Choose whether to use Fiscal Year or Calendar Year";
                // Labels for the two keys specific to this report are written over the base map;
                // all other labels are inherited.
                dico["DonatedOnSomeYear"] = "Select the final year these donors gave (i.e., they have have not given since this year)";

                return dico;
            }
        }
        /// <summary>
        /// A new dictionary is built on each get rather than taken from the base, so this single
        /// key is the only template entry. The key must equal the parameter name registered in Init
        /// for the text to attach to it.
        /// </summary>
        public override Dictionary<string, string> TemplateParameters
        {
            get
            {
                return new Dictionary<string, string>()
                {
                   {"AdditionalParametersTemplate","The paramters listed below will be used to return donor profiles of donors whose donations in their final year of giving meet the additional criteria selected below. For example, if you selected 2015 as the final year and then select two campaigns below, then this report will return a list of donors whose final donation to either of those two campaigns was in 2015 and who have not given to your organization in any capacity since then."}
                };
            }
        }
        public override Dictionary<string, object> InitialValues
        {
            get
            {
                Dictionary<string, object> dico = base.InitialValues;

                dico["YearStyleChoice"] = "FiscalYear";
                // The default final year is the previous calendar year number, recomputed on each
                // get. It does not depend on the YearStyleChoice value.
                dico["DonatedOnSomeYear"] = DateTime.Now.Year - 1;
                return dico;
            }
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var dico = base.PropertyPickListMap;

                // The year selector's options come from YearsPickList; every other pick list is
                // kept from the base map.
                dico["DonatedOnSomeYear"] = typeof(YearsPickList);

                return dico;
            }
        }
        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                var dico = base.RadioGroups;

                // The radio options for YearStyleChoice come from the pick list's GetItems called
                // with a null argument, as in the other donor profile reports.
                dico["YearStyleChoice"] = new CalendarYearOrFiscalYearChoicePickList().GetItems(null);

                return dico;
            }
        }


        public override LantaDexBuilder GetExportBuilder(object ObjectData)
        {
            // The "as" cast yields null when the passed object is not a list of this row type.
            // That value goes on to CompleteBuilder unchanged, with "DonorProfilesRecency" as the
            // export name.
            List<DonorProfileRecencyQueryVersion2> DataSource = (ObjectData as List<DonorProfileRecencyQueryVersion2>);

            var builder = CompleteBuilder("DonorProfilesRecency", DataSource, null);


            return builder;
        }
    }
}
