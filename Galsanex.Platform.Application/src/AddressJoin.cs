/*
 * Links addresses to parent records of any system class, with per-link flags for mail, official
 * documents and default, billing and shipping defaults. The entity class holds the stored fields
 * and their metadata attributes. The nested App class provides static operations that filter,
 * create and update links, and coordinates with Address.App so that an address and its link are
 * saved under one read-committed TransactionScope. Composite flattens a link and its address into
 * one object by joining the two search queries, while Full adds display titles. CascadingDelete
 * hooks into deletion, and AddressJoinPickList builds picker entries for a parent's addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Transactions;

using Newtonsoft.Json;


using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using Common = Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;



namespace Galsanex.Platform.Application
{  
	/// <summary>
	/// The attributes pair the row type with AddressesTrait through AddressID, name Default as a
	/// default flag grouped by ParentID, turn on activity logging for insert, update and delete,
	/// and attach the nested CascadingDelete handler.
	/// </summary>
	[JoinTrait(typeof(Data.tw_AddressJoin), typeof(AddressesTrait), "AddressID")]
	[HasDefaultTrait("Default","ParentID")]
	[ActivityLogOnDelete]
	[ActivityLogOnInsert]
	[ActivityLogOnUpdate]
	[GenerateOrder("Default", "AddressJoinID","AddressID","ParentID","ParentSystemClassID","AddressTypeID","ReceiveMail","SendOfficialDocs")]
	[AddressJoin.CascadingDelete]
	public class AddressJoin : GalsanexPlatformObject<AddressJoin, Data.tw_AddressJoin>
	{
		/// <summary>
		/// The primary key gets a fresh Guid when a new object is built, and it is hidden and
		/// disabled in admin views.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName("Address Join")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Galsanex.Common.Admin.Views.Hidden()]
		[Galsanex.Common.Admin.Views.Disabled()]		
		public Guid AddressJoinID { get; set; }

		/// <summary>
		/// The finder titles render the chosen address from its Address1, City, Region and
		/// PostalCode fields, and AddressTitle is shown in place of the raw id.
		/// </summary>
		[PicklistField(PicklistName=typeof(Address.AddressPickList), Mode = PicklistMode.GalsanexPick, JITDisplayPropertyName="AddressTitle",FinderEditReturnTitlePropertyName="{{Address1}} {{City}}, {{Region}} {{PostalCode}}",FinderNewReturnTitlePropertyName="{{Address1}} {{City}}, {{Region}} {{PostalCode}}")]
		[ForeignKey(typeof(Address), null, "AddressTitle", "Address")]
		[IsRequired()]
		[NiceName("Address")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]		
		public Guid AddressID { get; set; }

		/// <summary>
		/// There is no foreign key here because the parent's type is recorded separately in
		/// ParentSystemClassID, so ParentID can point at a record of any class.
		/// </summary>
		[IsRequired()]
		[NiceName("Item Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]		
		public Guid ParentID { get; set; }

		[PicklistField(PicklistName=typeof(SystemClass.SystemClassPickList), Mode = default(PicklistMode))]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
		[IsRequired()]
		[NiceName("Item Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]		
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// When no value is given, a new link takes the system default address type.
		/// </summary>
		[NewValue(NewValue.SpecialValue.SystemDefault)]
		[PicklistField(Mode = PicklistMode.Find, PicklistName = typeof(AddressType.AddressTypePickList))]
		[ForeignKey(typeof(AddressType), "Title", "AddressTypeTitle", "AddressType")]
		[NiceName("Address Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]		
		public Guid AddressTypeID { get; set; }

		/// <summary>
		/// New links start with ReceiveMail and SendOfficialDocs set to true, while all three
		/// default flags below start as false.
		/// </summary>
		[NiceName("Receive Mail")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]		
		public bool ReceiveMail { get; set; }

		[NiceName("Send Official Docs")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]		
		public bool SendOfficialDocs { get; set; }

		[NiceName("Default")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]		
		public bool Default { get; set; }

		[NiceName("Default Billing")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]		
		public bool DefaultBilling { get; set; }

		[NiceName("Default Shipping")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]		
		public bool DefaultShipping { get; set; }

		/// <summary>
		/// Created and Modified are set to the current time on new objects and are disabled for
		/// editing.
		/// </summary>
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]		
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]		
		public Guid? CreatedBy { get; set; }

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]		
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]		
		public Guid? ModifiedBy { get; set; }

		public AddressJoin() : base()
		{
		}
		
		/// <summary>
		/// Wraps an existing data row, and is used by the direct table queries in App that project
		/// rows into entities.
		/// </summary>
		public AddressJoin(Data.tw_AddressJoin obj) : base(obj)
		{
		}

		public override DataContext GetDataContext()
		{
			// CommandTimeout is measured in seconds, so 36000 allows a single command to run for
			// up to ten hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			get
			{
				// A throwaway AddressJoin is built only to reach GetDataContext. Each access
				// yields a new context that the caller owns and must dispose, which every caller
				// below does with a using block.
				return new AddressJoin().GetDataContext() as PlatformDataContext;
			}
		}

		
		public override int GetSystemClassId()
        {
			// This always throws, so any code that asks an AddressJoin for its system class id
			// gets an exception instead of a value.
			throw new Exception($"The type AddressJoin does not have its SystemClassId set!");
        }

		public override string SecurableName
		{
			get
			{
				return "AddressJoin";
			}
		}


        /// <summary>
        /// These static helpers layer parent-aware and default-aware behaviour over the generic
        /// CRUD base. Several of them hide base members with the same signature, such as Update and
        /// Get.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<AddressJoin, Data.tw_AddressJoin, Full, Guid, AddressJoin.App>
        {
			/// <summary>
			/// The modifier passed in is changed in place: the column filter is appended to it, so
			/// a caller that reuses the same modifier keeps this filter. The value is sent as text,
			/// together with the CLR type name "System.Int32".
			/// </summary>
			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(System.Int32).ToString(), ParentSystemClassID.ToString()));
				return Search(modifier);
			}

			public static AddressJoin NewWithParentSystemClassID(int ParentSystemClassID)
			{
				// Seeds the new object through a ParameterDictionary, so base defaults are applied
				// first and ParentSystemClassID is then set from the dictionary.
				AddressJoin obj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return obj;
			}
			public static PagedResult<Full> GetByAddressTypeID(Guid AddressTypeID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AddressTypeID", typeof(System.Guid).ToString(), AddressTypeID.ToString()));
				return Search(modifier);
			}

			public static AddressJoin NewWithAddressTypeID(Guid AddressTypeID)
			{
				AddressJoin obj = New(new ParameterDictionary().AddTo("AddressTypeID", AddressTypeID));
				return obj;
			}
			public static PagedResult<Full> GetByAddressID(Guid AddressID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AddressID", typeof(System.Guid).ToString(), AddressID.ToString()));
				return Search(modifier);
			}

			public static AddressJoin NewWithAddressID(Guid AddressID)
			{
				AddressJoin obj = New(new ParameterDictionary().AddTo("AddressID", AddressID));
				return obj;
			}
			/// <summary>
			/// The base New applies the attribute defaults first; the parent fields are set
			/// afterwards. The object is not saved.
			/// </summary>
			public static AddressJoin New(Guid ParentID, int ParentSystemClassID)
			{
				AddressJoin obj = New();
				obj.ParentID = ParentID;
				obj.ParentSystemClassID = ParentSystemClassID;

				return obj;
				
			}
			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
				return Search(modifier);
			}


			/// <summary>
			/// Works idempotently per parent and address: if ParentID already has a link to
			/// AddressID, it returns success and leaves that link's Default flag as it is, even
			/// when MakeDefault is true.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid AddressID, Guid ParentID, int ParentSystemClassID, bool MakeDefault)
            {
				bool found = false;
				var joins = GetByParentID(ParentID, null);

				if (joins != null && joins.TotalRecords > 0)
                {
                    foreach (var join in joins)
                    {
						if (join.AddressID == AddressID)
                        {
							found = true;
							break;
                        }
                    }

                }

				if (!found)
                {
					var obj = New(ParentID, ParentSystemClassID);
					obj.AddressID = AddressID;
					obj.Default = MakeDefault;

					// Saving the fresh object inserts the new link.
					return Update(obj);
                }

				return ValidationResultCollection.Success;

            }

			/// <summary>
			/// Deletes every link of the parent inside one transaction. The loop stops at the first
			/// failed delete, and the scope is completed only when every delete succeeded;
			/// otherwise disposing the uncompleted scope rolls them all back.
			/// </summary>
			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection vrc = ValidationResultCollection.Success;

                    var joins = GetByParentID(ParentID, null);

                    if (joins != null)
                    {
                        foreach (var join in joins)
                        {
                            // Passing true as the confirmation lets the delete proceed past
                            // confirmation warnings.
                            var result = Delete(join, true);
                            vrc += result;

                            if (!result.WasSuccessful)
                                break;
                        }
                    }

                    if (vrc.WasSuccessful)
                        ts.Complete();

                    return vrc;
                }
            }

			/// <summary>
			/// Lists the other parents that share this address. For example, if an address is
			/// linked to parents A, B and C and this is called with A, it returns entries for B and
			/// C. A parent holding two links to the address appears twice.
			/// </summary>
			public static List<Common.Lib.Application.AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid AddressID)
			{
				List<Common.Lib.Application.AlsoUsedBy> ret = new List<Common.Lib.Application.AlsoUsedBy>();

				var qm = new QueryModifier();

				var key_users = GetByAddressID(AddressID, qm);
				foreach (var user in key_users)
				{
					if (user.ParentID != ParentID)
						ret.Add(new Common.Lib.Application.AlsoUsedBy()
						{
							ParentID = user.ParentID,
							ParentSystemClassID = user.ParentSystemClassID,
							ParentTitle = user.ParentTitle,
							ParentSystemClassTitle = user.ParentSystemClassTitle
						});
				}

				return ret;
			}

			public static AddressJoin.Composite GetDefaultForParent(Guid ParentID)
			{
				var qm = new QueryModifier();
				qm.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
				qm.AddColumnFilter(new ColumnFilter("Default", typeof(System.Boolean).ToString(), "true"));
				// SearchComposites also applies the ParentID filter, and the result is the first
				// composite of the returned page, or null when there is none.
				var items = SearchComposites(ParentID, qm);

				if (items != null && items.TotalRecords > 0)
					return items.PagedData[0];

				return null;
			}

			/// <summary>
			/// Looks up the link by AddressJoinID alone and sets its Default flag. An unknown id
			/// returns success without changing anything.
			/// </summary>
			public static ValidationResultCollection SetDefaultFor(Guid ParentID, Guid AddressJoinID)
            {
				AddressJoin found = AddressJoin.App.Get(AddressJoinID);
				if (found != null)
                {
					found.Default = true;
					return AddressJoin.App.Update(found);
                }

				return ValidationResultCollection.Success;
            }

			/// <summary>
			/// Saves the address before the link so that the link refers to a stored address. If
			/// the address fails, the link is not saved, and the scope commits only when both saves
			/// succeed.
			/// </summary>
			public static ValidationResultCollection Update(Composite comp)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					ret += Address.App.Update(comp.Target);

					if (ret.WasSuccessful)
                    {
						ret += AddressJoin.App.Update(comp.Join);
                    }

					if (ret.WasSuccessful)
						ts.Complete();
				}

				return ret;
			}

			public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// The ParentID restriction is added in LINQ on top of the modifier's filters,
					// before Apply performs the paging and sorting.
					var search = search_query_composite(ctx, modifier)
					.Where(s => s.ParentID == ParentID);

					return search.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Both search queries are built from the same context and modifier, which lets LINQ to
			/// SQL translate the join into one query. Because it is an inner join on AddressID, a
			/// link whose address is filtered out of Address.App.search_query is dropped. The flags
			/// and title fields come from the link side, and the address columns come from Address.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				var join = search_query(ctx, modifier);
				var source = Address.App.search_query(ctx, modifier);

				var ret = join.Join(source, obj => obj.AddressID, t => t.AddressID, (obj, t) => new Composite
				{
					AddressJoinID = obj.AddressJoinID
					, AddressID = obj.AddressID
					, ParentID = obj.ParentID
					, ParentSystemClassID = obj.ParentSystemClassID
					, AddressTypeID = obj.AddressTypeID
					, ReceiveMail = obj.ReceiveMail
					, SendOfficialDocs = obj.SendOfficialDocs
					, Default = obj.Default
					, DefaultBilling = obj.DefaultBilling
					, DefaultShipping = obj.DefaultShipping
					, Created = obj.Created
					, CreatedBy = obj.CreatedBy
					, Modified = obj.Modified
					, ModifiedBy = obj.ModifiedBy
					, SalutationFirstname = t.SalutationFirstname
					, SalutationLastname = t.SalutationLastname
					, FamilySalutation = t.FamilySalutation
					, Greeting = t.Greeting
					, SalutationFirstnameOverride = t.SalutationFirstnameOverride
					, SalutationLastnameOverride = t.SalutationLastnameOverride
					, FamilySalutationOverride = t.FamilySalutationOverride
					, GreetingOverride = t.GreetingOverride
					, Company = t.Company
					, Address1 = t.Address1
					, Address2 = t.Address2
					, City = t.City
					, Region = t.Region
					, PostalCode = t.PostalCode
					, CountryCode = t.CountryCode
					, County = t.County
					, Longitude = t.Longitude
					, Latitude = t.Latitude
					, LocationIsNotPrecise = t.LocationIsNotPrecise
					, DoNotPublish = t.DoNotPublish,
					
					ParentSystemClassTitle = obj.ParentSystemClassTitle,
					AddressTypeTitle = obj.AddressTypeTitle,
					AddressTitle = obj.AddressTitle,
					ParentTitle = obj.ParentTitle,

				}
				);

				return ret;
			}

			/// <summary>
			/// Returns the first composite that matches both ParentID and AddressID, or null when
			/// none matches.
			/// </summary>
			public static Composite Get(Guid AddressID, Guid ParentID)
            {
				QueryModifier qm = new QueryModifier();
				qm.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
				qm.AddColumnFilter(new ColumnFilter("AddressID", typeof(System.Guid).ToString(), AddressID.ToString()));

				using (var ctx = NewDataContext)
				{
					var search = search_query_composite(ctx, qm)
						.Select(s => s);

					var apply = search.Apply(ctx, qm);

					var item = apply.FirstOrDefault();

					return item;
				}

			}

			/// <summary>
			/// Creates an unsaved address and an unsaved link to the given parent, points the link
			/// at the address's new id, and wraps both in a Composite. Nothing is written until
			/// Update(Composite) or a similar call is made.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
				AddressJoin.Composite ret = null;

				Address address = Address.App.New();

				AddressJoin addressJoin = AddressJoin.App.New(ParentID, ParentSystemClassID);

				addressJoin.AddressID = address.AddressID;

                ret = new Composite(address, addressJoin);

                return ret;
            }

			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
				var ret = NewComposite(ParentID, ParentSystemClassID);
				// If Address carries ExpandsTrait, the From string is expanded into a dictionary
				// of values that prefills the composite's fields. Otherwise the blank composite is
				// returned.
				var collected = TraitAttribute.CreateOn<ExpandsTrait, Address>(ret.Target);
				if (collected != null)
					ret.ApplyDictionary(collected.Expand(From));

                return ret;
            }

			/// <summary>
			/// The composite's flattened properties are copied onto a fresh Address and a fresh
			/// AddressJoin, and these are saved in that order inside one transaction.
			/// </summary>
			public static ValidationResultCollection UpdateComposite(Composite obj)
			{
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					var target = new Address();
					target.CopyProperties(obj);
					var join = new AddressJoin();
					join.CopyProperties(obj);

					ValidationResultCollection ret = ValidationResultCollection.Success;

					try
					{
						// When the address save throws FoundSimilar, nothing is added to ret. The
						// link is instead pointed at the existing similar address and saved
						// against it.
						ret += Address.App.Update(target);
					}
					catch (FoundSimilar fe)
                    {
						//could have been found
						join.AddressID = fe.SimilarObject.GetValue<Guid>("AddressID");
                    }
						
	
					if (ret.WasSuccessful)
						ret += AddressJoin.App.Update(join);;

					if (ret.WasSuccessful)
						ts.Complete();

					return ret;
				}
			}

			/// <summary>
			/// Uses the base Get by primary key, sets Default, and saves the whole link.
			/// </summary>
			public static ValidationResultCollection MakeDefault(Guid AddressJoinID)
            {
				var join = Get(AddressJoinID);
				join.Default = true;
				return Update(join);
            }

			/// <summary>
			/// Applies Changes to one link, with side effects. When Changes names a ParentID, it
			/// works to give that parent a default billing link and a default shipping link, moving
			/// the flags between links as needed. It then geocodes the address if it has no
			/// coordinates, fills empty company fields for Company parents, and finally
			/// recalculates salutations.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var addressID = Changes.GetValueOr<Nullable<Guid>>("AddressID", null);
				var parentID = Changes.GetValueOr<Nullable<Guid>>("ParentID", null);
				var parentType = Changes.GetValueOr<Nullable<int>>("ParentSystemClassID", null);

				ValidationResultCollection results = ValidationResultCollection.Success;

				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					// These lookups run before the edit is written, so they describe the parent's
					// links as they were before this change.
					var defaultBillingJoin = null == parentID ? null : GetDefaultBillingFor(parentID.Value);
					var defaultShipingJoin = null == parentID ? null : GetDefaultShippingFor(parentID.Value);
					var defaultParentJoin = null == parentID ? null : GetDefaultForParent(parentID.Value);

					var moreDefaults = new ParameterDictionary();
					var nonDefaults = new ParameterDictionary();
					var moreShippings = new ParameterDictionary();

					if (null != parentID)
					{
						// Example: if the parent has no billing default and no Default link, the
						// edited link itself becomes the billing default. If a Default link does
						// exist, that link is marked as billing default after the main update.
						if (null == defaultBillingJoin)
						{
							if (null != defaultParentJoin)
							{
								moreDefaults["DefaultBilling"] = true;
							}
							else
								Changes["DefaultBilling"] = true;
						}
						else
						{

							// When another link holds the billing default and this edit sets
							// DefaultBilling to true, nonDefaults clears the flag on the old
							// holder, which leaves a single billing default.
							var isChangingDefaultBilling = Changes.GetValueOr<Nullable<bool>>("DefaultBilling", null);

							if (defaultBillingJoin.AddressJoinID != PrimaryKeyID)
							{
								if (isChangingDefaultBilling == true)
									nonDefaults["DefaultBilling"] = false;
							}
							else if (isChangingDefaultBilling == false)
							{
								// When this link is the billing default and the edit clears the
								// flag, the flag is handed to the parent's Default link. If this
								// link is itself the Default link, the flag is forced back to
								// true.
								if (defaultParentJoin.AddressJoinID != PrimaryKeyID)
									moreDefaults["DefaultBilling"] = true;
								else
									Changes["DefaultBilling"] = true;
							}

						}

						// The shipping flag follows the same rules as billing. Clearing the old
						// shipping holder is tracked in moreShippings because that holder may be a
						// different link from the old billing holder.
						if (null == defaultShipingJoin)
						{
							if (null != defaultParentJoin)
							{
								moreDefaults["DefaultShipping"] = true;
							}
							else
								Changes["DefaultShipping"] = true;
						}
						else
						{
							var isChangingDefaultShipping = Changes.GetValueOr<Nullable<bool>>("DefaultShipping", null);

							if (defaultShipingJoin.AddressJoinID != PrimaryKeyID)
							{
								if (isChangingDefaultShipping == true)
									moreShippings["DefaultShipping"] = false;
							}
							else if (isChangingDefaultShipping == false)
							{
								if (defaultParentJoin.AddressJoinID != PrimaryKeyID)
									moreDefaults["DefaultShipping"] = true;
								else
									Changes["DefaultShipping"] = true;
							}
						}
					}

					if (!results.WasSuccessful)
						return results;

					// The base Update is named explicitly because a call through App would
					// re-enter this method. The follow-up calls below do re-enter it, but their
					// dictionaries carry no ParentID, so they skip the default handling above.
					results = GalsanexCrudApplicationLogic<AddressJoin, Data.tw_AddressJoin, Full, Guid, AddressJoin.App>.Update(PrimaryKeyID, Changes);

					if (results.WasSuccessful)
					{
						// Each follow-up update runs only while every earlier step has succeeded,
						// and its result is merged into results.
						if (moreDefaults.Count > 0)
							results += AddressJoin.App.Update(defaultParentJoin.AddressJoinID, moreDefaults);

						if (results.WasSuccessful && nonDefaults.Count > 0)
							results += AddressJoin.App.Update(defaultBillingJoin.AddressJoinID, nonDefaults);

						if (results.WasSuccessful && moreShippings.Count > 0)
							results += AddressJoin.App.Update(defaultShipingJoin.AddressJoinID, moreShippings);

						// Addresses that lack a longitude or a latitude are geocoded after a
						// successful edit. The result of that address save is not merged into
						// results.
						if (results.WasSuccessful && addressID != null)
						{
							Address address = Address.App.Get(addressID.Value);

							if (address.Longitude == null || address.Latitude == null)
							{
								LatLng latlng = Address.App.GetCoordinates(address);
								if (latlng != null)
								{
									address.Longitude = latlng.Longitude;
									address.Latitude = latlng.Latitude;
									address.LocationIsNotPrecise = latlng.LocationIsNotPrecise;
									Address.App.Update(address);
								}
							}
						}
					}

					//update the company title if no company title is set in the address
					if (results.WasSuccessful && parentType == (new Company()).GetSystemClassId() && addressID != null && parentID != null)
                    {
						// This runs when ParentSystemClassID in Changes is Company's class id and
						// Changes holds both ids. An empty Company or SalutationFirstname on the
						// address is filled with the company title, and each fill saves the
						// address separately.
						Address address =Address.App.Get(addressID.Value);
						Company company = Company.App.Get(parentID.Value);

						if (company != null)
                        {
							if (string.IsNullOrEmpty(address.Company))
                            {
								address.Company = company.Title;
								Address.App.Update(address);
							}
							if (string.IsNullOrEmpty(address.SalutationFirstname))
							{
								address.SalutationFirstname = company.Title;
								Address.App.Update(address);
							}
						}
                    }

					if (results.WasSuccessful)
					{
						ts.Complete();
					}
				}

				// This runs after the scope has been disposed, whatever the outcome, whenever
				// Changes named an AddressID.
				if (addressID != null)
					Address.App.RecalcSalutations(addressID);

				return results;
			}

			/// <summary>
			/// Follows the same save sequence as UpdateComposite, but the address goes through the
			/// dictionary Update with the __IGNORE_SIMILARITY key set. After a successful commit,
			/// outside the transaction, it reloads the stored address and the full link and sends
			/// change alerts.
			/// </summary>
			public static ValidationResultCollection UpdateCompositeFromMyAccount(Composite obj)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				AddressJoin addressJoin = null;

				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					var addressObj = new Address();
					addressObj.CopyProperties(obj);
					addressJoin = new AddressJoin();
					addressJoin.CopyProperties(obj);

					try
					{
						var param = new ParameterDictionary(addressObj);
						param["__IGNORE_SIMILARITY"] = true;

						results += Address.App.Update(addressObj.AddressID, param);
					}
					catch (FoundSimilar fe)
					{
						//could have been found
						addressJoin.AddressID = fe.SimilarObject.GetValue<Guid>("AddressID");
					}


					if (results.WasSuccessful)
						results += AddressJoin.App.Update(addressJoin);


					if (results.WasSuccessful)
					{
						ts.Complete();
					}
				}

				if (results.WasSuccessful)
				{
					// addressJoin.AddressID may have been redirected to a similar existing address
					// in the catch above, so the alert describes the address that was actually
					// linked.
					Address address = Address.App.Get(addressJoin.AddressID);
					AddressJoin.Full addressJoinFull = AddressJoin.App.GetFull(addressJoin.AddressJoinID);
					MyAccountAddressChangeAlert.SendUpdateAlerts(true, address, null, addressJoinFull, null);
				}

				return results;
			}
			/// <summary>
			/// The AddressChoice key selects the path. When it is absent or empty, this is a plain
			/// update. When it is "Existing", the link is pointed at ExistingAddressID. Any other
			/// value creates a new address from the Address1, Address2, City, Region, CountryCode
			/// and PostalCode keys and points the link at it.
			/// </summary>
			public static ValidationResultCollection UpdateWithCreateAddress(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				var addressAddChoice = Changes.GetValueOr<string>("AddressChoice", null);
				if (string.IsNullOrEmpty(addressAddChoice))
				{
					return AddressJoin.App.Update(PrimaryKeyID, Changes);
				}

				if (addressAddChoice == "Existing")
				{
					var existingAddressID = Changes.GetValueOr<Nullable<Guid>>("ExistingAddressID", null);
					Changes["AddressID"] = existingAddressID;
				}
				else
				{
					Address address = Address.App.New();
					address.Address1 = Changes.GetValueOr<string>("Address1", null);
					address.Address2 = Changes.GetValueOr<string>("Address2", null);
					address.City = Changes.GetValueOr<string>("City", null);
					address.Region = Changes.GetValueOr<string>("Region", null);
					address.CountryCode = Changes.GetValueOr<string>("CountryCode", null);
					address.PostalCode = Changes.GetValueOr<string>("PostalCode", null);

					try
					{
						var result = Address.App.Update(address);
						if (!result.WasSuccessful)
							return result;
						Changes["AddressID"] = address.AddressID;
                    }
					catch (FoundSimilar fse)
                    {
						// On FoundSimilar, the decision is delegated to
						// TryAddressSimilarityConfirmation, which receives Changes by reference so
						// that it can rewrite the dictionary. If that returns a failure, the
						// method stops before the link is touched.
						var addchoice = Address.App.TryAddressSimilarityConfirmation(ref Changes, fse, address);
						if (!addchoice.WasSuccessful)
							return addchoice;
					}
				}


				var results = AddressJoin.App.Update(PrimaryKeyID, Changes);

				return results;
			}

			/// <summary>
			/// Queries the table directly with no ordering, so if several links of the parent carry
			/// the flag, the database decides which one is returned. Returns null when none carries
			/// it.
			/// </summary>
			public static AddressJoin GetDefaultBillingFor(Guid ParentID)
            {
				using (var ctx = NewDataContext)
				{
					var search = ctx.tw_AddressJoins
						.Where(aj => aj.ParentID == ParentID && aj.DefaultBilling)
						.Select(aj => new AddressJoin(aj));

					return search.FirstOrDefault();
				}
			}

			public static AddressJoin GetDefaultShippingFor(Guid ParentID)
			{
				using (var ctx = NewDataContext)
				{
					var search = ctx.tw_AddressJoins
						.Where(aj => aj.ParentID == ParentID && aj.DefaultShipping)
						.Select(aj => new AddressJoin(aj));

					return search.FirstOrDefault();
				}
			}

			/// <summary>
			/// Returns the first link that ties this parent to this address, or null if there is
			/// none. Reconcile uses it to decide between inserting a new link and updating an
			/// existing one.
			/// </summary>
			public static AddressJoin GetByParentIDAndAddressID(Guid ParentID, Guid AddressID)
			{
				using (var ctx = NewDataContext)
				{
					var search = ctx.tw_AddressJoins
						.Where(j => j.AddressID == AddressID && j.ParentID == ParentID)
						.Select(j => new AddressJoin(j));

					return search.FirstOrDefault();
				}
			}

			/// <summary>
			/// Both ids must be non-empty Guids. Each source link whose address the target parent
			/// already has is deleted; any other source link is re-parented. If the target already
			/// has a Default link, re-parented links lose Default. No transaction is opened here,
			/// and results accumulate without stopping the loop.
			/// </summary>
			public static ValidationResultCollection Move(Guid SourceParentID, Guid TargetParentID, int TargetParentSystemClassID)
			{
				ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>(SourceParentID, "SourceParentID", "Move");
				ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>(TargetParentID, "TargetParentID", "Move");

				var ret = ValidationResultCollection.Success;

				var sjoins = GetByParentID(SourceParentID, null);

				if (sjoins != null && sjoins.Count > 0)
				{
					var tjoins = GetByParentID(TargetParentID, null);
					var defaultAdd = (tjoins == null) ? null : tjoins.Where(x => x.Default == true).FirstOrDefault();

					foreach (var join in sjoins)
					{
						var foundAdd = (tjoins == null) ? null : tjoins.Where(x => x.AddressID == join.AddressID).FirstOrDefault();
						if (foundAdd == null)
						{
							if (defaultAdd != null)
								join.Default = false;
							join.ParentID = TargetParentID;
							join.ParentSystemClassID = TargetParentSystemClassID;
							ret += Update(join);
						}
						else
						{
							ret += Delete(join, true);
						}
					}
				}

				return ret;
			}

			/// <summary>
			/// Creates a new link for the old link's parent with the old Default flag, points it at
			/// a new address built from the given fields, and then deletes the old link. All of
			/// this happens in one transaction that commits only if every step succeeded.
			/// </summary>
			public static ValidationResultCollection Replace(Guid ReplaceAddressJoinID, Address NewAddressInformation)
			{
				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection result = ValidationResultCollection.Success;
					var oldJoin = App.Get(ReplaceAddressJoinID);

					if (oldJoin != null)
					{
						var addJoin = New();
						addJoin.ParentID = oldJoin.ParentID;
						addJoin.ParentSystemClassID = oldJoin.ParentSystemClassID;
						addJoin.Default = oldJoin.Default;

						var address = Address.App.New();
						address.Address1 = NewAddressInformation.Address1;
						address.Address2 = NewAddressInformation.Address2;
						address.City = NewAddressInformation.City;
						address.Region = NewAddressInformation.Region;
						address.PostalCode = NewAddressInformation.PostalCode;
						address.CountryCode = NewAddressInformation.CountryCode;
						address.County = NewAddressInformation.County;

						try
						{
							result += Address.App.Update(address);
						}
						catch (FoundSimilar fse)
						{
							//could have been found with a 100% match, in case we still save this join... in case this joint was being used in the opposite parent, it was overwritten with the old value making it a duplicate
							address.AddressID = fse.SimilarObject.GetValue<Guid>("AddressID");
						}
						
						if (result.WasSuccessful)
						{
							addJoin.AddressID = address.AddressID;
							result += Update(addJoin);
						}

						if (result.WasSuccessful)
							result += Delete(ReplaceAddressJoinID, true);
					}

					if (result.WasSuccessful)
						ts.Complete();

					return result;
				}
			}

			/// <summary>
			/// Ensures that a link exists, creating it with the requested Default flag. An existing
			/// link is only ever promoted to Default, never demoted.
			/// </summary>
			public static ValidationResultCollection Reconcile(Guid ParentID, int ParentSystemClassID, Guid AddressID, bool Default)
            {
				var found = GetByParentIDAndAddressID(ParentID, AddressID);

				if (found == null)
                {
					found = New(ParentID, ParentSystemClassID);
					found.AddressID = AddressID;
					found.Default = Default;

					return Update(found);
                }
				else if (Default && !found.Default)
                {
					found.Default = true;
					return Update(found);
                }
				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Joins the raw tables rather than the search queries. The inner join returns null
			/// when the id is unknown or when the linked address row is missing.
			/// </summary>
			public static Composite GetComposite(Guid AddressJoinID)
			{
				using (var ctx = NewDataContext)
				{
					var search = ctx.tw_AddressJoins
						.Join(ctx.tw_Addresses, aj => aj.AddressID, a => a.AddressID, (aj, a) => new { aj, a })
						.Where(h => h.aj.AddressJoinID == AddressJoinID)
						.Select(h => new Composite(h.a, h.aj))
						;


					return search.FirstOrDefault();

				}
			}


			/// <summary>
			/// The Full record is loaded before the delete so that the alert can still describe the
			/// removed link. Alerts are sent only when the delete succeeds.
			/// </summary>
			public static ValidationResultCollection DeleteForMyAccount(Guid PrimaryKeyID, bool Confirmed)
            {
				ValidationResultCollection ret = ValidationResultCollection.Success;
				Full join = AddressJoin.App.GetFull(PrimaryKeyID);
				ret += AddressJoin.App.Delete(PrimaryKeyID, Confirmed);

				if (ret.WasSuccessful)
                {
					Address address = Address.App.Get(join.AddressID);
					MyAccountAddressChangeAlert.SendDeleteAlerts(address, join);
				}
                
				return ret;
            }
		}
		
		/// <summary>
		/// Carries the link's Full fields together with copies of the address columns, and keeps
		/// the separate Target and Join objects that Update(Composite) saves.
		/// </summary>
		[XmlType("AddressComposite", Namespace = "https://schemas.example/AddressComposite")]
		public class Composite : Full, IComposite<Address, AddressJoin>
		{
			public Composite()
			{ }

			public Composite(Data.tw_Address obj, Data.tw_AddressJoin join)
			{
				// Apply fills the flattened properties from both rows, and the rows are then
				// wrapped as the Target and Join entities.
				ApplicationCommon.Apply(this, obj, join);

				Target = new Address(obj);
				Join = new AddressJoin(join);
			}

			public Composite(Address obj, AddressJoin join)
			{
				ApplicationCommon.Apply(this, obj, join);

				Target = obj;
				Join = join;
			}

			

			public Address Target { get; set; }
			public AddressJoin Join { get; set; }


			#region Generated by System.

			//	1. Create a Composite class for each domain entity Target/Join relationship that cannot be simply collected from an existing property.
			//	2. Let this system snatch all properties from Target that are not already defined.
			//	3. Maybe override some of the properties with SystemDisplay attributes.

			public string SalutationFirstname { get; set; }
			public string SalutationLastname { get; set; }
			public string FamilySalutation { get; set; }
			public string Greeting { get; set; }
			public string SalutationFirstnameOverride { get; set; }
			public string SalutationLastnameOverride { get; set; }
			public string FamilySalutationOverride { get; set; }
			public string GreetingOverride { get; set; }
			public string Company { get; set; }
			public string Address1 { get; set; }
			public string Address2 { get; set; }
			public string City { get; set; }
			public string Region { get; set; }
			public string PostalCode { get; set; }
			public string CountryCode { get; set; }
			public string County { get; set; }
			public decimal? Longitude { get; set; }
			public decimal? Latitude { get; set; }
			public bool LocationIsNotPrecise { get; set; }
			public bool DoNotPublish { get; set; }

			#endregion
		}

		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			public override Common.Lib.Validation.ValidationResultCollection OnAfterDelete(object object_deleted)
			{
				// Salutations are recalculated here only when no ambient transaction exists.
				// Deletes that run inside a scope, such as DeleteByParentID or Replace, skip this
				// step.
				if (Transaction.Current == null)
                {
					AddressJoin obj = object_deleted as AddressJoin;
					Address.App.RecalcSalutations(obj.AddressID);
				}

				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Input that is not an AddressJoin passes with success. Otherwise the outcome is
			/// decided inside a read-committed scope.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

				var join = to_delete as AddressJoin;

				if (join == null)
					return ret;

				using (TransactionScope ts = TransactionHelper.NewReadCommitted())
				{
					string message = "";

					if (!string.IsNullOrEmpty(message) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Yellow,
							Message = "Are you sure you want to delete this record?<br/><br/>" + message
						});

					if (ret.WasSuccessful)
						ts.Complete();

					return ret;
				}
			}
		}

		/// <summary>
		/// Adds the display titles produced by the search queries on top of the stored link fields.
		/// </summary>
		[XmlType("AddressJoinFull", Namespace = "https://schemas.example/AddressJoinFull")]
		public class Full : AddressJoin, IExtend<AddressJoin, Full>
		{
			public Full()
			{ }
			/// <summary>
			/// Populates the object through ApplicationCommon.Apply, either from any source object
			/// or from an argument array.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}


			#region Generated by System - Do not alter this code

			[DataField()]
			[Common.Admin.Views.NiceName("Type of Parent")]
			public string ParentSystemClassTitle { get; set; }

			[DataField()]
			[Common.Admin.Views.NiceName("Address Type")]
			public string AddressTypeTitle { get; set; }

			[DataField()]
			[Common.Admin.Views.NiceName("Address")]
			public string AddressTitle { get; set; }

			[DataField()]
			[Common.Admin.Views.NiceName("Parent")]
			public string ParentTitle { get; set; }



			#endregion

		}



		/// <summary>
		/// Builds picker items. Given a parent, it lists that parent's addresses with their
		/// AddressID as the value; otherwise it lists every link by its AddressJoinID.
		/// </summary>
		public class AddressJoinPickList : PickList
		{

			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> ret = new List<PickListItem>();

				QueryModifier qf = QueryModifier.EnsureDefaultSorting(null, "AddressJoinID");

				PagedResult<AddressJoin.Full> x = null;
				bool count_all = true;

				var args = key as ParameterDictionary ?? new ParameterDictionary();
				if (args != null)
				{
					// PersonID takes precedence over ParentID. For example, if both keys are
					// present, PersonID is used, and ParentID is read only when PersonID is
					// absent.
					var parent_ID = args.GetValueOr<Nullable<Guid>>("PersonID", args.GetValueOr<Nullable<Guid>>("ParentID", null));
					if (parent_ID.HasValue)
					{
						var pages = AddressJoin.App.SearchComposites(parent_ID.Value, null);
						count_all = false;
						foreach (var page in pages)
						{
							Address target = new Address();
							target.CopyProperties(page);
							// The label takes the form "Address1, Address2, City, Region
							// PostalCode", and the Address2 part with its comma is left out when
							// Address2 is empty.
							var full_address = $"{page.Address1}, {(!string.IsNullOrEmpty(page.Address2) ? page.Address2 + ", " : "")}{page.City}, {page.Region} {page.PostalCode}";
							// A first-name salutation adds "(first last)" to the label. The family
							// salutation is added instead only when there is no first-name
							// salutation.
							if (string.IsNullOrEmpty(target.ActualSalutationFirstname) && !string.IsNullOrEmpty(target.ActualFamilySalutation))
								full_address += " (" + target.ActualFamilySalutation + ")";
							else if (!string.IsNullOrEmpty(target.ActualSalutationFirstname))
								full_address += " (" + target.ActualSalutationFirstname + " " + target.ActualSalutationLastname + ")";

							ret.Add(new PickListItem(full_address, page.AddressID.ToString()));
						}
						return ret;
					}
				}

				// count_all is true here only when no parent id was supplied. When the search
				// returns no records, the list is a single "None to display" item with a null
				// value.
				if (count_all)
					x = AddressJoin.App.Search(qf);

				if (x == null || x.TotalRecords == 0)
				{
					return new List<PickListItem>() { { new PickListItem("None to display", null) } };
				}
				else foreach (AddressJoin.Full en in x) ret.Add(new PickListItem(en.AddressJoinID.ToString(), en.AddressJoinID.ToString()));

				return ret;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(AddressJoin);
				}
				// The setter discards assignments, so this picklist always operates on
				// AddressJoin.
				set
				{
					//ignore
				}

			}
			public override Type FinderType
			{
				get
				{
					// The finder opens the AddressJoinView listing.
					return typeof(AddressJoinView);
				}

			}
		}

		
		public class SystemFilters
        {

        }
	}
}
