/*
 * Builds a donation search that returns Composite rows, each pairing a donation's own columns with
 * the display titles of its related records. search_query_composite composes the query without
 * running it: it joins two copies of search_query on DonationID and projects the result into
 * Composite. SearchComposites opens a data context and narrows that query to one parent's
 * donations. It then hands the query to Apply with the caller's QueryModifier, all before the
 * context is disposed.
 */
using System;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Data = Galsanex.Platform.Application.Data;
using System.Linq.Expressions;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, Data.tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Donation.Full, Guid, App>
        {
            #region Searching

            /// <summary>
            /// Returns one page of Composite rows whose ParentID equals the given value. The
            /// modifier goes to both the query builder and Apply, so its effect on filtering versus
            /// paging depends on those two methods.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                // The context is disposed when this block ends, so Apply must produce its
                // PagedResult inside the block. A deferred query returned from here would run
                // against a disposed context.
                using (var ctx = NewDataContext)
                {
                    // The ParentID filter is composed onto the projected IQueryable before
                    // anything executes. This lets it become part of the single query that Apply
                    // runs.
                    var q = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    // Apply receives the same context, so its count and page reads happen while
                    // that context is still open.
                    return q.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Returns an unexecuted query over the caller's context. The caller owns the context's
            /// lifetime and must enumerate the result before disposing it.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                // q supplies the donation's own columns in the projection below.
                var q = search_query(ctx, modifier);

                // A second query built from the same context and modifier; only its title columns
                // are used. The join below needs it as a separate source expression.
                var qq = search_query(ctx, modifier);

                // Inner join of the two queries on DonationID. A donation appearing once in
                // search_query yields one Composite. One appearing n times yields n × n rows,
                // because every left row pairs with every right row that has the same key. A
                // donation missing from either side is dropped.
                var q2 = from obj in q
                         join t in qq
                         on obj.DonationID equals t.DonationID
                         select new Composite()
                         {
                             // Fields from obj are copied one-to-one under the same names, so
                             // Composite mirrors the row shape that search_query produces.
                             DonationID = obj.DonationID,
                             DonationTemplateID = obj.DonationTemplateID,
                             DonationType = obj.DonationType,
                             ParentID = obj.ParentID,
                             ParentSystemClassID = obj.ParentSystemClassID,
                             DonorProfileID = obj.DonorProfileID,
                             DonationCampaignID = obj.DonationCampaignID,
                             FundID = obj.FundID,
                             DonationAppealID = obj.DonationAppealID,
                             SolicitorPersonID = obj.SolicitorPersonID,
                             DonatedOn = obj.DonatedOn,
                             Amount = obj.Amount,
                             Note = obj.Note,
                             DonorsNote = obj.DonorsNote,
                             PersonalizedNote = obj.PersonalizedNote,
                             GivingName = obj.GivingName,
                             SendInitialThankYou = obj.SendInitialThankYou,
                             InitialThankYouID = obj.InitialThankYouID,
                             SendYearEndThankYou = obj.SendYearEndThankYou,
                             YearEndThankYouID = obj.YearEndThankYouID,
                             SendPledgeCompleteThankYou = obj.SendPledgeCompleteThankYou,
                             PledgeCompleteThankYouID = obj.PledgeCompleteThankYouID,
                             InHonorOf = obj.InHonorOf,
                             InMemoryOf = obj.InMemoryOf,
                             MetaDataGroupID = obj.MetaDataGroupID,
                             InvoiceID = obj.InvoiceID,
                             InKind = obj.InKind,
                             DonationTemplateGivingLevelID = obj.DonationTemplateGivingLevelID,
                             Created = obj.Created,
                             CreatedBy = obj.CreatedBy,
                             Modified = obj.Modified,
                             ModifiedBy = obj.ModifiedBy,
                             Renewable = obj.Renewable,
                             RenewedFromDonationID = obj.RenewedFromDonationID,
                             DonationRecurTemplateID = obj.DonationRecurTemplateID,
                             TransactionId = obj.TransactionId,
                             Anonymous = obj.Anonymous,
                             GiftMatchingName = obj.GiftMatchingName,
                             MatchingGiftDonationID = obj.MatchingGiftDonationID,
                             SendRecurringGiftThankYou = obj.SendRecurringGiftThankYou,
                             RecurringGiftThankYouID = obj.RecurringGiftThankYouID,
                             DaysOfMonth = obj.DaysOfMonth,
                             PledgeEveryCount = obj.PledgeEveryCount,
                             PledgeEveryInterval = obj.PledgeEveryInterval,
                             PledgeForCount = obj.PledgeForCount,
                             PledgeForInterval = obj.PledgeForInterval,
                             InKindDescription = obj.InKindDescription,
                             InKindPerceivedValue = obj.InKindPerceivedValue,
                             InKindFairMarketValue = obj.InKindFairMarketValue,
                             OnlinePaymentType = obj.OnlinePaymentType,
                             eCheckNameOnAccount = obj.eCheckNameOnAccount,
                             eCheckTypeOfAccount = obj.eCheckTypeOfAccount,
                             CreditCardNameOnCard = obj.CreditCardNameOnCard,
                             CreditCardLastFour = obj.CreditCardLastFour,
                             ValueReceived = obj.ValueReceived,
                             ValueReceivedDate = obj.ValueReceivedDate,
                             ValueReceivedDescription = obj.ValueReceivedDescription,
                             TrackingData = obj.TrackingData,
                             MatchingGiftDonationTitle = t.MatchingGiftDonationTitle,
                             DonationAppealTitle = t.DonationAppealTitle,
                             DonationCampaignTitle = t.DonationCampaignTitle,
                             DonationTemplateTitle = t.DonationTemplateTitle,
                             DonationTemplateGivingLevelTitle = t.DonationTemplateGivingLevelTitle,
                             DonorProfileTitle = t.DonorProfileTitle,
                             FundTitle = t.FundTitle,
                             MetaDataGroupTitle = t.MetaDataGroupTitle,
                             SolicitorPersonTitle = t.SolicitorPersonTitle,
                             ParentSystemClassTitle = t.ParentSystemClassTitle,
                             InitialThankYouTitle = t.InitialThankYouTitle,
                             PledgeCompleteThankYouTitle = t.PledgeCompleteThankYouTitle,
                             YearEndThankYouTitle = t.YearEndThankYouTitle,
                             RecurringGiftThankYouTitle = t.RecurringGiftThankYouTitle,
                             DonationRecurTemplateTitle = t.DonationRecurTemplateTitle,
                             InvoiceTitle = t.InvoiceTitle,
                             ParentTitle = t.ParentTitle,
                         };
                // Nothing has run yet. Callers may keep composing Where or ordering clauses before
                // the query executes.
                return q2;
            }

            #endregion
        }

    }
}
