/*
 * Sets up the admin screens for activity types: a main CRUD view with its grid, new form and edit
 * form, and a nested NiceView that declares the record's fields and a volunteer sign-up listing.
 * NiceView's mapped properties carry attributes for display, defaults and editing. Its unmapped
 * properties hold per-row sign-up values that the VolunteerEventSubForm template and buttons read.
 * The outer view rearranges NewFormFields through AdjustNewFormItems. The edit form reuses that
 * field list, adds a tab of linked views and merges the audit fields into the extra data fields.
 * NiceView points back to the outer view through MainViewType and borrows its grid label.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using SD = System.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib.Linq;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Overrides configuration hooks of CrudViewBaseSimple. Most list and array properties here
    /// build new objects on each read, while AdjustEditForm and AdjustNewForm change the layout
    /// they are given and return that same object.
    /// </summary>
    public class ActivityTypeView : CrudViewBaseSimple<ActivityType, ActivityType.Full, ActivityType.App, tw_ActivityType, Guid>
    {
        /// <summary>
        /// Nested view over the same record types, with itself as the last type argument. It adds
        /// the sign-up shapes and layout and declares the record's fields through attributes.
        /// </summary>
        public class NiceView : NiceCrudViewBase<ActivityType, ActivityType.Full, ActivityType.App, tw_ActivityType, Guid, NiceView>
        {
            #region Shapes

            /// <summary>
            /// The state works on VolunteerSignup records and shows the shape method's result with
            /// VolunteerEventSubForm.
            /// </summary>
            public StateConfiguration VolunteerEventSub
            {
                get
                {
                    // LayoutCommand has to equal the LayoutCommand of VolunteerEventSubForm. The
                    // shape method is looked up by name on ActivityType.App, so renaming that
                    // method is not caught at compile time.
                    return new StateConfiguration()
                    {
                        Command = "VOLUNTEEREVENTSUB",
                        LayoutCommand = "VOLUNTEEREVENTSUBFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(ActivityType.App), "GetShapeForVolunteerEventForSingle"),
                        OperatingOnTypes = new List<Type>() { typeof(VolunteerSignup) }
                    };
                }
            }


            /// <summary>
            /// The SignupOccurrence button in VolunteerEventSubForm refers to this property by its
            /// name as a string, so a rename has to be made in both places.
            /// </summary>
            public ViewLinkConfiguration SignupOccurrence
            {
                get
                {
                    // Opens the time-slot view and needs a selected row. The label shows the row's
                    // SignupDisplay.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(ActivityTimeSlotView.NiceView),
                        Command = "SIGNUPOCCURRENCE",
                        Selection = SelectionConfiguration.IsRequired(),
                        Label = LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select")
                    };
                }
            }

            public ViewLinkConfiguration SignupNoOccurrence
            {
                get
                {
                    // Same label as SignupOccurrence, but it opens the activity view for rows that
                    // do not use occurrences.
                    return new ViewLinkConfiguration()
                    {
                        ViewName = typeof(ActivityView.NiceView),
                        Command = "SIGNUP",
                        Selection = SelectionConfiguration.IsRequired(),
                        Label = LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select")
                    };
                }
            }

            #endregion

            #region Layouts

            /// <summary>
            /// Each row is an inline-list item holding one horizontal row. A container of the two
            /// sign-up buttons is given 2 and the text block is given 10.
            /// </summary>
            public LayoutConfiguration VolunteerEventSubForm
            {
                get
                {
                    // DataFields names the values each row carries, and the buttons and template
                    // read from them. For example, with HasSignup true, ActivityTimeSlotTitle
                    // "Morning", ActivityTitle "Cleanup", AlreadySignedUp 3 and NeededBlocks 5,
                    // the row shows the star image and then "Morning (Cleanup):" with "3/5" below.
                    return new FormConfiguration()
                    {
                        LayoutCommand = "VOLUNTEEREVENTSUBFORM",
                        DataFields = new List<string>() { "VolunteerEventID", "OccurrenceID", "AlreadySignedUp", "ActivityTitle", "ActivityTimeSlotTitle", "NeededBlocks", "ActivityTitle", "HasSignup", "SignupDisplay", "DontUseOccurrences", "ActivityTimeSlotID", "ActivityID" },
                        ListenForDataChanges = true,
                        CssClass = "tw-activity-signup-list-item-outer",
                        Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            CssClass = "tw-activity-signup-list-item-inner",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                new Fast.Horizontal(new Fast.Fields.Horizontal(){
                                    {
                                            ContainerConfiguration.SimpleContainer(
                                            SizeConfiguration.FlexValue(2),
                                            new List<LayoutFieldConfiguration>(){
                                                FieldConfiguration.Button("SignupOccurrence", LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select")).WithDataAwareness(new DataAwareChangeConfiguration(){ 
                                                    PropertyName = "DontUseOccurrences", Value = true, Type = DataAwareChangeTypeEnum.SetTo
                                                }),
                                                FieldConfiguration.Button("SignupNoOccurrence", LabelConfiguration.TextAndIcon("{{SignupDisplay}}", "tw-icon-select")).WithDataAwareness(new DataAwareChangeConfiguration(){ 
                                                    PropertyName = "DontUseOccurrences", Value = true, Type = DataAwareChangeTypeEnum.UnsetTo
                                                })
                                            }).WithCssClass("tw-width-auto"), 2},
                                    { FieldConfiguration.TemplateField(@"{{#if HasSignup}}<div style='float: left;'><img src=""https://static.example/themes/images/goldstar.png"" /></div>{{/if}}
                                                                                <div style='float: left;'>{{ActivityTimeSlotTitle}} ({{ActivityTitle}}): <br />{{AlreadySignedUp}}/{{NeededBlocks}}</div>"), 10},
                                })
                            }
                        }
                    }
                    };
                }
            }

            #endregion

            #region Properties

            /// <summary>
            /// A fresh GUID is assigned for new records. The field is hidden and disabled, but it
            /// is still carried as an extra data field of the new and edit forms.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Activity Category")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid ActivityTypeID { get; set; }

            /// <summary>
            /// Required, with at most 100 characters. New records start with an empty string, so
            /// the user has to fill it in before saving. It is also the title and quick-add
            /// property set further down.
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
            /// Optional free text of up to 1000 characters, edited in a text area and starting
            /// empty.
            /// </summary>
            [NiceName("Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(1000)]
            [Searchable]
            [NewValue("")]
            [IsTextArea]
            public virtual string Description { get; set; }

            /// <summary>
            /// Shown as Yes or No, with "unknown" as the third display text. New records start at
            /// false.
            /// </summary>
            [NiceName("Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Default { get; set; }

            /// <summary>
            /// Required, and the grid's initial sort key. Unlike Title, it has no NewValue
            /// attribute.
            /// </summary>
            [IsRequired]
            [NiceName("Order")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            public virtual int Order { get; set; }

            /// <summary>
            /// Set to the current UTC time for new records and disabled, so users cannot edit it.
            /// </summary>
            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.DateTime_UtcNow)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.TimeAndDate)]
            public virtual DateTime Created { get; set; }

            /// <summary>
            /// Nullable and disabled, with no NewValue attribute, so nothing on this view fills it
            /// in.
            /// </summary>
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }

            /// <summary>
            /// Like Created, it is stamped with the current UTC time for new records and cannot be
            /// edited here.
            /// </summary>
            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.DateTime_UtcNow)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.TimeAndDate)]
            public virtual DateTime Modified { get; set; }

            /// <summary>
            /// Nullable and disabled, like CreatedBy.
            /// </summary>
            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            #endregion

            #region Unmapped Properties

            /// <summary>
            /// Read by the {{SignupDisplay}} label templates of both sign-up buttons and links.
            /// </summary>
            [DataField]
            public string SignupDisplay { get; set; }

            public Guid? VolunteerEventID { get; set; }

            /// <summary>
            /// Both lists are plain properties with no attributes.
            /// </summary>
            public List<ActivityType.Full> SubTypes { get; set; }
            public List<ActivityTimeSlot.Full> SubTimeSlots { get; set; }

            /// <summary>
            /// Unlike most unmapped properties, this one is marked as a data field.
            /// </summary>
            [DataField]
            public Guid? ActivityID { get; set; }
            public string ActivityTitle { get; set; }

            public Guid? ActivityTimeSlotID { get; set; }
            public string ActivityTimeSlotTitle { get; set; }

            public Guid? OccurrenceID { get; set; }

            public int? AlreadySignedUp { get; set; }

            public bool HasSignup { get; set; }

            public int? NeededBlocks { get; set; }

            public DateTime? OccurrenceBeginDateTime { get; set; }
            public DateTime? OccurrenceEndDateTime { get; set; }

            public String OccurrenceBeginDateTimeString { get; set; }
            public String OccurrenceEndDateTimeString { get; set; }

            /// <summary>
            /// Marked as a data field so the two buttons in VolunteerEventSubForm can key their
            /// data-aware settings on it. SignupOccurrence uses SetTo and SignupNoOccurrence uses
            /// UnsetTo, both for the value true.
            /// </summary>
            [DataField]
            public bool DontUseOccurrences { get; set; }

            /// <summary>
            /// Each read builds a new ActivityType and returns its GetSystemClassId. The empty
            /// setter discards any value assigned to it.
            /// </summary>
            [DataField]
            public Int32 SystemClassID { get { return new ActivityType().GetSystemClassId(); } set { } }

            #endregion

            #region Overridable Configuration Properties

            /// <summary>
            /// These overrides point quick-add and the title at the Title property and supply the
            /// texts for an empty quick-add, the save mask and the add link.
            /// </summary>
            public override string FastStringMapsToPropertyName { get { return "Title"; } }
            public override string TitlePropertyName { get { return "Title"; } }
            public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a title."; } }
            public override string QuickSaveMask { get { return "Saving..."; } }
            public override string AddLinkText { get { return "[+] Add new Activity Type"; } }
            /// <summary>
            /// Ties NiceView back to ActivityTypeView. GridLabel below depends on that through
            /// MainViewObject.
            /// </summary>
            public override Type MainViewType { get { return typeof(ActivityTypeView); } }

            /// <summary>
            /// Reuses the main view's grid label, so both grids show the same text.
            /// </summary>
            public override LabelConfiguration GridLabel { get { return MainViewObject.GridForm.Label; } }

            #endregion

        }

        #region Overridable Configuration Properties

        /// <summary>
        /// Only the height is changed. Other size settings of the incoming layout are kept.
        /// </summary>
        public override Common.Admin.Views.LayoutConfiguration AdjustEditForm(Common.Admin.Views.LayoutConfiguration layout)
        {
            // The edit form is 600 high so that it can hold the 400-high tab of linked views below
            // the fields.
            layout.Size.Height = 600;
            return layout;
        }

        /// <summary>
        /// Switches on quick keys for the new form built from NewFormFields.
        /// </summary>
        public override bool UseQuickKeysForNewForm { get { return true; } }

        /// <summary>
        /// Traced with the current NewFormFields: Title and Description are already at 0 and 1, so
        /// those moves change nothing. Order and Default then go into one horizontal row, with
        /// Order listed first.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Title and Description are moved to the top, and then Order and Default share one
            // row.
            return Fields
                .MoveTo("Title", 0)
                .MoveTo("Description", 1)
                .MoveIntoHorizontal(new Fast.Fields.Horizontal() { "Order", "Default" });
        }

        /// <summary>
        /// As with AdjustEditForm, the passed layout itself is changed and returned.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The new form holds only four fields, so 200 is enough.
            layout.Size.Height = 200;
            return layout;
        }

        /// <summary>
        /// FastColumnList pairs each property name with a width. ActivityTypeID is in the list with
        /// width 0, and Title has the widest value at 240.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                {
                    { "Title", 240 },
                    { "ActivityTypeID", 0 },
                    { "Description", 120 },
                    { "Default", 63 },
                    { "Order", 120 },
                };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Activity Types";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // Rows are listed by the user-set Order value, smallest first.
                return new SortBy
                {
                    PropertyName = "Order",
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// {{Title}} is filled from the record, so a type titled "Cleanup" shows "Edit Activity
        /// Type: Cleanup".
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Activity Type: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit form starts from the same field list as the new form (the override if
                // one is set) and only appends the tab of linked views. Field order and grouping
                // therefore change for both forms when AdjustNewFormItems or NewFormFields change.
                var al = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The tab is 400 high and holds three linked lists, each opened with the
                // FORACTIVITYTYPE command, plus a modifiable tab keyed on ActivityTypeID.
                // NewFormFields returns a fresh list on every read, so on the default path this
                // tab is not added to the new form.
                al.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Activity Templates", typeof(ActivityTemplateView), "FORACTIVITYTYPE"),
                        SubviewConfiguration.SimpleAsFit("Activities", typeof(ActivityView), "FORACTIVITYTYPE"),
                        SubviewConfiguration.SimpleAsFit("Volunteer Work Log Miscs", typeof(VolunteerWorkLogMiscView), "FORACTIVITYTYPE"),
                        GetModifiableTab("ActivityTypeID")
                    }
                });
                return al;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Merges the audit fields into the new form's extra fields, keeping the new-form
                // entries first and skipping any already there. With the current list the result
                // is ActivityTypeID, Created, CreatedBy, Modified, ModifiedBy.
                var l = NewFormAdditionalDataFields;
                var all = l.ToList();
                if (!all.Contains("Created"))
                    all.Add("Created");
                if (!all.Contains("CreatedBy"))
                    all.Add("CreatedBy");
                if (!all.Contains("Modified"))
                    all.Add("Modified");
                if (!all.Contains("ModifiedBy"))
                    all.Add("ModifiedBy");
                l = all.ToArray();

                return l;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Activity Type";
            }
        }

        /// <summary>
        /// Four fields in this order: Title, Description, Default, Order. AdjustNewFormItems
        /// regroups them, and EditFormFields starts from the same result.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("Default"),
                    FieldConfiguration.Auto("Order"),
                };
            }
        }

        /// <summary>
        /// Only the key is listed here. EditFormAdditionalDataFields takes this array as its
        /// starting point, so anything added here also reaches the edit form.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    "ActivityTypeID"
                };
            }
        }

        #endregion

    }
}
