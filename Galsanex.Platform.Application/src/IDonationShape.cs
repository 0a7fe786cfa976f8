/*
 * Contract for a donation form's data: donor identity and contact text, gift amounts and
 * recurrence, pledge terms inherited from IPledgeShape, payment options, fund and campaign links,
 * and in-kind details. An implementer must also validate these values and turn them into Donation
 * records, one method for a gift and one for a pledge. Dates, intervals and choices such as
 * GiveOption and RecurType are strings, so any parsing or checking falls to the implementing type.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public interface IDonationShape : IPledgeShape
    {
        bool UseDonorNameIfNoParent { get; }
        string DescriptionForAuthnet { get; set; }
        /// <summary>
        /// Gift and pledge both come back as Donation; the signatures do not tell them apart, so
        /// callers choose by which method they call.
        /// </summary>
        Donation EmitGift();
        Donation EmitPledge();
        ValidationResultCollection Validate();
        /// <summary>
        /// The override is nullable, so callers may pass no template ID and leave the choice to the
        /// implementation.
        /// </summary>
        void ApplyAppropriateDonationTemplate(Guid? OverrideDonationTemplateID);
        string AuthNetDescriptionGiveOption();

        Guid DonationID { get; set; }
        bool LoggedIn { get; set; }
        Guid? ParentID { get; set; }
        int? ParentSystemClassID { get; set; }
        string DonorFirstName { get; set; }
        string DonorLastName { get; set; }
        Guid? DonorProfileID { get; set; }
        Guid? MetaDataGroupID { get; set; }
        ParameterDictionary MetaDatas { get; set; }
        string GivingName { get; set; }
        List<DonorProfile.Full> DonorProfiles { get; set; }
        bool DonateAnonymously { get; set; }
        string EmailAddressText { get; set; }
        string PhoneNumberText { get; set; }
        string CountryCode { get; set; }
        string AddressLine1 { get; set; }
        string City { get; set; }
        string Region { get; set; }
        string PostalCode { get; set; }
        string GiveOption { get; set; }
        string GiveOncePaymentScheduleChoice { get; set; }
        string StartDate { get; set; }
        decimal? Amount { get; set; }
        /// <summary>
        /// Redeclares IPledgeShape.OneTimeAmount with the same signature, hiding it; one public
        /// property on the implementing class satisfies both.
        /// </summary>
        decimal? OneTimeAmount { get; set; }
        string RecurEveryInterval { get; set; }
        int RecurEveryCount { get; set; }
        string DaysOfMonth { get; set; }
        string RecurType { get; set; }
        string InHonorOf { get; set; }
        string InMemoryOf { get; set; }
        string FuturePayDate { get; set; }
        string PastPayDate { get; set; }
        decimal? ImmediateAmount { get; set; }
        PaymentOptionsShape PaymentOptions { get; set; }
        Guid? FundID { get; set; }
        Guid? DonationAppealID { get; set; }
        Guid? DonationCampaignID { get; set; }
        Guid? DonationTemplateID { get; set; }
        bool ShowGivingLevels { get; set; }
        List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }
        Guid? DonationTemplateGivingLevelID { get; set; }
        string DonorProfileTitle { get; set; }
        string AddressTitle { get; set; }
        string PhoneNumberTitle { get; set; }
        string EmailAddressTitle { get; set; }
        string GiftMatchingName { get; set; }
        string InKindDescription { get; set; }
        decimal? InKindPerceivedValue { get; set; }
        decimal? InKindFairMarketValue { get; set; }
        bool InKind { get; set; }
        bool IsActualizedRecurGift { get; set; }
        Guid? DonationRecurTemplateID { get; set; }
        bool AllowInsertOnlyByDonationID { get; set; }
        bool UseExistingDonationID { get; set; }
        string TrackingData { get; set; }
    }
}
