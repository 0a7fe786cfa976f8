using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using FastHorizontal = Galsanex.Common.Admin.Views.Fast.Horizontal;
using HorizontalFields = Galsanex.Common.Admin.Views.Fast.Fields.Horizontal;

namespace Galsanex.Platform.Application.Views
{
public class ResourceJoinEventView : CrudViewBaseSimple<ResourceJoinEvent, ResourceJoinEvent.Full, ResourceJoinEvent.App, tw_ResourceJoinEvent, Guid>
{
/// <summary>
/// One entry per occurrence, edited through the Include checkboxes on the edit form. On save, each
/// Include value decides what is passed to Reconcile for that occurrence.
/// </summary>
[DataField]
public List<Occurrence.Full> IncludeOccurrences { get; set; }

/// <summary>
/// Action behind the button on the edit form. It auto-selects the first row, resets the dirty flag
/// and closes the form after the call.
/// </summary>
public ActionConfiguration AddAllFuture { get { ActionConfiguration a = new ActionConfiguration();
/// <title>Add all unchecked future occurrences</title>
/// <category>Resource Join Events</category>
/// <image>button.addallfuture.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Add all unchecked future occurrences</span> button is used to add resources
/// to all <code>Event</code> occurrences that have not already
/// been checked.</p>
/// 
/// </description>
a.Command = "ADDALLFUTURE";
a.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
a.Label = LabelConfiguration.TextAndIcon("Add resource to all unchecked future occurrences", "tw-icon-addtobatch");
a.Method = MethodConfiguration.MethodInvoke(typeof(ResourceJoinEvent.App), "AddResourceToAllFutureOccurrences");
a.ResetDirty = true;
a.Close = true;
return a; } }
/// <summary>
/// The column is 20 wide and titled "Manage Reservations", matching the instructions in the note
/// added by AdjustGridForm.
/// </summary>
public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns) { return Columns.AddTo(GridColumnConfiguration.Simple("Edit", 20, "Manage Reservations")); }
/// <summary>
/// The note is inserted at index 0 so it appears above the grid. It explains that listing a
/// resource only makes it available, and that removing it does not cancel reservations.
/// </summary>
public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout) { layout.TopToolbar.ChangeBy("Edit", x => x.WithLabel(LabelConfiguration.TextAndIcon("Manage Reservations for Selected Resource", "tw-icon-wrench"))); layout.Items.InsertAt(0, FieldConfiguration.TemplateField("<p class='tw-assessment-note alert alert-info'><span class='text-danger'>Important:</span> Resources listed below are NOT automatically reserved for any dates (i.e., occurrences) for this event. Rather, listing a resource below merely makes the resource <strong><em>available</em></strong> to be reserved for one or more dates (i.e., occurrences) for this event. To reserve a resource for a specific day or days, you must first make the resource <em>available</em> by listing it below, then either (A) select the resource below and click on the \"Manage Reservations for Selected Resource\" button above or (B) click the \"Edit\" link in the \"Manage Reservations\" column to the right of the resource listing below.<br /><br />Also, <strong>removing</strong> a resource from the list below will NOT cancel any existing reservations of the resource. Removing the resource will merely make in unavailable for any further reservations. To cancel reservations, follow the steps above to manage reservations and remove any existing reservations from there. <strong>Note:</strong> If you remove a resource from the list before canceling its reservations, you must re-add the resource and then follow the steps above to cancel any reservations for that resource.</p>")); layout.CssClass = "tw-resource-reservation-layout-wrapper"; return layout; }
public override MethodConfiguration EditMethodConfiguration { get { return MethodConfiguration.MethodInvoke(typeof(ResourceJoinEvent.App), "GetFull"); } }
public override MethodConfiguration SaveMethodConfiguration {
  get {
    MethodConfiguration save = base.SaveMethodConfiguration;
    // The base save is captured before the lambda is built, so the lambda runs the standard save
    // first and reconciles reservations only after the link record is stored.
    return MethodConfiguration.LambdaMethod(new Func<ParameterDictionary, object>(p => {
      ValidationResultCollection result = save.Invoke(p) as ValidationResultCollection;
      // If the base save fails, return at once so no occurrence is reserved or released for a link
      // that was never stored.
      if (!result.WasSuccessful) return result;
      // Reload the link by its primary key after the save, so ResourceID reflects what was just
      // stored rather than the raw form input.
      ResourceJoinEvent joinEvent = ResourceJoinEvent.App.Get(p.GetValueOr("PrimaryKeyID", Guid.Empty));
      List<Occurrence.Full> occurrences = p.GetValueOr<List<Occurrence.Full>>("IncludeOccurrences", null);
      // No occurrence list in the parameters means nothing to reconcile, so the base save result
      // is returned unchanged.
      if (occurrences == null) return result;
      StringBuilder conflicts = new StringBuilder();
      // Each occurrence gets its own try block, so one occurrence that throws does not stop the
      // rest from being reconciled.
      foreach (Occurrence.Full occurrence in occurrences) {
        try {
          // The third argument is the negation of the Include checkbox, so a checked occurrence
          // passes false and an unchecked one passes true.
          ValidationResultCollection reconciled = ResourceJoinOccurrence.App.Reconcile(joinEvent.ResourceID, occurrence.OccurrenceID, !occurrence.Include);
          if (!reconciled.WasSuccessful) {
            // Messages from unsuccessful reconciles are appended to the save result one per line,
            // but they are overwritten below if any occurrence threw.
            foreach (ValidationResult issue in reconciled.ExceptionsWarningsAndFatals) result.Message += string.Format("{0}<br/>", issue.Message);
          }
        } catch (Exception ex) {
          // Thrown messages are collected separately and reported under the conflicts heading, not
          // as validation results.
          conflicts.AppendFormat("{0}<br/>", ex.Message);
        }
      }
      string conflictText = conflicts.ToString();
      // Conflict text replaces the whole message, including any reconcile messages added above.
      // The success text is used only when nothing else was reported.
      if (!string.IsNullOrEmpty(conflictText)) result.Message = "Some resources could not be added to some occurrences due to conflicts:<br/>" + conflictText;
      else if (string.IsNullOrEmpty(result.Message)) result.Message = "Resources were updated successfully.";
      return result;
    }));
  }
}
/// <summary>
/// IncludeOccurrences must be listed as a data field so the checkbox list is posted back and the
/// save lambda can read it from the parameters. The items list is replaced outright, so none of the
/// base edit fields appear on this form.
/// </summary>
public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout) { layout.DataFields.Add("IncludeOccurrences"); layout.Items = new List<LayoutFieldConfiguration>(){
new FastHorizontal(new HorizontalFields() { { FieldConfiguration.TemplateField("Manage <b>Resource: {{ResourceTitle}}</b> for <b>Event: {{EventTitle}}</b><br /><br /><span class='green' style='font-weight: bold; '>Instructions: </span><span style=''>To attach a resource to an event occurrence, first check the boxes next to each occurrence you wish to add the resource to, then hit one of the Save buttons above. To add the resource to all future event occurrences quickly, just click the button below.</span><br /> <br />"), 6 } }),
new FastHorizontal(new HorizontalFields() { { FieldConfiguration.Button("AddAllFuture").WithWrapperCssClass("tw-add-all-future-button"), 6 } }),
new FieldSetConfiguration(){ Label = LabelConfiguration.TextOnly("Future Occurrences for {{EventTitle}}"), Items = new List<LayoutFieldConfiguration>(){new InlineListConfiguration(){ PropertyName = "IncludeOccurrences", Items = new List<LayoutFieldConfiguration>(){ FieldConfiguration.CheckBox("Include").WithLabel(LabelConfiguration.TextOnly("{{Title}}"))}}}}}; return layout; }
/// <summary>
/// The null check leaves layouts without a grid unchanged. Where a grid exists, double-click opens
/// the reservation editor.
/// </summary>
public LayoutConfiguration ChangeForEventForm(LayoutConfiguration layout) { GridConfiguration grid = layout.Items.GetFirstGrid(); if (grid != null) grid.DoubleClickPropertyName = "Edit"; return layout; }

