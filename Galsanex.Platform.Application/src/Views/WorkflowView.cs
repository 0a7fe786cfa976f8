/*
 * Defines the admin CRUD view for workflows: attribute-tagged data fields, grid and form layouts,
 * and extra states built on the generic base view. The WORKFLOWTREE state serves a tree that loads
 * one level at a time. Each node carries a PositionIndicator and a RefreshPositionIndicator that
 * come back in the "pos" parameter, and a lambda switches on that value to call the node-building
 * helpers. Those helpers produce child workflows, the workflow-state qualifiers under a workflow,
 * and each qualifier's Tasks and Notes branches, so the strings set on the nodes and the switch
 * cases must stay in step. A second group of states and forms, the "ForFilter" ones, is derived
 * from the base Grid, New, Edit and Delete configurations by renaming commands and trimming the
 * checkpoint filter field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Common.Lib;
using DM = Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using System;
using System.Data.Linq;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Application;
using static Galsanex.Common.Admin.Views.Extensions;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments name the entity, its Full and App types, the data-model table and the
    /// Guid key. Each state property links to its layout through LayoutCommand, for example
    /// WORKFLOWTREE to WORKFLOWTREEFORM and BREAKDOWNCHART to BREAKDOWNFORM.
    /// </summary>
    public class WorkflowView : CrudViewBaseSimple<Workflow, Workflow.Full, Workflow.App, DM.tw_Workflow, Guid>
    {
		/// <summary>
		/// Listed as a column in OverrideGridColumns next to TypeTitle. It is separate from
		/// CheckpointFilterTitle, which the ForeignKey attribute on CheckpointFilterID fills.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Checkpoint Filter")]
		public string CheckpointTitle { get; set; }
		/// <summary>
		/// Shown as the "Workflow For" column in OverrideGridColumns.
		/// </summary>
		[DataField]
		[Sortable]
		[NiceName("Workflow For")]
		public string TypeTitle { get; set; }
		#region TreeField Additions

        #region Template Fields

        #endregion

        #region Fields
        /// <summary>
        /// Label field of the breakdown pie chart. BreakdownChartForm lists it in DataFields and
        /// passes it as the category of FieldConfiguration.PieChart.
        /// </summary>
        [DataField, Required]
        public string Category { get; set; }

        /// <summary>
        /// Value field of the breakdown pie chart, paired with Category.
        /// </summary>
        [DataField, Required]
        public int Data { get; set; }

        /// <summary>
        /// Computed fresh on every read from a new Workflow instance, and the setter discards what
        /// it is given, so a posted value can never change it. AdjustEditFormDataFields adds it to
        /// the edit form's data.
        /// </summary>
        [DataField, Required]
        public int ParentSystemClassID { get { return new Workflow().GetSystemClassId(); } set {; } }

        [DataField, Required, Disabled]
        public string AverageTimeReadable
        {
            // Turns the AverageTime number into readable text for the grid column and for
            // AverageTemplate.
            get
            {
                // Reads AverageTime from the transform object rather than from the AverageTime
                // property of this view. The value is a number of minutes, since it goes to
                // MakeHumanTimeSpanFromMinutes.
                int av = GetFromTransformObject<int>("AverageTime");

                // Zero is the default that NewValue gives AverageTime, so it is shown as a small
                // grey "No data" note instead of a zero duration.
                if (av == 0) return "<small style=\"Color: #AAA}}No data</small>";

                // Any non-zero value, such as 90, is passed as 90 minutes to DateTimeHelper, which
                // returns the display text.
                return DateTimeHelper.MakeHumanTimeSpanFromMinutes(av);
            }
            // Empty setter: the value is derived, so anything bound back to it is dropped.
            set {; }
        }

        /// <summary>
        /// Required data field. It is not referenced anywhere else in this view.
        /// </summary>
        [DataField, Required]
        public Guid TreeRootID { get; set; }

        /// <summary>
        /// Template text whose {{AverageTimeReadable}} placeholder is filled from the property
        /// above when the template field is rendered.
        /// </summary>
        [TemplateField]
        public string AverageTemplate
        {
            get
            {
                // Verbatim string; the double braces are template syntax and not C# formatting.
                return @"Average time to complete:  {{AverageTimeReadable}}";
            }
            set {; }
        }

        #endregion

        #region States
        /// <summary>
        /// State that loads pie-chart data from Workflow.App.GetBreakdownChartData and shows it in
        /// BREAKDOWNFORM. OperatingOnTypes lists both WorkflowState and Workflow.
        /// </summary>
        public StateConfiguration BreakdownChart
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "BREAKDOWNCHART",
                    LayoutCommand = "BREAKDOWNFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Workflow.App), "GetBreakdownChartData"),
                    OperatingOnTypes = new List<Type>() { typeof(WorkflowState), typeof(Workflow) }
                };
            }
        }
        /// <summary>
        /// Feeds the workflow tree in WORKFLOWTREEFORM. Every expand and refresh request comes back
        /// through the lambda below with a "pos" value.
        /// </summary>
        public StateConfiguration WorkflowTree
        {
            get
            {
                // DoNotConvertDatesForClientUtcOffset is set, so dates go out as the server holds
                // them. The task titles format DueDateTime, CompletedDateTime and
                // CancelledDateTime from those values.
                return new StateConfiguration
                {
                    Command = "WORKFLOWTREE",
                    LayoutCommand = "WORKFLOWTREEFORM",
                    DoNotConvertDatesForClientUtcOffset = true,
                    Method = MethodConfiguration.LambdaMethod(parameters =>
                    {
                        // A missing "pos" becomes null and falls to the default branch. That
                        // branch serves the first load and the expansion of WORKFLOW nodes, since
                        // "WORKFLOW" is not a case.
                        string pos = parameters.GetValueOr("pos", (string)null);
                        switch (pos)
                        {
                            // Sent when a qualifier node refreshes, because
                            // BuildWorkflowQualifierNode sets RefreshPositionIndicator to
                            // QUALIFIERREFRESH and puts WorkflowStateID in the node's parameters.
                            case "QUALIFIERREFRESH":
                                Guid state_id = parameters.GetValueOr<Guid>("WorkflowStateID", Guid.Empty);
                                // An empty or missing WorkflowStateID is an error here, not an
                                // empty result.
                                if (state_id == Guid.Empty) throw new Exception("A WorkflowStateID must be provided when using QUALIFIERREFRESH, but none was found.");

                                WorkflowState workflow_state = WorkflowState.App.Get(state_id);
                                // A state id that no longer resolves returns null instead of
                                // throwing, unlike the WORKFLOWREFRESH branch.
                                if (workflow_state == null) return null;

                                // Can also yield null when the state's class does not give an
                                // editor view (see BuildWorkflowQualifierNode).
                                return BuildWorkflowQualifierNode(workflow_state);
                            // Sent when a workflow node refreshes; BuildWorkflowNode sets this
                            // RefreshPositionIndicator with WorkflowID as the refresh key.
                            case "WORKFLOWREFRESH":
                                Guid workflow_id = parameters.GetValueOr<Guid>("WorkflowID", Guid.Empty);
                                if (workflow_id == Guid.Empty) throw new Exception("An empty WorkflowID was provided in WORKFLOWREFRESH!");

                                Workflow workflow = Workflow.App.Get(workflow_id);

                                // An unknown id throws here, so a refresh of a deleted workflow
                                // surfaces as an error.
                                if (workflow == null) throw new Exception("The WorkflowID provided to WORKFLOWREFRESH does not return a valid Workflow!");

                                // Returns a single node, not a list, so the node that was
                                // refreshed is replaced one for one.
                                return BuildWorkflowNode(workflow);
                            case "INQUIRYREFRESH":
                                return null;
                            // Expansion of a "Tasks" node, whose PositionIndicator
                            // BuildQualifierTasksNode sets to INQUIRYTASK. An InquiryID must be
                            // among the incoming parameters.
                            case "INQUIRYTASK":
                                Guid inquiryid = parameters.GetValueOr<Guid>("InquiryID", Guid.Empty);
                                if (inquiryid == Guid.Empty) throw new Exception("An empty inquiry ID was provided when trying to get the inquiry's tasks!");
                                // Returns open tasks, plus a trailing "Complete Tasks" group when
                                // any are closed.
                                return GetInquiryTasks(inquiryid);
                            // Expansion of the "Notes" node that SetupQualifier creates. It needs
                            // an InquiryID just as INQUIRYTASK does.
                            case "INQUIRYNOTE":
                                Guid inq_id = parameters.GetValueOr<Guid>("InquiryID", Guid.Empty);
                                if (inq_id == Guid.Empty) throw new Exception("An empty inquiry ID was provided when trying to get the inquiry's notes!");
                                return GetInquiryNotes(inq_id);
                            // Refresh of a Tasks node (RefreshPositionIndicator TASKSREFRESH).
                            // Unlike INQUIRYTASK, it rebuilds the container node and fills it.
                            case "TASKSREFRESH":
                                Guid inquiry_id = parameters.GetValueOr<Guid>("InquiryID", Guid.Empty);
                                if (inquiry_id == Guid.Empty) throw new Exception("An empty InquiryID was provided in TASKSREFRESH!  This cannot be.");

                                List<TreeNode> nodes = GetInquiryTasks(inquiry_id);
                                // The incoming parameters become the rebuilt node's
                                // ViewParameters, so later expands and refreshes of that node send
                                // the same keys again.
                                TreeNode parent = BuildQualifierTasksNode(parameters);
                                // Children are attached before returning, so the refreshed node
                                // arrives with its tasks already in place.
                                parent.AddChildren(nodes);

                                return parent;
                            // Serves the first load and any WORKFLOW node expansion.
                            default:
                                Guid parent_workflow_id = parameters.GetValueOr<Guid>("WorkflowID", Guid.Empty);
                                // An empty or missing WorkflowID gives the top-level workflows;
                                // otherwise it gives the children of that workflow.
                                List<TreeNode> wt_nodes = GetWorkflowNodes(parent_workflow_id);
                                // Qualifier nodes follow the child workflows. For an empty
                                // WorkflowID this adds nothing, so the root level shows workflows
                                // only.
                                wt_nodes.AddRange(GetWorkflowQualifierNodes(parent_workflow_id, parameters));

                                return wt_nodes;
                        }
                    })
                };
            }
        }
        // so when you create a new workflow group, you can go into the details and create sub workflows for it
        public ActionConfiguration SaveNewAndClose
        {
            // Reuses the base SaveAndClose action and changes only its command and parameter map.
            get
            {
                ActionConfiguration cfg = SaveAndClose;
                // Pairs ParentWorkflowID with WorkflowID, the link the comment above describes for
                // creating sub-workflows under a group.
                cfg.OperatingOnMap = new ParameterMap("ParentWorkflowID", "WorkflowID");
                // SAVENEWANDCLOSE is a separate command, so the action does not take the place of
                // the base SAVEANDCLOSE.
                cfg.Command = "SAVENEWANDCLOSE";
                return cfg;
            }
        }

        public ActionConfiguration SaveNewAndContinue
        {
            get
            {
                // Same change as SaveNewAndClose, made to the base SaveAndContinue action.
                ActionConfiguration cfg = SaveAndContinue;
                cfg.OperatingOnMap = new ParameterMap("ParentWorkflowID", "WorkflowID");
                cfg.Command = "SAVENEWANDCONTINUE";
                return cfg;
            }
        }
        #endregion

        #region Forms
        /// <summary>
        /// Layout for BREAKDOWNCHART: a pie chart of Data by Category, with a WorkflowState filter
        /// toolbar on top and EmptyDatasetText shown when the method returns no rows.
        /// </summary>
        public LayoutConfiguration BreakdownChartForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "BREAKDOWNFORM",
                    ListenForDataChanges = true,
                    DataFields = new List<string>() { "Color", "Data", "Category" },
                    Label = LabelConfiguration.TextOnly("Workflow State Breakdown"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Filters(typeof(WorkflowState))
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.PieChart("Data","Category")
                    },
                    EmptyDatasetText = "There was no breakdown data to display."
                };
            }
        }
        /// <summary>
        /// Layout for WORKFLOWTREE. LevelsToExpand 0 with ShowRootNode false means the
        /// default-branch nodes are the first ones shown, and deeper levels load only on expand.
        /// </summary>
        public LayoutConfiguration WorkflowTreeForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "WORKFLOWTREEFORM",
                    DataFields = TreeNode.GetDataFields(),
                    PanelLayout = "fit",
                    Label = LabelConfiguration.TextOnly("Workflow Tree"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new TreeConfiguration() { LevelsToExpand = 0, ShowRootNode = false }
                    }
                };
            }
        }

        /// <summary>
        /// Generic link for tree nodes. It reads the view name and the command from the node's
        /// "view" and "command" properties, so task and qualifier nodes, whose ActionPropertyName
        /// is "EditTreeNode", open their own editors in a window.
        /// </summary>
        public ViewLinkConfiguration EditTreeNode
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    Command = "EDITTREENODE",
                    GetViewNameFromPropertyName = "view",
                    GetCommandFromPropertyName = "command",
                    Launch = LaunchConfiguration.Window,
                };
            }
        }
        #endregion




        #region Helpers

        /// <summary>
        /// Builds one WORKFLOW node per workflow at the requested level; it is called only from the
        /// default branch of the tree lambda.
        /// </summary>
        private List<TreeNode> GetWorkflowNodes(Guid ParentWorkflowID)
        {
            var qm = new QueryModifier();
            // The Order sort goes only to GetByParentWorkflow; the top-level list is taken in
            // whatever order GetTopLevel returns.
            qm.Sorts = new List<SortBy>() { new SortBy() { PropertyName = "Order" } };
            // The child query returns a paged result, and only its PagedData is used.
            var data = ParentWorkflowID == Guid.Empty ? Workflow.App.GetTopLevel() : Workflow.App.GetByParentWorkflow(ParentWorkflowID, qm).PagedData;

            List<TreeNode> nodes = new List<TreeNode>();
            foreach (var item in data)
            {
                nodes.Add(BuildWorkflowNode(item));
            }

            return nodes;
        }

        /// <summary>
        /// Makes a folder node for one workflow. It is shared by the default tree branch and the
        /// WORKFLOWREFRESH case, so both return identical nodes.
        /// </summary>
        private TreeNode BuildWorkflowNode(Workflow workflow)
        {
            // Title is included because the node title below is a template that reads {{Title}}
            // from these parameters.
            ParameterDictionary viewparams = new ParameterDictionary()
            {
                { "WorkflowID", workflow.WorkflowID },
                { "Title", workflow.Title }
            };
            int x = 0;
            // WorkflowType is held as a string with a numeric system-class id. An empty string
            // leaves x at 0, which is shown as "unknown".
            if (!string.IsNullOrEmpty(workflow.WorkflowType))
                x = Convert.ToInt16(workflow.WorkflowType);

            // For example, a WorkflowType of "12" gives x = 12, and the label comes from
            // SystemClass.App.GetNiceName(12).
            var nicename = x == 0 ? "unknown" : SystemClass.App.GetNiceName(x);

            // IsDynamicExpand with IsLeaf false lets the node be expanded, and its children are
            // fetched on demand through the default branch. RefreshKeyPropertyName and
            // RefreshPositionIndicator let it be rebuilt by itself through WORKFLOWREFRESH.
            var node = new TreeNode()

            {
                Title = "{{Title}}&nbsp;&nbsp;<i>(" + nicename + ")</i>",
                ID = workflow.WorkflowID,
                ViewParameters = viewparams,
                ViewTypeFullyQualified = typeof(WorkflowView).GetFullName(),
                ActionPropertyName = "Edit",
                PositionIndicator = "WORKFLOW",
                IsLeaf = false,
                IsDynamicExpand = true,
                OperatingOnType = typeof(Workflow),
                RefreshKeyPropertyName = "WorkflowID",
                DoFullRefresh = true,
                RefreshPositionIndicator = "WORKFLOWREFRESH",
                ContextMenu = new List<ContextMenuConfiguration>()
                {
                    new ContextMenuConfiguration()
                    { 
                        // The menu entry's PropertyName is "Edit", the same as the node's
                        // ActionPropertyName, so it runs the same Edit action on this view.
                        Title = "Edit", 
                        PropertyName = "Edit",
                        IconClass = "tw-icon-edit"
                    }
                }
            };

            return node;
        }

        /// <summary>
        /// Gives a qualifier node its two fixed children, Tasks and Notes. Both share the
        /// qualifier's viewparams, so expanding either one sends the same keys (WorkflowStateID,
        /// ParentID, the primary key).
        /// </summary>
        private List<TreeNode> SetupQualifier(ParameterDictionary viewparams)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            nodes.Add(BuildQualifierTasksNode(viewparams));
            // The Notes node is expanded through INQUIRYNOTE and has no refresh indicator, unlike
            // the Tasks node.
            nodes.Add(new TreeNode() { PositionIndicator = "INQUIRYNOTE", IsLeaf = false, Title = "Notes", ViewParameters = viewparams, IsDynamicExpand = true });

            return nodes;
        }

        /// <summary>
        /// Shared by SetupQualifier and the TASKSREFRESH case, so a refreshed Tasks node keeps the
        /// same expand and refresh settings as the first one.
        /// </summary>
        private TreeNode BuildQualifierTasksNode(ParameterDictionary viewparams)
        {
            // Expanding sends INQUIRYTASK; refreshing sends TASKSREFRESH, keyed by ParentID.
            TreeNode node = new TreeNode()
            {
                PositionIndicator = "INQUIRYTASK",
                IsLeaf = false,
                Title = "Tasks",
                ViewParameters = viewparams,
                IsDynamicExpand = true,
                OperatingOnType = typeof(Task),
                RefreshKeyPropertyName = "ParentID",
                DoFullRefresh = true,
                RefreshPositionIndicator = "TASKSREFRESH"
            };

            return node;
        }

        ///# Inquiry Tasks
        private List<TreeNode> GetInquiryTasks(Guid InquiryID)
        {
            // The current user id is used only to hide private tasks assigned to someone else.
            Guid? userid = PermissionHelper.CurrentUserID;


            List<TreeNode> completes = new List<TreeNode>();
            List<TreeNode> incompletes = new List<TreeNode>();
            // Tasks are looked up by the inquiry id as parent.
            var result = Task.App.GetByParentID(InquiryID);

            // default to sort by due date
            List<Task.Full> tasks = result.PagedData;
            // Ascending by due date. OrderBy is a stable sort, so tasks with the same due date
            // keep the order the query returned.
            if (tasks != null) tasks = tasks.OrderBy(item => item.DueDateTime).ToList();

            foreach (var item in tasks)
            {
                // A task is skipped only when it is private, has an assigned user, and that user
                // is not the current one. Private tasks with no assignee are still shown.
                if (item.IsPrivate && item.AssignedUserID != null && item.AssignedUserID != userid)
                { continue; /* task is private and not assigned to this user, we won't show it */ }
                var node = BuildInquiryTaskNode(item);
                // Closed tasks, whether completed or cancelled, go to the completed group; all
                // others stay at the top level.
                if (item.IsClosed)
                    completes.Add(node);
                else
                    incompletes.Add(node);
            }

            // No group node is made when nothing is closed. For example, 3 open and 2 closed tasks
            // give a list of 4: the three open ones by due date, then a "Complete Tasks" node
            // holding the two closed ones.
            if (completes.Count > 0)
            {
                TreeNode parent = new TreeNode()
                {
                    Title = "Complete Tasks",
                    HideIfNoChildren = true,
                    FillJustInTime = false,
                    IsLeaf = false
                };
                // FillJustInTime is false on this group, so its children are attached now rather
                // than fetched on expand.
                parent.AddChildren(completes);

                // add it as an incomplete task (which instead makes it show up at bottom with the complete tasks
                incompletes.Add(parent);
            }

            // The returned list holds open tasks first, with the completed group, if any, as its
            // last item.
            return incompletes;
        }

        /// <summary>
        /// Builds one leaf node per task. The title is a client-side template (notEmpty, date,
        /// notEqual helpers), and vparms supplies every field the template refers to.
        /// </summary>
        private TreeNode BuildInquiryTaskNode(Task.Full task)
        {
            ParameterDictionary vparms = new ParameterDictionary()
            {
                { "TaskID", task.TaskID },
                { "IsClosed", task.IsClosed },
                { "CompletedDateTime", task.CompletedDateTime },
                { "CancelledDateTime", task.CancelledDateTime },
                { "DueDateTime", task.DueDateTime },
                { "AssignedUserTitle", task.AssignedUserTitle },
                { "ClosedByTitle", task.ClosedByTitle }
            };

            // build up the title in phases, allowing the display to stack
            string title = task.Title;
            // A closed task with CompletedDateTime set shows the completion text. A closed task
            // without one shows the cancellation text, with the closer's name added only when it
            // differs from the assignee.
            if (task.IsClosed)
            {
                // if it's closed and has completion date, add it
                if (task.CompletedDateTime.HasValue)
                    title += "  <small style=\"Color:#0A0}}" +
                        "{{notEmpty AssignedUserTitle}}{{AssignedUserTitle}}, {{/notEmpty}}" +
                        "Completed on {{date CompletedDateTime \"m-d-Y\"}} at  {{date CompletedDateTime \"h:i:sa\"}}</small>" +
                        "{{#notEqual ClosedByTitle AssignedUserTitle}} (completed by {{ClosedByTitle}}){{/notEqual}}";
                else
                    title += "  <small style=\"Color:#444}}" +
                        "{{notEmpty AssignedUserTitle}}{{AssignedUserTitle}}, {{/notEmpty}}" +
                        "Cancelled on {{date CancelledDateTime \"m-d-Y\"}} at  {{date CancelledDateTime \"h:i:sa\"}}</small>" +
                        "{{#notEqual ClosedByTitle AssignedUserTitle}} (cancelled by {{ClosedByTitle}){{/notEqual}}";// if it's closed but no completed date, it was cancelled
            }
            else
            {
                // DueDateTime is compared with DateTime.UtcNow. An earlier due time gets the red
                // "Overdue!" banner; otherwise only the due date is shown.
                if (task.DueDateTime < DateTime.UtcNow)
                    // if it is overdue, show the overdue banner
                    title += "  <span style=\"color:#A00\">" +
                        "{{notEmpty AssignedUserTitle}}{{AssignedUserTitle}}, {{/notEmpty}}" +
                        "<span style=\"background-color:#A00;color:#FFF;padding:2px;font-weight:bold\">Overdue!</span>&nbsp;" +
                        "Was due on {{date DueDateTime \"m-d-Y\"}} at  {{date DueDateTime \"h:i:sa\"}}";
                else
                    // otherwise, just show when it is due
                    title += "  <small style=\"color:#A00}" +
                        "{{notEmpty AssignedUserTitle}}{{AssignedUserTitle}}, {{/notEmpty}}" +
                        "Due on {{date DueDateTime \"m-d-Y\"}} at  {{date DueDateTime \"h:i:sa\"}}";
            }

            // A leaf that opens TaskView with EDIT through EditTreeNode, which reads view and
            // command from the node.
            TreeNode node = new TreeNode()
            {
                Title = title,
                ViewParameters = vparms,
                IsLeaf = true,
                Command = "EDIT",
                ViewTypeFullyQualified = typeof(TaskView).GetFullName(),
                PositionIndicator = "TASK",
                IconUrl = "icon-tasks",
                ActionPropertyName = "EditTreeNode",
                ContextMenu = new List<ContextMenuConfiguration>()
                {
                    new ContextMenuConfiguration(){ ViewName = typeof(TaskView), StateCommand = "EDIT", Title = "Edit"},
                    new ContextMenuConfiguration() { ViewName = typeof(TaskView), StateCommand = "MARKCOMPLETE", Title = "Mark Complete", DataAwareness = new DataAwareChangeConfiguration()
                    {
                        PropertyName = "IsClosed",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.Equal
                    } }
                }
            };

            return node;
        }
        #endregion
        #region Inquiry Notes
        /// <summary>
        /// Builds leaf nodes for an inquiry's notes. It returns an empty list when the lookup gives
        /// null or no records.
        /// </summary>
        private List<TreeNode> GetInquiryNotes(Guid InquiryID)
        {

            List<TreeNode> nodes = new List<TreeNode>();
            // Notes are looked up by the inquiry id as parent, the same way tasks are.
            var result = Note.App.GetByParentID(InquiryID);

            if (result != null && result.TotalRecords > 0)
            {
                // # we want sticky notes at the top, and then sorted by created date in reverse order (newest first)
                foreach (var item in result.OrderByDescending(x => x.Sticky).ThenByDescending(x => x.Created))
                {

                    // something about the magic of the tree requires a title, making the autonamecolumn not work.
                    ParameterDictionary vparms = new ParameterDictionary()
                    {
                        { "NoteID", item.NoteID }
                    };

                    // The title is the created date as MM/dd/yyyy, then "by <user>: " only when
                    // UserTitle is non-empty, then the note text cut down by AbbreviateContent at
                    // 200 with "...". With an empty UserTitle, the date is followed directly by
                    // the text.
                    string title = string.Format("{0:MM/dd/yyyy} {1}{2}", item.Created, string.IsNullOrEmpty(item.UserTitle) ? "" : "by " + item.UserTitle + ": ", TextHelper.AbbreviateContent(item.NoteText, 200, "..."));

                    // The tooltip holds the full NoteText, since the title may be shortened. The
                    // only action is View in NoteView.
                    var node = new TreeNode()
                    {
                        Title = title,
                        ViewParameters = vparms,
                        IsLeaf = true,
                        Tooltip = item.NoteText,
                        PositionIndicator = "NOTE",
                        IconUrl = "/Common/ext/images/note.png",
                        OperatingOnType = typeof(Note),
                        RefreshKeyPropertyName = "NoteID",
                        ContextMenu = new List<ContextMenuConfiguration>()
                        {
                            new ContextMenuConfiguration(){ Title = "View", ViewName = typeof(NoteView), StateCommand = "VIEW"}
                        }
                    };

                    nodes.Add(node);
                }
            }

            return nodes;
        }
        #endregion
        #region Qualifier Steps



        /// <summary>
        /// Lists qualifier nodes for the workflow states that
        /// WorkflowState.App.GetIncompleteListForWorkflow returns. An empty workflow id returns an
        /// empty list without querying.
        /// </summary>
        private List<TreeNode> GetWorkflowQualifierNodes(Guid workflow_id, ParameterDictionary viewparams)
        {
            var nodes = new List<TreeNode>();

            if (workflow_id != Guid.Empty)
            {
                var workflow_stateList = WorkflowState.App.GetIncompleteListForWorkflow(workflow_id);
                foreach (var workflow_state in workflow_stateList.PagedData)
                {
                    var node = BuildWorkflowQualifierNode(workflow_state);
                    // States whose class gives no node (not an IFilterQualifier, or no editor
                    // view) are left out, not added as nulls.
                    if (node != null) nodes.Add(node);

                }
            }

            return nodes;
        }

        /// <summary>
        /// Builds one node for a workflow state. It resolves the state's system class to a Type and
        /// creates an instance only to ask it for an editor view and a key name. Returns null when
        /// either step gives nothing.
        /// </summary>
        private TreeNode BuildWorkflowQualifierNode(WorkflowState state)
        {
            Type parent_type = SystemClass.App.GetType(state.ParentSystemClassID);

            // The "as" cast gives null for a type that does not implement IFilterQualifier, which
            // leads to the final null return.
            IFilterQualifier qualifier = Activator.CreateInstance(parent_type) as IFilterQualifier;

            if (qualifier != null)
            {
                if (parent_type != null)
                {
                    // A qualifier without an editor view gets no node at all.
                    Type optional_view_type = qualifier.GetEditorViewType();
                    if (optional_view_type != null)
                    {
                        ParameterDictionary viewparams = new ParameterDictionary();
                        string prop_name = qualifier.GetPrimaryKeyName();
                        // The state's ParentID is stored under the qualifier's own key name, so
                        // the editor view gets its record id under the name it expects.
                        // RefreshKeyPropertyName below uses that same name.
                        viewparams[prop_name] = state.ParentID;

                        // WorkflowStateID is what QUALIFIERREFRESH needs to rebuild this node, and
                        // ParentID is the refresh key of the Tasks child.
                        viewparams["WorkflowStateID"] = state.WorkflowStateID;
                        viewparams["ParentID"] = state.ParentID;
                        viewparams["ParentSystemClassID"] = state.ParentSystemClassID;
                        bool isLeaf = true;
                        // Only Inquiry qualifiers are expandable. Other types stay leaves even
                        // though the Tasks and Notes children are still attached below.
                        if (parent_type == typeof(Inquiry)) { isLeaf = false; }
                        // The PositionIndicator is "SYSTEMCLASS" followed by the class id, for
                        // example "SYSTEMCLASS7" for id 7. FillJustInTime false means the attached
                        // children are sent with the node.
                        var node = new TreeNode()
                        {
                            Title = state.Title,
                            IsLeaf = isLeaf,
                            Command = "EDIT",
                            ViewTypeFullyQualified = optional_view_type.GetFullName(),
                            ViewParameters = viewparams,
                            PositionIndicator = "SYSTEMCLASS" + state.ParentSystemClassID.ToString(),
                            IconUrl = "icon-user",
                            ActionPropertyName = "EditTreeNode",
                            FillJustInTime = false,
                            OperatingOnType = parent_type,
                            DoFullRefresh = true,
                            RefreshKeyPropertyName = prop_name,
                            RefreshPositionIndicator = "QUALIFIERREFRESH",
                            ContextMenu = new List<ContextMenuConfiguration>() {
                                new ContextMenuConfiguration(){ Title = "Edit", IconClass = "tw-icon-edit", ViewName = optional_view_type, StateCommand = "EDIT" }
                            }
                        };

                        // The Tasks and Notes children are empty containers; their contents load
                        // later through INQUIRYTASK and INQUIRYNOTE.
                        List<TreeNode> qualif_nodes = SetupQualifier(viewparams);

                         node.AddChildren(qualif_nodes);
                        return node;
                    }
                }
            }
            // Reached when the type is not a qualifier or has no editor view; callers either skip
            // the null or pass it on.
            return null;
        }

        #endregion



        #endregion

        #region Grid and Form Overrides
        /// <summary>
        /// The grid's rows come from Workflow.App.GetByParentWorkflow, the same method the tree
        /// uses for child workflows.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.MethodInvoke(typeof(Workflow.App), "GetByParentWorkflow");
            }
        }

        /// <summary>
        /// A replacement column set, widths in pixels. WorkflowID has width 0, so it stays in the
        /// data without taking up space.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                List<GridColumnConfiguration> cols = new ColumnSetup();
                cols.Add(GridColumnConfiguration.Simple("WorkflowID", 0));
                cols.Add(GridColumnConfiguration.Simple("Order", 100));
                cols.Add(GridColumnConfiguration.Simple("TypeTitle", 140));
                cols.Add(GridColumnConfiguration.Simple("Title", 220));
                cols.Add(GridColumnConfiguration.Simple("CheckpointTitle", 180));
                cols.Add(GridColumnConfiguration.Simple("NextWorkflowTitle", 180));
                cols.Add(GridColumnConfiguration.Simple("IsStateful", 100));
                cols.Add(GridColumnConfiguration.Simple("Color", 100));
                // Uses the computed AverageTimeReadable with its own header, rather than the raw
                // AverageTime minutes.
                cols.Add(GridColumnConfiguration.Simple("AverageTimeReadable", 200, "Average Time to Complete"));
                cols.Add(GridColumnConfiguration.Simple("Active", 100));
                return cols;
            }
        }

        /// <summary>
        /// WorkflowID and ParentSystemClassID are appended so the edit form carries both keys even
        /// though neither is a visible field.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("WorkflowID").AddTo("ParentSystemClassID");
        }

        /// <summary>
        /// The edit layout starts from the new-form items, drops every tab already there, and
        /// disables WorkflowType so the type is fixed once created. It then appends one tab of
        /// related subviews.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields = AdjustNewFormItems(Fields);
            // Tabs are removed first, so the single tab added below is the only one left.
            Fields.RemoveBy(x => x is TabConfiguration);
            var list = Fields.ChangeBy(x => x.PropertyName == "WorkflowType", x =>
            {
                (x as FieldConfiguration).Disabled = true;
                return x;
            });

            // The group-members subview shows this same view's GRID with WorkflowID mapped to
            // ParentWorkflowID, so it lists the workflows whose parent is this one. The tree and
            // breakdown tabs reuse this view's own states.
            list.Add(new TabConfiguration()
            {
                Size = SizeConfiguration.Anchor95AndHeight(300),
                Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Workflow Group Members <span style='font-size: 10px'>(Does not apply to WF Processes)</span>", typeof(WorkflowView), "GRID").WithMap(new ParameterMap("WorkflowID", "ParentWorkflowID")),
                    SubviewConfiguration.SimpleAsFit("Task Templates", typeof(WorkflowJoinTaskTemplateView), "FORWORKFLOW"),
                    SubviewConfiguration.SimpleAsFit("Filter Qualifiers", typeof(FilterQualifiersView), "GRID"),
                    SubviewConfiguration.SimpleAsFit("State Qualifiers", typeof(WorkflowStateView), "WORKFLOWLIST"),
                    SubviewConfiguration.SimpleAsFit("Workflow Tree", typeof(WorkflowView), "WORKFLOWTREE"),
                    SubviewConfiguration.SimpleAsFit("Breakdown Chart", typeof(WorkflowView), "BREAKDOWNCHART"),
                    GetModifiableTab("WorkflowID")
                }
            });

            MarkFirstFocusField(Fields);
            return Fields;
        }

        /// <summary>
        /// The edit window gets a fixed 1200 by 680 box, large enough for the tab area.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Size = SizeConfiguration.Box(1200, 680);
            return layout;
        }

        /// <summary>
        /// Replaces the default new-form list with rows of paired fields. Each read builds a new
        /// list, so callers that add to it do not change later reads.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("WorkflowType"),
                        FieldConfiguration.Auto("Title")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("IsStateful")
                            .WithLabel(LabelConfiguration.TextOnly("Treat as Workflow Process (uncheck to treat as a Workflow Group instead)"))
                            .WithQuickTip("Workflows can be used in two ways: as a Workflow Group or Workflow Process. Workflow Groups are strictly for grouping, they are used to organize several related workflows together. Workflow Processes are processes that inquiries can be placed in. Workflow Processes track inquiries as they move from one process to the next. In other words, an inquiry can go through a Workflow Group (e.g., High School Group, Elementary School Group, etc.) but within that group, there can be different Workflow Processes that the inquiry must complete such as the application process, then the deliberation process, and finally the enrollment process."),
                        FieldConfiguration.Auto("Active")
                    }),
                    FieldConfiguration.Auto("Description"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("ParentWorkflowID")
                            .WithLabel(LabelConfiguration.TextOnly("Previous Workflow"))
                            .WithQuickTip("Choosing a workflow group for the 'previous workflow' field will make the current workflow a child of that group."),
                        FieldConfiguration.Auto("NextWorkflowID")
                            .WithLabel(LabelConfiguration.TextOnly("Next Workflow"))
                            .WithQuickTip("If the current workflow is a group, then choosing a workflow process for the 'next workflow' field will make the process a child of the workflow group.")
                    }),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("Color"),
                        FieldConfiguration.Auto("Order")
                    })
                };
            }
        }

        /// <summary>
        /// Lists NextWorkflowID among the parameters the new state ignores.
        /// </summary>
        public StateConfiguration ChangeNew(StateConfiguration state)
        {
            state.IgnoreParameters = new List<string>() { "NextWorkflowID" };
            return state;
        }
        #endregion

        #region Data Fields
        /// <summary>
        /// GUID primary key that NewValue fills with a new GUID. It is hidden and disabled, so
        /// users never type it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid WorkflowID { get; set; }

        /// <summary>
        /// Finder picklist of workflows. FinderEditMapJSON pairs ParentWorkflowID with WorkflowID,
        /// and ForeignKey gives the title into ParentWorkflowTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), DynamicPropertyName = "WorkflowType", Mode = PicklistMode.Finder, FinderType = typeof(WorkflowView), FinderNewReturnPropertyName = "WorkflowID", FinderNewReturnTitlePropertyName = "Title", FinderEditMapJSON = "{\"ParentWorkflowID\":\"WorkflowID\" }")]
        [ForeignKey(typeof(Workflow), "Title", "ParentWorkflowTitle", "Parent Workflow")]
        [NiceName("Parent Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ParentWorkflowID { get; set; }

        /// <summary>
        /// Display title filled through ParentWorkflowID's ForeignKey; it is the column shown in
        /// the main grid.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Parent Workflow")]
        public string ParentWorkflowTitle { get; set; }

        /// <summary>
        /// Same finder setup as ParentWorkflowID, with NextWorkflowTitle as its display title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), DynamicPropertyName = "WorkflowType", Mode = PicklistMode.Finder, FinderType = typeof(WorkflowView), FinderNewReturnPropertyName = "WorkflowID", FinderNewReturnTitlePropertyName = "Title", FinderEditMapJSON = "{\"NextWorkflowID\":\"WorkflowID\" }")]
        [ForeignKey(typeof(Workflow), "Title", "NextWorkflowTitle", "Child Workflow")]
        [NiceName("Child Workflow")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? NextWorkflowID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Child Workflow")]
        public string NextWorkflowTitle { get; set; }

        /// <summary>
        /// A string of at most 50 characters picked from the system-class picklist.
        /// BuildWorkflowNode reads it as a number, and the edit form disables it.
        /// </summary>
        [NiceName("Workflow Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("", true)]
        [SystemClass.SystemClassPickList]
        [IsRequired]
        public virtual string WorkflowType { get; set; }

        /// <summary>
        /// Required, at most 100 characters. It is also read by the "{{Title}}" templates in the
        /// edit title and in tree nodes.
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
        /// True marks a Workflow Process and false a Workflow Group. New records start as
        /// processes.
        /// </summary>
        [NiceName("Is Workflow Process", "Workflows can be used in two ways: as a Workflow Group or Workflow Process. Workflow Groups are strictly for grouping, they are used to organize several related workflows together. Workflow Processes are processes that inquiries can be placed in. Workflow Processes track inquiries as they move from one process to the next. In other words, an inquiry can go through a Workflow Group (e.g., High School Group, Elementary School Group, etc.) but within that group, there can be different Workflow Processes that the inquiry must complete such as the application process, then the deliberation process, and finally the enrollment process.")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsStateful { get; set; }

        /// <summary>
        /// Links a workflow to a checkpoint filter. ForFilter matches on this property, and the
        /// ForFilter forms remove the field because the filter is already fixed there.
        /// </summary>
        [PicklistField(PicklistName = typeof(Filter.FilterPickList), Mode = PicklistMode.Finder)]
        [ForeignKey(typeof(Filter), "Title", "CheckpointFilterTitle", "Checkpoint Filter")]
        [NiceName("Checkpoint Filter")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? CheckpointFilterID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Checkpoint Filter")]
        public string CheckpointFilterTitle { get; set; }

        /// <summary>
        /// Free text of up to 20 characters, put into a CSS background-color in the grid, so the
        /// grid shows a colour swatch rather than text.
        /// </summary>
        [NiceName("Color")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(20)]
        [Searchable]
        [NewValue("")]
        [TemplateColumnDisplay(TemplateText = "<div style='background-color: {{Color}};'>&nbsp;</div>")]
        public virtual string Color { get; set; }

        /// <summary>
        /// Required ordering number. It drives the grid's first sort and the order of child
        /// workflows in the tree.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// Minutes, starting at zero; AverageTimeReadable treats zero as no data.
        /// </summary>
        [IsRequired]
        [NiceName("Average Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Zero)]
        public virtual int AverageTime { get; set; }

        /// <summary>
        /// Defaults to true. The grid toolbar adds a picklist that filters on this column.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Audit fields follow. NewValue sets Created and Modified to UtcNow, and all four are
        /// disabled, so the form only shows them. EditFormAdditionalDataFields brings them into the
        /// edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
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
        [NewValue(NewValue.SpecialValue.UtcNow)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        #endregion

        #region For Filter
        /// <summary>
        /// Grid state for listing workflows under one checkpoint filter. It starts from the base
        /// Grid after RunAdjustment and swaps in GetByCheckpointFilterID, matched on
        /// CheckpointFilterID.
        /// </summary>
        public virtual StateConfiguration ForFilter
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORFILTER";
                state.LayoutCommand = "FORFILTERFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Workflow.App), "GetByCheckpointFilterID");
                state.OperatingOnTypeMatchPropertyName = "CheckpointFilterID";
                return state;
            }
        }

        /// <summary>
        /// Changes the grid layout for the filter context. The checkpoint column is dropped, since
        /// every row shares the filter, and Delete, double-click and New are sent to the ForFilter
        /// variants.
        /// </summary>
        public virtual LayoutConfiguration ForFilterForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORFILTERFORM";
                // Only GridConfiguration items are changed; the other items pass through
                // unchanged.
                form.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    GridConfiguration grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("CheckpointFilterTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        // Delete is renamed to DeleteForFilter and shown as "Remove" in the
                        // context menu.
                        x.PropertyName = "DeleteForFilter";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForFilter";
                    // A second "Edit " entry is inserted after Edit and runs EditForFilter. The
                    // original Edit entry is renamed below but keeps its PropertyName.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForFilter", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                form.TopToolbar.ChangePropertyName("New", "NewForFilter");
                // A sort is set only when the base form has none, so an existing InitialSort wins.
                if (form.InitialSort == null) AdjustGridSort(form);
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForFilter");
                form.Label = LabelConfiguration.TextOnly("Workflows");
                // The bottom toolbar may be null, so the "Tree" item is removed only when it
                // exists.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// Header for the filter's new form. The {{#with __view}} block reads Title from the __view
        /// object rather than from the workflow.
        /// </summary>
        [TemplateField]
        public string NewForFilterTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Workflow to Filter <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForFilter
        {
            get
            {
                // Same as the base New state except for its command, its layout and an icon-only
                // label.
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORFILTER";
                state.LayoutCommand = "NEWFORFILTERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// New form for the filter context. It removes CheckpointFilterID, puts the header template
        /// first, and wraps the WorkflowID finder in a field set so a user can pick an existing
        /// workflow or create one.
        /// </summary>
        public virtual LayoutConfiguration NewForFilterForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(NewForm);
                form.LayoutCommand = "NEWFORFILTERFORM";
                form.Items.RemoveBy("CheckpointFilterID");
                form.Label.Text = "Add Workflow to Filter";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFilterTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "WorkflowID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Workflow or create a new one..."),
                    Layout = FieldSetLayout.Anchor,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("WorkflowID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // SaveNewAndContinue becomes SaveNewAndNew, and Enter is bound to it, so Enter
                // saves and opens another blank form.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForFilter
        {
            get
            {
                // Edit state for the filter context, paired with EDITFORFILTERFORM below.
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORFILTER";
                state.LayoutCommand = "EDITFORFILTERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForFilterForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORFILTERFORM";
                // The filter is fixed in this context, so CheckpointFilterID is taken off the edit
                // form.
                form.Items.RemoveBy("CheckpointFilterID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForFilter
        {
            get
            {
                // Delete action for the filter context, shown as "Remove" and run under
                // DELETEFORFILTER.
                ActionConfiguration cfg = RunAdjustment(Delete);
                cfg.Command = "DELETEFORFILTER";
                cfg.Label.Text = "Remove";
                return cfg;
            }
        }
        #endregion

        #region Grid
        /// <summary>
        /// Default grid columns with widths in pixels. Each id column has width 0 next to its
        /// visible title column, so keys stay in row data without being shown.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList cols = new FastColumnList();
                cols.Add("Title", 240);
                cols.Add("WorkflowID", 0);
                cols.Add("ParentWorkflowTitle", 120);
                cols.Add("ParentWorkflowID", 0);
                cols.Add("CheckpointFilterTitle", 120);
                cols.Add("CheckpointFilterID", 0);
                cols.Add("NextWorkflowTitle", 120);
                cols.Add("NextWorkflowID", 0);
                cols.Add("WorkflowType", 120);
                cols.Add("Description", 120);
                cols.Add("AverageTime", 120);
                cols.Add("IsStateful", 90);
                cols.Add("Color", 120);
                cols.Add("Active", 54);
                cols.Add("Order", 120);
                return cols;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Workflows";
            }
        }

        /// <summary>
        /// The grid first sorts by Order ascending, matching the order used for child workflows in
        /// the tree.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Keeps the base toolbar and inserts an Active picklist right after the Search item, with
        /// "true" passed as its last argument.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return toolbar;
        }
        #endregion

        #region Edit Form
        public override string EditFormTitle
        {
            get
            {
                // The {{Title}} placeholder is filled from the record being edited.
                return "Edit Workflow: {{Title}}";
            }
        }

        /// <summary>
        /// The edit layout uses OverrideNewFormItems when it is non-null, and otherwise the
        /// adjusted NewFormFields. It then appends a tab of related subviews.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration()
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.SimpleAsFit("Task Templates in this Workflow", typeof(WorkflowJoinTaskTemplateView), "FORWORKFLOW"),
                        SubviewConfiguration.SimpleAsFit("Workflow States", typeof(WorkflowStateView), "FORWORKFLOW"),
                        SubviewConfiguration.SimpleAsFit("Inquiry Templates using for Initial Workflow", typeof(InquiryTemplateView), "FORWORKFLOW").WithMap(new string[] { "WorkflowID", "InitialWorkflowID" }),
                        SubviewConfiguration.SimpleAsFit("Lead Workflow Configuration Join Lead Phase Join Workflows", typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflowView), "FORWORKFLOW"),
                        SubviewConfiguration.SimpleAsFit("Inquiries using for Parent Workflow", typeof(InquiryView), "FORWORKFLOW").WithMap(new string[] { "WorkflowID", "ParentWorkflowID" }),
                        GetModifiableTab("WorkflowID")
                    }
                });
                return fields;
            }
        }

        /// <summary>
        /// Starts from the new form's extra fields and adds the audit and related-title fields.
        /// Each one is added only if it is not already present, so no name appears twice.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                List<string> list = NewFormAdditionalDataFields.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("ParentWorkflowTitle")) list.Add("ParentWorkflowTitle");
                if (!list.Contains("NextWorkflowTitle")) list.Add("NextWorkflowTitle");
                if (!list.Contains("CheckpointFilterTitle")) list.Add("CheckpointFilterTitle");
                return list.ToArray();
            }
        }
        #endregion

        #region New Form
        public override string NewFormTitle
        {
            get
            {
                return "Add Workflow";
            }
        }

        /// <summary>
        /// Default new-form fields in display order. EditFormFields uses them only when
        /// OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("ParentWorkflowID"),
                    FieldConfiguration.Auto("NextWorkflowID"),
                    FieldConfiguration.Auto("WorkflowType"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("IsStateful"),
                    FieldConfiguration.Auto("CheckpointFilterID"),
                    FieldConfiguration.Auto("Color"),
                    FieldConfiguration.Auto("Order"),
                    FieldConfiguration.Auto("AverageTime"),
                    FieldConfiguration.Auto("Active")
                };
            }
        }

        /// <summary>
        /// WorkflowID goes with the new form's data although it is not among the visible fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] { "WorkflowID" };
            }
        }
        #endregion
    }
}
