/*
 * Models a payment recorded against a payer record, which is identified by ParentID together with
 * ParentSystemClassID, and declares its columns through attributes that drive persistence, search
 * and display. The nested ApiResult adds sync-mapping and accounting fields that are not stored on
 * the payment row itself. The nested App holds static CRUD helpers: searches by parent, class or
 * person, creation with the parent preset, add-if-absent, bulk delete, and composite create and
 * save. Every query helper opens its own data context from NewDataContext and disposes it before
 * returning. Multi-step writes run inside a read-committed transaction that is completed only when
 * all steps succeed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq.Expressions;
using System.Security.Principal;

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.Common;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    [JoinTrait(typeof(Galsanex.Platform.Application.Data.tw_Payment), typeof(PaymentsTrait))]
    public partial class Payment : GalsanexPlatformObject<Payment, Data.tw_Payment>, IFilterable
    {


        #region Fields

		
		/// <summary>
		/// Builds a throwaway Payment only to reach its GetDataContext override, so each read
		/// returns a new PlatformDataContext with the long command timeout; callers own it and
		/// dispose it with using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new Payment().GetDataContext() as PlatformDataContext;
			}
		}

        /// <summary>
        /// Puts the given guid into a fresh modifier as its FilterID, builds the standard search
        /// query and counts the rows that the modifier leaves.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var mod = new QueryModifier();
            mod.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var obj = App.search_query(ctx, mod);

                // Count runs inside the using block because the query is deferred and needs the
                // context to still be open.
                return obj.Apply(ctx, mod).Count();
            }
        }

        #region End
        #endregion

        #endregion

        #region Override Properties

		/// <summary>
		/// Primary key, filled with a new guid when a payment is created and kept hidden and
		/// read-only in forms.
		/// </summary>
		[PrimaryKey]
		[Galsanex.Common.Lib.Application.NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Payment")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid PaymentID
		{
			get; set;
		}
		
		/// <summary>
		/// Together with ParentSystemClassID this identifies the payer; GetByParentID,
		/// GetByFamilyID and AddTo all filter on it.
		/// </summary>
		[IsRequired]
		[NiceName("Payer")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid ParentID
		{
			get; set;
		}
		
		/// <summary>
		/// Chosen from the SystemClass picklist; the foreign key exposes the class Title as
		/// ParentSystemClassTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.SelectObjectWithPopup)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Payer Type")]
		[IsRequired]
		[NiceName("Payer Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int ParentSystemClassID
		{
			get; set;
		}
		
		[IsRequired]
		[NiceName("Payment Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		[PicklistField(PicklistName = typeof(InvoicePaymentTypePickList), Mode = PicklistMode.EditPicklist)]
		public string PaymentType
		{
			get; set;
		}
		
		/// <summary>
		/// Stored as a string although it is shown as a date and defaults to now, so any date
		/// formatting applied to it works on text.
		/// </summary>
		[IsRequired]
		[NiceName("Payment Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		[ManagedDate]
		[Searchable]
		public string PaymentDate
		{
			get; set;
		}
		
		/// <summary>
		/// Displayed through the money template rather than as a raw decimal.
		/// </summary>
		[IsRequired]
		[NiceName("Amount")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
		public decimal Amount
		{
			get; set;
		}
		
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public System.DateTime Created
		{
			get; set;
		}
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy
		{
			get; set;
		}
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
		public System.DateTime Modified
		{
			get; set;
		}
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy
		{
			get; set;
		}
		
		/// <summary>
		/// Defaults to an empty string and is limited to 100 characters.
		/// </summary>
		[NiceName("Transaction")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string TransactionId
		{
			get; set;
		}
		

#region End
#endregion

#endregion

#region Constructors

        public Payment() {}
        /// <summary>
        /// Wraps an existing data row through the base constructor.
        /// </summary>
        public Payment(Data.tw_Payment obj) : base(obj) { }

#endregion

#region Methods
#region Base Class Methods

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
			// hours.
			return new global::Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		
		public override int GetSystemClassId()
		{
			// Fixed class id for payments; MappingParentSystemClassID reports this same value.
			return 2300;
		}
		
		public override string SecurableName
		{
			get
			{
				return "Payment";
			}
		}
		#endregion

    #region Apps/Copies/ApiResult Classes

        /// <summary>
        /// Similar to Payment but includes sync information.
        /// </summary>
        public partial class ApiResult : Payment, IApiResultBase
        {
			/// <summary>
			/// Starts as true for every new result until something sets it otherwise.
			/// </summary>
			public Boolean MappingAllSynced
			{
				get; set;
			} = true;
			
			public ApiResult() { }
			/// <summary>
			/// Fills the result's properties through ApplicationCommon.Apply, either from a single
			/// object or, in the next overload, from an argument array.
			/// </summary>
			public ApiResult(object obj) { ApplicationCommon.Apply(this, obj); }
			public ApiResult(object[] args) { ApplicationCommon.Apply(this, args); }

			public string IntegrationCode
			{
				get; set;
			}
			
			public String MappingSyncStatus
			{
				get; set;
			}
			
			public Boolean HasAtLeastOneSyncLog
			{
				get; set;
			}
			
			public String MappingExternalKey
			{
				get; set;
			}
			
			public String MappingExternalValue
			{
				get; set;
			}
			
			public String MappingExternalTitle
			{
				get; set;
			}
			
			public Nullable<Int32> MappingExternalType
			{
				get; set;
			}
			
			/// <summary>
			/// Aliases PaymentID, so setting the mapping parent changes the payment's own key.
			/// </summary>
			public Guid MappingParentID
			{
				get { return PaymentID; }
				set { PaymentID = value; }
			}
			
			public int MappingParentSystemClassID
			{
				get { return GetSystemClassId(); }
			}
			
			public String MappingParentTitle
			{
				// Currency formatting follows the current culture, for example an Amount of 25.5
				// under en-US gives "$25.50 on " followed by the date; because PaymentDate is a
				// string, the "d" specifier has no effect and the stored text appears as is.
				get { return String.Format("{0:C} on {1:d}", Amount, PaymentDate); }
			}
			
			public String MappingParentTitleFull
			{
				// Returns PaymentReference, which stays null until it is set.
				get { return PaymentReference; }
			}
			
			public String MappingExternalTimestamp
			{
				get; set;
			}
			
			public Nullable<Int32> MappingExternalTimestampType
			{
				get; set;
			}
			
			public Boolean MappingDisableSync
			{
				get; set;
			}
			
			public String MappingLogNote
			{
				get; set;
			}
			
			public String MappingSyncMessage
			{
				get; set;
			}
			
			public String PaymentReference
			{
				get; set;
			}
			
			public String JournalEntryNumber
			{
				get; set;
			}
			
			public String TransactionDate
			{
				get; set;
			}
			
			public Decimal PaymentAmount
			{
				get; set;
			}
			
			public String DepositToAccountKey
			{
				get; set;
			}
			
			public String DepositToAccountValue
			{
				get; set;
			}
			
			public String DepositToAccountTitle
			{
				get; set;
			}
			
			public String DepositFromAccountKey
			{
				get; set;
			}
			
			public String DepositFromAccountValue
			{
				get; set;
			}
			
			public String DepositFromAccountTitle
			{
				get; set;
			}
			
			public String JalmeVoPaymentMethodKey
			{
				get; set;
			}
			
			public String JalmeVoPaymentMethodValue
			{
				get; set;
			}
			
			public String JalmeVoPaymentMethodTitle
			{
				get; set;
			}
			
			public String DepositToAccount
			{
				get; set;
			}
			
			public String PaymentMemo
			{
				get; set;
			}
			
			public String PaymentMethod
			{
				get; set;
			}
			
			public Nullable<Guid> TransactionDetailID
			{
				get; set;
			}
			
			public Boolean Debris
			{
				get; set;
			}
			
			public Boolean IsJalmeVo
			{
				get; set;
			}
			
			public Boolean IsCreditMemo
			{
				get; set;
			}
			
			public Boolean IsJournalEntry
			{
				get; set;
			}
			
			/// <summary>
			/// The applied-to-invoice rows for this payment; the list stays null unless it is
			/// assigned.
			/// </summary>
			public List<PaymentAppliedToInvoice.ApiResult> Children
			{
				get; set;
			}
			
			public Nullable<Guid> ExternalPaymentBatchID
			{
				get; set;
			}
			
			public Nullable<Guid> ExternalReferenceTransactionDetailID
			{
				get; set;
			}
			
			public String InvoiceTypeCode
			{
				get; set;
			}
			
			public String FamilyName
			{
				get; set;
			}
			
			public String FamilyMappingSyncStatus
			{
				get; set;
			}
			
			public Boolean FamilyHasAtLeastOneSyncLog
			{
				get; set;
			}
			
			public String FamilyMappingExternalKey
			{
				get; set;
			}
			
			public String FamilyMappingExternalValue
			{
				get; set;
			}
			
			public String FamilyMappingExternalTitle
			{
				get; set;
			}
			
			public Nullable<Int32> FamilyMappingExternalType
			{
				get; set;
			}
			
			public Guid FamilyMappingParentID
			{
				get; set;
			}
			
			public int FamilyMappingParentSystemClassID
			{
				// Creates a Family instance only to read its class id, so each read allocates a
				// new object.
				get { return (new Family()).GetSystemClassId(); }
			}
			
			public String FamilyMappingParentTitle
			{
				get; set;
			}
			
			public String FamilyMappingParentTitleFull
			{
				get; set;
			}
			
			public String FamilyMappingExternalTimestamp
			{
				get; set;
			}
			
			public Nullable<Int32> FamilyMappingExternalTimestampType
			{
				get; set;
			}
			
			public Boolean FamilyMappingDisableSync
			{
				get; set;
			}
			
			public String FamilyMappingLogNote
			{
				get; set;
			}
			
			public String FamilyAccountTitle
			{
				get; set;
			}
        }
        /// <summary>
        /// This is the main CRUD class.
        /// </summary>
        public new partial class App : GalsanexCrudApplicationLogic<Payment, tw_Payment, Full, System.Guid, App>
        {
			public const string UNAPPLIED_CREDIT_REAPPLIED = "Unapplied Credit Re-applied";
			
			/// <summary>
			/// Adds the class filter to the modifier that was passed in rather than to a copy, so a
			/// modifier reused by the caller keeps this filter.
			/// </summary>
			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				
				return Search(modifier);
			}
			
			public static Payment NewWithParentSystemClassID(int ParentSystemClassID)
			{
				// Passes the class id as a named parameter to New, so it is applied during
				// creation instead of being set afterwards.
				var obj = New(new ParameterDictionary()
				  .AddTo("ParentSystemClassID", ParentSystemClassID));
				return obj;
			}
			
			public static Payment New(System.Guid ParentID, int ParentSystemClassID)
			{
                // New supplies the attribute defaults, such as a new PaymentID and the current
                // time, before the parent fields are overwritten.
                var obj = New();
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                return obj;
			}
			
			/// <summary>
			/// The payments made to the family (their parent is the family).
			/// </summary>
			public static PagedResult<Full> GetByFamilyID(System.Guid FamilyID, QueryModifier modifier = null)
			{
				// Families are payers directly, so this is a plain parent lookup.
				return GetByParentID(FamilyID, modifier);
			}

			public static PagedResult<Full> GetByParentID(System.Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// Filters on the parent alone, across every payer class.
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				
				return Search(modifier);
			}
			
			public static ValidationResultCollection AddTo(System.Guid PaymentID, System.Guid ParentID, int ParentSystemClassID)
			{
				// Ensures that a payment with the given id exists under the parent and creates it
				// only when it is missing, returning Success when it is already there.
				bool isAdd = false;
				var children = GetByParentID(ParentID, null);
				
				// A null TotalRecords is treated as zero, which skips the scan and leads to a
				// create.
				if (children != null && (children.TotalRecords ?? 0) > 0)
				{
					foreach (var child in children)
					{
						if (child.PaymentID == PaymentID)
						{
							isAdd = true;
							break;
						}
					}
				}
				
				if (!isAdd)
				{
					var obj = Payment.App.New(ParentID, ParentSystemClassID);
					// Overrides the generated key so the new row takes the requested PaymentID.
					obj.PaymentID = PaymentID;
					return Payment.App.Update(obj);
				}
				
				return ValidationResultCollection.Success;
			}
			
			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// Deletes every payment under the parent as one unit: the loop stops at the first
				// failed delete, and the scope is left uncompleted, so the deletes made earlier
				// roll back too.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					var vrc = ValidationResultCollection.Success;
					
					var children = GetByParentID(ParentID, null);
					
					if (children != null)
					{
						foreach (var child in children)
						{
							var vrc2 = Payment.App.Delete(child, true);
							// Results are accumulated, so the returned collection carries the
							// messages from every delete that was attempted.
							vrc += vrc2;
							
							if (!vrc2.WasSuccessful)
							{
								break;
							}
						}
					}
					
					if (vrc.WasSuccessful)
						scope.Complete();
					
					return vrc;
				}
			}
			
			/// <summary>
			/// Saves Target first and Join only if that succeeds; both writes commit together or
			/// neither does.
			/// </summary>
			public static ValidationResultCollection Update(Composite comp)
			{
				var results = ValidationResultCollection.Success;
				
				using (var scope = global::Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					results += Payment.App.Update(comp.Target);
					
					if (results.WasSuccessful)
					{
	results += Payment.App.Update(comp.Join);
					}
					
					if (results.WasSuccessful)
						scope.Complete();
				}
				
				return results;
			}
			
			/// <summary>
			/// Builds the composite query, narrows it to one parent, then applies the modifier's
			/// paging and filters.
			/// </summary>
			public static PagedResult<Composite> SearchComposites(System.Guid ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var obj = search_query_composite(ctx, modifier);
					
					obj = obj.Where(s => s.ParentID == ParentID);
					
					return obj.Apply(ctx, modifier);
				}
			}
			
			/// <summary>
			/// Joins the search query to itself on PaymentID, with the same modifier applied to
			/// both sides, and takes every field from the left side; since PaymentID is the key,
			/// each payment yields a single composite row.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(global::System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
			{
				var results1 = search_query(ctx, modifier);
				var results2 = search_query(ctx, modifier);
				var joined = results1.Join(
				  results2,
				  obj => obj.PaymentID,
				  t => t.PaymentID,
				  (obj, t) => new Composite
				  {
				  	PaymentID = obj.PaymentID,
				  	ParentID = obj.ParentID,
				  	ParentSystemClassID = obj.ParentSystemClassID,
				  	PaymentType = obj.PaymentType,
				  	PaymentDate = obj.PaymentDate,
				  	Amount = obj.Amount,
				  	Created = obj.Created,
				  	CreatedBy = obj.CreatedBy,
				  	Modified = obj.Modified,
				  	ModifiedBy = obj.ModifiedBy,
				  	TransactionId = obj.TransactionId,
				  	ParentSystemClassTitle = obj.ParentSystemClassTitle,
				  	ParentTitle = obj.ParentTitle,
				  });
				return joined;
			}
			
			/// <summary>
			/// Looks up one composite by both ids through column filters and returns null when
			/// there is no match.
			/// </summary>
			public static Composite Get(System.Guid PaymentID, System.Guid ParentID)
			{
				QueryModifier modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("PaymentID", "System.Guid", PaymentID.ToString()));
				
				using (var ctx = NewDataContext)
				{
					var obj = search_query_composite(ctx, modifier);
					
					obj = obj.Select(s => s);
					
					return obj.Apply(ctx, modifier).FirstOrDefault();
				}
			}
			
			/// <summary>
			/// The target keeps New's defaults while the join carries the parent, and both share
			/// the target's generated PaymentID so they describe the same payment.
			/// </summary>
			public static Composite NewComposite(System.Guid ParentID, int ParentSystemClassID)
			{
				var target = New();
				var join = New(ParentID, ParentSystemClassID);
				join.PaymentID = target.PaymentID;
				return new Composite(target, join);
			}
			
			/// <summary>
			/// Expands the From text through the target's ExpandsTrait and applies the resulting
			/// values; if the target has no such trait, the plain composite is returned.
			/// </summary>
			public static Composite NewComposite(System.Guid ParentID, int ParentSystemClassID, string From)
			{
				var expanded = NewComposite(ParentID, ParentSystemClassID);

				ExpandsTrait ext = TraitAttribute.CreateOn<ExpandsTrait, Payment>(expanded.Target);

				if (ext != null)
					expanded.ApplyDictionary(ext.Expand(From));
					
				return expanded; 
			}
			
			public static ValidationResultCollection UpdateComposite(Composite obj)
			{
				// Copies the composite into two separate Payment objects: target is saved first,
				// then copy, which can be redirected to an existing record's key.
				using(var tx = TransactionHelper.NewReadCommitted())
				{
					var target = new Payment();
					target.CopyProperties(obj);
					
					var copy = new Payment();
					copy.CopyProperties(obj);
					
					var res = ValidationResultCollection.Success;
					
					try
					{
						res += Update(target);
					}
					catch (FoundSimilar e)
					{
						// update children with the PK of the one that was found, to satisfy any 
						// MustBeUnique constraints
						copy.PaymentID = e.SimilarObject.GetValue<Guid>("PaymentID");
					}
					
					if(res.WasSuccessful)
						res += Update(copy);
					
					// The transaction commits only if both saves succeeded.
					if(res.WasSuccessful)
						tx.Complete();
					
					return res;
				}
			}

            /// <summary>
            /// The payments made for the families the person is an active member of (a payment's
            /// ParentID is its family), paged by the modifier.
            /// </summary>
            public static PagedResult<Payment.Full> GetForFamilyByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                using (Data.PlatformDataContext ctx = NewDataContext)
                {
                    // family_ids stays a deferred query, so the Contains below is translated into
                    // a single SQL statement instead of loading the ids first; only active
                    // memberships count.
                    var family_ids = ctx.tw_FamilyMembers.Where(fm => fm.PersonID == PersonID && fm.Active).Select(fm => fm.FamilyID);
                    var query = search_query(ctx).Where(p => family_ids.Contains(p.ParentID));
                    return query.Apply(ctx, modifier);
                }
            }
        }
        #endregion
#endregion
    }
}