[PrimaryKey]
[NewValue(NewValue.SpecialValue.NewGuid)]
[IsRequired]
[NiceName("Resource Join Event")]
[Sortable]
[DataField]
[DoNotEncode]
[Hidden]
[Disabled] public virtual System.Guid ResourceJoinEventID {get; set;}
/// <summary>
/// The picklist is in view mode, and the finder opens ResourceView.
/// </summary>
[PicklistField(PicklistName = typeof(ResourcesNotInEventPickList), Mode = PicklistMode.View, FinderType = typeof(ResourceView))]
[ForeignKey(typeof(Resource), "Title", "ResourceTitle", "Resource")]
[IsRequired]
[NiceName("Resource")]
[Sortable]
[DataField]
[DoNotEncode] public virtual System.Guid ResourceID {get; set;}
[DataField]
[Sortable]
[Searchable]
[NiceName("Resource")]
 public string ResourceTitle {get; set;}
[PicklistField(PicklistName = typeof(Event.EventPickList), Mode = PicklistMode.View)]
[ForeignKey(typeof(Event), "Title", "EventTitle", "Event")]
[IsRequired]
[NiceName("Event")]
[Sortable]
[DataField]
[DoNotEncode] public virtual System.Guid EventID {get; set;}
[DataField]
[Sortable]
[Searchable]
[NiceName("Event")]
 public string EventTitle {get; set;}
