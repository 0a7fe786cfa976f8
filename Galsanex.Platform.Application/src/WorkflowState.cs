/*
 * Records which workflow an item of any system class is in, with who started and completed it and
 * when, and provides the queries and save rules for those records. The attributed properties map
 * onto tw_WorkflowState rows. The nested App class reads through search_query or direct LINQ over
 * a new PlatformDataContext, and writes through the base CRUD Update, often inside a
 * read-committed transaction that completes only while the ValidationResultCollection stays
 * successful. Full adds display titles and editor details that PostExecute fills in, and Composite
 * pairs a target state with a join state. MoveToNextState completes a state and opens a state for
 * the workflow's NextWorkflowID on the same parent item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Web.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using System.Data.Linq;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    [JoinTrait(typeof(tw_WorkflowState), typeof(WorkflowStatesTrait))]
    [GenerateOrder("WorkflowStateID", "WorkflowID", "ParentID", "ParentSystemClassID", "Title", "StartedDateTime",
        "StartedBy", "CompletedDateTime", "CompletedBy")]
    [WorkflowState.CascadingDelete]
    public partial class WorkflowState : GalsanexPlatformObject<WorkflowState, tw_WorkflowState>, IFilterable
    {
        #region Properties
        /// <summary>
        /// Primary key, given a fresh Guid when a new object is made. It is hidden and disabled in
        /// the editor, so users never type it.
        /// </summary>
        [PrimaryKey(), NewValue(NewValue.SpecialValue.NewGuid), IsRequired()]
        [NiceName("Workflow State"), Sortable(), DataField(), DoNotEncode(), Hidden(), Disabled()]
        public Guid WorkflowStateID { get; set; }

        /// <summary>
        /// Points at the owning Workflow, whose Title is exposed as WorkflowTitle. Update(Guid,
        /// ParameterDictionary) refuses new states whose workflow is missing, not stateful, or
        /// meant for a different item type.
        /// </summary>
        [PicklistField(PicklistName = typeof(Workflow.WorkflowPickList), Mode = PicklistMode.Autocomplete, DisableFinder = true)]
        [ForeignKey(typeof(Galsanex.Platform.Application.Workflow), "Title", "WorkflowTitle", "Workflow")]
        [IsRequired()]
        [NiceName("Workflow"), Sortable(), DataField(), DoNotEncode()]
        public Guid WorkflowID { get; set; }

        /// <summary>
        /// Id of the item the state belongs to. It has no ForeignKey attribute; the item's type
        /// comes from ParentSystemClassID, and SystemClass.App.GetParent and PostExecute use that
        /// pair to reach the item.
        /// </summary>
        [IsRequired()]
        [NiceName("Item Title"), Sortable(), DataField(), DoNotEncode()]
        public Guid ParentID { get; set; }

        /// <summary>
        /// System class id of the parent item. For a new state it must equal the integer parsed
        /// from the workflow's WorkflowType.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Galsanex.Platform.Application.SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired()]
        [NiceName("Item Type"), Sortable(), DataField(), DoNotEncode()]
        public int ParentSystemClassID { get; set; }

        /// <summary>
        /// Starts as an empty string. Update(Guid, ParameterDictionary) fills it from the parent
        /// item when it is still empty, and UpdateStateTitlesFor rewrites it for every state of a
        /// parent.
        /// </summary>
        [NiceName("Title"), Sortable, DataField(), DoNotEncode(), Searchable, StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// Stored as a formatted string, not a DateTime. The minimum-date string is the new-object
        /// sentinel, which Update(Guid, ParameterDictionary) replaces with the current UTC time.
        /// </summary>
        [IsRequired()]
        [NiceName("Started On"), Sortable(), DataField(), DoNotEncode()]
        [NewValue(NewValue.SpecialValue.MinDateTimeString)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDate]
        [Searchable]
        public string StartedDateTime { get; set; }

        /// <summary>
        /// Provider user key of the starter. Update(Guid, ParameterDictionary) fills it from the
        /// logged-in user when it is Guid.Empty, and PostExecute turns it into StartedByTitle.
        /// </summary>
        [IsRequired()]
        [NiceName("Started By"), Sortable(), DataField(), DoNotEncode()]
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.User.UserPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Galsanex.Platform.Application.User), "Username", "StartedByTitle", "Started By")]
        public Guid StartedBy { get; set; }

        /// <summary>
        /// A null value marks the state as open. GetIncompleteListForWorkflow, GetAllIncomplete,
        /// GetIncompleteListForParent and Complete all test for null.
        /// </summary>
        [NiceName("Completed On"), Sortable(), DataField(), DoNotEncode()]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [ManagedDate]
        [Searchable]
        public string CompletedDateTime { get; set; }

        /// <summary>
        /// Nullable; stays null while the state is open and is set together with CompletedDateTime.
        /// </summary>
        [NiceName("Completed By"), Sortable(), DataField()]
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.User.UserPickList), Mode = PicklistMode.Dropdown)]
        [ForeignKey(typeof(Galsanex.Platform.Application.User), "Username", "CompletedByTitle", "Completed By")]
        public Guid? CompletedBy { get; set; }

        /// <summary>
        /// Audit stamp, disabled in the editor and defaulting to the minimum date on new objects.
        /// </summary>
        [IsRequired()]
        [NiceName("Created"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        [NewValue(NewValue.SpecialValue.MinDateTimeString)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Created { get; set; }

        [NiceName("Created By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public Guid? CreatedBy { get; set; }

        /// <summary>
        /// Audit stamp of the last change, disabled in the editor like Created.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        [NewValue(NewValue.SpecialValue.MinDateTimeString)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable(), DataField(), DoNotEncode(), Disabled()]
        public Guid? ModifiedBy { get; set; }
        #endregion

        #region methods
        /// <summary>
        /// Parameterless constructor, used by NewDataContext and by code that fills properties one
        /// by one.
        /// </summary>
        public WorkflowState()
            : base()
        {
        }

        /// <summary>
        /// Wraps a tw_WorkflowState row, as the LINQ projections in App do with new
        /// WorkflowState(ws).
        /// </summary>
        public WorkflowState(tw_WorkflowState obj)
            : base(obj)
        {

        }

        /// <summary>
        /// Each call opens a new context on the configured connection string. CommandTimeout is in
        /// seconds, so 36000 allows a command to run up to ten hours before it is cancelled.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            var ctx = new PlatformDataContext(GetConnectionString());
            ctx.CommandTimeout = 36000;
            return ctx;
        }

        /// <summary>
        /// Each read builds a throwaway WorkflowState only to get a fresh context, so every caller
        /// owns the returned context and disposes it in a using block.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                return new WorkflowState().GetDataContext() as PlatformDataContext;
            }
        }

        /// <summary>
        /// Editor view the framework opens for this type; the picklist's FinderType returns the
        /// same view.
        /// </summary>
        public override Type GetEditorViewType()
        {
            return typeof(Views.WorkflowStateView);
        }

        /// <summary>
        /// Counts rows that match a saved filter: the id goes into QueryModifier.FilterID,
        /// search_query builds the base query, Apply adds the filter, and Count runs on the
        /// database.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier
            {
                FilterID = FilterIDOrFilterConditionID,
            };
            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);
                var c = query.Apply(ctx, modifier).Count();
                return c;
            }
        }

        /// <summary>
        /// Fixed system class id for this type, returned without any lookup.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 601;
        }

        /// <summary>
        /// Name under which permissions for this type are checked.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                return "WorkflowState";
            }
        }

        public new partial class App : GalsanexCrudApplicationLogic<WorkflowState, tw_WorkflowState, Full, Guid, App>
        {

            #region static methods

            /// <summary>
            /// Adds a ParentSystemClassID column filter to the given modifier, so a caller's
            /// modifier is changed in place; null gets a fresh one. The value is passed as its
            /// string form with the type name System.Int32.
            /// </summary>
            public static Galsanex.Common.Lib.PagedResult<WorkflowState.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Builds an unsaved state with ParentSystemClassID preset through the parameter
            /// dictionary given to New.
            /// </summary>
            public static WorkflowState NewWithParentSystemClassID(int ParentSystemClassID)
            {
                var obj = New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
                return obj;
            }

            /// <summary>
            /// Same pattern as GetByParentSystemClassID, filtering on WorkflowID with the
            /// System.Guid type name.
            /// </summary>
            public static PagedResult<Full> GetByWorkflowID(Guid WorkflowID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("WorkflowID", "System.Guid", WorkflowID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Builds an unsaved state with only WorkflowID preset.
            /// </summary>
            public static WorkflowState NewWithWorkflowID(Guid WorkflowID)
            {
                var obj = New(new ParameterDictionary().AddTo("WorkflowID", WorkflowID));
                return obj;
            }

            /// <summary>
            /// Builds an unsaved state and sets its parent pair directly. Callers must still save
            /// it, as AddTo and NewComposite do.
            /// </summary>
            public static WorkflowState New(Guid ParentID, int ParentSystemClassID)
            {
                var stf = New();
                stf.ParentID = ParentID;
                stf.ParentSystemClassID = ParentSystemClassID;
                return stf;
            }


            /// <summary>
            /// Adds a ParentID filter to the modifier, which is created when null, and runs the
            /// standard search.
            /// </summary>
            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Makes sure a state with the given id exists for the parent. It scans the search
            /// result for that id; if none matches, a new state with that exact id and parent pair
            /// is saved and its validation result returned, otherwise Success is returned with
            /// nothing written.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid WorkflowStateID, Guid ParentID, int ParentSystemClassID)
            {
                bool found = false;
                var existing = GetByParentID(ParentID, null);
                if (existing != null && existing.TotalRecords > 0)
                {
                    foreach (var wfs in existing)
                    {
                        if (wfs.WorkflowStateID == WorkflowStateID)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    var obj = WorkflowState.App.New(ParentID, ParentSystemClassID);
                    obj.WorkflowStateID = WorkflowStateID;

                    return WorkflowState.App.Update(obj);
                }
                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every state of a parent in one transaction. Results accumulate into vs and
            /// the loop stops at the first failed delete. The transaction is completed only when
            /// all deletes succeeded, so a failure rolls back the earlier ones.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var vs = ValidationResultCollection.Success;
                    var existing = GetByParentID(ParentID, null);
                    if (existing != null)
                    {
                        foreach (var wfs in existing)
                        {
                            var vsone = WorkflowState.App.Delete(wfs, true);
                            vs += vsone;
                            if (!vsone.WasSuccessful)
                            {
                                break;
                            }
                        }
                    }
                    if(vs.WasSuccessful)
                        trans.Complete();
                    return vs;
                }
            }

            /// <summary>
            /// For a composite workflow object, save each part atomically.
            /// </summary>
            /// <param name="comp"></param>
            /// <returns></returns>
            public static ValidationResultCollection Update(WorkflowState.Composite comp)
            {
                // Saves Target first and saves Join only if Target succeeded. Both saves share one
                // transaction that is completed only on overall success.
                var vrc = ValidationResultCollection.Success;
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    vrc += WorkflowState.App.Update(comp.Target);
                    if (vrc.WasSuccessful)
                    {
                        vrc += WorkflowState.App.Update(comp.Join);
                    }
                    if (vrc.WasSuccessful)
                        trans.Complete();
                }
                return vrc;
            }

            /// <summary>
            /// Composite search narrowed to one parent. The Where is added before Apply, so paging
            /// and sorting from the modifier run over that parent's rows only.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Joins the search query to a second copy of itself on WorkflowStateID and projects
            /// each pair into a Composite. Both sides use the same modifier, and every projected
            /// field, including the three title fields, is taken from the left side.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                var states = WorkflowState.App.search_query(ctx, modifier);
                var joins = WorkflowState.App.search_query(ctx, modifier);
                var query = states.Join(joins, obj => obj.WorkflowStateID,
                    t => t.WorkflowStateID,

                    (obj, t) => new Composite
                    {
                        WorkflowStateID = obj.WorkflowStateID,
                        WorkflowID = obj.WorkflowID,
                        ParentID = obj.ParentID,
                        ParentSystemClassID = obj.ParentSystemClassID,
                        Title = obj.Title,
                        StartedDateTime = obj.StartedDateTime,
                        StartedBy = obj.StartedBy,
                        CompletedDateTime = obj.CompletedDateTime,
                        CompletedBy = obj.CompletedBy,
                        Created = obj.Created,
                        CreatedBy = obj.CreatedBy,
                        Modified = obj.Modified,
                        ModifiedBy = obj.ModifiedBy,
                        ParentSystemClassTitle = obj.ParentSystemClassTitle,
                        WorkflowTitle = obj.WorkflowTitle,
                        ParentTitle = obj.ParentTitle
                    }
                );

                return query;
            }

            /// <summary>
            /// Filters by both ParentID and WorkflowStateID through column filters, then returns
            /// the first composite or null when nothing matches.
            /// </summary>
            public static Composite Get(Guid WorkflowStateID, Guid ParentID)
            {
                var qm = new QueryModifier();
                qm.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
                qm.AddColumnFilter(new ColumnFilter("WorkflowStateID", "System.Guid", WorkflowStateID.ToString()));
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, qm).Select(s => s);
                    return query.Apply(ctx, qm).FirstOrDefault();
                }
            }

            /// <summary>
            /// Creates a new target state, then a join state for the parent, and gives the join the
            /// target's WorkflowStateID so both halves share one key. Nothing is saved here.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                var target = App.New();
                var join = WorkflowState.App.New(ParentID, ParentSystemClassID);
                join.WorkflowStateID = target.WorkflowStateID;
                var obj = new WorkflowState.Composite(target, join);
                return obj;
            }

            /// <summary>
            /// Use this to create a new composite object with ParentID and a ParentSystemClassID assigned.  In addition we
            /// apply an attributed expanding dictionary to the object, so that it's appropriate.
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="From"></param>
            /// <returns></returns>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                // When the target type carries an ExpandsTrait, the dictionary that trait expands
                // from From is applied onto the composite. Otherwise the composite is returned as
                // NewComposite(ParentID, ParentSystemClassID) made it.
                var obj = NewComposite(ParentID, ParentSystemClassID);
                var ct = TraitAttribute.CreateOn<ExpandsTrait, WorkflowState>(obj.Target);
                if (ct != null)
                    obj.ApplyDictionary(ct.Expand(From));
                return obj;
            }

            /// <summary>
            /// Updates a composite object (that is, target and join) atomically.
            /// </summary>
            /// <param name="obj"></param>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                // Copies the composite's values into two separate WorkflowState objects and saves
                // the target. If the save throws FoundSimilar, the join takes the WorkflowStateID
                // of the similar existing record and vrc stays as it was. The join is then saved
                // if vrc is still successful, and everything commits together.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var tgt = new WorkflowState();
                    tgt.CopyProperties(obj);
                    var join = new WorkflowState();
                    join.CopyProperties(obj);
                    var vrc = ValidationResultCollection.Success;
                    try
                    {
                        vrc += WorkflowState.App.Update(tgt);
                    }
                    catch (FoundSimilar fs)
                    {
                        join.WorkflowStateID = fs.SimilarObject.GetValue<Guid>("WorkflowStateID");
                    }
                    if (vrc.WasSuccessful)
                        vrc += WorkflowState.App.Update(join);

                    if (vrc.WasSuccessful)
                        trans.Complete();
                    return vrc;
                }
            }

            /// <summary>
            /// Reads tw_WorkflowStates directly, without search_query or PostExecute, and returns
            /// the first state of that workflow on that parent, or null.
            /// </summary>
            public static WorkflowState GetByParentIDAndWorkflowID(Guid ParentID, Guid WorkflowID)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from ws in ctx.tw_WorkflowStates
                                where ws.ParentID == ParentID
                                && ws.WorkflowID == WorkflowID
                                select new WorkflowState(ws);

                    return query.FirstOrDefault();
                }
            }

            /// <summary>
            /// Returns the existing state of this workflow on the parent if there is one. Otherwise
            /// it builds a new state started now by the current user, or by a fixed membership
            /// account when nobody is logged in. The new object is not saved; the caller must pass
            /// it to Update.
            /// </summary>
            public static WorkflowState CreateNewWorkflowStateFor(Guid ParentID, int ParentSystemClassID, string Title, Guid WorkflowID)
            {
                var u = PermissionHelper.GetUser();
                if (u == null)
                    u = Membership.GetUser("JalmeVo");

                WorkflowState existing = GetByParentIDAndWorkflowID(ParentID, WorkflowID);
                if (existing != null)
                    return existing;
                else
                {
                    var obj = New();
                    obj.WorkflowID = WorkflowID;
                    obj.Title = Title;
                    obj.StartedBy = (Guid)u.ProviderUserKey;
                    obj.StartedDateTime = DateTime.UtcNow.ToProperString();

                    obj.ParentID = ParentID;
                    obj.ParentSystemClassID = ParentSystemClassID;

                    return obj;
                }

            }

            /// <summary>
            /// Like GetByParentIDAndWorkflowID but returns every matching state, so an empty list
            /// means none.
            /// </summary>
            public static List<WorkflowState> GetForWorkflowByParent(Guid WorkflowID, Guid ParentID)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from ws in ctx.tw_WorkflowStates
                                where ws.ParentID == ParentID
                                && ws.WorkflowID == WorkflowID
                                select new WorkflowState(ws);

                    return query.ToList();
                }
            }

            /// <summary>
            /// The workflow's states that are not completed.
            /// </summary>
            public static PagedResult<Full> GetIncompleteListForWorkflow(Guid WorkflowID, QueryModifier modifier = null)
            {
                // Open states of one workflow: the WorkflowID and null CompletedDateTime
                // conditions are added before the modifier's paging and sorting are applied.
                using (var ctx = NewDataContext)
                {
                    return search_query(ctx, modifier).Where(x => x.WorkflowID == WorkflowID && x.CompletedDateTime == null).Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The open workflow states of inquiries, leaving out each inquiry's latest started
            /// one.
            /// </summary>
            public static List<WorkflowState> GetAllButLastOpenInquiryWorkflowStates(QueryModifier modifier)
            {
                // The inquiry class id is read from a new Inquiry instance, so it follows whatever
                // that type reports.
                int inquiryClassID = new Inquiry().GetSystemClassId();
                using (var ctx = NewDataContext)
                {
                    // ToList loads all open inquiry states first, so the grouping and ordering
                    // below run in memory. For a parent whose open states started at 08:00, 09:00
                    // and 10:00, ordering descending and skipping one returns the 09:00 and 08:00
                    // states, leaving the 10:00 one open. This assumes the date strings order the
                    // same way as the dates they hold.
                    var open = ctx.tw_WorkflowStates.Where(x => x.ParentSystemClassID == inquiryClassID && x.CompletedDateTime == null).ToList();
                    return open.GroupBy(x => x.ParentID)
                        .SelectMany(g => g.OrderByDescending(x => x.StartedDateTime).Skip(1))
                        .Select(x => new WorkflowState(x)).ToList();
                }
            }

            /// <summary>
            /// Stamps every state returned by GetAllButLastOpenInquiryWorkflowStates as completed
            /// and saves them oldest first. The loop does not stop on a failed save, and count is
            /// the number of saves attempted.
            /// </summary>
            public static ValidationResultCollection CloseAllButLastForInquiry()
            {
                using (var ctx = NewDataContext)
                {
                    var wfsa = WorkflowState.App.GetAllButLastOpenInquiryWorkflowStates(null);
                    int count = 0;
                    // One timestamp, normalized to the client's timezone, is computed once and
                    // shared by all the states closed in this run.
                    var date = ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();
                    var vs = ValidationResultCollection.Success;

                    foreach (var wfs in wfsa.OrderBy(x => x.StartedDateTime))
                    {
                        wfs.CompletedDateTime = date;
                        vs += WorkflowState.App.Update(wfs);
                        count++;
                    }
                    if (vs.WasSuccessful)
                        vs.Message = string.Format("Closed {0} inquiry workflow processes.", count);
                    return vs;
                }
            }
            #endregion


            #region object methods

            /// <summary>
            /// Main save path, used for both new and existing states. A new state is checked
            /// against its workflow first. Then defaults are filled, other open states may be
            /// completed, the row is saved and the workflow's average time is recalculated, all in
            /// one transaction.
            /// </summary>
            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                var ret = ValidationResultCollection.Success;


                //
                // Get orphan
                WorkflowState obj = Get(PrimaryKeyID);
                // Only a state with no stored row goes through the workflow checks; existing rows
                // skip straight to applying Changes.
                if (obj == null)
                {
                    // A missing WorkflowID or ParentSystemClassID comes back as an exception
                    // result, but a WorkflowID naming no workflow throws.
                    var wid = Changes.GetValueOr<Guid?>("WorkflowID", null);
                    if (wid == null)
                        return ValidationResultCollection.CreateException("Please provide a workflow!");

                    Workflow workflow = Workflow.App.Get((Guid)wid);
                    if (workflow == null)
                        throw new Exception("The workflow assigned to this state does not exist!");

                    // Ensure the workflow is one to which states can be added!
                    if (workflow.IsStateful == false)
                    {
                        return ValidationResultCollection.CreateException("States cannot be added to the workflow <b>" + workflow.Title + "</b>");
                    }

                    // ParentSystemClassID must come from Changes here, because there is no stored
                    // row to take it from.
                    var pad = Changes.GetValueOr<int?>("ParentSystemClassID", null);

                    if (pad == null)
                        return ValidationResultCollection.CreateException("A ParentSystemClassID is required to save Workflow Processes, but none was provided.");

                    // Ensure the parent system class type of the workflow matches what's on the
                    // item!
                    int pscid = int.Parse(workflow.WorkflowType);
                    // WorkflowType holds the target system class id as text, and int.Parse throws
                    // if it is not numeric. For example, WorkflowType "12" only accepts states
                    // whose ParentSystemClassID is 12; otherwise the error names both class nice
                    // names.
                    if (pscid != (int)pad)
                    {
                        string wrkty = SystemClass.App.GetNiceName(pscid);
                        string psty = SystemClass.App.GetNiceName((int)pad);

                        return ValidationResultCollection.CreateException("This state cannot be added to the workflow indicated (" + workflow.Title + ") because they apply to different things!  The workflow applies to " + wrkty + " and the state is set to apply to " + psty);
                    }
                }

                using (var ctx = NewDataContext)
                {
                    if (obj == null)
                    {
                        obj = new WorkflowState();
                    }


                    // Changes overwrite the loaded or new object's properties before the defaults
                    // below are checked.
                    obj.ApplyDictionary(Changes);

                    // A Guid.Empty starter is replaced with the logged-in user's provider key.
                    if (obj.StartedBy == Guid.Empty)
                    {
                        var user = PermissionHelper.GetUser();
                        obj.StartedBy = (Guid)user.ProviderUserKey;
                    }

                    // Equality with the minimum-date string means the value was never set, so it
                    // is replaced with the current UTC time in the same string format.
                    if (obj.StartedDateTime == DateTime.MinValue.ToProperString())
                        obj.StartedDateTime = DateTime.UtcNow.ToProperString();

                    // An empty Title is taken from the parent item: ITitleAndDescription.Title is
                    // tried first, then IFilterQualifier.GetQualifierTitle. If the parent
                    // implements neither, the title stays empty.
                    if (String.IsNullOrEmpty(obj.Title))
                    {
                        var par = SystemClass.App.GetParent(obj.ParentID, obj.ParentSystemClassID);

                        if (par is ITitleAndDescription)
                        { obj.Title = (par as ITitleAndDescription).Title; }

                        else if (par is IFilterQualifier)
                        {
                            obj.Title = (par as IFilterQualifier).GetQualifierTitle();
                        }
                    }

                    using (var trans = TransactionHelper.NewReadCommitted())
                    {
                        try
                        {
                            // CompleteOthers is read from Changes and defaults to false; Complete
                            // sets it false on the objects it saves.
                            bool CompleteOthers = Changes.GetValueOr<bool>("CompleteOthers", false);

                            if (CompleteOthers)
                            {
                                // Each open state of the same parent is completed with
                                // recalculation off, because the average is recalculated once
                                // after this save.
                                var l = GetIncompleteListForParent(obj.ParentID);
                                if (l != null && l.Count > 0)
                                {
                                    foreach (var i in l)
                                    {
                                        ret += WorkflowState.App.Complete(i, false);
                                    }
                                }
                            }
                            if (ret.WasSuccessful)
                                ret += GalsanexCrudApplicationLogic<WorkflowState, tw_WorkflowState, WorkflowState, Guid, App>.Update(obj.WorkflowStateID, new ParameterDictionary(obj.AsDictionary()));

                            if (ret.WasSuccessful)
                            {
                                // Runs only after a successful save, inside the same transaction.
                                Workflow.App.RecalculateAverageTime(obj.WorkflowID);
                            }

                            if (ret.WasSuccessful) trans.Complete();
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from anywhere in the save are recorded in ret. The
                            // transaction is then left uncompleted, so its changes roll back.
                            ret.Add(ex);
                        }

                    }
                }

                return ret;
            }

            /// <summary>
            /// Completes a state and opens the state for the workflow's NextWorkflowID on the same
            /// parent. Missing state, workflow or user is returned as an exception result, not
            /// thrown.
            /// </summary>
            public static ValidationResultCollection MoveToNextState(Guid WorkflowStateID, bool dont_complain)
            {
                ValidateParameter.EnsureGuidIsNotEmpty<WorkflowState>(WorkflowStateID, "WorkflowStateID", "MoveToNextState", true);
                var obj = Get(WorkflowStateID);
                if (obj == null)
                    return ValidationResultCollection.CreateException("The workflow state indicated cannot be found! (" + WorkflowStateID.ToString() + ")");

                var workflow = Workflow.App.Get(obj.WorkflowID);

                if (workflow == null)
                    return ValidationResultCollection.CreateException("The workflow tied to this workflow state cannot be found!  (" + obj.WorkflowID.ToString() + ")");

                MembershipUser user = PermissionHelper.GetUser();

                if (user == null)
                    return ValidationResultCollection.CreateException("Moving a workflow state to the next state requires a logged-in user and I cannot current derive one.");

                var ret = ValidationResultCollection.Success;

                //
                // Check if the next state exists
                WorkflowState nextState = workflow.NextWorkflowID != null
                    ? GetByParentIDAndWorkflowID(obj.ParentID, (Guid)workflow.NextWorkflowID)
                    : null;

                // If the parent already has a state in the next workflow, only the current state
                // is completed, and that save runs outside any transaction.
                if (nextState != null)
                {
                    obj.CompletedBy = (Guid)user.ProviderUserKey;
                    obj.CompletedDateTime = DateTime.UtcNow.ToProperString();
                    ret += WorkflowState.App.Update(obj);
                    return ret;
                }
                // When NextWorkflowID is null, this block only completes the current state.
                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    try
                    {
                        //
                        // Next workflow ID assigned?
                        if (workflow.NextWorkflowID != null)
                        {
                            // The new state copies the title and parent pair, gets a fresh id, and
                            // is started now by the current user.
                            var wfs = new WorkflowState();
                            wfs.WorkflowStateID = Guid.NewGuid();
                            wfs.WorkflowID = (Guid)workflow.NextWorkflowID;
                            wfs.Title = obj.Title;
                            wfs.StartedBy = (Guid)user.ProviderUserKey;
                            wfs.StartedDateTime = DateTime.UtcNow.ToProperString();
                            wfs.ParentID = obj.ParentID;
                            wfs.ParentSystemClassID = obj.ParentSystemClassID;

                            ret += WorkflowState.App.Update(wfs);
                        }

                        // The current state is completed only after the next state saved
                        // successfully, so both writes commit or roll back together.
                        if (ret.WasSuccessful)
                        {
                            obj.CompletedBy = (Guid)user.ProviderUserKey;
                            obj.CompletedDateTime = DateTime.UtcNow.ToProperString();
                            ret += WorkflowState.App.Update(obj);
                        }

                        if (ret.WasSuccessful) trans.Complete();
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is kept, and the transaction is not
                        // completed.
                        ret.AddResult(ValidationResult.Exception(ex.Message));
                    }
                }
                return ret;
            }

            /// <summary>
            /// Completes an open state and does nothing to a state that already has
            /// CompletedDateTime. Unlike MoveToNextState it throws when no user is logged in.
            /// </summary>
            public static ValidationResultCollection Complete(WorkflowState.Full state, bool recalc_workflow_average)
            {
                var vs = ValidationResultCollection.Success;
                if (state.CompletedDateTime == null)
                {
                    var user = PermissionHelper.GetUser();
                    if (user == null)
                        throw new Exception("There was no logged-in user when I tried to complete a Workflow State.  You must be logged-in to use this function.");

                    state.CompletedDateTime = DateTime.UtcNow.ToProperString();
                    state.CompletedBy = (Guid)user.ProviderUserKey;
                    // Clears CompleteOthers, the flag Update(Guid, ParameterDictionary) reads from
                    // its changes to complete a parent's other open states.
                    state.CompleteOthers = false;
                    vs += WorkflowState.App.Update(state);

                    if (vs.WasSuccessful)
                    {

                        var done = Convert.ToDateTime(state.CompletedDateTime);
                        var start = Convert.ToDateTime(state.StartedDateTime);

                        var minutes = (done - start).Minutes;
                        // The workflow average is recalculated only when the caller asks. The
                        // CompleteOthers loop passes false and recalculates once itself.
                        if (recalc_workflow_average) Workflow.App.RecalculateAverageTime(state.WorkflowID);
                    }
                }
                return vs;
            }

            /// <summary>
            /// Every open state of every workflow, read straight from the table, so no PostExecute
            /// fields are filled.
            /// </summary>
            public static List<WorkflowState> GetAllIncomplete()
            {
                using (var ctx = NewDataContext)
                {
                    var query = from wfs in ctx.tw_WorkflowStates
                                where wfs.CompletedDateTime == null
                                select new WorkflowState(wfs);

                    return query.ToList();
                }
            }

            /// <summary>
            /// Updates the title across all existing workflow items for a given item by its parent ID
            /// </summary>
            /// <param name="ParentID"></param>
            /// <param name="Title"></param>
            /// <returns></returns>
            public static ValidationResultCollection UpdateStateTitlesFor(Guid ParentID, String Title)
            {
                // Changes Title on every state row of the parent through LINQ change tracking and
                // writes them all with a single SubmitChanges. This bypasses App.Update, and a
                // failure becomes an exception result carrying the message.
                var vrc = ValidationResultCollection.Success;
                using (var ctx = NewDataContext)
                {
                    var wfss = from ws in ctx.tw_WorkflowStates
                               where ws.ParentID == ParentID
                               select ws;

                    foreach (var wfs in wfss)
                    {
                        wfs.Title = Title;
                    }
                    try
                    {
                        ctx.SubmitChanges();
                    }
                    catch (Exception e)
                    {
                        vrc = ValidationResultCollection.CreateException(e.Message);
                    }
                }
                return vrc;
            }

            /// <summary>
            /// Open states of one parent, projected to Full and read straight from the table. Used
            /// by the CompleteOthers branch of Update.
            /// </summary>
            static List<WorkflowState.Full> GetIncompleteListForParent(Guid ParentID)
            {
                using (var ctx = NewDataContext)
                {
                    var query = from wfs in ctx.tw_WorkflowStates
                                where wfs.ParentID == ParentID
                                && wfs.CompletedDateTime == null
                                select new WorkflowState.Full(wfs);

                    return query.ToList();
                }
            }

            /// <summary>
            /// Runs on each search result. It builds an instance of the parent's type from
            /// ParentSystemClassID, which must implement IFilterQualifier, and records its editor
            /// view and primary key property name so a client can open the parent item. The user
            /// key fields are then resolved to user names.
            /// </summary>
            public override Full PostExecute(Full result)
            {
                var ty = SystemClass.App.GetType(result.ParentSystemClassID);
                // Activator.CreateInstance needs a public parameterless constructor on the parent
                // type. The as cast yields null when the type does not implement IFilterQualifier,
                // which triggers the throw.
                var obj = Activator.CreateInstance(ty) as IFilterQualifier;
                if (obj == null) throw new Exception("The workflow qualifier attached to this Workflow State does not implement IWorkflowQualifier.  For editing to work, the qualifier's type must implement IWorkflowQualifier.");

                var id = obj.GetPrimaryKeyName();

                var type = obj.GetEditorViewType();
                if (String.IsNullOrEmpty(id)) throw new Exception("The primary key property name returned by " + obj.GetType().Name + " was null or empty!  This cannot be!");
                if (type == null) throw new Exception("The editor type returned by " + obj.GetType().Name + " was null.  Please fix this problem.");

                // The assembly-qualified name lets the type be loaded again later by name.
                result.EditorViewType = type.AssemblyQualifiedName;
                result.MapParentIDTo = id;

                // The user-name lookups use the cached user and leave the title null when no user
                // is found.
                if (result.StartedBy != Guid.Empty)
                {
                    var user = PermissionHelper.GetCachedUser(result.StartedBy.ToString());
                    if (user != null)
                        result.StartedByTitle = user.UserName;
                }

                // CompletedBy is nullable, so both null and Guid.Empty are skipped.
                if (result.CompletedBy != null && result.CompletedBy != Guid.Empty)
                {
                    var user = PermissionHelper.GetCachedUser(result.CompletedBy.Value.ToString());
                    if (user != null) result.CompletedByTitle = user.UserName;
                }
                return result;
            }

            #endregion
        }

        public class SystemFilters
        {


        }

        /// <summary>
        /// Search row that carries all the Full fields plus the pair of states it was built from.
        /// </summary>
        [XmlType("WorkflowStateComposite", Namespace = "https://www.vendor.example/schemas/WorkflowStateComposite")]
        public class Composite : WorkflowState.Full, IComposite<WorkflowState, WorkflowState>
        {
            public Composite()
            {
            }

            /// <summary>
            /// Copies values from both rows onto this object through ApplicationCommon.Apply, then
            /// wraps each row as its own WorkflowState.
            /// </summary>
            public Composite(tw_WorkflowState obj, tw_WorkflowState join)
                : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = new WorkflowState(obj);
                Join = new WorkflowState(join);
            }

            /// <summary>
            /// Same as the row constructor, but keeps the given objects as Target and Join without
            /// wrapping them.
            /// </summary>
            public Composite(WorkflowState obj, WorkflowState join)
                : base()
            {
                ApplicationCommon.Apply(this, obj, join);
                Target = obj;
                Join = join;
            }

            #region IComposite<MyClass,MyJoin> Members

            /// <summary>
            /// The half saved first by Update(Composite).
            /// </summary>
            public WorkflowState Target { get; set; }

            /// <summary>
            /// Saved only after Target succeeds; NewComposite gives it the target's
            /// WorkflowStateID.
            /// </summary>
            public WorkflowState Join { get; set; }

            #endregion
            
            //
            // These API's are additional API's used by GenerateFull to create a
            // value around search which isn't present in the data model, but 
            // which is part of the composed class
            public string ParentSystemClassTitle { get; set; }
            public string WorkflowTitle { get; set; }
        }
        #endregion
    }

    public partial class WorkflowState
    {
        #region Cascading Delete
        /// <summary>
        /// Before-delete hook attached to WorkflowState through the class attribute.
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {

            #region CascadingDelete Members

            /// <summary>
            /// Returns Success for anything that is not a WorkflowState. Otherwise a confirmation
            /// warning is added only when msg has text, and the transaction completes while the
            /// collection is successful.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var vrc = ValidationResultCollection.Success;
                var obj = to_delete as WorkflowState;

                if (obj == null)
                    return vrc;

                using (var trans = TransactionHelper.NewReadCommitted())
                {
                    var msg = "";

                    if (!String.IsNullOrEmpty(msg))
                    {
                        if (vrc.WasSuccessful)
                            vrc.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + msg });
                    }

                    if (vrc.WasSuccessful)
                        trans.Complete();
                    return vrc;
                }
            }

            #endregion
        }
        #endregion
    }

    public partial class WorkflowState
    {
        /// <summary>
        /// WorkflowState extended with display and editor fields that search results and
        /// PostExecute fill in.
        /// </summary>
        [XmlType("WorkflowStateFull", Namespace = "https://www.vendor.example/schemas/WorkflowStateFull")]
        public class Full : WorkflowState, IExtend<WorkflowState, WorkflowState.Full>
        {
            public Full()
            {

            }
            /// <summary>
            /// Copies matching values from any object, such as a tw_WorkflowState row, through
            /// ApplicationCommon.Apply.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            /// <summary>
            /// Fills the properties from an argument array through ApplicationCommon.Apply.
            /// </summary>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            #region IExtend Members

            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Workflow")]
            public string WorkflowTitle { get; set; }

            /// <summary>
            /// Title of the parent item; search_query_composite copies it into Composite.
            /// </summary>
            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// User names resolved from StartedBy and CompletedBy by PostExecute.
            /// </summary>
            public string StartedByTitle { get; set; }
            public string CompletedByTitle { get; set; }

            /// <summary>
            /// Assembly-qualified name of the parent type's editor view, set by PostExecute.
            /// </summary>
            public string EditorViewType { get; set; }
            /// <summary>
            /// Name of the parent type's primary key property, which the client fills with
            /// ParentID.
            /// </summary>
            public string MapParentIDTo { get; set; }
            /// <summary>
            /// Read by Update(Guid, ParameterDictionary) from its changes; true completes the
            /// parent's other open states before saving.
            /// </summary>
            public bool CompleteOthers { get; set; }

            #endregion
        }
    }

    #region picklist
    public partial class WorkflowState
    {

        /// <summary>
        /// Picklist listing every workflow state by title, used by fields that pick a state.
        /// </summary>
        public class WorkflowStatePickList : PickList
        {
            #region PickList Members

            /// <summary>
            /// Searches all states sorted by Title and offers each as a title and id pair. With no
            /// results it returns one "None to display" item whose value is null.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> l = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<WorkflowState.Full> r = null;

                var filter = true;

                var p = key as Common.Lib.ParameterDictionary ?? new Common.Lib.ParameterDictionary();

                if (p != null)
                {
                }

                if (filter) r = WorkflowState.App.Search(modifier);

                if (r == null || r.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }

                // Title.ToString() throws on a null title, but new states get an empty string
                // title by default.
                foreach (WorkflowState.Full t in r)
                    l.Add(new PickListItem(t.Title.ToString(), t.WorkflowStateID.ToString()));

                return l;
            }

            /// <summary>
            /// The setter ignores its value, so OperatingOnType is always WorkflowState.
            /// </summary>
            public override Type OperatingOnType
            {
                get
                {
                    return typeof(WorkflowState);
                }
                set
                {
                }
            }

            /// <summary>
            /// The finder opens the same editor view as GetEditorViewType.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Views.WorkflowStateView);
                }
            }

            #endregion
        }
    }
    #endregion
}
