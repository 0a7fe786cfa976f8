/*
 * Produces a single row that merges one donor profile with one of its donation thank-yous.
 * GetRawData runs the standard donor profile query and DonationThankYouQuery with the same
 * parameters and selection and turns every thank-you dictionary into this type. It then works only
 * from the first profile returned: among that profile's thank-yous it keeps the one whose
 * ActualGivingName sorts first and applies the profile's values over it. The result is always a
 * one-item list, and that row is blank when no profile is found.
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
	/// Gets the Donor Profile With Thank Yous
	/// </summary>
	public class DonorProfilesThankYouQuery : GalsanexDatasourceBase<DonorProfile, DonorProfilesThankYouQuery, DonorProfilesThankYouQuery>
	{
		public override Type ViewName()
		{
			return typeof(Views.DonorProfileView);
		}

		public override Guid DatasourceID()
		{
			return new Guid("2C102DAC-3285-46F9-91EF-A55B8FD5473A");
		}

		public override string DatasourceTitle()
		{
			return "Donor Profiles for Thank Yous";
		}

		public override string MetaDataParentPropertyName()
		{
			return "DonorProfileID";
		}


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

		public string ActualGivingName
		{
			get;
			set;
		}

		public string DonatedAmount
		{
			get;
			set;
		}

		public string RecurGiftAmount
		{
			get;
			set;
		}

		public string AmountPaid
		{
			get;
			set;
		}

		public string AmountOfPledgeRemaining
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

		public string DonorProfileGreeting
		{
			get;
			set;
		}

		public string CurrentDay
		{
			get;
			set;
		}

		public override List<DonorProfilesThankYouQuery> GetRawData(ParameterDictionary Parameters, QueryModifier modifier, List<Guid> Selected)
		{
			DonorProfileStandardQuery dprofiles = new DonorProfileStandardQuery();
			List<ParameterDictionary> profiles = dprofiles.RunToDictionaries(Parameters, Selected);
			DonationThankYouQuery once = new DonationThankYouQuery();
			// Gets the same Parameters and Selected as the profile query, so both queries are
			// narrowed by the same inputs.
			List<ParameterDictionary> ytys = once.RunToDictionaries(Parameters, Selected);

			List<DonorProfilesThankYouQuery> tys = new List<DonorProfilesThankYouQuery>();

			if (ytys != null && ytys.Count > 0)
			{
				foreach (ParameterDictionary yty in ytys)
				{
					// Each thank-you row keeps its DonorProfileID, which the filter below matches
					// on.
					tys.Add(yty.ObjectInstance(new DonorProfilesThankYouQuery()));
				}
			}

			// This blank instance is returned as is when there are no profiles, or when there are
			// thank-yous but the first profile is null or has an empty ID.
			DonorProfilesThankYouQuery ret = new DonorProfilesThankYouQuery();

			if (profiles != null && profiles.Count > 0)
			{
				if (tys.Count > 0)
				{
					// Only the first profile is used; any further profiles the query returns are
					// ignored.
					DonorProfile.Full dp = profiles.First().ObjectInstance<DonorProfile.Full>();

					if (dp != null && dp.DonorProfileID != Guid.Empty)
					{
						var tyForDP = tys.Where(x => x.DonorProfileID == dp.DonorProfileID).ToList();

						if (tyForDP.Any())
						{
							// The default string ordering decides which row is kept, so with
							// giving names "Ann Lee" and "Bob Ray" the "Ann Lee" row wins.
							ret = tyForDP.OrderBy(x => x.ActualGivingName).FirstOrDefault();
						}

						// Applied after the thank-you is chosen, so the profile's values go over
						// it; if no thank-you matched, they go onto the blank row.
						profiles.FirstOrDefault().ApplyTo(ret);

						DateTime current = DateTime.Now;


						// Formats local time as full month name and day, so the 5th of March gives
						// "March 5", with month names from the current culture.
						ret.CurrentDay = string.Format("{0:MMMM d}", current);
						ret.DonorProfileGreeting = dp.Greeting;
					}
				}
				else
				{
					// With no thank-yous at all, the profile is still applied, but CurrentDay and
					// DonorProfileGreeting stay unset.
					profiles.FirstOrDefault().ApplyTo(ret);
				}
			}

			return new List<DonorProfilesThankYouQuery>() { ret };
		}
	}
}