/// <summary>
/// A new record is stamped with the current time.
/// </summary>
[IsRequired]
[NiceName("Created")]
[Sortable]
[DataField]
[DoNotEncode]
[Disabled]
[NewValue(NewValue.SpecialValue.Now)] public virtual System.DateTime Created {get; set;}
[NiceName("Created By")]
[Sortable]
[DataField]
[DoNotEncode]
[Disabled] public virtual System.Guid? CreatedBy {get; set;}
/// <summary>
/// A new record is stamped with the current time.
/// </summary>
[IsRequired]
[NiceName("Modified")]
[Sortable]
[DataField]
[DoNotEncode]
[Disabled]
[NewValue(NewValue.SpecialValue.Now)] public virtual System.DateTime Modified {get; set;}
[NiceName("Modified By")]
[Sortable]
[DataField]
[DoNotEncode]
[Disabled] public virtual System.Guid? ModifiedBy {get; set;}

public virtual StateConfiguration ForResource {
  get {StateConfiguration a=RunAdjustment(Grid
);
a.Command = "FORRESOURCE";
// This must match the LayoutCommand set in ForResourceForm so the state and its layout pair up.
a.LayoutCommand = "FORRESOURCEFORM";
a.Method = MethodConfiguration.MethodInvoke(typeof(ResourceJoinEvent.App), "GetByResourceID");
a.OperatingOnTypeMatchPropertyName = "ResourceID";
List<Type> OperatingOnTypes = a.OperatingOnTypes ?? new List<Type>();
if (!OperatingOnTypes.Contains(typeof(Event))) OperatingOnTypes.Add(typeof(Event));
if (!OperatingOnTypes.Contains(typeof(Resource))) OperatingOnTypes.Add(typeof(Resource));
return a;} 
}

public virtual LayoutConfiguration ForResourceForm {
  get {LayoutConfiguration a=RunAdjustment(GridForm
);
a.LayoutCommand = "FORRESOURCEFORM";
// The grid is embedded under a resource, so the ResourceTitle column is dropped. The context-menu
// Delete is rerouted to DeleteForResource, and double-click opens the linked event. InsertAfter
// still finds "Edit" because the later ChangeBy only changes its title.
a.Items.ChangeBy(x => x is GridConfiguration, item => { var grid = item as GridConfiguration; grid.ColumnSetup.RemoveBy("ResourceTitle"); grid.ContextMenu.ChangeBy(y => y.PropertyName == "Delete", y => { y.PropertyName = "DeleteForResource"; y.Title = "Remove"; return y; }); grid.DoubleClickPropertyName = "EditForResourceForm"; grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForResourceForm", Title = "Edit Event" }); grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Event"; return x; }); return grid; });
a.TopToolbar.ChangePropertyName("New", "NewForResource");
// The default sort is applied only when the adjusted layout has none, so an existing sort is kept.
if (a.InitialSort == null) AdjustGridSort(a);
a.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForResourceForm"));
a.TopToolbar.ChangePropertyName("Delete", "DeleteForResource");
a.Label = LabelConfiguration.TextOnly("Using this Resource");
if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree"); a.FocusPropertyName = FirstFocusableField(a.Items); return a;} 
}

