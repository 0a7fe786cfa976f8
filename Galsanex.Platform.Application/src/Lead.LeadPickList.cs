/*
 * A pick list of leads sorted by DateOfLead. It runs a search that can be narrowed to one LeadID
 * from a ParameterDictionary key, and turns each match into an item labelled with its date and
 * valued by its LeadID.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using InMeta = Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Web;

namespace Galsanex.Platform.Application
{
    public partial class Lead
    {
        /// <summary>
        /// Pick list of leads, labelled by the date of the lead.
        /// </summary>
        public class LeadPickList : PickList
        {

            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> items = new List<PickListItem>();

                // Default sorting by DateOfLead is requested on a new modifier, so items come out
                // in date order.
                var qm = QueryModifier.EnsureDefaultSorting(null, "DateOfLead");
                PagedResult<Lead.Full> results = null;
                bool reqValidate = true;

                // A key that is null or not a ParameterDictionary becomes an empty dictionary, and
                // the search then runs with no LeadID filter.
                var values = key as ParameterDictionary ?? new ParameterDictionary();

                if (values != null)
                {
                    if (values.ContainsKey("LeadID"))
                    {
                        object leadID = values["LeadID"];
                        if (leadID != null)
                            qm.AddSearch("LeadID", leadID.ToString());
                    }
                }



                if (reqValidate)
                    results = Lead.App.Search(qm);

                // An empty or missing result still returns a single "None to display" item, never
                // an empty list.
                if (results == null || results.TotalRecords == 0)
                    return new List<PickListItem> { new PickListItem("None to display") };

                foreach (Lead.Full data in results)
                    items.Add(new PickListItem(Convert.ToString(data.DateOfLead), Convert.ToString(data.LeadID)));



                return items;
            }

            public override Type OperatingOnType
            {
                get { return typeof(Lead); }
                // Assignments are ignored, so the list always works on Lead.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(LeadView); }
            }
        }
    }
}
