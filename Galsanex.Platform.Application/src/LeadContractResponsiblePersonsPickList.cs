/*
 * Lists the guardians linked to a lead, sorted by person title and valued by person ID. The lead
 * comes from LeadID or from a contract's LeadID. A missing ID, a missing contract or no links
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class LeadContractResponsiblePersonsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var prms = key as ParameterDictionary ?? new ParameterDictionary();
            if (prms == null)
                return null;

            // LeadID takes priority. LeadContractID is read only as a fallback: for example, a key
            // holding only LeadContractID loads that contract and uses its LeadID.
            Guid? leadid = prms.GetValueOr<Guid?>("LeadID", null);
            if (!leadid.HasValue)
            {
                Guid? leadcontractid = prms.GetValueOr<Guid?>("LeadContractID", null);
                if (!leadcontractid.HasValue)
                    return null;

                LeadContract contract = LeadContract.App.Get(leadcontractid.Value);
                if (contract == null)
                    return null;

                leadid = contract.LeadID;
            }

            if (!leadid.HasValue)
                return null;

            PagedResult<LeadJoinPerson.Full> pagedresult = LeadJoinPerson.App.GetByLeadID(leadid.Value);
            // A null result or a zero count returns null; links with no guardian give an empty
            // list instead.
            if (pagedresult == null || pagedresult.Count == 0)
                return null;

            // Only IsGuardian links are kept, ordered by PersonTitle, labelled with it and valued
            // by PersonID.
            var result = pagedresult.PagedData.Where(x => x.IsGuardian).OrderBy(x => x.PersonTitle).Select(x => new PickListItem(x.PersonTitle, x.PersonID.ToString())).ToList();
            return result;
        }
    }
}
