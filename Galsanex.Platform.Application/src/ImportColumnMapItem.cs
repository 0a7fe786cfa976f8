/*
 * Defines the record for one import column map item: a row that belongs to an import column map
 * and pairs an incoming column name with a target column name, an optional transformation and an
 * order. Every database access here opens a fresh PlatformDataContext through GetDataContext or
 * the NewDataContext property. The nested App class queries items by their parent map, creates new
 * items with the parent already filled in, and joins item to map to import type to find the type's
 * code. Full adds the parent map's title for display. The picklist builds text/value pairs from
 * Full results, and CascadingDelete is attached to the class as a pre-delete check.
 */
namespace Galsanex.Platform.Application
{
    using System;
    using System.Xml.Serialization;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.Data;
    using System.Transactions;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Object for ImportColumnMapItem.  This is the implementation for the CRUD object, including any
    /// overrides and static methods.
    /// </summary>
    [ImportColumnMapItem.CascadingDelete]
    public partial class ImportColumnMapItem : GalsanexPlatformObject<ImportColumnMapItem, tw_ImportColumnMapItem>
    {
        #region Properties

        #region PrimaryKey Properties

        /// <summary>
        /// Key of the item, given a new unique identifier when a record is created; it is hidden
        /// and disabled so users never edit it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.UniqueID)]
        [IsRequired]
        [NiceName("Import Column Map Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid ImportColumnMapItemID { get; set; }

        #endregion

        #region Foreign Keys

        /// <summary>
        /// Parent map reference; the ForeignKey attribute pulls the map's Title into the
        /// ImportColumnMapTitle field of Full, and the picklist stores the map's ID.
        /// </summary>
        [PicklistField(PicklistName = typeof(ImportColumnMap.ImportColumnMapPickList), Mode = PicklistMode.Id)]
        [ForeignKey(typeof(ImportColumnMap), "Title", "ImportColumnMapTitle", "Import Column Map")]
        [IsRequired]
        [NiceName("Import Column Map")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid ImportColumnMapID { get; set; }

        #endregion

        #region Data Properties

        /// <summary>
        /// Required source column name, up to 1000 characters, starting as an empty string on new
        /// records.
        /// </summary>
        [IsRequired]
        [NiceName("Incoming Column Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public string IncomingColumnName { get; set; }

        /// <summary>
        /// Unlike ImportColumnMapID, this picklist runs in Name mode, so the chosen column's name
        /// is stored as text rather than an ID.
        /// </summary>
        [NiceName("Map To Column Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(ImportColumnNamesPickList), Mode = PicklistMode.Name)]
        public string MapToColumnName { get; set; }

        /// <summary>
        /// Optional transformation text, limited to 100 characters, empty on new records.
        /// </summary>
        [NiceName("Transformation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Transformation { get; set; }

        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        /// <summary>
        /// Set to the current time when a record is created and disabled in forms; Modified below
        /// gets the same default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get; set; }

        #endregion

        #endregion

        #region Constructors
      
        /// <summary>
        /// Constructor
        /// </summary>
        public ImportColumnMapItem()
            : base()
        {
        }

        /// <summary>
        /// Constructor taking a tw_ImportColumnMapItem
        /// </summary>
        /// <param name="obj">tw_ImportColumnMapItem object</param>
        public ImportColumnMapItem(tw_ImportColumnMapItem obj)
            : base(obj)
        {
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Both the instance and the static NewDataContext property go through this override to
        /// build the platform context from this object's connection string.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // overriding this is important because this is how we obtain our PlatformDataContext
            var dc = new PlatformDataContext(this.GetConnectionString());
            // CommandTimeout is in seconds, so a query may run for up to 36000 s, ten hours,
            // before it times out.
            dc.CommandTimeout = 36000;
            return dc;
        }

        /// <summary>
        /// Each read creates a new context through a throwaway instance, so the caller owns it and
        /// must dispose it, as GetImportTypeCodeFor does with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new ImportColumnMapItem().GetDataContext() as PlatformDataContext;
            }
        }

        #endregion

        #region Core Overrides
        
        /// <summary>
        /// Any call throws, so code that needs a system class ID cannot use this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type ImportColumnMapItem does not have its SystemClassId set!");
        }

        #region Security

        /// <summary>
        /// Name under which security checks look up permissions for this type.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "ImportColumnMapItem";
            }
        }

        #endregion

        #endregion

        #region Application Logic
        
        public partial class App : GalsanexCrudApplicationLogic<ImportColumnMapItem, tw_ImportColumnMapItem, ImportColumnMapItem.Full, System.Guid, ImportColumnMapItem.App>
        {
            /// <summary>
            /// A null modifier is replaced with an empty one; otherwise the filter is added to the
            /// caller's own modifier, which is changed by the call. The map ID is compared as its
            /// string form, for example a Guid of all 1s becomes
            /// "11111111-1111-1111-1111-111111111111".
            /// </summary>
            public static PagedResult<ImportColumnMapItem.Full> GetByImportColumnMapID(System.Guid ImportColumnMapID, QueryModifier modifier = null)
            {
                // ensure we aren't going to blow up
                modifier = modifier ?? new QueryModifier();

                // set our search
                modifier.AddColumnFilter(new ColumnFilter("ImportColumnMapID", "System.Guid", ImportColumnMapID.ToString()));                
                
                // finally call search
                return GalsanexCrudApplicationLogicBase<ImportColumnMapItem, tw_ImportColumnMapItem, ImportColumnMapItem.Full, ImportColumnMapItem.App>.Search(modifier);
            }

            /// <summary>
            /// Builds a default record through the base New, passing the parent map ID as a
            /// parameter so the new item is tied to that map.
            /// </summary>
            public static ImportColumnMapItem NewWithImportColumnMapID(System.Guid ImportColumnMapID)
            {
                ImportColumnMapItem defaultRecord = GalsanexCrudApplicationLogicBase<ImportColumnMapItem, tw_ImportColumnMapItem, ImportColumnMapItem.Full, ImportColumnMapItem.App>.New(new ParameterDictionary()
                .AddTo("ImportColumnMapID", ImportColumnMapID));
                return defaultRecord;
            }

            /// <summary>
            /// The code of the import type of the item's column map, or null when the item is unknown.
            /// </summary>
            public static string GetImportTypeCodeFor(Guid ImportColumnMapItemID)
            {
                // The context comes from NewDataContext and is disposed when the query ends.
                using (var ctx = NewDataContext)
                {
                    // Inner joins from item to map to import type; if any link is absent,
                    // including an unknown item ID, no row matches and FirstOrDefault returns
                    // null.
                    return (from i in ctx.tw_ImportColumnMapItems
                            join m in ctx.tw_ImportColumnMaps on i.ImportColumnMapID equals m.ImportColumnMapID
                            join t in ctx.tw_ImportTypes on m.ImportTypeID equals t.ImportTypeID
                            where i.ImportColumnMapItemID == ImportColumnMapItemID
                            select t.Code).FirstOrDefault();
                }
            }
        }

        #endregion

        #region SystemFilters
        public class SystemFilters
        {
        	public SystemFilters() {}

	    }
        #endregion

        #region Cascading Delete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(System.Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                // Anything other than an ImportColumnMapItem passes straight through with the
                // success result.
                var obj = to_delete as ImportColumnMapItem;
                if (obj == null)
                    return vrc;

                // The read-committed scope is completed only when the result is still successful;
                // otherwise disposing it without Complete rolls back its work.
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    var childDeleteMessage = "";

                    if (!string.IsNullOrEmpty(childDeleteMessage) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + childDeleteMessage });

                    if (vrc.WasSuccessful)
                        scope.Complete();

                    return vrc;
                }
            }
        }