[TemplateField]
public string NewForResourceTemplate { get { return "<div class='tw-info-header'>Add Event to Resource <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } } 

public virtual StateConfiguration NewForResource {
  get {StateConfiguration a=RunAdjustment(New
);
/// <title>Add event to resource form</title>
/// <category>Resource Join Events</category>
/// <image>iframe.addeventtoresource.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Add Event to Resource Form</span> is used to create a new <code>Resource Join Event</code>
/// to attach an <code>Event</code> to a <code>Resource</code>.</p>
/// 
/// </description>
a.Command = "NEWFORRESOURCE";
a.LayoutCommand = "NEWFORRESOURCEFORM";
a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
return a;} 
}

public virtual LayoutConfiguration NewForResourceForm {
  get {LayoutConfiguration a=RunAdjustment(NewForm
);
ParameterMap pmPredictions=new ParameterMap(
"Title" , "EventTitle" );
/// <title>Add event to resource form</title>
/// <category>Resource Join Events</category>
/// <image>iframe.addeventtoresource.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Add Event to Resource Form</span> is used to create a new <code>Resource Join Event</code>
/// to attach an <code>Event</code> to a <code>Resource</code>.</p>
/// 
/// </description>
a.LayoutCommand = "NEWFORRESOURCEFORM";
// Only EventID is chosen on this form, because ResourceID is removed from the fields.
a.Items.RemoveBy("ResourceID");
a.Label.Text = "Add Event to Resource";
a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForResourceTemplate"));
a.Items.ReplaceBy(x => x.PropertyName == "EventID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Event or create a new one..."), Layout = FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("EventID").WithSize(SizeConfiguration.Anchor95) }});
// Enter triggers SaveNewAndNew, so several links can be added in a row without leaving the form.
a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
a.TopToolbar.SetEnter("SaveNewAndNew");
a.FocusPropertyName = FirstFocusableField(a.Items);
return a;} 
}

public virtual ActionConfiguration DeleteForResource {
  // Starts from the Delete action and changes only the command and label text.
  get {ActionConfiguration a=RunAdjustment(Delete
);
/// <title>Remove resource from event</title>
/// <category>Resource Join Events</category>
/// <image>button.removeresource.png</image>
/// <description>
/// 
/// <p>When aggregating from the <code>Event</code> editing perspective,
/// the <span class="emphasis">Remove</span> button is used to
/// "remove" a <code>Resource</code> from an <code>Event</code>.</p>
/// 
/// </description>
a.Command = "DELETEFORRESOURCE";
a.Label.Text = "Remove";
return a;} 
}

/// <summary>
/// The names cross over here: this link is used on the resource-side grid and opens EventView,
/// while EditForEventForm is used on the event-side grid and opens ResourceView.
/// </summary>
public virtual ViewLinkConfiguration EditForResourceForm {
  get {ViewLinkConfiguration a=new ViewLinkConfiguration();
/// <title>Edit event button</title>
/// <category>Resource Join Events</category>
/// <image>button.editevent.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Edit Event</span> button is embedded in other forms to allow the user
/// to edit an <code>Event</code>. This is often used in the context of
/// creating a <code>Resource Join Event</code> when an
/// <code>Event</code> is aggregated from the other direction. For example,
/// if a parent editing form is showing <code>Event</code> records
/// (through a <code>Resource Join Event</code> table) rather than
/// this one showing <code>Resource Join Event</code> records (through
/// that same table).</p>
/// 
/// </description>
a.ViewName=typeof(EventView
);
a.Command="EDIT";
a.Label=LabelConfiguration.TextAndIcon("Edit Event", "tw-icon-edit");
a.Launch=LaunchConfiguration.Window;
a.Selection=SelectionConfiguration.RequiredAndEnableOn();
return a;} 
}

