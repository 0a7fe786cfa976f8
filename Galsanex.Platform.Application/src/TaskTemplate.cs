/*
 * Defines a persisted task template (title, assignee, type, priority and minutes until due), its
 * CRUD logic, an extended Full view, a picklist and a cascading-delete rule. Templates are linked
 * by trigger records, each naming a triggered template and a follow-up template. GetTriggerTasks
 * walks those links to build unsaved follow-up tasks and moves their due times onto the next work
 * day. The Perform...Operations methods then save those tasks when a task is created or completed.
 * Copy duplicates a template and its triggers, recursing into follow-up templates on a deep copy.
 * Query methods open their own data context through NewDataContext and dispose it before
 * returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    [GenerateOrder("TaskTemplateID", "Title", "Description", "AssignedUserID", "TaskTypeID", "PriorityLevel", "MinutesTillDue", "IsPrivate", "Active")]
    [TaskTemplate.CascadingDelete]
    public partial class TaskTemplate : GalsanexPlatformObject<TaskTemplate, Data.tw_TaskTemplate>, IFilterable
    {
        /// <summary>
        /// Primary key; a new record gets a fresh Guid, and Copy also assigns a new one so the
        /// duplicate never shares this key.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Task Template"), Sortable, DataField, DoNotEncode, TaskTemplate.TaskTemplatePickList]
        public Guid TaskTemplateID { get; set; }

        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, StringLength(100), NewValue(""), Searchable] 
        public string Title { get; set; }

        /// <summary>
        /// Optional; when null, GetTriggerTasks falls back to the assignee of the task that fired
        /// the trigger.
        /// </summary>
        [PicklistField(PicklistName = typeof(AdminUsersPickList), Mode = PicklistMode.FinderValueOnly), ForeignKey(typeof(User), "UserName", "AssignedUserTitle", "Assigned User"), NiceName("Assigned User"), Sortable, DataField, DoNotEncode] 
        public Guid? AssignedUserID { get; set; }

        [NiceName("Description"), Sortable, DataField, DoNotEncode, StringLength(1000), NewValue(""), Searchable, IsTextArea] 
        public string Description { get; set; }

        /// <summary>
        /// Defaults to zero on a new record; no range is enforced here.
        /// </summary>
        [IsRequired, NiceName("Priority Level"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Zero)] 
        public int PriorityLevel { get; set; }
        
        [NiceName("Is Private"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes","No"), NewValue(false)] 
        public bool IsPrivate { get; set; }

        /// <summary>
        /// Total offset in minutes from task creation to due time. Full splits it into Days, Hours
        /// and Minutes, and UpdateWithSplitTime rebuilds it from those parts.
        /// </summary>
        [NiceName("Minutes Till Due"), Sortable, DataField, DoNotEncode] 
        public int? MinutesTillDue { get; set; }

        [PicklistField(PicklistName = typeof(TaskType.TaskTypePickList), Mode = PicklistMode.FinderValueOnly), ForeignKey(typeof(TaskType), "Title" , "TaskTypeTitle", "TaskType"), NiceName("Task Type"), Sortable, DataField, DoNotEncode, NewValue(NewValue.SpecialValue.Null)] 
        public Guid? TaskTypeID { get; set; }

        [NiceName("Estimated Minutes"), Sortable, DataField, DoNotEncode] 
        public int? EstimatedMinutes { get; set; }

        /// <summary>
        /// The display strings hold markup, so this value renders as styled HTML in lists.
        /// </summary>
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>"), NewValue(true)]
        public bool Active { get; set; }

        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled,DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeShort), NewValue(NewValue.SpecialValue.Today)] 
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled] 
        public Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Today), DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeShort)] 
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled] 
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Nullable although a new record defaults to true, so rows saved without a value read back
        /// as null.
        /// </summary>
        [NiceName("Notify Assigned User"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No"), NewValue(true)]
        public bool? NotifyAssignedUser { get; set; }

        public TaskTemplate() {}
        /// <summary>
        /// Wraps a row read from the data layer; used when query results are turned into entity
        /// objects.
        /// </summary>
        public TaskTemplate(Data.tw_TaskTemplate obj) : base(obj) {}

        public override System.Data.Linq.DataContext GetDataContext()
        {
            // DataContext.CommandTimeout is in seconds, so 36000 allows a single command to run
            // for ten hours.
            return new PlatformDataContext(GetConnectionString()) {CommandTimeout = 36000};
        }
        /// <summary>
        /// Builds a brand-new context on every read, so each caller must dispose what it gets, as
        /// the using blocks below do.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new TaskTemplate().GetDataContext() as PlatformDataContext; } }
        
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // The one Guid is passed as FilterID, whether the caller holds a filter id or a
            // filter-condition id.
            var modifier = new QueryModifier { FilterID = FilterIDOrFilterConditionID };
            using (var ctx = NewDataContext)
            {
                // search_query builds the base query and Apply adds the filter from the modifier;
                // Count then runs in the database while the context is still open.
                var query = TaskTemplate.App.search_query(ctx, modifier)
                             .Apply(ctx, modifier);

                return query.Count();
            }
        }

        public override int GetSystemClassId()
        {
            // Always throws, so any code that asks this type for its system class id fails at run
            // time.
            throw new Exception("The type TaskTemplate does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                // A fixed string, the name this type is checked under for security.
                return "TaskTemplate";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<TaskTemplate, Data.tw_TaskTemplate, Full, Guid, App>
        {
            /// <summary>
            /// The task templates placed in the phases of the lead workflow configuration set for
            /// this program and super term; null when none is set.
            /// </summary>
            public static List<TaskTemplate> GetAllForLeadProgramAndSuperTerm(Guid ProgramID, Guid SuperTermID, bool IsReenrollment)
            {
                // Returns null rather than an empty list when no lead enrollment configuration
                // matches the program, super term and re-enrollment flag.
                var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(SuperTermID, ProgramID, IsReenrollment);
                if (config == null) return null;
                using (var ctx = NewDataContext)
                {
                    // A template placed in several phases of the same configuration is joined once
                    // per phase; Distinct removes those repeats in SQL before the rows are wrapped
                    // as TaskTemplate objects.
                    return (from j in ctx.tw_LeadWorkflowConfigurationJoinLeadPhases
                            join t in ctx.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates on j.LeadWorkflowConfigurationJoinLeadPhaseID equals t.LeadWorkflowConfigurationJoinLeadPhaseID
                            join tt in ctx.tw_TaskTemplates on t.TaskTemplateID equals tt.TaskTemplateID
                            where j.LeadWorkflowConfigurationID == config.LeadWorkflowConfigurationID
                            select tt).Distinct().ToList().Select(x => new TaskTemplate(x)).ToList();
                }
            }

            /// <summary>
            /// Every member is a string, so values arrive already formatted for display.
            /// </summary>
            public class Finder
            {
                public string ID { get; set; }
                public string TaskTitle { get; set; }
                public string Description { get; set; }
                public string UserName { get; set; }
                public string DaysTilDue { get; set; }
                public string PriorityLevel { get; set; }
                public string TaskType { get; set; }
                public string TriggeredBy { get; set; }
                public string TriggerOptional { get; set; }
                public string OrderInWorkflow { get; set; }
                public string WorkflowConfig { get; set; }
                public string Phase { get; set; }
                public string NotifyAssignedUser { get; set; }
            }

            /// <summary>
            /// Lists templates not yet joined to the given task group. The task-group picklist uses
            /// this so that it offers only templates that can still be added.
            /// </summary>
            public static PagedResult<Full> GetNotInTaskGroup(Guid TaskGroupID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // The join table stays an unexecuted query, so the NOT IN test below becomes a
                    // subquery inside the single SQL statement.
                    var table = TaskGroupJoinTaskTemplate.App.table(ctx);
                    return
                        TaskTemplate.App.search_query(ctx, modifier)
                                   .Where(a => !table.Where(b => b.TaskGroupID == TaskGroupID)
                                                       .Select(b => b.TaskTemplateID)
                                                       .Contains(a.TaskTemplateID))
                                   .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The workflow's task templates, each with the state of the parent's task made from
            /// it (the newest one): IsClosed, due, completed and cancelled dates. A template with
            /// no task for the parent is open.
            /// </summary>
            public static PagedResult<TaskTemplateForWorkflow> GetListForWorkflow(Guid WorkflowID, Guid ParentID, QueryModifier modifier = null)
            {
                // Rows are gathered in memory because each one combines a template with a
                // separately queried task.
                var rows = new System.Collections.Generic.List<TaskTemplateForWorkflow>();
                using (var ctx = NewDataContext)
                {
                    // Still a deferred query; it becomes a subquery of the template query on the
                    // next line.
                    var ids = WorkflowJoinTaskTemplate.App.table(ctx).Where(b => b.WorkflowID == WorkflowID).Select(b => b.TaskTemplateID);
                    foreach (var t in ctx.tw_TaskTemplates.Where(a => ids.Contains(a.TaskTemplateID)).ToList())
                    {
                        var row = new TaskTemplateForWorkflow();
                        row.CopyProperties(new TaskTemplate(t));
                        // One extra query per template. With several tasks from the same template
                        // under one parent, the newest by Created wins.
                        var task = ctx.tw_Tasks.Where(x => x.ParentID == ParentID && x.CreatedFromTaskTemplateID == t.TaskTemplateID).OrderByDescending(x => x.Created).FirstOrDefault();
                        // With no such task, the row keeps only the copied template values and its
                        // task fields stay unset.
                        if (task != null)
                        {
                            row.TaskID = task.TaskID;
                            row.IsClosed = task.IsClosed;
                            row.DueDate = task.DueDateTime;
                            row.CompletedDateTime = task.CompletedDateTime;
                            row.CancelledDateTime = task.CancelledDateTime;
                            row.ParentID = task.ParentID;
                            row.ParentSystemClassID = task.ParentSystemClassID;
                        }
                        rows.Add(row);
                    }
                }
                // Paging and sorting run in memory over the built list, so no data context is
                // passed to Apply.
                return rows.AsQueryable().Apply(null, modifier);
            }

            /// <summary>
            /// Same exclusion pattern as GetNotInTaskGroup, but against workflow joins; the
            /// picklist uses it when given a WorkflowID.
            /// </summary>
            public static PagedResult<Full> GetNotInWorkflow(Guid WorkflowID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = WorkflowJoinTaskTemplate.App.table(ctx);
                    return
                        TaskTemplate.App.search_query(ctx, modifier)
                                   .Where(a => !table.Where(b => b.WorkflowID == WorkflowID)
                                                       .Select(b => b.TaskTemplateID)
                                                       .Contains(a.TaskTemplateID))
                                   .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Lists templates not yet attached to the given lead workflow configuration phase,
            /// using the same subquery exclusion.
            /// </summary>
            public static PagedResult<Full> GetNotInLeadWorkflowConfigurationJoinLeadPhase(Guid LeadWorkflowConfigurationJoinLeadPhaseID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.table(ctx);
                    return
                        TaskTemplate.App.search_query(ctx, modifier)
                                   .Where(a => !table.Where(b => b.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID)
                                                       .Select(b => b.TaskTemplateID)
                                                       .Contains(a.TaskTemplateID))
                                   .Apply(ctx, modifier);
                }
            }

            public static PagedResult<Full> GetByTaskTypeID(Guid TaskTypeID, QueryModifier modifier = null)
            {
				
				// A caller-supplied modifier is changed in place, so the column filter added below
				// stays on it after the call.
				modifier = modifier ?? new QueryModifier();
                // The filter is given as strings: the column name, the Guid type name and the id
                // text. Search turns them back into a typed condition.
                modifier.AddColumnFilter(new ColumnFilter("TaskTypeID", typeof(Guid).ToString(), TaskTypeID.ToString()));
                // Search applies the filter together with any paging and sorting already on the
                // modifier.
                return Search(modifier);
            }

            public static TaskTemplate NewWithTaskTypeID(Guid TaskTypeID)
            {
                // Creates an unsaved template with TaskTypeID preset from the parameter
                // dictionary; it is not stored until Update is called.
                var obj = New(new ParameterDictionary()
                    .AddTo("TaskTypeID", TaskTypeID));
            
                return obj;
            }
            /// <summary>
            /// Same pattern as GetByTaskTypeID, filtering on AssignedUserID instead.
            /// </summary>
            public static PagedResult<Full> GetByAssignedUserID(Guid AssignedUserID, QueryModifier modifier = null)
            {
				
				modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AssignedUserID", typeof(Guid).ToString(), AssignedUserID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates an unsaved template with AssignedUserID preset; nothing is stored here.
            /// </summary>
            public static TaskTemplate NewWithAssignedUserID(Guid AssignedUserID)
            {
                var obj = New(new ParameterDictionary()
                    .AddTo("AssignedUserID", AssignedUserID));
            
                return obj;
            }

            public static List<Task> GetTasksFor(Guid TaskTemplateID, Guid ParentID)
            {
                using (var ctx = NewDataContext)
                {
                    // Returns every task made from the template under the given parent, with no
                    // ordering and no open/closed filter.
                    var query = (from t in ctx.tw_Tasks
                                 where t.ParentID == ParentID && t.CreatedFromTaskTemplateID == TaskTemplateID
                                 select new Task(t));
                    return query.ToList();
                }
            }

            public static TaskTemplate ApplyAdditionalNewValues(TaskTemplate tasktemplate)
            {
                // Replaces any assignee already on the object with the signed-in user's id, so a
                // new template starts as assigned to its creator.
                tasktemplate.AssignedUserID = PermissionHelper.CurrentUserID;
                return tasktemplate;
            }
            
            public static ValidationResultCollection PerformCompletedTaskOperations(Task completed_task, List<Guid> optional_include_tasks)
            {
                // The null check runs first and throws, so a null completed_task never reaches the
                // template lookup.
                ValidateParameter.EnsureObjectIsNotNull<TaskTemplate>(completed_task, "completed_task", "PerformCompletedTaskOperations", throw_error: true);

                // Starts as success; each save result is added onto it, so one failed save marks
                // the whole collection as failed.
                var ret = ValidationResultCollection.Success;
                
                // A task not made from a template has no triggers to follow, so success is
                // returned unchanged.
                if (completed_task.CreatedFromTaskTemplateID.HasValue)
                {
                    // If the template has since been deleted, Get yields null and nothing is
                    // triggered.
                    var tempTemplate = Get(completed_task.CreatedFromTaskTemplateID.Value);
                    if (tempTemplate != null)
                    {
                        //get tasks to trigger based upon the completed task's template
                        var tasks_to_trigger = GetTriggerTasks(tempTemplate.TaskTemplateID, true, completed_task, optional_include_tasks);

                        //gather list of tasks already triggered by completed task
                        var tasks_already_triggered = Task.App.GetTasksAlreadyTriggerBy(completed_task);

                        //convert them to list of task templates
                        var template_list = new List<Guid>();
                        // A null result from GetTasksAlreadyTriggerBy is treated as an empty list.
                        foreach (var t in tasks_already_triggered ?? new List<Task.Full>())
                        {
                            if(t.CreatedFromTaskTemplateID.HasValue)
                            {
                                template_list.Add(t.CreatedFromTaskTemplateID.Value);
                            }
                        }

                        // GetTriggerTasks returns null, not an empty list, when no trigger fires.
                        if (tasks_to_trigger != null)
                        {
                            // Only on-completion triggers were asked for (completed true). Of the
                            // tasks built, those marked inactive are skipped.
                            foreach (var task in tasks_to_trigger.Where(x => x.Active == true))
                            {
                                //only create task for template not in list of already triggered and the task template is not already triggered
                                if (!template_list.Contains(task.CreatedFromTaskTemplateID.Value))
                                {
                                    // A follow-up whose template already produced a task triggered
                                    // by this completed task is not saved again. Example: if the
                                    // task for template B exists, completing A a second time
                                    // creates nothing for B.
                                    var result = Task.App.Update(task);
                                    // Failures are collected rather than stopping the loop, so
                                    // later follow-ups are still tried.
                                    ret = ret + result;
                                }
                            }
                        }
                    }
                }
                return ret;
            }

            public static ValidationResultCollection DeepCopy(Guid TaskTemplateID, string Find, string Replace)
            {
                // A deep copy also duplicates every follow-up template reached through the
                // triggers, recursively.
                return Copy(TaskTemplateID, Find, Replace, true);
            }

            /// <summary>
            /// Looks only at triggers that fire on creation (completed false) and saves their
            /// follow-up tasks. Success is returned when the task has no template.
            /// </summary>
            public static ValidationResultCollection PerformOnCreatedTaskOperations(Task new_task)
            {
                // Throws on a null task before any lookup is made.
                ValidateParameter.EnsureObjectIsNotNull<TaskTemplate>(new_task, "new_task", "PerformOnCreatedTaskOperations", throw_error: true);

                var ret = ValidationResultCollection.Success;
                if (new_task.CreatedFromTaskTemplateID.HasValue)
                {
                    var tempTemplate = Get(new_task.CreatedFromTaskTemplateID.Value);
                    if (tempTemplate != null)
                    { 
                        // Passing null for the optional list makes GetTriggerTasks include
                        // optional triggers as well. The ?? guards the null that is returned when
                        // nothing fires.
                        foreach (var task in GetTriggerTasks(tempTemplate.TaskTemplateID, false, new_task, null) ?? new List<Task>())
                            ret = ret + Task.App.Update(task);
                    }
                }

                return ret;
            }

            public static List<TaskTrigger.Full> GetTriggers(Guid TaskTemplateID)
            {

                // Triggers whose triggered template is this one, that is the links leading from
                // this template to its follow-ups. A null modifier leaves paging to the defaults
                // of that method.
                var templates = TaskTrigger.App.GetByTriggeredTaskTemplateID(TaskTemplateID, null);
                return templates.PagedData;

            }


            /// <summary>
            /// Roots of trigger chains: templates that no trigger names as its follow-up, ordered
            /// by title.
            /// </summary>
            /// <summary>
            /// The follow-up templates that the given template triggers (its children in the
            /// template tree).
            /// </summary>
            public static PagedResult<Full> GetListByParentTemplate(Guid ParentTaskTemplateID, QueryModifier modifier = null)
            {
                // The follow-up ids stay a deferred query and become a subquery of the search, so
                // filtering, paging and sorting from the modifier still apply.
                using (var ctx = NewDataContext)
                {
                    var ids = ctx.tw_TaskTriggers.Where(tr => tr.TriggeredTaskTemplateID == ParentTaskTemplateID).Select(tr => tr.FollowupTaskTemplateID);
                    return search_query(ctx, modifier).Where(a => ids.Contains(a.TaskTemplateID)).Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// ActiveOnly false returns every root template, inactive ones included.
            /// </summary>
            public static List<TaskTemplate.Full> GetTopLevel(bool ActiveOnly)
            {
                using (var ctx = NewDataContext)
                {
                    // The correlated Count is translated into a NOT EXISTS style subquery. A
                    // template that appears as any trigger's follow-up is left out, whatever its
                    // own triggers.
                    var Templates = from tt in ctx.tw_TaskTemplates
                                    where ctx.tw_TaskTriggers.Where(tr => tt.TaskTemplateID == tr.FollowupTaskTemplateID).Count() == 0
                                    orderby tt.Title
                                    select new TaskTemplate.Full(tt)
                                    {
                                        Active = tt.Active
                                    };

                    // The active filter is added after the projection; it still runs in SQL
                    // because Active is set from the column in the initializer.
                    if (ActiveOnly == true)
                    {
                        Templates = Templates.Where(x => x.Active == true);
                    }

                    return Templates.ToList();
                }
            }

            /// <summary>
            /// Reports whether trigger_template_id already leads, directly or through a chain of
            /// triggers, to TaskTemplateID. Example: with A→B and B→C, HasCircularTriggers(C, A)
            /// finds B→C, then A→B, and returns true.
            /// </summary>
            public static bool HasCircularTriggers(Guid TaskTemplateID, Guid trigger_template_id)
            {
                using (var ctx = NewDataContext)
                {
                    // Every trigger row is loaded once, so the recursive walk below runs on the
                    // in-memory list with no further queries.
                    var trigger_cache = (from tt in ctx.tw_TaskTriggers
                                            select tt).ToList();

                    // The cached list is only read during the walk, so the context is used just
                    // for this one load.
                    return TemplateHasTriggerTemplateRecursive(TaskTemplateID, trigger_template_id, trigger_cache);


                }
            }

            /// <summary>
            /// Walks upward from a template to the templates that trigger it, depth first, and
            /// stops at the first match.
            /// </summary>
            private static bool TemplateHasTriggerTemplateRecursive(Guid task_template_id, Guid trigger_template_id, List<Data.tw_TaskTrigger> trigger_cache)
            {
                // Triggers in which the current template is the follow-up; each names the template
                // one step further up the chain.
                var trigger_templates = trigger_cache.Where(tt => tt.FollowupTaskTemplateID == task_template_id).ToList();
                foreach (var trigger in trigger_templates)
                {
                    // A direct match ends the search at once.
                    if (trigger.TriggeredTaskTemplateID == trigger_template_id)
                    {
                        return true;
                    }
                    // Otherwise the search climbs from the triggering template. A true result from
                    // any branch is passed straight back up.
                    if (TemplateHasTriggerTemplateRecursive(trigger.TriggeredTaskTemplateID, trigger_template_id, trigger_cache))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Despite the name, this lists the templates that name the given template as their
            /// follow-up, that is the templates that trigger it.
            /// </summary>
            public static PagedResult<TaskTemplate.Full> TemplatesTriggeredBy(Guid TaskTemplateID, QueryModifier modifier = null)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<TaskTemplate>(TaskTemplateID, "TaskTemplateID", "TemplatesTriggeredBy", throw_error: true);
                
                using (var ctx = NewDataContext)
                {
                    // The trigger row is kept in the anonymous type but only the template is used
                    // below.
                    var query = (from tt in ctx.tw_TaskTriggers
                                 join t in ctx.tw_TaskTemplates on tt.TriggeredTaskTemplateID equals t.TaskTemplateID
                                 where tt.FollowupTaskTemplateID == TaskTemplateID
                                 select new
                                 {
                                     tt,
                                     t
                                 });


                    // Distinct removes a template that points to this one through several
                    // triggers. Title is set again explicitly on top of the values copied from the
                    // row.
                    var result = (from a in query
                                 select new TaskTemplate.Full(a.t)
                                 {
                                     Title = a.t.Title
                                 }).Distinct();

                    // Apply runs paging and sorting from the modifier in SQL before the context is
                    // disposed.
                    return result.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The opposite direction from TemplatesTriggeredBy: lists the follow-up templates that
            /// this template's triggers create.
            /// </summary>
            public static PagedResult<TaskTemplate.Full> TemplatesTriggeredFor(Guid TaskTemplateID, QueryModifier modifier = null)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<TaskTemplate>(TaskTemplateID, "TaskTemplateID", "TemplatesTriggeredBy", throw_error: true);

                using (var ctx = NewDataContext)
                {
                    // Joins on the follow-up side and filters on the triggered side, the reverse
                    // of TemplatesTriggeredBy.
                    var query = (from tt in ctx.tw_TaskTriggers
                                 join t in ctx.tw_TaskTemplates on tt.FollowupTaskTemplateID equals t.TaskTemplateID
                                 where tt.TriggeredTaskTemplateID == TaskTemplateID
                                 select new
                                 {
                                     tt,
                                     t
                                 });


                    // Distinct keeps one row per follow-up template even when several triggers
                    // lead to it.
                    var result = (from a in query
                                  select new TaskTemplate.Full(a.t)
                                  {
                                      Title = a.t.Title
                                  }).Distinct();

                    return result.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Copies a template and its outgoing triggers inside one read-committed transaction.
            /// With DeepCopy, each follow-up template is copied first by a recursive call and the
            /// new trigger points at that copy.
            /// </summary>
            public static ValidationResultCollection Copy(Guid TaskTemplateID, string Find, string Replace, bool DeepCopy)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<TaskTemplate>(TaskTemplateID, "TaskTemplateID", "Copy", throw_error: true);

                // Get the Task Template being copied.
                var task_template = Get(TaskTemplateID);
                // A missing source template throws instead of returning a failed result; see the
                // else branch at the end.
                if (task_template != null)
                {
                    // Nothing is committed unless every save inside succeeds, because Complete is
                    // called only on success.
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        // New supplies default values, and CopyProperties then overwrites them
                        // with the source template's values.
                        var new_task_template = New();
                        // The primary key is also copied here, which is why it is replaced on the
                        // next statement.
                        new_task_template.CopyProperties(task_template);

                        //Set unique primary key.
                        new_task_template.TaskTemplateID = Guid.NewGuid();
                        
                        // With Find set, every occurrence in the title is replaced. Example: Find
                        // "Intake" and Replace "Review" turn "Intake Call" into "Review Call".
                        // Otherwise " - Copy" is appended, as in "Intake Call - Copy".
                        if (!string.IsNullOrEmpty(Find))
                        {
                            new_task_template.Title = (new_task_template.Title ?? "").Replace(Find, Replace);
                        }
                        else
                            new_task_template.Title = new_task_template.Title + " - Copy";

                        //Create copy.
                        var results = Update(new_task_template);
                        // Triggers are only copied after the new template has been saved, so they
                        // can refer to its key.
                        if (results.WasSuccessful)
                        {
                            //Grab the Triggers.
                            var triggers = TaskTrigger.App.GetByTriggeredTaskTemplateID(task_template.TaskTemplateID, null);
                            if (triggers != null)
                            {
                                foreach (var t in triggers.PagedData)
                                {
                                    TaskTemplate new_followup_task_template = null;

                                    //Copy the followup template if have one.
                                    if (DeepCopy && t.FollowupTaskTemplateID.HasValue)
                                    {
                                        // Nested call: it runs its own transaction scope within
                                        // this one, and on success its Data holds the new
                                        // follow-up template.
                                        var copy_result = Copy(t.FollowupTaskTemplateID.Value, Find, Replace, true);
                                        results += copy_result;
                                        // Checks the combined results, so an earlier failure also
                                        // stops the follow-up from being used.
                                        if(results.WasSuccessful)
                                        {
                                            new_followup_task_template = copy_result.Data as TaskTemplate;
                                        }
                                    }
                                    
                                    // Without a deep copy, the new trigger keeps pointing at the
                                    // original follow-up template.
                                    if (results.WasSuccessful)
                                    {
                                        //Copy Trigger and Set Templates.
                                        var new_trigger = TaskTrigger.App.NewWithTriggeredTaskTemplateID(new_task_template.TaskTemplateID);
                                        // Copies every trigger setting from the source, including
                                        // its key and template ids, which the next statements
                                        // override.
                                        new_trigger.CopyProperties(t);

                                        //Set unique primary key.
                                        new_trigger.TaskTriggerID = Guid.NewGuid();

                                        //Change the Triggered Task Template indirectly by setting triggered to the new task template
                                        new_trigger.TriggeredTaskTemplateID = new_task_template.TaskTemplateID;

                                        //Set Followup Template if we have one.
                                        if (new_followup_task_template != null)
                                            new_trigger.FollowupTaskTemplateID = new_followup_task_template.TaskTemplateID;

                                        //Create the new Trigger.
                                        results += TaskTrigger.App.Update(new_trigger);
                                    }

                                    //Break from loop.
                                    if (!results.WasSuccessful)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        // Any failure leaves the scope uncompleted, so the template and trigger
                        // copies made above are not committed.
                        if (results.WasSuccessful)
                        {
                            //Complete the transaction scope.
                            ts.Complete();

                            //Output the new object.
                            results.Data = new_task_template;
                        }

                        // On success, Data holds the new template; recursive deep-copy calls rely
                        // on this.
                        return results;
                    }
                }
                else
                    throw new Exception("The Task Template indicated for copy does not exist!");
            }

            /// <summary>
            /// Lets a form send Days, Hours and Minutes instead of a single minute count; all other
            /// changes pass straight through to Update.
            /// </summary>
            public static ValidationResultCollection UpdateWithSplitTime(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var days = Changes.GetValueOr<int?>("Days");
                var hours = Changes.GetValueOr<int?>("Hours");
                var mins = Changes.GetValueOr<int?>("Minutes");

                // If none of the three parts is sent, MinutesTillDue is left as it is in Changes.
                if (days != null || hours != null || mins != null)
                {
                    // Missing parts count as zero. Example: Days 1, Hours 2 and Minutes 30 give
                    // 1440 + 120 + 30 = 1590 minutes.
                    Changes["MinutesTillDue"] = (int) (new TimeSpan(days ?? 0, hours ?? 0, mins ?? 0, 0).TotalMinutes);
                }
                
                return Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Counts tasks created from the template, across all parents.
            /// </summary>
            public static int GetChildTaskCount(Task.App.TaskCompletenessEnum complete, Guid TaskTemplateID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<TaskTemplate>(TaskTemplateID, "TaskTemplateID", "GetChildTaskCount", throw_error: true);

                using (var ctx = NewDataContext)
                {
                    var query = from t in ctx.tw_Tasks
                                where t.CreatedFromTaskTemplateID == TaskTemplateID
                                select t;

                    // Any other enum value applies no IsClosed filter, so every task from the
                    // template is counted.
                    if (complete == Task.App.TaskCompletenessEnum.IncompleteOnly)
                        query = query.Where(a => a.IsClosed == false);
                    else if (complete == Task.App.TaskCompletenessEnum.CompleteOnly)
                        query = query.Where(a => a.IsClosed == true);

                    return query.Count();
                }
            }

            /// <summary>
            /// Builds the follow-up tasks for the triggers of a template but saves none; callers
            /// save them or let the user choose. Returns null when nothing qualifies.
            /// </summary>
            public static List<Task> GetTriggerTasks(Guid CreatedFromTaskTemplateID, bool? completed, Task related_task, List<Guid> optionals_to_include)
            {
                ValidateParameter.EnsureObjectIsNotNull<TaskTemplate>(related_task, "related_task", "GetTriggerTasks", throw_error: true);

                // Stays null unless at least one task is added, which is why callers guard with
                // ??.
                List<Task> ret = null;

                //Get Task Trigger for the indicated TT.
                var task_triggers =
                    GetTriggers(CreatedFromTaskTemplateID);

                // A null or empty trigger list falls straight through to the null return.
                if (task_triggers != null && task_triggers.Count > 0)
                {
                    foreach (var tt in task_triggers)
                    {
                        // A null completed accepts triggers of either kind; true or false picks
                        // on-completion or on-creation triggers. Triggers with no follow-up
                        // template are skipped.
                        if ((completed == null || tt.TriggerOnCompletion == completed) &&
                            tt.FollowupTaskTemplateID.HasValue)
                        {
                            // With no list, every trigger passes. With a list, non-optional
                            // triggers always pass, and optional ones pass only if their
                            // TaskTriggerID is in the list. An empty list therefore drops every
                            // optional trigger.
                            if (optionals_to_include == null || !(optionals_to_include != null && tt.IsOptional) ||
                                (tt.IsOptional && optionals_to_include.Contains(tt.TaskTriggerID)))
                            {
                                // The follow-up template is loaded again; if it has been deleted,
                                // the trigger is silently skipped.
                                var template = Get(tt.FollowupTaskTemplateID.Value);

                                if (template != null)
                                {
                                    // load the user id of the related task, or the assigned user id of the task template
                                    string assigned_user_id = null;
                                    // The template's own assignee wins. Otherwise the related
                                    // task's assignee is used unless it is the empty Guid. If
                                    // neither applies, null is passed and CreateFromTemplate
                                    // decides.
                                    if (template.AssignedUserID.HasValue)
                                    {
                                        assigned_user_id = template.AssignedUserID.Value.ToString();
                                    }
                                    else if (related_task != null && related_task.AssignedUserID != Guid.Empty)
                                    {
                                        assigned_user_id = related_task.AssignedUserID.ToString();
                                    }

                                    //Creates the Task object, but doesn't save it, so user can still have option to include or not.
                                    Task.Full task = null;
                                    // CreateFromTemplate builds the task under the same parent
                                    // record and parent class as the task that fired the trigger.
                                    try
                                    {
                                        task = Task.App.CreateFromTemplate(tt.FollowupTaskTemplateID.Value, null, assigned_user_id,
                                            related_task.ParentID, related_task.ParentSystemClassID);
                                        task.IsOptional = tt.IsOptional;
                                        task.Include = true;
                                        task.TaskTriggerID = tt.TaskTriggerID;
                                    }
                                    catch(TaskAlreadyExists e)
                                    {
                                        // When a matching task already exists, that task is
                                        // returned instead, without the optional, include and
                                        // trigger-id flags set just above.
                                        task = new Task.Full(e.ExistingTask);
                                    }

                                    //Normalize the due date to the client settings.
                                    var dueDate = ClientSettingsHelper.NormalizeToClientTimezone(task.DueDateTime);

                                    //make sure the task time is after school start and before school end
                                    task.DueDateTime = NormalizeToWorkDay(dueDate);


                                    // The list is created lazily so that null keeps meaning that
                                    // no task was built.
                                    if (ret == null)
                                        ret = new List<Task>();
                                    ret.Add(task);
                                }
                            }
                        }
                    }
                }

                // The tasks are unsaved, apart from any existing ones reused through
                // TaskAlreadyExists.
                return ret;
            }

            /// <summary>
            /// Moves a due time onto the next work day from SchoolDay and clamps its time of day to
            /// between 9:00 and 16:30.
            /// </summary>
            public static DateTime NormalizeToWorkDay(DateTime UtcTaskDueDateValue)
            {
                // If no work day is found, the value is returned unchanged.
                var workDay = SchoolDay.App.GetNextWorkDay(UtcTaskDueDateValue);
                if (workDay != null)
                {
                    // Only the calendar date of the work day is used; the time of day comes from
                    // the input value.
                    var workDayDate = Convert.ToDateTime(workDay.Date);
                    //make sure the task time is after school start and before school end
                    int hour = UtcTaskDueDateValue.Hour;
                    int min = UtcTaskDueDateValue.Minute;
                    
                    // Packs the time into one number to compare it against the bounds; 14:05
                    // becomes 1405.
                    var totalHourMin = (hour*100) + min;
                    // Example: 17:45 gives 1745, clamped to 1630; 07:10 gives 710, raised to 900
                    // by the next check.
                    if (totalHourMin > 1630) totalHourMin = 1630; //4:30pm
                    if (totalHourMin < 900) totalHourMin = 900; //9am

                    // Unpacks the clamped value again. Example: 1630 gives hour 16 and minute 30.
                    hour = Convert.ToInt16(totalHourMin / 100);
                    min = totalHourMin - (hour*100);


                    // Built with an unspecified DateTimeKind, so the conversion below treats it as
                    // a time in the given zone.
                    var taskDate = new DateTime(workDayDate.Year, workDayDate.Month, workDayDate.Day, hour, min, 0);

                    // The clamped local time is turned into UTC using the zone from
                    // Timezone.GetValue().
                    UtcTaskDueDateValue = TimeZoneInfo.ConvertTimeToUtc(taskDate, Timezone.GetValue());
                }

                // Either the converted work-day time or, when no work day was found, the original
                // argument.
                return UtcTaskDueDateValue;
            }

        }

        /// <summary>
        /// Has no members.
        /// </summary>
        public class SystemFilters
        {
            
        }

        /// <summary>
        /// Runs before a template is deleted. It blocks the delete when other records depend on the
        /// template, and removes or warns about link rows.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// With Confirmed false, only counts and warnings are gathered. With Confirmed true,
            /// link rows are deleted inside the transaction.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;

                var tt = to_delete as TaskTemplate;
                // Any object that is not a TaskTemplate passes with success and no checks.
                if (tt == null) return results;

                // Deletions made here only take effect if the scope is completed at the end, which
                // requires no blocking results.
                using (var ts = TransactionHelper.NewReadCommitted())
                { 
                    var WarningMsg = "";

                    // Inquiry Templates
                    var inqTemplates = InquiryTemplate.App.GetByDefaultTaskTemplateID(tt.TaskTemplateID, null);
                    // A template used as an inquiry template's default blocks the delete; it is
                    // never removed here.
                    if (inqTemplates != null && inqTemplates.TotalRecords > 0)
                        results = results + ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Inquiry Templates are using this Task Templates", inqTemplates.TotalRecords));

                    // Tasks
                    var templates = Task.App.GetByCreatedFromTaskTemplateID(tt.TaskTemplateID, null);
                    // Tasks made from the template also block the delete; they are neither
                    // reassigned nor removed.
                    if (templates != null && templates.TotalRecords > 0)
                        results = results + ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Tasks are using this Task Templates", templates.TotalRecords));

                    // TaskGroupJoinTaskTemplate
                    var fileCount = 0;
                    // Task-group links are removed rather than blocking the delete, but only once
                    // the user has confirmed.
                    var taskGroupJoinTaskTemplates = TaskGroupJoinTaskTemplate.App.GetByTaskTemplateID(tt.TaskTemplateID, null);
                    if (taskGroupJoinTaskTemplates != null && taskGroupJoinTaskTemplates.TotalRecords > 0)
                    {
                        // Confirmed deletes run even if a blocking result was already added above;
                        // the uncompleted scope then keeps them from taking effect.
                        if (Confirmed)
                        {
                            foreach (var t in taskGroupJoinTaskTemplates)
                                results = results + TaskGroupJoinTaskTemplate.App.Delete(t.TaskGroupJoinTaskTemplateID, true);
                        }
                        else
                        {
                            // TotalRecords is nullable; null counts as zero and adds no warning.
                            fileCount = taskGroupJoinTaskTemplates.TotalRecords ?? 0;
                            if (fileCount > 0)
                                WarningMsg = WarningMsg + $"<b>{fileCount}</b> Task Group Join Task Templates will also be deleted.<br/>";
                        }
                    }

                    // TaskTrigger
                    fileCount = 0;
                    // Triggers in which this template is the triggering side are removed with it
                    // once confirmed.
                    var taskTriggers = TaskTrigger.App.GetByTriggeredTaskTemplateID(tt.TaskTemplateID, null);
                    if (taskTriggers != null && taskTriggers.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var t in taskTriggers)
                                results = results + TaskTrigger.App.Delete(t.TaskTriggerID, true);
                        }
                        else
                        {
                            fileCount = taskTriggers.TotalRecords ?? 0;
                            if (fileCount > 0)
                                WarningMsg = WarningMsg + $"<b>{fileCount}</b> Task Triggers will also be deleted.<br/>";
                        }
                    }

                    // TaskTrigger FollowupTaskTemplateID
                    var taskTriggerFollowupTemplates = TaskTrigger.App.GetByFollowupTaskTemplateID(tt.TaskTemplateID, null);
                    // Triggers that use the template as their follow-up block the delete instead
                    // of being removed.
                    if (taskTriggerFollowupTemplates != null && taskTriggerFollowupTemplates.TotalRecords > 0)
                        results = results + ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Task Triggers are using this Task Template as Follow Up Task Template.", taskTriggerFollowupTemplates.TotalRecords));

                    // WorkflowJoinTaskTemplate
                    fileCount = 0;
                    // Workflow links follow the same confirm-then-delete pattern as task-group
                    // links.
                    var workflowJoinTaskTemplates = WorkflowJoinTaskTemplate.App.GetByTaskTemplateID(tt.TaskTemplateID, null);
                    if (workflowJoinTaskTemplates != null && workflowJoinTaskTemplates.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var t in workflowJoinTaskTemplates)
                                results = results + WorkflowJoinTaskTemplate.App.Delete(t.WorkflowJoinTaskTemplateID, true);
                        }
                        else
                        {
                            fileCount = workflowJoinTaskTemplates.TotalRecords ?? 0;
                            if (fileCount > 0)
                                WarningMsg = WarningMsg + $"<b>{fileCount}</b> Workflow Join Task Templates will also be deleted.<br/>";
                        }
                    }

                    // Results
                    if (!string.IsNullOrEmpty(WarningMsg) && results.WasSuccessful)
                        results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Soft, Message = "Are you sure you want to delete this record?<br/><br/>" + WarningMsg});

                    // The soft warning just added still counts as success, so an unconfirmed
                    // request commits, though it made no changes, and returns the confirmation
                    // prompt.
                    if (results.WasSuccessful) ts.Complete();
                    return results;
                }
            }
        }
        /// <summary>
        /// An extended, non-databound version of TaskTemplate. Allows extended properties and default vallues to be assigned.
        /// </summary>
        [XmlType("TaskTemplateFull", Namespace = "https://www.jalmevo.example/schemas/TaskTemplateFull")]
        public class Full : TaskTemplate, IExtend<TaskTemplate, Full>
        {
            /// <summary>
            /// Minutes in one day (24 × 60), used to split MinutesTillDue.
            /// </summary>
            private const int _minutes_in_1_day = 1440;
            /// <summary>
            /// Cached parts of MinutesTillDue. Once read or set they stay fixed, even if
            /// MinutesTillDue changes later.
            /// </summary>
            private int? _days = null;
            private int? _hours = null;
            private int? _minutes = null;
            public Full()
            {

            }
            /// <summary>
            /// ApplicationCommon.Apply fills this object's properties from the given object, such
            /// as a data row.
            /// </summary>
            public Full(object obj)
            {

                ApplicationCommon.Apply(this, obj);
            }
            /// <summary>
            /// Same filling, from an array of values.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Filled from the TaskType Title that the foreign key on TaskTypeID names.
            /// </summary>
            [DataField, NiceName("Task Type")]
            public string TaskTypeTitle { get; set; }

            [DataField, NiceName("Assigned User")]
            public string AssignedUserTitle { get; set; }

            /// <summary>
            /// Whole days in MinutesTillDue. Example: 1590 minutes gives 1 day. Returns null when
            /// MinutesTillDue is null, while Hours and Minutes return 0.
            /// </summary>
            public int? Days 
            {
                get
                {
                    // Computed on the first read only; a value set earlier through the setter is
                    // returned as it is.
                    if (_days == null && MinutesTillDue != null)
                    {
                        _days = MinutesTillDue.Value/_minutes_in_1_day;
                    }
                    return _days;
                }
                set
                {
                    _days = value;
                }
            }

            /// <summary>
            /// Hours left after whole days. Example: 1590 − 1 × 1440 = 150 minutes, so 2 hours.
            /// </summary>
            public int? Hours
            {
                get
                {
                    // Uses the Days getter, so a Days value set by hand changes the hours worked
                    // out here.
                    if (_hours == null)
                    {
                        if (MinutesTillDue != null)
                        {
                            //remove days from minutes, then calculate how many minutes left are hours
                            var remainingMins = (MinutesTillDue.Value - (Days ?? 0)*_minutes_in_1_day);
                            _hours = remainingMins / 60;
                        }
                        else _hours = 0;
                    }
                    return _hours;
                }
                set
                {
                    _hours = value;
                }
            }

            /// <summary>
            /// Minutes left after days and hours. Example: 150 − 2 × 60 = 30 minutes for 1590.
            /// </summary>
            public int? Minutes
            {
                get
                {
                    if (_minutes == null)
                    {
                        // Depends on both Days and Hours, so hand-set values for either feed into
                        // this result.
                        if (MinutesTillDue != null)
                        {
                            //remove days and then hours, then left are minutes
                            var remainingMins = (MinutesTillDue.Value - (Days ?? 0)*_minutes_in_1_day);
                            remainingMins = remainingMins - ((Hours ?? 0)*60);
                            _minutes = remainingMins;
                        }
                        else _minutes = 0;
                    }
                    return _minutes;
                }
                set
                {
                    _minutes = value;
                }
            }

            /// <summary>
            /// Not filled here; callers set it, for example from GetChildTaskCount.
            /// </summary>
            public int ChildTaskCount { get; set; }
        }

        /// <summary>
        /// Supplies title and id pairs for template pick lists, excluding templates already in a
        /// given task group or workflow when the key asks for it.
        /// </summary>
        public class TaskTemplatePickList : PickList
        {
            /// <summary>
            /// Key is expected to be a ParameterDictionary; any other key, or null, leads to an
            /// unfiltered search.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var ret = new List<PickListItem>();

                // Sorts by Title when no other sort is given.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> templates = null;

                var success = true;
                // The success flag here means no filtered list has been chosen yet. TaskGroupID is
                // checked first, so a key holding both ids uses only the task-group filter.
                var overrideKey = key as ParameterDictionary ?? new ParameterDictionary();
                if (overrideKey != null)
                {
                    if (success)
                    {
                        // A missing value reads as Guid.Empty, which skips this filter.
                        var TaskGroupID = overrideKey.GetValueOr<Guid>("TaskGroupID");
                        if (TaskGroupID != Guid.Empty)
                        {
                            templates = App.GetNotInTaskGroup(TaskGroupID, modifier);
                            success = false;
                        }
                    }
                    if (success)
                    {
                        // Checked only when no task-group id was given.
                        var WorkflowID = overrideKey.GetValueOr<Guid>("WorkflowID");
                        if (WorkflowID != Guid.Empty)
                        {
                            templates = App.GetNotInWorkflow(WorkflowID, modifier);
                            success = false;
                        }
                    }
                }
               
               
                // Falls back to listing every template, sorted by title.
                if (success) templates = App.Search(modifier);

                // An empty result yields a single placeholder item with a null value instead of an
                // empty list.
                if (templates == null || templates.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                // The list is built from the full result, so the item value is the template id as
                // text.
                foreach (var template in templates)
                {
                    ret.Add(new PickListItem(template.Title.ToString(), template.TaskTemplateID.ToString()));
                }

                return ret;
            }

            /// <summary>
            /// The setter ignores any value, so this always reports TaskTemplate.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(TaskTemplate);
                }
                set
                {

                }
            }
            /// <summary>
            /// The finder shown with this picklist is TaskTemplateView.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(TaskTemplateView);
                }
            }
        }
    }
}
