/*
 * Defines a datasource for donation thank-yous, titled as excluding internal ones, with rows of
 * type DonationThankYouQuery. GetRawData does no querying itself: it creates a new
 * DonationThankYouQuery and hands it the same parameters, modifier and selected IDs, so the rows
 * and any filtering come from that class. This class differs from it only in its own GUID, title
 * and view type, and it names DonationID as the metadata parent property. The properties list
 * letter-merge fields, mostly strings, covering the donation, donor contact, appeal, campaign,
 * fund, tribute and in-kind details.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Datasources
{
    public class DonationThankYouNoInternalQuery : GalsanexDatasourceBase<Donation, DonationThankYouQuery, DonationThankYouNoInternalQuery>
    {
        public override List<DonationThankYouQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
        {
            // A new DonationThankYouQuery is built on each call, so no state from this instance
            // reaches it. All three arguments are passed through unchanged.
            return new DonationThankYouQuery().GetRawData(Parameters,  modifier,  Selected);
        }

        public override Type ViewName()
        {
            return typeof(Views.DonationView);
        }

        public override Guid DatasourceID()
        {
            return new Guid("9C7346E8-3CD4-4905-9892-7937D40118DB");
        }

        public override string DatasourceTitle()
        {
            return "Thank Yous for Donation (Excluding Internal)";
        }
        public override string MetaDataParentPropertyName()
        {
            // The returned string matches the name of the DonationID property declared below; if
            // that property is renamed, this string must change with it.
            return "DonationID";
        }
        public Guid DonationID { get; set; }

        public string DonationType { get; set; }

        public string DonatedOn { get; set; }
        /// <summary>
        /// DonatedOn has long and short variants, so a template can choose the date form it needs.
        /// </summary>
        public string DonatedOnLong { get; set; }
        public string DonatedOnShort { get; set; }
        public string GivingName { get; set; }
        /// <summary>
        /// Amounts in this class are strings rather than decimals, so they hold text ready to print
        /// and cannot be summed or compared as numbers.
        /// </summary>
        public string DonatedAmount { get; set; }



        /// <summary>
        /// The total paid, this year's payments and last year's payments are kept as separate
        /// fields.
        /// </summary>
        public string AmountPaid { get; set; }
        public string AmountPaidThisYear { get; set; }
        public string AmountPaidLastYear { get; set; }


        public string LastPaymentDueDate { get; set; }

        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Nickname { get; set; }
        public string AddressSalutationFirstName { get; set; }
        public string AddressSalutationLastName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string AddressGreeting{ get;   set; }
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }



        public string AppealTitle { get; set; }
        public string AppealCode { get; set; }
        public string AppealGoalAmount { get; set; }
        public string AppealAmountRaised { get; set; }



        public string CampaignTitle { get; set; }
        public string CampaignBeginDate { get; set; }
        public string CampaignEndDate { get; set; }
        public string CampaignGoalAmount { get; set; }
        public string CampaignAmountRaised { get; set; }
        public string CampaignCode { get; set; }


        public string FundTitle { get; set; }
        public string FundCode { get; set; }
        public string FundGoalAmount { get; set; }
        public string FundAmountRaised { get; set; }
        public string MetaDataText { get; set; }
        public string PersonalizedNote { get; set; }

        public string DonorProfileGreeting { get; set; }


        public string InHonorOf { get; set; }

        public string InMemoryOf { get; set; }
        public bool InKind { get; set; }
        /// <summary>
        /// CurrentDay and CurrentDayLong pair like DonatedOn and DonatedOnLong, giving two text
        /// forms of one date.
        /// </summary>
        public string CurrentDay { get; set; }
        public string CurrentDayLong { get; set; }
        public string InKindDescription { get; set; }
        public string InKindFairMarketValue { get; set; }
        public string InKindPerceivedValue { get; set; }
        /// <summary>
        /// The metadata group list is marked DoNotExport; MetaDatas below holds metadata as a
        /// ParameterDictionary.
        /// </summary>
        [DoNotExport]
        public List<MetaDataGroupItem> MetaDataGroupItems { get; set; }
        public ParameterDictionary MetaDatas { get; set; }


    }
}
