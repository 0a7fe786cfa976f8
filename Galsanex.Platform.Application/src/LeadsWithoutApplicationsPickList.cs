/*
 * Lists the leads returned by Lead.App.GetLeadsWithoutApplications, each labelled with its first
 * and last name and keyed by lead id.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadsWithoutApplicationsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();
            var leads = Lead.App.GetLeadsWithoutApplications();
            
            foreach(var item in leads)
            {
                // The value is LeadID as a string, so callers must parse it back. A null first or
                // last name leaves a stray space in the label.
                results.Add(new PickListItem
                    (item.Firstname + " " + item.Lastname, item.LeadID.ToString()));
            }

            // When there are no leads, a single text-only item is added, so the list is never
            // empty.
            if(results.Count == 0)
                results.Add(new PickListItem
                    ("There are no leads without applications"));

            return results;
        }
    }
}
