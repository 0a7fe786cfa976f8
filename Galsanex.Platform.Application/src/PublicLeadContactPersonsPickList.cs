/*
 * Lists the people related to a lead given by LeadID in the key, labelled "Firstname Lastname" and
 * valued by PersonID; a missing LeadID or a null lookup gives null.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public class PublicLeadContactPersonsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var prms = key as ParameterDictionary ?? new ParameterDictionary();
            if (prms == null)
                return null;

            Guid? leadid = prms.GetValueOr<Guid?>("LeadID", null);
            if (!leadid.HasValue)
                return null;

            List<Person.Full> anyonerelatedtothislead = LeadJoinPerson.App.GetAnyoneRelatedToLead(leadid.Value);
            if (anyonerelatedtothislead == null)
                return null;

            // Items keep the lookup's order. A null name part becomes empty text, so a null
            // Lastname yields "Ann ".
            var result = anyonerelatedtothislead.Select(x => new PickListItem($"{x.Firstname} {x.Lastname}", x.PersonID.ToString())).ToList();
            return result;
        }
    }
}
