/*
 * Stores lead workflow configurations and the phase joins that list each one's lead phases, split
 * by the IsReenrollment flag between a first-enrollment screen and a reenrollment screen. The
 * nested App class gets, searches and saves records: the screen-specific saves set the flag before
 * calling Update, and SaveWithPhases saves the record and its joins in one transaction.
 * GetInitialStatusFor follows a super term and program to their configuration, then to its first
 * active phase, then to that phase's starting status. CascadingDelete asks for confirmation before
 * a configuration with joins is deleted, then deletes the joins, and the pick list offers
 * configurations sorted by title.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The phases a lead goes through, set per program of an enrollment configuration, for new
    /// enrollments or for reenrollments. Deleting one also deletes its phase joins.
    /// </summary>
    [LeadWorkflowConfiguration.CascadingDelete]
    public class LeadWorkflowConfiguration : GalsanexPlatformObject<LeadWorkflowConfiguration, tw_LeadWorkflowConfiguration>
    {
        [NiceName("Lead Workflow Configuration")]
        [PrimaryKey, IsRequired, Sortable, DoNotEncode, Disabled, Hidden, DataField, NewValue(NewValue.SpecialValue.NewGuid)]
        public Guid LeadWorkflowConfigurationID { get; set; }
        [NiceName("Title")]
        [IsRequired, Sortable, Searchable, DoNotEncode, DataField, NewValue(""), StringLength(100)]
        public string Title { get; set; }
        [NiceName("Description")]
        [Sortable, Searchable, DoNotEncode, DataField, NewValue("")]
        public string Description { get; set; }
        [NiceName("Is Reenrollment")]
        [Sortable, DoNotEncode, DataField, NewValue(false)]
        public bool IsReenrollment { get; set; }
        [NiceName("Active")]
        [Sortable, DoNotEncode, DataField, NewValue(true)]
        public bool Active { get; set; }
        [NiceName("Created")]
        [IsRequired, Sortable, DoNotEncode, Disabled, DataField, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
        [NiceName("Created By")]
        [Sortable, DoNotEncode, Disabled, DataField]
        public Guid? CreatedBy { get; set; }
        [NiceName("Modified")]
        [IsRequired, Sortable, DoNotEncode, Disabled, DataField, NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
        [NiceName("Modified By")]
        [Sortable, DoNotEncode, Disabled, DataField]
        public Guid? ModifiedBy { get; set; }

        public LeadWorkflowConfiguration() : base() { }
        public LeadWorkflowConfiguration(tw_LeadWorkflowConfiguration obj) : base(obj) { }

        /// <summary>
        /// Each call builds a new context, which callers dispose through using.
        /// DataContext.CommandTimeout is in seconds, so 36000 lets a command run for ten hours.
        /// </summary>
        public override DataContext GetDataContext() { return (new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 }); }
        /// <summary>
        /// A throwaway instance is built only so static App code can reach the overridden
        /// GetDataContext. The `new` keyword hides the base member of the same name.
        /// </summary>
        protected static new PlatformDataContext NewDataContext { get { return (new LeadWorkflowConfiguration().GetDataContext() as PlatformDataContext); } }
        public override int GetSystemClassId() { throw new Exception("The type LeadWorkflowConfiguration does not have its SystemClassId set!"); }
        public override string SecurableName { get { return "LeadWorkflowConfiguration"; } }

        public class App : GalsanexCrudApplicationLogic<LeadWorkflowConfiguration, tw_LeadWorkflowConfiguration, LeadWorkflowConfiguration.Full, Guid, LeadWorkflowConfiguration.App>
        {
            /// <summary>
            /// The configuration with this title (as named in an import), or null.
            /// </summary>
            public static LeadWorkflowConfiguration Get(string Title)
            {
                // No ordering is applied, so when several configurations share a title, which one
                // is returned is unspecified.
                using (var ctx = NewDataContext) { return ctx.tw_LeadWorkflowConfigurations.Where(x => x.Title == Title).Select(x => new LeadWorkflowConfiguration(x)).FirstOrDefault(); }
            }

            public static List<LeadWorkflowConfiguration> GetReenrollment()
            {
                // Active is not filtered here, so inactive configurations are returned too; the
                // same holds for GetNonReenrollment.
                using (var ctx = NewDataContext) { return ctx.tw_LeadWorkflowConfigurations.Where(x => x.IsReenrollment).Select(x => new LeadWorkflowConfiguration(x)).ToList(); }
            }

            public static List<LeadWorkflowConfiguration> GetNonReenrollment()
            {
                using (var ctx = NewDataContext) { return ctx.tw_LeadWorkflowConfigurations.Where(x => !x.IsReenrollment).Select(x => new LeadWorkflowConfiguration(x)).ToList(); }
            }

            /// <summary>
            /// The grid of the first-enrollments screen: Search kept to configurations that are not
            /// for reenrollment.
            /// </summary>
            public static PagedResult<Full> SearchEnrollmentOnly(QueryModifier modifier)
            {
                // The flag filter is added to the query from search_query before Apply is called,
                // so it is part of the query that Apply works on.
                using (var ctx = NewDataContext) { return search_query(ctx, modifier).Where(x => !x.IsReenrollment).Apply(ctx, modifier); }
            }

            /// <summary>
            /// The grid of the reenrollments screen: Search kept to reenrollment configurations.
            /// </summary>
            public static PagedResult<Full> SearchReenrollmentOnly(QueryModifier modifier)
            {
                using (var ctx = NewDataContext) { return search_query(ctx, modifier).Where(x => x.IsReenrollment).Apply(ctx, modifier); }
            }

            /// <summary>
            /// Saves (new or edited) from the first-enrollments screen, whose forms leave out
            /// IsReenrollment: the record is always a first-enrollment one.
            /// </summary>
            public static ValidationResultCollection UpdateEnrollmentOnly(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // A null Changes is replaced so the flag can still be set, and assigning the key
                // overwrites any IsReenrollment value the caller sent.
                Changes = Changes ?? new ParameterDictionary();
                Changes["IsReenrollment"] = false;
                return Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Saves (new or edited) from the reenrollments screen: the record is always a
            /// reenrollment one. (The name is the one the screen calls.)
            /// </summary>
            public static ValidationResultCollection UpdateReerollmentOnly(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                Changes = Changes ?? new ParameterDictionary();
                Changes["IsReenrollment"] = true;
                return Update(PrimaryKeyID, Changes);
            }

            /// <summary>
            /// Saves a new configuration from the base screen, whose new form has no phase list,
            /// filled with every active lead phase (as a lead without a configuration goes through
            /// them), so the new workflow has its phases before they are edited.
            /// </summary>
            public static ValidationResultCollection SaveNewWithFill(Guid PrimaryKeyID, ParameterDictionary Values)
            {
                List<Guid> active;
                using (var ctx = NewDataContext) { active = ctx.tw_LeadPhases.Where(x => x.Active).Select(x => x.LeadPhaseID).ToList(); }
                // Each active phase ID becomes an unsaved join built by NewWithLeadPhaseID, and
                // SaveWithPhases later sets its configuration ID. For example, three active phases
                // give three joins. The phase query has no ordering.
                return SaveWithPhases(PrimaryKeyID, Values, active.Select(x => new LeadWorkflowConfigurationJoinLeadPhase.Full(LeadWorkflowConfigurationJoinLeadPhase.App.NewWithLeadPhaseID(x))).ToList());
            }

            /// <summary>
            /// The configuration with its phase joins in Phases, for the edit form.
            /// </summary>
            public static Full GetWithStatusesIntact(Guid LeadWorkflowConfigurationID)
            {
                // When GetFull finds nothing, null is returned and the joins are not fetched.
                var full = GetFull(LeadWorkflowConfigurationID);
                if (full != null)
                    full.Phases = LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(LeadWorkflowConfigurationID, null).Select(x => (LeadWorkflowConfigurationJoinLeadPhase)x).ToList();
                return full;
            }

            /// <summary>
            /// The status a lead starts in: the opening status of the first phase (by Order) of the
            /// configuration set for the super term and program; null when none is set.
            /// </summary>
            public static LeadStatus GetInitialStatusFor(Guid SuperTermID, Guid ProgramID, bool IsReenrollment)
            {
                var config = LeadEnrollmentConfigurationJoinProgram.App.GetFor(SuperTermID, ProgramID, IsReenrollment);
                if (config == null) return null;

                LeadPhase first;
                using (var ctx = NewDataContext)
                {
                    // Only active phases count, and the lowest Order wins: with phases of Order 2
                    // and 1, the Order 1 phase is used. Ties have no defined winner.
                    first = (from j in ctx.tw_LeadWorkflowConfigurationJoinLeadPhases
                             join p in ctx.tw_LeadPhases on j.LeadPhaseID equals p.LeadPhaseID
                             where j.LeadWorkflowConfigurationID == config.LeadWorkflowConfigurationID && p.Active
                             orderby p.Order
                             select new LeadPhase(p)).FirstOrDefault();
                }
                if (first == null) return null;

                // Inactive statuses are dropped and the rest are sorted by Order, so the fallback
                // below is the lowest-ordered active status.
                var statuses = LeadStatus.App.GetByLeadPhaseID(first.LeadPhaseID, null).Where(x => x.Active).OrderBy(x => x.Order).ToList();
                // The phase's Code selects a behaviour. If that behaviour names an initial status,
                // the active status whose Code equals its UniqueCode is used. If that status is
                // missing or inactive, or the phase has no behaviour, the first status by Order is
                // used instead. A phase with no active statuses gives null.
                var behaviour = LeadPhaseBase.GetByCode(first.Code);
                LeadStatus initial = null;
                if (behaviour != null && behaviour.InitialStatus != null)
                    initial = statuses.Where(x => x.Code == behaviour.InitialStatus.UniqueCode).FirstOrDefault();
                return initial ?? statuses.FirstOrDefault();
            }

            /// <summary>
            /// Saves the configuration (new when PrimaryKeyID is empty) from the form's values and
            /// makes its phase joins those in Phases: joins not listed are deleted, listed ones
            /// saved under this configuration. A null Phases leaves the joins as they are.
            /// </summary>
            public static ValidationResultCollection SaveWithPhases(Guid PrimaryKeyID, ParameterDictionary Values, List<LeadWorkflowConfigurationJoinLeadPhase.Full> Phases)
            {
                // Results from every save and delete are added into ret, so a single failure keeps
                // the scope from completing and undoes the record save as well.
                ValidationResultCollection ret = ValidationResultCollection.Success;
                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    Guid id = PrimaryKeyID;
                    // An empty key means a new record: New fills the defaults, including a fresh
                    // Guid, and the joins below use that ID rather than the empty key.
                    if (PrimaryKeyID == Guid.Empty)
                    {
                        var created = New(Values);
                        ret += Update(created);
                        id = created.LeadWorkflowConfigurationID;
                    }
                    else
                        ret += Update(PrimaryKeyID, Values);

                    // Joins are only synced when the record saved successfully and a list was
                    // given.
                    if (ret.WasSuccessful && Phases != null)
                    {
                        // Joins are matched by LeadPhaseID, not by join ID. For example, with
                        // existing joins for phases A and B and a list of B and C, A's join is
                        // deleted and B and C are saved.
                        var keep = Phases.Select(x => x.LeadPhaseID).ToList();
                        // ToList takes a snapshot of the joins before any of them are deleted
                        // inside the loop.
                        foreach (var existing in LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(id, null).ToList())
                            if (!keep.Contains(existing.LeadPhaseID))
                                ret += LeadWorkflowConfigurationJoinLeadPhase.App.Delete(existing.LeadWorkflowConfigurationJoinLeadPhaseID, true);

                        foreach (var phase in Phases)
                        {
                            // Setting the ID here is what ties joins built for a not-yet-saved
                            // configuration, such as those from SaveNewWithFill, to it.
                            phase.LeadWorkflowConfigurationID = id;
                            ret += LeadWorkflowConfigurationJoinLeadPhase.App.Update(phase);
                        }
                    }

                    // If the scope is disposed without Complete, the transaction rolls back.
                    if (ret.WasSuccessful) scope.Complete();
                }
                return ret;
            }
        }

        public class SystemFilters
        {
            public SystemFilters() { }
        }

        public class LeadWorkflowConfigurationPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();

                // With no modifier passed in, the search gets a default sort by Title.
                var sorter = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<LeadWorkflowConfiguration.Full> Its = GalsanexCrudApplicationLogicBase<LeadWorkflowConfiguration, tw_LeadWorkflowConfiguration, Full, LeadWorkflowConfiguration.App>.Search(sorter);
                // An empty search gives one placeholder item whose value is null, so the list is
                // never empty.
                if (Its == null || Its.TotalRecords == 0) { return (new List<PickListItem>() { new PickListItem("None to display", null) }); }

                // Each item shows the title, and its value is the configuration ID as a string.
                foreach (var it in Its) { ret.Add(new PickListItem(Convert.ToString(it.Title), Convert.ToString(it.LeadWorkflowConfigurationID))); }

                return (ret);
            }
            /// <summary>
            /// The setter ignores its value, so the type is always LeadWorkflowConfiguration.
            /// </summary>
            public override Type OperatingOnType { get { return (typeof(LeadWorkflowConfiguration)); } set { } }
            public override Type FinderType { get { return (typeof(LeadWorkflowConfigurationView)); } }
        }

        [XmlType("LeadWorkflowConfigurationFull", Namespace = "https://www.schemas.example/schemas/LeadWorkflowConfigurationFull")]
        public class Full : LeadWorkflowConfiguration, IExtend<LeadWorkflowConfiguration, LeadWorkflowConfiguration.Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// GetWithStatusesIntact fills this list; the constructors shown leave it null.
            /// </summary>
            public List<LeadWorkflowConfigurationJoinLeadPhase> Phases { get; set; }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection ret = ValidationResultCollection.Success;
                // Objects that are not configurations pass with a successful result and nothing is
                // deleted.
                LeadWorkflowConfiguration cfg = (to_delete as LeadWorkflowConfiguration);
                if (cfg == null) { return (ret); }

                using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                {
                    var phases = LeadWorkflowConfigurationJoinLeadPhase.App.GetByLeadWorkflowConfigurationID(cfg.LeadWorkflowConfigurationID, null);
                    // Without confirmation, no join is deleted and a Question result reports the
                    // count; with four joins its text reads "<b>4</b> Lead Phases will be taken
                    // out of it.". Once confirmed, each join is deleted with its own confirmation
                    // flag set to true.
                    if (phases != null && phases.TotalRecords > 0)
                    {
                        if (Confirmed) { foreach (var it in phases) { ret += LeadWorkflowConfigurationJoinLeadPhase.App.Delete(it.LeadWorkflowConfigurationJoinLeadPhaseID, true); } }
                        else { ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>" + string.Format("<b>{0}</b> Lead Phases will be taken out of it.<br/>", phases.TotalRecords.GetValueOrDefault()) }); }
                    }

                    // The join deletions are committed only when every one of them succeeded.
                    if (ret.WasSuccessful) { scope.Complete(); }
                    return (ret);
                }
            }
        }
    }
}
