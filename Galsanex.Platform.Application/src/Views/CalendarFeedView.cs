/*
 * Defines the admin CRUD view for calendar feeds on top of CrudViewBaseSimple, which supplies the
 * Grid, GridForm, New, NewForm, Edit, EditForm and Delete configurations. The attributed
 * properties describe the record's fields, and the overrides set the grid columns, sort order,
 * form titles and form field lists. The extra states (PUBLICGRID, FORPERSON, NEWFORPERSON,
 * EDITFORPERSON and DELETEFORPERSON) each take a base configuration through RunAdjustment and then
 * overwrite its Command and LayoutCommand, so each state is paired with its own form. Editing
 * loads records through GetFullWithAccessIntact, and AdjustEditForm adds display fields for the
 * feed's subscription links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Web.Script;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Admin;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;


namespace Galsanex.Platform.Application.Views
{
    public partial class CalendarFeedView : CrudViewBaseSimple<CalendarFeed, CalendarFeed.Full, CalendarFeed.App, tw_CalendarFeed, Guid>
    {


        public const string AccessUrlTemplate = "<code>webcal://{{#host}}{{/host}}/{{AccessUrl}}</code>\r\n        <div class='tw-feed-access-url-wrapper'>\r\n        <a class='btn btn-app btn-xs btn-success tw-btn-save tw-icon-save tw-feed-button' href='\r\nhttps://www.google.com/calendar/render?cid=webcal://{{#host}}{{/host}}/{{AccessUrl}}' target='_blank'><i class='icon-google'></i><span>Add to My Google Calendar</span></a> \r\n        <a class='btn btn-app btn-xs btn-success tw-btn-save tw-icon-save tw-feed-button' href='\r\nwebcal://{{#host}}{{/host}}/{{AccessUrl}}' target='_blank'><i class='icon-calendar'></i><span>Download for iCalendar</span></a>";

        public const string AccessUrlTemplateRss = "<code>https://{{#host}}{{/host}}/{{RssAccessUrl}}</code> <a href='\r\nhttps://www.google.com/calendar/render?cid=webcal://{{#host}}{{/host}}/{{RssAccessUrl}}'><span class='icon-google'></span>Add to my Google calendar</a></div>";

        /// <summary>
        /// AdjustEditForm and the NiceView forms add this to their DataFields, and the templates
        /// read it as {{AccessUrl}}.
        /// </summary>
        [DataField]
        [NiceName("Access Url")]
        public string AccessUrl { get; set; }
        [DataField]
        [NiceName("RSS Access Url")]
        public string RssAccessUrl { get; set; }
        /// <summary>
        /// Computed on every read from the current permission state. The empty setter discards any
        /// incoming value, so the client cannot change it.
        /// </summary>
        [DataField]
        public bool LoggedIn { get { return PermissionHelper.LoggedIn; } set {} }
        public StateConfiguration PublicGrid
        {
            get
            {
                // A copy of the standard grid that loads its records through GetGeneral instead.
                // It pairs with PublicGridForm through "PUBLICGRIDFORM".
                var state = RunAdjustment(Grid);
                state.Command = "PUBLICGRID";
                state.LayoutCommand = "PUBLICGRIDFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarFeed.App), "GetGeneral");
                return state;
            }
        }

        public LayoutConfiguration PublicGridForm
        {
            get
            {
                // pulling the form here
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "PUBLICGRIDFORM";
                // Only the first grid in the form loses its PersonTitle column.
                var grid = form.Items.GetFirstGrid();
                grid.ColumnSetup.RemoveBy("PersonTitle");
                return form;
            }
        }

        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                // The edit form needs a record loaded by this method, because AdjustEditForm adds
                // AccessUrl and RssAccessUrl to what the form shows.
                return MethodConfiguration.MethodInvoke(typeof(CalendarFeed.App), "GetFullWithAccessIntact");
            }
        }


        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Without these DataFields entries, the two templates would have no values to render.
            layout.DataFields.Add("AccessUrl");
            layout.DataFields.Add("RssAccessUrl");
            layout.Items.InsertAfter("IsPublic", FieldConfiguration.Auto("AccessUrl")
                .WithTemplate(AccessUrlTemplate));
            // Both fields are inserted directly after IsPublic, so the later insert lands first.
            // The final order is IsPublic, RssAccessUrl, AccessUrl.
            layout.Items.InsertAfter("IsPublic", FieldConfiguration.Auto("RssAccessUrl")
                .WithTemplate(AccessUrlTemplateRss));


            return layout;
        }

        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                // Unlike NewFormFields, this list leaves out PersonID. Because this property is
                // not null, EditFormFields builds on this list rather than on AdjustNewFormItems.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("IsPublic")
                   };
            }
        }



        /// <summary>
        /// The key gets a new id when a record is created and is hidden and disabled, so users
        /// never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewId)]
        [IsRequired]
        [NiceName("Calendar Feed"), Sortable]
        [DataField, DoNotEncode]
        [Hidden, Disabled]
        public virtual Guid CalendarFeedID { get; set; }


        /// <summary>
        /// A required title of at most 100 characters that starts empty. Grids sort by it and
        /// searches cover it.
        /// </summary>
        [IsRequired]
        [NiceName("Title"), Sortable]
        [DataField, DoNotEncode, Searchable]
        [StringLength(100), NewValue("")]
        public virtual string Title { get; set; }
        [NiceName("Description")]
        [DataField, DoNotEncode, Searchable, IsTextArea]
        [NewValue("")]
        public virtual string Description { get; set; }
        /// <summary>
        /// New feeds start as public.
        /// </summary>
        [IsRequired]
        [NiceName("Is Public"), Sortable]
        [DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsPublic { get; set; }
        /// <summary>
        /// Links the feed to a Person through a picklist. The ForeignKey mapping fills PersonTitle
        /// with the person's Title for display.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = Common.Admin.Views.PicklistMode.Picklist), ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [NiceName("Person"), Sortable]
        [DataField, DoNotEncode]
        public virtual Nullable<Guid> PersonID { get; set; }
        /// <summary>
        /// Shown in the standard grid, and removed from both the public grid and the per-person
        /// grid.
        /// </summary>
        [DataField, Sortable, Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; }
        /// <summary>
        /// Created and Modified default to the current time and, like the "By" fields, are
        /// read-only. EditFormAdditionalDataFields adds all four so the edit form carries them.
        /// </summary>
        [IsRequired]
        [NiceName("Created"), Sortable]
        [DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }
        [NiceName("Created By"), Sortable]
        [DataField, DoNotEncode, Disabled]
        public virtual Nullable<Guid> CreatedBy { get; set; }
        [IsRequired]
        [NiceName("Modified"), Sortable]
        [DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable]
        [DataField, DoNotEncode, Disabled]
        public virtual Nullable<Guid> ModifiedBy { get; set; }


        /* Behavior changes depending on whether called from view related to person or standard Calendar Feeds grid */
        public virtual StateConfiguration ForPerson
        {
            get
            {
                // OperatingOnTypeMatchPropertyName ties this grid to the surrounding record
                // through PersonID, and GetByPersonID loads the matching feeds.
                var state = RunAdjustment(Grid);
                state.Command = "FORPERSON";
                state.LayoutCommand = "FORPERSONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarFeed.App), "GetByPersonID");
                state.OperatingOnTypeMatchPropertyName = "PersonID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORPERSONFORM";

                // Applies to every grid in the form. Delete is renamed to the DeleteForPerson
                // action and titled "Remove", and double-click opens EditForPerson. The original
                // Edit entry keeps its action but is retitled. The EditForPerson entry is inserted
                // before the retitle runs, and because its PropertyName is different, the retitle
                // does not touch it.
                form.Items.ChangeBy(a => a is GridConfiguration,
                    (a) =>
                    {
                        var grid = a as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("PersonTitle");
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                              (x) =>
                              {
                                  x.PropertyName = "DeleteForPerson";
                                  x.Title = "Remove";
                                  return x;
                              }
                          );
                        grid.DoubleClickPropertyName = "EditForPerson";
                        grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPerson", Title = "Edit " });
                       grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                        (x) =>
                        {
                            x.Title = "Edit Relationship to ";
                            return x;
                        }
                    );
                        return grid;

                    }
                );

                // Toolbar commands are switched to their ForPerson counterparts. The default sort
                // is applied only when the form has none, and Tree is removed only when a bottom
                // toolbar exists.
                form.TopToolbar.ChangePropertyName("New", "NewForPerson");
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");
                form.Label = LabelConfiguration.TextOnly("Calendar Feeds");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                // Reads Title from the __view context for the header. NewForPersonForm inserts
                // this field by its property name.
                return @"<div class='tw-info-header'>Add Calendar Feed to Person <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        // Virtuals for New
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                // Reuses the standard New state under its own command, with an icon-only label.
                var state = RunAdjustment(New);
                state.Command = "NEWFORPERSON";
                state.LayoutCommand = "NEWFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                // Starts from the standard new form, removes the person picker and adds the
                // template header at the top.
                var form = RunAdjustment(NewForm);
                var localMap = new ParameterMap("CalendarFeedTitle", "CalendarFeedTitle");

                form.LayoutCommand = "NEWFORPERSONFORM";
                form.Items.RemoveBy("PersonID");
                form.Label.Text = "Add Calendar Feed to Person";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                // Any CalendarFeedID field is wrapped in a simple fieldset whose label invites
                // picking an existing feed.
                form.Items.ReplaceBy(x => x.PropertyName == "CalendarFeedID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Calendar Feed or create a new one..."),
                    Layout = Common.Admin.Views.FieldSetLayout.Simple,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("CalendarFeedID")
                        .WithSize(SizeConfiguration.Anchor95 )
                    }
                });
                
                // Renames SaveNewAndContinue to SaveNewAndNew and binds Enter to it, so the user
                // can add several feeds in a row.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORPERSON";
                state.LayoutCommand = "EDITFORPERSONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            { // pulling the Edit form here
                // The standard edit form without the person picker, with focus set on the first
                // editable field.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORPERSONFORM";
                form.Items.RemoveBy("PersonID");

                MarkFirstFocusField(form.Items);

                return form;
            }
        }
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                // The standard delete action under its own command, relabelled "Remove".
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORPERSON";
                action.Label.Text = "Remove";
                return action;
            }
        }

   
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // CalendarFeedID and PersonID are listed with width 0.
                FastColumnList columnList = new FastColumnList();
                columnList.Add("Title", 240);
                columnList.Add("CalendarFeedID", 0);
                columnList.Add("Description", 120);
                columnList.Add("IsPublic", 72);
                columnList.Add("PersonTitle", 120);
                columnList.Add("PersonID", 0);


                return columnList;
            }
        }
        public override String GridLabelText { get { return "Calendar Feeds"; } }
        /// <summary>
        /// ForPersonForm calls AdjustGridSort only when this initial sort has not already been set.
        /// </summary>
        public override SortBy GridInitialSort { get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; } }
        public override String EditFormTitle { get { return "Edit Calendar Feed: {{Title}}"; } }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from a new list on each call, so adding the tab does not build up across
                // reads. The tab holds the CalendarFeedJoinCalendarView subview in its
                // FORCALENDARFEED state plus the modifiable tab keyed by CalendarFeedID.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                items.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                            SubviewConfiguration.SimpleAsFit("Calendars in this Calendar Feed", typeof(CalendarFeedJoinCalendarView), "FORCALENDARFEED"),
                            GetModifiableTab("CalendarFeedID")
                    }
                });
                return items;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starting from ["CalendarFeedID"], the checks append the audit fields and
                // PersonTitle only when they are missing. The result is CalendarFeedID, Created,
                // CreatedBy, Modified, ModifiedBy, PersonTitle, with no duplicates even if the
                // new-form list later includes some of them.
                var fields = NewFormAdditionalDataFields;
                var newFields = fields.ToList();
                if (!newFields.Contains("Created"))
                    newFields.Add("Created");
                if (!newFields.Contains("CreatedBy"))
                    newFields.Add("CreatedBy");
                if (!newFields.Contains("Modified"))
                    newFields.Add("Modified");
                if (!newFields.Contains("ModifiedBy"))
                    newFields.Add("ModifiedBy");
                if (!newFields.Contains("PersonTitle"))
                    newFields.Add("PersonTitle");
                fields = newFields.ToArray();
                return fields;
            }
        }
        public override String NewFormTitle { get { return "Add Calendar Feed"; } }
        /// <summary>
        /// PersonID appears only in this list; OverrideNewFormItems and the per-person forms leave
        /// it out.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("Title"), FieldConfiguration.Auto("Description"), FieldConfiguration.Auto("IsPublic"), FieldConfiguration.Auto("PersonID") }; } }
        /// <summary>
        /// CalendarFeedID is carried as a data field without being shown, since the field itself is
        /// hidden.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new string[] { "CalendarFeedID" }; } }

    }
}
