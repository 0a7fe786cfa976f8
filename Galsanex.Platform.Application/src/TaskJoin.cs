/*
 * Defines a stored link between a Task and a parent item, where the parent is identified by a Guid
 * plus a system class id, with each field mapped by attributes onto a tw_TaskJoin row. The nested
 * App class builds on the inherited CRUD logic. It adds filtered lookups, an insert that skips
 * existing links, a bulk delete by parent and a list of other parents that share a task. Its
 * Composite members join each link to its Task, so both can be read, created and saved as one
 * flattened object. Composite saves write the Task first and the link second inside one
 * read-committed transaction, completing it only when both succeed. A delete hook, a picklist of
 * link ids and the Full and Composite display classes round out the type.
 */
using System;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    [TaskJoin.CascadingDelete]
    [GenerateOrder("TaskJoinID", "TaskID", "ParentID", "ParentSystemClassID")]
    public class TaskJoin : GalsanexPlatformObject<TaskJoin, tw_TaskJoin>
    {

        #region Fields

        /// <summary>
        /// Backing field for the primary key; a new link gets a fresh Guid through the NewGuid
        /// NewValue attribute.
        /// </summary>
        private Guid _TaskJoinID;
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [Sortable]
        [DataField]
        [NiceName("Task Join")]
        [Disabled]
        [Hidden]
        [IsRequired]
        [DoNotEncode]
        public Guid TaskJoinID
        {
            get { return _TaskJoinID; }
            set { _TaskJoinID = value; }
        }

        /// <summary>
        /// Required reference to the owning task; the ForeignKey arguments name "TaskTitle", which
        /// matches the display property on TaskJoin.Full.
        /// </summary>
        private Guid _TaskID;
        [ForeignKey(typeof(Task), "Title", "TaskTitle", "Task")]
        [IsRequired]
        [Sortable]
        [PicklistField(PicklistName = typeof(Task.TaskPickList), Mode = PicklistMode.Callback)]
        [DataField]
        [NiceName("Task")]
        [DoNotEncode]
        public Guid TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }

        /// <summary>
        /// Required id of the parent item; it has no ForeignKey attribute, and the kind of item it
        /// points to is stored separately in ParentSystemClassID.
        /// </summary>
        private Guid _ParentID;
        [IsRequired]
        [Sortable]
        [DataField]
        [NiceName("Item Title")]
        [DoNotEncode]
        public Guid ParentID
        {
            get { return _ParentID; }
            set { _ParentID = value; }
        }

        /// <summary>
        /// Required id of the parent's system class, chosen from the SystemClass picklist; together
        /// with ParentID it locates the parent item.
        /// </summary>
        private int _ParentSystemClassID;
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [Sortable]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = default(PicklistMode))]
        [DataField]
        [NiceName("Item Type")]
        [DoNotEncode]
        public int ParentSystemClassID
        {
            get { return _ParentSystemClassID; }
            set { _ParentSystemClassID = value; }
        }

        /// <summary>
        /// Creation time, set to the current time on new objects and disabled for editing.
        /// </summary>
        private DateTime _Created;
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
        [NewValue(NewValue.SpecialValue.Now)]
        [Sortable]
        [DataField]
        [NiceName("Created")]
        [Disabled]
        [IsRequired]
        [DoNotEncode]
        public DateTime Created
        {
            get { return _Created; }
            set { _Created = value; }
        }

        private Guid? _CreatedBy;
        [Sortable]
        [DataField]
        [NiceName("Created By")]
        [Disabled]
        [DoNotEncode]
        public Guid? CreatedBy
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; }
        }

        /// <summary>
        /// Last-change time, also set to the current time on new objects; it is disabled for
        /// editing and required.
        /// </summary>
        private DateTime _Modified;
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongDate)]
        [NewValue(NewValue.SpecialValue.Now)]
        [Sortable]
        [DataField]
        [NiceName("Modified")]
        [Disabled]
        [IsRequired]
        [DoNotEncode]
        public DateTime Modified
        {
            get { return _Modified; }
            set { _Modified = value; }
        }

        private Guid? _ModifiedBy;
        [Sortable]
        [DataField]
        [NiceName("Modified By")]
        [Disabled]
        [DoNotEncode]
        public Guid? ModifiedBy
        {
            get { return _ModifiedBy; }
            set { _ModifiedBy = value; }
        }

        #endregion

        #region Constructors

        public TaskJoin() : base() { }
        public TaskJoin(tw_TaskJoin obj) : base(obj) { }

        #endregion

        #region Galsanex Linq Object methods

        /// <summary>
        /// Each call builds a new PlatformDataContext on the configured connection string;
        /// CommandTimeout is in seconds, so 36000 allows a command to run for ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext() {
            return new PlatformDataContext(GetConnectionString())
            {
                CommandTimeout = 36000
            };
        }

        /// <summary>
        /// Each read creates a throwaway TaskJoin only to reach GetDataContext, so every access
        /// returns a new context that the caller must dispose, as SearchComposites and Get do with
        /// using.
        /// </summary>
        protected static PlatformDataContext NewDataContext {
            get
            {
                return (new TaskJoin().GetDataContext() as PlatformDataContext);
            }
        }

        /// <summary>
        /// Throws on every call, so no system class id can be read from this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new System.Exception("The type TaskJoin does not have its SystemClassId set!");
            
        }

        public override string SecurableName
        {
            get
            {
                return "TaskJoin";
            }
        }
        #endregion

        #region Application Logic

        /// <summary>
        /// Static application logic for TaskJoin; Search, New, Update and Delete come from the
        /// generic base, keyed by Guid and returning TaskJoin.Full rows.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<TaskJoin, tw_TaskJoin, TaskJoin.Full, System.Guid, TaskJoin.App> {

            /// <summary>
            /// A null modifier is replaced with a new one; otherwise the filter is added to the
            /// caller's modifier, so a modifier reused across calls keeps earlier filters.
            /// </summary>
            public static PagedResult<TaskJoin.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Creates an unsaved TaskJoin through the inherited New, passing ParentSystemClassID
            /// as a preset parameter.
            /// </summary>
            public static TaskJoin NewWithParentSystemClassID(int ParentSystemClassID)
            {
                var per = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return per;
            }
            /// <summary>
            /// Same pattern as GetByParentSystemClassID, filtering on TaskID with the Guid's string
            /// form.
            /// </summary>
            public static PagedResult<TaskJoin.Full> GetByTaskID(System.Guid TaskID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TaskID", "System.Guid", TaskID.ToString()));
                return Search(modifier);
            }

            public static TaskJoin NewWithTaskID(System.Guid TaskID)
            {
                var per = New(new ParameterDictionary().AddTo("TaskID", TaskID));
                return per;
            }

            /// <summary>
            /// Creates an unsaved link for a parent. TaskID stays at its default until the caller
            /// sets it, as AddTo and NewComposite do.
            /// </summary>
            public static TaskJoin New( Guid ParentID , int ParentSystemClassID )
            {
                var new_object = New();
                                    new_object.ParentID = ParentID;
                    new_object.ParentSystemClassID = ParentSystemClassID;

                return new_object;
            }

            /// <summary>
            /// Returns every link for one parent item; AddTo, DeleteByParentID and the composite
            /// search build on this filter.
            /// </summary>
            public static PagedResult<TaskJoin.Full> GetByParentID(System.Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                return Search(modifier);
            }



            /// <summary>
            /// Creates the link only if this parent does not already have one for the task, and
            /// saves the new link in that case. The duplicate check matches ParentID and TaskID but
            /// not ParentSystemClassID. For example, if parent P already links tasks A and B,
            /// AddTo(B, P, c) returns Success without writing, while AddTo(C, P, c) saves a new
            /// link and returns the result of Update.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid TaskID, Guid ParentID, int ParentSystemClassID)
            {
                var found = false;
                var results = GetByParentID(ParentID, null);
                // Empty or null results mean no existing link, so found stays false.
                if (results != null && results.TotalRecords > 0)
                {
                    foreach (TaskJoin.Full obj in results)
                    {
                        if (obj.TaskID == TaskID)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    var jt = TaskJoin.App.New(ParentID, ParentSystemClassID);
                    jt.TaskID = TaskID;
                    return TaskJoin.App.Update(jt);
                }
                else
                    return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every link of one parent in a single read-committed transaction, passing
            /// true as the second argument to Delete.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection vrc = ValidationResultCollection.Success;
                    var results = GetByParentID(ParentID, null);
                    if(results != null)
                    {
                        foreach(var item in results)
                        {
                            var deleteResult = TaskJoin.App.Delete(item, true);
                            // Results are accumulated so the caller sees every message up to and
                            // including the first failure.
                            vrc += deleteResult;
                            // Stops at the first failed delete, which leaves vrc unsuccessful.
                            if (!deleteResult.WasSuccessful)
                                break;
                        }
                    }
                    // Complete is reached only when every delete succeeded, so one failure leaves
                    // the transaction uncompleted for all rows.
                    if (vrc.WasSuccessful)
                        ts.Complete();
                    return vrc;
                }
            }

            /// <summary>
            /// Lists the other parents that link the same task, for example to warn before a shared
            /// task is changed. If task T is linked from parents P1, P2 and P3, calling with P1
            /// returns entries for P2 and P3 with their titles and class ids.
            /// </summary>
            public static List<AlsoUsedBy> GetAlsoUsedBy(Guid ParentID, Guid TaskID)
            {
                List<AlsoUsedBy> alsoUsedBy = new List<AlsoUsedBy>();
                var qm = new QueryModifier();
                var results = GetByTaskID(TaskID, qm);                 
                foreach (TaskJoin.Full item in results)
                {
                    if (item.ParentID != ParentID)
                        alsoUsedBy.Add(new AlsoUsedBy() { ParentID = item.ParentID, ParentSystemClassID = item.ParentSystemClassID, ParentTitle = item.ParentTitle, ParentSystemClassTitle = item.ParentSystemClassTitle });
                }
                return alsoUsedBy;
            }


            #region Composite
            /// <summary>
            /// Saves the task first and its link second, so a new link can refer to a task row that
            /// now exists. The link is skipped if the task save failed, and the transaction
            /// completes only when both saves succeed.
            /// </summary>
            public static ValidationResultCollection Update(TaskJoin.Composite comp)
            {
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    vrc += Task.App.Update(comp.Target);
                    if (vrc.WasSuccessful)
                    {
                        vrc += TaskJoin.App.Update(comp.Join);
                    }
                    if (vrc.WasSuccessful)
                        ts.Complete();
                }
                return vrc;
            }

            /// <summary>
            /// Builds the joined composite query, keeps rows for the given parent, then lets Apply
            /// process the modifier. Apply runs inside the using block while ctx is still open.
            /// </summary>
            public static PagedResult<TaskJoin.Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var result = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return result.Apply<TaskJoin.Composite>(ctx, modifier);
                }

            }

            /// <summary>
            /// Inner-joins link rows with task rows on TaskID, so a link whose task is missing from
            /// the task query yields no composite. The same modifier is passed to both base
            /// queries. The projection takes link fields and link-side titles (ParentTitle,
            /// ParentSystemClassTitle, TaskTitle) from obj, and the task's own fields and titles
            /// from t.
            /// </summary>
            public static IQueryable<TaskJoin.Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                var Join1 = TaskJoin.App.search_query(ctx, modifier);
                var Join2 = Task.App.search_query(ctx, modifier);

                var result = from obj in Join1
                             join t in Join2
                             on obj.TaskID equals t.TaskID
                             select new TaskJoin.Composite
                             {
                                 TaskJoinID = obj.TaskJoinID,
                                 TaskID = obj.TaskID,
                                 ParentID = obj.ParentID,
                                 ParentSystemClassID = obj.ParentSystemClassID,
                                 Created = obj.Created,
                                 CreatedBy = obj.CreatedBy,
                                 Modified = obj.Modified,
                                 ModifiedBy = obj.ModifiedBy,
                                 Title = t.Title,
                                 Description = t.Description,
                                 AssignedUserID = t.AssignedUserID,
                                 CreatedFromTaskTemplateID = t.CreatedFromTaskTemplateID,
                                 TaskTypeID = t.TaskTypeID,
                                 DueDateTime = t.DueDateTime,
                                 PriorityLevel = t.PriorityLevel,
                                 IsPrivate = t.IsPrivate,
                                 MinutesTillDue = t.MinutesTillDue,
                                 IsClosed = t.IsClosed,
                                 ClosedBy = t.ClosedBy,
                                 CompletedDateTime = t.CompletedDateTime,
                                 CancelledDateTime = t.CancelledDateTime,
                                 EstimatedMinutes = t.EstimatedMinutes,
                                 TotalMinutes = t.TotalMinutes,
                                 Active = t.Active,
                                 ParentSystemClassTitle = obj.ParentSystemClassTitle,
                                 TaskTitle = obj.TaskTitle,
                                 TaskTypeTitle = t.TaskTypeTitle,
                                 AssignedUserTitle = t.AssignedUserTitle,
                                 ClosedByTitle = t.ClosedByTitle,
                                 CreatedFromTaskTemplateTitle = t.CreatedFromTaskTemplateTitle,
                                 ParentTitle = obj.ParentTitle
                             };
                
                return result;
            }

            /// <summary>
            /// Looks up the composite for one task and parent pair through column filters rather
            /// than a Where clause. It returns null when no link joins to an existing task.
            /// </summary>
            public static TaskJoin.Composite Get(Guid TaskID, Guid ParentID)
            {
                var qm = new QueryModifier();
                qm.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                qm.AddColumnFilter(new ColumnFilter("TaskID", "System.Guid", TaskID.ToString()));
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var results = search_query_composite(ctx, qm).Select(s => s);
                    return results.Apply<TaskJoin.Composite>(ctx, qm).FirstOrDefault();
                }
            }

            /// <summary>
            /// Builds an unsaved task and an unsaved link to the given parent, points the link at
            /// the new task's id, and wraps both in a Composite; nothing is written until
            /// UpdateComposite or Update is called.
            /// </summary>
            public static TaskJoin.Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var new_t = Task.App.New();
                var new_j = TaskJoin.App.New(ParentID , ParentSystemClassID);
                new_j.TaskID = new_t.TaskID;
                var comp = new TaskJoin.Composite(new_t, new_j);
                return comp;
            }

            /// <summary>
            /// Same as the two-argument overload, then prefills values when the Task type carries
            /// an ExpandsTrait. The dictionary that trait builds from From is applied to the
            /// composite; without the trait the composite is returned unchanged.
            /// </summary>
            public static TaskJoin.Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                var new_obj = TaskJoin.App.NewComposite(ParentID, ParentSystemClassID);
                ExpandsTrait expands = TraitAttribute.CreateOn<ExpandsTrait, Task>(new_obj.Target);
                if (expands != null)
                    new_obj.ApplyDictionary(expands.Expand(From));
                return new_obj;
            }

            /// <summary>
            /// Splits a flattened composite back into a Task and a TaskJoin by copying matching
            /// properties into each. It saves them in that order in one read-committed transaction.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(TaskJoin.Composite obj)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var _T = new Task();
                    _T.CopyProperties(obj);

                    var _J = new TaskJoin();

                    _J.CopyProperties(obj);

                    ValidationResultCollection vrc = ValidationResultCollection.Success;

                    // If the task save throws FoundSimilar, no new task is written. The link is
                    // repointed at the existing similar task's TaskID, vrc stays successful and
                    // the link is saved against that task.
                    try
                    {
                         vrc += Task.App.Update(_T);
                    }
                    catch (FoundSimilar sim)
                    {
                        _J.TaskID = sim.SimilarObject.GetValue<Guid>("TaskID");
                    }

                    if (vrc.WasSuccessful)
                        vrc += TaskJoin.App.Update(_J);


                    if (vrc.WasSuccessful)
                        ts.Complete();

                    return vrc;
                }
            }

            #endregion
        }
        #endregion

        #region Cascading Deletes
        /// <summary>
        /// Delete hook for TaskJoin records; any object that is not a TaskJoin passes through with
        /// Success.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;

                var obj = to_delete as TaskJoin;
                if (obj == null) return vrc;

                // Completes the transaction only while vrc is still successful.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    String message = String.Empty;
                    if (!String.IsNullOrEmpty(message) && vrc.WasSuccessful)
                        vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YesNo, Message = "Are you sure you want to delete this record?<br/><br/>" + message + "" });
                    if (vrc.WasSuccessful) ts.Complete();
                    return vrc;
                }
            }
        }
        #endregion

        #region Filters

		public class SystemFilters    
		{

        }

        #endregion

        #region Picklists

        /// <summary>
        /// Picklist of TaskJoin records sorted by TaskJoinID, used with TaskJoinView as the finder.
        /// </summary>
        public class TaskJoinPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {

                var results = new List<PickListItem>();

                var qm = QueryModifier.EnsureDefaultSorting(null, "TaskJoinID");

                PagedResult<TaskJoin.Full> search_results = null;

                var passFilter = true;

                // A key that is not a ParameterDictionary, including null, becomes an empty
                // dictionary.
                var args = key as ParameterDictionary ?? new ParameterDictionary();
                
                if (args != null)
                {
                }
                
                if (passFilter)
                    search_results = TaskJoin.App.Search(qm);
                // With no matches the list holds a single "None to display" entry whose value is
                // null, so the list is never empty.
                if (search_results == null || search_results.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }

                else
                {
                    // Each entry uses the TaskJoinID string as both the shown text and the value.
                    foreach (TaskJoin.Full item in search_results)
                        results.Add(new PickListItem(item.TaskJoinID.ToString(), item.TaskJoinID.ToString()));

                    return results;
                }
            }

            /// <summary>
            /// Fixed to TaskJoin; assignments through the setter are ignored.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(TaskJoin); }
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Galsanex.Platform.Application.Views.TaskJoinView);}
            }
        }


        #endregion

        #region Custom XSD Constructed Classes

        /// <summary>
        /// Read model of a link that adds the display titles of the task, the parent and the
        /// parent's class; it is the row type that Search and the GetBy methods return.
        /// </summary>
        [XmlType("TaskJoinFull", Namespace = "https://www.schemas-vendor.example/schemas/TaskJoinFull")]
        public class Full : TaskJoin, IExtend<TaskJoin, TaskJoin.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Fills this instance from one source object through ApplicationCommon.Apply; the
            /// array overload below takes several sources.
            /// </summary>
            public Full(Object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            [DataField]
			[NiceName("Type of Parent")]
			public string ParentSystemClassTitle { get; set; }
			[DataField]
			[NiceName("Task")]
			public string TaskTitle { get; set; }
			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }
        }

		/// <summary>
		/// Flattened view of a link plus its task, so one object can be bound and edited. Target
		/// and Join keep separate Task and TaskJoin objects, while the other properties carry
		/// copied task values.
		/// </summary>
		[XmlType("TaskComposite", Namespace = "https://www.schemas-vendor.example/schemas/TaskComposite")]
		public class Composite : TaskJoin.Full, IComposite<Task, TaskJoin>
		{
			public Composite() : base() { }

			/// <summary>
			/// Copies values from the raw task and link rows, then wraps each row in a new Task and
			/// TaskJoin for Target and Join.
			/// </summary>
			public Composite(tw_Task obj, tw_TaskJoin join)
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
                this.Target = new Task(obj);
                this.Join = new TaskJoin(join);
			}

			/// <summary>
			/// Copies values from the given objects and keeps those same instances as Target and
			/// Join, which is how NewComposite builds its result.
			/// </summary>
			public Composite(Task obj, TaskJoin join)
			{
				ApplicationCommon.Apply(this, new object[] { obj, join});
				this.Target = obj;
				this.Join = join;
			}

			/// <summary>
			/// The task side, saved first by Update(Composite).
			/// </summary>
			public Task Target { get; set; }
			/// <summary>
			/// The link side, saved after the task by Update(Composite).
			/// </summary>
			public TaskJoin Join { get; set; }
			public string Title { get; set; }
			public string Description { get; set; }
			public Guid? AssignedUserID { get; set; }
			public Guid? CreatedFromTaskTemplateID { get; set; }
			public Guid? TaskTypeID { get; set; }
			public DateTime DueDateTime { get; set; }
			public int PriorityLevel { get; set; }
			public bool IsPrivate { get; set; }
			public int MinutesTillDue { get; set; }
			public bool IsClosed { get; set; }
			public Guid? ClosedBy { get; set; }
			public DateTime? CompletedDateTime { get; set; }
			public DateTime? CancelledDateTime { get; set; }
			public int? EstimatedMinutes { get; set; }
			public int? TotalMinutes { get; set; }
			public bool Active { get; set; }
			public string ParentSystemClassTitle { get; set; }
			public string TaskTypeTitle { get; set; }
			public string AssignedUserTitle { get; set; }
			public string ClosedByTitle { get; set; }
			public string CreatedFromTaskTemplateTitle { get; set; }
        }
		#endregion
	}
}