public virtual ViewLinkConfiguration NewEventForResource
{
  get { ViewLinkConfiguration a = new ViewLinkConfiguration();
/// <title>Create new event button</title>
/// <category>Resource Join Events</category>
/// <image>button.createnewevent.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Create New Event</span> button is embedded in other forms to allow the user
/// to navigate to the <code>Event</code> location to create a new record. This is 
/// often used in the context of creating a <code>Resource Join Event</code> when 
/// an <code>Event</code> is aggregated from <code>this</code> editing perspective. This 
/// button is not applicable when <code>Resource Join Event</code> is aggregated from 
/// other perspectives to edit the parent.</p>
/// 
/// </description>
a.ViewName = typeof(EventView);
a.Command = "NEW";
a.Label = LabelConfiguration.TextAndIcon("Create New Event", "tw-icon-edit");
a.Launch = LaunchConfiguration.Window;
// "*" makes the new EventView window ignore every parameter from this view, so it opens as a blank
// new record.
a.IgnoreParameters = new List<string> { "*" };
return a; }
}

public virtual StateConfiguration ForEvent {
  get {StateConfiguration a=RunAdjustment(Grid
);
a.Command = "FOREVENT";
// This must match the LayoutCommand set in ForEventForm.
a.LayoutCommand = "FOREVENTFORM";
a.Method = MethodConfiguration.MethodInvoke(typeof(ResourceJoinEvent.App), "GetByEventID");
a.OperatingOnTypeMatchPropertyName = "EventID";
List<Type> OperatingOnTypes = a.OperatingOnTypes ?? new List<Type>();
if (!OperatingOnTypes.Contains(typeof(Event))) OperatingOnTypes.Add(typeof(Event));
if (!OperatingOnTypes.Contains(typeof(Resource))) OperatingOnTypes.Add(typeof(Resource));
return a;} 
}

public virtual LayoutConfiguration ForEventForm {
  get {LayoutConfiguration a=RunAdjustment(GridForm
);
a.LayoutCommand = "FOREVENTFORM";
// Mirror of ForResourceForm with the roles swapped: EventTitle is dropped, Delete goes to
// DeleteForEvent, and double-click opens the linked resource.
a.Items.ChangeBy(x => x is GridConfiguration, item => { var grid = item as GridConfiguration; grid.ColumnSetup.RemoveBy("EventTitle"); grid.ContextMenu.ChangeBy(y => y.PropertyName == "Delete", y => { y.PropertyName = "DeleteForEvent"; y.Title = "Remove"; return y; }); grid.DoubleClickPropertyName = "EditForEventForm"; grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForEventForm", Title = "Edit Resource" }); grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Event"; return x; }); return grid; });
a.TopToolbar.ChangePropertyName("New", "NewForEvent");
if (a.InitialSort == null) AdjustGridSort(a);
a.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForEventForm"));
a.TopToolbar.ChangePropertyName("Delete", "DeleteForEvent");
a.Label = LabelConfiguration.TextOnly("Belongs to Resources");
if (a.BottomToolbar != null) a.BottomToolbar.RemoveBy("Tree"); a.FocusPropertyName = FirstFocusableField(a.Items); return a;} 
}

[TemplateField]
public string NewForEventTemplate { get { return "<div class='tw-info-header'>Add Event <b>{{#with __view}}{{Title}}{{/with}}</b> to Resource</div>"; } } 

public virtual StateConfiguration NewForEvent {
  get {StateConfiguration a=RunAdjustment(New
);
/// <title>Add resource to event form</title>
/// <category>Resource Join Events</category>
/// <image>iframe.addresourcetoevent.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Add Resource to Event Form</span> is used to create a new <code>Resource Join Event</code>
/// to attach a <code>Resource</code> to an <code>Event</code>.</p>
/// 
/// </description>
a.Command = "NEWFOREVENT";
a.LayoutCommand = "NEWFOREVENTFORM";
a.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
return a;} 
}

