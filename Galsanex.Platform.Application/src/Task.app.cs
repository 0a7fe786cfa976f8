/*
 * Maps rows of the tw_Task table onto an editable Task record and adds two views of it: Task.Full,
 * which carries lookup titles and trigger data, and Task.Composite, which pairs a target task with
 * a join task. All querying and workflow logic lives in the nested static App class, and every
 * query there opens its own PlatformDataContext and shapes results through search_query and
 * QueryModifier.Apply. Tasks are built from templates, with a duplicate check on template, user
 * and parent, and are closed either by completion or by cancellation. Completing a task can e-mail
 * the users assigned to tasks that its template triggers. Multi-step writes run inside
 * read-committed transaction scopes, and each scope is completed only when every step reports
 * success.
 */
using System;
using System.Transactions;
using System.Web.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// JoinTrait links the tw_Task table with TasksTrait, and GenerateOrder fixes the order of the
    /// editor fields. Task.CascadingDelete names the nested class further down, whose
    /// OnBeforeDelete deals with TaskJoin rows before a task is removed.
    /// </summary>
    [Galsanex.Common.Lib.Application.JoinTrait(typeof(tw_Task), typeof(TasksTrait))]
    [Galsanex.Common.Admin.Views.GenerateOrder(new string[] { "TaskID", "ParentID", "ParentSystemClassID", "Title", "Description", "AssignedUserID", "CreatedFromTaskTemplateID", "TaskTypeID", "PriorityLevel", "MinutesTillDue", "DueDateTime", "UseDefaultAlarm", "IsPrivate", "IsClosed", "ClosedBy", "CompletedDateTime", "CancelledDateTime", "Active" })]
    [Task.CascadingDelete]
    public class Task : GalsanexPlatformObject<Task, tw_Task>, IFilterable, IUserAware<Task.Full>
    {
        // Primary key of the record. It gets a fresh Guid on new records and is hidden and
        // disabled in the editor. CopyTo, AddTo and NewComposite assign it explicitly instead of
        // relying on that default.
        [Galsanex.Common.Lib.Application.PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Task")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Hidden]
        [Galsanex.Common.Admin.Views.Disabled]
        public Guid TaskID { get; set; }

        // Only meaningful together with ParentSystemClassID: the pair identifies the owning record
        // and the kind of record it is. CreateFromTemplate, GetTasksCreateFromTemplate and
        // GetParentEditor all resolve the parent through this pair.
        [Galsanex.Common.Admin.Views.NiceName("Item Title")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? ParentID { get; set; }

        // Class id of the parent record, chosen from the SystemClass pick list. CreateFromTemplate
        // compares it against the Lead class id to decide whether to fill ParentTitle from the
        // lead's name.
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.DropDown)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [Galsanex.Common.Admin.Views.NiceName("Item Type")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public int? ParentSystemClassID { get; set; }

        // Required, at most 100 characters, and searchable. Template-built tasks copy the template
        // title. The pick list shows it as the item text, and the notification e-mail HTML-encodes
        // it.
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Lib.Application.NewValue("")]
        public string Title { get; set; }

        // Up to 1000 characters. GetPossibleTriggeredList replaces it in memory, without saving,
        // with a notice for tasks that are already closed.
        [Galsanex.Common.Admin.Views.NiceName("Description")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.StringLength(1000)]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Lib.Application.NewValue("")]
        [Galsanex.Common.Admin.Views.IsTextArea]
        public string Description { get; set; }

        // The assignee controls which rows a user sees. It is used by ApplyUserAwareExpression, by
        // the ByOwner filter in Search, by GetOpenForCurrentUser and by the duplicate check in
        // GetAlreadyCreatedFrom. It also picks who receives trigger notifications.
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(User.UserPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Finder)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(User), "UserName", "AssignedUserTitle", "Assigned User")]
        [Galsanex.Common.Admin.Views.NiceName("Assigned User")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? AssignedUserID { get; set; }

        // Set when a task is built from a template. When it is null,
        // GetPossibleTriggeredOnComplete returns null and GetTasksAlreadyTriggerBy returns an
        // empty list.
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Finder)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(TaskTemplate), "Title", "CreatedFromTaskTemplateTitle", "CreatedFromTaskTemplate")]
        [Galsanex.Common.Admin.Views.NiceName("Created From Task Template")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? CreatedFromTaskTemplateID { get; set; }

        // For template-built tasks this is copied from the template.
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.GetDefaultFromForeignKey)]
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(TaskType.TaskTypePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Finder)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(TaskType), "Title", "TaskTypeTitle", "TaskType")]
        [Galsanex.Common.Admin.Views.NiceName("Task Type")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? TaskTypeID { get; set; }

        // Required. Template-built tasks store it in UTC, because CreateFromTemplate derives it
        // from DateTime.UtcNow. Search converts its client-local day and week bounds back with
        // NormalizeFromClientTimezone before comparing against this value.
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Due Date Time")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAndTime)]
        [Galsanex.Common.Lib.Application.ManagedDateTime]
        public DateTime DueDateTime { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Priority Level")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Zero)]
        public int PriorityLevel { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Is Private")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(false)]
        public bool IsPrivate { get; set; }

        // CreateFromTemplate does not copy this onto the task. It uses the template's own
        // MinutesTillDue to compute DueDateTime instead.
        [Galsanex.Common.Admin.Views.NiceName("Minutes Till Due")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Zero)]
        public int MinutesTillDue { get; set; }

        // True for both completed and cancelled tasks. CompletedDateTime and CancelledDateTime
        // tell the two apart. Reactivate resets this flag to false.
        [Galsanex.Common.Admin.Views.NiceName("Is Closed")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Yes</span>", "<span class='tw-inactive'>No</span>", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(false)]
        public bool IsClosed { get; set; }

        // The user who closed the task. MarkComplete sets it to the completing user and Cancel
        // sets it to the current user.
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(User.UserPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Finder)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(User), "UserName", "ClosedByTitle", "Closed By")]
        [Galsanex.Common.Admin.Views.NiceName("Closed By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public Guid? ClosedBy { get; set; }

        // Set to UTC now by MarkComplete and cleared by Cancel and Reactivate. In Update(Guid,
        // ParameterDictionary), a change from null to a value forces IsClosed and runs the
        // template's completed-task operations.
        [Galsanex.Common.Admin.Views.NiceName("Completed")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAndTime)]
        [Galsanex.Common.Lib.Application.ManagedDateTime]
        public DateTime? CompletedDateTime { get; set; }

        // Set by Cancel. A change from null to a value in Update(Guid, ParameterDictionary) forces
        // IsClosed, but it does not run the completed-task operations.
        [Galsanex.Common.Admin.Views.NiceName("Cancelled")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateAndTime)]
        [Galsanex.Common.Lib.Application.ManagedDateTime]
        public DateTime? CancelledDateTime { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Estimated Minutes")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public int? EstimatedMinutes { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Total Minutes")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        public int? TotalMinutes { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Active")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [Galsanex.Common.Lib.Application.NewValue(true)]
        public bool Active { get; set; }

        // Created and Modified are required and start at the current time. Both, along with the
        // CreatedBy and ModifiedBy ids, are disabled in the editor. The code here only copies
        // these audit fields and never sets them.
        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.FullDateTime)]
        public DateTime Created { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        public Guid? CreatedBy { get; set; }

        [Galsanex.Common.Lib.Application.IsRequired]
        [Galsanex.Common.Admin.Views.NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        [Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.FullDateTime)]
        public DateTime Modified { get; set; }

        [Galsanex.Common.Admin.Views.NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Disabled]
        public Guid? ModifiedBy { get; set; }

        public Task() { }
        // Wraps an existing tw_Task row through the base class constructor.
        public Task(tw_Task obj) : base(obj) { }

        // DataContext.CommandTimeout is measured in seconds, so 36000 gives each command up to ten
        // hours.
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        // Each read of this property builds a new context, so every caller owns the instance it
        // gets and disposes it with a using block, as all the App methods do.
        protected static PlatformDataContext NewDataContext
        {
            get { return new Task().GetDataContext() as PlatformDataContext; }
        }

        // Restricts user-aware queries to tasks assigned to the current user. When no user is
        // logged in, the query is returned unchanged, so every task stays visible.
        IQueryable<Task.Full> IUserAware<Task.Full>.ApplyUserAwareExpression(DataContext Context, IQueryable<Task.Full> Query)
        {
            Guid? userid = PermissionHelper.CurrentUserID;
            if (userid == null) return Query;
            return Query.Where(x => x.AssignedUserID == userid);
        }

        public override Type GetEditorViewType()
        {
            return typeof(TaskView);
        }

        // Counts rows for a saved filter. The filter id goes into QueryModifier.FilterID, and the
        // search query is filtered by Apply and then counted while the context is still open.
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                IQueryable<Task.Full> query = App.search_query(ctx, modifier);
                return query.Apply(ctx, modifier).Count();
            }
        }

        // Constant class id for tasks. MarkComplete passes it to the notification e-mail along
        // with the completed task's id.
        public override int GetSystemClassId()
        {
            return 70;
        }

        public override string SecurableName
        {
            get { return "Task"; }
        }

        // Static query and workflow operations for tasks. Unqualified calls to Search, Update and
        // Get inside this class resolve to the overloads declared here whenever the signature
        // matches.
        public class App : GalsanexCrudApplicationLogic<Task, tw_Task, Task.Full, Guid, Task.App>
        {
            /// <summary>
            /// Selects which template-built tasks GetTasksCreateFromTemplate returns. All adds no
            /// IsClosed filter.
            /// </summary>
            public enum TaskCompletenessEnum
            {
                All,
                IncompleteOnly,
                CompleteOnly,
            }

            /// <summary>
            /// Returns tasks that have no TaskJoin row for the given ParentID. The TaskJoin lookup
            /// is written as a subquery in the same context, so the whole exclusion is evaluated as
            /// a single query before paging.
            /// </summary>
            public static PagedResult<Task.Full> GetNotInParent(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = Task.NewDataContext)
                {
                    var joins = TaskJoin.App.table(ctx);
                    IQueryable<Task.Full> query = search_query(ctx, modifier)
                        .Where(a => !joins.Where(b => b.ParentID == ParentID).Select(b => b.TaskID).Contains(a.TaskID));
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The GetBy methods below share one pattern. They create a modifier when none is
            /// passed, add an equality column filter with the value's type name and string form,
            /// and run the owner and due-date aware Search of this class. The caller's modifier is
            /// changed in place.
            /// </summary>
            public static PagedResult<Task.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// The NewWith methods below create a new task through New with a single preset field,
            /// passed as a ParameterDictionary entry keyed by the property name.
            /// </summary>
            public static Task NewWithParentSystemClassID(int ParentSystemClassID)
            {
                Task task = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return task;
            }

            public static PagedResult<Task.Full> GetByTaskTypeID(Guid TaskTypeID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TaskTypeID", "System.Guid", TaskTypeID.ToString()));
                return Search(modifier);
            }

            public static Task NewWithTaskTypeID(Guid TaskTypeID)
            {
                Task task = New(new ParameterDictionary().AddTo("TaskTypeID", TaskTypeID));
                return task;
            }

            public static PagedResult<Task.Full> GetByAssignedUserID(Guid AssignedUserID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AssignedUserID", "System.Guid", AssignedUserID.ToString()));
                return Search(modifier);
            }

            public static Task NewWithAssignedUserID(Guid AssignedUserID)
            {
                Task task = New(new ParameterDictionary().AddTo("AssignedUserID", AssignedUserID));
                return task;
            }

            public static PagedResult<Task.Full> GetByClosedBy(Guid ClosedBy, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ClosedBy", "System.Guid", ClosedBy.ToString()));
                return Search(modifier);
            }

            public static Task NewWithClosedBy(Guid ClosedBy)
            {
                Task task = New(new ParameterDictionary().AddTo("ClosedBy", ClosedBy));
                return task;
            }

            public static PagedResult<Task.Full> GetByCreatedFromTaskTemplateID(Guid CreatedFromTaskTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CreatedFromTaskTemplateID", "System.Guid", CreatedFromTaskTemplateID.ToString()));
                return Search(modifier);
            }

            public static Task NewWithCreatedFromTaskTemplateID(Guid CreatedFromTaskTemplateID)
            {
                Task task = New(new ParameterDictionary().AddTo("CreatedFromTaskTemplateID", CreatedFromTaskTemplateID));
                return task;
            }

            /// <summary>
            /// Creates a default task and then overwrites its parent pair. NewComposite and AddTo
            /// rely on this to build join tasks.
            /// </summary>
            public static Task New(Guid ParentID, int ParentSystemClassID)
            {
                Task task = New();
                task.ParentID = ParentID;
                task.ParentSystemClassID = ParentSystemClassID;
                return task;
            }

            public static PagedResult<Task.Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Adds a task under a parent only when none of the tasks returned for that ParentID
            /// has the same TaskID. For example, calling it twice with the same ids saves once and
            /// then returns Success. Otherwise a new task with the given TaskID and parent pair is
            /// saved through Update.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid TaskID, Guid ParentID, int ParentSystemClassID)
            {
                bool alreadyThere = false;
                var existing = GetByParentID(ParentID, null);
                if (existing != null && existing.TotalRecords > 0)
                {
                    foreach (var each in existing)
                    {
                        if (each.TaskID == TaskID)
                        {
                            alreadyThere = true;
                            break;
                        }
                    }
                }

                if (alreadyThere) return ValidationResultCollection.Success;

                Task task = New(ParentID, ParentSystemClassID);
                task.TaskID = TaskID;
                return Update(task);
            }

            /// <summary>
            /// Deletes every task under a parent and stops at the first delete that fails. Because
            /// Complete is called only when all deletes succeed, a failure leaves the scope
            /// incomplete and the work enlisted in it is rolled back when it is disposed.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;
                    var tasks = GetByParentID(ParentID, null);
                    if (tasks != null)
                    {
                        foreach (var each in tasks)
                        {
                            var deleted = Delete(each, true);
                            result += deleted;
                            if (!deleted.WasSuccessful) break;
                        }
                    }

                    if (result.WasSuccessful) ts.Complete();
                    return result;
                }
            }

            /// <summary>
            /// Saves the target first and saves the join only if that succeeded. Both writes share
            /// one scope, which is completed only when both succeed.
            /// </summary>
            public static ValidationResultCollection Update(Task.Composite comp)
            {
                var result = ValidationResultCollection.Success;
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    result += Update(comp.Target);
                    if (result.WasSuccessful) result += Update(comp.Join);
                    if (result.WasSuccessful) ts.Complete();
                }
                return result;
            }

            /// <summary>
            /// Hides the base Search and adds two pseudo column filters, ByOwner and ByDueDate,
            /// read from the modifier by property name. The first value of each is used. The
            /// current user is read before the context opens so the owner filters can compare
            /// against it.
            /// </summary>
            public static new PagedResult<Task.Full> Search(QueryModifier modifier = null)
            {
                Guid? userid = PermissionHelper.CurrentUserID;

                using (var ctx = Task.NewDataContext)
                {
                    string byOwner = "";
                    string byDueDate = "";
                    // Both filter values stay empty unless the modifier has column filters. In
                    // that case the owner and due-date blocks below are skipped entirely.
                    if(modifier != null && modifier.ColumnFilters != null && modifier.ColumnFilters.Count > 0)
                    {
                        byOwner = modifier.ColumnFilters.Where(x => x.PropertyName == "ByOwner").Select(x => x.Value).FirstOrDefault();
                        byDueDate = modifier.ColumnFilters.Where(x => x.PropertyName == "ByDueDate").Select(x => x.Value).FirstOrDefault();
                    }

                    IQueryable<Task.Full> query = search_query(ctx, modifier);
                    
                    if(!string.IsNullOrEmpty(byOwner))
                    {
                        // Mine keeps tasks assigned to the current user, private or not.
                        if(byOwner == "Mine")
                        {
                            query = query.Where(x => x.AssignedUserID == userid);
                        }
                        else if(byOwner == "Other Users")
                        {
                            // Other Users keeps tasks that are not assigned to the current user
                            // and are not private.
                            query = query.Where(x => x.AssignedUserID != userid && x.IsPrivate == false);
                        }
                        else
                        {
                            // Any other non-empty ByOwner value keeps the user's own tasks plus
                            // every task that is not private.
                            query = query.Where(x => x.AssignedUserID == userid || x.IsPrivate == false);
                        }
                    }

                    if(!string.IsNullOrEmpty(byDueDate))
                    {
                        DateTime? start_due = null, end_due = null;
                        // Bounds are built in the client's local time and then converted back, so
                        // "today" follows the client's calendar rather than UTC.
                        DateTime now = ClientSettingsHelper.ClientNow();

                        if(byDueDate == "Due Today")
                        {
                            DateTime s = now.MakeStartDate();
                            DateTime e = now.MakeEndDate();
                            start_due = ClientSettingsHelper.NormalizeFromClientTimezone(s);
                            end_due = ClientSettingsHelper.NormalizeFromClientTimezone(e);
                        }
                        else if(byDueDate == "Due This Week")
                        {
                            // The week starts on Monday. On a Wednesday, for example, DayOfWeek is
                            // 3, so the date moves back 3 minus 1, which is 2 days, to Monday. The
                            // end is that start plus seven days, and because the range below uses
                            // <=, a task due exactly at that moment also matches.
                            DateTime s = now.AddDays(-(int)now.DayOfWeek + 1).MakeStartDate();
                            DateTime e = s.AddDays(7);
                            start_due = ClientSettingsHelper.NormalizeFromClientTimezone(s);
                            end_due = ClientSettingsHelper.NormalizeFromClientTimezone(e);
                        }
                        else if(byDueDate == "Due Next Week")
                        {
                            // The same Monday start shifted seven days forward, with the same
                            // seven-day length.
                            DateTime s = now.AddDays(-(int)now.DayOfWeek + 1).AddDays(7).MakeStartDate();
                            DateTime e = s.AddDays(7);
                            start_due = ClientSettingsHelper.NormalizeFromClientTimezone(s);
                            end_due = ClientSettingsHelper.NormalizeFromClientTimezone(e);
                        }
                        else if(byDueDate == "Overdue")
                        {
                            // Overdue keeps open tasks whose due time is before the client's
                            // current moment converted back to stored time. It sets no range, so
                            // the range block below does not run for it.
                            DateTime s = ClientSettingsHelper.NormalizeFromClientTimezone(now);
                            query = query.Where(x => x.IsClosed == false && x.DueDateTime < s);
                        }
                        else
                        {
                            // fallthrough, give me everything.
                        }

                        // Applied only when a day or week option set both bounds. An unknown
                        // ByDueDate value adds no filter.
                        if(start_due != null && end_due != null)
                        {
                            query = query.Where(x => x.DueDateTime >= start_due && x.DueDateTime <= end_due);
                        }
                    }
                    // Paging and sorting are applied while the context is still open.
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Returns every task under a parent as an unpaged list. ToList runs inside the using
            /// block so the query executes before the context is disposed.
            /// </summary>
            public static List<Task.Full> GetAllForParent(Guid ParentID)
            {
                using (var ctx = Task.NewDataContext)
                {
                    return search_query(ctx, null).Where(x => x.ParentID == ParentID).ToList();
                }
            }

            /// <summary>
            /// Copies each task of one parent to another parent as a new record. Results are
            /// accumulated and the loop carries on past failures. An empty or missing source list
            /// returns Success.
            /// </summary>
            public static ValidationResultCollection CopyTo(Guid FromParentID, Guid ToParentID, int ToParentSystemClassID)
            {
                ValidationResultCollection toReturn = ValidationResultCollection.Success;

                List<Task.Full> tasksFrom = GetAllForParent(FromParentID);

                if (tasksFrom != null && tasksFrom.Count > 0)
                {
                    foreach (var task in tasksFrom)
                    {
                        var newTask = New();
                        newTask.CopyProperties(task);
                        // A fresh id makes the copy a new row. Because no record exists under that
                        // id yet, the Update overload of this class finds no before state and
                        // skips its close and completion logic.
                        newTask.TaskID = Guid.NewGuid();
                        newTask.ParentID = ToParentID;
                        newTask.ParentSystemClassID = ToParentSystemClassID;

                        var parms = new ParameterDictionary(newTask.AsDictionary());
                        // ExplicitModifiables is passed along with every copied property to the
                        // base Update through the Update overload of this class.
                        parms["ExplicitModifiables"] = true;

                        toReturn += Update(newTask.TaskID, parms);
                    }
                }

                return toReturn;
            }

            /// <summary>
            /// Returns null for a null or empty id list. Open tasks get the templates their
            /// completion could trigger. Closed tasks get their Description replaced in memory with
            /// a notice, and this change is not saved here.
            /// </summary>
            public static List<Task.Full> GetPossibleTriggeredList(List<Guid> task_ids)
            {
                if(task_ids == null || task_ids.Count == 0) return null;

                using(var ctx = Task.NewDataContext)
                {
                    var tasks = ctx.tw_Tasks.Where(t => task_ids.Contains(t.TaskID)).Select(t => new Task.Full(t)).ToList();
                    foreach(var t in tasks)
                    {
                        if (!t.IsClosed)
                            t.TriggerTasks = GetPossibleTriggeredOnComplete(t.TaskID);
                        else
                            t.Description = "<b>This task is already complete!</b>";
                    }
                    return tasks;
                }
            }

            /// <summary>
            /// Throws on null. Reopens the task by clearing IsClosed and CompletedDateTime and
            /// saves it. CancelledDateTime and ClosedBy are left as they are.
            /// </summary>
            public static ValidationResultCollection Reactivate(Task task)
            {
                if (task == null) throw new Exception("Cannot reactivate a NULL task!");

                task.IsClosed = false;
                task.CompletedDateTime = null;

                return Update(task);
            }

            /// <summary>
            /// Returns the existing task when TaskID resolves. Otherwise it creates and saves one
            /// from the template, reusing TaskID as the new id when one was given. It returns null
            /// when neither id is usable.
            /// </summary>
            public static Task GetOrCreate(Guid? TaskID, Guid? TaskTemplateID, Guid? ParentID, int? ParentSystemClassID) {
                if(TaskID != null)
                {
                    var task = GetFull(TaskID.Value);
                    if (task != null) return task;
                }

                if(TaskTemplateID != null)
                {
                    // When no user is logged in, the nullable CurrentUserID converts to an empty
                    // string. CreateFromTemplate then falls back to the template's assignee.
                    Task task = CreateAndSaveFromTemplateReturnTask(TaskTemplateID.Value, TaskID, PermissionHelper.CurrentUserID.ToString(), ParentID, ParentSystemClassID);
                    return task;
                }

                return null;
            }

            /// <summary>
            /// Gets a list of TaskTemplates that could potentially be created should a
            /// task get closed.
            /// </summary>
            /// <param name="TaskID"></param>
            /// <returns></returns>
            public static List<Task> GetPossibleTriggeredOnComplete(Guid TaskID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Task>(TaskID, "TaskID", "GetPossibleTriggeredOnComplete", true);

                // A missing task throws, while a task without a template returns null.
                var task = Get(TaskID);
                if(task == null) throw new Exception("The task no longer exists so I cannot get its triggered tasks.");
                if(task.CreatedFromTaskTemplateID == null) return null; // if there isn't a template, there aren't triggered tasks.

                var templ = TaskTemplate.App.Get(task.CreatedFromTaskTemplateID.Value);
                if (templ == null) throw new Exception("The task template used to create this task does not exist! (" + task.Title + ")");

                var list = TaskTemplate.App.GetTriggerTasks(templ.TaskTemplateID, true, task, null);
                return list;
            }

            /// <summary>
            /// Builds a task from a template, saves it, and runs the template's on-created
            /// operations only when the save succeeded. Any TaskAlreadyExists thrown inside the try
            /// is turned into Success, so repeated requests for the same template, user and parent
            /// do not fail.
            /// </summary>
            public static ValidationResultCollection CreateAndSaveFromTemplate(Guid TaskTemplateID, Guid? TaskID, string ProviderUserKey, Guid? ParentID, int? ParentSystemClassID)
            {
                try
                {
                    var f = CreateFromTemplate(TaskTemplateID, TaskID, ProviderUserKey, ParentID, ParentSystemClassID);
                    var ret = Update(f);
                    if (ret.WasSuccessful) ret += TaskTemplate.App.PerformOnCreatedTaskOperations(f);
                    return ret;
                }
                catch (TaskAlreadyExists)
                {
                    return ValidationResultCollection.Success;
                }
            }

            public static Task CreateAndSaveFromTemplateReturnTask(Guid TaskTemplateID, Guid? TaskID, string ProviderUserKey, Guid? ParentID, int? ParentSystemClassID)
            {
                // The id is fixed before saving so the new task can be read back by the same id
                // afterwards.
                var workingID = Guid.NewGuid();
                if(TaskID != null) workingID = TaskID.Value;

                var valResult = CreateAndSaveFromTemplate(TaskTemplateID, workingID, ProviderUserKey, ParentID, ParentSystemClassID);
                if (valResult.WasSuccessful) {
                    return GetFull(workingID);
                }
                
                return null;
            }

            /// <summary>
            /// Throws when the task does not exist. Marks it closed with CancelledDateTime set to
            /// UTC now, clears CompletedDateTime and records the current user as ClosedBy, which is
            /// null when no one is logged in.
            /// </summary>
            public static ValidationResultCollection Cancel(Guid TaskID)
            {
                var t = GetFull(TaskID);
                if (t == null) throw new Exception("The task indicated in Cancel does not exist.  It cannot be cancelled.");

                t.IsClosed = true;
                t.CompletedDateTime = null;
                t.CancelledDateTime = DateTime.UtcNow;
                var me = PermissionHelper.CurrentUserID;
                t.ClosedBy = me;

                return Update(t);
            }


            /// <summary>
            /// Returns the first task made from the template for this assignee and parent, or null.
            /// CreateFromTemplate uses it as its duplicate check.
            /// </summary>
            public static Task.Full GetAlreadyCreatedFrom(Guid TaskTemplateID, Guid UserID, Guid ParentID)
            {
                using(var ctx = Task.NewDataContext)
                {
                    var ret = search_query(ctx, null).Where(x=>
                        x.CreatedFromTaskTemplateID == TaskTemplateID
                        && x.AssignedUserID == UserID
                        && x.ParentID == ParentID
                        ).FirstOrDefault();

                    return ret;
                }
            }

            /// <summary>
            /// Same as CreateFromTemplate, but the due time is shifted by NormalizeToWorkDay. The
            /// task is returned unsaved.
            /// </summary>
            public static Task.Full CreateFromTemplateWithNormalizedDueDate(Guid TaskTemplateID, Guid? TaskID, string ProviderUserKey, Guid? ParentID, int? ParentSystemClassID)
            {
                var t = CreateFromTemplate(TaskTemplateID, TaskID, ProviderUserKey, ParentID, ParentSystemClassID);
                if(t != null)
                {
                    t.DueDateTime = TaskTemplate.App.NormalizeToWorkDay(t.DueDateTime);
                }
                
                return t;
            }

            /// <summary>
            /// Builds an unsaved Task.Full from a template. It throws when the template is missing,
            /// and throws TaskAlreadyExists when the same template, assignee and parent already
            /// have a task. Callers save the result themselves.
            /// </summary>
            public static Task.Full CreateFromTemplate(Guid TaskTemplateID, Guid? TaskID, string ProviderUserKey, Guid? ParentID, int? ParentSystemClassID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Task>(TaskTemplateID, "TaskTemplateID", "CreateFromTemplate", true);

                var tmpl = TaskTemplate.App.Get(TaskTemplateID);
                if (tmpl == null) throw new Exception("The template used to create this task does not exist!");

                //are we using the user related to the template or
                // are we using the user created with?
                Guid? assignedto = tmpl.AssignedUserID == null
                                        ? (!string.IsNullOrEmpty(ProviderUserKey)
                                            ? (Guid?)new Guid(ProviderUserKey)
                                            : tmpl.AssignedUserID)
                                         : tmpl.AssignedUserID;
                // The template's assignee wins. Otherwise a non-empty ProviderUserKey is parsed as
                // a Guid and throws a FormatException if it is not one. With neither, the task is
                // unassigned.
                Guid newid = TaskID != null ? TaskID.Value : Guid.NewGuid();

                // AssignedUserTitle below comes from this lookup of ProviderUserKey. When no user
                // is found it reads "no one".
                var user = PermissionHelper.GetCachedUser(ProviderUserKey);

                // The duplicate check needs both a parent and an assignee. Unassigned or
                // parentless tasks are never rejected as duplicates.
                if(ParentID != null && assignedto != null)
                {
                    //check to make sure we haven't already created this task.
                    var alreadyGot = GetAlreadyCreatedFrom(TaskTemplateID, assignedto.Value, ParentID.Value);
                    if (alreadyGot != null) throw new TaskAlreadyExists(alreadyGot);
                }

                // build new task.
                DateTime dtIn = DateTime.UtcNow;
                // A null template MinutesTillDue counts as 0. With 90 minutes at 14:00 UTC, for
                // example, the task is due at 15:30 UTC.
                DateTime dueTimestamp = dtIn.AddMinutes(tmpl.MinutesTillDue.GetValueOrDefault());
                DateTime dqd = TimeZoneInfo.ConvertTimeFromUtc(dueTimestamp, Timezone.GetValue());
                int localTime = DateTimeHelper.ExtractTime(dqd);

                string toname = "";

                // Only Lead parents get a ParentTitle, built from the lead's first and last name.
                // Other parents keep an empty title.
                if(ParentSystemClassID != null && ParentID != null && ParentSystemClassID.Value == new Lead().GetSystemClassId())
                {
                    var todoparent = Lead.App.Get(ParentID.Value);
                    if (todoparent != null)
                    {
                        toname = String.Format("{0} {1}", todoparent.Firstname, todoparent.Lastname);
                    }
                }
                
                // Every new task starts active, open and public, with both completion and
                // cancellation dates cleared. The remaining values are copied from the template.
                Task.Full f = new Task.Full(){
                    TaskID = newid,
                    CreatedFromTaskTemplateID = TaskTemplateID,
                    Active = true,
                    IsClosed = false,
                    CancelledDateTime = null,
                    CompletedDateTime = null,
                    Title = tmpl.Title,
                    Description = tmpl.Description,
                    PriorityLevel = tmpl.PriorityLevel,
                    TaskTypeID = tmpl.TaskTypeID,
                    DueDateTime = dtIn.AddMinutes(tmpl.MinutesTillDue.GetValueOrDefault()),
                    IsPrivate = false,
                    AssignedUserID = assignedto,
                    AssignedUserTitle = user == null ? "no one" : user.UserName,
                    ParentID = ParentID,
                    ParentSystemClassID = ParentSystemClassID,
                    ParentSystemClassTitle = ParentSystemClassID == null ? null : SystemClass.App.GetNiceName(ParentSystemClassID.Value),
                    ParentTitle = toname
                };


                return f;
            }

            /// <summary>
            /// Returns failure results instead of throwing when the user is not logged in or the
            /// task is unknown. A task that is already closed returns Success unchanged. Otherwise
            /// MarkComplete runs with the current user's id as the completer.
            /// </summary>
            public static ValidationResultCollection MarkCompleteAuto(Guid TaskID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Task>(TaskID, "TaskID", "MarkCompleteAuto", true);
                var id = PermissionHelper.CurrentUserID;
                if (id == null) return ValidationResultCollection.CreateException("You must be logged-in to use MarkCompleteAuto.");
                var task = GetFull(TaskID);
                if (task == null) return ValidationResultCollection.CreateException("The TaskID provided did not return a known Task.");
                if(task.IsClosed) return ValidationResultCollection.Success;
                else return MarkComplete(task, id.ToString(), null);
            }
            /// <summary>
            /// Closes an open task as completed and then notifies the assignees of tasks triggered
            /// through its template. A task that is already closed returns Success immediately,
            /// without notifying anyone.
            /// </summary>
            public static ValidationResultCollection MarkComplete(Task task, string ProviderUserKey, List<Guid> optional_tasks_to_include)
            {
                var result = ValidationResultCollection.Success;
                if (task.IsClosed) return result;

                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    Guid? to_whom = null;
                    // An empty key means the current user completed the task. Any other key must
                    // parse as a Guid.
                    if (string.IsNullOrEmpty(ProviderUserKey))
                    {
                        to_whom = PermissionHelper.CurrentUserID;
                    }
                    else
                    {
                        to_whom = new Guid(ProviderUserKey);
                    }

                    // The completer must be known, so a missing user or Guid.Empty throws before
                    // any field changes.
                    if (to_whom == null || (to_whom != null && to_whom.Value == Guid.Empty)) throw new Exception("The user key provided to MarkComplete is invalid.  In order to mark a task complete, I must know who completed the task.");

                    task.IsClosed = true;
                    task.CompletedDateTime = DateTime.UtcNow;
                    task.ClosedBy = to_whom;

                    // An exception from Update becomes a failure entry, and the scope is then
                    // disposed without Complete, so the write is rolled back.
                    try
                    {
                        result = Update(task);
                        if (result.WasSuccessful) ts.Complete();
                    }
                    catch (Exception ex)
                    {
                        result.AddResult(ValidationResult.Exception(ex.Message));
                    }
                }

                //check if any Trigger...
                List<Task.Full> others = GetTasksAlreadyTriggerBy(task); 
                
                // The trigger check runs after the scope has been disposed. A null list is treated
                // as empty.
                foreach (var t in others ?? new List<Task.Full>())
                {
                    // Only triggered tasks flagged with NotifyAssignedUser send mail. The
                    // recipient is the triggered task's assignee, resolved to a User, and the mail
                    // goes to the first e-mail address found for that user's person record.
                    if (t.NotifyAssignedUser.GetValueOrDefault())
                    {
                        //notify
                        var returnUser = t.AssignedUserID;

                        //get the task template we were triggered by
                        TaskTemplate tt = null;
                        if(t.CreatedFromTaskTemplateID != null)
                            tt = TaskTemplate.App.Get(t.CreatedFromTaskTemplateID.Value);

                        //figure out who will be notified.
                        User notifiedUser = returnUser == null ? null : User.App.Get(returnUser.Value);

                        if (notifiedUser != null)
                        {
                            //get the users email address
                            EmailAddress.Full emailAddress = EmailAddress.App.GetByParentID(notifiedUser.PersonID, null).FirstOrDefault();

                            if (emailAddress != null)
                            {
                                StringBuilder messageBody = new StringBuilder();
                                
                                // User names and task titles are HTML-encoded because the body is
                                // assembled as HTML markup.
                                messageBody.Append(string.Format("Hello {0},<br/><br/>", System.Net.WebUtility.HtmlEncode(notifiedUser.UserName)));
                                messageBody.Append("A task has been completed and a triggered task is now assigned to you. Details below:<br/><br/>");
                                messageBody.Append(string.Format("Task Completed: {0}<br/>", System.Net.WebUtility.HtmlEncode(task.Title)));
                                messageBody.Append(string.Format("Task Triggered: {0}<br/>", System.Net.WebUtility.HtmlEncode(t.Title)));

                                // The e-mail is tied to the completed task's id and the Task class
                                // id, not to the triggered task.
                                Alert.App.SendEndUserNotificationEmail("A Task Assigned to you has Been Triggered", messageBody.ToString(), emailAddress.Email, task.TaskID, new Task().GetSystemClassId());
                            }
                        }
                    }
                }            
                
                return result;
            }

            /// <summary>
            /// returns any task that is triggered by the passed in task.
            /// </summary>
            /// <param name="task"></param>
            /// <returns></returns>
            public static List<Task.Full> GetTasksAlreadyTriggerBy(Task task) {
                // Looks up the templates triggered by this task's template, then returns the tasks
                // built from any of them under the same ParentID. It returns an empty list, never
                // null, when there is no template or no trigger.
                if (task.CreatedFromTaskTemplateID != null)
                {
                    //task templates are used to build tasks

                    var trigger_tasks = TaskTemplate.App.TemplatesTriggeredFor(task.CreatedFromTaskTemplateID.Value, null);
                    if(trigger_tasks != null && trigger_tasks.TotalRecords > 0) {

                        // The template ids are gathered into a local list so Contains can be
                        // translated into the SQL query.
                        List<Guid> trigger_ids = new List<Guid>();
                        foreach(var tri in trigger_tasks.PagedData){
                            trigger_ids.Add(tri.TaskTemplateID);
                        }

                        using(var ctx = Task.NewDataContext){
                            // The query reads raw tw_Task rows and wraps each one in Task.Full, so
                            // lookup titles such as AssignedUserTitle are not filled here.
                            var tass = ctx.tw_Tasks.Where(t=>t.CreatedFromTaskTemplateID != null && trigger_ids.Contains(t.CreatedFromTaskTemplateID.Value) &&
                                   t.ParentID == task.ParentID).Select(t=>new Task.Full(t)).ToList();
                            return tass;
                        }
                    }
                }

                return new List<Task.Full>();
            }

            /// <summary>
            /// Pages the tasks made from one template, filtered by completeness. It throws on an
            /// empty template id.
            /// </summary>
            public static PagedResult<Task.Full> GetTasksCreateFromTemplate(TaskCompletenessEnum status, Guid TaskTemplateID, QueryModifier modifier = null)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Task>(TaskTemplateID, "TemplateID", "GetTasksCreateFromTemplate", true);
                using(var ctx = Task.NewDataContext)
                {
                    var p = ctx.tw_Tasks.Where(t=>t.CreatedFromTaskTemplateID == TaskTemplateID);

                    if (status == TaskCompletenessEnum.CompleteOnly) p = p.Where(a=>a.IsClosed == true);
                    if (status == TaskCompletenessEnum.IncompleteOnly) p = p.Where(a=>a.IsClosed == false);

                    // Apply maps each row to Task.Full with a custom projection. For rows with a
                    // parent pair, this looks up the parent, and if the parent implements
                    // ITaskable its title is used as ParentTitle. That is one parent lookup per
                    // row returned.
                    return p.Apply<tw_Task, Task.Full>(ctx, modifier, ((tw_Task a) => {

                        var ret = new Task.Full(a);

                        //if we have a parent in place, generate the parent title.
                        if (ret.ParentID != null && ret.ParentSystemClassID != null)
                        {
                            var titleparent = SystemClass.App.GetParent(ret.ParentID.Value, ret.ParentSystemClassID.Value);

                            var titleatparent = titleparent as ITaskable;

                            if (titleatparent != null)
                            {
                                ret.ParentTitle = titleatparent.GetTitle();
                            }
                        }

                        return ret;
                    }));
                }
            }

            /// <summary>
            /// Maps a class id to the editor type for parents of that kind. It returns null for a
            /// null id, an unknown class, or a type that does not implement ITaskable.
            /// </summary>
            public static Type GetParentEditor(int? system_class_id)
            {
                if (system_class_id == null) return null;

                var aclassid = system_class_id.Value;
                var atype = SystemClass.App.GetType(aclassid);
                if (atype != null)
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // parent type. The instance is used only to read TaskParentEditorType.
                    var attin = Activator.CreateInstance(atype) as ITaskable;
                    if (attin != null) {
                        Type ret = attin.TaskParentEditorType;
                        if (ret == null) throw new Exception("A null TaskJoinEditorType was returned for the ITaskable " + atype.Name);
                        // IsSubclassOf is false for ViewConfiguration itself, so only derived view
                        // types pass. The other types throw.
                        if (!ret.IsSubclassOf(typeof(ViewConfiguration))) throw new Exception("The view type return by " + atype.Name + "s TaskParentEditorType is NOT a ViewConfiguration!");
                        return ret;
                    }
                }

                return null;
            }

            #region CompositeManager
            /// <summary>
            /// Pages the composite records of one parent while the context is open.
            /// </summary>
            public static PagedResult<Task.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {

                using (var ctx = Task.NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);

                    return query.Apply(ctx, modifier);
                }
            }
            /// <summary>
            /// Joins the search query with itself on TaskID and fills every field of the composite
            /// from the left side only. Both sides receive the same modifier. Target and Join stay
            /// unset in the projected records.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                var ret = search_query(ctx, modifier)
                            .Join(search_query(ctx, modifier), obj => obj.TaskID, t => t.TaskID, (obj, t) => new Task.Composite()
                            {
                                TaskID = obj.TaskID,
                                ParentID = obj.ParentID,
                                ParentSystemClassID = obj.ParentSystemClassID,
                                Title = obj.Title,
                                Description = obj.Description,
                                AssignedUserID = obj.AssignedUserID,
                                CreatedFromTaskTemplateID = obj.CreatedFromTaskTemplateID,
                                TaskTypeID = obj.TaskTypeID,
                                DueDateTime = obj.DueDateTime,
                                PriorityLevel = obj.PriorityLevel,
                                IsPrivate = obj.IsPrivate,
                                MinutesTillDue = obj.MinutesTillDue,
                                IsClosed = obj.IsClosed,
                                ClosedBy = obj.ClosedBy,
                                CompletedDateTime = obj.CompletedDateTime,
                                CancelledDateTime = obj.CancelledDateTime,
                                EstimatedMinutes = obj.EstimatedMinutes,
                                TotalMinutes = obj.TotalMinutes,
                                Active = obj.Active,
                                Created = obj.Created,
                                CreatedBy = obj.CreatedBy,
                                Modified = obj.Modified,
                                ModifiedBy = obj.ModifiedBy,

                                ParentSystemClassTitle = obj.ParentSystemClassTitle,
                                TaskTypeTitle = obj.TaskTypeTitle,
                                AssignedUserTitle = obj.AssignedUserTitle,
                                ClosedByTitle = obj.ClosedByTitle,
                                CreatedFromTaskTemplateTitle = obj.CreatedFromTaskTemplateTitle,
                                ParentTitle = obj.ParentTitle

                            });

                return ret;
            }

            /// <summary>
            /// Finds one composite by TaskID and ParentID through column filters. It returns null
            /// when nothing matches.
            /// </summary>
            public static Task.Composite Get(Guid TaskID, Guid ParentID)
            {
                QueryModifier modifier = new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                modifier.AddColumnFilter(new ColumnFilter("TaskID", "System.Guid", TaskID.ToString()));

                using (var ctx = Task.NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Select(s => s);

                    return query.Apply(ctx, modifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// The join task gets the parent pair, and its TaskID is overwritten with the target's,
            /// so both halves describe one task id.
            /// </summary>
            public static Task.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                Task target = New();

                Task join = New(ParentID, ParentSystemClassID);
                join.TaskID = target.TaskID;

                Task.Composite composite = new Task.Composite(target, join);

                return composite;
            }

            /// <summary>
            /// When an ExpandsTrait can be created on the target, the dictionary it expands from
            /// From is applied to the whole composite.
            /// </summary>
            public static Task.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var ret = NewComposite(ParentID, ParentSystemClassID);

                ExpandsTrait trait = TraitAttribute.CreateOn<ExpandsTrait, Task>(ret.Target);
                if (trait != null) ret.ApplyDictionary(trait.Expand(From));

                return ret;
            }

            /// <summary>
            /// Splits the composite into two Task copies and saves the target and then the join in
            /// one scope.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Task.Composite obj)
            {
                using(var ts = TransactionHelper.NewReadCommitted())
                {
                    Task target = new Task();
                    target.CopyProperties(obj);
                    Task join = new Task();
                    join.CopyProperties(obj);

                    var res = ValidationResultCollection.Success;

                    try
                    {
                        res += Update(target);
                    }
                    catch (FoundSimilar fs)
                    {
                        // When saving the target raises FoundSimilar, the join is pointed at the
                        // similar record's TaskID. The result is still successful at that point,
                        // so the join is saved against the existing record.
                        join.TaskID = fs.SimilarObject.GetValue<Guid>("TaskID");
                    }

                    // The join is saved only after a successful target save, and the scope is
                    // completed only when both succeed.
                    if (res.WasSuccessful) res += Update(join);
                    if (res.WasSuccessful) ts.Complete();

                    return res;
                }
            }
            #endregion

            /// <summary>
            /// Reconciling, so that changes to Task attributes are saved.  This
            /// allows us to post the task updates from the user in one fell swoop.
            /// </summary>
            /// <param name="PrimaryKeyID"></param>
            /// <param name="Changes"></param>
            /// <returns></returns>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {

                // Wraps the base update. When an update moves CancelledDateTime or
                // CompletedDateTime from null to a value, the task is also marked closed, template
                // completion work runs, and the workflow can be reconciled, all in one
                // transaction.
                using (var ts = TransactionHelper.NewReadCommitted())
                {

                    // A state read before the update is needed to detect the null-to-value change.
                    // For a new id it is null and the extra logic is skipped.
                    var beforeState = Get(PrimaryKeyID);
                    // The base class is named explicitly because an unqualified call to Update
                    // with these arguments would resolve to this method and call itself.
                    var ret = GalsanexCrudApplicationLogic<Task, tw_Task, Task.Full, Guid, Task.App>.Update(PrimaryKeyID, Changes);

                    if (beforeState != null && ret.WasSuccessful)
                    {
                        var afterState = Get(PrimaryKeyID);

                        // For example, a change that only sets CompletedDateTime on an open task
                        // passes this check, while editing the title of an already completed task
                        // does not.
                        if ((beforeState.CancelledDateTime == null && afterState.CancelledDateTime != null) ||
                            (beforeState.CompletedDateTime == null && afterState.CompletedDateTime != null)
                            )
                        {
                            ret += GalsanexCrudApplicationLogic<Task, tw_Task, Task.Full, Guid, Task.App>.Update(PrimaryKeyID, new ParameterDictionary().AddTo("IsClosed", true));
                            // The completed-task operations run only for completion. Cancellation
                            // only forces IsClosed.
                            if(afterState.CompletedDateTime != null) ret += TaskTemplate.App.PerformCompletedTaskOperations(afterState, null);

                            //if we have parent id values, we can reconcile anything regarding the workflow.
                            var parentid = Changes.GetValueOr<Guid?>("WorkflowID", null);
                            // Reconciling the workflow needs a WorkflowID in the changes plus a
                            // full parent pair on the saved task.
                            if (parentid != null && afterState.ParentID != null && afterState.ParentSystemClassID != null)
                                ret += Workflow.App.ReconcileStateBasedOnTaskTemplates(parentid.Value, afterState.ParentID.Value, afterState.ParentSystemClassID.Value);
                        }
                    }

                    if (ret.WasSuccessful) ts.Complete();

                    return ret;

                }
            }

            /// <summary>
            /// Returns null when no one is logged in. Otherwise it returns all open tasks assigned
            /// to the current user, shaped by the default paging.
            /// </summary>
            public static PagedResult<Task.Full> GetOpenForCurrentUser()
            {
                var userId = PermissionHelper.CurrentUserID;
                if (userId == null) return null;

                using (var e = Task.NewDataContext)
                {
                    var result = search_query(e, null).Where(t => !t.IsClosed && t.AssignedUserID == userId);
                    return result.Apply(e, null);
                }
            }

            /// <summary>
            /// Users are assigned tasks, this method brings back users who have assigned tasks.
            /// </summary>
            /// <returns></returns>
            public static List<PickListItem> GetUsersWithAssignedTasksList()
            {
                // Builds pick list items of user names for every distinct assignee that has a
                // membership user. Each value is the assignee's Guid as a string, and assignees
                // without a membership account are skipped.
                List<PickListItem> theList = new List<PickListItem>();
                using (PlatformDataContext ctx =  Task.NewDataContext)
                {
                    // GetAllUsers loads every membership user into memory. Each assignee is then
                    // matched against this list instead of being queried one at a time.
                    MembershipUserCollection allUsers = Membership.GetAllUsers();

                    List<MembershipUser> membershipUsers = new List<MembershipUser>();

                    foreach (var item in allUsers)
                    {
                        membershipUsers.Add(item as MembershipUser);
                    }

                    var query = membershipUsers.AsQueryable();
                    var joinQuery = from t in ctx.tw_Tasks
                                    where t.AssignedUserID != null
                                    select t.AssignedUserID;
                    // Distinct runs in SQL, so each assigned user is looked up once. The loop
                    // below executes the query while the context is still open.
                    joinQuery = joinQuery.Distinct();
                    foreach (var task in joinQuery)
                    {
                        // ProviderUserKey and the assignee id are compared as strings, which works
                        // for any key type the membership provider uses.
                        string targetTitle = (from user in membershipUsers
                                              where user.ProviderUserKey.ToString() == task.ToString()
                                              select user.UserName).FirstOrDefault();
                        if (!string.IsNullOrEmpty(targetTitle))
                            theList.Add(new PickListItem(targetTitle, task.ToString()));
                    }
                }
                return theList;
            }
        }

        public class SystemFilters
        {
        }

        // Pick list of tasks sorted by title. When the key carries a ParentID, it lists only tasks
        // not yet joined to that parent.
        public class TaskPickList : PickList
        {
            public override System.Collections.Generic.List<PickListItem> GetItems(object key)
            {
                var toreturn = new System.Collections.Generic.List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<Task.Full> p = null;

                var handled = false;
                // A key that is not a ParameterDictionary is replaced with an empty one, so dict
                // is never null here.
                var dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (dict != null)
                {
                    if (!handled)
                    {
                        // A missing ParentID falls back to the empty Guid, and then the plain
                        // Search below is used.
                        var par = dict.GetValueOr<Guid>("ParentID", default(Guid));
                        if (par != default(Guid))
                        {
                            p = App.GetNotInParent(par, modifier);
                            handled = true;
                        }
                    }
                }


                if (!handled) p = App.Search(modifier);
                if (p == null || p.TotalRecords == 0)
                {
                    // An empty result yields a single placeholder item whose value is null, not an
                    // empty list.
                    return new List<PickListItem>(){new PickListItem("None to display", null)};
                }
                else
                {
                    foreach (var q in p)
                    {
                        toreturn.Add(new PickListItem(q.Title.ToString(), q.TaskID.ToString()));
                    }
                    return toreturn;
                }
            }

            /// <summary>
            /// The setter discards any value, so the type is always Task.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Task); } set { ; } }

            public override Type FinderType { get { return typeof(TaskView); } }

        }

        /// <summary>
        /// When a task is deleted, the task joins related to it
        /// are deleted as well.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns Success for anything other than a Task. Without confirmation it only counts
            /// the TaskJoin rows and adds a YouSURE warning. With confirmation it deletes those
            /// rows and returns the combined result.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var parent = to_delete as Task;
                if (parent == null) return result;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string confirmMessageAdd = "";
                    int taskjoinTotal = 0;

                    var taskjoins = TaskJoin.App.GetByTaskID(parent.TaskID, null);
                    if (taskjoins != null && taskjoins.TotalRecords.GetValueOrDefault() > 0)
                    {
                        // A failed join delete makes the result unsuccessful, so the scope is not
                        // completed and the earlier deletes made under it are rolled back.
                        if (Confirmed)
                        {
                            //delete any task joins
                            foreach (var each in taskjoins)
                                result += TaskJoin.App.Delete(each.TaskJoinID, true);
                        }
                        else
                        {
                            // With 3 joins, for example, the warning text gains a line that reads
                            // 3, in bold, followed by "Task Joins will also be deleted.".
                            taskjoinTotal = taskjoins.TotalRecords.GetValueOrDefault();
                            if (taskjoinTotal > 0) confirmMessageAdd += String.Format("<b>{0}</b> Task Joins will also be deleted.<br/>", taskjoinTotal);
                        }
                    }

                    // The confirmation warning is added only when there is text to show and
                    // nothing has failed.
                    if (!string.IsNullOrEmpty(confirmMessageAdd) && result.WasSuccessful)
                        result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YouSURE, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmMessageAdd });

                    if (result.WasSuccessful) ts.Complete();
                    return result;
                }


            }
        }

        // Task extended with display titles for its foreign keys and with transient fields used by
        // the trigger and notification logic. Its constructors copy values from a row or from an
        // argument array through ApplicationCommon.Apply.
        [System.Xml.Serialization.XmlType("TaskFull", Namespace = "https://www.schemas.example/schemas/TaskFull")]
        public class Full : Task, IExtend<Task, Task.Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }
            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Task Type")]
            public string TaskTypeTitle { get; set; }
            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Assigned User")]
            public string AssignedUserTitle { get; set; }
            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Closed By")]
            public string ClosedByTitle { get; set; }
            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Created From Task Template")]
            public string CreatedFromTaskTemplateTitle { get; set; }

            /// <summary>
            /// Filled by CreateFromTemplate for Lead parents and by GetTasksCreateFromTemplate for
            /// ITaskable parents.
            /// </summary>
            [Galsanex.Common.Admin.Views.DataField]
            [Galsanex.Common.Admin.Views.NiceName("Parent")]
            public string ParentTitle { get; set; }

            public bool IsOptional { get; set; }

            public bool Include { get; set; }

            public Guid TaskTriggerID { get; set; }

            public TaskJoin TaskJoin { get; set; }

            /// <summary>
            /// Set by GetPossibleTriggeredList only for open tasks.
            /// </summary>
            public List<Task> TriggerTasks { get; set; }
            /// <summary>
            /// MarkComplete treats null as false and mails the assignee only when this is true.
            /// </summary>
            public bool? NotifyAssignedUser { get; set; }

            public string DueDateTimeString { get; set; }
        }


        // Task.Full paired with the two Task records it was built from. UpdateComposite saves the
        // target and join halves separately.
        [System.Xml.Serialization.XmlType("TaskComposite", Namespace = "https://www.schemas.example/schemas/TaskComposite")]
        public class Composite : Full, IComposite<Task, Task>
        {
            public Composite() : base() { }
            /// <summary>
            /// Field values are applied from both tasks, and the originals are then kept as Target
            /// and Join.
            /// </summary>
            public Composite(Task obj, Task join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = obj;
                this.Join = join;
            }

            /// <summary>
            /// Same as the Task overload, but the two tw_Task rows are wrapped into new Task
            /// objects.
            /// </summary>
            public Composite(tw_Task obj, tw_Task join)
            {
                ApplicationCommon.Apply(this, obj, join);
                this.Target = new Task(obj);
                this.Join = new Task(join);
            }

            public Task Target { get; set; }

            public Task Join { get; set; }

            /// <summary>
            /// These redeclare Full's title properties, so they hide the inherited ones. Code that
            /// holds the object typed as Full reads the Full properties, not these.
            /// </summary>
            public string ParentSystemClassTitle { get; set; }
            public string TaskTypeTitle { get; set; }
            public string AssignedUserTitle { get; set; }
            public string ClosedByTitle { get; set; }
            public string CreatedFromTaskTemplateTitle { get; set; }
        }
    }
}
