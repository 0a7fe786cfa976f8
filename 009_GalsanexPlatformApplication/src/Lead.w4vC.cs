using System;
using System.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Lead
    {
        public partial class App
        {
            /// <summary>
            /// The lead for the portal's view form (VIEWLEAD maps the selected LeadID to
            /// PrimaryKeyID). Only a lead the signed-in person is a guardian of is returned; with
            /// nobody signed in, or another person's lead, the result is null.
            /// </summary>
            public static Lead.Full GetLeadForPortalView(Guid PrimaryKeyID)
            {
                var person = Person.App.GetLoggedInPerson();
                if (person == null) return null;

                using (var ctx = Lead.NewDataContext)
                {
                    return search_query(ctx, null)
                        .Where(l => l.LeadID == PrimaryKeyID)
                        .Where(l => ctx.tw_LeadJoinPersons.Where(j => j.LeadID == l.LeadID).Where(j => j.IsGuardian).Select(j => j.PersonID).Contains(person.PersonID))
                        .FirstOrDefault();
                }
            }
        }
    }
}
