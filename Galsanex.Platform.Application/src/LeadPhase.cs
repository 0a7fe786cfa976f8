using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A stage of the lead pipeline. Code names its behaviour (LeadPhaseBase.UniqueCode) and
    /// Order places it in the pipeline.
    /// </summary>
    public class LeadPhase : GalsanexPlatformObject<LeadPhase, tw_LeadPhase>
    {
        [NiceName("Lead Phase")]
        [PrimaryKey, IsRequired, Sortable, DoNotEncode, Disabled, Hidden, DataField, NewValue(NewValue.SpecialValue.NewGuid)]
        public Guid LeadPhaseID { get; set; }
        [NiceName("Title")]
        [IsRequired, Sortable, Searchable, DoNotEncode, DataField, NewValue(""), StringLength(100)]
        public string Title { get; set; }
        [NiceName("Code")]
        [IsRequired, Sortable, Searchable, DoNotEncode, DataField, NewValue(""), StringLength(50)]
        public string Code { get; set; }
        [NiceName("Order")]
        [IsRequired, Sortable, DoNotEncode, DataField, NewValue(0)]
        public int Order { get; set; }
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

        public LeadPhase() : base() { }
        public LeadPhase(tw_LeadPhase obj) : base(obj) { }

        public override DataContext GetDataContext() { return (new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 }); }
        protected static new PlatformDataContext NewDataContext { get { return (new LeadPhase().GetDataContext() as PlatformDataContext); } }
        public override int GetSystemClassId() { throw new Exception("The type LeadPhase does not have its SystemClassId set!"); }
        public override string SecurableName { get { return "LeadPhase"; } }

        public class App : GalsanexCrudApplicationLogic<LeadPhase, tw_LeadPhase, LeadPhase.Full, Guid, LeadPhase.App>
        {
            /// <summary>
            /// Exact title match; null when none.
            /// </summary>
            public static LeadPhase GetByTitle(string Title)
            {
                using (var ctx = NewDataContext) { return ctx.tw_LeadPhases.Where(x => x.Title == Title).Select(x => new LeadPhase(x)).FirstOrDefault(); }
            }

            /// <summary>
            /// The active phases a lead goes through in order: those of the workflow configuration
            /// set for the lead's super term and program, or every active phase when none is set.
            /// </summary>
            public static List<LeadPhase> GetPhasesForLead(Guid LeadID)
            {
                var config = LeadEnrollmentConfigurationJoinProgram.App.GetForLead(LeadID);
                using (var ctx = NewDataContext)
                {
                    var phases = ctx.tw_LeadPhases.Where(x => x.Active);
                    if (config != null)
                    {
                        var configID = config.LeadWorkflowConfigurationID;
                        phases = phases.Where(x => ctx.tw_LeadWorkflowConfigurationJoinLeadPhases.Any(j => j.LeadPhaseID == x.LeadPhaseID && j.LeadWorkflowConfigurationID == configID));
                    }
                    return phases.OrderBy(x => x.Order).Select(x => new LeadPhase(x)).ToList();
                }
            }

            /// <summary>
            /// The phase after the lead's last phase (the first phase when it has none); null at the
            /// end of the pipeline or for an unknown lead.
            /// </summary>
            public static LeadPhase GetNextPhaseForLead(Guid LeadID)
            {
                return GetPhaseAfterLast(LeadID, 0);
            }

            /// <summary>
            /// The phase after the next one; null when there is none.
            /// </summary>
            public static LeadPhase GetNextNextPhaseForLead(Guid LeadID)
            {
                return GetPhaseAfterLast(LeadID, 1);
            }

            static LeadPhase GetPhaseAfterLast(Guid LeadID, int Skip)
            {
                var lead = Lead.App.GetFull(LeadID);
                if (lead == null) return null;

                var phases = GetPhasesForLead(LeadID);
                var last = lead.LastLeadPhaseID.HasValue ? Get(lead.LastLeadPhaseID.Value) : null;
                var after = last == null ? phases : phases.Where(x => x.Order > last.Order).ToList();
                return after.Skip(Skip).FirstOrDefault();
            }

            /// <summary>
            /// The statuses a lead may open the phase with: the phase's initial status (by its
            /// behaviour's code), or, for a phase without a known behaviour, its first statuses by
            /// Order.
            /// </summary>
            public static List<LeadStatus.Full> GetOpeningChoicesFor(Guid LeadID, Guid LeadPhaseID)
            {
                var phase = Get(LeadPhaseID);
                if (phase == null) return null;

                var statuses = LeadStatus.App.GetByLeadPhaseID(LeadPhaseID, null).Where(x => x.Active).OrderBy(x => x.Order).ToList();
                var behaviour = LeadPhaseBase.GetByCode(phase.Code);
                if (behaviour != null && behaviour.InitialStatus != null)
                {
                    var initial = statuses.Where(x => x.Code == behaviour.InitialStatus.UniqueCode).ToList();
                    if (initial.Count > 0) return initial;
                }
                return statuses.Where(x => statuses.Count > 0 && x.Order == statuses[0].Order).ToList();
            }
        }

        public class SystemFilters
        {
            public SystemFilters() { }
        }

        public class LeadPhasePickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret = new List<PickListItem>();

                var sorter = QueryModifier.EnsureDefaultSorting(null, "Order");
                PagedResult<LeadPhase.Full> Its = GalsanexCrudApplicationLogicBase<LeadPhase, tw_LeadPhase, Full, LeadPhase.App>.Search(sorter);
                if (Its == null || Its.TotalRecords == 0) { return (new List<PickListItem>() { new PickListItem("None to display", null) }); }

                foreach (var it in Its) { ret.Add(new PickListItem(Convert.ToString(it.Title), Convert.ToString(it.LeadPhaseID))); }

                return (ret);
            }
            public override Type OperatingOnType { get { return (typeof(LeadPhase)); } set { } }
            public override Type FinderType { get { return (typeof(LeadPhaseView)); } }
        }

        [XmlType("LeadPhaseFull", Namespace = "https://www.schemas.example/schemas/LeadPhaseFull")]
        public class Full : LeadPhase, IExtend<LeadPhase, LeadPhase.Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, new object[] { obj }); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// For display: how far the lead is in this phase (the latest status type title in
            /// lower case without spaces, completed, next or notyet).
            /// </summary>
            public string CurrentStatusType { get; set; }
        }
    }
}
