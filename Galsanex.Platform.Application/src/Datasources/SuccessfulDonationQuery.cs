/*
 * Defines a datasource for successful donations, and the class is its own row type. It does not
 * override GetRawData, so loading rows is left to GalsanexDatasourceBase, and it sets only the
 * fixed view type, GUID and title, with DonationID as the metadata parent property. The properties
 * are the row's columns. Many numeric values come in pairs: a decimal and a Formatted string.
 * Internal IDs and the raw pledge and recurrence settings are marked DoNotExport, while readable
 * titles, codes and descriptions are exported.
 */
using System;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources
{
    public class SuccessfulDonationQuery : GalsanexDatasourceBase<Donation, SuccessfulDonationQuery, SuccessfulDonationQuery>
    {
        public override Type ViewName()
        {
            return typeof(Views.DonationView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("24BB1E51-7542-49E1-B66D-B3FD2B6679B4");
        }

        public override string DatasourceTitle()
        {
            return "Successful Donation";
        }
        public override string MetaDataParentPropertyName()
        {
            // The returned string matches the name of the DonationID property below; renaming that
            // property means changing this string as well.
            return "DonationID";
        }

        /// <summary>
        /// The donation, donor profile and invoice GUIDs are not exported. InvoiceID is nullable,
        /// so a donation can have no invoice.
        /// </summary>
        [DoNotExport]
        public Guid DonationID { get; set; }
        [DoNotExport]
        public Guid DonorProfileID { get; set; }
        [DoNotExport]
        public Guid? InvoiceID { get; set; }
        public string DonationType { get; set; }

        /// <summary>
        /// Each amount here has a number field and a text field with "Formatted" added to the name.
        /// Code that sets one value should also set its partner, or the exported text will not
        /// match the number.
        /// </summary>
        public decimal AmountDonated { get; set; }
        public string AmountDonatedFormatted { get; set; }

        /// <summary>
        /// The pledge amounts are nullable, unlike AmountDonated, so they can be empty for a row.
        /// </summary>
        public decimal? PledgeAmountPaid { get; set; }
        public string PledgeAmountPaidFormatted { get; set; }

        public decimal? PledgeRemainingAmount { get; set; }
        public string PledgeRemainingAmountFormatted { get; set; }
        public string RecurringGiftDescription { get; set; }



        public string PledgeDescription { get; set; }

        public string DonatedOn { get; set; }
        public string DonatedOnLong { get; set; }
        public string DonatedOnShort { get; set; }

        public string GivingName { get; set; }
        public string DonationTemplate { get; set; }

        /// <summary>
        /// The parent record is identified by the int class ID and the GUID below, and both are
        /// hidden from export; ParentTitle and ParentType carry the readable form.
        /// </summary>
        [DoNotExport]
        public int ParentSystemClassID { get; set; }
        [DoNotExport]
        public Guid ParentID { get; set; }
        public string ParentTitle { get; set; }

        public string ParentType { get; set; }

        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
        public string CompanyName { get; set; }


        /// <summary>
        /// The donor profile has its own address and contact fields, separate from the AddressLine1
        /// to EmailAddress group below. Each group has its own hidden ID, DonorProfileAddressID and
        /// AddressID.
        /// </summary>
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
        public string MembersInDonorProfile { get; set; }


        public string CurrentProgramOfWards { get; set; }


        public string Roles { get; set; }
        public string AddressGreeting { get; set; }
        public string AddressSalutationFirstname { get; set; }
        public string AddressSalutationLastname { get; set; }
        public string AddressTitle { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }

        /// <summary>
        /// Campaign, fund and appeal each use the same pattern: a hidden nullable ID, a title and
        /// code, and nullable goal and raised amounts, each with a formatted text form.
        /// </summary>
        [DoNotExport]
        public Guid? DonationCampaignID { get; set; }
        public string Campaign{ get; set; }
        public string CampaignCode  { get; set; }
        public decimal? CampaignGoalAmount  { get; set; }
        public string CampaignGoalAmountFormatted { get; set; }
        public decimal? CampaignRaised { get; set; }
        public string CampaignRaisedFormatted       { get; set; }

        [DoNotExport]
        public Guid? FundID { get; set; }
        public string Fund { get; set; }
        public string FundCode { get; set; }
        public decimal? FundGoalAmount { get; set; }
        public string FundGoalAmountFormatted { get; set; }
        public decimal? FundRaised { get; set; }
        public string FundRaisedFormatted       { get; set; }

        [DoNotExport]
        public Guid? DonationAppealID { get; set; }
        public string Appeal { get; set; }
        public string AppealCode { get; set; }
        public decimal? AppealGoalAmount { get; set; }
        public string AppealGoalAmountFormatted { get; set; }
        public decimal? AppealRaised { get; set; }
        public string AppealRaisedFormatted { get; set; }
        /// <summary>
        /// The LastPayment fields describe the most recent payment: method, date, number and
        /// amount, with the amount also kept as formatted text.
        /// </summary>
        public string LastPaymentMethod { get; set; }

        public string LastPaymentDate { get; set; }

        public string LastPaymentNumber { get; set; }

        public decimal? LastPaymentAmount { get; set; }

        public string LastPaymentAmountFormatted { get; set; }

        /// <summary>
        /// The fields from here to CashGivenTo hold details for different payment methods: card,
        /// check, adjustment, other payment and cash.
        /// </summary>
        public string LastFourOnCreditCard { get; set; }

        public string NameOnCard { get; set; }

        public string CheckNumber { get; set; }

        public string NameOnCheck { get; set; }

        public string AdjustmentReason { get; set; }

        public string AdjustmentApprovedByOther { get; set; }

        public string AdjustmentComments { get; set; }
        public string OtherPaymentType { get; set; }

        public string OtherPaymentName { get; set; }

        public string OtherPaymentAccountNumber { get; set; }

        public string OtherPaymentNote { get; set; }

        public string CashTakenFrom { get; set; }

        public string CashGivenTo { get; set; }

        public string PersonalizedNote { get; set; }

        public string InHonorOf { get; set; }

        public string InMemoryOf { get; set; }
        public bool InKind { get; set; }
        [DoNotExport]
        public Guid? DonorProfileAddressID { get;  set; }
        [DoNotExport]
        public Guid? AddressID { get; set; }

        /// <summary>
        /// The raw pledge schedule settings (days of month, every count and interval, for count and
        /// interval) are hidden from export; PledgeDescription carries the readable text.
        /// </summary>
        [DoNotExport]
        public string DaysOfMonth { get; set; }
        [DoNotExport]
        public int? PledgeEveryCount { get; set; }
        [DoNotExport]
        public string PledgeEveryInterval { get; set; }
        [DoNotExport]
        public int? PledgeForCount { get; set; }
        [DoNotExport]
        public string PledgeForInterval { get; set; }

        /// <summary>
        /// The raw recurrence settings are also hidden; RecurringGiftDescription above is the
        /// exported text form.
        /// </summary>
        [DoNotExport]
        public string RecurType { get; set; }


        [DoNotExport]
        public string RecurDaysOfMonth { get; set; }
        [DoNotExport]
        public string RecurEveryInterval { get; set; }
        [DoNotExport]
        public int? RecurEveryCount { get; set; }



        public string TrackingData { get; set; }



    }
}
