/*
 * Defines the admin screens for lead status log records: entity fields with display and validation
 * attributes, plus states, layouts, actions and view links that refer to each other by property
 * name or command string. Most screens start from the base Grid, New, Edit or Delete
 * configuration. Each then gets new commands, query methods and trimmed fields for one of three
 * contexts: a lead status, a lead, or a generic parent. A state's LayoutCommand must match its
 * layout's LayoutCommand, and toolbars and menus name other members as strings, so any rename must
 * be carried through to those strings. The nested ParentFinderView and NiceView handle picking a
 * parent and the composite join grid.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Some per-row helper values are computed from the row being shown and listed as zero-width
    /// grid columns: EditorViewType, MapParentIDToOnEdit and EditParentCommand. EditParentDynamic
    /// reads them by property name to open the right parent editor for each row.
    /// </summary>
    public class LeadStatusLogView : CrudViewBaseSimple<LeadStatusLog, LeadStatusLog.Full, LeadStatusLog.App, tw_LeadStatusLog, Guid>
    {
        /// <summary>
        /// These are view-level flags with no column or form field of their own. FullForm lists
        /// them in its DataFields, and the ChangeSkipToComplete button there carries a data-aware
        /// rule on IsSkip being true.
        /// </summary>
        [DataField]
        public bool IsLastAndIsSkip { get; set; }

        [DataField]
        public bool IsSkip { get; set; }

        /// <summary>
        /// Phase title shown beside the status title in FullForm's row template. Like the two flags
        /// above, it carries only the DataField attribute.
        /// </summary>
        [DataField]
        public String LeadPhaseTitle { get; set; }

        /// <summary>
        /// Read-only timeline of a lead's status history. The FULLFORM layout command pairs it with
        /// FullForm, and its rows come from LeadStatusLog.App.GetForLeadForDisplay.
        /// OperatingOnTypes lists LeadPhaseView as well as LeadStatusLog.
        /// </summary>
        public StateConfiguration Full
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "FULL",
                    LayoutCommand = "FULLFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App), "GetForLeadForDisplay"),
                    OperatingOnTypes = new List<Type>() { typeof(LeadPhaseView), typeof(LeadStatusLog) }
                };
            }
        }

        /// <summary>
        /// Needs a selected row, and its selection setting picks the first row automatically.
        /// FullForm sorts by Created descending, so that first row is the newest entry. The action
        /// calls LeadStatusLog.App.RevertLastStatus, flags a data change and sets Refresh.
        /// </summary>
        public ActionConfiguration RevertLastStatus
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "RevertLastStatus",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Revert Last Status", "tw-icon-delete"),
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App), "RevertLastStatus"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(LeadStatusLog) },
                    Refresh = true
                };
            }
        }

        /// <summary>
        /// Wired as a per-row button in FullForm rather than a toolbar item. It needs a selected
        /// row and calls LeadStatusLog.App.ChangeSkipToComplete. It sets CausesDataChange but no
        /// Refresh flag, while FullForm sets ListenForDataChanges.
        /// </summary>
        public ActionConfiguration ChangeSkipToComplete
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "CHANGESKIPTOCOMPLETE",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextAndIcon("Change this Skip to Complete", "tw-icon-advanced"),
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App), "ChangeSkipToComplete"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(LeadStatusLog) }
                };
            }
        }

        /// <summary>
        /// Renders each log entry as an inline-list row made of a template and a button. DataFields
        /// must include every name the template and button read: Created, LeadStatusTitle,
        /// LeadPhaseTitle, Reason, Notes, Active and IsSkip. Rows start sorted by Created
        /// descending, newest first, and the only top toolbar entry is RevertLastStatus.
        /// </summary>
        public LayoutConfiguration FullForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "FULLFORM",
                    DataFields = new List<string>() { "LeadStatusLogID", "LeadStatusTitle", "BeginDate", "Created", "LeadPhaseTitle", "Reason", "Notes", "Active", "IsLastAndIsSkip", "IsSkip", "LeadID" },
                    ListenForDataChanges = true,
                    InitialSort = new SortBy() { PropertyName = "Created", Direction = SortDirection.Descending },
                    TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("RevertLastStatus") },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                                new InlineListConfiguration()
                                {
                                    // Shown instead of rows when the lead has no log entries. In
                                    // the template below, an entry whose Active is false gets the
                                    // extra inactive class. The Reason and Notes blocks render
                                    // only when those values are non-empty.
                                    EmptyTemplate = "This Lead has not entered into any statuses.",
                                    Items = new List<LayoutFieldConfiguration>() {
                                        new Fast.Horizontal(
                                            new Fast.Fields.Horizontal()
                                            { 
                                                { FieldConfiguration.TemplateField(@"<div class=""tw-lead-status-log-item {{#unless Active}}inactive{{/unless}}"">
                                                                        <div>{{date Created ""m/d/Y h:ia""}}: {{LeadStatusTitle}} - {{LeadPhaseTitle}}</div>
                                                                        {{#notEmpty Reason}}<div><span>Reason:</span><span>{{Reason}}</span></div>{{/notEmpty}}
                                                                        {{#notEmpty Notes}}<div><span>Note:</span><span>{{Notes}}</span></div>{{/notEmpty}}
                                                                   </div>"), 8 
                                                },
                                                { FieldConfiguration.Button("ChangeSkipToComplete").WithDataAwareness(new DataAwareChangeConfiguration()
                                                    {
                                                        PropertyName = "IsSkip",
                                                        Type = DataAwareChangeTypeEnum.Equals,
                                                        Value = true
                                                    }), 2
                                                }
                                            }
                                          )
                                        }
                                    }
                                }
                };
            }
        }

        /// <summary>
        /// Display text for the parent record, labelled Item Title, searchable and sortable. It and
        /// ParentSystemClassTitle are dropped from the ForParent grid, where the parent is already
        /// the context.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public String ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public String ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Resolved per row by TraitHelper.GetEditorViewType from the ParentSystemClassID value in
        /// the transform object, not from the ParentSystemClassID property. The empty setter
        /// discards assignments, so the value can only change through that class ID.
        /// EditParentDynamic reads it to choose which view to open.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(GetFromTransformObject<Int32?>("ParentSystemClassID"));
            }
            set { }
        }

        /// <summary>
        /// Constant command that EditParentDynamic reads through GetCommandFromPropertyName, so the
        /// parent's view is opened with EDIT.
        /// </summary>
        [DataField]
        public String EditParentCommand
        {
            get
            {
                return "EDIT";
            }
        }

        /// <summary>
        /// Gives the name the parent's editor expects for its key. The parent type comes from
        /// ParentSystemClassID, and the first of its PrimaryKeyNames is used. EditParentDynamic
        /// passes ParentID under this name. Returns null when there is no class ID, the class ID
        /// maps to no type, the type is not an IGalsanexLinqObject, or it has no key names. Only the
        /// first name is used, so a parent with a composite key gets just one part.
        /// </summary>
        [DataField]
        public String MapParentIDToOnEdit
        {
            get
            {
                Int32? id = GetFromTransformObject<Int32?>("ParentSystemClassID");
                if (id.HasValue)
                {
                    Type t = SystemClass.App.GetType(id.Value);
                    if (t != null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor. A
                        // mapped type without one, or an abstract type, throws here instead of
                        // reaching the null check. The instance exists only to read
                        // PrimaryKeyNames.
                        IGalsanexLinqObject temp = Activator.CreateInstance(t) as IGalsanexLinqObject;
                        if (temp != null)
                        {
                            string[] names = temp.PrimaryKeyNames;
                            if (names.Length > 0) return names[0];
                        }
                    }
                }
                return null;
            }
            set { }
        }

        /// <summary>
        /// Primary key, given a new Guid for new records and marked Hidden and Disabled.
        /// NewFormAdditionalDataFields carries it as data rather than as a visible new-form field.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Lead Status Log")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid LeadStatusLogID
        {
            get;
            set;
        }

        /// <summary>
        /// The ForeignKey attribute names Lead's DateOfLead and this view's LeadTitle.
        /// NewForLeadTemplate likewise shows DateOfLead for the lead in context. ForLead matches
        /// rows on this key through OperatingOnTypeMatchPropertyName.
        /// </summary>
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.OneClick)]
        [ForeignKey(typeof(Lead), "DateOfLead", "LeadTitle", "Lead")]
        [IsRequired]
        [NiceName("Lead")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LeadID
        {
            get;
            set;
        }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead")]
        public String LeadTitle { get; set; }

        /// <summary>
        /// Same foreign-key pattern as LeadID, naming LeadStatus's Title and this view's
        /// LeadStatusTitle. ForLeadStatus matches rows on this key.
        /// </summary>
        [PicklistField(PicklistName = typeof(LeadStatus.LeadStatusPickList), Mode = PicklistMode.OneClick)]
        [ForeignKey(typeof(LeadStatus), "Title", "LeadStatusTitle", "Lead Status")]
        [IsRequired]
        [NiceName("Lead Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LeadStatusID
        {
            get;
            set;
        }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Lead Status")]
        public String LeadStatusTitle { get; set; }

        [IsRequired]
        [NiceName("Begin Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [ManagedDate]
        public virtual DateTime BeginDate
        {
            get;
            set;
        }

        [NiceName("Activity Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [ManagedDate]
        public virtual DateTime? ActivityDate
        {
            get;
            set;
        }

        /// <summary>
        /// Generic link to the record that owns this entry, with ParentSystemClassID giving that
        /// record's type. ParentFinderView.OnSelect and SaveParentFinderNew set both values. The
        /// edit form and the parent-scoped forms remove both fields.
        /// </summary>
        [NiceName("Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ParentID
        {
            get;
            set;
        }

        /// <summary>
        /// Class ID from which EditorViewType and MapParentIDToOnEdit are derived. When it is null,
        /// MapParentIDToOnEdit returns null.
        /// </summary>
        [NiceName("Type of Parent")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Int32? ParentSystemClassID
        {
            get;
            set;
        }

        [NiceName("Notes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        public virtual String Notes
        {
            get;
            set;
        }

        [NiceName("Reason")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(255)]
        public virtual String Reason
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to true for new records and displays as the tw-active or tw-inactive span.
        /// FullForm's template adds the inactive class to entries where it is false. The grid
        /// toolbar's picklist filter is bound to this property.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual Boolean Active { get; set; }

        /// <summary>
        /// Given a NewValue of TheDateTime for new records and marked Disabled. FullForm orders the
        /// timeline by it, newest first.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.TheDateTime)]
        public virtual DateTime Created
        {
            get;
            set;
        }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy
        {
            get;
            set;
        }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.TheDateTime)]
        public virtual DateTime Modified
        {
            get;
            set;
        }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy
        {
            get;
            set;
        }

        /// <summary>
        /// Replaces the state's OperatingOnTypes with a list that starts with LeadStatusLog and is
        /// followed by any types TraitHelper reports for LeadStatusLog. A null result from
        /// TraitHelper leaves only LeadStatusLog. The incoming state is modified in place and also
        /// returned.
        /// </summary>
        public StateConfiguration ChangeForLeadStatusLog(StateConfiguration state)
        {
            List<Type> operatingOnTypes = new List<Type>() { typeof(LeadStatusLog) };
            List<Type> parentTypes = TraitHelper.GetOperatingOnTypesFor<LeadStatusLog>();
            if (parentTypes != null) foreach (var item in parentTypes) operatingOnTypes.AddTo(item);
            state.OperatingOnTypes = operatingOnTypes;
            return state;
        }

        /// <summary>
        /// Adjusts the layout in place. It puts the ParentFinder link first on the top toolbar and
        /// drops New. It then swaps the EditForLeadStatusLogForm entry for EditParentDynamic, so
        /// that entry opens the parent record's own editor.
        /// </summary>
        public LayoutConfiguration ChangeForLeadStatusLogForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForLeadStatusLogForm", "EditParentDynamic");
            return layout;
        }

        /// <summary>
        /// Opens a NEW window for the view named by the row's ViewName property. When that window
        /// returns, every parameter ("*") is handed to SaveParentFinderNew, which stores the new
        /// record as this entry's parent.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName = "ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration()
                    {
                        ActionPropertyName = "SaveParentFinderNew",
                        ReturnParameters = new List<string>() { "*" }
                    })
                };
            }
        }

        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,

                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Accepts the class ID under either casing, trying SystemClassID first.
                        // Example: parameters with SystemClassId = 12 miss on the first lookup and
                        // give 12 from the fallback, which becomes ParentSystemClassID.
                        Int32? systemClassId = p.GetValueOr<Int32?>("SystemClassID", null) ?? p.GetValueOr<Int32?>("SystemClassId", null);
                        Guid? pk = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                        // If either value is missing, nothing is saved and the action still
                        // returns a successful result, so the caller sees no error.
                        if (systemClassId == null || pk == null) return ValidationResult.Successful;

                        // A new LeadStatusLog is built from the same returned parameters and given
                        // the parent link. The lambda then returns whatever
                        // LeadStatusLog.App.Update reports.
                        LeadStatusLog obj = LeadStatusLog.App.New(p);
                        obj.ParentID = pk.Value;
                        obj.ParentSystemClassID = systemClassId.Value;

                        return LeadStatusLog.App.Update(obj);
                    })
                };
            }
        }

        /// <summary>
        /// Opens ParentFinderView in a window, with a parameter map pairing LeadStatusLogID and
        /// ParentID. ParentFinderView.OnSelect is where a picked parent is written to a log entry.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(ParentFinderView),
                    Command = "FIND",
                    Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = new ParameterMap("LeadStatusLogID", "ParentID")
                };
            }
        }

        /// <summary>
        /// Grid scoped to one lead status: Grid passed through RunAdjustment and loaded by
        /// LeadStatusLog.App.GetByLeadStatusID. OperatingOnTypeMatchPropertyName names LeadStatusID
        /// as the property matched against the owning record. Its LayoutCommand must stay equal to
        /// ForLeadStatusForm's.
        /// </summary>
        public virtual StateConfiguration ForLeadStatus
        {
            get
            {
                StateConfiguration toReturn = RunAdjustment(Grid);
                toReturn.Command = "FORLEADSTATUS";
                toReturn.LayoutCommand = "FORLEADSTATUSFORM";
                toReturn.Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App), "GetByLeadStatusID");
                toReturn.OperatingOnTypeMatchPropertyName = "LeadStatusID";
                return toReturn;
            }
        }

        /// <summary>
        /// The LeadStatusTitle column is removed because every row shares the same status. Delete
        /// is renamed to DeleteForLeadStatus in both the context menu and the top toolbar, and
        /// double-clicking a row opens the parent record through EditParentDynamic. The default
        /// grid sort is applied only when no InitialSort exists, and Tree is dropped only when a
        /// bottom toolbar is present.
        /// </summary>
        public virtual LayoutConfiguration ForLeadStatusForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORLEADSTATUSFORM";
                layout.Items.ChangeBy(a =>
                                        a is GridConfiguration,
                                        a =>
                                        {
                                            GridConfiguration grid = a as GridConfiguration;
                                            grid.ColumnSetup.RemoveBy("LeadStatusTitle");
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForLeadStatus"; x.Title = "Remove"; return x; });
                                            grid.DoubleClickPropertyName = "EditParentDynamic";
                                            return grid;
                                        }
                                      );
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForLeadStatus");
                layout.Label = LabelConfiguration.TextOnly("Lead Status Logs");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header for NewForLeadStatusForm; it reads Title from the __view object and shows it in
        /// bold.
        /// </summary>
        [TemplateField]
        public String NewForLeadStatusTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Lead Status Log to Lead Status <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Base New state passed through RunAdjustment, paired with NewForLeadStatusForm through
        /// NEWFORLEADSTATUSFORM, and given a label with only an icon.
        /// </summary>
        public virtual StateConfiguration NewForLeadStatus
        {
            get
            {
                StateConfiguration toReturn = RunAdjustment(New);
                toReturn.Command = "NEWFORLEADSTATUS";
                toReturn.LayoutCommand = "NEWFORLEADSTATUSFORM";
                toReturn.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return toReturn;
            }
        }

        /// <summary>
        /// Drops the LeadStatusID field because the status comes from context, puts the header
        /// template first, and wraps LeadStatusLogID in a fieldset. SaveNewAndContinue is renamed
        /// to SaveNewAndNew before SetEnter is called, so the Enter binding targets the new name.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadStatusForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);

                var save = new ParameterMap("LeadStatusLogTitle", "LeadStatusLogTitle");

                layout.LayoutCommand = "NEWFORLEADSTATUSFORM";
                layout.Items.RemoveBy("LeadStatusID");
                layout.Label.Text = "Add Lead Status Log to Lead Status";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadStatusTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "LeadStatusLogID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead Status Log or create a new one..."),
                        Layout = FieldSetLayout.Small1st1stAnchor,
                        Items = new List<LayoutFieldConfiguration>()
                        { 
                            FieldConfiguration.Auto("LeadStatusLogID").WithSize(SizeConfiguration.Anchor95)}
                    }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the lead status context, paired with EditForLeadStatusForm. That form
        /// removes the LeadStatusID field and marks the first focusable field.
        /// </summary>
        public virtual StateConfiguration EditForLeadStatus
        {
            get
            {
                StateConfiguration toReturn = RunAdjustment(Edit);
                toReturn.Command = "EDITFORLEADSTATUS";
                toReturn.LayoutCommand = "EDITFORLEADSTATUSFORM";
                toReturn.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                return toReturn;
            }
        }

        public virtual LayoutConfiguration EditForLeadStatusForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORLEADSTATUSFORM";
                layout.Items.RemoveBy("LeadStatusID");
                MarkFirstFocusField(layout.Items);
                
                return layout;
            }
        }

        /// <summary>
        /// Delete action renamed for the lead status context; ForLeadStatusForm's menu and toolbar
        /// refer to it by name. Setting Label.Text requires the base Delete label to be non-null.
        /// </summary>
        public virtual ActionConfiguration DeleteForLeadStatus
        {
            get
            {
                ActionConfiguration toReturn = RunAdjustment(Delete);
                toReturn.Command = "DELETEFORLEADSTATUS";
                toReturn.Label.Text = "Remove";
                return toReturn;
            }
        }

        

        /// <summary>
        /// Same pattern as ForLeadStatus, but keyed on LeadID and loaded by GetByLeadID. Its
        /// LayoutCommand pairs it with ForLeadForm.
        /// </summary>
        public virtual StateConfiguration ForLead
        {
            get
            {
                StateConfiguration toReturn = RunAdjustment(Grid);
                toReturn.Command = "FORLEAD";
                toReturn.LayoutCommand = "FORLEADFORM";
                toReturn.Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App), "GetByLeadID");
                toReturn.OperatingOnTypeMatchPropertyName = "LeadID";
                return toReturn;
            }
        }

        /// <summary>
        /// Lead-context version of ForLeadStatusForm. It drops the LeadTitle column, routes Delete
        /// to DeleteForLead in both menu and toolbar, and opens the parent record on double-click.
        /// </summary>
        public virtual LayoutConfiguration ForLeadForm
        {
            get
            {
                var layout = RunAdjustment(GridForm);

                layout.LayoutCommand = "FORLEADFORM";
                layout.Items.ChangeBy(a =>
                                        a is GridConfiguration,
                                        a =>
                                        {
                                            GridConfiguration grid = a as GridConfiguration;
                                            grid.ColumnSetup.RemoveBy("LeadTitle");
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForLead"; x.Title = "Remove"; return x; });
                                            grid.DoubleClickPropertyName = "EditParentDynamic";
                                            return grid;
                                        }
                                      );
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForLead");
                layout.Label = LabelConfiguration.TextOnly("Lead Status Logs");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header for NewForLeadForm; it shows DateOfLead from __view, the same Lead field that the
        /// LeadID foreign key names.
        /// </summary>
        [TemplateField]
        public String NewForLeadTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Lead Status Log to Lead <b>{{#with __view}}{{DateOfLead}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForLead
        {
            get
            {
                StateConfiguration toReturn = RunAdjustment(New);
                toReturn.Command = "NEWFORLEAD";
                toReturn.LayoutCommand = "NEWFORLEADFORM";
                toReturn.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return toReturn;
            }
        }

        /// <summary>
        /// Lead counterpart of NewForLeadStatusForm. It removes LeadID instead of LeadStatusID and
        /// inserts NewForLeadTemplate as the header. The toolbar rename and the Enter binding
        /// follow the same order.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadForm
        {
            get
            {
                var layout = RunAdjustment(NewForm);

                var save = new ParameterMap("LeadStatusLogTitle", "LeadStatusLogTitle");

                layout.LayoutCommand = "NEWFORLEADFORM";
                layout.Items.RemoveBy("LeadID");
                layout.Label.Text = "Add Lead Status Log to Lead";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "LeadStatusLogID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead Status Log or create a new one..."),
                        Layout = FieldSetLayout.Small1st1stAnchor,
                        Items = new List<LayoutFieldConfiguration>()
                        { 
                            FieldConfiguration.Auto("LeadStatusLogID").WithSize(SizeConfiguration.Anchor95)}
                    }
                );
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        public virtual StateConfiguration EditForLead
        {
            get
            {
                StateConfiguration toReturn = RunAdjustment(Edit);
                toReturn.Command = "EDITFORLEAD";
                toReturn.LayoutCommand = "EDITFORLEADFORM";
                toReturn.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-edit");
                return toReturn;
            }
        }

        /// <summary>
        /// Removes the LeadID field for the lead context and marks the first focusable field.
        /// </summary>
        public virtual LayoutConfiguration EditForLeadForm
        {
            get
            {
                var layout = RunAdjustment(EditForm);

                layout.LayoutCommand = "EDITFORLEADFORM";
                layout.Items.RemoveBy("LeadID");
                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Delete action for the lead context, referenced by name from ForLeadForm. Like
        /// DeleteForLeadStatus, it requires a non-null base label.
        /// </summary>
        public virtual ActionConfiguration DeleteForLead
        {
            get
            {
                ActionConfiguration toReturn = RunAdjustment(Delete);
                toReturn.Command = "DELETEFORLEAD";
                toReturn.Label.Text = "Remove";
                return toReturn;
            }
        }

        /// <summary>
        /// Grid of the entries attached to one parent record, built from Grid and loaded by
        /// LeadStatusLog.App.GetByParentID.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                StateConfiguration toReturn = Grid;
                toReturn.Command = "FORPARENT";
                toReturn.LayoutCommand = "FORPARENTFORM";
                toReturn.Method = MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App), "GetByParentID");
                return toReturn;
            }
        }

        /// <summary>
        /// The parent columns are removed because the parent is the context. Double-clicking opens
        /// the log entry itself through EditLeadStatusLog rather than the parent.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var layout = GridForm;

                layout.LayoutCommand = "FORPARENTFORM";
                layout.Items.ChangeBy(a =>
                                        a is GridConfiguration,
                                        a =>
                                        {
                                            GridConfiguration grid = a as GridConfiguration;
                                            grid.ColumnSetup.RemoveBy("ParentID");
                                            grid.ColumnSetup.RemoveBy("ParentTitle");
                                            grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                                            grid.DoubleClickPropertyName = "EditLeadStatusLog";
                                            // The new menu item goes in after Edit, and only then
                                            // is Edit retitled. The retitle matches only the
                                            // PropertyName Edit, so the inserted EditLeadStatusLog
                                            // item keeps its own title.
                                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                                new ContextMenuConfiguration() { PropertyName = "EditLeadStatusLog", Title = "Edit Lead Status Log" });
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Lead Status Log"; return x; });
                                            return grid;
                                        }
                                      );
                AdjustGridSort(layout);
                // Takes the three parent fields out of the list returned by DataFields, as well as
                // out of the grid columns above.
                var forCreateHack = layout.DataFields;
                forCreateHack.Remove("ParentID");
                forCreateHack.Remove("ParentTitle");
                forCreateHack.Remove("ParentSystemClassTitle");
                // Order matters here. EditLeadStatusLog is inserted before the item named Edit
                // while that name still exists, and only afterwards is Edit renamed to
                // EditForParent. Reversing the two steps would leave no item matching Edit.
                // NewForParent is then placed at the front, and EditParentDynamic is removed.
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditLeadStatusLog"));
                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");
                layout.Label = LabelConfiguration.TextOnly("Lead Status Logs");
                
                // CleanupToolbarList runs after all the toolbar edits, and its result is assigned
                // back to TopToolbar.
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                
                return layout;
            }
        }

        /// <summary>
        /// Base New state, renamed and paired with NewForParentForm, with a label that has only an
        /// icon.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                StateConfiguration toReturn = New;
                toReturn.Command = "NEWFORPARENT";
                toReturn.LayoutCommand = "NEWFORPARENTFORM";
                toReturn.Label = LabelConfiguration.TextAndIcon(icon: "tw-icon-addnew");
                return toReturn;
            }
        }

        /// <summary>
        /// Removes both parent fields because the parent is fixed by context, and wraps
        /// LeadStatusLogID in a fieldset. Focus is set to LeadStatusLogID directly rather than
        /// through FirstFocusableField.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var layout = NewForm;

                var save = new ParameterMap("LeadStatusLogTitle", "LeadStatusLogTitle");

                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                layout.Items.ReplaceBy(x => x.PropertyName == "LeadStatusLogID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Lead Status Log or create a new one..."),
                        Layout = FieldSetLayout.Small1st1stAnchor,
                        Items = new List<LayoutFieldConfiguration>()
                        { 
                            FieldConfiguration.Auto("LeadStatusLogID").WithSize(SizeConfiguration.Anchor95)}
                    }
                );
                layout.FocusPropertyName = "LeadStatusLogID";

                return layout;
            }
        }

        /// <summary>
        /// Edit state for the parent context, labelled Edit Active with the relation icon, the same
        /// label EditButtonLabel returns. EditForParentForm removes both parent fields and marks
        /// the first focusable field.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                StateConfiguration toReturn = Edit;
                toReturn.Command = "EDITFORPARENT";
                toReturn.LayoutCommand = "EDITFORPARENTFORM";
                toReturn.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
                return toReturn;
            }
        }

        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var layout = EditForm;

                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        public override LabelConfiguration EditButtonLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
            }
        }

        /// <summary>
        /// Opens this same view with command EDIT in a window and needs a selection. ForParentForm
        /// binds it to double-click, the context menu and the top toolbar.
        /// </summary>
        public virtual ViewLinkConfiguration EditLeadStatusLog
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadStatusLogView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Lead Status Log", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        /// <summary>
        /// Opens this view with command NEW in a window and lists "*" under IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewLeadStatusLog
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadStatusLogView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New LeadStatusLog", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<String>() { "*" }
                };
            }
        }

        /// <summary>
        /// Delete for the parent context, referenced from ForParentForm's toolbar. It clears the
        /// label text instead of renaming it.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                ActionConfiguration toReturn = Delete;
                toReturn.Command = "DELETEFORPARENT";
                toReturn.Label.Text = null;
                return toReturn;
            }
        }

        /// <summary>
        /// Column list with widths. Key, ID and helper columns have width 0. EditorViewType,
        /// MapParentIDToOnEdit and EditParentCommand are listed so that EditParentDynamic can read
        /// their values from the row. The context forms remove LeadTitle, LeadStatusTitle or the
        /// parent columns from this set by name.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList()
                {
                    {"LeadStatusLogID", 0},
                    {"LeadTitle", 120},
                    {"LeadID", 0},
                    {"LeadStatusTitle", 120},
                    {"LeadStatusID", 0},
                    {"BeginDate", 120},
                    {"ActivityDate", 120},
                    {"ParentID", 0},
                    {"ParentTitle", 200},
                    {"EditorViewType", 0},
                    {"MapParentIDToOnEdit", 0},
                    {"EditParentCommand", 0},
                    {"ParentSystemClassID", 0},
                    {"ParentSystemClassTitle", 100},
                    {"Notes", 120},
                    {"Reason", 120},
                    {"Active", 54}
                };
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Lead Status Logs";
            }
        }

        /// <summary>
        /// Default sort is LeadTitle ascending. The context forms call AdjustGridSort only when
        /// their layout has no InitialSort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "LeadTitle",
                    Direction = SortDirection.Ascending
                };

            }
        }

        /// <summary>
        /// Adds a picklist filter on Active after the base toolbar's horizontal spacer and removes
        /// New. New entries therefore come from the context-specific New states and links. Cleanup
        /// runs on what RemoveBy returns.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toReturn = base.GridTopToolbar();
            toReturn.InsertAfter(t => t.Type == ToolbarItemType.HorizontalSpacer, ToolbarItemConfiguration.Picklist(
                    typeof(ActiveColumnFilter),
                    "Active",
                    PrimitiveType.Boolean,
                    "By Active Status",
                    120,
                    false,
                    true,
                    false,
                    true,
                    "true"
                )
            );
            toReturn.RemoveBy("New").Cleanup();
            return toReturn;

        }

        /// <summary>
        /// Opens the parent record's editor instead of this view. The view comes from the row's
        /// EditorViewType and the command from EditParentCommand (EDIT). ParentID is passed under
        /// the name MapParentIDToOnEdit gives. Example: a parent type whose first primary key name
        /// is ItemID receives the row's ParentID as ItemID.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                StateConfiguration toReturn = Edit;
                toReturn.Command = "EDITPARENTDYNAMIC";
                toReturn.GetViewNameFromPropertyName = "EditorViewType";
                toReturn.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                toReturn.GetCommandFromPropertyName = "EditParentCommand";
                toReturn.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return toReturn;
            }
        }

        public override string EditFormTitle
        {
            get
            {
                return "Edit Lead Status Log";
            }
        }

        /// <summary>
        /// Built from the new-form fields so the two forms stay aligned. It uses
        /// OverrideNewFormItems when set, otherwise NewFormFields passed through
        /// AdjustNewFormItems. It then removes the two parent fields and appends the modifiable
        /// fieldset for LeadStatusLogID. Fields added to NewFormFields therefore also appear on the
        /// edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var orig = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                orig.RemoveBy("ParentID");
                orig.RemoveBy("ParentSystemClassID");
                orig.Add(GetModifiableFieldset("LeadStatusLogID"));
                return orig;
            }
        }

        /// <summary>
        /// Starts from NewFormAdditionalDataFields and appends the audit, parent and title fields,
        /// skipping any name already present. With the current new-form list of only
        /// LeadStatusLogID, ten names are appended, for 11 in total.
        /// </summary>
        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                var orig = NewFormAdditionalDataFields.ToList();
                if (!orig.Contains("Created")) orig.Add("Created");
                if (!orig.Contains("CreatedBy")) orig.Add("CreatedBy");
                if (!orig.Contains("Modified")) orig.Add("Modified");
                if (!orig.Contains("ModifiedBy")) orig.Add("ModifiedBy");
                if (!orig.Contains("ParentID")) orig.Add("ParentID");
                if (!orig.Contains("ParentSystemClassID")) orig.Add("ParentSystemClassID");
                if (!orig.Contains("ParentTitle")) orig.Add("ParentTitle");
                if (!orig.Contains("ParentSystemClassTitle")) orig.Add("ParentSystemClassTitle");
                if (!orig.Contains("LeadTitle")) orig.Add("LeadTitle");
                if (!orig.Contains("LeadStatusTitle")) orig.Add("LeadStatusTitle");

                return orig.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get
            {
                return "Add Lead Status Log";
            }
        }

        /// <summary>
        /// Nine fields in display order. LeadStatusLogID is not among them;
        /// NewFormAdditionalDataFields carries it as data. The context forms remove LeadID,
        /// LeadStatusID or the parent fields from this set.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("LeadID"),
                    FieldConfiguration.Auto("LeadStatusID"),
                    FieldConfiguration.Auto("BeginDate"),
                    FieldConfiguration.Auto("ActivityDate"),
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("Notes"),
                    FieldConfiguration.Auto("Reason"),
                    FieldConfiguration.Auto("Active")
                };

            }
        }

        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                return new String[] { "LeadStatusLogID" };
            }
        }

        /// <summary>
        /// Parent picker for log entries. OnSelect builds a new LeadStatusLog from the incoming
        /// parameters, writes the chosen parent's ID and class ID, and takes LeadStatusLogID from
        /// PrimaryKeyID, using Guid.Empty when that parameter is absent. It returns
        /// LeadStatusLog.App.Update's result.
        /// </summary>
        public class ParentFinderView : ParentFinderView<LeadStatusLog, LeadStatusLog>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var temp = LeadStatusLog.App.New(Parameters);
                temp.ParentID = ParentID;
                temp.ParentSystemClassID = ParentSystemClassID;
                temp.LeadStatusLogID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return LeadStatusLog.App.Update(temp);
            }

            public override List<Type> OperatingOnTypes
            {
                get
                {
                    return new List<Type>()
                    {
                        typeof(LeadStatusLog)
                    };
                }
            }

            /// <summary>
            /// Pick-list creation whose TargetType is LeadStatusLog.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            { 
                public override Type TargetType
                {
                    get
                    {
                        return typeof(LeadStatusLog);
                    }
                }
            }
        }

        /// <summary>
        /// Join-style composite view over LeadStatusLog. It repeats the entity's data fields and
        /// reads rows through SearchComposites. It exposes LeadStatusLog.App's New, Update,
        /// NewComposite and UpdateComposite as delegates for quick add and save. Its settings have
        /// empty setters, so they keep the values their getters return.
        /// </summary>
        public class NiceView :
            NiceOpenJoinCrudViewBase<
            LeadStatusLog,
            LeadStatusLog.Full,
            LeadStatusLog.App,
            tw_LeadStatusLog,
            Guid,
            LeadStatusLog,
            LeadStatusLog.Composite,
            Guid,
            LeadStatusLogView.NiceView
            >
        {
            /// <summary>
            /// The key and fields below repeat the outer view's declarations and attributes.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.Guid)]
            [IsRequired]
            [NiceName("Lead Status Log")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid LeadStatusLogID
            {
                get;
                set;
            }

            [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.OneClick)]
            [ForeignKey(typeof(Lead), "DateOfLead", "LeadTitle", "Lead")]
            [IsRequired]
            [NiceName("Lead")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid LeadID
            {
                get;
                set;
            }

            [PicklistField(PicklistName = typeof(LeadStatus.LeadStatusPickList), Mode = PicklistMode.OneClick)]
            [ForeignKey(typeof(LeadStatus), "Title", "LeadStatusTitle", "Lead Status")]
            [IsRequired]
            [NiceName("Lead Status")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid LeadStatusID
            {
                get;
                set;
            }

            [IsRequired]
            [NiceName("Begin Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [ManagedDate]
            public virtual DateTime BeginDate
            {
                get;
                set;
            }

            [NiceName("Activity Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
            [ManagedDate]
            public virtual DateTime? ActivityDate
            {
                get;
                set;
            }

            [NiceName("Notes")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(255)]
            public virtual String Notes
            {
                get;
                set;
            }

            [NiceName("Reason")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(255)]
            public virtual String Reason
            {
                get;
                set;
            }

            [IsRequired]
            [NiceName("Active")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
            [NewValue(true)]
            public virtual Boolean Active { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.TheDateTime)]
            public virtual DateTime Created
            {
                get;
                set;
            }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy
            {
                get;
                set;
            }

            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.TheDateTime)]
            public virtual DateTime Modified
            {
                get;
                set;
            }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy
            {
                get;
                set;
            }

            [DataField]
            [NiceName("Lead Status")]
            public string LeadStatusTitle { get; set; }

            [DataField]
            [NiceName("Lead")]
            public string LeadTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// The phase, order, code and skip properties here carry no DataField attribute, unlike
            /// the properties above them.
            /// </summary>
            public int LeadPhaseOrder { get; set; }
            public string LeadPhaseTitle { get; set; }
            public string LeadPhaseCode { get; set; }
            public Guid? LeadPhaseID { get; set; }

            public int LeadStatusOrder { get; set; }
            public string LeadStatusCode { get; set; }
            public string LeadStatusTypeTitle { get; set; }

            public bool IsLastAndIsSkip { get; set; }
            public bool IsSkip { get; set; }

            /// <summary>
            /// Adds LeadStatusLog to the OperatingOnTypes list of the base Grid state, which must
            /// therefore be non-null.
            /// </summary>
            public override StateConfiguration Grid
            {
                get
                {
                    StateConfiguration toReturn = base.Grid;
                    toReturn.OperatingOnTypes.Add(typeof(LeadStatusLog));
                    return toReturn;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // When set, OverrideGridMethodConfiguration takes precedence. Otherwise
                    // reflection picks the public SearchComposites overload that takes a Guid and
                    // a QueryModifier; if no such method exists, GetMethod returns null.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(LeadStatusLog.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// Both the main view and the join-concern view point back to LeadStatusLogView. As
            /// with the other overrides here, the setter ignores assignments.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(LeadStatusLogView);
                }
                set
                { }
            }

            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(LeadStatusLogView);
                }
                set
                { }
            }

            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "LeadStatusLogTitle";
                }
                set
                { }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return @"Please provide a Lead Status Log!";
                }
                set
                { }
            }

            public override string QuickSaveMask
            {
                get
                {
                    return @"Saving Lead Status Log";
                }
                set
                { }
            }

            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Lead Status Log...";
                }
                set
                { }
            }

            /// <summary>
            /// Method-group conversion: the delegate's Guid, int signature selects the matching
            /// overload of LeadStatusLog.App.New, not the one taking a parameter dictionary that is
            /// used elsewhere in this view.
            /// </summary>
            public override Func<Guid, int, LeadStatusLog> MethodForNewJoinObject
            {
                get
                {
                    return LeadStatusLog.App.New;
                }
                set
                { }
            }

            public override Func<LeadStatusLog, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return LeadStatusLog.App.Update;
                }
                set
                { }
            }


            /// <summary>
            /// NewComposite and UpdateComposite are bound the same way, through method-group
            /// conversion to the delegate types.
            /// </summary>
            public override Func<Guid, int, string, LeadStatusLog.Composite> MethodForNewComposite
            {
                get
                {
                    return LeadStatusLog.App.NewComposite;
                }
                set
                { }
            }

            public override Func<LeadStatusLog.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return LeadStatusLog.App.UpdateComposite;
                }
                set
                { }
            }
        }
    }
}