public virtual LayoutConfiguration NewForEventForm {
  get {LayoutConfiguration a=RunAdjustment(NewForm
);
ParameterMap pmPredictions=new ParameterMap(
"Title" , "ResourceTitle" );
/// <title>Add resource to event form</title>
/// <category>Resource Join Events</category>
/// <image>iframe.addresourcetoevent.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Add Resource to Event Form</span> is used to create a new <code>Resource Join Event</code>
/// to attach a <code>Resource</code> to an <code>Event</code>.</p>
/// 
/// </description>
a.LayoutCommand = "NEWFOREVENTFORM";
// Only ResourceID is chosen on this form, because EventID is removed from the fields.
a.Items.RemoveBy("EventID");
a.Label.Text = "Add Resource to Event";
a.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForEventTemplate"));
a.Items.ReplaceBy(x => x.PropertyName == "ResourceID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Resource or create a new one..."), Layout = FieldSetLayout.Horizontal, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("ResourceID").WithSize(SizeConfiguration.Anchor95) }});
a.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
a.TopToolbar.SetEnter("SaveNewAndNew");
a.FocusPropertyName = FirstFocusableField(a.Items);
return a;} 
}

public virtual ActionConfiguration DeleteForEvent {
  // Starts from the Delete action and changes only the command and label text.
  get {ActionConfiguration a=RunAdjustment(Delete
);
/// <title>Remove event from resource</title>
/// <category>Resource Join Events</category>
/// <image>button.removeevent.png</image>
/// <description>
/// 
/// <p>When aggregating from the <code>Resource</code> editing perspective,
/// the <span class="emphasis">Remove</span> button is used to
/// "remove" an <code>Event</code> from a <code>Resource</code>.</p>
/// 
/// </description>
a.Command = "DELETEFOREVENT";
a.Label.Text = "Remove";
return a;} 
}

public virtual ViewLinkConfiguration EditForEventForm {
  get {ViewLinkConfiguration a=new ViewLinkConfiguration();
/// <title>Edit resource button</title>
/// <category>Resource Join Events</category>
/// <image>button.editresource.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Edit Resource</span> button is embedded in other forms to allow the user
/// to edit a <code>Resource</code>. This is often used in the context of
/// creating a <code>Resource Join Event</code> when a
/// <code>Resource</code> is aggregated from the other direction. For example,
/// if a parent editing form is showing <code>Resource</code> records
/// (through a <code>Resource Join Event</code> table) rather than
/// this one showing <code>Resource Join Event</code> records (through
/// that same table).</p>
/// 
/// </description>
a.ViewName=typeof(ResourceView
);
a.Command="EDIT";
a.Label=LabelConfiguration.TextAndIcon("Edit Resource", "tw-icon-edit");
a.Launch=LaunchConfiguration.Window;
a.Selection=SelectionConfiguration.RequiredAndEnableOn();
return a;} 
}

public virtual ViewLinkConfiguration NewResourceForEvent
{
  get { ViewLinkConfiguration a = new ViewLinkConfiguration();
/// <title>Create new resource button</title>
/// <category>Resource Join Events</category>
/// <image>button.createnewresource.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Create New Resource</span> button is embedded in other forms to allow the user
/// to navigate to the <code>Resource</code> location to create a new record. This is 
/// often used in the context of creating a <code>Resource Join Event</code> when 
/// an <code>Resource</code> is aggregated from <code>this</code> editing perspective. This 
/// button is not applicable when <code>Resource Join Event</code> is aggregated from 
/// other perspectives to edit the parent.</p>
/// 
/// </description>
a.ViewName = typeof(ResourceView);
a.Command = "NEW";
a.Label = LabelConfiguration.TextAndIcon("Create New Resource", "tw-icon-edit");
a.Launch = LaunchConfiguration.Window;
// "*" makes the new ResourceView window ignore every parameter from this view.
a.IgnoreParameters = new List<string> { "*" };
return a; }
}

