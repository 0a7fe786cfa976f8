/*
 * Stores links between one lead-workflow phase entry and a task template, with an Order and audit
 * fields. The nested App class uses these links to drive task handling for a lead.
 * CreateInitialTaskForLead and CancelRemainingTasksForCurrentPhase load the lead and pick a phase.
 * They then call GetForLeadForPhase, which finds the lead's phase entry and lists its template
 * links through GetByLeadWorkflowConfigurationJoinLeadPhaseID, and create or reuse a task per
 * template. ImportFromWorkflow copies template links from a workflow. Every query opens its own
 * PlatformDataContext through NewDataContext and disposes it before returning.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System;
using System.Xml.Serialization;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Collections.Generic;
using System.Transactions;


namespace Galsanex.Platform.Application
{
    [LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.CascadingDelete]
    [OrderedTrait]
    public partial class LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate : GalsanexPlatformObject<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate>
    {



		/// <summary>
		/// Primary key; the NewValue attribute requests a fresh Guid for a new record.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.RealNewGuid), IsRequired, NiceName("Lead Workflow Configuration Join Lead Phase Join Task Template"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
		public Guid LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID { get; set; }

		/// <summary>
		/// Required foreign key to the phase entry, chosen from that entry's picklist;
		/// GetForLeadForPhase and GetActiveListForWorkflow select links by this value.
		/// </summary>
		[PicklistField(PicklistName = typeof(LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationJoinLeadPhasePickList), Mode = PicklistMode.SingleSelection), ForeignKey(typeof(LeadWorkflowConfigurationJoinLeadPhase), "LeadWorkflowConfigurationJoinLeadPhaseID", "LeadWorkflowConfigurationJoinLeadPhaseTitle", "Lead Workflow Configuration Join Lead Phase"), IsRequired, NiceName("Lead Workflow Configuration Join Lead Phase"), Sortable, DataField, DoNotEncode]
		public Guid LeadWorkflowConfigurationJoinLeadPhaseID { get; set; }

		/// <summary>
		/// Required foreign key to the task template; Full carries the template's display text as
		/// TaskTemplateTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(TaskTemplate.TaskTemplatePickList), Mode = PicklistMode.SingleSelection), ForeignKey(typeof(TaskTemplate), "Title", "TaskTemplateTitle", "Task Template"), IsRequired, NiceName("Task Template"), Sortable, DataField, DoNotEncode]
		public Guid TaskTemplateID { get; set; }

		/// <summary>
		/// Sort key within a phase: CreateInitialTaskForLead and GetActiveListForWorkflow order by
		/// it ascending, and ImportFromWorkflow copies it from the workflow's link.
		/// </summary>
		[IsRequired, NiceName("Order"), Sortable, DataField, DoNotEncode, Searchable]
		public int Order { get; set; }
		/// <summary>
		/// Set to the current date and time on a new record through the NewValue attribute.
		/// </summary>
		[IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.RealTodaysDateTime)]
		public DateTime Created { get; set; }

		[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
		public Guid? CreatedBy { get; set; }

		/// <summary>
		/// Also set to the current date and time on a new record.
		/// </summary>
		[IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.RealTodaysDateTime)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
		public Guid? ModifiedBy { get; set; }



        #region CTORS and CLASS FACTORY METHODS

        /// <summary>
        /// The parameterless constructor is used by NewDataContext only to reach the instance
        /// method GetDataContext.
        /// </summary>
        public LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate() { }
        /// <summary>
        /// Wraps a table row; the LINQ projections in App build results this way.
        /// </summary>
        public LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate(tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate obj) : base(obj) { }
        #endregion

        /// <summary>
        /// Returns a new context on each call; CommandTimeout is in seconds, so 36000 allows a
        /// command ten hours. The caller owns the context and must dispose it.
        /// </summary>
        public override DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read yields a separate new context, so callers wrap it in using and never share it
        /// between calls.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                var ret = new LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate().GetDataContext() as PlatformDataContext;
                return ret;
            }
        }

        /// <summary>
        /// Any caller asking this type for its system class id gets an exception; task creation in
        /// App passes the Lead class id instead.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate"; }
        }



        public partial class App : GalsanexCrudApplicationLogic<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full, Guid, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App>
        {


            /// <summary>
            /// The column filter is added to the caller's modifier object itself, so reusing that
            /// modifier later keeps the filter; with null a fresh modifier is used.
            /// </summary>
            public static PagedResult<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full> GetByLeadWorkflowConfigurationJoinLeadPhaseID(Guid LeadWorkflowConfigurationJoinLeadPhaseID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("LeadWorkflowConfigurationJoinLeadPhaseID", typeof(System.Guid).FullName, LeadWorkflowConfigurationJoinLeadPhaseID.ToString()));
                return LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.Search(modifier);
            }
            /// <summary>
            /// Pre-fills the phase-entry key through App.New; ImportFromWorkflow sets the other
            /// fields on the result and then saves it with Update.
            /// </summary>
            public static LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate NewWithLeadWorkflowConfigurationJoinLeadPhaseID(Guid LeadWorkflowConfigurationJoinLeadPhaseID)
            {
                LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate ret = App.New(new ParameterDictionary().AddTo("LeadWorkflowConfigurationJoinLeadPhaseID", LeadWorkflowConfigurationJoinLeadPhaseID));
                return ret;
            }
            /// <summary>
            /// Same filtering as the phase-entry lookup, keyed on the template instead, and the
            /// caller's modifier is changed the same way.
            /// </summary>
            public static PagedResult<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full> GetByTaskTemplateID(Guid TaskTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("TaskTemplateID", typeof(System.Guid).FullName, TaskTemplateID.ToString()));
                return LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.Search(modifier);
            }
            public static LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate NewWithTaskTemplateID(Guid TaskTemplateID)
            {
                LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate ret = App.New(new ParameterDictionary().AddTo("TaskTemplateID", TaskTemplateID));
                return ret;
            }



			/// <summary>
			/// Takes the LeadWorkflowConfigurationJoinLeadPhaseID and TaskTemplateID of an 
			/// existing record that creates a link between a LeadWorkflowConfigurationJoinLeadPhase table and a TaskTemplate table.
			/// Returns the first matching LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate record.
			/// </summary>
			/// <returns>LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate</returns>
			public static LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate Get(Guid LeadWorkflowConfigurationJoinLeadPhaseID, Guid TaskTemplateID)
            {
                // FirstOrDefault runs the query while the context is still open and gives null
                // when no link joins the two ids.
                using (var ctx = NewDataContext)
                {
					var r = ctx.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Where(x => x.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID && x.TaskTemplateID == TaskTemplateID)
					 .Select(x => new LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate(x));
					return r.FirstOrDefault();
                }
            }

            public static List<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate> GetForLeadWorkflowConfiguration(Guid LeadWorkflowConfigurationID)
            {

                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Filters through the navigation to the phase entry, so links of every phase
                    // in the configuration come back; ToList runs the query before the context is
                    // disposed.
                    var q = ctx.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates.Where(x => x.tw_LeadWorkflowConfigurationJoinLeadPhase.LeadWorkflowConfigurationID == LeadWorkflowConfigurationID).Select(x => new LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate(x));
                    return q.ToList();
                }

            }

            /// <summary>
            /// Creates at most one task: the one for the lowest-Order template of the lead's last
            /// phase. A missing lead, no last phase or no links returns Success without creating
            /// anything. Exceptions other than TaskAlreadyExists propagate to the caller.
            /// </summary>
            public static ValidationResultCollection CreateInitialTaskForLead(Guid LeadID)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                var ld = GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.
                            GetFull(LeadID);
                if (ld == null || ld.LastLeadPhaseID == null)
                    return ret;
                Guid LeadPhaseID = ld.LastLeadPhaseID.Value;
                var lWCJLPs = GetForLeadForPhase(LeadID, LeadPhaseID);
                if (lWCJLPs != null && lWCJLPs.Count > 0)
                {

                    // Sorting by Order and then breaking after the first pass picks the lowest
                    // Order; with links at orders 3, 1 and 2, only the template at order 1 is
                    // used.
                    foreach (var spJTT in lWCJLPs.OrderBy(x => x.Order))
                    {
                        Task.Full nTsk = null;
                        try
                        {
                            // The due date computed from the template is normalized again to a
                            // work day before the task is saved; the save result is merged into
                            // ret.
                            nTsk = Task.App.CreateFromTemplateWithNormalizedDueDate(spJTT.TaskTemplateID, 
                                                          null, PermissionHelper.CurrentUserID.ToString(), 
                                                          LeadID, new Lead().GetSystemClassId());
                            nTsk.DueDateTime = TaskTemplate.App.NormalizeToWorkDay(nTsk.DueDateTime);
                            ret += GalsanexCrudApplicationLogic<Task, tw_Task, Task.Full, Guid, Task.App>.
                                Update(nTsk);
                        }
                        catch (TaskAlreadyExists tae)
                        {
                            // An existing task for this template counts as done: ret is left
                            // unchanged and no update is made.
                            nTsk = new Task.Full(tae.ExistingTask);
                        }

                        // Stops after the first template whatever the outcome, success or existing
                        // task.
                        break;
                    }
                }
                return ret;
            }

            /// <summary>
            /// Codes of lead statuses that mark a phase as finished or skipped; when the lead's
            /// last status has one of these codes, CancelRemainingTasksForCurrentPhase targets the
            /// next phase instead of the last one.
            /// </summary>
            public static readonly List<string> _STATUS_USE_NEXT_PHASE_FOR_CANCEL = new List<string>() { new InitialContactCompletedLeadStatus().UniqueCode, 
                new InitialContactSkippedLeadStatus().UniqueCode, 
                new InquiryCompletedLeadStatus().UniqueCode, 
                new InquirySkippedLeadStatus().UniqueCode,
                new ApplicationSkippedLeadStatus().UniqueCode, 
                new ApplicationCompletedLeadStatus().UniqueCode, 
                new ApplicationDecisionSkippedLeadStatus().UniqueCode, 
                new ApplicationDecisionAcceptedLeadStatus().UniqueCode,
                new ContractSkippedLeadStatus().UniqueCode,
                new ContractReturnedLeadStatus().UniqueCode,
                new EnrollmentCompletedLeadStatus().UniqueCode, 
                new EnrollmentSkippedLeadStatus().UniqueCode, 
            };

            /// <summary>
            /// Cancels the open tasks of one phase's templates for a lead. The phase is the lead's
            /// last phase, or the next phase when the last status is listed above and a next phase
            /// exists. Returns Success without action when the lead or its last phase is missing.
            /// </summary>
            public static ValidationResultCollection CancelRemainingTasksForCurrentPhase(Guid LeadID)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                var ld = GalsanexCrudApplicationLogic<Lead, tw_Lead, Lead.Full, Guid, Lead.App>.
                            GetFull(LeadID);
                if (ld == null || ld.LastLeadPhaseID == null)
                    return ret;
                Guid LeadPhaseID = ld.LastLeadPhaseID.Value;

                var lStatus = ld.LastLeadStatusID == null ? null : GalsanexCrudApplicationLogic<LeadStatus, tw_LeadStatus, LeadStatus.Full, Guid, LeadStatus.App>.Get(ld.LastLeadStatusID.Value);
                // A missing status gives a count of zero, so the current phase is kept.
                var filteredCount = lStatus == null ? 0 : _STATUS_USE_NEXT_PHASE_FOR_CANCEL.Where(x => x == lStatus.Code).Count();
                var usePhaseAfterCurrent = filteredCount > 0;
                if (usePhaseAfterCurrent)
                {
                    var nextPhase = LeadPhase.App.GetNextPhaseForLead(LeadID);
                    // When GetNextPhaseForLead returns null, the lead's last phase is used after
                    // all.
                    if (nextPhase != null)
                        LeadPhaseID = nextPhase.LeadPhaseID;
                }

                var lWCJLPs = GetForLeadForPhase(LeadID, LeadPhaseID);
                if (lWCJLPs != null && lWCJLPs.Count > 0)
                {

                    // Links are walked in query order, not by Order. A template with no task yet
                    // gets one created and saved, then normally cancelled at once.
                    foreach (var spJTT in lWCJLPs)
                    {
                        Task.Full nTsk = null;
                        try
                        {
                            nTsk = Task.App.CreateFromTemplate(spJTT.TaskTemplateID,
                                                          null, PermissionHelper.CurrentUserID.ToString(),
                                                          LeadID, new Lead().GetSystemClassId());
                            ret += GalsanexCrudApplicationLogic<Task, tw_Task, Task.Full, Guid, Task.App>.
                                Update(nTsk);

                        }
                        catch (TaskAlreadyExists tae)
                        {
                            nTsk = new Task.Full(tae.ExistingTask);
                        }
                        // ret accumulates across all templates, so after any failed save or
                        // cancel, later tasks are still created but no longer cancelled. Tasks
                        // that are already completed, cancelled or closed are left as they are.
                        if (ret.WasSuccessful && !nTsk.CompletedDateTime.HasValue 
                            && !nTsk.CancelledDateTime.HasValue 
                            && (nTsk.ClosedBy == null && nTsk.IsClosed == false))
                        {
                            ret += Task.App.Cancel(nTsk.TaskID);
                        }
                    }
                }
                return ret;
            }



            /// <summary>
            /// Uses the first phase entry from the lead's configuration whose phase matches.
            /// Returns null when there is none, which is why both callers test for null before
            /// counting.
            /// </summary>
            public static List<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full> GetForLeadForPhase(Guid LeadID , Guid LeadPhaseID)
            {
                using (var ctx = LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.NewDataContext)
                {
                    var l = LeadWorkflowConfigurationJoinLeadPhase.App.GetForLead(LeadID).Where(x => x.LeadPhaseID == LeadPhaseID).FirstOrDefault();
                    if (l != null)
                    {

                        // No modifier is passed, so Search runs with its default settings and
                        // PagedData holds what it returns.
                        PagedResult<Full> lWCJLPs = GetByLeadWorkflowConfigurationJoinLeadPhaseID(l.LeadWorkflowConfigurationJoinLeadPhaseID, null);
                        return lWCJLPs.PagedData;
                    }
                    return null;

                }
            }

            /// <summary>
            /// Creates copies of existing WorkflowJoinTaskTemplate data in this table 
            /// while preserving as much of the integrity of the data as possible.
            /// </summary>
            /// <param name="LeadWorkflowConfigurationJoinLeadPhaseID"></param>
            /// <param name="WorkflowID"></param>
            /// <returns></returns>
            public static ValidationResultCollection ImportFromWorkflow(Guid LeadWorkflowConfigurationJoinLeadPhaseID, Guid? WorkflowID)
            {
                // Both inputs are checked before returning, so a call missing both gets both
                // messages in one result.
                ValidationResultCollection ret = ValidationResultCollection.Success;

                if (LeadWorkflowConfigurationJoinLeadPhaseID == Guid.Empty)
                    ret.AddResult("LeadWorkflowConfigurationJoinLeadPhaseID", "Was not provided!!");

                if (WorkflowID == null)
                    ret.AddResult("WorkflowID", "Please indicate the workflow to copy Task Templates from.");
                if (ret.WasSuccessful == false)
                    return ret;

                // Links already on the phase entry are read once, before the loop, and each
                // workflow template is compared against this set.
                var existing = GetByLeadWorkflowConfigurationJoinLeadPhaseID(LeadWorkflowConfigurationJoinLeadPhaseID,null);

                var workflowTemplates = WorkflowJoinTaskTemplate.App.GetByWorkflowID(WorkflowID.Value,null);
                foreach (var tpl in workflowTemplates)
                {
                    // Templates already linked are skipped. Example: with A and B linked and a
                    // workflow holding A and C, only C is added, taking the workflow's Order for
                    // C.
                    var matching = existing.Where(x => x.TaskTemplateID == tpl.TaskTemplateID);
                    if (matching.Count() > 0)
                        continue;

                    var impt = NewWithLeadWorkflowConfigurationJoinLeadPhaseID(LeadWorkflowConfigurationJoinLeadPhaseID);
                    impt.TaskTemplateID = tpl.TaskTemplateID;
                    impt.Order = tpl.Order;
                    // Each new link is saved on its own, and its result is merged into ret. A
                    // failure does not stop the remaining imports.
                    ret += App.Update(impt);
                }

                return ret;
            }


            /// <summary>
            /// The phase's active task templates in the phase's order, each with the state of the
            /// lead's task made from it (the newest one): IsClosed, due, completed and cancelled
            /// dates. A template with no task for the lead is open.
            /// </summary>
            public static List<TaskTemplateForWorkflow> GetActiveListForWorkflow(Guid LeadWorkflowConfigurationJoinLeadPhaseID, Guid LeadID)
            {
                var rows = new List<TaskTemplateForWorkflow>();
                using (var ctx = NewDataContext)
                {
                    // Inactive templates are dropped by the join filter, so they never appear even
                    // when linked.
                    var templates = from j in ctx.tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplates
                                    join t in ctx.tw_TaskTemplates on j.TaskTemplateID equals t.TaskTemplateID
                                    where j.LeadWorkflowConfigurationJoinLeadPhaseID == LeadWorkflowConfigurationJoinLeadPhaseID && t.Active
                                    orderby j.Order
                                    select t;
                    // ToList finishes reading the templates before the per-template task queries
                    // run on the same context. That costs one extra query per template.
                    foreach (var t in templates.ToList())
                    {
                        var row = new TaskTemplateForWorkflow();
                        row.CopyProperties(new TaskTemplate(t));
                        // Matches tasks by parent lead and source template and keeps the one with
                        // the latest Created.
                        var task = ctx.tw_Tasks.Where(x => x.ParentID == LeadID && x.CreatedFromTaskTemplateID == t.TaskTemplateID).OrderByDescending(x => x.Created).FirstOrDefault();
                        if (task != null)
                        {
                            row.TaskID = task.TaskID;
                            row.IsClosed = task.IsClosed;
                            row.DueDate = task.DueDateTime;
                            row.CompletedDateTime = task.CompletedDateTime;
                            row.CancelledDateTime = task.CancelledDateTime;
                        }
                        rows.Add(row);
                    }
                }
                return rows;
            }
		}


        public class SystemFilters {

        }


		/// <summary>
        /// This class brings in all data from FK tables.
        /// </summary>
        [XmlType("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateFull", Namespace = "https://www.schemas.example/schemas/LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateFull")]
        public class Full : LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, IExtend<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full>
        {
            public Full() { }
            /// <summary>
            /// Fills the properties from a single object through ApplicationCommon.Apply; the array
            /// overload does the same from several sources.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
			[DataField, NiceName("Lead Workflow Configuration Join Lead Phase")]
			public String LeadWorkflowConfigurationJoinLeadPhaseTitle { get; set; }
			[DataField, NiceName("Task Template")]
			public String TaskTemplateTitle { get; set; }
        }

        public class LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplatePickList : PickList
        {

            /// <summary>
            /// Lists links sorted by ModifiedBy. A ParameterDictionary key with a non-null link id
            /// narrows the search to that id; any other key object is treated as an empty
            /// dictionary.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();
                QueryModifier query_modifier = QueryModifier.EnsureDefaultSorting(null, "ModifiedBy");

                PagedResult<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full> resultlist = null;
                bool query_db = true;


                ParameterDictionary param_dict = key as ParameterDictionary ?? new ParameterDictionary();
                if (param_dict != null)
				{
				}
				
				if (param_dict != null && param_dict.ContainsKey("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID"))
				{
					Object tpv = param_dict["LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID"];
					if (tpv != null)
						query_modifier.AddSearch("LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID", tpv.ToString());
				}
				

                if (query_db)
                    resultlist = GalsanexCrudApplicationLogicBase<LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, tw_LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.Full, LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App>.Search(query_modifier);

                if (resultlist == null || resultlist.TotalRecords == 0)
                {
                    // A single placeholder item with a null value stands in for an empty result so
                    // the list is never empty.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (var r in resultlist)
                        items.Add(new PickListItem(Convert.ToString(r.ModifiedBy), Convert.ToString(r.LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateID)) );
                    return items;
                }
            }

            /// <summary>
            /// The setter ignores any value, so the operating type stays fixed.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplateView); } }
        }


        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects of any other type pass with Success. For a link, the work runs in a
            /// read-committed TransactionScope that is completed only when the result is still
            /// successful; otherwise disposing the scope rolls it back.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                var baseObj = to_delete as LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate;
                if (baseObj == null)
                    return ret;

                using (TransactionScope tran = TransactionHelper.NewReadCommitted()){

                    String RelatedRecords = "";


                    //If there are related Records that will also be deleted then 
                    //ask the user if they are really sure.
                    if (!string.IsNullOrEmpty(RelatedRecords) && ret.WasSuccessful)
                        ret.AddResult(new ValidationResult() 
                            { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Think, 
                                Message = "Are you sure you want to delete this record?<br/><br/>" + RelatedRecords });

                    //If after all that everything is still fine, Complete the transaction.
                    if (ret.WasSuccessful)
                        tran.Complete();

                    return ret;
                }

            }


        }

    }
}
