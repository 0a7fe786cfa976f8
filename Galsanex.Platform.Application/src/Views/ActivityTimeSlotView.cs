/*
 * Configures the admin screens for activity time slot records and the volunteer-facing signup
 * screens built on them. Layout, state and action properties start from a base configuration, pass
 * it through RunAdjustment, then replace items or swap commands. The pieces are tied together by
 * name strings: states point at forms through LayoutCommand, toolbar and context-menu entries
 * point at properties, and data-aware rules compare field values against exact literals. New
 * records are saved by a lambda that hands the posted parameter set to
 * ActivityTimeSlot.App.SaveNew. The nested NiceView gathers the checked occurrence rows from three
 * lists and passes their ids to ActivityTimeSlot.App.ReconcileOccurrenceSignups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Common.Admin.Views;

using FastForm = Galsanex.Common.Admin.Views.Fast;
using Library = Galsanex.Common.Admin.Views.Library.FormConfigurationLibrary;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The base type is parameterised with the record type, its Full and App nested types, the
    /// data-layer table type and a Guid key, which matches the Guid primary key ActivityTimeSlotID
    /// declared below. The Grid, New, Edit, Delete, GridForm, NewForm and EditForm members used
    /// throughout come from this base.
    /// </summary>
    public class ActivityTimeSlotView : CrudViewBaseSimple<ActivityTimeSlot, ActivityTimeSlot.Full, ActivityTimeSlot.App, Data.tw_ActivityTimeSlot, Guid>
    {

        #region GenerateFromCommand ForNewCommand

        /// <summary>
        /// Property: This property will be used to add an additional property,
        /// SignupsNeeded, to the NewForm. This value will be assigned, and saved, to 
        /// the database for each created Occurrence.
        /// </summary>
        [DataField]
        public int SignupsNeededPerOccurrence { get; set; }

        #endregion

        #region HelperCode

        /// <summary>
        /// Property: The system class id of an ActivityTimeSlot, used to link subviews to this record.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            // Builds a fresh ActivityTimeSlot on every read and returns its system class id, so
            // the value depends only on the type and not on any posted data. EditForm adds it to
            // DataFields so its subview parameter maps can pass it on as ParentSystemClassID.
            get
            {
                // A throwaway instance is created on each access; nothing else is done with it.
                return new ActivityTimeSlot().GetSystemClassId();
            }
            // The empty setter accepts and discards assigned values, so a value sent back from the
            // client never replaces the computed id.
            set { }
        }

        /// <summary>
        /// Property: Shown as a column in the overridden grid.
        /// </summary>
        [DataField]
        [BoolDisplay("<span style=\"color:#F00\">Yes</span>", "<span style=\"color:#0F0\">No</span>", "Unknown")]
        public bool Available { get; set; }

        /// <summary>
        /// Property: This property will be used by the View's NewForm so that
        /// we can tell the user whether a new ActivityTimeSlot will be saved as Blocks
        /// or as Occurrences.
        /// </summary>
        [DataField]
        [NiceName("Choose type of Time Slot", "<strong>Blocks:</strong> Activities with blocks of times can be completed by volunteers at any time. For example, if you have an activity such as \"Update our website\" you can allot 40 blocks of time (at 60 minutes per block) for that activity. Volunteers can then sign up for 1 or more blocks of time that they can complete at any time. For each block of time they commit to, they must devote 60 minutes to the activity.<br /><br /><strong>Occurrences:</strong> Activities with occurrences must be completed by volunteers on a specific date and at a specific time. For example, if you have an activity such as \"Greeter for Open House\" you can specify that the activity must be performed by the volunteer on a specific day (e.g., March 4) and between a specific set of time (e.g., 7PM and 9PM).")]
        public string TypeChoice
        {
            // Always yields "Use Occurrences", whatever was assigned, so the occurrence section of
            // NewForm is the one shown when the form opens.
            get
            {
                // NewForm's visibility rules compare TypeChoice with the exact strings "Use
                // Blocks" and "Use Occurrences", so this literal has to stay identical to the
                // second of these for the occurrence fieldset to match.
                return "Use Occurrences";
            }
            // Assignments are ignored, so server-side reads keep returning the fixed default.
            set { }
        }

        /// <summary>
        /// Property: This property will be used by the View's NewForm so that
        /// we can tell the user whether a new ActivityTimeSlot will be saved as Single 
        /// occurrence or Multiple (Recurrence rule)
        /// </summary>
        [DataField]
        [NiceName("Choose type of Occurrences to create initially")]
        public string OccurrenceTypeChoice
        {
            // Always yields "Single Occurrence", which selects the begin/end date-and-time
            // container in NewForm rather than the recurrence-rule container.
            get
            {
                // Must match the "Single Occurrence" literal in NewForm's data-aware rule, and the
                // alternative rule there tests for "Recurrence Rule"; changing either string alone
                // breaks that pairing.
                return "Single Occurrence";
            }
            // Discards assigned values, like the other computed helper properties here.
            set { }
        }

        #endregion

        #region Lib Property Helpers

        /// <summary>
        /// Marking this value with the ManagedDate attribute so that it will be converted
        /// to a ManagedDate value before being returned to the client-side.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the value stored in the OccurrenceBeginDate property (value is represented as a string). 
        /// </returns>
        /// 
        [DataField]
        [NiceName("Starts On:")]
        [ManagedDate]
        public string OccurrenceBeginDate { get; set; } 

        /// <summary>
        /// Marking this value with the ManagedDate attribute so that it will be converted
        /// to a ManagedDate value before being returned to the client-side.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the value stored in the OccurrenceEndDate property (value is represented as a string). 
        /// </returns>
        /// 
        [DataField]
        [NiceName("Ends On:")]
        [ManagedDate]
        public string OccurrenceEndDate { get; set; } 

        #endregion

        #region Additional Lib-Only Properties

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public int BeginTime { get; set; } 

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public int EndTime { get; set; } 

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public DateTime? UntilDateTime
        {
            // Exposes the entry keyed "EndDate" from the base class's transform object, read as a
            // nullable DateTime.
            get
            {
                // The generic argument fixes the type the stored value is read as; the key string
                // must match the key under which that entry is stored.
                return GetFromTransformObject<DateTime?>("EndDate");
            }
            // Writes are dropped, so this property only mirrors the transform entry.
            set { }
        }

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public string Frequency { get; set; }

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public int? Interval { get; set; }

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public string ByDay { get; set; } 

        /// <summary>
        /// Property: This property will be transformed from what you see in the NewForm
        /// to what gets stored in the RecurrenceRule table. 
        /// </summary>
        [DataField]
        public int? Count { get; set; } 

        #endregion

        #region OverrideSaveNewMethodConfiguration

        /// <summary>
        /// Property: Override the SaveNewMethodConfiguration
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration
        {
            // Replaces the base save-new behaviour with a lambda. The key is read from the posted
            // parameters rather than generated here; NewFormAdditionalDataFields lists
            // ActivityTimeSlotID, and the primary key's NewValue attribute gives new records a
            // fresh Guid.
            get
            {
                // p is the posted parameter set for the new record, including the extra DataFields
                // that NewForm adds.
                return MethodConfiguration.LambdaMethod(p =>
                {

                    // GetValueOr with a nullable Guid means a missing key is seen as null here,
                    // which the next line handles.
                    var id = p.GetValueOr<Guid?>("ActivityTimeSlotID");

                    // Without a key the save is rejected with an exception before any data layer
                    // call is made.
                    if (id == null) throw new Exception("ActivityTimeslotID is required but not provided!");

                    // Both the unwrapped key and p itself are passed on, so every other posted
                    // value, such as SignupsNeededPerOccurrence or the occurrence dates, reaches
                    // SaveNew through p.
                    return ActivityTimeSlot.App
                                .SaveNew(id.Value, p);
                });
            }
        }

        #endregion

        #region OverrideDefaultViews

        /// <summary>
        /// Puts a long HTML warning above the grid form's existing items and returns the same
        /// layout object it was given, after changing it in place.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Index 0 places the note ahead of everything else in the grid form; the markup is
            // rendered as a template field.
            layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<span><strong style='color: red;'><em><span class='icon-exclamation-triangle'></span> " +
                                                                       "Important note about time slots for activities tied to Volunteer EVENTS:</strong> For \"Event Activities\"&mdash;" +
                                                                       "activities that (A) are offered annually or semi-annually (such as those tied to events) AND (B) require users to sign up for " +
                                                                       "specific dates and times (i.e., occurrences)&mdash;DO NOT add new time slots for the new year here. Instead, you should create " +
                                                                       "a NEW COPY of the activity and add the time slots for the new year to the copy. To understand why this is " +
                                                                       "important for <strong>Event Activities</strong> it may be helpful to view the <a href='https://assets.example/Help/date-specific-event-activity.png'" +
                                                                       " target='_blank'>interface volunteers see (click to view).</a> " +
                                                                       "Notice, all available times are displayed and volunteers can sign up for any of them, even the ones from last year. The reason " +
                                                                       "to create new instances of Event Activities is to keep volunteers from accidentally signing up for a time slot from last year in error. " +
                                                                       "If you create distinct Event Activities each year and limit their time slots to dates and times within that year, volunteers are less likely " +
                                                                       "to make errors. It is also recommended that you include some marker of time in the title of the Event Activity itself such " +
                                                                       "as \"Crew for Fall 2017 Harvest Festival.\"<br /><br />" +
                                                                       "<strong style='color: green'>NOTE:</strong> this is only required for \"Event Activities.\" For all other types of activities (e.g., activities with blocks, one-off activities, date-specific activities not tied to an event) you may ignore this message." +
                                                                       "<br /><br /></em></span>"));
            // The same instance that came in is returned, so callers see the inserted note in
            // either reference.
            return layout;
        }

        /// <summary>
        /// Five columns, each a property name with a width. ActivityTimeSlotID is given width 0,
        /// the same treatment GridColumns gives every key column, so it is listed without taking up
        /// visible width.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                // Column order here is the on-screen order: key, Available, UseOccurrences, Title,
                // then TimeDescription at the widest, 300.
                return new List<GridColumnConfiguration> { GridColumnConfiguration.Simple(nameof(ActivityTimeSlotID), 0),
                                                           GridColumnConfiguration.Simple(nameof(Available), 60),
                                                           GridColumnConfiguration.Simple(nameof(UseOccurrences), 120),
                                                           GridColumnConfiguration.Simple(nameof(Title), 200),
                                                           GridColumnConfiguration.Simple(nameof(TimeDescription), 300) };
            }
        }

        /// <summary>
        /// Builds the edit form from the base edit form, keeps its data fields, adds SystemClassID,
        /// and replaces all visible items with a blocks fieldset and an occurrences fieldset
        /// toggled by UseOccurrences, plus a shared tab strip.
        /// </summary>
        public override LayoutConfiguration EditForm
        {
            get
            {
                // RunAdjustment is applied to the base form before anything here changes it, so
                // the edits below act on the adjusted result.
                var layout = RunAdjustment(base.EditForm);

                // SystemClassID must be in DataFields for the subview ParameterMaps further down
                // to read it and send it as ParentSystemClassID.
                layout.DataFields.Add(nameof(SystemClassID));

                // Items is replaced outright; none of the items the base form carried are kept,
                // and only its DataFields (plus the line above) carry over.
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(Title)),
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Time Slot Type: Blocks"),
                        DataAwareness = new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = nameof(UseOccurrences),
                                            Value = false,
                                            Type = DataAwareChangeTypeEnum.Visible
                                        },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(TimeDescription)),
                            new FastForm.Fields.Horizontal()
                            {
                                FieldConfiguration.Auto(nameof(BeginDate), "Day Block-Signups Open").WithQuickTip("This is the <em>first day</em> that volunteers can begin signing up for blocks for this opportunity. Signups for " +
                                                                                                                  "blocks of time will not be available in the volunteer portal <em>before</em> this day.<br /><br />Note: this field only affects when a volunteer " +
                                                                                                                  "may sign up for blocks, this field does <strong>not</strong> determine when a volunteer must fulfill their commitment. Once a person volunteers " +
                                                                                                                  "for a block of time, they may fulfill their commitment at any time they'd like to. If you want the volunteer to fulfill their commitment within a " +
                                                                                                                  "specific time frame, you should specify that in the 'Time Description' field above."),
                                nameof(EndDate)
                            },
                            new FastForm.Fields.Horizontal()
                            {
                                FieldConfiguration.Auto(nameof(NeededBlocks), "Needed Blocks").WithQuickTip("The total number of blocks that you will need for this volunteer activity. For example, if you need 20 hours of volunteer time for the activity and each " +
                                                                                                             "block is 30 minutes long, then you should enter 40 in this field because you will need 40 blocks of 30 min to fulfill the 20 hours of volunteer time requested."),
                                nameof(BlockSizeInMinutes)
                            },
                            new FastForm.Fields.Horizontal()
                            {
                                FieldConfiguration.Auto(nameof(MinimumBlocks), "Minimum Blocks").WithQuickTip("The minimum number of blocks that a volunteer who signs up for this activity must commit to. For most activities, you should enter \"1\" in this field, that means that " +
                                                                                                              "if they sign up for this activity, they must commit to at least one block of time."),
                                FieldConfiguration.Auto(nameof(MaximumBlocks), "Maximum Blocks").WithQuickTip("The maximum number of blocks that a volunteer who signs up for this activity can commit to. This is helpful when you want to limit the amount of time " +
                                                                                                              "a volunteer can commit to an activity, especially if you prefer that multiple volunteers have the opportunity to sign up for this activity. If you " +
                                                                                                              "have an activity with 40 blocks and you set the maximum that a volunteer can commit to as 10 blocks, then you will need at least 4 (or more) volunteers to fulfill " +
                                                                                                              "the 40 blocks of volunteer time you requested.")
                            }
                        }
                    },
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Time Slot Type: Occurrences"),
                        DataAwareness = new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = nameof(UseOccurrences),
                                            Value = true,
                                            Type = DataAwareChangeTypeEnum.Visible
                                        },
                        Items = new List<LayoutFieldConfiguration>()
                                {
                                    new FastForm.Fields.Horizontal()
                                    {
                                        // In occurrence mode the same stored columns are
                                        // relabelled: NeededBlocks becomes signups needed per
                                        // occurrence, and MinimumBlocks and MaximumBlocks count
                                        // occurrences instead of blocks. The two fieldsets test
                                        // UseOccurrences against false and true, so only one set
                                        // of labels is visible at a time. Both subviews map
                                        // ActivityTimeSlotID to ParentID and SystemClassID to
                                        // ParentSystemClassID.
                                        FieldConfiguration.Auto(nameof(NeededBlocks), "Total volunteer signups needed <b>per</b> occurrence").WithQuickTip("This is the number of volunteers you need each time this activity occurs. For example, if you have an " +
                                                                                                                                                     "activity such as \"Weekend Daycare Supervisor\" that happens every Saturday between 9AM and 12PM, then the number you enter in this " +
                                                                                                                                                     "field is the number of volunteers (i.e., supervisors) you need each Saturday. If you need 2 volunteers for this activity each Saturday, then enter " +
                                                                                                                                                     "2 here."),
                                        FieldConfiguration.Auto(nameof(MinimumBlocks), "Minimum occurrences a volunteer may commit to").WithQuickTip("The minimum number of occurrences that a volunteer who signs up for this activity must commit to. " +
                                                                                                                                                     "For example, if you have an activity such as \"Weekend Daycare Supervisor\" that happens every Saturday between 9AM " +
                                                                                                                                                     "and 12PM, then the number you enter in this field is the minimum number of Saturdays that an individual volunteer may commit to. " +
                                                                                                                                                     "If you enter \"2\" here, that means an individual volunteer who decides to sign up for this activity must commit to come to at least " +
                                                                                                                                                     "2 Saturdays to supervise."),
                                        FieldConfiguration.Auto(nameof(MaximumBlocks), "Maximum occurrences a volunteer may commit to").WithQuickTip("The maximum number of occurrences that a volunteer who signs up for this activity may commit to. For example, if you have " +
                                                                                                                                                     "an activity such as \"Weekend Daycare Supervisor\" that happens every Saturday between 9AM and 12PM, then the number you enter in this " +
                                                                                                                                                     "field is the maximum number of Saturdays that an individual volunteer may commit to. If you enter \"4\" here, that means an individual volunteer " +
                                                                                                                                                     "who decides to sign up for this activity for up to 4 Saturdays to supervise but no more.")
                                    },
                                    new TabConfiguration()
                                    {
                                        Items = new List<LayoutFieldConfiguration>()
                                        {
                                            SubviewConfiguration.SimpleAsFit("Occurrences required by this Time Slot",
                                                                             typeof(OccurrenceView),
                                                                             "FORACTIVITYTIMESLOT",
                                                                             new ParameterMap("ActivityTimeSlotID", "ParentID")
                                                                                 .AddTo("SystemClassID", "ParentSystemClassID")),
                                            SubviewConfiguration.SimpleAsFit("Recurrence Rules",
                                                                             typeof(RecurrenceRuleView),
                                                                             "FORPARENT",
                                                                             new ParameterMap("ActivityTimeSlotID", "ParentID")
                                                                                 .AddTo("SystemClassID", "ParentSystemClassID"))
                                        }
                                    }
                        }
                    },
                    new TabConfiguration()
                    {
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Volunteers Signed Up", typeof(VolunteerSignupView), "FORACTIVITYTIMESLOT"),
                            GetModifiableTab(nameof(ActivityTimeSlotID))
                        }
                    }
                        
                };
                
                return layout;
            }
        }

        /// <summary>
        /// New records are produced by ActivityTimeSlot.App.GetNewFull, called by name through
        /// MethodInvoke, so renaming that method needs the nameof here to follow.
        /// </summary>
        public override MethodConfiguration NewMethodConfiguration
        {
            get
            {
                // The target is named by type plus nameof, so the compiler catches a rename but
                // not a signature change.
                return MethodConfiguration.MethodInvoke(typeof(ActivityTimeSlot.App), nameof(ActivityTimeSlot.App.GetNewFull));
            }
        }

        /// <summary>
        /// Builds the add form. A radio group on TypeChoice switches between a blocks fieldset and
        /// an occurrences fieldset. Inside the occurrence section, a second radio group on
        /// OccurrenceTypeChoice switches between recurrence-rule inputs and a single start/end
        /// date-and-time row.
        /// </summary>
        public override LayoutConfiguration NewForm
        {
            get
            {
                // Starts from the adjusted base new form, so its DataFields are kept and only
                // extended below.
                var layout = RunAdjustment(base.NewForm);

                // These five helper properties are not stored columns of the record. Listing them
                // in DataFields makes them part of the form's data, so SaveNew receives them in p.
                // For example, entering 2 in the per-occurrence field sends
                // SignupsNeededPerOccurrence = 2.
                layout.DataFields = layout.DataFields
                                          .AddTo(nameof(OccurrenceBeginDate))
                                          .AddTo(nameof(OccurrenceEndDate))
                                          .AddTo(nameof(TypeChoice))
                                          .AddTo(nameof(OccurrenceTypeChoice))
                                          .AddTo(nameof(SignupsNeededPerOccurrence));

                // Items is rebuilt from scratch, so nothing from the base new form's item list is
                // shown.
                layout.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto(nameof(Title)).WithQuickTip("By default, this will be set to match the title of the activity itself (e.g., the time slot for the activity \"Greeter for Open House\" could " +
                                                                                        "simply be \"Greeter for Open House\"). However, you can change this if you need to add an additional bit of information than can help " +
                                                                                        "volunteers identify what they must accomplish during the time slot they volunteer for (e.g., the activity \"Update our website\" could " +
                                                                                        "have a time slot titled \"Enter calendar information\" and another time slot titled \"Updating photos on home page\")."),
                    FieldConfiguration.RadioGroup(nameof(TypeChoice),
                                                  "Choose the type of Time Slot",
                                                  new RadioGroupConfiguration()
                                                  {
                                                      Items = new ActivityTimeSlotTypeChoicePickList()
                                                                  .GetItems()
                                                  }),
                    new FieldSetConfiguration()
                    {
                        DataAwareness = new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = nameof(TypeChoice),
                                            Value = "Use Blocks",
                                            Type = DataAwareChangeTypeEnum.Visible
                                        },
                        Label = LabelConfiguration.TextOnly("Time Slot Blocks Information"),
                        Items = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto(nameof(TimeDescription)),
                                    new FastForm.Fields.Horizontal()
                                    {
                                        FieldConfiguration.Auto(nameof(BeginDate), "Day Block-Signups Open").WithQuickTip("This is the <em>first day</em> that volunteers can begin signing up for blocks for this opportunity. Signups for " +
                                                                                                                          "blocks of time will not be available in the volunteer portal <em>before</em> this day.<br /><br />Note: this field only affects when a volunteer " +
                                                                                                                          "may sign up for blocks, this field does <strong>not</strong> determine when a volunteer must fulfill their commitment. Once a person volunteers " +
                                                                                                                          "for a block of time, they may fulfill their commitment at any time they'd like to. If you want the volunteer to fulfill their commitment within a " +
                                                                                                                          "specific time frame, you should specify that in the 'Time Description' field above."),
                                        nameof(EndDate)
                                    },
                                    new FastForm.Fields.Horizontal()
                                    {
                                        FieldConfiguration.Auto(nameof(NeededBlocks), "Needed Blocks").WithQuickTip("The total number of blocks that you will need for this volunteer activity. For example, if you need 20 hours of volunteer time for the activity and each " +
                                                                                                                     "block is 30 minutes long, then you should enter 40 in this field because you will need 40 blocks of 30 min to fulfill the 20 hours of volunteer time requested."),
                                        nameof(BlockSizeInMinutes)
                                    },
                                    new FastForm.Fields.Horizontal()
                                    {
                                        FieldConfiguration.Auto(nameof(MinimumBlocks), "Minimum Blocks").WithQuickTip("The minimum number of blocks that a volunteer who signs up for this activity must commit to. For most activities, you should enter \"1\" in this field, that means that " +
                                                                                                                      "if they sign up for this activity, they must commit to at least one block of time."),
                                        FieldConfiguration.Auto(nameof(MaximumBlocks), "Maximum Blocks").WithQuickTip("The maximum number of blocks that a volunteer who signs up for this activity can commit to. This is helpful when you want to limit the amount of time " +
                                                                                                                      "a volunteer can commit to an activity, especially if you prefer that multiple volunteers have the opportunity to sign up for this activity. If you " +
                                                                                                                      "have an activity with 40 blocks and you set the maximum that a volunteer can commit to as 10 blocks, then you will need at least 4 (or more) volunteers to fulfill " +
                                                                                                                      "the 40 blocks of volunteer time you requested.")
                                    }
                                }
                    },
                    new FieldSetConfiguration()
                    {
                        DataAwareness = new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = nameof(TypeChoice),
                                            Value = "Use Occurrences",
                                            Type = DataAwareChangeTypeEnum.Visible
                                        },
                        Label = LabelConfiguration.TextOnly("Time Slot Occurrence Information"),
                        Items = new List<LayoutFieldConfiguration>()
                                {
                                    new FastForm.Fields.Horizontal()
                                    {
                                        // The occurrence branch binds SignupsNeededPerOccurrence,
                                        // while the blocks branch above binds NeededBlocks. Only
                                        // the value that belongs to the chosen type is filled, and
                                        // SaveNew reads both from the same posted set.
                                        FieldConfiguration.Auto(nameof(SignupsNeededPerOccurrence), "Total volunteer signups needed <b>per</b> occurrence").WithQuickTip("This is the number of volunteers you need each time this activity occurs. For example, if you have an " +
                                                                                                                                                                     "activity such as \"Weekend Daycare Supervisor\" that happens every Saturday between 9AM and 12PM, then the number you enter in this " +
                                                                                                                                                                     "field is the number of volunteers (i.e., supervisors) you need each Saturday. If you need 2 volunteers for this activity each Saturday, then enter " +
                                                                                                                                                                     "2 here."),
                                        FieldConfiguration.Auto(nameof(MinimumBlocks), "Minimum occurrences a volunteer may commit to").WithQuickTip("The minimum number of occurrences that a volunteer who signs up for this activity must commit to. " +
                                                                                                                                                     "For example, if you have an activity such as \"Weekend Daycare Supervisor\" that happens every Saturday between 9AM " +
                                                                                                                                                     "and 12PM, then the number you enter in this field is the minimum number of Saturdays that an individual volunteer may commit to. " +
                                                                                                                                                     "If you enter \"2\" here, that means an individual volunteer who decides to sign up for this activity must commit to come to at least " +
                                                                                                                                                     "2 Saturdays to supervise."),
                                        FieldConfiguration.Auto(nameof(MaximumBlocks), "Maximum occurrences a volunteer may commit to").WithQuickTip("The maximum number of occurrences that a volunteer who signs up for this activity may commit to. For example, if you have " +
                                                                                                                                                     "an activity such as \"Weekend Daycare Supervisor\" that happens every Saturday between 9AM and 12PM, then the number you enter in this " +
                                                                                                                                                     "field is the maximum number of Saturdays that an individual volunteer may commit to. If you enter \"4\" here, that means an individual volunteer " +
                                                                                                                                                     "who decides to sign up for this activity for up to 4 Saturdays to supervise but no more.")
                                    },
                                    new RadioGroupConfiguration()
                                    {
                                        PropertyName = nameof(OccurrenceTypeChoice),
                                        Items = new ActivityTimeSlotOccurrenceTypeChoicePickList()
                                                    .GetItems()
                                    },
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, Library.GetRecurrenceFormItems())
                                                          .WithDataAwareness(new DataAwareChangeConfiguration()
                                                          {
                                                              PropertyName = nameof(OccurrenceTypeChoice),
                                                              Value = "Recurrence Rule",
                                                              Type = DataAwareChangeTypeEnum.Visible
                                                          }),
                                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                                          {
                                                              FieldConfiguration.Auto(nameof(OccurrenceBeginDate)),
                                                              FieldConfiguration.TimeField(nameof(BeginTime), "From:", new TimeFieldConfiguration()),
                                                              FieldConfiguration.Auto(nameof(OccurrenceEndDate)),
                                                              FieldConfiguration.TimeField(nameof(EndTime), "To:", new TimeFieldConfiguration())
                                                          })
                                                          .WithDataAwareness(new DataAwareChangeConfiguration()
                                                          {
                                                              PropertyName = nameof(OccurrenceTypeChoice),
                                                              Value = "Single Occurrence",
                                                              Type = DataAwareChangeTypeEnum.Visible
                                                          })
                        }
                    }
                };

                // Returns the rebuilt form; NewForRecurrenceRuleForm and NewForActivityForm both
                // start from this result.
                return layout;
            }
        }

        #endregion

        #region DefaultView

        /// <summary>
        /// The primary key gets a new Guid for new records and is hidden and disabled, so users
        /// never type it. The grid lists it at width 0, and the save lambda requires it to be
        /// present.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Activity Time Slot")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ActivityTimeSlotID { get; set; }

        /// <summary>
        /// Property: Group ActivityID 
        /// </summary>
        [PicklistField(PicklistName = typeof(Application.Activity.ActivityPickList), Mode = PicklistMode.DataFetch)]
        [ForeignKey(typeof(Application.Activity), "Title", "ActivityTitle", "Activity")]
        [IsRequired]
        [NiceName("Activity")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ActivityID { get; set; }
        /// <summary>
        /// Property: Group ActivityTitle 
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Activity")]
        public string ActivityTitle { get; set; }

        /// <summary>
        /// Property: Group RecurrenceRuleID 
        /// </summary>
        [PicklistField(PicklistName = typeof(Application.RecurrenceRule.RecurrenceRulePickList), Mode = PicklistMode.DataFetch)]
        [ForeignKey(typeof(Application.RecurrenceRule), "Frequency", "RecurrenceRuleTitle", "RecurrenceRule")]
        [NiceName("Recurrence Rule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? RecurrenceRuleID { get; set; }
        /// <summary>
        /// Property: Group RecurrenceRuleTitle 
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Recurrence Rule")]
        public string RecurrenceRuleTitle { get; set; }

        /// <summary>
        /// Defaults to true for new records, which matches the TypeChoice default "Use
        /// Occurrences". In EditForm this flag decides which of the two fieldsets is visible.
        /// </summary>
        [IsRequired]
        [NiceName("Use Occurrences")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool UseOccurrences { get; set; }

        /// <summary>
        /// Required, up to 100 characters and defaulting to an empty string. It is the grid's
        /// initial sort key and appears in the edit form title template.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Up to 1,000 characters; in NewForm and EditForm it is shown only inside the blocks
        /// section.
        /// </summary>
        [NiceName("Time Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(1_000)]
        [Searchable]
        [NewValue("")]
        public virtual string TimeDescription { get; set; }

        /// <summary>
        /// Held as a string, with ManagedDate handling and a date-only display. The long second
        /// argument is the help text shown for the field.
        /// </summary>
        [NiceName("Day Block-Signups Open", "This is the <em>first day</em> that volunteers can begin signing up for blocks for this opportunity. Signups for " +
                                            "blocks of time will not be available in the volunteer portal <em>before</em> this day.<br /><br />Note: this field only affects when a volunteer " +
                                            "may sign up for blocks, this field does <strong>not</strong> determine when a volunteer must fulfill their commitment. Once a person volunteers " +
                                            "for a block of time, they may fulfill their commitment at any time they'd like to. If you want the volunteer to fulfill their commitment within a " +
                                            "specific time frame, you should specify that in the 'Time Description' field above.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        [Searchable]
        public virtual string BeginDate { get; set; }

        /// <summary>
        /// The closing counterpart to BeginDate, with the same string storage, ManagedDate handling
        /// and date-only display.
        /// </summary>
        [NiceName("Day Block-Signups Close", "This is the <em>last day</em> that volunteers can sign up for blocks for this opportunity. Signups for " +
                                             "blocks of time will not be available in the volunteer portal <em>after</em> this day.<br /><br />Note: this field only affects when a volunteer " +
                                             "may sign up for blocks, this field does <strong>not</strong> determine when a volunteer must fulfill their commitment. Once a person volunteers " +
                                             "for a block of time, they may fulfill their commitment at any time they'd like to. If you want the volunteer to fulfill their commitment within a " +
                                             "specific time frame, you should specify that in the 'Time Description' field above.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        [Searchable]
        public virtual string EndDate { get; set; }

        /// <summary>
        /// Required, default 1. It holds the block total in blocks mode and the per-occurrence
        /// headcount in occurrence mode, as relabelled in EditForm.
        /// </summary>
        [IsRequired]
        [NiceName("Needed Blocks")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(1)]
        public virtual int NeededBlocks { get; set; }

        /// <summary>
        /// Required, default 60 minutes. It appears only in the blocks sections of the forms.
        /// </summary>
        [IsRequired]
        [NiceName("Block Size (In Minutes)", "The time, in minutes, that each block should last. The default number in this field comes from the number you entered when you set up the volunteer " +
                                             "activity; however, you can edit this to change the size of the block if you'd like. Traditionally, blocks of volunteer time are 30 minutes or 60 minutes long and if a volunteer wants to sign up for more time, they can volunteer " +
                                             "for multiple blocks. However, feel free to make the block size as short or as long as you need.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(60)]
        public virtual int BlockSizeInMinutes { get; set; }

        /// <summary>
        /// Required, default 1; the minimum commitment per volunteer, counted in blocks or
        /// occurrences depending on UseOccurrences.
        /// </summary>
        [IsRequired]
        [NiceName("Minimum Blocks")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(1)]
        public virtual int MinimumBlocks { get; set; }

        /// <summary>
        /// Required, default 1, so a new slot allows one block or occurrence per volunteer until
        /// someone changes it. For example, with NeededBlocks 40 and MaximumBlocks 10, at least 4
        /// volunteers are needed to cover the slot.
        /// </summary>
        [IsRequired]
        [NiceName("Maximum Blocks")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(1)]
        public virtual int MaximumBlocks { get; set; }

        /// <summary>
        /// Set to the current time for new records and disabled for editing. It is added to the
        /// edit data fields so it travels with the record.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Disabled and nullable; it is listed in EditFormAdditionalDataFields so it is carried
        /// with edits.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Like Created, it defaults to the current time for new records and cannot be edited in
        /// forms.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable and disabled; the last of the four audit fields appended in
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region ViewForRecurrenceRule

        #region Grid

        /// <summary>
        /// Grid state for time slots scoped to one recurrence rule. Every state, form and action in
        /// this region uses its own property name in upper case as its command, and each state
        /// points at its form through LayoutCommand.
        /// </summary>
        public virtual StateConfiguration ForRecurrenceRule
        {
            get
            {
                // Starts from the adjusted default Grid state and overrides only the four members
                // below.
                var state = RunAdjustment(Grid);

                // Both strings must match the LayoutCommand set in ForRecurrenceRuleForm, or the
                // state and the form are not linked.
                state.Command = "FORRECURRENCERULE";
                state.LayoutCommand = "FORRECURRENCERULEFORM";
                // Rows come from ActivityTimeSlot.App.GetByRecurrenceRuleID instead of the default
                // grid method.
                state.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTimeSlot.App), nameof(ActivityTimeSlot.App.GetByRecurrenceRuleID));
                // Names RecurrenceRuleID as the property this state matches against, the
                // counterpart of ActivityID in ForActivity.
                state.OperatingOnTypeMatchPropertyName = nameof(RecurrenceRuleID);

                return state;
            }
        }

        /// <summary>
        /// Adapts the standard grid form to this scope: it drops the rule-title column, sends
        /// deletes and double-clicks to the scoped members, adds a scoped edit entry, and swaps the
        /// toolbar commands.
        /// </summary>
        public virtual LayoutConfiguration ForRecurrenceRuleForm
        {
            get
            {
                // Starts from the adjusted GridForm, which already includes the warning note
                // inserted by AdjustGridForm.
                var form = RunAdjustment(GridForm);

                form.LayoutCommand = "FORRECURRENCERULEFORM";

                // Only items that are GridConfiguration instances are rewritten; each is changed
                // in place and returned.
                form.Items.ChangeBy(a => a is GridConfiguration,
                                        a =>
                                        {
                                            // The cast cannot produce null here, because the
                                            // predicate passed to ChangeBy only selects
                                            // GridConfiguration items.
                                            var grid = (a as GridConfiguration);

                                            // Removes the RecurrenceRuleTitle column from this
                                            // grid's column setup.
                                            grid.ColumnSetup.RemoveBy(nameof(RecurrenceRuleTitle));
                                            
                                            // The Delete menu entry is repointed to
                                            // DeleteForRecurrenceRule and retitled "Remove", to
                                            // match the action of that name.
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                                                      x =>
                                                                      {
                                                                          x.PropertyName = "DeleteForRecurrenceRule";
                                                                          x.Title = "Remove";
                                                                          return x;
                                                                      });

                                            // Double-clicking a row now opens
                                            // EditForRecurrenceRule instead of the default edit
                                            // state.
                                            grid.DoubleClickPropertyName = "EditForRecurrenceRule";

                                            // The scoped edit entry is inserted right after the
                                            // existing Edit item. Its PropertyName differs from
                                            // "Edit", so the retitling at the next step leaves it
                                            // alone.
                                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                                            {
                                                PropertyName = "EditForRecurrenceRule",
                                                Title = "Edit "
                                            });

                                            // Only the original Edit entry gets the "Edit
                                            // Relationship to " title; the trailing space is part
                                            // of the title string.
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                            {
                                                x.Title = "Edit Relationship to "; return x;
                                            });

                                            return grid;
                                        });

                // Toolbar commands are renamed by their existing names, so "New" and "Delete" have
                // to be present on the base toolbar for these swaps to find them.
                form.TopToolbar.ChangePropertyName("New", "NewForRecurrenceRule");
                // A default sort is applied only when the form has none, so an existing
                // InitialSort is kept.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForRecurrenceRule");
                form.Label = LabelConfiguration.TextOnly("Activity Time Slots");
                
                // The bottom toolbar may be null, so it is checked before the "Tree" item is
                // removed.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");

                // Focus goes to the first focusable field among the rewritten items.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header template for the scoped add form; it renders Frequency read inside the __view
        /// context.
        /// </summary>
        [TemplateField]
        public string NewForRecurrenceRuleTemplate
        {
            get
            {
                // The markup uses block helper syntax, {{#with}} ... {{/with}}; the braces and
                // helper name must stay paired for the template to render.
                return @"<div class='tw-info-header'>Add Activity Time Slot to Recurrence Rule <b>{{#with __view}}{{Frequency}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the recurrence-rule scope, linked to NewForRecurrenceRuleForm through its
        /// LayoutCommand.
        /// </summary>
        public virtual StateConfiguration NewForRecurrenceRule
        {
            get
            {
                // Starts from the adjusted default New state.
                var state = RunAdjustment(New);

                state.Command = "NEWFORRECURRENCERULE";
                state.LayoutCommand = "NEWFORRECURRENCERULEFORM";
                // A null text with an icon class gives an icon-only label.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// Reuses the whole NewForm built above, then removes the rule field, adds the header
        /// template at the top, and wraps any item bound to ActivityTimeSlotID in a labelled
        /// horizontal fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForRecurrenceRuleForm
        {
            get
            {
                // Going through NewForm means every change made there, such as the TypeChoice
                // sections, also appears in this scoped form.
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORRECURRENCERULEFORM";

                // Removes any item bound to RecurrenceRuleID.
                form.Items.RemoveBy(nameof(RecurrenceRuleID));
                form.Label.Text = "Add Activity Time Slot to Recurrence Rule";
                // The template field is inserted at index 0 after the removal, so the header sits
                // above all other items.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForRecurrenceRuleTemplate)));
                // ReplaceBy swaps a matching item for the new fieldset, which holds the key field
                // sized to Anchor95.
                form.Items.ReplaceBy(x => x.PropertyName == nameof(ActivityTimeSlotID),
                                      new FieldSetConfiguration()
                                      {
                                          Label = LabelConfiguration.TextOnly("Find an existing Activity Time Slot or create a new one..."),
                                          Layout = FieldSetLayout.Hbox,
                                          Items = new List<LayoutFieldConfiguration>()
                                                  {
                                                      FieldConfiguration.Auto(nameof(ActivityTimeSlotID)).WithSize(SizeConfiguration.Anchor95)
                                                  }
                                      });

                // Renames the SaveNewAndContinue toolbar entry to SaveNewAndNew and makes Enter
                // trigger it.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                // Focus is computed after all the insertions and replacements, so it reflects the
                // final item order.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Edit state for the recurrence-rule scope; it is reached by double-click and by the
        /// inserted context-menu entry.
        /// </summary>
        public virtual StateConfiguration EditForRecurrenceRule
        {
            get
            {
                // Starts from the adjusted default Edit state; only the commands and the icon
                // label change.
                var state = RunAdjustment(Edit);

                state.Command = "EDITFORRECURRENCERULE";
                state.LayoutCommand = "EDITFORRECURRENCERULEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        /// <summary>
        /// Reuses EditForm with its blocks/occurrences fieldsets and subviews, and removes any item
        /// bound to RecurrenceRuleID.
        /// </summary>
        public virtual LayoutConfiguration EditForRecurrenceRuleForm
        {
            get
            {
                // Built from EditForm, so SystemClassID stays in DataFields and the subview
                // mappings keep working.
                var form = RunAdjustment(EditForm);

                form.LayoutCommand = "EDITFORRECURRENCERULEFORM";
                form.Items.RemoveBy(nameof(RecurrenceRuleID));

                // Marks the focus field on the items themselves, where the grid and new forms
                // instead set FocusPropertyName.
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Delete action used by the scoped grid's toolbar and context menu; it is retitled
        /// "Remove" to match them.
        /// </summary>
        public virtual ActionConfiguration DeleteForRecurrenceRule
        {
            get
            {
                // Starts from the adjusted default Delete action, so its method stays the base one
                // and only the command and label text change.
                var action = RunAdjustment(Delete);

                action.Command = "DELETEFORRECURRENCERULE";
                // Label is assumed to be non-null here, because its Text is set directly.
                action.Label.Text = "Remove";

                return action;
            }
        }
        #endregion

        #endregion ViewForRecurrenceRule

        #region ViewForActivity

        #region Grid

        /// <summary>
        /// Grid state for time slots belonging to one activity, built the same way as
        /// ForRecurrenceRule but matched on ActivityID.
        /// </summary>
        public virtual StateConfiguration ForActivity
        {
            get
            {
                var state = RunAdjustment(Grid);

                state.Command = "FORACTIVITY";
                state.LayoutCommand = "FORACTIVITYFORM";
                // Rows come from ActivityTimeSlot.App.GetByActivityID.
                state.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTimeSlot.App), nameof(ActivityTimeSlot.App.GetByActivityID));
                state.OperatingOnTypeMatchPropertyName = nameof(ActivityID);

                return state;
            }
        }

        /// <summary>
        /// Same rewrite as ForRecurrenceRuleForm, but it hides the ActivityTitle column and points
        /// the menus and toolbar at the activity-scoped members.
        /// </summary>
        public virtual LayoutConfiguration ForActivityForm
        {
            get
            {
                // Also includes the grid note added by AdjustGridForm.
                var form = RunAdjustment(GridForm);

                form.LayoutCommand = "FORACTIVITYFORM";

                // Only GridConfiguration items are changed, each one in place.
                form.Items.ChangeBy(a => a is GridConfiguration,
                                        a =>
                                        {
                                            // The cast is safe from null because the predicate
                                            // above only selects GridConfiguration items.
                                            var grid = (a as GridConfiguration);

                                            // Removes the ActivityTitle column from this grid's
                                            // column setup.
                                            grid.ColumnSetup.RemoveBy(nameof(ActivityTitle));
                                            
                                            // Delete now calls DeleteForActivity and is titled
                                            // "Remove".
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                                                      x =>
                                                                      {
                                                                          x.PropertyName = "DeleteForActivity";
                                                                          x.Title = "Remove";
                                                                          return x;
                                                                      });

                                            // Double-click opens EditForActivity.
                                            grid.DoubleClickPropertyName = "EditForActivity";

                                            // The scoped entry goes right after Edit and keeps its
                                            // own PropertyName, so the retitle below does not
                                            // reach it.
                                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                                            {
                                                PropertyName = "EditForActivity",
                                                Title = "Edit "
                                            });

                                            // Only the original Edit item is retitled.
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                            {
                                                x.Title = "Edit Relationship to "; return x;
                                            });

                                            return grid;
                                        });

                // Toolbar entries are matched by their existing names; if "New" or "Delete" is not
                // present, the corresponding swap finds nothing to rename.
                form.TopToolbar.ChangePropertyName("New", "NewForActivity");
                // Keeps any existing InitialSort and applies the default sort only when there is
                // none.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForActivity");
                form.Label = LabelConfiguration.TextOnly("Activity Time Slots");
                
                // The null check protects the form when there is no bottom toolbar.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");

                // The focus field is derived after all the item changes above.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Header for the activity-scoped add form; it renders Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForActivityTemplate
        {
            get
            {
                // The {{#with}} and {{/with}} pair must stay balanced for the template to render.
                return @"<div class='tw-info-header'>Add Activity Time Slot to Activity <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Add state for the activity scope, linked to NewForActivityForm by LayoutCommand.
        /// </summary>
        public virtual StateConfiguration NewForActivity
        {
            get
            {
                // Derived from the adjusted New state; only the commands and the icon-only label
                // differ.
                var state = RunAdjustment(New);

                state.Command = "NEWFORACTIVITY";
                state.LayoutCommand = "NEWFORACTIVITYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// Takes NewForm, removes any ActivityID item, inserts the header template, and wraps the
        /// key field in a labelled fieldset, in the same steps as the recurrence-rule version.
        /// </summary>
        public virtual LayoutConfiguration NewForActivityForm
        {
            get
            {
                // Changes to NewForm carry over here as well.
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORACTIVITYFORM";

                // Removes any item bound to ActivityID.
                form.Items.RemoveBy(nameof(ActivityID));
                form.Label.Text = "Add Activity Time Slot to Activity";
                // Inserted at index 0, so it comes before every other item.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForActivityTemplate)));
                // Any item bound to ActivityTimeSlotID is replaced with a horizontal fieldset
                // holding that field at Anchor95 width.
                form.Items.ReplaceBy(x => x.PropertyName == nameof(ActivityTimeSlotID),
                                      new FieldSetConfiguration()
                                      {
                                          Label = LabelConfiguration.TextOnly("Find an existing Activity Time Slot or create a new one..."),
                                          Layout = FieldSetLayout.Hbox,
                                          Items = new List<LayoutFieldConfiguration>()
                                                  {
                                                      FieldConfiguration.Auto(nameof(ActivityTimeSlotID)).WithSize(SizeConfiguration.Anchor95)
                                                  }
                                      });

                // Renames the SaveNewAndContinue toolbar entry to SaveNewAndNew and binds Enter to
                // it.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");

                // Focus is computed on the final item list.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Edit state for the activity scope; it opens EditForActivityForm.
        /// </summary>
        public virtual StateConfiguration EditForActivity
        {
            get
            {
                // Starts from the adjusted default Edit state.
                var state = RunAdjustment(Edit);

                state.Command = "EDITFORACTIVITY";
                state.LayoutCommand = "EDITFORACTIVITYFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        /// <summary>
        /// EditForm without any ActivityID item; the subviews and SystemClassID data field are
        /// kept.
        /// </summary>
        public virtual LayoutConfiguration EditForActivityForm
        {
            get
            {
                // Uses the full EditForm layout, including both mode fieldsets.
                var form = RunAdjustment(EditForm);

                form.LayoutCommand = "EDITFORACTIVITYFORM";
                form.Items.RemoveBy(nameof(ActivityID));

                // Marks the first focusable field in place, as the recurrence-rule edit form does.
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// Delete action for the activity scope, labelled "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForActivity
        {
            get
            {
                // Starts from the adjusted Delete action; only the command and label text are
                // changed.
                var action = RunAdjustment(Delete);

                action.Command = "DELETEFORACTIVITY";
                action.Label.Text = "Remove";

                return action;
            }
        }
        #endregion

        #endregion ViewForActivity

        #region View Configurations

        /// <summary>
        /// Default grid columns as name/width pairs. Every key column (ActivityTimeSlotID,
        /// ActivityID, RecurrenceRuleID) is given width 0, and the title columns next to them carry
        /// the readable values.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // FastColumnList accepts {name, width} pairs in a collection initializer; the
                // order here is the column order.
                return new FastColumnList()
                {
                    {nameof(Title), 240},
                    {nameof(ActivityTimeSlotID), 0},
                    {nameof(ActivityTitle), 120},
                    {nameof(ActivityID), 0},
                    {nameof(RecurrenceRuleTitle), 120},
                    {nameof(RecurrenceRuleID), 0},
                    {nameof(TimeDescription), 120},
                    {nameof(BeginDate), 120},
                    {nameof(EndDate), 120},
                    {nameof(NeededBlocks), 120},
                    {nameof(BlockSizeInMinutes), 120},
                    {nameof(MinimumBlocks), 120},
                    {nameof(MaximumBlocks), 120}
                };
            }
        }

        /// <summary>
        /// Label text for the grid; the scoped forms set their own label to the same text.
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Activity Time Slots";
            }
        }

        /// <summary>
        /// The initial grid sort is by Title, ascending.
        /// </summary>
        public override Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                // PropertyName uses nameof, so renaming Title also updates the sort key.
                return new Common.Lib.Linq.SortBy()
                {
                    PropertyName = nameof(Title),
                    Direction = Common.Lib.Linq.SortDirection.ASC
                };
            }
        }

        /// <summary>
        /// Returns a template string; {{Title}} is filled from the record when the form title is
        /// rendered.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                // nameof keeps the placeholder in step with the Title property name.
                return "Edit Activity Time Slot: {{" + nameof(Title) + "}}";
            }
        }

        /// <summary>
        /// Edit fields are the new-form fields plus a tab strip holding the volunteer signup
        /// subview and the modifiable tab. OverrideNewFormItems is used when it is not null;
        /// otherwise the NewFormFields list goes through AdjustNewFormItems.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The ?? chooses between the two sources; the tab strip is appended to whichever
                // list comes back.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // The tab is sized to Anchor95 and 400 high, and both of its items are keyed to
                // this record through FORACTIVITYTIMESLOT and ActivityTimeSlotID.
                items.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                            SubviewConfiguration.SimpleAsFit("Volunteer Signups", typeof(VolunteerSignupView), "FORACTIVITYTIMESLOT"),
                            GetModifiableTab(nameof(ActivityTimeSlotID))
                    }
                });

                // Returns the same list that received the appended tab.
                return items;
            }
        }

        /// <summary>
        /// Extends the new-form data fields with the audit fields and the two foreign-key title
        /// fields, skipping any name already present. For example, starting from the single entry
        /// ActivityTimeSlotID, the result has seven entries: ActivityTimeSlotID, Created,
        /// CreatedBy, Modified, ModifiedBy, ActivityTitle, RecurrenceRuleTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from NewFormAdditionalDataFields, so anything added there also reaches
                // edits.
                var properties = NewFormAdditionalDataFields;

                // The array is copied into a List so names can be appended; the Contains checks
                // below keep the names unique.
                var list = properties.ToList();

                // Each of these six lines adds one name only if it is missing, so a name that
                // NewFormAdditionalDataFields already lists is not added twice.
                if (!list.Contains(nameof(Created))) list.Add(nameof(Created));
                if (!list.Contains(nameof(CreatedBy))) list.Add(nameof(CreatedBy));
                if (!list.Contains(nameof(Modified))) list.Add(nameof(Modified));
                if (!list.Contains(nameof(ModifiedBy))) list.Add(nameof(ModifiedBy));
                if (!list.Contains(nameof(ActivityTitle))) list.Add(nameof(ActivityTitle));
                if (!list.Contains(nameof(RecurrenceRuleTitle))) list.Add(nameof(RecurrenceRuleTitle));

                // The local is reassigned to the new array; the array read at the start is not
                // modified.
                properties = list.ToArray();

                return properties;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                // Fixed title for the default add form; the scoped add forms set their own label
                // text.
                return "Add Activity Time Slot";
            }
        }

        /// <summary>
        /// Eleven auto fields, covering every editable stored property. Only the EditFormFields
        /// path uses this list; NewForm above builds its own items.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // FieldConfiguration.Auto leaves the rendering of each field to its attributes,
                // such as picklists for ActivityID and RecurrenceRuleID and date-only display for
                // the dates.
                return new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto(nameof(ActivityID)),
                    FieldConfiguration.Auto(nameof(RecurrenceRuleID)),
                    FieldConfiguration.Auto(nameof(UseOccurrences)),
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(TimeDescription)),
                    FieldConfiguration.Auto(nameof(BeginDate)),
                    FieldConfiguration.Auto(nameof(EndDate)),
                    FieldConfiguration.Auto(nameof(NeededBlocks)),
                    FieldConfiguration.Auto(nameof(BlockSizeInMinutes)),
                    FieldConfiguration.Auto(nameof(MinimumBlocks)),
                    FieldConfiguration.Auto(nameof(MaximumBlocks))
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key is added, so SaveNewMethodConfiguration can read ActivityTimeSlotID
                // from p.
                return new string[] { nameof(ActivityTimeSlotID) };
            }
        }

        #endregion


        #region ActivityTimeSlotView.NiceView

        /// <summary>
        /// Volunteer-facing variant that inherits every member above and adds the signup display
        /// fields, the states that load them, the DoSignups action and the signup forms.
        /// </summary>
        public class NiceView : ActivityTimeSlotView
        {
            /// <summary>
            /// Integer field displayed with the label "Signup".
            /// </summary>
            [DataField]
            [NiceName("Signup")]
            public int Blocks { get; set; }

            /// <summary>
            /// The occurrence rows the volunteer selected; they are rendered first, under "The
            /// Activity Time You Selected".
            /// </summary>
            [DataField]
            public List<ActivityTimeSlot.App.OccurrenceTimeSlotForDisplay> Selected { get; set; }

            /// <summary>
            /// Rows the volunteer is already committed to, shown in a collapsed fieldset.
            /// </summary>
            [DataField]
            public List<ActivityTimeSlot.App.OccurrenceTimeSlotForDisplay> Already { get; set; }

            /// <summary>
            /// The remaining rows available to sign up for, shown in their own collapsed fieldset.
            /// </summary>
            [DataField]
            public List<ActivityTimeSlot.App.OccurrenceTimeSlotForDisplay> Rest { get; set; }

            /// <summary>
            /// Shown under the "Instructions" heading; when it is empty the template prints a
            /// placeholder sentence instead.
            /// </summary>
            [DataField]
            public string ActivityInstructions { get; set; }

            [DataField]
            public string ActivityDescription { get; set; }

            /// <summary>
            /// MinimumSignups, MaximumSignups, SignedUpFor, RemainingNeeded and RemainingPossible
            /// are read only by the RemainingHeader and summary templates.
            /// </summary>
            [DataField]
            public int MinimumSignups { get; set; }

            [DataField]
            public int MaximumSignups { get; set; }

            [DataField]
            public int SignedUpFor { get; set; }

            [DataField]
            public int RemainingNeeded { get; set; }

            [DataField]
            public int RemainingPossible { get; set; }

            /// <summary>
            /// Posted back with the form and read by DoSignups, which passes it on as the reminder
            /// flag.
            /// </summary>
            [DataField]
            [NiceName("Send Reminders Emails?", "An email reminder will be send one week before, and one day before the activity")]
            public bool SendReminders { get; set; }

            /// <summary>
            /// Used as the button label template in SignupNoOccurrence and VolunteerEventSubForm,
            /// through {{SignupDisplay}}.
            /// </summary>
            [DataField]
            public string SignupDisplay { get; set; }

            /// <summary>
            /// Loads one slot with its occurrence lists for the signup form. The state is built new
            /// rather than from a base state, so only the members set here apply.
            /// </summary>
            public StateConfiguration SignupOccurrence
            {
                get
                {
                    // A plain new StateConfiguration, so nothing from the base Grid, New or Edit
                    // states is inherited.
                    var state = new StateConfiguration();

                    state.Command = "SIGNUPOCCURRENCE";
                    state.LayoutCommand = "SIGNUPOCCURRENCEFORM";
                    // Data comes from ActivityTimeSlot.App.GetFullWithOccurrenceForSignupDisplay,
                    // which is expected to fill the DataFields listed in SignupOccurrenceForm.
                    state.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTimeSlot.App), nameof(ActivityTimeSlot.App.GetFullWithOccurrenceForSignupDisplay));
                    // A selected row is required before this state can open.
                    state.Selection = SelectionConfiguration.IsRequired();

                    return state;
                }
            }

            /// <summary>
            /// Row state for the volunteer event list; each row is laid out by
            /// VolunteerEventSubForm.
            /// </summary>
            public StateConfiguration VolunteerEventSub
            {
                get
                {
                    var state = new StateConfiguration();

                    state.Command = "VOLUNTEEREVENTSUB";
                    state.LayoutCommand = "VOLUNTEEREVENTSUBFORM";
                    // Rows are shaped by ActivityTimeSlot.App.GetShapeForVolunteerEventForSingle.
                    state.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTimeSlot.App), nameof(ActivityTimeSlot.App.GetShapeForVolunteerEventForSingle));
                    // Declares VolunteerSignup as the type this state operates on.
                    state.OperatingOnTypes = new List<Type>() { typeof(VolunteerSignup) };

                    return state;
                }
            }

            /// <summary>
            /// Posts the volunteer's checkbox choices and reconciles their signups for this slot.
            /// Only checked rows are sent on, and nothing is done when no volunteer is logged in.
            /// </summary>
            public ActionConfiguration DoSignups
            {
                get
                {
                    // Built from a new ActionConfiguration, not from a base action, so each
                    // behaviour flag below is set explicitly.
                    var action = new ActionConfiguration();

                    action.Command = "DOSIGNUPS";
                    action.Label = LabelConfiguration.TextAndIcon("Update Volunteer Opportunities", "tw-icon-thumbs-up");
                    // A selection is required, and the first row is selected automatically.
                    action.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                    // The mask text is shown while the call runs. The next flags close the form,
                    // mark the data as changed and clear the dirty state.
                    action.Mask = "Signing up for activity...";
                    action.Close = true;
                    action.CausesDataChange = true;
                    action.ResetDirty = true;
                    // Declares VolunteerSignup as the type this action affects.
                    action.OperatingOnTypes = new List<Type>() { typeof(VolunteerSignup) };
                    // The whole action runs inside this lambda on the posted parameters p.
                    action.Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The volunteer is taken from the current login, not from the posted data.
                        var volunteer = Volunteer.App.GetLoggedIn();

                        // Returning null here ends the action quietly, without an error, when no
                        // volunteer is logged in.
                        if (volunteer == null) return null;

                        // The slot key is required; a missing key throws before any list
                        // processing starts.
                        var time = p.GetValueOr<Guid?>("ActivityTimeSlotID");
                        if (time == null) throw new Exception("An ActivityTimeSlotID was not provided!");

                        // Each of the three lists can be absent, so the merge below checks for
                        // null as well as for length.
                        var selected = p.GetValueOr<object[]>("Selected");
                        var already = p.GetValueOr<object[]>("Already");
                        var rest = p.GetValueOr<object[]>("Rest");

                        // The reminder checkbox value is read as a bool and passed through to the
                        // reconcile call.
                        var sendReminders = p.GetValueOr<bool>("SendReminders"); 

                        // The three lists are merged in order: Selected, then Already, then Rest.
                        var allList = new List<object>();

                        // Null or empty lists add nothing, so a form that posts only Selected
                        // still works.
                        if (selected != null && selected.Length > 0) allList.AddRange(selected);
                        if (already != null && already.Length > 0) allList.AddRange(already);
                        if (rest != null && rest.Length > 0) allList.AddRange(rest);

                        // Collects only the ids of checked rows; no de-duplication is done, so an
                        // id that is checked in two lists appears twice.
                        var occurrenceIds = new List<Guid>();

                        // Each posted row is wrapped in a ParameterDictionary so its fields can be
                        // read by name.
                        foreach (var item in allList)
                        {
                            var data = new ParameterDictionary(item);

                            // Every row, checked or not, must carry an OccurrenceID; one row
                            // without it aborts the whole action with an exception.
                            var occurrenceId = data.GetValueOr<Guid?>("OccurrenceID");
                            if (occurrenceId == null) throw new Exception("An OccurrenceID was not found!!");

                            // "Checked" must match the checkbox name used in SignupOccurrenceForm.
                            // For example, Selected [A checked], Already [B checked, C unchecked]
                            // and Rest [D unchecked] give the ids [A, B]; C and D are passed on
                            // only by their absence.
                            if (data.GetValueOr<bool>("Checked")) occurrenceIds.Add(occurrenceId.Value);
                        }
                        
                        // The reconcile call gets the volunteer id, the slot id, the checked
                        // occurrence ids and the reminder flag, and returns a result with
                        // WasSuccessful and Message.
                        var vr = ActivityTimeSlot.App.ReconcileOccurrenceSignups(volunteer.VolunteerID,
                                                                                 time.Value,
                                                                                 occurrenceIds,
                                                                                 sendReminders);

                        // The message is replaced only on success; a failure keeps whatever
                        // message the reconcile call set.
                        if (vr.WasSuccessful) vr.Message = "The signup was successful!";

                        return vr;
                    });

                    return action;
                }
            }

            /// <summary>
            /// Summary template comparing SignedUpFor with MinimumSignups and MaximumSignups. It is
            /// referenced by name from SignupOccurrenceForm through
            /// FieldConfiguration.TemplateField("RemainingHeader").
            /// </summary>
            [TemplateField]
            public string RemainingHeader
            {
                get
                {
                    // Uses comparison block helpers (gte, lte, gt, lt) on the counters. Each
                    // helper's closing tag must match its opening tag, and a counter that is
                    // missing from DataFields would render empty.
                    return @"{{#gte SignedUpFor MinimumSignups}}
                                    {{#lte 0 RemainingPossible}}<div class='tw-activity-time-slow-view-list-display'>You have signed up for the minimum.</div>{{/lte}}
                                    {{#gt RemainingPossible 0}}<div class='tw-activity-time-slow-view-list-display'>You can sign up for up to {{RemainingPossible}} more activity times.</div>{{/gt}}
                                {{/gte}}
                                <div class='tw-activity-time-slow-view-list-display'>You have signed up for {{SignedUpFor}} out of a possible {{MaximumSignups}} activity times.</div>  
                                {{#lt SignedUpFor MinimumSignups}}<div class='tw-activity-time-slow-view-list-display'>You have not signed up for the mininum yet. Please sign up for at least {{RemainingNeeded}} more activity time(s).</div>{{/lt}}";
                }
            }

            /// <summary>
            /// Link used for slots without occurrences; it opens ActivityView.NiceView with the
            /// SIGNUP command instead of opening a state on this view.
            /// </summary>
            public ViewLinkConfiguration SignupNoOccurrence
            {
                get
                {
                    var navigate = new ViewLinkConfiguration();

                    // The target is another view's nested type, so the command string has to match
                    // a command defined there.
                    navigate.ViewName = typeof(ActivityView.NiceView);
                    navigate.Command = "SIGNUP";
                    // A selected row is required before the link can be followed.
                    navigate.Selection = SelectionConfiguration.IsRequired();
                    // The label is the {{SignupDisplay}} template with a select icon.
                    navigate.Label = LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select");

                    return navigate;
                }
            }

            /// <summary>
            /// Hand-built signup form with a summary and the selected time side by side, two
            /// collapsed lists (committed times and other times), a note, and the DoSignups button.
            /// </summary>
            public LayoutConfiguration SignupOccurrenceForm
            {
                get
                {
                    #region Create and setup layout instance
                    // A new FormConfiguration; no base layout is reused.
                    var form = new FormConfiguration();

                    // Must equal the LayoutCommand set by SignupOccurrence so that the state opens
                    // this form.
                    form.LayoutCommand = "SIGNUPOCCURRENCEFORM";
                    // Some names use nameof and others are string literals for properties declared
                    // above, such as ActivityInstructions and SignedUpFor. The literals do not
                    // follow a rename, so renaming one of those properties means editing its
                    // string here too.
                    form.DataFields = new List<string>() {
                                              nameof(ActivityTitle),
                                              nameof(Title),
                                              "ActivityInstructions",
                                              "ActivityDescription",
                                              "MinimumSignups",
                                              "MaximumSignups",
                                              nameof(Selected),
                                              nameof(Already),
                                              nameof(Rest),
                                              "SignedUpFor",
                                              "RemainingNeeded",
                                              "RemainingPossible",
                                              "SendReminders"
                                      };
                    // The form label, followed by a toolbar that holds only a Close action.
                    form.Label = LabelConfiguration.TextOnly("Signups for This Activity");
                    form.TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Close")
                    };
                    // Forces template reactions to the top of the form.
                    form.ForceTemplateReactionsToTop = true;
                    #endregion

                    // Items are gathered in a local list and assigned to the form at the end.
                    var items = new List<LayoutFieldConfiguration>();

                    // The first row holds the activity summary container and the selected-time
                    // container, side by side.
                    items.Add(new FastForm.Fields.Horizontal()
                    {
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField(@"
                                        <h2>{{Title}}</h2>
                                        <p><span style='font-weight: bold'>Description:</span><br />{{#empty ActivityDescription}}<span style='font-style: italic'>There is no description for this volunteer opportunity.</span>{{/empty}}{{ActivityDescription}}</p>
                                        <p><span style='font-weight: bold'>Instructions:</span><br />{{#empty ActivityInstructions}}<span style='font-style: italic'>There are no instructions for this volunteer opportunity.</span>{{/empty}}{{ActivityInstructions}}</p>
                                    "),
                            FieldConfiguration.TemplateField("Minimum Signups: {{MinimumSignups}}, Maximum Signups: {{MaximumSignups}}.").WithCssClass("tw-activity-time-slow-view-list-display"),
                            FieldConfiguration.TemplateField("RemainingHeader")
                        }).WithCssClass("tw-activity-summary-wrapper"),
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<h5>The Activity Time You Selected:</h5>"),
                            new InlineListConfiguration()
                            {
                                PropertyName = nameof(Selected),
                                CssClass = "tw-signup-for-row-wrapper",
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new FastForm.Fields.Horizontal()
                                    {
                                        // Each row's checkbox is named "Checked", the field
                                        // DoSignups reads, and it is disabled when the row's own
                                        // Disabled value is true. The row templates bind
                                        // TimesDisplay, Conflicts, AlreadySignups and MaxSignups
                                        // on each list entry.
                                        FieldConfiguration.CheckBox("Checked").WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = "Disabled",
                                            Value = true,
                                            Type = DataAwareChangeTypeEnum.Disable
                                        }).Flex(2).WithWrapperCssClass("tw-signup-for-checkbox-wrapper tw-width-auto"),
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(10), new List<LayoutFieldConfiguration>()
                                        {
                                            FieldConfiguration.TemplateField(@"<h5>{{TimesDisplay}}</h5>"),
                                            FieldConfiguration.TemplateField("{{#notEmpty Conflicts}}<div class='alert alert-danger' style='margin-bottom: 10px'><span>You cannot sign up for this time due to the following conflict(s):</span><ul>{{#each Conflicts}}<li>{{Title}}: {{DateDisplay}}</li>{{/each}}</ul></div>{{/notEmpty}}"),
                                            FieldConfiguration.TemplateField("{{AlreadySignups.length}} of {{MaxSignups}} volunteers have signed up"),
                                            FieldConfiguration.TemplateField(@"{{#empty AlreadySignups}}<span style='font-style: italic'>No one is signed up for this time</span>{{/empty}}
                                                                                        {{#notEmpty AlreadySignups}}Volunteers signed up for this time:<ul>{{#each AlreadySignups}}<li>{{this}}</li>{{/each}}</ul>{{/notEmpty}}")
                                        })
                                    }
                                }
                            },
                            FieldConfiguration.CheckBox("SendReminders").WithQuickTip("By checking this box you may receive an email prior to the volunteer date to remind you of the volunteer opportunity you committed to here.")
                        }).WithCssClass("tw-activity-time-you-selected-wrapper")
                    });

                    // Collapsed fieldset listing the times already committed to, with an empty
                    // template for when there are none.
                    items.Add(new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Click here to view other times you have already commited to for this activity"),
                        Collapsed = true,
                        CssClass = "tw-times-already-committed-wrapper",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<h5>Listed here for reference are any other dates and times for this activity that you have already commited to.</h5>"),
                            new InlineListConfiguration()
                            {
                                PropertyName = nameof(Already),
                                EmptyTemplate = "<span style='font-style: italic'>You have not signed up for any times on this activity.</span>",
                                CssClass = "tw-signup-for-row-wrapper",
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new FastForm.Fields.Horizontal()
                                    {
                                        // Same checkbox as in the selected list, so unchecking an
                                        // already-committed time leaves its id out of the posted
                                        // list that DoSignups builds.
                                        FieldConfiguration.CheckBox("Checked").WithDataAwareness(new DataAwareChangeConfiguration()
                                        {
                                            PropertyName = "Disabled",
                                            Value = true,
                                            Type = DataAwareChangeTypeEnum.Disable
                                        }).Flex(2).WithWrapperCssClass("tw-signup-for-checkbox-wrapper tw-width-auto"),
                                        ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(10), new List<LayoutFieldConfiguration>()
                                        {
                                            FieldConfiguration.TemplateField(@"<h5>{{TimesDisplay}}</h5>"),
                                            FieldConfiguration.TemplateField("{{AlreadySignups.length}} of {{MaxSignups}} volunteers have signed up"),
                                            FieldConfiguration.TemplateField(@"{{#empty AlreadySignups}}<span style='font-style: italic'>No one has volunteered for this time</span>{{/empty}}
                                                                                        {{#notEmpty AlreadySignups}}Volunteers signed up for this time:<ul>{{#each AlreadySignups}}<li>{{this}}</li>{{/each}}</ul>{{/notEmpty}}")
                                        })
                                    }
                                }
                            }
                        }
                    });

                    // Collapsed fieldset listing other available times. Its content column uses
                    // flex 3, where the other two lists use flex 10.
                    items.Add(new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Click here to view additional opportunities to volunteer for this activity"),
                        Collapsed = true,
                        CssClass = "tw-other-activity-times-wrapper",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField(@"<h6><span class='label label-info' style='font-size: 14px;color: #4e7a8f;border-color: #7aa1b4;background-color: #eaf3f7 !important;white-space: normal;text-align: left;height: initial;line-height: 18px;'><i class='icon-exclamation-circle' style='vertical-align: middle;'></i>&nbsp;Below is a list of additional volunteering opportunities available for this activity. You may volunteer for any of the opportunities listed here by checking the box next to the specified time. Each opportunity displays the number of open volunteer slots available (if any) as well as the names of other volunteers (if any) that have already volunteered for that opportunity. Once you are done selecting all the <em>additional</em> opportunities you want to volunteer for, click on the signup button at the bottom of this page. </span></h6>"),
                                new InlineListConfiguration()
                                {
                                    PropertyName = nameof(Rest),
                                    EmptyTemplate = "<span style='font-style: italic'>There are no other opportunities available.</span>",
                                    CssClass = "tw-signup-for-row-wrapper",
                                    Items = new List<LayoutFieldConfiguration>()
                                    {
                                        new FastForm.Fields.Horizontal()
                                        {
                                            // Same "Checked" and "Disabled" binding as the other
                                            // two lists, so rows from all three lists are handled
                                            // the same way in DoSignups.
                                            FieldConfiguration.CheckBox("Checked").WithDataAwareness(new DataAwareChangeConfiguration()
                                            {
                                                PropertyName = "Disabled",
                                                Value = true,
                                                Type = DataAwareChangeTypeEnum.Disable
                                            }).Flex(2).WithWrapperCssClass("tw-signup-for-checkbox-wrapper tw-width-auto"),
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3), new List<LayoutFieldConfiguration>()
                                            {
                                                FieldConfiguration.TemplateField(@"<h5>{{TimesDisplay}}</h5>"),
                                                FieldConfiguration.TemplateField("{{#notEmpty Conflicts}}<div class='alert alert-danger' style='margin-bottom: 10px'><span>You cannot sign up for this time due to the following conflict(s):</span><ul>{{#each Conflicts}}<li>{{Title}}: {{DateDisplay}}</li>{{/each}}</ul></div>{{/notEmpty}}"),
                                                FieldConfiguration.TemplateField("{{AlreadySignups.length}} of {{MaxSignups}} volunteers have signed up"),
                                                FieldConfiguration.TemplateField(@"{{#empty AlreadySignups}}<span style='font-style: italic'>No one is signed up for this opportunity</span>{{/empty}}
                                                                                            {{#notEmpty AlreadySignups}}Volunteers signed up for this time:<ul>{{#each AlreadySignups}}<li>{{this}}</li>{{/each}}</ul>{{/notEmpty}}"),
                                            })
                                        }
                                    }
                                }
                            })
                        }
                    });

                    // Explains the reconcile rule: checked rows are signed up and unchecked rows
                    // are removed, which matches DoSignups sending only the checked ids.
                    items.Add(FieldConfiguration.TemplateField("<i class='icon-exclamation-circle' style='vertical-align: middle;'></i> Use the button below to update your volunteer activity commitments.<br />You will be <strong style='color: #6c9842'>signed up</strong> for any time slot that is checked and you will be <strong style='color: red'>removed</strong> from any time slot that is unchecked."));

                    // The button is bound by the name "DoSignups", which must match the action
                    // property above.
                    items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Button("DoSignups")
                    }).WithCssClass("tw-mailchimp-confirm-button-wrapper"));

                    // All five items are assigned here, in the order they were added.
                    form.Items = items;

                    return form;
                }
            }

            /// <summary>
            /// One row in the volunteer event list, with a signup button and a short text line.
            /// ListenForDataChanges is on, so the row reacts to data changes.
            /// </summary>
            public LayoutConfiguration VolunteerEventSubForm
            {
                get
                {
                    // Built from scratch; every bound name must be in the DataFields list below.
                    var form = new FormConfiguration();

                    form.LayoutCommand = "VOLUNTEEREVENTSUBFORM";
                    // VolunteerEventID, OccurrenceID, AlreadySignedUp, HasSignup and
                    // DontUseOccurrences are string literals; the rest use nameof on this view's
                    // properties.
                    form.DataFields = new List<string>() { "VolunteerEventID",
                                                           "OccurrenceID",
                                                           nameof(Title),
                                                           "AlreadySignedUp",
                                                           nameof(NeededBlocks),
                                                           nameof(ActivityTitle),
                                                           "HasSignup",
                                                           nameof(SignupDisplay),
                                                           "DontUseOccurrences",
                                                           nameof(ActivityID),
                                                           nameof(ActivityTimeSlotID)};
                    // Turns on listening for data changes for this form.
                    form.ListenForDataChanges = true;
                    form.CssClass = "tw-activity-signup-list-item-outer";

                    // A single inline list whose rows pair a button area with a text template.
                    form.Items = new List<LayoutFieldConfiguration>() {
                                    new InlineListConfiguration()
                                    {
                                        // This inner class and the outer CssClass set above are
                                        // both applied to the row markup.
                                        CssClass = "tw-activity-signup-list-item-inner",
                                        Items = new List<LayoutFieldConfiguration>()
                                        {
                                            new FastForm.Fields.Horizontal()
                                            {
                                                { ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(2), new List<LayoutFieldConfiguration>()
                                                {
                                                    FieldConfiguration.Button("SignupOccurrence", LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select"))
                                                        .WithDataAwareness(new DataAwareChangeConfiguration()
                                                        {
                                                            PropertyName = "DontUseOccurrences",
                                                            Value = true,
                                                            Type = DataAwareChangeTypeEnum.Hidden
                                                        }),
                                                    FieldConfiguration.Button("SignupNoOccurrence", LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select"))
                                                        .WithDataAwareness(new DataAwareChangeConfiguration()
                                                        {
                                                            PropertyName = "DontUseOccurrences",
                                                            Value = true,
                                                            Type = DataAwareChangeTypeEnum.Visible
                                                        })
                                                }).WithCssClass("tw-width-auto"), 2 },
                                                { FieldConfiguration.TemplateField(@"{{#if HasSignup}}<div style='float: left;'><img src=""https://assets.example/themes/images/goldstar.png"" /></div>{{/if}}
                                                                                <div style='float: left;'>{{Title}} ({{ActivityTitle}}): <br />{{AlreadySignedUp}}/{{NeededBlocks}}</div>"), 10 }
                                            }
                                        }
                                    }
                                  };

                    // Returns the row form; VolunteerEventSub points at it through the
                    // VOLUNTEEREVENTSUBFORM layout command. Inside it, SignupOccurrence is hidden
                    // and SignupNoOccurrence shown when DontUseOccurrences is true; the template
                    // shows a star when HasSignup is set and a count such as 3/5 from
                    // AlreadySignedUp/NeededBlocks.
                    return form;
                }
            }
        }
        #endregion

    }
}
