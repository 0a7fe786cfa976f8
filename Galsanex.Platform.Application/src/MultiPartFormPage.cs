/*
 * Defines the multi-page form page record, its data access and delete rules, the step view used
 * while a form instance is being filled out, and a pick list of pages. The record's attributes
 * declare its key, its link to a parent multi-page form and its defaults. The nested App class
 * loads pages by form and builds a step: it orders the sibling pages by Order to find the previous
 * and next page and the breadcrumbs, then loads the page's items with the instance's saved values.
 * Before a page is deleted, CascadingDelete blocks the delete if any of its items hold saved form
 * data; otherwise it asks for confirmation and then deletes the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Pages are ordered within each parent form, grouped by MultiPartFormID; GetAsStep relies on
    /// the Order value to sequence steps.
    /// </summary>
    [OrderedTrait(OrderPerParentPropertyName = "MultiPartFormID")]
    [MultiPartFormPage.CascadingDelete]
    public class MultiPartFormPage : GalsanexPlatformObject<MultiPartFormPage, tw_MultiPartFormPage>
    {
        /// <summary>
        /// Primary key, filled with a new Guid when a record is created; marked Hidden and
        /// Disabled.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Multi-Page Form Page")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid MultiPartFormPageID { get; set; }
        
        /// <summary>
        /// Links the page to its parent multi-page form, whose Title is shown as
        /// MultiPartFormTitle; the pick list cannot add new forms.
        /// </summary>
        [PicklistField(PicklistName = typeof(MultiPartForm.MultiPartFormPickList), Mode = PicklistMode.CannotAddNew)]
        [ForeignKey(typeof(MultiPartForm), "Title", "MultiPartFormTitle", "Multi-Page Form")]
        [IsRequired]
        [NiceName("Multi-Page Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid MultiPartFormID { get; set; }
        
        /// <summary>
        /// Required, at most 100 characters, and starts as an empty string on new records.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public String Title { get; set; }
        
        /// <summary>
        /// Position of the page among the pages of the same form; GetAsStep sorts by it to find the
        /// previous and next steps.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }
        
        /// <summary>
        /// Set to the current time on a new record and marked Disabled.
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

        public MultiPartFormPage() { }
        public MultiPartFormPage(tw_MultiPartFormPage obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is in seconds and applies to every command this context runs.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read returns a new context, so callers wrap it in using to dispose it.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new MultiPartFormPage().GetDataContext() as PlatformDataContext; } }

        public override int GetSystemClassId()
        {
            // This type has no system class id; every call throws.
            throw new Exception("The type MultiPartFormPage does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "MultiPartFormPage"; } }

        public class App : GalsanexCrudApplicationLogic<MultiPartFormPage, tw_MultiPartFormPage, Full, Guid, App>
        {
            /// <summary>
            /// How many items (widgets) of this page hold data stored by filled-out forms.
            /// </summary>
            public static int GetCountOfItemsWithInstanceData(Guid MultiPartFormPageID)
            {
                // Counts each item at most once, however many data rows it has, because the data
                // table is only tested with Any.
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_MultiPartFormPageItems.Count(i => i.MultiPartFormPageID == MultiPartFormPageID && ctx.tw_MultiPartFormPageItemDatas.Any(d => d.MultiPartFormPageItemID == i.MultiPartFormPageItemID));
                }
            }

            public static PagedResult<MultiPartFormPage.Full> GetByMultiPartFormID(Guid MultiPartFormID, QueryModifier modifier = null)
            {
                // The caller's modifier is changed in place, so reusing one modifier across calls
                // adds the form filter again each time.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("MultiPartFormID", typeof(System.Guid).FullName, MultiPartFormID.ToString()));
                return Search(modifier);
            }


            public static MultiPartFormPage NewWithMultiPartFormID(Guid MultiPartFormID)
            {
                var o = New(new ParameterDictionary().AddTo("MultiPartFormID", MultiPartFormID));
                return o;
            }

            public static MultiPartFormPage.Full GetAsStep(Guid MultiPartFormInstanceID, Guid MultiPartFormPageID)
            {
                // Loads the requested page, then every page of its form sorted by Order, and
                // copies the page into a new Full so step fields can be added.
                var o = Get(MultiPartFormPageID);
                var children = GetByMultiPartFormID(o.MultiPartFormID, null).PagedData.OrderBy(x => x.Order).ToList();
                MultiPartFormPage.Full ret = new Full();
                Galsanex.Common.Lib.Extension.CopyProperties(ret, o);

                // Walks the sorted pages once, keeping the previous id. With pages A, B, C and B
                // requested: at B, PreviousStepID becomes A and lookForNext is set, and at C
                // NextStepID becomes C. For the first page the previous step stays null, and for
                // the last page the next step stays null.
                Guid? prev = null;
                bool lookForNext = false;
                foreach (var child in children)
                {
                    if (lookForNext)
                    {
                        lookForNext = false;
                        ret.NextStepID = child.MultiPartFormPageID;
                    }
                    if (child.MultiPartFormPageID == MultiPartFormPageID)
                    {
                        lookForNext = true;
                        ret.PreviousStepID = prev;
                    }
                    prev = child.MultiPartFormPageID;
                }
                var instance = MultiPartFormInstance.App.Get(MultiPartFormInstanceID);

                // One breadcrumb per page in Order; only the requested page gets the selected
                // marker string as its second argument.
                ret.Breadcrumbs = children.Select(x => new PickListItem(x.Title, x.MultiPartFormPageID == MultiPartFormPageID ? "tw-mpf-breadcrumbs-selected" : "")).ToList();
                // A fixed final breadcrumb stands for the review step that follows the last page.
                ret.Breadcrumbs.Add(new PickListItem("<div><span>Review and Complete</span></div>", "XXX"));

                ret.Description = instance.Description;

                // A null PagedData becomes an empty list, so the loop below simply does nothing.
                var pageItems = MultiPartFormPageItem.App.GetByMultiPartFormPageID(MultiPartFormPageID, null).PagedData ?? new List<MultiPartFormPageItem.Full>();
                pageItems = pageItems.OrderBy(x => x.Order).ToList();
                foreach (var pageItem in pageItems)
                {
                    // Resolves the item's view from MPFBaseID and reads its public properties, so
                    // stored text can be turned back into each property's type.
                    MPFViewBase v = MPFHelper.GetType(pageItem.MPFBaseID);
                    var props = v.GetType().GetProperties();
                    pageItem.MPFBaseViewName = MPFHelper.GetTypeFullName(pageItem.MPFBaseID);
                    var instanceData = MultiPartFormInstanceData.App.GetFor(MultiPartFormInstanceID, pageItem.MultiPartFormPageItemID);
                    var odata = new ParameterDictionary();

                    foreach (var id in instanceData)
                    {
                        // Saved values are stored as text. A property that exists and is not a
                        // string is coerced to its declared type. Unknown names and string
                        // properties keep the raw text. A name saved twice keeps the last value.
                        var prop = props.Where(x => id.PropertyName == x.Name).FirstOrDefault();
                        if (prop != null && prop.PropertyType != typeof(string))
                        {
                            odata[id.PropertyName] = CoerceData.Coerce(prop.PropertyType, id.TextValue, id.PropertyName);
                        }
                        else
                        {
                            odata[id.PropertyName] = id.TextValue;
                        }
                    }
                    // The rebuilt values and the view title travel with the item, so the step can
                    // be drawn with the answers already given.
                    pageItem.RuntimeFields = odata;
                    pageItem.MPFBaseTitle = v.Title;
                }
                ret.PageItems = pageItems;

                return ret;
            }
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection result = ValidationResultCollection.Success;
                // Objects of any other type pass through with a success result and nothing is
                // deleted.
                var mpfp = to_delete as MultiPartFormPage;
                if (mpfp == null)
                    return result;

                // The checks and the item deletes share one read-committed transaction, which is
                // completed only when the final result is successful.
                using (var tx = TransactionHelper.NewReadCommitted())
                {
                    string warnings = "";

                    //Delete all system dependencies

                    //Has instance data?
                    int instanceDataCount = MultiPartFormPage.App.GetCountOfItemsWithInstanceData(mpfp.MultiPartFormPageID);
                    // Saved instance data blocks the delete outright, and no items are removed.
                    if (instanceDataCount > 0)
                    {
                        result += ValidationResult.Exception($"Cannot delete because <b>{instanceDataCount}</b> Items under this Page have Instance Data.  This means Forms using this Page have already been filled out.");
                    }
                    else
                    {
                        int numPageItemsDeleted = 0;
                        var mpfpis = MultiPartFormPageItem.App.GetByMultiPartFormPageID(mpfp.MultiPartFormPageID, null);
                        if (mpfpis != null && mpfpis.TotalRecords > 0)
                        {
                            // Only a confirmed delete removes the items, each passed as confirmed.
                            // The first failed item returns at once, before the transaction is
                            // completed.
                            if (Confirmed)
                                foreach (var mpfpi in mpfpis)
                                {
                                    result += MultiPartFormPageItem.App.Delete(mpfpi.MultiPartFormPageItemID, true);
                                    if (!result.WasSuccessful)
                                        return result;
                                }
                            else
                            {
                                // An unconfirmed request only counts the items, treating a null
                                // total as 0, and adds a warning so the user can confirm.
                                numPageItemsDeleted = mpfpis.TotalRecords ?? 0;
                                if (numPageItemsDeleted > 0)
                                    warnings += $"<b>{numPageItemsDeleted}</b> Multi-Page Form Page Items (Widgets) will also be deleted.<br/>";
                            }
                        }
                    }


                    //first seek confirmation from the user before deleting dependencies that are cascading deletes
                    if (!string.IsNullOrEmpty(warnings) && result.WasSuccessful)
                        result.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warnings
                        });

                    // Completing only on success means any failure above leaves the transaction
                    // uncompleted when it is disposed.
                    if (result.WasSuccessful)
                        tx.Complete();

                    return result;
                }
            }
        }

        #region DTO Entities

        /// <summary>
        /// Data transfer shape of a page with its form title and the step data that GetAsStep fills
        /// in.
        /// </summary>
        [XmlType("MultiPartFormPageFull", Namespace = "https://www.vendor.example/schemas/MultiPartFormPageFull")]
        public class Full : MultiPartFormPage, IExtend<MultiPartFormPage, Full>
        {
            public Full() { }
            /// <summary>
            /// Fills this object's properties from the given object through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            [DataField]
            [NiceName("Multi-Page Form")]
            public string MultiPartFormTitle { get; set; }

            public string MPFBaseViewName { get; set; }

            /// <summary>
            /// Step fields below are set by GetAsStep and are not data fields of the page table.
            /// </summary>
            public Guid? MultiPartFormInstanceID { get; set; }
            public Guid? PreviousStepID { get; set; }
            public Guid? NextStepID { get; set; }
            public string Description { get; set; }

            public List<PickListItem> Breadcrumbs { get; set; }
            public List<MultiPartFormPageItem.Full> PageItems { get; set; }
        }




        #endregion

        #region Pick List classes

        public class MultiPartFormPagePickList : PickList
        {
            /// <summary>
            /// Builds pick list entries of title and id, sorted by Title, and narrows them to one
            /// page when the key is a parameter dictionary with a non-null MultiPartFormPageID.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<MultiPartFormPage.Full> o = null;
                var search = true;

                var PKs = (key as ParameterDictionary) ?? new ParameterDictionary();
                if (PKs != null)
                {
                    if (PKs.ContainsKey("MultiPartFormPageID"))
                    {
                        var filter = PKs["MultiPartFormPageID"];
                        if (filter != null)
                            modifier.AddSearch("MultiPartFormPageID", filter.ToString());
                    }
                    
                }

                if (search)
                    o = MultiPartFormPage.App.Search(modifier);
                // An empty or missing result gives one "None to display" entry with a null value
                // instead of an empty list.
                if (o == null || o.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (var mpfp in o)
                    ret.Add(new PickListItem(Convert.ToString(mpfp.Title), Convert.ToString(mpfp.MultiPartFormPageID)));


                return ret;
            }

            /// <summary>
            /// The setter is empty, so the operating type is always MultiPartFormPage.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(MultiPartFormPage); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.MultiPartFormPageView); } }
        }
        #endregion
    }
}
