/*
 * Defines a metadata group item: one typed field on a custom form, with its key, type, optional
 * picklist, order and audit values, plus its data access, delete hook, extended view object and a
 * picklist of items. Each static method in App opens its own PlatformDataContext through
 * NewDataContext, starts from the inherited search_query and returns MetaDataGroupItem.Full
 * objects. Update is the main write path. It normalises the incoming change dictionary, covering
 * the type, picklist, additional text and a key unique within the group, and then hands it to the
 * generic CRUD Update. Full adds joined titles and per-render fields that are kept out of XML, and
 * MetaDataGroupItemPickList lists active items by Order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The CascadingDelete attribute names the nested CascadingDelete class declared near the end
    /// of this type.
    /// </summary>
    [OrderedTrait("MetaDataGroupID")]
    [GenerateOrder(new String[] { "MetaDataGroupItemID", "MetaDataGroupID", "Title", "Key", "Type", "PickListType", "Public", "IsRequired", "Order", "Active" })]
    [MetaDataGroupItem.CascadingDelete()]
    public class MetaDataGroupItem : GalsanexPlatformObject<MetaDataGroupItem, tw_MetaDataGroupItem>, IFilterable
    {
        /* Properties */
        #region public System.Guid MetaDataGroupItemID { get; set; }

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid_NewGuid)]
        [IsRequired()]
        [NiceName("Meta Data Group Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid MetaDataGroupItemID { get; set; }
        #endregion

        #region public System.Guid MetaDataGroupID { get; set; }

        // The foreign key to the owning group. It is also the scope inside which App.Update keeps
        // Key unique.
        [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Inline)]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
        [IsRequired()]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid MetaDataGroupID { get; set; }
        #endregion

        #region public string Title { get; set; }

        // Title is the source App.Update uses to build a Key when none is supplied.
        [IsRequired()]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }
        #endregion

        #region public string Key { get; set; }

        // Key is not required here. App.Update derives it from Title when it is empty and makes it
        // unique within its MetaDataGroupID, allowing the item's own row to match.
        [NiceName("Key")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(500)]
        [Searchable]
        [NewValue("")]
        public string Key { get; set; }
        #endregion

        #region public string Type { get; set; }

        // New items start as "string". App.Update may overwrite Type from LayoutType or
        // NonLayoutType, and GetValueTyped uses it to choose the conversion.
        [IsRequired()]
        [NiceName("Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [MetaDataTypePickList]
        [NewValue("string")]
        public string Type { get; set; }
        #endregion

        #region public string PickListType { get; set; }

        // Holds either a picklist GUID as text or a type name, as UsesDatabasePicklist tests.
        // App.Update clears it for any Type other than "string_radio" or "dropdown".
        [NiceName("Custom Drop-Down or Radio Button List")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(Picklist.PicklistPickList), Mode = PicklistMode.Inline, FinderType = typeof(PicklistView), FinderNewIgnore = "*", FinderEditReturnPropertyName = "PicklistID", FinderNewReturnPropertyName = "PicklistID", IgnoreOnRefresh = "*")]
        public string PickListType { get; set; }

        #endregion

        #region public bool IsRequired { get; set; }

        [NiceName("Is Required")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsRequired { get; set; }
        #endregion

        #region public int Order { get; set; }

        // Used as the default sort column by MetaDataGroupItemPickList.
        [IsRequired()]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }
        #endregion

        #region public bool Active { get; set; }

        // MetaDataGroupItemPickList only lists items with Active set to true.
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }
        #endregion

        #region public bool Public { get; set; }

        // Starts as false through NewValue, but App.ApplyAdditionalNewValues replaces it with the
        // client setting.
        [IsRequired()]
        [NiceName("Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span style=\"color:Red;\">Yes</span>", "No", "unknown")]
        [NewValue(false)]
        public bool Public { get; set; }
        #endregion

        #region public int Flex { get; set; }

        [NiceName("Flex Length")]
        [DataField]
        [DoNotEncode]
        [NewValue(1)]
        public int Flex { get; set; }
        #endregion

        #region public string AdditionalText { get; set; }

        // For "header" and "information" types, App.Update fills this from HeaderText or
        // InformationText in the change set.
        [NiceName("Additional Text")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string AdditionalText { get; set; }
        #endregion

        #region public System.DateTime Created { get; set; }

        [IsRequired()]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now_DB)]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime_NoSeconds)]
        public System.DateTime Created { get; set; }
        #endregion

        #region public System.Nullable<System.Guid> CreatedBy { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Nullable<System.Guid> CreatedBy { get; set; }
        #endregion

        #region public System.DateTime Modified { get; set; }

        [IsRequired()]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now_DB)]
        [DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime_NoSeconds)]
        public System.DateTime Modified { get; set; }
        #endregion

        #region public System.Nullable<System.Guid> ModifiedBy { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Nullable<System.Guid> ModifiedBy { get; set; }
        #endregion


        /* Constructors */
        #region public MetaDataGroupItem()

        public MetaDataGroupItem(): base() {}
        #endregion

        #region public MetaDataGroupItem(tw_MetaDataGroupItem obj):base(obj) {}

        // Wraps an existing table row. The base constructor takes the field values from obj.
        public MetaDataGroupItem(tw_MetaDataGroupItem obj) : base(obj) { }

        #endregion


        /* Methods */
        #region public override System.Data.Linq.DataContext GetDataContext()

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
            // hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        #endregion

        #region protected static PlatformDataContext NewDataContext { get; }

        // Each read builds a new context from a throwaway instance. Callers own it and dispose it
        // with using.
        protected static PlatformDataContext NewDataContext
        {
            get { return (new MetaDataGroupItem().GetDataContext()) as PlatformDataContext; }
        }
        #endregion

        #region public int GetFilterCount(Guid FilterIDOrFilterConditionID)

        // Explicit interface implementation: it counts the rows that match a stored filter or
        // filter condition, without paging them.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                // The same base query as Search, but without the picklist join, because only a
                // count is needed.
                var query = App.search_query(ctx, modifier);
                var count = query.Apply(ctx, modifier).Count();

                return count;
            }
        }
        #endregion

        #region public override int GetSystemClassId()

        // This type has no system class id; any caller asking for it gets an exception rather than
        // a number.
        public override int GetSystemClassId()
        {
            throw new Exception("The type MetaDataGroupItem does not have its SystemClassId set!");
        }
        #endregion

        #region public override string SecurableName { get; }

        public override string SecurableName {
            get { return "MetaDataGroupItem"; }
        }
        #endregion


        /// <summary>
        /// This class acts as the Data Access Layer (DAL) for MetaDataGroupItem classes.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<MetaDataGroupItem, tw_MetaDataGroupItem, MetaDataGroupItem.Full, Guid, MetaDataGroupItem.App>
        {
            #region public static PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)

            /// <summary>
            /// Adds the group filter to the caller's modifier, so a modifier that is passed in is
            /// changed and keeps that filter afterwards. A null modifier is replaced by a new one.
            /// </summary>
            public static PagedResult<Full> GetByMetaDataGroupID(Guid MetaDataGroupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("MetaDataGroupID", "System.Guid", MetaDataGroupID.ToString()));

                return Search(modifier);
            }
            #endregion


            #region public static MetaDataGroupItem NewWithMetaDataGroupID(Guid MetaDataGroupID) {}

            public static MetaDataGroupItem NewWithMetaDataGroupID(Guid MetaDataGroupID)
            {
                // Creates a new item through the inherited New with MetaDataGroupID preset, so the
                // other defaults still come from the NewValue attributes.
                var item = New(new ParameterDictionary().AddTo("MetaDataGroupID", MetaDataGroupID));
                return item;
            }
            #endregion

            #region public static MetaDataGroupItem ApplyAdditionalNewValues(MetaDataGroupItem item)

            public static MetaDataGroupItem ApplyAdditionalNewValues(MetaDataGroupItem item)
            {
                // Overrides the NewValue(false) default with the client setting. The same instance
                // is changed and returned.
                item.Public = ClientSettings.MetaDataItemDefaultToPublic.GetValue();
                return item;
            }
            #endregion


            #region public static Full Get(Guid MetaDataGroupID, string Key)

            /// <summary>
            /// Returns the first item in the group whose Key matches exactly, or null when there is
            /// none. Update uses it to detect duplicate keys.
            /// </summary>
            public static Full Get(Guid MetaDataGroupID, string Key)
            {
                using (var ctx = NewDataContext)
                {
                    // A null modifier means no filters, sorting or paging are applied before the
                    // Where.
                    var result = search_query(ctx, null)
                        .Where(x => x.MetaDataGroupID == MetaDataGroupID && x.Key == Key)
                        .FirstOrDefault();

                    return result;
                }
            }
            #endregion

            #region public static PagedResult<Full> Search(QueryModifier modifier = null)

            /// <summary>
            /// Left-joins the base query to tw_Picklists so that each result carries PickListTitle.
            /// The modifier's filters, sorting and paging are applied afterwards by Apply on the
            /// joined query.
            /// </summary>
            public static PagedResult<MetaDataGroupItem.Full> Search(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var search = search_query(ctx, modifier);

                    // The join compares PickListType with the picklist GUID as text, so only items
                    // whose PickListType holds a GUID string can pick up a title. Type-name
                    // picklists stay unmatched.
                    var sub_search = search.GroupJoin(ctx.tw_Picklists
                        , mdgi => mdgi.PickListType
                        , pl => pl.PicklistID.ToString()
                        , (mdgi, picklist) => new MetaDataGroupItem.Full(mdgi)
                        {
                            MetaDataGroupItemID = mdgi.MetaDataGroupItemID
                        ,
                            MetaDataGroupID = mdgi.MetaDataGroupID
                        ,
                            MetaDataGroupTitle = mdgi.MetaDataGroupTitle
                        ,
                            IsRequired = mdgi.IsRequired
                        ,
                            Key = mdgi.Key
                        ,
                            Order = mdgi.Order
                        ,
                            PickListType = mdgi.PickListType
                        ,
                            PickListTitle = picklist.FirstOrDefault().Title
                        ,
                            Title = mdgi.Title
                        ,
                            Type = mdgi.Type
                        ,
                            Active = mdgi.Active
                        ,
                            Flex = mdgi.Flex
                        ,
                            AdditionalText = mdgi.AdditionalText
                        });

                    // Apply runs inside the using block so the query executes before the context
                    // is disposed.
                    return sub_search.Apply(ctx, modifier);
                }
            }

            #endregion


            #region Additional Methods

            /// <summary>
            /// True only for a non-null item with a non-empty PickListType; this is the same test
            /// as Full.HasPicklistType but usable on the base type.
            /// </summary>
            public static bool HasPicklistType(MetaDataGroupItem item)
            {
                return item != null && string.IsNullOrEmpty(item.PickListType) == false;
            }

            #endregion


            #region public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)

            /// <summary>
            /// Rewrites Changes in a fixed order before saving. Type is chosen first, because the
            /// PickListType and AdditionalText steps depend on it. The Key is then generated and
            /// made unique before it reaches the base Update.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                /*User interface only deals with LayoutType and NonLayoutType. There is no Type field anymore*/
                var layout_type = Changes.GetValueOr("LayoutType", (string)null);
                // LayoutType wins when both are present. NonLayoutType is only read when
                // LayoutType is null or empty, and if both are empty any Type already in Changes
                // is kept.
                if (string.IsNullOrEmpty(layout_type) == false)
                {
                    Changes["Type"] = layout_type;
                }
                else
                {
                    var non_layout_type = Changes.GetValueOr("NonLayoutType", (string)null);

                    if (string.IsNullOrEmpty(non_layout_type) == false)
                    {
                        Changes["Type"] = non_layout_type;
                    }
                }

                // Read after the rewrite above, so it reflects LayoutType or NonLayoutType when
                // either was sent.
                var type = Changes.GetValueOr("Type", (string)null);
                // Only "string_radio" and "dropdown" keep a PickListType. Any other type clears
                // it, while an update whose Changes has no Type leaves PickListType untouched.
                if (type != null && type != "string_radio" && type != "dropdown")
                {
                    Changes["PickListType"] = null;
                }
                //move type dependent fields to AdditionalText
                if (type == "header") Changes["AdditionalText"] = Changes.GetValueOr("HeaderText", (string) null);
                else if (type == "information") Changes["AdditionalText"] = Changes.GetValueOr("InformationText", (string) null);

                //Create a key with the MetaDataGroupID + Title, or increment if one already exists:

                var metadatagroupid = Changes.GetValueOr<Guid?>("MetaDataGroupID", null);
                // An explicit non-empty Key in Changes skips generation but still goes through the
                // duplicate check below.
                var key = Changes.GetValueOr("Key", (string)null);
                if (string.IsNullOrEmpty(key))
                {
                    var title = Changes.GetValueOr("Title", (string)null);
                    
                    // With neither Key nor Title in Changes, no key is generated and the duplicate
                    // check is skipped.
                    if (string.IsNullOrEmpty(title) == false)
                    {
                        //createsafe key name.
                        key = TextHelper.MakeKeyName(title);
                        //condense underscores
                        key = TextHelper.CondenseUnderscores(key);
                        //remove trailing and leading underscores:
                        if (key.EndsWith("_")) key = key.Substring(0, key.Length - 1);
                        // Only one leading and one trailing underscore are removed here.
                        if (key.StartsWith("_")) key = key.Substring(1);
                        //store the key back in the Changes collection:
                        Changes["Key"] = key;

                    }
                }

                //Ensure that the Key isn't a duplicate in the MetaDataGroup:
                if (string.IsNullOrEmpty(key) == false && metadatagroupid.HasValue)
                {
                    //ok, check to see if this key exists in the MetaDataGroup
                    var done = false;
                    // Each pass does one database lookup. More than 100 lookups raise an exception
                    // instead of looping on.
                    int guard = 0;
                    // Example: key "name" is taken by another item, so there is no trailing number
                    // and it becomes "name1". If "name1" is also taken, the 1 is stripped and it
                    // becomes "name2", until a free key or this item's own row is found.
                    while (done == false)
                    {
                        var check_result = Get(metadatagroupid.Value, key);
                        // A match on this item's own row (same PrimaryKeyID) is not a conflict, so
                        // saving an item again keeps its key.
                        if (check_result != null && PrimaryKeyID != check_result.MetaDataGroupItemID)
                        {
                            //ok, we need to see if there is an existing number at the end:
                            var existing_number = key.GetTrailingNumber();
                            // The number's text length is stripped, so "field12" becomes "field"
                            // before adding 13.
                            if (existing_number != null)
                            {
                                //assert: We have a number, so strip it off:
                                key = key.Substring(0, key.Length - Convert.ToString(existing_number).Length);

                            }
                            //increment the trailing number by one, or start at 1 if there isn't one
                            var incrementer = (existing_number ?? 0) + 1;
                            key = key + incrementer;

                            //Continue:
                        }
                        else
                        {
                            //Make the change:
                            Changes["Key"] = key;
                            done = true;
                        }

                        guard++;

                        if (guard > 100)
                        {
                            throw new Exception("Something went wrong trying to calculate a new key, I went over 100 tries!!");
                        }
                    }
                }

                // Delegates to the generic CRUD Update with the rewritten Changes; its validation
                // results are returned unchanged.
                return GalsanexCrudApplicationLogic<MetaDataGroupItem, tw_MetaDataGroupItem, MetaDataGroupItem, Guid, MetaDataGroupItem.App>.Update(PrimaryKeyID, Changes);
            }

            #endregion

            #region public static bool UsesDatabasePicklist {}
            /// <summary>
            /// Tells apart the two forms of PickListType. A GUID string means a stored picklist.
            /// Otherwise the value must name a loadable type derived from PickList. Null, empty or
            /// unresolvable values return false.
            /// </summary>
            public static bool UsesDatabasePicklist(MetaDataGroupItem item)
            {
                try
                {
                    // new Guid throws for null or malformed text; that exception is what sends
                    // control to the type-name check.
                    var g = new Guid(item.PickListType);
                    return true;
                }
                catch
                {
                    try
                    {
                        // Type.GetType resolves assembly-qualified names, or names in the calling
                        // or core assembly; any other name yields null and so false.
                        var t = System.Type.GetType(item.PickListType);

                        if (t != null && t.IsSubclassOf(typeof(PickList))) return true;
                        return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }
            #endregion

            #region public static object GetValueTyped(MetaDataGroupItem.Full Item, object value)

            /// <summary>
            /// Converts a raw value to the CLR type implied by Item.Type. Unknown types fall back
            /// to string. Text that does not parse for "int", "decimal" or the date types throws a
            /// FormatException from Convert.
            /// </summary>
            public static object GetValueTyped(MetaDataGroupItem.Full Item, object value)
            {
                switch (Item.Type)
                {
                    case "bool":
                        // Convert.ToBoolean(null) gives false and Convert.ToInt32(null) gives 0,
                        // so a missing value becomes the type's default here.
                        return Convert.ToBoolean(value);
                    case "int":
                        return Convert.ToInt32(value);
                    case "decimal":
                        return Convert.ToDecimal(value);
                    case "datetime":
                    case "date":
                    case "time":
                        // The three kinds "datetime", "date" and "time" all become a DateTime, and
                        // a null value becomes DateTime.MinValue.
                        return Convert.ToDateTime(value);
                    case "string":
                    case "html":
                        return Convert.ToString(value);
                    default:
                        return Convert.ToString(value);
                }
            }
            #endregion
        }
        #region Filters

        // No system filters are defined for this type.
        public class SystemFilters
        {
            #region Constructors

            public SystemFilters()
            {
			
            }

            #endregion
        }

        #endregion

        #region Cascading Delete

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before an item is deleted. Objects that are not a MetaDataGroupItem pass with a
            /// success result.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var item = to_delete as MetaDataGroupItem;
                if (item == null) return result;

                // The read-committed transaction scope is completed only when the result is still
                // successful; otherwise disposing it rolls back work done inside it.
                using(var t = TransactionHelper.NewReadCommitted())
                {
                    string db_check_message = "";
                    if (String.IsNullOrEmpty(db_check_message) == false && result.WasSuccessful)
                        result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.CheckAndLetUserDecide, Message = "Are you sure you want to delete this record?<br/><br/>" + db_check_message });
                    //if everything worked, commit the transaction
                    if (result.WasSuccessful) t.Complete();
                    return result;
                }
            }
        }

        #endregion

        /*Full Container Object*/
        #region Full

        [XmlType("MetaDataGroupItemFull", Namespace = "https://www.vendor.example/schemas/MetaDataGroupItemFull")]
        public class Full : MetaDataGroupItem, IExtend<MetaDataGroupItem, MetaDataGroupItem.Full>
        {
            #region Constructors

            public Full() : base() {}
            /// <summary>
            /// Copies matching values from obj into the new Full. Search relies on this before
            /// setting its fields explicitly.
            /// </summary>
            public Full(object obj) : base()
            {
                ApplicationCommon.Apply(this, new object[] { obj });
            }

            public Full(object[] args) : base()
            {
                ApplicationCommon.Apply(this, args);
            }
            #endregion

            #region Properties

            #region public string MetaDataGroupTitle { get; set; }

            [DataField]
            [NiceName("Custom Form")]
            public string MetaDataGroupTitle { get; set; }
            #endregion

            #region public List<PickListItem> PickListItems { get; set; }

            /// <summary>
            /// The XmlIgnore properties below are render-time state, such as the loaded picklist
            /// items and the current value, and they are left out of XML serialisation.
            /// </summary>
            [XmlIgnore]
            public List<PickListItem> PickListItems { get; set; }
            #endregion

            #region public object Value { get; set; }

            /// <summary>
            /// Holds the field's current value, which GetValueTyped can convert according to Type.
            /// </summary>
            [XmlIgnore]
            public object Value { get; set; }
            #endregion

            [XmlIgnore]
            public bool IgnoreValue { get; set; }
            [XmlIgnore]
            public bool FormatElement { get; set; }
            [XmlIgnore]
            public bool IsTD { get; set; }
            /// <summary>
            /// Filled by App.Search from the joined picklist. It stays unset when PickListType does
            /// not match a picklist GUID.
            /// </summary>
            [XmlIgnore]
            public string PickListTitle { get; set; }

            [XmlIgnore]
            public bool ForceToJIT { get; set; }

            [XmlIgnore]
            public bool HasPicklistType
            {
                // The same test as App.HasPicklistType, computed from this instance.
                get { return !string.IsNullOrEmpty(PickListType); }
            }

            [XmlIgnore]
            public DataAwareChangeConfiguration DataAwareness { get; set; }

            [XmlIgnore]
            public string DynamicPickListPropertyName { get; set; }
            [XmlIgnore]
            public string HelpText { get; set; }
            [XmlIgnore]
            public string FullDisplay { get; set; }

            #endregion
        }
        #endregion



        /*Dynamic Picklists*/

        #region Dynamic PickLists

        public class MetaDataGroupItemPickList : Galsanex.Common.Admin.Views.PickList
        {
            /// <summary>
            /// Builds the list from every active item, sorted by Order, with the title as text and
            /// the item ID as value. An empty result gives the single entry "None to display" with
            /// a null value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var result = new List<PickListItem>();

                // The modifier is created inside the method, so the Active filter added below
                // never leaks into other calls.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Order");
                PagedResult<MetaDataGroupItem.Full> data = null;
                var invalid_key = true;

                if (invalid_key)
                {
                    modifier.AddColumnFilter(new ColumnFilter("Active", "System.Boolean", "true"));
                    data = MetaDataGroupItem.App.Search(modifier);
                }

                if (data == null || data.TotalRecords == 0)
                {
                    return new List<PickListItem>
                               {
                                   new PickListItem("None to display", null)
                               };
                }

                foreach (var mdgi in data)
                {
                    // Title is required, but a null Title here would throw when ToString is called
                    // on it.
                    result.Add(new PickListItem(mdgi.Title.ToString(), mdgi.MetaDataGroupItemID.ToString()));
                }

                return result;
            }

            /// <summary>
            /// The setter ignores assigned values, so OperatingOnType always reports
            /// MetaDataGroupItem.
            /// </summary>
            public override Type OperatingOnType 
            { 
                get { return typeof (MetaDataGroupItem); }
                set { } 
            }

            /// <summary>
            /// The finder view opened from this picklist is MetaDataGroupItemView.
            /// </summary>
            public override Type FinderType
            {
                get { return typeof(MetaDataGroupItemView); }
            }
        }
        #endregion
    }
}
