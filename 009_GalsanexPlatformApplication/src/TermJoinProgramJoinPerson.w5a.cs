using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class TermJoinProgramJoinPerson
    {
        public partial class App
        {
            /// <summary>
            /// True when the person is joined, actively and with EditReports, to the term and
            /// program of the registration's enrollment.
            /// </summary>
            public static bool CanEditForRegistration(Guid PersonID, Guid RegistrationID)
            {
                using (var dc = NewDataContext)
                {
                    var tjpID = dc.tw_Registrations.Where(r => r.RegistrationID == RegistrationID).Select(r => r.tw_Enrollment.TermJoinProgramID);
                    return dc.tw_TermJoinProgramJoinPersons.Any(x => x.PersonID == PersonID && x.Active && x.EditReports && tjpID.Contains(x.TermJoinProgramID));
                }
            }
        }
    }
}
