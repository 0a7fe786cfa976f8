/*
 * Builds one row per donation for each selected donor profile, flattening the profile's fields and
 * that donation's full details into a single record. GetRawData first runs the standard donor
 * profile query with the caller's parameters and selection. For each profile it then fetches the
 * donations by DonorProfileID and walks them in DonatedOn order. Each row takes the profile's
 * values first and then the values from a separate DonationFullQuery run for that one donation, so
 * the donation's values are applied last. Profiles with no donations produce no rows, and the
 * remaining overrides name the view, a fixed ID, the title and DonorProfileID as the metadata
 * parent property.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources
{
	/// <summary>
	/// Gets the Donations of each Donor Profile
	/// </summary>
	public class DonorProfileDonationsQuery : GalsanexDatasourceBase<DonorProfile, DonorProfileDonationsQuery, DonorProfileDonationsQuery>
	{

		/// <summary>
		/// Rows come out grouped by profile, in the order the profile query returns them, and
		/// within each profile by ascending DonatedOn.
		/// </summary>
		public override List<DonorProfileDonationsQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
		{
			DonorProfileStandardQuery dprofiles = new DonorProfileStandardQuery();
			// Parameters and Selected go only to the profile query: they decide which profiles
			// appear, and every donation those profiles return from the lookup below is then
			// included.
			List<ParameterDictionary> profiles = dprofiles.RunToDictionaries(Parameters, Selected);
			// Created once and reused for every donation in the loops below.
			DonationFullQuery Donations = new DonationFullQuery();

			List<DonorProfileDonationsQuery> ret = new List<DonorProfileDonationsQuery>();

			if (profiles != null && profiles.Count > 0)
			{
				foreach (ParameterDictionary profile in profiles)
				{
					// A profile dictionary without a DonorProfileID key yields Guid.Empty, which
					// is then passed to the donation lookup unchanged.
					Guid donorProfileID = profile.GetValueOr("DonorProfileID", Guid.Empty);

					// Only the donations in the lookup's PagedData become rows.
					List<Donation.Full> donations = Donation.App.GetByDonorProfileID(donorProfileID).PagedData;

					if (donations != null && donations.Count > 0)
					{
						// Sorted here in memory, so the rows for one profile follow ascending
						// DonatedOn.
						foreach (Donation.Full donation in donations.OrderBy(x => x.DonatedOn))
						{
							// Each donation gets a fresh row, so the profile's fields are repeated
							// on every donation row of that profile.
							DonorProfileDonationsQuery d = new DonorProfileDonationsQuery();
							profile.ApplyTo(d);
							
							// Copies the profile's Notes into DonorProfileNotes explicitly,
							// keeping them apart from the Notes property that the donation values
							// applied next can set.
							d.DonorProfileNotes = profile.GetValue<string>("Notes");

							// Runs the full donation query for this single ID with no parameters;
							// FirstOrDefault gives null when that query returns nothing.
							ParameterDictionary donationInfo = Donations.RunToDictionaries(null, new List<Guid>() { donation.DonationID }).FirstOrDefault();

							// When the full query finds nothing, the row is still added and
							// carries only the profile values.
							if (donationInfo != null)
							{
								donationInfo.ApplyTo(d);
							}
							
							ret.Add(d);
						}
					}
				}
			}

			// Returns an empty list, not null, when there are no profiles or none of them has
			// donations.
			return ret;
		}





		#region AbstractMethods

		public override Type ViewName()
		{
			return typeof(Views.DonorProfileView);
		}

		/// <summary>
		/// Parsed from the same constant on every call, so the ID stays identical from run to run.
		/// </summary>
		public override Guid DatasourceID()
		{
			return new Guid("A6DC8237-782B-4A0F-91A7-75881F42DA3C");
		}

		public override string DatasourceTitle()
		{
			return "Donor Profile Donations";
		}

		/// <summary>
		/// Returned as a plain string, so it must match the DonorProfileID property name below
		/// exactly.
		/// </summary>
		public override string MetaDataParentPropertyName()
		{
			return "DonorProfileID";
		}



		#endregion
		#region Properties




		#region DonorProfile Properties

		public Guid DonorProfileID
		{
			get;
			set;
		}

		public string GivingName
		{
			get;
			set;
		}

		public string Greeting
		{
			get;
			set;
		}

		public string DonorProfileAddressLine1
		{
			get;
			set;
		}

		public string DonorProfileAddressLine2
		{
			get;
			set;
		}

		public string DonorProfileCity
		{
			get;
			set;
		}

		public string DonorProfileRegion
		{
			get;
			set;
		}

		public string DonorProfilePostalCode
		{
			get;
			set;
		}

		public string DonorProfileCountryCode
		{
			get;
			set;
		}

		public string DonorProfileEmailAddressTitle
		{
			get;
			set;
		}

		public string DonorProfilePhoneNumberTitle
		{
			get;
			set;
		}


		/// <summary>
		/// These yearly amounts are nullable, so a row can hold no value at all instead of zero.
		/// </summary>
		public decimal? DonatedPreviousThreeYears
		{
			get;
			set;
		}

		public decimal? DonatedYearToDate
		{
			get;
			set;
		}

		public decimal? DonatedLastYear
		{
			get;
			set;
		}

		public decimal? DonatedTwoYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedThreeYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedFourYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedFiveYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedSixYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedSevenYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedEightYearsAgo
		{
			get;
			set;
		}

		public decimal? DonatedNineYearsAgo
		{
			get;
			set;
		}

		public string FiscalYearToDate
		{
			get;
			set;
		}

		public string FiscalLastYear
		{
			get;
			set;
		}

		public string FiscalTwoYearsAgo
		{
			get;
			set;
		}

		public string FiscalThreeYearsAgo
		{
			get;
			set;
		}

		public string FiscalFourYearsAgo
		{
			get;
			set;
		}

		public string FiscalFiveYearsAgo
		{
			get;
			set;
		}

		public string FiscalSixYearsAgo
		{
			get;
			set;
		}

		public string FiscalSevenYearsAgo
		{
			get;
			set;
		}

		public string FiscalEightYearsAgo
		{
			get;
			set;
		}

		public string FiscalNineYearsAgo
		{
			get;
			set;
		}

		public string Campaigns
		{
			get;
			set;
		}

		public string Funds
		{
			get;
			set;
		}

		public string Appeals
		{
			get;
			set;
		}

		public string DonorProfileNotes
		{
			get;
			set;
		}

		/// <summary>
		/// Carries DoNotExport, as do ParentSystemClassID and the campaign, fund and appeal IDs
		/// further down.
		/// </summary>
		[DoNotExport]
		public ParameterDictionary MetaDatas
		{
			get;
			set;
		}
		#endregion




		#region Donation Properties

		/// <summary>
		/// Each row has its own DonationID, while several rows can share one DonorProfileID.
		/// </summary>
		public Guid DonationID
		{
			get;
			set;
		}

		public string PersonIDs
		{
			get;
			set;
		}

		public string DonationType
		{
			get;
			set;
		}

		/// <summary>
		/// AmountDonated is not nullable, so if no donation values are applied it stays 0 and
		/// AmountDonatedFormatted stays null.
		/// </summary>
		public decimal AmountDonated
		{
			get;
			set;
		}

		public string AmountDonatedFormatted
		{
			get;
			set;
		}

		public decimal? PledgeAmountPaid
		{
			get;
			set;
		}

		public string PledgeAmountPaidFormatted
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

		public string ActualGivingName
		{
			get;
			set;
		}

		public string DonationTemplate
		{
			get;
			set;
		}
		#endregion




		#region Parent Properties

		[DoNotExport]
		public int ParentSystemClassID
		{
			get;
			set;
		}

		public Guid ParentID
		{
			get;
			set;
		}

		public string ParentTitle
		{
			get;
			set;
		}

		public string ParentType
		{
			get;
			set;
		}

		public string PersonFirstName
		{
			get;
			set;
		}

		public string PersonLastName
		{
			get;
			set;
		}

		public string CompanyName
		{
			get;
			set;
		}

		public string MembersInDonorProfile
		{
			get;
			set;
		}

		public string CurrentProgramOfWards
		{
			get;
			set;
		}

		public string Roles
		{
			get;
			set;
		}

		public string MemberTags
		{
			get;
			set;
		}

		public string AddressGreeting
		{
			get;
			set;
		}

		public string AddressSalutationFirstname
		{
			get;
			set;
		}

		public string AddressSalutationLastname
		{
			get;
			set;
		}

		public string AddressTitle
		{
			get;
			set;
		}

		public string AddressLine1
		{
			get;
			set;
		}

		public string AddressLine2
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

		public string PhoneNumber
		{
			get;
			set;
		}

		public string EmailAddress
		{
			get;
			set;
		}
		#endregion




		#region DonationCampaign Properties

		/// <summary>
		/// Nullable, so a row can have no campaign ID; the fund and appeal IDs below are declared
		/// the same way.
		/// </summary>
		[DoNotExport()]
		public Guid? DonationCampaignID
		{
			get;
			set;
		}

		public string Campaign
		{
			get;
			set;
		}

		public string CampaignCode
		{
			get;
			set;
		}

		public decimal? CampaignGoalAmount
		{
			get;
			set;
		}

		public string CampaignGoalAmountFormatted
		{
			get;
			set;
		}

		public decimal? CampaignRaised
		{
			get;
			set;
		}

		public string CampaignRaisedFormatted
		{
			get;
			set;
		}
		#endregion




		#region DonationFund Properties

		[DoNotExport()]
		public Guid? FundID
		{
			get;
			set;
		}

		public string Fund
		{
			get;
			set;
		}

		public string FundCode
		{
			get;
			set;
		}

		public decimal? FundGoalAmount
		{
			get;
			set;
		}

		public string FundGoalAmountFormatted
		{
			get;
			set;
		}

		public decimal? FundRaised
		{
			get;
			set;
		}

		public string FundRaisedFormatted
		{
			get;
			set;
		}
		#endregion




		#region DonationAppeal Properties

		[DoNotExport()]
		public Guid? DonationAppealID
		{
			get;
			set;
		}

		public string Appeal
		{
			get;
			set;
		}

		public string AppealCode
		{
			get;
			set;
		}

		public decimal? AppealGoalAmount
		{
			get;
			set;
		}

		public string AppealGoalAmountFormatted
		{
			get;
			set;
		}

		public decimal? AppealRaised
		{
			get;
			set;
		}

		public string AppealRaisedFormatted
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// These payment, adjustment and note fields stay null, and InKind false, whenever the
		/// applied values leave them unset.
		/// </summary>
		public string LastPaymentMethod { get; set; }
		public string LastPaymentDate { get; set; }
		public string LastPaymentNumber { get; set; }
		public decimal? LastPaymentAmount { get; set; }
		public string LastPaymentAmountFormatted { get; set; }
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
		public string Notes { get; set; }

		#endregion
	}
}
