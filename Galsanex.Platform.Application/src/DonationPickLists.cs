/*
 * Builds the option lists for donation forms: a donor profile's email and postal addresses, the
 * parent person or company of a donation, the donor profiles for a parent, and the fixed donation
 * and thank-you types. Each class overrides PickList.GetItems and reads its inputs from a
 * ParameterDictionary passed as the key, using an empty one when the key is anything else. Some
 * lists write extra keys into that same dictionary and then hand it to another pick list, so those
 * keys stay on the caller's instance. The type constants here are the stored item values, and
 * ThankYouTypePickList filters on DonationTypePickList's constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	public class DonorProfileEmailAddressesPickList : PickList
	{

		/// <summary>
		/// With no DonorProfileID this returns an empty list. With a known profile the items come
		/// in this order: the profile's default address labelled "Profile Default (...)", then the
		/// passed EmailAddressID if it differs from that default, then the profile's own addresses.
		/// An unknown profile yields only the passed EmailAddressID's address, if it exists.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> rval = new List<PickListItem>();

			ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

			Guid? defaultAddressID;
			Guid? donorProfileID = parms.GetValueOr<Guid?>("DonorProfileID", null);

			List<EmailAddress> emailAddresses;
			EmailAddress emailAddress;
			if (donorProfileID.HasValue)
			{
				DonorProfile.Full profile = DonorProfile.App.GetFull(donorProfileID.Value);
				if (profile != null)
				{
					// get email addresss for donor profile
					emailAddresses = DonorProfile.App.GetEmailAddressesFor(donorProfileID.Value);

					// get profile's default email address choice
					emailAddress = emailAddresses.Where(x => x.EmailAddressID == profile.ActualEmailAddressID).FirstOrDefault();

					// add to items
					if (emailAddress != null)
					{
						// The labelled entry carries the plain address ID as its value, so
						// choosing it stores that ID and not a marker meaning "use the default".
						rval.Add(new PickListItem(string.Format("Profile Default ({0})", emailAddress.Email), emailAddress.EmailAddressID.ToString()));
					}

					defaultAddressID = parms.GetValueOr<Guid?>("EmailAddressID", null);
					// The passed address is fetched on its own, so it is offered even when it is
					// not one of the profile's addresses.
					if (defaultAddressID != null && defaultAddressID != profile.ActualEmailAddressID)
					{
						EmailAddress ad = EmailAddress.App.Get(defaultAddressID.Value);
						if (ad != null)
						{
							rval.Add(new PickListItem(ad.Email, ad.EmailAddressID.ToString()));
						}
					}

					foreach (var ea in emailAddresses)
					{
						// An address is skipped only when it equals the passed EmailAddressID and
						// either no profile default was found or it is that default. With no
						// EmailAddressID every address is listed, so the default appears twice,
						// once labelled and once plain. Example: default A, passed B and addresses
						// A, B, C give the items Default(A), B, A, B, C.
						if(defaultAddressID == null || ea.EmailAddressID != defaultAddressID || (emailAddress != null && emailAddress.EmailAddressID != ea.EmailAddressID))
							rval.Add(new PickListItem(ea.Email, ea.EmailAddressID.ToString()));
					}
				}
				else
				{
					// With no matching profile only the passed EmailAddressID is offered, so a
					// value that was already saved can still be shown.
					defaultAddressID = parms.GetValueOr<Guid?>("EmailAddressID", null);
					if (defaultAddressID.HasValue)
					{
						emailAddress = EmailAddress.App.Get(defaultAddressID.Value);
						if (emailAddress != null)
							rval.Add(new PickListItem(emailAddress.Email, emailAddress.EmailAddressID.ToString()));
					}
				}
			}

			return rval;
		}

		public override Type FinderType
		{
			get
			{
				return typeof(EmailAddressView);
			}
		}

		public override List<Type> OperatingOnTypes
		{
			get
			{
				// The getter builds a new list on each read and always returns these same types,
				// whatever was assigned through the setter.
				List<Type> outValue = new List<Type>();
				outValue.Add(typeof(EmailAddress));
				outValue.Add(typeof(DonorProfileJoin));
				return outValue;
			}
			set
			{
				base.OperatingOnTypes = value;
			}
		}

	}

	public class DonationParentPickList : PickList
	{
		/// <summary>
		/// ParentSystemClassID is compared with the system class id of Person and then of Company,
		/// and the matching pick list gets ParentID as PersonID or CompanyID. Any other class id
		/// returns null rather than an empty list, and that includes the -1 default used when none
		/// is given.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			var parms = key as ParameterDictionary ?? new ParameterDictionary();
			int? parentSystemClassId = parms.GetValueOr<int?>("ParentSystemClassID", -1);
			Guid? parentId = null;
			// If ParentID cannot be read as a Guid, the error is swallowed and parentId stays
			// null, so the delegated list receives a null ID instead of the call throwing.
			try
			{
				parentId = parms.GetValueOr<Guid?>("ParentID", null);
			}
			catch { }

			// When the key was a ParameterDictionary this writes into the caller's instance, so
			// this flag and the ID key set below remain on it after the call.
			parms["__ShortNamePlease"] = true;

			// A new Person is built here only to ask for its system class id; the same is done
			// with Company below.
			if (parentSystemClassId == new Person().GetSystemClassId())
			{

				parms["PersonID"] = parentId;

				return new Person.PersonPickList().GetItems(parms);
			}
			else if (parentSystemClassId == new Company().GetSystemClassId())
			{
				parms["CompanyID"] = parentId;

				return new Company.CompanyPickList().GetItems(parms);
			}

			return null;
		}
	}
	/// <summary>
	/// The stored donation types by name, as DonationTypePickList holds them.
	/// </summary>
	public static class DonationTypesEnum
	{
		public const string Gift = DonationTypePickList.GIFT, PledgeOpen = DonationTypePickList.OPENPLEDGE,
			CompletedPledge = DonationTypePickList.COMPLETEDPLEDGE, RecurGift = DonationTypePickList.RECUR;
	}
	public class DonationTypePickList : PickList
	{
		public const string GIFT = "Gift";
		public const string OPENPLEDGE = "Open Pledge";
		public const string COMPLETEDPLEDGE = "Completed Pledge";
		public const string RECUR = "Recur Gift";
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> rval = new List<PickListItem>();

			rval.Add(new PickListItem(GIFT, GIFT));
			rval.Add(new PickListItem(OPENPLEDGE, OPENPLEDGE));
			rval.Add(new PickListItem(COMPLETEDPLEDGE, COMPLETEDPLEDGE));
			// The display text differs from the stored value: users see "Recurring Gift", while
			// RECUR ("Recur Gift") is what gets saved and what ThankYouTypePickList compares
			// against.
			rval.Add(new PickListItem("Recurring Gift", RECUR));

			return rval;
		}

		/// <summary>
		/// Returns true only for the two stored pledge values. The == comparison is ordinal and
		/// case-sensitive, so null, "Pledge" or any other text gives false.
		/// </summary>
		public static bool IsPledge(string DonationType)
		{
			return (DonationType == OPENPLEDGE || DonationType == COMPLETEDPLEDGE) ? true : false;
		}

	}
	public class DonorProfileAddressesPickList : PickList
	{

		/// <summary>
		/// Uses the same item order and skip rule as the email list, keyed by AddressID and the
		/// profile's ActualAddressID. Each address is shown through MakeNiceTitle.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> rval = new List<PickListItem>();

			ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

			Guid? defaultAddressID;
			Guid? donorProfileID = parms.GetValueOr<Guid?>("DonorProfileID", null);

			List<Address> addresses;
			Address address;
			if (donorProfileID.HasValue)
			{
				DonorProfile.Full profile = DonorProfile.App.GetFull(donorProfileID.Value);
				if (profile != null)
				{
					// get addresses for donor profile
					addresses = DonorProfile.App.GetAddressesFor(donorProfileID.Value);
					
					// get profile's default address choice
					address = addresses.Where(x => x.AddressID == profile.ActualAddressID).FirstOrDefault();

					// add to items
					if (address != null)
					{
						// The "<br/>" breaks from MakeNiceTitle become spaces, so each address
						// fits on one line of the list.
						rval.Add(new PickListItem(string.Format("Profile Default ({0})", Address.App.MakeNiceTitle(address).Replace("<br/>", " ")), address.AddressID.ToString()));
					}

					defaultAddressID = parms.GetValueOr<Guid?>("AddressID", null);
					if (defaultAddressID != null && defaultAddressID != profile.ActualAddressID)
					{
						Address ad = Address.App.Get(defaultAddressID.Value);
						if (ad != null)
						{
							rval.Add(new PickListItem(Address.App.MakeNiceTitle(ad).Replace("<br/>", " "), ad.AddressID.ToString()));
						}
					}

					foreach (var ad in addresses)
					{
						if(defaultAddressID == null || ad.AddressID != defaultAddressID || (address != null && address.AddressID != ad.AddressID))
							rval.Add(new PickListItem(Address.App.MakeNiceTitle(ad).Replace("<br/>", " "), ad.AddressID.ToString()));
					}
				}
				else
				{
					defaultAddressID = parms.GetValueOr<Guid?>("AddressID", null);
					if(defaultAddressID.HasValue)
					{
						address = Address.App.Get(defaultAddressID.Value);
						if (address != null)
							rval.Add(new PickListItem(Address.App.MakeNiceTitle(address).Replace("<br/>", " "), address.AddressID.ToString()));
					}
				}
			}

			return rval;
		}

		public override Type FinderType
		{
			get
			{
				return typeof(AddressView);
			}
		}

		public override List<Type> OperatingOnTypes
		{
			get
			{
				List<Type> outValue = new List<Type>();
				outValue.Add(typeof(Address));
				outValue.Add(typeof(AddressJoin));
				outValue.Add(typeof(DonorProfileJoin));
				return outValue;
			}
			set
			{
				base.OperatingOnTypes = value;
			}
		}

	}
	
	public class DonorProfileForParentWithAutoCreatePickList : PickList
	{
		/// <summary>
		/// Without a ParentID the original key is handed to the general donor profile list. With a
		/// ParentID every profile for that parent is listed by giving name. When the parent has
		/// none, the single profile returned by GetOrCreateFor is listed; it is called with
		/// ParentSystemClassID, which is 0 when absent.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
			Guid? parentId = parms.GetValueOr<Guid?>("ParentID", null);
			if (parentId == null)
				return new DonorProfile.DonorProfilePickList().GetItems(key);
			else
			{
				int parentSystemClassId = parms.GetValueOr<int>("ParentSystemClassID", 0);
				List<PickListItem> items = new List<PickListItem>();
				List<DonorProfile.Full> donorProfiles = DonorProfile.App.GetByParentID(parentId.Value);
				if (donorProfiles == null || donorProfiles.Count == 0)
				{
					// create a stub
					DonorProfile.Full item = DonorProfile.App.GetOrCreateFor(parentId.Value, parentSystemClassId);
					items.Add(new PickListItem(item.ActualGivingName, item.DonorProfileID.ToString()));
					return items;
				}
				else
				{
					foreach (var d in donorProfiles)
					{
						items.Add(new PickListItem(d.ActualGivingName, d.DonorProfileID.ToString()));
					}

					return items;
				}
			}
		}

		public override Type FinderType
		{
			get
			{
				return typeof(DonorProfileView);
			}
		}
	}

	public class InitialThankYouPickList : PickList
	{
		/// <summary>
		/// Sets ThankYouType to "Initial", the same text as ThankYouTypePickList.InitialThankYou,
		/// and then delegates. A dictionary passed in as the key keeps that value afterwards.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();
			parms["ThankYouType"] = "Initial";
			return new ThankYou.ThankYouPickList().GetItems(parms);
		}
	}

	public class ThankYouTypePickList : PickList
	{
		public const string InitialThankYou = "Initial";
		public const string YearEndThankYou = "Year-End";
		public const string PledgeCompleteThankYou = "Pledge Complete";
		public const string RecurringGiftsThankYou = "Recurring Gifts";

		/// <summary>
		/// Starts from all four thank-you types and narrows them by DonationType. GIFT keeps
		/// Initial and Year-End, the literal "Pledge" adds Pledge Complete, and RECUR adds
		/// Recurring Gifts. Any other value returns all four, and so does a missing or empty one;
		/// this includes the stored pledge values "Open Pledge" and "Completed Pledge".
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> results = new List<PickListItem>() { new PickListItem(InitialThankYou, InitialThankYou), new PickListItem(YearEndThankYou, YearEndThankYou), new PickListItem(PledgeCompleteThankYou, PledgeCompleteThankYou), new PickListItem(RecurringGiftsThankYou, RecurringGiftsThankYou) };

			ParameterDictionary parms = key as ParameterDictionary ?? new ParameterDictionary();

			if (parms != null)
			{
				string donationType = parms.GetValueOr<string>("DonationType", null);

				if (!string.IsNullOrEmpty(donationType))
				{
					if (donationType == DonationTypePickList.GIFT)
					{
						results = results.Where(x => x.Value == InitialThankYou || x.Value == YearEndThankYou).ToList();
					}
					else if (donationType == "Pledge")
					{
						results = results.Where(x => x.Value == InitialThankYou || x.Value == YearEndThankYou || x.Value == PledgeCompleteThankYou).ToList();
					}
					else if (donationType == DonationTypePickList.RECUR)
					{
						results = results.Where(x => x.Value == InitialThankYou || x.Value == YearEndThankYou || x.Value == RecurringGiftsThankYou).ToList();
					}
				}
			}
			return results;
		}
	}
}
