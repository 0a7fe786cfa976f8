/*
 * Records a directed relationship between two people, PersonID and OtherPersonID, with a relative
 * type and emergency, guardian and pickup flags, mapped through LINQ to SQL onto the tw_PersonJoin
 * table. The nested App class does the lookups, builds Full view objects that show a join from
 * either person's side, and keeps Guardian records in step with the IsGuardian flag. After a join
 * is saved, Update calls ReconcileGuardiansFor. After a join is deleted, CascadingDelete removes
 * its Guardian. Combine moves one person's joins onto another, and
 * FullReconcileOfGuardiansAndPersonJoins repairs both tables in two bulk passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	[JoinTrait(typeof(Galsanex.Platform.Application.Data.tw_PersonJoin), typeof(OtherPersonsTrait))]
	[GenerateOrder(new string[] { "PersonJoinID", "PersonID", "OtherPersonID", "RelativeTypeID", "IsEmergency", "IsGuardian" })] // This is the definitive vertical list order for all other layeouts to follow, except the Brief layout.
	[PersonJoin.CascadingDelete]
	public partial class PersonJoin : GalsanexPlatformObject<PersonJoin, Galsanex.Platform.Application.Data.tw_PersonJoin>
	{
		#region Properties
		// Gets a fresh Guid when a new object is built; it is hidden and disabled, so forms never
		// let a user set it.
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Person Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid PersonJoinID { get; set; }

		// First side of the join. In the guardian logic below this side is the guardian, so
		// Guardian.PersonID is taken from it. The finder shows PersonTitle, and a person created
		// from the finder is titled from the first and last name template.
		[PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), EmptyText = "Start typing to find a person...", AllowNew = false, Mode = PicklistMode.FinderJIT, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}")]
		[ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
		[IsRequired]
		[NiceName("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid PersonID { get; set; }

		// Second side of the join, and the side that GetEmergencyGuardians and the other
		// Get...Guardians methods match on. The finder's edit map and its new-return property both
		// point at PersonID, the key on the Person record being chosen.
		[PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), EmptyText = "Start typing to find a person...", AllowNew = false, Mode = PicklistMode.FinderJIT, JITDisplayPropertyName = "OtherPersonTitle",
			FinderEditMapJSON = "{ \"OtherPersonID\":\"PersonID\"}", FinderNewReturnPropertyName = "PersonID", FinderEditReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}")]
		[ForeignKey(typeof(Person), null, "OtherPersonTitle", "OtherPerson")]
		[IsRequired]
		[NiceName("Related Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid OtherPersonID { get; set; }

		// Nullable here, but GetFullWithGuardianship and the flip step of the bulk reconcile read
		// RelativeTypeID.Value, so a join without one throws there. The dynamic picklist is driven
		// by OtherPersonGender, which AdditionalSelections supplies.
		[IsRequired]
		[PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "OtherPersonGender")]
		// The following lines ensure that the displayed Title can be properly overridden by a Dynamic picklistField type and will not cause
		// a loss of display value if this object is return as part of a Brief Pick List result set.
		[ForeignKey(typeof(RelativeType), "Title", "RelativeTypeTitle", "Relative Type")]
		[NiceName("Is {{Firstname}}'s")]
		[DataField]
		[DoNotEncode]
		public Guid? RelativeTypeID { get; set; }

		// Defaults to false. GetEmergencyGuardians returns only joins that have both this flag and
		// IsGuardian set.
		[NiceName("Is Emergency")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsEmergency { get; set; }

		// Setting this through App.Update makes ReconcileGuardiansFor create or delete the
		// matching Guardian record; deleting a flagged join removes it through CascadingDelete.
		[NiceName("Guardian Of {{Firstname}}")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool IsGuardian { get; set; }

		// Unlike the other two flags this defaults to true, so a new join counts for
		// GetCanPickupRelated unless it is cleared.
		[IsRequired]
		[NiceName("Can Pick Up")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool CanPickup { get; set; }

		// Set to today's date when a new object is built, and disabled in forms.
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.Today)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateLocal)]
		[Disabled]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Today)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateLocal)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		#endregion
		public PersonJoin() : base() { }
		// Wraps an existing table row; the query helpers below use it to turn each tw_PersonJoin
		// into a PersonJoin.
		public PersonJoin(tw_PersonJoin obj) : base(obj) { }

		// Each call returns a new context. Its 36000-second command timeout is ten hours, which
		// leaves room for long commands such as the bulk UPDATE in
		// FullReconcileOfGuardiansAndPersonJoins.
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(base.GetConnectionString()) { CommandTimeout = 36000 };
		}

		// Builds a throwaway PersonJoin only to reach GetDataContext. Each read gives a new
		// context that the caller must dispose, as every App method here does with using.
		protected static PlatformDataContext NewDataContext
		{
			get { return new PersonJoin().GetDataContext() as PlatformDataContext; }
		}

		// Fixed class identifier for this type.
		public override int GetSystemClassId()
		{
			return 701;
		}

		// Name under which this type's permissions are checked.
		public override string SecurableName
		{
			get
			{
				return "PersonJoin";
			}
		}


		#region App
		public partial class App : GalsanexCrudApplicationLogic<PersonJoin, tw_PersonJoin, Full, Guid, App>
		{
			/// <summary>
			/// Adds the PersonID filter to the modifier passed in, or to a new one when null, so a
			/// caller's own filters and paging still apply.
			/// </summary>
			public static PagedResult<Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
				return App.Search(modifier);
			}
			/// <summary>
			/// Returns an object seeded with PersonID through App.New. ReconcileJoin fills in the
			/// other fields and saves it with App.Update.
			/// </summary>
			public static PersonJoin NewWithPersonID(Guid PersonID)
			{
				PersonJoin p = App.New(new ParameterDictionary().AddTo("PersonID", PersonID));
				return p;
			}
			/// <summary>
			/// Same pattern as GetByPersonID, filtering on the second side of the join.
			/// </summary>
			public static PagedResult<Full> GetByOtherPersonID(Guid OtherPersonID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				modifier.AddColumnFilter(new ColumnFilter("OtherPersonID", "System.Guid", OtherPersonID.ToString()));
				return App.Search(modifier);
			}
			public static PersonJoin NewWithOtherPersonID(Guid OtherPersonID)
			{
				PersonJoin p = App.New(new ParameterDictionary().AddTo("OtherPersonID", OtherPersonID));
				return p;
			}
			/// <summary>
			/// Takes a non-null Guid, so it cannot look up joins whose RelativeTypeID is empty.
			/// </summary>
			public static PagedResult<Full> GetByRelativeTypeID(Guid RelativeTypeID, QueryModifier modifier = null)
			{
				if (modifier == null) { modifier = new QueryModifier(); }
				modifier.AddColumnFilter(new ColumnFilter("RelativeTypeID", "System.Guid", RelativeTypeID.ToString()));
				return App.Search(modifier);
			}
			public static PersonJoin NewWithRelativeTypeID(Guid RelativeTypeID)
			{
				PersonJoin p = App.New(new ParameterDictionary().AddTo("RelativeTypeID", RelativeTypeID));
				return p;
			}

			/// <summary>
			/// Each entry is a correlated subquery on tw_Person keyed by one side of the join, so
			/// search results carry genders and two title forms for both people. For Firstname
			/// "Ann" and Lastname "Lee" the forward title is "Ann Lee" and the sort title is "Lee,
			/// Ann". A missing person row gives null. The keys match the property names on Full.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PersonJoin, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				var retval = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PersonJoin, object>>>();
				retval.Add("PersonGender", p => Context.GetTable<tw_Person>().Where(x => x.PersonID == p.PersonID).Select<tw_Person, string>(x => x.Gender).FirstOrDefault());
				retval.Add("OtherPersonGender", p => Context.GetTable<tw_Person>().Where(x => x.PersonID == p.OtherPersonID).Select<tw_Person, string>(x => x.Gender).FirstOrDefault());
				retval.Add("PersonForwardTitle", p => Context.GetTable<tw_Person>().Where(x => x.PersonID == p.PersonID).Select(x => x.Firstname + " " + x.Lastname).FirstOrDefault());
				retval.Add("OtherPersonForwardTitle", p => Context.GetTable<tw_Person>().Where(x => x.PersonID == p.OtherPersonID).Select(x => x.Firstname + " " + x.Lastname).FirstOrDefault());
				retval.Add("PersonSortTitle", p => Context.GetTable<tw_Person>().Where(x => x.PersonID == p.PersonID).Select(x => x.Lastname + ", " + x.Firstname).FirstOrDefault());
				retval.Add("OtherPersonSortTitle", p => Context.GetTable<tw_Person>().Where(x => x.PersonID == p.OtherPersonID).Select(x => x.Lastname + ", " + x.Firstname).FirstOrDefault());
				return retval;
			}

			/// <summary>
			/// Hides the base static Update. Guardian reconciling runs only after the join itself
			/// saved without errors. GuardianOrder is read from the same Changes dictionary and is
			/// null when absent. The guardian results are appended to the save's results.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var retval = GalsanexCrudApplicationLogic<PersonJoin, tw_PersonJoin, Full, Guid, App>.Update(PrimaryKeyID, Changes);
				if (retval.WasSuccessful)
				{
					retval += ReconcileGuardiansFor(PrimaryKeyID, Changes.GetValueOr<int?>("GuardianOrder", null));
				}
				return retval;
			}

			/// <summary>
			/// Matches on OtherPersonID, so the given person is the second side and the guardians
			/// are on the PersonID side. ToList runs inside using because the query is deferred and
			/// the context is disposed on leaving the block.
			/// </summary>
			public static List<PersonJoin> GetEmergencyGuardians(Guid PersonID)
			{
				using (var ctx = NewDataContext)
				{
					var result = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && pj.IsEmergency && pj.OtherPersonID == PersonID).Select(pj => new PersonJoin(pj));
					return result.ToList();
				}
			}

			/// <summary>
			/// Same shape as GetEmergencyGuardians, with CanPickup in place of IsEmergency.
			/// </summary>
			public static List<PersonJoin> GetCanPickupGuardians(Guid PersonID)
			{
				using (var ctx = NewDataContext)
				{
					var result = ctx.tw_PersonJoins.Where(pj => pj.IsGuardian && pj.CanPickup && pj.OtherPersonID == PersonID).Select(pj => new PersonJoin(pj));
					return result.ToList();
				}
			}

			/// <summary>
			/// Unlike GetCanPickupGuardians, this does not require IsGuardian.
			/// </summary>
			public static List<PersonJoin> GetCanPickupRelated(Guid PersonID)
			{
				using (var ctx = NewDataContext)
				{
					var result = ctx.tw_PersonJoins.Where(pj => pj.CanPickup && pj.OtherPersonID == PersonID).Select(pj => new PersonJoin(pj));
					return result.ToList();
				}
			}

			/// <summary>
			/// Returns the join as seen from TargetPersonID, or null if the join is not found.
			/// Guardianship is decided on the stored direction before any flip. Example: a guardian
			/// join A to B with target A gives "Ward"; with target B it gives "Guardian". When the
			/// target is the second side, titles, sort titles and IDs are swapped and the relative
			/// type is kept. Otherwise the relative type is replaced by its counterpart.
			/// </summary>
			public static Full GetFullWithGuardianship(Guid PersonJoinID, Guid TargetPersonID)
			{
				var join = GetFull(PersonJoinID);
				if (join == null) return null;
				// Replaces the search titles with the plain "First Last" form from
				// AdditionalSelections.
				join.PersonTitle = join.PersonForwardTitle;
				join.OtherPersonTitle = join.OtherPersonForwardTitle;
				join.Guardianship = "Neither";
				if (join.IsGuardian)
				{
					join.Guardianship = join.PersonID == TargetPersonID ? "Ward" : "Guardian";
					var gFull = Guardian.App.GetEitherWay(join.PersonID, join.OtherPersonID);
					if (gFull != null)
						join.GuardianOrder = gFull.Order;
				}
				// Looked up before the swap, while RelativeTypeID still holds the stored value.
				var relType = RelativeType.App.Get(join.RelativeTypeID.Value);
				if (TargetPersonID == join.OtherPersonID) // we will need to flip the perspective of this join from the TargetPerson's perspective
				{
					var swap1 = join.PersonTitle;
					join.PersonTitle = join.OtherPersonTitle;
					join.OtherPersonTitle = swap1;

					swap1 = join.PersonSortTitle;
					join.PersonSortTitle = join.OtherPersonSortTitle;
					join.OtherPersonSortTitle = swap1;

					var swapID = join.PersonID;
					join.PersonID = join.OtherPersonID;
					join.OtherPersonID = swapID;
				}
				else
					if (relType != null)
					join.RelativeTypeID = relType.CounterpartRelativeTypeID;

				// Genders are re-read after any swap so they follow the final PersonID and
				// OtherPersonID. A null or empty gender sets the matching Missing flag.
				var person = Person.App.Get(join.PersonID);
				if (person != null)
				{
					join.PersonGender = person.Gender;
					join.PersonMissingGender = string.IsNullOrEmpty(person.Gender);
				}
				var person2 = Person.App.Get(join.OtherPersonID);
				if (person2 != null)
				{
					join.OtherPersonGender = person2.Gender;
					join.OtherPersonMissingGender = string.IsNullOrEmpty(person2.Gender);
				}

				return join;
			}

			/// <summary>
			/// Builds an unsaved Full for a new relationship of PersonID. Its guardian order is
			/// placed after the current ones in steps of ten: a current maximum of 30 gives 40.
			/// Without a matching person, the title and gender fields stay unset.
			/// </summary>
			public static Full NewFullForPersonID(Guid PersonID)
			{
				var result = new Full(App.New());
				result.PersonID = PersonID;
				result.Guardianship = "Neither";
				var max = Guardian.App.GetMaxGuardianOrderFor(PersonID);
				result.GuardianOrder = max + 10;
				var person = Person.App.Get(PersonID);
				if (person != null)
				{
					result.PersonTitle = string.Format("{0} {1}", person.Firstname, person.Lastname);
					if (string.IsNullOrEmpty(person.Gender)) result.PersonMissingGender = true;
					else result.PersonGender = person.Gender;
				}
				return result;
			}

			/// <summary>
			/// Matches a join in either direction. If joins exist both ways, which one is returned
			/// depends on the database's row order, because there is no ordering before
			/// FirstOrDefault.
			/// </summary>
			public static PersonJoin Get(Guid PersonID, Guid OtherPersonID)
			{
				using (var ctx = NewDataContext)
				{
					var retval = ctx.tw_PersonJoins.Where(pj => (pj.OtherPersonID == PersonID || pj.PersonID == PersonID) && (pj.OtherPersonID == OtherPersonID || pj.PersonID == OtherPersonID)).Select(pj => new PersonJoin(pj));
					return retval.FirstOrDefault();
				}
			}

			/// <summary>
			/// Every join with PersonID on either side (IsReverse marks those where PersonID is the
			/// OtherPersonID), leaving out joins with ExcludePersonID. IncludeGuardianship gives each
			/// join as GetFullWithGuardianship sees it from PersonID; IncludeContactInfo adds the
			/// related person's addresses, phone numbers and email addresses, only the default ones
			/// when IsPublic.
			/// </summary>
			public static PagedResult<Full> GetListBothSides(Guid PersonID, bool IncludeContactInfo = false, bool IsPublic = false, QueryModifier modifier = null, bool IncludeGuardianship = false, Guid? ExcludePersonID = null)
			{
				PagedResult<Full> result;
				using (var ctx = NewDataContext)
				{
					// Starts from the shared search query for modifier, then keeps joins that have
					// PersonID on either side.
					var query = search_query(ctx, modifier)
						.Where(pj => pj.PersonID == PersonID || pj.OtherPersonID == PersonID);
					// Added only when there is one: LINQ to SQL reads every captured value it is given,
					// so ExcludePersonID.Value inside the query throws for a null one.
					if (ExcludePersonID != null)
					{
						var exclude = ExcludePersonID.Value;
						query = query.Where(pj => pj.PersonID != exclude && pj.OtherPersonID != exclude);
					}
					// Applies the modifier's paging and sorting while the context is still open.
					result = query.Apply(ctx, modifier);
				}
				// With no page of data there is nothing to enrich, so the result goes back as it
				// is.
				if (result.PagedData == null)
					return result;

				for (int i = 0; i < result.PagedData.Count; i++)
				{
					var join = result.PagedData[i];
					// The reloaded join replaces the listed one and falls back to it if reloading
					// finds nothing. IsReverse is set only in the other branch.
					if (IncludeGuardianship)
						join = GetFullWithGuardianship(join.PersonJoinID, PersonID) ?? join;
					else
						join.IsReverse = join.OtherPersonID == PersonID;

					if (IncludeContactInfo)
					{
						// The related person is whichever side is not PersonID. After a flip by
						// GetFullWithGuardianship that is always OtherPersonID.
						Guid related = join.PersonID == PersonID ? join.OtherPersonID : join.PersonID;
						// When IsPublic is set, only entries marked Default are kept; otherwise
						// every address and phone number is kept.
						join.Addresses = AddressJoin.App.GetByParentID(related).PagedData.Where(a => !IsPublic || a.Default).ToList();
						join.PhoneNumbers = PhoneNumberJoin.App.GetByParentID(related).PagedData.Where(p => !IsPublic || p.Default).ToList();
						if (IsPublic)
						{
							// A public view gets at most the single default email, and an empty
							// list when there is none, so the lookups below never see null.
							var email = EmailAddress.App.GetDefaultForParent(related);
							join.EmailAddresses = email == null ? new List<EmailAddress.Full>() : new List<EmailAddress.Full> { email };
						}
						else
							join.EmailAddresses = EmailAddress.App.GetByParentID(related).PagedData;
						// The default of each, as the summary's template shows them.
						join.DefaultAddressTitle = join.Addresses.Where(a => a.Default).Select(a => a.AddressTitle).FirstOrDefault();
						// Each default title is null when no entry is marked Default.
						join.DefaultPhoneNumberTitle = join.PhoneNumbers.Where(p => p.Default).Select(p => p.PhoneNumberTitle).FirstOrDefault();
						join.DefaultEmailAddressTitle = join.EmailAddresses.Where(e => e.Default).Select(e => e.Email).FirstOrDefault();
					}
					// Written back because join may be a different object than the listed one.
					result.PagedData[i] = join;
				}
				return result;
			}

			/// <summary>
			/// Public view with contact info and guardianship, no modifier and no exclusion. It
			/// returns the page's list, which can be null.
			/// </summary>
			public static List<Full> GetListBothSidesForSummary(Guid PersonID)
			{
				return GetListBothSides(PersonID,true, true, null, true, null).PagedData;
			}

			/// <summary>
			/// Returns two unsaved blanks, mother first, both set to the Parent relative type and
			/// to receive communication. It throws when no RelativeType named "Parent" exists.
			/// </summary>
			public static List<Full> GetNewMotherAndFather()
			{
				var parent = RelativeType.App.Get("Parent");
				if (parent == null)
					throw new Exception("The 'Parent' RelativeType does not exist!  It must exist for this form to work properly.");
				var mother = new Full(App.New());
				mother.Gender = "F";
				mother.RelativeTypeID = parent.RelativeTypeID;
				mother.ReceiveCommunication = true;
				var father = new Full(App.New());
				father.Gender = "M";
				father.RelativeTypeID = parent.RelativeTypeID;
				father.ReceiveCommunication = true;
				return new List<Full>() { mother, father };
			}

			/// <summary>
			/// guard1 is the Guardian record with the join's PersonID as guardian of OtherPersonID;
			/// guard2 is the reverse. Returns success without doing anything when the join is not
			/// found.
			/// </summary>
			public static ValidationResultCollection ReconcileGuardiansFor(Guid PersonJoinID, int? GuardianOrder)
			{
				var retval = ValidationResultCollection.Success;
				var join = App.Get(PersonJoinID);
				if (join != null)
				{
					var guard1 = Guardian.App.Get(join.PersonID, join.OtherPersonID);
					var guard2 = Guardian.App.Get(join.OtherPersonID, join.PersonID);
					if (join.IsGuardian)
					{
						// A guardian join keeps only the forward Guardian record, so the reverse
						// one is deleted first; clearing guard2 leaves only guard1 deciding the
						// next step.
						if (guard2 != null)
						{
							retval += Guardian.App.Delete(guard2, true);
							guard2 = null;
						}
						if (guard1 == null && guard2 == null)
						{
							// New forward record. Example: with no order given and a current
							// maximum of 20 for the ward, the order becomes 30.
							guard1 = new Guardian.Full(Guardian.App.NewWithAppRole(null));
							guard1.PersonID = join.PersonID;
							guard1.GuardianOfPersonID = join.OtherPersonID;
							if (GuardianOrder.HasValue)
							{
								guard1.Order = GuardianOrder.Value;
							}
							else
							{
								var max = Guardian.App.GetMaxGuardianOrderFor(join.OtherPersonID);
								guard1.Order = max + 10;
							}
							retval += Guardian.App.Update(guard1);
						}
						else
						{
							// An existing record keeps its order unless one is passed in.
							if (GuardianOrder.HasValue)
							{
								guard1.Order = GuardianOrder.Value;
								Guardian.App.Update(guard1);
							}
						}

					}
					else // NOT IsGuardian, so if there is a record in tw_Guardian, delete it
					{
						// Only the forward record is removed here; a reverse Guardian record is
						// left as it is.
						if (guard1 != null)
							retval += Guardian.App.Delete(guard1.GuardianID, true);
					}
				}
				return retval;
			}

			/// <summary>
			/// Creates a join only when none exists in this exact direction; a reverse join does
			/// not count. An existing join is left unchanged, flags included, and the result is
			/// then plain success.
			/// </summary>
			public static ValidationResultCollection ReconcileJoin(Guid PersonID, Guid OtherPersonID, Guid RelationTypeID, bool IsGuardian, bool IsEmergency)
			{
				var retval = ValidationResultCollection.Success;
				IQueryable<tw_PersonJoin> query;
				using (var ctx = NewDataContext)
				{
					query = ctx.tw_PersonJoins.Where(pj => pj.PersonID == PersonID && pj.OtherPersonID == OtherPersonID);
					if (query.Count() == 0)
					{
						var join = NewWithPersonID(PersonID);
						join.OtherPersonID = OtherPersonID;
						join.RelativeTypeID = RelationTypeID;
						join.IsGuardian = IsGuardian;
						join.IsEmergency = IsEmergency;
						retval = App.Update(join);
					}
				}
				return retval;
			}

			/// <summary>
			/// Moves SourcePersonID's joins onto TargetPersonID in one read-committed transaction.
			/// Complete is called only when every join update and delete succeeded. Source
			/// guardians are deleted rather than moved.
			/// </summary>
			public static ValidationResultCollection Combine(Guid SourcePersonID, Guid TargetPersonID)
			{
				var retval = ValidationResultCollection.Success;
				List<Full> source_relatives;
				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					// Get the peoples that are related to the source perspective
					source_relatives = PersonJoin.App.GetListBothSides(SourcePersonID, false, false, null, false, null).PagedData ?? new List<Full>();
					// Delete all the existing guardians in either direction
					var guardians = Guardian.App.GetAllForPerson(SourcePersonID, null);
					if (guardians != null)
					{
						foreach (var g in guardians)
							Guardian.App.Delete(g, true);
					}
					// Get the peoples that are related to the target perspective
					var target_relatives = PersonJoin.App.GetListBothSides(TargetPersonID, false, false, null, false, null).PagedData ?? new List<Full>();
					foreach (var source_relative in source_relatives)
					{
						if ((source_relative.PersonID == SourcePersonID && source_relative.OtherPersonID == TargetPersonID) ||
							(source_relative.OtherPersonID == SourcePersonID && source_relative.PersonID == TargetPersonID))
							continue; // this forms a recursive fk, so just delete it later)
						// A target join matches when its far end equals either end of the source
						// join.
						var target_relative = target_relatives
							.Where(x => (x.PersonID == TargetPersonID && (x.OtherPersonID == source_relative.PersonID || x.OtherPersonID == source_relative.OtherPersonID)) ||
									(x.OtherPersonID == TargetPersonID && (x.PersonID == source_relative.PersonID || x.PersonID == source_relative.OtherPersonID))).FirstOrDefault();
						if (target_relative == null) // this relative is unique, and the source join can become the primary target join; reuse is better than delete/recreate
						{
							// Reloaded as a PersonJoin, so the update saves only table fields.
							// Only the side holding the source person is repointed.
							var join = App.Get(source_relative.PersonJoinID);
							if (join.PersonID == SourcePersonID) join.PersonID = TargetPersonID;
							else if (join.OtherPersonID == SourcePersonID) join.OtherPersonID = TargetPersonID;
							retval += App.Update(join);
						}
						else // this relative is redundant; we can throw it away as the target already has one
						{
							retval += App.Delete(source_relative.PersonJoinID, true);
						}
					}
					if (retval.WasSuccessful)
						transaction.Complete();
				}
				return retval;
			}

			/// <summary>
			/// Makes the GUARDIAN role type exist and be the default, and stamps it on every
			/// tw_Guardian row. In pass one, each Guardian gets a matching guardian join: created,
			/// flipped to the counterpart relative type, or flagged. In pass two, each
			/// guardian-flagged join without a Guardian in either direction gets one. Pass two
			/// searches after pass one has saved, so joins created there already have Guardians and
			/// are skipped.
			/// </summary>
			public static ValidationResultCollection FullReconcileOfGuardiansAndPersonJoins()
			{
				var retval = ValidationResultCollection.Success;
				var an_ar_type = ApplicationRoleType.App.GetOrCreate("GUARDIAN", "Guardian");
				if (!an_ar_type.Default)
				{
					an_ar_type.Default = true;
					ApplicationRoleType.App.Update(an_ar_type);
				}
				var guardianType = RelativeType.App.Get("Guardian");
				if (guardianType == null) throw new Exception("The RelativeType of Unknown was not found, but it must exist before running this utility!");
				PagedResult<Guardian.Full> g_full;
				PagedResult<Student.Full> s_full;
				PagedResult<PersonJoin.Full> pj_full;
				//#### COLLECT ALL THE ORIGINALS UP FRONT ####
				//#### Reconcile tw_Guardians (all Guardians are by definition in the tw_Guardian table) with tw_PersonJoins
				using (var ctx2 = PersonJoin.NewDataContext)
				{
					var sql = "Update tw_Guardian set ApplicationRoleTypeID = {0}";
					// ExecuteCommand sends {0} as a query parameter, not as spliced text.
					ctx2.ExecuteCommand(sql, an_ar_type.ApplicationRoleTypeID);
				}
				g_full = Guardian.App.Search(null);

				foreach (var g in g_full)
				{
					var join = PersonJoin.App.Get(g.PersonID, g.GuardianOfPersonID);
					if (join == null)
					{
						// A missing join is created with the Guardian relative type and, like
						// every join this pass touches, is flagged guardian and emergency.
						join = PersonJoin.App.New();
						join.RelativeTypeID = guardianType.RelativeTypeID;
						join.IsGuardian = true;
						join.IsEmergency = true;
						join.PersonID = g.PersonID;
						join.OtherPersonID = g.GuardianOfPersonID;
						retval += App.Update(join);
					}
					else
					{
						if (join.PersonID != g.PersonID)
						{ // need to flip the join so that it matches the tw_Guardian relationship
							// Flipping the direction also swaps in the counterpart relative type,
							// so the relationship reads correctly from the new first side.
							var type = RelativeType.App.Get(join.RelativeTypeID.Value);
							join.PersonID = g.PersonID;
							join.OtherPersonID = g.GuardianOfPersonID;
							join.RelativeTypeID = type.CounterpartRelativeTypeID;
							join.IsEmergency = true;
							join.IsGuardian = true;
							retval += App.Update(join);
						}
						else
						if (!join.IsGuardian)
						{ // it properly direction but just isn't flagged as a guardian, so fix it!
							join.IsGuardian = true;
							join.IsEmergency = true;
							retval += App.Update(join);
						}

					}
				}
				s_full = Student.App.Search(null);
				pj_full = PersonJoin.App.Search(null);
				foreach (var join in pj_full.OrderBy(x => x.PersonLastname)) // sorting specifically so that the babies and children are handled first and alphabetically
				{
					if (join.IsGuardian)
					{
						var gf = Guardian.App.GetEitherWay(join.PersonID, join.OtherPersonID);
						if (gf != null) continue;
						// If the first side is a student, the second side becomes that student's
						// guardian.
						var s = s_full.Where(x => x.PersonID == join.PersonID).FirstOrDefault();
						if (s != null)
						{
							var new_g = Guardian.App.New();
							new_g.ApplicationRoleTypeID = an_ar_type.ApplicationRoleTypeID;
							new_g.PersonID = join.OtherPersonID;
							new_g.GuardianOfPersonID = join.PersonID;
							retval += Guardian.App.Update(new_g);
							continue;
						}
						// Otherwise, if the second side is a student, the first side becomes the
						// guardian.
						var s2 = s_full.Where(x => x.PersonID == join.OtherPersonID).FirstOrDefault();
						if (s2 != null)
						{
							var new_g = Guardian.App.New();
							new_g.ApplicationRoleTypeID = an_ar_type.ApplicationRoleTypeID;
							new_g.PersonID = join.PersonID;
							new_g.GuardianOfPersonID = join.OtherPersonID;
							retval += Guardian.App.Update(new_g);
							continue;
						}
						// we are going to assume it is supposed to be the person that is not the guardian
						var new_g2 = Guardian.App.New();
						new_g2.ApplicationRoleTypeID = an_ar_type.ApplicationRoleTypeID;
						new_g2.PersonID = join.OtherPersonID;
						new_g2.GuardianOfPersonID = join.PersonID;
						retval += Guardian.App.Update(new_g2);

						continue;
					}
				}
				return retval;
			}

		}
		#endregion

		public class SystemFilters
		{
		}

		#region Composite Support
		// Holds a Person and the join that relates it. Both constructors pass the pair to
		// ApplicationCommon.Apply and keep them as Target and Join; the first builds both from raw
		// table rows.
		public class Composite : PersonJoin, IComposite<Person, PersonJoin>
		{
			public Composite(tw_Person obj, tw_PersonJoin join)
				: base()
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
				this.Target = new Person(obj);
				this.Join = new PersonJoin(join);
			}
			public Composite(Person obj, PersonJoin join)
				: base()
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
				this.Target = obj;
				this.Join = join;
			}

			public Person Target { get; set; }
			public PersonJoin Join { get; set; }

			#region Support for Target Properties
			public string Firstname { get; set; }
			public string MiddleName { get; set; }
			public string Lastname { get; set; }
			public string NamePrefix { get; set; }
			public string NameSuffix { get; set; }
			public string Title { get; set; }
			public string BodyHTML { get; set; }
			public string Website { get; set; }
			public string Company { get; set; }
			public string Gender { get; set; }
			public DateTime? DateOfBirth { get; set; }
			public string Ethnicity { get; set; }
			public string UserID { get; set; }
			public Guid? HeardAboutID { get; set; }
			public string HeardAboutOther { get; set; }
			public DateTime? HeardAboutDate { get; set; }
			public Guid? MetaDataGroupID { get; set; }
			public Guid? BillingAddressID { get; set; }
			public Guid? ShippingAddressID { get; set; }
			public Guid? DefaultAddressID { get; set; }
			public Guid? DefaultPhoneNumberID { get; set; }
			public Guid? DefaultEmailAddressID { get; set; }
			public Guid? SystemMetaDataGroupID { get; set; }
			public Guid? DonorProfileID { get; set; }
			public bool Active { get; set; }
			#endregion
		}
		#endregion

		// OnAfterDelete removes the forward Guardian record, with the join's PersonID as guardian,
		// only when the deleted join was flagged as a guardian.
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnAfterDelete(object object_deleted)
			{
				var retval = ValidationResultCollection.Success;
				var join = object_deleted as PersonJoin;
				if (join.IsGuardian)
				{
					var guardian = Guardian.App.Get(join.PersonID, join.OtherPersonID);
					if (guardian != null)
						retval += Guardian.App.Delete(guardian, true);
				}
				return retval;
			}

			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var retval = ValidationResultCollection.Success;
				var join = to_delete as PersonJoin;
				if (join == null) return retval;
				using (var transaction = TransactionHelper.NewReadCommitted())
				{
					if (retval.WasSuccessful)
						transaction.Complete();
					return retval;
				}
			}
		}

		#region ViewObjects
		// View object returned by the App methods. Its extra fields are filled by
		// AdditionalSelections, GetFullWithGuardianship, GetListBothSides and the New... builders;
		// each constructor copies the given object or objects in through ApplicationCommon.Apply.
		[System.Xml.Serialization.XmlTypeAttribute("PersonJoinFull", Namespace = "https://www.jalmevo.com/schemas/PersonJoinFull")]
		public class Full : PersonJoin, IExtend<PersonJoin, Full>
		{
			public Full() : base() { }
			public Full(object obj) : base() { ApplicationCommon.Apply(this, new object[] { obj }); }
			public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }
			#region Additional Properties
			/// <summary>
			/// PersonID Firstname Lastname
			/// </summary>
			[DataField]
			[NiceName("Person")]
			public string PersonTitle { get; set; }
			/// <summary>
			/// OtherPersonID Firstname Lastname
			/// </summary>
			[DataField]
			[NiceName("Other Person")]
			public string OtherPersonTitle { get; set; }
			[DataField]
			[NiceName("Relative Type")]
			public string RelativeTypeTitle { get; set; }
			public bool ShowUsePrimary { get; set; }
			public string Gender { get; set; }
			/// <summary>
			/// Forward titles are "First Last" and sort titles are "Last, First", both from
			/// AdditionalSelections.
			/// </summary>
			public string PersonForwardTitle { get; set; }
			public string OtherPersonForwardTitle { get; set; }
			public string PersonSortTitle { get; set; }
			public string OtherPersonSortTitle { get; set; }
			public bool IsWard { get; set; }
			/// <summary>
			/// "Neither", "Ward" or "Guardian", as set by GetFullWithGuardianship and
			/// NewFullForPersonID.
			/// </summary>
			public string Guardianship { get; set; }
			public string PersonGender { get; set; }
			public string OtherPersonGender { get; set; }
			public string CounterpartRelativeTypeTitle { get; set; }
			public string PersonFirstname { get; set; }
			public string PersonLastname { get; set; }
			public string OtherPersonFirstname { get; set; }
			public string OtherPersonLastname { get; set; }
			public string DefaultAddressTitle { get; set; }
			public string DefaultEmailAddressTitle { get; set; }
			public string DefaultPhoneNumberTitle { get; set; }
			public List<AddressJoin.Full> Addresses { get; set; }
			public List<PhoneNumberJoin.Full> PhoneNumbers { get; set; }
			public List<EmailAddress.Full> EmailAddresses { get; set; }
			public Address Address { get; set; }
			public Address OtherAddress { get; set; }
			public EmailAddress EmailAddress { get; set; }
			public EmailAddress OtherEmailAddress { get; set; }
			/// <summary>
			/// True when the listed person sits on the OtherPersonID side; GetListBothSides sets it
			/// only when guardianship is not requested.
			/// </summary>
			public bool IsReverse { get; set; }
			public bool PersonMissingGender { get; set; }
			public bool OtherPersonMissingGender { get; set; }
			/// <summary>
			/// Filled from the Guardian record's order, or from the current maximum plus ten for a
			/// new join.
			/// </summary>
			public int? GuardianOrder { get; set; }
			public string PersonTypeTitle { get; set; }
			public bool ReceiveCommunication { get; set; }
			public bool PersonDeceased { get; set; }
			public bool OtherPersonDeceased { get; set; }
			#endregion
		}
		#endregion

		// Lists every join, sorted by PersonJoinID, with the ID as both text and value. An empty
		// or missing result gives a single "None to display" item with a null value.
		public class PersonJoinPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var retval = new List<PickListItem>();
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "PersonJoinID");
				PagedResult<PersonJoin.Full> data = null;
				bool should_search = true;
				var filters = (key as ParameterDictionary) ?? new ParameterDictionary();
				if (should_search)
					data = PersonJoin.App.Search(modifier);
				if ((data == null) || (data.TotalRecords == 0))
				{
					return (new List<PickListItem>() { new PickListItem("None to display", null) });
				}
				else
				{
					foreach (var item in data)
						retval.Add(new PickListItem(item.PersonJoinID.ToString(), item.PersonJoinID.ToString()));
				}
				return retval;
			}

			/// <summary>
			/// The setter discards what is assigned, so this stays PersonJoin.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(PersonJoin);
				}
				set
				{
				}
			}
			/// <summary>
			/// The finder for this picklist uses the PersonJoinView type.
			/// </summary>
			public override Type FinderType { get { return typeof(PersonJoinView); } }
		}


	}
}
