/*
 * Configures the task template screens as named states, actions and layouts, each carrying a
 * command string and, for states, the layout command of the form that renders it. For example,
 * DEEPCOPY opens DEEPCOPYFORM, whose button fires DODEEPCOPY. The due interval is stored as
 * MinutesTillDue and shown on the new and edit forms as Days/Hours/Minutes picklists computed by
 * the lazily cached TilDue. Saves go through UpdateWithSplitTime. A tree state returns template
 * nodes, triggered templates and generated tasks on demand, switching on the position indicators
 * the node builders assign. The ForTaskType and ForUser families start from the base grid, new,
 * edit and delete configurations and rescope them to one task type or one assigned user.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

#endregion

namespace Galsanex.Platform.Application.Views
{
  /// <summary>
  /// The generic arguments bind the view to TaskTemplate with its Full and App nested types, the
  /// tw_TaskTemplate row type and a Guid key. Members in the CrudViewBase region are the record's
  /// columns as the base class sees them.
  /// </summary>
  public class TaskTemplateView : CrudViewBaseSimple<TaskTemplate, TaskTemplate.Full, TaskTemplate.App, tw_TaskTemplate, Guid>
  {
    /// <summary>
    /// Cache behind TilDue. It stays null until the first read, and after that this instance never
    /// re-reads MinutesTillDue, so Days, Hours and Minutes always agree with each other.
    /// </summary>
    private TimeSpan? _tildue;

    /// <summary>
    /// The getter always returns true and the setter discards input, so the deep-copy form opens
    /// with the box ticked. DODEEPCOPY reads the posted Deep value from its parameter bag, not this
    /// property, so unticking it still selects a shallow copy.
    /// </summary>
    [DataField]
    [NiceName("Do Deep Copy?")]
    public bool Deep
    {
      get { return true; }
      set { }
    }

    /// <summary>
    /// Find and Replace are only carried here as form fields. They are listed in DeepCopyForm's
    /// DataFields, so they travel in the posted bag handed to the copy method. The DeepCopy state
    /// seeds both with empty strings.
    /// </summary>
    [DataField]
    [NiceName("Find Word")]
    public string Find{ get; set; }

    [DataField]
    [NiceName("Replace With Word")]
    public string Replace{ get; set; }

    [DataField]
    [Sortable]
    public string CategoryTitle { get; set; }

    /// <summary>
    /// Whole-day part of TilDue. For MinutesTillDue 1590, TilDue is 1590 minutes, which gives Days
    /// 1, Hours 2, Minutes 30. The empty setter means values posted from the pickers are not stored
    /// on this object; they only reach the save method through the parameter bag.
    /// </summary>
    [DataField]
    [DaysPickList]
    [NiceName("Days")]
    public int? Days
    {
      get { return this.TilDue.Days; }
      set { }
    }

    /// <summary>
    /// Hour component of TilDue, in the range 0 to 23 for a non-negative interval. For example, 150
    /// minutes gives Hours 2.
    /// </summary>
    [DataField]
    [HoursPickList]
    [NiceName("Hours")]
    public int? Hours
    {
      get { return this.TilDue.Hours; }
      set { }
    }

    /// <summary>
    /// Minute component of TilDue, in the range 0 to 59 for a non-negative interval. For example,
    /// 150 minutes gives Minutes 30.
    /// </summary>
    [DataField]
    [MinutesPickList]
    [NiceName("Minutes")]
    public int? Minutes
    {
      get { return this.TilDue.Minutes; }
      set { }
    }

    /// <summary>
    /// Builds the span once from the transform object's MinutesTillDue and then serves the cached
    /// value. Days, Hours and Minutes each read through here, so they share one lookup.
    /// </summary>
    private TimeSpan TilDue {
      get {
        if (!this._tildue.HasValue)
        {
          // The value is read as a nullable int, so a template with no due time yields null rather
          // than zero.
          var myTask = this.GetFromTransformObject<int?>("MinutesTillDue");
          // A missing value becomes a zero span, so the three pickers show 0, 0 and 0 instead of
          // being blank.
          if (!myTask.HasValue)
            this._tildue = new TimeSpan(0);
          else
            this._tildue = TimeSpan.FromMinutes( myTask.Value );
        }

        return this._tildue.Value;
      }
    }
    
    /// <summary>
    /// Human-readable form of MinutesTillDue, substituted for the raw column in the grid by
    /// GridForm. It is recomputed on every read instead of using the TilDue cache, and the setter
    /// ignores input.
    /// </summary>
    [DataField]
    [NiceName("Due After")]
    public string MinutesTillDueExplanation
    {
      get {
        var myTask = this.GetFromTransformObject<int?>("MinutesTillDue");

        // A null MinutesTillDue renders as an empty string, so rows with no due time show a blank
        // cell.
        if (myTask.HasValue)
        {
          return DateTimeHelper.MakeHumanTimeSpanFromMinutes(myTask.Value);
        }

        return "";

      }
      set { }
    }

    /// <summary>
    /// Opens DEEPCOPYFORM for the selected row. The lambda supplies the form's initial values: the
    /// selected TaskTemplateID (null when the bag has none), Deep set to true, and empty Find and
    /// Replace fields. GridForm adds a toolbar button that launches this state in a window.
    /// </summary>
    public StateConfiguration DeepCopy => new StateConfiguration {
      Command = "DEEPCOPY",
      LayoutCommand = "DEEPCOPYFORM",
      Selection = SelectionConfiguration.RequiredAndEnableOn(),
      Label = LabelConfiguration.TextAndIcon("Deep Copy","tw-icon-copy"),
      Method = MethodConfiguration.LambdaMethod((bag) => new { TaskTemplateID = bag.GetValueOr<Guid?>("TaskTemplateID", null), Deep = true, Find = "", Replace = "" })
    };

    /// <summary>
    /// Lists the templates returned by TaskTemplate.App.TemplatesTriggeredBy and renders them in
    /// the TRIGGEREDBYGRID layout.
    /// </summary>
    public StateConfiguration TriggeredByOtherTemplates => new StateConfiguration {
      Command = "TRIGGERINGTEMPLATES",
      LayoutCommand = "TRIGGEREDBYGRID",
      Method = MethodConfiguration.MethodInvoke(typeof(TaskTemplate.App), "TemplatesTriggeredBy")
    };

    /// <summary>
    /// Feeds the tree in TASKTEMPLATETREEFORM. Each expansion runs the lambda below, which
    /// dispatches on the pos parameter against the PositionIndicator values set in
    /// GetTaskTemplateNodes, SetupTaskTemplate and BuildTaskNode.
    /// </summary>
    public StateConfiguration TaskTemplateTree => new StateConfiguration
    {
      Command = "TASKTEMPLATETREE",
      LayoutCommand = "TASKTEMPLATETREEFORM",
      Method = MethodConfiguration.LambdaMethod((a =>
                                                 {
                                                   // A missing pos gives null, which matches no case.
                                                   // Null and any unmatched value, including
                                                   // "TASKTEMPLATE", fall through to the template
                                                   // listing below the switch.
                                                   var curpos = a.GetValueOr<string>("pos", null);
                                                   switch (curpos)
                                                   {
                                                     // A "Tasks based on this Template" folder node was
                                                     // expanded. Its view parameters carry the template's
                                                     // id, and the result is the list of incomplete tasks
                                                     // created from that template.
                                                     case "TASK":
                                                       // Get the next set of tasks based on a taskTemplateId
                                                       var taskTemplateID = a.GetValueOr<Guid>("TaskTemplateID", Guid.Empty);

                                                       // An absent TaskTemplateID defaults to Guid.Empty,
                                                       // which is rejected here with an exception instead
                                                       // of returning an empty list.
                                                       if (taskTemplateID == System.Guid.Empty)
                                                       {
                                                         throw new Exception("An empty TaskTemplateID was provided when trying to get the templates's tasks!");
                                                       }

                                                       var taskParentNodes = GetTasksFromTemplateNodes(taskTemplateID, a);

                                                       return taskParentNodes;
                                                     // Matches the RefreshPositionIndicator set on each
                                                     // task node, with TaskID taken from the node's
                                                     // RefreshKeyPropertyName. The case returns one
                                                     // TreeNode rather than a list, replacing the single
                                                     // refreshed node.
                                                     case "TASKREFRESH":
                                                       var targetTaskID = a.GetValueOr<Guid>("TaskID", Guid.Empty);

                                                       if (targetTaskID == System.Guid.Empty)
                                                       {
                                                         throw new Exception("An empty TaskID was provided in TASKREFRESH!");
                                                       }

                                                       // The full task is loaded again so the rebuilt title
                                                       // reflects the task's current status and dates.
                                                       var taskRefresh = Task.App.GetFull(targetTaskID);

                                                       // An id that resolves to no task is an error, not an
                                                       // empty result.
                                                       if (taskRefresh == null) throw new Exception("The TaskID provided to TASKREFRESH does not return a valid Task!");

                                                       var taskNode = BuildTaskNode(taskRefresh);

                                                       return taskNode;
                                                   }

                                                   // Without a TaskTemplateID the default is
                                                   // Guid.Empty, and GetTaskTemplateNodes treats that
                                                   // as a request for the root level. With the id of a
                                                   // template node, it returns that template's
                                                   // children.
                                                   var parentTaskTemplateID = a.GetValueOr<Guid>("TaskTemplateID", Guid.Empty);

                                                   var parentTaskNodes = GetTaskTemplateNodes(parentTaskTemplateID);


                                                   return parentTaskNodes;
                                                 }))
    };

    /// <summary>
    /// Shallow copy of the selected template through TaskTemplate.App.Copy, asked for confirmation
    /// first. CausesDataChange and OperatingOnTypes mark TaskTemplate data as changed once the copy
    /// completes.
    /// </summary>
    public ActionConfiguration Copy => new ActionConfiguration {
      Command = "COPY",
      Method    = MethodConfiguration.MethodInvoke( typeof(TaskTemplate.App), "Copy"),
      Label = LabelConfiguration.TextOnly("Shallow Copy"),
      Selection   = SelectionConfiguration.RequiredAndEnableOn(),
      Mask = "Copying",
      CausesDataChange = true,
      OperatingOnTypes = new List<Type>() {typeof(TaskTemplate)},
      Confirmation = new ConfirmationConfiguration
                     {
                       Title = "Copy Task Template?",
                       Message = "Are you sure you want to copy this Task Template?",
                       Type = ConfirmationType.Confirmation
                     }
    };
    
    /// <summary>
    /// The button inside DeepCopyForm. It closes the window after running and chooses between the
    /// deep and the shallow copy at run time. IsRequiredAndAutoSelectFirst requires a selection and
    /// picks the first record automatically.
    /// </summary>
    public ActionConfiguration DoDeepCopy => new ActionConfiguration { Command = "DODEEPCOPY", 
      Label                   = LabelConfiguration.TextAndIcon("Copy!","tw-icon-save"), 
      Close                   = true, 
      CausesDataChange        = true,
      Selection               = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
      OperatingOnTypes        = new List<Type> {typeof(TaskTemplate)},
      Mask                    = "Making copies, please wait...", 
      Method                  = MethodConfiguration.LambdaMethod( p =>
      {
        // A missing Deep value defaults to false, so a bag without the flag gets a shallow copy.
        var deep = p.GetValueOr<bool?>("Deep", false);

        // Comparing the nullable bool to true treats both null and false as not deep.
        if (deep == true)
          return MethodConfiguration.MethodInvoke( typeof(TaskTemplate.App), "DeepCopy" ).Invoke( p );

        return MethodConfiguration.MethodInvoke( typeof(TaskTemplate.App), "Copy" ).Invoke( p );
      } ) };

    /// <summary>
    /// Variant of NewSave for the new form's "save and continue" button. It keeps NewSave's method,
    /// which saves and may join a workflow, but takes the on-success command change and the label
    /// from the base SaveAndContinue.
    /// </summary>
    public ActionConfiguration SaveAndContinueNew
    {
      get
      {
        // The object returned by NewSave is modified in place before being returned.
        var action = this.NewSave;
        action.Command = "SAVEANDCONTINUENEW";
        var saveAndContinue = this.SaveAndContinue;
        action.OnSuccessChangeToCommand = saveAndContinue.OnSuccessChangeToCommand;
        action.Label = saveAndContinue.Label;
        return action;
      }
    }

    /// <summary>
    /// Variant of NewSave for "save and close". It sets Close so the window shuts after a
    /// successful save, and borrows the label from the base SaveAndClose.
    /// </summary>
    public ActionConfiguration SaveAndCloseNew
    {
      get
      {
        var action = this.NewSave;
        action.Command = "SAVEANDCLOSENEW";
        action.Close = true;
        action.Label = this.SaveAndClose.Label;
        return action;
      }
    }

    /// <summary>
    /// Starts from the base Save action and swaps in a method that saves via UpdateWithSplitTime
    /// and then, when the bag names a ParentWorkflowID, links the template to that workflow. The
    /// three New* actions and AdjustNewForm route the new form's buttons here.
    /// </summary>
    public ActionConfiguration NewSave
    {
      get
      {
        var action = this.Save;
        action.Command = "NEWSAVE";
        action.Method = MethodConfiguration.LambdaMethod(p =>
                                              {
                                                var id = p.GetValueOr<Guid?>("TaskTemplateID", null);

                                                // The key is required. New records get one from
                                                // TaskTemplateID's NewValue Guid attribute, so a bag
                                                // without it returns an exception result without
                                                // saving.
                                                if (!id.HasValue) return ValidationResult.Exception("The TaskTemplateID was not provided.");

                                                p.RemoveModifiables();

                                                // This is the same update method that
                                                // SaveMethodConfiguration names, so the posted split
                                                // Days, Hours and Minutes fields are handled the
                                                // same way as on a normal edit save.
                                                var r = TaskTemplate.App.UpdateWithSplitTime( id.Value, p );
                                                // The workflow link is only attempted after the
                                                // template itself saved successfully.
                                                if (r.WasSuccessful)
                                                {
                                                  // Present when the new form was opened from a
                                                  // workflow context. Without it, the save result is
                                                  // returned unchanged.
                                                  var q = p.GetValueOr<Guid?>("ParentWorkflowID", null);
                                                  if (q.HasValue)
                                                  {
                                                    var wfx = WorkflowJoinTaskTemplate.App.New();
                                                    wfx.WorkflowID = q.Value;
                                                    wfx.TaskTemplateID = id.Value;

                                                    // The join record's save result is combined into r,
                                                    // so the caller sees the outcome of both saves in
                                                    // one ValidationResult.
                                                    r += WorkflowJoinTaskTemplate.App.Update( wfx );
                                                  }

                                                }
                                                return r;
                                              } );
        return action;
      }
    }

    /// <summary>
    /// A 600 by 400 window for DEEPCOPY. Its DataFields list decides which values are posted when
    /// the DoDeepCopy button runs: the key, the Deep flag and the Find and Replace text.
    /// </summary>
    public LayoutConfiguration DeepCopyForm {
      get {
        return new FormConfiguration()
        {
          LayoutCommand = "DEEPCOPYFORM",
          Size = SizeConfiguration.Box(600, 400),
          DataFields = new List<string>()
          {
            "TaskTemplateID",
            "Deep",
            "Find",
            "Replace"
          },
          TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                      ToolbarItemConfiguration.Action("Close")
                    },
          Items = new List<LayoutFieldConfiguration>()
                  {
                    FieldConfiguration.Auto("TaskTemplateID"),
                    FieldConfiguration.Auto("Deep"),
                    FieldConfiguration.Auto("Find"),
                    FieldConfiguration.Auto("Replace"),
                    FieldConfiguration.Button("DoDeepCopy")
                  }
        };
      }
    }

    /// <summary>
    /// Result grid for TRIGGERINGTEMPLATES. Only Title is visible, while TaskTemplateID is kept as
    /// a data field so a double-click can open the Edit state for that row.
    /// </summary>
    public LayoutConfiguration TriggeredByGrid {
      get {
        return new FormConfiguration()
               {
                 LayoutCommand = "TRIGGEREDBYGRID",
                 DataFields = new List<string>() { "Title", "TaskTemplateID" },
                 Size = SizeConfiguration.Box( 500, 400 ),
                 Items = new List<LayoutFieldConfiguration>()
                         {
                           new GridConfiguration()
                           {
                             DoubleClickPropertyName = "Edit",
                             ColumnSetup = new List<GridColumnConfiguration>()
                                           {
                                             GridColumnConfiguration.Simple( nameof(Title), 500, "Task Template" )
                                           }
                           }
                         }
               };
      }
    }

    /// <summary>
    /// Hosts the template tree. With LevelsToExpand 0 and no visible root, nothing is loaded in
    /// advance, and each node's children come from the TASKTEMPLATETREE state when it is expanded.
    /// </summary>
    public LayoutConfiguration TaskTemplateTreeForm {
      get {
        return new FormConfiguration()
        {
          LayoutCommand = "TASKTEMPLATETREEFORM",
          DataFields = TreeNode.GetDataFields(),
          PanelLayout = "fit",
          Unstyled = true,
          NoBorder = true,
          Label = LabelConfiguration.TextOnly( "Task Template Tree" ),
          Items = new List<LayoutFieldConfiguration>()
                  {
                    new TreeConfiguration()
                    {
                      LevelsToExpand = 0,
                      ShowRootNode = false
                    }
                  }
        };
      }
    }

    /// <summary>
    /// The action that task nodes name in ActionPropertyName. It reads the target view name and
    /// command from the clicked node's view and command properties and opens the result in a
    /// window.
    /// </summary>
    public ViewLinkConfiguration EditTreeNode {
      get {
        return new ViewLinkConfiguration {
        Command = "EDITTREENODE", 
                                  GetViewNameFromPropertyName = "view",
                                  GetCommandFromPropertyName = "command",
                                  Launch = LaunchConfiguration.Window};
      }
    }

    /// <summary>
    /// Returns tree nodes for one level. For Guid.Empty, this is the top-level templates. For a
    /// real parent, it is an optional "Tasks based on this Template" folder followed by the
    /// templates triggered for that parent.
    /// </summary>
    private List<TreeNode> GetTaskTemplateNodes(Guid ParentTaskTemplateID)
    {
      // Only the PagedData of the triggered-templates result is used here, with null passed as the
      // second argument.
      var task_templates = ParentTaskTemplateID == Guid.Empty ? TaskTemplate.App.GetTopLevel( true ) : TaskTemplate.App.TemplatesTriggeredFor( ParentTaskTemplateID, null ).PagedData;
      var item_node_list = new List<TreeNode>();

      // The task folder is only considered for a real parent; the root level never gets one.
      if (ParentTaskTemplateID != Guid.Empty)
      {
        var viewparams     = new ParameterDictionary()
        {
          {"TaskTemplateID", ParentTaskTemplateID}
        };

        // The count covers incomplete tasks only, matching the IncompleteOnly filter that
        // GetTasksFromTemplateNodes uses. A template whose generated tasks are all closed gets no
        // folder.
        var childcount = TaskTemplate.App.GetChildTaskCount( Task.App.TaskCompletenessEnum.IncompleteOnly, ParentTaskTemplateID);
        item_node_list.AddRange(SetupTaskTemplate( childcount > 0, viewparams ));
      }

      foreach (var task_template in task_templates)
      {
        var viewparams = new ParameterDictionary()
        {
          {"TaskTemplateID", task_template.TaskTemplateID}
        };

        // Titles are HTML-encoded because they are rendered as markup. Inactive templates are then
        // wrapped in a btn-danger span, so that span stays live markup while user text does not.
        var title = WebUtility.HtmlEncode( task_template.Title );
        if (!task_template.Active)
          title = string.Format( "<span class=\"btn-danger\">{0}</span>", title );

        // Every template node gets a fresh random ID, so node IDs differ between loads. Its pos
        // "TASKTEMPLATE" matches no switch case, so expanding it reaches the default branch with
        // this node's TaskTemplateID and lists the templates it triggers.
        item_node_list.Add( new TreeNode()
                            {
                              Title               = title,
                              ID                  = Guid.NewGuid(),
                              ViewParameters      = viewparams,
                              ViewTypeFullyQualified = typeof(TaskTemplateView).GetFullName(),
                              ActionPropertyName  = "Edit",
                              Command             = "EDIT",
                              PositionIndicator   = "TASKTEMPLATE",
                              IconUrl           = "icon-sitemap",
                              IsDynamicExpand = true,
                              IsLeaf = false
                            } );
      }

      return item_node_list;
    }

    /// <summary>
    /// Builds one leaf node per incomplete task created from the template. The viewparams argument
    /// is not read here. An empty id yields an empty list.
    /// </summary>
    private List<TreeNode> GetTasksFromTemplateNodes(Guid task_templateId, ParameterDictionary viewparams)
    {
      var item_node_list = new List<TreeNode>();
      if (task_templateId != Guid.Empty)
      {
        // The third argument is null, and only PagedData of the result is turned into nodes.
        var tasks = Task.App.GetTasksCreateFromTemplate( Task.App.TaskCompletenessEnum.IncompleteOnly, task_templateId, null );
        foreach (var task in tasks.PagedData)
        {
          item_node_list.Add( this.BuildTaskNode( task ) );
        }
      }

      return item_node_list;
    }

    /// <summary>
    /// Returns either an empty list or a single folder node. The folder has pos "TASK" and carries
    /// the template's TaskTemplateID, so expanding it reaches the TASK branch of the tree state.
    /// </summary>
    private List<TreeNode> SetupTaskTemplate(bool has_children, ParameterDictionary viewparams)
    {
      var item_node_list = new List<TreeNode>();
      if (has_children)
        item_node_list.Add( new TreeNode()
                            {
                              PositionIndicator = "TASK", IsLeaf = false, Title = "Tasks based on this Template", ViewParameters = viewparams, IsDynamicExpand = true
                            } );
      return item_node_list;
    }
    /// <summary>
    /// Builds a leaf node for one task. The HTML title shows its status: a completion time in green
    /// for closed tasks with a completion date, a cancellation time in amber for other closed
    /// tasks, and a due time in red for open tasks.
    /// </summary>
    private TreeNode BuildTaskNode(Task.Full task)
    {
      var viewparams = new ParameterDictionary()
                       {
                         {"TaskID", task.TaskID}
                       };

      var title = WebUtility.HtmlEncode( task.Title );
      var parentstr = "";
      // The parent title is appended in parentheses only when present, and it is encoded like the
      // task title.
      if (!String.IsNullOrEmpty( task.ParentTitle )) parentstr = $" ({WebUtility.HtmlEncode( task.ParentTitle )})  ";
      // A closed task without CompletedDateTime is treated as cancelled. If CancelledDateTime is
      // also null, the formatted date and time come out empty.
      if (task.IsClosed)
      {
        if (task.CompletedDateTime.HasValue) title += $"{parentstr}  <small style=\"Color:#0A0\">Completed on {task.CompletedDateTime:MM/dd/yyyy} @ {task.CompletedDateTime:hh:mm tt}</small>";
        else title                                 += $"{parentstr}  <small style=\"Color:#AA3\">Cancelled on {task.CancelledDateTime:MM/dd/yyyy} @ {task.CancelledDateTime:hh:mm tt}</small>";
      }
      else
      {
        title += $"{parentstr}  <small style=\"color:#A00\">Due on {task.DueDateTime:MM/dd/yyyy} @ {task.DueDateTime:hh:mm tt}</small>";
      }

      var taskNode = new TreeNode()
                     {
                       Title               = title,
                       IsLeaf              = true,
                       Command             = "EDIT",
                       ViewTypeFullyQualified = typeof(TaskView).GetFullName(),
                       ViewParameters      = viewparams,
                       PositionIndicator   = $"TASK{task.TaskID}",
                       IconUrl           = "icon-tasks",
                       ActionPropertyName  = "EditTreeNode",
                       OperatingOnType = typeof(Task),
                       DoFullRefresh = true,
                       RefreshKeyPropertyName = "TaskID",
                       RefreshPositionIndicator = "TASKREFRESH",
                       ContextMenu = new List<ContextMenuConfiguration>()
                                     {
                                       new ContextMenuConfiguration()
                                       {
                                         // Context menu entry that fires the framework's __REFRESH
                                         // state. The node is then rebuilt through the TASKREFRESH
                                         // branch using its TaskID.
                                         StateCommand = "__REFRESH"
                                       }
                                     }
                     };
      return taskNode;
    }

    /// <summary>
    /// Extends the base grid layout with a Deep Copy toolbar button placed after New, launched in a
    /// window and enabled only when a row is selected. It also swaps the raw minutes column for the
    /// readable explanation.
    /// </summary>
    public override LayoutConfiguration GridForm
    {
      get
      {
        var layout = base.GridForm;

        layout.TopToolbar.InsertAfter( item => item.PropertyName == "New",
                                       ToolbarItemConfiguration.Action( nameof( DeepCopy))
                                                               .WithLaunch( LaunchConfiguration.Window )
                                                               .WithSelection( SelectionConfiguration.RequiredAndEnableOn() ) );
        var grid = layout.Items.GetFirstGrid();

        // The column keeps its place but is bound to MinutesTillDueExplanation. The next line adds
        // that name to DataFields so the grid's data includes the text it now shows.
        grid.ColumnSetup.ChangePropertyName( nameof( MinutesTillDue ), nameof( MinutesTillDueExplanation ) );
        layout.DataFields.Add( nameof( MinutesTillDueExplanation ) );
        return layout;
      }
    }

    /// <summary>
    /// Both the normal edit save and NewSave use UpdateWithSplitTime, so the two paths handle the
    /// split Days, Hours and Minutes fields the same way.
    /// </summary>
    public override MethodConfiguration SaveMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(TaskTemplate.App),"UpdateWithSplitTime");

    /// <summary>
    /// Adds the three split fields to the edit form's data so the pickers inherited from the
    /// new-form layout get values.
    /// </summary>
    public override List<string> AdjustEditFormDataFields(List<string> DataFields)
    {
      return DataFields.AddTo( "Days" ).AddTo( "Hours" ).AddTo( "Minutes" );
    }

    /// <summary>
    /// Reorders and renames the edit form's subview tabs and adds the Preceding Tasks and Import
    /// Log Maps tabs. It then moves NotifyAssignedUser into a row of its own at position 5.
    /// </summary>
    public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
    {
      Fields = Fields.MoveTabTo<TaskTriggerView>( 0 ).ChangeTabTitle<TaskTriggerView>( "Followup Tasks" )
                     .MoveTabTo<WorkflowJoinTaskTemplateView>( 1 ).ChangeTabTitle<WorkflowJoinTaskTemplateView>( "Related Workflows" )
                     .MoveTabTo<TaskGroupJoinTaskTemplateView>( 2 ).ChangeTabTitle<TaskGroupJoinTaskTemplateView>( "Related Task Groups" )
                     .MoveTabTo<InquiryTemplateView>( 3 ).ChangeTabTitle<InquiryTemplateView>( "<span style='font-size: .97em;'>Related Inquiry Templates</span>" )
                     .MoveTabTo<TaskView>( 4 ).ChangeTabTitle<TaskView>( "Generated Working Tasks" );

      var tabs = Fields.GetFirstTabs();
      if (tabs != null)
      {
        // Every TaskTriggerView subview in the tab set is given the FORTASKTEMPLATE state command.
        tabs.Items.ChangeBy( x => x is SubviewConfiguration && ( x as SubviewConfiguration ).ViewName == typeof(TaskTriggerView), item => {
                                       var x = item as SubviewConfiguration;
                                       if (x != null) x.StateCommand = "FORTASKTEMPLATE";
                                       return item;
                                               } );
        // The Preceding Tasks tab goes first. Its map passes this template's TaskTemplateID as
        // FollowupTaskTemplateID to the FORFOLLOWUPTASKTEMPLATE state.
        tabs.Items.InsertAt( 0,
          SubviewConfiguration.Simple( "Preceding Tasks", typeof( TaskTriggerView ), "FORFOLLOWUPTASKTEMPLATE" )
                                                      .WithMap( new ParameterMap()
                                                                {
                                                                  {"TaskTemplateID", "FollowupTaskTemplateID"}
                                                                } ) );

        // Count - 2 places the Import Log Maps tab before the last two tabs. The map sends
        // TaskTemplateID as OurID.
        tabs.Items.InsertAt(tabs.Items.Count - 2, SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView),"EXISTING").WithMap(new []{"TaskTemplateID","OurID"}));
      }

      // The field is removed and then reinserted at index 5 inside an FH row, next to a hidden
      // blank field.
      Fields.RemoveBy( nameof( NotifyAssignedUser ) );
      Fields.InsertAt( 5, new FH( new FFH()
                                    { FieldConfiguration.Auto( nameof( NotifyAssignedUser ) ), FieldConfiguration.Hidden( "" ) } ) );
      
      return Fields;
    }

    /// <summary>
    /// Places Title, Description, three two-field rows and a "Time Until Tasks Are Due" fieldset at
    /// the top. The fieldset holds the Days, Hours and Minutes picklists, which are backed by
    /// TilDue.
    /// </summary>
    public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
    {
      Fields.InsertExclusiveRangeAt( 0, new List<LayoutFieldConfiguration>() {
                                                                                FieldConfiguration.Auto( nameof( Title )),
                                                                                FieldConfiguration.Auto( nameof( Description) ),
                                                                                new Fast.Horizontal(new Fast.Fields.Horizontal()
                                                                                {
                                                                                  nameof(AssignedUserID),
                                                                                  nameof(TaskTypeID)
                                                                                }),
                                                                                new Fast.Horizontal(new Fast.Fields.Horizontal()
                                                                                {
                                                                                  nameof(PriorityLevel),
                                                                                  nameof(EstimatedMinutes)
                                                                                }),
                                                                                new Fast.Horizontal(new Fast.Fields.Horizontal()
                                                                                {
                                                                                  nameof(IsPrivate),
                                                                                  nameof(Active)
                                                                                }),
                                                                                ContainerConfiguration.Fieldset(
                                                                                  "Time Until Tasks Are Due", new FieldSetConfiguration() {
                                                                                                          Items = new List<LayoutFieldConfiguration>() {
                                                                                                                    ContainerConfiguration.Horizontal( SizeConfiguration.AnchorAndHeight(99, 40),
                                                                                                                      new List<LayoutFieldConfiguration>() {
                                                                                                                        FieldConfiguration.Picklist(nameof(Days)),
                                                                                                                        FieldConfiguration.Picklist(nameof(Hours)),
                                                                                                                        FieldConfiguration.Picklist(nameof(Minutes)),
                                                                                                                      }) } } )
                                                                              }    );
      

      // The raw minutes field is dropped because the three pickers replace it on this form.
      // Because EditFormFields is built from this method's output, the edit form gets the same
      // replacement.
      Fields.RemoveBy( item => item.PropertyName == nameof( MinutesTillDue ) );
      return Fields;
    }

    /// <summary>
    /// Enlarges the new-form window and points its two save buttons at the New variants, so new
    /// records are saved through NewSave and can be joined to a ParentWorkflowID.
    /// </summary>
    public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
    {
      layout.Size = SizeConfiguration.Box( 600, 500 );
      layout.TopToolbar.ChangePropertyName( "SaveAndContinue", nameof( SaveAndContinueNew ) );
      layout.TopToolbar.ChangePropertyName( "SaveAndClose", nameof( SaveAndCloseNew ) );

      return layout;
    }

    #region CrudViewBase Stuff

    /// <summary>
    /// Primary key. NewValue Guid generates a key for each new record, which NewSave relies on,
    /// because it rejects a bag without TaskTemplateID.
    /// </summary>
    [PrimaryKey]
    [NewValue( NewValue.SpecialValue.Guid )]
    [IsRequired]
    [NiceName( "Task Template" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [TaskTemplate.TaskTemplatePickList]
    public virtual Guid TaskTemplateID { get; set; }

    [IsRequired]
    [NiceName( "Title" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [StringLength( 100 )]
    [Searchable]
    [NewValue( "" )]
    public virtual string Title { get; set; }

    /// <summary>
    /// The assigned user is chosen from the on-demand admin users picklist. The ForeignKey
    /// attribute pairs it with AssignedUserTitle, which takes the user's UserName for display.
    /// </summary>
    [PicklistField( PicklistName = typeof(AdminUsersPickList), Mode = PicklistMode.OnDemand )]
    [ForeignKey( typeof(User), "UserName", "AssignedUserTitle", "Assigned User" )]
    [NiceName( "Assigned User" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid? AssignedUserID { get; set; }

    /// <summary>
    /// Display text for AssignedUserID. The grid shows this column and keeps the id column at width
    /// 0, and ForUserForm removes it.
    /// </summary>
    [DataField]
    [Sortable]
    [Searchable]
    [NiceName( "Assigned User" )]
    public string AssignedUserTitle { get; set; }

    [NiceName( "Description" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [StringLength( 1000 )]
    [Searchable]
    [NewValue( "" )]
    [IsTextArea]
    public virtual string Description { get; set; }

    [IsRequired]
    [NiceName( "Priority Level" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [NewValue( NewValue.SpecialValue.ZeroOrFalse )]
    public virtual int PriorityLevel { get; set; }

    [NiceName( "Is Private" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay( "Yes", "No", "unknown" )]
    [NewValue( false )]
    public virtual bool IsPrivate { get; set; }

    /// <summary>
    /// The stored due interval in minutes. It is the source for TilDue, the Days/Hours/Minutes
    /// fields and MinutesTillDueExplanation, and it is hidden from the new and edit forms in favour
    /// of those pickers.
    /// </summary>
    [NiceName( "Minutes Till Due" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual int? MinutesTillDue { get; set; }

    /// <summary>
    /// Starts as null on new records. Like AssignedUserID, it uses an on-demand picklist and a
    /// foreign key to the title property shown in the grid.
    /// </summary>
    [NewValue( NewValue.SpecialValue.Null )]
    [PicklistField( PicklistName = typeof(TaskType.TaskTypePickList), Mode = PicklistMode.OnDemand )]
    [ForeignKey( typeof(TaskType), "Title", "TaskTypeTitle", "TaskType" )]
    [NiceName( "Task Type" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual Guid? TaskTypeID { get; set; }

    [DataField]
    [Sortable]
    [Searchable]
    [NiceName( "Task Type" )]
    public string TaskTypeTitle { get; set; }

    [NiceName( "Estimated Minutes" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    public virtual int? EstimatedMinutes { get; set; }

    [NiceName( "Active" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay( "<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown" )]
    [NewValue( true )]
    public virtual bool Active { get; set; }

    /// <summary>
    /// Created and Modified default to the current time on new records and are disabled in the
    /// form. EditFormAdditionalDataFields still requests them so the edit form receives their
    /// values.
    /// </summary>
    [IsRequired]
    [NiceName( "Created" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue( NewValue.SpecialValue.Now )]
    [DatetimeDisplay( Display = DatetimeDisplayEnum.FriendlyRelative )]
    public virtual DateTime Created { get; set; }

    [NiceName( "Created By" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? CreatedBy { get; set; }

    [IsRequired]
    [NiceName( "Modified" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    [NewValue( NewValue.SpecialValue.Now )]
    [DatetimeDisplay( Display = DatetimeDisplayEnum.FriendlyRelative )]
    public virtual DateTime Modified { get; set; }

    [NiceName( "Modified By" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [Disabled]
    public virtual Guid? ModifiedBy { get; set; }

    /// <summary>
    /// A nullable bool that defaults to true on new records. AdjustEditFormItems moves it into a
    /// row of its own.
    /// </summary>
    [NiceName( "Notify Assigned User" )]
    [Sortable]
    [DataField]
    [DoNotEncode]
    [BoolDisplay( "Yes", "No", "unknown" )]
    [NewValue( true )]
    public virtual bool? NotifyAssignedUser { get; set; }

    /// <summary>
    /// The base grid state rescoped to one task type. Rows come from GetByTaskTypeID, and
    /// OperatingOnTypeMatchPropertyName ties the state to the TaskTypeID of the surrounding
    /// context.
    /// </summary>
    public virtual StateConfiguration ForTaskType
    {
      get
      {
        var state = this.RunAdjustment( this.Grid );

        state.Command = "FORTASKTYPE";
        state.LayoutCommand = "FORTASKTYPEFORM";
        state.Method = MethodConfiguration.MethodInvoke( typeof(TaskTemplate.App), "GetByTaskTypeID");
        state.OperatingOnTypeMatchPropertyName = "TaskTypeID";
        return state;
      }
    }

    /// <summary>
    /// The base grid form for a task-type context. The redundant TaskTypeTitle column is removed,
    /// Delete becomes a Remove entry that uses DeleteForTaskType, and double-click and a new menu
    /// entry open EditForTaskType.
    /// </summary>
    public virtual LayoutConfiguration ForTaskTypeForm
    {
      get
      {
        var form = this.RunAdjustment(this.GridForm);

        form.LayoutCommand = "FORTASKTYPEFORM";

        form.Items.ChangeBy( a => a is GridConfiguration, a => {
                                                            var grid = a as GridConfiguration;
                                                            grid.ColumnSetup.RemoveBy( "TaskTypeTitle" );
                                                            grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => {
                                                                                                                                   x.PropertyName = "DeleteForTaskType";
                                                                                                                                   x.Title = "Remove";
                                                                                                                                         return x;
                                                                                                                                      } );
                                                            grid.DoubleClickPropertyName = "EditForTaskType";
                                                            // The EditForTaskType entry is inserted after the
                                                            // Edit entry first, and the original Edit entry is
                                                            // retitled on the next step, so each ChangeBy
                                                            // targets the intended item.
                                                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTaskType", Title = "Edit "});
                                                            grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x => {
                                                                                                                                                        x.Title = "Edit Relationship to ";
                                                                                                                                                        return x;
                                                                                                                                                         } );

                                                            return grid;
                                                          } );

        form.TopToolbar.ChangePropertyName( "New", "NewForTaskType" );
        // The default sort is applied only when the adjusted form does not already have one.
        if (form.InitialSort == null)
          AdjustGridSort( form );
        form.TopToolbar.ChangePropertyName( "Delete", "DeleteForTaskType" );
        form.Label = LabelConfiguration.TextOnly( "Task Templates" );

        // Removes the Tree item from the bottom toolbar, when there is one, for this task-type
        // form.
        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy( "Tree" );

        form.FocusPropertyName = FirstFocusableField( form.Items );

        return form;
      }
    }

    /// <summary>
    /// Header rendered above NewForTaskTypeForm. The {{#with __view}} block reads Title from the
    /// __view context.
    /// </summary>
    [TemplateField]
    public string NewForTaskTypeTemplate => "<div class='tw-info-header'>Add Task Template to Task Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

    public virtual StateConfiguration NewForTaskType
    {
      get
      {
        // Built from the base New state and rebound to NEWFORTASKTYPEFORM, with an icon-only
        // label.
        var state = this.RunAdjustment( this.New );

        state.Command = "NEWFORTASKTYPE";
        state.LayoutCommand = "NEWFORTASKTYPEFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

        return state;
      }
    }

    /// <summary>
    /// The new form for a task-type context. TaskTypeID is removed, the header template goes first,
    /// and the TaskTemplateID field is wrapped in a labelled fieldset so the user can pick an
    /// existing template or create a new one. Enter triggers SaveNewAndNew.
    /// </summary>
    public virtual LayoutConfiguration NewForTaskTypeForm
    {
      get
      {
        var form = this.RunAdjustment(this.NewForm);

        form.LayoutCommand = "NEWFORTASKTYPEFORM";
        form.Items.RemoveBy( "TaskTypeID" );

        form.Label.Text = "Add Task Template to Task Type";

        form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(this.NewForTaskTypeTemplate)));

        form.Items.ReplaceBy(x => x.PropertyName == nameof(TaskTemplateID),
                             new FieldSetConfiguration
                             {
                               Label = LabelConfiguration.TextOnly("Find an existing Task Template or create a new one..."),
                               Layout=FieldSetLayout.Anchor,
                               Items = new List<LayoutFieldConfiguration>{FieldConfiguration.Auto(nameof(TaskTemplateID))
                                                                         .WithSize(SizeConfiguration.Anchor95)}
                             });

        form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
        form.TopToolbar.SetEnter("SaveNewAndNew");

        form.FocusPropertyName = FirstFocusableField(form.Items);

        return form;
      }
    }

    public virtual StateConfiguration EditForTaskType
    {
      get
      {
        var state = this.RunAdjustment( this.Edit );

        state.Command = "EDITFORTASKTYPE";
        state.LayoutCommand = "EDITFORTASKTYPEFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

        return state;
      }
    }

    /// <summary>
    /// The edit form for a task-type context. TaskTypeID is removed from its items before the first
    /// focusable field is marked.
    /// </summary>
    public virtual LayoutConfiguration EditForTaskTypeForm
    {
      get
      {
        var form = this.RunAdjustment(this.EditForm);

        form.LayoutCommand = "EDITFORTASKTYPEFORM";

        form.Items.RemoveBy( "TaskTypeID" );
        MarkFirstFocusField( form.Items );

        return form;
      }
    }

    /// <summary>
    /// The base Delete action renamed to DELETEFORTASKTYPE. Only its label text becomes Remove.
    /// </summary>
    public virtual ActionConfiguration DeleteForTaskType
    {
      get
      {
        var state = this.RunAdjustment(this.Delete);

        state.Command = "DELETEFORTASKTYPE";
        state.Label.Text = "Remove";

        return state;
      }
    }

    /// <summary>
    /// Mirrors ForTaskType but scopes the grid to AssignedUserID through GetByAssignedUserID.
    /// </summary>
    public virtual StateConfiguration ForUser
    {
      get
      {
        var state = this.RunAdjustment( this.Grid );

        state.Command = "FORUSER";
        state.LayoutCommand = "FORUSERFORM";
        state.Method = MethodConfiguration.MethodInvoke(typeof(TaskTemplate.App),"GetByAssignedUserID");
        state.OperatingOnTypeMatchPropertyName = "AssignedUserID";

        return state;
      }
    }

    /// <summary>
    /// Mirrors ForTaskTypeForm for the user context. AssignedUserTitle is removed, and the Delete,
    /// Edit and New commands switch to their ForUser variants.
    /// </summary>
    public virtual LayoutConfiguration ForUserForm
    {
      get
      {
        var form = this.RunAdjustment(this.GridForm);

        form.LayoutCommand = "FORUSERFORM";

        form.Items.ChangeBy( a => a is GridConfiguration, a => {
                                                            var grid = a as GridConfiguration;
                                                            grid.ColumnSetup.RemoveBy( "AssignedUserTitle" );
                                                            grid.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => {
                               x.PropertyName = "DeleteForUser";
                               x.Title = "Remove";
                               return x;
                                                                                                                             } );
                                                            grid.DoubleClickPropertyName = "EditForUser";
                                                            grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForUser", Title = "Edit "});
                                                            grid.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x => {
                                                                                             x.Title = "Edit Relationship to ";
                                                                                             return x;
                                                                                                                                                      } );
                                                                 return grid;
                                                             } );

        form.TopToolbar.ChangePropertyName( "New", "NewForUser" );
        if (form.InitialSort == null)
          AdjustGridSort( form );
        form.TopToolbar.ChangePropertyName( "Delete", "DeleteForUser" );
        form.Label = LabelConfiguration.TextOnly( "Task Templates" );

        if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy( "Tree" );

        form.FocusPropertyName = FirstFocusableField( form.Items );

        return form;
      }
    }

    /// <summary>
    /// Header for NewForUserForm. It reads UserName from the __view context rather than Title.
    /// </summary>
    [TemplateField]
    public string NewForUserTemplate => "<div class='tw-info-header'>Add Task Template to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";

    public virtual StateConfiguration NewForUser
    {
      get
      {
        var state = this.RunAdjustment( this.New );

        state.Command = "NEWFORUSER";
        state.LayoutCommand = "NEWFORUSERFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

        return state;
      }
    }

    public virtual LayoutConfiguration NewForUserForm
    {
      get
      {
        // Mirrors NewForTaskTypeForm for the user context, removing AssignedUserID instead of
        // TaskTypeID.
        var form = this.RunAdjustment(this.NewForm);

        form.LayoutCommand = "NEWFORUSERFORM";
        form.Items.RemoveBy( "AssignedUserID" );

        form.Label.Text = "Add Task Template to User";

        form.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(this.NewForUserTemplate)));

        form.Items.ReplaceBy(x => x.PropertyName == nameof(TaskTemplateID),
                             new FieldSetConfiguration
                             {
                               Label = LabelConfiguration.TextOnly("Find an existing Task Template or create a new one..."),
                               Layout=FieldSetLayout.Anchor,
                               Items = new List<LayoutFieldConfiguration>{FieldConfiguration.Auto(nameof(TaskTemplateID))
                                                                         .WithSize(SizeConfiguration.Anchor95)}
                             });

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
        var state = this.RunAdjustment( this.Edit );

        state.Command = "EDITFORUSER";
        state.LayoutCommand = "EDITFORUSERFORM";
        state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

        return state;
      }
    }

    /// <summary>
    /// The edit form for a user context. AssignedUserID is removed before the first focusable field
    /// is marked.
    /// </summary>
    public virtual LayoutConfiguration EditForUserForm
    {
      get
      {
        var form = this.RunAdjustment(this.EditForm);

        form.LayoutCommand = "EDITFORUSERFORM";

        form.Items.RemoveBy( "AssignedUserID" );
        MarkFirstFocusField( form.Items );

        return form;
      }
    }

    /// <summary>
    /// The base Delete action renamed to DELETEFORUSER. Only its label text becomes Remove.
    /// </summary>
    public virtual ActionConfiguration DeleteForUser
    {
      get
      {
        var state = this.RunAdjustment(this.Delete);

        state.Command = "DELETEFORUSER";
        state.Label.Text = "Remove";

        return state;
      }
    }

    /// <summary>
    /// Key columns are listed with width 0 next to their title columns. GridForm later binds the
    /// MinutesTillDue column to its readable explanation.
    /// </summary>
    public override List<GridColumnConfiguration> GridColumns => new FastColumnList
                                                                 {
                                                                   {nameof(Title), 240},
                                                                   {nameof(TaskTemplateID), 0},
                                                                   {nameof(Description), 120},
                                                                   {nameof(AssignedUserTitle), 120},
                                                                   {nameof(AssignedUserID), 0},
                                                                   {nameof(TaskTypeTitle), 120},
                                                                   {nameof(TaskTypeID), 0},
                                                                   {nameof(PriorityLevel), 120},
                                                                   {nameof(MinutesTillDue), 120},
                                                                   {nameof(IsPrivate), 81},
                                                                   {nameof(Active), 54}
                                                                 };

    public override string GridLabelText => "Task Templates";

    public override SortBy GridInitialSort => new SortBy
                                              {
                                                PropertyName = "Title",
                                                Direction = SortDirection.Asc
                                              };

    /// <summary>
    /// Inserts an active-status picklist filter on Active after the first separator in the base
    /// toolbar. The last argument is the string "true".
    /// </summary>
    public override List<ToolbarItemConfiguration> GridTopToolbar()
    {
      var top = base.GridTopToolbar();

      top.InsertAfter(t => t.Type == ToolbarItemType.Separator,
                      ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter),
                                                        nameof(Active),
                                                        PrimitiveType.Boolean,
                                                        "By Active Status",
                                                        120,
                                                        false,
                                                        true,
                                                        false,
                                                        true,
                                                        "true"));

      return top;
    }

    public override string EditFormTitle => "Edit Task Template: {{Title}}";

    /// <summary>
    /// Starts from the new-form items, using the override when set and otherwise AdjustNewFormItems
    /// applied to NewFormFields, so the edit form inherits the split due-time pickers. It then
    /// appends a tab panel of related subviews, which AdjustEditFormItems reorders.
    /// </summary>
    public override List<LayoutFieldConfiguration> EditFormFields
    {
      get
      {
        // This is the same list the new form would get, built again on each read rather than
        // cached.
        var x = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);

        x.Add(new TabConfiguration {
                                Size = SizeConfiguration.Anchor95AndHeight(400),
                                Items = new List<LayoutFieldConfiguration> {

                                                                            SubviewConfiguration.SimpleAsFit("Belongs to Task Groups", typeof(TaskGroupJoinTaskTemplateView), "FORTASKTEMPLATE"),
                                                                            SubviewConfiguration.SimpleAsFit("Task Triggers using for Triggered Task Template", typeof(TaskTriggerView), "FORTASKTEMPLATE")
                                                                                .WithMap( new[] { "TaskTemplateID", "TriggeredTaskTemplateID" } ),
                                                                            SubviewConfiguration.SimpleAsFit("Task Triggers using for Followup Task Template", typeof(TaskTriggerView), "FORTASKTEMPLATE")
                                                                                .WithMap( new[] { "TaskTemplateID", "FollowupTaskTemplateID" } ),
                                                                            SubviewConfiguration.SimpleAsFit("Belongs to Workflows", typeof(WorkflowJoinTaskTemplateView), "FORTASKTEMPLATE"),
                                                                            SubviewConfiguration.SimpleAsFit("Inquiry Templates using for Default Task Template", typeof(InquiryTemplateView), "FORTASKTEMPLATE")
                                                                                .WithMap( new[] { "TaskTemplateID", "DefaultTaskTemplateID" } ),
                                                                            SubviewConfiguration.SimpleAsFit("Lead Workflow Configuration Join Lead Phase Join Task Templates", typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView), "FORTASKTEMPLATE"),
                                                                            SubviewConfiguration.SimpleAsFit("Tasks using for Created From Task Template", typeof(TaskView), "FORTASKTEMPLATE")
                                                                                .WithMap( new[] { "TaskTemplateID", "CreatedFromTaskTemplateID" } ),
                                                                            GetModifiableTab( "TaskTemplateID")
                                                                              }
                               } );
        return x;
      }
    }

    /// <summary>
    /// The new form's extra fields plus audit and display-title fields. Each Contains check stops a
    /// name from being added twice when the new form already lists it.
    /// </summary>
    public override string[] EditFormAdditionalDataFields
    {
      get
      {
        var t = this.NewFormAdditionalDataFields;

        var l = t.ToList();

        if (!l.Contains("Created")) l.Add("Created");
        if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
        if (!l.Contains("Modified")) l.Add("Modified");
        if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
        if (!l.Contains("AssignedUserTitle")) l.Add("AssignedUserTitle");
        if (!l.Contains("TaskTypeTitle")) l.Add("TaskTypeTitle");

        t = l.ToArray();
        return t;
      }
    }

    public override string NewFormTitle => "Add Task Template";

    /// <summary>
    /// Base new-form layout. AdjustNewFormItems rearranges these fields and removes MinutesTillDue
    /// in favour of the Days, Hours and Minutes pickers.
    /// </summary>
    public override List<LayoutFieldConfiguration> NewFormFields 
    {
      get
      {
        return new List<LayoutFieldConfiguration>{
                                                  FieldConfiguration.Auto(nameof(Title)),
                                                  FieldConfiguration.Auto(nameof(AssignedUserID)),
                                                  FieldConfiguration.Auto(nameof(Description)),
                                                  FieldConfiguration.Auto(nameof(PriorityLevel)),
                                                  FieldConfiguration.Auto(nameof(IsPrivate)),
                                                  FieldConfiguration.Auto(nameof(MinutesTillDue)),
                                                  FieldConfiguration.Auto(nameof(TaskTypeID)),
                                                  FieldConfiguration.Auto(nameof(EstimatedMinutes)),
                                                  FieldConfiguration.Auto(nameof(Active)),
                                                  FieldConfiguration.Auto(nameof(NotifyAssignedUser))
        };
      }
    }

    /// <summary>
    /// The key is sent with the new form even though it is not shown, so NewSave has the generated
    /// TaskTemplateID to save under.
    /// </summary>
    public override string[] NewFormAdditionalDataFields => new[] {nameof(TaskTemplateID)};

    #endregion
  }
}
