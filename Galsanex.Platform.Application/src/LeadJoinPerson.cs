/*
 * Stores the link between a lead and a related person, with the relationship type and the
 * communication and guardian flags; attributes on each property describe storage, display and
 * defaults. The nested App class builds searches on the generic CRUD logic by adding a column
 * filter for a lead, person or relative type, and walks from a lead to its people, their addresses
 * and their families. AdditionalSelections computes gender-aware text that lands in Full, Update
 * can copy a gender onto the person, and CascadingDelete blocks deletion while the person is the
 * responsible person on that lead's applications or contracts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
namespace Galsanex.Platform.Application {
	[GenerateNiceView]
	[LeadJoinPerson.CascadingDelete]
	public class LeadJoinPerson : GalsanexPlatformObject<LeadJoinPerson,tw_LeadJoinPerson>, IFilterable
	{
		/// <summary>
		/// A new record gets a fresh Guid from the NewGuid special value; the key is hidden and
		/// disabled in forms.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Lead Join Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid LeadJoinPersonID { get; set; }

		[PicklistField(PicklistName=typeof(Lead.LeadPickList), Mode = PicklistMode.NiceName)]
		[ForeignKey(typeof(Lead),null,"LeadTitle","Lead")]
		[IsRequired]
		[NiceName("Lead")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid LeadID { get; set; }

		[PicklistField(PicklistName=typeof(Person.PersonPickList), AllowNew=false, Mode = PicklistMode.Finder, FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName="{{Firstname}} {{Lastname}}", JITDisplayPropertyName = "PersonTitle", EmptyText = "start typing..", FinderType = typeof(PersonView))]
		[ForeignKey(typeof(Person),null,"PersonTitle","Person")]
		[IsRequired]
		[NiceName("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid PersonID { get; set; }

		/// <summary>
		/// The picklist reads OtherPersonGender, which AdditionalSelections fills from the joined
		/// person's gender, so the relative-type choices can depend on that gender.
		/// </summary>
		[PicklistField(PicklistName=typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.NiceName, DynamicPropertyName="OtherPersonGender")]
		[ForeignKey(typeof(RelativeType),"Title","RelativeTypeTitle","Relative Type")]
		[IsRequired]
		[NiceName("Relative Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid RelativeTypeID { get; set; }

		/// <summary>
		/// Defaults to true on new records, as does IsGuardian below.
		/// </summary>
		[IsRequired]
		[NiceName("Receive Communication")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay( "Yes", "No", "unknown" )]
		[NewValue(true)]
		public bool ReceiveCommunication { get; set; }

		[IsRequired]
		[NiceName("Is Guardian")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay( "Yes", "No", "unknown" )]
		[NewValue(true)]
		public bool IsGuardian { get; set; }

		/// <summary>Whether the related person is active (filled by the lead portal summary).</summary>
		public bool IsActive { get; set; }
		/// <summary>Whether the related person is a student (filled by the lead portal summary).</summary>
		public bool IsStudent { get; set; }

		/// <summary>
		/// Created and Modified both take the Created special value as their starting value on a
		/// new record.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Created)]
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
		[NewValue(NewValue.SpecialValue.Created)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }
		public LeadJoinPerson(){}
		public LeadJoinPerson(Galsanex.Platform.Application.Data.tw_LeadJoinPerson obj)
			:base(obj)
		{
		}

		#region overriden utility methods
		/// <summary>
		/// CommandTimeout is in seconds, so 36000 lets a command run for up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) {CommandTimeout = 36000};
		}

		protected static PlatformDataContext NewDataContext
		{
			get { return new LeadJoinPerson().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// A new modifier carrying only the filter ID is applied to the base search query. The
		/// result is counted while the context is still open, since Count is what runs the query.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using (var ctx = NewDataContext)
			{
				 var q = LeadJoinPerson.App.search_query(ctx, modifier);
				 var result = q.Apply(ctx, modifier).Count();
				return result;
			}
		}

		public override int GetSystemClassId()
		{
			return 6005;
		}

		public override string SecurableName
		{
			get
			{
				return "LeadJoinPerson";
			}
		}

		#endregion overriden utility methods  

		#region Application Logic Class
		new public class App : GalsanexCrudApplicationLogic<LeadJoinPerson,tw_LeadJoinPerson, LeadJoinPerson.Full,Guid,App>
		{
			/// <summary>
			/// A modifier that is passed in is changed in place, with the RelativeTypeID column
			/// filter appended to any filters it already holds, so a reused modifier keeps that
			/// filter. GetByPersonID and GetByLeadID work the same way.
			/// </summary>
			public static PagedResult<LeadJoinPerson.Full> GetByRelativeTypeID(Guid RelativeTypeID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("RelativeTypeID","System.Guid",RelativeTypeID.ToString()));
				return LeadJoinPerson.App.Search(modifier);
			}
			/// <summary>
			/// Presets RelativeTypeID through App.New's parameter dictionary; the PersonID and
			/// LeadID variants below do the same for their own columns.
			/// </summary>
			public static LeadJoinPerson NewWithRelativeTypeID(Guid RelativeTypeID)
			{
				var result = App.New(new ParameterDictionary().AddTo("RelativeTypeID", RelativeTypeID));
				return result;
			}

			public static PagedResult<LeadJoinPerson.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PersonID","System.Guid",PersonID.ToString()));
				return LeadJoinPerson.App.Search(modifier);
			}
			public static LeadJoinPerson NewWithPersonID(Guid PersonID)
			{
				var result = App.New(new ParameterDictionary().AddTo("PersonID", PersonID));
				return result;
			}

			/// <summary>
			/// The people joined to the lead.
			/// </summary>
			public static List<Person.Full> GetAnyoneRelatedToLead(Guid LeadID)
			{
				// Takes the PagedData of a default GetByLeadID search and loads each person with a
				// separate Person.App.GetFull call. Persons that come back null are dropped, so
				// the list can be shorter than the number of links.
				return GetByLeadID(LeadID).PagedData.Select(j => Person.App.GetFull(j.PersonID)).Where(p => p != null).ToList();
			}

			/// <summary>
			/// Every address of the people joined to the lead, each once.
			/// </summary>
			public static List<Address> GetAnyAddressRelatedToLead(Guid LeadID)
			{
				using (var ctx = NewDataContext)
				{
					// Builds the address IDs as a subquery over address joins whose ParentID is a
					// person linked to the lead, then filters tw_Addresses by it. Because
					// addresses are filtered rather than joined, an address shared by two of the
					// lead's people is returned once.
					var address_ids = from aj in ctx.tw_AddressJoins
									  join lj in ctx.tw_LeadJoinPersons on aj.ParentID equals lj.PersonID
									  where lj.LeadID == LeadID
									  select aj.AddressID;
					return ctx.tw_Addresses.Where(a => address_ids.Contains(a.AddressID)).Select(a => new Address(a)).ToList();
				}
			}

			public static List<LeadJoinPerson.Full> GetFullByLeadID(Guid LeadID)
			{
				return GetByLeadID(LeadID).PagedData;
			}

			public static PagedResult<LeadJoinPerson.Full> GetByLeadID(Guid LeadID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("LeadID","System.Guid",LeadID.ToString()));
				return LeadJoinPerson.App.Search(modifier);
			}
			public static LeadJoinPerson NewWithLeadID(Guid LeadID)
			{
				var result = App.New(new ParameterDictionary().AddTo("LeadID", LeadID));
				return result;
			}
			/// <summary>
			/// Each key names the Full property it fills. The relative-type title follows the first
			/// letter of the lowercased gender: "Female" gives FemaleTitle, "Male" gives MaleTitle,
			/// and anything else, such as "unknown", gives the plain Title.
			/// FullNiceNameAndRelativeTypeTitle appends that title to the person's name, as in
			/// Lastname, Firstname (FemaleTitle), while SearchName uses the lead's name, not the
			/// person's.
			/// </summary>
			public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_LeadJoinPerson, object>>> AdditionalSelections(DataContext Context)
			{
				var result = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_LeadJoinPerson, object>>>();
				result.Add("OtherPersonGender", x => x.tw_Person.Gender);
				result.Add("NiceRelativeTypeTitle", x => (x.tw_Person.Gender.ToLower().StartsWith("f") ? x.tw_RelativeType.FemaleTitle : (x.tw_Person.Gender.ToLower().StartsWith("m") ? x.tw_RelativeType.MaleTitle : x.tw_RelativeType.Title)));
				result.Add("SearchName", x => x.tw_Lead.Lastname + ", " + x.tw_Lead.Firstname);
				result.Add("FullNiceNameAndRelativeTypeTitle", x => x.tw_Person.Lastname + ", " + x.tw_Person.Firstname + " (" + (x.tw_Person.Gender.ToLower().StartsWith("f") ? x.tw_RelativeType.FemaleTitle : (x.tw_Person.Gender.ToLower().StartsWith("m") ? x.tw_RelativeType.MaleTitle : x.tw_RelativeType.Title)) + ")");
				return result;
			}

			public static LeadJoinPerson Get(Guid LeadID, Guid PersonID)
			{
				using (var ctx = NewDataContext)
				{
					// Returns the first link between this lead and this person, or null when there
					// is none.
					var q = from x in ctx.tw_LeadJoinPersons where ( x.LeadID == LeadID && x.PersonID == PersonID ) select new LeadJoinPerson(x);
					return q.FirstOrDefault();
				}
			}

			/// <summary>
			/// Runs the generic update first. Only when it succeeded and the changes carry a
			/// non-empty OtherPersonGender does it load the link, then the person, and set the
			/// person's gender, and only if that gender is still empty, so an existing value is
			/// kept. The returned result is that of the link update alone; the person update's
			/// outcome is not added to it.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var result = GalsanexCrudApplicationLogic<LeadJoinPerson,tw_LeadJoinPerson, LeadJoinPerson.Full,Guid,App>.Update(PrimaryKeyID, Changes);
				var gender = (Changes.GetValueOr("OtherPersonGender", (String)null));
				if (result.WasSuccessful && !String.IsNullOrEmpty(gender))
				{
					var ljp = GalsanexCrudApplicationLogic<LeadJoinPerson,tw_LeadJoinPerson, LeadJoinPerson.Full,Guid,App>.Get(PrimaryKeyID);
					var person = Person.App.Get(ljp.PersonID);
					if (person != null && String.IsNullOrEmpty(person.Gender))
					{
						person.Gender = gender;
						Person.App.Update(person);
					}
				}
				return result;
			}

			/// <summary>
			/// The lead's related people, one row per family each belongs to (FamilyID and the
			/// family's account title), or one row without a family for a person in none.
			/// </summary>
			public static List<LeadJoinPerson.Full> GetForLeadMissingFamily(Guid LeadID)
			{
				using (var ctx = new LeadJoinPerson().GetDataContext() as PlatformDataContext)
				{
					// A left join on active family memberships only: DefaultIfEmpty yields a null
					// member for a person with no active membership, who then gets one row with
					// FamilyID null. A person with two active memberships gets two rows, each with
					// its own family's account title from the per-row subquery.
					var query = from ljp in ctx.tw_LeadJoinPersons
								where ljp.LeadID == LeadID
								join fm in ctx.tw_FamilyMembers.Where(x => x.Active) on ljp.PersonID equals fm.PersonID into fms
								from fm in fms.DefaultIfEmpty()
								select new LeadJoinPerson.Full(ljp)
								{
									PersonFirstname = ljp.tw_Person.Firstname,
									PersonLastname = ljp.tw_Person.Lastname,
									FamilyID = fm == null ? (Guid?)null : fm.FamilyID,
									PersonFamilyAccountTitle = fm == null ? null : ctx.tw_Families.Where(f => f.FamilyID == fm.FamilyID).Select(f => f.AccountTitle).FirstOrDefault(),
								};
					return query.ToList();
				}
			}
		} // class App 
		#endregion Application Logic Class

		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Anything that is not a LeadJoinPerson passes unchecked. Otherwise, inside a
			/// read-committed transaction, the person's lead applications and lead contracts as
			/// responsible person are fetched and narrowed to this link's lead, and each non-empty
			/// set adds a blocking exception stating its count. Being responsible on two
			/// applications for this lead and one for another lead, for example, gives a message
			/// counting 2.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var result = ValidationResultCollection.Success;
				var typed_to_delete = to_delete as LeadJoinPerson;
				if (typed_to_delete == null) return result;

				using (var tran = TransactionHelper.NewReadCommitted())
				{
					var sWarningMessage = "";
					var ada_list = LeadApplication.App.GetByResponsiblePersonID(typed_to_delete.PersonID, null).PagedData;
					if (ada_list != null)
					{
						ada_list = ada_list.Where(x => x.LeadID == typed_to_delete.LeadID).ToList();
						if (ada_list != null && ada_list.Count > 0)
						{
							result += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Lead Applications have this person listed as the Responsible Person.", ada_list.Count));
					}
				}

					var cad_list = LeadContract.App.GetByResponsiblePersonID(typed_to_delete.PersonID, null).PagedData;
					if (cad_list != null)
				{
						cad_list = cad_list.Where(x => x.LeadID == typed_to_delete.LeadID).ToList();
						if (cad_list != null && cad_list.Count > 0)
						{
							result += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Lead Contracts have this person listed as the Responsible Person.", cad_list.Count));
						}
					}

					// An OkCancel confirmation is added only when warning text has been built and
					// no blocking result exists.
					if (!String.IsNullOrEmpty(sWarningMessage) && result.WasSuccessful)
					{
						result.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.OkCancel, Message = "Are you sure you want to delete this record?<br/><br/>" + sWarningMessage });
					}

					// The transaction is completed only when nothing blocked the delete; otherwise
					// it is disposed without completing.
					if (result.WasSuccessful) tran.Complete();

				}
				return result;
			}
		}

		#region Full Class
		/// <summary>
		/// This class is used for all searching, listing, and GetByID events.
		/// </summary>
		[XmlType("LeadJoinPersonFull", Namespace = "https://www.schoolsuite.example/schemas/LeadJoinPersonFull")]
		new public class Full : global::Galsanex.Platform.Application.LeadJoinPerson, Galsanex.Common.Lib.Application.IExtend<LeadJoinPerson,Full>
		{
			public Full(){}
			/// <summary>
			/// Both object constructors hand their argument to ApplicationCommon.Apply to fill this
			/// instance; GetForLeadMissingFamily builds its rows with new Full(ljp) this way.
			/// </summary>
			public Full(object obj){Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj);}
			public Full(object[] args){Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args);}

			/// <summary>
			/// RelativeTypeTitle, PersonTitle and LeadTitle carry the names given as display
			/// properties in the ForeignKey attributes of the base class.
			/// </summary>
			[DataField]
			[NiceName("Relative Type")]
			public string RelativeTypeTitle{ get; set; }
			[DataField]
			[NiceName("Person")]
			public string PersonTitle{ get; set; }
			[DataField]
			[NiceName("Lead")]
			public string LeadTitle{ get; set; }
			/// <summary>
			/// SearchName, NiceRelativeTypeTitle, OtherPersonGender and
			/// FullNiceNameAndRelativeTypeTitle match keys of AdditionalSelections.
			/// </summary>
			public string SearchName { get; set; }
			public string NiceRelativeTypeTitle { get; set; }
			public string OtherPersonGender { get; set; }
			public string PersonEmail { get; set; }

			public Lead.Full Lead {get;set;}
			public List<Note.Full> Notes { get; set; }
			public string PersonFirstname { get; set; }
			public string PersonLastname { get; set; }
			public Address PersonAddress { get; set; }
			public PhoneNumber PersonPhone { get; set; }
			public List<MetaDataValue> MetaDatas { get; set; }
			public List<AddressJoin.Full> Addresses { get; set; }
			public List<PhoneNumberJoin.Full> PhoneNumbers { get; set; }
			public List<EmailAddress.Full> EmailAddresses { get; set; }

			public string Gender { get; set; }
			public string FullNiceNameAndRelativeTypeTitle { get; set; }

			/// <summary>
			/// GetForLeadMissingFamily fills these two fields; FamilyID is null for a person with
			/// no active family membership.
			/// </summary>
			public string PersonFamilyAccountTitle { get; set; }
			public Guid? FamilyID { get; set; }
		}
		#endregion Full Class

		#region Pick List
		public class LeadJoinPersonPickList : PickList
		{
			/// <summary>
			/// Uses the key when it is a ParameterDictionary, otherwise an empty one, and sorts by
			/// LeadJoinPersonID by default. A LeadJoinPersonID entry narrows the search, while a
			/// missing entry or a null value leaves it unfiltered. An empty result gives a single
			/// "None to display" item with a null value; otherwise each row becomes an item whose
			/// text and value are both its ID.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var result = new List<PickListItem>();
				var modifier = QueryModifier.EnsureDefaultSorting(null, "LeadJoinPersonID");
				PagedResult<LeadJoinPerson.Full> r = null;
				var shouldRun = true;

				var vals = (key as ParameterDictionary) ?? new ParameterDictionary();
				if (vals != null) { }
				if (vals != null && vals.ContainsKey("LeadJoinPersonID"))
				{
					var keyval = vals["LeadJoinPersonID"];
					if (keyval != null) modifier.AddSearch("LeadJoinPersonID", keyval.ToString());
				}
				if (shouldRun) r = LeadJoinPerson.App.Search(modifier);
				if (r == null || r.TotalRecords == 0)
				{
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}

				foreach (var i in r)
				result.Add(new PickListItem(Convert.ToString(i.LeadJoinPersonID), Convert.ToString(i.LeadJoinPersonID)));
				return result;
			}

			public override Type OperatingOnType
			{
				get { return typeof(LeadJoinPerson); }
				// The setter ignores its value, so the type is always LeadJoinPerson.
				set
				{
				}
			}

			public override Type FinderType
			{
				get { return typeof(LeadJoinPersonView); }
			}
		}
		#endregion Pick List
	}
}
