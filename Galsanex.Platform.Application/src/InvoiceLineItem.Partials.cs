/*
 * Defines the invoice line item entity: its attributed properties describe storage, defaults and
 * editor display, and the nested App class supplies queries and updates through the shared CRUD
 * logic. Changing or deleting a line item feeds back into its parent invoice: App.Update and
 * CascadingDelete.OnAfterDelete both call Invoice.App.RecalculateAmountFromLineItems with an
 * InvoiceID. Before a delete, CascadingDelete lists or removes InvoiceLineItemJoin rows inside one
 * read-committed transaction. Full adds display titles and flags for search results, ApiResult
 * carries accounting-sync mapping data for the item and its accounting item and class, and the
 * pick list offers items labelled by Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.Linq;
using Galsanex.Common.Lib;
using System.Transactions;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using System.Web.Routing;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application
{
    [OrderedTrait("InvoiceID")]
    [GenerateOrder(new string[] { "InvoiceLineItemID", "InvoiceID", "Description", "Quantity", "Rate", "Adjustment", "TotalAmount", "Order" })]
    [InvoiceLineItem.CascadingDelete]
    public class InvoiceLineItem : GalsanexPlatformObject<InvoiceLineItem, tw_InvoiceLineItem>, IFilterable
    {
        #region Fields

        // Primary key, seeded with a new Guid for new records; it is hidden and disabled in the
        // editor, and ApiResult exposes it as MappingParentID.
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Invoice Line Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid InvoiceLineItemID { get; set; }

        // Parent invoice. App.Update and CascadingDelete.OnAfterDelete pass this value to the
        // invoice recalculation, so it must point at an existing invoice.
        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
        [IsRequired]
        [NiceName("Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid InvoiceID { get; set; }

        // New records start at a quantity of 1; the attribute passes a double literal for this
        // decimal property.
        [NiceName("Quantity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(1d)]
        public decimal Quantity { get; set; }

        // Required link to the accounting item; ApiResult reads it back as
        // AccountingItemMappingParentID.
        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid AccountingItemID { get; set; }

        // Limited to 200 characters and searchable; it is also the pick list label and both
        // ApiResult mapping titles.
        [IsRequired]
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(200)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public string Description { get; set; }

        // Optional accounting class, so it is nullable, and ApiResult's
        // AccountingClassMappingParentID is nullable to match.
        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? AccountingClassID { get; set; }

        // Starts at zero for new records and is shown with the money template.
        [NiceName("Rate")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Rate}}")]
        [NewValue(NewValue.SpecialValue.Zero)]
        public decimal Rate { get; set; }

        // Required and shown as money, but it has no NewValue attribute, so a new record holds the
        // decimal default of 0 until it is set.
        [IsRequired]
        [NiceName("Total Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money TotalAmount}}")]
        public decimal TotalAmount { get; set; }

        [NiceName("Adjustment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Adjustment}}")]
        [NewValue(NewValue.SpecialValue.Zero)]
        public decimal Adjustment { get; set; }

        // Sort position, defaulting to zero for new records.
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Zero)]
        [Searchable]
        public int Order { get; set; }

        // Set to the current time for new records and disabled in the editor, so users cannot
        // change it there.
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        // Like Created, it defaults to the current time and cannot be edited in the form.
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        #region Constructors

        public InvoiceLineItem()
        {
        }

        // Wraps an existing data row by passing it to the base class.
        public InvoiceLineItem(tw_InvoiceLineItem obj) : base(obj)
        {
        }

        #endregion

        // Each call returns a new PlatformDataContext; its CommandTimeout is in seconds, so 36000
        // allows ten hours. The caller owns the context and must dispose it.
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway InvoiceLineItem only to reach the instance GetDataContext.
                // Every read gives a fresh context, which is why callers wrap it in a using block.
                return new InvoiceLineItem().GetDataContext() as PlatformDataContext;
            }
        }

        public override Type GetEditorViewType()
        {
            return typeof(InvoiceLineItemView);
        }

        // Applies a filter or filter condition by ID alone to the standard search query and counts
        // what Apply returns; no paging or sorting is set on the modifier.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                // The context is passed to search_query and to Apply, so both steps run on the
                // same connection before disposal.
                var query = GalsanexCrudApplicationLogicBase<InvoiceLineItem, tw_InvoiceLineItem, InvoiceLineItem.Full, InvoiceLineItem.App>.search_query(ctx, modifier);
                return query.Apply(ctx, modifier).Count();
            }
        }

        public override int GetSystemClassId()
        {
            // ApiResult reports this value through base.GetSystemClassId, so changing it changes
            // the class ID used in accounting mappings.
            return 201;
        }

        public override string SecurableName
        {
            get { return "InvoiceLineItem"; }
        }

        /// <summary>
        /// An implementation of ApiResultBase to provide extended accounting integration functionality
        /// </summary>
        public class ApiResult : InvoiceLineItem, IApiResultBase
        {
            #region Constructors

            /// <summary>
            /// Implements default parameterless constructor
            /// </summary>
            public ApiResult()
            {
            }

            /// <summary>
            /// Allows direct construction from an object matching the canonical form of this model
            /// </summary>
            /// <param name="obj">The source object to build this one from</param>
            public ApiResult(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Allows direct construction from an array of objects matching the canonical form of this model
            /// </summary>
            /// <param name="args">The source objects to build this one from</param>
            public ApiResult(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion

            #region IApiResultBase Implementation

            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public string MappingExternalKey { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public int? MappingExternalType { get; set; }
            /// <summary>
            /// Alias for the primary key, so setting MappingParentID changes InvoiceLineItemID.
            /// </summary>
            public Guid MappingParentID { get { return InvoiceLineItemID; } set { InvoiceLineItemID = value; } }
            /// <summary>
            /// ApiResult does not override GetSystemClassId, so this returns the InvoiceLineItem
            /// value of 201.
            /// </summary>
            public int MappingParentSystemClassID { get { return base.GetSystemClassId(); } }
            /// <summary>
            /// Both the short and the full mapping title come from Description.
            /// </summary>
            public string MappingParentTitle { get { return Description; } }
            public string MappingParentTitleFull { get { return Description; } }
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }
            public bool MappingAllSynced { get; set; }
            public string MappingSyncMessage { get; set; }
            #endregion
            #region Ours
            /// <summary>
            /// Values about the invoice, item and class kept beside the line item's own mapping,
            /// filled through the property setters or the Apply constructors.
            /// </summary>
            public bool IsCreditMemo { get; set; }
            public string InvoiceTypeCode { get; set; }
            public string InvoiceDueDate { get; set; }
            public string AccountingItem { get; set; }
            public string AccountingClass { get; set; }

            public string AccountingItemMappingSyncStatus { get; set; }
            public bool AccountingItemHasAtLeastOneSyncLog { get; set; }
            public string AccountingItemMappingExternalKey { get; set; }
            public string AccountingItemMappingExternalValue { get; set; }
            public string AccountingItemMappingExternalTitle { get; set; }
            public int? AccountingItemMappingExternalType { get; set; }
            /// <summary>
            /// Read-only and always follows AccountingItemID, so it cannot be set apart from the
            /// item link.
            /// </summary>
            public Guid AccountingItemMappingParentID { get { return AccountingItemID; } }
            /// <summary>
            /// Each read creates a new AccountingItem only to ask for its system class ID.
            /// </summary>
            public int AccountingItemMappingParentSystemClassID { get { return new AccountingItem().GetSystemClassId(); } }
            public string AccountingItemMappingParentTitle { get; set; }
            public string AccountingItemMappingParentTitleFull { get; set; }
            public string AccountingItemMappingExternalTimestamp { get; set; }
            public int? AccountingItemMappingExternalTimestampType { get; set; }
            public bool AccountingItemMappingDisableSync { get; set; }
            public string AccountingItemMappingLogNote { get; set; }
            public string AccountingClassMappingSyncStatus { get; set; }
            public bool AccountingClassHasAtLeastOneSyncLog { get; set; }
            public string AccountingClassMappingExternalKey { get; set; }
            public string AccountingClassMappingExternalValue { get; set; }
            public string AccountingClassMappingExternalTitle { get; set; }
            public int? AccountingClassMappingExternalType { get; set; }
            /// <summary>
            /// Follows the nullable AccountingClassID, so it is null when the line item has no
            /// class.
            /// </summary>
            public Guid? AccountingClassMappingParentID { get { return AccountingClassID; } }
            public int AccountingClassMappingParentSystemClassID { get { return new AccountingClass().GetSystemClassId(); } }
            public string AccountingClassMappingParentTitle { get; set; }
            public string AccountingClassMappingParentTitleFull { get; set; }
            public string AccountingClassMappingExternalTimestamp { get; set; }
            public int? AccountingClassMappingExternalTimestampType { get; set; }
            public bool AccountingClassMappingDisableSync { get; set; }
            public string AccountingClassMappingLogNote { get; set; }
            #endregion
        }

        public class App : GalsanexCrudApplicationLogic<InvoiceLineItem, tw_InvoiceLineItem, InvoiceLineItem.Full, Guid, InvoiceLineItem.App>
        {
            #region Get Methods

			public static PagedResult<Full> GetNotInParent(Guid ParentID , QueryModifier modifier = null)
			{
				// The null check falls back to a new context, but GetNotInParent always passes the
				// context from its using block.
				var tableFunc = new Func<PlatformDataContext,Table<tw_InvoiceLineItemJoin>>( ctx => InvoiceLineItemJoin.App.table ( ctx ?? InvoiceLineItem.NewDataContext ) );
				using ( var ctx = InvoiceLineItem.NewDataContext )
				{
					// Keeps the search results whose InvoiceLineItemID does not appear among the
					// join rows with this ParentID. The whole test runs against the same context
					// as the search.
					var Query = search_query( ctx ,modifier ).Where(a => !tableFunc(ctx).Where(b => b.ParentID == ParentID).Select( b => b.InvoiceLineItemID ).Contains( a.InvoiceLineItemID ));
					return Query.Apply(ctx , modifier );
				}
			}

            public static PagedResult<Full> GetByAccountingItemID(Guid AccountingItemID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // Adds the filter to the modifier object the caller passed, so if that modifier is
                // reused it still carries this AccountingItemID filter. The Guid is sent as a
                // string with the type name System.Guid.
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("AccountingItemID", typeof(Guid).FullName, AccountingItemID.ToString()));
                return Search(modifier);
            }

            public static InvoiceLineItem NewWithAccountingItemID(Guid AccountingItemID)
            {
                // Goes through the shared New with the accounting item prefilled, so the other
                // defaults still come from the NewValue attributes.
                var new_obj = New(new ParameterDictionary().AddTo("AccountingItemID", AccountingItemID));
                return new_obj;
            }

            public static PagedResult<Full> GetByAccountingClassID(Guid AccountingClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // Like GetByAccountingItemID, this mutates the caller's modifier, here with an
                // AccountingClassID filter.
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("AccountingClassID", typeof(Guid).FullName, AccountingClassID.ToString()));
                return Search(modifier);
            }

            public static InvoiceLineItem NewWithAccountingClassID(Guid AccountingClassID)
            {
                var new_obj = New(new ParameterDictionary().AddTo("AccountingClassID", AccountingClassID));
                return new_obj;
            }

            public static PagedResult<Full> GetByInvoiceID(Guid InvoiceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // Filters by parent invoice and, like the other lookups, leaves that filter on the
                // modifier the caller passed.
                modifier.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("InvoiceID", typeof(Guid).FullName, InvoiceID.ToString()));
                return Search(modifier);
            }

            public static InvoiceLineItem NewWithInvoiceID(Guid InvoiceID)
            {
                var new_obj = New(new ParameterDictionary().AddTo("InvoiceID", InvoiceID));
                return new_obj;
            }

            #endregion

            /// <summary>
            /// Adds HasPayments to each selected row: it is true when the parent invoice has at
            /// least one PaymentAppliedToInvoice row. The key matches the name of Full.HasPayments.
            /// </summary>
            public override Dictionary<string, Expression<Func<tw_InvoiceLineItem, object>>> AdditionalSelections(DataContext Context)
            {
                return new Dictionary<string, Expression<Func<tw_InvoiceLineItem, object>>>()
                {
                    { "HasPayments", x => x.tw_Invoice.tw_PaymentAppliedToInvoices.Count > 0 }
                };
            }

			/// <summary>
			/// Declares its own static Update with the base signature, so a call through
			/// InvoiceLineItem.App reaches this method, which runs the base update first.
			/// </summary>
			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				ValidationResultCollection results = GalsanexCrudApplicationLogic<InvoiceLineItem, tw_InvoiceLineItem, InvoiceLineItem.Full, Guid, InvoiceLineItem.App>.Update(PrimaryKeyID, Changes);

				if (results.WasSuccessful)
				{
					// Recalculates only when the update succeeded and Changes carries a non-null
					// InvoiceID. For example, Changes holding only Rate = 12.5 saves the rate but
					// does not recalculate any invoice total here.
					if (Changes.GetValueOr<Guid?>("InvoiceID", null).HasValue)
					{
						// The invoice named in Changes is recalculated, and its validation results
						// are merged into those of the update.
						results += Invoice.App.RecalculateAmountFromLineItems(Changes.GetValueOr<Guid?>("InvoiceID", null).Value);
					}
				}



				return results;
			}
        }

        public class SystemFilters
        {

        }

        // Attached to InvoiceLineItem by the CascadingDelete attribute on the class, so the delete
        // pipeline calls these hooks for line items.
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                // Objects of other types pass with no checks.
                if (!(to_delete is InvoiceLineItem))
                    return results;

                InvoiceLineItem obj = (InvoiceLineItem)to_delete;

                // Removing the join rows happens in one read-committed transaction, which commits
                // only when every step succeeds.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    string message = "";

                    int count;

					count = 0;
                    // Looks up every InvoiceLineItemJoin row that points at this line item, with
                    // no modifier.
                    PagedResult<InvoiceLineItemJoin.Full> InvoiceLineItemJoin_DeleteAssociations = InvoiceLineItemJoin.App.GetByInvoiceLineItemID(obj.InvoiceLineItemID, null);
                    if (InvoiceLineItemJoin_DeleteAssociations != null && InvoiceLineItemJoin_DeleteAssociations.TotalRecords > 0)
                    {
                        // When the delete is confirmed, each join row is deleted with true passed
                        // as the second argument, and each result is merged, so one failure stops
                        // the commit.
                        if (Confirmed)
                        {
							foreach(InvoiceLineItemJoin.Full row in InvoiceLineItemJoin_DeleteAssociations)
							{
								results += InvoiceLineItemJoin.App.Delete(row.InvoiceLineItemJoinID, true);
							}
                        }
                        else
                        {
                            // When the delete is not confirmed, nothing is deleted; the rows are
                            // only counted. For example, 3 rows add "<b>3</b> Invoice Line Item
                            // Joins.<br/>" to the message.
                            count = InvoiceLineItemJoin_DeleteAssociations.TotalRecords ?? 0;
                            message += count > 0 ? string.Format("<b>{0}</b> Invoice Line Item Joins.<br/>", count) : "";
                        }
                    }

                    // A non-empty message turns into a Confirmation result that asks the user
                    // before the dependent rows go.
                    if (!string.IsNullOrEmpty(message) && results.WasSuccessful)
                        results.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + message });

                    // Without Complete, disposing the scope rolls back any join deletions made in
                    // this call.
                    if(results.WasSuccessful)
                        trans.Complete();

                    return results;
                }
            }

            public override ValidationResultCollection OnAfterDelete(object object_deleted)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

				// A Full with SkipInvoiceRecalculate set lets the caller suppress the invoice total
				// update.
				if (object_deleted != null && object_deleted is InvoiceLineItem)
                    if (!((object_deleted as InvoiceLineItem.Full)?.SkipInvoiceRecalculate ?? false))
                        results += Invoice.App.RecalculateAmountFromLineItems((object_deleted as InvoiceLineItem).InvoiceID);

                return results;
            }
        }

        // Search result shape with display fields added. The three title names match the third
        // arguments of the ForeignKey attributes on InvoiceID, AccountingItemID and
        // AccountingClassID.
        [XmlType("InvoiceLineItemFull", Namespace = "https://www.schemas.example/schemas/InvoiceLineItemFull")]
        public class Full : InvoiceLineItem, Common.Lib.Application.IExtend<InvoiceLineItem, InvoiceLineItem.Full>
        {
            #region Constructors

            public Full()
            {

            }

            public Full(object obj)
            {
                // Builds a Full from an object in the canonical form of this model, like the
                // ApiResult constructors.
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion


            [NiceName("Accounting Item")]
            [DataField]
            public string AccountingItemTitle
            {
                get;
                set;
            }

            [NiceName("Accounting Class")]
            [DataField]
            public string AccountingClassTitle
            {
                get;
                set;
            }

            [NiceName("Invoice")]
            [DataField]
            public string InvoiceTitle
            {
                get;
                set;
            }

            public string LineItemType { get; set; }

            /// <summary>
            /// Filled from the HasPayments selection in App.AdditionalSelections.
            /// </summary>
            public bool HasPayments { get; set; }

            /// <summary>
            /// Checked only by CascadingDelete.OnAfterDelete; set it on the object being deleted to
            /// skip the invoice recalculation.
            /// </summary>
            public bool SkipInvoiceRecalculate { get; set; }
        }

		public class InvoiceLineItemPickList : PickList
		{
		   /// <summary>
		   /// Lists every line item sorted by Description; the key is cast but does not narrow the
		   /// search.
		   /// </summary>
		   public override List<PickListItem> GetItems(object key)
		   {
			  List<PickListItem> results = new List<PickListItem>();

			   QueryModifier pl_mods = QueryModifier.EnsureDefaultSorting(null, "Description");

			   var entries = GalsanexCrudApplicationLogicBase<InvoiceLineItem, tw_InvoiceLineItem, InvoiceLineItem.Full, InvoiceLineItem.App>.Search(pl_mods);
			   var pl_key = key as ParameterDictionary ?? new ParameterDictionary();
			   
				// No rows give one "None to display" entry with a null value, so callers always
				// get at least one item.
				if ((entries == null || entries.TotalRecords == 0))
					return new List<PickListItem>{ new PickListItem("None to display", null) };
							
			   // Each entry shows Description and uses the primary key string as its value.
			   foreach(var l in entries) results.Add ( new PickListItem( l.Description.ToString() , l.InvoiceLineItemID.ToString() ) );
            
		   return results;
            }

		/// <summary>
		/// Fixed to InvoiceLineItem; the setter discards any assigned value.
		/// </summary>
		public override Type OperatingOnType { get { return typeof(InvoiceLineItem); } set {} }
           
		  /// <summary>
		  /// The finder for this pick list opens the same InvoiceLineItemView used as the editor.
		  /// </summary>
		  public override Type FinderType
		  {
		     get
		     {
			    return typeof(InvoiceLineItemView);
		     }
		  }
        }
    }
}
