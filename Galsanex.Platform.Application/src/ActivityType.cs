/*
 * Defines the activity type (shown as "Activity Category") entity, mapped to the tw_ActivityType
 * data row, whose attributes drive validation, display, searching and ordering. The nested App
 * class adds CRUD logic and regroups volunteer-event time slots from ActivityTimeSlot.App by
 * activity type. CascadingDelete runs before a delete: unless the delete is confirmed it reports
 * any activities and activity templates still using the type, and when confirmed it deletes those
 * dependents first, inside one transaction. Full is a flattened shape carrying sign-up and
 * occurrence fields for views. The picklist offers every activity type, sorted by title, as title
 * and ID pairs.
 */
using System;
using System.Data.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
using System.Linq;

namespace Galsanex.Platform.Application
{
    [OrderedTrait]
    [HasDefaultTrait]
    [GenerateNiceView]
    [GenerateOrder("ActivityTypeID", "Title", "Description", "Default", "Order")]
    [ActivityType.CascadingDelete]
    public partial class ActivityType : GalsanexPlatformObject<ActivityType, tw_ActivityType>, IFilterable
    {
        #region property members
        //********************************************************************************//
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewID)]
        [IsRequired]
        [NiceName("Activity Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid ActivityTypeID { get; set; }

        /// <summary>
        /// Required, at most 100 characters, and a new record starts with an empty string, so the
        /// required check needs a real value before saving.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public String Title { get; set; }

        /// <summary>
        /// Optional free text of up to 1000 characters, edited in a text area; it starts empty on
        /// new records.
        /// </summary>
        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1000)]
        [Searchable]
        [NewValue("")]
        [IsTextArea]
        public String Description { get; set; }

        /// <summary>
        /// New records start as not default; the display maps true and false to Yes and No, with
        /// "unknown" as the third label.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public Boolean Default { get; set; }

        /// <summary>
        /// Required but given no NewValue, so a new instance starts at the Int32 default of 0 until
        /// it is set.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public Int32 Order { get; set; }

        /// <summary>
        /// Stamped with the current date when a new object is created and disabled in forms, so
        /// users cannot edit it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Display)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Nullable and disabled; it stays null unless something outside the form sets it.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Stamped with the current date like Created; keeping it current on later saves is not
        /// done in this class.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Display)]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and disabled in forms, like CreatedBy.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        //End Data Fields
        //********************************************************************************//
        #endregion

        #region Constructors
        //********************************************************************************//
        public ActivityType() : base() { }
        /// <summary>
        /// Builds the entity from an existing data row by passing it to the base constructor.
        /// </summary>
        public ActivityType(tw_ActivityType obj) : base(obj) { }
        //********************************************************************************//
        #endregion

        #region Main Object DataContext
        //********************************************************************************//
        public override DataContext GetDataContext()
        {
            // Each call returns a new context that the caller must dispose; the command timeout is
            // in seconds, so 36000 allows queries to run for up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// GetDataContext is an instance override, so static code gets a context through a
        /// throwaway instance; each read yields a separate context.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new ActivityType().GetDataContext() as PlatformDataContext; }
        }
        //********************************************************************************//
        #endregion

        //********************************************************************************//
        #region Filters Interface
        //********************************************************************************//
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // Only FilterID is set, so the count reflects that filter or filter condition alone,
            // with no paging or search text.
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                // The search query and the filter are applied against the same open context, and
                // Count runs inside the using block, before the context is disposed.
                var search_query = App.search_query(ctx, modifier)
                                                                    .Apply(ctx, modifier);
                return search_query.Count();
            }
        }
        //********************************************************************************//
        #endregion

        //********************************************************************************//
        #region Security Interface
        //********************************************************************************//
        public override int GetSystemClassId()
        {
            //No Security Exists
            throw new Exception("The type ActivityType does not have its SystemClassId set!");
        }

        /// <summary>
        /// Returns a fixed name, while GetSystemClassId always throws, so any caller that asks this
        /// type for a system class id fails.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "ActivityType";
            }
        }
        //********************************************************************************//
        #endregion

        //********************************************************************************//
        #region Application Logic
        //********************************************************************************//
        public partial class App : GalsanexCrudApplicationLogic<ActivityType, tw_ActivityType, Full, Guid, App>
        {
            /// <summary>
            /// The volunteer event's activity types (By Activity Type's first level, the By Type
            /// picklist's items), each with its time slots grouped by occurrence as
            /// ActivityTimeSlot.App.GetShapeForVolunteerEvent groups them (SubTimeSlots) and its
            /// slots as sign-up rows (SubTypes). Empty when no volunteer is logged in.
            /// </summary>
            public static List<ActivityType.Full> GetShapeForVolunteerEvent(Guid VolunteerEventID, QueryModifier modifier = null, string FilterByDay = null, string OccurrenceBeginDateTimeString = null, string OccurrenceEndDateTimeString = null, Guid ActivityTypeID = default(Guid), bool DontUseOccurrences = false)
            {
                // Guid.Empty, the parameter's default, is passed on as null, meaning no type
                // filter; a null result becomes an empty list, so this method then returns an
                // empty list instead of null.
                var groups = ActivityTimeSlot.App.GetShapeForVolunteerEvent(VolunteerEventID, modifier, FilterByDay, ActivityTypeID == Guid.Empty ? (Guid?)null : ActivityTypeID, OccurrenceBeginDateTimeString, OccurrenceEndDateTimeString, DontUseOccurrences) ?? new List<ActivityTimeSlot.Full>();
                // Flattens every occurrence group's slots and groups them by activity type.
                // Example: occurrence Mon holds slots A1 and B1, and Tue holds A2. Type A gets
                // SubTimeSlots of Mon (only A1) and Tue (only A2), plus SubTypes rows A1 and A2.
                // Type B gets Mon (only B1) and one SubTypes row, B1. Slots with no type form a
                // group whose ID is Guid.Empty. The title comes from the group's first slot, and
                // the nested Where rescans every occurrence group once per type.
                return groups.SelectMany(g => g.SubTimeSlots).GroupBy(s => s.ActivityTypeID).Select(t => new ActivityType.Full
                {
                    ActivityTypeID = t.Key ?? Guid.Empty,
                    Title = t.First().ActivityTypeTitle,
                    VolunteerEventID = VolunteerEventID,
                    SubTimeSlots = groups.Where(g => g.SubTimeSlots.Any(s => s.ActivityTypeID == t.Key)).Select(g => new ActivityTimeSlot.Full
                    {
                        VolunteerEventID = VolunteerEventID,
                        ActivityTypeID = t.Key,
                        OccurrenceDateDisplay = g.OccurrenceDateDisplay,
                        OccurrenceBeginDateTime = g.OccurrenceBeginDateTime,
                        OccurrenceEndDateTime = g.OccurrenceEndDateTime,
                        OccurrenceBeginDateTimeString = g.OccurrenceBeginDateTimeString,
                        OccurrenceEndDateTimeString = g.OccurrenceEndDateTimeString,
                        SubTimeSlots = g.SubTimeSlots.Where(s => s.ActivityTypeID == t.Key).ToList()
                    }).ToList(),
                    SubTypes = t.Select(s => new ActivityType.Full
                    {
                        ActivityTypeID = t.Key ?? Guid.Empty,
                        Title = s.ActivityTypeTitle,
                        VolunteerEventID = VolunteerEventID,
                        ActivityID = s.ActivityID,
                        ActivityTitle = s.ActivityTitle,
                        ActivityTimeSlotID = s.ActivityTimeSlotID,
                        ActivityTimeSlotTitle = s.Title,
                        OccurrenceID = s.OccurrenceID,
                        AlreadySignedUp = s.AlreadySignedUp,
                        HasSignup = s.HasSignup,
                        NeededBlocks = s.NeededBlocks,
                        SignupDisplay = s.SignupDisplay,
                        DontUseOccurrences = s.DontUseOccurrences
                    }).ToList()
                }).ToList();
            }

            /// <summary>
            /// Returns the sign-up rows of the first type group only, and null rather than an empty
            /// list when there are none. With Guid.Empty no type filter is passed on, so the first
            /// type in result order is taken.
            /// </summary>
            public static List<ActivityType.Full> GetShapeForVolunteerEventForSingle(Guid VolunteerEventID, QueryModifier modifier, string FilterByDay, string OccurrenceBeginDateTimeString, string OccurrenceEndDateTimeString, Guid ActivityTypeID, bool DontUseOccurrences)
            {
                var records = GetShapeForVolunteerEvent(VolunteerEventID, modifier, FilterByDay, OccurrenceBeginDateTimeString, OccurrenceEndDateTimeString, ActivityTypeID, DontUseOccurrences);
                if (records == null || records.Count == 0) return null;
                return records.FirstOrDefault().SubTypes;
            }
        }
        //********************************************************************************//
        #endregion

        //********************************************************************************//
        #region Built In System Filters
        //********************************************************************************//
        public class SystemFilters
        {
            public SystemFilters() { }
        }
        //********************************************************************************//
        #endregion

        //********************************************************************************//
        #region Filters
        //********************************************************************************//
        //*******************************************************************//
        #region Filter List
        //********************************************************************************//
        //********************************************************************************//
        #endregion
        #endregion

        #region Overriden Methods
        //********************************************************************************//
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs in two modes. When not confirmed, it only counts dependents and adds an
            /// Exception result for each kind found, which blocks the delete. When confirmed, it
            /// deletes each dependent and merges their results.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
            {
                var validationResults = ValidationResultCollection.Success;


                // Any object that is not an ActivityType passes straight through with a successful
                // result.
                var thisobj = to_delete as ActivityType;

                if (thisobj == null) return validationResults;

                // Dependent deletes share this read-committed transaction, and Complete is called
                // only when every merged result succeeded, so a single failed child delete keeps
                // the whole set from committing.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var warn_txt = "";

                    // remove all activities and their dependents
                    var activities = Activity.App.GetByActivityTypeID(thisobj.ActivityTypeID);
                    var deleteActivities = 0;

                    // TotalRecords is nullable, and a null total compares as not greater than 0,
                    // so that case skips this block.
                    if (activities != null && activities.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var activity in activities)
                            {
                                // Confirmed is passed on, so each activity's own cascading checks
                                // run in confirmed mode and delete that activity's dependents too.
                                validationResults += Activity.App.Delete(activity.ActivityID, Confirmed);
                            }
                        }
                        else
                        {
                            // With 3 activities, the user sees "Cannot delete because <b>3</b>
                            // Activities are using this Activity Category.", with HTML bold around
                            // the count.
                            deleteActivities += activities.TotalRecords.GetValueOrDefault();
                            if (deleteActivities > 0)
                                validationResults += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Activities are using this Activity Category.", activities.TotalRecords));
                        }
                    }

                    // remove activity templates and their dependents
                    var deleteActivityTemplates = 0;
                    // Checked separately from activities, so one unconfirmed attempt can report
                    // blocking activities and blocking templates together.
                    var activity_templates = ActivityTemplate.App.GetByActivityTypeID(thisobj.ActivityTypeID);
                    if(activity_templates != null && activity_templates.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var activity_template in activity_templates)
                            {
                                validationResults += ActivityTemplate.App.Delete(activity_template.ActivityTemplateID, Confirmed);
                            }
                        }
                        else
                        {
                            deleteActivityTemplates += activity_templates.TotalRecords.GetValueOrDefault();
                            if (deleteActivityTemplates > 0)
                                validationResults += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Activity Templates are using this Activity Category.", activity_templates.TotalRecords));
                        }
                    }

                    if (!String.IsNullOrEmpty(warn_txt) && validationResults.WasSuccessful)
                    {
                        validationResults.AddResult(new ValidationResult()
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                            Message = "Are you sure you want to delete this record?<br/><br/>" + warn_txt
                        });
                    }

                    if (validationResults.WasSuccessful)
                        trans.Complete();
                }

                // Callers check WasSuccessful on this collection to decide whether the delete
                // itself may go ahead.
                return validationResults;
            }
        }
        //********************************************************************************//
        #endregion
        
