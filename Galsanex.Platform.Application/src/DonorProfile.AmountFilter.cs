/*
 * Selects the IDs of donor profiles whose donation total in a date range, optionally narrowed to a
 * campaign, appeal and fund, compares to a given amount by a chosen operator. One LINQ to SQL
 * query computes a per-profile total, the operator switch adds a Where on that total, and the
 * result is projected to IDs. The query is returned without being enumerated, so it runs against
 * the given DataContext only when the caller enumerates it.
 */
using System;
using Galsanex.Common.Lib;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.MailChimp.Lib;

namespace Galsanex.Platform.Application
{
    public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile> , IEmailable, IFilterable
    {
        /// <summary>
        /// The System Filters included with a Donor Profile.
        /// </summary>
        public partial class SystemFilters
        {
            [SystemFilter(typeof(DonorProfile))]
            [Parameter("Operator", "string", typeof(ConditionOperatorPickList), Order = 0)]
            [Parameter("Amount", "decimal", Order = 1)]
            [Parameter("StartDate", "DateTime", Order = 2)]
            [Parameter("EndDate", "DateTime", Order = 3)]
            [Parameter("DonationCampaignID", "System.Guid", IsRequired = false, Order = 4, PickListType = typeof(DonationCampaign.DonationCampaignPickList))]
            [Parameter("DonationAppealID", "System.Guid", IsRequired = false, Order = 5, PickListType = typeof(DonationAppeal.DonationAppealPickList))]
            [Parameter("FundID", "System.Guid", IsRequired = false, Order = 6, PickListType = typeof(Fund.FundPickList))]
            public static IQueryable<Guid> AmountOfDonationOverTime(System.Data.Linq.DataContext Context, ParameterDictionary Parameters)
            {
                // A missing Amount becomes 0 and a missing Operator becomes GreaterThan, so a call
                // without either keeps profiles whose total is above zero.
                var amount = Parameters.GetValueOr<decimal>("Amount", 0.0m);
                var opString = Parameters.GetValueOr("Operator", "GreaterThan");
                // Dates are kept as strings, and a null date leaves that end of the range open.
                var startDate = Parameters.GetValueOr<string>("StartDate", null);
                var endDate = Parameters.GetValueOr<string>("EndDate", null);

                // A value with a T separator is parsed and rewritten by ToProperString before the
                // comparisons below; a value without T is used exactly as passed.
                if (startDate != null && startDate.Contains("T"))
                    startDate = Convert.ToDateTime(startDate).ToProperString();

                if (endDate != null && endDate.Contains("T"))
                    endDate = Convert.ToDateTime(endDate).ToProperString();

                // A null ID switches off that filter, because each condition in the query is
                // written as "id == null || column == id".
                var campaign = Parameters.GetValueOr<Guid?>("DonationCampaignID", null);
                var appeal = Parameters.GetValueOr<Guid?>("DonationAppealID", null);
                var fund = Parameters.GetValueOr<Guid?>("FundID", null);

                var table = Context.GetTable<tw_DonorProfile>();

                // The total adds two parts. The first sums AmountDue over payment schedules whose
                // invoice has at least one matching donation by this profile and whose due date is
                // in range. The second sums Amount over matching donations whose invoice has no
                // payment schedules, dated by DonatedOn. For example, schedules of 100 and 50 due
                // in range plus an unscheduled in-range donation of 30 give 180. A schedule counts
                // once even if several matching donations share its invoice. "?? 0" turns an empty
                // sum into zero, so a profile with no matches gets 0 rather than null.
                IQueryable<IDAndAmount<Guid, decimal>> getAmountTotalBetweenDates = from dp in table
                                                                            select new IDAndAmount<Guid, decimal>()
                                                                            {
                                                                                // Every profile in the table gets a row, including
                                                                                // profiles with no donations, whose total is 0.
                                                                                ID = dp.DonorProfileID,
                                                                                Amount =
                                                                                (
                                                                                 (from ps in (from ps in Context.GetTable<tw_PaymentSchedule>()
                                                                                              where Context.GetTable<tw_Donation>().Any(d => d.InvoiceID == ps.InvoiceID
                                                                                                  && (campaign == null || d.DonationCampaignID == campaign)
                                                                                                  && (appeal == null || d.DonationAppealID == appeal)
                                                                                                  && (fund == null || d.FundID == fund)
                                                                                                  && d.DonorProfileID == dp.DonorProfileID)
                                                                                              select ps).Where(ps => (startDate == null || startDate.CompareTo(ps.PaymentDueDate) <= 0) && (endDate == null || endDate.CompareTo(ps.PaymentDueDate) >= 0))
                                                                                  select (decimal?)ps.AmountDue).Sum() ?? 0)
                                                                                 +
                                                                                 ((from d in Context.GetTable<tw_Donation>()
                                                                                   where (campaign == null || d.DonationCampaignID == campaign)
                                                                                                                                                                 where (appeal == null || d.DonationAppealID == appeal)
                                                                                                                                                                 where (fund == null || d.FundID == fund)
                                                                                                                                                                 where d.DonorProfileID == dp.DonorProfileID
                                                                                   where d.tw_Invoice.tw_PaymentSchedules.Count == 0
                                                                                   where (startDate == null || startDate.CompareTo(d.DonatedOn) <= 0) && (endDate == null || endDate.CompareTo(d.DonatedOn) >= 0)
                                                                                   select (decimal?)d.Amount).Sum() ?? 0)
                                                                                };

                // Each case adds one Where on the computed total, so the comparison runs in the
                // same query as the sums.
                switch (opString)
                {
                    // This case is also reached when Operator is missing, because of the default
                    // above.
                    case "GreaterThan":
                        getAmountTotalBetweenDates = getAmountTotalBetweenDates.Where(a => a.Amount > amount);
                        break;
                    case "GreaterThanOrEqual":
                        getAmountTotalBetweenDates = getAmountTotalBetweenDates.Where(a => a.Amount >= amount);
                        break;
                    case "LessThan":
                        getAmountTotalBetweenDates = getAmountTotalBetweenDates.Where(a => a.Amount < amount);
                        break;
                    case "LessThanOrEqual":
                        getAmountTotalBetweenDates = getAmountTotalBetweenDates.Where(a => a.Amount <= amount);
                        break;
                    case "Equal":
                        getAmountTotalBetweenDates = getAmountTotalBetweenDates.Where(a => a.Amount == amount);
                        break;
                    case "NotEqual":
                        getAmountTotalBetweenDates = getAmountTotalBetweenDates.Where(a => a.Amount != amount);
                        break;
                    // An unrecognised operator throws while the query is being built, before any
                    // database access.
                    default:
                        throw new Exception($"The operator {opString} is not support in Amount Of Donation Over Time.");
                }

                // Only the profile IDs leave the query; the computed totals are not returned to
                // the caller.
                return getAmountTotalBetweenDates.Select(dp => dp.ID);
            }
        }
    }

}
