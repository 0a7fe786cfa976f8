/*
 * Maps the tw_DonorProfile table onto a platform object whose attributes set its labels, search,
 * sort, picklist and default values, and exposes it to filter counting and e-mail merging. The
 * nested App class holds the queries: a finder that excludes profiles already joined to a parent,
 * column-filter lookups and constructors for the three override fields, and mailing-list builders
 * over profiles, members and addresses. Each query opens its own PlatformDataContext through
 * NewDataContext and disposes it before returning, so every result must be materialized inside the
 * using block. Most queries start from search_query and let a QueryModifier narrow them.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
	[TagsTrait]
	[NotesTrait]
	[DonorProfile.CascadingDelete]
	public partial class DonorProfile : GalsanexPlatformObject<DonorProfile, tw_DonorProfile>, IEmailable, IFilterable
	{
		/// <summary>
		/// Forwards to App.search_query with the same context and optional modifier, so code
		/// holding only the outer type can build the base query.
		/// </summary>
		public static System.Linq.IQueryable<Full> search_query(System.Data.Linq.DataContext ctx, Galsanex.Common.Lib.QueryModifier modifier = null) { return App.search_query(ctx, modifier); }
		#region Type-specific Properties

		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		
		[NiceName("Donor Profile")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
			public Guid DonorProfileID { get; set; }

		[IsRequired]
		
		[NiceName("Giving Name",
			"This is the formal name that refers to the people in this donor profile and should include the full legal name including last names. For example:<br /><br />John and Jane Sanchez<br />Bob Stein and Sue Weiss<br />The Alexander Family<br />Acme, Inc.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
			public string CalculatedGivingName { get; set; }

		[NiceName("Donor Profile Greeting",
			"This is the greeting that might traditionally appear after <strong>Dear</strong> in a letter such as:<br /><br />Dear <strong>John and Jane</strong>,<br />Thank you for your generous donation.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
			public string CalculatedGreeting { get; set; }

		/// <summary>
		/// The picklist offers member addresses; FinderEditMapJSON maps this property onto the
		/// finder's AddressID when editing, and FinderNewReturnPropertyName takes AddressID back
		/// from a newly created address.
		/// </summary>
		[PicklistField(PicklistName=typeof(DonorProfileAddressesPickList), Mode=PicklistMode.ForeignKey,
			FinderNewReturnPropertyName="AddressID",
			FinderEditMapJSON="{ \"OverrideAddressID\": \"AddressID\" }")]
		[NiceName("Mailing Address",
			"Only donor profile member Addresses are listed.  If you need to use an Address, it must belong to a member of this donor profile.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
			public Guid? OverrideAddressID { get; set; }

		[PicklistField(PicklistName=typeof(DonorProfileEmailAddressesPickList), Mode=PicklistMode.ForeignKey,
			FinderNewReturnPropertyName="EmailAddressID",
			FinderEditMapJSON="{ \"OverrideEmailAddressID\": \"EmailAddressID\" }")]
		[NiceName("Email Address",
			"Only donor profile member Email Addresses are listed.  If you need to use an Email Address, it must belong to a member of this donor profile.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
			public Guid? OverrideEmailAddressID { get; set; }

		[PicklistField(PicklistName=typeof(DonorProfilePhoneNumbersPickList), Mode=PicklistMode.ForeignKey,
			FinderNewReturnPropertyName="PhoneNumberID",
			FinderEditMapJSON="{ \"OverridePhoneNumberID\": \"PhoneNumberID\" }")]
		[NiceName("Phone Number",
			"Only donor profile member Phone Numbers are listed.  If you need to use a Phone Number, it must belong to a member of this donor profile.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
			public Guid? OverridePhoneNumberID { get; set; }

		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Datetime)]
			public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
			public Guid? CreatedBy { get; set; }

		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Datetime)]
			public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
			public Guid? ModifiedBy { get; set; }

		[NiceName("Giving Name Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
			public string GivingNameOverride { get; set; }

		[NiceName("Greeting Override")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
			public string GreetingOverride { get; set; }

		/// <summary>
		/// Required and defaulting to false through NewValue, so a new profile starts with the box
		/// unchecked.
		/// </summary>
		[IsRequired]
		[NiceName("Donate Anonymously by Default?",
			  "When this is checked, it means that when you create any NEW donations with this donor profile, those NEW donations will be marked as anonymous donations by default. Normally, new donations are not automatically marked as anonymous (you have to manually mark them) but by checking the 'Donate Anonymously by Default' for a profile, any FUTURE NEW donations made by that profile will automatically be marked as anonymous (though you can always override this for any individual donation). <strong>NOTE:</strong> This checkbox does not convert any PAST donations into anonymous donations. If you wish past donations to be marked as anonymous, you must go to those donations and manually mark them as such.")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
			public bool DonateAnonymously { get; set; }

		#endregion

		public DonorProfile() { }
		public DonorProfile(tw_DonorProfile obj) : base(obj) { }

		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 600 * 60 gives 36000 seconds, ten hours, for each
			// command on this context.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 600 * 60 };
		}

		protected static new PlatformDataContext NewDataContext
		{
			// A throwaway instance is built only to reach the instance GetDataContext, so static
			// callers get the same connection string and timeout; the caller owns the returned
			// context and must dispose it.
			get { return new DonorProfile().GetDataContext() as PlatformDataContext; }
		}

		int IFilterable.GetFilterCount
		(
			Guid FilterIDOrFilterConditionID
		)
		{
			// A fresh modifier carrying only the given ID as FilterID, so no paging or other
			// filters from elsewhere affect the count.
			var modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;

			using (PlatformDataContext dc = NewDataContext)
			{
				var q = App.search_query(dc, modifier);
				// The count runs while dc is still open; moving it outside the using block would
				// query a disposed context.
				var n = q.Apply(dc, modifier).Count();
				return n;
			}
		}

		ParameterDictionary IEmailable.GetParentAsDictionary
		(
			Guid ParentID,
			string ToEmailAddress,
			ParameterDictionary Parameters
		)
		{
			// Returns null when no profile exists for ParentID, skipping all dictionary work.
			DonorProfile.Full full = App.GetFull(ParentID);
			if (full != null)
			{
				//	We could have gotten here from (at least) two places:
				//		1.	Saving a donor profile
				//		2.	Saving a donation (because the donor profile may
				//			need a thank-you letter mailed out)
				//
				//	If we came from #2, we need to add some donation-specific
				//	parameters
				//
				ParameterDictionary parentDictionary = new ParameterDictionary(full.AsDictionary());

				// DonationID is only present when the caller passes it; without it the dictionary
				// holds profile values alone.
				var donationID = Parameters.GetValueOr<Guid?>("DonationID", null);
				if (donationID != null)
				{
					Donation.Full donationFull = Donation.App.GetFull(donationID.Value);
					if (donationFull != null)
					{
						// Donation values are merged into the profile dictionary, and
						// AmountFormatted is added as a currency string with two decimals, e.g.
						// 1234.5 becomes "$1,234.50" under a US culture.
						parentDictionary.ApplyDictionary(donationFull.AsDictionary());
						parentDictionary["AmountFormatted"] = String.Format("{0:C2}", donationFull.Amount);
					}
				}

				// Both keys are dropped so the returned dictionary carries neither, whichever of
				// the merged dictionaries supplied them.
				if (parentDictionary.ContainsKey("ParentID"))						parentDictionary.Remove("ParentID");
				if (parentDictionary.ContainsKey("ParentSystemClassID"))			parentDictionary.Remove("ParentSystemClassID");

				return parentDictionary;
			}
			else
				return null;
		}

		public override int GetSystemClassId()
		{
			return 1502;
		}

		public override string SecurableName { get { return "DonorProfile"; } }

		#region Type-specific App Methods

		public partial class App : GalsanexCrudApplicationLogic<DonorProfile, tw_DonorProfile, DonorProfile.Full, Guid, DonorProfile.App>
		{
			#region FinderImpl

			/// <summary>
			/// Returns the modifier's results minus every profile that has a join row with this
			/// ParentID; with no such rows, every matching profile is returned.
			/// </summary>
			public static PagedResult<DonorProfile.Full> GetNotInParent(Guid ParentID, QueryModifier modifier = null)
			{
				using(PlatformDataContext dc = NewDataContext)
				{
					IQueryable<Galsanex.Platform.Application.Data.tw_DonorProfileJoin> table =
						DonorProfileJoin.App.table(dc);
					IQueryable<DonorProfile.Full> q = search_query(dc, modifier);
					// The join table and the search query share dc, so the NOT IN subquery is
					// composed into one database query rather than run separately.
					IQueryable<DonorProfile.Full> ret = q
						.Where(a => !(table
							.Where(b => b.ParentID == ParentID)
							.Select(b => b.DonorProfileID)
							.Contains(a.DonorProfileID)));

					return ret.Apply(dc, modifier);
				}
			}

			#endregion FinderImpl

			#region ColumnFilterGenerated

			/// <summary>
			/// The column filter is added to the caller's modifier itself, so a modifier reused
			/// across calls keeps this filter; a null modifier is replaced by a new one.
			/// </summary>
			public static PagedResult<DonorProfile.Full> GetByOverrideAddressID(Guid OverrideAddressID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("OverrideAddressID", "System.Guid", OverrideAddressID.ToString()));

				return Search(modifier);
			}

			public static DonorProfile NewWithOverrideAddressID(Guid OverrideAddressID)
			{
				// Presets only OverrideAddressID in the parameters New uses to build the unsaved
				// profile.
				var ret = New
				(
					new ParameterDictionary()
						.AddTo("OverrideAddressID", OverrideAddressID)
				);

				return ret;
			}

			public static PagedResult<DonorProfile.Full> GetByOverrideEmailAddressID(Guid OverrideEmailAddressID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("OverrideEmailAddressID", "System.Guid", OverrideEmailAddressID.ToString()));

				return Search(modifier);
			}

			public static DonorProfile NewWithOverrideEmailAddressID(Guid OverrideEmailAddressID)
			{
				var ret = New
				(
					new ParameterDictionary()
						.AddTo("OverrideEmailAddressID", OverrideEmailAddressID)
				);

				return ret;
			}

			public static PagedResult<DonorProfile.Full> GetByOverridePhoneNumberID(Guid OverridePhoneNumberID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("OverridePhoneNumberID", "System.Guid", OverridePhoneNumberID.ToString()));

				return Search(modifier);
			}

			public static DonorProfile NewWithOverridePhoneNumberID(Guid OverridePhoneNumberID)
			{
				var ret = New
				(
					new ParameterDictionary()
						.AddTo("OverridePhoneNumberID", OverridePhoneNumberID)
				);

				return ret;
			}

			#endregion ColumnFilterGenerated

			/// <summary>
			/// The given profiles that have an actual address, with ActualAddress filled, by giving
			/// name.
			/// </summary>
			public static List<DonorProfile.Full> GetListWithAddress(List<Guid> DonorProfileIDs, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					// Paging is cleared on the caller's modifier so the whole matching list comes
					// back; the caller's object stays changed afterwards.
					if (modifier != null)
						modifier.Paging = null;

					// The inner join drops profiles with no matching ActualAddressID row, and IDs
					// the modifier filters out are excluded too.
					var profiles = (from dp in search_query(ctx, modifier)
									where DonorProfileIDs.Contains(dp.DonorProfileID)
									join a in ctx.tw_Addresses on dp.ActualAddressID equals a.AddressID
									select new { dp, a }).ToList();

					// ActualAddress is filled in memory after ToList, because each Address is
					// built from the fetched row; sorting by ActualGivingName also happens in
					// memory.
					return profiles.Select(x => { x.dp.ActualAddress = new Address(x.a); return x.dp; })
						.OrderBy(x => x.ActualGivingName)
						.ToList();
				}
			}

			// Members of the profiles with their default address that receives mail, one item per
			// member, by last then first name.
			internal static List<DonorProfile.Full> PersonsInProfilesWithAddressesThatReceiveMail(PlatformDataContext ctx, List<Guid> DonorProfileIDs)
			{
				// One row comes out for each profile join row paired with each address join that
				// is both Default and ReceiveMail, so a person joined to two of the profiles
				// appears twice.
				var rows = (from dpj in ctx.tw_DonorProfileJoins
							where DonorProfileIDs.Contains(dpj.DonorProfileID)
							join p in ctx.tw_Persons on dpj.ParentID equals p.PersonID
							join aj in ctx.tw_AddressJoins on p.PersonID equals aj.ParentID
							where aj.Default && aj.ReceiveMail
							join a in ctx.tw_Addresses on aj.AddressID equals a.AddressID
							select new { dpj.DonorProfileID, p.Firstname, p.Lastname, a }).ToList();

				// Each item fills only the ID, names and ActualAddress; every other field keeps
				// its default.
				return rows.Select(x => new DonorProfile.Full()
				{
					DonorProfileID = x.DonorProfileID,
					Firstname = x.Firstname,
					Lastname = x.Lastname,
					ActualAddress = new Address(x.a)
				})
				.OrderBy(x => x.Lastname).ThenBy(x => x.Firstname)
				.ToList();
			}

			public static List<DonorProfile.Full> GetListOfPersonsInProfilesWithAddressesThatReceiveMail(List<Guid> DonorProfileIDs, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					if (modifier != null)
						modifier.Paging = null;

					// The modifier narrows the given IDs, and ToList materializes them so the next
					// query receives a plain list.
					var ids = search_query(ctx, modifier).Where(dp => DonorProfileIDs.Contains(dp.DonorProfileID)).Select(dp => dp.DonorProfileID).ToList();
					return PersonsInProfilesWithAddressesThatReceiveMail(ctx, ids);
				}
			}

			/// <summary>
			/// One item per household: each address that receives mail for a member of the given
			/// profiles, once, by family salutation. With UseOnlyIfMarketable only members who
			/// receive communication for the profile count.
			/// </summary>
			public static List<DonorProfile.Full> GetHouseholdAddressesThatReceiveMailFor(List<Guid> DonorProfileIDs, QueryModifier modifier, bool UseOnlyIfMarketable)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					if (modifier != null)
						modifier.Paging = null;

					// Left as an IQueryable, unlike the person list, so the ID filter is composed
					// into the address query below.
					var ids = search_query(ctx, modifier).Where(dp => DonorProfileIDs.Contains(dp.DonorProfileID)).Select(dp => dp.DonorProfileID);
					// When UseOnlyIfMarketable is false the condition is true for every join row,
					// so all members count; when true, only rows with ReceiveCommunication set
					// count.
					var members = ctx.tw_DonorProfileJoins
						.Where(dpj => ids.Contains(dpj.DonorProfileID) && (!UseOnlyIfMarketable || dpj.ReceiveCommunication))
						.Select(dpj => dpj.ParentID).Inline();

					// Selecting addresses through Contains returns each address once even when
					// several members share it, which yields one item per household. Only
					// ReceiveMail is checked here, not Default.
					var addresses = Address.App.search_query(ctx, null)
						.Where(a => ctx.tw_AddressJoins
							.Where(aj => members.Contains(aj.ParentID) && aj.ReceiveMail)
							.Select(aj => aj.AddressID)
							.Contains(a.AddressID))
						.OrderBy(a => a.FamilySalutation)
						.ToList();

					// Each address is wrapped in an otherwise empty Full so callers get the same
					// item type as the other mailing-list methods.
					return addresses.Select(a => new DonorProfile.Full() { ActualAddress = a }).ToList();
				}
			}

			// The donations grid hands over the donations' DonorProfileIDs, so this is the same list.
			public static List<DonorProfile.Full> GetHouseholdAddressesThatReceiveMailForFromDonationsGrid(List<Guid> DonorProfileIDs, QueryModifier modifier, bool UseOnlyIfMarketable)
			{
				// Passes every argument through unchanged.
				return GetHouseholdAddressesThatReceiveMailFor(DonorProfileIDs, modifier, UseOnlyIfMarketable);
			}
		}
		#endregion
	}
}
