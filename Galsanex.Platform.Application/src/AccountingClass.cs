/*
 * AccountingClass maps the tw_AccountingClass table as a tree of accounting classes, where each
 * class may point to a parent and column behaviour comes from attributes. The nested App class
 * searches records for the sync tool, creates records in bulk with an integration event and
 * mappings, and lists records for a grid. It also rewrites TitleFull on update, all built around
 * RecursiveTitleMaker, which joins titles along the parent chain with colons. ApiResult and Full
 * extend the entity with mapping fields and display-only titles. CascadingDelete refuses deletion
 * while accounting items or invoice line items still reference a class, and the pick list offers
 * every class under its hierarchy title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Xml.Serialization;

using JalmeVo.Integrations.SDKs.QuickBooksOnline.Lib;

namespace Galsanex.Platform.Application
{
    #region AccountingClass Class (Data) Definition
    /// <summary>
    /// Registers the nested CascadingDelete class as this entity's delete handler, so its
    /// OnBeforeDelete check runs against each record before it is removed.
    /// </summary>
    [AccountingClass.CascadingDelete]
    public class AccountingClass : GalsanexPlatformObject<AccountingClass, tw_AccountingClass>
    {
        #region AccountingClass Properties (Columns)
                    /// <summary>
                    /// New records get a fresh Guid key; CreateWithMapping relies on this by
                    /// reading the key right after App.New() and restoring it after copying
                    /// properties.
                    /// </summary>
                    [PrimaryKey()]
            
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired()]
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Accounting Class")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Hidden()]
            [Disabled()]                        
            public Guid AccountingClassID {get; set;}
                    /// <summary>
                    /// A null parent marks a top-level class. RecursiveTitleMaker takes different
                    /// branches depending on it, and the ForeignKey attribute names
                    /// ParentAccountingClassTitle, which the Full class declares.
                    /// </summary>
                    [PicklistField(PicklistName = typeof(AccountingClassParentPickList), Mode = PicklistMode.DropDown)]
            [ForeignKey(typeof(AccountingClass), "Title", "ParentAccountingClassTitle", "Parent Accounting Class")]
            
            
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Parent Accounting Class")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]                        
            public Guid? ParentAccountingClassID {get; set;}
                    /// <summary>
                    /// Required and at most 100 characters. App.Update rejects colons here because
                    /// a colon separates levels in hierarchy titles.
                    /// </summary>
                    [IsRequired()]
            
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Title")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Searchable()]                        
            [StringLength(100)]
            [NewValue("")]
            public String Title {get; set;}
                    
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Description")]
            
            
            [DataField()]
            [DoNotEncode()]
            [Searchable()]                        
            [StringLength(1000)]
            [NewValue("")]
            public String Description {get; set;}
                    /// <summary>
                    /// New records start active, and the BoolDisplay attribute supplies the HTML
                    /// labels used for true and false.
                    /// </summary>
                    [IsRequired()]
            
            [NewValue(true)]
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Active")]
            
            
            [DataField()]
            [DoNotEncode()]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]                        
            public Boolean Active {get; set;}
                    /// <summary>
                    /// Defaults to the current time when a record is created and is shown disabled,
                    /// so the form does not edit it.
                    /// </summary>
                    [IsRequired()]
            
            [NewValue(NewValue.SpecialValue.Now)]
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Created")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]                        
            public DateTime Created {get; set;}
                    
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Created By")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]                        
            public Guid? CreatedBy {get; set;}
                    [IsRequired()]
            
            [NewValue(NewValue.SpecialValue.Now)]
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Modified")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]                        
            public DateTime Modified {get; set;}
                    
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Modified By")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Disabled()]                        
            public Guid? ModifiedBy {get; set;}
                    /// <summary>
                    /// App.Update first sets this to the new Title, then overwrites it with the
                    /// colon-joined path from RecursiveTitleMaker, such as "Sales:East".
                    /// </summary>
                    [IsRequired()]
            
                        
            [Galsanex.Common.Admin.Views.NiceName(@"Title Full")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Searchable()]                        
            [StringLength(500)]
            [NewValue("")]
            public String TitleFull {get; set;}
                    
                        
            /// <summary>
            /// MappingParentTitleFull prefers this value over TitleFull and Title;
            /// CreateFromQuickBooksOnline fills it with the external title.
            /// </summary>
            [Galsanex.Common.Admin.Views.NiceName(@"Accounting Title")]
            
            [Sortable()]
            [DataField()]
            [DoNotEncode()]
            [Searchable()]                        
            [StringLength(500)]
            [NewValue("")]
            public String AccountingTitle {get; set;}
                #endregion
        
        #region AccountingClass Constructors
        public AccountingClass()
            : base()
        {}

        public AccountingClass(tw_AccountingClass obj)
            : base(obj)
        { }


        #endregion
		
        public override System.Data.Linq.DataContext GetDataContext()
    	{
        	// Each call builds a new context; CommandTimeout is in seconds, so 36000 allows a
        	// query to run for up to ten hours.
        	return new PlatformDataContext( base.GetConnectionString() ) { CommandTimeout = 36000 };
		}

        /// <summary>
        /// Every read of this property returns a new context, so each caller must dispose it, as
        /// the using blocks in App do.
        /// </summary>
        protected static PlatformDataContext NewDataContext 
        {
            get { return new AccountingClass().GetDataContext() as PlatformDataContext; }
        }
        
        /// <summary>
        /// This id is passed to the IntegrationMapping calls and returned by
        /// ApiResult.MappingParentSystemClassID, so mappings for this entity are stored under it.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 204;
        }
        #region DataPermissions
        // this is what allows us to specfic the granular permissions needed to run 
        // an action on a particular object (e.g. applicants might be able to view 
        // other students, but not any of their delicate personal information)
        public override string SecurableName
        {
            // The permission checks for actions on this entity look up this name.
            get { return "AccountingClass"; }
        }

        #endregion
        #region ApiResult
        /// <summary>
        /// Adds the mapping and sync fields that SearchApi fills through
        /// IntegrationMapping.App.FillApiMappings and that CreateWithMapping reads when it writes
        /// mappings.
        /// </summary>
        public class ApiResult : AccountingClass, IApiResultBase
        {
            public ApiResult() : base() {}
            public ApiResult(Object obj) { ApplicationCommon.Apply(this, obj); }
            public ApiResult(Object[] args) { ApplicationCommon.Apply(this, args); }

            public string IntegrationCode { get; set; }
            public string MappingSyncStatus { get; set; }
            public bool HasAtLeastOneSyncLog { get; set; }
            public string MappingExternalKey { get; set; }
            public string MappingExternalValue { get; set; }
            public string MappingExternalTitle { get; set; }
            public int? MappingExternalType { get; set; }
            /// <summary>
            /// An alias for the primary key, so setting MappingParentID also changes
            /// AccountingClassID.
            /// </summary>
            public Guid MappingParentID { get { return AccountingClassID; } set { AccountingClassID = value; } }

            public int MappingParentSystemClassID { get { return base.GetSystemClassId(); } }
            /// <summary>
            /// Falls back to TitleFull when Title is empty: for example, Title "" with TitleFull
            /// "Sales:East" gives "Sales:East".
            /// </summary>
            public string MappingParentTitle { get { return String.IsNullOrEmpty(Title) ? TitleFull : Title; } }
            /// <summary>
            /// Tries AccountingTitle, then TitleFull, then Title, taking the first non-empty value;
            /// with AccountingTitle empty, TitleFull "A:B" and Title "B", the result is "A:B".
            /// </summary>
            public string MappingParentTitleFull { get { return !String.IsNullOrEmpty(AccountingTitle) ? AccountingTitle : !String.IsNullOrEmpty(TitleFull) ? TitleFull : Title; } }
            public string MappingExternalTimestamp { get; set; }
            public int? MappingExternalTimestampType { get; set; }
            public bool MappingDisableSync { get; set; }
            public string MappingLogNote { get; set; }
            public bool MappingAllSynced { get; set; }
            public string MappingSyncMessage { get; set; }
        }
        #endregion
        #region App Logic
        /// <summary>
        /// Builds on the generic CRUD logic, replacing Update so TitleFull is kept in step with the
        /// hierarchy.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<AccountingClass, tw_AccountingClass, Full, Guid, App>
        {
            /// <summary>
            /// The AccountingClass records for the sync tool: each with its mapping for the integration code, then
            /// filtered by the synched/changed flags.
            /// </summary>
            public static PagedResult<ApiResult> SearchApi(QueryModifier modifier, string IntegrationCode, bool? IncludeSynched, bool? ShowOnlyChanged)
            {
                List<ApiResult> results;
                // The query is turned into a list inside the using block, so all rows are read
                // before the context is disposed, and mapping and filtering then run in memory.
                using (var ctx = NewDataContext)
                    results = search_query(ctx, modifier).ToList().Select(x => new ApiResult(x)).ToList();
                IntegrationMapping.App.FillApiMappings(results, new AccountingClass().GetSystemClassId(), IntegrationCode);
                // Filtering by sync state runs after the mappings are filled, because the flags it
                // tests come from those mappings; TotalRecords is therefore the count after
                // filtering.
                results = results.AsQueryable().ApplyBasics(IncludeSynched, ShowOnlyChanged).ToList();
                return new PagedResult<ApiResult> { PagedData = results, TotalRecords = results.Count };
            }
            /// <summary>
            /// Each external item becomes an active ApiResult whose external key name is "RefID"
            /// and whose Title, AccountingTitle and mapping title all take the external title.
            /// </summary>
            public static ValidationResultCollection CreateFromQuickBooksOnline(List<QBOAccountingClass> Items)
            {
                var Validation = ValidationResultCollection.Success;

                var apiFriendlyItems = new List<ApiResult>();

                foreach(var item in Items)
                {
                    apiFriendlyItems.Add(new ApiResult()
                    {
                        AccountingTitle = item.QbExternalTitle,
                        Active = true,
                        Description = item.QbExternalDescription,
                        IntegrationCode = "QUICKBOOKS_ONLINE",
                        MappingExternalKey = "RefID",
                        MappingExternalTitle = item.QbExternalTitle,
                        MappingExternalValue = item.QbExternalValue,
                        Title = item.QbExternalTitle,
                        TitleFull = item.QbExternalTitleFull
                    });
                }

                // The empty version string becomes the placeholder text inside CreateWithMapping,
                // and the IP address comes from the current request through PermissionHelper.
                return CreateWithMapping(apiFriendlyItems, "QUICKBOOKS_ONLINE", "Created using JalmeVo", "App", "Galsanex.Platform.Admin", "", PermissionHelper.CurrentUserIPAddress);
            }

            /// <summary>
            /// Records one integration event, then saves each item as a new record and writes its
            /// mapping under that event; the event is marked failed if anything fails.
            /// </summary>
            public static ValidationResultCollection CreateWithMapping(List<ApiResult> NewItems, string IntegrationCode, string EventNote, string OccurredVia, string OccurredViaNamespace, string OccurredViaVersion, string IPAddress)
            {
                var Validation = ValidationResultCollection.Success;
                
                var Event = IntegrationEvent.App.New();
                Event.OccurredAt = DateTime.UtcNow;
                Event.Action = "JalmeVo Record Changed";
                // Validation is still a fresh success here, so the event starts as succeeded; the
                // block near the end rewrites the status if a later step fails.
                Event.Status = Validation.WasSuccessful ? "Event Succeeded" : "Event Failed";
                Event.StatusLog = Validation.WasSuccessful ? "" : Validation.MakeNiceException().Message;
                Event.Notes = EventNote;            
                
                var user = User.App.GetLoggedIn();
                // Formats as "Unknown (JalmeVo)" when no user is logged in.
                Event.Username = String.Format("{0} (JalmeVo)", user != null ? user.UserName : "Unknown");
                // Empty OccurredVia and OccurredViaNamespace values are stored as "Unknown" rather
                // than left blank.
                Event.OccurredVia = (String.IsNullOrEmpty(OccurredVia) ? "Unknown" : OccurredVia);
                Event.OccurredViaNamespace = (String.IsNullOrEmpty(OccurredViaNamespace) ? "Unknown" : OccurredViaNamespace);
                Event.OccurredViaVersion = (String.IsNullOrEmpty(OccurredViaVersion) ? "Unkown" : OccurredViaVersion);
                Event.IPAddress = IPAddress;
                Event.IsRollback = false;

                // A null list saves nothing at this point; the failure block below then stores the
                // event with a failed status.
                if (NewItems == null) { Validation.AddResult("", "Provide some Accounting Items to Add"); }

                else
                {
                    // The event is saved before any item so that its IntegrationEventID exists
                    // when the mappings refer to it.
                    Validation += IntegrationEvent.App.Update(Event);
                    
                    foreach(var newItem in NewItems)
                    {
                        // After the first failure every remaining item is skipped; items saved
                        // before it are not undone by this method.
                        if (Validation.WasSuccessful == false) { continue; }
                    
                        var item = AccountingClass.App.New();
                        // The generated key is captured and written back after the copy, so a key
                        // carried by newItem cannot replace it.
                        var id = item.AccountingClassID;
                        item.CopyPropertiesIfNotExist(newItem);
                        item.AccountingClassID = id;

                        Validation += AccountingClass.App.Update(item);

                        // A mapping is written only for an item whose record was saved, because it
                        // points at the new AccountingClassID.
                        if (Validation.WasSuccessful)
                        {
                            Validation += IntegrationMapping.App.UpdateMapping(
                                item.AccountingClassID,
                                item.GetSystemClassId(),
                                IntegrationCode,
                                Event.IntegrationEventID,
                                newItem.MappingLogNote,
                                newItem.MappingExternalKey,
                                newItem.MappingExternalValue,
                                newItem.MappingExternalTitle,
                                newItem.MappingExternalType,
                                newItem.MappingExternalTimestamp,
                                newItem.MappingExternalTimestampType,
                                newItem.MappingDisableSync,
                                newItem.MappingSyncStatus);
                        }
                    }
                }

                // Records the failure on the already created event, replacing the succeeded status
                // set at the start.
                if (Validation.WasSuccessful == false)
                {
                    Event.Status = "Event Failed";
                    Event.StatusLog = Validation.MakeNiceException().Message;
                    IntegrationEvent.App.Update(Event);
                }

                return Validation;
            }

            /// <summary>
            /// Builds a colon-joined title from the root down to ChildID, using ParentID as the
            /// child's parent instead of the stored value. If no class in the list is top level, it
            /// returns the child's own Title. Example with A (root), B under A and C under B: for
            /// C, the parent B has its own parent, so it recurses for B; B's parent A is top level,
            /// giving "A:B"; the result is "A:B:C". ChildID must be in AllClasses, because the
            /// child record is dereferenced.
            /// </summary>
            public static string RecursiveTitleMaker(Guid ChildID, Guid? ParentID, List<Full> AllClasses)
            {
                if (AllClasses.Where(x => !x.ParentAccountingClassID.HasValue).Count() == 0)
                    return AllClasses.Where(x => x.AccountingClassID == ChildID).Select(x => x.Title).FirstOrDefault();
                else 
                {
                    var Parent = AllClasses.Where(x => x.AccountingClassID == ChildID).FirstOrDefault();
                    var TopLevel = AllClasses.Where(x => x.AccountingClassID == ParentID).FirstOrDefault();

                    if (TopLevel != null && TopLevel.ParentAccountingClassID != null)
                        return String.Format("{0}:{1}", RecursiveTitleMaker(TopLevel.AccountingClassID, TopLevel.ParentAccountingClassID, AllClasses), Parent.Title);
                    else if (Parent.ParentAccountingClassID != null && TopLevel != null)
                        return String.Format("{0}:{1}", TopLevel.Title, Parent.Title);
                    else
                        return Parent.Title;
                }
            }

            public static PagedResult<Full> GetForGrid(QueryModifier Modifier)
            {
                // Two lists are read from one context: the full list resolves parents that the
                // modifier filters out, and the filtered list is what gets returned.
                using (var ctx = NewDataContext)
                {
                    // A null modifier is replaced by an empty one, so the grid then shows every
                    // record.
                    Modifier = Modifier ?? new QueryModifier();

                    var query = search_query(ctx);

                    var before = query.ToList();
                    var after = query.Apply(ctx, Modifier).ToList();

                    // HierarchyTitle is computed against the unfiltered list, so a row whose
                    // parent is outside the page still gets its full path.
                    foreach (var row in after) { row.HierarchyTitle = RecursiveTitleMaker(row.AccountingClassID, row.ParentAccountingClassID, before); }

                    // Sorts by hierarchy title, so children follow their parents, then wraps the
                    // sorted rows into a PagedResult.
                    return after.OrderBy(x => x.HierarchyTitle).AsQueryable().Apply(ctx, null);
                }
            }

            /// <summary>
            /// Hides the generic Update so that a title change is validated and TitleFull is
            /// recomputed; the record is saved twice, once with the raw changes and once with the
            /// computed path.
            /// </summary>
            public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var Validation = ValidationResultCollection.Success;

                if (Changes.ContainsKey("Title"))
                {
                    var UpdatedTitle = Changes.GetValueOr<string>("Title", null);

                    // A colon would be read as a level separator by RecursiveTitleMaker, so such
                    // titles are rejected before anything is saved.
                    if (UpdatedTitle.Contains(":"))
                        Validation.AddResult("Title", "Colons (:) are not allowed in Accounting Item class titles");

                    // Until the path is computed, TitleFull is set to the plain title, so the
                    // first save already changes it.
                    Changes["TitleFull"] = UpdatedTitle;
                }

                if(Validation.WasSuccessful) { Validation += GalsanexCrudApplicationLogic<AccountingClass, tw_AccountingClass, Full, Guid, App>.Update(PrimaryKeyID, Changes); }

                if(Validation.WasSuccessful)
                {
                    var Search = new QueryModifier();
                    // All classes are read after the first save, so the new Title and parent are
                    // included when the path is built.
                    var AllClasses = GalsanexCrudApplicationLogicBase<AccountingClass, tw_AccountingClass, Full, AccountingClass.App>.Search().ToList();
                    // The parent comes from Changes when the caller is moving the class; otherwise
                    // it is the stored ParentAccountingClassID of this record.
                    var ID = RecursiveTitleMaker(PrimaryKeyID, Changes.ContainsKey("ParentAccountingClassID") ? Changes.GetValueOr<Guid?>("ParentAccountingClassID", null) : AllClasses.Where(x => x.AccountingClassID == PrimaryKeyID).Select(x => x.ParentAccountingClassID).FirstOrDefault(), AllClasses);

                    Changes["TitleFull"] = ID;

                    // Saves the same Changes again, now with TitleFull holding the computed path.
                    Validation += GalsanexCrudApplicationLogic<AccountingClass, tw_AccountingClass, Full, Guid, App>.Update(PrimaryKeyID, Changes);
                }

                return Validation;
            }
        }
        #endregion
        #region System Filters

        public class SystemFilters
        {
        
            public SystemFilters()
            {}
        }

        #endregion
        #region CascadingDelete
        /// <summary>
        /// Runs before an AccountingClass is deleted and returns failures that block the delete
        /// while other records still use the class.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var Validation = ValidationResultCollection.Success;

                // Objects of any other type pass through with a success result, so the delete can
                // go ahead.
                var ac_to_del = to_delete as AccountingClass;

                if(ac_to_del == null)
                    return Validation;

                // Both checks run inside a read-committed transaction scope, which is completed
                // only when no blocking result was added.
                using(var tx = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    var ConfirmMessage = "";

                    var AccountingItems = AccountingItem.App.GetByDefaultAccountingClassID(ac_to_del.AccountingClassID, null);
                    // Any default-class use blocks the delete; for example, three accounting items
                    // produce a message naming 3.
                    if (AccountingItems?.TotalRecords > 0)
                        Validation += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Accounting Items are using this Accounting Classes for Default Accounting Class", AccountingItems.TotalRecords));
                    
                    var InvoiceLineItems = InvoiceLineItem.App.GetByAccountingClassID(ac_to_del.AccountingClassID, null);
                    // Invoice line items are checked the same way, and both messages can appear
                    // together.
                    if (InvoiceLineItems?.TotalRecords > 0)
                        Validation += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Invoice Line Items are using this Accounting Classes for Accounting Class", InvoiceLineItems.TotalRecords));

                    if (!String.IsNullOrEmpty(ConfirmMessage) && Validation.WasSuccessful)
                        Validation.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage });

                    if(Validation.WasSuccessful)
                        tx.Complete();

                    return Validation;
                }
            }
        }
        #endregion
        #region Full
        /// <summary>
        /// Serialized under the XML type name AccountingClassFull, so it does not clash with the
        /// base entity's name.
        /// </summary>
        [XmlType("AccountingClassFull", Namespace = "https://www.sis-platform.example/schemas/AccountingClassFull")]
        #region FullUpdateMethod
        public class Full : AccountingClass, IExtend<AccountingClass, Full>
        {
            #region Full Constructors
            public Full() :base() {}
            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            #endregion
        #endregion	

            #region Full Extended Properties	
            /// <summary>
            /// This name matches the one given by the ForeignKey attribute on
            /// ParentAccountingClassID for the parent's title.
            /// </summary>
            [DataField()]
            [Galsanex.Common.Admin.Views.NiceName(@"Parent Accounting Class")]
            public string ParentAccountingClassTitle { get; set; }
            /// <summary>
            /// Not a data field; GetForGrid sets it in memory from RecursiveTitleMaker, and
            /// elsewhere it stays null.
            /// </summary>
            public string HierarchyTitle { get; set; }
            // see method for population!

            #endregion		
        }
        #endregion

        #region AccountingClassPickList
        public class AccountingClassPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();       

                var search = key as ParameterDictionary;                
                // Loads every class so that RecursiveTitleMaker can resolve each parent chain for
                // the labels.
                List<AccountingClass.Full> classes = GalsanexCrudApplicationLogicBase<
                    AccountingClass, tw_AccountingClass, AccountingClass.Full, AccountingClass.App>.Search().PagedData;

                foreach (var obj in classes)
                {
                    // call down to the list method 
                    items.Add(
                        new PickListItem( AccountingClass.App.RecursiveTitleMaker(obj.AccountingClassID, obj.ParentAccountingClassID, classes), obj.AccountingClassID.ToString() )
                    );
                }

                // With no classes, a single "No Classes Found" option with a null value is
                // returned, so the list is never empty.
                if (items.Count == 0) items.Add(new PickListItem("No Classes Found", null));

                // Sorting by label places each child directly after its parent, because every
                // label starts with its parent's path.
                var Sorted = items.OrderBy(x => x.Text).ToList();

                return Sorted;
            }

            #region PickList Overrides

            /// <summary>
            /// The setter ignores any value, so the picklist always works on AccountingClass.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(AccountingClass); } set { } }

            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.AccountingClassView); }
            }
            

            #endregion
        }
        #endregion
    }
    #endregion
}
