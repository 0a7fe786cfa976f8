/*
 * Manages gift matching between donations, where a donation's MatchingGiftDonationID points at
 * another donation that serves as its match. Query methods find candidate gifts that are on
 * neither side of a link, the original a given match belongs to, and a profile's donations
 * together with matches owned by other profiles. MatchGifts checks both donations inside a
 * read-committed transaction before it sets the link, and DetachMatchingGift clears it.
 * GetNiceGiftMatchingInformation reads the link state back and turns it into a status word and an
 * HTML description.
 */
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System;
using Galsanex.Common.Lib.Validation;
using System.Transactions;
using Galsanex.Common.Lib;
using System.Linq;
using System.Net;
using Galsanex.Common.Admin;
namespace Galsanex.Platform.Application
{
    public partial class Donation
    {

        public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Donation.Full, Guid, App>
        {
            /// <summary>
            /// Returns pageable candidates to attach as a match. It leaves out the donation itself,
            /// donations that already point at a match, in-kind donations and donations already
            /// used as someone's match.
            /// </summary>
            public static PagedResult<Donation.Full> GetUnmatchedGifts(QueryModifier modifier, Guid DonationID)
            {
                using (var ctx = Donation.NewDataContext)
                {
                    var query = search_query(ctx, modifier)
                            .Where(d => d.DonationID != DonationID)
                            .Where(d => d.MatchingGiftDonationID == null)
                            .Where(d => d.InKind == false);
                    // This subquery reads ctx.tw_Donations directly, so a donation pointed at by
                    // any row is excluded, whatever filters the modifier puts on the outer query.
                    query = query.Where(d => ctx.tw_Donations.Where(d2 => d2.MatchingGiftDonationID == d.DonationID).Count() == 0);
                    return query.Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Clears only the original's pointer and saves it, with no transaction. The donation
            /// that served as the match is not changed.
            /// </summary>
            public static ValidationResultCollection DetachMatchingGift(Guid DonationID)
            {
                var d = Get(DonationID);
                d.MatchingGiftDonationID = null;
                return Update(d);
            }
            /// <summary>
            /// DonationID is the original gift and MatchingDonationID becomes its match. Each
            /// failed check returns before anything is written, and disposing the uncompleted scope
            /// rolls it back.
            /// </summary>
            public static ValidationResultCollection MatchGifts(Guid DonationID, Guid MatchingDonationID)
            {
                using (var t = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var originalGift = GetFull(DonationID);
                    // The original is checked for being some other donation's match only when it
                    // has no match yet. An original that already has a match gets its pointer
                    // replaced.
                    if (originalGift.MatchingGiftDonationID.HasValue == false)
                    {
                        var alreadyMatchedFor = GetMatchOfForDonation(DonationID);
                        if (alreadyMatchedFor != null)
                        {
                            result.AddResult("DonationID", string.Format("The donation we are trying to attach the gift to is already the match gift for this donation: {0}, {1}, {2}", alreadyMatchedFor.DonatedOn, alreadyMatchedFor.GivingName, alreadyMatchedFor.DonorProfileTitle));
                            return result;
                        }
                    }
                    var matchingGift = Get(MatchingDonationID);
                    // A candidate that points at its own match is rejected, and the message
                    // describes the donation it points to.
                    if (matchingGift.MatchingGiftDonationID.HasValue)
                    {
                        var alreadyMatched = GetFull(matchingGift.MatchingGiftDonationID.Value);
                        result.AddResult("Matching Donation", string.Format("The gift selected to attach as a match is already matched with some other gift: {0}, {1}, {2}", alreadyMatched.DonatedOn, alreadyMatched.GivingName, alreadyMatched.DonorProfileTitle));
                        return result;
                    }
                    // A candidate that already serves as a match is rejected. For example,
                    // re-matching an original to its current match fails here, because the lookup
                    // finds the original itself.
                    var alreadyMatchedFor2 = GetMatchOfForDonation(MatchingDonationID);
                    if (alreadyMatchedFor2 != null)
                    {
                        result.AddResult("Matching Donation", string.Format("The gift selected to attach as a match is already matched with some other gift: {0}, {1}, {2}", alreadyMatchedFor2.DonatedOn, alreadyMatchedFor2.GivingName, alreadyMatchedFor2.DonorProfileTitle));
                        return result;
                    }

                    // Every earlier failure has returned already, so this is still Success. The +=
                    // merges in Update's validation results.
                    if (result.WasSuccessful)
                    {
                        originalGift.MatchingGiftDonationID = MatchingDonationID;
                        result += Update(originalGift);
                    }
                    // The transaction commits only if Update succeeded. Otherwise disposal rolls
                    // it back.
                    if (result.WasSuccessful)
                    {
                        t.Complete();
                    }
                    return result;
                }
            }
            /// <summary>
            /// Finds the original that DonationID is the match for, meaning the row whose pointer
            /// equals DonationID, or null if there is none.
            /// </summary>
            public static Donation.Full GetMatchOfForDonation(Guid DonationID)
            {
                using (var ctx = Donation.NewDataContext)
                {
                    var query = search_query(ctx, null).Where(d => d.MatchingGiftDonationID == DonationID);
                    return query.FirstOrDefault();
                }
            }
            /// <summary>
            /// Returns the donations that act as matches for any donation of the profile. The
            /// modifier is applied only when paging, not to search_query.
            /// </summary>
            public static PagedResult<Donation.Full> GetMatchDonationFor(Guid DonorProfileID, QueryModifier modifier = null)
            {
                using (var ctx = Donation.NewDataContext)
                {
                    var query = search_query(ctx, null)
                                .Where(d => ctx.tw_Donations.Where(match => match.DonorProfileID == DonorProfileID).Select(match => match.MatchingGiftDonationID).Contains(d.DonationID));
                    return query.Apply(ctx, modifier);
                }
            }
            public static PagedResult<Donation.Full> GetByDonorProfileWithMatches(Guid DonorProfileID, QueryModifier modifier, string DonationFilterType, string GiftMatchingFilter, string AnonymousFilter)
            {
                using (var ctx = Donation.NewDataContext)
                {
                    var cleanDonations = BuildQuery(ctx, modifier, DonationFilterType, GiftMatchingFilter, AnonymousFilter);
                    // Combines the profile's own donations with the matches of its donations,
                    // including matches owned by other profiles. BuildQuery's filters apply to
                    // both halves.
                    var query = cleanDonations.Where(d => ctx.tw_Donations.Where(match => match.DonorProfileID == DonorProfileID).Select(match => match.MatchingGiftDonationID).Contains(d.DonationID)
                                                    || d.DonorProfileID == DonorProfileID);
                    var pagedResults = query.Apply(ctx, modifier);
                    foreach (var donation in pagedResults)
                    {
                        // Only the returned page is relabelled, and only in memory. The type text
                        // is HTML-encoded before being wrapped in markup.
                        if (donation.DonorProfileID != DonorProfileID)
                        {
                            donation.DonationType = string.Format("<span>{0}</span><br/><span style=\"color:Red;font-weight:bold;\" class=\"tw-tiny-text\">(match from other Profile)</span>", WebUtility.HtmlEncode(donation.DonationType));
                        }
                    }
                    return pagedResults;
                }
            }
            /// <summary>
            /// Both outputs stay null for a null donation. Being a match is checked first, so a
            /// match gift reports "Is Match Gift" even if it also names a gift matcher.
            /// </summary>
            public static void GetNiceGiftMatchingInformation(Donation.Full donation, out string GiftMatchingDescription, out string GiftMatchingStatus)
            {
                GiftMatchingDescription = null;
                GiftMatchingStatus = null;
                if (donation == null) return;
                var matchOf = GetMatchOfForDonation(donation.DonationID);
                var isMatchOf = matchOf != null;
                if (isMatchOf)
                {
                    GiftMatchingStatus = "Is Match Gift";
                    // Placeholder {3} is the type and comes first in the text. {1:d} gives a short
                    // date, and {2:C2} gives currency with two decimals in the current culture.
                    GiftMatchingDescription = string.Format("This is the Matching Gift for the {3} made by {0} on {1:d} for {2:C2}.", WebUtility.HtmlEncode(matchOf.DonorProfileTitle), matchOf.DonatedOn.ToDateTimeNullable(), matchOf.Amount, WebUtility.HtmlEncode(matchOf.DonationType));
                }
                else if (string.IsNullOrEmpty(donation.GiftMatchingName) && donation.MatchingGiftDonationID.HasValue == false)
                {
                    GiftMatchingStatus = "None";
                    GiftMatchingDescription = "<h4>None</h4><p>No gift matching in use.</p>";
                }
                else if (string.IsNullOrEmpty(donation.GiftMatchingName) == false && donation.MatchingGiftDonationID.HasValue == false)
                {
                    GiftMatchingStatus = "Waiting";
                    GiftMatchingDescription = string.Format( "<h4>Waiting</h4><p>Waiting on a matching gift from {0}.</p>", WebUtility.HtmlEncode(donation.GiftMatchingName));
                }
                else if (donation.MatchingGiftDonationID.HasValue)
                {
                    var matchingDonation = GetFull(donation.MatchingGiftDonationID.Value);
                    GiftMatchingStatus = "Complete";
                    GiftMatchingDescription = string.Format("This original donation is matched by the {3} made by {0} on {1:d} for {2:C2}.", WebUtility.HtmlEncode(matchingDonation.DonorProfileTitle), matchingDonation.DonatedOn.ToDateTimeNullable(), matchingDonation.Amount, WebUtility.HtmlEncode(matchingDonation.DonationType));
                }
            }
            /// <summary>
            /// This method does no lookup of its own and only passes the ID to the
            /// ChangePledgeShape constructor.
            /// </summary>
            public static ChangePledgeShape GetExistingDonationAsChangePledgeShape(Guid DonationID)
            {
                return new ChangePledgeShape(DonationID);
            }
        }
    }
}
