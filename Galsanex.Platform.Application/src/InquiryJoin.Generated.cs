/*
 * Defines the record that links a person to an inquiry, with an optional relative type and a flag
 * for receiving communication, plus the nested types that work on it. App is the entry point for
 * data access: the GetBy and GetFull helpers all add a column filter and go through Search. Search
 * joins each row to its person and inquiry and builds Full rows with display titles. App also has
 * a one-off repair routine that copies a default address between people on the same inquiry.
 * Composite, CascadingDelete and the pick list wrap or act on the same record type.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Net.Mail;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;
using Validation = Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Maps to the tw_InquiryJoin table; the GenerateOrder list fixes the order of the first five
    /// data fields.
    /// </summary>
    [GenerateNiceView]
    [GenerateOrder(new[] { "InquiryJoinID", "InquiryID", "PersonID", "RelativeTypeID", "ReceiveCommunication" })]
    [InquiryJoin.CascadingDelete]
    public class InquiryJoin : GalsanexPlatformObject<InquiryJoin, tw_InquiryJoin>
    {
        [PrimaryKey]
        [NewValue((NewValue.SpecialValue)(- 666666))]
        [IsRequired]
        [NiceName("Inquiry Join")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid InquiryJoinID { get; set; }
        [PicklistField(PicklistName = typeof (Galsanex.Platform.Application.Inquiry.InquiryPickList), Mode = PicklistMode.Restricted)]
        [ForeignKey(typeof (Inquiry), "InquiryType", "InquiryTitle", "Inquiry")]
    
        [IsRequired]
        [NiceName("Inquiry")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid InquiryID { get; set; } 
        // The person pick list is dynamic and shows PersonTitle, which Search builds from the
        // person's first and last names.
        [PicklistField(PicklistName = typeof (Galsanex.Platform.Application.Person.PersonPickList), Mode = PicklistMode.Dynamic, JITDisplayPropertyName = "PersonTitle", EmptyText = "Start typing person's name")]
        [ForeignKey(typeof (Person), null, "PersonTitle", "Person")]
    
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid PersonID { get; set; } 
        // The type is nullable, yet the field is marked required; the pick list is restricted and
        // tied to PersonID through DynamicPropertyName.
        [IsRequired]
        [PicklistField(PicklistName = typeof (Galsanex.Platform.Application.RelativeType.RelativeTypePickList), Mode = PicklistMode.Restricted, DynamicPropertyName = "PersonID")]
        [ForeignKey(typeof (RelativeType), "Title", "RelativeTypeTitle", "Relative Type")]
    
        [NiceName("Relative Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? RelativeTypeID { get; set; } 
        // New records start with this flag set to true.
        [NiceName("Receive Communication")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool ReceiveCommunication { get; set; } 
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue((NewValue.SpecialValue)(- 666665))]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public System.DateTime Created { get; set; } 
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
        [NewValue((NewValue.SpecialValue)(- 666665))]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public System.DateTime Modified { get; set; } 
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; } 

        public InquiryJoin()
            : base()
        {

        }

        public InquiryJoin(tw_InquiryJoin obj)
            : base(obj)
        {

        }

        // DataContext.CommandTimeout is in seconds, so 36000 lets one command run for up to ten
        // hours.
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // Builds a throwaway InquiryJoin only to reach the instance method GetDataContext; every
        // read returns a new context that the caller must dispose.
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new InquiryJoin().GetDataContext() as PlatformDataContext;
            }
        }

        // Always throws, so any code path that asks this type for its system class id fails.
        public override int GetSystemClassId()
        {
            throw new Exception("The type InquiryJoin does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "InquiryJoin";
            }
        }
		
		// Static data access for InquiryJoin; the GetBy helpers return Full rows, and the NewWith
		// helpers return new unsaved records with one key preset.
		public class App : GalsanexCrudApplicationLogic<InquiryJoin, tw_InquiryJoin, InquiryJoin.Full, System.Guid, App>
        {
			
			/// <summary>
			/// A null modifier is replaced with a new one; a modifier passed in by the caller keeps
			/// the added PersonID filter after the call.
			/// </summary>
			public static PagedResult<InquiryJoin.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
				return Search(modifier);
			}
			
			/// <summary>
			/// Passes the person key to New as the named parameter "PersonID"; nothing is saved
			/// here.
			/// </summary>
			public static InquiryJoin NewWithPersonID(Guid PersonID)
			{
				InquiryJoin item = New(new ParameterDictionary().AddTo("PersonID", PersonID));
				
				return item;
			}
			
			/// <summary>
			/// Filters on RelativeTypeID the same way GetByPersonID filters on PersonID, and
			/// likewise adds the filter to the caller's modifier.
			/// </summary>
			public static PagedResult<InquiryJoin.Full> GetByRelativeTypeID(Guid RelativeTypeID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("RelativeTypeID", "System.Guid", RelativeTypeID.ToString()));
				return Search(modifier);
			}
			
			public static InquiryJoin NewWithRelativeTypeID(Guid RelativeTypeID)
			{
				InquiryJoin item = New(new ParameterDictionary().AddTo("RelativeTypeID", RelativeTypeID));
				
				return item;
			}
			
			/// <summary>
			/// Returns only the PagedData list of GetByInquiryID with a default modifier, so it
			/// drops the paging totals.
			/// </summary>
			public static List<InquiryJoin.Full> GetFullByInquiryID(Guid InquiryID)
			{
				return GetByInquiryID(InquiryID).PagedData;
			}

			public static PagedResult<InquiryJoin.Full> GetByInquiryID(Guid InquiryID, QueryModifier modifier = null)
			{
                modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("InquiryID", "System.Guid", InquiryID.ToString()));
				return Search(modifier);
			}
			
			public static InquiryJoin NewWithInquiryID(Guid InquiryID)
			{
				InquiryJoin item = New(new ParameterDictionary().AddTo("InquiryID", InquiryID));
				
				return item;
			}

            /// <summary>
            /// Adds a "Gender" column read from the linked person row, alongside the table's own
            /// columns.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_InquiryJoin, object>>> AdditionalSelections(DataContext Context)
            {
                Dictionary<string, System.Linq.Expressions.Expression<Func<tw_InquiryJoin, object>>> item = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_InquiryJoin, object>>>();
                item.Add("Gender", ij => ij.tw_Person.Gender);
                return item;
            }

			/// <summary>
			/// Filters on the primary key and returns the first row, or null when the result, its
			/// list or the list's rows are missing.
			/// </summary>
			public static Full GetFull(Guid PrimaryKeyID)
            {
                QueryModifier modifier = QueryModifier.SingleColumnFilter("InquiryJoinID", PrimaryKeyID);
                PagedResult<Full> results = Search(modifier);
                if (results != null && results.PagedData != null && results.PagedData.Count > 0)
                    return results.PagedData[0];
                else
                    return null;
            }

            /// <summary>
            /// Two inner joins, one to tw_Persons and one to tw_Inquiries, so a join row whose
            /// person or inquiry row is absent never appears in the result.
            /// </summary>
            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext as PlatformDataContext)
				{
					// search_query applies the modifier to the base table before the joins.
					var ij_people = search_query(ctx, modifier).Join(ctx.tw_Persons, ij => ij.PersonID, p => p.PersonID, (ij, p) => new { ij = ij, p = p });
					// Builds each Full row from the join row and adds three display titles:
					// inquiry name, person name and relative type title.
					IQueryable<Full> all = ij_people.Join(ctx.tw_Inquiries, h => h.ij.InquiryID, i => i.InquiryID,
						(h, i) => new Full(h.ij)
						{
							InquiryJoinID = h.ij.InquiryJoinID,
							InquiryID = h.ij.InquiryID,
							InquiryTitle = i.Firstname + " " + i.Lastname,
							PersonID = h.ij.PersonID,
							PersonTitle = h.p.Firstname + " " + h.p.Lastname,
							Created = h.ij.Created,
							CreatedBy = h.ij.CreatedBy,
							Modified = h.ij.Modified,
							ModifiedBy = h.ij.ModifiedBy,
							ReceiveCommunication = h.ij.ReceiveCommunication,
							RelativeTypeID = h.ij.RelativeTypeID,
							RelativeTypeTitle = ctx.tw_RelativeTypes.Where(x => (Guid?) x.RelativeTypeID == h.ij.RelativeTypeID).Select(x => (h.p.Gender.ToLower() == "m") ? x.MaleTitle : (h.p.Gender.ToLower() == "f") ? x.FemaleTitle : x.Title).FirstOrDefault()
						});

					// The query is applied while the using block keeps ctx open.
					return all.Apply(ctx, modifier);
				}
			}
			
			/// <summary>
			/// For each inquiry with more than one joined person, gives every joined person without
			/// a default address a link to the default address of the earliest-created joined
			/// person who has one. Example: an inquiry has joins A (oldest, with a default), B and
			/// C (both without); this adds 1 to cnt_total and saves two AddressJoins pointing at
			/// A's earliest default address.
			/// </summary>
			public static Validation.ValidationResultCollection FixMissingAddresses()
			{
				Validation.ValidationResultCollection results = Validation.ValidationResultCollection.Success;

				int cnt_total = 0;
				int cnt_success = 0;

				// The system class id of Person is stored on each new AddressJoin as
				// ParentSystemClassID.
				int person_id_sys_class = new Person().GetSystemClassId();

				using (PlatformDataContext ctx = InquiryJoin.NewDataContext)
				{
					// Only address joins flagged Default count, so a person with non-default
					// addresses only is treated as having none.
					var inqs_with_joins = ctx.tw_Inquiries
					.Where(i => ctx.tw_InquiryJoins.Count(ij => ij.InquiryID == i.InquiryID ) > 1 )
					.Select(i =>
						new
						{
							Joins = ctx.tw_InquiryJoins.Where(ij => ij.InquiryID == i.InquiryID)
							.Select(ij => new
							{
								Created = ij.Created,
								PersonID = ij.PersonID,
								AddressJoins = ctx.tw_AddressJoins.Where(aj => aj.ParentID == ij.PersonID && aj.Default == true).Select(aj => new
								{
									PersonID = ij.PersonID,
									AddressID = aj.AddressID,
									Created = aj.Created
								}).ToList()
							}).ToList()
						});

					foreach (var row in inqs_with_joins)
					{
						var joins = row.Joins;

						var persons_with_no_addresses = joins.Where(x => x.AddressJoins.Count() == 0);

						var persons_with_defaults = joins.Where(x => x.AddressJoins.Count() > 0);

						// Inquiries where nobody has a default address, or everybody does, are
						// skipped because there is nothing to copy.
						if (persons_with_no_addresses.Count() > 0 && persons_with_defaults.Count() > 0)
						{
							// cnt_total counts inquiries, while cnt_success counts AddressJoins
							// that saved successfully, so the two can differ.
							cnt_total++;

							var first_with_address = persons_with_defaults.OrderBy(x => x.Created).FirstOrDefault();

							// The person chosen may hold several default address joins; the
							// earliest-created one wins.
							var first_address_id = first_with_address.AddressJoins.OrderBy(x => x.Created).FirstOrDefault().AddressID;

							foreach (var person in persons_with_no_addresses)
							{
								AddressJoin new_aj = AddressJoin.App.New();
								new_aj.AddressID = first_address_id;
								new_aj.ParentID = person.PersonID;
								new_aj.ParentSystemClassID = person_id_sys_class;

								// Each new link is saved on its own through
								// AddressJoin.App.Update, so one failure does not stop the rest;
								// it only leaves cnt_success lower.
								Validation.ValidationResultCollection vrc = AddressJoin.App.Update(new_aj);

								if (vrc.WasSuccessful) cnt_success++;
							}
						}
					}

					if (results.WasSuccessful)
					{
						results.Message = String.Format("Found {0} Inquiries with Joined People missing addresses.  Fixed {1} of them.", cnt_total, cnt_success);
					}

					return results;

				}
			}
        }


        public class SystemFilters
        {

        }

		// Combines an Inquiry with the InquiryJoin that links to it, and exposes inquiry fields
		// next to the join's own fields.
		public class Composite : InquiryJoin, IComposite<Inquiry, InquiryJoin>
        {
            /// <summary>
            /// Takes raw table rows and wraps them in new Inquiry and InquiryJoin objects for
            /// Target and Join.
            /// </summary>
            public Composite(tw_Inquiry obj, tw_InquiryJoin join)
                : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = new Inquiry(obj);
                this.Join = new InquiryJoin(join);
            }

            /// <summary>
            /// Takes objects that already exist and stores those same references in Target and
            /// Join.
            /// </summary>
            public Composite(Inquiry obj, InquiryJoin join)
                : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }

            public Inquiry Target { get; set; }
            public InquiryJoin Join { get; set; }

            public Guid TemplateID { get; set; }

            public DateTime DateOfInquiry { get; set; }

            public string InquiryType { get; set; }

            public Guid InquiryFor { get; set; }

            public string InquiryMethod { get; set; }

            public string InquiryStatus { get; set; }

            public string Firstname { get; set; }

            public string Lastname { get; set; }

            public string Gender { get; set; }

            public Guid? ParentWorkflowID { get; set; }

            public Guid? HeardAboutID { get; set; }

            public string HeardAboutOther { get; set; }

            public DateTime? HeardAboutDate { get; set; }

            public DateTime? DateOfBirth { get; set; }

        }

        // Runs before an InquiryJoin is deleted; objects of any other type get an unchanged
        // success result.
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                Validation.ValidationResultCollection results = Validation.ValidationResultCollection.Success;

                InquiryJoin inquiryjoin = to_delete as InquiryJoin;
                if (inquiryjoin == null) return results;

                // The read-committed scope is completed only when the results are successful;
                // otherwise disposing the scope lets it roll back.
                using (System.Transactions.TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    string prompt = "";

                    // A confirmation question is added only when prompt has text, and prompt is
                    // assigned an empty string above.
                    if (!String.IsNullOrEmpty(prompt) && results.WasSuccessful)
                        results.AddResult(new Validation.ValidationResult()
                        {
                            ResultWarningLevel = Validation.ValidationResult.ValidateResultWarningLevelEnum.Question,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + prompt
                        }
                        );

                    if (results.WasSuccessful)
                        scope.Complete();

                    return results;
                }
            }
        }
		
		// The read model that Search returns; it extends InquiryJoin with display titles and
		// related data.
		[System.Xml.Serialization.XmlType("InquiryJoinFull", Namespace = "https://www.schemas-vendor.example/schemas/InquiryJoinFull")]
        public class Full : InquiryJoin, IExtend<InquiryJoin, Full>
        {
            public Full()
                : base()
            {

            }

            /// <summary>
            /// Passes the source object to ApplicationCommon.Apply to fill this instance; Search
            /// uses this constructor with the raw join row before setting its properties.
            /// </summary>
            public Full(object obj)
                : base()
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
                : base()
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// PersonTitle, RelativeTypeTitle and InquiryTitle are the only extra properties that
            /// Search sets; the ones below without DataField are not filled there.
            /// </summary>
            [DataField]
            [NiceName("Person")]
            public string PersonTitle { get; set; }

            [DataField]
            [NiceName("Relative Type")]
            public string RelativeTypeTitle { get; set; }

            [DataField]
            [NiceName("Inquiry")]
            public string InquiryTitle { get; set; }

            public string PersonEmail { get; set; }

            public Inquiry.Full Inquiry { get; set; }

            public string PersonFirstname { get; set; }

            public string PersonLastname { get; set; }

            public Address PersonAddress { get; set; }

            public PhoneNumber PersonPhone { get; set; }

            public List<MetaDataValue> MetaDatas { get; set; } 

            public List<AddressJoin.Full> Addresses { get; set; }

            public List<PhoneNumberJoin.Full> PhoneNumbers { get; set; }
            
            public List<EmailAddress.Full> EmailAddresses { get; set; }

            public string Gender { get; set; }
        }

        // Lists every InquiryJoin as a pick list item, sorted by InquiryJoinID.
        public class InquiryJoinPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> results = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "InquiryJoinID");

                PagedResult<Full> data = null;

                bool run_results = true;

                // The key is read as a ParameterDictionary; any other value, including null, is
                // replaced with an empty one.
                var parms = key as ParameterDictionary ?? new ParameterDictionary();

                if (run_results)
                    data = Full.App.Search(modifier);

                // A null result or zero records gives one placeholder item with a null value
                // instead of an empty list.
                if (data == null || data.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (Full item in data)
                        results.Add(new PickListItem(item.InquiryJoinID.ToString(), item.InquiryJoinID.ToString()));
                    return results;
                }
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(InquiryJoin);
                }
                // Values assigned here are ignored; the getter always returns InquiryJoin.
                set
                {
                }
            }

            public override Type FinderType
            {
                get { return typeof(Views.InquiryJoinView); }
            }
        }

    }
}