#region subclasses: pseudoclassing for info convenience
        //********************************************************************************//
        [XmlType("ActivityTypeFull", Namespace = "https://schemas.example/schemas/ActivityTypeFull")]
        public class Full : ActivityType, IExtend<ActivityType, Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Fills the new instance from obj through ApplicationCommon.Apply; the array overload
            /// does the same from args.
            /// </summary>
            public Full(object obj) : base() { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) : base() { ApplicationCommon.Apply(this, args); }

            [DataField]
            public string SignupDisplay { get; set; }
            public Guid? VolunteerEventID { get; set; }
            
            /// <summary>
            /// In GetShapeForVolunteerEvent, type-level rows carry both lists, while the per-slot
            /// rows placed in SubTypes leave them null.
            /// </summary>
            public List<ActivityType.Full> SubTypes { get; set; }
            public List<ActivityTimeSlot.Full> SubTimeSlots { get; set; }

            /// <summary>
            /// The activity, time slot and occurrence fields are filled only on the per-slot rows
            /// built for SubTypes.
            /// </summary>
            [DataField]
            public Guid? ActivityID { get; set; }
            public string ActivityTitle { get; set; }
            public Guid? ActivityTimeSlotID { get; set; }
            public string ActivityTimeSlotTitle { get; set; }
            public Guid? OccurrenceID { get; set; }
            
            /// <summary>
            /// Copied as is from the time slot; null means that slot supplied no value.
            /// </summary>
            public int? AlreadySignedUp { get; set; }

            public bool HasSignup { get; set; }
            public int? NeededBlocks { get; set; }
            /// <summary>
            /// Set only on the occurrence-level ActivityTimeSlot.Full objects in SubTimeSlots; the
            /// type-level and per-slot rows built there leave these null.
            /// </summary>
            public DateTime? OccurrenceBeginDateTime { get; set; }
            public DateTime? OccurrenceEndDateTime { get; set; }
            public string OccurrenceBeginDateTimeString { get; set; }
            public string OccurrenceEndDateTimeString { get; set; }
            /// <summary>
            /// Copied from each slot, so rows under one type can differ in this flag.
            /// </summary>
            [DataField]
            public bool DontUseOccurrences { get; set; }
        }
