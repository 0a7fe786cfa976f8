/*
 * Defines the PaymentTypeOther record, which belongs to a Payment and holds a free-text payment
 * type, a name, an account number, a note and audit fields, mapped through attributes to
 * tw_PaymentTypeOther. The nested App class adds queries on top of the generic CRUD logic. They
 * filter by payment, create a record pre-filled with a PaymentID, and merge the type strings from
 * this table with those found in the JSON of recurring donation templates. Full adds a
 * display-only payment title, CascadingDelete runs before each delete, and the pick list turns
 * search results into text/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq.Mapping;
using System.Collections;
using System.Linq.Expressions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {
    [PaymentTypeOther.CascadingDelete]//DO NOT REMOVE OR CHANGE THIS ANNOTATION.
	public class PaymentTypeOther : GalsanexPlatformObject<PaymentTypeOther, tw_PaymentTypeOther> {
		#region Constructor
		public PaymentTypeOther():base() {}
		public PaymentTypeOther(tw_PaymentTypeOther obj):base(obj) {}
		public override DataContext GetDataContext() {
			// Each call returns a new context, so the caller owns it and should dispose it, as
			// GetUniqueTypes does with its using block.
			return new PlatformDataContext(GetConnectionString())
			{ CommandTimeout = 36000 };//10 hours
        }
        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext, so static code can open a
        /// context without an existing record.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new PaymentTypeOther().GetDataContext() as PlatformDataContext; } }
		#endregion
		
		#region Properties
		/// <summary>
		/// New records get a fresh Guid key, and the field is hidden and read-only in forms.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Payment Type Other")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Hidden]
        [Disabled]
		public Guid PaymentTypeOtherID
		{get;set;}
        
		[IsRequired]
		[NiceName("Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[ForeignKey(typeof(Payment),"PaymentType","PaymentTitle","Payment")]
        [PicklistField(PicklistName = typeof(Payment.PaymentPickList), Mode = PicklistMode.OnlyShowForeignKeyAfterRetrievingForDisplay)]
		public Guid PaymentID
		{get;set;}
        
		/// <summary>
		/// New records start with an empty string, and values are limited to 100 characters.
		/// </summary>
		[IsRequired]
		[NiceName("Other Payment Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string OtherPaymentType
		{get;set;}
        
		[IsRequired]
		[NiceName("Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Name
		{get;set;}
        
		[NiceName("Account Number")]
		[Sortable]
		[DataField]
		[DoNotEncode]
        [Searchable]
		public string AccountNumber
		{get;set;}
        
		[NiceName("Note")]
		[DataField]
		[DoNotEncode]
        [Searchable]
		public string Note
		{get;set;}
        
		/// <summary>
		/// Created and Modified both default to the current time on new records and cannot be
		/// edited in forms.
		/// </summary>
		[IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
		public DateTime Created
		{get;set;}
        
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy
		{get;set;}
        
		[IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
		public DateTime Modified
		{get;set;}
        
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy
		{get;set;}
        
		#endregion
		
		#region Implementing Abstract Methods
		/// <summary>
		/// Throws on every call, so any path that asks this type for its system class id fails.
		/// </summary>
		public override int GetSystemClassId() { throw new Exception("The type PaymentTypeOther does not have its SystemClassId set!"); }
        
		public override string SecurableName { get { return "PaymentTypeOther"; } }
		#endregion

		#region App
		public class App : GalsanexCrudApplicationLogic<PaymentTypeOther, tw_PaymentTypeOther, Full, Guid, App> { 
            /// <summary>
            /// A modifier passed in by the caller gets the PaymentID filter appended to it, so
            /// reusing one modifier across calls piles up filters. When null is passed, a new
            /// modifier is used instead.
            /// </summary>
            public static PagedResult<Full> GetByPaymentID(Guid PaymentID, QueryModifier modifier = null) {
			    modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
                return Search(modifier);
		    }
            public static PaymentTypeOther NewWithPaymentID(Guid PaymentID)
            {
                // Seeds the new record's PaymentID through the parameter dictionary, while the
                // other fields take their NewValue defaults.
                var retVal = GalsanexCrudApplicationLogicBase<PaymentTypeOther, tw_PaymentTypeOther, Full, App>.New(new ParameterDictionary().AddTo("PaymentID", PaymentID));
                return retVal;
            }

            public static List<string> GetUniqueTypes()
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // The list starts with each type from this table once, ordered by the
                    // database. Types found in templates are appended after it, so the combined
                    // list is not sorted as a whole.
                    var ret = ctx.tw_PaymentTypeOthers.Select(x => x.OtherPaymentType).OrderBy(x => x).Distinct().ToList();
                    var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // The Contains test is a coarse text match on the raw JSON run in the query.
                    // Each matching row is then parsed to find the actual value.
                    var rows = ctx.tw_DonationRecurTemplates.Where(x => x.OfflinePaymentInfo.Contains("OtherPaymentType")).ToList();
                    foreach (var row in rows)
                    {
                        var deserialized = serializer.Deserialize<Dictionary<string, object>>(row.OfflinePaymentInfo);
                        // Only rows whose JSON has a top-level "Item" object contribute. The value
                        // is read from inside that object.
                        if (deserialized.ContainsKey("Item"))
                        {
                            var item = deserialized["Item"] as IDictionary;
                            if (item.Contains("OtherPaymentType"))
                            {
                                // The as cast gives null when the stored value is not a string.
                                string type = item["OtherPaymentType"] as string;
                                // The check uses exact string equality, so "Wire" and "wire" would
                                // both be kept.
                                if (!ret.Contains(type))
                                    ret.Add(type);
                            }
                        }
                    }
                    return ret;
                }
            }

		}
		#endregion
        #region Full
        [XmlType("PaymentTypeOtherFull", Namespace = "https://schemas.example/schemas/PaymentTypeOtherFull")]
        public class Full : PaymentTypeOther, IExtend<PaymentTypeOther, Full> {
            #region Constructors
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            #endregion
            #region Extended Properties


            [NiceName("Payment"), DataField]
            public string PaymentTitle { get; set; }

            #endregion

        }
		#endregion
        #region CascadingDelete
        public class CascadingDelete : Common.Lib.Application.CascadingDelete { 
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
				var retVal = ValidationResultCollection.Success;
				// When the object being deleted is not a PaymentTypeOther, the cast yields null
				// and the delete proceeds with Success.
				var target = to_delete as PaymentTypeOther;
				if(target == null)//if this delete didn't originate from the app, we don't do anything.
				    return retVal;

				using(var scope = TransactionHelper.NewReadCommitted()) { 
					// confirmation stays empty, so the check below adds no ConfirmDelete warning
					// and the result remains Success.
					string confirmation = "";
                    if(!String.IsNullOrEmpty(confirmation) && retVal.WasSuccessful)
                        retVal.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.ConfirmDelete, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmation });
					
                    // scope.Complete is reached only when the result is successful.
                    if(retVal.WasSuccessful)
						scope.Complete();
					return retVal;
				}
			}
            public CascadingDelete() : base() { }
		}
		#endregion
		#region SystemFilters
		public class SystemFilters {
		}
		#endregion PaymentTypeOtherPickList
        public class PaymentTypeOtherPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                // Results are sorted by OtherPaymentType unless something else overrides it.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "OtherPaymentType");
                var ret = null as PagedResult<Full>;
                var shouldRetriveResult = true;
                // When the key is not a ParameterDictionary, an empty one is used, so no ID filter
                // is added and every record is searched.
                var prms = (key as ParameterDictionary) ?? new ParameterDictionary();
                // A non-null PaymentTypeOtherID narrows the search to that record. For example,
                // passing { PaymentTypeOtherID = someGuid } yields at most one item.
                if (prms is IDictionary<string, object> && prms.ContainsKey("PaymentTypeOtherID") && prms["PaymentTypeOtherID"] != null)
                    modifier.AddSearch("PaymentTypeOtherID", prms["PaymentTypeOtherID"].ToString());
                if (shouldRetriveResult)
                    ret = PaymentTypeOther.App.Search(modifier);
                // With no matches, the list holds one placeholder entry whose value is null, so
                // callers never get an empty list.
                if (ret == null || ret.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                foreach (var obj in ret)
                    items.Add(new PickListItem(Convert.ToString(obj.OtherPaymentType), Convert.ToString(obj.PaymentTypeOtherID)));

                return items;
            }

            /// <summary>
            /// The setter discards any assignment, so the type reported is always PaymentTypeOther.
            /// </summary>
            public override Type OperatingOnType { get => typeof(PaymentTypeOther); set { } }
            public override Type FinderType { get => typeof(Views.PaymentTypeOtherView); }
        }
    }
}
