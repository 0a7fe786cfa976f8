/*
 * Configures the admin screens for TaskJoin records, each of which links a Task to a parent item
 * of some system class. The base view's Grid, GridForm, New, NewForm, Edit, EditForm and Delete
 * are taken and reshaped into two families of states. FORTASK lists the joins of one task and
 * opens each row's parent through EditParentDynamic. FORPARENT lists the joins under one parent
 * and opens each task in TaskView. Layouts find toolbar and context-menu entries by PropertyName,
 * then rename or insert entries so that their actions resolve to properties of this class.
 * NiceView adds a second, join-oriented view over the same records that also carries Task fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class TaskJoinView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<TaskJoin, TaskJoin.Full, TaskJoin.App, Galsanex.Platform.Application.Data.tw_TaskJoin, System.Guid>
    {
        /// <summary>The TaskJoin records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.TaskJoin.App), "GetByParentSystemClassID"));

		
        /// <summary>
        /// Grid state for the joins of one task. Rows come from TaskJoin.App.GetByTaskID, TaskID is
        /// named as the property matched against the operated-on Task, and the layout is the
        /// FORTASKFORM one built by ForTaskForm.
        /// </summary>
        public virtual StateConfiguration ForTask
        {
            get 
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORTASK";
                state.LayoutCommand = "FORTASKFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(TaskJoin.App), "GetByTaskID");
                state.OperatingOnTypeMatchPropertyName = "TaskID";
                // Task is added to the state's operating-on types only when it is not already
                // listed, so it never appears twice.
                var operatingOn = state.OperatingOnTypes ?? new List<Type>();
                if(!operatingOn.Contains(typeof(Task)))
                    operatingOn.Add(typeof(Task));
                return state;
            }
        }
		
        /// <summary>
        /// Grid layout for FORTASK. It starts from the adjusted GridForm and reshapes the inner
        /// grid, the toolbar and the label for a list seen from a single task.
        /// </summary>
        public virtual LayoutConfiguration ForTaskForm
        {
            get 
            {
                var layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORTASKFORM";
                // Only items that are GridConfiguration are changed. The task title column is
                // dropped, the context-menu Delete is redirected to DeleteForTask with the title
                // Remove, and double-clicking a row runs EditParentDynamic, so the parent item
                // opens rather than the join.
                layout.Items.ChangeBy(a => a is GridConfiguration, (a) => {
                    var changedGrid = a as GridConfiguration;
					changedGrid.ColumnSetup.RemoveBy("TaskTitle");
					changedGrid
						.ContextMenu
						.ChangeBy(x => x.PropertyName == "Delete", (x) => 
							{
								x.PropertyName = "DeleteForTask";
								x.Title = "Remove";
								return x;
							});
                    changedGrid.DoubleClickPropertyName = "EditParentDynamic";
                    return changedGrid; 
                });
				
				// A sort already set on the layout is kept; AdjustGridSort runs only when none is
				// set.
				if(layout.InitialSort == null)
					AdjustGridSort(layout);

				// EditForTaskForm is placed before the entry named Edit. Delete is pointed at
				// DeleteForTask, so the toolbar and the context menu both remove through the same
				// action.
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForTaskForm"));
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForTask");
                
                layout.Label = LabelConfiguration.TextOnly("Using this Task");
                // The null-conditional skips layouts that have no bottom toolbar.
                layout.BottomToolbar?.RemoveBy("Tree");
                // Focus is computed after all item changes, so it reflects the final field list.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header markup for NewForTaskForm. The block template reads Title from the __view object,
        /// so the header shows the view's title in bold.
        /// </summary>
        [TemplateField()]
        public string NewForTaskTemplate
        {
            get
            {
                return @"<div class='tw-info-header'> <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
		
        /// <summary>
        /// New state for adding a join from the task side. The label has no text, only the add-new
        /// icon, and the state opens the NEWFORTASKFORM layout.
        /// </summary>
        public virtual StateConfiguration NewForTask
        {
            get 
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORTASK";
                state.LayoutCommand = "NEWFORTASKFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
		
        public virtual LayoutConfiguration NewForTaskForm
        {
            get 
            {
                var layout = RunAdjustment(NewForm);
				var useRouteParameters = new ParameterMap("TaskJoinTitle", "TaskJoinTitle");
                layout.LayoutCommand = "NEWFORTASKFORM";
                // TaskID is taken out of the form's items, so the task is not offered as an input
                // field here.
                layout.Items.RemoveBy(PropertyNames.TaskID);
                layout.Label.Text = "Add {0} to {1}";
                // Inserted at index 0 so that the template header sits above every other field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTaskTemplate"));
                layout.Items.ReplaceBy(
                    x=> x.PropertyName == PropertyNames.TaskJoinID, 
                    // this is necessary so that an existing TaskJoin can be selected
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Task Join or create a new one..."),
                        Layout = FieldSetLayout.HorizontalAccordionOrdered,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(PropertyNames.TaskJoinID).WithSize(SizeConfiguration.Anchor95)
                        }
                    });
					
				// SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to that same
				// action, so pressing Enter saves the join and starts another new one.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
				layout.TopToolbar.SetEnter("SaveNewAndNew");
					
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }
		
        /// <summary>
        /// Built on this class's Delete override, so it keeps the Removing... mask; only the
        /// command and the label text change.
        /// </summary>
        public virtual ActionConfiguration DeleteForTask
        {
            get 
            {
                var action = RunAdjustment(Delete);
                action.Command = "DELETEFORTASK";
                action.Label.Text = "Remove";
                return action;
            }
        }
		
        /// <summary>
        /// Opens TaskView's EDIT command in a window for the selected row; the selection setting
        /// requires a row to be chosen.
        /// </summary>
        public virtual ViewLinkConfiguration EditForTaskForm
        {
            get 
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TaskView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Task", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
		
        /// <summary>
        /// Link for creating a new Task in TaskView in a window, with "*" as its ignored-parameter
        /// list. It uses the edit icon, while NewTask uses the add-new icon.
        /// </summary>
        public virtual ViewLinkConfiguration NewTaskForTask
        {
            get 
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TaskView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Task", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };
            }
        }
		
        /// <summary>
        /// Grid state for the joins under one parent, loaded through TaskJoin.App.GetByParentID.
        /// Unlike the FORTASK states, it takes Grid directly without RunAdjustment.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get 
            {
                var state = Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(TaskJoin.App), "GetByParentID");
                return state;
            }
        }
		
        /// <summary>
        /// Grid layout for FORPARENT, built from GridForm directly rather than through
        /// RunAdjustment.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get 
            {
                var layout = GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                // The rows are fetched for one parent, so the parent ID, title and type columns
                // are removed. Double-clicking a row opens the task through EditTask.
                layout.Items.ChangeBy(a => a is GridConfiguration, (a) => {
                    var changedGrid = a as GridConfiguration;
					changedGrid.ColumnSetup.RemoveBy("ParentID");
					changedGrid.ColumnSetup.RemoveBy("ParentTitle");
					changedGrid.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                    changedGrid.DoubleClickPropertyName = "EditTask";
                    // EditTask is inserted after Edit, and then Edit is only retitled. Retitling
                    // leaves PropertyName unchanged, so the insert would still find Edit if the
                    // two steps were swapped.
                    changedGrid.ContextMenu
						.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration()
							{
								PropertyName = "EditTask",
								Title = "Edit Task"
							});
                    changedGrid.ContextMenu
						.ChangeBy(x => x.PropertyName == "Edit",
							(x) => 
							{
								x.Title = "Edit Relationship to Task";
								return x;
							});
                    return changedGrid; 
                });
                
				// Unlike ForTaskForm, this layout adjusts the sort unconditionally.
				AdjustGridSort(layout);
				
				// The same three parent fields are removed from the layout's data fields as well,
				// matching the removed columns.
				var theDataFields = layout.DataFields;
				theDataFields.Remove("ParentID");
				theDataFields.Remove("ParentTitle");
				theDataFields.Remove("ParentSystemClassTitle");
				

				// The order matters here. EditTask must be inserted before Edit is renamed to
				// EditForParent, because InsertBefore locates Edit by name and would no longer
				// match it after the rename.
				layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditTask"));
				layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
				// NewForParent goes to the front. EditParentDynamic is removed, since rows in this
				// list open the task rather than the parent.
				layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
				layout.TopToolbar.RemoveBy("EditParentDynamic");
                
                layout.Label = LabelConfiguration.TextOnly("Task Joins");
				
				// CleanupToolbarList runs after every insert, rename and removal, so it works on
				// the final list.
				layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                layout.BottomToolbar?.RemoveBy("Tree");
               
                return layout;
            }
        }
		
		
        /// <summary>
        /// New state for the parent side. It has an icon-only label and opens the NEWFORPARENTFORM
        /// layout.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get 
            {
                var state = New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
		
        /// <summary>
        /// The parent ID and class fields are removed, and TaskID is wrapped in a fieldset where a
        /// task can be looked up by autocomplete.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get 
            {
                var layout = NewForm;
				var useRouteParameters = new ParameterMap("Title", "TaskTitle");
                layout.LayoutCommand = "NEWFORPARENTFORM";
				layout.Items.RemoveBy(PropertyNames.ParentID);
				layout.Items.RemoveBy(PropertyNames.ParentSystemClassID);
				
                layout.Items.ReplaceBy(
                    x=> x.PropertyName == PropertyNames.TaskID, 
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Task or create a new one..."),
                        Layout = FieldSetLayout.HorizontalAccordionOrdered,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(PropertyNames.TaskID).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

				// Focus is set on TaskID by name; that field still exists inside the replacement
				// fieldset.
				layout.FocusPropertyName = PropertyNames.TaskID;
                return layout;
            }
        }
		
        /// <summary>
        /// Edit state for the parent grid's toolbar, where ForParentForm renames Edit to
        /// EditForParent. Its icon matches EditButtonLabel.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get 
            {
                var state = Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return state;
            }
        }
		
        public override LabelConfiguration EditButtonLabel
        {
			get
			{
                return LabelConfiguration.IconOnly("tw-icon-edit-relation");
			}
        }

        /// <summary>
        /// Edit layout for the parent side. The parent ID and class fields are removed, and focus
        /// goes to the first focusable remaining item.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get 
            {
                var layout = EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
				layout.Items.RemoveBy(PropertyNames.ParentID);
				layout.Items.RemoveBy(PropertyNames.ParentSystemClassID);
				
                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }
		
        /// <summary>
        /// Same link as EditForTaskForm. ForParentForm uses it for the toolbar button, the
        /// context-menu entry and the row double-click.
        /// </summary>
        public virtual ViewLinkConfiguration EditTask
        {
            get 
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TaskView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Task", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
		
        public virtual ViewLinkConfiguration NewTask
        {
            get 
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TaskView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Task", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };
            }
        }
		
        /// <summary>
        /// Same changes as DeleteForTask, but it starts from Delete without RunAdjustment and is
        /// not virtual. It still inherits the Removing... mask.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get 
            {
                var action = Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = "Remove";
                return action;
            }
        }
		
		/// <summary>
		/// Each entry pairs a column name with a width. EditorViewType, MapParentIDToOnEdit and
		/// EditParentCommand are the property names that EditParentDynamic reads from a row.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{ get {
			return new FastColumnList()
			{
				{ "TaskJoinID", 0 },
				{ "TaskTitle", 200 },
				{ "TaskID", 0 },
				{ "ParentID", 0 },
				{ "ParentTitle", 200 },
				{ "EditorViewType", 0 },
				{ "MapParentIDToOnEdit", 0 },
				{ "EditParentCommand", 0 },
				{ "ParentSystemClassID", 0 },
				{ "ParentSystemClassTitle", 100 }
			};
		}}
		public override string GridLabelText
		{ get {
			return "Task Joins";
		}}
		/// <summary>
		/// Default grid order is by task title, A to Z.
		/// </summary>
		public override SortBy GridInitialSort
		{ get {
			return new SortBy() { PropertyName = "TaskTitle", Direction = SortDirection.Ascending};
		}}
		/// <summary>
		/// Removes the New entry from the base grid toolbar and then cleans up the list.
		/// </summary>
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var theToolbar = base.GridTopToolbar();
			theToolbar.RemoveBy("New").Cleanup();
			return theToolbar;
		}
		
        /// <summary>
        /// Edit state that opens the row's parent instead of the join. The view comes from the
        /// row's EditorViewType and the command from EditParentCommand, which is always EDIT.
        /// ParentID is passed under the name held in MapParentIDToOnEdit. For example, if the
        /// parent class's first key name were OrderID, the opened view would receive ParentID as
        /// OrderID.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get 
            {
                var state = base.Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }
        public override string EditFormTitle
		{ get {
			return "Edit relationship with Task ";
		}}
        /// <summary>
        /// Edit-form header showing the parent's type, the parent's title and the task's title.
        /// These values are present because EditFormAdditionalDataFields adds
        /// ParentSystemClassTitle, ParentTitle and TaskTitle to the form data.
        /// </summary>
        [TemplateField()]
        public string HeaderForEdit
        {
            get
            {
                return @"<div style='padding: 10px;'>{{ParentSystemClassTitle}}:&nbsp;&nbsp;<b>{{ParentTitle}}</b><br/><br/>Task:&nbsp;&nbsp;<b>{{TaskTitle}}</b></div>";
            }
        }
		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get {
				// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
				// NewFormFields, so the edit form builds on the new form's field source.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// Both inserts go to index 0. The button row goes in first and the header second,
				// which leaves the header on top and the EditForTaskForm button beneath it.
				fields.InsertAt(0, ContainerConfiguration.Horizontal(
						SizeConfiguration.Anchor95AndHeight(70), 
						new List<LayoutFieldConfiguration>() { FieldConfiguration.Button("EditForTaskForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()) }));
				fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
				// TaskID, ParentID and ParentSystemClassID are not editable here. The two parent
				// IDs still travel with the form through EditFormAdditionalDataFields.
				fields.RemoveBy("TaskID");
				fields.RemoveBy("ParentID");
				fields.RemoveBy("ParentSystemClassID");
				fields.Add(GetModifiableFieldset(PropertyNames.TaskJoinID));
				return fields;
			}
		}
		public override string[] EditFormAdditionalDataFields
		{
			get {
				// Starts from NewFormAdditionalDataFields and adds each name only if it is
				// missing. With the default single entry, the result holds ten names: TaskJoinID,
				// Created, CreatedBy, Modified, ModifiedBy, ParentID, ParentSystemClassID,
				// ParentTitle, ParentSystemClassTitle and TaskTitle.
				var fields = NewFormAdditionalDataFields;
				var target = fields.ToList();
				if(!target.Contains("Created"))
					target.Add("Created");
				if(!target.Contains("CreatedBy"))
					target.Add("CreatedBy");
				if(!target.Contains("Modified"))
					target.Add("Modified");
				if(!target.Contains("ModifiedBy"))
					target.Add("ModifiedBy");
				if(!target.Contains(PropertyNames.ParentID))
					target.Add(PropertyNames.ParentID);
				if(!target.Contains(PropertyNames.ParentSystemClassID))
					target.Add(PropertyNames.ParentSystemClassID);
				if(!target.Contains(PropertyNames.ParentTitle))
					target.Add(PropertyNames.ParentTitle);
				if(!target.Contains(PropertyNames.ParentSystemClassTitle))
					target.Add(PropertyNames.ParentSystemClassTitle);
				if(!target.Contains(PropertyNames.TaskTitle))
					target.Add(PropertyNames.TaskTitle);

				fields = target.ToArray();
				return fields;
			}
		}
        public override string NewFormTitle
		{ get {
			return "Add relationship with Task ";
		}}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get { return 
				new List<LayoutFieldConfiguration>() {
				FieldConfiguration.Auto(PropertyNames.TaskID),
				FieldConfiguration.Auto(PropertyNames.ParentID),
				FieldConfiguration.Auto(PropertyNames.ParentSystemClassID)
				};
			}
		}
		/// <summary>
		/// TaskJoinID is carried as data on the new form without being shown as a field.
		/// </summary>
		public override string[] NewFormAdditionalDataFields
		{
			get { return 
				new string[] {
				PropertyNames.TaskJoinID
				};
			}
		}
        public override LabelConfiguration DeleteLabel { get {
			return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
		} }
         /// <summary>
         /// Adds the Removing... mask to the base Delete. DeleteForTask and DeleteForParent both
         /// start from this property, so both inherit the mask.
         /// </summary>
         public override ActionConfiguration Delete
		 { get {
			var getDelete = base.Delete;
			getDelete.Mask = "Removing...";
			return getDelete;
		 }}
    }
	
    public partial class TaskJoinView
    {
        /// <summary>
        /// Join-oriented view whose rows pair the join's own fields with Task fields such as title,
        /// due date, priority and status. Its overrides supply fixed view types, messages, and the
        /// TaskJoin.App functions for creating and updating joins and composites.
        /// </summary>
        public class NiceView : Galsanex.Common.Admin.Views.NiceOpenJoinCrudViewBase<TaskJoin, TaskJoin.Full, TaskJoin.App, Galsanex.Platform.Application.Data.tw_TaskJoin, System.Guid, Task, TaskJoin.Composite, System.Guid, TaskJoinView.NiceView>
        {
			[DataField]
			public string TaskTitle { get; set; }
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.DefaultUnused)]
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[Hidden()]
			[Disabled()]
			[IsRequired()]
			[NiceName("Task Join")]
			public virtual Guid TaskJoinID { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[PicklistField(PicklistName=typeof(Task.TaskPickList), Mode=PicklistMode.AutoCompleteOnly)]
			[ForeignKey(typeof(Task), "Title", "TaskTitle", "Task")]
			[IsRequired()]
			[NiceName("Task")]
			public virtual Guid TaskID { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
			[Disabled()]
			[NewValue(NewValue.SpecialValue.DateTimeNow)]
			[IsRequired()]
			[NiceName("Created")]
			public virtual DateTime Created { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[Disabled()]
			[NiceName("Created By")]
			public virtual Guid? CreatedBy { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.DateAndTime)]
			[Disabled()]
			[NewValue(NewValue.SpecialValue.DateTimeNow)]
			[IsRequired()]
			[NiceName("Modified")]
			public virtual DateTime Modified { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[Disabled()]
			[NiceName("Modified By")]
			public virtual Guid? ModifiedBy { get; set; }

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
			/// These members carry no DataField attribute, unlike the fields around them.
			/// </summary>
			public bool IsOptional { get; set; }
			public bool Include { get; set; }
			public Guid TaskTriggerID { get; set; }
			public TaskJoin TaskJoin { get; set; }
			public List<Task> TriggerTasks { get; set; }
			public bool? NotifyAssignedUser { get; set; }
			public string DueDateTimeString { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(100)]
			[NewValue("")]
			[IsRequired()]
			[NiceName("Title")]
			public virtual string Title { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[Searchable()]
			[StringLength(1000)]
			[NewValue("")]
			[IsTextArea()]
			[NiceName("Description")]
			public virtual string Description { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[PicklistField(PicklistName=typeof(User.UserPickList), Mode=PicklistMode.AutoCompleteOnly)]
			[ForeignKey(typeof(User), "UserName", "AssignedUserTitle", "Assigned User")]
			[NiceName("Assigned User")]
			public virtual Guid? AssignedUserID { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[PicklistField(PicklistName=typeof(TaskTemplate.TaskTemplatePickList), Mode=PicklistMode.AutoCompleteOnly)]
			[ForeignKey(typeof(TaskTemplate), "Title", "CreatedFromTaskTemplateTitle", "CreatedFromTaskTemplate")]
			[NiceName("Created From Task Template")]
			public virtual Guid? CreatedFromTaskTemplateID { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[PicklistField(PicklistName=typeof(TaskType.TaskTypePickList), Mode=PicklistMode.AutoCompleteOnly)]
			[ForeignKey(typeof(TaskType), "Title", "TaskTypeTitle", "TaskType")]
			[NewValue(NewValue.SpecialValue.CleanUp)]
			[NiceName("Task Type")]
			public virtual Guid? TaskTypeID { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.BestGuess)]
			[ManagedDateTime()]
			[NewValue(NewValue.SpecialValue.DateTimeNow)]
			[IsRequired()]
			[NiceName("Due Date Time")]
			public virtual DateTime DueDateTime { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NewValue(0)]
			[NiceName("Priority Level")]
			public virtual int PriorityLevel { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NewValue(false)]
			[BoolDisplay("Yes", "No", "unknown")]
			[NiceName("Is Private")]
			public virtual bool IsPrivate { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NewValue(0)]
			[NiceName("Minutes Till Due")]
			public virtual int MinutesTillDue { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NewValue(false)]
			[BoolDisplay("<span class='tw-active'>Yes</span>", "<span class='tw-inactive'>No</span>", "unknown")]
			[NiceName("Is Closed")]
			public virtual bool IsClosed { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[PicklistField(PicklistName=typeof(User.UserPickList), Mode=PicklistMode.AutoCompleteOnly)]
			[ForeignKey(typeof(User), "UserName", "ClosedByTitle", "Closed By")]
			[NiceName("Closed By")]
			public virtual Guid? ClosedBy { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.BestGuess)]
			[ManagedDateTime()]
			[NiceName("Completed")]
			public virtual DateTime? CompletedDateTime { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[DatetimeDisplay(Display=DatetimeDisplayEnum.BestGuess)]
			[ManagedDateTime()]
			[NiceName("Cancelled")]
			public virtual DateTime? CancelledDateTime { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NiceName("Estimated Minutes")]
			public virtual int? EstimatedMinutes { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NiceName("Total Minutes")]
			public virtual int? TotalMinutes { get; set; }
			[Sortable()]
			[DataField]
			[DoNotEncode()]
			[NewValue(true)]
			[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
			[NiceName("Active")]
			public virtual bool Active { get; set; }
			
			/// <summary>
			/// On each read, Task is appended to the base grid's operating-on types.
			/// </summary>
			public override Galsanex.Common.Admin.Views.StateConfiguration Grid
			{
				get
				{
					var target = base.Grid;
					target.OperatingOnTypes.Add(typeof(Task));
					return target;
				}
			}
			
			public override MethodConfiguration GridMethodConfiguration
			{
				get
				{
					// An assigned OverrideGridMethodConfiguration takes precedence. Otherwise
					// SearchComposites is found by reflection, using the (Guid, QueryModifier)
					// parameter list to select that overload.
					return OverrideGridMethodConfiguration ?? 
						MethodConfiguration.MethodInvoke(typeof(TaskJoin.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
				}
			}
			/// <summary>
			/// This setter, like those of the overrides below, is empty: assignments are discarded
			/// and the getter always returns its fixed value.
			/// </summary>
			public override System.Type MainViewType 
			{
				get { return typeof(TaskJoinView); }
				set { }
			}
			public override System.Type JoinConcernViewType 
			{
				get { return typeof(TaskView); }
				set { }
			}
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
			/// Method groups converted to delegates. Both create functions take a Guid and an int,
			/// and MethodForNewComposite also takes a string.
			/// </summary>
			public override Func<Guid, int, TaskJoin> MethodForNewJoinObject 
			{
				get { return TaskJoin.App.New; }
				set { }
			}
			public override Func<TaskJoin, ValidationResultCollection> MethodForUpdateJoinObject 
			{
				get { return GalsanexCrudApplicationLogic<TaskJoin, Galsanex.Platform.Application.Data.tw_TaskJoin, TaskJoin.Full, System.Guid, TaskJoin.App>.Update; }
				set { }
			}
			public override Func<Guid, int, string, TaskJoin.Composite> MethodForNewComposite 
			{
				get { return TaskJoin.App.NewComposite; }
				set { }
			}
			public override Func<TaskJoin.Composite, ValidationResultCollection> MethodForUpdateComposite 
			{
				get { return TaskJoin.App.UpdateComposite; }
				set { }
			}
        }
	}
}
