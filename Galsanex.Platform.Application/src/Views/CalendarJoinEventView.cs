/*
 * Admin CRUD view configuration for join records that link one Calendar to one Event. It defines a
 * calendar-side set (ForCalendar, NewForCalendar, DeleteForCalendar and their layouts) and a
 * mirrored event-side set, each starting from the base Grid, New, GridForm, NewForm or Delete
 * configuration via RunAdjustment and then renaming commands and rewiring toolbar and menu
 * entries. Entries point at sibling properties by string name, so renaming a property means
 * updating every string that refers to it. The new form holds only the two foreign keys. The edit
 * form is built from those fields, with the keys swapped for a header template and buttons that
 * open the linked Event or Calendar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Serialization;
using L = Galsanex.Common.Admin.Views.LabelConfiguration;
using B = Galsanex.Common.Admin.Views.FieldConfiguration;
using P = Galsanex.Common.Lib.Parameter;
using PM = Galsanex.Common.Lib.ParameterMap;
using app = Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Views
{
  public partial class CalendarJoinEventView
    : CrudViewBaseSimple<CalendarJoinEvent, CalendarJoinEvent.Full, CalendarJoinEvent.App, Data.tw_CalendarJoinEvent, Guid>
  {

    /// <summary>
    /// Mutates the given layout by relabeling its top-toolbar Edit entry with text and an icon, and
    /// returns the same instance.
    /// </summary>
    public LayoutConfiguration ChangeForCalendarForm(LayoutConfiguration layout)
    {
      layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Edit Bridge", "tw-icon-wrench")));
      return layout;
    }

    /// <summary>
    /// The key gets a new Guid on creation and is hidden and disabled. It stays a data field
    /// because NewFormAdditionalDataFields lists it, so it still travels with the record.
    /// </summary>
    [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid)]
    [IsRequired]
    [NiceName("Calendar Join Event")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Hidden]
    [Disabled]
    public virtual Guid CalendarJoinEventID { get; set; }

    /// <summary>
    /// The foreign key resolves Calendar's Title into CalendarTitle, and the picklist anchors on
    /// this field for choosing a calendar.
    /// </summary>
    [ForeignKey(typeof(Calendar), "Title", "CalendarTitle", "Calendar")]
    [PicklistField(PicklistName = typeof(Calendar.CalendarPickList), Mode = PicklistMode.AnchorField)]
    [IsRequired]
    [NiceName("Calendar")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid CalendarID { get; set; }

    /// <summary>
    /// Display companion of CalendarID. It feeds a grid column, search, the default grid sort and
    /// the edit header template.
    /// </summary>
    [DataField]
    [Sortable, Searchable]
    [NiceName("Calendar")]
    public string CalendarTitle { get; set; }

    /// <summary>
    /// Mirrors CalendarID: Event's Title is resolved into EventTitle and chosen through the event
    /// picklist.
    /// </summary>
    [ForeignKey(typeof(Event), "Title", "EventTitle", "Event")]
    [PicklistField(PicklistName = typeof(Event.EventPickList), Mode = PicklistMode.AnchorField)]
    [IsRequired]
    [NiceName("Event")]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid EventID { get; set; }

    /// <summary>
    /// Display companion of EventID, used by the grid, search and the edit header template.
    /// </summary>
    [DataField]
    [Sortable, Searchable]
    [NiceName("Event")]
    public string EventTitle { get; set; }

    /// <summary>
    /// Set to the current time for new records and not editable. EditFormAdditionalDataFields adds
    /// it so it is loaded on edit.
    /// </summary>
    [IsRequired]
    [NiceName("Created")]
    [Sortable]
    [DataField]
    [DoNotEncode] [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    public virtual DateTime Created { get; set; }

    /// <summary>
    /// Nullable, so a record can exist with no creator recorded. It is disabled like the other
    /// audit fields.
    /// </summary>
    [NiceName("Created By")]
    [Sortable]
    [DataField]
    [DoNotEncode] [Disabled]
    public virtual Guid? CreatedBy { get; set; }

    /// <summary>
    /// Set to the current time on creation like Created, and read-only in the forms.
    /// </summary>
    [IsRequired]
    [NiceName("Modified")]
    [Sortable]
    [DataField]
    [DoNotEncode] [Disabled]
    [NewValue(NewValue.SpecialValue.Now)]
    public virtual DateTime Modified { get; set; }

    /// <summary>
    /// Nullable like CreatedBy and disabled.
    /// </summary>
    [NiceName("Modified By")]
    [Sortable]
    [DataField]
    [DoNotEncode] [Disabled]
    public virtual Guid? ModifiedBy { get; set; }

    // Calendar views

    public virtual StateConfiguration ForCalendar
    {
      get
      {
        // Starts from the adjusted base Grid state and then narrows it to rows for one calendar.
        StateConfiguration state = this.RunAdjustment(this.Grid);

        state.Command = "FORCALENDAR";
        // This LayoutCommand must equal the one set in ForCalendarForm, or the state would not
        // pair with that layout.
        state.LayoutCommand = "FORCALENDARFORM";
        // Rows come from CalendarJoinEvent.App.GetByCalendarID instead of the base grid method.
        // CalendarID on the next line is the matching property name.
        state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarJoinEvent.App), "GetByCalendarID");
        state.OperatingOnTypeMatchPropertyName = "CalendarID";

        var operatingTypes = state.OperatingOnTypes ?? new List<Type>();
        if (!operatingTypes.Contains(typeof(Event))) operatingTypes.Add(typeof(Event));
        if (!operatingTypes.Contains(typeof(Calendar))) operatingTypes.Add(typeof(Calendar));

        return state;
      }
    }

    public virtual LayoutConfiguration ForCalendarForm
    {
      get
      {
        // Built from the adjusted GridForm. Every change below edits that configuration before it
        // is returned.
        var form = this.RunAdjustment(this.GridForm);
        form.LayoutCommand = "FORCALENDARFORM";

        // Only GridConfiguration items are rewritten. Other layout items pass through unchanged.
        form.Items.ChangeBy(
          a => a is GridConfiguration,
          a => 
          {
            var grid = a as GridConfiguration;
            // Drops the calendar title column from this calendar-side grid.
            grid.ColumnSetup.RemoveBy("CalendarTitle");
            // The row menu's Delete entry now runs DeleteForCalendar and is titled "Remove".
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForCalendar"; x.Title = "Remove"; return x; });
            // Double-clicking a row opens EditForCalendarForm, which launches EventView rather
            // than this view's editor.
            grid.DoubleClickPropertyName = "EditForCalendarForm";
            // The insert and the retitle below both find Edit by PropertyName, not by title, so
            // running them in either order gives the same menu.
            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForCalendarForm", Title = "Edit Event" });
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Event"; return x; });
            return grid;
          });

        // The New button is pointed at NewForCalendar so it opens the calendar-specific add form.
        form.TopToolbar.ChangePropertyName("New", "NewForCalendar");
        // A default sort is applied only when the layout has none, so an existing InitialSort is
        // kept.
        if (form.InitialSort == null) AdjustGridSort(form);
        form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForCalendarForm"));
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForCalendar");
        form.Label = L.TextOnly("Using this Calendar");
        // BottomToolbar can be null, so the Tree entry is removed only when a toolbar exists.
        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
        // Focus is computed last so it reflects the final item list after all the removals and
        // insertions.
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    [TemplateField]
    public string NewForCalendarTemplate
    {
      get
      {
        // Handlebars-style header that reads Title from the __view context object.
        return "<div class='tw-info-header'>Add Event to Calendar <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
      }
    }

    public virtual StateConfiguration NewForCalendar
    {
      get
      {
        // Derived from the adjusted New state. Command and LayoutCommand pair it with
        // NewForCalendarForm.
        StateConfiguration state = this.RunAdjustment(this.New);
        state.Command = "NEWFORCALENDAR";
        state.LayoutCommand = "NEWFORCALENDARFORM";
        state.Label = L.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    public virtual LayoutConfiguration NewForCalendarForm
    {
      get
      {
        var form = this.RunAdjustment(this.NewForm);
        var map = new Galsanex.Common.Lib.ParameterMap("Title", "EventTitle");
        form.LayoutCommand = "NEWFORCALENDARFORM";
        // CalendarID is removed, so only the event is picked in this form.
        form.Items.RemoveBy("CalendarID");
        form.Label.Text = "Add Event to Calendar";
        // Index 0 puts the header template above every other field.
        form.Items.InsertAt(0, B.TemplateField("NewForCalendarTemplate"));
        // The EventID field is wrapped in a horizontal fieldset with a hint label and sized with
        // Anchor95.
        form.Items.ReplaceBy(x => x.PropertyName == "EventID",
          new FieldSetConfiguration()
          {
            Label = L.TextOnly("Find an existing Event or create a new one..."),
            Layout = FieldSetLayout.Horizontal,
            Items = new List<LayoutFieldConfiguration>()
            {
               B.Auto("EventID").WithSize(SizeConfiguration.Anchor95)
            }
          });
        // The toolbar's save-and-continue entry becomes save-and-new, and Enter is bound to that
        // entry.
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    public virtual ActionConfiguration DeleteForCalendar
    {
      get
      {
        // this.Delete is the override at the end of the class, so this action keeps its
        // "Removing..." mask and only changes command and label.
        ActionConfiguration action = this.RunAdjustment(this.Delete);
        action.Command = "DELETEFORCALENDAR";
        action.Label.Text = "Remove";
        return action;
      }
    }

    public virtual ViewLinkConfiguration EditForCalendarForm
    {
      get
      {
        // Built from scratch rather than derived from a base configuration. It opens EventView's
        // EDIT command in a window.
        var link = new ViewLinkConfiguration();
        link.ViewName = typeof(app.EventView);
        link.Command = "EDIT";
        link.Label = LabelConfiguration.TextAndIcon("Edit Event", "tw-icon-edit");
        link.Launch = LaunchConfiguration.Window;
        // Needs a selected row before it is enabled.
        link.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return link;
      }
    }

    public virtual ViewLinkConfiguration NewEventForCalendar
    {
      get
      {
        // Opens EventView's NEW command in a window. Unlike the edit link it sets no selection
        // rule, and IgnoreParameters holds only "*".
        var link = new ViewLinkConfiguration();
        link.ViewName = typeof(app.EventView);
        link.Command = "NEW";
        link.Label = LabelConfiguration.TextAndIcon("Create New Event", "tw-icon-edit");
        link.Launch = LaunchConfiguration.Window;
        link.IgnoreParameters = new List<String>() { "*" };
        return link;
      }
    }

    //Event Views
    public virtual StateConfiguration ForEvent
    {
      get
      {
        // Event-side twin of ForCalendar. It loads rows through GetByEventID, matches on EventID
        // and pairs with FOREVENTFORM.
        StateConfiguration state = this.RunAdjustment(this.Grid);

        state.Command = "FOREVENT";
        state.LayoutCommand = "FOREVENTFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(CalendarJoinEvent.App), "GetByEventID");
        state.OperatingOnTypeMatchPropertyName = "EventID";

        var operatingTypes = state.OperatingOnTypes ?? new List<Type>();
        if (!operatingTypes.Contains(typeof(Event))) operatingTypes.Add(typeof(Event));
        if (!operatingTypes.Contains(typeof(Calendar))) operatingTypes.Add(typeof(Calendar));

        return state;
      }
    }

    public virtual LayoutConfiguration ForEventForm
    {
      get
      {
        // Mirrors ForCalendarForm. It drops the event title column and routes New, Delete and
        // double-click to the event-side members.
        var form = this.RunAdjustment(this.GridForm);
        form.LayoutCommand = "FOREVENTFORM";

        form.Items.ChangeBy(
          a => a is GridConfiguration,
          a =>
          {
            var grid = a as GridConfiguration;
            grid.ColumnSetup.RemoveBy("EventTitle");
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForEvent"; x.Title = "Remove"; return x; });
            grid.DoubleClickPropertyName = "EditForEventForm";
            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForEventForm", Title = "Edit Event" });
            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Event"; return x; });
            return grid;
          });

        form.TopToolbar.ChangePropertyName("New", "NewForEvent");
        if (form.InitialSort == null) AdjustGridSort(form);
        form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForEventForm"));
        form.TopToolbar.ChangePropertyName("Delete", "DeleteForEvent");
        form.Label = L.TextOnly("Belongs to Calendars");
        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    [TemplateField]
    public string NewForEventTemplate
    {
      get
      {
        // Header for the event-side add form, reading Title from the __view context object.
        return "<div class='tw-info-header'>Add Event <b>{{#with __view}}{{Title}}{{/with}}</b> to Calendar</div>";
      }
    }
    public virtual StateConfiguration NewForEvent
    {
      get
      {
        // Derived from the adjusted New state and paired with NewForEventForm.
        StateConfiguration state = this.RunAdjustment(this.New);
        state.Command = "NEWFOREVENT";
        state.LayoutCommand = "NEWFOREVENTFORM";
        state.Label = L.TextAndIcon(null, "tw-icon-addnew");
        return state;
      }
    }

    public virtual LayoutConfiguration NewForEventForm
    {
      get
      {
        // Mirrors NewForCalendarForm with the roles swapped. EventID is removed and CalendarID is
        // wrapped in the lookup fieldset.
        var form = this.RunAdjustment(this.NewForm);
        var map = new Galsanex.Common.Lib.ParameterMap("Title", "CalendarTitle");
        form.LayoutCommand = "NEWFOREVENTFORM";
        form.Items.RemoveBy("EventID");
        form.Label.Text = "Add Calendar to Event";
        form.Items.InsertAt(0, B.TemplateField("NewForEventTemplate"));
        form.Items.ReplaceBy(x => x.PropertyName == "CalendarID",
          new FieldSetConfiguration()
          {
            Label = L.TextOnly("Find an existing Calendar or create a new one..."),
            Layout = FieldSetLayout.Horizontal,
            Items = new List<LayoutFieldConfiguration>()
            {
               B.Auto("CalendarID").WithSize(SizeConfiguration.Anchor95)
            }
          });
        // Enter triggers save-and-new, as in the calendar-side add form.
        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");
        form.FocusPropertyName = FirstFocusableField(form.Items);
        return form;
      }
    }

    public virtual ActionConfiguration DeleteForEvent
    {
      get
      {
        // Inherits the delete mask from the Delete override and uses the DELETEFOREVENT command
        // with a "Remove" label.
        ActionConfiguration action = this.RunAdjustment(this.Delete);
        action.Command = "DELETEFOREVENT";
        action.Label.Text = "Remove";
        return action;
      }
    }

    public virtual ViewLinkConfiguration EditForEventForm
    {
      get
      {
        // Opens CalendarView's EDIT command in a window and needs a selected row.
        var link = new ViewLinkConfiguration();
        link.ViewName = typeof(app.CalendarView);
        link.Command = "EDIT";
        link.Label = LabelConfiguration.TextAndIcon("Edit Calendar", "tw-icon-edit");
        link.Launch = LaunchConfiguration.Window;
        link.Selection = SelectionConfiguration.RequiredAndEnableOn();
        return link;
      }
    }

    public virtual ViewLinkConfiguration NewCalendarForEvent
    {
      get
      {
        // Opens CalendarView's NEW command in a window, with only "*" in IgnoreParameters and no
        // selection rule.
        var link = new ViewLinkConfiguration();
        link.ViewName = typeof(app.CalendarView);
        link.Command = "NEW";
        link.Label = LabelConfiguration.TextAndIcon("Create New Calendar", "tw-icon-edit");
        link.Launch = LaunchConfiguration.Window;
        link.IgnoreParameters = new List<String>() { "*" };
        return link;
      }
    }

    public override List<GridColumnConfiguration> GridColumns
    {
      get
      {
        // Pairs each column name with a width. The three ID columns get 0 and the two titles get
        // 120.
        return new FastColumnList() {
          {"CalendarJoinEventID", 0},
          {"CalendarTitle", 120},
          {"CalendarID", 0},
          {"EventTitle", 120},
          {"EventID", 0}
        };
      }
    }

    public override string GridLabelText
    {
      get
      {
        return "Calendar Join Events";
      }
    }

    public override Common.Lib.Linq.SortBy GridInitialSort
    {
      get
      {
        // The default sort is CalendarTitle ascending, which relies on that property being
        // Sortable.
        return new Common.Lib.Linq.SortBy()
        {
          PropertyName = "CalendarTitle",
          Direction = Common.Lib.Linq.SortDirection.Ascending
        };
      }
    }

    public override string EditFormTitle
    {
      get
      {
        return "Edit  Event to Calendar ";
      }
    }

    [TemplateField]
    public string HeaderForEdit
    {
      get
      {
        // Uses EventTitle and CalendarTitle, which is why both are added to
        // EditFormAdditionalDataFields.
        return "<div style='padding: 10px;'>Event :&nbsp;&nbsp;<b>{{EventTitle}}</b><br/><br/>Calendar:&nbsp;&nbsp;<b>{{CalendarTitle}}</b></div>";
      }
    }

    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {

        // Starts from OverrideNewFormItems when it is set; otherwise it adjusts NewFormFields,
        // which yields the two ID fields.
        var fields = this.OverrideNewFormItems ?? base.AdjustNewFormItems(this.NewFormFields);
        // Both inserts use index 0, so the header inserted next ends up first and this button row
        // second. Each button auto-selects the first record.
        fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
          new List<LayoutFieldConfiguration>() {
            B.Button("EditForEventForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
            B.Button("EditForCalendarForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
          }));
        fields.InsertAt(0, B.TemplateField("HeaderForEdit"));
        // The ID fields are removed, so the linked calendar and event are shown in the header
        // rather than as editable pickers.
        fields.RemoveBy("EventID");
        fields.RemoveBy("CalendarID");
        // The modifiable fieldset keyed on CalendarJoinEventID is appended after all other fields.
        fields.Add(GetModifiableFieldset("CalendarJoinEventID"));

        return fields;
      }
    }

    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        // Starts from the single-entry NewFormAdditionalDataFields. The Contains checks add each
        // of the six names only if absent, giving seven entries: the ID, then Created, CreatedBy,
        // Modified, ModifiedBy, CalendarTitle and EventTitle.
        var existing = this.NewFormAdditionalDataFields;
        var list = existing.ToList();
        if (!list.Contains("Created")) list.Add("Created");
        if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
        if (!list.Contains("Modified")) list.Add("Modified");
        if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
        if (!list.Contains("CalendarTitle")) list.Add("CalendarTitle");
        if (!list.Contains("EventTitle")) list.Add("EventTitle");
        existing = list.ToArray();
        return existing;
      }
    }

    public override string NewFormTitle
    {
      get
      {
        return "Add  Event to Calendar ";
      }
    }

    public override List<LayoutFieldConfiguration> NewFormFields
    {
      get
      {
        // The new form offers only the two foreign keys. The key, audit fields and titles are not
        // shown here.
        return new List<LayoutFieldConfiguration> {
          B.Auto("CalendarID"),
          B.Auto("EventID")
        };
      }
    }

    public override string[] NewFormAdditionalDataFields
    {
      get
      {
        // Keeps the key in the form's data even though it has no visible field.
        return new string[] {
          "CalendarJoinEventID"          
        };
      }
    }

    public override LabelConfiguration DeleteLabel
    {
      get
      {
        // Relabels deletion as "Remove" with a remove icon, since a row is a link between a
        // calendar and an event.
        return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
      }
    }

    public override ActionConfiguration Delete
    {
      get
      {
        // Takes the base Delete and adds a "Removing..." mask. DeleteForCalendar and
        // DeleteForEvent build on this property, so they inherit the mask.
        var action = base.Delete;
        action.Mask = "Removing...";
        return action;
      }
    }

  }
}
