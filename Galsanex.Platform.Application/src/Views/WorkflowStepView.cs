/*
 * Defines the view for a parent's workflow steps. The GRID state feeds the TABS layout with one
 * WorkflowTab per child workflow that has tasks. Each tab loads TASKTEMPLATES into the
 * TASKTEMPLATELIST grid, with one row per task template. The MARKTASKCOMPLETE, COMPLETETASK and
 * CANCELTASK actions work on a selected row. If tasks from that template already exist for the
 * parent, they change those tasks. If none exist, they create one from the template, save it, and
 * then close it. They then reconcile the workflow's state whenever a WorkflowID is given. GRID and
 * TASKTEMPLATES pick a tab CSS class with the same rule: no tasks, complete, not started or in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Properties marked DataField are the row values the layouts bind to. The configuration
    /// properties are tied together by strings: GRID and TABS share LayoutCommand "TABS",
    /// TASKTEMPLATES and TaskTemplateList share "TASKTEMPLATELIST", and grid columns and menus
    /// refer to actions by property name.
    /// </summary>
    public class WorkflowStepView : ViewConfiguration
    {
        [DataField]
        public Guid WorkflowID { get; set; }

        /// <summary>
        /// TaskTemplateID is the key each of the three task actions uses to find existing tasks for
        /// the parent or to create one from the template.
        /// </summary>
        [DataField]
        public Guid TaskTemplateID { get; set; }

        /// <summary>
        /// Shown in the grid under the heading "Task".
        /// </summary>
        [DataField]
        [NiceName("Task")]
        public string Title { get; set; }

        /// <summary>
        /// Drives both the grid button's icon and the branch MarkTaskComplete takes.
        /// </summary>
        [DataField]
        public bool IsClosed { get; set; }

        [DataField]
        [NiceName("Assigned To")]
        public string AssignedTitle { get; set; }

        /// <summary>
        /// The date the TASK was marked closed.
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [NiceName("Completed On")]
        public DateTime? CompletedDate { get; set; }

        /// <summary>
        /// Rendered as a date only, like CompletedDate.
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
        [NiceName("Due On")]
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// The template reads CompletedDateTime and CancelledDateTime, which are listed in
        /// TaskTemplateList's DataFields rather than declared on this class. Each block renders
        /// only when its field is not empty, so a row with both set shows both texts back to back.
        /// </summary>
        [DataField]
        [NiceName("Closed Information")]
        [TemplateColumnDisplay(TemplateText = "{{#notEmpty CompletedDateTime}}Completed {{date CompletedDateTime \"m/d/y g:ia\"}}{{/notEmpty}}" +
                                              "{{#notEmpty CancelledDateTime}}Cancelled {{date CancelledDateTime \"m/d/y g:ia\"}}{{/notEmpty}}")]
        public string ClosedInformation { get; set; }

        /// <summary>
        /// Holds "tw-tab-workflow-step " followed by one state suffix; TASKTEMPLATES sets it on the
        /// first row only.
        /// </summary>
        [DataField]
        public string TabClass { get; set; }

        /// <summary>
        /// Builds the tab list for the TABS layout, returning a List of WorkflowTab or null.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "TABS",
                    OperatingOnTypes = new List<Type> { typeof(Task) },
                    Method = MethodConfiguration.LambdaMethod((parameters) =>
                    {
                        // All three parent values are required; if any is missing the method
                        // returns null at the end.
                        Guid? parentWorkflowId = parameters.GetValueOr<Guid?>("ParentWorkflowID", null);
                        Guid? parentId = parameters.GetValueOr<Guid?>("ParentID", null);
                        int? parentSystemClassId = parameters.GetValueOr<int?>("ParentSystemClassID", null);

                        if(parentWorkflowId.HasValue && parentId.HasValue && parentSystemClassId.HasValue)
                        {
                            // This method will create/update the default workflows all in one!
                            List<Workflow.Full> workflows = Workflow.App.GetListOfChildrenForParent(parentId.Value, parentWorkflowId.Value);
                            // One entry per workflow that has at least one task, in the order the
                            // workflows were returned.
                            List<WorkflowTab> tabs = new List<WorkflowTab>();

                            // firstTabWithTasks is an index into tabs, not into workflows, and
                            // stays -1 until a tab that is not yet complete is found.
                            int firstTabWithTasks = -1;
                            // workingTabNumber is only incremented after a tab is added, so
                            // skipped workflows do not shift it away from the tabs list index.
                            int workingTabNumber = 0;
                            foreach(Workflow.Full workflow in workflows)
                            {
                                // Skipping here, before the increment, keeps workingTabNumber
                                // equal to tabs.Count.
                                if (workflow.TotalTasksCount == 0)
                                {
                                    // We don't want to even show the workflow if there are no tasks under it, doesn't make sense to for VIEWS -- the packages will handle this differently!
                                    continue;
                                }

                                // The trailing space separates the base class from the state class
                                // appended below.
                                string tabClass = "tw-tab-workflow-step ";
                                if(workflow.TotalTasksCount == 0)
                                {
                                    tabClass += "tw-tab-workflow-step-no-tasks";
                                }
                                else if(workflow.ClosedTasksCount >= workflow.TotalTasksCount)
                                {
                                    tabClass += "tw-tab-workflow-step-complete";
                                }
                                else if(workflow.ClosedTasksCount == 0)
                                {
                                    tabClass += "tw-tab-workflow-step-not-started";
                                    // The first not-started or in-progress tab becomes the tab to
                                    // open. For example, with workflows A (complete), B (no tasks,
                                    // skipped) and C (in progress), tabs is [A, C] and
                                    // firstTabWithTasks is 1.
                                    if (firstTabWithTasks == -1)
                                        firstTabWithTasks = workingTabNumber;
                                }
                                else
                                {
                                    tabClass += "tw-tab-workflow-step-in-progress";
                                    if (firstTabWithTasks == -1)
                                        firstTabWithTasks = workingTabNumber;
                                }

                                // ParentID and ParentSystemClassID are copied onto every tab so
                                // the TABS layout's DataFields carry them.
                                tabs.Add(new WorkflowTab
                                {
                                    WorkflowID = workflow.WorkflowID,
                                    Title = workflow.Title,
                                    ParentID = parentId.Value,
                                    ParentSystemClassID = parentSystemClassId.Value,
                                    TabClass = tabClass
                                });

                                workingTabNumber++;
                            }

                            // Only the first tab carries ActivateTab, which the TabConfiguration
                            // reads through ActivateTabPropertyName. When every tab is complete it
                            // falls back to 0.
                            if (tabs.Count > 0)
                                tabs[0].ActivateTab = firstTabWithTasks == -1 ? 0 : firstTabWithTasks;
                            else
                                return null;

                            return tabs;
                        }
                        // Missing parameters and an empty tab list both give null.
                        return null;
                    })
                };
            }
        }

        /// <summary>
        /// Loads the task templates of one workflow for a parent, as the rows of the
        /// TASKTEMPLATELIST grid. The dynamic tabs in Tabs call it through Command "TASKTEMPLATES".
        /// </summary>
        public StateConfiguration TaskTemplates
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "TASKTEMPLATES",
                    LayoutCommand = "TASKTEMPLATELIST",
                    OperatingOnTypes = new List<Type> { typeof(Task), typeof(TaskTemplate) },
                    Method = MethodConfiguration.LambdaMethod((parameters) =>
                    {
                        // Both ids are required; without them the method returns a validation
                        // exception, not null as GRID does.
                        Guid? workflowId = parameters.GetValueOr<Guid?>("WorkflowID", null);
                        Guid? parentId = parameters.GetValueOr<Guid?>("ParentID", null);

                        if (workflowId.HasValue && parentId.HasValue)
                        {
                            // The third argument is passed as null.
                            PagedResult<TaskTemplateForWorkflow> response = TaskTemplate.App.GetListForWorkflow(workflowId.Value, parentId.Value, null);

                            if (response != null)
                            {
                                int completedTasks = 0;
                                int availableTasks = 0;


                                // A single pass both fills missing task ids and counts closed and
                                // open rows.
                                foreach (TaskTemplateForWorkflow task in response)
                                {
                                    // A template with no task yet gets a new random TaskID, so
                                    // every row has an id. Nothing here saves that id.
                                    if (task.TaskID == null || task.TaskID == Guid.Empty)
                                        task.TaskID = Guid.NewGuid();

                                    if (task.IsClosed)
                                        completedTasks++;
                                    else
                                        availableTasks++;
                                }

                                // I only care about the first one for the tab class...
                                string tabClass = "tw-tab-workflow-step ";
                                // Same four-way rule as GRID, but using this page's counts. For
                                // example, 4 rows with 2 closed give "tw-tab-workflow-step
                                // tw-tab-workflow-step-in-progress".
                                if(response.Count == 0)
                                {
                                    tabClass += "tw-tab-workflow-step-no-tasks";
                                }
                                else if(completedTasks >= response.Count)
                                {
                                    tabClass += "tw-tab-workflow-step-complete";
                                }
                                else if(completedTasks == 0)
                                {
                                    tabClass += "tw-tab-workflow-step-not-started";
                                } 
                                else
                                {
                                    tabClass += "tw-tab-workflow-step-in-progress";
                                }

                                // The class goes only on PagedData[0]; the guard avoids indexing
                                // an empty page.
                                if (response.Count > 0)
                                    response.PagedData[0].TabClass = tabClass;
                            }

                            // The response is returned even when it is null.
                            return response;
                        }

                        return ValidationResultCollection.CreateException("A WorkflowID OR ParentID was not provided to TASKTEMPLATES, this cannot be!");
                    })
                };
            }
        }

        // Mark a task as complete -- these have to be singular 
        // FYI. This ALSO _only_ Supports the "grid(s)" for the task templates (for now) -- it DOES NOT support complete buttons NOR the options to remove tasks from the students!
        public ActionConfiguration MarkTaskComplete
        {
            // The toggle behind the grid's button column, built fresh on each get like every
            // configuration here.
            get
            {
                return new ActionConfiguration
                {
                    Command = "MARKTASKCOMPLETE",
                    Mask = "Working...",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly("<img src=\"https://static.example/themes/default/images/unchecked.png\" alt=\"Mark this Task Complete\" />"),
                    OperatingOnTypes = new List<Type> { typeof(Task), typeof(WorkflowState) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(parameters =>
                    {
                        // Each call result is added onto this collection with +=, starting from
                        // Success.
                        ValidationResultCollection response = ValidationResultCollection.Success;

                        // Create the task, first! (It won't commit if already closed!) -- Since this is a task template that is being "closed" the
                        //   the task will must not exist, we'll have to create it from the template!
                        Guid? workflowId = parameters.GetValueOr<Guid?>("WorkflowID", null);
                        // IsClosed is the row's current state as it was sent, not the state being
                        // requested.
                        Guid? taskTemplateId = parameters.GetValueOr<Guid?>("TaskTemplateID", null);
                        Guid? parentId = parameters.GetValueOr<Guid?>("ParentID", null);
                        int? parentSystemClassId = parameters.GetValueOr<int?>("ParentSystemClassID", null);
                        bool? isClosed = parameters.GetValueOr<bool?>("IsClosed", null);

                        // This now supports:
                        // 1. (if the task already exists and is open) Closing the task (plus validating completion events)
                        // 2. (if the task does not exist) Creating the task from the template, then closing it (validating completion events)
                        // 3. (if the task already exists and the row is closed) REACTIVATING the task so the complete button will mark it as complete again!

                        if(taskTemplateId.HasValue && parentId.HasValue && isClosed.HasValue)
                        {
                            // Maybe we can get the task itself?
                            List<Task> tasks = TaskTemplate.App.GetTasksFor(taskTemplateId.Value, parentId.Value);
                            // When tasks exist, a closed row reactivates every task from the
                            // template. An open row completes only the tasks that are still open.
                            if(tasks != null && tasks.Count > 0)
                            {
                                // Toggle the value of IsClosed, always
                                foreach(Task task in tasks)
                                {
                                    // Handle this appropriately...
                                    if(isClosed.Value)
                                    {
                                        response += Task.App.Reactivate(task);
                                    }
                                    else if(!task.IsClosed)
                                    {
                                        response += Task.App.MarkComplete(task, null, null);
                                    }
                                }
                            }
                            else
                            {
                                // When no task exists, the IsClosed value is not consulted here,
                                // so this path always ends by completing the task.
                                Task.Full fullTask = null;
                                try
                                {
                                    // Create the task!
                                    fullTask = Task.App.CreateFromTemplate(taskTemplateId.Value, null, PermissionHelper.CurrentUserID.ToString(), parentId, parentSystemClassId);
                                    // The new task is made non-private before it is saved.
                                    fullTask.IsPrivate = false;

                                    // Persists the created task; its result decides below whether
                                    // completion runs.
                                    response += GalsanexCrudApplicationLogic<Task, Data.tw_Task, Task.Full, Guid, Task.App>.Update(fullTask);
                                }
                                catch (TaskAlreadyExists taX)
                                {
                                    // If the template's task already exists, the existing one is
                                    // wrapped as a Full so that MarkComplete receives the same
                                    // type. Nothing is added to response on this path, so
                                    // completion still runs.
                                    fullTask = new Task.Full(taX.ExistingTask);
                                }

                                // Completion is skipped if the save above reported failure.
                                if (response.WasSuccessful)
                                    response += Task.App.MarkComplete(fullTask, null, null);
                            }
                        }

                        // Runs whenever a WorkflowID is given, after the task changes above, so
                        // the reconcile sees them.
                        if (workflowId.HasValue)
                        {
                            response += Workflow.App.ReconcileStateBasedOnTaskTemplates(workflowId.Value, parentId.Value, parentSystemClassId.Value);
                        }

                        return response;
                    })
                };
            }
        }

        // Complete a task from the task template list view (never reactivates)
        public ActionConfiguration CompleteTask
        {
            // Same flow as MarkTaskComplete but never reactivates; used by the grid's "Complete
            // Task" context menu entry.
            get
            {
                return new ActionConfiguration
                {
                    Command = "COMPLETETASK",
                    Mask = "Working...",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextOnly("<img src=\"https://static.example/themes/default/images/unchecked.png\" alt=\"Mark this Task Complete\" />"),
                    OperatingOnTypes = new List<Type> { typeof(Task), typeof(WorkflowState) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(parameters =>
                    {
                        ValidationResultCollection response = ValidationResultCollection.Success;

                        Guid? workflowId = parameters.GetValueOr<Guid?>("WorkflowID", null);
                        Guid? taskTemplateId = parameters.GetValueOr<Guid?>("TaskTemplateID", null);
                        Guid? parentId = parameters.GetValueOr<Guid?>("ParentID", null);
                        int? parentSystemClassId = parameters.GetValueOr<int?>("ParentSystemClassID", null);
                        bool? isClosed = parameters.GetValueOr<bool?>("IsClosed", null);

                        // IsClosed is required here but only as a presence check; its value is
                        // never read.
                        if (taskTemplateId.HasValue && parentId.HasValue && isClosed.HasValue)
                        {
                            List<Task> existingTasks = TaskTemplate.App.GetTasksFor(taskTemplateId.Value, parentId.Value);
                            // Tasks that are already closed are left alone, so running it twice on
                            // the same row has no further effect on them.
                            if (existingTasks != null && existingTasks.Count > 0)
                            {
                                // Only the open ones need closing
                                foreach (Task openTask in existingTasks.Where(t => !t.IsClosed))
                                    response += Task.App.MarkComplete(openTask, null, null);
                            }
                            else
                            {
                                // No task yet, build it from the template before completing it
                                Task.Full newTask = null;
                                // Create, make public, save and then complete, with
                                // TaskAlreadyExists falling back to the existing task, exactly as
                                // in MarkTaskComplete.
                                try
                                {
                                    newTask = Task.App.CreateFromTemplate(taskTemplateId.Value, null, PermissionHelper.CurrentUserID.ToString(), parentId, parentSystemClassId);
                                    newTask.IsPrivate = false;
                                    response += GalsanexCrudApplicationLogic<Task, Data.tw_Task, Task.Full, Guid, Task.App>.Update(newTask);
                                }
                                catch (TaskAlreadyExists alreadyExists)
                                {
                                    newTask = new Task.Full(alreadyExists.ExistingTask);
                                }

                                if (response.WasSuccessful)
                                    response += Task.App.MarkComplete(newTask, null, null);
                            }
                        }

                        // Reconciles the workflow whenever its id is given, as in the other
                        // actions.
                        if (workflowId.HasValue)
                            response += Workflow.App.ReconcileStateBasedOnTaskTemplates(workflowId.Value, parentId.Value, parentSystemClassId.Value);

                        return response;
                    })
                };
            }
        }

        // Cancel a task in the task template list view
        // FYI. This ALSO _only_ Supports the "grid(s)" for the task templates (for now) -- it DOES NOT support complete buttons NOR the options to remove tasks from the students!
        public ActionConfiguration CancelTask
        {
            // Cancels by TaskID first, and falls back to the template-based lookup when that id
            // loads no task.
            get
            {
                return new ActionConfiguration
                {
                    Command = "CANCELTASK",
                    Mask = "Working...",
                    Selection = SelectionConfiguration.IsRequired(),
                    Label = LabelConfiguration.TextAndIcon("Cancel Task", "tw-icon-cancel"),
                    OperatingOnTypes = new List<Type> { typeof(Task), typeof(WorkflowState) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(parameters =>
                    {
                        ValidationResultCollection response = ValidationResultCollection.Success;

                        // Create the task, first! -- Since this is a task template that is being cancelled the
                        //   the task may not exist, we'll have to create it from the template!
                        Guid? taskId = parameters.GetValueOr<Guid?>("TaskID", null);
                        Guid? workflowId = parameters.GetValueOr<Guid?>("WorkflowID", null);
                        Guid? taskTemplateId = parameters.GetValueOr<Guid?>("TaskTemplateID", null);
                        Guid? parentId = parameters.GetValueOr<Guid?>("ParentID", null);
                        int? parentSystemClassId = parameters.GetValueOr<int?>("ParentSystemClassID", null);
                        bool? isClosed = parameters.GetValueOr<bool?>("IsClosed", null);

                        // A null TaskID skips the lookup and goes straight to the template path.
                        Task underwayTask = taskId == null ? null : GalsanexCrudApplicationLogic<Task, Data.tw_Task, Task.Full, Guid, Task.App>.Get(taskId.Value);

                        // This branch cancels the one loaded task and returns early, reconciling
                        // first if a WorkflowID was given.
                        if (underwayTask != null)
                        {
                            // The template lookup below does not run on this path.
                            response += Task.App.Cancel(underwayTask.TaskID);

                            if (workflowId.HasValue)
                                response += Workflow.App.ReconcileStateBasedOnTaskTemplates(workflowId.Value, parentId.Value, parentSystemClassId.Value);

                            return response;
                        }
                        else
                        {
                            // The same three values as the complete actions are required before
                            // any template lookup.
                            if (taskTemplateId.HasValue && parentId.HasValue && isClosed.HasValue)
                            {
                                // Maybe we can get the task itself?
                                List<Task> tasks = TaskTemplate.App.GetTasksFor(taskTemplateId.Value, parentId.Value);
                                if (tasks != null && tasks.Count > 0)
                                {
                                    // Only open tasks are cancelled; tasks already closed by
                                    // completion or cancellation stay as they are.
                                    foreach (Task task in tasks)
                                    {
                                        // Handle this appropriately...
                                        if (!task.IsClosed)
                                        {
                                            response += Task.App.Cancel(task.TaskID);
                                        }
                                    }
                                }
                                else
                                {
                                    // The created task is saved as CreateFromTemplate returned it,
                                    // with no IsPrivate change, unlike the complete actions.
                                    Task.Full fullTask = null;
                                    try
                                    {
                                        // Create the task!
                                        fullTask = Task.App.CreateFromTemplate(taskTemplateId.Value, null, PermissionHelper.CurrentUserID.ToString(), parentId, parentSystemClassId);
                                        response += GalsanexCrudApplicationLogic<Task, Data.tw_Task, Task.Full, Guid, Task.App>.Update(fullTask);
                                    }
                                    catch (TaskAlreadyExists taX)
                                    {
                                        fullTask = new Task.Full(taX.ExistingTask);
                                    }

                                    // Cancels only after a successful save, or with the existing
                                    // task's id after TaskAlreadyExists.
                                    if (response.WasSuccessful)
                                        response += Task.App.Cancel(fullTask.TaskID);
                                }
                            }

                            // Reconciles after the template path too, whichever branch ran.
                            if (workflowId.HasValue)
                            {
                                response += Workflow.App.ReconcileStateBasedOnTaskTemplates(workflowId.Value, parentId.Value, parentSystemClassId.Value);
                            }

                            return response;
                        }
                    })
                };
            }
        }

        /// <summary>
        /// The TABS layout, matching GRID's LayoutCommand. It turns each WorkflowTab row into one
        /// tab, whose content is this same view's TASKTEMPLATES data. Its DataFields list the
        /// WorkflowTab properties.
        /// </summary>
        public LayoutConfiguration Tabs
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "TABS",
                    EmptyDatasetText = "The Workflow Group has no tasks.<br/><br/>",
                    DataFields = new List<string>
                    {
                        "Title",
                        "WorkflowID",
                        "ParentID",
                        "ParentSystemClassID",
                        "TabClass",
                        "ActivateTab"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new TabConfiguration
                        {
                            // Anchored to 95 percent width, with a fixed height of 200.
                            Size = SizeConfiguration.Anchor95AndHeight(200),
                            CssClass = "tw-tab-steps",
                            ActivateTabPropertyName = "ActivateTab",
                            CreateTabsFromData = new DynamicTabsConfiguration
                            {
                                ViewName = typeof(WorkflowStepView),
                                Command = "TASKTEMPLATES",
                                TitleTemplate = "{{Title}}",
                                TabClassPropertyname = "TabClass",
                                RefreshTitlesOnReload = true
                            }
                        }
                    },
                    IgnoreDirty = true
                };
            }
        }

        /// <summary>
        /// The grid of task template rows produced by TASKTEMPLATES. ListenForDataChanges is set,
        /// and all three task actions declare CausesDataChange.
        /// </summary>
        public LayoutConfiguration TaskTemplateList
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "TASKTEMPLATELIST",
                    EmptyDatasetText="This workflow step has no Task Templates assigned to it.",
                    ListenForDataChanges = true,
                    IgnoreDirty = true,
                    CssClass="tw-workflow-step-view-task-template-list-wrapper",
                    DataFields = new List<string>
                    {
                        "TaskTemplateID",
                        "TaskID",
                        "Title",
                        "IsClosed",
                        "AssignedTitle",
                        "DueDate",
                        "CompletedDateTime",
                        "CancelledDateTime",
                        "ClosedInformation",
                        "TabClass"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // The first column is the MarkTaskComplete button. Its data-aware
                            // change swaps the label to the checked image when IsClosed is true,
                            // matching the action's reactivate branch.
                            DoubleClickPropertyName = "EditTask", // The view level Action link (hooking into the ViewAPI event system)
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Button("MarkTaskComplete", 40, "Mark Complete").WithDataAwareChanges(new DataAwareChangeConfiguration
                                {
                                    PropertyName = "IsClosed",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.ValueIs,
                                    TitleTemplate = "<img src=\"https://static.example/themes/default/images/checked.png\" alt=\"Reactivate this Task\" />"
                                }),
                                GridColumnConfiguration.Simple("Title", 260),
                                GridColumnConfiguration.Simple("AssignedTitle", 180),
                                GridColumnConfiguration.Simple("DueDate", 70),
                                GridColumnConfiguration.Simple("ClosedInformation", 85)
                            },
                            ContextMenu = new List<ContextMenuConfiguration>
                            {
                                new ContextMenuConfiguration
                                {
                                    // Context menu entries name the CompleteTask and CancelTask
                                    // action properties; neither entry reactivates a task.
                                    PropertyName="CompleteTask",
                                    Title="Complete Task"
                                },
                                new ContextMenuConfiguration
                                {
                                    PropertyName="CancelTask",
                                    Title="Cancel Task"
                                }
                            }
                        }
                        
                    }
                };
            }
        }

        /// <summary>
        /// Opens TaskView with EDITORCREATE in a window for the selected row; the grid's
        /// double-click is wired to it.
        /// </summary>
        public ViewLinkConfiguration EditTask
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(TaskView),
                    Command = "EDITORCREATE",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Launch = LaunchConfiguration.Window,
                };
            }
        }

        /// <summary>
        /// Row type GRID returns to the TABS layout. ActivateTab is only set on the first entry.
        /// </summary>
        public class WorkflowTab
        {
            public Guid WorkflowID { get; set; }
            public Guid ParentID { get; set; }
            public int ParentSystemClassID { get; set; }

            public string Title { get; set; }
            public string TabClass { get; set; }
            public int ActivateTab { get; set; }
        }
    }
}
