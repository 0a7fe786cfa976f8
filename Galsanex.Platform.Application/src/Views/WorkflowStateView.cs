/*
 * Declares the admin-framework view for WorkflowState records: its grid columns, data fields,
 * forms, toolbars, actions and named states. Most members are getters that build a configuration
 * object, often starting from a base configuration, then set a Command or LayoutCommand string,
 * swap toolbar or context-menu items, and name an App method to load or change data. States and
 * layouts are paired only by matching strings: a state's LayoutCommand must equal the
 * LayoutCommand its layout sets, and toolbar, menu and double-click entries name properties of
 * this class by string. Three contexts get their own state and layout pairs: the workflow tab
 * (ForWorkflow), the managed item's grid (ForParent), and the workflow list (WorkflowList). Nested
 * ParentFinderView attaches an existing record to a parent, and NiceView repeats the data fields
 * for join-style editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Most members return a new configuration on each read or rework what a base member returns,
    /// so a caller changing the result does not alter the next read unless the base hands back a
    /// shared object.
    /// </summary>
    public class WorkflowStateView : CrudViewBaseSimple<WorkflowState, WorkflowState.Full, WorkflowState.App, tw_WorkflowState, Guid>
    {
        /// <summary>The WorkflowState records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.WorkflowState.App), "GetByParentSystemClassID"));

        #region Base Trait

        /// <summary>
        /// Plain data fields with no logic here; only CompleteOthers is named elsewhere in this
        /// class, in the fixed field list of AdjustNewFormDataFields.
        /// </summary>
        [DataField]
        public string MapParentIDTo { get; set; }

        [DataField]
        public string ViewViewType { get; set; }

        [DataField]
        [NiceName("Complete Others?")]
        public bool CompleteOthers { get; set; }

        /// <summary>
        /// Pairs with WorflowListGrid through the layout command "WORKFLOWGRID"; rows come from
        /// WorkflowState.App.GetIncompleteListForWorkflow, which is found by name.
        /// </summary>
        public StateConfiguration WorkflowList
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "WORKFLOWLIST",
                    LayoutCommand = "WORKFLOWGRID",
                    OperatingOnTypes = new List<Type>() { typeof(WorkflowState) },
                    Method = MethodConfiguration.MethodInvoke(typeof(WorkflowState.App), "GetIncompleteListForWorkflow")
                };
            }
        }
        /// <summary>
        /// Shown on the main grid because AdjustGridForm inserts the toolbar item "MoveNext", which
        /// is this property's name. It needs a selected row and a confirmation before it calls
        /// WorkflowState.App.MoveToNextState, and it lists both WorkflowState and Workflow as the
        /// types it works on.
        /// </summary>
        public ActionConfiguration MoveNext
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "MOVENEXT",
                    OperatingOnTypes = new List<Type>() { typeof(WorkflowState), typeof(Workflow) },
                    Confirmation = new ConfirmationConfiguration()
                    {
                        Title = "Move into next state?",
                        Message = "Are you sure you want to move into the next workflow state?"
                    },
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Move to next state", "tw-icon-movetonextstate"),
                    Method = MethodConfiguration.MethodInvoke(typeof(WorkflowState.App), "MoveToNextState"),
                    Mask = "Moving...",
                    CausesDataChange = true

                };
            }
        }
        /// <summary>
        /// DeleteForWorkflow and DeleteForParent both start from this property, so they carry the
        /// added Workflow type and the ParentWorkflowID to WorkflowID map as well.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                // The base result is changed in place before it is returned.
                ActionConfiguration action = base.Delete;
                action.OperatingOnTypes.Add(typeof(Workflow));
                action.OperatingOnMap = new ParameterMap("ParentWorkflowID", "WorkflowID");
                return action;
            }
        }
        /// <summary>
        /// Adds Workflow to the types a save works on, next to whatever the base Save lists.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                ActionConfiguration action = base.Save;
                action.OperatingOnTypes.Add(typeof(Workflow));
                return action;
            }
        }

        /// <summary>
        /// Layout for the WorkflowList state, matched by "WORKFLOWGRID". It starts from GridForm,
        /// takes New and Edit off the toolbar, and puts a WorkflowState filter control after the
        /// separator item.
        /// </summary>
        public LayoutConfiguration WorflowListGrid
        {
            get
            {
                LayoutConfiguration layout = GridForm;
                layout.LayoutCommand = "WORKFLOWGRID";
                layout.TopToolbar.RemoveBy(item => item.PropertyName == "New");
                layout.TopToolbar.RemoveBy(item => item.PropertyName == "Edit");
                layout.TopToolbar.InsertAfter
                (
                    item => item.Type == ToolbarItemType.Separator,
                    ToolbarItemConfiguration.Filters(typeof(WorkflowState))
                );
                return layout;
            }
        }

        /// <summary>
        /// The {{WorkflowTitle}} placeholder is filled from the WorkflowTitle data field.
        /// AdjustEditFormItems puts this template where the WorkflowID picker would be, so the edit
        /// form shows the workflow's title as text.
        /// </summary>
        [TemplateField]
        public string WorkflowTitleTemplate
        {
            get { return "<div style=\"padding: 10px 10px 10px 0; font-size: 16px\">Workflow:  <b>{{WorkflowTitle}}</b></div>"; }
        }

        /// <summary>
        /// The two ID columns get width 0, and the five columns after them have widths from 120 to
        /// 160.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                List<GridColumnConfiguration> columns = new ColumnSetup()
                {
                    GridColumnConfiguration.Simple("WorkflowStateID", 0),
                    GridColumnConfiguration.Simple("ParentSystemClassID", 0),
                    GridColumnConfiguration.Simple("Title", 160),
                    GridColumnConfiguration.Simple("StartedDateTime", 120),
                    GridColumnConfiguration.Simple("StartedByTitle", 160),
                    GridColumnConfiguration.Simple("CompletedDateTime", 120),
                    GridColumnConfiguration.Simple("CompletedByTitle", 160)
                };
                return columns;
            }
        }

        /// <summary>
        /// Together with GridInitialSortDirection this sorts the grid by start time, newest first.
        /// </summary>
        public override string GridInitialSortProperty
        {
            get { return "StartedDateTime"; }
        }

        public override SortDirection GridInitialSortDirection
        {
            get { return SortDirection.Descending; }
        }

        /// <summary>
        /// The MoveNext button is inserted in front of the "New" toolbar item, and then every
        /// menu-type item is removed. The insert is placed by the position of "New", so it depends
        /// on the base toolbar still containing that item.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertBefore
            (
                item => item.PropertyName == "New",
                ToolbarItemConfiguration.Action("MoveNext")
            );
            layout.TopToolbar.RemoveBy(item => item.Type == ToolbarItemType.Menu);
            return layout;
        }
        
        /// <summary>
        /// The edit form shows WorkflowID through WorkflowTitleTemplate instead of as an input.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.ReplaceBy(x => x.PropertyName == "WorkflowID", FieldConfiguration.TemplateField("WorkflowTitleTemplate"));
        }

        /// <summary>
        /// Always returns a new list: WorkflowID, Title, then one row with StartedDateTime and
        /// StartedBy side by side and one row with CompletedDateTime and CompletedBy. Each
        /// Fields.Horizontal is filled with property names and cast to a field list before it is
        /// wrapped in a Horizontal. EditFormFields starts from this list as well.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.Auto("WorkflowID"),
                FieldConfiguration.Auto("Title"),
                new Horizontal((List<LayoutFieldConfiguration>)new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                {
                    "StartedDateTime", 
                    "StartedBy"
                }),
                new Horizontal((List<LayoutFieldConfiguration>)new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal
                {
                    "CompletedDateTime", 
                    "CompletedBy"
                })
            };
            }
        }

        /// <summary>
        /// The incoming DataFields list is ignored, and the new form always sends exactly these
        /// nine names.
        /// </summary>
        public override List<string> AdjustNewFormDataFields(List<string> DataFields)
        {
            return new List<string>()
            {
                "ParentID", "ParentSystemClassID", "WorkflowStateID", "WorkflowID", "Title", "CompleteOthers", "CompletedBy", "StartedDateTime", "StartedBy"
            };
        }
        /// <summary>
        /// The layout must be a FormConfiguration, because the result of the cast is used without a
        /// null check. The first grid's Title column is renamed to WorkflowTitle and widened to
        /// 200. WorkflowTitle is added to the data fields even when the form has no grid, so the
        /// renamed column has a value to show.
        /// </summary>
        public LayoutConfiguration ChangeForParentForm(LayoutConfiguration layout)
        {
            FormConfiguration form = layout as FormConfiguration;
            GridConfiguration grid = form.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup.ChangePropertyName("Title", "WorkflowTitle");
                grid.ColumnSetup.ChangeWidth("WorkflowTitle", 200);
            }
            
            form.DataFields.Add("WorkflowTitle");
            return form;
        }

        #endregion

        /// <summary>
        /// Opened by the ParentFinder link in a window. OnSelect builds a WorkflowState from the
        /// incoming parameters, ties it to the selected parent, and saves it through
        /// WorkflowState.App.Update.
        /// </summary>
        public class ParentFinderView : ParentFinderView<WorkflowState, WorkflowState>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // App.New fills the record from Parameters; the parent ID, parent class and key
                // are then set over whatever that produced.
                WorkflowState existing = WorkflowState.App.New(Parameters);
                existing.ParentID = ParentID;
                existing.ParentSystemClassID = ParentSystemClassID;
                // If the parameters carry no PrimaryKeyID, the key is Guid.Empty.
                existing.WorkflowStateID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return WorkflowState.App.Update(existing);
            }
            public override List<Type> OperatingOnTypes
            {
                get { return new List<Type> { typeof(WorkflowState) }; }
            }

            /// <summary>
            /// Pick-list creation whose target type is WorkflowState.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override System.Type TargetType
                {
                    get
                    {
                        return typeof(WorkflowState);
                    }
                }
            }
        }

        /// <summary>
        /// Join-style view over WorkflowState. It repeats the main view's data fields, and its
        /// overrides wire quick-add and save to WorkflowState.App methods. Every overridden
        /// property's setter is empty, so assignments to them are discarded and the getter's fixed
        /// value always wins.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<WorkflowState, WorkflowState.Full, WorkflowState.App, tw_WorkflowState, Guid, WorkflowState, WorkflowState.Composite, Guid, WorkflowStateView.NiceView>
        {
            /// <summary>
            /// The title under which a joined record is shown; JoinConcernTitlePropertyName names
            /// this property.
            /// </summary>
            [DataField]
            public string WorkflowStateTitle { get; set; }
            /// <summary>
            /// The primary key. New records start at Guid.Empty, and the field is hidden and
            /// disabled on forms.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.LiteralGuidEmpty)]
            [IsRequired]
            [NiceName("Workflow State")]
            [Hidden]
            [Disabled]
            public virtual Guid WorkflowStateID { get; set; }

            /// <summary>
            /// Picked from the remote Workflow pick list. The foreign key puts the workflow's Title
            /// into WorkflowTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.Remote, DisableFinder = true)]
            [ForeignKey(typeof(Workflow), "Title", "WorkflowTitle", "Workflow")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [IsRequired]
            [NiceName("Workflow")]
            public virtual Guid WorkflowID { get; set; }

            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
            [NiceName("Title")]
            public virtual string Title { get; set; }

            /// <summary>
            /// Held as a string, not a DateTime. The NewValue attribute fills it with the current
            /// UTC time, and it is shown as a date only.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [ManagedDate]
            [NewValue(NewValue.SpecialValue.LiteralOnUpdateOrInsertUtcNow)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [IsRequired]
            [NiceName("Started On")]
            public virtual string StartedDateTime { get; set; }
            
            /// <summary>
            /// The foreign key puts the user's Username into StartedByTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Local)]
            [ForeignKey(typeof(User), "Username", "StartedByTitle", "Started By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [IsRequired]
            [NiceName("Started By")]
            public virtual Guid StartedBy { get; set; }
            
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [NiceName("Completed On")]
            public virtual string CompletedDateTime { get; set; }

            /// <summary>
            /// Nullable, so a state can be saved with no completing user.
            /// </summary>
            [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Local)]
            [ForeignKey(typeof(User), "Username", "CompletedByTitle", "Completed By")]
            [Sortable]
            [DataField]
            [NiceName("Completed By")]
            public virtual Guid? CompletedBy { get; set; }
            
            /// <summary>
            /// Audit fields. Created and Modified take the current UTC time as their new value, and
            /// all four are disabled on forms.
            /// </summary>
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [NewValue(NewValue.SpecialValue.LiteralOnUpdateOrInsertUtcNow)]
            [Disabled]
            [IsRequired]
            [NiceName("Created")]
            public virtual DateTime Created { get; set; }
            
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NiceName("Created By")]
            public virtual Guid? CreatedBy { get; set; }
            
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [NewValue(NewValue.SpecialValue.LiteralOnUpdateOrInsertUtcNow)]
            [Disabled]
            [IsRequired]
            [NiceName("Modified")]
            public virtual DateTime Modified { get; set; }

            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NiceName("Modified By")]
            public virtual Guid? ModifiedBy { get; set; }
            
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [DataField]
            [NiceName("Workflow")]
            public string WorkflowTitle { get; set; }
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }
            /// <summary>
            /// These carry no DataField attribute, unlike the matching members of the outer view.
            /// </summary>
            public string StartedByTitle { get; set; }
            public string CompletedByTitle { get; set; }
            public string EditorViewType { get; set; }
            public string MapParentIDTo { get; set; }
            public bool CompleteOthers { get; set; }
            /// <summary>
            /// Adds WorkflowState to the types that the base grid state works on.
            /// </summary>
            public override StateConfiguration Grid
            {
                get { StateConfiguration toReturn = base.Grid; toReturn.OperatingOnTypes.Add(typeof(WorkflowState)); return toReturn; }
            }
            /// <summary>
            /// Uses OverrideGridMethodConfiguration when it is set. Otherwise it looks up the
            /// SearchComposites overload with exactly (Guid, QueryModifier) parameters by
            /// reflection, so changing that signature changes what GetMethod finds.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(WorkflowState.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }
            /// <summary>
            /// Both the main view and the join-concern view are the outer WorkflowStateView.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(WorkflowStateView);
                }
                set
                {
                }
            }
            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(WorkflowStateView);
                }
                set
                {
                }
            }
            /// <summary>
            /// Must match the property declared above, WorkflowStateTitle.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "WorkflowStateTitle";
                }
                set
                {
                }
            }
            /// <summary>
            /// Fixed texts for the quick-add flow: the empty-input error, the save mask and the add
            /// link.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a Workflow State!";
                }
                set
                {
                }
            }
            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Workflow State";
                }
                set
                {
                }
            }
            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Workflow State...";
                }
                set
                {
                }
            }
            /// <summary>
            /// The method group is bound by delegate signature, so this needs an App.New overload
            /// taking (Guid, int), separate from the New(ParameterDictionary) used elsewhere in
            /// this class.
            /// </summary>
            public override Func<Guid, int, WorkflowState> MethodForNewJoinObject
            {
                get
                {
                    return WorkflowState.App.New;
                }
                set
                {
                }
            }
            /// <summary>
            /// Join objects and composites are created and saved through WorkflowState.App, with
            /// one delegate per operation.
            /// </summary>
            public override Func<WorkflowState, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return WorkflowState.App.Update;
                }
                set
                {
                }
            }
            public override Func<Guid, int, string, WorkflowState.Composite> MethodForNewComposite
            {
                get
                {
                    return WorkflowState.App.NewComposite;
                }
                set
                {
                }
            }
            public override Func<WorkflowState.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return WorkflowState.App.UpdateComposite;
                }
                set
                {
                }
            }
        }


        #region For Workflow

        /// <summary>
        /// Replaces the state's operating types and does not append to them. The new list is
        /// WorkflowState followed by any types TraitHelper reports for WorkflowState; a null answer
        /// leaves only WorkflowState.
        /// </summary>
        public StateConfiguration ChangeForWorkflowState(StateConfiguration state)
        {
            List<Type> operatingOnTypes = new List<Type>() { typeof(WorkflowState) };
            List<Type> additionalTypes = TraitHelper.GetOperatingOnTypesFor<WorkflowState>();
            if (additionalTypes != null)
            {
                foreach (Type type in additionalTypes) operatingOnTypes.AddTo(type);
            }
            state.OperatingOnTypes = operatingOnTypes;
            return state;
        }

        /// <summary>
        /// Adds the "ParentFinder" link at the front of the toolbar and removes New. The item named
        /// EditForWorkflowStateForm now calls EditParentDynamic, which opens the parent record's
        /// own editor.
        /// </summary>
        public LayoutConfiguration ChangeForWorkflowStateForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForWorkflowStateForm", "EditParentDynamic");
            return layout;
        }

        #region Finder (add existing)

        /// <summary>
        /// Opens ParentFinderView in a window with command FIND, and maps between WorkflowStateID
        /// and ParentID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(WorkflowStateView.ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("WorkflowStateID", "ParentID")
                };
            }
        }

        /// <summary>
        /// The view to open is read from a property named ViewName, not fixed here. When the window
        /// returns, SaveParentFinderNew runs with every returned parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction
                    (
                        new ReturnActionConfiguration
                        {
                            ActionPropertyName = "SaveParentFinderNew",
                            ReturnParameters = new List<string>
                            {
                                "*"
                            }
                        }
                    )
                };
            }
        }

        /// <summary>
        /// Runs after the window from ParentFinderNew returns, and links the record that window
        /// created to a new WorkflowState.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod((ParameterDictionary p) =>
                    {
                        // Accepts the class ID under either spelling, SystemClassID first. With
                        // {"SystemClassId": 7, "PrimaryKeyID": g} the first lookup is null and the
                        // second gives 7, so the new state gets ParentID g and ParentSystemClassID
                        // 7.
                        int? sysClassId = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                        Guid? primaryId = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                        // If either value is missing, nothing is saved and success is still
                        // returned, so a window that closes without a created record gives no
                        // error.
                        if (!sysClassId.HasValue) return ValidationResult.Successful;
                        if (!primaryId.HasValue) return ValidationResult.Successful;
                        WorkflowState workflowState = WorkflowState.App.New(p);
                        workflowState.ParentID = primaryId.Value;
                        workflowState.ParentSystemClassID = sysClassId.Value;
                        return WorkflowState.App.Update(workflowState);
                    })
                };
            }
        }

        /// <summary>
        /// The Handlebars-style #with block reads Title from the __view object instead of from the
        /// record's own fields.
        /// </summary>
        [TemplateField]
        public string NewForWorkflowTemplate
        {
            get { return "<div class='tw-info-header'>Add Workflow State to Workflow <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; }
        }

        /// <summary>
        /// Built on the adjusted New state, and paired with NewForWorkflowForm through
        /// "NEWFORWORKFLOWFORM".
        /// </summary>
        public virtual StateConfiguration NewForWorkflow
        {
            get
            {
                StateConfiguration state = RunAdjustment(base.New);
                state.Command = "NEWFORWORKFLOW";
                state.LayoutCommand = "NEWFORWORKFLOWFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// Takes the WorkflowID field off the new form and puts the header template first. The key
        /// field is wrapped in a fieldset labelled for finding or creating a state.
        /// </summary>
        public virtual LayoutConfiguration NewForWorkflowForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(base.NewForm);
                var returnParameters = new ParameterMap("WorkflowStateTitle", "WorkflowStateTitle");
                layout.LayoutCommand = "NEWFORWORKFLOWFORM";
                layout.Items.RemoveBy(x => x.PropertyName == "WorkflowID");
                layout.Label.Text = "Add Workflow State to Workflow";
                // Inserted at index 0, so the header stays above every field, including the
                // fieldset placed by the next step.
                layout.Items.InsertAt(
                    0,
                    FieldConfiguration.TemplateField("NewForWorkflowTemplate")
                );
                layout.Items.ReplaceBy(x => x.PropertyName == "WorkflowStateID", new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Workflow State or create a new one..."), Layout = FieldSetLayout.Anchor, Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("WorkflowStateID").WithSize(SizeConfiguration.Anchor95)
                }}
                    );
                // The continue button becomes save-and-new, and the Enter key is bound to that
                // same item.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                // Computed last, so the focus target is taken from the final item list, after the
                // header and fieldset changes.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Edit state for the workflow tab, paired with EditForWorkflowForm through
        /// "EDITFORWORKFLOWFORM"; the label is an icon only.
        /// </summary>
        public virtual StateConfiguration EditForWorkflow
        {
            get
            {
                StateConfiguration state = RunAdjustment(base.Edit);
                state.Command = "EDITFORWORKFLOW";
                state.LayoutCommand = "EDITFORWORKFLOWFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        /// <summary>
        /// The same edit form without the WorkflowID field, with the first focusable field marked.
        /// </summary>
        public virtual LayoutConfiguration EditForWorkflowForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(base.EditForm);
                layout.LayoutCommand = "EDITFORWORKFLOWFORM";
                layout.Items.RemoveBy(x => x.PropertyName == "WorkflowID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Starts from the overridden Delete, so it keeps the Workflow type and the
        /// ParentWorkflowID to WorkflowID map; only the command and label text change.
        /// </summary>
        public virtual ActionConfiguration DeleteForWorkflow
        {
            get
            {
                ActionConfiguration state = RunAdjustment(Delete);
                state.Command = "DELETEFORWORKFLOW";
                state.Label.Text = "Remove";
                return state;
            }
        }

        #endregion

        #endregion

        #region Editing Redone

        #region As managed item's grid

        /// <summary>
        /// Uses the plain base.Grid, not RunAdjustment(Grid) as the workflow-tab states do. Rows
        /// come from WorkflowState.App.GetByParentID.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                StateConfiguration state = base.Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(WorkflowState.App), "GetByParentID");
                return state;
            }
        }
        /// <summary>
        /// Grid layout for a managed item's Workflow States tab. The parent is known there, so the
        /// parent columns and data fields are dropped. Double-click and a new context-menu entry
        /// open the WorkflowState itself through EditWorkflowState, while the existing Edit entry
        /// is relabelled as editing the relationship.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                LayoutConfiguration layout = base.GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                layout.Items.ChangeBy(@field => @field is GridConfiguration, @field =>
                {
                    GridConfiguration grid = @field as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("ParentID");
                    grid.ColumnSetup.RemoveBy("ParentTitle");
                    grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                    grid.DoubleClickPropertyName = "EditWorkflowState";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditWorkflowState",
                        Title = "Edit Workflow State",
                        
                    });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Workflow State";
                        return x;
                    });
                    return grid;
                });
                // Called after the grid's columns are trimmed.
                AdjustGridSort(layout);
                layout.DataFields.Remove("ParentID");
                layout.DataFields.Remove("ParentTitle");
                layout.DataFields.Remove("ParentSystemClassTitle");
                // This insert finds its place by the item named "Edit", so it must run before that
                // item is renamed to EditForParent two steps below.
                layout.TopToolbar.InsertBefore(
                    x => x.PropertyName == "Edit",
                    ToolbarItemConfiguration.Action("EditWorkflowState")
                );
                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");
                layout.Label = LabelConfiguration.TextOnly("Workflow States");
                // Cleanup runs after every insert and removal, so it sees the finished toolbar.
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                // The bottom toolbar can be null, and it is only changed when present.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                return layout;
            }
        }
        /// <summary>
        /// New state for the parent context, paired with NewForParentForm; its label is the add
        /// icon with no text.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                StateConfiguration state = base.New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// The parent fields are removed because the parent is already known. The key is wrapped in
        /// the find-or-create fieldset, and focus goes straight to WorkflowStateID.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                LayoutConfiguration layout = base.NewForm;
                var returnParameters = new ParameterMap("WorkflowStateTitle", "WorkflowStateTitle");
                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy(x => x.PropertyName == "ParentID");
                layout.Items.RemoveBy(x => x.PropertyName == "ParentSystemClassID");
                layout.Items.ReplaceBy(x => x.PropertyName == "WorkflowStateID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Workflow State or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("WorkflowStateID").WithSize(SizeConfiguration.Anchor95)
                }
                }
                    );
                layout.FocusPropertyName = "WorkflowStateID";
                return layout;
            }
        }
        /// <summary>
        /// Edit state for the parent context, labelled with the edit-relation icon.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                StateConfiguration state = base.Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return state;
            }
        }
        /// <summary>
        /// The base edit form with ParentID and ParentSystemClassID removed, and the first
        /// focusable field marked.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                LayoutConfiguration layout = base.EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy(x => x.PropertyName == "ParentID");
                layout.Items.RemoveBy(x => x.PropertyName == "ParentSystemClassID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Uses the same edit-relation icon as EditForParent.
        /// </summary>
        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
            }
        }
        #endregion

        #region As a grid for TCP
        /// <summary>
        /// Opens this view's EDIT state in a window for the selected row; a selection is required.
        /// </summary>
        public virtual ViewLinkConfiguration EditWorkflowState
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(WorkflowStateView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Workflow State", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// IgnoreParameters "*" drops every incoming parameter, so the new record opens without
        /// context values.
        /// </summary>
        public virtual ViewLinkConfiguration NewWorkflowState
        {
            get
            {
                return new ViewLinkConfiguration() { ViewName = typeof(WorkflowStateView), Command = "NEW", Label = LabelConfiguration.TextAndIcon("Create New WorkflowState", "tw-icon-addnew"), Launch = LaunchConfiguration.Window, IgnoreParameters = new List<string>() { "*" } };
            }
        }

        /// <summary>
        /// Starts from the overridden Delete and clears the label text, leaving the rest of the
        /// label as Delete set it.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                ActionConfiguration action = Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = null;
                return action;
            }
        }

        #endregion


        #region TCP State (for the workflow tab)

        /// <summary>
        /// The workflow tab. Rows come from WorkflowState.App.GetByWorkflowID, and
        /// OperatingOnTypeMatchPropertyName is set to WorkflowID.
        /// </summary>
        public virtual StateConfiguration ForWorkflow
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORWORKFLOW";
                state.LayoutCommand = "FORWORKFLOWFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(WorkflowState.App), "GetByWorkflowID");
                state.OperatingOnTypeMatchPropertyName = "WorkflowID";
                return state;
            }
        }
        /// <summary>
        /// Inside the workflow tab the workflow column is redundant, so it is removed. Delete
        /// becomes "Remove" through DeleteForWorkflow in both the context menu and the toolbar.
        /// Double-click goes to EditParentDynamic.
        /// </summary>
        public virtual LayoutConfiguration ForWorkflowForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORWORKFLOWFORM";
                layout.Items.ChangeBy(@field => @field is GridConfiguration, @field =>
                    {
                        GridConfiguration grid = @field as GridConfiguration;
                        grid.ColumnSetup.RemoveBy("WorkflowTitle");
                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForWorkflow";
                            x.Title = "Remove";
                            return x;
                        });
                        grid.DoubleClickPropertyName = "EditParentDynamic";
                        return grid;
                    });
                // The grid sort is only adjusted when the layout has no initial sort yet.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForWorkflow");
                layout.Label = LabelConfiguration.TextOnly("Workflow States");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        #endregion


        #endregion

        #region AJS

        /// <summary>
        /// Parent display fields, filled from the parent system class and record;
        /// ParentSystemClassTitle is the foreign-key title of ParentSystemClassID.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Worked out per row: TraitHelper maps the row's ParentSystemClassID to an editor view
        /// type. The setter discards its value, so the field is read-only in practice.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }

        /// <summary>
        /// Constant command that EditParentDynamic reads through GetCommandFromPropertyName.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        /// <summary>
        /// Gives the first primary-key name of the parent's type, so EditParentDynamic can pair the
        /// row's ParentID with it. The class ID is resolved to a type through
        /// SystemClass.App.GetType, and an instance is created only to read its PrimaryKeyNames.
        /// The result is null when the class ID is null, the type is not found, the instance is not
        /// an IGalsanexLinqObject, or it has no key names.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                int? sysClassId = GetFromTransformObject<int?>("ParentSystemClassID");
                if (sysClassId != null)
                {
                    Type targetedType = SystemClass.App.GetType(sysClassId.Value);
                    if (targetedType != null)
                    {
                        // The parent type needs a public parameterless constructor, or
                        // Activator.CreateInstance throws. A type that is not an
                        // IGalsanexLinqObject gives null here and the property returns null.
                        IGalsanexLinqObject linqObject = Activator.CreateInstance(targetedType) as IGalsanexLinqObject;
                        if (linqObject != null)
                        {
                            String[] primaryNames = linqObject.PrimaryKeyNames;
                            // Only the first key name is used; for keys ["AID", "BID"] the result
                            // is "AID".
                            if (primaryNames.Any()) return primaryNames.First<string>();
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Primary key of the outer view. New records start at Guid.Empty, and the field is hidden
        /// and disabled on forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.LiteralGuidEmpty)]
        [IsRequired]
        [NiceName("Workflow State")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid WorkflowStateID { get; set; }

        [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.Remote, DisableFinder = true)]
        [ForeignKey(typeof(Workflow), "Title", "WorkflowTitle", "Workflow")]
        [IsRequired]
        [NiceName("Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid WorkflowID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Workflow")]
        public string WorkflowTitle { get; set; }

        /// <summary>
        /// Together, ParentID and ParentSystemClassID identify the record this state belongs to.
        /// Both are required, and SaveParentFinderNew and ParentFinderView.OnSelect set them.
        /// </summary>
        [IsRequired]
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Local)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// A string with ManagedDate, like CompletedDateTime, while Created and Modified are
        /// DateTime.
        /// </summary>
        [IsRequired]
        [NiceName("Started On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.LiteralOnUpdateOrInsertUtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        [Searchable]
        public virtual string StartedDateTime { get; set; }

        [IsRequired]
        [NiceName("Started By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Local)]
        [ForeignKey(typeof(User), "Username", "StartedByTitle", "Started By")]
        public virtual Guid StartedBy { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Started By")]
        public string StartedByTitle { get; set; }

        /// <summary>
        /// Unlike StartedDateTime it is not required and has no default value, so an unfinished
        /// state leaves it empty.
        /// </summary>
        [NiceName("Completed On")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        [Searchable]
        public virtual string CompletedDateTime { get; set; }

        [NiceName("Completed By")]
        [Sortable]
        [DataField]
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Local)]
        [ForeignKey(typeof(User), "Username", "CompletedByTitle", "Completed By")]
        public virtual Guid? CompletedBy { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Completed By")]
        public string CompletedByTitle { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.LiteralOnUpdateOrInsertUtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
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
        [NewValue(NewValue.SpecialValue.LiteralOnUpdateOrInsertUtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Seven columns have width 0. Among them, EditorViewType, MapParentIDToOnEdit and
        /// EditParentCommand are the three properties that EditParentDynamic names.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("WorkflowStateID", 0);
                columns.Add("WorkflowTitle", 120);
                columns.Add("WorkflowID", 0);
                columns.Add("ParentID", 0);
                columns.Add("ParentTitle", 200);
                columns.Add("EditorViewType", 0);
                columns.Add("MapParentIDToOnEdit", 0);
                columns.Add("EditParentCommand", 0);
                columns.Add("ParentSystemClassID", 0);
                columns.Add("ParentSystemClassTitle", 100);
                columns.Add("StartedDateTime", 120);
                columns.Add("StartedBy", 120);
                columns.Add("CompletedDateTime", 120);
                columns.Add("CompletedBy", 120);
                // The result is cast from FastColumnList, so the column setup depends on that
                // explicit conversion.
                return (List<GridColumnConfiguration>)columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Workflow States"; }
        }

        /// <summary>
        /// This sort is by Title, ascending.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get { return new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }

        /// <summary>
        /// Removes New from the base grid toolbar, then tidies the list with Cleanup.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }

        /// <summary>
        /// The target view, its command and the key parameter all come from the selected row.
        /// EditorViewType gives the view, EditParentCommand gives "EDIT", and ParentID is paired
        /// with MapParentIDToOnEdit. A row whose parent type has key "AID" opens that type's editor
        /// with its ParentID under "AID".
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                StateConfiguration state = base.Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }
        #endregion


        #region Horizontal New/Edit Form Combined
        /// <summary>
        /// {{Title}} is filled from the record, so the window title follows the state's title.
        /// </summary>
        public override string EditFormTitle
        {
            get { return "Edit Workflow State: {{Title}}"; }
        }
        /// <summary>
        /// Starts from the new-form items, taken from OverrideNewFormItems when that is not null.
        /// The parent fields are removed, and a modifiable fieldset for WorkflowStateID is added at
        /// the end.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                List<LayoutFieldConfiguration> fields = (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields));
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(GetModifiableFieldset("WorkflowStateID"));
                return fields;
            }
        }
        /// <summary>
        /// Extends the new form's extra fields with eleven audit, parent and title names, and adds
        /// each only if it is missing. Starting from ["WorkflowStateID"], the result has twelve
        /// entries with no duplicates. ToList works on a copy, so the array from
        /// NewFormAdditionalDataFields is not changed.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                string[] fields = NewFormAdditionalDataFields;
                List<string> fieldList = fields.ToList();
                if (!fieldList.Contains("Created")) fieldList.Add("Created");
                if (!fieldList.Contains("CreatedBy")) fieldList.Add("CreatedBy");
                if (!fieldList.Contains("Modified")) fieldList.Add("Modified");
                if (!fieldList.Contains("ModifiedBy")) fieldList.Add("ModifiedBy");
                if (!fieldList.Contains("ParentID")) fieldList.Add("ParentID");
                if (!fieldList.Contains("ParentSystemClassID")) fieldList.Add("ParentSystemClassID");
                if (!fieldList.Contains("ParentTitle")) fieldList.Add("ParentTitle");
                if (!fieldList.Contains("ParentSystemClassTitle")) fieldList.Add("ParentSystemClassTitle");
                if (!fieldList.Contains("WorkflowTitle")) fieldList.Add("WorkflowTitle");
                if (!fieldList.Contains("StartedByTitle")) fieldList.Add("StartedByTitle");
                if (!fieldList.Contains("CompletedByTitle")) fieldList.Add("CompletedByTitle");
                fields = fieldList.ToArray();
                return fields;
            }
        }
        public override string NewFormTitle
        {
            get { return "Add Workflow State"; }
        }
        /// <summary>
        /// Eight fields in a fixed order, including the parent fields that EditFormFields and the
        /// parent-context forms remove.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("WorkflowID"),
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("StartedDateTime"),
                    FieldConfiguration.Auto("StartedBy"),
                    FieldConfiguration.Auto("CompletedDateTime"),
                    FieldConfiguration.Auto("CompletedBy")
                };
            }
        }
        /// <summary>
        /// The key is sent with the new form even though it is not one of the visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "WorkflowStateID" };
            }
        }
        #endregion
    }
}
