/*
 * Defines the row shape for a datasource over Donation records that carries thank-you fields such
 * as donor name and address, appeal, campaign and fund figures, and in-honor and in-kind details.
 * The base class is given Donation as the entity and this class for both of its other type
 * arguments. The four overrides supply the view type, a fixed ID, a display title and the name of
 * the property that ties metadata to a row. Nearly every value is a string, so dates and money
 * reach the row as text. DonorProfilesThankYouQuery runs this datasource and turns its rows into
 * its own shape, matching them by DonorProfileID.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Datasources
{
	/// <summary>
	/// Gets the Donation for a Thank You from the Donation Index 
	/// </summary>
	public class DonationThankYouQuery : GalsanexDatasourceBase<Donation, DonationThankYouQuery, DonationThankYouQuery>
	{
		/// <summary>
		/// Tells the base class which view type this datasource belongs to, here the donation view.
		/// </summary>
		public override Type ViewName()
		{
			return typeof(Views.DonationView);
		}

		/// <summary>
		/// Parsed from the same constant on every call, so the ID stays identical from run to run.
		/// </summary>
		public override Guid DatasourceID()
		{
			return new Guid("EA68CDB4-4F95-4DA7-BA8E-CF64B15C7834");
		}

		public override string DatasourceTitle()
		{
			return "Thank Yous for Donation";
		}

		/// <summary>
		/// Returned as a plain string, so it has to match the DonationID property name below
		/// exactly; the compiler will not catch a rename.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return "DonationID";
		}


		public Guid DonationID
		{
			get;
			set;
		}

		/// <summary>
		/// DonorProfilesThankYouQuery filters these rows by this value to find one profile's
		/// thank-yous, so a row whose DonorProfileID is empty is never picked there.
		/// </summary>
		public Guid DonorProfileID
		{
			get;
			set;
		}

		public Guid ThankYouID
		{
			get;
			set;
		}

		public string DonationType
		{
			get;
			set;
		}

		public string DonatedOn
		{
			get;
			set;
		}

		public string DonatedOnLong
		{
			get;
			set;
		}

		public string DonatedOnShort
		{
			get;
			set;
		}

		public string DonatedOnMonthDayYear
		{
			get;
			set;
		}

		public string GivingName
		{
			get;
			set;
		}

		public string DonatedAmount
		{
			get;
			set;
		}

		public string AmountPaid
		{
			get;
			set;
		}

		public string AmountPaidThisYear
		{
			get;
			set;
		}

		public string AmountPaidLastYear
		{
			get;
			set;
		}

		public string LastPaymentDueDate
		{
			get;
			set;
		}

		public string Firstname
		{
			get;
			set;
		}

		public string Lastname
		{
			get;
			set;
		}

		public string Nickname
		{
			get;
			set;
		}

		public string AddressSalutationFirstName
		{
			get;
			set;
		}

		public string AddressSalutationLastName
		{
			get;
			set;
		}

		public string Address1
		{
			get;
			set;
		}

		public string Address2
		{
			get;
			set;
		}

		public string City
		{
			get;
			set;
		}

		public string Region
		{
			get;
			set;
		}

		public string PostalCode
		{
			get;
			set;
		}

		public string CountryCode
		{
			get;
			set;
		}

		public string AddressGreeting
		{
			get;
			set;
		}

		public string EmailAddress
		{
			get;
			set;
		}

		public string PhoneNumber
		{
			get;
			set;
		}

		public string AppealTitle
		{
			get;
			set;
		}

		public string AppealCode
		{
			get;
			set;
		}

		public string AppealGoalAmount
		{
			get;
			set;
		}

		public string AppealAmountRaised
		{
			get;
			set;
		}

		public string CampaignTitle
		{
			get;
			set;
		}

		public string CampaignBeginDate
		{
			get;
			set;
		}

		public string CampaignEndDate
		{
			get;
			set;
		}

		public string CampaignGoalAmount
		{
			get;
			set;
		}

		public string CampaignAmountRaised
		{
			get;
			set;
		}

		public string CampaignCode
		{
			get;
			set;
		}

		public string FundTitle
		{
			get;
			set;
		}

		public string FundCode
		{
			get;
			set;
		}

		public string FundGoalAmount
		{
			get;
			set;
		}

		public string FundAmountRaised
		{
			get;
			set;
		}

		public string MetaDataText
		{
			get;
			set;
		}

		public string PersonalizedNote
		{
			get;
			set;
		}

		public string DonorProfileGreeting
		{
			get;
			set;
		}

		public string InHonorOf
		{
			get;
			set;
		}

		public string InMemoryOf
		{
			get;
			set;
		}

		/// <summary>
		/// InKind is the only boolean among the flat values; the InKind description and value
		/// properties are strings like the rest.
		/// </summary>
		public bool InKind
		{
			get;
			set;
		}

		public string CurrentDay
		{
			get;
			set;
		}

		public string CurrentDayLong
		{
			get;
			set;
		}

		public string InKindDescription
		{
			get;
			set;
		}

		public string InKindFairMarketValue
		{
			get;
			set;
		}

		public string InKindPerceivedValue
		{
			get;
			set;
		}

		/// <summary>
		/// Carries the DoNotExport attribute, while MetaDatas below does not.
		/// </summary>
		[Galsanex.Common.Admin.Views.DoNotExport]
		public List<MetaDataGroupItem> MetaDataGroupItems
		{ 
			get; 
			set; 
		}

		public ParameterDictionary MetaDatas
		{
			get;
			set;
		}

		public string AmountOfPledgeRemaining
		{
			get;
			set;
		}
	}

}
