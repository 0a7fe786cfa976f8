/*
 * Models one item of an evaluation matrix as a data-bound record, with nested types for queries,
 * delete checks, an extended view and a picklist. Items form a tree: ParentEvaluationMatrixItemID
 * points to another item, and null marks a top-level item. App runs the lookups, each through its
 * own short-lived PlatformDataContext. CascadingDelete blocks removal while registrations or child
 * items still reference the item. Full adds joined titles plus scale, answer and sub-item data
 * that the queries leave unfilled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Transactions;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The CascadingDelete named here is the nested class defined further down in this type.
    /// </summary>
    [OrderedTrait]
    [EvaluationMatrixItem.CascadingDelete]
    public class EvaluationMatrixItem : GalsanexPlatformObject<EvaluationMatrixItem, tw_EvaluationMatrixItem>, IFilterable
    {
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid), IsRequired, NiceName("Evaluation Matrix Item"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid EvaluationMatrixItemID { get; set; }

        [NiceName("Evaluation Matrix"), PicklistField(PicklistName = typeof(EvaluationMatrix.EvaluationMatrixPickList), Mode = PicklistMode.List), IsRequired, ForeignKey(typeof(EvaluationMatrix), "Title", "EvaluationMatrixTitle", "Evaluation Matrix"), Sortable, DataField, DoNotEncode]
        public Guid EvaluationMatrixID { get; set; }

        /// <summary>
        /// Nullable because top-level items have no parent; GetActiveWithNoParent selects exactly
        /// the rows where this is null.
        /// </summary>
        [NiceName("Parent Evaluation Matrix Item"), PicklistField(PicklistName = typeof(EvaluationMatrixItemNoParentPickList), Mode = PicklistMode.List), ForeignKey(typeof(EvaluationMatrixItem), "Title", "ParentEvaluationMatrixItemTitle", "Parent Evaluation Matrix Item"), Sortable, DataField, DoNotEncode]
        public Guid? ParentEvaluationMatrixItemID { get; set; }

        [NiceName("Title"), IsRequired, StringLength(500), Sortable, DataField, DoNotEncode, Searchable, NewValue("")]
        public string Title { get; set; }

        [NiceName("Description For Teacher/Advisor Portal", tooltipText: "Any content entered in this description box will be displayed on the teacher and advisor portals to explain how the matrix item should be assessed. The content will not, however, be published on the reports sent to parents."), Sortable, DataField, DoNotEncode, Searchable, IsTextArea]
        public string Description { get; set; }

        [NiceName("Include Scale"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public bool UseScale { get; set; }

        [NiceName("Display Narrative on Published Reports", tooltipText: "Checking this box will display on the final published report, the teacher's or advisor's narrative about the student's performance on this matrix item (e.g., the written assessment about the student's performance on this particular skill). If you prefer not to display this on the report sent to parents, then leave this unchecked."), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public bool UseDescription { get; set; }

        [IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
        public int Order { get; set; }

        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public bool Active { get; set; }

        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndShortTime), NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, DatetimeDisplay(Display = DatetimeDisplayEnum.ShortDateAndShortTime), NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        [NiceName("Include Narrative Box in Teacher/Advisor Portals", tooltipText: "Enabling this option will allow teachers and advisors to see an additional comment box in their portals where they can provide input about the student's performance on the skill evaluated by this matrix item."), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false), IsRequired]
        public bool UseNarrative { get; set; }

        public EvaluationMatrixItem() { }
        public EvaluationMatrixItem(tw_EvaluationMatrixItem obj)
            : base(obj)
        {
        }


        /// <summary>
        /// LINQ to SQL measures CommandTimeout in seconds, so 36000 lets a single command run for
        /// up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(this.GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext, so each read of this property
        /// returns a new context; every caller here wraps it in a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new EvaluationMatrixItem().GetDataContext() as PlatformDataContext; } }

        /// <summary>
        /// Counts the items that match the given filter id by running the standard search query
        /// with only FilterID set; Count runs inside the using block, before the context is
        /// disposed.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();

            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var items = App.search_query(ctx, modifier).Apply(ctx, modifier);

                int count = items.Count();
                return count;
            }
        }

        /// <summary>
        /// Always throws, so any code that asks this type for its system class id gets an exception
        /// instead of a number.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new System.Exception("The type EvaluationMatrixItem does not have its SystemClassId set!");
        }


        public override string SecurableName
        {
            get { return "EvaluationMatrixItem"; }
        }



        public class App : GalsanexCrudApplicationLogic<EvaluationMatrixItem, tw_EvaluationMatrixItem, Full, Guid, App>
        {
            /// <summary>
            /// Returns the items not yet linked to the given registration/assessment-period row, so
            /// a caller can offer only the items still free to attach.
            /// </summary>
            public static PagedResult<Full> GetNotInRegistrationJoinAssessmentPeriod(Guid RegistrationJoinAssessmentPeriodID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = GalsanexCrudApplicationLogicBase<EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, tw_EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.Full, EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App>.table(ctx);
                    
                    // The inner join-table query is built on the same context and composed into
                    // the outer one, so LINQ to SQL sends a single statement with an IN subquery
                    // rather than loading the linked ids first.
                    var items = App.search_query(ctx, modifier).Where(a => !table.Where(b => b.RegistrationJoinAssessmentPeriodID == RegistrationJoinAssessmentPeriodID).Select(b => b.EvaluationMatrixItemID).Contains(a.EvaluationMatrixItemID)).Apply(ctx, modifier);

                    return items;
                }
            }

            public static PagedResult<Full> GetByEvaluationMatrixID(Guid EvaluationMatrixID, QueryModifier modifier = null)
            {
                //Add filters
                modifier = modifier ?? new QueryModifier();

                // The Guid is passed as a string together with the Guid type name, so the column
                // filter knows how to turn it back into a typed value.
                modifier.AddColumnFilter(new ColumnFilter("EvaluationMatrixID", typeof(Guid).FullName, EvaluationMatrixID.ToString()));
                
                var result = Search(modifier);

                return result;
            }

            public static EvaluationMatrixItem NewWithEvaluationMatrixID(Guid EvaluationMatrixID)
            {
                // Creates an unsaved item with EvaluationMatrixID preset from the parameter
                // dictionary, so a new item starts out inside the given matrix.
                var n = New(new ParameterDictionary().AddTo("EvaluationMatrixID", EvaluationMatrixID));
                return n;
            }

            /// <summary>
            /// Returns only the active top-level items of one matrix, sorted by Title; ToList runs
            /// the query while the context is still open.
            /// </summary>
            public static List<EvaluationMatrixItem> GetActiveWithNoParent(Guid EvaluationMatrixID)
            {
                using (var ctx = NewDataContext)
                {
                    return (from x in ctx.tw_EvaluationMatrixItems
                            where (x.ParentEvaluationMatrixItemID == null && x.EvaluationMatrixID == EvaluationMatrixID && x.Active)
                            orderby x.Title
                            select new EvaluationMatrixItem(x)).ToList();
                }
            }


            /// <summary>
            /// Returns only the direct children of the given item, active or not, sorted by Title;
            /// grandchildren are not included.
            /// </summary>
            public static List<EvaluationMatrixItem> GetChildren(Guid EvaluationMatrixItemID)
            {
                using (var ctx = NewDataContext)
                {
                    return (from x in ctx.tw_EvaluationMatrixItems
                            where (x.ParentEvaluationMatrixItemID == EvaluationMatrixItemID)
                            orderby x.Title
                            select new EvaluationMatrixItem(x)).ToList();
                }
            }




        }


        public class SystemFilters
        {

        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Collects every reason that blocks the delete instead of stopping at the first one,
            /// so the user sees the registration count and the child count together.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                EvaluationMatrixItem E = to_delete as EvaluationMatrixItem;

                // Objects of any other type pass through with the initial success result.
                if (E == null) return results;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string warningMessage = "";

                    //Make sure this matrix item is not used by any registrations
                    var registrationDependancy =   EvaluationMatrixItemJoinRegistrationJoinAssessmentPeriod.App.GetByEvaluationMatrixItemID(E.EvaluationMatrixItemID, null);

                    // For example, three linked rows give "Cannot delete because <b>3</b>
                    // Registrations are using the Evaluation Matrix Item."; the message carries
                    // HTML bold tags.
                    if (registrationDependancy != null && registrationDependancy.TotalRecords > 0)
                    {
                        results += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Registrations are using the Evaluation Matrix Item.", registrationDependancy.TotalRecords));
                    }

                    // Children are found by searching on the parent column, so inactive children
                    // also count and block the delete.
                    var parentFilter = QueryModifier.SingleColumnFilter("ParentEvaluationMatrixItemID", E.EvaluationMatrixItemID);
                    var children = App.Search(parentFilter);
                    if (children != null && children.TotalRecords > 0)
                    {
                        results += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Evaluation Matrix Items are using it as a Parent.", children.TotalRecords));
                    }


                    if (!string.IsNullOrEmpty(warningMessage) && results.WasSuccessful) results.AddResult(new ValidationResult
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Full,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + warningMessage
                    });

                    // The scope is completed only when nothing blocked the delete; otherwise the
                    // using block disposes it without completing.
                    if (results.WasSuccessful) scope.Complete();

                    return results;
                }
            }
        }

        /// <summary>
        /// Extends the item with display and assessment data; EvaluationMatrixTitle and
        /// ParentEvaluationMatrixItemTitle carry the names given in the ForeignKey attributes of
        /// the base type.
        /// </summary>
        [XmlType("EvaluationMatrixItemFull", Namespace = "https://www.schoolrecords.example/schemas/EvaluationMatrixItemFull")]
        public class Full : EvaluationMatrixItem, IExtend<EvaluationMatrixItem, Full>
        {
            public Full() { }

            /// <summary>
            /// Fills the properties from an arbitrary source object through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Same as the object overload, but fills from an array of values.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField, NiceName("Evaluation Matrix")]
            public string EvaluationMatrixTitle { get; set; }
            
            [DataField, NiceName("Parent Evaluation Matrix Item")]
            public string ParentEvaluationMatrixItemTitle { get; set; }

            /// <summary>
            /// This member and all those below it carry no DataField attribute, unlike the two
            /// titles above.
            /// </summary>
            public bool UseDescriptionOrNarrative { get; set; }

            public List<EvaluationMatrixScaleItem.Full> ScaleItems { get; set; }

            /// <summary>
            /// Together with AnswerDescription and AnswerEvaluationMatrixItemScaleTitle, holds one
            /// answer given for this item, tied to the registration and assessment period ids
            /// below.
            /// </summary>
            public Guid? AnswerEvaluationMatrixItemScaleID { get; set; }

            public string AnswerDescription { get; set; }

            public Guid? RegistrationJoinAssessmentPeriodID { get; set; }

            public string AnswerEvaluationMatrixItemScaleTitle { get; set; }

            public Guid? AssessmentPeriodID { get; set; }

            public EvaluationMatrix.Full EvaluationMatrix { get; set; }

            /// <summary>
            /// Holds child items as Full objects, so a tree of items can be carried in a single
            /// object graph.
            /// </summary>
            public List<EvaluationMatrixItem.Full> SubItems { get; set; }

            public List<EvaluationMatrixScaleItem> SimpleScaleItems { get; set; }
        }




        /// <summary>
        /// Lists every item across all matrices, sorted by Title, with the item id as the value
        /// string.
        /// </summary>
        public class EvaluationMatrixItemPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Full> items = null;

                if (items == null) items = App.Search(modifier);

                // With no rows, a single "None to display" entry with a null value is returned
                // instead of an empty list.
                if (items == null || items.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }


                foreach (var item in items)
                {
                    
                    results.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.EvaluationMatrixItemID)));
                }

                return results;
            }


            /// <summary>
            /// The setter discards any value, so the type is fixed to EvaluationMatrixItem.
            /// </summary>
            public override Type OperatingOnType { get => typeof(EvaluationMatrixItem); set { } }

            public override Type FinderType { get { return typeof(Views.EvaluationMatrixItemView); } }
        }
    }
}