        #endregion

        #region Full

        /// <summary>
        /// Full view of ImportColumnMapItem
        /// </summary>
        [XmlType("ImportColumnMapItemFull", Namespace = "https://www.vendor.example/schemas/ImportColumnMapItemFull")]
        public class Full : ImportColumnMapItem, IExtend<ImportColumnMapItem,ImportColumnMapItem.Full>
        {
			/// <summary> 
			/// FK link to ImportColumnMap
			/// </summary>
			[DataField]
			[NiceName("Import Column Map")]
			public string ImportColumnMapTitle { get; set; }

            /// <summary>
            /// Unlike ImportColumnMapTitle, this property has no DataField attribute.
            /// </summary>
            public string InputTypeCode { get; set; }

            #region Constructors

            public Full() : base() { }

            /// <summary>
            /// Applies an object
            /// </summary>
            /// <param name="obj"></param>
            public Full(object obj)
            {
                // Copies matching values from the given object onto this view.
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Constructor taking an object[] and applies it to the ListView
            /// </summary>
            /// <param name="args"></param>
            public Full(System.Object[] args)
            {
                // Fills the view from an argument array rather than a single object.
                ApplicationCommon.Apply(this, args);
            }

            #endregion
        }
        #endregion
        
        #region ImportColumnMapItemPickList

        public class ImportColumnMapItemPickList : PickList
        {
           /// <summary>
           /// Returns every matching item sorted by IncomingColumnName; a key that is not a
           /// ParameterDictionary, including null, is treated as an empty dictionary.
           /// </summary>
           public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "IncomingColumnName");
                PagedResult<ImportColumnMapItem.Full> paged_results = null;
                bool all_records = true;

                ParameterDictionary key_values = key as ParameterDictionary ?? new ParameterDictionary();

                // When the key holds an ImportColumnMapItemID, the search is narrowed to that ID
                // by its string form; a null value adds no search.
                if (key_values != null && key_values.ContainsKey("ImportColumnMapItemID"))
                {
                    Object oval_ImportColumnMapItemID = key_values["ImportColumnMapItemID"];                                  
                    if(oval_ImportColumnMapItemID != null) 
                        modifier.AddSearch("ImportColumnMapItemID", oval_ImportColumnMapItemID.ToString());
                }

                if(all_records) 
                    paged_results = GalsanexCrudApplicationLogicBase<ImportColumnMapItem, tw_ImportColumnMapItem, ImportColumnMapItem.Full, ImportColumnMapItem.App>.Search(modifier);

                // With no matches the list still has one entry, "None to display" with a null
                // value, so callers never receive an empty list.
                if (paged_results == null || paged_results.TotalRecords == 0)
                {
                    return new List<Common.Admin.Views.PickListItem>()
                    {new Common.Admin.Views.PickListItem("None to display", null)};
                }

                // Each entry shows the incoming column name and carries the item ID as a string.
                foreach (ImportColumnMapItem.Full p in paged_results)
                    items.Add(new PickListItem(Convert.ToString(p.IncomingColumnName), Convert.ToString(p.ImportColumnMapItemID)));                

                return items;
            }

           public override Type OperatingOnType
            {
                get { return typeof(ImportColumnMapItem); }
                set { }
            }

            public override Type FinderType
            {
                // Points lookups at the ImportColumnMapItemView for finding records.
                get { return typeof(Views.ImportColumnMapItemView); }
            }
        }

        #endregion
    }
}
