/*
 * Describes the admin screens for volunteer work log entries, plus a volunteer-facing variant. It
 * covers the entity fields and their display attributes, the standard grid, new and edit forms,
 * and scoped copies of these screens for an activity type, a volunteer and a volunteer event. Each
 * screen is a pair: a state or action, and the form named by its LayoutCommand string. Renaming
 * one side without the other breaks that link. The scoped members pass the base Grid, GridForm,
 * New, NewForm, Edit, EditForm and Delete through RunAdjustment, then repoint toolbar and
 * context-menu entries at the scoped members. Saves go through
 * VolunteerWorkLogMisc.App.PerformUpdateForUI: the admin view takes the volunteer from the
 * submitted parameters, and NiceView takes the logged-in volunteer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the VolunteerWorkLogMisc entity, its Full and App
    /// shapes, the tw_VolunteerWorkLogMisc data row and a Guid key. That is why every scoped state
    /// invokes its loading method on VolunteerWorkLogMisc.App.
    /// </summary>
    public class VolunteerWorkLogMiscView : CrudViewBaseSimple<VolunteerWorkLogMisc, VolunteerWorkLogMisc.Full, VolunteerWorkLogMisc.App, Galsanex.Platform.Application.Data.tw_VolunteerWorkLogMisc, Guid>
    {
        /// <summary>
        /// Display-only title of the approver. The grid swaps its ApprovedBy column to this
        /// property, and the ApprovedBy picklist names it as its JIT display property, so users see
        /// a title instead of the Guid.
        /// </summary>
        [DataField]
        [NiceName("Approved By")]
        public string ApprovedByTitle { get; set; }
        /// <summary>
        /// Text that the edit form shows for the volunteer through the {{SearchName}} template set
        /// in AdjustEditForm. That method also adds it to the form's data fields so the template
        /// has a value to read.
        /// </summary>
        [DataField]
        public string SearchName { get; set; }
        /// <summary>
        /// Whole hours for the "Hours and Minutes worked" entry mode. It is nullable, so an empty
        /// picker is distinct from zero hours, and it only appears in the container shown when
        /// Choice is Non.
        /// </summary>
        [DataField]
        [NiceName("Hours Worked")]
        [HoursPickList]
        public int? Hours { get; set; }
        /// <summary>
        /// Minute part of the same entry mode, paired with Hours in the container that data
        /// awareness shows when Choice is Non.
        /// </summary>
        [DataField]
        [NiceName("Minutes Worked")]
        [MinutesPickList]
        public int? Minutes { get; set; }
        /// <summary>
        /// The getter always returns Specific and the setter discards what it is given, so reading
        /// Choice yields the value that shows the clocked in/out container.
        /// </summary>
        [DataField]
        [NiceName("Choose how to Enter your Times")]
        public string Choice { get { return "Specific"; } set { } }

        /// <summary>
        /// Export toolbar link, rebuilt on every read. AdjustGridForm adds a toolbar action named
        /// ExportVolunteerLogMisc, the same string as this property's name.
        /// </summary>
        public ViewLinkConfiguration ExportVolunteerLogMisc
        {
            get
            {  
                    
                // CreateFor receives the export name, the key column VolunteerWorkLogMiscID, the
                // toolbar label, a datasource list holding one query, and a second, separate query
                // instance. Each read constructs new query objects.
                return ExportMapView.CreateFor(
                     "ExportVolunteerLogMisc",
                     "VolunteerWorkLogMiscID",
                     LabelConfiguration.TextAndIcon("Export Volunteer Work Logs", "tw-icon-export"),
                     "ExportVolunteerLogMisc",
                     new List<Platform.Application.Datasources.IGalsanexDatasource>() {  new Datasources.VolunteerWorkLogMiscQuery() },
                     new Datasources.VolunteerWorkLogMiscQuery() 
                 );
            }
        }


        /// <summary>
        /// Adjusts the grid layout: it exposes the two display-only fields, shows the approver's
        /// title instead of the ApprovedBy Guid, and adds the export button.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // Without these data fields the grid rows would carry no value for the renamed
            // approver column or the volunteer template.
            layout.DataFields.Add("SearchName");
            layout.DataFields.Add("ApprovedByTitle");
            
            // GetFirstGrid may find no grid in the layout. The null check skips the column rename
            // in that case rather than failing.
            var g = layout.Items.GetFirstGrid();
            if (g != null)
            {
                // Rebinds the existing column to ApprovedByTitle, so the cell reads the title
                // filled through the picklist's JIT display property.
                g.ColumnSetup.ChangePropertyName("ApprovedBy", "ApprovedByTitle");
            }
            
            // The action string names the ExportVolunteerLogMisc property above.
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ExportVolunteerLogMisc"));

            return layout;
        }
        /// <summary>
        /// The edit form keeps the VolunteerID field but renders its content from SearchName
        /// through a template. Both display fields are added as data so the template and title
        /// lookups have values.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("SearchName");
            layout.DataFields.Add("ApprovedByTitle");
            
            // ChangeBy finds the VolunteerID item and casts it with as. WithTemplate is then
            // called on that result, so the item must be a FieldConfiguration.
            layout.Items.ChangeBy("VolunteerID", x => (x as FieldConfiguration).WithTemplate("{{SearchName}}"));
          
            return layout;
        }
        
        /// <summary>
        /// Save handler for new records in the admin view. The volunteer comes from the posted
        /// parameters.
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod((p) => {
                    // GetValueOr yields null when VolunteerID is absent. The next line turns that
                    // into an exception, so this handler never saves an entry without a volunteer.
                    var volunteerId = p.GetValueOr<Guid?>("VolunteerID", null);
                    if (volunteerId == null) throw new Exception("VolunteerID was not provided!");
                    // The volunteer key goes in as its own argument next to the full parameter set
                    // p. NiceView.SaveWorkLog makes the same call with the logged-in volunteer's
                    // key instead.
                    return VolunteerWorkLogMisc.App.PerformUpdateForUI(volunteerId.Value, p);
                 });
            }
        }
        /// <summary>
        /// Replaces the whole new-form item list instead of adjusting the items it received.
        /// Choice, Hours, Minutes and PrimaryKeyID are registered as data fields first, so the form
        /// carries them even while only one time container is visible.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            
                 layout.DataFields.Add("Choice");
            layout.DataFields.Add("Hours");
            layout.DataFields.Add("Minutes");
            layout.DataFields.Add("PrimaryKeyID");
            // The Choice radio group drives two containers. The one with ClockedInTime and
            // ClockedOutTime shows when Choice is Specific; the one with Hours and Minutes shows
            // when Choice is Non. Only one way of entering time is visible at a time, and Specific
            // is the value Choice reports.
            layout.Items =
                new List<LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto ("VolunteerID"),
                    
                    FieldConfiguration.Auto("ActivityTypeID"),
                    FieldConfiguration.Auto("VolunteerEventID"),
                    FieldConfiguration.DatePicker("ClockDate", "Work on Date", 
                    new DatePickerConfiguration()),
                    FieldConfiguration.RadioGroup("Choice", null,
                        new RadioGroupConfiguration()
                        {
                            Items = new List<PickListItem>()
                                {
                                    new PickListItem("Clocked In/Out Times", "Specific"),
                                    new PickListItem("Hours and Minutes worked", "Non")
                                }
                        }),

                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.TemplateField("Indicate time clocked in and out"), 
                    FieldConfiguration.TimeField("ClockedInTime", "Clocked In", new TimeFieldConfiguration()),
                    FieldConfiguration.TimeField("ClockedOutTime","Clocked Out", new TimeFieldConfiguration())
                   }).WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Show, PropertyName="Choice", Value = "Specific"}),
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.TemplateField("Hours and minutes worked"), 
                   FieldConfiguration.Auto("Hours"),
                   FieldConfiguration.Auto("Minutes")

                   }).WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Show, PropertyName="Choice", Value = "Non"}),
                   FieldConfiguration.TextArea("Notes"),
                    FieldConfiguration.Auto("ApprovedBy")

                } ;
            return layout;
        }
        /// <summary>
        /// Row layout of the entity fields: volunteer, category and event; clock in and out;
        /// minutes; the three status flags; approver; notes. The getter always builds a new
        /// non-null list, so EditFormFields uses these rows and can append to them without
        /// affecting later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // The ActivityTypeID quick tip is shown only in this layout; the NiceView forms
                // use a shorter tip for the same field.
                return new List<LayoutFieldConfiguration>()
                {

                    ContainerConfiguration.Horizontal
                    (
                        size: SizeConfiguration.Anchor100,
                        items: new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto ("VolunteerID"),
                            FieldConfiguration.Auto("ActivityTypeID").WithLabel(LabelConfiguration.TextOnly("Activity Category")).WithQuickTip("Activity categories help you group and organize your volunteer activities. " +
                                "For example, you can have activity categories titled \"Fundraising\" and \"Maintenance\". Within those categories, you can have " +
                                "various activities such as \"Tuesday Phone Bank\" under the Fundraising category and \"Paint Board Room\" and \"Install New Windows\" under the Maintenance category. " + 
                                "Categories can be used when running reports and they also permit volunteers to filter " +
                                "opportunities by activity categories in the portal."),
                            FieldConfiguration.Auto("VolunteerEventID"),
                        }
                    ),
                    ContainerConfiguration.Horizontal
                    (
                        size: SizeConfiguration.Anchor100,
                        items: new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto ("ClockedIn"),
                            FieldConfiguration.Auto ("ClockedOut")
                        }
                    ),
                    ContainerConfiguration.Horizontal
                    (
                        size: SizeConfiguration.Anchor100,
                        items: new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("MinutesWorked"),
                        }
                    ),
                    ContainerConfiguration.Horizontal
                    (
                        size: SizeConfiguration.Anchor100,
                        items: new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("WorkCompleted"),
                            FieldConfiguration.Auto("WorkExcused"),
                            FieldConfiguration.Auto("SupervisorApproved"),

                        }
                    ),
                     ContainerConfiguration.Horizontal
                     (
                         size: SizeConfiguration.Anchor100,
                        items: new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("ApprovedBy"),
                        }
                     ),
                     ContainerConfiguration.Horizontal
                     (
                         size: SizeConfiguration.Anchor100,
                        items: new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("Notes"),

                        }
                     )

                };
            }
        }

        /// <summary>
        /// Primary key, filled with a new Guid on creation through NewValue. It is hidden and
        /// disabled in forms. NewFormAdditionalDataFields lists it so new forms still carry it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [Common.Admin.Views.NiceName("Volunteer Work Log Misc")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual System.Guid VolunteerWorkLogMiscID { get; set; }


        /// <summary>
        /// Required volunteer key, chosen from the volunteer picklist. The ForeignKey attribute
        /// names VolunteerTitle as the property holding the readable name. The ForVolunteer screens
        /// match on this key and remove the field from their forms.
        /// </summary>
        [PicklistField (PicklistName=typeof(Volunteer.VolunteerPickList), Mode= Common.Admin.Views.PicklistMode.Select)]
        [ForeignKey (typeof(Volunteer), null, "VolunteerTitle", "Volunteer")]
        [IsRequired]
        [Common.Admin.Views.NiceName("Volunteer")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid VolunteerID { get; set; }


        /// <summary>
        /// Volunteer display name used by its grid column, the initial grid sort and search. The
        /// volunteer-scoped grid drops this column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [Common.Admin.Views.NiceName("Volunteer")]
        
        public string VolunteerTitle { get; set; }

        /// <summary>
        /// Optional category key. ForeignKey maps the activity type's Title into ActivityTypeTitle,
        /// and the activity-type screens match and strip it.
        /// </summary>
        [PicklistField (PicklistName = typeof(ActivityType.ActivityTypePickList), Mode = Common.Admin.Views.PicklistMode.Select)]
        [ForeignKey(typeof(ActivityType), "Title", "ActivityTypeTitle", "Activity Category")]
        [Common.Admin.Views.NiceName("Activity Category")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? ActivityTypeID { get; set; }

        /// <summary>
        /// Readable category name for the grid column and search. The activity-type-scoped grid
        /// removes it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [Common.Admin.Views.NiceName("Activity Category")]
        public string ActivityTypeTitle { get; set; }

        /// <summary>
        /// Start of the work period, displayed as date and time. It and ClockedOut are nullable,
        /// unlike the required MinutesWorked.
        /// </summary>
        [Common.Admin.Views.NiceName("Clocked In")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ManagedDateTime]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.Datetime)]
        public virtual System.DateTime? ClockedIn { get; set; }

        /// <summary>
        /// End of the work period, with the same display and date attributes as ClockedIn.
        /// </summary>
        [Common.Admin.Views.NiceName("Clocked Out")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.Datetime)]
        [ManagedDateTime]
        public virtual System.DateTime? ClockedOut { get; set; }

        /// <summary>
        /// Required total in minutes. Admin forms edit it as a field, while NiceView's edit form
        /// only shows it through MinutesWorkedDisplay.
        /// </summary>
        [IsRequired]
        [Common.Admin.Views.NiceName("Minutes Worked")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int MinutesWorked { get; set; }
        /// <summary>
        /// This flag and the two that follow are required booleans. Each defaults to true on new
        /// records through NewValue(true) and displays as Yes, No or unknown.
        /// </summary>
        [IsRequired]
        [Common.Admin.Views.NiceName("Work Completed")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool WorkCompleted { get; set; }
        [IsRequired]
        [Common.Admin.Views.NiceName("Work Excused")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool WorkExcused { get; set; }
        [IsRequired]
        [Common.Admin.Views.NiceName("Supervisor Approved")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool SupervisorApproved { get; set; }

        /// <summary>
        /// Approver Guid, picked through an autocomplete person picklist with type-ahead, the
        /// finder and adding new people all turned off. JITDisplayPropertyName ties its display
        /// text to ApprovedByTitle.
        /// </summary>
        [Common.Admin.Views.NiceName("Approved By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(TurnOffTypeAhead  = true, PicklistName =typeof(Person.PersonPickListWithPersonIDSearch), DisableFinder =true, AllowNew=false, Mode = PicklistMode.AutocompleteSelect, JITDisplayPropertyName = "ApprovedByTitle")]
        public virtual System.Guid? ApprovedBy { get; set; }

        /// <summary>
        /// Limited to 1000 characters, searchable, and set to an empty string rather than null on
        /// new records.
        /// </summary>
        [Common.Admin.Views.NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string Notes { get; set; }

        /// <summary>
        /// Audit stamp set to the current time on creation. Created and Modified are disabled, and
        /// EditFormAdditionalDataFields adds all four audit fields to the edit form's data.
        /// </summary>
        [IsRequired]
        [Common.Admin.Views.NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Created { get; set; }
        /// <summary>
        /// Nullable creator key, shown disabled.
        /// </summary>
        [Common.Admin.Views.NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? CreatedBy { get; set; }
        /// <summary>
        /// Same defaulting and disabled rule as Created.
        /// </summary>
        [IsRequired]
        [Common.Admin.Views.NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual System.DateTime Modified { get; set; }
        /// <summary>
        /// Nullable modifier key, shown disabled.
        /// </summary>
        [Common.Admin.Views.NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Optional event key. Like the other two foreign keys, it backs a set of scoped screens,
        /// here the ForVolunteerEvent members.
        /// </summary>
        [PicklistField(PicklistName = typeof(VolunteerEvent.VolunteerEventPickList), Mode = Common.Admin.Views.PicklistMode.Select)]
        [ForeignKey(typeof(VolunteerEvent), "Title", "VolunteerEventTitle", "Volunteer Event")]
        [Common.Admin.Views.NiceName("Volunteer Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid? VolunteerEventID { get; set; }




        /// <summary>
        /// Readable event name for the grid column and search, removed from the event-scoped grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [Common.Admin.Views.NiceName("Volunteer Event")]

        public string VolunteerEventTitle { get; set; }

        

        /// <summary>
        /// Grid state scoped to one activity type. It loads rows through App.GetByActivityTypeID
        /// and matches the parent on ActivityTypeID. Its LayoutCommand equals the one
        /// ForActivityTypeForm sets, which is how the state reaches that layout.
        /// </summary>
        public virtual StateConfiguration ForActivityType
        {
            get
            {
                // Begins from the base Grid state. Only the command, layout command, loading
                // method and match property are replaced.
                var self = RunAdjustment(Grid);
                self.Command = "FORACTIVITYTYPE";
                self.LayoutCommand = "FORACTIVITYTYPEFORM";
                self.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLogMisc.App), "GetByActivityTypeID");
                self.OperatingOnTypeMatchPropertyName = "ActivityTypeID";
                return self;
            }
        }
        
        /// <summary>
        /// Grid layout for the activity-type scope. It removes the ActivityTypeTitle column and
        /// repoints delete, double-click, edit and new at the scoped members. For a context menu
        /// holding Edit and Delete, the result is: Edit retitled "Edit Relationship to ", a new
        /// EditForActivityType item titled "Edit " right after it, and Delete renamed to
        /// DeleteForActivityType and titled Remove.
        /// </summary>
        public virtual LayoutConfiguration ForActivityTypeForm
        {
            get
            {
                var self = RunAdjustment(GridForm);
                self.LayoutCommand = "FORACTIVITYTYPEFORM";

                // Only items that are GridConfiguration are changed. The lambda mutates the grid
                // and returns the same instance.
                self.Items.ChangeBy(a => a is GridConfiguration, a => { var g = a as GridConfiguration; g.ColumnSetup.RemoveBy("ActivityTypeTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForActivityType"; x.Title = "Remove"; return x; });
                    g.DoubleClickPropertyName = ("EditForActivityType");
                    // InsertAfter runs before Edit is retitled. The inserted item's PropertyName
                    // is EditForActivityType, so the next ChangeBy on Edit leaves it alone.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForActivityType", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to ";

                        return x; });
                    return g;
                });

                // The toolbar New and Delete entries are pointed at the scoped state and action,
                // matching the context-menu changes.
                self.TopToolbar.ChangePropertyName("New", "NewForActivityType");

                // AdjustGridSort runs only when the base layout has no initial sort.
                if (self.InitialSort == null) AdjustGridSort(self);

                self.TopToolbar.ChangePropertyName("Delete", "DeleteForActivityType");
                self.Label = LabelConfiguration.TextOnly("Volunteer Work Log Miscs");
                // BottomToolbar can be null, so the Tree entry is removed only when a bottom
                // toolbar exists.
                if (self.BottomToolbar != null)
                    self.BottomToolbar.RemoveBy("Tree");
                
                // Focus is computed after every item change, so it picks from the final item list.
                self.FocusPropertyName = FirstFocusableField(self.Items);
                return self;
            }
        }


        /// <summary>
        /// Header for the activity-type new form. The {{#with __view}} block reads Title from the
        /// view context.
        /// </summary>
        [TemplateField]
        public string NewForActivityTypeTemplate
        {
            get { return "<div class='tw-info-header'>Add Volunteer Work Log Misc to Activity Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        /// <summary>
        /// New state for the scope. It differs from New only in the two command strings and a label
        /// built from the add-new icon.
        /// </summary>
        public virtual StateConfiguration NewForActivityType
        {
            get
            {
                var self = RunAdjustment(New);
                self.Command = "NEWFORACTIVITYTYPE";
                self.LayoutCommand = "NEWFORACTIVITYTYPEFORM";
                self.Label = LabelConfiguration.TextAndIcon(iconCssClass: "tw-icon-addnew");
                 
                return self;
            }
        }

        /// <summary>
        /// New form under an activity type. It removes ActivityTypeID, puts the header template
        /// first, and wraps any VolunteerWorkLogMiscID item in a two-column fieldset.
        /// Save-and-continue becomes save-and-new, which is also bound to Enter.
        /// </summary>
        public virtual LayoutConfiguration NewForActivityTypeForm
        {
            get
            {
                var self = RunAdjustment(NewForm);
                var pm = new Common.Lib.ParameterMap("VolunteerWorkLogMiscTitle", "VolunteerWorkLogMiscTitle");

                self.LayoutCommand = "NEWFORACTIVITYTYPEFORM";

                self.Items.RemoveBy("ActivityTypeID");
                self.Label.Text = "Add Volunteer Work Log Misc to Activity Type";

                self.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForActivityTypeTemplate"));

                // ReplaceBy targets the item whose PropertyName is VolunteerWorkLogMiscID. The
                // replacement fieldset holds that same field at Anchor95 width under a
                // find-or-create label.
                self.Items.ReplaceBy(x => x.PropertyName == "VolunteerWorkLogMiscID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Volunteer Work Log Misc or create a new one..."),
                    Layout = FieldSetLayout.Columns2,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("VolunteerWorkLogMiscID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                self.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // SetEnter names SaveNewAndNew, the toolbar entry the previous line renamed.
                self.TopToolbar.SetEnter("SaveNewAndNew");

                self.FocusPropertyName = FirstFocusableField(self.Items);

                return self;
            }
        }
        /// <summary>
        /// Edit state for the scope, changing only the command strings and the icon label taken
        /// from Edit.
        /// </summary>
        public virtual StateConfiguration EditForActivityType
        {
            get
            {
                var self = RunAdjustment(Edit);
                self.Command = "EDITFORACTIVITYTYPE";
                self.LayoutCommand = "EDITFORACTIVITYTYPEFORM";
                self.Label = LabelConfiguration.TextAndIcon(iconCssClass: "tw-icon-edit");
                return self;
            }
        }

        /// <summary>
        /// Edit layout with the ActivityTypeID field removed. It sets focus through
        /// MarkFirstFocusField, whereas the grid and new layouts assign FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForActivityTypeForm
        {
            get
            {
                var self = RunAdjustment(EditForm);

                self.LayoutCommand = "EDITFORACTIVITYTYPEFORM";

                // REMOVE RELATIONSHIP BY PROPERTY IF IT IS THE ONE FROM THE RELATIONSHIP //

                self.Items.RemoveBy("ActivityTypeID");

                MarkFirstFocusField(self.Items);

                return self;
            }
        }
        /// <summary>
        /// Delete action with its own command and the text Remove. The scoped grid's context menu
        /// and toolbar refer to it by this property name.
        /// </summary>
        public virtual ActionConfiguration DeleteForActivityType
        {
            get
            {
                var self = RunAdjustment(Delete);
                self.Command = "DELETEFORACTIVITYTYPE";
                self.Label.Text = "Remove";
                return self;
            }
        }

        /// <summary>
        /// Same pattern as ForActivityType, keyed on VolunteerID and loading through
        /// App.GetByVolunteerID. It pairs with ForVolunteerForm by the FORVOLUNTEERFORM layout
        /// command.
        /// </summary>
        public virtual StateConfiguration ForVolunteer
        {
            get
            {
                var self = RunAdjustment(Grid);
                self.Command = "FORVOLUNTEER";
                self.LayoutCommand = "FORVOLUNTEERFORM";
                self.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLogMisc.App), "GetByVolunteerID");
                self.OperatingOnTypeMatchPropertyName = "VolunteerID";
                return self;
            }
        }

        /// <summary>
        /// Volunteer-scoped grid layout. It drops VolunteerTitle and repoints delete, double-click,
        /// edit and new at the ForVolunteer members, following the same sequence of steps as
        /// ForActivityTypeForm.
        /// </summary>
        public virtual LayoutConfiguration ForVolunteerForm
        {
            get
            {
                var self = RunAdjustment(GridForm);
                self.LayoutCommand = "FORVOLUNTEERFORM";
               
                self.Items.ChangeBy(a => a is GridConfiguration, a => { var g = a as GridConfiguration; g.ColumnSetup.RemoveBy("VolunteerTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForVolunteer"; x.Title = "Remove"; return x; });
                    g.DoubleClickPropertyName = "EditForVolunteer";
                    // The inserted EditForVolunteer item is not matched by the following ChangeBy
                    // on Edit, so only the original item is retitled.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForVolunteer", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to ";

                        return x; });
                    return g;
                });

                self.TopToolbar.ChangePropertyName("New", "NewForVolunteer");

                if (self.InitialSort == null) AdjustGridSort(self);

                self.TopToolbar.ChangePropertyName("Delete", "DeleteForVolunteer");
                self.Label = LabelConfiguration.TextOnly("Volunteer Work Log Miscs");
                if (self.BottomToolbar != null)
                    self.BottomToolbar.RemoveBy("Tree");
                
                self.FocusPropertyName = FirstFocusableField(self.Items);


                return self;
            }
        }


        /// <summary>
        /// Header for the volunteer-scoped new form, rendered inside the __view block.
        /// </summary>
        [TemplateField]
        public string NewForVolunteerTemplate
        {
            get { return "<div class='tw-info-header'>Add Volunteer Work Log Misc to Volunteer <b>{{#with __view}}{{null}}{{/with}}</b></div>"; }
        }
        /// <summary>
        /// New state for the volunteer scope, pairing with NewForVolunteerForm by
        /// NEWFORVOLUNTEERFORM.
        /// </summary>
        public virtual StateConfiguration NewForVolunteer
        {
            get
            {
                var self = RunAdjustment(New);
                self.Command = "NEWFORVOLUNTEER";
                self.LayoutCommand = "NEWFORVOLUNTEERFORM";
                self.Label = LabelConfiguration.TextAndIcon(iconCssClass: "tw-icon-addnew");
                 
                return self;
            }
        }

        /// <summary>
        /// Volunteer-scoped new form. It removes VolunteerID, puts its header first, wraps the key
        /// field in a fieldset, and binds Enter to SaveNewAndNew, in the same order as the
        /// activity-type version.
        /// </summary>
        public virtual LayoutConfiguration NewForVolunteerForm
        {
            get
            {
                var self = RunAdjustment(NewForm);
                var pm = new Common.Lib.ParameterMap("VolunteerWorkLogMiscTitle", "VolunteerWorkLogMiscTitle");

                self.LayoutCommand = "NEWFORVOLUNTEERFORM";

                self.Items.RemoveBy("VolunteerID");
                self.Label.Text = "Add Volunteer Work Log Misc to Volunteer";

                self.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForVolunteerTemplate"));

                self.Items.ReplaceBy(x => x.PropertyName == "VolunteerWorkLogMiscID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Volunteer Work Log Misc or create a new one..."),
                    Layout = FieldSetLayout.Columns2,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("VolunteerWorkLogMiscID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                self.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                self.TopToolbar.SetEnter("SaveNewAndNew");

                self.FocusPropertyName = FirstFocusableField(self.Items);

                return self;
            }
        }
        /// <summary>
        /// Edit state for the volunteer scope, pairing with EditForVolunteerForm by
        /// EDITFORVOLUNTEERFORM.
        /// </summary>
        public virtual StateConfiguration EditForVolunteer
        {
            get
            {
                var self = RunAdjustment(Edit);
                self.Command = "EDITFORVOLUNTEER";
                self.LayoutCommand = "EDITFORVOLUNTEERFORM";
                self.Label = LabelConfiguration.TextAndIcon(iconCssClass: "tw-icon-edit");
                return self;
            }
        }

        /// <summary>
        /// Edit layout with the VolunteerID field removed. Focus is marked after the removal.
        /// </summary>
        public virtual LayoutConfiguration EditForVolunteerForm
        {
            get
            {
                var self = RunAdjustment(EditForm);

                self.LayoutCommand = "EDITFORVOLUNTEERFORM";

                // REMOVE RELATIONSHIP BY PROPERTY IF IT IS THE ONE FROM THE RELATIONSHIP //

                self.Items.RemoveBy("VolunteerID");

                MarkFirstFocusField(self.Items);

                return self;
            }
        }
        /// <summary>
        /// Delete action for the volunteer scope, referenced by ForVolunteerForm's menu and
        /// toolbar.
        /// </summary>
        public virtual ActionConfiguration DeleteForVolunteer
        {
            get
            {
                var self = RunAdjustment(Delete);
                self.Command = "DELETEFORVOLUNTEER";
                self.Label.Text = "Remove";
                return self;
            }
        }

        /// <summary>
        /// Same pattern again, keyed on VolunteerEventID and loading through
        /// App.GetByVolunteerEventID.
        /// </summary>
        public virtual StateConfiguration ForVolunteerEvent
        {
            get
            {
                var self = RunAdjustment(Grid);
                self.Command = "FORVOLUNTEEREVENT";
                self.LayoutCommand = "FORVOLUNTEEREVENTFORM";
                self.Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLogMisc.App), "GetByVolunteerEventID");
                self.OperatingOnTypeMatchPropertyName = "VolunteerEventID";
                return self;
            }
        }
        
        /// <summary>
        /// Event-scoped grid layout. It removes VolunteerEventTitle and repoints the context menu,
        /// double-click and toolbar at the ForVolunteerEvent members.
        /// </summary>
        public virtual LayoutConfiguration ForVolunteerEventForm
        {
            get
            {
                var self = RunAdjustment(GridForm);
                self.LayoutCommand = "FORVOLUNTEEREVENTFORM";
               
                self.Items.ChangeBy(a => a is GridConfiguration, a => { var g = a as GridConfiguration; g.ColumnSetup.RemoveBy("VolunteerEventTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForVolunteerEvent"; x.Title = "Remove"; return x; });
                    g.DoubleClickPropertyName = "EditForVolunteerEvent";
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForVolunteerEvent", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    

                    


                    return g;
                });

                self.TopToolbar.ChangePropertyName("New", "NewForVolunteerEvent");

                if (self.InitialSort == null) AdjustGridSort(self);

                self.TopToolbar.ChangePropertyName("Delete", "DeleteForVolunteerEvent");
                self.Label = LabelConfiguration.TextOnly("Volunteer Work Log Miscs");
                if (self.BottomToolbar != null)
                    self.BottomToolbar.RemoveBy("Tree");
                
                self.FocusPropertyName = FirstFocusableField(self.Items);


                return self;
            }
        }


        /// <summary>
        /// Header for the event-scoped new form. It reads Title from the view context.
        /// </summary>
        [TemplateField]
        public string NewForVolunteerEventTemplate
        {
            get { return "<div class='tw-info-header'>Add Volunteer Work Log Misc to Volunteer Event <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }
        /// <summary>
        /// New state for the event scope, pairing with NEWFORVOLUNTEEREVENTFORM.
        /// </summary>
        public virtual StateConfiguration NewForVolunteerEvent
        {
            get
            {
                var self = RunAdjustment(New);
                self.Command = "NEWFORVOLUNTEEREVENT";
                self.LayoutCommand = "NEWFORVOLUNTEEREVENTFORM";
                self.Label = LabelConfiguration.TextAndIcon(iconCssClass: "tw-icon-addnew");
                return self;
            }
        }

        /// <summary>
        /// Event-scoped new form. It removes VolunteerEventID and otherwise follows the same steps
        /// as the other scoped new forms.
        /// </summary>
        public virtual LayoutConfiguration NewForVolunteerEventForm
        {
            get
            {
                var self = RunAdjustment(NewForm);
                var pm = new Common.Lib.ParameterMap("VolunteerWorkLogMiscTitle", "VolunteerWorkLogMiscTitle");

                self.LayoutCommand = "NEWFORVOLUNTEEREVENTFORM";

                self.Items.RemoveBy("VolunteerEventID");
                self.Label.Text = "Add Volunteer Work Log Misc to Volunteer Event";

                self.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForVolunteerEventTemplate"));

                self.Items.ReplaceBy(x => x.PropertyName == "VolunteerWorkLogMiscID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Volunteer Work Log Misc or create a new one..."),
                    Layout = FieldSetLayout.Columns2,
                    Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("VolunteerWorkLogMiscID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                self.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                self.TopToolbar.SetEnter("SaveNewAndNew");

                self.FocusPropertyName = FirstFocusableField(self.Items);

                return self;
            }
        }
        /// <summary>
        /// Edit state for the event scope, pairing with EDITFORVOLUNTEEREVENTFORM.
        /// </summary>
        public virtual StateConfiguration EditForVolunteerEvent
        {
            get
            {
                var self = RunAdjustment(Edit);
                self.Command = "EDITFORVOLUNTEEREVENT";
                self.LayoutCommand = "EDITFORVOLUNTEEREVENTFORM";
                self.Label = LabelConfiguration.TextAndIcon(iconCssClass: "tw-icon-edit");
                return self;
            }
        }

        /// <summary>
        /// Edit layout with the VolunteerEventID field removed.
        /// </summary>
        public virtual LayoutConfiguration EditForVolunteerEventForm
        {
            get
            {
                var self = RunAdjustment(EditForm);

                self.LayoutCommand = "EDITFORVOLUNTEEREVENTFORM";

                // REMOVE RELATIONSHIP BY PROPERTY IF IT IS THE ONE FROM THE RELATIONSHIP //

                self.Items.RemoveBy("VolunteerEventID");

                MarkFirstFocusField(self.Items);

                return self;
            }
        }
        /// <summary>
        /// Delete action for the event scope, named in ForVolunteerEventForm's menu and toolbar.
        /// </summary>
        public virtual ActionConfiguration DeleteForVolunteerEvent
        {
            get
            {
                var self = RunAdjustment(Delete);
                self.Command = "DELETEFORVOLUNTEEREVENT";
                self.Label.Text = "Remove";
                return self;
            }
        }





        /// <summary>
        /// Column order and widths for the base grid. The primary key and each foreign-key Guid
        /// column get width 0, and each foreign key sits next to a 120-wide title column that
        /// carries the readable value. The three flag columns use widths 117, 99 and 162.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var c = new FastColumnList();
                c.Add("VolunteerWorkLogMiscID", 0);
                c.Add("VolunteerTitle",120);
                c.Add("VolunteerID", 0);
                c.Add("ActivityTypeTitle",120);
                c.Add("ActivityTypeID", 0);
                c.Add("ClockedIn",120);
                c.Add("ClockedOut",120);
                c.Add("MinutesWorked",120);
                c.Add("WorkCompleted",117);
                c.Add("WorkExcused",99);
                c.Add("SupervisorApproved",162);
                c.Add("ApprovedBy",120);
                c.Add("Notes",120);
                c.Add("VolunteerEventTitle", 120);
                c.Add("VolunteerEventID", 0);
	
                return c;
            }
        }
        
        public override string GridLabelText
        {
            get
            {
                return "Volunteer Work Log Miscs";
            }
        }
        
        /// <summary>
        /// The base grid sorts by volunteer name, ascending. The scoped grid layouts call
        /// AdjustGridSort only when their layout has no initial sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "VolunteerTitle", Direction = SortDirection.Ascending };
            }
        }
        
        public override string EditFormTitle
        {
            get
            {
                return "Edit Volunteer Work Log Misc";
            }
        }
        
        /// <summary>
        /// Edit fields start from the new-form rows and append the modifiable fieldset for the key.
        /// OverrideNewFormItems in this class always returns a new list, so the AdjustNewFormItems
        /// fallback is reached only if an override returns null, and the Add never alters a list
        /// another read received.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var o = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                o.Add(GetModifiableFieldset("VolunteerWorkLogMiscID"));
                return o;
            }
        }
        
        /// <summary>
        /// Copies the new-form extra fields and appends the audit and title fields, skipping any
        /// already present. Starting from [VolunteerWorkLogMiscID], this yields eight entries: the
        /// key, Created, CreatedBy, Modified, ModifiedBy, VolunteerTitle, ActivityTypeTitle and
        /// VolunteerEventTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var b = this.NewFormAdditionalDataFields;
                // ToList copies the array, so the Contains checks and additions leave the array
                // from NewFormAdditionalDataFields unchanged.
                List<string> n = b.ToList();
                if (!n.Contains("Created")) n.Add("Created");
                if (!n.Contains("CreatedBy")) n.Add("CreatedBy");
                if (!n.Contains("Modified")) n.Add("Modified");
                if (!n.Contains("ModifiedBy")) n.Add("ModifiedBy");
                if (!n.Contains("VolunteerTitle")) n.Add("VolunteerTitle");
                if (!n.Contains("ActivityTypeTitle")) n.Add("ActivityTypeTitle");
                if (!n.Contains("VolunteerEventTitle")) n.Add("VolunteerEventTitle");
                
                b = n.ToArray();

                return b;
            }
        }
        
        public override string NewFormTitle
        {
            get
            {
                return "Add Volunteer Work Log Misc";
            }
        }
        
        /// <summary>
        /// Flat default field list. EditFormFields reaches it only through the fallback used when
        /// OverrideNewFormItems yields null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>() { 
                     
                    FieldConfiguration.Auto ("VolunteerID"),
                    FieldConfiguration.Auto("ActivityTypeID"),
                    FieldConfiguration.Auto("ClockedIn"),
                    FieldConfiguration.Auto("ClockedOut"),
                    FieldConfiguration.Auto("MinutesWorked"),
                    FieldConfiguration.Auto("WorkCompleted"),
                    FieldConfiguration.Auto("WorkExcused"),
                    FieldConfiguration.Auto("SupervisorApproved"),
                    FieldConfiguration.Auto("ApprovedBy"),
                    FieldConfiguration.Auto("Notes"),
                    FieldConfiguration.Auto ("VolunteerEventID")
  
                } ;
            }
        }
        
        /// <summary>
        /// Only the key is carried as extra data on new forms. EditFormAdditionalDataFields builds
        /// its list from this one.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "VolunteerWorkLogMiscID" };
            }
        }
		
		

        /// <summary>
        /// Volunteer-facing subclass. It inherits every field and admin screen, and adds states, a
        /// save action and two forms for logging work under the logged-in volunteer and changing
        /// logged entries.
        /// </summary>
        public class NiceView : VolunteerWorkLogMiscView
        {
            /// <summary>
            /// Formatted worked-time text. EditLoggedWorkHoursForm shows it through its own
            /// template instead of an editable minutes field.
            /// </summary>
            [DataField]
            [NiceName("Worked")]
            [DoNotEncode]
            public string MinutesWorkedDisplay { get; set; }

            /// <summary>
            /// State built directly rather than through RunAdjustment. It opens LOGWORKHOURSFORM
            /// with data from App.NewWithVolunteerID.
            /// </summary>
            public StateConfiguration LogWorkHours
            {
                get
                {
                    var s = new StateConfiguration()
                    {
                        Command = "LOGWORKHOURS",
                        LayoutCommand = "LOGWORKHOURSFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLogMisc.App), "NewWithVolunteerID")
                    };
                    return s;
                }
            }
            /// <summary>
            /// State that loads a record through App.GetFull and shows it in
            /// EDITLOGGEDWORKHOURSFORM.
            /// </summary>
            public StateConfiguration EditLoggedWorkHours
            {
                get
                {
                    var s = new StateConfiguration()
                    {
                        Command = "EDITLOGGEDWORKHOURS",
                        LayoutCommand = "EDITLOGGEDWORKHOURSFORM",
                        Method = MethodConfiguration.MethodInvoke(typeof(VolunteerWorkLogMisc.App), "GetFull")
                    };
                    return s;
                }
            }

            /// <summary>
            /// Save action for the log form. It needs a selected record (the first is selected
            /// automatically), masks the form while saving, marks data as changed, resets the dirty
            /// flag and closes. It works on VolunteerWorkLogMisc records.
            /// </summary>
            public ActionConfiguration SaveWorkLog
            {
                get
                {
                    var a = new ActionConfiguration()
                    {
                        Command = "SAVEWORKLOG",
                        Mask = "Saving work log...",
                        Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                        Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                        CausesDataChange = true,
                        ResetDirty = true,
                        Close = true,
                        OperatingOnTypes = new List<Type> { typeof(VolunteerWorkLogMisc) },

                        Method = MethodConfiguration.LambdaMethod(x =>
                        {
                            // A null result is treated as a user who is not a volunteer, and the
                            // save stops with an exception.
                            var currentVolunteer = Volunteer.App.GetLoggedIn() ;
                            if (currentVolunteer == null) throw new Exception ("The logged-in user is not a volunteer!");
                            var volunteerId = currentVolunteer.VolunteerID;

                            // The logged-in volunteer's key goes in as the first argument, where
                            // the admin save passes the VolunteerID parameter.
                            return VolunteerWorkLogMisc.App.PerformUpdateForUI(volunteerId, x);



                        })

                    };
                    return a;
                }
            }
            /// <summary>
            /// Log form for volunteers. DataFields lists every value the form carries, including
            /// some with no field in Items, such as VolunteerWorkLogMiscID, VolunteerID and
            /// HasBeenSubmitted. The Choice radio group toggles the two time containers the same
            /// way AdjustNewForm does. ListenForDataChanges is set here but not on the edit form.
            /// </summary>
            public LayoutConfiguration LogWorkHoursForm
            {
                get
                {
                    var l = new FormConfiguration()
                    {
                        LayoutCommand = "LOGWORKHOURSFORM",
                        DataFields = new List<string> { "VolunteerWorkLogMiscID", "VolunteerID", "ClockedInTime", "ClockedOutTime", "ClockDate", "HasBeenSubmitted", "WorkCompleted", "ActivityTypeID", "Hours","Minutes", "Notes", "Choice", "VolunteerEventID"},
                        ListenForDataChanges = true,
                        Label = LabelConfiguration.TextOnly("Log Misc. Volunteer Work Hours"),
                        TopToolbar = new List<ToolbarItemConfiguration>() {
                            ToolbarItemConfiguration.Action("SaveWorkLog"),
                            ToolbarItemConfiguration.Action("Close"),
                        },
                        
                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("ActivityTypeID").WithQuickTip("Activity categories help you group and organize your misc. volunteer activities. It will also help the administrators at your school organize their volunteer information and improve their volunteer opportunities for the future."),
                            FieldConfiguration.Auto("VolunteerEventID", "Volunteer Event (Optional)").WithQuickTip("Select an event only if the work you completed was for an official event listed here that was put on by the school. Otherwise please leave this blank."),
                            FieldConfiguration.TextArea("Notes","Describe what you did"),
                            FieldConfiguration.DatePicker("ClockDate", "Work on Date", new DatePickerConfiguration()),
                            FieldConfiguration.RadioGroup("Choice", null,
                        new RadioGroupConfiguration()
                        {
                            Items = new List<PickListItem>()
                                {
                                    new PickListItem("Clocked In/Out Times", "Specific"),
                                    new PickListItem("Hours and Minutes worked", "Non")
                                }
                        }),

                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.TemplateField("Indicate time clocked in and out"), 
                    FieldConfiguration.TimeField("ClockedInTime", "Clocked In", new TimeFieldConfiguration()),
                    FieldConfiguration.TimeField("ClockedOutTime","Clocked Out", new TimeFieldConfiguration())
                   }).WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Show, PropertyName="Choice", Value = "Specific"}),
                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.TemplateField("Hours and minutes worked"), 
                   FieldConfiguration.Auto("Hours"),
                   FieldConfiguration.Auto("Minutes")

                   }).WithDataAwareness(new DataAwareChangeConfiguration() { Type = DataAwareChangeTypeEnum.Show, PropertyName="Choice", Value = "Non"}),
                    }


                    };
                    return l;
                }
            }

            /// <summary>
            /// Edit form for logged entries. Only category, event and notes can be changed; worked
            /// time is displayed through the MinutesWorkedDisplay template, and no clock or hours
            /// fields are present. It saves through the inherited SaveAndClose action rather than
            /// SaveWorkLog.
            /// </summary>
            public LayoutConfiguration EditLoggedWorkHoursForm
            {
                get
                {
                    var l = new FormConfiguration()
                    {
                        LayoutCommand = "EDITLOGGEDWORKHOURSFORM",
                        DataFields = new List<string> { "VolunteerWorkLogMiscID", "VolunteerID", "MinutesWorkedDisplay", "ActivityTypeID", "Notes", "VolunteerEventID"},
                        Label = LabelConfiguration.TextOnly("Change Logged Misc. Volunteer Work Hours"),
                        TopToolbar = new List<ToolbarItemConfiguration>() {
                            ToolbarItemConfiguration.Action("SaveAndClose"),
                            ToolbarItemConfiguration.Action("Close"),
                        },

                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("ActivityTypeID").WithQuickTip("Activity categories help you group and organize your misc. volunteer activities. It will also help the administrators at your school organize their volunteer information and improve their volunteer opportunities for the future."),
                            FieldConfiguration.Auto("VolunteerEventID", "Volunteer Event (Optional)").WithQuickTip("Select an event only if the work you completed was for an official event listed here that was put on by the school. Otherwise please leave this blank."),
                            FieldConfiguration.TextArea("Notes","Describe what you did"),
                            FieldConfiguration.Auto("MinutesWorkedDisplay").WithTemplate("{{MinutesWorkedDisplay}}")
                        }


                    };
                    return l;
                }
            }



        }
    }


}
