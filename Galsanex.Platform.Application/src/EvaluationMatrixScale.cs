/*
 * Defines the stored record for an evaluation matrix scale (title, description, order, active
 * flag, audit stamps and two report-display flags), mapped onto the tw_EvaluationMatrixScale row
 * type through the platform base class, with attributes supplying defaults, validation and display
 * text. The nested App class provides the inherited create, read, update, delete and search logic
 * that the filter count and the pick list both call. Before a delete, the CascadingDelete hook
 * looks up the scale's items and any evaluation matrices using it. An unconfirmed request returns
 * a confirmation prompt naming how many items would go, a confirmed one deletes those items, and
 * any matrix still using the scale blocks the delete.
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
    [EvaluationMatrixScale.CascadingDelete]
    public class EvaluationMatrixScale : GalsanexPlatformObject<EvaluationMatrixScale, tw_EvaluationMatrixScale>, IFilterable
    {
        /// <summary>
        /// Key of the record; a new record starts with a fresh Guid from NewValue.NewGuid rather
        /// than one supplied by the caller.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Evaluation Matrix Scale", "This is the scale (e.g., Exemplary, Satisfactory, Unsatisfactory) that can be applied to evaluation matrix items such as reading skill, writing skill, etc.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid EvaluationMatrixScaleID { get; set; }

        [IsRequired]
        [NiceName("Matrix Scale Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(500)]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Matrix Scale Description")]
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

        /// <summary>
        /// Both report flags default to true for new records, so a new scale starts with its key
        /// and title hidden on reports until changed.
        /// </summary>
        [IsRequired]
        [NiceName("Hide Key On Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool HideKeyOnReport { get; set; }

        [IsRequired]
        [NiceName("Hide Title On Report")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool HideTitleOnReport { get; set; }

        public EvaluationMatrixScale() { }
        public EvaluationMatrixScale(tw_EvaluationMatrixScale obj) : base(obj) { }

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout on a LINQ to SQL DataContext is in seconds, so 36000 allows a command
            // up to ten hours; every call builds a new context that the caller must dispose.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            // Builds a throwaway instance only to reach the instance GetDataContext, so static
            // code gets the same connection string and timeout; each read returns a new context.
            get { return new EvaluationMatrixScale().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Counts rows matching one filter: the filter ID goes on a fresh modifier, App builds the
        /// base search query, WhereExtensions.Apply adds the filter's conditions, and AsEnumerable
        /// makes Count run over the fetched rows in memory instead of in SQL.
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
            // Always throws, so any caller asking this type for its system class ID gets an
            // exception instead of a number.
            throw new Exception("The type EvaluationMatrixScale does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "EvaluationMatrixScale"; } }

        /// <summary>
        /// Has no members of its own; searching, fetching and deleting all come from
        /// GalsanexCrudApplicationLogic, typed here with the row type, the Full projection and a
        /// Guid key.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<EvaluationMatrixScale, tw_EvaluationMatrixScale, EvaluationMatrixScale.Full, Guid, EvaluationMatrixScale.App>
        {
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a scale is deleted; Confirmed tells whether the user has already
            /// accepted the prompt this method returns on an unconfirmed call.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var result = ValidationResultCollection.Success;

                var item = to_delete as EvaluationMatrixScale;

                // Any object that is not a scale passes with plain success, so the hook never
                // blocks other types.
                if (item == null) return result;

                // The child deletes and checks share one read-committed transaction, and disposing
                // it without Complete leaves that work uncommitted.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var message = "";
                    var count = 0;
                    // check children
                    var children = EvaluationMatrixScaleItem.App.GetByEvaluationMatrixScaleID(item.EvaluationMatrixScaleID, null);
                    if (children != null && children.TotalRecords > 0)
                    {
                        // Example: a scale with 3 items, unconfirmed, adds "<b>3</b> Evaluation
                        // Matrix Scale Items will also be deleted." to the prompt; once confirmed,
                        // each of the 3 is deleted and its result merged into this one.
                        if (Confirmed)
                        {

                            foreach (var file_download in children)
                                result += EvaluationMatrixScaleItem.App.Delete(file_download.EvaluationMatrixScaleItemID, true);

                        }
                        else
                        {
                            count = children.TotalRecords.GetValueOrDefault();
                            if (count > 0)
                                message += string.Format("<b>{0}</b> Evaluation Matrix Scale Items will also be deleted.<br/>", count);
                        }
                    }

                    // Runs whether or not the call is confirmed, so a scale used by any matrix is
                    // refused even after its items were deleted above; the result then fails and
                    // the scope below is not completed.
                    var check_evaluation_matrix = EvaluationMatrix.App.GetByEvaluationMatrixScaleID(item.EvaluationMatrixScaleID, null);
                    if (check_evaluation_matrix != null && check_evaluation_matrix.TotalRecords > 0)
                        result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Evaluation Matrixes are using this Evaluation Matrix Scale", check_evaluation_matrix.TotalRecords));

                   

                    // The prompt is added only when items were counted and nothing failed, so a
                    // blocking error is never mixed with a confirmation question.
                    if (!String.IsNullOrEmpty(message) && result.WasSuccessful)
                        result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + message });

                    if (result.WasSuccessful) scope.Complete();

                    return result;
                }
            }
        }

        /// <summary>
        /// Full is the richer projection that App returns from searches and is serialized under its
        /// own XML type name.
        /// </summary>
        [XmlType("EvaluationMatrixScaleFull", Namespace = "https://www.schemas.example/schemas/EvaluationMatrixScaleFull")]
        public class Full : EvaluationMatrixScale, IExtend<EvaluationMatrixScale, EvaluationMatrixScale.Full>
        {
            public Full() { }
            /// <summary>
            /// These constructors fill the new object through ApplicationCommon.Apply from one
            /// source object or from an argument array.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            public List<EvaluationMatrixScaleItem> ScaleItems
            {
                get;
                set;
            }
           
        }


        /// <summary>
        /// Supplies the drop-down choices used by the item's EvaluationMatrixScaleID field.
        /// </summary>
        public class EvaluationMatrixScalePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();
                // With no modifier given, one is created that sorts by Title, so the options come
                // back alphabetically.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<EvaluationMatrixScale.Full> results = null;

                var do_lookup = true;
                var p = key as ParameterDictionary ?? new ParameterDictionary();


                if (do_lookup)
                    results = EvaluationMatrixScale.App.Search(modifier);

                // With no rows, one placeholder whose value is null is returned, so the drop-down
                // is never empty.
                if (results == null || results.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // Each option shows the title and carries the scale ID as a string.
                foreach (var result in results)
                       list.Add(new PickListItem(Convert.ToString(result.Title), Convert.ToString(result.EvaluationMatrixScaleID)));

                return list;
            }

            /// <summary>
            /// The setter ignores any assignment, so the type always stays EvaluationMatrixScale.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(EvaluationMatrixScale); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.EvaluationMatrixScaleView); } }


        }

    }
}
