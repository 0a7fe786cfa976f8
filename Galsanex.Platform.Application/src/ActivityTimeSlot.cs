/*
 * Models a volunteer time slot under an Activity, in one of two forms chosen by UseOccurrences. In
 * the block form, volunteers take a count of fixed-minute blocks. In the occurrence form, they
 * sign up for Occurrence rows whose ParentID is the slot. The attributed properties feed the
 * GalsanexPlatformObject base and its search/CRUD machinery. The nested App class holds static
 * reads that build signup and calendar view models, and writes that create, reconcile or remove
 * VolunteerSignup rows, several inside read-committed transactions completed only when validation
 * succeeds. Validates checks the block counts, CascadingDelete refuses deletes while signups
 * exist, and Full carries joined and computed display fields.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Data = Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
	[ActivityTimeSlot.Validates]
	[GenerateOrder(nameof(ActivityTimeSlotID), nameof(ActivityID), nameof(RecurrenceRuleID), nameof(Title), nameof(TimeDescription), nameof(BeginDate), nameof(EndDate), nameof(NeededBlocks), nameof(BlockSizeInMinutes), nameof(MinimumBlocks), nameof(MaximumBlocks))]
	[ActivityTimeSlot.CascadingDelete]
	public partial class ActivityTimeSlot : GalsanexPlatformObject<ActivityTimeSlot, Data.tw_ActivityTimeSlot>, IFilterable
	{
		#region Generated Properties

		/// <summary>
		/// Primary key, given a fresh Guid for new records by NewValue and hidden from editors;
		/// New(Guid) assigns one itself and SaveNew overwrites it with the id the caller supplies.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[NiceName("Activity Time Slot")]
		[Sortable]
		[Disabled]
		public Guid ActivityTimeSlotID {get;set;}

		/// <summary>
		/// Required owner of the slot; the ForeignKey attribute pairs it with the Activity title,
		/// which Full exposes as ActivityTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(Activity.ActivityPickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(Activity), nameof(Activity.Title), "ActivityTitle", "Activity")]
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[NiceName("Activity")]
		[Sortable]
		public Guid ActivityID {get;set;}

		/// <summary>
		/// Optional link to a RecurrenceRule, displayed by the rule's Frequency;
		/// GetByRecurrenceRuleID filters on it and NewWithRecurrenceRuleID seeds it.
		/// </summary>
		[PicklistField(PicklistName = typeof(RecurrenceRule.RecurrenceRulePickList), Mode = PicklistMode.DropDown)]
		[ForeignKey(typeof(RecurrenceRule), nameof(RecurrenceRule.Frequency), "RecurrenceRuleTitle", "RecurrenceRule")]
		[DataField]
		[DoNotEncode]
		[NiceName("Recurrence Rule")]
		[Sortable]
		public Guid? RecurrenceRuleID {get;set;}

		/// <summary>
		/// Selects the slot form: true means signups attach to Occurrence rows parented by this
		/// slot, false means block signups. Validates caps Minimum/MaximumBlocks by NeededBlocks
		/// only when this is false, and GetShapeForVolunteerEvent lists false slots as general
		/// activities without times.
		/// </summary>
		[IsRequired]
		[NewValue(true)]
		[DataField]
		[DoNotEncode]
		[NiceName("Use Occurrences")]
		[BoolDisplay("Yes", "No", "unknown")]
		[Sortable]
		public bool UseOccurrences {get;set;}

		/// <summary>
		/// Required, at most 100 characters; SaveNew copies it from Changes and New(Guid) copies
		/// the activity's title.
		/// </summary>
		[IsRequired]
		[DataField]
		[DoNotEncode]
		[NiceName("Title")]
		[StringLength(100)]
		[Sortable]
		[Searchable]
		[NewValue("")]
		public string Title {get;set;}

		/// <summary>
		/// Free text shown with the slot; the date help texts below point here for any fulfilment
		/// time frame, since BeginDate and EndDate only gate signups.
		/// </summary>
		[DataField]
		[DoNotEncode]
		[NiceName("Time Description")]
		[StringLength(1000)]
		[Sortable]
		[Searchable]
		[NewValue("")]
		public string TimeDescription {get;set;}

		/// <summary>
		/// Kept as a string rather than a DateTime, so the ManagedDate and display attributes
		/// handle its formatting; SaveNew sets it from Changes only for block slots.
		/// </summary>
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReallyLongDate)]
		[ManagedDate]
		[NiceName("Day Block-Signups Open", "This is the <em>first day</em> that volunteers can begin signing up for blocks for this opportunity. Signups for blocks of time will not be available in the volunteer portal <em>before</em> this day.<br /><br />Note: this field only affects when a volunteer may sign up for blocks, this field does <strong>not</strong> determine when a volunteer must fulfill their commitment. Once a person volunteers for a block of time, they may fulfill their commitment at any time they'd like to. If you want the volunteer to fulfill their commitment within a specific time frame, you should specify that in the 'Time Description' field above.")]
		[Sortable]
		[Searchable]
		public string BeginDate {get;set;}

		/// <summary>
		/// Same string storage as BeginDate; SaveNew copies it verbatim for block slots and leaves
		/// it unset for occurrence slots.
		/// </summary>
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReallyLongDate)]
		[ManagedDate]
		[NiceName("Day Block-Signups Close", "This is the <em>last day</em> that volunteers can sign up for blocks for this opportunity. Signups for blocks of time will not be available in the volunteer portal <em>after</em> this day.<br /><br />Note: this field only affects when a volunteer may sign up for blocks, this field does <strong>not</strong> determine when a volunteer must fulfill their commitment. Once a person volunteers for a block of time, they may fulfill their commitment at any time they'd like to. If you want the volunteer to fulfill their commitment within a specific time frame, you should specify that in the 'Time Description' field above.")]
		[Sortable]
		[Searchable]
		public string EndDate {get;set;}

		/// <summary>
		/// For block slots, the total blocks wanted from all volunteers. For occurrence slots,
		/// SaveNew fills it from SignupsNeededPerOccurrence and the signup display uses it as an
		/// occurrence's capacity when the occurrence has no positive Capacity.
		/// </summary>
		[IsRequired]
		[NewValue(1)]
		[DataField]
		[DoNotEncode]
		[NiceName("Needed Blocks")]
		[Sortable]
		public int NeededBlocks {get;set;}

		/// <summary>
		/// Minutes per block, multiplied by block counts for signup minutes and display strings (3
		/// blocks of 30 gives 90 minutes). SaveNew stores 0 for occurrence slots; New(Guid) and
		/// GetNewFull copy the activity's DefaultBlockSizeMinutes.
		/// </summary>
		[IsRequired]
		[NewValue(60)]
		[DataField]
		[DoNotEncode]
		[NiceName("Block Size (In Minutes)", "The time, in minutes, that each block should last. The default number in this field comes from the number you entered when you set up the volunteer activity; however, you can edit this to change the size of the block if you'd like. Traditionally, blocks of volunteer time are 30 minutes or 60 minutes long and if a volunteer wants to sign up for more time, they can volunteer for multiple blocks. However, feel free to make the block size as short or as long as you need.")]
		[Sortable]
		public int BlockSizeInMinutes {get;set;}

		/// <summary>
		/// Fewest blocks one volunteer may take; for occurrence slots ReconcileOccurrenceSignups
		/// applies it to the number of chosen occurrences, but a choice of zero is still accepted.
		/// </summary>
		[IsRequired]
		[NewValue(1)]
		[DataField]
		[DoNotEncode]
		[NiceName("Minimum Blocks")]
		[Sortable]
		public int MinimumBlocks {get;set;}

		/// <summary>
		/// Most blocks one volunteer may take; ReconcileOccurrenceSignups rejects larger occurrence
		/// selections and GetBlockSummaryFor caps YourMax with it.
		/// </summary>
		[IsRequired]
		[NewValue(1)]
		[DataField]
		[DoNotEncode]
		[NiceName("Maximum Blocks")]
		[Sortable]
		public int MaximumBlocks {get;set;}

		/// <summary>
		/// Creation time, set to now on new records and disabled in editors; Modified below follows
		/// the same pattern.
		/// </summary>
		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReallyLongDate)]
		[NiceName("Created")]
		[Sortable]
		public DateTime Created {get;set;}
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NiceName("Created By")]
		[Sortable]
		public Guid? CreatedBy {get;set;}


		[IsRequired]
		[NewValue(NewValue.SpecialValue.Now)]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.ReallyLongDate)]
		[NiceName("Modified")]
		[Sortable]
		public DateTime Modified {get;set;}

		[DataField]
		[DoNotEncode]
		[Disabled]
		[NiceName("Modified By")]
		[Sortable]
		public Guid? ModifiedBy {get;set;}
		#endregion //Generated Properties


		#region Constructors
		/// <summary>
		/// Parameterless constructor; NewDataContext also builds a throwaway instance this way just
		/// to reach GetDataContext.
		/// </summary>
		public ActivityTimeSlot()
			: base()
		{
		}

		/// <summary>
		/// Wraps a LINQ-to-SQL row by passing it to the base constructor.
		/// </summary>
		public ActivityTimeSlot(Data.tw_ActivityTimeSlot obj)
			: base(obj)
		{ }
		#endregion //Constructors

		/// <summary>
		/// Returns a new context on every call; callers own it and dispose it in a using block.
		/// </summary>
		public override DataContext GetDataContext()
		{
			// LINQ-to-SQL CommandTimeout is in seconds, so 36000 allows queries to run up to ten
			// hours.
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

        /// <summary>
        /// Static access to a fresh context for the App methods; each read creates a separate
        /// context, so every using block disposes only its own.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get { return new ActivityTimeSlot().GetDataContext() as Data.PlatformDataContext; }
        }

        /// <summary>
        /// Editor view the framework opens for this type.
        /// </summary>
        public override Type GetEditorViewType()
        {
            return typeof(Views.ActivityTimeSlotView);
        }

        /// <summary>
        /// Counts the records a saved filter (or filter condition) matches, by putting its id on a
        /// fresh modifier and running the standard search query.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            using (var ctx = NewDataContext)
            {
                // Builds the base query on this context; Apply then adds the filter so that Count
                // runs as a database count.
                var query = App.search_query(ctx, modifier);
                int count = query.Apply(ctx, modifier).Count();
                return count;
            }
        }
        /// <summary>
        /// Class id stamped as ParentSystemClassID on Occurrence and RecurrenceRule rows created by
        /// SaveNew, together with ParentID, so it must stay stable for those parent links to
        /// resolve.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 1601;
        }
        
        /// <summary>
        /// Name under which permissions for this type are looked up.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "ActivityTimeSlot";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<ActivityTimeSlot, Data.tw_ActivityTimeSlot, Full, System.Guid, App>
		{
            

            //Add non-generated methods and logic here
            public static PagedResult<Full> GetByRecurrenceRuleID(Guid RecurrenceRuleID, QueryModifier modifier = null)
            {
                // A null modifier is replaced so callers may omit it; when one is passed, the
                // column filter is added to the caller's own object.
                modifier = modifier ?? new QueryModifier();
                // The filter carries the Guid as a string, with "System.Guid" naming the column
                // type to compare against.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("RecurrenceRuleID", "System.Guid", RecurrenceRuleID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new slot through New with RecurrenceRuleID preset from the parameter
            /// dictionary.
            /// </summary>
            public static ActivityTimeSlot NewWithRecurrenceRuleID(Guid RecurrenceRuleID)
            {
                var obj = New(new ParameterDictionary().AddTo("RecurrenceRuleID", RecurrenceRuleID));
                return obj;
            }

            /// <summary>
            /// Same pattern as GetByRecurrenceRuleID, filtering on the owning activity instead.
            /// </summary>
            public static PagedResult<Full> GetByActivityID(Guid ActivityID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ActivityID", "System.Guid", ActivityID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates a new slot through New with ActivityID preset.
            /// </summary>
            public static ActivityTimeSlot NewWithActivityID(Guid ActivityID)
            {
                var obj = New(new ParameterDictionary().AddTo("ActivityID", ActivityID));
                return obj;
            }

            /// <summary>
            /// Adds a computed AvailableBlocks column to search results: NeededBlocks minus the
            /// blocks in all of the slot's signups.
            /// </summary>
            public override Dictionary<string, Expression<Func<Data.tw_ActivityTimeSlot, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                var additional = new Dictionary<string, Expression<Func<Data.tw_ActivityTimeSlot, object>>>();
                // The int? cast makes Sum yield null when there are no signups (SQL SUM over no
                // rows is NULL), so ?? 0 applies: needed 10 with signups of 3 and 4 gives 3, and
                // with no signups gives 10.
                additional.Add("AvailableBlocks", x => x.NeededBlocks - (x.tw_VolunteerSignups.Select(vs => (int?)vs.NumberOfBlocks).Sum() ?? 0));
                return additional;
            }
            /// <summary>
            /// Seeds an editor model for a new slot; with a known activity, the title and block
            /// size come from it, and otherwise they keep New's defaults.
            /// </summary>
            public static Full GetNewFull(Guid? ActivityID)
            {
                var full = new Full(New());
                if(ActivityID != null)
                {
                    var act = Activity.App.Get(ActivityID.Value);
                    if(act != null)
                    {
                        full.Title = act.Title;
                        full.BlockSizeInMinutes = act.DefaultBlockSizeMinutes;
                    }
                }
                // Set after the activity lookup, so every new model starts with one signup needed
                // per occurrence.
                full.SignupsNeededPerOccurrence = 1;
                return full;
            }

            /// <summary>
            /// View model for the occurrence signup page: Selected holds the requested occurrence,
            /// Already the other occurrences the volunteer holds on this slot, and Rest the
            /// upcoming occurrences they could still add.
            /// </summary>
            public class OccurrenceTimeSlotWrapper
            {
                public string ActivityTitle { get; set; }
                public string Title { get; set; }
                public string ActivityInstructions { get; set; }
                public string ActivityDescription { get; set; }

                /// <summary>
                /// Copied from the slot's MinimumBlocks and MaximumBlocks; for occurrence slots,
                /// each block is one occurrence.
                /// </summary>
                public int MinimumSignups { get; set; }
                public int MaximumSignups { get; set; }
                public int SignedUpFor { get; set; }
                /// <summary>
                /// Derived from the volunteer's signup count and clamped at zero in
                /// GetFullWithOccurrenceForSignupDisplay.
                /// </summary>
                public int RemainingNeeded { get; set; }
                public int RemainingPossible { get; set; }

                public bool SendReminders { get; set; }

                /// <summary>
                /// Each list holds rows for the checkboxes the page renders, with Checked and
                /// Disabled already decided.
                /// </summary>
                public List<OccurrenceTimeSlotForDisplay> Selected { get; set; }
                public List<OccurrenceTimeSlotForDisplay> Already { get; set; }
                public List<OccurrenceTimeSlotForDisplay> Rest { get; set; }
            }

            /// <summary>
            /// One occurrence row on the signup page, with times already converted to the client
            /// time zone.
            /// </summary>
            public class OccurrenceTimeSlotForDisplay
            {
                public Guid OccurrenceID { get; set; }

                public DateTime BeginDateTime { get; set; }
                public DateTime EndDateTime { get; set; }
                public string TimesDisplay { get; set; }
                /// <summary>
                /// Capacity: the occurrence's positive Capacity, or else the slot's NeededBlocks.
                /// </summary>
                public int MaxSignups { get; set; }
                /// <summary>
                /// Volunteer titles of the signups already on this occurrence; its count is
                /// compared with MaxSignups to decide fullness.
                /// </summary>
                public List<string> AlreadySignups { get; set; }
                public List<Guid> SignedUpVolunteerIDs { get; set; }
                
                /// <summary>
                /// Volunteer commitments overlapping this occurrence, as found by
                /// FindConflictsForVolunteerSignups; left null on Already rows.
                /// </summary>
                public List<Occurrence.Full> Conflicts { get; set; }
                
                /// <summary>
                /// Initial checkbox state; ReconcileOccurrenceSignups later receives the checked
                /// occurrence ids.
                /// </summary>
                public bool Checked { get; set; }
                public bool Disabled { get; set; }
            }

            /// <summary>
            /// Builds the signup page model for the logged-in volunteer on one occurrence of a
            /// slot. Returns null with no login or an unknown slot, and throws when the occurrence
            /// does not exist.
            /// </summary>
            public static OccurrenceTimeSlotWrapper GetFullWithOccurrenceForSignupDisplay(Guid ActivityTimeSlotID, Guid OccurrenceID)
            {
                // The result is personal: counts, checked states and conflicts are all computed
                // against this volunteer.
                var vol = Volunteer.App.GetLoggedIn();
                if (vol == null) return null;
                OccurrenceTimeSlotWrapper wrapper = new OccurrenceTimeSlotWrapper();

                // GetFull runs the search projection, so Activity and Recurrence titles come
                // joined in.
                var timeslot = GetFull(ActivityTimeSlotID);
                if (timeslot == null) return null;

                var signups = VolunteerSignup.App.GetByActivityTimeSlotID(timeslot.ActivityTimeSlotID, null);

                // Search with no modifier loads time slots with no filter applied; they are passed
                // to conflict detection together with the volunteer's occurrences.
                var all_timeslots = Search(null).PagedData;
                // The activity is read without a null check, so the slot's activity must exist for
                // the page to build.
                var activity = Activity.App.Get(timeslot.ActivityID);

                wrapper.ActivityInstructions = activity.Instructions;
                wrapper.ActivityDescription = activity.Description;
                wrapper.ActivityTitle = activity.Title;
                wrapper.Title = timeslot.Title;
                wrapper.MaximumSignups = timeslot.MaximumBlocks;
                wrapper.MinimumSignups = timeslot.MinimumBlocks;

                // The reminder checkbox starts from the client-wide default setting.
                wrapper.SendReminders = VolunteerSignupUserAlertOnByDefault.GetValue();

                // Counts signup rows, one per occurrence, so each held occurrence uses one of
                // Min/Max: with Max 5, Min 2 and 3 held, RemainingPossible is 2 and
                // RemainingNeeded is clamped from -1 to 0.
                var alreadyloggedinCount = signups.Where(x => x.VolunteerID == vol.VolunteerID).Count();
                var remainingPossible = wrapper.MaximumSignups - alreadyloggedinCount;
                if (remainingPossible < 0) remainingPossible = 0;
                var remainingNeeded = wrapper.MinimumSignups - alreadyloggedinCount;
                if (remainingNeeded < 0) remainingNeeded = 0;
                wrapper.SignedUpFor = alreadyloggedinCount;
                wrapper.RemainingPossible = remainingPossible;
                wrapper.RemainingNeeded = remainingNeeded;

                var all_volunteer_occurrences = Occurrence.App.GetAllForVolunteer(vol.VolunteerID);

                // UTC now is compared with stored occurrence times, which are converted with
                // NormalizeToClientTimezone only for display.
                var now = DateTime.UtcNow;
                var occurren = Occurrence.App.Get(OccurrenceID);
                // Raised whenever the lookup finds nothing, including for an id that is set but
                // unknown.
                if (occurren == null) throw new Exception("OccurrenceID was not provided!");
                // Deferred query over the in-memory signup list; it is enumerated again for titles
                // and for volunteer ids.
                var thisoccsignups = signups.Where(x => x.OccurrenceID == occurren.OccurrenceID);

                var begin = occurren.BeginDateTime.NormalizeToClientTimezone();
                var end = occurren.EndDateTime.NormalizeToClientTimezone();

                // Capacity > 0 is false for a null Capacity under lifted comparison, so a null or
                // zero capacity both fall back to NeededBlocks: Capacity 4 gives 4, null gives
                // NeededBlocks.
                var selected = new OccurrenceTimeSlotForDisplay()
                {
                    OccurrenceID = occurren.OccurrenceID,
                    BeginDateTime = begin,
                    EndDateTime = end,
                    MaxSignups = occurren.Capacity > 0 ? occurren.Capacity.Value : timeslot.NeededBlocks,
                    AlreadySignups = thisoccsignups.Select(x => x.VolunteerTitle).ToList(),
                    SignedUpVolunteerIDs = thisoccsignups.Select(x => x.VolunteerID).ToList(),
                    TimesDisplay = Occurrence.App.MakeOccurrenceTimeDisplayFromClientDates(begin, end),
                    Conflicts = Occurrence.App.FindConflictsForVolunteerSignups(occurren, all_volunteer_occurrences, all_timeslots),
                };

                // Conflicts can be null, so both null and empty mean no conflict.
                var any_conflicts = selected.Conflicts != null && selected.Conflicts.Count > 0;

                // The requested occurrence is pre-checked unless it is full or conflicting; in
                // those cases it stays checked only if the volunteer already holds it.
                if (selected.MaxSignups == selected.AlreadySignups.Count || any_conflicts)
                {
                    if (selected.SignedUpVolunteerIDs.Contains(vol.VolunteerID)) selected.Checked = true;
                }
                else
                {
                    selected.Checked = true;
                }

                // Locked when it conflicts, or when it is full without this volunteer: capacity 3
                // with three other volunteers gives disabled and unchecked.
                selected.Disabled = any_conflicts || (selected.MaxSignups == selected.AlreadySignups.Count() && !selected.SignedUpVolunteerIDs.Contains(vol.VolunteerID));

                wrapper.Selected = new List<OccurrenceTimeSlotForDisplay>() { selected };

                // Every occurrence parented by this slot, past and future alike.
                var alloccs = Occurrence.App.GetByParentID(timeslot.ActivityTimeSlotID, null).PagedData;

                // Materialised once so that the per-occurrence checks below scan a list instead of
                // re-running the filter.
                var already_signups = signups
                    .Where(x => x.VolunteerID == vol.VolunteerID)
                    .ToList();

                // Occurrences the volunteer already holds, other than the selected one; these
                // render checked so that keeping them is the default.
                var already = alloccs
                    .Where(x => already_signups.Where(s => s.OccurrenceID == x.OccurrenceID && s.OccurrenceID != selected.OccurrenceID).Count() > 0)
                    .ToList();
                // Already rows carry no Conflicts; a row whose occurrence has already begun is
                // disabled, so past commitments cannot be unchecked.
                wrapper.Already = already.Select(occur =>
                {
                    var bysups = signups.Where(o => o.OccurrenceID == occur.OccurrenceID);
                    var b = occur.BeginDateTime.NormalizeToClientTimezone();
                    var e = occur.EndDateTime.NormalizeToClientTimezone();
                    var ofd = new OccurrenceTimeSlotForDisplay()
                    {
                        OccurrenceID = occur.OccurrenceID,
                        BeginDateTime = b,
                        EndDateTime = e,
                        MaxSignups = occur.Capacity > 0 ? occur.Capacity.Value : timeslot.NeededBlocks,
                        AlreadySignups = bysups.Select(s => s.VolunteerTitle).ToList(),
                        TimesDisplay = Occurrence.App.MakeOccurrenceTimeDisplayFromClientDates(b, e),
                        Checked = true,
                    };

                    ofd.Disabled = (occur.BeginDateTime < now) || (bysups.Where(x => x.VolunteerID == vol.VolunteerID).Count() == 0 && ofd.MaxSignups == ofd.AlreadySignups.Count() && !selected.SignedUpVolunteerIDs.Contains(vol.VolunteerID));

                    return ofd;
                }).ToList();

                // The remaining occurrences: not selected, not already held, and beginning now or
                // later, so past ones never appear here.
                var rest = alloccs
                    .Where(x => x.OccurrenceID != OccurrenceID && already.Where(y => y.OccurrenceID == x.OccurrenceID).Count() == 0)
                    .Where(x => x.BeginDateTime >= now)
                    .ToList();
                // Rest rows start unchecked, and each gets its own conflict check against the
                // volunteer's other commitments.
                wrapper.Rest = rest.Select(occur =>
                {
                    // Signups on this occurrence feed both the fullness test and whether the
                    // volunteer is among them.
                    var bysups = signups.Where(o => o.OccurrenceID == occur.OccurrenceID && o.OccurrenceID != selected.OccurrenceID);
                    var b = occur.BeginDateTime.NormalizeToClientTimezone();
                    var e = occur.EndDateTime.NormalizeToClientTimezone();
                    var ofd = new OccurrenceTimeSlotForDisplay()
                    {
                        OccurrenceID = occur.OccurrenceID,
                        BeginDateTime = b,
                        EndDateTime = e,
                        MaxSignups = occur.Capacity > 0 ? occur.Capacity.Value : timeslot.NeededBlocks,
                        AlreadySignups = bysups.Select(s => s.VolunteerTitle).ToList(),
                        TimesDisplay = Occurrence.App.MakeOccurrenceTimeDisplayFromClientDates(b, e),

                        Checked = false,
                        Conflicts = Occurrence.App.FindConflictsForVolunteerSignups(occur, all_volunteer_occurrences, all_timeslots),
                    };

                    // Disabled when conflicting, or when full and none of the signups belong to
                    // this volunteer.
                    ofd.Disabled = (ofd.Conflicts != null && ofd.Conflicts.Count > 0) || (ofd.MaxSignups == ofd.AlreadySignups.Count() && !bysups.Any(x => x.VolunteerID == vol.VolunteerID));

                    return ofd;
                }).ToList();
                return wrapper;
            }

            /// <summary>
            /// The block counts of a block time slot for a volunteer: the slot's minimum, maximum
            /// and needed blocks, the blocks all volunteers signed up for, and the range this
            /// volunteer may choose (their own signup can be changed, so it is not counted against
            /// them). Null when the slot does not exist.
            /// </summary>
            public static ActivityTimeSlotBlocksSummary GetBlockSummaryFor(Guid ActivityTimeSlotID, Guid VolunteerID)
            {
                // Null when the slot is missing, matching the summary's contract.
                var slot = Get(ActivityTimeSlotID);
                if (slot == null) return null;
                using (var ctx = NewDataContext)
                {
                    // Withdrawn signups are excluded from every total below; the query stays
                    // deferred, so each Sum is a separate database query.
                    var signups = ctx.tw_VolunteerSignups.Where(x => x.ActivityTimeSlotID == ActivityTimeSlotID && x.WithdrawnOn == null);
                    // The int? cast with ?? 0 turns SUM over no rows (NULL) into 0.
                    var all = signups.Sum(x => (int?)x.NumberOfBlocks) ?? 0;
                    var yours = signups.Where(x => x.VolunteerID == VolunteerID).Sum(x => (int?)x.NumberOfBlocks) ?? 0;
                    // Logged blocks are this volunteer's non-withdrawn signups that have a
                    // CompletedOn.
                    var logged = signups.Where(x => x.VolunteerID == VolunteerID && x.CompletedOn != null).Sum(x => (int?)x.NumberOfBlocks) ?? 0;
                    int size = slot.BlockSizeInMinutes;
                    // BlocksLeft floors at 0, and YourMin is at least 1 even if MinimumBlocks is
                    // 0.
                    var summary = new ActivityTimeSlotBlocksSummary
                    {
                        BlockSizeInMinutes = size,
                        NeededBlocks = slot.NeededBlocks,
                        TotalMin = slot.MinimumBlocks,
                        TotalMax = slot.MaximumBlocks,
                        AlreadySignedUp = all,
                        AlreadyLogged = logged,
                        BlocksLeft = Math.Max(0, slot.NeededBlocks - all),
                        YourMin = Math.Max(1, slot.MinimumBlocks)
                    };
                    // A MaximumBlocks of 0 or less means no per-volunteer cap; the volunteer's own
                    // blocks are added back because re-choosing can reuse them. Needed 10, Max 4,
                    // all 8 of which yours 2: BlocksLeft 2, YourMax min(4, 4) = 4; with yours 0 it
                    // is min(4, 2) = 2.
                    summary.YourMax = Math.Min(slot.MaximumBlocks > 0 ? slot.MaximumBlocks : int.MaxValue, summary.BlocksLeft + yours);
                    // Display strings turn block counts into minutes (count × block size) before
                    // formatting them as hours and minutes.
                    summary.TotalMinDisplay = DateTimeHelper.MakeNiceMinutesDisplay(summary.TotalMin * size, " hour", " minute");
                    summary.TotalMaxDisplay = DateTimeHelper.MakeNiceMinutesDisplay(summary.TotalMax * size, " hour", " minute");
                    summary.YourMinDisplay = DateTimeHelper.MakeNiceMinutesDisplay(summary.YourMin * size, " hour", " minute");
                    summary.YourMaxDisplay = DateTimeHelper.MakeNiceMinutesDisplay(summary.YourMax * size, " hour", " minute");
                    summary.AlreadySignedUpDisplay = DateTimeHelper.MakeNiceMinutesDisplay(all * size, " hour", " minute");
                    summary.AlreadyLoggedDisplay = DateTimeHelper.MakeNiceMinutesDisplay(logged * size, " hour", " minute");
                    summary.NeededBlocksDisplay = DateTimeHelper.MakeNiceMinutesDisplay(summary.NeededBlocks * size, " hour", " minute");
                    return summary;
                }
            }

            /// <summary>
            /// Returns the SubTimeSlots of the first group from GetShapeForVolunteerEvent, or null
            /// when there are none. Groups are ordered by begin time with null first, so the
            /// general no-times group wins when present.
            /// </summary>
            public static List<Full> GetShapeForVolunteerEventForSingle(Guid VolunteerEventID, QueryModifier modifier, string FilterByDay, Guid? ActivityTypeID, string OccurrenceBeginDateTimeString, string OccurrenceEndDateTimeString, bool DontUseOccurrences)
            {
                // All arguments pass through unchanged, so the filtering and login rules are those
                // of GetShapeForVolunteerEvent.
                var res = GetShapeForVolunteerEvent(VolunteerEventID, modifier, FilterByDay, ActivityTypeID, OccurrenceBeginDateTimeString, OccurrenceEndDateTimeString, DontUseOccurrences);
                if (res == null || res.Count == 0) return null;
                else return res.FirstOrDefault().SubTimeSlots;

                
            }
            /// <summary>
            /// Groups an event's time slots for display: one group per distinct occurrence
            /// begin/end pair, plus a general group for block slots when no occurrence time is
            /// requested. Each group lists its slots and one ActivityType entry per type. Returns
            /// null with no logged-in volunteer.
            /// </summary>
            public static List<Full> GetShapeForVolunteerEvent(Guid VolunteerEventID, QueryModifier modifier, string FilterByDay, Guid? ActivityTypeID, string OccurrenceBeginDateTimeString, string OccurrenceEndDateTimeString, bool DontUseOccurrences)
            {

                //There's no guarantee that the occurrence begin and end dates are specified if a volunteer is viewing the simple site.
                //When they are not specified, no querying is done on them; the time slots that don't use occurrences are listed
                //and the occurrence time slots are appended. An in-house person will always be specifying the occurrence dates.

                var volunteer = Volunteer.App.GetLoggedIn();
                // HasSignup and the counts below depend on the volunteer, so nothing is built
                // without a login.
                if (volunteer == null) return null;

                // Convert.ToDateTime parses with the current culture; SpecifyKind then marks the
                // value UTC without shifting it, so the string must already hold the stored UTC
                // time to match exactly.
                DateTime? occur_begin = !string.IsNullOrEmpty(OccurrenceBeginDateTimeString) ? (DateTime?)Convert.ToDateTime(OccurrenceBeginDateTimeString) : (DateTime?)null;
                if (occur_begin != null) occur_begin = DateTime.SpecifyKind(occur_begin.Value, DateTimeKind.Utc);
                DateTime? occur_end = !string.IsNullOrEmpty(OccurrenceEndDateTimeString) ? (DateTime?)Convert.ToDateTime(OccurrenceEndDateTimeString) : (DateTime?)null;
                if (occur_end != null) occur_end = DateTime.SpecifyKind(occur_end.Value, DateTimeKind.Utc);
                // Only the first search term is used; the null-conditionals make a null modifier
                // or a null Searches give no search.
                string search = (modifier == null ? null : modifier.Searches)?.FirstOrDefault()?.Value;
                // Searches are cleared on the caller's modifier before Apply runs, because the
                // term is matched here against slot, activity and activity type titles instead.
                if (modifier != null) modifier.Searches = null;

                using (var ctx = NewDataContext)
                {
                    var times = ctx.tw_ActivityTimeSlots;
                    var occurrences = ctx.tw_Occurrences;

                    // Inner join on ParentID, so slots without occurrences drop out and a slot
                    // appears once per occurrence.
                    var o1 = from at in times
                                join o in occurrences
                                    on at.ActivityTimeSlotID equals o.ParentID
                                select new { at, o };

                    // Occurrence rows of the event, filtered by optional activity type and search;
                    // when a begin time is given, both begin and end must equal the requested pair
                    // exactly.
                    var sub = from at in o1
                              where
                              (
                                  (at.at.tw_Activity.VolunteerEventID == VolunteerEventID)
                                  && (ActivityTypeID == null || ActivityTypeID == at.at.tw_Activity.ActivityTypeID)
                                  && (search == null || search == "" ||
                                      (at.at.Title.Contains(search)) ||
                                      (at.at.tw_Activity.Title.Contains(search)) ||
                                      (at.at.tw_Activity.tw_ActivityType.Title.Contains(search))
                                  )
                                  && (occur_begin == null || (at.o.BeginDateTime == occur_begin && at.o.EndDateTime == occur_end))
                              )
                              select new Full(at.at)
                              {
                                  // Full(at.at) copies the row's fields first; this initializer
                                  // then adds the per-occurrence values and the joined titles.
                                  Title = at.at.Title,
                                  OccurrenceBeginDateTime = at.o.BeginDateTime,
                                  OccurrenceEndDateTime = at.o.EndDateTime,
                                  OccurrenceID = at.o.OccurrenceID,
                                  AlreadySignedUp = at.at.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == at.o.OccurrenceID).Count(),
                                  HasSignup = at.at.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == at.o.OccurrenceID && vs.VolunteerID == volunteer.VolunteerID).Count() > 0,
                                  NeededBlocks = at.at.NeededBlocks,
                                  ActivityTitle = at.at.tw_Activity.Title,
                                  ActivityTypeID = at.at.tw_Activity.ActivityTypeID,
                                  ActivityTypeTitle = at.at.tw_Activity.tw_ActivityType.Title
                              };
                    // Block slots (UseOccurrences false) of the event with the same type and
                    // search filters; their occurrence fields stay null, which later places them
                    // in the general group.
                    var oth = from at in times
                              where
                              (
                                  (at.tw_Activity.VolunteerEventID == VolunteerEventID)
                                  && at.UseOccurrences == false
                                  && (ActivityTypeID == null || ActivityTypeID == at.tw_Activity.ActivityTypeID)
                                  && (search == null || search == "" ||
                                      (at.Title.Contains(search)) ||
                                      (at.tw_Activity.Title.Contains(search)) ||
                                      (at.tw_Activity.tw_ActivityType.Title.Contains(search))
                                  )
                              )
                              select new Full(at)
                              {
                                  // Here AlreadySignedUp sums NumberOfBlocks, while occurrence
                                  // rows count signup rows.
                                  Title = at.Title,
                                  AlreadySignedUp = at.tw_VolunteerSignups.Select(x => (int?)x.NumberOfBlocks).Sum() ?? 0,
                                  HasSignup = at.tw_VolunteerSignups.Where(vs => vs.VolunteerID == volunteer.VolunteerID).Count() > 0,
                                  NeededBlocks = at.NeededBlocks,
                                  ActivityTitle = at.tw_Activity.Title,
                                  ActivityTypeID = at.tw_Activity.ActivityTypeID,
                                  ActivityTypeTitle = at.tw_Activity.tw_ActivityType.Title,
                                  ActivityID = at.ActivityID
                              };

                    // Day filter applies to occurrence rows only: each must lie wholly inside the
                    // client-time day, converted to UTC bounds for comparison with stored times.
                    if (!string.IsNullOrEmpty(FilterByDay))
                    {
                        var day = Convert.ToDateTime(FilterByDay);
                        var day_begin = day.MakeStartDate().NormalizeFromClientTimezone();
                        var day_end = day.MakeEndDate().NormalizeFromClientTimezone();
                        sub = sub.Where(o => o.OccurrenceBeginDateTime >= day_begin && o.OccurrenceEndDateTime <= day_end);
                    }

                    // dynos collects the groups; it is rebuilt empty below when a specific
                    // occurrence time is requested.
                    List<Full> dynos = new List<Full>();
                    // The general group has null begin/end, so block slots, whose times are null,
                    // match it in the grouping loop.
                    var dynad1 = new Full()
                    {
                        VolunteerEventID = VolunteerEventID,
                        OccurrenceDateDisplay = "General Activities (No Times)",
                        SubTimeSlots = new List<Full>(),
                        SubTypes = new List<ActivityType.Full>()
                    };
                    dynos.Add(dynad1);

                    // The caller's modifier (sorting, paging) applies only to the occurrence
                    // query; block slots are loaded unpaged.
                    var alldata = sub.Apply(ctx, modifier).PagedData;
                    // Materialised now while the context is open, since the loop below reads these
                    // entries after the queries run.
                    var sub_list = oth.ToList();

                    // Times are shown as groups only when no occurrence begin time was requested,
                    // which the comment above ties to the simple volunteer site.
                    var show_times = (!occur_begin.HasValue);

                    // With a requested time, the general group is dropped and block slots are left
                    // out entirely.
                    if (!show_times) dynos = new List<Full>();
                    // When times are shown, use_occurrences is the same list as sub_list, so
                    // AddRange appends occurrence rows to the block slots.
                    var use_occurrences = show_times ? sub_list : new List<Full>();
                    // DontUseOccurrences leaves occurrence rows out, so only block slots (if
                    // shown) remain.
                    if (!DontUseOccurrences)
                    {
                        use_occurrences.AddRange(alldata);
                    }
                    foreach (var time in use_occurrences)
                    {
                        // Groups by exact begin/end equality; null pairs match the general group.
                        var found = dynos.Where(x => x.OccurrenceBeginDateTime == time.OccurrenceBeginDateTime && x.OccurrenceEndDateTime == time.OccurrenceEndDateTime).FirstOrDefault();
                        if (found == null)
                        {

                            // Entries with null times always find the general group above, so a
                            // new group is made only for occurrence rows, whose times are set and
                            // can be read through Value.
                            found = new Full()
                            {
                                OccurrenceBeginDateTime = time.OccurrenceBeginDateTime,
                                OccurrenceEndDateTime = time.OccurrenceEndDateTime,
                                OccurrenceBeginDateTimeString = time.OccurrenceBeginDateTime.Value.ToProperStringFull(),
                                OccurrenceEndDateTimeString = time.OccurrenceEndDateTime.Value.ToProperStringFull(),
                                VolunteerEventID = VolunteerEventID,
                                ActivityTypeID = time.ActivityTypeID,
                            };
                            // Both ends are converted to client time before formatting.
                            if(time.OccurrenceBeginDateTime != null)
                            {
                                var beg = time.OccurrenceBeginDateTime.Value.NormalizeToClientTimezone();
                                var end = time.OccurrenceEndDateTime.Value.NormalizeToClientTimezone();
                                // When both ends render the same through ToProperString, one date
                                // follows the two times; otherwise each time carries its own date.
                                if(beg.ToProperString() == end.ToProperString())
                                {
                                    // h:mmt writes the hour, minutes and first letter of the AM/PM
                                    // designator, as in 9:00A - 5:00P, followed by the long date
                                    // in parentheses.
                                    found.OccurrenceDateDisplay = string.Format("{0:h:mmt} - {1:h:mmt} ({0:dddd, MMMM d, yyyy})", beg, end);
                                }
                                else
                                {
                                    // The third argument is not referenced by the format string.
                                    found.OccurrenceDateDisplay = string.Format("{0:h:mmt} ({0:dddd, MMMM d, yyyy}) - {1:h:mmt} ({1:dddd, MMMM d, yyyy})", beg, end, beg);
                                }

                            }
                            else
                            {
                                found.OccurrenceDateDisplay = "General Activities (No Times)";
                            }
                            found.SubTimeSlots = new List<ActivityTimeSlot.Full>();
                            found.SubTypes = new List<ActivityType.Full>();
                            dynos.Add(found);
                        }
                        // Button label per entry: Manage when the volunteer already has a signup
                        // here, Sign Up otherwise.
                        time.SignupDisplay = time.HasSignup ? "Manage" : "Sign Up";
                        // One ActivityType entry per type within a group, built from the first
                        // slot seen with that type.
                        var already_subtype = found.SubTypes.Where(x => x.ActivityTypeID == time.ActivityTypeID).FirstOrDefault();
                        if (already_subtype == null)
                        {
                            // ActivityTypeID is read through Value, so grouped slots need an
                            // activity type; entries without an OccurrenceID are flagged
                            // DontUseOccurrences.
                            found.SubTypes.Add(new ActivityType.Full()
                            {
                                ActivityTypeID = time.ActivityTypeID.Value,
                                ActivityTimeSlotID = time.ActivityTimeSlotID,
                                Title = time.ActivityTypeTitle,
                                VolunteerEventID = VolunteerEventID,
                                OccurrenceBeginDateTime = time.OccurrenceBeginDateTime,
                                OccurrenceEndDateTime = time.OccurrenceEndDateTime,
                                OccurrenceBeginDateTimeString = time.OccurrenceBeginDateTime.ToProperStringFull(),
                                OccurrenceEndDateTimeString = time.OccurrenceEndDateTime.ToProperStringFull(),
                                OccurrenceID = time.OccurrenceID,
                                DontUseOccurrences = time.OccurrenceID == null ? true : false,
                                ActivityID = time.ActivityID
                            });
                        }
                        //We want to mark which options come from the timeslot/this volunteer so that they do NOT display in the Recurrence management modal.
                        //When this modal is loaded, they can't possibly edit these properties so that the filter would change; thus, they shouldn't be shown.
                        if (time.OccurrenceID == null) time.DontUseOccurrences = true;
                        // Every entry is listed under its group, even when the type entry already
                        // existed.
                        found.SubTimeSlots.Add(time);
                    }

                    //remove the "general"ish one if nothing there
                    if (dynad1.SubTimeSlots == null || dynad1.SubTimeSlots.Count == 0) dynos.Remove(dynad1);

                    // OrderBy places null begin times first, so the general group leads, followed
                    // by occurrence groups in time order.
                    return dynos.OrderBy(x => x.OccurrenceBeginDateTime).ToList();
                }
            }

            /// <summary>
            /// Makes the volunteer's occurrence signups on a slot match the checked ids: creates
            /// the missing ones, deletes the unchecked ones, and optionally sends reminders.
            /// Everything runs in one transaction that commits only if all steps succeed.
            /// </summary>
            public static ValidationResultCollection ReconcileOccurrenceSignups(Guid VolunteerID, Guid ActivityTimeSlotID, List<Guid> SignupForOccurrences, bool SendReminders)
            {
                // Without Complete, the transaction scope ends uncommitted when disposed, so a
                // failed step undoes the creates and deletes made before it.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    // A null list is a caller error; an empty list is allowed and removes all of
                    // the volunteer's signups on the slot.
                    if (SignupForOccurrences == null) throw new Exception("SignupForOccurrences was null!");
                    var timeslot = Get(ActivityTimeSlotID);
                    // Max 3 with 5 checked returns "uncheck 2" before anything is written.
                    if (SignupForOccurrences.Count > timeslot.MaximumBlocks)
                    {
                        results.AddResult("Signups", string.Format("You cannot signup for more than {0} occurrences.  Please uncheck {1} occurrences.", timeslot.MaximumBlocks, SignupForOccurrences.Count - timeslot.MaximumBlocks));
                        return results;
                    }
                    // Min 2 with 1 checked returns "check 1 more"; zero checked skips this rule,
                    // so a volunteer can withdraw completely.
                    if (SignupForOccurrences.Count < timeslot.MinimumBlocks && SignupForOccurrences.Count > 0)
                    {
                        results.AddResult("Signups", string.Format("You must signup for at least {0} occurrences.  Please check {1} more occurrences.", timeslot.MinimumBlocks, timeslot.MinimumBlocks - SignupForOccurrences.Count));
                        return results;
                    }

                    var ids = new List<Guid>();

                    // Snapshot of the volunteer's current occurrence signups on this slot, used
                    // both to skip existing ones and to find the ones to remove.
                    var signups = VolunteerSignup.App.GetOccurrenceSignupsFor(VolunteerID, ActivityTimeSlotID);
                    foreach (var occurrenceid in SignupForOccurrences)
                    {
                        //find the signup, if exists
                        var existing = signups.Where(x => x.OccurrenceID == occurrenceid).Count();
                        // Occurrences already held are left as they are, so resubmitting the same
                        // set creates nothing.
                        if (existing > 0) continue;
                        var signup = VolunteerSignup.App.NewWithActivityTimeSlotID(ActivityTimeSlotID);
                        signup.VolunteerID = VolunteerID;
                        signup.OccurrenceID = occurrenceid;
                        // The signup's minutes are the occurrence's length, as NewForOccurrenceFull gives them.
                        var occurrence = Occurrence.App.Get(occurrenceid);
                        // Minutes come from the occurrence's length: 9:00 to 11:30 gives 150.
                        signup.NumberOfMinutes = (int)(occurrence.EndDateTime - occurrence.BeginDateTime).TotalMinutes;
                        signup.VolunteerWorkRequirementID = null;
                        signup.SendAlerts = SendReminders;
                        // Results accumulate with +=, so one failed update makes the whole call
                        // unsuccessful.
                        results += VolunteerSignup.App.Update(signup);
                        // An id is kept for a reminder only while every step so far has succeeded.
                        if (results.WasSuccessful && SendReminders)
                        {
                            ids.Add(signup.VolunteerSignupID);
                        }
                    }

                    // Signups whose occurrence is no longer checked; OccurrenceID is read through
                    // Value on rows returned by GetOccurrenceSignupsFor.
                    var to_remove = signups.Where(x => !SignupForOccurrences.Contains(x.OccurrenceID.Value));
                    foreach (var tr in to_remove)
                    {
                        // The second argument to Delete is true for each removal.
                        results += VolunteerSignup.App.Delete(tr.VolunteerSignupID, true);
                    }

                    // Reminders go out only after creates and deletes, and only for signups
                    // created in this call.
                    if (ids.Count > 0 && SendReminders)
                    {
                        foreach (var id in ids)
                        {
                            results += VolunteerSignup.App.SendInitialReminder(id);
                        }
                    }

                    // Commits only when creates, deletes and reminders all succeeded.
                    if (results.WasSuccessful)
                    {
                        trans.Complete();
                    }

                    return results;
                }
            }

            /// <summary>
            /// Total blocks the logged-in volunteer holds on the slot; 0 with no login or no
            /// signups.
            /// </summary>
            public static int GetBlockCountForLoggedIn(Guid ActivityTimeSlotID)
            {
                using (var ctx = NewDataContext)
                {
                    var vol = Volunteer.App.GetLoggedIn();
                    // The login check comes after the context is opened, which the using block
                    // still disposes.
                    if (vol == null) return 0;
                    // Selecting int? lets Sum yield null over no rows, which GetValueOrDefault
                    // turns into 0.
                    var signups = from vs in ctx.tw_VolunteerSignups
                                    where vs.ActivityTimeSlotID == ActivityTimeSlotID
                                    && vs.VolunteerID == vol.VolunteerID
                                    select (int?)vs.NumberOfBlocks;
                    return signups.Sum().GetValueOrDefault();
                }
            }

            //passed up (except for ActivityTimeSlotID):
            //          GetFull(ActivityTimeSlotID)
            //          RecurrenceRulePickList
            //          EndDate (= BeginDate if not set?)
            //          Title
            //          NeededBlocks
            //          BlockSizeInMinutes
            //          MinimumBlocks
            //          MaximumBlocks
            //Time Option: Select radios: Use Blocks || Use Occurrences
            //Use Blocks, if selected: BeginDate, EndDate (if different from BeginDate), BlockSizeInMinutes
            //Use Occurrences, if selected:
            //      RecurrenceRulePickList, if selected: pass up @ top (and save)
            //      OccurrenceBeginDate, EndDate (null?), BeginTime, EndTime

            public static ValidationResultCollection SaveNew(Guid ActivityTimeSlotID, ParameterDictionary Changes)
            {
                // The slot and any occurrence or rule rows created below commit together, and only
                // when validation succeeds.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    //need ActivityID from Changes for sure, this is the obj that was saved at the end of the previous UpdateData call
                    //the Activity.Full in the ActivityEditorView should NOT be the thing that needs the ActivityID, it should actually be
                    //passed into this method again as Changes["ActivityID"].
                    var validation = ValidationResultCollection.Success;
                    // A missing ActivityID is a caller error and throws, while a missing
                    // TypeChoice is returned as a user-facing validation message.
                    var actid = Changes.GetValueOr<Guid?>("ActivityID", null);
                    if (actid == null) throw new Exception("An ActivityID was not provided, so I cannot save a new Time Slot!");
                    string which_type = Changes.GetValueOr<string>("TypeChoice", null);
                    if (string.IsNullOrEmpty(which_type))
                    {
                        validation.AddResult("TypeChoice", "Please choose the Type of Time Slot.");
                        return validation;
                    }

                    // The caller chooses the id, so occurrence or rule rows created below can use
                    // it as ParentID.
                    var obj = New();
                    obj.ActivityTimeSlotID = ActivityTimeSlotID;
                    obj.ActivityID = actid.Value;
                    obj.Title = Changes.GetValueOr<string>("Title", null);
                    obj.TimeDescription = Changes.GetValueOr<string>("TimeDescription", null);
                    // Block size starts at 0 and is set only for block slots.
                    obj.BlockSizeInMinutes = 0;
                    obj.MinimumBlocks = Changes.GetValueOr<int>("MinimumBlocks", 0);
                    obj.MaximumBlocks = Changes.GetValueOr<int>("MaximumBlocks", 0);
                    // NeededBlocks comes from a different field for each form: NeededBlocks for
                    // blocks, SignupsNeededPerOccurrence for occurrences.
                    obj.NeededBlocks = which_type == "Use Blocks" ? Changes.GetValueOr<int>("NeededBlocks", 0) : Changes.GetValueOr<int>("SignupsNeededPerOccurrence", 0);

                    // The slot is saved first so that the Occurrence or RecurrenceRule rows
                    // created next have their parent.
                    if (which_type == "Use Occurrences")
                    {
                        obj.UseOccurrences = true;
                        validation += Update(obj);
                        if (validation.WasSuccessful)
                        {
                            string OccurrenceTypeChoice = Changes.GetValueOr<string>("OccurrenceTypeChoice", null);
                            // Single Occurrence builds one Occurrence from a date and begin/end
                            // times; Recurrence Rule builds a rule from the same Changes.
                            if (OccurrenceTypeChoice == "Single Occurrence")
                            {

                                
                                string OccurrenceBeginDate = Changes.GetValueOr<string>("OccurrenceBeginDate", null);
                                string OccurrenceEndDate = Changes.GetValueOr<string>("OccurrenceEndDate", null);

                                int? BeginTime = Changes.GetValueOr<int?>("BeginTime", null);
                                int? EndTime = Changes.GetValueOr<int?>("EndTime", null);

                                if (string.IsNullOrEmpty(OccurrenceBeginDate))
                                {
                                    validation.AddResult("OccurrenceBeginDate", "Please indicate the Begin Date of this Occurrence.");
                                }
                                if (BeginTime == null)
                                {
                                    validation.AddResult("BeginTime", "Please indicate the Begin Time this Occurrence.");
                                }
                                if(EndTime == null)
                                {
                                    validation.AddResult("EndTime", "Please indicate the End Time this Occurrence.");
                                }
                                // Returning here leaves the transaction uncompleted, so the slot
                                // saved above is not kept either.
                                if (!validation.WasSuccessful) return validation;

                                // Equal times are refused only when no end date is given; with an
                                // end date, a period spanning days may have equal clock times.
                                if(BeginTime == EndTime && string.IsNullOrEmpty(OccurrenceEndDate))
                                {
                                    validation.AddResult("EndTime", "The Begin Time and End Time cannot be the same!");
                                    return validation;
                                }

                                DateTime Tempoccurrencebegin;
                                DateTime Tempoccurrenceend;
                                // Combine merges the date with the integer time value, the same
                                // way for begin and end.
                                Tempoccurrencebegin = OccurrenceBeginDate.ToDateTime().Combine(BeginTime.Value);
                                // A missing end date means the occurrence ends on its begin date.
                                if (string.IsNullOrEmpty(OccurrenceEndDate)) OccurrenceEndDate = OccurrenceBeginDate;
                                Tempoccurrenceend = OccurrenceEndDate.ToDateTime().Combine(EndTime.Value);

                                // Dates are entered in client time and converted before storage.
                                Tempoccurrencebegin = Tempoccurrencebegin.NormalizeFromClientTimezone();
                                Tempoccurrenceend = Tempoccurrenceend.NormalizeFromClientTimezone();


                                // The Occurrence links back through ParentID and this class's
                                // system id, which is what the Occurrence queries elsewhere join
                                // on.
                                var occurrence = Occurrence.App.New();
                                occurrence.ParentID = obj.ActivityTimeSlotID;
                                // GetSystemClassId supplies ParentSystemClassID for this
                                // Occurrence.
                                occurrence.ParentSystemClassID = obj.GetSystemClassId();
                                occurrence.BeginDateTime = Tempoccurrencebegin;
                                occurrence.EndDateTime = Tempoccurrenceend;
                                occurrence.Active = true;
                                validation += Occurrence.App.Update(occurrence);
                            }
                            else if(OccurrenceTypeChoice == "Recurrence Rule")
                            {
                                // ApplyDictionary fills the rule from the same Changes; the id,
                                // parent fields and UntilDateTime are set after it, so those
                                // values take precedence.
                                var rr = RecurrenceRule.App.New();
                                rr.ApplyDictionary(Changes);
                                
                                // A fresh id is assigned after ApplyDictionary, so a
                                // RecurrenceRuleID in Changes is replaced.
                                rr.RecurrenceRuleID = Guid.NewGuid();

                                rr.ParentID = obj.ActivityTimeSlotID;
                                rr.ParentSystemClassID = obj.GetSystemClassId();

                                // A rule without an end date stops at its BeginDate.
                                if (rr.UntilDateTime == null) rr.UntilDateTime = rr.BeginDate;

                                validation += RecurrenceRule.App.Update(rr);
                            }
                            else
                            {
                                // Raised for any OccurrenceTypeChoice other than the two handled
                                // above; the message shows the TypeChoice value.
                                throw new Exception("An unknown TypeChoice was provided: " + which_type);
                            }
                        }
                    }
                    else if(which_type == "Use Blocks")
                    {
                        // The date strings are stored as given; UseOccurrences is set false here
                        // because New's default is true.
                        obj.BeginDate = Changes.GetValueOr<string>("BeginDate", null);
                        obj.EndDate = Changes.GetValueOr<string>("EndDate", null);
                        obj.BlockSizeInMinutes = Changes.GetValueOr<int>("BlockSizeInMinutes", 0);
                        obj.UseOccurrences = false;
                        validation += Update(obj);
                    }
                    else
                    {
                        // Any TypeChoice other than the two handled here is a caller error.
                        throw new Exception("An unknown TypeChoice was provided: " + which_type);
                    }

                    // Commits the slot and its occurrence or rule only when every accumulated
                    // result succeeded.
                    if (validation.WasSuccessful) trans.Complete();
                    return validation;
                }
            }

            /// <summary>
            /// Loads one slot through the search projection, with joined titles; null when the id
            /// is unknown.
            /// </summary>
            public static Full GetFull(Guid PrimaryKeyID)
            {
                using (var ctx = NewDataContext)
                {

                    // FirstOrDefault runs the query before the context is disposed.
                    return search_query(ctx, null)
                        .Where<Full>(x => x.ActivityTimeSlotID == PrimaryKeyID)
                        .FirstOrDefault();
                }
            }

            /// <summary>
            /// Builds an unsaved slot for an activity, taking block size and title from the
            /// activity when it is found.
            /// </summary>
            public static ActivityTimeSlot New(Guid ActivityID)
            {
                // The activity id is checked by EnsureGuidIsNotEmpty before anything else is set.
                ValidateParameter.EnsureGuidIsNotEmpty<ActivityTimeSlot>(ActivityID, "ActivityID", "GetNew", true);
                var obj = new ActivityTimeSlot()
                {
                    ActivityTimeSlotID = System.Guid.NewGuid(),
                    ActivityID = ActivityID,
                    MinimumBlocks = 1,
                    MaximumBlocks = 1
                };

                //set it from the activity, since this is used to help create the timeslot
                var act = Activity.App.Get(ActivityID);
                // If the activity is missing, block size and needed blocks stay 0 and the title
                // null, values Validates rejects.
                if (act != null)
                {
                    obj.BlockSizeInMinutes = act.DefaultBlockSizeMinutes;
                    obj.NeededBlocks = 1;
                    obj.Title = act.Title;

                }

                return obj;
            }

            /// <summary>
            /// Creates or updates a block signup for each entry in the list. Entries whose slot is
            /// not found are skipped, and a null list returns success.
            /// </summary>
            public static ValidationResultCollection Signup(Guid VolunteerID, List<VolunteerSignup> signups)
            {
                var results = ValidationResultCollection.Success;
                if(signups != null)
                {
                    foreach (var newsignup in signups)
                    {
                        // Each signup names its own slot, so one call may span several slots.
                        var timeslot = Get(newsignup.ActivityTimeSlotID);
                        if (timeslot != null)
                        {
                            var blocks = newsignup.NumberOfBlocks;
                            // Blocks are capped at the slot's NeededBlocks: asking for 5 when 3
                            // are needed stores 3.
                            if (blocks > timeslot.NeededBlocks) blocks = timeslot.NeededBlocks;

                            // 3 blocks of 30 minutes gives 90 minutes.
                            var minutes = timeslot.BlockSizeInMinutes * blocks;

                            //check for already signed up for this one...
                            //this happens in the case of multiple signups done to the same block - we just want to update the existing one
                            var existing = VolunteerSignup.App.GetForVolunteerAndTimeSlot(VolunteerID, timeslot.ActivityTimeSlotID);
                            // An existing signup for this volunteer and slot is updated in place
                            // rather than duplicated.
                            if (existing != null)
                            {
                                // The change is measured before the new values are written over
                                // the old ones.
                                bool changed = existing.NumberOfBlocks != blocks || existing.NumberOfMinutes != minutes;
                                existing.NumberOfBlocks = blocks;
                                existing.NumberOfMinutes = minutes;
                                // When the commitment changes, completion is rechecked against
                                // logged work.
                                if (changed)
                                {
                                    var worklogs = VolunteerWorkLog.App.GetByVolunteerSignupID(existing.VolunteerSignupID, null).PagedData;
                                    var time = worklogs.Sum(x => (int?)x.MinutesWorked ?? 0);
                                    // 60 minutes logged against a new 90 clears CompletedOn; 120
                                    // logged keeps it.
                                    if (time < existing.NumberOfMinutes)
                                    {
                                        //we reset the CompletedOn, because they are still missing time
                                        existing.CompletedOn = null;
                                    }
                                }
                                results += VolunteerSignup.App.Update(existing);
                            }
                            else
                            {
                                // New signups start with empty notes and take the volunteer's most
                                // current work requirement, if any.
                                var signup = VolunteerSignup.App.New(timeslot.ActivityTimeSlotID);
                                signup.VolunteerID = VolunteerID;
                                signup.NumberOfBlocks = blocks;
                                signup.NumberOfMinutes = minutes;
                                signup.Notes = "";

                                // Without a current work requirement, the signup is saved with no
                                // requirement link.
                                var wr = VolunteerWorkRequirement.App.GetVolunteersMostCurrent(VolunteerID);
                                if (wr != null) signup.VolunteerWorkRequirementID = wr.VolunteerWorkRequirementID;

                                results += VolunteerSignup.App.Update(signup);
                            }
                        }
                    }
                }
                return results;
            }
            /// <summary>
            /// Signs a volunteer up for one occurrence of a slot, refusing when any signup already
            /// exists for that slot and occurrence.
            /// </summary>
            public static ValidationResultCollection SignupForOccurrence(Guid VolunteerID, Guid ActivityTimeSlotID, Guid OccurrenceID)
            {
                var results = ValidationResultCollection.Success;

                // The lookup is by slot and occurrence only, so a signup by any volunteer blocks a
                // second one.
                var existing = VolunteerSignup.App.Get(ActivityTimeSlotID, OccurrenceID);
                if(existing != null)
                {
                    results.AddResult("", "Someone has already signed up for these times.");
                    return results;
                }

                // Minutes and blocks are not set here, unlike in ReconcileOccurrenceSignups.
                var signup = VolunteerSignup.App.NewWithActivityTimeSlotID(ActivityTimeSlotID);
                signup.OccurrenceID = OccurrenceID;
                signup.VolunteerID = VolunteerID;

                results += VolunteerSignup.App.Update(signup);
                
                return results;
            }

            /// <summary>
            /// Fills the volunteer range and display strings of a summary. AlreadyLogged is read as
            /// minutes, while AlreadySignedUp and the other counts are blocks.
            /// </summary>
            public static ActivityTimeSlotBlocksSummary FillInYourInfo(ActivityTimeSlotBlocksSummary summary)
            {
                //the DisplayBlockSize could also be multiple blocks, so we need to adjust that accordingly
                //this can happen if VA Activity -> VA Activity Time Slot -> VTS is 45, but VA Volunteer is 60 or higher...

                summary.AlreadyLoggedDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.AlreadyLogged);
                // Signed-up blocks are shown as minutes: 4 blocks of 30 displays as 2 hours.
                summary.AlreadySignedUpDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.AlreadySignedUp * summary.BlockSizeInMinutes);

                // YourMin is the signed-up blocks minus the blocks already covered by logged time.
                var tempyourmin = summary.AlreadySignedUp;
                // YourMax is TotalMax minus signed-up blocks: TotalMax 6 with 4 signed up gives 2.
                var tempyourmax = summary.TotalMax - summary.AlreadySignedUp;
                var tlog = summary.AlreadyLogged;
                // Logged minutes are rounded up to whole blocks: 50 minutes in 30-minute blocks is
                // 2, so 4 signed up leaves YourMin 2. A BlockSizeInMinutes of 0 with logged time
                // throws DivideByZeroException in the decimal division.
                if (tlog > 0)
                {
                    //round up the blocks related to how much they've already logged
                    short rUp = Convert.ToInt16(Math.Ceiling(Convert.ToDecimal(tlog) / Convert.ToDecimal(summary.BlockSizeInMinutes)));
                    tempyourmin -= rUp;
                }

                // Both values floor at 0 when logged or signed-up time exceeds the limits.
                if(tempyourmin < 0) tempyourmin = 0;
                if (tempyourmax < 0) tempyourmax = 0;


                // The clamped values are stored before the display strings below are built from
                // them.
                summary.YourMin = tempyourmin;

                //total max - already signed up = your max
                summary.YourMax = tempyourmax;



                // Every display converts blocks to minutes by multiplying with BlockSizeInMinutes.
                summary.NeededBlocksDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.NeededBlocks * summary.BlockSizeInMinutes);

                summary.TotalMaxDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.TotalMax * summary.BlockSizeInMinutes);
                summary.TotalMinDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.TotalMin * summary.BlockSizeInMinutes);

                summary.YourMinDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.YourMin * summary.BlockSizeInMinutes);
                summary.YourMaxDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(summary.YourMax * summary.BlockSizeInMinutes);

                return summary;
            }

            /// <summary>
            /// Occurrence time slots in the date range for the volunteer calendars: with OnlyMine,
            /// those the logged-in volunteer signed up for; otherwise those with places left or
            /// already held by the volunteer (HasSignup).
            /// </summary>
            public static List<Full> GetAvailableSignupsForDateRange(DateTime StartDate, DateTime EndDate, bool OnlyMine)
            {
                // The query runs even with no login; the volunteer id is then null.
                var volunteer = Volunteer.App.GetLoggedIn();
                // The id is captured in a local so the query compares against a plain value.
                Guid? volunteerID = volunteer == null ? (Guid?)null : volunteer.VolunteerID;

                using (var ctx = NewDataContext)
                {
                    // Uses a strict overlap test: an occurrence is included if it begins before
                    // EndDate and ends after StartDate. For a range 8:00–12:00, 11:00–13:00 is
                    // included and 12:00–13:00 is not. Capacity compares signup rows with
                    // NeededBlocks, so an occurrence with a signup count below NeededBlocks still
                    // has places.
                    var slots = from at in ctx.tw_ActivityTimeSlots
                                join o in ctx.tw_Occurrences on at.ActivityTimeSlotID equals o.ParentID
                                let signedUp = at.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == o.OccurrenceID).Count()
                                let mine = at.tw_VolunteerSignups.Where(vs => vs.OccurrenceID == o.OccurrenceID && vs.VolunteerID == volunteerID).Count() > 0
                                where at.UseOccurrences && o.BeginDateTime < EndDate && o.EndDateTime > StartDate
                                    && (OnlyMine ? mine : (mine || signedUp < at.NeededBlocks))
                                orderby o.BeginDateTime
                                select new Full(at)
                                {
                                    Title = at.Title,
                                    OccurrenceBeginDateTime = o.BeginDateTime,
                                    OccurrenceEndDateTime = o.EndDateTime,
                                    OccurrenceID = o.OccurrenceID,
                                    AlreadySignedUp = signedUp,
                                    HasSignup = mine,
                                    NeededBlocks = at.NeededBlocks,
                                    ActivityTitle = at.tw_Activity.Title,
                                    ActivityTypeID = at.tw_Activity.ActivityTypeID,
                                    ActivityTypeTitle = at.tw_Activity.tw_ActivityType.Title
                                };

                    // Materialised inside the using block, already ordered by occurrence start.
                    return slots.ToList();
                }
            }
        }

        /// <summary>
        /// Holds no filters; the constructor is empty.
        /// </summary>
        public class SystemFilters
        {
            public SystemFilters()
            {
                //Add custom system filters here
            }

        }

        /// <summary>
        /// Checks block counts when the slot is validated, adding one message per failed rule.
        /// </summary>
        public class Validates : Galsanex.Common.Lib.Application.Validates
		{
			public override ValidationResultCollection Validate()
			{
                var results = ValidationResultCollection.Success;
                // The object being validated comes from This.
                var obj = (this.This as ActivityTimeSlot);

                // Every count must be at least 1, the minimum cannot exceed the maximum, and for
                // block slots the minimum cannot exceed the needed blocks.
                if (obj.NeededBlocks < 1)
                {
                    results.AddResult("NeededBlocks", "Must be at least 1.");
                }
                if (obj.MinimumBlocks < 1)
                {
                    results.AddResult("MinimumBlocks", "Must be at least 1.");
                }
                if (obj.MaximumBlocks < 1)
                {
                    results.AddResult("MaximumBlocks", "Must be at least 1.");
                }

                // The >0 guards keep this from stacking on the "at least 1" messages: Min 3 with
                // Max 2 fails here.
                if (obj.MinimumBlocks > 0 && obj.MaximumBlocks > 0 && obj.MaximumBlocks < obj.MinimumBlocks)
                {
                    results.AddResult("MinimumBlocks", "Minimum blocks must be less than the maximum blocks.");
                }
                // For occurrence slots NeededBlocks is a per-occurrence capacity, so Min/Max may
                // exceed it there; for block slots, needed 5 with max 6 fails.
                if (!obj.UseOccurrences && obj.MinimumBlocks > obj.NeededBlocks)
                {
                    results.AddResult("MinimumBlocks", "Cannot be more than the needed blocks.");
                }

                if (!obj.UseOccurrences)
                {
                    if (obj.MaximumBlocks > obj.NeededBlocks)
                    {
                        results.AddResult("MaximumBlocks", "Cannot be more than the needed blocks.");
                    }
                }

                return results;
			}

		}

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Refuses to delete a slot that has signups, returning a Warning result and leaving
            /// the record in place.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;

                // Anything that is not an ActivityTimeSlot passes through unchanged.
                var obj = to_delete as ActivityTimeSlot;

                if (obj == null) return results;

                // The transaction completes only on success and wraps the signup check.
                using (var trans = TransactionHelper.NewReadCommitted())
                {

                    string OnDeleteWarnings = "";
                    //if there are any VolunteerSignups for this time slot, deleting is refused because people have signed up for it

                    var signups = VolunteerSignup.App.GetByActivityTimeSlotID(obj.ActivityTimeSlotID, null);
                    // Any signup, counted through TotalRecords, blocks the delete before any
                    // confirmation prompt is built.
                    if(signups != null && signups.TotalRecords > 0)
                    {
                        results.AddResult(
                            new ValidationResult()
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                                Message = string.Format("Unable to delete: there are {0} signups that must be removed first.", signups.Count)
                            });
                        return results;
                    }

                    // An OkCancel confirmation is added only when warning text has been collected
                    // and nothing has failed.
                    if(!string.IsNullOrEmpty(OnDeleteWarnings) && results.WasSuccessful)
                        results.AddResult(
                            new ValidationResult() { 
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.OkCancel ,
                                Message = "Are you sure you want to delete this record?<br/><br/>" + OnDeleteWarnings
                            });

                    // Completes only when no blocking result was added.
                    if (results.WasSuccessful) trans.Complete();
                    return results;
                }
            }

        }

        /// <summary>
        /// Search and display model: the slot's own fields plus joined titles, occurrence data,
        /// block summary fields and grouping lists filled by the App queries.
        /// </summary>
        [XmlType("ActivityTimeSlotFull", Namespace = "https://vendor.example/schemas/ActivityTimeSlotFull")]
		public class Full : ActivityTimeSlot, IExtend<ActivityTimeSlot, Full>
		{
			#region Constructors
			public Full() : base() {}
			/// <summary>
			/// Copies matching properties from obj through ApplicationCommon.Apply; the queries
			/// then call it with a data row and override fields in their initializers.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
			#endregion //Constructors

			#region Generated Properties
			/// <summary>
			/// Joined display titles for the picklists declared on the foreign keys.
			/// </summary>
			[DataField]
			[NiceName("Recurrence Rule")]
			public string RecurrenceRuleTitle {get;set;}
            [DataField]
            [NiceName("Activity")]
            public string ActivityTitle { get; set; }
            
            /// <summary>
            /// Editor-only field; SaveNew reads it as NeededBlocks for occurrence slots.
            /// </summary>
            public int SignupsNeededPerOccurrence { get; set; }
            public bool HasSignups { get; set; }
            public string SignupDisplay { get; set; }
            public string ActivityDescription { get; set; }
            public string ActivityInstructions { get; set; }
            public bool Available { get; set; }
            /// <summary>
            /// Filled under the same name that AdditionalSelections computes: needed blocks minus
            /// signed-up blocks.
            /// </summary>
            public int AvailableBlocks { get; set; }
            public List<Occurrence> Occurrences { get; set; }
            public string SupervisorTitle { get; set; }
            public string ActivityTypeTitle { get; set; }
            public Guid? ActivityTypeID { get; set; }
            public bool HasSignup { get; set; }
            
            public string OccurrenceDateDisplay { get; set; }
            
            public string NeededBlocksDisplay { get; set; }
            public string SignupTitle { get; set; }
            public List<VolunteerSignup.Full> Signups { get; set; }
            /// <summary>
            /// Set only on occurrence rows and occurrence groups; null for block slots and the
            /// general group.
            /// </summary>
            public DateTime? OccurrenceBeginDateTime { get; set; }
            public DateTime? OccurrenceEndDateTime { get; set; }
            public string OccurrenceBeginDateTimeString { get; set; }
            public string OccurrenceEndDateTimeString { get; set; }
            public Guid? OccurrenceID { get; set; }
            
            public bool HasWorked { get; set; }


            public int? Blocks { get; set; }

            
            /// <summary>
            /// Block summary values in block counts; the Display strings hold the same values as
            /// time.
            /// </summary>
            public int TotalMin { get; set; }
            public int TotalMax { get; set; }

            public int YourMin { get; set; }
            public int YourMax { get; set; }

            public string TotalMinDisplay { get; set; }
            public string TotalMaxDisplay { get; set; }
            public string YourMinDisplay { get; set; }
            public string YourMaxDisplay { get; set; }

            /// <summary>
            /// A block sum for block slots and a signup row count for occurrence rows, depending on
            /// the query that fills it.
            /// </summary>
            public int AlreadySignedUp { get; set; }
            public string AlreadySignedUpDisplay { get; set; }

            /// <summary>
            /// FillInYourInfo treats this as minutes.
            /// </summary>
            public int AlreadyLogged { get; set; }
            public string AlreadyLoggedDisplay { get; set; }
            public Guid? VolunteerEventID { get; set; }
            /// <summary>
            /// Group contents built by GetShapeForVolunteerEvent.
            /// </summary>
            public List<ActivityTimeSlot.Full> SubTimeSlots { get; set; }
            public List<ActivityType.Full> SubTypes { get; set; }

            /// <summary>
            /// Set true on entries that have no occurrence, so callers can tell block slots apart
            /// in grouped results.
            /// </summary>
            [DataField]
            public bool DontUseOccurrences { get; set; }

			//Add extensions to these properties here

			#endregion //Generated Properties
		}

		/// <summary>
		/// Picklist of all slots, labelled "Title - ActivityTitle" and valued by id string.
		/// </summary>
		public class ActivityTimeSlotPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var bag = new List<PickListItem>();
				// Sorted by Title unless the modifier already sets a sort.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<ActivityTimeSlot.Full> paged = null;

				bool got_obj = true;

				if (got_obj)
					paged = App.Search(modifier);

				// An empty result gives one placeholder item with a null value rather than an
				// empty list.
				if (paged == null || paged.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				else
				{
					// Enumerating the paged result itself yields its Full items.
					foreach (var item in paged) bag.Add(new PickListItem(string.Format("{0} - {1}", item.Title, item.ActivityTitle), item.ActivityTimeSlotID.ToString()));
					return bag;
				}
			}

            /// <summary>
            /// The setter ignores its value, so the operating type is fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(ActivityTimeSlot); } set { } }
			public override Type FinderType { get { return typeof(Views.ActivityTimeSlotView); } }
		}
	}
}
