/*
 * Lists the super terms that come after the one recorded on a lead, for re-enrolling that lead.
 * The lead is named by the LeadID entry of a ParameterDictionary key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application
{
    public class SuperTermsForReenrollPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var dictionary = key as ParameterDictionary ?? new ParameterDictionary(); 
            var leadID = dictionary.GetValueOr<Guid?>("LeadID", null);
            // Unlike the missing-lead case below, a missing LeadID throws instead of returning
            // null.
            if (leadID == null)
                throw new Exception("A LeadID is required!");

            var lead = Lead.App.Get(leadID.Value);
            if (lead == null)
                return null;

            var superterms = SuperTerm.App.GetAfter(lead.SuperTermID);

            if (superterms == null)
                return null;

            return superterms.Select(x => new PickListItem(x.Title, x.SuperTermID.ToString())).ToList();

        }
    }
}
