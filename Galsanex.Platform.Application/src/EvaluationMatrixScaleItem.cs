/*
 * Defines one item of an evaluation matrix scale, such as a single rating, stored as a
 * tw_EvaluationMatrixScaleItem row that points to its parent scale through
 * EvaluationMatrixScaleID. Alongside the admin-only Title it holds an abbreviation and a
 * description meant for portal and printed reports, plus order, active flag and audit stamps. The
 * nested App adds a lookup of all items for one scale, which the scale's own delete hook uses to
 * count or remove children, and a factory that presets the parent ID. Before an item is deleted,
 * its CascadingDelete hook refuses when any registration evaluation record still references it.
 * The pick list lists items by title and can narrow to one item ID passed in its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    [OrderedTrait]
    [EvaluationMatrixScaleItem.CascadingDelete]
    public class EvaluationMatrixScaleItem : GalsanexPlatformObject<EvaluationMatrixScaleItem, tw_EvaluationMatrixScaleItem>, IFilterable
    {
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Evaluation Matrix Scale Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid EvaluationMatrixScaleItemID { get; set; }

        /// <summary>
        /// The parent is chosen from a drop-down filled by the scale's pick list; the ForeignKey
        /// attribute names the parent's Title column and the alias EvaluationMatrixScaleTitle, the
        /// same name as the field on Full.
        /// </summary>
        [PicklistField(PicklistName = typeof(EvaluationMatrixScale.EvaluationMatrixScalePickList), Mode = PicklistMode.DropDown)]
        [ForeignKey(typeof(EvaluationMatrixScale), "Title", "EvaluationMatrixScaleTitle", "Evaluation Matrix Scale")]
        [IsRequired]
        [NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid EvaluationMatrixScaleID { get; set; }

        [IsRequired]
        [NiceName("Title", "This title is displayed only in the Admin. This title is not shown in the Portal, nor is it shown on the printed report.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Still a searchable data field, so existing values stay stored and queryable even though
        /// the label marks it old.
        /// </summary>
        [NiceName("Old Abbreviation (no longer used)", "We will be deprecating this field soon as it is no longer used. Please use the Abbreviated (for printed reports) field and the Description fields to create your matrix scale keys.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string DisplayTitle { get; set; }

        [NiceName("Abbreviation (for printed reports)", "This title is shown to teachers in the Portal as well as on the printed report that may be released to (viewed by) parents and students.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string Abbreviation { get; set; }

        [NiceName("Description (for abbreviation)", "Use this field to let users know what the abbreviation means. For example, if the abbreviation is 'Exc' then the description might be 'Excellent' or 'Outstanding work!'.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public string Description { get; set; }

        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public EvaluationMatrixScaleItem() { }
        public EvaluationMatrixScaleItem(tw_EvaluationMatrixScaleItem obj) : base(obj) { }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Same ten-hour timeout in seconds as the scale type; each call returns a new context
            // the caller disposes.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            get { return new EvaluationMatrixScaleItem().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Builds the filtered search for one filter ID, then counts the fetched rows in memory
        /// after AsEnumerable rather than in SQL.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);
                return WhereExtensions.Apply(query, ctx, modifier).AsEnumerable().Count();
            }
        }

        public override int GetSystemClassId()
        {
            // Always throws, so this type never reports a system class ID.
            throw new Exception("The type EvaluationMatrixScaleItem does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "EvaluationMatrixScaleItem"; } }

        public class App : GalsanexCrudApplicationLogic<EvaluationMatrixScaleItem, tw_EvaluationMatrixScaleItem, EvaluationMatrixScaleItem.Full, Guid, EvaluationMatrixScaleItem.App>
        {
            /// <summary>
            /// A null modifier is replaced with a new one; a passed-in modifier gets the column
            /// filter added to it, so reusing one modifier across calls keeps the earlier filters.
            /// The Guid is passed as its string form together with the Guid type name.
            /// </summary>
            public static PagedResult<EvaluationMatrixScaleItem.Full> GetByEvaluationMatrixScaleID(Guid EvaluationMatrixScaleID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EvaluationMatrixScaleID", typeof(Guid).FullName, EvaluationMatrixScaleID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new item through the inherited New with the parent ID already set, so a
            /// record created this way is tied to its scale from the start.
            /// </summary>
            public static EvaluationMatrixScaleItem NewWithEvaluationMatrixScaleID(Guid EvaluationMatrixScaleID)
            {
                var bo = New(new ParameterDictionary().AddTo("EvaluationMatrixScaleID", EvaluationMatrixScaleID));
                return bo;
            }
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Unlike the scale's hook this one deletes nothing further; it only checks whether the
            /// item is in use.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var item = to_delete as EvaluationMatrixScaleItem;

                // Objects of any other type pass through with success.
                if (item == null) return result;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var message = "";

                    // check if it is being used in an evaluation matrix
                    var check_evaluation_matrix = EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByEvaluationMatrixScaleItemID(item.EvaluationMatrixScaleItemID, null);
                    // Example: if 5 evaluation records reference the item, the result gains
                    // "Cannot delete because <b>5</b> Registrations are using this Evaluation
                    // Matrix Scale Item." and the delete is refused.
                    if (check_evaluation_matrix != null && check_evaluation_matrix.TotalRecords > 0)
                        result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Registrations are using this Evaluation Matrix Scale Item.", check_evaluation_matrix.TotalRecords));



                    if (!String.IsNullOrEmpty(message) && result.WasSuccessful)
                        result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + message });

                    // The transaction commits only when no check failed.
                    if (result.WasSuccessful) scope.Complete();

                    return result;
                }
            }
        }

        [XmlType("EvaluationMatrixScaleItemFull", Namespace = "https://www.schemas.example/schemas/EvaluationMatrixScaleItemFull")]
        public class Full : EvaluationMatrixScaleItem, IExtend<EvaluationMatrixScaleItem, EvaluationMatrixScaleItem.Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Carries the parent scale's title under the alias named in the ForeignKey attribute
            /// above, giving lists a readable scale name beside the Guid.
            /// </summary>
            [DataField]
            [NiceName("Evaluation Matrix Scale")]
            public string EvaluationMatrixScaleTitle { get; set; }

            /// <summary>
            /// These two carry no DataField attribute, unlike the stored columns, and nothing here
            /// assigns them.
            /// </summary>
            public bool IsChecked { get; set; }
            public string ActualTitle { get; set; }
            
        }


        public class EvaluationMatrixScaleItemPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();
                // Options default to ascending Title order.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<EvaluationMatrixScaleItem.Full> results = null;

                var do_lookup = true;
                // The ?? fallback means p is never null, so the check below always passes; a key
                // that is not a ParameterDictionary just yields an empty one.
                var p = key as ParameterDictionary ?? new ParameterDictionary();


                if (p != null)
                {
                    // When the key holds a non-null EvaluationMatrixScaleItemID, the search is
                    // narrowed by its string value, so a caller can fetch the option for one known
                    // item; otherwise every item is listed.
                    if (p.ContainsKey("EvaluationMatrixScaleItemID") && p["EvaluationMatrixScaleItemID"] != null)
                        modifier.AddSearch("EvaluationMatrixScaleItemID", p["EvaluationMatrixScaleItemID"].ToString());
                }


                if (do_lookup)
                    results = App.Search(modifier);

                // An empty or missing result becomes a single "None to display" entry with a null
                // value.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // Each option shows the admin Title, not the abbreviation, and carries the item ID
                // as a string.
                foreach (var result in results)
                       list.Add(new PickListItem(Convert.ToString(result.Title), Convert.ToString(result.EvaluationMatrixScaleItemID)));

                return list;
            }

            /// <summary>
            /// Assignments to OperatingOnType are ignored; it always reports
            /// EvaluationMatrixScaleItem.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(EvaluationMatrixScaleItem); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.EvaluationMatrixScaleItemView); } }


        }

    }
}
