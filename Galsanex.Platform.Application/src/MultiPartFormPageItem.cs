/*
 * Models one item (widget) on a multi-page form page and bundles its data access, application
 * logic, validation, delete handling, an extended Full view and a picklist. App.Search runs the
 * base query, applies the query modifier, then fills each result's MPFBaseTitle from MPFHelper's
 * type list; GetByMultiPartFormPageID narrows Search to one page. UpdateWithFields saves the item
 * and then upserts one MultiPartFormPageItemData row per design field of the chosen widget type,
 * all inside one read-committed transaction. Validates uses GetByMultiPartFormPageID to allow one
 * upload-type item per page, and CascadingDelete warns about or removes item data and reports
 * existing instance data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Security.AccessControl;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [MultiPartFormPageItem.Validates]
    [OrderedTrait(OrderPerParentPropertyName = "MultiPartFormPageID")]
    [MultiPartFormPageItem.CascadingDelete]
    public partial class MultiPartFormPageItem : GalsanexPlatformObject<MultiPartFormPageItem, tw_MultiPartFormPageItem>
    {
        #region Properties

        /// <summary>
        /// Primary Key
        /// </summary>
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Multi-Page Form Page Item (Widget)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PrimaryKey]
        [Hidden]
        [Disabled]
		public Guid MultiPartFormPageItemID { get; set; }

        /// <summary>
        /// Parent page of this item; the class-level OrderedTrait names this property, so Order is
        /// kept per page rather than across all items.
        /// </summary>
        [ForeignKey(typeof(MultiPartFormPage), "Title", "MultiPartFormPageTitle", "Multi-Page Form Page")]
        [PicklistField(PicklistName = typeof(MultiPartFormPage.MultiPartFormPagePickList), Mode = PicklistMode.Finder)]
        [IsRequired]
        [NiceName("Multi-Page Form Page")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid MultiPartFormPageID { get; set; }

        /// <summary>
        /// Widget type key, matched against MPFHelper's type list to resolve the display title, the
        /// design field names used by UpdateWithFields and the upload-type check in Validates.
        /// </summary>
        [PicklistField(PicklistName = typeof(MPFBasePickList), Mode = PicklistMode.Finder)]
        [IsRequired]
        [NiceName("Page Item (Widget)", @"This is where you select the item (i.e., widget) you want to add to the current MPF page. Here are some examples:<ul><li>Selecting <strong>Custom Form</strong> adds a custom form to the current MPF page. The custom form will contain fields that users can fill out while they are completing the current MPF page.</li><li>Selecting <strong>Upload Document</strong> adds a field to the MPF page where users can upload a document such as a PDF, Word document, or even a picture.</li><li>Selecting <strong></strong>.</li><li>Selecting <strong>Fee</strong> adds a specified fee (along with optional text explaining the reason for the fee) to the MPF that users must pay in order to complete the MPF.</li><li>Selecting <strong>Agree To</strong> adds a field to the current MPF page that asks users to <em>agree</em> or <em>not agree</em> to a specified condition.</li></ul>")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid MPFBaseID { get; set; }
    
        /// <summary>
        /// New records start as an empty string; the stored value is limited to 100 characters.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100), NewValue("")]
        public String Title { get; set; }

        [IsRequired]
        [NiceName("Is Required")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public Boolean IsRequired { get; set; }
    
        /// <summary>
        /// Position within the page; GetForMultiPartForm sorts by the page's Order first and this
        /// value second.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public Int32 Order { get; set; }
    
        /// <summary>
        /// Set to the current time when a new record is created, like Modified below.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
    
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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
    
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
    
        #endregion


        #region Constructor

        /// <summary>
        /// The parameterless form is what NewDataContext builds just to reach GetDataContext.
        /// </summary>
        public MultiPartFormPageItem()
        {
            // do nothing
        }

        /// <summary>
        /// Wraps an existing table row; the base constructor maps its columns onto these
        /// properties.
        /// </summary>
        public MultiPartFormPageItem(tw_MultiPartFormPageItem obj)
            : base(obj)
        {
            // do nothing
        }
        #endregion

        #region Methods

        public override DataContext GetDataContext()
        {
            // LINQ to SQL reads CommandTimeout in seconds, so 36000 allows a single command to run
            // up to ten hours.
            var db = new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
            return db;
        }

        /// <summary>
        /// Builds a new context on every read, so each caller owns the instance and must dispose
        /// it, as Search and GetForMultiPartForm do with using blocks.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new MultiPartFormPageItem().GetDataContext() as PlatformDataContext;
            }
        }



        #region SystemClass Retrieval Methods

        public override int GetSystemClassId()
        {
            return 6501;
        }

        #endregion


        /// <summary>
        /// Name under which security checks look up this type.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "MultiPartFormPageItem";
            }
        }

        #endregion

        #region Embedded ApplicationLogic Class

        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormPageItem, tw_MultiPartFormPageItem, Full, Guid, App>
        {
            /// <summary>
            /// PropertyName stored on MultiPartFormInstanceData rows to record whether a form
            /// instance has completed a page item; its TextValue holds "True" or "False".
            /// </summary>
            public const string _CompletedPageMarker = "____PAGE_IS_COMPLETE";

            /// <summary>
            /// The column filter is added to the caller's modifier object, so a modifier reused
            /// across calls keeps every filter added before.
            /// </summary>
            public static PagedResult<Full> GetByMultiPartFormPageID(Guid MultiPartFormPageID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("MultiPartFormPageID", "System.Guid", MultiPartFormPageID.ToString()));
                return Search(modifier);
            }

            public static MultiPartFormPageItem NewWithMultiPartFormPageID(Guid MultiPartFormPageID)
            {
                // The parameter dictionary presets MultiPartFormPageID on the new, unsaved record.
                var i = New(new ParameterDictionary().AddTo("MultiPartFormPageID", MultiPartFormPageID));
                return i;
            }

            /// <summary>
            /// Titles are resolved in memory after paging, so only the rows on the returned page
            /// receive MPFBaseTitle; an ID missing from the type list leaves it null through
            /// FirstOrDefault.
            /// </summary>
            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                using (PlatformDataContext db = NewDataContext)
                {
                    // Fetched once per call so the per-row lookup below does not query the type
                    // list again for each result.
                    var allTypes = MPFHelper.GetAllTypes();
                    var items = search_query(db, modifier);
                    var r = items.Apply(db, modifier);
                    foreach (Full res in r)
                    {
                        res.MPFBaseTitle = allTypes.Where(x => x.MPFBaseID == res.MPFBaseID).Select(x => x.Title).FirstOrDefault();
                    }
                    return r;
                }
            }

            /// <summary>
            /// Returns every item across all pages of one form, unpaged; for example items on page
            /// order 1 with Order 2 and 1 and one on page order 2 come back as (1,1), (1,2), (2,1).
            /// </summary>
            public static List<Full> GetForMultiPartForm(Guid MultiPartFormID)
            {
                using (PlatformDataContext db = NewDataContext)
                {
                    var items = from i in db.tw_MultiPartFormPageItems
                                where i.tw_MultiPartFormPage.MultiPartFormID == MultiPartFormID
                                select new Full(i)
                                {
                                    // PageOrder is not a table column of the item, so it is taken
                                    // from the joined page here for the sort below.
                                    Order = i.Order,
                                    PageOrder = i.tw_MultiPartFormPage.Order,
                                };
                    // ToList runs the query before the using block disposes the context.
                    return items.OrderBy(x => x.PageOrder).ThenBy(x => x.Order).ToList();
                }
            }


            /// <summary>
            /// Keeps at most one marker row per instance and item: a missing row is created with
            /// the new value, an existing row is written only when its text differs, and an
            /// unchanged value returns Success without any write.
            /// </summary>
            public static ValidationResultCollection MarkAsCompleted(Guid MultiPartFormInstanceID, Guid MultiPartFormPageItemID, bool MakeItIncompleteInstead)
            {
                var data = MultiPartFormInstanceData.App.GetFor(MultiPartFormInstanceID, MultiPartFormPageItemID, _CompletedPageMarker);
                if (data == null)
                {
                    data = MultiPartFormInstanceData.App.NewWithMultiPartFormInstanceID(MultiPartFormInstanceID);
                    data.MultiPartFormPageItemID = MultiPartFormPageItemID;
                    data.PropertyName = _CompletedPageMarker;
                    // MakeItIncompleteInstead true stores "False", otherwise "True", using the
                    // Boolean ToString form.
                    data.TextValue = MakeItIncompleteInstead ? false.ToString() : true.ToString();
                    return MultiPartFormInstanceData.App.Update(data);
                }
                var NewVal = MakeItIncompleteInstead ? false.ToString() : true.ToString();
                if (data.TextValue != NewVal)
                {
                    data.TextValue = NewVal;
                    return MultiPartFormInstanceData.App.Update(data);
                }
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Design data is written only when the item update succeeds, MetaFields is present and
            /// Changes carries a non-null MPFBaseID; an update that leaves out MPFBaseID saves the
            /// item alone.
            /// </summary>
            public static ValidationResultCollection UpdateWithFields(Guid MultiPartFormPageItemID, ParameterDictionary Changes, ParameterDictionary MetaFields)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var r = Update(MultiPartFormPageItemID, Changes);

                    ParameterDictionary designFields = null;
                    // A nested "DesignFields" dictionary, when present, replaces MetaFields as the
                    // source of design values.
                    if (MetaFields != null && MetaFields.ContainsKey("DesignFields"))
                        designFields = MetaFields.GetValueOr("DesignFields", (ParameterDictionary)null);
                    if (designFields != null)
                        MetaFields = designFields;

                    if (r.WasSuccessful && MetaFields != null)
                    {
                        Guid? MPFBaseID = Changes.GetValueOr<Guid?>("MPFBaseID", null);
                        if (MPFBaseID != null)
                        {
                            var itemDatas = MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(MultiPartFormPageItemID, null);
                            // Design field names come from the widget type, so keys in MetaFields
                            // that the type does not list are ignored.
                            var Type = MPFHelper.GetType(MPFBaseID.Value);
                            var properties = Type.DesignDataFields;
                            foreach (var pn in properties)
                            {
                                var val = MetaFields.ContainsKey(pn) ? MetaFields[pn] : null;
                                // Convert.ToString turns a missing or null value into an empty
                                // string, so every listed field gets a row.
                                var valS = Convert.ToString(val);
                                // "True" and "False" are stored as "true" and "false"; any other
                                // text is stored as given.
                                if ((valS ?? "") == bool.TrueString || (valS ?? "") == bool.FalseString) valS = valS.ToLower();
                                // Reuses the first existing data row with the same PropertyName so
                                // repeated saves update in place rather than adding rows.
                                var data = itemDatas == null ? null : itemDatas.Where(x => x.PropertyName == pn).FirstOrDefault();
                                if (data == null)
                                {
                                    var na = MultiPartFormPageItemData.App.NewWithMultiPartFormPageItemID(MultiPartFormPageItemID);
                                    na.PropertyName = pn;
                                    na.TextValue = valS;
                                    // Results accumulate with +=, so a failure on one field still
                                    // lets the loop continue but leaves the combined result
                                    // unsuccessful.
                                    r += MultiPartFormPageItemData.App.Update(na);
                                }
                                else
                                {
                                    data.TextValue = valS;
                                    r += MultiPartFormPageItemData.App.Update(data);
                                }
                            }
                        }
                    }

                    // Without Complete, disposing the scope rolls back both the item update and
                    // every design-data write.
                    if (r.WasSuccessful) ts.Complete();
                    return r;
                }
            }
        }

        #endregion

        #region Exposed Data Classes

        #region Search Class for Client App

        public class SystemFilters
        {
            #region Fields
            #endregion

            #region Constructor

            public SystemFilters()
            {
                // do nothing
            }

            #endregion
        }

        #endregion

        #endregion

        #region Validation Class

        /// <summary>
        /// Restricts upload-type widgets to one per page; other widget types and items without a
        /// page skip the check.
        /// </summary>
        public new class Validates : Galsanex.Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                var rs = ValidationResultCollection.Success;
                var item = This as MultiPartFormPageItem;
                var UploadTypes = MPFHelper.GetUploadTypes();
                var ids = UploadTypes.Select(x => x.MPFBaseID);
                var MultiPartFormPageID = item.MultiPartFormPageID;
                if (ids.Contains(item.MPFBaseID) && MultiPartFormPageID != Guid.Empty)
                {
                    var SameTypes = App.GetByMultiPartFormPageID(MultiPartFormPageID, null);
                    // The item itself is excluded so re-saving an existing upload item passes; a
                    // page that already holds upload item A rejects a new upload item B because
                    // the count is 1.
                    var count = SameTypes.Where(x => ids.Contains(x.MPFBaseID) && x.MultiPartFormPageItemID != item.MultiPartFormPageItemID).Count();
                    if (count > 0) rs.AddResult("Document Upload", "A Multi-Page Form Page can only have ONE File Upload type, so this Upload cannot be added.");
                }
                return rs;
            }
        }

        #endregion

        #region CascadingDelete Class


        public new class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {

            /// <summary>
            /// Runs before the item is deleted; an unconfirmed call only reports what would be
            /// removed, while a confirmed call deletes the item's data rows inside the transaction.
            /// </summary>
            public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var rs = ValidationResultCollection.Success;
                var item = to_delete as MultiPartFormPageItem;
                // Anything other than this type passes through with Success.
                if (item == null) return rs;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var warning = "";

                    int total = 0;
                    var iDatas = MultiPartFormPageItemData.App.GetByMultiPartFormPageItemID(item.MultiPartFormPageItemID, null);
                    if (iDatas != null && iDatas.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var data in iDatas)
                            {
                                rs += MultiPartFormPageItemData.App.Delete(data.MultiPartFormPageItemDataID, true);
                                // Returning here disposes the scope without Complete, so data rows
                                // deleted earlier in the loop are rolled back.
                                if (!rs.WasSuccessful) return rs;
                            }
                        }
                        else
                        {
                            total = (int)iDatas.TotalRecords;
                            // Example: with 3 data rows and no confirmation the warning reads "3
                            // Multi Part Form Page Item (Widget) data will also be deleted."
                            if (total > 0) warning += string.Format("<b>{0}</b> Multi Part Form Page Item (Widget) data will also be deleted.<br/>", total);
                        }
                    }


                    total = 0;
                    var iiDatas = MultiPartFormInstanceData.App.GetByMultiPartFormPageItemID(item.MultiPartFormPageItemID, null);
                    if (iiDatas != null && iiDatas.TotalRecords > 0)
                    {
                        // Checked after the confirmed deletions; when this result leaves rs
                        // unsuccessful the scope is not completed and those deletions are rolled
                        // back.
                        rs += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Instance Datas exist.  This means people have already filled out Forms tied to this Page Item (Widget).", iiDatas.TotalRecords));
                    }

                    // The confirmation prompt is added only when there is something to warn about
                    // and no blocking result was recorded.
                    if (!string.IsNullOrEmpty(warning) && rs.WasSuccessful) rs.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warning });

                    if (rs.WasSuccessful) ts.Complete();
                    return rs;
                }
            }

        }

        #endregion

        #region WRITE CUSTOM CODE HERE




        /// <summary>
        /// Extends the entity with display and runtime values that are not table columns; callers
        /// fill them, such as MPFBaseTitle in Search and PageOrder in GetForMultiPartForm.
        /// </summary>
        [XmlType("MultiPartFormPageItemFull", Namespace = "https://www.vendor.example/schemas/MultiPartFormPageItemFull")]
        public class Full : MultiPartFormPageItem, IExtend<MultiPartFormPageItem, Full>
        {
            public Full()
            {
            }
            public Full(Object obj)
            {
                // Copies matching values from the given object onto this instance.
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
            {
                // Same copy, taking the values from an argument array.
                ApplicationCommon.Apply(this, args: args);
            }


            [DataField]
            [NiceName("Multi-Page Form Page")]
            public string MultiPartFormPageTitle { get; set; }

            public Guid? MultiPartFormInstanceID { get; set; }

            public string MPFBaseViewName { get; set; }
            public string MPFBaseTitle { get; set; }

            public bool Verified { get; set; }

            public bool ShowVerified { get; set; }

            public ParameterDictionary RuntimeFields { get; set; }

            public string Answer { get; set; }
            public string Question { get; set; }

            public List<MultiPartFormInstanceData> Datas { get; set; }

            public string Html { get; set; }
            public List<MultiPartFormPageItemData> PageItemDatas { get; set; }
            public int PageOrder { get; set; }

            public int MultiPartFormSystemClassID { get; set; }

            public Guid MultiPartFormID { get; set; }
            public string MultiPartFormTitle { get; set; }

            public Guid? MultiPartFormRequestBatchID { get; set; }
            public string MultiPartFormRequestBatchTitle { get; set; }

        }





        #region PickList Classes


        /// <summary>
        /// Lists items by their ID, sorted by ID, with the ID as both text and value.
        /// </summary>
        public class MultiPartFormPageItemPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var pickList = new List<PickListItem>();
                var order = QueryModifier.EnsureDefaultSorting(null, "MultiPartFormPageItemID");

                PagedResult<MultiPartFormPageItem.Full> stuff = null;
                bool proceed = true;
                // A key that is not a ParameterDictionary becomes an empty one, so no search is
                // added and all items are listed.
                ParameterDictionary args = key as ParameterDictionary ?? new ParameterDictionary();
                if (args != null && args.ContainsKey("MultiPartFormPageItemID"))
                {
                    object a = args["MultiPartFormPageItemID"];
                    // A present but null ID adds no search.
                    if (a != null) order.AddSearch("MultiPartFormPageItemID", a.ToString());
                }

                if (proceed) stuff = MultiPartFormPageItem.App.Search(order);
                if (stuff == null || stuff.TotalRecords == 0)
                {
                    // An empty result still yields one placeholder entry rather than an empty
                    // list.
                    return new List<PickListItem> { new PickListItem("None to display") };
                }
                foreach (var a in stuff) pickList.Add(new PickListItem(Convert.ToString(a.MultiPartFormPageItemID), Convert.ToString(a.MultiPartFormPageItemID)));
                return pickList;
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(MultiPartFormPageItem);
                }
                // Assignments are ignored; the getter always returns this entity type.
                set
                {
                    //do nothing
                }
            }

            /// <summary>
            /// View type the picklist opens in Finder mode.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.MultiPartFormPageItemView);
                }
            }

            public MultiPartFormPageItemPickList()
            {
            }

        }


        #endregion





        #endregion

    }
}