#endregion
        
#region Picklist
        //********************************************************************************//
        //********************************************************************************//
        public class ActivityTypePickList : Galsanex.Common.Admin.Views.PickList
        {

            /// <summary>
            /// Returns every activity type sorted by title, whatever the key holds. Item values are
            /// the ID GUIDs in their default hyphenated string form.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var list = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<ActivityType.Full> activityTypes = null;
                var toSearch = true;

                var parms = key as ParameterDictionary ?? new ParameterDictionary();
                if (parms != null)
                {

                }

                if(toSearch) activityTypes = ActivityType.App.Search(modifier);

                // No results yield a single "None to display" item whose value is null, so the
                // list is never empty; a null TotalRecords is not 0 and falls through to the loop.
                if (activityTypes == null || activityTypes.TotalRecords == 0)
                {
                    return new List<PickListItem>() {
                        new PickListItem("None to display", null)
                    };
                }

                foreach (var activityType in activityTypes)
                    list.Add(new PickListItem(activityType.Title.ToString(), activityType.ActivityTypeID.ToString()));

                return list;
            }
            /// <summary>
            /// The setter discards any value, so this always reports ActivityType.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ActivityType); } set { } }
            /// <summary>
            /// Names the view type used to find and browse activity types from the picklist.
            /// </summary>
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.ActivityTypeView); } }

        }
        //********************************************************************************//
        //********************************************************************************//
#endregion

    }
}
