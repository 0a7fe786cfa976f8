/*
 * Defines the admin CRUD screens for activity templates: the record fields, the grid, the new and
 * edit forms, and two sets of screens scoped to a parent record. The base view builds default
 * states and layouts, and the overrides here reshape them, mostly by finding items by property
 * name or view type. Each scoped state pairs a Command with a LayoutCommand that must equal the
 * LayoutCommand set on its matching form property, and grid states name the ActivityTemplate.App
 * query method that filters rows by the parent key. The edit form is built from the adjusted
 * new-form fields plus a tab panel of related subviews, so changes to new-form fields also reach
 * the edit form. The attributed properties declare each data field's label, default value,
 * picklist and foreign-key title used by all these screens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Generic arguments tie the view to the ActivityTemplate record types, the tw_ActivityTemplate
    /// type and a Guid key; the overrides below adjust the defaults the base view produces from
    /// them.
    /// </summary>
    public class ActivityTemplateView : CrudViewBaseSimple<
        ActivityTemplate,
        ActivityTemplate.Full,
        ActivityTemplate.App,
        tw_ActivityTemplate,
        Guid>
    {

        /// <summary>
        /// Takes the base new form and removes every SubviewConfiguration item from it; subviews
        /// are added only by EditFormFields, in its tab panel.
        /// </summary>
        public override LayoutConfiguration NewForm
        {
            get
            {
                var form = base.NewForm;
                form.Items.RemoveBy(item => item is SubviewConfiguration);
                return form;
            }
        }

        /// <summary>
        /// Requests ActivityTypeTitle as grid data so the type column placed by AdjustGridColumns
        /// has a value in each row.
        /// </summary>
        public override List<String> AdjustGridDataFields(List<String> DataFields)
        {
            return DataFields.AddTo("ActivityTypeTitle");
        }


        /// <summary>
        /// Puts an ActivityTypeTitle column 150 wide just before the Title column and drops the
        /// Instructions column; both steps match on PropertyName, so renaming either property must
        /// be mirrored here.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns.InsertBefore(item => item.PropertyName == "Title", GridColumnConfiguration.Simple("ActivityTypeTitle", 150))
                          .RemoveBy(item => item.PropertyName == "Instructions");
            
        }

        /// <summary>
        /// Finds the two subview tabs from EditFormFields by view type, retitles them, then swaps
        /// them so "Activities Created From" comes before "Time Slot Templates"; changing the
        /// subview types in EditFormFields must be mirrored here or these lookups match nothing.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.ChangeTabTitle(typeof(ActivityTemplateTimeSlotTemplateView), "Time Slot Templates")
                         .ChangeTabTitle(typeof(ActivityView), "Activities Created From")
                         .SwapTabs(typeof(ActivityTemplateTimeSlotTemplateView), typeof(ActivityView));

                         
        }

        /// <summary>
        /// The edit form holds the new-form fields plus the 400-high tab panel from EditFormFields,
        /// so it is given a fixed height of 700.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Size.Height = 700;

            return layout;

        }

        /// <summary>
        /// Reorders the fields from NewFormFields by name: Title, Description and Instructions go
        /// to slots 0, 1 and 2, the type and supervisor pickers share one horizontal row, and the
        /// block-size field is replaced by a number editor that rejects decimals and negatives.
        /// EditFormFields reuses this result, so the edit form gets the same arrangement.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var moreFields = Fields.MoveTo("Title", 0)
                                   .MoveTo("Description", 1)
                                   .MoveTo("Instructions", 2)
                                   .MoveIntoHorizontal(new Horizontal() 
                                                           { "ActivityTypeID",
                                                             "SupervisorPersonID"})
                                   .ReplaceBy("DefaultBlockSizeInMinutes",
                                              FieldConfiguration.NumberField("DefaultBlockSizeInMinutes", "Default Block Size <small>(in minutes)</small>", new NumberFieldConfiguration() 
                                                                             { AllowDecimals = false, AllowNegatives = false}));  


            return moreFields;
        }

        /// <summary>
        /// The new form has fewer fields and no tab panel, so its height is 300.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Size.Height = 300;
            return layout;
        }

       


        /// <summary>
        /// Primary key, hidden and disabled, filled with a new Guid when a record is created;
        /// NewFormAdditionalDataFields requests it so it travels with the new form.
        /// </summary>
        [Hidden]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [Disabled]
        [Sortable]
        [NiceName("Activity Template")]
        [PrimaryKey]
        [IsRequired]
        public virtual Guid ActivityTemplateID { get; set; }

        /// <summary>
        /// Required activity type key; the picklist only accepts listed entries, and the ForeignKey
        /// attribute ties it to ActivityType's Title, exposed through ActivityTypeTitle.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Activity Category")]
        [PicklistField(Mode = PicklistMode.TypeDownOnlyAllowSelected,
                       PicklistName = typeof(ActivityType.ActivityTypePickList))]
        [DoNotEncode]
        [ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "ActivityType")]
        [IsRequired]
        public virtual Guid ActivityTypeID { get; set; }
        /// <summary>
        /// Display text for the chosen activity type, named by the ForeignKey on ActivityTypeID;
        /// the grid, AdjustGridDataFields and EditFormAdditionalDataFields all request it.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Activity Type")]
        [Searchable]
        public String ActivityTypeTitle { get; set; }

        /// <summary>
        /// Optional supervisor key (nullable, no IsRequired). The picker loads people dynamically,
        /// allows no inline creation, opens PersonView.NiceView as its finder, shows
        /// SupervisorPersonTitle as display text and titles a person returned from the finder as
        /// "{{Lastname}}, {{Firstname}}".
        /// </summary>
        [Sortable]
        [NiceName("Supervisor Person")]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(Person), null, "SupervisorPersonTitle", "Supervisor Person")]
        [PicklistField(Mode = PicklistMode.DynamicLoadTypeDown,
                        AllowNew = false,
                        PicklistName = typeof(Person.PersonPickListWithPersonIDSearch),
                        TurnOffTypeAhead = true,
                        FinderEditType = typeof(PersonView.NiceView),
                        JITDisplayPropertyName = "SupervisorPersonTitle",
                        FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
        public virtual Guid? SupervisorPersonID { get; set; }
        /// <summary>
        /// Display text for the supervisor, named by the ForeignKey on SupervisorPersonID;
        /// ForPersonForm drops its column because rows there are already filtered by that person.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Supervisor Person")]
        [Searchable]
        public String SupervisorPersonTitle { get; set; }

        /// <summary>
        /// Required title, at most 100 characters, starting empty; it is also the initial grid sort
        /// key and fills the {{Title}} slot in EditFormTitle.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Title")]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        [IsRequired]
        public virtual String Title { get; set; }
        /// <summary>
        /// Optional text-area description capped at 1000 characters, starting empty.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Description", @"This field is optional, but we highly recommend you use it. Activity descriptions appear in the volunteer portal.<br /><br />Example:<br />We need volunteers to come in on March 4 to install the windows in the main office.")]
        [DoNotEncode]
        [StringLength(1000)]
        [IsTextArea]
        [Searchable]
        [NewValue("")]
        public virtual String Description { get; set; }
        /// <summary>
        /// Optional text-area instructions; unlike Description it carries no StringLength, and
        /// AdjustGridColumns keeps it out of the grid.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [NiceName("Instructions", @"This field is optional, but we highly recommend you use it. Instructions help volunteers know exactly what is required of them when they volunteer for this activity. These instructions appear in the volunteer portal.<br /><br />Tip: It's often helpful to lay out instructions as a series of steps such as:<br />1) Stop by the main office to pick up the room keys the day before your volunteer activity.<br />2) Arrive at school at 7am on the day of your volunteer activity<br />3) Use the keys to get access to the supplies from Room 101<br />4) When you are done with the activity, put supplies back in Room 101<br />5) Notify the staff that you have dropped the keys off in the main office mailbox")]
        [Searchable]
        [NewValue("")]
        public virtual String Instructions { get; set; }

        /// <summary>
        /// Required whole-minute block length, 60 on a new record; AdjustNewFormItems swaps its
        /// editor for one that refuses decimals and negative numbers.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Default Block Size (In Minutes)", @"This is the default length of time in minutes for each block of time for this activity. A block is the minimum amount of time that each volunteer must commit to the activity. Volunteers can sign up for multiple blocks if they want to volunteer more time. Don't worry if you don't know the precise length of time for the blocks yet, you can always edit this value later.")]
        [IsRequired]
        [DoNotEncode]
        [NewValue(60)]
        public virtual Int32 DefaultBlockSizeInMinutes { get; set; }
        /// <summary>
        /// Audit timestamp set to the current time on a new record and disabled for editing;
        /// EditFormAdditionalDataFields adds it and the other three audit fields to the edit form's
        /// data.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Created")]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [IsRequired]
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Disabled, nullable audit field for who created the record.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Created By")]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        /// <summary>
        /// Audit timestamp for the last change, also set to the current time on a new record and
        /// disabled.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Modified")]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTimeNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [IsRequired]
        public virtual DateTime Modified { get; set; }
        /// <summary>
        /// Disabled, nullable audit field for who last changed the record.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Modified By")]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #region Activity Types

        /// <summary>
        /// Grid state used when templates are listed under one activity type: rows come from
        /// ActivityTemplate.App.GetByActivityTypeID and are matched to the parent on
        /// ActivityTypeID. Its LayoutCommand must equal the one set in ForActivityTypeForm.
        /// </summary>
        public virtual StateConfiguration ForActivityType
        {
            get
            {
                StateConfiguration STATE_GRID = base.RunAdjustment(Grid);
                STATE_GRID.Command = "FORACTIVITYTYPE";
                STATE_GRID.LayoutCommand = "FORACTIVITYTYPEFORM";
                STATE_GRID.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTemplate.App), "GetByActivityTypeID");
                STATE_GRID.OperatingOnTypeMatchPropertyName = "ActivityTypeID";
                return STATE_GRID;
            }
        }

        /// <summary>
        /// Starts from the standard grid form and rewires its grid, toolbars and label so that
        /// every action goes to the activity-type-scoped states in this region.
        /// </summary>
        public virtual LayoutConfiguration ForActivityTypeForm
        {
            get
            {
                LayoutConfiguration layout = base.RunAdjustment(GridForm);

                layout.LayoutCommand = "FORACTIVITYTYPEFORM";


                // Inside the grid, drops the type column and turns Delete into a "Remove" entry
                // for DeleteForActivityType. It then points double-click at EditForActivityType
                // and adds that entry after Edit before retitling the original Edit. The retitle
                // matches only the original entry, because the added one is named
                // EditForActivityType.
                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                        {
                            GridConfiguration grid = a as GridConfiguration;
                            grid.ColumnSetup.RemoveBy("ActivityTypeTitle");
                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                            {
                                x.PropertyName = "DeleteForActivityType";
                                x.Title = "Remove";
                                return x;
                            });
                            grid.DoubleClickPropertyName = "EditForActivityType";
                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                            {
                                PropertyName = "EditForActivityType",
                                Title = "Edit "
                            });

                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                            {

                                x.Title = "Edit Relationship to ";

                                return x;
                            });
                            return grid;

                        });


                // The New button opens NewForActivityType, so new templates are created inside the
                // scoped form.
                layout.TopToolbar.ChangePropertyName("New", "NewForActivityType");

                // Applies GridInitialSort only when the base layout has no sort, so an existing
                // sort is kept.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForActivityType");
                layout.Label = LabelConfiguration.TextOnly("Activity Templates");
                // The bottom toolbar can be null on this layout, so the Tree button is removed
                // only when the toolbar exists.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header HTML inserted at the top of NewForActivityTypeForm; the {{#with __view}} block
        /// renders the Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForActivityTypeTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Activity Template to Activity Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New-record state for the activity-type scope; its LayoutCommand selects
        /// NewForActivityTypeForm and its label is only the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForActivityType
        {
            get
            {
                StateConfiguration STATE_NEW = base.RunAdjustment(New);

                STATE_NEW.Command = "NEWFORACTIVITYTYPE";
                STATE_NEW.LayoutCommand = "NEWFORACTIVITYTYPEFORM";
                STATE_NEW.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return STATE_NEW;
            }
        }

        /// <summary>
        /// Builds on the new form (already stripped of subviews) and removes the activity type
        /// picker, since this form is opened for a single activity type. It adds the header
        /// template at position 0 and wraps the ActivityTemplateID item in a labelled fieldset at
        /// Anchor95 size.
        /// </summary>
        public virtual LayoutConfiguration NewForActivityTypeForm
        {
            get
            {
                LayoutConfiguration layout = base.RunAdjustment(NewForm);
                var parameterMap = new ParameterMap("ActivityTemplateTitle", "ActivityTemplateTitle");

                layout.LayoutCommand = "NEWFORACTIVITYTYPEFORM";
                layout.Items.RemoveBy("ActivityTypeID");
                layout.Label.Text = "Add Activity Template to Activity Type";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForActivityTypeTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ActivityTemplateID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity Template or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>() {FieldConfiguration.Auto("ActivityTemplateID").WithSize(SizeConfiguration.Anchor95)}
                });
               
                // The save-and-continue button becomes save-and-new, and the Enter key runs that
                // same command.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the activity-type scope; its LayoutCommand selects
        /// EditForActivityTypeForm.
        /// </summary>
        public virtual StateConfiguration EditForActivityType
        {
            get
            {
                StateConfiguration STATE_EDIT = base.RunAdjustment(Edit);
                STATE_EDIT.Command = "EDITFORACTIVITYTYPE";
                STATE_EDIT.LayoutCommand = "EDITFORACTIVITYTYPEFORM";
                STATE_EDIT.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return STATE_EDIT;
            }
        }

        /// <summary>
        /// Standard edit form without the activity type picker; the focus field is marked on the
        /// items rather than set through FocusPropertyName as the other scoped forms do.
        /// </summary>
        public virtual LayoutConfiguration EditForActivityTypeForm
        {
            get
            {
                LayoutConfiguration layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORACTIVITYTYPEFORM";
                layout.Items.RemoveBy("ActivityTypeID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

       

        /// <summary>
        /// Delete action under the Command "DELETEFORACTIVITYTYPE" and relabelled "Remove";
        /// ForActivityTypeForm points its toolbar button and context-menu entry at this property.
        /// </summary>
        public virtual ActionConfiguration DeleteForActivityType
        {
            get
            {
                ActionConfiguration ACTION_DELETE = base.RunAdjustment(Delete);
                ACTION_DELETE.Command = "DELETEFORACTIVITYTYPE";
                ACTION_DELETE.Label.Text = "Remove";
                return ACTION_DELETE;
            }
        }
        #endregion


        #region Person
        /// <summary>
        /// Grid state for templates supervised by one person: rows come from
        /// ActivityTemplate.App.GetBySupervisorPersonID and are matched to the parent on
        /// SupervisorPersonID. This region repeats the activity-type region step for step, so
        /// changes to one usually belong in both.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                StateConfiguration STATE_GRID = base.RunAdjustment(Grid);
                STATE_GRID.Command = "FORPERSON";
                STATE_GRID.LayoutCommand = "FORPERSONFORM";
                STATE_GRID.Method = MethodConfiguration.MethodInvoke(typeof(ActivityTemplate.App), "GetBySupervisorPersonID");
                STATE_GRID.OperatingOnTypeMatchPropertyName = "SupervisorPersonID";
                return STATE_GRID;
            }
        }

        /// <summary>
        /// Same rewiring as ForActivityTypeForm, but it removes the supervisor column and routes
        /// New, Edit, Remove and double-click to the person-scoped states.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                LayoutConfiguration layout = base.RunAdjustment(GridForm);

                layout.LayoutCommand = "FORPERSONFORM";


                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    GridConfiguration grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("SupervisorPersonTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForPerson";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForPerson";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                    {
                        PropertyName = "EditForPerson",
                        Title = "Edit "
                    });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {

                        x.Title = "Edit Relationship to ";

                        return x;
                    });
                    return grid;

                });


                layout.TopToolbar.ChangePropertyName("New", "NewForPerson");

                if (layout.InitialSort == null)
                    AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                layout.Label = LabelConfiguration.TextOnly("Activity Templates");
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header HTML inserted at the top of NewForPersonForm.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Activity Template to Person <b>{{#with __view}}{{null}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New-record state for the person scope; its LayoutCommand selects NewForPersonForm.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                StateConfiguration STATE_NEW = base.RunAdjustment(New);

                STATE_NEW.Command = "NEWFORPERSON";
                STATE_NEW.LayoutCommand = "NEWFORPERSONFORM";
                STATE_NEW.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return STATE_NEW;
            }
        }

        /// <summary>
        /// Same build as NewForActivityTypeForm, except that the supervisor picker is removed and
        /// the person header template is inserted at position 0.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                LayoutConfiguration layout = base.RunAdjustment(NewForm);
                var parameterMap = new ParameterMap("ActivityTemplateTitle", "ActivityTemplateTitle");

                layout.LayoutCommand = "NEWFORPERSONFORM";
                layout.Items.RemoveBy("SupervisorPersonID");
                layout.Label.Text = "Add Activity Template to Person";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ActivityTemplateID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Activity Template or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("ActivityTemplateID").WithSize(SizeConfiguration.Anchor95)}
                });

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the person scope; its LayoutCommand selects EditForPersonForm.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                StateConfiguration STATE_EDIT = base.RunAdjustment(Edit);
                STATE_EDIT.Command = "EDITFORPERSON";
                STATE_EDIT.LayoutCommand = "EDITFORPERSONFORM";
                STATE_EDIT.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return STATE_EDIT;
            }
        }

        /// <summary>
        /// Standard edit form without the supervisor picker.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                LayoutConfiguration layout = base.RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPERSONFORM";
                layout.Items.RemoveBy("SupervisorPersonID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }



        /// <summary>
        /// Delete action under the Command "DELETEFORPERSON" and relabelled "Remove", used by
        /// ForPersonForm's toolbar and context menu.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                ActionConfiguration ACTION_DELETE = base.RunAdjustment(Delete);
                ACTION_DELETE.Command = "DELETEFORPERSON";
                ACTION_DELETE.Label.Text = "Remove";
                return ACTION_DELETE;
            }
        }
        #endregion

        /// <summary>
        /// Base grid column list; each ID column is listed with width 0 next to its title column.
        /// AdjustGridColumns then reorders and trims this list.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("ActivityTemplateID", 0);
                columns.Add("Description", 120);
                columns.Add("Instructions", 120);
                columns.Add("ActivityTypeTitle", 120);
                columns.Add("ActivityTypeID", 0);
                columns.Add("SupervisorPersonTitle", 120);
                columns.Add("SupervisorPersonID", 0);
                columns.Add("DefaultBlockSizeInMinutes", 120);
                return columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Activity Templates"; }
        }



        /// <summary>
        /// Default grid sort: Title ascending. The scoped grid forms apply it through
        /// AdjustGridSort only when their layout has no sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Ascending
                };

            }
        }

        /// <summary>
        /// Edit form title; {{Title}} is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get { return "Edit Activity Template: {{Title}}"; }
        }


        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, otherwise from NewFormFields after
        /// AdjustNewFormItems, so the edit form repeats the new-form layout. It then appends a
        /// 400-high tab panel with two subviews opened under the FORACTIVITYTEMPLATE command and a
        /// tab built by GetModifiableTab from ActivityTemplateID.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {

                List<LayoutFieldConfiguration> FIELD = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));

                FIELD.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Activity Template Time Slot Templates",
                                                    typeof(ActivityTemplateTimeSlotTemplateView),
                                                    "FORACTIVITYTEMPLATE"),
                            SubviewConfiguration.SimpleAsFit("Activities",
                                                    typeof(ActivityView),
                                                    "FORACTIVITYTEMPLATE"),
                            GetModifiableTab("ActivityTemplateID"),
                        }

                });


                return FIELD;
            }
        }

        /// <summary>
        /// Extends the new form's extra data fields with the four audit fields and the two display
        /// titles, adding each only if it is absent. With the current NewFormAdditionalDataFields,
        /// {"ActivityTemplateID"} becomes seven entries.
        /// </summary>
        public override String[] EditFormAdditionalDataFields
        {
            get
            {

                String[] ADDITIONAL_DATA_FIELDS = NewFormAdditionalDataFields;
                List<String> fields = ADDITIONAL_DATA_FIELDS.ToList();
                if (!fields.Contains("Created")) { fields.Add("Created"); }
                if (!fields.Contains("CreatedBy")) { fields.Add("CreatedBy"); }
                if (!fields.Contains("Modified")) { fields.Add("Modified"); }
                if (!fields.Contains("ModifiedBy")) { fields.Add("ModifiedBy"); }
                if (!fields.Contains("ActivityTypeTitle")) { fields.Add("ActivityTypeTitle"); }
                if (!fields.Contains("SupervisorPersonTitle")) { fields.Add("SupervisorPersonTitle"); }
                ADDITIONAL_DATA_FIELDS = fields.ToArray();
                return ADDITIONAL_DATA_FIELDS;
            }
        }


      
        public override string NewFormTitle
        {
            get { return "Add Activity Template"; }
        }

        /// <summary>
        /// Unordered field set for a new template; AdjustNewFormItems reorders it by name, so a
        /// property renamed here must also be renamed there.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                    (
                        new LayoutFieldConfiguration[]
                        {
                            FieldConfiguration.Auto("ActivityTypeID"),
                            FieldConfiguration.Auto("SupervisorPersonID"),
                            FieldConfiguration.Auto("Title"),
                            FieldConfiguration.Auto("Description"),
                            FieldConfiguration.Auto("Instructions"),
                            FieldConfiguration.Auto("DefaultBlockSizeInMinutes")
                        }
                    );
            }
        }

        /// <summary>
        /// Only the key is sent as extra data with the new form, so the Guid generated for
        /// ActivityTemplateID travels with the record.
        /// </summary>
        public override String[] NewFormAdditionalDataFields { get { return new String[] { "ActivityTemplateID" }; } }
    }
}
