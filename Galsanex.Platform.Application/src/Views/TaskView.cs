/*
 * Describes how Task records are listed, created, edited, closed and linked to parent records,
 * through attributed properties and configuration objects. The attributed data fields feed the
 * grid and form builders. Computed getters such as PastDue, EditorViewType and MapParentIDToOnEdit
 * derive their values from the current transform object. State properties set a Command and
 * usually a LayoutCommand, and the layout property carrying the same LayoutCommand supplies the
 * form, so a state and its layout must be renamed together. Context variants for task types,
 * users, templates and parents copy the shared Grid, New, Edit and Delete configurations under new
 * commands. Marking complete runs from MarkComplete through MarkCompleteForm, whose trigger
 * subview fills TasksSetToTrigger for SaveMarkComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Fast = Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind this view to the Task entity, its Full and App companions, the
    /// tw_Task row type and a Guid key. Most properties below come in pairs: a StateConfiguration
    /// or action that sets a LayoutCommand string, and a LayoutConfiguration that sets the same
    /// string. Renaming only one side of a pair breaks the link between them.
    /// </summary>
    public class TaskView : CrudViewBaseSimple<Task, Task.Full, Task.App, tw_Task, Guid>
    {
        /// <summary>The Task records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Task.App), "GetByParentSystemClassID"));

        #region Data fields
        /// <summary>
        /// Display-only title column; it has no foreign key attribute, so its value comes from
        /// whatever query fills the row.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Type")]
        public string TypeTitle { get; set; }

        /// <summary>
        /// Backs the template picker in AddFromTemplateForm. ChangeNewForTaskTemplate also maps
        /// CreatedFromTaskTemplateID onto this name, so the picker and the template-context
        /// creation both arrive under TaskTemplateID.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Remote)]
        public Guid TaskTemplateID { get; set; }

        /// <summary>
        /// OverrideGridColumns shows this title, while GridColumns and the TaskTemplate foreign key
        /// on CreatedFromTaskTemplateID fill CreatedFromTaskTemplateTitle instead. Check which of
        /// the two a grid uses before moving either one.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Created From Template")]
        public string CreatedFromTemplateTitle { get; set; }

        [DataField]
        public string ProviderUserKey { get; set; }

        /// <summary>
        /// Read by ShowPossibleForm. When this is false, the Include checkbox for that possible
        /// trigger is disabled, so a non-optional trigger keeps whatever Include value it arrived
        /// with.
        /// </summary>
        [DataField]
        [NiceName("Is Optional")]
        public bool IsOptional { get; set; }

        /// <summary>
        /// A per-row checkbox value in the possible-trigger list. SaveMarkComplete runs it through
        /// Convert.ToBoolean and keeps a trigger only when the result is true.
        /// </summary>
        [DataField]
        public bool Include { get; set; }

        /// <summary>
        /// The identifier SaveMarkComplete collects for each included trigger. It parses the value
        /// with new Guid(Convert.ToString(...)), so it must arrive as a Guid or as a parsable Guid
        /// string.
        /// </summary>
        [DataField]
        public Guid TaskTriggerID { get; set; }

        /// <summary>
        /// Holds each task's possible triggers in MarkCompleteList. The POSSIBLETRIGGERS subview
        /// there binds to this property with local data, so its rows come from this list rather
        /// than from a fresh query.
        /// </summary>
        [DataField]
        public List<Task> TriggerTasks { get; set; }

        /// <summary>
        /// Each template block renders only when its date exists. A closed row with only
        /// CompletedDateTime shows "Completed" plus the date, and a row with both dates set shows
        /// both phrases one after the other.
        /// </summary>
        [DataField]
        [NiceName("Closed Information")]
        [TemplateColumnDisplay(TemplateText = "{{#exists CompletedDateTime}}Completed {{date CompletedDateTime \"m/d/y g:ia\"}}{{/exists}}{{#exists CancelledDateTime}}Cancelled {{date CancelledDateTime \"m/d/y g:ia\"}}{{/exists}}")]
        public string ClosedInformation { get; set; }

        [Hidden]
        [DataField]
        public string CompletedTimeString
        {
            get
            {
                // Reads the raw value from the transform object instead of a stored field, so the
                // result follows whatever row is currently being transformed.
                var completed = GetFromTransformObject<DateTime?>("CompletedDateTime");
                // A null completion date yields the literal "never". Otherwise only the time part
                // is kept, formatted by the current culture's short time pattern; for example,
                // 14:05 renders as "2:05 PM" under en-US.
                return completed.HasValue ? completed.Value.ToShortTimeString() : "never";
            }
            // Assignments are discarded, so every read recomputes the value from
            // CompletedDateTime.
            set { }
        }

        [Hidden]
        [DataField]
        public bool PastDue
        {
            get
            {
                // Unlike CompletedTimeString, this reads a non-nullable DateTime, because
                // DueDateTime is a required field.
                var due = GetFromTransformObject<DateTime>("DueDateTime");
                // The due time is compared with the current UTC clock. For a due time of 09:00 and
                // a UTC time of 10:00 the result is true, and DueInformation then switches to the
                // red banner with the Past Due note.
                return due < DateTime.UtcNow;
            }
            // The setter is a no-op, so PastDue can never be saved or overridden from input; it is
            // always derived.
            set { }
        }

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

        [DataField]
        public Type EditorViewType
        {
            // Turns ParentSystemClassID into the editor view type for the parent record.
            // EditParent and EditParentDynamic read this property through
            // GetViewNameFromPropertyName, and the grids carry it as a zero-width column so the
            // selected row supplies it.
            get { return TraitHelper.GetEditorViewType(GetFromTransformObject<int?>("ParentSystemClassID")); }
            set { }
        }

        /// <summary>
        /// A constant command that the parent-edit links read through GetCommandFromPropertyName,
        /// so the parent's editor always opens in its EDIT state. There is no setter, unlike the
        /// other computed fields.
        /// </summary>
        [DataField]
        public string EditParentCommand
        {
            get { return "EDIT"; }
        }

        /// <summary>
        /// Tells EditParent and EditParentDynamic which key name the parent's editor expects for
        /// ParentID. The parent type is resolved from ParentSystemClassID and instantiated through
        /// its parameterless constructor, and the first primary key name is taken. The result is
        /// null when the class id is null, the type is unknown, the type is not IGalsanexLinqObject,
        /// or it has no keys. With a composite key only the first name is used.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                var parentSystemClassId = GetFromTransformObject<int?>("ParentSystemClassID");
                if (parentSystemClassId.HasValue)
                {
                    var parentType = SystemClass.App.GetType(parentSystemClassId.Value);
                    if (parentType != null)
                    {
                        // Activator.CreateInstance throws MissingMethodException when the parent
                        // type has no public parameterless constructor. The "as" cast only covers
                        // types that construct but are not IGalsanexLinqObject.
                        var parentObject = Activator.CreateInstance(parentType) as IGalsanexLinqObject;
                        if (parentObject != null)
                        {
                            var keyNames = parentObject.PrimaryKeyNames;
                            if (keyNames.Length != 0)
                                return keyNames[0];
                        }
                    }
                }
                return null;
            }
            // Assignments are ignored; the key name is always recomputed from ParentSystemClassID.
            set { }
        }

        /// <summary>
        /// NewGuid gives every new form its own key before saving. The field is hidden and disabled
        /// on plain forms. The New...Form variants re-expose it inside a fieldset, and
        /// ParentFinderView.OnSelect overwrites it from PrimaryKeyID.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Task")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid TaskID { get; set; }

        /// <summary>
        /// Together with ParentSystemClassID this forms a loose link: ParentID is the parent's key,
        /// and the class id says which kind of record that key belongs to. Neither field alone
        /// identifies the parent.
        /// </summary>
        [NiceName("Item Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ParentID { get; set; }

        /// <summary>
        /// A local-mode picklist, so the system class list is loaded with the form. The foreign key
        /// fills ParentSystemClassTitle, which ParentDescription and the Item Type column display.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Local)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [NiceName("Item Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? ParentSystemClassID { get; set; }

        /// <summary>
        /// Required and capped at 100 characters. NewValue("") seeds an empty string rather than
        /// null, so the field starts empty but non-null.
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
        /// Capped at 1000 characters and edited as a text area. The MarkCompleteInformation and
        /// BulkInformation templates print it below the title.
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
        /// The foreign key fills AssignedUserTitle from the user's UserName. The user-context forms
        /// remove this field, because the user comes from the surrounding context.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(User), "UserName", "AssignedUserTitle", "Assigned User")]
        [NiceName("Assigned User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? AssignedUserID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Assigned User")]
        public string AssignedUserTitle { get; set; }

        /// <summary>
        /// Set when a task is made from a template. ForTaskTemplate filters on it, and
        /// AdjustNewFormItems removes it from the generic new form.
        /// </summary>
        [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(TaskTemplate), "Title", "CreatedFromTaskTemplateTitle", "CreatedFromTaskTemplate")]
        [NiceName("Created From Task Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? CreatedFromTaskTemplateID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Created From Task Template")]
        public string CreatedFromTaskTemplateTitle { get; set; }

        /// <summary>
        /// FirstItem makes a new task default to the first entry of the task type picklist instead
        /// of staying empty.
        /// </summary>
        [NewValue(NewValue.SpecialValue.FirstItem)]
        [PicklistField(PicklistName = typeof(TaskType.TaskTypePickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(TaskType), "Title", "TaskTypeTitle", "TaskType")]
        [NiceName("Task Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? TaskTypeID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Task Type")]
        public string TaskTypeTitle { get; set; }

        /// <summary>
        /// Required and seeded with the current time. It drives PastDue, the DueInformation banner
        /// and the grid sort, and the edit form hides it once IsClosed is true.
        /// </summary>
        [IsRequired]
        [NiceName("Due Date Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDateTime]
        public virtual DateTime DueDateTime { get; set; }

        /// <summary>
        /// Defaults to 0. It appears in the grid and in the horizontal group with IsPrivate on both
        /// the new and the edit form.
        /// </summary>
        [NiceName("Priority Level")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        public virtual int PriorityLevel { get; set; }

        [NiceName("Is Private")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsPrivate { get; set; }

        /// <summary>
        /// Defaults to 0. AdjustNewFormItems removes it, so the generic new form does not show it.
        /// </summary>
        [NiceName("Minutes Till Due")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        public virtual int MinutesTillDue { get; set; }

        /// <summary>
        /// The switch for most of the data-aware behaviour. When it is true, the edit form hides
        /// DueDateTime and the complete/cancel buttons, shows CompletedDateTime, and the grid
        /// disables the MarkComplete button.
        /// </summary>
        [NiceName("Is Closed")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Yes</span>", "<span class='tw-inactive'>No</span>", "unknown")]
        [NewValue(false)]
        public virtual bool IsClosed { get; set; }

        /// <summary>
        /// The foreign key fills ClosedByTitle, which CompletedInformation prints as the user who
        /// completed the task.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Remote)]
        [ForeignKey(typeof(User), "UserName", "ClosedByTitle", "Closed By")]
        [NiceName("Closed By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ClosedBy { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Closed By")]
        public string ClosedByTitle { get; set; }

        /// <summary>
        /// CompletedInformation and ClosedInformation each check this date separately from
        /// CancelledDateTime, so the close reason is read from which date is set, not from
        /// IsClosed.
        /// </summary>
        [NiceName("Completed")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDateTime]
        public virtual DateTime? CompletedDateTime { get; set; }

        /// <summary>
        /// When this is set on a closed task, CompletedInformation shows the cancellation banner.
        /// </summary>
        [NiceName("Cancelled")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDateTime]
        public virtual DateTime? CancelledDateTime { get; set; }

        [NiceName("Estimated Minutes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? EstimatedMinutes { get; set; }

        [NiceName("Total Minutes")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? TotalMinutes { get; set; }

        /// <summary>
        /// Defaults to true. GridTopToolbar adds an Active Status filter picklist that starts at
        /// "true", so inactive tasks are hidden until the filter is changed.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Disabled and seeded with the current time. EditFormAdditionalDataFields adds Created,
        /// CreatedBy, Modified and ModifiedBy, so the edit form still loads the audit values.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateAndTime)]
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
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateAndTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region Action configurations

        #region AdhocConfigurations
        /// <summary>
        /// Opens a NEW state whose view name is read from the row's ViewName property. When that
        /// window returns, it runs SaveParentFinderNew with every returned parameter, because "*"
        /// passes them all through.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                var slv = new ViewLinkConfiguration()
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

                return slv;
            }
        }

        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                var aa = new ActionConfiguration()
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Both spellings of the class id key are accepted; the uppercase ID is
                        // tried first. For example, a return payload holding only SystemClassId =
                        // 7 still resolves to 7.
                        var systemClassId = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                        var parentId = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                        // When either the class id or PrimaryKeyID is missing, nothing is saved
                        // and success is returned, so the caller sees no error.
                        if (systemClassId == null)
                            return ValidationResult.Successful;

                        if (parentId == null)
                            return ValidationResult.Successful;

                        // The task is built from the same parameter set. Its parent link is then
                        // pointed at the record that was just created, and the validation result
                        // from Update is returned to the caller.
                        var task = Task.App.New(p);
                        task.ParentID = parentId.Value;
                        task.ParentSystemClassID = systemClassId.Value;
                        return Task.App.Update(task);
                    })
                };
                return aa;
            }
        }

        /// <summary>
        /// Opens the nested ParentFinderView in a window. The parameter map pairs TaskID with
        /// ParentID, which is how OnSelect below later gets the task's key as PrimaryKeyID.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                var slc = new ViewLinkConfiguration()
                    {
                        ViewName = typeof(ParentFinderView), //Should map to a view
                        Command = "FIND",
                        Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
                        Launch = LaunchConfiguration.Window,
                        ParameterMapping = new ParameterMap("TaskID", "ParentID")
                    };
                return slc;
            }
        }
        #endregion

        #region TaskType

        public virtual StateConfiguration ForTaskType
        {
            get
            {
                // RunAdjustment is applied to Grid before the command fields are overwritten, so
                // any adjustments still happen before this state is re-keyed.
                var grid = RunAdjustment(Grid);

                grid.Command = "FORTASKTYPE";
                grid.LayoutCommand = "FORTASKTYPEFORM";
                // The grid is filled by Task.App.GetByTaskTypeID, named by a string.
                // OperatingOnTypeMatchPropertyName ties the grid to the record whose TaskTypeID
                // matches.
                grid.Method = MethodConfiguration.MethodInvoke(typeof (Task.App), "GetByTaskTypeID");
                grid.OperatingOnTypeMatchPropertyName = "TaskTypeID";
                return grid;
            }
        }

        public virtual LayoutConfiguration ForTaskTypeForm
        {
            get
            {
                // This starts from the adjusted shared grid form. Every change below is a rewrite
                // of that copy, so the default grid form is not affected.
                var form = RunAdjustment(GridForm);

                form.LayoutCommand = "FORTASKTYPEFORM";
                //Deal with the grid
                form.Items.ChangeBy(a => a is GridConfiguration, 
                                    a =>
                                        {
                                            // Only items that passed the GridConfiguration type
                                            // test reach this lambda, so the cast to
                                            // GridConfiguration succeeds here.
                                            var grid = a as GridConfiguration;

                                            //Remove task type column
                                            grid.ColumnSetup.RemoveBy("TaskTypeTitle");

                                            //Change edit context menu option to use the parent
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                                                      x =>
                                                                          {
                                                                              // Delete is redirected to DeleteForTaskType and
                                                                              // retitled "Remove", so the context menu and the
                                                                              // toolbar both use the task-type variant.
                                                                              x.PropertyName = "DeleteForTaskType";
                                                                              x.Title = "Remove";
                                                                              return x;
                                                                          });
                                            // A double-click opens the parent record's editor
                                            // through EditParentDynamic instead of editing the
                                            // task.
                                            grid.DoubleClickPropertyName = "EditParentDynamic";
                                            return grid;
                                        });

                // A sort already set on the form is kept; AdjustGridSort runs only when no initial
                // sort exists.
                if (form.InitialSort == null)
                    AdjustGridSort(form);

                // The toolbar Delete gets the same redirect as the context menu, so both call
                // DeleteForTaskType.
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskType");
                form.Label = LabelConfiguration.TextOnly("Tasks");

                //Remove the tree button too, since that wont work into these things
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                // Focus is computed after every item change above, so the field it picks is one
                // that is still on the form.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                //Main grid form is ok
                return form;
            }
        }

        /// <summary>
        /// Rendered as the first item of NewForTaskTypeForm. It prints the Title found under
        /// __view, the data of the surrounding view, inside the header.
        /// </summary>
        [TemplateField]
        public string NewForTaskTypeTemplate => "<div class='tw-info-header'>Add Task to Task Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForTaskType
        {
            get
            {
                // This derives from the shared New state. Only the command, the layout link and
                // the icon-only label change.
                var newView = RunAdjustment(New);
                newView.Command = "NEWFORTASKTYPE";
                newView.LayoutCommand = "NEWFORTASKTYPEFORM"; //In this case, it makes sense to use the New Form
                newView.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newView;
            }
        }

        public virtual LayoutConfiguration NewForTaskTypeForm
        {
            get
            {
                // TaskTypeID is removed because the task type comes from the context instead of a
                // picker. The header template then goes in at index 0.
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORTASKTYPEFORM";
                form.Items.RemoveBy("TaskTypeID");
                form.Label.Text = "Add Task to Task Type";

                //Add in the template
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTypeTemplate"));

                // Put in a helpful span
                form.Items.ReplaceBy(x => x.PropertyName == "TaskID",
                                     new FieldSetConfiguration()
                                     {
                                         Label = LabelConfiguration.TextOnly("Find an existing Task or create a new one..."),
                                         Layout = FieldSetLayout.FlowPanel,
                                         Items = new List<LayoutFieldConfiguration>()
                                         {
                                             FieldConfiguration.Auto("TaskID")
                                                               .WithSize(SizeConfiguration.Anchor95)
                                         }
                                     });

                //Fix the buttons
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Enter triggers SaveNewAndNew, the same action the toolbar rename just put in
                // place of SaveNewAndContinue.
                form.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is worked out after TaskID is wrapped in its fieldset, so the search field
                // inside the wrapper can be found.
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForTaskType
        {
            get
            {
                // The shared Edit state is reused with a new command, a new layout link and an
                // icon-only label.
                var view = RunAdjustment(Edit);
                view.Command = "EDITFORTASKTYPE";
                view.LayoutCommand = "EDITFORTASKTYPEFORM";
                view.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return view;
            }
        }

        public virtual LayoutConfiguration EditForTaskTypeForm
        {
            get
            {
                // As on the new form, TaskTypeID is removed from the edit form;
                // MarkFirstFocusField then flags the first focusable field that remains.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORTASKTYPEFORM";
                form.Items.RemoveBy("TaskTypeID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForTaskType
        {
            get
            {
                // Derives from the shared Delete action with a new command and the text "Remove",
                // matching the retitled grid menu entry.
                var ac = RunAdjustment(Delete);
                ac.Command = "DELETEFORTASKTYPE";
                ac.Label.Text = "Remove";

                return ac;
            }
        }
        #endregion

        #region User
        public virtual StateConfiguration ForUser
        {
            get
            {
                // Same construction as ForTaskType, but it is filled by GetByAssignedUserID and
                // matched on AssignedUserID.
                var grid = RunAdjustment(Grid);

                grid.Command = "FORUSER";
                grid.LayoutCommand = "FORUSERFORM";
                grid.Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetByAssignedUserID");
                grid.OperatingOnTypeMatchPropertyName = "AssignedUserID";
                return grid;
            }
        }

        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                // Mirrors ForTaskTypeForm: it drops the AssignedUserTitle column, routes Delete to
                // DeleteForUser and makes a double-click edit the parent.
                var form = RunAdjustment(GridForm);

                form.LayoutCommand = "FORUSERFORM";
                //Deal with the grid
                form.Items.ChangeBy(a => a is GridConfiguration,
                                    a =>
                                    {
                                        var grid = a as GridConfiguration;

                                        //Remove column
                                        grid.ColumnSetup.RemoveBy("AssignedUserTitle");

                                        //Change edit context menu option to use the parent
                                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                                                  x =>
                                                                  {
                                                                      x.PropertyName = "DeleteForUser";
                                                                      x.Title = "Remove";
                                                                      return x;
                                                                  });
                                        grid.DoubleClickPropertyName = "EditParentDynamic";
                                        return grid;
                                    });

                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
                form.Label = LabelConfiguration.TextOnly("Tasks");

                //Remove the tree button too, since that wont work into these things
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                //Main grid form is ok
                return form;
            }
        }

        /// <summary>
        /// The header for NewForUserForm. It prints UserName from __view, not Title as the other
        /// two headers do.
        /// </summary>
        [TemplateField]
        public string NewForUserTemplate => "<div class='tw-info-header'>Add Task to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForUser
        {
            get
            {
                // Same pattern as NewForTaskType, keyed to NEWFORUSERFORM.
                var newView = RunAdjustment(New);
                newView.Command = "NEWFORUSER";
                newView.LayoutCommand = "NEWFORUSERFORM"; //In this case, it makes sense to use the New Form
                newView.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newView;
            }
        }

        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                // AssignedUserID is removed because the user comes from the context. The rest
                // matches NewForTaskTypeForm.
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORUSERFORM";
                form.Items.RemoveBy("AssignedUserID");
                form.Label.Text = "Add Task to User";

                //Add in the template
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));

                // Put in a helpful span
                form.Items.ReplaceBy(x => x.PropertyName == "TaskID",
                                     new FieldSetConfiguration()
                                     {
                                         Label = LabelConfiguration.TextOnly("Find an existing Task or create a new one..."),
                                         Layout = FieldSetLayout.FlowPanel,
                                         Items = new List<LayoutFieldConfiguration>()
                                         {
                                             FieldConfiguration.Auto("TaskID")
                                                               .WithSize(SizeConfiguration.Anchor95)
                                         }
                                     });

                //Fix the buttons
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForUser
        {
            get
            {
                // The user-context copy of Edit, linked to EDITFORUSERFORM.
                var view = RunAdjustment(Edit);
                view.Command = "EDITFORUSER";
                view.LayoutCommand = "EDITFORUSERFORM";
                view.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return view;
            }
        }

        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
                // Only the assigned-user picker is removed; every other edit field stays.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORUSERFORM";
                form.Items.RemoveBy("AssignedUserID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
                // The user-context Delete labelled "Remove", the target of the ForUserForm menu
                // and toolbar redirects.
                var ac = RunAdjustment(Delete);
                ac.Command = "DELETEFORUSER";
                ac.Label.Text = "Remove";

                return ac;
            }
        }
        #endregion

        #region TaskTemplate
        public virtual StateConfiguration ForTaskTemplate
        {
            get
            {
                // Same construction, filled by GetByCreatedFromTaskTemplateID and matched on
                // CreatedFromTaskTemplateID.
                var grid = RunAdjustment(Grid);

                grid.Command = "FORTASKTEMPLATE";
                grid.LayoutCommand = "FORTASKTEMPLATEFORM";
                grid.Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetByCreatedFromTaskTemplateID");
                grid.OperatingOnTypeMatchPropertyName = "CreatedFromTaskTemplateID";
                return grid;
            }
        }

        public virtual LayoutConfiguration ForTaskTemplateForm
        {
            get
            {
                // Mirrors the other context grids. It drops the CreatedFromTaskTemplateTitle
                // column and routes Delete to DeleteForTaskTemplate.
                var form = RunAdjustment(GridForm);

                form.LayoutCommand = "FORTASKTEMPLATEFORM";
                //Deal with the grid
                form.Items.ChangeBy(a => a is GridConfiguration,
                                    a =>
                                    {
                                        var grid = a as GridConfiguration;

                                        //Remove column
                                        grid.ColumnSetup.RemoveBy("CreatedFromTaskTemplateTitle");

                                        //Change edit context menu option to use the parent
                                        grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                                                  x =>
                                                                  {
                                                                      x.PropertyName = "DeleteForTaskTemplate";
                                                                      x.Title = "Remove";
                                                                      return x;
                                                                  });
                                        grid.DoubleClickPropertyName = "EditParentDynamic";
                                        return grid;
                                    });

                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForTaskTemplate");
                form.Label = LabelConfiguration.TextOnly("Tasks");

                //Remove the tree button too, since that wont work into these things
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                //Main grid form is ok
                return form;
            }
        }

        /// <summary>
        /// The header for NewForTaskTemplateForm, printing the Title found under __view.
        /// </summary>
        [TemplateField]
        public string NewForTaskTemplateTemplate => "<div class='tw-info-header'>Add Task to Task Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForTaskTemplate
        {
            get
            {
                // The template-context copy of New, linked to NEWFORTASKTEMPLATEFORM.
                var newView = RunAdjustment(New);
                newView.Command = "NEWFORTASKTEMPLATE";
                newView.LayoutCommand = "NEWFORTASKTEMPLATEFORM"; //In this case, it makes sense to use the New Form
                newView.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newView;
            }
        }

        public virtual LayoutConfiguration NewForTaskTemplateForm
        {
            get
            {
                // CreatedFromTaskTemplateID is removed because the template comes from the
                // context; the header template and the TaskID fieldset are added as in the other
                // new forms.
                var form = RunAdjustment(NewForm);

                form.LayoutCommand = "NEWFORTASKTEMPLATEFORM";
                form.Items.RemoveBy("CreatedFromTaskTemplateID");
                form.Label.Text = "Add Task to Task Template";

                //Add in the template
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplateTemplate"));

                // Put in a helpful span
                form.Items.ReplaceBy(x => x.PropertyName == "TaskID",
                                     new FieldSetConfiguration()
                                     {
                                         Label = LabelConfiguration.TextOnly("Find an existing Task or create a new one..."),
                                         Layout = FieldSetLayout.FlowPanel,
                                         Items = new List<LayoutFieldConfiguration>()
                                         {
                                             FieldConfiguration.Auto("TaskID")
                                                               .WithSize(SizeConfiguration.Anchor95)
                                         }
                                     });

                //Fix the buttons
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForTaskTemplate
        {
            get
            {
                // The template-context copy of Edit, linked to EDITFORTASKTEMPLATEFORM.
                var view = RunAdjustment(Edit);
                view.Command = "EDITFORTASKTEMPLATE";
                view.LayoutCommand = "EDITFORTASKTEMPLATEFORM";
                view.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return view;
            }
        }

        public virtual LayoutConfiguration EditForTaskTemplateForm
        {
            get
            {
                // Only the template picker is removed from the edit form.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORTASKTEMPLATEFORM";
                form.Items.RemoveBy("CreatedFromTaskTemplateID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForTaskTemplate
        {
            get
            {
                // The template-context Delete labelled "Remove".
                var ac = RunAdjustment(Delete);
                ac.Command = "DELETEFORTASKTEMPLATE";
                ac.Label.Text = "Remove";

                return ac;
            }
        }
        #endregion

        #region Parents
        public virtual StateConfiguration ForParent
        {
            get
            {
                // Grid is taken without RunAdjustment, and no OperatingOnTypeMatchPropertyName is
                // set, unlike the task type, user and template grids. Rows come from
                // GetByParentID.
                var grid = Grid;
                grid.Command = "FORPARENT";
                grid.LayoutCommand = "FORPARENTFORM";
                grid.Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetByParentID");
                return grid;
            }
        }

        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                // GridForm is likewise used as it is. The parent columns are removed because every
                // row in this grid shares the same parent.
                var form = GridForm;

                form.LayoutCommand = "FORPARENTFORM";

                //Remove the parent column
                form.Items.ChangeBy(a => a is GridConfiguration,
                                    a =>
                                        {
                                            var grid = a as GridConfiguration;

                                            grid.ColumnSetup.RemoveBy("ParentID");
                                            grid.ColumnSetup.RemoveBy("ParentTitle");
                                            grid.ColumnSetup.RemoveBy("ParentSystemClassTitle");

                                            //Change edit context menu option to use the parent
                                            grid.DoubleClickPropertyName = "EditTask";
                                            // EditTask is inserted while the entry is still called
                                            // "Edit". The ChangeBy on the next statement only
                                            // retitles that entry and keeps its property name.
                                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
                                                {
                                                    PropertyName = "EditTask",
                                                    Title = "Edit Task"
                                                });
                                            grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                                                                  {
                                                                      x.Title = "Edit Relationship to Task";
                                                                      return x;
                                                                  });
                                            return grid;
                                        });

                // Unlike the other context forms, the sort is always adjusted here, whether or not
                // an initial sort exists.
                AdjustGridSort(form);

                //Remove some datafields too
                var dataFields = form.DataFields;
                dataFields.Remove("ParentID");
                dataFields.Remove("ParentTitle");
                dataFields.Remove("ParentSystemClassTitle");

                //Change the top toolbar to reflect editing the Task
                form.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditTask"));
                form.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                form.TopToolbar.RemoveBy("EditParentDynamic");

                //Change the label
                form.Label = LabelConfiguration.TextOnly("Tasks");
                // CleanupToolbarList runs last, after every insert, rename and removal, so it sees
                // the final list.
                form.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(form.TopToolbar);

                //Remove the tree button too, since that wont work into these things
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                return form;
            }
        }

        public virtual StateConfiguration NewForParent
        {
            get
            {
                // Uses New as it is, without RunAdjustment, with the parent-context command and
                // layout link.
                var newView = New;
                newView.Command = "NEWFORPARENT";
                newView.LayoutCommand = "NEWFORPARENTFORM"; //In this case, it makes sense to use the New Form
                newView.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return newView;
            }
        }

        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                // Both parent link fields are removed because the parent comes from the context.
                var form = NewForm;

                form.LayoutCommand = "NEWFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");

                // Put in a helpful span
                form.Items.ReplaceBy(x => x.PropertyName == "TaskID",
                                     new FieldSetConfiguration()
                                     {
                                         Label = LabelConfiguration.TextOnly("Find an existing Task or create a new one..."),
                                         Layout = FieldSetLayout.FlowPanel,
                                         Items = new List<LayoutFieldConfiguration>()
                                         {
                                             FieldConfiguration.Auto("TaskID")
                                                               .WithSize(SizeConfiguration.Anchor95)
                                         }
                                     });
                // Focus is set to TaskID by name, because the search fieldset that wraps it is the
                // first thing a user fills.
                form.FocusPropertyName = "TaskID";
                return form;
            }
        }

        public virtual StateConfiguration EditForParent
        {
            get
            {
                // The parent-context Edit, labelled as editing the relationship rather than the
                // task.
                var view = Edit;
                view.Command = "EDITFORPARENT";
                view.LayoutCommand = "EDITFORPARENTFORM";
                view.Label = LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");
                return view;
            }
        }

        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                // Removes the parent link fields; the remaining fields describe the relationship
                // record.
                var form = EditForm;
                form.LayoutCommand = "EDITFORPARENTFORM";
                form.Items.RemoveBy("ParentID");
                form.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// The default edit button carries the same relationship label and icon as EditForParent.
        /// </summary>
        public override LabelConfiguration EditButtonLabel => LabelConfiguration.TextAndIcon("Edit Active", "tw-icon-edit-relation");

        public virtual ViewLinkConfiguration EditTask
        {
            get
            {
                // Opens this same view's EDIT state in a window. The selection rule makes it need
                // a selected row, and it is the target of the parent grid's double-click and of
                // its "Edit Task" menu entry.
                var vlc = new ViewLinkConfiguration()
                              {
                                  ViewName = typeof(TaskView), //Should map to a view
                                  Command = "EDIT",
                                  Label = LabelConfiguration.TextAndIcon("Edit Task", "tw-icon-edit"),
                                  Launch = LaunchConfiguration.Window,
                                  Selection = SelectionConfiguration.RequiredAndEnableOn()
                              };
                return vlc;
            }
        }

        public virtual ViewLinkConfiguration NewTask
        {
            get
            {
                // IgnoreParameters "*" drops every incoming parameter, so the new task opens
                // without any context from the launching grid.
                var vlc = new ViewLinkConfiguration()
                {
                    ViewName = typeof(TaskView), //Should map to a view
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Task", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" },
                };
                return vlc;
            }
        }

        public ActionConfiguration DeleteForParent
        {
            get
            {
                // The parent-context Delete with its label text cleared, so the button shows only
                // its icon, if any.
                var ac = Delete;
                ac.Command = "DELETEFORPARENT";
                ac.Label.Text = null;

                return ac;
            }
        }

        public StateConfiguration ChangeForTask(StateConfiguration state)
        {
            // Task is always first in the list. Any operating-on types that TraitHelper reports
            // for Task are appended after it, and a null result leaves Task as the only entry.
            var operatingOnTypes = new List<Type>() { typeof(Task) };
            var traitTypes = TraitHelper.GetOperatingOnTypesFor<Task>();
            if (traitTypes != null)
            {
                foreach (var type in traitTypes)
                    operatingOnTypes.AddTo(type);
            }

            // The list replaces whatever types the state had before; it does not extend them.
            state.OperatingOnTypes = operatingOnTypes;
            return state;
        }

        public LayoutConfiguration ChangeForTaskForm(LayoutConfiguration layout)
        {
            // ParentFinder goes in at index 0, and New is removed. EditForTaskForm is renamed to
            // EditParentDynamic.
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForTaskForm", "EditParentDynamic");
            return layout;
        }
        #endregion

        #region Task
        [TemplateField]
        public string ParentDescription
        {
            get
            {
                // ParentSystemClassTitle decides the branch. When it is empty the task is shown as
                // tied to nothing; otherwise the parent title is shown in bold with its type in
                // brackets.
                return @"<div>Task Relates To:&nbsp;
							{{#empty ParentSystemClassTitle}}<i>This task is not tied to anything.</i>{{/empty}}
							{{#notEmpty ParentSystemClassTitle}}<b>{{ParentTitle}}</b> ({{ParentSystemClassTitle}}){{/notEmpty}}
						</div>";
            }
            set { }
        }

        [TemplateField]
        public string DueInformation
        {
            get
            {
                // Three outcomes: a closed task gets the green "no longer due" box; an open
                // past-due task gets the red box plus the Past Due note; any other open task gets
                // the pink box. For example, IsClosed false with PastDue true takes the red
                // branch.
                return @"{{#if IsClosed}}
								<div style=""margin: 5px 0 5px 0;background-color: #7F7;font-size: 14px; padding: 3px; border: solid 1px #888"">
									Task is no longer due.
							{{/if}}
							{{#unless IsClosed}}
								{{#if PastDue}}
									<div style=""margin: 5px 0 5px 0;background-color: #F11; padding: 3px; border: solid 1px #888; color: White"">
								{{/if}}
								{{#unless PastDue}}
									<div style=""margin: 5px 0 5px 0;background-color: #FDD; padding: 3px; border: solid 1px #888"">
								{{/unless}}
									<div style=""margin: 5px 0 5px 0"">
									Task is due on <span style=""font-weight: bold; font-size: 1.1em;"">{{date DueDateTime ""m-d-Y""}} at {{date DueDateTime ""g:ia""}}</span>{{#if PastDue}}&nbsp;&nbsp;(<u>Past Due</u>!){{/if}}
									</div>
								</div>
							{{/unless}}";
            }
            set { }
        }

        [TemplateField]
        public string CompletedInformation
        {
            get
            {
                // While IsClosed is true, the cancellation and completion banners each appear only
                // when their own date is set. An open task always shows the "not completed" box.
                return @"{{#if IsClosed}}
								{{#notEmpty CancelledDateTime}}
									<div style=""border: solid 1px #333; background-color: #AA4; font-weight: bold; margin: 5px 0 5px 0;padding: 3px;"">The task was cancelled on {{date CancelledDateTime ""m/d/y g:ia""}} .</div>
								{{/notEmpty}}
								{{#notEmpty CompletedDateTime}}
									<div style=""border: solid 1px #888; background-color: #7F7;margin: 5px 0 5px 0;padding: 3px;"">
										Completed on <b>{{date CompletedDateTime ""m-d-Y""}}</b> at <b>{{date CompletedDateTime ""g:ia""}}</b> by <b>{{ClosedByTitle}}</b></div>
									</div>
								{{/notEmpty}}
							{{/if}}
							{{#unless IsClosed}}
								<div style=""border: solid 1px #888; background-color: #FDD;margin: 5px 0 5px 0; font-weight: bold; padding: 3px;"">This task has not been completed.</div>
							{{/unless}}";
            }
            set { }
        }

        [DataField]
        public int SystemClassID => new Task().GetSystemClassId();

        [TemplateField]
        public string PossibleTriggerInformation
        {
            get
            {
                // Rendered next to each Include checkbox in ShowPossibleForm. It shows the
                // trigger's title, its assigned user and its due date.
                return @"
							<div style=""margin-bottom: 5px; border-bottom: dashed 1px #999; padding: 2px"">
								<div>
									<div style=""margin-bottom: 5px; border-bottom"">
										<u>{{Title}}</u>:  Assigned to <b>{{AssignedUserTitle}}</b>.  Due on <b>{{date DueDateTime ""m-d-Y""}}</b> @ <b>{{date DueDateTime ""g:ia""}}</b>
									</div>
								</div>
							</div>";
            }
            set { }
        }

        [TemplateField]
        public string MarkCompleteInformation
        {
            get
            {
                // The header of MarkCompleteForm, showing the title and description of the task
                // being closed.
                return @"<div style='padding: 10px;'>
							Marking task completed:<br/>
							<b>{{Title}}</b>
							<p>{{Description}}</p>
							<div>";
            }
            set { }
        }

        [TemplateField]
        public string SimpleTaskTemplate
        {
            // A one-line summary: the title followed by the due date and time.
            get { return "{{Title}} due on {{date DueDateTime \"m-d-Y\"}} @ {{date DueDateTime \"g:ia\"}}"; }
            set { }
        }

        [TemplateField]
        public string EmptyTemplate => @"<div style='padding:10px;margin-top:10px;'>
							No tasks will trigger as a result of this task being marked complete.
						</div>";

        [TemplateField]
        public string BulkInformation
        {
            get
            {
                // One block per task in MarkCompleteList, with its title, description and due
                // date, placed above that task's trigger list.
                return @"<div style=""padding: 10px; margin: 0 0 10px 0;background-color: #CDCCFE;border: solid 1px #77F;border-radius:6px""><div style=""font-size: 1.2em"">{{Title}}</div><p>{{Description}}</p><div>Due on {{date DueDateTime ""m-d-y g:ia""}}</div></div>";
            }
        }

        /// <summary>
        /// Closes each item of the MarkCompleteList inline list.
        /// </summary>
        [TemplateField]
        public string BulkSeparator => @"<hr/>";

        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                // Columns of width 0 carry per-row values without showing them: EditorViewType,
                // MapParentIDToOnEdit, EditParentCommand and ParentID are what EditParent needs
                // from a selected row. CompletedDateTime and CancelledDateTime feed the
                // ClosedInformation template.
                var cols = new ColumnSetup()
                {
                    GridColumnConfiguration.Simple("TaskID", 0),
                    GridColumnConfiguration.Button("MarkComplete", 100)
                        .WithDataAwareChanges(new DataAwareChangeConfiguration()
                        {
                            PropertyName = "IsClosed", 
                            Value = true,
                            Type = DataAwareChangeTypeEnum.DisableWithTitle,
                            TitleTemplate = "task is closed"
                        }),
                    GridColumnConfiguration.Simple("DueDateTime", 160),
                    GridColumnConfiguration.Simple("AssignedUserTitle", 160),
                    GridColumnConfiguration.Simple("Title", 200),
                    GridColumnConfiguration.Simple("IsClosed", 100),
                    GridColumnConfiguration.Simple("ClosedInformation", 180),
                    GridColumnConfiguration.Simple("ClosedByTitle", 160),
                    GridColumnConfiguration.Simple("ParentTitle", 160),
                    GridColumnConfiguration.Simple("ParentSystemClassTitle", 100),
                    GridColumnConfiguration.Simple("CreatedFromTemplateTitle", 160),
                    GridColumnConfiguration.Simple("PriorityLevel", 100),
                    GridColumnConfiguration.Simple("Active", 100),
                    GridColumnConfiguration.Simple("EditorViewType", 0),
                    GridColumnConfiguration.Simple("MapParentIDToOnEdit", 0),
                    GridColumnConfiguration.Simple("EditParentCommand", 0),
                    GridColumnConfiguration.Simple("ParentID", 0),
                    GridColumnConfiguration.Simple("CompletedDateTime", 0),
                    GridColumnConfiguration.Simple("CancelledDateTime", 0),
                };
                return cols;
            }
        }

        /// <summary>
        /// Sorts by due date, latest first. GridInitialSort further down names Title ascending, so
        /// check which of the two a given grid honours.
        /// </summary>
        public override string GridInitialSortProperty => "DueDateTime";
        public override SortDirection GridInitialSortDirection => SortDirection.Descending;

        public StateConfiguration ChangeGrid(StateConfiguration state)
        {
            // Makes sure a parameter dictionary exists, then sets IsClosed to true in it,
            // replacing any IsClosed value that was already there.
            state.Parameters = state.Parameters ?? new ParameterDictionary();
            state.Parameters["IsClosed"] = true;

            return state;
        }

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration form)
        {
            //Adjust the toolbar
            form.TopToolbar.InsertBefore(item => item.PropertyName == "New",
                                         ToolbarItemConfiguration.Action("NewFromTemplate"));

            // All three filter picklists are inserted after Delete. If each insert lands directly
            // after Delete, the final order is Delete, By Due Date, By Owner, By Task Status. The
            // defaults are "False", "Mine" and no preset due-date filter.
            form.TopToolbar.InsertAfter(item => item.PropertyName == "Delete", 
                                        ToolbarItemConfiguration.Picklist(typeof(TaskIsClosedPickList), "IsClosed", PrimitiveType.StringType,
                                                                          "By Task Status", 70, false, true, false, false, "False"));

            form.TopToolbar.InsertAfter(item => item.PropertyName == "Delete", 
                                        ToolbarItemConfiguration.Picklist(typeof(TaskOwnerPickList), "ByOwner", PrimitiveType.IntegerType,
                                                                          "By Owner", 70, false, true, false, false, "Mine"));

            form.TopToolbar.InsertAfter(item => item.PropertyName == "Delete",
                                        ToolbarItemConfiguration.Picklist(typeof(TaskDueByPickList), "ByDueDate", PrimitiveType.IntegerType,
                                                                          "By Due Date", 70, false, true, false, false, null));
            // The Active filter is taken out of this toolbar; GridTopToolbar is where that filter
            // gets added.
            form.TopToolbar.RemoveBy("Active");

            // Both completion paths, MarkCompleteAuto and MarkCompleteBulk, are grouped under one
            // Mark Complete menu at the end of the toolbar.
            form.TopToolbar.Add(ToolbarItemConfiguration.GroupedActions(LabelConfiguration.TextAndIcon("Mark Complete", "tw-icon-mark-complete"),
                                                                      new []
                                                                          {
                                                                              "MarkCompleteAuto",
                                                                              "MarkCompleteBulk"
                                                                          }));

            // Only the first grid on the form is changed, and nothing happens when the form has no
            // grid.
            var grid = form.Items.GetFirstGrid();

            //Some grid configurations
            if (grid != null)
            {
                grid.DoubleClickPropertyName = "Edit";

                // Adds a zero-width IsClosed column, so the value comes along with each row.
                grid.ColumnSetup.Add(GridColumnConfiguration.Simple("IsClosed", 0));
            }

            return form;
        }

        /// <summary>
        /// Changes the edit configuration for a task which does not pertain to a specific system class
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public StateConfiguration ChangeEdit(StateConfiguration state)
        {
            // Clearing both drops any view lookup driven by the row, such as EditorViewType, so
            // Edit stays on this task view.
            state.GetViewNameFromPropertyName = null;
            state.GetViewNameParameterMap = null;
            return state;
        }

        public override List<string> OverrideEditFormDataFields
        {
            get
            {
                // This list must contain every field that the edit templates and buttons read.
                // PastDue feeds DueInformation, ClosedByTitle feeds CompletedInformation, the
                // parent titles feed ParentDescription, and EditorViewType, MapParentIDToOnEdit
                // and EditParentCommand feed EditParent.
                var dataFields = new List<string>()
                                     {
                                         "TaskID",
                                         "SystemClassID",
                                         "ParentID",
                                         "ParentSystemClassID",
                                         "Title",
                                         "Description",
                                         "IsClosed",
                                         "CompletedDateTime",
                                         "DueDateTime",
                                         "CancelledDateTime",
                                         "PastDue",
                                         "ClosedByTitle",
                                         "AssignedUserID",
                                         "PriorityLevel",
                                         "TaskTypeID",
                                         "IsPrivate",
                                         "Active",
                                         "ParentTitle",
                                         "ParentSystemClassTitle",
                                         "EditParentCommand",
                                         "EditorViewType",
                                         "MapParentIDToOnEdit",
                                         "Created",
                                         "CreatedBy",
                                         "Modified",
                                         "ModifiedBy",
                                         "NotifyAssignedUser"
                                     };

                return dataFields;
            }
        }

        public override List<LayoutFieldConfiguration> OverrideEditFormItems
        {
            get
            {
                var items = new List<LayoutFieldConfiguration>();

                //Put in the "parent description"
                items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(50),
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("ParentDescription")
                            }));

                //Edit parent one
                items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(50),
                            new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Button("EditParent")
                                                  .WithDataAwareness(new DataAwareChangeConfiguration()
                                                  {
                                                      PropertyName = "ParentTitle",
                                                      Type = DataAwareChangeTypeEnum.Hide,
                                                      Value = null
                                                  })
                            }));

                //The template for the completed things
                items.Add(FieldConfiguration.Auto("CompletedDateTime").WithDataAwareness(new DataAwareChangeConfiguration()
                                       {
                                           Type = DataAwareChangeTypeEnum.Show,
                                           PropertyName = "IsClosed",
                                           Value = true
                                       }));

                // Placed right after the completion date, so a closed task's status banner sits
                // near the top.
                items.Add(FieldConfiguration.TemplateField("CompletedInformation"));

                //Primary parts, Title and Description
                items.Add(FieldConfiguration.Auto("Title"));
                // The core editable fields come after the status area and before the due-date
                // section.
                items.Add(FieldConfiguration.Auto("Description"));
                items.Add(FieldConfiguration.Auto("AssignedUserID"));
                items.Add(FieldConfiguration.Auto("TaskTypeID"));

                //The template for the clearing of the task
                items.Add(FieldConfiguration.TemplateField("DueInformation"));

                // The due-date picker is hidden once the task is closed. DueInformation above it
                // still renders the closed message.
                items.Add(FieldConfiguration.Auto("DueDateTime").WithDataAwareness(new DataAwareChangeConfiguration()
                                                                    {
                                                                        Type = DataAwareChangeTypeEnum.Hide,
                                                                        PropertyName = "IsClosed",
                                                                        Value = true
                                                                    }));

                //Put the priority, private, UseDefaultAlarm toggles all in a wrapper
                items.Add(ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                    new List<LayoutFieldConfiguration>()
                                                    {
                                                        FieldConfiguration.Auto("PriorityLevel"),
                                                        FieldConfiguration.Auto("IsPrivate"),
                                                        FieldConfiguration.Auto("UseDefaultAlarm"),
                                                        FieldConfiguration.Auto("NotifyAssignedUser")
                                                    }));

               
                // The complete and cancel buttons share one flow panel that is hidden when
                // IsClosed is true, so a closed task offers neither action.
                items.Add(new FieldSetConfiguration()
                              {
                                  Layout = FieldSetLayout.FlowPanel,
                                  CssClass = "tw-task-complete-buttons",
                                  Label = LabelConfiguration.TextOnly("Mark Complete or Cancel the Task"),
                                  Items = new List<LayoutFieldConfiguration>()
                                              {
                                                  FieldConfiguration.Button("MarkComplete"),
                                                  FieldConfiguration.Button("CancelTask")
                                              },
                                  DataAwareness = new DataAwareChangeConfiguration()
                                                      {
                                                          Type = DataAwareChangeTypeEnum.Hide,
                                                          PropertyName = "IsClosed",
                                                          Value = true
                                                      }
                              });

                //Finally this, the active one
                items.Add(FieldConfiguration.Auto("Active"));

                //Now the tabbed form
                items.Add(new TabConfiguration()
                              {
                                  Size = SizeConfiguration.AnchorAndHeight(95, 300),
                                  Items = new List<LayoutFieldConfiguration>()
                                              {
                                                  SubviewConfiguration.SimpleAsFit("Task Notes", typeof(NoteView), "FORPARENT")
                                                                      .WithMap(new ParameterMap("TaskID", "ParentID")
                                                                                   .AddTo("SystemClassID", "ParentSystemClassID")),
                                                  GetModifiableTab("TaskID")
                                              }
                              });

                return items;
            }
        }


        public override LayoutConfiguration EditForm
        {
            get
            {
                // Takes the base edit form and only adds data-change listening and a fixed 800 by
                // 800 size.
                var layout = base.EditForm;
                layout.ListenForDataChanges = true;
                layout.Size = SizeConfiguration.Box(800, 800);
                return layout;
            }
        }

        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var items = Fields;

            // Index 0 puts the selected fields at the top of the new form, ahead of whatever
            // remains of the incoming list.
            var sortIndex = 0;
            var newFields = new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.Auto("Title"),
                                    FieldConfiguration.Auto("Description"),
                                    new Fast.Horizontal(new Horizontal
                                    {
                                        FieldConfiguration.Auto("AssignedUserID"),
                                        FieldConfiguration.Auto("TaskTypeID")
                                    }),
                                    FieldConfiguration.Auto("DueDateTime"),
                                    new Fast.Horizontal(new Horizontal
                                    {
                                        FieldConfiguration.Auto("PriorityLevel"),
                                        FieldConfiguration.Auto("IsPrivate"),
                                        FieldConfiguration.Auto("UseDefaultAlarm")
                                    })
                                };
            // After the selected fields are inserted, the state, template, timing and parent link
            // fields are removed. A new task therefore opens not yet closed, active by default and
            // without a parent, which the context-specific forms supply.
            items = items.InsertExclusiveRangeAt(sortIndex, newFields)
                         .RemoveBy("CreatedFromTaskTemplateID")
                         .RemoveBy("MinutesTillDue")
                         .RemoveBy("IsClosed")
                         .RemoveBy("ClosedBy")
                         .RemoveBy("CompletedDateTime")
                         .RemoveBy("CancelledDateTime")
                         .RemoveBy("Active")
                         .RemoveBy("ParentID")
                         .RemoveBy("ParentSystemClassID");
            return items;
        }

        public LayoutConfiguration ChangeForUser(LayoutConfiguration layout)
        {
            // Marks the layout as user-aware and drops the assigned-user column from the first
            // grid, if the layout has one.
            layout.IsUserAware = true;
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup.RemoveBy("AssignedUserTitle");
            }

            return layout;
        }

        public LayoutConfiguration ChangeForTaskTemplateForm(LayoutConfiguration layout)
        {
            // In the template context, a double-click edits the task itself through EditTask.
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.DoubleClickPropertyName = "EditTask";
            }

            // NewFromTemplate is swapped for NewForTaskTemplate, because the template is already
            // known here; the toolbar is then tidied.
            layout.TopToolbar.ChangePropertyName("NewFromTemplate", "NewForTaskTemplate");
            layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
            return layout;
        }

        public StateConfiguration ChangeNewForTaskTemplate(StateConfiguration state)
        {
            // The template-context New state is filled by Task.App.CreateFromTemplate instead of
            // the plain new-record method.
            state.Method = MethodConfiguration.MethodInvoke(typeof (Task.App), "CreateFromTemplate");
            // An existing parameter map is kept and extended. CreatedFromTaskTemplateID is mapped
            // to TaskTemplateID, the name the template creation path reads.
            var pm = state.ParameterMapping ?? new ParameterMap();
            pm.AddTo("CreatedFromTaskTemplateID", "TaskTemplateID");
            state.ParameterMapping = pm;

            // Only the label text changes, so the state keeps its icon.
            state.Label.Text = "New from this Template";

            return state;
        }

        public LayoutConfiguration ChangeNewForTaskTemplateForm(LayoutConfiguration layout)
        {
            // Both save buttons are redirected to the template-specific actions defined below.
            layout.TopToolbar.ChangePropertyName("SaveAndClose", "SaveNewForTaskTemplateForm");
            layout.TopToolbar.ChangePropertyName("SaveAndContinue", "SaveAndContinueNewForTaskTemplateForm");

            //We should change some labels around too
            layout.Label.Text = "Create Task from Task Template";


            return layout;
        }

        /// <summary>
        /// The SaveNewForTaskTemplateForm (for creating a new Task from a Template)
        /// </summary>
        /// <value>The save new for task template form.</value>
        public ActionConfiguration SaveNewForTaskTemplateForm
        {
            get
            {
                // SaveAndClose is this class's override, so the copy also lists WorkflowState
                // among its operating types.
                var ac = SaveAndClose;
                ac.Command = "SAVENEWFORTASKTEMPLATE";
                ac.Dirty = null; //Ignore the dirty thing

                return ac;
            }
        }

        /// <summary>
        /// The SaveAndContinueNewForTaskTemplateForm  (for creating a new Task from a template)
        /// </summary>
        /// <value>The save and continue new for task template form.</value>
        public ActionConfiguration SaveAndContinueNewForTaskTemplateForm
        {
            get
            {
                // Derived from SaveAndContinue with its own command and no dirty check.
                var ac = SaveAndContinue;
                ac.Command = "SAVEANDCONTINUENEWFORTASKTEMPLATE";
                ac.Dirty = null; //Ignore the dirty thing

                return ac;
            }
        }
        #endregion
        #endregion
        #region ParentFinderView class
        /// <summary>
        /// Links an existing Task record as the parent of the task that launched the finder.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Task, Task>
        {
            /// <summary>
            /// Controls what to do with a particular item based on the selection.
            /// </summary>
            /// <param name="ParentID">The parent ID.</param>
            /// <param name="ParentSystemClassID">The parent system class ID.</param>
            /// <param name="Parameters"></param>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // The task is built from the launching parameters and pointed at the selected
                // parent. Its key is then taken from PrimaryKeyID, which becomes Guid.Empty when
                // the key is absent.
                var ob = Task.App.New(Parameters);
                ob.ParentID = ParentID;
                ob.ParentSystemClassID = ParentSystemClassID;
                ob.TaskID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);
                // The validation result from Update goes straight back to the finder.
                return Task.App.Update(ob);
            }

            /// <summary>
            /// An enumerable list of the types which can be the main types of the view in question
            /// </summary>
            /// <value>The operating on types.</value>
            public override List<Type> OperatingOnTypes
            {
                // A new list is built on each read, so callers can change it without touching
                // other readers.
                get { return new List<Type> {typeof (Task)}; }
            }

            #region CreateByPickList class
            /// <summary>
            /// A picklist base that targets Task. Its parameterless constructor lets it be created
            /// without arguments.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public CreateByPickList() { }

                public override Type TargetType
                {
                    get { return typeof (Task); }
                }
            }
            #endregion
        }
        #endregion
        #region NiceView class
        /// <summary>
        /// A join-style view over Task composites. It reuses this class as both the main view and
        /// the join-concern view, and names its data operations through the delegate properties
        /// below.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Task, Task.Full, Task.App, tw_Task, Guid, Task, Task.Composite, Guid, NiceView>
        {
            public override StateConfiguration Grid
            {
                get
                {
                    // Task is added to the base grid's operating-on types.
                    var s = base.Grid;
                    s.OperatingOnTypes.Add(typeof (Task));
                    return s;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                // An explicit override wins. Otherwise SearchComposites is found by the exact
                // signature (Guid, QueryModifier), so a change to that signature makes GetMethod
                // return null.
                get { return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof (Task.App).GetMethod("SearchComposites", new[] {typeof (Guid), typeof (QueryModifier)})); }
            }

            public override Type MainViewType
            {
                // Setters are no-ops throughout this class, so these types, messages and delegates
                // cannot be reassigned.
                get { return typeof(TaskView); }
                set { }
            }

            public override Type JoinConcernViewType
            {
                get { return typeof(TaskView); }
                set { }
            }

            /// <summary>
            /// Names TaskTitle as the property that carries the joined task's title.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get { return "TaskTitle"; }
                set { }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a Task!"; }
                set { }
            }

            public override string QuickSaveMask
            {
                get { return "Saving Task"; }
                set { }
            }

            public override string AddLinkText
            {
                get { return "[+] Add Task..."; }
                set { }
            }

            /// <summary>
            /// These are method groups on Task.App. New and NewComposite take a Guid and a class
            /// id, and NewComposite also takes a string.
            /// </summary>
            public override Func<Guid, int, Task> MethodForNewJoinObject
            {
                get { return Task.App.New; }
                set { }
            }

            public override Func<Task, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get { return Task.App.Update; }
                set { }
            }

            public override Func<Guid, int, string, Task.Composite> MethodForNewComposite
            {
                get { return Task.App.NewComposite; }
                set { }
            }

            public override Func<Task.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return Task.App.UpdateComposite; }
                set { }
            }

            /// <summary>
            /// Filled with the joined task's title, the property that JoinConcernTitlePropertyName
            /// names.
            /// </summary>
            [DataField]
            public string TaskTitle { get; set; }

            /// <summary>
            /// The nested view declares its own copies of the Task fields with the same attributes
            /// as the outer view, so a change to one copy has to be made to the other as well.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Task")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid TaskID { get; set; }

            [IsRequired]
            [NiceName("Title")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Title { get; set; }

            [NiceName("Description")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(1000)]
            [Searchable]
            [NewValue("")]
            [IsTextArea]
            public virtual string Description { get; set; }

            [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Remote)]
            [ForeignKey(typeof(User), "UserName", "AssignedUserTitle", "Assigned User")]
            [NiceName("Assigned User")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? AssignedUserID { get; set; }

            [PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.Remote)]
            [ForeignKey(typeof(TaskTemplate), "Title", "CreatedFromTaskTemplateTitle", "CreatedFromTaskTemplate")]
            [NiceName("Created From Task Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? CreatedFromTaskTemplateID { get; set; }

            [NewValue(NewValue.SpecialValue.FirstItem)]
            [PicklistField(PicklistName = typeof(TaskType.TaskTypePickList), Mode = PicklistMode.Remote)]
            [ForeignKey(typeof(TaskType), "Title", "TaskTypeTitle", "TaskType")]
            [NiceName("Task Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? TaskTypeID { get; set; }

            [IsRequired]
            [NiceName("Due Date Time")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            [ManagedDateTime]
            public virtual DateTime DueDateTime { get; set; }

            [NiceName("Priority Level")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(0)]
            public virtual int PriorityLevel { get; set; }

            [NiceName("Is Private")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool IsPrivate { get; set; }

            [NiceName("Minutes Till Due")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(0)]
            public virtual int MinutesTillDue { get; set; }

            [NiceName("Is Closed")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Yes</span>", "<span class='tw-inactive'>No</span>", "unknown")]
            [NewValue(false)]
            public virtual bool IsClosed { get; set; }

            [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Remote)]
            [ForeignKey(typeof(User), "UserName", "ClosedByTitle", "Closed By")]
            [NiceName("Closed By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? ClosedBy { get; set; }

            [NiceName("Completed")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            [ManagedDateTime]
            public virtual DateTime? CompletedDateTime { get; set; }

            [NiceName("Cancelled")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            [ManagedDateTime]
            public virtual DateTime? CancelledDateTime { get; set; }

            [NiceName("Estimated Minutes")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int? EstimatedMinutes { get; set; }

            [NiceName("Total Minutes")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int? TotalMinutes { get; set; }

            [NiceName("Active")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
            [NewValue(true)]
            public virtual bool Active { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateAndTime)]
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
            [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDateAndTime)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// The title fields carry only labels here, without the Sortable and Searchable
            /// attributes the outer view gives them.
            /// </summary>
            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Task Type")]
            public string TaskTypeTitle { get; set; }

            [DataField]
            [NiceName("Assigned User")]
            public string AssignedUserTitle { get; set; }

            [DataField]
            [NiceName("Closed By")]
            public string ClosedByTitle { get; set; }

            [DataField]
            [NiceName("Created From Task Template")]
            public string CreatedFromTaskTemplateTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// The properties from here down have no DataField attribute.
            /// </summary>
            public bool IsOptional { get; set; }

            public bool Include { get; set; }

            public Guid TaskTriggerID { get; set; }

            public TaskJoin TaskJoin { get; set; }

            public List<Task> TriggerTasks { get; set; }

            public bool? NotifyAssignedUser { get; set; }

            public string DueDateTimeString { get; set; }
        }
        #endregion

        #region Grid overrides
        public StateConfiguration NewFromTemplate
        {
            get
            {
                // Pairs the ADDFROMTEMPLATE command with AddFromTemplateForm. It starts from
                // Task.App.NewWithCreatedFromTaskTemplateID, and the form's toolbar saves through
                // SaveFromTemplate.
                var sc = new StateConfiguration()
                {
                    Command = "ADDFROMTEMPLATE",
                    LayoutCommand = "ADDFROMTEMPLATEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "NewWithCreatedFromTaskTemplateID"),
                    Label = LabelConfiguration.TextAndIcon("Add from Template", "tw-icon-addfromtemplate")
                };
                return sc;
            }
        }

        public StateConfiguration TasksTriggeredBy
        {
            get
            {
                // Pairs the CREATEDFROM command with TaskTriggeredByGrid, filled by
                // Task.App.GetTasksCreateFromTemplate.
                var sc = new StateConfiguration()
                {
                    Command = "CREATEDFROM",
                    LayoutCommand = "CREATEDFROMGRID",
                    Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetTasksCreateFromTemplate")
                };
                return sc;
            }
        }

        public ActionConfiguration MarkAllComplete
        {
            get
            {
                // MarkCompleteList lists this action on its toolbar; the configuration sets only a
                // label and a command.
                var aci = new ActionConfiguration()
                              {
                                  Label = LabelConfiguration.TextOnly("Mark Checked Complete"),
                                  Command = "MARKALLCOMPLETE"
                              };
                return aci;
            }
        }

        /// <summary>
        /// Mark complete
        /// </summary>
        public StateConfiguration MarkComplete
        {
            get
            {
                // Needs a selected row and maps its TaskID to PrimaryKeyID for GetFull, so the
                // window loads the full task. MarkCompleteForm is the layout it opens.
                var sc = new StateConfiguration
                             {
                                 Command = "MARKCOMPLETE",
                                 LayoutCommand = "MARKCOMPLETEFORM",
                                 Selection = SelectionConfiguration.IsRequired(),
                                 Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetFull"),
                                 Label = LabelConfiguration.TextAndIcon("Mark Complete", "tw-icon-mark-complete"),
                                 ParameterMapping = new ParameterMap("TaskID", "PrimaryKeyID"),
                                 Launch = new LaunchConfiguration() {Type = LaunchType.Window, Size = SizeConfiguration.Box(400, 500)},
                             };


                return sc;
            }
        }

        /// <summary>
        /// Asking what tasks would be triggered by this task being marked complete...
        /// </summary>
        public StateConfiguration PossibleTriggers
        {
            get
            {
                // The trigger-list state embedded as a subview in both MarkCompleteForm and
                // MarkCompleteList, laid out by ShowPossibleForm.
                var sc = new StateConfiguration
                {
                    Command = "POSSIBLETRIGGERS",
                    LayoutCommand = "SHOWPOSSIBLEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetPossibleTriggeredOnComplete")
                };
                return sc;
            }
        }

        /// <summary>
        /// Edit or create a task - used by SDK's and other task creation things
        /// </summary>
        /// <value>The edit or create.</value>
        public StateConfiguration EditOrCreate
        {
            get
            {
                // Filled by Task.App.GetOrCreate and laid out by EditOrCreateForm, a copy of the
                // edit form under its own layout command.
                var sc = new StateConfiguration
                {
                    Command = "EDITORCREATE",
                    LayoutCommand = "EDITORCREATEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "GetOrCreate"),
                    Launch = LaunchConfiguration.Window
                };
                return sc;
            }
        }

        /// <summary>
        /// Some special things to mark tasks completed (these describe workflow and state things)
        /// </summary>
        #region MarkCompleteBulk
        /// <summary>
        /// Marks the complete bulk.
        /// </summary>
        /// <value>The mark complete bulk.</value>
        public StateConfiguration MarkCompleteBulk
        {
            get
            {
                var sc = new StateConfiguration()
                {
                    Command = "MARKCOMPLETEBULK",
                    LayoutCommand = "MARKCOMPLETELIST",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Reads the selected rows passed under the key MarkCompleteBulk.
                        var tasks = p.GetValueOr<object[]>("MarkCompleteBulk", null);

                        var triggeringTaskList = new List<Guid>();
                        // Each row is a dictionary whose TaskID is a Guid string. For example, two
                        // selected rows give a two-item list that is passed to
                        // GetPossibleTriggeredList, and the result fills MarkCompleteList.
                        foreach (var ob in tasks)
                        {
                            var dic = ob as Dictionary<string, object>;

                            triggeringTaskList.Add(new Guid((string)dic["TaskID"]));
                        }
                        return Task.App.GetPossibleTriggeredList(triggeringTaskList);
                    }),
                    Label = LabelConfiguration.TextAndIcon("mark complete (list)", "tw-icon-mark-complete-bulk"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Mask = "Finding Tasks and Triggered Tasks....",
                };
                return sc;
            }
        }
        #endregion

        /// <summary>
        /// Main Close action - often overridden in child classed to force an exit criteria
        /// </summary>
        /// <value>The close.</value>
        public override ActionConfiguration Close
        {
            get
            {
                // Keeps the base close action but adds Task as an operating type and marks it as
                // changing data.
                var ac = base.Close;
                ac.OperatingOnTypes = new List<Type>() { typeof(Task) };
                ac.CausesDataChange = true;
                // The method does nothing but return success.
                ac.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    return ValidationResultCollection.Success;
                });


                return ac;
            }
        }

        /// <summary>
        /// Some special things to mark tasks completed (these describe workflow and state things)
        /// </summary>
        #region MarkCompleteAuto
        /// <summary>
        /// Marks the complete auto.
        /// </summary>
        /// <value>The mark complete auto.</value>
        public ActionConfiguration MarkCompleteAuto
        {
            get
            {
                // A multi-select action that hands the selection to Task.App.MarkCompleteAuto.
                // Unlike MarkCompleteBulk, it opens no window, so triggers are handled without a
                // review step.
                var ac = new ActionConfiguration()
                {
                    Command = "MARKCOMPLETEAUTO",
                    Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
                    Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "MarkCompleteAuto"),
                    Label = LabelConfiguration.TextAndIcon("Mark Complete (auto)", "tw-icon-mark-complete-auto"),
                    Mask = "Marking tasks complete and generating Triggered Tasks....",
                    OperatingOnTypes = new List<Type>() { typeof(Task) },
                };
                return ac;
            }
        }

        #endregion

        public ActionConfiguration SaveMarkComplete
        {
            get
            {
                // It needs a selected row, auto-selecting the first one, and closes the window and
                // resets the dirty state when it finishes.
                var ac = new ActionConfiguration()
                {
                    Command = "SAVEMARKCOMPLETE",
                    Mask = "Marking Task Complete",
                    Label = LabelConfiguration.TextOnly("Save"),
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(Task) },
                    ResetDirty = true,                    
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod((a) =>
                    {
                        // Verify that the data being sent if proper
                        if (!a.ContainsKey("TaskID"))
                            throw new Exception("The data object does not contain TaskID!  This cannot be.");
                        
                        //get the Task out of this thing
                        var taskId = new Guid((string)a["TaskID"]);
                        // The task is reloaded from storage by its id instead of being built from
                        // the posted values.
                        var task = Task.App.GetFull(taskId);

                        if (task == null)
                            throw new Exception("The task to be marked was not found!");

                        var triggeringTaskList = new List<Guid>();
                        // TasksSetToTrigger is the subview property of MarkCompleteForm. It may be
                        // absent, a single dictionary or an array of dictionaries.
                        if (a.ContainsKey("TasksSetToTrigger"))
                        {
                            var tasks = a["TasksSetToTrigger"];


                            var dic = tasks as Dictionary<string, object>;
                            var arr = tasks as object[];
                            if (arr != null || dic != null)
                            {
                                // A single dictionary is wrapped into a one-item array, so the
                                // loop below handles both shapes the same way.
                                if (dic != null)
                                    arr = new[] {dic};
                                

                                foreach(var ob in arr)
                                {
                                    var tr = ob as Dictionary<string, object>;
                                    // Empty row dictionaries are skipped before Include is read.
                                    if (tr.Keys.Count == 0) { continue; }

                                    // Only rows that have a TaskTriggerID and whose Include
                                    // converts to true are kept. For example, rows (Include true,
                                    // id A), (Include false, id B) and (Include true, no id) give
                                    // a list holding only A.
                                    bool include = Convert.ToBoolean(tr["Include"]);
                                    if(tr.ContainsKey("TaskTriggerID"))
                                    {
                                        Guid taskTriggerId = new Guid(Convert.ToString(tr["TaskTriggerID"]));
                                        //we only care about tasks the user wishes to include
                                        if(include)
                                            triggeringTaskList.Add(taskTriggerId);
                                    }              
                                    
                                }
                            }                        
                        }

                        //Mark a task complete
                        Task.App.MarkComplete(task, null, triggeringTaskList);
                        return null;
                    }),
                };
                return ac;
            }
        }

        /// <summary>
        /// Action which creates the task in question is created from the template...  
        /// </summary>
        /// <value>The save from template.</value>
        public ActionConfiguration SaveFromTemplate
        {
            get
            {


                // The class's SaveAndClose, including its WorkflowState type, with the method
                // swapped for CreateAndSaveFromTemplate.
                var ac = SaveAndClose;
                ac.Command = "SAVEFROMTEMPLATE";
                ac.Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "CreateAndSaveFromTemplate");

                return ac;
            }
        }

        /// <summary>
        /// Action which creates the task in question is created from the template and stays for another creation
        /// </summary>
        /// <value>The save from template.</value>
        public ActionConfiguration SaveFromTemplateAndContinue
        {
            get
            {
                // The same swap applied to SaveAndContinue, so the template window stays open for
                // another task.
                var ac = SaveAndContinue;
                ac.Command = "SAVEFROMTEMPLATEANDCONTINUE";
                ac.Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "CreateAndSaveFromTemplate");

                return ac;
            }
        }


        public ActionConfiguration CancelTask
        {
            get
            {
                // Calls Task.App.Cancel after a yes/no confirmation, then closes the window. It
                // works on the selected task, or the first one when nothing is selected.
                var ac = new ActionConfiguration()
                             {
                                 Command = "CANCELTASK",
                                 Method = MethodConfiguration.MethodInvoke(typeof(Task.App), "Cancel"),
                                 Close = true,
                                 CausesDataChange = true,
                                 OperatingOnTypes = new List<Type>() { typeof (Task) },
                                 Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                                 Label = LabelConfiguration.TextAndIcon("Cancel Task", "tw-icon-cancellation"),
                                 Confirmation = new ConfirmationConfiguration()
                                                    {
                                                        Title = "Cancel task?",
                                                        Message = "Are you sure you want to cancel this task?",
                                                        Type = ConfirmationType.YesNo
                                                    }
                             };

                return ac;
            }
        }

        public override ActionConfiguration SaveAndClose
        {
            get
            {
                // Every save-and-close built from this property, including the template and
                // task-template variants, carries WorkflowState as an operating type.
                var ac = base.SaveAndClose;
                ac.OperatingOnTypes.Add(typeof(WorkflowState));
                return ac;
            }
        }

        public LayoutConfiguration EditOrCreateForm
        {
            get
            {
                // The adjusted edit form, reused under its own layout command for EditOrCreate.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITORCREATEFORM";
                return form;
            }
        }

        public LayoutConfiguration MarkCompleteList
        {
            get
            {
                // A transactional list at 500 by 1200 with one entry per task. Each entry shows
                // the BulkInformation block, then that task's TriggerTasks through a local-data
                // POSSIBLETRIGGERS subview, then a separator.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "MARKCOMPLETELIST",
                    Size = SizeConfiguration.Box(500, 1200),
                    DataFields = new List<string>() { "Title", "Description", "DueDateTime", "TriggerTasks" },
                    IsTransactional = true,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("MarkAllComplete"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new InlineListConfiguration()
                        {
                            // WithParentData together with WithUseLocalData makes the subview show
                            // each task's own TriggerTasks instead of running a new query.
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.TemplateField("BulkInformation"),
                                SubviewConfiguration.Simple("", typeof(TaskView), "POSSIBLETRIGGERS")
                                                    .WithSize(SizeConfiguration.Anchor95)
                                                    .WithParentData()
                                                    .WithPropertyName("TriggerTasks")
                                                    .WithUseLocalData(),
                                FieldConfiguration.TemplateField("BulkSeparator")
                            }
                        }
                    }
                };
                return form;
            }
        }

        public LayoutConfiguration AddFromTemplateForm
        {
            get
            {
                // A small form with only the template picker, focused on load. TaskID is loaded as
                // a data field so the saves below have the new key.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "ADDFROMTEMPLATEFORM",
                    Size = SizeConfiguration.Box(500, 150),
                    DataFields = new List<string>() { "TaskID", "TaskTemplateID" },
                    FocusPropertyName = "TaskTemplateID",
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveFromTemplate"),
                        ToolbarItemConfiguration.Action("SaveFromTemplateAndContinue"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("TaskTemplateID", "Choose a template")
                    }
                };
                return form;
            }
        }

        public LayoutConfiguration TaskTriggeredByGrid
        {
            get
            {
                // A read-only list of due date and title. A double-click opens Edit on the chosen
                // task.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "CREATEDFROMGRID",
                    DataFields = new List<string>() { "TaskID", "DueDateTime", "Title" },
                    Size = SizeConfiguration.Box(500, 400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new GridConfiguration()
                        {
                            // A double-click on a listed task runs Edit for it.
                            DoubleClickPropertyName = "Edit",
                            ColumnSetup = new ColumnSetup()
                            {
                                GridColumnConfiguration.Simple("DueDateTime", 200, "Due On"),
                                GridColumnConfiguration.Simple("Title", 400, "Task Title")
                            }
                        }
                    }
                };
                return form;
            }
        }

        public LayoutConfiguration MarkCompleteForm
        {
            get
            {
                // IgnoreDirty lets the window close without an unsaved-changes prompt. The
                // subview's property name TasksSetToTrigger is the exact key that SaveMarkComplete
                // reads, so the two must stay in step.
                var form = new FormConfiguration()
                {
                    Size = SizeConfiguration.Box(800, 800),
                    LayoutCommand = "MARKCOMPLETEFORM",
                    Label = LabelConfiguration.TextOnly("Mark Task Complete"),
                    IgnoreDirty = true,
                    CssClass = "tw-tasks-mark-complete-wrapper",
                    DataFields = new List<string>() { "TaskID", "TaskTriggerID", "Title", "Description", "ParentID", "ParentSystemClassID" },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("SaveMarkComplete", LabelConfiguration.TextAndIcon("Mark complete", "tw-icon-mark-complete")),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("MarkCompleteInformation"),
                        SubviewConfiguration.Simple("Tasks that will trigger", typeof(TaskView), "POSSIBLETRIGGERS")
                                            .WithPropertyName("TasksSetToTrigger")
                    }
                };
                return form;
            }
        }

        public LayoutConfiguration ShowPossibleForm
        {
            get
            {
                // Unstyled so that it blends into the form that hosts it. The data fields include
                // Include, IsOptional and TaskTriggerID, which SaveMarkComplete and the checkbox
                // rule need.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "SHOWPOSSIBLEFORM",
                    Label = LabelConfiguration.TextOnly("Tasks that will trigger"),
                    DataFields = new List<string>() { "TaskID", "Title", "TaskTriggerID", "AssignedUserTitle", "DueDateTime", "Include", "IsOptional" },
                    Unstyled = true,
                    CssClass = "tw-mark-complete-possible-triggers-wrapper",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("NOTE: If you have not set up your <strong>school days</strong> for the academic year properly, you may see incorrect <em>due dates</em> for some tasks. In JalmeVo, tasks can only be due on business (or work) days. Make sure your school days have been set up so as to cover all days in your academic (e.g., make sure your last work day isn't on February 10 if your academic year actually ends on June 15). Also, make sure you set up weekends and holidays correctly. To adjust school days, go to Students > Other > Academic Years and edit the year in question. From there, look for the <strong>School Days<strong> tab and adjust your school days as needed."),
                        new InlineListConfiguration()
                        {
                            EmptyTemplate = "EmptyTemplate",
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.CheckBox("Include", "")
                                                      .WithSize(SizeConfiguration.FlexValue(2))
                                                      .WithDataAwareness(new DataAwareChangeConfiguration()
                                                      {
                                                          PropertyName = "IsOptional",
                                                          Type = DataAwareChangeTypeEnum.Disable,
                                                          Value = false
                                                      })
                                                      .WithWrapperCssClass("tw-width-auto tw-trigger-task-checkbox"),
                                    FieldConfiguration.TemplateField("PossibleTriggerInformation")
                                                      .WithSize(SizeConfiguration.FlexValue(8))
                                })
                            }
                        }
                    }
                };
                return form;
            }
        }

        public ViewLinkConfiguration EditParentForGrid
        {
            get
            {
                // A fresh EditParent whose command, selection rule and label are then replaced;
                // the other EditParent settings stay.
                var vlc = EditParent;
                vlc.Command = "EDITPARENTFORGRID";
                vlc.Selection = SelectionConfiguration.RequiredAndEnableOn();
                vlc.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return vlc;
            }
        }

        public ViewLinkConfiguration EditParent
        {
            get
            {
                // The view comes from the row's EditorViewType, and the command from
                // EditParentCommand, which is always EDIT. The parameter map pairs ParentID with
                // the key name in MapParentIDToOnEdit, so a parent whose first key is ItemID
                // receives the task's ParentID under that name.
                var vlc = new ViewLinkConfiguration()
                {
                    Command = "EDITPARENT",
                    LayoutCommand = "EDITFORM",
                    Label = LabelConfiguration.TextAndIcon("Edit {{ParentSystemClassTitle}} for {{ParentTitle}}", "tw-icon-edit"),
                    GetViewNameFromPropertyName = "EditorViewType",
                    GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit"),
                    GetCommandFromPropertyName = "EditParentCommand",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.InlineSlide
                };
                return vlc;
            }
        }
        #endregion

        #region Crud overrides
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // The zero-width entries keep ids and routing values on every row; the parent-edit
                // links and the foreign key fields need these even though they are not shown.
                var cols = new FastColumnList()
                {
                    { "Title", 240 },
                    { "TaskID", 0 },
                    { "ParentID", 0 },
                    { "ParentTitle", 200 },
                    { "EditorViewType", 0 },
                    { "MapParentIDToOnEdit", 0 },
                    { "EditParentCommand", 0 },
                    { "ParentSystemClassID", 0 },
                    { "ParentSystemClassTitle", 100 },
                    { "Description", 120 },
                    { "AssignedUserTitle", 120 },
                    { "AssignedUserID", 0 },
                    { "CreatedFromTaskTemplateTitle", 120 },
                    { "CreatedFromTaskTemplateID", 0 },
                    { "TaskTypeTitle", 120 },
                    { "TaskTypeID", 0 },
                    { "PriorityLevel", 120 },
                    { "MinutesTillDue", 120 },
                    { "DueDateTime", 120 },
                    { "IsPrivate", 81 },
                    { "IsClosed", 72 },
                    { "ClosedByTitle", 120 },
                    { "ClosedBy", 0 },
                    { "CompletedDateTime", 120 },
                    { "CancelledDateTime", 120 },
                    { "Active", 54 }
                };
                return cols;
            }
        }

        public override string GridLabelText => "Tasks";

        /// <summary>
        /// Title ascending is the default sort of the plain CRUD grid, separate from the due-date
        /// sort set above.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "Title", Direction = SortDirection.Ascending };

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbar = base.GridTopToolbar();
            // The Active Status filter is inserted after a separator item and starts at "true".
            // New is then removed and the list is cleaned up.
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Separator,
                                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.StringType,
                                                                  "By Active Status", 120, false, true, false, true, "true"));
            toolbar.RemoveBy("New").Cleanup();
            return toolbar;
        }

        /// <summary>
        /// TaskJoin is added to the types a save works on, so saving a task also counts as changing
        /// its joins.
        /// </summary>
        public override List<Type> AdditionalSaveOperatingOnTypes => new List<Type>() { typeof(TaskJoin) };

        public StateConfiguration EditParentDynamic
        {
            get
            {
                // Built from the base Edit, so it skips this class's EditForm size and listening
                // changes. The three routing properties make it open the parent's editor from the
                // selected row.
                var sc = base.Edit;
                sc.Command = "EDITPARENTDYNAMIC";
                sc.GetViewNameFromPropertyName = "EditorViewType";
                sc.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                sc.GetCommandFromPropertyName = "EditParentCommand";
                sc.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return sc;
            }
        }

        public override string EditFormTitle => "Edit Task: {{Title}}";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Reuses the new-form items: the override list when one exists, otherwise the
                // adjusted defaults. The parent fields are removed again here because an override
                // list could still contain them.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                // A tab with the records that use this task, and the modifiable tab keyed by
                // TaskID, is added below the fields.
                fields.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Using this Task", typeof(TaskJoinView), "FORTASK"),
                        GetModifiableTab("TaskID")
                    }
                });
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form extras, TaskID, and adds each extra name only if it is
                // not already present. With the current values the result is TaskID plus twelve
                // names, thirteen in all.
                var dataFields = NewFormAdditionalDataFields.ToList();
                var extraFields = new[]
                {
                    "Created",
                    "CreatedBy",
                    "Modified",
                    "ModifiedBy",
                    "ParentID",
                    "ParentSystemClassID",
                    "ParentTitle",
                    "ParentSystemClassTitle",
                    "AssignedUserTitle",
                    "CreatedFromTaskTemplateTitle",
                    "TaskTypeTitle",
                    "ClosedByTitle"
                };

                foreach (var @field in extraFields)
                {
                    if (!dataFields.Contains(@field))
                        dataFields.Add(@field);
                }

                return dataFields.ToArray();
            }
        }

        public override string NewFormTitle => "Add Task";

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // The full field list before AdjustNewFormItems selects and removes fields.
                // EditFormFields also starts from it when no override list exists.
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("ParentID"),
                    FieldConfiguration.Auto("ParentSystemClassID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("AssignedUserID"),
                    FieldConfiguration.Auto("CreatedFromTaskTemplateID"),
                    FieldConfiguration.Auto("TaskTypeID"),
                    FieldConfiguration.Auto("DueDateTime"),
                    FieldConfiguration.Auto("PriorityLevel"),
                    FieldConfiguration.Auto("IsPrivate"),
                    FieldConfiguration.Auto("MinutesTillDue"),
                    FieldConfiguration.Auto("IsClosed"),
                    FieldConfiguration.Auto("ClosedBy"),
                    FieldConfiguration.Auto("CompletedDateTime"),
                    FieldConfiguration.Auto("CancelledDateTime"),
                    FieldConfiguration.Auto("EstimatedMinutes"),
                    FieldConfiguration.Auto("TotalMinutes"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }

        /// <summary>
        /// TaskID is loaded on new forms even though it is hidden, so the generated key goes along
        /// with the save.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { "TaskID" };
        #endregion
    }
}
