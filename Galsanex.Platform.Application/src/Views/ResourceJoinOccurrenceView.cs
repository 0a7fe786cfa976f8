/*
 * Configures the admin screens for the link records that join a resource to an occurrence. It has
 * a plain grid, new and edit forms, plus two mirrored sets of states, layouts and actions: the
 * ForResource set is used from a resource and the ForOccurrence set from an occurrence. Each set
 * starts from a base configuration through RunAdjustment, then renames commands, layout commands,
 * toolbar entries and context-menu entries. Those renames are string property names, so they must
 * match the property names declared here. A separate checklist flow, made of ChangeForOccurrence,
 * ChangeForOccurrenceForm, IncludeResources and UpdateForOccurrence, lets a user tick resources
 * for one occurrence and reconcile them all in one action.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Lib.Validation;

    /// <summary>
    /// The generic arguments tie the view to the ResourceJoinOccurrence model types, the
    /// tw_ResourceJoinOccurrence data type and a Guid key, which matches ResourceJoinOccurrenceID.
    /// </summary>
    public class ResourceJoinOccurrenceView :
      CrudViewBaseSimple<ResourceJoinOccurrence, ResourceJoinOccurrence.Full, ResourceJoinOccurrence.App, Data.tw_ResourceJoinOccurrence, Guid>
    {
        /// <summary>
        /// Checklist rows for the occurrence flow. UpdateForOccurrence reads this list back by the
        /// key "IncludeResources", and each item's Include flag decides how that resource is
        /// reconciled.
        /// </summary>
        [DataField]
        public List<Resource.Full> IncludeResources { get; set; }

        /// <summary>
        /// Needs a selection and auto-selects the first row. ResetDirty clears the form's changed
        /// state once the action has run.
        /// </summary>
        public ActionConfiguration UpdateForOccurrence
        {
            get
            {
                var action = new ActionConfiguration
                {
                    Command = "UPDATEFOROCCURRENCES",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Update changes", "tw-icon-save"),
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The result starts as success. Exceptions thrown by Reconcile change only
                        // its Message, not its outcome.
                        var result = ValidationResultCollection.Success;
                        var resources = p.GetValueOr<List<Resource.Full>>("IncludeResources", null);
                        var occurrenceID = p.GetValueOr<Guid?>("OccurrenceID", null);
                        // If either the list or the occurrence id is missing, nothing is
                        // reconciled and a success with no message is returned.
                        if (resources != null && occurrenceID != null)
                        {
                            var sb = new StringBuilder();
                            foreach (var res in resources)
                            {
                                try
                                {
                                    // The third argument is the negation of the checkbox. A ticked
                                    // resource (Include = true) passes false, and an unticked one
                                    // passes true.
                                    var recResult = ResourceJoinOccurrence.App.Reconcile(res.ResourceID, occurrenceID.Value, !res.Include);
                                    // The first unsuccessful reconcile is returned at once. Later
                                    // resources are not processed and any exception messages
                                    // collected so far are dropped, while earlier reconciles have
                                    // already run.
                                    if (!recResult.WasSuccessful) return recResult;
                                }
                                catch (Exception ex)
                                {
                                    // Messages are separated with <br/> because the result message
                                    // is shown as HTML. For example, failures "A" and "B" give
                                    // "A<br/>B<br/>".
                                    sb.AppendFormat("{0}<br/>", ex.Message);
                                }
                            }
                            var errors = sb.ToString();
                            // A non-empty buffer means at least one resource threw.
                            if (!String.IsNullOrEmpty(errors))
                            {
                                result.Message = "Some resources could not be added due to conflicts:<br/>" + errors;
                            }
                            else
                            {
                                result.Message = "Resources were updated successfully.";
                            }
                        }
                        return result;
                    })
                };
                return action;
            }
        }

        /// <summary>
        /// Mutates and returns the same state instance. Only its method changes, to the App type's
        /// GetEditShape, which is resolved by name.
        /// </summary>
        public StateConfiguration ChangeForOccurrence(StateConfiguration state)
        {
            state.Method = MethodConfiguration.MethodInvoke(typeof(ResourceJoinOccurrence.App), "GetEditShape");
            return state;
        }

        /// <summary>
        /// Mutates the given layout in place. Adding IncludeResources to DataFields sends the
        /// checklist with the form, so it can come back in the action parameters.
        /// </summary>
        public LayoutConfiguration ChangeForOccurrenceForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("IncludeResources");
            // The bottom toolbar is removed, and the top toolbar is replaced so the only command
            // is the UpdateForOccurrence action, referenced by its property name.
            layout.BottomToolbar = null;
            layout.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("UpdateForOccurrence")
            };
            // Replaces all existing items. The inline list repeats one checkbox per
            // IncludeResources entry, bound to Include and labelled with that entry's Title.
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField("Manage Resources for this occurrence"+
                    "<br /><br />"+
                    "<span class='green' style='font-weight: bold; '>Instructions: </span>" +
                    "<span style=''>" +
                        "Check the boxes next to each resource below you wish to add this event occurrence, then click \"Update Changes\" to save your selection." +
                        "<br /> <br />"),
                new InlineListConfiguration
                {
                    PropertyName = "IncludeResources",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.CheckBox("Include").WithLabel(LabelConfiguration.TextOnly("{{Title}}"))
                    }
                }

            };
            return layout;
        }

        /// <summary>
        /// Key of the link row. A new Guid is generated for new records, and the field is hidden
        /// and disabled so users never edit it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Resource Join Occurrence")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ResourceJoinOccurrenceID { get; set; }

        /// <summary>
        /// Chosen from a remotely loaded resource picklist. The ForeignKey attribute maps the
        /// resource's Title into ResourceTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Resource.ResourcePickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(Resource), "Title", "ResourceTitle", "Resource")]
        [IsRequired]
        [NiceName("Resource")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ResourceID { get; set; }

        /// <summary>
        /// Display text for ResourceID. It is the default grid sort column and the column dropped
        /// from the resource-side grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Resource")]
        public string ResourceTitle { get; set; }

        /// <summary>
        /// Mirrors ResourceID for the occurrence side, filling OccurrenceTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Occurrence.OccurrencePickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
        [IsRequired]
        [NiceName("Occurrence")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid OccurrenceID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Occurrence")]
        public string OccurrenceTitle { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on new records and are shown disabled.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Grid state opened from a resource. Rows come from the App type's GetByResourceID and are
        /// matched on ResourceID.
        /// </summary>
        public virtual StateConfiguration ForResource
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORRESOURCE";
                state.LayoutCommand = "FORRESOURCEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ResourceJoinOccurrence.App), "GetByResourceID");
                state.OperatingOnTypeMatchPropertyName = "ResourceID";
                var types = state.OperatingOnTypes ?? new List<Type>();
                // The Contains checks keep each type from being added twice.
                if (!types.Contains(typeof(Occurrence))) types.Add(typeof(Occurrence));
                if (!types.Contains(typeof(Resource))) types.Add(typeof(Resource));
                return state;
            }
        }

        /// <summary>
        /// Resource-side grid layout. It applies every rename needed for this context so the
        /// toolbar and context menu point at the ForResource members.
        /// </summary>
        public virtual LayoutConfiguration ForResourceForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORRESOURCEFORM";
                // Changes every grid in the layout. The ResourceTitle column is dropped because
                // each row belongs to the same resource, Delete becomes DeleteForResource, and a
                // double-click opens the linked occurrence.
                layout.Items.ChangeBy(@field => @field is GridConfiguration, @field =>
                {
                    var grid = @field as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ResourceTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForResource";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForResourceForm";
                    // The new entry goes right after Edit. Retitling Edit below changes only its
                    // Title, so matching on PropertyName "Edit" still works.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForResourceForm",
                        Title = "Edit Occurrence"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Occurrence";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForResource");
                // The grid sort is adjusted only when the layout has no initial sort of its own.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForResourceForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForResource");
                layout.Label = LabelConfiguration.TextOnly("Using this Resource");
                // The bottom toolbar may be null, so it is checked before the Tree entry is
                // removed.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header for adding from a resource. The {{#with __view}} block reads Title from the
        /// __view context rather than from the new record.
        /// </summary>
        [TemplateField]
        public string NewForResourceTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Occurrence to Resource <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// New-record state for the resource side. It uses an icon-only label and points at
        /// NEWFORRESOURCEFORM.
        /// </summary>
        public virtual StateConfiguration NewForResource
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORRESOURCE";
                state.LayoutCommand = "NEWFORRESOURCEFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// The resource field is removed, so the form asks only for the occurrence. The header
        /// template goes first and the occurrence picker is wrapped in a 95%-anchored fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForResourceForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORRESOURCEFORM";
                layout.Items.RemoveBy("ResourceID");
                layout.Label.Text = "Add Occurrence to Resource";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForResourceTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "OccurrenceID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Occurrence or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("OccurrenceID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // Swaps the save-and-continue button for save-and-new and binds Enter to it, so
                // several links can be added in a row.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Built from this class's Delete override, not the base Delete, and then given its own
        /// command and label.
        /// </summary>
        public virtual ActionConfiguration DeleteForResource
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORRESOURCE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Opens OccurrenceView in EDIT mode in a separate window. A selected row is required.
        /// </summary>
        public virtual ViewLinkConfiguration EditForResourceForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(OccurrenceView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Occurrence", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens OccurrenceView in NEW mode in a window and lists "*" in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewOccurrenceForResource
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(OccurrenceView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Occurrence", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }

        /// <summary>
        /// Occurrence-side mirror of ForResource. Rows come from GetByOccurrenceID and are matched
        /// on OccurrenceID.
        /// </summary>
        public virtual StateConfiguration ForOccurrence
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FOROCCURRENCE";
                state.LayoutCommand = "FOROCCURRENCEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ResourceJoinOccurrence.App), "GetByOccurrenceID");
                state.OperatingOnTypeMatchPropertyName = "OccurrenceID";
                var types = state.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Occurrence))) types.Add(typeof(Occurrence));
                if (!types.Contains(typeof(Resource))) types.Add(typeof(Resource));
                return state;
            }
        }

        /// <summary>
        /// Occurrence-side mirror of ForResourceForm. It drops OccurrenceTitle and routes Delete
        /// and double-click to the ForOccurrence members.
        /// </summary>
        public virtual LayoutConfiguration ForOccurrenceForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FOROCCURRENCEFORM";
                layout.Items.ChangeBy(@field => @field is GridConfiguration, @field =>
                {
                    var grid = @field as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("OccurrenceTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForOccurrence";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForOccurrenceForm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForOccurrenceForm",
                        Title = "Edit Occurrence"
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Occurrence";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForOccurrence");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForOccurrenceForm"));
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForOccurrence");
                layout.Label = LabelConfiguration.TextOnly("Belongs to Resources");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header for adding from an occurrence. It takes Title from the __view context, like
        /// NewForResourceTemplate.
        /// </summary>
        [TemplateField]
        public string NewForOccurrenceTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Occurrence <b>{{#with __view}}{{Title}}{{/with}}</b> to Resource</div>";
            }
        }

        /// <summary>
        /// New-record state for the occurrence side, pointing at NEWFOROCCURRENCEFORM.
        /// </summary>
        public virtual StateConfiguration NewForOccurrence
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFOROCCURRENCE";
                state.LayoutCommand = "NEWFOROCCURRENCEFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Removes the occurrence field and wraps the resource picker in a fieldset. Apart from
        /// that it has the same structure and toolbar changes as NewForResourceForm.
        /// </summary>
        public virtual LayoutConfiguration NewForOccurrenceForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFOROCCURRENCEFORM";
                layout.Items.RemoveBy("OccurrenceID");
                layout.Label.Text = "Add Resource to Occurrence";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOccurrenceTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "ResourceID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Resource or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ResourceID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Same derivation as DeleteForResource, using the DELETEFOROCCURRENCE command.
        /// </summary>
        public virtual ActionConfiguration DeleteForOccurrence
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFOROCCURRENCE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Opens ResourceView in EDIT mode in a window for the selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForOccurrenceForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ResourceView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Resource", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens ResourceView in NEW mode in a window and lists "*" in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewResourceForOccurrence
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(ResourceView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Resource", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string> { "*" }
                };
            }
        }

        /// <summary>
        /// The id columns are kept in the column set with zero width. Only the two title columns
        /// get a visible 120 width.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("ResourceJoinOccurrenceID", 0);
                columns.Add("ResourceTitle", 120);
                columns.Add("ResourceID", 0);
                columns.Add("OccurrenceTitle", 120);
                columns.Add("OccurrenceID", 0);
                return (List<GridColumnConfiguration>)columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Resource Join Occurrences"; }
        }

        /// <summary>
        /// Default grid order is by resource title, A to Z.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "ResourceTitle", Direction = SortDirection.Ascending }; }
        }

        public override string EditFormTitle
        {
            get { return "Edit  Occurrence to Resource "; }
        }

        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Occurrence :&nbsp;&nbsp;<b>{{OccurrenceTitle}}</b><br/><br/>Resource:&nbsp;&nbsp;<b>{{ResourceTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
        /// NewFormFields. Both inserts use index 0, so the final order is the header template, then
        /// the two edit buttons, then the remaining fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForOccurrenceForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    FieldConfiguration.Button("EditForResourceForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                }));
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // Both foreign keys are removed, so a saved link cannot be repointed in the edit
                // form. Only their titles show, through HeaderForEdit.
                fields.RemoveBy("OccurrenceID");
                fields.RemoveBy("ResourceID");
                // The modifiable fieldset is appended last, keyed on the record id.
                fields.Add(GetModifiableFieldset("ResourceJoinOccurrenceID"));
                return fields;
            }
        }

        /// <summary>
        /// Extends the new-form data fields with the audit and title fields, skipping any already
        /// listed. With the default NewFormAdditionalDataFields the result has seven entries, with
        /// the id first.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var dataFields = NewFormAdditionalDataFields.ToList();
                if (!dataFields.Contains("Created")) dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
                if (!dataFields.Contains("ResourceTitle")) dataFields.Add("ResourceTitle");
                if (!dataFields.Contains("OccurrenceTitle")) dataFields.Add("OccurrenceTitle");
                return dataFields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get { return "Add  Occurrence to Resource "; }
        }

        /// <summary>
        /// Returns a fresh list on every get. This matters because EditFormFields inserts into and
        /// removes from the list it receives.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ResourceID"),
                    FieldConfiguration.Auto("OccurrenceID")
                };
            }
        }

        /// <summary>
        /// The id travels with the new form even though it has no visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new[] { "ResourceJoinOccurrenceID" }; }
        }

        /// <summary>
        /// Labels delete as "Remove" throughout, matching the Remove titles set on the context
        /// menus.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); }
        }

        /// <summary>
        /// Adds a "Removing..." mask to the base delete action. DeleteForResource and
        /// DeleteForOccurrence are built from this.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var action = base.Delete;
                action.Mask = "Removing...";
                return action;
            }
        }
    }
}
