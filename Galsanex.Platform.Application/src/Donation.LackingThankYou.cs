/*
 * Finds donations that still need a given kind of thank-you and returns them as a paged result.
 * GetLackingThankYou starts from the donation search query built with the caller's modifier and
 * joins it to the donor profile search query to take the donor's contact details. It then narrows
 * the rows by donation type, by thank-you type and by optional fund, appeal and campaign IDs. The
 * filtered query goes to Apply with the same data context and modifier before the context is
 * disposed.
 */
#pragma warning disable 1591
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;


namespace Galsanex.Platform.Application
{
	public partial class Donation : GalsanexPlatformObject<Donation, Data.tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
	{
        public partial class App : GalsanexCrudApplicationLogic<Donation, Data.tw_Donation, Donation.Full, System.Guid, Donation.App>
        {

            /// <summary>
            /// ThankYouType and DonationType are compared with fixed strings using exact,
            /// case-sensitive equality. A value that matches none of them, including null, adds no
            /// filter for that criterion. ThankYouID filters nothing: it is copied onto every
            /// returned row. A null FundID, DonationAppealID or DonationCampaignID also leaves that
            /// criterion open.
            /// </summary>
            public static PagedResult<Donation.Full> GetLackingThankYou(string ThankYouType, string DonationType, Guid ThankYouID, Guid? FundID, Guid? DonationAppealID, Guid? DonationCampaignID, QueryModifier modifier, string DonationFilterType)
            {
                // Every query below is composed against this one context, so Apply has to run
                // before the using block ends and disposes it.
                using (var dc = NewDataContext)
                {
                    // The caller's modifier is given to the donation query here and to Apply at
                    // the end. The donor profile query gets null instead, so the modifier is not
                    // passed to it.
                    var query = search_query(dc, modifier);
                    var query2 = DonorProfile.App.search_query(dc, null);
                    // This is an inner join on DonorProfileID, so a donation whose donor profile
                    // is not returned by the profile query is dropped. Address, email and phone
                    // come from the profile's Actual fields, not from the donation. All other
                    // fields are copied from the donation row.
                    var query3 = query.Join(query2,
                                            d => d.DonorProfileID,
                                            dp => dp.DonorProfileID,
                                            (d, dp) => new Donation.Full(d)
                                            {
                                                DonationID = d.DonationID,
                                                DonationTemplateID = d.DonationTemplateID,
                                                DonorProfileID = d.DonorProfileID,
                                                DonorProfileTitle = d.DonorProfileTitle,
                                                DonorsNote = d.DonorsNote,
                                                PersonalizedNote = d.PersonalizedNote,
                                                SolicitorPersonID = d.SolicitorPersonID,
                                                SolicitorPersonTitle = d.SolicitorPersonTitle,
                                                DonatedOn = d.DonatedOn,
                                                DonationAppealID = d.DonationAppealID,
                                                DonationAppealTitle = d.DonationAppealTitle,
                                                AppealCode = d.AppealCode,
                                                DonationCampaignID = d.DonationCampaignID,
                                                DonationCampaignTitle = d.DonationCampaignTitle,
                                                CampaignCode = d.CampaignCode,
                                                DonationType = d.DonationType,
                                                FundID = d.FundID,
                                                FundTitle = d.FundTitle,
                                                FundCode = d.FundCode,
                                                AddressID = dp.ActualAddressID,
                                                AddressTitle = dp.ActualAddressTitle,
                                                EmailAddressID = dp.ActualEmailAddressID,
                                                EmailAddressTitle = dp.ActualEmailAddressTitle,
                                                PhoneNumberID = dp.ActualPhoneNumberID,
                                                PhoneNumberTitle = dp.ActualPhoneNumberTitle,
                                                Amount = d.Amount,
                                                InKind = d.InKind,
                                                GivingName = d.GivingName,
                                                InHonorOf = d.InHonorOf,
                                                SendInitialThankYou = d.SendInitialThankYou,
                                                InitialThankYouID = d.InitialThankYouID,
                                                InitialThankYouTitle = d.InitialThankYouTitle,
                                                RecurringGiftThankYouID = d.RecurringGiftThankYouID,
                                                RecurringGiftThankYouTitle = d.RecurringGiftThankYouTitle,
                                                SendRecurringGiftThankYou = d.SendRecurringGiftThankYou,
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
                                                Created = d.Created,
                                                CreatedBy = d.CreatedBy,
                                                Modified = d.Modified,
                                                ModifiedBy = d.ModifiedBy,
                                                ThankYouID = ThankYouID
                                            });

                    // Each branch adds a Where on the projected Donation.Full, so the type filter
                    // applies after the join. If DonationType matches no branch, donations of
                    // every type stay in the result.
                    if (DonationType == "Gift")
                    {
                        query3 = query3.Where(x => x.DonationType == "Gift");
                    }
                    else if (DonationType == "Open Pledge")
                    {
                        query3 = query3.Where(x => x.DonationType == "Open Pledge");
                    }
                    else if (DonationType == "Completed Pledge")
                    {
                        query3 = query3.Where(x => x.DonationType == "Completed Pledge");
                    }
                    else if (DonationType == "Recur Gift")
                    {
                        query3 = query3.Where(x => x.DonationType == "Recur Gift");
                    }
                    else if (DonationType == "Pledge")
                    {
                        // Pledge is treated as Completed Pledge, so open pledges are left out. A
                        // caller asking for Pledge gets the same rows as one asking for Completed
                        // Pledge.
                        DonationType = "Completed Pledge";
                        query3 = query3.Where(x => x.DonationType == "Completed Pledge");
                    }

                    // A donation lacks a thank-you when its ID for that kind is still null and its
                    // matching Send flag is true. For example, under Initial, a gift with
                    // SendInitialThankYou true and no InitialThankYouID is kept. Once an
                    // InitialThankYouID is recorded, or if the flag is false, that gift drops out.
                    if (ThankYouType == "Initial")
                    {
                        query3 = query3.Where(d => d.InitialThankYouID == default(Guid?) && d.SendInitialThankYou);
                    }
                    else if (ThankYouType == "Pledge Complete")
                    {
                        query3 = query3.Where(d => d.PledgeCompleteThankYouID == default(Guid?) && d.SendPledgeCompleteThankYou);
                    }
                    else if (ThankYouType == "Year-End")
                    {
                        query3 = query3.Where(d => d.YearEndThankYouID == default(Guid?) && d.SendYearEndThankYou);
                    }
                    else if (ThankYouType == "Recurring Gifts")
                    {
                        query3 = query3.Where(d => d.RecurringGiftThankYouID == default(Guid?) && d.SendRecurringGiftThankYou);
                    }

                    // Each optional ID adds an equality filter only when it is supplied. The
                    // filters combine with AND, so passing both FundID and DonationAppealID keeps
                    // only donations that match both.
                    if (DonationCampaignID != null)
                        query3 = query3.Where(x => x.DonationCampaignID == DonationCampaignID);

                    if (DonationAppealID != null)
                        query3 = query3.Where(x => x.DonationAppealID == DonationAppealID);

                    if (FundID != null)
                        query3 = query3.Where(x => x.FundID == FundID);

                    // The same modifier goes to Apply on the joined and filtered query, which
                    // produces the PagedResult returned to the caller while dc is still open.
                    return query3.Apply(dc, modifier);
                }
            }
        }

	}
}
#pragma warning restore 1591