/// <summary>
/// The ID columns have width 0, so they travel with each row without taking visible space.
/// </summary>
public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList
{ { "ResourceJoinEventID", 0 }, { "ResourceTitle", 120 }, { "ResourceID", 0 }, { "EventTitle", 120 }, { "EventID", 0 }}; } }
public override string GridLabelText { get { return "Resource Join Events"; } }
public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort { get { return new Galsanex.Common.Lib.Linq.SortBy() { PropertyName = "ResourceTitle", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending }; } }
public override string EditFormTitle { get { return "Edit " + " Event to Resource "; } }
/// <title>Default state</title>
/// <category>Resource Join Events</category>
/// <image>state.default.png</image>
/// <description>
/// 
/// <p><span class="emphasis">Default State</span> is the state of the <code>Resource Join Event</code>
/// form when you may edit the resource join event.</p>
/// 
/// </description>

[TemplateField]
public string HeaderForEdit { get { return "<div style='padding: 10px;'>Event :&nbsp;&nbsp;<b>{{EventTitle}}</b><br/><br/>Resource:&nbsp;&nbsp;<b>{{ResourceTitle}}</b></div>"; } } 


/// <summary>
/// Both inserts use index 0, so the header ends up first and the button row second. EventID and
/// ResourceID are removed, so an existing link cannot be re-pointed, and the titles are shown
/// read-only in the header instead.
/// </summary>
public override List<LayoutFieldConfiguration> EditFormFields { get { List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields); items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>() { FieldConfiguration.Button("EditForEventForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()), FieldConfiguration.Button("EditForResourceForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())})); items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit")); items.RemoveBy("EventID"); items.RemoveBy("ResourceID"); items.Add(GetModifiableFieldset("ResourceJoinEventID")); return items;} }
/// <summary>
/// Starts from the new-form fields and adds the audit fields and both titles, skipping duplicates.
/// With the default ["ResourceJoinEventID"], this gives 7 names. The titles are needed by the
/// HeaderForEdit template.
/// </summary>
public override string[] EditFormAdditionalDataFields { get { var baseNeeded = NewFormAdditionalDataFields; var addNeeded = new List<string>(baseNeeded); if (!addNeeded.Contains("Created")) addNeeded.Add("Created"); if (!addNeeded.Contains("CreatedBy")) addNeeded.Add("CreatedBy"); if (!addNeeded.Contains("Modified")) addNeeded.Add("Modified"); if (!addNeeded.Contains("ModifiedBy")) addNeeded.Add("ModifiedBy"); if (!addNeeded.Contains("ResourceTitle")) addNeeded.Add("ResourceTitle"); if (!addNeeded.Contains("EventTitle")) addNeeded.Add("EventTitle"); return addNeeded.ToArray(); } }
public override string NewFormTitle { get { return "Add " + " Event to Resource "; } }
/// <title>Add event to resource form</title>
/// <category>Resource Join Events</category>
/// <image>iframe.addeventtoresource.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Add Event to Resource Form</span> is used to create a new <code>Resource Join Event</code>
/// to attach an <code>Event</code> to a <code>Resource</code>.</p>
/// 
/// </description>
public override List<LayoutFieldConfiguration> NewFormFields { get { return new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("ResourceID"),FieldConfiguration.Auto("EventID")}; } }
public override string[] NewFormAdditionalDataFields { get { return new string[] { "ResourceJoinEventID"}; } }
public override LabelConfiguration DeleteLabel { get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); } }
/// <title>Remove resource join event button</title>
/// <category>Resource Join Events</category>
/// <image>button.remove.png</image>
/// <description>
/// 
/// <p>The <span class="emphasis">Remove</span> button is used to delete <code>Resource Join Event</code> records.
/// Often, this form is embedded as a grid inside other editing forms and the
/// <span class="emphasis">Remove</span> button refers to removing the <code>Resource Join Event</code>
/// from the context of that other parent form.</p>
/// 
/// </description>
public override ActionConfiguration Delete { get { ActionConfiguration a = base.Delete; a.Mask = "Removing..."; return a; } }

}}
