/*
 * Builds a deferred LINQ to SQL query that selects the parent IDs of donor profiles whose donation
 * total over a date range compares with a given amount through a chosen operator. The attributes
 * on the method declare its parameters, their types, pick lists and order. A profile's total adds
 * the amounts due on payment schedules of invoices that carry matching donations to the amounts of
 * matching donations whose invoice has no payment schedules. The operator then filters those
 * totals, and only the parent IDs are returned.
 */
using Newtonsoft.Json;
using System.Linq;
using System.Linq.Expressions;
using System;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Data.SqlTypes;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.XPath;
using System.Runtime.Caching;
using JalmeVo.Common;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Web.SessionState;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Person : 
        GalsanexPlatformObject<Person, tw_Person>,
        ITitleExpression<tw_Person>, 
        IParentFinderTitleExpression<tw_Person>,
        IFilterQualifier,
        ITaskable,
        IEmailable,
        IFilterable,
        IInvoiceOwner
    {
        public partial class SystemFilters
        {
            [SystemFilter(typeof(Person), CategoryTitle = "Donations")]
            [Parameter("Amount", "decimal", Order = 1)]
            [Parameter("Operator", "string", typeof (ConditionOperatorPickList), Order = 0)]
            [Parameter("StartDate", "DateTime", Order = 2)]
            [Parameter("EndDate", "DateTime", Order = 3)]
            [Parameter("DonationCampaignID", "System.Guid", PickListType = typeof(DonationCampaign.DonationCampaignPickList), Order = 4, IsRequired = false)]
            [Parameter("DonationAppealID", "System.Guid", PickListType = typeof(DonationAppeal.DonationAppealPickList), Order = 5, IsRequired = false)]
            [Parameter("FundID", "System.Guid", PickListType = typeof(Fund.FundPickList), Order = 6, IsRequired = false)]
            public static IQueryable<Guid> AmountOfDonationOverTime(DataContext Context, ParameterDictionary Parameters)
            {
                // With no Amount given, the comparison runs against zero.
                decimal Amount = Parameters.GetValueOr("Amount", 0.0M);
                // With no Operator given, only totals above Amount are kept.
                string Operator = Parameters.GetValueOr("Operator", "GreaterThan");
                // Missing dates fall back to the current UTC time; both bounds become strings and
                // are compared as text against the stored date columns, so ordering follows string
                // comparison and both ends are inclusive.
                string StartDate = Parameters.GetValueOr("StartDate", DateTime.UtcNow).ToProperString();
                string EndDate = Parameters.GetValueOr("EndDate", DateTime.UtcNow).ToProperString();
                // A null campaign, appeal or fund means no restriction on that field.
                Guid? campaign = Parameters.GetValueOr<Guid?>("DonationCampaignID", null);
                Guid? appeal = Parameters.GetValueOr<Guid?>("DonationAppealID", null);
                Guid? fund = Parameters.GetValueOr<Guid?>("FundID", null);

                // Each donor profile is paired with its join rows, so a profile with several join
                // rows yields one row per ParentID, each carrying that profile's same total.
                var t1 = Context.GetTable<tw_DonorProfile>();
                var t2 = Context.GetTable<tw_DonorProfileJoin>();
                // Sum over an empty set gives null, hence the casts to decimal? and the fallback
                // to zero. For example, schedules due in range of 50 and 30 plus one unscheduled
                // donation of 20 give a total of 100; GreaterThan with Amount 100 then drops that
                // parent, while GreaterThanOrEqual keeps it.
                var j1 = 
                    t1.Join(t2, dp => dp.DonorProfileID, dpj => dpj.DonorProfileID, (dp, dpj) => new { DonorProfile = dp, DonorProfileJoin = dpj })
                    .Select(dp => new 
                    { 
                        ParentID = dp.DonorProfileJoin.ParentID, 
                        Total = 
                            (
                                (
                                    from ps in
                                        Context
                                            .GetTable<tw_PaymentSchedule>()
                                            .Where(ps => Context.GetTable<tw_Donation>().Any(d => d.InvoiceID == ps.InvoiceID
                                                && (campaign == null || d.DonationCampaignID == campaign)
                                                && (appeal == null || d.DonationAppealID == appeal)
                                                && (fund == null || d.FundID == fund)
                                                && d.DonorProfileID == dp.DonorProfile.DonorProfileID))
                                    where (StartDate == null || System.String.Compare(StartDate, ps.PaymentDueDate) <= 0) 
                                        && (EndDate == null || System.String.Compare(EndDate, ps.PaymentDueDate) >= 0)
                                    select (decimal?)ps.AmountDue
                                ).Sum() ?? 0.0M
                            )
                            +
                            (
                                Context
                                    .GetTable<tw_Donation>()
                                    .Where(d => (campaign == null || d.DonationCampaignID == campaign)
                                        && (appeal == null || d.DonationAppealID == appeal)
                                        && (fund == null || d.FundID == fund))
                                    .Where(d => d.DonorProfileID == dp.DonorProfile.DonorProfileID)
                                    .Where(d => d.tw_Invoice.tw_PaymentSchedules.Count == 0)
                                    .Where(d => (StartDate == null || System.String.Compare(StartDate, d.DonatedOn) <= 0) 
                                        && (EndDate == null || System.String.Compare(EndDate, d.DonatedOn) >= 0))
                                    .Select(d => (decimal?)d.Amount)
                                    .Sum() ?? 0.0M
                            )
                    });
                // Every recognized operator reassigns j2 and any other value throws, so the query
                // without a filter is never returned.
                var j2 = j1;
                switch (Operator)
                {
                    case "GreaterThan": j2 = j1.Where(a => a.Total > Amount); break;
                    case "GreaterThanOrEqual": j2 = j1.Where(a => a.Total >= Amount); break;
                    case "LessThan": j2 = j1.Where(a => a.Total < Amount); break;
                    case "LessThanOrEqual": j2 = j1.Where(a => a.Total <= Amount); break;
                    case "Equal": j2 = j1.Where(a => a.Total == Amount); break;
                    case "NotEqual": j2 = j1.Where(a => a.Total != Amount); break;
                    // Operator names are matched exactly and by case, so a value such as
                    // "greaterthan" ends up here.
                    default: throw new Exception("Operator " + Operator + " is unknown in Person.AmountOfDonationOverTime!");
                }
                // A parent linked through several donor profiles is tested once per profile and
                // may appear more than once. Nothing is sent to the database until the caller
                // enumerates or composes the returned query.
                IQueryable < Guid > j3 = j2.Select(a => a.ParentID);
                return j3;
            }
        }
    }
}
