/*
 * Defines the workflow record together with its data access, business rules and admin UI helpers.
 * Workflows form a tree through ParentWorkflowID, and NextWorkflowID points to a following
 * workflow. Sibling Order values drive display order, and OrderedTrait hands out the next value in
 * steps of ten. The nested App class holds the static queries: most open a fresh context through
 * NewDataContext and return filtered, paged results through search_query and Apply, and its Update
 * and Move refuse to place a workflow under itself or a descendant. CascadingDelete runs before
 * deletion, WorkflowPickList renders the tree as an indented dropdown, and Validates rejects
 * direct self references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Charts;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System.Transactions;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
    [OrderedTrait("ParentWorkflowID")]
    [Validates]
    [GenerateOrder("WorkflowID", "ParentWorkflowID", "CheckpointFilterID", "NextWorkflowID", "WorkflowType", "Title", "Description", "AverageTime", "IsStateful", "Color", "Active", "Order")]
    [CascadingDelete]
    public partial class Workflow : GalsanexPlatformObject<Workflow, tw_Workflow>, IFilterable
    {
        #region generated data properties

        /// <summary>
        /// Primary key, filled with a new Guid when a record is created; it is hidden and disabled
        /// in editors, so it is never typed in.
        /// </summary>
        [PrimaryKey]
        [DoNotEncode]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.NewGuid)]
        [Hidden]
        [Sortable]
        [DataField]
        [NiceName("Workflow")]
		[IsRequired]
        [Disabled]
        public Guid WorkflowID { get; set; }

        /// <summary>
        /// Parent link that builds the tree. The picklist passes WorkflowType to WorkflowPickList,
        /// so when a type is set the choices are narrowed to workflows of that type. Null marks a
        /// top-level workflow, which GetTopLevel and the picklist treat as a root.
        /// </summary>
        [PicklistField(PicklistName = typeof(WorkflowPickList), DynamicPropertyName = "WorkflowType", Mode = Common.Admin.Views.PicklistMode.Create, FinderType = typeof(WorkflowView), FinderNewReturnPropertyName = "WorkflowID", FinderNewReturnTitlePropertyName = "Title", FinderEditMapJSON = "{\"ParentWorkflowID\":\"WorkflowID\" }")]
        [ForeignKey(typeof(Workflow), "Title", "ParentWorkflowTitle", "Parent Workflow")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Parent Workflow")]
        public Guid? ParentWorkflowID { get; set; }

        /// <summary>
        /// Link to the workflow that follows this one. CascadingDelete clears it on any workflow
        /// that points at a deleted one, and Validates rejects a workflow pointing at itself.
        /// </summary>
        [PicklistField(PicklistName = typeof(WorkflowPickList), DynamicPropertyName = "WorkflowType", Mode = Common.Admin.Views.PicklistMode.Create, FinderType = typeof(WorkflowView), FinderNewReturnPropertyName = "WorkflowID", FinderNewReturnTitlePropertyName = "Title", FinderEditMapJSON = "{\"NextWorkflowID\":\"WorkflowID\" }")]
        [ForeignKey(typeof(Workflow), "Title", "NextWorkflowTitle", "Child Workflow")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Child Workflow")]
        public Guid? NextWorkflowID { get; set; }

        /// <summary>
        /// Stored as a string but compared against system class ids: Search joins it to the text of
        /// SystemClassID to get TypeTitle, Update parses it as an int, and the picklist filters on
        /// it as an int.
        /// </summary>
        [SystemClass.SystemClassPickList]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [Searchable]
        [StringLength(50)]
        [NewValue("", true)]
        [IsRequired]
        [NiceName("Workflow Type")]
        public string WorkflowType { get; set; }

        /// <summary>
        /// Get(string) looks workflows up by exact match on this value, and the picklist sorts its
        /// root entries by it.
        /// </summary>
        [IsRequired]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [NiceName("Title")] 
        public string Title { get; set; }

        [DoNotEncode]
        [DataField]
        [Sortable]
        [Searchable]
        [StringLength(1000)]
        [IsTextArea]
        [NewValue("")]
        [NiceName("Description")] 
        public string Description { get; set; }

        /// <summary>
        /// Sets the picklist suffix, "(Workflow Process)" when true and "(Workflow Group)" when
        /// false; GetListOfStateful returns only rows where it is true.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Is Workflow Process", "Workflows can be used in two ways: as a Workflow Group or Workflow Process. Workflow Groups are strictly for grouping, they are used to organize several related workflows together. Workflow Processes are processes that inquiries can be placed in. Workflow Processes track inquiries as they move from one process to the next. In other words, an inquiry can go through a Workflow Group (e.g., High School Group, Elementary School Group, etc.) but within that group, there can be different Workflow Processes that the inquiry must complete such as the application process, then the deliberation process, and finally the enrollment process.")]
        public bool IsStateful { get; set; }

        /// <summary>
        /// Optional filter attached to the workflow; GetByCheckpointFilterID queries on it and
        /// NewWithCheckpointFilterID presets it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Filter.FilterPickList), Mode = Common.Admin.Views.PicklistMode.Create)]
        [ForeignKey(typeof(Filter), "Title", "CheckpointFilterTitle", "Checkpoint Filter")]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Checkpoint Filter")] 
        public Guid? CheckpointFilterID { get; set; }

        /// <summary>
        /// Free-text colour value shown as a swatch through the template column and passed on as
        /// the slice colour in GetBreakdownChartData.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
		[Searchable]
		[StringLength(20)]
		[NewValue("")]
        [NiceName("Color")] 
        [TemplateColumnDisplay(TemplateText = "<div style='background-color: {{Color}};'>&nbsp;</div>")]
        public string Color { get; set; }

        /// <summary>
        /// Position among siblings that share a ParentWorkflowID. OrderedTrait assigns new values
        /// in steps of ten, and child lists, top-level lists and the picklist all sort by it
        /// ascending.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [Searchable]
        [IsRequired]
        [NiceName("Order")]
        public int Order { get; set; }

        /// <summary>
        /// Average whole minutes from start to completion over this workflow's completed states,
        /// written by RecalculateAverageTime. It stays 0 until that method has run with at least
        /// one timed state.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [IsRequired]
        [NewValue(0)]
        [NiceName("Average Time")]
        public int AverageTime { get; set; }

        /// <summary>
        /// GetAllList, GetListOfStateful, GetTopLevel and GetListOfChildrenForParent drop inactive
        /// rows; Search and the picklist add no Active filter of their own.
        /// </summary>
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NewValue(true)]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NiceName("Active")]
        public bool Active { get; set; }

        /// <summary>
        /// Set to the current time on creation and disabled in editors.
        /// </summary>
        [IsRequired]
        [Disabled]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.shortdate)]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Created")]
        public System.DateTime Created { get; set; }
        
        [DoNotEncode]
        [DataField]
        [Disabled]
        [Sortable]
        [NiceName("Created By")]
        public Guid? CreatedBy { get; set; }
        
        /// <summary>
        /// Set to the current time on creation like Created; disabled in editors.
        /// </summary>
        [IsRequired]
        [Disabled]
        [NewValue(Common.Lib.Application.NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.shortdate)]
        [DoNotEncode]
        [DataField]
        [Sortable]
        [NiceName("Modified")]
        public System.DateTime Modified { get; set; }
        
        [DoNotEncode]
        [Sortable]
        [Disabled]
        [DataField]
        [NiceName("Modified By")]
        public Guid? ModifiedBy { get; set; }
        #endregion

        #region full ctors

        /// <summary>
        /// Lets NewDataContext reach GetDataContext without a loaded record.
        /// </summary>
        public Workflow() { }

        /// <summary>
        /// Wraps a table row; the LINQ projections in Get(string), GetAllList, GetListOfStateful
        /// and GetTopLevel build objects this way.
        /// </summary>
        public Workflow(tw_Workflow obj)
            : base(obj)
        { }


		#endregion


		/// <summary>
		/// Each call builds a new PlatformDataContext on the base connection string. CommandTimeout
		/// is set to 36000 seconds instead of the much shorter default, so long queries are not cut
		/// off.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Creates a throwaway Workflow only to call GetDataContext. Every access returns a new
		/// context that the caller owns and must dispose, as the methods here do with using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new Workflow().GetDataContext() as PlatformDataContext;
			}
		}

		public override System.Type GetEditorViewType()
		{
			return typeof(Views.WorkflowView);
		}

		#region filter methods

		/// <summary>
		/// Puts the filter or condition id on a fresh QueryModifier, runs the standard workflow
		/// search query, and counts what Apply yields. The context is disposed before the count is
		/// returned.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;

			using (var ctx = NewDataContext)
			{
				var search = GalsanexCrudApplicationLogicBase<Workflow, tw_Workflow, Workflow.Full, Workflow.App>.search_query(ctx, modifier);
				return search.Apply(ctx, modifier).Count();
			}
		}

		#endregion

		#region instance methods

		/// <summary>
		/// Fixed system class id reported for workflow records.
		/// </summary>
		public override int GetSystemClassId()
		{
			return 600;
		}

		/// <summary>
		/// Fixed securable name for workflow records.
		/// </summary>
		public override string SecurableName
		{
			get { return "Workflow"; }
		}

		#endregion

		#region static methods

        public partial class App : GalsanexCrudApplicationLogic<Workflow, tw_Workflow, Workflow.Full, Guid, Workflow.App>
        {
            /// <summary>
            /// Returns the standard search results minus any workflow already linked to
            /// TaskTemplateID in the WorkflowJoinTaskTemplate table. The subquery uses the same
            /// context, so it becomes part of one query. Example: if A, B and C match and only B is
            /// joined to the template, A and C are returned.
            /// </summary>
            public static PagedResult<Workflow.Full> GetNotInTaskTemplate(Guid TaskTemplateID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = GalsanexCrudApplicationLogicBase<WorkflowJoinTaskTemplate, tw_WorkflowJoinTaskTemplate, WorkflowJoinTaskTemplate.Full, WorkflowJoinTaskTemplate.App>.table(ctx);

                    var search = search_query(ctx, modifier);
                    return search.Where(x => !table.Where(b => b.TaskTemplateID == TaskTemplateID).Select(b => b.WorkflowID).Contains(x.WorkflowID))
                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Same exclusion as GetNotInTaskTemplate, but against the
            /// LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow rows for the given id.
            /// </summary>
            public static PagedResult<Workflow.Full> GetNotInLeadWorkflowConfigurationJoinLeadPhase(Guid LeadWorkflowConfigurationJoinLeadPhaseID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = GalsanexCrudApplicationLogicBase<LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.Full, LeadWorkflowConfigurationJoinLeadPhaseJoinWorkflow.App>.table(ctx);

                    var search = search_query(ctx, modifier);
                    return search.Where(x => !table.Where(b => b.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID).Select(b => b.WorkflowID).Contains(x.WorkflowID))
                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Adds a CheckpointFilterID column filter and runs Search. A modifier passed in is
            /// changed in place and keeps the filter afterwards.
            /// </summary>
            public static PagedResult<Workflow.Full> GetByCheckpointFilterID(Guid CheckpointFilterID, QueryModifier modifier = null) {

			    modifier = modifier ?? new QueryModifier();
			    modifier.AddColumnFilter( new global::Galsanex.Common.Lib.Linq.ColumnFilter("CheckpointFilterID", typeof(Guid).ToString(), CheckpointFilterID.ToString()));

			    return Search(modifier);
            }

            /// <summary>
            /// Builds a workflow through the base New, with CheckpointFilterID preset in the
            /// parameter dictionary.
            /// </summary>
            public static Workflow NewWithCheckpointFilterID(Guid CheckpointFilterID)
            {
                return GalsanexCrudApplicationLogicBase<Workflow, tw_Workflow, Workflow.Full, Workflow.App>.New(new Common.Lib.ParameterDictionary().AddTo("CheckpointFilterID", CheckpointFilterID));
            }

		    /// <summary>
		    /// The active child workflows (steps) of the parent workflow, in their order, for a
		    /// record (ParentID) going through it.
		    /// </summary>
		    public static List<Workflow.Full> GetListOfChildrenForParent(Guid ParentID, Guid ParentWorkflowID) {
			    // Loads the children through Search, then filters on Active and sorts by Order in
			    // memory on the returned page.
			    return GetByParentWorkflow(ParentWorkflowID).PagedData.Where(x => x.Active).OrderBy(x => x.Order).ToList();
		    }

		    /// <summary>
		    /// GetListOfChildrenForParent with each step's task templates for the record and
		    /// IsClosed set when the step has templates and all of them are closed.
		    /// </summary>
		    public static List<Workflow.Full> GetListOfChildrenForParentWithTasks(Guid ParentID, Guid ParentWorkflowID) {
			    var children = GetListOfChildrenForParent(ParentID, ParentWorkflowID);
			    foreach (var child in children) {
				    // A null task list becomes an empty one, so the IsClosed check below sees zero
				    // templates instead of failing.
				    child.TaskTemplates = TaskTemplate.App.GetListForWorkflow(child.WorkflowID, ParentID).PagedData ?? new List<TaskTemplateForWorkflow>();
				    // The Count check matters because All is true for an empty list. Example: 2 of
				    // 3 templates closed gives false, 3 of 3 gives true, and no templates gives
				    // false.
				    child.IsClosed = child.TaskTemplates.Count > 0 && child.TaskTemplates.All(t => t.IsClosed);
			    }
			    return children;
		    }

		    /// <summary>
		    /// With a value, adds a ParentWorkflowID filter, creating a modifier if needed or
		    /// changing a passed one. With null, no filter is added at all, so top-level workflows
		    /// are not singled out; WorkflowPickList passes null and picks out roots itself.
		    /// </summary>
		    public static PagedResult<Workflow.Full> GetByParentWorkflow(Guid? ParentWorkflowID, QueryModifier modifier = null) {

				if( ParentWorkflowID.HasValue ) {
			        modifier = modifier ?? new QueryModifier();
				    modifier.AddColumnFilter( new global::Galsanex.Common.Lib.Linq.ColumnFilter("ParentWorkflowID", typeof(Guid).ToString(), ParentWorkflowID.ToString()));
				}

			    return Search(modifier);
            }

			/// <summary>
			/// Returns the first row whose Title matches exactly, or null. There is no OrderBy, so
			/// with duplicate titles this code does not fix which row is returned.
			/// </summary>
			public static Workflow Get(string Title) {
				using(var ctx = NewDataContext) {
					var result = ctx.tw_Workflows.Where(x => x.Title == Title).Select<tw_Workflow, Workflow>( x => new Workflow(x) ).FirstOrDefault();
					return result;
				}
			}

			/// <summary>
			/// Runs the standard search query and projects each row into Workflow.Full. A group
			/// join to SystemClasses, on WorkflowType equal to the SystemClassID text, fills
			/// TypeTitle from the first match. Apply then applies the modifier and returns the
			/// page. GetByParentWorkflow, GetByCheckpointFilterID, CascadingDelete and the picklist
			/// all go through here.
			/// </summary>
			public static PagedResult<Workflow.Full> Search(QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
                    var query = search_query(ctx, modifier);

                    var workflows_of_task_template =
                        from w in query
                        join sc in ctx.tw_SystemClasses on w.WorkflowType equals sc.SystemClassID.ToString() into system_class
                        select new Workflow.Full(w)
                        {
                            // The initializer assigns these properties after Full(w) has run, so
                            // these values replace anything the constructor set.
                            WorkflowID = w.WorkflowID,
                            Active = w.Active,
                            AverageTime = w.AverageTime,
                            CheckpointFilterID = w.CheckpointFilterID,
                            CheckpointFilterTitle = w.CheckpointFilterTitle,
                            Color = w.Color,
                            Created = w.Created,
                            CreatedBy = w.CreatedBy,
                            Description = w.Description,
                            Title = w.Title,
                            IsStateful = w.IsStateful,
                            Modified = w.Modified,
                            ModifiedBy = w.ModifiedBy,
                            NextWorkflowID = w.NextWorkflowID,
                            NextWorkflowTitle = w.NextWorkflowTitle,
                            ParentWorkflowID = w.ParentWorkflowID,
                            ParentWorkflowTitle = w.ParentWorkflowTitle,
                            WorkflowType = w.WorkflowType,
                            TypeTitle = system_class.FirstOrDefault().Title,
                            Order = w.Order
                        };

                    return workflows_of_task_template.Apply(ctx, modifier);
        
				}
			}

            /// <summary>
            /// Hides the base Update for calls through Workflow.App. It checks the new parent and
            /// next workflow against this workflow's type, then checks the new parent for a cycle.
            /// Any error skips the base save, and the collected errors are returned.
            /// </summary>
            public static new ValidationResultCollection Update (
                Guid PrimaryKeyID,
                ParameterDictionary Changes)
            {
                var result = ValidationResultCollection.Success;

                //Make sure a new parent is the same type as this workflow
                var ctx_w = NewDataContext;
                using (ctx_w)
                {
                    // The type checks run only when Changes carries a WorkflowType that parses as
                    // an int. A change to ParentWorkflowID or NextWorkflowID alone is not
                    // type-checked here.
                    var workflow_type = Changes.GetValueOr<string>("WorkflowType", null);
                    int workflow_type_number = -1;

                    if (int.TryParse(workflow_type, out workflow_type_number))
                    {
                        var workflow_type_nice = SystemClass.App.GetNiceName(workflow_type_number);

                        //parent type is passed in
                        var new_parent_id = Changes.GetValueOr<Guid?>("ParentWorkflowID", null);

                        // A parent id that does not resolve to a workflow is not flagged. Only an
                        // existing parent whose WorkflowType string differs adds an error; the
                        // next-workflow check below follows the same rule.
                        if (new_parent_id.HasValue)
                        {
                            var parent = Workflow.App.Get( new_parent_id.Value );
                            if (parent != null)
                            {
                                if (parent.WorkflowType != workflow_type)
                                    result += ValidationResult.InvalidField("ParentWorkflowID", "The parent workflow's TYPE must match this workflow's TYPE (" + workflow_type_nice + ")");
                            }
                        }

                        //next type is passed in
                        var new_next_id = Changes.GetValueOr<Guid?>("NextWorkflowID", null);

                        if (new_next_id.HasValue)
                        {
                            var next = Workflow.App.Get(new_next_id.Value);
                            if (next != null)
                            {
                                if (next.WorkflowType != workflow_type)
                                    result += ValidationResult.InvalidField("NextWorkflowID", "The next workflow's TYPE must match this workflow's TYPE (" + workflow_type_nice + ")");
                            }
                        }
                    }

                }

                //a new parent may not be this workflow or one of its own descendants
                var visited = new HashSet<Guid>();
                // Walks upward from the proposed parent through ParentWorkflowID; reaching
                // PrimaryKeyID means the move would create a cycle. Example: A has child B and B
                // has child C. Moving A under C visits C, then B, then A, which equals
                // PrimaryKeyID, so the error is added. A repeated id makes visited.Add return
                // false and ends the loop, and a missing ancestor ends it through the null from
                // Get.
                for (var ancestor_id = Changes.GetValueOr<Guid?>("ParentWorkflowID", null); ancestor_id.HasValue && visited.Add(ancestor_id.Value); ancestor_id = Workflow.App.Get(ancestor_id.Value)?.ParentWorkflowID)
                    if (ancestor_id.Value == PrimaryKeyID)
                        result += ValidationResult.InvalidField("ParentWorkflowID", "A workflow cannot be moved under itself or one of its own descendants.");

                //if we are still valid
                if (result.WasSuccessful)
                    result += GalsanexCrudApplicationLogic<Workflow, tw_Workflow, Workflow.Full, Guid, Workflow.App>.Update(PrimaryKeyID, Changes); //save changes
                
                return result;
            }

			/// <summary>
			/// Active workflows as plain Workflow objects read straight from the table, with no
			/// search modifier and no display titles.
			/// </summary>
			public static List<Workflow> GetAllList() {
				using(var ctx = NewDataContext) {
					var result = ctx.tw_Workflows.Where(wf => wf.Active == true).Select(wf=>new Workflow(wf));
					return result.ToList();
				}
			}

			/// <summary>
			/// Gets list of Workflows which are STATEFUL.  If Workflow ID is passed in all Workflows which have that Parent will be passed back!
			/// </summary>
			/// <returns></returns>
			public static List<Workflow> GetListOfStateful(Guid WorkflowID)
			{
				using (var ctx = NewDataContext)
				{
					// Guid.Empty drops the parent condition and returns every active process
					// workflow. Any other id limits the result to its direct children, not deeper
					// descendants.
					var result = ctx.tw_Workflows.Where(wf => wf.Active == true && wf.IsStateful == true && (WorkflowID == Guid.Empty || wf.ParentWorkflowID == WorkflowID)).Select(wf => new Workflow(wf));
					return result.ToList();
				}
			}

            /// <summary>
            /// Gets list of Top Level Workflows
            /// </summary>
            /// <returns></returns>
            public static List<Workflow.Full> GetTopLevel()
            {
                using (var ctx = NewDataContext)
                {
                    // Active workflows with no parent, sorted by Order ascending.
                    var result = ctx.tw_Workflows.Where(wf => wf.ParentWorkflowID == null && wf.Active == true).OrderBy(wf=>wf.Order).Select(wf => new Workflow.Full(wf));
                    return result.ToList();
                }
            }

            /// <summary>
            /// Recomputes AverageTime from this workflow's completed states and saves it. Nothing
            /// happens if the workflow is missing or no completed state has a usable duration.
            /// </summary>
            public static void RecalculateAverageTime(Guid WorkflowID)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<Workflow>(WorkflowID, "WorkflowID", "RecalculateAverageTime");
                var workflow = App.Get(WorkflowID);

                if (workflow != null)
                {
                    using (var ctx = NewDataContext)
                    {
                        //get all completed instructions of this type

                        var states = ctx.tw_WorkflowStates.Where(ws => ws.WorkflowID == WorkflowID && ws.CompletedDateTime != null );
                        int total_time = 0;
                        int total_count = 0;

                        foreach( var state in states) {
                            // The subtraction works on nullable times, so it has no value when
                            // either side is missing. Such states are skipped rather than counted
                            // as zero.
                            var diff = state.CompletedDateTime.ToDateTimeNullable() - state.StartedDateTime.ToDateTimeNullable();
                            
                            if( diff.HasValue ) {
                                // TotalMinutes is cut down to an int for each state before
                                // summing. Example: 30.9 and 45.2 minutes add up as 30 + 45 = 75,
                                // and 75 / 2 gives 37.
                                total_time += (int)diff.Value.TotalMinutes;
                                ++total_count;
                            }
                        }

                        // Guards the division below and leaves the stored AverageTime unchanged.
                        if (total_count == 0)
                            return; //returns if no states completed in this workflow

                        int average_time = total_time / total_count;
                        workflow.AverageTime = average_time;
                        
                        // Any exception from the save is caught and discarded, so the caller gets
                        // no signal whether the new average was stored.
                        try {
                            Update(workflow); //save change to workflow
                        }
                        catch { }
                    }
                }
            }

            /// <summary>
            /// Brings the record's states for WorkflowID into line with that workflow's task
            /// templates for ParentID; with no templates nothing happens. If states exist and all
            /// templates are closed, each incomplete state is moved on; if any template is open,
            /// every state is reopened. If no states exist and all templates are closed, a state is
            /// created and moved on at once. If some but not all are closed, a state is created and
            /// left open. If none are closed, nothing happens.
            /// </summary>
            public static ValidationResultCollection ReconcileStateBasedOnTaskTemplates(Guid WorkflowID, Guid ParentID, int ParentSystemClassID)
            {
                var result = ValidationResultCollection.Success;

                var task_templates_for_workflow = TaskTemplate.App.GetListForWorkflow(WorkflowID, ParentID);
            
                if (task_templates_for_workflow != null && task_templates_for_workflow.TotalRecords > 0)
                {
                    using (var ctx = Workflow.NewDataContext)
                    {
                        //If all tasks are closed move to next state
                        var all_closed = true;
                        // Starts true and ANDs in each template's IsClosed, so a single open
                        // template makes it false.
                        foreach (var tt in task_templates_for_workflow.PagedData)
                            all_closed = all_closed && tt.IsClosed;

                        var workflow_states = WorkflowState.App.GetForWorkflowByParent(WorkflowID, ParentID);

                        if (workflow_states != null && workflow_states.Count > 0)
                        {
                            if (all_closed)
                                foreach (var ws in workflow_states)
                                {
                                    if (ws.CompletedDateTime == null)
                                    {
                                        // Only states without a CompletedDateTime are moved on, so
                                        // states already completed are not advanced twice.
                                        result += WorkflowState.App.MoveToNextState(ws.WorkflowStateID, true);
                                    }
                                }
                            else
                                foreach (var ws in workflow_states)
                                {
                                    // Reopening clears CompletedBy and CompletedDateTime on every
                                    // state, including ones never completed, and saves each one.
                                    ws.CompletedBy = null;
                                    ws.CompletedDateTime = null;
                                    result += WorkflowState.App.Update(ws);
                                }
                        }
                        else //if there are non, they probably just moved a task template to the completecheckpoint, create a new workflowstate
                        {
                            if(all_closed)
                            {
                                    // The parent record must implement IFilterQualifier to supply
                                    // the state's title. If it does not, or cannot be found, an
                                    // exception is thrown instead of a validation result.
                                    var parent = Galsanex.Platform.Application.SystemClass.App.GetParent(ParentID, ParentSystemClassID);
                                    var qualifiable = parent as Galsanex.Platform.Application.IFilterQualifier;

                                    if (qualifiable == null)
                                        throw new Exception("The parent of this workflow state does not extend IFilterQualifier or could not be found!");

                                    var state = Galsanex.Platform.Application.WorkflowState.App.CreateNewWorkflowStateFor(ParentID, ParentSystemClassID, qualifiable.GetQualifierTitle(), WorkflowID);
                                    result += Galsanex.Platform.Application.WorkflowState.App.Update(state);

                                    // The new state is moved on only if its save and everything
                                    // collected before it succeeded.
                                    if( result.WasSuccessful )
                                        result += Galsanex.Platform.Application.WorkflowState.App.MoveToNextState(state.WorkflowStateID, true);
                            }
                            else
                            {

                                //is there a poition that is closed. 
                                bool does_a_task_already_checkin = false;
                                // One closed template is enough here to open a state for the
                                // record, but the state is not moved on because other templates
                                // are still open.
                                foreach (var tt in task_templates_for_workflow)
                                    if (tt.IsClosed)
                                    {
                                        does_a_task_already_checkin = true;
                                        break;
                                    }

                                //if at least one task has been checked in, create a new state

                                if (does_a_task_already_checkin)
                                {
                                    var parent = Galsanex.Platform.Application.SystemClass.App.GetParent(ParentID, ParentSystemClassID);
                                    var qualifiable = parent as Galsanex.Platform.Application.IFilterQualifier;

                                    if (qualifiable == null)
                                        throw new Exception("The parent of this workflow state does not extend IFilterQualifier or could not be found!");

                                    var state = Galsanex.Platform.Application.WorkflowState.App.CreateNewWorkflowStateFor(ParentID, ParentSystemClassID, qualifiable.GetQualifierTitle(), WorkflowID);
                                    result += Galsanex.Platform.Application.WorkflowState.App.Update(state);
                                }

                            }
                        }
                    }

                }

                return result;
            }
            
            /// <summary>
            /// Gets chart data for breakdown pie chart
            /// </summary>
            /// <returns></returns>
            public static List<PieChartData> GetBreakdownChartData(Guid WorkflowID)
            {
                // Builds one pie slice per active direct child of WorkflowID. Each slice counts
                // the incomplete states in that child and all its active descendants. An empty
                // list comes back when there are no incomplete states or every slice counts zero.
                ValidateParameter.EnsureGuidIsNotEmpty<Workflow>(WorkflowID, "WorkflowID", "GetChartData");

                var pie_chart_data = new List<PieChartData>();
                var workflow_states = WorkflowState.App.GetAllIncomplete();
                // GetAllList returns only active workflows, so inactive children, and everything
                // under them, are left out of the counts.
                var workflows = Workflow.App.GetAllList();

                if (workflow_states != null && workflow_states.Count > 0)
                {
                    //get all states, recursively
                    var count_total = 0;

                    var applicable_workflows = workflows.Where(wf => wf.ParentWorkflowID == WorkflowID).ToList();
                    if (applicable_workflows != null)
                    {
                        foreach (var wf in applicable_workflows)
                        {
                            // Example: child X holds 3 incomplete states and its own child Y holds
                            // 2, so X's slice is 5; count_total adds up all slices.
                            var count = GetWorkflowStateCountRecursive(wf, workflow_states.AsQueryable(), workflows.AsQueryable(), wf.WorkflowID);
                            count_total += count;

                            pie_chart_data.Add(new PieChartData() { Category = wf.Title, Data = count, Color = wf.Color });
                        }
                    }

                    if (count_total == 0) //don't show blank data
                        pie_chart_data = new List<PieChartData>();
                }

                return pie_chart_data;
            }

            /// <summary>
            /// Counts the states whose WorkflowID matches, then recurses into every workflow whose
            /// parent is WorkflowID and adds their counts. Both sequences are in-memory lists
            /// wrapped by AsQueryable, so the filtering runs in memory rather than in the database.
            /// </summary>
            public static int GetWorkflowStateCountRecursive(Workflow workflow, IQueryable<WorkflowState> all_states, IQueryable<Workflow> all_workflows, Guid WorkflowID)
            {
                using( var ctx = NewDataContext )
                {
                    //count states in this workflow
                    var states = all_states.Where(ws => ws.WorkflowID == WorkflowID);
                    int count = states.Count();

                    //count all child workflows
                    var child_workflows = all_workflows.Where(wf => wf.ParentWorkflowID == WorkflowID);
                    foreach (var wf in child_workflows)
                    {
                        count += GetWorkflowStateCountRecursive(workflow, all_states, all_workflows, wf.WorkflowID);
                    }

                    return count;
				}
			}
		
			/// <summary>
			/// This goes through the base Update, so the parent-type match in Update(Guid,
			/// ParameterDictionary) is not applied. A move onto itself or under one of its own
			/// descendants is rejected here.
			/// </summary>
			public ValidationResultCollection Move(Guid WorkflowID, Guid ParentWorkflowID) {
				ValidateParameter.EnsureGuidIsNotEmpty<Workflow>(WorkflowID, "WorkflowID", "Move");
				ValidateParameter.EnsureGuidIsNotEmpty<Workflow>(ParentWorkflowID, "ParentWorkflowID", "Move");

				// A move onto itself is refused with an exception, whereas Update reports the same
				// case as a validation error.
				if( WorkflowID == ParentWorkflowID )
					throw new Exception("Cannot move this workflow to itself!");

				// Same upward walk as in Update: the visited set stops on an existing loop, and a
				// missing ancestor stops it through null.
				var ancestor_id = (Guid?)ParentWorkflowID;
				var visited = new HashSet<Guid>();
				while( ancestor_id.HasValue && visited.Add(ancestor_id.Value) ) {
					if( ancestor_id.Value == WorkflowID )
						throw new Exception("Cannot move this workflow under one of its own descendants!");
					var ancestor = Workflow.App.Get(ancestor_id.Value);
					ancestor_id = ancestor == null ? null : ancestor.ParentWorkflowID;
				}
				
				// The workflow is loaded only after the checks pass; then its ParentWorkflowID is
				// overwritten and saved.
				var workflow = Workflow.App.Get(WorkflowID);

				if( workflow == null)
					throw new Exception("The workflow specified in Move does not exist in the database.");

				workflow.ParentWorkflowID = ParentWorkflowID;
				return GalsanexCrudApplicationLogic<Workflow, tw_Workflow, Workflow.Full, Guid, Workflow.App>.Update(workflow);
			}

            /// <summary>
            /// The share (0-100) of the record's tasks from the active steps under ParentWorkflowID
            /// that are closed; 0 when those steps have no tasks.
            /// </summary>
            public static int GetWorkflowPercentageCompleteForParent(Guid ParentWorkflowID, Guid ParentID)
            {
                // Flattens the task templates of every active child step for the record. Example:
                // 8 tasks with 3 closed gives 300 / 8 = 37, rounded down by integer division.
                var tasks = GetListOfChildrenForParentWithTasks(ParentID, ParentWorkflowID).SelectMany(x => x.TaskTemplates).ToList();
                return tasks.Count == 0 ? 0 : tasks.Count(t => t.IsClosed) * 100 / tasks.Count;
            }
        }

        public class SystemFilters
        {
        }

		#endregion



		#region nested full class, attribute, etc

		/// <summary>
		/// Runs before a workflow is deleted. It adds exception results when inquiries use the
		/// workflow as their parent workflow or inquiry templates use it as their initial workflow.
		/// It detaches other workflows that point to it as parent or next. Task-template links and
		/// workflow states are deleted only when Confirmed; otherwise their counts go into an "are
		/// you sure" warning.
		/// </summary>
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var result = ValidationResultCollection.Success;


				// Any object that is not a Workflow passes with no checks.
				var n = to_delete as Workflow;
				if (n == null)
					return result;

				// All reads, updates and deletes below happen inside a read-committed transaction.
				using (var tx = TransactionHelper.NewReadCommitted())
				{

					var msg = "";

					var inquiries_with_workflow = Inquiry.App.GetByParentWorkflowID(n.WorkflowID);
					if (inquiries_with_workflow != null && inquiries_with_workflow.TotalRecords > 0)
						result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Inquirys are using this Workflows",inquiries_with_workflow.TotalRecords));

					var inquirytemplates_with_workflow = InquiryTemplate.App.GetByInitialWorkflowID(n.WorkflowID);
					if (inquirytemplates_with_workflow != null && inquirytemplates_with_workflow.TotalRecords > 0)
						result += ValidationResult.Exception(string.Format("Cannot delete because <b>{0}</b> Inquiry Templates are using this Workflows",inquirytemplates_with_workflow.TotalRecords));

                    // Children of the deleted workflow get a null parent and so become top-level
                    // workflows. Each save adds its result to the collection.
                    var qm1 = QueryModifier.SingleColumnFilter("ParentWorkflowID", n.WorkflowID);
					PagedResult<Workflow.Full> workflows1 = App.Search(qm1);
					foreach( Workflow.Full w in workflows1) {
						w.SetValue("ParentWorkflowID", (Guid?)null);
			            result += Workflow.App.Update(w);
					}

                    var qm2 = QueryModifier.SingleColumnFilter("NextWorkflowID", n.WorkflowID);
					PagedResult<Workflow.Full> workflows2 = App.Search(qm2);
					foreach( Workflow.Full w in workflows2) {
						w.SetValue("NextWorkflowID", (Guid?)null);
			            result += Workflow.App.Update(w);
					}

                    //Workflow join Task Template
                    var counting_wjtt = 0;
                    var wjtts = WorkflowJoinTaskTemplate.App.GetByWorkflowID(n.WorkflowID);
                    if (wjtts != null && wjtts.TotalRecords > 0)
                    {
                        // Without confirmation nothing is deleted; the count only goes into msg
                        // for the prompt.
                        if (Confirmed)
                        {
                            foreach (var f in wjtts)
                                result += WorkflowJoinTaskTemplate.App.Delete(f.WorkflowJoinTaskTemplateID, true);
                        }
                        else
                        {
                            counting_wjtt = wjtts.TotalRecords.Value;
                            if (counting_wjtt > 0)
                                msg += string.Format("<b>{0}</b> Workflow Join Task Templates will also be deleted.<br/>", counting_wjtt);
                        }
                    }

                    //Workflow state
                    var counting_o = 0;
                    var os = WorkflowState.App.GetByWorkflowID(n.WorkflowID);
                    if (os != null && os.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var f in os)
                                result += WorkflowState.App.Delete(f.WorkflowStateID, true);
                        }
                        else
                        {
                            counting_o = os.TotalRecords.Value;
                            if (counting_o > 0)
                                msg += string.Format("<b>{0}</b> Workflow States will also be deleted.<br/>", counting_o);
                        }
                    }

                    // msg is filled only on an unconfirmed pass, so the prompt never appears when
                    // Confirmed is true, and it is added only if nothing failed.
                    if (!string.IsNullOrEmpty(msg) && result.WasSuccessful)
						result.AddResult(new ValidationResult()
									 		{
									 			ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.AreYouSureDelete,
									 			Message = "Are you sure you want to delete this record?<br/><br/>" + msg
									 		});
					
                    // Complete is called only when the result is successful, so a blocking inquiry
                    // or failed update leaves the detach updates above uncommitted with the
                    // transaction.
                    if (result.WasSuccessful)
                        tx.Complete ();

					return result;
				}
			}
		}

		/// <summary>
		/// Extends Workflow with display titles for the foreign keys and with values filled by
		/// queries: TypeTitle by Search, and IsClosed and TaskTemplates by
		/// GetListOfChildrenForParentWithTasks. The constructors hand their argument to
		/// ApplicationCommon.Apply.
		/// </summary>
		[XmlType("WorkflowFull", Namespace = "https://www.jalmevo.com/schemas/WorkflowFull")]
		public class Full : Workflow, IExtend<Workflow, Workflow.Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			#region display variables data properties

			/// <summary>
			/// Filled by the Search projection from the ParentWorkflowTitle column.
			/// </summary>
			[DataField]
			[NiceName("Parent Workflow")]
			public string ParentWorkflowTitle { get; set;}

			[DataField]
			[NiceName("Next Workflow")]
			public string NextWorkflowTitle { get; set;}

			[DataField]
			[NiceName("Checkpoint Filter")]
			public string CheckpointFilterTitle { get; set;}

			#endregion

            public string CheckpointTitle { get; set; }
            public string TypeTitle { get; set; }
            public List<TreeNode> ChildWorkflowTree { get; set; }
            public bool IsClosed { get; set; }
            public int TotalTasksCount { get; set; }
            public int ClosedTasksCount { get; set; }
            public List<TaskTemplateForWorkflow> TaskTemplates { get; set; }

		}		

		#endregion

        #region WorkflowPicklist
        /// <summary>
        /// Builds the workflow dropdown as an indented tree. Roots are sorted by Title, each is
        /// followed by its children sorted by Order, and every depth level adds a "--" prefix.
        /// </summary>
        public class WorkflowPickList : PickList
        {
            /// <summary>
            /// Workflows loaded by the last GetItems call; ProcessWorkflow searches it for children
            /// instead of querying again.
            /// </summary>
            internal List<Workflow.Full> _full = new List<Workflow.Full>();

            /// <summary>
            /// The type is fixed, so assigned values are ignored.
            /// </summary>
            public override System.Type OperatingOnType
            {
                get
                {
                    return typeof(Workflow);
                }
                set
                {

                }
            }

            public override System.Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.WorkflowView);
                }
            }

            /// <summary>
            /// Sorts by Title and, when the key is a ParameterDictionary, filters by workflow type.
            /// WorkflowType is used first, and ParentSystemClassID only when the WorkflowType key
            /// is absent or null.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier qm = new QueryModifier();
                
                Common.Lib.Linq.SortBy sb = new Common.Lib.Linq.SortBy();

                sb.PropertyName = "Title";
                sb.Direction = Common.Lib.Linq.SortDirection.Asc;

                qm.Sorts = new List<Common.Lib.Linq.SortBy>() { sb };

                var parameters = key as ParameterDictionary;
                if (parameters != null)
                {
                    int? WorkflowType = null;

                    // An empty WorkflowType string still takes this branch, so ParentSystemClassID
                    // is skipped and the list stays unfiltered. Convert.ToInt32 throws
                    // FormatException on non-numeric text.
                    if (parameters.ContainsKey("WorkflowType") && parameters["WorkflowType"] != null)
                    {
                        var type = parameters["WorkflowType"].ToString();

                        if (!string.IsNullOrEmpty(type))
                            WorkflowType = Convert.ToInt32(type);
                    }

                    else if (parameters.ContainsKey("ParentSystemClassID") && parameters["ParentSystemClassID"] != null)
                        WorkflowType = Convert.ToInt32(parameters["ParentSystemClassID"]);

                    if (WorkflowType.HasValue)
                    {
                        qm.ColumnFilters = new List<ColumnFilter>();
                        // The type filter value is passed as text, with Type set to "int".
                        qm.ColumnFilters.Add(new ColumnFilter() { PropertyName = "WorkflowType", Type = "int", Value = WorkflowType.ToString() });
                    }
                }
                
                //if workflows have a type defined in the parameters then apply it as a filter, otherwise get all workflows
                //only get parent workflows, all others will be added recursively
                var workflows = Workflow.App.GetByParentWorkflow(null, qm);

                // Only workflows without a parent start a branch, so a workflow whose parent is
                // not in the loaded set never appears in the list.
                if (workflows != null && workflows.PagedData != null)
                {
                    _full = workflows.PagedData;
                    var parents = _full.Where(f => !f.ParentWorkflowID.HasValue).OrderBy(f => f.Title);
                    foreach (var workflow in parents)
                    {
                        // Roots without children are still listed, because ExcludeChildless is
                        // false here.
                        var result = ProcessWorkflow(workflow, 0, false);
                        if (result != null)
                        {
                            items.AddRange(result);
                        }
                    }

                }
                return items;
            }

            /// <summary>
            /// Returns this node followed by its subtree in pre-order. Example: a process titled
            /// Intake at level 2 becomes "----Intake (Workflow Process)". A node with children is
            /// always added before them. A childless node is added only when ExcludeChildless is
            /// false, so true drops leaves but keeps their parents.
            /// </summary>
            internal List<PickListItem> ProcessWorkflow(Workflow.Full workflow, int level, bool ExcludeChildless)
            {
                List<PickListItem> items = new List<PickListItem>();
                string title = "";

                for (int i = 0; i < level; i++)
                    title += "--";

                title += workflow.Title;

                Action add_this_item = () => items.Add(new PickListItem(title + (!workflow.IsStateful ? " (Workflow Group)" : " (Workflow Process)"), workflow.WorkflowID.ToString()));

                var children_order_by = _full.Where(wf => wf.ParentWorkflowID == workflow.WorkflowID).OrderBy(wf => wf.Order);
                var children = children_order_by.ToList();

                if (children.Count > 0)
                {
                    add_this_item();

                    //now do any kids
                    foreach (Workflow.Full child in children)
                    {
                        var child_items = ProcessWorkflow(child, level + 1, ExcludeChildless);

                        if (child_items != null && child_items.Count > 0)
                            items.AddRange(child_items);
                    }

                }
                else if( !ExcludeChildless )
                {
                    add_this_item();
                }

                return items;
            }

        }

        #endregion

        #region OrderedTrait
        /// <summary>
        /// Assigns the next Order among siblings, using tw_Workflows directly rather than the table
        /// passed in.
        /// </summary>
        public class OrderedTrait : Common.Lib.Application.OrderedTrait
        {
            public OrderedTrait(string OrderPerParentPropertyName) : base(OrderPerParentPropertyName) { }
            public override int GetNextOrder<Tdata>(System.Data.Linq.Table<Tdata> things, Guid? ParentID)
            {
                using (var ctx = Workflow.NewDataContext)
                {
                    // The null case uses a literal null comparison, which LINQ to SQL turns into
                    // IS NULL; comparing to a null variable would match no rows.
                    var workflows = ParentID == null ? ctx.tw_Workflows.Where(x => x.ParentWorkflowID == null) : ctx.tw_Workflows.Where(x => x.ParentWorkflowID == ParentID);
                    // Casting to int? makes Max return null for no siblings instead of throwing.
                    // Example: sibling orders 10, 20 and 35 give 45, and no siblings give 10.
                    var MaxOrder = workflows.Select(wf => (int?)wf.Order).Max();
                    return MaxOrder == null ? 10 : (int)(MaxOrder + 10);
                }
            }
        }
        #endregion

        #region Validator

        /// <summary>
        /// Adds two checks on top of the base validation.
        /// </summary>
        public class Validates : Common.Lib.Application.Validates
        {
            public override ValidationResultCollection Validate()
            {
                //Sets result as the basic validation checks
                var result = base.Validate();

                // Only direct self references are caught here; longer loops are rejected by Update
                // and Move.
                var this_one = this.This as Workflow;

                if (this_one.ParentWorkflowID == this_one.WorkflowID) //parent workflow is self
                    result += ValidationResult.InvalidField("ParentWorkflowID", "The workflow cannot be its own parent!");

                if (this_one.NextWorkflowID == this_one.WorkflowID)  //next workflow is self
                    result += ValidationResult.InvalidField("NextWorkflowID", "The workflow cannot be its own next workflow!");

                return result;



            }
        }
        #endregion
    }

}
