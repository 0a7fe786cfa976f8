/*
 * Lists the active lead statuses of a workflow phase that are not yet joined to that workflow
 * configuration for that phase, ordered by Order. The key must name an existing phase join through
 * LeadWorkflowConfigurationJoinLeadPhaseID, otherwise null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class LeadStatusNotInWorkflowPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var prms = key as ParameterDictionary ?? new ParameterDictionary();
            Guid? phasejoinid = prms.GetValueOr<Guid?>("LeadWorkflowConfigurationJoinLeadPhaseID", null);
            if (!phasejoinid.HasValue)
                return null;

            var phasejoin = LeadWorkflowConfigurationJoinLeadPhase.App.Get(phasejoinid.Value);
            if (phasejoin == null)
                return null;

            // All statuses are read and narrowed to active ones in memory. The configuration's
            // join rows then give the status IDs already used in this phase.
            var allstatuses = LeadStatus.App.Search().PagedData.Where(x => x.Active);
            PagedResult<LeadWorkflowConfigurationJoinLeadStatus.Full> data4 = LeadWorkflowConfigurationJoinLeadStatus.App.GetByLeadWorkflowConfigurationID(phasejoin.LeadWorkflowConfigurationID);
            var existingstatuses = data4.Where(x => x.LeadPhaseID == phasejoin.LeadPhaseID).Select(x => x.LeadStatusID);

            // A status is offered when its phase matches and its ID is not already joined. For
            // example, phase P with statuses A, B and C, where B is joined, gives A and C.
            var result = allstatuses.Where(x => x.LeadPhaseID == phasejoin.LeadPhaseID && !existingstatuses.Contains(x.LeadStatusID)).OrderBy(x => x.Order).Select(x => new PickListItem(x.Title, x.LeadStatusID.ToString())).ToList();

            return result;
        }
    }
}
