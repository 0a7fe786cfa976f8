/*
 * Defines the persisted record for a time slot template that belongs to an activity template, with
 * attributes on each property that tell the framework about keys, required fields, defaults,
 * labels, sorting and search. The nested App class queries the slots of one parent template and
 * creates new slots, either through the framework's New or through GetNew, which first loads the
 * parent and copies its title and default block size. CascadingDelete runs in a read-committed
 * transaction before a delete. Full adds the parent's title, named by the ForeignKey attribute.
 * The pick list offers every slot sorted by title.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The listed names cover the eight business fields; the audit fields Created, CreatedBy,
    /// Modified and ModifiedBy are not in the list.
    /// </summary>
    [GenerateOrder("ActivityTemplateTimeSlotTemplateID",
        "ActivityTemplateID",
        "Title",
        "TimeDescription",
        "NeededBlocks",
        "BlockSizeInMinutes",
        "MinimumBlocks",
        "MaximumBlocks")]
    [ActivityTemplateTimeSlotTemplate.CascadingDelete]
    public class ActivityTemplateTimeSlotTemplate :
        GalsanexPlatformObject<ActivityTemplateTimeSlotTemplate, tw_ActivityTemplateTimeSlotTemplate>
    {
        /// <summary>
        /// Marked hidden and disabled, so the key is set from a requested new GUID rather than
        /// typed in; GetNew also assigns Guid.NewGuid directly.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.RequestedNewGuid)]
        [IsRequired]
        [NiceName("Activity Template Time Slot Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ActivityTemplateTimeSlotTemplateID { get; set; }

        /// <summary>
        /// The ForeignKey attribute names ActivityTemplate's Title as the display column and
        /// ActivityTemplateTitle as the target, which matches the extra property on Full.
        /// </summary>
        [PicklistField(Mode = PicklistMode.List, PicklistName = typeof(ActivityTemplate.ActivityTemplatePickList))]
        [ForeignKey(typeof(ActivityTemplate), "Title", "ActivityTemplateTitle", "ActivityTemplate")]
        [IsRequired]
        [NiceName("Activity Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid ActivityTemplateID { get; set; }

        [IsRequired]
        [StringLength(100)]
        [NewValue("")]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string Title { get; set; }

        [StringLength(1000)]
        [NewValue("")]
        [NiceName("Time Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public string TimeDescription { get; set; }

        /// <summary>
        /// GetNew seeds NeededBlocks, MinimumBlocks and MaximumBlocks with 1, so a fresh slot is
        /// exactly one block long.
        /// </summary>
        [IsRequired]
        [NiceName("Needed Blocks")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int NeededBlocks { get; set; }

        /// <summary>
        /// GetNew copies this from the parent's DefaultBlockSizeInMinutes; a parent default of 30
        /// gives a new slot of one 30-minute block.
        /// </summary>
        [IsRequired]
        [NiceName("Block Size In Minutes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int BlockSizeInMinutes { get; set; }

        [IsRequired]
        [NiceName("Minimum Blocks")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int MinimumBlocks { get; set; }

        [IsRequired]
        [NiceName("Maximum Blocks")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int MaximumBlocks { get; set; }

        /// <summary>
        /// Created and Modified both start from the same EasternUtcNow special value and are
        /// disabled in forms.
        /// </summary>
        [IsRequired]
        [NewValue(NewValue.SpecialValue.EasternUtcNow)]
        [NiceName("Created")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeConcise)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NewValue(NewValue.SpecialValue.EasternUtcNow)]
        [NiceName("Modified")]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeConcise)]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public ActivityTemplateTimeSlotTemplate() : base() { }
        public ActivityTemplateTimeSlotTemplate(tw_ActivityTemplateTimeSlotTemplate obj) : base(obj) { }

        public override DataContext GetDataContext()
        {
            // DataContext.CommandTimeout is in seconds, so 36000 allows a command to run for up to
            // ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Creates a throwaway instance only to reach the instance override of
                // GetDataContext; that override returns a PlatformDataContext, so the as cast does
                // not yield null here.
                return new ActivityTemplateTimeSlotTemplate().GetDataContext() as PlatformDataContext;
            }
        }

        public override int GetSystemClassId()
        {
            throw new Exception("The type ActivityTemplateTimeSlotTemplate does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "ActivityTemplateTimeSlotTemplate";
            }
        }

        public class App : GalsanexCrudApplicationLogic<ActivityTemplateTimeSlotTemplate, tw_ActivityTemplateTimeSlotTemplate, ActivityTemplateTimeSlotTemplate.Full, Guid, ActivityTemplateTimeSlotTemplate.App>
        {
            public static PagedResult<ActivityTemplateTimeSlotTemplate.Full> GetByActivityTemplateID(Guid ActivityTemplateID, QueryModifier modifier = null)
            {
                // A null modifier is replaced so the filter can be added; a supplied modifier is
                // itself given the filter.
                modifier = modifier ?? new QueryModifier();

                // The filter passes the GUID's type name and its string form to the framework
                // rather than a typed value.
                modifier.AddColumnFilter(new ColumnFilter("ActivityTemplateID", typeof(Guid).FullName, ActivityTemplateID.ToString()));

                return Search(modifier);
            }

            public static ActivityTemplateTimeSlotTemplate NewWithActivityTemplateID(Guid ActivityTemplateID)
            {
                // Presets ActivityTemplateID through the framework's New without checking that the
                // parent exists, unlike GetNew below.
                ActivityTemplateTimeSlotTemplate item = ActivityTemplateTimeSlotTemplate.App.New(new ParameterDictionary().
                    AddTo("ActivityTemplateID", ActivityTemplateID));

                return item;
            }

            /// <summary>
            /// Hides the base GetNew with a version that needs the parent ID; an empty GUID fails
            /// validation, and a parent ID with no matching record throws before any object is
            /// built.
            /// </summary>
            public static new ActivityTemplateTimeSlotTemplate GetNew(Guid ActivityTemplateID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<ActivityTemplateTimeSlotTemplate>(ActivityTemplateID, "ActivityTemplateID", "GetNew", true);

                var activityTemplate = ActivityTemplate.App.Get(ActivityTemplateID);
                if (activityTemplate == null)
                    throw new Exception("The Activity Template specified does not exist! (" + ActivityTemplateID.ToString() + ")");

                // The title starts as a copy of the parent's title, which a caller can then
                // change.
                var toReturn = new ActivityTemplateTimeSlotTemplate()
                {
                    ActivityTemplateTimeSlotTemplateID = Guid.NewGuid(),
                    ActivityTemplateID = ActivityTemplateID,
                    Title = activityTemplate.Title,
                    BlockSizeInMinutes = activityTemplate.DefaultBlockSizeInMinutes,
                    NeededBlocks = 1,
                    MinimumBlocks = 1,
                    MaximumBlocks = 1
                };

                return toReturn;
            }
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Anything that is not this type passes through with the success result unchanged.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                var item = to_delete as ActivityTemplateTimeSlotTemplate;
                if (item == null)
                    return results;

                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    var child_objects_list = "";

                    if (!string.IsNullOrEmpty(child_objects_list))
                        if (results.WasSuccessful) results.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Information,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + child_objects_list
                        });

                    // The transaction is completed only when no failing result was added.
                    if (results.WasSuccessful) transaction.Complete();
                }
                return results;
            }
        }

        [XmlType("ActivityTemplateTimeSlotTemplateFull", Namespace = "https://schemas.example/schemas/ActivityTemplateTimeSlotTemplateFull")]
        public class Full : ActivityTemplateTimeSlotTemplate, IExtend<ActivityTemplateTimeSlotTemplate, ActivityTemplateTimeSlotTemplate.Full>
        {
            public Full() : base() { }

            /// <summary>
            /// Fills the inherited and extra properties by applying values from one source object;
            /// the array overload below applies several sources in turn.
            /// </summary>
            public Full(object obj) : base() { ApplicationCommon.Apply(this, new object[] { obj }); }

            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Filled from the joined ActivityTemplate row under the name given in the ForeignKey
            /// attribute on ActivityTemplateID.
            /// </summary>
            [DataField]
            [NiceName("Activity Template")]
            public string ActivityTemplateTitle { get; set; }
        }

        public class ActivityTemplateTimeSlotTemplatePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                // Starts from a null modifier, so the search is unfiltered and sorted by Title.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<ActivityTemplateTimeSlotTemplate.Full> results = null;
                var proceedWithSearch = true;
                var pick_key = key as ParameterDictionary ?? new ParameterDictionary();

                if (proceedWithSearch)
                    results = ActivityTemplateTimeSlotTemplate.App.Search(modifier);

                // A null or empty result gives one placeholder item whose value is null, so the
                // list is never empty.
                if (results == null || results.TotalRecords == 0)
                    return new List<PickListItem>()
                {
                   new PickListItem("None to display", (string)null)
                };

                // Each item shows the title and carries the slot's GUID as a string for its value.
                foreach (var r in results)
                    items.Add(new PickListItem(r.Title.ToString(), r.ActivityTemplateTimeSlotTemplateID.ToString()));

                return items;
            }

            /// <summary>
            /// The setter ignores assignments, so the type is always
            /// ActivityTemplateTimeSlotTemplate.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ActivityTemplateTimeSlotTemplate); } set { } }

            public override Type FinderType
            {
                get
                {
                    // Points the pick list at the view class used to find slot records.
                    return typeof(Galsanex.Platform.Application.Views.ActivityTemplateTimeSlotTemplateView);
                }
            }
        }
    }
}
