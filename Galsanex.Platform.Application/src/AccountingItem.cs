/*
 * Defines the accounting item record (a titled, typed line-item category that may sit under a
 * parent item) together with its CRUD logic, an API result shape for integration syncing, a delete
 * guard, an extended view class and a pick list. Hierarchy names are built by RecursiveTitleMaker,
 * which joins titles with colons; GetForGrid, the pick list and the keyed Update overload all use
 * it. Update validates the changes, saves them, rebuilds TitleFull from the stored items and then
 * saves again. Imported QuickBooks Online items become ApiResult rows that CreateWithMapping
 * inserts one by one, recording an IntegrationEvent and a mapping for each. OnBeforeDelete refuses
 * a delete while other records reference the item, while it is the last of its type, or while it
 * is a system or default item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The attribute pairs the Default flag with the InvoiceLineItemType property; OnBeforeDelete
    /// separately refuses to delete an item whose Default is true.
    /// </summary>
    [HasDefaultTrait("Default", "InvoiceLineItemType")]
    [CascadingDelete]
    public class AccountingItem
        : GalsanexPlatformObject<AccountingItem, tw_AccountingItem>
    {
        /// <summary>
        /// Primary-key lookup that delegates to the App logic class.
        /// </summary>
        public static AccountingItem Get(System.Guid AccountingItemID) { return App.Get(AccountingItemID); }
        [IsRequired]
        [DataField]
        [NiceName("Accounting Item")]
        [Sortable]
        /// <summary>
        /// The primary key of this record. This is auto assigned
        /// a default, temporary value so that non-database 
        /// relationships can be managed. This value is overwritten
        /// with the correct value when the transaction is 
        /// committed to the database.
        /// </summary>
        [NewValue(NewValue.SpecialValue.UniqueTempPrimaryKeyGuid)]
        [DoNotEncode]
        [PrimaryKey]
        [Disabled]
        [Hidden]
        public System.Guid AccountingItemID { get; set; }

        /// <summary>
        /// A null parent marks a top-level item; RecursiveTitleMaker follows this link upward to
        /// build the colon-joined TitleFull and the grid's HierarchyTitle. The parent pick list is
        /// driven by the InvoiceLineItemType property, as named in DynamicPropertyName.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(AccountingItemParentPickList), Mode = PicklistMode.ForeignKeyCheck, DynamicPropertyName = "InvoiceLineItemType")]
        [ForeignKey(typeof(AccountingItem), "Title", "ParentAccountingItemTitle", "Parent Accounting Item")]
        [NiceName("Parent Accounting Item")]
        [DoNotEncode]
        [Sortable]
        public System.Nullable<System.Guid> ParentAccountingItemID { get; set; }

        /// <summary>
        /// Groups items for the pick list and for delete checks; OnBeforeDelete keeps at least one
        /// item of each type in existence.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(InvoiceLineItemTypeNoSystemPickList), Mode = PicklistMode.ForeignKeyCheck)]
        [IsRequired]
        [NiceName("Invoice Line Item Type")]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public string InvoiceLineItemType { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.ForeignKeyCheck)]
        [ForeignKey(typeof(AccountingClass), "Title", "DefaultAccountingClassTitle", "Default Accounting Class")]
        [NiceName("Default Accounting Class")]
        [DoNotEncode]
        public System.Nullable<System.Guid> DefaultAccountingClassID { get; set; }

        /// <summary>
        /// Must be unique. The keyed Update overload rejects colons here because the colon is the
        /// separator in hierarchy titles.
        /// </summary>
        [DataField]
        [UniqueValue]
        [DoNotEncode]
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [StringLength(100)]
        [NewValue("")]
        [Searchable]
        public System.String Title { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Description")]
        [StringLength(1000)]
        [NewValue("")]
        [IsTextArea]
        [Searchable]
        public System.String Description { get; set; }

        /// <summary>
        /// Nullable flag. The keyed Update overload rejects a change that reads as true, and
        /// OnBeforeDelete refuses to delete an item only when this is exactly true.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Is System")]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        public System.Nullable<System.Boolean> IsSystem { get; set; }

        /// <summary>
        /// OnBeforeDelete refuses to delete the item while this is true.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [NiceName("Default")]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        public System.Boolean Default { get; set; }

        /// <summary>
        /// The display strings carry HTML spans, so this value is shown as markup rather than as
        /// plain text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [NiceName("Active")]
        [NewValue(true)]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        public System.Boolean Active { get; set; }

        [DataField]
        [Disabled]
        [DoNotEncode]
        [IsRequired]
        [NiceName("Created")]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [Sortable]
        public System.DateTime Created { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Created By")]
        [Sortable]
        [Disabled]
        public System.Nullable<System.Guid> CreatedBy { get; set; }

        [DataField]
        [Disabled]
        [DoNotEncode]
        [IsRequired]
        [NiceName("Modified")]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [Sortable]
        public System.DateTime Modified { get; set; }

        [DataField]
        [DoNotEncode]
        [NiceName("Modified By")]
        [Sortable]
        [Disabled]
        public System.Nullable<System.Guid> ModifiedBy { get; set; }

        /// <summary>
        /// Holds the colon-joined hierarchy path. The keyed Update overload overwrites it on every
        /// successful update, for example with "Parts:Bolts" for an item titled Bolts under a
        /// top-level Parts.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [NiceName("Title Full")]
        [Sortable]
        [StringLength(500)]
        [NewValue("")]
        [Searchable]
        public System.String TitleFull { get; set; }

        /// <summary>
        /// Takes precedence in ApiResult.MappingParentTitleFull and is filled from the QuickBooks
        /// Online title on import.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Accounting Title")]
        [Sortable]
        [StringLength(500)]
        [NewValue("")]
        [Searchable]
        public System.String AccountingTitle { get; set; }

        #region GENERATED CONSTRUCTORS
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AccountingItem()
            : base()
        {
        }

        /// <summary>
        /// Construct from a specific instance of the data context table entry object type. (copy constructor)
        /// </summary>
        /// <param name="obj">Supported Data Types: tw_AccountingItem</param>
        public AccountingItem(tw_AccountingItem obj)
            : base(obj)
        {
        }
        #endregion

        #region GENERATED GET DATA CONTEXT OVERRIDE

        /// <summary>
        /// Returns a new instance of a data context on the proper database connection for use with LINQ to SQL
        /// </summary>
        /// <returns></returns>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // A new context is built on each call, so each caller owns and disposes it, as the
            // using blocks in App do.
            var ds = new PlatformDataContext(GetConnectionString());
            // LINQ to SQL measures CommandTimeout in seconds, so 36000 allows each command up to
            // ten hours.
            ds.CommandTimeout = 36000;
            return ds;
        }

        #endregion

        #region GENERATED PROPERTIES and INDEXERS

        #endregion

        #region GENERATED NEW DATA CONTEXT PROPERTY

        /// <summary>
        /// The data context for this connection.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new AccountingItem().GetDataContext() as PlatformDataContext; } }
        #endregion


        #region GENERATED METHODS FOR SYSTEM CLASS ID
        /// <summary>
        /// Get the System Class ID for this object
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {
            // This constant is the class ID that SearchApi and CreateWithMapping pass to
            // IntegrationMapping to key mappings for this record type.
            return 203;
        }
        #endregion


        #region GENERATED SECURABLE INTERFACE IMPLEMENTATION
        /// <summary>
        /// Provide a string value for the type of object that this represents to be used for security purposes
        /// via the ISecurable interface.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                // Name under which security rules find this object type.
                return "AccountingItem";
            }
        }
        #endregion


        #region GENERATED API RESULT CLASS FOR ISERIALIZE SUPPORT

        /// <summary>
        /// Used for ISerializable Serialization
        /// </summary>
        public class ApiResult
            : AccountingItem, IApiResultBase
        {
            /// <summary>
            /// ApiResult adds integration mapping and sync-status fields to the stored fields;
            /// SearchApi fills them through IntegrationMapping.App.FillApiMappings.
            /// </summary>
            public bool MappingAllSynced { get; set; }
            public string MappingSyncMessage { get; set; }

            public List<AccountingItem.ApiResult> Children { get; set; }
            /// <summary>
            /// Required for constructor
            /// </summary>
            public ApiResult()
            {
            }

            /// <summary>
            /// Construct from a provided source object.
            /// </summary>
            /// <param name="obj"></param>
            public ApiResult(object obj)
            {
                // SearchApi uses this constructor to turn each materialized query row into an
                // ApiResult.
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Construct from a series of property value pairs.
            /// </summary>
            /// <param name="args"></param>
            public ApiResult(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public string MappingExternalKey { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public int? MappingExternalType { get; set; }
            /// <summary>
            /// Alias for the primary key: setting MappingParentID changes AccountingItemID itself.
            /// </summary>
            public System.Guid MappingParentID { get => AccountingItemID; set => AccountingItemID = value; }
            public int MappingParentSystemClassID { get => GetSystemClassId(); }
            /// <summary>
            /// Falls back to TitleFull only when Title is null or empty.
            /// </summary>
            public string MappingParentTitle { get => string.IsNullOrEmpty(Title) ? TitleFull : Title; }
            /// <summary>
            /// Precedence is AccountingTitle, then TitleFull, then Title; with AccountingTitle
            /// empty and TitleFull "Parts:Bolts", the result is "Parts:Bolts".
            /// </summary>
            public string MappingParentTitleFull { get => !string.IsNullOrEmpty(AccountingTitle) ? AccountingTitle : !string.IsNullOrEmpty(TitleFull) ? TitleFull : Title; }
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }

            #region IApiRestulBase implementation

            /// <summary>
            /// Used for removing access to the Parent Key while maintaining access
            /// to the property used by the object.
            /// </summary>
            public Nullable<Guid> ParentID
            {
                // Reads and writes the parent key under the interface's generic name, so changing
                // ParentID changes ParentAccountingItemID.
                get { return ParentAccountingItemID; }
                set { ParentAccountingItemID = value; }
            }

            #endregion IApiRestulBase implementation
        }
        #endregion

        #region GENERATED APP CLASS

        /// <summary>
        /// CRUD logic keyed by the Guid primary key, returning Full rows from searches; the methods
        /// below add filtered lookups, integration import and hierarchy-aware updates.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<AccountingItem, tw_AccountingItem, AccountingItem.Full, System.Guid, AccountingItem.App>
        {
            /// <summary>
            /// The AccountingItem records for the sync tool: each with its mapping for the integration code, then
            /// filtered by the synched/changed flags.
            /// </summary>
            public static List<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged)
            {
                List<ApiResult> results;
                // The context is disposed before the mappings are filled, so every step after the
                // list is built works on in-memory objects.
                using (var ctx = NewDataContext)
                    results = search_query(ctx, modifier).ToList().Select(x => new ApiResult(x)).ToList();
                // Mappings are attached per row by this type's system class ID and the given
                // integration code before any filtering happens.
                IntegrationMapping.App.FillApiMappings(results, new AccountingItem().GetSystemClassId(), IntegrationCode);
                // ApplyBasics runs only after the mappings are filled, on the in-memory list.
                results = results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
                return results;
            }
            public static PagedResult<AccountingItem.Full> GetByDefaultAccountingClassID(Guid DefaultAccountingClassID, QueryModifier modifier = null)
            {
                // A caller's modifier is changed in place by the added filter below; a null
                // modifier is replaced with a new one.
                modifier = modifier ?? new QueryModifier();
                // The Guid is passed as text with its type name, so the filter compares by value
                // as a Guid.
                modifier.AddColumnFilter(new ColumnFilter("DefaultAccountingClassID", "System.Guid", DefaultAccountingClassID.ToString()));
                return Search(modifier);
            }

            public static AccountingItem NewWithDefaultAccountingClassID(Guid DefaultAccountingClassID)
            {
                // New receives the class ID as a starting value, so the returned item is
                // pre-linked to that class but not yet saved.
                AccountingItem objToReturn = New(new ParameterDictionary().AddTo("DefaultAccountingClassID", DefaultAccountingClassID));
                return objToReturn;
            }
            
            /// <summary>
            /// Creates Accounting Items from a set of QuickBooks Online items and maps them to the integration
            /// </summary>
            /// <param name="Items">QuickBooks Online items to be created</param>
            /// <param name="InvoiceLineItemType">Invoice Line Item Type for the new Accounting Items</param>
            /// <returns>Was the creation successful</returns>
            public static ValidationResultCollection CreateFromQuickBooksOnline(List<QBOAccountingItem> Items,  string InvoiceLineItemType)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                List<ApiResult> Results = new List<ApiResult>();
                foreach (QBOAccountingItem Item in Items)
                {
                    // Title, AccountingTitle and MappingExternalTitle all take the QuickBooks
                    // title, and the external value is recorded under the fixed key name "RefID";
                    // every new item starts active.
                    Results.Add(new ApiResult()
                    {
                        AccountingTitle = Item.QbExternalTitle,
                        Active = true,
                        Description = Item.QbExternalDescription,
                        IntegrationCode = "QUICKBOOKS_ONLINE",
                        InvoiceLineItemType = InvoiceLineItemType,
                        MappingExternalKey = "RefID",
                        MappingExternalTitle = Item.QbExternalTitle,
                        MappingExternalValue = Item.QbExternalValue,
                        Title = Item.QbExternalTitle,
                        TitleFull = Item.QbExternalTitleFull
                    });
                }

                // An empty version string is passed, so CreateWithMapping records its fallback
                // text for the event's version.
                return CreateWithMapping(Results, "QUICKBOOKS_ONLINE", "Created using JalmeVo", "App", "Galsanex.Platform.Admin", "", PermissionHelper.CurrentUserIPAddress);
            }

            /// <summary>
            /// Performs part of the sync process overridden. Allows for automatic
            /// logging of each change related to the parent integration event.
            /// </summary>
            /// <param name="NewItems">New Items to add</param>
            /// <param name="IntegrationCode">Integration Code</param>
            /// <param name="EventNote">Integration Event Note</param>
            /// <param name="OccurredVia">Integration Event Occured Via</param>
            /// <param name="OccurredViaNamespace">Integration Event Occured Via Namespace</param>
            /// <param name="OccurredViaVersion">Integration Event Occured Via Version</param>
            /// <param name="IPAddress">Integration Event IP Address</param>
            /// <returns></returns>
            public new static ValidationResultCollection CreateWithMapping(List<ApiResult> NewItems, string IntegrationCode, String EventNote, String OccurredVia, String OccurredViaNamespace, String OccurredViaVersion, String IPAddress)
            {
                // Hides the base method of the same signature; calls through this class, including
                // CreateFromQuickBooksOnline, reach this version.
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                #region Create Integration Event
                IntegrationEvent intgEvent = IntegrationEvent.App.New();

                intgEvent.OccurredAt = DateTime.UtcNow;
                intgEvent.Action = "JalmeVo Record Changed";
                // vrc is still Success at this point, so the event always starts as "Event
                // Succeeded" with an empty log; the final block rewrites both if a later step
                // fails.
                intgEvent.Status = vrc.WasSuccessful ? "Event Succeeded" : "Event Failed";
                intgEvent.StatusLog = vrc.WasSuccessful ? "" : vrc.MakeNiceException().Message;
                intgEvent.Notes = EventNote;
                var CurrentLoggedInUser = User.App.GetLoggedIn();
                // Records "Unknown (JalmeVo)" when no user is logged in.
                intgEvent.Username = string.Format("{0} (JalmeVo)", CurrentLoggedInUser != null ? CurrentLoggedInUser.UserName : "Unknown");
                // A null or empty origin, namespace or version is stored as a fallback word rather
                // than left blank.
                intgEvent.OccurredVia = string.IsNullOrEmpty(OccurredVia) ? "Unknown" : OccurredVia;
                intgEvent.OccurredViaNamespace = string.IsNullOrEmpty(OccurredViaNamespace) ? "Unknown" : OccurredViaNamespace;
                intgEvent.OccurredViaVersion = string.IsNullOrEmpty(OccurredViaVersion) ? "Unkown" : OccurredViaVersion;
                intgEvent.IPAddress = IPAddress;
                intgEvent.IsRollback = false;
                #endregion

                #region Insert New Accounting Items
                // A null list adds an error without saving the event here; the failure block below
                // then saves it, marked failed.
                if (NewItems == null)
                    vrc.AddResult("", "Provide some Accounting Items to Add");
                else
                {
                    // The event is saved before any item so that each mapping below can refer to
                    // it by IntegrationEventID.
                    vrc += IntegrationEvent.App.Update(intgEvent);

                    foreach (ApiResult item in NewItems)
                    {
                        // After the first failure every remaining item is skipped. Items already
                        // inserted are not undone in this method.
                        if (!vrc.WasSuccessful)
                            continue;

                        AccountingItem newAccountingItem = New();
                        // Keeps the temporary key that New() assigned.
                        var tempId = newAccountingItem.AccountingItemID;

                        // Fills the new record from the ApiResult's values.
                        Galsanex.Common.Lib.Extension.CopyPropertiesIfNotExist(newAccountingItem, item);

                        // Restores the key from New() in case the copy replaced it with the
                        // source's key.
                        newAccountingItem.AccountingItemID = tempId;
                        // This single-argument Update is the base object overload, not the keyed
                        // overload below, so the colon check and the TitleFull rebuild do not run;
                        // TitleFull comes from the source item as given.
                        vrc += Update(newAccountingItem);

                        if (vrc.WasSuccessful)
                        {
                            // Runs only after a successful insert, so the mapping is written
                            // against the key that the save produced, and the ApiResult's mapping
                            // fields are recorded along with it.
                            vrc += IntegrationMapping.App.UpdateMapping(newAccountingItem.AccountingItemID, newAccountingItem.GetSystemClassId(), IntegrationCode, intgEvent.IntegrationEventID, item.MappingLogNote, item.MappingExternalKey, item.MappingExternalValue, item.MappingExternalTitle, item.MappingExternalType, item.MappingExternalTimestamp, item.MappingExternalTimestampType, item.MappingDisableSync, item.MappingSyncStatus);
                        }
                    }
                }
                #endregion

                #region Handle Final Status
                // On any failure the event is rewritten as failed, with the combined error message
                // as its log.
                if (!vrc.WasSuccessful)
                {
                    intgEvent.Status = "Event Failed";
                    intgEvent.StatusLog = vrc.MakeNiceException().Message;
                    // The outcome of this save is not added to vrc; the caller receives the item
                    // errors.
                    IntegrationEvent.App.Update(intgEvent);
                }
                #endregion

                return vrc;
            }

            /// <summary>
            /// Same filtering pattern as GetByDefaultAccountingClassID: the caller's modifier is
            /// changed in place.
            /// </summary>
            public static Common.Lib.PagedResult<AccountingItem.Full> GetByParentAccountingItemID(Guid AccountingItemID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentAccountingItemID", "System.Guid", AccountingItemID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Builds a colon-joined path from the top-level ancestor down to ChildID, using only
            /// the items in AllItems. The recursion stops at an item whose parent is null or absent
            /// from AllItems. Example: Root (no parent), Mid (parent Root) and Leaf (parent Mid);
            /// called with Leaf and Mid, Mid has a parent, so the method recurses on Mid with Root,
            /// which yields "Root:Mid", and the result is "Root:Mid:Leaf".
            /// </summary>
            public static string RecursiveTitleMaker(Guid ChildID, Guid? ParentID, List<AccountingItem.Full> AllItems)
            {
                // When no item in the list is top-level, the child's own Title is returned, or
                // null if ChildID is not in the list.
                if (AllItems.Where(x => x.ParentAccountingItemID == null).Count() == 0)
                {
                    return AllItems.Where(x => x.AccountingItemID == ChildID).Select(x => x.Title).FirstOrDefault();
                }
                else
                {
                    // From here on ChildID must be present in AllItems, because Child.Title is
                    // read in every branch.
                    var Child = AllItems.Where(x => x.AccountingItemID == ChildID).FirstOrDefault();
                    var Parent = AllItems.Where(x => x.AccountingItemID == ParentID).FirstOrDefault();

                    if (Parent != null && Parent.ParentAccountingItemID != null)
                    {
                        return string.Format("{0}:{1}", RecursiveTitleMaker(Parent.AccountingItemID, Parent.ParentAccountingItemID, AllItems), Child.Title);
                    }
                    else if (Child.ParentAccountingItemID != null && Parent != null)
                    {
                        return string.Format("{0}:{1}", Parent.Title, Child.Title);
                    }
                    else
                    {
                        return Child.Title;
                    }
                }
            }
            /// <summary>
            /// Pages and filters the rows with the modifier, but builds hierarchy titles from all
            /// items so that ancestors outside the page are still found.
            /// </summary>
            public static PagedResult<AccountingItem.Full> GetForGrid(QueryModifier Modifier)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();

                    // A null modifier yields the full unfiltered query, which is used both for the
                    // title lookup list and as the base for paging.
                    var data = search_query(ctx, null);
                    var AllItems = data.ToList();
                    // Apply both filters and pages, and its TotalRecords is the count that the
                    // returned result reports.
                    var Paged = data.Apply(ctx, Modifier);
                    var Matching = Paged.ToList();
                    // The invoice line item type pick list supplies display text for each stored
                    // type code.
                    var ForNiceNames = new InvoiceLineItemTypePickList().GetItems(null).ToList();

                    foreach (var search in Matching)
                    {
                        search.HierarchyTitle = AccountingItem.App.RecursiveTitleMaker(search.AccountingItemID, search.ParentAccountingItemID, AllItems);
                        // Matches the stored type against each pick list item's Value; with no
                        // match the nice name stays null.
                        search.InvoiceLineItemNiceName = ForNiceNames.Where(x => x.Value == search.InvoiceLineItemType).Select(x => x.Text).FirstOrDefault();
                    }

                    // HierarchyTitle is computed here and is not a stored field, so the ordering
                    // is done in memory on the page's rows once the titles are filled; the total
                    // stays the count of all matching rows that the first Apply gave.
                    var Result = Matching.OrderBy(x => x.HierarchyTitle).AsQueryable().Apply(ctx, null);
                    Result.TotalRecords = Paged.TotalRecords;
                    return Result;
                }
            }

            /// <summary>
            /// Filters by exact type code, changing the caller's modifier in place when one is
            /// given.
            /// </summary>
            public static Common.Lib.PagedResult<AccountingItem.Full> GetByInvoiceLineItemType(String InvoiceLineItemType, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("InvoiceLineItemType", "System.String", InvoiceLineItemType));
                return Search(modifier);
            }

            /// <summary>
            /// Hierarchy-aware update: validates IsSystem and Title, saves the changes, then
            /// recomputes TitleFull from the stored items and saves again.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;

                if (Changes.ContainsKey("IsSystem"))
                {
                    // Any change whose IsSystem reads as true, with true as the fallback argument,
                    // blocks the whole update.
                    if (Changes.GetValueOr<bool>("IsSystem", true))
                    {
                        vrc.AddResult("System Type", "System Invoice Line Items may not be edited");
                    }
                }

                if (Changes.ContainsKey("Title"))
                {
                    var Title = Changes.GetValueOr<string>("Title");

                    // Colons are reserved as the hierarchy separator. Title must not be null when
                    // the key is present, or Contains throws.
                    if (Title.Contains(":"))
                        vrc.AddResult("Title", "Colons (:) are not allowed in Accounting Item titles");

                    // Provisional value for the first save; it is replaced by the full path before
                    // the second save.
                    Changes["TitleFull"] = Title;
                }

                // The first save must happen before the re-read below, so that the item's new
                // title and parent are in the list that RecursiveTitleMaker reads.
                if (vrc.WasSuccessful)
                    vrc += GalsanexCrudApplicationLogic<AccountingItem, tw_AccountingItem, AccountingItem.Full, System.Guid, AccountingItem.App>.Update(PrimaryKeyID, Changes);

                if (vrc.WasSuccessful)
                {
                    var Modifier = new QueryModifier();
                    // A null modifier loads every item, so that all ancestors can be resolved.
                    var Items = AccountingItem.App.Search(null);
                    var AllItems = Items.ToList();
                    // The parent comes from Changes when given, so a parent changed in this same
                    // call is what the title is built from. Otherwise the stored parent is used.
                    var ParentID = Changes.ContainsKey("ParentAccountingItemID")
                        ? Changes.GetValueOr<Guid?>("ParentAccountingItemID")
                        : AllItems.Where(x => x.AccountingItemID == PrimaryKeyID).Select(x => x.ParentAccountingItemID).FirstOrDefault();
                    // Only this item's TitleFull is rebuilt here; with ParentID set to a top-level
                    // "Parts" and Title "Bolts", the result is "Parts:Bolts".
                    var NewTitle = AccountingItem.App.RecursiveTitleMaker(PrimaryKeyID, ParentID, AllItems);

                    Changes["TitleFull"] = NewTitle;
                    // The full change set is written a second time, now carrying the rebuilt
                    // TitleFull.
                    vrc += GalsanexCrudApplicationLogic<AccountingItem, tw_AccountingItem, AccountingItem.Full, System.Guid, AccountingItem.App>.Update(PrimaryKeyID, Changes);
                }

                return vrc;
            }

        }

        #endregion

        #region GENERATED SYSTEM FILTER CLASS
        public class SystemFilters
        {
        }
        #endregion

        #region GENERATED CASCADING DELETE CLASS
        /// <summary>
        /// Delete guard that runs before each AccountingItem is removed and vetoes the delete when
        /// any rule below fails.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Allows overriding processing that should occur on each entry before it is deleted from the database via Cascading Delete.
            /// </summary>
            /// <param name="to_delete">The typed object being prepared for deletion.</param>
            /// <param name="Confirmed">Did the user confirm that they wanted to delete this item. False by default.</param>
            /// <param name="ctx">Database Context to process on</param>
            /// <returns></returns>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                AccountingItem typed = to_delete as AccountingItem;
                // Objects of other types pass through with success.
                if (typed == null)
                    return vrc;

                // The reference lookups run in a read-committed transaction, which is completed
                // only when every check passes.
                using (var tran = TransactionHelper.NewReadCommitted())
                {
                    string extraDeleteMessageToAdd = "";

                    // Each reference check adds its own message, so a refused delete reports every
                    // blocking reason at once, with counts.
                    var invoiceLineItems = InvoiceLineItem.App.GetByAccountingItemID(typed.AccountingItemID, null);
                    if (invoiceLineItems?.TotalRecords > 0)
                        vrc += ValidationResult.Exception($"Cannot delete because <b>{invoiceLineItems.TotalRecords}</b> Invoice Line Items are using this Accounting Items for Accounting Item");

                    var leadContractLineItems = LeadContractLineItem.App.GetByAccountingItemID(typed.AccountingItemID, null);
                    if (leadContractLineItems?.TotalRecords > 0)
                        vrc += ValidationResult.Exception($"Cannot delete because <b>{leadContractLineItems.TotalRecords}</b> Lead Contract Line Items are using this Accounting Items for Accounting Item");

                    var leadContractLineItemTemplates = LeadContractLineItemTemplate.App.GetByAccountingItemID(typed.AccountingItemID, null);
                    if (leadContractLineItemTemplates?.TotalRecords > 0)
                        vrc += ValidationResult.Exception($"Cannot delete because <b>{leadContractLineItemTemplates.TotalRecords}</b> Lead Contract Line Item Templates are using this Accounting Items for Accounting Item");

                    var childAccountingItems = AccountingItem.App.GetByParentAccountingItemID(typed.AccountingItemID, null);
                    if (childAccountingItems?.TotalRecords > 0)
                        vrc += ValidationResult.Exception($"Cannot delete because <b>{childAccountingItems.TotalRecords}</b> AccountingItems are using this Accounting Items for as a parent");

                    // Loads the items that share this item's type, to check that the type keeps at
                    // least one item.
                    var AccountingItems = AccountingItem.App.GetByInvoiceLineItemType(typed.InvoiceLineItemType, null).PagedData;

                    // The item itself is excluded from the count; if it is the only item of its
                    // type, the count is 0 and the delete is refused.
                    if (AccountingItems.Where(x => x.AccountingItemID != typed.AccountingItemID).Count() < 1)
                        vrc.AddResult("InvoiceLineItemType", "There must always be at least one of each Invoice Line Item Type");

                    // Compared with true explicitly, because IsSystem is nullable; null does not
                    // block the delete.
                    if (typed.IsSystem == true)
                        vrc.AddResult("System", "Deleting System Types is not allowed");

                    if(typed.Default)
                        vrc.AddResult("Default", "Unable to delete the default");

                    // A confirmation message is added only when extra text exists and no error has
                    // been recorded.
                    if (!string.IsNullOrEmpty(extraDeleteMessageToAdd) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Message,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + extraDeleteMessageToAdd,
                        });

                    // Completing the scope commits; leaving the using block without Complete rolls
                    // the transaction back.
                    if (vrc.WasSuccessful)
                        tran.Complete();

                    return vrc;
                }
            }

        }
        #endregion

        #region Full Class

        /// <summary>
        /// Extends the stored record with resolved foreign-key titles and grid-only computed
        /// fields; search results come back as this type.
        /// </summary>
        [XmlType("AccountingItemFull", Namespace = @"https://www.sis-vendor.example/schemas/AccountingItemFull")]
        public class Full
            : AccountingItem, IExtend<AccountingItem, AccountingItem.Full>
        {

            #region Generated Variables
            #endregion Generated Variables
         
            #region Generated Constructors
            public Full()
            {
            }

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #endregion Generated Constructors

            #region Generated Properties
            #endregion Generated Properties
            #region Generated Resolved FK Properties

            /// <summary>
            /// Its name matches the display property declared in the ForeignKey attribute on
            /// ParentAccountingItemID.
            /// </summary>
            [DataField]
            [NiceName("Parent Accounting Item")]
            public System.String ParentAccountingItemTitle { get; set; }

            /// <summary>
            /// Its name matches the display property declared in the ForeignKey attribute on
            /// DefaultAccountingClassID.
            /// </summary>
            [DataField]
            [NiceName("Default Accounting Class")]
            public System.String DefaultAccountingClassTitle { get; set; }

            /// <summary>
            /// Not a data field; only GetForGrid fills it, through RecursiveTitleMaker, and the
            /// grid orders its rows by it.
            /// </summary>
            public String HierarchyTitle { get; set; }

            /// <summary>
            /// Display text for InvoiceLineItemType, filled by GetForGrid from the type pick list;
            /// it stays null when no pick list item matches.
            /// </summary>
            public string InvoiceLineItemNiceName { get; set; }

            #endregion Generated Resolved FK Properties
        }
        #endregion

        #region Enumerations
        #endregion Enumerations

        #region DynamicPropertyCapable
        #endregion DynamicPropertyCapable

        #region GENERATED EXTENSIONS

        #endregion


        /// <summary>
        /// Lists the items of one invoice line item type, each labelled with its hierarchy path and
        /// valued by its key as text.
        /// </summary>
        public class AccountingItemPickList : PickList
        {

            public override List<PickListItem> GetItems(object key)
            {
                var ParameterDictionary = key as ParameterDictionary;
                var Modifier = new QueryModifier();
                List<PickListItem> results = new List<PickListItem>();

                // The type is read under the key "LineItemType".
                var InvoiceLineItemType = ParameterDictionary.GetValueOr<string>("LineItemType");

                if (!string.IsNullOrEmpty(InvoiceLineItemType))
                {
                    Modifier.AddColumnFilter(new ColumnFilter("InvoiceLineItemType", "System.String", InvoiceLineItemType));
                    // Only items of the requested type are loaded, so titles are built from that
                    // set alone, and a parent of another type is not found when paths are built.
                    var FilteredItems = AccountingItem.App.Search(Modifier).PagedData;

                    foreach (var item in FilteredItems)
                    {
                        results.Add(new PickListItem(AccountingItem.App.RecursiveTitleMaker(item.AccountingItemID, item.ParentAccountingItemID, FilteredItems), item.AccountingItemID.ToString()));
                    }
                }
                else
                {
                    // With no type given, a single placeholder with a null value is returned.
                    results.Add(new PickListItem("Select a LineItemType", null));
                }

                // Sorting by path text places each child right after its parent, for example
                // "Parts" before "Parts:Bolts".
                List<PickListItem> ordered = results.OrderBy(x => x.Text).ToList();

                return ordered;
            }
            /// <summary>
            /// Indicates the class that this pick list operating on
            /// </summary>
            public override System.Type OperatingOnType
            {
                // The type is fixed, and the setter ignores any assigned value.
                get { return typeof(AccountingItem); }
                set { }
            }

            /// <summary>
            /// Indicates the lookup or search finder control for this given business object to be used
            /// in those pick list modes.  Truly, this is the class to use when making caches of the pick
            /// list items if the one pick list is used in both search and create/edit scenarios.
            /// </summary>
            public override System.Type FinderType { get { return typeof(AccountingItemView); } }

        }

    }
}
