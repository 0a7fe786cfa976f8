/*
 * A flat, settable record describing one donation row, with every value held in a property and no
 * logic of its own. The properties are grouped into the donation itself, its parent record, the
 * donor profile, the delivery address, the campaign, fund and appeal, the last payment, fields for
 * each payment method, and extra notes. The overrides at the top give the base class a fixed view
 * type, a fixed identifier, a display title and the name of the property that links metadata to a
 * row. Nothing here fills the properties, so whatever code creates an instance must set them.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// The class passes itself as both the second and third generic arguments, with Donation as the
    /// first.
    /// </summary>
    public class DonationFullQuery : GalsanexDatasourceBase<Donation, DonationFullQuery, DonationFullQuery>
    {
        public override Type ViewName() { return typeof(Views.DonationView); }
        /// <summary>
        /// A new Guid is parsed from the same literal on each call, so every call returns an equal
        /// value.
        /// </summary>
        public override Guid DatasourceID() { return new Guid("371FA8AD-63E5-4B69-B61E-7097EC551D0F"); }
        public override string DatasourceTitle() { return "Donation Standard"; }

        /// <summary>
        /// This string matches the DonationID property below by hand, not through nameof. Renaming
        /// that property would leave the two out of step without a compile error.
        /// </summary>
        public override string MetaDataParentPropertyName()
        {
            return "DonationID";
        }

        #region Donation details

        /// <summary>
        /// An unset Guid property holds Guid.Empty, not null.
        /// </summary>
        public Guid DonationID { get; set; }
        public Guid DonorProfileID { get; set; }
        public string PersonIDs { get; set; }

        public string DonationType { get; set; }
        /// <summary>
        /// This is a non-nullable decimal, so an unset value reads as 0. The pledge, campaign, fund
        /// and appeal amounts are nullable and can hold no value at all.
        /// </summary>
        public decimal AmountDonated { get; set; }
        /// <summary>
        /// Each amount has a paired Formatted string. The two are set separately, and nothing in
        /// this class keeps them in agreement.
        /// </summary>
        public string AmountDonatedFormatted { get; set; }

        public decimal? PledgeAmountPaid { get; set; }
        public string PledgeAmountPaidFormatted { get; set; }

        public decimal? PledgeRemainingAmount { get; set; }
        public string PledgeRemainingAmountFormatted { get; set; }


        /// <summary>
        /// All four date variants are plain strings, so this class does no date parsing or
        /// formatting.
        /// </summary>
        public string DonatedOn { get; set; }
        public string DonatedOnLong { get; set; }
        public string DonatedOnShort { get; set; }
        public string DonatedOnMonthDayYear { get; set; }

        public string DonationTemplate { get; set; }

        #endregion Donation details

        #region Related data

        /// <summary>
        /// ParentSystemClassID carries the DoNotExport attribute, as do the campaign, fund and
        /// appeal IDs. The readable names and codes beside those IDs are left unmarked.
        /// </summary>
        [DoNotExport]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// ParentID, ParentTitle and ParentType describe the record this donation hangs from,
        /// alongside the person or company name fields.
        /// </summary>
        public Guid ParentID { get; set; }
        public string ParentTitle { get; set; }

        public string ParentType { get; set; }
        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
        public string CompanyName { get; set; }

        #endregion Related data

        #region DonorProfileDetails

        public string DonorProfileGivingName { get; set; }
        public string DonorProfileGreeting { get; set; }

        public string DonorProfileAddressLine1 { get; set; }
        public string DonorProfileAddressLine2 { get; set; }
        public string DonorProfileCity { get; set; }
        public string DonorProfileRegion { get; set; }
        public string DonorProfilePostalCode { get; set; }
        public string DonorProfileCountryCode { get; set; }

        public string DonorProfileEmailAddressTitle { get; set; }
        public string DonorProfilePhoneNumberTitle { get; set; }

        public string GivingNameOnDonation { get; set; }
        public string MembersInDonorProfile { get; set; }

        #endregion DonorProfileDetails

        #region Program of Wards Data

        public string CurrentProgramOfWards { get; set; }
        public string Roles { get; set; }

        public string MemberTags { get; set; }

        #endregion Program of Wards Data


        #region Donation delivery address

        public string AddressSalutationFirstname { get; set; }
        public string AddressSalutationLastname { get; set; }
        public string AddressFamilySalutation { get; set; }
        public string AddressTitle { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }

        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        #endregion Donation delivery address

        #region Donation campaign details

        /// <summary>
        /// This ID is a nullable Guid, so a row can carry no campaign. The same holds for the fund
        /// and the appeal.
        /// </summary>
        [DoNotExport]
        public Guid? DonationCampaignID { get; set; }
        public string Campaign { get; set; }
        public string CampaignCode { get; set; }
        
        public decimal? CampaignGoalAmount { get; set; }
        public string CampaignGoalAmountFormatted { get; set; }

        public decimal? CampaignRaised { get; set; }
        public string CampaignRaisedFormatted { get; set; }

        #endregion

        #region Donation fund details

        [DoNotExport]
        public Guid? FundID { get; set; }

        public string Fund { get; set; }
        public string FundCode { get; set; }

        public decimal? FundGoalAmount { get; set; }
        public string FundGoalAmountFormatted { get; set; }

        public decimal? FundRaised { get; set; }
        public string FundRaisedFormatted { get; set; }

        #endregion Donation fund details

        #region Donation campaign details

        [DoNotExport]
        public Guid? DonationAppealID { get; set; }

        public string Appeal { get; set; }
        public string AppealCode { get; set; }
        
        public decimal? AppealGoalAmount { get; set; }
        public string AppealGoalAmountFormatted { get; set; }

        public decimal? AppealRaised { get; set; }
        public string AppealRaisedFormatted { get; set; }

        #endregion

        #region Fields related to the Donation_LastPaymentView

        /// <summary>
        /// The last-payment date is held as a string, while the amount is a nullable decimal with
        /// its own formatted copy.
        /// </summary>
        public string LastPaymentMethod { get; set; }

        public string LastPaymentDate { get; set; }
        public string LastPaymentNumber {get;set;}

        public decimal? LastPaymentAmount {get;set;}
        public string LastPaymentAmountFormatted { get; set; }

        #endregion Fields related to the Donation_LastPaymentView

        #region Donation payment method details

        #region Credit Card Payment

        /// <summary>
        /// Each region below holds fields for one payment method. All of them exist on every
        /// instance, whatever method was used.
        /// </summary>
        public string LastFourOnCreditCard { get; set; }
        public string NameOnCard { get; set; }
        #endregion Credit Card Payment

        #region Check Payment

        /*
        * Check numbers don't have to be numeric.
        */
        public string CheckNumber { get; set; }
        public string NameOnCheck { get; set; }

        #endregion Check Payment

        #region Adjustment Payment

        public string AdjustmentReason { get; set; }
        public string AdjustmentApprovedByOther { get; set; }
        public string AdjustmentComments { get; set; }
        #endregion Adjustnment Payment

        #region Other Payment

        public string OtherPaymentType { get; set; }
        public string OtherPaymentName { get; set; }
        public string OtherPaymentAccountNumber { get; set; }
        public string OtherPaymentNote { get; set; }
        #endregion Other Payment

        #region Cash Payment

        public string CashTakenFrom { get; set; }
        public string CashGivenTo { get; set; }

        #endregion Cash Payment

        #endregion Donation payment method details


        #region Additional donation details

        public string PersonalizedNote { get; set; }

        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }

        #region In Kind only

        /// <summary>
        /// InKind is a non-nullable bool, so an unset value reads as false.
        /// </summary>
        public bool InKind { get; set; }
        public string InKindDescription { get; set; }

        #endregion Other Payment

        public string Notes { get; set; }

        #region Goods & Services

        //ValueReceived is the dollar Amount of the Goods & Service Received
        public decimal? ValueReceived { get; set; }
        /// <summary>
        /// As with the other dates, the date the value was received is kept as text.
        /// </summary>
        public string ValueReceivedDate { get; set; }
        public string ValueReceivedDescription { get; set; }

        #endregion Goods & Services

        #endregion Additional dononation details

        #region Postback Specific Fields

        /// <summary>
        /// TrackingData is a single free-form string.
        /// </summary>
        public string TrackingData { get; set;}

        #endregion Postback Specific Fields

        /// <summary>
        /// The constructor sets nothing. Every property starts at its default: null strings, zero
        /// amounts, Guid.Empty IDs, null nullable values and a false InKind.
        /// </summary>
        public DonationFullQuery() : base()
        {
        }
    }
}
