/*
 * Defines the Company entity: its stored fields carry attributes that drive forms, sorting,
 * searching and the defaults for new records, and the trait attributes order the related sections.
 * The nested App class holds the data logic. Update wraps the base update with metadata
 * reconciliation and donor-profile recalculation inside one read-committed transaction.
 * FindCompanies ranks name matches by their email, phone and address hits, while GetFull,
 * SearchExport and the mail listing load related rows onto Company.Full, the wider read model.
 * SystemFilters, CascadingDelete and CompanyPickList connect the entity to filtering, deletion and
 * pick-list controls.
 */
using System;
using Galsanex;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Data.Linq;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	[AddressesTrait(Order = 0)]
	[PhoneNumbersTrait(Order = 1)]
	[EmailAddressesTrait(Order = 2)]
	[TagsTrait(Order = 4)]
	[NotesTrait(Order = 5)]
	[DonationsTrait(Order = 6)]
	[RecurringGiftTrait(Order = 8)]
	[DonorProfilesTrait(Order = 10)]
	[ContactsTrait(Order = 15)]

	[MetaDataTrait(Order = 20)]
	[GenerateOrder("CompanyID", "Title", "Website")]
	public partial class Company : GalsanexPlatformObject<Company, tw_Company>, IFilterable, IInvoiceOwner
	{
		/// <summary>
		/// Static shortcuts forward to App, so callers can query or load a company without naming
		/// the application-logic class.
		/// </summary>
		public static System.Linq.IQueryable<Full> search_query(System.Data.Linq.DataContext ctx, Galsanex.Common.Lib.QueryModifier modifier = null) { return App.search_query(ctx, modifier); }
		public static Company Get(System.Guid CompanyID) { return App.Get(CompanyID); }
		#region Form Fields

		/// <summary>
		/// The primary key gets a new Guid when a record is created, and it is hidden and disabled
		/// so forms never edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuidValue)]
		[IsRequired]
		[NiceName("Company")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid CompanyID { get; set; }
		
		[IsRequired]
		[NiceName("Company Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		public string Title { get; set; }
		
		[NiceName("Website")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		public string Website { get; set; }

		/// <summary>
		/// New companies start with this flag set (NewValue(true)) unless the form clears it.
		/// </summary>
		[NiceName("Do Not Solicit")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool DoNotSolicit { get; set; }

		/// <summary>
		/// Created and Modified both default to the system date and are disabled, so users cannot
		/// edit them on the form.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.MM_dd_yyy)]
		[NewValue(NewValue.SpecialValue.SystemDate)]
		public DateTime Created { get; set; }

		/// <summary>
		/// CreatedBy and ModifiedBy are nullable and not required, so records may carry no user for
		/// either field.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<Guid> CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.MM_dd_yyy)]
		[NewValue(NewValue.SpecialValue.SystemDate)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Nullable<Guid> ModifiedBy { get; set; }

		#endregion

	    #region Constructors

		public Company() { }

		public Company(tw_Company obj) : base(obj) { }

		#endregion

		#region Overridables

		/// <summary>
		/// Each call builds a new PlatformDataContext, which the caller owns and must dispose.
		/// CommandTimeout is in seconds, so 36000 allows a command to run for up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Creates a throwaway Company only to reach the instance GetDataContext. The "as" cast
		/// yields null if that override ever returns a different context type.
		/// </summary>
		protected static PlatformDataContext NewDataContext { get { return new Company().GetDataContext() as PlatformDataContext; } }
		

		public override Type GetEditorViewType()
		{
			return typeof(Views.CompanyView);
		}

		/// <summary>
		/// Counts the companies that pass a filter. It puts the given ID into a modifier's
		/// FilterID, builds the search query, narrows it with WhereExtensions.Apply and counts
		/// inside the using block, while the context is still open.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			QueryModifier modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;

			using (var ctx = NewDataContext)
			{
				IQueryable<Company.Full> query = App.search_query(ctx, modifier);
				IEnumerable<Company.Full> filtered = WhereExtensions.Apply(query, ctx, modifier);
				return filtered.Count();
			}
		}

		string IInvoiceOwner.GetInvoiceDescription()
		{
			return Title;
		}

		/// <summary>
		/// A company has a single name, so the whole Title fills the billing first name and the
		/// last name is left empty.
		/// </summary>
		string IInvoiceOwner.GetBillingFirstName()
		{
			return Title;
		}

		string IInvoiceOwner.GetBillingLastName()
		{
			return "";
		}

		/// <summary>
		/// Finds the default billing join for this company and loads the Address it points to.
		/// Without such a join the result is null.
		/// </summary>
		Address IInvoiceOwner.GetBillingAddress()
		{
			AddressJoin billing = AddressJoin.App.GetDefaultBillingFor(CompanyID);
			if (billing != null)
				return Address.App.Get(billing.AddressID);
			return null;
		}

		/// <summary>
		/// Update passes this class id to MetaDataValue reconciliation.
		/// </summary>
		public override int GetSystemClassId()
		{
			return 20;
		}

		public override string SecurableName
		{
			get { return "Company"; }
		}

		#endregion

		#region Application Logic

		public partial class App : GalsanexCrudApplicationLogic<Company, tw_Company, Company.Full, Guid, Company.App>
		{
			/// <summary>
			/// Adds three computed columns per company row, keyed by the names of the matching
			/// Company.Full properties. Each is a correlated lookup of the company's default
			/// address, email or phone, and is null when no default exists.
			/// </summary>
			public override Dictionary<string, Expression<Func<tw_Company, object>>> AdditionalSelections(DataContext Context)
			{
				var selections = new Dictionary<string, Expression<Func<tw_Company, object>>>();

				// Formats the default address. For example, "1 Main St", "Springfield", "IL",
				// "62701" and "US" give "1 Main St, Springfield, IL 62701 :US". A null City,
				// Region or PostalCode becomes empty text, and with several defaults
				// FirstOrDefault takes one with no set order.
				selections.Add("DefaultAddressTitle", x => Context.GetTable<tw_AddressJoin>()
					.Where(aj => aj.ParentID == x.CompanyID && aj.Default)
					.GroupJoin(Context.GetTable<tw_Address>(),
						aj => aj.AddressID,
						a => a.AddressID,
						(aj, list) => list.Select(a => a.Address1 + ", " + (a.City ?? "") + ", " + (a.Region ?? "") + " " + (a.PostalCode ?? "") + " :" + a.CountryCode).FirstOrDefault())
					.FirstOrDefault());

				// Email rows carry ParentID themselves, so unlike addresses and phones no join
				// table is needed.
				selections.Add("DefaultEmailAddressTitle", x => Context.GetTable<tw_EmailAddress>()
					.Where(ej => ej.ParentID == x.CompanyID && ej.Default)
					.Select(ej => ej.Email)
					.FirstOrDefault());

				selections.Add("DefaultPhoneNumberTitle", x => Context.GetTable<tw_PhoneNumberJoin>()
					.Where(pj => pj.ParentID == x.CompanyID && pj.Default)
					.GroupJoin(Context.GetTable<tw_PhoneNumber>(),
						pj => pj.PhoneNumberID,
						p => p.PhoneNumberID,
						(pj, list) => list.Select(p => p.Number).FirstOrDefault())
					.FirstOrDefault());

				return selections;
			}

			/// <summary>
			/// Every step runs inside one read-committed scope. The metadata step runs only if
			/// Changes holds a "MetaDatas" dictionary and the company metadata group setting has a
			/// value. Donor-profile recalcs follow, and each step runs only while results still
			/// succeed. Complete is called only on full success, so any failure also rolls back the
			/// base update.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				using (var lc = TransactionHelper.NewReadCommitted())
				{
					// The base class is named explicitly, because an unqualified Update here would
					// call this same method again.
					ValidationResultCollection results = GalsanexCrudApplicationLogic<Company, tw_Company, Company.Full, Guid, Company.App>.Update(PrimaryKeyID, Changes);

					if (results.WasSuccessful)
					{
						ParameterDictionary metaDatas = Changes.GetValueOr<ParameterDictionary>("MetaDatas", null);
						if (metaDatas != null)
						{
							Guid? groupID = ClientSettingBase<Guid?, ClientSettings.CompanySystemMetaDataGroupID>.GetValue();
							if (groupID.HasValue)
								results += MetaDataValue.App.ValidateAndReconcile(PrimaryKeyID, new Company().GetSystemClassId(), null, groupID.Value, metaDatas, false);
						}
					}

					if (results.WasSuccessful)
						results += DonorProfile.App.CheckForRecalcs(PrimaryKeyID);

					if (results.WasSuccessful)
						lc.Complete();

					return results;
				}
			}

			/// <summary>
			/// Matches companies whose Title equals Finder.CompanyName exactly. If there are zero
			/// or several matches, it scores each one by its email, phone and address hits. With
			/// zero matches the result is an empty list.
			/// </summary>
			public static List<Company.Full> FindCompanies(Finder Find)
			{
				List<Company.Full> found;

				using (var ctx = Company.NewDataContext)
				{
					var q = from c in ctx.tw_Companies
					        where c.Title == Find.CompanyName
					        select new Company.Full(c);

					found = q.ToList();
					// A single name match is taken as certain: it gets Confidence 1000 and is
					// returned before any other lookup.
					if (found.Count == 1)
					{
						found[0].Confidence = 1000;
						return found;
					}

					#region --- Get Any Other Potential Matches by EmailAddress, Phones and Addresses

					// Loads every email row equal to CompanyEmail, whatever its parent; the
					// scoring loop later keeps only the rows belonging to each found company.
					var q1 = (from ea in ctx.tw_EmailAddresses
										where ea.Email == Find.CompanyEmail 
							  select new EmailAddress(ea))
							  .ToList();

					var p1Joined = from ph in ctx.tw_PhoneNumbers
								   join phj in ctx.tw_PhoneNumberJoins on ph.PhoneNumberID equals phj.PhoneNumberID
								   select new PhoneNumberJoin.Composite(ph, phj)
										  {
											  PhoneNumberTitle = ph.Number
										  };

					// Phones match as a substring, and only when CompanyPhone is given. Otherwise
					// p1 stays empty and phones add nothing to the score.
					if (!string.IsNullOrEmpty(Find.CompanyPhone))
						p1Joined = p1Joined.Where(x => x.PhoneNumberTitle.Contains(Find.CompanyPhone));

					var p1 = !string.IsNullOrEmpty(Find.CompanyPhone)
						? p1Joined.ToList()
						: new List<PhoneNumberJoin.Composite>();


					// Addresses must match Address1, City, Region and PostalCode exactly;
					// AddressLine2 and CountryCode are not compared.
					var joinedAddress =
						ctx.tw_Addresses.Join(ctx.tw_AddressJoins, a => a.AddressID, aj => aj.AddressID, (a, aj) => new {a, aj})
						   .Where(h => h.a.Address1 == Find.AddressLine1 && h.a.City == Find.City &&
										 h.a.Region == Find.State &&
										 h.a.PostalCode == Find.PostalCode);

					var a1 =
						joinedAddress.Select(h => new AddressJoin.Composite(h.a, h.aj))
							.ToList();

					#endregion

					#region --- Compute Confidence by Counting the Matches on other Criteria ---

					// Confidence is the number of matching email, phone and address rows owned by
					// each company. For example, of two companies named "Acme", one with the email
					// and one matching address scores 2, and one with neither scores 0, so it
					// comes second.
					foreach (var company in found)
					{
						int num = 0;
						num += q1.Where(x => x.ParentID == company.CompanyID).Count();
						num += p1.Where(x => x.ParentID == company.CompanyID).Count();
						num += a1.Where(x => x.ParentID == company.CompanyID).Count();

						company.Confidence = num;
					}

					#endregion

					// Return the found results ordered by confidence (greatest to least likley)
					return found.OrderByDescending(x => x.Confidence).ToList();
				}
			}

			/// <summary>
			/// Returns the base record with four related lists loaded, each by its own query; only
			/// active tag joins are kept. A null result from the base lookup is returned as is.
			/// </summary>
			public static Company.Full GetFull(Guid CompanyID)
			{
				var comp = GalsanexCrudApplicationLogic<Company, tw_Company, Company.Full, Guid, Company.App>.GetFull(CompanyID);

				if (comp != null)
				{
					comp.Addresses = AddressJoin.App.SearchComposites(comp.CompanyID, null).ToList();
					comp.PhoneNumbers = PhoneNumberJoin.App.SearchComposites(comp.CompanyID, null).ToList();
					comp.EmailAddresses = EmailAddress.App.SearchComposites(comp.CompanyID, null).ToList();
					comp.Tags = TagJoin.App.SearchComposites(comp.CompanyID, null).Where(x => x.Active == true).ToList();
				}

				return comp;
			}

			/// <summary>
			/// Restricts the search query to the given IDs and projects each company with its
			/// default address row, the default email and phone titles from AdditionalSelections,
			/// and all of its tag names, with no Active check here. The result holds every match in
			/// PagedData.
			/// </summary>
			public static PagedResult<Company.Full> SearchExport(List<Guid> CompanyIDs, QueryModifier modifier = null)
			{
				using (var ctx = Company.NewDataContext)
				{
					var q1 = from c in search_query(ctx, modifier).Where(x => CompanyIDs.Contains(x.CompanyID))
					         select new
					         {
						         Company = c,
						         Address = ctx.tw_Addresses
					                .Join(ctx.tw_AddressJoins,
					                a => a.AddressID,
					                aj => aj.AddressID, 
					                (a,aj) => new { a, aj})
					                .Where(aj=> aj.aj.ParentID == c.CompanyID && aj.aj.Default)
					                .Select(aj => aj.a)
					                .FirstOrDefault(),
						         EmailAddress = c.DefaultEmailAddressTitle,
						         PhoneNumber = c.DefaultPhoneNumberTitle,
						         Tags = (
							         from tj in ctx.tw_TagJoins
							         join t in ctx.tw_Tags on tj.TagID equals t.TagID
							         where tj.ParentID == c.CompanyID
							         select t.Name).ToList()
					         };

					var formatted = new List<Company.Full>();
					// Enumerating q1 runs the query, which is why it happens inside the using
					// block.
					foreach (var item in q1)
					{
						var c = item.Company;
						// Tags are joined with a comma and space, for example ["Gold","Board"]
						// gives "Gold, Board". No tags give an empty string.
						var tags = item.Tags == null || item.Tags.Count == 0 ? "" : string.Join(", ", item.Tags);

						c.TagStringList = tags;
						c.EmailAddress = item.EmailAddress;
						c.DefaultEmailAddressTitle = item.EmailAddress;
						c.PhoneNumber = item.PhoneNumber;

						var addr = item.Address;
						// Without a default address the flat address fields stay unset.
						if (addr != null)
						{
							c.Address1 = addr.Address1;
							c.Address2 = addr.Address2;
							c.City = addr.City;
							c.Region = addr.Region;

							c.CountryCode = addr.CountryCode;

							c.PostalCode = addr.PostalCode;
						}

						formatted.Add(c);
					}


					return new PagedResult<Company.Full> { PagedData = formatted };
				}
			}

			public static string BuildEmailAddressDisplay(Company.Full company)
			{
				if (company != null)
				{
					string result = company.DefaultEmailAddressTitle;
					if (!string.IsNullOrEmpty(result))
					{
						var nm = company.Title;

						if (!string.IsNullOrEmpty(nm))
						{
							result = string.Format("\"{0}\" <{1}>", nm, result);
						}

						return result;
					}
				}

				return null;
			}

			/// <summary>
			/// Input for FindCompanies, which reads only CompanyName, CompanyEmail, CompanyPhone,
			/// AddressLine1, City, State and PostalCode.
			/// </summary>
			public class Finder
			{
				public Guid? CompanyID { get; set; } 
				public string ExternalDbID { get; set; }
				public string ExternalDbName { get; set; }
				public string CompanyName { get; set; }
				public string Website { get; set; }
				public string ContactFirstName { get; set; }
				public string ContactLastName { get; set; }
				public string ContactPosition { get; set; }
				public string AddressType { get; set; }
				public string AddressLine1 { get; set; }
				public string AddressLine2 { get; set; }
				public string City { get; set; }
				public string State { get; set; }
				public string PostalCode { get; set; }
				public string CountryCode { get; set; }
				public string CompanyEmail { get; set; }
				public string CompanyPhone { get; set; }
				public string TagsList { get; set; }
				public string DoNotSolicit { get; set; }
				public string ReceiveMail { get; set; }

				public string CreateDonorProfile { get; set; }
				public string DonorProfileExternalID { get; set; }
				public string DonorProfileGreeting { get; set; }
				public string DonorProfileGivingName { get; set; }
				public string CompanyNotes { get; set; }

				
				public Dictionary<string, string> MetaData { get; set; }
				public Dictionary<string, string> DonorProfileMetaData { get; set; }
			}

			/// <summary>
			/// The given companies whose default address receives mail, by title, each with its
			/// DefaultAddress filled.
			/// </summary>
			public static PagedResult<Company.Full> GetListWithAddressesThatReceiveMail(List<Guid> CompanyIDs, QueryModifier modifier = null)
			{
				// Apply runs the query; then one extra query per company loads the address row
				// matching the same default-and-receives-mail conditions.
				using (PlatformDataContext ctx = NewDataContext)
				{
					var result = search_query(ctx, modifier)
						.Where(c => CompanyIDs.Contains(c.CompanyID)
							&& ctx.tw_AddressJoins.Any(aj => aj.ParentID == c.CompanyID && aj.Default && aj.ReceiveMail))
						.OrderBy(c => c.Title)
						.Apply(ctx, null);

					foreach (var company in result.PagedData)
					{
						var address = (from aj in ctx.tw_AddressJoins
									   join a in ctx.tw_Addresses on aj.AddressID equals a.AddressID
									   where aj.ParentID == company.CompanyID && aj.Default && aj.ReceiveMail
									   select a).FirstOrDefault();
						company.DefaultAddress = address == null ? null : new Address(address);
					}
					return result;
				}
			}
		}

		#endregion

		#region Custom Finders

		public class SystemFilters
		{
			[SystemFilter(typeof(Company), TitleMethodType = typeof(Person.App), TitleMethodName = "SetTaggedTitle", DescriptionTemplate = "Tagged With {TagID}")]
			[Parameter("TagID", "Guid", Order = 0, PickListType = typeof(Tag.TagPickList))]
			[Parameter("IncludeInactive", "Boolean", Order = 1, IsRequired = false)]

			public static IQueryable<Guid> TaggedWith(DataContext Context, ParameterDictionary Parameters)
			{
				Guid? TagID = Parameters.GetValueOr<Guid?>("TagID");
				bool IncludeInactive = Parameters.GetValueOr<bool>("IncludeInactive");

				if (TagID == null) return null;

				if (IncludeInactive)
				{
					return
						from tagjoin in
							from p in Context.GetTable<tw_Company>()
							join tagjoin in Context.GetTable<tw_TagJoin>() on p.CompanyID equals tagjoin.ParentID
							select new { tagjoin, p }
						where tagjoin.tagjoin.TagID == TagID
						select tagjoin.tagjoin.ParentID;
				}
				else
				{
					return
						from tagjoin in
							from p in Context.GetTable<tw_Company>()
							join tagjoin in Context.GetTable<tw_TagJoin>() on p.CompanyID equals tagjoin.ParentID
							select new { tagjoin, p }
						where tagjoin.tagjoin.TagID == TagID && tagjoin.tagjoin.Active
						select tagjoin.tagjoin.ParentID;
				}
			}
		}

		#endregion
		#region Custom Deletion Logic

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Objects that are not a Company pass with a success result. Otherwise the check runs
			/// in a read-committed scope that completes only while the results are successful.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				Company p = to_delete as Company;

				if (p == null) return results;

				using (var lc = TransactionHelper.NewReadCommitted())
				{
					string orderDetails = "";

					if (!string.IsNullOrEmpty(orderDetails) && results.WasSuccessful)
						results.AddResult(new ValidationResult
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
							Message = "Are you sure you want to delete this record?<br/><br/>" + orderDetails
						});

					if (results.WasSuccessful)
						lc.Complete();

					return results;
				}
			}
		}

		#endregion

        /// <summary>
        /// The XmlType gives this class its own serialized name, separate from Company. The
        /// constructors copy values from another object or an argument array through
        /// ApplicationCommon.Apply.
        /// </summary>
        [XmlType("CompanyFull", Namespace = "https://www.jalmevo.com/schemas/CompanyFull")]
        public class Full : Company, IExtend<Company, Full>
        {
            public Full() { }

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            /// <summary>
            /// Filled by GetListWithAddressesThatReceiveMail.
            /// </summary>
            public Address DefaultAddress { get; set; }

            public string TagStringList { get; set; }

            public string CountryName { get; set; }

            /// <summary>
            /// The flat address, phone and email fields are filled by SearchExport from the default
            /// address and contact titles.
            /// </summary>
            public string Address1 { get; set; }

            public string Address2 { get; set; }

            public string City { get; set; }

            public string Region { get; set; }

            public string PostalCode { get; set; }

            public string CountryCode { get; set; }

            public string PhoneNumber { get; set; }

            public string EmailAddress { get; set; }

            public Nullable<decimal> Longitude { get; set; }

            public Nullable<decimal> Latitude { get; set; }

			public double DistanceFrom { get; set; }

            public string DefaultAddressTitle { get; set; }

            public string DefaultEmailAddressTitle { get; set; }

            public string DefaultPhoneNumberTitle { get; set; }

            public string SalutationFirstname { get; set; }

            public string SalutationLastname { get; set; }

			/// <summary>
			/// Set by FindCompanies: 1000 for a single name match, otherwise the count of matching
			/// contact rows.
			/// </summary>
			public int Confidence { get; set; }

			public string TagsList { get; set; }

			public Address MappingAddress { get; set; }

			public string MappingAddressType { get; set; }

			/// <summary>
			/// These four lists are filled by GetFull; Tags holds only active joins.
			/// </summary>
			public List<PhoneNumberJoin.Composite> PhoneNumbers { get; set; }

			public List<AddressJoin.Composite> Addresses { get; set; }

			public List<TagJoin.Composite> Tags { get; set; }

			public List<EmailAddress.Composite> EmailAddresses { get; set; }

		}

        // Begin Pick List for the control
        public class CompanyPickList : PickList
        {
            /// <summary>
            /// Type this entity is operating on.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(Company); }
                // The setter ignores its value, so the type is always Company.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(CompanyView); }
            }

            /// <summary>
            /// Runs App.Search sorted by Title and turns each company into an item whose text is
            /// the Title and whose value is the CompanyID string.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> retList = new List<PickListItem>();


                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, nameof(Title));

                PagedResult<Company.Full> results = null;
                bool doSearch = true;

                ParameterDictionary passed = key as ParameterDictionary ?? new ParameterDictionary();

                if (doSearch)
                    results = Company.App.Search(modifier);

                foreach (var tag in results)
                    retList.Add(
                        new PickListItem(tag.Title.ToString(),
                                         tag.CompanyID.ToString()));

                return retList;
            }

        }
    }
}
