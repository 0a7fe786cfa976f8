/*
 * Builds a fixed catalogue of donation reports as titled, ordered categories and can flatten it
 * into pick-list items. Each entry pairs a display title with a report type's name. Both lists are
 * rebuilt on every call, so callers get fresh objects they can change. The two filter-config
 * classes copy either a saved custom filter or a system filter, with its runtime parameters, onto
 * a QueryModifier. They also fill their own Description as a side effect, so Description is only
 * set once ApplyTo has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Holds no state; both methods are static and build their results from literals on each call.
    /// </summary>
    public class DonationReports
    {
        /// <summary>
        /// Returns five categories in insertion order with Order values 0, 1, 2, 4 and 4, so the
        /// last two share one value and none uses 3; entries keep their listed order within each
        /// category.
        /// </summary>
        public static List<ReportCategory> GetDonationReports()
        {
            var cats = new List<ReportCategory>();

            // Each entry keeps only a string name taken from the report type; the Type object
            // itself is not retained.
            cats.Add(new ReportCategory("Donor Reports", 0, new List<ReportTypeForCategory>()
            {
                new ReportTypeForCategory(
                    "Top Donors by Person (No Companies)",
                    typeof(Reporting.DonationReports.Donations.TopDonorsByPersonReportv2)),
                new ReportTypeForCategory(
                    "Top Donors by Donor Profile",
                    typeof(Reporting.DonationReports.Donations.TopDonorsByDonorProfileReportv2)),
                new ReportTypeForCategory(
                    "Advanced Donor Profile Comparison", 
                    typeof(Reporting.DonationReports.DonorProfiles.AdvancedQueryComparisonByDonorProfileReportv2)),
                new ReportTypeForCategory(
                    "Donor Profiles LYBUNT",
                    typeof(Reporting.DonationReports.DonorProfiles.DonorProfilesLYBUNTReportv2)),
                new ReportTypeForCategory(
                    "Donor Profiles SYBUNT/Consecutive Years Giving",
                    typeof(Reporting.DonationReports.DonorProfiles.DonorProfilesSYBUNTReportv2)),
                new ReportTypeForCategory(
                    "Donor Profiles Recency Report",
                    typeof(Reporting.DonationReports.DonorProfiles.DonorProfilesRecencyReportv2)),
            }));

            cats.Add(new ReportCategory("Donation Reports", 1, new List<ReportTypeForCategory>()
            {
                new ReportTypeForCategory(
                    "Donations by Person (No Companies)",
                    typeof(Reporting.DonationReports.Donations.DonationsByPersonReportv2)),
                new ReportTypeForCategory(
                    "Donations by Donor Profile",
                    typeof(Reporting.DonationReports.Donations.DonationsByDonorProfileReportv2)),
                new ReportTypeForCategory(
                    "Tax Receipt Letter By Donor Profile",
                    typeof(Reporting.DonationReports.DonationPayment.DonationTaxReceiptByDonorProfileReport)),
                new ReportTypeForCategory(
                    "Tax Receipt Letter By Donor Profile Mailing Labels",
                    typeof(Reporting.DonationReports.DonationPayment.DonationTaxReceiptByDonorProfileMailingLabelsReport)),
                new ReportTypeForCategory(
                    "Donations By Tag (Limited Options, Old Engine)",
                    typeof(Reporting.ReportNew.Donations.DonationsByTagReport)),
                new ReportTypeForCategory(
                    "Donations By Campaign (Limited Options, Old Engine)",
                    typeof(Reporting.ReportNew.Donations.DonationsByCampaign)),
                new ReportTypeForCategory(
                    "Donations By Program (Limited Options, Old Engine)",
                    typeof(Reporting.ReportNew.Donations.SchoolDirectoryWithDonationsReport)),
            }));

            cats.Add(new ReportCategory("Summary Reports", 2, new List<ReportTypeForCategory>()
            {
                new ReportTypeForCategory(
                    "Donation Summary by Person (No Companies)",
                    typeof(Reporting.DonationReports.Summaries.DonationSummaryByPersonReportv2)),
                new ReportTypeForCategory(
                    "Donation Summary by Donor Profile",
                    typeof(Reporting.DonationReports.Summaries.DonationSummaryByDonorProfileReportv2)),
            }));

            cats.Add(new ReportCategory("Giving Summaries by Role", 4, new List<ReportTypeForCategory>()
            {
                new ReportTypeForCategory(
                    "Only Highest Role of Hard Credit Donors Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.R01SummaryReport)),
                new ReportTypeForCategory(
                    "All Roles of Hard Credit Donors Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.R02SummaryReport)),
                new ReportTypeForCategory(
                    "Highest Role of Each Member in Donor Profiles Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.R03SummaryReport)),
                new ReportTypeForCategory(
                    "All Roles of All Members in Donor Profile Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.R04SummaryReport)),
            }));

            cats.Add(new ReportCategory("Giving Summaries by Sub-Role", 4, new List<ReportTypeForCategory>()
            {
                new ReportTypeForCategory(
                    "Only Highest Sub-Role of Hard Credit Donors Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.S01SummaryReport)),
                new ReportTypeForCategory(
                    "All Sub-Roles of Hard Credit Donors Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.S02SummaryReport)),
                new ReportTypeForCategory(
                    "Highest Sub-Role of Each Member in Donor Profiles Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.S03SummaryReport)),
                new ReportTypeForCategory(
                    "All Sub-Roles of All Members in Donor Profile Counted",
                    typeof(Reporting.DonationReports.RoleSummaries.S04SummaryReport)),
            }));

            return cats;
        }



        /// <summary>
        /// Concatenates every category's Reports in category order, then entry order, giving 6 + 7
        /// + 2 + 4 + 4 = 23 items; category titles and Order values are dropped and nothing is
        /// de-duplicated.
        /// </summary>
        public static List<PickListItem> GetDonationReportsFlat()
        {
            var cats = GetDonationReports();
            var rpts = new List<ReportTypeForCategory>();
            var plis = new List<PickListItem>();

            foreach (var c in cats)
            {
                // Relies on each category having a non-null Reports list, which holds for every
                // category built by GetDonationReports.
                rpts.AddRange(c.Reports);
            }

            foreach (var r in rpts)
            {
                // Each item pairs the visible title with the stored report type name.
                plis.Add(new PickListItem(r.Title, r.ReportType));
            }

            return plis;
        }
    }

    public class ReportCustomFilterConfig
    {
        public Guid FilterID { get; set; }
        public List<ParameterDictionary> RuntimeParameters { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Sets the filter ID and looks the filter up to copy its Title into Description. It
        /// replaces modifier.FilterParameters only when RuntimeParameters is non-null; with null
        /// RuntimeParameters, any FilterParameters already on the modifier stay as they were.
        /// </summary>
        public void ApplyTo(QueryModifier modifier)
        {
            modifier.FilterID = FilterID;

            var f = Galsanex.Platform.Application.Filter.App.Get(FilterID);
            Description = f.Title;           

            if (RuntimeParameters != null)
            {
                // Re-keys the parameter sets by the string form of their FilterConditionID, the
                // shape the conversion call below takes.
                ParameterDictionary foo_rtp = new ParameterDictionary();

                foreach (var x in RuntimeParameters)
                {
                    // Entries without a FilterConditionID are skipped. Two entries with the same
                    // ID collapse to the later one: sets A then B, both with ID X, leave only B
                    // under X.
                    var id = x.GetValueOr<Guid?>("FilterConditionID", null);

                    if (id != null)
                    {
                        foo_rtp[id.ToString()] = x;
                    }
                }

                modifier.FilterParameters = 
                    QueryModifierConfiguration.MakeRuntimeFilterParamsFromDictionaryHoldingFilterConditionIDs(foo_rtp).ToArray();
            }
        }

    }

    /// <summary>
    /// Settings for a system filter, which is named by a string ID rather than a Guid.
    /// </summary>
    public class ReportSystemFilterConfig
    {
        public string SystemFilterID { get; set; }
        public Common.Lib.ParameterDictionary RuntimeParameters { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Unlike the custom filter, this always overwrites both the ID and the parameters on the
        /// modifier, even when they are null. Description is rendered from the ID and the
        /// parameters together.
        /// </summary>
        public void ApplyTo(Common.Lib.QueryModifier modifier)
        {
            modifier.SystemFilterID = SystemFilterID;
            modifier.SystemFilterParameters = RuntimeParameters;
            Description = Common.Lib.SystemFilter.RenderDescription(SystemFilterID, RuntimeParameters);
        }

    }

    /// <summary>
    /// One selectable report: a title plus the report's type name, with optional templates and
    /// launch settings.
    /// </summary>
    public class ReportTypeForCategory
    {
        public string ReportType { get; set; }
        public string Title { get; set; }
        public List<ReportParameterTemplate.Full> Templates { get; set; }
        public string LaunchViewName { get; set; }
        public string LaunchCommand { get; set; }

        public ReportTypeForCategory()
        {

        }

        /// <summary>
        /// Sets only Title and ReportType; Templates, LaunchViewName and LaunchCommand stay null.
        /// </summary>
        public ReportTypeForCategory(string title, Type ReportType)
        {
            this.Title = title;
            this.ReportType = ReportType.GetFullName();
        }
    }

    public class ReportCategory
    {
        public string Title { get; set; }
        public List<ReportTypeForCategory> Reports { get; set; }
        public int Order { get; set; }

        public ReportCategory()
        {

        }

        /// <summary>
        /// Stores the given list itself, so later changes to that list show up in the category.
        /// </summary>
        public ReportCategory(string title, int Order, List<ReportTypeForCategory> reports)
        {
            this.Title = title;
            this.Reports = reports;
            this.Order = Order;
        }
    }
}
