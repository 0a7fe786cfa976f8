/*
 * Lists the extended-care participants related to the logged-in person, for a public session, and
 * reports ExtendedCareParticipant as the type it works on and ExtendedCareParticipantView as its
 * finder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Objects;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareParticipantForPublicSessionPicklist : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> results = new List<PickListItem>();

            List<ExtendedCareParticipantPortalShape> bens = Person.App.GetRelatedForExtendedCareForLoggedInPerson();

            // The related-people query can return several rows for one participant. Grouping by
            // ExtendedCareParticipantID and keeping the first row shows each participant once. The
            // item value is the PersonID, not the participant ID.
            foreach (var ben in bens.GroupBy(x => x.ExtendedCareParticipantID).Select(g => g.First()))
            {
                results.Add(new PickListItem(ben.Firstname + " " + ben.Lastname, ben.PersonID.ToString()));
            }

            // An empty result becomes a single placeholder item with a null value.
            if (results.Count == 0) results.Add(new PickListItem("No Participants For this user", null));

            return results;
        }

        public override Type OperatingOnType
        {
            get
            {
                return typeof(ExtendedCareParticipant);
            }
            // The setter ignores assignments, so the reported type cannot be changed.
            set
            {
            }
        }

        public override Type FinderType
        {
            get
            {
                return typeof(ExtendedCareParticipantView);
            }
        }
    }
}
