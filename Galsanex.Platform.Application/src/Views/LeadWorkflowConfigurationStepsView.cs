/*
 * Defines a lead-workflow screen: one tab per workflow phase of a lead, each tab showing that
 * phase's task templates alongside the lead's matching tasks. The GRID state returns one
 * PhaseWorkflowTab per phase that has tasks, and the TABS layout turns those rows into tabs. Each
 * tab runs the TASKTEMPLATES state, whose rows the TASKTEMPLATELIST grid renders. The grid's
 * button, context menu and double-click call the MarkTaskComplete, CompleteTask, CancelTask and
 * EditTask members by name. All of these read their inputs from string-keyed parameters such as
 * LeadID, LeadWorkflowConfigurationJoinLeadPhaseID, TaskTemplateID, IsClosed and TaskID, so those
 * keys must stay in step with the layouts' DataFields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Screen configuration whose properties double as the row shape of the task template grid, and
    /// whose StateConfiguration, ActionConfiguration and LayoutConfiguration members are referenced
    /// from the layouts by their command strings and property names.
    /// </summary>
    public class LeadWorkflowConfigurationStepsView : ViewConfiguration
    {
        #region Properties

        /// <summary>
        /// ParentID and ParentSystemClassID are filled by the TASKTEMPLATES state with the lead's
        /// ID and the Lead system class, and both are listed in TaskTemplateList's DataFields.
        /// </summary>
        [DataField]
        public Guid? ParentID { get; set; }
        [DataField]
        public int? ParentSystemClassID { get; set; }
        [DataField]
        public Guid WorkflowID { get; set; }
        [DataField]
        public Guid TaskTemplateID { get; set; }
        /// <summary>
        /// Shown as the grid's "Task" column, 260 pixels wide.
        /// </summary>
        [DataField]
        [NiceName("Task")]
        public string Title { get; set; }
        /// <summary>
        /// Drives the MarkTaskComplete button's data-aware change: when true, the unchecked image
        /// is replaced by the checked one.
        /// </summary>
        [DataField]
        public bool IsClosed { get; set; }
        [DataField]
        [NiceName("Assigned To")]
        public string AssignedTitle { get; set; }
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.MonthDayYear)]
        [NiceName("Completed On")]
        public DateTime? CompletedDate { get; set; }
        /// <summary>
        /// The ClosedInformation template below reads CompletedDateTime and CancelledDateTime,
        /// which are not properties of this class but are listed in TaskTemplateList's DataFields.
        /// Each part renders only when its date is non-empty, so a row with neither date shows
        /// nothing.
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.MonthDayYear)]
        [NiceName("Due On")]
        public DateTime? DueDate { get; set; }[DataField]
        [NiceName("Closed Information")]
        [TemplateColumnDisplay(TemplateText =
@"{{#notEmpty CompletedDateTime}}Completed {{date CompletedDateTime ""m/d/y g:ia""}}{{/notEmpty}}{{#notEmpty CancelledDateTime}}Cancelled {{date CancelledDateTime ""m/d/y g:ia""}}{{/notEmpty}}")]
        public string ClosedInformation { get; set; }
        /// <summary>
        /// CSS class for a tab; the TASKTEMPLATES state sets it only on the first row of its list,
        /// with a class reflecting how many of the listed tasks are closed.
        /// </summary>
        [DataField]
        public string TabClass { get; set; }
        #endregion

        #region States
        /// <summary>
        /// Entry state for the tabs: given a LeadID, it returns the phases to show as tabs and
        /// which tab to open first.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "TABS",
                    OperatingOnTypes = new List<Type> { typeof(Task), typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate) },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                        // With no LeadID there is nothing to show, so null is returned instead of
                        // a list.
                        if (!leadID.HasValue) return null;
                        List<LeadWorkflowConfigurationJoinLeadPhase.Full> list = LeadWorkflowConfigurationJoinLeadPhase.App
                            .GetForLead(leadID.Value);

                        var tabList = new List<PhaseWorkflowTab>();
                        // Stays -1 until the first phase with unfinished work is seen; counter
                        // tracks the index within tabList, not within list, because skipped phases
                        // never increment it.
                        int activeTabCounter = -1;
                        int counter = 0;

                        foreach (var item in list)
                        {
                            // Phases without tasks get no tab at all, so the no-tasks branch below
                            // is never reached from here.
                            if (item.TotalTasksCount == 0) continue;

                            var tabClass = "tw-tab-workflow-step ";
                            // Phase state is picked from closed vs total counts: for example, 3 of
                            // 3 closed gives complete, 0 of 4 gives not-started, and 2 of 5 gives
                            // in-progress.
                            if (item.TotalTasksCount == 0)
                                tabClass += "tw-tab-workflow-step-no-tasks";
                            else if (item.ClosedTasksCount >= item.TotalTasksCount)
                                tabClass += "tw-tab-workflow-step-complete";
                            else if (item.ClosedTasksCount == 0)
                            {
                                tabClass += "tw-tab-workflow-step-not-started";
                                // Only the first not-started or in-progress phase becomes the
                                // active tab; later ones leave activeTabCounter unchanged.
                                if (activeTabCounter == -1) activeTabCounter = counter;
                            }
                            else
                            {
                                tabClass += "tw-tab-workflow-step-in-progress";
                                if (activeTabCounter == -1) activeTabCounter = counter;
                            }

                            // LeadID and the phase join ID are carried on each tab so the
                            // TASKTEMPLATES state, loaded per tab, receives both parameters it
                            // requires.
                            tabList.Add(new PhaseWorkflowTab
                            {
                                LeadWorkflowConfigurationJoinLeadPhaseID = item.LeadWorkflowConfigurationJoinLeadPhaseID,
                                Title = item.LeadPhaseTitle,
                                TabClass = tabClass,
                                LeadID = leadID.Value
                            });

                            counter++;
                        }

                        // The active index is stored only on the first tab, which the Tabs layout
                        // reads through ActivateTabPropertyName. Example: phases (0 tasks), (3/3
                        // closed), (0/4 closed) yield two tabs, and ActivateTab = 1. If every
                        // phase is complete, it falls back to tab 0. An empty tab list returns
                        // null.
                        if (tabList.Count > 0)
                            tabList[0].ActivateTab = activeTabCounter == -1 ? 0 : activeTabCounter;
                        else return null;

                        return tabList;

                    })
                };
            }
        }
        /// <summary>
        /// Per-tab state: lists the active task templates of one workflow phase for one lead, each
        /// row paired with its task where one exists.
        /// </summary>
        public StateConfiguration TaskTemplates => new StateConfiguration
        {
            Command = "TASKTEMPLATES",
            LayoutCommand = "TASKTEMPLATELIST",
            OperatingOnTypes = new List<Type> { typeof(Task), typeof(TaskTemplate), typeof(LeadPhaseView) },
            Method = MethodConfiguration.LambdaMethod((p) =>
            {
                Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                Guid? leadWorkflowConfigurationJoinLeadPhaseID =
                    p.GetValueOr<Guid?>("LeadWorkflowConfigurationJoinLeadPhaseID");

                // Both the lead and the phase join ID are required; if either is missing, null is
                // returned and no lookup runs.
                if (!leadID.HasValue || !leadWorkflowConfigurationJoinLeadPhaseID.HasValue) return null;
                // Reads the Lead system class ID once, so every row in the loop gets the same
                // value.
                int systemClassID = new Lead().GetSystemClassId();

                List<TaskTemplateForWorkflow> list = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.GetActiveListForWorkflow(
                    leadWorkflowConfigurationJoinLeadPhaseID.Value,
                    leadID.Value);

                // A null list is passed through unchanged; an empty list skips the loop and
                // returns as is.
                if (list != null)
                {
                    int nrOfCompleteTasks = 0;
                    int nrOfPendingTasks = 0;

                    foreach (TaskTemplateForWorkflow item in list)
                    {
                        item.ParentID = leadID.Value;
                        item.ParentSystemClassID = systemClassID;

                        // Rows without a task get a freshly generated TaskID, so every row carries
                        // a non-empty TaskID even before any task exists for that template.
                        if (item.TaskID == null || item.TaskID == Guid.Empty ||
                            item.TaskID == null) item.TaskID = Guid.NewGuid();

                        if (item.IsClosed) nrOfCompleteTasks++;
                        else nrOfPendingTasks++;

                        item.ParentID = leadID;
                        item.ParentSystemClassID = systemClassID;
                    }

                    // Same class rules as the GRID state, applied to this phase's rows: for
                    // example, 2 closed out of 5 rows gives in-progress.
                    string tabClass = "tw-tab-workflow-step ";
                    if (list.Count == 0)
                        tabClass += "tw-tab-workflow-step-no-tasks";
                    else if (nrOfCompleteTasks >= list.Count)
                        tabClass += "tw-tab-workflow-step-complete";
                    else if (nrOfCompleteTasks == 0)
                        tabClass += "tw-tab-workflow-step-not-started";
                    else tabClass += "tw-tab-workflow-step-in-progress";

                    // Only the first row carries the class.
                    if (list.Count > 0)
                        list.First().TabClass = tabClass;
                }

                return list;
            })
        };

        #endregion

        #region Actions

        /// <summary>
        /// Toggle action behind the grid's checkbox button: IsClosed is the row's current state, so
        /// true reactivates the lead's tasks for the template and false completes them.
        /// </summary>
        public ActionConfiguration MarkTaskComplete => new ActionConfiguration
        {
            Command = "MARKTASKCOMPLETE",
            Mask = "Working...",
            Selection = SelectionConfiguration.IsRequired(),
            Label = LabelConfiguration.TextOnly("<img src=\"https://assets.example/themes/default/images/unchecked.png\" alt=\"Mark this Task Complete\" />"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(Task), typeof(WorkflowState) },
            Method = MethodConfiguration.LambdaMethod((p) =>
            {
                // Starts from the success collection; each missing key adds a result, so all three
                // missing IDs are reported together before returning.
                var results = ValidationResultCollection.Success;

                Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                if (!leadID.HasValue) results.AddResult("LeadID", "LeadID was not provided.");
                Guid? leadPhaseID = p.GetValueOr<Guid?>("LeadWorkflowConfigurationJoinLeadPhaseID");
                if (!leadPhaseID.HasValue) results.AddResult("LeadWorkflowConfigurationJoinLeadPhaseID",
                    "LeadWorkflowConfigurationJoinLeadPhaseID was not provided.");
                Guid? taskTemplateID = p.GetValueOr<Guid?>("TaskTemplateID");
                if (!taskTemplateID.HasValue) results.AddResult("TaskTemplateID", "TaskTemplateID was not provided.");
                if (!results.WasSuccessful) return results;


                bool? isClosed = p.GetValueOr<bool?>("IsClosed");
                // When IsClosed is not supplied, no task is touched and the unchanged success
                // collection is returned.
                if (isClosed.HasValue)
                {
                    // Tasks already created from this template for this lead; every one of them is
                    // reactivated or completed, not just the first.
                    var existingInstances = TaskTemplate.App.GetTasksFor(taskTemplateID.Value, leadID.Value);
                    if (existingInstances != null && existingInstances.Count > 0)
                    {

                        foreach (Task t in existingInstances)
                        {
                            // A closed row reactivates every instance. An open row completes only
                            // instances that are not already closed, so a closed instance is left
                            // alone.
                            if (isClosed.Value) results += Task.App.Reactivate(t);
                            else if (!t.IsClosed)
                            {
                                results += Task.App.MarkComplete(t, null, null);
                            }
                        }


                    }
                    else
                    {

                        // No task exists yet for this template and lead, so one is created from
                        // the template, made non-private and saved, and then marked complete.
                        Task.Full task = null;
                        try
                        {
                            task = Task.App.CreateFromTemplateWithNormalizedDueDate(
                                taskTemplateID.Value,
                                null,
                                PermissionHelper.CurrentUserID.ToString(),
                                leadID, new Lead().GetSystemClassId());
                            task.IsPrivate = false;

                            results += Task.App.Update(task);
                        }
                        catch (TaskAlreadyExists ex)
                        {
                            // If creation reports an existing task, that task is wrapped and used
                            // instead, so the completion below still runs on it.
                            task = new Task.Full((object)ex.ExistingTask);
                        }
                        // Completion runs only when the Update, if reached, left results
                        // successful; an exception other than TaskAlreadyExists propagates out of
                        // the lambda.
                        if (results.WasSuccessful)
                            results += Task.App.MarkComplete(task, null, null);
                    }
                }

                return results;
            })
        };

        /// <summary>
        /// Context-menu "Complete Task" action: checks the same three IDs as MarkTaskComplete, but
        /// it only completes and never reactivates, whatever IsClosed holds.
        /// </summary>
        public ActionConfiguration CompleteTask => new ActionConfiguration
        {
            Command = "COMPLETETASK",
            Mask = "Working...",
            Selection = SelectionConfiguration.IsRequired(),
            Label = LabelConfiguration.TextOnly("<img src=\"https://assets.example/themes/default/images/unchecked.png\" alt=\"Mark this Task Complete\" />"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(Task), typeof(WorkflowState) },
            Method = MethodConfiguration.LambdaMethod((p) =>
            {
                var results = ValidationResultCollection.Success;

                Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                if (!leadID.HasValue) results.AddResult("LeadID", "LeadID was not provided.");
                Guid? leadPhaseID = p.GetValueOr<Guid?>("LeadWorkflowConfigurationJoinLeadPhaseID");
                if (!leadPhaseID.HasValue) results.AddResult("LeadWorkflowConfigurationJoinLeadPhaseID",
                    "LeadWorkflowConfigurationJoinLeadPhaseID was not provided.");
                Guid? taskTemplateID = p.GetValueOr<Guid?>("TaskTemplateID");
                if (!taskTemplateID.HasValue) results.AddResult("TaskTemplateID", "TaskTemplateID was not provided.");
                if (!results.WasSuccessful) return results;


                bool? isClosed = p.GetValueOr<bool?>("IsClosed");
                // IsClosed still has to be present for anything to happen, even though its value
                // is ignored.
                if (isClosed.HasValue)
                {
                    var existingInstances = TaskTemplate.App.GetTasksFor(taskTemplateID.Value, leadID.Value);
                    if (existingInstances != null && existingInstances.Count > 0)
                    {

                        foreach (Task t in existingInstances)
                        {
                            // Instances that are already closed are skipped, so repeating the
                            // action on a completed row changes nothing.
                            if (!t.IsClosed)
                            {
                                results += Task.App.MarkComplete(t, null, null);
                            }
                        }


                    }
                    else
                    {

                        // When there is no instance yet, it creates, saves and completes one,
                        // reusing an existing task if creation throws TaskAlreadyExists.
                        Task.Full task = null;
                        try
                        {
                            task = Task.App.CreateFromTemplateWithNormalizedDueDate(
                                taskTemplateID.Value,
                                null,
                                PermissionHelper.CurrentUserID.ToString(),
                                leadID.Value, new Lead().GetSystemClassId());
                            task.IsPrivate = false;

                            results += Task.App.Update(task);
                        }
                        catch (TaskAlreadyExists ex)
                        {
                            task = new Task.Full((object)ex.ExistingTask);
                        }
                        if (results.WasSuccessful)
                            results += Task.App.MarkComplete(task, null, null);
                    }
                }

                return results;
            })
        };
        /// <summary>
        /// Context-menu "Cancel Task" action: cancels the row's task if TaskID names one, otherwise
        /// cancels the lead's open tasks for the template, creating one first if there are none.
        /// </summary>
        public ActionConfiguration CancelTask => new ActionConfiguration
        {
            Command = "CANCELTASK",
            Mask = "Working...",
            Selection = SelectionConfiguration.IsRequired(),
            Label = LabelConfiguration.TextAndIcon("Cancel Task", "tw-icon-cancel"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(Task), typeof(WorkflowState) },
            Method = MethodConfiguration.LambdaMethod((p) =>
            {
                var results = ValidationResultCollection.Success;

                // TaskID is optional here, but LeadID, the phase join ID and TaskTemplateID are
                // still validated first, so a row missing any of them fails even when TaskID is
                // valid.
                Guid? taskID = p.GetValueOr<Guid?>("TaskID");
                Guid? leadID = p.GetValueOr<Guid?>("LeadID");
                if (!leadID.HasValue) results.AddResult("LeadID", "LeadID was not provided.");
                Guid? leadPhaseID = p.GetValueOr<Guid?>("LeadWorkflowConfigurationJoinLeadPhaseID");
                if (!leadPhaseID.HasValue) results.AddResult("LeadWorkflowConfigurationJoinLeadPhaseID",
                    "LeadWorkflowConfigurationJoinLeadPhaseID was not provided.");
                Guid? taskTemplateID = p.GetValueOr<Guid?>("TaskTemplateID");
                if (!taskTemplateID.HasValue) results.AddResult("TaskTemplateID", "TaskTemplateID was not provided.");
                if (!results.WasSuccessful) return results;

                bool? isClosed = p.GetValueOr<bool?>("IsClosed");
                // A TaskID that does not resolve, such as the generated placeholder ID from the
                // TASKTEMPLATES state, falls through to the template-based path below.
                Task existingTask = taskID == null ? null : Task.App.Get(taskID.Value);
                if (existingTask != null)
                {
                    // The direct cancel returns its own result and skips the IsClosed check.
                    return Task.App.Cancel(existingTask.TaskID);
                }

                if (isClosed.HasValue)
                {
                    var existingInstances = TaskTemplate.App.GetTasksFor(taskTemplateID.Value, leadID.Value);
                    if (existingInstances != null && existingInstances.Count > 0)
                    {

                        // Only open instances are cancelled; instances that are already closed are
                        // left unchanged.
                        foreach (Task t in existingInstances)
                        {
                            if (!t.IsClosed)
                            {
                                results += Task.App.Cancel(t.TaskID);
                            }
                        }


                    }
                    else
                    {

                        // Creates and saves a task from the template, then cancels it. If creation
                        // throws TaskAlreadyExists, the existing task is cancelled instead.
                        Task.Full task = null;
                        try
                        {
                            task = Task.App.CreateFromTemplateWithNormalizedDueDate(
                            taskTemplateID.Value,
                            null,
                            PermissionHelper.CurrentUserID.ToString(),
                            leadID.Value, new Lead().GetSystemClassId());
                            results += Task.App.Update(task);
                        }
                        catch (TaskAlreadyExists ex)
                        {
                            task = new Task.Full((object)ex.ExistingTask);
                        }
                        if (results.WasSuccessful)
                            results += Task.App.Cancel(task.TaskID);
                    }
                }
                return results;
            })
        };

        #endregion

        #region Layouts
        /// <summary>
        /// Form for the GRID state: its single tab control builds one tab per returned row, titled
        /// by the row's Title and styled by its TabClass.
        /// </summary>
        public LayoutConfiguration Tabs => new FormConfiguration
        {
            LayoutCommand = "TABS",
            IgnoreDirty = true,
            DataFields = new List<string> { "Title", "LeadID", "LeadWorkflowConfigurationJoinLeadPhaseID", "TabClass", "ActivateTab" },
            EmptyDatasetText = "The Workflow Group has no tasks.<br/><br/>",
            Items = new List<LayoutFieldConfiguration>
                {
                new TabConfiguration
                {
                    // ActivateTab names the property on the first data row that selects the open
                    // tab. Each tab loads this same view's TASKTEMPLATES command, passing the
                    // row's LeadID and phase join ID listed in DataFields.
                    Size = SizeConfiguration.Anchor95AndHeight(200),
                    CssClass = "tw-tab-steps",
                    ActivateTabPropertyName = "ActivateTab",
                    CreateTabsFromData = new DynamicTabsConfiguration
                    {
                        ViewName = typeof(LeadWorkflowConfigurationStepsView),
                        Command = "TASKTEMPLATES",
                        TitleTemplate = "{{Title}}",
                        TabClassPropertyname = "TabClass",
                        RefreshTitlesOnReload = true
                    }
                }
            }
        };

        /// <summary>
        /// Form for the TASKTEMPLATES state. ListenForDataChanges lets it refresh after the
        /// actions, which are flagged CausesDataChange.
        /// </summary>
        public LayoutConfiguration TaskTemplateList => new FormConfiguration
        {
            LayoutCommand = "TASKTEMPLATELIST",
            ListenForDataChanges = true,
            IgnoreDirty = true,
            DataFields = new List<string>
            {
                "TaskTemplateID", "TaskID", "Title", "IsClosed", "AssignedTitle", "DueDate",
                "CompletedDateTime", "CancelledDateTime", "ClosedInformation", "TabClass", "ParentID", "ParentSystemClassID"
            },
            EmptyDatasetText = "This workflow step has no Task Templates assigned to it.",
            CssClass = "tw-workflow-step-view-task-template-list-wrapper",
            Items = new List<LayoutFieldConfiguration>
            {
                new GridConfiguration
                {
                    // Double-clicking a row invokes the EditTask view link by property name; the
                    // button column calls MarkTaskComplete, and its title switches to the checked
                    // image when the row's IsClosed equals true.
                    DoubleClickPropertyName = "EditTask",
                    ColumnSetup = new List<GridColumnConfiguration>
                    {
                        GridColumnConfiguration.Button("MarkTaskComplete", 40, "Mark Complete")
                        .WithDataAwareChanges(new DataAwareChangeConfiguration{
                            PropertyName = "IsClosed",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.ChangeTitleContents,
                            TitleTemplate = "<img src=\"https://assets.example/themes/default/images/checked.png\" alt=\"Reactivate this Task\" />"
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
                            // Context-menu PropertyName values must match the CompleteTask and
                            // CancelTask action property names exactly.
                            PropertyName ="CompleteTask",
                            Title = "Complete Task"
                        },
                        new ContextMenuConfiguration
                        {
                            PropertyName ="CancelTask",
                            Title= "Cancel Task"
                        }
                    }
                }
            }
        };

        /// <summary>
        /// Opens TaskView in a window with command EDITORCREATE for the selected row; a row must be
        /// selected.
        /// </summary>
        public ViewLinkConfiguration EditTask => new ViewLinkConfiguration
        {
            ViewName = typeof(TaskView),
            Command = "EDITORCREATE",
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Launch = LaunchConfiguration.Window
        }; 
        #endregion

        /// <summary>
        /// Row returned by the GRID state, one per phase with tasks; ActivateTab is set only on the
        /// first row and holds the index of the tab to open.
        /// </summary>
        public class PhaseWorkflowTab
        {
            public Guid LeadWorkflowConfigurationJoinLeadPhaseID { get; set; }
            public Guid LeadID { get; set; }
            public string Title { get; set; }
            public string TabClass { get; set; }
            public int ActivateTab { get; set; }
        }
    }
}
