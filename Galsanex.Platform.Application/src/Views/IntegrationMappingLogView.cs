/*
 * Defines the admin screens for integration mapping log records: a read-mostly grid and edit form,
 * plus two sets of commands that show the same records scoped to one integration event or to one
 * integration mapping. Each scoped set pairs a StateConfiguration with a LayoutConfiguration by
 * giving the state's LayoutCommand the same string as the layout's; for example, the
 * FORINTEGRATIONEVENT state points at FORINTEGRATIONEVENTFORM. Toolbar entries and context menu
 * items refer to members of this class by name, such as ViewIntegrationMapping or
 * DeleteForIntegrationEvent, so renaming a member also means renaming those strings. The
 * attributed properties describe the stored fields that the grid and the forms draw on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Binds the view to IntegrationMappingLog with its Full and App nested types, the
    /// tw_IntegrationMappingLog type and Guid keys; the Guid matches the type of
    /// IntegrationMappingLogID.
    /// </summary>
    public class IntegrationMappingLogView : CrudViewBaseSimple<IntegrationMappingLog, IntegrationMappingLog.Full,
        IntegrationMappingLog.App, tw_IntegrationMappingLog, Guid>
    {
        /// <summary>
        /// Toolbar link used by the edit form's Action("ViewIntegrationMapping") entry. It runs the
        /// EDIT command of IntegrationMappingView in a window, requires a selection and
        /// auto-selects the first. A new configuration object is built on each read.
        /// </summary>
        public ViewLinkConfiguration ViewIntegrationMapping => new ViewLinkConfiguration
        {
            Command = "EDIT",
            ViewName = typeof(IntegrationMappingView),
            Label = LabelConfiguration.TextAndIcon("View Mapping", "tw-icon-map"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
        };

        /// <summary>
        /// Counterpart of ViewIntegrationMapping for IntegrationEventView, used by the edit form's
        /// Action("ViewIntegrationEvent") entry.
        /// </summary>
        public ViewLinkConfiguration ViewIntegrationEvent => new ViewLinkConfiguration
        {
            Command = "EDIT",
            ViewName = typeof(IntegrationEventView),
            Label = LabelConfiguration.TextAndIcon("View Event", "tw-icon-calendar"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
        };

        /// <summary>
        /// Turns the standard grid into a read-only list. New and Delete are taken off the toolbar,
        /// Edit keeps its command but is labelled View, and rows sort newest Created first.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // these views are informational only, so should not allow user manipulation
            layout.TopToolbar.RemoveBy("New");

            layout.TopToolbar.ChangeBy("Edit", y => y.WithLabel(LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view")));

            layout.TopToolbar.RemoveBy("Delete");

            // Overwrites whatever InitialSort the layout arrived with; GridInitialSort further
            // down names a different column and direction.
            layout.InitialSort = new SortBy {Direction = SortDirection.Descending, PropertyName = "Created"};

            var grid = layout.Items.GetFirstGrid();
            // When the layout has no grid, the toolbar changes above still apply but no context
            // menu is set.
            if (grid != null)
            {
                // Replaces the whole menu rather than editing it, so the only right-click entry
                // triggers Edit under the title View.
                grid.ContextMenu = new List<ContextMenuConfiguration>
                {
                    new ContextMenuConfiguration
                    {
                        PropertyName = "Edit",
                        Title = "View",
                        IconClass = "tw-icon-quick-view"
                    }
                };
            }

            return layout;
        }

        /// <summary>
        /// Makes the edit form an information screen. The standard toolbar is discarded in favour
        /// of two link buttons and Close, and the two Guid key fields are taken out.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("View Integration Mapping Log");
            // The first two Action names must match the ViewIntegrationMapping and
            // ViewIntegrationEvent properties above.
            layout.TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("ViewIntegrationMapping"),
                ToolbarItemConfiguration.Action("ViewIntegrationEvent"),
                ToolbarItemConfiguration.Action("Close")
            };
            layout.IgnoreDirty = true;

            // The title fields for both relationships are still loaded for the edit form through
            // EditFormAdditionalDataFields.
            layout.Items.RemoveBy("IntegrationMappingID");
            layout.Items.RemoveBy("IntegrationEventID");

            // Each of the three text fields gets a template that outputs only its own value; for
            // example, Status is shown through {{Status}}.
            layout.Items.ChangeBy("Action", x => (x as FieldConfiguration).WithTemplate("{{Action}}"));
            layout.Items.ChangeBy("Status", x => (x as FieldConfiguration).WithTemplate("{{Status}}"));
            layout.Items.ChangeBy("Note", x => (x as FieldConfiguration).WithTemplate("{{Note}}"));

            return layout;
        }

        /// <summary>
        /// Primary key. It gets a new Guid on creation and is hidden and disabled on forms. The
        /// grid lists it with a 0 entry, and the edit form builds its modifiable fieldset from it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Integration Mapping Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid IntegrationMappingLogID { get; set; }

        /// <summary>
        /// Foreign key to IntegrationMapping, shown through its picklist as text instead of the
        /// Guid. The ForeignKey attribute names IntegrationCode, which the NewForIntegrationMapping
        /// header template reads from __view.
        /// </summary>
        [IsRequired]
        [NiceName("Integration Mapping")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(IntegrationMapping.IntegrationMappingPickList), Mode = PicklistMode.PrimaryKeyToText)]
        [ForeignKey(typeof(IntegrationMapping), "IntegrationCode", "IntegrationMappingTitle", "Integration Mapping")]
        public virtual Guid IntegrationMappingID { get; set; }

        /// <summary>
        /// Text companion to IntegrationMappingID. It is searchable and is the GridInitialSort
        /// column, and EditFormAdditionalDataFields adds it so that edit forms load it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Integration Mapping")]
        public string IntegrationMappingTitle { get; set; }

        /// <summary>
        /// Foreign key to IntegrationEvent, shown as picklist text. The ForeignKey attribute names
        /// Action, which the NewForIntegrationEvent header template reads from __view.
        /// </summary>
        [IsRequired]
        [NiceName("Integration Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(IntegrationEvent.IntegrationEventPickList), Mode = PicklistMode.PrimaryKeyToText)]
        [ForeignKey(typeof(IntegrationEvent), "Action", "IntegrationEventTitle", "Integration Event")]
        public virtual Guid IntegrationEventID { get; set; }

        /// <summary>
        /// Text companion to IntegrationEventID, also added to the edit form's data fields.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Integration Event")]
        public string IntegrationEventTitle { get; set; }

        /// <summary>
        /// Action and Status both start as empty strings, are required and hold at most 50
        /// characters.
        /// </summary>
        [NewValue("")]
        [IsRequired]
        [NiceName("Action")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public virtual string Action { get; set; }

        [NewValue("")]
        [IsRequired]
        [NiceName("Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public virtual string Status { get; set; }

        /// <summary>
        /// Optional and starts empty, with no length limit declared here; it is edited as a text
        /// area.
        /// </summary>
        [NewValue("")]
        [NiceName("Note")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        public virtual string Note { get; set; }

        /// <summary>
        /// Created and Modified are stamped with the current time on new records and are disabled
        /// on forms. EditFormAdditionalDataFields adds both of them along with their By fields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record may carry no creating user; the same applies to ModifiedBy.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.Now)]
        [Disabled]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #region For IntegrationEvent

        /// <summary>
        /// Grid state for the logs of one integration event. It loads rows through
        /// App.GetByIntegrationEventID and names IntegrationEventID as the property to match. Its
        /// LayoutCommand selects ForIntegrationEventForm.
        /// </summary>
        public virtual StateConfiguration ForIntegrationEvent
        {
            get
            {
                // RunAdjustment is given the standard Grid state, and only the command, method and
                // match fields of the result are replaced.
                var state = RunAdjustment(Grid);
                state.Command = "FORINTEGRATIONEVENT";
                state.LayoutCommand = "FORINTEGRATIONEVENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(IntegrationMappingLog.App), nameof(IntegrationMappingLog.App.GetByIntegrationEventID));
                state.OperatingOnTypeMatchPropertyName = "IntegrationEventID";
                return state;
            }
        }

        /// <summary>
        /// Layout for the event-scoped grid, derived from GridForm and then rewired so that New,
        /// Edit, Delete and double-click reach the ...ForIntegrationEvent members.
        /// </summary>
        public virtual LayoutConfiguration ForIntegrationEventForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORINTEGRATIONEVENTFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // Drops the event title column from this grid; the mapping title column stays.
                    grid.ColumnSetup.RemoveBy("IntegrationEventTitle");

                    // switch to context menu option for removing
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForIntegrationEvent";
                        x.Title = "Remove";
                        return x;
                    });

                    // change double click to edit
                    grid.DoubleClickPropertyName = "EditForIntegrationEvent";

                    // add edit link
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration
                        {
                            PropertyName = "EditForIntegrationEvent",
                            Title = "Edit "
                        });

                    // Runs after the insert, and its predicate matches only the original Edit
                    // item, so the inserted EditForIntegrationEvent entry keeps its own title.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                // change new to reflect effect of relationship
                layout.TopToolbar.ChangePropertyName("New", "NewForIntegrationEvent");

                // need to reinstate this on this substitute early
                if (layout.InitialSort == null) AdjustGridSort(layout);

                // Points the toolbar at the DeleteForIntegrationEvent action below, whose command
                // is DELETEFORINTEGRATIONEVENT and whose label is Remove.
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForIntegrationEvent");
                layout.Label = LabelConfiguration.TextOnly("Integration Mapping Logs");
                // The null-conditional skips this step when the layout has no bottom toolbar.
                layout.BottomToolbar?.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header shown at the top of the event-scoped new form. In the interpolated string each
        /// quadrupled brace becomes a double one, so the output is {{#with
        /// __view}}{{Action}}{{/with}}, which reads Action from __view. The string has no C# holes.
        /// </summary>
        [TemplateField]
        public string NewForIntegrationEventTemplate =>
            $"<div class='tw-info-header'>Add Integration Mapping Log to Integration Event <b>{{{{#with __view}}}}{{{{Action}}}}{{{{/with}}}}</b></div>";

        /// <summary>
        /// New-record state for the event scope. Its LayoutCommand selects
        /// NewForIntegrationEventForm, and its label keeps only the add icon.
        /// </summary>
        public virtual StateConfiguration NewForIntegrationEvent
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORINTEGRATIONEVENT";
                state.LayoutCommand = "NEWFORINTEGRATIONEVENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form for the event scope, built from NewForm.
        /// </summary>
        public virtual LayoutConfiguration NewForIntegrationEventForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("IntegrationMappingLogTitle", "IntegrationMappingLogTitle");
                layout.LayoutCommand = "NEWFORINTEGRATIONEVENTFORM";

                // Takes the event picker off the form.
                layout.Items.RemoveBy("IntegrationEventID");
                layout.Label.Text = "Add Integration Mapping Log to Integration Event";
                // Inserted at position 0 so the header template renders above every field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForIntegrationEventTemplate)));

                // Any item named IntegrationMappingLogID is swapped for a multi-column fieldset
                // that holds the same field at Anchor95 size.
                layout.Items.ReplaceBy(x => x.PropertyName == "IntegrationMappingLogID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Integration Mapping Log or create a new one..."),
                        Layout = FieldSetLayout.MultiColumn,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("IntegrationMappingLogID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // The SaveNewAndContinue button becomes SaveNewAndNew, and the Enter key is bound
                // to it.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the event scope, reached by double-click and by the
        /// EditForIntegrationEvent menu item.
        /// </summary>
        public virtual StateConfiguration EditForIntegrationEvent
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORINTEGRATIONEVENT";
                state.LayoutCommand = "EDITFORINTEGRATIONEVENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForIntegrationEventForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORINTEGRATIONEVENTFORM";
                layout.Items.RemoveBy("IntegrationEventID");
                // This layout uses MarkFirstFocusField, whereas the grid and new layouts assign
                // FocusPropertyName from FirstFocusableField.
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The Delete action reused under the scoped command DELETEFORINTEGRATIONEVENT, which both
        /// the toolbar and the context menu point to; only the label text changes, to Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForIntegrationEvent
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORINTEGRATIONEVENT";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion //For IntegrationEvent

        #region For IntegrationMapping

        /// <summary>
        /// Mirror of the event section for one integration mapping. Every command string, removed
        /// column and removed field swaps Event for Mapping, and rows load through
        /// App.GetByIntegrationMappingID matched on IntegrationMappingID.
        /// </summary>
        public virtual StateConfiguration ForIntegrationMapping
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORINTEGRATIONMAPPING";
                state.LayoutCommand = "FORINTEGRATIONMAPPINGFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(IntegrationMappingLog.App), nameof(IntegrationMappingLog.App.GetByIntegrationMappingID));
                state.OperatingOnTypeMatchPropertyName = "IntegrationMappingID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForIntegrationMappingForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORINTEGRATIONMAPPINGFORM";

                layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    // Drops the mapping title column; the event title column stays.
                    grid.ColumnSetup.RemoveBy("IntegrationMappingTitle");

                    // switch to context menu option for removing
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForIntegrationMapping";
                        x.Title = "Remove";
                        return x;
                    });

                    // change double click to edit
                    grid.DoubleClickPropertyName = "EditForIntegrationMapping";

                    // add edit link
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration
                        {
                            PropertyName = "EditForIntegrationMapping",
                            Title = "Edit "
                        });

                    // Same ordering as in the event grid: only the original Edit entry is
                    // retitled.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                // change new to reflect effect of relationship
                layout.TopToolbar.ChangePropertyName("New", "NewForIntegrationMapping");

                // need to reinstate this on this substitute early
                if (layout.InitialSort == null) AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForIntegrationMapping");
                layout.Label = LabelConfiguration.TextOnly("Integration Mapping Logs");
                layout.BottomToolbar?.RemoveBy("Tree");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Produces {{#with __view}}{{IntegrationCode}}{{/with}}; IntegrationCode is the field
        /// named in the ForeignKey attribute on IntegrationMappingID.
        /// </summary>
        [TemplateField]
        public string NewForIntegrationMappingTemplate =>
            $"<div class='tw-info-header'>Add Integration Mapping Log to Integration Mapping <b>{{{{#with __view}}}}{{{{IntegrationCode}}}}{{{{/with}}}}</b></div>";

        /// <summary>
        /// Its LayoutCommand selects NewForIntegrationMappingForm.
        /// </summary>
        public virtual StateConfiguration NewForIntegrationMapping
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORINTEGRATIONMAPPING";
                state.LayoutCommand = "NEWFORINTEGRATIONMAPPINGFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same steps as NewForIntegrationEventForm, except that IntegrationMappingID is removed
        /// instead of IntegrationEventID.
        /// </summary>
        public virtual LayoutConfiguration NewForIntegrationMappingForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);
                var map = new ParameterMap("IntegrationMappingLogTitle", "IntegrationMappingLogTitle");
                layout.LayoutCommand = "NEWFORINTEGRATIONMAPPINGFORM";

                layout.Items.RemoveBy("IntegrationMappingID");
                layout.Label.Text = "Add Integration Mapping Log to Integration Mapping";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForIntegrationMappingTemplate)));

                layout.Items.ReplaceBy(x => x.PropertyName == "IntegrationMappingLogID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Integration Mapping Log or create a new one..."),
                        Layout = FieldSetLayout.MultiColumn,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("IntegrationMappingLogID").WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Reached by double-click and by the EditForIntegrationMapping menu item in the
        /// mapping-scoped grid.
        /// </summary>
        public virtual StateConfiguration EditForIntegrationMapping
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORINTEGRATIONMAPPING";
                state.LayoutCommand = "EDITFORINTEGRATIONMAPPINGFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form for the mapping scope, with the mapping field removed.
        /// </summary>
        public virtual LayoutConfiguration EditForIntegrationMappingForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORINTEGRATIONMAPPINGFORM";
                layout.Items.RemoveBy("IntegrationMappingID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Scoped delete with the command DELETEFORINTEGRATIONMAPPING and the label Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForIntegrationMapping
        {
            get
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORINTEGRATIONMAPPING";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion //For IntegrationMapping

        /// <summary>
        /// Each entry pairs a property name with a number: the three Guid columns get 0 and the
        /// text columns get 120. Using nameof keeps the entries in step with property renames.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList

        {
            {nameof(IntegrationMappingLogID), 0},
            {nameof(IntegrationMappingTitle), 120},
            {nameof(IntegrationMappingID), 0},
            {nameof(IntegrationEventTitle), 120},
            {nameof(IntegrationEventID), 0},
            {nameof(Action), 120},
            {nameof(Status), 120},
            {nameof(Note), 120}
        };

        public override string GridLabelText => "Integration Mapping Logs";

        /// <summary>
        /// Sorts by IntegrationMappingTitle ascending, while AdjustGridForm assigns Created
        /// descending to the layouts it adjusts.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy
        {
            PropertyName = nameof(IntegrationMappingTitle), Direction = SortDirection.Ascending
        };

        public override string EditFormTitle => "Edit Integration Mapping Log";

        /// <summary>
        /// Edit form fields start from the new form's fields: OverrideNewFormItems when it is
        /// non-null, otherwise NewFormFields after AdjustNewFormItems. A modifiable fieldset keyed
        /// on IntegrationMappingLogID is then appended at the end.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                fields.Add(GetModifiableFieldset(nameof(IntegrationMappingLogID)));

                return fields;
            }
        }

        /// <summary>
        /// Starts from NewFormAdditionalDataFields, which holds only IntegrationMappingLogID, and
        /// appends each audit and title field that is not already present. With that starting list
        /// the result has seven entries: IntegrationMappingLogID, Created, CreatedBy, Modified,
        /// ModifiedBy, IntegrationMappingTitle and IntegrationEventTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                // Copied into a list so it can grow. The Contains checks mean that a name already
                // in the base array is not added a second time.
                var list = fields.ToList();

                //ensures related data is loaded for these cases
                if (! list.Contains(nameof(Created)))
                    list.Add(nameof(Created));
                if (! list.Contains(nameof(CreatedBy)))
                    list.Add(nameof(CreatedBy));
                if (! list.Contains(nameof(Modified)))
                    list.Add(nameof(Modified));
                if (! list.Contains(nameof(ModifiedBy)))
                    list.Add(nameof(ModifiedBy));
                if (! list.Contains(nameof(IntegrationMappingTitle)))
                    list.Add(nameof(IntegrationMappingTitle));
                if (! list.Contains(nameof(IntegrationEventTitle)))
                    list.Add(nameof(IntegrationEventTitle));

                fields = list.ToArray();

                return fields;
            }
        }
            
        public override string NewFormTitle => "Add Integration Mapping Log";

        /// <summary>
        /// Fields entered when a log is created. The primary key is not listed here and is supplied
        /// through NewFormAdditionalDataFields instead.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(IntegrationMappingID)),
            FieldConfiguration.Auto(nameof(IntegrationEventID)),
            FieldConfiguration.Auto(nameof(Action)),
            FieldConfiguration.Auto(nameof(Status)),
            FieldConfiguration.Auto(nameof(Note))                
        };

        /// <summary>
        /// Only the key is loaded alongside the new form; EditFormAdditionalDataFields builds on
        /// this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] {nameof(IntegrationMappingLogID)};
    }
}
