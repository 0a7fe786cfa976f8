/*
 * Builds the query behind the filtered donation list. BuildQuery starts from the donation search
 * query shaped by a QueryModifier and inner-joins each donation to its donor profile. It fills the
 * address, email and phone fields from the profile's own contact records. It then narrows the rows
 * with up to three optional string filters, for anonymity, gift matching and donation kind, each
 * matched against fixed string values. Each step only composes IQueryable expressions, and the
 * chain is returned without being run.
 */
using System;
using System.Data.Linq.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, Galsanex.Platform.Application.Data.tw_Donation>, IDonation, IFilterable ,Galsanex.Common.Lib.Application.IUserAware<Donation.Full>
    {
        public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Donation, Galsanex.Platform.Application.Data.tw_Donation, Donation.Full, System.Guid, Donation.App>
        {
            #region fields
            #endregion

            #region service methods
            /// <summary>
            /// Each filter argument is optional: null or empty skips that filter. A value that
            /// matches none of the recognised strings also adds no condition, so a typo in a caller
            /// silently returns the unfiltered set. The filters that do apply stack as successive
            /// Where clauses, so together they act as a logical AND.
            /// </summary>
            public static IQueryable<Full> BuildQuery(PlatformDataContext ctx,Galsanex.Common.Lib.QueryModifier modifier, string DonationFilterType, string GiftMatchingFilter, string AnonymousFilter)
            {
                // Runs before search_query because search_query reads the same modifier, so any
                // date handling done here is already in place when the donation search is built.
                ClientSettings.ClientSettingsHelper.ProcessDateFilter(modifier);
                var clientNow = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();
                // The caller's modifier reaches only this donation side of the join.
                IQueryable<Full> searchQuery = search_query(ctx, modifier);

                // Called with null instead of the caller's modifier, so the caller's filters do
                // not narrow the donor profile side of the join.
                var donorprofile_query = DonorProfile.App.search_query(ctx, null);

                // An inner join keeps only donations whose DonorProfileID matches a row in
                // donorprofile_query. The contact IDs come from the profile's Actual... columns,
                // not from the donation. Each title is a correlated lookup that takes the first
                // match and is null when there is none. An address title joins Address1, Address2
                // only when it is non-empty, City, Region and PostalCode. For example, the parts
                // A1, A2, C, R and P give "A1 A2, C, R P". With Address2 empty they give "A1, C, R
                // P".
                var query = searchQuery
                    .Join(donorprofile_query, d => d.DonorProfileID, dp => dp.DonorProfileID, (d, dp) => new Full(d)
                    {
                        DonationID = d.DonationID,
                        DonationTemplateID = d.DonationTemplateID,
                        Anonymous = d.Anonymous,
                        DonorProfileID = d.DonorProfileID,
                        DonorProfileTitle = d.DonorProfileTitle,
                        DonorsNote = d.DonorsNote,
                        DonationSubType = d.DonationSubType,
                        PersonalizedNote = d.PersonalizedNote,
                        SolicitorPersonID = d.SolicitorPersonID,
                        SolicitorPersonTitle = d.SolicitorPersonTitle,
                        DonatedOn = d.DonatedOn,
                        DonationAppealID = d.DonationAppealID,
                        DonationAppealTitle = d.DonationAppealTitle,
                        DonationCampaignID = d.DonationCampaignID,
                        DonationCampaignTitle = d.DonationCampaignTitle,
                        DonationType = d.DonationType,
                        PaidInFull = d.PaidInFull,
                        InKind = d.InKind,
                        FundID = d.FundID,
                        FundTitle = d.FundTitle,
                        AddressID = dp.ActualAddressID,
                        AddressTitle =
                            ctx.tw_Addresses.Where(x => x.AddressID == ((Guid?)dp.ActualAddressID))
                            .Select(x =>
                                x.Address1 +
                                ((x.Address2 == null || x.Address2 == "") ? "" : " " + x.Address2) + ", " +
                                (x.City ?? "") + ", " + (x.Region ?? "") + " " + (x.PostalCode ?? ""))
                            .FirstOrDefault(),
                        EmailAddressID = dp.ActualEmailAddressID,
                        EmailAddressTitle =
                            ctx.tw_EmailAddresses.Where(x => x.EmailAddressID == ((Guid?)dp.ActualEmailAddressID))
                            .Select(x =>
                                x.Email
                            )
                            .FirstOrDefault(),
                        PhoneNumberID = dp.ActualPhoneNumberID,
                        PhoneNumberTitle =
                            ctx.tw_PhoneNumbers.Where(x => x.PhoneNumberID == ((Guid?)dp.ActualPhoneNumberID))
                            .Select(x =>
                                x.Number
                            )
                            .FirstOrDefault(),
                        Amount = d.Amount,
                        GivingName = d.GivingName,
                        InHonorOf = d.InHonorOf,
                        SendInitialThankYou = d.SendInitialThankYou,
                        InitialThankYouID = d.InitialThankYouID,
                        InitialThankYouTitle = d.InitialThankYouTitle,
                        InMemoryOf = d.InMemoryOf,
                        InvoiceID = d.InvoiceID,
                        InvoiceTitle = d.InvoiceTitle,
                        MetaDataGroupID = d.MetaDataGroupID,
                        MetaDataGroupTitle = d.MetaDataGroupTitle,
                        Note = d.Note,
                        ParentID = d.ParentID,
                        ParentTitle = d.ParentTitle,
                        ParentSystemClassID = d.ParentSystemClassID,
                        ParentSystemClassTitle = d.ParentSystemClassTitle,
                        SendPledgeCompleteThankYou = d.SendPledgeCompleteThankYou,
                        PledgeCompleteThankYouID = d.PledgeCompleteThankYouID,
                        PledgeCompleteThankYouTitle = d.PledgeCompleteThankYouTitle,
                        SendYearEndThankYou = d.SendYearEndThankYou,
                        YearEndThankYouID = d.YearEndThankYouID,
                        YearEndThankYouTitle = d.YearEndThankYouTitle,
                        SearchName = d.SearchName,
                        Created = d.Created,
                        CreatedBy = d.CreatedBy,
                        Modified = d.Modified,
                        ModifiedBy = d.ModifiedBy,
                        Overdue = d.Overdue,
                        AmountDue = d.AmountDue,
                        PercentComplete = d.PercentComplete,
                        DonationRecurTemplateID = d.DonationRecurTemplateID,
                        GiftMatchingName = d.GiftMatchingName,
                        MatchingGiftDonationID = d.MatchingGiftDonationID,
                        MatchingGiftDonationTitle = d.MatchingGiftDonationTitle,
                        IsGiftMatchingComplete = d.IsGiftMatchingComplete,
                        IsGiftMatchWaiting = d.IsGiftMatchWaiting,
                        IsOtherGiftMatch = d.IsOtherGiftMatch,
                        OtherMatchingGiftDonationID = d.OtherMatchingGiftDonationID

                    });

                //Filter Donations by Anonymous True
                //param "AnonymousFilter" translates to the following:
                //      Not Anonymous -> Anonymous = false
                //      Anonymous -> Anonymous = true
                //      _default -> no check
                    if (!String.IsNullOrEmpty(AnonymousFilter))
                    {
                       // The match is exact and case-sensitive, so a value such as "anonymous"
                       // applies no filter.
                       if(AnonymousFilter == "Anonymous")
                        query = query.Where(x  => x.Anonymous);
                       else if (AnonymousFilter == "Not Anonymous")
                           query = query.Where(x => x.Anonymous == false);
                    }

                //Filter Donations by GiftMatchingFilter
                //param "GiftMatchingFilter" translates to the following:
                //      None -> All Donations without any gift matching
                //      Matched -> All Donations have a match
                //      UnMatched -> All Donations that DO NOT have a Match and are not a Matching Donation
                //      AnyMatching -> All donations except those marked as None
                //      _default -> no check
                if (!String.IsNullOrEmpty(GiftMatchingFilter))
                {
                    // Three signals decide a row's matching state: a non-empty GiftMatchingName, a
                    // set MatchingGiftDonationID, and any donation whose MatchingGiftDonationID
                    // points back to this DonationID, found by the Contains subquery over all
                    // tw_Donations. "AnyMatching" is written as the negation of the "None"
                    // condition. A donation that another donation points to passes "Matched" even
                    // with no name of its own. For example, a row with name "X", a null
                    // MatchingGiftDonationID and one donation pointing back to it is Matched, not
                    // UnMatched.
                    if (GiftMatchingFilter == "None")
                        query = query.Where(x => (x.GiftMatchingName == null || x.GiftMatchingName == "") && x.MatchingGiftDonationID == null && ctx.tw_Donations.Select(d => d.MatchingGiftDonationID).Contains(x.DonationID) == false);
                    else if (GiftMatchingFilter == "AnyMatching")
                        query = query.Where(x => (x.GiftMatchingName != null && x.GiftMatchingName != "") || x.MatchingGiftDonationID != null || ctx.tw_Donations.Select(d => d.MatchingGiftDonationID).Contains(x.DonationID));

                    else if (GiftMatchingFilter == "Matched")
                        query = query.Where(x => (x.GiftMatchingName != null && x.GiftMatchingName != "" && x.MatchingGiftDonationID != null) || ctx.tw_Donations.Select(d => d.MatchingGiftDonationID).Contains(x.DonationID));

                    else if (GiftMatchingFilter == "UnMatched")
                        query = query.Where(x => x.GiftMatchingName != null && x.GiftMatchingName != "" && x.MatchingGiftDonationID == null && ctx.tw_Donations.Select(d => d.MatchingGiftDonationID).Contains(x.DonationID)==false);
                }

                // The DonationFilterType options are exclusive choices. Each value adds one
                // condition, and only the first matching branch runs.
                if (!String.IsNullOrEmpty(DonationFilterType))
                {
                    // Most options compare DonationType with a fixed stored string, and the pledge
                    // options also check DonationSubType. "AllPaid" and "InKindDonation" test
                    // flags instead, so they can return rows of any DonationType. For example,
                    // "AllPledges" keeps both "Open Pledge" and "Completed Pledge" rows, while
                    // "AutomaticPledgesOpen" keeps only open pledges whose DonationSubType is
                    // "Automatic Payments".
                    if (DonationFilterType == "RecurringGifts")
                        query = query.Where(x => x.DonationType == "Recur Gift");
                    else if (DonationFilterType == "OnetimeGifts")
                        query = query.Where(x => x.DonationType == "Gift");
                    else if (DonationFilterType == "CompletedPledges")
                        query = query.Where(x => x.DonationType == "Completed Pledge");
                    else if (DonationFilterType == "OpenPledges")
                        query = query.Where(x => x.DonationType == "Open Pledge");
                    else if (DonationFilterType == "AllPledges")
                        query = query.Where(x => x.DonationType == "Open Pledge" || x.DonationType == "Completed Pledge");
                    else if (DonationFilterType == "AllPaid")
                        query = query.Where(x => x.PaidInFull == true);
                    else if (DonationFilterType == "AutomaticPledgesOpen")
                        query = query.Where(x => x.DonationType == "Open Pledge" && x.DonationSubType== "Automatic Payments");
                    else if (DonationFilterType == "OfflinePledgesOpen")
                        query = query.Where(x => x.DonationType == "Open Pledge" && x.DonationSubType == "Offline Payments");
                    else if (DonationFilterType == "InKindDonation")
                        query = query.Where(x => x.InKind == true);
                }

                // Returns the composed query without enumerating it, so it runs only when the
                // caller iterates it, and the caller can still add clauses.
                return query;
            }
            #endregion

            #region persistence methods
            #endregion
        }
    }
}
